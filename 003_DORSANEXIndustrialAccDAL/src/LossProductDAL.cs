/*
 * Maps loss-product rows between SQL Server stored procedures and LossProductModel objects. Each
 * public method gets its command from DorsanexConnectionManager.ConfigureCommand, using the
 * optional connection, transaction and database name. It then names a usp_LossProduct procedure,
 * adds parameters, runs it, and passes the command's connection and the transaction to
 * CloseConnection. Read methods send each result row through ConvertDataRowToObject, so every
 * procedure feeding it must return all the columns that mapper reads. Insert takes a whole model
 * and sends empty optional links as database nulls, while Update takes separate values and sends
 * only six core columns.
 */
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;
using System.Collections.Generic;
using System;
using System.Data;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Holds only static methods; the private constructor stops instances from being created.
    /// </summary>
    public sealed class LossProductDAL
    {
        private LossProductDAL()
        {
        }

        /// <summary>
        /// Builds one model from the reader's current row, so the caller must already have called
        /// Read and got true. Id and number columns are copied only when they are not DBNull;
        /// otherwise they keep the model's defaults. Text columns are copied through ToString,
        /// which turns a database null into an empty string. Indexing a column the procedure did
        /// not return throws.
        /// </summary>
        private static LossProductModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            LossProductModel lossproduct = new LossProductModel();
            // Values go through text and back, so the int, Guid and decimal parses use the same
            // current culture that produced the string. For example, a Cost of 12.50 becomes
            // "12.50", or "12,50" under a comma culture, and parses back to 12.50.
            if (iDataReader["LossProductId"] != DBNull.Value) lossproduct.LossProductId = int.Parse(iDataReader["LossProductId"].ToString());
            if (iDataReader["GLossProductId"] != DBNull.Value) lossproduct.GLossProductId = new Guid(iDataReader["GLossProductId"].ToString());
            if (iDataReader["GFormulaId"] != DBNull.Value) lossproduct.GFormulaId = new Guid(iDataReader["GFormulaId"].ToString());
            if (iDataReader["GKalaId"] != DBNull.Value) lossproduct.GKalaId = new Guid(iDataReader["GKalaId"].ToString());
            if (iDataReader["Amount"] != DBNull.Value) lossproduct.Amount = decimal.Parse(iDataReader["Amount"].ToString());
            if (iDataReader["GInvID"] != DBNull.Value) lossproduct.GInvID = new Guid(iDataReader["GInvId"].ToString());
            if (iDataReader["Cost"] != DBNull.Value) lossproduct.Cost = decimal.Parse(iDataReader["Cost"].ToString());
            if (iDataReader["GSaleRequestID"] != DBNull.Value) lossproduct.GSaleRequestID = new Guid(iDataReader["GSaleRequestID"].ToString());
            lossproduct.SaleRequestNo = iDataReader["SaleRequestNo"].ToString();
            lossproduct.SaleReqCustName = iDataReader["SaleReqCustName"].ToString();
            // The CenterProjectId1, CenterProjectId2 and MasrafUnitId groups each arrive as a
            // DBNull-guarded id plus an unguarded code and name text.
            if (iDataReader["CenterProjectId1"] != DBNull.Value) lossproduct.CenterProjectId1 = new Guid(iDataReader["CenterProjectId1"].ToString());
            lossproduct.VcpCode1 = iDataReader["VcpCode1"].ToString();
            lossproduct.VcpName1 = iDataReader["VcpName1"].ToString();
            if (iDataReader["CenterProjectId2"] != DBNull.Value) lossproduct.CenterProjectId2 = new Guid(iDataReader["CenterProjectId2"].ToString());
            lossproduct.VcpCode2 = iDataReader["VcpCode2"].ToString();
            lossproduct.VcpName2 = iDataReader["VcpName2"].ToString();
            if (iDataReader["MasrafUnitId"] != DBNull.Value) lossproduct.MasrafUnitId = new Guid(iDataReader["MasrafUnitId"].ToString());
            lossproduct.MasrafUnitCode = iDataReader["MasrafUnitCode"].ToString();
            lossproduct.MasrafUnitName = iDataReader["MasrafUnitName"].ToString();
            lossproduct.InvName = iDataReader["InvName"].ToString();
            lossproduct.KalaName = iDataReader["KalaName"].ToString();
            lossproduct.KalaNo = iDataReader["KalaNo"].ToString();
            lossproduct.KalaUnitName = iDataReader["Vahed1"].ToString(); //Name changed to "KalaUnitName" but is "vahed1", because it is used in another place by this name.
            if (iDataReader["GKalaSecUnitID"] != DBNull.Value) lossproduct.GKalaSecUnitID = new Guid(iDataReader["GKalaSecUnitID"].ToString());
            lossproduct.SecUnitName = iDataReader["SecUnitName"].ToString();
            if (iDataReader["SecUnitQuantity"] != DBNull.Value) lossproduct.SecUnitQuantity = decimal.Parse(iDataReader["SecUnitQuantity"].ToString());
            return lossproduct;
        }

        /// <summary>
        /// Returns the new row's Guid, taken from the first column of the procedure's result; a
        /// null or non-Guid scalar throws, and the connection is closed all the same.
        /// </summary>
        public static Guid Insert(LossProductModel lossproduct, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The same sqlcon, sqlTran and DatabaseName values are passed on by every method, and
            // the sqlTran given to ConfigureCommand is the one later given to CloseConnection.
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_LossProductInsert";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GFormulaId", lossproduct.GFormulaId);
            command.Parameters.AddWithValue("@GKalaId", lossproduct.GKalaId);
            command.Parameters.AddWithValue("@Amount", lossproduct.Amount);
            command.Parameters.AddWithValue("@GInvID", lossproduct.GInvID);
            command.Parameters.AddWithValue("@Cost", lossproduct.Cost);
            command.Parameters.AddWithValue("@GKalaSecUnitID", lossproduct.GKalaSecUnitID);
            command.Parameters.AddWithValue("@SecUnitQuantity", lossproduct.SecUnitQuantity);
            // new Guid() equals Guid.Empty, used here as "no link": an unset sale request, either
            // project center or MasrafUnitId is sent as DBNull. The seven parameters above get no
            // such mapping, so an empty GFormulaId, GKalaId, GInvID or GKalaSecUnitID is sent as
            // Guid.Empty itself.
            if (lossproduct.GSaleRequestID == new Guid()) command.Parameters.AddWithValue("@GSaleRequestID", DBNull.Value); else command.Parameters.AddWithValue("@GSaleRequestID", lossproduct.GSaleRequestID);
            if (lossproduct.CenterProjectId1 == new Guid()) command.Parameters.AddWithValue("@CenterProjectId1", DBNull.Value); else command.Parameters.AddWithValue("@CenterProjectId1", lossproduct.CenterProjectId1);
            if (lossproduct.CenterProjectId2 == new Guid()) command.Parameters.AddWithValue("@CenterProjectId2", DBNull.Value); else command.Parameters.AddWithValue("@CenterProjectId2", lossproduct.CenterProjectId2);
            if (lossproduct.MasrafUnitId == new Guid()) command.Parameters.AddWithValue("@MasrafUnitId", DBNull.Value); else command.Parameters.AddWithValue("@MasrafUnitId", lossproduct.MasrafUnitId);

            Guid tmpResult;
            try
            {
                tmpResult = new Guid(command.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return tmpResult;
        }

        public static LossProductModel Select(Guid GLossProductId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Stays null when the procedure returns no row, so callers must check for null; if
            // several rows come back, only the first is used.
            LossProductModel lossproduct = null;
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_LossProductSelect";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GLossProductId", GLossProductId);
            // The reader is closed here before CloseConnection, so with a caller-supplied
            // connection a later command on it can run.
            IDataReader dr = null;
            try
            {
                dr = command.ExecuteReader();
                if (dr.Read()) lossproduct = ConvertDataRowToObject(dr);
            }
            finally
            {
                if (dr != null) dr.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return lossproduct;
        }

        /// <summary>
        /// Returns every row the procedure yields, in the procedure's order; an empty result gives
        /// an empty list, never null.
        /// </summary>
        public static List<LossProductModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_LossProductSelectAll";
            command.CommandType = CommandType.StoredProcedure;
            List<LossProductModel> tmpResult = new List<LossProductModel>();
            IDataReader dr = null;
            try
            {
                dr = command.ExecuteReader();
                while (dr.Read()) tmpResult.Add(ConvertDataRowToObject(dr));
            }
            finally
            {
                if (dr != null) dr.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return tmpResult;
        }

        /// <summary>
        /// Only the formula, item, amount, inventory and cost columns are sent. The secondary unit,
        /// sale request, project centers and MasrafUnitId are not parameters here, so this method
        /// cannot change them.
        /// </summary>
        public static void Update(Guid GLossProductId, Guid GFormulaId, Guid GKalaId, decimal amount, Guid GInvID, decimal cost, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_LossProductUpdate";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GLossProductId", GLossProductId);
            command.Parameters.AddWithValue("@GFormulaId", GFormulaId);
            command.Parameters.AddWithValue("@GKalaId", GKalaId);
            command.Parameters.AddWithValue("@Amount", amount);
            command.Parameters.AddWithValue("@GInvID", GInvID);
            command.Parameters.AddWithValue("@Cost", cost);
            command.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }

        /// <summary>
        /// Removes the row with the given GLossProductId; the affected-row count from
        /// ExecuteNonQuery is discarded, so an absent id raises nothing at this level.
        /// </summary>
        public static void Delete(Guid GLossProductId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_LossProductDelete";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GLossProductId", GLossProductId);
            command.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }
        //جدول ضرایب حسب فرمول تولید بر میگرداند
        public static List<LossProductModel> SelectAllByFormulaId(Guid GFormulaId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Uses the same reading loop as SelectAll, with the filtering by GFormulaId done
            // inside the procedure; a formula with no rows gives an empty list.
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_LossProductSelectAllByFormulaId";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GFormulaId", GFormulaId);
            List<LossProductModel> tmpResult = new List<LossProductModel>();
            IDataReader dr = null;
            try
            {
                dr = command.ExecuteReader();
                while (dr.Read()) tmpResult.Add(ConvertDataRowToObject(dr));
            }
            finally
            {
                if (dr != null) dr.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return tmpResult;
        }
        //جدول ضرایب حسب فرمول تولید را حذف می کند
        public static void DeleteByFormulaId(Guid GFormulaId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Deletes by GFormulaId rather than by row key, in one procedure call whose
            // affected-row count is discarded.
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_LossProductDeleteByFormulaId";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GFormulaId", GFormulaId);
            command.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }
    }
}
