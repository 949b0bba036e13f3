/*
 * Exposes insert, select, select-all, update and delete for customer satisfaction parameters by
 * forwarding each call to CustomerSatisfactionParamsDAL, with the class marked as a data object
 * for binding. Only CSTitle and GCSParamID are read from the model. Each call passes null for the
 * two middle DAL arguments, so it runs outside any shared connection or transaction. Delete is the
 * one method that forwards its DatabaseName and returns the DAL's integer result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DORSANEX.CRMModel;
using DORSANEX.CRMDAL;
using System.ComponentModel;
using System.Transactions;
using System.Data.SqlClient;

namespace DORSANEX.CRMBLL
{
    #region Class CustomerSatisfactionParamsBLL
    [DataObject(true)]
    public class CustomerSatisfactionParamsBLL
    {
        public CustomerSatisfactionParamsBLL()
        {
        }
        public Guid Insert(CustomerSatisfactionParamModel model, string DatabaseName = "")
        {
            Guid id = Guid.Empty;
            try
            {
                // The DAL assigns the new GCSParamID from the title alone and returns it.
                id = CustomerSatisfactionParamsDAL.Insert(model.CSTitle, null, null, "");
            }
            catch
            {
                throw;
            }
            return id;
        }


        public CustomerSatisfactionParamModel Select(CustomerSatisfactionParamModel model, string DatabaseName = "")
        {
            // A null model returns null rather than querying.
            if (model != null)
                return CustomerSatisfactionParamsDAL.Select(model.GCSParamID, null, null, "");
            else
                return null;
        }

        public List<CustomerSatisfactionParamModel> SelectAll(string DatabaseName = "")
        {
            return CustomerSatisfactionParamsDAL.SelectAll(null, null, "");
        }

        public void Update(CustomerSatisfactionParamModel model, string DatabaseName = "")
        {
            try
            {
                CustomerSatisfactionParamsDAL.Update(model.GCSParamID, model.CSTitle, null, null, "");
            }
            catch
            {
                throw;
            }
        }

        public int Delete(CustomerSatisfactionParamModel model, string DatabaseName = "")
        {
            try
            {
                // The integer comes straight from the DAL unchanged.
                return CustomerSatisfactionParamsDAL.Delete(model.GCSParamID, null, null, DatabaseName);
            }
            catch
            {
                throw;
            }

        }
    }

    #endregion
}
