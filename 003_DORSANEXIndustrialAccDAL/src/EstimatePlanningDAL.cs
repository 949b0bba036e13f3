/*
 * Maps estimate-planning records between EstimatePlanningModel and the database, mostly through
 * stored procedures plus one inline query. Each public method gets a command from
 * DorsanexConnectionManager.ConfigureCommand using the optional connection, transaction and
 * database name. It then fills the parameters, executes the command, and passes the command's
 * connection and the transaction to CloseConnection. Every read method sends each row through
 * ConvertDataRowToObject, so all select procedures must return the same column set. The three
 * Create methods run follow-up procedures for an existing planning record, identified by the Guid
 * that Insert returns or Select reads, and each returns the integer its procedure yields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccModel;


namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Holds no fields, so calls share nothing except the connection and transaction the caller
    /// passes in.
    /// </summary>
    public sealed class EstimatePlanningDAL
    {
        
        #region Internal
        
        #region DAL Access Tools
        /// <summary>
        /// The private constructor blocks instantiation, so all access goes through the static
        /// methods.
        /// </summary>
        private EstimatePlanningDAL() { }
        
        #region Convert Data Row To Object
        /// <summary>
        /// Builds one model from the reader's current row, so the caller must already have called
        /// Read and got true. Every column named here must exist in the result set, even columns
        /// that are never NULL, or the name indexer throws.
        /// </summary>
        static EstimatePlanningModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            EstimatePlanningModel estimateplanningModel = new EstimatePlanningModel();
 
                // Key and numeric columns are parsed from their string form and skipped when NULL.
                // A skipped column leaves the model's default value, either the default Guid or 0.
                if (iDataReader["GEstimatePlanningID"] != DBNull.Value)
                    estimateplanningModel.GEstimatePlanningID = new Guid(iDataReader["GEstimatePlanningID"].ToString());
 
                if (iDataReader["EstimatePlanningID"] != DBNull.Value)
                    estimateplanningModel.EstimatePlanningID = Int32.Parse(iDataReader["EstimatePlanningID"].ToString());
 
                if (iDataReader["EpStatusCode"] != DBNull.Value)
                    estimateplanningModel.EpStatusCode = Int32.Parse(iDataReader["EpStatusCode"].ToString());

                // Text columns get no null check: DBNull.ToString() returns an empty string, so a
                // NULL number or description arrives as "" rather than null.
                estimateplanningModel.EstimatePlanningNo = iDataReader["EstimatePlanningNo"].ToString();
                // The date is kept as the text that the column value's ToString produces. If the
                // column holds a date type, that text follows the current culture's format.
                estimateplanningModel.EstimatePlanningDate = iDataReader["EstimatePlanningDate"].ToString();
                estimateplanningModel.ProductionOrderPriorityNo = iDataReader["ProductionOrderPriorityNo"].ToString();
 
                if (iDataReader["GProductionOrderPriorityID"] != DBNull.Value)
                    estimateplanningModel.GProductionOrderPriorityID = new Guid(iDataReader["GProductionOrderPriorityID"].ToString());

                estimateplanningModel.EstimatePlanningDesc = iDataReader["EstimatePlanningDesc"].ToString();

                if (iDataReader["GSaleRequestID"] != DBNull.Value)
                    estimateplanningModel.GSaleRequestID = new Guid(iDataReader["GSaleRequestID"].ToString());
                // The sale-request number, customer name and the code/name pairs below are display
                // values supplied by the select procedures. Insert and Update never send them
                // back.
                estimateplanningModel.SaleRequestNo = iDataReader["SaleRequestNo"].ToString();
                estimateplanningModel.SaleReqCustName = iDataReader["SaleReqCustName"].ToString();

                if (iDataReader["CenterProjectId1"] != DBNull.Value)
                    estimateplanningModel.CenterProjectId1 = new Guid(iDataReader["CenterProjectId1"].ToString());
                estimateplanningModel.VcpCode1 = iDataReader["VcpCode1"].ToString();
                estimateplanningModel.VcpName1 = iDataReader["VcpName1"].ToString();

                if (iDataReader["CenterProjectId2"] != DBNull.Value)
                    estimateplanningModel.CenterProjectId2 = new Guid(iDataReader["CenterProjectId2"].ToString());
                estimateplanningModel.VcpCode2 = iDataReader["VcpCode2"].ToString();
                estimateplanningModel.VcpName2 = iDataReader["VcpName2"].ToString();

                if (iDataReader["MasrafUnitId"] != DBNull.Value)
                    estimateplanningModel.MasrafUnitId = new Guid(iDataReader["MasrafUnitId"].ToString());
                estimateplanningModel.MasrafUnitCode = iDataReader["MasrafUnitCode"].ToString();
                estimateplanningModel.MasrafUnitName = iDataReader["MasrafUnitName"].ToString();
            
            return estimateplanningModel;
        }
        #endregion
        
        #endregion DAL Access Tools
        #endregion  Internal
        
        #region Builtin
        /// <summary>
        /// Inserts a record through usp_IndEstimatePlanningInsert and returns the new key, read
        /// from the first column of the first row the procedure yields. Neither EstimatePlanningID
        /// nor GEstimatePlanningID is sent, so the procedure must produce both.
        /// </summary>
        public static Guid Insert(EstimatePlanningModel EstimatePlanning, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
			SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
			 command.CommandText = "usp_IndEstimatePlanningInsert";
			command.CommandType = CommandType.StoredProcedure;
			command.Parameters.AddWithValue("@EstimatePlanningNo", EstimatePlanning.EstimatePlanningNo);
			command.Parameters.AddWithValue("@EstimatePlanningDate", EstimatePlanning.EstimatePlanningDate);
        
			// An unset priority, meaning the default Guid, is sent as SQL NULL. The four IDs after
			// the description get no such mapping and are sent exactly as they are.
			if (EstimatePlanning.GProductionOrderPriorityID == default(Guid))
				command.Parameters.AddWithValue("@GProductionOrderPriorityID", DBNull.Value);
			else
				command.Parameters.AddWithValue("@GProductionOrderPriorityID", EstimatePlanning.GProductionOrderPriorityID);

			command.Parameters.AddWithValue("@EstimatePlanningDesc", EstimatePlanning.EstimatePlanningDesc);
        
			command.Parameters.AddWithValue("@GSaleRequestID", EstimatePlanning.GSaleRequestID);
			command.Parameters.AddWithValue("@CenterProjectId1", EstimatePlanning.CenterProjectId1);
			command.Parameters.AddWithValue("@CenterProjectId2", EstimatePlanning.CenterProjectId2);
			command.Parameters.AddWithValue("@MasrafUnitId", EstimatePlanning.MasrafUnitId);
			Guid GEstimatePlanningId;
			try
			{
				// Convert.ToString turns a null scalar into an empty string, and new Guid("") then
				// throws FormatException. So if the procedure returns no row, Insert throws
				// instead of returning an empty key.
				GEstimatePlanningId = new Guid(Convert.ToString(command.ExecuteScalar()));
			}
			finally
			{
				// Because this runs in finally, CloseConnection is reached even when execution or
				// Guid parsing throws.
				DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
			}
            return GEstimatePlanningId;
        }

    	/// <summary>
    	/// Loads one record by key. Only the first row is converted and any further rows are
    	/// ignored; null is returned when the procedure yields no row.
    	/// </summary>
    	public static EstimatePlanningModel Select(Guid gEstimatePlanningID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
    	{
			EstimatePlanningModel estimateplanningModel = null;
			SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
			 command.CommandText = "usp_IndEstimatePlanningSelect";
			 command.CommandType = CommandType.StoredProcedure;
			// A default Guid goes to the procedure as NULL, not as a zero-valued Guid.
			if (gEstimatePlanningID == default(Guid))
				command.Parameters.AddWithValue("@GEstimatePlanningID", DBNull.Value);
			else
				command.Parameters.AddWithValue("@GEstimatePlanningID", gEstimatePlanningID);

			using (IDataReader idataReader = command.ExecuteReader())
			{
				if (idataReader.Read()) estimateplanningModel = ConvertDataRowToObject(idataReader);
			}
			
			DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
			return estimateplanningModel;
        }

        /// <summary>
        /// Returns every record linked to one production-order priority, in the order the procedure
        /// yields them. When nothing matches, the result is an empty list, not null.
        /// </summary>
        public static List<EstimatePlanningModel> SelectByGProductionOrderPriorityID(Guid gProductionOrderPriorityID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
			SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
			 command.CommandText = "usp_IndEstimatePlanningSelectByGProductionOrderPriorityID";
			 command.CommandType = CommandType.StoredProcedure;
			if (gProductionOrderPriorityID == default(Guid))
				command.Parameters.AddWithValue("@GProductionOrderPriorityID", DBNull.Value);
			else
				command.Parameters.AddWithValue("@GProductionOrderPriorityID", gProductionOrderPriorityID);
			List<EstimatePlanningModel> estimateplanningModelList = new List<EstimatePlanningModel>();
			using (IDataReader idataReader = command.ExecuteReader())
			{
				while (idataReader.Read()) estimateplanningModelList.Add(ConvertDataRowToObject(idataReader));
			}
			
			DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
			return estimateplanningModelList;
		}

    	/// <summary>
    	/// Reads every row the procedure returns into memory at once; nothing here limits or pages
    	/// the result.
    	/// </summary>
    	public static List<EstimatePlanningModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
			SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
			 command.CommandText = "usp_IndEstimatePlanningSelectAll";
			 command.CommandType = CommandType.StoredProcedure;
			List<EstimatePlanningModel> estimateplanningModelList = new List<EstimatePlanningModel>();
			using (IDataReader idataReader = command.ExecuteReader())
			{
				while (idataReader.Read()) estimateplanningModelList.Add(ConvertDataRowToObject(idataReader));
			}
			
			DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return estimateplanningModelList;
		}

		/// <summary>
		/// Rewrites a stored record from the model, sending both the Guid key and the integer
		/// EstimatePlanningID. Which of the two the procedure matches on is decided inside
		/// usp_IndEstimatePlanningUpdate. The key and the priority ID use the same default-to-NULL
		/// mapping as Insert. The affected-row count from ExecuteNonQuery is not returned, so
		/// callers cannot tell whether a row matched.
		/// </summary>
		public static void Update(EstimatePlanningModel indestimateplanningModel, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
			SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
			 command.CommandText = "usp_IndEstimatePlanningUpdate";
			 command.CommandType = CommandType.StoredProcedure;
			if (indestimateplanningModel.GEstimatePlanningID == default(Guid))
				command.Parameters.AddWithValue("@GEstimatePlanningID", DBNull.Value);
			else
				command.Parameters.AddWithValue("@GEstimatePlanningID", indestimateplanningModel.GEstimatePlanningID);

			command.Parameters.AddWithValue("@EstimatePlanningID", indestimateplanningModel.EstimatePlanningID);
			command.Parameters.AddWithValue("@EstimatePlanningNo", indestimateplanningModel.EstimatePlanningNo);
			command.Parameters.AddWithValue("@EstimatePlanningDate", indestimateplanningModel.EstimatePlanningDate);
        
			if (indestimateplanningModel.GProductionOrderPriorityID == default(Guid))
				command.Parameters.AddWithValue("@GProductionOrderPriorityID", DBNull.Value);
			else
				command.Parameters.AddWithValue("@GProductionOrderPriorityID", indestimateplanningModel.GProductionOrderPriorityID);

			command.Parameters.AddWithValue("@EstimatePlanningDesc", indestimateplanningModel.EstimatePlanningDesc);

			command.Parameters.AddWithValue("@GSaleRequestID", indestimateplanningModel.GSaleRequestID);
			command.Parameters.AddWithValue("@CenterProjectId1", indestimateplanningModel.CenterProjectId1);
			command.Parameters.AddWithValue("@CenterProjectId2", indestimateplanningModel.CenterProjectId2);
			command.Parameters.AddWithValue("@MasrafUnitId", indestimateplanningModel.MasrafUnitId);
            command.ExecuteNonQuery();
            
			DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }

		/// <summary>
		/// Deletes one record by its Guid key; a default Guid is sent as NULL.
		/// </summary>
		public static void Delete(Guid gEstimatePlanningID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
			SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
			 command.CommandText = "usp_IndEstimatePlanningDelete";
			 command.CommandType = CommandType.StoredProcedure;
			if (gEstimatePlanningID == default(Guid))
				command.Parameters.AddWithValue("@GEstimatePlanningID", DBNull.Value);
			else
				command.Parameters.AddWithValue("@GEstimatePlanningID", gEstimatePlanningID);
            command.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }

        /// <summary>
        /// Deletes every record attached to one production-order priority in a single call, sending
        /// NULL for a default Guid.
        /// </summary>
        public static void DeleteByGProductionOrderPriorityID(Guid gProductionOrderPriorityID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
			SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
			 command.CommandText = "usp_IndEstimatePlanningDeleteByGProductionOrderPriorityID";
			 command.CommandType = CommandType.StoredProcedure;
			if (gProductionOrderPriorityID == default(Guid))
				command.Parameters.AddWithValue("@GProductionOrderPriorityID", DBNull.Value);
			else
				command.Parameters.AddWithValue("@GProductionOrderPriorityID", gProductionOrderPriorityID);
            command.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }
		
        /// <summary>
        /// Proposes the next planning number: the largest EstimatePlanningNo plus one, left-padded
        /// with zeros to six characters. For example, a highest stored value of "000041" casts to
        /// 41, becomes 42 and is returned as "000042". An empty table gives ISNULL(NULL, 0) + 1 =
        /// 1, returned as "000001". PadLeft never truncates, so 1000000 comes back with seven
        /// digits. Every stored number must cast to bigint, or the query raises an error.
        /// </summary>
        public static string GetnewCode(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Inline SQL against IndEstimatePlanning; unlike the other methods, this one sets no
            // CommandType here.
            command.CommandText = @"SELECT ISNULL(MAX(CAST(EstimatePlanningNo AS BigInt)), 0) + 1 FROM IndEstimatePlanning";
            string result = command.ExecuteScalar().ToString().PadLeft(6, '0');
            
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return result;
        }
        
        /// <summary>
        /// Runs usp_IndEstimatePlanning_TransferRequest for an existing planning record. It passes
        /// the creation date as text along with GuCode, and returns the integer the procedure
        /// selects first.
        /// </summary>
        public static int CreateTransferRequest(Guid GEstimatePlanningId, string CreatedDate, Guid GuCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_IndEstimatePlanning_TransferRequest";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GEstimatePlanningId", GEstimatePlanningId);
            command.Parameters.AddWithValue("@CreatedDate", CreatedDate);
            command.Parameters.AddWithValue("@GuCode", GuCode);
            // int.Parse works on the scalar's string form. A NULL result becomes "" and throws
            // FormatException. When there is no row at all, ExecuteScalar returns null and
            // ToString throws NullReferenceException.
            var result = int.Parse(command.ExecuteScalar().ToString());

            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return result;
        }

        /// <summary>
        /// Same call shape and parsing rules as CreateTransferRequest, but against
        /// usp_IndEstimatePlanning_RequestKala.
        /// </summary>
        public static int CreateRequestKala(Guid GEstimatePlanningId, string CreatedDate, Guid GuCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_IndEstimatePlanning_RequestKala";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GEstimatePlanningId", GEstimatePlanningId);
            command.Parameters.AddWithValue("@CreatedDate", CreatedDate);
            command.Parameters.AddWithValue("@GuCode", GuCode);
            int result = int.Parse(command.ExecuteScalar().ToString());

            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return result;
        }

        /// <summary>
        /// Same call shape again, this time for usp_IndEstimatePlanning_ProductionOrder. The three
        /// Create methods differ only in the procedure name, so any change to their parameters has
        /// to be repeated in each one.
        /// </summary>
        public static int CreateProductionOrder(Guid GEstimatePlanningId, string CreatedDate, Guid GuCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_IndEstimatePlanning_ProductionOrder";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GEstimatePlanningId", GEstimatePlanningId);
            command.Parameters.AddWithValue("@CreatedDate", CreatedDate);
            command.Parameters.AddWithValue("@GuCode", GuCode);
            int result = int.Parse(command.ExecuteScalar().ToString());

            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return result;
        }
        #endregion
    }
}
