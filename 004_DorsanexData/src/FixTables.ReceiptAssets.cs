/*
 * Builds the ReceiptAssets storage in the database by sending a fixed sequence of SQL batches
 * through ExecuteCommand: the table, its column defaults, a one-off renumbering of duplicate
 * receipt numbers, a unique index, a lookup view, and five stored procedures for delete, insert,
 * select-by-id, select-all and update. The order matters because each later batch depends on
 * earlier ones: defaults and the index need the table, the index needs duplicates gone, and the
 * procedures read from or write to objects created before them.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs every batch in turn on one shared string variable; each assignment replaces the
        /// previous SQL text, and each ExecuteCommand call sends only the current text.
        /// </summary>
        private void RecieptAssets() {
            // The table keeps two identities: ReceiptAssetsID is an auto-incrementing integer,
            // while the clustered primary key is the GReceiptAssetsID GUID, which is the key every
            // procedure below filters on. Dates and times are stored as fixed-length nvarchar
            // text, so any sort on them is by characters rather than by calendar value.
            string x = @"CREATE TABLE [dbo].[ReceiptAssets](
	[ReceiptAssetsID] [int] IDENTITY(1,1) NOT NULL,
	[GReceiptAssetsID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[ReceiptAssetsNo] [nvarchar](10) NOT NULL,
	[AtfNo] [nvarchar](10) NULL,
	[ReceiptAssetsDate] [nvarchar](10) NOT NULL,
	[ReceiptAssetsTime] [nvarchar](5) NOT NULL,
	[ReceiptAssetsDesc] [nvarchar](150) NOT NULL,
	[RegDate] [nvarchar](10) NOT NULL,
	[FinancialYear] [int] NOT NULL,
	[FinalStatusCode] [int] NULL,
	[ReciveKindCode] [int] NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GInvID] [uniqueidentifier] NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [nvarchar](10) NOT NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NOT NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[OkDate] [nvarchar](10) NOT NULL,
	[GMoinId] [uniqueidentifier] NULL,
	[GCustID] [uniqueidentifier] NULL,
	[GTafzil5Id] [uniqueidentifier] NULL,
	[GTafzil6Id] [uniqueidentifier] NULL,
	[GAccId] [uniqueidentifier] NULL,
	[GInvTafzilId] [uniqueidentifier] NULL,
	[GInvTafzilId5] [uniqueidentifier] NULL,
	[GInvTafzilId6] [uniqueidentifier] NULL,
	[GBillStockID] [uniqueidentifier] NULL,
	[GSanadID] [uniqueidentifier] NULL,
	[ReceiptAssetsDesc1] [nvarchar](500) NULL,
	[ReceiptAssetsDesc2] [nvarchar](500) NULL,
	[ReceiptAssetsDesc3] [nvarchar](500) NULL,
	[ReceiptAssetsDesc4] [nvarchar](500) NULL,
	[ReceiptAssetsDesc5] [nvarchar](500) NULL,
	[TahvilGirande] [nvarchar](200) NULL,
	[TahvilDahande] [nvarchar](200) NULL,
	[GCurrencyTypeID] [uniqueidentifier] NULL,
	[CurrencyRate] [money] NULL,
	[IsLegal] [bit] NULL,
	[MashmolKindCode] [int] NOT NULL,
	[SentStatusCode] [int] NULL,
	[GPardakhtID] [uniqueidentifier] NULL,
	[PishPardakhtPrice] [decimal](18, 0) NOT NULL,
	[GPishPardakhtAccId] [uniqueidentifier] NULL,
	[GPishPardakhtTafzilId] [uniqueidentifier] NULL,
	[GPishPardakhtTafzilId5] [uniqueidentifier] NULL,
	[GPishPardakhtTafzilId6] [uniqueidentifier] NULL,
	[DiscountPercent] [decimal](18, 2) NOT NULL,
	[Discount] [decimal](18, 0) NOT NULL,
	[OtherCost] [decimal](18, 0) NOT NULL,
	[Tax] [decimal](18, 0) NOT NULL,
	[DeletedBy] [uniqueidentifier] NULL,
	[DeletedDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_ReceiptAssets] PRIMARY KEY CLUSTERED
(
	[GReceiptAssetsID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // The table must exist before the next batch can attach default constraints to its
            // columns.
            this.ExecuteCommand(x);

            // Defaults apply only when an INSERT leaves a column out: a new GUID for the key, 1
            // for FinalStatusCode and ReciveKindCode, and 0 for the kind code and the money and
            // percent columns. The procedures below supply these columns explicitly, so there the
            // defaults do not fire.
            x = @"ALTER TABLE [dbo].[ReceiptAssets] ADD  CONSTRAINT [DF_ReceiptAssets_GReceiptAssetsID]  DEFAULT (newid()) FOR [GReceiptAssetsID]
ALTER TABLE [dbo].[ReceiptAssets] ADD  CONSTRAINT [DF_ReceiptAssets_FinalStatusCode]  DEFAULT ((1)) FOR [FinalStatusCode]
ALTER TABLE [dbo].[ReceiptAssets] ADD  CONSTRAINT [DF_ReceiptAssets_ReciveKindCode]  DEFAULT ((1)) FOR [ReciveKindCode]
ALTER TABLE [dbo].[ReceiptAssets] ADD  CONSTRAINT [DF_ReceiptAssets_MashmolKindCode]  DEFAULT ((0)) FOR [MashmolKindCode]
ALTER TABLE [dbo].[ReceiptAssets] ADD  CONSTRAINT [DF_ReceiptAssets_PishPardakhtPrice]  DEFAULT ((0)) FOR [PishPardakhtPrice]
ALTER TABLE [dbo].[ReceiptAssets] ADD  CONSTRAINT [DF_ReceiptAssets_DiscountPercent]  DEFAULT ((0)) FOR [DiscountPercent]
ALTER TABLE [dbo].[ReceiptAssets] ADD  CONSTRAINT [DF_ReceiptAssets_Discount]  DEFAULT ((0)) FOR [Discount]
ALTER TABLE [dbo].[ReceiptAssets] ADD  CONSTRAINT [DF_ReceiptAssets_OtherCost]  DEFAULT ((0)) FOR [OtherCost]
ALTER TABLE [dbo].[ReceiptAssets] ADD  CONSTRAINT [DF_ReceiptAssets_Tax]  DEFAULT ((0)) FOR [Tax]";
            // Sends all nine ALTER TABLE statements as a single batch.
            this.ExecuteCommand(x);

            // Checks for any pair of ReceiptAssetsNo and FinancialYear that appears more than
            // once; if one exists, every row in the table is renumbered, not just the duplicates.
            // Numbering restarts at 1 within each financial year, ordered by date text, then the
            // old number, then the identity ID. The number is zero-padded to six characters: for
            // NID 7, '000000' plus '7' gives '0000007', and RIGHT(..., 6) keeps '000007'.
            x = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[ReceiptAssets] GROUP BY ReceiptAssetsNo, FinancialYear HAVING COUNT(*) > 1)
BEGIN
	UPDATE ReceiptAssets SET ReceiptAssetsNo = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM ReceiptAssets INNER JOIN (
		SELECT GReceiptAssetsID, ROW_NUMBER() OVER (PARTITION BY FinancialYear ORDER BY ReceiptAssetsDate, ReceiptAssetsNo, ReceiptAssetsID) AS NID
		FROM ReceiptAssets) AS PPT ON ReceiptAssets.GReceiptAssetsID = PPT.GReceiptAssetsID
END";
            // This must run before the unique index is built, because CREATE UNIQUE INDEX fails
            // while any duplicate key pair is still present.
            this.ExecuteCommand(x);

            // After this index exists, any insert or update that repeats a receipt number within
            // the same financial year is rejected, because IGNORE_DUP_KEY is OFF.
            x = @"CREATE UNIQUE NONCLUSTERED INDEX IX_ReceiptAssetsNo ON dbo.ReceiptAssets
	(
	ReceiptAssetsNo,
	FinancialYear
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            // From here on, the uniqueness of number-per-year is enforced by the database rather
            // than by the caller.
            this.ExecuteCommand(x);

            // ALTER VIEW needs the view to exist already, so a placeholder with a single constant
            // column is created first and then replaced.
            x = @"CREATE VIEW View_ReceiptAssets AS SELECT 1 AS Id";
            this.ExecuteCommand(x);

            // Every join is LEFT OUTER, so each receipt row still appears when a reference column
            // is NULL or points to no row; the looked-up names and codes then come back NULL. The
            // users table is joined three times and tblSubDetailGroup three times under different
            // aliases, so creator, last updater and approver, and the customer and the two Tafzil
            // parties, each get their own name columns.
            x = @"ALTER VIEW [dbo].[View_ReceiptAssets] AS
SELECT RA.ReceiptAssetsID, RA.GReceiptAssetsID, RA.ReceiptAssetsNo, RA.AtfNo, RA.ReceiptAssetsDate, RA.ReceiptAssetsTime, RA.ReceiptAssetsDesc, RA.RegDate, RA.FinancialYear, RA.FinalStatusCode, RA.ReciveKindCode,
    RA.GCompanyID, RA.GInvID, RA.GCreatedBy, RA.CreatedDate, RA.GLastUpdatedBy, RA.LastUpdatedDate, RA.GOkBy, RA.OkDate, RA.GMoinId, RA.GCustID, RA.GTafzil5Id, RA.GTafzil6Id, RA.GAccId, RA.GInvTafzilId,
    RA.GInvTafzilId5, RA.GInvTafzilId6, RA.GBillStockID, RA.GSanadID, RA.ReceiptAssetsDesc1, RA.ReceiptAssetsDesc2, RA.ReceiptAssetsDesc3, RA.ReceiptAssetsDesc4, RA.ReceiptAssetsDesc5, RA.TahvilGirande,
    RA.TahvilDahande, RA.GCurrencyTypeID, RA.CurrencyRate, RA.IsLegal, RA.MashmolKindCode, RA.SentStatusCode, RA.GPardakhtID, RA.PishPardakhtPrice, RA.GPishPardakhtAccId, RA.GPishPardakhtTafzilId,
    RA.GPishPardakhtTafzilId5, RA.GPishPardakhtTafzilId6, RA.DiscountPercent, RA.Discount, RA.OtherCost, RA.Tax, RA.DeletedBy, RA.DeletedDate, Inv.InvCode, Inv.InvName, Cr.uName AS CreatedByName,
    Lu.uName AS LastUpdatedByName, Snd.SanadNo, Cd.AccCode AS MoinCode, Cd.AccName AS MoinName, Cust.SubDetailCode AS CustomerNo, Cust.SubDetailName AS CustName, CT.CurrencyTypeName,
    CT.CurrencyTypeEName, Okb.uName AS OKByName, Sdtl5.SubDetailCode AS Tafzil5Code, Sdtl5.SubDetailName AS Tafzil5Name, Sdtl6.SubDetailCode AS Tafzil6Code, Sdtl6.SubDetailName AS Tafzil6Name
FROM dbo.ReceiptAssets AS RA LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON RA.GTafzil5Id = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON RA.GTafzil6Id = Sdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblInv AS Inv ON RA.GInvID = Inv.GInvID LEFT OUTER JOIN
    dbo.TUA_User AS Cr ON RA.GCreatedBy = Cr.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Lu ON RA.GLastUpdatedBy = Lu.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Okb ON RA.GOkBy = Okb.GuCode LEFT OUTER JOIN
    dbo.tblCoding AS Cd ON RA.GMoinId = Cd.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Cust ON RA.GCustID = Cust.GSubDetailID LEFT OUTER JOIN
    dbo.tblSanad AS Snd ON RA.GSanadID = Snd.GSanadID LEFT OUTER JOIN
    dbo.CurrencyType AS CT ON RA.GCurrencyTypeID = CT.GCurrencyTypeID";
            // The referenced lookup tables must already exist when this runs, since a view's
            // definition is checked against them at this point.
            this.ExecuteCommand(x);

            // Removes the row physically by its GUID. Calling it with a GUID that matches no row
            // changes nothing and raises no error.
            x = @"CREATE PROCEDURE [dbo].[usp_ReceiptAssetsDelete]
(
	@GReceiptAssetsID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[ReceiptAssets]
WHERE
	[GReceiptAssetsID] = @GReceiptAssetsID";
            // SET NOCOUNT ON in these procedures suppresses the row-count messages, so callers get
            // no affected-row count back from them.
            this.ExecuteCommand(x);

            // Parameters from ReceiptAssetsDesc1 onward have defaults and may be omitted by
            // callers; the earlier ones must be passed. Passing NULL for a column declared NOT
            // NULL, such as CreatedDate or OkDate, makes the insert fail.
            x = @"CREATE PROCEDURE [dbo].[usp_ReceiptAssetsInsert]
(
    @ReceiptAssetsNo nchar(10),
    @ReceiptAssetsDate nchar(10),
    @ReceiptAssetsTime nvarchar(5),
    @ReceiptAssetsDesc nvarchar(150),
    @RegDate nchar(10),
    @FinancialYear int,
    @FinalStatusCode tinyint,
    @CreatedDate char(10),
    @LastUpdatedDate char(10),
    @OkDate char(10),
    @AtfNo nvarchar(10),
    @OtherCost decimal(18, 0),
    @Discount decimal(18, 0),
    @Tax decimal(18, 0),
    @GCompanyID uniqueidentifier,
    @GInvID uniqueidentifier,
    @GCustID uniqueidentifier,
    @GCreatedBy uniqueidentifier,
    @GLastUpdatedBy uniqueidentifier,
    @GOkBy uniqueidentifier,
    @GMoinId uniqueidentifier,
    @GTafzil5Id uniqueidentifier,
    @GTafzil6Id uniqueidentifier,
    @GAccId uniqueidentifier,
    @GInvTafzilId uniqueidentifier,
    @GInvTafzilId5 uniqueidentifier,
    @GInvTafzilId6 uniqueidentifier,
    @GBillStockID uniqueidentifier,
    @ReciveKindCode tinyint,
    @GSanadID uniqueidentifier,
    @ReceiptAssetsDesc1 nvarchar(500) = '',
    @ReceiptAssetsDesc2 nvarchar(500) = '',
    @ReceiptAssetsDesc3 nvarchar(500) = '',
    @ReceiptAssetsDesc4 nvarchar(500) = '',
    @ReceiptAssetsDesc5 nvarchar(500) = '',
    @TahvilGirande nvarchar(200) = '',
    @TahvilDahande nvarchar(200) = '',
    @GCurrencyTypeID uniqueidentifier = NULL,
    @CurrencyRate money = 0,
    @IsLegal bit = 0,
    @MashmolKindCode int = 0,
    @PishPardakhtPrice decimal(18, 0) = 0,
	@GPishPardakhtAccId uniqueidentifier = NULL,
	@GPishPardakhtTafzilId uniqueidentifier = NULL,
	@GPishPardakhtTafzilId5 uniqueidentifier = NULL,
	@GPishPardakhtTafzilId6 uniqueidentifier = NULL,
    @DiscountPercent decimal(18, 2) = 0
)
AS
SET NOCOUNT ON
DECLARE @GReceiptAssetsID uniqueidentifier
SET @GReceiptAssetsID = NEWID()
INSERT INTO [ReceiptAssets] (
    [ReceiptAssetsNo],
    [ReceiptAssetsDate],
    [ReceiptAssetsTime],
    [ReceiptAssetsDesc],
    [RegDate],
    [FinancialYear],
    [FinalStatusCode],
    [CreatedDate],
    [LastUpdatedDate],
    [OkDate],
    [AtfNo],
    [OtherCost],
    [Discount],
    [DiscountPercent],
    [Tax],
    [GReceiptAssetsID],
    [GCompanyID],
    [GInvID],
    [GCustID],
    [GCreatedBy],
    [GLastUpdatedBy],
    [GOkBy],
    [GMoinId],
    [GTafzil5Id],
    [GTafzil6Id],
    [GAccId],
    [GInvTafzilId],
    [GInvTafzilId5],
    [GInvTafzilId6],
    [GBillStockID],
    [ReciveKindCode],
    [GSanadID],
    [ReceiptAssetsDesc1],
    [ReceiptAssetsDesc2],
    [ReceiptAssetsDesc3],
    [ReceiptAssetsDesc4],
    [ReceiptAssetsDesc5],
    [TahvilGirande],
    [TahvilDahande],
    [GCurrencyTypeID],
    [CurrencyRate],
    [IsLegal],
    [MashmolKindCode],
    [SentStatusCode],
    [PishPardakhtPrice],
	[GPishPardakhtAccId],
	[GPishPardakhtTafzilId],
	[GPishPardakhtTafzilId5],
	[GPishPardakhtTafzilId6]
) VALUES (
    @ReceiptAssetsNo,
    @ReceiptAssetsDate,
    @ReceiptAssetsTime,
    @ReceiptAssetsDesc,
    @RegDate,
    @FinancialYear,
    @FinalStatusCode,
    @CreatedDate,
    @LastUpdatedDate,
    @OkDate,
    @AtfNo,
    @OtherCost,
    @Discount,
    @DiscountPercent,
    @Tax,
    @GReceiptAssetsID,
    @GCompanyID,
    @GInvID,
    @GCustID,
    @GCreatedBy,
    @GLastUpdatedBy,
    @GOkBy,
    @GMoinId,
    @GTafzil5Id,
    @GTafzil6Id,
    @GAccId,
    @GInvTafzilId,
    @GInvTafzilId5,
    @GInvTafzilId6,
    @GBillStockID,
    @ReciveKindCode,
    @GSanadID,
    @ReceiptAssetsDesc1,
    @ReceiptAssetsDesc2,
    @ReceiptAssetsDesc3,
    @ReceiptAssetsDesc4,
    @ReceiptAssetsDesc5,
    @TahvilGirande,
    @TahvilDahande,
    @GCurrencyTypeID,
    @CurrencyRate,
    @IsLegal,
    @MashmolKindCode,
    NULL,
    @PishPardakhtPrice,
	@GPishPardakhtAccId,
	@GPishPardakhtTafzilId,
	@GPishPardakhtTafzilId5,
	@GPishPardakhtTafzilId6
)
SELECT @GReceiptAssetsID AS GReceiptAssetsID";
            // The procedure generates the key itself with NEWID instead of relying on the column
            // default, so it can return the new GUID as a one-row result set named
            // GReceiptAssetsID. SentStatusCode is always written as NULL, and DeletedBy and
            // DeletedDate are not listed, so they start as NULL.
            this.ExecuteCommand(x);

            // Reads through the view so that the joined names and codes come back with the row.
            // Because the GUID is the primary key, the result has zero or one row.
            x = @"CREATE PROCEDURE [dbo].[usp_ReceiptAssetsSelect] (
	@GReceiptAssetsID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT
	*
FROM
	[View_ReceiptAssets]
WHERE
	[GReceiptAssetsID] = @GReceiptAssetsID";
            // Zero rows means no receipt has that GUID.
            this.ExecuteCommand(x);

            // Returns the whole view with no filter and no ORDER BY, so row order is not
            // guaranteed.
            x = @"CREATE PROCEDURE [dbo].[usp_ReceiptAssetsSelectAll] AS
SET NOCOUNT ON
SELECT
	*
FROM
	[View_ReceiptAssets]";
            // Both select procedures read the view, so they can be created only after the ALTER
            // VIEW above has run.
            this.ExecuteCommand(x);

            // Overwrites every editable column in the row matched by GReceiptAssetsID with the
            // passed values, including creation fields. An omitted optional parameter therefore
            // resets its column to that parameter's default rather than keeping the stored value.
            x = @"CREATE PROCEDURE [dbo].[usp_ReceiptAssetsUpdate]
(
    @ReceiptAssetsNo nchar(10),
    @ReceiptAssetsDate nchar(10),
    @ReceiptAssetsTime nvarchar(5),
    @ReceiptAssetsDesc nvarchar(150),
    @RegDate nchar(10),
    @FinancialYear int,
    @FinalStatusCode tinyint,
    @CreatedDate char(10),
    @LastUpdatedDate char(10),
    @OkDate char(10),
    @AtfNo nvarchar(10),
    @OtherCost decimal(18, 0),
    @Discount decimal(18, 0),
    @Tax decimal(18, 0),
    @GReceiptAssetsID uniqueidentifier,
    @GCompanyID uniqueidentifier,
    @GInvID uniqueidentifier,
    @GCustID uniqueidentifier,
    @GCreatedBy uniqueidentifier,
    @GLastUpdatedBy uniqueidentifier,
    @GOkBy uniqueidentifier,
    @GMoinId uniqueidentifier,
    @GTafzil5Id uniqueidentifier,
    @GTafzil6Id uniqueidentifier,
    @GAccId uniqueidentifier,
    @GInvTafzilId uniqueidentifier,
    @GInvTafzilId5 uniqueidentifier,
    @GInvTafzilId6 uniqueidentifier,
    @GBillStockID uniqueidentifier,
    @ReciveKindCode tinyint,
    @GSanadID uniqueidentifier,
    @ReceiptAssetsDesc1 nvarchar(500) = '',
    @ReceiptAssetsDesc2 nvarchar(500) = '',
    @ReceiptAssetsDesc3 nvarchar(500) = '',
    @ReceiptAssetsDesc4 nvarchar(500) = '',
    @ReceiptAssetsDesc5 nvarchar(500) = '',
    @TahvilGirande nvarchar(200) = '',
    @TahvilDahande nvarchar(200) = '',
    @GCurrencyTypeID uniqueidentifier = NULL,
    @CurrencyRate money = 0,
    @IsLegal bit = 0,
    @MashmolKindCode int = 0,
    @PishPardakhtPrice decimal(18, 0) = 0,
	@GPishPardakhtAccId uniqueidentifier = NULL,
	@GPishPardakhtTafzilId uniqueidentifier = NULL,
	@GPishPardakhtTafzilId5 uniqueidentifier = NULL,
	@GPishPardakhtTafzilId6 uniqueidentifier = NULL,
    @DiscountPercent decimal(18, 2) = 0
)
AS
SET NOCOUNT ON
UPDATE
    [ReceiptAssets]
SET
    [ReceiptAssetsNo] = @ReceiptAssetsNo,
    [ReceiptAssetsDate] = @ReceiptAssetsDate,
    [ReceiptAssetsTime] = @ReceiptAssetsTime,
    [ReceiptAssetsDesc] = @ReceiptAssetsDesc,
    [RegDate] = @RegDate,
    [FinancialYear] = @FinancialYear,
    [FinalStatusCode] = @FinalStatusCode,
    [CreatedDate] = @CreatedDate,
    [LastUpdatedDate] = @LastUpdatedDate,
    [OkDate] = @OkDate,
    [AtfNo] = @AtfNo,
    [OtherCost] = @OtherCost,
    [Discount] = @Discount,
    [DiscountPercent] = @DiscountPercent,
    [Tax] = @Tax,
    [GCompanyID] = @GCompanyID,
    [GInvID] = @GInvID,
    [GCustID] = @GCustID,
    [GCreatedBy] = @GCreatedBy,
    [GLastUpdatedBy] = @GLastUpdatedBy,
    [GOkBy] = @GOkBy,
    [GMoinId] = @GMoinId,
    [GTafzil5Id] = @GTafzil5Id,
    [GTafzil6Id] = @GTafzil6Id,
    [GAccId] = @GAccId,
    [GInvTafzilId] = @GInvTafzilId,
    [GInvTafzilId5] = @GInvTafzilId5,
    [GInvTafzilId6] = @GInvTafzilId6,
    [GBillStockID] = @GBillStockID,
    [ReciveKindCode] = @ReciveKindCode,
    [GSanadID] = @GSanadID,
    [ReceiptAssetsDesc1] = @ReceiptAssetsDesc1,
    [ReceiptAssetsDesc2] = @ReceiptAssetsDesc2,
    [ReceiptAssetsDesc3] = @ReceiptAssetsDesc3,
    [ReceiptAssetsDesc4] = @ReceiptAssetsDesc4,
    [ReceiptAssetsDesc5] = @ReceiptAssetsDesc5,
    [TahvilGirande] = @TahvilGirande,
    [TahvilDahande] = @TahvilDahande,
    [GCurrencyTypeID] = @GCurrencyTypeID,
    [CurrencyRate] = @CurrencyRate,
    [IsLegal] = @IsLegal,
    [MashmolKindCode] = @MashmolKindCode,
    [SentStatusCode] = NULL,
    [PishPardakhtPrice] = @PishPardakhtPrice,
	[GPishPardakhtAccId] = @GPishPardakhtAccId,
	[GPishPardakhtTafzilId] = @GPishPardakhtTafzilId,
	[GPishPardakhtTafzilId5] = @GPishPardakhtTafzilId5,
	[GPishPardakhtTafzilId6] = @GPishPardakhtTafzilId6
WHERE
    [GReceiptAssetsID] = @GReceiptAssetsID";
            // SentStatusCode is reset to NULL on every update, the same as on insert. An unmatched
            // GUID updates zero rows without error, and a number that clashes within its year is
            // rejected by the unique index.
            this.ExecuteCommand(x);
        }
    }
}
