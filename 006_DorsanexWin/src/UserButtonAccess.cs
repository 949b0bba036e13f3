/*
 * Numbers each button action a user may be granted, from 1 to 8.
 */
namespace Dorsanex.Win
{
    public enum UserButtonAccess
    {
        Add = 1,
        Edit = 2,
        Delete = 3,
        OK = 4,
        Ebtal = 5,
        DelEbtal = 6,
        Print = 7,
        FinalSanad = 8
    }
}
