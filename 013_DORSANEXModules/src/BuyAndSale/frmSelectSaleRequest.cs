/*
 * Lists the session year's sale requests (CGolobalValue.year) in the lookup grid when the form
 * loads, and hands back the chosen request with its detail lines.
 */
using BuyAndSale.Data;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale
{
    /// <summary>Choice of a sale request of the year; SaleRequestMaster is the chosen one with its lines.</summary>
    public class frmSelectSaleRequest : FormLookup
    {
        public SaleRequestMasterModel SaleRequestMaster
        {
            get
            {
                var m = (SaleRequestMasterModel)Selected;
                // Lines are fetched only while the list is empty, so a request that has none is
                // queried again on each read. When nothing was chosen, m is null and nothing is
                // fetched.
                if (m != null && m.LstSaleRequestDetail.Count == 0) m.LstSaleRequestDetail = SaleRequestDetailDAL.SelectBySaleRequestMasterID(m.GSaleRequestMasterID);
                return m;
            }
        }

        public frmSelectSaleRequest(bool MultiSelect) : base("انتخاب درخواست فروش")
        {
            Load += (s, e) => Show(SaleRequestMasterDAL.SelectAll(CGolobalValue.year),
                "SaleRequestNo", "شماره درخواست", "SaleRequestDate", "تاریخ", "CustomerNo", "کد مشتری", "CustomerName", "نام مشتری");
        }
    }
}
