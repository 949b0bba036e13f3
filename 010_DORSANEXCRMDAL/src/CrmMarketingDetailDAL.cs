/*
 * Maps the rows that attach a customer and a potential customer to a marketing campaign, through
 * stored procedures keyed by GUID. Each method builds a command from
 * DorsanexConnectionManager.ConfigureCommand, runs one procedure and hands the command's
 * connection and the caller's transaction to CloseConnection in a finally block. Reads share
 * ConvertDataRowToObject; SelectAllByCrmMarketingID then reads extra customer columns on top, and
 * it is the only method here that fills those fields. A detail row points to its campaign through
 * GCrmMarketingID, the GUID that CrmMarketingDAL.Insert returns, and DeleteByCrmMarketingID clears
 * all of a campaign's rows in one call.
 */
using DORSANEX.CommonLibrary;
using DORSANEX.CRMModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Holds no fields, so calls share nothing except what the caller passes in SqlCon and sqlTran.
    /// </summary>
    public sealed class CrmMarketingDetailDAL
    {
        /// <summary>
        /// Builds the base model from the columns every detail procedure here must return. The
        /// integer ID and all four GUID columns must be non-NULL: a NULL arrives as an empty string
        /// and Int32.Parse or the Guid constructor throws FormatException, so a row lacking
        /// GCustomerID or GCrmPotentialCustomerID cannot be mapped.
        /// </summary>
        private static CrmMarketingDetailModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CrmMarketingDetailModel crmMarketingDetailModel = new CrmMarketingDetailModel();

            crmMarketingDetailModel.CrmMarketingDetailID = Int32.Parse(iDataReader["CrmMarketingDetailID"].ToString());
            crmMarketingDetailModel.GCrmMarketingDetailID = new Guid(iDataReader["GCrmMarketingDetailID"].ToString());
            crmMarketingDetailModel.GCrmMarketingID = new Guid(iDataReader["GCrmMarketingID"].ToString());
            crmMarketingDetailModel.GCustomerID = new Guid(iDataReader["GCustomerID"].ToString());
            crmMarketingDetailModel.GCrmPotentialCustomerID = new Guid(iDataReader["GCrmPotentialCustomerID"].ToString());
            crmMarketingDetailModel.CustName = iDataReader["CustName"].ToString();
            crmMarketingDetailModel.CompanyName = iDataReader["CompanyName"].ToString();
            crmMarketingDetailModel.Phone = iDataReader["Phone"].ToString();
            crmMarketingDetailModel.FaxNo = iDataReader["FaxNo"].ToString();
            crmMarketingDetailModel.Semat = iDataReader["Semat"].ToString();
            crmMarketingDetailModel.Address = iDataReader["Address"].ToString();
            // NULL and empty titles both compare equal to String.Empty after ToString, so either
            // shows as "-"; a title such as "Retail" passes through unchanged.
            if (iDataReader["CrmIndustryTitle"].ToString() == String.Empty)
            {
                crmMarketingDetailModel.CrmIndustryTitle = "-";
            }
            else
            {
                crmMarketingDetailModel.CrmIndustryTitle = iDataReader["CrmIndustryTitle"].ToString();
            }
            
            return crmMarketingDetailModel;
        }

        /// <summary>
        /// Links one campaign to a customer and a potential customer and returns the new detail
        /// row's GUID. Both customer parameters are non-nullable Guids, so NULL cannot be sent for
        /// either; Guid.Empty goes as an ordinary value.
        /// </summary>
        public static Guid Insert(
                Guid GcrmMarketingID,
                Guid GcustomerID,
                Guid GcrmPotentialCustomerID,
                SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_CrmMarketingDetailInsert";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.AddWithValue("@GCrmMarketingID", GcrmMarketingID);
            sqlCommand.Parameters.AddWithValue("@GCustomerID", GcustomerID);
            sqlCommand.Parameters.AddWithValue("@GCrmPotentialCustomerID", GcrmPotentialCustomerID);
            

            Guid Id;
            try
            {
                // The procedure must select the new GUID as the first column of its first row; a
                // null scalar throws on ToString.
                Id = new Guid(sqlCommand.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
            return Id;
        }

        /// <summary>
        /// Returns null when no row matches. Only the base columns are mapped, so CustNo, Mobile
        /// and the other extra fields stay at their defaults.
        /// </summary>
        public static CrmMarketingDetailModel Select(
            Guid GcrmMarketingDetailID,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_CrmMarketingDetailSelect";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.AddWithValue("@GCrmMarketingDetailID", GcrmMarketingDetailID);

            CrmMarketingDetailModel crmMarketingDetailModel = null;
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCommand.ExecuteReader();
                if (iDataReader.Read())
                    crmMarketingDetailModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
            return crmMarketingDetailModel;
        }
        /// <summary>
        /// Lists one campaign's detail rows together with extra customer columns. Every row must
        /// also carry CustNo through RegisterDate, because the reader's name indexer throws
        /// IndexOutOfRangeException for a column the result set lacks.
        /// </summary>
        public static List<CrmMarketingDetailModel> SelectAllByCrmMarketingID(Guid GcrmMarketingID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_CrmMarketingDetailSelectAllByCrmMarketingID";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.AddWithValue("@GCrmMarketingID", GcrmMarketingID);

            List<CrmMarketingDetailModel> crmMarketingDetailModelContainer = new List<CrmMarketingDetailModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCommand.ExecuteReader();

                while (iDataReader.Read())
                {
                    CrmMarketingDetailModel crmMarketingDetailModel = ConvertDataRowToObject(iDataReader);
                    // These fields are set only here, after the shared mapping; Select and
                    // SelectAll leave them unset, so code that needs them has to use this method.
                    crmMarketingDetailModel.CustNo = iDataReader["CustNo"].ToString();
                    crmMarketingDetailModel.Mobile = iDataReader["Mobile"].ToString();
                    crmMarketingDetailModel.EshterakNo = iDataReader["EshterakNo"].ToString();
                    crmMarketingDetailModel.EconomNo = iDataReader["EconomNo"].ToString();
                    crmMarketingDetailModel.RegistNo = iDataReader["RegistNo"].ToString();
                    crmMarketingDetailModel.PostCode = iDataReader["PostCode"].ToString();
                    crmMarketingDetailModel.Email = iDataReader["Email"].ToString();
                    crmMarketingDetailModel.WebSite = iDataReader["WebSite"].ToString();
                    crmMarketingDetailModel.CustDesc = iDataReader["CustDesc"].ToString();
                    crmMarketingDetailModel.CityTelCode = iDataReader["CityTelCode"].ToString();
                    crmMarketingDetailModel.PreName = iDataReader["PreName"].ToString();
                    // BirthDate and RegisterDate are copied as text without parsing, so whatever
                    // format the column yields, or "" for NULL, reaches the model.
                    crmMarketingDetailModel.BirthDate = iDataReader["BirthDate"].ToString();
                    crmMarketingDetailModel.RegisterDate = iDataReader["RegisterDate"].ToString();
                    crmMarketingDetailModelContainer.Add(crmMarketingDetailModel);
                }
            }
            finally
            {
                // Closing the reader before CloseConnection frees a shared connection; without
                // multiple active result sets a connection allows only one open reader.
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
            return crmMarketingDetailModelContainer;
        }
        /// <summary>
        /// Returns the detail rows of every campaign with base columns only; an empty table gives
        /// an empty list.
        /// </summary>
        public static List<CrmMarketingDetailModel> SelectAll(
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_CrmMarketingDetailSelectAll";
            sqlCommand.CommandType = CommandType.StoredProcedure;

            List<CrmMarketingDetailModel> crmMarketingDetailModelContainer = new List<CrmMarketingDetailModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCommand.ExecuteReader();
                while (iDataReader.Read())
                    crmMarketingDetailModelContainer.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
            return crmMarketingDetailModelContainer;
        }
        /// <summary>
        /// Rewrites every link field of one detail row, so passing a different GcrmMarketingID
        /// moves the row to another campaign. The row count is discarded, so an unknown
        /// GcrmMarketingDetailID goes unreported.
        /// </summary>
        public static void Update(Guid GcrmMarketingDetailID,
                                  Guid GcrmMarketingID,
                                  Guid GcustomerID,
                                  Guid GcrmPotentialCustomerID,
                SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_CrmMarketingDetailUpdate";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.AddWithValue("@GCrmMarketingDetailID", GcrmMarketingDetailID);
            sqlCommand.Parameters.AddWithValue("@GCrmMarketingID", GcrmMarketingID);
            sqlCommand.Parameters.AddWithValue("@GCustomerID", GcustomerID);
            sqlCommand.Parameters.AddWithValue("@GCrmPotentialCustomerID", GcrmPotentialCustomerID);
            

            try
            {
                sqlCommand.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
        }
        /// <summary>
        /// Removes one detail row by its own GUID; the affected-row count is discarded, so a
        /// missing row raises nothing here.
        /// </summary>
        public static void Delete(Guid GcrmMarketingDetailID,
                SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_CrmMarketingDetailDelete";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.AddWithValue("@GCrmMarketingDetailID", GcrmMarketingDetailID);

            try
            {
                sqlCommand.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Removes every detail row of one campaign in a single procedure call. Passing the same
        /// SqlCon and sqlTran as the matching CrmMarketingDAL.Delete call puts both deletions in
        /// one transaction, so they commit or roll back together.
        /// </summary>
        public static void DeleteByCrmMarketingID(
                Guid GcrmMarketingID,
                SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_CrmMarketingDetailDeleteByCrmMarketingID";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.AddWithValue("@GCrmMarketingID", GcrmMarketingID);

            try
            {
                sqlCommand.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
        }
    }
}
