/*
 * Reads customer scores from View_RFMCustomerScore, either all rows or those of one customer kind,
 * and builds a tabular report through SelectVazn. The two list methods run an inline query and map
 * each row through ConvertDataRowToObject. SelectVazn first executes usp_RFMCustomerScore with a
 * date range. It then configures a new command and fills a DataSet from RFMCustomerScore joined to
 * the customer, city and province tables. Every command is set up from the optional connection,
 * transaction and database name via ConfigureCommand and handed to CloseConnection afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DORSANEX.CRMModel;
using BuyAndSale.Data;
namespace DORSANEX.CRMDAL
{
    /// Class to Data Accress Layer for   [RFMReprot]
    public sealed class RFMReportDAL
    {
        #region Internal & Private Methods

        /// <summary>
        /// Maps one view row by column name. The model's CustKind comes from the CKind column, the
        /// same column SelectByCustKind filters on. Every Guid, date, int and decimal column is
        /// parsed without a DBNull check, so a NULL in any of them, ParentID included, throws.
        /// </summary>
        private static RFMReportModel ConvertDataRowToObject(System.Data.IDataReader iDataReader)
        {
            RFMReportModel _RFMReportModel = new RFMReportModel();
            _RFMReportModel.RFMCustomerID = new Guid(iDataReader["RFMCustomerID"].ToString());
            _RFMReportModel.ParentID = new Guid(iDataReader["ParentID"].ToString());
            _RFMReportModel.GCustID = new Guid(iDataReader["GCustID"].ToString());
            _RFMReportModel.CustNo = iDataReader["CustNo"].ToString();
            _RFMReportModel.CustName = iDataReader["CustName"].ToString();
            _RFMReportModel.Mobile = iDataReader["Mobile"].ToString();
            _RFMReportModel.Phone = iDataReader["Phone"].ToString();
            // DateTime.Parse and decimal.Parse read the text that ToString produced under the
            // current culture. The round trip holds as long as the culture does not change between
            // the two calls.
            _RFMReportModel.CalcDate = DateTime.Parse(iDataReader["CalcDate"].ToString());
            _RFMReportModel.RDate = iDataReader["RDate"].ToString();
            _RFMReportModel.RDay = int.Parse(iDataReader["RDay"].ToString());
            _RFMReportModel.RScore = int.Parse(iDataReader["RScore"].ToString());
            _RFMReportModel.FCount = int.Parse(iDataReader["FCount"].ToString());
            _RFMReportModel.FScore = int.Parse(iDataReader["FScore"].ToString());
            _RFMReportModel.MPrice = decimal.Parse(iDataReader["MPrice"].ToString());
            _RFMReportModel.MScore = int.Parse(iDataReader["MScore"].ToString());
            _RFMReportModel.CustKind = int.Parse(iDataReader["CKind"].ToString());
            _RFMReportModel.CName = iDataReader["CName"].ToString();
            return _RFMReportModel;
        }
        #endregion

        #region External Methods
        /// <summary>
        /// Returns every row of the view in whatever order the server yields, since the query has
        /// no ORDER BY; an empty view gives an empty list.
        /// </summary>
        public static List<RFMReportModel> SelectAll(
            SqlConnection SqlCon = null,
            SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "SELECT * FROM View_RFMCustomerScore ";

            List<RFMReportModel> lstRFMReportModels = new List<RFMReportModel>();

            IDataReader myDataRead = null;
            try
            {
                myDataRead = cmd.ExecuteReader();
                while (myDataRead.Read())
                    lstRFMReportModels.Add(ConvertDataRowToObject(myDataRead));
            }
            finally
            {
                if (myDataRead != null)
                    myDataRead.Close();
                // The connection is closed only after the reader is done, even if a row fails to parse.
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return lstRFMReportModels;
        }

        /// <summary>
        /// Filters on CKind through a parameter; a kind with no customers gives an empty list, not
        /// null.
        /// </summary>
        public static List<RFMReportModel> SelectByCustKind(
            int CustKind,            
            SqlConnection SqlCon = null,
            SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "SELECT * FROM View_RFMCustomerScore Where CKind = @CKind ";
            cmd.Parameters.AddWithValue("@CKind", CustKind);

            List<RFMReportModel> lstRFMReportModels = 
                                                new List<RFMReportModel>();
            IDataReader myDataRead = null;
            try
            {
                myDataRead = cmd.ExecuteReader();
                while (myDataRead.Read())
                    lstRFMReportModels.Add(ConvertDataRowToObject(myDataRead));
            }
            finally
            {
                if (myDataRead != null)
                    myDataRead.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return lstRFMReportModels;
        }

        /// <summary>
        /// Returns the report as a DataSet rather than as models, so callers read it by the aliased
        /// column names in the SELECT below.
        /// </summary>
        public static System.Data.DataSet SelectVazn(
            string FromDate, string ToDate,
            SqlConnection SqlCon = null,
           SqlTransaction sqlTran = null,
           string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_RFMCustomerScore";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);

            try
            {
                // Any result set the procedure returns is discarded; this call only has to finish
                // before the report query runs.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                // The connection is closed between the two commands, and a fresh command is configured
                // below with the same DatabaseName.
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            SqlCommand cmdRFM = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // The INNER JOIN drops score rows whose GCustID has no matching tblCustomer row. The
            // LEFT OUTER JOINs keep customers whose city or province has no match.
            cmdRFM.CommandText = @"SELECT C.CustNo as [کد], C.CustName as [نام], RFM.GCustID, 
                                    RFM.RDate as [تاریخ_خرید], RFM.RDay as [تعداد_روز], RFM.RScore as [امتیاز_روز], 
                                    RFM.FCount as [تعداد_فاکتور], RFM.FScore as [امتیاز_فاکتور], RFM.FDCount as [تعداد_اقلام_فاکتور] ,
                                    RFM.MPrice as [مبلغ_خرید], RFM.MScore as [امتیاز_خرید], C.Address as [آدرس], 
                         C.Phone as [تلفن], C.Mobile as [موبایل], C.EshterakNo as [اشتراک], 
                            C.Credit as [اعتبار], C.uID as [کارشناس], Province.ProvinceName as [استان], Cities.CityNameFarsi as [شهر]
                    FROM  RFMCustomerScore RFM INNER JOIN
                         tblCustomer C ON RFM.GCustID = C.GCustomerID LEFT OUTER JOIN
                         Cities ON C.GCityID = Cities.GCitiesID LEFT OUTER JOIN
                         Province ON C.GProvinceID = Province.GProvinceID ";

            cmdRFM.Parameters.AddWithValue("@FromDate", FromDate);
            cmdRFM.Parameters.AddWithValue("@ToDate", ToDate);

            DataSet DtSthn = DorsanexConnectionManager.ExecuteDataset(cmdRFM);
            
            DorsanexConnectionManager.CloseConnection(cmdRFM.Connection, sqlTran);

            return DtSthn;
        }


        #endregion

    }
}
