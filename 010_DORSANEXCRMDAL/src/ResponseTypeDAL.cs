/*
 * Provides insert, select, update and delete for response types. Each method is a thin wrapper
 * over a usp_ResponseType stored procedure that takes the key, the single name field, or both.
 * Rows from the two select procedures go through ConvertDataRowToObject. Each method configures
 * its command through DorsanexConnectionManager and, in a finally block, passes the command's
 * connection and the transaction to CloseConnection.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using Secretariat;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    public sealed class ResponseTypeDAL
    {
        /// <summary>
        /// All three columns are required. A NULL ResponseTypeID or GResponseTypeID makes its parse
        /// throw FormatException, and a missing column also throws.
        /// </summary>
        private static ResponseTypeModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            ResponseTypeModel ResponseType = new ResponseTypeModel();

            ResponseType.ResponseTypeID = int.Parse(iDataReader["ResponseTypeID"].ToString());
            ResponseType.GResponseTypeID = new Guid(iDataReader["GResponseTypeID"].ToString());
            ResponseType.ResponseTypeName = iDataReader["ResponseTypeName"].ToString();

            return ResponseType;
        }

        public static Guid Insert(string responseTypeName, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            Cmd.CommandText = "usp_ResponseTypeInsert";
            Cmd.CommandType = CommandType.StoredProcedure;
            Cmd.Parameters.AddWithValue("@ResponseTypeName", responseTypeName);

            Guid GResponseTypeID;
            try
            {
                // ExecuteScalar yields the new key from the first column of the first row. If the
                // procedure returns no row, it gives null and ToString throws
                // NullReferenceException once the finally block has run.
                GResponseTypeID = new Guid(Cmd.ExecuteScalar().ToString());
            }
            finally
            {
                SqlCon = Cmd.Connection;
                DorsanexConnectionManager.CloseConnection(SqlCon, sqlTran);
            }

            return GResponseTypeID;
        }

        /// <summary>
        /// Returns null when no row matches; otherwise only the first row is mapped.
        /// </summary>
        public static ResponseTypeModel Select(Guid GResponseTypeID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            Cmd.CommandText = "usp_ResponseTypeSelect";
            Cmd.CommandType = CommandType.StoredProcedure;
            Cmd.Parameters.AddWithValue("@GResponseTypeID", GResponseTypeID);
            ResponseTypeModel responseTypeModel = null;
            IDataReader iDataReader = null;
            try
            {
                iDataReader = Cmd.ExecuteReader();
                if (iDataReader.Read())
                    responseTypeModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                SqlCon = Cmd.Connection;
                DorsanexConnectionManager.CloseConnection(SqlCon, sqlTran);
            }

            return responseTypeModel;
        }

        /// <summary>
        /// Returns an empty list, not null, when the procedure returns no rows.
        /// </summary>
        public static List<ResponseTypeModel> SelectAll( SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            Cmd.CommandText = "usp_ResponseTypeSelectAll";
            Cmd.CommandType = CommandType.StoredProcedure;

            List<ResponseTypeModel> ListResponseTypeModel = new List<ResponseTypeModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = Cmd.ExecuteReader();
                while (iDataReader.Read())
                    ListResponseTypeModel.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                SqlCon = Cmd.Connection;
                DorsanexConnectionManager.CloseConnection(SqlCon, sqlTran);
            }

            return ListResponseTypeModel;
        }

        /// <summary>
        /// Only the name can change, and the key picks the row. Because the affected-row count is
        /// ignored, it is up to the procedure whether an unknown key is reported.
        /// </summary>
        public static void Update(Guid GResponseTypeID, string responseTypeName, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            Cmd.CommandText = "usp_ResponseTypeUpdate";
            Cmd.CommandType = CommandType.StoredProcedure;
            Cmd.Parameters.AddWithValue("@GResponseTypeID", GResponseTypeID);
            Cmd.Parameters.AddWithValue("@ResponseTypeName", responseTypeName);
            try
            {
                Cmd.ExecuteNonQuery();
            }
            finally
            {
                SqlCon = Cmd.Connection;
                DorsanexConnectionManager.CloseConnection(SqlCon, sqlTran);
            }
        }

        public static void Delete(Guid GResponseTypeID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            Cmd.CommandText = "usp_ResponseTypeDelete";
            Cmd.CommandType = CommandType.StoredProcedure;
            Cmd.Parameters.AddWithValue("@GResponseTypeID", GResponseTypeID);
            try
            {
                Cmd.ExecuteNonQuery();
            }
            finally
            {
                SqlCon = Cmd.Connection;
                DorsanexConnectionManager.CloseConnection(SqlCon, sqlTran);
            }
        }
    }
}
