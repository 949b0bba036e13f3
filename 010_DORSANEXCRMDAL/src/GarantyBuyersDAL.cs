/*
 * Reads buyer records from the View_GarantyBuyers view, either one by Id or all within a RegDate
 * range, and deletes them from the Buyers table by Id. Reads map each row through
 * ConvertDataRowToObject, which tolerates NULL in the optional reference columns. Each method
 * hands its optional connection, transaction and database name to ConfigureCommand and calls
 * CloseConnection in finally.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    /// Class to Data Accress Layer for   [Buyers]
    public sealed class GarantyBuyersDAL
    {
        #region Internal & Private Methods

        /// <summary>
        /// Id, names, postal code, address, mobile and RegCode are read for every row. Id must be
        /// valid Guid text, or the Guid constructor throws.
        /// </summary>
        private static GarantyBuyersModel ConvertDataRowToObject(System.Data.IDataReader iDataReader)
        {
            GarantyBuyersModel _GarantyBuyersModel = new GarantyBuyersModel();
            _GarantyBuyersModel.Id = new Guid(iDataReader["Id"].ToString());
            _GarantyBuyersModel.FirstName = iDataReader["FirstName"].ToString();
            _GarantyBuyersModel.LastName = iDataReader["LastName"].ToString();
            
            // Each optional reference is checked for DBNull before parsing, and its display
            // columns are read only when the key is present. For example, a row with CityId NULL
            // leaves CityId and CityName at the model's defaults instead of throwing in new Guid.
            if (iDataReader["ProvinceId"] != DBNull.Value)
            {
                _GarantyBuyersModel.ProvinceId = new Guid(iDataReader["ProvinceId"].ToString());
                _GarantyBuyersModel.ProvinceName = iDataReader["ProvinceName"].ToString();
            }

            if (iDataReader["CityId"] != DBNull.Value)
            {
                _GarantyBuyersModel.CityId = new Guid(iDataReader["CityId"].ToString());
                _GarantyBuyersModel.CityName = iDataReader["CityName"].ToString();
            } 
            
            _GarantyBuyersModel.PostalCode = iDataReader["PostalCode"].ToString();
            _GarantyBuyersModel.Address = iDataReader["Address"].ToString();
            _GarantyBuyersModel.Mobile = iDataReader["Mobile"].ToString();

            // The date columns are parsed from their text under the current culture; a NULL leaves
            // the model's default date in place.
            if (iDataReader["RegDate"] != DBNull.Value)
                _GarantyBuyersModel.RegDate = DateTime.Parse(iDataReader["RegDate"].ToString());
            if (iDataReader["StartWarrantyDate"] != DBNull.Value)
                _GarantyBuyersModel.StartWarrantyDate = DateTime.Parse(iDataReader["StartWarrantyDate"].ToString());
            
            if (iDataReader["QRCodeId"] != DBNull.Value)
            {
                _GarantyBuyersModel.QRCodeId = new Guid(iDataReader["QRCodeId"].ToString());
                _GarantyBuyersModel.SerialNo = iDataReader["SerialNo"].ToString();
                _GarantyBuyersModel.KalaNo = iDataReader["KalaNo"].ToString();
                _GarantyBuyersModel.KalaName = iDataReader["KalaName"].ToString();
            }

            // GSellersId gates the seller columns in the same way, so a buyer with no seller still
            // maps, with those fields unset.
            if (iDataReader["GSellersId"] != DBNull.Value)
            {
                _GarantyBuyersModel.GSellersId = new Guid(iDataReader["GSellersId"].ToString());
                _GarantyBuyersModel.CustNo = iDataReader["CustNo"].ToString();
                _GarantyBuyersModel.CustName = iDataReader["CustName"].ToString();
                _GarantyBuyersModel.ShopKey = iDataReader["ShopKey"].ToString();
            } 

            _GarantyBuyersModel.RegCode = iDataReader["RegCode"].ToString();

            return _GarantyBuyersModel;
        }
        #endregion

        #region External Methods
        /// <summary>
        /// Returns the first view row whose Id matches, or null when none does.
        /// </summary>
        public static GarantyBuyersModel Select(Guid Id,
            SqlConnection SqlCon = null,
            SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = @"Select * From View_GarantyBuyers Where Id = @Id ";
            cmd.Parameters.AddWithValue("@Id", Id);
            IDataReader myDataRead = null;
            GarantyBuyersModel _GarantyBuyersModel = null;
            try
            {
                myDataRead = cmd.ExecuteReader();
                if (myDataRead.Read())
                    _GarantyBuyersModel = ConvertDataRowToObject(myDataRead);
            }
            finally
            {
                if (myDataRead != null)
                    myDataRead.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return _GarantyBuyersModel;
        }

        /// <summary>
        /// Deletes from the Buyers table, while the reads use View_GarantyBuyers. For Select and
        /// Delete to address the same record, the view's Id has to be the Buyers Id. The row count
        /// is discarded.
        /// </summary>
        public static void Delete(Guid Id,
          SqlConnection SqlCon = null,
          SqlTransaction sqlTran = null,
          string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = @"Delete From Buyers Where Id = @Id ";
            cmd.Parameters.AddWithValue("@Id", Id);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        public static List<GarantyBuyersModel> SelectAllByDate(DateTime FromDate, DateTime ToDate,
            SqlConnection SqlCon = null,
            SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // BETWEEN includes both bounds, so rows stamped exactly at FromDate or ToDate are
            // returned. If the column holds a time part, a ToDate of midnight leaves a RegDate
            // later that same day outside the range.
            cmd.CommandText = @"Select * From View_GarantyBuyers Where RegDate Between @FromDate And @ToDate";
            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);
            IDataReader myDataRead = null;
            // An empty range gives an empty list. A FromDate after ToDate also matches nothing,
            // since BETWEEN needs its lower bound first.
            List<GarantyBuyersModel> LstGarantyBuyersModel = new List<GarantyBuyersModel>();
            try
            {
                myDataRead = cmd.ExecuteReader();
                while (myDataRead.Read())
                    LstGarantyBuyersModel.Add(ConvertDataRowToObject(myDataRead));
            }
            finally
            {
                if (myDataRead != null)
                    myDataRead.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return LstGarantyBuyersModel;
        }


        #endregion

    }
}
