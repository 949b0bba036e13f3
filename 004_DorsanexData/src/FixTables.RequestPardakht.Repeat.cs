/*
 * Builds the payment-request part of the schema by sending a fixed sequence of SQL batches through
 * ExecuteCommand: the RequestPardakht table, its defaults and three later columns, a reporting
 * view, and stored procedures that insert, update, delete, fetch and list rows and recompute their
 * paid status. Most procedures and the view are first created as a trivial stub and then altered,
 * so the real body lives only in the ALTER batch. Every read path repeats the same lookup joins.
 * The list procedures keep only rows created by the child users of a given parent user, and the
 * year is read from the first four characters of the text date column.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data {
    public partial class FixTables {

        /// <summary>
        /// Runs each batch in an order the SQL depends on. The table must exist before its
        /// constraints and added columns. The added columns (GPardakhtId, GSaleRequestId,
        /// PardakhtStatusCode) must exist before the view and procedures that name them. The view
        /// must exist before the single-row and lookup procedures that read from it. Each statement
        /// goes to ExecuteCommand on its own, and nothing here checks a result between steps.
        /// </summary>
        private void ReqPardakht() {
        // The key is a GUID with a clustered primary key, and dates are kept as text of up to ten
        // characters, not date types. Only the number, date, time, description, status,
        // OperKindCode and GCreatedBy are required. The links GBranchId, GRequestBuyId,
        // GPreFactorMasterId, GTankhahCostId, CenterProjectId1, CenterProjectId2 and MasrafUnitId
        // may all be NULL.
        string cmdStr = "CREATE TABLE [dbo].[RequestPardakht](\r\n" +
            "	[RequestPardakhtId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
            "	[RequestPardakhtNo] [nvarchar](10) NOT NULL,\r\n" +
            "	[RequestPardakhtDate] [nvarchar](10) NOT NULL,\r\n" +
            "	[RequestPardakhtTime] [nvarchar](5) NOT NULL,\r\n" +
            "	[RequestPardakhtDesc] [nvarchar](2000) NOT NULL,\r\n" +
            "	[RequestPardakhtStatusCode] [tinyint] NOT NULL,\r\n" +
            "	[GBranchId] [uniqueidentifier] NULL,\r\n" +
            "	[OperKindCode] [tinyint] NOT NULL,\r\n" +
            "	[GRequestBuyId] [uniqueidentifier] NULL,\r\n" +
            "	[GPreFactorMasterId] [uniqueidentifier] NULL,\r\n" +
            "	[GTankhahCostId] [uniqueidentifier] NULL,\r\n" +
            "	[CenterProjectId1] [uniqueidentifier] NULL,\r\n" +
            "	[CenterProjectId2] [uniqueidentifier] NULL,\r\n" +
            "	[MasrafUnitId] [uniqueidentifier] NULL,\r\n" +
            "	[GCreatedBy] [uniqueidentifier] NOT NULL,\r\n" +
            "	[CreatedDate] [nvarchar](10) NULL,\r\n" +
            "	[GLastUpdatedBy] [uniqueidentifier] NULL,\r\n" +
            "	[LastUpdatedDate] [nvarchar](10) NULL,\r\n" +
            "	[GOkBy] [uniqueidentifier] NULL,\r\n" +
            "	[OkDate] [nvarchar](10) NULL,\r\n" +
            " CONSTRAINT [PK_RequestPardakht] PRIMARY KEY CLUSTERED\r\n" +
            "(\r\n" +
            "	[RequestPardakhtId] ASC\r\n" +
            ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
            ") ON [PRIMARY]";
        this.ExecuteCommand(cmdStr);

        // Two defaults in one batch: a new GUID for the key, and 1 for RequestPardakhtStatusCode.
        // They only apply when an INSERT leaves the column out. usp_RequestPardakhtInsert supplies
        // both, so its caller's values are what get stored.
        cmdStr = "ALTER TABLE [dbo].[RequestPardakht] ADD  CONSTRAINT [DF_RequestPardakht_RequestPardakhtId]  DEFAULT (newid()) FOR [RequestPardakhtId]\r\n" +
            "ALTER TABLE [dbo].[RequestPardakht] ADD  CONSTRAINT [DF_RequestPardakht_RequestPardakhtStatusCode]  DEFAULT ((1)) FOR [RequestPardakhtStatusCode]";
        this.ExecuteCommand(cmdStr);

        // GPardakhtId is read by the view and the list procedures, but none of the insert or
        // update procedures below writes it. Rows created through them therefore start with NULL
        // there.
        cmdStr = "ALTER TABLE [dbo].[RequestPardakht] ADD GPardakhtId uniqueidentifier NULL";
        this.ExecuteCommand(cmdStr);

        // GSaleRequestId links a request to View_SaleRequestMaster through GSaleRequestMasterID;
        // both the insert and update procedures pass it through.
        cmdStr = "ALTER TABLE [dbo].[RequestPardakht] ADD GSaleRequestId uniqueidentifier NULL";
        this.ExecuteCommand(cmdStr);

        // Because the new column is NOT NULL, the inline default is what lets this ALTER succeed
        // on a table that already holds rows; those rows get 1. Values 1 and 2 are the only ones
        // usp_RequestPardakhtUpdateStatus writes, and only 2 gets a label in the read paths.
        cmdStr = "ALTER TABLE dbo.RequestPardakht ADD PardakhtStatusCode tinyint NOT NULL CONSTRAINT DF_RequestPardakht_PardakhtStatusCode DEFAULT 1";
        this.ExecuteCommand(cmdStr);

        // This stub takes no parameters. The ALTER below replaces its whole text, parameter list
        // included, so the stub body stops mattering once that ALTER has run.
        cmdStr = "CREATE PROCEDURE [dbo].[usp_RequestPardakhtInsert]\r\n" +
            "AS\r\n" +
            "SELECT * FROM RequestPardakht";
        this.ExecuteCommand(cmdStr);

        // The key is generated here with NEWID() rather than from the column default, so the same
        // value can be returned: the final SELECT yields one row with one RequestPardakhtId column
        // holding the new id. Every other column comes straight from a parameter,
        // PardakhtStatusCode included. A NULL argument for a NOT NULL column is rejected instead
        // of falling back to its default. GPardakhtId has no parameter and is left NULL.
        cmdStr = "ALTER PROCEDURE [dbo].[usp_RequestPardakhtInsert]\r\n" +
            "(\r\n" +
            "	@RequestPardakhtNo nvarchar(10),\r\n" +
            "	@RequestPardakhtDate nvarchar(10),\r\n" +
            "	@RequestPardakhtTime nvarchar(5),\r\n" +
            "	@RequestPardakhtDesc nvarchar(2000),\r\n" +
            "	@RequestPardakhtStatusCode tinyint,\r\n" +
            "	@GBranchId uniqueidentifier,\r\n" +
            "	@OperKindCode tinyint,\r\n" +
            "	@GRequestBuyId uniqueidentifier,\r\n" +
            "	@GPreFactorMasterId uniqueidentifier,\r\n" +
            "	@GTankhahCostId uniqueidentifier,\r\n" +
            "	@CenterProjectId1 uniqueidentifier,\r\n" +
            "	@CenterProjectId2 uniqueidentifier,\r\n" +
            "	@MasrafUnitId uniqueidentifier,\r\n" +
            "	@GCreatedBy uniqueidentifier,\r\n" +
            "	@CreatedDate nvarchar(10),\r\n" +
            "	@GLastUpdatedBy uniqueidentifier,\r\n" +
            "	@LastUpdatedDate nvarchar(10),\r\n" +
            "	@GOkBy uniqueidentifier,\r\n" +
            "	@OkDate nvarchar(10),\r\n" +
            "    @GSaleRequestId uniqueidentifier,\r\n" +
            "    @PardakhtStatusCode tinyint\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "DECLARE @RequestPardakhtId uniqueidentifier\r\n" +
            "SET @RequestPardakhtId = NEWID()\r\n" +
            "INSERT INTO [RequestPardakht] (\r\n" +
            "	[RequestPardakhtId],\r\n" +
            "	[RequestPardakhtNo],\r\n" +
            "	[RequestPardakhtDate],\r\n" +
            "	[RequestPardakhtTime],\r\n" +
            "	[RequestPardakhtDesc],\r\n" +
            "	[RequestPardakhtStatusCode],\r\n" +
            "	[GBranchId],\r\n" +
            "	[OperKindCode],\r\n" +
            "	[GRequestBuyId],\r\n" +
            "	[GPreFactorMasterId],\r\n" +
            "	[GTankhahCostId],\r\n" +
            "	[CenterProjectId1],\r\n" +
            "	[CenterProjectId2],\r\n" +
            "	[MasrafUnitId],\r\n" +
            "	[GCreatedBy],\r\n" +
            "	[CreatedDate],\r\n" +
            "	[GLastUpdatedBy],\r\n" +
            "	[LastUpdatedDate],\r\n" +
            "	[GOkBy],\r\n" +
            "	[OkDate],\r\n" +
            "    [GSaleRequestId],\r\n" +
            "    [PardakhtStatusCode]\r\n" +
            ") VALUES (\r\n" +
            "	@RequestPardakhtId,\r\n" +
            "	@RequestPardakhtNo,\r\n" +
            "	@RequestPardakhtDate,\r\n" +
            "	@RequestPardakhtTime,\r\n" +
            "	@RequestPardakhtDesc,\r\n" +
            "	@RequestPardakhtStatusCode,\r\n" +
            "	@GBranchId,\r\n" +
            "	@OperKindCode,\r\n" +
            "	@GRequestBuyId,\r\n" +
            "	@GPreFactorMasterId,\r\n" +
            "	@GTankhahCostId,\r\n" +
            "	@CenterProjectId1,\r\n" +
            "	@CenterProjectId2,\r\n" +
            "	@MasrafUnitId,\r\n" +
            "	@GCreatedBy,\r\n" +
            "	@CreatedDate,\r\n" +
            "	@GLastUpdatedBy,\r\n" +
            "	@LastUpdatedDate,\r\n" +
            "	@GOkBy,\r\n" +
            "	@OkDate,\r\n" +
            "    @GSaleRequestId,\r\n" +
            "    @PardakhtStatusCode\r\n" +
            ")\r\n" +
            "SELECT @RequestPardakhtId AS RequestPardakhtId";
        this.ExecuteCommand(cmdStr);

        //usp_RequestPardakhtUpdate
        cmdStr = "CREATE PROCEDURE [dbo].[usp_RequestPardakhtUpdate]\r\n" +
            "AS\r\n" +
            "SELECT * FROM RequestPardakht";
        this.ExecuteCommand(cmdStr);

        // Overwrites every column except the key and GPardakhtId, GCreatedBy and CreatedDate
        // included, so a caller must send the full current row. A NULL for an optional link clears
        // it, and a NULL for a NOT NULL column makes the statement fail. An id matching no row
        // changes nothing and raises no error. With NOCOUNT on, the affected-row count is not
        // reported.
        cmdStr = "ALTER PROCEDURE [dbo].[usp_RequestPardakhtUpdate]\r\n" +
            "(\r\n" +
            "	@RequestPardakhtId uniqueidentifier,\r\n" +
            "	@RequestPardakhtNo nvarchar(10),\r\n" +
            "	@RequestPardakhtDate nvarchar(10),\r\n" +
            "	@RequestPardakhtTime nvarchar(5),\r\n" +
            "	@RequestPardakhtDesc nvarchar(2000),\r\n" +
            "	@RequestPardakhtStatusCode tinyint,\r\n" +
            "	@GBranchId uniqueidentifier,\r\n" +
            "	@OperKindCode tinyint,\r\n" +
            "	@GRequestBuyId uniqueidentifier,\r\n" +
            "	@GPreFactorMasterId uniqueidentifier,\r\n" +
            "	@GTankhahCostId uniqueidentifier,\r\n" +
            "	@CenterProjectId1 uniqueidentifier,\r\n" +
            "	@CenterProjectId2 uniqueidentifier,\r\n" +
            "	@MasrafUnitId uniqueidentifier,\r\n" +
            "	@GCreatedBy uniqueidentifier,\r\n" +
            "	@CreatedDate nvarchar(10),\r\n" +
            "	@GLastUpdatedBy uniqueidentifier,\r\n" +
            "	@LastUpdatedDate nvarchar(10),\r\n" +
            "	@GOkBy uniqueidentifier,\r\n" +
            "	@OkDate nvarchar(10),\r\n" +
            "    @GSaleRequestId uniqueidentifier,\r\n" +
            "    @PardakhtStatusCode tinyint\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "UPDATE\r\n" +
            "	[RequestPardakht]\r\n" +
            "SET\r\n" +
            "	[RequestPardakhtNo] = @RequestPardakhtNo,\r\n" +
            "	[RequestPardakhtDate] = @RequestPardakhtDate,\r\n" +
            "	[RequestPardakhtTime] = @RequestPardakhtTime,\r\n" +
            "	[RequestPardakhtDesc] = @RequestPardakhtDesc,\r\n" +
            "	[RequestPardakhtStatusCode] = @RequestPardakhtStatusCode,\r\n" +
            "	[GBranchId] = @GBranchId,\r\n" +
            "	[OperKindCode] = @OperKindCode,\r\n" +
            "	[GRequestBuyId] = @GRequestBuyId,\r\n" +
            "	[GPreFactorMasterId] = @GPreFactorMasterId,\r\n" +
            "	[GTankhahCostId] = @GTankhahCostId,\r\n" +
            "	[CenterProjectId1] = @CenterProjectId1,\r\n" +
            "	[CenterProjectId2] = @CenterProjectId2,\r\n" +
            "	[MasrafUnitId] = @MasrafUnitId,\r\n" +
            "	[GCreatedBy] = @GCreatedBy,\r\n" +
            "	[CreatedDate] = @CreatedDate,\r\n" +
            "	[GLastUpdatedBy] = @GLastUpdatedBy,\r\n" +
            "	[LastUpdatedDate] = @LastUpdatedDate,\r\n" +
            "	[GOkBy] = @GOkBy,\r\n" +
            "	[OkDate] = @OkDate,\r\n" +
            "	[GSaleRequestId] = @GSaleRequestId,\r\n" +
            "    [PardakhtStatusCode] = @PardakhtStatusCode\r\n" +
            "WHERE\r\n" +
            "	[RequestPardakhtId] = @RequestPardakhtId";
        this.ExecuteCommand(cmdStr);

        //usp_RequestPardakhtDelete
        cmdStr = "CREATE PROCEDURE [dbo].[usp_RequestPardakhtDelete] (\r\n" +
            "	@RequestPardakhtId uniqueidentifier\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "DELETE FROM\r\n" +
            "	[RequestPardakht]\r\n" +
            "WHERE\r\n" +
            "	[RequestPardakhtId] = @RequestPardakhtId";
        // The delete is created directly with its real body, with no stub and ALTER pair. It
        // removes the single row with that key, and an unknown id deletes nothing. Rows in
        // RequestPardakhtDetail that point at the request are not touched by this statement.
        this.ExecuteCommand(cmdStr);

        // This stub view only gives the ALTER VIEW below an object to change.
        cmdStr = "CREATE VIEW [dbo].[VIEW_ReqPardakht]\r\n" +
            "AS\r\n" +
            "SELECT * FROM dbo.RequestPardakht AS Rp";
        this.ExecuteCommand(cmdStr);

        // The INNER JOIN to RequestPardakhtStatus drops any request whose status code has no row
        // there, from the view and from everything reading it. All other lookups are LEFT joins,
        // so a missing branch, user, MasrafUnit, center project or sale request only yields NULL
        // names. TankhahName is reached through the cost row, so it is NULL whenever
        // GTankhahCostId is. Payment numbers and dates are empty strings and the four sums are 0,
        // matching the column names the list procedures fill in. PardakhtStatusName labels status
        // 2 and is empty otherwise.
        cmdStr = "ALTER VIEW [dbo].[View_ReqPardakht]\r\n" +
            "AS\r\n" +
            "SELECT Rp.RequestPardakhtId, Rp.RequestPardakhtNo, Rp.RequestPardakhtDate, Rp.RequestPardakhtTime, Rp.RequestPardakhtDesc, Rp.RequestPardakhtStatusCode,\r\n" +
            "	Rp.GBranchId, Rp.OperKindCode, Rp.GRequestBuyId, Rp.GPreFactorMasterId, Rp.GTankhahCostId, Rp.CenterProjectId1, Rp.CenterProjectId2, Rp.MasrafUnitId,\r\n" +
            "	Rp.GCreatedBy, Cr.uName AS CreatedByName, Rp.CreatedDate, Rp.GLastUpdatedBy, Lu.uName AS LastUpdatedByName, Rp.LastUpdatedDate, Rp.GOkBy, Rp.OkDate,\r\n" +
            "	Rps.RequestPardakhtStatusName, Pfm.PreFactorNo, Pfm.CustName AS PreFactorCustName, Tk.TankhahName, Tkc.TankhahCostNo, Tu.uName AS OkByName,\r\n" +
            "	Br.RequestNumber AS RequestBuyNo, SdtlBr.SubDetailName AS RequestBuyCustName, Mu.MasrafUnitCode, Mu.MasrafUnitName, Vcp1.SubDetailCode AS VcpCode1,\r\n" +
            "	Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Brc.BranchCode, Brc.BranchName, Opk.Title AS OperKindName,\r\n" +
            "	Rp.GPardakhtId, '' AS PardakhtNo, '' AS PardakhtDate, '' AS ReqPardakhtNo, '' AS ReqPardakhtDate, 0 AS SumPrice, 0 AS SumCashPrice, 0 AS SumChequePrice, 0 AS SumBankPrice,\r\n" +
            "	Rp.GSaleRequestId, Sr.SaleRequestNo, Sr.CustName AS SaleRequestName, PardakhtStatusCode, CASE PardakhtStatusCode WHEN 2 THEN N'پرداخت شده' ELSE N'' END AS PardakhtStatusName\r\n" +
            "FROM dbo.RequestPardakht AS Rp INNER JOIN\r\n" +
            "    dbo.RequestPardakhtStatus AS Rps ON Rp.RequestPardakhtStatusCode = Rps.RequestPardakhtStatusCode LEFT OUTER JOIN\r\n" +
            "    dbo.OperKind AS Opk ON Rp.OperKindCode = Opk.Code LEFT OUTER JOIN\r\n" +
            "    dbo.Branches AS Brc ON Rp.GBranchId = Brc.GBranchId LEFT OUTER JOIN\r\n" +
            "    dbo.View_PreFactorMaster AS Pfm ON Pfm.GPreFactorMasterID = Rp.GPreFactorMasterId LEFT OUTER JOIN\r\n" +
            "    dbo.TUA_User AS Cr ON Cr.GuCode = Rp.GCreatedBy LEFT OUTER JOIN\r\n" +
            "    dbo.TUA_User AS Lu ON Lu.GuCode = Rp.GLastUpdatedBy LEFT OUTER JOIN\r\n" +
            "    dbo.TUA_User AS Tu ON Tu.GuCode = Rp.GOkBy LEFT OUTER JOIN\r\n" +
            "    dbo.View_CenterProjects AS Vcp2 ON Rp.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
            "    dbo.View_CenterProjects AS Vcp1 ON Rp.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
            "    dbo.MasrafUnit AS Mu ON Rp.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN\r\n" +
            "    dbo.TankhahCost AS Tkc ON Rp.GTankhahCostId = Tkc.GTankhahCostID LEFT OUTER JOIN\r\n" +
            "    dbo.TanKhah AS Tk ON Tk.GTankhahID = Tkc.GTankhahID LEFT OUTER JOIN\r\n" +
            "    dbo.BuyRequest AS Br ON Rp.GRequestBuyId = Br.GBuyRequestId LEFT OUTER JOIN\r\n" +
            "    dbo.tblSubDetailGroup AS SdtlBr ON SdtlBr.GSubDetailID = Br.GSubDetailId LEFT OUTER JOIN\r\n" +
            "    dbo.View_SaleRequestMaster AS Sr ON Rp.GSaleRequestId = Sr.GSaleRequestMasterID";
        this.ExecuteCommand(cmdStr);

        // This stub returns the whole table; the ALTER below narrows it to one key.
        cmdStr = "CREATE PROCEDURE [dbo].[usp_RequestPardakhtSelect]\r\n" +
            "(\r\n" +
            "	@RequestPardakhtId uniqueidentifier\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "SELECT * FROM dbo.RequestPardakht AS Rp";
        this.ExecuteCommand(cmdStr);

        // Reads from the view, so the result carries the joined names and the placeholder sum
        // columns. It is empty when the id is unknown or when the request's status code has no
        // RequestPardakhtStatus row.
        cmdStr = "ALTER PROCEDURE [dbo].[usp_RequestPardakhtSelect]\r\n" +
            "(\r\n" +
            "	@RequestPardakhtId uniqueidentifier\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "SELECT * FROM [dbo].[View_ReqPardakht]\r\n" +
            "WHERE RequestPardakhtId = @RequestPardakhtId";
        this.ExecuteCommand(cmdStr);

        // This stub and the next two declare @RequestPardakhtId. ALTER PROCEDURE replaces the
        // parameter list as well, so callers must use the parameter named in each ALTER, here
        // @GTankhahCostId.
        cmdStr = "CREATE PROCEDURE [dbo].[usp_RequestPardakhtSelectByGTankhahCostId]\r\n" +
            "(\r\n" +
            "	@RequestPardakhtId uniqueidentifier\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "SELECT * FROM dbo.RequestPardakht AS Rp";
        this.ExecuteCommand(cmdStr);

        // Unlike the list procedures, the three lookups by link id apply no user or year filter:
        // every request pointing at the given cost row comes back. A NULL argument matches
        // nothing, because a comparison with NULL is never true.
        cmdStr = "ALTER PROCEDURE [dbo].[usp_RequestPardakhtSelectByGTankhahCostId]\r\n" +
            "(\r\n" +
            "	@GTankhahCostId uniqueidentifier\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "SELECT * FROM [dbo].[View_ReqPardakht]\r\n" +
            "WHERE GTankhahCostId = @GTankhahCostId";
        this.ExecuteCommand(cmdStr);

        cmdStr = "CREATE PROCEDURE [dbo].[usp_RequestPardakhtSelectByGPreFactorMasterId]\r\n" +
            "(\r\n" +
            "	@RequestPardakhtId uniqueidentifier\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "SELECT * FROM dbo.RequestPardakht AS Rp";
        this.ExecuteCommand(cmdStr);

        // Built the same way as the cost lookup but keyed on GPreFactorMasterId. Several requests
        // can point at one PreFactorMaster row, so the result can hold many rows.
        cmdStr = "ALTER PROCEDURE [dbo].[usp_RequestPardakhtSelectByGPreFactorMasterId]\r\n" +
            "(\r\n" +
            "	@GPreFactorMasterId uniqueidentifier\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "SELECT * FROM [dbo].[View_ReqPardakht]\r\n" +
            "WHERE GPreFactorMasterId = @GPreFactorMasterId";
        this.ExecuteCommand(cmdStr);

        cmdStr = "CREATE PROCEDURE [dbo].[usp_RequestPardakhtSelectByGRequestBuyId]\r\n" +
            "(\r\n" +
            "	@RequestPardakhtId uniqueidentifier\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "SELECT * FROM dbo.RequestPardakht AS Rp";
        this.ExecuteCommand(cmdStr);

        // Keyed on GRequestBuyId and built like the other two lookups. There is no ORDER BY, so
        // row order is not fixed.
        cmdStr = "ALTER PROCEDURE [dbo].[usp_RequestPardakhtSelectByGRequestBuyId]\r\n" +
            "(\r\n" +
            "	@GRequestBuyId uniqueidentifier\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "SELECT * FROM [dbo].[View_ReqPardakht]\r\n" +
            "WHERE GRequestBuyId = @GRequestBuyId";
        this.ExecuteCommand(cmdStr);

        // This stub has no parameters; the ALTER after it gives the list procedure @ParentGuCode
        // and @FinancialYear.
        cmdStr = "CREATE PROCEDURE [dbo].[usp_RequestPardakhtSelectAll] AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "SELECT * FROM dbo.RequestPardakht";
        // The list procedure defined next works in two passes. The first pass covers each request
        // with at least one RequestPardakhtDetail row and writes into #RpDetail: the sums of
        // Price, CashPrice, ChequePrice and BankPrice, and the detail count ReqCnt. Two OUTER
        // APPLY subqueries add the count of linked tblPardakht rows with IsRequest 0 (ParCnt) and
        // with IsRequest 1 (ReqParCnt), plus the largest number and date of each kind. The second
        // pass repeats the view's joins and LEFT joins #RpDetail, so a request with no detail rows
        // still appears, with NULL sums.
        this.ExecuteCommand(cmdStr);

        //usp_RequestPardakhtSelectAll @ParentGuCode uniqueidentifier, @FinancialYear
        cmdStr = "ALTER PROCEDURE [dbo].[usp_RequestPardakhtSelectAll]\r\n" +
            "(\r\n" +
            "    @ParentGuCode uniqueidentifier,\r\n" +
            "    @FinancialYear int\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "BEGIN\r\n" +
            "	SELECT RequestPardakhtId, SumPrice, SumCashPrice, SumChequePrice, SumBankPrice, PardakhtDate, ReqPardakhtDate, ParCnt, ReqCnt,\r\n" +
            "	CASE ReqCnt WHEN 1 THEN (CASE ParCnt WHEN 1 THEN PardakhtNo ELSE N'' END)\r\n" +
            "	ELSE (CASE WHEN ParCnt + ReqParCnt = 0 THEN N'' WHEN ReqCnt - ParCnt = 0 THEN N'پرداخت شده' WHEN ReqCnt - ReqParCnt = 0 THEN '' ELSE N'در حال پیگیری' END) END AS PardakhtNo,\r\n" +
            "	CASE ReqCnt WHEN 1 THEN (CASE ReqParCnt WHEN 1 THEN ReqPardakhtNo ELSE N'' END)\r\n" +
            "	ELSE (CASE WHEN ParCnt + ReqParCnt = 0 THEN N'' WHEN ReqCnt - ParCnt = 0 THEN N'' WHEN ReqCnt - ReqParCnt = 0 THEN 'دستور پرداخت' ELSE N'در حال پیگیری' END) END AS ReqPardakhtNo\r\n" +
            "	INTO #RpDetail\r\n" +
            "	FROM (SELECT SUM(Rpd.Price) AS SumPrice, Rpd.RequestPardakhtId, SUM(Rpd.CashPrice) AS SumCashPrice, SUM(Rpd.ChequePrice) AS SumChequePrice,\r\n" +
            "		   SUM(Rpd.BankPrice) AS SumBankPrice, SUM(Pardakht.ParCnt) AS ParCnt, SUM(ReqPardakht.ReqParCnt) AS ReqParCnt, COUNT(Rpd.RequestPardakhtDetailId) AS ReqCnt,\r\n" +
            "		   MAX(Pardakht.PardakhtDate) AS PardakhtDate, MAX(ReqPardakht.ReqPardakhtDate) AS ReqPardakhtDate, MAX(Pardakht.PardakhtNo) AS PardakhtNo, MAX(ReqPardakht.ReqPardakhtNo) AS ReqPardakhtNo\r\n" +
            "	  FROM   dbo.RequestPardakht AS Rp INNER JOIN dbo.RequestPardakhtDetail AS Rpd ON Rp.RequestPardakhtId = Rpd.RequestPardakhtId OUTER APPLY\r\n" +
            "		(SELECT COUNT(*) AS ParCnt, MAX(Prd.PardakhtDate) AS PardakhtDate, MAX(Prd.PardakhtNo) AS PardakhtNo FROM tblPardakht AS Prd INNER JOIN dbo.RequestPardakhtDetail AS Rpdd ON Rpdd.GPardakhtId = Prd.GPardakhtID\r\n" +
            "			WHERE Rpd.RequestPardakhtDetailId = Rpdd.RequestPardakhtDetailId AND IsRequest = 0) AS Pardakht OUTER APPLY\r\n" +
            "		(SELECT COUNT(*) AS ReqParCnt, MAX(Prd.PardakhtDate) AS ReqPardakhtDate, MAX(Prd.PardakhtNo) AS ReqPardakhtNo FROM tblPardakht AS Prd INNER JOIN dbo.RequestPardakhtDetail AS Rpdd ON Rpdd.GPardakhtId = Prd.GPardakhtID\r\n" +
            "			WHERE Rpd.RequestPardakhtDetailId = Rpdd.RequestPardakhtDetailId AND IsRequest = 1) AS ReqPardakht\r\n" +
            "	  WHERE GCreatedBy IN (SELECT GuCode FROM TUA_ChildUser WHERE ParentGuCode = @ParentGuCode)\r\n" +
            "	  GROUP BY Rpd.RequestPardakhtId) AS VW_ReqPar\r\n" +

            "	SELECT Rp.RequestPardakhtId, Rp.RequestPardakhtNo, Rp.RequestPardakhtDate, Rp.RequestPardakhtTime, Rp.RequestPardakhtDesc, Rp.RequestPardakhtStatusCode,\r\n" +
            "		Rp.GBranchId, Rp.OperKindCode, Rp.GRequestBuyId, Rp.GPreFactorMasterId, Rp.GTankhahCostId, Rp.CenterProjectId1, Rp.CenterProjectId2, Rp.MasrafUnitId,\r\n" +
            "		Rp.GCreatedBy, Cr.uName AS CreatedByName, Rp.CreatedDate, Rp.GLastUpdatedBy, Lu.uName AS LastUpdatedByName, Rp.LastUpdatedDate, Rp.GOkBy, Rp.OkDate,\r\n" +
            "		Rps.RequestPardakhtStatusName, Pfm.PreFactorNo, Pfm.CustName AS PreFactorCustName, Tk.TankhahName, Tkc.TankhahCostNo, Tu.uName AS OkByName,\r\n" +
            "		Br.RequestNumber AS RequestBuyNo, SdtlBr.SubDetailName AS RequestBuyCustName, Mu.MasrafUnitCode, Mu.MasrafUnitName, Vcp1.SubDetailCode AS VcpCode1,\r\n" +
            "		Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Brc.BranchCode, Brc.BranchName, Opk.Title AS OperKindName,\r\n" +
            "	    Rp.GPardakhtId, PardakhtNo, PardakhtDate, ReqPardakhtNo, ReqPardakhtDate, SumPrice, SumCashPrice, SumChequePrice, SumBankPrice, Rp.GSaleRequestId,\r\n" +
            "        Sr.SaleRequestNo, Sr.CustName AS SaleRequestName, PardakhtStatusCode, CASE PardakhtStatusCode WHEN 2 THEN N'پرداخت شده' ELSE N'' END AS PardakhtStatusName\r\n" +
            "	FROM dbo.RequestPardakht AS Rp INNER JOIN\r\n" +
            "		dbo.RequestPardakhtStatus AS Rps ON Rp.RequestPardakhtStatusCode = Rps.RequestPardakhtStatusCode LEFT OUTER JOIN\r\n" +
            "		dbo.OperKind AS Opk ON Rp.OperKindCode = Opk.Code LEFT OUTER JOIN\r\n" +
            "		dbo.Branches AS Brc ON Rp.GBranchId = Brc.GBranchId LEFT OUTER JOIN\r\n" +
            "		dbo.View_PreFactorMaster AS Pfm ON Pfm.GPreFactorMasterID = Rp.GPreFactorMasterId LEFT OUTER JOIN\r\n" +
            "		dbo.TUA_User AS Cr ON Cr.GuCode = Rp.GCreatedBy LEFT OUTER JOIN\r\n" +
            "		dbo.TUA_User AS Lu ON Lu.GuCode = Rp.GLastUpdatedBy LEFT OUTER JOIN\r\n" +
            "		dbo.TUA_User AS Tu ON Tu.GuCode = Rp.GOkBy LEFT OUTER JOIN\r\n" +
            "		dbo.View_CenterProjects AS Vcp2 ON Rp.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
            "		dbo.View_CenterProjects AS Vcp1 ON Rp.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
            "		dbo.MasrafUnit AS Mu ON Rp.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN\r\n" +
            "		dbo.TankhahCost AS Tkc ON Rp.GTankhahCostId = Tkc.GTankhahCostID LEFT OUTER JOIN\r\n" +
            "		dbo.TanKhah AS Tk ON Tk.GTankhahID = Tkc.GTankhahID LEFT OUTER JOIN\r\n" +
            "		dbo.BuyRequest AS Br ON Rp.GRequestBuyId = Br.GBuyRequestId LEFT OUTER JOIN\r\n" +
            "		dbo.tblSubDetailGroup AS SdtlBr ON SdtlBr.GSubDetailID = Br.GSubDetailId LEFT OUTER JOIN\r\n" +
            "		#RpDetail ON Rp.RequestPardakhtId = #RpDetail.RequestPardakhtId LEFT OUTER JOIN\r\n" +
            "        dbo.View_SaleRequestMaster AS Sr ON Rp.GSaleRequestId = Sr.GSaleRequestMasterID\r\n" +
            "	WHERE Rp.GCreatedBy IN (SELECT GuCode FROM TUA_ChildUser WHERE ParentGuCode = @ParentGuCode)\r\n" +
            "		AND (SUBSTRING(Rp.RequestPardakhtDate, 1, 4) = @FinancialYear OR @FinancialYear = 0)\r\n" +
            "	ORDER BY Rp.RequestPardakhtNo DESC\r\n" +
            "END";
        // With one detail row, PardakhtNo is the detail's payment number when ParCnt is 1, and
        // ReqPardakhtNo is its request number when ReqParCnt is 1. With three details, two paid
        // and one requested (ParCnt 2, ReqParCnt 1), neither difference is 0, so both columns get
        // the shared fallback label. Three paid gives ReqCnt - ParCnt = 0, so PardakhtNo gets the
        // status-2 label and ReqPardakhtNo is empty. Three requested gives ReqPardakhtNo its own
        // label. @FinancialYear 0 returns every year, and RequestPardakhtNo sorts as text, so 9
        // precedes 10.
        this.ExecuteCommand(cmdStr);

        // This stub is replaced in full by the status recalculation that follows.
        cmdStr = "CREATE PROCEDURE [dbo].[usp_RequestPardakhtUpdateStatus] AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "SELECT * FROM dbo.RequestPardakht";
        this.ExecuteCommand(cmdStr);

        cmdStr = "ALTER PROCEDURE [dbo].[usp_RequestPardakhtUpdateStatus]\r\n" +
            "(\r\n" +
            "    @FinancialYear int\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "BEGIN\r\n" +
            "	SELECT RequestPardakhtId, CASE ReqCnt WHEN 1 THEN (CASE ParCnt WHEN 1 THEN 2 ELSE 1 END)\r\n" +
            "	ELSE (CASE WHEN ReqCnt - ParCnt = 0 THEN 2 ELSE 1 END) END AS PardakhtStatusCode\r\n" +
            "	INTO #RpDetail\r\n" +
            "	FROM (SELECT Rpd.RequestPardakhtId, SUM(Pardakht.ParCnt) AS ParCnt, COUNT(Rpd.RequestPardakhtDetailId) AS ReqCnt\r\n" +
            "		  FROM dbo.RequestPardakht AS Rp INNER JOIN dbo.RequestPardakhtDetail AS Rpd ON Rp.RequestPardakhtId = Rpd.RequestPardakhtId OUTER APPLY\r\n" +
            "			(SELECT COUNT(*) AS ParCnt FROM tblPardakht AS Prd INNER JOIN dbo.RequestPardakhtDetail AS Rpdd ON Rpdd.GPardakhtId = Prd.GPardakhtID\r\n" +
            "			 WHERE Rpd.RequestPardakhtDetailId = Rpdd.RequestPardakhtDetailId AND IsRequest = 0 AND FinancialYear = @FinancialYear) AS Pardakht\r\n" +
            "		 WHERE SUBSTRING(Rp.RequestPardakhtDate, 1, 4) = @FinancialYear AND Rp.PardakhtStatusCode < 2\r\n" +
            "		 GROUP BY Rpd.RequestPardakhtId) AS VW_ReqPar\r\n" +

            "	UPDATE RequestPardakht\r\n" +
            "	SET PardakhtStatusCode = #RpDetail.PardakhtStatusCode\r\n" +
            "	FROM dbo.RequestPardakht AS Rp INNER JOIN #RpDetail ON Rp.RequestPardakhtId = #RpDetail.RequestPardakhtId\r\n" +
            "	WHERE SUBSTRING(Rp.RequestPardakhtDate, 1, 4) = @FinancialYear\r\n" +
            "END";
        // Recomputes PardakhtStatusCode for one year, taken from the first four characters of
        // RequestPardakhtDate and converted to compare with the int parameter. Only requests still
        // below 2 and with at least one detail row are considered. A request gets 2 when ParCnt
        // equals ReqCnt and 1 otherwise, where ParCnt counts linked tblPardakht rows with
        // IsRequest 0 and that FinancialYear. For example, ReqCnt 1 with ParCnt 1 gives 2, and
        // ReqCnt 4 with ParCnt 3 gives 1. A request already at 2 is never re-examined, and no
        // result set is returned.
        this.ExecuteCommand(cmdStr);

        cmdStr = "CREATE PROCEDURE [dbo].[usp_RequestPardakhtSelectByRequestPardakhtStatusCode] AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "SELECT * FROM dbo.RequestPardakht";
        // Each procedure that uses #RpDetail creates it with SELECT INTO inside its own body. A
        // local temporary table made in a procedure is dropped when that procedure ends, so
        // reusing the name in three procedures does not clash between calls.
        this.ExecuteCommand(cmdStr);

        cmdStr = "ALTER PROCEDURE [dbo].[usp_RequestPardakhtSelectByRequestPardakhtStatusCode]\r\n" +
            "(\r\n" +
            "    @ParentGuCode uniqueidentifier,\r\n" +
            "    @RequestPardakhtStatusCode tinyint\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "BEGIN\r\n" +
            "	SELECT SUM(Rpd.Price) AS SumPrice, Rpd.RequestPardakhtId, SUM(Rpd.CashPrice) AS SumCashPrice,\r\n" +
            "		   SUM(Rpd.ChequePrice) AS SumChequePrice, SUM(Rpd.BankPrice) AS SumBankPrice\r\n" +
            "	INTO #RpDetail\r\n" +
            "	FROM   dbo.RequestPardakht AS Rp INNER JOIN dbo.RequestPardakhtDetail AS Rpd ON Rp.RequestPardakhtId = Rpd.RequestPardakhtId\r\n" +
            "	WHERE GCreatedBy IN (SELECT GuCode FROM TUA_ChildUser WHERE ParentGuCode = @ParentGuCode)\r\n" +
            "            AND Rp.RequestPardakhtStatusCode = @RequestPardakhtStatusCode\r\n" +
            "	GROUP BY Rpd.RequestPardakhtId\r\n" +

            "	SELECT Rp.RequestPardakhtId, Rp.RequestPardakhtNo, Rp.RequestPardakhtDate, Rp.RequestPardakhtTime, Rp.RequestPardakhtDesc, Rp.RequestPardakhtStatusCode,\r\n" +
            "		Rp.GBranchId, Rp.OperKindCode, Rp.GRequestBuyId, Rp.GPreFactorMasterId, Rp.GTankhahCostId, Rp.CenterProjectId1, Rp.CenterProjectId2, Rp.MasrafUnitId,\r\n" +
            "		Rp.GCreatedBy, Cr.uName AS CreatedByName, Rp.CreatedDate, Rp.GLastUpdatedBy, Lu.uName AS LastUpdatedByName, Rp.LastUpdatedDate, Rp.GOkBy, Rp.OkDate,\r\n" +
            "		Rps.RequestPardakhtStatusName, Pfm.PreFactorNo, Pfm.CustName AS PreFactorCustName, Tk.TankhahName, Tkc.TankhahCostNo, Tu.uName AS OkByName,\r\n" +
            "		Br.RequestNumber AS RequestBuyNo, SdtlBr.SubDetailName AS RequestBuyCustName, Mu.MasrafUnitCode, Mu.MasrafUnitName, Vcp1.SubDetailCode AS VcpCode1,\r\n" +
            "		Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Brc.BranchCode, Brc.BranchName, Opk.Title AS OperKindName,\r\n" +
            "	    Rp.GPardakhtId, '' AS PardakhtNo, '' AS PardakhtDate, '' AS ReqPardakhtNo, '' AS ReqPardakhtDate, SumPrice, SumCashPrice, SumChequePrice, SumBankPrice,\r\n" +
            "        Rp.GSaleRequestId, Sr.SaleRequestNo, Sr.CustName AS SaleRequestName, PardakhtStatusCode, CASE PardakhtStatusCode WHEN 2 THEN N'پرداخت شده' ELSE N'' END AS PardakhtStatusName\r\n" +
            "	FROM dbo.RequestPardakht AS Rp INNER JOIN\r\n" +
            "		dbo.RequestPardakhtStatus AS Rps ON Rp.RequestPardakhtStatusCode = Rps.RequestPardakhtStatusCode LEFT OUTER JOIN\r\n" +
            "		dbo.OperKind AS Opk ON Rp.OperKindCode = Opk.Code LEFT OUTER JOIN\r\n" +
            "		dbo.Branches AS Brc ON Rp.GBranchId = Brc.GBranchId LEFT OUTER JOIN\r\n" +
            "		dbo.View_PreFactorMaster AS Pfm ON Pfm.GPreFactorMasterID = Rp.GPreFactorMasterId LEFT OUTER JOIN\r\n" +
            "		dbo.TUA_User AS Cr ON Cr.GuCode = Rp.GCreatedBy LEFT OUTER JOIN\r\n" +
            "		dbo.TUA_User AS Lu ON Lu.GuCode = Rp.GLastUpdatedBy LEFT OUTER JOIN\r\n" +
            "		dbo.TUA_User AS Tu ON Tu.GuCode = Rp.GOkBy LEFT OUTER JOIN\r\n" +
            "		dbo.View_CenterProjects AS Vcp2 ON Rp.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
            "		dbo.View_CenterProjects AS Vcp1 ON Rp.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
            "		dbo.MasrafUnit AS Mu ON Rp.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN\r\n" +
            "		dbo.TankhahCost AS Tkc ON Rp.GTankhahCostId = Tkc.GTankhahCostID LEFT OUTER JOIN\r\n" +
            "		dbo.TanKhah AS Tk ON Tk.GTankhahID = Tkc.GTankhahID LEFT OUTER JOIN\r\n" +
            "		dbo.BuyRequest AS Br ON Rp.GRequestBuyId = Br.GBuyRequestId LEFT OUTER JOIN\r\n" +
            "		dbo.tblSubDetailGroup AS SdtlBr ON SdtlBr.GSubDetailID = Br.GSubDetailId LEFT OUTER JOIN\r\n" +
            "		#RpDetail ON Rp.RequestPardakhtId = #RpDetail.RequestPardakhtId LEFT OUTER JOIN\r\n" +
            "        dbo.View_SaleRequestMaster AS Sr ON Rp.GSaleRequestId = Sr.GSaleRequestMasterID\r\n" +
            "	WHERE Rp.GCreatedBy IN (SELECT GuCode FROM TUA_ChildUser WHERE ParentGuCode = @ParentGuCode)\r\n" +
            "        AND Rp.RequestPardakhtStatusCode = @RequestPardakhtStatusCode\r\n" +
            "	ORDER BY Rp.RequestPardakhtNo DESC\r\n" +
            "END";
        // Lists the requests of a parent's child users that have one RequestPardakhtStatusCode,
        // across all years. Here #RpDetail holds only the four sums per request, so the sums are
        // real while the payment number and date columns stay empty strings, as in the view. A
        // request with no detail rows gets NULL sums through the LEFT JOIN. The INNER JOIN to
        // RequestPardakhtStatus still drops rows whose status has no lookup row.
        this.ExecuteCommand(cmdStr);
    }
    }
}
