/*
 * Stores and loads the settings that map contractor accounting entries to ledger accounts. A
 * setting holds four groups, and each group has one account Guid and three sub-detail Guids,
 * numbered 4 to 6. Every method goes through DorsanexConnectionManager: ConfigureCommand builds a
 * stored-procedure command from the optional connection, transaction and database name, and
 * CloseConnection is called after it runs. Select and SelectAll both turn the first result row
 * into a model through ConvertDataRowToObject and ignore any later rows. They differ on an empty
 * result: Select returns null, while SelectAll returns an empty model.
 */
using System;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;
using System.Data;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Static-only access class for contractor document settings. Callers can pass a shared
    /// connection and transaction so that several calls run as one unit.
    /// </summary>
    public sealed class PeymankarSanadSettingDAL
    {
        #region constructors and destructors
        /// <summary>
        /// The private constructor blocks instances, since every member is static.
        /// </summary>
        private PeymankarSanadSettingDAL() { }
        #endregion

        #region private section

        /// <summary>
        /// Maps the reader's current row to a model. The caller must have already advanced the
        /// reader with Read and got true.
        /// </summary>
        private static PeymankarSanadSettingModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var PeymankarSanadSetting = new PeymankarSanadSettingModel();

            // The numeric and Guid keys are read with no DBNull check. A null here would reach
            // int.Parse or the Guid constructor as an empty string and throw, so every row must
            // carry both keys.
            PeymankarSanadSetting.PeymankarSanadSettingId = int.Parse(iDataReader["PeymankarSanadSettingId"].ToString());
            PeymankarSanadSetting.GPeymankarSanadSettingId = new Guid(iDataReader["GPeymankarSanadSettingId"].ToString());

            // Each reference Guid is set only when its column is not null, and otherwise stays at
            // the default Guid. The groups are cost, material, payment and contractor, and each
            // group has its account followed by sub-details 4, 5 and 6.
            if (iDataReader["GIngCostAccId"] != System.DBNull.Value) PeymankarSanadSetting.GIngCostAccId = new Guid(iDataReader["GIngCostAccId"].ToString());
            if (iDataReader["GIngCostSubDetailId4"] != System.DBNull.Value) PeymankarSanadSetting.GIngCostSubDetailId4 = new Guid(iDataReader["GIngCostSubDetailId4"].ToString());
            if (iDataReader["GIngCostSubDetailId5"] != System.DBNull.Value) PeymankarSanadSetting.GIngCostSubDetailId5 = new Guid(iDataReader["GIngCostSubDetailId5"].ToString());
            if (iDataReader["GIngCostSubDetailId6"] != System.DBNull.Value) PeymankarSanadSetting.GIngCostSubDetailId6 = new Guid(iDataReader["GIngCostSubDetailId6"].ToString());
            if (iDataReader["GAbsMaterialAccId"] != System.DBNull.Value) PeymankarSanadSetting.GAbsMaterialAccId = new Guid(iDataReader["GAbsMaterialAccId"].ToString());
            if (iDataReader["GAbsMaterialSubDetailId4"] != System.DBNull.Value) PeymankarSanadSetting.GAbsMaterialSubDetailId4 = new Guid(iDataReader["GAbsMaterialSubDetailId4"].ToString());
            if (iDataReader["GAbsMaterialSubDetailId5"] != System.DBNull.Value) PeymankarSanadSetting.GAbsMaterialSubDetailId5 = new Guid(iDataReader["GAbsMaterialSubDetailId5"].ToString());
            if (iDataReader["GAbsMaterialSubDetailId6"] != System.DBNull.Value) PeymankarSanadSetting.GAbsMaterialSubDetailId6 = new Guid(iDataReader["GAbsMaterialSubDetailId6"].ToString());
            if (iDataReader["GAbsPaymentAccId"] != System.DBNull.Value) PeymankarSanadSetting.GAbsPaymentAccId = new Guid(iDataReader["GAbsPaymentAccId"].ToString());
            if (iDataReader["GAbsPaymentSubDetailId4"] != System.DBNull.Value) PeymankarSanadSetting.GAbsPaymentSubDetailId4 = new Guid(iDataReader["GAbsPaymentSubDetailId4"].ToString());
            if (iDataReader["GAbsPaymentSubDetailId5"] != System.DBNull.Value) PeymankarSanadSetting.GAbsPaymentSubDetailId5 = new Guid(iDataReader["GAbsPaymentSubDetailId5"].ToString());
            if (iDataReader["GAbsPaymentSubDetailId6"] != System.DBNull.Value) PeymankarSanadSetting.GAbsPaymentSubDetailId6 = new Guid(iDataReader["GAbsPaymentSubDetailId6"].ToString());
            if (iDataReader["GAbsPaymankarAccId"] != System.DBNull.Value) PeymankarSanadSetting.GAbsPaymankarAccId = new Guid(iDataReader["GAbsPaymankarAccId"].ToString());
            if (iDataReader["GAbsPaymankarSubDetailId4"] != System.DBNull.Value) PeymankarSanadSetting.GAbsPaymankarSubDetailId4 = new Guid(iDataReader["GAbsPaymankarSubDetailId4"].ToString());
            if (iDataReader["GAbsPaymankarSubDetailId5"] != System.DBNull.Value) PeymankarSanadSetting.GAbsPaymankarSubDetailId5 = new Guid(iDataReader["GAbsPaymankarSubDetailId5"].ToString());
            if (iDataReader["GAbsPaymankarSubDetailId6"] != System.DBNull.Value) PeymankarSanadSetting.GAbsPaymankarSubDetailId6 = new Guid(iDataReader["GAbsPaymankarSubDetailId6"].ToString());

            // The code text columns have no null check, and DBNull.ToString() gives "", so a
            // missing account code reads as an empty string.
            PeymankarSanadSetting.AbsMaterialAccCode = iDataReader["AbsMaterialAccCode"].ToString();
            PeymankarSanadSetting.AbsMaterialSubDetailCode4 = iDataReader["AbsMaterialSubDetailCode4"].ToString();
            PeymankarSanadSetting.AbsMaterialSubDetailCode5 = iDataReader["AbsMaterialSubDetailCode5"].ToString();
            PeymankarSanadSetting.AbsMaterialSubDetailCode6 = iDataReader["AbsMaterialSubDetailCode6"].ToString();
            PeymankarSanadSetting.AbsPaymentAccCode = iDataReader["AbsPaymentAccCode"].ToString();
            PeymankarSanadSetting.AbsPaymentSubDetailCode4 = iDataReader["AbsPaymentSubDetailCode4"].ToString();
            PeymankarSanadSetting.AbsPaymentSubDetailCode5 = iDataReader["AbsPaymentSubDetailCode5"].ToString();
            PeymankarSanadSetting.AbsPaymentSubDetailCode6 = iDataReader["AbsPaymentSubDetailCode6"].ToString();
            PeymankarSanadSetting.IngCostAccCode = iDataReader["IngCostAccCode"].ToString();
            PeymankarSanadSetting.IngCostSubDetailCode4 = iDataReader["IngCostSubDetailCode4"].ToString();
            PeymankarSanadSetting.IngCostSubDetailCode5 = iDataReader["IngCostSubDetailCode5"].ToString();
            PeymankarSanadSetting.IngCostSubDetailCode6 = iDataReader["IngCostSubDetailCode6"].ToString();
            PeymankarSanadSetting.AbsPaymankarAccCode = iDataReader["AbsPaymankarAccCode"].ToString();
            PeymankarSanadSetting.AbsPaymankarSubDetailCode4 = iDataReader["AbsPaymankarSubDetailCode4"].ToString();
            PeymankarSanadSetting.AbsPaymankarSubDetailCode5 = iDataReader["AbsPaymankarSubDetailCode5"].ToString();
            PeymankarSanadSetting.AbsPaymankarSubDetailCode6 = iDataReader["AbsPaymankarSubDetailCode6"].ToString();

            return PeymankarSanadSetting;
        }
        #endregion

        #region public Section

        /// <summary>
        /// Inserts one setting through usp_PeymankarSanadSettingInsert and returns the Guid that
        /// the procedure sends back as its scalar result.
        /// </summary>
        public static Guid Insert(PeymankarSanadSettingModel Pss, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            // The optional connection, transaction and database name let this insert run inside a
            // caller's transaction.
            var sqlComm = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlComm.CommandText = "usp_PeymankarSanadSettingInsert";
            sqlComm.CommandType = CommandType.StoredProcedure;

            // All sixteen reference Guids go out unchanged in four groups of four. Unlike the
            // material-line insert, an unset Guid is not turned into DBNull here.
            sqlComm.Parameters.AddWithValue("@GIngCostAccId", Pss.GIngCostAccId);
            sqlComm.Parameters.AddWithValue("@GIngCostSubDetailId4", Pss.GIngCostSubDetailId4);
            sqlComm.Parameters.AddWithValue("@GIngCostSubDetailId5", Pss.GIngCostSubDetailId5);
            sqlComm.Parameters.AddWithValue("@GIngCostSubDetailId6", Pss.GIngCostSubDetailId6);
            sqlComm.Parameters.AddWithValue("@GAbsMaterialAccId", Pss.GAbsMaterialAccId);
            sqlComm.Parameters.AddWithValue("@GAbsMaterialSubDetailId4", Pss.GAbsMaterialSubDetailId4);
            sqlComm.Parameters.AddWithValue("@GAbsMaterialSubDetailId5", Pss.GAbsMaterialSubDetailId5);
            sqlComm.Parameters.AddWithValue("@GAbsMaterialSubDetailId6", Pss.GAbsMaterialSubDetailId6);
            sqlComm.Parameters.AddWithValue("@GAbsPaymentAccId", Pss.GAbsPaymentAccId);
            sqlComm.Parameters.AddWithValue("@GAbsPaymentSubDetailId4", Pss.GAbsPaymentSubDetailId4);
            sqlComm.Parameters.AddWithValue("@GAbsPaymentSubDetailId5", Pss.GAbsPaymentSubDetailId5);
            sqlComm.Parameters.AddWithValue("@GAbsPaymentSubDetailId6", Pss.GAbsPaymentSubDetailId6);
            sqlComm.Parameters.AddWithValue("@GAbsPaymankarAccId", Pss.GAbsPaymankarAccId);
            sqlComm.Parameters.AddWithValue("@GAbsPaymankarSubDetailId4", Pss.GAbsPaymankarSubDetailId4);
            sqlComm.Parameters.AddWithValue("@GAbsPaymankarSubDetailId5", Pss.GAbsPaymankarSubDetailId5);
            sqlComm.Parameters.AddWithValue("@GAbsPaymankarSubDetailId6", Pss.GAbsPaymankarSubDetailId6);
            
            // The scalar result must be text that parses as a Guid, or the constructor throws.
            var id = new Guid(sqlComm.ExecuteScalar().ToString());

            // The connection step comes after the parse, so it is reached only when the insert and
            // the parse both succeed.
            DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);
            return (id);
        }

        /// <summary>
        /// Loads one setting by its Guid, or returns null when no row matches.
        /// </summary>
        public static PeymankarSanadSettingModel Select(Guid GPeymankarSanadSettingId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            PeymankarSanadSettingModel PeymankarSanadSetting = null;
            var sqlComm = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlComm.CommandText = "usp_PeymankarSanadSettingSelect";
            sqlComm.CommandType = CommandType.StoredProcedure;

            sqlComm.Parameters.AddWithValue("@GPeymankarSanadSettingId", GPeymankarSanadSettingId);

            // The reader stays open only while the single row is mapped.
            IDataReader iDataReader = sqlComm.ExecuteReader();

            // Only the first row is read. Any further rows from the procedure are ignored.
            if (iDataReader.Read()) PeymankarSanadSetting = ConvertDataRowToObject(iDataReader);

            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);
            return (PeymankarSanadSetting);
        }

        /// <summary>
        /// Despite its name, this returns a single model and not a list: it holds the first row
        /// from usp_PeymankarSanadSettingSelectAll.
        /// </summary>
        public static PeymankarSanadSettingModel SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlComm = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlComm.CommandText = "usp_PeymankarSanadSettingSelectAll";
            sqlComm.CommandType = CommandType.StoredProcedure;

            // The model starts out empty, so if there are no rows the caller gets an object with
            // default fields and not null. This differs from Select.
            var PeymankarSanadSetting = new PeymankarSanadSettingModel();

            // This command gets no parameters, so the procedure itself decides which row comes
            // first.
            IDataReader iDataReader = sqlComm.ExecuteReader();

            if (iDataReader.Read()) PeymankarSanadSetting = ConvertDataRowToObject(iDataReader);

            // The reader is closed before the connection step, so a shared connection is free for
            // the next command, as in Select.
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);
            return PeymankarSanadSetting;
        }

        /// <summary>
        /// Rewrites one setting through usp_PeymankarSanadSettingUpdate. It takes the setting's
        /// Guid followed by sixteen reference Guids in the same four-by-four layout that Insert
        /// uses.
        /// </summary>
        public static void Update(Guid GPeymankarSanadSettingId, Guid GIngCostAccId, Guid GIngCostSubDetailId4, Guid GIngCostSubDetailId5, Guid GIngCostSubDetailId6, Guid GAbsMaterialAccId, Guid GAbsMaterialSubDetailId4, Guid GAbsMaterialSubDetailId5, Guid GAbsMaterialSubDetailId6, Guid GAbsPaymentAccId, Guid GAbsPaymentSubDetailId4, Guid GAbsPaymentSubDetailId5, Guid GAbsPaymentSubDetailId6, Guid GAbsHeadAccId, Guid GAbsHeadSubDetailId4, Guid GAbsHeadSubDetailId5, Guid GAbsHeadSubDetailId6, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlComm = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlComm.CommandText = "usp_PeymankarSanadSettingUpdate";
            sqlComm.CommandType = CommandType.StoredProcedure;

            // The setting's own Guid is the first parameter, and the procedure uses it to pick the
            // row.
            sqlComm.Parameters.AddWithValue("@GPeymankarSanadSettingId", GPeymankarSanadSettingId);
            sqlComm.Parameters.AddWithValue("@GIngCostAccId", GIngCostAccId);
            sqlComm.Parameters.AddWithValue("@GIngCostSubDetailId4", GIngCostSubDetailId4);
            sqlComm.Parameters.AddWithValue("@GIngCostSubDetailId5", GIngCostSubDetailId5);
            sqlComm.Parameters.AddWithValue("@GIngCostSubDetailId6", GIngCostSubDetailId6);
            sqlComm.Parameters.AddWithValue("@GAbsMaterialAccId", GAbsMaterialAccId);
            sqlComm.Parameters.AddWithValue("@GAbsMaterialSubDetailId4", GAbsMaterialSubDetailId4);
            sqlComm.Parameters.AddWithValue("@GAbsMaterialSubDetailId5", GAbsMaterialSubDetailId5);
            sqlComm.Parameters.AddWithValue("@GAbsMaterialSubDetailId6", GAbsMaterialSubDetailId6);
            sqlComm.Parameters.AddWithValue("@GAbsPaymentAccId", GAbsPaymentAccId);
            sqlComm.Parameters.AddWithValue("@GAbsPaymentSubDetailId4", GAbsPaymentSubDetailId4);
            sqlComm.Parameters.AddWithValue("@GAbsPaymentSubDetailId5", GAbsPaymentSubDetailId5);
            sqlComm.Parameters.AddWithValue("@GAbsPaymentSubDetailId6", GAbsPaymentSubDetailId6);
            // The fourth group is sent under the @GAbsHead parameter names, so the last four Guid
            // arguments fill those parameters.
            sqlComm.Parameters.AddWithValue("@GAbsHeadAccId", GAbsHeadAccId);
            sqlComm.Parameters.AddWithValue("@GAbsHeadSubDetailId4", GAbsHeadSubDetailId4);
            sqlComm.Parameters.AddWithValue("@GAbsHeadSubDetailId5", GAbsHeadSubDetailId5);
            sqlComm.Parameters.AddWithValue("@GAbsHeadSubDetailId6", GAbsHeadSubDetailId6);
           
            // The count of affected rows is not checked, so an update for an unknown Guid finishes
            // without an error.
            sqlComm.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);
        }

        /// <summary>
        /// Removes one setting by its Guid through usp_PeymankarSanadSettingDelete.
        /// </summary>
        public static void Delete(Guid GPeymankarSanadSettingId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlComm = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlComm.CommandText = "usp_PeymankarSanadSettingDelete";
            sqlComm.CommandType = CommandType.StoredProcedure;

            sqlComm.Parameters.AddWithValue("@GPeymankarSanadSettingId", GPeymankarSanadSettingId);
            // As in Update, the affected row count is ignored, so deleting a Guid that is already
            // gone does not raise an error here.
            sqlComm.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);
        }

        #endregion
    }
}
