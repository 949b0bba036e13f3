/*
 * Maps formula header records between PinpFormulaModel and SQL Server, mostly through stored
 * procedures, with one inline UPDATE for the status column. Each public method gets a command from
 * DorsanexConnectionManager.ConfigureCommand, built from the optional connection, transaction and
 * database name. It then binds parameters, runs the command and hands the command's connection and
 * the transaction back to CloseConnection, in a finally block everywhere except UpdateStatus. Both
 * read paths that build models go through ConvertDataRowToObject, so single-row and list queries
 * fill models the same way. Insert and Update share one rule for absent values: null text goes out
 * as an empty string and Guid.Empty goes out as DBNull.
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
    /// Class of PinpFormula methods
    /// </summary>
    public sealed class PinpFormulaDAL
    {
        #region --------------------------------------[ Ctr ]---------------------------------------------

        /// <summary>
        /// constructor
        /// </summary>
        private PinpFormulaDAL() { }


        #endregion

        #region --------------------------------------[ PrivateMethods ]-------------------------------------

        /// <summary>
        /// Used for convert datarow to object of classModel
        /// </summary>
        /// <param name="iDataReader">input value</param>
        /// <returns>return value</returns>
        private static PinpFormulaModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            // Builds a model from the reader's current row, so the caller must already have called
            // Read and got true. Every column named here must exist in the result set, because a
            // lookup by a missing name throws.
            PinpFormulaModel PinpFormula = new PinpFormulaModel();

            // Each nullable key or number is guarded against DBNull, which leaves the model's
            // default when the column is NULL. Values are parsed back from their string form, so
            // an int column holding 42 becomes the text "42" and then 42 again.
            if (iDataReader["PinpFormulaID"] != DBNull.Value)           PinpFormula.PinpFormulaID = int.Parse(iDataReader["PinpFormulaID"].ToString());
            if (iDataReader["GPinpFormulaID"] != DBNull.Value)          PinpFormula.GPinpFormulaID = new Guid(iDataReader["GPinpFormulaID"].ToString());
            // Text columns get no DBNull check; the value is taken through ToString as it stands
            // and assigned directly.
            PinpFormula.FormulaCode = iDataReader["FormulaCode"].ToString();
            PinpFormula.FormulaName = iDataReader["FormulaName"].ToString();
            if (iDataReader["GInvID"] != DBNull.Value) PinpFormula.GInvID = new Guid(iDataReader["GInvID"].ToString());
            PinpFormula.InvName = iDataReader["InvName"].ToString();
            if (iDataReader["GPinpKalaID"] != DBNull.Value) PinpFormula.GPinpKalaID = new Guid(iDataReader["GPinpKalaID"].ToString());
            PinpFormula.KalaNo = iDataReader["KalaNo"].ToString();

            PinpFormula.KalaName = iDataReader["KalaName"].ToString();
            PinpFormula.Vahed1 = iDataReader["Vahed1"].ToString();
            // decimal.Parse reads text that ToString produced under the same current culture, so
            // the decimal separator written out is the one expected on parse.
            if (iDataReader["Amount"] != DBNull.Value) PinpFormula.Amount = decimal.Parse(iDataReader["Amount"].ToString());
            if (iDataReader["GKalaSecUnitID"] != DBNull.Value) PinpFormula.GKalaSecUnitID = new Guid(iDataReader["GKalaSecUnitID"].ToString());
            PinpFormula.SecUnitName = iDataReader["SecUnitName"].ToString();
            if (iDataReader["SecUnitQuantity"] != DBNull.Value) PinpFormula.SecUnitQuantity = decimal.Parse(iDataReader["SecUnitQuantity"].ToString());
            // The status value must fit a byte (0 to 255), or byte.Parse throws an
            // OverflowException.
            if (iDataReader["FormulaStatusCode"] != DBNull.Value)       PinpFormula.FormulaStatusCode = byte.Parse(iDataReader["FormulaStatusCode"].ToString());
            if (iDataReader["GProductionOrderId"] != DBNull.Value)      PinpFormula.GProductionOrderId = new Guid(iDataReader["GProductionOrderId"].ToString());
            PinpFormula.OrderNo = iDataReader["OrderNo"].ToString();
            if (iDataReader["GCustomerID"] != DBNull.Value) PinpFormula.GCustomerID = new Guid(iDataReader["GCustomerID"].ToString());
            PinpFormula.CustNo = iDataReader["CustNo"].ToString();
            PinpFormula.CustName = iDataReader["CustName"].ToString();
            if (iDataReader["GCompanyID"] != DBNull.Value) PinpFormula.GCompanyID = new Guid(iDataReader["GCompanyID"].ToString());

            return PinpFormula;
        }


        #endregion

        #region --------------------------------------[ PublicMethods ]--------------------------------------

        /// <summary>
        /// Insert a PinpFormula Item based on PinpFormula.
        /// </summary>
        /// <param name="PinpFormula">value of PinpFormula</param>
        /// <returns>return new Guid after insert</returns>
        public static Guid Insert(PinpFormulaModel PinpFormula, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // ConfigureCommand receives the optional connection, transaction and database name.
            // The command it returns carries the connection that is later handed to
            // CloseConnection.
            SqlCommand SqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            SqlCmd.CommandText = "usp_PinpFormulaInsert";
            SqlCmd.CommandType = CommandType.StoredProcedure;

            // A null code or name is sent as an empty string, so the procedure never receives NULL
            // for these two parameters.
            if (PinpFormula.FormulaCode == null)        SqlCmd.Parameters.AddWithValue("@FormulaCode", "");
            else SqlCmd.Parameters.AddWithValue("@FormulaCode", PinpFormula.FormulaCode);
            if (PinpFormula.FormulaName == null)        SqlCmd.Parameters.AddWithValue("@FormulaName", "");
            else SqlCmd.Parameters.AddWithValue("@FormulaName", PinpFormula.FormulaName);
            // Guid.Empty marks an unset reference and is sent as DBNull, which reaches the
            // procedure as SQL NULL; any other Guid is sent unchanged.
            if (PinpFormula.GInvID == Guid.Empty) SqlCmd.Parameters.AddWithValue("@GInvID", DBNull.Value);
            else SqlCmd.Parameters.AddWithValue("@GInvID", PinpFormula.GInvID);
            if (PinpFormula.GPinpKalaID == Guid.Empty) SqlCmd.Parameters.AddWithValue("@GPinpKalaID", DBNull.Value);
            else SqlCmd.Parameters.AddWithValue("@GPinpKalaID", PinpFormula.GPinpKalaID);
            // Amount, SecUnitQuantity and FormulaStatusCode are value types with no unset marker,
            // so a zero is sent as a real 0 rather than NULL.
            SqlCmd.Parameters.AddWithValue("@Amount", PinpFormula.Amount);
            if (PinpFormula.GKalaSecUnitID == Guid.Empty) SqlCmd.Parameters.AddWithValue("@GKalaSecUnitID", DBNull.Value);
            else SqlCmd.Parameters.AddWithValue("@GKalaSecUnitID", PinpFormula.GKalaSecUnitID);
            SqlCmd.Parameters.AddWithValue("@SecUnitQuantity", PinpFormula.SecUnitQuantity);
            SqlCmd.Parameters.AddWithValue("@FormulaStatusCode", PinpFormula.FormulaStatusCode);
            if (PinpFormula.GProductionOrderId == Guid.Empty)   SqlCmd.Parameters.AddWithValue("@GProductionOrderId", DBNull.Value);
            else SqlCmd.Parameters.AddWithValue("@GProductionOrderId", PinpFormula.GProductionOrderId);
            if (PinpFormula.GCustomerID == Guid.Empty) SqlCmd.Parameters.AddWithValue("@GCustomerID", DBNull.Value);
            else SqlCmd.Parameters.AddWithValue("@GCustomerID", PinpFormula.GCustomerID);
            if (PinpFormula.GCompanyID == Guid.Empty) SqlCmd.Parameters.AddWithValue("@GCompanyID", DBNull.Value);
            else SqlCmd.Parameters.AddWithValue("@GCompanyID", PinpFormula.GCompanyID);
            
            // No GPinpFormulaID parameter is sent; the new key is taken from the first column of
            // the first row the procedure returns.
            Guid GPinpFormulaID;
            try
            {
                // The scalar is converted to text and parsed as a Guid. If the procedure returns
                // no row or NULL, the text cannot be parsed and the Guid constructor throws a
                // FormatException.
                GPinpFormulaID = new Guid(Convert.ToString(SqlCmd.ExecuteScalar()));
            }
            finally
            {
                // The connection is released whether or not ExecuteScalar succeeds.
                DorsanexConnectionManager.CloseConnection(SqlCmd.Connection, sqlTran);
            }

            return GPinpFormulaID;
        }


        /// <summary>
        /// Select a record from the PinpFormula table by GPinpFormulaID.
        /// </summary>
        /// <param name="GPinpFormulaID">value of GPinpFormulaID</param>
        /// <returns>return a record as an PinpFormula</returns>
        public static PinpFormulaModel Select(Guid GPinpFormulaID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Looks up one header row by its Guid key and returns it as a model.
            SqlCommand SqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            SqlCmd.CommandText = "usp_PinpFormulaSelect";
            SqlCmd.CommandType = CommandType.StoredProcedure;         

		    // Unlike Insert and Update, the key is not mapped from Guid.Empty to DBNull here; it
		    // is sent exactly as given.
		    SqlCmd.Parameters.AddWithValue("@GPinpFormulaID", GPinpFormulaID);

            IDataReader iDataReader = null;

            PinpFormulaModel PinpFormula = null;
            try
            {
                iDataReader = SqlCmd.ExecuteReader();
                // Only the first row is read. If the procedure returns none, the method returns
                // null, so callers must check for null before using the result.
                if (iDataReader.Read()) PinpFormula = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                // The reader is closed before the connection is released. It stays null when
                // ExecuteReader itself throws, which is why it is checked first.
                if (iDataReader != null) iDataReader.Close();

                DorsanexConnectionManager.CloseConnection(SqlCmd.Connection, sqlTran);
            }

            return PinpFormula;
        }


        /// <summary>
        /// Select all records from the PinpFormula table.
        /// </summary>
        /// <returns>all PinpFormula</returns>
        public static List<PinpFormulaModel> SelectAll(Guid GuCode, byte FormulaStatusCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand SqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            SqlCmd.CommandText = "usp_PinpFormulaSelectAll";
            SqlCmd.CommandType = CommandType.StoredProcedure;
		    // GuCode and FormulaStatusCode are passed straight to the procedure, which decides how
		    // they filter. The list comes back empty, never null, when no rows match.
		    SqlCmd.Parameters.AddWithValue("@GuCode", GuCode);
            SqlCmd.Parameters.AddWithValue("@FormulaStatusCode", FormulaStatusCode);

            List<PinpFormulaModel> PinpFormularList = new List<PinpFormulaModel>();

            IDataReader iDataReader = null;
            try
            {
                iDataReader = SqlCmd.ExecuteReader();
                while (iDataReader.Read()) PinpFormularList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                // This cleanup also runs if ConvertDataRowToObject throws partway through, and the
                // exception then discards any rows already added to the list.
                if (iDataReader != null) iDataReader.Close();

                DorsanexConnectionManager.CloseConnection(SqlCmd.Connection, sqlTran);
            }

            return PinpFormularList;
        }


        /// <summary>
        /// Select a record from the PinpFormula table by DataSet
        /// </summary>
        /// <returns>the PinpFormula as a DataSet</returns>
        public static DataSet SelectAllByDataSet(Guid GPinpFormulaID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand SqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // Runs the same procedure with the same key as Select, but returns the raw result as a
            // DataSet from ExecuteDataset instead of a model.
            SqlCmd.CommandText      = "usp_PinpFormulaSelect";
            SqlCmd.CommandType      = CommandType.StoredProcedure;
		    SqlCmd.Parameters.AddWithValue("@GPinpFormulaID", GPinpFormulaID);

            DataSet PinpFormularDataSet;
            try
            {
                PinpFormularDataSet = DorsanexConnectionManager.ExecuteDataset(SqlCmd);
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(SqlCmd.Connection, sqlTran);
            }

            return PinpFormularDataSet;
        }


        /// <summary>
        /// Update a record in the PinpFormula table.
        /// </summary>
        /// <param name="PinpFormula">value of PinpFormula</param>
        public static void Update(PinpFormulaModel PinpFormula, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand SqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            SqlCmd.CommandText = "usp_PinpFormulaUpdate";
            SqlCmd.CommandType = CommandType.StoredProcedure;

            // Sends the same parameters as Insert, with the same null and Guid.Empty rules, plus
            // the GPinpFormulaID key; an empty key goes out as NULL.
            if (PinpFormula.GPinpFormulaID == Guid.Empty) SqlCmd.Parameters.AddWithValue("@GPinpFormulaID", DBNull.Value);
            else SqlCmd.Parameters.AddWithValue("@GPinpFormulaID", PinpFormula.GPinpFormulaID);
            if (PinpFormula.FormulaCode == null)        SqlCmd.Parameters.AddWithValue("@FormulaCode", "");
            else SqlCmd.Parameters.AddWithValue("@FormulaCode", PinpFormula.FormulaCode);
            if (PinpFormula.FormulaName == null)        SqlCmd.Parameters.AddWithValue("@FormulaName", "");
            else SqlCmd.Parameters.AddWithValue("@FormulaName", PinpFormula.FormulaName);
            if (PinpFormula.GInvID == Guid.Empty) SqlCmd.Parameters.AddWithValue("@GInvID", DBNull.Value);
            else SqlCmd.Parameters.AddWithValue("@GInvID", PinpFormula.GInvID);
            if (PinpFormula.GPinpKalaID == Guid.Empty) SqlCmd.Parameters.AddWithValue("@GPinpKalaID", DBNull.Value);
            else SqlCmd.Parameters.AddWithValue("@GPinpKalaID", PinpFormula.GPinpKalaID);
            SqlCmd.Parameters.AddWithValue("@Amount", PinpFormula.Amount);
            if (PinpFormula.GKalaSecUnitID == Guid.Empty) SqlCmd.Parameters.AddWithValue("@GKalaSecUnitID", DBNull.Value);
            else SqlCmd.Parameters.AddWithValue("@GKalaSecUnitID", PinpFormula.GKalaSecUnitID);
            SqlCmd.Parameters.AddWithValue("@SecUnitQuantity", PinpFormula.SecUnitQuantity);
            SqlCmd.Parameters.AddWithValue("@FormulaStatusCode", PinpFormula.FormulaStatusCode);
            if (PinpFormula.GProductionOrderId == Guid.Empty)SqlCmd.Parameters.AddWithValue("@GProductionOrderId", DBNull.Value);
            else SqlCmd.Parameters.AddWithValue("@GProductionOrderId", PinpFormula.GProductionOrderId);
            if (PinpFormula.GCustomerID == Guid.Empty) SqlCmd.Parameters.AddWithValue("@GCustomerID", DBNull.Value);
            else SqlCmd.Parameters.AddWithValue("@GCustomerID", PinpFormula.GCustomerID);
            if (PinpFormula.GCompanyID == Guid.Empty) SqlCmd.Parameters.AddWithValue("@GCompanyID", DBNull.Value);
            else SqlCmd.Parameters.AddWithValue("@GCompanyID", PinpFormula.GCompanyID);

            try
            {
                // The affected-row count is discarded, so an update whose key matches no row
                // returns normally unless the procedure itself raises an error.
                SqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(SqlCmd.Connection, sqlTran);
            }
        }


        /// <summary>
        /// Delete a record from the PinpFormula table by GPinpFormulaID.
        /// </summary>
        /// <param name="GPinpFormulaID">PinpFormulaID</param>
        public static void Delete(Guid GPinpFormulaID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand SqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            SqlCmd.CommandText = "usp_PinpFormulaDelete";
            SqlCmd.CommandType = CommandType.StoredProcedure;
            SqlCmd.Parameters.AddWithValue("@GPinpFormulaID", GPinpFormulaID);

            try
            {
                // As in Update, the row count is ignored, so deleting a key that does not exist is
                // not reported here unless the procedure raises an error.
                SqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(SqlCmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Update in the PinpFormula.
        /// </summary>        
        public static void UpdateStatus(Guid GPinpFormulaID, byte FormulaStatusCode,
                      SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Changes only FormulaStatusCode through a parameterized inline statement. CommandType
            // is left at its default of Text, which this SQL string needs.
            string SqlCmdComm = "UPDATE PinpFormula SET FormulaStatusCode = @FormulaStatusCode WHERE GPinpFormulaID = @GPinpFormulaID";
            SqlCommand SqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            SqlCmd.CommandText = SqlCmdComm;
            SqlCmd.Parameters.AddWithValue("@GPinpFormulaID", GPinpFormulaID);
            SqlCmd.Parameters.AddWithValue("@FormulaStatusCode", FormulaStatusCode);

            // The row count is ignored, so an unknown GPinpFormulaID changes nothing and raises
            // nothing.
            SqlCmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(SqlCmd.Connection, sqlTran);
        }

        #endregion

    }

    #endregion


}
