using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAcc
{
    /// <summary>Choice of a production order; ProductionOrder is the chosen one.</summary>
    public class FormProductionOrderLOV : FormLookup
    {
        public ProductionOrderModel ProductionOrder { get { return (ProductionOrderModel)Selected; } }

        /// <param name="OnlyConfirmed">only confirmed orders (status 2); else all</param>
        public FormProductionOrderLOV(bool OnlyConfirmed) : base("انتخاب سفارش تولید")
        {
            Load += (s, e) => Show(ProductionOrderDAL.SelectAll(OnlyConfirmed ? 2 : 0),
                "OrderNo", "شماره سفارش", "OrderDate", "تاریخ", "CustNo", "کد مشتری", "CustName", "نام مشتری", "OrderStatusName", "وضعیت");
        }
    }
}
