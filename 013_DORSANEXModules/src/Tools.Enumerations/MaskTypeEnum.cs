namespace Tools.Enumerations
{
    /// <summary>What a MaskEditTextBox takes: free text, or a date yyyy/MM/dd.</summary>
    public enum MaskTypeEnum { None, Date }
}
