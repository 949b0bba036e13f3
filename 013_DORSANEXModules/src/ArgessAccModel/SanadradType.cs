namespace ArgessAccModel
{
    /// <summary>AccKind of a voucher row; the voucher procedures write 0 for a plain debit or credit row.</summary>
    public enum SanadradType : byte
    {
        BedehkarBestankar = 0
    }
}
