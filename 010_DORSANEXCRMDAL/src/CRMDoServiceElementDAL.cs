/*
 * Reads and writes CRMDoServiceElement records through stored procedures and maps reader rows to
 * CRMDoServiceElementModel objects. Each public method gets a command from
 * DorsanexConnectionManager.ConfigureCommand, using the optional connection, transaction and
 * database name. It names a stored procedure, adds parameters, executes, and then hands the
 * connection and transaction to CloseConnection. Most methods do that hand-off in a finally block.
 * Reader-based selects convert each row with ConvertDataRowToObject, and the write methods send
 * default Guid identifiers as database NULL.
 */
using DORSANEX.CRMModel;
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;

namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Holds no fields, so every call takes its connection, transaction and database context only
    /// from its own optional arguments, and calls do not share state inside this class.
    /// </summary>
    public sealed class CRMDoServiceElementDAL
    {

        #region -------------------- ConvertDataRowToObject --------------------------------
        /// <summary>
        /// Copies the reader's current row into a new model, so the caller must already have called
        /// Read() and got true. Columns that are database NULL are skipped and keep the model's
        /// default values.
        /// </summary>
        private static CRMDoServiceElementModel ConvertDataRowToObject(IDataReader iDataReader)
        {

            CRMDoServiceElementModel CRMDoServiceElementObject = new CRMDoServiceElementModel();
            // Nullable columns are checked against DBNull before parsing, because
            // DBNull.ToString() returns an empty string and the parse calls below would reject it.
            if (iDataReader["CRMDoServiceElementID"] != DBNull.Value)
                CRMDoServiceElementObject.CRMDoServiceElementID = int.Parse(iDataReader["CRMDoServiceElementID"].ToString());
            if (iDataReader["GCRMDoServiceElementID"] != DBNull.Value)
                CRMDoServiceElementObject.GCRMDoServiceElementID = new Guid(iDataReader["GCRMDoServiceElementID"].ToString());
            if (iDataReader["GCRMDoServiceID"] != DBNull.Value)
                CRMDoServiceElementObject.GCRMDoServiceID = new Guid(iDataReader["GCRMDoServiceID"].ToString());
            if (iDataReader["GSaleElementID"] != DBNull.Value)
                CRMDoServiceElementObject.GSaleElementID = new Guid(iDataReader["GSaleElementID"].ToString());
            // CalcKindCode, CalcPreority and ElementKindCode are parsed with no DBNull check. A
            // NULL in any of them reaches int.Parse as an empty string and throws FormatException,
            // ending the whole read.
            CRMDoServiceElementObject.CalcKindCode = int.Parse(iDataReader["CalcKindCode"].ToString());
            CRMDoServiceElementObject.CalcPreority = int.Parse(iDataReader["CalcPreority"].ToString());

            CRMDoServiceElementObject.ElementKindCode = int.Parse(iDataReader["ElementKindCode"].ToString());
            // A NULL name becomes an empty string rather than null, because DBNull.ToString() is
            // used directly.
            CRMDoServiceElementObject.ElementName = iDataReader["ElementName"].ToString();

            // Percent and price stay at the model's default when the column is NULL, so a NULL
            // price and a zero price cannot be told apart after conversion.
            if (iDataReader["ElementPercent"] != DBNull.Value)
                CRMDoServiceElementObject.ElementPercent = decimal.Parse(iDataReader["ElementPercent"].ToString());

            if (iDataReader["ElementPrice"] != DBNull.Value)
                CRMDoServiceElementObject.ElementPrice = decimal.Parse(iDataReader["ElementPrice"].ToString());
            return CRMDoServiceElementObject;
        }
        #endregion

        #region -------------------- Insert ------------------------------
        /// <summary>	
        /// Inserts CRMDoServiceElement record.	
        /// </summary>	
        /// <param name="CRMDoServiceElement">CRMDoServiceElementModel object.</param>	
        /// <returns>Returns the identifier of the inserted record.</returns>	
        public static Guid Insert(CRMDoServiceElementModel CRMDoServiceElement, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The caller's connection, transaction and database name pass straight through, so an
            // insert can run inside a transaction the caller owns.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMDoServiceElementInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            // A default Guid means the link was not set. It is sent as database NULL instead of a
            // real identifier.
            if (CRMDoServiceElement.GCRMDoServiceID == new Guid())
                cmd.Parameters.AddWithValue("@GCRMDoServiceID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCRMDoServiceID", CRMDoServiceElement.GCRMDoServiceID);
            if (CRMDoServiceElement.GSaleElementID == new Guid())
                cmd.Parameters.AddWithValue("@GSaleElementID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GSaleElementID", CRMDoServiceElement.GSaleElementID);
            // Percent and price have no NULL mapping and are always sent as the model's decimal
            // values, so zero is stored as zero.
            cmd.Parameters.AddWithValue("@ElementPercent", CRMDoServiceElement.ElementPercent);
            cmd.Parameters.AddWithValue("@ElementPrice", CRMDoServiceElement.ElementPrice);
            if (CRMDoServiceElement.GCompanyID == new Guid())
                cmd.Parameters.AddWithValue("@GCompanyID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCompanyID", CRMDoServiceElement.GCompanyID);
            // Only the service, sale element, percent, price and company are passed to the insert.
            // The new element's identifier comes back from the procedure instead of from the
            // model.
            Guid myResult;
            try
            {
                // The procedure must return the new identifier as the first column of the first
                // row. If no row comes back, Convert.ToString gives an empty string, and the Guid
                // constructor throws before CloseConnection runs in the finally block.
                myResult = new Guid(Convert.ToString(cmd.ExecuteScalar()));
            }
            finally
            {
                // CloseConnection gets the transaction so a connection enlisted in a caller's
                // transaction can stay open; it runs even when ExecuteScalar throws.
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return myResult;
        }
        #endregion

        #region --------------------- Select ----------------------------
        /// <summary>	
        /// Selects a single record from the CRMDoServiceElement table.	
        /// </summary>	
        /// <param name="gCRMDoServiceElementID">Identifier of the record.</param>	
        /// <returns>CRMDoServiceElementModel object holding record.</returns>	
        public static CRMDoServiceElementModel Select(Guid gCRMDoServiceElementID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMDoServiceElementSelect";
            cmd.CommandType = CommandType.StoredProcedure;
            // The identifier is passed as given, so a default Guid is sent as that value rather
            // than as NULL.
            cmd.Parameters.AddWithValue("@GCRMDoServiceElementID", gCRMDoServiceElementID);
            IDataReader myReader = null;
            CRMDoServiceElementModel CRMDoServiceElementModel = null;
            try
            {
                // Uses the reader only once. If the procedure returns more than one row, the rows
                // after the first are ignored.
                myReader = cmd.ExecuteReader();
                // When no row matches, the model stays null, and callers must check for null
                // before using the result.
                if (myReader.Read())
                    CRMDoServiceElementModel = ConvertDataRowToObject(myReader);
            }
            finally
            {
                // The reader is closed before the connection is handed back, because an open
                // reader blocks further commands on a connection that stays open for a
                // transaction.
                if (myReader != null)
                    myReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return CRMDoServiceElementModel;
        }
        /// <summary>	
        /// Selects the records of the CRMDoServiceElement table that belong to a service.	
        /// </summary>	
        /// <param name="gCRMDoServiceID">Identifier of the service.</param>	
        /// <returns>List of CRMDoServiceElementModel object holding records.</returns>	
        public static List<CRMDoServiceElementModel> SelectByGCRMDoServiceID(Guid gCRMDoServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Builds the same kind of command as Select but filters by the parent service
            // identifier. The procedure can return many rows.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMDoServiceElementSelectByGCRMDoServiceID";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCRMDoServiceID", gCRMDoServiceID);
            // The list is created before execution, so a service with no elements yields an empty
            // list, not null.
            List<CRMDoServiceElementModel> CRMDoServiceElementList = new List<CRMDoServiceElementModel>();
            IDataReader myReader = null;
            try
            {
                myReader = cmd.ExecuteReader();
                // Every returned row becomes one model in the order the procedure yields them.
                while (myReader.Read())
                    CRMDoServiceElementList.Add(ConvertDataRowToObject(myReader));
            }
            finally
            {
                if (myReader != null)
                    myReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return CRMDoServiceElementList;
        }

        /// <summary>
        /// Runs the same procedure as SelectByGCRMDoServiceID but through ExecuteScalar. It returns
        /// only the first column of the first row as a raw object, or null when the service has no
        /// rows.
        /// </summary>
        public static object SelectByGCRMDoServiceIDTop(Guid gCRMDoServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMDoServiceElementSelectByGCRMDoServiceID";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCRMDoServiceID", gCRMDoServiceID);
            object scalar;
            try
            {
                // ExecuteScalar reads the first value and discards the rest of the result, so no
                // reader has to be closed here.
                scalar = cmd.ExecuteScalar();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return scalar;
        }

        /// <summary>
        /// Loads every row returned by the select-all procedure into models, and returns an empty
        /// list when the table is empty.
        /// </summary>
        public static List<CRMDoServiceElementModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMDoServiceElementSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;
            List<CRMDoServiceElementModel> CRMDoServiceElementList = new List<CRMDoServiceElementModel>();
            IDataReader myReader = null;
            try
            {
                myReader = cmd.ExecuteReader();
                while (myReader.Read())
                    CRMDoServiceElementList.Add(ConvertDataRowToObject(myReader));
            }
            finally
            {
                if (myReader != null)
                    myReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return CRMDoServiceElementList;
        }

        /// <summary>	
        /// Selects all records from the CRMDoServiceElement table.	
        /// </summary>	
        /// <returns>DataSet holding records.</returns>	
        public static DataSet SelectAllByDataSet(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Uses the same procedure as SelectAll but returns its tables untyped in a DataSet,
            // without converting rows to models.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMDoServiceElementSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;
            // ExecuteDataset fills the DataSet before the connection is handed back on the next
            // line.
            DataSet myResult = DorsanexConnectionManager.ExecuteDataset(cmd);
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return myResult;

        }

        #endregion

        #region ------------------ Update -----------------------
        /// <summary>	
        /// Updates the CRMDoServiceElement table.	
        /// </summary>	
        /// <param name="CRMDoServiceElement">CRMDoServiceElement Model object.</param>	
        public static void Update(CRMDoServiceElementModel CRMDoServiceElement, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMDoServiceElementUpdate";
            cmd.CommandType = CommandType.StoredProcedure;
            // Sends both the integer and the Guid identifier of the element along with the same
            // fields used by Insert. Which one selects the row is decided inside the procedure.
            cmd.Parameters.AddWithValue("@CRMDoServiceElementID", CRMDoServiceElement.CRMDoServiceElementID);
            // The same default-Guid-to-NULL mapping as Insert applies to every Guid field,
            // including the element's own Guid identifier.
            if (CRMDoServiceElement.GCRMDoServiceElementID == new Guid())
                cmd.Parameters.AddWithValue("@GCRMDoServiceElementID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCRMDoServiceElementID", CRMDoServiceElement.GCRMDoServiceElementID);
            if (CRMDoServiceElement.GCRMDoServiceID == new Guid())
                cmd.Parameters.AddWithValue("@GCRMDoServiceID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCRMDoServiceID", CRMDoServiceElement.GCRMDoServiceID);
            if (CRMDoServiceElement.GSaleElementID == new Guid())
                cmd.Parameters.AddWithValue("@GSaleElementID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GSaleElementID", CRMDoServiceElement.GSaleElementID);
            // Percent and price are always written, so an unset decimal on the model overwrites
            // the stored value with zero.
            cmd.Parameters.AddWithValue("@ElementPercent", CRMDoServiceElement.ElementPercent);
            cmd.Parameters.AddWithValue("@ElementPrice", CRMDoServiceElement.ElementPrice);
            if (CRMDoServiceElement.GCompanyID == new Guid())
                cmd.Parameters.AddWithValue("@GCompanyID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCompanyID", CRMDoServiceElement.GCompanyID);
            try
            {
                // The affected-row count from ExecuteNonQuery is discarded, so updating an element
                // that does not exist raises no error here.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }
        #endregion

        #region ------------------ Delete -----------------------
        /// <summary>	
        /// Deletes the selected record from the CRMDoServiceElement table.	
        /// </summary>	
        /// <param name="gCRMDoServiceElementID">Identifier of the record.</param>	
        public static void Delete(Guid gCRMDoServiceElementID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMDoServiceElementDelete";
            cmd.CommandType = CommandType.StoredProcedure;
            // The identifier is sent unchanged, with no NULL mapping, so a default Guid is passed
            // as that value.
            cmd.Parameters.AddWithValue("@GCRMDoServiceElementID", gCRMDoServiceElementID);
            try
            {
                // The affected-row count is ignored, so deleting an element that does not exist
                // completes silently.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Removes all elements of one service in a single procedure call instead of one Delete per
        /// element. Passing the caller's transaction lets this join the other writes of the same
        /// unit of work.
        /// </summary>
        public static void DeleteByGCRMDoServiceID(Guid gCRMDoServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMDoServiceElementDeleteByGCRMDoServiceID";
            cmd.CommandType = CommandType.StoredProcedure;
            // The service identifier is passed without a default-Guid check, unlike the service
            // field in Insert and Update.
            cmd.Parameters.AddWithValue("@GCRMDoServiceID", gCRMDoServiceID);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }
        #endregion
    }
}
