/*
 * Maintains the list of request types, each a title with an int key and a Guid key, through five
 * stored procedures. Insert returns the new Guid, Select returns one type or null, SelectAll
 * returns every type, and Update and Delete act by Guid. Every method closes through
 * CloseConnection in a finally block, whether it succeeds or throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    public sealed class CrmRequestTypeDAL
    {
        /// <summary>
        /// A NULL title becomes an empty string, while a NULL in either key column throws
        /// FormatException.
        /// </summary>
        private static CrmRequestTypeModel ConvertDataRowToObject(
          IDataReader iDataReader)
        {
            return new CrmRequestTypeModel()
            {
                CrmRequestTypeID = int.Parse(iDataReader["CrmRequestTypeID"].ToString()),
                GCrmRequestTypeID = new Guid(iDataReader["GCrmRequestTypeID"].ToString()),
                CrmRequestTypeTitle = iDataReader["CrmRequestTypeTitle"].ToString()
            };
        }
        /// <summary>
        /// Only the title is sent. Both keys come from the database, and the Guid is read back from
        /// the procedure's scalar result.
        /// </summary>
        public static Guid Insert(
          string crmRequestTypeTitle,
          SqlConnection SqlCon = null,
          SqlTransaction sqlTran = null,
          string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CrmRequestTypeInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@CrmRequestTypeTitle", crmRequestTypeTitle);
            Guid guid;
            try
            {
                // A null scalar makes ToString throw NullReferenceException, and text that is not
                // a GUID makes the constructor throw FormatException. In both cases the finally
                // block still runs.
                guid = new Guid(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return guid;
        }
        /// <summary>
        /// Returns null when the key matches nothing; only the first row is converted.
        /// </summary>
        public static CrmRequestTypeModel Select(
          Guid GcrmRequestTypeID,
          SqlConnection SqlCon = null,
          SqlTransaction sqlTran = null,
          string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CrmRequestTypeSelect";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCrmRequestTypeID", GcrmRequestTypeID);
            IDataReader dataReader = null;
            CrmRequestTypeModel crmRequestTypeModel = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                if (dataReader.Read())
                    crmRequestTypeModel = ConvertDataRowToObject(dataReader);
            }
            finally
            {
                // The reader stays null if ExecuteReader threw, so it is closed only when it
                // exists, and always before the connection is handed on.
                if (dataReader != null)
                    dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return crmRequestTypeModel;
        }
        /// <summary>
        /// Returns an empty list, never null, when no types exist.
        /// </summary>
        public static List<CrmRequestTypeModel> SelectAll(
          SqlConnection SqlCon = null,
          SqlTransaction sqlTran = null,
          string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CrmRequestTypeSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;
            List<CrmRequestTypeModel> crmRequestTypeModelList = new List<CrmRequestTypeModel>();
            IDataReader dataReader = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                while (dataReader.Read())
                    crmRequestTypeModelList.Add(ConvertDataRowToObject(dataReader));
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return crmRequestTypeModelList;
        }
        /// <summary>
        /// Changes the title of the type keyed by GcrmRequestTypeID. The affected-row count is
        /// ignored, so an unknown key produces no error from this code.
        /// </summary>
        public static void Update(
          Guid GcrmRequestTypeID,
          string crmRequestTypeTitle,
          SqlConnection SqlCon = null,
          SqlTransaction sqlTran = null,
          string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CrmRequestTypeUpdate";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCrmRequestTypeID", GcrmRequestTypeID);
            cmd.Parameters.AddWithValue("@CrmRequestTypeTitle", crmRequestTypeTitle);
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
        /// Only forwards the key. Whether a type still referenced by request detail lines can be
        /// removed is decided by the procedure and the database.
        /// </summary>
        public static void Delete(
          Guid GcrmRequestTypeID,
          SqlConnection SqlCon = null,
          SqlTransaction sqlTran = null,
          string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CrmRequestTypeDelete";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCrmRequestTypeID", GcrmRequestTypeID);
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
