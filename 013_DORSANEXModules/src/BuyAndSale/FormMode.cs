namespace BuyAndSale
{
    /// <summary>What a screen of the sale module is opened for.</summary>
    public enum FormMode
    {
        Insert,
        View,
        Lov,
        MasterDetail,
        TarifeToProduction,
        insert,
        update,
        delete
    }
}
