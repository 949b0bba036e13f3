/*
 * Inserts or updates province and city rows and builds the CashClose schema step by step: three
 * tables, their defaults and cascading foreign keys, the stored procedures that write and read
 * them, and later column additions, a column rename and procedure rewrites. Update_Province and
 * Update_Cities escape each text value with SqlEscape, splice it into one IF NOT EXISTS batch and
 * pass it to ExecuteCommand. CashClose sends its batches one by one in a fixed order, because
 * later procedures name columns that only earlier ALTER TABLE and rename steps create.
 */
using System;
using System.Data.SqlClient;
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted T-SQL literal, for example
        /// a'b becomes a''b. A null stays null, and string.Format then writes it as an empty
        /// string, so the SQL stores '' rather than NULL.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region Update_Province
        /// <summary>
        /// Upserts one Province row keyed by GProvinceID: a new ID is inserted, and an existing ID
        /// has its code and both names overwritten.
        /// </summary>
        private void Update_Province(string GProvinceID, string ProvinceCode, string ProvinceName, string ProvinceNameLatin)
        {
            // Every argument is escaped before formatting because all four values are written
            // straight into the SQL text as literals.
            GProvinceID = SqlEscape(GProvinceID);
            ProvinceCode = SqlEscape(ProvinceCode);
            ProvinceName = SqlEscape(ProvinceName);
            ProvinceNameLatin = SqlEscape(ProvinceNameLatin);
            // Placeholders {0} and {8} are the key, while {1} through {7} are the insert and
            // update values. The ID is a plain literal, and the text columns get the N prefix so
            // non-Latin names are sent as Unicode.
            string sql = string.Format(@"IF NOT EXISTS (SELECT TOP 1 1 FROM Province WHERE GProvinceID = '{0}')
BEGIN
	INSERT INTO Province (GProvinceID, ProvinceCode, ProvinceName, ProvinceNameLatin)
	VALUES ('{1}', N'{2}', N'{3}', N'{4}')
END
ELSE BEGIN
	UPDATE Province SET ProvinceCode = N'{5}', ProvinceName = N'{6}', ProvinceNameLatin = N'{7}'
	WHERE GProvinceID = '{8}'
END",
                GProvinceID, GProvinceID, ProvinceCode, ProvinceName, ProvinceNameLatin, ProvinceCode, ProvinceName, ProvinceNameLatin, GProvinceID);
            ExecuteCommand(sql);
        }
        #endregion 

        #region Update_Cities
        /// <summary>
        /// Upserts one Cities row keyed only by GCitiesID. GProvinceID is written only on insert,
        /// so an existing city keeps its province link even when a different province ID is passed.
        /// </summary>
        private void Update_Cities(string GProvinceID, string GCitiesID, string CitiesCode, string CityNameFarsi, string CityNameLatin, string CityTelCode)
        {
            GProvinceID = SqlEscape(GProvinceID);
            GCitiesID = SqlEscape(GCitiesID);
            CitiesCode = SqlEscape(CitiesCode);
            CityNameFarsi = SqlEscape(CityNameFarsi);
            CityNameLatin = SqlEscape(CityNameLatin);
            CityTelCode = SqlEscape(CityTelCode);
            // Twelve arguments fill this batch: {0} and {11} are the key, {1} through {6} are the
            // insert values, and {7} through {10} are the update values.
            string sql = string.Format(@"IF NOT EXISTS (SELECT TOP 1 1 FROM Cities WHERE GCitiesID = '{0}')
BEGIN
	INSERT INTO Cities (GProvinceID, GCitiesID, CitiesCode, CityNameFarsi, CityNameLatin, CityTelCode)
	VALUES ('{1}', '{2}', N'{3}', N'{4}', N'{5}', N'{6}')
END
ELSE BEGIN
	UPDATE Cities SET CitiesCode = N'{7}', CityNameFarsi = N'{8}', CityNameLatin = N'{9}', CityTelCode = N'{10}'
	WHERE GCitiesID = '{11}'
END",
                GCitiesID, GProvinceID, GCitiesID, CitiesCode, CityNameFarsi, CityNameLatin, CityTelCode, CitiesCode, CityNameFarsi, CityNameLatin, CityTelCode, GCitiesID);
            ExecuteCommand(sql);
        }
        #endregion

        #region CashClose
        /// <summary>
        /// Creates the closing tables and their procedures and then applies each later schema
        /// change in turn. The ALTER steps depend on the CREATE steps above them, so they must run
        /// in this order.
        /// </summary>
        private void CashClose()
        {
            // CashClose is the header row of one closing. Its date and time are kept as short
            // strings, nvarchar(10) and nvarchar(5), and GuCode holds the user who made the
            // closing.
            string sql = @"CREATE TABLE [dbo].[CashClose](
        	[CashCloseID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
        	[CashCloseDate] [nvarchar](10) NOT NULL,
        	[CashCloseTime] [nvarchar](5) NOT NULL,
        	[GuCode] [uniqueidentifier] NOT NULL,
        	[CashCloseDesc] [nvarchar](250) NOT NULL,
         CONSTRAINT [PK_CashClose] PRIMARY KEY CLUSTERED
        (
        	[CashCloseID] ASC
        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ) ON [PRIMARY]";
            ExecuteCommand(sql);
            // Link table that ties one closing to many GDaryaftID values. Only CashCloseID gets a
            // foreign key, so GDaryaftID is not checked against any table.
            sql = @"CREATE TABLE [dbo].[CashCloseToDaryaft](
        	[CashCloseToDaryaftID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
        	[CashCloseID] [uniqueidentifier] NOT NULL,
        	[GDaryaftID] [uniqueidentifier] NOT NULL,
         CONSTRAINT [PK_CashCloseToDaryaft] PRIMARY KEY CLUSTERED
        (
        	[CashCloseToDaryaftID] ASC
        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ) ON [PRIMARY]";
            ExecuteCommand(sql);

            // Link table with the same shape for sale documents. GSaleFactorID has no foreign key,
            // and later queries match it against either sale or return masters.
            sql = @"CREATE TABLE [dbo].[CashCloseToSaleFactor](
        	[CashCloseToSaleFactorID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
        	[CashCloseID] [uniqueidentifier] NOT NULL,
        	[GSaleFactorID] [uniqueidentifier] NOT NULL,
         CONSTRAINT [PK_CashCloseToSaleFactor] PRIMARY KEY CLUSTERED
        (
        	[CashCloseToSaleFactorID] ASC
        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ) ON [PRIMARY]";
            ExecuteCommand(sql);

            // Runs after all three CREATE TABLE batches because it alters those tables. NEWID
            // defaults fill the keys when inserts leave them out. ON DELETE CASCADE removes a
            // closing's link rows whenever its CashClose row is deleted.
            sql = @"ALTER TABLE [dbo].[CashClose] ADD  CONSTRAINT [DF_CashClose_CashCloseID]  DEFAULT (newid()) FOR [CashCloseID]
        ALTER TABLE [dbo].[CashCloseToDaryaft] ADD  CONSTRAINT [DF_CashCloseToDaryaft_CashCloseToDaryaftID]  DEFAULT (newid()) FOR [CashCloseToDaryaftID]
        ALTER TABLE [dbo].[CashCloseToSaleFactor] ADD  CONSTRAINT [DF_CashCloseToSaleFactor_CashCloseToSaleFactorID]  DEFAULT (newid()) FOR [CashCloseToSaleFactorID]
        ALTER TABLE [dbo].[CashCloseToDaryaft]  WITH CHECK ADD  CONSTRAINT [FK_CashCloseToDaryaft_CashClose] FOREIGN KEY([CashCloseID])
        REFERENCES [dbo].[CashClose] ([CashCloseID])
        ON DELETE CASCADE
        ALTER TABLE [dbo].[CashCloseToDaryaft] CHECK CONSTRAINT [FK_CashCloseToDaryaft_CashClose]
        ALTER TABLE [dbo].[CashCloseToSaleFactor]  WITH CHECK ADD  CONSTRAINT [FK_CashCloseToSaleFactor_CashClose] FOREIGN KEY([CashCloseID])
        REFERENCES [dbo].[CashClose] ([CashCloseID])
        ON DELETE CASCADE
        ALTER TABLE [dbo].[CashCloseToSaleFactor] CHECK CONSTRAINT [FK_CashCloseToSaleFactor_CashClose]";
            ExecuteCommand(sql);

            // Generates the key itself and returns it as a one-row result set named CashCloseID,
            // which callers need before they can insert link rows. The stored time is the server
            // clock in style 108 cut to five characters, so 14:37:09 is saved as 14:37.
            sql = @"CREATE PROCEDURE [dbo].[usp_CashCloseInsert]
(
    @CashCloseDate nvarchar(10),
    @CashCloseTime nvarchar(5),
    @GuCode uniqueidentifier,
    @CashCloseDesc nvarchar(250)
)
AS
SET NOCOUNT ON
DECLARE @CashCloseID uniqueidentifier
SET @CashCloseID = NEWID()
INSERT INTO [CashClose] (
    [CashCloseID],
    [CashCloseDate],
    [CashCloseTime],
    [GuCode],
    [CashCloseDesc]
) VALUES (
    @CashCloseID,
    @CashCloseDate,
    CONVERT(VARCHAR(5),GETDATE(),108),
    @GuCode,
    @CashCloseDesc
)
SELECT @CashCloseID AS CashCloseID";
            ExecuteCommand(sql);

            // The inner join to TUA_User means a closing whose GuCode has no matching user row is
            // not returned.
            sql = @"CREATE PROCEDURE [dbo].[usp_CashCloseSelect]
(
    @CashCloseID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.CashClose.CashCloseID, dbo.CashClose.CashCloseDate, dbo.CashClose.CashCloseTime, dbo.CashClose.GuCode, dbo.CashClose.CashCloseDesc, dbo.TUA_User.uName
FROM   dbo.CashClose INNER JOIN dbo.TUA_User ON dbo.CashClose.GuCode = dbo.TUA_User.GuCode
WHERE  [CashCloseID] = @CashCloseID";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_CashCloseSelectAll] AS
        SET NOCOUNT ON
        SELECT dbo.CashClose.CashCloseID, dbo.CashClose.CashCloseDate, dbo.CashClose.CashCloseTime, dbo.CashClose.GuCode, dbo.CashClose.CashCloseDesc, dbo.TUA_User.uName
        FROM   dbo.CashClose INNER JOIN dbo.TUA_User ON dbo.CashClose.GuCode = dbo.TUA_User.GuCode";
            ExecuteCommand(sql);

            // Deleting the header row also deletes its rows in both link tables through the
            // cascading foreign keys.
            sql = @"CREATE PROCEDURE [dbo].[usp_CashCloseDelete] (
        	@CashCloseID uniqueidentifier
        )
        AS
        SET NOCOUNT ON
        DELETE FROM
        	[CashClose]
        WHERE
        	[CashCloseID] = @CashCloseID";
            ExecuteCommand(sql);

            // Adds one link between a closing and a GDaryaftID and returns the new link ID as a
            // result set. Nothing here blocks the same pair from being added twice.
            sql = @"CREATE PROCEDURE [dbo].[usp_CashCloseToDaryaftInsert] (
        	@CashCloseID uniqueidentifier,
        	@GDaryaftID uniqueidentifier
        )
        AS
        SET NOCOUNT ON
        DECLARE @CashCloseToDaryaftID uniqueidentifier
        SET @CashCloseToDaryaftID = NEWID()
        INSERT INTO [CashCloseToDaryaft] (
        	[CashCloseToDaryaftID],
        	[CashCloseID],
        	[GDaryaftID]
        ) VALUES (
        	@CashCloseToDaryaftID,
        	@CashCloseID,
        	@GDaryaftID
        )
        SELECT @CashCloseToDaryaftID AS CashCloseToDaryaftID";
            ExecuteCommand(sql);

            // Returns the links of one closing together with DaryaftNo and DaryaftDate. Links
            // whose GDaryaftID has no tblDaryaft row are dropped by the inner join.
            sql = @"CREATE PROCEDURE [dbo].[usp_CashCloseToDaryaftSelectByCashCloseID] (
        	@CashCloseID uniqueidentifier
        )
        AS
        SET NOCOUNT ON
        SELECT  dbo.CashCloseToDaryaft.CashCloseToDaryaftID, dbo.CashCloseToDaryaft.CashCloseID, dbo.CashCloseToDaryaft.GDaryaftID, dbo.tblDaryaft.DaryaftNo, dbo.tblDaryaft.DaryaftDate
        FROM    dbo.CashCloseToDaryaft INNER JOIN dbo.tblDaryaft ON dbo.CashCloseToDaryaft.GDaryaftID = dbo.tblDaryaft.GDaryaftID
        WHERE   [CashCloseID] = @CashCloseID";
            ExecuteCommand(sql);

            // Removes every Daryaft link of one closing but leaves the CashClose row and its sale
            // links in place.
            sql = @"CREATE PROCEDURE [dbo].[usp_CashCloseToDaryaftDeleteByCashCloseID] (
        	@CashCloseID uniqueidentifier
        )
        AS
        SET NOCOUNT ON
        DELETE FROM
        	[CashCloseToDaryaft]
        WHERE
        	[CashCloseID] = @CashCloseID";
            ExecuteCommand(sql);

            // Works the same way as the Daryaft link insert but writes to CashCloseToSaleFactor.
            sql = @"CREATE PROCEDURE [dbo].[usp_CashCloseToSaleFactorInsert] (
        	@CashCloseID uniqueidentifier,
        	@GSaleFactorID uniqueidentifier
        )
        AS
        SET NOCOUNT ON
        DECLARE @CashCloseToSaleFactorID uniqueidentifier
        SET @CashCloseToSaleFactorID = NEWID()
        INSERT INTO [CashCloseToSaleFactor] (
        	[CashCloseToSaleFactorID],
        	[CashCloseID],
        	[GSaleFactorID]
        ) VALUES (
        	@CashCloseToSaleFactorID,
        	@CashCloseID,
        	@GSaleFactorID
        )
        SELECT @CashCloseToSaleFactorID AS CashCloseToSaleFactorID";
            ExecuteCommand(sql);

            // Matches GSaleFactorID against SaleFactorMaster.GSaleFactorMasterID and adds the
            // invoice number and date.
            sql = @"CREATE PROCEDURE [dbo].[usp_CashCloseToSaleFactorSelectByCashCloseID] (
        	@CashCloseID uniqueidentifier
        )
        AS
        SET NOCOUNT ON
        SELECT  dbo.CashCloseToSaleFactor.CashCloseToSaleFactorID, dbo.CashCloseToSaleFactor.CashCloseID, dbo.CashCloseToSaleFactor.GSaleFactorID,
                dbo.SaleFactorMaster.SaleFactorNo, dbo.SaleFactorMaster.SaleFactorDate
        FROM    dbo.CashCloseToSaleFactor INNER JOIN dbo.SaleFactorMaster ON dbo.CashCloseToSaleFactor.GSaleFactorID = dbo.SaleFactorMaster.GSaleFactorMasterID
        WHERE   [CashCloseID] = @CashCloseID";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_CashCloseToSaleFactorDeleteByCashCloseID] (
        	@CashCloseID uniqueidentifier
        )
        AS
        SET NOCOUNT ON
        DELETE FROM
        	[CashCloseToSaleFactor]
        WHERE
        	[CashCloseID] = @CashCloseID";
            ExecuteCommand(sql);

            #region CashClose - AddedCashPrice
            // Adds system amounts and matching User amounts for each payment type. Because each
            // column is NOT NULL with DEFAULT 0, existing rows are filled with 0.
            sql = @"ALTER TABLE dbo.CashClose ADD
    CashPrice decimal(18, 0) NOT NULL CONSTRAINT DF_CashClose_CashPrice DEFAULT 0,
    PosPrice decimal(18, 0) NOT NULL CONSTRAINT DF_CashClose_PosPrice DEFAULT 0,
    ChequePrice decimal(18, 0) NOT NULL CONSTRAINT DF_CashClose_ChequePrice DEFAULT 0,
    CashPriceUser decimal(18, 0) NOT NULL CONSTRAINT DF_CashClose_CashPriceUser DEFAULT 0,
    PosPriceUser decimal(18, 0) NOT NULL CONSTRAINT DF_CashClose_PosPriceUser DEFAULT 0,
    ChequePriceUser decimal(18, 0) NOT NULL CONSTRAINT DF_CashClose_ChequePriceUser DEFAULT 0";
            ExecuteCommand(sql);
            #endregion

            #region CashClose - AddedCashPrice2
            sql = @"ALTER TABLE dbo.CashClose ADD CashPrice decimal(18, 0) NOT NULL CONSTRAINT DF_CashClose_CashPrice DEFAULT 0";
            ExecuteCommand(sql);
            #endregion

            #region CashClose - AddedCashCloseNoAndBranchAndConfirm
            // All new columns are nullable except IsConfirmed, whose default of 0 marks every
            // existing closing as unconfirmed. GBranchId stays NULL on old rows.
            sql = @"ALTER TABLE dbo.CashClose ADD
	CashCloseNo nvarchar(10) NULL,
	GBranchId uniqueidentifier NULL,
	IsConfirmed bit NOT NULL CONSTRAINT DF_CashClose_CashClodeStatusCode DEFAULT 0,
	SumKalaPrice decimal(18, 0) NULL,
	FactureCount int NULL,
	DiscountSatr decimal(18, 0) NULL,
	DiscountKoli decimal(18, 0) NULL,
	OtherCostPrice decimal(18, 0) NULL,
	TaxVatPrice decimal(18, 0) NULL,
	SumSalePrice decimal(18, 0) NULL,
	SumSaleReturnPrice decimal(18, 0) NULL,
	LoyalPrice decimal(18, 0) NULL,
	GiftPrice decimal(18, 0) NULL,
	SumSaleKhalesPrice decimal(18, 0) NULL";
            ExecuteCommand(sql);
            #endregion

            #region CashClose - UpdatePosPosPriceToBankBankPrice
            // Renames PosPrice and PosPriceUser to BankPrice and BankPriceUser by way of temporary
            // Tmp_ names. sp_rename changes only the column names, so the default constraints keep
            // their DF_CashClose_Pos names. From here on, no column named PosPrice exists.
            sql = @"EXECUTE sp_rename N'dbo.CashClose.PosPrice', N'Tmp_BankPrice', 'COLUMN' 
EXECUTE sp_rename N'dbo.CashClose.PosPriceUser', N'Tmp_BankPriceUser', 'COLUMN' 
EXECUTE sp_rename N'dbo.CashClose.Tmp_BankPrice', N'BankPrice', 'COLUMN' 
EXECUTE sp_rename N'dbo.CashClose.Tmp_BankPriceUser', N'BankPriceUser', 'COLUMN'";
            ExecuteCommand(sql);
            #endregion

            #region CashClose - AddedKartkhanAndCreditParty
            // Adds two more payment types, each with a system column and a User column. Like the
            // earlier amounts, existing rows get 0.
            sql = @"ALTER TABLE dbo.CashClose ADD
	KartkhanPrice decimal(18, 0) NOT NULL CONSTRAINT DF_CashClose_KartkhanPrice DEFAULT 0,
	KartkhanPriceUser decimal(18, 0) NOT NULL CONSTRAINT DF_CashClose_KartkhanPriceUser DEFAULT 0,
	CreditPartyPrice decimal(18, 0) NOT NULL CONSTRAINT DF_CashClose_CreditPartyPrice DEFAULT 0,
	CreditPartyPriceUser decimal(18, 0) NOT NULL CONSTRAINT DF_CashClose_CreditPartyPriceUser DEFAULT 0";
            ExecuteCommand(sql);
            #endregion

            #region usp_CashCloseInsert => UpdateWithNewField
            // Must run after the add and rename steps above because it writes BankPrice, Kartkhan,
            // CreditParty, branch and total columns. None of the parameters has a default, so
            // every caller must now supply all 28 values.
            sql = @"ALTER PROCEDURE [dbo].[usp_CashCloseInsert]
(
    @CashCloseNo nvarchar(10),
    @CashCloseDate nvarchar(10),
    @CashCloseTime nvarchar(5),
    @GuCode uniqueidentifier,
    @CashCloseDesc nvarchar(250),
    @CashPrice decimal(18, 0),
    @BankPrice decimal(18, 0),
    @KartkhanPrice decimal(18, 0),
    @CreditPartyPrice decimal(18, 0),
    @ChequePrice decimal(18, 0),
    @CashPriceUser decimal(18, 0),
    @BankPriceUser decimal(18, 0),
    @KartkhanPriceUser decimal(18, 0),
    @CreditPartyPriceUser decimal(18, 0),
    @ChequePriceUser decimal(18, 0),
    @GBranchId uniqueidentifier,
    @IsConfirmed bit,
	@SumKalaPrice decimal(18, 0),
	@FactureCount int,
	@DiscountSatr decimal(18, 0),
	@DiscountKoli decimal(18, 0),
	@OtherCostPrice decimal(18, 0),
	@TaxVatPrice decimal(18, 0),
	@SumSalePrice decimal(18, 0),
	@SumSaleReturnPrice decimal(18, 0),
	@LoyalPrice decimal(18, 0),
	@GiftPrice decimal(18, 0),
	@SumSaleKhalesPrice decimal(18, 0)
)
AS
SET NOCOUNT ON
DECLARE @CashCloseID uniqueidentifier
SET @CashCloseID = NEWID()
INSERT INTO [CashClose] (
    [CashCloseID],
    [CashCloseNo],
    [CashCloseDate],
    [CashCloseTime],
    [GuCode],
    [CashCloseDesc],
    [CashPrice],
    [BankPrice],
    [KartkhanPrice],
    [CreditPartyPrice],
    [ChequePrice],
    [CashPriceUser],
    [BankPriceUser],
    [KartkhanPriceUser],
    [CreditPartyPriceUser],
    [ChequePriceUser],
    [IsConfirmed],
    [GBranchId],
	[SumKalaPrice],
	[FactureCount],
	[DiscountSatr],
	[DiscountKoli],
	[OtherCostPrice],
	[TaxVatPrice],
	[SumSalePrice],
	[SumSaleReturnPrice],
	[LoyalPrice],
	[GiftPrice],
	[SumSaleKhalesPrice]
) VALUES (
    @CashCloseID,
    @CashCloseNo,
    @CashCloseDate,
    CONVERT(VARCHAR(5),GETDATE(),108),
    @GuCode,
    @CashCloseDesc,
    @CashPrice,
    @BankPrice,
	@KartkhanPrice,
	@CreditPartyPrice,
    @ChequePrice,
    @CashPriceUser,
    @BankPriceUser,
	@KartkhanPriceUser,
	@CreditPartyPriceUser,
    @ChequePriceUser,
    @IsConfirmed,
    @GBranchId,
	@SumKalaPrice,
	@FactureCount,
	@DiscountSatr,
	@DiscountKoli,
	@OtherCostPrice,
	@TaxVatPrice,
	@SumSalePrice,
	@SumSaleReturnPrice,
	@LoyalPrice,
	@GiftPrice,
	@SumSaleKhalesPrice
)
SELECT @CashCloseID AS CashCloseID";
            ExecuteCommand(sql);
            #endregion

            #region usp_CashCloseSelect => UpdateWithBranch
            // Selects every CashClose column plus the user name and branch code and name. The
            // inner join to Branches drops any closing whose GBranchId is NULL or has no matching
            // branch.
            sql = @"ALTER PROCEDURE [dbo].[usp_CashCloseSelect]
(
    @CashCloseID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.CashClose.*, dbo.TUA_User.uName, BranchCode, BranchName
FROM   dbo.CashClose INNER JOIN dbo.TUA_User ON dbo.CashClose.GuCode = dbo.TUA_User.GuCode INNER JOIN
	Branches ON dbo.CashClose.GBranchId = Branches.GBranchId
WHERE  [CashCloseID] = @CashCloseID";
            ExecuteCommand(sql);
            #endregion

            #region usp_CashCloseSelectAll => UpdateWithBranch
            // Now takes a user and returns only closings from branches linked to that user in
            // BranchUser. The uName column still comes from the user who created each closing, not
            // from the @GuCode filter.
            sql = @"ALTER PROCEDURE [dbo].[usp_CashCloseSelectAll]
(
	@GuCode uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.CashClose.*, dbo.TUA_User.uName, BranchCode, BranchName
FROM dbo.CashClose INNER JOIN dbo.TUA_User ON dbo.CashClose.GuCode = dbo.TUA_User.GuCode INNER JOIN
	Branches ON dbo.CashClose.GBranchId = Branches.GBranchId INNER JOIN
	BranchUser ON Branches.GBranchId = BranchUser.GBranchId
WHERE BranchUser.GuCode = @GuCode";
            ExecuteCommand(sql);
            #endregion

            #region usp_CashCloseToSaleFactorSelectByCashCloseID => UpdateWithSaleFactOrReturnFact
            // Combines sale invoices and return invoices linked to one closing into a single list.
            // Each half inner-joins its own master view, so a linked ID is matched only by the
            // view it belongs to. Return amounts are multiplied by -1. For example, UnitPrice
            // 1000, Quantity 3, Discount 200, Discount_Koli 100, OtherCost 90 and OtherCost_Koli 0
            // give a SaleFactPrice of 2790 for a sale and -2790 for a return. Only sales are
            // filtered to SaleFactorStatusCode below 3. Column names come from the first SELECT,
            // so return dates and numbers appear under SaleFactorDate and SaleFactorNo, which is
            // why both kinds sort together.
            sql = @"ALTER PROCEDURE [dbo].[usp_CashCloseToSaleFactorSelectByCashCloseID]
(
    @CashCloseID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM (SELECT NULL AS CashCloseToSaleFactorID, NULL AS CashCloseID, SaleFact.GSaleFactorMasterID AS GSaleFactorID, N'فروش' AS StatusName, SaleFact.CustNo,
		SaleFact.CustName, SaleFact.SaleFactorDate, SaleFact.SaleFactorNo, SUM(Sdtl.UnitPrice * Sdtl.Quantity) AS QFPrice,
		SUM(Sdtl.Discount) AS Discount, SUM(Sdtl.Discount_Koli) AS Discount_Koli, SUM(Sdtl.OtherCost_Koli) AS OtherCost, SUM(Sdtl.OtherCost) AS TaxVAT,
		SUM(Sdtl.UnitPrice * Sdtl.Quantity - Sdtl.Discount - Sdtl.Discount_Koli + Sdtl.OtherCost + Sdtl.OtherCost_Koli) AS SaleFactPrice
	FROM  CashCloseToSaleFactor AS CC INNER JOIN
		dbo.View_SaleFactorMaster AS SaleFact ON CC.GSaleFactorID = SaleFact.GSaleFactorMasterID INNER JOIN
		dbo.SaleFactorDetail AS Sdtl ON Sdtl.GSaleFactorMasterID = SaleFact.GSaleFactorMasterID
	WHERE [CashCloseID] = @CashCloseID AND SaleFact.SaleFactorStatusCode < 3
	GROUP BY SaleFact.SaleFactorDate, SaleFact.GSaleFactorMasterID, SaleFact.CustNo, SaleFact.CustName, SaleFact.SaleFactorDate, SaleFact.SaleFactorNo
	UNION ALL
	SELECT NULL AS CashCloseToSaleFactorID, NULL AS CashCloseID, SaleFact.GSaleReturnFactorMasterID AS GSaleFactorID, N'مرجوعی' AS StatusName, SaleFact.CustNo,
		SaleFact.CustName, SaleFact.SaleReturnFactorDate, SaleFact.SaleReturnFactorNo, SUM(Sdtl.UnitPrice * Sdtl.Quantity) * -1 AS QFPrice,
		SUM(Sdtl.Discount) * -1 AS Discount, SUM(Sdtl.Discount_Koli) * -1 AS Discount_Koli, SUM(Sdtl.OtherCost_Koli) * -1 AS OtherCost, SUM(Sdtl.OtherCost) * -1 AS TaxVAT,
		SUM(Sdtl.UnitPrice * Sdtl.Quantity - Sdtl.Discount - Sdtl.Discount_Koli + Sdtl.OtherCost + Sdtl.OtherCost_Koli) * -1 AS SaleFactPrice
	FROM  CashCloseToSaleFactor AS CC INNER JOIN
		dbo.View_SaleReturnFactorMaster AS SaleFact ON CC.GSaleFactorID = SaleFact.GSaleReturnFactorMasterID INNER JOIN
		dbo.SaleReturnFactorDetail AS Sdtl ON Sdtl.GSaleReturnFactorMasterID = SaleFact.GSaleReturnFactorMasterID
	WHERE [CashCloseID] = @CashCloseID
	GROUP BY SaleFact.SaleReturnFactorDate, SaleFact.GSaleReturnFactorMasterID, SaleFact.CustNo, SaleFact.CustName, SaleFact.SaleReturnFactorDate, SaleFact.SaleReturnFactorNo) AS sales
ORDER BY SaleFactorNo";
            ExecuteCommand(sql);
            #endregion

            #region usp_CashCloseToDaryaftSelectByCashCloseID
            // Lists tblDaryaft rows and then tblPardakht rows matched through the same
            // CashCloseToDaryaft.GDaryaftID column, with Pardakht amounts made negative. Column
            // names come from the first half, and Pardakht rows always carry 0 for
            // CreditPartyPrice and KartkhanPrice. Each detail total is grouped in a subquery
            // before it is joined, so every document joins to at most one total row and its
            // amounts are not repeated. A document with no detail rows gets NULL from the LEFT
            // joins. The inner join to tblSanad drops any document without a matching GSanadID. In
            // the Pardakht half, cheque totals combine tblChkd rows by GParID with tblCheckDetail
            // rows by GOperID.
            sql = @"ALTER PROCEDURE [dbo].[usp_CashCloseToDaryaftSelectByCashCloseID]
(
    @CashCloseID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT NULL AS CashCloseToDaryaftID, NULL AS CashCloseID, dry.GDaryaftID, dry.RegDate, dry.DaryaftNo, dry.AtfNo, dry.DaryaftDate, dry.CashPrice, dbo.Cash.CashName,
	dry.FishPrice AS BankPrice, dry.FishNo, dbo.tblAccountNo.AccountName, dbo.tblAccountNo.AccountNo, Cheque.ChequePrice, Kosor.KasrPrice, dry.TotPrice, CreditPartyPrice, KartkhanPrice,
	dry.Description, N'دریافت وجه' AS TransactionName
FROM dbo.CashCloseToDaryaft AS CC INNER JOIN dbo.tblDaryaft AS dry ON CC.GDaryaftID = dry.GDaryaftID INNER JOIN
    dbo.tblSanad ON dry.GSanadID = dbo.tblSanad.GSanadID LEFT OUTER JOIN
    (SELECT SUM(Price) AS KasrPrice, GPardakhtDaryaftID
		FROM dbo.KasrDetail
		GROUP BY GPardakhtDaryaftID) AS Kosor ON dry.GDaryaftID = Kosor.GPardakhtDaryaftID LEFT OUTER JOIN
	(SELECT SUM(CheckPrice) AS ChequePrice, GOperID
		FROM dbo.tblChkd
		GROUP BY GOperID) AS Cheque ON dry.GDaryaftID = Cheque.GOperID LEFT OUTER JOIN
	(SELECT SUM(CreditPartyPrice) AS CreditPartyPrice, GDaryaftId
		FROM dbo.DaryaftCreditParty
		GROUP BY GDaryaftId) AS CParty ON dry.GDaryaftID = CParty.GDaryaftId LEFT OUTER JOIN
	(SELECT SUM(KartkhanPrice) AS KartkhanPrice, GDaryaftId
		FROM dbo.DaryaftKartKhan
		GROUP BY GDaryaftId) AS KKhan ON dry.GDaryaftID = KKhan.GDaryaftId LEFT OUTER JOIN
dbo.Cash ON dry.GCashID = dbo.Cash.GCashID LEFT OUTER JOIN
dbo.tblAccountNo ON dry.GBankID = dbo.tblAccountNo.GAccountId
WHERE  CC.CashCloseID = @CashCloseID
UNION ALL
SELECT NULL AS CashCloseToDaryaftID, NULL AS CashCloseID, dry.GPardakhtID, dry.RegDate, dry.PardakhtNo, dry.AtfNo, dry.PardakhtDate, dry.CashPrice * -1, dbo.Cash.CashName,
	dry.BankPrice * -1, dry.PeygiriNo, dbo.tblAccountNo.AccountName, dbo.tblAccountNo.AccountNo, Cheque.ChequePrice * -1, Kosor.KasrPrice * -1, dry.TotPrice * -1, 0, 0, 
	dry.Description, N'پرداخت وجه' AS TransactionName
FROM dbo.CashCloseToDaryaft AS CC INNER JOIN dbo.tblPardakht AS dry ON CC.GDaryaftID = dry.GPardakhtID INNER JOIN
    dbo.tblSanad ON dry.GSanadID = dbo.tblSanad.GSanadID LEFT OUTER JOIN
        (SELECT SUM(Price) AS KasrPrice, GPardakhtDaryaftID
         FROM dbo.KasrDetail
         GROUP BY GPardakhtDaryaftID) AS Kosor ON dry.GPardakhtID = Kosor.GPardakhtDaryaftID LEFT OUTER JOIN
        (SELECT SUM(ChequePrice) AS ChequePrice, GParID
		 FROM (SELECT CheckPrice AS ChequePrice, GParID FROM dbo.tblChkd
			   UNION ALL
			   SELECT CheckPrice AS ChequePrice, GOperID AS GParID FROM dbo.tblCheckDetail) Chkd
		 GROUP BY GParID) AS Cheque ON dry.GPardakhtID = Cheque.GParID LEFT OUTER JOIN
    dbo.Cash ON dry.GCashID = dbo.Cash.GCashID LEFT OUTER JOIN
    dbo.tblAccountNo ON dry.GBankID = dbo.tblAccountNo.GAccountId
WHERE  CC.CashCloseID = @CashCloseID";
            ExecuteCommand(sql);
            #endregion
        }
        #endregion
    }
}
