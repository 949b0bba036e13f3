/*
 * Schema-upgrade steps for the sales and inventory database, each one a private method that sends
 * a fixed series of T-SQL batches through ExecuteCommand. Many steps CREATE an object with a stub
 * or early body and then ALTER it to its final shape. On a database that already has the object,
 * the CREATE fails and the ALTER still sets the final definition. Only CustomerGrade reads a
 * result; every other ExecuteCommand return value is ignored, so later batches run whatever
 * earlier ones returned. Some steps depend on others: CustomerToGrade needs CustomerGrade, which
 * is seeded from CustomerGroup, and CustomerToGiftCredit needs GiftCredit.
 */
using System;
using System.Data.SqlClient;

using DORSANEX.CommonLibrary;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Installs the stock-balance procedures. Each returns one Remain value, SUM(Varede) minus
        /// SUM(Sadere) over View_SanadKala for one item, financial year and cutoff date. For
        /// example, receipts of 10 and 5 against an issue of 4 give 11. ISNULL around each SUM
        /// makes an item with no movements return 0 rather than NULL.
        /// </summary>
        private void MojodiKala()
        {
            // First form of the sale-factor balance. Movements whose GOperID is listed in
            // SalefactorOrderStock for the given factor are left out, so stock that factor already
            // issued is not counted against it. A NULL @GInvID means all inventories. OperDate is
            // compared as text, so dates must share one fixed-width format for <= to follow time
            // order.
            string q = "CREATE PROCEDURE [dbo].[usp_GetKalaMojodiForSaleFactor]\r\n(\r\n	@GKalaID uniqueidentifier,\r\n	@GInvID uniqueidentifier,\r\n	@FinancialYear int,\r\n	@OperDate nvarchar(10),\r\n	@GSaleFactorMasterID uniqueidentifier\r\n)\r\nAS\r\nBEGIN\r\n	SELECT OrderStockId INTO #OperIds FROM SalefactorOrderStock WHERE SalefactorId = @GSaleFactorMasterID\r\n	SELECT ISNULL(SUM(Varede), 0) - ISNULL(SUM(Sadere), 0) AS Remain\r\n	FROM View_SanadKala\r\n	WHERE GKalaID = @GKalaID AND (GInvID = @GInvID OR @GInvID IS NULL) AND FinancialYear = @FinancialYear AND OperDate <= @OperDate\r\n			AND GOperID NOT IN (SELECT OrderStockId FROM #OperIds)\r\n	DROP TABLE #OperIds\r\nEND";
            ExecuteCommand(q);

            // Supply balance over every inventory the user @GuCode has in InvUser. Rows for the
            // item, year and date are copied into #SK first, and the inventory and number filters
            // then run on that smaller set. An empty @SefareshNo or @RadyabiNo turns off that
            // filter.
            q = "CREATE PROCEDURE [dbo].[usp_GetKalaMojodiForSupply]\r\n(\r\n	@GKalaID uniqueidentifier,\r\n	@GuCode uniqueidentifier,\r\n	@FinancialYear int,\r\n	@OperDate nvarchar(10),\r\n	@SefareshNo nvarchar(20),\r\n	@RadyabiNo nvarchar(20)\r\n)\r\nAS\r\nBEGIN\r\n	SELECT * INTO #SK FROM View_SanadKala WHERE GKalaID = @GKalaID AND FinancialYear = @FinancialYear AND OperDate <= @OperDate\r\n	SELECT ISNULL(SUM(Varede), 0) - ISNULL(SUM(Sadere), 0) AS Remain\r\n	FROM #SK\r\n	WHERE GInvID IN (SELECT GInvID FROM InvUser WHERE GuCode = @GuCode)\r\n		AND (SefareshNo = @SefareshNo OR @SefareshNo = '')\r\n		AND (RadyabiNo = @RadyabiNo OR @RadyabiNo = '')\r\n	DROP TABLE #SK\r\nEND";
            ExecuteCommand(q);

            // Final supply form. It adds @GInvID and leaves that inventory out of the user's
            // total, so the result is the stock the user holds in their other inventories.
            q = "ALTER PROCEDURE [dbo].[usp_GetKalaMojodiForSupply]\r\n(\r\n	@GKalaID uniqueidentifier,\r\n	@GInvID uniqueidentifier,\r\n	@GuCode uniqueidentifier,\r\n	@FinancialYear int,\r\n	@OperDate nvarchar(10),\r\n	@SefareshNo nvarchar(20),\r\n	@RadyabiNo nvarchar(20)\r\n)\r\nAS\r\nBEGIN\r\n	SELECT * INTO #SK FROM View_SanadKala WHERE GKalaID = @GKalaID AND FinancialYear = @FinancialYear AND OperDate <= @OperDate\r\n	SELECT ISNULL(SUM(Varede), 0) - ISNULL(SUM(Sadere), 0) AS Remain\r\n	FROM #SK\r\n	WHERE GInvID IN (SELECT GInvID FROM InvUser WHERE GuCode = @GuCode)\r\n		AND GInvID <> @GInvID\r\n		AND (SefareshNo = @SefareshNo OR @SefareshNo = '')\r\n		AND (RadyabiNo = @RadyabiNo OR @RadyabiNo = '')\r\n	DROP TABLE #SK\r\nEND";
            ExecuteCommand(q);

            // Final sale-factor form, with the order and tracking-number filters added. NULLs in
            // GOperID and OrderStockId are replaced by a fixed GUID because NOT IN against a list
            // holding a NULL matches no row, which would make Remain 0 whenever a linked stock id
            // was NULL.
            q = "ALTER PROCEDURE [dbo].[usp_GetKalaMojodiForSaleFactor]\r\n(\r\n	@GKalaID uniqueidentifier,\r\n	@GInvID uniqueidentifier,\r\n	@FinancialYear int,\r\n	@OperDate nvarchar(10),\r\n	@SefareshNo nvarchar(20),\r\n	@RadyabiNo nvarchar(20),\r\n	@GSaleFactorMasterID uniqueidentifier\r\n)\r\nAS\r\nBEGIN\r\n	SELECT OrderStockId INTO #OperIds FROM SalefactorOrderStock WHERE ISNULL(SalefactorId, '00000000-0000-0000-0000-000000000000') = @GSaleFactorMasterID\r\n	SELECT * INTO #SK FROM View_SanadKala WHERE GKalaID = @GKalaID AND (ISNULL(GInvID, '00000000-0000-0000-0000-000000000000') = @GInvID OR @GInvID IS NULL) AND FinancialYear = @FinancialYear AND OperDate <= @OperDate\r\n	SELECT ISNULL(SUM(Varede), 0) - ISNULL(SUM(Sadere), 0) AS Remain\r\n	FROM #SK\r\n	WHERE ISNULL(GOperID, '00000000-0000-0000-0000-000000000000') NOT IN (SELECT ISNULL(OrderStockId, '00000000-0000-0000-0000-000000000000') FROM #OperIds)\r\n		AND (SefareshNo = @SefareshNo OR @SefareshNo = '')\r\n		AND (RadyabiNo = @RadyabiNo OR @RadyabiNo = '')\r\n	DROP TABLE #OperIds\r\n	DROP TABLE #SK\r\nEND";
            ExecuteCommand(q);

            // Sale-return balance. It leaves out only the receipt stock document recorded as
            // GRecieptStockId on the given return factor, so the return's own receipt does not
            // count toward the stock it is checked against.
            q = "CREATE PROCEDURE [dbo].[usp_GetKalaMojodiForSaleReturnFactor]\r\n(\r\n	@GKalaID uniqueidentifier,\r\n	@GInvID uniqueidentifier,\r\n	@FinancialYear int,\r\n	@OperDate nvarchar(10),\r\n	@SefareshNo nvarchar(20),\r\n	@RadyabiNo nvarchar(20),\r\n	@GSaleReturnFactorMasterID uniqueidentifier\r\n)\r\nAS\r\nBEGIN\r\n	SELECT * INTO #SK FROM View_SanadKala WHERE GKalaID = @GKalaID AND (ISNULL(GInvID, '00000000-0000-0000-0000-000000000000') = @GInvID OR @GInvID IS NULL) AND FinancialYear = @FinancialYear AND OperDate <= @OperDate\r\n	SELECT ISNULL(SUM(Varede), 0) - ISNULL(SUM(Sadere), 0) AS Remain\r\n	FROM #SK\r\n	WHERE ISNULL(GOperID, '00000000-0000-0000-0000-000000000000') NOT IN (SELECT GRecieptStockId FROM SaleReturnFactorMaster WHERE GSaleReturnFactorMasterID = @GSaleReturnFactorMasterID AND GRecieptStockId IS NOT NULL)\r\n		AND (SefareshNo = @SefareshNo OR @SefareshNo = '')\r\n		AND (RadyabiNo = @RadyabiNo OR @RadyabiNo = '')\r\n	DROP TABLE #SK\r\nEND";
            ExecuteCommand(q);
        }

        /// <summary>
        /// Widens the factor add-on/deduction percent and adds a free-text reason, then redefines
        /// the insert and select procedures so both carry ReasonTitle.
        /// </summary>
        private void SaleFactorElement()
        {
            // decimal(28, 14) holds a percent with 14 decimal places. This lets a percent derived
            // from an amount be stored without the rounding that two decimals would impose.
            string q = "ALTER TABLE SaleFactorElement ALTER COLUMN ElementPercent decimal(28, 14)";
            ExecuteCommand(q);

            q = "ALTER TABLE dbo.SaleFactorElement ADD ReasonTitle nvarchar(100) NULL";
            ExecuteCommand(q);

            // Generates the row GUID inside the procedure and returns it as a one-row result, so
            // the caller gets the new key without passing one in.
            q = "ALTER PROCEDURE [dbo].[usp_SaleFactorElementInsert]\r\n(\r\n    @GSaleFactorMasterID uniqueidentifier,\r\n    @GSaleElementID uniqueidentifier,\r\n    @ElementPrice decimal(18, 0),\r\n    @ElementPercent decimal(28, 14),\r\n    @GCompanyID uniqueidentifier,\r\n    @ReasonTitle nvarchar(100)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GSaleFactorElementID uniqueidentifier\r\nSET @GSaleFactorElementID = NEWID()\r\nINSERT INTO [SaleFactorElement] (\r\n    [GSaleFactorElementID],\r\n    [GSaleFactorMasterID],\r\n    [GSaleElementID],\r\n    [ElementPrice],\r\n    [ElementPercent],\r\n    [GCompanyID],\r\n    [ReasonTitle]\r\n) VALUES (\r\n    @GSaleFactorElementID,\r\n    @GSaleFactorMasterID,\r\n    @GSaleElementID,\r\n    @ElementPrice,\r\n    @ElementPercent,\r\n    @GCompanyID,\r\n    @ReasonTitle\r\n)\r\nSELECT @GSaleFactorElementID AS GSaleFactorElementID";
            ExecuteCommand(q);

            // The RIGHT OUTER JOIN returns every active SaleElement with CalcKindCode below 3,
            // whether or not the factor has a row for it. Elements with no row come back with NULL
            // factor columns, so the caller always receives the full element list in CalcPreority
            // order.
            q = "ALTER PROCEDURE [dbo].[usp_SaleFactorElementSelectBySaleFactorMasterID]\r\n(\r\n	@GSaleFactorMasterID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT SaleFactorElement.SaleFactorElementID, SaleFactorElement.GSaleFactorElementID, SaleFactorElement.GSaleFactorMasterID, SaleFactorElement.ElementPrice, SE.ElementKindCode, SE.ElementCode,\r\n       SE.ElementName, SaleFactorElement.ElementPercent, SE.GSaleElementsID AS GSaleElementID, SE.CalcPreority, SE.OperativeCode, SE.CalcKindCode, SE.IsClub, SaleFactorElement.ReasonTitle\r\nFROM  (SELECT SaleFactorElementID, GSaleFactorElementID, GSaleFactorMasterID, GSaleElementID, ElementPrice, ElementPercent, ReasonTitle\r\n       FROM   dbo.SaleFactorElement AS SaleFactorElement_1\r\n       WHERE  GSaleFactorMasterID = @GSaleFactorMasterID) AS SaleFactorElement RIGHT OUTER JOIN\r\n	dbo.SaleElement AS SE ON SaleFactorElement.GSaleElementID = SE.GSaleElementsID\r\nWHERE SE.Active = 1 AND SE.CalcKindCode < 3\r\nORDER BY SE.CalcPreority";
            ExecuteCommand(q);
        }

        /// <summary>
        /// Creates a second per-factor element table, SaleFactElement, which also links each line
        /// to an accounting document through GSanadId. It adds insert, select and delete-by-factor
        /// procedures for it.
        /// </summary>
        private void SaleFactElement()
        {
            // The percent here is decimal(18, 2), unlike the widened column on SaleFactorElement.
            // The insert procedure's parameter matches this precision.
            string q = "CREATE TABLE [dbo].[SaleFactElement](\r\n	[SaleFactElementID] [int] IDENTITY(1,1) NOT NULL,\r\n	[GSaleFactElementID] [uniqueidentifier] ROWGUIDCOL NOT NULL,\r\n	[GSaleFactorMasterID] [uniqueidentifier] NULL,\r\n	[GSaleElementID] [uniqueidentifier] NULL,\r\n	[ElementPercent] [decimal](18, 2) NULL,\r\n	[ElementPrice] [decimal](18, 0) NULL,\r\n	[GCompanyID] [uniqueidentifier] NULL,\r\n CONSTRAINT [PK_SaleFactElement] PRIMARY KEY CLUSTERED\r\n(\r\n	[SaleFactElementID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(q);

            q = "ALTER TABLE [dbo].[SaleFactElement] ADD  CONSTRAINT [DF_SaleFactElement_GSaleFactElementID]  DEFAULT (newid()) FOR [GSaleFactElementID]";
            ExecuteCommand(q);

            // Added as its own step so the column still reaches a database where the table was
            // created before GSanadId existed.
            q = "ALTER TABLE [dbo].[SaleFactElement] ADD [GSanadId] [uniqueidentifier] NULL";
            ExecuteCommand(q);

            // A stub body whose only job is to make the procedure exist. The ALTER that follows
            // gives the real parameters and body.
            q = "CREATE PROCEDURE [dbo].[usp_SaleFactElementInsert]\r\nAS\r\nSELECT * FROM [dbo].[SaleFactElement]";
            ExecuteCommand(q);

            q = "ALTER PROCEDURE [dbo].[usp_SaleFactElementInsert]\r\n(\r\n    @GSaleFactorMasterID uniqueidentifier,\r\n    @GSaleElementID uniqueidentifier,\r\n    @ElementPrice decimal(18, 0),\r\n    @ElementPercent decimal(18, 2),\r\n    @GSanadId uniqueidentifier,\r\n    @GCompanyID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GSaleFactElementID uniqueidentifier\r\nSET @GSaleFactElementID = NEWID()\r\nINSERT INTO [SaleFactElement] (\r\n    [GSaleFactElementID],\r\n    [GSaleFactorMasterID],\r\n    [GSaleElementID],\r\n    [ElementPrice],\r\n    [ElementPercent],\r\n    [GSanadId],\r\n    [GCompanyID]\r\n) VALUES (\r\n    @GSaleFactElementID,\r\n    @GSaleFactorMasterID,\r\n    @GSaleElementID,\r\n    @ElementPrice,\r\n    @ElementPercent,\r\n    @GSanadId,\r\n    @GCompanyID\r\n)\r\nSELECT @GSaleFactElementID AS GSaleFactElementID";
            ExecuteCommand(q);

            q = "CREATE PROCEDURE [dbo].[usp_SaleFactElementSelectBySaleFactorMasterID]\r\nAS\r\nSELECT * FROM [dbo].[SaleFactElement]";
            ExecuteCommand(q);

            // Returns @GSaleFactorMasterID as a constant column, so element rows with no saved
            // entry still carry the factor id. Only elements with ShowInHesabDocument = 1 are
            // listed, along with the account and sub-detail columns.
            q = "ALTER PROCEDURE [dbo].[usp_SaleFactElementSelectBySaleFactorMasterID]\r\n(\r\n    @GSaleFactorMasterID uniqueidentifier\r\n)\r\nAS\r\nSELECT SFE.SaleFactElementID, SFE.GSaleFactElementID, @GSaleFactorMasterID AS GSaleFactorMasterID, SFE.ElementPrice, SE.ElementKindCode, SE.ElementCode, SE.ElementName, SFE.GSanadId,\r\n	SFE.ElementPercent, SE.GSaleElementsID AS GSaleElementID, SE.CalcPreority, SE.OperativeCode, SE.CalcKindCode, GAccID, GSubDetailID4, GSubDetailID5, GSubDetailID6\r\nFROM   (SELECT SaleFactElementID, GSaleFactElementID, GSaleElementID, GSanadId, ElementPrice, ElementPercent\r\n		FROM   dbo.SaleFactElement\r\n        WHERE  GSaleFactorMasterID = @GSaleFactorMasterID) AS SFE RIGHT OUTER JOIN\r\n			   dbo.SaleElement AS SE ON SFE.GSaleElementID = SE.GSaleElementsID\r\nWHERE  SE.Active = 1 AND SE.CalcKindCode < 3 AND SE.ShowInHesabDocument = 1\r\nORDER BY SE.CalcPreority";
            ExecuteCommand(q);

            // Clears every element row of one factor. This lets a caller delete the old set and
            // insert a new one when a factor is saved again.
            q = "CREATE PROCEDURE [dbo].[usp_SaleFactElementDeleteBySaleFactorMasterID]\r\n(\r\n    @GSaleFactorMasterID uniqueidentifier\r\n)\r\nAS\r\nDELETE FROM [SaleFactElement] WHERE [GSaleFactorMasterID] = @GSaleFactorMasterID";
            ExecuteCommand(q);
        }

        /// <summary>
        /// Makes each customer belong to exactly one group. Existing duplicates must be removed
        /// before the unique index, because CREATE UNIQUE INDEX fails while duplicate keys remain.
        /// </summary>
        private void Customer2Group()
        {
            // Runs only when some customer has more than one row. Each customer keeps the group
            // returned by TOP 1. The whole table is then emptied and refilled with one row per
            // customer, each with a new GCustomer2GroupID.
            string q = "IF EXISTS (SELECT GCustomerID FROM Customer2Group GROUP BY GCustomerID HAVING COUNT(*) > 1)\r\nBEGIN\r\n	SELECT DISTINCT GCustomerID, GC.GCustomerGroupID INTO #CustGrp\r\n	FROM Customer2Group AS CG OUTER APPLY\r\n		(SELECT TOP 1 GCustomerGroupID FROM Customer2Group WHERE GCustomerID = CG.GCustomerID) AS GC\r\n	DELETE FROM Customer2Group\r\n	INSERT INTO Customer2Group (GCustomer2GroupID, GCustomerGroupID, GCustomerID)\r\n	SELECT NEWID(), GCustomerGroupID, GCustomerID FROM #CustGrp\r\nEND";
            ExecuteCommand(q);

            // With IGNORE_DUP_KEY = ON, a later insert that repeats a GCustomerID is discarded
            // with a warning instead of failing the whole statement.
            q = "CREATE UNIQUE NONCLUSTERED INDEX IX_Customer2Group ON dbo.Customer2Group\r\n	(\r\n	GCustomerID\r\n	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(q);
        }

        /// <summary>
        /// Builds the loyalty-grade table and seeds it from the customer groups. Later column
        /// additions are separate statements, so they also reach a table created earlier.
        /// </summary>
        private void CustomerGrade()
        {
            // A probe query. If it fails, the table is missing or lacks LastUpdatedDate, and the
            // old grade tables are dropped so the CREATE below builds the current layout.
            string q = "SELECT * FROM CustomerGrade ORDER BY LastUpdatedDate";
            if (!ExecuteCommand(q))
            {
                // CustomerToGrade is dropped before CustomerGrade because its foreign key
                // references CustomerGrade.
                q = "DROP TABLE [dbo].[CustomerToGrade]";
                ExecuteCommand(q);

                q = "DROP TABLE [dbo].[CustomerGrade]";
                ExecuteCommand(q);
            }

            q = "CREATE TABLE [dbo].[CustomerGrade](\r\n	[GCustomerGradeID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n	[CustomerGradeID] [int] IDENTITY(1,1) NOT NULL,\r\n	[GradeCode] [nvarchar](10) NOT NULL,\r\n	[GradeName] [nvarchar](100) NOT NULL,\r\n	[FromPrice] [decimal](18, 0) NOT NULL,\r\n	[ToPrice] [decimal](18, 0) NOT NULL,\r\n	[ClubPercent] [decimal](5, 2) NOT NULL,\r\n	[DaysForKasr] [int] NOT NULL,\r\n	[BuyPrice] [decimal](18, 0) NOT NULL,\r\n	[KasrPercent] [decimal](5, 2) NOT NULL,\r\n	[GCreatedBy] [uniqueidentifier] NOT NULL,\r\n	[CreatedDate] [nvarchar](10) NOT NULL,\r\n	[GLastUpdatedBy] [uniqueidentifier] NULL,\r\n	[LastUpdatedDate] [nvarchar](10) NULL,\r\n CONSTRAINT [PK_CustomerGrade] PRIMARY KEY CLUSTERED\r\n(\r\n	[GCustomerGradeID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(q);

            q = "ALTER TABLE [dbo].[CustomerGrade] ADD CONSTRAINT [DF_CustomerGrade_GCustomerGradeID]  DEFAULT (newid()) FOR [GCustomerGradeID]";
            ExecuteCommand(q);

            // Nullable and left unset by the seed insert below, so seeded grades start with
            // ChangeGrade NULL.
            q = "ALTER TABLE [dbo].[CustomerGrade] ADD ChangeGrade bit NULL";
            ExecuteCommand(q);

            // Seeds only an empty table, one grade per CustomerGroup row. Each grade reuses the
            // group's GUID as GCustomerGradeID and the group number as its code. It gets a price
            // range of 0 to 19999999, zero percents, the admin user as creator and the current
            // date from AHelper.ToShamsi. Reusing the GUID is what lets CustomerToGrade map group
            // memberships straight to grades.
            q = "IF NOT EXISTS (SELECT TOP 1 1 FROM [dbo].[CustomerGrade])\r\nBEGIN\r\n	INSERT INTO [dbo].[CustomerGrade] ([GCustomerGradeID], [GradeCode], [GradeName], [FromPrice], [ToPrice], [ClubPercent], [DaysForKasr], [BuyPrice], [KasrPercent], [GCreatedBy], [CreatedDate], [GLastUpdatedBy], [LastUpdatedDate])\r\n	SELECT GCustomerGroupID, CustomerGroupID, [GroupName], 0, 19999999, 0, 0, 0, 0, (SELECT GuCode FROM TUA_User WHERE [uID] = 'admin'), '" + AHelper.ToShamsi(DateTime.Now) + "', NULL, NULL\r\n    FROM [CustomerGroup]\r\nEND";
            ExecuteCommand(q);

            // Because the new columns are NOT NULL with defaults, existing rows are filled in:
            // LoyalSave 1, WalletSave 0 and ExpireDays 0.
            q = "ALTER TABLE dbo.CustomerGrade ADD\r\n	LoyalSave bit NOT NULL CONSTRAINT DF_CustomerGrade_LoyalSave DEFAULT 1,\r\n	WalletSave bit NOT NULL CONSTRAINT DF_CustomerGrade_WalletSave DEFAULT 0,\r\n	ExpireDays int NOT NULL CONSTRAINT DF_CustomerGrade_ExpireDays DEFAULT 0";
            ExecuteCommand(q);

            q = "ALTER TABLE dbo.CustomerGrade ADD GBranchId uniqueidentifier NULL";
            ExecuteCommand(q);
        }

        /// <summary>
        /// Links each customer to one grade, exposes the link with customer and grade details
        /// through a view, and fills it from the existing group memberships.
        /// </summary>
        private void CustomerToGrade()
        {
            string q = "CREATE TABLE [dbo].[CustomerToGrade](\r\n	[GCustomerToGradeID] [uniqueidentifier] ROWGUIDCOL NOT NULL,\r\n	[CustomerToGradeID] [int] IDENTITY(1,1) NOT NULL,\r\n	[GCustomerGradeID] [uniqueidentifier] NOT NULL,\r\n	[GCustomerID] [uniqueidentifier] NOT NULL,\r\n	[CreatedDate] [datetime] NOT NULL,\r\n CONSTRAINT [PK_CustomerToGrade] PRIMARY KEY CLUSTERED\r\n(\r\n	[GCustomerToGradeID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(q);

            // The foreign key requires every GCustomerGradeID to exist in CustomerGrade, so this
            // step works only after CustomerGrade is created. CreatedDate here is a datetime set
            // by getdate(), unlike the text dates on CustomerGrade.
            q = "ALTER TABLE [dbo].[CustomerToGrade] ADD  CONSTRAINT [DF_CustomerToGrade_GCustomerToGradeID]  DEFAULT (newid()) FOR [GCustomerToGradeID]\r\nALTER TABLE [dbo].[CustomerToGrade] ADD  CONSTRAINT [DF_CustomerToGrade_CreatedDate]  DEFAULT (getdate()) FOR [CreatedDate]\r\nALTER TABLE [dbo].[CustomerToGrade]  WITH CHECK ADD  CONSTRAINT [FK_CustomerToGrade_CustomerGrade] FOREIGN KEY([GCustomerGradeID])\r\nREFERENCES [dbo].[CustomerGrade] ([GCustomerGradeID])\r\nALTER TABLE [dbo].[CustomerToGrade] CHECK CONSTRAINT [FK_CustomerToGrade_CustomerGrade]";
            ExecuteCommand(q);

            // A unique index on GCustomerID with IGNORE_DUP_KEY keeps one grade per customer. A
            // second assignment for the same customer is dropped rather than raising an error.
            q = "CREATE UNIQUE NONCLUSTERED INDEX IX_CustomerToGrade ON dbo.CustomerToGrade\r\n	(\r\n	GCustomerID\r\n	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(q);

            // INNER JOINs mean a link whose customer or grade row is missing does not appear in
            // the view. The ALTER that follows adds Credit and Mobile to the same view.
            q = "CREATE View dbo.View_CustomerToGrade\r\nAS\r\nSELECT CTG.*, Cst.CustNo, Cst.CustName, Cst.EshterakNo, CG.GradeName\r\nFROM dbo.CustomerToGrade AS CTG INNER JOIN\r\n    dbo.tblCustomer AS Cst ON CTG.GCustomerID = Cst.GCustomerID INNER JOIN\r\n    dbo.CustomerGrade AS CG ON CTG.GCustomerGradeID = CG.GCustomerGradeID";
            ExecuteCommand(q);

            q = "ALTER View dbo.View_CustomerToGrade\r\nAS\r\nSELECT CTG.*, Cst.CustNo, Cst.CustName, Cst.EshterakNo, CG.GradeName, Cst.Credit, Cst.Mobile\r\nFROM dbo.CustomerToGrade AS CTG INNER JOIN\r\n    dbo.tblCustomer AS Cst ON CTG.GCustomerID = Cst.GCustomerID INNER JOIN\r\n    dbo.CustomerGrade AS CG ON CTG.GCustomerGradeID = CG.GCustomerGradeID";
            ExecuteCommand(q);

            // Runs only on an empty table. It copies each Customer2Group row whose group GUID is
            // also a grade GUID, which holds for grades seeded from groups. Customers in other
            // groups get no grade row.
            q = "IF NOT EXISTS (SELECT TOP  1 1 FROM [CustomerToGrade])\r\n	INSERT INTO [dbo].[CustomerToGrade] ([GCustomerGradeID], [GCustomerID])\r\n			SELECT [GCustomerGroupID], [GCustomerID]\r\n			FROM Customer2Group\r\n			WHERE [GCustomerGroupID] IN (SELECT GCustomerGradeID FROM [CustomerGrade])";
            ExecuteCommand(q);
        }

        /// <summary>
        /// Creates the gift-credit definition table, holding an amount, an expiry in days, a status
        /// code and approval fields. Its row GUID gets a newid() default.
        /// </summary>
        private void GiftCredit()
        {
            string q = "CREATE TABLE [dbo].[GiftCredit](\r\n	[GGiftCreditID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n	[GiftCreditID] [int] IDENTITY(1,1) NOT NULL,\r\n	[GiftCreditCode] [nvarchar](10) NOT NULL,\r\n	[GiftCreditName] [nvarchar](100) NOT NULL,\r\n	[GiftCreditPrice] [decimal](18, 0) NOT NULL,\r\n	[ExpireDays] [int] NOT NULL,\r\n	[GiftCreditDescript] [nvarchar](500) NULL,\r\n	[GiftCreditStatusCode] [int] NOT NULL,\r\n	[GCreatedBy] [uniqueidentifier] NOT NULL,\r\n	[CreatedDate] [nvarchar](10) NOT NULL,\r\n	[GLastUpdatedBy] [uniqueidentifier] NULL,\r\n	[LastUpdatedDate] [nvarchar](10) NULL,\r\n	[GOkBy] [uniqueidentifier] NULL,\r\n	[OkDate] [nvarchar](10) NULL,\r\n CONSTRAINT [PK_GiftCredit] PRIMARY KEY CLUSTERED\r\n(\r\n	[GGiftCreditID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(q);

            q = "ALTER TABLE [dbo].[GiftCredit] ADD  CONSTRAINT [DF_GiftCredit_GGiftCreditID]  DEFAULT (newid()) FOR [GGiftCreditID]";
            ExecuteCommand(q);
        }

        /// <summary>
        /// Links customers to gift credits in the same way as CustomerToGrade. It needs GiftCredit
        /// to exist first for the foreign key and the view.
        /// </summary>
        private void CustomerToGiftCredit()
        {
            string q = "CREATE TABLE [dbo].[CustomerToGiftCredit](\r\n	[GCustomerToGiftCreditID] [uniqueidentifier] ROWGUIDCOL NOT NULL,\r\n	[CustomerToGiftCreditID] [int] IDENTITY(1,1) NOT NULL,\r\n	[GGiftCreditID] [uniqueidentifier] NOT NULL,\r\n	[GCustomerID] [uniqueidentifier] NOT NULL,\r\n	[CreatedDate] [datetime] NOT NULL,\r\n CONSTRAINT [PK_CustomerToGiftCredit] PRIMARY KEY CLUSTERED\r\n(\r\n	[GCustomerToGiftCreditID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(q);

            q = "ALTER TABLE [dbo].[CustomerToGiftCredit] ADD  CONSTRAINT [DF_CustomerToGiftCredit_GCustomerToGiftCreditID]  DEFAULT (newid()) FOR [GCustomerToGiftCreditID]\r\nALTER TABLE [dbo].[CustomerToGiftCredit] ADD  CONSTRAINT [DF_CustomerToGiftCredit_CreatedDate]  DEFAULT (getdate()) FOR [CreatedDate]\r\nALTER TABLE [dbo].[CustomerToGiftCredit]  WITH CHECK ADD  CONSTRAINT [FK_CustomerToGiftCredit_GiftCredit] FOREIGN KEY([GGiftCreditID])\r\nREFERENCES [dbo].[GiftCredit] ([GGiftCreditID])\r\nALTER TABLE [dbo].[CustomerToGiftCredit] CHECK CONSTRAINT [FK_CustomerToGiftCredit_GiftCredit]";
            ExecuteCommand(q);

            // The unique index on GCustomerID lets a customer hold only one gift credit row.
            // Because IGNORE_DUP_KEY is on, another assignment for the same customer is silently
            // discarded.
            q = "CREATE UNIQUE NONCLUSTERED INDEX IX_CustomerToGiftCredit ON dbo.CustomerToGiftCredit\r\n	(\r\n	GCustomerID\r\n	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(q);

            // The view joins customer and gift-credit names. The ALTER that follows redefines it
            // to add Credit and Mobile, on both new and existing databases.
            q = "CREATE View dbo.View_CustomerToGiftCredit\r\nAS\r\nSELECT CTG.*, Cst.CustNo, Cst.CustName, Cst.EshterakNo, CG.GiftCreditName\r\nFROM dbo.CustomerToGiftCredit AS CTG INNER JOIN\r\n    dbo.tblCustomer AS Cst ON CTG.GCustomerID = Cst.GCustomerID INNER JOIN\r\n    dbo.GiftCredit AS CG ON CTG.GGiftCreditID = CG.GGiftCreditID";
            ExecuteCommand(q);

            q = "ALTER View dbo.View_CustomerToGiftCredit\r\nAS\r\nSELECT CTG.*, Cst.CustNo, Cst.CustName, Cst.EshterakNo, CG.GiftCreditName, Cst.Credit, Cst.Mobile\r\nFROM dbo.CustomerToGiftCredit AS CTG INNER JOIN\r\n    dbo.tblCustomer AS Cst ON CTG.GCustomerID = Cst.GCustomerID INNER JOIN\r\n    dbo.GiftCredit AS CG ON CTG.GGiftCreditID = CG.GGiftCreditID";
            ExecuteCommand(q);
        }
    }
}
