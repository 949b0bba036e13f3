/*
 * Installs stored procedures in the database by building T-SQL text and passing each string in
 * turn to ExecuteCommand. PrintMonthly installs two monthly summary journal printouts.
 * AlterReport12Mah installs a twelve-month balance report and the TmpTafzil table that the report
 * reads. Each procedure is first created as a one-line stub and then altered, so every ALTER must
 * run after its own CREATE. The only state the steps share is the local cmd string, which each
 * step overwrites before the next call.
 */
using System;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates or replaces the two monthly journal printout procedures. Each is first created
        /// as a stub and then altered, because ALTER PROCEDURE needs the procedure to exist
        /// already.
        /// </summary>
        void PrintMonthly()
        {
            #region Procedures
            // This placeholder body exists only so that the ALTER below has a procedure to
            // replace. Its real parameters and logic come from the ALTER.
            String cmd = "CREATE PROCEDURE [dbo].[usp_PrintMonthTajmi_WithEdgham]\r\n" +
                     "AS\r\n" +
                     "SELECT TOP 1 1 AS ID FROM TblSanad";
            
            // This must run before the ALTER that follows. If the procedure is missing when the
            // ALTER runs, the ALTER fails.
            ExecuteCommand(cmd);
            
            // The procedure first finds the lowest and highest SanadNo among documents dated from
            // @DocDate1 to @DocDate2 in the year, defaulting to '000000' when none match. The
            // cursor groups lines, excluding Status 9, by month (the first seven characters of
            // SanadDate), by PriceType (1 when a line's Debit is 0, otherwise 2) and by parent
            // account (Tc, joined through GParentId). Documents listed in tblGlobalValue and all
            // other documents are summed in separate halves, and the outer GROUP BY merges halves
            // with equal keys. DENSE_RANK numbers months in order, so the second month in range
            // gets DocNo 2. If 40 earlier lines exist, the carry-forward row gets RowNo 40 and the
            // first cursor row gets 41.
            cmd = "ALTER PROCEDURE [dbo].[usp_PrintMonthTajmi_WithEdgham]\r\n" +
                  "(\r\n" +
                  "    @FinancialYear int, -- سال\r\n" +
                  "    @DocDate1 nvarchar(10), -- تاريخ سند از\r\n" +
                  "    @DocDate2 nvarchar(10) -- تاريخ سند تا\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "CREATE TABLE #tmpPrintMonth(\r\n" +
                  "    RowNo int,\r\n" +
                  "    DocDate nvarchar(7),\r\n" +
                  "    DocNo nvarchar(10),\r\n" +
                  "    KolAccountCode nvarchar(10),\r\n" +
                  "    AccountCode nvarchar(10),\r\n" +
                  "    DocNote nvarchar(350),\r\n" +
                  "    PriceType tinyint,\r\n" +
                  "    DocDebit float,\r\n" +
                  "    DocCredit float,\r\n" +
                  "    KolAccountName nvarchar(100),\r\n" +
                  "    AccountName nvarchar(100)\r\n" +
                  ")\r\n" +
                  "DECLARE @DocNo nvarchar(6) , @DocDate nvarchar(7), @KolAccountCode nvarChar(10)\r\n" +
                  "DECLARE @DocNote nvarchar(250), @PriceType tinyint, @DocDebit float, @DocCredit float ,@RowNo int\r\n" +
                  "DECLARE @DocNo1 nvarchar(6), @DocNo2 nvarchar(6)\r\n" +
                  "DECLARE @KolAccountName nvarchar(100)\r\n" +
                  "SET @DocNo1 = '0'\r\n" +
                  "SET @DocNo2 = '0'\r\n" +
                  "SELECT @DocNo1 = ISNULL(Min(SanadNo),'000000'), @DocNo2 = ISNULL(MAX(SanadNo),'000000') From tblSanad --Where AccYear = @AccYear\r\n            \tWHERE SanadDate BETWEEN @DocDate1  AND  @DocDate2 AND FinancialYear = @FinancialYear\r\n" +
                  "DECLARE Doc SCROLL CURSOR FOR\r\n" +
                  "    SELECT DENSE_RANK() OVER (ORDER BY SanadDate) AS SanadNo, SanadDate, DocNote, PriceType, SUM(Debit) AS Debit, SUM(Credit) AS Credit, KolAccCode, KolAccountName\r\n" +
                  "    FROM (  SELECT SUBSTRING(dbo.tblSanad.SanadDate, 1, 7) AS SanadDate, '' AS AccCode, '' AS DocNote,\r\n            CASE Debit WHEN 0 THEN 1 ELSE 2 END AS PriceType, SUM(dbo.tblSanadrad.Debit) AS Debit, SUM(dbo.tblSanadrad.Credit) AS Credit,\r\n            \t'' AS AccountName, Tc.AccCode AS KolAccCode, Tc.AccName AS KolAccountName\r\n" +
                  "            FROM dbo.tblSanadrad INNER JOIN\r\n            \tdbo.tblSanad ON dbo.tblSanadrad.GSanadID = dbo.tblSanad.GSanadID INNER JOIN\r\n            \tdbo.tblCoding ON dbo.tblCoding.GAccID = tblSanadrad.GAccID INNER JOIN\r\n            \tdbo.tblCoding AS Tc ON dbo.tblCoding.GParentId = Tc.GAccID\r\n" +
                  "            WHERE (dbo.tblSanad.SanadNo BETWEEN @DocNo1 AND @DocNo2) AND FinancialYear = @FinancialYear AND tblSanad.Status <> 9\r\n" +
                  "            \t\tAND tblSanad.GSanadID IN (SELECT GFirstSanadID FROM tblGlobalValue WHERE GFirstSanadID IS NOT NULL AND (FinancialYear = @FinancialYear OR AccYear = @FinancialYear)\r\n" +
                  "            \t\tUNION ALL\r\n            \t\tSELECT GCloseTempSanadID FROM tblGlobalValue WHERE GCloseTempSanadID IS NOT NULL AND (FinancialYear = @FinancialYear OR AccYear = @FinancialYear)\r\n" +
                  "            \t\tUNION ALL\r\n            \t\tSELECT GCloseYearSanadID FROM tblGlobalValue WHERE GCloseYearSanadID IS NOT NULL AND (FinancialYear = @FinancialYear OR AccYear = @FinancialYear))\r\n" +
                  "            GROUP BY SUBSTRING(dbo.tblSanad.SanadDate, 1, 7), CASE Debit WHEN 0 THEN 1 ELSE 2 END, Tc.AccCode, Tc.AccName\r\n            UNION ALL\r\n            SELECT SUBSTRING(dbo.tblSanad.SanadDate, 1, 7) AS SanadDate, '' AS AccCode, '' AS DocNote,\r\n            CASE Debit WHEN 0 THEN 1 ELSE 2 END AS PriceType, SUM(dbo.tblSanadrad.Debit) AS Debit, SUM(dbo.tblSanadrad.Credit) AS Credit,\r\n            \t'' AS AccountName, Tc.AccCode AS KolAccCode, Tc.AccName AS KolAccountName\r\n" +
                  "            FROM dbo.tblSanadrad INNER JOIN\r\n            \tdbo.tblSanad ON dbo.tblSanadrad.GSanadID = dbo.tblSanad.GSanadID INNER JOIN\r\n            \tdbo.tblCoding ON dbo.tblCoding.GAccID = tblSanadrad.GAccID INNER JOIN\r\n            \tdbo.tblCoding AS Tc ON dbo.tblCoding.GParentId = Tc.GAccID\r\n" +
                  "            WHERE (dbo.tblSanad.SanadNo BETWEEN @DocNo1 AND @DocNo2) AND FinancialYear = @FinancialYear AND tblSanad.Status <> 9\r\n" +
                  "            \t\tAND tblSanad.GSanadID NOT IN (SELECT GFirstSanadID FROM tblGlobalValue WHERE GFirstSanadID IS NOT NULL AND (FinancialYear = @FinancialYear OR AccYear = @FinancialYear)\r\n" +
                  "            \t\tUNION ALL\r\n            \t\tSELECT GCloseTempSanadID FROM tblGlobalValue WHERE GCloseTempSanadID IS NOT NULL AND (FinancialYear = @FinancialYear OR AccYear = @FinancialYear)\r\n" +
                  "            \t\tUNION ALL\r\n            \t\tSELECT GCloseYearSanadID FROM tblGlobalValue WHERE GCloseYearSanadID IS NOT NULL AND (FinancialYear = @FinancialYear OR AccYear = @FinancialYear))\r\n" +
                  "            GROUP BY SUBSTRING(dbo.tblSanad.SanadDate, 1, 7), CASE Debit WHEN 0 THEN 1 ELSE 2 END, Tc.AccCode, Tc.AccName\r\n        ) AS Sanad\r\n" +
                  "    GROUP BY SanadDate, DocNote, PriceType, KolAccCode, KolAccountName\r\n" +
                  "    ORDER BY SanadDate, PriceType DESC, KolAccCode\r\n" +
                  "SET @Rowno = 0\r\n" +
                  "SET @DocNote = N'نقل از قبل'\r\n" +
                  "SELECT @DocDebit = ISNULL(SUM(tblSanadrad.debit),0) , @DocCredit = ISNULL(SUM(tblSanadrad.credit),0) , @RowNo = COUNT(tblSanadrad.GSanadID)\r\n        FROM tblSanadrad INNER JOIN tblSanad On tblSanad.GSanadID = tblSanadrad.GSanadID\r\n        WHERE tblSanad.SanadNo < @DocNo1 AND FinancialYear = @FinancialYear AND tblSanad.Status <> 9\r\n" +
                  "        INSERT INTO #tmpPrintMonth (DocNo, DocDate, RowNo, KolAccountCode, DocNote, PriceType, DocDebit, DocCredit, KolAccountName)\r\n            \tVALUES (N'', N'', @RowNo, '', @DocNote, 0,@DocDebit ,@DocCredit, N'')\r\n" +
                  "OPEN DOC\r\n" +
                  "FETCH NEXT FROM Doc  INTO @DocNo, @DocDate, @DocNote, @PriceType, @DocDebit, @DocCredit, @KolAccountCode, @KolAccountName\r\n" +
                  "WHILE @@FETCH_STATUS = 0\r\n" +
                  "BEGIN\r\n    SET @Rowno = @RowNo + 1\r\n" +
                  "    INSERT INTO #tmpPrintMonth (DocNo, DocDate, RowNo, KolAccountCode, DocNote, PriceType, DocDebit, DocCredit, KolAccountName)\r\n            \tVALUES (@DocNo, @DocDate, @RowNo, @KolAccountCode, @DocNote, @PriceType, @DocDebit, @DocCredit, @KolAccountName)\r\n" +
                  "    FETCH NEXT FROM Doc INTO @DocNo, @DocDate, @DocNote, @PriceType, @DocDebit, @DocCredit, @KolAccountCode, @KolAccountName\r\n" +
                  "END\r\n" +
                  "CLOSE doc\r\n" +
                  "DEALLOCATE doc\r\n" +
                  "SELECT * FROM #tmpPrintMonth\r\n" +
                  "DROP TABLE #tmpPrintMonth";

            // This replaces the stub created just above. It must stay after that CREATE.
            ExecuteCommand(cmd);

            // Same placeholder pattern as above, for the printout that also splits months by
            // OperKind.
            cmd = "CREATE PROCEDURE [dbo].[usp_PrintMonthTajmi]\r\n" +
                   "AS\r\n" +
                   "SELECT TOP 1 1 AS ID FROM TblSanad";

            // This must run before the ALTER of usp_PrintMonthTajmi below.
            ExecuteCommand(cmd);

            // This differs from the procedure above in one way. Each group also carries SKind. For
            // opening and closing documents, SKind is OperKind cast to text. All other lines share
            // the literal '111'. The ranking and ordering use SanadDate + SKind, so within one
            // month each OperKind of those special documents gets its own DocNo apart from the
            // ordinary lines. For example, yyyy/mm + '111' and yyyy/mm + another OperKind rank as
            // two numbers. Here PriceType tests SUM(Debit) of the group, while the GROUP BY still
            // uses the per-row CASE Debit expression. The carry-forward row and the RowNo
            // numbering work the same as in the previous procedure.
            cmd = "ALTER PROCEDURE [dbo].[usp_PrintMonthTajmi]\r\n(\r\n" +
                  "    @FinancialYear int, -- سال\r\n" +
                  "    @DocDate1 nvarchar(10), -- تاريخ سند از\r\n" +
                  "    @DocDate2 nvarchar(10) -- تاريخ سند تا\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "CREATE TABLE #tmpPrintMonth(\r\n    RowNo int,\r\n    DocDate nvarchar(7),\r\n    DocNo nvarchar(10),\r\n    KolAccountCode nvarchar(10),\r\n    AccountCode nvarchar(10),\r\n    DocNote nvarchar(350),\r\n    PriceType tinyint,\r\n    DocDebit float,\r\n    DocCredit float,\r\n    KolAccountName nvarchar(100),\r\n    AccountName nvarchar(100)\r\n)\r\n" +
                  "DECLARE @DocNo nvarchar(6) , @DocDate nvarchar(7), @KolAccountCode nvarChar(10)\r\n" +
                  "DECLARE @DocNote nvarchar(250), @PriceType tinyint, @DocDebit float, @DocCredit float ,@RowNo int\r\n" +
                  "DECLARE @DocNo1 nvarchar(6), @DocNo2 nvarchar(6)\r\n" +
                  "DECLARE @KolAccountName nvarchar(100)\r\n" +
                  "SET @DocNo1 = '0'\r\nSET @DocNo2 = '0'\r\n" +
                  "SELECT @DocNo1 = ISNULL(Min(SanadNo),'000000'), @DocNo2 = ISNULL(MAX(SanadNo),'000000') From tblSanad --Where AccYear = @AccYear\r\n            \tWHERE SanadDate BETWEEN @DocDate1  AND  @DocDate2 AND FinancialYear = @FinancialYear\r\n" +
                  "DECLARE Doc SCROLL CURSOR FOR\r\n    SELECT DENSE_RANK() OVER (ORDER BY SanadDate + sKind) AS SanadNo, SanadDate, DocNote, PriceType, SUM(Debit) AS Debit, SUM(Credit) AS Credit, KolAccCode, KolAccountName\r\n" +
                  "    FROM (  SELECT SUBSTRING(dbo.tblSanad.SanadDate, 1, 7) AS SanadDate, '' AS AccCode, '' AS DocNote, CAST(tblSanad.OperKind AS Nvarchar(3)) AS SKind,\r\n            CASE SUM(dbo.tblSanadrad.Debit) WHEN 0 THEN 1 ELSE 2 END AS PriceType, SUM(dbo.tblSanadrad.Debit) AS Debit, SUM(dbo.tblSanadrad.Credit) AS Credit,\r\n            \t'' AS AccountName, Tc.AccCode AS KolAccCode, Tc.AccName AS KolAccountName\r\n" +
                  "            FROM dbo.tblSanadrad INNER JOIN\r\n            \tdbo.tblSanad ON dbo.tblSanadrad.GSanadID = dbo.tblSanad.GSanadID INNER JOIN\r\n            \tdbo.tblCoding ON dbo.tblCoding.GAccID = tblSanadrad.GAccID INNER JOIN\r\n            \tdbo.tblCoding AS Tc ON dbo.tblCoding.GParentId = Tc.GAccID\r\n" +
                  "            WHERE (dbo.tblSanad.SanadNo BETWEEN @DocNo1 AND @DocNo2) AND FinancialYear = @FinancialYear AND tblSanad.Status <> 9\r\n" +
                  "            \t\tAND tblSanad.GSanadID IN (SELECT GFirstSanadID FROM tblGlobalValue WHERE GFirstSanadID IS NOT NULL AND (FinancialYear = @FinancialYear OR AccYear = @FinancialYear)\r\n" +
                  "            \t\tUNION ALL\r\n            \t\tSELECT GCloseTempSanadID FROM tblGlobalValue WHERE GCloseTempSanadID IS NOT NULL AND (FinancialYear = @FinancialYear OR AccYear = @FinancialYear)\r\n" +
                  "            \t\tUNION ALL\r\n            \t\tSELECT GCloseYearSanadID FROM tblGlobalValue WHERE GCloseYearSanadID IS NOT NULL AND (FinancialYear = @FinancialYear OR AccYear = @FinancialYear))\r\n" +
                  "            GROUP BY SUBSTRING(dbo.tblSanad.SanadDate, 1, 7), CASE Debit WHEN 0 THEN 1 ELSE 2 END, Tc.AccCode, Tc.AccName, CAST(tblSanad.OperKind AS Nvarchar(3))\r\n            UNION ALL\r\n            SELECT SUBSTRING(dbo.tblSanad.SanadDate, 1, 7) AS SanadDate, '' AS AccCode, '' AS DocNote, '111' AS SKind,\r\n            CASE SUM(dbo.tblSanadrad.Debit) WHEN 0 THEN 1 ELSE 2 END AS PriceType, SUM(dbo.tblSanadrad.Debit) AS Debit, SUM(dbo.tblSanadrad.Credit) AS Credit,\r\n            \t'' AS AccountName, Tc.AccCode AS KolAccCode, Tc.AccName AS KolAccountName\r\n" +
                  "            FROM dbo.tblSanadrad INNER JOIN\r\n            \tdbo.tblSanad ON dbo.tblSanadrad.GSanadID = dbo.tblSanad.GSanadID INNER JOIN\r\n            \tdbo.tblCoding ON dbo.tblCoding.GAccID = tblSanadrad.GAccID INNER JOIN\r\n            \tdbo.tblCoding AS Tc ON dbo.tblCoding.GParentId = Tc.GAccID\r\n" +
                  "            WHERE (dbo.tblSanad.SanadNo BETWEEN @DocNo1 AND @DocNo2) AND FinancialYear = @FinancialYear AND tblSanad.Status <> 9\r\n" +
                  "            \t\tAND tblSanad.GSanadID NOT IN (SELECT GFirstSanadID FROM tblGlobalValue WHERE GFirstSanadID IS NOT NULL AND (FinancialYear = @FinancialYear OR AccYear = @FinancialYear)\r\n" +
                  "            \t\tUNION ALL\r\n            \t\tSELECT GCloseTempSanadID FROM tblGlobalValue WHERE GCloseTempSanadID IS NOT NULL AND (FinancialYear = @FinancialYear OR AccYear = @FinancialYear)\r\n" +
                  "            \t\tUNION ALL\r\n            \t\tSELECT GCloseYearSanadID FROM tblGlobalValue WHERE GCloseYearSanadID IS NOT NULL AND (FinancialYear = @FinancialYear OR AccYear = @FinancialYear))\r\n" +
                  "            GROUP BY SUBSTRING(dbo.tblSanad.SanadDate, 1, 7), CASE Debit WHEN 0 THEN 1 ELSE 2 END, Tc.AccCode, Tc.AccName\r\n        ) AS Sanad\r\n" +
                  "    GROUP BY SanadDate + sKind, SanadDate, DocNote, PriceType, KolAccCode, KolAccountName\r\n" +
                  "    ORDER BY SanadDate + sKind, SanadDate, PriceType DESC, KolAccCode\r\n" +
                  "SET @Rowno = 0\r\n" +
                  "SET @DocNote = N'نقل از قبل'\r\n" +
                  "SELECT @DocDebit = ISNULL(SUM(tblSanadrad.debit),0) , @DocCredit = ISNULL(SUM(tblSanadrad.credit),0) , @RowNo = COUNT(tblSanadrad.GSanadID)\r\n        FROM tblSanadrad INNER JOIN tblSanad On tblSanad.GSanadID = tblSanadrad.GSanadID\r\n        WHERE tblSanad.SanadNo < @DocNo1 AND FinancialYear = @FinancialYear AND tblSanad.Status <> 9\r\n" +
                  "        INSERT INTO #tmpPrintMonth (DocNo, DocDate, RowNo, KolAccountCode, DocNote, PriceType, DocDebit, DocCredit, KolAccountName)\r\n            \tVALUES (N'', N'', @RowNo, '', @DocNote, 0,@DocDebit ,@DocCredit, N'')\r\n" +
                  "OPEN DOC\r\n" +
                  "FETCH NEXT FROM Doc  INTO @DocNo, @DocDate, @DocNote, @PriceType, @DocDebit, @DocCredit, @KolAccountCode, @KolAccountName\r\n" +
                  "WHILE @@FETCH_STATUS = 0\r\n" +
                  "BEGIN\r\n    SET @Rowno = @RowNo + 1\r\n" +
                  "    INSERT INTO #tmpPrintMonth (DocNo, DocDate, RowNo, KolAccountCode, DocNote, PriceType, DocDebit, DocCredit, KolAccountName)\r\n            \tVALUES (@DocNo, @DocDate, @RowNo, @KolAccountCode, @DocNote, @PriceType, @DocDebit, @DocCredit, @KolAccountName)\r\n" +
                  "    FETCH NEXT FROM Doc INTO @DocNo, @DocDate, @DocNote, @PriceType, @DocDebit, @DocCredit, @KolAccountCode, @KolAccountName\r\n" +
                  "END\r\n" +
                  "CLOSE doc\r\n" +
                  "DEALLOCATE doc\r\n" +
                  "SELECT * FROM #tmpPrintMonth\r\n" +
                  "DROP TABLE #tmpPrintMonth";

            // This replaces the stub with the body above. It must follow the CREATE.
            ExecuteCommand(cmd);
            #endregion
        }

        void AlterReport12Mah()
        {
            // This stub lets the ALTER further down succeed whether or not the procedure existed
            // before.
            String cmd = "CREATE PROC usp_Report12Mah AS Select 1 AS Id";
            // The stub body selects a constant and touches no table, so it can be created before
            // TmpTafzil exists. Its single Id column is replaced entirely by the ALTER below.
            ExecuteCommand(cmd);

            // TmpTafzil is a permanent table, not a # temp table. Its rows are read by every call
            // of usp_Report12Mah, so whatever is stored in it applies to all callers. Each of the
            // three id columns is a separate filter list, and NULLs in a column are ignored when
            // that list is read.
            cmd = "CREATE TABLE [dbo].[TmpTafzil](\r\n" +
                    "\t[TmpTafzilId] [bigint] IDENTITY(1,1) NOT NULL,\r\n" +
                    "\t[TafzilId4] [uniqueidentifier] NULL,\r\n" +
                    "\t[TafzilId5] [uniqueidentifier] NULL,\r\n" +
                    "\t[TafzilId6] [uniqueidentifier] NULL,\r\n" +
                    " CONSTRAINT [PK_TmpTafzil] PRIMARY KEY CLUSTERED\r\n" +
                    "(\r\n" +
                    "\t[TmpTafzilId] ASC\r\n" +
                    ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                    ") ON [PRIMARY]";
            // The table must exist before the report runs, because the built query joins it by
            // name whenever a @Tafzil flag is 1.
            ExecuteCommand(cmd);

            // The query is built as text and run with EXEC. @AccLevel 1 to 5 picks the code and
            // name columns for both the SELECT and the GROUP BY. Any other value leaves @cmd NULL,
            // and under default settings every later concatenation stays NULL. Each month column
            // is that month's debit minus credit. For example, debit 500 and credit 200 give 300.
            // The month is read from characters 6 and 7 of SanadDate, so dates must be shaped
            // yyyy/mm/dd. When @Tafzil4, @Tafzil5 or @Tafzil6 is 1, an INNER JOIN keeps only rows
            // whose matching detail id is listed in that TmpTafzil column. If that column has no
            // non-NULL rows, the report is empty. @BLevel 4, 5 or 6 selects which detail id column
            // must equal @GSubDetailID. Other @BLevel values add no branch filter. @FinancialYear
            // is cast to nvarchar(4), so it must have at most four digits.
            cmd = "ALTER PROCEDURE [dbo].[usp_Report12Mah]\r\n" +
                    "(\r\n" +
                    "\t@FinancialYear int,\r\n" +
                    "\t@AccLevel int ,\r\n" +
                    "\t@Tafzil4 int,\r\n" +
                    "\t@Tafzil5 int,\r\n" +
                    "\t@Tafzil6 int,\r\n" +
                    "\t@BLevel int,\r\n" +
                    "\t@GSubDetailID uniqueidentifier\r\n" +
                    ")\r\n" +
                    "As\r\n" +
                    "DECLARE @cmd NVARCHAR(MAX)\r\n" +
                    "----Declare @FinancialYear int = 1397 -- سال مالی\r\n" +
                    "----Declare @AccLevel int = 2 -- معین\r\n" +
                    "----Declare @Tafzil4 int = 1 -- تفضیل 4 نباشد\r\n" +
                    "----Declare @Tafzil5 int = 1 -- تفضیل 5 نباشد\r\n" +
                    "----Declare @Tafzil6 int = 1 -- تفضیل 6 نباشد\r\n" +
                    "----Declare @BLevel int = 5 -- شعبه کدام سطح است ؟\r\n" +
                    "----Declare @GSubDetailID uniqueidentifier = '0164E865-57FB-497D-A949-4A207104E1BD' -- تفضیل 6 نباشد\r\n" +
                    "-- در سطح کل\r\n" +
                    "if (@AccLevel = 1)\r\n\tSet @cmd = 'SELECT CAST(1 AS BIT) AS Column1, KolCode AS [کد حساب], KolName AS [نام حساب], '\r\n" +
                    "-- در سطح معین\r\n" +
                    "if (@AccLevel = 2)\r\n\tSet @cmd = 'SELECT CAST(1 AS BIT) AS Column1, AccCode AS [کد حساب], AccName AS [نام حساب], '\r\n" +
                    "-- در سطح تفصیل\r\n" +
                    "if (@AccLevel = 3)\r\n\tSet @cmd = 'SELECT CAST(1 AS BIT) AS Column1, SubDetailCode AS [کد حساب], SubDetailName AS [نام حساب], '\r\n" +
                    "-- در سطح تفصیل\r\n" +
                    "if (@AccLevel = 4)\r\n\tSet @cmd = 'SELECT CAST(1 AS BIT) AS Column1, SubDetailCode5 AS [کد حساب], SubDetailName5 AS [نام حساب], '\r\n" +
                    "-- در سطح تفصیل\r\n" +
                    "if (@AccLevel = 5)\r\n\tSet @cmd = 'SELECT CAST(1 AS BIT) AS Column1, SubDetailCode6 AS [کد حساب], SubDetailName6 AS [نام حساب], '\r\n" +
                    "--if (@Tafzil4 = 1)\r\n" +
                    "--\tSet @cmd = @cmd + ' SubDetailCode AS [کد تفضیلی], SubDetailName AS [نام تفضیلی], '\r\n" +
                    "--else\r\n" +
                    "--\tSet @cmd = @cmd + ' '''' AS [کد تفضیلی], '''' AS [نام تفضیلی], '\r\n" +
                    "--if (@Tafzil5 = 1)\r\n" +
                    "--\tSet @cmd = @cmd + ' SubDetailCode5 AS [کد سطح 5], SubDetailName5 AS [نام سطح 5], '\r\n" +
                    "--else\r\n" +
                    "--\tSet @cmd = @cmd + ' '''' AS [کد سطح 5], '''' AS [نام سطح 5], '\r\n" +
                    "--if (@Tafzil6 = 1)\r\n" +
                    "--\tSet @cmd = @cmd + ' SubDetailCode6 AS [کد سطح 6], SubDetailName6 AS [نام سطح 6], '\r\n" +
                    "--else\r\n" +
                    "--\tSet @cmd = @cmd + ' '''' AS [کد سطح 6], '''' AS [نام سطح 6], '\r\n" +
                    "SET @cmd = @cmd + ' Sum(Case When Substring(SanadDate,6,2) = ''01'' Then Debit Else 0 End)\r\n" +
                    "\t\t\t\t    - Sum(Case When Substring(SanadDate,6,2) = ''01'' Then Credit Else 0 End) AS [فروردین],\r\n" +
                    "\t\t\t\t\tSum(Case When Substring(SanadDate,6,2) = ''02'' Then Debit Else 0 End)\r\n" +
                    "\t\t\t\t    - Sum(Case When Substring(SanadDate,6,2) = ''02'' Then Credit Else 0 End) AS [اردیبهشت],\r\n" +
                    "\t\t\t\t\tSum(Case When Substring(SanadDate,6,2) = ''03'' Then Debit Else 0 End)\r\n" +
                    "\t\t\t\t    - Sum(Case When Substring(SanadDate,6,2) = ''03'' Then Credit Else 0 End) AS [خرداد],\r\n" +
                    "\t\t\t\t\tSum(Case When Substring(SanadDate,6,2) = ''04'' Then Debit Else 0 End)\r\n" +
                    "\t\t\t\t    - Sum(Case When Substring(SanadDate,6,2) = ''04'' Then Credit Else 0 End) AS [تیر],\r\n" +
                    "\t\t\t\t\tSum(Case When Substring(SanadDate,6,2) = ''05'' Then Debit Else 0 End)\r\n" +
                    "\t\t\t\t    - Sum(Case When Substring(SanadDate,6,2) = ''05'' Then Credit Else 0 End) AS [مرداد],\r\n" +
                    "\t\t\t\t\tSum(Case When Substring(SanadDate,6,2) = ''06'' Then Debit Else 0 End)\r\n" +
                    "\t\t\t\t    - Sum(Case When Substring(SanadDate,6,2) = ''06'' Then Credit Else 0 End) AS [شهریور],\r\n" +
                    "\t\t\t\t\tSum(Case When Substring(SanadDate,6,2) = ''07'' Then Debit Else 0 End)\r\n" +
                    "\t\t\t\t    - Sum(Case When Substring(SanadDate,6,2) = ''07'' Then Credit Else 0 End) AS [مهر],\r\n" +
                    "\t\t\t\t\tSum(Case When Substring(SanadDate,6,2) = ''08'' Then Debit Else 0 End)\r\n" +
                    "\t\t\t\t    - Sum(Case When Substring(SanadDate,6,2) = ''08'' Then Credit Else 0 End) AS [آبان],\r\n" +
                    "\t\t\t\t\tSum(Case When Substring(SanadDate,6,2) = ''09'' Then Debit Else 0 End)\r\n" +
                    "\t\t\t\t    - Sum(Case When Substring(SanadDate,6,2) = ''09'' Then Credit Else 0 End) AS [آذر],\r\n" +
                    "\t\t\t\t\tSum(Case When Substring(SanadDate,6,2) = ''10'' Then Debit Else 0 End)\r\n" +
                    "\t\t\t\t    - Sum(Case When Substring(SanadDate,6,2) = ''10'' Then Credit Else 0 End) AS [دی],\r\n" +
                    "\t\t\t\t\tSum(Case When Substring(SanadDate,6,2) = ''11'' Then Debit Else 0 End)\r\n" +
                    "\t\t\t\t    - Sum(Case When Substring(SanadDate,6,2) = ''11'' Then Credit Else 0 End) AS [بهمن],\r\n" +
                    "\t\t\t\t\tSum(Case When Substring(SanadDate,6,2) = ''12'' Then Debit Else 0 End)\r\n" +
                    "\t\t\t\t    - Sum(Case When Substring(SanadDate,6,2) = ''12'' Then Credit Else 0 End) AS [اسفند]\r\n" +
                    "FROM View_Sanadrad'\r\n" +
                    "IF (@Tafzil4 = 1)\r\n" +
                    "\tSET @cmd = @cmd + ' INNER JOIN\r\n\t(SELECT TafzilId4 FROM [TmpTafzil] WHERE TafzilId4 IS NOT NULL) AS TTT4 ON View_Sanadrad.GSubDetailID = TTT4.TafzilId4 '\r\n" +
                    "IF (@Tafzil5 = 1)\r\n" +
                    "\tSET @cmd = @cmd + ' INNER JOIN\r\n\t(SELECT TafzilId5 FROM [TmpTafzil] WHERE TafzilId5 IS NOT NULL) AS TTT5 ON View_Sanadrad.GSubDetailID5 = TTT5.TafzilId5 '\r\n" +
                    "IF (@Tafzil6 = 1)\r\n" +
                    "\tSET @cmd = @cmd + ' INNER JOIN\r\n\t(SELECT TafzilId6 FROM [TmpTafzil] WHERE TafzilId6 IS NOT NULL) AS TTT6 ON View_Sanadrad.GSubDetailID6 = TTT6.TafzilId6 '\r\n" +
                    "SET @cmd = @cmd + '\r\nWHERE FinancialYear = ' + cast(@FinancialYear AS nvarchar(4))\r\n" +
                    "if (@BLevel = 4)\r\n" +
                    "\tSet @cmd = @cmd + ' AND GSubDetailID = ''' + CAST(@GSubDetailID AS nvarchar(100)) + ''''\r\n" +
                    "if (@BLevel = 5)\r\n" +
                    "\tSet @cmd = @cmd + ' AND GSubDetailID5 = ''' + CAST(@GSubDetailID AS nvarchar(100)) + ''''\r\n" +
                    "if (@BLevel = 6)\r\n" +
                    "\tSet @cmd = @cmd + ' AND GSubDetailID6 = ''' + CAST(@GSubDetailID AS nvarchar(100)) + ''''\r\n" +
                    "-- در سطح کل\r\n" +
                    "if (@AccLevel = 1)\r\n" +
                    "\tSet @cmd = @cmd + '\r\nGROUP BY KolCode, KolName '\r\n" +
                    "-- در سطح معین\r\n" +
                    "if (@AccLevel = 2)\r\n" +
                    "\tSet @cmd = @cmd + '\r\nGROUP BY AccCode, AccName '\r\n" +
                    "-- در سطح معین\r\n" +
                    "if (@AccLevel = 3)\r\n" +
                    "\tSet @cmd = @cmd + '\r\nGROUP BY SubDetailCode, SubDetailName '\r\n" +
                    "-- در سطح معین\r\n" +
                    "if (@AccLevel = 4)\r\n" +
                    "\tSet @cmd = @cmd + '\r\nGROUP BY SubDetailCode5, SubDetailName5 '\r\n" +
                    "-- در سطح معین\r\n" +
                    "if (@AccLevel = 5)\r\n" +
                    "\tSet @cmd = @cmd + '\r\nGROUP BY SubDetailCode6, SubDetailName6 '\r\n" +
                    "--if (@Tafzil4 = 1)\r\n" +
                    "--\tSet @cmd = @cmd + ', SubDetailCode , SubDetailName '\r\n" +
                    "--if (@Tafzil5 = 1)\r\n" +
                    "--\tSet @cmd = @cmd + ', SubDetailCode5 , SubDetailName5 '\r\n" +
                    "--if (@Tafzil6 = 1)\r\n" +
                    "--\tSet @cmd = @cmd + ', SubDetailCode6 , SubDetailName6 '\r\n" +
                    "--Print @cmd\r\n" +
                    "EXEC (@cmd)";
            // This runs after TmpTafzil is created, because the procedure body refers to that
            // table.
            ExecuteCommand(cmd);
    }
}
}
