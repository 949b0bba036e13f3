/*
 * Lets the user pick one sub-detail from every row of SubDetailGroupDAL.SelectAll, shown by code
 * and name, and returns the pick as a SubDetailGroupModel.
 */
using System;
using System.Data;
using ArgessAccData;
using ArgessAccModel;
using DORSANEX.CommonLibrary;

namespace ArgessAccWin
{
    /// <summary>Choice of a sub-detail for an account at a level (4 to 6); SubDetailGroup is the chosen one.</summary>
    public class FormLookupSubDetailGroup : FormLookup
    {
        public SubDetailGroupModel SubDetailGroup
        {
            get
            {
                var r = (DataRowView)Selected;
                // A new model is built from the selected row on each read, and null is returned
                // when nothing is selected.
                return r == null ? null : new SubDetailGroupModel { GSubDetailID = (Guid)r["GSubDetailID"], SubDetailCode = r["SubDetailCode"].ToString(), SubDetailName = r["SubDetailName"].ToString() };
            }
        }

        public FormLookupSubDetailGroup(Guid GAccID, int Level = 4) : base("انتخاب تفصیلی")
        {
            Load += (s, e) => Show(SubDetailGroupDAL.SelectAll().DefaultView, "SubDetailCode", "کد تفصیلی", "SubDetailName", "نام تفصیلی");
        }
    }
}
