/*
 * Upgrades a SQL Server sales schema by sending hand-written T-SQL batches, one at a time, through
 * ExecuteCommand from private methods of the partial FixTables class. Each method handles one
 * table. It first adds or reshapes columns, then creates or alters the views and stored procedures
 * that read or write them, so those objects compile against the new shape. The methods share no
 * state beyond the command channel. Within a method the order matters, because later batches name
 * columns or objects made by earlier ones. New columns are NOT NULL with a DEFAULT constraint, so
 * existing rows get a value.
 */
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Dorsanex.Common;
using Dorsanex.Const;
using Dorsanex.Core;
using Dorsanex.Core.Management;
 


namespace Dorsanex.Data
{
	public partial class FixTables
	{

        /// <summary>
        /// Builds the link table between sale invoices and stock records, then a procedure that
        /// removes duplicate links. Three batches are needed because CREATE TABLE, the default
        /// constraint and CREATE PROCEDURE are sent separately, and CREATE PROCEDURE must be the
        /// only statement in its batch.
        /// </summary>
        private void SalefactorOrderStock()
        {
            // The key is a uniqueidentifier marked ROWGUIDCOL with a clustered primary key, so
            // every link row needs its own GUID. Nothing here stops the same SalefactorId and
            // OrderStockId pair from being stored twice.
            string sqlStr =
   "CREATE TABLE [dbo].[SalefactorOrderStock](\r\n" +
    "	[SalefactorOrderStockId] [uniqueidentifier] ROWGUIDCOL NOT NULL,\r\n" +
    "	[SalefactorId] [uniqueidentifier] NOT NULL,\r\n" +
    "	[OrderStockId] [uniqueidentifier] NOT NULL,\r\n" +
    " CONSTRAINT [PK_SalefactorOrderStock] PRIMARY KEY CLUSTERED\r\n" +
    "(\r\n" +
    "	[SalefactorOrderStockId] ASC\r\n" +
    ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
    ") ON [PRIMARY]";
            ExecuteCommand(sqlStr);

            // Adds newid() as the key default after the table exists. The cleanup procedure below
            // inserts rows without naming the key column, so it depends on this default to fill
            // SalefactorOrderStockId.
            sqlStr =
"ALTER TABLE [dbo].[SalefactorOrderStock] ADD  CONSTRAINT [DF_SalefactorOrderStock_SalefactorOrderStockId]  DEFAULT (newid()) FOR [SalefactorOrderStockId]";
            ExecuteCommand(sqlStr);

            // Deduplicates by copying the DISTINCT pairs into a temp table, emptying the table,
            // and reinserting the pairs with fresh keys from the default. For example, rows (A,X),
            // (A,X), (A,X), (A,Y) become two rows, (A,X) and (A,Y), and their old key values are
            // not kept.
            sqlStr =
 "CREATE PROCEDURE [dbo].[usp_SaleFactorOrderStock_FIX]\r\n" +
    "AS\r\n" +
    "BEGIN\r\n" +
    "	SELECT DISTINCT SalefactorId, OrderStockId\r\n" +
    "	INTO #SaleFactorOrderStock\r\n" +
    "	FROM SaleFactorOrderStock\r\n" +
    "	DELETE FROM SaleFactorOrderStock\r\n" +
    "	INSERT INTO SaleFactorOrderStock (SalefactorId, OrderStockId)\r\n" +
    "	SELECT SalefactorId, OrderStockId\r\n" +
    "	FROM #SaleFactorOrderStock\r\n" +
    "	DROP TABLE #SaleFactorOrderStock\r\n" +
    "END";
            ExecuteCommand(sqlStr);
        }

        /// <summary>
        /// Adds a stored commission amount to the invoice-to-visitor rows and widens the insert
        /// procedure to accept it.
        /// </summary>
        private void SaleFactorToVisitor()
        {
            // Because the column is NOT NULL with a DEFAULT, SQL Server fills 0 into every
            // existing row. decimal(18, 0) holds whole amounts only.
            string sqlStr = "ALTER TABLE dbo.SaleFactorToVisitor ADD PorsantPrice decimal(18, 0) NOT NULL CONSTRAINT DF_SaleFactorToVisitor_PorsantPrice DEFAULT 0";
            ExecuteCommand(sqlStr);
             // The new @PorsantPrice value is added last in both the column list and the VALUES
             // list, which must stay in the same positions. A caller value with a fraction, such
             // as 1234.6, is rounded to the parameter's scale of 0 and stored as 1235, while
             // @Porsant keeps two decimals.
             sqlStr =
 "ALTER PROCEDURE [dbo].[usp_SaleFactorToVisitorInsert] (\r\n" +
    "	@GVisitorID uniqueidentifier,\r\n" +
    "	@GSaleFactorId uniqueidentifier,\r\n" +
    "	@IsTafzil5 bit,\r\n" +
    "	@Porsant decimal(18, 2),\r\n" +
    "	@PorsantPrice decimal(18, 0),\r\n" +
    "    @SaleReturn Tinyint,\r\n" +
    "	@GCompanyID uniqueidentifier\r\n" +
    ")\r\n" +
    "AS\r\n" +
    "SET NOCOUNT ON\r\n" +
    "DECLARE @ID uniqueidentifier\r\n" +
    "SET @ID = NEWID()\r\n" +
    "INSERT INTO [SaleFactorToVisitor] (\r\n" +
    "	[GSaleFactorToVisitorId],\r\n" +
    "	[GVisitorID],\r\n" +
    "	[GSaleFactorId],\r\n" +
    "	[IsTafzil5],\r\n" +
    "	[Porsant],\r\n" +
    "    [SaleReturn],\r\n" +
    "	[GCompanyID],\r\n" +
    "	[PorsantPrice]\r\n" +
    ") VALUES (\r\n" +
    "	@ID,\r\n" +
    "	@GVisitorID,\r\n" +
    "	@GSaleFactorId,\r\n" +
    "	@IsTafzil5,\r\n" +
    "	@Porsant,\r\n" +
    "    @SaleReturn,\r\n" +
    "	@GCompanyID,\r\n" +
    "	@PorsantPrice\r\n" +
    ")\r\n" +
    "SELECT @ID AS SaleFactorToVisitorId";
            ExecuteCommand(sqlStr);
        }

        /// <summary>
        /// Adds the CalcTakhfif flag to customer purchase rewards and alters the insert, update and
        /// both select procedures so the flag is written and read everywhere the other award fields
        /// are.
        /// </summary>
        private void CustomerBuyAward()
        {
            // Existing awards receive 1 from the DEFAULT, so their stored CalcTakhfif value is 1
            // unless it is later updated.
            string sqlStr = "ALTER TABLE dbo.CustomerBuyAward ADD CalcTakhfif bit NOT NULL CONSTRAINT DF_CustomerBuyAward_CalcTakhfif DEFAULT CAST(1 AS bit)";
            ExecuteCommand(sqlStr);
            // Generates the award key with NEWID inside the procedure and returns it as the result
            // set. This lets a caller read the new CustomerBuyAwardID without supplying one.
            sqlStr =
"ALTER PROCEDURE [dbo].[usp_CustomerBuyAwardInsert] (\r\n" +
    "    @CustomerBuyAwardNo nvarchar(10),\r\n" +
    "    @CustomerBuyAwardName nvarchar(100),\r\n" +
    "    @StartDate nvarchar(10),\r\n" +
    "    @RegDate nvarchar(10),\r\n" +
    "    @FromPrice decimal(18, 0),\r\n" +
    "    @ToPrice decimal(18, 0),\r\n" +
    "    @Descript nvarchar(500),\r\n" +
    "    @AwardTypeCode tinyint,\r\n" +
    "    @GCustomerGroupID uniqueidentifier,\r\n" +
    "    @CalcTakhfif bit\r\n" +
    ")\r\n" +
    "AS\r\n" +
    "SET NOCOUNT ON\r\n" +
    "DECLARE @CustomerBuyAwardID uniqueidentifier\r\n" +
    "SET @CustomerBuyAwardID = NEWID()\r\n" +
    "INSERT INTO [CustomerBuyAward] (\r\n" +
    "    [CustomerBuyAwardID],\r\n" +
    "    [CustomerBuyAwardNo],\r\n" +
    "    [CustomerBuyAwardName],\r\n" +
    "    [StartDate],\r\n" +
    "    [RegDate],\r\n" +
    "    [FromPrice],\r\n" +
    "    [ToPrice],\r\n" +
    "    [Descript],\r\n" +
    "    [AwardTypeCode],\r\n" +
    "    [GCustomerGroupID],\r\n" +
    "    [CalcTakhfif]\r\n" +
    ") VALUES (\r\n" +
    "    @CustomerBuyAwardID,\r\n" +
    "    @CustomerBuyAwardNo,\r\n" +
    "    @CustomerBuyAwardName,\r\n" +
    "    @StartDate,\r\n" +
    "    @RegDate,\r\n" +
    "    @FromPrice,\r\n" +
    "    @ToPrice,\r\n" +
    "    @Descript,\r\n" +
    "    @AwardTypeCode,\r\n" +
    "    @GCustomerGroupID,\r\n" +
    "    @CalcTakhfif\r\n" +
    ")\r\n" +
    "SELECT @CustomerBuyAwardID AS CustomerBuyAwardID";
            ExecuteCommand(sqlStr);
            // Every column except the key is overwritten, so a caller must pass the current values
            // of fields it does not mean to change, CalcTakhfif included.
            sqlStr =
"ALTER PROCEDURE [dbo].[usp_CustomerBuyAwardUpdate] (\r\n" +
    "    @CustomerBuyAwardID uniqueidentifier,\r\n" +
    "    @CustomerBuyAwardNo nvarchar(10),\r\n" +
    "    @CustomerBuyAwardName nvarchar(100),\r\n" +
    "    @StartDate nvarchar(10),\r\n" +
    "    @RegDate nvarchar(10),\r\n" +
    "    @FromPrice decimal(18, 0),\r\n" +
    "    @ToPrice decimal(18, 0),\r\n" +
    "    @Descript nvarchar(500),\r\n" +
    "    @AwardTypeCode tinyint,\r\n" +
    "    @GCustomerGroupID uniqueidentifier,\r\n" +
    "    @CalcTakhfif bit\r\n" +
    ")\r\n" +
    "AS\r\n" +
    "SET NOCOUNT ON\r\n" +
    "UPDATE\r\n" +
    "    [CustomerBuyAward]\r\n" +
    "SET\r\n" +
    "    [CustomerBuyAwardNo] = @CustomerBuyAwardNo,\r\n" +
    "    [CustomerBuyAwardName] = @CustomerBuyAwardName,\r\n" +
    "    [StartDate] = @StartDate,\r\n" +
    "    [RegDate] = @RegDate,\r\n" +
    "    [FromPrice] = @FromPrice,\r\n" +
    "    [ToPrice] = @ToPrice,\r\n" +
    "    [Descript] = @Descript,\r\n" +
    "    [AwardTypeCode] = @AwardTypeCode,\r\n" +
    "    [GCustomerGroupID] = @GCustomerGroupID,\r\n" +
    "    [CalcTakhfif] = @CalcTakhfif\r\n" +
    "WHERE\r\n" +
    "    [CustomerBuyAwardID] = @CustomerBuyAwardID";
            ExecuteCommand(sqlStr);
            // The INNER JOIN to EshterakType on GCustomerGroupID means an award whose group id has
            // no matching EshterakType row returns no row here, even when the award itself exists.
            sqlStr =
"ALTER PROCEDURE [dbo].[usp_CustomerBuyAwardSelect]\r\n" +
"(\r\n" +
    "    @CustomerBuyAwardID uniqueidentifier\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"SELECT CBA.CustomerBuyAwardID, CBA.CustomerBuyAwardNo, CBA.CustomerBuyAwardName, CBA.StartDate, CBA.RegDate, CBA.FromPrice, CBA.ToPrice, CBA.Descript,\r\n" +
        "        CBA.AwardTypeCode, CBA.GCustomerGroupID, dbo.EshterakType.EshterakTypeCode, dbo.EshterakType.EshterakTypeName, CalcTakhfif\r\n" +
"FROM   dbo.CustomerBuyAward AS CBA INNER JOIN dbo.EshterakType ON CBA.GCustomerGroupID = dbo.EshterakType.GEshterakTypeId\r\n" +
"WHERE [CustomerBuyAwardID] = @CustomerBuyAwardID";
            ExecuteCommand(sqlStr);
            // Uses the same column list and INNER JOIN as the single-row select, so the list only
            // includes awards whose group exists in EshterakType.
            sqlStr =
"ALTER PROCEDURE [dbo].[usp_CustomerBuyAwardSelectAll] AS\r\n" +
"SET NOCOUNT ON\r\n" +
"SELECT CBA.CustomerBuyAwardID, CBA.CustomerBuyAwardNo, CBA.CustomerBuyAwardName, CBA.StartDate, CBA.RegDate, CBA.FromPrice, CBA.ToPrice, CBA.Descript,\r\n" +
        "        CBA.AwardTypeCode, CBA.GCustomerGroupID, dbo.EshterakType.EshterakTypeCode, dbo.EshterakType.EshterakTypeName, CalcTakhfif\r\n" +
"FROM   dbo.CustomerBuyAward AS CBA INNER JOIN dbo.EshterakType ON CBA.GCustomerGroupID = dbo.EshterakType.GEshterakTypeId";
            ExecuteCommand(sqlStr);
        }

        /// <summary>
        /// Adds the discount, tax, club and sixth sub-detail fields to sale price elements, then
        /// refreshes the view and the three write procedures so they carry the new columns. The
        /// view must be altered after the columns are added, because a view defined with SE.* keeps
        /// the column list it had when it was last created or altered.
        /// </summary>
        private void SaleElement()
        {
            // Each of the four columns is NOT NULL with DEFAULT 0, so existing elements read as
            // not discount, not tax and not club, with SubDetail6 set to 0.
            string sqlStr = "ALTER TABLE dbo.SaleElement ADD IsDiscount bit NOT NULL CONSTRAINT DF_SaleElement_IsDiscount DEFAULT ((0))";
            ExecuteCommand(sqlStr);
            sqlStr = "ALTER TABLE dbo.SaleElement ADD SubDetail6 int NOT NULL CONSTRAINT DF_SaleElement_SubDetail6 DEFAULT ((0))";
            ExecuteCommand(sqlStr);
            sqlStr = "ALTER TABLE dbo.SaleElement ADD IsTAX bit NOT NULL CONSTRAINT DF_SaleElement_IsTAX DEFAULT ((0))";
            ExecuteCommand(sqlStr);
            sqlStr = "ALTER TABLE dbo.SaleElement ADD IsClub bit NOT NULL CONSTRAINT DF_SaleElement_IsClub DEFAULT ((0))";
            ExecuteCommand(sqlStr);
            // The INNER JOIN to CalcKind drops any element whose CalcKindCode has no CalcKind row.
            // The LEFT OUTER JOINs keep elements that have no account or sub-detail and return
            // nulls for those names. tblSubDetailGroup is joined three times under the aliases
            // Sdtl4 to Sdtl6, one for each GSubDetailID column.
            sqlStr =
"ALTER VIEW [dbo].[View_SaleElement]\r\n" +
"AS\r\n" +
"SELECT SE.*, dbo.tblCoding.AccCode, dbo.tblCoding.AccName, Sdtl4.SubDetailCode AS SubDetailCode4,\r\n" +
    "    Sdtl4.SubDetailName AS SubDetailName4, Sdtl5.SubDetailCode AS SubDetailCode5,\r\n" +
    "    Sdtl5.SubDetailName AS SubDetailName5, Sdtl6.SubDetailCode AS SubDetailCode6,\r\n" +
    "    Sdtl6.SubDetailName AS SubDetailName6, dbo.CalcKind.CalcKindName\r\n" +
"FROM   dbo.SaleElement AS SE INNER JOIN dbo.CalcKind ON SE.CalcKindCode = dbo.CalcKind.CalcKindCode  LEFT OUTER JOIN\r\n" +
    "    dbo.tblCoding ON SE.GAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN\r\n" +
    "    dbo.tblSubDetailGroup AS Sdtl6 ON SE.GSubDetailID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN\r\n" +
    "    dbo.tblSubDetailGroup AS Sdtl5 ON SE.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN\r\n" +
    "    dbo.tblSubDetailGroup AS Sdtl4 ON SE.GSubDetailID4 = Sdtl4.GSubDetailID";
            ExecuteCommand(sqlStr);
            // The new parameters default to 0, so a caller that passes only the earlier parameter
            // set still runs, and the element is stored as not discount, not club and with
            // SubDetail6 set to 0. The new GSaleElementsID is made here with NEWID and returned as
            // the result set.
            sqlStr =
"ALTER PROCEDURE [dbo].[usp_SaleElementInsert]\r\n" +
"(\r\n" +
    "    @ElementCode nvarchar(10),\r\n" +
    "    @ElementName nvarchar(50),\r\n" +
    "    @CalcPreority int,\r\n" +
    "    @PrintPreority int,\r\n" +
    "    @LatinElementName nvarchar(50),\r\n" +
    "    @ElementKindCode int,\r\n" +
    "    @CalcKindCode int,\r\n" +
    "    @OperativeCode int,\r\n" +
    "    @RelationKindCode int,\r\n" +
    "    @CanditionKindCode int,\r\n" +
    "    @PriceElemanTAShimKindCode int,\r\n" +
    "    @UseInDocumentCode int,\r\n" +
    "    @PriceKindCode int,\r\n" +
    "    @ShowInHesabDocument tinyint,\r\n" +
    "    @ShowInSaleDocument tinyint,\r\n" +
    "    @ShowElemanInFactor tinyint,\r\n" +
    "    @Active tinyint,\r\n" +
    "    @KhonsaElemanHesabKindCode int,\r\n" +
    "    @GAccID uniqueidentifier,\r\n" +
    "    @GSubDetailID4 uniqueidentifier,\r\n" +
    "    @GSubDetailID5 uniqueidentifier,\r\n" +
    "    @GSubDetailID6 uniqueidentifier,\r\n" +
    "    @DarsadMaliat int,\r\n" +
    "    @IsVAT bit,\r\n" +
    "    @IsTAX bit = 0,\r\n" +
    "    @IsLoyal bit,\r\n" +
    "    @GCompanyID uniqueidentifier,\r\n" +
    "    @SubDetail4 int = 0,\r\n" +
    "    @SubDetail5 int = 0,\r\n" +
    "    @SubDetail6 int = 0,\r\n" +
    "    @IsDiscount bit = 0,\r\n" +
    "    @IsClub bit = 0\r\n" +
    ")\r\n" +
    "AS\r\n" +
    "SET NOCOUNT ON\r\n" +
    "DECLARE @GSaleElementsID uniqueidentifier\r\n" +
    "SET @GSaleElementsID = NEWID()\r\n" +
    "INSERT INTO [SaleElement] (\r\n" +
    "    [GSaleElementsID],\r\n" +
    "    [ElementCode],\r\n" +
    "    [ElementName],\r\n" +
    "    [CalcPreority],\r\n" +
    "    [PrintPreority],\r\n" +
    "    [LatinElementName],\r\n" +
    "    [ElementKindCode],\r\n" +
    "    [CalcKindCode],\r\n" +
    "    [OperativeCode],\r\n" +
    "    [RelationKindCode],\r\n" +
    "    [CanditionKindCode],\r\n" +
    "    [PriceElemanTAShimKindCode],\r\n" +
    "    [UseInDocumentCode],\r\n" +
    "    [PriceKindCode],\r\n" +
    "    [ShowInHesabDocument],\r\n" +
    "    [ShowInSaleDocument],\r\n" +
    "    [ShowElemanInFactor],\r\n" +
    "    [Active],\r\n" +
    "    [KhonsaElemanHesabKindCode],\r\n" +
    "    [GAccID],\r\n" +
    "    [GSubDetailID4],\r\n" +
    "    [GSubDetailID5],\r\n" +
    "    [GSubDetailID6],\r\n" +
    "    [DarsadMaliat],\r\n" +
    "    [IsVAT],\r\n" +
    "    [IsTAX],\r\n" +
    "    [IsLoyal],\r\n" +
    "    [GCompanyID],\r\n" +
    "    [SubDetail4],\r\n" +
    "    [SubDetail5],\r\n" +
    "    [SubDetail6],\r\n" +
    "    [IsDiscount],\r\n" +
    "    [IsClub]\r\n" +
    ") VALUES (\r\n" +
    "    @GSaleElementsID,\r\n" +
    "    @ElementCode,\r\n" +
    "    @ElementName,\r\n" +
    "    @CalcPreority,\r\n" +
    "    @PrintPreority,\r\n" +
    "    @LatinElementName,\r\n" +
    "    @ElementKindCode,\r\n" +
    "    @CalcKindCode,\r\n" +
    "    @OperativeCode,\r\n" +
    "    @RelationKindCode,\r\n" +
    "    @CanditionKindCode,\r\n" +
    "    @PriceElemanTAShimKindCode,\r\n" +
    "    @UseInDocumentCode,\r\n" +
    "    @PriceKindCode,\r\n" +
    "    @ShowInHesabDocument,\r\n" +
    "    @ShowInSaleDocument,\r\n" +
    "    @ShowElemanInFactor,\r\n" +
    "    @Active,\r\n" +
    "    @KhonsaElemanHesabKindCode,\r\n" +
    "    @GAccID,\r\n" +
    "    @GSubDetailID4,\r\n" +
    "    @GSubDetailID5,\r\n" +
    "    @GSubDetailID6,\r\n" +
    "    @DarsadMaliat,\r\n" +
    "    @IsVAT,\r\n" +
    "    @IsTAX,\r\n" +
    "    @IsLoyal,\r\n" +
    "    @GCompanyID,\r\n" +
    "    @SubDetail4,\r\n" +
    "    @SubDetail5,\r\n" +
    "    @SubDetail6,\r\n" +
    "    @IsDiscount,\r\n" +
    "    @IsClub\r\n" +
    ")\r\n" +
    "SELECT @GSaleElementsID AS GSaleElementsID";
            ExecuteCommand(sqlStr);
            // Acts as an upsert keyed on the @GSaleElementsID argument, else on CalcKindCode. The
            // row with that id, or without one a row of that code chosen by TOP 1 with the highest
            // Active, gets every field overwritten. Otherwise a row is inserted under a NEWID that
            // replaces the incoming @GSaleElementsID. Unlike the plain insert, GCompanyID is not set here.
            sqlStr =
"ALTER PROCEDURE [dbo].[usp_SaleElementUpdateInsert]\r\n" +
"(\r\n" +
    "    @GSaleElementsID uniqueidentifier,\r\n" +
    "    @ElementCode nvarchar(10),\r\n" +
    "    @ElementName nvarchar(50),\r\n" +
    "    @CalcPreority int,\r\n" +
    "    @PrintPreority int,\r\n" +
    "    @LatinElementName nvarchar(50),\r\n" +
    "    @ElementKindCode int,\r\n" +
    "    @CalcKindCode int,\r\n" +
    "    @OperativeCode int,\r\n" +
    "    @RelationKindCode int,\r\n" +
    "    @CanditionKindCode int,\r\n" +
    "    @PriceElemanTAShimKindCode int,\r\n" +
    "    @UseInDocumentCode int,\r\n" +
    "    @PriceKindCode int,\r\n" +
    "    @ShowInHesabDocument tinyint,\r\n" +
    "    @ShowInSaleDocument tinyint,\r\n" +
    "    @ShowElemanInFactor tinyint,\r\n" +
    "    @Active tinyint,\r\n" +
    "    @KhonsaElemanHesabKindCode int,\r\n" +
    "    @GAccID uniqueidentifier,\r\n" +
    "    @GSubDetailID4 uniqueidentifier,\r\n" +
    "    @GSubDetailID5 uniqueidentifier,\r\n" +
    "    @GSubDetailID6 uniqueidentifier,\r\n" +
    "    @DarsadMaliat int,\r\n" +
    "    @IsVAT bit,\r\n" +
    "    @IsTAX bit,\r\n" +
    "    @IsLoyal bit,\r\n" +
    "    @SubDetail4 int = 0,\r\n" +
    "    @SubDetail5 int = 0,\r\n" +
    "    @SubDetail6 int = 0,\r\n" +
    "    @IsDiscount bit = 0,\r\n" +
    "    @IsClub bit = 0\r\n" +
    ")\r\n" +
    "AS\r\n" +
    "IF EXISTS (SELECT TOP 1 1 FROM saleelement WHERE CalcKindcode = @CalcKindCode OR [GSaleElementsID] = @GSaleElementsID)\r\n" +
    "BEGIN\r\n" +
	"	SET @GSaleElementsID = (SELECT TOP 1 [GSaleElementsID] FROM [SaleElement] WHERE [CalcKindCode] = @CalcKindCode OR [GSaleElementsID] = @GSaleElementsID ORDER BY CASE WHEN [GSaleElementsID] = @GSaleElementsID THEN 0 ELSE 1 END, Active DESC)\r\n" +
	"	UPDATE [SaleElement] SET\r\n" +
	"		[ElementCode] = @ElementCode,\r\n" +
	"		[ElementName] = @ElementName,\r\n" +
	"		[CalcPreority] = @CalcPreority,\r\n" +
	"		[PrintPreority] = @PrintPreority,\r\n" +
	"		[LatinElementName] = @LatinElementName,\r\n" +
	"		[ElementKindCode] = @ElementKindCode,\r\n" +
	"		[CalcKindCode] = @CalcKindCode,\r\n" +
	"		[OperativeCode] = @OperativeCode,\r\n" +
	"		[RelationKindCode] = @RelationKindCode,\r\n" +
	"		[CanditionKindCode] = @CanditionKindCode,\r\n" +
	"		[PriceElemanTAShimKindCode] = @PriceElemanTAShimKindCode,\r\n" +
	"		[UseInDocumentCode] = @UseInDocumentCode,\r\n" +
	"		[PriceKindCode] = @PriceKindCode,\r\n" +
	"		[ShowInHesabDocument] = @ShowInHesabDocument,\r\n" +
	"		[ShowInSaleDocument] = @ShowInSaleDocument,\r\n" +
	"		[ShowElemanInFactor] = @ShowElemanInFactor,\r\n" +
	"		[Active] = @Active,\r\n" +
	"		[KhonsaElemanHesabKindCode] = @KhonsaElemanHesabKindCode,\r\n" +
	"		[GAccID] = @GAccID,\r\n" +
	"		[GSubDetailID4] = @GSubDetailID4,\r\n" +
	"		[GSubDetailID5] = @GSubDetailID5,\r\n" +
	"		[GSubDetailID6] = @GSubDetailID6,\r\n" +
	"		[DarsadMaliat] = @DarsadMaliat,\r\n" +
	"		[IsVAT] = @IsVAT,\r\n" +
	"		[IsTAX] = @IsTAX,\r\n" +
	"		[IsLoyal] = @IsLoyal,\r\n" +
	"		[SubDetail4] = @SubDetail4,\r\n" +
	"		[SubDetail5] = @SubDetail5,\r\n" +
	"		[SubDetail6] = @SubDetail6,\r\n" +
	"		[IsDiscount] = @IsDiscount,\r\n" +
	"		[IsClub] = @IsClub\r\n" +
	"	WHERE [GSaleElementsID] = @GSaleElementsID\r\n" +
	"	END\r\n" +
    "ELSE\r\n" +
    "BEGIN\r\n" +
	"	SET @GSaleElementsID = NEWID()\r\n" +
	"	INSERT INTO [SaleElement] (\r\n" +
    "		[GSaleElementsID],\r\n" +
    "		[ElementCode],\r\n" +
    "		[ElementName],\r\n" +
    "		[CalcPreority],\r\n" +
    "		[PrintPreority],\r\n" +
    "		[LatinElementName],\r\n" +
    "		[ElementKindCode],\r\n" +
    "		[CalcKindCode],\r\n" +
    "		[OperativeCode],\r\n" +
    "		[RelationKindCode],\r\n" +
    "		[CanditionKindCode],\r\n" +
    "		[PriceElemanTAShimKindCode],\r\n" +
    "		[UseInDocumentCode],\r\n" +
    "		[PriceKindCode],\r\n" +
    "		[ShowInHesabDocument],\r\n" +
    "		[ShowInSaleDocument],\r\n" +
    "		[ShowElemanInFactor],\r\n" +
    "		[Active],\r\n" +
    "		[KhonsaElemanHesabKindCode],\r\n" +
    "		[GAccID],\r\n" +
    "		[GSubDetailID4],\r\n" +
    "		[GSubDetailID5],\r\n" +
    "		[GSubDetailID6],\r\n" +
    "		[DarsadMaliat],\r\n" +
    "		[IsVAT],\r\n" +
    "		[IsTAX],\r\n" +
    "		[IsLoyal],\r\n" +
    "		[SubDetail4],\r\n" +
    "		[SubDetail5],\r\n" +
    "		[SubDetail6],\r\n" +
    "		[IsDiscount],\r\n" +
    "		[IsClub]\r\n" +
	"	) VALUES (\r\n" +
    "		@GSaleElementsID,\r\n" +
    "		@ElementCode,\r\n" +
    "		@ElementName,\r\n" +
    "		@CalcPreority,\r\n" +
    "		@PrintPreority,\r\n" +
    "		@LatinElementName,\r\n" +
    "		@ElementKindCode,\r\n" +
    "		@CalcKindCode,\r\n" +
    "		@OperativeCode,\r\n" +
    "		@RelationKindCode,\r\n" +
    "		@CanditionKindCode,\r\n" +
    "		@PriceElemanTAShimKindCode,\r\n" +
    "		@UseInDocumentCode,\r\n" +
    "		@PriceKindCode,\r\n" +
    "		@ShowInHesabDocument,\r\n" +
    "		@ShowInSaleDocument,\r\n" +
    "		@ShowElemanInFactor,\r\n" +
    "		@Active,\r\n" +
    "		@KhonsaElemanHesabKindCode,\r\n" +
    "		@GAccID,\r\n" +
    "		@GSubDetailID4,\r\n" +
    "		@GSubDetailID5,\r\n" +
    "		@GSubDetailID6,\r\n" +
    "		@DarsadMaliat,\r\n" +
    "		@IsVAT,\r\n" +
    "		@IsTAX,\r\n" +
    "		@IsLoyal,\r\n" +
    "		@SubDetail4,\r\n" +
    "		@SubDetail5,\r\n" +
    "		@SubDetail6,\r\n" +
    "		@IsDiscount,\r\n" +
    "		@IsClub\r\n" +
	"	)\r\n" +
    "END\r\n" +
    "SELECT @GSaleElementsID AS GSaleElementsID";
            // Returns the id of the row it wrote: the one passed in if it exists, else one with
            // that CalcKindCode, preferring higher Active values. For example, with two rows for
            // code 3 whose Active values are 0 and 1 and a new id passed, the row with Active 1 is
            // written and its id returned.
            ExecuteCommand(sqlStr);
            // Updates exactly the row named by @GSaleElementsID and overwrites every listed field.
            // GCompanyID is not a parameter, so an element's company is left unchanged by this
            // procedure.
            sqlStr =
"ALTER PROCEDURE [dbo].[usp_SaleElementUpdate]\r\n" +
"(\r\n" +
    "    @GSaleElementsID uniqueidentifier,\r\n" +
    "    @ElementCode nvarchar(10),\r\n" +
    "    @ElementName nvarchar(50),\r\n" +
    "    @CalcPreority int,\r\n" +
    "    @PrintPreority int,\r\n" +
    "    @LatinElementName nvarchar(50),\r\n" +
    "    @ElementKindCode int,\r\n" +
    "    @CalcKindCode int,\r\n" +
    "    @OperativeCode int,\r\n" +
    "    @RelationKindCode int,\r\n" +
    "    @CanditionKindCode int,\r\n" +
    "    @PriceElemanTAShimKindCode int,\r\n" +
    "    @UseInDocumentCode int,\r\n" +
    "    @PriceKindCode int,\r\n" +
    "    @ShowInHesabDocument tinyint,\r\n" +
    "    @ShowInSaleDocument tinyint,\r\n" +
    "    @ShowElemanInFactor tinyint,\r\n" +
    "    @Active tinyint,\r\n" +
    "    @KhonsaElemanHesabKindCode int,\r\n" +
    "    @GAccID uniqueidentifier,\r\n" +
    "    @GSubDetailID4 uniqueidentifier,\r\n" +
    "    @GSubDetailID5 uniqueidentifier,\r\n" +
    "    @GSubDetailID6 uniqueidentifier,\r\n" +
    "    @DarsadMaliat int,\r\n" +
    "    @IsVAT bit,\r\n" +
    "    @IsTAX bit,\r\n" +
    "    @IsLoyal bit,\r\n" +
    "    @SubDetail4 int = 0,\r\n" +
    "    @SubDetail5 int = 0,\r\n" +
    "    @SubDetail6 int = 0,\r\n" +
    "    @IsDiscount bit = 0,\r\n" +
    "    @IsClub bit = 0\r\n" +
    ")\r\n" +
    "AS\r\n" +
    "SET NOCOUNT ON\r\n" +
    "UPDATE\r\n" +
    "    [SaleElement]\r\n" +
    "SET\r\n" +
    "    [ElementCode] = @ElementCode,\r\n" +
    "    [ElementName] = @ElementName,\r\n" +
    "    [CalcPreority] = @CalcPreority,\r\n" +
    "    [PrintPreority] = @PrintPreority,\r\n" +
    "    [LatinElementName] = @LatinElementName,\r\n" +
    "    [ElementKindCode] = @ElementKindCode,\r\n" +
    "    [CalcKindCode] = @CalcKindCode,\r\n" +
    "    [OperativeCode] = @OperativeCode,\r\n" +
    "    [RelationKindCode] = @RelationKindCode,\r\n" +
    "    [CanditionKindCode] = @CanditionKindCode,\r\n" +
    "    [PriceElemanTAShimKindCode] = @PriceElemanTAShimKindCode,\r\n" +
    "    [UseInDocumentCode] = @UseInDocumentCode,\r\n" +
    "    [PriceKindCode] = @PriceKindCode,\r\n" +
    "    [ShowInHesabDocument] = @ShowInHesabDocument,\r\n" +
    "    [ShowInSaleDocument] = @ShowInSaleDocument,\r\n" +
    "    [ShowElemanInFactor] = @ShowElemanInFactor,\r\n" +
    "    [Active] = @Active,\r\n" +
    "    [KhonsaElemanHesabKindCode] = @KhonsaElemanHesabKindCode,\r\n" +
    "    [GAccID] = @GAccID,\r\n" +
    "    [GSubDetailID4] = @GSubDetailID4,\r\n" +
    "    [GSubDetailID5] = @GSubDetailID5,\r\n" +
    "    [GSubDetailID6] = @GSubDetailID6,\r\n" +
    "    [DarsadMaliat] = @DarsadMaliat,\r\n" +
    "    [IsVAT] = @IsVAT,\r\n" +
    "    [IsTAX] = @IsTAX,\r\n" +
    "    [IsLoyal] = @IsLoyal,\r\n" +
    "    [SubDetail4] = @SubDetail4,\r\n" +
    "    [SubDetail5] = @SubDetail5,\r\n" +
    "    [SubDetail6] = @SubDetail6,\r\n" +
    "    [IsDiscount] = @IsDiscount,\r\n" +
    "    [IsClub] = @IsClub\r\n" +
    "WHERE\r\n" +
    "    [GSaleElementsID] = @GSaleElementsID";
            ExecuteCommand(sqlStr);
        }

        /// <summary>
        /// Creates the per-line element report view, widens the stored element percentage, and
        /// alters the insert procedure to match that precision.
        /// </summary>
        private void SaleFactorDetailElement()
        {
            // Gives the view a minimal body first, because the ALTER VIEW that follows requires
            // the view to already exist before its real definition can be applied.
            string sqlStr =
"CREATE VIEW [dbo].[View_SaleFactorDetailElementReport]\r\n" +
"AS\r\n" +
"SELECT *\r\n" +
"FROM SaleFactorDetailElement ";
            ExecuteCommand(sqlStr);
            // Splits each invoice-line element's ElementPrice into three columns by CalcKindCode
            // and the VAT and tax flags, so each row puts its price in at most one column and 0 in
            // the others. For example, a row with CalcKindCode 3, IsVAT 0, IsTAX 1 and
            // ElementPrice 500 gives Discounnt 0, OtherCosst 0 and OtherCosst_TaxVat 500. Any
            // other CalcKindCode gives 0 in all three. The INNER JOINs drop element rows whose
            // element or invoice master has no match.
            sqlStr =
"ALTER VIEW [dbo].[View_SaleFactorDetailElementReport]\r\n" +
"AS\r\n" +
"SELECT GSaleFactorDetailID, SFE.GSaleFactorID, AccYear, SaleFactorDate,\r\n" +
	"\tCASE SE.CalcKindCode WHEN 4 THEN ElementPrice ELSE 0 END AS Discounnt,\r\n" +
	"\tCASE WHEN SE.CalcKindCode = 3 AND IsVAT = 0 AND IsTAX = 0  THEN ElementPrice ELSE 0 END AS OtherCosst,\r\n" +
	"\tCASE WHEN SE.CalcKindCode = 3 AND (IsVAT = 1 OR IsTAX = 1) THEN ElementPrice ELSE 0 END AS OtherCosst_TaxVat\r\n" +
"FROM SaleFactorDetailElement AS SFE INNER JOIN SaleElement AS SE ON SFE.GElementID = SE.GSaleElementsID INNER JOIN\r\n" +
	"\tSaleFactorMaster AS Sfm ON Sfm.GSaleFactorMasterID = SFE.GSaleFactorID";
            ExecuteCommand(sqlStr);
            // decimal(28, 14) allows 14 digits before and 14 after the decimal point. Existing
            // values convert without loss as long as their integer part fits in 14 digits.
            sqlStr = "ALTER TABLE SaleFactorDetailElement ALTER COLUMN ElementPercent decimal(28, 14)";
            ExecuteCommand(sqlStr);
            // @ElementPercent is widened to decimal(28, 14) to match the column, so values keep
            // all 14 fractional digits on the way into the table. @ElementPrice stays
            // whole-numbered at decimal(18, 0). The row key is generated here and returned as the
            // result set.
            sqlStr =
"ALTER PROCEDURE [dbo].[usp_SaleFactorDetailElementInsert]\r\n" +
"(\r\n" +
	"\t@GSaleFactorDetailID uniqueidentifier,\r\n" +
	"\t@GSaleFactorID uniqueidentifier,\r\n" +
	"\t@GElementID uniqueidentifier,\r\n" +
	"\t@CalcKindCode tinyint,\r\n" +
	"\t@ElementPercent decimal(28, 14),\r\n" +
	"\t@ElementPrice decimal(18, 0),\r\n" +
	"\t@GCompanyID uniqueidentifier\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"DECLARE @GSaleFactorDetailElementID uniqueidentifier\r\n" +
"SET @GSaleFactorDetailElementID = NEWID()\r\n" +
"INSERT INTO [SaleFactorDetailElement]\r\n" +
"(\r\n" +
	"\t[GSaleFactorDetailElementID],\r\n" +
	"\t[GSaleFactorDetailID],\r\n" +
	"\t[GSaleFactorID],\r\n" +
	"\t[GElementID],\r\n" +
	"\t[CalcKindCode],\r\n" +
	"\t[ElementPercent],\r\n" +
	"\t[ElementPrice],\r\n" +
	"\t[GCompanyID]\r\n" +
") VALUES (\r\n" +
	"\t@GSaleFactorDetailElementID,\r\n" +
	"\t@GSaleFactorDetailID,\r\n" +
	"\t@GSaleFactorID,\r\n" +
	"\t@GElementID,\r\n" +
	"\t@CalcKindCode,\r\n" +
	"\t@ElementPercent,\r\n" +
	"\t@ElementPrice,\r\n" +
	"\t@GCompanyID\r\n" +
")\r\n" +
"SELECT @GSaleFactorDetailElementID AS GSaleFactorDetailElementID";
            ExecuteCommand(sqlStr);
        }
    }
}
