/*
 * Upgrades an accounting database by sending a series of T-SQL batches, one per ExecuteCommand
 * call, from private methods of the partial FixTables class. Each method covers one area: staging,
 * import and export of vouchers through spreadsheets, tracing an account's counter-entries, a
 * review-status lookup, wider currency columns for receipt and deduction details, and seeded
 * lookup tables. Inside a method, statements that depend on each other run in order, such as a
 * table before its defaults or a procedure stub before its ALTER. Most methods create objects, so
 * running one a second time fails on names that already exist.
 */
using System.Data.SqlTypes;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Builds the spreadsheet round trip. tblSanadradExcelTemp stages imported lines,
        /// usp_ImportSanadFromExcel turns them into tblSanad and tblSanadrad rows, and
        /// View_SanadForExcel flattens existing vouchers for export. Each object gets its own batch
        /// because SQL Server requires CREATE VIEW and CREATE PROCEDURE to be the only statement in
        /// a batch.
        /// </summary>
        private void SanadExcel()
        {
            // Pairs a voucher number with a voucher GUID; nothing in this file reads or writes it.
            string sqlCommand = @"CREATE TABLE [dbo].[tbl_ExportImportSanad](
	[SanadNo] [nvarchar](50) NULL,
	[GSanadId] [uniqueidentifier] NULL
) ON [PRIMARY]";
            ExecuteCommand(sqlCommand);

            // Accounts and sub-details arrive here as codes and are resolved by the import
            // procedure. GSanadID decides whether a staged line creates a new voucher or rewrites
            // an existing one, and SanadNo groups lines into vouchers.
            sqlCommand = @"CREATE TABLE [dbo].[tblSanadradExcelTemp](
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
            ExecuteCommand(sqlCommand);

            // Zero defaults let a spreadsheet omit the year and currency columns without leaving
            // NULLs; these ALTERs need the table created just above.
            sqlCommand = @"ALTER TABLE [dbo].[tblSanadradExcelTemp] ADD  CONSTRAINT [DF_tblSanadradExcelTemp_FinancialYear]  DEFAULT ((0)) FOR [FinancialYear]
ALTER TABLE [dbo].[tblSanadradExcelTemp] ADD  CONSTRAINT [DF_tblSanadradExcelTemp_CurrencyPrice]  DEFAULT ((0)) FOR [CurrencyPrice]
ALTER TABLE [dbo].[tblSanadradExcelTemp] ADD  CONSTRAINT [DF_tblSanadradExcelTemp_CurrencyRate]  DEFAULT ((0)) FOR [CurrencyRate]";
            ExecuteCommand(sqlCommand);

            // Placeholder body, so the ALTER PROCEDURE below has an object to change; ALTER fails
            // on a procedure that does not exist.
            sqlCommand = @"CREATE PROCEDURE [usp_ImportSanadFromExcel]
AS
SELECT * FROM tblSanad";
            ExecuteCommand(sqlCommand);

            // One row per voucher line. The parent (Kol) account comes from a second tblCoding
            // join on GParentID, and because that join is inner, lines whose account has no parent
            // are left out. PriceKind is 1 when Debit is above zero and 2 otherwise, so a line
            // with both amounts at 0 gets 2. StatusName covers codes 9, 0, 1 and 2 and is NULL for
            // any other status. The RIGHT join from CurrencyType keeps lines without a currency,
            // and missing users or sub-details give NULL names.
            sqlCommand = @"CREATE VIEW [dbo].[View_SanadForExcel]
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
            ExecuteCommand(sqlCommand);

            // Staged rows whose GSanadID equals @EmpGuid become new tblSanad headers, one per
            // distinct number, date, description and year, with OperKind 110 and Status 0. Headers
            // named by a staged GSanadID get their date and description overwritten. Both steps
            // set SanadTime to the marker '99:99', which the cursor uses to find every voucher
            // touched in this run. The final UPDATE resets the marker to '00:00', so a later
            // import does not pick these vouchers up again.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_ImportSanadFromExcel]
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
            // For each touched voucher, the cursor deletes all of its lines and inserts the staged
            // lines that carry the same SanadNo. Lines are therefore matched by number, not by
            // GSanadID. Codes are resolved through LEFT joins, so an unknown code leaves the GUID
            // NULL instead of dropping the line. Example: staged voucher 12 with three lines
            // replaces all previous lines of voucher 12 with those three, each with a new
            // GSanadradID.
            ExecuteCommand(sqlCommand);
        }

        private void RahgiriHesab()
        {
            string sqlCommand = @"CREATE PROCEDURE [dbo].[usp_SelectRahgiriHesab_Old]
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
            // The result lists the other side of each voucher. The first half takes vouchers where
            // the traced account was debited and shows their credit lines, capping each credit at
            // the traced debit: a traced debit of 100 against a counter-credit of 150 shows Credit
            // 100 with FirstDebitPrice 100. The second half mirrors this for credits. A voucher
            // with two traced debit lines yields each counter-line once per traced line. RowNo is
            // 1 only when the voucher has more than one debit line and more than one credit line,
            // counted over all of its lines.
            ExecuteCommand(sqlCommand);
        }

        /// <summary>
        /// Pairs an identity MahiatId with a required sub-detail GUID; no rows are seeded.
        /// </summary>
        private void Mahiat()
        {
            string sqlCommand = @"CREATE TABLE [dbo].[Mahiat](
	[MahiatId] [int] IDENTITY(1,1) NOT NULL,
	[GSubdetailId] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_Mahiat] PRIMARY KEY CLUSTERED
(
	[MahiatId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sqlCommand);
        }
        // TikStatus

        private void TickStatus()
        {
            string sqlCommand = @"CREATE TABLE [dbo].[TickStatus](
	[TikStatusCode] [int] NOT NULL,
	[TikStatusTitle] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_TickStatus] PRIMARY KEY CLUSTERED
(
	[TikStatusCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sqlCommand);

            // New tblSanadrad lines start at code 0, the first status seeded below. This needs the
            // TikStatus column to exist already, and existing rows keep their current values.
            sqlCommand = @"ALTER TABLE dbo.tblSanadrad ADD CONSTRAINT DF_tblSanadrad_TikStatus DEFAULT 0 FOR TikStatus";
            ExecuteCommand(sqlCommand);

            // Seeds codes 0 to 3 in one batch; a rerun is rejected by the primary key at the first
            // duplicate code.
            sqlCommand = @"INSERT INTO [TickStatus] ([TikStatusCode], [TikStatusTitle]) VALUES (0, N'بررسی نشده')
INSERT INTO [TickStatus] ([TikStatusCode], [TikStatusTitle]) VALUES (1, N'بدون مشکل')
INSERT INTO [TickStatus] ([TikStatusCode], [TikStatusTitle]) VALUES (2, N'دارای اختلاف')
INSERT INTO [TickStatus] ([TikStatusCode], [TikStatusTitle]) VALUES (3, N'بعدا بررسی شود')";
            ExecuteCommand(sqlCommand);
        }

        // Daryaft   
        private void DaryaftDetail()
        {
            // CurrencyPrice
            string sqlCommand = @"ALTER TABLE dbo.DaryaftDetail ALTER COLUMN CurrencyPrice decimal(26, 8)";
            // decimal(26, 8) holds up to 18 digits before the point and 8 after, as in
            // 123456789012345678.12345678. An ALTER COLUMN that leaves out NULL or NOT NULL makes
            // the column nullable under default ANSI settings.
            ExecuteCommand(sqlCommand);

            // pDescription
            sqlCommand = @"ALTER TABLE dbo.DaryaftDetail ALTER COLUMN [pDescription] nvarchar(500)";
            ExecuteCommand(sqlCommand);
        }

        // Kasr
        private void KasrDetail()
        {
            // Gives KasrDetail.CurrencyPrice the same decimal(26, 8) type as DaryaftDetail.
            string sqlCommand = @"ALTER TABLE dbo.KasrDetail ALTER COLUMN CurrencyPrice decimal(26, 8)";
            ExecuteCommand(sqlCommand);

            // @CurrencyPrice is declared decimal(26, 8) to match the widened column, because a
            // narrower parameter would round or overflow values before they reach the table. The
            // procedure creates the GUID itself with NEWID, inserts one row and returns that GUID
            // as a one-row result set. SET NOCOUNT ON keeps the insert's row-count message out of
            // the results.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_KasrDetailInsert]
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
            ExecuteCommand(sqlCommand);
        }

        /// <summary>
        /// The primary key requires every existing Code value to be non-NULL and unique.
        /// </summary>
        private void TempKind()
        {
            string sqlCommand = @"ALTER TABLE dbo.TempKind ADD CONSTRAINT
	PK_TempKind PRIMARY KEY CLUSTERED
	(
	Code
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sqlCommand);

            // Because the key is added first, this insert is rejected if code 3 already exists
            // instead of adding a duplicate.
            sqlCommand = @"INSERT INTO [dbo].[TempKind] ([Code], [Title]) VALUES (3, N'انتظامی')";
            ExecuteCommand(sqlCommand);
        }

        private void BabatCodingTafzil()
        {
            string sqlCommand = @"CREATE TABLE [dbo].[BabatCodingTafzil](
	[SysID] [int] NOT NULL,
	[TafzilTypeCode] [int] NULL,
	[TafzilTypeName] [nvarchar](50) NULL,
 CONSTRAINT [PK_BabatCodingTafzil] PRIMARY KEY CLUSTERED
(
	[SysID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sqlCommand);

            // Row 0 is seeded in its own batch ahead of rows 1 to 8.
            sqlCommand = @"INSERT INTO BabatCodingTafzil (SysID, TafzilTypeCode, TafzilTypeName) VALUES (0, 0, N'')";
            ExecuteCommand(sqlCommand);

            // In every seeded row, SysID and TafzilTypeCode hold the same number.
            sqlCommand = @"INSERT INTO BabatCodingTafzil (SysID, TafzilTypeCode, TafzilTypeName) VALUES (1, 1, N'تفضیلی خاص')
INSERT INTO BabatCodingTafzil (SysID, TafzilTypeCode, TafzilTypeName) VALUES (2, 2, N'طرف حساب')
INSERT INTO BabatCodingTafzil (SysID, TafzilTypeCode, TafzilTypeName) VALUES (3, 3, N'شعبه')
INSERT INTO BabatCodingTafzil (SysID, TafzilTypeCode, TafzilTypeName) VALUES (4, 4, N'دریافت از فرم')
INSERT INTO BabatCodingTafzil (SysID, TafzilTypeCode, TafzilTypeName) VALUES (5, 5, N'مرکز هزینه')
INSERT INTO BabatCodingTafzil (SysID, TafzilTypeCode, TafzilTypeName) VALUES (6, 6, N'پروژه')
INSERT INTO BabatCodingTafzil (SysID, TafzilTypeCode, TafzilTypeName) VALUES (7, 7, N'انبار')
INSERT INTO BabatCodingTafzil (SysID, TafzilTypeCode, TafzilTypeName) VALUES (8, 8, N'نوع دارایی')";
            ExecuteCommand(sqlCommand);
        }
    }
}
