/*
 * Converts six maintenance tables from integer link columns to uniqueidentifier link columns by
 * sending a fixed series of T-SQL statements through ExecuteCommand. Each private method handles
 * one table in the same order: it replaces each old link column with a G-prefixed one,
 * then rewrites the table's insert and update procedures around the new columns. For four of the
 * tables it also rebuilds a lookup view that joins the linked records through those identifiers.
 * The steps must run in the written order, because SQL Server checks the column names of an
 * existing table when it compiles a procedure or view, so the new columns have to exist first. The
 * only state shared between steps is the local string Z, which is reassigned before every call.
 */
namespace Dorsanex.Data;
public partial class FixTables
{
    #region 1402-09-17
    /// <summary>
    /// Moves NetConsumableParts from integer links to uniqueidentifier links for its repair service
    /// and its tblKala row, then rebuilds the insert procedure, the update procedure and the joined
    /// view on the new columns. Both ADD statements must finish before the ALTER PROCEDURE and
    /// ALTER VIEW statements, or SQL Server would reject the references to GNetRepairServicesID and
    /// GKalaID as invalid column names.
    /// </summary>
    private void usp_NetConsumableParts()
    {
        // Z holds one T-SQL batch at a time and is sent on its own. This matters because CREATE
        // VIEW, ALTER VIEW and ALTER PROCEDURE must each be the only statement in their batch, so
        // they are never joined into one string with the table changes.
        string Z;

        // Dropping the integer link discards its stored values. SQL Server refuses the drop while
        // an index or constraint still references the column.
        Z = "ALTER TABLE [dbo].[NetConsumableParts] DROP COLUMN NetRepairServicesID";
        ExecuteCommand(Z);

        // The replacement is a nullable column with no default, so every row already in the table
        // gets NULL here. Such a row stays unlinked until the update procedure writes a real
        // identifier.
        Z = "ALTER TABLE [dbo].[NetConsumableParts] ADD GNetRepairServicesID uniqueidentifier";
        ExecuteCommand(Z);

        // The same drop-then-add pair is applied to the part link. Dropping first means the table
        // never holds both forms of the link at once.
        Z = "ALTER TABLE [dbo].[NetConsumableParts] DROP COLUMN KalaID";
        ExecuteCommand(Z);

        // After this statement both link columns are uniqueidentifier, and both are NULL in every
        // row that existed before the change.
        Z = "ALTER TABLE [dbo].[NetConsumableParts] ADD GKalaID uniqueidentifier";
        ExecuteCommand(Z);

        // The insert procedure generates the row key itself with newid() and returns it as a
        // one-row result set with a single column named id, so callers read the key from the
        // result rather than from an output parameter. SET NOCOUNT ON suppresses the rows-affected
        // message, which leaves that SELECT as the only output. Amount is decimal(18, 2), so an
        // input of 3.456 is stored as 3.46. Columns that are not listed, such as GCompanyID which
        // the view reads, get their table default or NULL.
        Z = "ALTER PROCEDURE [dbo].[usp_NetConsumablePartsInsert] (\r\n\t" +
            "                        @GNetRepairServicesID uniqueidentifier,\r\n\t" +
            "                        @GKalaID uniqueidentifier,\r\n\t" +
            "                        @Amount decimal(18, 2)\r\n" +
            "                        )\r\n" +
            "                        AS\r\n" +
            "                        SET NOCOUNT ON\r\n" +
            "                        Declare @GNetConsumablePartsID uniqueidentifier\r\n" +
            "                        Set @GNetConsumablePartsID = newid()\r\n" +
            "                        INSERT INTO [NetConsumableParts] (\r\n\t" +
            "                        GNetConsumablePartsID,\r\n\t" +
            "                        [GNetRepairServicesID],\r\n\t" +
            "                        [GKalaID],\r\n\t" +
            "                        [Amount]\r\n" +
            "                        ) VALUES (\r\n\t" +
            "                        @GNetConsumablePartsID,\r\n\t" +
            "                        @GNetRepairServicesID,\r\n\t" +
            "                        @GKalaID,\r\n\t" +
            "                        @Amount\r\n" +
            "                        )\r\n" +
            "                        SELECT @GNetConsumablePartsID AS id ";
        // ALTER PROCEDURE only replaces a procedure that already exists. Unlike the views below,
        // no placeholder is created first, so usp_NetConsumablePartsInsert must already be present
        // in the database.
        ExecuteCommand(Z);

        // The update procedure finds its row only by GNetConsumablePartsID and overwrites every
        // listed column, so a caller must pass the current values of the fields it does not mean
        // to change. A key that matches no row changes nothing, and with NOCOUNT on the caller
        // gets no row count to show that.
        Z = "ALTER PROCEDURE [dbo].[usp_NetConsumablePartsUpdate] (\r\n\t" +
            "                        @GNetConsumablePartsID uniqueidentifier,\r\n\t" +
            "                        @GNetRepairServicesID uniqueidentifier,\r\n\t" +
            "                        @GKalaID uniqueidentifier,\r\n\t" +
            "                        @Amount decimal(18, 2)\r\n" +
            "                        )\r\n" +
            "                        AS\r\n" +
            "                        SET NOCOUNT ON\r\n" +
            "                        UPDATE\r\n\t" +
            "                        [NetConsumableParts]\r\n" +
            "                        SET\r\n\t" +
            "                        [GNetRepairServicesID] = @GNetRepairServicesID,\r\n\t" +
            "                        [GKalaID] = @GKalaID,\r\n\t" +
            "                        [Amount] = @Amount\r\n" +
            "                        WHERE\r\n\t" +
            "                        [GNetConsumablePartsID] = @GNetConsumablePartsID ";
        ExecuteCommand(Z);

        // A minimal view is created first so that the full definition can be applied with ALTER
        // VIEW, which only works on a view that already exists. The placeholder body selects a
        // constant and reads no table.
        Z = "CREATE VIEW [dbo].[View_NetConsumableParts]\r\n                        AS\r\n                        Select 1 AS Id  ";
        ExecuteCommand(Z);

        // The inner joins keep a consumption row only when its GKalaID matches a tblKala row and
        // its GNetRepairServicesID matches a NetRepairServices row. Rows whose links are still
        // NULL after the column swap do not appear. If two tblKala rows shared one GKalaID, each
        // matching consumption row would appear twice, once per match. The output adds KalaNo,
        // KalaName, vahed1 and FaniNo from tblKala and ActivityCode and ActivityTitle from
        // NetRepairServices.
        Z = "ALTER VIEW [dbo].[View_NetConsumableParts]\r\n                        AS\r\n" +
            "                        SELECT        dbo.NetConsumableParts.NetConsumablePartsID, dbo.NetConsumableParts.Amount, dbo.NetConsumableParts.GNetConsumablePartsID, dbo.NetConsumableParts.GCompanyID,\r\n" +
            "                                                 dbo.NetConsumableParts.GNetRepairServicesID, dbo.NetConsumableParts.GKalaID, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.NetRepairServices.ActivityCode,\r\n" +
            "                                                 dbo.NetRepairServices.ActivityTitle\r\n" +
            "                        FROM            dbo.NetConsumableParts INNER JOIN\r\n" +
            "                                                 dbo.tblKala ON dbo.NetConsumableParts.GKalaID = dbo.tblKala.GKalaID INNER JOIN\r\n" +
            "                                                 dbo.NetRepairServices ON dbo.NetConsumableParts.GNetRepairServicesID = dbo.NetRepairServices.GNetRepairServicesID ";
        ExecuteCommand(Z);
    }



    /// <summary>
    /// Applies the same sequence to NetNeedExpertiseRepair, which pairs a repair service with a
    /// HumanExpertise record. Both links become uniqueidentifier columns, and the procedures and
    /// view are rewritten to use them.
    /// </summary>
    private void usp_NetNeedExpertiseRepair()
    {
        string Z;

        // As with the consumption table, the existing repair-service links are discarded here, and
        // the column added next starts as NULL for every row.
        Z = "ALTER TABLE [dbo].[NetNeedExpertiseRepair] DROP COLUMN NetRepairServicesID";
        ExecuteCommand(Z);

        Z = "ALTER TABLE [dbo].[NetNeedExpertiseRepair] ADD GNetRepairServicesID uniqueidentifier";
        ExecuteCommand(Z);

        // The expertise link is swapped the same way. It must be in place before the procedures
        // below name GHumanExpertiseID.
        Z = "ALTER TABLE [dbo].[NetNeedExpertiseRepair] DROP COLUMN HumanExpertiseID";
        ExecuteCommand(Z);

        Z = "ALTER TABLE [dbo].[NetNeedExpertiseRepair] ADD GHumanExpertiseID uniqueidentifier";
        ExecuteCommand(Z);

        // The row key comes from newid() inside the procedure, so two calls with identical
        // arguments create two distinct rows. Nothing in this procedure stops the same repair
        // service and expertise from being paired twice.
        Z = "ALTER PROCEDURE [dbo].[usp_NetNeedExpertiseRepairInsert] (\r\n\t" +
            "                            @GNetRepairServicesID uniqueidentifier,\r\n\t" +
            "                            @GHumanExpertiseID uniqueidentifier\r\n" +
            "                            )\r\n" +
            "                            AS\r\n" +
            "                            SET NOCOUNT ON\r\n" +
            "                            Declare @GNetNeedExpertiseRepairID uniqueidentifier\r\n" +
            "                            Set @GNetNeedExpertiseRepairID = newid()\r\n" +
            "                            INSERT INTO [NetNeedExpertiseRepair] (\r\n\t" +
            "                            GNetNeedExpertiseRepairID,\r\n\t" +
            "                            [GNetRepairServicesID],\r\n\t" +
            "                            [GHumanExpertiseID]\r\n" +
            "                            ) VALUES (\r\n\t" +
            "                            @GNetNeedExpertiseRepairID,\r\n\t" +
            "                            @GNetRepairServicesID,\r\n\t" +
            "                            @GHumanExpertiseID\r\n" +
            "                            )\r\n" +
            "                            SELECT @GNetNeedExpertiseRepairID AS id ";
        ExecuteCommand(Z);

        // Rewrites both links of the one row chosen by its key. Passing NULL for a link clears it.
        // A NULL row key matches no row, because an equality test against NULL is never true.
        Z = "ALTER PROCEDURE [dbo].[usp_NetNeedExpertiseRepairUpdate] (\r\n\t" +
            "                            @GNetNeedExpertiseRepairID uniqueidentifier,\r\n\t" +
            "                            @GNetRepairServicesID uniqueidentifier,\r\n\t" +
            "                            @GHumanExpertiseID uniqueidentifier\r\n" +
            "                            )\r\n" +
            "                            AS\r\n" +
            "                            SET NOCOUNT ON\r\n" +
            "                            UPDATE\r\n\t" +
            "                            [NetNeedExpertiseRepair]\r\n" +
            "                            SET\r\n\t" +
            "                            [GNetRepairServicesID] = @GNetRepairServicesID,\r\n\t" +
            "                            [GHumanExpertiseID] = @GHumanExpertiseID\r\n" +
            "                            WHERE\r\n\t" +
            "                            [GNetNeedExpertiseRepairID] = @GNetNeedExpertiseRepairID ";
        ExecuteCommand(Z);

        // Uses the same create-then-alter pairing as View_NetConsumableParts, so the ALTER below
        // always has a view to act on.
        Z = "CREATE VIEW [dbo].[View_NetNeedExpertiseRepair]\r\n                        AS\r\n                        Select 1 AS Id  ";
        ExecuteCommand(Z);

        // Joins HumanExpertise on GHumanExpertiseID and NetRepairServices on GNetRepairServicesID.
        // A row that is missing on either side drops out of the view, and a link that matches two
        // rows on one side yields two output rows. The output pairs each link with the code and
        // title read from the joined table.
        Z = "ALTER VIEW [dbo].[View_NetNeedExpertiseRepair]\r\n                            AS\r\n" +
            "                            SELECT        dbo.NetNeedExpertiseRepair.NetNeedExpertiseRepairID, dbo.NetNeedExpertiseRepair.GNetNeedExpertiseRepairID, dbo.NetNeedExpertiseRepair.GCompanyID,\r\n" +
            "                                                     dbo.NetNeedExpertiseRepair.GNetRepairServicesID, dbo.NetNeedExpertiseRepair.GHumanExpertiseID, dbo.HumanExpertise.HumanExpertiseCode, dbo.HumanExpertise.HumanExpertiseTitle,\r\n" +
            "                                                     dbo.NetRepairServices.ActivityCode, dbo.NetRepairServices.ActivityTitle\r\n" +
            "                            FROM            dbo.NetNeedExpertiseRepair INNER JOIN\r\n" +
            "                                                     dbo.HumanExpertise ON dbo.NetNeedExpertiseRepair.GHumanExpertiseID = dbo.HumanExpertise.GHumanExpertiseID INNER JOIN\r\n" +
            "                                                     dbo.NetRepairServices ON dbo.NetNeedExpertiseRepair.GNetRepairServicesID = dbo.NetRepairServices.GNetRepairServicesID ";
        ExecuteCommand(Z);
    }

    /// <summary>
    /// Handles NetNeedExpertisePreventive, the preventive counterpart of the repair-expertise
    /// table. Its service link is named GPreventiveServicesID and resolves against
    /// NetPreventiveServices rather than NetRepairServices.
    /// </summary>
    private void usp_NetNeedExpertisePreventive()
    {
        string Z;

        // Replaces the integer PreventiveServicesID. As in the other tables, the new column added
        // next is NULL for every row that already exists.
        Z = "ALTER TABLE [dbo].[NetNeedExpertisePreventive] DROP COLUMN PreventiveServicesID";
        ExecuteCommand(Z);

        Z = "ALTER TABLE [dbo].[NetNeedExpertisePreventive] ADD GPreventiveServicesID uniqueidentifier";
        ExecuteCommand(Z);

        Z = "ALTER TABLE [dbo].[NetNeedExpertisePreventive] DROP COLUMN HumanExpertiseID";
        ExecuteCommand(Z);

        Z = "ALTER TABLE [dbo].[NetNeedExpertisePreventive] ADD GHumanExpertiseID uniqueidentifier";
        ExecuteCommand(Z);

        // Takes only the two links. The caller receives the generated
        // GNetNeedExpertisePreventiveID back in the column named id, just as with the repair-side
        // insert.
        Z = "ALTER PROCEDURE [dbo].[usp_NetNeedExpertisePreventiveInsert] (\r\n\t" +
            "                            @GPreventiveServicesID uniqueidentifier,\r\n\t" +
            "                            @GHumanExpertiseID uniqueidentifier\r\n" +
            "                            )\r\n" +
            "                            AS\r\n" +
            "                            SET NOCOUNT ON\r\n" +
            "                            Declare @GNetNeedExpertisePreventiveID uniqueidentifier\r\n" +
            "                            Set @GNetNeedExpertisePreventiveID = newid()\r\n" +
            "                            INSERT INTO [NetNeedExpertisePreventive] (\r\n\t" +
            "                            GNetNeedExpertisePreventiveID,\r\n\t" +
            "                            [GPreventiveServicesID],\r\n\t" +
            "                            [GHumanExpertiseID]\r\n" +
            "                            ) VALUES (\r\n\t" +
            "                            @GNetNeedExpertisePreventiveID,\r\n\t" +
            "                            @GPreventiveServicesID,\r\n\t" +
            "                            @GHumanExpertiseID\r\n" +
            "                            )\r\n" +
            "                            SELECT @GNetNeedExpertisePreventiveID AS id";
        ExecuteCommand(Z);

        // Overwrites both links of the row keyed by GNetNeedExpertisePreventiveID. Omitting
        // neither is possible, since every parameter is required and has no default.
        Z = "ALTER PROCEDURE [dbo].[usp_NetNeedExpertisePreventiveUpdate] (\r\n\t" +
            "                            @GNetNeedExpertisePreventiveID uniqueidentifier,\r\n\t" +
            "                            @GPreventiveServicesID uniqueidentifier,\r\n\t" +
            "                            @GHumanExpertiseID uniqueidentifier\r\n" +
            "                            )\r\n" +
            "                            AS\r\n" +
            "                            SET NOCOUNT ON\r\n" +
            "                            UPDATE\r\n\t" +
            "                            [NetNeedExpertisePreventive]\r\n" +
            "                            SET\r\n\t" +
            "                            [GPreventiveServicesID] = @GPreventiveServicesID,\r\n\t" +
            "                            [GHumanExpertiseID] = @GHumanExpertiseID\r\n" +
            "                            WHERE\r\n\t" +
            "                            [GNetNeedExpertisePreventiveID] = @GNetNeedExpertisePreventiveID ";
        ExecuteCommand(Z);

        // A placeholder is created so that the ALTER VIEW below has an existing object to
        // redefine.
        Z = "CREATE VIEW [dbo].[View_NetNeedExpertisePreventive]\r\n                        AS\r\n                        Select 1 AS Id  ";
        ExecuteCommand(Z);

        // The NetPreventiveServices side is matched on GPreventiveServicesID, the same name as the
        // new column here. Listing ActivityCode and ActivityTitle first only sets the output
        // column order and does not affect which rows appear.
        Z = "ALTER VIEW [dbo].[View_NetNeedExpertisePreventive]\r\n                            AS\r\n" +
            "                            SELECT        dbo.NetPreventiveServices.ActivityCode, dbo.NetPreventiveServices.ActivityTitle, dbo.NetNeedExpertisePreventive.NetNeedExpertisePreventiveID,\r\n" +
            "                                                     dbo.NetNeedExpertisePreventive.GNetNeedExpertisePreventiveID, dbo.NetNeedExpertisePreventive.GCompanyID, dbo.NetNeedExpertisePreventive.GPreventiveServicesID,\r\n" +
            "                                                     dbo.NetNeedExpertisePreventive.GHumanExpertiseID, dbo.HumanExpertise.HumanExpertiseCode, dbo.HumanExpertise.HumanExpertiseTitle\r\n" +
            "                            FROM            dbo.NetNeedExpertisePreventive INNER JOIN\r\n" +
            "                                                     dbo.HumanExpertise ON dbo.NetNeedExpertisePreventive.GHumanExpertiseID = dbo.HumanExpertise.GHumanExpertiseID INNER JOIN\r\n" +
            "                                                     dbo.NetPreventiveServices ON dbo.NetNeedExpertisePreventive.GPreventiveServicesID = dbo.NetPreventiveServices.GPreventiveServicesID ";
        ExecuteCommand(Z);
    }

    /// <summary>
    /// Converts the four links of NetJobOrderSpecifications to uniqueidentifier columns: the job
    /// order, the service type, the operation grouping and the work shift. It then rewrites the
    /// procedures that also carry tinyint codes, a start date and two short time texts, and it
    /// rebuilds a view that resolves three of the four links.
    /// </summary>
    private void usp_NetJobOrderSpecifications()
    {
        string Z;

        // Each of the four links is added, filled from its integer link and only then dropped.
        // All four ADD statements must complete before the procedures below, which name every
        // new column.
        Z = "ALTER TABLE [dbo].[NetJobOrderSpecifications] ADD GNetJobOrderID uniqueidentifier";
        ExecuteCommand(Z);
        Z = "UPDATE [dbo].[NetJobOrderSpecifications] SET GNetJobOrderID = ISNULL(GNetJobOrderID, (SELECT J.GNetJobOrderID FROM [dbo].[NetJobOrder] AS J WHERE J.NetJobOrderID = NetJobOrderSpecifications.NetJobOrderID))";
        ExecuteCommand(Z);
        Z = "ALTER TABLE [dbo].[NetJobOrderSpecifications] DROP COLUMN NetJobOrderID";
        ExecuteCommand(Z);

        Z = "ALTER TABLE [dbo].[NetJobOrderSpecifications] ADD GServicesTypesID uniqueidentifier";
        ExecuteCommand(Z);
        Z = "UPDATE [dbo].[NetJobOrderSpecifications] SET GServicesTypesID = ISNULL(GServicesTypesID, (SELECT T.GServicesTypesID FROM [dbo].[NetServicesTypes] AS T WHERE T.ServicesTypesID = NetJobOrderSpecifications.ServicesTypesID))";
        ExecuteCommand(Z);
        Z = "ALTER TABLE [dbo].[NetJobOrderSpecifications] DROP COLUMN ServicesTypesID";
        ExecuteCommand(Z);

        // This column becomes GOperationGroupingID, but the view joins it to
        // OperationsGrouping.GOperationsGroupingID. The two names differ by one letter and must be
        // kept exactly as written on each side.
        Z = "ALTER TABLE [dbo].[NetJobOrderSpecifications] ADD GOperationGroupingID uniqueidentifier";
        ExecuteCommand(Z);
        Z = "UPDATE [dbo].[NetJobOrderSpecifications] SET GOperationGroupingID = ISNULL(GOperationGroupingID, (SELECT G.GOperationsGroupingID FROM [dbo].[OperationsGrouping] AS G WHERE G.OperationsGroupingID = NetJobOrderSpecifications.OperationGroupingID))";
        ExecuteCommand(Z);
        Z = "ALTER TABLE [dbo].[NetJobOrderSpecifications] DROP COLUMN OperationGroupingID";
        ExecuteCommand(Z);

        // The work shift link is the last column swapped. Its new column joins WorkShift in the
        // view below.
        Z = "ALTER TABLE [dbo].[NetJobOrderSpecifications] ADD GWorkShiftID uniqueidentifier";
        ExecuteCommand(Z);
        Z = "UPDATE [dbo].[NetJobOrderSpecifications] SET GWorkShiftID = ISNULL(GWorkShiftID, (SELECT W.GWorkShiftId FROM [dbo].[WorkShift] AS W WHERE W.WorkShiftId = NetJobOrderSpecifications.WorkShiftID))";
        ExecuteCommand(Z);
        Z = "ALTER TABLE [dbo].[NetJobOrderSpecifications] DROP COLUMN WorkShiftID";
        ExecuteCommand(Z);

        // AccessToServicesCode, PrioritiesCode and JobOrderType are tinyint, so each must lie in 0
        // to 255, and a larger value is rejected. StartHour and TimeOut are nvarchar(5), which is
        // room for a text such as 08:30. A longer argument is cut to its first five characters
        // when it is bound to the parameter, with no error. The date and the hour are stored
        // separately, the hour as text.
        Z = "ALTER PROCEDURE [dbo].[usp_NetJobOrderSpecificationsInsert] (\r\n\t" +
            "                        @GNetJobOrderID uniqueidentifier,\r\n\t" +
            "                        @GServicesTypesID uniqueidentifier,\r\n\t" +
            "                        @GOperationGroupingID uniqueidentifier,\r\n\t" +
            "                        @AccessToServicesCode tinyint,\r\n\t" +
            "                        @PrioritiesCode tinyint,\r\n\t" +
            "                        @GWorkShiftID uniqueidentifier,\r\n\t" +
            "                        @JobOrderType tinyint,\r\n\t" +
            "                        @StartDate datetime,\r\n\t" +
            "                        @StartHour nvarchar(5),\r\n\t" +
            "                        @TimeOut nvarchar(5)\r\n" +
            "                        )\r\n" +
            "                        AS\r\n" +
            "                        SET NOCOUNT ON\r\n" +
            "                        Declare @GNetJobOrderSpecificationsID uniqueidentifier\r\n" +
            "                        Set @GNetJobOrderSpecificationsID = newid()\r\n" +
            "                        INSERT INTO [NetJobOrderSpecifications] (\r\n\t" +
            "                        GNetJobOrderSpecificationsID,\r\n\t" +
            "                        [GNetJobOrderID],\r\n\t" +
            "                        [GServicesTypesID],\r\n\t" +
            "                        [GOperationGroupingID],\r\n\t" +
            "                        [AccessToServicesCode],\r\n\t" +
            "                        [PrioritiesCode],\r\n\t" +
            "                        [GWorkShiftID],\r\n\t" +
            "                        [JobOrderType],\r\n\t" +
            "                        [StartDate],\r\n\t" +
            "                        [StartHour],\r\n\t" +
            "                        [TimeOut]\r\n" +
            "                        ) VALUES (\r\n\t" +
            "                        @GNetJobOrderSpecificationsID,\r\n\t" +
            "                        @GNetJobOrderID,\r\n\t" +
            "                        @GServicesTypesID,\r\n\t" +
            "                        @GOperationGroupingID,\r\n\t" +
            "                        @AccessToServicesCode,\r\n\t" +
            "                        @PrioritiesCode,\r\n\t" +
            "                        @GWorkShiftID,\r\n\t" +
            "                        @JobOrderType,\r\n\t" +
            "                        @StartDate,\r\n\t" +
            "                        @StartHour,\r\n\t" +
            "                        @TimeOut\r\n" +
            "                        )\r\n" +
            "                        SELECT @GNetJobOrderSpecificationsID AS id ";
        ExecuteCommand(Z);

        // Overwrites all ten data columns of the row with the given GNetJobOrderSpecificationsID.
        // A caller changing only the priority must still resend the links, codes, date and times.
        Z = "ALTER PROCEDURE [dbo].[usp_NetJobOrderSpecificationsUpdate] (\r\n\t" +
            "                        @GNetJobOrderSpecificationsID uniqueidentifier,\r\n\t" +
            "                        @GNetJobOrderID uniqueidentifier,\r\n\t" +
            "                        @GServicesTypesID uniqueidentifier,\r\n\t" +
            "                        @GOperationGroupingID uniqueidentifier,\r\n\t" +
            "                        @AccessToServicesCode tinyint,\r\n\t" +
            "                        @PrioritiesCode tinyint,\r\n\t" +
            "                        @GWorkShiftID uniqueidentifier,\r\n\t" +
            "                        @JobOrderType tinyint,\r\n\t" +
            "                        @StartDate datetime,\r\n\t" +
            "                        @StartHour nvarchar(5),\r\n\t" +
            "                        @TimeOut nvarchar(5)\r\n" +
            "                        )\r\n" +
            "                        AS\r\n" +
            "                        SET NOCOUNT ON\r\n" +
            "                        UPDATE\r\n\t" +
            "                        [NetJobOrderSpecifications]\r\n" +
            "                        SET\r\n\t" +
            "                        [GNetJobOrderID] = @GNetJobOrderID,\r\n\t" +
            "                        [GServicesTypesID] = @GServicesTypesID,\r\n\t" +
            "                        [GOperationGroupingID] = @GOperationGroupingID,\r\n\t" +
            "                        [AccessToServicesCode] = @AccessToServicesCode,\r\n\t" +
            "                        [PrioritiesCode] = @PrioritiesCode,\r\n\t" +
            "                        [GWorkShiftID] = @GWorkShiftID,\r\n\t" +
            "                        [JobOrderType] = @JobOrderType,\r\n\t" +
            "                        [StartDate] = @StartDate,\r\n\t" +
            "                        [StartHour] = @StartHour,\r\n\t" +
            "                        [TimeOut] = @TimeOut\r\n" +
            "                        WHERE\r\n\t" +
            "                        [GNetJobOrderSpecificationsID] = @GNetJobOrderSpecificationsID ";
        ExecuteCommand(Z);

        // A placeholder is created first so that the full definition below can be applied as an
        // ALTER.
        Z = "CREATE VIEW [dbo].[View_NetJobOrderSpecifications]\r\n                        AS\r\n                        Select 1 AS Id  ";
        ExecuteCommand(Z);

        // Three inner joins attach NetServicesTypes, OperationsGrouping and WorkShift, so a
        // specification row appears only when all three of those G links resolve. GNetJobOrderID
        // is exposed as a column for filtering but is not joined, so the view does not require the
        // job order to exist.
        Z = "ALTER VIEW [dbo].[View_NetJobOrderSpecifications]\r\n                            AS\r\n" +
            "                            SELECT        dbo.NetJobOrderSpecifications.NetJobOrderSpecificationsID,\r\n" +
            "                                                     dbo.NetJobOrderSpecifications.AccessToServicesCode, dbo.NetJobOrderSpecifications.PrioritiesCode,\r\n" +
            "                                                     dbo.NetJobOrderSpecifications.JobOrderType, dbo.NetJobOrderSpecifications.StartDate, dbo.NetJobOrderSpecifications.StartHour, dbo.NetJobOrderSpecifications.TimeOut,\r\n" +
            "                                                     dbo.NetJobOrderSpecifications.GNetJobOrderSpecificationsID, dbo.NetJobOrderSpecifications.GCompanyID, dbo.NetJobOrderSpecifications.GNetJobOrderID, dbo.NetJobOrderSpecifications.GServicesTypesID,\r\n" +
            "                                                     dbo.NetJobOrderSpecifications.GOperationGroupingID, dbo.NetJobOrderSpecifications.GWorkShiftID, dbo.NetServicesTypes.ServicesTypesCode, dbo.NetServicesTypes.Description,\r\n" +
            "                                                     dbo.OperationsGrouping.OperationsGroupingCode, dbo.OperationsGrouping.OperationsGroupingTitle, dbo.WorkShift.WorkShiftCode, dbo.WorkShift.WorkShiftTitle\r\n" +
            "                            FROM            dbo.NetJobOrderSpecifications INNER JOIN\r\n" +
            "                                                     dbo.NetServicesTypes ON dbo.NetJobOrderSpecifications.GServicesTypesID = dbo.NetServicesTypes.GServicesTypesID INNER JOIN\r\n" +
            "                                                     dbo.OperationsGrouping ON dbo.NetJobOrderSpecifications.GOperationGroupingID = dbo.OperationsGrouping.GOperationsGroupingID INNER JOIN\r\n" +
            "                                                     dbo.WorkShift ON dbo.NetJobOrderSpecifications.GWorkShiftID = dbo.WorkShift.GWorkShiftId";
        ExecuteCommand(Z);
    }
    
    /// <summary>
    /// Converts NetJobOrderRequest, which ties a job order to a NetRequest record and stores a
    /// phone text. Both links become uniqueidentifier columns, and the view is rebuilt on the
    /// request link.
    /// </summary>
    private void usp_NetJobOrderRequest()
    {
        string Z;
        // The job order link is swapped first, then the request link. Each GUID column is added
        // and filled from its integer link before that link is dropped, and each ADD must still
        // come before the ALTER PROCEDURE statements that reference it.
        Z = "ALTER TABLE [dbo].[NetJobOrderRequest] ADD GNetJobOrderID uniqueidentifier";
        ExecuteCommand(Z);
        Z = "UPDATE [dbo].[NetJobOrderRequest] SET GNetJobOrderID = ISNULL(GNetJobOrderID, (SELECT J.GNetJobOrderID FROM [dbo].[NetJobOrder] AS J WHERE J.NetJobOrderID = NetJobOrderRequest.NetJobOrderID))";
        ExecuteCommand(Z);
        Z = "ALTER TABLE [dbo].[NetJobOrderRequest] DROP COLUMN NetJobOrderID";
        ExecuteCommand(Z);

        Z = "ALTER TABLE [dbo].[NetJobOrderRequest] ADD GNetRequestID uniqueidentifier";
        ExecuteCommand(Z);
        Z = "UPDATE [dbo].[NetJobOrderRequest] SET GNetRequestID = ISNULL(GNetRequestID, (SELECT R.GNetRequestID FROM [dbo].[NetRequest] AS R WHERE R.NetRequestID = NetJobOrderRequest.NetRequestID))";
        ExecuteCommand(Z);
        Z = "ALTER TABLE [dbo].[NetJobOrderRequest] DROP COLUMN NetRequestID";
        ExecuteCommand(Z);

        // Phone is nvarchar(50), so longer text is cut to 50 characters when it is passed in. The
        // generated GNetJobOrderRequestID is returned as id.
        Z = "ALTER PROCEDURE [dbo].[usp_NetJobOrderRequestInsert] (\r\n\t" +
            "                            @GNetJobOrderID uniqueidentifier,\r\n\t" +
            "                            @GNetRequestID uniqueidentifier,\r\n\t" +
            "                            @Phone nvarchar(50)\r\n" +
            "                            )\r\n" +
            "                            AS\r\n" +
            "                            SET NOCOUNT ON\r\n" +
            "                            Declare @GNetJobOrderRequestID uniqueidentifier\r\n" +
            "                            Set @GNetJobOrderRequestID = newid()\r\n" +
            "                            INSERT INTO [NetJobOrderRequest] (\r\n\t" +
            "                            GNetJobOrderRequestID,\r\n\t" +
            "                            [GNetJobOrderID],\r\n\t" +
            "                            [GNetRequestID],\r\n\t" +
            "                            [Phone]\r\n" +
            "                            ) VALUES (\r\n\t" +
            "                            @GNetJobOrderRequestID,\r\n\t" +
            "                            @GNetJobOrderID,\r\n\t" +
            "                            @GNetRequestID,\r\n\t" +
            "                            @Phone\r\n" +
            "                            )\r\n" +
            "                            SELECT @GNetJobOrderRequestID AS id ";
        ExecuteCommand(Z);

        // Rewrites both links and the phone for one row, chosen by GNetJobOrderRequestID.
        Z = "ALTER PROCEDURE [dbo].[usp_NetJobOrderRequestUpdate] (\r\n\t" +
            "                        @GNetJobOrderRequestID uniqueidentifier,\r\n\t" +
            "                        @GNetJobOrderID uniqueidentifier,\r\n\t" +
            "                        @GNetRequestID uniqueidentifier,\r\n\t" +
            "                        @Phone nvarchar(50)\r\n" +
            "                        )\r\n" +
            "                        AS\r\n" +
            "                        SET NOCOUNT ON\r\n" +
            "                        UPDATE\r\n\t" +
            "                        [NetJobOrderRequest]\r\n" +
            "                        SET\r\n\t" +
            "                        [GNetJobOrderID] = @GNetJobOrderID,\r\n\t" +
            "                        [GNetRequestID] = @GNetRequestID,\r\n\t" +
            "                        [Phone] = @Phone\r\n" +
            "                        WHERE\r\n\t" +
            "                        [GNetJobOrderRequestID] = @GNetJobOrderRequestID ";
        ExecuteCommand(Z);

        // A placeholder is created so that the following ALTER VIEW has an existing view to
        // replace.
        Z = "CREATE VIEW [dbo].[View_NetJobOrderRequest]\r\n                        AS\r\n                        Select 1 AS Id  ";
        ExecuteCommand(Z);

        // Only NetRequest is joined, on GNetRequestID, to add the request number, hour and date. A
        // row appears only when its request link resolves. GNetJobOrderID passes through unjoined.
        Z = "ALTER VIEW [dbo].[View_NetJobOrderRequest]\r\n                            AS\r\n" +
            "                            SELECT        dbo.NetJobOrderRequest.NetJobOrderRequestID, dbo.NetJobOrderRequest.Phone, dbo.NetJobOrderRequest.GNetJobOrderRequestID, dbo.NetJobOrderRequest.GCompanyID,\r\n" +
            "                                                     dbo.NetJobOrderRequest.GNetJobOrderID, dbo.NetJobOrderRequest.GNetRequestID, dbo.NetRequest.NetRequestNo, dbo.NetRequest.NetRequestHour, dbo.NetRequest.NetRequestDate\r\n" +
            "                            FROM            dbo.NetJobOrderRequest INNER JOIN\r\n" +
            "                                                     dbo.NetRequest ON dbo.NetJobOrderRequest.GNetRequestID = dbo.NetRequest.GNetRequestID ";
        ExecuteCommand(Z);
    }

    /// <summary>
    /// NetJobOrderOtherCosts has only the job order link to convert. No view is rebuilt here, so
    /// only the two procedures change after the column swap.
    /// </summary>
    private void usp_NetJobOrderOtherCosts()
    {
        string Z;

        // The old integer job order link is dropped. The column added next is NULL in all existing
        // cost rows.
        Z = "ALTER TABLE [dbo].[NetJobOrderOtherCosts] DROP COLUMN NetJobOrderID";
        ExecuteCommand(Z);

        Z = "ALTER TABLE [dbo].[NetJobOrderOtherCosts] ADD GNetJobOrderID uniqueidentifier";
        ExecuteCommand(Z);

        // The five cost parameters are decimal(18, 0), so fractional amounts are rounded to whole
        // units on the way in: 1250.6 is stored as 1251. Each cost has a matching nvarchar(200)
        // description. The names are spelled SundriseCost and SundriesCostDescription, and both
        // spellings must match the table exactly.
        Z = "ALTER PROCEDURE [dbo].[usp_NetJobOrderOtherCostsInsert] (\r\n\t" +
            "                        @GNetJobOrderID uniqueidentifier,\r\n\t" +
            "                        @ManPowerCost decimal(18, 0),\r\n\t" +
            "                        @ManPowerDescription nvarchar(200),\r\n\t" +
            "                        @OtherMaterialsCost decimal(18, 0),\r\n\t" +
            "                        @OtherMaterialsDescription nvarchar(200),\r\n\t" +
            "                        @DevicesCost decimal(18, 0),\r\n\t" +
            "                        @DevicesDescription nvarchar(200),\r\n\t" +
            "                        @OutCostOfOrganization decimal(18, 0),\r\n\t" +
            "                        @OutCostOfOrganizationDescription nvarchar(200),\r\n\t" +
            "                        @SundriseCost decimal(18, 0),\r\n\t" +
            "                        @SundriesCostDescription nvarchar(200)\r\n" +
            "                        )\r\n" +
            "                        AS\r\n" +
            "                        SET NOCOUNT ON\r\n" +
            "                        Declare @GNetJobOrderOtherCostsID uniqueidentifier\r\n" +
            "                        Set @GNetJobOrderOtherCostsID = newid()\r\n" +
            "                        INSERT INTO [NetJobOrderOtherCosts] (\r\n\t" +
            "                        GNetJobOrderOtherCostsID ,\r\n\t" +
            "                        [GNetJobOrderID],\r\n\t" +
            "                        [ManPowerCost],\r\n\t" +
            "                        [ManPowerDescription],\r\n\t" +
            "                        [OtherMaterialsCost],\r\n\t" +
            "                        [OtherMaterialsDescription],\r\n\t" +
            "                        [DevicesCost],\r\n\t" +
            "                        [DevicesDescription],\r\n\t" +
            "                        [OutCostOfOrganization],\r\n\t" +
            "                        [OutCostOfOrganizationDescription],\r\n\t" +
            "                        [SundriseCost],\r\n\t" +
            "                        [SundriesCostDescription]\r\n" +
            "                        ) VALUES (\r\n\t" +
            "                        @GNetJobOrderOtherCostsID ,\r\n\t" +
            "                        @GNetJobOrderID,\r\n\t" +
            "                        @ManPowerCost,\r\n\t" +
            "                        @ManPowerDescription,\r\n\t" +
            "                        @OtherMaterialsCost,\r\n\t" +
            "                        @OtherMaterialsDescription,\r\n\t" +
            "                        @DevicesCost,\r\n\t" +
            "                        @DevicesDescription,\r\n\t" +
            "                        @OutCostOfOrganization,\r\n\t" +
            "                        @OutCostOfOrganizationDescription,\r\n\t" +
            "                        @SundriseCost,\r\n\t" +
            "                        @SundriesCostDescription\r\n" +
            "                        )\r\n" +
            "                        SELECT @GNetJobOrderOtherCostsID AS id ";
        ExecuteCommand(Z);

        // Overwrites the job order link, all five costs and their descriptions for the row keyed
        // by GNetJobOrderOtherCostsID. The same rounding to whole units applies here.
        Z = "ALTER PROCEDURE [dbo].[usp_NetJobOrderOtherCostsUpdate] (\r\n\t" +
            "                        @GNetJobOrderOtherCostsID uniqueidentifier,\r\n\t" +
            "                        @GNetJobOrderID uniqueidentifier,\r\n\t" +
            "                        @ManPowerCost decimal(18, 0),\r\n\t" +
            "                        @ManPowerDescription nvarchar(200),\r\n\t" +
            "                        @OtherMaterialsCost decimal(18, 0),\r\n\t" +
            "                        @OtherMaterialsDescription nvarchar(200),\r\n\t" +
            "                        @DevicesCost decimal(18, 0),\r\n\t" +
            "                        @DevicesDescription nvarchar(200),\r\n\t" +
            "                        @OutCostOfOrganization decimal(18, 0),\r\n\t" +
            "                        @OutCostOfOrganizationDescription nvarchar(200),\r\n\t" +
            "                        @SundriseCost decimal(18, 0),\r\n\t" +
            "                        @SundriesCostDescription nvarchar(200)\r\n" +
            "                        )\r\n" +
            "                        AS\r\n" +
            "                        SET NOCOUNT ON\r\n" +
            "                        UPDATE\r\n\t" +
            "                        [NetJobOrderOtherCosts]\r\n" +
            "                        SET\r\n\t" +
            "                        [GNetJobOrderID] = @GNetJobOrderID,\r\n\t" +
            "                        [ManPowerCost] = @ManPowerCost,\r\n\t" +
            "                        [ManPowerDescription] = @ManPowerDescription,\r\n\t" +
            "                        [OtherMaterialsCost] = @OtherMaterialsCost,\r\n\t" +
            "                        [OtherMaterialsDescription] = @OtherMaterialsDescription,\r\n\t" +
            "                        [DevicesCost] = @DevicesCost,\r\n\t" +
            "                        [DevicesDescription] = @DevicesDescription,\r\n\t" +
            "                        [OutCostOfOrganization] = @OutCostOfOrganization,\r\n\t" +
            "                        [OutCostOfOrganizationDescription] = @OutCostOfOrganizationDescription,\r\n\t" +
            "                        [SundriseCost] = @SundriseCost,\r\n\t" +
            "                        [SundriesCostDescription] = @SundriesCostDescription\r\n" +
            "                        WHERE\r\n\t" +
            "                        [GNetJobOrderOtherCostsID] = @GNetJobOrderOtherCostsID ";
        ExecuteCommand(Z);
    }

    /// <summary>
    /// NetJobOrderOperation also swaps only its job order link. After that, its insert and update
    /// procedures are rewritten, and no view is touched.
    /// </summary>
    private void usp_NetJobOrderOperation()
    {
        string Z;

        // Dropping NetJobOrderID before adding GNetJobOrderID keeps the drop-then-add order used
        // for every table in this class.
        Z = "ALTER TABLE [dbo].[NetJobOrderOperation] DROP COLUMN NetJobOrderID";
        ExecuteCommand(Z);

        Z = "ALTER TABLE [dbo].[NetJobOrderOperation] ADD GNetJobOrderID uniqueidentifier";
        ExecuteCommand(Z);


        // The start and end are each split into a datetime date and an nvarchar(5) time text.
        // MeasureOfMachineStop, TimeOfMachineOperation, ProgressPercent and TimeOfProduceStop are
        // also five-character text, so no numeric check is applied: 100 is stored as given, while
        // 12.75% is cut to 12.75. The new GNetJobOrderOperationID is returned as id.
        Z = "ALTER PROCEDURE [dbo].[usp_NetJobOrderOperationInsert] (\r\n\t" +
            "                        @GNetJobOrderID uniqueidentifier,\r\n\t" +
            "                        @StartDate datetime,\r\n\t" +
            "                        @StartTime nvarchar(5),\r\n\t" +
            "                        @EndDate datetime,\r\n\t" +
            "                        @EndTime nvarchar(5),\r\n\t" +
            "                        @MeasureOfMachineStop nvarchar(5),\r\n\t" +
            "                        @TimeOfMachineOperation nvarchar(5),\r\n\t" +
            "                        @ProgressPercent nvarchar(5),\r\n\t" +
            "                        @TimeOfProduceStop nvarchar(5)\r\n" +
            "                        )\r\n" +
            "                        AS\r\n" +
            "                        SET NOCOUNT ON\r\n" +
            "                        Declare @GNetJobOrderOperationID uniqueidentifier\r\n" +
            "                        Set @GNetJobOrderOperationID = newid()\r\n" +
            "                        INSERT INTO [NetJobOrderOperation] (\r\n\t" +
            "                        GNetJobOrderOperationID,\r\n\t" +
            "                        [GNetJobOrderID],\r\n\t" +
            "                        [StartDate],\r\n\t" +
            "                        [StartTime],\r\n\t" +
            "                        [EndDate],\r\n\t" +
            "                        [EndTime],\r\n\t" +
            "                        [MeasureOfMachineStop],\r\n\t" +
            "                        [TimeOfMachineOperation],\r\n\t" +
            "                        [ProgressPercent],\r\n\t" +
            "                        [TimeOfProduceStop]\r\n" +
            "                        ) VALUES (\r\n\t" +
            "                        @GNetJobOrderOperationID,\r\n\t" +
            "                        @GNetJobOrderID,\r\n\t" +
            "                        @StartDate,\r\n\t" +
            "                        @StartTime,\r\n\t" +
            "                        @EndDate,\r\n\t" +
            "                        @EndTime,\r\n\t" +
            "                        @MeasureOfMachineStop,\r\n\t" +
            "                        @TimeOfMachineOperation,\r\n\t" +
            "                        @ProgressPercent,\r\n\t" +
            "                        @TimeOfProduceStop\r\n" +
            "                        )\r\n" +
            "                        SELECT @GNetJobOrderOperationID AS id ";
        ExecuteCommand(Z);

        // Overwrites the job order link and all eight timing and progress fields for the row keyed
        // by GNetJobOrderOperationID. The same five-character limit applies to each text argument.
        Z = "ALTER PROCEDURE [dbo].[usp_NetJobOrderOperationUpdate] (\r\n\t" +
            "                        @GNetJobOrderOperationID uniqueidentifier,\r\n\t" +
            "                        @GNetJobOrderID uniqueidentifier,\r\n\t" +
            "                        @StartDate datetime,\r\n\t" +
            "                        @StartTime nvarchar(5),\r\n\t" +
            "                        @EndDate datetime,\r\n\t" +
            "                        @EndTime nvarchar(5),\r\n\t" +
            "                        @MeasureOfMachineStop nvarchar(5),\r\n\t" +
            "                        @TimeOfMachineOperation nvarchar(5),\r\n\t" +
            "                        @ProgressPercent nvarchar(5),\r\n\t" +
            "                        @TimeOfProduceStop nvarchar(5)\r\n" +
            "                        )\r\n" +
            "                        AS\r\n" +
            "                        SET NOCOUNT ON\r\n" +
            "                        UPDATE\r\n\t" +
            "                        [NetJobOrderOperation]\r\n" +
            "                        SET\r\n\t" +
            "                        [GNetJobOrderID] = @GNetJobOrderID,\r\n\t" +
            "                        [StartDate] = @StartDate,\r\n\t" +
            "                        [StartTime] = @StartTime,\r\n\t" +
            "                        [EndDate] = @EndDate,\r\n\t" +
            "                        [EndTime] = @EndTime,\r\n\t" +
            "                        [MeasureOfMachineStop] = @MeasureOfMachineStop,\r\n\t" +
            "                        [TimeOfMachineOperation] = @TimeOfMachineOperation,\r\n\t" +
            "                        [ProgressPercent] = @ProgressPercent,\r\n\t" +
            "                        [TimeOfProduceStop] = @TimeOfProduceStop\r\n" +
            "                        WHERE\r\n\t" +
            "                        [GNetJobOrderOperationID] = @GNetJobOrderOperationID ";
        ExecuteCommand(Z);
    }
    #endregion
}
