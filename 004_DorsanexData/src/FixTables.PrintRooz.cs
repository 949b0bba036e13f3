/*
 * Rewrites the journal-report stored procedures in SQL Server by handing fixed T-SQL scripts, one
 * per private method, to ExecuteCommand. PrintRooz is the entry point: it alters Stp_PrintRooz,
 * then calls the other methods in the order their scripts need. tmp_Acc, which links a user GuCode
 * to chosen GAccId values, is created before the procedures that join it. usp_PrintRooz,
 * Stp_PrintRooz_Kol and usp_PrintRooz_Kol are each created with a short body just before the ALTER
 * that replaces it. The detail reports copy voucher lines through a cursor into a numbered temp
 * table after an opening-balance row, and the grouped reports sum lines per date or per parent
 * account.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {

        #region PrintRooz
        private void PrintRooz()
        {
            // Stp_PrintRooz lists each line of the vouchers dated from @DocDate1 to @DocDate2, in
            // the year taken from the first four characters of @DocDate1, and leaves out Status 9.
            // Dates are compared as CHAR strings, so BETWEEN follows calendar order only when all
            // dates share one fixed-width, year-first layout. The parent account comes from an
            // INNER JOIN of tblCoding on GParentId, so a line whose account has no parent row is
            // dropped. PriceType is 2 for a nonzero Debit and 1 otherwise, so debit lines come
            // first within each SanadNo. CurrencyPrice shows only on the side whose amount is
            // nonzero.
            const string sqlCommand = @"ALTER PROCEDURE [dbo].[Stp_PrintRooz]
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
               @DocDebit_Arzi  = CASE SUM(ISNULL(tblSanadrad.Debit, 0))  WHEN 0 THEN 0 ELSE ISNULL(SUM(CASE ISNULL(tblSanadrad.Debit, 0) WHEN 0 THEN 0 ELSE tblSanadrad.CurrencyPrice END), 0) END,
               @DocCredit_Arzi = CASE SUM(ISNULL(tblSanadrad.Credit, 0)) WHEN 0 THEN 0 ELSE ISNULL(SUM(CASE ISNULL(tblSanadrad.Credit, 0) WHEN 0 THEN 0 ELSE tblSanadrad.CurrencyPrice END), 0) END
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

            // The opening row sums the year's lines dated before @DocDate1 and is inserted only
            // when @FirstPrice is 1, but RowNo starts after their count either way. With 40
            // earlier lines the opening row gets 40 and the first detail row 41; with none they
            // get 0 and 1. OperKind is forced to 0 for a voucher named as GFirstSanadID in
            // tblGlobalValue for the year. After the loop, TaxID is replaced from tblReceiptStock
            // for vouchers found there. SanadRowNo restarts at 1 within each GSanadID, counting
            // lines in RowNo order.
            ExecuteCommand(sqlCommand);

            // Alters usp_PrintRoozTajmi; its script reads neither tmp_Acc nor any procedure
            // created below.
            UsPrintRoozTajmi();
            // Creates dbo.tmp_Acc ahead of the scripts that join it and filter on its GuCode, and
            // ahead of the short bodies that read it when first created.
            TmpAcc();
            // Alters usp_PrintRoozTajmi_WithEdgham, the date-grouped totals that give all vouchers
            // of one day a single number.
            UspPrintRoozTajmiWithEdgham();
            // Creates usp_PrintRooz, which must happen before UspPrintRooz1 because an ALTER on a
            // missing procedure fails. A CREATE on a name that already exists also fails, and how
            // that surfaces depends on ExecuteCommand.
            UspPrintRooz();
            // Replaces the usp_PrintRooz body with the per-user detail report.
            UspPrintRooz1();
            // Creates Stp_PrintRooz_Kol so that the ALTER in StpPrintRoozKol has a target; the
            // method name and the procedure name differ here.
            UspPrintRoozKol();
            // Replaces the Stp_PrintRooz_Kol body with the ledger-level report over all accounts.
            StpPrintRoozKol();
            // Creates usp_PrintRooz_Kol for the ALTER that follows it.
            UspPrintRoozKol1();
            // Replaces usp_PrintRooz_Kol with the ledger-level report limited to the user's
            // tmp_Acc accounts, so it must stay after TmpAcc.
            UspPrintRoozKol2();

        }
        #endregion

        #region usp_PrintRoozTajmi
        private void UsPrintRoozTajmi()
        {
            // usp_PrintRoozTajmi sums lines dated up to @DocDate2 in four branches, skipping
            // Status 9. SanadType '1' covers vouchers named as GFirstSanadID in tblGlobalValue for
            // the year, '3' covers GCloseTempSanadID, '4' covers GCloseYearSanadID, and '2' covers
            // every other voucher. The special branches also group by OperKind, exposed as text in
            // SKind, while the ordinary branch uses the fixed SKind '111'. The cursor sorts on
            // SanadDate + sKind as text, so on one date OperKind 1 sorts before '111' but OperKind
            // 2 sorts after it.
            const string sqlCommand = @"ALTER PROCEDURE [dbo].[usp_PrintRoozTajmi]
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

            // DocNo is DENSE_RANK over SanadDate + SanadType. A date with type '1' and '2' rows
            // followed by a date with only '2' rows gives 1, 2 and 3. That rank can differ from
            // the row order, which sorts on SKind instead. RowNo starts at the count of raw lines
            // before @DocDate1 and then rises for every grouped row, so 40 earlier lines grouped
            // into 6 rows give the first in-range row 47. DENSE_RANK starts at 1, so DocNo '0'
            // only marks the opening row. That row is always inserted, and the final SELECT keeps
            // it next to the in-range dates.
            ExecuteCommand(sqlCommand);

        }
        #endregion

        #region tmp_Acc
        private void TmpAcc()
        {
            // A plain CREATE TABLE, so it errors when tmp_Acc already exists. Rows are keyed only
            // by the identity column, GuCode and GAccId are nullable, and nothing makes a pair
            // unique. A pair stored twice makes the per-user INNER JOIN return each matching line
            // twice. A row with a NULL GuCode never passes their GuCode = @GuCode test.
            const string sqlCommand = @"CREATE TABLE [dbo].[tmp_Acc](
	[tmp_AccId] [bigint] IDENTITY(1,1) NOT NULL,
	[GuCode] [uniqueidentifier] NULL,
	[GAccId] [uniqueidentifier] NULL,
 CONSTRAINT [PK_tmp_Acc] PRIMARY KEY CLUSTERED
(
	[tmp_AccId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            // PrintRooz reaches this on every run, including against a database that already has
            // tmp_Acc.
            ExecuteCommand(sqlCommand);

        }
        #endregion

        #region usp_PrintRoozTajmi_WithEdgham
        /// <summary>
        /// Builds the daily totals without separating special vouchers, so each date gets one
        /// document number for everything posted on it.
        /// </summary>
        private void UspPrintRoozTajmiWithEdgham()
        {
            // usp_PrintRoozTajmi_WithEdgham has a single branch that sums lines up to @DocDate2 by
            // date, parent account and debit/credit side, excluding Status 9. DocNo is DENSE_RANK
            // over SanadDate alone, so lines on three dates get 1, 2 and 3 however many vouchers
            // each date holds. Rows are ordered by date, then debit totals before credit totals,
            // then parent code, and RowNo follows that order.
            const string sqlCommand = @"ALTER  PROCEDURE [dbo].[usp_PrintRoozTajmi_WithEdgham]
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

            // As in usp_PrintRoozTajmi, numbering and RowNo run from the start of the year. The
            // opening row is always added with DocNo '0' and RowNo equal to the count of earlier
            // lines, and the final SELECT keeps in-range dates plus that row. This temp table has
            // no SanadType column, so the two daily procedures return different column sets.
            ExecuteCommand(sqlCommand);

        }
        #endregion

        #region usp_PrintRooz
        /// <summary>
        /// Creates usp_PrintRooz with a body that returns tmp_Acc, so that UspPrintRooz1 can ALTER
        /// it.
        /// </summary>
        private void UspPrintRooz()
        {
            // This version takes no parameters, so UspPrintRooz1 must run before any caller passes
            // report parameters to it.
            const string sqlCommand = @"CREATE PROCEDURE [dbo].[usp_PrintRooz]
AS
SELECT * FROM tmp_Acc";

            ExecuteCommand(sqlCommand);

        }
        #endregion

        #region usp_PrintRooz
        /// <summary>
        /// Per-user counterpart of Stp_PrintRooz, with the same parameters, columns and output
        /// order.
        /// </summary>
        private void UspPrintRooz1()
        {
            // The only changes from Stp_PrintRooz are the INNER JOIN to tmp_Acc on the line's own
            // GAccID and the test tmp_Acc.GuCode = @GuCode. A line is shown when its own account
            // is listed for that user, not when only its parent is. With no tmp_Acc rows for the
            // user, the cursor yields nothing, and the output is just the opening row when
            // @FirstPrice is 1, or empty otherwise. The opening-row sums are read without that
            // join, so they cover all accounts of the year.
            const string sqlCommand = @"ALTER PROCEDURE [dbo].[usp_PrintRooz]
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
               @DocDebit_Arzi  = CASE SUM(ISNULL(tblSanadrad.Debit, 0))  WHEN 0 THEN 0 ELSE ISNULL(SUM(CASE ISNULL(tblSanadrad.Debit, 0) WHEN 0 THEN 0 ELSE tblSanadrad.CurrencyPrice END), 0) END,
               @DocCredit_Arzi = CASE SUM(ISNULL(tblSanadrad.Credit, 0)) WHEN 0 THEN 0 ELSE ISNULL(SUM(CASE ISNULL(tblSanadrad.Credit, 0) WHEN 0 THEN 0 ELSE tblSanadrad.CurrencyPrice END), 0) END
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

            // The TaxID overwrite from tblReceiptStock and the per-voucher SanadRowNo apply here
            // as in Stp_PrintRooz, and all three temp tables are dropped at the end of each call.
            ExecuteCommand(sqlCommand);

        }
        #endregion

        #region Stp_PrintRooz_Kol
        /// <summary>
        /// Creates Stp_PrintRooz_Kol with a body that returns tmp_Acc, so that StpPrintRoozKol has
        /// a procedure to alter.
        /// </summary>
        private void UspPrintRoozKol()
        {
            const string sqlCommand = @"CREATE PROCEDURE [dbo].[Stp_PrintRooz_Kol]
AS
SELECT * FROM tmp_Acc";

            ExecuteCommand(sqlCommand);

        }
        #endregion

        #region Stp_PrintRooz_Kol
        /// <summary>
        /// Gives Stp_PrintRooz_Kol the ledger-level journal across all accounts.
        /// </summary>
        private void StpPrintRoozKol()
        {
            // Unlike Stp_PrintRooz, the year comes in as @FinancialYear instead of from @DocDate1.
            // There are no TaxID or OperKind columns and no tblReceiptStock step. The cursor, the
            // opening row and the RowNo numbering follow the same rules. Debit lines come first
            // within each SanadNo, and RowNo continues after the count of the year's lines dated
            // before @DocDate1.
            const string sqlCommand = @"ALTER PROCEDURE [dbo].[Stp_PrintRooz_Kol]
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

            // The closing SELECT groups by voucher and parent account, taking the first RowNo of
            // each group, so lines under one parent account in a voucher are summed. Two lines
            // with Debit 500 under one parent come out as DocDebit 1000 under its parent code and
            // name, with blank account columns and a fixed DocNote. The opening row, when present,
            // shows KolAccountCode '0', from the numeric 0 in its insert.
            ExecuteCommand(sqlCommand);

        }
        #endregion

        #region usp_PrintRooz_Kol
        /// <summary>
        /// Creates usp_PrintRooz_Kol for the ALTER in UspPrintRoozKol2.
        /// </summary>
        private void UspPrintRoozKol1()
        {
            const string sqlCommand = @"CREATE PROCEDURE [dbo].[usp_PrintRooz_Kol]
AS
SELECT * FROM tmp_Acc";

            ExecuteCommand(sqlCommand);

        }
        #endregion

        #region usp_PrintRooz_Kol
        /// <summary>
        /// Gives usp_PrintRooz_Kol the ledger-level journal limited to one user's accounts.
        /// </summary>
        private void UspPrintRoozKol2()

        {

            // Same as Stp_PrintRooz_Kol except for the INNER JOIN to tmp_Acc on the line's own
            // GAccID and the tmp_Acc.GuCode = @GuCode filter. A user with no rows there gets at
            // most the opening row, whose sums still include every account.
            const string sqlCommand = @"ALTER PROCEDURE [dbo].[usp_PrintRooz_Kol]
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

            // Runs last in PrintRooz, after TmpAcc and after the CREATE from UspPrintRoozKol1 that
            // this ALTER needs.
            ExecuteCommand(sqlCommand);

        }
        #endregion

    }
}
