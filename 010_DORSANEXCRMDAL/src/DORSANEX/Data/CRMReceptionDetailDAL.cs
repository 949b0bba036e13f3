/*
 * Moves reception lines between CRMReceptionDetailModel objects and the usp_CRMReceptionDetail
 * stored procedures. Every public method follows the same sequence.
 * DorsanexConnectionManager.ConfigureCommand builds the command from the optional connection and
 * transaction. The method then sets the procedure name and parameters, executes it, and hands the
 * connection to CloseConnection in a finally block. Reads share ConvertDataRowToObject, so every
 * procedure that feeds it must return the columns it reads by name. Insert returns the new line's
 * Guid, which Select accepts, while SelectByGCRMReceptionID and DeleteByGCRMReceptionID act on all
 * lines of one reception at once.
 */
#region Using

using System;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.Model;
using DORSANEX.CRMDAL;
using System.Collections.Generic;

#endregion

namespace DORSANEX.Data
{
    /// <summary>
    /// Data access for the lines of a repair reception. Each line is one item handed in, keyed by a
    /// Guid and linked to its reception by GCRMReceptionID. Every method takes an optional
    /// connection and transaction and passes them on to DorsanexConnectionManager.
    /// </summary>
    public sealed class CRMReceptionDetailDAL
    {
        #region Constructors
        /// <summary>
        /// The private constructor stops callers from creating instances, so the class is used only
        /// through its static methods.
        /// </summary>
        private CRMReceptionDetailDAL() { }

        /// <summary>
        /// Copies the reader's current row into a new model, so the caller must have called Read
        /// and got true first. Each column is looked up by name, so a result set that lacks any of
        /// them makes the SqlDataReader indexer throw.
        /// </summary>
        static CRMReceptionDetailModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CRMReceptionDetailModel objcrmreceptiondetail = new CRMReceptionDetailModel();

            // Typed columns are converted through their text form, and only when they are not
            // DBNull. A NULL column leaves the property as the new model set it, for example an
            // unset GDefectID.
            if (iDataReader["CRMReceptionDetailID"] != DBNull.Value)
                objcrmreceptiondetail.CRMReceptionDetailID = int.Parse(iDataReader["CRMReceptionDetailID"].ToString());
            if (iDataReader["GCRMReceptionDetailID"] != DBNull.Value)
                objcrmreceptiondetail.GCRMReceptionDetailID = new Guid(iDataReader["GCRMReceptionDetailID"].ToString());
            if (iDataReader["GCRMReceptionID"] != DBNull.Value)
                objcrmreceptiondetail.GCRMReceptionID = new Guid(iDataReader["GCRMReceptionID"].ToString());
            if (iDataReader["GDefectID"] != DBNull.Value)
                objcrmreceptiondetail.GDefectID = new Guid(iDataReader["GDefectID"].ToString());
            // Text columns are read without a DBNull check. DBNull.ToString() gives an empty
            // string, so a NULL DefectCode arrives as "" rather than null.
            objcrmreceptiondetail.DefectCode = iDataReader["DefectCode"].ToString();
            objcrmreceptiondetail.DefectTitle = iDataReader["DefectTitle"].ToString();
            objcrmreceptiondetail.DefectDesc = iDataReader["DefectDesc"].ToString();
            if (iDataReader["GSerialID"] != DBNull.Value)
                objcrmreceptiondetail.GSerialID = new Guid(iDataReader["GSerialID"].ToString());
            objcrmreceptiondetail.SerialNo = iDataReader["SerialNo"].ToString();
            if (iDataReader["GKalaID"] != DBNull.Value)
                objcrmreceptiondetail.GKalaID = new Guid(iDataReader["GKalaID"].ToString());
            objcrmreceptiondetail.KalaNo = iDataReader["KalaNo"].ToString();
            objcrmreceptiondetail.KalaName = iDataReader["KalaName"].ToString();
            objcrmreceptiondetail.vahed1 = iDataReader["vahed1"].ToString();
            // A bit column comes back as a bool whose text is "True" or "False", and Boolean.Parse
            // reads that text back.
            if (iDataReader["HasWarranty"] != DBNull.Value)
                objcrmreceptiondetail.HasWarranty = Boolean.Parse(iDataReader["HasWarranty"].ToString());
            objcrmreceptiondetail.WarrantyCardNo = iDataReader["WarrantyCardNo"].ToString();
            // WarrantyExpireDate and the other date fields are kept as whatever text ToString
            // gives for the column; they are not parsed into DateTime.
            objcrmreceptiondetail.WarrantyExpireDate = iDataReader["WarrantyExpireDate"].ToString();
            if (iDataReader["GSaleFactorID"] != DBNull.Value)
                objcrmreceptiondetail.GSaleFactorID = new Guid(iDataReader["GSaleFactorID"].ToString());
            objcrmreceptiondetail.SaleFactorNo = iDataReader["SaleFactorNo"].ToString();
            objcrmreceptiondetail.SaleFactorDate = iDataReader["SaleFactorDate"].ToString();
            objcrmreceptiondetail.EstimatedDate = iDataReader["EstimatedDate"].ToString();
            // The decimal is formatted and parsed with the same current culture, so a value such
            // as 1250.50 round-trips unchanged.
            if (iDataReader["EstimatedPrice"] != DBNull.Value)
                objcrmreceptiondetail.EstimatedPrice = Decimal.Parse(iDataReader["EstimatedPrice"].ToString());
            return objcrmreceptiondetail;
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Adds one reception line and returns the Guid that the procedure returns as its scalar
        /// result. Only the link Guids and the free-text fields are sent. Fields that are filled
        /// when reading, such as DefectTitle, KalaName or vahed1, are not passed here.
        /// </summary>
        public static Guid Insert(CRMReceptionDetailModel CRMReceptionDetail, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);

            cmd.CommandText = "usp_CRMReceptionDetailInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            // Guid.Empty in a link Guid is sent as NULL. An unset reception, defect, serial, item
            // or sale factor is therefore stored as no link rather than as a Guid value.
            if (CRMReceptionDetail.GCRMReceptionID.Equals(Guid.Empty))
                cmd.Parameters.AddWithValue("@GCRMReceptionID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCRMReceptionID", CRMReceptionDetail.GCRMReceptionID);
            if (CRMReceptionDetail.GDefectID.Equals(Guid.Empty))
                cmd.Parameters.AddWithValue("@GDefectID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GDefectID", CRMReceptionDetail.GDefectID);

            // Null strings go out as empty strings, not NULL. These text columns receive "" for an
            // unset value, while unset Guids receive NULL.
            if (CRMReceptionDetail.DefectDesc == null)
                cmd.Parameters.AddWithValue("@DefectDesc", "");
            else
                cmd.Parameters.AddWithValue("@DefectDesc", CRMReceptionDetail.DefectDesc);

            if (CRMReceptionDetail.GSerialID.Equals(Guid.Empty))
                cmd.Parameters.AddWithValue("@GSerialID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GSerialID", CRMReceptionDetail.GSerialID);
            if (CRMReceptionDetail.SerialNo == null)
                cmd.Parameters.AddWithValue("@SerialNo", "");
            else
                cmd.Parameters.AddWithValue("@SerialNo", CRMReceptionDetail.SerialNo);
            if (CRMReceptionDetail.GKalaID.Equals(Guid.Empty))
                cmd.Parameters.AddWithValue("@GKalaID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GKalaID", CRMReceptionDetail.GKalaID);

            // HasWarranty, and EstimatedPrice below, are sent as they stand, with no empty check.
            cmd.Parameters.AddWithValue("@HasWarranty", CRMReceptionDetail.HasWarranty);

            if (CRMReceptionDetail.WarrantyCardNo == null)
                cmd.Parameters.AddWithValue("@WarrantyCardNo", "");
            else
                cmd.Parameters.AddWithValue("@WarrantyCardNo", CRMReceptionDetail.WarrantyCardNo);
            if (CRMReceptionDetail.WarrantyExpireDate == null)
                cmd.Parameters.AddWithValue("@WarrantyExpireDate", "");
            else
                cmd.Parameters.AddWithValue("@WarrantyExpireDate", CRMReceptionDetail.WarrantyExpireDate);
            if (CRMReceptionDetail.GSaleFactorID.Equals(Guid.Empty))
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
            Guid gCRMReceptionDetailID;
            try
            {
                // The scalar is turned into text and then parsed. If the procedure returns no row,
                // Convert.ToString(null) yields "" and the Guid constructor throws
                // FormatException; the finally still releases the connection.
                gCRMReceptionDetailID = new Guid(Convert.ToString(cmd.ExecuteScalar()));
            }
            finally
            {
                // CloseConnection is called after each command. Passing sqlTran lets the manager keep
                // a connection open while a caller's transaction still owns it. It runs in a finally
                // block, so it is also reached when the command throws.
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return gCRMReceptionDetailID;
        }
        /// <summary>
        /// Returns the line with the given Guid, or null when the procedure returns no row. Only
        /// the first row is read.
        /// </summary>
        public static CRMReceptionDetailModel Select(Guid gCRMReceptionDetailID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);

            cmd.CommandText = "usp_CRMReceptionDetailSelect";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCRMReceptionDetailID", gCRMReceptionDetailID);
            // The reader is declared before the try, so the finally can tell whether ExecuteReader
            // ever returned one.
            IDataReader iDataReader = null;
            CRMReceptionDetailModel objCRMReceptionDetail = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                if (iDataReader.Read())
                {
                    objCRMReceptionDetail = ConvertDataRowToObject(iDataReader);
                }
            }
            finally
            {
                // The reader is closed before CloseConnection. A connection kept open for a
                // caller's transaction would otherwise still hold an open reader, which blocks
                // further commands on it.
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return objCRMReceptionDetail;
        }
        /// <summary>
        /// Returns every line of one reception in the order the procedure yields them. The list is
        /// created before executing, so a reception with no lines gives an empty list, never null.
        /// </summary>
        public static List<CRMReceptionDetailModel> SelectByGCRMReceptionID(Guid gCRMReceptionID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);

            cmd.CommandText = "usp_CRMReceptionDetailSelectByGCRMReceptionID";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCRMReceptionID", gCRMReceptionID);
            IDataReader iDataReader = null;
            List<CRMReceptionDetailModel> objCRMReceptionDetailList = new List<CRMReceptionDetailModel>();
            try
            {
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read())
                {
                    objCRMReceptionDetailList.Add(ConvertDataRowToObject(iDataReader));
                }
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return objCRMReceptionDetailList;

        }

        /// <summary>
        /// Removes all lines of the reception in one call. When a transaction is passed, the delete
        /// becomes part of it and rolls back with it.
        /// </summary>
        public static void DeleteByGCRMReceptionID(Guid gCRMReceptionID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);

            cmd.CommandText = "usp_CRMReceptionDetailDeleteByGCRMReceptionID";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCRMReceptionID", gCRMReceptionID);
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
