/*
 * Forwards customer satisfaction result operations to CustomerSatisfactionResultDAL: lookup by
 * GCSResultID, listing all results, delete by ID, and a batch Insert_Update that hands a whole
 * list to the DAL in one call. There is no single-record insert or update here, so all writes go
 * through the list method.
 */
using System.Collections.Generic;
using System.Linq;
using DORSANEX.CRMModel;
using DORSANEX.CRMDAL;
using System.ComponentModel;

namespace DORSANEX.CRMBLL
{
    #region Class CustomerSatisfactionResultBLL
    [DataObject(true)]
    public class CustomerSatisfactionResultBLL
    {
        public CustomerSatisfactionResultBLL()
        {
        }

        public CustomerSatisfactionResultModel Select(CustomerSatisfactionResultModel model, string DatabaseName = "")
        {
            // A null model short-circuits to null.
            if (model != null)
                return CustomerSatisfactionResultDAL.Select(model.GCSResultID, null, null, "");
            else
                return null;
        }

        public List<CustomerSatisfactionResultModel> SelectAll(string DatabaseName = "")
        {
            return CustomerSatisfactionResultDAL.SelectAll(null, null, "");
        }

        public void Insert_Update(List<CustomerSatisfactionResultModel> LstCustomerSatisfactionResult, string DatabaseName = "")
        {
            try
            {
                // The list is passed on as is; how each entry is inserted or updated is decided in
                // the DAL.
                CustomerSatisfactionResultDAL.Insert_Update(LstCustomerSatisfactionResult, null, null, "");
            }
            catch
            {
                throw;
            }
        }

        public void Delete(CustomerSatisfactionResultModel model, string DatabaseName = "")
        {
            try
            {
                CustomerSatisfactionResultDAL.Delete(model.GCSResultID, null, null, "");
            }
            catch
            {
                throw;
            }

        }
    }
    #endregion
}
