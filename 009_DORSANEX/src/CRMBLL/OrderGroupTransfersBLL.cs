#region

using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Transactions;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

#endregion

///<summary>
/// Provide Business Layer needed methods for OrderGroupTransfers
/// </summary>
namespace DORSANEX.CRMBLL
{
    #region OrderGroupTransfers BusinessLogic

    /// <summary>
    /// Business methods for the transport details of a grouped shipment, one set per group.
    /// </summary>
    [DataObject(true)]
    public class OrderGroupTransfersBLL
    {
        #region Constructor

        public OrderGroupTransfersBLL()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This method is used to insert a record in OrderGroupTransfers.
        /// </summary>

        /// <returns>returns inserted GOrderGroupTransfersID</returns>
        public Guid Insert(OrderGroupTransfersModel OrderGroupTransfers, string DatabaseName = "")
        {
            //Inserted ID
            Guid _Result = Guid.Empty;
            SqlConnection _connection = DorsanexConnectionManager.GetConnection("");

            //Shared a single transaction among different data objects.
            SqlTransaction _transaction = _connection.BeginTransaction();

            try
            {
                // Existing transport rows for the group are deleted first, so Insert acts as a
                // replace and a group keeps at most the one row written here.
                OrderGroupTransfersDAL.DeleteByOrderGroup(OrderGroupTransfers.GOrderGroupID, _connection, _transaction);


                // Delete and insert share the transaction; if the insert fails the old row comes
                // back on rollback.
                _Result = OrderGroupTransfersDAL.Insert(OrderGroupTransfers.CarName, OrderGroupTransfers.CarPelak, OrderGroupTransfers.GovahiNameNo, OrderGroupTransfers.DriverName, OrderGroupTransfers.CompanyCode, OrderGroupTransfers.CompanyName, OrderGroupTransfers.BarnameNo, OrderGroupTransfers.BarnameDate, OrderGroupTransfers.Price, OrderGroupTransfers.BeforBargeNo, OrderGroupTransfers.AfterbargeNo, OrderGroupTransfers.FreeScale, OrderGroupTransfers.PoorScale, OrderGroupTransfers.UnitName, OrderGroupTransfers.GOrderGroupID, _connection, _transaction);
                _transaction.Commit();
                _transaction = null;
                DorsanexConnectionManager.CloseConnection(_connection, _transaction);
            }
            catch
            {
                // Rollback transaction if exception occured
                _transaction.Rollback();
                _transaction = null;
                DorsanexConnectionManager.CloseConnection(_connection, _transaction);
                throw;
            }

            return _Result;
        }

        /// <summary>
        /// This method is used to select a record from OrderGroupTransfers.
        /// </summary>
        /// <returns>returns OrderGroupTransfersObject</returns>
        public OrderGroupTransfersModel SelectByOrderGroupID(Guid GOrderGroupID, string DatabaseName = "")
        {

            // Returns a single model per group, matching the one-row rule kept by Insert.
            return OrderGroupTransfersDAL.SelectByOrderGroupID(GOrderGroupID);
        }


        #endregion
    }

    #endregion
}
