/*
 * Stores and reads rows of the CrmCustomerBudject table with inline SQL text rather than stored
 * procedures. Each method builds a parameterized command on a command from
 * DorsanexConnectionManager.ConfigureCommand and runs it. It then passes the connection and
 * optional transaction to CloseConnection in a finally block. Insert has the server generate the
 * row id, while Update and Delete locate rows by that id. ConvertDataRowToObject maps reader rows
 * for Select and SelectAll.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    public sealed class CrmCustomerBudjectDAL
    {
        #region Members:

        /// <summary>
        /// CrmCustomerBudjectID and CrmCustomerBudjectTitle are read without a DBNull check, and a
        /// NULL id makes the Guid constructor throw. OrderBy keeps the model default when NULL.
        /// </summary>
        static CrmCustomerBudjectModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CrmCustomerBudjectModel model = new CrmCustomerBudjectModel();
            model.CrmCustomerBudjectID = new Guid(iDataReader["CrmCustomerBudjectID"].ToString());
            model.CrmCustomerBudjectTitle = iDataReader["CrmCustomerBudjectTitle"].ToString();
            if (iDataReader["OrderBy"] != System.DBNull.Value)
                model.OrderBy = int.Parse(iDataReader["OrderBy"].ToString());

            return model;
        }

        #endregion

        #region  Methods:
        public static Guid Insert(CrmCustomerBudjectModel model, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The batch creates the id with newid(), inserts it, and selects it back as a
            // one-column, one-row result that ExecuteScalar reads.
            string strSql = @"Declare @CrmCustomerBudjectID uniqueidentifier
                                Set @CrmCustomerBudjectID = newid();

                                INSERT INTO [dbo].[CrmCustomerBudject] ([CrmCustomerBudjectID],[CrmCustomerBudjectTitle], OrderBy)
                                VALUES (@CrmCustomerBudjectID, @CrmCustomerBudjectTitle, @OrderBy)
                                Select @CrmCustomerBudjectID As id ";
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = strSql;
            cmd.Parameters.AddWithValue("@CrmCustomerBudjectTitle", model.CrmCustomerBudjectTitle);
            // OrderBy is sent as the model holds it, with no NULL mapping.
            cmd.Parameters.AddWithValue("@OrderBy", model.OrderBy);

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


        /// <summary>
        /// The reader is closed before the connection, also when the row fails to map; returns
        /// null when nothing matches.
        /// </summary>
        public static CrmCustomerBudjectModel Select(Guid CrmCustomerBudjectID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Select * lets ConvertDataRowToObject find its columns by name.
            string strSql = "Select * From CrmCustomerBudject Where CrmCustomerBudjectID = @CrmCustomerBudjectID";
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = strSql;
            cmd.Parameters.AddWithValue("@CrmCustomerBudjectID", CrmCustomerBudjectID);
            CrmCustomerBudjectModel res = null;
            IDataReader iDataReader = null;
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

        public static List<CrmCustomerBudjectModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Rows come back in ascending OrderBy order, and SQL Server sorts NULL OrderBy values
            // before any number.
            string strSql = "SELECT * FROM CrmCustomerBudject ORDER BY OrderBy";
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = strSql;
            List<CrmCustomerBudjectModel> res = new List<CrmCustomerBudjectModel>();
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

        public static void Update(CrmCustomerBudjectModel model, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Both title and OrderBy are overwritten; a caller that changes only one must still
            // supply the current value of the other.
            string strSql = @"UPDATE [dbo].[CrmCustomerBudject]
                               SET [CrmCustomerBudjectTitle] = @CrmCustomerBudjectTitle
                                  ,[OrderBy] = @OrderBy
                             WHERE [CrmCustomerBudjectID] = @CrmCustomerBudjectID";
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = strSql;
            cmd.Parameters.AddWithValue("@CrmCustomerBudjectID", model.CrmCustomerBudjectID);
            cmd.Parameters.AddWithValue("@CrmCustomerBudjectTitle", model.CrmCustomerBudjectTitle);
            cmd.Parameters.AddWithValue("@OrderBy", model.OrderBy);

            try
            {
                // An id that matches no row updates nothing and raises no error, because the row
                // count is ignored.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        public static void Delete(Guid CrmCustomerBudjectID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // Deletes at most the rows with this id; a missing id is not reported.
            cmd.CommandText = "Delete From CrmCustomerBudject Where CrmCustomerBudjectID = @CrmCustomerBudjectID";
            cmd.Parameters.AddWithValue("@CrmCustomerBudjectID", CrmCustomerBudjectID);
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
