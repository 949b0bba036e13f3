using BuyAndSale.Data;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale
{
    /// <summary>Choice of a branch (dbo.Branches); m_CurrentBranches is the chosen one.</summary>
    public class FormBranchesMain : FormLookup
    {
        public BranchesModel m_CurrentBranches { get { return (BranchesModel)Selected; } }

        /// <param name="Select">passed true (choice)</param>
        /// <param name="MultiSelect">passed false; one branch is chosen</param>
        public FormBranchesMain(bool Select, bool MultiSelect) : base("مراکز")
        {
            Load += (s, e) => Show(BranchesDAL.SelectAll(), "BranchCode", "کد", "BranchName", "نام");
        }
    }
}
