/*
 * Reads, writes and reports on KartSefaresh records in SQL Server, using stored procedures for the
 * basic create, read, update and delete calls and inline SQL for the filtered lists and the
 * DataSet reports. Nearly every method gets its command from the ConfigureCommand helper on the
 * caller's connection, transaction and database name, runs one statement, then hands the
 * transaction to CloseConnection before returning. The month-based SelectAllByDate overload is the
 * one method that instead builds its own connection from a connection string. Methods that return
 * models pass each row to ConvertDataRowToObject, so every query they run must supply the columns
 * that mapper reads. The class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using DORSANEX.IndustrialAccModel;
using DORSANEX.CommonLibrary;
using System.Data.SqlClient;
using System.Data;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Sealed, with a private constructor, so its static methods are the only way to use it.
    /// </summary>
    public sealed class KartSefareshDAL
    {
        KartSefareshDAL() { }

        /// <summary>
        /// Builds one model from the reader's current row, looking columns up by name. Nullable
        /// value columns are set only when they are not DBNull, so the model's own defaults stay
        /// otherwise. Text columns are copied with ToString, which turns DBNull into an empty
        /// string. Any column named here that the query lacks makes the indexer throw, which is why
        /// every list query selects the joined item, formula, warehouse, shift, unit and customer
        /// columns.
        /// </summary>
        private static KartSefareshModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            KartSefareshModel Model = new KartSefareshModel();

            // Numbers, dates and decimals go through ToString and then Parse, so the current
            // culture's formats apply to the text form of the value.
            if (iDataReader["KartSefareshId"] != System.DBNull.Value)
                Model.KartSefareshId = Int32.Parse(iDataReader["KartSefareshId"].ToString());
            if (iDataReader["GKartSefareshId"] != System.DBNull.Value)
                Model.GKartSefareshId = new Guid(iDataReader["GKartSefareshId"].ToString());
            // Kept as text, not parsed, so card numbers keep their leading zeros, such as the
            // five-digit form made by SelectNewCode.
            Model.KartSefareshNo = iDataReader["KartSefareshNo"].ToString();
            if (iDataReader["KartSefareshDate"] != System.DBNull.Value)
                Model.KartSefareshDate = DateTime.Parse(iDataReader["KartSefareshDate"].ToString());
            Model.Atf = iDataReader["Atf"].ToString();
            if (iDataReader["GFormulaId"] != System.DBNull.Value)
                Model.GFormulaId = new Guid(iDataReader["GFormulaId"].ToString());
            if (iDataReader["GProductId"] != System.DBNull.Value)
                Model.GProductId = new Guid(iDataReader["GProductId"].ToString());
            if (iDataReader["GInvID"] != System.DBNull.Value)
                Model.GInvID = new Guid(iDataReader["GInvId"].ToString());
            if (iDataReader["Amount"] != System.DBNull.Value)
                Model.Amount = Decimal.Parse(iDataReader["Amount"].ToString());
            if (iDataReader["RealAmount"] != System.DBNull.Value)
                Model.RealAmount = Decimal.Parse(iDataReader["RealAmount"].ToString());
            if (iDataReader["FinancialYear"] != System.DBNull.Value)
                Model.FinancialYear = Int32.Parse(iDataReader["FinancialYear"].ToString());
            // Unlike its neighbours, this test compares against an empty string. DBNull.ToString()
            // is empty, so a null shift id is skipped just the same.
            if (iDataReader["GWorkShiftId"].ToString() != "")
                Model.GWorkShiftId = new Guid(iDataReader["GWorkShiftId"].ToString());
            if (iDataReader["StatusCode"] != System.DBNull.Value)
                Model.StatusCode = Byte.Parse(iDataReader["StatusCode"].ToString());
            Model.WorkShiftTitle = iDataReader["WorkShiftTitle"].ToString();
            Model.RadyabiNo = iDataReader["RadyabiNo"].ToString();
            Model.SefareshNo = iDataReader["SefareshNo"].ToString();
            Model.pDesc = iDataReader["pDesc"].ToString();
            // Depends on KartSefareshDate having been set above. It is a computed value, not a
            // column, so it must stay after the date is read.
            Model.ShamsiKartSefareshDate = AHelper.ToShamsi(Model.KartSefareshDate);
            Model.FormulaCode = iDataReader["FormulaCode"].ToString();
            Model.FormulaName = iDataReader["FormulaName"].ToString();            
            Model.InvName = iDataReader["InvName"].ToString();
            // The item's unit, number and name come from the joined item table under its own
            // column names and are stored under the model's product names.
            Model.ProductUnit = iDataReader["Vahed1"].ToString();
            Model.ProductCode = iDataReader["KalaNo"].ToString();
            Model.ProductName = iDataReader["KalaName"].ToString();
            Model.FaniNo = iDataReader["FaniNo"].ToString();
            // The secondary unit id and quantity are optional, so both are guarded. The unit name
            // is plain text and becomes empty when there is no match.
            if (iDataReader["GKalaSecUnitID"] != System.DBNull.Value)
                Model.GKalaSecUnitID = new Guid(iDataReader["GKalaSecUnitID"].ToString());
            Model.SecUnitName = iDataReader["SecUnitName"].ToString();
            if (iDataReader["SecUnitQuantity"] != System.DBNull.Value)
                Model.SecUnitQuantity = decimal.Parse(iDataReader["SecUnitQuantity"].ToString());

            // A SQL bit column reads as "True" or "False", which is the text Boolean.Parse
            // accepts.
            if (iDataReader["HavePeymankar"] != System.DBNull.Value)
                Model.HavePeymankar = Boolean.Parse(iDataReader["HavePeymankar"].ToString());

            // The customer link is optional. CustNo and CustName come from a LEFT JOIN, so they
            // are empty when no customer is linked.
            if (iDataReader["GCustomerID"] != System.DBNull.Value)
                Model.GCustomerID = new Guid(iDataReader["GCustomerID"].ToString());
            Model.CustNo = iDataReader["CustNo"].ToString();
            Model.CustName = iDataReader["CustName"].ToString();
            
            return Model;
            
        }


        /// <summary>
        /// Adds one record through usp_KartSefareshInsert and returns the procedure's scalar result
        /// as the new record's Guid. The procedure must return that id as the first column of its
        /// first row, because the result is turned into a string and parsed as a Guid. Neither id
        /// field of the model is sent. StatusCode is sent here but not by Update, so after the
        /// insert the status changes only through UpdateStatus.
        /// </summary>
        public static Guid Insert(KartSefareshModel KartSefaresh, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
           
            // The helper builds the command from the optional connection, transaction and database
            // name. Passing a transaction lets several of these calls share one unit of work.
            SqlCommand com = sqlcon.ConfigureCommand(sqlTran, DatabaseName);

            com.CommandText = "usp_KartSefareshInsert";
            com.CommandType = CommandType.StoredProcedure;

            com.Parameters.AddWithValue("@KartSefareshNo", KartSefaresh.KartSefareshNo);
            com.Parameters.AddWithValue("@KartSefareshDate", KartSefaresh.KartSefareshDate);
            com.Parameters.AddWithValue("@Atf", KartSefaresh.Atf);
            com.Parameters.AddWithValue("@GFormulaId", KartSefaresh.GFormulaId);
            com.Parameters.AddWithValue("@GProductId", KartSefaresh.GProductId);
            com.Parameters.AddWithValue("@GInvID", KartSefaresh.GInvID);
            com.Parameters.AddWithValue("@Amount", KartSefaresh.Amount);
            com.Parameters.AddWithValue("@FinancialYear", KartSefaresh.FinancialYear);
            com.Parameters.AddWithValue("@GWorkShiftId", KartSefaresh.GWorkShiftId);
            com.Parameters.AddWithValue("@SefareshNo", KartSefaresh.SefareshNo);
            com.Parameters.AddWithValue("@RealAmount", KartSefaresh.RealAmount);
            com.Parameters.AddWithValue("@RadyabiNo", KartSefaresh.RadyabiNo);
            com.Parameters.AddWithValue("@GKalaSecUnitID", KartSefaresh.GKalaSecUnitID);
            com.Parameters.AddWithValue("@SecUnitQuantity", KartSefaresh.SecUnitQuantity);
            com.Parameters.AddWithValue("@pDesc", KartSefaresh.pDesc);
            com.Parameters.AddWithValue("@GCustomerID", KartSefaresh.GCustomerID);
            com.Parameters.AddWithValue("@HavePeymankar", KartSefaresh.HavePeymankar);
            com.Parameters.AddWithValue("@StatusCode", KartSefaresh.StatusCode);

            // A result that is not a Guid's text makes the Guid constructor throw before
            // CloseConnection is reached.
            Guid Result = new Guid(com.ExecuteScalar().ToString());

            // Closing comes after the scalar has been read. The transaction is passed along so the
            // helper can treat enlisted connections the same way in every method.
            com.Connection.CloseConnection(sqlTran);

            return Result;




        }

        /// <summary>
        /// Loads one record by its Guid through usp_KartSefareshSelect. Only the first row is
        /// mapped, and the result is null when no row matches, so callers must check for null.
        /// </summary>
        public static KartSefareshModel Select(Guid GKartSefareshId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            
            SqlCommand com = sqlcon.ConfigureCommand(sqlTran, DatabaseName);

            com.CommandText = "usp_KartSefareshSelect";
            com.CommandType = CommandType.StoredProcedure;

            com.Parameters.AddWithValue("@GKartSefareshId", GKartSefareshId);

            IDataReader iDataReader = com.ExecuteReader();
            KartSefareshModel Model = null;
            // Read returns false on an empty result, so the mapper runs at most once.
            if (iDataReader.Read())
            {
                Model = ConvertDataRowToObject(iDataReader);

            }
            com.Connection.CloseConnection(sqlTran);

            return Model;

           
            



        }
        /// <summary>
        /// Lists the records whose warehouse is linked to the user GuCode, filtered by the
        /// contractor flag. The INNER JOIN to InvUser drops any record whose warehouse has no row
        /// for that user. Besides the given financial year, records from any year with StatusCode
        /// below 3 are kept, so unfinished items from earlier years still show. Rows are sorted by
        /// KartSefareshNo cast to an integer, newest number first; for example 10 comes before 9,
        /// which text ordering would reverse.
        /// </summary>
        public static List<KartSefareshModel> SelectAll(bool HavePeymankar, int FinancialYear, Guid GuCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The OUTER APPLY takes a single linked cost-centre row (TOP 1 with no ORDER BY) so
            // that each record yields one row; records with no centre still appear, with null
            // centre columns. OrderNo is a constant empty string in this query.
            string sqlStatement = @"SELECT dbo.KartSefaresh.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.tblInv.InvCode, 
	dbo.tblInv.InvName, dbo.WorkShift.WorkShiftTitle, dbo.tblSecondaryUnits.SecUnitName, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, CenterBase.cbCode, 
	CenterBase.cbName, OrderCust.CustNo AS OrderCustNo, OrderCust.CustName AS OrderCustName, '' AS OrderNo, PersonelFunction, MachineFunction, dbo.tblKala.FaniNo
FROM  dbo.KartSefaresh LEFT OUTER JOIN
        dbo.tblInv ON dbo.KartSefaresh.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
        dbo.tblKala ON dbo.KartSefaresh.GProductId = dbo.tblKala.GKalaID LEFT OUTER JOIN
        dbo.WorkShift ON dbo.KartSefaresh.GWorkShiftId = dbo.WorkShift.GWorkShiftId INNER JOIN
        dbo.InvUser ON dbo.KartSefaresh.GInvID = dbo.InvUser.GInvID  LEFT OUTER JOIN
        dbo.tblCustomer ON dbo.KartSefaresh.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
        dbo.tblSecondaryUnits ON dbo.KartSefaresh.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
        dbo.Formula ON dbo.KartSefaresh.GFormulaId = dbo.Formula.GFormulaId LEFT OUTER JOIN
        dbo.tblCustomer AS OrderCust ON dbo.Formula.GCustomerID = OrderCust.GCustomerID OUTER APPLY
		(SELECT TOP 1 CB.cbCode, CB.cbName, PTCB.PersonelFunction, PTCB.MachineFunction
			FROM dbo.tblCenterBase AS CB INNER JOIN dbo.KartSefareshToCenterBase AS PTCB ON CB.GcbID = PTCB.GCbId
			WHERE PTCB.GKartSefareshId = KartSefaresh.GKartSefareshId) AS CenterBase
WHERE  (KartSefaresh.FinancialYear = @FinancialYear OR KartSefaresh.StatusCode < 3)
    AND InvUser.GuCode = @GuCode AND KartSefaresh.HavePeymankar = @HavePeymankar
ORDER BY CAST(KartSefareshNo AS INT) DESC";

           
            // Only the three @ parameters are bound. The WHERE clause uses @HavePeymankar on the
            // bit column, so the bool argument compares directly.
            SqlCommand com = sqlcon.ConfigureCommand(sqlTran, DatabaseName);

            com.CommandText = sqlStatement;
            com.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            com.Parameters.AddWithValue("@GuCode", GuCode);
            com.Parameters.AddWithValue("@HavePeymankar", HavePeymankar);

            IDataReader iDataReader = com.ExecuteReader();
            List<KartSefareshModel> kartSefareshList = new List<KartSefareshModel>();
            // Each row is first mapped by the shared converter, then filled with the centre and
            // order-customer columns that only this query supplies.
            while (iDataReader.Read())
            {
                KartSefareshModel kartSefareshModel = ConvertDataRowToObject(iDataReader);
                // The cost-centre and order columns come from OUTER APPLY or LEFT JOIN and may be
                // null; ToString stores them as empty strings.
                kartSefareshModel.CbCode = iDataReader["cbCode"].ToString();
                kartSefareshModel.CbName = iDataReader["cbName"].ToString();
                kartSefareshModel.OrderNo = iDataReader["OrderNo"].ToString();
                kartSefareshModel.OrderCustNo = iDataReader["OrderCustNo"].ToString();
                kartSefareshModel.OrderCustName = iDataReader["OrderCustName"].ToString();
                kartSefareshList.Add(kartSefareshModel);

            }
            com.Connection.CloseConnection(sqlTran);

            return kartSefareshList;




        }
        /// <summary>
        /// Returns the raw result of usp_KartSefareshSelectAll for one financial year as a DataSet,
        /// leaving column handling to the caller.
        /// </summary>
        public static System.Data.DataSet SelectAllByDataSet(int FinancialYear, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {


            SqlCommand com = sqlcon.ConfigureCommand(sqlTran, DatabaseName);

            com.CommandText = "usp_KartSefareshSelectAll";
            com.CommandType = CommandType.StoredProcedure;
            com.Parameters.AddWithValue("@FinancialYear", FinancialYear);

            DataSet ds= com.ExecuteDataset();


            com.Connection.CloseConnection(sqlTran);

            return ds;




        }
        /// <summary>
        /// Rewrites a record through usp_KartSefareshUpdate, keyed by GKartSefareshId. It sends the
        /// same fields as Insert except StatusCode, which this call never changes.
        /// </summary>
        public static void Update(KartSefareshModel KartSefaresh, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {


            SqlCommand com = sqlcon.ConfigureCommand(sqlTran, DatabaseName);

            com.CommandText = "usp_KartSefareshUpdate";
            com.CommandType = CommandType.StoredProcedure;
            com.Parameters.AddWithValue("@GKartSefareshId", KartSefaresh.GKartSefareshId);
            com.Parameters.AddWithValue("@KartSefareshNo", KartSefaresh.KartSefareshNo);
            com.Parameters.AddWithValue("@KartSefareshDate", KartSefaresh.KartSefareshDate);
            com.Parameters.AddWithValue("@Atf", KartSefaresh.Atf);
            com.Parameters.AddWithValue("@GFormulaId", KartSefaresh.GFormulaId);
            com.Parameters.AddWithValue("@GProductId", KartSefaresh.GProductId);
            com.Parameters.AddWithValue("@GInvID", KartSefaresh.GInvID);
            com.Parameters.AddWithValue("@Amount", KartSefaresh.Amount);
            com.Parameters.AddWithValue("@FinancialYear", KartSefaresh.FinancialYear);
            com.Parameters.AddWithValue("@GWorkShiftId", KartSefaresh.GWorkShiftId);
            com.Parameters.AddWithValue("@SefareshNo", KartSefaresh.SefareshNo);
            com.Parameters.AddWithValue("@RealAmount", KartSefaresh.RealAmount);
            com.Parameters.AddWithValue("@RadyabiNo", KartSefaresh.RadyabiNo);
            com.Parameters.AddWithValue("@GKalaSecUnitID", KartSefaresh.GKalaSecUnitID);
            com.Parameters.AddWithValue("@SecUnitQuantity", KartSefaresh.SecUnitQuantity);
            com.Parameters.AddWithValue("@pDesc", KartSefaresh.pDesc);
            com.Parameters.AddWithValue("@GCustomerID", KartSefaresh.GCustomerID);
            com.Parameters.AddWithValue("@HavePeymankar", KartSefaresh.HavePeymankar);
            // ExecuteNonQuery's affected-row count is discarded, so an id that matches nothing
            // gives no error here.
            com.ExecuteNonQuery();
            com.Connection.CloseConnection(sqlTran);





        }

        /// <summary>
        /// Removes one record by Guid through usp_KartSefareshDelete. Whatever rows that procedure
        /// touches besides this record is up to the procedure itself.
        /// </summary>
        public static void Delete(Guid GKartSefareshId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {


            SqlCommand com = sqlcon.ConfigureCommand(sqlTran, DatabaseName);

            com.CommandText = "usp_KartSefareshDelete";
            com.CommandType = CommandType.StoredProcedure;

            com.Parameters.AddWithValue("@GKartSefareshId", GKartSefareshId);
            com.ExecuteNonQuery();
            com.Connection.CloseConnection(sqlTran);


        }

        /// <summary>
        /// Lists every record in one month of the Persian calendar, given as year and month. The
        /// start is day 01. The end day is 31 for months 1 to 6, 30 for months 7 to 11, and for
        /// month 12 either 30 or 29 depending on PersianCalendar.IsLeapYear. For example, month 7
        /// gives the range ".../07/01" to ".../07/30", with the month number padded to two digits.
        /// </summary>
        public static List<KartSefareshModel> SelectAllByDate(int year, int month, string conStr, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The month is zero-padded so the string has the fixed year/MM/dd shape that is passed
            // to AHelper.ToMiladi.
            string fromDateStr = year.ToString() + "/" + month.ToString().PadLeft(2, '0') + "/01";
            string toDateStr = year.ToString() + "/" + month.ToString().PadLeft(2, '0');
            // The three tests do not overlap, so exactly one day suffix is added when month is
            // between 1 and 12.
            if (month < 7)
                toDateStr += "/31";
            if (month >= 7 && month < 12)
            {
                toDateStr += "/30";
            }
            if (month == 12)
            {
                toDateStr += new System.Globalization.PersianCalendar().IsLeapYear(year) ? "/30" : "/29";
            }
            DateTime fromDate = DORSANEX.CommonLibrary.AHelper.ToMiladi(fromDateStr);
            // One day is added to the converted end date, and the query uses "<" on it. This way
            // the whole last day is included whatever time of day is stored.
            DateTime toDate = DORSANEX.CommonLibrary.AHelper.ToMiladi(toDateStr).AddDays(1);
            // The sqlcon argument is replaced by a new connection built from conStr, and the
            // command is created on it directly. So sqlTran and DatabaseName are not applied to
            // this query.
            sqlcon = new SqlConnection(conStr);
            SqlCommand comm = sqlcon.CreateCommand();
            // This query has no user or year filter and no cost-centre columns. It selects only
            // what ConvertDataRowToObject reads.
            comm.CommandText = @"SELECT dbo.KartSefaresh.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, 
    dbo.tblInv.InvCode, dbo.tblSecondaryUnits.SecUnitName, dbo.tblInv.InvName, dbo.WorkShift.WorkShiftTitle, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName
FROM  dbo.KartSefaresh LEFT OUTER JOIN
    dbo.tblCustomer ON dbo.KartSefaresh.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
    dbo.Formula ON dbo.KartSefaresh.GFormulaId = dbo.Formula.GFormulaId LEFT OUTER JOIN
    dbo.tblInv ON dbo.KartSefaresh.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.tblKala ON dbo.KartSefaresh.GProductId = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.WorkShift ON dbo.KartSefaresh.GWorkShiftId = dbo.WorkShift.GWorkShiftId LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.KartSefaresh.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
Where KartSefareshDate >= @FromDate And KartSefareshDate < @ToDate";
            // Both bounds are cut to midnight with .Date before binding, so the range runs from
            // the first day's start up to, but not including, the day after the last day.
            comm.Parameters.AddWithValue("@FromDate", fromDate.Date);
            comm.Parameters.AddWithValue("@ToDate", toDate.Date);
            // The connection is opened by hand here because it did not come from ConfigureCommand.
            sqlcon.Open();

            IDataReader iDataReader = comm.ExecuteReader();
            List<KartSefareshModel> Modelsss = new List<KartSefareshModel>();
            while (iDataReader.Read())
            {
                Modelsss.Add(ConvertDataRowToObject(iDataReader));
            }
            // The reader is left to CloseConnection as in the other methods, called with sqlTran
            // even though this command was not enlisted in it.
            comm.Connection.CloseConnection(sqlTran);

            return Modelsss;

        }

        /// <summary>
        /// Builds a DataSet report of loss rows for one item, one row per record, within an
        /// inclusive date range. Loss rows are joined to View_SanadKala on item, warehouse and
        /// GOperID equal to the record id, which supplies the inbound price summed as the amount.
        /// The Condition text is pasted after the fixed WHERE clause before GROUP BY, so it must be
        /// empty or start with a connector such as AND, and it may refer to
        /// KartSefareshToCenterBase, which is joined only for that use.
        /// </summary>
        public static DataSet SelectReportByLossProduct(DateTime FromDate, DateTime ToDate, Guid GKalaId, int ChType, string Condition, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The column aliases are the report's display headers. dbo.DateMDToSHD2 adds the
            // record date in its Shamsi text form beside the stored date.
            string sqlStatement = @"SELECT     dbo.KartSefaresh.GKartSefareshId, dbo.KartSefaresh.KartSefareshDate, dbo.DateMDToSHD2(dbo.KartSefaresh.KartSefareshDate) AS تاریخ, 
                                          dbo.KartSefaresh.KartSefareshNo AS [گزارش تولید], dbo.KartSefaresh.Atf AS عطف, KartSefaresh.pDesc AS شرح, Kala.KalaNo AS [کد کالا], Kala.KalaName AS [نام کالا], Kala.vahed1 AS واحد, 
                                          Kala.GroupName AS [نام گروه], Kala.FaniNo AS [شماره فنی], SUM(dbo.KartSefaresh.Amount) AS [مقدار تولید], dbo.Formula.FormulaCode AS [کد فرمول], 
                                          dbo.Formula.FormulaName AS [نام فرمول], dbo.tblInv.InvName AS [انبار مواد اولیه], SUM(Loss.Amount) AS [مقدار ضایعات], SUM(dbo.View_SanadKala.VaredePrice) AS مبلغ, 
                                          Kala.KalaDesc AS [شرح 1], Kala.KalaDesc2 AS [شرح 2], Kala.KalaDesc3 AS [شرح 3], Kala.KalaDesc4 AS [شرح 4], Kala.barCode AS بارکد, Kala.code1 AS [کد کلاس], 
                                          Kala.name1 AS [نام کلاس], Kala.code2 AS [کد سرگروه], Kala.name2 AS [نام سرگروه], Kala.code3 AS [کد گروه], Kala.name3 AS گروه, Kala.code4 AS [کد زیرگروه], Kala.name4 AS [نام زیر گروه]
                    FROM         dbo.KartSefareshLossProduct AS Loss INNER JOIN
                                          dbo.KartSefaresh ON Loss.GKartSefareshId = dbo.KartSefaresh.GKartSefareshId INNER JOIN
                                          dbo.View_SanadKala ON Loss.GKalaId = dbo.View_SanadKala.GKalaID AND Loss.GInvID = dbo.View_SanadKala.GInvID AND 
                                          Loss.GKartSefareshId = dbo.View_SanadKala.GOperID INNER JOIN
                                          dbo.View_KalaServiceWithGroup AS Kala ON dbo.KartSefaresh.GProductId = Kala.GKalaID INNER JOIN
                                          dbo.Formula ON dbo.KartSefaresh.GFormulaId = dbo.Formula.GFormulaId INNER JOIN
                                          dbo.tblInv ON Loss.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
                                          dbo.KartSefareshToCenterBase ON dbo.KartSefaresh.GKartSefareshId = dbo.KartSefareshToCenterBase.GKartSefareshId
                    WHERE     dbo.KartSefaresh.KartSefareshDate BETWEEN @FromDate AND @ToDate AND Loss.GKalaId = @GKalaID " + Condition +
                    @"
                    GROUP BY dbo.KartSefaresh.GKartSefareshId, dbo.KartSefaresh.KartSefareshDate, dbo.KartSefaresh.KartSefareshNo, dbo.KartSefaresh.Atf, Kala.KalaNo, Kala.KalaName, Kala.vahed1, 
                                          Kala.GroupName, Kala.FaniNo, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.tblInv.InvName, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, 
                                          Kala.KalaDesc4, Kala.barCode, Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4, KartSefaresh.pDesc";

            // The parameter is added as @GKalaId while the SQL uses @GKalaID; the match depends on
            // how the server compares parameter names.
            SqlCommand com = sqlcon.ConfigureCommand(sqlTran, DatabaseName);

            com.CommandText = sqlStatement;
            // BETWEEN includes both ends, so a ToDate at midnight leaves out rows later on that
            // day.
            com.Parameters.AddWithValue("@FromDate", FromDate);
            com.Parameters.AddWithValue("@ToDate", ToDate);
            com.Parameters.AddWithValue("@GKalaId", GKalaId);
            
            DataSet dataSet = com.ExecuteDataset();

            com.Connection.CloseConnection(sqlTran);

            return dataSet;
        }

        /// <summary>
        /// Mirrors SelectReportByLossProduct for ingredient use. It reads KartSefareshIngredients
        /// instead of the loss table and sums the view's outbound price (SaderePrice) instead of
        /// the inbound one. Condition is appended in the same place under the same rules.
        /// </summary>
        public static DataSet SelectReportByIngriad(DateTime FromDate, DateTime ToDate, Guid GKalaId, int ChType, string Condition, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string sqlStatement = @"SELECT     dbo.KartSefaresh.GKartSefareshId, dbo.KartSefaresh.KartSefareshDate, dbo.DateMDToSHD2(dbo.KartSefaresh.KartSefareshDate) AS تاریخ, 
                                          dbo.KartSefaresh.KartSefareshNo AS [گزارش تولید], dbo.KartSefaresh.Atf AS عطف, KartSefaresh.pDesc AS شرح, Kala.KalaNo AS [کد کالا], Kala.KalaName AS [نام کالا], Kala.vahed1 AS واحد, 
                                          Kala.GroupName AS [نام گروه], Kala.FaniNo AS [شماره فنی], SUM(dbo.KartSefaresh.Amount) AS [مقدار تولید], dbo.Formula.FormulaCode AS [کد فرمول], 
                                          dbo.Formula.FormulaName AS [نام فرمول], dbo.tblInv.InvName AS [انبار مواد اولیه], SUM(dbo.KartSefareshIngredients.Amount) AS [مقدار مصرفی], 
                                          SUM(dbo.View_SanadKala.SaderePrice) AS مبلغ, Kala.KalaDesc AS [شرح 1], Kala.KalaDesc2 AS [شرح 2], Kala.KalaDesc3 AS [شرح 3], Kala.KalaDesc4 AS [شرح 4], 
                                          Kala.barCode AS بارکد, Kala.code1 AS [کد کلاس], Kala.name1 AS [نام کلاس], Kala.code2 AS [کد سرگروه], Kala.name2 AS [نام سرگروه], Kala.code3 AS [کد گروه], 
                                          Kala.name3 AS گروه, Kala.code4 AS [کد زیرگروه], Kala.name4 AS [نام زیر گروه]
                    FROM         dbo.KartSefareshIngredients INNER JOIN
                                          dbo.KartSefaresh ON dbo.KartSefareshIngredients.GKartSefareshId = dbo.KartSefaresh.GKartSefareshId INNER JOIN
                                          dbo.View_SanadKala ON dbo.KartSefareshIngredients.GKalaId = dbo.View_SanadKala.GKalaID AND dbo.KartSefareshIngredients.GInvID = dbo.View_SanadKala.GInvID AND
                                          dbo.KartSefareshIngredients.GKartSefareshId = dbo.View_SanadKala.GOperID INNER JOIN
                                          dbo.View_KalaServiceWithGroup AS Kala ON dbo.KartSefaresh.GProductId = Kala.GKalaID INNER JOIN
                                          dbo.Formula ON dbo.KartSefaresh.GFormulaId = dbo.Formula.GFormulaId INNER JOIN
                                          dbo.tblInv ON dbo.KartSefareshIngredients.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
                                          dbo.KartSefareshToCenterBase ON dbo.KartSefaresh.GKartSefareshId = dbo.KartSefareshToCenterBase.GKartSefareshId
                    WHERE dbo.KartSefaresh.KartSefareshDate BETWEEN @FromDate AND @ToDate AND KartSefareshIngredients.GKalaID = @GKalaID " + Condition +
                    @"
                    GROUP BY dbo.KartSefaresh.GKartSefareshId, dbo.KartSefaresh.KartSefareshDate, dbo.KartSefaresh.KartSefareshNo, dbo.KartSefaresh.Atf, KartSefaresh.pDesc, Kala.KalaNo, Kala.KalaName, Kala.vahed1, 
                                          Kala.GroupName, Kala.FaniNo, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.tblInv.InvName, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, 
                                          Kala.KalaDesc4, Kala.barCode, Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4";

            // The flow after building the SQL is the same as the loss report: bind the range and
            // item, fill a DataSet, close.
            SqlCommand com = sqlcon.ConfigureCommand(sqlTran, DatabaseName);

            com.CommandText = sqlStatement;
            com.Parameters.AddWithValue("@FromDate", FromDate);
            com.Parameters.AddWithValue("@ToDate", ToDate);
            com.Parameters.AddWithValue("@GKalaId", GKalaId);

            DataSet dataSet = com.ExecuteDataset();

            com.Connection.CloseConnection(sqlTran);

            return dataSet;
        }

        /// <summary>
        /// Runs usp_KartSefareshSelectReport over a date range with optional warehouse and item
        /// filters.
        /// </summary>
        public static System.Data.DataSet SelectReport(DateTime FromDate, DateTime ToDate, Guid GInvId, Guid GKalaId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand com = sqlcon.ConfigureCommand(sqlTran, DatabaseName);


            com.CommandText = "usp_KartSefareshSelectReport";
            com.CommandType = CommandType.StoredProcedure;
            com.Parameters.AddWithValue("@FromDate", FromDate);
            com.Parameters.AddWithValue("@ToDate", ToDate);
            // A default Guid argument is sent as DBNull instead of its own value, so the procedure
            // receives NULL when the caller gave no warehouse or item.
            if (GInvId == new Guid())
                com.Parameters.AddWithValue("@GInvId", System.DBNull.Value);
            else
                com.Parameters.AddWithValue("@GInvId", GInvId);
            if (GKalaId == new Guid())
                com.Parameters.AddWithValue("@GKalaId", System.DBNull.Value);
            else
                com.Parameters.AddWithValue("@GKalaId", GKalaId);

            DataSet ds= com.ExecuteDataset();


            com.Connection.CloseConnection(sqlTran);

            return ds;




        }

        /// <summary>
        /// Proposes the next KartSefareshNo for a financial year: the largest number cast to
        /// bigint, plus 1, or 1 when the year has none. The result is left-padded to five digits,
        /// so a maximum of 41 gives "00042" and an empty year gives "00001". PadLeft never cuts, so
        /// 100000 stays six digits. The cast needs every stored number in that year to be numeric.
        /// </summary>
        public static string SelectNewCode(int FinancialYear, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {


           SqlCommand com = sqlcon.ConfigureCommand(sqlTran, DatabaseName);
            
            // ISNULL turns the NULL from MAX over no rows into 0, so ExecuteScalar always returns
            // a value.
            com.CommandText = "SELECT ISNULL(MAX(CAST(KartSefareshNo AS Bigint)), 0) + 1 FROM KartSefaresh WHERE FinancialYear = @FinancialYear";
            com.Parameters.AddWithValue("@FinancialYear", FinancialYear);

            string result = com.ExecuteScalar().ToString().PadLeft(5, '0');

            com.Connection.CloseConnection(sqlTran);


            return result;
        }

        /// <summary>
        /// Reports personnel working time per record over an inclusive date range, along with
        /// product, formula and item-group details. PersonelFunction is read as fixed-position
        /// text: characters 1 to 4 are hours, 6 to 7 minutes and 9 to 10 seconds. For example,
        /// "0012:30:15" adds 12, 30 and 15 to the three sums. Each part is summed on its own with
        /// no carry, so the minute and second totals can exceed 59.
        /// </summary>
        public static DataSet SelectReportByPersonal(DateTime FromDate, DateTime ToDate, string Condition, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The wage amount column is the constant 0. Condition is appended after the date
            // filter, as in the other report methods.
            string sqlStatement = @"SELECT     dbo.KartSefaresh.GKartSefareshId, dbo.KartSefaresh.KartSefareshDate, dbo.DateMDToSHD2(dbo.KartSefaresh.KartSefareshDate) AS تاریخ, 
                                              dbo.KartSefaresh.KartSefareshNo AS [گزارش تولید], dbo.KartSefaresh.Atf AS عطف, KartSefaresh.pDesc AS شرح, Kala.KalaNo AS [کد محصول], Kala.KalaName AS [نام محصول], Kala.vahed1 AS واحد, 
                                              SUM(CAST(SUBSTRING(dbo.KartSefareshToCenterBase.PersonelFunction, 1, 4) AS int)) AS [کارکرد-ساعت], 
                                              SUM(CAST(SUBSTRING(dbo.KartSefareshToCenterBase.PersonelFunction, 6, 2) AS int)) AS [کارکرد-دقیقه], 
                                              SUM(CAST(SUBSTRING(dbo.KartSefareshToCenterBase.PersonelFunction, 9, 2) AS int)) AS [کارکرد-ثانیه], 0 AS [مبلغ دستمزد], Kala.GroupName AS [نام گروه], 
                                              Kala.FaniNo AS [شماره فنی], SUM(dbo.KartSefaresh.Amount) AS [مقدار تولید], dbo.Formula.FormulaCode AS [کد فرمول], dbo.Formula.FormulaName AS [نام فرمول], 
                                              Kala.KalaDesc AS [شرح 1], Kala.KalaDesc2 AS [شرح 2], Kala.KalaDesc3 AS [شرح 3], Kala.KalaDesc4 AS [شرح 4], Kala.barCode AS بارکد, Kala.code1 AS [کد کلاس], 
                                              Kala.name1 AS [نام کلاس], Kala.code2 AS [کد سرگروه], Kala.name2 AS [نام سرگروه], Kala.code3 AS [کد گروه], Kala.name3 AS گروه, Kala.code4 AS [کد زیرگروه], 
                                              Kala.name4 AS [نام زیر گروه]
                        FROM         dbo.KartSefaresh INNER JOIN
                                              dbo.View_KalaServiceWithGroup AS Kala ON dbo.KartSefaresh.GProductId = Kala.GKalaID INNER JOIN
                                              dbo.Formula ON dbo.KartSefaresh.GFormulaId = dbo.Formula.GFormulaId LEFT OUTER JOIN
                                              dbo.KartSefareshToCenterBase ON dbo.KartSefaresh.GKartSefareshId = dbo.KartSefareshToCenterBase.GKartSefareshId
                        WHERE dbo.KartSefaresh.KartSefareshDate BETWEEN @FromDate AND @ToDate " + Condition +
                        @"
                        GROUP BY dbo.KartSefaresh.GKartSefareshId, dbo.KartSefaresh.KartSefareshDate, dbo.KartSefaresh.KartSefareshNo, dbo.KartSefaresh.Atf, KartSefaresh.pDesc, Kala.KalaNo, Kala.KalaName, Kala.vahed1, 
                              Kala.GroupName, Kala.FaniNo, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, 
                              Kala.barCode, Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4";

            // Only the two dates are bound; any values inside Condition must already be part of
            // the text.
            SqlCommand com = sqlcon.ConfigureCommand(sqlTran, DatabaseName);

            com.CommandText = sqlStatement;
            com.Parameters.AddWithValue("@FromDate", FromDate);
            com.Parameters.AddWithValue("@ToDate", ToDate);
            
            DataSet dataSet = com.ExecuteDataset();

            com.Connection.CloseConnection(sqlTran);

            return dataSet;

        }

        public static System.Data.DataSet SelectKartSefareshCostReport(DateTime FromDate, DateTime ToDate, Guid GInvId, Guid GKalaGroupId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Wage is WageRate times personnel hours. Overhead is OverheadRate times personnel
            // hours when SharingBaseCode is 1, times machine hours when it is 2, and 0 otherwise.
            // Missing rates count as 0. The total adds contractor cost, materials, wage and
            // overhead. The unit price divides the total by the quantity, using 1 when the
            // quantity is 0, so a total of 1000 with no output gives 1000.
            string sqlstatement = @"SELECT KartSefareshn.Month AS ماه, KartSefareshn.KalaNo AS [کد کالا], KartSefareshn.KalaName AS [نام کالا], KartSefareshn.vahed1 AS واحد, KartSefareshn.InvCode AS [کد انبار], 
        KartSefareshn.InvName AS [انبار], KartSefareshn.SumAmount AS [مقدار تولید], KartSefareshn.IngPrice AS [مواد اولیه], 
        ISNULL(dbo.CenterBaseHourRate.WageRate, 0) * KartSefareshn.PersonelJob AS دستمزد, 
        ISNULL(dbo.CenterBaseHourRate.OverheadRate, 0) * (CASE dbo.tblCenterBase.SharingBaseCode WHEN 1 THEN KartSefareshn.PersonelJob WHEN 2 THEN KartSefareshn.MachineJob ELSE 0 END) AS سربار, 
        PaymankarCost AS [دستمزد پیمانکار], KartSefareshn.PersonelJob AS [کارکرد پرسنل], KartSefareshn.MachineJob AS [کارکرد ماشین], 
        PaymankarCost + (KartSefareshn.IngPrice + ISNULL(dbo.CenterBaseHourRate.WageRate, 0) * KartSefareshn.PersonelJob) + ISNULL(dbo.CenterBaseHourRate.OverheadRate, 0) * (CASE dbo.tblCenterBase.SharingBaseCode WHEN 1 THEN KartSefareshn.PersonelJob WHEN 2 THEN KartSefareshn.MachineJob ELSE 0 END) AS [قیمت تمام شده], 
        (PaymankarCost + (KartSefareshn.IngPrice + ISNULL(dbo.CenterBaseHourRate.WageRate, 0) * KartSefareshn.PersonelJob) 
        + ISNULL(dbo.CenterBaseHourRate.OverheadRate, 0) * (CASE dbo.tblCenterBase.SharingBaseCode WHEN 1 THEN KartSefareshn.PersonelJob WHEN 2 THEN KartSefareshn.MachineJob ELSE 0 END)) / (CASE KartSefareshn.SumAmount WHEN 0 THEN 1 ELSE KartSefareshn.SumAmount END) AS [قیمت واحد]
FROM (SELECT     Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, SUM(dbo.KartSefaresh.Amount) AS SumAmount, SUM(IngPrices.SaderePrice) AS IngPrice, 
        CASE KartSefaresh.HavePeymankar WHEN 1 THEN 0 ELSE SUM(CAST(SUBSTRING(PTCB.PersonelFunction, 1, 4) AS DECIMAL)) / 1 + (SUM(CAST(SUBSTRING(PTCB.PersonelFunction, 6, 2) AS DECIMAL)) 
        + SUM(CAST(SUBSTRING(PTCB.PersonelFunction, 9, 2) AS DECIMAL)) / 60) / 60 END AS PersonelJob, 
        CASE KartSefaresh.HavePeymankar WHEN 1 THEN 0 ELSE SUM(CAST(SUBSTRING(PTCB.MachineFunction, 1, 4) AS DECIMAL)) / 1 + (SUM(CAST(SUBSTRING(PTCB.MachineFunction, 6, 2) AS DECIMAL)) 
        + SUM(CAST(SUBSTRING(PTCB.MachineFunction, 9, 2) AS DECIMAL)) / 60) / 60 END AS MachineJob,
        CASE KartSefaresh.HavePeymankar WHEN 0 THEN 0 ELSE SUM(OthCost.SumOther) END AS PaymankarCost,
        SUBSTRING(dbo.DateMDToSHD2(dbo.KartSefaresh.KartSefareshDate), 6, 2) AS Month, dbo.KartSefaresh.FinancialYear, PTCB.GCbId
		FROM  dbo.KartSefaresh INNER JOIN
			dbo.tblInv ON dbo.KartSefaresh.GInvID = dbo.tblInv.GInvID INNER JOIN
			dbo.View_KalaServiceWithGroup AS Kala ON dbo.KartSefaresh.GProductId = Kala.GKalaID LEFT OUTER JOIN
			dbo.KartSefareshToCenterBase AS PTCB ON dbo.KartSefaresh.GKartSefareshId = PTCB.GKartSefareshId OUTER APPLY
				(SELECT     SUM(SaderePrice) AS SaderePrice
					FROM         dbo.View_SanadKala
					WHERE     (Sadere > 0) AND GOperID = KartSefaresh.GKartSefareshId) AS IngPrices OUTER APPLY
				(SELECT SUM(Price) AS SumOther FROM KartSefareshOtherCost WHERE KartSefareshOtherCost.GKartSefareshId = dbo.KartSefaresh.GKartSefareshId) AS OthCost
			WHERE (Kala.GGroupID = @GKalaGroupID OR @GKalaGroupID IS NULL) AND (KartSefaresh.GInvID =  @GInvID OR @GInvID IS NULL) AND 
			KartSefaresh.KartSefareshDate BETWEEN @FromDate AND @ToDate
		GROUP BY Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, PTCB.GCbId, dbo.KartSefaresh.HavePeymankar,
				SUBSTRING(dbo.DateMDToSHD2(dbo.KartSefaresh.KartSefareshDate), 6,2), dbo.KartSefaresh.FinancialYear) AS KartSefareshn LEFT OUTER JOIN
    dbo.CenterBaseHourRate ON KartSefareshn.FinancialYear = dbo.CenterBaseHourRate.yYear AND KartSefareshn.Month = dbo.CenterBaseHourRate.Month AND 
    KartSefareshn.GCbId = dbo.CenterBaseHourRate.GCbID LEFT OUTER JOIN
    dbo.tblCenterBase ON KartSefareshn.GCbId = dbo.tblCenterBase.GcbID";

            SqlCommand com = sqlcon.ConfigureCommand(sqlTran, DatabaseName);

            com.CommandText = sqlstatement;
            com.Parameters.AddWithValue("@FromDate", FromDate);
            com.Parameters.AddWithValue("@ToDate", ToDate);
            // new Guid() is the default value here, standing for "no filter" on each of the two
            // ids.
            if (GInvId == new Guid())
                com.Parameters.AddWithValue("@GInvId", System.DBNull.Value);
            else
                com.Parameters.AddWithValue("@GInvId", GInvId);
            if (GKalaGroupId == new Guid())
                com.Parameters.AddWithValue("@GKalaGroupId", DBNull.Value);
            else
                com.Parameters.AddWithValue("@GKalaGroupId", GKalaGroupId);

            DataSet dataSet = com.ExecuteDataset();

            com.Connection.CloseConnection(sqlTran);

            return dataSet;
        }
       
        /// <summary>
        /// Lists a user's records for one financial year, filtered by the contractor flag and an
        /// inclusive date range. Unlike SelectAll, the year match is strict, and no cost-centre or
        /// order columns are read. KartSefareshNo is sorted as text, so the descending order is
        /// correct only while numbers have the same width, as the padded codes from SelectNewCode
        /// do.
        /// </summary>
        public static List<KartSefareshModel> SelectAllByDate(bool HavePaymankar, int FinancialYear, Guid GuCode, DateTime FromDate, DateTime ToDate, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string sqlstatement = @"SELECT dbo.KartSefaresh.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.tblInv.InvCode, 
	    dbo.tblInv.InvName, dbo.WorkShift.WorkShiftTitle, dbo.tblSecondaryUnits.SecUnitName, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.tblKala.FaniNo
FROM dbo.KartSefaresh LEFT OUTER JOIN
        dbo.Formula ON dbo.KartSefaresh.GFormulaId = dbo.Formula.GFormulaId LEFT OUTER JOIN
        dbo.tblInv ON dbo.KartSefaresh.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
        dbo.tblKala ON dbo.KartSefaresh.GProductId = dbo.tblKala.GKalaID LEFT OUTER JOIN
        dbo.WorkShift ON dbo.KartSefaresh.GWorkShiftId = dbo.WorkShift.GWorkShiftId INNER JOIN
        dbo.InvUser ON dbo.KartSefaresh.GInvID = dbo.InvUser.GInvID LEFT OUTER JOIN
        dbo.tblCustomer ON dbo.KartSefaresh.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
        dbo.tblSecondaryUnits ON dbo.KartSefaresh.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
WHERE  KartSefaresh.FinancialYear = @FinancialYear AND InvUser.GuCode = @GuCode AND KartSefaresh.HavePeymankar = @HavePeymankar
    AND KartSefaresh.KartSefareshDate BETWEEN @FromDate AND @ToDate
ORDER BY KartSefareshNo DESC";


            SqlCommand com = sqlcon.ConfigureCommand(sqlTran, DatabaseName);

            com.CommandText = sqlstatement;
            com.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            com.Parameters.AddWithValue("@GuCode", GuCode);
            com.Parameters.AddWithValue("@HavePeymankar", HavePaymankar);
            com.Parameters.AddWithValue("@FromDate", FromDate);
            com.Parameters.AddWithValue("@ToDate", ToDate);

            // Each row is mapped by the shared converter alone, because this query returns only
            // the columns it needs.
            List<KartSefareshModel> kartSefareshList = new List<KartSefareshModel>();
            IDataReader iDataReader = com.ExecuteReader();
            while (iDataReader.Read())
            {
                kartSefareshList.Add(ConvertDataRowToObject(iDataReader)); 
            }

            com.Connection.CloseConnection(sqlTran);

            return kartSefareshList;
        }

        public static System.Data.DataSet SelectKartSefareshAnalysisReport(string FromDate, string ToDate, Guid GKalaId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The unit price is the price total divided by the quantity total within each group,
            // for example 500 over 20 giving 25.
            string sqlStatement = @"SELECT     dbo.tblKala.KalaNo AS [کد کالا], dbo.tblKala.KalaName AS [نام کالا], dbo.tblKala.vahed1 AS [واحد شمارش], dbo.tblInv.InvName AS انبار, 
                                                  SUM(dbo.KartSefareshIngredients.Amount) AS مقدار, SUM(dbo.View_SanadKala.SaderePrice) / SUM(dbo.KartSefareshIngredients.Amount) AS فی, 
                                                  SUM(dbo.View_SanadKala.SaderePrice) AS [بهای تمام شده]
                            FROM         dbo.KartSefareshIngredients INNER JOIN
                                                  dbo.View_SanadKala ON dbo.KartSefareshIngredients.GKartSefareshId = dbo.View_SanadKala.GOperID AND 
                                                  dbo.KartSefareshIngredients.GInvID = dbo.View_SanadKala.GInvID AND dbo.KartSefareshIngredients.GKalaId = dbo.View_SanadKala.GKalaID INNER JOIN
                                                  dbo.KartSefaresh ON dbo.KartSefareshIngredients.GKartSefareshId = dbo.KartSefaresh.GKartSefareshId INNER JOIN
                                                  dbo.tblKala ON dbo.View_SanadKala.GKalaID = dbo.tblKala.GKalaID INNER JOIN
                                                  dbo.tblInv ON dbo.View_SanadKala.GInvID = dbo.tblInv.GInvID
                            WHERE     (dbo.View_SanadKala.SaderePrice > 0) AND (dbo.View_SanadKala.OperDate BETWEEN @FromDate AND @ToDate) AND (dbo.KartSefaresh.GProductId = @GProductId)
                            GROUP BY dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblInv.InvName";

            SqlCommand com = sqlcon.ConfigureCommand(sqlTran, DatabaseName);

            com.CommandText = sqlStatement;
            com.Parameters.AddWithValue("@FromDate", FromDate);
            com.Parameters.AddWithValue("@ToDate", ToDate);
            com.Parameters.AddWithValue("@GProductId", GKalaId);

            DataSet dataSet = com.ExecuteDataset();

            com.Connection.CloseConnection(sqlTran);

            return dataSet;

        }

        /// <summary>
        /// Breaks down one product's labour and overhead by cost centre over a Shamsi date range.
        /// Dates are compared as text against DateMDToSHD2 output, so FromDate and ToDate must use
        /// the same format and zero padding. Each link row's hours are h + m/60 + s/3600, so
        /// "0002:30:36" gives 2 + 0.5 + 0.01 = 2.51. The rate is one CenterBaseHourRate row for the
        /// same centre, financial year and Shamsi month, or zero when none exists.
        /// </summary>
        public static System.Data.DataSet SelectKartSefareshCenterBaseAnalysisReport(string FromDate, string ToDate, Guid GKalaId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Wage is the sum of hours times rate plus any other cost. The overhead column follows
            // SharingBaseCode: 1 uses personnel hours, 2 uses machine hours, anything else gives
            // 0. The total adds the wage part to the overhead, or to OtherCost when the sharing
            // code is neither 1 nor 2.
            string sqlStatement = @"SELECT  cbCode AS [کد مرکز هزینه], cbName AS [نام مرکز هزینه], SUM(PersonelFunctionDigit) AS [جمع ساعت کار پرسنل], SUM(MachineFunctionDigit) AS [جمع ساعت کار ماشین], 
        WageRate AS [مبلغ نرخ ساعتی دستمزد], OverheadRate AS [نرخ جذب سربار], SUM(PersonelFunctionDigit * WageRate) + SUM(OtherCost) AS [مبلغ دستمزد مستقیم],
        CASE SharingBaseCode WHEN 1 THEN SUM(PersonelFunctionDigit * OverheadRate) WHEN 2 THEN SUM(MachineFunctionDigit * OverheadRate) ELSE 0 END AS [مبلغ جذب سربار],
        SUM(PersonelFunctionDigit * WageRate) + CASE SharingBaseCode WHEN 1 THEN SUM(PersonelFunctionDigit * OverheadRate) WHEN 2 THEN SUM(MachineFunctionDigit * OverheadRate) ELSE SUM(OtherCost) END AS [جمع کل]
FROM (SELECT     dbo.tblCenterBase.cbCode, dbo.tblCenterBase.cbName, dbo.KartSefareshToCenterBase.PersonelFunction, dbo.KartSefareshToCenterBase.MachineFunction, 
			    dbo.SharingBase.SharingBaseTitle, ISNULL(CBHourRate.WageRate, 0) AS WageRate, (CAST(SUBSTRING(dbo.KartSefareshToCenterBase.PersonelFunction, 1, 4) AS DECIMAL) 
			    + CAST(SUBSTRING(dbo.KartSefareshToCenterBase.PersonelFunction, 6, 2) AS DECIMAL) / 60) + CAST(SUBSTRING(dbo.KartSefareshToCenterBase.PersonelFunction, 9, 2) AS DECIMAL) 
			    / 3600 AS PersonelFunctionDigit, (CAST(SUBSTRING(dbo.KartSefareshToCenterBase.MachineFunction, 1, 4) AS DECIMAL) 
			    + CAST(SUBSTRING(dbo.KartSefareshToCenterBase.MachineFunction, 6, 2) AS DECIMAL) / 60) + CAST(SUBSTRING(dbo.KartSefareshToCenterBase.MachineFunction, 9, 2) AS DECIMAL) 
			    / 3600 AS MachineFunctionDigit, KartSefaresh.KartSefareshNo, dbo.DateMDToSHD2(KartSefaresh.KartSefareshDate) AS ShamsiKartSefareshDate, 
			    KartSefaresh.Atf, dbo.tblCenterBase.SharingBaseCode, CBHourRate.OverheadRate, 0 AS OtherCost
	FROM  dbo.KartSefareshToCenterBase INNER JOIN
			    dbo.tblCenterBase ON dbo.KartSefareshToCenterBase.GCbId = dbo.tblCenterBase.GcbID INNER JOIN
			    dbo.KartSefaresh ON KartSefaresh.GKartSefareshId = dbo.KartSefareshToCenterBase.GKartSefareshId INNER JOIN
			    dbo.SharingBase ON dbo.tblCenterBase.SharingBaseCode = dbo.SharingBase.SharingBaseCode OUTER APPLY
			    (SELECT TOP 1 * FROM dbo.CenterBaseHourRate WHERE dbo.tblCenterBase.GcbID = dbo.CenterBaseHourRate.GCbID
				AND KartSefaresh.FinancialYear = dbo.CenterBaseHourRate.yYear
				AND SUBSTRING(dbo.DateMDToSHD2(KartSefaresh.KartSefareshDate), 6, 2) = dbo.CenterBaseHourRate.[Month]) AS CBHourRate
	WHERE dbo.KartSefaresh.GProductId = @GProductId AND dbo.DateMDToSHD2(dbo.KartSefaresh.KartSefareshDate) BETWEEN @FromDate AND @ToDate AND
		    KartSefaresh.HavePeymankar = 0
UNION ALL
	SELECT    '' AS cbCode, N'پیمانکار' AS cbName, '' AS PersonelFunction, '' AS MachineFunction, '' AS SharingBaseTitle, 
			    0 AS WageRate, 0 AS PersonelFunctionDigit, 0 AS MachineFunctionDigit, '' AS KartSefareshNo, 
			    '' AS ShamsiKartSefareshDate, '' AS Atf, 0 AS SharingBaseCode, 0 AS OverheadRate, SUM(dbo.KartSefareshOtherCost.Price) OtherCost
	FROM       dbo.KartSefaresh INNER JOIN dbo.KartSefareshOtherCost ON dbo.KartSefaresh.GKartSefareshId = dbo.KartSefareshOtherCost.GKartSefareshId
	WHERE     dbo.KartSefaresh.GProductId = @GProductId AND dbo.DateMDToSHD2(dbo.KartSefaresh.KartSefareshDate) BETWEEN @FromDate AND @ToDate AND 
                dbo.KartSefaresh.HavePeymankar = 1
	HAVING SUM(dbo.KartSefareshOtherCost.Price) > 0) AS tKartSefaresh
GROUP BY cbCode, cbName, WageRate, OverheadRate, SharingBaseCode";

            // The three parameters are shared by both branches of the UNION, so one binding covers
            // both.
            SqlCommand com = sqlcon.ConfigureCommand(sqlTran, DatabaseName);

            com.CommandText = sqlStatement;
            com.Parameters.AddWithValue("@FromDate", FromDate);
            com.Parameters.AddWithValue("@ToDate", ToDate);
            com.Parameters.AddWithValue("@GProductId", GKalaId);

            DataSet dataSet = com.ExecuteDataset();

            com.Connection.CloseConnection(sqlTran);

            return dataSet;
        }

        /// <summary>
        /// Returns the total produced quantity of one product whose Shamsi record date, as text,
        /// lies in the inclusive range. ISNULL makes an empty match return 0 instead of NULL.
        /// </summary>
        public static decimal SelectSumAmount(string FromDate, string ToDate, Guid GKalaId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string sqlstatement = @"SELECT     ISNULL(SUM(Amount), 0) AS SumAmount
                    FROM         dbo.KartSefaresh
                    WHERE     (GProductId = @GProductId) AND (dbo.DateMDToSHD2(KartSefareshDate) BETWEEN @FromDate AND @ToDate)";

            SqlCommand com = sqlcon.ConfigureCommand(sqlTran, DatabaseName);

            com.CommandText = sqlstatement;
            com.Parameters.AddWithValue("@FromDate", FromDate);
            com.Parameters.AddWithValue("@ToDate", ToDate);
            com.Parameters.AddWithValue("@GProductId", GKalaId);

            // The scalar is parsed from its string form, so the current culture's decimal
            // separator has to match how the value is turned into text.
            decimal Result = decimal.Parse(com.ExecuteScalar().ToString());

            com.Connection.CloseConnection(sqlTran);

            return Result;
        }

        /// <summary>
        /// Finds one record by its number within a financial year. The match is exact on the stored
        /// text, so "42" will not find "00042". Only the first row is mapped, and null is returned
        /// when nothing matches.
        /// </summary>
        public static KartSefareshModel SelectByKartSefareshNo(string KartSefareshNo, int FinancialYear, SqlConnection sqlcon = null,SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            
            
            SqlCommand com = sqlcon.ConfigureCommand(sqlTran, DatabaseName);

            // The columns match what ConvertDataRowToObject reads, and there is no user filter,
            // unlike the list queries.
            com.CommandText = @"SELECT dbo.KartSefaresh.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.tblInv.InvCode, dbo.tblSecondaryUnits.SecUnitName,
	   dbo.tblInv.InvName, dbo.WorkShift.WorkShiftTitle, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.tblKala.FaniNo
FROM  dbo.KartSefaresh LEFT OUTER JOIN
        dbo.tblCustomer ON dbo.KartSefaresh.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
        dbo.Formula ON dbo.KartSefaresh.GFormulaId = dbo.Formula.GFormulaId LEFT OUTER JOIN
        dbo.tblInv ON dbo.KartSefaresh.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
        dbo.tblKala ON dbo.KartSefaresh.GProductId = dbo.tblKala.GKalaID LEFT OUTER JOIN
        dbo.WorkShift ON dbo.KartSefaresh.GWorkShiftId = dbo.WorkShift.GWorkShiftId LEFT OUTER JOIN
        dbo.tblSecondaryUnits ON dbo.KartSefaresh.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
WHERE  KartSefaresh.FinancialYear = @FinancialYear AND KartSefareshNo = @KartSefareshNo";
            com.Parameters.AddWithValue("@KartSefareshNo", KartSefareshNo);
            com.Parameters.AddWithValue("@FinancialYear", FinancialYear);

            IDataReader iDataReader = com.ExecuteReader();
            KartSefareshModel KartSefareshModel = null;
            if (iDataReader.Read())
            {
                KartSefareshModel = ConvertDataRowToObject(iDataReader);

            }
            com.Connection.CloseConnection(sqlTran);

            return KartSefareshModel;
            
 

        }

        /// <summary>
        /// Lists a user's records for one financial year that have no row at all in KartSefareshQC,
        /// newest number first by text order. The query selects cbCode and cbName, but only the
        /// order columns are copied onto each model after mapping.
        /// </summary>
        public static List<KartSefareshModel> SelectAllWithotQualityControl(int FinancialYear, Guid GuCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string sqlStatement = @"SELECT dbo.KartSefaresh.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.tblInv.InvCode, 
	dbo.tblInv.InvName, dbo.WorkShift.WorkShiftTitle, dbo.tblSecondaryUnits.SecUnitName, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, CenterBase.cbCode, CenterBase.cbName,
    OrderCust.CustNo AS OrderCustNo, OrderCust.CustName AS OrderCustName, '' AS OrderNo, dbo.tblKala.FaniNo
FROM  dbo.KartSefaresh LEFT OUTER JOIN
        dbo.tblInv ON dbo.KartSefaresh.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
        dbo.tblKala ON dbo.KartSefaresh.GProductId = dbo.tblKala.GKalaID LEFT OUTER JOIN
        dbo.WorkShift ON dbo.KartSefaresh.GWorkShiftId = dbo.WorkShift.GWorkShiftId INNER JOIN
        dbo.InvUser ON dbo.KartSefaresh.GInvID = dbo.InvUser.GInvID  LEFT OUTER JOIN
        dbo.tblCustomer ON dbo.KartSefaresh.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
        dbo.tblSecondaryUnits ON dbo.KartSefaresh.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
        dbo.Formula ON dbo.KartSefaresh.GFormulaId = dbo.Formula.GFormulaId LEFT OUTER JOIN
        dbo.tblCustomer AS OrderCust ON dbo.Formula.GCustomerID = OrderCust.GCustomerID OUTER APPLY
		(SELECT TOP 1 CB.cbCode, CB.cbName
			FROM dbo.tblCenterBase AS CB INNER JOIN dbo.KartSefareshToCenterBase AS PTCB ON CB.GcbID = PTCB.GCbId
			WHERE PTCB.GKartSefareshId = KartSefaresh.GKartSefareshId) AS CenterBase
WHERE  KartSefaresh.FinancialYear = @FinancialYear AND InvUser.GuCode = @GuCode AND 
    KartSefaresh.GKartSefareshId NOT IN (SELECT GKartSefareshId FROM KartSefareshQC)
ORDER BY KartSefareshNo DESC";

            SqlCommand com = sqlcon.ConfigureCommand(sqlTran, DatabaseName);

            com.CommandText = sqlStatement;
            com.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            com.Parameters.AddWithValue("@GuCode", GuCode);

            List<KartSefareshModel> kartSefareshList = new List<KartSefareshModel>();
            IDataReader iDataReader = com.ExecuteReader();
            // OrderNo is always an empty string, since the query selects it as the constant ''.
            while (iDataReader.Read())
            {
                KartSefareshModel kartSefareshModel = ConvertDataRowToObject(iDataReader);
                kartSefareshModel.OrderNo = iDataReader["OrderNo"].ToString();
                kartSefareshModel.OrderCustNo = iDataReader["OrderCustNo"].ToString();
                kartSefareshModel.OrderCustName = iDataReader["OrderCustName"].ToString();
                kartSefareshList.Add(kartSefareshModel);
            }

            com.Connection.CloseConnection(sqlTran);

            return kartSefareshList;
        }

        /// <summary>
        /// Sets only StatusCode for one record, taking just GKartSefareshId from the model. This is
        /// the one method here that changes status after insert, and the value affects SelectAll,
        /// which keeps earlier-year records only while their status is below 3.
        /// </summary>
        public static void UpdateStatus(KartSefareshModel KartSefaresh, byte StatusCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand com = sqlcon.ConfigureCommand(sqlTran, DatabaseName);

            com.CommandText = "UPDATE KartSefaresh SET StatusCode = @StatusCode WHERE GKartSefareshId = @GKartSefareshId";

            com.Parameters.AddWithValue("@GKartSefareshId", KartSefaresh.GKartSefareshId);
            com.Parameters.AddWithValue("@StatusCode", StatusCode);

            // No other model field is written, so any other changes made to the model are not
            // saved by this call.
            com.ExecuteNonQuery();

            com.Connection.CloseConnection(sqlTran);
        }
    }
}
