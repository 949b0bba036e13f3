/*
 * Moves customer phone records between SQL Server and CustomerPhoneModel objects through stored
 * procedures, plus one inline query that proposes the next customer number. Each public method
 * gets a command from DorsanexConnectionManager.ConfigureCommand using the optional connection,
 * transaction and database name. It sets the procedure name and parameters, runs it, and then
 * passes the command's connection and the caller's transaction to CloseConnection. Rows read back
 * all go through ConvertDataRowToObject. Insert and Update share one parameter mapping: null
 * strings become "" and empty Guids become DBNull. The Guid returned by Insert is the key that
 * Select, Update and Delete take.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;
using DORSANEX.CommonLibrary;
namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Holds no state, so every call is independent and the caller decides, through SqlCon and
    /// sqlTran, whether calls share a connection or transaction.
    /// </summary>
    public sealed class CustomerPhoneDAL
    {
        /// <summary>
        /// Builds a model from the reader's current row, so the caller must have called Read and
        /// got true first. Every column named here must exist in the result set, or the name lookup
        /// throws. Select and SelectAll therefore depend on both procedures returning this same
        /// column list.
        /// </summary>
        private static CustomerPhoneModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CustomerPhoneModel CustomerPhone = new CustomerPhoneModel();

            // Non-string columns are parsed only when not NULL, so a NULL leaves the model's own
            // default in place instead of making Parse fail on an empty string.
            if (iDataReader["CustomerPhoneID"] != DBNull.Value)
                CustomerPhone.CustomerPhoneID = int.Parse(iDataReader["CustomerPhoneID"].ToString());
            if (iDataReader["GCustomerPhoneID"] != DBNull.Value)
                CustomerPhone.GCustomerPhoneID = new Guid(iDataReader["GCustomerPhoneID"].ToString());
            // String columns skip the NULL check because DBNull.ToString returns an empty string.
            // A NULL text column therefore arrives as "", never null, and Insert or Update later
            // writes it back as "" rather than NULL.
            CustomerPhone.CustomerPhoneNo = iDataReader["CustomerPhoneNo"].ToString();
            CustomerPhone.PreName = iDataReader["PreName"].ToString();
            CustomerPhone.CustomerName = iDataReader["CustomerName"].ToString();
            CustomerPhone.Address = iDataReader["Address"].ToString();
            CustomerPhone.CityTelCode = iDataReader["CityTelCode"].ToString();
            CustomerPhone.MainPhone = iDataReader["MainPhone"].ToString();
            CustomerPhone.Mobile = iDataReader["Mobile"].ToString();
            CustomerPhone.FaxNo = iDataReader["FaxNo"].ToString();
            if (iDataReader["Status"] != DBNull.Value)
                CustomerPhone.Status = bool.Parse(iDataReader["Status"].ToString());
            CustomerPhone.EshterakNo = iDataReader["EshterakNo"].ToString();
            CustomerPhone.PersonName = iDataReader["PersonName"].ToString();
            CustomerPhone.EconomNo = iDataReader["EconomNo"].ToString();
            CustomerPhone.RegistNo = iDataReader["RegistNo"].ToString();
            CustomerPhone.PostCode = iDataReader["PostCode"].ToString();
            CustomerPhone.Email = iDataReader["Email"].ToString();
            CustomerPhone.WebSite = iDataReader["WebSite"].ToString();
            CustomerPhone.CustDesc = iDataReader["CustDesc"].ToString();
            // Credit goes through ToString and decimal.Parse, so both steps use the current
            // culture's number format.
            if (iDataReader["Credit"] != DBNull.Value)
                CustomerPhone.Credit = decimal.Parse(iDataReader["Credit"].ToString());
            if (iDataReader["CreditChkd"] != DBNull.Value)
                CustomerPhone.CreditChkd = decimal.Parse(iDataReader["CreditChkd"].ToString());
            CustomerPhone.Semat = iDataReader["Semat"].ToString();
            if (iDataReader["CustTypeCode"] != DBNull.Value)
                CustomerPhone.CustTypeCode = byte.Parse(iDataReader["CustTypeCode"].ToString());
            CustomerPhone.CreatedDate = iDataReader["CreatedDate"].ToString();
            CustomerPhone.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();
            if (iDataReader["GProvinceID"] != DBNull.Value)
                CustomerPhone.GProvinceID = new Guid(iDataReader["GProvinceID"].ToString());
            // ProvinceName, CityName, EshterakTypeCode, EshterakTypeName, RouteName and
            // AreaGeoghrafiName are only read here. Insert and Update send just the matching Guid
            // keys, never these names.
            CustomerPhone.ProvinceName = iDataReader["ProvinceName"].ToString();
            if (iDataReader["GCityID"] != DBNull.Value)
                CustomerPhone.GCityID = new Guid(iDataReader["GCityID"].ToString());
            CustomerPhone.CityName = iDataReader["CityName"].ToString();
            if (iDataReader["GCompanyID"] != DBNull.Value)
                CustomerPhone.GCompanyID = new Guid(iDataReader["GCompanyID"].ToString());
            CustomerPhone.NationalID = iDataReader["NationalID"].ToString();
            if (iDataReader["GEshterakTypeID"] != DBNull.Value)
                CustomerPhone.GEshterakTypeID = new Guid(iDataReader["GEshterakTypeID"].ToString());
            CustomerPhone.EshterakTypeCode = iDataReader["EshterakTypeCode"].ToString();
            CustomerPhone.EshterakTypeName = iDataReader["EshterakTypeName"].ToString();
            if (iDataReader["GRouteID"] != DBNull.Value)
                CustomerPhone.GRouteID = new Guid(iDataReader["GRouteID"].ToString());
            CustomerPhone.RouteName = iDataReader["RouteName"].ToString();
            if (iDataReader["GAreaGeoghrafiID"] != DBNull.Value)
                CustomerPhone.GAreaGeoghrafiID = new Guid(iDataReader["GAreaGeoghrafiID"].ToString());
            // The column is named AreaGeographyName while the property is AreaGeoghrafiName.
            // Renaming either side needs this mapping changed to match.
            CustomerPhone.AreaGeoghrafiName = iDataReader["AreaGeographyName"].ToString();
            CustomerPhone.BirthDate = iDataReader["BirthDate"].ToString();
            if (iDataReader["RegisterDate"] != DBNull.Value)
                CustomerPhone.RegisterDate = DateTime.Parse(iDataReader["RegisterDate"].ToString());
            // Runs whether or not RegisterDate was read. When the column is NULL, the Shamsi text
            // is derived from whatever RegisterDate value the model already holds. RegisterDate
            // itself is never sent by Insert or Update.
            CustomerPhone.ShamsiRegisterDate = AHelper.ToShamsi(CustomerPhone.RegisterDate);
            if (iDataReader["VisitPriod"] != DBNull.Value)
                CustomerPhone.VisitPriod = int.Parse(iDataReader["VisitPriod"].ToString());

            return CustomerPhone;
        }

        /// <summary>
        /// Stores a new record and returns its Guid key, which comes from the first column of the
        /// first row the procedure yields. No GCustomerPhoneID or RegisterDate parameter is sent,
        /// so neither can be set by the caller here. When SqlCon and sqlTran are given, the insert
        /// runs inside the caller's transaction.
        /// </summary>
        public static Guid Insert(CustomerPhoneModel CustomerPhone, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CustomerPhoneInsert";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            // Each string field follows the same rule: null is sent as "" so the parameter always
            // has a value. A field the caller never set is stored as an empty string.
            if (CustomerPhone.CustomerPhoneNo == null)
                sqlCmd.Parameters.AddWithValue("@CustomerPhoneNo", ""); else
                sqlCmd.Parameters.AddWithValue("@CustomerPhoneNo", CustomerPhone.CustomerPhoneNo);
            if (CustomerPhone.PreName == null)
                sqlCmd.Parameters.AddWithValue("@PreName", ""); else
                sqlCmd.Parameters.AddWithValue("@PreName", CustomerPhone.PreName);
            if (CustomerPhone.CustomerName == null)
                sqlCmd.Parameters.AddWithValue("@CustomerName", ""); else
                sqlCmd.Parameters.AddWithValue("@CustomerName", CustomerPhone.CustomerName);
            if (CustomerPhone.Address == null)
                sqlCmd.Parameters.AddWithValue("@Address", ""); else
                sqlCmd.Parameters.AddWithValue("@Address", CustomerPhone.Address);
            if (CustomerPhone.CityTelCode == null)
                sqlCmd.Parameters.AddWithValue("@CityTelCode", ""); else
                sqlCmd.Parameters.AddWithValue("@CityTelCode", CustomerPhone.CityTelCode);
            if (CustomerPhone.MainPhone == null)
                sqlCmd.Parameters.AddWithValue("@MainPhone", ""); else
                sqlCmd.Parameters.AddWithValue("@MainPhone", CustomerPhone.MainPhone);
            if (CustomerPhone.Mobile == null)
                sqlCmd.Parameters.AddWithValue("@Mobile", ""); else
                sqlCmd.Parameters.AddWithValue("@Mobile", CustomerPhone.Mobile);
            if (CustomerPhone.FaxNo == null)
                sqlCmd.Parameters.AddWithValue("@FaxNo", ""); else
                sqlCmd.Parameters.AddWithValue("@FaxNo", CustomerPhone.FaxNo);
            // Status, Credit, CreditChkd, CustTypeCode and VisitPriod are value types and are sent
            // as they stand, with no NULL mapping. A default such as false or 0 is stored as that
            // value.
            sqlCmd.Parameters.AddWithValue("@Status", CustomerPhone.Status);

            if (CustomerPhone.EshterakNo == null)
                sqlCmd.Parameters.AddWithValue("@EshterakNo", ""); else
                sqlCmd.Parameters.AddWithValue("@EshterakNo", CustomerPhone.EshterakNo);
            if (CustomerPhone.PersonName == null)
                sqlCmd.Parameters.AddWithValue("@PersonName", ""); else
                sqlCmd.Parameters.AddWithValue("@PersonName", CustomerPhone.PersonName);
            if (CustomerPhone.EconomNo == null)
                sqlCmd.Parameters.AddWithValue("@EconomNo", ""); else
                sqlCmd.Parameters.AddWithValue("@EconomNo", CustomerPhone.EconomNo);
            if (CustomerPhone.RegistNo == null)
                sqlCmd.Parameters.AddWithValue("@RegistNo", ""); else
                sqlCmd.Parameters.AddWithValue("@RegistNo", CustomerPhone.RegistNo);
            if (CustomerPhone.PostCode == null)
                sqlCmd.Parameters.AddWithValue("@PostCode", ""); else
                sqlCmd.Parameters.AddWithValue("@PostCode", CustomerPhone.PostCode);
            if (CustomerPhone.Email == null)
                sqlCmd.Parameters.AddWithValue("@Email", ""); else
                sqlCmd.Parameters.AddWithValue("@Email", CustomerPhone.Email);
            if (CustomerPhone.WebSite == null)
                sqlCmd.Parameters.AddWithValue("@WebSite", ""); else
                sqlCmd.Parameters.AddWithValue("@WebSite", CustomerPhone.WebSite);
            if (CustomerPhone.CustDesc == null)
                sqlCmd.Parameters.AddWithValue("@CustDesc", ""); else
                sqlCmd.Parameters.AddWithValue("@CustDesc", CustomerPhone.CustDesc);
            sqlCmd.Parameters.AddWithValue("@Credit", CustomerPhone.Credit);
            sqlCmd.Parameters.AddWithValue("@CreditChkd", CustomerPhone.CreditChkd);
            if (CustomerPhone.Semat == null)
                sqlCmd.Parameters.AddWithValue("@Semat", ""); else
                sqlCmd.Parameters.AddWithValue("@Semat", CustomerPhone.Semat);
            sqlCmd.Parameters.AddWithValue("@CustTypeCode", CustomerPhone.CustTypeCode);
            // CreatedDate, LastUpdatedDate and BirthDate are strings in the model, so they go to
            // the procedure as text. Any conversion to a date type is left to the database side.
            if (CustomerPhone.CreatedDate == null)
                sqlCmd.Parameters.AddWithValue("@CreatedDate", ""); else
                sqlCmd.Parameters.AddWithValue("@CreatedDate", CustomerPhone.CreatedDate);
            if (CustomerPhone.LastUpdatedDate == null)
                sqlCmd.Parameters.AddWithValue("@LastUpdatedDate", ""); else
                sqlCmd.Parameters.AddWithValue("@LastUpdatedDate", CustomerPhone.LastUpdatedDate);
            // Guid.Empty marks "no link": each foreign Guid that is still empty is sent as DBNull,
            // so the column is stored as NULL rather than an all-zero Guid.
            if (CustomerPhone.GProvinceID == Guid.Empty)
                sqlCmd.Parameters.AddWithValue("@GProvinceID", DBNull.Value); else
                sqlCmd.Parameters.AddWithValue("@GProvinceID", CustomerPhone.GProvinceID);
            if (CustomerPhone.GCityID == Guid.Empty)
                sqlCmd.Parameters.AddWithValue("@GCityID", DBNull.Value); else
                sqlCmd.Parameters.AddWithValue("@GCityID", CustomerPhone.GCityID);
            if (CustomerPhone.GCompanyID == Guid.Empty)
                sqlCmd.Parameters.AddWithValue("@GCompanyID", DBNull.Value); else
                sqlCmd.Parameters.AddWithValue("@GCompanyID", CustomerPhone.GCompanyID);
            if (CustomerPhone.NationalID == null)
                sqlCmd.Parameters.AddWithValue("@NationalID", ""); else
                sqlCmd.Parameters.AddWithValue("@NationalID", CustomerPhone.NationalID);
            if (CustomerPhone.GEshterakTypeID == Guid.Empty)
                sqlCmd.Parameters.AddWithValue("@GEshterakTypeID", DBNull.Value); else
                sqlCmd.Parameters.AddWithValue("@GEshterakTypeID", CustomerPhone.GEshterakTypeID);
            if (CustomerPhone.GRouteID == Guid.Empty)
                sqlCmd.Parameters.AddWithValue("@GRouteID", DBNull.Value); else
                sqlCmd.Parameters.AddWithValue("@GRouteID", CustomerPhone.GRouteID);
            if (CustomerPhone.GAreaGeoghrafiID == Guid.Empty)
                sqlCmd.Parameters.AddWithValue("@GAreaGeoghrafiID", DBNull.Value); else
                sqlCmd.Parameters.AddWithValue("@GAreaGeoghrafiID", CustomerPhone.GAreaGeoghrafiID);
            if (CustomerPhone.BirthDate == null)
                sqlCmd.Parameters.AddWithValue("@BirthDate", ""); else
                sqlCmd.Parameters.AddWithValue("@BirthDate", CustomerPhone.BirthDate);
            // The parameter names and their set must match the procedure's signature. Adding a
            // field means adding it here, in Update, and in ConvertDataRowToObject if it is read
            // back.
            sqlCmd.Parameters.AddWithValue("@VisitPriod", CustomerPhone.VisitPriod);

            // If the procedure returns no row, or NULL, Convert.ToString gives "" and the Guid
            // constructor throws FormatException. In that case the close call below still runs.
            Guid newGCustomerPhoneID;
            try
            {
                newGCustomerPhoneID = new Guid(Convert.ToString(sqlCmd.ExecuteScalar()));
            }
            finally
            {
                // Sits in finally so the connection is handed back even when the procedure or the
                // Guid conversion throws. The transaction is passed along with it.
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return newGCustomerPhoneID;
        }
        /// <summary>
        /// Fetches one record by its Guid key. It returns null when the procedure yields no row, so
        /// callers must check for null.
        /// </summary>
        public static CustomerPhoneModel Select(Guid GCustomerPhoneID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CustomerPhoneSelect";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GCustomerPhoneID", GCustomerPhoneID);
            IDataReader iDataReader = null;
            CustomerPhoneModel CustomerPhone = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                // Only the first row is converted. If the procedure returns more than one row, the
                // rest are ignored.
                if (iDataReader.Read())
                {
                    CustomerPhone = CustomerPhoneDAL.ConvertDataRowToObject(iDataReader);
                }
            }
            finally
            {
                // The reader may still be null if ExecuteReader threw, hence the check. It is
                // closed before the connection is handed back.
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return CustomerPhone;
        }
        /// <summary>
        /// Returns every row of usp_CustomerPhoneSelectAll as models, in the order the procedure
        /// yields them.
        /// </summary>
        public static System.Collections.Generic.List<CustomerPhoneModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CustomerPhoneSelectAll";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            IDataReader iDataReader = null;
            // Created before the query runs, so an empty result gives an empty list, never null.
            System.Collections.Generic.List<CustomerPhoneModel> listCustomerPhones = new System.Collections.Generic.List<CustomerPhoneModel>();
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                while (iDataReader.Read())
                {
                    listCustomerPhones.Add(CustomerPhoneDAL.ConvertDataRowToObject(iDataReader));

                }
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return listCustomerPhones;
        }
        /// <summary>
        /// Runs the same procedure as SelectAll but returns the raw rows as a DataSet, without
        /// going through ConvertDataRowToObject.
        /// </summary>
        public static DataSet SelectAllByDataSet(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CustomerPhoneSelectAll";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            DataSet dsCustomerPhones = DorsanexConnectionManager.ExecuteDataset(sqlCmd);
            // Not in a finally block, so CloseConnection is reached only when ExecuteDataset
            // returns normally. An exception from it propagates before this line.
            DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            return dsCustomerPhones;
        }
        /// <summary>
        /// Rewrites the record named by GCustomerPhoneID with all the writable fields of the model.
        /// The fields use the same null-to-"" and empty-Guid-to-DBNull mapping as Insert, so unset
        /// model fields overwrite stored values.
        /// </summary>
        public static void Update(CustomerPhoneModel CustomerPhone, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CustomerPhoneUpdate";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            // An empty key is sent as DBNull, so a model never filled by Select or Insert carries
            // a NULL key to the procedure.
            if (CustomerPhone.GCustomerPhoneID == Guid.Empty)
                sqlCmd.Parameters.AddWithValue("@GCustomerPhoneID", DBNull.Value); else
                sqlCmd.Parameters.AddWithValue("@GCustomerPhoneID", CustomerPhone.GCustomerPhoneID);
            if (CustomerPhone.CustomerPhoneNo == null)
                sqlCmd.Parameters.AddWithValue("@CustomerPhoneNo", ""); else
                sqlCmd.Parameters.AddWithValue("@CustomerPhoneNo", CustomerPhone.CustomerPhoneNo);
            if (CustomerPhone.PreName == null)
                sqlCmd.Parameters.AddWithValue("@PreName", ""); else
                sqlCmd.Parameters.AddWithValue("@PreName", CustomerPhone.PreName);
            if (CustomerPhone.CustomerName == null)
                sqlCmd.Parameters.AddWithValue("@CustomerName", ""); else
                sqlCmd.Parameters.AddWithValue("@CustomerName", CustomerPhone.CustomerName);
            if (CustomerPhone.Address == null)
                sqlCmd.Parameters.AddWithValue("@Address", ""); else
                sqlCmd.Parameters.AddWithValue("@Address", CustomerPhone.Address);
            if (CustomerPhone.CityTelCode == null)
                sqlCmd.Parameters.AddWithValue("@CityTelCode", ""); else
                sqlCmd.Parameters.AddWithValue("@CityTelCode", CustomerPhone.CityTelCode);
            if (CustomerPhone.MainPhone == null)
                sqlCmd.Parameters.AddWithValue("@MainPhone", ""); else
                sqlCmd.Parameters.AddWithValue("@MainPhone", CustomerPhone.MainPhone);
            if (CustomerPhone.Mobile == null)
                sqlCmd.Parameters.AddWithValue("@Mobile", ""); else
                sqlCmd.Parameters.AddWithValue("@Mobile", CustomerPhone.Mobile);
            if (CustomerPhone.FaxNo == null)
                sqlCmd.Parameters.AddWithValue("@FaxNo", ""); else
                sqlCmd.Parameters.AddWithValue("@FaxNo", CustomerPhone.FaxNo);
            // As in Insert, value-type fields are sent without NULL mapping.
            sqlCmd.Parameters.AddWithValue("@Status", CustomerPhone.Status);

            if (CustomerPhone.EshterakNo == null)
                sqlCmd.Parameters.AddWithValue("@EshterakNo", ""); else
                sqlCmd.Parameters.AddWithValue("@EshterakNo", CustomerPhone.EshterakNo);
            if (CustomerPhone.PersonName == null)
                sqlCmd.Parameters.AddWithValue("@PersonName", ""); else
                sqlCmd.Parameters.AddWithValue("@PersonName", CustomerPhone.PersonName);
            if (CustomerPhone.EconomNo == null)
                sqlCmd.Parameters.AddWithValue("@EconomNo", ""); else
                sqlCmd.Parameters.AddWithValue("@EconomNo", CustomerPhone.EconomNo);
            if (CustomerPhone.RegistNo == null)
                sqlCmd.Parameters.AddWithValue("@RegistNo", ""); else
                sqlCmd.Parameters.AddWithValue("@RegistNo", CustomerPhone.RegistNo);
            if (CustomerPhone.PostCode == null)
                sqlCmd.Parameters.AddWithValue("@PostCode", ""); else
                sqlCmd.Parameters.AddWithValue("@PostCode", CustomerPhone.PostCode);
            if (CustomerPhone.Email == null)
                sqlCmd.Parameters.AddWithValue("@Email", ""); else
                sqlCmd.Parameters.AddWithValue("@Email", CustomerPhone.Email);
            if (CustomerPhone.WebSite == null)
                sqlCmd.Parameters.AddWithValue("@WebSite", ""); else
                sqlCmd.Parameters.AddWithValue("@WebSite", CustomerPhone.WebSite);
            if (CustomerPhone.CustDesc == null)
                sqlCmd.Parameters.AddWithValue("@CustDesc", ""); else
                sqlCmd.Parameters.AddWithValue("@CustDesc", CustomerPhone.CustDesc);
            sqlCmd.Parameters.AddWithValue("@Credit", CustomerPhone.Credit);
            sqlCmd.Parameters.AddWithValue("@CreditChkd", CustomerPhone.CreditChkd);
            if (CustomerPhone.Semat == null)
                sqlCmd.Parameters.AddWithValue("@Semat", ""); else
                sqlCmd.Parameters.AddWithValue("@Semat", CustomerPhone.Semat);
            sqlCmd.Parameters.AddWithValue("@CustTypeCode", CustomerPhone.CustTypeCode);
            if (CustomerPhone.CreatedDate == null)
                sqlCmd.Parameters.AddWithValue("@CreatedDate", ""); else
                sqlCmd.Parameters.AddWithValue("@CreatedDate", CustomerPhone.CreatedDate);
            if (CustomerPhone.LastUpdatedDate == null)
                sqlCmd.Parameters.AddWithValue("@LastUpdatedDate", ""); else
                sqlCmd.Parameters.AddWithValue("@LastUpdatedDate", CustomerPhone.LastUpdatedDate);
            if (CustomerPhone.GProvinceID == Guid.Empty)
                sqlCmd.Parameters.AddWithValue("@GProvinceID", DBNull.Value); else
                sqlCmd.Parameters.AddWithValue("@GProvinceID", CustomerPhone.GProvinceID);
            if (CustomerPhone.GCityID == Guid.Empty)
                sqlCmd.Parameters.AddWithValue("@GCityID", DBNull.Value); else
                sqlCmd.Parameters.AddWithValue("@GCityID", CustomerPhone.GCityID);
            if (CustomerPhone.GCompanyID == Guid.Empty)
                sqlCmd.Parameters.AddWithValue("@GCompanyID", DBNull.Value); else
                sqlCmd.Parameters.AddWithValue("@GCompanyID", CustomerPhone.GCompanyID);
            if (CustomerPhone.NationalID == null)
                sqlCmd.Parameters.AddWithValue("@NationalID", ""); else
                sqlCmd.Parameters.AddWithValue("@NationalID", CustomerPhone.NationalID);
            if (CustomerPhone.GEshterakTypeID == Guid.Empty)
                sqlCmd.Parameters.AddWithValue("@GEshterakTypeID", DBNull.Value); else
                sqlCmd.Parameters.AddWithValue("@GEshterakTypeID", CustomerPhone.GEshterakTypeID);
            if (CustomerPhone.GRouteID == Guid.Empty)
                sqlCmd.Parameters.AddWithValue("@GRouteID", DBNull.Value); else
                sqlCmd.Parameters.AddWithValue("@GRouteID", CustomerPhone.GRouteID);
            if (CustomerPhone.GAreaGeoghrafiID == Guid.Empty)
                sqlCmd.Parameters.AddWithValue("@GAreaGeoghrafiID", DBNull.Value); else
                sqlCmd.Parameters.AddWithValue("@GAreaGeoghrafiID", CustomerPhone.GAreaGeoghrafiID);
            if (CustomerPhone.BirthDate == null)
                sqlCmd.Parameters.AddWithValue("@BirthDate", ""); else
                sqlCmd.Parameters.AddWithValue("@BirthDate", CustomerPhone.BirthDate);
            // After this the parameter set matches Insert's plus @GCustomerPhoneID. Keep the two
            // lists in step when fields change.
            sqlCmd.Parameters.AddWithValue("@VisitPriod", CustomerPhone.VisitPriod);
                   
            try
            {
                // The number of rows affected is discarded, so updating a key that matches no row
                // returns normally.
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Removes the record with the given key. The Guid is sent as it is, even Guid.Empty, and
        /// no count of deleted rows is returned.
        /// </summary>
        public static void Delete(Guid GCustomerPhoneID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CustomerPhoneDelete";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            // Unlike Update, there is no empty-Guid check here, so Guid.Empty reaches the
            // procedure as an actual value, not NULL.
            sqlCmd.Parameters.AddWithValue("@GCustomerPhoneID", GCustomerPhoneID);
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
        /// Proposes the next CustomerPhoneNo as a six-digit, zero-padded string. It only reads the
        /// table, so the number is not reserved. Two callers running before either inserts can both
        /// receive the same value.
        /// </summary>
        public static string SelectNextNumber(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // Inline SQL text rather than a procedure. CAST to INT means every stored
            // CustomerPhoneNo must convert to an integer, or SQL Server raises a conversion error.
            // The aggregate always yields exactly one row, and ISNULL turns the empty-table NULL
            // into 0, so the first number is 1.
            sqlCmd.CommandText = "SELECT ISNULL(MAX(CAST(CustomerPhoneNo AS INT)), 0) + 1 FROM CustomerPhone";
            string nextNumber;
            try
            {
                // PadLeft only adds zeros up to six characters and never trims. For example, MAX
                // 41 gives 42, which becomes "000042", while 1234567 stays "1234567".
                nextNumber = sqlCmd.ExecuteScalar().ToString().PadLeft(6, '0');
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            // Returned as text because CustomerPhoneNo is a string field in the model and Insert
            // sends it as such.
            return nextNumber;
        }
    }
}
