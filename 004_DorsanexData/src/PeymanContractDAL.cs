/*
 * Moves PeymanContractModel objects to and from the database. Writes go to the PeymanContract
 * table, and reads come from View_PeymanContract, which must also supply the SubDetail, Karfarma
 * and PeymanContractStatusTitle columns that ConvertDataRowToObject reads. Insert and Update turn
 * the model into named parameters with the same per-field checks, and ConvertDataRowToObject
 * reverses them by skipping NULL Guid and price columns. Each public method gets its command from
 * DorsanexConnectionManager.ConfigureCommand and returns the connection and transaction to
 * CloseConnection in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.Model;

namespace Dorsanex.Data
{
    public sealed class PeymanContractDAL
    {
        /// <summary>
        /// Builds a model from the reader's current row, so Read must have returned true. Columns
        /// are fetched by name, and SqlDataReader throws for a missing one. SubDetailCode,
        /// SubDetailName, KarfarmaCode, KarfarmaName and PeymanContractStatusTitle are fetched only
        /// when their Guid column is non-NULL, so the view may omit their values otherwise.
        /// </summary>
        static PeymanContractModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            PeymanContractModel PeymanContractModel = new PeymanContractModel();

            // A NULL key leaves GPeymanContractID at its default instead of throwing in the Guid
            // constructor.
            if (iDataReader["GPeymanContractID"] != DBNull.Value)
                PeymanContractModel.GPeymanContractID = new Guid(iDataReader["GPeymanContractID"].ToString());
            // Text columns are converted with ToString and no DBNull check; DBNull.ToString gives
            // an empty string, so NULL text arrives as an empty string, never null.
            PeymanContractModel.PeymanContractNo = iDataReader["PeymanContractNo"].ToString();
            PeymanContractModel.AtfNo = iDataReader["AtfNo"].ToString();
            PeymanContractModel.PeymanContractSubject = iDataReader["PeymanContractSubject"].ToString();
            PeymanContractModel.PeymanContractDesc = iDataReader["PeymanContractDesc"].ToString();
            // The code and name are read only together with a non-NULL GSubDetailID; otherwise all
            // three fields keep the model's defaults.
            if (iDataReader["GSubDetailID"] != DBNull.Value)
            {
                PeymanContractModel.GSubDetailID = new Guid(iDataReader["GSubDetailID"].ToString());
                PeymanContractModel.SubDetailCode = iDataReader["SubDetailCode"].ToString();
                PeymanContractModel.SubDetailName = iDataReader["SubDetailName"].ToString();
            }
            // Same rule as the SubDetail group: KarfarmaCode and KarfarmaName are read only when
            // GKarfarmaID is non-NULL.
            if (iDataReader["GKarfarmaID"] != DBNull.Value)
            {
                PeymanContractModel.GKarfarmaID = new Guid(iDataReader["GKarfarmaID"].ToString());
                PeymanContractModel.KarfarmaCode = iDataReader["KarfarmaCode"].ToString();
                PeymanContractModel.KarfarmaName = iDataReader["KarfarmaName"].ToString();
            }
            // StartDate and EndDate stay strings: the column value's ToString is stored, and no
            // date parsing is done.
            PeymanContractModel.StartDate = iDataReader["StartDate"].ToString();
            PeymanContractModel.EndDate = iDataReader["EndDate"].ToString();
            // The value makes a round trip through text in the current culture, for example
            // 1250.75 becomes the string form of 1250.75 and parses back to 1250.75m. A NULL price
            // leaves the model's default.
            if (iDataReader["ContractPrice"] != DBNull.Value)
                PeymanContractModel.ContractPrice = decimal.Parse(iDataReader["ContractPrice"].ToString());
            if (iDataReader["GContractTypeID"] != DBNull.Value)
                PeymanContractModel.GContractTypeID = new Guid(iDataReader["GContractTypeID"].ToString());
            PeymanContractModel.MonaghesehNo = iDataReader["MonaghesehNo"].ToString();

            if (iDataReader["GCreatedBy"] != DBNull.Value)
                PeymanContractModel.GCreatedBy = new Guid(iDataReader["GCreatedBy"].ToString());
            PeymanContractModel.CreatedDate = iDataReader["CreatedDate"].ToString();
            if (iDataReader["GLastUpdatedBy"] != DBNull.Value)
                PeymanContractModel.GLastUpdatedBy = new Guid(iDataReader["GLastUpdatedBy"].ToString());
            PeymanContractModel.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();
            
            if (iDataReader["GContractStatusCodeID"] != DBNull.Value)
            {
                PeymanContractModel.GContractStatusCodeID = new Guid(iDataReader["GContractStatusCodeID"].ToString());
                // The view's column is named PeymanContractStatusTitle, but it is stored in the
                // model's ContractStatusTitle.
                PeymanContractModel.ContractStatusTitle = iDataReader["PeymanContractStatusTitle"].ToString();
            }
            
            return PeymanContractModel;
        }

        /// <summary>
        /// Returns the key the database generated; any GPeymanContractID already set on the model
        /// is not sent, since the batch declares its own.
        /// </summary>
        public static Guid Insert(PeymanContractModel PeymanContract, SqlConnection sqlcon = null,
                        SqlTransaction sqlTran = null, string DatabaseName = "")
        {             
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // One batch creates the key with NEWID(), inserts the row and selects the key, so a
            // single ExecuteScalar both writes and returns the id.
            command.CommandText =
                @"DECLARE @GPeymanContractID uniqueidentifier
								SET @GPeymanContractID = NEWID()

								INSERT INTO [PeymanContract] (
									[GPeymanContractID],PeymanContractNo, AtfNo, [PeymanContractSubject],[PeymanContractDesc],
									[GSubDetailID],[GKarfarmaID],[StartDate],[EndDate],
									[ContractPrice],[GContractTypeID],[MonaghesehNo],[GCreatedBy],[CreatedDate], 
									[GContractStatusCodeID],[GLastUpdatedBy],[LastUpdatedDate]
								) VALUES (
									@GPeymanContractID, @PeymanContractNo, @AtfNo, @PeymanContractSubject,@PeymanContractDesc,
									@GSubDetailID,@GKarfarmaID,@StartDate,@EndDate,
									@ContractPrice,@GContractTypeID,@MonaghesehNo,@GCreatedBy,@CreatedDate, 
									@GContractStatusCodeID, @GLastUpdatedBy,@LastUpdatedDate
								)

								SELECT @GPeymanContractID AS GPeymanContractID";

            // Each string is checked because AddWithValue with a C# null leaves the parameter
            // without a value and the query fails. A missing string is therefore sent as an empty
            // string, not SQL NULL.
            if (PeymanContract.PeymanContractNo == null) command.Parameters.AddWithValue("@PeymanContractNo", "");
            else command.Parameters.AddWithValue("@PeymanContractNo", PeymanContract.PeymanContractNo);

            if (PeymanContract.AtfNo == null) command.Parameters.AddWithValue("@AtfNo", "");
            else command.Parameters.AddWithValue("@AtfNo", PeymanContract.AtfNo);

            if (PeymanContract.PeymanContractSubject == null) command.Parameters.AddWithValue("@PeymanContractSubject", "");
            else command.Parameters.AddWithValue("@PeymanContractSubject", PeymanContract.PeymanContractSubject);
            
            if (PeymanContract.PeymanContractDesc == null) command.Parameters.AddWithValue("@PeymanContractDesc", "");
            else command.Parameters.AddWithValue("@PeymanContractDesc", PeymanContract.PeymanContractDesc);
                        
            // An unset Guid field is sent as DBNull.Value, so the column gets NULL. This mirrors
            // the DBNull checks in ConvertDataRowToObject.
            if (PeymanContract.GSubDetailID == default(Guid))
                command.Parameters.AddWithValue("@GSubDetailID", DBNull.Value);
            else command.Parameters.AddWithValue("@GSubDetailID", PeymanContract.GSubDetailID);

            if (PeymanContract.GKarfarmaID == default(Guid))
                command.Parameters.AddWithValue("@GKarfarmaID", DBNull.Value);
            else command.Parameters.AddWithValue("@GKarfarmaID", PeymanContract.GKarfarmaID);

            if (PeymanContract.StartDate == null) command.Parameters.AddWithValue("@StartDate", "");
            else command.Parameters.AddWithValue("@StartDate", PeymanContract.StartDate);

            if (PeymanContract.EndDate == null) command.Parameters.AddWithValue("@EndDate", "");
            else command.Parameters.AddWithValue("@EndDate", PeymanContract.EndDate);

            // ContractPrice is passed as is, with no null or range check.
            command.Parameters.AddWithValue("@ContractPrice", PeymanContract.ContractPrice);

            if (PeymanContract.GContractTypeID == default(Guid))
                command.Parameters.AddWithValue("@GContractTypeID", DBNull.Value);
            else command.Parameters.AddWithValue("@GContractTypeID", PeymanContract.GContractTypeID);

            // Parameters bind by name, so adding @GContractStatusCodeID here, out of the column
            // order in the SQL, does not matter.
            if (PeymanContract.GContractStatusCodeID == default(Guid))
                command.Parameters.AddWithValue("@GContractStatusCodeID", DBNull.Value);
            else command.Parameters.AddWithValue("@GContractStatusCodeID", PeymanContract.GContractStatusCodeID);

            if (PeymanContract.MonaghesehNo == null) command.Parameters.AddWithValue("@MonaghesehNo", "");
            else command.Parameters.AddWithValue("@MonaghesehNo", PeymanContract.MonaghesehNo);

            if (PeymanContract.GCreatedBy == default(Guid))
                command.Parameters.AddWithValue("@GCreatedBy", DBNull.Value);
            else command.Parameters.AddWithValue("@GCreatedBy", PeymanContract.GCreatedBy);

            if (PeymanContract.CreatedDate == null) command.Parameters.AddWithValue("@CreatedDate", "");
            else command.Parameters.AddWithValue("@CreatedDate", PeymanContract.CreatedDate);

            if (PeymanContract.GLastUpdatedBy == default(Guid))
                command.Parameters.AddWithValue("@GLastUpdatedBy", DBNull.Value);
            else command.Parameters.AddWithValue("@GLastUpdatedBy", PeymanContract.GLastUpdatedBy);

            if (PeymanContract.LastUpdatedDate == null) command.Parameters.AddWithValue("@LastUpdatedDate", "");
            else command.Parameters.AddWithValue("@LastUpdatedDate", PeymanContract.LastUpdatedDate);


            Guid GPeymanContractId;
            try
            {
                // Convert.ToString turns a null scalar into an empty string, which the Guid
                // constructor rejects with a FormatException. After a successful insert, the
                // batch's final SELECT supplies the new id.
                GPeymanContractId = new Guid(Convert.ToString(command.ExecuteScalar()));
            }
            finally
            {
                // Runs in finally so the connection is handed back even when the insert or the
                // Guid parse throws.
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }

            return GPeymanContractId;
        }

        /// <summary>
        /// Reads one contract from View_PeymanContract by key and returns null when no row matches.
        /// </summary>
        public static PeymanContractModel Select(Guid gPeymanContractID, SqlConnection sqlcon = null,
                              SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            command.CommandText = @"SELECT  * FROM View_PeymanContract Where GPeymanContractID = @GPeymanContractID";
            command.Parameters.AddWithValue("@GPeymanContractID", gPeymanContractID);

            IDataReader iDataReader = null;
            // Stays null on a miss. This differs from the CRMMoshkel Select methods, which return
            // an empty model.
            PeymanContractModel PeymanContractModel = null;
            try
            {
                iDataReader = command.ExecuteReader();
                if (iDataReader.Read())
                    PeymanContractModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                // The reader must be closed before the connection is handed back, since an open
                // reader keeps the connection busy; the null check covers an ExecuteReader that
                // threw.
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }

            return PeymanContractModel;
        }

        public static List<PeymanContractModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
                              string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // There is no WHERE or ORDER BY, so every view row comes back in whatever order the
            // server picks.
            command.CommandText = @"SELECT  * FROM View_PeymanContract";

            IDataReader iDataReader = null;
            List<PeymanContractModel> colPeymanContractModel = new List<PeymanContractModel>();
            try
            {
                iDataReader = command.ExecuteReader();
                // Each row is mapped into its own model; an empty view gives an empty list.
                while (iDataReader.Read())
                    colPeymanContractModel.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }

            return colPeymanContractModel;
        }

        /// <summary>
        /// Overwrites the listed columns of the row whose key matches. PeymanContractNo and
        /// GContractStatusCodeID are not in the SET list, so those columns keep their current
        /// values.
        /// </summary>
        public static void Update(PeymanContractModel PeymanContract, SqlConnection sqlcon = null,
                SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            command.CommandText =
                @"UPDATE
									[PeymanContract]
								SET
									[AtfNo] = @AtfNo,
									[PeymanContractSubject] = @PeymanContractSubject,
									[PeymanContractDesc] = @PeymanContractDesc,
									[GSubDetailID] = @GSubDetailID,
									[GKarfarmaID] = @GKarfarmaID,
									[StartDate] = @StartDate,
									[EndDate] = @EndDate,
									[ContractPrice] = @ContractPrice,
									[GContractTypeID] = @GContractTypeID,
									[MonaghesehNo] = @MonaghesehNo,
									[GCreatedBy] = @GCreatedBy,
									[CreatedDate] = @CreatedDate,
									[GLastUpdatedBy] = @GLastUpdatedBy,
									[LastUpdatedDate] = @LastUpdatedDate
								WHERE
									[GPeymanContractID] = @GPeymanContractID ";

            // An unset key is sent as NULL. Under the default ANSI_NULLS setting, a comparison
            // with NULL matches no row, so nothing is updated and no error is raised.
            if (PeymanContract.GPeymanContractID == default(Guid))
                command.Parameters.AddWithValue("@GPeymanContractID", DBNull.Value);
            else command.Parameters.AddWithValue("@GPeymanContractID", PeymanContract.GPeymanContractID);

            
            // Uses the same null-to-empty-string rule as Insert. A text column that was NULL when
            // read comes back from Select as an empty string, so updating that model writes an
            // empty string where NULL was.
            if (PeymanContract.AtfNo == null) command.Parameters.AddWithValue("@AtfNo", "");
            else command.Parameters.AddWithValue("@AtfNo", PeymanContract.AtfNo);

            if (PeymanContract.PeymanContractSubject == null) command.Parameters.AddWithValue("@PeymanContractSubject", "");
            else command.Parameters.AddWithValue("@PeymanContractSubject", PeymanContract.PeymanContractSubject);
            
            if (PeymanContract.PeymanContractDesc == null) command.Parameters.AddWithValue("@PeymanContractDesc", "");
            else command.Parameters.AddWithValue("@PeymanContractDesc", PeymanContract.PeymanContractDesc);


            if (PeymanContract.GSubDetailID == default(Guid))
                command.Parameters.AddWithValue("@GSubDetailID", DBNull.Value);
            else command.Parameters.AddWithValue("@GSubDetailID", PeymanContract.GSubDetailID);

            if (PeymanContract.GKarfarmaID == default(Guid))
                command.Parameters.AddWithValue("@GKarfarmaID", DBNull.Value);
            else command.Parameters.AddWithValue("@GKarfarmaID", PeymanContract.GKarfarmaID);

            if (PeymanContract.StartDate == null) command.Parameters.AddWithValue("@StartDate", "");
            else command.Parameters.AddWithValue("@StartDate", PeymanContract.StartDate);

            if (PeymanContract.EndDate == null) command.Parameters.AddWithValue("@EndDate", "");
            else command.Parameters.AddWithValue("@EndDate", PeymanContract.EndDate);

            // Sent unchecked, so a model whose price was never set overwrites the stored price
            // with the model's default.
            command.Parameters.AddWithValue("@ContractPrice", PeymanContract.ContractPrice);

            if (PeymanContract.GContractTypeID == default(Guid))
                command.Parameters.AddWithValue("@GContractTypeID", DBNull.Value);
            else command.Parameters.AddWithValue("@GContractTypeID", PeymanContract.GContractTypeID);

            if (PeymanContract.MonaghesehNo == null) command.Parameters.AddWithValue("@MonaghesehNo", "");
            else command.Parameters.AddWithValue("@MonaghesehNo", PeymanContract.MonaghesehNo);

            // GCreatedBy and CreatedDate are overwritten as well. The model must still carry the
            // values loaded by Select, or the row gets NULL and an empty string in their place.
            if (PeymanContract.GCreatedBy == default(Guid))
                command.Parameters.AddWithValue("@GCreatedBy", DBNull.Value);
            else command.Parameters.AddWithValue("@GCreatedBy", PeymanContract.GCreatedBy);

            if (PeymanContract.CreatedDate == null) command.Parameters.AddWithValue("@CreatedDate", "");
            else command.Parameters.AddWithValue("@CreatedDate", PeymanContract.CreatedDate);

            if (PeymanContract.GLastUpdatedBy == default(Guid))
                command.Parameters.AddWithValue("@GLastUpdatedBy", DBNull.Value);
            else command.Parameters.AddWithValue("@GLastUpdatedBy", PeymanContract.GLastUpdatedBy);

            if (PeymanContract.LastUpdatedDate == null) command.Parameters.AddWithValue("@LastUpdatedDate", "");
            else command.Parameters.AddWithValue("@LastUpdatedDate", PeymanContract.LastUpdatedDate);

            try
            {
                // The affected-row count is discarded, so a key with no row is not reported.
                command.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
        }
        
        /// <summary>
        /// Deletes by key from the PeymanContract table itself, not the view; a key with no row
        /// deletes nothing and raises no error.
        /// </summary>
        public static void Delete(Guid gPeymanContractID, SqlConnection sqlcon = null,
                SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            command.CommandText = @"DELETE FROM [PeymanContract] WHERE [GPeymanContractID] = @GPeymanContractID";

            command.Parameters.AddWithValue("@GPeymanContractID", gPeymanContractID);
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
        }
    }
}
