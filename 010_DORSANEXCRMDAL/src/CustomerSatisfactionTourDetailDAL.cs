/*
 * Moves customer satisfaction tour detail rows between SQL Server and
 * CustomerSatisfactionTourDetailModel through static methods that keep no state between calls.
 * Reads query View_CustomerSatisfactionTourDetail and turn each row into a model with
 * ConvertDataRowToObject, except SelectAllByDataSet, which returns the raw DataSet. Writes go to
 * the CustomerSatisfactionTourDetail table or to the usp_CustomerSatisfactionTourDetailInsert
 * procedure. Every method gets its command from DorsanexConnectionManager.ConfigureCommand using
 * the optional connection, transaction and database name, and passes the command's connection and
 * the same transaction to CloseConnection once the work is done.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DORSANEX.CRMModel;
using DORSANEX.CommonLibrary;
namespace DORSANEX.CRMDAL
{
    public sealed class CustomerSatisfactionTourDetailDAL
    {
        /// <summary>
        /// Reads the reader's current row by column name, so the row must expose every column named
        /// here; the callers use SELECT * on the view to supply them. Guid, int and decimal columns
        /// are converted only when not DBNull, otherwise the model keeps its default value. String
        /// columns are always assigned, and DBNull.ToString() gives an empty string, so a NULL
        /// Address, for example, becomes "" rather than null.
        /// </summary>
        private static CustomerSatisfactionTourDetailModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CustomerSatisfactionTourDetailModel CSTourDetail = new CustomerSatisfactionTourDetailModel();
            if (iDataReader["GCSTourDetailID"] != DBNull.Value)
                CSTourDetail.GCSTourDetailID = new Guid(iDataReader["GCSTourDetailID"].ToString());

            if (iDataReader["GCustomerSatisfactionTourID"] != DBNull.Value)
                CSTourDetail.GCustomerSatisfactionTourID = new Guid(iDataReader["GCustomerSatisfactionTourID"].ToString());

            CSTourDetail.CSTourNumber = iDataReader["CSTourNumber"].ToString();

            if (iDataReader["GCustomerID"] != DBNull.Value)
                CSTourDetail.GCustomerID = new Guid(iDataReader["GCustomerID"].ToString());

            CSTourDetail.CustNo = iDataReader["CustNo"].ToString();
            CSTourDetail.CustName = iDataReader["CustName"].ToString();
            CSTourDetail.EshterakNo = iDataReader["EshterakNo"].ToString();
            CSTourDetail.Address = iDataReader["Address"].ToString();
            CSTourDetail.CityNameFarsi = iDataReader["CityNameFarsi"].ToString();
            CSTourDetail.CityTelCode = iDataReader["CityTelCode"].ToString();
            CSTourDetail.CompanyName = iDataReader["CompanyName"].ToString();
            CSTourDetail.FaxNo = iDataReader["FaxNo"].ToString();
            CSTourDetail.Mobile = iDataReader["Mobile"].ToString();
            CSTourDetail.Phone = iDataReader["Phone"].ToString();
            CSTourDetail.PostCode = iDataReader["PostCode"].ToString();
            CSTourDetail.PreName = iDataReader["PreName"].ToString();
            CSTourDetail.ProvinceName = iDataReader["ProvinceName"].ToString();
            CSTourDetail.RegistNo = iDataReader["RegistNo"].ToString();
            // TourDate and LastFactorDate are kept as strings in whatever text form the reader's
            // value produces; no date parsing happens.
            CSTourDetail.TourDate = iDataReader["TourDate"].ToString();

            if (iDataReader["RowNo"] != DBNull.Value)
                CSTourDetail.RowNo = int.Parse(iDataReader["RowNo"].ToString());

            if (iDataReader["LastBedehiPrice"] != DBNull.Value)
                CSTourDetail.LastBedehiPrice = decimal.Parse(iDataReader["LastBedehiPrice"].ToString());

            CSTourDetail.LastFactorDate = iDataReader["LastFactorDate"].ToString();


            if (iDataReader["CSTourDetailStatusCode"] != DBNull.Value)
                CSTourDetail.CSTourDetailStatusCode = int.Parse(iDataReader["CSTourDetailStatusCode"].ToString());

            CSTourDetail.CSTourDetailStatusTitle = iDataReader["CSTourDetailStatusTitle"].ToString();

            return CSTourDetail;
        }

        /// <summary>
        /// Inserts one detail row through a stored procedure and returns the new id, which the
        /// procedure supplies. Only the tour id, customer id, dates, row number, debt amount and
        /// status code are sent; CSTourNumber, customer name, address and the other view-only
        /// fields on the model are ignored. Any GCSTourDetailID already set on the model is not
        /// sent either.
        /// </summary>
        public static Guid Insert(CustomerSatisfactionTourDetailModel CSTourDetail, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            SqlCommand SqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            SqlCom.CommandText = "usp_CustomerSatisfactionTourDetailInsert";
            SqlCom.CommandType = CommandType.StoredProcedure;

            // Guid.Empty stands for "no value" and is sent as SQL NULL, so a model built without a
            // tour id inserts NULL rather than the all-zero Guid.
            if (CSTourDetail.GCustomerSatisfactionTourID == Guid.Empty)
                SqlCom.Parameters.AddWithValue("@GCustomerSatisfactionTourID", DBNull.Value);
            else
                SqlCom.Parameters.AddWithValue("@GCustomerSatisfactionTourID", CSTourDetail.GCustomerSatisfactionTourID);

            if (CSTourDetail.GCustomerID == Guid.Empty)
                SqlCom.Parameters.AddWithValue("@GCustomerID", DBNull.Value);
            else
                SqlCom.Parameters.AddWithValue("@GCustomerID", CSTourDetail.GCustomerID);

            // A null date is sent as an empty string, not as NULL, so the column receives "" for a
            // missing date.
            if (CSTourDetail.TourDate == null)
                SqlCom.Parameters.AddWithValue("@TourDate", "");
            else
                SqlCom.Parameters.AddWithValue("@TourDate", CSTourDetail.TourDate);

            // RowNo, LastBedehiPrice and the status code have no empty check and are always sent
            // as they are, including 0.
            SqlCom.Parameters.AddWithValue("@RowNo", CSTourDetail.RowNo);
            SqlCom.Parameters.AddWithValue("@LastBedehiPrice", CSTourDetail.LastBedehiPrice);

            if (CSTourDetail.LastFactorDate == null)
                SqlCom.Parameters.AddWithValue("@LastFactorDate", "");
            else
                SqlCom.Parameters.AddWithValue("@LastFactorDate", CSTourDetail.LastFactorDate);

            SqlCom.Parameters.AddWithValue("@CSTourDetailStatusCode", CSTourDetail.CSTourDetailStatusCode);

            // The procedure must return the new id as its first column. A NULL or empty result
            // makes new Guid throw.
            Guid CustomerTourID;
            try
            {
                CustomerTourID = new Guid(Convert.ToString(SqlCom.ExecuteScalar()));
            }
            finally
            {
                // The connection is closed after the scalar has been read, or when reading it
                // fails. The helper also receives sqlTran, so closing can depend on whether a
                // transaction is in use.
                DorsanexConnectionManager.CloseConnection(SqlCom.Connection, sqlTran);
            }

            return CustomerTourID;
        }


        /// <summary>
        /// Returns the detail row with this id, or null when no row matches. Only the first row is
        /// read; any further matches are left unread.
        /// </summary>
        public static CustomerSatisfactionTourDetailModel Select(Guid GCSTourDetailID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            SqlCommand SqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            SqlCom.CommandText = "SELECT * FROM View_CustomerSatisfactionTourDetail WHERE GCSTourDetailID = @GCSTourDetailID";
            SqlCom.Parameters.AddWithValue("@GCSTourDetailID", GCSTourDetailID);

            IDataReader iDataReader = null;
            CustomerSatisfactionTourDetailModel CSTourDetail = null;
            try
            {
                iDataReader = SqlCom.ExecuteReader();
                if (iDataReader.Read())
                {
                    CSTourDetail = ConvertDataRowToObject(iDataReader);
                }
            }
            finally
            {
                // The reader is closed before the connection is handed to CloseConnection, so the
                // connection is never released while this reader still holds it. The null check
                // covers ExecuteReader throwing before a reader exists.
                if (iDataReader != null)
                    iDataReader.Close();

                DorsanexConnectionManager.CloseConnection(SqlCom.Connection, sqlTran);
            }

            return CSTourDetail;
        }


        /// <summary>
        /// Returns every detail row in the given status, or an empty list when none match. The
        /// query has no ORDER BY, so the order of rows is whatever the database returns.
        /// </summary>
        public static List<CustomerSatisfactionTourDetailModel> SelectByCSTourDetailStatusCode(int StatusCode, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            SqlCommand SqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            SqlCom.CommandText = "SELECT * FROM View_CustomerSatisfactionTourDetail WHERE CSTourDetailStatusCode = @CSTourDetailStatusCode";
            SqlCom.Parameters.AddWithValue("@CSTourDetailStatusCode", StatusCode);
            List<CustomerSatisfactionTourDetailModel> CSTourDetailList = new List<CustomerSatisfactionTourDetailModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = SqlCom.ExecuteReader();

                while (iDataReader.Read())
                {
                    CSTourDetailList.Add(ConvertDataRowToObject(iDataReader));
                }
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();

                DorsanexConnectionManager.CloseConnection(SqlCom.Connection, sqlTran);
            }

            return CSTourDetailList;
        }

        /// <summary>
        /// Returns all detail rows of one tour sorted by RowNo, or an empty list for an unknown
        /// tour. For rows with RowNo 3, 1 and 2, the list comes back in the order 1, 2, 3.
        /// </summary>
        public static List<CustomerSatisfactionTourDetailModel> SelectByGCSTourID(Guid GCustomerSatisfactionTourID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
          
            SqlCommand SqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            SqlCom.CommandText = "SELECT * FROM View_CustomerSatisfactionTourDetail WHERE GCustomerSatisfactionTourID = @GCustomerSatisfactionTourID ORDER BY RowNo";
            SqlCom.Parameters.AddWithValue("@GCustomerSatisfactionTourID", GCustomerSatisfactionTourID);
            
            IDataReader iDataReader = null;
            List<CustomerSatisfactionTourDetailModel> CSTourDetailList = new List<CustomerSatisfactionTourDetailModel>();
            try
            {
                iDataReader = SqlCom.ExecuteReader();

                while (iDataReader.Read())
                {
                    CSTourDetailList.Add(ConvertDataRowToObject(iDataReader));
                }
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();

                DorsanexConnectionManager.CloseConnection(SqlCom.Connection, sqlTran);
            }

            return CSTourDetailList;
        }


        /// <summary>
        /// Deletes a single detail row by its id. The affected-row count from ExecuteNonQuery is
        /// discarded, so an id that matches nothing completes without error.
        /// </summary>
        public static void Delete(Guid GCSTourDetailID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            SqlCommand SqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            SqlCom.CommandText = "Delete From CustomerSatisfactionTourDetail Where GCSTourDetailID = @GCSTourDetailID";
            SqlCom.Parameters.AddWithValue("@GCSTourDetailID", GCSTourDetailID);
            try
            {
                SqlCom.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(SqlCom.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Deletes every detail row that belongs to the given tour in one statement, leaving the
        /// tour row itself untouched. A tour with no details deletes nothing and does not raise an
        /// error.
        /// </summary>
        public static void DeleteByGCustomerSatisfactionTourID(Guid GCustomerSatisfactionTourID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            SqlCommand SqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            SqlCom.CommandText = "DELETE FROM CustomerSatisfactionTourDetail " +
                                 "WHERE GCustomerSatisfactionTourID = @GCustomerSatisfactionTourID ";
            SqlCom.Parameters.AddWithValue("@GCustomerSatisfactionTourID", GCustomerSatisfactionTourID);
            try
            {
                SqlCom.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(SqlCom.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Returns the same rows as SelectByGCSTourID as a DataSet rather than models, so the
        /// columns keep their database types instead of going through ConvertDataRowToObject. The
        /// query has no ORDER BY, so the rows are not guaranteed to be sorted by RowNo.
        /// </summary>
        public static DataSet SelectAllByDataSet(Guid GCustomerSatisfactionTourID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            SqlCommand SqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            SqlCom.CommandText = "SELECT * FROM View_CustomerSatisfactionTourDetail WHERE GCustomerSatisfactionTourID = @GCustomerSatisfactionTourID";
            SqlCom.Parameters.AddWithValue("@GCustomerSatisfactionTourID", GCustomerSatisfactionTourID);

            DataSet myDataSet = DorsanexConnectionManager.ExecuteDataset(SqlCom);
            // CloseConnection runs only after ExecuteDataset has returned.
            DorsanexConnectionManager.CloseConnection(SqlCom.Connection, sqlTran);

            return myDataSet;
        }

        /// <summary>
        /// Writes only the status code; GCSTourDetailID selects the row, and every other field on
        /// the model is ignored. An id that matches no row updates nothing and does not raise an
        /// error.
        /// </summary>
        public static void UpdateStatus(CustomerSatisfactionTourDetailModel CSTourDetail, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand SqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            SqlCom.CommandText = "UPDATE CustomerSatisfactionTourDetail SET CSTourDetailStatusCode = @CSTourDetailStatusCode WHERE GCSTourDetailID = @GCSTourDetailID";
            SqlCom.Parameters.AddWithValue("@GCSTourDetailID", CSTourDetail.GCSTourDetailID);
            SqlCom.Parameters.AddWithValue("@CSTourDetailStatusCode", CSTourDetail.CSTourDetailStatusCode);
            try
            {
                SqlCom.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(SqlCom.Connection, sqlTran);
            }
        }
    }
}
