/*
 * Reads, inserts and updates the reception setting, which is a Url and its identifier stored in
 * the CRMReceptionSetting table. Each method builds its command with
 * DorsanexConnectionManager.ConfigureCommand from the caller's connection, transaction and
 * database name. It runs one SQL batch, then hands the connection to CloseConnection only if the
 * connection is still open. Exceptions are caught inside each method, so callers see them only as
 * a null model or an empty string.
 */
using DORSANEX.CRMModel;
using System;
using System.Data;
using System.Data.SqlClient;

namespace DORSANEX.CRMDAL
{
    public sealed class CRMReceptionSettingDAL
    {




        public static CRMReceptionSettingModel SelectTop(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            SqlCommand cmdcon = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // The query has no ORDER BY, so the table is used as holding one setting row and only
            // the first row read is mapped.
            cmdcon.CommandText = "Select top 1 * from CRMReceptionSetting";
            CRMReceptionSettingModel model = null;

            try
            {

                using (IDataReader iDataReader = cmdcon.ExecuteReader())
                {
                // When the table is empty, Read returns false and the method returns null.
                if (iDataReader.Read())
                {


                    model = new CRMReceptionSettingModel();
                    {
                        model.Url = iDataReader["Url"].ToString();
                        model.GCRMReceptionSettingId = Guid.Parse(iDataReader["GCRMReceptionSettingId"].ToString());
                    };
                }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (cmdcon.Connection.State == ConnectionState.Open)
                    DorsanexConnectionManager.CloseConnection(cmdcon.Connection, sqlTran);
            }


            return model;
        }



        public static CRMReceptionSettingModel Insert(String Url, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmdcon = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // The key comes from newid() on the server, and the trailing SELECT returns it, so
            // ExecuteScalar gives the new id without a second query.
            cmdcon.CommandText = @"Declare @id uniqueidentifier = newid(); Insert Into  CRMReceptionSetting (GCRMReceptionSettingId , Url) VALUES (@id, @Url) Select @id as id";
            cmdcon.Parameters.AddWithValue("Url", Url);
            CRMReceptionSettingModel model = null;

            try
            {
                Guid id = Guid.Parse(cmdcon.ExecuteScalar().ToString());
                model = new CRMReceptionSettingModel();
                model.Url = Url;
                model.GCRMReceptionSettingId = id;
            }
            catch (Exception)
            {
                // Any failure, including an id that does not parse, makes the caller receive null
                // rather than an exception.
                model = null;
            }
            finally
            {
                if (cmdcon.Connection.State == ConnectionState.Open)
                    DorsanexConnectionManager.CloseConnection(cmdcon.Connection, sqlTran);
            }

            return model;


        }


        public static String Update(String Url, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmdcon = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // There is no WHERE clause, so every row's Url is replaced; if the table is empty, no
            // row is affected and the method returns an empty string.
            cmdcon.CommandText = @"UPDATE CRMReceptionSetting SET Url = @Url";

            cmdcon.Parameters.AddWithValue("Url", Url);
            string result = "";

            try
            {
                // Url is returned only when at least one row changed. An empty result can mean no
                // row, a caught exception, or an empty Url that was written.
                if (cmdcon.ExecuteNonQuery() > 0)
                    result = Url;
            }
            catch (Exception)
            {
                result = "";
            }
            finally
            {
                if (cmdcon.Connection.State == ConnectionState.Open)
                    DorsanexConnectionManager.CloseConnection(cmdcon.Connection, sqlTran);
            }

            return result;
        }

    }
}
