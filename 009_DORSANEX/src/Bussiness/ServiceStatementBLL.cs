/*
 * Writes a service statement header and its detail rows as one unit on a SqlTransaction from
 * DorsanexConnectionManager. Insert, Update and Delete open a connection and begin a transaction.
 * They make every header and detail DAL call on that connection and transaction, commit, and then
 * close. On an exception they roll back, close and rethrow. Select and SelectAll read through the
 * DAL outside any transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DORSANEX.CRMDAL;
using System.Data.SqlClient;
using DORSANEX.CRMModel;

namespace DORSANEX.Bussiness
{
    #region ServiceStatementBLL
    [System.ComponentModel.DataObject]
    public class ServiceStatementBLL
    {

        public ServiceStatementBLL()
        {

        }
        #region Insert/...

        /// <summary>
        /// Returns the Guid from ServiceStatementDAL.Insert. Each item in LstDetail gets that Guid
        /// as its GServiceStatementID before insertion, which ties the details to the new header.
        /// LstDetail must not be null. An empty list stores the header alone.
        /// </summary>
        public Guid Insert(ServiceStatementModel ServiceStatement, string DatabaseName = "")
        {
            Guid gResult = new Guid();

            SqlConnection s_Conn = DorsanexConnectionManager.GetConnection();
            SqlTransaction s_Trans = s_Conn.BeginTransaction();

            try
            {

                gResult = ServiceStatementDAL.Insert(ServiceStatement, s_Conn, s_Trans);
                foreach (ServiceStatementDetailModel item in ServiceStatement.LstDetail)
                {
                    item.GServiceStatementID = gResult;
                    ServiceStatementDetailDAL.Insert(item, s_Conn, s_Trans);
                }


                // Commit precedes clearing the reference, so CloseConnection is given a null
                // transaction once the work is durable.
                s_Trans.Commit();
                s_Trans = null;
                DorsanexConnectionManager.CloseConnection(s_Conn, s_Trans);

            }
            catch
            {
                s_Trans.Rollback();
                s_Trans = null;
                DorsanexConnectionManager.CloseConnection(s_Conn, s_Trans);
                throw;
            }

            return gResult;
        }
        #endregion

        #region Select/...
        /// <summary>
        /// A null model returns null. Otherwise the header is read by GServiceStatementID.
        /// </summary>
        public ServiceStatementModel Select(ServiceStatementModel ServiceStatementModel, string DatabaseName = "")
        {
            if (ServiceStatementModel != null)
                return ServiceStatementDAL.Select(ServiceStatementModel.GServiceStatementID);
            else
                return null;
        }
        #endregion


        public List<ServiceStatementModel> SelectAll(string DatabaseName = "")
        {
            return ServiceStatementDAL.SelectAll();
        }

        #region Update/...
        /// <summary>
        /// The details are replaced wholesale. After the header update, all detail rows with this
        /// GServiceStatementID are deleted and LstDetail is reinserted, so the stored details end
        /// up matching the list exactly. A failure anywhere rolls back to the previous header and
        /// details.
        /// </summary>
        public void Update(ServiceStatementModel ServiceStatement, string DatabaseName = "")
        {
            SqlConnection s_Conn = DorsanexConnectionManager.GetConnection();
            SqlTransaction s_Trans = s_Conn.BeginTransaction();

            try
            {


                ServiceStatementDAL.Update(ServiceStatement, s_Conn, s_Trans);
                ServiceStatementDetailDAL.DeleteByGServiceStatementID(ServiceStatement.GServiceStatementID, s_Conn, s_Trans);
                foreach (ServiceStatementDetailModel item in ServiceStatement.LstDetail)
                {
                    item.GServiceStatementID = ServiceStatement.GServiceStatementID;
                    ServiceStatementDetailDAL.Insert(item, s_Conn, s_Trans);
                }

                s_Trans.Commit();
                s_Trans = null;
                DorsanexConnectionManager.CloseConnection(s_Conn, s_Trans);

            }
            catch
            {
                s_Trans.Rollback();
                s_Trans = null;
                DorsanexConnectionManager.CloseConnection(s_Conn, s_Trans);
                throw;
            }
        }
        #endregion

        #region Delete/...
        /// <summary>
        /// The details go first, then the header, so no detail row outlives its statement. Both
        /// deletes share one transaction and commit together.
        /// </summary>
        public void Delete(ServiceStatementModel ServiceStatement, string DatabaseName = "")
        {
            SqlConnection s_Conn = DorsanexConnectionManager.GetConnection();
            SqlTransaction s_Trans = s_Conn.BeginTransaction();

            try
            {

                ServiceStatementDetailDAL.DeleteByGServiceStatementID(ServiceStatement.GServiceStatementID, s_Conn, s_Trans);
                ServiceStatementDAL.Delete(ServiceStatement.GServiceStatementID, s_Conn, s_Trans);


                s_Trans.Commit();
                s_Trans = null;
                DorsanexConnectionManager.CloseConnection(s_Conn, s_Trans);

            }
            catch
            {
                s_Trans.Rollback();
                s_Trans = null;
                DorsanexConnectionManager.CloseConnection(s_Conn, s_Trans);
                throw;
            }
        }
        #endregion


    }

    #endregion


}
