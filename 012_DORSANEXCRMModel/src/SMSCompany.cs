namespace DORSANEX.CRMModel
{
    /// <summary>SMS provider of the SMS settings, stored as its number.</summary>
    public enum SMSCompany
    {
    }
}
