/*
 * Moves reception-detail rows between CRMReceptionDetailModel objects and SQL Server stored
 * procedures. Insert sends a model and returns the new Guid key. Select and
 * SelectByGCRMReceptionID read rows and turn each one into a model through ConvertDataRowToObject.
 * DeleteByGCRMReceptionID runs the delete procedure keyed by a reception Guid. Every public method
 * gets its command from DorsanexConnectionManager.ConfigureCommand using the optional connection,
 * transaction and database name. In a finally block it passes the command's connection and the
 * transaction to CloseConnection, so several calls can share one caller-owned connection and
 * transaction.
 */
using System;
using System.Data;
using DORSANEX.CommonLibrary;
using DORSANEX.CRMModel;
using System.Collections.Generic;
using System.Data.SqlClient;
using BuyAndSale.Data;
namespace DORSANEX.CRMDAL
{
	public sealed class CRMReceptionDetailDAL
	{
        /// <summary>
        /// Reads the reader's current row, so the caller must already have called Read and got
        /// true. Guid, int, bool and decimal columns are parsed from their string form only when
        /// they are not DBNull; a NULL leaves the model's default, such as Guid.Empty, 0, false or
        /// 0m. Each column named here must be in the procedure's result set, or the indexer throws.
        /// </summary>
        private static CRMReceptionDetailModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CRMReceptionDetailModel obj = new CRMReceptionDetailModel();

            if (iDataReader["CRMReceptionDetailID"] != DBNull.Value)
                obj.CRMReceptionDetailID = Int32.Parse(iDataReader["CRMReceptionDetailID"].ToString());
            if (iDataReader["GCRMReceptionDetailID"] != DBNull.Value)
                obj.GCRMReceptionDetailID = new Guid(iDataReader["GCRMReceptionDetailID"].ToString());
            if (iDataReader["GCRMReceptionID"] != DBNull.Value)
                obj.GCRMReceptionID = new Guid(iDataReader["GCRMReceptionID"].ToString());
            if (iDataReader["GDefectID"] != DBNull.Value)
                obj.GDefectID = new Guid(iDataReader["GDefectID"].ToString());
            // Text columns are assigned without a DBNull check, because DBNull.ToString() returns
            // an empty string; a NULL DefectCode therefore becomes "" rather than null.
            obj.DefectCode = iDataReader["DefectCode"].ToString();
            obj.DefectTitle = iDataReader["DefectTitle"].ToString();
            obj.DefectDesc = iDataReader["DefectDesc"].ToString();
            if (iDataReader["GSerialID"] != DBNull.Value)
                obj.GSerialID = new Guid(iDataReader["GSerialID"].ToString());
            obj.SerialNo = iDataReader["SerialNo"].ToString();
            if (iDataReader["GKalaID"] != DBNull.Value)
                obj.GKalaID = new Guid(iDataReader["GKalaID"].ToString());
            obj.KalaNo = iDataReader["KalaNo"].ToString();
            obj.KalaName = iDataReader["KalaName"].ToString();
            obj.vahed1 = iDataReader["vahed1"].ToString();
            if (iDataReader["HasWarranty"] != DBNull.Value)
                obj.HasWarranty = bool.Parse(iDataReader["HasWarranty"].ToString());
            obj.WarrantyCardNo = iDataReader["WarrantyCardNo"].ToString();
            // Date columns stay strings in whatever form the reader's value renders to text; no
            // date parsing happens here.
            obj.WarrantyExpireDate = iDataReader["WarrantyExpireDate"].ToString();
            if (iDataReader["GSaleFactorID"] != DBNull.Value)
                obj.GSaleFactorID = new Guid(iDataReader["GSaleFactorID"].ToString());
            obj.SaleFactorNo = iDataReader["SaleFactorNo"].ToString();
            obj.SaleFactorDate = iDataReader["SaleFactorDate"].ToString();
            obj.EstimatedDate = iDataReader["EstimatedDate"].ToString();
            if (iDataReader["EstimatedPrice"] != DBNull.Value)
                obj.EstimatedPrice = Decimal.Parse(iDataReader["EstimatedPrice"].ToString());
            return obj;
        }

        public static Guid Insert(CRMReceptionDetailModel CRMReceptionDetail, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_CRMReceptionDetailInsert";
            cmd.CommandType = CommandType.StoredProcedure;

            // Guid.Empty means the reference is not set and is sent as SQL NULL. For example, a
            // detail with no GDefectID passes NULL for @GDefectID.
            if (CRMReceptionDetail.GCRMReceptionID == default(Guid))
                cmd.Parameters.AddWithValue("@GCRMReceptionID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCRMReceptionID", CRMReceptionDetail.GCRMReceptionID);
            if (CRMReceptionDetail.GDefectID == default(Guid))
                cmd.Parameters.AddWithValue("@GDefectID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GDefectID", CRMReceptionDetail.GDefectID);
            // Unlike the Guids, null strings go to the procedure as an empty string and not NULL.
            // For example, a null SerialNo is stored as "".
            if (CRMReceptionDetail.DefectDesc == null)
                cmd.Parameters.AddWithValue("@DefectDesc", "");
            else
                cmd.Parameters.AddWithValue("@DefectDesc", CRMReceptionDetail.DefectDesc);
            if (CRMReceptionDetail.GSerialID == default(Guid))
                cmd.Parameters.AddWithValue("@GSerialID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GSerialID", CRMReceptionDetail.GSerialID);
            if (CRMReceptionDetail.SerialNo == null)
                cmd.Parameters.AddWithValue("@SerialNo", "");
            else
                cmd.Parameters.AddWithValue("@SerialNo", CRMReceptionDetail.SerialNo);
            if (CRMReceptionDetail.GKalaID == default(Guid))
                cmd.Parameters.AddWithValue("@GKalaID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GKalaID", CRMReceptionDetail.GKalaID);
            // HasWarranty and EstimatedPrice are value types and are always sent as they are, so
            // false and 0 reach the database as real values, never NULL.
            cmd.Parameters.AddWithValue("@HasWarranty", CRMReceptionDetail.HasWarranty);
            if (CRMReceptionDetail.WarrantyCardNo == null)
                cmd.Parameters.AddWithValue("@WarrantyCardNo", "");
            else
                cmd.Parameters.AddWithValue("@WarrantyCardNo", CRMReceptionDetail.WarrantyCardNo);
            if (CRMReceptionDetail.WarrantyExpireDate == null)
                cmd.Parameters.AddWithValue("@WarrantyExpireDate", "");
            else
                cmd.Parameters.AddWithValue("@WarrantyExpireDate", CRMReceptionDetail.WarrantyExpireDate);
            if (CRMReceptionDetail.GSaleFactorID == default(Guid))
                cmd.Parameters.AddWithValue("@GSaleFactorID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GSaleFactorID", CRMReceptionDetail.GSaleFactorID);
            if (CRMReceptionDetail.SaleFactorNo == null)
                cmd.Parameters.AddWithValue("@SaleFactorNo", "");
            else
                cmd.Parameters.AddWithValue("@SaleFactorNo", CRMReceptionDetail.SaleFactorNo);
            if (CRMReceptionDetail.SaleFactorDate == null)
                cmd.Parameters.AddWithValue("@SaleFactorDate", "");
            else
                cmd.Parameters.AddWithValue("@SaleFactorDate", CRMReceptionDetail.SaleFactorDate);
            if (CRMReceptionDetail.EstimatedDate == null)
                cmd.Parameters.AddWithValue("@EstimatedDate", "");
            else
                cmd.Parameters.AddWithValue("@EstimatedDate", CRMReceptionDetail.EstimatedDate);
            cmd.Parameters.AddWithValue("@EstimatedPrice", CRMReceptionDetail.EstimatedPrice);

            // Declared outside the try so it is assigned before the finally block releases the
            // connection, and is returned afterwards.
            Guid identity;
            try
            {
                // ExecuteScalar returns the first column of the first row, which the procedure
                // must fill with the new key. If no row comes back, Convert.ToString(null) yields
                // "" and the Guid constructor throws a FormatException.
                identity = new Guid(Convert.ToString(cmd.ExecuteScalar()));
            }
            finally
            {
                // Closes only the connection the helper opened when no transaction is passed; with a
                // transaction the caller keeps ownership. This also runs if ExecuteScalar or the
                // Guid conversion throws.
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return identity;

        }

        /// <summary>
        /// Returns null when the procedure yields no row. Only the first row is read, and any
        /// further rows are ignored.
        /// </summary>
        public static CRMReceptionDetailModel Select(Guid gCRMReceptionDetailID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);


            cmd.CommandText = "usp_CRMReceptionDetailSelect";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@GCRMReceptionDetailID", gCRMReceptionDetailID);

            IDataReader iDataReader = null;

            CRMReceptionDetailModel obj = null;
            try
            {
                // ExecuteReader may throw before iDataReader is assigned, which is why the finally
                // block checks it for null.
                iDataReader = cmd.ExecuteReader();
                if (iDataReader.Read())
                {
                    obj = ConvertDataRowToObject(iDataReader);
                }
            }
            finally
            {
                // The reader is closed before the connection is released, because an open reader
                // keeps the connection busy.
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return obj;
        }

        /// <summary>
        /// Returns all detail rows for one reception, in the order the procedure yields them. It
        /// returns an empty list, never null, when none match.
        /// </summary>
        public static List<CRMReceptionDetailModel> SelectByGCRMReceptionID(Guid gCRMReceptionID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);


            cmd.CommandText = "usp_CRMReceptionDetailSelectByGCRMReceptionID";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@GCRMReceptionID", gCRMReceptionID);

            IDataReader iDataReader = null;
            // Created before the try, so a reader failure partway through propagates as an
            // exception and the partly filled list is never returned.
            List<CRMReceptionDetailModel> list = new List<CRMReceptionDetailModel>();
            try
            {
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read())
                {
                    list.Add(ConvertDataRowToObject(iDataReader));
                }
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return list;
        }

        /// <summary>
        /// Returns nothing, so the caller gets no sign of how many rows were removed, including
        /// when none matched.
        /// </summary>
        public static void DeleteByGCRMReceptionID(Guid gCRMReceptionID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMReceptionDetailDeleteByGCRMReceptionID";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@GCRMReceptionID", gCRMReceptionID);

            try
            {
                // Runs inside the caller's transaction when one is passed, so a later rollback by
                // that caller also undoes this delete.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }
    }
}
