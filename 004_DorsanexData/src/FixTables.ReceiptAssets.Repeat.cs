/*
 * Builds the database objects for asset-receipt records in a fixed order: the table, then its
 * column defaults, then a renumbering pass and a unique index on the number per financial year,
 * then a joined reporting view, and last the delete, insert, select and update procedures. Every
 * step is a T-SQL script passed to ExecuteCommand one after another. Later steps rely on earlier
 * ones. The defaults and index need the table, and the unique index can only be built once no
 * (number, year) pair repeats. The select procedures read from the view.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Assigns each script to the single local sql and hands it to ExecuteCommand immediately,
        /// so every statement is sent separately and in source order.
        /// </summary>
        private void RecieptAssets()
        {
            // The clustered primary key is the uniqueidentifier GReceiptAssetsID, not the IDENTITY
            // column ReceiptAssetsID. Rows are found by the guid everywhere below, and
            // ReceiptAssetsID only serves as a final tie-breaker when renumbering. Dates are
            // stored as nvarchar(10) text, so any ordering on them is string ordering.
            var sql = @"CREATE TABLE [dbo].[ReceiptAssets](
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
            ExecuteCommand(sql);
            // Defaults cover only inserts that leave these columns out: a fresh guid, status and
            // kind codes of 1, and 0 for the NOT NULL money columns. The insert procedure below
            // passes explicit values for all of them, so these defaults take effect only for rows
            // written some other way.
            sql = @"ALTER TABLE [dbo].[ReceiptAssets] ADD  CONSTRAINT [DF_ReceiptAssets_GReceiptAssetsID]  DEFAULT (newid()) FOR [GReceiptAssetsID]
ALTER TABLE [dbo].[ReceiptAssets] ADD  CONSTRAINT [DF_ReceiptAssets_FinalStatusCode]  DEFAULT ((1)) FOR [FinalStatusCode]
ALTER TABLE [dbo].[ReceiptAssets] ADD  CONSTRAINT [DF_ReceiptAssets_ReciveKindCode]  DEFAULT ((1)) FOR [ReciveKindCode]
ALTER TABLE [dbo].[ReceiptAssets] ADD  CONSTRAINT [DF_ReceiptAssets_MashmolKindCode]  DEFAULT ((0)) FOR [MashmolKindCode]
ALTER TABLE [dbo].[ReceiptAssets] ADD  CONSTRAINT [DF_ReceiptAssets_PishPardakhtPrice]  DEFAULT ((0)) FOR [PishPardakhtPrice]
ALTER TABLE [dbo].[ReceiptAssets] ADD  CONSTRAINT [DF_ReceiptAssets_DiscountPercent]  DEFAULT ((0)) FOR [DiscountPercent]
ALTER TABLE [dbo].[ReceiptAssets] ADD  CONSTRAINT [DF_ReceiptAssets_Discount]  DEFAULT ((0)) FOR [Discount]
ALTER TABLE [dbo].[ReceiptAssets] ADD  CONSTRAINT [DF_ReceiptAssets_OtherCost]  DEFAULT ((0)) FOR [OtherCost]
ALTER TABLE [dbo].[ReceiptAssets] ADD  CONSTRAINT [DF_ReceiptAssets_Tax]  DEFAULT ((0)) FOR [Tax]";
            ExecuteCommand(sql);
            // Runs only when some (ReceiptAssetsNo, FinancialYear) pair appears more than once.
            // When it does, it rewrites the number of every row in every year, not just the
            // duplicated ones. Each number becomes the row's position within its financial year,
            // ordered by date text, then old number, then ReceiptAssetsID, and zero-padded to six
            // characters. For example, three rows in one year dated "1400/01/05", "1400/01/02" and
            // "1400/01/02" with numbers 7 and 3 on the two same-day rows become 000001 (date
            // 01/02, no 3), 000002 (date 01/02, no 7) and 000003.
            sql = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[ReceiptAssets] GROUP BY ReceiptAssetsNo, FinancialYear HAVING COUNT(*) > 1)
BEGIN
	UPDATE ReceiptAssets SET ReceiptAssetsNo = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM ReceiptAssets INNER JOIN (
		SELECT GReceiptAssetsID, ROW_NUMBER() OVER (PARTITION BY FinancialYear ORDER BY ReceiptAssetsDate, ReceiptAssetsNo, ReceiptAssetsID) AS NID
		FROM ReceiptAssets) AS PPT ON ReceiptAssets.GReceiptAssetsID = PPT.GReceiptAssetsID
END";
            ExecuteCommand(sql);
            // The unique pair means the same receipt number may repeat across financial years but
            // not within one. An insert or update that repeats a number within a year fails
            // against this index. Creating the index fails while duplicates exist, which is why
            // the renumbering pass runs first.
            sql = @"CREATE UNIQUE NONCLUSTERED INDEX IX_ReceiptAssetsNo ON dbo.ReceiptAssets
	(
	ReceiptAssetsNo,
	FinancialYear
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sql);
            // Creates a one-column placeholder view so that the next script can give the real
            // definition through ALTER VIEW.
            sql = @"CREATE VIEW View_ReceiptAssets AS SELECT 1 AS Id";
            ExecuteCommand(sql);
            // Every lookup is a LEFT OUTER JOIN, so a receipt whose foreign guid is NULL or
            // matches nothing still appears, with NULLs in the joined name and code columns.
            // tblSubDetailGroup is joined three times: for the customer and for the two Tafzil
            // columns, 5 and 6. TUA_User is also joined three times, for the creator, the last
            // updater and the approver (GOkBy). Each copy has its own alias, so the matching
            // columns are renamed to stay distinct.
            sql = @"ALTER VIEW [dbo].[View_ReceiptAssets] AS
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
            ExecuteCommand(sql);
            // Removes the row outright by its guid. A guid that matches nothing deletes nothing
            // and raises no error.
            sql = @"CREATE PROCEDURE [dbo].[usp_ReceiptAssetsDelete]
(
	@GReceiptAssetsID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[ReceiptAssets]
WHERE
	[GReceiptAssetsID] = @GReceiptAssetsID";
            ExecuteCommand(sql);
            // Parameters without a default must always be supplied. The ones with defaults may be
            // left out and then store '' for the text columns, NULL for the guid columns and 0 for
            // the numbers. The date parameters are char or nchar and the status and kind codes are
            // tinyint, while the columns are nvarchar and int. Values are converted when they are
            // stored.
            sql = @"CREATE PROCEDURE [dbo].[usp_ReceiptAssetsInsert]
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
            // The procedure generates the new guid itself with NEWID() instead of relying on the
            // column default. That is why it can return the guid in the final one-row, one-column
            // result, which callers read to learn the key of the new row. SentStatusCode is always
            // written as NULL.
            ExecuteCommand(sql);
            // Returns the view row for one guid, so the result carries the joined lookup names
            // alongside the stored columns. An unknown guid yields an empty result set.
            sql = @"CREATE PROCEDURE [dbo].[usp_ReceiptAssetsSelect] (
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
            ExecuteCommand(sql);
            // Returns the whole view with no filter or ordering, so row order is whatever the
            // server produces.
            sql = @"CREATE PROCEDURE [dbo].[usp_ReceiptAssetsSelectAll] AS
SET NOCOUNT ON
SELECT
	*
FROM
	[View_ReceiptAssets]";
            ExecuteCommand(sql);
            // Overwrites every column except the two keys with the supplied values. An optional
            // parameter that is left out resets its column to the default ('' , NULL or 0) rather
            // than keeping the current value. CreatedDate and GCreatedBy are also overwritten, so
            // a caller has to pass the existing creation values back to preserve them.
            // SentStatusCode is set back to NULL on every update. A guid that matches no row
            // updates nothing and raises no error.
            sql = @"CREATE PROCEDURE [dbo].[usp_ReceiptAssetsUpdate]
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
            // Creating the update procedure is the last step. Its changes are limited to rows
            // keyed by GReceiptAssetsID, like the delete and select procedures.
            ExecuteCommand(sql);
        }
    }
}
