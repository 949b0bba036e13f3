using System;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Doubles every single quote so a value stays inside its SQL string literal, e.g. O'Neil
        /// becomes O''Neil. A null input returns null, and string.Format writes a null argument as
        /// an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

#if false // built from FixTables.CashCloseAndProvinceCities.cs
        /// <summary>
        /// Inserts the province if its GProvinceID is not present, otherwise updates its code and
        /// names. GProvinceID is the only key, so calling this again with the same ID overwrites
        /// rather than duplicates.
        /// </summary>
        private void Update_Province(string GProvinceID, string ProvinceCode, string ProvinceName,string ProvinceNameLatin)
        {
            // All four values are escaped before formatting because they are pasted straight into
            // the SQL text.
            GProvinceID = EscapeSql(GProvinceID);
            ProvinceCode = EscapeSql(ProvinceCode);
            ProvinceName = EscapeSql(ProvinceName);
            ProvinceNameLatin = EscapeSql(ProvinceNameLatin);
            // The argument list repeats values because each placeholder index is used once. Keep
            // the argument order in step with {0} to {8} when editing the SQL.
            string command = string.Format(
            @"IF NOT EXISTS (SELECT TOP 1 1 FROM Province WHERE GProvinceID = '{0}')
BEGIN
	INSERT INTO Province (GProvinceID, ProvinceCode, ProvinceName, ProvinceNameLatin)
	VALUES ('{1}', N'{2}', N'{3}', N'{4}')
END
ELSE BEGIN
	UPDATE Province SET ProvinceCode = N'{5}', ProvinceName = N'{6}', ProvinceNameLatin = N'{7}'
	WHERE GProvinceID = '{8}'
END", GProvinceID, GProvinceID, ProvinceCode, ProvinceName,ProvinceNameLatin, ProvinceCode, ProvinceName, ProvinceNameLatin, GProvinceID);

            ExecuteCommand(command);
        }
#endif
#if false // built from FixTables.CashCloseAndProvinceCities.cs
        /// <summary>
        /// Inserts the city if its GCitiesID is not present, otherwise updates it. GProvinceID is
        /// written only on insert; the update branch leaves a city's province as it was.
        /// </summary>
        private void Update_Cities(string GProvinceID,string GCitiesID, string CitiesCode, string CityNameFarsi, string CityNameLatin, string CityTelCode)
        {
            GProvinceID = EscapeSql(GProvinceID);
            GCitiesID = EscapeSql(GCitiesID);
            CitiesCode = EscapeSql(CitiesCode);
            CityNameFarsi = EscapeSql(CityNameFarsi);
            CityNameLatin = EscapeSql(CityNameLatin);
            CityTelCode = EscapeSql(CityTelCode);
            // The arguments must stay aligned with placeholders {0} to {11}. GCitiesID appears
            // three times: in the existence check, in the insert and in the update filter.
            string command = string.Format(
            @"IF NOT EXISTS (SELECT TOP 1 1 FROM Cities WHERE GCitiesID = '{0}')
BEGIN
	INSERT INTO Cities (GProvinceID, GCitiesID, CitiesCode, CityNameFarsi, CityNameLatin, CityTelCode)
	VALUES ('{1}', '{2}', N'{3}', N'{4}', N'{5}', N'{6}')
END
ELSE BEGIN
	UPDATE Cities SET CitiesCode = N'{7}', CityNameFarsi = N'{8}', CityNameLatin = N'{9}', CityTelCode = N'{10}'
	WHERE GCitiesID = '{11}'
END", GCitiesID, GProvinceID, GCitiesID, CitiesCode, CityNameFarsi, CityNameLatin, CityTelCode, CitiesCode, CityNameFarsi, CityNameLatin, CityTelCode, GCitiesID);

            ExecuteCommand(command);
        }
#endif

#if false // built from FixTables.CashCloseAndProvinceCities.cs
        /// <summary>
        /// Builds the cash-closing schema in dependency order. Tables come first, then their
        /// defaults and foreign keys, then the procedures that use them, and the later ALTERs last.
        /// </summary>
        private void CashClose()
        {
            //جدول بسته شدن تنخواه
            string command = @"CREATE TABLE [dbo].[CashClose](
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
            // A closing row holds the date, time, user (GuCode) and description. The link tables
            // below tie it to receipts and sale invoices.
            ExecuteCommand(command);

            command = @"CREATE TABLE [dbo].[CashCloseToDaryaft](
        	[CashCloseToDaryaftID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
        	[CashCloseID] [uniqueidentifier] NOT NULL,
        	[GDaryaftID] [uniqueidentifier] NOT NULL,
         CONSTRAINT [PK_CashCloseToDaryaft] PRIMARY KEY CLUSTERED
        (
        	[CashCloseToDaryaftID] ASC
        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ) ON [PRIMARY]";
            ExecuteCommand(command);

            command = @"CREATE TABLE [dbo].[CashCloseToSaleFactor](
        	[CashCloseToSaleFactorID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
        	[CashCloseID] [uniqueidentifier] NOT NULL,
        	[GSaleFactorID] [uniqueidentifier] NOT NULL,
         CONSTRAINT [PK_CashCloseToSaleFactor] PRIMARY KEY CLUSTERED
        (
        	[CashCloseToSaleFactorID] ASC
        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ) ON [PRIMARY]";
            ExecuteCommand(command);

            // The NEWID() defaults let rows be inserted without an ID. ON DELETE CASCADE means
            // deleting a CashClose row also removes its CashCloseToDaryaft and
            // CashCloseToSaleFactor links.
            command = @"ALTER TABLE [dbo].[CashClose] ADD  CONSTRAINT [DF_CashClose_CashCloseID]  DEFAULT (newid()) FOR [CashCloseID]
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
            ExecuteCommand(command);

            // Returns the new CashCloseID as a one-row result set. CashCloseTime is filled from
            // the server clock: style 108 gives hh:mi:ss, and VARCHAR(5) keeps hh:mi, e.g. 14:07.
            command = @"CREATE PROCEDURE [dbo].[usp_CashCloseInsert]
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
            ExecuteCommand(command);

            // The INNER JOIN to TUA_User returns a closing only when its GuCode matches a user
            // row.
            command = @"CREATE PROCEDURE [dbo].[usp_CashCloseSelect]
(
    @CashCloseID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.CashClose.CashCloseID, dbo.CashClose.CashCloseDate, dbo.CashClose.CashCloseTime, dbo.CashClose.GuCode, dbo.CashClose.CashCloseDesc, dbo.TUA_User.uName
FROM   dbo.CashClose INNER JOIN dbo.TUA_User ON dbo.CashClose.GuCode = dbo.TUA_User.GuCode
WHERE  [CashCloseID] = @CashCloseID";
            ExecuteCommand(command);

            command = @"CREATE PROCEDURE [dbo].[usp_CashCloseSelectAll] AS
        SET NOCOUNT ON
        SELECT dbo.CashClose.CashCloseID, dbo.CashClose.CashCloseDate, dbo.CashClose.CashCloseTime, dbo.CashClose.GuCode, dbo.CashClose.CashCloseDesc, dbo.TUA_User.uName
        FROM   dbo.CashClose INNER JOIN dbo.TUA_User ON dbo.CashClose.GuCode = dbo.TUA_User.GuCode";
            ExecuteCommand(command);

            // The cascade on both link tables removes the closing's links together with the
            // closing.
            command = @"CREATE PROCEDURE [dbo].[usp_CashCloseDelete] (
        	@CashCloseID uniqueidentifier
        )
        AS
        SET NOCOUNT ON
        DELETE FROM
        	[CashClose]
        WHERE
        	[CashCloseID] = @CashCloseID";
            ExecuteCommand(command);

            command = @"CREATE PROCEDURE [dbo].[usp_CashCloseToDaryaftInsert] (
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
            ExecuteCommand(command);

            command = @"CREATE PROCEDURE [dbo].[usp_CashCloseToDaryaftSelectByCashCloseID] (
        	@CashCloseID uniqueidentifier
        )
        AS
        SET NOCOUNT ON
        SELECT  dbo.CashCloseToDaryaft.CashCloseToDaryaftID, dbo.CashCloseToDaryaft.CashCloseID, dbo.CashCloseToDaryaft.GDaryaftID, dbo.tblDaryaft.DaryaftNo, dbo.tblDaryaft.DaryaftDate
        FROM    dbo.CashCloseToDaryaft INNER JOIN dbo.tblDaryaft ON dbo.CashCloseToDaryaft.GDaryaftID = dbo.tblDaryaft.GDaryaftID
        WHERE   [CashCloseID] = @CashCloseID";
            ExecuteCommand(command);

            command = @"CREATE PROCEDURE [dbo].[usp_CashCloseToDaryaftDeleteByCashCloseID] (
        	@CashCloseID uniqueidentifier
        )
        AS
        SET NOCOUNT ON
        DELETE FROM
        	[CashCloseToDaryaft]
        WHERE
        	[CashCloseID] = @CashCloseID";
            ExecuteCommand(command);

            command = @"CREATE PROCEDURE [dbo].[usp_CashCloseToSaleFactorInsert] (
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
            ExecuteCommand(command);

            command = @"CREATE PROCEDURE [dbo].[usp_CashCloseToSaleFactorSelectByCashCloseID] (
        	@CashCloseID uniqueidentifier
        )
        AS
        SET NOCOUNT ON
        SELECT  dbo.CashCloseToSaleFactor.CashCloseToSaleFactorID, dbo.CashCloseToSaleFactor.CashCloseID, dbo.CashCloseToSaleFactor.GSaleFactorID,
                dbo.SaleFactorMaster.SaleFactorNo, dbo.SaleFactorMaster.SaleFactorDate
        FROM    dbo.CashCloseToSaleFactor INNER JOIN dbo.SaleFactorMaster ON dbo.CashCloseToSaleFactor.GSaleFactorID = dbo.SaleFactorMaster.GSaleFactorMasterID
        WHERE   [CashCloseID] = @CashCloseID";
            ExecuteCommand(command);

            command = @"CREATE PROCEDURE [dbo].[usp_CashCloseToSaleFactorDeleteByCashCloseID] (
        	@CashCloseID uniqueidentifier
        )
        AS
        SET NOCOUNT ON
        DELETE FROM
        	[CashCloseToSaleFactor]
        WHERE
        	[CashCloseID] = @CashCloseID";
            ExecuteCommand(command);

            // The new amount columns are NOT NULL with DEFAULT 0, so closings that already exist
            // get 0 in each of them.
            command = @"ALTER TABLE dbo.CashClose ADD
    CashPrice decimal(18, 0) NOT NULL CONSTRAINT DF_CashClose_CashPrice DEFAULT 0,
    PosPrice decimal(18, 0) NOT NULL CONSTRAINT DF_CashClose_PosPrice DEFAULT 0,
    ChequePrice decimal(18, 0) NOT NULL CONSTRAINT DF_CashClose_ChequePrice DEFAULT 0,
    CashPriceUser decimal(18, 0) NOT NULL CONSTRAINT DF_CashClose_CashPriceUser DEFAULT 0,
    PosPriceUser decimal(18, 0) NOT NULL CONSTRAINT DF_CashClose_PosPriceUser DEFAULT 0,
    ChequePriceUser decimal(18, 0) NOT NULL CONSTRAINT DF_CashClose_ChequePriceUser DEFAULT 0";
            ExecuteCommand(command);

            command = @"ALTER TABLE dbo.CashClose ADD CashPrice decimal(18, 0) NOT NULL CONSTRAINT DF_CashClose_CashPrice DEFAULT 0";
            ExecuteCommand(command);

            command = @"ALTER TABLE dbo.CashClose ADD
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
            ExecuteCommand(command);

            // Renames PosPrice and PosPriceUser to BankPrice and BankPriceUser through temporary
            // names. Code below this point must use the Bank names.
            command = @"EXECUTE sp_rename N'dbo.CashClose.PosPrice', N'Tmp_BankPrice', 'COLUMN' 
EXECUTE sp_rename N'dbo.CashClose.PosPriceUser', N'Tmp_BankPriceUser', 'COLUMN' 
EXECUTE sp_rename N'dbo.CashClose.Tmp_BankPrice', N'BankPrice', 'COLUMN' 
EXECUTE sp_rename N'dbo.CashClose.Tmp_BankPriceUser', N'BankPriceUser', 'COLUMN'";
            ExecuteCommand(command);

            // These columns also default to 0 for existing rows. The *User columns sit beside the
            // system totals (CashPrice, BankPrice and the rest) as separate values.
            command = @"ALTER TABLE dbo.CashClose ADD
	KartkhanPrice decimal(18, 0) NOT NULL CONSTRAINT DF_CashClose_KartkhanPrice DEFAULT 0,
	KartkhanPriceUser decimal(18, 0) NOT NULL CONSTRAINT DF_CashClose_KartkhanPriceUser DEFAULT 0,
	CreditPartyPrice decimal(18, 0) NOT NULL CONSTRAINT DF_CashClose_CreditPartyPrice DEFAULT 0,
	CreditPartyPriceUser decimal(18, 0) NOT NULL CONSTRAINT DF_CashClose_CreditPartyPriceUser DEFAULT 0";
            ExecuteCommand(command);

            // ALTER PROCEDURE requires the procedure created above to exist. The stored time again
            // comes from GETDATE(), not from @CashCloseTime.
            command = @"ALTER PROCEDURE [dbo].[usp_CashCloseInsert]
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
            ExecuteCommand(command);

            // Both joins are INNER, so a closing with a NULL GBranchId, or with no matching user
            // or branch, is not returned.
            command = @"ALTER PROCEDURE [dbo].[usp_CashCloseSelect]
(
    @CashCloseID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.CashClose.*, dbo.TUA_User.uName, BranchCode, BranchName
FROM   dbo.CashClose INNER JOIN dbo.TUA_User ON dbo.CashClose.GuCode = dbo.TUA_User.GuCode INNER JOIN
	Branches ON dbo.CashClose.GBranchId = Branches.GBranchId
WHERE  [CashCloseID] = @CashCloseID";
            ExecuteCommand(command);

            // Returns closings of every branch the given user is linked to through BranchUser. A
            // closing appears once for each matching BranchUser row.
            command = @"ALTER PROCEDURE [dbo].[usp_CashCloseSelectAll]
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
            ExecuteCommand(command);

            // Lists the sales and returns linked to a closing in one result. Returns are
            // multiplied by -1 so each row sums straight into a net total. Example: 2 units at 500
            // with discount 100 and OtherCost 90 give 1000 - 100 - 0 + 90 + 0 = 990 for a sale and
            // -990 for a return. The NULL ID columns keep the column shape the same in both halves
            // of the UNION.
            command = @"ALTER PROCEDURE [dbo].[usp_CashCloseToSaleFactorSelectByCashCloseID]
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
            ExecuteCommand(command);

            // Receipts and payments share the CashCloseToDaryaft link table. Each half joins
            // GDaryaftID to its own master, so an ID matches only one half. Payment amounts are
            // negated so that each total is net for the closing.
            command = @"ALTER PROCEDURE [dbo].[usp_CashCloseToDaryaftSelectByCashCloseID]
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
            ExecuteCommand(command);
        }
#endif
    }
}
