/*
 * Stores and loads one record of ledger settings by calling five stored procedures; the record
 * holds account and sub-detail Guids plus their text codes. Each public method gets a command from
 * DorsanexConnectionManager.ConfigureCommand, bound to the caller's connection, transaction and
 * database name. It then fills parameters by name, runs the command and hands the connection and
 * transaction to CloseConnection. Both readers turn the current row into a model through
 * ConvertDataRowToObject. No state is kept between calls, so callers can run several of these
 * methods in sequence on one shared connection and transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Data-access helper for the voucher-posting ledger settings; every member is static and each
    /// call runs one stored procedure through a command built by
    /// DorsanexConnectionManager.ConfigureCommand.
    /// </summary>
    public sealed class IndustrySanadSettingDAL
    {
        /// <summary>
        /// Private and empty so no instance can be made; callers use the static members only.
        /// </summary>
        private IndustrySanadSettingDAL()
        {
        }

        /// <summary>
        /// Builds a model from the row the reader currently points at, so the caller must have
        /// called Read and got true first. IndustrySanadSettingId and GIndustrySanadSettingId are
        /// parsed with no DBNull check, so a null in either throws a FormatException from int.Parse
        /// or the Guid constructor. Each value goes through ToString and is parsed back; for
        /// example, a uniqueidentifier comes out as its 36-character text form and is rebuilt by
        /// new Guid.
        /// </summary>
        private static IndustrySanadSettingModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var IndustrySanadSetting = new IndustrySanadSettingModel();
            IndustrySanadSetting.IndustrySanadSettingId = int.Parse(iDataReader["IndustrySanadSettingId"].ToString());
            IndustrySanadSetting.GIndustrySanadSettingId = new Guid(iDataReader["GIndustrySanadSettingId"].ToString());
            // Each Guid below is copied only when its column is not DBNull, so a null leaves the
            // property at whatever the new model holds. The columns come in groups of one account
            // Guid followed by sub-details 4, 5 and 6, for IngCost, AbsMaterial, AbsPayment,
            // AbsPaymankar and AbsHead.
            if (iDataReader["GIngCostAccId"] != DBNull.Value) IndustrySanadSetting.GIngCostAccId = new Guid(iDataReader["GIngCostAccId"].ToString());
            if (iDataReader["GIngCostSubDetailId4"] != DBNull.Value) IndustrySanadSetting.GIngCostSubDetailId4 = new Guid(iDataReader["GIngCostSubDetailId4"].ToString());
            if (iDataReader["GIngCostSubDetailId5"] != DBNull.Value) IndustrySanadSetting.GIngCostSubDetailId5 = new Guid(iDataReader["GIngCostSubDetailId5"].ToString());
            if (iDataReader["GIngCostSubDetailId6"] != DBNull.Value) IndustrySanadSetting.GIngCostSubDetailId6 = new Guid(iDataReader["GIngCostSubDetailId6"].ToString());
            if (iDataReader["GAbsMaterialAccId"] != DBNull.Value) IndustrySanadSetting.GAbsMaterialAccId = new Guid(iDataReader["GAbsMaterialAccId"].ToString());
            if (iDataReader["GAbsMaterialSubDetailId4"] != DBNull.Value) IndustrySanadSetting.GAbsMaterialSubDetailId4 = new Guid(iDataReader["GAbsMaterialSubDetailId4"].ToString());
            if (iDataReader["GAbsMaterialSubDetailId5"] != DBNull.Value) IndustrySanadSetting.GAbsMaterialSubDetailId5 = new Guid(iDataReader["GAbsMaterialSubDetailId5"].ToString());
            if (iDataReader["GAbsMaterialSubDetailId6"] != DBNull.Value) IndustrySanadSetting.GAbsMaterialSubDetailId6 = new Guid(iDataReader["GAbsMaterialSubDetailId6"].ToString());
            if (iDataReader["GAbsPaymentAccId"] != DBNull.Value) IndustrySanadSetting.GAbsPaymentAccId = new Guid(iDataReader["GAbsPaymentAccId"].ToString());
            if (iDataReader["GAbsPaymentSubDetailId4"] != DBNull.Value) IndustrySanadSetting.GAbsPaymentSubDetailId4 = new Guid(iDataReader["GAbsPaymentSubDetailId4"].ToString());
            if (iDataReader["GAbsPaymentSubDetailId5"] != DBNull.Value) IndustrySanadSetting.GAbsPaymentSubDetailId5 = new Guid(iDataReader["GAbsPaymentSubDetailId5"].ToString());
            if (iDataReader["GAbsPaymentSubDetailId6"] != DBNull.Value) IndustrySanadSetting.GAbsPaymentSubDetailId6 = new Guid(iDataReader["GAbsPaymentSubDetailId6"].ToString());

            // Of the two writers in this class, Insert sends these four AbsPaymankar values and
            // Update takes none of them.
            if (iDataReader["GAbsPaymankarAccId"] != DBNull.Value) IndustrySanadSetting.GAbsPaymankarAccId = new Guid(iDataReader["GAbsPaymankarAccId"].ToString());
            if (iDataReader["GAbsPaymankarSubDetailId4"] != DBNull.Value) IndustrySanadSetting.GAbsPaymankarSubDetailId4 = new Guid(iDataReader["GAbsPaymankarSubDetailId4"].ToString());
            if (iDataReader["GAbsPaymankarSubDetailId5"] != DBNull.Value) IndustrySanadSetting.GAbsPaymankarSubDetailId5 = new Guid(iDataReader["GAbsPaymankarSubDetailId5"].ToString());
            if (iDataReader["GAbsPaymankarSubDetailId6"] != DBNull.Value) IndustrySanadSetting.GAbsPaymankarSubDetailId6 = new Guid(iDataReader["GAbsPaymankarSubDetailId6"].ToString());

            if (iDataReader["GAbsHeadAccId"] != DBNull.Value) IndustrySanadSetting.GAbsHeadAccId = new Guid(iDataReader["GAbsHeadAccId"].ToString());
            if (iDataReader["GAbsHeadSubDetailId4"] != DBNull.Value) IndustrySanadSetting.GAbsHeadSubDetailId4 = new Guid(iDataReader["GAbsHeadSubDetailId4"].ToString());
            if (iDataReader["GAbsHeadSubDetailId5"] != DBNull.Value) IndustrySanadSetting.GAbsHeadSubDetailId5 = new Guid(iDataReader["GAbsHeadSubDetailId5"].ToString());
            if (iDataReader["GAbsHeadSubDetailId6"] != DBNull.Value) IndustrySanadSetting.GAbsHeadSubDetailId6 = new Guid(iDataReader["GAbsHeadSubDetailId6"].ToString());

            // Code columns have no DBNull check: a null comes through as an empty string, because
            // DBNull.ToString returns String.Empty, so a missing code never throws here. Neither
            // Insert nor Update sends these codes; this class only reads them.
            IndustrySanadSetting.AbsHeadAccCode = iDataReader["AbsHeadAccCode"].ToString();
            IndustrySanadSetting.AbsHeadSubDetailCode4 = iDataReader["AbsHeadSubDetailCode4"].ToString();
            IndustrySanadSetting.AbsHeadSubDetailCode5 = iDataReader["AbsHeadSubDetailCode5"].ToString();
            IndustrySanadSetting.AbsHeadSubDetailCode6 = iDataReader["AbsHeadSubDetailCode6"].ToString();
            IndustrySanadSetting.AbsMaterialAccCode = iDataReader["AbsMaterialAccCode"].ToString();
            IndustrySanadSetting.AbsMaterialSubDetailCode4 = iDataReader["AbsMaterialSubDetailCode4"].ToString();
            IndustrySanadSetting.AbsMaterialSubDetailCode5 = iDataReader["AbsMaterialSubDetailCode5"].ToString();
            IndustrySanadSetting.AbsMaterialSubDetailCode6 = iDataReader["AbsMaterialSubDetailCode6"].ToString();
            IndustrySanadSetting.AbsPaymentAccCode = iDataReader["AbsPaymentAccCode"].ToString();
            IndustrySanadSetting.AbsPaymentSubDetailCode4 = iDataReader["AbsPaymentSubDetailCode4"].ToString();
            IndustrySanadSetting.AbsPaymentSubDetailCode5 = iDataReader["AbsPaymentSubDetailCode5"].ToString();
            IndustrySanadSetting.AbsPaymentSubDetailCode6 = iDataReader["AbsPaymentSubDetailCode6"].ToString();
            IndustrySanadSetting.IngCostAccCode = iDataReader["IngCostAccCode"].ToString();
            IndustrySanadSetting.IngCostSubDetailCode4 = iDataReader["IngCostSubDetailCode4"].ToString();
            IndustrySanadSetting.IngCostSubDetailCode5 = iDataReader["IngCostSubDetailCode5"].ToString();
            IndustrySanadSetting.IngCostSubDetailCode6 = iDataReader["IngCostSubDetailCode6"].ToString();

            // Columns are looked up by name, not by position, so the order of these assignments
            // need not match the order of the procedure's result columns.
            IndustrySanadSetting.AbsPaymankarAccCode = iDataReader["AbsPaymankarAccCode"].ToString();
            IndustrySanadSetting.AbsPaymankarSubDetailCode4 = iDataReader["AbsPaymankarSubDetailCode4"].ToString();
            IndustrySanadSetting.AbsPaymankarSubDetailCode5 = iDataReader["AbsPaymankarSubDetailCode5"].ToString();
            IndustrySanadSetting.AbsPaymankarSubDetailCode6 = iDataReader["AbsPaymankarSubDetailCode6"].ToString();

            return IndustrySanadSetting;
        }

        /// <summary>
        /// Adds a settings row and returns its Guid. Twenty Guid parameters are sent, four for each
        /// of the five groups. No key is passed in, so the returned Guid comes from the procedure's
        /// scalar result.
        /// </summary>
        public static Guid Insert(IndustrySanadSettingModel IndustrySanadSetting, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // All three optional arguments go straight to ConfigureCommand, and this method opens
            // no connection of its own.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_IndustrySanadSettingInsert";
            cmd.CommandType = CommandType.StoredProcedure;

            // AddWithValue binds by parameter name and infers the SQL type from each Guid value,
            // so each name here must match the procedure's parameter name exactly.
            cmd.Parameters.AddWithValue("@GIngCostAccId", IndustrySanadSetting.GIngCostAccId);
            cmd.Parameters.AddWithValue("@GIngCostSubDetailId4", IndustrySanadSetting.GIngCostSubDetailId4);
            cmd.Parameters.AddWithValue("@GIngCostSubDetailId5", IndustrySanadSetting.GIngCostSubDetailId5);
            cmd.Parameters.AddWithValue("@GIngCostSubDetailId6", IndustrySanadSetting.GIngCostSubDetailId6);
            cmd.Parameters.AddWithValue("@GAbsMaterialAccId", IndustrySanadSetting.GAbsMaterialAccId);
            cmd.Parameters.AddWithValue("@GAbsMaterialSubDetailId4", IndustrySanadSetting.GAbsMaterialSubDetailId4);
            cmd.Parameters.AddWithValue("@GAbsMaterialSubDetailId5", IndustrySanadSetting.GAbsMaterialSubDetailId5);
            cmd.Parameters.AddWithValue("@GAbsMaterialSubDetailId6", IndustrySanadSetting.GAbsMaterialSubDetailId6);
            cmd.Parameters.AddWithValue("@GAbsPaymentAccId", IndustrySanadSetting.GAbsPaymentAccId);
            cmd.Parameters.AddWithValue("@GAbsPaymentSubDetailId4", IndustrySanadSetting.GAbsPaymentSubDetailId4);
            cmd.Parameters.AddWithValue("@GAbsPaymentSubDetailId5", IndustrySanadSetting.GAbsPaymentSubDetailId5);
            cmd.Parameters.AddWithValue("@GAbsPaymentSubDetailId6", IndustrySanadSetting.GAbsPaymentSubDetailId6);
            cmd.Parameters.AddWithValue("@GAbsHeadAccId", IndustrySanadSetting.GAbsHeadAccId);
            cmd.Parameters.AddWithValue("@GAbsHeadSubDetailId4", IndustrySanadSetting.GAbsHeadSubDetailId4);
            cmd.Parameters.AddWithValue("@GAbsHeadSubDetailId5", IndustrySanadSetting.GAbsHeadSubDetailId5);
            cmd.Parameters.AddWithValue("@GAbsHeadSubDetailId6", IndustrySanadSetting.GAbsHeadSubDetailId6);

            cmd.Parameters.AddWithValue("@GAbsPaymankarAccId", IndustrySanadSetting.GAbsPaymankarAccId);
            cmd.Parameters.AddWithValue("@GAbsPaymankarSubDetailId4", IndustrySanadSetting.GAbsPaymankarSubDetailId4);
            cmd.Parameters.AddWithValue("@GAbsPaymankarSubDetailId5", IndustrySanadSetting.GAbsPaymankarSubDetailId5);
            cmd.Parameters.AddWithValue("@GAbsPaymankarSubDetailId6", IndustrySanadSetting.GAbsPaymankarSubDetailId6);

            Guid result;
            try
            {
                // ExecuteScalar gives the first column of the first row, and its text is parsed
                // back into a Guid. If no row comes back, ExecuteScalar returns null and ToString
                // throws NullReferenceException; a value that is not a Guid throws
                // FormatException.
                result = new Guid(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                // The transaction is passed so CloseConnection can tell whether the connection still
                // belongs to a running transaction. This line also runs when the execute throws.
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            // Reached only when both the execute and the parse succeed; any exception propagates
            // once the finally block has run.
            return result;
        }

        /// <summary>
        /// Loads one settings row by its Guid and returns null when the procedure yields no row. If
        /// more than one row comes back, only the first is converted.
        /// </summary>
        public static IndustrySanadSettingModel Select(Guid GIndustrySanadSettingId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            IndustrySanadSettingModel IndustrySanadSetting = null;
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_IndustrySanadSettingSelect";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GIndustrySanadSettingId", GIndustrySanadSettingId);
            // The reader is disposed before CloseConnection runs. A SqlConnection without multiple
            // active result sets allows only one open reader, so a reader left open would make the
            // caller's next command on a shared connection fail.
            using (IDataReader iDataReader = cmd.ExecuteReader())
            {
                if (iDataReader.Read()) IndustrySanadSetting = ConvertDataRowToObject(iDataReader);
            }
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return IndustrySanadSetting;
        }

        /// <summary>
        /// Reads the settings without a key. When no row comes back it returns a new empty model,
        /// not null, so a caller cannot test for null to detect a missing row. Only the first row
        /// is read, and any further rows are ignored.
        /// </summary>
        public static IndustrySanadSettingModel SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_IndustrySanadSettingSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;
            var IndustrySanadSetting = new IndustrySanadSettingModel();
            using (IDataReader iDataReader = cmd.ExecuteReader())
            {
                // A successful Read replaces the empty model built just above; otherwise that
                // empty model is what gets returned.
                if (iDataReader.Read()) IndustrySanadSetting = ConvertDataRowToObject(iDataReader);
            }
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return IndustrySanadSetting;
        }

        /// <summary>
        /// Overwrites the row named by GIndustrySanadSettingId, taking each value as a separate
        /// argument instead of a model. Sixteen ledger Guids are sent, four each for IngCost,
        /// AbsMaterial, AbsPayment and AbsHead. Every argument is a Guid, so two arguments swapped
        /// in a call still compile and end up stored in each other's place.
        /// </summary>
        public static void Update(Guid GIndustrySanadSettingId, Guid GIngCostAccId,
           Guid GIngCostSubDetailId4,
           Guid GIngCostSubDetailId5,
           Guid GIngCostSubDetailId6,
           Guid GAbsMaterialAccId,
           Guid GAbsMaterialSubDetailId4,
           Guid GAbsMaterialSubDetailId5,
           Guid GAbsMaterialSubDetailId6,
           Guid GAbsPaymentAccId,
           Guid GAbsPaymentSubDetailId4,
           Guid GAbsPaymentSubDetailId5,
           Guid GAbsPaymentSubDetailId6,
           Guid GAbsHeadAccId,
           Guid GAbsHeadSubDetailId4,
           Guid GAbsHeadSubDetailId5,
           Guid GAbsHeadSubDetailId6,
           SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The connection and transaction come from ConfigureCommand exactly as in Insert, so
            // an update can share a caller's transaction with other calls in this class.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_IndustrySanadSettingUpdate";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GIndustrySanadSettingId", GIndustrySanadSettingId);
            cmd.Parameters.AddWithValue("@GIngCostAccId", GIngCostAccId);
            cmd.Parameters.AddWithValue("@GIngCostSubDetailId4", GIngCostSubDetailId4);
            cmd.Parameters.AddWithValue("@GIngCostSubDetailId5", GIngCostSubDetailId5);
            cmd.Parameters.AddWithValue("@GIngCostSubDetailId6", GIngCostSubDetailId6);
            cmd.Parameters.AddWithValue("@GAbsMaterialAccId", GAbsMaterialAccId);
            cmd.Parameters.AddWithValue("@GAbsMaterialSubDetailId4", GAbsMaterialSubDetailId4);
            cmd.Parameters.AddWithValue("@GAbsMaterialSubDetailId5", GAbsMaterialSubDetailId5);
            cmd.Parameters.AddWithValue("@GAbsMaterialSubDetailId6", GAbsMaterialSubDetailId6);
            cmd.Parameters.AddWithValue("@GAbsPaymentAccId", GAbsPaymentAccId);
            cmd.Parameters.AddWithValue("@GAbsPaymentSubDetailId4", GAbsPaymentSubDetailId4);
            cmd.Parameters.AddWithValue("@GAbsPaymentSubDetailId5", GAbsPaymentSubDetailId5);
            cmd.Parameters.AddWithValue("@GAbsPaymentSubDetailId6", GAbsPaymentSubDetailId6);
            cmd.Parameters.AddWithValue("@GAbsHeadAccId", GAbsHeadAccId);
            cmd.Parameters.AddWithValue("@GAbsHeadSubDetailId4", GAbsHeadSubDetailId4);
            cmd.Parameters.AddWithValue("@GAbsHeadSubDetailId5", GAbsHeadSubDetailId5);
            cmd.Parameters.AddWithValue("@GAbsHeadSubDetailId6", GAbsHeadSubDetailId6);
            try
            {
                // The affected-row count is discarded, so this method itself reports nothing when
                // the Guid matches no row.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                // Runs whether or not the update throws, so a failed update still hands the
                // connection back together with the caller's transaction.
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Removes the row with the given Guid through the delete procedure. The call is wrapped in
        /// the same try and finally shape as Insert and Update.
        /// </summary>
        public static void Delete(Guid GIndustrySanadSettingId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_IndustrySanadSettingDelete";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GIndustrySanadSettingId", GIndustrySanadSettingId);
            try
            {
                // As in Update, the returned row count is ignored, so deleting a Guid that is not
                // present raises nothing here.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

    }
}
