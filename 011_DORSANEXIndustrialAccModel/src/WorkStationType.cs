/*
 * Names the values 1 and 2, so a default-initialized variable holds 0 and matches neither.
 */
namespace DORSANEX.IndustrialAccModel
{
    
    public enum WorkStationType
    {
        Industrial=1,
        Contrly=2
    }
}
