/*
 * Reads and writes the detail lines of a request. Each line is tied to its parent by GCrmRequestID
 * and carries a GKalaID and a GCrmRequestTypeID. All reads go through ConvertDataRowToObject,
 * which expects the columns KalaNo, KalaName, vahed1 and CrmRequestTypeTitle alongside the line's
 * own. Besides the per-key Select, Update and Delete, SelectAllByCrmRequestID and
 * DeleteByCrmRequestID act on every line of one request. Each method passes the caller's
 * connection, transaction and database name to ConfigureCommand and closes through CloseConnection
 * in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    public sealed class CrmRequestDetailDAL
    {
        /// <summary>
        /// Builds the model in a single object initializer. A NULL in any parsed column (the Guids,
        /// the int, RespondDate or Forcible) throws FormatException and no model is produced, while
        /// text columns turn NULL into empty strings. KalaNo, KalaName, vahed1 and
        /// CrmRequestTypeTitle are not written by Insert or Update, so the reading procedures have
        /// to return them.
        /// </summary>
        private static CrmRequestDetailModel ConvertDataRowToObject(
          IDataReader iDataReader)
        {
            return new CrmRequestDetailModel()
            {
                CrmRequestDetailID = int.Parse(iDataReader["CrmRequestDetailID"].ToString()),
                GCrmRequestDetailID = new Guid(iDataReader["GCrmRequestDetailID"].ToString()),
                GCrmRequestID = new Guid(iDataReader["GCrmRequestID"].ToString()),
                CrmRequestDetailNo = iDataReader["CrmRequestDetailNo"].ToString(),
                GKalaID = new Guid(iDataReader["GKalaID"].ToString()),
                KalaNo = iDataReader["KalaNo"].ToString(),
                KalaName = iDataReader["KalaName"].ToString(),
                vahed1 = iDataReader["vahed1"].ToString(),
                GCrmRequestTypeID = new Guid(iDataReader["GCrmRequestTypeID"].ToString()),
                CrmRequestTypeTitle = iDataReader["CrmRequestTypeTitle"].ToString(),
                Description = iDataReader["Description"].ToString(),
                RespondDate = DateTime.Parse(iDataReader["RespondDate"].ToString()),
                Forcible = bool.Parse(iDataReader["Forcible"].ToString())
            };
        }
        /// <summary>
        /// Takes the parent GcrmRequestID and the line's own fields, with crmRequestDetailNo passed
        /// exactly as given, and returns the Guid the procedure produces as its scalar. A null or
        /// non-GUID scalar throws before the return, and the connection is still handed to
        /// CloseConnection.
        /// </summary>
        public static Guid Insert(
          Guid GcrmRequestID,
          string crmRequestDetailNo,
          Guid GkalaID,
          Guid GcrmRequestTypeID,
          string description,
          DateTime respondDate,
          bool forcible,
          SqlConnection SqlCon = null,
          SqlTransaction sqlTran = null,
          string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CrmRequestDetailInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCrmRequestID", GcrmRequestID);
            cmd.Parameters.AddWithValue("@CrmRequestDetailNo", crmRequestDetailNo);
            cmd.Parameters.AddWithValue("@GKalaID", GkalaID);
            cmd.Parameters.AddWithValue("@GCrmRequestTypeID", GcrmRequestTypeID);
            cmd.Parameters.AddWithValue("@Description", description);
            // respondDate always carries a value because DateTime cannot be null. An unset field
            // arrives as DateTime.MinValue, which lies below the range of the SQL datetime type
            // that AddWithValue picks, so it is rejected when sent.
            cmd.Parameters.AddWithValue("@RespondDate", respondDate);
            // A bool maps to bit, which ConvertDataRowToObject later reads back through
            // bool.Parse.
            cmd.Parameters.AddWithValue("@Forcible", forcible);
            Guid guid;
            try
            {
                guid = new Guid(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return guid;
        }
        /// <summary>
        /// Returns the line built from the first row, or null when the key matches nothing.
        /// </summary>
        public static CrmRequestDetailModel Select(
          Guid GcrmRequestDetailID,
          SqlConnection SqlCon = null,
          SqlTransaction sqlTran = null,
          string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CrmRequestDetailSelect";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCrmRequestDetailID", GcrmRequestDetailID);
            IDataReader dataReader = null;
            CrmRequestDetailModel crmRequestDetailModel = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                if (dataReader.Read())
                    crmRequestDetailModel = ConvertDataRowToObject(dataReader);
            }
            finally
            {
                if (dataReader != null) dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return crmRequestDetailModel;
        }
        /// <summary>
        /// Returns every line of one request, in the order the procedure gives them. The list is
        /// empty both when the request has no lines and when it does not exist, and the two cases
        /// are not told apart.
        /// </summary>
        public static List<CrmRequestDetailModel> SelectAllByCrmRequestID(
          Guid GcrmRequestID,
          SqlConnection SqlCon = null,
          SqlTransaction sqlTran = null,
          string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CrmRequestDetailSelectAllByCrmRequestID";
            cmd.CommandType = CommandType.StoredProcedure;
            List<CrmRequestDetailModel> requestDetailModelList = new List<CrmRequestDetailModel>();
            cmd.Parameters.AddWithValue("@GCrmRequestID", GcrmRequestID);
            IDataReader dataReader = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                while (dataReader.Read())
                    requestDetailModelList.Add(ConvertDataRowToObject(dataReader));
            }
            finally
            {
                if (dataReader != null) dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return requestDetailModelList;
        }
        /// <summary>
        /// Returns every line of every request, with no filter, so its size grows with the whole
        /// table.
        /// </summary>
        public static List<CrmRequestDetailModel> SelectAll(
          SqlConnection SqlCon = null,
          SqlTransaction sqlTran = null,
          string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CrmRequestDetailSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;
            List<CrmRequestDetailModel> requestDetailModelList = new List<CrmRequestDetailModel>();
            IDataReader dataReader = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                while (dataReader.Read())
                    requestDetailModelList.Add(ConvertDataRowToObject(dataReader));
            }
            finally
            {
                if (dataReader != null) dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return requestDetailModelList;
        }
        /// <summary>
        /// Sends every field, including the parent GcrmRequestID, together with the line's key. The
        /// affected-row count is discarded, so an unknown key goes unreported unless the procedure
        /// raises an error.
        /// </summary>
        public static void Update(
          Guid GcrmRequestDetailID,
          Guid GcrmRequestID,
          string crmRequestDetailNo,
          Guid GkalaID,
          Guid GcrmRequestTypeID,
          string description,
          DateTime respondDate,
          bool forcible,
          SqlConnection SqlCon = null,
          SqlTransaction sqlTran = null,
          string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CrmRequestDetailUpdate";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCrmRequestDetailID", GcrmRequestDetailID);
            cmd.Parameters.AddWithValue("@GCrmRequestID", GcrmRequestID);
            cmd.Parameters.AddWithValue("@CrmRequestDetailNo", crmRequestDetailNo);
            cmd.Parameters.AddWithValue("@GKalaID", GkalaID);
            cmd.Parameters.AddWithValue("@GCrmRequestTypeID", GcrmRequestTypeID);
            cmd.Parameters.AddWithValue("@Description", description);
            cmd.Parameters.AddWithValue("@RespondDate", respondDate);
            cmd.Parameters.AddWithValue("@Forcible", forcible);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }
        /// <summary>
        /// Removes one line by its own Guid. Nothing reports whether a row matched.
        /// </summary>
        public static void Delete(
          Guid GcrmRequestDetailID,
          SqlConnection SqlCon = null,
          SqlTransaction sqlTran = null,
          string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CrmRequestDetailDelete";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCrmRequestDetailID", GcrmRequestDetailID);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }
        /// <summary>
        /// Removes all lines of one request in a single call. Zero matching lines is not an error
        /// here, because the row count is discarded.
        /// </summary>
        public static void DeleteByCrmRequestID(
          Guid GcrmRequestID,
          SqlConnection SqlCon = null,
          SqlTransaction sqlTran = null,
          string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CrmRequestDetailDeleteByCrmRequestID";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCrmRequestID", GcrmRequestID);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }
    }
}
