/*
 * Reads and writes factor service element rows through stored procedures and maps result rows to
 * CRMFactorServiceElementModel objects. Each public method gets a command from
 * DorsanexConnectionManager.ConfigureCommand, using the optional connection, transaction and
 * database name the caller passes, and sets the procedure name and parameters. It then executes
 * the command and hands the command's connection and the same transaction to CloseConnection.
 * Readers are closed before that call, and every method but SelectAllByDataSet makes the call in a
 * finally block. Every reader-based method builds its models through ConvertDataRowToObject, so
 * column names and null handling are defined in one place.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    public sealed class CRMFactorServiceElementDAL
    {
        #region Members:

        /// <summary>
        /// Convert DataRow to CRMFactorServiceElementModel:
        /// </summary>
        /// <param name="iDataReader"></param>
        /// <returns></returns>
        static CRMFactorServiceElementModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            // Copies one current reader row into a new model, reading columns by name. Columns
            // that may be NULL are checked against DBNull first and keep the model's defaults when
            // NULL. ElementName is copied unchecked, and DBNull.ToString() yields an empty string.
            // CalcKindCode, CalcPreority and ElementKindCode are parsed without a check, so a NULL
            // there becomes an empty string and int.Parse throws a FormatException. GCompanyID is
            // not read here, so it keeps its default on every loaded model.
            CRMFactorServiceElementModel CRMFactorServiceElement = new CRMFactorServiceElementModel();
            // Values go through ToString and are parsed back, so an int column holding 42 becomes
            // "42" and then 42.
            if (iDataReader["CRMFactorServiceElementID"] != System.DBNull.Value)
                CRMFactorServiceElement.CRMFactorServiceElementID = int.Parse(iDataReader["CRMFactorServiceElementID"].ToString());
            if (iDataReader["GCRMFactorServiceElementID"] != System.DBNull.Value)
                CRMFactorServiceElement.GCRMFactorServiceElementID = new Guid(iDataReader["GCRMFactorServiceElementID"].ToString());
            if (iDataReader["GCRMFactorServiceID"] != System.DBNull.Value)        
                CRMFactorServiceElement.GCRMFactorServiceID = new Guid(iDataReader["GCRMFactorServiceID"].ToString());
            if (iDataReader["GSaleElementID"] != System.DBNull.Value)        
                CRMFactorServiceElement.GSaleElementID = new Guid(iDataReader["GSaleElementID"].ToString());
            CRMFactorServiceElement.ElementName = iDataReader["ElementName"].ToString();
            CRMFactorServiceElement.CalcKindCode = int.Parse(iDataReader["CalcKindCode"].ToString());
            CRMFactorServiceElement.CalcPreority = int.Parse(iDataReader["CalcPreority"].ToString());
            CRMFactorServiceElement.ElementKindCode = int.Parse(iDataReader["ElementKindCode"].ToString());
            if (iDataReader["ElementPercent"] != System.DBNull.Value)
                CRMFactorServiceElement.ElementPercent = decimal.Parse(iDataReader["ElementPercent"].ToString());
            if (iDataReader["ElementPrice"] != System.DBNull.Value)
                CRMFactorServiceElement.ElementPrice = decimal.Parse(iDataReader["ElementPrice"].ToString());

            return CRMFactorServiceElement;
        }
        #endregion

        #region  Methods:
        // <summary>
		/// Insert the CRMFactorServiceElement.
		/// </summary>
        /// <param name="gCRMFactorServiceID">gCRMFactorServiceID: </param>
        /// <param name="gSaleElementID">gSaleElementID: </param>
        /// <param name="elementPercent">elementPercent: </param>
        /// <param name="elementPrice">elementPrice: </param>
        /// <param name="gCompanyID">gCompanyID: </param>
        public static Guid Insert(CRMFactorServiceElementModel CRMFactorServiceElement, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Only the parent id, sale element id, percent, price and company id are sent; the
            // name and the calc fields are not passed to the procedure.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMFactorServiceElementInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            // Guid.Empty stands for an unset id and is sent as SQL NULL, so a model created
            // without a parent service passes @GCRMFactorServiceID = NULL.
            if (CRMFactorServiceElement.GCRMFactorServiceID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GCRMFactorServiceID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCRMFactorServiceID", CRMFactorServiceElement.GCRMFactorServiceID);
            if (CRMFactorServiceElement.GSaleElementID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GSaleElementID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GSaleElementID", CRMFactorServiceElement.GSaleElementID);
            // Percent and price are sent as they are, with no empty-to-NULL mapping, so a zero
            // value reaches the procedure as 0.
            cmd.Parameters.AddWithValue("@ElementPercent", CRMFactorServiceElement.ElementPercent);
            cmd.Parameters.AddWithValue("@ElementPrice", CRMFactorServiceElement.ElementPrice);
            if (CRMFactorServiceElement.GCompanyID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GCompanyID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCompanyID", CRMFactorServiceElement.GCompanyID);

            Guid ID;
            try
            {
                // ExecuteScalar returns the first column of the first row the procedure selects.
                // If it returns null, Convert.ToString gives an empty string and the Guid
                // constructor throws a FormatException, and the finally block still runs.
                ID = new Guid(Convert.ToString(cmd.ExecuteScalar()));
            }
            finally
            {
                // Also reached when the command throws, so the connection is released in that case.
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return ID;
        }

        // <summary>
        /// Select the CRMFactorServiceElementModel By PrimaryKeys.
        /// </summary>
        /// <param name="GCRMFactorServiceElementID">Primary Key.</param>
        /// <returns>CRMFactorServiceElementModel</returns>
        public static CRMFactorServiceElementModel Select(Guid gCRMFactorServiceElementID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMFactorServiceElementSelect";
            cmd.CommandType = CommandType.StoredProcedure;
            // The key is sent even when it is Guid.Empty; no NULL mapping is done here.
            cmd.Parameters.AddWithValue("@GCRMFactorServiceElementID", gCRMFactorServiceElementID);
            IDataReader iDataReader = null;
            CRMFactorServiceElementModel CRMFactorServiceElement = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                // Only the first row is mapped; the result stays null when the procedure returns
                // no rows.
                if (iDataReader.Read())
                    CRMFactorServiceElement = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                // The reader stays null if ExecuteReader throws, so the guard avoids a
                // NullReferenceException that would hide the original error.
                if (iDataReader != null)
                    iDataReader.Close();
                // The reader is closed first because the connection is still in use by an open
                // reader.
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return CRMFactorServiceElement;
        }

        // <summary>
        /// Select the CRMFactorServiceElementModel By GCRMFactorServiceID.
        /// </summary>
        /// <param name="gCRMFactorServiceID">Primary Key.</param>
        /// <returns>List<CRMFactorServiceElementModel></returns>
        public static List<CRMFactorServiceElementModel> SelectByGCRMFactorServiceID(Guid gCRMFactorServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMFactorServiceElementSelectByGCRMFactorServiceID";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCRMFactorServiceID", gCRMFactorServiceID);
            // The list is created before execution, so a parent with no elements yields an empty
            // list rather than null.
            List<CRMFactorServiceElementModel> CRMFactorServiceElementCol = new List<CRMFactorServiceElementModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                // Every returned row becomes one model, in the order the procedure returns them.
                while (iDataReader.Read())
                {
                    CRMFactorServiceElementCol.Add(ConvertDataRowToObject(iDataReader));
                }
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return CRMFactorServiceElementCol;
        }

        /// <summary>
        /// Select [usp_CRMFactorServiceElementSelectByGCRMFactorServiceID] Top 1:
        /// </summary>
        /// <param name="gCRMFactorServiceID"></param>
        /// <param name="SqlCon"></param>
        /// <param name="sqlTran"></param>
        /// <param name="DatabaseName"></param>
        /// <returns></returns>
        public static object SelectByGCRMFactorServiceIDTop(Guid gCRMFactorServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Runs the same procedure as SelectByGCRMFactorServiceID but uses ExecuteScalar. It
            // returns only the first column of the first row as an unconverted object, or null
            // when there are no rows.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMFactorServiceElementSelectByGCRMFactorServiceID";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCRMFactorServiceID", gCRMFactorServiceID);
            object res;
            try
            {
                res = cmd.ExecuteScalar();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return res;
        }

		// <summary>
		/// Select All the CRMFactorServiceElementModel:
		/// </summary>
        /// <returns>List<CRMFactorServiceElementModel></returns>
        public static List<CRMFactorServiceElementModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Same row mapping as SelectByGCRMFactorServiceID but with no filter parameter; an
            // empty table gives an empty list.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMFactorServiceElementSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;
            List<CRMFactorServiceElementModel> CRMFactorServiceElementCol = new List<CRMFactorServiceElementModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read())
                {
                    CRMFactorServiceElementCol.Add(ConvertDataRowToObject(iDataReader));
                }
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return CRMFactorServiceElementCol;
        }

		// <summary>
		/// Select All the CRMFactorServiceElement as DataSet:
		/// </summary>
        /// <returns></returns>
        public static DataSet SelectAllByDataSet(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Uses the same procedure as SelectAll but returns the raw rows in a DataSet from
            // ExecuteDataset, without ConvertDataRowToObject.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMFactorServiceElementSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;
            var CRMFactorServiceElementCol = DorsanexConnectionManager.ExecuteDataset(cmd);
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return CRMFactorServiceElementCol;
        }

        /// <summary>
        /// Update the CRMFactorServiceElement.
        /// </summary>
        /// <param name="cRMFactorServiceElementID">cRMFactorServiceElementID: </param>
        /// <param name="gCRMFactorServiceElementID">gCRMFactorServiceElementID: </param>
        /// <param name="gCRMFactorServiceID">gCRMFactorServiceID: </param>
        /// <param name="gSaleElementID">gSaleElementID: </param>
        /// <param name="elementPercent">elementPercent: </param>
        /// <param name="elementPrice">elementPrice: </param>
        /// <param name="gCompanyID">gCompanyID: </param>
        public static void Update(CRMFactorServiceElementModel CRMFactorServiceElement, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMFactorServiceElementUpdate";
            cmd.CommandType = CommandType.StoredProcedure;
            // The int key is always sent. The Guid fields below map Guid.Empty to NULL the same
            // way Insert does, and GCRMFactorServiceElementID is one of them.
            cmd.Parameters.AddWithValue("@CRMFactorServiceElementID", CRMFactorServiceElement.CRMFactorServiceElementID);
            if (CRMFactorServiceElement.GCRMFactorServiceElementID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GCRMFactorServiceElementID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCRMFactorServiceElementID", CRMFactorServiceElement.GCRMFactorServiceElementID);
            if (CRMFactorServiceElement.GCRMFactorServiceID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GCRMFactorServiceID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCRMFactorServiceID", CRMFactorServiceElement.GCRMFactorServiceID);
            if (CRMFactorServiceElement.GSaleElementID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GSaleElementID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GSaleElementID", CRMFactorServiceElement.GSaleElementID);
            cmd.Parameters.AddWithValue("@ElementPercent", CRMFactorServiceElement.ElementPercent);
            cmd.Parameters.AddWithValue("@ElementPrice", CRMFactorServiceElement.ElementPrice);
            if (CRMFactorServiceElement.GCompanyID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GCompanyID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCompanyID", CRMFactorServiceElement.GCompanyID);
            try
            {
                // The affected-row count is discarded, so an update that matches no row completes
                // without any signal.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Delete By PrimaryKeys.
        /// </summary>
        /// <param name="GCRMFactorServiceElementID">Primary Key.</param>
        public static void Delete(Guid gCRMFactorServiceElementID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMFactorServiceElementDelete";
            cmd.CommandType = CommandType.StoredProcedure;
            // The Guid key is sent as it is, and the count of deleted rows is not checked.
            cmd.Parameters.AddWithValue("@GCRMFactorServiceElementID", gCRMFactorServiceElementID);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Removes elements by their parent GCRMFactorServiceID instead of by their own key,
        /// through a separate procedure. The count of deleted rows is not checked.
        /// </summary>
        public static void DeleteByGCRMFactorServiceID(Guid gCRMFactorServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMFactorServiceElementDeleteByGCRMFactorServiceID";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCRMFactorServiceID", gCRMFactorServiceID);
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
