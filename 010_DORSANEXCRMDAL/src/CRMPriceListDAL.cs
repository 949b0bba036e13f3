/*
 * Manages price list headers through stored procedures for insert, select, select-all, update and
 * delete, plus two inline queries. Each header has an int ID, a Guid, a code, a name and a
 * description. One inline query proposes the next numeric code, and the other finds another list
 * that already uses a given code. Every method builds its command with ConfigureCommand and calls
 * CloseConnection in finally with the command's connection and the caller's transaction. Unlike
 * the activity-statement link class, Guid arguments are sent as they are, so Guid.Empty reaches
 * the database as the all-zero value and not as NULL.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    public sealed class CRMPriceListDAL
    {

        #region Utility Methods
        /// <summary>
        /// No column is tested for DBNull. A NULL CRMPriceListID or GCRMPriceListID becomes an
        /// empty string and makes int.Parse or new Guid throw FormatException, while a NULL Code,
        /// Name or Description becomes an empty string.
        /// </summary>
        private static CRMPriceListModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CRMPriceListModel crmpricelistModel = new CRMPriceListModel();
            crmpricelistModel.CRMPriceListID = int.Parse(iDataReader["CRMPriceListID"].ToString());
            crmpricelistModel.GCRMPriceListID = new Guid(iDataReader["GCRMPriceListID"].ToString());
            crmpricelistModel.Code = iDataReader["Code"].ToString();
            crmpricelistModel.Name = iDataReader["Name"].ToString();
            crmpricelistModel.Description = iDataReader["Description"].ToString();
            return crmpricelistModel;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns the first column of the first row the procedure yields, parsed as a Guid. If the
        /// procedure returns no row, ExecuteScalar gives null and the ToString call throws
        /// NullReferenceException; CloseConnection still runs in finally.
        /// </summary>
        public static Guid Insert(string code, string name, string description , SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMPriceListInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@Code", code);
            cmd.Parameters.AddWithValue("@Name", name);
            cmd.Parameters.AddWithValue("@Description", description);

            Guid result;
            try
            {
                result = new Guid(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return result;
        }

        /// <summary>
        /// Uses Select Stored Procedure
        /// </summary>
        public static CRMPriceListModel Select(Guid GcRMPriceListID , SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Returns null when no row matches and maps only the first row when several do.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMPriceListSelect";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCRMPriceListID", GcRMPriceListID);
            IDataReader dataReader = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                if (dataReader.Read())
                {
                    return ConvertDataRowToObject(dataReader);
                }
                else
                {
                    return null;
                }
            }
            finally
            {
                // Every path, a failing one included, closes the reader and the connection.
                if (dataReader != null)
                    dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }
        /// <summary>
        /// Uses SelectAll Stored Procedure
        /// </summary>
        public static List<CRMPriceListModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // An empty table gives an empty list rather than null.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMPriceListSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;
            List<CRMPriceListModel> crmpricelistCol = new List<CRMPriceListModel>();
            IDataReader dataReader = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                while (dataReader.Read())
                    crmpricelistCol.Add(ConvertDataRowToObject(dataReader));
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return crmpricelistCol;
        }


        /// <summary>
        /// Uses Update Stored Procedure
        /// </summary>
        public static void Update(Guid GcRMPriceListID, string code , string name  , string description , SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // All four values are sent as they are. The int CRMPriceListID is not passed, so the
            // row is found by its Guid alone.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMPriceListUpdate";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCRMPriceListID", GcRMPriceListID);
            cmd.Parameters.AddWithValue("@Code", code);
            cmd.Parameters.AddWithValue("@Name", name);
            cmd.Parameters.AddWithValue("@Description", description);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        public static void Delete(Guid GcRMPriceListID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Nothing here touches CRMPriceListDetail rows;
            // CRMPriceListDetailDAL.DeleteByCRMPriceListID deletes those by the same list Guid.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMPriceListDelete";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCRMPriceListID", GcRMPriceListID);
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
        /// Proposes the next code as one more than the largest stored code read as a number,
        /// left-padded with zeros to six characters. For stored codes "000007" and "000041" the
        /// query returns 42, so the method returns "000042". An empty table gives ISNULL(NULL, 0) +
        /// 1 = 1, returned as "000001". PadLeft never shortens a value, so 1234567 comes back
        /// unchanged. The CAST makes the query fail with a SqlException if any Code cannot be read
        /// as a BIGINT.
        /// </summary>
        public static string MaxNumber(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = @"SELECT ISNULL(MAX(CAST(Code AS BIGINT)), 0) + 1 AS Code FROM CRMPriceList";
            IDataReader dataReader = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                // An aggregate always returns one row, so the else branch does not run in practice.
                if (dataReader.Read())
                {
                    return dataReader["Code"].ToString().PadLeft(6, '0');
                }
                else
                {
                    return "";
                }
            }
            finally
            {
                // Every path, a failing one included, closes the reader and the connection.
                if (dataReader != null)
                    dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Looks for a list other than GCRMPriceListID that already has this Code. On a hit it
        /// returns that other list, and on a miss it returns a new, unfilled CRMPriceListModel,
        /// never null. With Guid.Empty, only a row whose Guid is all zeros is excluded, so every
        /// other list with the code counts. SELECT * must yield the five columns the mapper reads.
        /// </summary>
        public static CRMPriceListModel Tekrarinabudanekod(string Code, Guid GCRMPriceListID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = @"SELECT * FROM CRMPriceList where Code = @Code and GCRMPriceListID != @GCRMPriceListID";
            cmd.Parameters.AddWithValue("@Code", Code);
            cmd.Parameters.AddWithValue("@GCRMPriceListID", GCRMPriceListID);
            IDataReader dataReader = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                if (dataReader.Read())
                {
                    return ConvertDataRowToObject(dataReader );
                }
                else
                {
                    return new CRMPriceListModel();
                }
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        #endregion
    }
}
