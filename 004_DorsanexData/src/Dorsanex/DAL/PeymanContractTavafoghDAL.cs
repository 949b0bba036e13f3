/*
 * Reads and writes PeymanContractTavafogh rows as PeymanContractTavafoghModel objects. Select and
 * SelectAll pass each reader row through ConvertDataRowToObject. Insert and Update turn model
 * fields into SQL parameters with one mapping rule: an empty Guid is sent as NULL and a null
 * string as an empty string. Each public method gets its command from
 * DorsanexConnectionManager.ConfigureCommand and passes the command's connection and the caller's
 * transaction to CloseConnection in a finally block, so that step runs whether the SQL succeeds or
 * throws. Every method is static and no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.Model;
using Dorsanex.Data;

namespace DORSANEX.DAL
{
	/// <summary>
	/// Data access for agreement rows in PeymanContractTavafogh, each tied to a contract through
	/// GPeymanContractID. Every method runs on the connection and transaction passed in, or on one
	/// set up by DorsanexConnectionManager when none is given.
	/// </summary>
	public sealed class PeymanContractTavafoghDAL
	{
		#region transform data tabel to object
		/// <summary>
		/// Builds a model from the reader's current row, so the caller must already have called
		/// Read and got true. Guid columns are parsed from their string form and stay Guid.Empty
		/// when the column is NULL. Every other column is stored through ToString, so a NULL there
		/// becomes an empty string and the date columns arrive as text rather than DateTime values.
		/// </summary>
		private static PeymanContractTavafoghModel ConvertDataRowToObject(IDataReader iDataReader)
		{
			PeymanContractTavafoghModel item = new PeymanContractTavafoghModel();
			if (iDataReader["GPeymanContractTavafoghID"] != DBNull.Value)
				item.GPeymanContractTavafoghID = new Guid(iDataReader["GPeymanContractTavafoghID"].ToString());
			if (iDataReader["GPeymanContractID"] != DBNull.Value)
				item.GPeymanContractID = new Guid(iDataReader["GPeymanContractID"].ToString());
			item.TavafoghDesc = iDataReader["TavafoghDesc"].ToString();
			item.TavafoghDate = iDataReader["TavafoghDate"].ToString();
			item.TavafoghPerson = iDataReader["TavafoghPerson"].ToString();
			if (iDataReader["GCreatedBy"] != DBNull.Value)
				item.GCreatedBy = new Guid(iDataReader["GCreatedBy"].ToString());
			item.CreatedDate = iDataReader["CreatedDate"].ToString();
			if (iDataReader["GLastUpdatedBy"] != DBNull.Value)
				item.GLastUpdatedBy = new Guid(iDataReader["GLastUpdatedBy"].ToString());
			item.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();
			return item;
		}
		#endregion

        /// <summary>
        /// Adds one agreement row. The key is generated on the server by newid(), so any
        /// GPeymanContractTavafoghID set on the model is ignored and the new key is not returned to
        /// the caller.
        /// </summary>
        public static void Insert( PeymanContractTavafoghModel PeymanContractTavafogh, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = @"INSERT INTO [dbo].[PeymanContractTavafogh]
									   ([GPeymanContractTavafoghID],[GPeymanContractID],[TavafoghDesc]
									   ,[TavafoghDate],[TavafoghPerson],[GCreatedBy]
									   ,[CreatedDate],[GLastUpdatedBy],[LastUpdatedDate]) 
									Values (newid(), @GPeymanContractID, @TavafoghDesc
									   ,@TavafoghDate,@TavafoghPerson,@GCreatedBy
									   ,@CreatedDate,@GLastUpdatedBy,@LastUpdatedDate)";

			// Guid.Empty means "not set" and is written as NULL. For example, a model whose
			// GCreatedBy was never assigned stores NULL, and reading it back through
			// ConvertDataRowToObject gives Guid.Empty again.
			if (PeymanContractTavafogh.GPeymanContractID == default(Guid)) 
                cmd.Parameters.AddWithValue("@GPeymanContractID",  DBNull.Value); 
            else
                cmd.Parameters.AddWithValue("@GPeymanContractID", PeymanContractTavafogh.GPeymanContractID);
            // Null strings are written as empty strings, not NULL, so a null TavafoghDesc comes
            // back as an empty string after a round trip.
            if (PeymanContractTavafogh.TavafoghDesc == null) 
                cmd.Parameters.AddWithValue("@TavafoghDesc", "");
            else
                cmd.Parameters.AddWithValue("@TavafoghDesc", PeymanContractTavafogh.TavafoghDesc);
            if (PeymanContractTavafogh.TavafoghPerson == null) 
                cmd.Parameters.AddWithValue("@TavafoghPerson", "");
            else
                cmd.Parameters.AddWithValue("@TavafoghPerson", PeymanContractTavafogh.TavafoghPerson);
            // Dates are sent as the text held in the model; any conversion to the column's type is
            // left to the server.
            if (PeymanContractTavafogh.TavafoghDate == null) 
                cmd.Parameters.AddWithValue("@TavafoghDate", "");
            else
                cmd.Parameters.AddWithValue("@TavafoghDate", PeymanContractTavafogh.TavafoghDate);
            if (PeymanContractTavafogh.GCreatedBy == default(Guid)) 
                cmd.Parameters.AddWithValue("@GCreatedBy",  DBNull.Value); 
            else
                cmd.Parameters.AddWithValue("@GCreatedBy", PeymanContractTavafogh.GCreatedBy);
            if (PeymanContractTavafogh.CreatedDate == null) 
                cmd.Parameters.AddWithValue("@CreatedDate", "");
            else
                cmd.Parameters.AddWithValue("@CreatedDate", PeymanContractTavafogh.CreatedDate);
            if (PeymanContractTavafogh.GLastUpdatedBy == default(Guid)) 
                cmd.Parameters.AddWithValue("@GLastUpdatedBy",  DBNull.Value); 
            else
                cmd.Parameters.AddWithValue("@GLastUpdatedBy", PeymanContractTavafogh.GLastUpdatedBy);
            if (PeymanContractTavafogh.LastUpdatedDate == null) 
                cmd.Parameters.AddWithValue("@LastUpdatedDate", "");
            else
                cmd.Parameters.AddWithValue("@LastUpdatedDate", PeymanContractTavafogh.LastUpdatedDate);
            

            // The close call below runs even if ExecuteNonQuery throws.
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
        /// Returns the agreement with the given key, or null when no row matches. Only the first
        /// row the reader yields is converted.
        /// </summary>
        public static PeymanContractTavafoghModel Select( Guid gPeymanContractTavafoghID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = @"Select * From PeymanContractTavafogh Where GPeymanContractTavafoghID = @GPeymanContractTavafoghID";

            cmd.Parameters.AddWithValue("@GPeymanContractTavafoghID", gPeymanContractTavafoghID);

            // Declared before the try so the finally can test it: if ExecuteReader throws, reader
            // is still null, Close is skipped, and the connection cleanup still runs.
            IDataReader reader = null;
            PeymanContractTavafoghModel item = null;
            try
            {
                reader = cmd.ExecuteReader();
                if (reader.Read())
                    item = ConvertDataRowToObject(reader);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                // The reader is closed first so its open result set is released before
                // CloseConnection handles the connection.
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return item;
        }

        /// <summary>
        /// Returns all agreements for one contract, in whatever order the server gives, since the
        /// query has no ORDER BY. With no matches the list is empty, not null. The Guid is passed
        /// without Insert's empty-to-NULL mapping, so rows whose contract column is NULL are never
        /// returned.
        /// </summary>
        public static List<PeymanContractTavafoghModel> SelectAll( Guid GPeymanContractID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = @"Select * From PeymanContractTavafogh Where GPeymanContractID = @GPeymanContractID";

            cmd.Parameters.AddWithValue("@GPeymanContractID", GPeymanContractID);

            IDataReader reader = null;
            List<PeymanContractTavafoghModel> items = new List<PeymanContractTavafoghModel>();
            try
            {
                reader = cmd.ExecuteReader();
                while (reader.Read())
                    items.Add(ConvertDataRowToObject(reader));
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return items;
        }

        /// <summary>
        /// Overwrites the description, date, person and last-updated fields of the row with the
        /// model's key. The contract link, GCreatedBy and CreatedDate stay as inserted.
        /// </summary>
        public static void Update( PeymanContractTavafoghModel PeymanContractTavafogh, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = @"UPDATE [dbo].[PeymanContractTavafogh]
								   SET [TavafoghDesc] = @TavafoghDesc
									  ,[TavafoghDate] = @TavafoghDate
									  ,[TavafoghPerson] = @TavafoghPerson
									  ,[GLastUpdatedBy] = @GLastUpdatedBy
									  ,[LastUpdatedDate] = @LastUpdatedDate 
									Where GPeymanContractTavafoghID = @GPeymanContractTavafoghID ";

			// An empty key becomes NULL. Under SQL Server's default null comparison, "= NULL"
			// matches no row, so the update changes nothing and raises no error.
			if (PeymanContractTavafogh.GPeymanContractTavafoghID == default(Guid)) 
                cmd.Parameters.AddWithValue("@GPeymanContractTavafoghID",  DBNull.Value); 
            else
                cmd.Parameters.AddWithValue("@GPeymanContractTavafoghID", PeymanContractTavafogh.GPeymanContractTavafoghID);
            if (PeymanContractTavafogh.TavafoghDesc == null) 
                cmd.Parameters.AddWithValue("@TavafoghDesc", "");
            else
                cmd.Parameters.AddWithValue("@TavafoghDesc", PeymanContractTavafogh.TavafoghDesc);
            if (PeymanContractTavafogh.TavafoghPerson == null) 
                cmd.Parameters.AddWithValue("@TavafoghPerson", "");
            else
                cmd.Parameters.AddWithValue("@TavafoghPerson", PeymanContractTavafogh.TavafoghPerson);
            if (PeymanContractTavafogh.TavafoghDate == null) 
                cmd.Parameters.AddWithValue("@TavafoghDate", "");
            else
                cmd.Parameters.AddWithValue("@TavafoghDate", PeymanContractTavafogh.TavafoghDate);
            if (PeymanContractTavafogh.GLastUpdatedBy == default(Guid)) 
                cmd.Parameters.AddWithValue("@GLastUpdatedBy",  DBNull.Value); 
            else
                cmd.Parameters.AddWithValue("@GLastUpdatedBy", PeymanContractTavafogh.GLastUpdatedBy);
            if (PeymanContractTavafogh.LastUpdatedDate == null) 
                cmd.Parameters.AddWithValue("@LastUpdatedDate", "");
            else
                cmd.Parameters.AddWithValue("@LastUpdatedDate", PeymanContractTavafogh.LastUpdatedDate);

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
        /// Deletes the row with the given key. A key with no row deletes nothing and does not
        /// throw, because the affected-row count from ExecuteNonQuery is discarded.
        /// </summary>
        public static void Delete( Guid gPeymanContractTavafoghID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = @"Delete From PeymanContractTavafogh Where GPeymanContractTavafoghID = @GPeymanContractTavafoghID ";

            cmd.Parameters.AddWithValue("@GPeymanContractTavafoghID", gPeymanContractTavafoghID);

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
