/*
 * Moves customer records between SQL Server and TblCustomerModel objects through static methods
 * only, so no state is kept between calls. Each public method gets a SqlCommand from
 * DorsanexConnectionManager.ConfigureCommand using the optional connection, transaction and
 * database name. It runs one command, then in a finally block hands the command's connection and
 * the same transaction to DorsanexConnectionManager.CloseConnection. Reads over View_Customer are
 * mapped by ConvertDataRowToObject. Report queries tblCustomer joins directly and is mapped by
 * ConvertDataRowToObjectNew. Customer rows are written through the usp_tblCustomer* stored
 * procedures, while the extension and group link rows use inline SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;
using DORSANEX.CommonLibrary;

namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Class to provide data access methods for tblCustomer.
    /// </summary>
    public sealed class TblCustomerDAL
    {

        #region SelectAll Method	
        /// <summary>
        /// Converts the data at the current row of sqldatareader into a TblCustomerModel object.
        /// </summary>
        /// <param name="iDataReader">SqlDataReader containing the row of data to convert</param>
        private static TblCustomerModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            // Builds one model from the reader's current row, so the caller must already have
            // called Read() and received true; this method never moves the reader. Every column
            // named below must exist in the result set, because reading an absent name through the
            // indexer throws. That is why every caller here except Report feeds it View_Customer
            // rows.
            TblCustomerModel tblCustomerModel = new TblCustomerModel();
            // CustID is tested against DBNull directly; when it is NULL, CustomerID keeps whatever
            // value the TblCustomerModel constructor gave it.
            if (iDataReader["CustID"] != DBNull.Value)
                tblCustomerModel.CustomerID = int.Parse(iDataReader["CustID"].ToString());
            // GCustomerID has no null guard. A NULL value becomes "" and new Guid("") throws
            // FormatException, so every row handed in must carry a customer GUID.
            tblCustomerModel.GCustomerID = new Guid(iDataReader["GCustomerID"].ToString());
            // The view exposes number and name under the columns Code and Name, which land in
            // CustNo and CustName. ConvertDataRowToObjectNew fills the same properties from
            // columns literally called CustNo and CustName.
            tblCustomerModel.CustNo = iDataReader["Code"].ToString();
            tblCustomerModel.CustName = iDataReader["Name"].ToString();
            tblCustomerModel.Address = iDataReader["Address"].ToString();
            tblCustomerModel.Phone = iDataReader["Phone"].ToString();
            tblCustomerModel.Mobile = iDataReader["Mobile"].ToString();
            tblCustomerModel.FaxNo = iDataReader["FaxNo"].ToString();
            // Comparing ToString() with String.Empty is how NULLs are skipped:
            // DBNull.Value.ToString() returns an empty string, so a NULL GSDID leaves GSubDetailID
            // unset instead of reaching new Guid(""). The same guard protects the numeric, bool
            // and GUID columns further down.
            if (iDataReader["GSDID"].ToString() != String.Empty) tblCustomerModel.GSubDetailID = new Guid(iDataReader["GSDID"].ToString());
            tblCustomerModel.Status = iDataReader["Status"].ToString();
            // byte.Parse accepts only 0 to 255, so a stored value outside that range throws
            // OverflowException rather than being truncated.
            if (iDataReader["SaleStatus"].ToString() != String.Empty) tblCustomerModel.SaleStatus = byte.Parse(iDataReader["SaleStatus"].ToString());
            tblCustomerModel.EshterakNo = iDataReader["EshterakNo"].ToString();
            // decimal.Parse reads the text that the reader value's ToString() just produced, so
            // both steps use the same current culture; a NULL Credit leaves the property at its
            // default.
            if (iDataReader["Credit"].ToString() != String.Empty) tblCustomerModel.Credit = decimal.Parse(iDataReader["Credit"].ToString());
            if (iDataReader["Debit"].ToString() != String.Empty) tblCustomerModel.Debit = decimal.Parse(iDataReader["Debit"].ToString());
            tblCustomerModel.CompanyName = iDataReader["CompanyName"].ToString();
            tblCustomerModel.EconomNo = iDataReader["EconomNo"].ToString();
            tblCustomerModel.RegistNo = iDataReader["RegistNo"].ToString();
            tblCustomerModel.PostCode = iDataReader["PostCode"].ToString();
            if (iDataReader["GProvinceID"].ToString() != String.Empty) tblCustomerModel.GProvinceID = new Guid(iDataReader["GProvinceID"].ToString());
            if (iDataReader["GCityID"].ToString() != String.Empty) tblCustomerModel.GCityID = new Guid(iDataReader["GCityID"].ToString());
            tblCustomerModel.CityNameFarsi = iDataReader["CityNameFarsi"].ToString();
            tblCustomerModel.Email = iDataReader["Email"].ToString();
            tblCustomerModel.WebSite = iDataReader["WebSite"].ToString();
            tblCustomerModel.CustDesc = iDataReader["CustDesc"].ToString();
            tblCustomerModel.CityTelCode = iDataReader["CityTelCode"].ToString();
            if (iDataReader["CreditChkd"].ToString() != String.Empty) tblCustomerModel.CreditChkd = decimal.Parse(iDataReader["CreditChkd"].ToString());
            tblCustomerModel.Semat = iDataReader["Semat"].ToString();
            // UserCount goes through int.Parse, so a NULL is skipped by the guard, but any
            // non-integer text would throw FormatException.
            if (iDataReader["UserCount"].ToString() != String.Empty) tblCustomerModel.UserCount = int.Parse(iDataReader["UserCount"].ToString());
            if (iDataReader["CallStatus"].ToString() != String.Empty) tblCustomerModel.CallStatus = byte.Parse(iDataReader["CallStatus"].ToString());
            if (iDataReader["Ranking"].ToString() != String.Empty) tblCustomerModel.Ranking = byte.Parse(iDataReader["Ranking"].ToString());
            // A bit column arrives as bool, whose ToString() is "True" or "False", both accepted
            // by bool.Parse. A NULL leaves CallWithEmailSend, and likewise the three flags below,
            // at the model default.
            if (iDataReader["CallWithEmailSend"].ToString() != String.Empty) tblCustomerModel.CallWithEmailSend = bool.Parse(iDataReader["CallWithEmailSend"].ToString());
            if (iDataReader["CallWithTel"].ToString() != String.Empty) tblCustomerModel.CallWithTel = bool.Parse(iDataReader["CallWithTel"].ToString());
            if (iDataReader["CallWithFax"].ToString() != String.Empty) tblCustomerModel.CallWithFax = bool.Parse(iDataReader["CallWithFax"].ToString());
            if (iDataReader["CallWithLetter"].ToString() != String.Empty) tblCustomerModel.CallWithLetter = bool.Parse(iDataReader["CallWithLetter"].ToString());
            if (iDataReader["GCrmIndustryID"].ToString() != String.Empty) tblCustomerModel.GCrmIndustryID = new Guid(iDataReader["GCrmIndustryID"].ToString());
            tblCustomerModel.CrmIndustryTitle = iDataReader["CrmIndustryTitle"].ToString();
            if (iDataReader["CustTypeCode"].ToString() != String.Empty) tblCustomerModel.CustTypeCode = byte.Parse(iDataReader["CustTypeCode"].ToString());
            tblCustomerModel.CreatedBy = iDataReader["CreatedBy"].ToString();
            // Dates are kept as text. If the column is a date type, the text follows the current
            // culture's format; a NULL gives an empty string.
            tblCustomerModel.CreatedDate = iDataReader["CreatedDate"].ToString();
            tblCustomerModel.LastUpdatedBy = iDataReader["LastUpdatedBy"].ToString();
            tblCustomerModel.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();
            if (iDataReader["GKnowModeID"].ToString() != String.Empty) tblCustomerModel.GKnowModeID = new Guid(iDataReader["GKnowModeID"].ToString());
            tblCustomerModel.KnowModeTitle = iDataReader["KnowModeTitle"].ToString();
            if (iDataReader["GCampainID"].ToString() != String.Empty) tblCustomerModel.GCampainID = new Guid(iDataReader["GCampainID"].ToString());
            tblCustomerModel.CampainName = iDataReader["CampainName"].ToString();
            // uID is copied as plain text, while the user's display name comes from the column
            // uName into UserName.
            tblCustomerModel.uID = iDataReader["uID"].ToString();
            tblCustomerModel.UserName = iDataReader["uName"].ToString();
            // The budget GUID uses the same empty-string guard, so a customer without a budget
            // keeps the model default.
            if (iDataReader["CrmCustomerBudjectID"].ToString() != String.Empty)
                tblCustomerModel.CrmCustomerBudjectID = new Guid(iDataReader["CrmCustomerBudjectID"].ToString());
            // The area and route GUIDs are guarded with an explicit DBNull comparison. Any
            // non-NULL value must therefore be valid GUID text, or the Guid constructor throws
            // FormatException.
            if(iDataReader["GAreaGeoghrafiID"] != DBNull.Value)
                tblCustomerModel.GAreaGeoghrafiID = new Guid(iDataReader["GAreaGeoghrafiID"].ToString());
            tblCustomerModel.AreaGeoghrafiName = iDataReader["AreaGeoghrafiName"].ToString();
            if (iDataReader["GRouteID"] != DBNull.Value)
                tblCustomerModel.GRouteID = new Guid(iDataReader["GRouteID"].ToString());
            tblCustomerModel.RouteName = iDataReader["RouteName"].ToString();

            return tblCustomerModel;
        }

        /// <summary>
        /// Maps the narrower row shape returned by Report, whose columns carry tblCustomer's own
        /// names (CustomerID, CustNo, CustName, GSubDetailID) rather than the view's Code, Name and
        /// GSDID. CustomerID is parsed with no guard, so a NULL there becomes int.Parse("") and
        /// throws FormatException. Mapping stops at uID, so lookup titles such as KnowModeTitle,
        /// CampainName, RouteName and AreaGeoghrafiName, and the route, area and budget GUIDs, keep
        /// the model's defaults.
        /// </summary>
        private static TblCustomerModel ConvertDataRowToObjectNew(IDataReader iDataReader)
        {
            TblCustomerModel tblCustomerModel = new TblCustomerModel();
            tblCustomerModel.CustomerID = int.Parse(iDataReader["CustomerID"].ToString());
            tblCustomerModel.GCustomerID = new Guid(iDataReader["GCustomerID"].ToString());
            tblCustomerModel.CustNo = iDataReader["CustNo"].ToString();
            tblCustomerModel.CustName = iDataReader["CustName"].ToString();
            tblCustomerModel.Address = iDataReader["Address"].ToString();
            tblCustomerModel.Phone = iDataReader["Phone"].ToString();
            tblCustomerModel.Mobile = iDataReader["Mobile"].ToString();
            tblCustomerModel.FaxNo = iDataReader["FaxNo"].ToString();
            // GSubDetailID is read under its table name and skipped when NULL, the same way
            // ConvertDataRowToObject treats GSDID.
            if (iDataReader["GSubDetailID"].ToString() != String.Empty) tblCustomerModel.GSubDetailID = new Guid(iDataReader["GSubDetailID"].ToString());
            tblCustomerModel.Status = iDataReader["Status"].ToString();
            if (iDataReader["SaleStatus"].ToString() != String.Empty) tblCustomerModel.SaleStatus = byte.Parse(iDataReader["SaleStatus"].ToString());
            tblCustomerModel.EshterakNo = iDataReader["EshterakNo"].ToString();
            if (iDataReader["Credit"].ToString() != String.Empty) tblCustomerModel.Credit = decimal.Parse(iDataReader["Credit"].ToString());
            if (iDataReader["Debit"].ToString() != String.Empty) tblCustomerModel.Debit = decimal.Parse(iDataReader["Debit"].ToString());
            tblCustomerModel.CompanyName = iDataReader["CompanyName"].ToString();
            tblCustomerModel.EconomNo = iDataReader["EconomNo"].ToString();
            tblCustomerModel.RegistNo = iDataReader["RegistNo"].ToString();
            tblCustomerModel.PostCode = iDataReader["PostCode"].ToString();
            if (iDataReader["GProvinceID"].ToString() != String.Empty) tblCustomerModel.GProvinceID = new Guid(iDataReader["GProvinceID"].ToString());
            if (iDataReader["GCityID"].ToString() != String.Empty) tblCustomerModel.GCityID = new Guid(iDataReader["GCityID"].ToString());
            tblCustomerModel.CityNameFarsi = iDataReader["CityNameFarsi"].ToString();
            tblCustomerModel.Email = iDataReader["Email"].ToString();
            tblCustomerModel.WebSite = iDataReader["WebSite"].ToString();
            tblCustomerModel.CustDesc = iDataReader["CustDesc"].ToString();
            tblCustomerModel.CityTelCode = iDataReader["CityTelCode"].ToString();
            if (iDataReader["CreditChkd"].ToString() != String.Empty) tblCustomerModel.CreditChkd = decimal.Parse(iDataReader["CreditChkd"].ToString());
            tblCustomerModel.Semat = iDataReader["Semat"].ToString();
            if (iDataReader["UserCount"].ToString() != String.Empty) tblCustomerModel.UserCount = int.Parse(iDataReader["UserCount"].ToString());
            if (iDataReader["CallStatus"].ToString() != String.Empty) tblCustomerModel.CallStatus = byte.Parse(iDataReader["CallStatus"].ToString());
            if (iDataReader["Ranking"].ToString() != String.Empty) tblCustomerModel.Ranking = byte.Parse(iDataReader["Ranking"].ToString());
            if (iDataReader["CallWithEmailSend"].ToString() != String.Empty) tblCustomerModel.CallWithEmailSend = bool.Parse(iDataReader["CallWithEmailSend"].ToString());
            if (iDataReader["CallWithTel"].ToString() != String.Empty) tblCustomerModel.CallWithTel = bool.Parse(iDataReader["CallWithTel"].ToString());
            if (iDataReader["CallWithFax"].ToString() != String.Empty) tblCustomerModel.CallWithFax = bool.Parse(iDataReader["CallWithFax"].ToString());
            if (iDataReader["CallWithLetter"].ToString() != String.Empty) tblCustomerModel.CallWithLetter = bool.Parse(iDataReader["CallWithLetter"].ToString());
            if (iDataReader["GCrmIndustryID"].ToString() != String.Empty) tblCustomerModel.GCrmIndustryID = new Guid(iDataReader["GCrmIndustryID"].ToString());
            tblCustomerModel.CrmIndustryTitle = iDataReader["CrmIndustryTitle"].ToString();
            if (iDataReader["CustTypeCode"].ToString() != String.Empty) tblCustomerModel.CustTypeCode = byte.Parse(iDataReader["CustTypeCode"].ToString());
            tblCustomerModel.CreatedBy = iDataReader["CreatedBy"].ToString();
            tblCustomerModel.CreatedDate = iDataReader["CreatedDate"].ToString();
            tblCustomerModel.LastUpdatedBy = iDataReader["LastUpdatedBy"].ToString();
            tblCustomerModel.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();
            tblCustomerModel.uID = iDataReader["uID"].ToString();

            return tblCustomerModel;
        }

        /// <summary>
        /// Gets a colection containing all TblCustomer.
        /// </summary>
        public static List<TblCustomerModel> SelectAllByData(string CondStr, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            #region Standard Codes
            // SqlCon, sqlTran and DatabaseName are passed through unchanged, and the same sqlTran
            // is handed to CloseConnection in the finally below. A caller's transaction therefore
            // travels the whole way through this method.
            SqlCommand sqlcomm = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            #endregion Standard Codes
            #region Custom Codes
            // CondStr is appended after WHERE as raw SQL text. It must be a complete boolean
            // expression: for example "View_Customer.CustTypeCode = 1" yields "... WHERE
            // View_Customer.CustTypeCode = 1", while an empty CondStr leaves a bare WHERE that
            // does not parse. OUTER APPLY keeps customers that have no visitor link, and TOP 1
            // caps the apply at one row, so no customer is repeated.
            sqlcomm.CommandText = 
                "SELECT * FROM View_Customer " +
                "OUTER APPLY" +
                "	(SELECT TOP 1 VizitorName FROM VisitorToCustomer INNER JOIN View_AllVisitors ON VisitorToCustomer.GVisitorID = View_AllVisitors.GVisitorID WHERE View_Customer.GCustomerID = VisitorToCustomer.GCustomerID) AS VIS " +
                "WHERE " + CondStr;
            List<TblCustomerModel> tblCustomerCollection = new List<TblCustomerModel>();
            IDataReader dataReader = null;
            try
            {
                dataReader = sqlcomm.ExecuteReader();
                while (dataReader.Read())
                {
                    TblCustomerModel tblCustomerModel = ConvertDataRowToObject(dataReader);
                    // VizitorName comes from the VIS apply and is not read by
                    // ConvertDataRowToObject, so it is set here. For a customer with no visitor it
                    // is NULL, which ToString() turns into "".
                    tblCustomerModel.VizitorName = dataReader["VizitorName"].ToString();
                    tblCustomerCollection.Add(tblCustomerModel);
                }
            }
            finally
            {
                // The reader is closed before CloseConnection runs, because an open SqlDataReader
                // keeps its connection busy. dataReader is still null only when ExecuteReader
                // itself threw.
                if (dataReader != null)
                    dataReader.Close();
                #endregion Custom Codes
                #region Standard Codes
                DorsanexConnectionManager.CloseConnection(sqlcomm.Connection, sqlTran);
                #endregion Standard Codes
            }
            return tblCustomerCollection;
        }

        /// <summary>
        /// Inserts a new TblCustomer and returns its ID.
        /// </summary>
        public static Guid Insert(TblCustomerModel Customer, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            #region Standard Codes
            SqlCommand sqlcomm = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            #endregion Standard Codes
            #region Custom Codes
            // GCustomerID is not sent to usp_tblCustomerInsert; the new record's ID is read back
            // from the procedure's result instead.
            sqlcomm.CommandText = "usp_tblCustomerInsert";
            sqlcomm.CommandType = CommandType.StoredProcedure;
            sqlcomm.Parameters.AddWithValue("@CustNo", Customer.CustNo);
            sqlcomm.Parameters.AddWithValue("@CustName", Customer.CustName);
            sqlcomm.Parameters.AddWithValue("@Address", Customer.Address);
            sqlcomm.Parameters.AddWithValue("@Phone", Customer.Phone);
            sqlcomm.Parameters.AddWithValue("@Mobile", Customer.Mobile);
            sqlcomm.Parameters.AddWithValue("@FaxNo", Customer.FaxNo);
            // Only GSubDetailID turns Guid.Empty into NULL. The other GUID parameters, such as
            // GProvinceID, GCityID, GKnowModeID, GCampainID, GRouteID and GAreaGeoghrafiID, are
            // sent as the all-zero GUID value when unset.
            if (Customer.GSubDetailID == Guid.Empty) sqlcomm.Parameters.AddWithValue("@GSubDetailID", DBNull.Value); else sqlcomm.Parameters.AddWithValue("@GSubDetailID", Customer.GSubDetailID);
            sqlcomm.Parameters.AddWithValue("@Status", Customer.Status);
            sqlcomm.Parameters.AddWithValue("@SaleStatus", Customer.SaleStatus);
            sqlcomm.Parameters.AddWithValue("@EshterakNo", Customer.EshterakNo);
            sqlcomm.Parameters.AddWithValue("@Credit", Customer.Credit);
            sqlcomm.Parameters.AddWithValue("@Debit", Customer.Debit);
            sqlcomm.Parameters.AddWithValue("@CompanyName", Customer.CompanyName);
            sqlcomm.Parameters.AddWithValue("@EconomNo", Customer.EconomNo);
            sqlcomm.Parameters.AddWithValue("@RegistNo", Customer.RegistNo);
            sqlcomm.Parameters.AddWithValue("@PostCode", Customer.PostCode);
            sqlcomm.Parameters.AddWithValue("@GProvinceID", Customer.GProvinceID);
            sqlcomm.Parameters.AddWithValue("@GCityID", Customer.GCityID);
            sqlcomm.Parameters.AddWithValue("@Email", Customer.Email);
            sqlcomm.Parameters.AddWithValue("@WebSite", Customer.WebSite);
            sqlcomm.Parameters.AddWithValue("@CustDesc", Customer.CustDesc);
            sqlcomm.Parameters.AddWithValue("@CityTelCode", Customer.CityTelCode);
            sqlcomm.Parameters.AddWithValue("@CreditChkd", Customer.CreditChkd);
            sqlcomm.Parameters.AddWithValue("@Semat", Customer.Semat);
            sqlcomm.Parameters.AddWithValue("@UserCount", Customer.UserCount);
            sqlcomm.Parameters.AddWithValue("@CallStatus", Customer.CallStatus);
            sqlcomm.Parameters.AddWithValue("@Ranking", Customer.Ranking);
            sqlcomm.Parameters.AddWithValue("@CallWithEmailSend", Customer.CallWithEmailSend);
            sqlcomm.Parameters.AddWithValue("@CallWithTel", Customer.CallWithTel);
            sqlcomm.Parameters.AddWithValue("@CallWithFax", Customer.CallWithFax);
            sqlcomm.Parameters.AddWithValue("@CallWithLetter", Customer.CallWithLetter);
            sqlcomm.Parameters.AddWithValue("@GCrmIndustryID", Customer.GCrmIndustryID);
            sqlcomm.Parameters.AddWithValue("@CustTypeCode", Customer.CustTypeCode);
            sqlcomm.Parameters.AddWithValue("@CreatedBy", Customer.CreatedBy);
            sqlcomm.Parameters.AddWithValue("@CreatedDate", Customer.CreatedDate);
            sqlcomm.Parameters.AddWithValue("@LastUpdatedBy", Customer.LastUpdatedBy);
            sqlcomm.Parameters.AddWithValue("@LastUpdatedDate", Customer.LastUpdatedDate);
            sqlcomm.Parameters.AddWithValue("@GKnowModeID", Customer.GKnowModeID);
            sqlcomm.Parameters.AddWithValue("@GCampainID", Customer.GCampainID);
            sqlcomm.Parameters.AddWithValue("@uID", Customer.uID);
            sqlcomm.Parameters.AddWithValue("@GRouteID", Customer.GRouteID);
            sqlcomm.Parameters.AddWithValue("@GAreaGeoghrafiID", Customer.GAreaGeoghrafiID);
            Guid newlyCreatedRecordID;
            try
            {
                // ExecuteScalar returns the first column of the first row, and its text must parse
                // as a GUID. If no row comes back the result is null and ToString() throws
                // NullReferenceException. In every failing case the exception passes through the
                // finally, so CloseConnection still runs and nothing is returned.
                newlyCreatedRecordID = new Guid(sqlcomm.ExecuteScalar().ToString());
            }
            finally
            {
                #endregion Custom Codes
                #region Standard Codes
                DorsanexConnectionManager.CloseConnection(sqlcomm.Connection, sqlTran);
                #endregion Standard Codes
            }
            return newlyCreatedRecordID;
        }

        public static TblCustomerModel SelectByMobile(string Mobile, string Status = "3", SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcomm = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlcomm.CommandText = "SELECT * FROM View_Customer WHERE (Mobile = @Mobile OR Phone = @Mobile) AND (Status = @Status OR @Status = '3')";
            sqlcomm.Parameters.AddWithValue("@Status", Status);
            sqlcomm.Parameters.AddWithValue("@Mobile", Mobile);
            IDataReader dataReader = null;
            TblCustomerModel tblCustomerModel = null;
            try
            {
                dataReader = sqlcomm.ExecuteReader();
                if (dataReader.Read())
                    tblCustomerModel = ConvertDataRowToObject(dataReader);
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlcomm.Connection, sqlTran);
            }
            return tblCustomerModel;
        }

        /// <summary>
        /// Loads a single customer by GUID from View_Customer and returns null when no row exists.
        /// </summary>
        public static TblCustomerModel Select(Guid GcustomerID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcomm = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlcomm.CommandText = "SELECT * FROM View_Customer WHERE GCustomerID = @GCustomerID";
            sqlcomm.Parameters.AddWithValue("@GCustomerID", GcustomerID);
            IDataReader dataReader = null;
            TblCustomerModel tblCustomerModel = null;
            try
            {
                dataReader = sqlcomm.ExecuteReader();
                if (dataReader.Read())
                    tblCustomerModel = ConvertDataRowToObject(dataReader);
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlcomm.Connection, sqlTran);
            }
            return tblCustomerModel;
        }

        /// <summary>
        /// Returns one customer for the industry, namely the first row the view yields, not every
        /// customer in that industry; null when none match.
        /// </summary>
        public static TblCustomerModel SelectByCrmIndustryID(Guid GcrmIndustryID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcomm = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlcomm.CommandText = "SELECT * FROM View_Customer Where GCrmIndustryID = @GCrmIndustryID";
            sqlcomm.Parameters.AddWithValue("@GCrmIndustryID", GcrmIndustryID);
            IDataReader dataReader = null;
            TblCustomerModel tblCustomerModel = null;
            try
            {
                dataReader = sqlcomm.ExecuteReader();
                if (dataReader.Read())
                    tblCustomerModel = ConvertDataRowToObject(dataReader);
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlcomm.Connection, sqlTran);
            }
            return tblCustomerModel;
        }

        /// <summary>
        /// Lists every customer of one type, optionally limited to the sub-detail IDs in #Sdtl that
        /// relate to GuCode.
        /// </summary>
        public static List<TblCustomerModel> SelectAllByCustTypeCode(byte CustTypeCode, Guid GuCode, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcomm = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // AHelper.SdtlCond is prepended to the same batch. The literal text here never creates
            // #Sdtl, so that prefix, or the session, must make #Sdtl available before the SELECT
            // runs.
            sqlcomm.CommandText = AHelper.SdtlCond +
                "SELECT * FROM View_Customer " +
                "WHERE CustTypeCode = @CustTypeCode AND (GSubDetailID IN (SELECT GSubDetailID FROM #Sdtl) OR @GuCode IS NULL)";
            sqlcomm.Parameters.AddWithValue("@CustTypeCode", CustTypeCode);
            // Guid.Empty is sent as NULL, which makes "@GuCode IS NULL" true and bypasses the
            // #Sdtl filter. For example, type 2 with Guid.Empty returns every type-2 customer,
            // while a real GuCode keeps only those whose GSubDetailID appears in #Sdtl.
            if (GuCode == default(Guid)) sqlcomm.Parameters.AddWithValue("@GuCode", DBNull.Value); else sqlcomm.Parameters.AddWithValue("@GuCode", GuCode);
            List<TblCustomerModel> tblCustomerCollection = new List<TblCustomerModel>();
            IDataReader dataReader = null;
            try
            {
                dataReader = sqlcomm.ExecuteReader();
                while (dataReader.Read())
                {
                    TblCustomerModel tblCustomerModel = ConvertDataRowToObject(dataReader);
                    tblCustomerCollection.Add(tblCustomerModel);
                }
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlcomm.Connection, sqlTran);
            }
            return tblCustomerCollection;
        }

        public static List<TblCustomerModel> SelectAll(Guid GuCode, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcomm = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // The first branch selects View_Customer.* rather than *, so #Sdtl's columns from the
            // join are left out and both UNION ALL branches return the same column list. UNION ALL
            // does not remove duplicates, so a type-1 customer whose GSubDetailID is also in #Sdtl
            // is returned twice.
            sqlcomm.CommandText = AHelper.SdtlCond +
                "SELECT View_Customer.* From View_Customer INNER JOIN #Sdtl ON View_Customer.GSubDetailID = #Sdtl.GSubDetailID " +
                "UNION ALL " +
                "SELECT * From View_Customer WHERE CustTypeCode = 1";
            // Unlike SelectAllByCustTypeCode, GuCode is sent as it is, so Guid.Empty reaches the
            // query as the all-zero GUID rather than NULL.
            sqlcomm.Parameters.AddWithValue("@GuCode", GuCode);
            List<TblCustomerModel> tblCustomerCollection = new List<TblCustomerModel>();
            IDataReader dataReader = null;
            try
            {
                dataReader = sqlcomm.ExecuteReader();
                while (dataReader.Read())
                {
                    TblCustomerModel tblCustomerModel = ConvertDataRowToObject(dataReader);
                    tblCustomerCollection.Add(tblCustomerModel);
                }
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlcomm.Connection, sqlTran);
            }
            return tblCustomerCollection;
        }

        public static void Update(TblCustomerModel Customer, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcomm = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlcomm.CommandText = "usp_tblCustomerUpdate";
            sqlcomm.CommandType = CommandType.StoredProcedure;
            // GCustomerID picks the row to change. The remaining parameters mirror Insert,
            // including sending NULL for an empty GSubDetailID and the all-zero GUID for the other
            // unset IDs.
            sqlcomm.Parameters.AddWithValue("@GCustomerID", Customer.GCustomerID);
            sqlcomm.Parameters.AddWithValue("@CustNo", Customer.CustNo);
            sqlcomm.Parameters.AddWithValue("@CustName", Customer.CustName);
            sqlcomm.Parameters.AddWithValue("@Address", Customer.Address);
            sqlcomm.Parameters.AddWithValue("@Phone", Customer.Phone);
            sqlcomm.Parameters.AddWithValue("@Mobile", Customer.Mobile);
            sqlcomm.Parameters.AddWithValue("@FaxNo", Customer.FaxNo);
            if (Customer.GSubDetailID == Guid.Empty) sqlcomm.Parameters.AddWithValue("@GSubDetailID", DBNull.Value); else sqlcomm.Parameters.AddWithValue("@GSubDetailID", Customer.GSubDetailID);
            sqlcomm.Parameters.AddWithValue("@Status", Customer.Status);
            sqlcomm.Parameters.AddWithValue("@SaleStatus", Customer.SaleStatus);
            sqlcomm.Parameters.AddWithValue("@EshterakNo", Customer.EshterakNo);
            sqlcomm.Parameters.AddWithValue("@Credit", Customer.Credit);
            sqlcomm.Parameters.AddWithValue("@Debit", Customer.Debit);
            sqlcomm.Parameters.AddWithValue("@CompanyName", Customer.CompanyName);
            sqlcomm.Parameters.AddWithValue("@EconomNo", Customer.EconomNo);
            sqlcomm.Parameters.AddWithValue("@RegistNo", Customer.RegistNo);
            sqlcomm.Parameters.AddWithValue("@PostCode", Customer.PostCode);
            sqlcomm.Parameters.AddWithValue("@GProvinceID", Customer.GProvinceID);
            sqlcomm.Parameters.AddWithValue("@GCityID", Customer.GCityID);
            sqlcomm.Parameters.AddWithValue("@Email", Customer.Email);
            sqlcomm.Parameters.AddWithValue("@WebSite", Customer.WebSite);
            sqlcomm.Parameters.AddWithValue("@CustDesc", Customer.CustDesc);
            sqlcomm.Parameters.AddWithValue("@CityTelCode", Customer.CityTelCode);
            sqlcomm.Parameters.AddWithValue("@CreditChkd", Customer.CreditChkd);
            sqlcomm.Parameters.AddWithValue("@Semat", Customer.Semat);
            sqlcomm.Parameters.AddWithValue("@UserCount", Customer.UserCount);
            sqlcomm.Parameters.AddWithValue("@CallStatus", Customer.CallStatus);
            sqlcomm.Parameters.AddWithValue("@Ranking", Customer.Ranking);
            sqlcomm.Parameters.AddWithValue("@CallWithEmailSend", Customer.CallWithEmailSend);
            sqlcomm.Parameters.AddWithValue("@CallWithTel", Customer.CallWithTel);
            sqlcomm.Parameters.AddWithValue("@CallWithFax", Customer.CallWithFax);
            sqlcomm.Parameters.AddWithValue("@CallWithLetter", Customer.CallWithLetter);
            sqlcomm.Parameters.AddWithValue("@GCrmIndustryID", Customer.GCrmIndustryID);
            sqlcomm.Parameters.AddWithValue("@CustTypeCode", Customer.CustTypeCode);
            sqlcomm.Parameters.AddWithValue("@CreatedBy", Customer.CreatedBy);
            sqlcomm.Parameters.AddWithValue("@CreatedDate", Customer.CreatedDate);
            sqlcomm.Parameters.AddWithValue("@LastUpdatedBy", Customer.LastUpdatedBy);
            sqlcomm.Parameters.AddWithValue("@LastUpdatedDate", Customer.LastUpdatedDate);
            sqlcomm.Parameters.AddWithValue("@GKnowModeID", Customer.GKnowModeID);
            sqlcomm.Parameters.AddWithValue("@GCampainID", Customer.GCampainID);
            sqlcomm.Parameters.AddWithValue("@uID", Customer.uID);
            sqlcomm.Parameters.AddWithValue("@GRouteID", Customer.GRouteID);
            sqlcomm.Parameters.AddWithValue("@GAreaGeoghrafiID", Customer.GAreaGeoghrafiID);
            
            try
            {
                // The affected-row count from ExecuteNonQuery is not examined, so this method
                // returns normally whatever number of rows the procedure reports.
                sqlcomm.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlcomm.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Deletes one customer by GUID through usp_tblCustomerDelete; anything that procedure does
        /// beyond that is decided in the database.
        /// </summary>
        public static void Delete(Guid GcustomerID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcomm = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlcomm.CommandText = "usp_tblCustomerDelete";
            sqlcomm.CommandType = CommandType.StoredProcedure;
            sqlcomm.Parameters.AddWithValue("@GCustomerID", GcustomerID);
            try
            {
                sqlcomm.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlcomm.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Deletes through usp_tblCustomerDeleteBySubDetailID, which receives a sub-detail GUID
        /// rather than a customer GUID.
        /// </summary>
        public static void DeleteBySubDetailID(Guid GsubDetailID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcomm = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlcomm.CommandText = "usp_tblCustomerDeleteBySubDetailID";
            sqlcomm.CommandType = CommandType.StoredProcedure;
            sqlcomm.Parameters.AddWithValue("@GSubDetailID", GsubDetailID);
            try
            {
                sqlcomm.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlcomm.Connection, sqlTran);
            }
        }

        public static string SelectNewCode(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcomm = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // Casting to BIGINT takes the numeric maximum rather than the text maximum, so "10"
            // beats "9". ISNULL turns an empty table's NULL into 0, giving 1. Any CustNo that
            // cannot convert to BIGINT makes SQL Server raise a conversion error.
            sqlcomm.CommandText = "SELECT ISNULL(MAX(CAST(CustNo AS BIGINT)), 0) + 1 FROM tblCustomer";
            string result;
            try
            {
                // PadLeft only widens the result: a maximum of 42 gives "00043", while 123456
                // gives "123457" unchanged.
                result = sqlcomm.ExecuteScalar().ToString().PadLeft(5, '0');
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlcomm.Connection, sqlTran);
            }
            return result;
        }

        /// <summary>
        /// Lists customers of a group that have no activity of a given kind within a date window,
        /// mapped with ConvertDataRowToObjectNew because the columns come straight from
        /// tblCustomer.
        /// </summary>
        public static List<TblCustomerModel> Report(Guid GcustomerGroupID, int activityKindID, string fromDate, string toDate, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcomm = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            // The right outer joins keep every tblCustomer row even without a matching province,
            // city or industry, whose columns then come back NULL. A customer is dropped when its
            // GCustomerID appears in the CRMActivity subquery, and kept only if it appears in
            // Customer2Group.
            sqlcomm.CommandText =
"SELECT dbo.tblCustomer.GCustomerID,dbo.tblCustomer.CustomerID, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.tblCustomer.Address, dbo.tblCustomer.Phone, " +
    "dbo.tblCustomer.Mobile, dbo.tblCustomer.FaxNo, dbo.tblCustomer.GSubDetailID, dbo.tblCustomer.Status, dbo.tblCustomer.SaleStatus, " +
    "dbo.tblCustomer.EshterakNo, dbo.tblCustomer.Credit, dbo.tblCustomer.Debit, dbo.tblCustomer.CompanyName, dbo.tblCustomer.EconomNo, dbo.tblCustomer.RegistNo, " +
    "dbo.tblCustomer.PostCode, dbo.tblCustomer.GProvinceID, dbo.tblCustomer.GCityID, dbo.tblCustomer.Email, dbo.tblCustomer.WebSite, " +
    "dbo.tblCustomer.CustDesc, dbo.tblCustomer.CityTelCode, dbo.tblCustomer.CreditChkd, dbo.tblCustomer.Semat, dbo.tblCustomer.UserCount, " +
    "dbo.tblCustomer.CallStatus, dbo.tblCustomer.Ranking, dbo.tblCustomer.CallWithEmailSend, dbo.tblCustomer.CallWithTel, " +
    "dbo.tblCustomer.CallWithFax, dbo.tblCustomer.CallWithLetter, dbo.tblCustomer.GCrmIndustryID, dbo.tblCustomer.CustTypeCode, " +
    "dbo.tblCustomer.CreatedBy, dbo.tblCustomer.CreatedDate, dbo.tblCustomer.LastUpdatedBy, dbo.tblCustomer.LastUpdatedDate, " +
    "dbo.tblCustomer.GKnowModeID, dbo.tblCustomer.GCampainID, dbo.tblCustomer.uID, dbo.Province.ProvinceName, dbo.CrmIndustry.CrmIndustryTitle, " +
    "dbo.Cities.CityNameFarsi " +
"FROM  dbo.Province RIGHT OUTER JOIN " +
    "dbo.Cities RIGHT OUTER JOIN " +
    "dbo.CrmIndustry RIGHT OUTER JOIN " +
    "dbo.tblCustomer ON dbo.CrmIndustry.GCrmIndustryID = dbo.tblCustomer.GCrmIndustryID ON dbo.Cities.GCitiesID = dbo.tblCustomer.GCityID ON " +
    "dbo.Province.GProvinceID = dbo.tblCustomer.GProvinceID " +
"WHERE     (GCustomerID NOT IN " +
        "(SELECT DISTINCT GCustomerID " +
            "FROM         dbo.CRMActivity " +
            "WHERE     (DueDate >= @FromDate) AND (DueDate <= @ToDate) AND (CRMActivityKindID = @ActivityKindID) OR " +
                                "(DueDate >= @FromDate) AND (CRMActivityKindID = @ActivityKindID) AND (@ToDate = '') OR " +
                                "(DueDate <= @ToDate) AND (CRMActivityKindID = @ActivityKindID) AND (@FromDate = '') OR " +
                                "(CRMActivityKindID = @ActivityKindID) AND (@ToDate = '') AND (@FromDate = '') OR " +
                                "(@ActivityKindID = 0))) AND (GCustomerID IN " +
        "(SELECT     GCustomerID " +
            "FROM         dbo.Customer2Group " +
            "WHERE     (GCustomerGroupID = @GCustomerGroupID) OR " +
                                "(@GCustomerGroupID is null)))";

            // Guid.Empty becomes NULL, so "@GCustomerGroupID is null" matches every Customer2Group
            // row. Even then, a customer with no group row at all is still left out, because the
            // IN list holds only IDs found in Customer2Group.
            if (GcustomerGroupID == Guid.Empty) sqlcomm.Parameters.AddWithValue("@GCustomerGroupID", DBNull.Value); else sqlcomm.Parameters.AddWithValue("@GCustomerGroupID", GcustomerGroupID);
            // An activityKindID of 0 makes the last OR branch true for every CRMActivity row, so
            // every customer with any activity at all is excluded. Kind 4 with both dates ""
            // excludes anyone who has any kind-4 activity.
            sqlcomm.Parameters.AddWithValue("@ActivityKindID", activityKindID);
            // An empty fromDate or toDate opens that side of the window. For example, fromDate ""
            // with toDate X excludes customers having a matching-kind activity due on or before X,
            // and two non-empty dates exclude those due between them inclusive.
            sqlcomm.Parameters.AddWithValue("@FromDate", fromDate);
            sqlcomm.Parameters.AddWithValue("@ToDate", toDate);
            List<TblCustomerModel> tblCustomerCollection = new List<TblCustomerModel>();
            IDataReader dataReader = null;
            try
            {
                dataReader = sqlcomm.ExecuteReader();
                while (dataReader.Read())
                    tblCustomerCollection.Add(ConvertDataRowToObjectNew(dataReader));
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlcomm.Connection, sqlTran);
            }
            return tblCustomerCollection;
        }

        /// <summary>
        /// Reports whether another customer already uses CustName.
        /// </summary>
        public static bool isDuplicate(string CustName, Guid GCustomerID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            bool result = false;
            SqlCommand sqlcomm = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // Excluding GCustomerID means a record being edited is not counted as its own
            // duplicate. For a new customer, passing Guid.Empty compares against all rows whose
            // GUID is not the all-zero value. TOP 1 is enough because only whether a row exists
            // matters.
            sqlcomm.CommandText = "SELECT TOP 1 * FROM TblCustomer WHERE CustName = @CustName AND GCustomerID <> @GCustomerID";
            sqlcomm.Parameters.AddWithValue("@CustName", CustName);
            sqlcomm.Parameters.AddWithValue("@GCustomerID", GCustomerID);
            IDataReader dataReader = null;
            try
            {
                dataReader = sqlcomm.ExecuteReader();
                if (dataReader.Read())
                    result = true;
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlcomm.Connection, sqlTran);
            }
            return result;
        }

        public static void InsertExt(Guid GCustomerID, Guid CrmCustomerBudgectID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcomm = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // The delete and the insert go in one batch, so after a successful call the customer
            // has exactly one tblCustomerExt row written by this method, replacing any earlier
            // rows.
            sqlcomm.CommandText = " Delete From tblCustomerExt Where GCustomerID = @GCustomerID ;" +
                                @" Insert Into tblCustomerExt (GCustomerID, CrmCustomerBudjectID) Values (@GCustomerID, @CrmCustomerBudjectID) ";
            sqlcomm.Parameters.AddWithValue("@GCustomerID", GCustomerID);
            // The CrmCustomerBudgectID argument binds to @CrmCustomerBudjectID. Guid.Empty is
            // stored as the all-zero GUID, not NULL.
            sqlcomm.Parameters.AddWithValue("@CrmCustomerBudjectID", CrmCustomerBudgectID);
            try
            {
                sqlcomm.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlcomm.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Removes every Customer2Group row for the customer, leaving it in no group.
        /// </summary>
        public static void DeleteCustomerGroup(Guid GCustomerID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string DeleteStr = "DELETE FROM Customer2Group WHERE GCustomerID = @GCustomerID";
            SqlCommand sqlcomm = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlcomm.CommandText = DeleteStr;
            sqlcomm.Parameters.AddWithValue("@GCustomerID", GCustomerID);
            try
            {
                sqlcomm.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlcomm.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Adds a single customer-group pair with no check for an existing one. To replace a
        /// customer's groups, DeleteCustomerGroup has to run first, followed by one call here per
        /// group.
        /// </summary>
        public static void InsertCustomerGroup(Guid GCustomerID, Guid GCustomerGroupID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcomm = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlcomm.CommandText = "INSERT INTO Customer2Group (GCustomerID, GCustomerGroupID) VALUES (@GCustomerID, @GCustomerGroupID)";
            sqlcomm.Parameters.AddWithValue("@GCustomerID", GCustomerID);
            sqlcomm.Parameters.AddWithValue("@GCustomerGroupID", GCustomerGroupID);
            try
            {
                sqlcomm.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlcomm.Connection, sqlTran);
            }
        }
        #endregion SelectAll Method	
    }
}
