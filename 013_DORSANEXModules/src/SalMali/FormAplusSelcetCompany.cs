namespace SalMali
{
    /// <summary>The production accounting program's name of the company and year choice.</summary>
    public class FormAplusSelcetCompany : frmSelectCompany
    {
        /// <param name="option">passed "0"; not read</param>
        /// <param name="product">the program's name, shown in the title</param>
        public FormAplusSelcetCompany(string SystemType, string uID, string SqlConfig, string option, string product)
            : base(SystemType, uID, SqlConfig)
        {
            Text = product + " - " + Text;
        }
    }
}
