/*
 * Brings a SQL Server schema up to date for item stock balances, sale factor elements, customer
 * groups and grades, and gift credits. It builds T-SQL text and passes each statement to
 * ExecuteCommand. Within a method, tables and procedures are usually created first, then re-issued
 * with ALTER to their full definition, then given constraints, indexes, extra columns and seed
 * rows. The methods pass nothing to one another except database objects. CustomerGrade must run
 * before CustomerToGrade, and GiftCredit before CustomerToGiftCredit, because the later tables
 * hold foreign keys to the earlier ones and CustomerToGrade's seed matches ids copied into
 * CustomerGrade.
 */
using System;
using Dorsanex.Data;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void MojodiKala()
        {
            string sql = "CREATE PROCEDURE [dbo].[usp_GetKalaMojodiForSaleFactor]\r\n";
            sql += "(\r\n";
            sql += "	@GKalaID uniqueidentifier,\r\n";
            sql += "	@GInvID uniqueidentifier,\r\n";
            sql += "	@FinancialYear int,\r\n";
            sql += "	@OperDate nvarchar(10),\r\n";
            sql += "	@GSaleFactorMasterID uniqueidentifier\r\n";
            sql += ")\r\n";
            sql += "AS\r\n";
            sql += "BEGIN\r\n";
            // The stock operations linked to this sale factor are collected first and left out of
            // the sum below. That way the factor's own stock movements do not reduce the balance
            // reported for it.
            sql += "	SELECT OrderStockId INTO #OperIds FROM SalefactorOrderStock WHERE SalefactorId = @GSaleFactorMasterID\r\n";
            sql += "	SELECT ISNULL(SUM(Varede), 0) - ISNULL(SUM(Sadere), 0) AS Remain\r\n";
            sql += "	FROM View_SanadKala\r\n";
            // Passing @GInvID as NULL removes the inventory condition, so every inventory counts.
            // OperDate is nvarchar(10) and compared with <= as text, so the cutoff is correct only
            // when stored and passed dates share one fixed-width format.
            sql += "	WHERE GKalaID = @GKalaID AND (GInvID = @GInvID OR @GInvID IS NULL) AND FinancialYear = @FinancialYear AND OperDate <= @OperDate\r\n";
            sql += "			AND GOperID NOT IN (SELECT OrderStockId FROM #OperIds)\r\n";
            sql += "	DROP TABLE #OperIds\r\n";
            sql += "END";
            ExecuteCommand(sql);

            // Counts only inventories linked to @GuCode through InvUser. The view rows for the
            // item, year and date are first copied into #SK, so the inventory, SefareshNo and
            // RadyabiNo filters run on that smaller set.
            sql = "CREATE PROCEDURE [dbo].[usp_GetKalaMojodiForSupply]\r\n";
            sql += "(\r\n";
            sql += "	@GKalaID uniqueidentifier,\r\n";
            sql += "	@GuCode uniqueidentifier,\r\n";
            sql += "	@FinancialYear int,\r\n";
            sql += "	@OperDate nvarchar(10),\r\n";
            sql += "	@SefareshNo nvarchar(20),\r\n";
            sql += "	@RadyabiNo nvarchar(20)\r\n";
            sql += ")\r\n";
            sql += "AS\r\n";
            sql += "BEGIN\r\n";
            sql += "	SELECT * INTO #SK FROM View_SanadKala WHERE GKalaID = @GKalaID AND FinancialYear = @FinancialYear AND OperDate <= @OperDate\r\n";
            sql += "	SELECT ISNULL(SUM(Varede), 0) - ISNULL(SUM(Sadere), 0) AS Remain\r\n";
            sql += "	FROM #SK\r\n";
            sql += "	WHERE GInvID IN (SELECT GInvID FROM InvUser WHERE GuCode = @GuCode)\r\n";
            // An empty @SefareshNo or @RadyabiNo removes that condition. A NULL parameter instead
            // matches no row, so Remain comes back 0.
            sql += "		AND (SefareshNo = @SefareshNo OR @SefareshNo = '')\r\n";
            sql += "		AND (RadyabiNo = @RadyabiNo OR @RadyabiNo = '')\r\n";
            sql += "	DROP TABLE #SK\r\n";
            sql += "END";
            ExecuteCommand(sql);

            // The final definition adds @GInvID and leaves that inventory out of the user's
            // inventories. A user linked to inventories A, B and C who passes A gets the balance
            // of B and C. With @GInvID NULL, the <> test is unknown for every row and Remain is 0.
            sql = "ALTER PROCEDURE [dbo].[usp_GetKalaMojodiForSupply]\r\n";
            sql += "(\r\n";
            sql += "	@GKalaID uniqueidentifier,\r\n";
            sql += "	@GInvID uniqueidentifier,\r\n";
            sql += "	@GuCode uniqueidentifier,\r\n";
            sql += "	@FinancialYear int,\r\n";
            sql += "	@OperDate nvarchar(10),\r\n";
            sql += "	@SefareshNo nvarchar(20),\r\n";
            sql += "	@RadyabiNo nvarchar(20)\r\n";
            sql += ")\r\n";
            sql += "AS\r\n";
            sql += "BEGIN\r\n";
            sql += "	SELECT * INTO #SK FROM View_SanadKala WHERE GKalaID = @GKalaID AND FinancialYear = @FinancialYear AND OperDate <= @OperDate\r\n";
            sql += "	SELECT ISNULL(SUM(Varede), 0) - ISNULL(SUM(Sadere), 0) AS Remain\r\n";
            sql += "	FROM #SK\r\n";
            sql += "	WHERE GInvID IN (SELECT GInvID FROM InvUser WHERE GuCode = @GuCode)\r\n";
            sql += "		AND GInvID <> @GInvID\r\n";
            sql += "		AND (SefareshNo = @SefareshNo OR @SefareshNo = '')\r\n";
            sql += "		AND (RadyabiNo = @RadyabiNo OR @RadyabiNo = '')\r\n";
            sql += "	DROP TABLE #SK\r\n";
            sql += "END";
            ExecuteCommand(sql);

            // The final definition adds the SefareshNo and RadyabiNo filters and stages the item's
            // view rows in #SK, the same way the supply procedure does.
            sql = "ALTER PROCEDURE [dbo].[usp_GetKalaMojodiForSaleFactor]\r\n";
            sql += "(\r\n";
            sql += "	@GKalaID uniqueidentifier,\r\n";
            sql += "	@GInvID uniqueidentifier,\r\n";
            sql += "	@FinancialYear int,\r\n";
            sql += "	@OperDate nvarchar(10),\r\n";
            sql += "	@SefareshNo nvarchar(20),\r\n";
            sql += "	@RadyabiNo nvarchar(20),\r\n";
            sql += "	@GSaleFactorMasterID uniqueidentifier\r\n";
            sql += ")\r\n";
            sql += "AS\r\n";
            sql += "BEGIN\r\n";
            sql += "	SELECT OrderStockId INTO #OperIds FROM SalefactorOrderStock WHERE ISNULL(SalefactorId, '00000000-0000-0000-0000-000000000000') = @GSaleFactorMasterID\r\n";
            sql += "	SELECT * INTO #SK FROM View_SanadKala WHERE GKalaID = @GKalaID AND (ISNULL(GInvID, '00000000-0000-0000-0000-000000000000') = @GInvID OR @GInvID IS NULL) AND FinancialYear = @FinancialYear AND OperDate <= @OperDate\r\n";
            sql += "	SELECT ISNULL(SUM(Varede), 0) - ISNULL(SUM(Sadere), 0) AS Remain\r\n";
            sql += "	FROM #SK\r\n";
            // Both sides of NOT IN go through ISNULL. A NULL in the subquery list would make NOT
            // IN unknown for every row and empty the sum, and a NULL GOperID could never satisfy
            // NOT IN on its own.
            sql += "	WHERE ISNULL(GOperID, '00000000-0000-0000-0000-000000000000') NOT IN (SELECT ISNULL(OrderStockId, '00000000-0000-0000-0000-000000000000') FROM #OperIds)\r\n";
            sql += "		AND (SefareshNo = @SefareshNo OR @SefareshNo = '')\r\n";
            sql += "		AND (RadyabiNo = @RadyabiNo OR @RadyabiNo = '')\r\n";
            sql += "	DROP TABLE #OperIds\r\n";
            sql += "	DROP TABLE #SK\r\n";
            sql += "END";
            ExecuteCommand(sql);

            // Leaves out the receipt stock operation recorded on the given sale return factor, so
            // the return's own receipt does not count in the balance.
            sql = "CREATE PROCEDURE [dbo].[usp_GetKalaMojodiForSaleReturnFactor]\r\n";
            sql += "(\r\n";
            sql += "	@GKalaID uniqueidentifier,\r\n";
            sql += "	@GInvID uniqueidentifier,\r\n";
            sql += "	@FinancialYear int,\r\n";
            sql += "	@OperDate nvarchar(10),\r\n";
            sql += "	@SefareshNo nvarchar(20),\r\n";
            sql += "	@RadyabiNo nvarchar(20),\r\n";
            sql += "	@GSaleReturnFactorMasterID uniqueidentifier\r\n";
            sql += ")\r\n";
            sql += "AS\r\n";
            sql += "BEGIN\r\n";
            sql += "	SELECT * INTO #SK FROM View_SanadKala WHERE GKalaID = @GKalaID AND (ISNULL(GInvID, '00000000-0000-0000-0000-000000000000') = @GInvID OR @GInvID IS NULL) AND FinancialYear = @FinancialYear AND OperDate <= @OperDate\r\n";
            sql += "	SELECT ISNULL(SUM(Varede), 0) - ISNULL(SUM(Sadere), 0) AS Remain\r\n";
            sql += "	FROM #SK\r\n";
            // IS NOT NULL keeps a missing GRecieptStockId out of the NOT IN list. A return without
            // a receipt gives an empty list, and every row of the item then counts.
            sql += "	WHERE ISNULL(GOperID, '00000000-0000-0000-0000-000000000000') NOT IN (SELECT GRecieptStockId FROM SaleReturnFactorMaster WHERE GSaleReturnFactorMasterID = @GSaleReturnFactorMasterID AND GRecieptStockId IS NOT NULL)\r\n";
            sql += "		AND (SefareshNo = @SefareshNo OR @SefareshNo = '')\r\n";
            sql += "		AND (RadyabiNo = @RadyabiNo OR @RadyabiNo = '')\r\n";
            sql += "	DROP TABLE #SK\r\n";
            sql += "END";
            ExecuteCommand(sql);
        }

        private void SaleFactorElement()
        {
            string sql = "ALTER TABLE SaleFactorElement ALTER COLUMN ElementPercent decimal(28, 14)";
            ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.SaleFactorElement ADD ReasonTitle nvarchar(100) NULL";
            ExecuteCommand(sql);

            sql = "ALTER PROCEDURE [dbo].[usp_SaleFactorElementInsert]\r\n";
            sql += "(\r\n";
            sql += "    @GSaleFactorMasterID uniqueidentifier,\r\n";
            sql += "    @GSaleElementID uniqueidentifier,\r\n";
            sql += "    @ElementPrice decimal(18, 0),\r\n";
            sql += "    @ElementPercent decimal(28, 14),\r\n";
            sql += "    @GCompanyID uniqueidentifier,\r\n";
            sql += "    @ReasonTitle nvarchar(100)\r\n";
            sql += ")\r\n";
            sql += "AS\r\n";
            sql += "SET NOCOUNT ON\r\n";
            // The key is generated inside the procedure and returned as a one-row result set, so
            // the caller reads the new GSaleFactorElementID from the query result. SET NOCOUNT ON
            // keeps the insert's row-count message out of that output.
            sql += "DECLARE @GSaleFactorElementID uniqueidentifier\r\n";
            sql += "SET @GSaleFactorElementID = NEWID()\r\n";
            sql += "INSERT INTO [SaleFactorElement] (\r\n";
            sql += "    [GSaleFactorElementID],\r\n";
            sql += "    [GSaleFactorMasterID],\r\n";
            sql += "    [GSaleElementID],\r\n";
            sql += "    [ElementPrice],\r\n";
            sql += "    [ElementPercent],\r\n";
            sql += "    [GCompanyID],\r\n";
            sql += "    [ReasonTitle]\r\n";
            sql += ") VALUES (\r\n";
            sql += "    @GSaleFactorElementID,\r\n";
            sql += "    @GSaleFactorMasterID,\r\n";
            sql += "    @GSaleElementID,\r\n";
            sql += "    @ElementPrice,\r\n";
            sql += "    @ElementPercent,\r\n";
            sql += "    @GCompanyID,\r\n";
            sql += "    @ReasonTitle\r\n";
            sql += ")\r\n";
            sql += "SELECT @GSaleFactorElementID AS GSaleFactorElementID";
            ExecuteCommand(sql);

            sql = "ALTER PROCEDURE [dbo].[usp_SaleFactorElementSelectBySaleFactorMasterID]\r\n";
            sql += "(\r\n";
            sql += "	@GSaleFactorMasterID uniqueidentifier\r\n";
            sql += ")\r\n";
            sql += "AS\r\n";
            sql += "SET NOCOUNT ON\r\n";
            sql += "SELECT SaleFactorElement.SaleFactorElementID, SaleFactorElement.GSaleFactorElementID, SaleFactorElement.GSaleFactorMasterID, SaleFactorElement.ElementPrice, SE.ElementKindCode, SE.ElementCode,\r\n";
            sql += "       SE.ElementName, SaleFactorElement.ElementPercent, SE.GSaleElementsID AS GSaleElementID, SE.CalcPreority, SE.OperativeCode, SE.CalcKindCode, SE.IsClub, SaleFactorElement.ReasonTitle\r\n";
            sql += "FROM  (SELECT SaleFactorElementID, GSaleFactorElementID, GSaleFactorMasterID, GSaleElementID, ElementPrice, ElementPercent, ReasonTitle\r\n";
            sql += "       FROM   dbo.SaleFactorElement AS SaleFactorElement_1\r\n";
            // The factor's rows are filtered inside the derived table and then RIGHT OUTER JOINed
            // to SaleElement. This returns every active SaleElement with CalcKindCode below 3,
            // with NULL factor columns, including GSaleFactorMasterID, where the factor has no row
            // for that element. The outer WHERE tests only SE columns, so it does not turn the
            // join into an inner join.
            sql += "       WHERE  GSaleFactorMasterID = @GSaleFactorMasterID) AS SaleFactorElement RIGHT OUTER JOIN\r\n";
            sql += "	dbo.SaleElement AS SE ON SaleFactorElement.GSaleElementID = SE.GSaleElementsID\r\n";
            sql += "WHERE SE.Active = 1 AND SE.CalcKindCode < 3\r\n";
            sql += "ORDER BY SE.CalcPreority";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates a second per-factor element table whose rows also carry a GSanadId. Its
        /// ElementPercent stays decimal(18, 2). The insert and select procedures are first created
        /// as placeholders that select the whole table and then altered, so the ALTER text is the
        /// definition the database ends up with.
        /// </summary>
        private void SaleFactElement()
        {
            string sql = "CREATE TABLE [dbo].[SaleFactElement](\r\n";
            sql += "	[SaleFactElementID] [int] IDENTITY(1,1) NOT NULL,\r\n";
            sql += "	[GSaleFactElementID] [uniqueidentifier] ROWGUIDCOL NOT NULL,\r\n";
            sql += "	[GSaleFactorMasterID] [uniqueidentifier] NULL,\r\n";
            sql += "	[GSaleElementID] [uniqueidentifier] NULL,\r\n";
            sql += "	[ElementPercent] [decimal](18, 2) NULL,\r\n";
            sql += "	[ElementPrice] [decimal](18, 0) NULL,\r\n";
            sql += "	[GCompanyID] [uniqueidentifier] NULL,\r\n";
            sql += " CONSTRAINT [PK_SaleFactElement] PRIMARY KEY CLUSTERED\r\n";
            sql += "(\r\n";
            sql += "	[SaleFactElementID] ASC\r\n";
            sql += ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]\r\n";
            sql += ") ON [PRIMARY]";
            ExecuteCommand(sql);

            // The NEWID default fills GSaleFactElementID only when an insert omits it.
            // usp_SaleFactElementInsert supplies its own generated value.
            sql = "ALTER TABLE [dbo].[SaleFactElement] ADD  CONSTRAINT [DF_SaleFactElement_GSaleFactElementID]  DEFAULT (newid()) FOR [GSaleFactElementID]";
            ExecuteCommand(sql);

            sql = "ALTER TABLE [dbo].[SaleFactElement] ADD [GSanadId] [uniqueidentifier] NULL";
            ExecuteCommand(sql);

            sql = "CREATE PROCEDURE [dbo].[usp_SaleFactElementInsert]\r\n";
            sql += "AS\r\n";
            sql += "SELECT * FROM [dbo].[SaleFactElement]";
            ExecuteCommand(sql);

            sql = "ALTER PROCEDURE [dbo].[usp_SaleFactElementInsert]\r\n";
            sql += "(\r\n";
            sql += "    @GSaleFactorMasterID uniqueidentifier,\r\n";
            sql += "    @GSaleElementID uniqueidentifier,\r\n";
            sql += "    @ElementPrice decimal(18, 0),\r\n";
            // @ElementPercent matches the column's decimal(18, 2). A percent with more decimals is
            // rounded on the way in, so 12.345 is stored as 12.35.
            sql += "    @ElementPercent decimal(18, 2),\r\n";
            sql += "    @GSanadId uniqueidentifier,\r\n";
            sql += "    @GCompanyID uniqueidentifier\r\n";
            sql += ")\r\n";
            sql += "AS\r\n";
            sql += "SET NOCOUNT ON\r\n";
            sql += "DECLARE @GSaleFactElementID uniqueidentifier\r\n";
            sql += "SET @GSaleFactElementID = NEWID()\r\n";
            sql += "INSERT INTO [SaleFactElement] (\r\n";
            sql += "    [GSaleFactElementID],\r\n";
            sql += "    [GSaleFactorMasterID],\r\n";
            sql += "    [GSaleElementID],\r\n";
            sql += "    [ElementPrice],\r\n";
            sql += "    [ElementPercent],\r\n";
            sql += "    [GSanadId],\r\n";
            sql += "    [GCompanyID]\r\n";
            sql += ") VALUES (\r\n";
            sql += "    @GSaleFactElementID,\r\n";
            sql += "    @GSaleFactorMasterID,\r\n";
            sql += "    @GSaleElementID,\r\n";
            sql += "    @ElementPrice,\r\n";
            sql += "    @ElementPercent,\r\n";
            sql += "    @GSanadId,\r\n";
            sql += "    @GCompanyID\r\n";
            sql += ")\r\n";
            sql += "SELECT @GSaleFactElementID AS GSaleFactElementID";
            ExecuteCommand(sql);

            sql = "CREATE PROCEDURE [dbo].[usp_SaleFactElementSelectBySaleFactorMasterID]\r\n";
            sql += "AS\r\n";
            sql += "SELECT * FROM [dbo].[SaleFactElement]";
            ExecuteCommand(sql);

            sql = "ALTER PROCEDURE [dbo].[usp_SaleFactElementSelectBySaleFactorMasterID]\r\n";
            sql += "(\r\n";
            sql += "    @GSaleFactorMasterID uniqueidentifier\r\n";
            sql += ")\r\n";
            sql += "AS\r\n";
            // @GSaleFactorMasterID is returned as a constant column, so elements with no stored
            // SaleFactElement row still carry the master id. GAccID and GSubDetailID4 to
            // GSubDetailID6 are unqualified and can come only from SaleElement, because the
            // derived table does not select them.
            sql += "SELECT SFE.SaleFactElementID, SFE.GSaleFactElementID, @GSaleFactorMasterID AS GSaleFactorMasterID, SFE.ElementPrice, SE.ElementKindCode, SE.ElementCode, SE.ElementName, SFE.GSanadId,\r\n";
            sql += "	SFE.ElementPercent, SE.GSaleElementsID AS GSaleElementID, SE.CalcPreority, SE.OperativeCode, SE.CalcKindCode, GAccID, GSubDetailID4, GSubDetailID5, GSubDetailID6\r\n";
            sql += "FROM   (SELECT SaleFactElementID, GSaleFactElementID, GSaleElementID, GSanadId, ElementPrice, ElementPercent\r\n";
            sql += "		FROM   dbo.SaleFactElement\r\n";
            sql += "        WHERE  GSaleFactorMasterID = @GSaleFactorMasterID) AS SFE RIGHT OUTER JOIN\r\n";
            sql += "			   dbo.SaleElement AS SE ON SFE.GSaleElementID = SE.GSaleElementsID\r\n";
            // Besides the Active and CalcKindCode conditions, only elements flagged
            // ShowInHesabDocument are listed.
            sql += "WHERE  SE.Active = 1 AND SE.CalcKindCode < 3 AND SE.ShowInHesabDocument = 1\r\n";
            sql += "ORDER BY SE.CalcPreority";
            ExecuteCommand(sql);

            // Removes every element row of one sale factor. A factor without rows deletes nothing
            // and raises no error.
            sql = "CREATE PROCEDURE [dbo].[usp_SaleFactElementDeleteBySaleFactorMasterID]\r\n";
            sql += "(\r\n";
            sql += "    @GSaleFactorMasterID uniqueidentifier\r\n";
            sql += ")\r\n";
            sql += "AS\r\n";
            sql += "DELETE FROM [SaleFactElement] WHERE [GSaleFactorMasterID] = @GSaleFactorMasterID";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Cuts Customer2Group down to one group per customer and then adds a unique index on
        /// GCustomerID. The cleanup has to come first, because CREATE UNIQUE INDEX fails while
        /// duplicate keys exist.
        /// </summary>
        private void Customer2Group()
        {
            // The rewrite runs only when some customer has more than one row. OUTER APPLY picks a
            // group with TOP 1 and no ORDER BY, so the query does not fix which group survives.
            // DISTINCT folds the identical pairs that one customer's several rows produce.
            string sql = "IF EXISTS (SELECT GCustomerID FROM Customer2Group GROUP BY GCustomerID HAVING COUNT(*) > 1)\r\n";
            sql += "BEGIN\r\n";
            sql += "	SELECT DISTINCT GCustomerID, GC.GCustomerGroupID INTO #CustGrp\r\n";
            sql += "	FROM Customer2Group AS CG OUTER APPLY\r\n";
            sql += "		(SELECT TOP 1 GCustomerGroupID FROM Customer2Group WHERE GCustomerID = CG.GCustomerID) AS GC\r\n";
            // Every row is deleted and the kept pairs are reinserted with fresh GCustomer2GroupID
            // values, so the old row ids are not kept.
            sql += "	DELETE FROM Customer2Group\r\n";
            sql += "	INSERT INTO Customer2Group (GCustomer2GroupID, GCustomerGroupID, GCustomerID)\r\n";
            sql += "	SELECT NEWID(), GCustomerGroupID, GCustomerID FROM #CustGrp\r\n";
            sql += "END";
            ExecuteCommand(sql);

            // With IGNORE_DUP_KEY = ON, a later insert of a GCustomerID already in the index drops
            // that row with a warning instead of failing the statement. Other rows in the same
            // insert still go in.
            sql = "CREATE UNIQUE NONCLUSTERED INDEX IX_Customer2Group ON dbo.Customer2Group\r\n";
            sql += "	(\r\n";
            sql += "	GCustomerID\r\n";
            sql += "	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Replaces an older CustomerGrade layout, creates the table, seeds it from CustomerGroup
        /// and adds later columns.
        /// </summary>
        private void CustomerGrade()
        {
            // The query works as a probe. If it fails, for example because the table is missing or
            // lacks LastUpdatedDate, both grade tables are dropped. CustomerToGrade goes first
            // because its foreign key references CustomerGrade, and SQL Server refuses to drop a
            // referenced table.
            string sql = "SELECT * FROM CustomerGrade ORDER BY LastUpdatedDate";
            if (!ExecuteCommand(sql))
            {
                sql = "DROP TABLE [dbo].[CustomerToGrade]";
                ExecuteCommand(sql);
                sql = "DROP TABLE [dbo].[CustomerGrade]";
                ExecuteCommand(sql);
            }

            sql = "CREATE TABLE [dbo].[CustomerGrade](\r\n";
            sql += "	[GCustomerGradeID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n";
            sql += "	[CustomerGradeID] [int] IDENTITY(1,1) NOT NULL,\r\n";
            sql += "	[GradeCode] [nvarchar](10) NOT NULL,\r\n";
            sql += "	[GradeName] [nvarchar](100) NOT NULL,\r\n";
            sql += "	[FromPrice] [decimal](18, 0) NOT NULL,\r\n";
            sql += "	[ToPrice] [decimal](18, 0) NOT NULL,\r\n";
            sql += "	[ClubPercent] [decimal](5, 2) NOT NULL,\r\n";
            sql += "	[DaysForKasr] [int] NOT NULL,\r\n";
            sql += "	[BuyPrice] [decimal](18, 0) NOT NULL,\r\n";
            sql += "	[KasrPercent] [decimal](5, 2) NOT NULL,\r\n";
            sql += "	[GCreatedBy] [uniqueidentifier] NOT NULL,\r\n";
            sql += "	[CreatedDate] [nvarchar](10) NOT NULL,\r\n";
            sql += "	[GLastUpdatedBy] [uniqueidentifier] NULL,\r\n";
            sql += "	[LastUpdatedDate] [nvarchar](10) NULL,\r\n";
            sql += " CONSTRAINT [PK_CustomerGrade] PRIMARY KEY CLUSTERED\r\n";
            sql += "(\r\n";
            sql += "	[GCustomerGradeID] ASC\r\n";
            sql += ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n";
            sql += ") ON [PRIMARY]";
            ExecuteCommand(sql);

            sql = "ALTER TABLE [dbo].[CustomerGrade] ADD CONSTRAINT [DF_CustomerGrade_GCustomerGradeID]  DEFAULT (newid()) FOR [GCustomerGradeID]";
            ExecuteCommand(sql);

            sql = "ALTER TABLE [dbo].[CustomerGrade] ADD ChangeGrade bit NULL";
            ExecuteCommand(sql);

            // Seeding runs only on an empty table. Each CustomerGroup becomes a grade that reuses
            // GCustomerGroupID as GCustomerGradeID and CustomerGroupID as GradeCode, with a price
            // range of 0 to 19999999 and all percents and days at 0. Reusing the ids is what lets
            // CustomerToGrade copy Customer2Group rows straight into grades.
            sql = "IF NOT EXISTS (SELECT TOP 1 1 FROM [dbo].[CustomerGrade])\r\n";
            sql += "BEGIN\r\n";
            sql += "	INSERT INTO [dbo].[CustomerGrade] ([GCustomerGradeID], [GradeCode], [GradeName], [FromPrice], [ToPrice], [ClubPercent], [DaysForKasr], [BuyPrice], [KasrPercent], [GCreatedBy], [CreatedDate], [GLastUpdatedBy], [LastUpdatedDate])\r\n";
            // GCreatedBy is NOT NULL, so the insert needs exactly one TUA_User row with uID
            // 'admin'. With none, the subquery yields NULL and the insert fails; with more than
            // one, the subquery raises an error. CreatedDate is today's date from
            // AHelper.ToShamsi, embedded as a quoted literal.
            sql += "	SELECT GCustomerGroupID, CustomerGroupID, [GroupName], 0, 19999999, 0, 0, 0, 0, (SELECT GuCode FROM TUA_User WHERE [uID] = 'admin'), '" + AHelper.ToShamsi(DateTime.Now) + "', NULL, NULL\r\n";
            sql += "    FROM [CustomerGroup]\r\n";
            sql += "END";
            ExecuteCommand(sql);

            // Each new column is NOT NULL with a default, so existing rows, the seeded ones
            // included, get LoyalSave 1, WalletSave 0 and ExpireDays 0.
            sql = "ALTER TABLE dbo.CustomerGrade ADD\r\n";
            sql += "	LoyalSave bit NOT NULL CONSTRAINT DF_CustomerGrade_LoyalSave DEFAULT 1,\r\n";
            sql += "	WalletSave bit NOT NULL CONSTRAINT DF_CustomerGrade_WalletSave DEFAULT 0,\r\n";
            sql += "	ExpireDays int NOT NULL CONSTRAINT DF_CustomerGrade_ExpireDays DEFAULT 0";
            ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.CustomerGrade ADD GBranchId uniqueidentifier NULL";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates the customer-to-grade link table and its view, and seeds the table from
        /// Customer2Group. It must run after CustomerGrade, which both its foreign key and its seed
        /// query reference.
        /// </summary>
        private void CustomerToGrade()
        {
            string sql = "CREATE TABLE [dbo].[CustomerToGrade](\r\n";
            sql += "	[GCustomerToGradeID] [uniqueidentifier] ROWGUIDCOL NOT NULL,\r\n";
            sql += "	[CustomerToGradeID] [int] IDENTITY(1,1) NOT NULL,\r\n";
            sql += "	[GCustomerGradeID] [uniqueidentifier] NOT NULL,\r\n";
            sql += "	[GCustomerID] [uniqueidentifier] NOT NULL,\r\n";
            sql += "	[CreatedDate] [datetime] NOT NULL,\r\n";
            sql += " CONSTRAINT [PK_CustomerToGrade] PRIMARY KEY CLUSTERED\r\n";
            sql += "(\r\n";
            sql += "	[GCustomerToGradeID] ASC\r\n";
            sql += ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n";
            sql += ") ON [PRIMARY]";
            ExecuteCommand(sql);

            // These statements run as one batch. They add defaults for the row guid and
            // CreatedDate, which here is a datetime from getdate() rather than the text dates used
            // in CustomerGrade. They then add a foreign key to CustomerGrade; WITH CHECK validates
            // existing rows when the constraint is added.
            sql = "ALTER TABLE [dbo].[CustomerToGrade] ADD  CONSTRAINT [DF_CustomerToGrade_GCustomerToGradeID]  DEFAULT (newid()) FOR [GCustomerToGradeID]\r\n";
            sql += "ALTER TABLE [dbo].[CustomerToGrade] ADD  CONSTRAINT [DF_CustomerToGrade_CreatedDate]  DEFAULT (getdate()) FOR [CreatedDate]\r\n";
            sql += "ALTER TABLE [dbo].[CustomerToGrade]  WITH CHECK ADD  CONSTRAINT [FK_CustomerToGrade_CustomerGrade] FOREIGN KEY([GCustomerGradeID])\r\n";
            sql += "REFERENCES [dbo].[CustomerGrade] ([GCustomerGradeID])\r\n";
            sql += "ALTER TABLE [dbo].[CustomerToGrade] CHECK CONSTRAINT [FK_CustomerToGrade_CustomerGrade]";
            ExecuteCommand(sql);

            // The unique index allows one grade row per customer. A second row for the same
            // GCustomerID is discarded rather than rejected with an error.
            sql = "CREATE UNIQUE NONCLUSTERED INDEX IX_CustomerToGrade ON dbo.CustomerToGrade\r\n";
            sql += "	(\r\n";
            sql += "	GCustomerID\r\n";
            sql += "	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sql);

            // The view is created and then altered to add Credit and Mobile. Its INNER JOINs leave
            // out link rows whose customer is missing from tblCustomer.
            sql = "CREATE View dbo.View_CustomerToGrade\r\n";
            sql += "AS\r\n";
            sql += "SELECT CTG.*, Cst.CustNo, Cst.CustName, Cst.EshterakNo, CG.GradeName\r\n";
            sql += "FROM dbo.CustomerToGrade AS CTG INNER JOIN\r\n";
            sql += "    dbo.tblCustomer AS Cst ON CTG.GCustomerID = Cst.GCustomerID INNER JOIN\r\n";
            sql += "    dbo.CustomerGrade AS CG ON CTG.GCustomerGradeID = CG.GCustomerGradeID";
            ExecuteCommand(sql);

            sql = "ALTER View dbo.View_CustomerToGrade\r\n";
            sql += "AS\r\n";
            sql += "SELECT CTG.*, Cst.CustNo, Cst.CustName, Cst.EshterakNo, CG.GradeName, Cst.Credit, Cst.Mobile\r\n";
            sql += "FROM dbo.CustomerToGrade AS CTG INNER JOIN\r\n";
            sql += "    dbo.tblCustomer AS Cst ON CTG.GCustomerID = Cst.GCustomerID INNER JOIN\r\n";
            sql += "    dbo.CustomerGrade AS CG ON CTG.GCustomerGradeID = CG.GCustomerGradeID";
            ExecuteCommand(sql);

            // Seeding runs only when the table is empty. It copies only memberships whose group id
            // is also a grade id, which holds for grades seeded from CustomerGroup. The row id and
            // CreatedDate come from the defaults, and any repeated customer is dropped by the
            // unique index.
            sql = "IF NOT EXISTS (SELECT TOP  1 1 FROM [CustomerToGrade])\r\n";
            sql += "	INSERT INTO [dbo].[CustomerToGrade] ([GCustomerGradeID], [GCustomerID])\r\n";
            sql += "			SELECT [GCustomerGroupID], [GCustomerID]\r\n";
            sql += "			FROM Customer2Group\r\n";
            sql += "			WHERE [GCustomerGroupID] IN (SELECT GCustomerGradeID FROM [CustomerGrade])";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates the GiftCredit table with a NEWID default on its row guid.
        /// CustomerToGiftCredit's foreign key references GGiftCreditID, so this must run first.
        /// </summary>
        private void GiftCredit()
        {
            string sql = "CREATE TABLE [dbo].[GiftCredit](\r\n";
            sql += "	[GGiftCreditID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n";
            sql += "	[GiftCreditID] [int] IDENTITY(1,1) NOT NULL,\r\n";
            sql += "	[GiftCreditCode] [nvarchar](10) NOT NULL,\r\n";
            sql += "	[GiftCreditName] [nvarchar](100) NOT NULL,\r\n";
            sql += "	[GiftCreditPrice] [decimal](18, 0) NOT NULL,\r\n";
            sql += "	[ExpireDays] [int] NOT NULL,\r\n";
            sql += "	[GiftCreditDescript] [nvarchar](500) NULL,\r\n";
            sql += "	[GiftCreditStatusCode] [int] NOT NULL,\r\n";
            sql += "	[GCreatedBy] [uniqueidentifier] NOT NULL,\r\n";
            sql += "	[CreatedDate] [nvarchar](10) NOT NULL,\r\n";
            sql += "	[GLastUpdatedBy] [uniqueidentifier] NULL,\r\n";
            sql += "	[LastUpdatedDate] [nvarchar](10) NULL,\r\n";
            sql += "	[GOkBy] [uniqueidentifier] NULL,\r\n";
            sql += "	[OkDate] [nvarchar](10) NULL,\r\n";
            sql += " CONSTRAINT [PK_GiftCredit] PRIMARY KEY CLUSTERED\r\n";
            sql += "(\r\n";
            sql += "	[GGiftCreditID] ASC\r\n";
            sql += ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n";
            sql += ") ON [PRIMARY]";
            ExecuteCommand(sql);

            sql = "ALTER TABLE [dbo].[GiftCredit] ADD  CONSTRAINT [DF_GiftCredit_GGiftCreditID]  DEFAULT (newid()) FOR [GGiftCreditID]";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Follows the CustomerToGrade pattern for gift credits. It builds a link table with
        /// defaults and a checked foreign key to GiftCredit, and a unique GCustomerID index with
        /// IGNORE_DUP_KEY = ON so each customer keeps at most one row. No seed rows are inserted.
        /// </summary>
        private void CustomerToGiftCredit()
        {
            string sql = "CREATE TABLE [dbo].[CustomerToGiftCredit](\r\n";
            sql += "	[GCustomerToGiftCreditID] [uniqueidentifier] ROWGUIDCOL NOT NULL,\r\n";
            sql += "	[CustomerToGiftCreditID] [int] IDENTITY(1,1) NOT NULL,\r\n";
            sql += "	[GGiftCreditID] [uniqueidentifier] NOT NULL,\r\n";
            sql += "	[GCustomerID] [uniqueidentifier] NOT NULL,\r\n";
            sql += "	[CreatedDate] [datetime] NOT NULL,\r\n";
            sql += " CONSTRAINT [PK_CustomerToGiftCredit] PRIMARY KEY CLUSTERED\r\n";
            sql += "(\r\n";
            sql += "	[GCustomerToGiftCreditID] ASC\r\n";
            sql += ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n";
            sql += ") ON [PRIMARY]";
            ExecuteCommand(sql);

            sql = "ALTER TABLE [dbo].[CustomerToGiftCredit] ADD  CONSTRAINT [DF_CustomerToGiftCredit_GCustomerToGiftCreditID]  DEFAULT (newid()) FOR [GCustomerToGiftCreditID]\r\n";
            sql += "ALTER TABLE [dbo].[CustomerToGiftCredit] ADD  CONSTRAINT [DF_CustomerToGiftCredit_CreatedDate]  DEFAULT (getdate()) FOR [CreatedDate]\r\n";
            sql += "ALTER TABLE [dbo].[CustomerToGiftCredit]  WITH CHECK ADD  CONSTRAINT [FK_CustomerToGiftCredit_GiftCredit] FOREIGN KEY([GGiftCreditID])\r\n";
            sql += "REFERENCES [dbo].[GiftCredit] ([GGiftCreditID])\r\n";
            sql += "ALTER TABLE [dbo].[CustomerToGiftCredit] CHECK CONSTRAINT [FK_CustomerToGiftCredit_GiftCredit]";
            ExecuteCommand(sql);

            sql = "CREATE UNIQUE NONCLUSTERED INDEX IX_CustomerToGiftCredit ON dbo.CustomerToGiftCredit\r\n";
            sql += "	(\r\n";
            sql += "	GCustomerID\r\n";
            sql += "	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sql);

            // CG here stands for GiftCredit. The INNER JOINs drop link rows whose customer is
            // missing from tblCustomer, and the later ALTER adds Credit and Mobile.
            sql = "CREATE View dbo.View_CustomerToGiftCredit\r\n";
            sql += "AS\r\n";
            sql += "SELECT CTG.*, Cst.CustNo, Cst.CustName, Cst.EshterakNo, CG.GiftCreditName\r\n";
            sql += "FROM dbo.CustomerToGiftCredit AS CTG INNER JOIN\r\n";
            sql += "    dbo.tblCustomer AS Cst ON CTG.GCustomerID = Cst.GCustomerID INNER JOIN\r\n";
            sql += "    dbo.GiftCredit AS CG ON CTG.GGiftCreditID = CG.GGiftCreditID";
            ExecuteCommand(sql);

            sql = "ALTER View dbo.View_CustomerToGiftCredit\r\n";
            sql += "AS\r\n";
            sql += "SELECT CTG.*, Cst.CustNo, Cst.CustName, Cst.EshterakNo, CG.GiftCreditName, Cst.Credit, Cst.Mobile\r\n";
            sql += "FROM dbo.CustomerToGiftCredit AS CTG INNER JOIN\r\n";
            sql += "    dbo.tblCustomer AS Cst ON CTG.GCustomerID = Cst.GCustomerID INNER JOIN\r\n";
            sql += "    dbo.GiftCredit AS CG ON CTG.GGiftCreditID = CG.GGiftCreditID";
            ExecuteCommand(sql);
        }
    }
}
