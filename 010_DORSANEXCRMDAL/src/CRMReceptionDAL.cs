/*
 * Maps after-sales service reception records between CRMReceptionModel objects and SQL Server,
 * through stored procedures and inline SQL. Every public method follows the same pattern: get a
 * command from the shared ConfigureCommand helper with the optional connection, transaction and
 * database name, add parameters, execute, and hand the connection and transaction to
 * CloseConnection in a finally block. The readers funnel rows through ConvertDataRowToObject or
 * ConvertDataRowToObjectWithDetail, so each query must return every column those mappers read. A
 * separate group reads and upserts the one-per-reception CRMReceptionSend row.
 */
#region Using
using System;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;
using DORSANEX.CRMModel;
using System.Collections.Generic;



#endregion

namespace DORSANEX.CRMDAL
{
    #region ClassInfo
    /***********************************************************
     * Class Name: CRMReceptionDAL                      
     * بالیه صدا لایه پذیرش سرویس پس از فروش    
     * Version: 4.0.6
     * Create Date:   08::92
     ***********************************************************/
    #endregion

    public sealed class CRMReceptionDAL
    {
        #region Functions && Procedures

        /// <summary>
        /// Builds one model from the reader's current row, so the caller must already have called
        /// Read and gotten true. Nullable Guid, int and bool columns are checked for DBNull and
        /// otherwise leave the model's default value. String columns are not checked, because
        /// DBNull.ToString() returns an empty string, so a NULL text column becomes "". Every
        /// column named here must exist in the result set or the indexer throws; that includes the
        /// joined ReceptionStatusCode, ReceptionStatusDes, EndWorking, CustNo, CustName,
        /// CreateByName and LastUpdateName.
        /// </summary>
        private static CRMReceptionModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CRMReceptionModel CRMReception = new CRMReceptionModel();
            // Values are parsed from their string form. A SQL int 42 becomes "42" and then 42, and
            // a uniqueidentifier round-trips through Guid.ToString() and the Guid(string)
            // constructor.
            if (iDataReader["CRMReceptionID"] != DBNull.Value)
                CRMReception.CRMReceptionID = int.Parse(iDataReader["CRMReceptionID"].ToString());
            if (iDataReader["GCRMReceptionID"] != DBNull.Value)
                CRMReception.GCRMReceptionID = new Guid(iDataReader["GCRMReceptionID"].ToString());
            CRMReception.CRMReceptionNo = iDataReader["CRMReceptionNo"].ToString();
            CRMReception.CRMReceptionDate = iDataReader["CRMReceptionDate"].ToString();
            CRMReception.CRMReceptionAtf = iDataReader["CRMReceptionAtf"].ToString();
            if (iDataReader["FinancialYear"] != DBNull.Value)
                CRMReception.FinancialYear = int.Parse(iDataReader["FinancialYear"].ToString());
            if (iDataReader["GCustomerID"] != DBNull.Value)
                CRMReception.GCustomerID = new Guid(iDataReader["GCustomerID"].ToString());
            CRMReception.CustNo = iDataReader["CustNo"].ToString();
            CRMReception.CustName = iDataReader["CustName"].ToString();
            CRMReception.CustomerName = iDataReader["CustomerName"].ToString();
            CRMReception.CustomerPhone = iDataReader["CustomerPhone"].ToString();
            CRMReception.CustomerMobile = iDataReader["CustomerMobile"].ToString();
            CRMReception.CustomerAddress = iDataReader["CustomerAddress"].ToString();
            // A SQL bit arrives as a bool whose ToString() is "True" or "False", which bool.Parse
            // accepts.
            if (iDataReader["InstallationRequest"] != DBNull.Value)
                CRMReception.InstallationRequest = bool.Parse(iDataReader["InstallationRequest"].ToString());
            if (iDataReader["GCRMReceptionStatusID"] != DBNull.Value)
                CRMReception.GCRMReceptionStatusID = new Guid(iDataReader["GCRMReceptionStatusID"].ToString());
            CRMReception.CRMReceptionStatusCode = iDataReader["ReceptionStatusCode"].ToString();
            CRMReception.CRMReceptionStatusName = iDataReader["ReceptionStatusDes"].ToString();
            // Unlike the other flags, EndWorking has no DBNull check. The column must be non-null,
            // because the empty string a DBNull gives would make bool.Parse throw a
            // FormatException.
            CRMReception.CRMReceptionStatusEnd = bool.Parse(iDataReader["EndWorking"].ToString());
            CRMReception.CRMReceptionDesc = iDataReader["CRMReceptionDesc"].ToString();
            CRMReception.ExitDate = iDataReader["ExitDate"].ToString();
            if (iDataReader["CreatedBy"] != DBNull.Value)
                CRMReception.CreatedBy = new Guid(iDataReader["CreatedBy"].ToString());
            if (iDataReader["LastUpdatedBy"] != DBNull.Value)
                CRMReception.LastUpdatedBy = new Guid(iDataReader["LastUpdatedBy"].ToString());
            CRMReception.CreatedDate = iDataReader["CreatedDate"].ToString();
            CRMReception.CreatedByName = iDataReader["CreateByName"].ToString();
            CRMReception.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();
            CRMReception.LastUpdateName = iDataReader["LastUpdateName"].ToString();
            return CRMReception;
        }

        /// <summary>
        /// Insert
        /// </summary>
        public static Guid Insert(CRMReceptionModel CRMReception, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The optional connection, transaction and database name are passed straight to the
            // helper, so the same method works standalone or inside a caller's transaction.
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran,DatabaseName);

            sqlCmd.CommandText = "usp_CRMReceptionInsert";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            // Null strings are sent as empty strings rather than DBNull. A model with an unset
            // CRMReceptionNo is therefore stored as "" and not as NULL.
            if (CRMReception.CRMReceptionNo == null)
                sqlCmd.Parameters.AddWithValue("@CRMReceptionNo", "");
            else
                sqlCmd.Parameters.AddWithValue("@CRMReceptionNo", CRMReception.CRMReceptionNo);
            if (CRMReception.CRMReceptionDate == null)
                sqlCmd.Parameters.AddWithValue("@CRMReceptionDate", "");
            else
                sqlCmd.Parameters.AddWithValue("@CRMReceptionDate", CRMReception.CRMReceptionDate);
            if (CRMReception.CRMReceptionAtf == null)
                sqlCmd.Parameters.AddWithValue("@CRMReceptionAtf", "");
            else
                sqlCmd.Parameters.AddWithValue("@CRMReceptionAtf", CRMReception.CRMReceptionAtf);
            // FinancialYear and InstallationRequest are value types and are always sent as they
            // are, so an unset year goes in as 0.
            sqlCmd.Parameters.AddWithValue("@FinancialYear", CRMReception.FinancialYear);
            // An all-zero Guid is treated as "not set" and sent as NULL. This keeps optional
            // foreign keys such as the customer empty instead of pointing at a zero key.
            if (CRMReception.GCustomerID == default(Guid))
                sqlCmd.Parameters.AddWithValue("@GCustomerID", System.DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GCustomerID", CRMReception.GCustomerID);
            
            if (CRMReception.CustomerName == null)
                sqlCmd.Parameters.AddWithValue("@CustomerName", "");
            else
                sqlCmd.Parameters.AddWithValue("@CustomerName", CRMReception.CustomerName);
            if (CRMReception.CustomerPhone == null)
                sqlCmd.Parameters.AddWithValue("@CustomerPhone", "");
            else
                sqlCmd.Parameters.AddWithValue("@CustomerPhone", CRMReception.CustomerPhone);
            if (CRMReception.CustomerMobile == null)
                sqlCmd.Parameters.AddWithValue("@CustomerMobile", "");
            else
                sqlCmd.Parameters.AddWithValue("@CustomerMobile", CRMReception.CustomerMobile);
            if (CRMReception.CustomerAddress == null)
                sqlCmd.Parameters.AddWithValue("@CustomerAddress", "");
            else
                sqlCmd.Parameters.AddWithValue("@CustomerAddress", CRMReception.CustomerAddress);
            sqlCmd.Parameters.AddWithValue("@InstallationRequest", CRMReception.InstallationRequest);
            if (CRMReception.GCRMReceptionStatusID == default(Guid))
                sqlCmd.Parameters.AddWithValue("@GCRMReceptionStatusID", System.DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GCRMReceptionStatusID", CRMReception.GCRMReceptionStatusID);
            if (CRMReception.CRMReceptionDesc == null)
                sqlCmd.Parameters.AddWithValue("@CRMReceptionDesc", "");
            else
                sqlCmd.Parameters.AddWithValue("@CRMReceptionDesc", CRMReception.CRMReceptionDesc);
            if (CRMReception.ExitDate == null)
                sqlCmd.Parameters.AddWithValue("@ExitDate", "");
            else
                sqlCmd.Parameters.AddWithValue("@ExitDate", CRMReception.ExitDate);
            if (CRMReception.CreatedBy == default(Guid))
                sqlCmd.Parameters.AddWithValue("@CreatedBy", System.DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@CreatedBy", CRMReception.CreatedBy);
            if (CRMReception.LastUpdatedBy == default(Guid))
                sqlCmd.Parameters.AddWithValue("@LastUpdatedBy", System.DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@LastUpdatedBy", CRMReception.LastUpdatedBy);
            // CreatedDate and LastUpdatedDate are passed as strings taken from the model. This
            // method does not stamp them with the current time.
            if (CRMReception.CreatedDate == null)
                sqlCmd.Parameters.AddWithValue("@CreatedDate", "");
            else
                sqlCmd.Parameters.AddWithValue("@CreatedDate", CRMReception.CreatedDate);
            if (CRMReception.LastUpdatedDate == null)
                sqlCmd.Parameters.AddWithValue("@LastUpdatedDate", "");
            else
                sqlCmd.Parameters.AddWithValue("@LastUpdatedDate", CRMReception.LastUpdatedDate);

            // Neither CRMReceptionID nor GCRMReceptionID is sent. The stored procedure's single
            // scalar result is taken as the new record's Guid.
            Guid gmaxID;
            try
            {
                // ExecuteScalar returns the first column of the first row. If it is null,
                // Convert.ToString yields "" and the Guid constructor throws a FormatException,
                // which leaves this try before any value is returned.
                gmaxID = new Guid(Convert.ToString(sqlCmd.ExecuteScalar()));
            }
            finally
            {
                // Runs whether execution succeeded or threw. The transaction is passed along so
                // the helper has it when deciding what to do with the connection.
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            return gmaxID;
        }

        /// <summary>
        /// This procedure selects record(s) for specified parameters
        /// </summary>
        public static CRMReceptionModel Select(Guid gCRMReceptionID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Looks up one reception by its Guid key through the select stored procedure.
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CRMReceptionSelect";
            sqlCmd.CommandType = CommandType.StoredProcedure;

            sqlCmd.Parameters.AddWithValue("@GCRMReceptionID", gCRMReceptionID);
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                // Only the first row is mapped. If no row matches, the method returns null, so
                // callers must check for null before using the result.
                if (iDataReader.Read())
                {
                    return ConvertDataRowToObject(iDataReader);
                }
                else
                {
                    return null;
                }
            }
            finally
            {
                // The reader is closed before the connection is released. It stays null if
                // ExecuteReader threw, which is why it is checked first.
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// This procedure returns all records from Contact
        /// </summary>
        public static List<CRMReceptionModel> SelectAll(int FinancialYear, Boolean EndWorking, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Lists receptions for one financial year, filtered on the EndWorking flag passed to
            // the stored procedure.
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran,DatabaseName);

            sqlCmd.CommandText = "usp_CRMReceptionSelectAll";
            sqlCmd.CommandType = CommandType.StoredProcedure;

            sqlCmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            sqlCmd.Parameters.AddWithValue("@EndWorking", EndWorking);

            // The list is created before execution, so a query that finds no rows returns an empty
            // list and never null.
            List<CRMReceptionModel> CRMReceptionList = new List<CRMReceptionModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                while (iDataReader.Read())
                    CRMReceptionList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            return CRMReceptionList;
        }

        /// <summary>
        /// This procedure updates a record.
        /// </summary>
        public static void Update(CRMReceptionModel CRMReception, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Sends the same parameter set as Insert plus the record's Guid key. Every column is
            // overwritten with the model's values, with null strings stored as "" and zero Guids
            // stored as NULL.
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CRMReceptionUpdate";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            // A zero GCRMReceptionID is sent as NULL. The stored procedure then receives no usable
            // key for the row to update.
            if (CRMReception.GCRMReceptionID == default(Guid))
                sqlCmd.Parameters.AddWithValue("@GCRMReceptionID", System.DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GCRMReceptionID", CRMReception.GCRMReceptionID);
            if (CRMReception.CRMReceptionNo == null)
                sqlCmd.Parameters.AddWithValue("@CRMReceptionNo", "");
            else
                sqlCmd.Parameters.AddWithValue("@CRMReceptionNo", CRMReception.CRMReceptionNo);
            if (CRMReception.CRMReceptionDate == null)
                sqlCmd.Parameters.AddWithValue("@CRMReceptionDate", "");
            else
                sqlCmd.Parameters.AddWithValue("@CRMReceptionDate", CRMReception.CRMReceptionDate);
            if (CRMReception.CRMReceptionAtf == null)
                sqlCmd.Parameters.AddWithValue("@CRMReceptionAtf", "");
            else
                sqlCmd.Parameters.AddWithValue("@CRMReceptionAtf", CRMReception.CRMReceptionAtf);
            sqlCmd.Parameters.AddWithValue("@FinancialYear", CRMReception.FinancialYear);
            if (CRMReception.GCustomerID == default(Guid))
                sqlCmd.Parameters.AddWithValue("@GCustomerID", System.DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GCustomerID", CRMReception.GCustomerID);
            
            if (CRMReception.CustomerName == null)
                sqlCmd.Parameters.AddWithValue("@CustomerName", "");
            else
                sqlCmd.Parameters.AddWithValue("@CustomerName", CRMReception.CustomerName);
            if (CRMReception.CustomerPhone == null)
                sqlCmd.Parameters.AddWithValue("@CustomerPhone", "");
            else
                sqlCmd.Parameters.AddWithValue("@CustomerPhone", CRMReception.CustomerPhone);
            if (CRMReception.CustomerMobile == null)
                sqlCmd.Parameters.AddWithValue("@CustomerMobile", "");
            else
                sqlCmd.Parameters.AddWithValue("@CustomerMobile", CRMReception.CustomerMobile);
            if (CRMReception.CustomerAddress == null)
                sqlCmd.Parameters.AddWithValue("@CustomerAddress", "");
            else
                sqlCmd.Parameters.AddWithValue("@CustomerAddress", CRMReception.CustomerAddress);
            sqlCmd.Parameters.AddWithValue("@InstallationRequest", CRMReception.InstallationRequest);
            if (CRMReception.GCRMReceptionStatusID == default(Guid))
                sqlCmd.Parameters.AddWithValue("@GCRMReceptionStatusID", System.DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GCRMReceptionStatusID", CRMReception.GCRMReceptionStatusID);
            if (CRMReception.CRMReceptionDesc == null)
                sqlCmd.Parameters.AddWithValue("@CRMReceptionDesc", "");
            else
                sqlCmd.Parameters.AddWithValue("@CRMReceptionDesc", CRMReception.CRMReceptionDesc);
            if (CRMReception.ExitDate == null)
                sqlCmd.Parameters.AddWithValue("@ExitDate", "");
            else
                sqlCmd.Parameters.AddWithValue("@ExitDate", CRMReception.ExitDate);
            if (CRMReception.CreatedBy == default(Guid))
                sqlCmd.Parameters.AddWithValue("@CreatedBy", System.DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@CreatedBy", CRMReception.CreatedBy);
            if (CRMReception.LastUpdatedBy == default(Guid))
                sqlCmd.Parameters.AddWithValue("@LastUpdatedBy", System.DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@LastUpdatedBy", CRMReception.LastUpdatedBy);
            if (CRMReception.CreatedDate == null)
                sqlCmd.Parameters.AddWithValue("@CreatedDate", "");
            else
                sqlCmd.Parameters.AddWithValue("@CreatedDate", CRMReception.CreatedDate);
            if (CRMReception.LastUpdatedDate == null)
                sqlCmd.Parameters.AddWithValue("@LastUpdatedDate", "");
            else
                sqlCmd.Parameters.AddWithValue("@LastUpdatedDate", CRMReception.LastUpdatedDate);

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
        /// This procedure delete record(s) for specified parameters
        /// </summary>
        public static void Delete(Guid gCRMReceptionID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Removes the reception identified by the given Guid through the delete stored
            // procedure. The number of affected rows is not returned.
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CRMReceptionDelete";
            sqlCmd.CommandType = CommandType.StoredProcedure;

            sqlCmd.Parameters.AddWithValue("@GCRMReceptionID", gCRMReceptionID);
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
        /// GetNewCode
        /// </summary>

        public static string GetNewCode(int FinancialYear, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Proposes the next reception number within a financial year without reserving it. The
            // number is only stored when the caller saves a record that carries it.
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            /*اگر این جدول هم شماره داشت طبق کد زیر عمل میشود در غیر این صورت آن را به ذره بین معرفی کنید  */
            sqlCmd.CommandText = "SELECT ISNULL(MAX(CAST(CRMReceptionNo AS INT)), 0) + 1 FROM CRMReception WHERE FinancialYear = @FinancialYear";

            // Inline SQL, not a stored procedure. The year filter is still passed as a parameter.
            sqlCmd.CommandType = CommandType.Text;
            sqlCmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);

            object objResult;
            try
            {
                objResult = sqlCmd.ExecuteScalar();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            // The integer result is returned as a string to match the model's string
            // CRMReceptionNo field.
            return objResult.ToString();
        }

        /// <summary>
        /// This procedure selects record(s) with detial
        /// </summary>
        public static List<CRMReceptionWithDetailModel> SelectAllWithDetail(int m_Type, Guid GCRMReceptionID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // m_Type chooses the shape of the result. A value of 2 returns one row per detail line
            // with item data. Any other value returns one row per reception with placeholder
            // detail columns.
            string sqlCmdText = "";
            // The INNER JOINs to CRMReceptionDetail and tblKala drop receptions that have no
            // detail rows or whose item is missing, and repeat the header columns for each detail
            // line. The user and customer joins are LEFT OUTER, so missing users or customers only
            // null out those names.
            if (m_Type == 2)//Load
                sqlCmdText = @"SELECT  dbo.CRMReception.CRMReceptionID, dbo.CRMReception.GCRMReceptionID, dbo.CRMReception.CRMReceptionNo, dbo.CRMReception.CRMReceptionDate, 
        dbo.CRMReception.CRMReceptionAtf, dbo.CRMReception.FinancialYear, dbo.CRMReception.GCustomerID, dbo.CRMReception.CustomerName, 
        dbo.CRMReception.CustomerPhone, dbo.CRMReception.CustomerMobile, dbo.CRMReception.CustomerAddress, dbo.CRMReception.InstallationRequest, 
        dbo.CRMReception.GCRMReceptionStatusID, dbo.CRMReception.CRMReceptionDesc, dbo.CRMReception.CreatedBy, dbo.CRMReception.LastUpdatedBy, 
        dbo.CRMReception.CreatedDate, dbo.CRMReception.LastUpdatedDate, dbo.CRMReceptionStatus.ReceptionStatusCode, dbo.CRMReception.ExitDate,
        dbo.CRMReceptionStatus.ReceptionStatusDes, dbo.CRMReceptionStatus.EndWorking, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, 
        dbo.TUA_User.uName AS CreateByName, TUA_User_1.uName AS LastUpdateName, dbo.CRMReceptionDetail.GSerialID, dbo.CRMReceptionDetail.SerialNo, 
        dbo.CRMReceptionDetail.GKalaID, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.CRMReceptionDetail.GCRMReceptionDetailID
FROM  dbo.CRMReception INNER JOIN
        dbo.CRMReceptionStatus ON dbo.CRMReception.GCRMReceptionStatusID = dbo.CRMReceptionStatus.GReceptionStatusID INNER JOIN
        dbo.CRMReceptionDetail ON dbo.CRMReception.GCRMReceptionID = dbo.CRMReceptionDetail.GCRMReceptionID INNER JOIN
        dbo.tblKala ON dbo.CRMReceptionDetail.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
        dbo.TUA_User ON dbo.CRMReception.CreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
        dbo.TUA_User AS TUA_User_1 ON dbo.CRMReception.LastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN
        dbo.tblCustomer ON dbo.CRMReception.GCustomerID = dbo.tblCustomer.GCustomerID
WHERE CRMReception.GCRMReceptionID = @GCRMReceptionID OR @GCRMReceptionID IS NULL";
            else //"لیست"
                sqlCmdText = @"SELECT  dbo.CRMReception.CRMReceptionID, dbo.CRMReception.GCRMReceptionID, dbo.CRMReception.CRMReceptionNo, dbo.CRMReception.CRMReceptionDate, 
        dbo.CRMReception.CRMReceptionAtf, dbo.CRMReception.FinancialYear, dbo.CRMReception.GCustomerID, dbo.CRMReception.CustomerName, 
        dbo.CRMReception.CustomerPhone, dbo.CRMReception.CustomerMobile, dbo.CRMReception.CustomerAddress, dbo.CRMReception.InstallationRequest, 
        dbo.CRMReception.GCRMReceptionStatusID, dbo.CRMReception.CRMReceptionDesc, dbo.CRMReception.CreatedBy, dbo.CRMReception.LastUpdatedBy, 
        dbo.CRMReception.CreatedDate, dbo.CRMReception.LastUpdatedDate, dbo.CRMReceptionStatus.ReceptionStatusCode, CRMReception.ExitDate,
        dbo.CRMReceptionStatus.ReceptionStatusDes, dbo.CRMReceptionStatus.EndWorking, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, 
        dbo.TUA_User.uName AS CreateByName, TUA_User_1.uName AS LastUpdateName, NULL AS GSerialID, '' AS SerialNo, NULL AS GKalaID,
        '' AS KalaNo, '' AS KalaName, '' AS vahed1, NULL AS GCRMReceptionDetailID
FROM  dbo.CRMReception INNER JOIN
        dbo.CRMReceptionStatus ON dbo.CRMReception.GCRMReceptionStatusID = dbo.CRMReceptionStatus.GReceptionStatusID LEFT OUTER JOIN
        dbo.TUA_User ON dbo.CRMReception.CreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
        dbo.TUA_User AS TUA_User_1 ON dbo.CRMReception.LastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN
        dbo.tblCustomer ON dbo.CRMReception.GCustomerID = dbo.tblCustomer.GCustomerID
WHERE CRMReception.GCRMReceptionID = @GCRMReceptionID OR @GCRMReceptionID IS NULL";
            // CommandType is left at SqlCommand's default, Text, since both branches are inline
            // SQL.
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = sqlCmdText;
            // A zero Guid is sent as NULL, which makes the WHERE clause's "@GCRMReceptionID IS
            // NULL" branch true for every row. Passing default(Guid) therefore returns all
            // receptions.
            if (GCRMReceptionID == default(Guid))
                sqlCmd.Parameters.AddWithValue("@GCRMReceptionID", System.DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GCRMReceptionID", GCRMReceptionID);

            List<CRMReceptionWithDetailModel> CRMReceptionList = new List<CRMReceptionWithDetailModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                while (iDataReader.Read())
                    CRMReceptionList.Add(ConvertDataRowToObjectWithDetail(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            return CRMReceptionList;
        }

        /// <summary>
        /// Maps a reception header plus one detail line from the current row. CRMReceptionID is not
        /// read, which is why the queries feeding this mapper need not supply it. String columns
        /// become "" on NULL, and Guid columns keep their default on NULL. As in the header mapper,
        /// EndWorking must be non-null or bool.Parse throws.
        /// </summary>
        private static CRMReceptionWithDetailModel ConvertDataRowToObjectWithDetail(IDataReader iDataReader)
        {
            CRMReceptionWithDetailModel CRMReception = new CRMReceptionWithDetailModel();
            if (iDataReader["GCRMReceptionID"] != DBNull.Value)
                CRMReception.GCRMReceptionID = new Guid(iDataReader["GCRMReceptionID"].ToString());
            if (iDataReader["GCRMReceptionDetailID"] != DBNull.Value)
                CRMReception.GCRMReceptionDetailID = new Guid(iDataReader["GCRMReceptionDetailID"].ToString());
            CRMReception.CRMReceptionNo = iDataReader["CRMReceptionNo"].ToString();
            CRMReception.CRMReceptionDate = iDataReader["CRMReceptionDate"].ToString();
            CRMReception.CRMReceptionAtf = iDataReader["CRMReceptionAtf"].ToString();
            if (iDataReader["FinancialYear"] != DBNull.Value)
                CRMReception.FinancialYear = int.Parse(iDataReader["FinancialYear"].ToString());
            if (iDataReader["GCustomerID"] != DBNull.Value)
                CRMReception.GCustomerID = new Guid(iDataReader["GCustomerID"].ToString());
            CRMReception.CustNo = iDataReader["CustNo"].ToString();
            CRMReception.CustName = iDataReader["CustName"].ToString();
            CRMReception.CustomerName = iDataReader["CustomerName"].ToString();
            CRMReception.CustomerPhone = iDataReader["CustomerPhone"].ToString();
            CRMReception.CustomerMobile = iDataReader["CustomerMobile"].ToString();
            CRMReception.CustomerAddress = iDataReader["CustomerAddress"].ToString();
            if (iDataReader["InstallationRequest"] != DBNull.Value)
                CRMReception.InstallationRequest = bool.Parse(iDataReader["InstallationRequest"].ToString());
            if (iDataReader["GCRMReceptionStatusID"] != DBNull.Value)
                CRMReception.GCRMReceptionStatusID = new Guid(iDataReader["GCRMReceptionStatusID"].ToString());
            CRMReception.CRMReceptionStatusCode = iDataReader["ReceptionStatusCode"].ToString();
            CRMReception.CRMReceptionStatusName = iDataReader["ReceptionStatusDes"].ToString();
            CRMReception.CRMReceptionStatusEnd = bool.Parse(iDataReader["EndWorking"].ToString());
            CRMReception.CRMReceptionDesc = iDataReader["CRMReceptionDesc"].ToString();
            CRMReception.ExitDate = iDataReader["ExitDate"].ToString();
            if (iDataReader["CreatedBy"] != DBNull.Value)
                CRMReception.CreatedBy = new Guid(iDataReader["CreatedBy"].ToString());
            if (iDataReader["LastUpdatedBy"] != DBNull.Value)
                CRMReception.LastUpdatedBy = new Guid(iDataReader["LastUpdatedBy"].ToString());
            CRMReception.CreatedDate = iDataReader["CreatedDate"].ToString();
            CRMReception.CreatedByName = iDataReader["CreateByName"].ToString();
            CRMReception.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();
            CRMReception.LastUpdateName = iDataReader["LastUpdateName"].ToString();
            // The serial and item Guids are NULL in the list mode, so these checks leave them at
            // their zero value there.
            if (iDataReader["GSerialID"] != DBNull.Value)
                CRMReception.GSerialID = new Guid(iDataReader["GSerialID"].ToString());
            CRMReception.SerialNo = iDataReader["SerialNo"].ToString();
            if (iDataReader["GKalaID"] != DBNull.Value)
                CRMReception.GKalaID = new Guid(iDataReader["GKalaID"].ToString());
            CRMReception.KalaNo = iDataReader["KalaNo"].ToString();
            CRMReception.KalaName = iDataReader["KalaName"].ToString();
            CRMReception.vahed1 = iDataReader["vahed1"].ToString();
            return CRMReception;
        }

        /// <summary>
        /// Returns a report DataSet for receptions whose CRMReceptionDate falls between the two
        /// values, inclusive at both ends. The dates are passed as strings, so the comparison
        /// follows the column's type.
        /// </summary>
        public static DataSet SelectReportByDate(string FromDate, string ToDate, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
           SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            // The result columns carry display aliases. The nested RIGHT OUTER JOINs keep every
            // reception that has a status even when it has no detail, item, defect or user rows,
            // filling those columns with NULL. A reception with several detail lines appears once
            // per line.
            sqlCmd.CommandText = @"SELECT        dbo.CRMReception.GCRMReceptionID, dbo.CRMReception.CRMReceptionNo AS [شماره قبض], dbo.CRMReception.CRMReceptionDate AS [تاریخ پذیرش], 
        dbo.CRMReception.CRMReceptionAtf AS عطف, dbo.CRMReception.CustomerName AS [نام مشتری], dbo.CRMReception.CustomerPhone AS تلفن, 
        dbo.CRMReception.CustomerMobile AS موبایل, dbo.CRMReception.CustomerAddress AS آدرس, dbo.CRMReception.InstallationRequest AS [درخواست نصب], 
        dbo.CRMReceptionStatus.ReceptionStatusCode AS [کد وضعیت], dbo.CRMReceptionStatus.ReceptionStatusDes AS [عنوان وضعیت], 
        dbo.CRMReceptionStatus.EndWorking AS [اتمام یافته], dbo.CRMReception.CRMReceptionDesc AS توضیحات, dbo.CRMDefect.DefectCode AS [کد عیب], 
        dbo.CRMDefect.DefectTitle AS [عنوان درخواست], dbo.CRMReceptionDetail.DefectDesc AS [شرح درخواست], dbo.CRMReceptionDetail.SerialNo AS [سریال کالا], 
        dbo.tblKala.KalaNo AS [کد کالا], dbo.tblKala.KalaName AS [نام کالا], dbo.tblKala.vahed1 AS واحد, dbo.CRMReceptionDetail.HasWarranty AS گارانتی, 
        dbo.CRMReceptionDetail.WarrantyCardNo AS [شماره گارانتی], dbo.CRMReceptionDetail.WarrantyExpireDate AS [اعتبار گارانتی], 
        dbo.CRMReceptionDetail.SaleFactorNo AS [شماره فاکتور], dbo.CRMReceptionDetail.SaleFactorDate AS [تاریخ فاکتور], dbo.TUA_User.uName AS [ثبت کننده], 
        TUA_User_1.uName AS [تغییر دهنده]
FROM  dbo.CRMDefect RIGHT OUTER JOIN
        dbo.tblKala RIGHT OUTER JOIN
        dbo.CRMReceptionDetail ON dbo.tblKala.GKalaID = dbo.CRMReceptionDetail.GKalaID ON 
        dbo.CRMDefect.GDefectID = dbo.CRMReceptionDetail.GDefectID RIGHT OUTER JOIN
        dbo.TUA_User AS TUA_User_1 RIGHT OUTER JOIN
        dbo.TUA_User RIGHT OUTER JOIN
        dbo.CRMReception INNER JOIN
        dbo.CRMReceptionStatus ON dbo.CRMReception.GCRMReceptionStatusID = dbo.CRMReceptionStatus.GReceptionStatusID ON 
        dbo.TUA_User.GuCode = dbo.CRMReception.CreatedBy ON TUA_User_1.GuCode = dbo.CRMReception.LastUpdatedBy ON 
        dbo.CRMReceptionDetail.GCRMReceptionID = dbo.CRMReception.GCRMReceptionID
WHERE        (dbo.CRMReception.CRMReceptionDate BETWEEN @FromDate AND @ToDate)";

            sqlCmd.Parameters.AddWithValue("@FromDate", FromDate);
            sqlCmd.Parameters.AddWithValue("@ToDate", ToDate);
            // The DataSet is built by the shared ExecuteDataset helper from the configured
            // command.
            DataSet objResult = DorsanexConnectionManager.ExecuteDataset(sqlCmd);
            DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            return objResult;

        }

        /// <summary>
        /// Lists receptions for a financial year, narrowed further by a caller-supplied SQL
        /// predicate. Rows go through ConvertDataRowToObject, so the select list must keep every
        /// column that mapper reads.
        /// </summary>
        public static List<CRMReceptionModel> SelectAllByCondition(int FinancialYear, string StrCond, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            // CRMReception.* supplies the table's own columns, and the joins add the status,
            // customer and user-name columns the mapper needs under the names it expects.
            sqlCmd.CommandText = @"SELECT  dbo.CRMReception.*, dbo.CRMReceptionStatus.ReceptionStatusCode, dbo.CRMReceptionStatus.ReceptionStatusDes, 
        dbo.CRMReceptionStatus.EndWorking, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName,  
        dbo.TUA_User.uName AS CreateByName, TUA_User_1.uName AS LastUpdateName
FROM   dbo.CRMReception INNER JOIN
        dbo.CRMReceptionStatus ON dbo.CRMReception.GCRMReceptionStatusID = dbo.CRMReceptionStatus.GReceptionStatusID LEFT OUTER JOIN
        dbo.TUA_User ON dbo.CRMReception.CreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
        dbo.TUA_User AS TUA_User_1 ON dbo.CRMReception.LastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN
        dbo.tblCustomer ON dbo.CRMReception.GCustomerID = dbo.tblCustomer.GCustomerID
WHERE FinancialYear = @FinancialYear AND " + StrCond;

            sqlCmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            List<CRMReceptionModel> CRMReceptionList = new List<CRMReceptionModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                while (iDataReader.Read())
                    CRMReceptionList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            return CRMReceptionList;

        }

        #region CRMReceptionSend
        /// <summary>
        /// Reads the single send record linked to a reception. The method never returns null: when
        /// no row matches, it returns a fresh model whose fields hold their defaults, so callers
        /// cannot tell "missing" from "empty" by null.
        /// </summary>
        public static CRMReceptionSendModel SelectCRMReceptionSend(Guid GCRMReceptionID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            string strQry = "SELECT * FROM CRMReceptionSend WHERE GCRMReceptionID = @GCRMReceptionID";
            sqlCmd.CommandText = strQry;
            sqlCmd.Parameters.AddWithValue("@GCRMReceptionID", GCRMReceptionID);

            CRMReceptionSendModel CRMReceptionSend = new CRMReceptionSendModel();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                if (iDataReader.Read())
                {
                    // GCRMReceptionSendID has no DBNull check, so that column must be non-null for
                    // a matched row.
                    CRMReceptionSend.GCRMReceptionSendID = new Guid(iDataReader["GCRMReceptionSendID"].ToString());
                    CRMReceptionSend.PSDate = iDataReader["PSDate"].ToString();
                    CRMReceptionSend.PSDescription = iDataReader["PSDescription"].ToString();
                    CRMReceptionSend.PSReciever = iDataReader["PSReciever"].ToString();
                    // The reception key is copied from the argument rather than read from the row,
                    // and only when a row was found.
                    CRMReceptionSend.GCRMReceptionID = GCRMReceptionID;
                    if (iDataReader["SendSMSCheck"] != DBNull.Value)
                        CRMReceptionSend.SendSMSCheck = Boolean.Parse(iDataReader["SendSMSCheck"].ToString());
                }
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return CRMReceptionSend;
        }

        /// <summary>
        /// Saves the send record as an upsert keyed on GCRMReceptionID. It inserts when none exists
        /// for the reception and otherwise updates the existing row, so there is at most one row
        /// per reception through this path.
        /// </summary>
        public static void InsertCRMReceptionSend(CRMReceptionSendModel CRMReceptionSend, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = @"IF NOT EXISTS (SELECT Top 1 1 FROM CRMReceptionSend WHERE GCRMReceptionID = @GCRMReceptionID) BEGIN
                              INSERT INTO CRMReceptionSend ([GCRMReceptionID],[PSDate],[PSReciever],[PSDescription],[SendSMSCheck]) 
                              VALUES (@GCRMReceptionID, @PSDate, @PSReciever, @PSDescription, @SendSMSCheck) END
                                ELSE BEGIN UPDATE CRMReceptionSend SET [PSDate] = @PSDate, [PSReciever] = @PSReciever,[PSDescription] = @PSDescription,[SendSMSCheck] = @SendSMSCheck
                                 WHERE GCRMReceptionID = @GCRMReceptionID END";
            sqlCmd.Parameters.AddWithValue("@GCRMReceptionID", CRMReceptionSend.GCRMReceptionID);
            // Unlike Insert and Update above, null strings here are stored as NULL rather than "".
            // Reading them back through SelectCRMReceptionSend still yields "".
            sqlCmd.Parameters.AddWithValue("@PSDate", (object)CRMReceptionSend.PSDate ?? DBNull.Value);
            sqlCmd.Parameters.AddWithValue("@PSReciever", (object)CRMReceptionSend.PSReciever ?? DBNull.Value);
            sqlCmd.Parameters.AddWithValue("@PSDescription", (object)CRMReceptionSend.PSDescription ?? DBNull.Value);
            // SendSMSCheck is a value type and is always sent, so an unset flag is stored as
            // false.
            sqlCmd.Parameters.AddWithValue("@SendSMSCheck", CRMReceptionSend.SendSMSCheck);
            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }
        #endregion

        /// <summary>
        /// This procedure updates a record.
        /// </summary>
        public static void UpdateStatus(CRMReceptionModel CRMReception, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Changes only the status and exit date of an existing reception, leaving the other
            // columns untouched, through its own stored procedure.
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CRMReceptionUpdateStatus";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            // Unlike Update, zero Guids are not turned into NULL here. Both keys are sent as they
            // are.
            sqlCmd.Parameters.AddWithValue("@GCRMReceptionID", CRMReception.GCRMReceptionID);
            sqlCmd.Parameters.AddWithValue("@GCRMReceptionStatusID", CRMReception.GCRMReceptionStatusID);
            // A null ExitDate is sent as "", matching how Insert and Update store missing strings.
            sqlCmd.Parameters.AddWithValue("@ExitDate", CRMReception.ExitDate ?? "");

            try
            {
                // No result is read back, so an unknown GCRMReceptionID is not reported by this
                // method.
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }

        #endregion
    }
}
