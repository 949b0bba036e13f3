/*
 * Sends a series of SQL batches through ExecuteCommand to bring the database schema up to date for
 * statement discount and statement credit price lists and for customer grade results.
 * StatementDiscountMain and StatementDiscount alter existing objects: they add a description
 * column and a customer grade column, and they redefine the related view and procedures.
 * StatementCreditMain, StatementCredit and CustomerGradeResult create new tables, defaults,
 * procedures, a view and a lookup table. Within each method the batches run in the order written,
 * because later statements refer to columns, tables or constraints made by earlier ones. The view
 * built in StatementCredit joins the StatementCreditMain table, so StatementCreditMain must run
 * first.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void StatementDiscountMain()
        {
            // The column is added as NULL, so existing rows need no value for it.
            string sql = "ALTER TABLE dbo.StatementDiscountMain ADD StatementDiscountDesc nvarchar(500) NULL";
            ExecuteCommand(sql);
            #region StatementDiscountMainUpdate
            // Callers of this procedure must now pass @StatementDiscountDesc. GCompanyID is not in
            // the SET list, so only the insert procedure ever sets the company.
            sql = @"ALTER PROCEDURE [dbo].[usp_StatementDiscountMainUpdate]
(
	@GStatementDiscountMainID uniqueidentifier,
	@StatementDiscountNo nvarchar(20),
	@GBranchId uniqueidentifier,
	@StatementTypeCode tinyint,
	@StartDate nvarchar(10),
	@EndDate nvarchar(10),
	@AccYear int,
	@GCurrencyTypeID uniqueidentifier,
	@StatementDiscountDesc nvarchar(500)
)
AS
SET NOCOUNT ON
UPDATE
	[StatementDiscountMain]
SET
	[StatementDiscountNo] = @StatementDiscountNo,
	[GBranchId] = @GBranchId,
	[StatementTypeCode] = @StatementTypeCode,
	[StartDate] = @StartDate,
	[EndDate] = @EndDate,
	[AccYear] = @AccYear,
	[GCurrencyTypeID] = @GCurrencyTypeID,
	[StatementDiscountDesc] = @StatementDiscountDesc
WHERE [GStatementDiscountMainID] = @GStatementDiscountMainID";
            ExecuteCommand(sql);

            #endregion
            #region StatementDiscountMainInsert
            // The key is generated inside the procedure with NEWID and returned as a one-row
            // result set named GStatementDiscountMainID. This is how the caller learns the key of
            // the new row.
            sql = @"ALTER PROCEDURE [dbo].[usp_StatementDiscountMainInsert]
(
	@StatementDiscountNo nvarchar(20),
	@GBranchId uniqueidentifier,
	@StatementTypeCode tinyint,
	@StartDate varchar(10),
	@EndDate nvarchar(10),
	@AccYear int,
	@GCompanyID uniqueidentifier,
	@GCurrencyTypeID uniqueidentifier,
	@StatementDiscountDesc nvarchar(500)
)
AS
SET NOCOUNT ON
DECLARE @GStatementDiscountMainID uniqueidentifier
SET @GStatementDiscountMainID = NEWID()
INSERT INTO [StatementDiscountMain] (
	[GStatementDiscountMainID],
	[StatementDiscountNo],
	[GBranchId],
	[StatementTypeCode],
	[StartDate],
	[EndDate],
	[AccYear],
	[GCompanyID],
	[GCurrencyTypeID],
	[StatementDiscountDesc]
) VALUES (
	@GStatementDiscountMainID,
	@StatementDiscountNo,
	@GBranchId,
	@StatementTypeCode,
	@StartDate,
	@EndDate,
	@AccYear,
	@GCompanyID,
	@GCurrencyTypeID,
	@StatementDiscountDesc
)
SELECT @GStatementDiscountMainID AS GStatementDiscountMainID";
            ExecuteCommand(sql);
            #endregion
        }
        private void StatementDiscount()
        {
            // This gives Price the same decimal(18, 2) type as the @Price argument of
            // usp_StatementDiscountInsert below.
            string sql = "ALTER TABLE [StatementDiscount] ALTER COLUMN Price decimal(18, 2)";
            ExecuteCommand(sql);
            sql = "ALTER TABLE [StatementDiscount] ADD GCustomerGradeID uniqueidentifier null";
            ExecuteCommand(sql);
            // After this change, rows may leave GCustomerGroupID empty. The view below inner-joins
            // on that column, so any such row would not appear in View_StatementDiscount.
            sql = "ALTER TABLE [StatementDiscount] ALTER COLUMN GCustomerGroupID uniqueidentifier null";
            ExecuteCommand(sql);
            // Existing rows get the new grade column filled from their group ID. Rows that already
            // have a grade are left alone. This must follow the ADD above, because the column has
            // to exist first.
            sql = "UPDATE [StatementDiscount] SET GCustomerGradeID = GCustomerGroupID WHERE GCustomerGradeID IS NULL";
            ExecuteCommand(sql);
            // The view yields one row per customer in a group for each discount line. For example,
            // one line for a group with 4 customers in Customer2Group gives 4 rows. GroupCode is a
            // constant column, not read from any table.
            sql = @"ALTER VIEW [dbo].[View_StatementDiscount]
AS
SELECT dbo.StatementDiscountMain.GBranchId, dbo.StatementDiscountMain.StartDate, dbo.StatementDiscount.GKalaID, dbo.Customer2Group.GCustomerID, GCurrencyTypeID, dbo.Customer2Group.GCustomerGroupID,
    dbo.StatementDiscount.FromQuantity, dbo.StatementDiscount.ToQuantity, dbo.StatementDiscount.Price, dbo.StatementDiscount.PriceTypeCode, StatementDiscount.PriceArz, StatementDiscountMain.EndDate,
	dbo.CustomerGroup.GroupName, '' AS GroupCode
FROM dbo.StatementDiscount INNER JOIN
	dbo.StatementDiscountMain ON dbo.StatementDiscount.GStatementDiscountMainID = dbo.StatementDiscountMain.GStatementDiscountMainID INNER JOIN
	dbo.CustomerGroup ON dbo.StatementDiscount.GCustomerGroupID = dbo.CustomerGroup.GCustomerGroupID INNER JOIN
	dbo.Customer2Group ON dbo.CustomerGroup.GCustomerGroupID = dbo.Customer2Group.GCustomerGroupID";
            ExecuteCommand(sql);
            // The same @GCustomerGroupID value is written to both GCustomerGradeID and
            // GCustomerGroupID. New rows therefore match what the UPDATE above does for existing
            // rows.
            sql = @"ALTER PROCEDURE [dbo].[usp_StatementDiscountInsert]
(
    @GStatementDiscountMainID uniqueidentifier,
    @GStatementDiscountID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @GCustomerGroupID uniqueidentifier,
    @FromQuantity decimal(18, 2),
    @ToQuantity decimal(18, 2),
    @Price decimal(18, 2),
    @PriceArz decimal(20, 8),
    @PriceTypeCode tinyint,
    @GCompanyID uniqueidentifier
)
AS
SET NOCOUNT ON
INSERT INTO [StatementDiscount] (
	[GStatementDiscountID],
	[GStatementDiscountMainID],
	[GKalaID],
	[GCustomerGradeID],
	[GCustomerGroupID],
	[FromQuantity],
	[ToQuantity],
	[Price],
	[PriceArz],
	[PriceTypeCode],
	[GCompanyID]
) VALUES (
	@GStatementDiscountID,
	@GStatementDiscountMainID,
	@GKalaID,
	@GCustomerGroupID,
	@GCustomerGroupID,
	@FromQuantity,
	@ToQuantity,
	@Price,
	@PriceArz,
	@PriceTypeCode,
	@GCompanyID
)";
            ExecuteCommand(sql);
            // The table holds one row per item, keyed by an identity column. GKalaID is required,
            // while the code, name and unit text columns may be NULL. The last three columns store
            // their values as nvarchar text rather than as numbers.
            sql = @"CREATE TABLE [dbo].[StatementDiscountExcel](
	[StatementDiscountExcelID] [int] IDENTITY(1,1) NOT NULL,
	[GKalaID] [uniqueidentifier] NOT NULL,
	[کد کالا] [nvarchar](100) NULL,
	[نام کالا] [nvarchar](100) NULL,
	[واحد] [nvarchar](50) NULL,
	[از مقدار] [nvarchar](50) NOT NULL,
	[تا مقدار] [nvarchar](50) NOT NULL,
	[درصد] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_StatementDiscountExcel] PRIMARY KEY CLUSTERED
(
	[StatementDiscountExcelID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);
            // The three ALTERs run as one batch. A row inserted without the last three columns
            // gets the text values '0', '99999' and '0', since the numeric defaults are converted
            // to the nvarchar column type.
            sql = @"ALTER TABLE [dbo].[StatementDiscountExcel] ADD  CONSTRAINT [DF_StatementDiscountExcel_از مقدار]  DEFAULT ((0)) FOR [از مقدار]
ALTER TABLE [dbo].[StatementDiscountExcel] ADD  CONSTRAINT [DF_StatementDiscountExcel_تا مقدار]  DEFAULT ((99999)) FOR [تا مقدار]
ALTER TABLE [dbo].[StatementDiscountExcel] ADD  CONSTRAINT [DF_StatementDiscountExcel_درصد]  DEFAULT ((0)) FOR [درصد]";
            ExecuteCommand(sql);
        }

        private void StatementCreditMain()
        {
            // The clustered primary key is the GUID column. The identity column
            // StatementCreditMainID is numbered automatically but is not the key.
            string sql = @"CREATE TABLE [dbo].[StatementCreditMain](
	[StatementCreditMainID] [int] IDENTITY(1,1) NOT NULL,
	[GStatementCreditMainID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GBranchId] [uniqueidentifier] NULL,
	[StatementCreditNo] [nvarchar](20) NOT NULL,
	[StatementTypeCode] [tinyint] NOT NULL,
	[StartDate] [nvarchar](10) NULL,
	[EndDate] [nvarchar](10) NULL,
	[AccYear] [int] NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GCurrencyTypeID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_StatementCreditMain] PRIMARY KEY CLUSTERED
(
	[GStatementCreditMainID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);
            // This default applies only when an insert leaves the column out.
            // usp_StatementCreditMainInsert below supplies its own NEWID value instead.
            sql = @"ALTER TABLE [dbo].[StatementCreditMain] ADD  CONSTRAINT [DF_StatementCreditMain_GStatementCreditMainID]  DEFAULT (newid()) FOR [GStatementCreditMainID]";
            ExecuteCommand(sql);
            // Like the discount main insert, this procedure creates the key itself and returns it
            // in a GStatementCreditMainID result set. It has no description parameter.
            sql = @"CREATE PROCEDURE [dbo].[usp_StatementCreditMainInsert] (
	@StatementCreditNo nvarchar(20),
	@GBranchId uniqueidentifier,
	@StatementTypeCode tinyint,
	@StartDate varchar(10),
	@EndDate nvarchar(10),
	@AccYear int,
	@GCompanyID uniqueidentifier,
	@GCurrencyTypeID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GStatementCreditMainID uniqueidentifier
SET @GStatementCreditMainID = NEWID()
INSERT INTO [StatementCreditMain] (
	[GStatementCreditMainID],
	[StatementCreditNo],
	[GBranchId],
	[StatementTypeCode],
	[StartDate],
	[EndDate],
	[AccYear],
	[GCompanyID],
	[GCurrencyTypeID]
) VALUES (
	@GStatementCreditMainID,
	@StatementCreditNo,
	@GBranchId,
	@StatementTypeCode,
	@StartDate,
	@EndDate,
	@AccYear,
	@GCompanyID,
	@GCurrencyTypeID
)
SELECT @GStatementCreditMainID AS GStatementCreditMainID";
            ExecuteCommand(sql);
            // GCompanyID is not in the SET list, so the company stays as it was set at insert.
            sql = @"CREATE PROCEDURE [dbo].[usp_StatementCreditMainUpdate]
(
	@GStatementCreditMainID uniqueidentifier,
	@StatementCreditNo nvarchar(20),
	@GBranchId uniqueidentifier,
	@StatementTypeCode tinyint,
	@StartDate varchar(10),
	@EndDate nvarchar(10),
	@AccYear int,
	@GCurrencyTypeID uniqueidentifier
)
AS
SET NOCOUNT ON
UPDATE
	[StatementCreditMain]
SET
	[StatementCreditNo] = @StatementCreditNo,
	[GBranchId] = @GBranchId,
	[StatementTypeCode] = @StatementTypeCode,
	[StartDate] = @StartDate,
	[EndDate] = @EndDate,
	[AccYear] = @AccYear,
	[GCurrencyTypeID] = @GCurrencyTypeID
WHERE [GStatementCreditMainID] = @GStatementCreditMainID";
            ExecuteCommand(sql);
        }

        private void StatementCredit()
        {

            // This table has no primary key or foreign key, so duplicate rows and orphaned main
            // IDs are not rejected. The quantity columns are decimal(18, 2), matching the
            // decimal(18, 2) procedure arguments.
            string sql = @"CREATE TABLE [dbo].[StatementCredit](
	[StatementCreditID] [int] IDENTITY(1,1) NOT NULL,
	[GStatementCreditID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GStatementCreditMainID] [uniqueidentifier] NULL,
	[GCustomerGroupID] [uniqueidentifier] NULL,
	[GKalaID] [uniqueidentifier] NULL,
	[PriceArz] [decimal](18, 4) NULL,
	[GCustomerGradeID] [uniqueidentifier] NULL,
	[FromQuantity] [decimal](18, 2) NOT NULL,
	[ToQuantity] [decimal](18, 2) NOT NULL,
	[Price] [decimal](18, 2) NULL,
	[PriceTypeCode] [tinyint] NOT NULL,
	[CreditDays] [int] NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL
) ON [PRIMARY]";
            ExecuteCommand(sql);
            // A table created earlier with decimal(18, 0) quantities gets decimal(18, 2) here too.
            sql = @"ALTER TABLE [dbo].[StatementCredit] ALTER COLUMN [FromQuantity] [decimal](18, 2) NOT NULL
ALTER TABLE [dbo].[StatementCredit] ALTER COLUMN [ToQuantity] [decimal](18, 2) NOT NULL";
            ExecuteCommand(sql);
            // The default fills GStatementCreditID only when an insert omits it.
            // usp_StatementCreditInsert always lists the column, so the caller must supply a
            // value. An explicit NULL does not fall back to the default and is rejected by the NOT
            // NULL column.
            sql = "ALTER TABLE [dbo].[StatementCredit] ADD  CONSTRAINT [DF_StatementCredit_GStatementCreditID]  DEFAULT (newid()) FOR [GStatementCreditID]";
            ExecuteCommand(sql);
            // GCustomerGroupID is not in the column list, so it stays NULL for rows inserted here.
            // PriceArz arrives as decimal(20, 8) but the column keeps 4 decimal places, so
            // 1.23456789 is stored as 1.2346.
            sql = @"CREATE PROCEDURE [dbo].[usp_StatementCreditInsert]
(
    @GStatementCreditMainID uniqueidentifier,
    @GStatementCreditID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @GCustomerGradeID uniqueidentifier,
    @FromQuantity decimal(18, 2),
    @ToQuantity decimal(18, 2),
    @Price decimal(18, 2),
    @PriceArz decimal(20, 8),
    @CreditDays int,
    @PriceTypeCode tinyint,
    @GCompanyID uniqueidentifier
)
AS
SET NOCOUNT ON
INSERT INTO [StatementCredit]
(
	[GStatementCreditID],
	[GStatementCreditMainID],
	[GKalaID],
	[GCustomerGradeID],
	[FromQuantity],
	[ToQuantity],
	[Price],
	[PriceArz],
	[CreditDays],
	[PriceTypeCode],
	[GCompanyID]
) VALUES (
	@GStatementCreditID,
	@GStatementCreditMainID,
	@GKalaID,
	@GCustomerGradeID,
	@FromQuantity,
	@ToQuantity,
	@Price,
	@PriceArz,
	@CreditDays,
	@PriceTypeCode,
	@GCompanyID
)";
            ExecuteCommand(sql);
            // The view yields one row per customer in a grade for each credit line, joined through
            // CustomerToGrade. Credit rows whose GCustomerGradeID is NULL or has no matching
            // CustomerGrade row are dropped by the inner joins.
            sql = @"CREATE VIEW [dbo].[View_StatementCredit]
AS
SELECT Stdm.GBranchId, Stdm.StartDate, Std.GKalaID, Ctg.GCustomerID, GCurrencyTypeID, Ctg.GCustomerGradeID,
    Std.FromQuantity, Std.ToQuantity, Std.Price, Std.PriceTypeCode, Std.PriceArz, Stdm.EndDate, Std.CreditDays
FROM   dbo.StatementCredit AS Std INNER JOIN
	dbo.StatementCreditMain AS Stdm ON Std.GStatementCreditMainID = Stdm.GStatementCreditMainID INNER JOIN
	dbo.CustomerGrade AS CG ON Std.GCustomerGradeID = CG.GCustomerGradeID INNER JOIN
	dbo.CustomerToGrade AS Ctg ON CG.GCustomerGradeID = Ctg.GCustomerGradeID";
            ExecuteCommand(sql);
        }

        private void CustomerGradeResult()
        {
            // TransactionType has no identity column, so each code is given explicitly, as in the
            // inserts at the end of this method.
            string sql = @"CREATE TABLE [dbo].[TransactionType](
	[TransactionTypeCode] [int] NOT NULL,
	[TransactionTypeName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_TransactionType] PRIMARY KEY CLUSTERED
(
	[TransactionTypeCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);
            // TransactionPrice and ClubDiscount hold whole numbers only (scale 0). RegisterDate is
            // a datetime, while TransactionDate is stored as text of up to 10 characters.
            sql = @"CREATE TABLE [dbo].[CustomerGradeResult](
	[CustomerGradeResultId] [bigint] IDENTITY(1,1) NOT NULL,
	[GCustomerGradeResultId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCustomerId] [uniqueidentifier] NULL,
	[GSaleFactorId] [uniqueidentifier] NULL,
	[SaleFactorNo] [nvarchar](10) NULL,
	[TransactionTypeCode] [int] NOT NULL,
	[RegisterDate] [datetime] NOT NULL,
	[TransactionDate] [nvarchar](10) NOT NULL,
	[TransactionPrice] [decimal](18, 0) NOT NULL,
	[ClubDiscount] [decimal](18, 0) NOT NULL,
	[GradeBeforeId] [uniqueidentifier] NULL,
	[GradeAfterId] [uniqueidentifier] NULL,
 CONSTRAINT [PK_CustomerGradeResult] PRIMARY KEY CLUSTERED
(
	[GCustomerGradeResultId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);
            // RegisterDate defaults to the server time of the insert. The foreign key is checked
            // WITH CHECK while the table is still empty, and from then on every row's
            // TransactionTypeCode must already exist in TransactionType.
            sql = @"ALTER TABLE [dbo].[CustomerGradeResult] ADD  CONSTRAINT [DF_CustomerGradeResult_GCustomerGradeResultId]  DEFAULT (newid()) FOR [GCustomerGradeResultId]
ALTER TABLE [dbo].[CustomerGradeResult] ADD  CONSTRAINT [DF_CustomerGradeResult_RegisterDate]  DEFAULT (getdate()) FOR [RegisterDate]
ALTER TABLE [dbo].[CustomerGradeResult]  WITH CHECK ADD  CONSTRAINT [FK_CustomerGradeResult_TransactionType] FOREIGN KEY([TransactionTypeCode])
REFERENCES [dbo].[TransactionType] ([TransactionTypeCode])
ALTER TABLE [dbo].[CustomerGradeResult] CHECK CONSTRAINT [FK_CustomerGradeResult_TransactionType]";
            ExecuteCommand(sql);
            // The meaning of each code is recorded as an MS_Description extended property on the
            // column, in the text given here.
            sql = @"EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'1= Sale, 2=RetSale, 3=KasrGrade' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'CustomerGradeResult', @level2type=N'COLUMN',@level2name=N'TransactionTypeCode'";
            ExecuteCommand(sql);
            // The codes 1, 2 and 3 listed in the description above are seeded here. Each must
            // exist before a CustomerGradeResult row can use it. Running this batch a second time
            // would fail, because TransactionTypeCode is the primary key.
            sql = @"INSERT INTO TransactionType (TransactionTypeCode, TransactionTypeName) VALUES (1, N'فاکتور فروش')
INSERT INTO TransactionType (TransactionTypeCode, TransactionTypeName) VALUES (2, N'فاکتور برگشت از فروش')
INSERT INTO TransactionType (TransactionTypeCode, TransactionTypeName) VALUES (3, N'کاهش گرید مشتری')";
            ExecuteCommand(sql);
        }
    }
}
