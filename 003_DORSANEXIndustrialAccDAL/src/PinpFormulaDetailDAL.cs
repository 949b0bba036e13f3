/*
 * Maps formula line records (PinpFormulaDetailModel) to and from SQL Server through stored
 * procedures; each line refers to its parent formula through GPinpFormulaID. Insert writes one
 * line and returns the new Guid the procedure reports. SelectAll, SelectAllByDataSet and Delete
 * all take the parent GPinpFormulaID, not a line key. Every method gets its command from
 * DorsanexConnectionManager.ConfigureCommand, built from the optional connection, transaction and
 * database name. Each one hands the connection and transaction to CloseConnection in a finally
 * block. Row reads go through ConvertDataRowToObject, which applies the same DBNull handling to
 * every list it builds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    #region --------------------------------------===[ TABLE CLASS ]===---------------------------------------

    /// <summary>
    /// Class of PinpFormulaDetail methods
    /// </summary>
    public sealed class PinpFormulaDetailDAL
    {
        #region --------------------------------------[ Ctr ]---------------------------------------------

        /// <summary>
        /// constructor
        /// </summary>
        private PinpFormulaDetailDAL() { }


        #endregion

        #region --------------------------------------[ PrivateMethods ]-------------------------------------

        /// <summary>
        /// Used for convert datarow to object of classModel
        /// </summary>
        /// <param name="iDataReader">input value</param>
        /// <returns>return value</returns>
        private static PinpFormulaDetailModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            // Reads the current row of a reader the caller has already advanced with Read. Every
            // named column must be present in the result set, or the lookup by name throws.
            PinpFormulaDetailModel PinpFormula = new PinpFormulaDetailModel();

            // Nullable numbers and Guids are skipped when DBNull, leaving defaults. Each value is
            // parsed back from its ToString text under the current culture both ways, so an Amount
            // of 12.50 round-trips to 12.50.
            if (iDataReader["PinpFormulaDetailID"] != DBNull.Value) PinpFormula.PinpFormulaDetailID = int.Parse(iDataReader["PinpFormulaDetailID"].ToString());
            if (iDataReader["GPinpFormulaDetailID"] != DBNull.Value) PinpFormula.GPinpFormulaDetailID = new Guid(iDataReader["GPinpFormulaDetailID"].ToString());
            if (iDataReader["GPinpFormulaID"] != DBNull.Value) PinpFormula.GPinpFormulaID = new Guid(iDataReader["GPinpFormulaID"].ToString());
            if (iDataReader["GInvID"] != DBNull.Value) PinpFormula.GInvID = new Guid(iDataReader["GInvID"].ToString());
            // Text columns such as InvName, KalaName, KalaNo, Vahed1 and SecUnitName are read
            // through ToString with no DBNull check.
            PinpFormula.InvName = iDataReader["InvName"].ToString();
            if (iDataReader["GKalaID"] != DBNull.Value) PinpFormula.GKalaID = new Guid(iDataReader["GKalaID"].ToString());
            PinpFormula.KalaName = iDataReader["KalaName"].ToString();
            PinpFormula.KalaNo = iDataReader["KalaNo"].ToString();
            PinpFormula.Vahed1 = iDataReader["Vahed1"].ToString();
            if (iDataReader["Amount"] != DBNull.Value) PinpFormula.Amount = decimal.Parse(iDataReader["Amount"].ToString());
            if (iDataReader["GKalaSecUnitID"] != DBNull.Value) PinpFormula.GKalaSecUnitID = new Guid(iDataReader["GKalaSecUnitID"].ToString());
            PinpFormula.SecUnitName = iDataReader["SecUnitName"].ToString();
            if (iDataReader["SecUnitQuantity"] != DBNull.Value) PinpFormula.SecUnitQuantity = decimal.Parse(iDataReader["SecUnitQuantity"].ToString());
            // KalaPercent, KalaStandard, KalaLoss and the three price columns use the same DBNull
            // guard, so a NULL value reads back as 0 and cannot be told apart from a stored 0.
            if (iDataReader["KalaPercent"] != DBNull.Value) PinpFormula.KalaPercent = decimal.Parse(iDataReader["KalaPercent"].ToString());
            if (iDataReader["KalaStandard"] != DBNull.Value) PinpFormula.KalaStandard = decimal.Parse(iDataReader["KalaStandard"].ToString());
            if (iDataReader["KalaLoss"] != DBNull.Value) PinpFormula.KalaLoss = decimal.Parse(iDataReader["KalaLoss"].ToString());
            if (iDataReader["IngredientsPrice"] != DBNull.Value) PinpFormula.IngredientsPrice = decimal.Parse(iDataReader["IngredientsPrice"].ToString());
            if (iDataReader["PaymentPrice"] != DBNull.Value) PinpFormula.PaymentPrice = decimal.Parse(iDataReader["PaymentPrice"].ToString());
            if (iDataReader["OverheadPrice"] != DBNull.Value) PinpFormula.OverheadPrice = decimal.Parse(iDataReader["OverheadPrice"].ToString());

            return PinpFormula;
        }


        #endregion

        #region --------------------------------------[ PublicMethods ]--------------------------------------

        /// <summary>
        /// Insert a PinpFormulaDetail Item based on PinpFormulaDetail.
        /// </summary>
        /// <param name="PinpFormulaDetail">value of PinpFormulaDetail</param>
        /// <returns>return new Guid after insert</returns>
        public static Guid Insert(PinpFormulaDetailModel PinpFormulaDetail, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Writes one formula line; the procedure produces its key, so GPinpFormulaDetailID is
            // not sent.
            SqlCommand SqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            SqlCmd.CommandText = "usp_PinpFormulaDetailInsert";
            SqlCmd.CommandType = CommandType.StoredProcedure;

            // The parent GPinpFormulaID goes out as NULL when it is Guid.Empty, so a line built
            // before its formula has a key is sent without one. The procedure decides whether that
            // is accepted.
            if (PinpFormulaDetail.GPinpFormulaID == Guid.Empty) SqlCmd.Parameters.AddWithValue("@GPinpFormulaID", DBNull.Value);
            else SqlCmd.Parameters.AddWithValue("@GPinpFormulaID", PinpFormulaDetail.GPinpFormulaID);
            if (PinpFormulaDetail.GInvID == Guid.Empty) SqlCmd.Parameters.AddWithValue("@GInvID", DBNull.Value);
            else SqlCmd.Parameters.AddWithValue("@GInvID", PinpFormulaDetail.GInvID);
            if (PinpFormulaDetail.GKalaID == Guid.Empty) SqlCmd.Parameters.AddWithValue("@GKalaID", DBNull.Value);
            else SqlCmd.Parameters.AddWithValue("@GKalaID", PinpFormulaDetail.GKalaID);
            // All decimal fields, from Amount through OverheadPrice, are sent unchanged with no
            // NULL mapping, so a 0 is stored as 0.
            SqlCmd.Parameters.AddWithValue("@Amount", PinpFormulaDetail.Amount);
            if (PinpFormulaDetail.GKalaSecUnitID == Guid.Empty) SqlCmd.Parameters.AddWithValue("@GKalaSecUnitID", DBNull.Value);
            else SqlCmd.Parameters.AddWithValue("@GKalaSecUnitID", PinpFormulaDetail.GKalaSecUnitID);
            SqlCmd.Parameters.AddWithValue("@SecUnitQuantity", PinpFormulaDetail.SecUnitQuantity);
            SqlCmd.Parameters.AddWithValue("@KalaPercent", PinpFormulaDetail.KalaPercent);
            SqlCmd.Parameters.AddWithValue("@KalaStandard", PinpFormulaDetail.KalaStandard);
            SqlCmd.Parameters.AddWithValue("@KalaLoss", PinpFormulaDetail.KalaLoss);
            SqlCmd.Parameters.AddWithValue("@IngredientsPrice", PinpFormulaDetail.IngredientsPrice);
            SqlCmd.Parameters.AddWithValue("@PaymentPrice", PinpFormulaDetail.PaymentPrice);
            SqlCmd.Parameters.AddWithValue("@OverheadPrice", PinpFormulaDetail.OverheadPrice);


            Guid GPinpFormulaDetailID;
            try
            {
                // The new line key is read from the first column of the first row. If the
                // procedure returns no row or NULL, the text cannot be parsed and the Guid
                // constructor throws, while the finally block still releases the connection.
                GPinpFormulaDetailID = new Guid(Convert.ToString(SqlCmd.ExecuteScalar()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(SqlCmd.Connection, sqlTran);
            }

            return GPinpFormulaDetailID;
        }



        /// <summary>
        /// Select all records from the PinpFormulaDetail table by GPinpFormulaID.
        /// </summary>
        /// <returns>all PinpFormulaDetail</returns>
        public static List<PinpFormulaDetailModel> SelectAll(Guid GPinpFormulaID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand SqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            SqlCmd.CommandText = "usp_PinpFormulaDetailSelectAll";
            SqlCmd.CommandType = CommandType.StoredProcedure;
            // Takes the parent formula key, so the result holds the procedure's rows for that
            // formula in the order it returns them. The list comes back empty, not null, when none
            // match.
            SqlCmd.Parameters.AddWithValue("@GPinpFormulaID", GPinpFormulaID);

            IDataReader iDataReader = null;

            List<PinpFormulaDetailModel> PinpFormularList = new List<PinpFormulaDetailModel>();
            try
            {
                iDataReader = SqlCmd.ExecuteReader();
                while (iDataReader.Read()) PinpFormularList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                // The reader is closed before the connection is handed back. It is still null if
                // ExecuteReader itself threw, hence the check.
                if (iDataReader != null) iDataReader.Close();

                DorsanexConnectionManager.CloseConnection(SqlCmd.Connection, sqlTran);
            }

            return PinpFormularList;
        }

        /// <summary>
        /// Delete records from the PinpFormulaDetail table by GPinpFormulaID.
        /// </summary>
        /// <param name="GPinpFormulaID">PinpFormulaID</param>
        public static void Delete(Guid GPinpFormulaID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand SqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            SqlCmd.CommandText = "usp_PinpFormulaDetailDelete";
            SqlCmd.CommandType = CommandType.StoredProcedure;
            // The parameter is the parent formula key, not a line key, so this call does not
            // target one line by its own Guid.
            SqlCmd.Parameters.AddWithValue("@GPinpFormulaID", GPinpFormulaID);

            try
            {
                // The affected-row count is ignored, so a parent key with no lines is not
                // reported.
                SqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(SqlCmd.Connection, sqlTran);
            }
        }


        /// <summary>
        /// Select all records from the PinpFormulaDetail table by DataSet
        /// </summary>
        /// <returns>all PinpFormulaDetail</returns>
        public static DataSet SelectAllByDataSet(Guid GPinpFormulaID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand SqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // Uses the same procedure and parameter as SelectAll, but the rows come back as a
            // DataSet from ExecuteDataset instead of as models.
            SqlCmd.CommandText = "usp_PinpFormulaDetailSelectAll";
            SqlCmd.CommandType = CommandType.StoredProcedure;
            SqlCmd.Parameters.AddWithValue("@GPinpFormulaID", GPinpFormulaID);

            DataSet PinpFormulaDetailSet;
            try
            {
                PinpFormulaDetailSet = DorsanexConnectionManager.ExecuteDataset(SqlCmd);
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(SqlCmd.Connection, sqlTran);
            }

            return PinpFormulaDetailSet;
        }
        #endregion

    }

    #endregion


}
