/*
 * Maps reception records between CRMReceptionModel objects and the CRMReception table and its
 * related tables in SQL Server, using stored procedures and inline SQL. Every public method takes
 * an optional connection and transaction, builds its command with
 * DorsanexConnectionManager.ConfigureCommand, runs it, and then hands the command's connection and
 * the transaction to DorsanexConnectionManager.CloseConnection. Reads go through two private row
 * mappers: ConvertDataRowToObject for plain receptions and ConvertDataRowToObjectWithDetail for
 * rows that also carry item detail. Every query that feeds them must therefore return the column
 * names and aliases they index. Insert and Update turn null strings into empty strings and default
 * Guids into database NULLs before sending parameters. A separate pair of methods reads and
 * upserts the CRMReceptionSend row keyed by a reception's GCRMReceptionID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMDAL;
using DORSANEX.Model;
using DORSANEX.CommonLibrary;

namespace DORSANEX.Data
{
    /// <summary>
    /// Holds only static data-access methods. Callers may pass a SqlConnection and SqlTransaction,
    /// which are forwarded unchanged to ConfigureCommand and CloseConnection, or they may leave
    /// both null.
    /// </summary>
    public sealed class CRMReceptionDAL
    {
        #region Constructors

        /// <summary>
        /// The private constructor prevents instances, so the class is used only through its static
        /// methods.
        /// </summary>
        private CRMReceptionDAL()
        { }

        #endregion Constructors

        #region Methods

        /// <summary> 
        /// ConvertDataRowToObject(bgr) - Convart bgr to CRMReceptionModel. 
        /// </summary> 
        /// <param name="iDataReader">IDataReader</param> 
        /// <returns>DORSANEX.Model.CRMReceptionModel</returns> 
        private static CRMReceptionModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            // Builds a model from the reader's current row. The caller must already have called
            // Read and must close the reader afterwards. Columns are read by name, so if a result
            // set lacks any of them the indexer throws instead of leaving the property empty.
            CRMReceptionModel CRMReception = new CRMReceptionModel();
            // Non-string columns are checked against DBNull first. A NULL then leaves the property
            // at its default instead of reaching Int32.Parse or the Guid constructor, which would
            // throw on the empty text that DBNull.ToString produces.
            if (!iDataReader["CRMReceptionID"].Equals(DBNull.Value))
                CRMReception.CRMReceptionID = Int32.Parse(iDataReader["CRMReceptionID"].ToString());
            if (!iDataReader["GCRMReceptionID"].Equals(DBNull.Value))
                CRMReception.GCRMReceptionID = new Guid(iDataReader["GCRMReceptionID"].ToString());
            // String columns skip the DBNull check because DBNull.ToString returns an empty
            // string, so a NULL receipt number, date or name arrives here as "".
            CRMReception.CRMReceptionNo = iDataReader["CRMReceptionNo"].ToString();
            // Dates are kept as text, taken straight from the column value's ToString.
            CRMReception.CRMReceptionDate = iDataReader["CRMReceptionDate"].ToString();
            CRMReception.CRMReceptionAtf = iDataReader["CRMReceptionAtf"].ToString();
            if (!iDataReader["FinancialYear"].Equals(DBNull.Value))
                CRMReception.FinancialYear = Int32.Parse(iDataReader["FinancialYear"].ToString());
            if (!iDataReader["GCustomerID"].Equals(DBNull.Value))
                CRMReception.GCustomerID = new Guid(iDataReader["GCustomerID"].ToString());
            // In this class's inline queries, CustNo and CustName come from the joined
            // tblCustomer. CustomerName, CustomerPhone, CustomerMobile and CustomerAddress are the
            // reception's own columns, so the reader must expose both sets.
            CRMReception.CustNo = iDataReader["CustNo"].ToString();
            CRMReception.CustName = iDataReader["CustName"].ToString();
            CRMReception.CustomerName = iDataReader["CustomerName"].ToString();
            CRMReception.CustomerPhone = iDataReader["CustomerPhone"].ToString();
            CRMReception.CustomerMobile = iDataReader["CustomerMobile"].ToString();
            CRMReception.CustomerAddress = iDataReader["CustomerAddress"].ToString();
            // Boolean.Parse accepts the "True" and "False" text that a boolean column value gives
            // through ToString.
            if (!iDataReader["InstallationRequest"].Equals(DBNull.Value))
                CRMReception.InstallationRequest = Boolean.Parse(iDataReader["InstallationRequest"].ToString());
            if (!iDataReader["GCRMReceptionStatusID"].Equals(DBNull.Value))
                CRMReception.GCRMReceptionStatusID = new Guid(iDataReader["GCRMReceptionStatusID"].ToString());
            // Status fields are read under the status table's column names ReceptionStatusCode and
            // ReceptionStatusDes, not under the model's property names.
            CRMReception.CRMReceptionStatusCode = iDataReader["ReceptionStatusCode"].ToString();
            CRMReception.CRMReceptionStatusName = iDataReader["ReceptionStatusDes"].ToString();
            // EndWorking has no DBNull check, so every row must carry a value here. A NULL would
            // reach Boolean.Parse as an empty string and throw FormatException.
            CRMReception.CRMReceptionStatusEnd = Boolean.Parse(iDataReader["EndWorking"].ToString());
            CRMReception.CRMReceptionDesc = iDataReader["CRMReceptionDesc"].ToString();
            CRMReception.ExitDate = iDataReader["ExitDate"].ToString();

            // CreatedBy and LastUpdatedBy hold user Guids. The matching user names come from the
            // separate aliased columns read below.
            if (!iDataReader["CreatedBy"].Equals(DBNull.Value))
                CRMReception.CreatedBy = new Guid(iDataReader["CreatedBy"].ToString());
            if (!iDataReader["LastUpdatedBy"].Equals(DBNull.Value))
                CRMReception.LastUpdatedBy = new Guid(iDataReader["LastUpdatedBy"].ToString());
            CRMReception.CreatedDate = iDataReader["CreatedDate"].ToString();
            // The column alias is CreateByName, spelled without the d, as produced by the inline
            // queries' join to TUA_User.
            CRMReception.CreatedByName = iDataReader["CreateByName"].ToString();
            CRMReception.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();
            CRMReception.LastUpdateName = iDataReader["LastUpdateName"].ToString();

            return CRMReception;
        }


        /// <summary> 
        /// Insert a row in the CRMReception table.. 
        /// </summary> 
        /// <param name="CRMReception">CRMReception</param>
        /// <param name="sqlcon">sqlcon</param>
        /// <param name="sqlTran">sqlTran</param>
        public static Guid Insert(CRMReceptionModel CRMReception, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            // The command comes from ConfigureCommand with the caller's connection and
            // transaction. Its Connection property is what CloseConnection receives in the finally
            // block.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");

            // usp_CRMReceptionInsert receives the editable fields but neither GCRMReceptionID nor
            // CRMReceptionID. The new row's Guid comes back as the procedure's scalar result
            // instead.
            cmd.CommandText = "usp_CRMReceptionInsert";
            cmd.CommandType = CommandType.StoredProcedure;

            // Null strings are sent as "" rather than DBNull, so the procedure never sees NULL for
            // these text parameters. A model read back through ConvertDataRowToObject shows ""
            // either way.
            if (CRMReception.CRMReceptionNo == null)
                cmd.Parameters.AddWithValue("@CRMReceptionNo", "");
            else
                cmd.Parameters.AddWithValue("@CRMReceptionNo", CRMReception.CRMReceptionNo);
            if (CRMReception.CRMReceptionDate == null)
                cmd.Parameters.AddWithValue("@CRMReceptionDate", "");
            else
                cmd.Parameters.AddWithValue("@CRMReceptionDate", CRMReception.CRMReceptionDate);
            if (CRMReception.CRMReceptionAtf == null)
                cmd.Parameters.AddWithValue("@CRMReceptionAtf", "");
            else
                cmd.Parameters.AddWithValue("@CRMReceptionAtf", CRMReception.CRMReceptionAtf);
            // FinancialYear and InstallationRequest are passed as they stand, with no null or
            // default mapping.
            cmd.Parameters.AddWithValue("@FinancialYear", CRMReception.FinancialYear);
            // A default Guid (new Guid()) marks an unset reference and is sent as DBNull. This
            // mirrors the DBNull check in ConvertDataRowToObject, so an absent customer is stored
            // as NULL and read back as the default Guid.
            if (CRMReception.GCustomerID.Equals(new Guid()))
                cmd.Parameters.AddWithValue("@GCustomerID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCustomerID", CRMReception.GCustomerID);
            if (CRMReception.CustomerName == null)
                cmd.Parameters.AddWithValue("@CustomerName", "");
            else
                cmd.Parameters.AddWithValue("@CustomerName", CRMReception.CustomerName);
            if (CRMReception.CustomerPhone == null)
                cmd.Parameters.AddWithValue("@CustomerPhone", "");
            else
                cmd.Parameters.AddWithValue("@CustomerPhone", CRMReception.CustomerPhone);
            if (CRMReception.CustomerMobile == null)
                cmd.Parameters.AddWithValue("@CustomerMobile", "");
            else
                cmd.Parameters.AddWithValue("@CustomerMobile", CRMReception.CustomerMobile);
            if (CRMReception.CustomerAddress == null)
                cmd.Parameters.AddWithValue("@CustomerAddress", "");
            else
                cmd.Parameters.AddWithValue("@CustomerAddress", CRMReception.CustomerAddress);
            cmd.Parameters.AddWithValue("@InstallationRequest", CRMReception.InstallationRequest);
            if (CRMReception.GCRMReceptionStatusID.Equals(new Guid()))
                cmd.Parameters.AddWithValue("@GCRMReceptionStatusID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCRMReceptionStatusID", CRMReception.GCRMReceptionStatusID);
            if (CRMReception.CRMReceptionDesc == null)
                cmd.Parameters.AddWithValue("@CRMReceptionDesc", "");
            else
                cmd.Parameters.AddWithValue("@CRMReceptionDesc", CRMReception.CRMReceptionDesc);
            if (CRMReception.ExitDate == null)
                cmd.Parameters.AddWithValue("@ExitDate", "");
            else
                cmd.Parameters.AddWithValue("@ExitDate", CRMReception.ExitDate);
            // The audit Guids follow the same rule: a default CreatedBy or LastUpdatedBy becomes
            // NULL. On read, the inline queries' LEFT OUTER JOIN to TUA_User then yields an empty
            // user name.
            if (CRMReception.CreatedBy.Equals(new Guid()))
                cmd.Parameters.AddWithValue("@CreatedBy", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@CreatedBy", CRMReception.CreatedBy);
            if (CRMReception.LastUpdatedBy.Equals(new Guid()))
                cmd.Parameters.AddWithValue("@LastUpdatedBy", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@LastUpdatedBy", CRMReception.LastUpdatedBy);
            // Audit dates are taken from the model as text. This method does not fill them itself,
            // so an unset date is sent as "".
            if (CRMReception.CreatedDate == null)
                cmd.Parameters.AddWithValue("@CreatedDate", "");
            else
                cmd.Parameters.AddWithValue("@CreatedDate", CRMReception.CreatedDate);
            if (CRMReception.LastUpdatedDate == null)
                cmd.Parameters.AddWithValue("@LastUpdatedDate", "");
            else
                cmd.Parameters.AddWithValue("@LastUpdatedDate", CRMReception.LastUpdatedDate);

            Guid edtiD;
            try
            {
                // ExecuteScalar returns the first column of the first row the procedure yields,
                // which is turned into text and parsed as a Guid. If nothing or NULL comes back,
                // Convert.ToString gives "" and the Guid constructor throws FormatException.
                edtiD = new Guid(Convert.ToString(cmd.ExecuteScalar()));
            }
            finally
            {
                // CloseConnection runs in finally, so the connection is handed back even when the
                // procedure or the Guid parse fails. The caller's transaction is passed along with
                // it.
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return edtiD;
        }


        /// <summary> 
        /// Read a row from the CRMReception table. 
        /// </summary> 
        /// <param name="gCRMReceptionID">gCRMReceptionID</param> 
        /// <param name="sqlcon">sqlcon</param>
        /// <param name="sqlTran">sqlTran</param>
        /// <returns>CRMReception</returns> 
        public static CRMReceptionModel Select(Guid gCRMReceptionID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");

            cmd.CommandText = "usp_CRMReceptionSelect";
            cmd.CommandType = CommandType.StoredProcedure;
            // The key is sent exactly as given, with no default-Guid mapping. Update, by contrast,
            // turns a default key into NULL.
            cmd.Parameters.AddWithValue("@GCRMReceptionID", gCRMReceptionID);

            // result stays null when the procedure returns no rows, so callers must check for null
            // before use.
            CRMReceptionModel result = null;
            IDataReader iDataReader = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                // Only the first row is mapped, and any further rows are ignored.
                if (iDataReader.Read())
                    result = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                // The reader is closed before the connection is released. The null check covers
                // the case where ExecuteReader throws before iDataReader is assigned.
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return result;
        }


        /// <summary> 
        /// Read all rows from the CRMReception table. 
        /// </summary> 
        /// <param name="sqlcon">sqlcon</param>
        /// <param name="sqlTran">sqlTran</param>
        /// <returns>List&lt;CRMReception&gt;</returns> 
        public static List<CRMReceptionModel> SelectAll(int FinancialYear, Boolean EndWorking,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");

            cmd.CommandText = "usp_CRMReceptionSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;
            // Both filters go to usp_CRMReceptionSelectAll. The columns it returns must match
            // those ConvertDataRowToObject indexes, including the aliases CreateByName and
            // LastUpdateName.
            cmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            cmd.Parameters.AddWithValue("@EndWorking", EndWorking);

            // The list is created before the query runs, so a query with no matching rows returns
            // an empty list, not null.
            List<CRMReceptionModel> allBgrs = new List<CRMReceptionModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read())
                    allBgrs.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return allBgrs;
        }

        /// <summary> 
        /// Update a row in the CRMReception table. 
        /// </summary> 
        /// <param name="CRMReception">CRMReception</param> 
        /// <param name="sqlcon">sqlcon</param>
        /// <param name="sqlTran">sqlTran</param>
        public static void Update(CRMReceptionModel CRMReception, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");

            cmd.CommandText = "usp_CRMReceptionUpdate";
            cmd.CommandType = CommandType.StoredProcedure;
            // Unlike Insert, this sends the row's key, and a default Guid is mapped to NULL as for
            // the other Guid fields.
            if (CRMReception.GCRMReceptionID.Equals(new Guid()))
                cmd.Parameters.AddWithValue("@GCRMReceptionID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCRMReceptionID", CRMReception.GCRMReceptionID);
            // The remaining parameters follow Insert's rules: null strings become "" and default
            // Guids become NULL. A model loaded by Select and saved back therefore writes its NULL
            // text columns as "" rather than NULL.
            if (CRMReception.CRMReceptionNo == null)
                cmd.Parameters.AddWithValue("@CRMReceptionNo", "");
            else
                cmd.Parameters.AddWithValue("@CRMReceptionNo", CRMReception.CRMReceptionNo);
            if (CRMReception.CRMReceptionDate == null)
                cmd.Parameters.AddWithValue("@CRMReceptionDate", "");
            else
                cmd.Parameters.AddWithValue("@CRMReceptionDate", CRMReception.CRMReceptionDate);
            if (CRMReception.CRMReceptionAtf == null)
                cmd.Parameters.AddWithValue("@CRMReceptionAtf", "");
            else
                cmd.Parameters.AddWithValue("@CRMReceptionAtf", CRMReception.CRMReceptionAtf);
            cmd.Parameters.AddWithValue("@FinancialYear", CRMReception.FinancialYear);
            if (CRMReception.GCustomerID.Equals(new Guid()))
                cmd.Parameters.AddWithValue("@GCustomerID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCustomerID", CRMReception.GCustomerID);
            if (CRMReception.CustomerName == null)
                cmd.Parameters.AddWithValue("@CustomerName", "");
            else
                cmd.Parameters.AddWithValue("@CustomerName", CRMReception.CustomerName);
            if (CRMReception.CustomerPhone == null)
                cmd.Parameters.AddWithValue("@CustomerPhone", "");
            else
                cmd.Parameters.AddWithValue("@CustomerPhone", CRMReception.CustomerPhone);
            if (CRMReception.CustomerMobile == null)
                cmd.Parameters.AddWithValue("@CustomerMobile", "");
            else
                cmd.Parameters.AddWithValue("@CustomerMobile", CRMReception.CustomerMobile);
            if (CRMReception.CustomerAddress == null)
                cmd.Parameters.AddWithValue("@CustomerAddress", "");
            else
                cmd.Parameters.AddWithValue("@CustomerAddress", CRMReception.CustomerAddress);
            cmd.Parameters.AddWithValue("@InstallationRequest", CRMReception.InstallationRequest);
            if (CRMReception.GCRMReceptionStatusID.Equals(new Guid()))
                cmd.Parameters.AddWithValue("@GCRMReceptionStatusID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCRMReceptionStatusID", CRMReception.GCRMReceptionStatusID);
            if (CRMReception.CRMReceptionDesc == null)
                cmd.Parameters.AddWithValue("@CRMReceptionDesc", "");
            else
                cmd.Parameters.AddWithValue("@CRMReceptionDesc", CRMReception.CRMReceptionDesc);
            if (CRMReception.ExitDate == null)
                cmd.Parameters.AddWithValue("@ExitDate", "");
            else
                cmd.Parameters.AddWithValue("@ExitDate", CRMReception.ExitDate);

            // CreatedBy and CreatedDate are sent on update as well. A model with these unset
            // passes NULL and "" for them to the procedure.
            if (CRMReception.CreatedBy.Equals(new Guid()))
                cmd.Parameters.AddWithValue("@CreatedBy", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@CreatedBy", CRMReception.CreatedBy);
            if (CRMReception.LastUpdatedBy.Equals(new Guid()))
                cmd.Parameters.AddWithValue("@LastUpdatedBy", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@LastUpdatedBy", CRMReception.LastUpdatedBy);
            if (CRMReception.CreatedDate == null)
                cmd.Parameters.AddWithValue("@CreatedDate", "");
            else
                cmd.Parameters.AddWithValue("@CreatedDate", CRMReception.CreatedDate);
            if (CRMReception.LastUpdatedDate == null)
                cmd.Parameters.AddWithValue("@LastUpdatedDate", "");
            else
                cmd.Parameters.AddWithValue("@LastUpdatedDate", CRMReception.LastUpdatedDate);

            try
            {
                // The affected-row count is discarded, so a key that matches no row raises no
                // error here.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }


        /// <summary> 
        /// Delete a row from the CRMReception table. 
        /// </summary> 
        /// <param name="gCRMReceptionID">gCRMReceptionID</param> 
        /// <param name="sqlcon">sqlcon</param>
        /// <param name="sqlTran">sqlTran</param>
        public static void Delete(Guid gCRMReceptionID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");

            cmd.CommandText = "usp_CRMReceptionDelete";
            cmd.CommandType = CommandType.StoredProcedure;
            // The key is sent unchanged and, as in Update, the row count from ExecuteNonQuery is
            // ignored.
            cmd.Parameters.AddWithValue("@GCRMReceptionID", gCRMReceptionID);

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
        /// New code for CRMReception
        /// </summary> 
        public static string GetNewCode(int FinancialYear, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            // CRMReceptionNo is cast to INT so the maximum is numeric, not textual. For example,
            // with numbers "7", "12" and "3" the result is 13, where a text maximum would pick
            // "7". ISNULL turns a year with no receptions into 0, so its first number is 1. A
            // receipt number in that year that cannot be cast to INT makes SQL Server raise a
            // conversion error.
            cmd.CommandText = "SELECT ISNULL(MAX(CAST(CRMReceptionNo AS INT)), 0) + 1 FROM CRMReception WHERE FinancialYear = @FinancialYear";
            // CommandType is set to Text here because the command holds inline SQL, not a
            // procedure name.
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            object ret;
            try
            {
                ret = cmd.ExecuteScalar();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            // An aggregate with no GROUP BY returns exactly one row, and ISNULL(...) + 1 is never
            // NULL. So ret holds the integer and ToString gives its decimal text, such as "13".
            return ret.ToString();
        }

        /// <summary>
        /// Returns reception rows in a shape that also carries item detail fields. m_Type picks one
        /// of two queries, and GCRMReceptionID narrows the result to one reception, or to all
        /// receptions when it is the default Guid.
        /// </summary>
        public static List<CRMReceptionWithDetailModel> SelectAllWithDetail(int m_Type, Guid GCRMReceptionID, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null)
        {
            // Both queries select the same column names, so ConvertDataRowToObjectWithDetail reads
            // either result. For any m_Type other than 2, the detail columns are filled with NULL
            // or '' constants, giving one entry per reception. Both queries INNER JOIN
            // CRMReceptionStatus, so a reception whose status Guid has no match there is left out.
            String strSql;
            // With m_Type 2, the reception is INNER JOINed to CRMReceptionDetail and tblKala, so
            // the list holds one entry per detail line. A reception with three detail lines yields
            // three entries that share the same header fields. Receptions with no detail rows, or
            // whose detail GKalaID has no tblKala match, are excluded.
            if (m_Type == 2)
                strSql = @"SELECT  dbo.CRMReception.CRMReceptionID, dbo.CRMReception.GCRMReceptionID, dbo.CRMReception.CRMReceptionNo, dbo.CRMReception.CRMReceptionDate, 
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
            else
                strSql = @"SELECT  dbo.CRMReception.CRMReceptionID, dbo.CRMReception.GCRMReceptionID, dbo.CRMReception.CRMReceptionNo, dbo.CRMReception.CRMReceptionDate, 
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
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");

            cmd.CommandText = strSql;
            // The WHERE clause ends with OR @GCRMReceptionID IS NULL. Sending DBNull for a default
            // Guid therefore switches the filter off and returns every reception.
            if (GCRMReceptionID.Equals(new Guid()))
                cmd.Parameters.AddWithValue("@GCRMReceptionID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCRMReceptionID", GCRMReceptionID);

            // An empty result gives an empty list rather than null.
            List<CRMReceptionWithDetailModel> allBgrs = new List<CRMReceptionWithDetailModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read())
                    allBgrs.Add(ConvertDataRowToObjectWithDetail(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return allBgrs;
        }
        /// <summary>
        /// Maps one row from either SelectAllWithDetail query. It uses the same DBNull and ToString
        /// rules as ConvertDataRowToObject and also reads the detail and item columns.
        /// </summary>
        private static CRMReceptionWithDetailModel ConvertDataRowToObjectWithDetail(IDataReader iDataReader)
        {
            CRMReceptionWithDetailModel CRMReception = new CRMReceptionWithDetailModel();


            if (!iDataReader["GCRMReceptionID"].Equals(DBNull.Value))
                CRMReception.GCRMReceptionID = new Guid(iDataReader["GCRMReceptionID"].ToString());
            // GCRMReceptionDetailID is NULL in the non-detail query, so in that shape it stays at
            // the default Guid.
            if (!iDataReader["GCRMReceptionDetailID"].Equals(DBNull.Value))
                CRMReception.GCRMReceptionDetailID = new Guid(iDataReader["GCRMReceptionDetailID"].ToString());
            CRMReception.CRMReceptionNo = iDataReader["CRMReceptionNo"].ToString();
            CRMReception.CRMReceptionDate = iDataReader["CRMReceptionDate"].ToString();
            CRMReception.CRMReceptionAtf = iDataReader["CRMReceptionAtf"].ToString();
            if (!iDataReader["FinancialYear"].Equals(DBNull.Value))
                CRMReception.FinancialYear = Int32.Parse(iDataReader["FinancialYear"].ToString());
            if (!iDataReader["GCustomerID"].Equals(DBNull.Value))
                CRMReception.GCustomerID = new Guid(iDataReader["GCustomerID"].ToString());
            CRMReception.CustNo = iDataReader["CustNo"].ToString();
            CRMReception.CustName = iDataReader["CustName"].ToString();
            CRMReception.CustomerName = iDataReader["CustomerName"].ToString();
            CRMReception.CustomerPhone = iDataReader["CustomerPhone"].ToString();
            CRMReception.CustomerMobile = iDataReader["CustomerMobile"].ToString();
            CRMReception.CustomerAddress = iDataReader["CustomerAddress"].ToString();
            if (!iDataReader["InstallationRequest"].Equals(DBNull.Value))
                CRMReception.InstallationRequest = Boolean.Parse(iDataReader["InstallationRequest"].ToString());
            if (!iDataReader["GCRMReceptionStatusID"].Equals(DBNull.Value))
                CRMReception.GCRMReceptionStatusID = new Guid(iDataReader["GCRMReceptionStatusID"].ToString());
            CRMReception.CRMReceptionStatusCode = iDataReader["ReceptionStatusCode"].ToString();
            CRMReception.CRMReceptionStatusName = iDataReader["ReceptionStatusDes"].ToString();
            // As in ConvertDataRowToObject, EndWorking must not be NULL, or Boolean.Parse receives
            // "" and throws.
            CRMReception.CRMReceptionStatusEnd = Boolean.Parse(iDataReader["EndWorking"].ToString());
            CRMReception.CRMReceptionDesc = iDataReader["CRMReceptionDesc"].ToString();
            CRMReception.ExitDate = iDataReader["ExitDate"].ToString();
            if (!iDataReader["CreatedBy"].Equals(DBNull.Value))
                CRMReception.CreatedBy = new Guid(iDataReader["CreatedBy"].ToString());
            if (!iDataReader["LastUpdatedBy"].Equals(DBNull.Value))
                CRMReception.LastUpdatedBy = new Guid(iDataReader["LastUpdatedBy"].ToString());
            CRMReception.CreatedDate = iDataReader["CreatedDate"].ToString();
            CRMReception.CreatedByName = iDataReader["CreateByName"].ToString();
            CRMReception.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();
            CRMReception.LastUpdateName = iDataReader["LastUpdateName"].ToString();


            // In the non-detail shape, GSerialID and GKalaID are NULL and keep their default
            // values. SerialNo, KalaNo, KalaName and vahed1 arrive as "" from the query's
            // constants.
            if (!iDataReader["GSerialID"].Equals(DBNull.Value))
                CRMReception.GSerialID = new Guid(iDataReader["GSerialID"].ToString());
            CRMReception.SerialNo = iDataReader["SerialNo"].ToString();

            if (!iDataReader["GKalaID"].Equals(DBNull.Value))
                CRMReception.GKalaID = new Guid(iDataReader["GKalaID"].ToString());
            CRMReception.KalaNo = iDataReader["KalaNo"].ToString();
            CRMReception.KalaName = iDataReader["KalaName"].ToString();
            CRMReception.vahed1 = iDataReader["vahed1"].ToString();

            return CRMReception;
        }

        /// <summary>
        /// Builds a flat report DataSet of receptions whose CRMReceptionDate lies between FromDate
        /// and ToDate. BETWEEN includes both ends.
        /// </summary>
        public static DataSet SelectReportByDate(string FromDate, string ToDate,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");

            // The nested RIGHT OUTER JOINs keep the CRMReception and CRMReceptionStatus pair as
            // the preserved side. Every reception with a matching status appears, and the creating
            // and updating users are optional. Each CRMReceptionDetail row adds its own line, with
            // tblKala and CRMDefect fields NULL where nothing matches. A reception with no detail
            // rows still appears once, with NULL detail columns.
            cmd.CommandText = @"SELECT        dbo.CRMReception.GCRMReceptionID, dbo.CRMReception.CRMReceptionNo AS [شماره قبض], dbo.CRMReception.CRMReceptionDate AS [تاریخ پذیرش], 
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

            // Both bounds are passed as strings, and how they compare with CRMReceptionDate
            // depends on that column's SQL type.
            cmd.Parameters.AddWithValue("@FromDate", FromDate);
            cmd.Parameters.AddWithValue("@ToDate", ToDate);


            // The returned data uses the query's column aliases as column names. Every column
            // except GCRMReceptionID has a non-ASCII alias, so code that reads it by name must use
            // those exact aliases.
            DataSet ret = DorsanexConnectionManager.ExecuteDataset(cmd);
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return ret;
        }

        /// <summary>
        /// Returns the receptions of one financial year that also satisfy StrCond, a raw SQL
        /// boolean expression.
        /// </summary>
        public static List<CRMReceptionModel> SelectAllByCondition(int FinancialYear, string StrCond,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");

            // dbo.CRMReception.* supplies the base columns, and the joins add the aliases
            // ConvertDataRowToObject expects, so this SELECT list must stay in step with that
            // mapper. StrCond is appended directly after AND and must not be empty. For example,
            // StrCond "CRMReceptionNo = '5'" ends the text with WHERE FinancialYear =
            // @FinancialYear AND CRMReceptionNo = '5'.
            cmd.CommandText = "SELECT  dbo.CRMReception.*, dbo.CRMReceptionStatus.ReceptionStatusCode, dbo.CRMReceptionStatus.ReceptionStatusDes, " + 
                " dbo.CRMReceptionStatus.EndWorking, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName,  " +
                " dbo.TUA_User.uName AS CreateByName, TUA_User_1.uName AS LastUpdateName " +
                "FROM   dbo.CRMReception INNER JOIN " +
                " dbo.CRMReceptionStatus ON dbo.CRMReception.GCRMReceptionStatusID = dbo.CRMReceptionStatus.GReceptionStatusID LEFT OUTER JOIN " +
                " dbo.TUA_User ON dbo.CRMReception.CreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN" +
                " dbo.TUA_User AS TUA_User_1 ON dbo.CRMReception.LastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN" +
                " dbo.tblCustomer ON dbo.CRMReception.GCustomerID = dbo.tblCustomer.GCustomerID" +
                " WHERE FinancialYear = @FinancialYear AND " + StrCond;
            // Only the year is parameterised; the rest of the filter is whatever text StrCond
            // holds.
            cmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);

            List<CRMReceptionModel> allBgrs = new List<CRMReceptionModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read())
                    allBgrs.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return allBgrs;
        }

        public static CRMReceptionSendModel SelectCRMReceptionSend(Guid GCRMReceptionID, SqlConnection sqlcon = null,
SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");

            string strSql = @"SELECT * FROM CRMReceptionSend WHERE GCRMReceptionID = @GCRMReceptionID";
            cmd.CommandText = strSql;
            cmd.Parameters.AddWithValue("@GCRMReceptionID", GCRMReceptionID);

            // The model is created up front and returned even when no row exists, so callers get
            // default values, never null. GCRMReceptionID is set only when a row is found, so
            // comparing it with the default Guid tells the two cases apart.
            CRMReceptionSendModel model = new CRMReceptionSendModel();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                // Only the first matching row is read.
                if (iDataReader.Read())
                {
                    // GCRMReceptionSendID has no DBNull check, so a matching row must carry a
                    // value for it.
                    model.GCRMReceptionSendID = new System.Guid(iDataReader["GCRMReceptionSendID"].ToString());
                    model.PSDate = iDataReader["PSDate"].ToString();
                    model.PSDescription = iDataReader["PSDescription"].ToString();
                    model.PSReciever = iDataReader["PSReciever"].ToString();
                    model.GCRMReceptionID = GCRMReceptionID;
                    // A NULL SendSMSCheck leaves the property at its default.
                    if (!iDataReader["SendSMSCheck"].Equals(DBNull.Value))
                        model.SendSMSCheck = Boolean.Parse(iDataReader["SendSMSCheck"].ToString());
                }
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return model;
        }

        /// <summary>
        /// Saves send details for a reception. It inserts a CRMReceptionSend row when none exists
        /// for the given GCRMReceptionID, and otherwise overwrites PSDate, PSReciever,
        /// PSDescription and SendSMSCheck on the existing row.
        /// </summary>
        public static void InsertCRMReceptionSend(CRMReceptionSendModel CRMReceptionSend, SqlConnection sqlcon = null,
SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");

            // The IF NOT EXISTS test picks insert or update inside one batch, so a second call for
            // the same reception updates instead of inserting. GCRMReceptionSendID is not in the
            // insert list, so its value comes from the table's own definition.
            cmd.CommandText = @"IF NOT EXISTS (SELECT Top 1 1 FROM CRMReceptionSend WHERE GCRMReceptionID = @GCRMReceptionID) BEGIN
                              INSERT INTO CRMReceptionSend ([GCRMReceptionID],[PSDate],[PSReciever],[PSDescription],[SendSMSCheck]) 
                              VALUES (@GCRMReceptionID, @PSDate, @PSReciever, @PSDescription, @SendSMSCheck) END
                                ELSE BEGIN UPDATE CRMReceptionSend SET [PSDate] = @PSDate, [PSReciever] = @PSReciever,[PSDescription] = @PSDescription,[SendSMSCheck] = @SendSMSCheck
                                 WHERE GCRMReceptionID = @GCRMReceptionID END";
            // Values go in unchanged, with none of the null-to-empty or default-Guid mapping that
            // Insert and Update apply.
            cmd.Parameters.AddWithValue("@GCRMReceptionID", CRMReceptionSend.GCRMReceptionID);
            cmd.Parameters.AddWithValue("@PSDate", CRMReceptionSend.PSDate);
            cmd.Parameters.AddWithValue("@PSReciever", CRMReceptionSend.PSReciever);
            cmd.Parameters.AddWithValue("@PSDescription", CRMReceptionSend.PSDescription);
            cmd.Parameters.AddWithValue("@SendSMSCheck", CRMReceptionSend.SendSMSCheck);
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
        /// Sends only the reception key, the status Guid and the exit date to
        /// usp_CRMReceptionUpdateStatus.
        /// </summary>
        public static void UpdateStatus(CRMReceptionModel CRMReception, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");

            cmd.CommandText = "usp_CRMReceptionUpdateStatus";
            cmd.CommandType = CommandType.StoredProcedure;
            // All three values are sent as given, so a default status Guid goes out as that Guid
            // rather than as NULL, unlike in Update.
            cmd.Parameters.AddWithValue("@GCRMReceptionID", CRMReception.GCRMReceptionID);
            cmd.Parameters.AddWithValue("@GCRMReceptionStatusID", CRMReception.GCRMReceptionStatusID);
            cmd.Parameters.AddWithValue("@ExitDate", CRMReception.ExitDate);

            try
            {
                // As in Update, the affected-row count is not checked, so a key with no matching
                // row passes silently.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }
        #endregion Methods
    }
}
