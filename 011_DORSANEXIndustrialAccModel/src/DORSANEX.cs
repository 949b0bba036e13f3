/*
 * Declares an internal class with only a parameterless constructor and no members.
 */
namespace DORSANEX.IndustrialAccModel
{
    class DORSANEX
    {
        public DORSANEX() { }
    }
}
