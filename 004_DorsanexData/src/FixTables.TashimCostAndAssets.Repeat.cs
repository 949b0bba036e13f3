/*
 * Schema upgrade steps, each a private method of the partial FixTables class, build several groups
 * of objects: cost allocation report tables, views and procedures, the allocation journal and
 * calculation step tables, the asset write-off tables, and the asset division columns and
 * procedures. Every method sends a fixed series of T-SQL batches to ExecuteCommand one at a time,
 * in source order, because later batches alter objects that earlier ones made. Only the
 * CalculateTashimCost migration batch and its seed insert check what already exists; every other
 * batch expects the schema to be in the state its CREATE or ALTER assumes. The methods share no
 * state except the database, and the allocation procedures read tables such as ABCDoreMaliReport,
 * ABCAccKind and the ABCDirectZaribSahmGiri pair, which must already exist.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region TablesOperating
        /// <summary>
        /// ایجاد جدول دستور تشیم هزینه وآماده سازی برای نمایش در گزارش دوره مالی دفتر بهای تمام شده پروژه / مرکز هزینه
        /// و همچنین گزارش ها
        /// </summary>
        private void ABCTashimReport()
        {
            // Each row holds one period, center/project, account kind and account line, with
            // detail levels 4 to 6 held as three GUIDs. It carries three amount groups: Direct for
            // amounts booked to the center itself, Other for amounts received from other centers,
            // and (added below) TashimToOther for amounts passed on. All amounts are
            // decimal(18,0), so nothing after the decimal point is kept.
            string cmd = @"CREATE TABLE [dbo].[ABCTashimReport](
	[GABCTashimReportID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GDoreMaliID] [uniqueidentifier] NOT NULL,
	[GCenterProjectID] [uniqueidentifier] NOT NULL,
	[GAccKindID] [uniqueidentifier] NOT NULL,
	[CostKindCode] [int] NOT NULL,
	[DataResourceCode] [int] NOT NULL,
	[GAccID] [uniqueidentifier] NOT NULL,
	[GTafzilID] [uniqueidentifier] NOT NULL,
	[GTafzilID5] [uniqueidentifier] NOT NULL,
	[GTafzilID6] [uniqueidentifier] NOT NULL,
	[DirectPaymentPrice] [decimal](18, 0) NOT NULL,
	[DirectSarbarPrice] [decimal](18, 0) NOT NULL,
	[DirectCostPrice] [decimal](18, 0) NOT NULL,
	[OtherPaymentPrice] [decimal](18, 0) NOT NULL,
	[OtherSarbarPrice] [decimal](18, 0) NOT NULL,
	[OtherCostPrice] [decimal](18, 0) NOT NULL,
 CONSTRAINT [PK_ABCTashimReport] PRIMARY KEY CLUSTERED
(
	[GABCTashimReportID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmd);
            // Every price column defaults to 0, which lets the allocation procedures insert only
            // the amount group they fill and leave the other groups at zero.
            cmd = @"ALTER TABLE [dbo].[ABCTashimReport] ADD  CONSTRAINT [DF_ABCTashimReport_GABCTashimReportID]  DEFAULT (newid()) FOR [GABCTashimReportID]
ALTER TABLE [dbo].[ABCTashimReport] ADD  CONSTRAINT [DF_ABCTashimReport_DirectPaymentPrice]  DEFAULT ((0)) FOR [DirectPaymentPrice]
ALTER TABLE [dbo].[ABCTashimReport] ADD  CONSTRAINT [DF_ABCTashimReport_DirectSarbarPrice]  DEFAULT ((0)) FOR [DirectSarbarPrice]
ALTER TABLE [dbo].[ABCTashimReport] ADD  CONSTRAINT [DF_ABCTashimReport_DirectCostPrice]  DEFAULT ((0)) FOR [DirectCostPrice]
ALTER TABLE [dbo].[ABCTashimReport] ADD  CONSTRAINT [DF_ABCTashimReport_OtherPaymentPrice]  DEFAULT ((0)) FOR [OtherPaymentPrice]
ALTER TABLE [dbo].[ABCTashimReport] ADD  CONSTRAINT [DF_ABCTashimReport_OtherSarbarPrice]  DEFAULT ((0)) FOR [OtherSarbarPrice]
ALTER TABLE [dbo].[ABCTashimReport] ADD  CONSTRAINT [DF_ABCTashimReport_OtherCostPrice]  DEFAULT ((0)) FOR [OtherCostPrice]";
            ExecuteCommand(cmd);
            // A SELECT * view fixes its column list when it is created. This first version only
            // needs to exist so that the ALTER VIEW below can redefine it once the TashimToOther
            // columns have been added.
            cmd = @"CREATE VIEW [dbo].[View_ABCTashimReport]
AS
SELECT * FROM ABCTashimReport";
            ExecuteCommand(cmd);
            // These three columns must be added before the ALTER VIEW below, which selects them.
            // The constraint names end in 1 because the names without the suffix are already used
            // for the Other price defaults above.
            cmd = @"ALTER TABLE dbo.ABCTashimReport ADD
	TashimToOtherPaymentPrice decimal(18, 0) NOT NULL CONSTRAINT DF_ABCTashimReport_OtherPaymentPrice1 DEFAULT ((0)),
	TashimToOtherSarbarPrice decimal(18, 0) NOT NULL CONSTRAINT DF_ABCTashimReport_OtherSarbarPrice1 DEFAULT ((0)),
	TashimToOtherCostPrice decimal(18, 0) NOT NULL CONSTRAINT DF_ABCTashimReport_OtherCostPrice1 DEFAULT ((0))";
            ExecuteCommand(cmd);
            // The INNER JOINs drop any report row whose center/project, account, parent account,
            // account kind, cost kind or data resource has no match. Detail levels 4 to 6 use LEFT
            // joins, so their codes and names come back NULL when missing. OrderNo and GCBGroupID
            // come from the Tor order subquery. A center/project listed in several order details
            // for the same period gives one view row per matching detail.
            cmd = @"ALTER VIEW [dbo].[View_ABCTashimReport]
AS
SELECT Admr.GABCTashimReportID, Admr.GDoreMaliID, Admr.GCenterProjectID, Admr.GAccKindID, Admr.GAccID, Admr.GTafzilID, Admr.GTafzilID5, Admr.GTafzilID6,
    dbo.tblCoding.AccCode, dbo.tblCoding.AccName, KC.AccCode AS KolCode, KC.AccName AS KolName, Sdtl4.SubDetailCode AS TafzilCode, Sdtl4.SubDetailName AS TafzilName,
    Sdtl5.SubDetailCode AS TafzilCode5, Sdtl5.SubDetailName AS TafzilName5, Sdtl6.SubDetailCode AS TafzilCode6, Sdtl6.SubDetailName AS TafzilName6,
    Admr.DirectPaymentPrice, Admr.DirectSarbarPrice, Admr.DirectCostPrice, Admr.OtherPaymentPrice, Admr.OtherSarbarPrice, Admr.OtherCostPrice,
	Admr.TashimToOtherPaymentPrice, Admr.TashimToOtherSarbarPrice, Admr.TashimToOtherCostPrice, Admr.CostKindCode, Ck.CostKindTitle, Admr.DataResourceCode,
	Cr.DataResourceTitle, Vcp.SubDetailCode AS CbCode, Vcp.SubDetailName AS CbName, Ack.AccKindName, OrderNo, GCBGroupID
FROM dbo.ABCTashimReport AS Admr INNER JOIN
    dbo.View_CenterProjects AS Vcp ON Admr.GCenterProjectID = Vcp.gID INNER JOIN
    dbo.tblCoding ON Admr.GAccID = dbo.tblCoding.GAccID INNER JOIN
    dbo.tblCoding AS KC ON dbo.tblCoding.GParentID = KC.GAccID INNER JOIN
    dbo.ABCAccKind AS Ack ON Admr.GAccKindID = Ack.GAccKindID INNER JOIN
    dbo.ABCCostKind AS Ck ON Admr.CostKindCode = Ck.CostKindCode INNER JOIN
    dbo.ABCDataResource AS Cr ON Admr.DataResourceCode = Cr.DataResourceCode LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl4 ON Admr.GTafzilID = Sdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON Admr.GTafzilID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON Admr.GTafzilID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN
	(SELECT OrderNo, GCBGroupID, GDoreMaliID, GcbID FROM ABCTashimOrderMaster AS Atom INNER JOIN
			ABCTashimOrderDetail AS Atod ON Atom.GTashimOrderMasterID = Atod.GTashimOrderMasterID) AS Tor ON Admr.GCenterProjectID = Tor.GcbID AND Admr.GDoreMaliID = Tor.GDoreMaliID";
            ExecuteCommand(cmd);
            // The CREATE only makes the procedure exist so that the following ALTER can replace
            // its placeholder body. Each CREATE PROCEDURE goes in its own ExecuteCommand call
            // because it must be the first statement in its batch.
            cmd = @"CREATE PROCEDURE [dbo].[usp_ABCTashimReportInsertDirect]
AS
SELECT * FROM ABCTashimReport";
            ExecuteCommand(cmd);
            // Rebuilds the direct part of the report for one period. It first deletes every row of
            // that period, including rows the indirect procedure added, so running it again
            // replaces the data instead of doubling it. Example: a source row with CostKindCode 2,
            // RemainPrice 500 and EnterPrice 800 is stored as DirectPaymentPrice 0,
            // DirectSarbarPrice 500 and DirectCostPrice 800. Any CostKindCode other than 1 or 2
            // leaves both of the first two at 0.
            cmd = @"ALTER PROCEDURE [dbo].[usp_ABCTashimReportInsertDirect]
(
	@GDoreMaliID uniqueidentifier
)
AS
BEGIN
	DELETE FROM [ABCTashimReport] WHERE GDoreMaliID = @GDoreMaliID
	INSERT INTO [dbo].[ABCTashimReport]
	(
		[GDoreMaliID], [GCenterProjectID], [GAccKindID], [CostKindCode], [DataResourceCode], [GAccID], [GTafzilID],
		[GTafzilID5], [GTafzilID6], [DirectPaymentPrice], [DirectSarbarPrice], [DirectCostPrice]
	)
	SELECT Akt.GDoreMaliId, GCenterProjectId, Akt.GAccKindId, CostKindCode, DataResourceCode, GAccID, GTafzilID, GTafzilID5, GTafzilID6,
		CASE Ak.CostKindCode WHEN 1 THEN RemainPrice ELSE 0 END AS DirectPaymentPrice,
		CASE Ak.CostKindCode WHEN 2 THEN RemainPrice ELSE 0 END AS DirectSarbarPrice, EnterPrice AS DirectCostPrice
	FROM ABCDoreMaliReport AS Akt INNER JOIN ABCAccKind AS Ak ON Akt.GAccKindID = Ak.GAccKindID
	WHERE Akt.GDoreMaliId = @GDoreMaliID
END";
            ExecuteCommand(cmd);
            cmd = @"CREATE PROCEDURE [dbo].[usp_ABCTashimReportInsertInDirect]
AS
SELECT * FROM ABCTashimReport";
            ExecuteCommand(cmd);
            // This must run after usp_ABCTashimReportInsertDirect for the same period. It reads
            // the period's rows from ABCTashimReport itself, one row each. Running it twice without
            // rerunning the direct step inserts the allocation rows twice.
            cmd = @"ALTER PROCEDURE [dbo].[usp_ABCTashimReportInsertInDirect]
(
    @GDoreMaliID uniqueidentifier
)
AS
SELECT * FROM ABCTashimReport
BEGIN
	SELECT GABCTashimReportID, GCenterProjectId, AccKindCode, DirectPaymentPrice, DirectSarbarPrice, DirectCostPrice,
		ABCAccKind.GAccKindId, ABCAccKind.CostKindCode, ABCTashimReport.DataResourceCode, GAccID, GTafzilID, GTafzilID5, GTafzilID6
	INTO #SahmDahande
	FROM ABCTashimReport INNER JOIN ABCAccKind ON ABCTashimReport.GAccKindId = ABCAccKind.GAccKindId
	WHERE ABCTashimReport.GDoreMaliID = @GDoreMaliID
	--SELECT * FROM #SahmDahande
	INSERT INTO [dbo].[ABCTashimReport] ([GDoreMaliID], [GCenterProjectID], [GAccKindID], [CostKindCode], [DataResourceCode],
		[GAccID], [GTafzilID], [GTafzilID5], [GTafzilID6], [TashimToOtherPaymentPrice], [TashimToOtherSarbarPrice], [TashimToOtherCostPrice])
	SELECT [GDoreMaliID], Azg.GCbId AS [GCenterProjectID], [GAccKindID], [CostKindCode], [DataResourceCode],
		[GAccID], [GTafzilID], [GTafzilID5], [GTafzilID6], Azgd.ZaribPercent * DirectPaymentPrice / 100 AS [TashimToOtherPaymentPrice],
		Azgd.ZaribPercent * DirectSarbarPrice / 100 AS [TashimToOtherSarbarPrice], Azgd.ZaribPercent * DirectCostPrice / 100 AS [TashimToOtherCostPrice]
	--SELECT Azg.GCbId AS DahandeId, Azg.AccKindCode, Azgd.GCbId AS GirandeId, Azgd.ZaribPercent, DirectCostPrice, DirectPaymentPrice, DirectSarbarPrice
	FROM ABCDirectZaribSahmGiriDetail AS Azgd INNER JOIN ABCDirectZaribSahmGiri AS Azg ON Azgd.ABCDirectZaribSahmGiriId = Azg.ABCDirectZaribSahmGiriId INNER JOIN
		#SahmDahande ON Azg.GCbId = GCenterProjectId AND Azg.AccKindCode = #SahmDahande.AccKindCode
	WHERE GDoreMaliID = @GDoreMaliID
	INSERT INTO [dbo].[ABCTashimReport] ([GDoreMaliID], [GCenterProjectID], [GAccKindID], [CostKindCode], [DataResourceCode],
		[GAccID], [GTafzilID], [GTafzilID5], [GTafzilID6], [OtherPaymentPrice], [OtherSarbarPrice], [OtherCostPrice])
	SELECT [GDoreMaliID], Azgd.[GCbId] AS [GCenterProjectID], [GAccKindID], [CostKindCode], [DataResourceCode],
		[GAccID], [GTafzilID], [GTafzilID5], [GTafzilID6], Azgd.ZaribPercent * DirectPaymentPrice / 100 AS [OtherPaymentPrice],
		Azgd.ZaribPercent * DirectSarbarPrice / 100 AS [OtherSarbarPrice], Azgd.ZaribPercent * DirectCostPrice / 100 AS [OtherCostPrice]
	--SELECT Azg.GCbId AS DahandeId, Azg.AccKindCode, Azgd.GCbId AS GirandeId, Azgd.ZaribPercent, DirectCostPrice, DirectPaymentPrice, DirectSarbarPrice
	FROM ABCDirectZaribSahmGiriDetail AS Azgd INNER JOIN ABCDirectZaribSahmGiri AS Azg ON Azgd.ABCDirectZaribSahmGiriId = Azg.ABCDirectZaribSahmGiriId INNER JOIN
		#SahmDahande ON Azg.GCbId = GCenterProjectId AND Azg.AccKindCode = #SahmDahande.AccKindCode
	WHERE GDoreMaliID = @GDoreMaliID
	DROP TABLE #SahmDahande
END";
            ExecuteCommand(cmd);
        }
        #endregion

        #region محاسبات هزینه
        /// <summary>
        /// ایجاد جدول حسابداری در زمینه تشیم هزینه
        /// </summary>
        private void TashimCostSanadrad()
        {
            // Journal lines for cost allocation entries. Only the GUID key has a default, and
            // SanadradID numbers rows automatically. Debit, Credit, AccKind, CurrencyRate,
            // GDoreMaliID, GSanadradID, TikStatus, ArticleTypeCode and HasDuplicate are NOT NULL
            // with no default, so every insert must supply them.
            string cmd = @"CREATE TABLE [dbo].[TashimCostSanadrad](
	[GTashimCostSanadradID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[SanadradID] [int] IDENTITY(1,1) NOT NULL,
	[Debit] [numeric](18, 0) NOT NULL,
	[Credit] [numeric](18, 0) NOT NULL,
	[AccKind] [tinyint] NOT NULL,
	[SerialId] [int] NULL,
	[Description] [nvarchar](1000) NULL,
	[CurrencyPrice] [decimal](26, 8) NULL,
	[CurrencyRate] [money] NOT NULL,
	[GDoreMaliID] [uniqueidentifier] NOT NULL,
	[GSanadradID] [uniqueidentifier] NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GGSanadradID] [uniqueidentifier] NULL,
	[GAccID] [uniqueidentifier] NULL,
	[GSanadID] [uniqueidentifier] NULL,
	[GSubDetailID] [uniqueidentifier] NULL,
	[GSubDetailID5] [uniqueidentifier] NULL,
	[GSubDetailID6] [uniqueidentifier] NULL,
	[GCurrencyTypeID] [uniqueidentifier] NULL,
	[GSerialId] [uniqueidentifier] NULL,
	[GSubDetailIDVAT] [uniqueidentifier] NULL,
	[MashmolKind] [int] NULL,
	[VATKind] [int] NULL,
	[CreatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [datetime] NULL,
	[TikStatus] [int] NOT NULL,
	[TikDate] [datetime] NULL,
	[TikRahgiri] [nvarchar](10) NULL,
	[ArticleTypeCode] [int] NOT NULL,
	[HasDuplicate] [bit] NOT NULL,
	[TaxId] [nvarchar](50) NULL,
	[TaxIdDateTime] [datetime] NULL,
	[TaxIdUserId] [uniqueidentifier] NULL,
	[SanadNo] [int] NULL,
	[SanadDate] [char](10) NULL,
 CONSTRAINT [PK_TashimCostSanadrad] PRIMARY KEY CLUSTERED 
(
	[GTashimCostSanadradID] ASC
)) ON [PRIMARY]";
            ExecuteCommand(cmd);
            cmd = @"ALTER TABLE [dbo].[TashimCostSanadrad] ADD  CONSTRAINT [DF_TashimCostSanadrad_GTashimCostSanadradID]  DEFAULT (newid()) FOR [GTashimCostSanadradID]";
            ExecuteCommand(cmd);
        }
        /// <summary>
        /// Builds the list of calculation steps and the per-period records of those steps. It then
        /// runs an idempotent column migration and seeds the six standard steps.
        /// </summary>
        private void CalculateTashimCost()
        {
            // The master list of calculation steps. CalculateTypeCode is text, and the seed below
            // fills it with the codes 1 to 6.
            string cmd = @"CREATE TABLE [dbo].[CalculateTashimCost](
	[GCalculateTashimID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[CheckBox] [bit] NULL,
	[OrderNo] [int] NULL,
	[CalculateTypeTitle] [nvarchar](200) NULL,
	[Status] [nvarchar](100) NULL,
	[CalculateTypeCode] [nvarchar](50) NULL,
 CONSTRAINT [PK_CalculateTashimCost] PRIMARY KEY CLUSTERED 
(
	[GCalculateTashimID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmd);
            // One row per period and step. It points to its CalculateTashimCost row through
            // GCalculateTashimID, with no foreign key declared. CreatedDate defaults to the
            // current time, but CreatedBy has no default and must be supplied.
            cmd = @"CREATE TABLE [dbo].[CalculateTashimCostDetail](
	[GDoreMaliID] [uniqueidentifier] NOT NULL,
	[GCalculateTashimDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCalculateTashimID] [uniqueidentifier] NOT NULL,
	[CheckBox] [bit] NOT NULL,
	[OrderNo] [int] NOT NULL,
	[ResultDesc] [nvarchar](1000) NULL,
	[CreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [datetime] NOT NULL,
	[LastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [datetime] NULL,
 CONSTRAINT [PK_CalculateTashimCostDetail] PRIMARY KEY CLUSTERED 
(
	[GCalculateTashimDetailID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmd);
            cmd = @"ALTER TABLE [dbo].[CalculateTashimCost] ADD  CONSTRAINT [DF_CalculateTashimCost_GCalculateTashimID]  DEFAULT (newid()) FOR [GCalculateTashimID]
ALTER TABLE [dbo].[CalculateTashimCostDetail] ADD  CONSTRAINT [DF_CalculateTashimCostDetail_GCalculateTashimDetailID]  DEFAULT (newid()) FOR [GCalculateTashimDetailID]
ALTER TABLE [dbo].[CalculateTashimCostDetail] ADD  CONSTRAINT [DF_CalculateTashimCostDetail_CreatedDate]  DEFAULT (getdate()) FOR [CreatedDate]";
            ExecuteCommand(cmd);
            // Brings an older CalculateTashimCost table up to the current columns. If the old
            // Calculate column exists, it is renamed to CalculateTypeTitle; otherwise the title
            // column is added; and CalculateTypeCode is added when missing. On the table created
            // just above, both columns already exist and Calculate does not, so nothing changes.
            // Any error rolls back the transaction and is raised again with its original message,
            // severity and state.
            cmd = @"IF OBJECT_ID(N'dbo.CalculateTashimCost', N'U') IS NULL
BEGIN
    RAISERROR(N'Table dbo.CalculateTashimCost does not exist.', 16, 1);
    RETURN;
END;

BEGIN TRY
    BEGIN TRANSACTION;

    /* 1) Calculate -> CalculateTypeTitle */
    IF NOT EXISTS
    (
        SELECT 1
        FROM sys.columns
        WHERE object_id = OBJECT_ID(N'dbo.CalculateTashimCost')
          AND name = N'CalculateTypeTitle'
    )
    BEGIN
        IF EXISTS
        (
            SELECT 1
            FROM sys.columns
            WHERE object_id = OBJECT_ID(N'dbo.CalculateTashimCost')
              AND name = N'Calculate'
        )
        BEGIN
            EXEC sys.sp_rename
                N'dbo.CalculateTashimCost.Calculate',
                N'CalculateTypeTitle',
                N'COLUMN';
        END
        ELSE
        BEGIN
            ALTER TABLE dbo.CalculateTashimCost
                ADD CalculateTypeTitle NVARCHAR(250) NULL;
        END
    END
    ELSE IF EXISTS
    (
        SELECT 1
        FROM sys.columns
        WHERE object_id = OBJECT_ID(N'dbo.CalculateTashimCost')
          AND name = N'Calculate'
    )
    BEGIN
        /* Partially migrated DB: preserve old values in the new title column. */
        EXEC(N'
            UPDATE dbo.CalculateTashimCost
               SET CalculateTypeTitle = Calculate
             WHERE (CalculateTypeTitle IS NULL OR LTRIM(RTRIM(CalculateTypeTitle)) = N'''')
               AND Calculate IS NOT NULL;
        ');
    END;

    /* 2) Add CalculateTypeCode */
    IF NOT EXISTS
    (
        SELECT 1
        FROM sys.columns
        WHERE object_id = OBJECT_ID(N'dbo.CalculateTashimCost')
          AND name = N'CalculateTypeCode'
    )
    BEGIN
        ALTER TABLE dbo.CalculateTashimCost
            ADD CalculateTypeCode NVARCHAR(50) NULL;
    END;

    COMMIT TRANSACTION;
END TRY
BEGIN CATCH
    IF @@TRANCOUNT > 0
        ROLLBACK TRANSACTION;

    DECLARE @ErrorMessage NVARCHAR(4000);
    DECLARE @ErrorSeverity INT;
    DECLARE @ErrorState INT;

    SELECT
        @ErrorMessage = ERROR_MESSAGE(),
        @ErrorSeverity = ERROR_SEVERITY(),
        @ErrorState = ERROR_STATE();

    RAISERROR(@ErrorMessage, @ErrorSeverity, @ErrorState);
    RETURN;
END CATCH;";
            ExecuteCommand(cmd);
            // Seeds the six calculation steps with codes 1 to 6 in processing order. Each step
            // starts with CheckBox 0, OrderNo 0 and a NULL Status. The NOT EXISTS check skips
            // codes that are already present, so running this again adds no duplicate steps.
            cmd = @"INSERT INTO dbo.CalculateTashimCost
(
    GCalculateTashimID,
    CheckBox,
    OrderNo,
    CalculateTypeTitle,
    Status,
    CalculateTypeCode
)
SELECT
    NEWID(),
    0,
    0,
    T.CalculateTypeTitle,
    NULL,
    T.CalculateTypeCode
FROM
(
    VALUES
    (1, N'دریافت اطلاعات از حسابداری'),
    (2, N'دریافت اطلاعات تولید'),
    (3, N'محاسبات مبناهای سیستمی'),
    (4, N'تسهیم اولیه'),
    (5, N'تسهیم ثانویه'),
    (6, N'قیمت گذاری کاردکس انبار')
) AS T(CalculateTypeCode, CalculateTypeTitle)
WHERE NOT EXISTS
(
    SELECT 1
    FROM dbo.CalculateTashimCost AS C
    WHERE C.CalculateTypeCode = T.CalculateTypeCode
);";
            ExecuteCommand(cmd);
        }
        #endregion

        #region EsghatAssets
        /// <summary>
        /// Creates the asset write-off header table and its detail table.
        /// </summary>
        private void EsghatAssets()
        {
            // The clustered key is the IDENTITY number. GAssetsEsghatID only receives a newid()
            // default and has no unique constraint.
            string cmd = @"CREATE TABLE[dbo].[AssetsEsghat] (
                                [AssetsEsghatID][int] IDENTITY(1, 1) NOT NULL,
                                [AssetsEsghatNo] [nvarchar] (50) NOT NULL,
                                [AssetsEsghatLetterNo] [nvarchar] (50) NOT NULL,
                                [DateRegister] [datetime] NOT NULL,
                                [DateLetter] [datetime] NOT NULL,
                                [GAssetsEsghatID] [uniqueidentifier] ROWGUIDCOL NOT NULL,
	                            [GCompanyID][uniqueidentifier] NULL,
	                            [GcbID][uniqueidentifier] NULL,
	                            [GstID][uniqueidentifier] NULL,
                             CONSTRAINT[PK_AssetsEsghat] PRIMARY KEY CLUSTERED
                            (
                                [AssetsEsghatID] ASC
                            ) ON[PRIMARY]
                            ) ON[PRIMARY] ";
            ExecuteCommand(cmd);
            cmd = @"ALTER TABLE[dbo].[AssetsEsghat] ADD CONSTRAINT [DF_AssetsEsghat_GAssetsEsghatID]  DEFAULT(newid()) FOR[GAssetsEsghatID]";
            ExecuteCommand(cmd);
            // GSanadId is added as a separate step after the table exists, with no default.
            // Existing and new rows leave it empty until it is set.
            cmd = @"ALTER TABLE [dbo].[AssetsEsghat] ADD [GSanadId] [uniqueidentifier]";
            ExecuteCommand(cmd);
            // One row per asset written off, where GChattelsID is the asset. Rows link to their
            // header through GAssetsEsghatID, which matches the header's GUID column, not its
            // IDENTITY key. No foreign key is declared.
            cmd = @"CREATE TABLE[dbo].[AssetsEsghatDetail] (
                            [AssetsEsghatDetailID][int] IDENTITY(1, 1) NOT NULL,
	                        [GAssetsEsghatDetailID][uniqueidentifier] ROWGUIDCOL NOT NULL,
	                        [GCompanyID][uniqueidentifier] NULL,
	                        [GAssetsEsghatID][uniqueidentifier] NULL,
	                        [GChattelsID][uniqueidentifier] NULL,
                         CONSTRAINT[PK_AssetsEsghatDetail] PRIMARY KEY CLUSTERED
                        (
                            [AssetsEsghatDetailID] ASC
                        ) ON[PRIMARY]
                        ) ON[PRIMARY] ";
            ExecuteCommand(cmd);
            cmd = @"ALTER TABLE[dbo].[AssetsEsghatDetail] ADD CONSTRAINT[DF_AssetsEsghatDetail_GAssetsEsghatDetailID]  DEFAULT(newid()) FOR[GAssetsEsghatDetailID]";
            ExecuteCommand(cmd);

        }
        #endregion

        #region AssetDivission
        /// <summary>
        /// Links each asset division to an asset kind and a detail account, then replaces its
        /// existing CRUD procedures so that they read and write the two new columns. Every ALTER
        /// PROCEDURE here needs the procedure to exist already, except SelectByKindId, which is
        /// created first.
        /// </summary>
        private void AssetDivission()
        {
            // Both columns are nullable, so existing division rows stay valid and show NULL for
            // kind and detail account until they are updated.
            string cmd = @"ALTER TABLE dbo.AssetsDivision ADD
	GChattelsKindID uniqueidentifier NULL,
	GSubDetailId uniqueidentifier NULL";
            ExecuteCommand(cmd);
            cmd = @"ALTER PROCEDURE [dbo].[usp_AssetsDivisionDelete]
(
	@GAssetsDivisionID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsDivision]
WHERE
	[GAssetsDivisionID] = @GAssetsDivisionID";
            ExecuteCommand(cmd);
            // The new division's GUID is generated inside the procedure and returned as a one-row
            // result named GAssetsDivisionID. Callers read it from there. GCompanyID is not set by
            // this insert.
            cmd = @"ALTER PROCEDURE [dbo].[usp_AssetsDivisionInsert]
(
	@AssetsDivisionName nvarchar(50),
    @GChattelsKindID uniqueidentifier,
	@GSubDetailId uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GAssetsDivisionID uniqueidentifier
SET @GAssetsDivisionID = NEWID()
INSERT INTO [AssetsDivision] (
	[GAssetsDivisionID],
	[AssetsDivisionName],
	[GChattelsKindID],
	[GSubDetailId]
) VALUES (
	@GAssetsDivisionID,
	@AssetsDivisionName,
	@GChattelsKindID,
	@GSubDetailId
)
SELECT @GAssetsDivisionID AS GAssetsDivisionID";
            ExecuteCommand(cmd);
            // The LEFT joins keep a division that has no asset kind or detail account, returning
            // NULL for ChattelsKindName, SubDetailCode and SubDetailName.
            cmd = @"ALTER PROCEDURE [dbo].[usp_AssetsDivisionSelect] (
	@GAssetsDivisionID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Adc.AssetsDivisionID, Adc.AssetsDivisionName, Adc.GAssetsDivisionID, Adc.GCompanyID, Adc.GChattelsKindID, Adc.GSubDetailId, Ck.ChattelsKindName, Sdtl.SubDetailCode, Sdtl.SubDetailName
FROM   dbo.AssetsDivision AS Adc LEFT OUTER JOIN
       dbo.tblSubDetailGroup AS Sdtl ON Adc.GSubDetailId = Sdtl.GSubDetailID LEFT OUTER JOIN
       dbo.ChattelsKind AS Ck ON Adc.GChattelsKindID = Ck.GChattelsKindID
WHERE [GAssetsDivisionID] = @GAssetsDivisionID";
            ExecuteCommand(cmd);
            cmd = @"ALTER PROCEDURE [dbo].[usp_AssetsDivisionSelectAll] AS
SET NOCOUNT ON
SELECT Adc.AssetsDivisionID, Adc.AssetsDivisionName, Adc.GAssetsDivisionID, Adc.GCompanyID, Adc.GChattelsKindID, Adc.GSubDetailId, Ck.ChattelsKindName, Sdtl.SubDetailCode, Sdtl.SubDetailName
FROM   dbo.AssetsDivision AS Adc LEFT OUTER JOIN
       dbo.tblSubDetailGroup AS Sdtl ON Adc.GSubDetailId = Sdtl.GSubDetailID LEFT OUTER JOIN
       dbo.ChattelsKind AS Ck ON Adc.GChattelsKindID = Ck.GChattelsKindID";
            ExecuteCommand(cmd);
            // A placeholder body, so that the ALTER below has a procedure to replace.
            cmd = @"CREATE PROCEDURE [dbo].[usp_AssetsDivisionSelectByKindId] AS
SET NOCOUNT ON
SELECT * FROM dbo.AssetsDivision";
            ExecuteCommand(cmd);
            // Returns the divisions of one asset kind with the same columns as the other select
            // procedures. Under ANSI_NULLS ON, passing NULL matches no rows, including divisions
            // whose kind is NULL.
            cmd = @"ALTER PROCEDURE [dbo].[usp_AssetsDivisionSelectByKindId]
(
    @GChattelsKindID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Adc.AssetsDivisionID, Adc.AssetsDivisionName, Adc.GAssetsDivisionID, Adc.GCompanyID, Adc.GChattelsKindID, Adc.GSubDetailId, Ck.ChattelsKindName, Sdtl.SubDetailCode, Sdtl.SubDetailName
FROM   dbo.AssetsDivision AS Adc LEFT OUTER JOIN
       dbo.tblSubDetailGroup AS Sdtl ON Adc.GSubDetailId = Sdtl.GSubDetailID LEFT OUTER JOIN
       dbo.ChattelsKind AS Ck ON Adc.GChattelsKindID = Ck.GChattelsKindID
WHERE Adc.GChattelsKindID = @GChattelsKindID";
            ExecuteCommand(cmd);
            // Overwrites the name, kind and detail account together, so a caller that changes one
            // field must pass the current values of the other two. GCompanyID is left unchanged.
            cmd = @"ALTER PROCEDURE [dbo].[usp_AssetsDivisionUpdate]
(
	@GAssetsDivisionID uniqueidentifier,
	@AssetsDivisionName nvarchar(50),
    @GChattelsKindID uniqueidentifier,
	@GSubDetailId uniqueidentifier
)
AS
SET NOCOUNT ON
UPDATE
	[AssetsDivision]
SET
	[AssetsDivisionName] = @AssetsDivisionName,
	[GChattelsKindID] = @GChattelsKindID,
	[GSubDetailId] = @GSubDetailId
WHERE
	[GAssetsDivisionID] = @GAssetsDivisionID";
            ExecuteCommand(cmd);
        }
        #endregion
    }
}
