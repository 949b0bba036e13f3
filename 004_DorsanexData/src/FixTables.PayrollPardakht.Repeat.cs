/*
 * Builds the database schema for salary payment headers and their per-employee lines by sending a
 * fixed sequence of SQL batches through ExecuteCommand, one batch per call. PayrollPardakht
 * creates the header table, its procedures and its added columns. PayrollPardakhtDetail creates
 * the line table, whose foreign key points at the header table, so it can only succeed after
 * PayrollPardakht has run. Within each method the order matters: every procedure is first created
 * with a body that selects from TblSanad and then redefined by ALTER PROCEDURE, and each column is
 * added before any statement that uses it.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs the header-table statements in a strict order. Every statement assumes the ones
        /// before it have already run, so none can be moved or skipped on its own.
        /// </summary>
        private void PayrollPardakht()
        {
            // Amounts in CashPrice and BankPrice are numeric(18, 0), so they hold whole numbers
            // only. PaidPercent keeps two decimals: 12.345 is stored as 12.35. All dates are kept
            // as nvarchar(10) strings, not as date types.
            var query = @"CREATE TABLE [dbo].[PayrollPardakht](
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
            ExecuteCommand(query);

            // This default only applies to inserts that leave out PayrollPardakhtId.
            // usp_PayrollPardakhtInsert below always supplies its own NEWID() value.
            query = @"ALTER TABLE [dbo].[PayrollPardakht] ADD  CONSTRAINT [DF_PayrollPardakht_PayrollPardakhtId]  DEFAULT (newid()) FOR [PayrollPardakhtId]";
            ExecuteCommand(query);


            // The procedure has to exist before the ALTER PROCEDURE further down can run. Until
            // then it takes no parameters and only selects the constant 1 from TblSanad.
            query = @"CREATE PROCEDURE [dbo].[usp_PayrollPardakhtInsert]
AS
SELECT  TOP 1 1 AS PPPP FROM TblSanad";
            ExecuteCommand(query);


            // Gets its real column list and joins from the ALTER PROCEDURE at the end of this
            // method. Only the parameter list is already final here.
            query = @"CREATE PROCEDURE [dbo].[usp_PayrollPardakhtSelect]
(
	@PayrollPardakhtId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  TOP 1 1 AS PPPP FROM TblSanad";
            ExecuteCommand(query);


            // Redefined below with the full joined select. Until then it ignores @PYear and
            // @PMonth.
            query = @"CREATE PROCEDURE [dbo].[usp_PayrollPardakhtSelectAll]
(
	@PYear int,
	@PMonth nvarchar(2)
)
AS
SET NOCOUNT ON
SELECT  TOP 1 1 AS PPPP FROM TblSanad";
            ExecuteCommand(query);


            // Created without parameters. The ALTER PROCEDURE below replaces its whole parameter
            // list and body.
            query = @"CREATE PROCEDURE [dbo].[usp_PayrollPardakhtUpdate]
AS
SELECT  TOP 1 1 AS PPPP FROM TblSanad";
            ExecuteCommand(query);


            // Defined once and never redefined. Once PayrollPardakhtDetail adds its foreign key
            // without a cascade rule, this delete fails for any header that still has detail
            // lines. Callers must first remove those lines with
            // usp_PayrollPardakhtDetailDeleteByPayrollPardakhtId.
            query = @"CREATE PROCEDURE [dbo].[usp_PayrollPardakhtDelete]
(
	@PayrollPardakhtId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[PayrollPardakht]
WHERE
	[PayrollPardakhtId] = @PayrollPardakhtId";
            ExecuteCommand(query);


            // The four columns are nullable, so rows already in the table get NULL here. They must
            // exist before the procedures below refer to them, or those ALTER PROCEDURE statements
            // fail.
            query = @"ALTER TABLE dbo.PayrollPardakht ADD
	OtherGAccID uniqueidentifier NULL,
	OtherGTafzilID uniqueidentifier NULL,
	OtherGTafzilID5 uniqueidentifier NULL,
	OtherGTafzilID6 uniqueidentifier NULL";
            ExecuteCommand(query);


            // Generates the key with NEWID() and returns it as a one-row result set with a
            // PayrollPardakhtId column, so the caller should read that result rather than a row
            // count. The four Other parameters default to NULL, so a caller that never passes them
            // still works.
            query = @"ALTER PROCEDURE [dbo].[usp_PayrollPardakhtInsert]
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
            ExecuteCommand(query);


            // Rewrites every column of the matching row, including GCreatedBy and CreatedDate, so
            // callers must pass the stored values for any field they do not mean to change.
            // Leaving out an Other parameter sets that column to NULL. An unknown
            // @PayrollPardakhtId updates nothing and raises no error.
            query = @"ALTER PROCEDURE [dbo].[usp_PayrollPardakhtUpdate]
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
            ExecuteCommand(query);


            // Every join is LEFT OUTER, so each header for the period is returned even when a
            // linked account, sub-detail, cash box, bank, user or voucher is missing; those name
            // columns are then NULL. tblSubDetailGroup is joined six times and TUA_User twice, and
            // the aliases keep the columns apart. PMonth is compared as a string, so '3' does not
            // match a row stored as '03'.
            query = @"ALTER PROCEDURE [dbo].[usp_PayrollPardakhtSelectAll]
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
            ExecuteCommand(query);


            // Uses exactly the same column list and joins as usp_PayrollPardakhtSelectAll,
            // filtered by key, so both readers return the same shape. A change to one should be
            // mirrored in the other.
            query = @"ALTER PROCEDURE [dbo].[usp_PayrollPardakhtSelect]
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
            ExecuteCommand(query);

        }

        /// <summary>
        /// Must run after PayrollPardakht, because the foreign key created here references the
        /// PayrollPardakht table and its key.
        /// </summary>
        private void PayrollPardakhtDetail()
        {
            // Each row is one employee line under a header. The three amounts are decimal(18, 0),
            // so they hold whole numbers only.
            var query = @"CREATE TABLE [dbo].[PayrollPardakhtDetail](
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
            ExecuteCommand(query);


            // Three statements in one batch. WITH CHECK validates existing rows, and the table was
            // just created, so it has none to check. The final CHECK CONSTRAINT leaves the key
            // enforced, so every line must point at an existing header.
            query = @"ALTER TABLE [dbo].[PayrollPardakhtDetail] ADD  CONSTRAINT [DF_PayrollPardakhtDetail_PayrollPardakhtDetailId]  DEFAULT (newid()) FOR [PayrollPardakhtDetailId]
ALTER TABLE [dbo].[PayrollPardakhtDetail]  WITH CHECK ADD  CONSTRAINT [FK_PayrollPardakhtDetail_PayrollPardakht] FOREIGN KEY([PayrollPardakhtId])
REFERENCES [dbo].[PayrollPardakht] ([PayrollPardakhtId])
ALTER TABLE [dbo].[PayrollPardakhtDetail] CHECK CONSTRAINT [FK_PayrollPardakhtDetail_PayrollPardakht]";
            ExecuteCommand(query);


            // Created without parameters. The ALTER PROCEDURE below replaces its body and
            // parameter list.
            query = @"CREATE PROCEDURE [dbo].[usp_PayrollPardakhtDetailInsert]
AS
SELECT  TOP 1 1 AS PPPP FROM TblSanad";
            ExecuteCommand(query);


            query = @"CREATE PROCEDURE [dbo].[usp_PayrollPardakhtDetailSelectByPayrollPardakhtId]
(
	@PayrollPardakhtId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  TOP 1 1 AS PPPP FROM TblSanad";
            ExecuteCommand(query);


            // Its @PYear and @PMonth parameters are replaced by @PayrollPardakhtId when the
            // procedure is redefined at the end of this method.
            query = @"CREATE PROCEDURE [dbo].[usp_PayrollPardakhtDetailDeleteByPayrollPardakhtId]
(
	@PYear int,
	@PMonth nvarchar(2)
)
AS
SET NOCOUNT ON
SELECT  TOP 1 1 AS PPPP FROM TblSanad";
            ExecuteCommand(query);


            // Nullable, so existing lines start with NULL. The backfill UPDATE and the procedures
            // below refer to this column, so it must be added first.
            query = @"ALTER TABLE dbo.PayrollPardakhtDetail ADD GSalaryId uniqueidentifier NULL";
            ExecuteCommand(query);


            // Links existing lines to a tblSalary row by matching the header's year, the month and
            // the employee. Both months are cast to int, so a header month '03' matches a salary
            // month '3'; a month that is not a whole number makes the cast, and the whole
            // statement, fail. Lines with no matching salary row keep NULL. The IS NULL filter
            // leaves lines that already have a GSalaryId unchanged.
            query = @"UPDATE dbo.PayrollPardakhtDetail SET GSalaryID = dbo.tblSalary.GSalaryID
FROM dbo.PayrollPardakhtDetail INNER JOIN dbo.PayrollPardakht ON dbo.PayrollPardakhtDetail.PayrollPardakhtId = dbo.PayrollPardakht.PayrollPardakhtId INNER JOIN
	dbo.tblSalary ON dbo.PayrollPardakht.PYear = dbo.tblSalary.sYear AND CAST(dbo.PayrollPardakht.PMonth AS int) = CAST(dbo.tblSalary.sMonth AS int) AND dbo.PayrollPardakhtDetail.GEmpID = dbo.tblSalary.GEmpID
WHERE PayrollPardakhtDetail.GSalaryID IS NULL";
            ExecuteCommand(query);


            // Unlike the header insert, @GSalaryId has no default, so every caller must pass it,
            // even as NULL. The new key is returned as a one-row result set.
            query = @"ALTER PROCEDURE [dbo].[usp_PayrollPardakhtDetailInsert]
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
            ExecuteCommand(query);


            // The INNER JOIN to tblEmploy drops any line whose GEmpID has no employee row, so
            // fewer lines can come back than are stored. The results are not ordered.
            query = @"ALTER PROCEDURE [dbo].[usp_PayrollPardakhtDetailSelectByPayrollPardakhtId]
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
            ExecuteCommand(query);


            // Removes every line of one header. This must run before usp_PayrollPardakhtDelete for
            // that header, or the foreign key blocks the header delete.
            query = @"ALTER PROCEDURE [dbo].[usp_PayrollPardakhtDetailDeleteByPayrollPardakhtId]
(
	@PayrollPardakhtId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[PayrollPardakhtDetail]
WHERE
	[PayrollPardakhtId] = @PayrollPardakhtId";
            ExecuteCommand(query);
        }
    }
}
