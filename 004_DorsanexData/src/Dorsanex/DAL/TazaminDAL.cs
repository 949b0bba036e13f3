/*
 * Reads rows of the View_Tazamin view into TazaminModel objects and writes those objects back to
 * the Tazamin table. Each public method gets a command from
 * DorsanexConnectionManager.ConfigureCommand using the optional connection, transaction and
 * database name. It runs one statement and then passes the command's connection and the
 * transaction to CloseConnection in a finally block. The write side sends a default Guid as DBNull
 * and a null string as an empty string. The read side turns DBNull guid columns back into unset
 * model fields, so an unset account or user survives a save and reload.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Dorsanex.Core;

namespace DORSANEX.DAL
{
    public sealed class TazaminDAL
    {
        #region Select
        /// <summary>
        /// Builds one model from the reader's current row, so the caller must already have called
        /// Read and got true. The view must expose every column named here, including the title,
        /// code and name columns that the Tazamin table itself does not receive. String columns
        /// without a DBNull guard use ToString, which gives an empty string for DBNull. A NULL
        /// TazminNo, AtfNo, description or date therefore comes back as "" rather than null.
        /// </summary>
        private static TazaminModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var Tazamin = new TazaminModel();
            
            // Guid, int and decimal values are rebuilt by parsing the value's text: the
            // Guid(string) constructor, int.Parse and decimal.Parse. A NULL in a guarded column
            // leaves the model's default in place.
            if (iDataReader["GTazminID"] != DBNull.Value) Tazamin.GTazminID = new Guid(iDataReader["GTazminID"].ToString());
            if (iDataReader["TazminDarParKindCode"] != DBNull.Value) Tazamin.TazminDarParKindCode = int.Parse(iDataReader["TazminDarParKindCode"].ToString());
            Tazamin.TazminNo = iDataReader["TazminNo"].ToString();
            Tazamin.AtfNo = iDataReader["AtfNo"].ToString();

            // The title is read only inside the code's guard. When TazminTypeCode is NULL, both
            // the code and the title keep their model defaults, even if the view returned title
            // text.
            if (iDataReader["TazminTypeCode"] != DBNull.Value)
            {
                Tazamin.TazminTypeCode = int.Parse(iDataReader["TazminTypeCode"].ToString());
                Tazamin.TazminTypeTitle = iDataReader["TazminTypeTitle"].ToString();
            }

            if (iDataReader["TazminPrice"] != DBNull.Value) Tazamin.TazminPrice = decimal.Parse(iDataReader["TazminPrice"].ToString());
            Tazamin.TazminDarParDate = iDataReader["TazminDarParDate"].ToString();
            Tazamin.TazminSarDate = iDataReader["TazminSarDate"].ToString();
            Tazamin.TazminDesc = iDataReader["TazminDesc"].ToString();

            if (iDataReader["TazminStatusCode"] != DBNull.Value)
            {
                Tazamin.TazminStatusCode = int.Parse(iDataReader["TazminStatusCode"].ToString());
                Tazamin.TazminStatusTitle = iDataReader["TazminStatusTitle"].ToString();
            }
            
            // Each account group follows the same rule: the debit account, debit sub-details 4, 5
            // and 6, and the credit-side equivalents. The ID column decides whether that group's
            // code and name are read. For example, a row with DebitGSubDetailID5 NULL leaves
            // DebitSubDetailCode5 and DebitSubDetailName5 unset whatever the view holds.
            if (iDataReader["DebitGAccID"] != DBNull.Value)
            {
                Tazamin.DebitGAccID = new Guid(iDataReader["DebitGAccID"].ToString());
                Tazamin.DebitAccCode = iDataReader["DebitAccCode"].ToString();
                Tazamin.DebitAccName = iDataReader["DebitAccName"].ToString();
            }
            if (iDataReader["DebitGSubDetailID4"] != DBNull.Value)
            {
                Tazamin.DebitGSubDetailID4 = new Guid(iDataReader["DebitGSubDetailID4"].ToString());
                Tazamin.DebitSubDetailCode4 = iDataReader["DebitSubDetailCode4"].ToString();
                Tazamin.DebitSubDetailName4 = iDataReader["DebitSubDetailName4"].ToString();
            }
            if (iDataReader["DebitGSubDetailID5"] != DBNull.Value)
            {
                Tazamin.DebitGSubDetailID5 = new Guid(iDataReader["DebitGSubDetailID5"].ToString());
                Tazamin.DebitSubDetailCode5 = iDataReader["DebitSubDetailCode5"].ToString();
                Tazamin.DebitSubDetailName5 = iDataReader["DebitSubDetailName5"].ToString();
            }
            if (iDataReader["DebitGSubDetailID6"] != DBNull.Value)
            {
                Tazamin.DebitGSubDetailID6 = new Guid(iDataReader["DebitGSubDetailID6"].ToString());
                Tazamin.DebitSubDetailCode6 = iDataReader["DebitSubDetailCode6"].ToString();
                Tazamin.DebitSubDetailName6 = iDataReader["DebitSubDetailName6"].ToString();
            }

            if (iDataReader["CreditGAccID"] != DBNull.Value)
            {
                Tazamin.CreditGAccID = new Guid(iDataReader["CreditGAccID"].ToString());
                Tazamin.CreditAccCode = iDataReader["CreditAccCode"].ToString();
                Tazamin.CreditAccName = iDataReader["CreditAccName"].ToString();
            }
            if (iDataReader["CreditGSubDetailID4"] != DBNull.Value)
            {
                Tazamin.CreditGSubDetailID4 = new Guid(iDataReader["CreditGSubDetailID4"].ToString());
                Tazamin.CreditSubDetailCode4 = iDataReader["CreditSubDetailCode4"].ToString();
                Tazamin.CreditSubDetailName4 = iDataReader["CreditSubDetailName4"].ToString();
            }
            if (iDataReader["CreditGSubDetailID5"] != DBNull.Value)
            {
                Tazamin.CreditGSubDetailID5 = new Guid(iDataReader["CreditGSubDetailID5"].ToString());
                Tazamin.CreditSubDetailCode5 = iDataReader["CreditSubDetailCode5"].ToString();
                Tazamin.CreditSubDetailName5 = iDataReader["CreditSubDetailName5"].ToString();
            }
            if (iDataReader["CreditGSubDetailID6"] != DBNull.Value)
            {
                Tazamin.CreditGSubDetailID6 = new Guid(iDataReader["CreditGSubDetailID6"].ToString());
                Tazamin.CreditSubDetailCode6 = iDataReader["CreditSubDetailCode6"].ToString();
                Tazamin.CreditSubDetailName6 = iDataReader["CreditSubDetailName6"].ToString();
            }

            // The creator and last-updater display names are tied to their IDs in the same way.
            // The two dates are copied as text without a guard.
            if (iDataReader["GCreatedBy"] != DBNull.Value)
            {
                Tazamin.GCreatedBy = new Guid(iDataReader["GCreatedBy"].ToString());
                Tazamin.CreatedByName = iDataReader["CreatedByName"].ToString();
            }
            Tazamin.CreatedDate = iDataReader["CreatedDate"].ToString();
            if (iDataReader["GLastUpdatedBy"] != DBNull.Value)
            {
                Tazamin.GLastUpdatedBy = new Guid(iDataReader["GLastUpdatedBy"].ToString());
                Tazamin.LastUpdatedByName = iDataReader["LastUpdatedByName"].ToString();
            }
            Tazamin.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();

            return Tazamin;
        }

        #endregion

        #region CRUD
        /// <summary>
        /// Inserts one row and returns the key the database generated for it.
        /// </summary>
        public static Guid Insert(TazaminModel Tazamin, System.Data.SqlClient.SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
			SqlCommand cmd = Dorsanex.Data.DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

			// The batch creates the key with newid() and selects it back at the end. The caller's
			// Tazamin.GTazminID is never sent, so the returned Guid is the only way to learn the
			// new row's key.
			cmd.CommandText = @"Declare @GTazminID uniqueidentifier 
								Set @GTazminID = newid()

								INSERT INTO [dbo].[Tazamin]
								   ([GTazminID],[TazminDarParKindCode],[TazminNo] ,[AtfNo]
								   ,[TazminTypeCode],[TazminPrice],[TazminDarParDate],[TazminSarDate]
								   ,[TazminDesc],[TazminStatusCode],[DebitGAccID],[DebitGSubDetailID4]
								   ,[DebitGSubDetailID5],[DebitGSubDetailID6],[CreditGAccID]
								   ,[CreditGSubDetailID4],[CreditGSubDetailID5],[CreditGSubDetailID6]
								   ,[GCreatedBy],[CreatedDate],[GLastUpdatedBy],[LastUpdatedDate]) 
									Values (@GTazminID,@TazminDarParKindCode,@TazminNo ,@AtfNo
								   ,@TazminTypeCode,@TazminPrice,@TazminDarParDate,@TazminSarDate
								   ,@TazminDesc,@TazminStatusCode,@DebitGAccID,@DebitGSubDetailID4
								   ,@DebitGSubDetailID5,@DebitGSubDetailID6,@CreditGAccID
								   ,@CreditGSubDetailID4,@CreditGSubDetailID5,@CreditGSubDetailID6
								   ,@GCreatedBy,@CreatedDate,@GLastUpdatedBy,@LastUpdatedDate)

								Select @GTazminID";

			// Kind, type, status and price are value types sent as they are, so a field the caller
			// never set is stored as 0. Null strings are sent as empty strings, so those columns
			// receive "" rather than NULL.
			cmd.Parameters.AddWithValue("@TazminDarParKindCode", Tazamin.TazminDarParKindCode);
			if (Tazamin.TazminNo == null) cmd.Parameters.AddWithValue("@TazminNo", ""); else cmd.Parameters.AddWithValue("@TazminNo", Tazamin.TazminNo);
			if (Tazamin.AtfNo == null) cmd.Parameters.AddWithValue("@AtfNo", ""); else cmd.Parameters.AddWithValue("@AtfNo", Tazamin.AtfNo);
			cmd.Parameters.AddWithValue("@TazminTypeCode", Tazamin.TazminTypeCode);
			cmd.Parameters.AddWithValue("@TazminPrice", Tazamin.TazminPrice);
			if (Tazamin.TazminDarParDate == null) cmd.Parameters.AddWithValue("@TazminDarParDate", ""); else cmd.Parameters.AddWithValue("@TazminDarParDate", Tazamin.TazminDarParDate);
			if (Tazamin.TazminSarDate == null) cmd.Parameters.AddWithValue("@TazminSarDate", ""); else cmd.Parameters.AddWithValue("@TazminSarDate", Tazamin.TazminSarDate);
			if (Tazamin.TazminDesc == null) cmd.Parameters.AddWithValue("@TazminDesc", ""); else cmd.Parameters.AddWithValue("@TazminDesc", Tazamin.TazminDesc);
			cmd.Parameters.AddWithValue("@TazminStatusCode", Tazamin.TazminStatusCode);
            // A default Guid becomes DBNull, so an unset account or sub-detail is stored as NULL.
            // ConvertDataRowToObject then skips it on the way back, instead of storing a Guid that
            // points at nothing.
            if (Tazamin.DebitGAccID == new Guid()) cmd.Parameters.AddWithValue("@DebitGAccID", DBNull.Value); else cmd.Parameters.AddWithValue("@DebitGAccID", Tazamin.DebitGAccID);
            if (Tazamin.DebitGSubDetailID4 == new Guid()) cmd.Parameters.AddWithValue("@DebitGSubDetailID4", DBNull.Value); else cmd.Parameters.AddWithValue("@DebitGSubDetailID4", Tazamin.DebitGSubDetailID4);
            if (Tazamin.DebitGSubDetailID5 == new Guid()) cmd.Parameters.AddWithValue("@DebitGSubDetailID5", DBNull.Value); else cmd.Parameters.AddWithValue("@DebitGSubDetailID5", Tazamin.DebitGSubDetailID5);
            if (Tazamin.DebitGSubDetailID6 == new Guid()) cmd.Parameters.AddWithValue("@DebitGSubDetailID6", DBNull.Value); else cmd.Parameters.AddWithValue("@DebitGSubDetailID6", Tazamin.DebitGSubDetailID6);
            if (Tazamin.CreditGAccID == new Guid()) cmd.Parameters.AddWithValue("@CreditGAccID", DBNull.Value); else cmd.Parameters.AddWithValue("@CreditGAccID", Tazamin.CreditGAccID);
            if (Tazamin.CreditGSubDetailID4 == new Guid()) cmd.Parameters.AddWithValue("@CreditGSubDetailID4", DBNull.Value); else cmd.Parameters.AddWithValue("@CreditGSubDetailID4", Tazamin.CreditGSubDetailID4);
            if (Tazamin.CreditGSubDetailID5 == new Guid()) cmd.Parameters.AddWithValue("@CreditGSubDetailID5", DBNull.Value); else cmd.Parameters.AddWithValue("@CreditGSubDetailID5", Tazamin.CreditGSubDetailID5);
            if (Tazamin.CreditGSubDetailID6 == new Guid()) cmd.Parameters.AddWithValue("@CreditGSubDetailID6", DBNull.Value); else cmd.Parameters.AddWithValue("@CreditGSubDetailID6", Tazamin.CreditGSubDetailID6);

            // The creator, updater and both dates come from the model. The statement does not
            // stamp any time or user itself, so the caller must fill them before calling.
            if (Tazamin.GCreatedBy == new Guid()) cmd.Parameters.AddWithValue("@GCreatedBy", DBNull.Value); else cmd.Parameters.AddWithValue("@GCreatedBy", Tazamin.GCreatedBy);
			if (Tazamin.CreatedDate == null) cmd.Parameters.AddWithValue("@CreatedDate", ""); else cmd.Parameters.AddWithValue("@CreatedDate", Tazamin.CreatedDate);
			if (Tazamin.GLastUpdatedBy == new Guid()) cmd.Parameters.AddWithValue("@GLastUpdatedBy", DBNull.Value); else cmd.Parameters.AddWithValue("@GLastUpdatedBy", Tazamin.GLastUpdatedBy);
			if (Tazamin.LastUpdatedDate == null) cmd.Parameters.AddWithValue("@LastUpdatedDate", ""); else cmd.Parameters.AddWithValue("@LastUpdatedDate", Tazamin.LastUpdatedDate);

			Guid ReturnID;
			try
			{
				// ExecuteScalar returns the first column of the first result row, which is the
				// final Select @GTazminID. That value is turned into text and parsed back into a
				// Guid.
				ReturnID = new Guid(Convert.ToString(cmd.ExecuteScalar()));
			}
			finally
			{
				// Runs whether the insert succeeds or throws. On failure the exception propagates
				// and no Guid is returned.
				Dorsanex.Data.DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
			}
			return ReturnID;
		}

        /// <summary>
        /// Returns the view row with the given key, or null when no row matches. Only the first row
        /// the reader yields is converted.
        /// </summary>
        public static TazaminModel Select(Guid gTazminID, System.Data.SqlClient.SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
			SqlCommand cmd = Dorsanex.Data.DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

			cmd.CommandText = "Select * From View_Tazamin Where GTazminID = @GTazminID";
			cmd.Parameters.AddWithValue("@GTazminID", gTazminID);

			// The reader and the connection are closed below even if ConvertDataRowToObject
			// throws.
			IDataReader iDataReader = null;

			TazaminModel model = null;

			try
			{
				iDataReader = cmd.ExecuteReader();

				if (iDataReader.Read())
					model = ConvertDataRowToObject(iDataReader);
			}
			finally
			{
				// The reader is closed before the connection is handed to CloseConnection. A
				// SqlConnection with an open reader cannot run another command, which matters when
				// the caller keeps using its connection inside sqlTran.
				if (iDataReader != null) iDataReader.Close();
				Dorsanex.Data.DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
			}
			return model;
		}

        /// <summary>
        /// Returns view rows for one TazminDarParKindCode, or all rows when the code is neither 1
        /// nor 2.
        /// </summary>
        public static List<TazaminModel> SelectAll(int tazminDarParKindCode, System.Data.SqlClient.SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
			SqlCommand cmd = Dorsanex.Data.DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

			cmd.CommandText = "Select * From View_Tazamin ";

            // Only 1 and 2 add a filter. For example, 2 yields "Select * From View_Tazamin  Where
            // TazminDarParKindCode = @TazminDarParKindCode", while 0 or 3 leaves the text
            // unchanged and returns every row.
            if(tazminDarParKindCode == 1 || tazminDarParKindCode == 2)
            {
            // The leading space keeps "Where" separate from the view name when the two strings are
            // joined.
            cmd.CommandText += " Where TazminDarParKindCode = @TazminDarParKindCode ";
            cmd.Parameters.AddWithValue("@TazminDarParKindCode", tazminDarParKindCode);
            }

			IDataReader iDataReader = null;

			// The list is created before the query runs. A query with no rows therefore returns an
			// empty list, never null.
			List<TazaminModel> List = new List<TazaminModel>();

			try
			{
				iDataReader = cmd.ExecuteReader();

				// Rows are appended in the order the reader returns them. The statement has no
				// ORDER BY, so that order is whatever the server produces.
				while (iDataReader.Read())
					List.Add(ConvertDataRowToObject(iDataReader));
			}
			finally
			{
				if (iDataReader != null) iDataReader.Close();
				Dorsanex.Data.DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
			}
			return List;
		}

        /// <summary>
        /// Overwrites every column of the matching row except GCreatedBy and CreatedDate, which
        /// keep the values Insert wrote. Because every other field is taken from the model, a
        /// partly filled model writes zeros, empty strings and NULLs over the stored data. Load the
        /// row with Select first and change only the needed fields.
        /// </summary>
        public static void Update(TazaminModel Tazamin, System.Data.SqlClient.SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
			SqlCommand cmd = Dorsanex.Data.DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

			cmd.CommandText = @"UPDATE [dbo].[Tazamin]
								   SET [GTazminID] = @GTazminID ,[TazminDarParKindCode] = @TazminDarParKindCode
									  ,[TazminNo] = @TazminNo ,[AtfNo] = @AtfNo
									  ,[TazminTypeCode] = @TazminTypeCode ,[TazminPrice] = @TazminPrice
									  ,[TazminDarParDate] = @TazminDarParDate ,[TazminSarDate] = @TazminSarDate
									  ,[TazminDesc] = @TazminDesc ,[TazminStatusCode] = @TazminStatusCode
									  ,[DebitGAccID] = @DebitGAccID 
									  ,[DebitGSubDetailID4] = @DebitGSubDetailID4
									  ,[DebitGSubDetailID5] = @DebitGSubDetailID5
									  ,[DebitGSubDetailID6] = @DebitGSubDetailID6
									  ,[CreditGAccID] = @CreditGAccID
									  ,[CreditGSubDetailID4] = @CreditGSubDetailID4
									  ,[CreditGSubDetailID5] = @CreditGSubDetailID5
									  ,[CreditGSubDetailID6] = @CreditGSubDetailID6
									  ,[GLastUpdatedBy] = @GLastUpdatedBy ,[LastUpdatedDate] = @LastUpdatedDate 
									Where GTazminID = @GTazminID ";

			// A default key becomes DBNull. A comparison with NULL in the WHERE clause is never
			// true, so no row is updated and no error is raised. The SET clause writes the key
			// back to its own value, so the row's identity does not change.
			if (Tazamin.GTazminID == new Guid()) cmd.Parameters.AddWithValue("@GTazminID", DBNull.Value); else cmd.Parameters.AddWithValue("@GTazminID", Tazamin.GTazminID);
			cmd.Parameters.AddWithValue("@TazminDarParKindCode", Tazamin.TazminDarParKindCode);
			if (Tazamin.TazminNo == null) cmd.Parameters.AddWithValue("@TazminNo", ""); else cmd.Parameters.AddWithValue("@TazminNo", Tazamin.TazminNo);
			if (Tazamin.AtfNo == null) cmd.Parameters.AddWithValue("@AtfNo", ""); else cmd.Parameters.AddWithValue("@AtfNo", Tazamin.AtfNo);
			cmd.Parameters.AddWithValue("@TazminTypeCode", Tazamin.TazminTypeCode);
			cmd.Parameters.AddWithValue("@TazminPrice", Tazamin.TazminPrice);
			if (Tazamin.TazminDarParDate == null) cmd.Parameters.AddWithValue("@TazminDarParDate", ""); else cmd.Parameters.AddWithValue("@TazminDarParDate", Tazamin.TazminDarParDate);
			if (Tazamin.TazminSarDate == null) cmd.Parameters.AddWithValue("@TazminSarDate", ""); else cmd.Parameters.AddWithValue("@TazminSarDate", Tazamin.TazminSarDate);
			if (Tazamin.TazminDesc == null) cmd.Parameters.AddWithValue("@TazminDesc", ""); else cmd.Parameters.AddWithValue("@TazminDesc", Tazamin.TazminDesc);
			cmd.Parameters.AddWithValue("@TazminStatusCode", Tazamin.TazminStatusCode);
            // Uses the same default-Guid-to-NULL rule as Insert. Clearing an account field on the
            // model therefore clears the stored column.
            if (Tazamin.DebitGAccID == new Guid()) cmd.Parameters.AddWithValue("@DebitGAccID", DBNull.Value); else cmd.Parameters.AddWithValue("@DebitGAccID", Tazamin.DebitGAccID);
            if (Tazamin.DebitGSubDetailID4 == new Guid()) cmd.Parameters.AddWithValue("@DebitGSubDetailID4", DBNull.Value); else cmd.Parameters.AddWithValue("@DebitGSubDetailID4", Tazamin.DebitGSubDetailID4);
            if (Tazamin.DebitGSubDetailID5 == new Guid()) cmd.Parameters.AddWithValue("@DebitGSubDetailID5", DBNull.Value); else cmd.Parameters.AddWithValue("@DebitGSubDetailID5", Tazamin.DebitGSubDetailID5);
            if (Tazamin.DebitGSubDetailID6 == new Guid()) cmd.Parameters.AddWithValue("@DebitGSubDetailID6", DBNull.Value); else cmd.Parameters.AddWithValue("@DebitGSubDetailID6", Tazamin.DebitGSubDetailID6);
            if (Tazamin.CreditGAccID == new Guid()) cmd.Parameters.AddWithValue("@CreditGAccID", DBNull.Value); else cmd.Parameters.AddWithValue("@CreditGAccID", Tazamin.CreditGAccID);
            if (Tazamin.CreditGSubDetailID4 == new Guid()) cmd.Parameters.AddWithValue("@CreditGSubDetailID4", DBNull.Value); else cmd.Parameters.AddWithValue("@CreditGSubDetailID4", Tazamin.CreditGSubDetailID4);
            if (Tazamin.CreditGSubDetailID5 == new Guid()) cmd.Parameters.AddWithValue("@CreditGSubDetailID5", DBNull.Value); else cmd.Parameters.AddWithValue("@CreditGSubDetailID5", Tazamin.CreditGSubDetailID5);
            if (Tazamin.CreditGSubDetailID6 == new Guid()) cmd.Parameters.AddWithValue("@CreditGSubDetailID6", DBNull.Value); else cmd.Parameters.AddWithValue("@CreditGSubDetailID6", Tazamin.CreditGSubDetailID6);
			if (Tazamin.GLastUpdatedBy == new Guid()) cmd.Parameters.AddWithValue("@GLastUpdatedBy", DBNull.Value); else cmd.Parameters.AddWithValue("@GLastUpdatedBy", Tazamin.GLastUpdatedBy);
			if (Tazamin.LastUpdatedDate == null) cmd.Parameters.AddWithValue("@LastUpdatedDate", ""); else cmd.Parameters.AddWithValue("@LastUpdatedDate", Tazamin.LastUpdatedDate);

			try
			{
				// The count of affected rows is discarded. Updating a key that does not exist
				// completes without any signal to the caller.
				cmd.ExecuteNonQuery();
			}
			finally
			{
				Dorsanex.Data.DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
			}
		}


        /// <summary>
        /// Removes the row with the given key from the Tazamin table itself, not the view.
        /// </summary>
        public static void Delete(Guid gTazminID, System.Data.SqlClient.SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
			SqlCommand cmd = Dorsanex.Data.DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

			cmd.CommandText = "Delete From Tazamin Where GTazminID = @GTazminID ";

			cmd.Parameters.AddWithValue("@GTazminID", gTazminID);

			try
			{
				// As in Update, the affected row count is ignored. Deleting a key that is already
				// gone, or a default Guid, simply does nothing.
				cmd.ExecuteNonQuery();
			}
			finally
			{
				// The connection is handed back even if the delete throws, for example when
				// another table's constraint still refers to the row.
				Dorsanex.Data.DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
			}
		}

        #endregion

    }
}
