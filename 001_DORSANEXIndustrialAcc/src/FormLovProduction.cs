using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAcc
{
    /// <summary>Choice of a production of the year in the user's stores; Production is the chosen one.</summary>
    public class FormLovProduction : FormLookup
    {
        public ProductionModel Production { get { return (ProductionModel)Selected; } }

        /// <param name="HavePeymankar">productions by a contractor, else in-house ones</param>
        public FormLovProduction(SoftwareType SoftwareType, bool HavePeymankar) : base("انتخاب تولید")
        {
            Load += (s, e) => Show(ProductionDAL.SelectAll(HavePeymankar, CGolobalValue.year, CGolobalValue.GUCode),
                "ProductionNo", "شماره تولید", "ShamsiProductionDate", "تاریخ", "ProductName", "محصول", "Amount", "مقدار");
        }
    }
}
