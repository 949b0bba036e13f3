/*
 * Runs a fixed sequence of SQL batches against tblKala through ExecuteCommand. First come schema
 * changes that add or widen columns. Then come ALTER PROCEDURE and CREATE/ALTER VIEW batches whose
 * parameter and column lists only compile once those columns exist, and last come fixes to two
 * fixed-id rows. Only the result of adding KalaLabel is checked, to gate a one-time backfill;
 * every other result is discarded, so each batch runs whatever happened to the ones before it. The
 * insert, update, upsert, select and spreadsheet-import procedures all share the column set built
 * here.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Applies every tblKala change in one pass. Each step overwrites q and runs it at once, so
        /// statement order matters: columns must be added before the procedures that name them are
        /// altered, and the label view must exist before usp_UpdateKalaLabel refers to it.
        /// </summary>
        private void Kala()
        {
            // ZaribTablet is added as a nullable int, so existing rows hold NULL. The insert and
            // update procedures below write the value 1 when callers omit it.
            var q = "ALTER Table tblKala Add ZaribTablet int ";
            ExecuteCommand(q);

            // Adding a NOT NULL column with a named default makes SQL Server fill every existing
            // row with 1. A NOT NULL column without a default would be refused on a non-empty
            // table.
            q = @"ALTER TABLE dbo.tblKala ADD Effective bit NOT NULL CONSTRAINT DF_tblKala_Effective DEFAULT 1";
            ExecuteCommand(q);

            // Widens KalaBatch to decimal(20, 8), the exact type of the @KalaBatch parameters
            // below, so the value passes through the procedures unchanged.
            q = @"ALTER TABLE tblKala ALTER COLUMN KalaBatch decimal(20, 8)";
            ExecuteCommand(q);

            // Maliat follows the same NOT NULL plus default pattern as Effective: existing rows
            // become 1, and inserts that leave the column out also get 1.
            q = @"ALTER TABLE dbo.tblKala ADD Maliat bit NOT NULL CONSTRAINT DF_tblKala_Maliat DEFAULT 1";
            ExecuteCommand(q);

            // Seven ALTER COLUMN statements are sent as one batch. Making KalaName NOT NULL
            // succeeds only if no existing row holds NULL there.
            q = @"ALTER TABLE [dbo].[tblKala] ALTER COLUMN [KalaName] [nvarchar](200) NOT NULL
ALTER TABLE [dbo].[tblKala] ALTER COLUMN [FaniNo] [nvarchar](50) NULL
ALTER TABLE [dbo].[tblKala] ALTER COLUMN [PeygiriNo] [nvarchar](200) NULL
ALTER TABLE [dbo].[tblKala] ALTER COLUMN [Length] [nvarchar](20) NULL
ALTER TABLE [dbo].[tblKala] ALTER COLUMN [High] [nvarchar](20) NULL
ALTER TABLE [dbo].[tblKala] ALTER COLUMN [Width] [nvarchar](20) NULL
ALTER TABLE [dbo].[tblKala] ALTER COLUMN [Weight] [nvarchar](20) NULL";
            ExecuteCommand(q);

            // These GUID columns stay nullable because a product may have no variety or brand. The
            // select procedures reach the names through LEFT OUTER JOINs, so such products still
            // appear, with NULL names.
            q = @"ALTER TABLE dbo.tblKala ADD
	GVarietyId uniqueidentifier NULL,
	GBrandId uniqueidentifier NULL";
            ExecuteCommand(q);

            // Model and country references work like the two columns above. Each ADD carries two
            // columns, so both are added together or neither is.
            q = @"ALTER TABLE dbo.tblKala ADD
	GModelKalaId uniqueidentifier NULL,
	GCountryId uniqueidentifier NULL";
            ExecuteCommand(q);

            // The boolean from ExecuteCommand is used only here. The backfill runs only when
            // adding the column is reported as successful.
            q = @"ALTER TABLE dbo.tblKala ADD KalaLabel nvarchar(1000) NULL ";
            if (ExecuteCommand(q))
            {
                // Builds a bracketed label from each product's KalaLabel attribute values. FOR XML
                // PATH('') joins the values with a trailing comma, LEFT(..., LEN - 1) removes that
                // comma, and the remaining commas become '] ['. Example: Red and Large give
                // "Red,Large,", then "Red,Large", then "[Red] [Large]". Products with no KalaLabel
                // rows are not in the join, so they keep NULL.
                q = @"UPDATE tblKala SET KalaLabel = KLabel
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
                ExecuteCommand(q);
            }
            // decimal(18, 0) keeps no fractional digits, so a price written as 1250.6 through
            // these columns is rounded to 1251.
            q = @"ALTER TABLE dbo.tblKala ADD
	SelPrice decimal(18, 0) NULL,
	BuyPrice decimal(18, 0) NULL,
	Amount decimal(18, 0) NULL";
            ExecuteCommand(q);

            // The Yekta columns hold product-identifier data. Their sizes match the @Yekta
            // parameters below and the spreadsheet columns mapped in usp_KalaExcel.
            q = @"ALTER TABLE [tblKala] ADD YektaIdentity nvarchar(50) NULL";
            ExecuteCommand(q);

            q = @"ALTER TABLE [tblKala] ADD YektaVahed nvarchar(20) NULL";
            ExecuteCommand(q);

            // These three columns finish the Yekta set. Like the others they are nullable, so
            // existing rows need no value.
            q = @"ALTER TABLE [tblKala] ADD
    YektaName [nvarchar](400) NULL,
    YektaDedicate [nvarchar](50) NULL,
    YektaDedicateName [nvarchar](400) NULL";
            ExecuteCommand(q);

            // Creates the row's key itself with NEWID() and returns it as a one-row result set
            // named GKalaID, so callers read the new id from that result. Every parameter added by
            // the column changes above has a default, so a caller that passes only the older
            // parameters still works and gets those defaults. Example: omitting @Maliat stores 1
            // and omitting @SelPrice stores 0.
            q = @"ALTER PROCEDURE [dbo].[usp_tblKalaInsert]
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
            ExecuteCommand(q);

            // Loads one product by key. LEFT OUTER JOINs keep the row when its group, variety,
            // brand, country or model is missing; those name columns then come back NULL. An
            // unknown id returns an empty result set.
            q = @"ALTER PROCEDURE [dbo].[usp_tblKalaSelect]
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
            ExecuteCommand(q);

            // Filtering on KalaGroup.GGroupID, the table on the right of the LEFT JOIN, means only
            // products whose group row exists are returned, so the group join behaves like an
            // inner join here.
            q = @"ALTER PROCEDURE [dbo].[usp_tblKalaSelectByGGroupID]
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
            ExecuteCommand(q);

            // Returns every product with its latest sale price and one AttribDesc column per
            // attribute. A cursor over the distinct names in View_AttributeKala builds ", [Name]
            // AS AttribDescN", with spaces turned into underscores so the names match columns of
            // the joined tables. The WHILE loop then pads with NULL columns up to AttribDesc20.
            // Example: three attributes give AttribDesc1 to 3 from data and AttribDesc4 to 20 as
            // NULL, so callers always see at least twenty. Inside the dynamic string, #tmpStPrice
            // takes each product's newest StartDate and OUTER APPLY TOP 1 picks that date's Price
            // and PriceArz. ISNULL turns products with no price into 0. The quotes around the
            // fixed id are doubled because they sit inside @Cmd, and that row is left out of the
            // list.
            q = @"ALTER PROCEDURE [dbo].[usp_tblKalaSelectAll]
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
            ExecuteCommand(q);

            // Uses an INNER JOIN to KalaGroup, unlike the other select procedures, so products
            // whose GGroupID has no group row are never returned, whatever their SaleInternet
            // value.
            q = @"ALTER PROCEDURE [dbo].[usp_tblKalaSelectAllBySaleInternet]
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
            ExecuteCommand(q);

            // Overwrites every listed column of the row keyed by @GKalaID. Omitted optional
            // parameters are written with their defaults, not left unchanged, so a caller that
            // leaves out @SelPrice resets it to 0. Callers must pass the current values of any
            // columns they mean to keep. No error is raised when no row matches.
            q = @"ALTER PROCEDURE [dbo].[usp_tblKalaUpdate]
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
            ExecuteCommand(q);

            // Upserts by a caller-supplied @GKalaID: it updates when a row with that key exists
            // and inserts otherwise, then returns the same id. Unlike usp_tblKalaInsert it
            // generates no key. It neither accepts nor writes the KalaDesc fields, SaleInternet,
            // SerialForce, SerialPazir, SelPrice, BuyPrice or Amount. An update leaves those
            // columns as they are, and an insert gives them the table defaults or NULL.
            q = @"ALTER PROCEDURE [dbo].[usp_tblKalaInsertUpdate]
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
            ExecuteCommand(q);

            // Merges the staged KalaExcel sheet into tblKala, matching rows on the product-code
            // column against KalaNo. The UPDATE keeps the existing value wherever a cell is NULL.
            // The INSERT adds only codes not yet in tblKala and fills blank cells with fixed
            // defaults. Group codes are compared after CAST to bigint, so a non-numeric code stops
            // the batch with a conversion error; the insert also requires equal lengths, so '01'
            // and '1' match on update but not on insert. For each Attribute the loop inserts
            // placeholder links for imported products whose group carries that attribute. Dynamic
            // SQL then adds new AttributeDetail values from the sheet column of the same name and
            // fills the placeholders, comparing case- and accent-insensitively. Placeholders still
            // holding their initial id are deleted. Finally non-blank barcodes missing from
            // KalaBarcode are copied there with CreateType 1.
            q = @"ALTER PROCEDURE [dbo].[usp_KalaExcel]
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
            ExecuteCommand(q);

            // Removes any product row stored under the all-zero key before the fixed-id row below
            // is set up.
            q = @"DELETE FROM [dbo].[tblKala] WHERE [GKalaID] = '00000000-0000-0000-0000-000000000000'";
            ExecuteCommand(q);

            q = @"UPDATE [dbo].[tblKala] SET [GKalaID] = '11111111-1111-1111-1111-111111111111' WHERE [GKalaID] = '00000000-0000-0000-0000-000000000000'";
            ExecuteCommand(q);

            // Adds the row with the fixed id that usp_tblKalaSelectAll filters out, so this row
            // never appears in that full product list.
            q = @"INSERT INTO [dbo].[tblKala] ([GKalaID], [KalaNo], [KalaName], [vahed1], [MojodiCtrl], [FaniNo]) VALUES ('11111111-1111-1111-1111-111111111111', N'0', N'...', N'', 3, '0')";
            ExecuteCommand(q);

            // Blanks that fixed-id row's KalaNo after the insert, whether the insert added the row
            // or the row was already there.
            q = @"UPDATE [dbo].[tblKala] SET [KalaNo] = '' WHERE [GKalaID] = '11111111-1111-1111-1111-111111111111'";
            ExecuteCommand(q);

            // The CREATE makes sure the view exists, so the ALTER that follows always has an
            // object to replace. When the view already exists the CREATE fails and the ALTER still
            // runs.
            q = @"CREATE VIEW [dbo].[View_KalaLabel]
AS
SELECT * FROM tblKala";
            ExecuteCommand(q);

            // Builds "[value] " for each label value, trimmed, via FOR XML PATH. LEN ignores
            // trailing spaces, so LEFT(KalaLbl, LEN(KalaLbl)) drops the final space. Example:
            // "[Red] [Large] " is 14 characters, LEN gives 13, and the result is "[Red] [Large]".
            // DISTINCT gives one row per product that has labels.
            q = @"ALTER VIEW [dbo].[View_KalaLabel]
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
            ExecuteCommand(q);

            // Uses the same create-then-alter pattern as the view, so the procedure exists before
            // the ALTER sets its real body.
            q = @"CREATE PROCEDURE [dbo].[usp_UpdateKalaLabel]
AS
SELECT * FROM tblKala";
            ExecuteCommand(q);

            // Copies the view's formatted label into tblKala.KalaLabel. The inner join leaves
            // products with no KalaLabel rows unchanged, so their old labels are not cleared.
            q = @"ALTER PROCEDURE [dbo].[usp_UpdateKalaLabel]
AS
UPDATE tblKala SET KalaLabel = View_KalaLabel.KalaLabel
FROM tblKala INNER JOIN View_KalaLabel ON tblKala.GKalaID = View_KalaLabel.GKalaId";
            ExecuteCommand(q);
        }
    }
}
