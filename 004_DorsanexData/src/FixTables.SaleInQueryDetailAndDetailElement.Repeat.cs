/*
 * Builds the database objects for sale inquiry lines and their per-line price elements by sending
 * fixed T-SQL batches to ExecuteCommand in a set order. SaleInQueryDetail() creates the line table
 * and its status lookup, adds later columns, backfills UniqueId and RowId, seeds the statuses,
 * then defines the line view and the select, delete, insert and status procedures.
 * SaleInQueryDetailElement() creates the element table with its insert, select, update and delete
 * procedures. The two methods are linked by that element table: the line view totals element
 * prices per line, so the element table and SaleElement must exist before the view is altered.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region SaleInQueryDetail

        /// <summary>
        /// Each step depends on the ones before it: columns are added before their defaults and
        /// backfills, and the status rows are seeded before the view, whose inner join on the
        /// status table hides lines whose code has no status row.
        /// </summary>
        void SaleInQueryDetail()
        {
            // The UPIF constraint allows one line per master, Kala and Descript. SQL Server treats
            // NULLs in a unique constraint as equal, so a master can hold only one line for a
            // given Kala with a NULL Descript.
            string sql = @"CREATE TABLE [dbo].[SaleInQueryDetail](
	[SaleInQueryDetailID] [int] IDENTITY(1,1) NOT NULL,
	[GSaleInQueryDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GSaleInQueryMasterID] [uniqueidentifier] NULL,
	[Quantity] [decimal](20, 8) NULL,
	[UnitPrice] [decimal](18, 0) NOT NULL,
	[SecUnitQuantity] [decimal](20, 8) NULL,
	[SecUnitPrice] [decimal](18, 0) NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[OtherCost] [decimal](18, 0) NULL,
	[Discount] [decimal](18, 0) NULL,
	[GKalaID] [uniqueidentifier] NULL,
	[GKalaSecUnitID] [uniqueidentifier] NULL,
	[Descript] [nvarchar](100) NULL,
	[SefareshNo] [nvarchar](50) NULL,
	[RadyabiNo] [nvarchar](50) NULL,
	[GAwardKalaID] [uniqueidentifier] NULL,
	[AwardAmount] [decimal](20, 8) NULL,
	[SaleInQueryDetailStatusCode] [tinyint] NOT NULL,
	[CanChangeAward] [bit] NOT NULL,
 CONSTRAINT [PK_SaleInQueryDetail] PRIMARY KEY CLUSTERED
(
	[SaleInQueryDetailID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY],
 CONSTRAINT [UPIF] UNIQUE NONCLUSTERED
(
	[GSaleInQueryMasterID] ASC,
	[GKalaID] ASC,
	[Descript] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);
            // Lookup for SaleInQueryDetailStatusCode. Codes are tinyint, so they range from 0 to
            // 255.
            sql = @"CREATE TABLE [dbo].[SaleInQueryDetailStatus](
	[SaleInQueryDetailStatusCode] [tinyint] NOT NULL,
	[SaleInQueryDetailStatusName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_SaleInQueryDetailStatus] PRIMARY KEY CLUSTERED
(
	[SaleInQueryDetailStatusCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);
            // Because the column is NOT NULL with a NEWID() default, every existing row receives
            // its own value when the column is added.
            sql = "ALTER TABLE dbo.SaleInQueryDetail ADD UniqueId uniqueidentifier NOT NULL CONSTRAINT DF_SaleInQueryDetail_UniqueId DEFAULT NEWID()";
            ExecuteCommand(sql);
            // Gives a fresh NEWID() to any row whose UniqueId matches the value in the WHERE
            // clause. ISNULL makes a NULL UniqueId match as well.
            sql = "UPDATE dbo.SaleInQueryDetail SET UniqueId = NEWID() WHERE ISNULL(UniqueId, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'";
            ExecuteCommand(sql);
            // New lines default to status 1, which matches the first seeded status row.
            // CanChangeAward defaults to 1, and GSaleInQueryDetailID gets a new GUID when none is
            // supplied.
            sql = @"ALTER TABLE [dbo].[SaleInQueryDetail] ADD  CONSTRAINT [DF_SaleInQueryDetail_GSaleInQueryDetailID]  DEFAULT (newid()) FOR [GSaleInQueryDetailID]
ALTER TABLE [dbo].[SaleInQueryDetail] ADD  CONSTRAINT [DF_SaleInQueryDetail_SaleInQueryDetailStatusCode]  DEFAULT ((1)) FOR [SaleInQueryDetailStatusCode]
ALTER TABLE [dbo].[SaleInQueryDetail] ADD  CONSTRAINT [DF_SaleInQueryDetail_CanChangeAward]  DEFAULT ((1)) FOR [CanChangeAward]";
            ExecuteCommand(sql);
            // CurrencyRate and CurrencyPrice are NOT NULL with default 0, so existing rows take 0.
            // The Estelam dates are stored as nvarchar(10) strings, not date types.
            sql = @"ALTER TABLE dbo.SaleInQueryDetail ADD
	EstelamNo nvarchar(20) NULL,
	EstelamDate nvarchar(10) NULL,
	EstelamAnswerDate nvarchar(10) NULL,
	GCurrencyTypeID uniqueidentifier NULL,
	CurrencyRate money NOT NULL CONSTRAINT DF_SaleInQueryDetail_CurrencyRate DEFAULT 0,
	CurrencyPrice money NOT NULL CONSTRAINT DF_SaleInQueryDetail_CurrencyPrice DEFAULT 0";
            ExecuteCommand(sql);
            sql = "ALTER TABLE dbo.SaleInQueryDetail ADD GAttributeDetailID uniqueidentifier NULL";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE dbo.SaleInQueryDetail ADD
	OkBy uniqueidentifier NULL,
	OkDate nvarchar(50) NULL,
	OkDesc nvarchar(250) NULL,
	ReasonOkNokDesc nvarchar(250) NULL,
	FaniExpireDate nvarchar(10) NULL,
	MaliExpireDate nvarchar(10) NULL,
	MohlatTahvilDate nvarchar(10) NULL,
	MainTahvilDate nvarchar(10) NULL,
	PenaltyPercent decimal(18, 8) NULL,
	PenaltyPrice decimal(18, 0) NULL";
            ExecuteCommand(sql);
            // RowId is a line's position within its master. Existing rows start at 0 and are
            // numbered by the next statement.
            sql = "ALTER TABLE dbo.SaleInQueryDetail ADD RowId int NOT NULL CONSTRAINT DF_SaleInQueryDetail_RowId DEFAULT 0";
            ExecuteCommand(sql);
            // Numbers the lines within each master in SaleInQueryDetailID order. For example, IDs
            // 5, 9 and 12 under one master get 1, 2 and 3. ROW_NUMBER runs over all rows, but only
            // rows still at 0 are written, so rows that already have a RowId keep it.
            sql = @"UPDATE SaleInQueryDetail SET RowId = NewRowId
FROM SaleInQueryDetail INNER JOIN
	(SELECT GSaleInQueryDetailID, ROW_NUMBER() OVER (PARTITION BY GSaleInQueryMasterID ORDER BY SaleInQueryDetailID) AS NewRowId
	 FROM SaleInQueryDetail) AS PFD ON PFD.GSaleInQueryDetailID = SaleInQueryDetail.GSaleInQueryDetailID
WHERE RowId = 0";
            ExecuteCommand(sql);
            // Seeds status codes 1 to 6. The view and the UpdateStatus procedures rely on codes
            // being present here.
            sql = @"INSERT INTO [SaleInQueryDetailStatus] ([SaleInQueryDetailStatusCode], [SaleInQueryDetailStatusName]) VALUES (1, N'ثبت شده')
INSERT INTO [SaleInQueryDetailStatus] ([SaleInQueryDetailStatusCode], [SaleInQueryDetailStatusName]) VALUES (2, N'تائید-تولید')
INSERT INTO [SaleInQueryDetailStatus] ([SaleInQueryDetailStatusCode], [SaleInQueryDetailStatusName]) VALUES (3, N'تائید-موجود')
INSERT INTO [SaleInQueryDetailStatus] ([SaleInQueryDetailStatusCode], [SaleInQueryDetailStatusName]) VALUES (4, N'ارسال به تولید')
INSERT INTO [SaleInQueryDetailStatus] ([SaleInQueryDetailStatusCode], [SaleInQueryDetailStatusName]) VALUES (5, N'پیش فاکتور')
INSERT INTO [SaleInQueryDetailStatus] ([SaleInQueryDetailStatusCode], [SaleInQueryDetailStatusName]) VALUES (6, N'فاکتور')";
            ExecuteCommand(sql);
            // A stub view is created so that the ALTER below always has an existing object to
            // replace.
            sql = @"CREATE VIEW [dbo].[View_SaleInQueryDetail]
AS
SELECT * FROM SaleInQueryDetail";
            ExecuteCommand(sql);
            // The view's OtherCost and Discount come from element rows, not from the line's own
            // stored columns. Within each line, prices are summed for elements whose
            // SaleElement.CalcKindCode is 3 and for those whose code is 4. For example, elements
            // of 100 and 50 with kind 3 and 20 with kind 4 give OtherCost 150 and Discount 20. A
            // line with no elements shows 0 through ISNULL. Because of the inner joins, lines with
            // an unknown status or a GKalaID missing from View_KalaService are dropped.
            sql = @"ALTER VIEW [dbo].[View_SaleInQueryDetail]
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
            ExecuteCommand(sql);
            // As with the view, a stub procedure is created first, and the ALTER that follows
            // supplies the real parameters and body.
            sql = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryDetailSelectBySaleInQueryMasterID]
AS
SELECT * FROM SaleInQueryDetail";
            ExecuteCommand(sql);
            // Returns one master's lines from the view, ordered by RowId, so they keep the
            // numbering given at insert or in the backfill.
            sql = @"ALTER PROCEDURE [dbo].[usp_SaleInQueryDetailSelectBySaleInQueryMasterID]
(
    @GSaleInQueryMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[View_SaleInQueryDetail]
WHERE [GSaleInQueryMasterID] = @GSaleInQueryMasterID
ORDER BY RowId";
            ExecuteCommand(sql);
            sql = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryDetailDeleteBySaleInQueryMasterID]
AS
SELECT * FROM SaleInQueryDetail";
            ExecuteCommand(sql);
            // Deletes every line under the master. Rows in SaleInQueryDetailElement for those
            // lines are not touched here.
            sql = @"ALTER PROCEDURE [dbo].[usp_SaleInQueryDetailDeleteBySaleInQueryMasterID]
(
    @GSaleInQueryMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
Delete FROM SaleInQueryDetail
WHERE [GSaleInQueryMasterID] = @GSaleInQueryMasterID";
            ExecuteCommand(sql);
            sql = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryDetailInsert]
AS
SELECT * FROM SaleInQueryDetail";
            ExecuteCommand(sql);
            // The caller supplies RowId and UniqueId. The GUID key is generated inside the
            // procedure and returned as a one-row result set named GSaleInQueryDetailID.
            // Parameters from EstelamNo onward have defaults, so callers may omit them; the string
            // ones default to empty strings rather than NULL. A repeat of the same master, Kala
            // and Descript fails on UPIF.
            sql = @"ALTER PROCEDURE [dbo].[usp_SaleInQueryDetailInsert]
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
            ExecuteCommand(sql);
            // The first form only sets the status code. The ALTER replaces it with a form that
            // also records who approved the line, when, and why.
            sql = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryDetailUpdateStatus]
(
    @GSaleInQueryDetailID uniqueidentifier,
    @SaleInQueryDetailStatusCode tinyint
)
AS
UPDATE [SaleInQueryDetail] SET SaleInQueryDetailStatusCode = @SaleInQueryDetailStatusCode WHERE GSaleInQueryDetailID = @GSaleInQueryDetailID";
            ExecuteCommand(sql);
            // All six parameters are required. OkBy, OkDate, OkDesc and ReasonOkNokDesc are
            // overwritten on every call, even when only the status is meant to change.
            sql = @"ALTER PROCEDURE [dbo].[usp_SaleInQueryDetailUpdateStatus]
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
            ExecuteCommand(sql);
            // Sets the status on every line of the master that has this Kala. Because UPIF also
            // keys on Descript, this can be several rows.
            sql = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryDetailUpdateStatusByKala]
(
    @GSaleInQueryMasterID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @SaleInQueryDetailStatusCode tinyint
)
AS
UPDATE [SaleInQueryDetail] SET SaleInQueryDetailStatusCode = @SaleInQueryDetailStatusCode
WHERE GSaleInQueryMasterID = @GSaleInQueryMasterID AND GKalaID = @GKalaID";
            ExecuteCommand(sql);
        }

        #endregion

        #region SaleInQueryDetailElement

        /// <summary>
        /// The element table carries both int and GUID keys. The procedures below read and write
        /// only the GUID columns.
        /// </summary>
        void SaleInQueryDetailElement()
        {
            // CalcKindCode is stored on each element row, while the line view groups by
            // SaleElement.CalcKindCode instead. ElementPercent, as decimal(5, 2), holds values up
            // to 999.99.
            string sql = @"CREATE TABLE [dbo].[SaleInQueryDetailElement](
	[SaleInQueryDetailElementID] [int] IDENTITY(1,1) NOT NULL,
	[SaleInQueryDetailID] [int] NULL,
	[SaleInQueryID] [int] NULL,
	[ElementID] [int] NULL,
	[CalcKindCode] [tinyint] NOT NULL,
	[ElementPercent] [decimal](5, 2) NOT NULL,
	[ElementPrice] [decimal](18, 0) NOT NULL,
	[GSaleInQueryDetailID] [uniqueidentifier] NULL,
	[GSaleInQueryID] [uniqueidentifier] NULL,
	[GElementID] [uniqueidentifier] NULL,
	[GSaleInQueryDetailElementID] [uniqueidentifier] ROWGUIDCOL  NULL,
	[GCompanyID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_SaleInQueryDetailElement] PRIMARY KEY CLUSTERED
(
	[SaleInQueryDetailElementID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);
            // Rows inserted outside usp_SaleInQueryDetailElementInsert still get a GUID key from
            // this default.
            sql = @"ALTER TABLE [dbo].[SaleInQueryDetailElement] ADD  CONSTRAINT [DF_SaleInQueryDetailElement_GSaleInQueryDetailElementID]  DEFAULT (newid()) FOR [GSaleInQueryDetailElementID]";
            ExecuteCommand(sql);
            // Removes a single element by its GUID. No other table is updated.
            sql = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryDetailElementDelete] (
	@GSaleInQueryDetailElementID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[SaleInQueryDetailElement]
WHERE
	[GSaleInQueryDetailElementID] = @GSaleInQueryDetailElementID";
            ExecuteCommand(sql);
            // Generates the element's GUID and returns it as a one-row result set. There are no
            // parameter defaults, so every value must be passed.
            sql = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryDetailElementInsert] (
	@GSaleInQueryDetailID uniqueidentifier,
	@GSaleInQueryID uniqueidentifier,
	@GElementID uniqueidentifier,
	@CalcKindCode tinyint,
	@ElementPercent decimal(5, 2),
	@ElementPrice decimal(18, 0),
	@GCompanyID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GSaleInQueryDetailElementID uniqueidentifier
SET @GSaleInQueryDetailElementID = NEWID()
INSERT INTO [SaleInQueryDetailElement] (
	[GSaleInQueryDetailElementID],
	[GSaleInQueryDetailID],
	[GSaleInQueryID],
	[GElementID],
	[CalcKindCode],
	[ElementPercent],
	[ElementPrice],
	GCompanyID
) VALUES (
	@GSaleInQueryDetailElementID,
	@GSaleInQueryDetailID,
	@GSaleInQueryID,
	@GElementID,
	@CalcKindCode,
	@ElementPercent,
	@ElementPrice,
	@GCompanyID
)
SELECT @GSaleInQueryDetailElementID AS GSaleInQueryDetailElementID";
            ExecuteCommand(sql);
            // The inner join on SaleElement means an element whose GElementID has no SaleElement
            // row returns nothing.
            sql = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryDetailElementSelect] (
	@GSaleInQueryDetailElementID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.SaleInQueryDetailElement.SaleInQueryDetailElementID, dbo.SaleInQueryDetailElement.GSaleInQueryDetailID, dbo.SaleInQueryDetailElement.GSaleInQueryID,
       dbo.SaleInQueryDetailElement.GElementID, dbo.SaleInQueryDetailElement.CalcKindCode, dbo.SaleInQueryDetailElement.ElementPercent,
       dbo.SaleInQueryDetailElement.ElementPrice, dbo.SaleElement.ElementName, dbo.SaleInQueryDetailElement.GSaleInQueryDetailElementID
FROM   dbo.SaleInQueryDetailElement INNER JOIN dbo.SaleElement ON dbo.SaleInQueryDetailElement.GElementID = dbo.SaleElement.GSaleElementsID
WHERE [GSaleInQueryDetailElementID] = @GSaleInQueryDetailElementID";
            ExecuteCommand(sql);
            // Returns one line's elements of a single CalcKindCode, filtered on the element row's
            // own code, together with the SaleElement name.
            sql = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryDetailElementSelectAll]
(
	@GSaleInQueryDetailID uniqueidentifier,
	@CalcKindCode tinyint
)
AS
SET NOCOUNT ON
SELECT dbo.SaleInQueryDetailElement.SaleInQueryDetailElementID, dbo.SaleInQueryDetailElement.GSaleInQueryDetailID, dbo.SaleInQueryDetailElement.GSaleInQueryID,
       dbo.SaleInQueryDetailElement.GElementID, dbo.SaleInQueryDetailElement.CalcKindCode, dbo.SaleInQueryDetailElement.ElementPercent,
       dbo.SaleInQueryDetailElement.ElementPrice, dbo.SaleElement.ElementName, dbo.SaleInQueryDetailElement.GSaleInQueryDetailElementID
FROM   dbo.SaleInQueryDetailElement INNER JOIN dbo.SaleElement ON dbo.SaleInQueryDetailElement.GElementID = dbo.SaleElement.GSaleElementsID
WHERE  (dbo.SaleInQueryDetailElement.CalcKindCode = @CalcKindCode) AND (dbo.SaleInQueryDetailElement.GSaleInQueryDetailID = @GSaleInQueryDetailID)";
            ExecuteCommand(sql);
            // Rewrites every column except GCompanyID, which keeps the value set at insert.
            sql = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryDetailElementUpdate] (
	@GSaleInQueryDetailElementID uniqueidentifier,
	@GSaleInQueryDetailID uniqueidentifier,
	@GSaleInQueryID uniqueidentifier,
	@GElementID uniqueidentifier,
	@CalcKindCode tinyint,
	@ElementPercent decimal(5, 2),
	@ElementPrice decimal(18, 0)
)
AS
SET NOCOUNT ON
UPDATE
	[SaleInQueryDetailElement]
SET
	[GSaleInQueryDetailID] = @GSaleInQueryDetailID,
	[GSaleInQueryID] = @GSaleInQueryID,
	[GElementID] = @GElementID,
	[CalcKindCode] = @CalcKindCode,
	[ElementPercent] = @ElementPercent,
	[ElementPrice] = @ElementPrice
WHERE
	[GSaleInQueryDetailElementID] = @GSaleInQueryDetailElementID";
            ExecuteCommand(sql);
        }
        #endregion
    }
}
