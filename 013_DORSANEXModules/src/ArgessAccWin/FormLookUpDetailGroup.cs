using System;
using System.Data;
using ArgessAccData;
using DORSANEX.CommonLibrary;

namespace ArgessAccWin
{
    /// <summary>Choice of a sub-detail for an account at a level (4 to 6); drvDtlGroup is the chosen row.</summary>
    public class FormLookUpDetailGroup : FormLookup
    {
        public DataRowView drvDtlGroup { get { return (DataRowView)Selected; } }

        public FormLookUpDetailGroup(Guid GAccID, int Level) : base("انتخاب تفصیلی")
        {
            Load += (s, e) => Show(SubDetailGroupDAL.SelectAll().DefaultView, "SubDetailCode", "کد تفصیلی", "SubDetailName", "نام تفصیلی");
        }
    }
}
