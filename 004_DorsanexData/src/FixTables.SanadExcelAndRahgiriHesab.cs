/*
 * Creates and adjusts SQL Server schema objects by passing T-SQL text to ExecuteCommand, one
 * statement batch per call. SanadExcel builds the Excel voucher import path: a staging table for
 * voucher lines, a view that flattens vouchers for export, and the import procedure that moves
 * staged rows into tblSanad and tblSanadrad. RahgiriHesab creates a report procedure that pairs
 * each matching voucher line with the opposite side of the same voucher. The remaining methods add
 * small lookup tables with seed rows, or change column types and constraints on existing tables.
 * Within each method the commands run in order, and later ones depend on objects created by
 * earlier ones.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs five batches. The stub CREATE PROCEDURE comes before the ALTER PROCEDURE so that
        /// the ALTER has an existing procedure to replace.
        /// </summary>
        private void SanadExcel()
        {
            // Holds voucher-number and voucher-GUID pairs; no statement in this method reads or
            // writes it.
            string sqlQuery = @"CREATE TABLE [dbo].[tbl_ExportImportSanad](
	[SanadNo] [nvarchar](50) NULL,
	[GSanadId] [uniqueidentifier] NULL
) ON [PRIMARY]";
            ExecuteCommand(sqlQuery);

            // Staging table for imported voucher lines. Each row carries a voucher number, its
            // header fields and one line, identified by account and sub-detail codes rather than
            // GUIDs. id is an identity primary key.
            sqlQuery = @"CREATE TABLE [dbo].[tblSanadradExcelTemp](
	[FinancialYear] [int] NULL,
	[SanadDate] [nvarchar](50) NULL,
	[Debit] [numeric](18, 0) NULL,
	[Credit] [numeric](18, 0) NULL,
	[SanadDesc] [nvarchar](1000) NULL,
	[Description] [nvarchar](500) NULL,
	[CurrencyPrice] [decimal](18, 8) NULL,
	[CurrencyRate] [money] NULL,
	[AccCode] [nvarchar](50) NULL,
	[GSanadID] [uniqueidentifier] NULL,
	[SubDetailCode] [nvarchar](50) NULL,
	[SubDetailCode5] [nvarchar](50) NULL,
	[SubDetailCode6] [nvarchar](50) NULL,
	[GCurrencyTypeID] [uniqueidentifier] NULL,
	[SanadNo] [nvarchar](50) NULL,
	[id] [int] IDENTITY(1,1) NOT NULL,
 CONSTRAINT [PK_tblSanadradExcelTemp] PRIMARY KEY CLUSTERED
(
	[id] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sqlQuery);

            // Defaults of 0 mean staged rows that omit year, currency price or rate hold 0 rather
            // than NULL.
            sqlQuery = @"ALTER TABLE [dbo].[tblSanadradExcelTemp] ADD  CONSTRAINT [DF_tblSanadradExcelTemp_FinancialYear]  DEFAULT ((0)) FOR [FinancialYear]
ALTER TABLE [dbo].[tblSanadradExcelTemp] ADD  CONSTRAINT [DF_tblSanadradExcelTemp_CurrencyPrice]  DEFAULT ((0)) FOR [CurrencyPrice]
ALTER TABLE [dbo].[tblSanadradExcelTemp] ADD  CONSTRAINT [DF_tblSanadradExcelTemp_CurrencyRate]  DEFAULT ((0)) FOR [CurrencyRate]";
            ExecuteCommand(sqlQuery);

            // Placeholder body that exists only so the ALTER below can succeed.
            sqlQuery = @"CREATE PROCEDURE [usp_ImportSanadFromExcel]
AS
SELECT * FROM tblSanad";
            ExecuteCommand(sqlQuery);

            // Flattens every voucher line with its header, account, parent account, three
            // sub-detail levels, users and currency into one row. The inner join on tblCoding_1
            // through GParentID drops lines whose account has no parent row. The right outer join
            // on CurrencyType keeps lines with no currency. PriceKind is 1 for a positive debit
            // and 2 otherwise, and StatusName maps status codes 9, 0, 1 and 2 to display labels.
            // KolAccID is the constant 0, and GKolAccID carries the parent's real GUID.
            sqlQuery = @"CREATE VIEW [dbo].[View_SanadForExcel]
AS
SELECT dbo.tblSanad.SanadID, dbo.tblSanad.GSanadID, dbo.tblSanad.SanadNo, dbo.tblSanad.SanadDate, dbo.tblSanad.SanadDesc, dbo.tblSanad.FinancialYear, 0 AS KolAccID, tblCoding_1.GAccID AS GKolAccID,
    tblCoding_1.AccCode AS KolAccCode, tblCoding_1.AccName AS KolAccName, dbo.tblCoding.AccID, dbo.tblSanadrad.GAccID, dbo.tblCoding.AccCode, dbo.tblCoding.AccName, dbo.tblSanadrad.GSubDetailID,
    dbo.tblSubDetailGroup.SubDetailCode, dbo.tblSubDetailGroup.SubDetailName, dbo.tblSanadrad.GSubDetailID5, tblSubDetailGroup_1.SubDetailCode AS SubDetailCode5, tblSubDetailGroup_1.SubDetailName AS SubDetailName5,
    dbo.tblSanadrad.GSubDetailID6, dbo.tblSanad.OperKind, tblSubDetailGroup_2.SubDetailCode AS SubDetailCode6, tblSubDetailGroup_2.SubDetailName AS SubDetailName6, dbo.tblSanadrad.Debit, dbo.tblSanadrad.Credit,
    dbo.tblSanadrad.Description, CASE WHEN dbo.tblSanadrad.Debit > 0 THEN 1 ELSE 2 END AS PriceKind, dbo.tblSanadrad.SanadradID, dbo.tblSanadrad.GSanadradID, dbo.TUA_User.uName AS CreatorName,
    TUA_User_1.uName AS UpdaterName, TUA_User_2.uName AS ConfirmName, dbo.tblSanad.SanadMosalsal, dbo.OperKind.Title AS OperKindName,
    CASE tblSanad.[Status] WHEN 9 THEN N'یادداشت' WHEN 0 THEN N'موقت' WHEN 1 THEN N'دائم' WHEN 2 THEN N'تصویب شده' END AS StatusName, dbo.tblSanad.Status, dbo.tblSanadrad.GCompanyID, dbo.tblSanad.GOperID,
    dbo.CurrencyType.CurrencyTypeName, dbo.tblSanadrad.GCurrencyTypeID, dbo.tblSanadrad.CurrencyRate, dbo.tblSanadrad.CurrencyPrice, dbo.tblSanadrad.VATKind, dbo.tblSanadrad.MashmolKind,
    dbo.tblSanadrad.GSubDetailIDVAT
FROM dbo.CurrencyType RIGHT OUTER JOIN
    dbo.tblSanad INNER JOIN
    dbo.tblSanadrad ON dbo.tblSanad.GSanadID = dbo.tblSanadrad.GSanadID INNER JOIN
    dbo.tblCoding ON dbo.tblSanadrad.GAccID = dbo.tblCoding.GAccID INNER JOIN
    dbo.tblCoding AS tblCoding_1 ON dbo.tblCoding.GParentID = tblCoding_1.GAccID ON dbo.CurrencyType.GCurrencyTypeID = dbo.tblSanadrad.GCurrencyTypeID LEFT OUTER JOIN
    dbo.TUA_User ON dbo.tblSanad.CreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
    dbo.tblSubDetailGroup ON dbo.tblSanadrad.GSubDetailID = dbo.tblSubDetailGroup.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS tblSubDetailGroup_2 ON tblSubDetailGroup_2.GSubDetailID = dbo.tblSanadrad.GSubDetailID6 LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS tblSubDetailGroup_1 ON tblSubDetailGroup_1.GSubDetailID = dbo.tblSanadrad.GSubDetailID5 LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_2 ON TUA_User_2.GuCode = dbo.tblSanad.OkBy LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_1 ON dbo.tblSanad.LastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN
    dbo.OperKind ON dbo.OperKind.Code = dbo.tblSanad.OperKind";
            ExecuteCommand(sqlQuery);

            // Staged rows whose GSanadID equals @EmpGuid become new headers. Staged rows carrying
            // an existing GSanadID update that header instead. Both kinds are tagged with
            // SanadTime '99:99', and the cursor uses that tag to find the headers it must refill.
            // For each tagged header, its old lines are deleted and replaced by the staged lines
            // with the same SanadNo. The codes are resolved through left joins, so an unmatched
            // AccCode or SubDetailCode gives a NULL GUID rather than dropping the line. The final
            // UPDATE clears the tag to '00:00'; if it did not, the next run would refill these
            // headers again.
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_ImportSanadFromExcel]
(
	@CreatedBy UniqueIdentifier
)
AS
BEGIN
	DECLARE @EmpGuid Uniqueidentifier = '00000000-0000-0000-0000-000000000000'
	DECLARE @SanadNo NVARCHAR(10), @GSanadID UniqueIdentifier
	INSERT INTO [dbo].[tblSanad]
			   ([SanadNo],[SanadDate] ,[SanadDesc] ,[OperKind] ,[Status],[CreatedDate] ,[FinancialYear],[GOperID],[CreatedBy],[SanadTime])
	Select Distinct [SanadNo], [SanadDate] ,[SanadDesc] , 110 ,0, SanadDate,[FinancialYear],@EmpGuid, @CreatedBy, '99:99'
	From tblSanadradExcelTemp
	Where GSanadID = @EmpGuid
	Update tblSanad Set [SanadDate] = tmpSanad.SanadDate ,[SanadDesc] = tmpSanad.SanadDesc , OperKind = 110 , Status = 0 ,SanadTime = '99:99'
	From tblSanad Inner join tblSanadradExcelTemp tmpSanad ON tmpSanad.GSanadID = tblSanad.GSanadID
	DECLARE db_cursor CURSOR FOR
	SELECT DISTINCT [SanadNo], GSanadID FROM tblSanad WHERE SanadTime = N'99:99'
	OPEN db_cursor
	FETCH NEXT FROM db_cursor INTO @SanadNo , @GSanadID
	WHILE @@FETCH_STATUS = 0
	BEGIN
		DELETE FROM [tblSanadrad] WHERE GSanadID = @GSanadID
		INSERT INTO [dbo].[tblSanadrad]
			([Debit] ,[Credit] ,[AccKind] ,[Description] ,[CurrencyPrice] ,[CurrencyRate] ,[GSanadradID]
			,[GAccID] ,[GSanadID] ,[GSubDetailID], [GSubDetailID5], [GSubDetailID6] ,[GCurrencyTypeID] ,[CreatedBy] ,[CreatedDate])
		Select [Debit] ,tblSanadradExcelTemp.[Credit] ,0 ,tblSanadradExcelTemp.[Description] ,[CurrencyPrice] ,[CurrencyRate] ,newid()
			,[GAccID] ,@GSanadID ,Sdtl.[GSubDetailID], Sdtl5.[GSubDetailID], Sdtl6.[GSubDetailID]
			,[GCurrencyTypeID] ,@CreatedBy , GETDATE()
		From tblSanadradExcelTemp
			LEFT OUTER JOIN tblCoding
							ON tblSanadradExcelTemp.AccCode = tblCoding.AccCode LEFT OUTER JOIN tblSubDetailGroup AS Sdtl
							ON tblSanadradExcelTemp.SubDetailCode =  Sdtl.SubDetailCode LEFT OUTER JOIN tblSubDetailGroup AS Sdtl5
							ON tblSanadradExcelTemp.SubDetailCode5 = Sdtl5.SubDetailCode LEFT OUTER JOIN tblSubDetailGroup AS Sdtl6
							ON tblSanadradExcelTemp.SubDetailCode6 = Sdtl6.SubDetailCode
		WHERE SanadNo = @SanadNo
		FETCH NEXT FROM db_cursor INTO @SanadNo , @GSanadID
	END
	CLOSE db_cursor
	DEALLOCATE db_cursor
	UPDATE tblSanad SET SanadTime = N'00:00' WHERE SanadTime = N'99:99'
END";
            // Replaces the stub created above with the full import procedure.
            ExecuteCommand(sqlQuery);
        }

        /// <summary>
        /// Defines a procedure that traces where an account's amounts went within each voucher.
        /// </summary>
        private void RahgiriHesab()
        {
            // #TmpSnd gathers the lines posted to @GAccId or to any account whose parent is
            // @GAccId, for one financial year and status below 9. A NULL sub-detail parameter
            // turns off that filter. Vouchers named as first or closing vouchers in tblGlobalValue
            // are excluded. The first SELECT takes each matched debit line and lists the voucher's
            // other credit lines, with the shown credit capped at the matched debit. For example,
            // a matched debit of 500 against credit lines of 800 and 300 shows 500 and 300, each
            // with FirstDebitPrice 500. The second SELECT mirrors this for matched credits. Each
            // opposite line appears once per matched line of the voucher. RowNo is 1 only when the
            // voucher has more than one debit line and more than one credit line.
            string sqlQuery = @"CREATE PROCEDURE [dbo].[usp_SelectRahgiriHesab_Old]
(
	@GAccId uniqueidentifier,
	@GSubDetailId uniqueidentifier,
	@GSubDetailId5 uniqueidentifier,
	@GSubDetailId6 uniqueidentifier,
	@FromDate nvarchar(10),
	@ToDate nvarchar(10),
	@FromSanadNo nvarchar(10),
	@ToSanadNo nvarchar(10),
	@FinancialYear int
)
AS
BEGIN
	SELECT tblSanad.GSanadID, GSanadradID, Debit, tblSanadrad.Credit INTO #TmpSnd
	FROM tblSanadrad INNER JOIN tblSanad ON tblSanadrad.GSanadID = tblSanad.GSanadID INNER JOIN
		 tblCoding ON tblSanadrad.GAccID = tblCoding.GAccID
	WHERE (tblCoding.GAccID = @GAccId OR tblCoding.GParentID = @GAccId)
		AND FinancialYear = @FinancialYear
		AND tblSanad.[Status] < 9
		AND (@GSubDetailId IS NULL OR GSubDetailID = @GSubDetailID)
		AND (@GSubDetailId5 IS NULL OR GSubDetailID5 = @GSubDetailID5)
		AND (@GSubDetailId6 IS NULL OR GSubDetailID6 = @GSubDetailID6)
		AND (@FromDate = '' OR SanadDate BETWEEN @FromDate AND @ToDate)
		AND (@FromSanadNo = '' OR SanadNo BETWEEN @FromSanadNo AND @ToSanadNo)
		AND tblSanad.GSanadID NOT IN (
			SELECT GFirstSanadID	 FROM tblGlobalValue WHERE GFirstSanadID IS NOT NULL
			UNION ALL
			SELECT GCloseTempSanadID FROM tblGlobalValue WHERE GCloseTempSanadID IS NOT NULL
			UNION ALL
			SELECT GCloseYearSanadID FROM tblGlobalValue WHERE GCloseYearSanadID IS NOT NULL)
	SELECT Snd.GSanadID, Snd.SanadNo, Snd.SanadDate, Srd.Description, Snd.OperKind, Snd.Status, dbo.tblCoding.AccCode, dbo.tblCoding.AccName, Sdtl4.SubDetailCode,
		Sdtl4.SubDetailName, Sdtl5.SubDetailCode AS SubDetailCode5, Sdtl5.SubDetailName AS SubDetailName5, Sdtl6.SubDetailCode AS SubDetailCode6,
		Sdtl6.SubDetailName AS SubDetailName6, 0 AS Debit, CASE WHEN Srd.Credit > TmpSnd.Debit THEN TmpSnd.Debit ELSE Srd.Credit END AS Credit,
		TmpSnd.Debit AS FirstDebitPrice, 0 AS FirstCreditPrice, CASE WHEN DebitCnt > 1 AND CreditCnt > 1 THEN 1 ELSE 0 END AS RowNo
	FROM  dbo.tblSanadrad AS Srd INNER JOIN
        dbo.tblSanad AS Snd ON Srd.GSanadID = Snd.GSanadID INNER JOIN
        (SELECT GSanadID, Debit FROM #TmpSnd WHERE Debit > 0) AS TmpSnd ON Srd.GSanadID = TmpSnd.GSanadID INNER JOIN
        dbo.tblCoding ON Srd.GAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN
        dbo.tblSubDetailGroup AS Sdtl4 ON Srd.GSubDetailID = Sdtl4.GSubDetailID LEFT OUTER JOIN
        dbo.tblSubDetailGroup AS Sdtl5 ON Srd.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
        dbo.tblSubDetailGroup AS Sdtl6 ON Srd.GSubDetailID6 = Sdtl6.GSubDetailID OUTER APPLY
		(SELECT COUNT(Debit) AS DebitCnt FROM tblSanadrad WHERE Debit > 0 AND GSanadID = Snd.GSanadID) AS DbtCnt OUTER APPLY
		(SELECT COUNT(Credit) AS CreditCnt FROM tblSanadrad WHERE Credit > 0 AND GSanadID = Snd.GSanadID) AS CrCnt
	WHERE Srd.GSanadradID NOT IN (SELECT GSanadradID FROM #TmpSnd WHERE Debit > 0)
		AND Srd.Credit > 0
    UNION ALL
    SELECT Snd.GSanadID, Snd.SanadNo, Snd.SanadDate, Srd.Description, Snd.OperKind, Snd.Status, dbo.tblCoding.AccCode, dbo.tblCoding.AccName, Sdtl4.SubDetailCode,
		Sdtl4.SubDetailName, Sdtl5.SubDetailCode AS SubDetailCode5, Sdtl5.SubDetailName AS SubDetailName5, Sdtl6.SubDetailCode AS SubDetailCode6,
		Sdtl6.SubDetailName AS SubDetailName6, CASE WHEN Srd.Debit > TmpSnd.Credit THEN TmpSnd.Credit ELSE Srd.Debit END AS Debit, 0 AS Credit,
		0 AS FirstDebitPrice, TmpSnd.Credit AS FirstCreditPrice, CASE WHEN DebitCnt > 1 AND CreditCnt > 1 THEN 1 ELSE 0 END AS RowNo
	FROM  dbo.tblSanadrad AS Srd INNER JOIN
        dbo.tblSanad AS Snd ON Srd.GSanadID = Snd.GSanadID INNER JOIN
        (SELECT GSanadID, Credit FROM #TmpSnd WHERE Credit > 0) AS TmpSnd ON Srd.GSanadID = TmpSnd.GSanadID INNER JOIN
        dbo.tblCoding ON Srd.GAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN
        dbo.tblSubDetailGroup AS Sdtl4 ON Srd.GSubDetailID = Sdtl4.GSubDetailID LEFT OUTER JOIN
        dbo.tblSubDetailGroup AS Sdtl5 ON Srd.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
        dbo.tblSubDetailGroup AS Sdtl6 ON Srd.GSubDetailID6 = Sdtl6.GSubDetailID OUTER APPLY
		(SELECT COUNT(Debit) AS DebitCnt FROM tblSanadrad WHERE Debit > 0 AND GSanadID = Snd.GSanadID) AS DbtCnt OUTER APPLY
		(SELECT COUNT(Credit) AS CreditCnt FROM tblSanadrad WHERE Credit > 0 AND GSanadID = Snd.GSanadID) AS CrCnt
	WHERE Srd.GSanadradID NOT IN (SELECT GSanadradID FROM #TmpSnd WHERE Credit > 0)
		AND Srd.Debit > 0
	DROP TABLE #TmpSnd
END";
            // The temp table is dropped at the end of the procedure body, so each call builds its
            // own copy.
            ExecuteCommand(sqlQuery);
        }

        /// <summary>
        /// Creates a table that keys sub-detail GUIDs by an identity integer; nothing else here
        /// reads it.
        /// </summary>
        private void Mahiat()
        {
            string sqlQuery = @"CREATE TABLE [dbo].[Mahiat](
	[MahiatId] [int] IDENTITY(1,1) NOT NULL,
	[GSubdetailId] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_Mahiat] PRIMARY KEY CLUSTERED
(
	[MahiatId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sqlQuery);
        }

        /// <summary>
        /// Creates the tick-status lookup, gives tblSanadrad.TikStatus a default of 0, then seeds
        /// codes 0 to 3. New voucher lines therefore start at code 0, the first seeded row. The
        /// ALTER needs a TikStatus column to already exist on tblSanadrad.
        /// </summary>
        private void TickStatus()
        {
            string sqlQuery = @"CREATE TABLE [dbo].[TickStatus](
	[TikStatusCode] [int] NOT NULL,
	[TikStatusTitle] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_TickStatus] PRIMARY KEY CLUSTERED
(
	[TikStatusCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sqlQuery);
            sqlQuery = @"ALTER TABLE dbo.tblSanadrad ADD CONSTRAINT DF_tblSanadrad_TikStatus DEFAULT 0 FOR TikStatus";
            ExecuteCommand(sqlQuery);
            // The four rows go in as one batch, and the primary key on TikStatusCode rejects a
            // second run of these inserts.
            sqlQuery = @"INSERT INTO [TickStatus] ([TikStatusCode], [TikStatusTitle]) VALUES (0, N'بررسی نشده')
INSERT INTO [TickStatus] ([TikStatusCode], [TikStatusTitle]) VALUES (1, N'بدون مشکل')
INSERT INTO [TickStatus] ([TikStatusCode], [TikStatusTitle]) VALUES (2, N'دارای اختلاف')
INSERT INTO [TickStatus] ([TikStatusCode], [TikStatusTitle]) VALUES (3, N'بعدا بررسی شود')";
            ExecuteCommand(sqlQuery);
        }

        /// <summary>
        /// Sets CurrencyPrice to decimal(26, 8), which allows 18 integer digits and 8 fractional
        /// ones. It also sets pDescription to 500 characters.
        /// </summary>
        private void DaryaftDetail()
        {
            string sqlQuery = @"ALTER TABLE dbo.DaryaftDetail ALTER COLUMN CurrencyPrice decimal(26, 8)";
            ExecuteCommand(sqlQuery);
            sqlQuery = @"ALTER TABLE dbo.DaryaftDetail ALTER COLUMN [pDescription] nvarchar(500)";
            ExecuteCommand(sqlQuery);
        }

        private void KasrDetail()
        {
            string sqlQuery = @"ALTER TABLE dbo.KasrDetail ALTER COLUMN CurrencyPrice decimal(26, 8)";
            ExecuteCommand(sqlQuery);
            // Generates the row GUID on the server with NEWID and returns it as a one-row result.
            // SET NOCOUNT ON stops the insert from adding a row-count message before that result.
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_KasrDetailInsert]
(
	@GPardakhtDaryaftID uniqueidentifier,
	@OperKindID int,
	@GAccID uniqueidentifier,
	@GTafzilID uniqueidentifier,
	@GTafzilID5 uniqueidentifier,
	@GTafzilID6 uniqueidentifier,
	@Price decimal(18, 0),
	@GCurrencyTypeID uniqueidentifier,
	@CurrencyPrice decimal(26, 8),
	@CurrencyRate money,
	@Description nvarchar(100),
	@GCompanyID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GKasrDetailID uniqueidentifier
SET @GKasrDetailID = NEWID()
INSERT INTO [KasrDetail] (
	[GKasrDetailID],
	[GPardakhtDaryaftID],
	[OperKindID],
	[GAccID],
	[GTafzilID],
	[GTafzilID5],
	[GTafzilID6],
	[Price],
	[GCurrencyTypeID],
	[CurrencyPrice],
	[CurrencyRate],
	[Description],
	GCompanyID
) VALUES (
	@GKasrDetailID,
	@GPardakhtDaryaftID,
	@OperKindID,
	@GAccID,
	@GTafzilID,
	@GTafzilID5,
	@GTafzilID6,
	@Price,
	@GCurrencyTypeID,
	@CurrencyPrice,
	@CurrencyRate,
	@Description,
	@GCompanyID
)
SELECT @GKasrDetailID AS GKasrDetailID";
            ExecuteCommand(sqlQuery);
        }

        /// <summary>
        /// Adds a primary key on TempKind.Code before inserting code 3, so the insert fails if code
        /// 3 already exists. Adding the key also fails if existing rows already repeat a Code.
        /// </summary>
        private void TempKind()
        {
            string sqlQuery = @"ALTER TABLE dbo.TempKind ADD CONSTRAINT
	PK_TempKind PRIMARY KEY CLUSTERED
	(
	Code
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sqlQuery);
            sqlQuery = @"INSERT INTO [dbo].[TempKind] ([Code], [Title]) VALUES (3, N'انتظامی')";
            ExecuteCommand(sqlQuery);
        }

        /// <summary>
        /// Creates the tafzil-type lookup keyed by SysID; in every seeded row SysID equals
        /// TafzilTypeCode.
        /// </summary>
        private void BabatCodingTafzil()
        {
            string sqlQuery = @"CREATE TABLE [dbo].[BabatCodingTafzil](
	[SysID] [int] NOT NULL,
	[TafzilTypeCode] [int] NULL,
	[TafzilTypeName] [nvarchar](50) NULL,
 CONSTRAINT [PK_BabatCodingTafzil] PRIMARY KEY CLUSTERED
(
	[SysID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sqlQuery);
            // Row 0 goes in by its own command, ahead of the batch that adds codes 1 to 8.
            sqlQuery = @"INSERT INTO BabatCodingTafzil (SysID, TafzilTypeCode, TafzilTypeName) VALUES (0, 0, N'')";
            ExecuteCommand(sqlQuery);
            // Eight rows in one batch; a duplicate SysID in any of them violates the primary key.
            sqlQuery = @"INSERT INTO BabatCodingTafzil (SysID, TafzilTypeCode, TafzilTypeName) VALUES (1, 1, N'تفضیلی خاص')
INSERT INTO BabatCodingTafzil (SysID, TafzilTypeCode, TafzilTypeName) VALUES (2, 2, N'طرف حساب')
INSERT INTO BabatCodingTafzil (SysID, TafzilTypeCode, TafzilTypeName) VALUES (3, 3, N'شعبه')
INSERT INTO BabatCodingTafzil (SysID, TafzilTypeCode, TafzilTypeName) VALUES (4, 4, N'دریافت از فرم')
INSERT INTO BabatCodingTafzil (SysID, TafzilTypeCode, TafzilTypeName) VALUES (5, 5, N'مرکز هزینه')
INSERT INTO BabatCodingTafzil (SysID, TafzilTypeCode, TafzilTypeName) VALUES (6, 6, N'پروژه')
INSERT INTO BabatCodingTafzil (SysID, TafzilTypeCode, TafzilTypeName) VALUES (7, 7, N'انبار')
INSERT INTO BabatCodingTafzil (SysID, TafzilTypeCode, TafzilTypeName) VALUES (8, 8, N'نوع دارایی')";
            ExecuteCommand(sqlQuery);
        }
    }
}
