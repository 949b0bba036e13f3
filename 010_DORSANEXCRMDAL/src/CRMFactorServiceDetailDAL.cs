/*
 * Moves CRMFactorServiceDetailModel records between the program and SQL Server stored procedures.
 * Every public method asks DorsanexConnectionManager.ConfigureCommand for a command built from the
 * caller's optional connection, transaction and database name. It then sets a procedure name and
 * parameters, runs the procedure, and hands the connection back through CloseConnection with the
 * same transaction. The list reads turn each row into a model through ConvertDataRowToObject, so
 * the column names in that method must match every procedure that feeds it. Insert sends
 * Guid.Empty keys as NULL and null strings as empty text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;


namespace DORSANEX.CRMDAL
{
    public sealed class CRMFactorServiceDetailDAL
    {
        /// <summary>
        /// Builds one model from the reader's current row, so the caller must already have called
        /// Read and got true. A column behind a DBNull check keeps the model's default when it is
        /// NULL. A string column read without a check becomes empty text, because DBNull.ToString
        /// returns an empty string. For example, a NULL Discount leaves Discount untouched, while a
        /// NULL SefareshNo becomes "". Every column named here must be in the result set, or the
        /// indexer throws.
        /// </summary>
        private static CRMFactorServiceDetailModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CRMFactorServiceDetailModel CRMFactorServiceDetail = new CRMFactorServiceDetailModel();
            
            if (iDataReader["CRMFactorServiceDetailID"] != DBNull.Value)
                CRMFactorServiceDetail.CRMFactorServiceDetailID = int.Parse(iDataReader["CRMFactorServiceDetailID"].ToString());
            if (iDataReader["GCRMFactorServiceDetailID"] != DBNull.Value)
                CRMFactorServiceDetail.GCRMFactorServiceDetailID = new System.Guid(iDataReader["GCRMFactorServiceDetailID"].ToString());
            if (iDataReader["GCRMFactorServiceID"] != DBNull.Value)
                CRMFactorServiceDetail.GCRMFactorServiceID = new System.Guid(iDataReader["GCRMFactorServiceID"].ToString());
            CRMFactorServiceDetail.SerialNo = iDataReader["SerialNo"].ToString();
            if (iDataReader["GKalaID"] != DBNull.Value)
                CRMFactorServiceDetail.GKalaID = new System.Guid(iDataReader["GKalaID"].ToString());
            CRMFactorServiceDetail.CustomerKalaName = iDataReader["CustomerKalaName"].ToString();
            if (iDataReader["GOperatorID"] != DBNull.Value)
                CRMFactorServiceDetail.GOperatorID = new System.Guid(iDataReader["GOperatorID"].ToString());
            CRMFactorServiceDetail.OperatorName = iDataReader["OperatorName"].ToString();
            if (iDataReader["GInvID"] != DBNull.Value)
                CRMFactorServiceDetail.GInvID = new System.Guid(iDataReader["GInvID"].ToString());
            CRMFactorServiceDetail.InvName = iDataReader["InvName"].ToString();
            if (iDataReader["GServiceID"] != DBNull.Value)
                CRMFactorServiceDetail.GServiceID = new System.Guid(iDataReader["GServiceID"].ToString());
            // GroupId is parsed with no DBNull check, so the result set must hold a non-NULL
            // integer here. A NULL would reach int.Parse as empty text and throw a
            // FormatException.
            CRMFactorServiceDetail.GroupId = int.Parse(iDataReader["GroupId"].ToString());
            // ServiceCode, ServiceName and Vahed are filled from the KalaNo, KalaName and Vahed1
            // columns, so renaming either side means changing both.
            CRMFactorServiceDetail.ServiceCode = iDataReader["KalaNo"].ToString();
            CRMFactorServiceDetail.ServiceName = iDataReader["KalaName"].ToString();
            CRMFactorServiceDetail.Vahed = iDataReader["Vahed1"].ToString();
            if (iDataReader["Quantity"] != DBNull.Value)
                CRMFactorServiceDetail.Quantity = decimal.Parse(iDataReader["Quantity"].ToString());
            if (iDataReader["UnitPrice"] != DBNull.Value)
                CRMFactorServiceDetail.UnitPrice = decimal.Parse(iDataReader["UnitPrice"].ToString());
            if (iDataReader["GKalaSecUnitID"] != DBNull.Value)
                CRMFactorServiceDetail.GKalaSecUnitID = new System.Guid(iDataReader["GKalaSecUnitID"].ToString());
            CRMFactorServiceDetail.SecUnitName = iDataReader["SecUnitName"].ToString();
            if (iDataReader["SecUnitQuantity"] != DBNull.Value)
                CRMFactorServiceDetail.SecUnitQuantity = decimal.Parse(iDataReader["SecUnitQuantity"].ToString());
            if (iDataReader["SecUnitPrice"] != DBNull.Value)
                CRMFactorServiceDetail.SecUnitPrice = decimal.Parse(iDataReader["SecUnitPrice"].ToString());
            
            if (iDataReader["OtherCost"] != DBNull.Value)
                CRMFactorServiceDetail.OtherCost = decimal.Parse(iDataReader["OtherCost"].ToString());
            
            if (iDataReader["Discount"] != DBNull.Value)
                CRMFactorServiceDetail.Discount = decimal.Parse(iDataReader["Discount"].ToString());
            if (iDataReader["OtherCost_Koli"] != DBNull.Value)
                CRMFactorServiceDetail.OtherCost_Koli = decimal.Parse(iDataReader["OtherCost_Koli"].ToString());
            if (iDataReader["Discount_Koli"] != DBNull.Value)
                CRMFactorServiceDetail.Discount_Koli = decimal.Parse(iDataReader["Discount_Koli"].ToString());

            if (iDataReader["GCompanyID"] != DBNull.Value)
                CRMFactorServiceDetail.GCompanyID = new System.Guid(iDataReader["GCompanyID"].ToString());
            CRMFactorServiceDetail.SefareshNo  = iDataReader["SefareshNo"].ToString();
            CRMFactorServiceDetail.RadyabiNo = iDataReader["RadyabiNo"].ToString();
            CRMFactorServiceDetail.Descript  = iDataReader["Descript"].ToString();
            // If the column is a SQL bit, it arrives as a Boolean whose text is True or False,
            // which bool.Parse accepts.
            if (iDataReader["HasWarranty"] != DBNull.Value)
                CRMFactorServiceDetail.HasWarranty = bool.Parse(iDataReader["HasWarranty"].ToString());
            CRMFactorServiceDetail.WarrantyCardNo = iDataReader["WarrantyCardNo"].ToString();
            // WarrantyExpireDate stays as whatever text the column yields; no date parsing happens
            // here.
            CRMFactorServiceDetail.WarrantyExpireDate = iDataReader["WarrantyExpireDate"].ToString();


            return CRMFactorServiceDetail;
        }
        
        /// <summary>
        /// Sends the editable fields and returns the new row's Guid. The identity columns, GroupId,
        /// and the display columns that ConvertDataRowToObject fills (the names, ServiceCode and
        /// Vahed) are not passed.
        /// </summary>
        public static System.Guid Insert(CRMFactorServiceDetailModel CRMFactorServiceDetail, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = "usp_CRMFactorServiceDetailInsert";
            sqlCom.CommandType = CommandType.StoredProcedure;

            // Guid.Empty is sent as NULL, so an unset key reaches the procedure as NULL rather
            // than as an empty Guid. The same mapping repeats below for GKalaID, GOperatorID,
            // GServiceID, GKalaSecUnitID and GCompanyID.
            if (CRMFactorServiceDetail.GCRMFactorServiceID == null || CRMFactorServiceDetail.GCRMFactorServiceID == Guid.Empty)
                sqlCom.Parameters.AddWithValue("@GCRMFactorServiceID", DBNull.Value);
            else
                sqlCom.Parameters.AddWithValue("@GCRMFactorServiceID", CRMFactorServiceDetail.GCRMFactorServiceID);
            if (CRMFactorServiceDetail.GKalaID == null || CRMFactorServiceDetail.GKalaID == Guid.Empty)
                sqlCom.Parameters.AddWithValue("@GKalaID", DBNull.Value);
            else
                sqlCom.Parameters.AddWithValue("@GKalaID", CRMFactorServiceDetail.GKalaID);
            sqlCom.Parameters.AddWithValue("@SerialNo", CRMFactorServiceDetail.SerialNo);
            if (CRMFactorServiceDetail.GOperatorID == null || CRMFactorServiceDetail.GOperatorID == Guid.Empty)
                sqlCom.Parameters.AddWithValue("@GOperatorID", DBNull.Value);
            else
                sqlCom.Parameters.AddWithValue("@GOperatorID", CRMFactorServiceDetail.GOperatorID);
            // GInvID is passed as it stands, without the Guid.Empty-to-NULL mapping used for the
            // other keys.
            sqlCom.Parameters.AddWithValue("@GInvID", CRMFactorServiceDetail.GInvID);
            if (CRMFactorServiceDetail.GServiceID == null || CRMFactorServiceDetail.GServiceID == Guid.Empty)
                sqlCom.Parameters.AddWithValue("@GServiceID", DBNull.Value);
            else
                sqlCom.Parameters.AddWithValue("@GServiceID", CRMFactorServiceDetail.GServiceID);
            // Decimal values are passed directly, so AddWithValue infers decimal parameters from
            // their CLR type.
            sqlCom.Parameters.AddWithValue("@Quantity", CRMFactorServiceDetail.Quantity);
            sqlCom.Parameters.AddWithValue("@UnitPrice", CRMFactorServiceDetail.UnitPrice);
            if (CRMFactorServiceDetail.GKalaSecUnitID == null || CRMFactorServiceDetail.GKalaSecUnitID == Guid.Empty)
                sqlCom.Parameters.AddWithValue("@GKalaSecUnitID", DBNull.Value);
            else
                sqlCom.Parameters.AddWithValue("@GKalaSecUnitID", CRMFactorServiceDetail.GKalaSecUnitID);
            sqlCom.Parameters.AddWithValue("@SecUnitQuantity", CRMFactorServiceDetail.SecUnitQuantity);
            sqlCom.Parameters.AddWithValue("@SecUnitPrice", CRMFactorServiceDetail.SecUnitPrice);
            sqlCom.Parameters.AddWithValue("@OtherCost", CRMFactorServiceDetail.OtherCost);
            sqlCom.Parameters.AddWithValue("@Discount", CRMFactorServiceDetail.Discount);
            sqlCom.Parameters.AddWithValue("@OtherCost_Koli", CRMFactorServiceDetail.OtherCost_Koli);
            sqlCom.Parameters.AddWithValue("@Discount_Koli", CRMFactorServiceDetail.Discount_Koli);
            if (CRMFactorServiceDetail.GCompanyID == null || CRMFactorServiceDetail.GCompanyID == Guid.Empty)
                sqlCom.Parameters.AddWithValue("@GCompanyID", DBNull.Value);
            else
                sqlCom.Parameters.AddWithValue("@GCompanyID", CRMFactorServiceDetail.GCompanyID);
            // A null string is sent as "" rather than NULL, so each of these five text columns
            // receives empty text when unset. For example, a model with SefareshNo null inserts
            // ''.
            if (CRMFactorServiceDetail.SefareshNo  == null)
                sqlCom.Parameters.AddWithValue("@SefareshNo", "");
            else
                sqlCom.Parameters.AddWithValue("@SefareshNo", CRMFactorServiceDetail.SefareshNo);
            if (CRMFactorServiceDetail.RadyabiNo == null)
                sqlCom.Parameters.AddWithValue("@RadyabiNo", "");
            else
                sqlCom.Parameters.AddWithValue("@RadyabiNo", CRMFactorServiceDetail.RadyabiNo);
            if (CRMFactorServiceDetail.Descript  == null)
                sqlCom.Parameters.AddWithValue("@Descript", "");
            else
                sqlCom.Parameters.AddWithValue("@Descript", CRMFactorServiceDetail.Descript );
            if (CRMFactorServiceDetail.WarrantyCardNo == null)
                sqlCom.Parameters.AddWithValue("@WarrantyCardNo", "");
            else
                sqlCom.Parameters.AddWithValue("@WarrantyCardNo", CRMFactorServiceDetail.WarrantyCardNo);
            if (CRMFactorServiceDetail.WarrantyExpireDate == null)
                sqlCom.Parameters.AddWithValue("@WarrantyExpireDate", "");
            else
                sqlCom.Parameters.AddWithValue("@WarrantyExpireDate", CRMFactorServiceDetail.WarrantyExpireDate);
            sqlCom.Parameters.AddWithValue("@HasWarranty", CRMFactorServiceDetail.HasWarranty);


            // If the procedure returns no row or NULL, the converted text is empty and the Guid
            // constructor throws a FormatException. The finally block still releases the connection
            // in that case.
            Guid newId;
            try
            {
                // ExecuteScalar yields the first column of the first row the procedure returns.
                // That value must convert to text the Guid constructor accepts, such as the
                // 36-character hyphenated form.
                newId = new Guid(Convert.ToString(sqlCom.ExecuteScalar()));
            }
            finally
            {
                // Runs in finally, so the connection is handed back whether or not the call or the
                // Guid parse throws.
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            
            return newId;
        }
        
        
        
        /// <summary>
        /// Returns every detail row for one parent key, in the order the procedure returns them. An
        /// unmatched key gives an empty list, not null.
        /// </summary>
        public static List<CRMFactorServiceDetailModel> SelectByGCRMFactorServiceID(System.Guid gCRMFactorServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = "usp_CRMFactorServiceDetailSelectByGCRMFactorServiceID";
            sqlCom.CommandType = CommandType.StoredProcedure;

            sqlCom.Parameters.AddWithValue("@GCRMFactorServiceID", gCRMFactorServiceID);

            IDataReader reader = null;
            List<CRMFactorServiceDetailModel> CRMFactorServiceDetailList = new List<CRMFactorServiceDetailModel>();
            try
            {
                reader = sqlCom.ExecuteReader();
                while (reader.Read())
                    CRMFactorServiceDetailList.Add(ConvertDataRowToObject(reader));
            }
            finally
            {
                // The reader is closed before the connection is handed back, because a connection
                // with an open data reader cannot run another command unless MARS is enabled.
                if (reader != null)
                    reader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            
            return CRMFactorServiceDetailList;
        }
        
        /// <summary>
        /// Runs the same procedure as SelectAllByDataSet but maps each row into a model. An empty
        /// result gives an empty list.
        /// </summary>
        public static List<CRMFactorServiceDetailModel> SelectAllForReport(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = "usp_CRMFactorServiceDetailSelectAll";
            sqlCom.CommandType = CommandType.StoredProcedure;
            
            List<CRMFactorServiceDetailModel> CRMFactorServiceDetailList = new List<CRMFactorServiceDetailModel>();
            IDataReader reader = null;
            try
            {
                reader = sqlCom.ExecuteReader();
                while (reader.Read())
                    CRMFactorServiceDetailList.Add(ConvertDataRowToObject(reader));
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            
            return CRMFactorServiceDetailList;
        }
        
        /// <summary>
        /// Returns the procedure's result as DorsanexConnectionManager.ExecuteDataset builds it,
        /// without ConvertDataRowToObject. Callers therefore see raw column names such as KalaNo
        /// rather than ServiceCode, and DBNull instead of model defaults.
        /// </summary>
        public static DataSet SelectAllByDataSet(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = "usp_CRMFactorServiceDetailSelectAll";
            sqlCom.CommandType = CommandType.StoredProcedure;
            
            DataSet CRMFactorServiceDetail = DorsanexConnectionManager.ExecuteDataset(sqlCom);
            DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            
            return CRMFactorServiceDetail;
        }
        
        /// <summary>
        /// Removes the detail rows for one parent key in a single procedure call. Element rows
        /// under the same parent have their own delete in CRMFactorServiceDetailElementDAL.
        /// </summary>
        public static void DeleteByGCRMFactorServiceID(System.Guid gCRMFactorServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = "usp_CRMFactorServiceDetailDeleteByGCRMFactorServiceID";
            sqlCom.CommandType = CommandType.StoredProcedure;

            sqlCom.Parameters.AddWithValue("@GCRMFactorServiceID", gCRMFactorServiceID);

            try
            {
                sqlCom.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
        }
        
        
    }
}
