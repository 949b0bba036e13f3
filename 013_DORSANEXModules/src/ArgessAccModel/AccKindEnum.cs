namespace ArgessAccModel
{
    /// <summary>Kind of a voucher row (tblSanadrad.AccKind); NonSpecific is an ordinary posting row.</summary>
    public enum AccKindEnum : byte
    {
        NonSpecific = 1
    }
}
