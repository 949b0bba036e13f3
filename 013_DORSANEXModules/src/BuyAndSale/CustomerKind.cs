namespace BuyAndSale
{
    /// <summary>The kind of persons a customer list shows.</summary>
    public enum CustomerKind
    {
        Hagighi,
        SazandeSenad,
        Peymankar,
        FormulaAndOutput,
        Customer
    }
}
