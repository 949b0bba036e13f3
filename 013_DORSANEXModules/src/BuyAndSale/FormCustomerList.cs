using ArgessAccData;
using ArgessAccModel;
using DORSANEX.CommonLibrary;

namespace BuyAndSale
{
    /// <summary>Choice of a customer, supplier or contractor by a search over code and name; CustomerSelect is the chosen one.</summary>
    public class FormCustomerList : FormLookup
    {
        readonly System.Windows.Forms.TextBox txtSearch = new System.Windows.Forms.TextBox { Dock = System.Windows.Forms.DockStyle.Top };
        public TblCustomerModel CustomerSelect { get { return (TblCustomerModel)Selected; } }

        /// <param name="Search">the search text the list starts with</param>
        public FormCustomerList(CustomerKind Kind, bool MultiSelect, string Search) : base("انتخاب طرف حساب")
        {
            txtSearch.Text = Search;
            txtSearch.TextChanged += (s, e) => Fill();
            Controls.Add(txtSearch);
            Load += (s, e) => Fill();
        }

        void Fill()
        {
            Show(TblCustomerDAL.SelectAll(txtSearch.Text.Trim()), "CustNo", "کد", "CustName", "نام");
        }
    }
}
