#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

#endregion

///<summary>
/// Provide Business Layer needed methods for OrderGroup
/// </summary>
namespace DORSANEX.CRMBLL
{
    #region OrderGroup BusinessLogic

    /// <summary>
    /// Business methods for grouped shipments; a group and its links to customer orders are written
    /// on one connection and one SqlTransaction.
    /// </summary>
    [DataObject(true)]
    public class OrderGroupBLL
    {
        #region Constructor

        public OrderGroupBLL()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This method is used to insert a record in OrderGroup.
        /// </summary>

        /// <returns>returns inserted GOrderGroupID</returns>
        public Guid Insert(OrderGroupModel OrderGroup, string DatabaseName = "")
        {
            //Inserted ID
            Guid _Result = Guid.Empty;

            SqlConnection _connection = DorsanexConnectionManager.GetConnection("");
            //Shared a single transaction among different data objects.
            SqlTransaction _transaction = _connection.BeginTransaction();

            try
            {
                // The group row is inserted first because its returned ID is the key for every
                // detail link below.
                _Result = OrderGroupDAL.Insert(OrderGroup.OrderGroupNo, OrderGroup.OrderGroupDate, OrderGroup.AtfNo, OrderGroup.GVisitorID, OrderGroup.GInvID, _connection,
                    _transaction);


                // Each detail links an existing customer order to the new group; a null list
                // throws and the group insert is rolled back.
                foreach (OrderGroupDetailModel itemOrderGroupDetail in OrderGroup.lstOrderGroupDetail)
                    OrderGroupDetailDAL.Insert(itemOrderGroupDetail.GCustomerOrderID, _Result, _connection, _transaction);
                // Commite the transaction if everything is fine.
                _transaction.Commit();
                // Cleared after commit so CloseConnection does not try to roll back a committed
                // transaction.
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
        /// This method is used to select a record from OrderGroup.
        /// </summary>
        /// <returns>returns OrderGroupObject</returns>
        public OrderGroupModel Select(OrderGroupModel OrderGroup, string DatabaseName = "")
        {

            // No null check here, unlike the other Select methods; a null argument throws. Values
            // set on the argument other than the ID are discarded.
            OrderGroup = OrderGroupDAL.Select(OrderGroup.GOrderGroupID);

            return OrderGroup;
        }

        /// <summary>
        /// This method is used to select all records from OrderGroup.
        /// </summary>
        /// <returns>returns a list of OrderGroup</returns>
        public List<OrderGroupModel> SelectAll(string DatabaseName = "")
        {
            return OrderGroupDAL.SelectAll();
        }

        /// <summary>
        /// This method is used to update a record in OrderGroup.
        /// </summary>
        public void Update(OrderGroupModel OrderGroup, string DatabaseName = "")
        {
            SqlConnection _connection = DorsanexConnectionManager.GetConnection("");
            //Shared a single transaction among different data objects.
            SqlTransaction _transaction = _connection.BeginTransaction();
            try
            {
                OrderGroupDAL.Update(OrderGroup.GOrderGroupID, OrderGroup.OrderGroupNo, OrderGroup.OrderGroupDate, OrderGroup.AtfNo, OrderGroup.GVisitorID, OrderGroup.GInvID, _connection, _transaction);


                // All links are deleted and the list reinserted, so the list passed in must name
                // every order that stays in the group.
                OrderGroupDetailDAL.DeleteByOrderGroupID(OrderGroup.GOrderGroupID, _connection, _transaction);

                // Links take the group's ID from the model itself, so item IDs for the group are
                // not needed.
                foreach (OrderGroupDetailModel itemOrderGroupDetail in OrderGroup.lstOrderGroupDetail)
                    OrderGroupDetailDAL.Insert(itemOrderGroupDetail.GCustomerOrderID, OrderGroup.GOrderGroupID, _connection, _transaction);
                // Commite the transaction if everything is fine.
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

        }

        /// <summary>
        /// This method is used to delete a record from OrderGroup.
        /// </summary>
        public void Delete(OrderGroupModel OrderGroup, string DatabaseName = "")
        {
            SqlConnection _connection = DorsanexConnectionManager.GetConnection("");
            //Shared a single transaction among different data objects.
            SqlTransaction _transaction = _connection.BeginTransaction();
            try
            {
                // Links are removed before the group row so none remain pointing at a deleted
                // group.
                OrderGroupDetailDAL.DeleteByOrderGroupID(OrderGroup.GOrderGroupID, _connection, _transaction);

                // Only the group and its links are deleted; the customer orders it grouped stay in
                // place.
                OrderGroupDAL.Delete(OrderGroup.GOrderGroupID, _connection, _transaction);
                // Commite the transaction if everything is fine.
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

        }

        #endregion
    }



    /// <summary>
    /// Holds only NextCode, which reads its value from OrderGroupDAL.
    /// </summary>
    [DataObject(true)]
    public class OrderGroupDetailBLL
    {
        public string NextCode(string DatabaseName = "")
        {
            return OrderGroupDAL.NextCode();
        }

    }

    #endregion
}
