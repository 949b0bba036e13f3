/*
 * Sets up part of a SQL Server schema: each private method passes a fixed series of T-SQL batches
 * to ExecuteCommand, one at a time, to create or change tables, seed a lookup table, and create or
 * replace views and stored procedures. The steps inside a method depend on their order, because
 * later ALTER statements need the objects and columns made by earlier ones. Several objects are
 * tied together by shared keys: SaleFactChanges rows join to the FactChangeType codes seeded here,
 * the bonus calculation joins loyalty rows to BonusTariff, and most selects join TUA_User on
 * GuCode to show uName.
 */
using System;
using System.Data.SqlClient;
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Builds the SendToMoadian table, its defaults, view and insert procedure, then adds the
        /// TaxId, SandBox and XMLFile columns and replaces the procedure and view so they cover the
        /// new columns.
        /// </summary>
        private void SendToMoadian()
        {
            String query = @"CREATE TABLE [dbo].[SendToMoadian](
	[GSendToMoadianID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[FactorType] [nvarchar](50) NOT NULL,
	[FactorStatus] [nvarchar](50) NOT NULL,
	[FactorID] [uniqueidentifier] NOT NULL,
	[MoadianRefrenceId] [nvarchar](50) NOT NULL,
	[MoadianUID] [nvarchar](50) NOT NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
	[SendToMoadianDateTime] [datetime] NOT NULL,
	[SendToMoadian] [bit] NOT NULL,
	[Status] [nvarchar](50) NOT NULL,
	[SendToMoadianData] [nvarchar](1000) NOT NULL,
 CONSTRAINT [PK_SendToMoadian] PRIMARY KEY CLUSTERED
(
	[GSendToMoadianID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(query);
            // Both ALTERs run in one batch. These defaults only apply when an INSERT leaves the
            // column out, and the insert procedure below always supplies both values.
            query = @"ALTER TABLE [dbo].[SendToMoadian] ADD  CONSTRAINT [DF_SendToMoadian_GSendToMoadianID]  DEFAULT (newid()) FOR [GSendToMoadianID]
ALTER TABLE [dbo].[SendToMoadian] ADD  CONSTRAINT [DF_SendToMoadian_SendToMoadian]  DEFAULT ((0)) FOR [SendToMoadian]";
            ExecuteCommand(query);
            // The inner join on GuCode leaves out any send record whose user has no TUA_User row.
            query = @"CREATE View [dbo].[View_SendToMoadian]
AS
SELECT Stm.GSendToMoadianID, Stm.FactorType, Stm.FactorStatus, Stm.FactorID, Stm.MoadianRefrenceId, Stm.MoadianUID, Stm.GuCode, usr.uName,
    Stm.SendToMoadianDateTime, Stm.SendToMoadian, Stm.Status, Stm.SendToMoadianData
FROM dbo.SendToMoadian AS Stm INNER JOIN dbo.TUA_User AS usr ON Stm.GuCode = usr.GuCode";
            ExecuteCommand(query);
            // The key is generated before the insert so the procedure can return it to the caller
            // as a one-row result named GSendToMoadianID.
            query = @"CREATE PROCEDURE [dbo].[usp_SendToMoadianInsert]
(
	@FactorType nvarchar(50),
	@FactorStatus nvarchar(50),
	@FactorID uniqueidentifier,
	@MoadianRefrenceId nvarchar(50),
	@MoadianUID nvarchar(50),
	@GuCode uniqueidentifier,
	@SendToMoadianDateTime datetime,
	@SendToMoadian bit,
	@Status nvarchar(50),
	@SendToMoadianData nvarchar(1000)
)
AS
BEGIN
	DECLARE @GSendToMoadianID uniqueidentifier
	SET @GSendToMoadianID = NEWID()
	INSERT INTO [dbo].[SendToMoadian]
	(
		[GSendToMoadianID],
		[FactorType],
		[FactorStatus],
		[FactorID],
		[MoadianRefrenceId],
		[MoadianUID],
		[GuCode],
		[SendToMoadianDateTime],
		[SendToMoadian],
		[Status],
		[SendToMoadianData]
	) VALUES (
		@GSendToMoadianID,
		@FactorType,
		@FactorStatus,
		@FactorID,
		@MoadianRefrenceId,
		@MoadianUID,
		@GuCode,
		@SendToMoadianDateTime,
		@SendToMoadian,
		@Status,
		@SendToMoadianData
	)
	SELECT @GSendToMoadianID AS GSendToMoadianID
END";
            ExecuteCommand(query);
            // Nullable, so rows already in the table need no value.
            query = "ALTER TABLE [dbo].[SendToMoadian] ADD TaxId nvarchar(50) NULL";
            ExecuteCommand(query);
            // A NOT NULL column can be added to a table that already has rows only because the
            // default fills those rows with 0.
            query = "ALTER TABLE [dbo].[SendToMoadian] ADD SandBox bit NOT NULL CONSTRAINT DF_SendToMoadian_SandBox DEFAULT 0";
            ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[SendToMoadian] ALTER COLUMN [SendToMoadianData] [nvarchar](1000) NOT NULL";
            ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[SendToMoadian] ADD XMLFile nvarchar(MAX) NULL";
            ExecuteCommand(query);
            // Adds @TaxId, @SandBox and @XMLFile. @XMLFile defaults to an empty string, so callers
            // that omit it store '' rather than NULL. @TaxId and @SandBox have no default, so
            // every call must pass them, and a NULL @SandBox is rejected by the NOT NULL column.
            query = @"ALTER PROCEDURE [dbo].[usp_SendToMoadianInsert]
(
	@FactorType nvarchar(50),
	@FactorStatus nvarchar(50),
	@FactorID uniqueidentifier,
	@MoadianRefrenceId nvarchar(50),
	@MoadianUID nvarchar(50),
	@GuCode uniqueidentifier,
	@SendToMoadianDateTime datetime,
	@SendToMoadian bit,
	@Status nvarchar(50),
	@TaxId nvarchar(50),
	@SendToMoadianData nvarchar(1000),
	@SandBox bit,
    @XMLFile nvarchar(MAX) = ''
)
AS
BEGIN
	DECLARE @GSendToMoadianID uniqueidentifier
	SET @GSendToMoadianID = NEWID()
	INSERT INTO [dbo].[SendToMoadian]
	(
		[GSendToMoadianID],
		[FactorType],
		[FactorStatus],
		[FactorID],
		[MoadianRefrenceId],
		[MoadianUID],
		[GuCode],
		[SendToMoadianDateTime],
		[SendToMoadian],
		[Status],
		[TaxId],
		[SandBox],
		[SendToMoadianData],
		[XMLFile]
	) VALUES (
		@GSendToMoadianID,
		@FactorType,
		@FactorStatus,
		@FactorID,
		@MoadianRefrenceId,
		@MoadianUID,
		@GuCode,
		@SendToMoadianDateTime,
		@SendToMoadian,
		@Status,
		@TaxId,
		@SandBox,
		@SendToMoadianData,
		@XMLFile
	)
	SELECT @GSendToMoadianID AS GSendToMoadianID
END";
            ExecuteCommand(query);
            // SQL Server expands Stm.* when the view is altered, so this step must come after the
            // column additions above. Columns added to the table later will not show up until the
            // view is refreshed or altered again.
            query = @"ALTER View [dbo].[View_SendToMoadian]
AS
SELECT Stm.*, usr.uName
FROM dbo.SendToMoadian AS Stm INNER JOIN dbo.TUA_User AS usr ON Stm.GuCode = usr.GuCode";
            ExecuteCommand(query);
        }
        /// <summary>
        /// Creates the MoadianPardakht table, keyed by its own GUID and linked to a factor through
        /// GFactorID. Apart from the keys, only PMT is required, and it defaults to 8. PDate is
        /// held as a string of up to 10 characters.
        /// </summary>
        private void MoadianPardakht()
        {
            String query = @"CREATE TABLE [dbo].[MoadianPardakht](
	[GMoadianPardakhtID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GFactorID] [uniqueidentifier] NOT NULL,
	[ACN] [nvarchar](50) NULL,
	[TRMN] [nvarchar](50) NULL,
	[PMT] [int] NOT NULL,
	[TRN] [nvarchar](50) NULL,
	[PCN] [nvarchar](50) NULL,
	[PId] [nvarchar](50) NULL,
	[PDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_MoadianPardakht] PRIMARY KEY CLUSTERED
(
	[GMoadianPardakhtID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(query);
            query = @"ALTER TABLE [dbo].[MoadianPardakht] ADD  CONSTRAINT [DF_MoadianPardakht_GMoadianPardakhtID]  DEFAULT (newid()) FOR [GMoadianPardakhtID]
ALTER TABLE [dbo].[MoadianPardakht] ADD  CONSTRAINT [DF_MoadianPardakht_PMT] DEFAULT ((8)) FOR [PMT]";
            ExecuteCommand(query);
        }

        /// <summary>
        /// Creates a table of competitor details, one row per competitor per GCustomerID.
        /// CompBuyPrice is decimal(18,0), so it keeps no fractional digits.
        /// </summary>
        private void CustomertCompetitor()
        {
            String query = @"CREATE TABLE [dbo].[CustomertCompetitor](
	[GCCID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCustomerID] [uniqueidentifier] NOT NULL,
	[CompanyName] [nvarchar](200) NOT NULL,
	[CompTel] [nvarchar](50) NOT NULL,
	[CompStaf] [nvarchar](100) NOT NULL,
	[CompPartsType] [nvarchar](100) NOT NULL,
	[CompBuyPrice] [decimal](18, 0) NOT NULL,
	[CompDesc] [nvarchar](500) NULL,
 CONSTRAINT [PK_CustomertCompetitor] PRIMARY KEY CLUSTERED
(
	[GCCID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[CustomertCompetitor] ADD CONSTRAINT [DF_CustomertCompetitor_GCCID]  DEFAULT newid() FOR [GCCID]";
            ExecuteCommand(query);

        }

        /// <summary>
        /// Changes the existing TmpReportCustomer table; nothing here creates it.
        /// </summary>
        private void TmpReportCustomer()
        {
            // The new columns are nullable, so they can be added even when the table already holds
            // rows.
            String query = @"ALTER TABLE TmpReportCustomer
        	ADD GCustomerID uniqueidentifier NULL,
        		GSubDetailID uniqueidentifier NULL";
            ExecuteCommand(query);
            // Three statements in one batch that set these columns to the stated types and allow
            // NULL in each of them.
            query = @"ALTER TABLE TmpReportCustomer ALTER COLUMN CustNo nvarchar(100) NULL
ALTER TABLE TmpReportCustomer ALTER COLUMN CustName nvarchar(500) NULL
ALTER TABLE TmpReportCustomer ALTER COLUMN SubDetailID int NULL";
            ExecuteCommand(query);

        }
        private void FactChangeType()
        {
            // A lookup table whose tinyint codes (0 to 255) are set explicitly rather than by
            // identity. SaleFactChanges joins to it on FactChangeTypeCode.
            String query = @"CREATE TABLE [dbo].[FactChangeType](
	[FactChangeTypeCode] [tinyint] NOT NULL,
	[FactChangeTypeName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_FactChangeType] PRIMARY KEY CLUSTERED
(
	[FactChangeTypeCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(query);

            // Seeds six codes, 1, 2, 3, 11, 12 and 21, each with the name shown for it. Running
            // this again fails on the primary key for each code that already exists.
            query = @"INSERT INTO [dbo].[FactChangeType] ([FactChangeTypeCode], [FactChangeTypeName]) VALUES (1, N'ثبت')
INSERT INTO [dbo].[FactChangeType] ([FactChangeTypeCode], [FactChangeTypeName]) VALUES (2, N'ویرایش')
INSERT INTO [dbo].[FactChangeType] ([FactChangeTypeCode], [FactChangeTypeName]) VALUES (3, N'ابطال')
INSERT INTO [dbo].[FactChangeType] ([FactChangeTypeCode], [FactChangeTypeName]) VALUES (11, N'تائید')
INSERT INTO [dbo].[FactChangeType] ([FactChangeTypeCode], [FactChangeTypeName]) VALUES (12, N'برگشت از تائید')
INSERT INTO [dbo].[FactChangeType] ([FactChangeTypeCode], [FactChangeTypeName]) VALUES (21, N'تغییر مشتری')";
            ExecuteCommand(query);
            query = "";
            ExecuteCommand(query);
        }
        private void SaleFactChanges()
        {
            // One row per recorded change to a sale factor. It keeps its own copy of the factor
            // number and customer name, and the bigint identity orders rows by insertion.
            String query = @"CREATE TABLE [dbo].[SaleFactChanges](
	[SaleFactChangesId] [bigint] IDENTITY(1,1) NOT NULL,
	[GSaleFactorMasterId] [uniqueidentifier] NOT NULL,
	[SaleFactorNo] [nvarchar](50) NOT NULL,
	[SaleFactorCustName] [nvarchar](250) NOT NULL,
	[FactChangeTypeCode] [tinyint] NOT NULL,
	[FactChangeDate] [datetime] NOT NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_SaleFactChanges] PRIMARY KEY CLUSTERED
(
	[SaleFactChangesId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(query);

            // SET NOCOUNT ON means the only result is the final SELECT. SCOPE_IDENTITY() returns
            // numeric(38,0), so the caller gets a decimal value rather than a bigint.
            query = @"CREATE PROCEDURE [dbo].[usp_SaleFactChangesInsert]
(
	@GSaleFactorMasterId uniqueidentifier,
	@SaleFactorNo nvarchar(50),
	@SaleFactorCustName nvarchar(250),
	@FactChangeTypeCode tinyint,
	@FactChangeDate datetime,
	@GuCode uniqueidentifier
)
AS
SET NOCOUNT ON
INSERT INTO [SaleFactChanges] (
	[GSaleFactorMasterId],
	[SaleFactorNo],
	[SaleFactorCustName],
	[FactChangeTypeCode],
	[FactChangeDate],
	[GuCode]
) VALUES (
	@GSaleFactorMasterId,
	@SaleFactorNo,
	@SaleFactorCustName,
	@FactChangeTypeCode,
	@FactChangeDate,
	@GuCode
)
SELECT SCOPE_IDENTITY() AS ID";
            ExecuteCommand(query);
            // Both joins are inner joins. A change whose code is missing from FactChangeType, or
            // whose GuCode has no user, returns no row.
            query = @"CREATE PROCEDURE [dbo].[usp_SaleFactChangesSelect]
(
	@SaleFactChangesId bigint
)
AS
SET NOCOUNT ON
SELECT sfc.SaleFactChangesId, sfc.GSaleFactorMasterId, sfc.SaleFactorNo, sfc.SaleFactorCustName, sfc.FactChangeTypeCode,
	sfc.FactChangeDate, sfc.GuCode, fc.FactChangeTypeName, tu.uName
FROM dbo.SaleFactChanges AS sfc INNER JOIN
	dbo.FactChangeType AS fc ON sfc.FactChangeTypeCode = fc.FactChangeTypeCode INNER JOIN
	dbo.TUA_User AS tu ON sfc.GuCode = tu.GuCode
WHERE [SaleFactChangesId] = @SaleFactChangesId";
            ExecuteCommand(query);
            // Returns every change for one factor. There is no ORDER BY, so the row order is not
            // guaranteed.
            query = @"CREATE PROCEDURE [dbo].[usp_SaleFactChangesSelectAll]
(
	@GSaleFactorMasterId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT sfc.SaleFactChangesId, sfc.GSaleFactorMasterId, sfc.SaleFactorNo, sfc.SaleFactorCustName, sfc.FactChangeTypeCode,
	sfc.FactChangeDate, sfc.GuCode, fc.FactChangeTypeName, tu.uName
FROM dbo.SaleFactChanges AS sfc INNER JOIN
	dbo.FactChangeType AS fc ON sfc.FactChangeTypeCode = fc.FactChangeTypeCode INNER JOIN
	dbo.TUA_User AS tu ON sfc.GuCode = tu.GuCode
WHERE [GSaleFactorMasterId] = @GSaleFactorMasterId";
            ExecuteCommand(query);
            // Removes one change by its id. If no row matches, nothing is deleted and no error is
            // raised.
            query = @"CREATE PROCEDURE [dbo].[usp_SaleFactChangesDelete]
(
	@SaleFactChangesId bigint
)
AS
SET NOCOUNT ON
DELETE FROM [SaleFactChanges]
WHERE [SaleFactChangesId] = @SaleFactChangesId";
            ExecuteCommand(query);
        }

        private void BonusCalculate()
        {
            // A minimal procedure is created first because ALTER PROCEDURE needs an existing
            // object. The ALTER that follows gives it its real definition.
            String query = @"CREATE PROCEDURE [dbo].[usp_BonusCalculateSelectCustomer]
AS
BEGIN
	SELECT * FROM dbo.tblCustomer
END";
            ExecuteCommand(query);
            // Step 1 copies into #Cst the customers matched by the @GuCode filter across the
            // joined tables. Step 2 copies into #LK the loyalty rows whose tariff is active and
            // whose FromDate/ToDate range contains @CalcDate. These dates are nvarchar, so BETWEEN
            // compares them as strings, which matches date order only when every date has the same
            // fixed-width layout. Step 3 groups by customer, card, tariff and card type. Example:
            // three #LK rows for one card and tariff give PeriodTerm 3, FirstSaleDate is the
            // smallest FromDate, and FirstPeriodDate is one day after the largest OperDate,
            // converted with dbo.DateSHDTOMD, moved by DATEADD and converted back with
            // dbo.DateMDToSHD2. LastSaleDate, DateDif, DayOf80, KalaCountInPeriod and
            // KalaPriceInPeriod are returned as fixed empty or zero values. The temp tables are
            // dropped at the end.
            query = @"ALTER PROCEDURE [dbo].[usp_BonusCalculateSelectCustomer]
(
	@GuCode uniqueidentifier,
	@CalcDate nvarchar(10)
)
AS
BEGIN
	SELECT GCustomerID, CustNo, CustName, [Address], Phone, Mobile, FaxNo, EshterakNo, CompanyName, EconomNo,
			RegistNo, PostCode, Email, WebSite, ProvinceName, CityNameFarsi, CustDesc, NationalId
	INTO #Cst
	FROM dbo.tblCustomer AS CST LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS Sdtl ON CST.GSubDetailID = Sdtl.GSubDetailID LEFT OUTER JOIN
		dbo.SubDetailUser AS Sdu ON CST.GSubDetailID = Sdu.GSubDetailID LEFT OUTER JOIN
		dbo.Province ON CST.GProvinceID = dbo.Province.GProvinceID LEFT OUTER JOIN
		dbo.Cities ON CST.GCityID = dbo.Cities.GCitiesID
	WHERE GuCode = @GuCode
	SELECT CustomerLoyalCardID, LK.FromDate AS FirstSaleDate, OperDate AS FirstPeriodDate, GOperID,
		 BonusTariffNo AS OperName, BF.GBonusTariffId, LK.GEshterakTypeId, BF.CalcSaleReturn
	INTO #LK
	FROM LoyalKardex AS LK INNER JOIN BonusTariff AS BF ON LK.GOperID = BF.GBonusTariffId
	WHERE IsActive = 1 AND @CalcDate BETWEEN BF.FromDate AND BF.ToDate
	SELECT #Cst.GCustomerID, CalcSaleReturn, MIN(FirstSaleDate) AS FirstSaleDate,
		dbo.DateMDToSHD2(DATEADD(DAY, 1, dbo.DateSHDTOMD(MAX(FirstPeriodDate)))) AS FirstPeriodDate, '' AS LastSaleDate, 0 AS DateDif,
		COUNT(*) AS PeriodTerm, '' AS DayOf80, CustNo, CustName, [Address], Phone, Mobile, FaxNo, EshterakNo, CompanyName, EconomNo, RegistNo, PostCode, Email, WebSite,
		ProvinceName, CityNameFarsi, 0 AS KalaCountInPeriod, 0 AS KalaPriceInPeriod, OperName, GBonusTariffId, LK.CustomerLoyalCardID, LK.GEshterakTypeId
	FROM #LK AS LK INNER JOIN CustomerLoyalCard AS Clc ON LK.CustomerLoyalCardID = Clc.CustomerLoyalCardID INNER JOIN
		#Cst ON Clc.GCustomerID = #Cst.GCustomerID
	GROUP BY #Cst.GCustomerID, CustNo, CustName, [Address], Phone, Mobile, FaxNo, EshterakNo, CompanyName, EconomNo, RegistNo, PostCode,
		Email, WebSite, ProvinceName, CityNameFarsi, OperName, GBonusTariffId, LK.CustomerLoyalCardID, LK.GEshterakTypeId, CalcSaleReturn
	DROP TABLE #Cst
	DROP TABLE #LK
END";
            ExecuteCommand(query);
        }

        private void BonusTariff()
        {
            // The clustered primary key is the GUID GBonusTariffId. BonusTariffId is an identity
            // number that is not the key. All dates are stored as strings of up to 10 characters.
            string query = @"CREATE TABLE [dbo].[BonusTariff](
	[BonusTariffId] [int] IDENTITY(1,1) NOT NULL,
	[GBonusTariffId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[BonusTariffNo] [nvarchar](10) NOT NULL,
	[FromDate] [nvarchar](10) NOT NULL,
	[ToDate] [nvarchar](10) NOT NULL,
	[IsActive] [bit] NOT NULL,
	[TariffKalaTypeCode] [int] NOT NULL,
	[CalcSaleReturn] [bit] NOT NULL,
	[FactDateConditionCode] [int] NOT NULL,
	[FactStartDate] [nvarchar](10) NOT NULL,
	[FactEndDate] [nvarchar](10) NOT NULL,
	[EachMonth] [int] NOT NULL,
	[ExpireDateUntil] [int] NOT NULL,
	[CreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [nvarchar](10) NOT NULL,
	[LastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_BonusTariff] PRIMARY KEY CLUSTERED
(
	[GBonusTariffId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(query);
            // This default only applies when an insert omits the column. usp_BonusTariffInsert
            // generates its own value.
            query = "ALTER TABLE [dbo].[BonusTariff] ADD  CONSTRAINT [DF_BonusTariff_GBonusTariffId]  DEFAULT (newid()) FOR [GBonusTariffId]";
            ExecuteCommand(query);

            // BonusTariffId comes from the identity. The GUID is generated first so it can be
            // returned as the single result column GBonusTariffId.
            query = @"CREATE PROCEDURE [dbo].[usp_BonusTariffInsert]
(
	@BonusTariffNo nvarchar(10),
	@FromDate nvarchar(10),
	@ToDate nvarchar(10),
	@IsActive bit,
	@TariffKalaTypeCode int,
	@CalcSaleReturn bit,
	@FactDateConditionCode int,
	@FactStartDate nvarchar(10),
	@FactEndDate nvarchar(10),
	@EachMonth int,
	@ExpireDateUntil int,
	@CreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@LastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10)
)
AS
SET NOCOUNT ON
DECLARE @GBonusTariffId uniqueidentifier
SET @GBonusTariffId = NEWID()
INSERT INTO [BonusTariff] (
	[GBonusTariffId],
	[BonusTariffNo],
	[FromDate],
	[ToDate],
	[IsActive],
	[TariffKalaTypeCode],
	[CalcSaleReturn],
	[FactDateConditionCode],
	[FactStartDate],
	[FactEndDate],
	[EachMonth],
	[ExpireDateUntil],
	[CreatedBy],
	[CreatedDate],
	[LastUpdatedBy],
	[LastUpdatedDate]
) VALUES (
	@GBonusTariffId,
	@BonusTariffNo,
	@FromDate,
	@ToDate,
	@IsActive,
	@TariffKalaTypeCode,
	@CalcSaleReturn,
	@FactDateConditionCode,
	@FactStartDate,
	@FactEndDate,
	@EachMonth,
	@ExpireDateUntil,
	@CreatedBy,
	@CreatedDate,
	@LastUpdatedBy,
	@LastUpdatedDate
)
SELECT @GBonusTariffId AS GBonusTariffId";
            ExecuteCommand(query);
            // Inner joins require matching TariffKalaType, TariffFactDateCondition and creator
            // rows, or the tariff is not returned. The last-updater join is an outer join, so a
            // tariff with a NULL LastUpdatedBy still appears, with a NULL LastUpdatedByName.
            query = @"CREATE PROCEDURE [dbo].[usp_BonusTariffSelect]
(
	@GBonusTariffId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT BT.BonusTariffId, BT.GBonusTariffId, BT.BonusTariffNo, BT.FromDate, BT.ToDate, BT.IsActive, BT.TariffKalaTypeCode, BT.CalcSaleReturn, BT.FactDateConditionCode, BT.FactStartDate, BT.FactEndDate, BT.EachMonth,
	BT.ExpireDateUntil, BT.CreatedBy, BT.CreatedDate, BT.LastUpdatedBy, BT.LastUpdatedDate, TK.TariffKalaTypeName, TDC.FactDateConditionName, Cr.uName AS CreatedByName, Lu.uName AS LastUpdatedByName
FROM   dbo.BonusTariff AS BT INNER JOIN
    dbo.TariffKalaType AS TK ON BT.TariffKalaTypeCode = TK.TariffKalaTypeCode INNER JOIN
    dbo.TariffFactDateCondition AS TDC ON BT.FactDateConditionCode = TDC.FactDateConditionCode INNER JOIN
    dbo.TUA_User AS Cr ON BT.CreatedBy = Cr.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Lu ON BT.LastUpdatedBy = Lu.GuCode
WHERE [GBonusTariffId] = @GBonusTariffId";
            ExecuteCommand(query);
            // Same columns and joins as usp_BonusTariffSelect, with no filter and no ORDER BY.
            query = @"CREATE PROCEDURE [dbo].[usp_BonusTariffSelectAll]
AS
SET NOCOUNT ON
SELECT BT.BonusTariffId, BT.GBonusTariffId, BT.BonusTariffNo, BT.FromDate, BT.ToDate, BT.IsActive, BT.TariffKalaTypeCode, BT.CalcSaleReturn, BT.FactDateConditionCode, BT.FactStartDate, BT.FactEndDate, BT.EachMonth,
	BT.ExpireDateUntil, BT.CreatedBy, BT.CreatedDate, BT.LastUpdatedBy, BT.LastUpdatedDate, TK.TariffKalaTypeName, TDC.FactDateConditionName, Cr.uName AS CreatedByName, Lu.uName AS LastUpdatedByName
FROM   dbo.BonusTariff AS BT INNER JOIN
    dbo.TariffKalaType AS TK ON BT.TariffKalaTypeCode = TK.TariffKalaTypeCode INNER JOIN
    dbo.TariffFactDateCondition AS TDC ON BT.FactDateConditionCode = TDC.FactDateConditionCode INNER JOIN
    dbo.TUA_User AS Cr ON BT.CreatedBy = Cr.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Lu ON BT.LastUpdatedBy = Lu.GuCode";
            ExecuteCommand(query);
            // Finds the row by GBonusTariffId and overwrites every column, including CreatedBy and
            // CreatedDate. To keep the original creator values, the caller must pass them back
            // unchanged.
            query = @"CREATE PROCEDURE [dbo].[usp_BonusTariffUpdate]
(
	@BonusTariffId int,
	@GBonusTariffId uniqueidentifier,
	@BonusTariffNo nvarchar(10),
	@FromDate nvarchar(10),
	@ToDate nvarchar(10),
	@IsActive bit,
	@TariffKalaTypeCode int,
	@CalcSaleReturn bit,
	@FactDateConditionCode int,
	@FactStartDate nvarchar(10),
	@FactEndDate nvarchar(10),
	@EachMonth int,
	@ExpireDateUntil int,
	@CreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@LastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10)
)
AS
SET NOCOUNT ON
UPDATE
	[BonusTariff]
SET
	[BonusTariffNo] = @BonusTariffNo,
	[FromDate] = @FromDate,
	[ToDate] = @ToDate,
	[IsActive] = @IsActive,
	[TariffKalaTypeCode] = @TariffKalaTypeCode,
	[CalcSaleReturn] = @CalcSaleReturn,
	[FactDateConditionCode] = @FactDateConditionCode,
	[FactStartDate] = @FactStartDate,
	[FactEndDate] = @FactEndDate,
	[EachMonth] = @EachMonth,
	[ExpireDateUntil] = @ExpireDateUntil,
	[CreatedBy] = @CreatedBy,
	[CreatedDate] = @CreatedDate,
	[LastUpdatedBy] = @LastUpdatedBy,
	[LastUpdatedDate] = @LastUpdatedDate
WHERE
	[GBonusTariffId] = @GBonusTariffId";
            ExecuteCommand(query);
            // Deletes by GUID only. LoyalKardex rows whose GOperID points at this tariff are not
            // touched, so those rows no longer join in the bonus calculation.
            query = @"CREATE PROCEDURE [dbo].[usp_BonusTariffDelete]
(
	@GBonusTariffId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM [BonusTariff]
WHERE [GBonusTariffId] = @GBonusTariffId";
            ExecuteCommand(query);
        }

    }
}
