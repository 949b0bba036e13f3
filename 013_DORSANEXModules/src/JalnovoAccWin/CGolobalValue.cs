namespace JalnovoAccWin
{
    /// <summary>Session values of the Jalnovo accounting module: the accounting module's own (ArgessAccWin) under this name.</summary>
    public class CGolobalValue : ArgessAccWin.CGolobalValue
    {
    }
}
