/*
 * Reads and writes service-detail line rows through stored procedures. Each public method builds
 * one SqlCommand from DorsanexConnectionManager.ConfigureCommand, using the caller's optional
 * connection, transaction and database name. Insert turns the model into parameters, mapping unset
 * Guid keys to SQL NULL and null strings to empty text, and returns the Guid the procedure yields.
 * SelectByGCRMDoServiceID streams every row for one parent key through ConvertDataRowToObject into
 * a list, and DeleteByGCRMDoServiceID removes those rows. Each method hands its connection,
 * together with the transaction, to CloseConnection in a finally block, so the cleanup runs on
 * success and on failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Stateless: every member is static and no field is shared, so the only link between calls is
    /// the connection, transaction and database name the caller passes to each one.
    /// </summary>
    public sealed class CRMDoServiceDetailDAL
    {
        /// <summary>
        /// Maps the reader's current row into a new model, so the caller must already have called
        /// Read. Nullable columns are tested against DBNull and left at the model's defaults when
        /// null. Text columns go straight through ToString, which turns a database NULL into an
        /// empty string. Numbers and Guids are rebuilt by parsing the column's text. A column name
        /// absent from the result set makes the reader's indexer throw IndexOutOfRangeException.
        /// </summary>
        private static CRMDoServiceDetailModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var CRMDoServiceDetail = new CRMDoServiceDetailModel();

            if (!iDataReader["CRMDoServiceDetailID"].Equals(DBNull.Value))
                CRMDoServiceDetail.CRMDoServiceDetailID = int.Parse(iDataReader["CRMDoServiceDetailID"].ToString());
            if (!iDataReader["GCRMDoServiceDetailID"].Equals(DBNull.Value))
                CRMDoServiceDetail.GCRMDoServiceDetailID = new Guid(iDataReader["GCRMDoServiceDetailID"].ToString());
            if (!iDataReader["GCRMDoServiceID"].Equals(DBNull.Value))
                CRMDoServiceDetail.GCRMDoServiceID = new Guid(iDataReader["GCRMDoServiceID"].ToString());
            if (!iDataReader["GInvID"].Equals(DBNull.Value))
                CRMDoServiceDetail.GInvID = new Guid(iDataReader["GInvID"].ToString());
            // No DBNull test here: a NULL InvName becomes an empty string rather than staying
            // null.
            CRMDoServiceDetail.InvName = iDataReader["InvName"].ToString();
            if (!iDataReader["GServiceID"].Equals(DBNull.Value))
                CRMDoServiceDetail.GServiceID = new Guid(iDataReader["GServiceID"].ToString());
            // Read without a DBNull test, so the row must carry a value; int.Parse on the empty
            // string that a NULL produces would throw FormatException.
            CRMDoServiceDetail.GroupId = int.Parse(iDataReader["GroupId"].ToString());

            // The result-set columns KalaNo, KalaName and Vahed1 feed properties with different
            // names, so a rename on either side has to be matched here by hand.
            CRMDoServiceDetail.ServiceCode = iDataReader["KalaNo"].ToString();
            CRMDoServiceDetail.ServiceName = iDataReader["KalaName"].ToString();
            CRMDoServiceDetail.Vahed = iDataReader["Vahed1"].ToString();

            // For example, a Quantity of 2.5 is turned into its text and parsed back to 2.5, while
            // a NULL leaves the property at its default.
            if (!iDataReader["Quantity"].Equals(DBNull.Value))
                CRMDoServiceDetail.Quantity = decimal.Parse(iDataReader["Quantity"].ToString());
            if (!iDataReader["UnitPrice"].Equals(DBNull.Value))
                CRMDoServiceDetail.UnitPrice = decimal.Parse(iDataReader["UnitPrice"].ToString());
            if (!iDataReader["GKalaSecUnitID"].Equals(DBNull.Value))
                CRMDoServiceDetail.GKalaSecUnitID = new Guid(iDataReader["GKalaSecUnitID"].ToString());
            CRMDoServiceDetail.SecUnitName = iDataReader["SecUnitName"].ToString();

            if (!iDataReader["SecUnitQuantity"].Equals(DBNull.Value))
                CRMDoServiceDetail.SecUnitQuantity = decimal.Parse(iDataReader["SecUnitQuantity"].ToString());
            if (!iDataReader["SecUnitPrice"].Equals(DBNull.Value))
                CRMDoServiceDetail.SecUnitPrice = decimal.Parse(iDataReader["SecUnitPrice"].ToString());
            if (!iDataReader["OtherCost"].Equals(DBNull.Value))
                CRMDoServiceDetail.OtherCost = decimal.Parse(iDataReader["OtherCost"].ToString());
            if (!iDataReader["Discount"].Equals(DBNull.Value))
                CRMDoServiceDetail.Discount = decimal.Parse(iDataReader["Discount"].ToString());
            if (!iDataReader["OtherCost_Koli"].Equals(DBNull.Value))
                CRMDoServiceDetail.OtherCost_Koli = decimal.Parse(iDataReader["OtherCost_Koli"].ToString());
            if (!iDataReader["Discount_Koli"].Equals(DBNull.Value))
                CRMDoServiceDetail.Discount_Koli = decimal.Parse(iDataReader["Discount_Koli"].ToString());
            if (!iDataReader["GCompanyID"].Equals(DBNull.Value))
                CRMDoServiceDetail.GCompanyID = new Guid(iDataReader["GCompanyID"].ToString());
          // Same empty-string rule as InvName for these three text columns.
          CRMDoServiceDetail.SefareshNo = iDataReader["SefareshNo"].ToString();
            CRMDoServiceDetail.RadyabiNo = iDataReader["RadyabiNo"].ToString();
            CRMDoServiceDetail.Descript = iDataReader["Descript"].ToString();

            return CRMDoServiceDetail;
        }

        /// <summary>
        /// Inserts one detail row and returns the Guid the procedure sends back. Neither the
        /// model's integer id nor its GCRMDoServiceDetailID is sent.
        /// </summary>
        public static Guid Insert(CRMDoServiceDetailModel CRMDoServiceDetail, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CRMDoServiceDetailInsert";
            sqlCmd.CommandType = CommandType.StoredProcedure;

            // An unset Guid (its default value) is sent as SQL NULL rather than as a Guid value,
            // so a key the caller never assigned is stored as NULL. The same pattern repeats for
            // every Guid parameter below.
            if (CRMDoServiceDetail.GCRMDoServiceID == default(Guid))
                sqlCmd.Parameters.AddWithValue("@GCRMDoServiceID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GCRMDoServiceID", CRMDoServiceDetail.GCRMDoServiceID);
            if (CRMDoServiceDetail.GInvID == default(Guid))
                sqlCmd.Parameters.AddWithValue("@GInvID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GInvID", CRMDoServiceDetail.GInvID);
            if (CRMDoServiceDetail.GServiceID == default(Guid))
                sqlCmd.Parameters.AddWithValue("@GServiceID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GServiceID", CRMDoServiceDetail.GServiceID);
            // Decimal amounts are sent as they are with no NULL mapping, so an unset Quantity is
            // stored as 0, not NULL.
            sqlCmd.Parameters.AddWithValue("@Quantity", CRMDoServiceDetail.Quantity);
            sqlCmd.Parameters.AddWithValue("@UnitPrice", CRMDoServiceDetail.UnitPrice);
            if (CRMDoServiceDetail.GKalaSecUnitID == default(Guid))
                sqlCmd.Parameters.AddWithValue("@GKalaSecUnitID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GKalaSecUnitID", CRMDoServiceDetail.GKalaSecUnitID);
            sqlCmd.Parameters.AddWithValue("@SecUnitQuantity", CRMDoServiceDetail.SecUnitQuantity);
            sqlCmd.Parameters.AddWithValue("@SecUnitPrice", CRMDoServiceDetail.SecUnitPrice);
            sqlCmd.Parameters.AddWithValue("@OtherCost", CRMDoServiceDetail.OtherCost);
            sqlCmd.Parameters.AddWithValue("@Discount", CRMDoServiceDetail.Discount);
            sqlCmd.Parameters.AddWithValue("@OtherCost_Koli", CRMDoServiceDetail.OtherCost_Koli);
            sqlCmd.Parameters.AddWithValue("@Discount_Koli", CRMDoServiceDetail.Discount_Koli);
            if (CRMDoServiceDetail.GCompanyID == default(Guid))
                sqlCmd.Parameters.AddWithValue("@GCompanyID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GCompanyID", CRMDoServiceDetail.GCompanyID);
               // Null strings are replaced with an empty string, so these three parameters never
               // carry NULL; a model with Descript null sends an empty Descript.
               if (CRMDoServiceDetail.SefareshNo == null)
                sqlCmd.Parameters.AddWithValue("@SefareshNo", "");
            else
                sqlCmd.Parameters.AddWithValue("@SefareshNo", CRMDoServiceDetail.SefareshNo);
            if (CRMDoServiceDetail.RadyabiNo == null)
                sqlCmd.Parameters.AddWithValue("@RadyabiNo", "");
            else
                sqlCmd.Parameters.AddWithValue("@RadyabiNo", CRMDoServiceDetail.RadyabiNo);
            if (CRMDoServiceDetail.Descript == null)
                sqlCmd.Parameters.AddWithValue("@Descript", "");
            else
                sqlCmd.Parameters.AddWithValue("@Descript", CRMDoServiceDetail.Descript);

            Guid _insertedId;
            try
            {
                // ExecuteScalar returns the first column of the first row, and its text is parsed
                // into a Guid. If no row comes back, Convert.ToString gives an empty string and
                // the Guid constructor throws FormatException; the finally block still runs.
                _insertedId = new Guid(Convert.ToString(sqlCmd.ExecuteScalar()));
            }
            finally
            {
                // Runs whether ExecuteScalar succeeded or threw, and receives the transaction as
                // well as the connection.
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            return _insertedId;
        }

        /// <summary>
        /// Returns every detail row whose parent key matches, in the order the procedure yields
        /// them. An unknown key gives an empty list, never null.
        /// </summary>
        public static List<CRMDoServiceDetailModel> SelectByGCRMDoServiceID(Guid gCRMDoServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CRMDoServiceDetailSelectByGCRMDoServiceID";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GCRMDoServiceID", gCRMDoServiceID);

            var retList = new List<CRMDoServiceDetailModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                while (iDataReader.Read())
                    retList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                // The reader is closed before the connection is handed back. The null test covers
                // ExecuteReader throwing before any reader exists.
                if (iDataReader != null)
                    iDataReader.Close();

                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            return retList;
        }

        /// <summary>
        /// Removes every detail row for one parent in a single procedure call. Nothing is returned,
        /// so a key that matches no rows passes silently.
        /// </summary>
        public static void DeleteByGCRMDoServiceID(Guid gCRMDoServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CRMDoServiceDetailDeleteByGCRMDoServiceID";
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
    }
}
