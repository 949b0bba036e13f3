using System.Data;
using ArgessAccData;
using DORSANEX.CommonLibrary;

namespace ArgessAccWin
{
    /// <summary>Choice of an account; drvCoding is the chosen row (GAccID, AccCode, AccName).</summary>
    public class FormLookUpAccountCode : FormLookup
    {
        public DataRowView drvCoding { get { return (DataRowView)Selected; } }

        public FormLookUpAccountCode(SoftwareType SoftwareType, bool MultiSelect, int Level = 0) : base("انتخاب حساب")
        {
            Load += (s, e) => Show(AccountCodeData.SelectAll().DefaultView, "AccCode", "کد حساب", "AccName", "نام حساب");
        }
    }
}
