/*
 * Maps potential-customer rows between SQL Server stored procedures and CrmPotentialCustomerModel
 * objects. Every public method takes the same three optional trailing arguments and builds its
 * command through ConfigureCommand from them. It then sets the procedure name and parameters and
 * runs the command. In a finally block it passes the command's connection and the transaction to
 * CloseConnection, so this step runs whether the call succeeds or throws. Reads go through
 * ConvertDataRowToObject, which turns one reader row into a model; Select keeps only the first row
 * and SelectAll keeps every row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Has only static members and no fields, so calls share nothing except the connection and
    /// transaction a caller passes in.
    /// </summary>
    public sealed class CrmPotentialCustomerDAL
    {
        /// <summary>
        /// Reads every column as text through ToString and then parses it. A NULL column arrives as
        /// DBNull, whose text is empty, so the string fields become empty strings while the int,
        /// Guid, byte and bool fields throw FormatException. A CallStatus or Ranking above 255
        /// throws OverflowException. bool.Parse accepts text such as True or False, which is what a
        /// SQL bit value gives.
        /// </summary>
        private static CrmPotentialCustomerModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CrmPotentialCustomerModel crmPotentialCustomerModel = new CrmPotentialCustomerModel();
            crmPotentialCustomerModel.CrmPotentialCustomerID = int.Parse(iDataReader["CrmPotentialCustomerID"].ToString());
            crmPotentialCustomerModel.GCrmPotentialCustomerID = new Guid(iDataReader["GCrmPotentialCustomerID"].ToString());
            crmPotentialCustomerModel.CustomerName = iDataReader["CustomerName"].ToString();
            crmPotentialCustomerModel.CompanyName = iDataReader["CompanyName"].ToString();
            crmPotentialCustomerModel.Post = iDataReader["Post"].ToString();
            crmPotentialCustomerModel.Tel = iDataReader["Tel"].ToString();
            crmPotentialCustomerModel.Fax = iDataReader["Fax"].ToString();
            crmPotentialCustomerModel.Mobile = iDataReader["Mobile"].ToString();
            crmPotentialCustomerModel.GCitiesID = new Guid(iDataReader["GCitiesID"].ToString());
            // CityNameFarsi, and further down CrmIndustryTitle, are read but never sent by Insert
            // or Update, so the reading procedures must return them alongside the table's own
            // columns. A result set without one of these names makes the reader's indexer throw.
            crmPotentialCustomerModel.CityNameFarsi = iDataReader["CityNameFarsi"].ToString();
            crmPotentialCustomerModel.Email = iDataReader["Email"].ToString();
            crmPotentialCustomerModel.Website = iDataReader["Website"].ToString();
            crmPotentialCustomerModel.Address = iDataReader["Address"].ToString();
            crmPotentialCustomerModel.CallStatus = byte.Parse(iDataReader["CallStatus"].ToString());
            crmPotentialCustomerModel.Ranking = byte.Parse(iDataReader["Ranking"].ToString());
            crmPotentialCustomerModel.CallWithEmailSend = bool.Parse(iDataReader["CallWithEmailSend"].ToString());
            crmPotentialCustomerModel.CallWithTel = bool.Parse(iDataReader["CallWithTel"].ToString());
            crmPotentialCustomerModel.CallWithFax = bool.Parse(iDataReader["CallWithFax"].ToString());
            crmPotentialCustomerModel.CallWithLetter = bool.Parse(iDataReader["CallWithLetter"].ToString());
            crmPotentialCustomerModel.Description = iDataReader["Description"].ToString();
            crmPotentialCustomerModel.GCrmIndustryID = new Guid(iDataReader["GCrmIndustryID"].ToString());
            crmPotentialCustomerModel.CrmIndustryTitle = iDataReader["CrmIndustryTitle"].ToString();
            return crmPotentialCustomerModel;
        }
        /// <summary>
        /// Sends all eighteen values to the insert procedure and returns the Guid it yields. The
        /// int CrmPotentialCustomerID is not returned, so a caller that needs it has to Select by
        /// the returned Guid.
        /// </summary>
        public static Guid Insert(
            string customerName,
            string companyName,
            string post,
            string tel,
            string fax,
            string mobile,
            Guid GcitiesID,
            string email,
            string website,
            string address,
            byte callStatus,
            byte ranking,
            bool callWithEmailSend,
            bool callWithTel,
            bool callWithFax,
            bool callWithLetter,
            string description,
            Guid GcrmIndustryID,
            SqlConnection SqlCon = null,
            SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            // Built from the caller's connection, transaction and database name. The defaults of
            // null, null and an empty name are passed on unchanged, and what ConfigureCommand does
            // with them decides which connection is used.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CrmPotentialCustomerInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            // AddWithValue infers each SQL type from the .NET value. A null string gives a
            // parameter whose Value is null, which SqlClient sends as not supplied rather than as
            // SQL NULL, so the procedure either uses its default or reports a missing parameter.
            cmd.Parameters.AddWithValue("@CustomerName", customerName);
            cmd.Parameters.AddWithValue("@CompanyName", companyName);
            cmd.Parameters.AddWithValue("@Post", post);
            cmd.Parameters.AddWithValue("@Tel", tel);
            cmd.Parameters.AddWithValue("@Fax", fax);
            cmd.Parameters.AddWithValue("@Mobile", mobile);
            cmd.Parameters.AddWithValue("@GCitiesID", GcitiesID);
            cmd.Parameters.AddWithValue("@Email", email);
            cmd.Parameters.AddWithValue("@Website", website);
            cmd.Parameters.AddWithValue("@Address", address);
            // A byte maps to tinyint, so callStatus and ranking cover 0 to 255 on both sides,
            // matching the byte.Parse used when reading.
            cmd.Parameters.AddWithValue("@CallStatus", callStatus);
            cmd.Parameters.AddWithValue("@Ranking", ranking);
            cmd.Parameters.AddWithValue("@CallWithEmailSend", callWithEmailSend);
            cmd.Parameters.AddWithValue("@CallWithTel", callWithTel);
            cmd.Parameters.AddWithValue("@CallWithFax", callWithFax);
            cmd.Parameters.AddWithValue("@CallWithLetter", callWithLetter);
            cmd.Parameters.AddWithValue("@Description", description);
            cmd.Parameters.AddWithValue("@GCrmIndustryID", GcrmIndustryID);
            // The procedure must return the new key as its first column of the first row. A null
            // or non-GUID result makes this line throw; the connection is closed all the same.
            Guid guid;
            try
            {
                guid = new Guid(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return guid;
        }
        /// <summary>
        /// Returns the model built from the first row the procedure yields, or null when it yields
        /// none; any further rows are ignored.
        /// </summary>
        public static CrmPotentialCustomerModel Select(Guid GcrmPotentialCustomerID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CrmPotentialCustomerSelect";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCrmPotentialCustomerID", GcrmPotentialCustomerID);
            IDataReader dataReader = null;
            CrmPotentialCustomerModel crmPotentialCustomerModel = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                if (dataReader.Read())
                    crmPotentialCustomerModel = ConvertDataRowToObject(dataReader);
            }
            finally
            {
                // The reader is null only when ExecuteReader threw, and this check stops the
                // finally block from raising a NullReferenceException that would hide that error.
                // The reader is closed before the connection is passed to CloseConnection.
                if (dataReader != null) dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return crmPotentialCustomerModel;
        }
        /// <summary>
        /// Returns a new list with one model per row, in the order the procedure returns them. With
        /// no rows the list is empty, never null. A row that fails to convert throws, and no
        /// partial list is returned.
        /// </summary>
        public static List<CrmPotentialCustomerModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CrmPotentialCustomerSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;
            List<CrmPotentialCustomerModel> crmPotentialCustomerModelList = new List<CrmPotentialCustomerModel>();
            IDataReader dataReader = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                while (dataReader.Read())
                    crmPotentialCustomerModelList.Add(ConvertDataRowToObject(dataReader));
            }
            finally
            {
                if (dataReader != null) dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return crmPotentialCustomerModelList;
        }
        /// <summary>
        /// Sends every field together with the key, so a caller that changes one field still has to
        /// pass the current values of the rest, for example those from Select.
        /// </summary>
        public static void Update(
            Guid GcrmPotentialCustomerID,
            string customerName,
            string companyName,
            string post,
            string tel,
            string fax,
            string mobile,
            Guid GcitiesID,
            string email,
            string website,
            string address,
            byte callStatus,
            byte ranking,
            bool callWithEmailSend,
            bool callWithTel,
            bool callWithFax,
            bool callWithLetter,
            string description,
            Guid GcrmIndustryID,
            SqlConnection SqlCon = null,
            SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CrmPotentialCustomerUpdate";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCrmPotentialCustomerID", GcrmPotentialCustomerID);
            cmd.Parameters.AddWithValue("@CustomerName", customerName);
            cmd.Parameters.AddWithValue("@CompanyName", companyName);
            cmd.Parameters.AddWithValue("@Post", post);
            cmd.Parameters.AddWithValue("@Tel", tel);
            cmd.Parameters.AddWithValue("@Fax", fax);
            cmd.Parameters.AddWithValue("@Mobile", mobile);
            cmd.Parameters.AddWithValue("@GCitiesID", GcitiesID);
            cmd.Parameters.AddWithValue("@Email", email);
            cmd.Parameters.AddWithValue("@Website", website);
            cmd.Parameters.AddWithValue("@Address", address);
            cmd.Parameters.AddWithValue("@CallStatus", callStatus);
            cmd.Parameters.AddWithValue("@Ranking", ranking);
            cmd.Parameters.AddWithValue("@CallWithEmailSend", callWithEmailSend);
            cmd.Parameters.AddWithValue("@CallWithTel", callWithTel);
            cmd.Parameters.AddWithValue("@CallWithFax", callWithFax);
            cmd.Parameters.AddWithValue("@CallWithLetter", callWithLetter);
            cmd.Parameters.AddWithValue("@Description", description);
            cmd.Parameters.AddWithValue("@GCrmIndustryID", GcrmIndustryID);
            try
            {
                // The affected-row count is discarded, so an unknown key passes without notice
                // unless the procedure itself raises an error.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }
        /// <summary>
        /// Forwards only the Guid key. As with Update, nothing reports whether a row matched.
        /// </summary>
        public static void Delete(Guid GcrmPotentialCustomerID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CrmPotentialCustomerDelete";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCrmPotentialCustomerID", GcrmPotentialCustomerID);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }
    }
}
