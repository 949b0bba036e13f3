/*
 * Replaces the bodies of a set of SQL Server journal-report procedures and creates the tmp_Acc
 * table they read. Each T-SQL script is built as a verbatim string and passed to ExecuteCommand,
 * one after another. The detailed procedures share one pattern: they total the lines dated before
 * the start date, optionally store those totals as an opening row, walk a cursor over the in-range
 * lines while numbering them in a running RowNo, and return the temp table ordered by that number.
 * usp_PrintRooz and both _Kol procedures are first created as one-line stubs so that the ALTER
 * right after has a target.
 */
using System.Data.SqlClient;
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {


        /// <summary>
        /// Runs ten scripts in a fixed order, each sent as its own ExecuteCommand call, reusing sql
        /// for the next script. Stp_PrintRooz, usp_PrintRoozTajmi and usp_PrintRoozTajmi_WithEdgham
        /// are altered directly, so they must already exist in the database. tmp_Acc is created
        /// before any stub selects it or any ALTER joins it. Each CREATE stub is followed at once
        /// by the ALTER of the same name, so the stub body only exists between those two commands.
        /// Moving a stub after its ALTER would leave that ALTER without a procedure to change.
        /// </summary>
        private void PrintRooz()
        {
            // Detailed journal over every account. @FinancialYear comes from the first four
            // characters of @DocDate1: a start date beginning 1400 selects year 1400, and one that
            // does not start with four digits fails the int conversion. Dates are CHAR values
            // compared as strings, so both parameters must follow SanadDate's fixed-width layout.
            // #Sdtl holds dbo.SubDetailGroup(@GuCode) and is LEFT-joined once per sub-detail
            // column, so lines without sub-details keep NULL codes. PriceType is 1 for a zero
            // Debit and 2 otherwise, so ordering by SanadNo, PriceType DESC and account code lists
            // debit lines before credit lines in each document.
            var sql = @"ALTER PROCEDURE [dbo].[Stp_PrintRooz]
(
    @DocDate1 CHAR(10), -- تاريخ سند از
    @DocDate2 CHAR(10), -- تاريخ سند تا
    @FirstPrice bit,
    @GuCode uniqueidentifier
)
AS
BEGIN
    CREATE TABLE #tmpPrintRooz(
        GSanadradId uniqueidentifier,
        RowNo int,
		TikStatus int,
		ArticleTypeCode int,
        ArticleTypeName nvarchar(100),
        DocDate nvarchar(100),
        DocType nvarchar(10),
        DocNo nvarchar(100),
        SanadDesc nvarchar(1000),
        KolAccountCode nvarchar(100),
        AccountCode nvarchar(100),
        DocNote nvarchar(1500),
        PriceType tinyint,
        DocDebit float,
        DocCredit float,
        CurrencyTypeName nvarchar(100),
        DocDebit_Arzi float,
        DocCredit_Arzi float,
        KolAccountName nvarchar(1000),
        AccountName nvarchar(1000),
        TafzilCode4 nvarchar(500),
        TafzilName4 nvarchar(500),
        TafzilCode5 nvarchar(500),
        TafzilName5 nvarchar(500),
        TafzilCode6 nvarchar(500),
        TafzilName6 nvarchar(500),
        GSanadID uniqueidentifier,
		CreatedByName nvarchar(100),
		CreatedDate nvarchar(10),
		LastUpdatedByName nvarchar(100),
		LastUpdatedDate nvarchar(10),
		TaxID nvarchar(50),
		Operkind int
    )
	SELECT * INTO #Sdtl FROM dbo.SubDetailGroup(@GuCode)
    DELETE FROM tmpPrintRooz
    DECLARE @GSanadID uniqueidentifier, @GSanadradID uniqueidentifier
    Declare @DocType tinyint, @SumLevel Tinyint, @ArticleTypeCode int, @Operkind int
    DECLARE @DocNo nvarchar(60) , @DocDate nvarchar(100), @AccountCode nvarChar(100), @KolAccountCode nvarChar(100)
    DECLARE @DocNote nvarchar(1500), @PriceType tinyint, @DocDebit float, @DocCredit float, @RowNo int, @TikStatus int
    DECLARE @DocDebit_Arzi float, @DocCredit_Arzi float
    DECLARE @KolAccountName nvarchar(1000), @CurrencyTypeName nvarchar(100), @AccountName nvarchar(1000), @TafzilCode4 nvarchar(500), @TafzilName4 nvarchar(500),
		@TafzilCode5 nvarchar(500), @TafzilName5 nvarchar(500), @TafzilCode6 nvarchar(500), @TafzilName6 nvarchar(500), @ArticleTypeName nvarchar(50),
		@CreatedByName nvarchar(100), @CreatedDate nvarchar(10), @LastUpdatedByName nvarchar(100), @LastUpdatedDate nvarchar(10), @SanadDesc nvarchar(1000), @TaxID nvarchar(50)
	DECLARE @FinancialYear int
	SET @FinancialYear = SUBSTRING(@DocDate1, 1, 4)
    SET @DocType = 0
    DECLARE Doc SCROLL CURSOR FOR
    SELECT 0 AS DocType, dbo.tblSanad.GSanadID, GSanadradID, TikStatus, dbo.tblSanad.SanadNo, dbo.tblSanad.SanadDate, dbo.tblCoding.AccCode, dbo.tblSanadrad.[Description] AS DocNote,
        CASE Debit WHEN 0 THEN 1 ELSE 2 END AS PriceType, dbo.tblSanadrad.Debit, dbo.tblSanadrad.Credit, dbo.tblCoding.AccName AS AccountName,
        Sdtl.SubDetailCode AS TafzilCode4, Sdtl.SubDetailName AS TafzilName4, Sdtl_1.SubDetailCode AS TafzilCode5, Sdtl_1.SubDetailName AS TafzilName5,
	    Sdtl_2.SubDetailCode AS TafzilCode6, Sdtl_2.SubDetailName AS TafzilName6, Tc.AccCode AS KolAccCode, Tc.AccName AS KolAccountName, CurrencyTypeName,
        CASE dbo.tblSanadrad.Debit  WHEN 0 THEN 0 ELSE ISNULL(tblSanadrad.CurrencyPrice, 0) END AS Debit_Arzi,
        CASE dbo.tblSanadrad.Credit WHEN 0 THEN 0 ELSE ISNULL(tblSanadrad.CurrencyPrice, 0) END AS Credit_Arzi,
	    Cr.uName AS CreatedByName, tblSanad.CreatedDate, Lu.uName AS LastUpdatedByName, tblSanad.LastUpdatedDate, tblSanad.SanadDesc,
	    ISNULL(Art.ArticleTypeCode, 0) AS ArticleTypeCode, ISNULL(Art.ArticleTypeName, N'سایر') AS ArticleTypeName, dbo.tblSanad.TaxID,
		CASE WHEN EXISTS (SELECT 1 FROM dbo.tblGlobalValue GV WHERE GV.GFirstSanadID = dbo.tblSanad.GSanadID AND (GV.FinancialYear = @FinancialYear OR GV.AccYear = @FinancialYear)) THEN 0 ELSE dbo.tblSanad.OperKind END AS OperKind
    FROM dbo.tblSanadrad INNER JOIN dbo.tblSanad ON dbo.tblSanadrad.GSanadID = dbo.tblSanad.GSanadID INNER JOIN
        dbo.tblCoding ON dbo.tblCoding.GAccID = tblSanadrad.GAccID INNER JOIN
        dbo.tblCoding AS Tc ON dbo.tblCoding.GParentId = Tc.GAccID LEFT OUTER JOIN
        #Sdtl AS Sdtl_1 ON dbo.tblSanadrad.GSubDetailID5 = Sdtl_1.GSubDetailID LEFT OUTER JOIN
        #Sdtl AS Sdtl_2 ON dbo.tblSanadrad.GSubDetailID6 = Sdtl_2.GSubDetailID LEFT OUTER JOIN
        #Sdtl AS Sdtl ON dbo.tblSanadrad.GSubDetailID = Sdtl.GSubDetailID LEFT OUTER JOIN
        dbo.CurrencyType ON dbo.tblSanadrad.GCurrencyTypeID = CurrencyType.GCurrencyTypeID LEFT OUTER JOIN
        dbo.TUA_User AS Cr ON dbo.tblSanad.CreatedBy = Cr.GuCode LEFT OUTER JOIN
        dbo.TUA_User AS Lu ON dbo.tblSanad.LastUpdatedBy = Lu.GuCode LEFT OUTER JOIN
        dbo.ArticleType AS Art ON dbo.tblSanadrad.ArticleTypeCode = Art.ArticleTypeCode
    WHERE (dbo.tblSanad.SanadDate BETWEEN @DocDate1 AND @DocDate2) AND FinancialYear = @FinancialYear AND tblSanad.Status <> 9
    ORDER BY dbo.tblSanad.SanadNo, PriceType DESC, dbo.tblCoding.AccCode
    SET @Rowno = 0
    SET @DocNote = N'نقل از قبل'
        SELECT @DocDebit = ISNULL(SUM(tblSanadrad.Debit), 0), @DocCredit = ISNULL(SUM(tblSanadrad.Credit), 0), @RowNo = COUNT(tblSanadrad.GSanadID), @CurrencyTypeName = N'',
               @DocDebit_Arzi  = ISNULL(SUM(CASE tblSanadrad.Debit WHEN 0 THEN 0 ELSE ISNULL(tblSanadrad.CurrencyPrice, 0) END), 0),
               @DocCredit_Arzi = ISNULL(SUM(CASE tblSanadrad.Credit WHEN 0 THEN 0 ELSE ISNULL(tblSanadrad.CurrencyPrice, 0) END), 0)
        FROM tblSanadrad INNER JOIN tblSanad On tblSanad.GSanadID = tblSanadrad.GSanadID
        WHERE tblSanad.SanadDate < @DocDate1 AND FinancialYear = @FinancialYear AND tblSanad.Status <> 9
        if (@FirstPrice = 1)
        BEGIN
            INSERT INTO #tmpPrintRooz (GSanadID, GSanadradId, DocType, TikStatus, DocNo, DocDate, RowNo, KolAccountCode, AccountCode, DocNote, PriceType, DocDebit, DocCredit, CurrencyTypeName, DocDebit_Arzi, DocCredit_Arzi, KolAccountName, AccountName, TafzilCode4, TafzilName4, TafzilCode5, TafzilName5, TafzilCode6, TafzilName6, CreatedByName, CreatedDate, LastUpdatedByName, LastUpdatedDate, SanadDesc, ArticleTypeCode, ArticleTypeName, TaxID, OperKind)
            	    VALUES (@GSanadID, NULL, N'', 0, N'', N'', @RowNo, 0, 0, @DocNote, 0, @DocDebit, @DocCredit, @CurrencyTypeName, @DocDebit_Arzi, @DocCredit_Arzi, N'', N'', N'', N'', N'', N'', N'', N'', N'', N'', N'', N'', N'', 0, N'', '', NULL)
        END
    OPEN DOC
    FETCH NEXT FROM Doc  INTO @DocType, @GSanadID, @GSanadradID, @TikStatus, @DocNo, @DocDate, @AccountCode , @DocNote , @PriceType , @DocDebit, @DocCredit, @AccountName, @TafzilCode4, @TafzilName4, @TafzilCode5, @TafzilName5, @TafzilCode6, @TafzilName6, @KolAccountCode, @KolAccountName, @CurrencyTypeName, @DocDebit_Arzi, @DocCredit_Arzi, @CreatedByName, @CreatedDate, @LastUpdatedByName, @LastUpdatedDate, @SanadDesc, @ArticleTypeCode, @ArticleTypeName, @TaxID, @OperKind
    WHILE @@FETCH_STATUS = 0
    BEGIN
        SET @Rowno = @RowNo + 1
        INSERT INTO #tmpPrintRooz (GSanadID, GSanadradID, DocType, TikStatus, DocNo, DocDate, RowNo, KolAccountCode, AccountCode , DocNote ,PriceType, DocDebit, DocCredit, CurrencyTypeName, DocDebit_Arzi, DocCredit_Arzi, KolAccountName, AccountName, TafzilCode4, TafzilName4, TafzilCode5, TafzilName5, TafzilCode6, TafzilName6, CreatedByName, CreatedDate, LastUpdatedByName, LastUpdatedDate, SanadDesc, ArticleTypeCode, ArticleTypeName, TaxID, OperKind)
        			    VALUES (@GSanadID, @GSanadradID, @DocType, @TikStatus, @DocNo, @DocDate , @RowNo, @KolAccountCode , @AccountCode, @DocNote, @PriceType ,@DocDebit ,@DocCredit, @CurrencyTypeName, @DocDebit_Arzi, @DocCredit_Arzi, @KolAccountName, @AccountName, @TafzilCode4, @TafzilName4, @TafzilCode5, @TafzilName5, @TafzilCode6, @TafzilName6, @CreatedByName, @CreatedDate, @LastUpdatedByName, @LastUpdatedDate, @SanadDesc, @ArticleTypeCode, @ArticleTypeName, @TaxID, @OperKind)
        FETCH NEXT FROM Doc  INTO @DocType, @GSanadID, @GSanadradID, @TikStatus, @DocNo, @DocDate, @AccountCode, @DocNote, @PriceType, @DocDebit, @DocCredit, @AccountName, @TafzilCode4, @TafzilName4, @TafzilCode5, @TafzilName5, @TafzilCode6, @TafzilName6, @KolAccountCode, @KolAccountName, @CurrencyTypeName, @DocDebit_Arzi, @DocCredit_Arzi, @CreatedByName, @CreatedDate, @LastUpdatedByName, @LastUpdatedDate, @SanadDesc, @ArticleTypeCode, @ArticleTypeName, @TaxID, @OperKind
    END
    CLOSE doc
    DEALLOCATE doc
	SELECT DISTINCT GSanadID, TaxId INTO #Rec
	FROM tblReceiptStock
	WHERE FinancialYear = @FinancialYear
	UPDATE #tmpPrintRooz SET TaxID = #Rec.TaxId
	FROM #tmpPrintRooz INNER JOIN #Rec ON #tmpPrintRooz.GSanadID = #Rec.GSanadID
    SELECT DENSE_RANK() OVER (PARTITION BY GSanadID ORDER BY RowNo) AS SanadRowNo, *
	FROM #tmpPrintRooz
	ORDER BY RowNo
    DROP TABLE #tmpPrintRooz
    DROP TABLE #Sdtl
    DROP TABLE #Rec
END";
            // Sends the Stp_PrintRooz script. In that script, documents with Status 9 are left out
            // of both the cursor and the opening totals. OperKind is reported as 0 for a document
            // recorded as GFirstSanadID in tblGlobalValue for the year (matched on FinancialYear
            // or AccYear) and as the stored OperKind otherwise. A line with no ArticleType match
            // gets code 0 and a fixed name. The opening row is added only when @FirstPrice is 1
            // and takes the count of earlier lines as its RowNo. With 40 earlier lines it gets 40
            // and the first cursor line gets 41, and with @FirstPrice 0 numbering still starts at
            // 41.
            ExecuteCommand(sql);
            // Summary journal grouped per date and parent account, where the parent is Tc, reached
            // through tblCoding.GParentId. The cursor source unions four branches. Documents
            // listed as GFirstSanadID get SanadType '1', GCloseTempSanadID '3', GCloseYearSanadID
            // '4', and every other document '2'; tblGlobalValue rows match on FinancialYear or
            // AccYear. The first three branches carry OperKind as SKind, and the last fixes SKind
            // to '111'. DocNo is DENSE_RANK over the string SanadDate + SanadType, so date D1 with
            // type 1 and date D2 with type 2 become numbers 1 and 2.
            sql = @"ALTER PROCEDURE [dbo].[usp_PrintRoozTajmi]
(
    @FinancialYear int, -- سال
    @DocDate1 CHAR(10), -- تاريخ سند از
    @DocDate2 CHAR(10) -- تاريخ سند تا
)
AS
BEGIN
    CREATE TABLE #tmpPrintRooz(
        RowNo int,
        DocDate nvarchar(10),
        DocNo nvarchar(10),
        KolAccountCode nvarchar(10),
        AccountCode nvarchar(10),
        DocNote nvarchar(350),
        PriceType tinyint,
        DocDebit float,
        DocCredit float,
        KolAccountName nvarchar(100),
        AccountName nvarchar(100),
		SanadType int
    )
    DECLARE @DocNo nvarchar(6), @DocDate nvarchar(10)
    DECLARE @DocNote nvarchar(250), @PriceType tinyint, @DocDebit float, @DocCredit float, @RowNo int, @SanadType nvarchar(1)
    --DECLARE @DocNo1 nvarchar(6), @DocNo2 nvarchar(6)
    DECLARE @KolAccountName nvarchar(100), @KolAccountCode nvarChar(10)
    DECLARE Doc SCROLL CURSOR FOR
        SELECT DENSE_RANK() OVER (ORDER BY SanadDate + SanadType) AS SanadNo, SanadDate, DocNote, PriceType, Debit, Credit, KolAccCode, KolAccountName, SanadType
        FROM (
			    SELECT dbo.tblSanad.SanadDate, '' AS AccCode, '' AS DocNote, CAST(tblSanad.OperKind AS Nvarchar(3)) AS SKind,
        		    CASE Debit WHEN 0 THEN 1 ELSE 2 END AS PriceType, SUM(dbo.tblSanadrad.Debit) AS Debit, SUM(dbo.tblSanadrad.Credit) AS Credit,
        		    '' AS AccountName, Tc.AccCode AS KolAccCode, Tc.AccName AS KolAccountName, '1' AS SanadType
        	    FROM dbo.tblSanadrad INNER JOIN
        		    dbo.tblSanad ON dbo.tblSanadrad.GSanadID = dbo.tblSanad.GSanadID INNER JOIN
        		    dbo.tblCoding ON dbo.tblCoding.GAccID = tblSanadrad.GAccID INNER JOIN
        		    dbo.tblCoding AS Tc ON dbo.tblCoding.GParentId = Tc.GAccID
        	    WHERE (dbo.tblSanad.SanadDate <= @DocDate2) AND FinancialYear = @FinancialYear AND tblSanad.[Status] <> 9
        			    AND tblSanad.GSanadID IN (SELECT GFirstSanadID FROM tblGlobalValue WHERE GFirstSanadID IS NOT NULL AND (FinancialYear = @FinancialYear OR AccYear = @FinancialYear))
        	    GROUP BY SanadDate, CASE Debit WHEN 0 THEN 1 ELSE 2 END, Tc.AccCode, Tc.AccName, CAST(tblSanad.OperKind AS Nvarchar(3))
                UNION ALL
				SELECT dbo.tblSanad.SanadDate, '' AS AccCode, '' AS DocNote, CAST(tblSanad.OperKind AS Nvarchar(3)) AS SKind,
        		    CASE Debit WHEN 0 THEN 1 ELSE 2 END AS PriceType, SUM(dbo.tblSanadrad.Debit) AS Debit, SUM(dbo.tblSanadrad.Credit) AS Credit,
        		    '' AS AccountName, Tc.AccCode AS KolAccCode, Tc.AccName AS KolAccountName, '3' AS SanadType
        	    FROM dbo.tblSanadrad INNER JOIN
        		    dbo.tblSanad ON dbo.tblSanadrad.GSanadID = dbo.tblSanad.GSanadID INNER JOIN
        		    dbo.tblCoding ON dbo.tblCoding.GAccID = tblSanadrad.GAccID INNER JOIN
        		    dbo.tblCoding AS Tc ON dbo.tblCoding.GParentId = Tc.GAccID
        	    WHERE (dbo.tblSanad.SanadDate <= @DocDate2) AND FinancialYear = @FinancialYear AND tblSanad.[Status] <> 9
        			    AND tblSanad.GSanadID IN (SELECT GCloseTempSanadID FROM tblGlobalValue WHERE GCloseTempSanadID IS NOT NULL AND (FinancialYear = @FinancialYear OR AccYear = @FinancialYear))
        	    GROUP BY SanadDate, CASE Debit WHEN 0 THEN 1 ELSE 2 END, Tc.AccCode, Tc.AccName, CAST(tblSanad.OperKind AS Nvarchar(3))
                UNION ALL
				SELECT dbo.tblSanad.SanadDate, '' AS AccCode, '' AS DocNote, CAST(tblSanad.OperKind AS Nvarchar(3)) AS SKind,
        		    CASE Debit WHEN 0 THEN 1 ELSE 2 END AS PriceType, SUM(dbo.tblSanadrad.Debit) AS Debit, SUM(dbo.tblSanadrad.Credit) AS Credit,
        		    '' AS AccountName, Tc.AccCode AS KolAccCode, Tc.AccName AS KolAccountName, '4' AS SanadType
        	    FROM dbo.tblSanadrad INNER JOIN
        		    dbo.tblSanad ON dbo.tblSanadrad.GSanadID = dbo.tblSanad.GSanadID INNER JOIN
        		    dbo.tblCoding ON dbo.tblCoding.GAccID = tblSanadrad.GAccID INNER JOIN
        		    dbo.tblCoding AS Tc ON dbo.tblCoding.GParentId = Tc.GAccID
        	    WHERE (dbo.tblSanad.SanadDate <= @DocDate2) AND FinancialYear = @FinancialYear AND tblSanad.[Status] <> 9
        			    AND tblSanad.GSanadID IN (SELECT GCloseYearSanadID FROM tblGlobalValue WHERE GCloseYearSanadID IS NOT NULL AND (FinancialYear = @FinancialYear OR AccYear = @FinancialYear))
        	    GROUP BY SanadDate, CASE Debit WHEN 0 THEN 1 ELSE 2 END, Tc.AccCode, Tc.AccName, CAST(tblSanad.OperKind AS Nvarchar(3))
                UNION ALL
        	    SELECT dbo.tblSanad.SanadDate, '' AS AccCode, '' AS DocNote, '111' AS SKind,
        	    CASE Debit WHEN 0 THEN 1 ELSE 2 END AS PriceType, SUM(dbo.tblSanadrad.Debit) AS Debit, SUM(dbo.tblSanadrad.Credit) AS Credit,
        		    '' AS AccountName, Tc.AccCode AS KolAccCode, Tc.AccName AS KolAccountName, '2' AS SanadType
        	    FROM dbo.tblSanadrad INNER JOIN
        		    dbo.tblSanad ON dbo.tblSanadrad.GSanadID = dbo.tblSanad.GSanadID INNER JOIN
        		    dbo.tblCoding ON dbo.tblCoding.GAccID = tblSanadrad.GAccID INNER JOIN
        		    dbo.tblCoding AS Tc ON dbo.tblCoding.GParentId = Tc.GAccID
        	    WHERE (dbo.tblSanad.SanadDate <= @DocDate2) AND FinancialYear = @FinancialYear AND tblSanad.[Status] <> 9
        			    AND tblSanad.GSanadID NOT IN (SELECT GFirstSanadID FROM tblGlobalValue WHERE GFirstSanadID IS NOT NULL AND (FinancialYear = @FinancialYear OR AccYear = @FinancialYear)
        			    UNION
        			    SELECT GCloseTempSanadID FROM tblGlobalValue WHERE GCloseTempSanadID IS NOT NULL AND (FinancialYear = @FinancialYear OR AccYear = @FinancialYear)
        			    UNION
        			    SELECT GCloseYearSanadID FROM tblGlobalValue WHERE GCloseYearSanadID IS NOT NULL AND (FinancialYear = @FinancialYear OR AccYear = @FinancialYear))
        	    GROUP BY SanadDate, CASE Debit WHEN 0 THEN 1 ELSE 2 END, Tc.AccCode, Tc.AccName
            ) AS Sanad
        ORDER BY SanadDate + sKind, PriceType DESC, KolAccCode
    SET @Rowno = 0
    SET @DocNote = N'نقل از قبل'
    SELECT @DocDebit = ISNULL(SUM(tblSanadrad.debit),0) , @DocCredit = ISNULL(SUM(tblSanadrad.credit),0) , @RowNo = COUNT(tblSanadrad.GSanadID)
            FROM tblSanadrad INNER JOIN tblSanad On tblSanad.GSanadID = tblSanadrad.GSanadID
            WHERE tblSanad.SanadDate < @DocDate1 AND FinancialYear = @FinancialYear AND tblSanad.[Status] <> 9
            INSERT INTO #tmpPrintRooz (DocNo, DocDate, RowNo, KolAccountCode, DocNote, PriceType, DocDebit, DocCredit, KolAccountName)
        		    VALUES (N'0', N'', @RowNo, '', @DocNote, 0, @DocDebit, @DocCredit, N'')
    OPEN DOC
    FETCH NEXT FROM Doc  INTO @DocNo, @DocDate, @DocNote, @PriceType, @DocDebit, @DocCredit, @KolAccountCode, @KolAccountName, @SanadType
    WHILE @@FETCH_STATUS = 0
    BEGIN
        SET @Rowno = @RowNo + 1
        INSERT INTO #tmpPrintRooz (DocNo, DocDate, RowNo, KolAccountCode, DocNote, PriceType, DocDebit, DocCredit, KolAccountName, SanadType)
        		    VALUES (@DocNo, @DocDate, @RowNo, @KolAccountCode, @DocNote, @PriceType, @DocDebit, @DocCredit, @KolAccountName, @SanadType)
        FETCH NEXT FROM Doc INTO @DocNo, @DocDate, @DocNote, @PriceType, @DocDebit, @DocCredit, @KolAccountCode, @KolAccountName, @SanadType
    END
    CLOSE doc
    DEALLOCATE doc
    SELECT * FROM #tmpPrintRooz
    WHERE DocDate BETWEEN @DocDate1 AND @DocDate2 OR DocNo = '0'
    ORDER BY RowNo
    DROP TABLE #tmpPrintRooz
END";
            // Sends the usp_PrintRoozTajmi script. Its cursor reads every group from the year's
            // start up to @DocDate2, not only from @DocDate1, so DocNo ranks do not depend on the
            // chosen start date. RowNo keeps counting through those earlier groups after the
            // opening row's count of earlier lines. The opening row is always inserted here, with
            // DocNo '0'. The final SELECT keeps rows dated between the two parameters plus that
            // opening row, found by DocNo = '0', ordered by RowNo. Cursor rows are ordered by
            // SanadDate + SKind, then debit groups before credit groups, then parent account code.
            ExecuteCommand(sql);
            // Creates tmp_Acc, which pairs a GuCode with a GAccId. usp_PrintRooz and
            // usp_PrintRooz_Kol inner-join it on GAccId and filter on GuCode = @GuCode, so only
            // accounts listed under that code reach their cursors. tmp_AccId is a bigint identity
            // starting at 1 with step 1, and it is the clustered primary key. GuCode and GAccId
            // are both nullable and neither is unique, so the same pair can be stored more than
            // once.
            sql = @"CREATE TABLE [dbo].[tmp_Acc](
	[tmp_AccId] [bigint] IDENTITY(1,1) NOT NULL,
	[GuCode] [uniqueidentifier] NULL,
	[GAccId] [uniqueidentifier] NULL,
 CONSTRAINT [PK_tmp_Acc] PRIMARY KEY CLUSTERED
(
	[tmp_AccId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // Sends the CREATE TABLE script before the stubs and ALTERs below that select from or
            // join tmp_Acc. Because those joins are inner joins without DISTINCT, a pair stored
            // twice makes every matching line appear twice in the filtered reports.
            ExecuteCommand(sql);
            // Variant of the summary journal that does not separate opening, closing or year-end
            // documents. One query sums Debit and Credit of every document up to @DocDate2, with
            // Status 9 excluded, per date, PriceType and parent account. DocNo is DENSE_RANK over
            // SanadDate alone, so all groups on one date share a number: two dates give numbers 1
            // and 2 however many accounts each has. Rows are ordered by date, then debit groups
            // before credit groups (PriceType 2 before 1), then parent account code. The temp
            // table has no SanadType column, so the result has one column fewer than
            // usp_PrintRoozTajmi.
            sql = @"ALTER  PROCEDURE [dbo].[usp_PrintRoozTajmi_WithEdgham]
(
    @FinancialYear int, -- سال
    @DocDate1 CHAR(10), -- تاريخ سند از
    @DocDate2 CHAR(10) -- تاريخ سند تا
)
AS
BEGIN
    CREATE TABLE #tmpPrintRooz(
        RowNo int,
        DocDate nvarchar(10),
        DocNo nvarchar(10),
        KolAccountCode nvarchar(10),
        AccountCode nvarchar(10),
        DocNote nvarchar(350),
        PriceType tinyint,
        DocDebit float,
        DocCredit float,
        KolAccountName nvarchar(100),
        AccountName nvarchar(100)
    )
    DECLARE @DocNo nvarchar(6), @DocDate nvarchar(10), @KolAccountCode nvarChar(10)
    DECLARE @DocNote nvarchar(250), @PriceType tinyint, @DocDebit float, @DocCredit float, @RowNo int
    --DECLARE @DocNo1 nvarchar(6) ,@DocNo2 nvarchar(6)
    DECLARE @KolAccountName nvarchar(100)
    DECLARE Doc SCROLL CURSOR FOR
        SELECT DENSE_RANK() OVER (ORDER BY SanadDate) AS SanadNo, SanadDate, DocNote, PriceType, Debit, Credit, KolAccCode, KolAccountName
        FROM (  SELECT dbo.tblSanad.SanadDate, '' AS AccCode, '' AS DocNote,
        	    CASE Debit WHEN 0 THEN 1 ELSE 2 END AS PriceType, SUM(dbo.tblSanadrad.Debit) AS Debit, SUM(dbo.tblSanadrad.Credit) AS Credit,
        		    '' AS AccountName, Tc.AccCode AS KolAccCode, Tc.AccName AS KolAccountName
        	    FROM dbo.tblSanadrad INNER JOIN
        		    dbo.tblSanad ON dbo.tblSanadrad.GSanadID = dbo.tblSanad.GSanadID INNER JOIN
        		    dbo.tblCoding ON dbo.tblCoding.GAccID = tblSanadrad.GAccID INNER JOIN
        		    dbo.tblCoding AS Tc ON dbo.tblCoding.GParentId = Tc.GAccID
        	    WHERE (dbo.tblSanad.SanadDate <= @DocDate2) AND FinancialYear = @FinancialYear AND tblSanad.Status <> 9
        	    GROUP BY SanadDate, CASE Debit WHEN 0 THEN 1 ELSE 2 END, Tc.AccCode, Tc.AccName
            ) AS Sanad
        ORDER BY SanadDate, PriceType DESC, KolAccCode
    SET @Rowno = 0
    SET @DocNote = N'نقل از قبل'
    SELECT @DocDebit = ISNULL(SUM(tblSanadrad.debit),0) , @DocCredit = ISNULL(SUM(tblSanadrad.credit),0) , @RowNo = COUNT(tblSanadrad.GSanadID)
            FROM tblSanadrad INNER JOIN tblSanad On tblSanad.GSanadID = tblSanadrad.GSanadID
            WHERE tblSanad.SanadDate < @DocDate1 AND FinancialYear = @FinancialYear AND tblSanad.Status <> 9
            INSERT INTO #tmpPrintRooz (DocNo, DocDate, RowNo, KolAccountCode, DocNote, PriceType, DocDebit, DocCredit, KolAccountName)
        		    VALUES (N'0', N'', @RowNo, '', @DocNote, 0, @DocDebit, @DocCredit, N'')
    OPEN DOC
    FETCH NEXT FROM Doc  INTO @DocNo, @DocDate, @DocNote, @PriceType, @DocDebit, @DocCredit, @KolAccountCode, @KolAccountName
    WHILE @@FETCH_STATUS = 0
    BEGIN
        SET @Rowno = @RowNo + 1
        INSERT INTO #tmpPrintRooz (DocNo, DocDate, RowNo, KolAccountCode, DocNote, PriceType, DocDebit, DocCredit, KolAccountName)
        		    VALUES (@DocNo, @DocDate, @RowNo, @KolAccountCode, @DocNote, @PriceType, @DocDebit, @DocCredit, @KolAccountName)
        FETCH NEXT FROM Doc INTO @DocNo, @DocDate, @DocNote, @PriceType, @DocDebit, @DocCredit, @KolAccountCode, @KolAccountName
    END
    CLOSE doc
    DEALLOCATE doc
    SELECT * FROM #tmpPrintRooz
    WHERE DocDate BETWEEN @DocDate1 AND @DocDate2 OR DocNo = '0'
    ORDER BY RowNo
    DROP TABLE #tmpPrintRooz
END";
            // Sends the WithEdgham script. As in usp_PrintRoozTajmi, the opening row (DocNo '0',
            // RowNo equal to the count of lines before @DocDate1) is always inserted. The cursor
            // then numbers every grouped row from the year's start after it. Only rows dated
            // within the range, plus the opening row, are returned. AccountCode and AccountName
            // stay NULL in every row because neither insert fills them.
            ExecuteCommand(sql);
            // Placeholder body for usp_PrintRooz: no parameters, only a select of tmp_Acc. The
            // ALTER two statements below replaces both the body and the parameter list.
            sql = @"CREATE PROCEDURE [dbo].[usp_PrintRooz]
AS
SELECT * FROM tmp_Acc";
            // Sends the stub so that usp_PrintRooz exists before the ALTER that follows is sent.
            ExecuteCommand(sql);
            // Same report as Stp_PrintRooz, with the same columns, opening row and numbering. The
            // difference is that the cursor also inner-joins tmp_Acc and keeps only lines whose
            // account is listed there under @GuCode. With no tmp_Acc rows for that code the cursor
            // is empty, and the result holds at most the opening row. The opening totals are
            // computed from tblSanadrad without that join, so they count lines on every account
            // before @DocDate1. @GuCode is used twice: it selects the SubDetailGroup rows and the
            // tmp_Acc account list.
            sql = @"ALTER PROCEDURE [dbo].[usp_PrintRooz]
(
    @DocDate1 CHAR(10), -- تاريخ سند از
    @DocDate2 CHAR(10), -- تاريخ سند تا
    @FirstPrice bit,
    @GuCode uniqueidentifier
)
AS
BEGIN
    CREATE TABLE #tmpPrintRooz(
        GSanadradId uniqueidentifier,
        RowNo int,
		TikStatus int,
		ArticleTypeCode int,
        ArticleTypeName nvarchar(100),
        DocDate nvarchar(100),
        DocType nvarchar(10),
        DocNo nvarchar(100),
        SanadDesc nvarchar(1000),
        KolAccountCode nvarchar(100),
        AccountCode nvarchar(100),
        DocNote nvarchar(1500),
        PriceType tinyint,
        DocDebit float,
        DocCredit float,
        CurrencyTypeName nvarchar(100),
        DocDebit_Arzi float,
        DocCredit_Arzi float,
        KolAccountName nvarchar(1000),
        AccountName nvarchar(1000),
        TafzilCode4 nvarchar(500),
        TafzilName4 nvarchar(500),
        TafzilCode5 nvarchar(500),
        TafzilName5 nvarchar(500),
        TafzilCode6 nvarchar(500),
        TafzilName6 nvarchar(500),
        GSanadID uniqueidentifier,
		CreatedByName nvarchar(100),
		CreatedDate nvarchar(10),
		LastUpdatedByName nvarchar(100),
		LastUpdatedDate nvarchar(10),
		TaxID nvarchar(50),
		Operkind int
    )
	SELECT * INTO #Sdtl FROM dbo.SubDetailGroup(@GuCode)
    DELETE FROM tmpPrintRooz
    DECLARE @GSanadID uniqueidentifier, @GSanadradID uniqueidentifier
    Declare @DocType tinyint, @SumLevel Tinyint, @Operkind int
    DECLARE @DocNo nvarchar(60) , @DocDate nvarchar(100), @AccountCode nvarChar(100), @KolAccountCode nvarChar(100)
    DECLARE @DocNote nvarchar(1500), @PriceType tinyint, @DocDebit float, @DocCredit float, @RowNo int, @TikStatus int, @ArticleTypeCode int
    DECLARE @DocDebit_Arzi float, @DocCredit_Arzi float
    DECLARE @KolAccountName nvarchar(1000), @CurrencyTypeName nvarchar(100), @AccountName nvarchar(1000), @TafzilCode4 nvarchar(500), @TafzilName4 nvarchar(500),
		@TafzilCode5 nvarchar(500), @TafzilName5 nvarchar(500), @TafzilCode6 nvarchar(500), @TafzilName6 nvarchar(500), @ArticleTypeName nvarchar(50),
		@CreatedByName nvarchar(100), @CreatedDate nvarchar(10), @LastUpdatedByName nvarchar(100), @LastUpdatedDate nvarchar(10), @SanadDesc nvarchar(1000), @TaxID nvarchar(50)
	DECLARE @FinancialYear int
	SET @FinancialYear = SUBSTRING(@DocDate1, 1, 4)
    SET @DocType = 0
    DECLARE Doc SCROLL CURSOR FOR
    SELECT 0 AS DocType, dbo.tblSanad.GSanadID, GSanadradID, TikStatus, dbo.tblSanad.SanadNo, dbo.tblSanad.SanadDate, dbo.tblCoding.AccCode, dbo.tblSanadrad.[Description] AS DocNote,
        CASE Debit WHEN 0 THEN 1 ELSE 2 END AS PriceType, dbo.tblSanadrad.Debit, dbo.tblSanadrad.Credit, dbo.tblCoding.AccName AS AccountName,
        Sdtl.SubDetailCode AS TafzilCode4, Sdtl.SubDetailName AS TafzilName4, Sdtl_1.SubDetailCode AS TafzilCode5, Sdtl_1.SubDetailName AS TafzilName5,
	    Sdtl_2.SubDetailCode AS TafzilCode6, Sdtl_2.SubDetailName AS TafzilName6, Tc.AccCode AS KolAccCode, Tc.AccName AS KolAccountName, CurrencyTypeName,
        CASE dbo.tblSanadrad.Debit  WHEN 0 THEN 0 ELSE ISNULL(tblSanadrad.CurrencyPrice, 0) END AS Debit_Arzi,
        CASE dbo.tblSanadrad.Credit WHEN 0 THEN 0 ELSE ISNULL(tblSanadrad.CurrencyPrice, 0) END AS Credit_Arzi,
	    Cr.uName AS CreatedByName, tblSanad.CreatedDate, Lu.uName AS LastUpdatedByName, tblSanad.LastUpdatedDate, tblSanad.SanadDesc,
	    ISNULL(Art.ArticleTypeCode, 0) AS ArticleTypeCode, ISNULL(Art.ArticleTypeName, N'سایر') AS ArticleTypeName, dbo.tblSanad.TaxID,
		CASE WHEN EXISTS (SELECT 1 FROM dbo.tblGlobalValue GV WHERE GV.GFirstSanadID = dbo.tblSanad.GSanadID AND (GV.FinancialYear = @FinancialYear OR GV.AccYear = @FinancialYear)) THEN 0 ELSE dbo.tblSanad.OperKind END AS OperKind
    FROM dbo.tblSanadrad INNER JOIN dbo.tblSanad ON dbo.tblSanadrad.GSanadID = dbo.tblSanad.GSanadID INNER JOIN
        dbo.tblCoding ON dbo.tblCoding.GAccID = tblSanadrad.GAccID INNER JOIN
		dbo.tmp_Acc ON tblCoding.GAccID = tmp_Acc.GAccID INNER JOIN
        dbo.tblCoding AS Tc ON dbo.tblCoding.GParentId = Tc.GAccID LEFT OUTER JOIN
        #Sdtl AS Sdtl_1 ON dbo.tblSanadrad.GSubDetailID5 = Sdtl_1.GSubDetailID LEFT OUTER JOIN
        #Sdtl AS Sdtl_2 ON dbo.tblSanadrad.GSubDetailID6 = Sdtl_2.GSubDetailID LEFT OUTER JOIN
        #Sdtl AS Sdtl ON dbo.tblSanadrad.GSubDetailID = Sdtl.GSubDetailID LEFT OUTER JOIN
        dbo.CurrencyType ON dbo.tblSanadrad.GCurrencyTypeID = CurrencyType.GCurrencyTypeID LEFT OUTER JOIN
        dbo.TUA_User AS Cr ON dbo.tblSanad.CreatedBy = Cr.GuCode LEFT OUTER JOIN
        dbo.TUA_User AS Lu ON dbo.tblSanad.LastUpdatedBy = Lu.GuCode LEFT OUTER JOIN
        dbo.ArticleType AS Art ON dbo.tblSanadrad.ArticleTypeCode = Art.ArticleTypeCode
    WHERE (dbo.tblSanad.SanadDate BETWEEN @DocDate1 AND @DocDate2) AND FinancialYear = @FinancialYear AND tblSanad.Status <> 9
		AND tmp_Acc.GuCode = @GuCode
    ORDER BY dbo.tblSanad.SanadNo, PriceType DESC, dbo.tblCoding.AccCode
    SET @Rowno = 0
    SET @DocNote = N'نقل از قبل'
        SELECT @DocDebit = ISNULL(SUM(tblSanadrad.Debit), 0), @DocCredit = ISNULL(SUM(tblSanadrad.Credit), 0), @RowNo = COUNT(tblSanadrad.GSanadID), @CurrencyTypeName = N'',
               @DocDebit_Arzi  = ISNULL(SUM(CASE tblSanadrad.Debit WHEN 0 THEN 0 ELSE ISNULL(tblSanadrad.CurrencyPrice, 0) END), 0),
               @DocCredit_Arzi = ISNULL(SUM(CASE tblSanadrad.Credit WHEN 0 THEN 0 ELSE ISNULL(tblSanadrad.CurrencyPrice, 0) END), 0)
        FROM tblSanadrad INNER JOIN tblSanad On tblSanad.GSanadID = tblSanadrad.GSanadID
        WHERE tblSanad.SanadDate < @DocDate1 AND FinancialYear = @FinancialYear AND tblSanad.Status <> 9
        if (@FirstPrice = 1)
        BEGIN
            INSERT INTO #tmpPrintRooz (GSanadID, GSanadradId, DocType, TikStatus, DocNo, DocDate, RowNo, KolAccountCode, AccountCode, DocNote, PriceType, DocDebit, DocCredit, CurrencyTypeName, DocDebit_Arzi, DocCredit_Arzi, KolAccountName, AccountName, TafzilCode4, TafzilName4, TafzilCode5, TafzilName5, TafzilCode6, TafzilName6, CreatedByName, CreatedDate, LastUpdatedByName, LastUpdatedDate, SanadDesc, ArticleTypeCode, ArticleTypeName, TaxID, Operkind)
            	    VALUES (@GSanadID, NULL, N'', 0, N'', N'', @RowNo, 0, 0, @DocNote, 0, @DocDebit, @DocCredit, @CurrencyTypeName, @DocDebit_Arzi, @DocCredit_Arzi, N'', N'', N'', N'', N'', N'', N'', N'', N'', N'', N'', N'', N'', 0, N'', '', NULL)
        END
    OPEN DOC
    FETCH NEXT FROM Doc  INTO @DocType, @GSanadID, @GSanadradID, @TikStatus, @DocNo, @DocDate, @AccountCode , @DocNote , @PriceType , @DocDebit, @DocCredit, @AccountName, @TafzilCode4, @TafzilName4, @TafzilCode5, @TafzilName5, @TafzilCode6, @TafzilName6, @KolAccountCode, @KolAccountName, @CurrencyTypeName, @DocDebit_Arzi, @DocCredit_Arzi, @CreatedByName, @CreatedDate, @LastUpdatedByName, @LastUpdatedDate, @SanadDesc, @ArticleTypeCode, @ArticleTypeName, @TaxID, @OperKind
    WHILE @@FETCH_STATUS = 0
    BEGIN
        SET @Rowno = @RowNo + 1
        INSERT INTO #tmpPrintRooz (GSanadID, GSanadradID, DocType, TikStatus, DocNo, DocDate, RowNo, KolAccountCode, AccountCode , DocNote ,PriceType, DocDebit, DocCredit, CurrencyTypeName, DocDebit_Arzi, DocCredit_Arzi, KolAccountName, AccountName, TafzilCode4, TafzilName4, TafzilCode5, TafzilName5, TafzilCode6, TafzilName6, CreatedByName, CreatedDate, LastUpdatedByName, LastUpdatedDate, SanadDesc, ArticleTypeCode, ArticleTypeName, TaxID, OperKind)
        			    VALUES (@GSanadID, @GSanadradID, @DocType, @TikStatus, @DocNo, @DocDate , @RowNo, @KolAccountCode , @AccountCode, @DocNote, @PriceType ,@DocDebit ,@DocCredit, @CurrencyTypeName, @DocDebit_Arzi, @DocCredit_Arzi, @KolAccountName, @AccountName, @TafzilCode4, @TafzilName4, @TafzilCode5, @TafzilName5, @TafzilCode6, @TafzilName6, @CreatedByName, @CreatedDate, @LastUpdatedByName, @LastUpdatedDate, @SanadDesc, @ArticleTypeCode, @ArticleTypeName, @TaxID, @OperKind)
        FETCH NEXT FROM Doc  INTO @DocType, @GSanadID, @GSanadradID, @TikStatus, @DocNo, @DocDate, @AccountCode, @DocNote, @PriceType, @DocDebit, @DocCredit, @AccountName, @TafzilCode4, @TafzilName4, @TafzilCode5, @TafzilName5, @TafzilCode6, @TafzilName6, @KolAccountCode, @KolAccountName, @CurrencyTypeName, @DocDebit_Arzi, @DocCredit_Arzi, @CreatedByName, @CreatedDate, @LastUpdatedByName, @LastUpdatedDate, @SanadDesc, @ArticleTypeCode, @ArticleTypeName, @TaxID, @OperKind
    END
    CLOSE doc
    DEALLOCATE doc
	SELECT DISTINCT GSanadID, TaxId INTO #Rec
	FROM tblReceiptStock
	WHERE FinancialYear = @FinancialYear
	UPDATE #tmpPrintRooz SET TaxID = #Rec.TaxId
	FROM #tmpPrintRooz INNER JOIN #Rec ON #tmpPrintRooz.GSanadID = #Rec.GSanadID
    SELECT DENSE_RANK() OVER (PARTITION BY GSanadID ORDER BY RowNo) AS SanadRowNo, *
	FROM #tmpPrintRooz
	ORDER BY RowNo
    DROP TABLE #tmpPrintRooz
    DROP TABLE #Sdtl
    DROP TABLE #Rec
END";
            ExecuteCommand(sql);
            // Placeholder for Stp_PrintRooz_Kol so that the next ALTER has an existing procedure.
            // Like the other stubs, it has no parameters and only selects tmp_Acc.
            sql = @"CREATE PROCEDURE [dbo].[Stp_PrintRooz_Kol]
AS
SELECT * FROM tmp_Acc";
            // Sends the Stp_PrintRooz_Kol stub, right before the ALTER that gives the procedure
            // its parameters and its grouped result.
            ExecuteCommand(sql);
            // Per-document, per-parent-account summary built on the detailed report. Unlike
            // Stp_PrintRooz, it takes @FinancialYear as a parameter instead of deriving it from
            // @DocDate1, and its temp table has no TaxID or OperKind columns. Its opening currency
            // totals follow a different rule. Each side is 0 when that side's summed amount is 0,
            // and otherwise equals the sum of every earlier CurrencyPrice. So earlier debit 500,
            // credit 300 and currency prices 10 and 20 give 30 on both sides. Those currency
            // columns do not appear in the final result.
            sql = @"ALTER PROCEDURE [dbo].[Stp_PrintRooz_Kol]
(
    @FinancialYear int, -- سال
    @DocDate1 CHAR(10), -- تاريخ سند از
    @DocDate2 CHAR(10), -- تاريخ سند تا
    @FirstPrice bit,
    @GuCode uniqueidentifier
)
AS
BEGIN
    CREATE TABLE #tmpPrintRooz(
        GSanadradId uniqueidentifier,
        RowNo int,
		TikStatus int,
		ArticleTypeCode int,
        ArticleTypeName nvarchar(100),
        DocDate nvarchar(100),
        DocType nvarchar(10),
        DocNo nvarchar(100),
        SanadDesc nvarchar(1000),
        KolAccountCode nvarchar(100),
        AccountCode nvarchar(100),
        DocNote nvarchar(1500),
        PriceType tinyint,
        DocDebit float,
        DocCredit float,
        CurrencyTypeName nvarchar(100),
        DocDebit_Arzi float,
        DocCredit_Arzi float,
        KolAccountName nvarchar(1000),
        AccountName nvarchar(1000),
        TafzilCode4 nvarchar(500),
        TafzilName4 nvarchar(500),
        TafzilCode5 nvarchar(500),
        TafzilName5 nvarchar(500),
        TafzilCode6 nvarchar(500),
        TafzilName6 nvarchar(500),
        GSanadID uniqueidentifier,
		CreatedByName nvarchar(100),
		CreatedDate nvarchar(10),
		LastUpdatedByName nvarchar(100),
		LastUpdatedDate nvarchar(10)
    )
	SELECT * INTO #Sdtl FROM dbo.SubDetailGroup(@GuCode)
    Delete FROM tmpPrintRooz
    DECLARE @GSanadID uniqueidentifier, @GSanadradID uniqueidentifier
    Declare @DocType tinyint, @SumLevel Tinyint, @ArticleTypeCode int
    DECLARE @DocNo nvarchar(60) , @DocDate nvarchar(100), @AccountCode nvarChar(100), @KolAccountCode nvarChar(100)
    DECLARE @DocNote nvarchar(1500), @PriceType tinyint, @DocDebit float, @DocCredit float, @RowNo int, @TikStatus int
    DECLARE @DocDebit_Arzi float, @DocCredit_Arzi float
    DECLARE @KolAccountName nvarchar(1000), @CurrencyTypeName nvarchar(100), @AccountName nvarchar(1000), @TafzilCode4 nvarchar(500), @TafzilName4 nvarchar(500),
		@TafzilCode5 nvarchar(500), @TafzilName5 nvarchar(500), @TafzilCode6 nvarchar(500), @TafzilName6 nvarchar(500), @ArticleTypeName nvarchar(50),
		@CreatedByName nvarchar(100), @CreatedDate nvarchar(10), @LastUpdatedByName nvarchar(100), @LastUpdatedDate nvarchar(10), @SanadDesc nvarchar(1000)
    SET @DocType = 0
    DECLARE Doc SCROLL CURSOR FOR
    SELECT 0 AS DocType, dbo.tblSanad.GSanadID, GSanadradID, TikStatus, dbo.tblSanad.SanadNo, dbo.tblSanad.SanadDate, dbo.tblCoding.AccCode, dbo.tblSanadrad.[Description] AS DocNote,
        CASE Debit WHEN 0 THEN 1 ELSE 2 END AS PriceType, dbo.tblSanadrad.Debit, dbo.tblSanadrad.Credit, dbo.tblCoding.AccName AS AccountName,
        Sdtl.SubDetailCode AS TafzilCode4, Sdtl.SubDetailName AS TafzilName4, Sdtl_1.SubDetailCode AS TafzilCode5, Sdtl_1.SubDetailName AS TafzilName5,
	    Sdtl_2.SubDetailCode AS TafzilCode6, Sdtl_2.SubDetailName AS TafzilName6, Tc.AccCode AS KolAccCode, Tc.AccName AS KolAccountName, CurrencyTypeName,
        CASE dbo.tblSanadrad.Debit  WHEN 0 THEN 0 ELSE ISNULL(tblSanadrad.CurrencyPrice, 0) END AS Debit_Arzi,
        CASE dbo.tblSanadrad.Credit WHEN 0 THEN 0 ELSE ISNULL(tblSanadrad.CurrencyPrice, 0) END AS Credit_Arzi,
	    Cr.uName AS CreatedByName, tblSanad.CreatedDate, Lu.uName AS LastUpdatedByName, tblSanad.LastUpdatedDate, tblSanad.SanadDesc,
	    ISNULL(Art.ArticleTypeCode, 0) AS ArticleTypeCode, ISNULL(Art.ArticleTypeName, N'سایر') AS ArticleTypeName
    FROM dbo.tblSanadrad INNER JOIN dbo.tblSanad ON dbo.tblSanadrad.GSanadID = dbo.tblSanad.GSanadID INNER JOIN
        dbo.tblCoding ON dbo.tblCoding.GAccID = tblSanadrad.GAccID INNER JOIN
        dbo.tblCoding AS Tc ON dbo.tblCoding.GParentId = Tc.GAccID LEFT OUTER JOIN
        #Sdtl AS Sdtl_1 ON dbo.tblSanadrad.GSubDetailID5 = Sdtl_1.GSubDetailID LEFT OUTER JOIN
        #Sdtl AS Sdtl_2 ON dbo.tblSanadrad.GSubDetailID6 = Sdtl_2.GSubDetailID LEFT OUTER JOIN
        #Sdtl AS Sdtl ON dbo.tblSanadrad.GSubDetailID = Sdtl.GSubDetailID LEFT OUTER JOIN
        dbo.CurrencyType ON dbo.tblSanadrad.GCurrencyTypeID = CurrencyType.GCurrencyTypeID LEFT OUTER JOIN
        dbo.TUA_User AS Cr ON dbo.tblSanad.CreatedBy = Cr.GuCode LEFT OUTER JOIN
        dbo.TUA_User AS Lu ON dbo.tblSanad.LastUpdatedBy = Lu.GuCode LEFT OUTER JOIN
        dbo.ArticleType AS Art ON dbo.tblSanadrad.ArticleTypeCode = Art.ArticleTypeCode
    WHERE (dbo.tblSanad.SanadDate BETWEEN @DocDate1 AND @DocDate2) AND FinancialYear = @FinancialYear AND tblSanad.Status <> 9
    ORDER BY dbo.tblSanad.SanadNo, PriceType DESC, dbo.tblCoding.AccCode
    SET @Rowno = 0
    SET @DocNote = N'نقل از قبل'
        SELECT @DocDebit = ISNULL(SUM(tblSanadrad.Debit), 0), @DocCredit = ISNULL(SUM(tblSanadrad.Credit), 0), @RowNo = COUNT(tblSanadrad.GSanadID), @CurrencyTypeName = N'',
               @DocDebit_Arzi  = CASE SUM(ISNULL(tblSanadrad.Debit, 0))  WHEN 0 THEN 0 ELSE ISNULL(SUM(tblSanadrad.CurrencyPrice), 0) END,
               @DocCredit_Arzi = CASE SUM(ISNULL(tblSanadrad.Credit, 0)) WHEN 0 THEN 0 ELSE ISNULL(SUM(tblSanadrad.CurrencyPrice), 0) END
        FROM tblSanadrad INNER JOIN tblSanad On tblSanad.GSanadID = tblSanadrad.GSanadID
        WHERE tblSanad.SanadDate < @DocDate1 AND FinancialYear = @FinancialYear AND tblSanad.Status <> 9
        if (@FirstPrice = 1)
        BEGIN
            INSERT INTO #tmpPrintRooz (GSanadID, GSanadradId, DocType, TikStatus, DocNo, DocDate, RowNo, KolAccountCode, AccountCode, DocNote, PriceType, DocDebit, DocCredit, CurrencyTypeName, DocDebit_Arzi, DocCredit_Arzi, KolAccountName, AccountName, TafzilCode4, TafzilName4, TafzilCode5, TafzilName5, TafzilCode6, TafzilName6, CreatedByName, CreatedDate, LastUpdatedByName, LastUpdatedDate, SanadDesc, ArticleTypeCode, ArticleTypeName)
            	    VALUES (@GSanadID, NULL, N'', 0, N'', N'', @RowNo, 0, 0, @DocNote, 0, @DocDebit, @DocCredit, @CurrencyTypeName, @DocDebit_Arzi, @DocCredit_Arzi, N'', N'', N'', N'', N'', N'', N'', N'', N'', N'', N'', N'', N'', 0, N'')
        END
    OPEN DOC
    FETCH NEXT FROM Doc  INTO @DocType, @GSanadID, @GSanadradID, @TikStatus, @DocNo, @DocDate, @AccountCode , @DocNote , @PriceType , @DocDebit, @DocCredit, @AccountName, @TafzilCode4, @TafzilName4, @TafzilCode5, @TafzilName5, @TafzilCode6, @TafzilName6, @KolAccountCode, @KolAccountName, @CurrencyTypeName, @DocDebit_Arzi, @DocCredit_Arzi, @CreatedByName, @CreatedDate, @LastUpdatedByName, @LastUpdatedDate, @SanadDesc, @ArticleTypeCode, @ArticleTypeName
    WHILE @@FETCH_STATUS = 0
    BEGIN
        SET @Rowno = @RowNo + 1
        INSERT INTO #tmpPrintRooz (GSanadID, GSanadradID, DocType, TikStatus, DocNo, DocDate, RowNo, KolAccountCode, AccountCode , DocNote ,PriceType, DocDebit, DocCredit, CurrencyTypeName, DocDebit_Arzi, DocCredit_Arzi, KolAccountName, AccountName, TafzilCode4, TafzilName4, TafzilCode5, TafzilName5, TafzilCode6, TafzilName6, CreatedByName, CreatedDate, LastUpdatedByName, LastUpdatedDate, SanadDesc, ArticleTypeCode, ArticleTypeName)
        			    VALUES (@GSanadID, @GSanadradID, @DocType, @TikStatus, @DocNo, @DocDate , @RowNo, @KolAccountCode , @AccountCode, @DocNote, @PriceType ,@DocDebit ,@DocCredit, @CurrencyTypeName, @DocDebit_Arzi, @DocCredit_Arzi, @KolAccountName, @AccountName, @TafzilCode4, @TafzilName4, @TafzilCode5, @TafzilName5, @TafzilCode6, @TafzilName6, @CreatedByName, @CreatedDate, @LastUpdatedByName, @LastUpdatedDate, @SanadDesc, @ArticleTypeCode, @ArticleTypeName)
        FETCH NEXT FROM Doc  INTO @DocType, @GSanadID, @GSanadradID, @TikStatus, @DocNo, @DocDate, @AccountCode, @DocNote, @PriceType, @DocDebit, @DocCredit, @AccountName, @TafzilCode4, @TafzilName4, @TafzilCode5, @TafzilName5, @TafzilCode6, @TafzilName6, @KolAccountCode, @KolAccountName, @CurrencyTypeName, @DocDebit_Arzi, @DocCredit_Arzi, @CreatedByName, @CreatedDate, @LastUpdatedByName, @LastUpdatedDate, @SanadDesc, @ArticleTypeCode, @ArticleTypeName
    END
    CLOSE doc
    DEALLOCATE doc
    SELECT DocType, DocNo, DocDate, MIN(RowNo) AS RowNo, KolAccountCode, KolAccountName, '' AS AccountCode, '' AS AccountName, N'سند حسابداری' AS DocNote, SUM(DocDebit) AS DocDebit, SUM(DocCredit) AS DocCredit
	FROM #tmpPrintRooz
	GROUP BY DocType, DocNo, DocDate, KolAccountCode, KolAccountName
	ORDER BY MIN(RowNo)
    DROP TABLE #tmpPrintRooz
    DROP TABLE #Sdtl
END";
            // Sends Stp_PrintRooz_Kol. Its result groups the numbered lines by DocType, DocNo,
            // DocDate and parent account and sums DocDebit and DocCredit. Each group takes its
            // smallest RowNo as its position and is ordered by it, so a document with three lines
            // on account A and two on B returns two rows. AccountCode and AccountName come back
            // empty, and DocNote is a fixed text. The opening row, with empty DocType, DocNo and
            // DocDate and KolAccountCode '0', forms its own group.
            ExecuteCommand(sql);
            // Placeholder for usp_PrintRooz_Kol, with no parameters and a plain select of tmp_Acc,
            // replaced by the ALTER below.
            sql = @"CREATE PROCEDURE [dbo].[usp_PrintRooz_Kol]
AS
SELECT * FROM tmp_Acc";
            // Sends the usp_PrintRooz_Kol stub so that the final ALTER finds the procedure in
            // place.
            ExecuteCommand(sql);
            // Combines the grouped per-document, per-parent-account result of Stp_PrintRooz_Kol
            // with the tmp_Acc filter of usp_PrintRooz. Only lines on accounts listed under
            // @GuCode reach the groups, while the opening totals still count every earlier line on
            // any account. @FinancialYear is a parameter, the opening currency totals use the
            // whole-sum rule of Stp_PrintRooz_Kol, and no TaxID or OperKind is computed. Like
            // every detailed procedure here, it deletes all rows of the permanent table
            // tmpPrintRooz, which is separate from #tmpPrintRooz and is neither filled nor read
            // afterwards.
            sql = @"ALTER PROCEDURE [dbo].[usp_PrintRooz_Kol]
(
    @FinancialYear int, -- سال
    @DocDate1 CHAR(10), -- تاريخ سند از
    @DocDate2 CHAR(10), -- تاريخ سند تا
    @FirstPrice bit,
    @GuCode uniqueidentifier
)
AS
BEGIN
    CREATE TABLE #tmpPrintRooz(
        GSanadradId uniqueidentifier,
        RowNo int,
		TikStatus int,
		ArticleTypeCode int,
        ArticleTypeName nvarchar(100),
        DocDate nvarchar(100),
        DocType nvarchar(10),
        DocNo nvarchar(100),
        SanadDesc nvarchar(1000),
        KolAccountCode nvarchar(100),
        AccountCode nvarchar(100),
        DocNote nvarchar(1500),
        PriceType tinyint,
        DocDebit float,
        DocCredit float,
        CurrencyTypeName nvarchar(100),
        DocDebit_Arzi float,
        DocCredit_Arzi float,
        KolAccountName nvarchar(1000),
        AccountName nvarchar(1000),
        TafzilCode4 nvarchar(500),
        TafzilName4 nvarchar(500),
        TafzilCode5 nvarchar(500),
        TafzilName5 nvarchar(500),
        TafzilCode6 nvarchar(500),
        TafzilName6 nvarchar(500),
        GSanadID uniqueidentifier,
		CreatedByName nvarchar(100),
		CreatedDate nvarchar(10),
		LastUpdatedByName nvarchar(100),
		LastUpdatedDate nvarchar(10)
    )
	SELECT * INTO #Sdtl FROM dbo.SubDetailGroup(@GuCode)
    DELETE FROM tmpPrintRooz
    DECLARE @GSanadID uniqueidentifier, @GSanadradID uniqueidentifier
    Declare @DocType tinyint, @SumLevel Tinyint
    DECLARE @DocNo nvarchar(60) , @DocDate nvarchar(100), @AccountCode nvarChar(100), @KolAccountCode nvarChar(100)
    DECLARE @DocNote nvarchar(1500), @PriceType tinyint, @DocDebit float, @DocCredit float, @RowNo int, @TikStatus int, @ArticleTypeCode int
    DECLARE @DocDebit_Arzi float, @DocCredit_Arzi float
    DECLARE @KolAccountName nvarchar(1000), @CurrencyTypeName nvarchar(100), @AccountName nvarchar(1000), @TafzilCode4 nvarchar(500), @TafzilName4 nvarchar(500),
		@TafzilCode5 nvarchar(500), @TafzilName5 nvarchar(500), @TafzilCode6 nvarchar(500), @TafzilName6 nvarchar(500), @ArticleTypeName nvarchar(50),
		@CreatedByName nvarchar(100), @CreatedDate nvarchar(10), @LastUpdatedByName nvarchar(100), @LastUpdatedDate nvarchar(10), @SanadDesc nvarchar(1000)
    SET @DocType = 0
    DECLARE Doc SCROLL CURSOR FOR
    SELECT 0 AS DocType, dbo.tblSanad.GSanadID, GSanadradID, TikStatus, dbo.tblSanad.SanadNo, dbo.tblSanad.SanadDate, dbo.tblCoding.AccCode, dbo.tblSanadrad.[Description] AS DocNote,
        CASE Debit WHEN 0 THEN 1 ELSE 2 END AS PriceType, dbo.tblSanadrad.Debit, dbo.tblSanadrad.Credit, dbo.tblCoding.AccName AS AccountName,
        Sdtl.SubDetailCode AS TafzilCode4, Sdtl.SubDetailName AS TafzilName4, Sdtl_1.SubDetailCode AS TafzilCode5, Sdtl_1.SubDetailName AS TafzilName5,
	    Sdtl_2.SubDetailCode AS TafzilCode6, Sdtl_2.SubDetailName AS TafzilName6, Tc.AccCode AS KolAccCode, Tc.AccName AS KolAccountName, CurrencyTypeName,
        CASE dbo.tblSanadrad.Debit  WHEN 0 THEN 0 ELSE ISNULL(tblSanadrad.CurrencyPrice, 0) END AS Debit_Arzi,
        CASE dbo.tblSanadrad.Credit WHEN 0 THEN 0 ELSE ISNULL(tblSanadrad.CurrencyPrice, 0) END AS Credit_Arzi,
	    Cr.uName AS CreatedByName, tblSanad.CreatedDate, Lu.uName AS LastUpdatedByName, tblSanad.LastUpdatedDate, tblSanad.SanadDesc,
	    ISNULL(Art.ArticleTypeCode, 0) AS ArticleTypeCode, ISNULL(Art.ArticleTypeName, N'سایر') AS ArticleTypeName
    FROM dbo.tblSanadrad INNER JOIN dbo.tblSanad ON dbo.tblSanadrad.GSanadID = dbo.tblSanad.GSanadID INNER JOIN
        dbo.tblCoding ON dbo.tblCoding.GAccID = tblSanadrad.GAccID INNER JOIN
		dbo.tmp_Acc ON tblCoding.GAccID = tmp_Acc.GAccID INNER JOIN
        dbo.tblCoding AS Tc ON dbo.tblCoding.GParentId = Tc.GAccID LEFT OUTER JOIN
        #Sdtl AS Sdtl_1 ON dbo.tblSanadrad.GSubDetailID5 = Sdtl_1.GSubDetailID LEFT OUTER JOIN
        #Sdtl AS Sdtl_2 ON dbo.tblSanadrad.GSubDetailID6 = Sdtl_2.GSubDetailID LEFT OUTER JOIN
        #Sdtl AS Sdtl ON dbo.tblSanadrad.GSubDetailID = Sdtl.GSubDetailID LEFT OUTER JOIN
        dbo.CurrencyType ON dbo.tblSanadrad.GCurrencyTypeID = CurrencyType.GCurrencyTypeID LEFT OUTER JOIN
        dbo.TUA_User AS Cr ON dbo.tblSanad.CreatedBy = Cr.GuCode LEFT OUTER JOIN
        dbo.TUA_User AS Lu ON dbo.tblSanad.LastUpdatedBy = Lu.GuCode LEFT OUTER JOIN
        dbo.ArticleType AS Art ON dbo.tblSanadrad.ArticleTypeCode = Art.ArticleTypeCode
    WHERE (dbo.tblSanad.SanadDate BETWEEN @DocDate1 AND @DocDate2) AND FinancialYear = @FinancialYear AND tblSanad.Status <> 9
		AND tmp_Acc.GuCode = @GuCode
    ORDER BY dbo.tblSanad.SanadNo, PriceType DESC, dbo.tblCoding.AccCode
    SET @Rowno = 0
    SET @DocNote = N'نقل از قبل'
        SELECT @DocDebit = ISNULL(SUM(tblSanadrad.Debit), 0), @DocCredit = ISNULL(SUM(tblSanadrad.Credit), 0), @RowNo = COUNT(tblSanadrad.GSanadID), @CurrencyTypeName = N'',
               @DocDebit_Arzi  = CASE SUM(ISNULL(tblSanadrad.Debit, 0))  WHEN 0 THEN 0 ELSE ISNULL(SUM(tblSanadrad.CurrencyPrice), 0) END,
               @DocCredit_Arzi = CASE SUM(ISNULL(tblSanadrad.Credit, 0)) WHEN 0 THEN 0 ELSE ISNULL(SUM(tblSanadrad.CurrencyPrice), 0) END
        FROM tblSanadrad INNER JOIN tblSanad On tblSanad.GSanadID = tblSanadrad.GSanadID
        WHERE tblSanad.SanadDate < @DocDate1 AND FinancialYear = @FinancialYear AND tblSanad.Status <> 9
        if (@FirstPrice = 1)
        BEGIN
            INSERT INTO #tmpPrintRooz (GSanadID, GSanadradId, DocType, TikStatus, DocNo, DocDate, RowNo, KolAccountCode, AccountCode, DocNote, PriceType, DocDebit, DocCredit, CurrencyTypeName, DocDebit_Arzi, DocCredit_Arzi, KolAccountName, AccountName, TafzilCode4, TafzilName4, TafzilCode5, TafzilName5, TafzilCode6, TafzilName6, CreatedByName, CreatedDate, LastUpdatedByName, LastUpdatedDate, SanadDesc, ArticleTypeCode, ArticleTypeName)
            	    VALUES (@GSanadID, NULL, N'', 0, N'', N'', @RowNo, 0, 0, @DocNote, 0, @DocDebit, @DocCredit, @CurrencyTypeName, @DocDebit_Arzi, @DocCredit_Arzi, N'', N'', N'', N'', N'', N'', N'', N'', N'', N'', N'', N'', N'', 0, N'')
        END
    OPEN DOC
    FETCH NEXT FROM Doc  INTO @DocType, @GSanadID, @GSanadradID, @TikStatus, @DocNo, @DocDate, @AccountCode , @DocNote , @PriceType , @DocDebit, @DocCredit, @AccountName, @TafzilCode4, @TafzilName4, @TafzilCode5, @TafzilName5, @TafzilCode6, @TafzilName6, @KolAccountCode, @KolAccountName, @CurrencyTypeName, @DocDebit_Arzi, @DocCredit_Arzi, @CreatedByName, @CreatedDate, @LastUpdatedByName, @LastUpdatedDate, @SanadDesc, @ArticleTypeCode, @ArticleTypeName
    WHILE @@FETCH_STATUS = 0
    BEGIN
        SET @Rowno = @RowNo + 1
        INSERT INTO #tmpPrintRooz (GSanadID, GSanadradID, DocType, TikStatus, DocNo, DocDate, RowNo, KolAccountCode, AccountCode , DocNote ,PriceType, DocDebit, DocCredit, CurrencyTypeName, DocDebit_Arzi, DocCredit_Arzi, KolAccountName, AccountName, TafzilCode4, TafzilName4, TafzilCode5, TafzilName5, TafzilCode6, TafzilName6, CreatedByName, CreatedDate, LastUpdatedByName, LastUpdatedDate, SanadDesc, ArticleTypeCode, ArticleTypeName)
        			    VALUES (@GSanadID, @GSanadradID, @DocType, @TikStatus, @DocNo, @DocDate , @RowNo, @KolAccountCode , @AccountCode, @DocNote, @PriceType ,@DocDebit ,@DocCredit, @CurrencyTypeName, @DocDebit_Arzi, @DocCredit_Arzi, @KolAccountName, @AccountName, @TafzilCode4, @TafzilName4, @TafzilCode5, @TafzilName5, @TafzilCode6, @TafzilName6, @CreatedByName, @CreatedDate, @LastUpdatedByName, @LastUpdatedDate, @SanadDesc, @ArticleTypeCode, @ArticleTypeName)
        FETCH NEXT FROM Doc  INTO @DocType, @GSanadID, @GSanadradID, @TikStatus, @DocNo, @DocDate, @AccountCode, @DocNote, @PriceType, @DocDebit, @DocCredit, @AccountName, @TafzilCode4, @TafzilName4, @TafzilCode5, @TafzilName5, @TafzilCode6, @TafzilName6, @KolAccountCode, @KolAccountName, @CurrencyTypeName, @DocDebit_Arzi, @DocCredit_Arzi, @CreatedByName, @CreatedDate, @LastUpdatedByName, @LastUpdatedDate, @SanadDesc, @ArticleTypeCode, @ArticleTypeName
    END
    CLOSE doc
    DEALLOCATE doc
    SELECT DocType, DocNo, DocDate, MIN(RowNo) AS RowNo, KolAccountCode, KolAccountName, '' AS AccountCode, '' AS AccountName, N'سند حسابداری' AS DocNote, SUM(DocDebit) AS DocDebit, SUM(DocCredit) AS DocCredit
	FROM #tmpPrintRooz
	GROUP BY DocType, DocNo, DocDate, KolAccountCode, KolAccountName
	ORDER BY MIN(RowNo)
    DROP TABLE #tmpPrintRooz
    DROP TABLE #Sdtl
END";
            // Sends the last of the ten scripts. The result of usp_PrintRooz_Kol has the same
            // columns as Stp_PrintRooz_Kol's: DocType, DocNo, DocDate, RowNo, KolAccountCode,
            // KolAccountName, AccountCode, AccountName, DocNote, DocDebit and DocCredit, ordered
            // by RowNo.
            ExecuteCommand(sql);
        }
    }
}
