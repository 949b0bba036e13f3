/*
 * Manages the price lines of a price list, each tying the list's Guid to a product Guid with a
 * decimal price and a description. Insert, select, select-all, update and delete go through stored
 * procedures. The per-list select and the per-list delete run inline SQL keyed by GCRMPriceListID.
 * Every read passes through ConvertDataRowToObject, which also reads the product's KalaNo,
 * KalaName and Vahed1, so each query here must return those columns. CloseConnection runs in
 * finally with the command's connection and the caller's transaction, and every Guid argument,
 * Guid.Empty included, is sent as a value rather than NULL.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    public sealed class CRMPriceListDetailDAL
    {

        #region Utility Methods
        /// <summary>
        /// Every ID column and Price must be non-NULL: a NULL becomes an empty string through
        /// ToString, and int.Parse, new Guid or decimal.Parse then throws FormatException. Price
        /// makes a round trip through text under the current culture, which decimal.ToString and
        /// decimal.Parse share, so 12.50 comes back as 12.50.
        /// </summary>
        private static CRMPriceListDetailModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CRMPriceListDetailModel crmpricelistdetailModel = new CRMPriceListDetailModel();
            crmpricelistdetailModel.CRMPriceListDetailID = int.Parse(iDataReader["CRMPriceListDetailID"].ToString());
            crmpricelistdetailModel.GCRMPriceListDetailID = new Guid(iDataReader["GCRMPriceListDetailID"].ToString());
            crmpricelistdetailModel.GCRMPriceListID = new Guid(iDataReader["GCRMPriceListID"].ToString());
            crmpricelistdetailModel.GKalaID = new Guid(iDataReader["GKalaID"].ToString());
            crmpricelistdetailModel.Price = decimal.Parse(iDataReader["Price"].ToString());
            crmpricelistdetailModel.Description = iDataReader["Description"].ToString();
            crmpricelistdetailModel.KalaNo = iDataReader["KalaNo"].ToString();
            crmpricelistdetailModel.KalaName = iDataReader["KalaName"].ToString();
            crmpricelistdetailModel.Vahed1 =  iDataReader["Vahed1"].ToString();
            return crmpricelistdetailModel;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Sends the list Guid, the product Guid, the price and the description, and returns the
        /// first column of the first row the procedure yields, parsed as a Guid. If no row comes
        /// back, ExecuteScalar gives null and ToString throws NullReferenceException;
        /// CloseConnection still runs.
        /// </summary>
        public static Guid Insert(Guid GcRMPriceListID, Guid GkalaID, decimal price, string description, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMPriceListDetailInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCRMPriceListID", GcRMPriceListID);
            cmd.Parameters.AddWithValue("@GKalaID", GkalaID);
            cmd.Parameters.AddWithValue("@Price", price);
            cmd.Parameters.AddWithValue("@Description", description);
            Guid result;
            try
            {
                result = new Guid(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return result;
        }

        /// <summary>
        /// Uses Select Stored Procedure
        /// </summary>
        public static CRMPriceListDetailModel Select(Guid GcRMPriceListDetailID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // A miss leaves result null, and that is what the caller receives.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMPriceListDetailSelect";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCRMPriceListDetailID", GcRMPriceListDetailID);
            IDataReader dataReader = null;
            CRMPriceListDetailModel result = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                if (dataReader.Read())
                    result = ConvertDataRowToObject(dataReader);
            }
            finally
            {
                // Closes the reader and the connection on both the hit and the miss path.
                if (dataReader != null)
                    dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return result;
        }
        /// <summary>
        /// Uses SelectAll Stored Procedure
        /// </summary>
        public static List<CRMPriceListDetailModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMPriceListDetailSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;
            List<CRMPriceListDetailModel> crmpricelistdetailCol = new List<CRMPriceListDetailModel>();
            IDataReader dataReader = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                // Each row is mapped as soon as Read moves to it, since the reader only moves
                // forward; an empty result gives an empty list.
                while (dataReader.Read())
                    crmpricelistdetailCol.Add(ConvertDataRowToObject(dataReader));
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return crmpricelistdetailCol;
        }


        /// <summary>
        /// Uses Update Stored Procedure
        /// </summary>
        public static void Update(Guid GcRMPriceListDetailID, Guid GcRMPriceListID, Guid GkalaID, decimal price, string description, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Sends the line's Guid and all four editable values; the int CRMPriceListDetailID is
            // not sent.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMPriceListDetailUpdate";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCRMPriceListDetailID", GcRMPriceListDetailID);
            cmd.Parameters.AddWithValue("@GCRMPriceListID", GcRMPriceListID);
            cmd.Parameters.AddWithValue("@GKalaID", GkalaID);
            cmd.Parameters.AddWithValue("@Price", price);
            cmd.Parameters.AddWithValue("@Description", description);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        public static void Delete(Guid GcRMPriceListDetailID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMPriceListDetailDelete";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCRMPriceListDetailID", GcRMPriceListDetailID);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        public static List<CRMPriceListDetailModel> SelectByCRMPriceListID(Guid GCRMPriceListID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Unlike the other reads, this uses inline SQL with an INNER JOIN to tblKala on
            // GKalaID, so lines whose product has no tblKala row are not returned.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // The selected columns include GCRMPriceListDetailID, GCRMPriceListID and GKalaID, which
            // ConvertDataRowToObject reads by name. An empty result returns an empty list.
            cmd.CommandText = @"SELECT     dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.CRMPriceListDetail.Price, dbo.CRMPriceListDetail.Description, dbo.CRMPriceListDetail.KalaID, 
                                                  dbo.CRMPriceListDetail.CRMPriceListID, dbo.CRMPriceListDetail.CRMPriceListDetailID, dbo.tblKala.vahed1,
                                                  dbo.CRMPriceListDetail.GCRMPriceListDetailID, dbo.CRMPriceListDetail.GCRMPriceListID, dbo.CRMPriceListDetail.GKalaID
                            FROM         dbo.CRMPriceListDetail INNER JOIN dbo.tblKala ON dbo.CRMPriceListDetail.GKalaID = dbo.tblKala.GKalaID
                            WHERE     (dbo.CRMPriceListDetail.GCRMPriceListID = @GCRMPriceListID)";
            cmd.Parameters.AddWithValue("@GCRMPriceListID", GCRMPriceListID);
            List<CRMPriceListDetailModel> crmpricelistdetailCol = new List<CRMPriceListDetailModel>();
            IDataReader dataReader = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                // The mapper asks for "Vahed1" while the query returns "vahed1". SqlDataReader
                // falls back to a case-insensitive name match, so the lookup still finds the
                // column.
                while (dataReader.Read())
                    crmpricelistdetailCol.Add(ConvertDataRowToObject(dataReader));
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return crmpricelistdetailCol;
        }

        public static void DeleteByCRMPriceListID(Guid GcRMPriceListID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Removes every line of one price list in a single statement. A list with no lines, or
            // a Guid that no list uses, affects zero rows and raises no error.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "Delete CRMPriceListDetail where GCRMPriceListID = @GCRMPriceListID";
            cmd.Parameters.AddWithValue("@GCRMPriceListID", GcRMPriceListID);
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
