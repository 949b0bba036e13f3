/*
 * Stores and reads the inventory lines of an estimate plan. Insert and DeleteByGEstimatePlanningId
 * call stored procedures. SelectByGEstimatePlanningId reads the saved lines back, and SelectMojodi
 * builds its own query that works out one item's on-hand quantity in each chosen inventory for a
 * financial year. Each method gets its command from DorsanexConnectionManager.ConfigureCommand,
 * using the caller's optional connection, transaction and database name, and passes the connection
 * and transaction to CloseConnection in a finally block. Both readers use ConvertDataRowToObject,
 * so each result set they read must contain every column it indexes.
 */
namespace DORSANEX.IndustrialAccDAL
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using DORSANEX.IndustrialAccModel;

    public sealed class EstimatePlanningDetailInvDAL
    {
        /// <summary>
        /// Maps the current reader row to a model. A GUID or decimal column holding DBNull is
        /// skipped, so the property keeps its default (Guid.Empty or 0). String columns go through
        /// ToString, so DBNull becomes an empty string. A column missing from the result set makes
        /// the indexer throw.
        /// </summary>
        private static EstimatePlanningDetailInvModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var mdl = new EstimatePlanningDetailInvModel();
            if (iDataReader["GEstimatePlanningDetailInvId"] != DBNull.Value) mdl.GEstimatePlanningDetailInvId = new Guid(iDataReader["GEstimatePlanningDetailInvId"].ToString());
            if (iDataReader["GEstimatePlanningDetailId"] != DBNull.Value) mdl.GEstimatePlanningDetailId = new Guid(iDataReader["GEstimatePlanningDetailId"].ToString());
            if (iDataReader["GEstimatePlanningId"] != DBNull.Value) mdl.GEstimatePlanningId = new Guid(iDataReader["GEstimatePlanningId"].ToString());
            if (iDataReader["GKalaId"] != DBNull.Value) mdl.GKalaId = new Guid(iDataReader["GKalaId"].ToString());
            mdl.KalaNo = iDataReader["KalaNo"].ToString();
            mdl.KalaName = iDataReader["KalaName"].ToString();
            mdl.Vahed1 = iDataReader["Vahed1"].ToString();
            mdl.FaniNo = iDataReader["FaniNo"].ToString();
            if (iDataReader["GInvId"] != DBNull.Value) mdl.GInvId = new Guid(iDataReader["GInvId"].ToString());
            mdl.InvCode = iDataReader["InvCode"].ToString();
            mdl.InvName = iDataReader["InvName"].ToString();
            if (iDataReader["Amount"] != DBNull.Value) mdl.Amount = decimal.Parse(iDataReader["Amount"].ToString());
            if (iDataReader["TransferAmount"] != DBNull.Value) mdl.TransferAmount = decimal.Parse(iDataReader["TransferAmount"].ToString());
            return mdl;
        }

        /// <summary>
        /// Returns the id of the new row, which usp_IndEstimatePlanningDetailInvInsert must return
        /// as the first column of its first row.
        /// </summary>
        public static Guid Insert(EstimatePlanningDetailInvModel EstimatePlanningDetailInv, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlComm = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlComm.CommandText = "usp_IndEstimatePlanningDetailInvInsert";
            sqlComm.CommandType = CommandType.StoredProcedure;
            sqlComm.Parameters.AddWithValue("@GEstimatePlanningId", EstimatePlanningDetailInv.GEstimatePlanningId);
			sqlComm.Parameters.AddWithValue("@GEstimatePlanningDetailId", EstimatePlanningDetailInv.GEstimatePlanningDetailId);
			sqlComm.Parameters.AddWithValue("@GInvId", EstimatePlanningDetailInv.GInvId);
			sqlComm.Parameters.AddWithValue("@Amount", EstimatePlanningDetailInv.Amount);
			sqlComm.Parameters.AddWithValue("@TransferAmount", EstimatePlanningDetailInv.TransferAmount);
            Guid GEstimatePlanningDetailInvId;
            try
            {
                // If the procedure returns nothing, Convert.ToString yields an empty string and
                // new Guid throws FormatException. The finally block still releases the connection
                // in that case.
                GEstimatePlanningDetailInvId = new Guid(Convert.ToString(sqlComm.ExecuteScalar()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);
            }

            return GEstimatePlanningDetailInvId;
        }

        /// <summary>
        /// Returns every inventory line of one estimate plan, or an empty list if there are none.
        /// </summary>
        public static List<EstimatePlanningDetailInvModel> SelectByGEstimatePlanningId(Guid GEstimatePlanningId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlComm = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
			sqlComm.CommandText = "usp_IndEstimatePlanningDetailInvSelectByGEstimatePlanningId";
			sqlComm.CommandType = CommandType.StoredProcedure;
			sqlComm.Parameters.AddWithValue("@GEstimatePlanningId", GEstimatePlanningId);
			var retList = new List<EstimatePlanningDetailInvModel>();
            IDataReader iDataReader = sqlComm.ExecuteReader();
            try
            {
                while (iDataReader.Read()) {
                    EstimatePlanningDetailInvModel mdl = ConvertDataRowToObject(iDataReader);
                    // These columns are read here rather than in the shared mapper because
                    // SelectMojodi's query does not return them.
                    if (iDataReader["GCbId"] != DBNull.Value) mdl.GCbId = new Guid(iDataReader["GCbId"].ToString());
                    mdl.CbCode = iDataReader["CbCode"].ToString();
                    mdl.CbName = iDataReader["CbName"].ToString();
                    retList.Add(mdl);
                }
            }
            finally
            {
                iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);
            }

			return retList;
		}

		public static void DeleteByGEstimatePlanningId(Guid GEstimatePlanningId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
			SqlCommand sqlComm = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
			sqlComm.CommandText = "usp_IndEstimatePlanningDetailInvDeleteByGEstimatePlanningId";
			sqlComm.CommandType = CommandType.StoredProcedure;
			sqlComm.Parameters.AddWithValue("@GEstimatePlanningId", GEstimatePlanningId);
			try
			{
				sqlComm.ExecuteNonQuery();
			}
			finally
			{
				DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);
			}
        }

        /// <summary>
        /// Returns one row for each valid inventory id in GInvIds, with the stock of GKalaID in
        /// that inventory for FinancialYear. Inventories with no movements still get a row, with
        /// Amount 0.
        /// </summary>
        public static List<EstimatePlanningDetailInvModel> SelectMojodi(int FinancialYear, string GInvIds, Guid GKalaID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlComm = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            var invIdParams = new List<string>();
            // A null GInvIds is treated as empty. Each comma-separated token becomes its own
            // numbered parameter instead of being pasted into the SQL text.
            foreach (string invId in (GInvIds ?? "").Split(','))
            {
                Guid gInvId;
                // Trimming quotes, spaces and N lets tokens written as SQL literals still parse.
                // For example, " N'x', 'y'" gives @GInvId0 and @GInvId1 if x and y are GUIDs. A
                // token that does not parse is skipped and does not use up a parameter number.
                if (!Guid.TryParse(invId.Trim().Trim('\'', ' ', 'N'), out gInvId)) continue;
                string paramName = "@GInvId" + invIdParams.Count;
                invIdParams.Add(paramName);
                sqlComm.Parameters.AddWithValue(paramName, gInvId);
            }
            // The NULL id columns and the constant TransferAmount are there only so
            // ConvertDataRowToObject finds every column it reads. With no parsed ids the list is
            // "IN (NULL)", which matches nothing and yields an empty list. Because of the LEFT
            // OUTER JOIN, an inventory with no movements of the item has NULL item columns, which
            // map to empty strings and Guid.Empty. Amount is total incoming minus total outgoing.
            sqlComm.CommandText = @"SELECT NULL AS GEstimatePlanningDetailInvId, NULL AS GEstimatePlanningDetailId, NULL AS GEstimatePlanningId, GKalaID, KalaNo, 
	KalaName, vahed1, FaniNo,IInv.GInvID, IInv.InvCode, IInv.InvName, ISNULL(Amount, 0) AS Amount, 0 AS TransferAmount
FROM (SELECT GInvID, InvCode, InvName
		FROM dbo.tblInv WHERE GInvID IN (" + (invIdParams.Count == 0 ? "NULL" : string.Join(", ", invIdParams)) + @")) AS IInv LEFT OUTER JOIN 
	  (SELECT ISNULL(SUM(Varede) - SUM(Sadere), 0) AS Amount, GInvId, View_SanadKala.GKalaID, KalaNo, KalaName, vahed1, FaniNo
		FROM View_SanadKala INNER JOIN tblKala ON View_SanadKala.GKalaID = tblKala.GKalaID
		WHERE FinancialYear = @FinancialYear AND View_SanadKala.GKalaID = @GKalaID
		GROUP BY GInvID, View_SanadKala.GKalaID, KalaNo, KalaName, FaniNo, vahed1) AS Sndk ON SndK.GInvId = IInv.GInvID";
            // These parameters are added after the inventory parameters. This does not matter,
            // since SQL Server binds parameters by name.
            sqlComm.Parameters.AddWithValue("@GKalaID", GKalaID);
            sqlComm.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            var retList = new List<EstimatePlanningDetailInvModel>();
            IDataReader iDataReader = sqlComm.ExecuteReader();
            try
            {
                while (iDataReader.Read())  retList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);
            }
            return retList;
        }
    }
}
