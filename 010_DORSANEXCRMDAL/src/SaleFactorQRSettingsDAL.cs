/*
 * Keeps one settings row per product group in SaleFactQRSettings, holding a Url, ChCount, and a
 * SQL server name, user and password. Writes go to the table. Reads go through
 * View_SaleFactorQRCodeSettings, which also supplies GroupCode and GroupName, and
 * ConvertDataRowToObject maps each view row. UpdateQRSetting adds a blank row for each KalaGroup
 * group that has none yet, so those groups can then be read and edited like any other. Every
 * method closes the connection in a finally block and lets exceptions propagate.
 */
using DORSANEX.CRMModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DORSANEX.CRMDAL
{
    public sealed class SaleFactorQRSettingsDAL
    {
        /// <summary>
        /// No column is checked for DBNull. A NULL id becomes "" and new Guid("") throws, a NULL
        /// ChCount makes int.Parse throw, and NULL text columns become empty strings.
        /// </summary>
        private static SaleFactorQRSettingsModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            SaleFactorQRSettingsModel model = new SaleFactorQRSettingsModel();
            model.SaleFactQRSettingID = new Guid(iDataReader["SaleFactQRSettingID"].ToString());
            model.GGroupID = new Guid(iDataReader["GGroupID"].ToString());
            model.GroupCode = iDataReader["GroupCode"].ToString();
            model.GroupName = iDataReader["GroupName"].ToString();
            model.Url = iDataReader["Url"].ToString();
            model.ChCount = int.Parse(iDataReader["ChCount"].ToString());
            model.SQLServer = iDataReader["SQLServer"].ToString();
            model.SQLUser = iDataReader["SQLUser"].ToString();
            model.SQLPass = iDataReader["SQLPass"].ToString();
            return model;
        }

        public static Guid Insert(SaleFactorQRSettingsModel model, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // The id is created by newid() on the server and returned by the final SELECT;
            // model.SaleFactQRSettingID is ignored on insert.
            sqlCmd.CommandText = @"Declare @SaleFactQRSettingID uniqueidentifier
                                Set @SaleFactQRSettingID = newid()
                                INSERT INTO [dbo].[SaleFactQRSettings] 
                                    ([SaleFactQRSettingID],[GGroupID],[Url],[ChCount],[SQLServer],[SQLUser],[SQLPass]) 
                                Values (@SaleFactQRSettingID,@GGroupID,@Url,@ChCount,@SQLServer,@SQLUser,@SQLPass)
                                Select @SaleFactQRSettingID as Id";
            sqlCmd.Parameters.AddWithValue("@GGroupID", model.GGroupID);
            // AddWithValue with a null string gives a parameter that SqlClient does not send, so
            // SQL Server reports it as missing. Null string properties therefore make the insert
            // fail.
            sqlCmd.Parameters.AddWithValue("@Url", model.Url);
            sqlCmd.Parameters.AddWithValue("@ChCount", model.ChCount);
            sqlCmd.Parameters.AddWithValue("@SQLServer", model.SQLServer);
            sqlCmd.Parameters.AddWithValue("@SQLUser", model.SQLUser);
            sqlCmd.Parameters.AddWithValue("@SQLPass", model.SQLPass);
            Guid id;
            try
            {
                // If the batch returns no value, calling ToString on the null result throws
                // NullReferenceException.
                id = new Guid(sqlCmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return id;
        }

        public static SaleFactorQRSettingsModel Select(Guid SaleFactQRSettingID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // Reads from the view so GroupCode and GroupName are filled; returns null when no row
            // has this id.
            sqlCmd.CommandText = "Select * From View_SaleFactorQRCodeSettings Where SaleFactQRSettingID = @SaleFactQRSettingID";
            sqlCmd.Parameters.AddWithValue("@SaleFactQRSettingID", SaleFactQRSettingID);
            IDataReader iDataReader = null;
            SaleFactorQRSettingsModel model = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                if (iDataReader.Read())
                    model = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return model;
        }

        public static List<SaleFactorQRSettingsModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "Select * From View_SaleFactorQRCodeSettings";
            List<SaleFactorQRSettingsModel> models = new List<SaleFactorQRSettingsModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                // One model per view row; an empty view gives an empty list, never null.
                while (iDataReader.Read())
                    models.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return models;
        }

        public static void Update(SaleFactorQRSettingsModel model, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // Every writable column is overwritten from the model, so callers must pass a fully
            // loaded model. GroupCode and GroupName belong to the view and are not written. An
            // unknown id changes nothing and raises no error.
            sqlCmd.CommandText = @"UPDATE [dbo].[SaleFactQRSettings] SET [GGroupID] = @GGroupID, [Url] = @Url, [ChCount] = @ChCount, 
                                    [SQLServer] = @SQLServer, [SQLUser] = @SQLUser, [SQLPass] = @SQLPass Where SaleFactQRSettingID = @SaleFactQRSettingID";
            sqlCmd.Parameters.AddWithValue("@SaleFactQRSettingID", model.SaleFactQRSettingID);
            sqlCmd.Parameters.AddWithValue("@GGroupID", model.GGroupID);
            sqlCmd.Parameters.AddWithValue("@Url", model.Url);
            sqlCmd.Parameters.AddWithValue("@ChCount", model.ChCount);
            sqlCmd.Parameters.AddWithValue("@SQLServer", model.SQLServer);
            sqlCmd.Parameters.AddWithValue("@SQLUser", model.SQLUser);
            sqlCmd.Parameters.AddWithValue("@SQLPass", model.SQLPass);
            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }

        public static void Delete(Guid SaleFactorQRSettingsID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // Removing a row for a group that still exists in KalaGroup lets a later
            // UpdateQRSetting call insert a fresh blank row for it.
            sqlCmd.CommandText = "Delete From [SaleFactQRSettings] Where SaleFactQRSettingID = @SaleFactQRSettingID";
            sqlCmd.Parameters.AddWithValue("@SaleFactQRSettingID", SaleFactorQRSettingsID);
            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Takes no model; it only fills gaps in the table, so repeated calls insert rows only for
        /// groups added since the last call.
        /// </summary>
        public static void UpdateQRSetting(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // New rows get empty strings and ChCount 0. For example, a group with no settings row
            // gets ('', 0, '', '', '') until Update is called with real values.
            sqlCmd.CommandText = @"INSERT INTO [dbo].[SaleFactQRSettings] 
                                    ([SaleFactQRSettingID],[GGroupID],[Url],[ChCount],[SQLServer],[SQLUser],[SQLPass]) 
                                Select newid() , GGroupID, '', 0, '', '', '' From KalaGroup 
                                    Where GGroupID Not In (Select GGroupID From SaleFactQRSettings)";
            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }
    }
}
