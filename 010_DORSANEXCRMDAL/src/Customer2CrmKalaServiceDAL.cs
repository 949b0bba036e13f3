/*
 * Maintains Customer2CrmKalaService rows, each of which pairs one customer id with one
 * CrmKalaService id under its own generated key. Inline parameterized SQL is run on commands from
 * DorsanexConnectionManager.ConfigureCommand. Each method releases its reader and then calls
 * CloseConnection with the caller's transaction in a finally block. Insert, Update and Delete work
 * on a single link by its key, and DeleteByCustomer removes every link of one customer in one
 * statement.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    public sealed class Customer2CrmKalaServiceDAL
    {
        #region Members:

        /// <summary>
        /// Expects five named columns, including CrmKalaServiceName and CrmKalaServiceVahed. The
        /// three Guid columns are parsed without a DBNull check, so a NULL in any of them throws a
        /// FormatException, and a NULL string column becomes an empty string.
        /// </summary>
        static Customer2CrmKalaServiceModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            Customer2CrmKalaServiceModel model = new Customer2CrmKalaServiceModel();
            model.Customer2CrmKalaServiceID = new Guid(iDataReader["Customer2CrmKalaServiceID"].ToString());
            model.CrmKalaServiceID = new Guid(iDataReader["CrmKalaServiceID"].ToString());
            model.CrmKalaServiceName = iDataReader["CrmKalaServiceName"].ToString();
            model.CrmKalaServiceVahed = iDataReader["CrmKalaServiceVahed"].ToString();
            model.GCustomerID = new Guid(iDataReader["GCustomerID"].ToString());

            return model;
        }

        #endregion

        #region  Methods:
        public static Guid Insert(Customer2CrmKalaServiceModel model, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The link key is created by newid() on the server and selected back, so the model's
            // own Customer2CrmKalaServiceID is not sent.
            string strSql = @"Declare @Customer2CrmKalaServiceID uniqueidentifier
                                Set @Customer2CrmKalaServiceID = newid();

                                INSERT INTO [dbo].[Customer2CrmKalaService] ([Customer2CrmKalaServiceID], CrmKalaServiceID ,GCustomerID)
                                VALUES (@Customer2CrmKalaServiceID, @CrmKalaServiceID, @GCustomerID)
                                Select @Customer2CrmKalaServiceID As id ";
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = strSql;
            // Both ids are sent as they are, without mapping Guid.Empty to NULL.
            cmd.Parameters.AddWithValue("@CrmKalaServiceID", model.CrmKalaServiceID);
            cmd.Parameters.AddWithValue("@GCustomerID", model.GCustomerID);

            Guid res;
            try
            {
                res = new Guid(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return res;
        }


        public static Customer2CrmKalaServiceModel Select(Guid Customer2CrmKalaServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Select * leaves the column set to the table, and ConvertDataRowToObject throws if
            // one of its expected names is absent from the result.
            string strSql = "Select * From Customer2CrmKalaService Where Customer2CrmKalaServiceID = @Customer2CrmKalaServiceID";
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = strSql;
            cmd.Parameters.AddWithValue("@Customer2CrmKalaServiceID", Customer2CrmKalaServiceID);
            IDataReader iDataReader = null;
            Customer2CrmKalaServiceModel res = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                if (iDataReader.Read())
                    res = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return res;
        }

        public static List<Customer2CrmKalaServiceModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // There is no ORDER BY, so the order of the returned links is not fixed.
            string strSql = "SELECT * FROM Customer2CrmKalaService ";
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = strSql;
            List<Customer2CrmKalaServiceModel> res = new List<Customer2CrmKalaServiceModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read())
                {
                    res.Add(ConvertDataRowToObject(iDataReader));
                }
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return res;
        }

        public static void Update(Customer2CrmKalaServiceModel model, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Both sides of the pair are rewritten, so a link can be moved to a different customer
            // or service while it keeps its key.
            string strSql = @"UPDATE [dbo].[Customer2CrmKalaService]
                               SET [CrmKalaServiceID] = @CrmKalaServiceID, GCustomerID = @GCustomerID 
                             WHERE [Customer2CrmKalaServiceID] = @Customer2CrmKalaServiceID ";
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = strSql;
            cmd.Parameters.AddWithValue("@Customer2CrmKalaServiceID", model.Customer2CrmKalaServiceID);
            cmd.Parameters.AddWithValue("@CrmKalaServiceID", model.CrmKalaServiceID);
            cmd.Parameters.AddWithValue("@GCustomerID", model.GCustomerID);

            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        public static void Delete(Guid Customer2CrmKalaServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "Delete From Customer2CrmKalaService Where Customer2CrmKalaServiceID = @Customer2CrmKalaServiceID";
            cmd.Parameters.AddWithValue("@Customer2CrmKalaServiceID", Customer2CrmKalaServiceID);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        public static void DeleteByCustomer(Guid result, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "Delete From Customer2CrmKalaService Where GCustomerID = @GCustomerID";
            cmd.Parameters.AddWithValue("@GCustomerID", result);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }
        #endregion
    }
}
