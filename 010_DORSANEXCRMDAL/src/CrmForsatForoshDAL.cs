/*
 * Reads and writes records of the CrmForsatForosh table, keyed by the Guid GCrmForsatForoshID.
 * Insert, Update, Delete and the two selects call usp_CrmForsatForosh* stored procedures, while
 * UpdatePriceList and Report send their own SQL text. Rows become CrmForsatForoshModel objects
 * through two mappers. ConvertDataRowToObject serves Select and Report and also reads uID, uName
 * and CompanyName. ConvertDataRowToObjectFull serves SelectAll and reads CustNo and CompanyName
 * but no user columns, so each result set must supply at least the columns its mapper asks for.
 * Every method except GetAttachedFile calls DorsanexConnectionManager.CloseConnection in a finally
 * block.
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
    /// All members are static and the class has no fields, so calls share no state and need no
    /// particular order.
    /// </summary>
    public sealed class CrmForsatForoshDAL
    {

        // Convert DataRow To Object
        static CrmForsatForoshModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            // Shared by Select and Report. Any query fed here must carry every column read below,
            // including uID, uName and CompanyName, or the indexer throws
            // IndexOutOfRangeException.
            CrmForsatForoshModel iCrmForsatForosh = new CrmForsatForoshModel();

            iCrmForsatForosh.CrmForsatForoshID = int.Parse(iDataReader["CrmForsatForoshID"].ToString());
            // Both Guid columns go through their text form. A NULL becomes an empty string, and
            // new Guid rejects that with FormatException.
            iCrmForsatForosh.GCrmForsatForoshID = new Guid(iDataReader["GCrmForsatForoshID"].ToString());
            iCrmForsatForosh.Topic = iDataReader["Topic"].ToString();
            iCrmForsatForosh.GCustomerID = new Guid(iDataReader["GCustomerID"].ToString());
            iCrmForsatForosh.CustName = iDataReader["CustName"].ToString();
            // Parsing to byte means Ehtemal, Ranking and TakhminTimeCode must hold 0 to 255; a
            // value of 300 or below 0 throws OverflowException.
            iCrmForsatForosh.Ehtemal = byte.Parse(iDataReader["Ehtemal"].ToString());
            iCrmForsatForosh.Ranking = byte.Parse(iDataReader["Ranking"].ToString());
            // A Ranking of 1, 2 or 3 selects a fixed title. Any other value, 0 included, leaves
            // RankingTitle at the model's default, since there is no default branch.
            switch (iCrmForsatForosh.Ranking)
            {
                case 1:
                    iCrmForsatForosh.RankingTitle = "سرد";
                    break;
                case 2:
                    iCrmForsatForosh.RankingTitle = "گرم";
                    break;
                case 3:
                    iCrmForsatForosh.RankingTitle = "داغ";
                    break;
            }
            iCrmForsatForosh.TakhminTimeCode = byte.Parse(iDataReader["TakhminTimeCode"].ToString());
            iCrmForsatForosh.TakhminTimeTitle = iDataReader["TakhminTimeTitle"].ToString();
            // The decimal prints and is parsed again under the same current culture, so the round
            // trip keeps the value; 1500.75 stays 1500.75.
            iCrmForsatForosh.TakhminPrice = decimal.Parse(iDataReader["TakhminPrice"].ToString());
            iCrmForsatForosh.Description = iDataReader["Description"].ToString();
            iCrmForsatForosh.CreatedBy = iDataReader["CreatedBy"].ToString();
            // Dates stay as whatever text the column yields, with no parsing, so their format
            // follows the column type and the current culture.
            iCrmForsatForosh.CreatedDate = iDataReader["CreatedDate"].ToString();
            iCrmForsatForosh.LastUpdatedBy = iDataReader["LastUpdatedBy"].ToString();
            iCrmForsatForosh.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();
            iCrmForsatForosh.FileName = iDataReader["FileName"].ToString();
            // In Report's query, uName comes from a LEFT OUTER JOIN, so a record with no matching
            // user reads as an empty string instead of failing.
            iCrmForsatForosh.uID = iDataReader["uID"].ToString();
            iCrmForsatForosh.uName = iDataReader["uName"].ToString();
            iCrmForsatForosh.CompanyName = iDataReader["CompanyName"].ToString();
            

            return iCrmForsatForosh;
        }
        static CrmForsatForoshModel ConvertDataRowToObjectFull(IDataReader iDataReader)
        {
            // Used only by SelectAll. Unlike ConvertDataRowToObject it reads CustNo and skips uID
            // and uName, so those are not filled on list results.
            CrmForsatForoshModel iCrmForsatForosh = new CrmForsatForoshModel();

            iCrmForsatForosh.CrmForsatForoshID = int.Parse(iDataReader["CrmForsatForoshID"].ToString());
            iCrmForsatForosh.GCrmForsatForoshID = new Guid(iDataReader["GCrmForsatForoshID"].ToString());
            iCrmForsatForosh.Topic = iDataReader["Topic"].ToString();
            iCrmForsatForosh.GCustomerID = new Guid(iDataReader["GCustomerID"].ToString());
            iCrmForsatForosh.CustName = iDataReader["CustName"].ToString();
            iCrmForsatForosh.CustNo =iDataReader["CustNo"].ToString();
            iCrmForsatForosh.CompanyName =iDataReader["CompanyName"].ToString();
            iCrmForsatForosh.Ehtemal = byte.Parse(iDataReader["Ehtemal"].ToString());
            iCrmForsatForosh.Ranking = byte.Parse(iDataReader["Ranking"].ToString());
            // This is the same Ranking-to-title mapping as in ConvertDataRowToObject, so a change
            // to one needs the same change in the other.
            switch (iCrmForsatForosh.Ranking)
            {
                case 1:
                    iCrmForsatForosh.RankingTitle = "سرد";
                    break;
                case 2:
                    iCrmForsatForosh.RankingTitle = "گرم";
                    break;
                case 3:
                    iCrmForsatForosh.RankingTitle = "داغ";
                    break;
            }
            iCrmForsatForosh.TakhminTimeCode = byte.Parse(iDataReader["TakhminTimeCode"].ToString());
            iCrmForsatForosh.TakhminTimeTitle = iDataReader["TakhminTimeTitle"].ToString();
            iCrmForsatForosh.TakhminPrice = decimal.Parse(iDataReader["TakhminPrice"].ToString());
            iCrmForsatForosh.Description = iDataReader["Description"].ToString();
            iCrmForsatForosh.CreatedBy = iDataReader["CreatedBy"].ToString();
            iCrmForsatForosh.CreatedDate = iDataReader["CreatedDate"].ToString();
            iCrmForsatForosh.LastUpdatedBy = iDataReader["LastUpdatedBy"].ToString();
            iCrmForsatForosh.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();
            iCrmForsatForosh.FileName = iDataReader["FileName"].ToString();
            
            return iCrmForsatForosh;
        }

        //Insert
        public static Guid Insert(string topic, Guid GcustomerID, byte ehtemal, byte ranking, byte takhminTimeCode, decimal takhminPrice, string description, string createdBy, string createdDate, string lastUpdatedBy, string lastUpdatedDate, string UID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_CrmForsatForoshInsert";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@Topic", topic);
            cmd.Parameters.AddWithValue("@GCustomerID", GcustomerID);
            cmd.Parameters.AddWithValue("@Ehtemal", ehtemal);
            cmd.Parameters.AddWithValue("@Ranking", ranking);
            cmd.Parameters.AddWithValue("@TakhminTimeCode", takhminTimeCode);
            cmd.Parameters.AddWithValue("@TakhminPrice", takhminPrice);
            cmd.Parameters.AddWithValue("@Description", description);
            cmd.Parameters.AddWithValue("@CreatedBy", createdBy);
            // Created and updated dates travel as strings, so their format is whatever the caller
            // built.
            cmd.Parameters.AddWithValue("@CreatedDate", createdDate);
            cmd.Parameters.AddWithValue("@LastUpdatedBy", lastUpdatedBy);
            cmd.Parameters.AddWithValue("@LastUpdatedDate", lastUpdatedDate);
            cmd.Parameters.AddWithValue("@uID", UID);

            Guid id;
            try
            {
                // The procedure's first scalar must be a Guid or its text. A null result throws
                // NullReferenceException on ToString, and the finally block still runs
                // CloseConnection.
                id = new Guid(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return id;
        }


        //Select
        public static CrmForsatForoshModel Select(Guid GcrmForsatForoshID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_CrmForsatForoshSelect";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@GCrmForsatForoshID", GcrmForsatForoshID);

            CrmForsatForoshModel crmForsatForoshModel = null;
            IDataReader iDataReader = null;
            try
            {
                iDataReader = cmd.ExecuteReader();

                // Maps with ConvertDataRowToObject, so usp_CrmForsatForoshSelect must return uID,
                // uName and CompanyName. When no row matches, the method returns null.
                if (iDataReader.Read()) crmForsatForoshModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return crmForsatForoshModel;
        }

        //SelectAll
        public static List<CrmForsatForoshModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_CrmForsatForoshSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;

            // Never null: an empty result set gives an empty list.
            List<CrmForsatForoshModel> ilist = new List<CrmForsatForoshModel>();
            IDataReader iDataReader = null;
            try
            {
                // Each row goes through ConvertDataRowToObjectFull, so uID and uName are left
                // unset on these models.
                iDataReader = cmd.ExecuteReader();

                while (iDataReader.Read()) ilist.Add(ConvertDataRowToObjectFull(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return ilist;
        }


        //Update
        public static void Update(Guid GcrmForsatForoshID, string topic, Guid GcustomerID, byte ehtemal, byte ranking, byte takhminTimeCode, decimal takhminPrice, string description, string createdBy, string createdDate, string lastUpdatedBy, string lastUpdatedDate, string uID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_CrmForsatForoshUpdate";
            cmd.CommandType = CommandType.StoredProcedure;

            // The Guid picks the row. The other twelve values follow in the same order Insert
            // sends them.
            cmd.Parameters.AddWithValue("@GCrmForsatForoshID", GcrmForsatForoshID);
            cmd.Parameters.AddWithValue("@Topic", topic);
            cmd.Parameters.AddWithValue("@GCustomerID", GcustomerID);
            cmd.Parameters.AddWithValue("@Ehtemal", ehtemal);
            cmd.Parameters.AddWithValue("@Ranking", ranking);
            cmd.Parameters.AddWithValue("@TakhminTimeCode", takhminTimeCode);
            cmd.Parameters.AddWithValue("@TakhminPrice", takhminPrice);
            cmd.Parameters.AddWithValue("@Description", description);
            cmd.Parameters.AddWithValue("@CreatedBy", createdBy);
            cmd.Parameters.AddWithValue("@CreatedDate", createdDate);
            cmd.Parameters.AddWithValue("@LastUpdatedBy", lastUpdatedBy);
            cmd.Parameters.AddWithValue("@LastUpdatedDate", lastUpdatedDate);
            cmd.Parameters.AddWithValue("@uID", uID);

            try
            {
                // The rows-affected count is ignored, so an unknown Guid raises nothing here.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        //Delete
        public static void Delete(Guid GcrmForsatForoshID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_CrmForsatForoshDelete";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@GCrmForsatForoshID", GcrmForsatForoshID);

            try
            {
                // The row count is dropped here too, so deleting a missing Guid passes silently.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }


        /// <summary>
        /// Runs the same procedure as Select but returns the live reader. The reader and its
        /// connection stay open and no CloseConnection runs here, so the caller owns closing both.
        /// </summary>
        public static IDataReader GetAttachedFile(Guid GcrmForsatForoshID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_CrmForsatForoshSelect";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@GCrmForsatForoshID", GcrmForsatForoshID);
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Writes a file's bytes and its name onto one record with a direct UPDATE statement, not a
        /// stored procedure.
        /// </summary>
        public static void UpdatePriceList(Guid GCrmForsatForoshID, byte[] PriceList, string FileName,  SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            // The WHERE clause on the Guid limits the change to that record. If no record matches,
            // nothing is updated and no error follows.
            cmd.CommandText = "UPDATE CrmForsatForosh SET PriceList = @PriceList, FileName = @FileName WHERE GCrmForsatForoshID = @GCrmForsatForoshID";
            cmd.Parameters.AddWithValue("FileName",FileName);
            cmd.Parameters.AddWithValue("PriceList", PriceList);
            cmd.Parameters.AddWithValue("GCrmForsatForoshID", GCrmForsatForoshID);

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
        /// Filters records by customer, user, a percent range and a price range. Each filter
        /// switches off when left empty, and the rows are mapped through ConvertDataRowToObject.
        /// </summary>
        public static List<CrmForsatForoshModel> Report(Guid GcustomerID, string uID, string fromPercent, string toPercent, string fromPrice, string toPrice, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            // The INNER JOINs to tblCustomer and TakhminTime drop any record whose CustomerID or
            // TakhminTimeCode has no match, while the LEFT OUTER JOIN keeps records with no user.
            // Ehtemal is multiplied by 10 before the percent test: with FromPercent 50 and
            // ToPercent 80, Ehtemal 7 (70) passes and 9 (90) does not. A bound of 0 disables its
            // test.
            cmd.CommandText = @"SELECT     dbo.CrmForsatForosh.GCrmForsatForoshID,dbo.CrmForsatForosh.CrmForsatForoshID, dbo.CrmForsatForosh.Topic, dbo.CrmForsatForosh.GCustomerID, dbo.CrmForsatForosh.PriceList, 
                                                  dbo.CrmForsatForosh.Ehtemal, dbo.CrmForsatForosh.Ranking, dbo.CrmForsatForosh.TakhminTimeCode, dbo.CrmForsatForosh.TakhminPrice, 
                                                  dbo.CrmForsatForosh.Description, dbo.CrmForsatForosh.CreatedBy, dbo.CrmForsatForosh.CreatedDate, dbo.CrmForsatForosh.LastUpdatedBy, 
                                                  dbo.CrmForsatForosh.LastUpdatedDate, dbo.CrmForsatForosh.FileName, dbo.TakhminTime.TakhminTimeTitle, dbo.tblCustomer.CustName, 
                                                  dbo.CrmForsatForosh.uID, dbo.TUA_User.uName, dbo.tblCustomer.CustNo, dbo.tblCustomer.EshterakNo, dbo.tblCustomer.CompanyName
                            FROM         dbo.CrmForsatForosh INNER JOIN
                                                  dbo.tblCustomer ON dbo.CrmForsatForosh.CustomerID = dbo.tblCustomer.CustomerID INNER JOIN
                                                  dbo.TakhminTime ON dbo.CrmForsatForosh.TakhminTimeCode = dbo.TakhminTime.TakhminTimeCode LEFT OUTER JOIN
                                                  dbo.TUA_User ON dbo.CrmForsatForosh.uID = dbo.TUA_User.uID
                            WHERE (CrmForsatForosh.GcustomerID = @GCustomerID OR @GcustomerID IS NULL) AND
                            (CrmForsatForosh.uID = @uID OR @uID IS NULL) AND 
                            (Ehtemal * 10 >= @FromPercent OR @FromPercent = 0)AND
                            (Ehtemal * 10 <= @ToPercent OR @ToPercent = 0) AND
                            (TakhminPrice >= @FromPrice OR @FromPrice = 0) AND
                            (TakhminPrice <= @ToPrice OR @ToPrice = 0)";
            // Guid.Empty (all customers) and a null uID (all users) are sent as NULL, which turns
            // that filter off.
            if (GcustomerID == default(Guid)) cmd.Parameters.AddWithValue("@GCustomerID", DBNull.Value); else cmd.Parameters.AddWithValue("@GCustomerID", GcustomerID);
            // Only null takes the match-all branch. An empty string is not null, so it matches
            // only records whose uID is empty.
            cmd.Parameters.AddWithValue("@uID", (object)uID ?? DBNull.Value);
            // Price bounds go in as the caller's strings and are compared on the SQL side; a bound
            // of "0" switches itself off through its = 0 test.
            cmd.Parameters.AddWithValue("@FromPrice", fromPrice);
            cmd.Parameters.AddWithValue("@ToPrice", toPrice);
            List<CrmForsatForoshModel> ilist = new List<CrmForsatForoshModel>();
            IDataReader iDataReader = null;
            try
            {
                // Percent bounds are trimmed, and blank or "0" is sent as 0, which disables the
                // test. Any other text must parse as a decimal: " 75 " becomes 75, while "abc"
                // throws FormatException and a null string throws on Trim. These steps sit inside
                // the try, so any such failure still reaches the finally block.
                if (toPercent.Trim() == "" || toPercent.Trim() == "0")
                    cmd.Parameters.AddWithValue("@ToPercent", 0);
                else
                    cmd.Parameters.AddWithValue("@ToPercent", decimal.Parse(toPercent.Trim()));
                // Same rule for the lower bound. It is added after @ToPercent, which works because
                // SqlClient binds parameters by name, not by position.
                if (fromPercent.Trim() == "" || fromPercent.Trim() == "0")
                    cmd.Parameters.AddWithValue("@FromPercent", 0);
                else
                    cmd.Parameters.AddWithValue("@FromPercent", decimal.Parse(fromPercent.Trim()));

                // The reader opens only after all six parameters exist, because the SQL text
                // refers to each of them.
                iDataReader = cmd.ExecuteReader();

                while (iDataReader.Read()) ilist.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return ilist;
        }
       
    }
}
