/*
 * Creates the payroll payment table and its per-employee detail table in SQL Server, along with
 * stored procedures that insert, read, update and delete their rows, by passing T-SQL scripts one
 * by one to ExecuteCommand. Each method first creates its table and key default, then creates most
 * of its procedures with minimal bodies, adds later columns, and finally uses ALTER PROCEDURE to
 * give those procedures their full bodies. The ALTER statements need the procedures and the added
 * columns to exist already, so the steps must keep this order. PayrollPardakht must run before
 * PayrollPardakhtDetail, because the detail table's foreign key and salary backfill read the
 * PayrollPardakht table.
 */
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region PayrollPardakht
        /// <summary>
        /// Runs its scripts in a fixed order: the table, the key default, five procedures, the four
        /// Other* columns, then ALTERs for Insert, Update, SelectAll and Select. Delete is created
        /// with its full body at once and is never altered.
        /// </summary>
        private void PayrollPardakht()
        {
            // Holds one row per payment. CashPrice and BankPrice are numeric(18, 0) and store no
            // fractional part, while PaidPercent keeps two decimals, so 12.345 is stored as 12.35.
            // Dates are nvarchar(10) text and PMonth is nvarchar(2) text, so filters on them
            // compare strings.
            string sqlQuery = @"CREATE TABLE [dbo].[PayrollPardakht](
	[PayrollPardakhtId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[PayrollItemsId] [uniqueidentifier] NOT NULL,
	[PardakhtTypeTitle] [nvarchar](150) NOT NULL,
	[PYear] [int] NOT NULL,
	[PMonth] [nvarchar](2) NOT NULL,
	[PayrollPardakhtNo] [nvarchar](10) NOT NULL,
	[AtfNo] [nvarchar](10) NULL,
	[PayrollPardakhtDate] [nvarchar](10) NOT NULL,
    [GSanadId] [uniqueidentifier] NULL,
	[SubDetail4] [int] NOT NULL,
	[SubDetail5] [int] NOT NULL,
	[SubDetail6] [int] NOT NULL,
	[GAccId] [uniqueidentifier] NOT NULL,
	[GSubDetailId] [uniqueidentifier] NULL,
	[GSubDetailId5] [uniqueidentifier] NULL,
	[GSubDetailId6] [uniqueidentifier] NULL,
	[GCashID] [uniqueidentifier] NULL,
	[CashPrice] [numeric](18, 0) NOT NULL,
	[GBankID] [uniqueidentifier] NULL,
	[BankPrice] [numeric](18, 0) NOT NULL,
	[PeygiriNo] [nvarchar](50) NULL,
	[PaidPercent] [decimal](18, 2) NOT NULL,
	[GCreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [nvarchar](10) NOT NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_PayrollPardakht] PRIMARY KEY CLUSTERED
(
	[PayrollPardakhtId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            ExecuteCommand(sqlQuery);


            // The default fills PayrollPardakhtId only when an INSERT leaves that column out.
            // usp_PayrollPardakhtInsert below generates its own NEWID() value and does not rely on
            // it.
            sqlQuery = @"ALTER TABLE [dbo].[PayrollPardakht] ADD  CONSTRAINT [DF_PayrollPardakht_PayrollPardakhtId]  DEFAULT (newid()) FOR [PayrollPardakhtId]";

            ExecuteCommand(sqlQuery);

            // The procedure is created with a minimal body so that the ALTER PROCEDURE further
            // down, which fails unless the procedure already exists, can set its real parameters
            // and body.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_PayrollPardakhtInsert]
AS
SELECT  TOP 1 1 AS PPPP FROM TblSanad";

            ExecuteCommand(sqlQuery);

            // The later ALTER declares the same @PayrollPardakhtId parameter and replaces the
            // query.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_PayrollPardakhtSelect]
(
	@PayrollPardakhtId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  TOP 1 1 AS PPPP FROM TblSanad";

            ExecuteCommand(sqlQuery);

            // The later ALTER keeps the same @PYear and @PMonth signature and replaces the query.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_PayrollPardakhtSelectAll]
(
	@PYear int,
	@PMonth nvarchar(2)
)
AS
SET NOCOUNT ON
SELECT  TOP 1 1 AS PPPP FROM TblSanad";

            ExecuteCommand(sqlQuery);

            // The ALTER further down adds the full parameter list and the UPDATE statement.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_PayrollPardakhtUpdate]
AS
SELECT  TOP 1 1 AS PPPP FROM TblSanad";

            ExecuteCommand(sqlQuery);

            // Deletes one payment by key. After PayrollPardakhtDetail adds its foreign key, this
            // delete fails for a payment that still has detail rows. Callers must first run
            // usp_PayrollPardakhtDetailDeleteByPayrollPardakhtId for the same id.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_PayrollPardakhtDelete]
(
	@PayrollPardakhtId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[PayrollPardakht]
WHERE
	[PayrollPardakhtId] = @PayrollPardakhtId";

            ExecuteCommand(sqlQuery);

            // The four Other* columns are nullable, so adding them to a table that already has
            // rows needs no default. They must exist before the ALTERs below, which name them.
            sqlQuery = @"ALTER TABLE dbo.PayrollPardakht ADD
	OtherGAccID uniqueidentifier NULL,
	OtherGTafzilID uniqueidentifier NULL,
	OtherGTafzilID5 uniqueidentifier NULL,
	OtherGTafzilID6 uniqueidentifier NULL";

            ExecuteCommand(sqlQuery);

            // UPDATE PROCEDURE usp_PayrollPardakhtInsert
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_PayrollPardakhtInsert]
(
    @PayrollItemsId uniqueidentifier,
	@PardakhtTypeTitle nvarchar(150),
	@PYear int,
	@PMonth nvarchar(2),
	@PayrollPardakhtNo nvarchar(10),
	@AtfNo nvarchar(10),
	@PayrollPardakhtDate nvarchar(10),
	@GSanadId uniqueidentifier,
	@SubDetail4 int,
	@SubDetail5 int,
	@SubDetail6 int,
	@GAccId uniqueidentifier,
	@GSubDetailId uniqueidentifier,
	@GSubDetailId5 uniqueidentifier,
	@GSubDetailId6 uniqueidentifier,
	@GCashID uniqueidentifier,
	@CashPrice numeric(18, 0),
	@GBankID uniqueidentifier,
	@BankPrice numeric(18, 0),
	@PeygiriNo nvarchar(50),
	@PaidPercent decimal(18, 2),
	@GCreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@GLastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10),
    @OtherGAccID uniqueidentifier = NULL,
	@OtherGTafzilID uniqueidentifier = NULL,
	@OtherGTafzilID5 uniqueidentifier = NULL,
	@OtherGTafzilID6 uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
DECLARE @PayrollPardakhtId uniqueidentifier
SET @PayrollPardakhtId = NEWID()
INSERT INTO [PayrollPardakht] (
	[PayrollPardakhtId],
	[PayrollItemsId],
	[PardakhtTypeTitle],
	[PYear],
	[PMonth],
	[PayrollPardakhtNo],
	[AtfNo],
	[PayrollPardakhtDate],
	[GSanadId],
	[SubDetail4],
	[SubDetail5],
	[SubDetail6],
	[GAccId],
	[GSubDetailId],
	[GSubDetailId5],
	[GSubDetailId6],
	[GCashID],
	[CashPrice],
	[GBankID],
	[BankPrice],
	[PeygiriNo],
	[PaidPercent],
	[GCreatedBy],
	[CreatedDate],
	[GLastUpdatedBy],
	[LastUpdatedDate],
    [OtherGAccID],
    [OtherGTafzilID],
    [OtherGTafzilID5],
    [OtherGTafzilID6]
) VALUES (
	@PayrollPardakhtId,
    @PayrollItemsId,
	@PardakhtTypeTitle,
	@PYear,
	@PMonth,
	@PayrollPardakhtNo,
	@AtfNo,
	@PayrollPardakhtDate,
	@GSanadId,
	@SubDetail4,
	@SubDetail5,
	@SubDetail6,
	@GAccId,
	@GSubDetailId,
	@GSubDetailId5,
	@GSubDetailId6,
	@GCashID,
	@CashPrice,
	@GBankID,
	@BankPrice,
	@PeygiriNo,
	@PaidPercent,
	@GCreatedBy,
	@CreatedDate,
	@GLastUpdatedBy,
	@LastUpdatedDate,
    @OtherGAccID,
    @OtherGTafzilID,
    @OtherGTafzilID5,
    @OtherGTafzilID6
)
SELECT @PayrollPardakhtId AS PayrollPardakhtId";

            // Takes every column except the key, creates the key with NEWID() and returns it as a
            // one-row result set named PayrollPardakhtId. The four Other* parameters default to
            // NULL, so a caller that passes only the first twenty-five values still succeeds.
            // Parameters that map to NOT NULL columns, such as CashPrice or GAccId, still make the
            // insert fail when passed NULL.
            ExecuteCommand(sqlQuery);


            // UPDATE PROCEDURE usp_PayrollPardakhtUpdate
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_PayrollPardakhtUpdate]
(
	@PayrollPardakhtId uniqueidentifier,
    @PayrollItemsId uniqueidentifier,
	@PardakhtTypeTitle nvarchar(150),
	@PYear int,
	@PMonth nvarchar(2),
	@PayrollPardakhtNo nvarchar(10),
	@AtfNo nvarchar(10),
	@PayrollPardakhtDate nvarchar(10),
	@GSanadId uniqueidentifier,
	@SubDetail4 int,
	@SubDetail5 int,
	@SubDetail6 int,
	@GAccId uniqueidentifier,
	@GSubDetailId uniqueidentifier,
	@GSubDetailId5 uniqueidentifier,
	@GSubDetailId6 uniqueidentifier,
	@GCashID uniqueidentifier,
	@CashPrice numeric(18, 0),
	@GBankID uniqueidentifier,
	@BankPrice numeric(18, 0),
	@PeygiriNo nvarchar(50),
	@PaidPercent decimal(18, 2),
	@GCreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@GLastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10),
    @OtherGAccID uniqueidentifier = NULL,
	@OtherGTafzilID uniqueidentifier = NULL,
	@OtherGTafzilID5 uniqueidentifier = NULL,
	@OtherGTafzilID6 uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
UPDATE
	[PayrollPardakht]
SET
	[PayrollItemsId] = @PayrollItemsId,
	[PardakhtTypeTitle] = @PardakhtTypeTitle,
	[PYear] = @PYear,
	[PMonth] = @PMonth,
	[PayrollPardakhtNo] = @PayrollPardakhtNo,
	[AtfNo] = @AtfNo,
	[PayrollPardakhtDate] = @PayrollPardakhtDate,
	[GSanadId] = @GSanadId,
	[SubDetail4] = @SubDetail4,
	[SubDetail5] = @SubDetail5,
	[SubDetail6] = @SubDetail6,
	[GAccId] = @GAccId,
	[GSubDetailId] = @GSubDetailId,
	[GSubDetailId5] = @GSubDetailId5,
	[GSubDetailId6] = @GSubDetailId6,
	[GCashID] = @GCashID,
	[CashPrice] = @CashPrice,
	[GBankID] = @GBankID,
	[BankPrice] = @BankPrice,
	[PeygiriNo] = @PeygiriNo,
	[PaidPercent] = @PaidPercent,
	[GCreatedBy] = @GCreatedBy,
	[CreatedDate] = @CreatedDate,
	[GLastUpdatedBy] = @GLastUpdatedBy,
	[LastUpdatedDate] = @LastUpdatedDate,
    [OtherGAccID] = @OtherGAccID,
    [OtherGTafzilID] = @OtherGTafzilID,
    [OtherGTafzilID5] = @OtherGTafzilID5,
    [OtherGTafzilID6] = @OtherGTafzilID6
WHERE
	[PayrollPardakhtId] = @PayrollPardakhtId";

            // Rewrites every column of the matched row, including GCreatedBy and CreatedDate, so
            // callers must send back the stored creation values to keep them. Because the Other*
            // parameters default to NULL, a call that omits them clears those four columns. An id
            // that matches no row updates nothing and raises no error.
            ExecuteCommand(sqlQuery);


            // UPDATE PROCEDURE usp_PayrollPardakhtSelectAll
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_PayrollPardakhtSelectAll]
(
	@PYear int,
	@PMonth nvarchar(2)
)
AS
SET NOCOUNT ON
SELECT PrP.PayrollPardakhtId, PrP.PayrollItemsId, PrP.PardakhtTypeTitle, PrP.PYear, PrP.PMonth, PrP.PayrollPardakhtNo, PrP.AtfNo, PrP.PayrollPardakhtDate,
	PrP.SubDetail4, PrP.SubDetail5, PrP.SubDetail6, PrP.GAccId, PrP.GSubDetailId, PrP.GSubDetailId5, PrP.GSubDetailId6, PrP.GCashID, PrP.CashPrice, PrP.GBankID,
    PrP.BankPrice, PrP.PeygiriNo, PrP.PaidPercent, PrP.GCreatedBy, PrP.CreatedDate, PrP.GLastUpdatedBy, PrP.LastUpdatedDate, PrP.GSanadId, dbo.tblSanad.SanadNo,
	Sdtl4.SubDetailCode, Sdtl4.SubDetailName, Sdtl5.SubDetailCode AS SubDetailCode5, Sdtl5.SubDetailName AS SubDetailName5, Sdtl6.SubDetailCode AS SubDetailCode6,
    Sdtl6.SubDetailName AS SubDetailName6, dbo.tblCoding.AccCode, dbo.tblCoding.AccName, dbo.tblAccountNo.AccountName AS BankName, dbo.Cash.CashName, Cr.uName AS CreatedByName,
    Lu.uName AS LastUpdatedByName, dbo.PayrollItems.PayrollTitle, dbo.PayrollItems.PayrollDesc, dbo.tblSanad.SanadDesc, PrP.OtherGAccID, OtherAcc.AccCode AS OtherAccCode,
	OtherAcc.AccName AS OtherAccName, PrP.OtherGTafzilID, OTafzil4.SubDetailCode AS OtherTafzilCode, OTafzil4.SubDetailName AS OtherTafzilName, PrP.OtherGTafzilID5,
	OTafzil5.SubDetailCode AS OtherTafzilCode5, OTafzil5.SubDetailName AS OtherTafzilName5, PrP.OtherGTafzilID6, OTafzil6.SubDetailCode AS OtherTafzilCode6,
	OTafzil6.SubDetailName AS OtherTafzilName6
FROM  dbo.PayrollPardakht AS PrP LEFT OUTER JOIN
    dbo.PayrollItems ON PrP.PayrollItemsId = dbo.PayrollItems.PayrollItemsId LEFT OUTER JOIN
    dbo.Cash ON PrP.GCashID = dbo.Cash.GCashID LEFT OUTER JOIN
    dbo.TUA_User AS Lu ON PrP.GLastUpdatedBy = Lu.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Cr ON PrP.GCreatedBy = Cr.GuCode LEFT OUTER JOIN
    dbo.tblAccountNo ON PrP.GBankID = dbo.tblAccountNo.GAccountId LEFT OUTER JOIN
    dbo.tblCoding ON PrP.GAccId = dbo.tblCoding.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON PrP.GSubDetailId6 = Sdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON PrP.GSubDetailId5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl4 ON Sdtl4.GSubDetailID = PrP.GSubDetailId LEFT OUTER JOIN
    dbo.tblSanad ON PrP.GSanadId = dbo.tblSanad.GSanadID LEFT OUTER JOIN
    dbo.tblCoding AS OtherAcc ON PrP.OtherGAccID = OtherAcc.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS OTafzil4 ON PrP.OtherGTafzilID = OTafzil4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS OTafzil5 ON PrP.OtherGTafzilID5 = OTafzil5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS OTafzil6 ON PrP.OtherGTafzilID6 = OTafzil6.GSubDetailID
WHERE PYear = @PYear AND PMonth = @PMonth";

            // Returns each payment whose PYear and PMonth equal the arguments, with display names
            // looked up through LEFT OUTER JOINs. A payment whose cash box, bank, account, sanad
            // or user row is missing still appears, with NULL in those name columns.
            // tblSubDetailGroup is joined six times, and tblCoding and TUA_User twice each, under
            // separate aliases, one per referencing column. PMonth is compared as text, so '3'
            // does not match a stored '03'. A joined key that matches more than one row repeats
            // the payment row.
            ExecuteCommand(sqlQuery);


            // UPDATE PROCEDURE usp_PayrollPardakhtSelect
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_PayrollPardakhtSelect]
(
	@PayrollPardakhtId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT PrP.PayrollPardakhtId, PrP.PayrollItemsId, PrP.PardakhtTypeTitle, PrP.PYear, PrP.PMonth, PrP.PayrollPardakhtNo, PrP.AtfNo, PrP.PayrollPardakhtDate,
	PrP.SubDetail4, PrP.SubDetail5, PrP.SubDetail6, PrP.GAccId, PrP.GSubDetailId, PrP.GSubDetailId5, PrP.GSubDetailId6, PrP.GCashID, PrP.CashPrice, PrP.GBankID,
    PrP.BankPrice, PrP.PeygiriNo, PrP.PaidPercent, PrP.GCreatedBy, PrP.CreatedDate, PrP.GLastUpdatedBy, PrP.LastUpdatedDate, PrP.GSanadId, dbo.tblSanad.SanadNo,
	Sdtl4.SubDetailCode, Sdtl4.SubDetailName, Sdtl5.SubDetailCode AS SubDetailCode5, Sdtl5.SubDetailName AS SubDetailName5, Sdtl6.SubDetailCode AS SubDetailCode6,
    Sdtl6.SubDetailName AS SubDetailName6, dbo.tblCoding.AccCode, dbo.tblCoding.AccName, dbo.tblAccountNo.AccountName AS BankName, dbo.Cash.CashName, Cr.uName AS CreatedByName,
    Lu.uName AS LastUpdatedByName, dbo.PayrollItems.PayrollTitle, dbo.PayrollItems.PayrollDesc, dbo.tblSanad.SanadDesc, PrP.OtherGAccID, OtherAcc.AccCode AS OtherAccCode,
	OtherAcc.AccName AS OtherAccName, PrP.OtherGTafzilID, OTafzil4.SubDetailCode AS OtherTafzilCode, OTafzil4.SubDetailName AS OtherTafzilName, PrP.OtherGTafzilID5,
	OTafzil5.SubDetailCode AS OtherTafzilCode5, OTafzil5.SubDetailName AS OtherTafzilName5, PrP.OtherGTafzilID6, OTafzil6.SubDetailCode AS OtherTafzilCode6,
	OTafzil6.SubDetailName AS OtherTafzilName6
FROM  dbo.PayrollPardakht AS PrP LEFT OUTER JOIN
    dbo.PayrollItems ON PrP.PayrollItemsId = dbo.PayrollItems.PayrollItemsId LEFT OUTER JOIN
    dbo.Cash ON PrP.GCashID = dbo.Cash.GCashID LEFT OUTER JOIN
    dbo.TUA_User AS Lu ON PrP.GLastUpdatedBy = Lu.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Cr ON PrP.GCreatedBy = Cr.GuCode LEFT OUTER JOIN
    dbo.tblAccountNo ON PrP.GBankID = dbo.tblAccountNo.GAccountId LEFT OUTER JOIN
    dbo.tblCoding ON PrP.GAccId = dbo.tblCoding.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON PrP.GSubDetailId6 = Sdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON PrP.GSubDetailId5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl4 ON Sdtl4.GSubDetailID = PrP.GSubDetailId LEFT OUTER JOIN
    dbo.tblSanad ON PrP.GSanadId = dbo.tblSanad.GSanadID LEFT OUTER JOIN
    dbo.tblCoding AS OtherAcc ON PrP.OtherGAccID = OtherAcc.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS OTafzil4 ON PrP.OtherGTafzilID = OTafzil4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS OTafzil5 ON PrP.OtherGTafzilID5 = OTafzil5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS OTafzil6 ON PrP.OtherGTafzilID6 = OTafzil6.GSubDetailID
WHERE [PayrollPardakhtId] = @PayrollPardakhtId";

            // Uses the same columns and joins as SelectAll but filters by the key. An unknown id
            // returns an empty result set, not an error.
            ExecuteCommand(sqlQuery);
        }
        #endregion

        #region PayrollPardakhtDetail
        /// <summary>
        /// Builds the per-employee rows of a payment. It must run after PayrollPardakht, because
        /// its foreign key and its GSalaryId backfill both read the PayrollPardakht table.
        /// </summary>
        private void PayrollPardakhtDetail()
        {
            // Holds one row per employee within a payment. Mazaya, Kosorat and PardakhtPrice are
            // decimal(18, 0) and store whole amounts only. Nothing here enforces any relation
            // among the three.
            string sqlQuery = @"CREATE TABLE [dbo].[PayrollPardakhtDetail](
	[PayrollPardakhtDetailId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[PayrollPardakhtId] [uniqueidentifier] NOT NULL,
	[GEmpID] [uniqueidentifier] NOT NULL,
	[Mazaya] [decimal](18, 0) NOT NULL,
	[Kosorat] [decimal](18, 0) NOT NULL,
	[PardakhtPrice] [decimal](18, 0) NOT NULL,
 CONSTRAINT [PK_PayrollPardakhtDetail] PRIMARY KEY CLUSTERED
(
	[PayrollPardakhtDetailId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            ExecuteCommand(sqlQuery);

            // One batch with three statements. The first adds the key default. The second adds the
            // foreign key to PayrollPardakht; WITH CHECK tests it against rows already in the
            // table and fails if any PayrollPardakhtId has no parent. The third, CHECK CONSTRAINT,
            // keeps the key enforced on later inserts and updates.
            sqlQuery = @"ALTER TABLE [dbo].[PayrollPardakhtDetail] ADD  CONSTRAINT [DF_PayrollPardakhtDetail_PayrollPardakhtDetailId]  DEFAULT (newid()) FOR [PayrollPardakhtDetailId]
ALTER TABLE [dbo].[PayrollPardakhtDetail]  WITH CHECK ADD  CONSTRAINT [FK_PayrollPardakhtDetail_PayrollPardakht] FOREIGN KEY([PayrollPardakhtId])
REFERENCES [dbo].[PayrollPardakht] ([PayrollPardakhtId])
ALTER TABLE [dbo].[PayrollPardakhtDetail] CHECK CONSTRAINT [FK_PayrollPardakhtDetail_PayrollPardakht]";

            ExecuteCommand(sqlQuery);

            // Created with a minimal body, which the ALTER further down replaces with the real
            // parameters and INSERT.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_PayrollPardakhtDetailInsert]
AS
SELECT  TOP 1 1 AS PPPP FROM TblSanad";

            ExecuteCommand(sqlQuery);

            // The ALTER below keeps this parameter and replaces the query with the employee join.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_PayrollPardakhtDetailSelectByPayrollPardakhtId]
(
	@PayrollPardakhtId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  TOP 1 1 AS PPPP FROM TblSanad";

            ExecuteCommand(sqlQuery);

            // Created with year and month parameters. The ALTER below replaces them with a single
            // @PayrollPardakhtId, so only that later signature applies to callers.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_PayrollPardakhtDetailDeleteByPayrollPardakhtId]
(
	@PYear int,
	@PMonth nvarchar(2)
)
AS
SET NOCOUNT ON
SELECT  TOP 1 1 AS PPPP FROM TblSanad";

            ExecuteCommand(sqlQuery);

            // The column is nullable so existing detail rows can take it before the backfill below
            // fills what it can.
            sqlQuery = @"ALTER TABLE dbo.PayrollPardakhtDetail ADD GSalaryId uniqueidentifier NULL";

            ExecuteCommand(sqlQuery);
            // Fills GSalaryId for existing detail rows by matching the employee and the parent
            // payment's year and month against tblSalary. Months are cast to int on both sides, so
            // a PMonth of '03' matches an sMonth of 3 or '3'. Rows with no matching salary stay
            // NULL, and the IS NULL filter leaves rows already filled untouched. If several salary
            // rows match one detail row, SQL Server takes one of them without a defined choice.
            sqlQuery = @"UPDATE dbo.PayrollPardakhtDetail SET GSalaryID = dbo.tblSalary.GSalaryID
FROM dbo.PayrollPardakhtDetail INNER JOIN dbo.PayrollPardakht ON dbo.PayrollPardakhtDetail.PayrollPardakhtId = dbo.PayrollPardakht.PayrollPardakhtId INNER JOIN
	dbo.tblSalary ON dbo.PayrollPardakht.PYear = dbo.tblSalary.sYear AND CAST(dbo.PayrollPardakht.PMonth AS int) = CAST(dbo.tblSalary.sMonth AS int) AND dbo.PayrollPardakhtDetail.GEmpID = dbo.tblSalary.GEmpID
WHERE PayrollPardakhtDetail.GSalaryID IS NULL";

            ExecuteCommand(sqlQuery);

            // UPDATE PROCEDURE usp_PayrollPardakhtDetailInsert
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_PayrollPardakhtDetailInsert]
(
	@PayrollPardakhtId uniqueidentifier,
	@GEmpID uniqueidentifier,
	@Mazaya decimal(18, 0),
	@Kosorat decimal(18, 0),
	@PardakhtPrice decimal(18, 0),
    @GSalaryId uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @PayrollPardakhtDetailId uniqueidentifier
SET @PayrollPardakhtDetailId = NEWID()
INSERT INTO [PayrollPardakhtDetail] (
	[PayrollPardakhtDetailId],
	[PayrollPardakhtId],
	[GEmpID],
	[Mazaya],
	[Kosorat],
	[PardakhtPrice],
	[GSalaryId]
) VALUES (
	@PayrollPardakhtDetailId,
	@PayrollPardakhtId,
	@GEmpID,
	@Mazaya,
	@Kosorat,
	@PardakhtPrice,
	@GSalaryId
)
SELECT @PayrollPardakhtDetailId AS PayrollPardakhtDetailId";

            // GSalaryId has no default here, unlike the Other* parameters of
            // usp_PayrollPardakhtInsert, so every call must pass it, even if only as NULL. The new
            // key comes from NEWID() and is returned as a one-row result set.
            ExecuteCommand(sqlQuery);


            // UPDATE PROCEDURE usp_PayrollPardakhtDetailSelectByPayrollPardakhtId
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_PayrollPardakhtDetailSelectByPayrollPardakhtId]
(
	@PayrollPardakhtId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.PayrollPardakhtDetail.PayrollPardakhtDetailId, dbo.PayrollPardakhtDetail.PayrollPardakhtId, dbo.PayrollPardakhtDetail.GEmpID,
    dbo.PayrollPardakhtDetail.Mazaya, dbo.PayrollPardakhtDetail.Kosorat, dbo.PayrollPardakhtDetail.PardakhtPrice, dbo.tblEmploy.empCode,
    dbo.tblEmploy.empFamily, dbo.tblEmploy.empAccount, dbo.tblEmploy.AccountCardNo, dbo.tblEmploy.ClockCardNumber, dbo.PayrollPardakhtDetail.GSalaryId
FROM  dbo.PayrollPardakhtDetail INNER JOIN dbo.tblEmploy ON dbo.PayrollPardakhtDetail.GEmpID = dbo.tblEmploy.GempID
WHERE [PayrollPardakhtId] = @PayrollPardakhtId";

            // The INNER JOIN to tblEmploy drops any detail row whose GEmpID has no employee row.
            // The rows returned can therefore be fewer than the rows stored for the payment.
            ExecuteCommand(sqlQuery);


            // UPDATE PROCEDURE usp_PayrollPardakhtDetailDeleteByPayrollPardakhtId
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_PayrollPardakhtDetailDeleteByPayrollPardakhtId]
(
	@PayrollPardakhtId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[PayrollPardakhtDetail]
WHERE
	[PayrollPardakhtId] = @PayrollPardakhtId";

            // Removes all detail rows of one payment. Calling it before usp_PayrollPardakhtDelete
            // lets that delete pass the foreign key check. An id with no rows deletes nothing.
            ExecuteCommand(sqlQuery);
        }
        #endregion
    }
}
