/*
 * Stores and loads records of products bought by customers, each of which may carry sale-factor
 * detail and master Guids. Every data method builds its command through ConfigureCommand and
 * releases it in a finally block through CloseConnection along with the caller's transaction. Some
 * methods call usp_CustomerProduct* procedures and others run inline SQL. All read paths go
 * through the single ConvertDataRowToObject, which takes the product number and name from KalaNo
 * and KalaName columns. Any query or procedure that feeds it must therefore return those two
 * columns alongside the CustomerProduct columns. Besides whole-row insert, update, select and
 * delete, narrower operations keyed by sale-factor Guids relink one row to a detail and delete or
 * list all rows under a master.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;
namespace DORSANEX.CRMDAL
{
    public sealed class CustomerProductDAL
    {
        /// <summary>
        /// Reads columns by name from the current row. GCustomerProductID, GCustomerID, GProductID,
        /// BuyPrice and StatusCode are read unguarded, so a DBNull in any of them throws when
        /// parsed. BuyDate, Description, KalaNo and KalaName are taken as text, so a null there
        /// becomes an empty string.
        /// </summary>
        static CustomerProductModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CustomerProductModel res = new CustomerProductModel();
			res.GCustomerProductID = new Guid(iDataReader["GCustomerProductID"].ToString());
            res.GCustomerProductID = new Guid(iDataReader["GCustomerProductID"].ToString());
            res.GCustomerID = new Guid(iDataReader["GCustomerID"].ToString());
            res.GProductID = new Guid(iDataReader["GProductID"].ToString());
            res.ProductNo = iDataReader["KalaNo"].ToString();
            res.ProductName = iDataReader["KalaName"].ToString();
			res.BuyDate = iDataReader["BuyDate"].ToString();
            // BuyPrice is written out and parsed back under the same current culture, so a value
            // such as 1234.5 comes through unchanged.
            res.BuyPrice = decimal.Parse(iDataReader["BuyPrice"].ToString());
			// byte.Parse accepts only 0 to 255. A stored 300 throws OverflowException, and a
			// negative value fails as well.
			res.StatusCode = byte.Parse(iDataReader["StatusCode"].ToString());
			res.Description = iDataReader["Description"].ToString();
            // Quantity and the two sale-factor Guids are checked for DBNull first. When they are
            // null, the model properties are left unassigned instead of being parsed from an empty
            // string.
            if (iDataReader["Quantity"] != DBNull.Value) res.Quantity = decimal.Parse(iDataReader["Quantity"].ToString());
            if (iDataReader["GSaleFactorDetailID"] != DBNull.Value) res.GSaleFactorDetailID = new Guid(iDataReader["GSaleFactorDetailID"].ToString());
            if (iDataReader["GSaleFactorMasterID"] != DBNull.Value) res.GSaleFactorMasterID = new Guid(iDataReader["GSaleFactorMasterID"].ToString());
            return res;
        }
        /// <summary>
        /// Sends every field as a procedure parameter and returns the new row's Guid. The Guid and
        /// decimal arguments are passed exactly as given; none is turned into a SQL NULL here, so
        /// the stored values are whatever the caller supplies.
        /// </summary>
        public static Guid Insert(Guid GcustomerID, Guid GproductID, string buyDate, decimal buyPrice, byte statusCode, string desc, decimal quantity, Guid GsaleFatorDetailID, Guid GsaleFactorMasterID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
			SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
			cmd.CommandText = "usp_CustomerProductInsert";
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.AddWithValue("@GCustomerID", GcustomerID);
            cmd.Parameters.AddWithValue("@GProductID", GproductID);
			// BuyDate travels as a string, so its format is whatever the caller produced, and the
			// procedure receives that text unchanged.
			cmd.Parameters.AddWithValue("@BuyDate", buyDate);
			cmd.Parameters.AddWithValue("@BuyPrice", buyPrice);
			cmd.Parameters.AddWithValue("@StatusCode", statusCode);
			cmd.Parameters.AddWithValue("@Description", desc);
            cmd.Parameters.AddWithValue("@Quantity", quantity);
            cmd.Parameters.AddWithValue("@GSaleFactorDetailID", GsaleFatorDetailID);
            cmd.Parameters.AddWithValue("@GSaleFactorMasterID", GsaleFactorMasterID);


            // @GCompanyID and @VisitorName do not come from the caller but are filled with fixed
            // values. The procedure must declare both names, or SQL Server rejects the call.
            cmd.Parameters.AddWithValue("@GCompanyID", new Guid());
            cmd.Parameters.AddWithValue("@VisitorName", "");

			// The new row's Guid comes back as the scalar result. A null result throws, and the
			// connection is still closed.
            Guid GcustomerProductID;
            try
            {
                GcustomerProductID = new Guid(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return GcustomerProductID;
		}
        /// <summary>
        /// Returns null if no row matches, and otherwise maps only the first row. The procedure's
        /// result must include KalaNo and KalaName, because the shared converter reads them
        /// unconditionally.
        /// </summary>
        public static CustomerProductModel Select(Guid GcustomerProductID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
			SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
			cmd.CommandText = "usp_CustomerProductSelect";
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.AddWithValue("@GCustomerProductID", GcustomerProductID);
            IDataReader reader = null;
            CustomerProductModel res = null;
            try
            {
                reader = cmd.ExecuteReader();
                if (reader.Read()) res = ConvertDataRowToObject(reader);
            }
            finally
            {
                if (reader != null) reader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return res;
		}
        /// <summary>
        /// Returns an empty list when no rows come back. Each row must carry every column the
        /// converter reads, including KalaNo and KalaName.
        /// </summary>
        public static List<CustomerProductModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
			SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
			cmd.CommandText = "usp_CustomerProductSelectAll";
			cmd.CommandType = CommandType.StoredProcedure;
            List<CustomerProductModel> res = new List<CustomerProductModel>();
            IDataReader reader = null;
            try
            {
                reader = cmd.ExecuteReader();
                while (reader.Read()) res.Add(ConvertDataRowToObject(reader));
            }
            finally
            {
                if (reader != null) reader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return res;
		}
        public static void Update(Guid GcustomerProductID, Guid GcustomerID, Guid GproductID, string buyDate, decimal buyPrice, byte statusCode, string desc, decimal quantity, Guid GsaleFactorDetailID, Guid GsaleFactorMasterID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
			SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
			cmd.CommandText = "usp_CustomerProductUpdate";
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.AddWithValue("@GCustomerProductID", GcustomerProductID);
			cmd.Parameters.AddWithValue("@GCustomerID", GcustomerID);
			cmd.Parameters.AddWithValue("@GProductID", GproductID);
			cmd.Parameters.AddWithValue("@BuyDate", buyDate);
			cmd.Parameters.AddWithValue("@BuyPrice", buyPrice);
			cmd.Parameters.AddWithValue("@StatusCode", statusCode);
			cmd.Parameters.AddWithValue("@Description", desc);
            cmd.Parameters.AddWithValue("@Quantity", quantity);
            cmd.Parameters.AddWithValue("@GSaleFactorDetailID", GsaleFactorDetailID);
            cmd.Parameters.AddWithValue("@GSaleFactorMasterID", GsaleFactorMasterID);
            cmd.Parameters.AddWithValue("@VisitorName", "");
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
		/// Removes one product row by its Guid through the stored procedure, and the row count is
		/// discarded.
		/// </summary>
		public static void Delete(Guid GcustomerProductID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
			SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
			cmd.CommandText = "usp_CustomerProductDelete";
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.AddWithValue("@GCustomerProductID", GcustomerProductID);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
		}

        public static object SelectAllByCustomer(Guid GcustomerID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CustomerProductSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;
            List<CustomerProductModel> res = new List<CustomerProductModel>();
            cmd.Parameters.AddWithValue("@GCustomerID", GcustomerID);
            IDataReader reader = null;
            try
            {
                reader = cmd.ExecuteReader();
                while (reader.Read()) res.Add(ConvertDataRowToObject(reader));
            }
            finally
            {
                if (reader != null) reader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return res;
        }
        /// <summary>
        /// Changes only GSaleFactorDetailID on one row with inline SQL, leaving every other column
        /// untouched, including GSaleFactorMasterID. If no row has the given GCustomerProductID,
        /// the update affects nothing and raises no error.
        /// </summary>
        public static void UpdateSaleFactorDetail(Guid GSaleFactorDetailID, Guid GCustomerProductID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string sql = "Update CustomerProduct Set GSaleFactorDetailID = @GSaleFactorDetailID Where GCustomerProductID = @GCustomerProductID";
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@GSaleFactorDetailID", GSaleFactorDetailID);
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
        /// Deletes every CustomerProduct row tied to one sale-factor master in a single statement.
        /// Finding no matching rows is not an error.
        /// </summary>
        public static void DeleteByMasterFactorID(Guid GsaleFactorMasterID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string sql = "Delete From CustomerProduct Where GSaleFactorMasterID = @GSaleFactorMasterID";
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@GSaleFactorMasterID", GsaleFactorMasterID);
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
        /// Lists the product rows under one sale-factor master with inline SQL; being internal, it
        /// can be called only from this assembly. The inner join to View_KalaService drops any
        /// product row with no matching view row. The view supplies the KalaNo and KalaName the
        /// converter needs, while vahed1 is selected but never read.
        /// </summary>
        internal static List<CustomerProductModel> SelectByMasterFactorID(Guid GsaleFactorMasterID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string sql = @" SELECT     dbo.CustomerProduct.*,
                                    dbo.View_KalaService.KalaNo, dbo.View_KalaService.KalaName, dbo.View_KalaService.vahed1
                                FROM         dbo.CustomerProduct INNER JOIN
                                    dbo.View_KalaService ON dbo.CustomerProduct.ProductID = dbo.View_KalaService.KalaID
                                Where  dbo.CustomerProduct.GSaleFactorMasterID = @GSaleFactorMasterID";
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = sql;
            List<CustomerProductModel> res = new List<CustomerProductModel>();
            cmd.Parameters.AddWithValue("@GSaleFactorMasterID", GsaleFactorMasterID);
            IDataReader reader = null;
            try
            {
                reader = cmd.ExecuteReader();
                while (reader.Read()) res.Add(ConvertDataRowToObject(reader));
            }
            finally
            {
                if (reader != null) reader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return res;
        }
    }
}
