/*
 * Brings the tblKala product table, its stored procedures and two label objects up to the current
 * schema. It does this by sending a fixed sequence of SQL batches through ExecuteCommand, one
 * after another. Column additions and type changes come first, so the procedures altered later can
 * name columns such as Effective, Maliat, KalaLabel, the price columns and the Yekta columns. The
 * only branch is the KalaLabel backfill, which runs only when ExecuteCommand returns true for the
 * statement that adds that column. The view and procedure at the end are created with a trivial
 * body and then altered, since ALTER needs an existing object; the other procedures are only
 * altered.
 */
using DORSANEX.CommonLibrary;
using System;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs the tblKala steps in a fixed order. Every ExecuteCommand result except the
        /// KalaLabel column's is discarded, so the order of these calls, not their outcome, decides
        /// which batches are sent.
        /// </summary>
        private void Kala()
        {
            // Nullable int with no default, so existing rows get NULL here; the procedures below
            // default @zaribTablet to 1 only for rows written through them.
            string cmdTxt = "ALTER Table tblKala Add ZaribTablet int ";
            ExecuteCommand(cmdTxt);
            // Adding a NOT NULL column to a table that already has rows needs a default, so every
            // existing row gets 1. The named constraint gives the default a fixed name rather than
            // a generated one.
            cmdTxt = "ALTER TABLE dbo.tblKala ADD Effective bit NOT NULL CONSTRAINT DF_tblKala_Effective DEFAULT 1";
            ExecuteCommand(cmdTxt);
            // Widened to 8 decimal places to match the decimal(20, 8) @KalaBatch parameters below;
            // for example, 0.125 is stored as 0.12500000.
            cmdTxt = "ALTER TABLE tblKala ALTER COLUMN KalaBatch decimal(20, 8)";
            ExecuteCommand(cmdTxt);
            // Same pattern as Effective: NOT NULL with a named default of 1, so existing rows
            // become 1.
            cmdTxt = "ALTER TABLE dbo.tblKala ADD Maliat bit NOT NULL CONSTRAINT DF_tblKala_Maliat DEFAULT 1";
            ExecuteCommand(cmdTxt);
            // Seven column changes in one batch. KalaName becomes NOT NULL, so the statement needs
            // every existing row to hold a name. The sizes match the nvarchar parameters of the
            // insert and update procedures, and the four dimension columns stay text.
            cmdTxt = @"ALTER TABLE [dbo].[tblKala] ALTER COLUMN [KalaName] [nvarchar](200) NOT NULL
ALTER TABLE [dbo].[tblKala] ALTER COLUMN [FaniNo] [nvarchar](50) NULL
ALTER TABLE [dbo].[tblKala] ALTER COLUMN [PeygiriNo] [nvarchar](200) NULL
ALTER TABLE [dbo].[tblKala] ALTER COLUMN [Length] [nvarchar](20) NULL
ALTER TABLE [dbo].[tblKala] ALTER COLUMN [High] [nvarchar](20) NULL
ALTER TABLE [dbo].[tblKala] ALTER COLUMN [Width] [nvarchar](20) NULL
ALTER TABLE [dbo].[tblKala] ALTER COLUMN [Weight] [nvarchar](20) NULL";
            ExecuteCommand(cmdTxt);
            // Nullable ids that the select procedures LEFT JOIN to Variety and Brand; a NULL id
            // there just yields a NULL VarietyName or BrandName.
            cmdTxt = @"ALTER TABLE dbo.tblKala ADD
	GVarietyId uniqueidentifier NULL,
	GBrandId uniqueidentifier NULL";
            ExecuteCommand(cmdTxt);
            // Same pattern for ModelKala and Country, joined by GModelKalaId and GCountryId in the
            // select procedures.
            cmdTxt = @"ALTER TABLE dbo.tblKala ADD
	GModelKalaId uniqueidentifier NULL,
	GCountryId uniqueidentifier NULL";
            ExecuteCommand(cmdTxt);
            // Its ExecuteCommand result decides whether the existing label data is copied into the
            // new column.
            cmdTxt = @"ALTER TABLE dbo.tblKala ADD KalaLabel nvarchar(1000) NULL ";
            if (ExecuteCommand(cmdTxt))
            {
                // Concatenates each product's AttributeDetailValue entries via FOR XML PATH(''),
                // each followed by a comma, e.g. "Red,Large,". LEFT(..., LEN - 1) drops the last
                // comma, giving "Red,Large", and REPLACE plus the outer brackets give "[Red]
                // [Large]". A value that itself holds a comma is split the same way. FOR XML
                // returns characters such as & escaped as &amp;. Products with no KalaLabel rows
                // are not touched because of the INNER JOIN.
                cmdTxt = @"UPDATE tblKala SET KalaLabel = KLabel
FROM tblKala INNER JOIN (
	SELECT Main.GKalaId, '[' + REPLACE(LEFT(Main.KalaLabels,LEN(Main.KalaLabels)-1), ',', '] [') + ']' AS ""KLabel""
	FROM
		(
			SELECT DISTINCT SFV2.GKalaId,
				(
					SELECT VIS.AttributeDetailValue + ',' AS [text()]
					FROM AttributeDetail VIS INNER JOIN KalaLabel SFV ON VIS.GAttributeDetailID = SFV.GAttributeDetailID
					WHERE SFV.GKalaId = SFV2.GKalaId
					ORDER BY SFV.GKalaId
					For XML PATH ('')
				) KalaLabels
			FROM AttributeDetail VIS2 INNER JOIN KalaLabel SFV2 ON VIS2.GAttributeDetailID = SFV2.GAttributeDetailID
		) [Main]) AS KL ON tblKala.GKalaID = KL.GKalaId";
                ExecuteCommand(cmdTxt);
            }
            // Scale 0 means no fraction is kept: converting 12.5 into these columns stores 13. The
            // insert and update procedures default all three to 0.
            cmdTxt = @"ALTER TABLE dbo.tblKala ADD
	SelPrice decimal(18, 0) NULL,
	BuyPrice decimal(18, 0) NULL,
	Amount decimal(18, 0) NULL";
            ExecuteCommand(cmdTxt);

            // Sized to match @YektaIdentity in the procedures and the value copied into this
            // column by usp_KalaExcel.
            cmdTxt = @"ALTER TABLE [tblKala] ADD YektaIdentity nvarchar(50) NULL";
            ExecuteCommand(cmdTxt);

            // Sized to match @YektaVahed; usp_KalaExcel fills it with '' when the import row has
            // NULL.
            cmdTxt = @"ALTER TABLE [tblKala] ADD YektaVahed nvarchar(20) NULL";
            ExecuteCommand(cmdTxt);

            // Three more nullable Yekta columns, again sized like the matching procedure
            // parameters.
            cmdTxt = @"ALTER TABLE [tblKala] ADD
    YektaName [nvarchar](400) NULL,
    YektaDedicate [nvarchar](50) NULL,
    YektaDedicateName [nvarchar](400) NULL";
            ExecuteCommand(cmdTxt);

            // The new GKalaID comes from NEWID() inside the procedure and is returned by the final
            // SELECT, so callers read it from the result set rather than passing it. SET NOCOUNT
            // ON keeps row-count messages out of that result. Every parameter from @InvKalaTypeID
            // on has a default, so older callers that pass only the first 24 still work; e.g.
            // Effective and Maliat become 1 and the prices 0.
            cmdTxt = @"ALTER PROCEDURE [dbo].[usp_tblKalaInsert]
(
	@KalaNo nvarchar(100),
	@KalaName nvarchar(200),
	@vahed1 nvarchar(10),
	@MojodiCtrl char(1),
	@FaniNo nvarchar(50),
	@PeygiriNo nvarchar(200),
	@Length nvarchar(20),
	@High nvarchar(20),
	@Width nvarchar(20),
	@Weight nvarchar(20),
	@KalaStatus char(1),
	@HEIGHT int,
	@SCALE int,
	@barCode nvarchar(50),
	@KalaDesc nvarchar(1000),
	@KalaDesc2 nvarchar(1000),
	@KalaDesc3 nvarchar(1000),
	@KalaDesc4 nvarchar(1000),
	@IranCode nvarchar(50),
	@GCompanyID uniqueidentifier,
	@GParentID uniqueidentifier,
	@GKalaUnitID uniqueidentifier,
	@GGroupID uniqueidentifier,
	@InvKalaTypeID int = 1,
    @KalaGroup bit = 0,
    @HaveWarranty bit = 0,
    @HaveDaghi bit = 0,
    @WarrantyMonth int = 0,
    @SerialForce bit = 0,
    @SerialPazir bit = 1,
    @SaleInternet bit = 1,
    @KalaBatch decimal(20, 8) = 1,
    @SaleInTablet bit = 0,
    @TabletOrder int = 0,
    @zaribTablet int = 1,
    @Active bit = 1,
    @Effective bit = 1,
    @Maliat bit = 1,
    @GVarietyId uniqueidentifier = NULL,
	@GBrandId uniqueidentifier = NULL,
    @GModelKalaId uniqueidentifier = NULL,
	@GCountryId uniqueidentifier = NULL,
    @KalaLabel nvarchar(1000) = '',
    @SelPrice decimal(18, 0) = 0,
    @BuyPrice decimal(18, 0) = 0,
    @Amount decimal(18, 0) = 0,
    @YektaIdentity nvarchar(50) = NULL,
    @YektaVahed nvarchar(20) = NULL,
    @YektaName nvarchar(400) = NULL,
    @YektaDedicate nvarchar(50) = NULL,
    @YektaDedicateName nvarchar(400) = NULL
)
AS
SET NOCOUNT ON
DECLARE @GKalaID uniqueidentifier
SET @GKalaID = NEWID()
INSERT INTO [tblKala]
(
	[KalaNo],
	[KalaName],
	[vahed1],
	[MojodiCtrl],
	[FaniNo],
	[PeygiriNo],
	[Length],
	[High],
	[Width],
	[Weight],
	[KalaStatus],
	[HEIGHT],
	[SCALE],
	[barCode],
	[KalaDesc],
	[KalaDesc2],
	[KalaDesc3],
	[KalaDesc4],
	[IranCode],
	[GKalaID],
	[GCompanyID],
	[GParentID],
	[GKalaUnitID],
	[GGroupID],
	[InvKalaTypeID],
    [KalaGroup],
    [HaveWarranty],
    [HaveDaghi],
    [WarrantyMonth],
    [SerialForce],
    [SerialPazir],
    [SaleInternet],
    [KalaBatch],
    [SaleInTablet],
    [TabletOrder],
    [zaribTablet],
    [Active],
    [Effective],
    [Maliat],
    [GVarietyId],
	[GBrandId],
    [GModelKalaId],
	[GCountryId],
    [KalaLabel],
    [SelPrice],
    [BuyPrice],
    [Amount],
    [YektaIdentity],
    [YektaVahed],
    [YektaName],
    [YektaDedicate],
    [YektaDedicateName]
) VALUES (
	@KalaNo,
	@KalaName,
	@vahed1,
	@MojodiCtrl,
	@FaniNo,
	@PeygiriNo,
	@Length,
	@High,
	@Width,
	@Weight,
	@KalaStatus,
	@HEIGHT,
	@SCALE,
	@barCode,
	@KalaDesc,
	@KalaDesc2,
	@KalaDesc3,
	@KalaDesc4,
	@IranCode,
	@GKalaID,
	@GCompanyID,
	@GParentID,
	@GKalaUnitID,
	@GGroupID,
	@InvKalaTypeID,
    @KalaGroup,
    @HaveWarranty,
    @HaveDaghi,
    @WarrantyMonth,
    @SerialForce,
    @SerialPazir,
    @SaleInternet,
    @KalaBatch,
    @SaleInTablet,
    @TabletOrder,
    @zaribTablet,
    @Active,
    @Effective,
    @Maliat,
    @GVarietyId,
	@GBrandId,
    @GModelKalaId,
	@GCountryId,
    @KalaLabel,
    @SelPrice,
    @BuyPrice,
    @Amount,
    @YektaIdentity,
    @YektaVahed,
    @YektaName,
    @YektaDedicate,
    @YektaDedicateName
)
SELECT @GKalaID AS GKalaID";
            ExecuteCommand(cmdTxt);

            // All lookups are LEFT OUTER JOINs, so a product whose group, brand, variety, country
            // or model is missing or NULL is still returned, with NULL names.
            cmdTxt = @"ALTER PROCEDURE [dbo].[usp_tblKalaSelect]
(
	@GKalaID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.tblKala.*, BrandName, VarietyName, CountryName, ModelKalaName, dbo.KalaGroup.GroupCode, dbo.KalaGroup.GroupName
FROM  dbo.tblKala LEFT OUTER JOIN dbo.KalaGroup ON dbo.tblKala.GGroupID = dbo.KalaGroup.GGroupID LEFT OUTER JOIN
	Variety ON dbo.tblKala.GVarietyId = Variety.GVarietyId LEFT OUTER JOIN
	Brand ON dbo.tblKala.GBrandId = Brand.GBrandId LEFT OUTER JOIN
	Country ON dbo.tblKala.GCountryId = Country.GCountryId LEFT OUTER JOIN
	ModelKala ON dbo.tblKala.GModelKalaId = ModelKala.GModelKalaId
WHERE [GKalaID] = @GKalaID";
            ExecuteCommand(cmdTxt);

            // The filter is on KalaGroup.GGroupID, which is NULL when the left join finds no
            // group, so only products with a matching group row come back.
            cmdTxt = @"ALTER PROCEDURE [dbo].[usp_tblKalaSelectByGGroupID]
(
	@GGroupID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT tblKala.*, BrandName, VarietyName, CountryName, ModelKalaName, dbo.KalaGroup.GroupCode, dbo.KalaGroup.GroupName
FROM   dbo.tblKala LEFT OUTER JOIN dbo.KalaGroup ON dbo.tblKala.GGroupID = dbo.KalaGroup.GGroupID LEFT OUTER JOIN
	Variety ON dbo.tblKala.GVarietyId = Variety.GVarietyId LEFT OUTER JOIN
	Brand ON dbo.tblKala.GBrandId = Brand.GBrandId LEFT OUTER JOIN
	Country ON dbo.tblKala.GCountryId = Country.GCountryId LEFT OUTER JOIN
	ModelKala ON dbo.tblKala.GModelKalaId = ModelKala.GModelKalaId
WHERE KalaGroup.[GGroupID] = @GGroupID";
            ExecuteCommand(cmdTxt);
            // A cursor builds one select column per distinct AttributeName in View_AttributeKala,
            // with spaces turned into underscores and the columns aliased AttribDesc1 upward. For
            // "Color" and "Screen Size" it yields ", [Color] AS AttribDesc1, [Screen_Size] AS
            // AttribDesc2". The second loop then adds NULL AS AttribDesc3 through AttribDesc20, so
            // callers see at least 20 such columns; with more than 20 attributes nothing is
            // padded. Each name must exist as a column reachable from the joined tables.
            cmdTxt = @"ALTER PROCEDURE [dbo].[usp_tblKalaSelectAll]
AS
BEGIN
	DECLARE @AllAttributes Nvarchar(MAX)
	DECLARE @AttributeName Nvarchar(50)
	DECLARE @TakmiliAttribDesc Nvarchar(1000)
	DECLARE @Counter int
	SET @AllAttributes = ''
	SET @TakmiliAttribDesc = ''
	SET @Counter = 0
	DECLARE MyCursor CURSOR FOR
		SELECT DISTINCT AttributeName FROM View_AttributeKala
	OPEN MyCursor
	FETCH NEXT FROM MyCursor INTO @AttributeName
	WHILE @@FETCH_STATUS = 0
	BEGIN
		SET @Counter = @Counter + 1
		SET @AllAttributes = @AllAttributes + ', [' + REPLACE(@AttributeName, ' ', '_') + '] AS AttribDesc' + CAST(@Counter AS nvarchar)
		FETCH NEXT FROM MyCursor INTO @AttributeName
	END
	CLOSE MyCursor;
	DEALLOCATE MyCursor
	WHILE @Counter < 20
	BEGIN
		SET @Counter = @Counter + 1
		SET @TakmiliAttribDesc = @TakmiliAttribDesc + ', NULL AS AttribDesc' + CAST(@Counter AS nvarchar)
	END
	DECLARE @Cmd NVARCHAR(MAX)
	SET @Cmd = 'SELECT GKalaID AS KalaId, MAX(StartDate) AS StDate INTO #tmpStPrice
	FROM dbo.StatementPrice AS SP INNER JOIN dbo.StatementPriceMain AS Spm ON SP.GStatementPriceMainID = Spm.GStatementPriceMainID GROUP BY GKalaID
	SELECT #tmpStPrice.KalaId, StDate, Price, PriceArz INTO #StPrice FROM #tmpStPrice OUTER APPLY
		(SELECT TOP 1 GKalaID, Price, PriceArz FROM dbo.StatementPrice AS SP INNER JOIN dbo.StatementPriceMain AS Spm ON SP.GStatementPriceMainID = Spm.GStatementPriceMainID
		 WHERE GKalaID = #tmpStPrice.KalaId AND StartDate = StDate) AS Ptt
	SELECT dbo.tblKala.*, BrandName, VarietyName, CountryName, ModelKalaName, StDate, ISNULL(Price, 0) AS SalePrice, ISNULL(PriceArz, 0) AS PriceArz, KG.GroupCode, KG.GroupName ' + @AllAttributes + @TakmiliAttribDesc + '
	FROM dbo.tblKala LEFT OUTER JOIN dbo.tblKalaAttributes ON dbo.tblKala.GKalaID = dbo.tblKalaAttributes.GKalaID LEFT OUTER JOIN
		dbo.KalaGroup AS KG ON dbo.tblKala.GGroupID = KG.GGroupID LEFT OUTER JOIN
		#StPrice ON dbo.tblKala.GKalaID = #StPrice.KalaId LEFT OUTER JOIN
		Variety ON dbo.tblKala.GVarietyId = Variety.GVarietyId LEFT OUTER JOIN
		Brand ON dbo.tblKala.GBrandId = Brand.GBrandId LEFT OUTER JOIN
	    Country ON dbo.tblKala.GCountryId = Country.GCountryId LEFT OUTER JOIN
	    ModelKala ON dbo.tblKala.GModelKalaId = ModelKala.GModelKalaId
    WHERE dbo.tblKala.GKalaID <> ''11111111-1111-1111-1111-111111111111''
	DROP TABLE #tmpStPrice
	DROP TABLE #StPrice'
	EXEC(@Cmd)
END";
            // The query runs through EXEC because its column list is only known at run time, and
            // the temp tables live only inside that EXEC. #tmpStPrice keeps each product's latest
            // StartDate, and OUTER APPLY takes one TOP 1 price row at that date, with no ORDER BY
            // to choose among ties. Products with no price get SalePrice and PriceArz of 0. The
            // WHERE drops the fixed row inserted near the end of this method.
            ExecuteCommand(cmdTxt);

            // Unlike the other selects, the group join here is INNER, so products whose GGroupID
            // matches no KalaGroup row are left out whatever their SaleInternet flag.
            cmdTxt = @"ALTER PROCEDURE [dbo].[usp_tblKalaSelectAllBySaleInternet]
(
    @SaleInternet bit
)
AS
SET NOCOUNT ON
SELECT dbo.tblKala.*, BrandName, VarietyName, CountryName, ModelKalaName
FROM   dbo.tblKala INNER JOIN dbo.KalaGroup ON dbo.tblKala.GGroupID = dbo.KalaGroup.GGroupID LEFT OUTER JOIN
	Variety ON dbo.tblKala.GVarietyId = Variety.GVarietyId LEFT OUTER JOIN
	Brand ON dbo.tblKala.GBrandId = Brand.GBrandId LEFT OUTER JOIN
	Country ON dbo.tblKala.GCountryId = Country.GCountryId LEFT OUTER JOIN
	ModelKala ON dbo.tblKala.GModelKalaId = ModelKala.GModelKalaId
WHERE tblkala.SaleInternet = @SaleInternet";
            ExecuteCommand(cmdTxt);

            // Every column is overwritten, so an omitted optional parameter resets the stored
            // value to its default: a caller that leaves out @SelPrice sets SelPrice to 0, and one
            // that leaves out @KalaLabel sets it to ''.
            cmdTxt = @"ALTER PROCEDURE [dbo].[usp_tblKalaUpdate]
(
	@KalaNo nvarchar(100),
	@KalaName nvarchar(200),
	@vahed1 nvarchar(10),
	@MojodiCtrl char(1),
	@FaniNo nvarchar(50),
	@PeygiriNo nvarchar(200),
	@Length nvarchar(20),
	@High nvarchar(20),
	@Width nvarchar(20),
	@Weight nvarchar(20),
	@KalaStatus char(1),
	@HEIGHT int,
	@SCALE int,
	@barCode nvarchar(50),
	@KalaDesc nvarchar(1000),
	@KalaDesc2 nvarchar(1000),
	@KalaDesc3 nvarchar(1000),
	@KalaDesc4 nvarchar(1000),
	@IranCode nvarchar(50),
	@GKalaID uniqueidentifier,
	@GCompanyID uniqueidentifier,
	@GParentID uniqueidentifier,
	@GKalaUnitID uniqueidentifier,
	@GGroupID uniqueidentifier,
	@InvKalaTypeID int = 1,
    @KalaGroup bit = 0,
    @HaveWarranty bit = 0,
    @HaveDaghi bit = 0,
    @WarrantyMonth int = 0,
    @SerialForce bit = 0,
    @SerialPazir bit = 1,
    @SaleInternet bit = 1,
    @KalaBatch decimal(20, 8) = 1,
    @SaleInTablet bit = 0,
    @TabletOrder int = 0,
    @Active bit = 1,
	@zaribTablet int = 1,
    @Effective bit = 1,
    @Maliat bit = 1,
    @GVarietyId uniqueidentifier = NULL,
	@GBrandId uniqueidentifier = NULL,
    @GModelKalaId uniqueidentifier = NULL,
	@GCountryId uniqueidentifier = NULL,
    @KalaLabel nvarchar(1000) = '',
    @SelPrice decimal(18, 0) = 0,
    @BuyPrice decimal(18, 0) = 0,
    @Amount decimal(18, 0) = 0,
    @YektaIdentity nvarchar(50) = NULL,
    @YektaVahed nvarchar(20) = NULL,
    @YektaName nvarchar(400) = NULL,
    @YektaDedicate nvarchar(50) = NULL,
    @YektaDedicateName nvarchar(400) = NULL
)
AS
SET NOCOUNT ON
UPDATE
	[tblKala]
SET
	[KalaNo] = @KalaNo,
	[KalaName] = @KalaName,
	[vahed1] = @vahed1,
	[MojodiCtrl] = @MojodiCtrl,
	[FaniNo] = @FaniNo,
	[PeygiriNo] = @PeygiriNo,
	[Length] = @Length,
	[High] = @High,
	[Width] = @Width,
	[Weight] = @Weight,
	[KalaStatus] = @KalaStatus,
	[HEIGHT] = @HEIGHT,
	[SCALE] = @SCALE,
	[barCode] = @barCode,
	[KalaDesc] = @KalaDesc,
	[KalaDesc2] = @KalaDesc2,
	[KalaDesc3] = @KalaDesc3,
	[KalaDesc4] = @KalaDesc4,
	[IranCode] = @IranCode,
	[GCompanyID] = @GCompanyID,
	[GParentID] = @GParentID,
	[GKalaUnitID] = @GKalaUnitID,
	[GGroupID] = @GGroupID,
	[InvKalaTypeID] = @InvKalaTypeID,
    [KalaGroup] = @KalaGroup,
    [HaveWarranty] = @HaveWarranty,
    [HaveDaghi] = @HaveDaghi,
    [WarrantyMonth] = @WarrantyMonth,
    [SerialForce] = @SerialForce,
    [SerialPazir] = @SerialPazir,
    [SaleInternet] = @SaleInternet,
    [KalaBatch] = @KalaBatch,
    [SaleInTablet] = @SaleInTablet,
    [TabletOrder] = @TabletOrder,
    [zaribTablet] = @zaribTablet,
    [Active] = @Active,
    [Effective] = @Effective,
    [Maliat] = @Maliat,
    [GVarietyId] = @GVarietyId,
	[GBrandId] = @GBrandId,
    [GModelKalaId] = @GModelKalaId,
	[GCountryId] = @GCountryId,
	[KalaLabel] = @KalaLabel,
    [SelPrice] = @SelPrice,
    [BuyPrice] = @BuyPrice,
    [Amount] = @Amount,
    [YektaIdentity] = @YektaIdentity,
    [YektaVahed] = @YektaVahed,
    [YektaName] = @YektaName,
    [YektaDedicate] = @YektaDedicate,
    [YektaDedicateName] = @YektaDedicateName
WHERE
	[GKalaID] = @GKalaID";
            ExecuteCommand(cmdTxt);

            // Upserts on a caller-supplied GKalaID and returns that same id. It neither sets nor
            // reads KalaDesc2 to KalaDesc4, SerialForce, SerialPazir, SaleInternet or the price
            // columns. An update keeps those as they are, and an insert leaves them to the column
            // defaults or NULL.
            cmdTxt = @"ALTER PROCEDURE [dbo].[usp_tblKalaInsertUpdate]
(
	@KalaNo nvarchar(100),
	@KalaName nvarchar(200),
	@vahed1 nvarchar(10),
	@MojodiCtrl char(1),
	@FaniNo nvarchar(50),
	@PeygiriNo nvarchar(200),
	@Length nvarchar(20),
	@High nvarchar(20),
	@Width nvarchar(20),
	@Weight nvarchar(20),
	@KalaStatus char(1),
	@HEIGHT int,
	@SCALE int,
	@barCode nvarchar(50),
	@IranCode nvarchar(50),
	@GKalaID uniqueidentifier,
	@GCompanyID uniqueidentifier,
	@GParentID uniqueidentifier,
	@GKalaUnitID uniqueidentifier,
	@GGroupID uniqueidentifier,
	@InvKalaTypeID int = 1,
    @KalaGroup bit = 0,
    @HaveWarranty bit = 0,
    @HaveDaghi bit = 0,
    @WarrantyMonth int = 0,
    @KalaBatch decimal(20, 8) = 1,
    @SaleInTablet bit = 0,
    @TabletOrder int = 0,
    @zaribTablet int = 1,
    @Active bit = 1,
    @Effective bit = 1,
    @Maliat bit = 1,
    @GVarietyId uniqueidentifier = NULL,
	@GBrandId uniqueidentifier = NULL,
    @GModelKalaId uniqueidentifier = NULL,
	@GCountryId uniqueidentifier = NULL,
    @KalaLabel nvarchar(1000) = '',
    @YektaIdentity nvarchar(50) = NULL,
    @YektaVahed nvarchar(20) = NULL,
    @YektaName nvarchar(400) = NULL,
    @YektaDedicate nvarchar(50) = NULL,
    @YektaDedicateName nvarchar(400) = NULL
)
AS
SET NOCOUNT ON
IF EXISTS(SELECT TOP 1 1 FROM [tblKala]  WHERE [GKalaID] = @GKalaID)
BEGIN
UPDATE
	[tblKala]
SET
	[KalaNo] = @KalaNo,
	[KalaName] = @KalaName,
	[vahed1] = @vahed1,
	[MojodiCtrl] = @MojodiCtrl,
	[FaniNo] = @FaniNo,
	[PeygiriNo] = @PeygiriNo,
	[Length] = @Length,
	[High] = @High,
	[Width] = @Width,
	[Weight] = @Weight,
	[KalaStatus] = @KalaStatus,
	[HEIGHT] = @HEIGHT,
	[SCALE] = @SCALE,
	[barCode] = @barCode,
	[IranCode] = @IranCode,
	[GCompanyID] = @GCompanyID,
	[GParentID] = @GParentID,
	[GKalaUnitID] = @GKalaUnitID,
	[GGroupID] = @GGroupID,
	[InvKalaTypeID] = @InvKalaTypeID,
    [KalaGroup] = @KalaGroup,
    [HaveWarranty] = @HaveWarranty,
    [HaveDaghi] = @HaveDaghi,
    [WarrantyMonth] = @WarrantyMonth,
    [KalaBatch] = @KalaBatch,
    [SaleInTablet] = @SaleInTablet,
    [TabletOrder] = @TabletOrder,
    [zaribTablet] = @zaribTablet,
    [Active] = @Active,
    [Effective] = @Effective,
    [Maliat] = @Maliat,
    [GVarietyId] = @GVarietyId,
	[GBrandId] = @GBrandId,
    [GModelKalaId] = @GModelKalaId,
	[GCountryId] = @GCountryId,
	[KalaLabel] = @KalaLabel,
	[YektaIdentity] = @YektaIdentity,
	[YektaVahed] = @YektaVahed,
    [YektaName] = @YektaName,
    [YektaDedicate] = @YektaDedicate,
    [YektaDedicateName] = @YektaDedicateName
WHERE
	[GKalaID] = @GKalaID
END
ELSE
BEGIN
INSERT INTO [tblKala]
(
	[GKalaID],
	[KalaNo],
	[KalaName],
	[vahed1],
	[MojodiCtrl],
	[FaniNo],
	[PeygiriNo],
	[Length],
	[High] ,
	[Width] ,
	[Weight],
	[KalaStatus],
	[HEIGHT],
	[SCALE],
	[barCode],
	[IranCode],
	[GCompanyID],
	[GParentID],
	[GKalaUnitID],
	[GGroupID],
	[InvKalaTypeID],
    [KalaGroup],
    [HaveWarranty],
    [HaveDaghi],
    [WarrantyMonth],
    [KalaBatch],
    [SaleInTablet],
    [TabletOrder],
    [zaribTablet],
    [Active],
    [Effective],
    [Maliat],
    [GVarietyId],
	[GBrandId],
    [GModelKalaId],
	[GCountryId],
	[KalaLabel],
    [YektaIdentity],
    [YektaVahed],
    [YektaName],
    [YektaDedicate],
    [YektaDedicateName]
) VALUES (
	@GKalaID,
	@KalaNo,
	@KalaName,
	@vahed1,
	@MojodiCtrl,
	@FaniNo,
	@PeygiriNo,
	@Length,
	@High ,
	@Width ,
	@Weight,
	@KalaStatus,
	@HEIGHT,
	@SCALE,
	@barCode,
	@IranCode,
	@GCompanyID,
	@GParentID,
	@GKalaUnitID,
	@GGroupID,
	@InvKalaTypeID,
    @KalaGroup,
    @HaveWarranty,
    @HaveDaghi,
    @WarrantyMonth,
    @KalaBatch,
    @SaleInTablet,
    @TabletOrder,
	@zaribTablet,
    @Active,
    @Effective,
    @Maliat,
    @GVarietyId,
	@GBrandId,
    @GModelKalaId,
	@GCountryId,
	@KalaLabel,
    @YektaIdentity,
    @YektaVahed,
    @YektaName,
    @YektaDedicate,
    @YektaDedicateName
)
END
SELECT @GKalaID AS GKalaID";
            ExecuteCommand(cmdTxt);
            // Import from KalaExcel in two passes. Existing products are matched by KalaNo and
            // updated column by column, where ISNULL keeps the stored value whenever the import
            // cell is NULL. Then rows whose code is not yet in tblKala are inserted with
            // fallbacks: GKalaID from NEWID() when absent, SCALE 0, batch 1 and '' for the text
            // columns. Group codes match numerically and by length, so "01" and "1" both cast to 1
            // but differ in LEN and do not match.
            cmdTxt = @"ALTER PROCEDURE [dbo].[usp_KalaExcel]
AS
BEGIN
	UPDATE dbo.tblKala SET
		GGroupID = ISNULL(dbo.KalaGroup.GGroupID, dbo.tblKala.GGroupID),
		KalaName = ISNULL(dbo.KalaExcel.[نام کالا], dbo.tblKala.KalaName),
		vahed1 = ISNULL(dbo.KalaExcel.واحد, dbo.tblKala.vahed1),
		MojodiCtrl = ISNULL(dbo.KalaExcel.[کنترل موجودی], dbo.tblKala.MojodiCtrl),
		FaniNo = ISNULL(dbo.KalaExcel.[شماره فنی], dbo.tblKala.FaniNo),
		PeygiriNo = ISNULL(dbo.KalaExcel.[شماره پیگیری], dbo.tblKala.PeygiriNo),
		barCode = ISNULL(dbo.KalaExcel.بارکد, dbo.tblKala.barCode),
		KalaDesc = ISNULL(dbo.KalaExcel.[شرح کالا], dbo.tblKala.KalaDesc),
		KalaDesc2 = ISNULL(dbo.KalaExcel.[شرح 2], dbo.tblKala.KalaDesc2),
		KalaDesc3 = ISNULL(dbo.KalaExcel.[شرح 3], dbo.tblKala.KalaDesc3),
		KalaDesc4 = ISNULL(dbo.KalaExcel.[شرح 4], dbo.tblKala.KalaDesc4),
		IranCode = ISNULL(dbo.KalaExcel.[ایران کد], dbo.tblKala.IranCode),
		HEIGHT = ISNULL(dbo.KalaExcel.ارتفاع, dbo.tblKala.HEIGHT),
		[Length] = ISNULL(dbo.KalaExcel.طول, dbo.tblKala.[Length]),
		Width = ISNULL(dbo.KalaExcel.عرض, dbo.tblKala.Width),
		KalaBatch = ISNULL(dbo.KalaExcel.[تعداد ست], dbo.tblKala.KalaBatch),
		YektaIdentity = ISNULL(dbo.KalaExcel.[شناسه عمومی کالا], dbo.tblKala.YektaIdentity),
		YektaVahed = ISNULL(dbo.KalaExcel.[شناسه واحد کالا], dbo.tblKala.YektaVahed),
		YektaName = ISNULL(dbo.KalaExcel.[نام شناسه عمومی کالا], dbo.tblKala.YektaName),
		YektaDedicate = ISNULL(dbo.KalaExcel.[شناسه اختصاصی کالا], dbo.tblKala.YektaDedicate),
		YektaDedicateName = ISNULL(dbo.KalaExcel.[نام شناسه اختصاصی کالا], dbo.tblKala.YektaDedicateName)
	FROM  dbo.tblKala INNER JOIN dbo.KalaExcel ON dbo.tblKala.KalaNo = dbo.KalaExcel.[کد کالا] LEFT OUTER JOIN
			dbo.KalaGroup ON CAST(dbo.KalaExcel.[کد گروه] AS bigint) = CAST(dbo.KalaGroup.GroupCode AS bigint)
			AND Len(dbo.KalaExcel.[کد گروه]) = Len(dbo.KalaGroup.GroupCode)
	INSERT INTO tblKala
	(
		 [GKalaID]
		,[KalaNo]
		,[KalaName]
		,[vahed1]
		,[MojodiCtrl]
		,[FaniNo]
		,[PeygiriNo]
		,[SCALE]
		,[barCode]
		,[KalaDesc]
		,[KalaDesc2]
		,[KalaDesc3]
		,[KalaDesc4]
		,[IranCode]
		,[GGroupID]
		,[HEIGHT]
		,[Width]
		,[Length]
		,[KalaBatch]
		,[YektaIdentity]
		,[YektaVahed]
		,[YektaName]
		,[YektaDedicate]
		,[YektaDedicateName]
	)
	SELECT ISNULL(GKalaID, NEWID())
		,[کد کالا] AS [KalaNo]
		,[نام کالا] AS [KalaName]
		,ISNULL(واحد, N'عدد') AS [vahed1]
		,ISNULL([کنترل موجودی], 1) AS [MojodiCtrl]
		,ISNULL([شماره فنی], '') AS [FaniNo]
		,ISNULL([شماره پیگیری], '') AS [PeygiriNo]
		,0 AS [SCALE]
		,[بارکد] AS [barCode]
		,[شرح کالا] AS [KalaDesc]
		,[شرح 2] AS [KalaDesc2]
		,[شرح 3] AS [KalaDesc3]
		,[شرح 4] AS [KalaDesc4]
		,[ایران کد] AS [IranCode]
		,ISNULL(dbo.KalaExcel.GGroupID, dbo.KalaGroup.GGroupID)
		,ISNULL(ارتفاع, '')
		,ISNULL(عرض, '')
		,ISNULL(طول, '')
		,ISNULL([تعداد ست], 1)
		,ISNULL([شناسه عمومی کالا], '')
		,ISNULL([شناسه واحد کالا], '')
		,ISNULL([نام شناسه عمومی کالا], '')
		,ISNULL([شناسه اختصاصی کالا], '')
		,ISNULL([نام شناسه اختصاصی کالا], '')
	FROM KalaExcel LEFT OUTER JOIN KalaGroup ON CAST(KalaExcel.[کد گروه] AS bigint) = CAST(KalaGroup.GroupCode AS bigint)
		AND Len(KalaExcel.[کد گروه]) = Len(KalaGroup.GroupCode)
	WHERE NOT EXISTS (SELECT TOP 1 1 FROM tblKala WHERE KalaNo = KalaExcel.[کد کالا])-- Or cast(BarCode AS BIGINT) = cast(KalaExcel.[بارکد] AS BIGINT))
	DELETE FROM [Attribute2TblKala] WHERE [GKalaID] IN (SELECT GKalaID FROM KalaExcel)
	DECLARE @AttributeName nvarchar(50), @GAttributeId UniqueIdentifier
	DECLARE tmp cursor for SELECT AttributeName, GAttributeId FROM Attribute
	open tmp
		FETCH NEXT FROM tmp INTO @AttributeName, @GAttributeId
	WHILE @@FETCH_STATUS = 0
	BEGIN
		INSERT INTO [Attribute2TblKala] ([GKalaID],[GAttributeID],[GAttributeDetailID])
		SELECT tblKala.GKalaID, @GAttributeID ,'00000000-0000-0000-0000-000000000000'
		FROM   dbo.Attribute2KalaGroup INNER JOIN
        		dbo.KalaGroup ON dbo.Attribute2KalaGroup.GGroupID = dbo.KalaGroup.GGroupID INNER JOIN
        		dbo.KalaExcel INNER JOIN
        		dbo.tblKala ON dbo.KalaExcel.[کد کالا] Collate Latin1_General_CI_AI = dbo.tblKala.KalaNo Collate Latin1_General_CI_AI
        		ON dbo.KalaGroup.GGroupID = dbo.tblKala.GGroupID
		WHERE   (dbo.Attribute2KalaGroup.GAttributeID = @GAttributeID)
		-- INSERT NEW ATTRIBUTE
		DECLARE @CmdTXT2 NVARCHAR(4000)
		SET @CmdTXT2 = 'INSERT INTO [AttributeDetail] ([AttributeDetailCode],[GAttributeID],[AttributeDetailValue])
		SELECT DISTINCT 0, ''' + CAST(@GAttributeID AS NVARCHAR(50)) + ''', ['+ REPLACE(@AttributeName, ' ', '_') + ']
		FROM KalaExcel WHERE ISNULL(['+ REPLACE(@AttributeName, ' ', '_') + '], '''') <> ''''
		AND ISNULL(['+ REPLACE(@AttributeName, ' ', '_') + '], '''') Collate Latin1_General_CI_AI NOT IN (SELECT [AttributeDetailValue] Collate Latin1_General_CI_AI FROM [AttributeDetail])'
		--print @CmdTXT2
		EXEC (@CmdTXT2);
		DECLARE @CmdTXT NVARCHAR(4000)
		SET @CmdTXT = 'UPDATE [Attribute2TblKala] SET [GAttributeDetailID] = AttributeDetail.GAttributeDetailID
        				FROM dbo.KalaExcel INNER JOIN
        				dbo.AttributeDetail ON dbo.KalaExcel.['+ REPLACE(@AttributeName, ' ', '_') + '] Collate Latin1_General_CI_AI =
        											dbo.AttributeDetail.AttributeDetailValue Collate Latin1_General_CI_AI INNER JOIN
        				dbo.tblKala ON dbo.KalaExcel.[کد کالا] Collate Latin1_General_CI_AI = dbo.tblKala.KalaNo Collate Latin1_General_CI_AI INNER JOIN
        				dbo.Attribute2TblKala ON dbo.tblKala.GKalaID = dbo.Attribute2TblKala.GKalaID AND dbo.AttributeDetail.GAttributeID = dbo.Attribute2TblKala.GAttributeID'
		--print @CmdTXT2
		EXEC (@CmdTXT);
		FETCH NEXT FROM tmp INTO @AttributeName, @GAttributeId
	END
	CLOSE tmp
	DEALLOCATE tmp
	DELETE FROM [Attribute2TblKala] WHERE [GAttributeDetailID] = '00000000-0000-0000-0000-000000000000'
	INSERT INTO [dbo].[KalaBarcode] ([GKalaId], [Barcode], [CreateType])
	SELECT [GKalaId], [Barcode], 1 AS [CreateType]
	FROM tblKala
	WHERE ISNULL(barCode, '') <> '' AND ISNULL(barCode, '') NOT IN (SELECT [Barcode] FROM [KalaBarcode])
END";
            // For each Attribute, link rows are first inserted for imported products whose group
            // carries that attribute, all holding one fixed detail id. Dynamic SQL then reads the
            // KalaExcel column named after the attribute, with spaces turned into underscores. It
            // adds values not yet present in AttributeDetail under any attribute, compared case-
            // and accent-insensitively, and points the link rows at the matching detail. Links
            // still holding the fixed id are deleted afterwards. Finally, barcodes are copied into
            // KalaBarcode with CreateType 1 unless already there.
            ExecuteCommand(cmdTxt);
            // Removes tblKala rows that carry the all-zero GKalaID before the fixed row below is
            // added.
            cmdTxt = @"DELETE FROM [dbo].[tblKala] WHERE [GKalaID] = '00000000-0000-0000-0000-000000000000'";
            ExecuteCommand(cmdTxt);
            cmdTxt = @"UPDATE [dbo].[tblKala] SET [GKalaID] = '11111111-1111-1111-1111-111111111111' WHERE [GKalaID] = '00000000-0000-0000-0000-000000000000'";
            ExecuteCommand(cmdTxt);
            // Adds the row that usp_tblKalaSelectAll filters out by this same GKalaID, with only
            // the listed columns set and the rest left to defaults or NULL.
            cmdTxt = @"INSERT INTO [dbo].[tblKala] ([GKalaID], [KalaNo], [KalaName], [vahed1], [MojodiCtrl], [FaniNo]) VALUES ('11111111-1111-1111-1111-111111111111', N'0', N'...', N'', 3, '0')";
            ExecuteCommand(cmdTxt);
            // Runs as its own step, so the fixed row's KalaNo is blanked whether or not the insert
            // above added it.
            cmdTxt = @"UPDATE [dbo].[tblKala] SET [KalaNo] = '' WHERE [GKalaID] = '11111111-1111-1111-1111-111111111111'";
            ExecuteCommand(cmdTxt);
            // A throwaway body, so that the ALTER VIEW below has an existing object to change.
            cmdTxt = @"CREATE VIEW [dbo].[View_KalaLabel]
AS
SELECT * FROM tblKala";
            ExecuteCommand(cmdTxt);
            // Builds "[Red] [Large] " per product from its KalaLabel rows, trimming each value
            // first. LEN ignores trailing spaces, so LEFT(x, LEN(x)) cuts that string to its 13
            // characters, giving "[Red] [Large]". As in the backfill above, FOR XML escapes
            // characters such as &.
            cmdTxt = @"ALTER VIEW [dbo].[View_KalaLabel]
AS
SELECT Main.GKalaId, LEFT(Main.KalaLbl, LEN(Main.KalaLbl)) AS ""KalaLabel""
FROM
    (
        SELECT DISTINCT SFV2.GKalaID,
            (
                SELECT '[' + LTRIM(RTRIM(ATT.AttributeDetailValue)) + '] ' AS [text()]
                FROM tblKala VIS INNER JOIN KalaLabel SFV ON VIS.GKalaID = SFV.GKalaID INNER JOIN
					AttributeDetail AS ATT ON SFV.GAttributeDetailId = ATT.GAttributeDetailID
                WHERE SFV.GKalaID = SFV2.GKalaID
                ORDER BY SFV.GKalaID
                For XML PATH ('')
            ) KalaLbl
        FROM tblKala VIS2 INNER JOIN KalaLabel SFV2 ON VIS2.GKalaID = SFV2.GKalaID INNER JOIN
			 AttributeDetail AS ATT2 ON SFV2.GAttributeDetailId = ATT2.GAttributeDetailID
    ) [Main]";
            ExecuteCommand(cmdTxt);
            // A throwaway body, so that the ALTER PROCEDURE below has an existing object to
            // change.
            cmdTxt = @"CREATE PROCEDURE [dbo].[usp_UpdateKalaLabel]
AS
SELECT * FROM tblKala";
            ExecuteCommand(cmdTxt);
            // Copies the view's labels into tblKala.KalaLabel. Because of the INNER JOIN, products
            // with no label rows keep whatever KalaLabel they already hold.
            cmdTxt = @"ALTER PROCEDURE [dbo].[usp_UpdateKalaLabel]
AS
UPDATE tblKala SET KalaLabel = View_KalaLabel.KalaLabel
FROM tblKala INNER JOIN View_KalaLabel ON tblKala.GKalaID = View_KalaLabel.GKalaId";
            ExecuteCommand(cmdTxt);
        }
    }
}
