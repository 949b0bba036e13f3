using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAcc
{
    /// <summary>The production order cards of the year in the user's stores; CurrentKartSefaresh is the chosen one.</summary>
    public class FormKartSefareshMain : FormLookup
    {
        public KartSefareshModel CurrentKartSefaresh { get { return (KartSefareshModel)Selected; } }

        public FormKartSefareshMain(FormMode Mode) : base("کارت سفارش")
        {
            Load += (s, e) => Show(KartSefareshDAL.SelectAll(false, CGolobalValue.year, CGolobalValue.GUCode),
                "KartSefareshNo", "شماره", "ProductCode", "کد محصول", "ProductName", "محصول", "StatusName", "وضعیت");
        }
    }
}
