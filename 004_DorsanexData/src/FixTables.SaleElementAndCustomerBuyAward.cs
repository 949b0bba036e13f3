/*
 * Applies schema changes to a SQL Server database by passing T-SQL strings one at a time to
 * ExecuteCommand. Each private method covers one table. It first creates the table or adds its
 * columns, then alters the views and stored procedures that read or write them, because those
 * definitions fail to compile if a column they name does not exist yet. The only data the methods
 * share is their own local strSql. The report view built in SaleFactorDetailElement reads
 * SaleElement.IsTAX, so SaleElement has to run before it. Every added NOT NULL column carries a
 * default constraint, which gives existing rows a value.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates the SalefactorOrderStock link table, then its id default, then a procedure that
        /// removes duplicate pairs. The default must exist before that procedure's INSERT runs,
        /// because the INSERT omits the id column.
        /// </summary>
        private void SalefactorOrderStock()
        {
            // The only key is the clustered uniqueidentifier primary key. No unique constraint
            // covers the SalefactorId/OrderStockId pair, so the same pair can be stored more than
            // once.
            string strSql = @"CREATE TABLE [dbo].[SalefactorOrderStock](
	[SalefactorOrderStockId] [uniqueidentifier] ROWGUIDCOL NOT NULL,
	[SalefactorId] [uniqueidentifier] NOT NULL,
	[OrderStockId] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_SalefactorOrderStock] PRIMARY KEY CLUSTERED
(
	[SalefactorOrderStockId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(strSql);
            // The newid() default lets inserts leave SalefactorOrderStockId out. The ALTER needs
            // the table created by the previous statement.
            strSql = @"ALTER TABLE [dbo].[SalefactorOrderStock] ADD  CONSTRAINT [DF_SalefactorOrderStock_SalefactorOrderStockId]  DEFAULT (newid()) FOR [SalefactorOrderStockId]";
            ExecuteCommand(strSql);

            // Duplicates are removed by copying the distinct pairs to a temp table, emptying the
            // table and reinserting. For example, rows (A,X), (A,X), (A,Y) leave two rows, (A,X)
            // and (A,Y). Both get fresh ids from the newid() default, so old row ids are not kept.
            strSql = @"CREATE PROCEDURE [dbo].[usp_SaleFactorOrderStock_FIX]
AS
BEGIN
	SELECT DISTINCT SalefactorId, OrderStockId
	INTO #SaleFactorOrderStock
	FROM SaleFactorOrderStock
	DELETE FROM SaleFactorOrderStock
	INSERT INTO SaleFactorOrderStock (SalefactorId, OrderStockId)
	SELECT SalefactorId, OrderStockId
	FROM #SaleFactorOrderStock
	DROP TABLE #SaleFactorOrderStock
END";
            ExecuteCommand(strSql);
        }
        /// <summary>
        /// Adds a PorsantPrice column to SaleFactorToVisitor and redefines the insert procedure so
        /// that it writes the column.
        /// </summary>
        private void SaleFactorToVisitor()
        {
            // A NOT NULL column can be added to a table that already has rows only with a default,
            // so existing rows get 0. decimal(18, 0) keeps whole numbers only; a value of 1250.6
            // is rounded to 1251 on conversion.
            string strSql = "ALTER TABLE dbo.SaleFactorToVisitor ADD PorsantPrice decimal(18, 0) NOT NULL CONSTRAINT DF_SaleFactorToVisitor_PorsantPrice DEFAULT 0";
            ExecuteCommand(strSql);

            // @PorsantPrice has no default, so every caller of this procedure has to pass it from
            // now on. The returned @ID is generated here and written into the inserted row.
            strSql = @"ALTER PROCEDURE [dbo].[usp_SaleFactorToVisitorInsert] (
	@GVisitorID uniqueidentifier,
	@GSaleFactorId uniqueidentifier,
	@IsTafzil5 bit,
	@Porsant decimal(18, 2),
	@PorsantPrice decimal(18, 0),
    @SaleReturn Tinyint,
	@GCompanyID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @ID uniqueidentifier
SET @ID = NEWID()
INSERT INTO [SaleFactorToVisitor] (
	[GSaleFactorToVisitorId],
	[GVisitorID],
	[GSaleFactorId],
	[IsTafzil5],
	[Porsant],
    [SaleReturn],
	[GCompanyID],
	[PorsantPrice]
) VALUES (
	@ID,
	@GVisitorID,
	@GSaleFactorId,
	@IsTafzil5,
	@Porsant,
    @SaleReturn,
	@GCompanyID,
	@PorsantPrice
)
SELECT @ID AS SaleFactorToVisitorId";
            ExecuteCommand(strSql);
        }
        /// <summary>
        /// Adds CalcTakhfif to CustomerBuyAward, then redefines the insert, update and two select
        /// procedures to carry the new column.
        /// </summary>
        private void CustomerBuyAward()
        {
            // Existing awards get 1 from the default, so they count as having CalcTakhfif set.
            string strSql = "ALTER TABLE dbo.CustomerBuyAward ADD CalcTakhfif bit NOT NULL CONSTRAINT DF_CustomerBuyAward_CalcTakhfif DEFAULT CAST(1 AS bit)";
            ExecuteCommand(strSql);

            // @CalcTakhfif has no default, so every call must now pass it. The procedure generates
            // the award id itself and returns it as a one-row result.
            strSql = @"ALTER PROCEDURE [dbo].[usp_CustomerBuyAwardInsert] (
    @CustomerBuyAwardNo nvarchar(10),
    @CustomerBuyAwardName nvarchar(100),
    @StartDate nvarchar(10),
    @RegDate nvarchar(10),
    @FromPrice decimal(18, 0),
    @ToPrice decimal(18, 0),
    @Descript nvarchar(500),
    @AwardTypeCode tinyint,
    @GCustomerGroupID uniqueidentifier,
    @CalcTakhfif bit
)
AS
SET NOCOUNT ON
DECLARE @CustomerBuyAwardID uniqueidentifier
SET @CustomerBuyAwardID = NEWID()
INSERT INTO [CustomerBuyAward] (
    [CustomerBuyAwardID],
    [CustomerBuyAwardNo],
    [CustomerBuyAwardName],
    [StartDate],
    [RegDate],
    [FromPrice],
    [ToPrice],
    [Descript],
    [AwardTypeCode],
    [GCustomerGroupID],
    [CalcTakhfif]
) VALUES (
    @CustomerBuyAwardID,
    @CustomerBuyAwardNo,
    @CustomerBuyAwardName,
    @StartDate,
    @RegDate,
    @FromPrice,
    @ToPrice,
    @Descript,
    @AwardTypeCode,
    @GCustomerGroupID,
    @CalcTakhfif
)
SELECT @CustomerBuyAwardID AS CustomerBuyAwardID";
            ExecuteCommand(strSql);

            // Every column, CalcTakhfif included, is overwritten from the parameters, so a caller
            // must pass current values for fields it does not mean to change. An id with no
            // matching row updates nothing and raises no error.
            strSql = @"ALTER PROCEDURE [dbo].[usp_CustomerBuyAwardUpdate] (
    @CustomerBuyAwardID uniqueidentifier,
    @CustomerBuyAwardNo nvarchar(10),
    @CustomerBuyAwardName nvarchar(100),
    @StartDate nvarchar(10),
    @RegDate nvarchar(10),
    @FromPrice decimal(18, 0),
    @ToPrice decimal(18, 0),
    @Descript nvarchar(500),
    @AwardTypeCode tinyint,
    @GCustomerGroupID uniqueidentifier,
    @CalcTakhfif bit
)
AS
SET NOCOUNT ON
UPDATE
    [CustomerBuyAward]
SET
    [CustomerBuyAwardNo] = @CustomerBuyAwardNo,
    [CustomerBuyAwardName] = @CustomerBuyAwardName,
    [StartDate] = @StartDate,
    [RegDate] = @RegDate,
    [FromPrice] = @FromPrice,
    [ToPrice] = @ToPrice,
    [Descript] = @Descript,
    [AwardTypeCode] = @AwardTypeCode,
    [GCustomerGroupID] = @GCustomerGroupID,
    [CalcTakhfif] = @CalcTakhfif
WHERE
    [CustomerBuyAwardID] = @CustomerBuyAwardID";
            ExecuteCommand(strSql);

            // The INNER JOIN to EshterakType returns nothing for an award whose GCustomerGroupID
            // matches no GEshterakTypeId, even though the award row exists. CalcTakhfif is left
            // unqualified and resolves only while no joined table has a column of that name.
            strSql = @"ALTER PROCEDURE [dbo].[usp_CustomerBuyAwardSelect]
(
    @CustomerBuyAwardID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT CBA.CustomerBuyAwardID, CBA.CustomerBuyAwardNo, CBA.CustomerBuyAwardName, CBA.StartDate, CBA.RegDate, CBA.FromPrice, CBA.ToPrice, CBA.Descript,
        CBA.AwardTypeCode, CBA.GCustomerGroupID, dbo.EshterakType.EshterakTypeCode, dbo.EshterakType.EshterakTypeName, CalcTakhfif
FROM   dbo.CustomerBuyAward AS CBA INNER JOIN dbo.EshterakType ON CBA.GCustomerGroupID = dbo.EshterakType.GEshterakTypeId
WHERE [CustomerBuyAwardID] = @CustomerBuyAwardID";
            ExecuteCommand(strSql);

            // The same INNER JOIN filters the full list, so awards without a matching EshterakType
            // row are missing from it.
            strSql = @"ALTER PROCEDURE [dbo].[usp_CustomerBuyAwardSelectAll] AS
SET NOCOUNT ON
SELECT CBA.CustomerBuyAwardID, CBA.CustomerBuyAwardNo, CBA.CustomerBuyAwardName, CBA.StartDate, CBA.RegDate, CBA.FromPrice, CBA.ToPrice, CBA.Descript,
        CBA.AwardTypeCode, CBA.GCustomerGroupID, dbo.EshterakType.EshterakTypeCode, dbo.EshterakType.EshterakTypeName, CalcTakhfif
FROM   dbo.CustomerBuyAward AS CBA INNER JOIN dbo.EshterakType ON CBA.GCustomerGroupID = dbo.EshterakType.GEshterakTypeId";
            ExecuteCommand(strSql);
        }
        /// <summary>
        /// Adds four flag and number columns to SaleElement. Then it rebinds View_SaleElement and
        /// redefines the insert, update-or-insert and update procedures to carry them.
        /// </summary>
        private void SaleElement()
        {
            // Each new column is NOT NULL with default 0. Existing elements therefore read as not
            // discount, not tax and not club, with SubDetail6 = 0.
            string strSql = "ALTER TABLE dbo.SaleElement ADD IsDiscount bit NOT NULL CONSTRAINT DF_SaleElement_IsDiscount DEFAULT ((0))";
            ExecuteCommand(strSql);

            strSql = "ALTER TABLE dbo.SaleElement ADD SubDetail6 int NOT NULL CONSTRAINT DF_SaleElement_SubDetail6 DEFAULT ((0))";
            ExecuteCommand(strSql);

            strSql = "ALTER TABLE dbo.SaleElement ADD IsTAX bit NOT NULL CONSTRAINT DF_SaleElement_IsTAX DEFAULT ((0))";
            ExecuteCommand(strSql);

            strSql = "ALTER TABLE dbo.SaleElement ADD IsClub bit NOT NULL CONSTRAINT DF_SaleElement_IsClub DEFAULT ((0))";
            ExecuteCommand(strSql);

            // A view's column list is fixed when the view is created or altered. Re-issuing it
            // after the ADD statements is what makes SE.* include the new columns. The INNER JOIN
            // to CalcKind drops elements whose CalcKindCode is absent there. The LEFT joins keep
            // elements with no account or sub-detail, and their codes and names come back NULL.
            strSql = @"ALTER VIEW [dbo].[View_SaleElement]
AS
SELECT SE.*, dbo.tblCoding.AccCode, dbo.tblCoding.AccName, Sdtl4.SubDetailCode AS SubDetailCode4,
    Sdtl4.SubDetailName AS SubDetailName4, Sdtl5.SubDetailCode AS SubDetailCode5,
    Sdtl5.SubDetailName AS SubDetailName5, Sdtl6.SubDetailCode AS SubDetailCode6,
    Sdtl6.SubDetailName AS SubDetailName6, dbo.CalcKind.CalcKindName
FROM   dbo.SaleElement AS SE INNER JOIN dbo.CalcKind ON SE.CalcKindCode = dbo.CalcKind.CalcKindCode  LEFT OUTER JOIN
    dbo.tblCoding ON SE.GAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON SE.GSubDetailID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON SE.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl4 ON SE.GSubDetailID4 = Sdtl4.GSubDetailID";
            ExecuteCommand(strSql);

            // The new parameters default to 0, the same as the column defaults, so callers that
            // omit them store 0. Here @IsTAX defaults to 0 as well. In the update-or-insert and
            // update procedures it has no default and must be passed.
            strSql = @"ALTER PROCEDURE [dbo].[usp_SaleElementInsert]
(
    @ElementCode nvarchar(10),
    @ElementName nvarchar(50),
    @CalcPreority int,
    @PrintPreority int,
    @LatinElementName nvarchar(50),
    @ElementKindCode int,
    @CalcKindCode int,
    @OperativeCode int,
    @RelationKindCode int,
    @CanditionKindCode int,
    @PriceElemanTAShimKindCode int,
    @UseInDocumentCode int,
    @PriceKindCode int,
    @ShowInHesabDocument tinyint,
    @ShowInSaleDocument tinyint,
    @ShowElemanInFactor tinyint,
    @Active tinyint,
    @KhonsaElemanHesabKindCode int,
    @GAccID uniqueidentifier,
    @GSubDetailID4 uniqueidentifier,
    @GSubDetailID5 uniqueidentifier,
    @GSubDetailID6 uniqueidentifier,
    @DarsadMaliat int,
    @IsVAT bit,
    @IsTAX bit = 0,
    @IsLoyal bit,
    @GCompanyID uniqueidentifier,
    @SubDetail4 int = 0,
    @SubDetail5 int = 0,
    @SubDetail6 int = 0,
    @IsDiscount bit = 0,
    @IsClub bit = 0
)
AS
SET NOCOUNT ON
DECLARE @GSaleElementsID uniqueidentifier
SET @GSaleElementsID = NEWID()
INSERT INTO [SaleElement] (
    [GSaleElementsID],
    [ElementCode],
    [ElementName],
    [CalcPreority],
    [PrintPreority],
    [LatinElementName],
    [ElementKindCode],
    [CalcKindCode],
    [OperativeCode],
    [RelationKindCode],
    [CanditionKindCode],
    [PriceElemanTAShimKindCode],
    [UseInDocumentCode],
    [PriceKindCode],
    [ShowInHesabDocument],
    [ShowInSaleDocument],
    [ShowElemanInFactor],
    [Active],
    [KhonsaElemanHesabKindCode],
    [GAccID],
    [GSubDetailID4],
    [GSubDetailID5],
    [GSubDetailID6],
    [DarsadMaliat],
    [IsVAT],
    [IsTAX],
    [IsLoyal],
    [GCompanyID],
    [SubDetail4],
    [SubDetail5],
    [SubDetail6],
    [IsDiscount],
    [IsClub]
) VALUES (
    @GSaleElementsID,
    @ElementCode,
    @ElementName,
    @CalcPreority,
    @PrintPreority,
    @LatinElementName,
    @ElementKindCode,
    @CalcKindCode,
    @OperativeCode,
    @RelationKindCode,
    @CanditionKindCode,
    @PriceElemanTAShimKindCode,
    @UseInDocumentCode,
    @PriceKindCode,
    @ShowInHesabDocument,
    @ShowInSaleDocument,
    @ShowElemanInFactor,
    @Active,
    @KhonsaElemanHesabKindCode,
    @GAccID,
    @GSubDetailID4,
    @GSubDetailID5,
    @GSubDetailID6,
    @DarsadMaliat,
    @IsVAT,
    @IsTAX,
    @IsLoyal,
    @GCompanyID,
    @SubDetail4,
    @SubDetail5,
    @SubDetail6,
    @IsDiscount,
    @IsClub
)
SELECT @GSaleElementsID AS GSaleElementsID";
            // Runs the insert procedure. It returns the generated GSaleElementsID as a one-row
            // result.
            ExecuteCommand(strSql);

            // The row whose id is passed in is overwritten; without one, a row with that
            // CalcKindCode, the one with the highest Active chosen by TOP 1, is. Otherwise a new
            // row is inserted with a new id, and @GCompanyID is not set on that path.
            strSql = @"ALTER PROCEDURE [dbo].[usp_SaleElementUpdateInsert]
(
    @GSaleElementsID uniqueidentifier,
    @ElementCode nvarchar(10),
    @ElementName nvarchar(50),
    @CalcPreority int,
    @PrintPreority int,
    @LatinElementName nvarchar(50),
    @ElementKindCode int,
    @CalcKindCode int,
    @OperativeCode int,
    @RelationKindCode int,
    @CanditionKindCode int,
    @PriceElemanTAShimKindCode int,
    @UseInDocumentCode int,
    @PriceKindCode int,
    @ShowInHesabDocument tinyint,
    @ShowInSaleDocument tinyint,
    @ShowElemanInFactor tinyint,
    @Active tinyint,
    @KhonsaElemanHesabKindCode int,
    @GAccID uniqueidentifier,
    @GSubDetailID4 uniqueidentifier,
    @GSubDetailID5 uniqueidentifier,
    @GSubDetailID6 uniqueidentifier,
    @DarsadMaliat int,
    @IsVAT bit,
    @IsTAX bit,
    @IsLoyal bit,
    @SubDetail4 int = 0,
    @SubDetail5 int = 0,
    @SubDetail6 int = 0,
    @IsDiscount bit = 0,
    @IsClub bit = 0
)
AS
IF EXISTS (SELECT TOP 1 1 FROM saleelement WHERE CalcKindcode = @CalcKindCode OR [GSaleElementsID] = @GSaleElementsID)
BEGIN
	SET @GSaleElementsID = (SELECT TOP 1 [GSaleElementsID] FROM [SaleElement] WHERE [CalcKindCode] = @CalcKindCode OR [GSaleElementsID] = @GSaleElementsID ORDER BY CASE WHEN [GSaleElementsID] = @GSaleElementsID THEN 0 ELSE 1 END, Active DESC)
	UPDATE [SaleElement] SET
		[ElementCode] = @ElementCode,
		[ElementName] = @ElementName,
		[CalcPreority] = @CalcPreority,
		[PrintPreority] = @PrintPreority,
		[LatinElementName] = @LatinElementName,
		[ElementKindCode] = @ElementKindCode,
		[CalcKindCode] = @CalcKindCode,
		[OperativeCode] = @OperativeCode,
		[RelationKindCode] = @RelationKindCode,
		[CanditionKindCode] = @CanditionKindCode,
		[PriceElemanTAShimKindCode] = @PriceElemanTAShimKindCode,
		[UseInDocumentCode] = @UseInDocumentCode,
		[PriceKindCode] = @PriceKindCode,
		[ShowInHesabDocument] = @ShowInHesabDocument,
		[ShowInSaleDocument] = @ShowInSaleDocument,
		[ShowElemanInFactor] = @ShowElemanInFactor,
		[Active] = @Active,
		[KhonsaElemanHesabKindCode] = @KhonsaElemanHesabKindCode,
		[GAccID] = @GAccID,
		[GSubDetailID4] = @GSubDetailID4,
		[GSubDetailID5] = @GSubDetailID5,
		[GSubDetailID6] = @GSubDetailID6,
		[DarsadMaliat] = @DarsadMaliat,
		[IsVAT] = @IsVAT,
		[IsTAX] = @IsTAX,
		[IsLoyal] = @IsLoyal,
		[SubDetail4] = @SubDetail4,
		[SubDetail5] = @SubDetail5,
		[SubDetail6] = @SubDetail6,
		[IsDiscount] = @IsDiscount,
		[IsClub] = @IsClub
	WHERE [GSaleElementsID] = @GSaleElementsID
	END
ELSE
BEGIN
	SET @GSaleElementsID = NEWID()
	INSERT INTO [SaleElement] (
		[GSaleElementsID],
		[ElementCode],
		[ElementName],
		[CalcPreority],
		[PrintPreority],
		[LatinElementName],
		[ElementKindCode],
		[CalcKindCode],
		[OperativeCode],
		[RelationKindCode],
		[CanditionKindCode],
		[PriceElemanTAShimKindCode],
		[UseInDocumentCode],
		[PriceKindCode],
		[ShowInHesabDocument],
		[ShowInSaleDocument],
		[ShowElemanInFactor],
		[Active],
		[KhonsaElemanHesabKindCode],
		[GAccID],
		[GSubDetailID4],
		[GSubDetailID5],
		[GSubDetailID6],
		[DarsadMaliat],
		[IsVAT],
		[IsTAX],
		[IsLoyal],
		[SubDetail4],
		[SubDetail5],
		[SubDetail6],
		[IsDiscount],
		[IsClub]
	) VALUES (
		@GSaleElementsID,
		@ElementCode,
		@ElementName,
		@CalcPreority,
		@PrintPreority,
		@LatinElementName,
		@ElementKindCode,
		@CalcKindCode,
		@OperativeCode,
		@RelationKindCode,
		@CanditionKindCode,
		@PriceElemanTAShimKindCode,
		@UseInDocumentCode,
		@PriceKindCode,
		@ShowInHesabDocument,
		@ShowInSaleDocument,
		@ShowElemanInFactor,
		@Active,
		@KhonsaElemanHesabKindCode,
		@GAccID,
		@GSubDetailID4,
		@GSubDetailID5,
		@GSubDetailID6,
		@DarsadMaliat,
		@IsVAT,
		@IsTAX,
		@IsLoyal,
		@SubDetail4,
		@SubDetail5,
		@SubDetail6,
		@IsDiscount,
		@IsClub
	)
END
SELECT @GSaleElementsID AS GSaleElementsID";
            // Worked case for the procedure above: no row has the passed id, and two rows have
            // CalcKindCode 4 with Active values 1 and 0. A call with CalcKindCode 4 then
            // overwrites the row with Active 1 and returns that row's id, not the one passed in.
            // If the passed id does exist, that row is updated even when other rows share its
            // CalcKindCode.
            ExecuteCommand(strSql);

            // Updates by id only and does not take or change GCompanyID. An unknown id updates no
            // rows.
            strSql = @"ALTER PROCEDURE [dbo].[usp_SaleElementUpdate]
(
    @GSaleElementsID uniqueidentifier,
    @ElementCode nvarchar(10),
    @ElementName nvarchar(50),
    @CalcPreority int,
    @PrintPreority int,
    @LatinElementName nvarchar(50),
    @ElementKindCode int,
    @CalcKindCode int,
    @OperativeCode int,
    @RelationKindCode int,
    @CanditionKindCode int,
    @PriceElemanTAShimKindCode int,
    @UseInDocumentCode int,
    @PriceKindCode int,
    @ShowInHesabDocument tinyint,
    @ShowInSaleDocument tinyint,
    @ShowElemanInFactor tinyint,
    @Active tinyint,
    @KhonsaElemanHesabKindCode int,
    @GAccID uniqueidentifier,
    @GSubDetailID4 uniqueidentifier,
    @GSubDetailID5 uniqueidentifier,
    @GSubDetailID6 uniqueidentifier,
    @DarsadMaliat int,
    @IsVAT bit,
    @IsTAX bit,
    @IsLoyal bit,
    @SubDetail4 int = 0,
    @SubDetail5 int = 0,
    @SubDetail6 int = 0,
    @IsDiscount bit = 0,
    @IsClub bit = 0
)
AS
SET NOCOUNT ON
UPDATE
    [SaleElement]
SET
    [ElementCode] = @ElementCode,
    [ElementName] = @ElementName,
    [CalcPreority] = @CalcPreority,
    [PrintPreority] = @PrintPreority,
    [LatinElementName] = @LatinElementName,
    [ElementKindCode] = @ElementKindCode,
    [CalcKindCode] = @CalcKindCode,
    [OperativeCode] = @OperativeCode,
    [RelationKindCode] = @RelationKindCode,
    [CanditionKindCode] = @CanditionKindCode,
    [PriceElemanTAShimKindCode] = @PriceElemanTAShimKindCode,
    [UseInDocumentCode] = @UseInDocumentCode,
    [PriceKindCode] = @PriceKindCode,
    [ShowInHesabDocument] = @ShowInHesabDocument,
    [ShowInSaleDocument] = @ShowInSaleDocument,
    [ShowElemanInFactor] = @ShowElemanInFactor,
    [Active] = @Active,
    [KhonsaElemanHesabKindCode] = @KhonsaElemanHesabKindCode,
    [GAccID] = @GAccID,
    [GSubDetailID4] = @GSubDetailID4,
    [GSubDetailID5] = @GSubDetailID5,
    [GSubDetailID6] = @GSubDetailID6,
    [DarsadMaliat] = @DarsadMaliat,
    [IsVAT] = @IsVAT,
    [IsTAX] = @IsTAX,
    [IsLoyal] = @IsLoyal,
    [SubDetail4] = @SubDetail4,
    [SubDetail5] = @SubDetail5,
    [SubDetail6] = @SubDetail6,
    [IsDiscount] = @IsDiscount,
    [IsClub] = @IsClub
WHERE
    [GSaleElementsID] = @GSaleElementsID";
            ExecuteCommand(strSql);
        }
        /// <summary>
        /// Creates and defines a report view over the sale factor detail elements. It then widens
        /// ElementPercent and redefines the insert procedure to accept the wider type.
        /// </summary>
        private void SaleFactorDetailElement()
        {
            // The CREATE with a plain SELECT * makes the view exist, so that the ALTER VIEW that
            // follows can give it its real definition.
            string strSql = @"CREATE VIEW [dbo].[View_SaleFactorDetailElementReport]
AS
SELECT *
FROM SaleFactorDetailElement ";
            ExecuteCommand(strSql);

            // Each row's ElementPrice lands in at most one of three columns, chosen from the
            // element's current SaleElement.CalcKindCode rather than the CalcKindCode stored on
            // the detail row. Kind 4 goes to Discounnt. Kind 3 with neither IsVAT nor IsTAX set
            // goes to OtherCosst. Kind 3 with either flag set goes to OtherCosst_TaxVat. Every
            // other kind gives 0 in all three. Example: price 500, kind 3, IsVAT 0, IsTAX 1 gives
            // 0, 0, 500. The INNER JOINs drop detail rows whose element or SaleFactorMaster row is
            // missing.
            strSql = @"ALTER VIEW [dbo].[View_SaleFactorDetailElementReport]
AS
SELECT GSaleFactorDetailID, SFE.GSaleFactorID, AccYear, SaleFactorDate,
	CASE SE.CalcKindCode WHEN 4 THEN ElementPrice ELSE 0 END AS Discounnt,
	CASE WHEN SE.CalcKindCode = 3 AND IsVAT = 0 AND IsTAX = 0  THEN ElementPrice ELSE 0 END AS OtherCosst,
	CASE WHEN SE.CalcKindCode = 3 AND (IsVAT = 1 OR IsTAX = 1) THEN ElementPrice ELSE 0 END AS OtherCosst_TaxVat
FROM SaleFactorDetailElement AS SFE INNER JOIN SaleElement AS SE ON SFE.GElementID = SE.GSaleElementsID INNER JOIN
	SaleFactorMaster AS Sfm ON Sfm.GSaleFactorMasterID = SFE.GSaleFactorID";
            ExecuteCommand(strSql);

            // With 14 decimal places the column holds fractional percentages, such as
            // 33.33333333333333, that are stored to 14 places.
            strSql = @"ALTER TABLE SaleFactorDetailElement ALTER COLUMN ElementPercent decimal(28, 14)";
            ExecuteCommand(strSql);

            // @ElementPercent is declared as decimal(28, 14), the same as the column, so a value
            // is not rounded by a narrower parameter type before the insert. ElementPrice stays
            // decimal(18, 0), which holds whole amounts only. The new row id is generated here and
            // returned as a one-row result.
            strSql = @"ALTER PROCEDURE [dbo].[usp_SaleFactorDetailElementInsert]
(
	@GSaleFactorDetailID uniqueidentifier,
	@GSaleFactorID uniqueidentifier,
	@GElementID uniqueidentifier,
	@CalcKindCode tinyint,
	@ElementPercent decimal(28, 14),
	@ElementPrice decimal(18, 0),
	@GCompanyID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GSaleFactorDetailElementID uniqueidentifier
SET @GSaleFactorDetailElementID = NEWID()
INSERT INTO [SaleFactorDetailElement]
(
	[GSaleFactorDetailElementID],
	[GSaleFactorDetailID],
	[GSaleFactorID],
	[GElementID],
	[CalcKindCode],
	[ElementPercent],
	[ElementPrice],
	[GCompanyID]
) VALUES (
	@GSaleFactorDetailElementID,
	@GSaleFactorDetailID,
	@GSaleFactorID,
	@GElementID,
	@CalcKindCode,
	@ElementPercent,
	@ElementPrice,
	@GCompanyID
)
SELECT @GSaleFactorDetailElementID AS GSaleFactorDetailElementID";
            ExecuteCommand(strSql);
        }
    }
}
