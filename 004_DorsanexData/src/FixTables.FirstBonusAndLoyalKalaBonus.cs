/*
 * Each method below builds T-SQL scripts for SQL Server and passes them one at a time to
 * ExecuteCommand. Together they create the opening-bonus, per-item bonus and lookup tables, plus
 * their defaults, seed rows, stored procedures and a loyal-card number function. Within a method
 * the scripts depend on their order: ALTER statements revise tables and procedures created a few
 * steps earlier. The later FirstBonus procedures also rely on the GOperId column added midway.
 * Outside the created objects, the SQL reads and writes tblCustomer, CustomerLoyalCard,
 * BonusTariff, SaleFactorMaster and LoyalKardex.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs in a fixed sequence: create the table and base procedures, add GOperId, then ALTER
        /// the insert, select-all and delete-by-customer procedures to use it. Then it creates
        /// CreateLoyalCard and the first-transaction procedure that calls it. Moving any ALTER
        /// ahead of the CREATE or column add it depends on makes that ALTER fail.
        /// </summary>
        private void FirstBonus()
        {
            string script;

            // Dates are kept as nvarchar(10) strings and times as nvarchar(5) strings. The
            // first-transaction procedure writes '00:00' for time and '' for expiry into these
            // columns.
            script = @"CREATE TABLE [dbo].[FirstBonus]
(
	[FirstBonusId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCustomerId] [uniqueidentifier] NOT NULL,
	[CustomerLoyalCardID] [uniqueidentifier] NOT NULL,
	[GEshterakTypeId] [uniqueidentifier] NOT NULL,
	[FinancialYear] [int] NULL,
	[OperDate] [nvarchar](10) NOT NULL,
	[OperTime] [nvarchar](5) NOT NULL,
	[ExpireDate] [nvarchar](10) NULL,
	[ExpireTime] [nvarchar](5) NULL,
	[OperKindCode] [tinyint] NOT NULL,
	[Quantity] [int] NOT NULL,
	[LoyalUnitPrice] [decimal](25, 8) NOT NULL,
	[KalaBonusTypeCode] [tinyint] NOT NULL,
 CONSTRAINT [PK_FirstBonus] PRIMARY KEY CLUSTERED
(
	[FirstBonusId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(script);

            // The newid() default lets inserts that omit FirstBonusId still get a key; the insert
            // procedure below sets its own value anyway.
            script = @"ALTER TABLE [dbo].[FirstBonus] ADD  CONSTRAINT [DF_FirstBonus_FirstBonusId]  DEFAULT (newid()) FOR [FirstBonusId]";
            ExecuteCommand(script);

            // The procedure makes the key with NEWID() and returns it as a one-row result set
            // named FirstBonusId. That value is what usp_FirstKalaBonusInsert later takes as its
            // parent id.
            script = @"CREATE PROCEDURE [dbo].[usp_FirstBonusInsert]
(
	@GCustomerId uniqueidentifier,
	@CustomerLoyalCardID uniqueidentifier,
	@GEshterakTypeId uniqueidentifier,
	@FinancialYear int,
	@OperDate nvarchar(10),
	@OperTime nvarchar(5),
	@ExpireDate nvarchar(10),
	@ExpireTime nvarchar(5),
	@OperKindCode tinyint,
	@Quantity int,
	@LoyalUnitPrice decimal(25, 8),
	@KalaBonusTypeCode tinyint
)
AS
SET NOCOUNT ON
DECLARE @FirstBonusId uniqueidentifier
SET @FirstBonusId = NEWID()
INSERT INTO [FirstBonus] (
	[FirstBonusId],
	[GCustomerId],
	[CustomerLoyalCardID],
	[GEshterakTypeId],
	[FinancialYear],
	[OperDate],
	[OperTime],
	[ExpireDate],
	[ExpireTime],
	[OperKindCode],
	[Quantity],
	[LoyalUnitPrice],
	[KalaBonusTypeCode]
) VALUES (
	@FirstBonusId,
	@GCustomerId,
	@CustomerLoyalCardID,
	@GEshterakTypeId,
	@FinancialYear,
	@OperDate,
	@OperTime,
	@ExpireDate,
	@ExpireTime,
	@OperKindCode,
	@Quantity,
	@LoyalUnitPrice,
	@KalaBonusTypeCode
)
SELECT @FirstBonusId AS FirstBonusId";
            ExecuteCommand(script);

            script = @"CREATE PROCEDURE [dbo].[usp_FirstBonusSelectAll]
(
	@FinancialYear int
)
AS
SET NOCOUNT ON
SELECT *
FROM   dbo.FirstBonus";
            ExecuteCommand(script);

            script = @"CREATE PROCEDURE [dbo].[usp_FirstBonusDelete]
(
	@FirstBonusId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[FirstBonus]
WHERE
	[FirstBonusId] = @FirstBonusId";
            ExecuteCommand(script);

            // This first version deletes every FirstBonus row of the customer; it is replaced
            // below by a version that also filters on GOperId.
            script = @"CREATE PROCEDURE [dbo].[usp_FirstBonusDeleteByGCustomerId]
(
	@GCustomerId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[FirstBonus]
WHERE
	[GCustomerId] = @GCustomerId";
            ExecuteCommand(script);

            // The column is nullable, so rows that already exist stay valid. Later scripts match
            // it against BonusTariff.GBonusTariffId.
            script = @"ALTER TABLE [dbo].[FirstBonus] ADD GOperId uniqueidentifier NULL";
            ExecuteCommand(script);

            // Identical to the first insert apart from the extra @GOperId parameter, so every
            // caller must now supply it.
            script = @"ALTER PROCEDURE [dbo].[usp_FirstBonusInsert]
(
	@GCustomerId uniqueidentifier,
	@CustomerLoyalCardID uniqueidentifier,
	@GEshterakTypeId uniqueidentifier,
	@FinancialYear int,
	@OperDate nvarchar(10),
	@OperTime nvarchar(5),
	@ExpireDate nvarchar(10),
	@ExpireTime nvarchar(5),
	@OperKindCode tinyint,
	@Quantity int,
	@LoyalUnitPrice decimal(25, 8),
	@KalaBonusTypeCode tinyint,
    @GOperId uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @FirstBonusId uniqueidentifier
SET @FirstBonusId = NEWID()
INSERT INTO [FirstBonus]
(
	[FirstBonusId],
	[GCustomerId],
	[CustomerLoyalCardID],
	[GEshterakTypeId],
	[FinancialYear],
	[OperDate],
	[OperTime],
	[ExpireDate],
	[ExpireTime],
	[OperKindCode],
	[Quantity],
	[LoyalUnitPrice],
	[KalaBonusTypeCode],
	[GOperId]
) VALUES (
	@FirstBonusId,
	@GCustomerId,
	@CustomerLoyalCardID,
	@GEshterakTypeId,
	@FinancialYear,
	@OperDate,
	@OperTime,
	@ExpireDate,
	@ExpireTime,
	@OperKindCode,
	@Quantity,
	@LoyalUnitPrice,
	@KalaBonusTypeCode,
	@GOperId
)
SELECT @FirstBonusId AS FirstBonusId";
            ExecuteCommand(script);

            // #Cst holds every customer. #FB holds bonus rows inner-joined to BonusTariff, so rows
            // whose GOperId is null or unmatched drop out, and OperName carries BonusTariffNo. The
            // final query starts from #Cst with left joins, so a customer with no bonus still
            // appears once, with null bonus columns. A customer with several bonuses or loyal
            // cards appears once per combination. The address and contact columns come from the
            // CST subquery, which is filtered on GuCode = @GuCode; customers outside it keep null
            // detail columns. Rows are ordered by CustNo, and both temp tables are dropped
            // afterwards.
            script = @"ALTER PROCEDURE [dbo].[usp_FirstBonusSelectAll]
(
	@GuCode uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT GCustomerID, CustNo, PreName, CustName INTO #Cst FROM tblCustomer
SELECT FirstBonusId, GCustomerId, CustomerLoyalCardID, GEshterakTypeId, FinancialYear, OperDate, OperTime, [ExpireDate], ExpireTime, OperKindCode,
	Quantity, LoyalUnitPrice, KalaBonusTypeCode, GOperId, BonusTariffNo AS OperName
INTO #FB
FROM FirstBonus INNER JOIN BonusTariff ON FirstBonus.GOperID = BonusTariff.GBonusTariffId
SELECT #FB.FirstBonusId, #Cst.GCustomerId, #FB.CustomerLoyalCardID, #FB.GEshterakTypeId, #FB.FinancialYear, #FB.OperDate, #FB.OperTime, #FB.ExpireDate, #FB.ExpireTime,
    #FB.OperKindCode, #FB.Quantity, #FB.LoyalUnitPrice, #FB.KalaBonusTypeCode, #Cst.CustNo, #Cst.CustName, CST.Address, CST.Phone, CST.Mobile, CST.FaxNo, CST.EshterakNo,
    CST.CompanyName, CST.EconomNo, CST.RegistNo, CST.PostCode, CST.Email, CST.WebSite, CST.ProvinceName, CST.CityNameFarsi, KBT.KalaBonusTypeName, ET.EshterakTypeCode,
    ET.EshterakTypeName, OP.Title OperKindName, PreName, CustDesc, NationalId, LoyalCardNo, #FB.GOperId, #FB.OperName
FROM #Cst LEFT OUTER JOIN #FB ON #FB.GCustomerId = #Cst.GCustomerID LEFT OUTER JOIN
    dbo.CustomerLoyalCard AS CLC ON #Cst.GCustomerID = CLC.GCustomerID LEFT OUTER JOIN
    dbo.EshterakType AS ET ON #FB.GEshterakTypeId = ET.GEshterakTypeId LEFT OUTER JOIN
    dbo.OperKind AS OP ON #FB.OperKindCode = OP.Code LEFT OUTER JOIN
    dbo.KalaBonusType AS KBT ON #FB.KalaBonusTypeCode = KBT.KalaBonusTypeCode LEFT OUTER JOIN
	(SELECT GCustomerID, [Address], Phone, Mobile, FaxNo, EshterakNo, CompanyName, EconomNo, RegistNo, PostCode, Email, WebSite, ProvinceName, CityNameFarsi, CustDesc, NationalId
	 FROM dbo.tblCustomer AS CST LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS Sdtl ON CST.GSubDetailID = Sdtl.GSubDetailID LEFT OUTER JOIN
		dbo.SubDetailUser AS Sdu ON CST.GSubDetailID = Sdu.GSubDetailID LEFT OUTER JOIN
		dbo.Province ON CST.GProvinceID = dbo.Province.GProvinceID LEFT OUTER JOIN
		dbo.Cities ON CST.GCityID = dbo.Cities.GCitiesID
	 WHERE GuCode = @GuCode) AS CST ON #Cst.GCustomerId = CST.GCustomerID
ORDER BY #Cst.CustNo
DROP TABLE #Cst
DROP TABLE #FB";
            ExecuteCommand(script);

            // Deletion now needs both the customer and the tariff, so removing one tariff's
            // opening bonus keeps the customer's others. Rows with a null GOperId never match the
            // equality test.
            script = @"ALTER PROCEDURE [dbo].[usp_FirstBonusDeleteByGCustomerId]
(
	@GCustomerId uniqueidentifier,
    @GOperId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM [FirstBonus]
WHERE [GCustomerId] = @GCustomerId AND [GOperId] = @GOperId";
            ExecuteCommand(script);

            // The function turns the GUID into text and walks it one character at a time. The test
            // NOT LIKE '%[^0-9]%' is true only for a digit, so hex letters and hyphens are
            // skipped. Digits fill four groups of up to 4 in turn, and the groups are joined with
            // '-'. With 14 digits the groups are 4,4,4,2, giving 17 characters; appending '0000'
            // and taking 19 ends the last group with "00". With fewer than 12 digits even the
            // padded result stays under 19 characters.
            script = @"CREATE FUNCTION dbo.CreateLoyalCard(@NGuid uniqueidentifier)
RETURNS nvarchar(19)
AS
BEGIN
	DECLARE @LoyalCardNo nvarchar(19)
	DECLARE @NewGuid nvarchar(50)
	DECLARE @CHR nvarchar(1)
	DECLARE @Rnd1 nvarchar(19) = ''
	DECLARE @Rnd2 nvarchar(19) = ''
	DECLARE @Rnd3 nvarchar(19) = ''
	DECLARE @Rnd4 nvarchar(19) = ''
	SET @NewGuid = CAST(@NGuid AS nvarchar(50))
	DECLARE @Counter INT
	SET @Counter = 1
	WHILE (@Counter <= LEN(@NewGuid))
	BEGIN
		SET @CHR = SUBSTRING(@NewGuid, @Counter, 1)
		SET @Counter  = @Counter  + 1
		IF @CHR NOT LIKE '%[^0-9]%'
		BEGIN
			IF (LEN(@Rnd1) < 4) SET @Rnd1 = @Rnd1 + @CHR
			ELSE IF (LEN(@Rnd2) < 4) SET @Rnd2 = @Rnd2 + @CHR
			ELSE IF (LEN(@Rnd3) < 4) SET @Rnd3 = @Rnd3 + @CHR
			ELSE IF (LEN(@Rnd4) < 4) SET @Rnd4 = @Rnd4 + @CHR
		END
	END
    SET @LoyalCardNo = @Rnd1 + '-' + @Rnd2 + '-' + @Rnd3 + '-' + @Rnd4;
    if (LEN(@LoyalCardNo) < 19)
        SET @LoyalCardNo = LEFT(@LoyalCardNo + '0000', 19)
	RETURN @LoyalCardNo
END";
            ExecuteCommand(script);

            script = "";
            ExecuteCommand(script);

            // The procedure is created with a placeholder body; the ALTER that follows installs
            // the real definition.
            script = @"CREATE PROCEDURE [dbo].[usp_FirstBonusCreateFirstTransaction]
AS
SELECT * FROM [FirstBonus]";
            ExecuteCommand(script);

            // Step one gives a CustomerLoyalCard to each customer that has none. The card uses the
            // customer's GEshterakTypeId, or else the first EshterakType row, and customers with
            // neither are skipped. The card number comes from CreateLoyalCard(NEWID()), and the
            // creator is the admin user's GuCode. Step one must come first, because step two
            // inner-joins CustomerLoyalCard and would miss customers without a card. The NOT
            // EXISTS checks in steps two and three skip rows already present, so rerunning the
            // procedure adds only what is missing.
            script = @"ALTER PROCEDURE [dbo].[usp_FirstBonusCreateFirstTransaction]
(
	@FinancialYear int
)
AS
SET NOCOUNT ON
BEGIN
	INSERT INTO [dbo].[CustomerLoyalCard]
	(
		[CustomerLoyalCardID],[GCustomerID],[LoyalCardNo],[GEshterakTypeId],[AwardRemainCount],[AwardUnitPrice],[ExpireDate],
		[ExpireTime],[GCreatedBy],[CreatedDate],[GLastUpdatedBy],[LastUpdatedDate]
	)
	SELECT NEWID()
        ,[GCustomerID]
		,dbo.CreateLoyalCard(NEWID()) AS [LoyalCardNo]
		,ISNULL([GEshterakTypeId], (SELECT TOP 1 [GEshterakTypeId] FROM EshterakType))
		,0 AS [AwardRemainCount]
		,0 AS [AwardUnitPrice]
		,'' [ExpireDate]
		,'' [ExpireTime]
		,(SELECT GuCode FROM TUA_User WHERE [uID] = 'admin') [GCreatedBy]
		,dbo.DateMDToSHD(GETDATE()) [CreatedDate]
		,NULL [GLastUpdatedBy]
		,'' [LastUpdatedDate]
	FROM tblCustomer
	WHERE [GCustomerID] NOT IN (SELECT [GCustomerID] FROM [CustomerLoyalCard])
		AND ISNULL([GEshterakTypeId], (SELECT TOP 1 [GEshterakTypeId] FROM EshterakType)) IS NOT NULL
	INSERT INTO [FirstBonus]
	(
		[FirstBonusId],[GCustomerId],[CustomerLoyalCardID],[GEshterakTypeId],[FinancialYear],[OperDate],[OperTime],[ExpireDate],
		[ExpireTime],[OperKindCode],[Quantity],[LoyalUnitPrice],[KalaBonusTypeCode], [GOperID]
	)
	SELECT [FirstBonusId],[GCustomerId],[CustomerLoyalCardID],[GEshterakTypeId],[FinancialYear],[OperDate],[OperTime],[ExpireDate],
		[ExpireTime],[OperKindCode],[Quantity],[LoyalUnitPrice],[KalaBonusTypeCode], [GOperID]
	FROM (
		SELECT NEWID() [FirstBonusId],
			tblCustomer.GCustomerID,
			[CustomerLoyalCardID],
			[CustomerLoyalCard].[GEshterakTypeId],
			@FinancialYear AS [FinancialYear],
			dbo.DateMDToSHD2(DATEADD(DAY, -1, dbo.DateSHDTOMD(MIN(SaleFactorDate)))) AS [OperDate],
			'00:00' AS [OperTime],
			'' [ExpireDate],
			'' [ExpireTime],
			11 AS [OperKindCode],
			0 [Quantity],
			0 [LoyalUnitPrice],
			0 [KalaBonusTypeCode],
			Bt.GBonusTariffId AS [GOperID]
		FROM SaleFactorMaster INNER JOIN tblCustomer ON SaleFactorMaster.GCustomerID = tblCustomer.GCustomerID INNER JOIN
			[CustomerLoyalCard] ON tblCustomer.GCustomerID = [CustomerLoyalCard].GCustomerID INNER JOIN
			[BonusTariffToCustomer] AS Btc ON tblCustomer.GCustomerID = Btc.GCustomerId INNER JOIN
			[BonusTariff] AS Bt ON Bt.GBonusTariffId = Btc.GBonusTariffId
		WHERE AccYear = @FinancialYear
			AND Bt.IsActive = 1
		GROUP BY tblCustomer.GCustomerID, [CustomerLoyalCardID], [CustomerLoyalCard].[GEshterakTypeId], Bt.FromDate, Bt.ToDate, Bt.GBonusTariffId
		HAVING MIN(SaleFactorDate) BETWEEN Bt.FromDate AND Bt.ToDate) AS BF
	WHERE NOT EXISTS (SELECT TOP 1 1 FROM [FirstBonus] WHERE GOperID = BF.GOperID AND GCustomerId = BF.GCustomerID)
	INSERT INTO [dbo].[LoyalKardex]
	([GLoyalKardexID],[CustomerLoyalCardID],[GEshterakTypeId],[OperDate],[OperTime],[ExpireDate],[ExpireTime],[OperKindCode],[GOperID],
	 [Varede],[Sadere],[LoyalUnitPrice],[FinancialYear],[KalaBonusTypeCode],[LoyalKardexStatusCode],[TotalPrice],[FromDate],[ToDate])
	SELECT NEWID(),[CustomerLoyalCardID],[GEshterakTypeId],[OperDate],[OperTime],[ExpireDate],[ExpireTime],[OperKindCode],[GOperID],0 [Varede],0 [Sadere],
			[LoyalUnitPrice],[FinancialYear],[KalaBonusTypeCode],1 [LoyalKardexStatusCode],0 [TotalPrice],'9999/99/99' AS [FromDate],[OperDate] AS [ToDate]
	FROM FirstBonus AS BF
	WHERE NOT EXISTS (SELECT TOP 1 1 FROM [LoyalKardex] WHERE OperKindCode = 11 AND GOperID = BF.GOperID AND CustomerLoyalCardID = BF.CustomerLoyalCardID)
END";
            ExecuteCommand(script);
        }

        /// <summary>
        /// The FirstKalaBonus table holds per-item lines that belong to one FirstBonus row through
        /// FirstBonusId. Its delete procedures remove lines by that parent id or through a lookup
        /// in FirstBonus.
        /// </summary>
        private void FirstKalaBonus()
        {
            string script;

            script = @"CREATE TABLE [dbo].[FirstKalaBonus]
(
	[FirstKalaBonusId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[FirstBonusId] [uniqueidentifier] NOT NULL,
	[GKalaId] [uniqueidentifier] NOT NULL,
	[KalaPercent] [decimal](18, 8) NOT NULL,
	[KalaPrice] [decimal](25, 8) NOT NULL,
 CONSTRAINT [PK_FirstKalaBonus] PRIMARY KEY CLUSTERED
(
	[FirstKalaBonusId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(script);

            script = @"ALTER TABLE [dbo].[FirstKalaBonus] ADD  CONSTRAINT [DF_FirstKalaBonus_FirstKalaBonusId]  DEFAULT (newid()) FOR [FirstKalaBonusId]";
            ExecuteCommand(script);

            script = @"CREATE PROCEDURE [dbo].[usp_FirstKalaBonusInsert]
(
	@FirstBonusId uniqueidentifier,
	@GKalaId uniqueidentifier,
	@KalaPercent decimal(18, 8),
	@KalaPrice decimal(25, 8)
)
AS
SET NOCOUNT ON
DECLARE @FirstKalaBonusId uniqueidentifier
SET @FirstKalaBonusId = NEWID()
INSERT INTO [FirstKalaBonus] (
	[FirstKalaBonusId],
	[FirstBonusId],
	[GKalaId],
	[KalaPercent],
	[KalaPrice]
) VALUES (
	@FirstKalaBonusId,
	@FirstBonusId,
	@GKalaId,
	@KalaPercent,
	@KalaPrice
)
SELECT @FirstKalaBonusId AS FirstKalaBonusId";
            ExecuteCommand(script);

            // The inner join on tblKala leaves out lines whose item is not found, while the left
            // join keeps items that have no KalaGroup.
            script = @"CREATE PROCEDURE [dbo].[usp_FirstKalaBonusSelectAll]
(
	@FirstBonusId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT LKB.FirstKalaBonusId, LKB.FirstBonusId, LKB.GKalaId, LKB.KalaPercent, LKB.KalaPrice, KL.KalaNo, KL.KalaName, KL.vahed1, KL.FaniNo, KL.PeygiriNo, KG.GroupCode, KG.GroupName
FROM   dbo.FirstKalaBonus AS LKB INNER JOIN
    dbo.tblKala AS KL ON LKB.GKalaId = KL.GKalaID LEFT OUTER JOIN
    dbo.KalaGroup AS KG ON KL.GGroupID = KG.GGroupID
WHERE [FirstBonusId] = @FirstBonusId";
            ExecuteCommand(script);

            // The parameter is the parent FirstBonusId, so this removes all item lines of that
            // bonus rather than a single line.
            script = @"CREATE PROCEDURE [dbo].[usp_FirstKalaBonusDelete]
(
	@FirstBonusId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM [FirstKalaBonus]
WHERE [FirstBonusId] = @FirstBonusId";
            ExecuteCommand(script);

            script = @"CREATE PROCEDURE [dbo].[usp_FirstKalaBonusDeleteByGCustomerId]
(
	@GCustomerId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM FirstKalaBonus WHERE FirstBonusId IN (SELECT FirstBonusId FROM FirstBonus WHERE GCustomerId = @GCustomerId)";
            ExecuteCommand(script);

            // The lines are found through FirstBonus, so this must run before the matching
            // FirstBonus rows are deleted. Deleting the parents first leaves the subquery empty
            // and the lines in place. Like its FirstBonus counterpart, it is narrowed to one
            // customer and one GOperId.
            script = @"ALTER PROCEDURE [dbo].[usp_FirstKalaBonusDeleteByGCustomerId]
(
	@GCustomerId uniqueidentifier,
	@GOperId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM FirstKalaBonus WHERE FirstBonusId IN (SELECT FirstBonusId FROM FirstBonus WHERE GCustomerId = @GCustomerId AND GOperId = @GOperId)";
            ExecuteCommand(script);
        }

        /// <summary>
        /// LoyalKalaBonus mirrors FirstKalaBonus, but its item lines hang on a LoyalKardex entry
        /// through GLoyalKardexId instead of on a FirstBonus row.
        /// </summary>
        private void LoyalKalaBonus()
        {
            string script;

            script = @"CREATE TABLE [dbo].[LoyalKalaBonus](
	[LoyalKalaBonusId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GLoyalKardexId] [uniqueidentifier] NOT NULL,
	[GKalaId] [uniqueidentifier] NOT NULL,
	[KalaPercent] [decimal](18, 8) NOT NULL,
	[KalaPrice] [decimal](25, 8) NOT NULL,
 CONSTRAINT [PK_LoyalKalaBonus] PRIMARY KEY CLUSTERED
(
	[LoyalKalaBonusId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(script);

            script = @"ALTER TABLE [dbo].[LoyalKalaBonus] ADD  CONSTRAINT [DF_LoyalKalaBonus_LoyalKalaBonusId]  DEFAULT (newid()) FOR [LoyalKalaBonusId]";
            ExecuteCommand(script);

            // As with the other insert procedures, the new key is generated inside the procedure
            // and returned as a one-row result set.
            script = @"CREATE PROCEDURE [dbo].[usp_LoyalKalaBonusInsert]
(
	@GLoyalKardexId uniqueidentifier,
	@GKalaId uniqueidentifier,
	@KalaPercent decimal(18, 8),
	@KalaPrice decimal(25, 8)
)
AS
SET NOCOUNT ON
DECLARE @LoyalKalaBonusId uniqueidentifier
SET @LoyalKalaBonusId = NEWID()
INSERT INTO [LoyalKalaBonus] (
	[LoyalKalaBonusId],
	[GLoyalKardexId],
	[GKalaId],
	[KalaPercent],
	[KalaPrice]
) VALUES (
	@LoyalKalaBonusId,
	@GLoyalKardexId,
	@GKalaId,
	@KalaPercent,
	@KalaPrice
)
SELECT @LoyalKalaBonusId AS LoyalKalaBonusId";
            ExecuteCommand(script);

            script = @"CREATE PROCEDURE [dbo].[usp_LoyalKalaBonusSelectAll]
(
	@GLoyalKardexId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT LKB.LoyalKalaBonusId, LKB.GLoyalKardexId, LKB.GKalaId, LKB.KalaPercent, LKB.KalaPrice, KL.KalaNo, KL.KalaName, KL.vahed1, KL.FaniNo, KL.PeygiriNo, KG.GroupCode, KG.GroupName
FROM   dbo.LoyalKalaBonus AS LKB INNER JOIN
    dbo.tblKala AS KL ON LKB.GKalaId = KL.GKalaID LEFT OUTER JOIN
    dbo.KalaGroup AS KG ON KL.GGroupID = KG.GGroupID
WHERE [GLoyalKardexId] = @GLoyalKardexId";
            ExecuteCommand(script);

            // All item lines of the given kardex entry are removed together.
            script = @"CREATE PROCEDURE [dbo].[usp_LoyalKalaBonusDelete]
(
	@GLoyalKardexId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM [LoyalKalaBonus]
WHERE [GLoyalKardexId] = @GLoyalKardexId";
            ExecuteCommand(script);
        }

        /// <summary>
        /// KalaBonusType is a lookup keyed by tinyint codes 0 to 3, matching
        /// FirstBonus.KalaBonusTypeCode. The rewritten FirstBonus select-all joins it for
        /// KalaBonusTypeName, and the first-transaction procedure writes code 0.
        /// </summary>
        private void KalaBonusType()
        {
            string script;

            script = @"CREATE TABLE [dbo].[KalaBonusType](
	[KalaBonusTypeCode] [tinyint] NOT NULL,
	[KalaBonusTypeName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_KalaBonusType] PRIMARY KEY CLUSTERED
(
	[KalaBonusTypeCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(script);

            // The four rows are inserted in one batch. Because the code is the primary key,
            // running this batch a second time stops on a duplicate key.
            script = @"INSERT INTO [dbo].[KalaBonusType]([KalaBonusTypeCode], [KalaBonusTypeName]) VALUES (0, N'فاقد کالا')
INSERT INTO [dbo].[KalaBonusType]([KalaBonusTypeCode], [KalaBonusTypeName]) VALUES (1, N'یک کالا')
INSERT INTO [dbo].[KalaBonusType]([KalaBonusTypeCode], [KalaBonusTypeName]) VALUES (2, N'چند کالا')
INSERT INTO [dbo].[KalaBonusType]([KalaBonusTypeCode], [KalaBonusTypeName]) VALUES (3, N'انتخاب از بین کالا')";
            ExecuteCommand(script);

            script = @"CREATE PROCEDURE [dbo].[usp_KalaBonusTypeSelectAll] AS
SET NOCOUNT ON
SELECT
	[KalaBonusTypeCode],
	[KalaBonusTypeName]
FROM
	[KalaBonusType]";
            ExecuteCommand(script);
        }

        /// <summary>
        /// LoyalKardexStatus is a lookup with codes 1 to 3; the FirstBonus first-transaction
        /// procedure writes code 1 into each LoyalKardex row it creates.
        /// </summary>
        private void LoyalKardexStatus()
        {
            string script;

            script = @"CREATE TABLE [dbo].[LoyalKardexStatus](
	[LoyalKardexStatusCode] [int] NOT NULL,
	[LoyalKardexStatusName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_LoyalKardexStatus] PRIMARY KEY CLUSTERED
(
	[LoyalKardexStatusCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(script);

            // The codes are int here, unlike the tinyint codes of KalaBonusType, and must match
            // LoyalKardex.LoyalKardexStatusCode values.
            script = @"INSERT INTO [dbo].[LoyalKardexStatus] ([LoyalKardexStatusCode], [LoyalKardexStatusName]) VALUES (1, N'ثبت شده')
INSERT INTO [dbo].[LoyalKardexStatus] ([LoyalKardexStatusCode], [LoyalKardexStatusName]) VALUES (2, N'تائید شده')
INSERT INTO [dbo].[LoyalKardexStatus] ([LoyalKardexStatusCode], [LoyalKardexStatusName]) VALUES (3, N'ابطال شده')";
            ExecuteCommand(script);

            script = @"CREATE PROCEDURE [dbo].[usp_LoyalKardexStatusSelectAll] AS
SET NOCOUNT ON
SELECT
	[LoyalKardexStatusCode],
	[LoyalKardexStatusName]
FROM
	[LoyalKardexStatus]";
            ExecuteCommand(script);
        }
    }
}
