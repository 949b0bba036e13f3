using BuyAndSale.Data;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale
{
    /// <summary>The service catalog, narrowed by a condition of the caller; CurrentServiceInfo is the chosen service.</summary>
    public class FormServiceInfoMain : FormLookup
    {
        public ServiceInfoModel CurrentServiceInfo { get { return (ServiceInfoModel)Selected; } }

        /// <param name="Where">a WHERE clause over dbo.ServiceInfo, or empty for all services</param>
        public FormServiceInfoMain(FormMode Mode, string Where) : base("خدمات")
        {
            Load += (s, e) => Show(ServiceInfoDAL.SelectAll(Where), "ServiceCode", "کد خدمت", "ServiceName", "نام خدمت", "vahed", "واحد", "Price", "نرخ");
        }
    }
}
