/*
 * Wraps TakhminTimeDAL for the business layer; a record has a TakhminTimeCode key and a
 * TakhminTimeTitle. Writes run inside a System.Transactions TransactionScope instead of an
 * explicit connection transaction, and pass a null connection and transaction to the DAL. Reads
 * call the DAL directly. Every DAL call here passes an empty database name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Transactions;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMBLL
{

    [System.ComponentModel.DataObject]
    public class TakhminTimeBLL
    {
        public TakhminTimeBLL()
        {

        }

        /// <summary>
        /// Only the title is sent; the key returned by the DAL is what this method returns.
        /// </summary>
        public Guid Insert(TakhminTimeModel takhmintimeModel, string DatabaseName = "")
        {

            var generatedKey = Guid.Empty;
            try
            {

                using (var scope = new TransactionScope())
                {

                    generatedKey = TakhminTimeDAL.Insert(takhmintimeModel.TakhminTimeTitle, null, null, "");
                    // Complete marks the scope to commit when it is disposed. If the DAL throws
                    // first, Complete is skipped and disposing the scope rolls the ambient
                    // transaction back.
                    scope.Complete();
                }
            }
            catch (Exception)
            {
                // `throw;` rethrows the same exception with its stack trace intact.
                throw;
            }

            return generatedKey;
        }

        public TakhminTimeModel Select(TakhminTimeModel takhmintimeModel, string DatabaseName = "")
        {
            // A null model returns null. Otherwise the lookup uses TakhminTimeCode.
            if ((takhmintimeModel != null))
                return TakhminTimeDAL.Select(takhmintimeModel.TakhminTimeCode, null, null, "");
            return null;
        }

        public List<TakhminTimeModel> SelectAll(string DatabaseName = "")
        {
            return TakhminTimeDAL.SelectAll(null, null, "");
        }

        public void Update(TakhminTimeModel takhmintimeModel, string DatabaseName = "")
        {

            try
            {

                using (var scope = new TransactionScope())
                {

                    TakhminTimeDAL.Update(takhmintimeModel.TakhminTimeCode, takhmintimeModel.TakhminTimeTitle, null, null, "");
                    scope.Complete();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void Delete(TakhminTimeModel takhmintimeModel, string DatabaseName = "")
        {

            try
            {

                using (var scope = new TransactionScope())
                {

                    TakhminTimeDAL.Delete(takhmintimeModel.TakhminTimeCode, null, null, "");
                    scope.Complete();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
