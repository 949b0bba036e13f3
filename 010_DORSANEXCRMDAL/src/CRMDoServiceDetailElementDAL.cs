/*
 * Reads and writes the element rows that sit under a service detail and its parent service, each
 * operation through a named stored procedure. Every public method configures a command with the
 * caller's optional connection, transaction and database name, binds parameters, executes, and
 * releases the connection through DorsanexConnectionManager.CloseConnection. Inserts and updates
 * map unset Guid keys to SQL NULL. The list and single-row readers funnel rows through
 * ConvertDataRowToObject, while the Top variants take a single scalar from the same procedures the
 * lists use. Deletes work at three scopes: one element, all elements of a detail, or all elements
 * of a service.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// No instance state: all members are static and share no fields, so each call is independent
    /// apart from the connection and transaction the caller passes in.
    /// </summary>
    public sealed class CRMDoServiceDetailElementDAL
    {
        /// <summary>
        /// Builds a model from the reader's current row, so Read must already have returned true.
        /// Every column is tested against DBNull first, so a NULL leaves the matching property at
        /// its default instead of failing a parse. Values are parsed from their text form; for
        /// example, an ElementPercent of 9 becomes the text 9 and then the decimal 9.
        /// </summary>
        private static CRMDoServiceDetailElementModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var CRMDoServiceDetailElement = new CRMDoServiceDetailElementModel();

            if (!iDataReader["CRMDoServiceDetailElementID"].Equals(DBNull.Value))
                CRMDoServiceDetailElement.CRMDoServiceDetailElementID = int.Parse(iDataReader["CRMDoServiceDetailElementID"].ToString());
            if (!iDataReader["GCRMDoServiceDetailElementID"].Equals(DBNull.Value))
                CRMDoServiceDetailElement.GCRMDoServiceDetailElementID = new Guid(iDataReader["GCRMDoServiceDetailElementID"].ToString());
            if (!iDataReader["GCRMDoServiceDetailID"].Equals(DBNull.Value))
                CRMDoServiceDetailElement.GCRMDoServiceDetailID = new Guid(iDataReader["GCRMDoServiceDetailID"].ToString());
            if (!iDataReader["GCRMDoServiceID"].Equals(DBNull.Value))
                CRMDoServiceDetailElement.GCRMDoServiceID = new Guid(iDataReader["GCRMDoServiceID"].ToString());
            if (!iDataReader["GElementID"].Equals(DBNull.Value))
                CRMDoServiceDetailElement.GElementID = new Guid(iDataReader["GElementID"].ToString());
            // CalcKindCode must fit a byte (0 to 255); a larger stored value makes byte.Parse
            // throw OverflowException.
            if (!iDataReader["CalcKindCode"].Equals(DBNull.Value))
                CRMDoServiceDetailElement.CalcKindCode = byte.Parse(iDataReader["CalcKindCode"].ToString());
            if (!iDataReader["ElementPercent"].Equals(DBNull.Value))
                CRMDoServiceDetailElement.ElementPercent = decimal.Parse(iDataReader["ElementPercent"].ToString());
            if (!iDataReader["ElementPrice"].Equals(DBNull.Value))
                CRMDoServiceDetailElement.ElementPrice = decimal.Parse(iDataReader["ElementPrice"].ToString());
            if (!iDataReader["GCompanyID"].Equals(DBNull.Value))
                CRMDoServiceDetailElement.GCompanyID = new Guid(iDataReader["GCompanyID"].ToString());

            return CRMDoServiceDetailElement;
        }

        /// <summary>
        /// Inserts one element and returns the Guid the procedure sends back as the first column of
        /// its first row. The model's integer id and GCRMDoServiceDetailElementID are not sent.
        /// </summary>
        public static Guid Insert(CRMDoServiceDetailElementModel CRMDoServiceDetailElement, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CRMDoServiceDetailElementInsert";
            sqlCmd.CommandType = CommandType.StoredProcedure;

            // Each unset Guid key (its default value) goes to the procedure as SQL NULL; keys that
            // are set go as their Guid values.
            if (CRMDoServiceDetailElement.GCRMDoServiceDetailID == default(Guid))
                sqlCmd.Parameters.AddWithValue("@GCRMDoServiceDetailID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GCRMDoServiceDetailID", CRMDoServiceDetailElement.GCRMDoServiceDetailID);
            if (CRMDoServiceDetailElement.GCRMDoServiceID == default(Guid))
                sqlCmd.Parameters.AddWithValue("@GCRMDoServiceID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GCRMDoServiceID", CRMDoServiceDetailElement.GCRMDoServiceID);
            if (CRMDoServiceDetailElement.GElementID == default(Guid))
                sqlCmd.Parameters.AddWithValue("@GElementID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GElementID", CRMDoServiceDetailElement.GElementID);
            // CalcKindCode and the two amounts are sent unchanged, so an unset ElementPrice is
            // stored as 0 rather than NULL.
            sqlCmd.Parameters.AddWithValue("@CalcKindCode", CRMDoServiceDetailElement.CalcKindCode);
            sqlCmd.Parameters.AddWithValue("@ElementPercent", CRMDoServiceDetailElement.ElementPercent);
            sqlCmd.Parameters.AddWithValue("@ElementPrice", CRMDoServiceDetailElement.ElementPrice);
            if (CRMDoServiceDetailElement.GCompanyID == default(Guid))
                sqlCmd.Parameters.AddWithValue("@GCompanyID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GCompanyID", CRMDoServiceDetailElement.GCompanyID);

            Guid _insertedId;
            try
            {
                // A missing result makes Convert.ToString return an empty string, and the Guid
                // constructor then throws FormatException; the finally block still releases the
                // connection.
                _insertedId = new Guid(Convert.ToString(sqlCmd.ExecuteScalar()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            return _insertedId;
        }

        /// <summary>
        /// Fetches one element by its Guid. Only the first row is read, so any further rows the
        /// procedure returns are ignored, and no row yields null.
        /// </summary>
        public static CRMDoServiceDetailElementModel Select(Guid gCRMDoServiceDetailElementID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CRMDoServiceDetailElementSelect";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GCRMDoServiceDetailElementID", gCRMDoServiceDetailElementID);

            IDataReader iDataReader = null;
            CRMDoServiceDetailElementModel retVal = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                if (iDataReader.Read())
                    retVal = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                // The reader is closed before its connection goes to CloseConnection on the next
                // step. The null test covers a throw from ExecuteReader before any reader exists.
                if (iDataReader != null)
                    iDataReader.Close();

                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            return retVal;
        }


        /// <summary>
        /// Lists every element under one service key; an unmatched key returns an empty list rather
        /// than null.
        /// </summary>
        public static List<CRMDoServiceDetailElementModel> SelectByGCRMDoServiceID(Guid gCRMDoServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CRMDoServiceDetailElementSelectByGCRMDoServiceID";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GCRMDoServiceID", gCRMDoServiceID);

            var retList = new List<CRMDoServiceDetailElementModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                while (iDataReader.Read())
                    retList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();

                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            return retList;
        }

        /// <summary>
        /// Works like SelectByGCRMDoServiceID but filters by the detail key through its own
        /// procedure; an unmatched key also gives an empty list.
        /// </summary>
        public static List<CRMDoServiceDetailElementModel> SelectByGCRMDoServiceDetailID(Guid gCRMDoServiceDetailID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CRMDoServiceDetailElementSelectByGCRMDoServiceDetailID";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GCRMDoServiceDetailID", gCRMDoServiceDetailID);

            var retList = new List<CRMDoServiceDetailElementModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                while (iDataReader.Read())
                    retList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();

                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            return retList;
        }

        /// <summary>
        /// Runs the same procedure as SelectByGCRMDoServiceID but keeps only what ExecuteScalar
        /// returns: the first column of the first row. With no rows the result is null, and a NULL
        /// cell comes back as DBNull.Value, so callers must test for both before casting.
        /// </summary>
        public static object SelectByGCRMDoServiceIDTop(Guid gCRMDoServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CRMDoServiceDetailElementSelectByGCRMDoServiceID";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GCRMDoServiceID", gCRMDoServiceID);

            object retVal;
            try
            {
                retVal = sqlCmd.ExecuteScalar();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            return retVal;
        }

        /// <summary>
        /// Scalar counterpart of SelectByGCRMDoServiceDetailID, with the same null and DBNull
        /// outcomes as SelectByGCRMDoServiceIDTop. Which column comes first is set by the
        /// procedure's select list, not by this code.
        /// </summary>
        public static object SelectByGCRMDoServiceDetailIDTop(Guid gCRMDoServiceDetailID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CRMDoServiceDetailElementSelectByGCRMDoServiceDetailID";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GCRMDoServiceDetailID", gCRMDoServiceDetailID);

            object retVal;
            try
            {
                retVal = sqlCmd.ExecuteScalar();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            return retVal;
        }

        /// <summary>
        /// Loads every element row without a filter and builds each one through
        /// ConvertDataRowToObject, so the whole set is held in memory at once.
        /// </summary>
        public static List<CRMDoServiceDetailElementModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CRMDoServiceDetailElementSelectAll";
            sqlCmd.CommandType = CommandType.StoredProcedure;

            var retList = new List<CRMDoServiceDetailElementModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                while (iDataReader.Read())
                    retList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();

                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            return retList;
        }

        /// <summary>
        /// Returns the same unfiltered rows as SelectAll, but as an untyped DataSet filled by
        /// DorsanexConnectionManager.ExecuteDataset, keeping the column names the procedure gives
        /// them.
        /// </summary>
        public static DataSet SelectAllByDataSet(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CRMDoServiceDetailElementSelectAll";
            sqlCmd.CommandType = CommandType.StoredProcedure;

            DataSet retVal = DorsanexConnectionManager.ExecuteDataset(sqlCmd);

            DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);

            return retVal;
        }

        /// <summary>
        /// Sends every field to the update procedure, including the integer id and both Guid keys
        /// of the element; which of them selects the row is up to the procedure. Unset Guid fields
        /// go as SQL NULL. A model loaded by Select, edited and saved sends its real keys, while a
        /// freshly built one with keys left at default sends NULL for them.
        /// </summary>
        public static void Update(CRMDoServiceDetailElementModel CRMDoServiceDetailElement, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CRMDoServiceDetailElementUpdate";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@CRMDoServiceDetailElementID", CRMDoServiceDetailElement.CRMDoServiceDetailElementID);
            if (CRMDoServiceDetailElement.GCRMDoServiceDetailElementID == default(Guid))
                sqlCmd.Parameters.AddWithValue("@GCRMDoServiceDetailElementID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GCRMDoServiceDetailElementID", CRMDoServiceDetailElement.GCRMDoServiceDetailElementID);
            if (CRMDoServiceDetailElement.GCRMDoServiceDetailID == default(Guid))
                sqlCmd.Parameters.AddWithValue("@GCRMDoServiceDetailID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GCRMDoServiceDetailID", CRMDoServiceDetailElement.GCRMDoServiceDetailID);
            if (CRMDoServiceDetailElement.GCRMDoServiceID == default(Guid))
                sqlCmd.Parameters.AddWithValue("@GCRMDoServiceID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GCRMDoServiceID", CRMDoServiceDetailElement.GCRMDoServiceID);
            if (CRMDoServiceDetailElement.GElementID == default(Guid))
                sqlCmd.Parameters.AddWithValue("@GElementID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GElementID", CRMDoServiceDetailElement.GElementID);
            sqlCmd.Parameters.AddWithValue("@CalcKindCode", CRMDoServiceDetailElement.CalcKindCode);
            sqlCmd.Parameters.AddWithValue("@ElementPercent", CRMDoServiceDetailElement.ElementPercent);
            sqlCmd.Parameters.AddWithValue("@ElementPrice", CRMDoServiceDetailElement.ElementPrice);
            if (CRMDoServiceDetailElement.GCompanyID == default(Guid))
                sqlCmd.Parameters.AddWithValue("@GCompanyID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GCompanyID", CRMDoServiceDetailElement.GCompanyID);
            try
            {
                // The row count from ExecuteNonQuery is discarded, so an update that matches
                // nothing passes silently.
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Deletes a single element chosen by its Guid; a key with no matching row raises nothing
        /// here.
        /// </summary>
        public static void Delete(Guid gCRMDoServiceDetailElementID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CRMDoServiceDetailElementDelete";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GCRMDoServiceDetailElementID", gCRMDoServiceDetailElementID);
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
        /// Removes every element of one service in a single call; a service with no elements is not
        /// an error.
        /// </summary>
        public static void DeleteByGCRMDoServiceID(Guid gCRMDoServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CRMDoServiceDetailElementDeleteByGCRMDoServiceID";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GCRMDoServiceID", gCRMDoServiceID);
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
        /// Removes every element under one detail key. The detail row itself is not touched by this
        /// call.
        /// </summary>
        public static void DeleteByGCRMDoServiceDetailID(Guid gCRMDoServiceDetailID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CRMDoServiceDetailElementDeleteByGCRMDoServiceDetailID";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GCRMDoServiceDetailID", gCRMDoServiceDetailID);
            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }
    }
}
