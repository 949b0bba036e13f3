/*
 * Reads and writes activity statement masters. These are the header rows that the statements in
 * CRMActivityStatementDAL point to through GCRMActivityStatementMasterID and that carry the
 * FromDate–ToDate range used by its date lookup. Each method gets its command from
 * DorsanexConnectionManager.ConfigureCommand and hands the connection and transaction to
 * CloseConnection in a finally block. Every method accepts the same optional connection,
 * transaction and database name as the statement class, so a caller can pass one transaction to
 * both. GetNewCode computes the next StatementNo from the ones already stored.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    public sealed class CRMActivityStatementMasterDAL
    {
        /// <summary>
        /// StatementNo and all dates are kept as strings. Text columns use ToString without a
        /// DBNull check, so NULLs arrive as "". EshterakTypeName is read as well, so every
        /// procedure feeding this method must return that column, or indexing it throws.
        /// </summary>
        private static CRMActivityStatementMasterModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CRMActivityStatementMasterModel crmactivitystatementmasterModel = new CRMActivityStatementMasterModel();
            if (!(iDataReader["CRMActivityStatementMasterID"] == DBNull.Value)) crmactivitystatementmasterModel.CRMActivityStatementMasterID = Int32.Parse(iDataReader["CRMActivityStatementMasterID"].ToString());
            if (!(iDataReader["GCRMActivityStatementMasterID"] == DBNull.Value)) crmactivitystatementmasterModel.GCRMActivityStatementMasterID = new Guid(iDataReader["GCRMActivityStatementMasterID"].ToString());
            crmactivitystatementmasterModel.StatementNo = iDataReader["StatementNo"].ToString();
            crmactivitystatementmasterModel.StatementDate = iDataReader["StatementDate"].ToString();
            crmactivitystatementmasterModel.Atf = iDataReader["Atf"].ToString();
            crmactivitystatementmasterModel.FromDate = iDataReader["FromDate"].ToString();
            crmactivitystatementmasterModel.ToDate = iDataReader["ToDate"].ToString();
            // Only the two keys and GEshterakTypeID are parsed; a NULL type leaves the model's
            // default value.
            if (!(iDataReader["GEshterakTypeID"] == DBNull.Value)) crmactivitystatementmasterModel.GEshterakTypeID = new Guid(iDataReader["GEshterakTypeID"].ToString());
            crmactivitystatementmasterModel.EshterakTypeName = iDataReader["EshterakTypeName"].ToString();
            crmactivitystatementmasterModel.SDescription = iDataReader["SDescription"].ToString();

            return crmactivitystatementmasterModel;
        }
        /// <summary>
        /// Returns the new master's Guid from the procedure's scalar result. As in the statement
        /// insert, an empty result makes new Guid throw FormatException.
        /// </summary>
        public static Guid Insert(CRMActivityStatementMasterModel crmactivitystatementmasterModel, SqlConnection SqlCon = null, SqlTransaction sqlTran = null ,string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "usp_CRMActivityStatementMasterInsert";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@StatementNo", crmactivitystatementmasterModel.StatementNo);
            sqlCmd.Parameters.AddWithValue("@StatementDate", crmactivitystatementmasterModel.StatementDate);
            sqlCmd.Parameters.AddWithValue("@Atf", crmactivitystatementmasterModel.Atf);
            sqlCmd.Parameters.AddWithValue("@FromDate", crmactivitystatementmasterModel.FromDate);
            sqlCmd.Parameters.AddWithValue("@ToDate", crmactivitystatementmasterModel.ToDate);
            // A Guid.Empty type is stored as NULL.
            if (crmactivitystatementmasterModel.GEshterakTypeID==default(Guid)) sqlCmd.Parameters.AddWithValue("@GEshterakTypeID", DBNull.Value); else sqlCmd.Parameters.AddWithValue("@GEshterakTypeID", crmactivitystatementmasterModel.GEshterakTypeID);
            sqlCmd.Parameters.AddWithValue("@SDescription", crmactivitystatementmasterModel.SDescription);

            Guid gGCRMActivityStatementMasterID;
            try
            {
                gGCRMActivityStatementMasterID = new Guid(Convert.ToString(sqlCmd.ExecuteScalar()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return gGCRMActivityStatementMasterID;
        }

        /// <summary>
        /// Returns null when no row matches, and reads only the first row otherwise. Guid.Empty is
        /// sent as NULL.
        /// </summary>
        public static CRMActivityStatementMasterModel Select(Guid gCRMActivityStatementMasterID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null ,string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "usp_CRMActivityStatementMasterSelect";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            if (gCRMActivityStatementMasterID==default(Guid)) sqlCmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", DBNull.Value); else sqlCmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", gCRMActivityStatementMasterID);

            CRMActivityStatementMasterModel crmactivitystatementmasterModel = null;
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                if (iDataReader.Read())
                    crmactivitystatementmasterModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return crmactivitystatementmasterModel;
        }
        /// <summary>
        /// Integer-key lookup; 0 is sent as is, not mapped to NULL.
        /// </summary>
        public static CRMActivityStatementMasterModel Select(int cRMActivityStatementMasterID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null ,string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "usp_CRMActivityStatementMasterSelectByCRMActivityStatementMasterId";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@CRMActivityStatementMasterID", cRMActivityStatementMasterID);

            CRMActivityStatementMasterModel crmactivitystatementmasterModel = null;
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                if (iDataReader.Read())
                    crmactivitystatementmasterModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return crmactivitystatementmasterModel;
        }
        /// <summary>
        /// Returns all masters; an empty table gives an empty list.
        /// </summary>
        public static List<CRMActivityStatementMasterModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null ,string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "usp_CRMActivityStatementMasterSelectAll";
            sqlCmd.CommandType = CommandType.StoredProcedure;

            List<CRMActivityStatementMasterModel> listcrmactivitystatementmasterModeles = new List<CRMActivityStatementMasterModel>();

            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                while (iDataReader.Read())
                    listcrmactivitystatementmasterModeles.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return listcrmactivitystatementmasterModeles;
        }
        /// <summary>
        /// Sends both keys and every column, mapping a Guid.Empty Guid key or type to NULL.
        /// </summary>
        public static void Update(CRMActivityStatementMasterModel crmactivitystatementmasterModel, SqlConnection SqlCon = null, SqlTransaction sqlTran = null ,string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "usp_CRMActivityStatementMasterUpdate";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@CRMActivityStatementMasterID", crmactivitystatementmasterModel.CRMActivityStatementMasterID);
            if (crmactivitystatementmasterModel.GCRMActivityStatementMasterID==default(Guid)) sqlCmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", DBNull.Value); else sqlCmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", crmactivitystatementmasterModel.GCRMActivityStatementMasterID);
            sqlCmd.Parameters.AddWithValue("@StatementNo", crmactivitystatementmasterModel.StatementNo);
            sqlCmd.Parameters.AddWithValue("@StatementDate", crmactivitystatementmasterModel.StatementDate);
            sqlCmd.Parameters.AddWithValue("@Atf", crmactivitystatementmasterModel.Atf);
            sqlCmd.Parameters.AddWithValue("@FromDate", crmactivitystatementmasterModel.FromDate);
            sqlCmd.Parameters.AddWithValue("@ToDate", crmactivitystatementmasterModel.ToDate);
            if (crmactivitystatementmasterModel.GEshterakTypeID==default(Guid)) sqlCmd.Parameters.AddWithValue("@GEshterakTypeID", DBNull.Value); else sqlCmd.Parameters.AddWithValue("@GEshterakTypeID", crmactivitystatementmasterModel.GEshterakTypeID);
            sqlCmd.Parameters.AddWithValue("@SDescription", crmactivitystatementmasterModel.SDescription);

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
        /// Issues only the master delete procedure. Statement rows have their own delete in
        /// CRMActivityStatementDAL.DeleteByGCRMActivityStatementMasterID.
        /// </summary>
        public static void Delete(Guid gCRMActivityStatementMasterID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null ,string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "usp_CRMActivityStatementMasterDelete";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            if (gCRMActivityStatementMasterID==default(Guid)) sqlCmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", DBNull.Value); else sqlCmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", gCRMActivityStatementMasterID);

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
        /// Returns the next StatementNo: the largest stored number cast to int, plus one,
        /// zero-padded to six characters. With stored numbers "000041" and "7", MAX is 41 and the
        /// result is "000042". On an empty table ISNULL turns the NULL MAX into 0, giving "000001".
        /// </summary>
        public static string GetNewCode(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Casting to int makes the maximum numeric rather than textual, so 10 ranks above 9.
            // Any StatementNo that cannot convert to int makes the whole query fail with a
            // conversion error.
            string selectQuery = @"SELECT ISNULL(MAX(CAST(StatementNo AS int)), 0) + 1 AS StatementNo FROM CRMActivityStatementMaster";

            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = selectQuery;
            string Code;
            try
            {
                // An aggregate without GROUP BY always yields one row, so ExecuteScalar returns a
                // value here. PadLeft only adds zeros and never truncates: 1234567 stays
                // "1234567", seven characters.
                Code = sqlCmd.ExecuteScalar().ToString().PadLeft(6, '0');
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return Code;

        }
    }
}
