/*
 * Moves CRM activity records between SQL Server and CRMActivityModel objects, and adds report,
 * referral and sale-factor queries built on the same tables and views. Every public method follows
 * one pattern. It gets a SqlCommand from the connection manager using the optional connection,
 * transaction and database name, then fills in a stored procedure name or inline SQL with
 * parameters. It executes the command and passes the command's connection and the transaction to
 * CloseConnection inside finally, so that step runs even when execution throws. Result rows become
 * models one at a time through the two private converters. Many filters turn Guid.Empty, an empty
 * string or zero into NULL or '' so the SQL treats them as "no filter".
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using DORSANEX.CRMModel;
using DORSANEX.CommonLibrary;

namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// The class holds no fields and every member is static. Calls share nothing except what the
    /// caller passes in, such as the same connection and transaction handed to several methods in
    /// turn.
    /// </summary>
    public sealed class CRMActivityDAL
    {
        #region Utility method

        /// <summary>
        /// Convert data to CRMActivityModel object.
        /// </summary>
        private static CRMActivityModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            // Builds one model from the reader's current row, so the caller must already have
            // called Read() and got true. Every column named below must exist in the result set,
            // because the name indexer throws IndexOutOfRangeException for an unknown column. So
            // each procedure or view handed to this method must return this whole column list.
            // Text columns go through ToString, which turns DBNull into "". Typed columns are
            // tested for DBNull first and, when NULL, the property is left as the new model holds
            // it.
            var CRMActivityModel = new CRMActivityModel();
            // A uniqueidentifier value's ToString gives the hyphenated text that new Guid(string)
            // accepts. Text that is not a GUID would throw FormatException here.
            if (iDataReader["GCustomerID"] != DBNull.Value)
                CRMActivityModel.GCustomerID = new Guid(iDataReader["GCustomerID"].ToString());
            // Property and column names differ in several places: CustomerName comes from
            // CustName, CustomerNo from CustNo, ProductGroupName from KalaGroupName and
            // CRMActivityTime from ActivityTime. Renaming either side means changing both.
            CRMActivityModel.CustomerName = iDataReader["CustName"].ToString();
            CRMActivityModel.CompanyName = iDataReader["CompanyName"].ToString();
            CRMActivityModel.CustomerNo = iDataReader["CustNo"].ToString();
            CRMActivityModel.Address = iDataReader["Address"].ToString();
            CRMActivityModel.WebSite = iDataReader["WebSite"].ToString();
            CRMActivityModel.Mobile = iDataReader["Mobile"].ToString();
            CRMActivityModel.TempNo = iDataReader["TempNo"].ToString();
            // Date and time values such as TempDate, DueDate and DueTime are kept as the column's
            // ToString text. No date parsing happens in this method, so their format is whatever
            // the column type and current culture produce.
            CRMActivityModel.TempDate = iDataReader["TempDate"].ToString();
            CRMActivityModel.EshterakNo = iDataReader["EshterakNo"].ToString();
            CRMActivityModel.Phone = iDataReader["Phone"].ToString();
            CRMActivityModel.ProductName = iDataReader["ProductName"].ToString();
            CRMActivityModel.ProductGroupName = iDataReader["KalaGroupName"].ToString();
            CRMActivityModel.ProductNo = iDataReader["ProductNo"].ToString();
            CRMActivityModel.CRMActivityKindName = iDataReader["CRMActivityKindName"].ToString();
            CRMActivityModel.CRMActivityTitle = iDataReader["CRMActivityTitle"].ToString();
            CRMActivityModel.CRMActivityDesc = iDataReader["CRMActivityDesc"].ToString();
            CRMActivityModel.DueDate = iDataReader["DueDate"].ToString();
            CRMActivityModel.DueTime = iDataReader["DueTime"].ToString();
            CRMActivityModel.CRMActivityStatusName = iDataReader["CRMActivityStatusName"].ToString();
            CRMActivityModel.TypeSaleName = iDataReader["TypeSaleName"].ToString();
            CRMActivityModel.CRMActivityTime = iDataReader["ActivityTime"].ToString();
            CRMActivityModel.FileName = iDataReader["FileName"].ToString();
            CRMActivityModel.DestinationAddress = iDataReader["DestinationAddress"].ToString();
            if (iDataReader["GCampainID"] != DBNull.Value)
                CRMActivityModel.GCampainID = new Guid(iDataReader["GCampainID"].ToString());
            if (iDataReader["GResponseTypeID"] != DBNull.Value)
                CRMActivityModel.GResponseTypeID = new Guid(iDataReader["GResponseTypeID"].ToString());
            if (iDataReader["IsCampainResponseType"] != DBNull.Value)
                CRMActivityModel.IsCampainResponseType = bool.Parse(iDataReader["IsCampainResponseType"].ToString());
            if (iDataReader["CommunicationReason"] != DBNull.Value)
                CRMActivityModel.CommunicationReason = int.Parse(iDataReader["CommunicationReason"].ToString());
            CRMActivityModel.CommunicationReasonName = iDataReader["CommunicationReasonName"].ToString();
            if (iDataReader["CommunicationType"] != DBNull.Value)
                CRMActivityModel.CommunicationType = int.Parse(iDataReader["CommunicationType"].ToString());
            CRMActivityModel.ResponseTypeName = iDataReader["ResponseTypeName"].ToString();
            CRMActivityModel.CampainName = iDataReader["CampainName"].ToString();
            if (iDataReader["GEmployeeID"] != DBNull.Value)
                CRMActivityModel.GEmployeeID = new Guid(iDataReader["GEmployeeID"].ToString());
            if (iDataReader["CRMActivityStatusCode"] != DBNull.Value)
                CRMActivityModel.CRMActivityStatusCode = byte.Parse(iDataReader["CRMActivityStatusCode"].ToString());
            if (iDataReader["GCustomerProductID"] != DBNull.Value)
                CRMActivityModel.GCustomerProductID = new Guid(iDataReader["GCustomerProductID"].ToString());
            if (iDataReader["GCRMActivityID"] != DBNull.Value)
                CRMActivityModel.GCRMActivityID = new Guid(iDataReader["GCRMActivityID"].ToString());
            if (iDataReader["CRMActivityKindID"] != DBNull.Value)
                CRMActivityModel.CRMActivityKindID = int.Parse(iDataReader["CRMActivityKindID"].ToString());
            // uId and uName stay strings. uId is the same text that Report, ReportCount and
            // ExistActivity compare against @uId.
            CRMActivityModel.uId = iDataReader["uId"].ToString();
            CRMActivityModel.uName = iDataReader["uName"].ToString();
            CRMActivityModel.CityNameFarsi = iDataReader["CityNameFarsi"].ToString();
            CRMActivityModel.ProvinceName = iDataReader["ProvinceName"].ToString();
            CRMActivityModel.FaxNo = iDataReader["FaxNo"].ToString();
            CRMActivityModel.EconomNo = iDataReader["EconomNo"].ToString();
            CRMActivityModel.PostCode = iDataReader["PostCode"].ToString();
            CRMActivityModel.RegistNo = iDataReader["RegistNo"].ToString();
            CRMActivityModel.Email = iDataReader["Email"].ToString();
            CRMActivityModel.Semat = iDataReader["Semat"].ToString();
            if (iDataReader["NobatCount"] != DBNull.Value)
                CRMActivityModel.NobatCount = int.Parse(iDataReader["NobatCount"].ToString());
            if (iDataReader["ActivityPriority"] != DBNull.Value)
                CRMActivityModel.ActivityPriority = byte.Parse(iDataReader["ActivityPriority"].ToString());
            if (iDataReader["GCRMActivityResultID"] != DBNull.Value)
                CRMActivityModel.GCRMActivityResultID = new Guid(iDataReader["GCRMActivityResultID"].ToString());
            CRMActivityModel.CRMActivityResultDesc = iDataReader["CRMActivityResultDesc"].ToString();
            CRMActivityModel.CRMActivityResultDate = iDataReader["CRMActivityResultDate"].ToString();
            CRMActivityModel.CRMActivityResultTime = iDataReader["CRMActivityResultTime"].ToString();
            CRMActivityModel.CRMActivityResultTitle = iDataReader["CRMActivityResultTitle"].ToString();
            if (iDataReader["GEshterakTypeId"] != DBNull.Value)
                CRMActivityModel.GEshterakTypeId = new Guid(iDataReader["GEshterakTypeId"].ToString());
            CRMActivityModel.KalaNo = iDataReader["KalaNo"].ToString();
            CRMActivityModel.KalaName = iDataReader["KalaName"].ToString();
            CRMActivityModel.OperKindName = iDataReader["OperKindName"].ToString();
            CRMActivityModel.uIdSender = iDataReader["uIdSender"].ToString();
            CRMActivityModel.uSenderName = iDataReader["uSenderName"].ToString();
            if (iDataReader["GCrmParentId"] != DBNull.Value)
                CRMActivityModel.GCrmParentId = new Guid(iDataReader["GCrmParentId"].ToString());
            CRMActivityModel.ParentTempNo = iDataReader["ParentTempNo"].ToString();
            CRMActivityModel.ParentDueDate = iDataReader["ParentDueDate"].ToString();
            if (iDataReader["GirandeId"] != DBNull.Value)
                CRMActivityModel.GirandeId = new Guid(iDataReader["GirandeId"].ToString());
            CRMActivityModel.GirandeName = iDataReader["GirandeName"].ToString();
            if (iDataReader["GOperId"] != DBNull.Value)
                CRMActivityModel.GOperId = new Guid(iDataReader["GOperId"].ToString());
            if (iDataReader["OperKind"] != DBNull.Value)
                CRMActivityModel.OperKind = byte.Parse(iDataReader["OperKind"].ToString());
            if (iDataReader["SenderId"] != DBNull.Value)
                CRMActivityModel.SenderId = new Guid(iDataReader["SenderId"].ToString());
            CRMActivityModel.SenderName = iDataReader["SenderName"].ToString();
            CRMActivityModel.MohlatDate = iDataReader["MohlatDate"].ToString();
            CRMActivityModel.MohlatTime = iDataReader["MohlatTime"].ToString();
            if (iDataReader["OperKind"] != DBNull.Value)
                CRMActivityModel.OperKind = byte.Parse(iDataReader["OperKind"].ToString());
            if (iDataReader["GOperId"] != DBNull.Value)
                CRMActivityModel.GOperId = new Guid(iDataReader["GOperId"].ToString());
            // BMName is filled through new Guid, so the column must hold GUID text or NULL. Any
            // other text throws FormatException.
            if (iDataReader["BMName"] != DBNull.Value)
                CRMActivityModel.BMName = new Guid(iDataReader["BMName"].ToString());
            if (iDataReader["GFormId"] != DBNull.Value)
                CRMActivityModel.GFormId = new Guid(iDataReader["GFormId"].ToString());
            if (iDataReader["GActivityID"] != DBNull.Value)
                CRMActivityModel.GActivityID = new Guid(iDataReader["GActivityID"].ToString());
            if (iDataReader["WfInstanceId"] != DBNull.Value)
                CRMActivityModel.WfInstanceId = new Guid(iDataReader["WfInstanceId"].ToString());
            // The last typed field is read the same way as the others. The finished model is
            // returned to the calling loop, which reads the next row only after this one is
            // complete.
            if (iDataReader["Runevesht"] != DBNull.Value)
                CRMActivityModel.Runevesht = bool.Parse(iDataReader["Runevesht"].ToString());
            return CRMActivityModel;
        }
        #endregion

        #region Standard methods
        /// <summary>
        /// Inserts a record into the CRMActivity table.
        /// </summary>
        /// <param name="CRMActivity"></param> CRMActivityModel object.
        public static Guid Insert(CRMActivityModel CRMActivity, SqlConnection SqlCon = null, 
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Inserts through usp_CRMActivityInsert and returns the new activity's key. The
            // procedure must return that key as the first column of its first row. Unlike Update,
            // this sends GOperId, OperKind, GSaleFactorID, GKalaID and GEshterakTypeId, and it
            // does not send GCRMActivityID. The key therefore comes back from the database rather
            // than from the model.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName); 
            cmd.CommandText = "usp_CRMActivityInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCustomerID", CRMActivity.GCustomerID);
            cmd.Parameters.AddWithValue("@GCustomerProductID", CRMActivity.GCustomerProductID);
            cmd.Parameters.AddWithValue("@CRMActivityKindID", CRMActivity.CRMActivityKindID);
            cmd.Parameters.AddWithValue("@CRMActivityTitle", CRMActivity.CRMActivityTitle);
            cmd.Parameters.AddWithValue("@CRMActivityDesc", CRMActivity.CRMActivityDesc);
            cmd.Parameters.AddWithValue("@DueDate", CRMActivity.DueDate);
            cmd.Parameters.AddWithValue("@DueTime", CRMActivity.DueTime);
            cmd.Parameters.AddWithValue("@GEmployeeID", CRMActivity.GEmployeeID);
            cmd.Parameters.AddWithValue("@CRMActivityStatusCode", CRMActivity.CRMActivityStatusCode);
            // The model's CRMActivityTime goes to @ActivityTime, matching the ActivityTime column
            // that ConvertDataRowToObject reads back.
            cmd.Parameters.AddWithValue("@ActivityTime", CRMActivity.CRMActivityTime);
            cmd.Parameters.AddWithValue("@ActivityCost", CRMActivity.ActivityCost);
            cmd.Parameters.AddWithValue("@ActivityPriority", CRMActivity.ActivityPriority);
            cmd.Parameters.AddWithValue("@ActivityPlace", CRMActivity.ActivityPlace);
            cmd.Parameters.AddWithValue("@TempNo", CRMActivity.TempNo);
            cmd.Parameters.AddWithValue("@TempDate", CRMActivity.TempDate);
            cmd.Parameters.AddWithValue("@uId", CRMActivity.uId);
            cmd.Parameters.AddWithValue("@IsCampainResponseType", CRMActivity.IsCampainResponseType);
            cmd.Parameters.AddWithValue("@GCampainID", CRMActivity.GCampainID);
            cmd.Parameters.AddWithValue("@GResponseTypeID", CRMActivity.GResponseTypeID);
            cmd.Parameters.AddWithValue("@NobatCount", CRMActivity.NobatCount);
            cmd.Parameters.AddWithValue("@GOperId", CRMActivity.GOperId);
            cmd.Parameters.AddWithValue("@OperKind", CRMActivity.OperKind);
            cmd.Parameters.AddWithValue("@GCRMActivityResultID", CRMActivity.GCRMActivityResultID);
            cmd.Parameters.AddWithValue("@CRMActivityResultDesc", CRMActivity.CRMActivityResultDesc);
            cmd.Parameters.AddWithValue("@CRMActivityResultDate", CRMActivity.CRMActivityResultDate);
            cmd.Parameters.AddWithValue("@CRMActivityResultTime", CRMActivity.CRMActivityResultTime);
            cmd.Parameters.AddWithValue("@GSaleFactorID", CRMActivity.GSaleFactorID);
            cmd.Parameters.AddWithValue("@GKalaID", CRMActivity.GKalaID);
            // @GEshterakTypeId is given new Guid() no matter what the model's GEshterakTypeId
            // holds.
            cmd.Parameters.AddWithValue("@GEshterakTypeId", new Guid());
            // ADO.NET treats a parameter whose Value is null as not supplied, and a stored
            // procedure call then fails. For that reason uIdSender, MohlatDate and MohlatTime are
            // swapped for "" when null. The other string properties are sent as they are, so they
            // must not be null.
            cmd.Parameters.AddWithValue("@uIdSender", CRMActivity.uIdSender == null ? "" : CRMActivity.uIdSender);
            cmd.Parameters.AddWithValue("@GCrmParentId", CRMActivity.GCrmParentId);
            cmd.Parameters.AddWithValue("@GirandeId", CRMActivity.GirandeId);
            cmd.Parameters.AddWithValue("@SenderId", CRMActivity.SenderId);
            cmd.Parameters.AddWithValue("@MohlatDate", CRMActivity.MohlatDate == null ? "" : CRMActivity.MohlatDate);
            cmd.Parameters.AddWithValue("@MohlatTime", CRMActivity.MohlatTime == null ? "" : CRMActivity.MohlatTime);
            cmd.Parameters.AddWithValue("@CommunicationReason", CRMActivity.CommunicationReason);
            cmd.Parameters.AddWithValue("@CommunicationType", CRMActivity.CommunicationType);
            Guid result;
            try
            {
                // ExecuteScalar returns the first column of the first row. That value is turned
                // into text and parsed, so the procedure's returned value must be GUID text or a
                // uniqueidentifier.
                result = new Guid(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                // CloseConnection also receives the transaction and runs whether ExecuteScalar
                // succeeds or throws. Any exception still reaches the caller after this runs, and
                // result is only returned on success.
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return result;
        }

        /// <summary>
        /// Select a record from the CRMActivity table by pk.
        /// </summary>
        /// <param name="GCrmActivityId"></param> CRMActivity identity.
        /// <returns>Return a CRMActivityModel object.</returns>
        public static CRMActivityModel Select(Guid GCrmActivityId, SqlConnection SqlCon = null, 
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Returns the model for the first row usp_CRMActivitySelect yields, or null when it
            // yields none, so callers must check for null. Any further rows are ignored.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName); 
            cmd.CommandText = "usp_CRMActivitySelect";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCRMActivityID", GCrmActivityId);
            IDataReader iDataReader = null;
            CRMActivityModel result = null;
            try
            {
                // ExecuteReader is inside try, so a failure there still reaches finally. In that
                // case iDataReader is still null, which is why the close below is guarded.
                iDataReader = cmd.ExecuteReader();
                // check whether iDataReader have some rows
                if (iDataReader.Read())
                    result = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                // The reader is closed before CloseConnection. This matters if the connection is
                // used again, because an open SqlDataReader blocks other commands on the same
                // connection unless multiple active result sets are enabled.
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return result;
        }

        /// <summary>
        /// Select all the records related to the GCustomerID from the CRMActivity table.
        /// </summary>
        public static List<CRMActivityModel> SelectAllByCustomerID(Guid GcustomerID, SqlConnection SqlCon = null, 
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // 1.Initialize a SqlCommand object
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName); 
            // Converts every row usp_CRMActivitySelectAllByCustomerID returns. A customer with no
            // activities gives an empty list, never null.
            cmd.CommandText = "usp_CRMActivitySelectAllByCustomerID";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCustomerID", GcustomerID);
            IDataReader iDataReader = null;
            // 2.Convert iDataReader into List<CRMActivityModel>
            List<CRMActivityModel> CRMActivityModelList = new List<CRMActivityModel>();
            try
            {
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read())
                    CRMActivityModelList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                // 3.iDataReader close after reading
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return CRMActivityModelList;
        }

        /// <summary>
        /// Select all records from the CRMActivity table.
        /// </summary>
        /// <returns>Return List<CRMActivityModel>  object.</returns>
        public static List<CRMActivityModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // 1.Initialize a SqlCommand object
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName); 
            // Same read loop without any filter: every row of usp_CRMActivitySelectAll becomes a
            // model. The list can be empty but is never null.
            cmd.CommandText = "usp_CRMActivitySelectAll";
            cmd.CommandType = CommandType.StoredProcedure;
            IDataReader iDataReader = null;
            // 2.Convert iDataReader into List<CRMActivityModel>
            List<CRMActivityModel> CRMActivityModelList = new List<CRMActivityModel>();
            try
            {
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read())
                    CRMActivityModelList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                // 3.iDataReader close after reading
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return CRMActivityModelList;
        }
        /// <summary>
        /// Updates a record in the CRMActivity table.
        /// </summary>
        /// <param name="CRMActivity"></param> CRMActivityModel object.
        public static void Update(CRMActivityModel CRMActivity, SqlConnection SqlCon = null, 
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            // Rewrites an activity through usp_CRMActivityUpdate, using GCRMActivityID to name the
            // row. GOperId, OperKind, GSaleFactorID, GKalaID and GEshterakTypeId are not sent
            // here. The same three strings as in Insert are swapped for "" when null. The row
            // count from ExecuteNonQuery is not checked, so an unknown key raises no error from
            // this method.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMActivityUpdate";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCustomerID", CRMActivity.GCustomerID);
            cmd.Parameters.AddWithValue("@GCustomerProductID", CRMActivity.GCustomerProductID);
            cmd.Parameters.AddWithValue("@GCRMActivityID", CRMActivity.GCRMActivityID);
            cmd.Parameters.AddWithValue("@CRMActivityKindID", CRMActivity.CRMActivityKindID);
            cmd.Parameters.AddWithValue("@CRMActivityTitle", CRMActivity.CRMActivityTitle);
            cmd.Parameters.AddWithValue("@CRMActivityDesc", CRMActivity.CRMActivityDesc);
            cmd.Parameters.AddWithValue("@DueDate", CRMActivity.DueDate);
            cmd.Parameters.AddWithValue("@DueTime", CRMActivity.DueTime);
            cmd.Parameters.AddWithValue("@GEmployeeID", CRMActivity.GEmployeeID);
            cmd.Parameters.AddWithValue("@CRMActivityStatusCode", CRMActivity.CRMActivityStatusCode);
            cmd.Parameters.AddWithValue("@ActivityTime", CRMActivity.CRMActivityTime);
            cmd.Parameters.AddWithValue("@ActivityCost", CRMActivity.ActivityCost);
            cmd.Parameters.AddWithValue("@ActivityPriority", CRMActivity.ActivityPriority);
            cmd.Parameters.AddWithValue("@ActivityPlace", CRMActivity.ActivityPlace);
            cmd.Parameters.AddWithValue("@TempNo", CRMActivity.TempNo);
            cmd.Parameters.AddWithValue("@TempDate", CRMActivity.TempDate);
            cmd.Parameters.AddWithValue("@uId", CRMActivity.uId);
            cmd.Parameters.AddWithValue("@IsCampainResponseType", CRMActivity.IsCampainResponseType);
            cmd.Parameters.AddWithValue("@GCampainID", CRMActivity.GCampainID);
            cmd.Parameters.AddWithValue("@GResponseTypeID", CRMActivity.GResponseTypeID);
            cmd.Parameters.AddWithValue("@NobatCount", CRMActivity.NobatCount);
            cmd.Parameters.AddWithValue("@GCRMActivityResultID", CRMActivity.GCRMActivityResultID);
            cmd.Parameters.AddWithValue("@CRMActivityResultDesc", CRMActivity.CRMActivityResultDesc);
            cmd.Parameters.AddWithValue("@CRMActivityResultDate", CRMActivity.CRMActivityResultDate);
            cmd.Parameters.AddWithValue("@CRMActivityResultTime", CRMActivity.CRMActivityResultTime);
            cmd.Parameters.AddWithValue("@uIdSender", CRMActivity.uIdSender == null ? "" : CRMActivity.uIdSender);
            cmd.Parameters.AddWithValue("@GCrmParentId", CRMActivity.GCrmParentId);
            cmd.Parameters.AddWithValue("@GirandeId", CRMActivity.GirandeId);
            cmd.Parameters.AddWithValue("@SenderId", CRMActivity.SenderId);
            cmd.Parameters.AddWithValue("@MohlatDate", CRMActivity.MohlatDate == null ? "" : CRMActivity.MohlatDate);
            cmd.Parameters.AddWithValue("@MohlatTime", CRMActivity.MohlatTime == null ? "" : CRMActivity.MohlatTime);
            cmd.Parameters.AddWithValue("@CommunicationReason", CRMActivity.CommunicationReason);
            cmd.Parameters.AddWithValue("@CommunicationType", CRMActivity.CommunicationType);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Delete a record from the CRMActivity table by pk.
        /// </summary>
        public static void Delete(Guid GCrmActivityId, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Deletes one activity by key through usp_CRMActivityDelete. The affected row count is
            // not checked.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName); 
            cmd.CommandText = "usp_CRMActivityDelete";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCRMActivityID", GCrmActivityId);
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

        #region Custom methods

        /// <summary>
        /// Select all records of a customer product from the CRMActivity view.
        /// </summary>
        /// <returns>Return List<CRMActivityModel>  object.</returns>
        public static List<CRMActivityModel> SelectAllByCustProd(Guid GcustomerID, Guid GcustomerProductID, SqlConnection SqlCon = null, 
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // 1.Initialize a SqlCommand object
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName); ;
            // Inline SQL against View_CRMActivity, so CommandType stays at its default of Text.
            // Both the customer and the customer-product key must match. The view must return
            // every column ConvertDataRowToObject reads.
            cmd.CommandText = @"SELECT * FROM View_CRMActivity
Where GCustomerID = @GCustomerID And GCustomerProductID = @GCustomerProductID ";
            cmd.Parameters.AddWithValue("@GCustomerID", GcustomerID);
            cmd.Parameters.AddWithValue("@GCustomerProductID", GcustomerProductID);
            IDataReader iDataReader = null;
            // 2.Convert iDataReader into List<CRMActivityModel>
            List<CRMActivityModel> CRMActivityModelList = new List<CRMActivityModel>();
            try
            {
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read())
                    CRMActivityModelList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                // 3.iDataReader close after reading
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return CRMActivityModelList;
        }


		/// <summary>
		/// Lists every activity in View_CRMActivity linked to one GOperId. The list is empty, not
		/// null, when there are none.
		/// </summary>
		public static List<CRMActivityModel> SelectAllByGOperId(Guid GOperId, SqlConnection SqlCon = null, 
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // 1.Initialize a SqlCommand object
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName); ;
            cmd.CommandText = @"SELECT * FROM View_CRMActivity WHERE GOperId = @GOperId ";
            cmd.Parameters.AddWithValue("@GOperId", GOperId);
            IDataReader iDataReader = null;
            // 2.Convert iDataReader into List<CRMActivityModel>
            List<CRMActivityModel> CRMActivityModelList = new List<CRMActivityModel>();
            try
            {
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read())
                    CRMActivityModelList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                // 3.iDataReader close after reading
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return CRMActivityModelList;
        }



        /// <summary>
        /// Overwrites CRMActivityStatusCode, TempNo and TempDate of the row keyed by GCRMactivityID
        /// with the status code and the no and date arguments. All three change in one UPDATE
        /// statement.
        /// </summary>
        public static void UpdateStatus(Guid GCRMactivityID, byte CRMactivityStatusCode, string no, string date, 
            string uname, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = @"Update dbo.CRMActivity Set CRMActivityStatusCode = @CRMActivityStatusCode ,
                                    TempNo = @TempNo, TempDate = @TempDate Where GCRMActivityID = @GCRMActivityID ";
            cmd.Parameters.AddWithValue("@GCRMActivityID", GCRMactivityID);
            cmd.Parameters.AddWithValue("@CRMActivityStatusCode", CRMactivityStatusCode);
            cmd.Parameters.AddWithValue("@TempNo", no);
            cmd.Parameters.AddWithValue("@TempDate", date);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Changes only CRMActivityStatusCode of one activity. TempNo and TempDate keep their
        /// stored values.
        /// </summary>
        public static void UpdateStatus(Guid GCRMactivityID, byte CRMactivityStatusCode,
                SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = @"Update dbo.CRMActivity Set CRMActivityStatusCode = @CRMActivityStatusCode
                                    Where GCRMActivityID = @GCRMActivityID ";
            cmd.Parameters.AddWithValue("@GCRMActivityID", GCRMactivityID);
            cmd.Parameters.AddWithValue("@CRMActivityStatusCode", CRMactivityStatusCode);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Sets the status on every activity that shares GOperId. The &lt;&gt; test skips rows that
        /// already hold the target code, so only rows that change are written. Example: rows with
        /// codes 1, 3 and 3 and a target of 3 update just the first row.
        /// </summary>
        public static void UpdateStatusByGOperId(Guid GOperId, byte CRMactivityStatusCode, string uId,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = @"UPDATE dbo.CRMActivity SET 
    CRMActivityStatusCode = @CRMActivityStatusCode
WHERE GOperId = @GOperId AND CRMActivityStatusCode <> @CRMActivityStatusCode";
            cmd.Parameters.AddWithValue("@GOperId", GOperId);
            cmd.Parameters.AddWithValue("@uId", uId);
            cmd.Parameters.AddWithValue("@CRMActivityStatusCode", CRMactivityStatusCode);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Builds report rows from View_DatReportA5 for one customer product and one activity kind,
        /// sorted by DueDate. GCustomerProductID is fixed by the filter, so it does not affect the
        /// order. Each row's text label depends on its position in that order.
        /// </summary>
        public static List<CRMDatReportA5> SelectByCustomerProductID(Guid GcustomerProductID, int cRMActivityKindID, 
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string SQLPro = @"SELECT * From View_DatReportA5 Where GCustomerProductID = @GCustomerProductID And CRMActivityKindID = @CRMActivityKindID Order By GCustomerProductID, DueDate";

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName); 
            cmd.CommandText = SQLPro;
            List<CRMActivityModel> CRMActivityModelList = new List<CRMActivityModel>();
            cmd.Parameters.AddWithValue("@GCustomerProductID", GcustomerProductID);
            cmd.Parameters.AddWithValue("@CRMActivityKindID", cRMActivityKindID);
            List<CRMDatReportA5> listCRMDatReport = new List<CRMDatReportA5>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                // datecount counts rows and chooses the label. It starts at 1 and is raised before
                // the switch.
                var datecount = 1;
                while (iDataReader.Read())
                {
                    // Because of that increment, the first row gets case 2's label, the second row
                    // case 3's, and the tenth row case 11's. From the eleventh row on, datecount
                    // is 12 or more and no case matches. Those rows keep the label assigned just
                    // before the switch.
                    datecount++;
                    var t = new CRMDatReportA5();
                    t.DateDesc = "تاریخ خرید";
                    switch (datecount)
                    {
                        case 1:
                            t.DateDesc = "تاریخ خرید";
                            break;
                        case 2:
                            t.DateDesc = "نوبت اول";
                            break;
                        case 3:
                            t.DateDesc = "نوبت دوم";
                            break;
                        case 4:
                            t.DateDesc = "نوبت سوم";
                            break;
                        case 5:
                            t.DateDesc = "نوبت چهارم";
                            break;
                        case 6:
                            t.DateDesc = "نوبت پنجم";
                            break;
                        case 7:
                            t.DateDesc = "نوبت ششم";
                            break;
                        case 8:
                            t.DateDesc = "نوبت هفتم";
                            break;
                        case 9:
                            t.DateDesc = "نوبت هشتم";
                            break;
                        case 10:
                            t.DateDesc = "نوبت نهم";
                            break;
                        case 11:
                            t.DateDesc = "نوبت دهم";
                            break;
                    }
                    t.BuyDate = iDataReader["BuyDate"].ToString();
                    t.TempNo = iDataReader["TempNo"].ToString();
                    // TempDate is filled from the view's DueDate column, not from a column named
                    // TempDate.
                    t.TempDate = iDataReader["DueDate"].ToString();
                    t.CustomerName = iDataReader["CustomerName"].ToString();
                    t.EshterakNo = iDataReader["EshterakNo"].ToString();
                    t.ProductName = iDataReader["ProductName"].ToString();
                    t.CRMActivityDesc = iDataReader["CRMActivityDesc"].ToString();
                    // These three columns are parsed without a DBNull check. A NULL in any of them
                    // throws FormatException and ends the whole report.
                    t.GCustomerProductID = new Guid(iDataReader["GCustomerProductID"].ToString());
                    t.GCRMActivityID = new Guid(iDataReader["GCRMActivityID"].ToString());
                    t.NobatCount = int.Parse(iDataReader["NobatCount"].ToString());
                    t.CRMActivityKindID = cRMActivityKindID;
                    t.CRMActivityKindName = iDataReader["CRMActivityKindName"].ToString();
                    // Joins the kind and the product key. Example: kind 5 and product key k give
                    // "5-k", so rows of one product under different kinds get different IDs.
                    t.CustomerProductActivityID = (cRMActivityKindID).ToString() + "-" + t.GCustomerProductID.ToString();
                    // A stored EndDate is parsed with DateTime.Parse under the current culture and
                    // passed through AHelper.ToShamsi.
                    if (iDataReader["EndDate"] != DBNull.Value)
                        t.EndDate = AHelper.ToShamsi(
                            DateTime.Parse(iDataReader["EndDate"].ToString()));
                    else
                    {
                        // With no stored EndDate, one year is added to BuyDate by raising its
                        // first four characters by 1 and keeping the rest. Example: "1399/05/10"
                        // becomes "1400/05/10". A BuyDate shorter than four characters, or one not
                        // starting with four digits, throws.
                        t.EndDate = Convert.ToString(int.Parse(t.BuyDate.Substring(0, 4)) + 1) + t.BuyDate.Substring(4);
                    }
                    listCRMDatReport.Add(t);
                }
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            
            return listCRMDatReport;
        }
        /// <summary>
        /// Stores date as the EndDate of one sale factor detail in SaleFactorCrmActivity. The
        /// method returns GsaleFactorDetailID unchanged; it reads nothing back from the database.
        /// </summary>
        public static Guid InsertSaleFactorCRMActivity(Guid GsaleFactorDetailID, DateTime date, Guid GcustomerProductID, 
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // An upsert in one batch. The IF EXISTS check picks UPDATE when a row for the detail
            // already exists and INSERT otherwise, so repeated calls keep one row per detail and
            // only change its EndDate.
            string InsertSQL = @"if Exists(Select Top 1 1 From SaleFactorCrmActivity Where SaleFactorDetailID = @SaleFactorDetailID) 
                                   Update SaleFactorCrmActivity Set EndDate = @EndDate Where SaleFactorDetailID = @SaleFactorDetailID
                               else
                                   Insert Into SaleFactorCrmActivity (SaleFactorDetailID, EndDate) Values (@SaleFactorDetailID, @EndDate)";

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = InsertSQL;
            cmd.Parameters.AddWithValue("@SaleFactorDetailID", GsaleFactorDetailID);
            cmd.Parameters.AddWithValue("@EndDate", date);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return GsaleFactorDetailID;
        }
        /// <summary>
        /// Reads EndDate from SaleFactorCrmActivity for a customer product and converts it with
        /// AHelper.ToShamsi. With no matching row, ExecuteScalar returns null and "" is returned.
        /// </summary>
        public static string SelectEndDateByCustomerProductID(Guid GsaleFactorID, Guid GcustomerProductID, 
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // 1.Initialize a SqlCommand object
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // TOP 1 has no ORDER BY. If several rows match, which one is read is left to the
            // server.
            cmd.CommandText =
                "SELECT Top 1 EndDate From SaleFactorCrmActivity Where CustomerProductID = @CustomerProductID ";
            cmd.Parameters.AddWithValue("@CustomerProductID", GcustomerProductID);
            string _EndDate = string.Empty;
            try
            {
                object obj = cmd.ExecuteScalar();
                if (obj != null)
                    _EndDate = AHelper.ToShamsi(
                        DateTime.Parse(obj.ToString()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return _EndDate;
        }

        /// <summary>
        /// Deletes every activity attached to the customer product in one statement. Any number of
        /// rows may go, including none.
        /// </summary>
        public static void DeleteByCustomerProductID(Guid GCustomerProductID, 
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string SQLPro = @"Delete dbo.CRMActivity Where GCustomerProductID = @GCustomerProductID";

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = SQLPro;
            var CRMActivityModelList = new List<CRMActivityModel>();
            cmd.Parameters.AddWithValue("@GCustomerProductID", GCustomerProductID);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Deletes every activity whose GSaleFactorID matches the argument, in one statement.
        /// </summary>
        public static void DeleteByGSaleFactorMasterID(Guid GSaleFactorID,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = @"Delete dbo.CRMActivity Where GSaleFactorID = @GSaleFactorID";
            cmd.Parameters.AddWithValue("@GSaleFactorID", GSaleFactorID);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        public static void MasdodAllBySaleFactor(Guid GsaleFactorID, SqlConnection SqlCon = null, 
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
        }

        /// <summary>
        /// Proposes the next TempNo: the largest TempNo cast to BIGINT, plus one, padded with
        /// leading zeros to at least five characters. An empty table gives ISNULL(NULL, 0) + 1 = 1,
        /// which becomes "00001". A maximum of "00041" gives "00042". 123456 gives "123457" with no
        /// padding.
        /// </summary>
        public static string SelectNewCode(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName); 
            cmd.CommandText = "SELECT ISNULL(MAX(CAST(tempNo AS BIGINT)), 0) + 1 FROM CRMActivity";
            var Result= "";
            // Any exception is swallowed here, such as a TempNo that cannot be cast to BIGINT.
            // Result then stays "", so callers must treat "" as failure.
            try { Result = cmd.ExecuteScalar().ToString().PadLeft(5, '0'); }
            catch { }
            // This call is outside finally, but it is still reached after any failure because the
            // catch absorbs every exception from the try.
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return Result;

        }

        /// <summary>
        /// Stores an attachment through usp_CRMActivityInsertAttach. The call passes the file name,
        /// the destination address and the bytes for one activity.
        /// </summary>
        public static void UpdateAttach(Guid GcRMActivityID, byte[] Attachment, string FileName, string DestinationAddress, 
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName); 
            cmd.CommandText = "usp_CRMActivityInsertAttach";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCRMActivityID", GcRMActivityID);
            cmd.Parameters.AddWithValue("@FileName", FileName);
            cmd.Parameters.AddWithValue("@DestinationAddress", DestinationAddress);
            // A null byte array is turned into DBNull explicitly. A parameter whose Value is null
            // counts as not supplied, which the procedure would reject.
            if (Attachment == null)
                cmd.Parameters.AddWithValue("@Attachment", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@Attachment", Attachment);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Changes only DestinationAddress of one activity. Every other column keeps its value.
        /// </summary>
        public static void UpdateDestAdd(Guid GCRMActivityID, string DestinationAddress,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName); 
            cmd.CommandText =
                "UPDATE [CRMActivity] SET DestinationAddress = @DestinationAddress WHERE GCRMActivityID = @GCRMActivityID";
            cmd.Parameters.AddWithValue("@GCRMActivityID", GCRMActivityID);
            cmd.Parameters.AddWithValue("@DestinationAddress", DestinationAddress);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Reads activities through usp_CRMActivitySelectAllByDate. The date strings and
        /// CommunicationReasonId are passed as given.
        /// </summary>
        public static List<CRMActivityModel> SelectAllByDate(string FromDate, string ToDate, Guid GCustomerID,
            int CommunicationReasonId, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // 1.Initialize a SqlCommand object
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName); 
            cmd.CommandText = "usp_CRMActivitySelectAllByDate";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);
            // default(Guid) is Guid.Empty. It is sent as NULL rather than as a key, so the
            // procedure receives NULL when no customer was chosen.
            if (GCustomerID == default(Guid))
                cmd.Parameters.AddWithValue("@GCustomerID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCustomerID", GCustomerID);
            cmd.Parameters.AddWithValue("@CommunicationReasonId", CommunicationReasonId);
            IDataReader iDataReader = null;
            // 2.Convert iDataReader into List<CRMActivityModel>
            List<CRMActivityModel> CRMActivityModelList = new List<CRMActivityModel>();
            try
            {
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read())
                    CRMActivityModelList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                // 3.iDataReader close after reading
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return CRMActivityModelList;
        }
        
        /// <summary>
        /// Deletes all listed activities in one statement by building an IN list of quoted GUID
        /// strings.
        /// </summary>
        public static void DeleteAll(List<CRMActivityModel> ListCRMActivity, SqlConnection SqlCon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var strAry = "";
            foreach (var crm in ListCRMActivity)
            {
                // Each ID adds a comma and the quoted key to the string. Example: keys a and b
                // produce ",'a','b'".
                strAry += ",'" + crm.GCRMActivityID.ToString() + "'";
            }
            // Substring(1) removes the leading comma, so the example becomes IN ('a','b'). An
            // empty list leaves strAry as "", and Substring(1) then throws
            // ArgumentOutOfRangeException before any command is configured. A null list throws at
            // the foreach.
            string SQLCommand = "Delete FROM dbo.CRMActivity Where GCRMactivityID IN (" + strAry.Substring(1) + ")";
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = SQLCommand;
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Returns the customer's earliest DueDate as text. MIN always produces exactly one row, so
        /// Read() succeeds. With no activities the value is NULL, DBNull's ToString gives "", and
        /// "" is returned.
        /// </summary>
        public static string SelectFromDate(Guid GCustomerID, SqlConnection SqlCon = null, 
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "SELECT  min(DueDate) AS FromDate FROM CRMActivity where GcustomerID = @GCustomerID";
            cmd.Parameters.AddWithValue("@GCustomerID", GCustomerID);
            IDataReader iDataReader = null;
            string result = "";
            try
            {
                iDataReader = cmd.ExecuteReader();
                // check whether iDataReader have some rows
                if (iDataReader.Read())
                    result = iDataReader["FromDate"].ToString();
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return result;
        }

        /// <summary>
        /// Returns the customer's latest DueDate as text. As with SelectFromDate, MAX gives one
        /// row, and a customer with no activities yields "".
        /// </summary>
        public static string SelectToDate(Guid GCustomerID, SqlConnection SqlCon = null, 
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "SELECT MAX(DueDate) AS ToDate FROM CRMActivity where GcustomerID = @GCustomerID";
            cmd.Parameters.AddWithValue("@GCustomerID", GCustomerID);
            IDataReader iDataReader = null;
            string result = "";
            try
            {
                iDataReader = cmd.ExecuteReader();
                // check whether iDataReader have some rows
                if (iDataReader.Read())
                    result = iDataReader["ToDate"].ToString();
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return result;
        }

        public static List<CRMActivityModel> Report(Guid GcustomerID, string uId, string fromDate,
            string toDate, bool ShowAllActivities, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var where = "";
            // With ShowAllActivities, a first SELECT of rows due before fromDate is placed in
            // front with UNION ALL. Its DueDate < @fromDate test and the second part's DueDate >=
            // @fromDate test cannot both hold for one row, so no row is returned twice.
            if (ShowAllActivities)
            {
                where = @"SELECT * FROM View_CRMActivity
WHERE";
                if (GcustomerID != default(Guid))
                    where += " GCustomerID = @GCustomerID AND ";
                where += " ( uID = @uId OR @uId = '' ) AND ";
                where += @"(DueDate < @fromDate)
UNION ALL
";
            }
            // The main part filters by customer, user and date range. An empty @uId, @fromDate or
            // @toDate makes its OR branch true and removes that filter.
            string SQLPro = where + @"SELECT * FROM View_CRMActivity
WHERE";
            if (GcustomerID != default(Guid))
                SQLPro += " GCustomerID = @GCustomerID AND ";
            SQLPro += " ( uID = @uId OR @uId = '' ) AND";
            SQLPro += "(DueDate >= @fromDate OR @fromDate = '') AND ";
            SQLPro += "(DueDate <= @toDate OR @toDate = '')";

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = SQLPro;
            if (GcustomerID != default(Guid))
                cmd.Parameters.AddWithValue("@GCustomerID", GcustomerID);
            // uId must not be null, because ToString is called on it; "" means every user. Null
            // fromDate or toDate is turned into "" so the parameter is always supplied and the ''
            // branch disables that bound.
            cmd.Parameters.AddWithValue("@uId", uId.ToString());
            cmd.Parameters.AddWithValue("@fromDate", fromDate ?? "");
            cmd.Parameters.AddWithValue("@toDate", toDate ?? "");
            IDataReader iDataReader = null;
            List<CRMActivityModel> CRMActivityModelList = new List<CRMActivityModel>();
            try
            {
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read())
                    CRMActivityModelList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return CRMActivityModelList;
        }

        /// <summary>
        /// Builds the cartable view of activities for a receiver and returns the full
        /// View_CRMActivity rows for the chosen keys.
        /// </summary>
        public static List<CRMActivityModel> ReportWithCartabl(Guid GcustomerID, string uId, string fromDate, 
            string toDate, bool ShowAllActivities, Guid GReceiverID, int CommunicationReasonId, SqlConnection SqlCon = null, 
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // The batch collects activity keys into #Activity from three sources. First, referrals
            // in ActErjah addressed to @GReceiverID whose ErjahStatus is not 4; Erjah sets 4 on
            // replaced referrals. Second, when @ShowAllActivities is 1, activities due before
            // @fromDate whose status is not 3. Third, activities due in the date range. The last
            // two apply the customer and user filters and drop activities found in ActErjah with
            // @GReceiverID as sender. UNION and DISTINCT remove duplicate keys.
            cmd.CommandText = @"BEGIN 
	SELECT DISTINCT GCrmActivityID INTO #Activity
	FROM 
	(
		SELECT ActErjah.GCrmActivityID 
		FROM ActErjah WHERE GReceiverID = @GReceiverID
		AND ErjahStatus <> 4

		UNION

		SELECT GCRMActivityID FROM (
		SELECT dbo.CRMActivity.GCRMActivityID, CRMActivity.uID 
		FROM 
		dbo.CRMActivity LEFT OUTER Join dbo.TUA_User ON dbo.CRMActivity.uId COLLATE Arabic_CI_AS = dbo.TUA_User.uID 
		WHERE (CRMActivity.GCustomerID = @GcustomerID Or @GcustomerID IS NULL)
		AND ( TUA_User.uID = @uId OR @uId IS NULL ) 
		AND (DueDate < @fromDate) And CRMActivity.CRMActivityStatusCode <> 3
		AND GCRMActivityID Not In 
		(SELECT ActErjah.GCrmActivityID 
		FROM ActErjah Where GSenderID = @GReceiverID )) tmp
		WHERE (@ShowAllActivities = 1)

		UNION

		SELECT dbo.CRMActivity.GCRMActivityID
		FROM dbo.CRMActivity LEFT OUTER JOIN dbo.TUA_User ON dbo.CRMActivity.uId COLLATE Arabic_CI_AS = dbo.TUA_User.uID
		WHERE (CRMActivity.GCustomerID = @GcustomerID Or @GcustomerID IS NULL)
		AND (TUA_User.uID = @uId OR @uId IS NULL ) 
		AND (DueDate >= @fromDate OR @fromDate IS NULL) 
		AND (DueDate <= @toDate OR @toDate IS NULL)
		AND GCRMActivityID Not In 
		(SELECT ActErjah.GCrmActivityID 
		FROM ActErjah WHERE GSenderID = @GReceiverID )

	) t1

	SELECT VW.* FROM View_CRMActivity AS VW INNER JOIN #Activity ON VW.GCRMActivityID = #Activity.GCrmActivityID
    WHERE VW.CommunicationReason = @CommunicationReasonId OR @CommunicationReasonId = 0

	DROP TABLE #Activity
END";
            // Guid.Empty and "" are sent as NULL, which the SQL's "IS NULL" branches read as no
            // filter. With GReceiverID NULL, "GReceiverID = NULL" matches no referral. The NOT IN
            // subqueries then return no rows, so nothing is excluded from the other two sources.
            if (GcustomerID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GcustomerID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GcustomerID", GcustomerID);
            if (uId == string.Empty)
                cmd.Parameters.AddWithValue("@uID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@uID", uId);
            if (GReceiverID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GReceiverID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GReceiverID", GReceiverID);
            cmd.Parameters.AddWithValue("@fromDate", fromDate);
            cmd.Parameters.AddWithValue("@toDate", toDate);
            // The SQL tests @ShowAllActivities = 1, so the bool is sent as 1 or 0.
            cmd.Parameters.AddWithValue("@ShowAllActivities", ShowAllActivities ? 1 : 0);
            // A CommunicationReasonId of 0 turns off the reason filter in the final SELECT. Any
            // other value keeps only activities with that CommunicationReason.
            cmd.Parameters.AddWithValue("@CommunicationReasonId", CommunicationReasonId);
            IDataReader iDataReader = null;
            List<CRMActivityModel> CRMActivityModelList = new List<CRMActivityModel>();
            try
            {
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read())
                    CRMActivityModelList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return CRMActivityModelList;
        }

        /// <summary>
        /// A narrower form of ReportWithCartabl. Only activities matching the customer, user and
        /// date range are kept, and ActErjah is not consulted.
        /// </summary>
        public static List<CRMActivityModel> ReportWithCartablWeb(Guid GcustomerID, string uId, string fromDate,
            string toDate, Guid GReceiverID, bool showAll, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // The batch first turns '' dates into NULL, so an empty fromDate or toDate removes
            // that bound. The user comparison has no IS NULL branch, so an empty uId, sent as
            // NULL, matches no row and the result is empty.
            cmd.CommandText = @"
if(@fromDate = '')
	set @fromDate = null
if(@toDate = '')
	set @toDate = null

SELECT DISTINCT GCrmActivityID INTO #Activity
FROM 
(
	SELECT dbo.CRMActivity.GCRMActivityID
	FROM dbo.CRMActivity LEFT OUTER JOIN dbo.TUA_User ON dbo.CRMActivity.uId COLLATE Arabic_CI_AS = dbo.TUA_User.uID
	WHERE (CRMActivity.GCustomerID = @GcustomerID Or @GcustomerID IS NULL)
	AND (TUA_User.uID = @uId  ) 
	AND (DueDate >= @fromDate OR @fromDate IS NULL) 
	AND (DueDate <= @toDate OR @toDate IS NULL)
) t1

SELECT VW.* FROM View_CRMActivity AS VW INNER JOIN #Activity ON VW.GCRMActivityID = #Activity.GCrmActivityID
";
            // Without showAll, the WHERE clause drops status 3 from the final SELECT. It is
            // appended before the DROP, so it attaches to that SELECT.
            if (!showAll)
                cmd.CommandText += " WHERE VW.CRMActivityStatusCode <> 3 ";
            // DROP TABLE comes last so the final SELECT can still join #Activity.
            cmd.CommandText += " DROP TABLE #Activity ";
            if (GcustomerID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GcustomerID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GcustomerID", GcustomerID);
            if (uId == string.Empty)
                cmd.Parameters.AddWithValue("@uID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@uID", uId);
            if (GReceiverID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GReceiverID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GReceiverID", GReceiverID);
            cmd.Parameters.AddWithValue("@fromDate", fromDate);
            cmd.Parameters.AddWithValue("@toDate", toDate);
            IDataReader iDataReader = null;
            List<CRMActivityModel> CRMActivityModelList = new List<CRMActivityModel>();
            try
            {
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read())
                    CRMActivityModelList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return CRMActivityModelList;
        }


        public static int ReportCount(string uId,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string SQLPro = @"SELECT COUNT(*)   
FROM  dbo.Campain RIGHT OUTER JOIN
    dbo.CRMActivity INNER JOIN
    dbo.CRMActivityKind ON dbo.CRMActivityKind.CRMActivityKindID = dbo.CRMActivity.CRMActivityKindID INNER JOIN
    dbo.CRMActivityStatus ON dbo.CRMActivity.CRMActivityStatusCode = dbo.CRMActivityStatus.CRMActivityStatusCode LEFT OUTER JOIN
    dbo.tblCustomer ON dbo.CRMActivity.CustomerID = dbo.tblCustomer.CustomerID ON 
    dbo.Campain.CampainID = dbo.CRMActivity.CampainID LEFT OUTER JOIN
    dbo.ResponseType ON dbo.CRMActivity.ResponseTypeID = dbo.ResponseType.ResponseTypeID LEFT OUTER JOIN
    dbo.TUA_User ON dbo.CRMActivity.uId COLLATE Arabic_CI_AS = dbo.TUA_User.uID LEFT OUTER JOIN
    dbo.View_KalaService RIGHT OUTER JOIN
    dbo.CustomerProduct ON dbo.View_KalaService.KalaID = dbo.CustomerProduct.ProductID ON 
    dbo.CRMActivity.CustomerProductID = dbo.CustomerProduct.CustomerProductID
WHERE TUA_User.uID = @uId";
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = SQLPro;
            cmd.Parameters.AddWithValue("@uId", uId.ToString());
            var count = 0;
            try
            {
                var o = cmd.ExecuteScalar();
                // COUNT(*) always yields one value. The null check only guards the conversion, and
                // count stays 0 if nothing comes back.
                if (o != null) count = int.Parse(o.ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return count;
        }

        /// <summary>
        /// Filters View_CRMActivity by campaign, response type, activity kind and DueDate range. An
        /// activityKindID of 0 and empty fromDate or toDate strings each turn off their filter
        /// through the OR branches.
        /// </summary>
        public static List<CRMActivityModel> ReportCampainResponse(Guid GcampainID, Guid GresponseTypeID, int activityKindID,
            string fromDate, string toDate, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName); 
            cmd.CommandText = @"SELECT * FROM View_CRMActivity
WHERE
    (GCampainID = @GCampainID OR @GCampainID IS NULL) AND
    (GResponseTypeID = @GResponseTypeID OR @GResponseTypeID IS NULL)AND
    (CRMActivityKindID = @CRMActivityKindID OR @CRMActivityKindID = 0) AND
    (DueDate >= @FromDate OR @FromDate ='') AND
    (DueDate <= @ToDate OR @ToDate ='') ";

            // Guid.Empty is sent as NULL, and the query reads NULL as "no filter".
            if (GcampainID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GCampainID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCampainID", GcampainID);
            if (GresponseTypeID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GResponseTypeID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GResponseTypeID", GresponseTypeID);
            cmd.Parameters.AddWithValue("@CRMActivityKindID", activityKindID);
            cmd.Parameters.AddWithValue("@FromDate", fromDate);
            cmd.Parameters.AddWithValue("@ToDate", toDate);
            IDataReader iDataReader = null;
            var CRMActivityModelList = new List<CRMActivityModel>();
            try
            {
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read())
                    CRMActivityModelList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return CRMActivityModelList;
        }

        /// <summary>
        /// Lists sale factors that lack CRM activities, and returns SaleFactorMasterModel rows read
        /// by ConvertDataRowToObjectNew rather than activity models.
        /// </summary>
        public static List<SaleFactorMasterModel> ReportForSaleFactorWithoutActivity(
            Guid GCustomerGroupID, int activityKindID, string fromDate, string toDate, 
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // The WHERE clause keeps sale factors whose GSaleFactorMasterID appears on no
            // CustomerProduct that has a CRM activity of the requested kind. It also limits by
            // customer group and by SaleFactorDate, where '' turns off that bound. The customer
            // and group tables are outer-joined to SaleFactorMaster through an inner join with
            // each other.
            cmd.CommandText = @"SELECT dbo.SaleFactorMaster.GSaleFactorMasterID, dbo.SaleFactorMaster.SaleFactorNo, 
    dbo.SaleFactorMaster.SaleFactorDate, dbo.SaleFactorMaster.GBranchID, dbo.SaleFactorMaster.GInvID, dbo.SaleFactorMaster.GCustomerID, 
    dbo.SaleFactorMaster.ReceiptTypeCode, dbo.SaleFactorMaster.SaleFactorStatusCode, dbo.SaleFactorMaster.TypeSaleCode,dbo.SaleFactorMaster.GEbtalSanadID, 
    dbo.SaleFactorMaster.TransferLocationCode, dbo.SaleFactorMaster.GVisitorID, dbo.SaleFactorMaster.GMabnaOperID, dbo.SaleFactorMaster.MabnaKind, 
    dbo.SaleFactorMaster.AccYear, dbo.SaleFactorMaster.GOrderStockID, dbo.SaleFactorMaster.GDaryaftID, dbo.SaleFactorMaster.SaleFactorDesc, 
    dbo.SaleFactorMaster.CreditDuration, dbo.SaleFactorMaster.GSanadID, dbo.SaleFactorMaster.Kosor, dbo.SaleFactorMaster.DaryaftKindCode, 
    dbo.SaleFactorMaster.GMDaryaftAccID, dbo.SaleFactorMaster.GMPorsantAccID, dbo.SaleFactorMaster.AtfNo, dbo.SaleFactorMaster.GSubDetailID4, 
    dbo.SaleFactorMaster.GSubDetailID5, dbo.SaleFactorMaster.IsPersonal, dbo.tblInv.InvName, dbo.tblInv.InvCode, dbo.tblCustomer.CustNo, 
    dbo.tblCustomer.CustName, dbo.tblCustomer.EshterakNo, dbo.SaleFactorStatus.SaleFactorStatusName, dbo.Vizitor.VizitorName, dbo.Branches.BranchName, 
    dbo.Branches.BranchCode, dbo.Vizitor.VizitorCode, dbo.tblCoding.AccCode AS MPorsantAccCode, tblCoding_1.AccCode AS MDaryaftAccCode,
    dbo.SaleFactorMaster.PercentDiscount, dbo.SaleFactorMaster.Discount
FROM  dbo.Vizitor RIGHT OUTER JOIN
    dbo.tblCoding RIGHT OUTER JOIN
    dbo.SaleFactorMaster ON dbo.tblCoding.GAccID = dbo.SaleFactorMaster.GMPorsantAccID LEFT OUTER JOIN
    dbo.tblCoding AS tblCoding_1 ON dbo.SaleFactorMaster.GMDaryaftAccID = tblCoding_1.GAccID ON 
    dbo.Vizitor.GVisitorID = dbo.SaleFactorMaster.GVisitorID LEFT OUTER JOIN
    dbo.SaleFactorStatus ON dbo.SaleFactorMaster.SaleFactorStatusCode = dbo.SaleFactorStatus.SaleFactorStatusCode LEFT OUTER JOIN
    dbo.tblCustomer INNER JOIN
    dbo.Customer2Group ON dbo.tblCustomer.GCustomerID = dbo.Customer2Group.GCustomerID ON 
    dbo.SaleFactorMaster.GCustomerID = dbo.tblCustomer.GCustomerID AND 
    dbo.SaleFactorMaster.GCustomerID = dbo.Customer2Group.GCustomerID LEFT OUTER JOIN
    dbo.Branches ON dbo.SaleFactorMaster.GBranchID = dbo.Branches.GBranchID LEFT OUTER JOIN
    dbo.tblInv ON dbo.SaleFactorMaster.GInvID = dbo.tblInv.GInvID
WHERE 
    (Customer2Group.GCustomerGroupID=@GCustomerGroupID OR @GCustomerGroupID IS NULL) and
    GSaleFactorMasterID not in (select GSaleFactorMasterID from CustomerProduct where GCustomerProductID in 
            (select GCustomerProductID from CrmActivity where CrmActivityKindID = @CrmActivityKindID or @CrmActivityKindID IS NULL)) and
    (SaleFactorDate >=@FromDate OR @FromDate='')And
    (SaleFactorDate <=@ToDate OR @ToDate='')";

            // Guid.Empty becomes NULL, and the query's "IS NULL" branch then drops the group
            // filter.
            if (GCustomerGroupID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GCustomerGroupID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCustomerGroupID", GCustomerGroupID);
            // A kind of 0 becomes NULL. The subquery's IS NULL branch then lets activities of
            // every kind count, so only sale factors with no activity at all remain.
            if (activityKindID == 0)
                cmd.Parameters.AddWithValue("@CrmActivityKindID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@CrmActivityKindID", activityKindID);
            cmd.Parameters.AddWithValue("@FromDate", fromDate);
            cmd.Parameters.AddWithValue("@ToDate", toDate);
            IDataReader iDataReader = null;
            var CRMActivityModelList = new List<SaleFactorMasterModel>();
            try
            {
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read())
                    CRMActivityModelList.Add(ConvertDataRowToObjectNew(iDataReader));
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return CRMActivityModelList;
        }

        /// <summary>
        /// Reads one row of ReportForSaleFactorWithoutActivity into a SaleFactorMasterModel. Every
        /// column named here must appear in that query's SELECT list, or the indexer throws.
        /// </summary>
        private static SaleFactorMasterModel ConvertDataRowToObjectNew(IDataReader iDataReader)
        {
            var SaleFactorModel = new SaleFactorMasterModel();
            // The master key is parsed without a DBNull check. The query's rows are built around
            // SaleFactorMaster, so the key comes from that table.
            SaleFactorModel.GSaleFactorMasterID = new Guid(iDataReader["GSaleFactorMasterID"].ToString());
            SaleFactorModel.SaleFactorNo = iDataReader["SaleFactorNo"].ToString();
            SaleFactorModel.SaleFactorDate = iDataReader["SaleFactorDate"].ToString();
            if (iDataReader["GInvID"] != DBNull.Value)
                SaleFactorModel.GInvID = new Guid(iDataReader["GInvID"].ToString());
            SaleFactorModel.InvName = iDataReader["InvName"].ToString();
            if (iDataReader["GBranchID"] != DBNull.Value)
                SaleFactorModel.GBranchID = new Guid(iDataReader["GBranchID"].ToString());
            SaleFactorModel.BranchName = iDataReader["BranchName"].ToString();
            if (iDataReader["GCustomerID"] != DBNull.Value)
                SaleFactorModel.GCustomerID = new Guid(iDataReader["GCustomerID"].ToString());
            SaleFactorModel.CustomerName = iDataReader["CustName"].ToString();
            SaleFactorModel.CustomerNo = iDataReader["CustNo"].ToString();
            SaleFactorModel.EshterakNo = iDataReader["EshterakNo"].ToString();
            if (iDataReader["ReceiptTypeCode"] != DBNull.Value)
                SaleFactorModel.ReceiptTypeCode = byte.Parse(iDataReader["ReceiptTypeCode"].ToString());
            if (iDataReader["SaleFactorStatusCode"] != DBNull.Value)
                SaleFactorModel.SaleFactorStatusCode = byte.Parse(iDataReader["SaleFactorStatusCode"].ToString());
            SaleFactorModel.SaleFactorStatusName = iDataReader["SaleFactorStatusName"].ToString();
            if (iDataReader["TypeSaleCode"] != DBNull.Value)
                SaleFactorModel.TypeSaleCode = byte.Parse(iDataReader["TypeSaleCode"].ToString());
            if (iDataReader["TransferLocationCode"] != DBNull.Value)
                SaleFactorModel.TransferLocationCode = byte.Parse(iDataReader["TransferLocationCode"].ToString());
            SaleFactorModel.VisitorName = iDataReader["VizitorName"].ToString();
            if (iDataReader["GMabnaOperID"] != DBNull.Value)
                SaleFactorModel.GMabnaOperID = new Guid(iDataReader["GMabnaOperID"].ToString());
            if (iDataReader["MabnaKind"] != DBNull.Value)
                SaleFactorModel.MabnaKind = byte.Parse(iDataReader["MabnaKind"].ToString());
            if (iDataReader["AccYear"] != DBNull.Value)
                SaleFactorModel.AccYear = int.Parse(iDataReader["AccYear"].ToString());
            if (iDataReader["GOrderStockID"] != DBNull.Value)
                SaleFactorModel.GOrderStockID = new Guid(iDataReader["GOrderStockID"].ToString());
            if (iDataReader["GDaryaftID"] != DBNull.Value)
                SaleFactorModel.GDaryaftID = new Guid(iDataReader["GDaryaftID"].ToString());
            SaleFactorModel.SaleFactorDesc = iDataReader["SaleFactorDesc"].ToString();
            if (iDataReader["CreditDuration"] != DBNull.Value)
                SaleFactorModel.CreditDuration = int.Parse(iDataReader["CreditDuration"].ToString());
            if (iDataReader["GSanadID"] != DBNull.Value)
                SaleFactorModel.GSanadID = new Guid(iDataReader["GSanadID"].ToString());
            if (iDataReader["GEbtalSanadID"] != DBNull.Value)
                SaleFactorModel.GEbtalSanadID = new Guid(iDataReader["GEbtalSanadID"].ToString());
            // decimal.Parse and the reader value's ToString both use the current culture, so the
            // text converts back to the same number.
            if (iDataReader["Kosor"] != DBNull.Value)
                SaleFactorModel.Kosor = decimal.Parse(iDataReader["Kosor"].ToString());
            if (iDataReader["GMDaryaftAccID"] != DBNull.Value)
                SaleFactorModel.GMDaryaftAccID = new Guid(iDataReader["GMDaryaftAccID"].ToString());
            SaleFactorModel.MDaryaftAccCode = iDataReader["MDaryaftAccCode"].ToString();
            if (iDataReader["GMPorsantAccID"] != DBNull.Value)
                SaleFactorModel.GMPorsantAccID = new Guid(iDataReader["GMPorsantAccID"].ToString());
            SaleFactorModel.MPorsantAccCode = iDataReader["MPorsantAccCode"].ToString();
            SaleFactorModel.AtfNo = iDataReader["AtfNo"].ToString();
            if (iDataReader["IsPersonal"] != DBNull.Value)
                SaleFactorModel.IsPersonal = bool.Parse(iDataReader["IsPersonal"].ToString());
            if (iDataReader["GSubDetailID5"] != DBNull.Value)
                SaleFactorModel.GSubDetailID5 = new Guid(iDataReader["GSubDetailID5"].ToString());
            // The GSubDetailID4 column goes into the GSubDetailID property, while GSubDetailID5
            // keeps its own name.
            if (iDataReader["GSubDetailID4"] != DBNull.Value)
                SaleFactorModel.GSubDetailID = new Guid(iDataReader["GSubDetailID4"].ToString());
            if (iDataReader["PercentDiscount"] != DBNull.Value)
                SaleFactorModel.PercentDiscount = decimal.Parse(iDataReader["PercentDiscount"].ToString());
            if (iDataReader["Discount"] != DBNull.Value)
                SaleFactorModel.Discount = decimal.Parse(iDataReader["Discount"].ToString());
            return SaleFactorModel;
        }

        /// <summary>
        /// Records a referral of an activity in one batch. First every existing ActErjah row of the
        /// activity gets ErjahStatus 4. Then a new row with a key from newid() is inserted, and
        /// that key is selected and returned. Because the UPDATE runs before the INSERT, the new
        /// row keeps the ErjahStatus passed in, while earlier rows drop out of ReportWithCartabl's
        /// ErjahStatus &lt;&gt; 4 filter.
        /// </summary>
        public static Guid Erjah(Guid GCrmActivityID, DateTime ErjahDate, string Emergence,
            DateTime? ExpireDate, string ErjahDesc, string ErjahStatus, int ErjahViewStatus, DateTime ErjahViewDate,
            Guid GReceiverID, Guid GSenderID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string SQLCommand = @"Declare @ActGErjahID uniqueidentifier
                                Set @ActGErjahID = newid()

                                Update ActErjah Set ErjahStatus = 4 Where GCrmActivityID = @GCrmActivityID;

                                INSERT INTO [dbo].[ActErjah]
                               ([ActGErjahID]
                               ,[ErjahDate]
                               ,[Emergence]
                               ,[ExpireDate]
                               ,[ErjahDesc]
                               ,[ErjahStatus]
                               ,[ErjahViewStatus]
                               ,[ErjahViewDate]
                               ,[GCrmActivityID]
                               ,[GReceiverID]
                               ,[GSenderID])
                         VALUES
                               (@ActGErjahID
                               ,@ErjahDate
                               ,@Emergence
                               ,@ExpireDate
                               ,@ErjahDesc
                               ,@ErjahStatus
                               ,@ErjahViewStatus
                               ,@ErjahViewDate
                               ,@GCrmActivityID
                               ,@GReceiverID
                               ,@GSenderID)
                            
                           Select @ActGErjahID as id";


            // 1.Initialize a SqlCommand object
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName); 
            cmd.CommandText = SQLCommand;
            cmd.Parameters.AddWithValue("@ErjahDate", ErjahDate);
            cmd.Parameters.AddWithValue("@Emergence", Emergence);
            // A missing ExpireDate is sent as DBNull so the column gets NULL. A present value is
            // boxed as its DateTime.
            if (ExpireDate.HasValue)
                cmd.Parameters.AddWithValue("@ExpireDate", ExpireDate);
            else
                cmd.Parameters.AddWithValue("@ExpireDate", DBNull.Value);
            cmd.Parameters.AddWithValue("@ErjahDesc", ErjahDesc);
            cmd.Parameters.AddWithValue("@ErjahStatus", ErjahStatus);
            cmd.Parameters.AddWithValue("@ErjahViewStatus", ErjahViewStatus);
            // The new row's ErjahViewDate is always stored as NULL.
            cmd.Parameters.AddWithValue("@ErjahViewDate", DBNull.Value);
            cmd.Parameters.AddWithValue("@GCrmActivityID", GCrmActivityID);
            cmd.Parameters.AddWithValue("@GReceiverID", GReceiverID);
            cmd.Parameters.AddWithValue("@GSenderID", GSenderID);
            // 2.return Guid

            Guid result;
            try
            {
                // The batch's last SELECT returns one row holding the new key. ExecuteScalar reads
                // it and new Guid parses its text.
                result = new Guid(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return result;
        }

        /// <summary>
        /// Links an activity to a letter by inserting one CrmActivity2Letter row. result holds the
        /// activity key. gLetterID is sent as text, and GFormKindID is filled with Guid.Empty.
        /// </summary>
        public static void InsertActivity2Letter(Guid result, string gLetterID,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string SQLCommand = @"INSERT INTO [dbo].[CrmActivity2Letter]
                               ([GLetterID]
                               ,[GCrmActivityID]
                               ,[GFormKindID])
                         VALUES
                               (@GLetterID
                               ,@GCrmActivityID
                               ,@GFormKindID) ";


            // 1.Initialize a SqlCommand object
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName); 
            cmd.CommandText = SQLCommand;
            cmd.Parameters.AddWithValue("@GLetterID", gLetterID);
            cmd.Parameters.AddWithValue("@GCrmActivityID", result);
            cmd.Parameters.AddWithValue("@GFormKindID", Guid.Empty);

            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Writes only the result fields and the status of one activity, leaving the rest of the
        /// row as stored. No null strings are replaced here. A null CRMActivityResultDesc, Date or
        /// Time makes its parameter count as not supplied, and the command fails.
        /// </summary>
        public static void UpdateResult(CRMActivityModel CRMActivity, SqlConnection SqlCon = null, 
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName); 
            cmd.CommandText = @"Update dbo.CRMActivity SET 
    GCRMActivityResultID = @GCRMActivityResultID,
    CRMActivityResultDesc = @CRMActivityResultDesc,
    CRMActivityResultDate = @CRMActivityResultDate,
    CRMActivityResultTime = @CRMActivityResultTime,
    CRMActivityStatusCode = @CRMActivityStatusCode
WHERE GCRMActivityID = @GCRMActivityID";
            cmd.Parameters.AddWithValue("@GCRMActivityID", CRMActivity.GCRMActivityID);
            cmd.Parameters.AddWithValue("@GCRMActivityResultID", CRMActivity.GCRMActivityResultID);
            cmd.Parameters.AddWithValue("@CRMActivityResultDesc", CRMActivity.CRMActivityResultDesc);
            cmd.Parameters.AddWithValue("@CRMActivityResultDate", CRMActivity.CRMActivityResultDate);
            cmd.Parameters.AddWithValue("@CRMActivityResultTime", CRMActivity.CRMActivityResultTime);
            cmd.Parameters.AddWithValue("@CRMActivityStatusCode", CRMActivity.CRMActivityStatusCode);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Returns true when the user has at least one activity due before ToDate whose status is
        /// not 3. TOP 1 1 stops at the first match.
        /// </summary>
        public static bool ExistActivity(string uId, string ToDate, SqlConnection SqlCon = null, 
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName); 
            cmd.CommandText =
                "SELECT TOP 1 1 FROM dbo.CRMActivity WHERE [uID] = @uId AND DueDate < @ToDate AND CRMActivityStatusCode <> 3";
            cmd.Parameters.AddWithValue("@uId", uId);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);
            object Result;
            try
            {
                Result = cmd.ExecuteScalar();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            // With no match, ExecuteScalar returns null and the method returns false. A match
            // yields the integer 1, whose text is "1".
            if (Result != null && Result.ToString() == "1")
                return true;
            else
                return false;
        }


        #endregion
    }
}
