/*
 * Reads and writes the detail lines of an estimate planning record through stored procedures, and
 * runs one inline query that totals stock movement for an item within a financial year. Every
 * public method passes its optional connection, transaction and database name to ConfigureCommand
 * to get a command, runs a single call, and hands the connection to CloseConnection inside a
 * finally block. SelectByGEstimatePlanningID turns each row into a model through
 * ConvertDataRowToObject and collects them in a list. Insert returns the Guid the procedure
 * reports. DeleteByGEstimatePlanningID runs the delete procedure keyed by the parent Guid.
 */
#region using

using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DorsanexConnectionManager = DORSANEX.IndustrialAccDAL.DorsanexConnectionManager;
using EstimatePlanningDetailModel = DORSANEX.IndustrialAccModel.EstimatePlanningDetailModel;

#endregion

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Holds no fields, so every call builds its own command and no state carries over between
    /// calls.
    /// </summary>
    public sealed class EstimatePlanningDetailDAL
    {
        /// <summary>
        /// Maps the current row of an open reader to a new model. Guid, int and decimal columns are
        /// copied only when they are not DBNull, so a NULL leaves the model's default value. Text
        /// columns go through ToString, which turns DBNull into an empty string. The result set
        /// must contain every column named here, or the name indexer throws.
        /// </summary>
        private static EstimatePlanningDetailModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var EstimatePlanningDetail = new EstimatePlanningDetailModel();

            // Guid columns are read through their string form into the Guid constructor, so any
            // value whose text is not in a Guid format throws.
            if (iDataReader["GEstimatePlanningDetailID"] != DBNull.Value)
                EstimatePlanningDetail.GEstimatePlanningDetailID = new Guid(iDataReader["GEstimatePlanningDetailID"].ToString());

            if (iDataReader["EstimatePlanningDetailID"] != DBNull.Value)
                EstimatePlanningDetail.EstimatePlanningDetailID = int.Parse(iDataReader["EstimatePlanningDetailID"].ToString());

            if (iDataReader["GEstimatePlanningID"] != DBNull.Value)
                EstimatePlanningDetail.GEstimatePlanningID = new Guid(iDataReader["GEstimatePlanningID"].ToString());

            if (iDataReader["GKalaID"] != DBNull.Value)
                EstimatePlanningDetail.GKalaID = new Guid(iDataReader["GKalaID"].ToString());

            EstimatePlanningDetail.KalaName = iDataReader["KalaName"].ToString();

            EstimatePlanningDetail.KalaNo = iDataReader["KalaNo"].ToString();

            // The unit name comes from the column vahed1, not from a column named after the
            // property, so the procedure's result set must keep that column name.
            EstimatePlanningDetail.KalaUnitName = iDataReader["vahed1"].ToString();

            if (iDataReader["InvKalaTypeID"] != DBNull.Value)
                EstimatePlanningDetail.InvKalaTypeID = int.Parse(iDataReader["InvKalaTypeID"].ToString());

            EstimatePlanningDetail.InvKalaTypeName = iDataReader["InvKalaTypeName"].ToString();

            if (iDataReader["GInvID"] != DBNull.Value)
                EstimatePlanningDetail.GInvID = new Guid(iDataReader["GInvID"].ToString());

            EstimatePlanningDetail.InvName = iDataReader["InvName"].ToString();

            if (iDataReader["GCbId"] != DBNull.Value)
                EstimatePlanningDetail.GCbId = new Guid(iDataReader["GCbId"].ToString());

            EstimatePlanningDetail.CbCode = iDataReader["CbCode"].ToString();

            EstimatePlanningDetail.CbName = iDataReader["CbName"].ToString();

            // Amount and AmountInWay are turned into text and parsed back, both steps using the
            // current culture, so the decimal value comes through unchanged.
            if (iDataReader["Amount"] != DBNull.Value)
                EstimatePlanningDetail.Amount = decimal.Parse(iDataReader["Amount"].ToString());

            if (iDataReader["AmountInWay"] != DBNull.Value)
                EstimatePlanningDetail.AmountInWay = decimal.Parse(iDataReader["AmountInWay"].ToString());

            if (iDataReader["GSaleRequestID"] != DBNull.Value)
                EstimatePlanningDetail.GSaleRequestID = new Guid(iDataReader["GSaleRequestID"].ToString());

            EstimatePlanningDetail.SaleRequestNo = iDataReader["SaleRequestNo"].ToString();

            EstimatePlanningDetail.SaleReqCustName = iDataReader["SaleReqCustName"].ToString();

            if (iDataReader["CenterProjectId1"] != DBNull.Value)
                EstimatePlanningDetail.CenterProjectId1 = new Guid(iDataReader["CenterProjectId1"].ToString());

            EstimatePlanningDetail.VcpCode1 = iDataReader["VcpCode1"].ToString();

            EstimatePlanningDetail.VcpName1 = iDataReader["VcpName1"].ToString();

            if (iDataReader["CenterProjectId2"] != DBNull.Value)
                EstimatePlanningDetail.CenterProjectId2 = new Guid(iDataReader["CenterProjectId2"].ToString());

            EstimatePlanningDetail.VcpCode2 = iDataReader["VcpCode2"].ToString();

            EstimatePlanningDetail.VcpName2 = iDataReader["VcpName2"].ToString();

            if (iDataReader["MasrafUnitId"] != DBNull.Value)
                EstimatePlanningDetail.MasrafUnitId = new Guid(iDataReader["MasrafUnitId"].ToString());

            EstimatePlanningDetail.MasrafUnitCode = iDataReader["MasrafUnitCode"].ToString();

            EstimatePlanningDetail.MasrafUnitName = iDataReader["MasrafUnitName"].ToString();

            return EstimatePlanningDetail;
        }

        /// <summary>
        /// Sends the eight Guid references and two amounts of a detail line to the insert procedure
        /// and returns the key it reports. The model's own keys are not sent. Guid fields left at
        /// their default go as Guid.Empty, not NULL, unlike the key in DeleteByGEstimatePlanningID.
        /// </summary>
        public static Guid Insert(EstimatePlanningDetailModel EstimatePlanningDetail, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The optional connection, transaction and database name are passed to
            // ConfigureCommand unchanged, and it supplies the command used below.
            var SqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            SqlCommand.CommandText = "usp_IndEstimatePlanningDetailInsert";
            SqlCommand.CommandType = CommandType.StoredProcedure;

            SqlCommand.Parameters.AddWithValue("@GEstimatePlanningID", EstimatePlanningDetail.GEstimatePlanningID);
            SqlCommand.Parameters.AddWithValue("@GKalaID", EstimatePlanningDetail.GKalaID);
            SqlCommand.Parameters.AddWithValue("@GInvID", EstimatePlanningDetail.GInvID);
            SqlCommand.Parameters.AddWithValue("@GCbId", EstimatePlanningDetail.GCbId);
            SqlCommand.Parameters.AddWithValue("@Amount", EstimatePlanningDetail.Amount);
            SqlCommand.Parameters.AddWithValue("@AmountInWay", EstimatePlanningDetail.AmountInWay);
            SqlCommand.Parameters.AddWithValue("@GSaleRequestID", EstimatePlanningDetail.GSaleRequestID);
            SqlCommand.Parameters.AddWithValue("@CenterProjectId1", EstimatePlanningDetail.CenterProjectId1);
            SqlCommand.Parameters.AddWithValue("@CenterProjectId2", EstimatePlanningDetail.CenterProjectId2);
            SqlCommand.Parameters.AddWithValue("@MasrafUnitId", EstimatePlanningDetail.MasrafUnitId);

            // The procedure is expected to return the new row's key as its first column. A null or
            // non-Guid result makes the Guid constructor throw, and the connection is still closed.
            Guid resultGuid;
            try
            {
                resultGuid = new Guid(Convert.ToString(SqlCommand.ExecuteScalar()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(SqlCommand.Connection, sqlTran);
            }

            return resultGuid;
        }

        /// <summary>
        /// Returns every detail row the procedure yields for one parent, in the order the reader
        /// produces them. No matching rows give an empty list, never null. A default Guid is sent
        /// as Guid.Empty here, not as NULL.
        /// </summary>
        public static List<EstimatePlanningDetailModel> SelectByGEstimatePlanningID(Guid gEstimatePlanningID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var SqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            SqlCommand.CommandText = "usp_IndEstimatePlanningDetailSelectByGEstimatePlanningID";
            SqlCommand.CommandType = CommandType.StoredProcedure;

            SqlCommand.Parameters.AddWithValue("@GEstimatePlanningID", gEstimatePlanningID);

            IDataReader iDataReader = SqlCommand.ExecuteReader();

            var list = new List<EstimatePlanningDetailModel>();

            try
            {
                while (iDataReader.Read())
                {
                    list.Add(ConvertDataRowToObject(iDataReader));
                }
            }
            finally
            {
                // The reader is closed before the connection is released, because an open reader
                // keeps the connection busy.
                iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(SqlCommand.Connection, sqlTran);
            }

            return list;
        }

        /// <summary>
        /// Runs the delete procedure for one parent key. A default Guid is sent as NULL rather than
        /// Guid.Empty, so the procedure's handling of NULL decides that case.
        /// </summary>
        public static void DeleteByGEstimatePlanningID(Guid gEstimatePlanningID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var SqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            SqlCommand.CommandText = "usp_IndEstimatePlanningDetailDeleteByGEstimatePlanningID";
            SqlCommand.CommandType = CommandType.StoredProcedure;

            if (gEstimatePlanningID == default(Guid))
                SqlCommand.Parameters.AddWithValue("@GEstimatePlanningID", DBNull.Value);
            else
                SqlCommand.Parameters.AddWithValue("@GEstimatePlanningID", gEstimatePlanningID);

            try
            {
                SqlCommand.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(SqlCommand.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Returns an item's stock balance for a financial year: the sum of Varede minus the sum of
        /// Sadere over the View_SanadKala rows that match GKalaID and FinancialYear. For example,
        /// two rows with Varede 10 and 5 and Sadere 0 and 3 give 15 - 3 = 12. With no matching rows
        /// both sums are NULL, and ISNULL turns the result into 0.
        /// </summary>
        public static decimal SelectMojodi(Guid GKalaID, int FinancialYear, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string SqlStr = @"SELECT ISNULL(SUM(dbo.View_SanadKala.Varede) - SUM(dbo.View_SanadKala.Sadere), 0) AS Amount
	    FROM dbo.View_SanadKala WHERE GKalaID = @GKalaID AND FinancialYear = @FinancialYear";

            var SqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // The query is inline text rather than a procedure, and both filter values are bound
            // as parameters instead of being joined into the string.
            SqlCommand.CommandText = SqlStr;
            SqlCommand.Parameters.AddWithValue("@GKalaID", GKalaID);
            SqlCommand.Parameters.AddWithValue("@FinancialYear", FinancialYear);

            decimal Mojodi;
            try
            {
                // ExecuteScalar returns the single Amount column. Because of ISNULL it is not
                // DBNull, and its text is parsed back into a decimal.
                Mojodi = decimal.Parse(SqlCommand.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(SqlCommand.Connection, sqlTran);
            }

            return Mojodi;
        }
    }
}
