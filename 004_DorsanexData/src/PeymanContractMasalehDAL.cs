/*
 * Maps rows of the PeymanContractMasaleh table to and from PeymanContractMasalehModel objects with
 * parameterized SQL. It can insert a row, fetch one row by its own ID, fetch all rows of one
 * contract, update the description and last-update fields, and delete by ID. Each public method
 * builds its command with ConfigureCommand, runs it, and calls CloseConnection in a finally block,
 * so the connection is handed back even when the statement throws. Reads go through
 * ConvertDataRowToObject. Writes turn Guid.Empty into SQL NULL and a null string into an empty
 * string, so reading a saved model back does not always give the same values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Dorsanex.Data;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    /// <summary>
    /// Data access for PeymanContractMasaleh rows. Every method takes an optional connection,
    /// transaction and database name and passes them to DorsanexConnectionManager.ConfigureCommand,
    /// then hands the connection back to CloseConnection together with the same transaction. This
    /// lets a caller enlist several calls in one transaction.
    /// </summary>
    public sealed class PeymanContractMasalehDAL
    {
        #region private Methods.
        /// <summary>
        /// Builds a model from the reader's current row, so the caller must already have called
        /// Read and got true. Guid columns are assigned only when they are not DBNull, so a NULL
        /// leaves that property as the new model holds it.
        /// </summary>
        private static DORSANEX.Model.PeymanContractMasalehModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            DORSANEX.Model.PeymanContractMasalehModel peymanContractMasaleh = new DORSANEX.Model.PeymanContractMasalehModel();

            if (iDataReader["GPeymanContractMasalehID"] != DBNull.Value)
                peymanContractMasaleh.GPeymanContractMasalehID = new Guid(iDataReader["GPeymanContractMasalehID"].ToString());
            if (iDataReader["GPeymanContractID"] != DBNull.Value)
                peymanContractMasaleh.GPeymanContractID = new Guid(iDataReader["GPeymanContractID"].ToString());
            // There is no DBNull check on text columns: DBNull.Value.ToString() is an empty
            // string, so a NULL description, CreatedDate or LastUpdatedDate arrives as "" rather
            // than null.
            peymanContractMasaleh.MasalehDesc = iDataReader["MasalehDesc"].ToString();
            if (iDataReader["GCreatedBy"] != DBNull.Value)
                peymanContractMasaleh.GCreatedBy = new Guid(iDataReader["GCreatedBy"].ToString());
            peymanContractMasaleh.CreatedDate = iDataReader["CreatedDate"].ToString();
            if (iDataReader["GLastUpdatedBy"] != DBNull.Value)
                peymanContractMasaleh.GLastUpdatedBy = new Guid(iDataReader["GLastUpdatedBy"].ToString());
            peymanContractMasaleh.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();

            return peymanContractMasaleh;
        }

        #endregion

        #region public Methodss
        /// <summary>
        /// Adds one row. The row's own ID comes from newid() on the server, so any
        /// GPeymanContractMasalehID already on the model is not used. The method returns nothing,
        /// so the caller does not get the generated ID from this call.
        /// </summary>
        public static void Insert(DORSANEX.Model.PeymanContractMasalehModel PeymanContractMasaleh, SqlConnection sqlcon = null,
                                SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = @"INSERT INTO [dbo].[PeymanContractMasaleh]
                                           ([GPeymanContractMasalehID],[GPeymanContractID],[MasalehDesc]
                                           ,[GCreatedBy],[CreatedDate],[GLastUpdatedBy],[LastUpdatedDate]) 
                                    Values (newid(),@GPeymanContractID,@MasalehDesc
                                           ,@GCreatedBy,@CreatedDate,@GLastUpdatedBy,@LastUpdatedDate) ";

            // Guid.Empty (new Guid()) counts as "not set" and is written as NULL. For example, a
            // model whose GCreatedBy is Guid.Empty stores NULL in GCreatedBy. The same rule
            // applies to the Guid parameters below.
            if (PeymanContractMasaleh.GPeymanContractID == new Guid())
                cmd.Parameters.AddWithValue("@GPeymanContractID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GPeymanContractID", PeymanContractMasaleh.GPeymanContractID);
            // A null string is written as "" rather than NULL. Reading the row back therefore
            // yields "" and not null for that field.
            if (PeymanContractMasaleh.MasalehDesc == null)
                cmd.Parameters.AddWithValue("@MasalehDesc", "");
            else cmd.Parameters.AddWithValue("@MasalehDesc", PeymanContractMasaleh.MasalehDesc);
            if (PeymanContractMasaleh.GCreatedBy == new Guid())
                cmd.Parameters.AddWithValue("@GCreatedBy", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GCreatedBy", PeymanContractMasaleh.GCreatedBy);
            // CreatedDate is passed as the model's string exactly as given, so its format is
            // whatever the caller put in.
            if (PeymanContractMasaleh.CreatedDate == null)
                cmd.Parameters.AddWithValue("@CreatedDate", "");
            else cmd.Parameters.AddWithValue("@CreatedDate", PeymanContractMasaleh.CreatedDate);
            if (PeymanContractMasaleh.GLastUpdatedBy == new Guid())
                cmd.Parameters.AddWithValue("@GLastUpdatedBy", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GLastUpdatedBy", PeymanContractMasaleh.GLastUpdatedBy);
            if (PeymanContractMasaleh.LastUpdatedDate == null)
                cmd.Parameters.AddWithValue("@LastUpdatedDate", "");
            else cmd.Parameters.AddWithValue("@LastUpdatedDate", PeymanContractMasaleh.LastUpdatedDate);

            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                // Runs whether or not ExecuteNonQuery throws.
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Returns the row whose own ID matches, or null when no row matches.
        /// </summary>
        public static DORSANEX.Model.PeymanContractMasalehModel Select(Guid gPeymanContractMasalehID, SqlConnection sqlcon = null,
                                                                SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "Select * From PeymanContractMasaleh Where GPeymanContractMasalehID = @GPeymanContractMasalehID";
            cmd.Parameters.AddWithValue("@GPeymanContractMasalehID", gPeymanContractMasalehID);

            IDataReader iDataReader = null;
            DORSANEX.Model.PeymanContractMasalehModel contractMasaleh = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                // Only one Read is done, so at most one row is mapped. With no match,
                // contractMasaleh stays null and is returned as null.
                if (iDataReader.Read()) contractMasaleh = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                // iDataReader is still null if ExecuteReader itself threw, which is why it is
                // checked. The reader is closed before the connection is handed back.
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return contractMasaleh;
        }

        /// <summary>
        /// Returns every row of one contract in whatever order the server yields them, because the
        /// query has no ORDER BY. With no matching rows the result is an empty list, never null.
        /// </summary>
        public static List<DORSANEX.Model.PeymanContractMasalehModel> SelectAll(Guid GPeymanContractID, SqlConnection sqlcon = null,
                                                                SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "Select * From PeymanContractMasaleh Where GPeymanContractID = @GPeymanContractID";
            cmd.Parameters.AddWithValue("@GPeymanContractID", GPeymanContractID);

            IDataReader iDataReader = null;
            List<DORSANEX.Model.PeymanContractMasalehModel> contractMasalehs = new List<DORSANEX.Model.PeymanContractMasalehModel>();
            try
            {
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read()) contractMasalehs.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return contractMasalehs;
        }

        /// <summary>
        /// Rewrites only MasalehDesc, GLastUpdatedBy and LastUpdatedDate. GPeymanContractID and the
        /// creation fields keep their stored values whatever the model holds.
        /// </summary>
        public static void Update(DORSANEX.Model.PeymanContractMasalehModel PeymanContractMasaleh, SqlConnection sqlcon = null,
                                SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = @"UPDATE [dbo].[PeymanContractMasaleh]
								   SET [MasalehDesc] = @MasalehDesc
									  ,[GLastUpdatedBy] = @GLastUpdatedBy
									  ,[LastUpdatedDate] = @LastUpdatedDate
								Where [GPeymanContractMasalehID] = @GPeymanContractMasalehID";

            // An empty ID is sent as NULL. Because "= NULL" is never true in SQL, such an update
            // changes no row and raises no error.
            if (PeymanContractMasaleh.GPeymanContractMasalehID == new Guid())
                cmd.Parameters.AddWithValue("@GPeymanContractMasalehID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GPeymanContractMasalehID", PeymanContractMasaleh.GPeymanContractMasalehID);
            if (PeymanContractMasaleh.MasalehDesc == null)
                cmd.Parameters.AddWithValue("@MasalehDesc", "");
            else cmd.Parameters.AddWithValue("@MasalehDesc", PeymanContractMasaleh.MasalehDesc);
            if (PeymanContractMasaleh.GLastUpdatedBy == new Guid())
                cmd.Parameters.AddWithValue("@GLastUpdatedBy", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GLastUpdatedBy", PeymanContractMasaleh.GLastUpdatedBy);
            if (PeymanContractMasaleh.LastUpdatedDate == null)
                cmd.Parameters.AddWithValue("@LastUpdatedDate", "");
            else cmd.Parameters.AddWithValue("@LastUpdatedDate", PeymanContractMasaleh.LastUpdatedDate);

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
        /// Removes the row with the given ID. An ID that matches nothing deletes nothing and raises
        /// no error from this method.
        /// </summary>
        public static void Delete(Guid gPeymanContractMasalehID, SqlConnection sqlcon = null,
                                SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "Delete From PeymanContractMasaleh Where GPeymanContractMasalehID = @GPeymanContractMasalehID";
            cmd.Parameters.AddWithValue("@GPeymanContractMasalehID", gPeymanContractMasalehID);

            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        #endregion
    }
}
