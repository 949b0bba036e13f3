/*
 * Brings the SaleRequestDetail table and its related database objects to a later schema by sending
 * a fixed sequence of SQL batches through ExecuteCommand, one call per batch, in the order
 * written. It widens and constrains existing columns, breaks up duplicate rows so a unique key can
 * be added, creates and fills a lookup table of line statuses, and adds new columns with defaults
 * and backfills them. It then redefines the detail view and the stored procedures that read,
 * insert and update detail lines. Several objects are created and then altered straight after, so
 * the last ALTER is the definition that stays in effect. Later batches name columns and tables
 * that exist only once the earlier steps have run.
 */
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Takes no input and returns nothing; its result is the schema it leaves behind. The
        /// single commandText variable is overwritten before each ExecuteCommand call, so each call
        /// sends only the batch assigned just before it.
        /// </summary>
        private void SaleRequestDetail()
        {
            // The width of 500 matches the @Descript nvarchar(500) parameter of
            // usp_SaleRequestDetailInsert further down, so a value that passes the procedure also
            // fits the column.
            string commandText = "ALTER TABLE SaleRequestDetail ALTER COLUMN Descript nvarchar(500) NULL";
            ExecuteCommand(commandText);

            // Before the unique constraint below can be added, existing duplicates must be broken
            // up. A master counts as duplicated when it has two or more rows with the same GKalaID
            // and Descript. The join is on all three columns, so only the duplicated rows of such
            // a master get their own SaleRequestDetailID as Descript.
            commandText = @"UPDATE SaleRequestDetail SET Descript = SaleRequestDetailID
FROM SaleRequestDetail INNER JOIN (
	SELECT GSaleRequestMasterID, GKalaID, Descript
	FROM SaleRequestDetail
	GROUP BY GSaleRequestMasterID, GKalaID, Descript
	HAVING COUNT(*) > 1) AS PFD ON SaleRequestDetail.GSaleRequestMasterID = PFD.GSaleRequestMasterID
	AND SaleRequestDetail.GKalaID = PFD.GKalaID
	AND (SaleRequestDetail.Descript = PFD.Descript OR (SaleRequestDetail.Descript IS NULL AND PFD.Descript IS NULL))";
            // The IS NULL branch is needed because a SQL Server UNIQUE constraint treats two NULL
            // Descript values as equal. Without it, duplicate rows with NULL Descript would be
            // left in place and the constraint below would fail to create.
            ExecuteCommand(commandText);

            // Once this constraint exists, any insert with an existing (GSaleRequestMasterID,
            // GKalaID, Descript) combination is rejected. That includes calls to
            // usp_SaleRequestDetailInsert.
            commandText = "ALTER TABLE SaleRequestDetail ADD CONSTRAINT UPF UNIQUE(GSaleRequestMasterID, GKalaID, Descript)";
            ExecuteCommand(commandText);

            // Status codes are tinyint with a clustered primary key, so each code appears once.
            // The view below inner-joins on this table, so a detail row whose status code has no
            // row here drops out of the view.
            commandText = @"CREATE TABLE [dbo].[SaleRequestDetailStatus](
	[SaleRequestDetailStatusCode] [tinyint] NOT NULL,
	[SaleRequestDetailStatusName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_SaleRequestDetailStatus] PRIMARY KEY CLUSTERED
(
	[SaleRequestDetailStatusCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(commandText);

            // Codes 1 to 6 go in one batch, and 7 and 8 each go in a batch of their own. Code 1 is
            // the default used for the column added later, and codes 5 and 8 are the two values
            // written by usp_SaleRequestDetailUpdateStatusByKala.
            commandText = @"INSERT INTO [SaleRequestDetailStatus] ([SaleRequestDetailStatusCode], [SaleRequestDetailStatusName]) VALUES (1, N'ثبت شده')
INSERT INTO [SaleRequestDetailStatus] ([SaleRequestDetailStatusCode], [SaleRequestDetailStatusName]) VALUES (2, N'تائید-تولید')
INSERT INTO [SaleRequestDetailStatus] ([SaleRequestDetailStatusCode], [SaleRequestDetailStatusName]) VALUES (3, N'تائید-موجود')
INSERT INTO [SaleRequestDetailStatus] ([SaleRequestDetailStatusCode], [SaleRequestDetailStatusName]) VALUES (4, N'ارسال به تولید')
INSERT INTO [SaleRequestDetailStatus] ([SaleRequestDetailStatusCode], [SaleRequestDetailStatusName]) VALUES (5, N'پیش فاکتور')
INSERT INTO [SaleRequestDetailStatus] ([SaleRequestDetailStatusCode], [SaleRequestDetailStatusName]) VALUES (6, N'فاکتور')";
            ExecuteCommand(commandText);

            commandText = "INSERT INTO [SaleRequestDetailStatus] ([SaleRequestDetailStatusCode], [SaleRequestDetailStatusName]) VALUES (7, N'حواله')";
            ExecuteCommand(commandText);

            commandText = "INSERT INTO [SaleRequestDetailStatus] ([SaleRequestDetailStatusCode], [SaleRequestDetailStatusName]) VALUES (8, N'پیگیری')";
            ExecuteCommand(commandText);

            // The view is created here only so that the ALTER VIEW further down has something to
            // alter. A SELECT * view in SQL Server fixes its column list when it is created, so
            // columns added in the steps below are not visible through it until it is redefined.
            commandText = @"CREATE VIEW [dbo].[View_SaleRequestDetail]
AS
SELECT * FROM SaleRequestDetail";
            ExecuteCommand(commandText);

            // Adding a NOT NULL column with a default fills existing rows with 1, so current lines
            // start with status code 1.
            commandText = "ALTER TABLE dbo.SaleRequestDetail ADD SaleRequestDetailStatusCode tinyint NOT NULL CONSTRAINT DF_SaleRequestDetail_SaleRequestDetailStatusCode DEFAULT 1";
            ExecuteCommand(commandText);

            // Code 0 has no row in the status table, so any row holding 0 would vanish from the
            // view's inner join. This maps those rows to code 1.
            commandText = "UPDATE dbo.SaleRequestDetail SET SaleRequestDetailStatusCode = 1 WHERE SaleRequestDetailStatusCode = 0";
            ExecuteCommand(commandText);

            commandText = "ALTER TABLE dbo.SaleRequestDetail ADD CanChangeAward bit NOT NULL CONSTRAINT DF_SaleRequestDetail_CanChangeAward DEFAULT 1";
            ExecuteCommand(commandText);

            commandText = "ALTER TABLE dbo.SaleRequestDetail ADD UniqueId uniqueidentifier NOT NULL CONSTRAINT DF_SaleRequestDetail_UniqueId DEFAULT NEWID()";
            ExecuteCommand(commandText);

            // ISNULL turns a NULL into the same literal used on the right, so rows that are NULL
            // and rows equal to that literal both receive a fresh NEWID().
            commandText = "UPDATE dbo.SaleRequestDetail SET UniqueId = NEWID() WHERE ISNULL(UniqueId, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'";
            ExecuteCommand(commandText);

            // Nullable link to PreFactorDetail.UniqueId. The view reaches that table through a
            // left join, so a NULL here leaves the pre-factor columns NULL instead of dropping the
            // row.
            commandText = "ALTER TABLE dbo.SaleRequestDetail ADD PreFactorUniqueId uniqueidentifier NULL";
            ExecuteCommand(commandText);

            // Only CurrencyRate and CurrencyPrice are NOT NULL, with default 0. The insert
            // procedure gives the nullable text columns an empty-string default, so rows written
            // through it hold '' rather than NULL unless a caller passes NULL.
            commandText = @"ALTER TABLE dbo.SaleRequestDetail ADD
	EstelamNo nvarchar(20) NULL,
	EstelamDate nvarchar(10) NULL,
	EstelamAnswerDate nvarchar(10) NULL,
	GCurrencyTypeID uniqueidentifier NULL,
	CurrencyRate money NOT NULL CONSTRAINT DF_SaleRequestDetail_CurrencyRate DEFAULT 0,
	CurrencyPrice money NOT NULL CONSTRAINT DF_SaleRequestDetail_CurrencyPrice DEFAULT 0";
            ExecuteCommand(commandText);

            commandText = "ALTER TABLE dbo.SaleRequestDetail ADD GAttributeDetailID uniqueidentifier NULL";
            ExecuteCommand(commandText);

            commandText = @"ALTER TABLE dbo.SaleRequestDetail ADD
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
            ExecuteCommand(commandText);

            // RowId is the line's position within its master.
            // usp_SaleRequestDetailSelectBySaleRequestMasterID orders its output by this column.
            commandText = "ALTER TABLE dbo.SaleRequestDetail ADD RowId int NOT NULL CONSTRAINT DF_SaleRequestDetail_RowId DEFAULT 0";
            ExecuteCommand(commandText);

            // Numbers the rows of each master by SaleRequestDetailID and writes the number only
            // where RowId is still 0. For example, a master with rows 10, 12 and 15 gets RowId 1,
            // 2 and 3. The numbering counts every row of the master, including rows whose RowId is
            // already set.
            commandText = @"UPDATE SaleRequestDetail SET RowId = NewRowId
FROM SaleRequestDetail INNER JOIN
	(SELECT GSaleRequestDetailID, ROW_NUMBER() OVER (PARTITION BY GSaleRequestMasterID ORDER BY SaleRequestDetailID) AS NewRowId
	 FROM SaleRequestDetail) AS PFD ON PFD.GSaleRequestDetailID = SaleRequestDetail.GSaleRequestDetailID
WHERE RowId = 0";
            ExecuteCommand(commandText);

            // The insert procedure declares @KalaMojodi without a default, so callers of that
            // procedure must pass it even though the column defaults to 0.
            commandText = "ALTER TABLE dbo.SaleRequestDetail ADD KalaMojodi decimal(25, 8) NOT NULL CONSTRAINT DF_SaleRequestDetail_KalaMojodi DEFAULT 0";
            ExecuteCommand(commandText);

            // The two inner joins, to the status table and to View_KalaService on GKalaID, keep
            // only lines that have both a known status and a matching item. Every other join is a
            // left join. T1 sums ElementPrice per detail line: the CASE on CalcKindCode sends kind
            // 3 to OtherCost and kind 4 to DisCount, and any other kind adds 0. For example,
            // kind-3 prices of 100 and 50 plus a kind-4 price of 20 give OtherCost 150 and
            // Discount 20. A line with no element rows gets 0 for both through ISNULL.
            commandText = @"ALTER VIEW [dbo].[View_SaleRequestDetail]
AS
SELECT Srd.SaleRequestDetailID, Srd.GSaleRequestDetailID, Srd.GSaleRequestMasterID, Srd.Quantity, Srd.GKalaID, Srd.UnitPrice, Srd.GKalaSecUnitID,
    Srd.SecUnitQuantity, Srd.SecUnitPrice, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.KalaDesc, Srd.Descript, Kala.KalaDesc2, Kala.KalaDesc3,
	Kala.KalaDesc4, ISNULL(T1.OtherCost, 0) AS OtherCost, ISNULL(T1.Discount, 0) AS Discount, Su.SecUnitName, Su.SecUnitAmt, Su.MainUnitAmt,
	Srd.SefareshNo, Srd.RadyabiNo, Srd.GAwardKalaID, Srd.AwardAmount, AwKala.KalaNo AS AwardKalaNo, AwKala.KalaName AS AwardKalaName, Srd.RowId,
	AwKala.vahed1 AS AwardVahed1, Kala.GroupCode, Kala.GroupName, Kala.FaniNo, Kala.PeygiriNo, Kala.SCALE, Kala.barCode, Kala.IranCode,
	Kala.GroupID, AwKala.GroupID AS AwGroupId, Srd.SaleRequestDetailStatusCode, Srds.SaleRequestDetailStatusName, Srd.CanChangeAward,
	Srd.UniqueId, Srd.PreFactorUniqueId, Pfm.PreFactorNo, Srd.EstelamNo, Srd.EstelamDate, Srd.EstelamAnswerDate, Srd.GCurrencyTypeID, Cp.CurrencyTypeName,
    Srd.CurrencyRate, Srd.CurrencyPrice, Srd.GAttributeDetailID, Atd.AttributeDetailCode, Atd.AttributeDetailValue, Atd.AttributeDetailDesc1,
    Atd.AttributeDetailDesc2, Atd.AttributeDetailDesc3, Atd.AttributeDetailDesc4, Srd.OkBy, Srd.OkDate, Srd.OkDesc, Srd.ReasonOkNokDesc,
	Srd.FaniExpireDate, Srd.MaliExpireDate, Srd.MohlatTahvilDate, Srd.MainTahvilDate, Srd.PenaltyPercent, Srd.PenaltyPrice, dbo.TUA_User.uName AS OkByName,
	pfm.PreFactorDate, pfm.FaniExpireDate AS PreFaniExpireDate, pfm.MaliExpireDate AS PreMaliExpireDate, pfm.MohlatTahvilDate AS PreMohlatTahvilDate,
	pfm.MainTahvilDate AS PreMainTahvilDate, pfm.PenaltyPercent AS PrePenaltyPercent, pfm.PenaltyPrice AS PrePenaltyPrice, Srd.KalaMojodi,
	Kala.BrandName, Kala.CountryName, Kala.VarietyName, Kala.ModelKalaName, Kala.GroupName AS KalaGroupName
FROM  dbo.SaleRequestDetail AS Srd INNER JOIN
    dbo.SaleRequestDetailStatus AS Srds ON Srd.SaleRequestDetailStatusCode = Srds.SaleRequestDetailStatusCode INNER JOIN
    dbo.View_KalaService AS Kala ON Srd.GKalaID = Kala.GKalaID LEFT OUTER JOIN
    dbo.View_KalaService AS AwKala ON Srd.GAwardKalaID = AwKala.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS Su ON Srd.GKalaSecUnitID = Su.GSecUnitID LEFT OUTER JOIN
    dbo.PreFactorDetail AS Pfd ON Pfd.UniqueId = Srd.PreFactorUniqueId LEFT OUTER JOIN
    dbo.PreFactorMaster AS Pfm ON Pfm.GPreFactorMasterID = Pfd.GPreFactorMasterID LEFT OUTER JOIN
    dbo.CurrencyType AS Cp ON Srd.GCurrencyTypeID = Cp.GCurrencyTypeID LEFT OUTER JOIN
    dbo.AttributeDetail AS Atd ON Srd.GAttributeDetailID = Atd.GAttributeDetailID LEFT OUTER JOIN
    dbo.TUA_User ON Srd.OkBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
    (SELECT  GSaleRequestDetailID, SUM(OtherCost) AS OtherCost, SUM(DisCount) AS DisCount
     FROM   (SELECT CASE SaleElement.CalcKindCode WHEN 3 THEN SUM(SDE.ElementPrice) ELSE 0 END AS OtherCost,
                    SDE.GSaleRequestDetailID, CASE SaleElement.CalcKindCode WHEN 4 THEN SUM(SDE.ElementPrice) ELSE 0 END AS DisCount
             FROM SaleRequestDetailElement AS SDE INNER JOIN SaleElement ON SDE.GElementID = SaleElement.GSaleElementsID
             GROUP BY SDE.GSaleRequestDetailID, SaleElement.CalcKindCode) AS SRDE
     GROUP BY GSaleRequestDetailID) AS T1 ON T1.GSaleRequestDetailID = Srd.GSaleRequestDetailID";
            ExecuteCommand(commandText);

            // OUTER APPLY keeps every detail line even when it has no matching pre-factor lines.
            // In that case SUM over no rows gives a NULL PreFactorQuantity. The match requires
            // equal SefareshNo, RadyabiNo and Descript, and an equality test against NULL is never
            // true, so a line with any of these NULL gets a NULL PreFactorQuantity.
            commandText = @"ALTER PROCEDURE [dbo].[usp_SaleRequestDetailSelectBySaleRequestMasterID]
(
    @GSaleRequestMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[View_SaleRequestDetail] AS Srd OUTER APPLY
	(SELECT SUM(Osi.Quantity) AS PreFactorQuantity FROM PreFactorDetail AS Osi INNER JOIN PreFactorMaster AS Ors ON Osi.GPreFactorMasterID = Ors.GPreFactorMasterID
		WHERE Ors.GSaleRequestMasterID = Srd.GSaleRequestMasterID AND Osi.GKalaID = Srd.GKalaID AND
			  Osi.SefareshNo = Srd.SefareshNo AND Osi.RadyabiNo = Srd.RadyabiNo AND Osi.Descript = Srd.Descript) AS PrfS
WHERE [GSaleRequestMasterID] = @GSaleRequestMasterID
ORDER BY RowId";
            ExecuteCommand(commandText);

            // The procedure is created here and redefined by the ALTER that follows, so the
            // effective version is the one with the GroupID filter.
            commandText = @"CREATE PROCEDURE [dbo].[usp_SaleRequestDetailSelectServiceBySaleRequestMasterID]
(
    @GSaleRequestMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[View_SaleRequestDetail]
WHERE [GSaleRequestMasterID] = @GSaleRequestMasterID";
            ExecuteCommand(commandText);

            commandText = @"ALTER PROCEDURE [dbo].[usp_SaleRequestDetailSelectServiceBySaleRequestMasterID]
(
    @GSaleRequestMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[View_SaleRequestDetail]
WHERE [GSaleRequestMasterID] = @GSaleRequestMasterID AND GroupID = 0";
            ExecuteCommand(commandText);

            // These widths match the decimal(20, 8) parameters of the insert procedure below, so
            // quantities passed to it are stored without losing scale.
            commandText = @"ALTER TABLE SaleRequestDetail ALTER COLUMN Quantity decimal(20, 8)
ALTER TABLE SaleRequestDetail ALTER COLUMN SecUnitQuantity decimal(20, 8)
ALTER TABLE SaleRequestDetail ALTER COLUMN AwardAmount decimal(20, 8)";
            ExecuteCommand(commandText);

            // The detail key is generated inside the procedure with NEWID() and returned as a
            // one-row result set. UniqueId and RowId, however, come from the caller and are not
            // computed here. Parameters from @SaleRequestDetailStatusCode through @PenaltyPrice
            // have defaults and can be omitted; the others, including the trailing @KalaMojodi,
            // must be supplied.
            commandText = @"ALTER PROCEDURE [dbo].[usp_SaleRequestDetailInsert]
(
    @GSaleRequestMasterID uniqueidentifier,
    @UniqueId uniqueidentifier,
    @RowId int,
    @PreFactorUniqueId uniqueidentifier,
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
    @SaleRequestDetailStatusCode tinyint = 1,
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
	@PenaltyPrice decimal(18, 0) = 0,
    @KalaMojodi decimal(25, 8)
)
AS
SET NOCOUNT ON
DECLARE @GSaleRequestDetailID uniqueidentifier
SET @GSaleRequestDetailID = NEWID()
INSERT INTO [SaleRequestDetail] (
    [GSaleRequestDetailID],
    [GSaleRequestMasterID],
    [UniqueId],
    [RowId],
    [PreFactorUniqueId],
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
    [SaleRequestDetailStatusCode],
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
    [PenaltyPrice],
    [KalaMojodi]
) VALUES (
    @GSaleRequestDetailID,
    @GSaleRequestMasterID,
    @UniqueId,
    @RowId,
    @PreFactorUniqueId,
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
    @SaleRequestDetailStatusCode,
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
    @PenaltyPrice,
    @KalaMojodi
)
SELECT @GSaleRequestDetailID AS GSaleRequestDetailID";
            ExecuteCommand(commandText);

            // Created with only the status argument and then replaced by the ALTER below, which
            // sets the approval fields together with the status for one line.
            commandText = @"CREATE PROCEDURE [dbo].[usp_SaleRequestDetailUpdateStatus]
(
    @GSaleRequestDetailID uniqueidentifier,
    @SaleRequestDetailStatusCode tinyint
)
AS
UPDATE [SaleRequestDetail] SET SaleRequestDetailStatusCode = @SaleRequestDetailStatusCode WHERE GSaleRequestDetailID = @GSaleRequestDetailID";
            ExecuteCommand(commandText);

            // The update is keyed on GSaleRequestDetailID, so it affects at most one line. All
            // four approval arguments are required and overwrite the stored values, even when the
            // caller only means to change the status.
            commandText = @"ALTER PROCEDURE [dbo].[usp_SaleRequestDetailUpdateStatus]
(
    @GSaleRequestDetailID uniqueidentifier,
	@OkBy uniqueidentifier,
	@OkDate nvarchar(50),
	@OkDesc nvarchar(250),
	@ReasonOkNokDesc nvarchar(250),
    @SaleRequestDetailStatusCode tinyint
)
AS
UPDATE [SaleRequestDetail] SET
    OkBy = @OkBy,
    OkDate = @OkDate,
    OkDesc = @OkDesc,
    ReasonOkNokDesc = @ReasonOkNokDesc,
    SaleRequestDetailStatusCode = @SaleRequestDetailStatusCode
WHERE GSaleRequestDetailID = @GSaleRequestDetailID";
            ExecuteCommand(commandText);

            // The first form updates every line of the master that has the given item. The ALTER
            // below keeps that behaviour for all codes except 5.
            commandText = @"CREATE PROCEDURE [dbo].[usp_SaleRequestDetailUpdateStatusByKala]
(
    @GSaleRequestMasterID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @SaleRequestDetailStatusCode tinyint
)
AS
UPDATE [SaleRequestDetail] SET SaleRequestDetailStatusCode = @SaleRequestDetailStatusCode
WHERE GSaleRequestMasterID = @GSaleRequestMasterID AND GKalaID = @GKalaID";
            ExecuteCommand(commandText);

            // For code 5, each matching line keeps 5 only when its Quantity equals the total
            // pre-factor quantity for that item across all pre-factors of the same sale request;
            // otherwise it gets 8. For example, a quantity of 10 against pre-factor lines of 6 and
            // 4 gets 5, while 10 against only 6 gets 8. When there are no pre-factor lines the
            // total is NULL, so the CASE finds no match and the line gets 8.
            commandText = @"ALTER PROCEDURE [dbo].[usp_SaleRequestDetailUpdateStatusByKala]
(
    @GSaleRequestMasterID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @SaleRequestDetailStatusCode tinyint,
    @Quantity decimal(18, 0)
)
AS
IF @SaleRequestDetailStatusCode = 5
BEGIN
    UPDATE [SaleRequestDetail] SET
        SaleRequestDetailStatusCode = (CASE Quantity WHEN PreFactorQuantity THEN @SaleRequestDetailStatusCode ELSE 8 END)
	FROM [SaleRequestDetail] AS Srd OUTER APPLY
	(SELECT SUM(Osi.Quantity) AS PreFactorQuantity FROM PreFactorDetail AS Osi INNER JOIN PreFactorMaster AS Ors ON Osi.GPreFactorMasterID = Ors.GPreFactorMasterID
		WHERE Osi.GKalaID = Srd.GKalaID AND Ors.GSaleRequestMasterID = Srd.GSaleRequestMasterID) AS PrfS
    WHERE GSaleRequestMasterID = @GSaleRequestMasterID AND GKalaID = @GKalaID
END
ELSE
BEGIN
    UPDATE [SaleRequestDetail] SET SaleRequestDetailStatusCode = @SaleRequestDetailStatusCode
    WHERE GSaleRequestMasterID = @GSaleRequestMasterID AND GKalaID = @GKalaID
END";
            ExecuteCommand(commandText);
        }
    }
}
