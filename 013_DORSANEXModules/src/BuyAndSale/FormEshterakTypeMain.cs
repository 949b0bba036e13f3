using BuyAndSale.Data;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale
{
    /// <summary>Choice of a kind of subscription (dbo.EshterakType); m_CurrentEshterakType is the chosen one.</summary>
    public class FormEshterakTypeMain : FormLookup
    {
        public EshterakTypeModel m_CurrentEshterakType { get { return (EshterakTypeModel)Selected; } }

        public FormEshterakTypeMain() : base("نوع اشتراک")
        {
            Load += (s, e) => Show(EshterakTypeDAL.SelectAll(), "EshterakTypeName", "نوع اشتراک");
        }
    }
}
