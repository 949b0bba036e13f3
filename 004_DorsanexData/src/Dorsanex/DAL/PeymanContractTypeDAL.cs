/*
 * Reads and writes PeymanContractType rows, the contract types that PeymanContract rows refer to
 * through GContractTypeID. Select and SelectAll turn reader rows into PeymanContractTypeModel
 * objects through ConvertDataRowToObject. Insert and Update map the model to parameters, sending
 * an empty Guid as NULL and a null string as an empty string. Insert returns the key the server
 * generates. Delete removes a type only while no contract uses it, and CanDelete lets a caller ask
 * that question beforehand. Each method builds its command through DorsanexConnectionManager and
 * releases it through CloseConnection in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.Model;
using Dorsanex.Data;

namespace DORSANEX.DAL
{
	public sealed class PeymanContractTypeDAL
	{
		#region transform data tabel to object
		/// <summary>
		/// The reader must already be positioned on a row. Guid columns are parsed from text and
		/// stay Guid.Empty on NULL. The title and date columns go through ToString, so a NULL
		/// becomes an empty string.
		/// </summary>
		private static PeymanContractTypeModel ConvertDataRowToObject(IDataReader iDataReader)
		{
			PeymanContractTypeModel item = new PeymanContractTypeModel();
			if (iDataReader["GPeymanContractTypeID"] != DBNull.Value)
				item.GPeymanContractTypeID = new Guid(iDataReader["GPeymanContractTypeID"].ToString());
			item.PeymanContractTypeTitle = iDataReader["PeymanContractTypeTitle"].ToString();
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
        /// Inserts a type and returns its new key. The batch creates the key with NEWID() in a
        /// local variable, uses it in the INSERT, then selects it. ExecuteScalar reads that value
        /// from the first column of the first row, and the value is converted to a string and
        /// parsed back into a Guid. Any GPeymanContractTypeID already on the model is ignored.
        /// </summary>
        public static Guid Insert( PeymanContractTypeModel PeymanContractType, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = @"DECLARE @GPeymanContractTypeID uniqueidentifier
									SET @GPeymanContractTypeID = NEWID()

								INSERT INTO [dbo].[PeymanContractType]
										   ([GPeymanContractTypeID]
										   ,[PeymanContractTypeTitle]
										   ,[GCreatedBy]
										   ,[CreatedDate]
										   ,[GLastUpdatedBy]
										   ,[LastUpdatedDate])
								VALUES (
									@GPeymanContractTypeID,@PeymanContractTypeTitle,
									@GCreatedBy,@CreatedDate,@GLastUpdatedBy,@LastUpdatedDate
								)

								SELECT @GPeymanContractTypeID AS GPeymanContractTypeID";
			if (PeymanContractType.PeymanContractTypeTitle == null) 
                cmd.Parameters.AddWithValue("@PeymanContractTypeTitle", "");
            else
                cmd.Parameters.AddWithValue("@PeymanContractTypeTitle", PeymanContractType.PeymanContractTypeTitle);
            if (PeymanContractType.GCreatedBy == default(Guid)) 
                cmd.Parameters.AddWithValue("@GCreatedBy",  DBNull.Value); 
            else
                cmd.Parameters.AddWithValue("@GCreatedBy", PeymanContractType.GCreatedBy);
            if (PeymanContractType.CreatedDate == null) 
                cmd.Parameters.AddWithValue("@CreatedDate", "");
            else
                cmd.Parameters.AddWithValue("@CreatedDate", PeymanContractType.CreatedDate);
            if (PeymanContractType.GLastUpdatedBy == default(Guid)) 
                cmd.Parameters.AddWithValue("@GLastUpdatedBy",  DBNull.Value); 
            else
                cmd.Parameters.AddWithValue("@GLastUpdatedBy", PeymanContractType.GLastUpdatedBy);
            if (PeymanContractType.LastUpdatedDate == null) 
                cmd.Parameters.AddWithValue("@LastUpdatedDate", "");
            else
                cmd.Parameters.AddWithValue("@LastUpdatedDate", PeymanContractType.LastUpdatedDate);
            
            // Assigned inside the try. The finally does not return, so id is only read after
            // ExecuteScalar has succeeded.
            Guid id;
            try
            {
                id = new Guid(Convert.ToString(cmd.ExecuteScalar()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return id;
        }

        /// <summary>
        /// Returns the type with the given key, or null when none matches. Only the first row is
        /// converted.
        /// </summary>
        public static PeymanContractTypeModel Select( Guid gPeymanContractTypeID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = @"SELECT  dbo.PeymanContractType.* FROM dbo.PeymanContractType Where GPeymanContractTypeID = @GPeymanContractTypeID";

            cmd.Parameters.AddWithValue("@GPeymanContractTypeID", gPeymanContractTypeID);

            IDataReader reader = cmd.ExecuteReader();
            PeymanContractTypeModel item = null;
            try
            {
                if (reader.Read())
                    item = ConvertDataRowToObject(reader);
            }
            finally
            {
                reader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return item;
        }

        /// <summary>
        /// Returns every type in the table, in no guaranteed order since the query has no ORDER BY.
        /// An empty table gives an empty list.
        /// </summary>
        public static List<PeymanContractTypeModel> SelectAll( SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = @"SELECT  dbo.PeymanContractType.* FROM dbo.PeymanContractType ";

            IDataReader reader = cmd.ExecuteReader();
            List<PeymanContractTypeModel> items = new List<PeymanContractTypeModel>();
            try
            {
                while (reader.Read())
                    items.Add(ConvertDataRowToObject(reader));
            }
            finally
            {
                reader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return items;
        }

        /// <summary>
        /// Changes only the title and last-updated fields of the row with the model's key. The
        /// GCreatedBy and CreatedDate columns in the table stay as inserted, whatever the model
        /// holds.
        /// </summary>
        public static void Update( PeymanContractTypeModel PeymanContractType, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = @"UPDATE
									[PeymanContractType]
								SET
									[PeymanContractTypeTitle] = @PeymanContractTypeTitle,
									[GLastUpdatedBy] = @GLastUpdatedBy,
									[LastUpdatedDate] = @LastUpdatedDate
								WHERE
									[GPeymanContractTypeID] = @GPeymanContractTypeID ";
			// An empty key becomes NULL, which matches no row under SQL Server's default null
			// comparison, so nothing is updated.
			if (PeymanContractType.GPeymanContractTypeID == default(Guid)) 
                cmd.Parameters.AddWithValue("@GPeymanContractTypeID",  DBNull.Value); 
            else
                cmd.Parameters.AddWithValue("@GPeymanContractTypeID", PeymanContractType.GPeymanContractTypeID);
            if (PeymanContractType.PeymanContractTypeTitle == null) 
                cmd.Parameters.AddWithValue("@PeymanContractTypeTitle", "");
            else
                cmd.Parameters.AddWithValue("@PeymanContractTypeTitle", PeymanContractType.PeymanContractTypeTitle);
            if (PeymanContractType.GCreatedBy == default(Guid)) 
                cmd.Parameters.AddWithValue("@GCreatedBy",  DBNull.Value); 
            else
                cmd.Parameters.AddWithValue("@GCreatedBy", PeymanContractType.GCreatedBy);
            if (PeymanContractType.CreatedDate == null) 
                cmd.Parameters.AddWithValue("@CreatedDate", "");
            else
                cmd.Parameters.AddWithValue("@CreatedDate", PeymanContractType.CreatedDate);
            if (PeymanContractType.GLastUpdatedBy == default(Guid)) 
                cmd.Parameters.AddWithValue("@GLastUpdatedBy",  DBNull.Value); 
            else
                cmd.Parameters.AddWithValue("@GLastUpdatedBy", PeymanContractType.GLastUpdatedBy);
            if (PeymanContractType.LastUpdatedDate == null) 
                cmd.Parameters.AddWithValue("@LastUpdatedDate", "");
            else
                cmd.Parameters.AddWithValue("@LastUpdatedDate", PeymanContractType.LastUpdatedDate);
            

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
        /// Deletes the type only when no PeymanContract row has it as GContractTypeID. Otherwise
        /// the batch skips the DELETE and the call returns normally, so this method does not tell
        /// the caller whether anything was removed. CanDelete answers that question beforehand.
        /// </summary>
        public static void Delete( Guid gPeymanContractTypeID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = @"if Not Exists (Select Top 1 * From PeymanContract Where GContractTypeID = @GPeymanContractTypeID)
									DELETE FROM [PeymanContractType] WHERE [GPeymanContractTypeID] = @GPeymanContractTypeID";

			cmd.Parameters.AddWithValue("@GPeymanContractTypeID", gPeymanContractTypeID);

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
        /// Reports whether any contract still uses the type. Select Top 1 1 yields the integer 1
        /// when at least one PeymanContract row refers to the type; its ToString is "1", so the
        /// result becomes false. With no such row ExecuteScalar returns null and the result stays
        /// true. This check and a later Delete are separate commands, so they agree only if no
        /// contract is added in between.
        /// </summary>
        public static bool CanDelete(Guid gPeymanContractTypeID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            bool result = true;
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "Select Top 1 1 From PeymanContract Where GContractTypeID = @GContractTypeID";
            cmd.Parameters.AddWithValue("@GContractTypeID", gPeymanContractTypeID);
            object scalar;
            try
            {
                scalar = cmd.ExecuteScalar();
                if (scalar != null && scalar.ToString() == "1")
                    result = false;
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return result;
        }

	}
}
