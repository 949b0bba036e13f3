/*
 * Builds the loyalty-bonus part of the database by sending one SQL statement at a time through
 * ExecuteCommand. Each method creates a table, gives its key column a NEWID() default, seeds
 * lookup rows where needed and then creates the stored procedures that insert, read and delete its
 * rows. FirstBonus holds opening bonus rows per customer and bonus tariff. FirstKalaBonus and
 * LoyalKalaBonus hold per-item shares tied to a FirstBonus row or a LoyalKardex row, and
 * KalaBonusType and LoyalKardexStatus supply the codes those rows carry. Inside each method the
 * order matters, because later statements alter columns and procedures created earlier.
 */
namespace Dorsanex.Data {
    using Core;
    using System.Data.SqlClient;
    public partial class FixTables {
        /// <summary>
        /// Creates the FirstBonus table and its procedures, then adds GOperId and re-alters the
        /// procedures to use it, and finally defines CreateLoyalCard and
        /// usp_FirstBonusCreateFirstTransaction, which calls it.
        /// </summary>
        private void FirstBonus() {
            // Dates and times are stored as fixed-width text (10 and 5 characters), so sorting and
            // range tests on them compare strings, not date values.
            string strSql = @"CREATE TABLE [dbo].[FirstBonus]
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
            this.ExecuteCommand(strSql);
            // The default only applies to inserts that omit FirstBonusId; the procedures below
            // always supply their own NEWID().
            strSql = "ALTER TABLE [dbo].[FirstBonus] ADD  CONSTRAINT [DF_FirstBonus_FirstBonusId]  DEFAULT (newid()) FOR [FirstBonusId]";
            this.ExecuteCommand(strSql);
            // The key is generated inside the procedure and returned as a one-row, one-column
            // result set, so callers read the new id from the result instead of passing one in.
            strSql = @"CREATE PROCEDURE [dbo].[usp_FirstBonusInsert]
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
            this.ExecuteCommand(strSql);
            strSql = @"CREATE PROCEDURE [dbo].[usp_FirstBonusSelectAll]
(
	@FinancialYear int
)
AS
SET NOCOUNT ON
SELECT *
FROM   dbo.FirstBonus";
            this.ExecuteCommand(strSql);
            // Removes a single bonus row by key; rows in FirstKalaBonus that point at it are left
            // in place and must be removed through usp_FirstKalaBonusDelete.
            strSql = @"CREATE PROCEDURE [dbo].[usp_FirstBonusDelete]
(
	@FirstBonusId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[FirstBonus]
WHERE
	[FirstBonusId] = @FirstBonusId";
            this.ExecuteCommand(strSql);
            // This one-parameter form is replaced further down by a version that also filters on
            // GOperId.
            strSql = @"CREATE PROCEDURE [dbo].[usp_FirstBonusDeleteByGCustomerId]
(
	@GCustomerId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[FirstBonus]
WHERE
	[GCustomerId] = @GCustomerId";
            this.ExecuteCommand(strSql);
            // Must run before the ALTER statements that follow, since they reference GOperId;
            // existing rows get NULL in it.
            strSql = "ALTER TABLE [dbo].[FirstBonus] ADD GOperId uniqueidentifier NULL";
            this.ExecuteCommand(strSql);
            // GOperId is the new last parameter, so every caller of the insert procedure must now
            // supply it.
            strSql = @"ALTER PROCEDURE [dbo].[usp_FirstBonusInsert]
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
            this.ExecuteCommand(strSql);
            // Copies all customers into #Cst and bonus rows into #FB. The inner join to
            // BonusTariff drops bonus rows whose GOperId is NULL or has no tariff. Starting from
            // #Cst with left joins keeps every customer in the result even without a bonus, with
            // NULL bonus columns. The detail subquery is filtered by @GuCode, so only matching
            // customers get address and contact columns. A customer with several loyalty cards or
            // bonus rows appears once per combination. Rows are ordered by CustNo and both temp
            // tables are dropped at the end.
            strSql = @"ALTER PROCEDURE [dbo].[usp_FirstBonusSelectAll]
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
            this.ExecuteCommand(strSql);
            // Deletes only the rows for one customer under one operation. With @GOperId NULL the
            // equality never holds, so nothing is deleted.
            strSql = @"ALTER PROCEDURE [dbo].[usp_FirstBonusDeleteByGCustomerId]
(
	@GCustomerId uniqueidentifier,
    @GOperId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM [FirstBonus]
WHERE [GCustomerId] = @GCustomerId AND [GOperId] = @GOperId";
            this.ExecuteCommand(strSql);
            // A scalar function cannot call NEWID() itself, so the GUID is passed in. The loop
            // walks the GUID text and keeps only digit characters. The first four fill Rnd1, the
            // next four Rnd2 and so on, and later digits are ignored. For example, 14 digits
            // 12345678901234 give 1234-5678-9012-34 (17 characters). The zero padding then makes
            // it 1234-5678-9012-3400. The zeros are always appended after the last group,
            // whichever group came up short.
            strSql = @"CREATE FUNCTION dbo.CreateLoyalCard(@NGuid uniqueidentifier)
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
            this.ExecuteCommand(strSql);
            strSql = @"";
            this.ExecuteCommand(strSql);
            // ALTER PROCEDURE below only works on an existing procedure, so a placeholder body is
            // created first.
            strSql = @"CREATE PROCEDURE [dbo].[usp_FirstBonusCreateFirstTransaction]
AS
SELECT * FROM [FirstBonus]";
            this.ExecuteCommand(strSql);
            // Runs three inserts in order. The first gives every customer without a row in
            // CustomerLoyalCard a new card and number. It uses the customer's GEshterakTypeId or,
            // if that is NULL, the first EshterakType row, and skips the customer when both are
            // NULL. The second adds one opening bonus per customer and active assigned tariff when
            // the customer's earliest sale in AccYear @FinancialYear falls between the tariff's
            // FromDate and ToDate. Its OperDate is the day before that sale, at 00:00. The third
            // copies every FirstBonus row of any year into LoyalKardex as an OperKindCode 11 entry
            // with status 1. Each step skips rows that already exist, so the procedure can be
            // rerun.
            strSql = @"ALTER PROCEDURE [dbo].[usp_FirstBonusCreateFirstTransaction]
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
            this.ExecuteCommand(strSql);
        }
        /// <summary>
        /// Creates FirstKalaBonus, the per-item breakdown of a FirstBonus row, linked by
        /// FirstBonusId value with no declared foreign key.
        /// </summary>
        private void FirstKalaBonus() {
            string strSql = @"CREATE TABLE [dbo].[FirstKalaBonus]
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
            this.ExecuteCommand(strSql);
            strSql = "ALTER TABLE [dbo].[FirstKalaBonus] ADD  CONSTRAINT [DF_FirstKalaBonus_FirstKalaBonusId]  DEFAULT (newid()) FOR [FirstKalaBonusId]";
            this.ExecuteCommand(strSql);
            // Same pattern as the FirstBonus insert: the procedure generates the key and returns
            // it as a one-row result set.
            strSql = @"CREATE PROCEDURE [dbo].[usp_FirstKalaBonusInsert]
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
            this.ExecuteCommand(strSql);
            // The inner join to tblKala drops rows whose item no longer exists. The left join to
            // KalaGroup keeps items without a group, with NULL GroupCode and GroupName.
            strSql = @"CREATE PROCEDURE [dbo].[usp_FirstKalaBonusSelectAll]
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
            this.ExecuteCommand(strSql);
            // Despite the name, this removes every item row belonging to one FirstBonus row, keyed
            // by the parent id.
            strSql = @"CREATE PROCEDURE [dbo].[usp_FirstKalaBonusDelete]
(
	@FirstBonusId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM [FirstKalaBonus]
WHERE [FirstBonusId] = @FirstBonusId";
            this.ExecuteCommand(strSql);
            // The rows are found through FirstBonus, so this must run before the matching
            // FirstBonus delete. Afterwards the subquery finds no parent rows and the item rows
            // remain.
            strSql = @"CREATE PROCEDURE [dbo].[usp_FirstKalaBonusDeleteByGCustomerId]
(
	@GCustomerId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM FirstKalaBonus WHERE FirstBonusId IN (SELECT FirstBonusId FROM FirstBonus WHERE GCustomerId = @GCustomerId)";
            this.ExecuteCommand(strSql);
            // Matches the altered usp_FirstBonusDeleteByGCustomerId, which also needs @GOperId, so
            // both deletes cover the same set of bonus rows.
            strSql = @"ALTER PROCEDURE [dbo].[usp_FirstKalaBonusDeleteByGCustomerId]
(
	@GCustomerId uniqueidentifier,
	@GOperId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM FirstKalaBonus WHERE FirstBonusId IN (SELECT FirstBonusId FROM FirstBonus WHERE GCustomerId = @GCustomerId AND GOperId = @GOperId)";
            this.ExecuteCommand(strSql);
        }

        /// <summary>
        /// Creates LoyalKalaBonus, which has the same shape as FirstKalaBonus but hangs the
        /// per-item shares off a LoyalKardex row through GLoyalKardexId.
        /// </summary>
        private void LoyalKalaBonus() {
            string strSql = @"CREATE TABLE [dbo].[LoyalKalaBonus](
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
            this.ExecuteCommand(strSql);
            strSql = "ALTER TABLE [dbo].[LoyalKalaBonus] ADD  CONSTRAINT [DF_LoyalKalaBonus_LoyalKalaBonusId]  DEFAULT (newid()) FOR [LoyalKalaBonusId]";
            this.ExecuteCommand(strSql);
            // Generates the key itself and returns it as a one-row result set, as the other insert
            // procedures do.
            strSql = @"CREATE PROCEDURE [dbo].[usp_LoyalKalaBonusInsert]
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
            this.ExecuteCommand(strSql);
            // As with the FirstKalaBonus listing, missing items drop out through the inner join,
            // while items without a group still appear.
            strSql = @"CREATE PROCEDURE [dbo].[usp_LoyalKalaBonusSelectAll]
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
            this.ExecuteCommand(strSql);
            // Deletes all item rows of one LoyalKardex entry, keyed by the parent id rather than
            // by LoyalKalaBonusId.
            strSql = @"CREATE PROCEDURE [dbo].[usp_LoyalKalaBonusDelete]
(
	@GLoyalKardexId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM [LoyalKalaBonus]
WHERE [GLoyalKardexId] = @GLoyalKardexId";
            this.ExecuteCommand(strSql);
        }

        /// <summary>
        /// Creates the KalaBonusType lookup that FirstBonus.KalaBonusTypeCode and
        /// usp_FirstBonusSelectAll join to, seeds its four codes and adds a listing procedure.
        /// </summary>
        private void KalaBonusType() {
            string strSql = @"CREATE TABLE [dbo].[KalaBonusType](
	[KalaBonusTypeCode] [tinyint] NOT NULL,
	[KalaBonusTypeName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_KalaBonusType] PRIMARY KEY CLUSTERED
(
	[KalaBonusTypeCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(strSql);
            // Codes 0 to 3 are sent as one command of plain INSERT statements. Code 0 is the value
            // usp_FirstBonusCreateFirstTransaction writes. Because the code is the primary key,
            // running this seed again fails on duplicate keys.
            strSql = "INSERT INTO [dbo].[KalaBonusType]([KalaBonusTypeCode], [KalaBonusTypeName]) VALUES (0, N'فاقد کالا')" +
                "\r\nINSERT INTO [dbo].[KalaBonusType]([KalaBonusTypeCode], [KalaBonusTypeName]) VALUES (1, N'یک کالا')" +
                "\r\nINSERT INTO [dbo].[KalaBonusType]([KalaBonusTypeCode], [KalaBonusTypeName]) VALUES (2, N'چند کالا')" +
                "\r\nINSERT INTO [dbo].[KalaBonusType]([KalaBonusTypeCode], [KalaBonusTypeName]) VALUES (3, N'انتخاب از بین کالا')";
            this.ExecuteCommand(strSql);
            // Returns every code with its name and has no filter or ORDER BY, so row order is not
            // guaranteed.
            strSql = @"CREATE PROCEDURE [dbo].[usp_KalaBonusTypeSelectAll] AS
SET NOCOUNT ON
SELECT
	[KalaBonusTypeCode],
	[KalaBonusTypeName]
FROM
	[KalaBonusType]";
            this.ExecuteCommand(strSql);
        }

        /// <summary>
        /// Creates the LoyalKardexStatus lookup, seeds its three codes and adds a listing
        /// procedure.
        /// </summary>
        private void LoyalKardexStatus() {
            string strSql = @"CREATE TABLE [dbo].[LoyalKardexStatus](
	[LoyalKardexStatusCode] [int] NOT NULL,
	[LoyalKardexStatusName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_LoyalKardexStatus] PRIMARY KEY CLUSTERED
(
	[LoyalKardexStatusCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(strSql);
            // Code 1 is the status usp_FirstBonusCreateFirstTransaction gives the LoyalKardex rows
            // it creates. A second run of this seed fails on the primary key.
            strSql = "INSERT INTO [dbo].[LoyalKardexStatus] ([LoyalKardexStatusCode], [LoyalKardexStatusName]) VALUES (1, N'ثبت شده')" +
                "\r\nINSERT INTO [dbo].[LoyalKardexStatus] ([LoyalKardexStatusCode], [LoyalKardexStatusName]) VALUES (2, N'تائید شده')" +
                "\r\nINSERT INTO [dbo].[LoyalKardexStatus] ([LoyalKardexStatusCode], [LoyalKardexStatusName]) VALUES (3, N'ابطال شده')";
            this.ExecuteCommand(strSql);
            // Returns every status with its name and has no ORDER BY, so row order is not
            // guaranteed.
            strSql = @"CREATE PROCEDURE [dbo].[usp_LoyalKardexStatusSelectAll] AS
SET NOCOUNT ON
SELECT
	[LoyalKardexStatusCode],
	[LoyalKardexStatusName]
FROM
	[LoyalKardexStatus]";
            this.ExecuteCommand(strSql);
        }
    }
}
