/*
 * Moves header records for goods sent to a pymankar between SQL Server and
 * SendKalaToPymankarModel. Writes call the usp_SendKalaToPymankarInsert, Update and Delete stored
 * procedures. Reads select from View_SendKalaToPymankar, and each row passes through
 * ConvertDataRowToObject, which needs the view's joined code and name columns. GetNextNo gives the
 * next six-digit document number, which a caller can put into the model's SendKalaToPymankarNo
 * before calling Insert. Insert returns the new header's Guid, which is the key for Select,
 * Update, Delete and the detail rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Static data access for sent-to-subcontractor header records. Every method takes an optional
    /// connection, transaction and database name and passes them to
    /// DorsanexConnectionManager.ConfigureCommand, then calls CloseConnection with the same
    /// transaction after the command runs.
    /// </summary>
    public sealed class SendKalaToPymankarDAL
    {

        #region ConvertDataRowToObject
        /// <summary>
        /// Builds a model from the reader's current row, so call it only after Read() has returned
        /// true. Columns that may be NULL are checked against DBNull first: the Guid keys,
        /// PersonToPymankarType and Quantity. When they are NULL, the model keeps its defaults.
        /// Text columns are copied with ToString, which turns DBNull into an empty string. Guids
        /// and numbers are parsed from their text form, so a non-NULL value that is not a valid
        /// Guid or number throws.
        /// </summary>
        static SendKalaToPymankarModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            SendKalaToPymankarModel objModel = new SendKalaToPymankarModel();

            if (iDataReader["GSendKalaToPymankarID"] != System.DBNull.Value) objModel.GSendKalaToPymankarID = new Guid(iDataReader["GSendKalaToPymankarID"].ToString());
            objModel.SendKalaToPymankarNo = iDataReader["SendKalaToPymankarNo"].ToString();
            objModel.SendKalaToPymankarDate = iDataReader["SendKalaToPymankarDate"].ToString();
            objModel.AtfNo = iDataReader["AtfNo"].ToString();
            objModel.RegTime = iDataReader["RegTime"].ToString();
            if (iDataReader["GPersonID"] != System.DBNull.Value) objModel.GPersonID = new Guid(iDataReader["GPersonID"].ToString());
            objModel.PersonCode = iDataReader["PersonCode"].ToString();
            objModel.PersonName = iDataReader["PersonName"].ToString();
            if (iDataReader["GInvID"] != System.DBNull.Value) objModel.GInvId = new Guid(iDataReader["GInvId"].ToString());
            objModel.InvCode = iDataReader["InvCode"].ToString();
            objModel.InvName = iDataReader["InvName"].ToString();
            if (iDataReader["PersonToPymankarType"] != System.DBNull.Value) objModel.PersonToPymankarType = byte.Parse(iDataReader["PersonToPymankarType"].ToString());
            if (iDataReader["GFormulaID"] != System.DBNull.Value) objModel.GFormulaID = new Guid(iDataReader["GFormulaID"].ToString());
            objModel.FormulaCode = iDataReader["FormulaCode"].ToString();
            objModel.FormulaName = iDataReader["FormulaName"].ToString();
            if (iDataReader["GKalaId"] != System.DBNull.Value) objModel.GKalaId = new Guid(iDataReader["GKalaId"].ToString());
            objModel.KalaNo = iDataReader["KalaNo"].ToString();
            objModel.KalaName = iDataReader["KalaName"].ToString();
            objModel.Vahed1 = iDataReader["Vahed1"].ToString();
            objModel.FaniNo = iDataReader["FaniNo"].ToString();
            if (iDataReader["Quantity"] != System.DBNull.Value) objModel.Quantity = decimal.Parse(iDataReader["Quantity"].ToString());
            if (iDataReader["GProductionOrderID"] != System.DBNull.Value) objModel.GProductionOrderID = new Guid(iDataReader["GProductionOrderID"].ToString());
            objModel.OrderNo = iDataReader["OrderNo"].ToString();
            // The model's CustName is filled from the view's OrderCustName column, not from a
            // column named CustName.
            objModel.CustName = iDataReader["OrderCustName"].ToString();
            if (iDataReader["CreatedBy"] != System.DBNull.Value) objModel.CreatedBy = new Guid(iDataReader["CreatedBy"].ToString());
            objModel.CreatedByName = iDataReader["CreatedByName"].ToString();
            if (iDataReader["LastUpdatedBy"] != System.DBNull.Value) objModel.LastUpdatedBy = new Guid(iDataReader["LastUpdatedBy"].ToString());
            objModel.LastUpdatedByName = iDataReader["LastUpdatedByName"].ToString();
            // Both dates stay as the text ToString gives for the view's values. No date parsing
            // happens here.
            objModel.CreatedDate = iDataReader["CreatedDate"].ToString();
            objModel.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();
            return objModel;
        }
        #endregion

        #region Insert
        /// <summary>
        /// Inserts one header through the stored procedure and returns the new row's ID, read from
        /// the first column of the procedure's result. Null strings are sent as empty strings.
        /// Guid.Empty in the optional references is sent as NULL. GInvId, GKalaId and Quantity go
        /// through unchanged.
        /// </summary>
        public static Guid Insert(SendKalaToPymankarModel SendKalaToPymankar, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            objCommand.CommandText = "usp_SendKalaToPymankarInsert";
            objCommand.CommandType = CommandType.StoredProcedure;
            if (SendKalaToPymankar.SendKalaToPymankarNo == null) objCommand.Parameters.AddWithValue("@SendKalaToPymankarNo", ""); else objCommand.Parameters.AddWithValue("@SendKalaToPymankarNo", SendKalaToPymankar.SendKalaToPymankarNo);
            if (SendKalaToPymankar.SendKalaToPymankarDate == null) objCommand.Parameters.AddWithValue("@SendKalaToPymankarDate", ""); else objCommand.Parameters.AddWithValue("@SendKalaToPymankarDate", SendKalaToPymankar.SendKalaToPymankarDate);
            if (SendKalaToPymankar.AtfNo == null) objCommand.Parameters.AddWithValue("@AtfNo", ""); else objCommand.Parameters.AddWithValue("@AtfNo", SendKalaToPymankar.AtfNo);
            if (SendKalaToPymankar.RegTime == null) objCommand.Parameters.AddWithValue("@RegTime", ""); else objCommand.Parameters.AddWithValue("@RegTime", SendKalaToPymankar.RegTime);
            // new Guid() equals Guid.Empty and marks an unset reference. For example, a model
            // whose GPersonID was never assigned sends DBNull instead of a zero Guid.
            if (SendKalaToPymankar.GPersonID == new Guid()) objCommand.Parameters.AddWithValue("@GPersonID", System.DBNull.Value); else objCommand.Parameters.AddWithValue("@GPersonID", SendKalaToPymankar.GPersonID);
            objCommand.Parameters.AddWithValue("@GInvId", SendKalaToPymankar.GInvId);
            objCommand.Parameters.AddWithValue("@GKalaId", SendKalaToPymankar.GKalaId);
            if (SendKalaToPymankar.GFormulaID == new Guid()) objCommand.Parameters.AddWithValue("@GFormulaID", System.DBNull.Value); else objCommand.Parameters.AddWithValue("@GFormulaID", SendKalaToPymankar.GFormulaID);
            // PersonToPymankarType is always sent as 1 on insert, whatever the model holds. Update
            // sends the model's own value instead.
            objCommand.Parameters.AddWithValue("@PersonToPymankarType", 1);
            objCommand.Parameters.AddWithValue("@Quantity", SendKalaToPymankar.Quantity);
            if (SendKalaToPymankar.GProductionOrderID == new Guid()) objCommand.Parameters.AddWithValue("@GProductionOrderID", System.DBNull.Value); else objCommand.Parameters.AddWithValue("@GProductionOrderID", SendKalaToPymankar.GProductionOrderID);
            if (SendKalaToPymankar.CreatedBy == new Guid()) objCommand.Parameters.AddWithValue("@CreatedBy", System.DBNull.Value); else objCommand.Parameters.AddWithValue("@CreatedBy", SendKalaToPymankar.CreatedBy);
            if (SendKalaToPymankar.LastUpdatedBy == new Guid()) objCommand.Parameters.AddWithValue("@LastUpdatedBy", System.DBNull.Value); else objCommand.Parameters.AddWithValue("@LastUpdatedBy", SendKalaToPymankar.LastUpdatedBy);
            if (SendKalaToPymankar.CreatedDate == null) objCommand.Parameters.AddWithValue("@CreatedDate", ""); else objCommand.Parameters.AddWithValue("@CreatedDate", SendKalaToPymankar.CreatedDate);
            if (SendKalaToPymankar.LastUpdatedDate == null) objCommand.Parameters.AddWithValue("@LastUpdatedDate", ""); else objCommand.Parameters.AddWithValue("@LastUpdatedDate", SendKalaToPymankar.LastUpdatedDate);
            // The scalar result is turned into text and then parsed as a Guid. If the procedure
            // returns no row, Convert.ToString gives "", and the Guid constructor throws a
            // FormatException.
            Guid Result = new Guid(Convert.ToString(objCommand.ExecuteScalar()));
            DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
            return Result;
        }
        #endregion

        #region Select
        /// <summary>
        /// Reads one header, with its joined names, by primary key. Returns null when no row
        /// matches, and only the first row is converted. The reader is closed before
        /// CloseConnection because an open reader keeps the connection busy.
        /// </summary>
        public static SendKalaToPymankarModel Select(Guid gSendKalaToPymankarID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            objCommand.CommandText = "SELECT * FROM View_SendKalaToPymankar WHERE GSendKalaToPymankarID = @GSendKalaToPymankarID ";
            objCommand.Parameters.AddWithValue("@GSendKalaToPymankarID", gSendKalaToPymankarID);
            IDataReader iDataReader = objCommand.ExecuteReader();
            SendKalaToPymankarModel objModel = null;
            if (iDataReader.Read()) objModel = ConvertDataRowToObject(iDataReader);
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
            return objModel;
        }
        #endregion

        #region SelectAll
        /// <summary>
        /// Returns every header whose FinancialYear in the view equals the argument. There is no
        /// ORDER BY, so the order is whatever the view yields. When nothing matches, the result is
        /// an empty list, never null.
        /// </summary>
        public static List<SendKalaToPymankarModel> SelectAll(int FinancialYear, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            objCommand.CommandText = "SELECT * FROM View_SendKalaToPymankar WHERE FinancialYear = @FinancialYear";
            objCommand.Parameters.AddWithValue("FinancialYear", FinancialYear);
            IDataReader iDataReader = objCommand.ExecuteReader();
            List<SendKalaToPymankarModel> objList = new List<SendKalaToPymankarModel>();
            while (iDataReader.Read()) objList.Add(ConvertDataRowToObject(iDataReader));
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
            return objList;
        }
        #endregion

        #region Update
        /// <summary>
        /// Rewrites an existing header, found by GSendKalaToPymankarID, through the update
        /// procedure. Unlike Insert, some fields are passed exactly as the model holds them: the
        /// number, date, AtfNo, RegTime, GPersonID, GInvId, GKalaId and PersonToPymankarType. Only
        /// the formula, production order, user and date fields get the empty-Guid-to-NULL or
        /// null-to-empty mapping.
        /// </summary>
        public static void Update(SendKalaToPymankarModel SendKalaToPymankar, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            objCommand.CommandText = "usp_SendKalaToPymankarUpdate";
            objCommand.CommandType = CommandType.StoredProcedure;
            objCommand.Parameters.AddWithValue("@GSendKalaToPymankarID", SendKalaToPymankar.GSendKalaToPymankarID);
            objCommand.Parameters.AddWithValue("@SendKalaToPymankarNo", SendKalaToPymankar.SendKalaToPymankarNo);
            objCommand.Parameters.AddWithValue("@SendKalaToPymankarDate", SendKalaToPymankar.SendKalaToPymankarDate);
            objCommand.Parameters.AddWithValue("@AtfNo", SendKalaToPymankar.AtfNo);
            objCommand.Parameters.AddWithValue("@RegTime", SendKalaToPymankar.RegTime);
            objCommand.Parameters.AddWithValue("@GPersonID", SendKalaToPymankar.GPersonID);
            objCommand.Parameters.AddWithValue("@GInvId", SendKalaToPymankar.GInvId);
            objCommand.Parameters.AddWithValue("@GKalaId", SendKalaToPymankar.GKalaId);
            // The model's own PersonToPymankarType is sent here. A model loaded with Select
            // therefore writes back the type it was read with.
            objCommand.Parameters.AddWithValue("@PersonToPymankarType", SendKalaToPymankar.PersonToPymankarType);
            if (SendKalaToPymankar.GFormulaID == new Guid()) objCommand.Parameters.AddWithValue("@GFormulaID", System.DBNull.Value); else objCommand.Parameters.AddWithValue("@GFormulaID", SendKalaToPymankar.GFormulaID);
            objCommand.Parameters.AddWithValue("@Quantity", SendKalaToPymankar.Quantity);
            if (SendKalaToPymankar.GProductionOrderID == new Guid()) objCommand.Parameters.AddWithValue("@GProductionOrderID", System.DBNull.Value); else objCommand.Parameters.AddWithValue("@GProductionOrderID", SendKalaToPymankar.GProductionOrderID);
            if (SendKalaToPymankar.CreatedBy == new Guid()) objCommand.Parameters.AddWithValue("@CreatedBy", System.DBNull.Value); else objCommand.Parameters.AddWithValue("@CreatedBy", SendKalaToPymankar.CreatedBy);
            if (SendKalaToPymankar.LastUpdatedBy == new Guid()) objCommand.Parameters.AddWithValue("@LastUpdatedBy", System.DBNull.Value); else objCommand.Parameters.AddWithValue("@LastUpdatedBy", SendKalaToPymankar.LastUpdatedBy);
            if (SendKalaToPymankar.CreatedDate == null) objCommand.Parameters.AddWithValue("@CreatedDate", ""); else objCommand.Parameters.AddWithValue("@CreatedDate", SendKalaToPymankar.CreatedDate);
            if (SendKalaToPymankar.LastUpdatedDate == null) objCommand.Parameters.AddWithValue("@LastUpdatedDate", ""); else objCommand.Parameters.AddWithValue("@LastUpdatedDate", SendKalaToPymankar.LastUpdatedDate);
            objCommand.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deletes one header by its ID through the delete procedure. Its detail rows can be
        /// removed separately with SendKalaToPymankarDetailDAL.DeleteByGSendKalaToPymankarId.
        /// </summary>
        public static void Delete(Guid gSendKalaToPymankarID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            objCommand.CommandText = "usp_SendKalaToPymankarDelete";
            objCommand.CommandType = CommandType.StoredProcedure;
            objCommand.Parameters.AddWithValue("@GSendKalaToPymankarID", gSendKalaToPymankarID);
            objCommand.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
        }
        #endregion

        /// <summary>
        /// Computes the next document number as the largest existing number plus one, padded to six
        /// digits. For example, if the largest stored number is "000041", it casts to 41, 41 + 1 =
        /// 42, and the result is "000042". On an empty table, ISNULL turns the missing MAX into 0,
        /// so the result is "000001".
        /// </summary>
        public static string GetNextNo(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand objCommmand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // The CAST requires every stored SendKalaToPymankarNo to be numeric text, or the query
            // fails. No year or other filter is applied, so numbering runs across the whole
            // SendKalaToPymankar table.
            objCommmand.CommandText = "SELECT ISNULL(MAX(CAST(SendKalaToPymankarNo AS int)), 0) + 1 FROM SendKalaToPymankar";
            // PadLeft only pads and never truncates. 42 becomes "000042", but 1234567 stays
            // "1234567".
            var objResult = objCommmand.ExecuteScalar().ToString().PadLeft(6, '0');
            DorsanexConnectionManager.CloseConnection(objCommmand.Connection, sqlTran);
            return objResult;
        }

        /// <summary>
        /// Lists the headers whose GPersonID equals the given ID. The parameter is named
        /// GPymankarID, but it is matched against the view's GPersonID column. Returns an empty
        /// list when none match.
        /// </summary>
        public static List<SendKalaToPymankarModel> SelectAllByPymankar(Guid GPymankarID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            objCommand.CommandText = "SELECT * FROM View_SendKalaToPymankar WHERE GPersonID = @GPersonID ";
            objCommand.Parameters.AddWithValue("@GPersonID", GPymankarID);
            IDataReader iDataReader = objCommand.ExecuteReader();
            List<SendKalaToPymankarModel> objList = new List<SendKalaToPymankarModel>();
            while (iDataReader.Read()) objList.Add(ConvertDataRowToObject(iDataReader));
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
            return objList;
        }

    }
}
