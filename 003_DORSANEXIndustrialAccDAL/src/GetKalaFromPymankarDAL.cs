/*
 * Reads and writes receipts of goods coming back from a contractor ("Pymankar") in SQL Server,
 * each tied to the shipment that sent the goods out. Reads go through the view
 * View_GetKalaFromPymankar and are mapped row by row into GetKalaFromPymankarModel by
 * ConvertDataRowToObject. Writes go through stored procedures or direct SQL on the
 * GetKalaFromPymankar table. Every public method takes an optional connection, transaction and
 * database name, builds its command with DorsanexConnectionManager.ConfigureCommand, and hands the
 * command's connection and the transaction to CloseConnection after running. The item and service
 * rows of a receipt are handled by separate DAL classes keyed by the receipt's
 * GGetKalaFromPymankarID.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Static-only data access for the receipt header; each call runs one command against the
    /// database.
    /// </summary>
    public sealed class GetKalaFromPymankarDAL
    {
        /// <summary>
        /// Maps the current reader row to a new model, reading every column by name, so the view
        /// must expose each column used here or the reader's indexer throws. Nullable Guid, byte
        /// and decimal columns are parsed from their string form only when not DBNull, leaving the
        /// model's default otherwise. Text columns are assigned straight from ToString, so a DBNull
        /// text column becomes an empty string rather than null.
        /// </summary>
        private static GetKalaFromPymankarModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            GetKalaFromPymankarModel getKalaFromPymankar = new GetKalaFromPymankarModel();
            // Guids are rebuilt from the column's text form; a non-null value that is not a valid
            // Guid string makes the constructor throw.
            if (iDataReader["GGetKalaFromPymankarID"] != DBNull.Value) getKalaFromPymankar.GGetKalaFromPymankarID = new Guid(iDataReader["GGetKalaFromPymankarID"].ToString());
            getKalaFromPymankar.GetKalaFromPymankarNo = iDataReader["GetKalaFromPymankarNo"].ToString();
            getKalaFromPymankar.GetKalaFromPymankarDate = iDataReader["GetKalaFromPymankarDate"].ToString();
            getKalaFromPymankar.AtfNo = iDataReader["AtfNo"].ToString();
            // The model's RegDate is filled from the RegTime column, the same column Insert and
            // Update write through the @RegTime parameter.
            getKalaFromPymankar.RegDate = iDataReader["RegTime"].ToString();
            if (iDataReader["GPersonID"] != DBNull.Value) getKalaFromPymankar.GPersonID = new Guid(iDataReader["GPersonID"].ToString());
            getKalaFromPymankar.PersonCode = iDataReader["PersonCode"].ToString();
            getKalaFromPymankar.PersonName = iDataReader["PersonName"].ToString();

            if (iDataReader["GSubDetailId"] != DBNull.Value) getKalaFromPymankar.GSubDetailId = new Guid(iDataReader["GSubDetailId"].ToString());
            if (iDataReader["GInvID"] != DBNull.Value) getKalaFromPymankar.GInvId = new Guid(iDataReader["GInvId"].ToString());
            getKalaFromPymankar.InvCode = iDataReader["InvCode"].ToString();
            getKalaFromPymankar.InvName = iDataReader["InvName"].ToString();
            // Parsed as a byte, so a stored value outside 0–255 throws an OverflowException here.
            if (iDataReader["PersonToPymankarType"] != DBNull.Value) getKalaFromPymankar.PersonToPymankarType = byte.Parse(iDataReader["PersonToPymankarType"].ToString());
            
            if (iDataReader["GSendKalaToPymankarID"] != DBNull.Value) getKalaFromPymankar.GSendKalaToPymankarID = new Guid(iDataReader["GSendKalaToPymankarID"].ToString());
            getKalaFromPymankar.SendKalaToPymankarNo = iDataReader["SendKalaToPymankarNo"].ToString();
            getKalaFromPymankar.SendKalaToPymankarDate = iDataReader["SendKalaToPymankarDate"].ToString();
            if (iDataReader["GInvPeymankarId"] != DBNull.Value) getKalaFromPymankar.GInvPeymankarId = new Guid(iDataReader["GInvPeymankarId"].ToString());
            getKalaFromPymankar.InvPeymankarName = iDataReader["InvPeymankarName"].ToString();
            // SendAtfNo is the shipment's own AtfNo, which the view returns as SkpAtfNo.
            getKalaFromPymankar.SendAtfNo = iDataReader["SkpAtfNo"].ToString();

            if(iDataReader["GSanadId"] != DBNull.Value) getKalaFromPymankar.GSanadId = new Guid(iDataReader["GSanadId"].ToString());
            getKalaFromPymankar.SanadNo = iDataReader["SanadNo"].ToString();

            if (iDataReader["GFormulaID"] != DBNull.Value) getKalaFromPymankar.GFormulaID = new Guid(iDataReader["GFormulaID"].ToString());
            getKalaFromPymankar.FormulaCode = iDataReader["FormulaCode"].ToString();
            getKalaFromPymankar.FormulaName = iDataReader["FormulaName"].ToString();

            //دستور تولید و مشتری
            if (iDataReader["GProductionOrderID"] != DBNull.Value) getKalaFromPymankar.GProductionOrderID = new Guid(iDataReader["GProductionOrderID"].ToString());
            getKalaFromPymankar.OrderNo = iDataReader["OrderNo"].ToString();
            getKalaFromPymankar.CustName = iDataReader["CustName"].ToString();


            if(iDataReader["GKalaId"] != DBNull.Value) getKalaFromPymankar.GKalaId = new Guid(iDataReader["GKalaId"].ToString());
            getKalaFromPymankar.KalaNo = iDataReader["KalaNo"].ToString();
            getKalaFromPymankar.KalaName = iDataReader["KalaName"].ToString();
            getKalaFromPymankar.Vahed1 = iDataReader["Vahed1"].ToString();
            if (iDataReader["Quantity"] != DBNull.Value) getKalaFromPymankar.Quantity = decimal.Parse(iDataReader["Quantity"].ToString());
            // SkpQuantity is the quantity on the linked shipment; it goes into
            // SendToPymankarQuantity so the received Quantity can be compared with what was sent
            // out.
            if (iDataReader["SkpQuantity"] != DBNull.Value) getKalaFromPymankar.SendToPymankarQuantity = decimal.Parse(iDataReader["SkpQuantity"].ToString());

            if(iDataReader["CreatedBy"] != DBNull.Value) getKalaFromPymankar.CreatedBy = new Guid(iDataReader["CreatedBy"].ToString());
            getKalaFromPymankar.CreatedByName = iDataReader["CreatedByName"].ToString();
            getKalaFromPymankar.CreatedDate = iDataReader["CreatedDate"].ToString();
            if (iDataReader["LastUpdatedBy"] != DBNull.Value) getKalaFromPymankar.LastUpdatedBy = new Guid(iDataReader["LastUpdatedBy"].ToString());
            getKalaFromPymankar.LastUpdatedByName = iDataReader["LastUpdatedByName"].ToString();
            getKalaFromPymankar.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();
            return getKalaFromPymankar;
        }

        /// <summary>
        /// Runs usp_GetKalaFromPymankarInsert and returns the new receipt's ID, which the procedure
        /// must return as the first column of its first row. Display-only fields such as names,
        /// codes and shipment numbers are not sent; only the IDs and the receipt's own values are.
        /// </summary>
        public static Guid Insert(GetKalaFromPymankarModel GetKalaFromPymankar, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_GetKalaFromPymankarInsert";
            sqlcmd.CommandType = System.Data.CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@GetKalaFromPymankarNo", GetKalaFromPymankar.GetKalaFromPymankarNo);
            sqlcmd.Parameters.AddWithValue("@GetKalaFromPymankarDate", GetKalaFromPymankar.GetKalaFromPymankarDate);
            sqlcmd.Parameters.AddWithValue("@AtfNo", GetKalaFromPymankar.AtfNo);
            sqlcmd.Parameters.AddWithValue("@RegTime", GetKalaFromPymankar.RegDate);
            sqlcmd.Parameters.AddWithValue("@GPersonID", GetKalaFromPymankar.GPersonID);
            // An unset sanad (default Guid) is stored as NULL rather than as a Guid value, since a
            // receipt may be saved before any sanad exists for it.
            if(GetKalaFromPymankar.GSanadId == default(Guid)) sqlcmd.Parameters.AddWithValue("@GSanadId", DBNull.Value);
            else sqlcmd.Parameters.AddWithValue("@GSanadId", GetKalaFromPymankar.GSanadId);
            sqlcmd.Parameters.AddWithValue("@GInvId", GetKalaFromPymankar.GInvId);
            sqlcmd.Parameters.AddWithValue("@GKalaId", GetKalaFromPymankar.GKalaId);
            sqlcmd.Parameters.AddWithValue("@GFormulaID", GetKalaFromPymankar.GFormulaID);
            // The type is always sent as 1; the model's PersonToPymankarType value is not used
            // here.
            sqlcmd.Parameters.AddWithValue("@PersonToPymankarType", 1);
            sqlcmd.Parameters.AddWithValue("@GSendKalaToPymankarID", GetKalaFromPymankar.GSendKalaToPymankarID);
            sqlcmd.Parameters.AddWithValue("@Quantity", GetKalaFromPymankar.Quantity);
            sqlcmd.Parameters.AddWithValue("@CreatedBy", GetKalaFromPymankar.CreatedBy);
            sqlcmd.Parameters.AddWithValue("@CreatedDate", GetKalaFromPymankar.CreatedDate);
            if(GetKalaFromPymankar.LastUpdatedBy == default(Guid)) sqlcmd.Parameters.AddWithValue("@LastUpdatedBy", DBNull.Value);
            else sqlcmd.Parameters.AddWithValue("@LastUpdatedBy", GetKalaFromPymankar.LastUpdatedBy);
            // A null date is sent as an empty string, because AddWithValue with a null value
            // leaves the parameter without a value and the procedure call fails.
            if (GetKalaFromPymankar.LastUpdatedDate == null) sqlcmd.Parameters.AddWithValue("@LastUpdatedDate", "");
            else sqlcmd.Parameters.AddWithValue("@LastUpdatedDate", GetKalaFromPymankar.LastUpdatedDate);

            // If ExecuteScalar returns null, Convert.ToString gives an empty string and the Guid
            // constructor throws a FormatException; CloseConnection below is then not reached.
            Guid tmpID = new Guid(Convert.ToString(sqlcmd.ExecuteScalar()));
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return tmpID;
        }

        /// <summary>
        /// Returns true when at least one receipt row points at the given shipment ID. TOP 1 1
        /// stops after the first match, and ExecuteScalar returns null when no row matches, which
        /// the null check turns into false.
        /// </summary>
        public static bool HaveSendKalaToPymankar(Guid GSendKalaToPymankarID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "SELECT TOP 1 1 FROM GetKalaFromPymankar WHERE GSendKalaToPymankarID = @GSendKalaToPymankarID";
            sqlcmd.Parameters.AddWithValue("@GSendKalaToPymankarID", GSendKalaToPymankarID);

            object num = sqlcmd.ExecuteScalar();

            bool tmpRes = false;
            if (num != null && num.ToString() == "1")
                tmpRes = true;

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return tmpRes;
        }

        /// <summary>
        /// Loads one receipt by ID from the view and returns null when no row matches; if several
        /// rows matched, only the first would be mapped.
        /// </summary>
        public static GetKalaFromPymankarModel Select(Guid gGetKalaFromPymankarID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "SELECT * FROM View_GetKalaFromPymankar WHERE GGetKalaFromPymankarID = @GGetKalaFromPymankarID ";
            sqlcmd.Parameters.AddWithValue("@GGetKalaFromPymankarID", gGetKalaFromPymankarID);
            IDataReader iDataReader = null;
            GetKalaFromPymankarModel GetKalaFromPymankar = null;
            try
            {
                iDataReader = sqlcmd.ExecuteReader();
                if (iDataReader.Read())
                {
                    GetKalaFromPymankar = ConvertDataRowToObject(iDataReader);
                }
            }
            finally
            {
                // The reader is closed before CloseConnection is called, so a connection shared
                // through a transaction is free for the caller's next command even when mapping
                // throws.
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            }
            return GetKalaFromPymankar;
        }

        /// <summary>
        /// Returns every receipt whose FinancialYear column in the view equals the given year, or
        /// an empty list when none do; the query has no ORDER BY, so row order is whatever the
        /// server returns.
        /// </summary>
        public static List<GetKalaFromPymankarModel> SelectAll(int FinancialYear, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "SELECT * FROM View_GetKalaFromPymankar WHERE FinancialYear = @FinancialYear";
            sqlcmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            IDataReader iDataReader = sqlcmd.ExecuteReader();
            List<GetKalaFromPymankarModel> GetKalaFromPymankars = new List<GetKalaFromPymankarModel>();
            while (iDataReader.Read())
            {
                GetKalaFromPymankars.Add(ConvertDataRowToObject(iDataReader));
            }
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return GetKalaFromPymankars;
        }

        /// <summary>
        /// Sends the full set of receipt fields, keyed by GGetKalaFromPymankarID, to
        /// usp_GetKalaFromPymankarUpdate, using the same null handling as Insert. Parameters are
        /// bound by name for a stored procedure, so their order here need not match the procedure's
        /// list.
        /// </summary>
        public static void Update(GetKalaFromPymankarModel GetKalaFromPymankar, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_GetKalaFromPymankarUpdate";
            sqlcmd.CommandType = System.Data.CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@GGetKalaFromPymankarID", GetKalaFromPymankar.GGetKalaFromPymankarID);
            sqlcmd.Parameters.AddWithValue("@GetKalaFromPymankarNo", GetKalaFromPymankar.GetKalaFromPymankarNo);
            sqlcmd.Parameters.AddWithValue("@GetKalaFromPymankarDate", GetKalaFromPymankar.GetKalaFromPymankarDate);
            sqlcmd.Parameters.AddWithValue("@AtfNo", GetKalaFromPymankar.AtfNo);
            sqlcmd.Parameters.AddWithValue("@RegTime", GetKalaFromPymankar.RegDate);
            sqlcmd.Parameters.AddWithValue("@GPersonID", GetKalaFromPymankar.GPersonID);
            sqlcmd.Parameters.AddWithValue("@GInvId", GetKalaFromPymankar.GInvId);
            sqlcmd.Parameters.AddWithValue("@GKalaId", GetKalaFromPymankar.GKalaId);
            sqlcmd.Parameters.AddWithValue("@GFormulaID", GetKalaFromPymankar.GFormulaID);
            // As in Insert, the type is always written as 1 whatever the model holds.
            sqlcmd.Parameters.AddWithValue("@PersonToPymankarType", 1);
            sqlcmd.Parameters.AddWithValue("@GSendKalaToPymankarID", GetKalaFromPymankar.GSendKalaToPymankarID);
            sqlcmd.Parameters.AddWithValue("@Quantity", GetKalaFromPymankar.Quantity);
            sqlcmd.Parameters.AddWithValue("@CreatedBy", GetKalaFromPymankar.CreatedBy);
            sqlcmd.Parameters.AddWithValue("@CreatedDate", GetKalaFromPymankar.CreatedDate);
            if (GetKalaFromPymankar.GSanadId == default(Guid)) sqlcmd.Parameters.AddWithValue("@GSanadId", DBNull.Value);
            else sqlcmd.Parameters.AddWithValue("@GSanadId", GetKalaFromPymankar.GSanadId);
            if (GetKalaFromPymankar.LastUpdatedBy == default(Guid)) sqlcmd.Parameters.AddWithValue("@LastUpdatedBy", DBNull.Value);
            else sqlcmd.Parameters.AddWithValue("@LastUpdatedBy", GetKalaFromPymankar.LastUpdatedBy);
            if (GetKalaFromPymankar.LastUpdatedDate == null) sqlcmd.Parameters.AddWithValue("@LastUpdatedDate", "");
            else sqlcmd.Parameters.AddWithValue("@LastUpdatedDate", GetKalaFromPymankar.LastUpdatedDate);

            sqlcmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
        }

        /// <summary>
        /// Calls usp_GetKalaFromPymankarDelete with the receipt ID. The item and service DAL
        /// classes each have their own DeleteByGGetKalaFromPymankarID for rows keyed by this ID.
        /// </summary>
        public static void Delete(Guid gGetKalaFromPymankarID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_GetKalaFromPymankarDelete";
            sqlcmd.CommandType = System.Data.CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@GGetKalaFromPymankarID", gGetKalaFromPymankarID);

            sqlcmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
        }

        /// <summary>
        /// Proposes the next receipt number as one more than the highest stored number, left-padded
        /// with zeros to six characters. The CAST applies to every row, so each stored number must
        /// convert to int or the query fails.
        /// </summary>
        public static string SelectNextNo(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "SELECT ISNULL(MAX(CAST(GetKalaFromPymankarNo AS int)),0)+1 FROM GetKalaFromPymankar";
            // Example: highest number 41 gives "000042"; an empty table gives ISNULL 0 plus 1, so
            // "000001"; 1234567 gives "1234568" because PadLeft never truncates.
            string tmpRes = sqlcmd.ExecuteScalar().ToString().PadLeft(6, '0');
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return tmpRes;
        }

        /// <summary>
        /// Sums the received Quantity of all other receipts for the same shipment, so a caller can
        /// compare what has already come back with what was sent. The receipt being saved is left
        /// out by its ID, so editing a receipt does not count its old quantity twice.
        /// </summary>
        public static decimal SumDaryaftGhabl(Guid sendId, string daryaftDate, Guid GetKalaFromPymankarId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = @"SELECT ISNULL(SUM(Quantity), 0) AS SumGhabl 
FROM View_GetKalaFromPymankar 
WHERE GSendKalaToPymankarID = @GSendKalaToPymankarID 
	--AND GetKalaFromPymankarDate < @GetKalaFromPymankarDate 	
	AND GGetKalaFromPymankarID <> @GetKalaFromPymankarID";
            sqlcmd.Parameters.AddWithValue("@GSendKalaToPymankarID", sendId);
            // Example: a shipment with receipts of 30 and 20; summing while editing the 20 receipt
            // gives 30, while an ID matching neither receipt gives 50.
            sqlcmd.Parameters.AddWithValue("@GetKalaFromPymankarId", GetKalaFromPymankarId);
            // ISNULL makes the sum 0 when no other receipt exists, so ExecuteScalar always has a
            // value to parse here.
            decimal tmpRes = decimal.Parse(sqlcmd.ExecuteScalar().ToString());
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return tmpRes;
        }

        /// <summary>
        /// Sets only the sanad link of one receipt and leaves every other column unchanged.
        /// </summary>
        public static void UpdateSanadId(Guid GGetKalaFromPymankarID, Guid GSanadId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "UPDATE GetKalaFromPymankar SET GSanadId = @GSanadId WHERE GGetKalaFromPymankarID = @GGetKalaFromPymankarID";
            sqlcmd.Parameters.AddWithValue("@GGetKalaFromPymankarID", GGetKalaFromPymankarID);
            // Unlike Insert and Update, a default Guid is written as it stands here and is not
            // turned into NULL.
            sqlcmd.Parameters.AddWithValue("@GSanadId", GSanadId);

            sqlcmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
        }
    }
}
