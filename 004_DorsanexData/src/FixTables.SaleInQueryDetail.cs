/*
 * Builds and upgrades the storage for inquiry detail lines by sending a fixed sequence of T-SQL
 * batches through ExecuteCommand, one after another. First come the line and status tables, then
 * columns added later with their defaults and backfills, then the seeded status rows, then the
 * view that joins each line to its item, award item, unit, currency, attribute, approver and
 * summed element costs. The procedures are made last because they read that view or those columns.
 * Views and procedures are first created as stubs and then altered, so the final definitions
 * always run as ALTER statements against objects that exist.
 */
namespace Dorsanex.Data
{
    using System.Data.SqlClient;


    public partial class FixTables
    {
        private void SaleInQueryDetail()
        {
            // The UPIF unique constraint allows one line per (master, item, Descript). SQL Server
            // treats NULLs as equal in a unique constraint, so two lines of one master with the
            // same item and a NULL Descript also collide. Amounts and prices are stored as
            // decimal(18, 0), so they hold whole numbers, while quantities keep 8 decimal places.
            string Qry = "CREATE TABLE [dbo].[SaleInQueryDetail](\r\n	[SaleInQueryDetailID] [int] IDENTITY(1,1) NOT NULL,\r\n	[GSaleInQueryDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n	[GSaleInQueryMasterID] [uniqueidentifier] NULL,\r\n	[Quantity] [decimal](20, 8) NULL,\r\n	[UnitPrice] [decimal](18, 0) NOT NULL,\r\n	[SecUnitQuantity] [decimal](20, 8) NULL,\r\n	[SecUnitPrice] [decimal](18, 0) NULL,\r\n	[GCompanyID] [uniqueidentifier] NULL,\r\n	[OtherCost] [decimal](18, 0) NULL,\r\n	[Discount] [decimal](18, 0) NULL,\r\n	[GKalaID] [uniqueidentifier] NULL,\r\n	[GKalaSecUnitID] [uniqueidentifier] NULL,\r\n	[Descript] [nvarchar](100) NULL,\r\n	[SefareshNo] [nvarchar](50) NULL,\r\n	[RadyabiNo] [nvarchar](50) NULL,\r\n	[GAwardKalaID] [uniqueidentifier] NULL,\r\n	[AwardAmount] [decimal](20, 8) NULL,\r\n	[SaleInQueryDetailStatusCode] [tinyint] NOT NULL,\r\n	[CanChangeAward] [bit] NOT NULL,\r\n CONSTRAINT [PK_SaleInQueryDetail] PRIMARY KEY CLUSTERED \r\n(\r\n	[SaleInQueryDetailID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY],\r\n CONSTRAINT [UPIF] UNIQUE NONCLUSTERED \r\n(\r\n	[GSaleInQueryMasterID] ASC,\r\n	[GKalaID] ASC,\r\n	[Descript] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            this.ExecuteCommand(Qry);

            // This is the lookup table for SaleInQueryDetailStatusCode. The view inner-joins to
            // it, so a line whose code has no row here drops out of the view.
            Qry = "CREATE TABLE [dbo].[SaleInQueryDetailStatus](\r\n	[SaleInQueryDetailStatusCode] [tinyint] NOT NULL,\r\n	[SaleInQueryDetailStatusName] [nvarchar](50) NOT NULL,\r\n CONSTRAINT [PK_SaleInQueryDetailStatus] PRIMARY KEY CLUSTERED \r\n(\r\n	[SaleInQueryDetailStatusCode] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            this.ExecuteCommand(Qry);

            // Adding a NOT NULL column with a default makes SQL Server fill existing rows with
            // NEWID(), so the column can be added to a populated table.
            Qry = "ALTER TABLE dbo.SaleInQueryDetail ADD UniqueId uniqueidentifier NOT NULL CONSTRAINT DF_SaleInQueryDetail_UniqueId DEFAULT NEWID()";
            this.ExecuteCommand(Qry);

            // This is a backfill pass: any row whose UniqueId is still null or the zero GUID gets
            // a fresh NEWID(). Rows that already have a value are left alone.
            Qry = "UPDATE dbo.SaleInQueryDetail SET UniqueId = NEWID() WHERE ISNULL(UniqueId, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'";
            this.ExecuteCommand(Qry);

            // These defaults make a line with no status start at code 1 and be award-editable.
            // Code 1 is one of the seeded status rows, so such lines still appear in the view.
            Qry = "ALTER TABLE [dbo].[SaleInQueryDetail] ADD  CONSTRAINT [DF_SaleInQueryDetail_GSaleInQueryDetailID]  DEFAULT (newid()) FOR [GSaleInQueryDetailID]\r\nALTER TABLE [dbo].[SaleInQueryDetail] ADD  CONSTRAINT [DF_SaleInQueryDetail_SaleInQueryDetailStatusCode]  DEFAULT ((1)) FOR [SaleInQueryDetailStatusCode]\r\nALTER TABLE [dbo].[SaleInQueryDetail] ADD  CONSTRAINT [DF_SaleInQueryDetail_CanChangeAward]  DEFAULT ((1)) FOR [CanChangeAward]";
            this.ExecuteCommand(Qry);

            // The currency columns are NOT NULL with default 0, so existing rows get 0 and inserts
            // may omit them. The date columns are stored as nvarchar text, not as date types.
            Qry = "ALTER TABLE dbo.SaleInQueryDetail ADD\r\n	EstelamNo nvarchar(20) NULL,\r\n	EstelamDate nvarchar(10) NULL,\r\n	EstelamAnswerDate nvarchar(10) NULL,\r\n	GCurrencyTypeID uniqueidentifier NULL,\r\n	CurrencyRate money NOT NULL CONSTRAINT DF_SaleInQueryDetail_CurrencyRate DEFAULT 0,\r\n	CurrencyPrice money NOT NULL CONSTRAINT DF_SaleInQueryDetail_CurrencyPrice DEFAULT 0";
            this.ExecuteCommand(Qry);

            Qry = "ALTER TABLE dbo.SaleInQueryDetail ADD GAttributeDetailID uniqueidentifier NULL";
            this.ExecuteCommand(Qry);

            Qry = "ALTER TABLE dbo.SaleInQueryDetail ADD\r\n	OkBy uniqueidentifier NULL,\r\n	OkDate nvarchar(50) NULL,\r\n	OkDesc nvarchar(250) NULL,\r\n	ReasonOkNokDesc nvarchar(250) NULL,\r\n	FaniExpireDate nvarchar(10) NULL,\r\n	MaliExpireDate nvarchar(10) NULL,\r\n	MohlatTahvilDate nvarchar(10) NULL,\r\n	MainTahvilDate nvarchar(10) NULL,\r\n	PenaltyPercent decimal(18, 8) NULL,\r\n	PenaltyPrice decimal(18, 0) NULL";
            this.ExecuteCommand(Qry);

            // RowId starts at 0 for existing rows. The next statement uses 0 as the marker for
            // rows that still need numbering.
            Qry = "ALTER TABLE dbo.SaleInQueryDetail ADD RowId int NOT NULL CONSTRAINT DF_SaleInQueryDetail_RowId DEFAULT 0";
            this.ExecuteCommand(Qry);

            // This numbers the lines of each master 1, 2, 3... in identity order and writes the
            // number only where RowId is still 0. For example, master A with SaleInQueryDetailID
            // 7, 9 and 12 gets RowId 1, 2 and 3. The numbering is computed over all rows of the
            // master, so a row keeps its position even when its neighbours were numbered earlier.
            Qry = "UPDATE SaleInQueryDetail SET RowId = NewRowId\r\nFROM SaleInQueryDetail INNER JOIN\r\n	(SELECT GSaleInQueryDetailID, ROW_NUMBER() OVER (PARTITION BY GSaleInQueryMasterID ORDER BY SaleInQueryDetailID) AS NewRowId\r\n	 FROM SaleInQueryDetail) AS PFD ON PFD.GSaleInQueryDetailID = SaleInQueryDetail.GSaleInQueryDetailID\r\nWHERE RowId = 0";
            this.ExecuteCommand(Qry);

            // This seeds status codes 1 to 6 in one batch. Code 1 is the column default set above.
            // The procedures write these codes, and the view shows their names.
            Qry = "INSERT INTO [SaleInQueryDetailStatus] ([SaleInQueryDetailStatusCode], [SaleInQueryDetailStatusName]) VALUES (1, N'ثبت شده')\r\nINSERT INTO [SaleInQueryDetailStatus] ([SaleInQueryDetailStatusCode], [SaleInQueryDetailStatusName]) VALUES (2, N'تائید-تولید')\r\nINSERT INTO [SaleInQueryDetailStatus] ([SaleInQueryDetailStatusCode], [SaleInQueryDetailStatusName]) VALUES (3, N'تائید-موجود')\r\nINSERT INTO [SaleInQueryDetailStatus] ([SaleInQueryDetailStatusCode], [SaleInQueryDetailStatusName]) VALUES (4, N'ارسال به تولید')\r\nINSERT INTO [SaleInQueryDetailStatus] ([SaleInQueryDetailStatusCode], [SaleInQueryDetailStatusName]) VALUES (5, N'پیش فاکتور')\r\nINSERT INTO [SaleInQueryDetailStatus] ([SaleInQueryDetailStatusCode], [SaleInQueryDetailStatusName]) VALUES (6, N'فاکتور')";
            this.ExecuteCommand(Qry);

            // This stub only makes the view exist. The real column list is applied by the ALTER
            // that follows.
            Qry =
@"CREATE VIEW [dbo].[View_SaleInQueryDetail]
AS
SELECT * FROM SaleInQueryDetail";
            this.ExecuteCommand(Qry);

            // Item, status and detail rows are inner-joined, so a line whose GKalaID is missing
            // from View_KalaService is not returned. The other lookups are outer joins and yield
            // NULLs. The OtherCost and Discount shown here come from the element table, not from
            // the line's own columns. T1 sums ElementPrice per line by the SaleElement
            // CalcKindCode: code 3 goes to OtherCost, code 4 to Discount, and other codes add 0.
            // For example, elements (3, 100), (3, 50) and (4, 20) give OtherCost 150 and Discount
            // 20. A line with no elements gets 0 from ISNULL.
            Qry =
@"ALTER VIEW [dbo].[View_SaleInQueryDetail]
AS
SELECT Srd.SaleInQueryDetailID, Srd.GSaleInQueryDetailID, Srd.GSaleInQueryMasterID, Srd.Quantity, Srd.GKalaID, Srd.UnitPrice, Srd.GKalaSecUnitID,
    Srd.SecUnitQuantity, Srd.SecUnitPrice, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.KalaDesc, Srd.Descript, Kala.KalaDesc2, Kala.KalaDesc3,
	Kala.KalaDesc4, ISNULL(T1.OtherCost, 0) AS OtherCost, ISNULL(T1.Discount, 0) AS Discount, Su.SecUnitName, Su.SecUnitAmt, Su.MainUnitAmt, Srd.RowId,
	Srd.SefareshNo, Srd.RadyabiNo, Srd.GAwardKalaID, Srd.AwardAmount, AwKala.KalaNo AS AwardKalaNo, AwKala.KalaName AS AwardKalaName, AwKala.vahed1 AS AwardVahed1,
	Kala.GroupCode, Kala.GroupName, Kala.FaniNo, Kala.PeygiriNo, Kala.SCALE, Kala.barCode, Kala.IranCode, Kala.GroupID, AwKala.GroupID AS AwGroupId,
	Srd.SaleInQueryDetailStatusCode, Srds.SaleInQueryDetailStatusName, Srd.CanChangeAward, Srd.UniqueId, EstelamNo, EstelamDate, EstelamAnswerDate,
	Srd.GCurrencyTypeID, Cp.CurrencyTypeName, CurrencyRate, CurrencyPrice, Srd.GAttributeDetailID, Atd.AttributeDetailCode,	Atd.AttributeDetailValue,
	Atd.AttributeDetailDesc1, Atd.AttributeDetailDesc2, Atd.AttributeDetailDesc3, Atd.AttributeDetailDesc4, Srd.OkBy, Srd.OkDate, Srd.OkDesc, Srd.ReasonOkNokDesc,
	Srd.FaniExpireDate, Srd.MaliExpireDate, Srd.MohlatTahvilDate, Srd.MainTahvilDate, Srd.PenaltyPercent, Srd.PenaltyPrice, dbo.TUA_User.uName AS OkByName,
	Kala.BrandName, Kala.CountryName, Kala.VarietyName, Kala.ModelKalaName, Kala.GroupName AS KalaGroupName
FROM  dbo.SaleInQueryDetail AS Srd INNER JOIN
    dbo.SaleInQueryDetailStatus AS Srds ON Srd.SaleInQueryDetailStatusCode = Srds.SaleInQueryDetailStatusCode INNER JOIN
    dbo.View_KalaService AS Kala ON Srd.GKalaID = Kala.GKalaID LEFT OUTER JOIN
    dbo.View_KalaService AS AwKala ON Srd.GAwardKalaID = AwKala.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS Su ON Srd.GKalaSecUnitID = Su.GSecUnitID LEFT OUTER JOIN
    dbo.CurrencyType AS Cp ON Srd.GCurrencyTypeID = Cp.GCurrencyTypeID LEFT OUTER JOIN
    dbo.AttributeDetail AS Atd ON Srd.GAttributeDetailID = Atd.GAttributeDetailID LEFT OUTER JOIN
    dbo.TUA_User ON Srd.OkBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
    (SELECT  GSaleInQueryDetailID, SUM(OtherCost) AS OtherCost, SUM(DisCount) AS DisCount
     FROM   (SELECT CASE SaleElement.CalcKindCode WHEN 3 THEN SUM(SaleInQueryDetailElement.ElementPrice) ELSE 0 END AS OtherCost,
                    SaleInQueryDetailElement.GSaleInQueryDetailID, CASE SaleElement.CalcKindCode WHEN 4 THEN SUM(SaleInQueryDetailElement.ElementPrice) ELSE 0 END AS DisCount
             FROM   SaleInQueryDetailElement INNER JOIN SaleElement ON SaleInQueryDetailElement.GElementID = SaleElement.GSaleElementsID
             GROUP BY SaleInQueryDetailElement.GSaleInQueryDetailID, SaleElement.CalcKindCode) AS SRDE
     GROUP BY GSaleInQueryDetailID) AS T1 ON T1.GSaleInQueryDetailID = Srd.GSaleInQueryDetailID";
            this.ExecuteCommand(Qry);

            // This is a stub so the ALTER below always has a procedure to replace.
            Qry =
@"CREATE PROCEDURE [dbo].[usp_SaleInQueryDetailSelectBySaleInQueryMasterID]
AS
SELECT * FROM SaleInQueryDetail";
            this.ExecuteCommand(Qry);

            // This returns the lines of one master through the view, so each line comes with its
            // lookups and element totals. The lines are ordered by the RowId numbering assigned
            // above.
            Qry =
@"ALTER PROCEDURE [dbo].[usp_SaleInQueryDetailSelectBySaleInQueryMasterID]
(
    @GSaleInQueryMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[View_SaleInQueryDetail]
WHERE [GSaleInQueryMasterID] = @GSaleInQueryMasterID
ORDER BY RowId";
            this.ExecuteCommand(Qry);

            Qry =
@"CREATE PROCEDURE [dbo].[usp_SaleInQueryDetailDeleteBySaleInQueryMasterID]
AS
SELECT * FROM SaleInQueryDetail";
            this.ExecuteCommand(Qry);

            // This removes every detail line of the given master. It does not touch
            // SaleInQueryDetailElement.
            Qry =
@"ALTER PROCEDURE [dbo].[usp_SaleInQueryDetailDeleteBySaleInQueryMasterID]
(
    @GSaleInQueryMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
Delete FROM SaleInQueryDetail
WHERE [GSaleInQueryMasterID] = @GSaleInQueryMasterID";
            this.ExecuteCommand(Qry);

            Qry =
@"CREATE PROCEDURE [dbo].[usp_SaleInQueryDetailInsert]
AS
SELECT * FROM SaleInQueryDetail";
            this.ExecuteCommand(Qry);

            // The procedure generates the line's GUID key itself and returns it in the final
            // SELECT, so the caller learns the new key from the result set. RowId and UniqueId
            // come from the caller; nothing here numbers or fills them. Parameters added with the
            // later columns have defaults, so older calls that omit them store status 1,
            // award-editable, empty strings, NULL IDs and zero amounts.
            Qry =
@"ALTER PROCEDURE [dbo].[usp_SaleInQueryDetailInsert]
(
    @GSaleInQueryMasterID uniqueidentifier,
    @UniqueId uniqueidentifier,
    @RowId int,
    @GKalaID uniqueidentifier,
    @Quantity decimal(20, 8),
    @UnitPrice decimal(18, 0),
    @GKalaSecUnitID uniqueidentifier,
    @SecUnitQuantity decimal(20, 8),
    @SecUnitPrice decimal(18, 0),
    @OtherCost decimal(18, 0),
    @Discount decimal(18, 0),
    @GCompanyID uniqueidentifier,
    @Descript nvarchar(500),
    @SefareshNo nvarchar(50),
    @RadyabiNo nvarchar(50),
    @GAwardKalaID uniqueidentifier,
    @AwardAmount decimal(20, 8),
    @SaleInQueryDetailStatusCode tinyint = 1,
    @CanChangeAward bit = 1,
    @EstelamNo nvarchar(20) = '',
	@EstelamDate nvarchar(10) = '',
	@EstelamAnswerDate nvarchar(10) = '',
	@GCurrencyTypeID uniqueidentifier = NULL,
	@CurrencyRate money = 0,
	@CurrencyPrice money = 0,
    @GAttributeDetailID uniqueidentifier = NULL,
	@OkBy uniqueidentifier = NULL,
	@OkDate nvarchar(50) = '',
	@OkDesc nvarchar(250) = '',
	@ReasonOkNokDesc nvarchar(250) = '',
	@FaniExpireDate nvarchar(10) = '',
	@MaliExpireDate nvarchar(10) = '',
	@MohlatTahvilDate nvarchar(10) = '',
	@MainTahvilDate nvarchar(10) = '',
	@PenaltyPercent decimal(18, 8) = 0,
	@PenaltyPrice decimal(18, 0) = 0
)
AS
SET NOCOUNT ON
DECLARE @GSaleInQueryDetailID uniqueidentifier
SET @GSaleInQueryDetailID = NEWID()
INSERT INTO [SaleInQueryDetail] (
    [GSaleInQueryDetailID],
    [GSaleInQueryMasterID],
    [UniqueId],
    [RowId],
    [GKalaID],
    [Quantity],
    [UnitPrice],
    [GKalaSecUnitID],
    [SecUnitQuantity],
    [SecUnitPrice],
    [OtherCost],
    [Discount],
    [GCompanyID],
    [Descript],
    [SefareshNo],
    [RadyabiNo],
    [GAwardKalaID],
    [AwardAmount],
    [SaleInQueryDetailStatusCode],
    [CanChangeAward],
    [EstelamNo],
	[EstelamDate],
	[EstelamAnswerDate],
	[GCurrencyTypeID],
	[CurrencyRate],
	[CurrencyPrice],
    [GAttributeDetailID],
    [OkBy],
    [OkDate],
    [OkDesc],
    [ReasonOkNokDesc],
    [FaniExpireDate],
    [MaliExpireDate],
    [MohlatTahvilDate],
    [MainTahvilDate],
    [PenaltyPercent],
    [PenaltyPrice]
) VALUES (
    @GSaleInQueryDetailID,
    @GSaleInQueryMasterID,
    @UniqueId,
    @RowId,
    @GKalaID,
    @Quantity,
    @UnitPrice,
    @GKalaSecUnitID,
    @SecUnitQuantity,
    @SecUnitPrice,
    @OtherCost,
    @Discount,
    @GCompanyID,
    @Descript,
    @SefareshNo,
    @RadyabiNo,
    @GAwardKalaID,
    @AwardAmount,
    @SaleInQueryDetailStatusCode,
    @CanChangeAward,
    @EstelamNo,
	@EstelamDate,
	@EstelamAnswerDate,
	@GCurrencyTypeID,
	@CurrencyRate,
	@CurrencyPrice,
    @GAttributeDetailID,
    @OkBy,
    @OkDate,
    @OkDesc,
    @ReasonOkNokDesc,
    @FaniExpireDate,
    @MaliExpireDate,
    @MohlatTahvilDate,
    @MainTahvilDate,
    @PenaltyPercent,
    @PenaltyPrice
)
SELECT @GSaleInQueryDetailID AS GSaleInQueryDetailID";
            this.ExecuteCommand(Qry);

            // This first version sets only the status. The ALTER below replaces it with one that
            // also records the approval fields.
            Qry =
@"CREATE PROCEDURE [dbo].[usp_SaleInQueryDetailUpdateStatus]
(
    @GSaleInQueryDetailID uniqueidentifier,
    @SaleInQueryDetailStatusCode tinyint
)
AS
UPDATE [SaleInQueryDetail] SET SaleInQueryDetailStatusCode = @SaleInQueryDetailStatusCode WHERE GSaleInQueryDetailID = @GSaleInQueryDetailID";
            this.ExecuteCommand(Qry);

            // All six columns are overwritten on every call, so passing NULL or an empty string
            // clears a previously stored approver or note. It matches a single line by its GUID
            // key.
            Qry =
@"ALTER PROCEDURE [dbo].[usp_SaleInQueryDetailUpdateStatus]
(
    @GSaleInQueryDetailID uniqueidentifier,
	@OkBy uniqueidentifier,
	@OkDate nvarchar(50),
	@OkDesc nvarchar(250),
	@ReasonOkNokDesc nvarchar(250),
    @SaleInQueryDetailStatusCode tinyint
)
AS
UPDATE [SaleInQueryDetail] SET
    OkBy = @OkBy,
    OkDate = @OkDate,
    OkDesc = @OkDesc,
    ReasonOkNokDesc = @ReasonOkNokDesc,
    SaleInQueryDetailStatusCode = @SaleInQueryDetailStatusCode
WHERE GSaleInQueryDetailID = @GSaleInQueryDetailID";
            this.ExecuteCommand(Qry);

            // This changes the status of every line of the master that carries the given item.
            // Because UPIF keys also on Descript, there can be several such lines.
            Qry =
@"CREATE PROCEDURE [dbo].[usp_SaleInQueryDetailUpdateStatusByKala]
(
    @GSaleInQueryMasterID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @SaleInQueryDetailStatusCode tinyint
)
AS
UPDATE [SaleInQueryDetail] SET SaleInQueryDetailStatusCode = @SaleInQueryDetailStatusCode
WHERE GSaleInQueryMasterID = @GSaleInQueryMasterID AND GKalaID = @GKalaID";
            this.ExecuteCommand(Qry);
        }
    }
}
