/*
 * Manages CrmKalaService rows, plus a lookup of the services linked to a customer, with inline
 * parameterized SQL. Every method gets its command from
 * DorsanexConnectionManager.ConfigureCommand. It closes any reader and then calls CloseConnection
 * with the caller's transaction in a finally block, so the cleanup runs even when execution or
 * mapping throws. Insert creates the id on the server, and Select, Update and Delete address rows
 * by it. SelectAll filters on IsActive, and SelectByGCustomerID reads the Customer2CrmKalaService
 * link table instead of the service table.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    public sealed class CrmKalaServiceDAL
    {
        #region Members:

        /// <summary>
        /// Every column is read without a DBNull check. A NULL id or IsActive throws, because the
        /// Guid constructor and bool.Parse reject the empty string that DBNull.ToString() produces.
        /// A NULL name or CrmKalaServiceVahed becomes an empty string.
        /// </summary>
        static CrmKalaServiceModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CrmKalaServiceModel model = new CrmKalaServiceModel();
            model.CrmKalaServiceID = new Guid(iDataReader["CrmKalaServiceID"].ToString());
            model.CrmKalaServiceName = iDataReader["CrmKalaServiceName"].ToString();
            model.CrmKalaServiceVahed = iDataReader["CrmKalaServiceVahed"].ToString();
            // A bit column reads as a bool whose ToString is "True" or "False", and bool.Parse
            // turns it back into true or false.
            model.IsActive = bool.Parse(iDataReader["IsActive"].ToString());
            return model;
        }

        #endregion

        #region  Methods:
        public static Guid Insert(CrmKalaServiceModel model, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The server generates the id, and the final SELECT returns it as the single scalar
            // value that Insert parses.
            string strSql = @"DECLARE @CrmKalaServiceID uniqueidentifier
                                SET @CrmKalaServiceID = NEWID();

                                INSERT INTO [dbo].[CrmKalaService] ([CrmKalaServiceID],[CrmKalaServiceName],[CrmKalaServiceVahed],[IsActive])
                                VALUES (@CrmKalaServiceID, @CrmKalaServiceName, @CrmKalaServiceVahed, @IsActive)
                                SELECT @CrmKalaServiceID AS id";
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = strSql;
            cmd.Parameters.AddWithValue("@CrmKalaServiceName", model.CrmKalaServiceName);
            cmd.Parameters.AddWithValue("@CrmKalaServiceVahed", model.CrmKalaServiceVahed);
            cmd.Parameters.AddWithValue("@IsActive", model.IsActive);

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


        public static CrmKalaServiceModel Select(Guid CrmKalaServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string strSql = "SELECT * FROM CrmKalaService WHERE CrmKalaServiceID = @CrmKalaServiceID";
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = strSql;
            cmd.Parameters.AddWithValue("@CrmKalaServiceID", CrmKalaServiceID);
            IDataReader iDataReader = null;
            CrmKalaServiceModel res = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                if (iDataReader.Read())
                    res = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return res;
        }

        public static List<CrmKalaServiceModel> SelectAll(bool IsActive, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The flag only widens the filter. IsActive = true returns only active rows, while
            // IsActive = false returns every row, active and inactive, not only the inactive ones.
            string strSql = "SELECT  * FROM CrmKalaService Where IsActive = 1";
            if (!IsActive)
                strSql = "SELECT * FROM CrmKalaService ";

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = strSql;
            List<CrmKalaServiceModel> res = new List<CrmKalaServiceModel>();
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
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return res;
        }

        public static void Update(CrmKalaServiceModel model, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string strSql = @"UPDATE [dbo].[CrmKalaService]
                               SET [CrmKalaServiceName] = @CrmKalaServiceName
                                  ,[CrmKalaServiceVahed] = @CrmKalaServiceVahed
                                  ,[IsActive] = @IsActive
                             WHERE [CrmKalaServiceID] = @CrmKalaServiceID ";
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = strSql;
            cmd.Parameters.AddWithValue("@CrmKalaServiceID", model.CrmKalaServiceID);
            cmd.Parameters.AddWithValue("@CrmKalaServiceName", model.CrmKalaServiceName);
            cmd.Parameters.AddWithValue("@CrmKalaServiceVahed", model.CrmKalaServiceVahed);
            // IsActive is overwritten along with the name and CrmKalaServiceVahed, so deactivating
            // a service goes through this full update.
            cmd.Parameters.AddWithValue("@IsActive", model.IsActive);

            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        public static void Delete(Guid CrmKalaServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "DELETE FROM CrmKalaService Where CrmKalaServiceID = @CrmKalaServiceID";
            cmd.Parameters.AddWithValue("@CrmKalaServiceID", CrmKalaServiceID);
            try
            {
                // The number of deleted rows is ignored, so an unknown id completes silently.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        public static List<CrmKalaServiceModel> SelectByGCustomerID(Guid guid, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string strSql = "SELECT CrmKalaServiceID FROM Customer2CrmKalaService WHERE GCustomerID = @GCustomerID";
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = strSql;
            List<CrmKalaServiceModel> res = new List<CrmKalaServiceModel>();
            cmd.Parameters.AddWithValue("@GCustomerID", guid);
            IDataReader iDataReader = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read())
                {
                    // Only the id is filled in. Name and CrmKalaServiceVahed stay at their
                    // defaults and IsActive is false, so a caller needing those fields must load
                    // each id through Select.
                    res.Add(new CrmKalaServiceModel
                    {
                        CrmKalaServiceID = new Guid(iDataReader["CrmKalaServiceID"].ToString())
                    });
                }
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return res;

        }
        #endregion
    }
}
