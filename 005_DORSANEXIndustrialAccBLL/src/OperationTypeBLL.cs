/*
 * Handles operation type records keyed by OperationTypeCode. Insert sends only the name and
 * returns the Guid from the DAL. Update and Delete wrap their single DAL call in a
 * TransactionScope that is completed only after the call returns. Select and SelectAll read
 * directly, and every call passes a null connection and transaction with the caller's database
 * name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccDAL;
using System.Transactions;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class OperationTypeBLL
    {
        public OperationTypeBLL()
        {
        }

        public Guid Insert(OperationTypeModel operationtypeModel, string DatabaseName = "")
        {
            // Holds the id the DAL returns for the new operation type. It becomes the method's
            // result.
            Guid GWeeklyScheduleTimeCycle;
            GWeeklyScheduleTimeCycle = new Guid();
            try
            {
                // An exception from the DAL skips Complete, so the scope rolls back on dispose
                // before the bare throw rethrows.
                using (TransactionScope Tran = new TransactionScope())
                {
                    // Only OperationTypeName is sent. The key comes back from the DAL.
                    GWeeklyScheduleTimeCycle = OperationTypeDAL.Insert(operationtypeModel.OperationTypeName, null, null, DatabaseName);
                    Tran.Complete();
                }
            }
            catch 
            {
                throw;
            }
            return GWeeklyScheduleTimeCycle;
        }

        public OperationTypeModel Select(OperationTypeModel operationtypeModel, string DatabaseName = "")
        {
            // A null model returns null. Otherwise OperationTypeCode is the lookup key.
            if (operationtypeModel != null)
                return OperationTypeDAL.Select(operationtypeModel.OperationTypeCode, null, null, DatabaseName);
            else
                return null;
        }

        public List<OperationTypeModel> SelectAll(string DatabaseName = "")
        {
            return OperationTypeDAL.SelectAll(null, null, DatabaseName);
        }

        public void Update(OperationTypeModel operationtypeModel, string DatabaseName = "")
        {
            try
            {
                using (TransactionScope Tran = new TransactionScope())
                {
                    // OperationTypeCode selects the row and OperationTypeName is the value
                    // written.
                    OperationTypeDAL.Update(operationtypeModel.OperationTypeCode, operationtypeModel.OperationTypeName, null, null, DatabaseName);
                    Tran.Complete();
                }
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Returns true for any operation type, so Delete always reaches the DAL.
        /// </summary>
        private bool CanDelete(OperationTypeModel operationtypeModel, string DatabaseName = "")
        {
            return true;
        }

        public void Delete(OperationTypeModel operationtypeModel, string DatabaseName = "")
        {
            if (!CanDelete(operationtypeModel, ""))
                return;
            try
            {
                using (TransactionScope Tran = new TransactionScope())
                {
                    // Only OperationTypeCode is read. A null model fails here inside the try and
                    // the exception is rethrown.
                    OperationTypeDAL.Delete(operationtypeModel.OperationTypeCode, null, null, DatabaseName);
                    Tran.Complete();
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
