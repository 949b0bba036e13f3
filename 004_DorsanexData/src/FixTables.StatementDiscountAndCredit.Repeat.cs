/*
 * Upgrades a SQL Server schema by sending fixed T-SQL text through ExecuteCommand, one batch per
 * call. Each private method handles one table family: it alters or creates tables, then adds
 * defaults and constraints, then creates or alters the procedures and views that use them. Order
 * matters both within and across methods. A column must exist before a procedure names it, and
 * StatementCreditMain must run before StatementCredit because its view joins both tables. The
 * CREATE and ADD statements assume the objects are absent, so a second run of the same method
 * fails at its first such statement.
 */
using System.Data.SqlClient;
using Dorsanex.Core;

namespace Dorsanex.Data
{
	public partial class FixTables
	{
        /// <summary>
        /// Gives discount headers a free-text description and rewrites the header insert and update
        /// procedures so callers can read and write it.
        /// </summary>
        private void StatementDiscountMain()
        {
            // The column is nullable, so existing header rows stay valid with no value supplied.
            // It must be added before the two ALTER PROCEDURE batches below, because SQL Server
            // rejects a procedure that names a missing column of an existing table.
            var CommandText = "ALTER TABLE dbo.StatementDiscountMain ADD StatementDiscountDesc nvarchar(500) NULL";
            this.ExecuteCommand(CommandText);

            // ALTER PROCEDURE must be the first statement in its batch, which is why each
            // procedure goes in its own ExecuteCommand call. The update never touches GCompanyID,
            // so a header keeps the company it was inserted with.
            CommandText = "ALTER PROCEDURE [dbo].[usp_StatementDiscountMainUpdate]\r\n(\r\n\t@GStatementDiscountMainID uniqueidentifier,\r\n\t@StatementDiscountNo nvarchar(20),\r\n\t@GBranchId uniqueidentifier,\r\n\t@StatementTypeCode tinyint,\r\n\t@StartDate nvarchar(10),\r\n\t@EndDate nvarchar(10),\r\n\t@AccYear int,\r\n\t@GCurrencyTypeID uniqueidentifier,\r\n\t@StatementDiscountDesc nvarchar(500)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[StatementDiscountMain]\r\nSET\r\n\t[StatementDiscountNo] = @StatementDiscountNo,\r\n\t[GBranchId] = @GBranchId,\r\n\t[StatementTypeCode] = @StatementTypeCode,\r\n\t[StartDate] = @StartDate,\r\n\t[EndDate] = @EndDate,\r\n\t[AccYear] = @AccYear,\r\n\t[GCurrencyTypeID] = @GCurrencyTypeID,\r\n\t[StatementDiscountDesc] = @StatementDiscountDesc\r\nWHERE [GStatementDiscountMainID] = @GStatementDiscountMainID";
            this.ExecuteCommand(CommandText);

            // The procedure generates the key itself with NEWID and returns it as a one-row result
            // set named GStatementDiscountMainID. Callers read that row to link discount lines to
            // the new header.
            CommandText = "ALTER PROCEDURE [dbo].[usp_StatementDiscountMainInsert]\r\n(\r\n\t@StatementDiscountNo nvarchar(20),\r\n\t@GBranchId uniqueidentifier,\r\n\t@StatementTypeCode tinyint,\r\n\t@StartDate varchar(10),\r\n\t@EndDate nvarchar(10),\r\n\t@AccYear int,\r\n\t@GCompanyID uniqueidentifier,\r\n\t@GCurrencyTypeID uniqueidentifier,\r\n\t@StatementDiscountDesc nvarchar(500)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GStatementDiscountMainID uniqueidentifier\r\nSET @GStatementDiscountMainID = NEWID()\r\nINSERT INTO [StatementDiscountMain] (\r\n\t[GStatementDiscountMainID],\r\n\t[StatementDiscountNo],\r\n\t[GBranchId],\r\n\t[StatementTypeCode],\r\n\t[StartDate],\r\n\t[EndDate],\r\n\t[AccYear],\r\n\t[GCompanyID],\r\n\t[GCurrencyTypeID],\r\n\t[StatementDiscountDesc]\r\n) VALUES (\r\n\t@GStatementDiscountMainID,\r\n\t@StatementDiscountNo,\r\n\t@GBranchId,\r\n\t@StatementTypeCode,\r\n\t@StartDate,\r\n\t@EndDate,\r\n\t@AccYear,\r\n\t@GCompanyID,\r\n\t@GCurrencyTypeID,\r\n\t@StatementDiscountDesc\r\n)\r\nSELECT @GStatementDiscountMainID AS GStatementDiscountMainID";
            this.ExecuteCommand(CommandText);
        }

        /// <summary>
        /// Widens discount lines from customer groups to customer grades. It adds a grade column,
        /// copies group ids into it, and changes the insert procedure so new rows fill both
        /// columns.
        /// </summary>
        private void StatementDiscount()
        {
            // Sets Price to two decimal places. Existing values with more decimals are rounded by
            // the conversion.
            var CommandText = "ALTER TABLE [StatementDiscount] ALTER COLUMN Price decimal(18, 2)";
            this.ExecuteCommand(CommandText);

            CommandText = "ALTER TABLE [StatementDiscount] ADD GCustomerGradeID uniqueidentifier null";
            this.ExecuteCommand(CommandText);

            // GCustomerGroupID becomes nullable, so a line can later carry only a grade. Such a
            // row falls out of View_StatementDiscount, because that view inner-joins on the group
            // column.
            CommandText = "ALTER TABLE [StatementDiscount] ALTER COLUMN GCustomerGroupID uniqueidentifier null";
            this.ExecuteCommand(CommandText);

            // Backfills every existing line so its grade equals its group. For example, a row with
            // group G and no grade gets grade G. The WHERE clause leaves rows that already have a
            // grade untouched.
            CommandText = "UPDATE [StatementDiscount] SET GCustomerGradeID = GCustomerGroupID WHERE GCustomerGradeID IS NULL";
            this.ExecuteCommand(CommandText);

            // The view yields one row per customer in a line's group, through CustomerGroup and
            // Customer2Group. A line whose group has no members yields no rows.
            CommandText = "ALTER VIEW [dbo].[View_StatementDiscount]\r\nAS\r\nSELECT dbo.StatementDiscountMain.GBranchId, dbo.StatementDiscountMain.StartDate, dbo.StatementDiscount.GKalaID, dbo.Customer2Group.GCustomerID, GCurrencyTypeID, dbo.Customer2Group.GCustomerGroupID,\r\n    dbo.StatementDiscount.FromQuantity, dbo.StatementDiscount.ToQuantity, dbo.StatementDiscount.Price, dbo.StatementDiscount.PriceTypeCode, StatementDiscount.PriceArz, StatementDiscountMain.EndDate,\r\n\tdbo.CustomerGroup.GroupName, '' AS GroupCode\r\nFROM dbo.StatementDiscount INNER JOIN\r\n\tdbo.StatementDiscountMain ON dbo.StatementDiscount.GStatementDiscountMainID = dbo.StatementDiscountMain.GStatementDiscountMainID INNER JOIN\r\n\tdbo.CustomerGroup ON dbo.StatementDiscount.GCustomerGroupID = dbo.CustomerGroup.GCustomerGroupID INNER JOIN\r\n\tdbo.Customer2Group ON dbo.CustomerGroup.GCustomerGroupID = dbo.Customer2Group.GCustomerGroupID";
            this.ExecuteCommand(CommandText);

            // Callers still pass only @GCustomerGroupID. The same value is written to both
            // GCustomerGradeID and GCustomerGroupID, which keeps new rows matching the backfill
            // above.
            CommandText = "ALTER PROCEDURE [dbo].[usp_StatementDiscountInsert]\r\n(\r\n    @GStatementDiscountMainID uniqueidentifier,\r\n    @GStatementDiscountID uniqueidentifier,\r\n    @GKalaID uniqueidentifier,\r\n    @GCustomerGroupID uniqueidentifier,\r\n    @FromQuantity decimal(18, 2),\r\n    @ToQuantity decimal(18, 2),\r\n    @Price decimal(18, 2),\r\n    @PriceArz decimal(20, 8),\r\n    @PriceTypeCode tinyint,\r\n    @GCompanyID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nINSERT INTO [StatementDiscount] (\r\n\t[GStatementDiscountID],\r\n\t[GStatementDiscountMainID],\r\n\t[GKalaID],\r\n\t[GCustomerGradeID],\r\n\t[GCustomerGroupID],\r\n\t[FromQuantity],\r\n\t[ToQuantity],\r\n\t[Price],\r\n\t[PriceArz],\r\n\t[PriceTypeCode],\r\n\t[GCompanyID]\r\n) VALUES (\r\n\t@GStatementDiscountID,\r\n\t@GStatementDiscountMainID,\r\n\t@GKalaID,\r\n\t@GCustomerGroupID,\r\n\t@GCustomerGroupID,\r\n\t@FromQuantity,\r\n\t@ToQuantity,\r\n\t@Price,\r\n\t@PriceArz,\r\n\t@PriceTypeCode,\r\n\t@GCompanyID\r\n)";
            this.ExecuteCommand(CommandText);

            // The table holds spreadsheet-style rows keyed by an identity number. GKalaID is
            // required, and the last three columns are NOT NULL text.
            CommandText = "CREATE TABLE [dbo].[StatementDiscountExcel](\r\n\t[StatementDiscountExcelID] [int] IDENTITY(1,1) NOT NULL,\r\n\t[GKalaID] [uniqueidentifier] NOT NULL,\r\n\t[کد کالا] [nvarchar](100) NULL,\r\n\t[نام کالا] [nvarchar](100) NULL,\r\n\t[واحد] [nvarchar](50) NULL,\r\n\t[از مقدار] [nvarchar](50) NOT NULL,\r\n\t[تا مقدار] [nvarchar](50) NOT NULL,\r\n\t[درصد] [nvarchar](50) NOT NULL,\r\n CONSTRAINT [PK_StatementDiscountExcel] PRIMARY KEY CLUSTERED\r\n(\r\n\t[StatementDiscountExcelID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            this.ExecuteCommand(CommandText);

            // These defaults let an insert omit the last three columns. A row given only GKalaID
            // stores 0, 99999 and 0, converted to text because the columns are nvarchar. All three
            // constraints are sent as one batch, which works because ALTER TABLE need not stand
            // alone.
            CommandText = "ALTER TABLE [dbo].[StatementDiscountExcel] ADD  CONSTRAINT [DF_StatementDiscountExcel_از مقدار]  DEFAULT ((0)) FOR [از مقدار]\r\nALTER TABLE [dbo].[StatementDiscountExcel] ADD  CONSTRAINT [DF_StatementDiscountExcel_تا مقدار]  DEFAULT ((99999)) FOR [تا مقدار]\r\nALTER TABLE [dbo].[StatementDiscountExcel] ADD  CONSTRAINT [DF_StatementDiscountExcel_درصد]  DEFAULT ((0)) FOR [درصد]";
            this.ExecuteCommand(CommandText);
        }

        /// <summary>
        /// Creates the header table for credit-term price lists and its insert and update
        /// procedures. It must run before StatementCredit, whose view joins this table.
        /// </summary>
        private void StatementCreditMain()
        {
            // The GUID column is the clustered primary key. StatementCreditMainID is an identity
            // counter outside the key.
            var CommandText = "CREATE TABLE [dbo].[StatementCreditMain](\r\n\t[StatementCreditMainID] [int] IDENTITY(1,1) NOT NULL,\r\n\t[GStatementCreditMainID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GBranchId] [uniqueidentifier] NULL,\r\n\t[StatementCreditNo] [nvarchar](20) NOT NULL,\r\n\t[StatementTypeCode] [tinyint] NOT NULL,\r\n\t[StartDate] [nvarchar](10) NULL,\r\n\t[EndDate] [nvarchar](10) NULL,\r\n\t[AccYear] [int] NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[GCurrencyTypeID] [uniqueidentifier] NULL,\r\n CONSTRAINT [PK_StatementCreditMain] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GStatementCreditMainID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            this.ExecuteCommand(CommandText);

            // The newid default applies only when an insert omits the key. The procedure below
            // always supplies its own value.
            CommandText = "ALTER TABLE [dbo].[StatementCreditMain] ADD  CONSTRAINT [DF_StatementCreditMain_GStatementCreditMainID]  DEFAULT (newid()) FOR [GStatementCreditMainID]";
            this.ExecuteCommand(CommandText);

            // CREATE PROCEDURE must open its batch, so it runs alone. The procedure makes a fresh
            // key with NEWID, inserts the header, and returns the key as a single-row result named
            // GStatementCreditMainID.
            CommandText = "CREATE PROCEDURE [dbo].[usp_StatementCreditMainInsert] (\r\n\t@StatementCreditNo nvarchar(20),\r\n\t@GBranchId uniqueidentifier,\r\n\t@StatementTypeCode tinyint,\r\n\t@StartDate varchar(10),\r\n\t@EndDate nvarchar(10),\r\n\t@AccYear int,\r\n\t@GCompanyID uniqueidentifier,\r\n\t@GCurrencyTypeID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GStatementCreditMainID uniqueidentifier\r\nSET @GStatementCreditMainID = NEWID()\r\nINSERT INTO [StatementCreditMain] (\r\n\t[GStatementCreditMainID],\r\n\t[StatementCreditNo],\r\n\t[GBranchId],\r\n\t[StatementTypeCode],\r\n\t[StartDate],\r\n\t[EndDate],\r\n\t[AccYear],\r\n\t[GCompanyID],\r\n\t[GCurrencyTypeID]\r\n) VALUES (\r\n\t@GStatementCreditMainID,\r\n\t@StatementCreditNo,\r\n\t@GBranchId,\r\n\t@StatementTypeCode,\r\n\t@StartDate,\r\n\t@EndDate,\r\n\t@AccYear,\r\n\t@GCompanyID,\r\n\t@GCurrencyTypeID\r\n)\r\nSELECT @GStatementCreditMainID AS GStatementCreditMainID";
            this.ExecuteCommand(CommandText);

            // Rewrites every editable header field by GUID. GCompanyID is not a parameter, so the
            // company set at insert never changes here.
            CommandText = "CREATE PROCEDURE [dbo].[usp_StatementCreditMainUpdate]\r\n(\r\n\t@GStatementCreditMainID uniqueidentifier,\r\n\t@StatementCreditNo nvarchar(20),\r\n\t@GBranchId uniqueidentifier,\r\n\t@StatementTypeCode tinyint,\r\n\t@StartDate varchar(10),\r\n\t@EndDate nvarchar(10),\r\n\t@AccYear int,\r\n\t@GCurrencyTypeID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[StatementCreditMain]\r\nSET\r\n\t[StatementCreditNo] = @StatementCreditNo,\r\n\t[GBranchId] = @GBranchId,\r\n\t[StatementTypeCode] = @StatementTypeCode,\r\n\t[StartDate] = @StartDate,\r\n\t[EndDate] = @EndDate,\r\n\t[AccYear] = @AccYear,\r\n\t[GCurrencyTypeID] = @GCurrencyTypeID\r\nWHERE [GStatementCreditMainID] = @GStatementCreditMainID";
            this.ExecuteCommand(CommandText);
        }

        /// <summary>
        /// Creates the credit-term line table, its insert procedure, and a view that spreads each
        /// line across the customers holding its grade.
        /// </summary>
        private void StatementCredit()
        {
            // Each line points to a header through GStatementCreditMainID and to a grade through
            // GCustomerGradeID. CreditDays and PriceTypeCode are required. No key or foreign key
            // is declared on this table.
            var CommandText = "CREATE TABLE [dbo].[StatementCredit](\r\n\t[StatementCreditID] [int] IDENTITY(1,1) NOT NULL,\r\n\t[GStatementCreditID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GStatementCreditMainID] [uniqueidentifier] NULL,\r\n\t[GCustomerGroupID] [uniqueidentifier] NULL,\r\n\t[GKalaID] [uniqueidentifier] NULL,\r\n\t[PriceArz] [decimal](18, 4) NULL,\r\n\t[GCustomerGradeID] [uniqueidentifier] NULL,\r\n\t[FromQuantity] [decimal](18, 2) NOT NULL,\r\n\t[ToQuantity] [decimal](18, 2) NOT NULL,\r\n\t[Price] [decimal](18, 2) NULL,\r\n\t[PriceTypeCode] [tinyint] NOT NULL,\r\n\t[CreditDays] [int] NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL\r\n) ON [PRIMARY]";
            this.ExecuteCommand(CommandText);

            // A table created earlier with decimal(18, 0) quantities gets decimal(18, 2) here too.
            CommandText = "ALTER TABLE [dbo].[StatementCredit] ALTER COLUMN [FromQuantity] [decimal](18, 2) NOT NULL\r\nALTER TABLE [dbo].[StatementCredit] ALTER COLUMN [ToQuantity] [decimal](18, 2) NOT NULL";
            this.ExecuteCommand(CommandText);

            // The default fills GStatementCreditID only when an insert leaves the column out.
            CommandText = "ALTER TABLE [dbo].[StatementCredit] ADD  CONSTRAINT [DF_StatementCredit_GStatementCreditID]  DEFAULT (newid()) FOR [GStatementCreditID]";
            this.ExecuteCommand(CommandText);

            // The procedure inserts @GStatementCreditID explicitly, so the column default does not
            // apply. Callers must pass a non-null id, or the NOT NULL column rejects the row.
            // GCustomerGroupID is never written and stays null.
            CommandText = "CREATE PROCEDURE [dbo].[usp_StatementCreditInsert]\r\n(\r\n    @GStatementCreditMainID uniqueidentifier,\r\n    @GStatementCreditID uniqueidentifier,\r\n    @GKalaID uniqueidentifier,\r\n    @GCustomerGradeID uniqueidentifier,\r\n    @FromQuantity decimal(18, 2),\r\n    @ToQuantity decimal(18, 2),\r\n    @Price decimal(18, 2),\r\n    @PriceArz decimal(20, 8),\r\n    @CreditDays int,\r\n    @PriceTypeCode tinyint,\r\n    @GCompanyID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nINSERT INTO [StatementCredit]\r\n(\r\n\t[GStatementCreditID],\r\n\t[GStatementCreditMainID],\r\n\t[GKalaID],\r\n\t[GCustomerGradeID],\r\n\t[FromQuantity],\r\n\t[ToQuantity],\r\n\t[Price],\r\n\t[PriceArz],\r\n\t[CreditDays],\r\n\t[PriceTypeCode],\r\n\t[GCompanyID]\r\n) VALUES (\r\n\t@GStatementCreditID,\r\n\t@GStatementCreditMainID,\r\n\t@GKalaID,\r\n\t@GCustomerGradeID,\r\n\t@FromQuantity,\r\n\t@ToQuantity,\r\n\t@Price,\r\n\t@PriceArz,\r\n\t@CreditDays,\r\n\t@PriceTypeCode,\r\n\t@GCompanyID\r\n)";
            this.ExecuteCommand(CommandText);

            // CREATE VIEW requires StatementCredit, StatementCreditMain, CustomerGrade and
            // CustomerToGrade to exist already. Each line produces one row per customer in
            // CustomerToGrade for its grade, adding CreditDays and the header's dates, branch and
            // currency. Lines with no grade, or grades with no customers, produce no rows.
            CommandText = "CREATE VIEW [dbo].[View_StatementCredit]\r\nAS\r\nSELECT Stdm.GBranchId, Stdm.StartDate, Std.GKalaID, Ctg.GCustomerID, GCurrencyTypeID, Ctg.GCustomerGradeID,\r\n    Std.FromQuantity, Std.ToQuantity, Std.Price, Std.PriceTypeCode, Std.PriceArz, Stdm.EndDate, Std.CreditDays\r\nFROM   dbo.StatementCredit AS Std INNER JOIN\r\n\tdbo.StatementCreditMain AS Stdm ON Std.GStatementCreditMainID = Stdm.GStatementCreditMainID INNER JOIN\r\n\tdbo.CustomerGrade AS CG ON Std.GCustomerGradeID = CG.GCustomerGradeID INNER JOIN\r\n\tdbo.CustomerToGrade AS Ctg ON CG.GCustomerGradeID = Ctg.GCustomerGradeID";
            this.ExecuteCommand(CommandText);

        }

        /// <summary>
        /// Creates the lookup of transaction kinds and the history table that records a customer's
        /// grade before and after each transaction, then seeds the lookup.
        /// </summary>
        private void CustomerGradeResult()
        {
            // TransactionType is created first because the foreign key added below refers to it.
            var CommandText = "CREATE TABLE [dbo].[TransactionType](\r\n\t[TransactionTypeCode] [int] NOT NULL,\r\n\t[TransactionTypeName] [nvarchar](50) NOT NULL,\r\n CONSTRAINT [PK_TransactionType] PRIMARY KEY CLUSTERED\r\n(\r\n\t[TransactionTypeCode] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            this.ExecuteCommand(CommandText);

            // The GUID column is the clustered key. GradeBeforeId and GradeAfterId are nullable,
            // so a row can lack either grade. TransactionDate is stored as ten-character text,
            // while RegisterDate is a datetime.
            CommandText = "CREATE TABLE [dbo].[CustomerGradeResult](\r\n\t[CustomerGradeResultId] [bigint] IDENTITY(1,1) NOT NULL,\r\n\t[GCustomerGradeResultId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GCustomerId] [uniqueidentifier] NULL,\r\n\t[GSaleFactorId] [uniqueidentifier] NULL,\r\n\t[SaleFactorNo] [nvarchar](10) NULL,\r\n\t[TransactionTypeCode] [int] NOT NULL,\r\n\t[RegisterDate] [datetime] NOT NULL,\r\n\t[TransactionDate] [nvarchar](10) NOT NULL,\r\n\t[TransactionPrice] [decimal](18, 0) NOT NULL,\r\n\t[ClubDiscount] [decimal](18, 0) NOT NULL,\r\n\t[GradeBeforeId] [uniqueidentifier] NULL,\r\n\t[GradeAfterId] [uniqueidentifier] NULL,\r\n CONSTRAINT [PK_CustomerGradeResult] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GCustomerGradeResultId] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            this.ExecuteCommand(CommandText);

            // With the defaults, an insert may omit the GUID key and RegisterDate, which then
            // takes the server's current time. WITH CHECK on the empty table leaves the foreign
            // key trusted, and every later row must use a code that exists in TransactionType.
            CommandText = "ALTER TABLE [dbo].[CustomerGradeResult] ADD  CONSTRAINT [DF_CustomerGradeResult_GCustomerGradeResultId]  DEFAULT (newid()) FOR [GCustomerGradeResultId]\r\nALTER TABLE [dbo].[CustomerGradeResult] ADD  CONSTRAINT [DF_CustomerGradeResult_RegisterDate]  DEFAULT (getdate()) FOR [RegisterDate]\r\nALTER TABLE [dbo].[CustomerGradeResult]  WITH CHECK ADD  CONSTRAINT [FK_CustomerGradeResult_TransactionType] FOREIGN KEY([TransactionTypeCode])\r\nREFERENCES [dbo].[TransactionType] ([TransactionTypeCode])\r\nALTER TABLE [dbo].[CustomerGradeResult] CHECK CONSTRAINT [FK_CustomerGradeResult_TransactionType]";
            this.ExecuteCommand(CommandText);

            // Stores a description on the TransactionTypeCode column listing codes 1 to 3. It
            // documents the codes and does not enforce them.
            CommandText = "EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'1= Sale, 2=RetSale, 3=KasrGrade' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'CustomerGradeResult', @level2type=N'COLUMN',@level2name=N'TransactionTypeCode'";
            this.ExecuteCommand(CommandText);

            // Seeds codes 1, 2 and 3 in one batch. Until more codes are added, a
            // CustomerGradeResult insert with any other code, such as 4, fails the foreign key.
            // Running this again fails on the primary key.
            CommandText = "INSERT INTO TransactionType (TransactionTypeCode, TransactionTypeName) VALUES (1, N'فاکتور فروش')\r\nINSERT INTO TransactionType (TransactionTypeCode, TransactionTypeName) VALUES (2, N'فاکتور برگشت از فروش')\r\nINSERT INTO TransactionType (TransactionTypeCode, TransactionTypeName) VALUES (3, N'کاهش گرید مشتری')";
            this.ExecuteCommand(CommandText);
        }
    }
}
