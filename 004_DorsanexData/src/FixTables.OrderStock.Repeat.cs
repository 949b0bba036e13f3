/*
 * Upgrades the order table tblOrderStock and the SQL objects that read or write it, by sending a
 * fixed series of T-SQL statements through ExecuteCommand, one statement per call. Data flows one
 * way, from these strings to the server; nothing is read back. The order of the calls carries the
 * logic. Columns are added before anything refers to them. Duplicate order numbers are renumbered
 * before the unique index is built. The insert and update procedures, the view and the three
 * report procedures are altered last, because they name the new columns and SQL Server checks
 * column names on an existing table when it compiles them.
 */
using Dorsanex.Core.Common;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region tblOrderStock

        /// <summary>
        /// Runs every tblOrderStock change in a fixed order, each statement as its own
        /// ExecuteCommand call. Separate calls matter because SQL Server compiles a whole batch
        /// before running it, so a statement that uses a column added earlier in the same batch
        /// would fail. The column additions come first. The UPDATE, the renumbering, the index and
        /// the altered procedures and view all depend on them, and the unique index depends on the
        /// renumbering having removed duplicate (OrderStockNo, FinancialYear) pairs.
        /// </summary>
        private void OrderStock()
        {
            #region Add Factor Columns

            // CreateBySaleFactor is NOT NULL with a default, so SQL Server fills every existing
            // row with 1 when the column is added, while GSaleFactorMasterId starts out NULL on
            // every existing row.
            var query = "ALTER TABLE dbo.tblOrderStock ADD\r\n" +
                        "	GSaleFactorMasterId uniqueidentifier NULL,\r\n" +
                        "	CreateBySaleFactor bit NOT NULL CONSTRAINT DF_tblOrderStock_CreateBySaleFactor DEFAULT CAST(1 AS BIT)";
            // Both columns must exist before the next statement, which reads GSaleFactorMasterId
            // and writes CreateBySaleFactor.
            ExecuteCommand(query);

            // Just after the columns are added, GSaleFactorMasterId is NULL on every old row, so
            // this turns all old rows to 0. Only rows inserted later keep the default of 1, unless
            // a sale factor id is linked to them. Example: an order table with 40 rows ends with
            // 40 rows at 0. A later insert through usp_tblOrderStockInsert that omits
            // @CreateBySaleFactor stores 1.
            query = "UPDATE tblOrderStock SET CreateBySaleFactor = CAST(0 AS BIT) WHERE GSaleFactorMasterId IS NULL";
            ExecuteCommand(query);

            // Both columns are nullable, so existing rows get NULL here. New rows get 0 from the
            // insert procedure's defaults when the caller leaves these parameters out.
            query = "ALTER TABLE dbo.tblOrderStock ADD\r\n" +
                        "\tIsLegal bit NULL,\r\n" +
                        "\tMashmolKindCode int NULL";
            ExecuteCommand(query);

            // Three nullable uniqueidentifier references. View_OrderStock resolves
            // CenterProjectId1 and CenterProjectId2 against View_CenterProjects.gID, and
            // MasrafUnitId against MasrafUnit.MasrafUnitId, through outer joins, so a NULL or
            // unmatched id only leaves the looked-up code and name empty.
            query = "ALTER TABLE dbo.tblOrderStock ADD\r\n" +
                        "\tCenterProjectId1 uniqueidentifier NULL,\r\n" +
                        "\tCenterProjectId2 uniqueidentifier NULL,\r\n" +
                        "\tMasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(query);
            #endregion

            // Runs only when some financial year holds the same OrderStockNo more than once. When
            // it runs, it renumbers every row in every year, not just the duplicates. ROW_NUMBER
            // restarts at 1 for each FinancialYear and orders rows by OrderStockDate, then the old
            // OrderStockNo, then OrderStockID. RIGHT('000000' + NID, 6) left-pads the result to
            // six characters. Example: a year with three rows whose date/number order is B, A, C
            // gets B = '000001', A = '000002', C = '000003'. Rows are matched back by
            // GOrderStockID. OrderStockDate is text, so the date order is string order.
            query = "IF EXISTS (SELECT TOP 1 1 FROM [dbo].[tblOrderStock] GROUP BY FinancialYear, OrderStockNo HAVING COUNT(*) > 1)\r\n" +
                        "BEGIN\r\n" +
                        "	UPDATE tblOrderStock SET [OrderStockNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)\r\n" +
                        "	FROM tblOrderStock INNER JOIN (\r\n" +
                        "		SELECT GOrderStockID, ROW_NUMBER() OVER (PARTITION BY FinancialYear ORDER BY OrderStockDate, OrderStockNo, OrderStockID) AS NID\r\n" +
                        "		FROM tblOrderStock) AS PPT ON tblOrderStock.GOrderStockID = PPT.GOrderStockID\r\n" +
                        "END";
            // Must finish before the index below is created, because CREATE UNIQUE INDEX fails
            // while any (OrderStockNo, FinancialYear) pair is still duplicated.
            ExecuteCommand(query);

            // Makes each OrderStockNo unique within a FinancialYear. The same number may still
            // appear in different years. With IGNORE_DUP_KEY = OFF, an insert or update that would
            // repeat a pair is rejected with an error rather than silently skipped. This applies
            // to both usp_tblOrderStockInsert and usp_tblOrderStockUpdate, since both write
            // OrderStockNo and FinancialYear.
            query = "CREATE UNIQUE NONCLUSTERED INDEX IX_OrderStockNo ON dbo.tblOrderStock\r\n" +
                        "	(\r\n" +
                        "	OrderStockNo,\r\n" +
                        "	FinancialYear\r\n" +
                        "	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(query);

            // Sets the column to nvarchar(500), the same length as the @OrderStockDesc parameter
            // of the insert and update procedures below.
            query = "ALTER TABLE tblOrderStock ALTER COLUMN OrderStockDesc nvarchar(500)";
            ExecuteCommand(query);

            #region OffLine Order

            // The default fills existing rows with 0. Only the insert procedure writes this
            // column. The update procedure leaves it as stored.
            query = "ALTER TABLE dbo.tblOrderStock ADD IsOffline bit NOT NULL CONSTRAINT DF_tblOrderStock_IsOffline DEFAULT 0";
            ExecuteCommand(query);

            // ReasonDate and ReasonTime use the same nvarchar(10) and nvarchar(5) text widths as
            // OrderStockDate and OrderStockTime. Neither procedure below writes these four
            // columns. View_OrderStock exposes them and resolves GReasonBy to a user name.
            query = "ALTER TABLE dbo.tblOrderStock ADD\r\n" +
                        "	GReasonBy uniqueidentifier NULL,\r\n" +
                        "	ReasonDate nvarchar(10) NULL,\r\n" +
                        "	ReasonTime nvarchar(5) NULL,\r\n" +
                        "	ReasonDesc nvarchar(200) NULL";
            // All column additions are done at this point. The procedure and view definitions that
            // follow depend on every one of them.
            ExecuteCommand(query);
            #endregion

            #region usp_tblOrderStockInsert

            // Parameters with a default are optional, so callers written before the new columns
            // existed can still run it. Omitting them gives CreateBySaleFactor = 1, IsLegal = 0,
            // IsOffline = 0, MashmolKindCode = 0 and NULL for the two CenterProjectId columns and
            // MasrafUnitId. SentStatusCode is always stored as NULL. GReasonBy, ReasonDate,
            // ReasonTime, ReasonDesc and GOrderTransfersID are not in the column list, so they
            // start as NULL. SET NOCOUNT ON suppresses the row-count message, and the final SELECT
            // returns the caller's own GOrderStockID as a one-row result. A repeated OrderStockNo
            // within the same FinancialYear is rejected by IX_OrderStockNo.
            query = "ALTER PROCEDURE [dbo].[usp_tblOrderStockInsert]\r\n" +
                        "(\r\n" +
                        "    @GOrderStockID uniqueidentifier,\r\n" +
                        "    @OrderStockNo nvarchar(10),\r\n" +
                        "    @AtfNo nvarchar(10) = '',\r\n" +
                        "    @OrderStockDate nvarchar(10),\r\n" +
                        "    @OrderStockTime nvarchar(5) = '',\r\n" +
                        "    @OrderStockDesc nvarchar(500),\r\n" +
                        "    @RegDate nvarchar(10),\r\n" +
                        "    @FinancialYear int,\r\n" +
                        "    @CreatedDate nvarchar(10),\r\n" +
                        "    @LastUpdatedDate nvarchar(10),\r\n" +
                        "    @OkDate nvarchar(10),\r\n" +
                        "    @GTafzilID5 uniqueidentifier,\r\n" +
                        "    @GTafzilID6 uniqueidentifier,\r\n" +
                        "    @GTafzilID uniqueidentifier,\r\n" +
                        "    @GInvID uniqueidentifier,\r\n" +
                        "    @GSanadID uniqueidentifier,\r\n" +
                        "    @GBillStockId uniqueidentifier,\r\n" +
                        "    @GInvAccId uniqueidentifier,\r\n" +
                        "    @GInvTafzil4ID uniqueidentifier,\r\n" +
                        "    @GInvTafzil5ID uniqueidentifier,\r\n" +
                        "    @GInvTafzil6ID uniqueidentifier,\r\n" +
                        "    @OrderKindCode int,\r\n" +
                        "    @GCreatedBy uniqueidentifier,\r\n" +
                        "    @GLastUpdatedBy uniqueidentifier,\r\n" +
                        "    @GOkBy uniqueidentifier,\r\n" +
                        "    @FinalStatusCode tinyint,\r\n" +
                        "    @OrderStockDesc1 nvarchar(500) = '',\r\n" +
                        "    @OrderStockDesc2 nvarchar(500) = '',\r\n" +
                        "    @OrderStockDesc3 nvarchar(500) = '',\r\n" +
                        "    @OrderStockDesc4 nvarchar(500) = '',\r\n" +
                        "    @OrderStockDesc5 nvarchar(500) = '',\r\n" +
                        "    @GReturnBuyAccID uniqueidentifier = NULL,\r\n" +
                        "    @SendSMSCheck bit = 0,\r\n" +
                        "    @TahvilGirande nvarchar(200) = '',\r\n" +
                        "    @TahvilDahande nvarchar(200) = '',\r\n" +
                        "    @GPreFactorID uniqueidentifier = null,\r\n" +
                        "    @GSaleRequestID uniqueidentifier = null,\r\n" +
                        "    @GSaleFactorMasterId uniqueidentifier = NULL,\r\n" +
                        "\t@CreateBySaleFactor bit = 1,\r\n" +
                        "\t@IsLegal bit = 0,\r\n" +
                        "\t@IsOffline bit = 0,\r\n" +
                        "\t@MashmolKindCode int = 0,\r\n" +
                        "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                        "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                        "    @MasrafUnitId uniqueidentifier = NULL\r\n" +
                        ")\r\nAS\r\nSET NOCOUNT ON\r\n" +
                        "INSERT INTO [tblOrderStock] (\r\n" +
                        "    [GOrderStockID],\r\n" +
                        "    [OrderStockNo],\r\n" +
                        "    [AtfNo],\r\n" +
                        "    [OrderStockDate],\r\n" +
                        "    [OrderStockTime],\r\n" +
                        "    [OrderStockDesc],\r\n" +
                        "    [RegDate],\r\n" +
                        "    [FinancialYear],\r\n" +
                        "    [CreatedDate],\r\n" +
                        "    [LastUpdatedDate],\r\n" +
                        "    [OkDate],\r\n" +
                        "    [GTafzilID5],\r\n" +
                        "    [GTafzilID6],\r\n" +
                        "    [GTafzilID],\r\n" +
                        "    [GInvID],\r\n" +
                        "    [GSanadID],\r\n" +
                        "    [GBillStockId],\r\n" +
                        "    [GInvAccId],\r\n" +
                        "    [GInvTafzil4ID],\r\n" +
                        "    [GInvTafzil5ID],\r\n" +
                        "    [GInvTafzil6ID],\r\n" +
                        "    [OrderKindCode],\r\n" +
                        "    [GCreatedBy],\r\n" +
                        "    [GLastUpdatedBy],\r\n" +
                        "    [GOkBy],\r\n" +
                        "    [FinalStatusCode],\r\n" +
                        "    [OrderStockDesc1],\r\n" +
                        "    [OrderStockDesc2],\r\n" +
                        "    [OrderStockDesc3],\r\n" +
                        "    [OrderStockDesc4],\r\n" +
                        "    [OrderStockDesc5],\r\n" +
                        "    [GReturnBuyAccID],\r\n" +
                        "    [SendSMSCheck],\r\n" +
                        "    [TahvilGirande],\r\n" +
                        "    [TahvilDahande],\r\n" +
                        "    [GPreFactorID],\r\n" +
                        "    [GSaleRequestID],\r\n" +
                        "    [SentStatusCode],\r\n" +
                        "    [GSaleFactorMasterId],\r\n" +
                        "\t[CreateBySaleFactor],\r\n" +
                        "\t[IsLegal],\r\n" +
                        "\t[MashmolKindCode],\r\n" +
                        "    [CenterProjectId1],\r\n" +
                        "    [CenterProjectId2],\r\n" +
                        "    [MasrafUnitId],\r\n" +
                        "    [IsOffline]\r\n" +
                        ") VALUES (\r\n" +
                        "    @GOrderStockID,\r\n" +
                        "    @OrderStockNo,\r\n" +
                        "    @AtfNo,\r\n" +
                        "    @OrderStockDate,\r\n" +
                        "    @OrderStockTime,\r\n" +
                        "    @OrderStockDesc,\r\n" +
                        "    @RegDate,\r\n" +
                        "    @FinancialYear,\r\n" +
                        "    @CreatedDate,\r\n" +
                        "    @LastUpdatedDate,\r\n" +
                        "    @OkDate,\r\n" +
                        "    @GTafzilID5,\r\n" +
                        "    @GTafzilID6,\r\n" +
                        "    @GTafzilID,\r\n" +
                        "    @GInvID,\r\n" +
                        "    @GSanadID,\r\n" +
                        "    @GBillStockId,\r\n" +
                        "    @GInvAccId,\r\n" +
                        "    @GInvTafzil4ID,\r\n" +
                        "    @GInvTafzil5ID,\r\n" +
                        "    @GInvTafzil6ID,\r\n" +
                        "    @OrderKindCode,\r\n" +
                        "    @GCreatedBy,\r\n" +
                        "    @GLastUpdatedBy,\r\n" +
                        "    @GOkBy,\r\n" +
                        "    @FinalStatusCode,\r\n" +
                        "    @OrderStockDesc1,\r\n" +
                        "    @OrderStockDesc2,\r\n" +
                        "    @OrderStockDesc3,\r\n" +
                        "    @OrderStockDesc4,\r\n" +
                        "    @OrderStockDesc5,\r\n" +
                        "    @GReturnBuyAccID,\r\n" +
                        "    @SendSMSCheck,\r\n" +
                        "    @TahvilGirande,\r\n" +
                        "    @TahvilDahande,\r\n" +
                        "    @GPreFactorID,\r\n" +
                        "    @GSaleRequestID,\r\n" +
                        "    NULL,\r\n" +
                        "    @GSaleFactorMasterId,\r\n" +
                        "\t@CreateBySaleFactor,\r\n" +
                        "\t@IsLegal,\r\n" +
                        "\t@MashmolKindCode,\r\n" +
                        "    @CenterProjectId1,\r\n" +
                        "    @CenterProjectId2,\r\n" +
                        "    @MasrafUnitId,\r\n" +
                        "    @IsOffline\r\n" +
                        ")\r\nSELECT @GOrderStockID AS GOrderStockID";
            // Alters the procedure in place, so it must already exist on the server. Its column
            // list compiles only because the ADD statements above have run.
            ExecuteCommand(query);
            #endregion

            #region usp_tblOrderStockUpdate

            // Finds the row by @GOrderStockID and overwrites every listed column. An unknown id
            // updates nothing and raises no error. SentStatusCode is reset to NULL on every call.
            // GSaleFactorMasterId, CreateBySaleFactor, IsOffline, GOrderTransfersID and the four
            // reason columns are not in the SET list, so an update keeps their stored values.
            // Changing OrderStockNo or FinancialYear to a pair already used by another row fails
            // on IX_OrderStockNo. The optional parameters fall back to the same defaults as in the
            // insert procedure. An update that omits IsLegal or MashmolKindCode therefore writes 0
            // over whatever was stored.
            query = "ALTER PROCEDURE [dbo].[usp_tblOrderStockUpdate]\r\n" +
                        "(\r\n" +
                        "    @OrderStockNo nvarchar(10),\r\n" +
                        "    @AtfNo nvarchar(10) = '',\r\n" +
                        "    @OrderStockDate nvarchar(10),\r\n" +
                        "    @OrderStockTime nvarchar(5) = '',\r\n" +
                        "    @OrderStockDesc nvarchar(500),\r\n" +
                        "    @RegDate nvarchar(10),\r\n" +
                        "    @FinancialYear int,\r\n" +
                        "    @CreatedDate nvarchar(10),\r\n" +
                        "    @LastUpdatedDate nvarchar(10),\r\n" +
                        "    @OkDate nvarchar(10),\r\n" +
                        "    @GOrderStockID uniqueidentifier,\r\n" +
                        "    @GTafzilID5 uniqueidentifier,\r\n" +
                        "    @GTafzilID6 uniqueidentifier,\r\n" +
                        "    @GTafzilID uniqueidentifier,\r\n" +
                        "    @GInvID uniqueidentifier,\r\n" +
                        "    @GSanadID uniqueidentifier,\r\n" +
                        "    @GBillStockId uniqueidentifier,\r\n" +
                        "    @GInvAccId uniqueidentifier,\r\n" +
                        "    @GInvTafzil4ID uniqueidentifier,\r\n" +
                        "    @GInvTafzil5ID uniqueidentifier,\r\n" +
                        "    @GInvTafzil6ID uniqueidentifier,\r\n" +
                        "    @OrderKindCode int,\r\n" +
                        "    @GCreatedBy uniqueidentifier,\r\n" +
                        "    @GLastUpdatedBy uniqueidentifier,\r\n" +
                        "    @GOkBy uniqueidentifier,\r\n" +
                        "    @FinalStatusCode tinyint,\r\n" +
                        "    @OrderStockDesc1 nvarchar(500) = '',\r\n" +
                        "    @OrderStockDesc2 nvarchar(500) = '',\r\n" +
                        "    @OrderStockDesc3 nvarchar(500) = '',\r\n" +
                        "    @OrderStockDesc4 nvarchar(500) = '',\r\n" +
                        "    @OrderStockDesc5 nvarchar(500) = '',\r\n" +
                        "    @GReturnBuyAccID uniqueidentifier = NULL,\r\n" +
                        "    @SendSMSCheck bit = 0,\r\n" +
                        "    @TahvilGirande nvarchar(200) = '',\r\n" +
                        "    @TahvilDahande nvarchar(200) = '',\r\n" +
                        "    @GPreFactorID uniqueidentifier = null,\r\n" +
                        "    @GSaleRequestID uniqueidentifier = null,\r\n" +
                        "\t@IsLegal bit = 0,\r\n" +
                        "\t@MashmolKindCode int = 0,\r\n" +
                        "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                        "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                        "    @MasrafUnitId uniqueidentifier = NULL\r\n" +
                        ")\r\nAS\r\nSET NOCOUNT ON\r\n" +
                        "UPDATE\r\n" +
                        "    [tblOrderStock]\r\n" +
                        "SET\r\n" +
                        "    [OrderStockNo] = @OrderStockNo,\r\n" +
                        "    [AtfNo] = @AtfNo,\r\n" +
                        "    [OrderStockDate] = @OrderStockDate,\r\n" +
                        "    [OrderStockTime] = @OrderStockTime,\r\n" +
                        "    [OrderStockDesc] = @OrderStockDesc,\r\n" +
                        "    [RegDate] = @RegDate,\r\n" +
                        "    [FinancialYear] = @FinancialYear,\r\n" +
                        "    [CreatedDate] = @CreatedDate,\r\n" +
                        "    [LastUpdatedDate] = @LastUpdatedDate,\r\n" +
                        "    [OkDate] = @OkDate,\r\n" +
                        "    [GTafzilID5] = @GTafzilID5,\r\n" +
                        "    [GTafzilID6] = @GTafzilID6,\r\n" +
                        "    [GTafzilID] = @GTafzilID,\r\n" +
                        "    [GInvID] = @GInvID,\r\n" +
                        "    [GSanadID] = @GSanadID,\r\n" +
                        "    [GBillStockId] = @GBillStockId,\r\n" +
                        "    [GInvAccId] = @GInvAccId,\r\n" +
                        "    [GInvTafzil4ID] = @GInvTafzil4ID,\r\n" +
                        "    [GInvTafzil5ID] = @GInvTafzil5ID,\r\n" +
                        "    [GInvTafzil6ID] = @GInvTafzil6ID,\r\n" +
                        "    [OrderKindCode] = @OrderKindCode,\r\n" +
                        "    [GCreatedBy] = @GCreatedBy,\r\n" +
                        "    [GLastUpdatedBy] = @GLastUpdatedBy,\r\n" +
                        "    [GOkBy] = @GOkBy,\r\n" +
                        "    [FinalStatusCode] = @FinalStatusCode,\r\n" +
                        "    [OrderStockDesc1] = @OrderStockDesc1,\r\n" +
                        "    [OrderStockDesc2] = @OrderStockDesc2,\r\n" +
                        "    [OrderStockDesc3] = @OrderStockDesc3,\r\n" +
                        "    [OrderStockDesc4] = @OrderStockDesc4,\r\n" +
                        "    [OrderStockDesc5] = @OrderStockDesc5,\r\n" +
                        "    [GReturnBuyAccID] = @GReturnBuyAccID,\r\n" +
                        "    [SendSMSCheck] = @SendSMSCheck,\r\n" +
                        "    [TahvilGirande] = @TahvilGirande,\r\n" +
                        "    [TahvilDahande] = @TahvilDahande,\r\n" +
                        "    [GPreFactorID] = @GPreFactorID,\r\n" +
                        "    [GSaleRequestID] = @GSaleRequestID,\r\n" +
                        "    [SentStatusCode] = NULL,\r\n" +
                        "\t[IsLegal] = @IsLegal,\r\n" +
                        "\t[MashmolKindCode] = @MashmolKindCode,\r\n" +
                        "    [CenterProjectId1] = @CenterProjectId1,\r\n" +
                        "    [CenterProjectId2] = @CenterProjectId2,\r\n" +
                        "    [MasrafUnitId] = @MasrafUnitId\r\n" +
                        "WHERE\r\n" +
                        "    [GOrderStockID] = @GOrderStockID";
            // Must run after the IsLegal, MashmolKindCode and cost-centre columns were added,
            // since the SET list names them.
            ExecuteCommand(query);
            #endregion

            #region View_OrderStock

            // Every lookup is a LEFT OUTER JOIN, so each order row appears even when a referenced
            // user, account, sub-detail, status, voucher, inventory, cost centre or sale request
            // is missing or NULL; the looked-up columns are then NULL. TUA_User is joined four
            // times under separate aliases, giving the names of GCreatedBy, GLastUpdatedBy, GOkBy
            // and GReasonBy. tblSubDetailGroup is joined six times, once for each sub-detail
            // reference. Columns such as TahvilGirande, GPreFactorID and IsLegal are written
            // without an alias. They compile only while no other joined table or view has a column
            // of the same name; otherwise the ALTER fails as ambiguous.
            query = "ALTER VIEW [dbo].[View_OrderStock]\r\nAS\r\n" +
                        "SELECT Cr.uName, Inv.InvCode, Inv.InvName, dbo.FinalStatus.Title AS FinalStatusName, OdS.OrderStockID, OdS.SendSMSCheck, OdS.OrderStockNo,\r\n" +
                        "\tOdS.AtfNo, OdS.OrderStockDate, OdS.OrderStockDesc, OdS.RegDate, OdS.FinancialYear, OdS.CreatedDate, OdS.LastUpdatedDate, OdS.OkDate, OdS.GOrderStockID,\r\n" +
                        "\tOdS.OrderStockTime, OdS.GInvID, OdS.GTafzilID, OdS.GSanadID, OdS.GBillStockId, OdS.GInvAccId, OdS.SentStatusCode, OdS.GInvTafzil4ID, OdS.GInvTafzil5ID,\r\n" +
                        "\tOdS.GInvTafzil6ID, OdS.GCreatedBy,OdS.GLastUpdatedBy, OdS.GOkBy, OdS.GTafzilID5, OdS.GTafzilID6, Cdo.AccCode, Cdo.AccName, OdS.FinalStatusCode,\r\n" +
                        "\tSdtl.SubDetailCode, Sdtl.SubDetailName, Sdt5.SubDetailCode AS InvTafzil4Code, Sdt5.SubDetailName AS InvTafzil4Name, Sdt2.SubDetailCode AS InvTafzil5Code,\r\n" +
                        "\tSdt2.SubDetailName AS InvTafzil5Name, Sdt1.SubDetailCode AS InvTafzil6Code, Sdt1.SubDetailName AS InvTafzil6Name, Sdt4.SubDetailCode AS SubDetailCode5,\r\n" +
                        "\tSdt4.SubDetailName AS SubDetailName5, Sdt3.SubDetailCode AS SubDetailCode6, Sdt3.SubDetailName AS SubDetailName6, dbo.StockOrderKind.OrderKindCode,\r\n" +
                        "\tSnd.SanadID, Snd.SanadNo, Snd.SanadDate, dbo.StockOrderKind.OrderKindName, OdS.OrderStockDesc1, OdS.OrderStockDesc2, OdS.OrderStockDesc3, OdS.OrderStockDesc4,\r\n" +
                        "\tOdS.OrderStockDesc5, OdS.GReturnBuyAccID, Cd.AccCode AS ReturnBuyAccCode, TahvilGirande, TahvilDahande, GOrderTransfersID, GPreFactorID, GSaleRequestID,\r\n" +
                        "\tSr.SaleRequestNo, Sr.CustName AS SaleRequestCustName, GSaleFactorMasterId, CreateBySaleFactor, MashmolKindCode, IsLegal, OdS.CenterProjectId1,\r\n" +
                        "\tVcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,\tOdS.CenterProjectId2, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2,\r\n" +
                        "\tOdS.MasrafUnitId, Mu.MasrafUnitCode, Mu.MasrafUnitName, Lu.uName AS LastUpdatedByName, Ob.uName AS OkByName, OdS.IsOffline, Ods.GReasonBy, Rb.uName AS ReasonByName,\r\n" +
                        "\tOdS.ReasonDate,\tOdS.ReasonTime, Ods.ReasonDesc\r\nFROM dbo.tblOrderStock AS OdS LEFT OUTER JOIN\r\n" +
                        "\t dbo.tblSubDetailGroup AS Sdt5 ON Sdt5.GSubDetailID = OdS.GInvTafzil4ID LEFT OUTER JOIN\r\n" +
                        "    dbo.tblSubDetailGroup AS Sdt2 ON Sdt2.GSubDetailID = OdS.GInvTafzil5ID LEFT OUTER JOIN\r\n" +
                        "    dbo.tblCoding AS Cd ON OdS.GReturnBuyAccID = Cd.GAccID LEFT OUTER JOIN\r\n" +
                        "    dbo.StockOrderKind ON OdS.OrderKindCode = dbo.StockOrderKind.OrderKindCode LEFT OUTER JOIN\r\n" +
                        "    dbo.tblSanad AS Snd ON OdS.GSanadID = Snd.GSanadID LEFT OUTER JOIN\r\n" +
                        "    dbo.tblSubDetailGroup AS Sdt4 ON OdS.GTafzilID5 = Sdt4.GSubDetailID LEFT OUTER JOIN\r\n" +
                        "    dbo.TUA_User AS Cr ON OdS.GCreatedBy = Cr.GuCode LEFT OUTER JOIN\r\n" +
                        "    dbo.TUA_User AS Lu ON OdS.GLastUpdatedBy = Lu.GuCode LEFT OUTER JOIN\r\n" +
                        "    dbo.TUA_User AS Ob ON OdS.GOkBy = Ob.GuCode LEFT OUTER JOIN\r\n" +
                        "    dbo.TUA_User AS Rb ON OdS.GReasonBy = Rb.GuCode LEFT OUTER JOIN\r\n" +
                        "    dbo.FinalStatus ON OdS.FinalStatusCode = dbo.FinalStatus.Code LEFT OUTER JOIN\r\n" +
                        "    dbo.tblSubDetailGroup AS Sdt3 ON OdS.GTafzilID6 = Sdt3.GSubDetailID LEFT OUTER JOIN\r\n" +
                        "    dbo.tblSubDetailGroup AS Sdt1 ON OdS.GInvTafzil6ID = Sdt1.GSubDetailID LEFT OUTER JOIN\r\n" +
                        "    dbo.tblCoding AS Cdo ON OdS.GInvAccId = Cdo.GAccID LEFT OUTER JOIN\r\n" +
                        "    dbo.tblSubDetailGroup AS Sdtl ON OdS.GTafzilID = Sdtl.GSubDetailID LEFT OUTER JOIN\r\n" +
                        "    dbo.View_Inv AS Inv ON OdS.GInvID = Inv.GInvID LEFT OUTER JOIN\r\n" +
                        "    dbo.View_CenterProjects AS Vcp1 ON OdS.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                        "    dbo.View_CenterProjects AS Vcp2 ON OdS.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                        "    dbo.MasrafUnit AS Mu ON OdS.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN\r\n" +
                        "    dbo.View_SaleRequestMaster AS Sr ON OdS.GSaleRequestId = Sr.GSaleRequestMasterID";
            // Needs IsOffline and the reason columns to exist, which is why the view is altered
            // after the OffLine Order statements.
            ExecuteCommand(query);
            #endregion

            #region usp_StockOrderReportSelectAll

            // Returns one row per order item, not per order. The INNER JOINs drop any order that
            // has no items, or whose item, goods, group, inventory, FinalStatus or GTafzilID
            // sub-detail has no match. GTafzilID5 and GTafzilID6 are outer-joined and may be NULL.
            // A NULL GUID parameter, @FinalStatusCode = 0 or an empty @SefareshNo / @RadyabiNo
            // switches that filter off. The goods filter reads the table TmpKala, which must hold
            // the wanted GKalaId values before the call; if it is empty, no rows come back. Dates
            // are compared as text, inclusive at both ends. TotalPriceOfKala is Quantityv1 *
            // UnitPrice; for example, 3 units at 250 give 750. ReturnBuyAccCode is always an empty
            // string.
            query = "ALTER PROCEDURE [dbo].[usp_StockOrderReportSelectAll]\r\n" +
                        "(\r\n" +
                        "    @GCustID uniqueidentifier,\r\n" +
                        "    @GInvID uniqueidentifier,\r\n" +
                        "    @FinalStatusCode nvarchar(10),\r\n" +
                        "    @FromDate nvarchar(10),\r\n" +
                        "    @ToDate nvarchar(10),\r\n" +
                        "    @SefareshNo nvarchar(50),\r\n" +
                        "    @RadyabiNo nvarchar(50),\r\n" +
                        "    @FinancialYear nvarchar(4),\r\n" +
                        "    @GSubDetailID5 uniqueidentifier,\r\n" +
                        "    @GSubDetailID6 uniqueidentifier\r\n" +
                        ")\r\n" +
                        "AS\r\n" +
                        "SELECT Ods.GOrderStockID, Ods.OrderStockNo, Ods.AtfNo, Ods.OrderStockDate, Ods.GInvID, Iv.InvName, Osd.GKalaID, KL.KalaNo, IsLegal,\r\n" +
                        "    KL.KalaName, KL.vahed1, KL.GGroupID, KG.GroupName, KG.GroupCode, Osd.Quantityv1, Osd.UnitPrice, Ods.SendSMSCheck, Ods.IsOffline,\r\n" +
                        "    Osd.Quantityv1 * Osd.UnitPrice AS TotalPriceOfKala, Ods.GTafzilID AS GCustID, SDtl4.SubDetailName, SDtl4.SubDetailCode,\r\n" +
                        "    Ods.FinalStatusCode, FS.Title, Osd.RadyabiNo, Osd.SefareshNo, Ods.GTafzilID6, Ods.GTafzilID5, SDtl5.SubDetailCode AS SubDetailCode5,\r\n" +
                        "    SDtl5.SubDetailName AS SubDetailName5, Ods.OrderStockTime, SDtl6.SubDetailCode AS SubDetailCode6, SDtl6.SubDetailName AS SubDetailName6,\r\n" +
                        "    GPreFactorID, GSaleRequestID, OrderStockDesc1, OrderStockDesc2, OrderStockDesc3, OrderStockDesc4, OrderStockDesc5, GReturnBuyAccID,\r\n" +
                        "    '' AS ReturnBuyAccCode, TahvilGirande, TahvilDahande, GOrderTransfersID, GSaleFactorMasterId, CreateBySaleFactor, MashmolKindCode\r\n" +
                        "FROM  dbo.tblOrderStock AS Ods INNER JOIN\r\n" +
                        "    dbo.tblOrderStockItems AS Osd ON Ods.GOrderStockID = Osd.GOrderStockID INNER JOIN\r\n" +
                        "    dbo.tblKala AS KL ON Osd.GKalaID = KL.GKalaID INNER JOIN\r\n" +
                        "    dbo.KalaGroup AS KG ON KL.GGroupID = KG.GGroupID INNER JOIN\r\n" +
                        "    dbo.tblInv AS Iv ON Ods.GInvID = Iv.GInvID INNER JOIN\r\n" +
                        "    dbo.FinalStatus AS FS ON Ods.FinalStatusCode = FS.Code INNER JOIN\r\n" +
                        "    dbo.tblSubDetailGroup AS SDtl4 ON Ods.GTafzilID = SDtl4.GSubDetailID LEFT OUTER JOIN\r\n" +
                        "    dbo.tblSubDetailGroup AS SDtl6 ON Ods.GTafzilID6 = SDtl6.GSubDetailID LEFT OUTER JOIN\r\n" +
                        "    dbo.tblSubDetailGroup AS SDtl5 ON Ods.GTafzilID5 = SDtl5.GSubDetailID\r\n" +
                        "WHERE\r\n" +
                        "    (Ods.GInvID = @GInvID OR @GInvID IS NULL)\r\n" +
                        "    AND\r\n" +
                        "    (Osd.GKalaID IN (SELECT TmpKala.GKalaId FROM TmpKala))\r\n" +
                        "    AND\r\n" +
                        "    Ods.FinancialYear = @FinancialYear\r\n" +
                        "    AND\r\n" +
                        "    (Ods.FinalStatusCode = @FinalStatusCode OR @FinalStatusCode = 0)\r\n" +
                        "    AND\r\n" +
                        "    (Ods.GTafzilId = @GCustID OR @GCustID IS NULL)\r\n" +
                        "    AND\r\n" +
                        "    (Osd.SefareshNo = @SefareshNo OR @SefareshNo = '')\r\n" +
                        "    AND\r\n" +
                        "    (Osd.RadyabiNo = @RadyabiNo OR @RadyabiNo = '')\r\n" +
                        "    AND\r\n" +
                        "    (Ods.OrderStockDate BETWEEN @FromDate AND @ToDate)\r\n" +
                        "    AND\r\n" +
                        "    (Ods.GTafzilId5 = @GSubDetailID5 OR @GSubDetailID5 IS NULL)\r\n" +
                        "    AND\r\n" +
                        "    (Ods.GTafzilId6 = @GSubDetailID6 OR @GSubDetailID6 IS NULL)";
            // This report now also returns IsLegal and IsOffline, so readers of its result can
            // pick up the new fields.
            ExecuteCommand(query);
            #endregion

            #region usp_StockOrderReportSelectAllByKalaID

            // Has the same joins and columns as usp_StockOrderReportSelectAll, minus IsOffline. It
            // filters on a single @GKalaID instead of the TmpKala table, and a NULL @GKalaID
            // returns every goods item. @FinancialYear is an int and @FinalStatusCode a tinyint
            // here, so no text conversion takes place in those comparisons. A status of 0 still
            // means every status, and an empty @SefareshNo or @RadyabiNo means no filter on that
            // field.
            query = "ALTER PROCEDURE [dbo].[usp_StockOrderReportSelectAllByKalaID] (\r\n" +
                        "    @FinancialYear int,\r\n" +
                        "    @GKalaID uniqueidentifier,\r\n" +
                        "    @SefareshNo nvarchar(50),\r\n" +
                        "    @RadyabiNo nvarchar(50),\r\n" +
                        "    @FinalStatusCode tinyint,\r\n" +
                        "    @FromDate nvarchar(10),\r\n" +
                        "    @ToDate nvarchar(10),\r\n" +
                        "    @GSubDetailID5 uniqueidentifier,\r\n" +
                        "    @GSubDetailID6 uniqueidentifier\r\n" +
                        ")\r\n" +
                        "AS\r\n" +
                        "SET NOCOUNT ON\r\n" +
                        "SELECT Ods.GOrderStockID, Ods.OrderStockNo, Ods.AtfNo, Ods.OrderStockDate, Ods.GInvID, Iv.InvName, Osd.GKalaID, KL.KalaNo, IsLegal,\r\n" +
                        "    KL.KalaName, KL.vahed1, KL.GGroupID, KG.GroupName, KG.GroupCode, Osd.Quantityv1, Osd.UnitPrice, Ods.SendSMSCheck,\r\n" +
                        "    Osd.Quantityv1 * Osd.UnitPrice AS TotalPriceOfKala, Ods.GTafzilID AS GCustID, SDtl4.SubDetailName, SDtl4.SubDetailCode,\r\n" +
                        "    Ods.FinalStatusCode, FS.Title, Osd.RadyabiNo, Osd.SefareshNo, Ods.GTafzilID6, Ods.GTafzilID5, SDtl5.SubDetailCode AS SubDetailCode5,\r\n" +
                        "    SDtl5.SubDetailName AS SubDetailName5, Ods.OrderStockTime, SDtl6.SubDetailCode AS SubDetailCode6, SDtl6.SubDetailName AS SubDetailName6,\r\n" +
                        "    GPreFactorID, GSaleRequestID, OrderStockDesc1, OrderStockDesc2, OrderStockDesc3, OrderStockDesc4, OrderStockDesc5, GReturnBuyAccID,\r\n" +
                        "    '' AS ReturnBuyAccCode, TahvilGirande, TahvilDahande, GOrderTransfersID, GSaleFactorMasterId, CreateBySaleFactor, MashmolKindCode\r\n" +
                        "FROM  dbo.tblOrderStock AS Ods INNER JOIN\r\n" +
                        "    dbo.tblOrderStockItems AS Osd ON Ods.GOrderStockID = Osd.GOrderStockID INNER JOIN\r\n" +
                        "    dbo.tblKala AS KL ON Osd.GKalaID = KL.GKalaID INNER JOIN\r\n" +
                        "    dbo.KalaGroup AS KG ON KL.GGroupID = KG.GGroupID INNER JOIN\r\n" +
                        "    dbo.tblInv AS Iv ON Ods.GInvID = Iv.GInvID INNER JOIN\r\n" +
                        "    dbo.FinalStatus AS FS ON Ods.FinalStatusCode = FS.Code INNER JOIN\r\n" +
                        "    dbo.tblSubDetailGroup AS SDtl4 ON Ods.GTafzilID = SDtl4.GSubDetailID LEFT OUTER JOIN\r\n" +
                        "    dbo.tblSubDetailGroup AS SDtl6 ON Ods.GTafzilID6 = SDtl6.GSubDetailID LEFT OUTER JOIN\r\n" +
                        "    dbo.tblSubDetailGroup AS SDtl5 ON Ods.GTafzilID5 = SDtl5.GSubDetailID\r\n" +
                        "WHERE (Osd.GKalaID = @GKalaID OR @GKalaID IS NULL) AND\r\n" +
                        "    (Ods.FinancialYear = @FinancialYear) AND\r\n" +
                        "    (Osd.SefareshNo = @SefareshNo OR @SefareshNo = '') AND\r\n" +
                        "    (Osd.RadyabiNo = @RadyabiNo OR @RadyabiNo = '') AND\r\n" +
                        "    (Ods.FinalStatusCode = @FinalStatusCode OR @FinalStatusCode = 0) AND\r\n" +
                        "    (Ods.OrderStockDate BETWEEN @FromDate AND @ToDate) AND\r\n" +
                        "    (Ods.GTafzilId5 = @GSubDetailID5 OR @GSubDetailID5 IS NULL) AND\r\n" +
                        "    (Ods.GTafzilId6 = @GSubDetailID6 OR @GSubDetailID6 IS NULL)";
            // Needs IsLegal, GSaleFactorMasterId, CreateBySaleFactor and MashmolKindCode to exist,
            // since the select list names them.
            ExecuteCommand(query);
            #endregion

            #region usp_StockOrderByKalaReportSelectAll

            // Sums Quantityv1 over matching order items, giving one row per inventory, goods item,
            // group, RadyabiNo and SefareshNo. For example, two orders that each hold 5 units of
            // the same goods with the same RadyabiNo and SefareshNo come out as one row with 10.
            // The inventory name comes from the item's GInvID, not the order's. Order-level
            // filters sit in WHERE and apply before grouping. The item-level filters sit in
            // HAVING, but every column they test is a GROUP BY column, so they remove the same
            // rows WHERE would. FinalStatus is not joined, so an order is counted even if its
            // status code has no FinalStatus row. @FinalStatusCode = 0 still means every status.
            query = "ALTER PROCEDURE [dbo].[usp_StockOrderByKalaReportSelectAll] (\r\n" +
                        "    @GCustID uniqueidentifier,\r\n" +
                        "    @GInvID uniqueidentifier,\r\n" +
                        "    @FinalStatusCode nvarchar(10),\r\n" +
                        "    @FinancialYear nvarchar(4),\r\n" +
                        "    @FromDate nvarchar(10),\r\n" +
                        "    @ToDate nvarchar(10),\r\n" +
                        "    @SefareshNo nvarchar(50),\r\n" +
                        "    @RadyabiNo nvarchar(50),\r\n" +
                        "    @GSubDetailID5 uniqueidentifier,\r\n" +
                        "    @GSubDetailID6 uniqueidentifier\r\n" +
                        ")\r\n" +
                        "AS\r\n" +
                        "SELECT     dbo.tblOrderStockItems.GInvID, dbo.tblInv.InvName, dbo.tblOrderStockItems.GKalaID, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1,\r\n" +
                        "            dbo.tblKala.GGroupID, dbo.KalaGroup.GroupName, dbo.KalaGroup.GroupCode, SUM(dbo.tblOrderStockItems.Quantityv1) AS Quantityv1,\r\n" +
                        "            dbo.tblOrderStockItems.RadyabiNo, dbo.tblOrderStockItems.SefareshNo\r\n" +
                        "FROM         dbo.tblOrderStock INNER JOIN\r\n" +
                        "            dbo.tblOrderStockItems ON dbo.tblOrderStock.GOrderStockID = dbo.tblOrderStockItems.GOrderStockID INNER JOIN\r\n" +
                        "            dbo.tblKala ON dbo.tblOrderStockItems.GKalaID = dbo.tblKala.GKalaID INNER JOIN\r\n" +
                        "            dbo.KalaGroup ON dbo.tblKala.GGroupID = dbo.KalaGroup.GGroupID INNER JOIN\r\n" +
                        "            dbo.tblInv ON dbo.tblOrderStockItems.GInvID = dbo.tblInv.GInvID\r\n" +
                        "WHERE\t\ttblOrderStock.FinancialYear = @FinancialYear\r\n" +
                        "        \tAND\r\n" +
                        "        \t(tblOrderStock.FinalStatusCode = @FinalStatusCode OR @FinalStatusCode = 0)\r\n" +
                        "        \tAND\r\n" +
                        "        \t(tblOrderStock.GTafzilId = @GCustID OR @GCustID IS NULL)\r\n" +
                        "        \tAND\r\n" +
                        "        \t(tblOrderStock.OrderStockDate BETWEEN @FromDate AND @ToDate)\r\n" +
                        "        \tAND\r\n" +
                        "        \t(tblOrderStock.GTafzilId5 = @GSubDetailID5 OR @GSubDetailID5 IS NULL)\r\n" +
                        "        \tAND\r\n" +
                        "        \t(tblOrderStock.GTafzilId6 = @GSubDetailID6 OR @GSubDetailID6 IS NULL)\r\n" +
                        "GROUP BY dbo.tblOrderStockItems.GInvID, dbo.tblInv.InvName, dbo.tblOrderStockItems.GKalaID, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1,\r\n" +
                        "            dbo.tblKala.GGroupID, dbo.KalaGroup.GroupName, dbo.KalaGroup.GroupCode, dbo.tblOrderStockItems.RadyabiNo, dbo.tblOrderStockItems.SefareshNo\r\n" +
                        "HAVING      (tblOrderStockItems.GInvID = @GInvID OR @GInvID IS NULL)\r\n" +
                        "        \tAND\r\n" +
                        "        \t(tblOrderStockItems.SefareshNo = @SefareshNo OR @SefareshNo = '')\r\n" +
                        "        \tAND\r\n" +
                        "        \t(tblOrderStockItems.RadyabiNo = @RadyabiNo OR @RadyabiNo = '')\r\n" +
                        "        \tAND\r\n" +
                        "        \ttblOrderStockItems.GKalaID IN (SELECT GKalaId FROM TmpKala)";
            // This is the last statement. Any new tblOrderStock object that depends on the columns
            // added above belongs after it.
            ExecuteCommand(query);
            #endregion
        }
        #endregion
    }
}
