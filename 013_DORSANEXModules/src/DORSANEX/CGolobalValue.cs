namespace DORSANEX
{
    /// <summary>The session values of DORSANEX.CommonLibrary under the name that the programs (DORSANEX.CRM.Win,
    /// DORSANEX.IndustrialAcc) write bare: their files also import modules with their own CGolobalValue, and
    /// the enclosing namespace's class is the one a bare name finds first.</summary>
    public class CGolobalValue : DORSANEX.CommonLibrary.CGolobalValue
    {
    }
}
