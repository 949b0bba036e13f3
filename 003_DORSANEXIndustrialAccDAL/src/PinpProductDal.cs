/*
 * Maps PinpProduct rows between SQL Server and PinpProductModel objects through stored procedures,
 * plus one inline query that proposes the next record number for a financial year. Every public
 * method gets its command from DorsanexConnectionManager.ConfigureCommand, passing the caller's
 * optional connection, transaction and database name. It then fills the parameters, executes, and
 * hands the command's connection and the transaction to CloseConnection. Reads go through
 * ConvertDataRowToObject. Writes go through AddEditableParameters, which Insert and Update share
 * so both procedures receive the same parameter set. An unset Guid is Guid.Empty in the model and
 * null in the database, and each direction converts between the two.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Provides data access methods for managing PinpProduct records.
    /// </summary>
    public sealed class PinpProductDAL
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PinpProductDAL"/> class.
        /// </summary>
        private PinpProductDAL()
        {

        }

        /// <summary>
        /// Converts the current row of the specified data reader to a <see cref="PinpProductModel"/> instance.
        /// </summary>
        /// <param name="iDataReader">The data reader positioned on a valid row.</param>
        /// <returns>A <see cref="PinpProductModel"/> object populated with the values from the current row.</returns>
        private static PinpProductModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            // A fresh model is the starting point, so any column that is null leaves its property
            // at the type default: 0 for numbers, false for flags, Guid.Empty for Guids.
            PinpProductModel PinpProduct = new PinpProductModel();

            // Each value column is turned into text and parsed back, so an int column holding 17
            // passes as "17" and ends as 17. The null check is needed because a database null
            // becomes empty text, and int.Parse of empty text throws.
            if (iDataReader["PinpProductID"] != DBNull.Value)
                PinpProduct.PinpProductID = int.Parse(iDataReader["PinpProductID"].ToString());

            // A null identifier keeps Guid.Empty, which Update turns back into a database null
            // when this model is saved.
            if (iDataReader["GPinpProductID"] != DBNull.Value)
                PinpProduct.GPinpProductID = new Guid(iDataReader["GPinpProductID"].ToString());
            // Text columns are read without a null check, because a database null converts to an
            // empty string; these properties are therefore never null after a read.
            PinpProduct.PinpProductNo = iDataReader["PinpProductNo"].ToString();
            PinpProduct.AtfNo = iDataReader["AtfNo"].ToString();
            // The date and the times below are kept as text in whatever string form the reader's
            // value produces for the column's type.
            PinpProduct.PinpProductDate = iDataReader["PinpProductDate"].ToString();

            if (iDataReader["GPinpFormulaId"] != DBNull.Value)
                PinpProduct.GPinpFormulaId = new Guid(iDataReader["GPinpFormulaId"].ToString());
            // AddEditableParameters sends only GPinpFormulaId, so FormulaCode and FormulaName are
            // filled on read and ignored on write.
            PinpProduct.FormulaCode = iDataReader["FormulaCode"].ToString();
            PinpProduct.FormulaName = iDataReader["FormulaName"].ToString();

            if (iDataReader["FinancialYear"] != DBNull.Value)
                PinpProduct.FinancialYear = int.Parse(iDataReader["FinancialYear"].ToString());
            PinpProduct.StartTime = iDataReader["StartTime"].ToString();
            PinpProduct.EndTime = iDataReader["EndTime"].ToString();
            PinpProduct.pDesc = iDataReader["pDesc"].ToString();

            if (iDataReader["GInvID"] != DBNull.Value)
                PinpProduct.GInvID = new Guid(iDataReader["GInvID"].ToString());
            // InvName is read only; only GInvID is written back.
            PinpProduct.InvName = iDataReader["InvName"].ToString();

            if (iDataReader["GPinpKalaID"] != DBNull.Value)
                PinpProduct.GPinpKalaID = new Guid(iDataReader["GPinpKalaID"].ToString());
            // KalaNo, KalaName, Vahed1 and the KalaSerialForce flag below are read only; only
            // GPinpKalaID is written back.
            PinpProduct.KalaNo = iDataReader["KalaNo"].ToString();
            PinpProduct.KalaName = iDataReader["KalaName"].ToString();
            PinpProduct.Vahed1 = iDataReader["Vahed1"].ToString();

            if (iDataReader["KalaSerialForce"] != DBNull.Value)
                PinpProduct.KalaSerialForce = bool.Parse(iDataReader["KalaSerialForce"].ToString());

            if (iDataReader["Amount"] != DBNull.Value)
                PinpProduct.Amount = decimal.Parse(iDataReader["Amount"].ToString());

            if (iDataReader["GKalaSecUnitID"] != DBNull.Value)
                PinpProduct.GKalaSecUnitID = new Guid(iDataReader["GKalaSecUnitID"].ToString());
            // SecUnitName is read only; only GKalaSecUnitID and SecUnitQuantity are written back.
            PinpProduct.SecUnitName = iDataReader["SecUnitName"].ToString();

            if (iDataReader["SecUnitQuantity"] != DBNull.Value)
                PinpProduct.SecUnitQuantity = decimal.Parse(iDataReader["SecUnitQuantity"].ToString());
            PinpProduct.SefareshNo = iDataReader["SefareshNo"].ToString();
            PinpProduct.RadyabiNo = iDataReader["RadyabiNo"].ToString();

            if (iDataReader["GProductionOrderId"] != DBNull.Value)
                PinpProduct.GProductionOrderId = new Guid(iDataReader["GProductionOrderId"].ToString());
            // GProductionOrderId is the only order value written back; OrderNo, OrderDate,
            // OrderCustNo and OrderCustName are populated on read only.
            PinpProduct.OrderNo = iDataReader["OrderNo"].ToString();
            PinpProduct.OrderDate = iDataReader["OrderDate"].ToString();
            PinpProduct.OrderCustNo = iDataReader["OrderCustNo"].ToString();
            PinpProduct.OrderCustName = iDataReader["OrderCustName"].ToString();

            if (iDataReader["HavePeymankar"] != DBNull.Value)
                PinpProduct.HavePeymankar = bool.Parse(iDataReader["HavePeymankar"].ToString());

            if (iDataReader["GCustomerID"] != DBNull.Value)
                PinpProduct.GCustomerID = new Guid(iDataReader["GCustomerID"].ToString());
            // CustNo and CustName are read only; only GCustomerID is written back.
            PinpProduct.CustNo = iDataReader["CustNo"].ToString();
            PinpProduct.CustName = iDataReader["CustName"].ToString();

            if (iDataReader["GCompanyID"] != DBNull.Value)
                PinpProduct.GCompanyID = new Guid(iDataReader["GCompanyID"].ToString());

            return PinpProduct;
        }

        /// <summary>
        /// Adds the editable fields of the specified PinpProduct to the command's parameters.
        /// </summary>
        /// <remarks>Null strings are passed as empty strings and empty Guids as database null values.</remarks>
        private static void AddEditableParameters(SqlCommand sqlCmd, PinpProductModel PinpProduct)
        {
            // Insert and Update both call this method, so each of their procedures must accept
            // every parameter added here, under these exact names.
            sqlCmd.Parameters.AddWithValue("@PinpProductNo", (object)PinpProduct.PinpProductNo ?? "");
            sqlCmd.Parameters.AddWithValue("@AtfNo", (object)PinpProduct.AtfNo ?? "");
            sqlCmd.Parameters.AddWithValue("@PinpProductDate", (object)PinpProduct.PinpProductDate ?? "");

            // new Guid() equals Guid.Empty, the value an unset or null-read Guid property holds.
            // Sending DBNull stores that reference as null rather than as Guid.Empty.
            if (PinpProduct.GPinpFormulaId == new Guid())
                sqlCmd.Parameters.AddWithValue("@GPinpFormulaId", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GPinpFormulaId", PinpProduct.GPinpFormulaId);

            // FinancialYear, Amount, SecUnitQuantity and HavePeymankar have no null mapping, so an
            // unset value goes out as 0 or false.
            sqlCmd.Parameters.AddWithValue("@FinancialYear", PinpProduct.FinancialYear);
            sqlCmd.Parameters.AddWithValue("@StartTime", (object)PinpProduct.StartTime ?? "");
            sqlCmd.Parameters.AddWithValue("@EndTime", (object)PinpProduct.EndTime ?? "");
            sqlCmd.Parameters.AddWithValue("@pDesc", (object)PinpProduct.pDesc ?? "");

            if (PinpProduct.GInvID == new Guid())
                sqlCmd.Parameters.AddWithValue("@GInvID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GInvID", PinpProduct.GInvID);

            if (PinpProduct.GPinpKalaID == new Guid())
                sqlCmd.Parameters.AddWithValue("@GPinpKalaID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GPinpKalaID", PinpProduct.GPinpKalaID);

            sqlCmd.Parameters.AddWithValue("@Amount", PinpProduct.Amount);

            if (PinpProduct.GKalaSecUnitID == new Guid())
                sqlCmd.Parameters.AddWithValue("@GKalaSecUnitID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GKalaSecUnitID", PinpProduct.GKalaSecUnitID);

            sqlCmd.Parameters.AddWithValue("@SecUnitQuantity", PinpProduct.SecUnitQuantity);
            sqlCmd.Parameters.AddWithValue("@SefareshNo", (object)PinpProduct.SefareshNo ?? "");
            sqlCmd.Parameters.AddWithValue("@RadyabiNo", (object)PinpProduct.RadyabiNo ?? "");

            if (PinpProduct.GProductionOrderId == new Guid())
                sqlCmd.Parameters.AddWithValue("@GProductionOrderId", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GProductionOrderId", PinpProduct.GProductionOrderId);

            sqlCmd.Parameters.AddWithValue("@HavePeymankar", PinpProduct.HavePeymankar);

            if (PinpProduct.GCustomerID == new Guid())
                sqlCmd.Parameters.AddWithValue("@GCustomerID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GCustomerID", PinpProduct.GCustomerID);

            if (PinpProduct.GCompanyID == new Guid())
                sqlCmd.Parameters.AddWithValue("@GCompanyID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GCompanyID", PinpProduct.GCompanyID);
        }

        /// <summary>
        /// Inserts a new PinpProduct record into the database.
        /// </summary>
        /// <returns>A Guid that uniquely identifies the newly inserted PinpProduct record.</returns>
        public static Guid Insert(PinpProductModel PinpProduct, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // ConfigureCommand's parameters are all optional. Later steps take the connection from
            // sqlCmd.Connection rather than from sqlcon, which may be null.
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_PinpProductInsert";
            sqlCmd.CommandType = CommandType.StoredProcedure;

            // No GPinpProductID is sent; the new identifier comes back as the scalar result.
            AddEditableParameters(sqlCmd, PinpProduct);

            Guid Result;
            try
            {
                // ExecuteScalar returns the first column of the first row. If there is no row,
                // Convert.ToString gives empty text and new Guid rejects it with FormatException.
                Result = new Guid(Convert.ToString(sqlCmd.ExecuteScalar()));
            }
            finally
            {
                // Because this runs in finally, CloseConnection is reached whether the scalar
                // succeeds or throws. Result is assigned only on success, so the return below is
                // reached only then.
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return Result;
        }

        /// <summary>
        /// Retrieves the PinpProduct record with the specified identifier.
        /// </summary>
        /// <returns>The matching PinpProductModel, or null if no record is found.</returns>
        public static PinpProductModel Select(Guid GPinpProductID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_PinpProductSelect";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            // The identifier is sent as is, including Guid.Empty. Update, by contrast, maps
            // Guid.Empty to null.
            sqlCmd.Parameters.AddWithValue("@GPinpProductID", GPinpProductID);

            IDataReader idr = null;

            PinpProductModel Result = null;
            try
            {
                idr = sqlCmd.ExecuteReader();
                // Only the first row is mapped and any further rows are ignored. When there are no
                // rows, Result stays null.
                if (idr.Read())
                    Result = ConvertDataRowToObject(idr);
            }
            finally
            {
                // idr is still null if ExecuteReader threw, so the check is needed. The reader is
                // closed before the connection is handed back.
                if (idr != null)
                    idr.Close();

                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return Result;
        }

        /// <summary>
        /// Retrieves the PinpProduct records matching the specified contractor flag, financial year and code.
        /// </summary>
        /// <returns>A list of PinpProductModel objects. The list is empty if no records are found.</returns>
        public static List<PinpProductModel> SelectAll(bool HavePeymankar, int FinancialYear, Guid GuCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_PinpProductSelectAll";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@HavePeymankar", HavePeymankar);
            sqlCmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            // GuCode is passed unchanged, including Guid.Empty; the procedure alone decides how
            // the three values filter the rows.
            sqlCmd.Parameters.AddWithValue("@GuCode", GuCode);

            List<PinpProductModel> Result = new List<PinpProductModel>();
            IDataReader idr = null;
            try
            {
                idr = sqlCmd.ExecuteReader();
                // One model is added per row, in the order the procedure returns them. No rows
                // leaves the list empty rather than null.
                while (idr.Read())
                    Result.Add(ConvertDataRowToObject(idr));
            }
            finally
            {
                // This is the same cleanup order as Select: the reader first, then the connection.
                if (idr != null)
                    idr.Close();

                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return Result;
        }

        /// <summary>
        /// Retrieves the PinpProduct record with the specified identifier as a DataSet.
        /// </summary>
        public static DataSet SelectAllByDataSet(Guid GPinpProductID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // This uses the same procedure as Select, but returns whatever ExecuteDataset builds
            // from its output instead of mapping the first row into a model.
            sqlCmd.CommandText = "usp_PinpProductSelect";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GPinpProductID", GPinpProductID);
            DataSet Result = DorsanexConnectionManager.ExecuteDataset(sqlCmd);
            // A DataSet holds its rows without a live connection, so the connection is handed back
            // as soon as it is filled.
            DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            return Result;
        }

        /// <summary>
        /// Updates an existing PinpProduct record in the database.
        /// </summary>
        public static void Update(PinpProductModel PinpProduct, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_PinpProductUpdate";
            sqlCmd.CommandType = CommandType.StoredProcedure;

            // The record to change is identified by GPinpProductID, and Guid.Empty goes out as
            // null. The editable fields follow exactly as in Insert.
            if (PinpProduct.GPinpProductID == new Guid())
                sqlCmd.Parameters.AddWithValue("@GPinpProductID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GPinpProductID", PinpProduct.GPinpProductID);

            AddEditableParameters(sqlCmd, PinpProduct);

            try
            {
                // The affected row count is discarded, so an identifier that matches nothing still
                // returns normally here.
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Deletes the PinpProduct record with the specified identifier.
        /// </summary>
        public static void Delete(Guid GPinpProductID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_PinpProductDelete";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            // The identifier is sent as is, and the affected row count is discarded, as in Update.
            sqlCmd.Parameters.AddWithValue("@GPinpProductID", GPinpProductID);
            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Returns the next PinpProduct number for the specified financial year, left-padded with zeros to five digits.
        /// </summary>
        public static string SelectNewCode(int FinancialYear, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // This is inline SQL rather than a procedure. ISNULL turns an empty year into 0, so
            // the first number is 1, and a highest PinpProductNo of "00042" casts to 42 and gives
            // 43. The CAST needs every PinpProductNo in that year to be numeric text.
            sqlCmd.CommandText = "SELECT ISNULL(MAX(CAST(PinpProductNo AS BIGINT)), 0) + 1 FROM PinpProduct WHERE FinancialYear = @FinancialYear";
            sqlCmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            string Result;
            try
            {
                // The aggregate always yields exactly one row, so ExecuteScalar returns a value
                // here. PadLeft pads to five characters without truncating: 43 becomes "00043",
                // and 123457 stays "123457".
                Result = sqlCmd.ExecuteScalar().ToString().PadLeft(5, '0');
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return Result;
        }
    }
}
