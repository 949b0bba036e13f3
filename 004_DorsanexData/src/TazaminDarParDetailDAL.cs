/*
 * Maps rows of View_TazaminDarParDetail into TazaminDarParDetailModel objects, deletes rows from
 * the TazaminDarParDetail table, and saves a row through the stored procedure
 * usp_UpsertTazaminDetail. Each public method gets a command from
 * DorsanexConnectionManager.ConfigureCommand, sets its text and parameters, executes it, and calls
 * CloseConnection in a finally block. Select and SelectAll share ConvertDataRowToObject for row
 * mapping. Upsert builds its parameters from a detail model, a TazaminModel and a year.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Dorsanex.Core;
using System.Collections.Generic;


namespace Dorsanex.Data
{
    /// <summary>
    /// Data access for guarantee line items. Every method runs one command and then hands the
    /// connection back to DorsanexConnectionManager, passing sqlTran so a caller-owned transaction
    /// can stay open.
    /// </summary>
    public sealed class TazaminDarParDetailDAL
    {
        #region Private Methods -----------------------------------------

        /// <summary>
        /// Reads the reader's current row, so the caller must already have called Read() and gotten
        /// true. Each value goes through its string form, so a Guid column is rebuilt with new
        /// Guid(string) and numbers with Parse. Columns checked for DBNull keep the model's default
        /// when NULL.
        /// </summary>
        static TazaminDarParDetailModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            TazaminDarParDetailModel tazaminDarParDetailModel = new TazaminDarParDetailModel();            

            if (iDataReader["GTazaminDarParDetailID"] != DBNull.Value)
                tazaminDarParDetailModel.GTazaminDarParDetailID = new Guid(iDataReader["GTazaminDarParDetailID"].ToString());
            if (iDataReader["GTazaminDarParMasterID"] != DBNull.Value)
                tazaminDarParDetailModel.GTazaminDarParMasterID = new Guid(iDataReader["GTazaminDarParMasterID"].ToString());
            if (iDataReader["TazminDarParKindCode"] != DBNull.Value)
                tazaminDarParDetailModel.TazminDarParKindCode = Int32.Parse(iDataReader["TazminDarParKindCode"].ToString());
            // GTazminID is not checked for DBNull. DBNull.ToString() gives an empty string, so a
            // NULL here makes the Guid constructor throw.
            tazaminDarParDetailModel.GTazminID = new Guid(iDataReader["GTazminID"].ToString());
            // The view's TazminDesc and TazminStatusCode columns fill the TazminDetailDesc and
            // TazminDetailStatusCode properties. Upsert sends those properties back under the
            // column names. Unchecked text columns become "" when NULL, because DBNull.ToString()
            // is empty.
            tazaminDarParDetailModel.TazminDetailDesc = iDataReader["TazminDesc"].ToString();
            if (iDataReader["TazminStatusCode"] != DBNull.Value)
                tazaminDarParDetailModel.TazminDetailStatusCode = Int32.Parse(iDataReader["TazminStatusCode"].ToString());
            tazaminDarParDetailModel.AtfNo = iDataReader["AtfNo"].ToString();
            tazaminDarParDetailModel.TazminNo = iDataReader["TazminNo"].ToString();
            // Dates are kept as the text ToString gives for the column value, not as DateTime.
            tazaminDarParDetailModel.TazminDarParDate = iDataReader["TazminDarParDate"].ToString();
            tazaminDarParDetailModel.TazminSarDate = iDataReader["TazminSarDate"].ToString();
            // No DBNull check here either, so a NULL price makes Decimal.Parse throw on the empty
            // string.
            tazaminDarParDetailModel.TazminPrice = Decimal.Parse(iDataReader["TazminPrice"].ToString());
            // The creator's name is read only together with a non-null creator ID. When GCreatedBy
            // is NULL, both GCreatedBy and CreatedByName keep their defaults. The same pairing
            // holds for the last updater below.
            if (iDataReader["GCreatedBy"] != DBNull.Value)
            {
                tazaminDarParDetailModel.GCreatedBy = new Guid(iDataReader["GCreatedBy"].ToString());
                tazaminDarParDetailModel.CreatedByName = iDataReader["CreatedByName"].ToString();
            }
            tazaminDarParDetailModel.CreatedDate = iDataReader["CreatedDate"].ToString();
            if (iDataReader["GLastUpdatedBy"] != DBNull.Value)
            {
                tazaminDarParDetailModel.GLastUpdatedBy = new Guid(iDataReader["GLastUpdatedBy"].ToString());
                tazaminDarParDetailModel.LastUpdatedByName = iDataReader["LastUpdatedByName"].ToString();
            }
            tazaminDarParDetailModel.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();

            return tazaminDarParDetailModel;
        }               

        #endregion

        #region Public Methods ------------------------------------------      
        /// <summary>
        /// Returns the first matching row, or null when no row has this ID.
        /// </summary>
        public static TazaminDarParDetailModel Select(Guid gTazaminDarParDetailID, SqlConnection sqlcon = null,
           SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmmnd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Select * must expose every column ConvertDataRowToObject reads by name. The name
            // lookup throws for a column the view lacks.
            sqlcmmnd.CommandText = @"Select * From View_TazaminDarParDetail Where GTazaminDarParDetailID = @GTazaminDarParDetailID";
            sqlcmmnd.Parameters.AddWithValue("@GTazaminDarParDetailID", gTazaminDarParDetailID);


            // The reader is closed before the connection is released, in finally, so both are
            // closed even if an exception is thrown.
            IDataReader iDataReader = null;
            TazaminDarParDetailModel tazaminDarParDetailModel = null;
            try
            {
                iDataReader = sqlcmmnd.ExecuteReader();
                if (iDataReader.Read())
                    tazaminDarParDetailModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlcmmnd.Connection, sqlTran);
            }
            return tazaminDarParDetailModel;
        }
        /// <summary>
        /// Returns every detail row of one master ID. When nothing matches, the result is an empty
        /// list rather than null.
        /// </summary>
        public static List<TazaminDarParDetailModel> SelectAll(Guid gTazaminDarParMasterID, SqlConnection sqlcon = null,
           SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmmnd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmmnd.CommandText = @"Select * From View_TazaminDarParDetail Where GTazaminDarParMasterID = @GTazaminDarParMasterID";
            sqlcmmnd.Parameters.AddWithValue("@GTazaminDarParMasterID", gTazaminDarParMasterID);
            IDataReader iDataReader = null;
            List<TazaminDarParDetailModel> tazaminList = new List<TazaminDarParDetailModel>();
            try
            {
                iDataReader = sqlcmmnd.ExecuteReader();
                while (iDataReader.Read())
                    tazaminList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlcmmnd.Connection, sqlTran);
            }
            return tazaminList;
        }
        /// <summary>
        /// The number of affected rows is not checked, so deleting an ID that does not exist
        /// completes without error.
        /// </summary>
        public static void Delete(Guid gTazaminDarParDetailID, SqlConnection sqlcon = null,
           SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmmnd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmmnd.CommandText = @"Delete From TazaminDarParDetail Where GTazaminDarParDetailID = @GTazaminDarParDetailID";
            sqlcmmnd.Parameters.AddWithValue("@GTazaminDarParDetailID", gTazaminDarParDetailID);
            try
            {
                sqlcmmnd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlcmmnd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Sends one detail row to the stored procedure. The line's own fields come from
        /// TazaminDarParDetail. TazminNo, AtfNo, price, type and both dates come from tModel, so
        /// the detail model's own AtfNo, TazminNo, TazminPrice and date properties are not sent.
        /// Unlike the other methods, the connection arguments have no defaults.
        /// </summary>
        public static void Upsert(TazaminModel tModel, TazaminDarParDetailModel TazaminDarParDetail, int AccYear, SqlConnection sqlcon, SqlTransaction sqlTran, string DatabaseName)
        {
            SqlCommand sqlcmmnd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // The C# side only supplies parameters. Choosing between insert and update happens
            // inside usp_UpsertTazaminDetail.
            sqlcmmnd.CommandText = "usp_UpsertTazaminDetail";
            sqlcmmnd.CommandType = CommandType.StoredProcedure;
            // The detail ID is passed as-is, with no Guid.Empty check, unlike the optional IDs
            // below.
            sqlcmmnd.Parameters.AddWithValue("@GTazaminDarParDetailID", TazaminDarParDetail.GTazaminDarParDetailID);
            // An unset master ID (Guid.Empty) is stored as SQL NULL rather than as a zero GUID.
            // The same mapping applies to GCreatedBy, GLastUpdatedBy and every account and
            // sub-detail ID below.
            if (TazaminDarParDetail.GTazaminDarParMasterID == Guid.Empty)
                sqlcmmnd.Parameters.AddWithValue("@GTazaminDarParMasterID", DBNull.Value);
            else
                sqlcmmnd.Parameters.AddWithValue("@GTazaminDarParMasterID", TazaminDarParDetail.GTazaminDarParMasterID);
            sqlcmmnd.Parameters.AddWithValue("@TazminDarParKindCode", TazaminDarParDetail.TazminDarParKindCode);
            sqlcmmnd.Parameters.AddWithValue("@GTazminID", TazaminDarParDetail.GTazminID);
            // A null string becomes "" because SqlClient treats a parameter whose value is null as
            // not supplied. A stored procedure call then fails if the procedure has no default for
            // that parameter. CreatedDate and LastUpdatedDate get the same treatment.
            if (TazaminDarParDetail.TazminDetailDesc == null)
                sqlcmmnd.Parameters.AddWithValue("@TazminDesc", "");
            else
                sqlcmmnd.Parameters.AddWithValue("@TazminDesc", TazaminDarParDetail.TazminDetailDesc);
            sqlcmmnd.Parameters.AddWithValue("@TazminStatusCode", TazaminDarParDetail.TazminDetailStatusCode);
            if (TazaminDarParDetail.GCreatedBy == Guid.Empty)
                sqlcmmnd.Parameters.AddWithValue("@GCreatedBy", DBNull.Value);
            else
                sqlcmmnd.Parameters.AddWithValue("@GCreatedBy", TazaminDarParDetail.GCreatedBy);
            if (TazaminDarParDetail.CreatedDate == null)
                sqlcmmnd.Parameters.AddWithValue("@CreatedDate", "");
            else
                sqlcmmnd.Parameters.AddWithValue("@CreatedDate", TazaminDarParDetail.CreatedDate);
            if (TazaminDarParDetail.GLastUpdatedBy == Guid.Empty)
                sqlcmmnd.Parameters.AddWithValue("@GLastUpdatedBy", DBNull.Value);
            else
                sqlcmmnd.Parameters.AddWithValue("@GLastUpdatedBy", TazaminDarParDetail.GLastUpdatedBy);
            if (TazaminDarParDetail.LastUpdatedDate == null)
                sqlcmmnd.Parameters.AddWithValue("@LastUpdatedDate", "");
            else
                sqlcmmnd.Parameters.AddWithValue("@LastUpdatedDate", TazaminDarParDetail.LastUpdatedDate);
            // These tModel values are added without null or empty checks, so whatever the model
            // holds is sent unchanged.
            sqlcmmnd.Parameters.AddWithValue("@TazminNo", tModel.TazminNo);
            sqlcmmnd.Parameters.AddWithValue("@AtfNo", tModel.AtfNo);
            sqlcmmnd.Parameters.AddWithValue("@TazminTypeCode", tModel.TazminTypeCode);
            sqlcmmnd.Parameters.AddWithValue("@TazminPrice", tModel.TazminPrice);
            sqlcmmnd.Parameters.AddWithValue("@TazminDarParDate", tModel.TazminDarParDate);
            sqlcmmnd.Parameters.AddWithValue("@TazminSarDate", tModel.TazminSarDate);

            // Debit side: the account ID and sub-detail IDs 4, 5 and 6 are each checked
            // separately. For example, an account set with only sub-detail 4 sends two GUIDs and
            // two NULLs.
            if (tModel.DebitGAccID == Guid.Empty)
                sqlcmmnd.Parameters.AddWithValue("@DebitGAccID", DBNull.Value);
            else
                sqlcmmnd.Parameters.AddWithValue("@DebitGAccID", tModel.DebitGAccID);
            if (tModel.DebitGSubDetailID4 == Guid.Empty)
                sqlcmmnd.Parameters.AddWithValue("@DebitGSubDetailID4", DBNull.Value);
            else
                sqlcmmnd.Parameters.AddWithValue("@DebitGSubDetailID4", tModel.DebitGSubDetailID4);
            if (tModel.DebitGSubDetailID5 == Guid.Empty)
                sqlcmmnd.Parameters.AddWithValue("@DebitGSubDetailID5", DBNull.Value);
            else
                sqlcmmnd.Parameters.AddWithValue("@DebitGSubDetailID5", tModel.DebitGSubDetailID5);
            if (tModel.DebitGSubDetailID6 == Guid.Empty)
                sqlcmmnd.Parameters.AddWithValue("@DebitGSubDetailID6", DBNull.Value);
            else
                sqlcmmnd.Parameters.AddWithValue("@DebitGSubDetailID6", tModel.DebitGSubDetailID6);


            // Credit side, mapped the same way as the debit IDs above.
            if (tModel.CreditGAccID == Guid.Empty)
                sqlcmmnd.Parameters.AddWithValue("@CreditGAccID", DBNull.Value);
            else
                sqlcmmnd.Parameters.AddWithValue("@CreditGAccID", tModel.CreditGAccID);
            if (tModel.CreditGSubDetailID4 == Guid.Empty)
                sqlcmmnd.Parameters.AddWithValue("@CreditGSubDetailID4", DBNull.Value);
            else
                sqlcmmnd.Parameters.AddWithValue("@CreditGSubDetailID4", tModel.CreditGSubDetailID4);
            if (tModel.CreditGSubDetailID5 == Guid.Empty)
                sqlcmmnd.Parameters.AddWithValue("@CreditGSubDetailID5", DBNull.Value);
            else
                sqlcmmnd.Parameters.AddWithValue("@CreditGSubDetailID5", tModel.CreditGSubDetailID5);
            if (tModel.CreditGSubDetailID6 == Guid.Empty)
                sqlcmmnd.Parameters.AddWithValue("@CreditGSubDetailID6", DBNull.Value);
            else
                sqlcmmnd.Parameters.AddWithValue("@CreditGSubDetailID6", tModel.CreditGSubDetailID6);
            // The year argument reaches the procedure as @FinancialYear, not as a field of either
            // model.
            sqlcmmnd.Parameters.AddWithValue("@FinancialYear", AccYear);
            
            try
            {
                // When sqlTran is supplied, the change becomes permanent only when the caller
                // commits that transaction.
                sqlcmmnd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlcmmnd.Connection, sqlTran);
            }
        }
        #endregion
    }
}
