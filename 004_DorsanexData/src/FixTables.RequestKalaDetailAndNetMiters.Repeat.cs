/*
 * Upgrades a SQL Server database by building T-SQL text and handing each batch to ExecuteCommand
 * in a set order. RequestKalaDetail changes its amount columns, gains secondary-unit, sale
 * request, center project, MasrafUnit and description columns, and loses its old key columns. It
 * then gets an insert procedure and two views that read those new columns. The other methods
 * rewrite insert and update procedures for several lookup tables: every insert makes its key with
 * newid() and returns it in a one-row result, and every update finds its row by that
 * uniqueidentifier key. Most view rewrites send a CREATE VIEW before the ALTER VIEW of the same
 * name, and within a method later batches name columns that earlier batches add.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs the RequestKalaDetail upgrade as a fixed sequence of batches. Later batches depend
        /// on earlier ones: the procedure and views refer to the columns added above them. Each
        /// statement is sent through ExecuteCommand separately, so one failing step does not stop
        /// the steps that follow from being attempted.
        /// </summary>
        private void RequestKalaDetail()
        {
            // Widens the three amount columns to decimal(18, 4) NOT NULL. This fails if any
            // existing row holds NULL in one of them.
            string command = "ALTER TABLE RequestKalaDetail ALTER COLUMN RequestAmount decimal(18, 4) NOT NULL\r\n" +
                "ALTER TABLE RequestKalaDetail ALTER COLUMN ApprovedAmount decimal(18, 4) NOT NULL\r\n" +
                "ALTER TABLE RequestKalaDetail ALTER COLUMN OrderedAmount decimal(18, 4) NOT NULL";
            // The three ALTER COLUMN statements travel as one batch, joined by CRLF. decimal(18,
            // 4) keeps up to 14 digits before the point and 4 after, so 12.34567 is stored as
            // 12.3457 and a value with 15 integer digits overflows. The insert procedure below
            // declares its amount parameters with the same type.
            ExecuteCommand(command);

            // GKalaSecUnitID is nullable, and the three SecUnit amount columns are NOT NULL with
            // a default of 0, so rows already in the table take that value.
            command = "ALTER TABLE RequestKalaDetail ADD\r\n" +
                "\tGKalaSecUnitID uniqueidentifier null,\r\n" +
                "\tSecUnitRequestAmount decimal(18, 4) NOT NULL DEFAULT 0,\r\n" +
                "\tSecUnitApprovedAmount decimal(18, 4) NOT NULL DEFAULT 0,\r\n" +
                "\tSecUnitOrderedAmount decimal(18, 4) NOT NULL DEFAULT 0";
            // The four new columns must exist before usp_RequestKalaDetailInsert is altered,
            // because SQL Server checks the column names of an existing table when it compiles the
            // procedure. Each DEFAULT 0 also creates a default constraint whose name SQL Server
            // generates.
            ExecuteCommand(command);

            // Drops the old key and reference columns. After this the detail rows are linked only
            // through the G-prefixed uniqueidentifier columns used in the procedure and views
            // below.
            command = "ALTER TABLE dbo.RequestKalaDetail DROP COLUMN RequestKalaMasterID, KalaID, PlaceOfSupplyCode, UseStructureID, GUseStructureID";
            // All five columns are dropped by one statement, so SQL Server applies it as a whole.
            // If any listed column is absent, or is still referenced by a constraint, index or
            // schema-bound object, the statement fails and none of the five is removed. Neither
            // view below reads any of these names from RequestKalaDetail.
            ExecuteCommand(command);

            // Added as NULL, so existing rows need no value.
            command = "ALTER TABLE RequestKalaDetail ADD\r\n" +
"\tGSaleRequestID uniqueidentifier NULL,\r\n" +
"\tCenterProjectId1 uniqueidentifier NULL,\r\n" +
"\tCenterProjectId2 uniqueidentifier NULL,\r\n" +
"\tMasrafUnitId uniqueidentifier NULL";
            // These four columns feed the last four joins of View_RequestKalaDetail.
            // GSaleRequestID joins the sale request view, the two center project ids join two
            // copies of View_CenterProjects, and MasrafUnitId joins MasrafUnit.
            ExecuteCommand(command);

            // KalaDescript gets its own batch, and its width of 500 characters matches the
            // @KalaDescript parameter of the insert procedure that follows.
            command = "ALTER TABLE RequestKalaDetail ADD KalaDescript Nvarchar(500) NULL";
            // This must succeed before the ALTER PROCEDURE below, whose INSERT names KalaDescript.
            // If the column were absent, the procedure would not compile.
            ExecuteCommand(command);

            // The insert generates the row key with newid() and returns it as a one-row result set
            // named GRequestKalaDetailID. Callers read that result to get the new key. The last
            // five parameters default to NULL, so callers that do not pass them still work.
            command = "ALTER PROCEDURE [dbo].[usp_RequestKalaDetailInsert]\r\n" +
"(\r\n" +
"\t@GRequestKalaMasterID uniqueidentifier,\r\n" +
"\t@GKalaID uniqueidentifier,\r\n" +
"\t@RequestAmount decimal(18, 4),\r\n" +
"\t@ApprovedAmount decimal(18, 4),\r\n" +
"\t@OrderedAmount decimal(18, 4),\r\n" +
"\t@GKalaSecUnitID uniqueidentifier,\r\n" +
"\t@SecUnitRequestAmount decimal(18, 4),\r\n" +
"\t@SecUnitApprovedAmount decimal(18, 4),\r\n" +
"\t@SecUnitOrderedAmount decimal(18, 4),\r\n" +
"    @GSaleRequestID uniqueidentifier = null,\r\n" +
"    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
"    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
"    @MasrafUnitId uniqueidentifier = NULL,\r\n" +
"    @KalaDescript Nvarchar(500) = NULL\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"DECLARE @GRequestKalaDetailID uniqueidentifier\r\n" +
"SET @GRequestKalaDetailID = newid()\r\n" +
"INSERT INTO [RequestKalaDetail] (\r\n" +
"\t[GRequestKalaDetailID],\r\n" +
"\t[GRequestKalaMasterID],\r\n" +
"\t[GKalaID],\r\n" +
"\t[RequestAmount],\r\n" +
"\t[ApprovedAmount],\r\n" +
"\t[OrderedAmount],\r\n" +
"\t[GKalaSecUnitID],\r\n" +
"\t[SecUnitRequestAmount],\r\n" +
"\t[SecUnitApprovedAmount],\r\n" +
"\t[SecUnitOrderedAmount],\r\n" +
"    [GSaleRequestID],\r\n" +
"    [CenterProjectId1],\r\n" +
"    [CenterProjectId2],\r\n" +
"    [MasrafUnitId],\r\n" +
"    [KalaDescript]\r\n" +
") VALUES (\r\n" +
"\t@GRequestKalaDetailID,\r\n" +
"\t@GRequestKalaMasterID,\r\n" +
"\t@GKalaID,\r\n" +
"\t@RequestAmount,\r\n" +
"\t@ApprovedAmount,\r\n" +
"\t@OrderedAmount,\r\n" +
"\t@GKalaSecUnitID,\r\n" +
"\t@SecUnitRequestAmount,\r\n" +
"\t@SecUnitApprovedAmount,\r\n" +
"\t@SecUnitOrderedAmount,\r\n" +
"    @GSaleRequestID,\r\n" +
"    @CenterProjectId1,\r\n" +
"    @CenterProjectId2,\r\n" +
"    @MasrafUnitId,\r\n" +
"    @KalaDescript\r\n" +
")\r\n" +
"SELECT @GRequestKalaDetailID AS GRequestKalaDetailID";
            // The ten required parameters come first and the five optional ones last, so a caller
            // that passes values by position can stop after @SecUnitOrderedAmount. With SET
            // NOCOUNT ON the INSERT sends no rows-affected message, and the SELECT is the only
            // result set the caller receives. The INSERT lists no RequestKalaDetailID, so that
            // column gets whatever the table itself supplies.
            ExecuteCommand(command);

            // Same CREATE-then-ALTER pattern: the CREATE gives the ALTER an object to replace on a
            // fresh database. Its column list is replaced entirely by the ALTER below.
            command = "CREATE VIEW [dbo].[View_RequestKalaDetail]\r\n" +
"AS\r\n" +
"SELECT rkd.GRequestKalaDetailID, rkd.RequestKalaDetailID, rkd.GRequestKalaMasterID, rkd.GKalaID, rkd.RequestAmount, rkd.ApprovedAmount,\r\n" +
"    dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, rkd.OrderedAmount, rkd.GKalaSecUnitID, rkd.SecUnitRequestAmount,\r\n" +
"    rkd.SecUnitApprovedAmount, rkd.SecUnitOrderedAmount, su.SecUnitName\r\n" +
"FROM dbo.RequestKalaDetail AS rkd LEFT OUTER JOIN\r\n" +
"    dbo.tblKala ON rkd.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN\r\n" +
"    dbo.tblSecondaryUnits AS su ON rkd.GKalaSecUnitID = su.GSecUnitID";
            // CREATE VIEW has to be the first statement of its batch, so it is sent in a call of
            // its own and not joined to the ALTER VIEW in one string. This first definition reads
            // item fields from tblKala directly, while the ALTER below reads them from
            // View_KalaService.
            ExecuteCommand(command);

            // Every lookup here is a LEFT OUTER JOIN, so a detail row shows up even when its item,
            // secondary unit, sale request, center projects or MasrafUnit reference is NULL or
            // unmatched. The joined columns then come back NULL.
            command = "ALTER VIEW [dbo].[View_RequestKalaDetail]\r\n" +
"AS\r\n" +
"SELECT rkd.GRequestKalaDetailID, rkd.RequestKalaDetailID, rkd.GRequestKalaMasterID, rkd.GKalaID, rkd.RequestAmount, rkd.ApprovedAmount, Kl.KalaNo,\r\n" +
"    Kl.KalaName, Kl.vahed1, Kl.FaniNo, rkd.KalaDescript, Kl.GroupCode, Kl.GroupName, rkd.OrderedAmount, rkd.GKalaSecUnitID, rkd.SecUnitRequestAmount,\r\n" +
"    rkd.SecUnitApprovedAmount, rkd.SecUnitOrderedAmount, su.SecUnitName, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Vcp1.SubDetailCode AS VcpCode1,\r\n" +
"    Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitCode, Mu.MasrafUnitName, rkd.GCompanyID,\r\n" +
"\trkd.GSaleRequestID, rkd.CenterProjectId1, rkd.CenterProjectId2, rkd.MasrafUnitId\r\n" +
"FROM dbo.RequestKalaDetail AS rkd LEFT OUTER JOIN\r\n" +
"    dbo.View_KalaService AS Kl ON rkd.GKalaID = Kl.GKalaID LEFT OUTER JOIN\r\n" +
"    dbo.tblSecondaryUnits AS su ON rkd.GKalaSecUnitID = su.GSecUnitID LEFT OUTER JOIN\r\n" +
"    dbo.View_SaleRequestMaster AS Sr ON rkd.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
"    dbo.View_CenterProjects AS Vcp1 ON rkd.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
"    dbo.View_CenterProjects AS Vcp2 ON rkd.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
"    dbo.MasrafUnit AS Mu ON rkd.MasrafUnitId = Mu.MasrafUnitId";
            // A LEFT OUTER JOIN repeats a detail row once for each matching row on the right, so
            // the view gives one row per detail only while each joined key matches at most one row
            // in its source. Example: a row with CenterProjectId1 set and CenterProjectId2 NULL
            // shows VcpCode1 and VcpName1 filled, and VcpCode2 and VcpName2 as NULL. The raw ids
            // are returned next to their codes and names.
            ExecuteCommand(command);

            // The CREATE VIEW is followed at once by ALTER VIEW on the same name. The CREATE makes
            // sure the object exists so the ALTER can succeed, and when the view already exists
            // the CREATE is expected to fail while the ALTER still runs.
            command = "CREATE VIEW [dbo].[View_RequestKala]\r\n" +
"AS\r\n" +
"SELECT rkm.RequestKalaMasterID, rkm.GRequestKalaMasterID, rkm.RequestNo, rkm.RequestDate, rkm.AtfNumber, rkm.RequestKindCode,\r\n" +
"\trkm.RequestStatus, rkm.ReqDesc, rkm.GCompanyID, rkm.GInvID, rkm.GCbID,  rkm.RequestTime, rkd.GKalaID, rkd.RequestAmount,\r\n" +
"\trkd.ApprovedAmount, rkd.OrderedAmount, rkd.GRequestKalaDetailID, rkd.GKalaSecUnitID,  rkd.SecUnitRequestAmount,\r\n" +
"\trkd.SecUnitApprovedAmount, rkd.SecUnitOrderedAmount\r\n" +
"FROM  dbo.RequestKalaMaster AS rkm INNER JOIN dbo.RequestKalaDetail AS rkd ON rkm.GRequestKalaMasterID = rkd.GRequestKalaMasterID";
            // This first definition joins master to detail with INNER JOIN. A master row with no
            // detail rows never appears, and a master with three details appears three times.
            ExecuteCommand(command);

            // The master side now comes from View_RequestKalaMaster, which supplies rkm.InvName
            // and rkm.SubDetailName. The status, kind and tblKala joins are INNER, so a detail
            // whose status, kind or item has no match is left out. The secondary unit, center base
            // and inventory joins are LEFT and only blank their own columns. Columns named without
            // an alias, such as KalaNo and KalaDesc, must resolve to exactly one joined source, or
            // the ALTER fails as ambiguous.
            command = "ALTER VIEW [dbo].[View_RequestKala]\r\n" +
"AS\r\n" +
"SELECT rkm.RequestKalaMasterID, rkm.GRequestKalaMasterID, rkm.RequestNo, rkm.RequestDate, rkm.AtfNumber, rkm.RequestKindCode, rkk.RequestKalaKindName,\r\n" +
"    rkm.RequestStatus, rks.RequestKalaStatusName, rkm.ReqDesc, rkm.GCompanyID, rkm.GInvID, Inv.InvCode, Inv.InvName, rkm.GCbID, cb.cbCode, cb.cbName,\r\n" +
"    rkm.RequestTime, rkd.GKalaID, KalaNo, KalaName, vahed1, FaniNo, rkd.RequestAmount, rkd.ApprovedAmount, KalaDesc, KalaDesc2, KalaDesc3, KalaDesc4,\r\n" +
"    rkd.OrderedAmount, rkd.GRequestKalaDetailID, rkd.GKalaSecUnitID, dbo.tblSecondaryUnits.SecUnitName, rkd.SecUnitRequestAmount, rkd.SecUnitApprovedAmount,\r\n" +
"    rkd.SecUnitOrderedAmount, ISNULL(tfd.TransferAmount, 0) AS TransferAmount, ISNULL(tos.OrderAmount, 0) AS OrderAmount,\r\n" +
"\tISNULL(brd.BuyAmount, 0) AS BuyRequestAmount, ISNULL(tfd.TransferAmount, 0) + ISNULL(tos.OrderAmount, 0) AS DeliveryAmount,\r\n" +
"\tApprovedAmount - ISNULL(tfd.TransferAmount, 0) - ISNULL(tos.OrderAmount, 0) - ISNULL(brd.BuyAmount, 0) AS RemainAmount,\r\n" +
"\tCOALESCE(rkm.InvName, rkm.SubDetailName) AS StName\r\n" +
"FROM  View_RequestKalaMaster AS rkm INNER JOIN\r\n" +
"    dbo.RequestKalaDetail AS rkd ON rkm.GRequestKalaMasterID = rkd.GRequestKalaMasterID INNER JOIN\r\n" +
"    dbo.RequestKalaStatus AS rks ON rkm.RequestStatus = rks.RequestKalaStatusCode INNER JOIN\r\n" +
"    dbo.RequestKalaKind AS rkk ON rkm.RequestKindCode = rkk.RequestKalaKindCode INNER JOIN\r\n" +
"    dbo.tblKala ON rkd.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN\r\n" +
"    dbo.tblSecondaryUnits ON rkd.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN\r\n" +
"    dbo.tblCenterBase AS cb ON rkm.GCbID = cb.GcbID LEFT OUTER JOIN\r\n" +
"    dbo.tblInv AS Inv ON rkm.GInvID = Inv.GInvID OUTER APPLY\r\n" +
"\t(SELECT SUM(Quantityv1) AS TransferAmount FROM tblTransferItems WHERE GRequestKalaDetailID = rkd.GRequestKalaDetailID) AS tfd OUTER APPLY\r\n" +
"\t(SELECT SUM(Quantityv1) AS OrderAmount FROM tblOrderStockItems WHERE GRequestKalaDetailID = rkd.GRequestKalaDetailID) AS tos OUTER APPLY\r\n" +
"\t(SELECT SUM(Amount) AS BuyAmount FROM BuyRequestDetail WHERE GRequestKalaDetailID = rkd.GRequestKalaDetailID) AS brd";
            // Each OUTER APPLY sums the child rows of one detail, so it yields a single row and
            // never multiplies detail rows. With no children the sum is NULL, and ISNULL turns it
            // into 0. Example: ApprovedAmount 10, transfers of 3 and 2, a stock order of 1 and a
            // buy request of 2 give TransferAmount 5, OrderAmount 1, DeliveryAmount 6,
            // BuyRequestAmount 2 and RemainAmount 10 - 5 - 1 - 2 = 2. RemainAmount goes below zero
            // when more has been moved than approved. StName takes InvName and falls back to
            // SubDetailName when InvName is NULL.
            ExecuteCommand(command);
        }

        /// <summary>
        /// Rewrites the measurement unit insert and update procedures. Unlike the other insert
        /// procedures in this class, this insert does not set NOCOUNT.
        /// </summary>
        private void usp_MeasurementUnit()
        {
            // Returns the new key as a single column named id, the same shape every insert
            // procedure in this class uses.
            string command = "ALTER PROCEDURE [dbo].[usp_MeasurementUnitInsert] (\r\n" +
"\t                            @MeasurementUnitTitle nvarchar(50)\r\n" +
"                            )\r\n" +
"                            AS\r\n" +
"                            Declare @GMeasurementUnitID uniqueidentifier\r\n" +
"                            set @GMeasurementUnitID = newid()\r\n" +
"                            INSERT INTO [MeasurementUnit] (\r\n" +
"\t                            GMeasurementUnitID,\r\n" +
"\t                            [MeasurementUnitTitle]\r\n" +
"                            ) VALUES (\r\n" +
"\t                            @GMeasurementUnitID,\r\n" +
"\t                            @MeasurementUnitTitle\r\n" +
"                            )\r\n" +
"                            SELECT @GMeasurementUnitID AS id";
            // Without NOCOUNT, the INSERT's rows-affected message reaches the client ahead of the
            // SELECT, but the result set carrying the new key is unchanged. The title is
            // nvarchar(50) here and in the update below.
            ExecuteCommand(command);

            // The update matches on the uniqueidentifier key. An unknown key updates no rows and
            // raises no error.
            command = "ALTER PROCEDURE [dbo].[usp_MeasurementUnitUpdate] (\r\n" +
"\t                            @GMeasurementUnitID uniqueidentifier,\r\n" +
"\t                            @MeasurementUnitTitle nvarchar(50)\r\n" +
"                            )\r\n" +
"                            AS\r\n" +
"                            UPDATE\r\n" +
"\t                            [MeasurementUnit]\r\n" +
"                            SET\r\n" +
"\t                            [MeasurementUnitTitle] = @MeasurementUnitTitle\r\n" +
"                            WHERE\r\n" +
"\t                            [GMeasurementUnitID] = @GMeasurementUnitID ";
            // Only the title changes and the key stays the same. Technical characteristics and
            // meters that hold this GMeasurementUnitID keep their link, and their views, rewritten
            // in usp_TechnicalCharacteristics and usp_NetMiters, show the new title.
            ExecuteCommand(command);
        }

        /// <summary>
        /// Rewrites the device level insert and update procedures; both take the title as
        /// nvarchar(50).
        /// </summary>
        private void usp_DevicesLevels()
        {
            // The body follows the same steps as the other lookup inserts here: make a key with
            // newid(), insert it with the caller's value, and return it as id. That id is what
            // usp_DevicesLevelsUpdate later takes as @GDevicesLevelsID.
            string command = "ALTER PROCEDURE [dbo].[usp_DevicesLevelsInsert] (\r\n" +
"\t                            @DevicesLevelsTitle nvarchar(50)\r\n" +
"                            )\r\n" +
"                            AS\r\n" +
"                            SET NOCOUNT ON\r\n" +
"                            Declare @GDevicesLevelsID uniqueidentifier\r\n" +
"                            set @GDevicesLevelsID = newid()\r\n" +
"                            INSERT INTO [DevicesLevels] (\r\n" +
"\t                            GDevicesLevelsID,\r\n" +
"\t                            [DevicesLevelsTitle]\r\n" +
"                            ) VALUES (\r\n" +
"\t                            @GDevicesLevelsID,\r\n" +
"\t                            @DevicesLevelsTitle\r\n" +
"                            )\r\n" +
"                            SELECT @GDevicesLevelsID AS id";
            ExecuteCommand(command);

            // With SET NOCOUNT ON no rows-affected count is sent, so a key that matches no row
            // looks the same to the caller as one that matched.
            command = "ALTER PROCEDURE [dbo].[usp_DevicesLevelsUpdate] (\r\n" +
"\t                        @GDevicesLevelsID uniqueidentifier,\r\n" +
"\t                        @DevicesLevelsTitle nvarchar(50)\r\n" +
"                        )\r\n" +
"                        AS\r\n" +
"                        SET NOCOUNT ON\r\n" +
"                        UPDATE\r\n" +
"\t                        [DevicesLevels]\r\n" +
"                        SET\r\n" +
"\t                        [DevicesLevelsTitle] = @DevicesLevelsTitle\r\n" +
"                        WHERE\r\n" +
"\t                        [GDevicesLevelsID] = @GDevicesLevelsID ";
            ExecuteCommand(command);
        }

        /// <summary>
        /// Rewrites the expertise procedures. FeeAverage is decimal(18, 0), so SQL Server rounds
        /// any fractional fee passed in to a whole number.
        /// </summary>
        private void usp_HumanExpertise()
        {
            // Example: a fee of 1234.5 passed as decimal(18, 0) becomes 1235, and 1234.4 becomes
            // 1234, before the INSERT sees it. The code and the title are each limited to 50
            // characters.
            string command = "ALTER PROCEDURE [dbo].[usp_HumanExpertiseInsert] (\r\n" +
"\t                            @HumanExpertiseCode nvarchar(50),\r\n" +
"\t                            @HumanExpertiseTitle nvarchar(50),\r\n" +
"\t                            @FeeAverage decimal(18, 0)\r\n" +
"                            )\r\n" +
"                            AS\r\n" +
"                            SET NOCOUNT ON\r\n" +
"                            Declare @GHumanExpertiseID uniqueidentifier\r\n" +
"                            Set @GHumanExpertiseID = newid()\r\n" +
"                            INSERT INTO [HumanExpertise] (\r\n" +
"\t                            GHumanExpertiseID,\r\n" +
"\t                            [HumanExpertiseCode],\r\n" +
"\t                            [HumanExpertiseTitle],\r\n" +
"\t                            [FeeAverage]\r\n" +
"                            ) VALUES (\r\n" +
"\t                            @GHumanExpertiseID,\r\n" +
"\t                            @HumanExpertiseCode,\r\n" +
"\t                            @HumanExpertiseTitle,\r\n" +
"\t                            @FeeAverage\r\n" +
"                            )\r\n" +
"                            SELECT @GHumanExpertiseID AS id";
            ExecuteCommand(command);

            // There is no partial update, because code, title and fee are all overwritten with the
            // arguments given. A caller changing only the title still has to pass the current code
            // and fee. The same fee rounding as in the insert applies.
            command = "ALTER PROCEDURE [dbo].[usp_HumanExpertiseUpdate] (\r\n" +
"\t                        @GHumanExpertiseID uniqueidentifier,\r\n" +
"\t                        @HumanExpertiseCode nvarchar(50),\r\n" +
"\t                        @HumanExpertiseTitle nvarchar(50),\r\n" +
"\t                        @FeeAverage decimal(18, 0)\r\n" +
"                        )\r\n" +
"                        AS\r\n" +
"                        SET NOCOUNT ON\r\n" +
"                        UPDATE\r\n" +
"\t                        [HumanExpertise]\r\n" +
"                        SET\r\n" +
"\t                        [HumanExpertiseCode] = @HumanExpertiseCode,\r\n" +
"\t                        [HumanExpertiseTitle] = @HumanExpertiseTitle,\r\n" +
"\t                        [FeeAverage] = @FeeAverage\r\n" +
"                        WHERE\r\n" +
"\t                        [GHumanExpertiseID] = @GHumanExpertiseID ";
            ExecuteCommand(command);
        }

        /// <summary>
        /// Rewrites the operation group insert and update procedures.
        /// </summary>
        private void usp_OperationsGrouping()
        {
            // The procedure does not look for an existing row with the same
            // OperationsGroupingCode. It inserts whatever code it receives under a fresh key.
            string command = "ALTER PROCEDURE [dbo].[usp_OperationsGroupingInsert] (\r\n" +
"\t                            @OperationsGroupingCode nvarchar(50),\r\n" +
"\t                            @OperationsGroupingTitle nvarchar(50)\r\n" +
"                            )\r\n" +
"                            AS\r\n" +
"                            SET NOCOUNT ON\r\n" +
"                            Declare @GOperationsGroupingID uniqueidentifier\r\n" +
"                            Set @GOperationsGroupingID = newid()\r\n" +
"                            INSERT INTO [OperationsGrouping] (\r\n" +
"\t                            GOperationsGroupingID,\r\n" +
"\t                            [OperationsGroupingCode],\r\n" +
"\t                            [OperationsGroupingTitle]\r\n" +
"                            ) VALUES (\r\n" +
"\t                            @GOperationsGroupingID,\r\n" +
"\t                            @OperationsGroupingCode,\r\n" +
"\t                            @OperationsGroupingTitle\r\n" +
"                            )\r\n" +
"                            SELECT @GOperationsGroupingID AS id";
            ExecuteCommand(command);

            // Code and title are overwritten together, so a caller changing one must also pass the
            // other's current value.
            command = "ALTER PROCEDURE [dbo].[usp_OperationsGroupingUpdate] (\r\n" +
"\t                        @GOperationsGroupingID uniqueidentifier,\r\n" +
"\t                        @OperationsGroupingCode nvarchar(50),\r\n" +
"\t                        @OperationsGroupingTitle nvarchar(50)\r\n" +
"                        )\r\n" +
"                        AS\r\n" +
"                        SET NOCOUNT ON\r\n" +
"                        UPDATE\r\n" +
"\t                        [OperationsGrouping]\r\n" +
"                        SET\r\n" +
"\t                        [OperationsGroupingCode] = @OperationsGroupingCode,\r\n" +
"\t                        [OperationsGroupingTitle] = @OperationsGroupingTitle\r\n" +
"                        WHERE\r\n" +
"\t                        [GOperationsGroupingID] = @GOperationsGroupingID ";
            ExecuteCommand(command);
        }

        /// <summary>
        /// Rewrites the technical characteristic procedures and the view. GMeasurementUnitID is
        /// stored as given, and rows whose unit does not match are left out of the view by its
        /// INNER JOIN.
        /// </summary>
        private void usp_TechnicalCharacteristics()
        {
            // @GMeasurementUnitID takes the kind of value usp_MeasurementUnitInsert returns as id.
            // The procedure does not check it against MeasurementUnit itself.
            string command = "ALTER PROCEDURE [dbo].[usp_TechnicalCharacteristicsInsert] (\r\n" +
"\t                            @TechnicalCharacteristicsTitle nvarchar(50),\r\n" +
"\t                            @GMeasurementUnitID uniqueidentifier\r\n" +
"                            )\r\n" +
"                            AS\r\n" +
"                            SET NOCOUNT ON\r\n" +
"                            Declare @GTechnicalCharacteristicsID uniqueidentifier\r\n" +
"                            Set @GTechnicalCharacteristicsID = newid()\r\n" +
"                            INSERT INTO [TechnicalCharacteristics] (\r\n" +
"\t                            GTechnicalCharacteristicsID,\r\n" +
"\t                            [TechnicalCharacteristicsTitle],\r\n" +
"\t                            [GMeasurementUnitID]\r\n" +
"                            ) VALUES (\r\n" +
"\t                            @GTechnicalCharacteristicsID,\r\n" +
"\t                            @TechnicalCharacteristicsTitle,\r\n" +
"\t                            @GMeasurementUnitID\r\n" +
"                            )\r\n" +
"                            SELECT @GTechnicalCharacteristicsID AS id";
            ExecuteCommand(command);

            // If the update sets GMeasurementUnitID to a key that MeasurementUnit does not hold,
            // the row stays in the table but drops out of View_TechnicalCharacteristics because of
            // that view's INNER JOIN.
            command = "ALTER PROCEDURE [dbo].[usp_TechnicalCharacteristicsUpdate] (\r\n" +
"\t                        @GTechnicalCharacteristicsID uniqueidentifier,\r\n" +
"\t                        @TechnicalCharacteristicsTitle nvarchar(50),\r\n" +
"\t                        @GMeasurementUnitID uniqueidentifier\r\n" +
"                        )\r\n" +
"                        AS\r\n" +
"                        SET NOCOUNT ON\r\n" +
"                        UPDATE\r\n" +
"\t                        [TechnicalCharacteristics]\r\n" +
"                        SET\r\n" +
"\t                        [TechnicalCharacteristicsTitle] = @TechnicalCharacteristicsTitle,\r\n" +
"\t                        [GMeasurementUnitID] = @GMeasurementUnitID\r\n" +
"                        WHERE\r\n" +
"\t                        [GTechnicalCharacteristicsID] = @GTechnicalCharacteristicsID ";
            ExecuteCommand(command);

            // The CREATE VIEW body is a placeholder only. It ensures the view exists so the
            // following ALTER VIEW can set the real definition whether or not the view was already
            // there.
            command = "CREATE VIEW [dbo].[View_TechnicalCharacteristics]\r\n" +
"                        AS\r\n" +
"                        Select 1 AS Id  ";
            // Between this call and the next, the view exposes only the single column Id, with the
            // value 1.
            ExecuteCommand(command);
            // The INNER JOIN to MeasurementUnit hides any characteristic whose GMeasurementUnitID
            // is NULL or has no matching unit.
            command = "ALTER VIEW [dbo].[View_TechnicalCharacteristics]\r\n" +
"                            AS\r\n" +
"                            SELECT        dbo.TechnicalCharacteristics.TechnicalCharacteristicsID, dbo.TechnicalCharacteristics.TechnicalCharacteristicsTitle, dbo.TechnicalCharacteristics.GTechnicalCharacteristicsID,\r\n" +
"                                                     dbo.TechnicalCharacteristics.GMeasurementUnitID, dbo.TechnicalCharacteristics.GCompanyID, dbo.MeasurementUnit.MeasurementUnitTitle\r\n" +
"                            FROM            dbo.TechnicalCharacteristics INNER JOIN\r\n" +
"                                                     dbo.MeasurementUnit ON dbo.TechnicalCharacteristics.GMeasurementUnitID = dbo.MeasurementUnit.GMeasurementUnitID  ";
            // Neither procedure above writes GCompanyID, so the view returns whatever the table
            // holds in that column. The characteristic's own title and the unit's
            // MeasurementUnitTitle are returned side by side.
            ExecuteCommand(command);
        }

        /// <summary>
        /// Rewrites the cancellation reason procedures and view. CancelReasonsTypeID is tinyint, so
        /// values outside 0 to 255 fail when the parameter is converted.
        /// </summary>
        private void usp_CancellationReasons()
        {
            // Example: a type id of 255 is accepted, while 256 or -1 fails when converted to the
            // tinyint parameter, before any row is written. Description is limited to 50
            // characters.
            string command = "ALTER PROCEDURE [dbo].[usp_CancellationReasonsInsert] (\r\n" +
"\t                            @CancellationReasonsCode nvarchar(50),\r\n" +
"\t                            @CancelReasonsTypeID tinyint,\r\n" +
"\t                            @Description nvarchar(50)\r\n" +
"                            )\r\n" +
"                            AS\r\n" +
"                            SET NOCOUNT ON\r\n" +
"                            Declare @GCancellationReasonsID AS uniqueidentifier\r\n" +
"                            set @GCancellationReasonsID = newid()\r\n" +
"                            INSERT INTO [CancellationReasons] (\r\n" +
"\t                            GCancellationReasonsID,\r\n" +
"\t                            [CancellationReasonsCode],\r\n" +
"\t                            [CancelReasonsTypeID],\r\n" +
"\t                            [Description]\r\n" +
"                            ) VALUES (\r\n" +
"\t                            @GCancellationReasonsID,\r\n" +
"\t                            @CancellationReasonsCode,\r\n" +
"\t                            @CancelReasonsTypeID,\r\n" +
"\t                            @Description\r\n" +
"                            )\r\n" +
"                            SELECT @GCancellationReasonsID AS id";
            ExecuteCommand(command);

            // All three data columns are overwritten on every call, and the same tinyint range
            // applies to @CancelReasonsTypeID.
            command = "ALTER PROCEDURE [dbo].[usp_CancellationReasonsUpdate] (\r\n" +
"\t                        @GCancellationReasonsID uniqueidentifier,\r\n" +
"\t                        @CancellationReasonsCode nvarchar(50),\r\n" +
"\t                        @CancelReasonsTypeID tinyint,\r\n" +
"\t                        @Description nvarchar(50)\r\n" +
"                        )\r\n" +
"                        AS\r\n" +
"                        SET NOCOUNT ON\r\n" +
"                        UPDATE\r\n" +
"\t                        [CancellationReasons]\r\n" +
"                        SET\r\n" +
"\t                        [CancellationReasonsCode] = @CancellationReasonsCode,\r\n" +
"\t                        [CancelReasonsTypeID] = @CancelReasonsTypeID,\r\n" +
"\t                        [Description] = @Description\r\n" +
"                        WHERE\r\n" +
"\t                        [GCancellationReasonsID] = @GCancellationReasonsID ";
            // No CREATE VIEW is sent first here, unlike the other views in this class. This ALTER
            // VIEW therefore needs View_CancellationReasons to exist already in the database.
            ExecuteCommand(command);

            // INNER JOIN to CancelReasonsType: a reason whose type id has no matching type row is
            // left out of the view.
            command = "ALTER VIEW [dbo].[View_CancellationReasons]\r\n" +
"                            AS\r\n" +
"                            SELECT        dbo.CancellationReasons.CancellationReasonsID, dbo.CancellationReasons.CancellationReasonsCode, dbo.CancellationReasons.CancelReasonsTypeID, dbo.CancellationReasons.Description,\r\n" +
"                                                     dbo.CancellationReasons.GCancellationReasonsID, dbo.CancellationReasons.GCompanyID, dbo.CancelReasonsType.CancelReasonsTypeTitle\r\n" +
"                            FROM            dbo.CancellationReasons INNER JOIN\r\n" +
"                                                     dbo.CancelReasonsType ON dbo.CancellationReasons.CancelReasonsTypeID = dbo.CancelReasonsType.CancelReasonsTypeID ";
            ExecuteCommand(command);
        }

        /// <summary>
        /// Rewrites the network service type insert and update procedures.
        /// </summary>
        private void usp_NetServicesTypes()
        {
            // The insert writes only the code and description. The key comes from newid() and is
            // returned as id for later use with usp_NetServicesTypesUpdate.
            string command = "ALTER PROCEDURE [dbo].[usp_NetServicesTypesInsert] (\r\n" +
"\t                                @ServicesTypesCode nvarchar(50),\r\n" +
"\t                                @Description nvarchar(50)\r\n" +
"                                )\r\n" +
"                                AS\r\n" +
"                                SET NOCOUNT ON\r\n" +
"                                Declare @GServicesTypesID AS uniqueidentifier\r\n" +
"                                set @GServicesTypesID = newid()\r\n" +
"                                INSERT INTO [NetServicesTypes] (\r\n" +
"\t                                GServicesTypesID,\r\n" +
"\t                                [ServicesTypesCode],\r\n" +
"\t                                [Description]\r\n" +
"                                ) VALUES (\r\n" +
"\t                                @GServicesTypesID,\r\n" +
"\t                                @ServicesTypesCode,\r\n" +
"\t                                @Description\r\n" +
"                                )\r\n" +
"                                SELECT @GServicesTypesID AS id";
            ExecuteCommand(command);

            // Code and description are replaced together for the row whose GServicesTypesID
            // matches, and an unknown key changes nothing.
            command = "ALTER PROCEDURE [dbo].[usp_NetServicesTypesUpdate] (\r\n" +
"\t                            @GServicesTypesID uniqueidentifier,\r\n" +
"\t                            @ServicesTypesCode nvarchar(50),\r\n" +
"\t                            @Description nvarchar(50)\r\n" +
"                            )\r\n" +
"                            AS\r\n" +
"                            SET NOCOUNT ON\r\n" +
"                            UPDATE\r\n" +
"\t                            [NetServicesTypes]\r\n" +
"                            SET\r\n" +
"\t                            [ServicesTypesCode] = @ServicesTypesCode,\r\n" +
"\t                            [Description] = @Description\r\n" +
"                            WHERE\r\n" +
"\t                            [GServicesTypesID] = @GServicesTypesID ";
            ExecuteCommand(command);
        }

        /// <summary>
        /// Adds the Place column first, because the procedures and the view that follow read and
        /// write NetMiters.Place. Place is added as nullable, so existing rows are unaffected.
        /// </summary>
        private void usp_NetMiters()
        {
            // The width of 150 characters matches the @Place parameter of both procedures below.
            // On a table that already has Place, SQL Server rejects this ADD because column names
            // in a table must be unique.
            string command = "ALTER TABLE [dbo].[NetMiters] ADD Place nvarchar(150)";
            ExecuteCommand(command);

            // ErrorCorrectionCoefficient is decimal(3, 1): at most two digits before the point and
            // one after, so 99.9 is the largest value and 100 overflows.
            command = "ALTER PROCEDURE [dbo].[usp_NetMitersInsert] (\r\n" +
"\t                @MitersCode nvarchar(50),\r\n" +
"\t                @MitersDesc nvarchar(50),\r\n" +
"\t                @Place nvarchar(150),\r\n" +
"\t                @ErrorCorrectionCoefficient decimal(3, 1),\r\n" +
"\t                @MaxDigit decimal(18, 4),\r\n" +
"\t                @CounterOnTheStart decimal(18, 4),\r\n" +
"\t                @GMeasurementUnitID uniqueidentifier,\r\n" +
"\t                @ReadDate datetime,\r\n" +
"\t                @Description nvarchar(50)\r\n" +
"                )\r\n" +
"                AS\r\n" +
"                SET NOCOUNT ON\r\n" +
"                Declare @GMitersID uniqueidentifier\r\n" +
"                set @GMitersID = newid()\r\n" +
"                INSERT INTO [NetMiters] (\r\n" +
"\t                GMitersID,\r\n" +
"\t                [MitersCode],\r\n" +
"\t                [MitersDesc],\r\n" +
"\t                [Place],\r\n" +
"\t                [ErrorCorrectionCoefficient],\r\n" +
"\t                [MaxDigit],\r\n" +
"\t                [CounterOnTheStart],\r\n" +
"\t                [GMeasurementUnitID],\r\n" +
"\t                [ReadDate],\r\n" +
"\t                [Description]\r\n" +
"                ) VALUES (\r\n" +
"\t                @GMitersID,\r\n" +
"\t                @MitersCode,\r\n" +
"\t                @MitersDesc,\r\n" +
"\t                @Place,\r\n" +
"\t                @ErrorCorrectionCoefficient,\r\n" +
"\t                @MaxDigit,\r\n" +
"\t                @CounterOnTheStart,\r\n" +
"\t                @GMeasurementUnitID,\r\n" +
"\t                @ReadDate,\r\n" +
"\t                @Description\r\n" +
"                )\r\n" +
"                SELECT @GMitersID AS id";
            // Example: a coefficient of 1.25 is rounded to 1.3 on conversion to decimal(3, 1), and
            // -99.9 is the smallest value that fits. ReadDate is datetime, which stores times in
            // steps of about one three-hundredth of a second.
            ExecuteCommand(command);

            // Every one of the nine data columns is overwritten, including Place and ReadDate, so
            // a caller must resend current values for fields it leaves unchanged. Passing NULL for
            // Place clears it.
            command = "ALTER PROCEDURE [dbo].[usp_NetMitersUpdate] (\r\n" +
"\t                        @GMitersID uniqueidentifier,\r\n" +
"\t                        @MitersCode nvarchar(50),\r\n" +
"\t                        @MitersDesc nvarchar(50),\r\n" +
"\t                        @Place nvarchar(150),\r\n" +
"\t                        @ErrorCorrectionCoefficient decimal(3, 1),\r\n" +
"\t                        @MaxDigit decimal(18, 4),\r\n" +
"\t                        @CounterOnTheStart decimal(18, 4),\r\n" +
"\t                        @GMeasurementUnitID uniqueidentifier,\r\n" +
"\t                        @ReadDate datetime,\r\n" +
"\t                        @Description nvarchar(50)\r\n" +
"                        )\r\n" +
"                        AS\r\n" +
"                        SET NOCOUNT ON\r\n" +
"                        UPDATE\r\n" +
"\t                        [NetMiters]\r\n" +
"                        SET\r\n" +
"\t                        [MitersCode] = @MitersCode,\r\n" +
"\t                        [MitersDesc] = @MitersDesc,\r\n" +
"\t                        [Place] = @Place,\r\n" +
"\t                        [ErrorCorrectionCoefficient] = @ErrorCorrectionCoefficient,\r\n" +
"\t                        [MaxDigit] = @MaxDigit,\r\n" +
"\t                        [CounterOnTheStart] = @CounterOnTheStart,\r\n" +
"\t                        [GMeasurementUnitID] = @GMeasurementUnitID,\r\n" +
"\t                        [ReadDate] = @ReadDate,\r\n" +
"\t                        [Description] = @Description\r\n" +
"                        WHERE\r\n" +
"\t                        [GMitersID] = @GMitersID ";
            // MaxDigit and CounterOnTheStart keep the decimal(18, 4) type used by the insert, so
            // both procedures round and reject values the same way.
            ExecuteCommand(command);

            // Placeholder CREATE so the ALTER VIEW below has an object to replace; the real column
            // list is in the ALTER.
            command = "CREATE VIEW [dbo].[View_NetMiters]\r\n" +
"                        AS\r\n" +
"                        Select 1 AS Id  ";
            // CREATE VIEW must open its batch, so this short definition goes in a separate call.
            // Its one column, Id, is replaced by the ALTER below.
            ExecuteCommand(command);

            // INNER JOIN to MeasurementUnit: a meter with no matching unit does not appear in this
            // view.
            command = "ALTER VIEW [dbo].[View_NetMiters]\r\n" +
"                            AS\r\n" +
"                            SELECT        dbo.NetMiters.MitersID, dbo.NetMiters.MitersCode, dbo.NetMiters.MitersDesc, dbo.NetMiters.ErrorCorrectionCoefficient, dbo.NetMiters.MaxDigit, dbo.NetMiters.CounterOnTheStart, dbo.NetMiters.ReadDate,\r\n" +
"                                                     dbo.NetMiters.Description, dbo.NetMiters.GMitersID, dbo.NetMiters.GCompanyID, dbo.NetMiters.Place, dbo.NetMiters.GMeasurementUnitID, dbo.MeasurementUnit.MeasurementUnitTitle\r\n" +
"                            FROM            dbo.NetMiters INNER JOIN\r\n" +
"                                                     dbo.MeasurementUnit ON dbo.NetMiters.GMeasurementUnitID = dbo.MeasurementUnit.GMeasurementUnitID   ";
            // The view returns Place, which exists only after the ADD at the start of this method,
            // so this ALTER VIEW depends on that first step. Neither procedure writes GCompanyID,
            // so that column shows what the table already holds.
            ExecuteCommand(command);
        }
    }
}
