/*
 * Applies schema upgrade steps to a SQL Server accounting database: each private step builds SQL
 * text and sends it through ExecuteCommand, one batch at a time. Most calls ignore the boolean
 * that ExecuteCommand returns. Where a column-adding ALTER is followed by a backfill UPDATE, the
 * UPDATE runs only when that ALTER reports true. Several objects are created with CREATE and then
 * redefined with ALTER, so the ALTER batch holds the definition meant to stand. The steps share
 * only m_GCompanyID, which the holiday backfill writes into existing rows.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
#if false // built from FixTables.cs
        /// <summary>
        /// Company key that the Holidays backfill in HoliDay writes into every existing row; no
        /// other step in these methods reads it.
        /// </summary>
        private System.Guid m_GCompanyID;
#endif

        #region کارت های هزینه تنخواه
        /// <summary>
        /// بروزرسانی فیلد های جزئیات کارت های هزینه تنخواه - ذخیره مشخصات جزئیات به صورت مجزا
        /// </summary>
        private void TankhahCostDetail()
        {
            // Both columns are nullable, so the ALTER works on a table that already has rows.
            string query = @"ALTER TABLE dbo.TankhahCostDetail ADD
        	TankhahCostTypeCode tinyint NULL,
        	GReceiptStockID uniqueidentifier NULL";
            // The backfill depends on the result of the column-adding ALTER, so existing rows are
            // stamped with type code 1 only in the run where ExecuteCommand reports the columns as
            // added.
            if (ExecuteCommand(query))
            {
                // There is no WHERE clause: every detail row present at that moment gets code 1.
                query = @"UPDATE TankhahCostDetail SET TankhahCostTypeCode = 1";
                ExecuteCommand(query);
            }

            // These single-column ALTERs each run on their own and their results are ignored, so
            // one column that already exists does not stop the next ALTER from running.
            query = @"ALTER TABLE dbo.TankhahCostDetail ADD [VatKind] int";
            ExecuteCommand(query);

            query = @"ALTER TABLE dbo.TankhahCostDetail ADD [MashmolKind] int";
            ExecuteCommand(query);
            
            query = @"ALTER TABLE dbo.TankhahCostDetail ADD [GSubDetailIDVAT] uniqueidentifier";
            ExecuteCommand(query);

            query = @"ALTER TABLE dbo.TankhahCostDetail ADD GCustomerId uniqueidentifier NULL";
            ExecuteCommand(query);

            query = @"ALTER TABLE dbo.TankhahCostDetail ADD GCustAccId uniqueidentifier NULL";
            ExecuteCommand(query);

            query = @"ALTER TABLE dbo.TankhahCostDetail ADD GCustSubDetailId4 uniqueidentifier NULL";
            ExecuteCommand(query);

            query = @"ALTER TABLE dbo.TankhahCostDetail ADD GCustSubDetailId5 uniqueidentifier NULL";
            ExecuteCommand(query);

            query = @"ALTER TABLE dbo.TankhahCostDetail ADD GCustSubDetailId6 uniqueidentifier NULL";
            ExecuteCommand(query);

            // Audit columns start as NULL; the next UPDATE copies their values from the parent
            // cost header.
            query = @"ALTER TABLE dbo.TankhahCostDetail ADD CreatedBy uniqueidentifier NULL, CreatedDate datetime NULL";
            ExecuteCommand(query);

            // Only rows whose CreatedBy is still NULL are touched, so a rerun leaves rows that
            // were already filled alone. A parent CreatedDate of exactly 10 characters is
            // converted by dbo.DateSHDTOMD. Any other length falls to GETDATE(). A NULL date also
            // falls to GETDATE(), because LEN(NULL) is NULL and matches no WHEN. Detail rows with
            // no matching TankhahCost row are skipped by the inner join.
            query = @"UPDATE dbo.TankhahCostDetail SET
	CreatedBy = dbo.TankhahCost.CreatedBy,
	CreatedDate = CASE LEN(dbo.TankhahCost.CreatedDate) WHEN 10 THEN dbo.DateSHDTOMD(dbo.TankhahCost.CreatedDate) ELSE GETDATE() END
FROM  dbo.TankhahCostDetail INNER JOIN dbo.TankhahCost ON dbo.TankhahCostDetail.GTankhahCostID = TankhahCost.GTankhahCostID
WHERE dbo.TankhahCostDetail.CreatedBy IS NULL";
            ExecuteCommand(query);

            // ModirOk is NOT NULL with a named default, so SQL Server fills the existing rows with
            // 0 when it adds the column. The other four columns stay NULL on old rows.
            query = @"ALTER TABLE dbo.TankhahCostDetail ADD
	OperDate nvarchar(10) NULL,
	TarafHesabName nvarchar(250) NULL,
	ManbaKharj nvarchar(500) NULL,
	ModirOk bit NOT NULL CONSTRAINT DF_TankhahCostDetail_ModirOk DEFAULT 0,
	ModirDesc nvarchar(500) NULL";
            ExecuteCommand(query);

            // The insert procedure generates the row key with NEWID, inserts it, and returns it as
            // a one-row result named GTankhahCostDetailID, so a caller reads the new key from the
            // result set. Every parameter added after @tankhahCostTypeCode has a default, so
            // callers that pass only the first fourteen still work. Omitted audit values become
            // NULL, or the fixed GUID literal shown.
            query = @"ALTER PROCEDURE [dbo].[usp_TankhahCostDetailInsert]
(
    @GTankhahCostID uniqueidentifier,
    @GAccID uniqueidentifier,
    @Description nvarchar(100),
    @GSubDetailID uniqueidentifier,
    @GSubDetailID5 uniqueidentifier,
    @GSubDetailID6 uniqueidentifier,
    @GCurrencyTypeID uniqueidentifier,
    @CurrencyPrice money,
    @CurrencyRate money,
    @FactorNo nvarchar(50),
    @Price decimal(18, 0),
    @GCompanyID uniqueidentifier,
    @GReceiptStockID uniqueidentifier,
    @tankhahCostTypeCode tinyint,
    @VatKind int = 0,
    @MashmolKind int = 0,
    @GSubDetailIDVAT uniqueidentifier = '00000000-0000-0000-0000-000000000000',
    @GCustomerId uniqueidentifier = '00000000-0000-0000-0000-000000000000',
    @GCustAccId uniqueidentifier = '00000000-0000-0000-0000-000000000000',
    @GCustSubDetailId4 uniqueidentifier = '00000000-0000-0000-0000-000000000000',
    @GCustSubDetailId5 uniqueidentifier = '00000000-0000-0000-0000-000000000000',
    @GCustSubDetailId6 uniqueidentifier = '00000000-0000-0000-0000-000000000000',
    @CreatedBy uniqueidentifier = '00000000-0000-0000-0000-000000000000',
    @CreatedDate datetime = NULL,
    @OperDate nvarchar(10) = NULL,
	@TarafHesabName nvarchar(250) = NULL,
	@ManbaKharj nvarchar(500) = NULL,
	@ModirOk bit = 0,
	@ModirDesc nvarchar(500) = NULL
)
AS
SET NOCOUNT ON
Declare @Gid uniqueidentifier
Set @Gid = NEWID()
INSERT INTO [TankhahCostDetail] (
    [GTankhahCostDetailID],
    [GTankhahCostID],
    [GAccID],
    [Description],
    [GSubDetailID],
    [GSubDetailID5],
    [GSubDetailID6],
    [GCurrencyTypeID],
    [CurrencyPrice],
    [CurrencyRate],
    [FactorNo],
    [Price],
    [GCompanyID],
    [GReceiptStockID],
    [tankhahCostTypeCode],
    [VATKind],
    [MashmolKind],
    [GSubDetailIDVAT],
    [GCustomerId],
    [GCustAccId],
    [GCustSubDetailId4],
    [GCustSubDetailId5],
    [GCustSubDetailId6],
    [CreatedBy],
    [CreatedDate],
    [OperDate],
	[TarafHesabName],
	[ManbaKharj],
	[ModirOk],
	[ModirDesc]
) VALUES (
    @Gid,
    @GTankhahCostID,
    @GAccID,
    @Description,
    @GSubDetailID,
    @GSubDetailID5,
    @GSubDetailID6,
    @GCurrencyTypeID,
    @CurrencyPrice,
    @CurrencyRate,
    @FactorNo,
    @Price,
    @GCompanyID,
    @GReceiptStockID,
    @tankhahCostTypeCode,
    @VATKind,
    @MashmolKind,
    @GSubDetailIDVAT,
    @GCustomerId,
    @GCustAccId,
    @GCustSubDetailId4,
    @GCustSubDetailId5,
    @GCustSubDetailId6,
    @CreatedBy,
    @CreatedDate,
    @OperDate,
	@TarafHesabName,
	@ManbaKharj,
	@ModirOk,
	@ModirDesc
)
SELECT @Gid AS GTankhahCostDetailID";
            ExecuteCommand(query);

            // Every lookup is a LEFT OUTER JOIN, so a detail row stays in the view even when its
            // account, currency, receipt, customer or sub-detail reference is missing or NULL; the
            // looked-up names then come back NULL. tblCoding and tblSubDetailGroup are each joined
            // several times under separate aliases: once for the cost side and once for the
            // customer side.
            query = @"ALTER VIEW [dbo].[View_TankhahCostDetail]
AS
SELECT TKD.GTankhahCostDetailID, TKD.GTankhahCostID, TKD.GAccID, TKD.[Description], TKD.GSubDetailID, TKD.GSubDetailID5, TKD.GSubDetailID6,
    TKD.GCurrencyTypeID, TKD.CurrencyPrice, TKD.CurrencyRate, TKD.FactorNo, TKD.Price, CT.CurrencyTypeName, Cdi.AccCode, Cdi.AccName,
    SDtl4.SubDetailName, SDtl4.SubDetailCode, SDtl5.SubDetailName AS SubDetailName5, SDtl5.SubDetailCode AS SubDetailCode5,
    SDtl6.SubDetailName AS SubDetailName6, SDtl6.SubDetailCode AS SubDetailCode6, TKD.TankhahCostDetailID, TKD.GCompanyID,
    TKD.TankhahCostTypeCode, TKD.GReceiptStockID, TS.ReceiptStockNo, TKD.VATKind, TKD.MashmolKind, TKD.GSubDetailIDVAT, TKD.GCustomerId,
    Cst.CustNo, cst.CustName, GCustAccId, GCustSubDetailId4, GCustSubDetailId5, GCustSubDetailId6, Ccod.AccCode AS CustAccCode,
	Ccod.AccName AS CustAccName, CSDtl4.SubDetailName AS CustSubDetailName4, CSDtl4.SubDetailCode AS CustSubDetailCode4,
	CSDtl5.SubDetailName AS CustSubDetailName5, CSDtl5.SubDetailCode AS CustSubDetailCode5, CSDtl6.SubDetailName AS CustSubDetailName6,
	CSDtl6.SubDetailCode AS CustSubDetailCode6, TKD.CreatedBy, TKD.CreatedDate, TKD.OperDate, TKD.TarafHesabName, TKD.ManbaKharj, TKD.ModirOk, TKD.ModirDesc
FROM  dbo.TankhahCostDetail AS TKD LEFT OUTER JOIN
    dbo.tblReceiptStock AS TS ON TKD.GReceiptStockID = TS.GReceiptStockID LEFT OUTER JOIN
    dbo.CurrencyType AS CT ON TKD.GCurrencyTypeID = CT.GCurrencyTypeID LEFT OUTER JOIN
    dbo.tblCoding AS Cdi ON TKD.GAccID = Cdi.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl4 ON TKD.GSubDetailID = SDtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl5 ON TKD.GSubDetailID5 = SDtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl6 ON TKD.GSubDetailID6 = SDtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblCustomer AS Cst ON Cst.GCustomerID = TKD.GCustomerId LEFT OUTER JOIN
    dbo.tblCoding AS Ccod ON TKD.GCustAccId = Ccod.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS CSdtl4 ON TKD.GCustSubDetailId4 = CSdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS CSdtl5 ON TKD.GCustSubDetailId5 = CSdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS CSdtl6 ON TKD.GCustSubDetailId6 = CSdtl6.GSubDetailID";
            ExecuteCommand(query);
        }

        #endregion
        //هماهنگ سازی مغایرت بانکی

        #region هماهنگ سازی مغایرت های بانکی

        /// <summary>
        /// هماهنگ سازی مغایرت های بانکی
        /// </summary>
        private void MoghayeratBanki()
        {

            // Status and all dates here are fixed-length char(10) or char(1) text, not date types.
            // GAccountID is required and is what the view below joins to tblAccountNo.
            string query = @"CREATE TABLE [dbo].[MoghayeratBankiMaster](
                            	[MoghayeratDate] [char](10) NOT NULL,
                            	[MoghayeratDesc] [nvarchar](150) NULL,
                            	[Status] [char](1) NULL,
                            	[CreatedDate] [char](10) NULL,
                            	[LastUpdatedDate] [char](10) NULL,
                            	[OkDate] [char](10) NULL,
                            	[FinancialYear] [int] NULL,
                            	[FinancialMonth] [int] NULL,
                            	[GMoghayeratID] [uniqueidentifier] PRIMARY KEY ROWGUIDCOL DEFAULT (newid()) NOT NULL,
                            	[CreatedBy] [uniqueidentifier] NULL,
                            	[LastUpdatedBy] [uniqueidentifier] NULL,
                            	[OkBy] [uniqueidentifier] NULL,
                            	[MoghayeratMosalsal] [int] NOT NULL DEFAULT ((0)),
                            	[DeletedBy] [uniqueidentifier] NULL,
                            	[DeletedDate] [nvarchar](10) NULL,
                            	[MoghayeratNote1] [nvarchar](500) NULL,
                            	[MoghayeratNote2] [nvarchar](500) NULL,
                            	[MoghayeratNote3] [nvarchar](500) NULL,
                            	[MoghayeratTime] [nvarchar](5) NOT NULL DEFAULT (N'00:00'),
                            	[GAccountID] [uniqueidentifier] NOT NULL)";

            ExecuteCommand(query);

            // CreatedBy and the account are inner joins, so a master row with no matching account
            // or creator is left out of the view. LastUpdatedBy and OkBy are outer joins, so their
            // names are NULL until those columns are set.
            query = @"CREATE VIEW [dbo].[View_MoghayeratMaster]
                        AS
                        SELECT        dbo.MoghayeratBankiMaster.* ,dbo.tblAccountNo.AccountName, dbo.tblAccountNo.AccountNo, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, TUA_User_2.uName AS OkName
                        FROM            dbo.MoghayeratBankiMaster INNER JOIN
                         dbo.tblAccountNo ON dbo.MoghayeratBankiMaster.GAccountID = dbo.tblAccountNo.GAccountId INNER JOIN
                         dbo.TUA_User ON dbo.MoghayeratBankiMaster.CreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
                         dbo.TUA_User AS TUA_User_1 ON dbo.MoghayeratBankiMaster.LastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN
                         dbo.TUA_User AS TUA_User_2 ON dbo.MoghayeratBankiMaster.OkBy = TUA_User_2.GuCode";

            ExecuteCommand(query);

            // Same body as the CREATE. Running it sets the view to this definition when it already
            // exists. It also rebinds the column list taken from MoghayeratBankiMaster.*, which a
            // view fixes when it is defined.
            query = @"ALTER VIEW [dbo].[View_MoghayeratMaster]
                        AS
                        SELECT        dbo.MoghayeratBankiMaster.* ,dbo.tblAccountNo.AccountName, dbo.tblAccountNo.AccountNo, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, TUA_User_2.uName AS OkName
                        FROM            dbo.MoghayeratBankiMaster INNER JOIN
                         dbo.tblAccountNo ON dbo.MoghayeratBankiMaster.GAccountID = dbo.tblAccountNo.GAccountId INNER JOIN
                         dbo.TUA_User ON dbo.MoghayeratBankiMaster.CreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
                         dbo.TUA_User AS TUA_User_1 ON dbo.MoghayeratBankiMaster.LastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN
                         dbo.TUA_User AS TUA_User_2 ON dbo.MoghayeratBankiMaster.OkBy = TUA_User_2.GuCode";

            ExecuteCommand(query);

            // Each detail line carries a debit or a credit as whole numbers, numeric(18,0).
            // GMoghayeratID points at its master row, but no foreign key is declared. IsMogheyarat
            // starts at 0 for every new line.
            query = @"CREATE TABLE [dbo].[MoghayeratBankiDetail](
                        	[RegDate] nchar(10) NOT NULL,
                        	[Debit] [numeric](18, 0) NOT NULL,
                        	[Credit] [numeric](18, 0) NOT NULL,
                        	[PegiryNo] nvarchar(50) NULL,
                        	[Description] [nvarchar](500) NULL,
                        	[CurrencyPrice] [money] DEFAULT ((0)) NOT NULL,
                        	[CurrencyRate] [money] DEFAULT ((0)) NOT NULL,
                        	[GMoghayeratDetailID] [uniqueidentifier] ROWGUIDCOL  PRIMARY KEY DEFAULT (newid()) NOT NULL,
                        	[GMoghayeratID] [uniqueidentifier] NULL,
                        	[GCurrencyTypeID] [uniqueidentifier] NULL,
                        	[IsMogheyarat] [bit] not null default(0)
                        	) ";

            ExecuteCommand(query);
                        
            // GResolveID is NOT NULL with no default, so every insert must supply it. The other
            // keys and flags default as declared: a new GID, isSystem 1 and RegDate set to the
            // current time.
            query = @"CREATE TABLE [dbo].[MoghayeratResolve](
                    	[GID] [uniqueidentifier] PRIMARY KEY DEFAULT (newid()) NOT NULL,
                    	[GMoghayeratDetailID] [uniqueidentifier] NULL,
                    	[GSanadRadID] [uniqueidentifier] NULL,
                    	[Description] [nvarchar](500) NULL,
                    	[isSystem] [bit] NOT NULL DEFAULT ((1)),
                    	[GuCode] [uniqueidentifier] NULL,
                    	[RegDate] [datetime] NOT NULL DEFAULT (getdate()),
                    	[GResolveID] [uniqueidentifier] NOT NULL)
                      ";

            ExecuteCommand(query);
        }
        #endregion
        //تعطیلی
        #region تعطیلات رسمی

        /// <summary>
        /// تعطیلی
        /// </summary>
        private void HoliDay()
        {
            #region تعطیلات رسمی

            // The key and IsHoliday get their defaults from the separate named constraints in the
            // next batch, not inline.
            string query = @"CREATE TABLE [dbo].[Holidays](
	[HolidaysID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[FinancialYear] [int] NOT NULL,
	[HoliDate] [nvarchar](10) NOT NULL,
	[IsHoliday] [bit] NOT NULL,
	[HoliDesc] [nvarchar](500) NOT NULL,
 CONSTRAINT [PK_Holidays_HolidaysID] PRIMARY KEY CLUSTERED
(
	[HolidaysID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(query);

            // Two ALTER statements in one batch: a new GUID for HolidaysID and 0 for IsHoliday
            // when an insert omits them.
            query = @"ALTER TABLE [dbo].[Holidays] ADD  CONSTRAINT [DF_Holidays_HolidaysID]  DEFAULT (newid()) FOR [HolidaysID]
ALTER TABLE [dbo].[Holidays] ADD  CONSTRAINT [DF_Holidays_IsHoliday]  DEFAULT (CONVERT([bit],(0),0)) FOR [IsHoliday]";
            ExecuteCommand(query);

            query = @"ALTER TABLE dbo.Holidays ADD
	GCreatedBy uniqueidentifier NULL,
	CreatedDate nvarchar(10) NULL,
	GCompanyID uniqueidentifier NULL";
            // The backfill runs only when the column-adding ALTER reports success, so existing
            // holidays are stamped once. CreatedDate is copied from HoliDate. The creator comes
            // from the single user whose uID is 'admin'. If no such user exists, it is NULL. If
            // several exist, the subquery raises an error.
            if (ExecuteCommand(query))
            {
                // m_GCompanyID is concatenated into the SQL as its GUID text inside quotes, so
                // every existing row is given this one company.
                query = @"UPDATE dbo.Holidays SET
	GCreatedBy = (SELECT GuCode FROM TUA_User WHERE [uID] = 'admin'),
	CreatedDate = [HoliDate],
	GCompanyID = '" + m_GCompanyID + "'";
                ExecuteCommand(query);
            }

            query = @"ALTER TABLE dbo.Holidays ADD HoliCode nvarchar(10)";
            ExecuteCommand(query);

            // HoliStatusCode is NOT NULL with a default of 1, so existing rows get 1, the first
            // code seeded into HoliStatus below.
            query = @"ALTER TABLE dbo.Holidays ADD
	FromTime nvarchar(5) NULL,
	ToTime nvarchar(5) NULL,
	GuCode uniqueidentifier NULL,
	HoliStatusCode int NOT NULL CONSTRAINT DF_Holidays_HoliStatusCode DEFAULT 1,
	HoliRespond nvarchar(500) NULL";
            ExecuteCommand(query);

            query = @"CREATE PROCEDURE [dbo].[usp_HolidaysDelete] (
	@HolidaysID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[Holidays]
WHERE
	[HolidaysID] = @HolidaysID";
            ExecuteCommand(query);

            // A placeholder body. The ALTER further down gives this procedure its real parameters
            // and insert.
            query = @"CREATE PROCEDURE [dbo].[usp_HolidaysInsert]
AS
SELECT * FROM [Holidays]";
            ExecuteCommand(query);

            query = @"CREATE PROCEDURE [dbo].[usp_HolidaysSelect] (
	@HolidaysID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT
	*
FROM
	[Holidays]
WHERE
	[HolidaysID] = @HolidaysID";
            ExecuteCommand(query);

            // HoliDate is nvarchar, so ORDER BY compares text. This follows date order only when
            // every date is stored in the same fixed-width form.
            query = @"CREATE PROCEDURE [dbo].[usp_HolidaysSelectAll]
(
	@FinancialYear int
)
AS
SET NOCOUNT ON
SELECT *
FROM [Holidays]
WHERE FinancialYear = @FinancialYear
ORDER BY [HoliDate]";
            ExecuteCommand(query);

            // Also a placeholder, replaced by the ALTER of usp_HolidaysUpdate below.
            query = @"CREATE PROCEDURE [dbo].[usp_HolidaysUpdate]
AS
SET NOCOUNT ON
SELECT * FROM [Holidays]";
            ExecuteCommand(query);

            // A new holiday always starts with HoliStatusCode 1 whatever the caller wants. The
            // generated HolidaysID is returned as a one-row result.
            query = @"ALTER PROCEDURE [dbo].[usp_HolidaysInsert] (
	@FinancialYear int,
	@HoliDate nvarchar(10),
	@HoliCode nvarchar(10),
	@HoliDesc nvarchar(500),
	@IsHoliday bit,
    @GCreatedBy uniqueidentifier,
    @CreatedDate nvarchar(10),
    @GCompanyID uniqueidentifier,
	@FromTime nvarchar(5),
	@ToTime nvarchar(5),
	@GuCode uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @HolidaysID uniqueidentifier
SET @HolidaysID = NEWID()
INSERT INTO [Holidays] (
	[HolidaysID],
	[FinancialYear],
	[HoliDate],
    [HoliCode],
	[HoliDesc],
	[IsHoliday],
    [GCreatedBy],
    [CreatedDate],
    [GCompanyID],
	[FromTime],
	[ToTime],
	[GuCode],
	[HoliStatusCode]
) VALUES (
	@HolidaysID,
	@FinancialYear,
	@HoliDate,
    @HoliCode,
	@HoliDesc,
	@IsHoliday,
    @GCreatedBy,
    @CreatedDate,
    @GCompanyID,
	@FromTime,
	@ToTime,
	@GuCode,
	1
)
SELECT @HolidaysID AS HolidaysID";
            ExecuteCommand(query);

            // FinancialYear, the creator, CreatedDate, GCompanyID and HoliStatusCode are not in
            // the SET list, so an update keeps the values written at insert.
            query = @"ALTER PROCEDURE [dbo].[usp_HolidaysUpdate]
(
	@HolidaysID uniqueidentifier,
	@HoliDate nvarchar(10),
	@HoliCode nvarchar(10),
	@HoliDesc nvarchar(500),
	@IsHoliday bit,
	@FromTime nvarchar(5),
	@ToTime nvarchar(5),
	@GuCode uniqueidentifier
)
AS
SET NOCOUNT ON
UPDATE
	[Holidays]
SET
	[HoliDate] = @HoliDate,
	[HoliCode] = @HoliCode,
	[HoliDesc] = @HoliDesc,
	[IsHoliday] = @IsHoliday,
	[FromTime] = @FromTime,
	[ToTime] = @ToTime,
	[GuCode] = @GuCode
WHERE
	[HolidaysID] = @HolidaysID";
            ExecuteCommand(query);
            #endregion

            #region وضعیت تعطیلات
            // Lookup for Holidays.HoliStatusCode. No foreign key is declared, so the link holds
            // only by the codes matching.
            query = @"CREATE TABLE [dbo].[HoliStatus](
	[HoliStatusCode] [int] NOT NULL,
	[HoliStatusTitle] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_HoliStatus] PRIMARY KEY CLUSTERED
(
	[HoliStatusCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(query);

            // Seeds codes 1, 2 and 3 in one batch. Because HoliStatusCode is the primary key,
            // running this batch again violates the key.
            query = @"INSERT INTO HoliStatus (HoliStatusCode, HoliStatusTitle) VALUES (1, N'ثبت')
INSERT INTO HoliStatus (HoliStatusCode, HoliStatusTitle) VALUES (2, N'اطلاع')
INSERT INTO HoliStatus (HoliStatusCode, HoliStatusTitle) VALUES (3, N'مشاهده')";
            ExecuteCommand(query);

            #endregion

            #region یادداشت تقویم

            // NoteId is an IDENTITY column, so inserts must not supply it. NoteDate is
            // nvarchar(50), wider than the ten-character date columns used elsewhere.
            query = @"CREATE TABLE [dbo].[Notes](
	[NoteId] [int] IDENTITY(1,1) NOT NULL,
	[NoteDate] [nvarchar](50) NOT NULL,
	[NoteTitle] [nvarchar](50) NOT NULL,
	[NoteDesc] [nvarchar](500) NOT NULL,
	[CreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [nvarchar](10) NOT NULL,
	[LastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_Notes] PRIMARY KEY CLUSTERED
(
	[NoteId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(query);

            // The approval columns are nullable, so existing notes keep NULL until they are
            // approved.
            query = @"ALTER TABLE dbo.Notes ADD
	OKBy uniqueidentifier NULL,
	OKDate nvarchar(10) NULL";
            ExecuteCommand(query);
            #endregion
        }

        #endregion
        #region تجمیع اسناد

        private void usp_ConvertTajmieSanadByGuid()
        {
            // Merges the lines of one voucher while keeping the debit and credit sides apart. Zero
            // lines are dropped first. Kind is 1 for any line with a nonzero Debit and 2
            // otherwise, and Kind is part of the GROUP BY. Example: lines for the same account and
            // description of debit 100, debit 50 and credit 30 become two rows, debit 150 and
            // credit 30. NULL currency type, price and rate are replaced before grouping, so the
            // rewritten lines store those constants instead of NULL.
            string query = @"ALTER PROCEDURE [dbo].[usp_ConvertTajmieSanadByGuid]
(
	@GSanadID uniqueidentifier
)
AS
BEGIN TRANSACTION
	SELECT GSanadID, GAccID, SUM(Debit) AS Debit, SUM(Credit) AS Credit, AccKind, [Description], GSubDetailID, GSubDetailID5, GSubDetailID6, GCurrencyTypeID, SUM(CurrencyPrice) AS CurrencyPrice, CurrencyRate
	INTO #Temp
	FROM
	(
		SELECT GSanadID, GAccID, Debit, Credit, AccKind, [Description], GSubDetailID, GSubDetailID5, GSubDetailID6, CASE Debit WHEN 0 THEN 2 ELSE 1 END AS Kind,
				ISNULL(GCurrencyTypeID, '00000000-0000-0000-0000-000000000000') AS GCurrencyTypeID, ISNULL(CurrencyPrice, 0) AS CurrencyPrice, ISNULL(CurrencyRate, 0) AS CurrencyRate
		FROM   dbo.tblSanadrad
		WHERE GSanadID = @GSanadID
			AND Debit + Credit > 0
	) AS SanadRad
	GROUP BY GSanadID, GAccID, AccKind, [Description], GSubDetailID, GSubDetailID5, GSubDetailID6, Kind, GCurrencyTypeID, CurrencyRate
	DELETE FROM dbo.tblSanadrad WHERE GSanadID = @GSanadID
	IF EXISTS (SELECT TOP 1 1 FROM #Temp)
	BEGIN
		INSERT INTO dbo.tblSanadrad
		  (GSanadID, GAccID, Debit, Credit, AccKind, [Description], GSubDetailID, GSubDetailID5, GSubDetailID6, GCurrencyTypeID, CurrencyPrice, CurrencyRate)
		SELECT GSanadID, GAccID, Debit, Credit, AccKind, [Description], GSubDetailID, GSubDetailID5, GSubDetailID6, GCurrencyTypeID, CurrencyPrice, CurrencyRate
		FROM #Temp
	END
	ELSE
	BEGIN
		DELETE FROM tblSanad WHERE GSanadID = @GSanadID
	END
	DROP TABLE #Temp
COMMIT";
            // The old lines are deleted and only the listed columns are inserted again, so any
            // other tblSanadrad column values on the original lines are not carried over. When
            // every line was zero, #Temp is empty and the tblSanad header is deleted as well. The
            // delete and insert run inside one transaction.
            ExecuteCommand(query);

            // Nets each group instead of keeping the sides apart. SUM(Debit - Credit) becomes a
            // Debit when it is positive and a Credit, as an absolute value, when it is negative.
            // Groups that net to zero are removed by HAVING. Example: debit 100, debit 50 and
            // credit 30 give a single line of debit 120; debit 40 and credit 40 disappear.
            // CurrencyPrice is summed without regard to side. Unlike the ByGuid version, the
            // tblSanad header is never deleted here.
            query = @"CREATE PROCEDURE [dbo].[usp_ConvertTajmieSanad]
(
	@GSanadID uniqueidentifier
)
AS
BEGIN TRANSACTION
	DECLARE @NewGuid uniqueidentifier
	SET @NewGuid = '00000000-0000-0000-0000-000000000000'
	SELECT GSanadID, GAccID, CASE WHEN SumPrice > 0 THEN SumPrice ELSE 0 END AS Debit, CASE WHEN SumPrice < 0 THEN SumPrice * (-1) ELSE 0 END AS Credit,
			AccKind, [Description], GSubDetailID, GSubDetailID5, GSubDetailID6, CASE WHEN SumPrice < 0 THEN 2 ELSE 1 END AS Kind,
			GCurrencyTypeID, CurrencyPrice, CurrencyRate
	INTO #Temp
	FROM (
		SELECT GSanadID, GAccID, SUM(Debit - Credit) AS SumPrice, AccKind, [Description], GSubDetailID, GSubDetailID5, GSubDetailID6,
				ISNULL(GCurrencyTypeID, @NewGuid) AS GCurrencyTypeID, SUM(ISNULL(CurrencyPrice, 0)) AS CurrencyPrice, ISNULL(CurrencyRate, 0) AS CurrencyRate
		FROM  dbo.tblSanadrad
		WHERE GSanadID = @GSanadID
		GROUP BY GSanadID, GAccID, AccKind, [Description], GSubDetailID, GSubDetailID5, GSubDetailID6,
				ISNULL(GCurrencyTypeID, @NewGuid), ISNULL(CurrencyRate, 0)
		HAVING SUM(Debit - Credit) <> 0) AS Tajmi
	DELETE FROM dbo.tblSanadrad WHERE GSanadID = @GSanadID
	INSERT INTO dbo.tblSanadrad
      (GSanadID, GAccID, Debit, Credit, AccKind, [Description], GSubDetailID, GSubDetailID5, GSubDetailID6, GCurrencyTypeID, CurrencyPrice, CurrencyRate)
SELECT GSanadID, GAccID, Debit, Credit, AccKind, [Description], GSubDetailID, GSubDetailID5, GSubDetailID6, GCurrencyTypeID, CurrencyPrice, CurrencyRate
	FROM #Temp
	DROP TABLE #Temp
COMMIT";
            ExecuteCommand(query);
        }
        #endregion
    }
}
