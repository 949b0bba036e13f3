/*
 * Passes sanad setting records straight to the data layer with no transaction scope, using a null
 * connection and transaction and the caller's database name. Update unpacks the model into
 * positional DAL arguments. SelectAll returns a single model rather than a list.
 */
using System;
using System.ComponentModel;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class IndustrySanadSettingBLL
    {
        public IndustrySanadSettingBLL()
        {
        }

        public Guid Insert(IndustrySanadSettingModel Pss, string DatabaseName = "")
        {
            return IndustrySanadSettingDAL.Insert(Pss, null, null, DatabaseName);
        }

        public void Update(IndustrySanadSettingModel Pss, string DatabaseName = "")
        {
            // After the id come four groups in order: IngCost, AbsMaterial, AbsPayment and
            // AbsHead. Each group is an account id followed by sub-detail ids 4, 5 and 6, so any
            // new field has to sit in the position the DAL signature expects.
            IndustrySanadSettingDAL.Update(Pss.GIndustrySanadSettingId,  Pss.GIngCostAccId, Pss.GIngCostSubDetailId4, Pss.GIngCostSubDetailId5, Pss.GIngCostSubDetailId6
                                                                        ,Pss.GAbsMaterialAccId, Pss.GAbsMaterialSubDetailId4, Pss.GAbsMaterialSubDetailId5, Pss.GAbsMaterialSubDetailId6
                                                                        ,Pss.GAbsPaymentAccId, Pss.GAbsPaymentSubDetailId4, Pss.GAbsPaymentSubDetailId5, Pss.GAbsPaymentSubDetailId6
                                                                        ,Pss.GAbsHeadAccId, Pss.GAbsHeadSubDetailId4, Pss.GAbsHeadSubDetailId5, Pss.GAbsHeadSubDetailId6, null, null, DatabaseName);
        }

        public void Delete(IndustrySanadSettingModel Pss, string DatabaseName = "")
        {
            // Only GIndustrySanadSettingId is read. A null Pss throws NullReferenceException here.
            IndustrySanadSettingDAL.Delete(Pss.GIndustrySanadSettingId, null, null, DatabaseName);
        }

        public IndustrySanadSettingModel Select(IndustrySanadSettingModel Pss, string DatabaseName = "")
        {
                // This Select has no null guard, unlike the other Select methods, so a null Pss
                // throws NullReferenceException.
                return IndustrySanadSettingDAL.Select(Pss.GIndustrySanadSettingId, null, null, DatabaseName);
        }

        public IndustrySanadSettingModel SelectAll(string DatabaseName = "")
        {
            return IndustrySanadSettingDAL.SelectAll(null, null, DatabaseName);
        }
    }
}
