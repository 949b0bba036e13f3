namespace DORSANEX.IndustrialAcc
{
    /// <summary>The buttons of a screen that user access (CGolobalValue.SetUserAccess) allows one by one; the value is
    /// the position in the access string.</summary>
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
