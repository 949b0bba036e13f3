/*
 * Reworks several maintenance-planning tables so that their links to other records use
 * uniqueidentifier columns, by sending fixed T-SQL statements one at a time through
 * ExecuteCommand. Each private method handles one table. Where a table has link columns, it drops
 * the old column and adds a G-prefixed uniqueidentifier column in its place. It then rewrites the
 * table's Insert and Update procedures, and in most methods builds a view in two steps: a stub
 * CREATE followed by an ALTER to a join. The methods share no state except the database that
 * ExecuteCommand talks to, but the order inside each method matters, because SQL Server checks
 * procedure and view bodies against the table's current columns when it compiles them.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Swaps three link columns of NetHowToPlan for uniqueidentifier columns and rewrites the
        /// Insert and Update procedures around them. It then creates the View_NetHowToPlan stub and
        /// redefines View_NetExceptions as a join with NetPreventiveServices.
        /// </summary>
        private void usp_NetHowToPlan()
        {
            // Dropping the column discards its values. No statement here copies them into the
            // replacement column, so after the ADD below every existing row has NULL in
            // GPreventiveServicesID.
            string query = "ALTER TABLE [dbo].[NetHowToPlan] DROP COLUMN PreventiveServicesID";
            // Each statement goes through its own ExecuteCommand call. This matters for the
            // procedure and view statements below, because T-SQL requires CREATE VIEW, ALTER VIEW
            // and ALTER PROCEDURE to be the only statement in their batch.
            ExecuteCommand(query);

            // The column is added as nullable with no default, so SQL Server fills it with NULL
            // for every row already in the table.
            query = "ALTER TABLE [dbo].[NetHowToPlan] ADD GPreventiveServicesID uniqueidentifier";
            ExecuteCommand(query);

            // The same drop-then-add pattern as above, applied to the DependentMitersID link. Its
            // old values are lost in the same way.
            query = "ALTER TABLE [dbo].[NetHowToPlan] DROP COLUMN DependentMitersID";
            ExecuteCommand(query);

            // GDependentMitersID starts as NULL on existing rows until an update procedure call
            // sets it.
            query = "ALTER TABLE [dbo].[NetHowToPlan] ADD GDependentMitersID uniqueidentifier";
            ExecuteCommand(query);

            // InDependentMitersID is a separate column from DependentMitersID. It gets its own
            // replacement, and both G columns are written independently by the procedures below.
            query = "ALTER TABLE [dbo].[NetHowToPlan] DROP COLUMN InDependentMitersID";
            ExecuteCommand(query);

            // This is the last of the three columns the procedures below refer to.
            query = "ALTER TABLE [dbo].[NetHowToPlan] ADD GInDependentMitersID uniqueidentifier";
            // All three G columns must exist before the ALTER PROCEDURE statements run. SQL Server
            // resolves column names of an existing table when it compiles a procedure, so a
            // missing column would make the ALTER fail with an invalid column name.
            ExecuteCommand(query);

            // The insert creates the key itself with newid() instead of taking one from the
            // caller, and returns it as a one-row result in column id. SET NOCOUNT ON suppresses
            // the row-count message, so that SELECT is the result the caller reads.
            // TitleOfRangedCode, NetBasePlanningCode and NetBaseCalculateTimeIntervalCode are
            // tinyint, so only 0 to 255 fit. The day, month, operating and miter values are passed
            // as nvarchar(50) text.
            query  = "ALTER PROCEDURE [dbo].[usp_NetHowToPlanInsert] (\r\n\t                        @GPreventiveServicesID uniqueidentifier,\r\n\t                        @FixedIntervalsNumber nvarchar(50),\r\n\t                        @TitleOfRangedCode tinyint,\r\n\t                        @FromRangedDay nvarchar(50),\r\n\t                        @FromRangedMonth nvarchar(50),\r\n\t                        @ToRangedDay nvarchar(50),\r\n\t                        @ToRangedMonth nvarchar(50),\r\n\t                        @BaseOperating nvarchar(50),\r\n\t                        @GDependentMitersID uniqueidentifier,\r\n\t                        @GInDependentMitersID uniqueidentifier,\r\n\t                        @NetBasePlanningCode tinyint,\r\n\t                        @NetBaseCalculateTimeIntervalCode tinyint,\r\n\t                        @BaseMiter nvarchar(50)\r\n                        )\r\n                        AS\r\n                        SET NOCOUNT ON\r\n                        Declare @GNetHowToPlanID uniqueidentifier\r\n                        Set @GNetHowToPlanID = newid()\r\n                        INSERT INTO [NetHowToPlan] (\r\n\t                        GNetHowToPlanID,\r\n\t                        [GPreventiveServicesID],\r\n\t                        [FixedIntervalsNumber],\r\n\t                        [TitleOfRangedCode],\r\n\t                        [FromRangedDay],\r\n\t                        [FromRangedMonth],\r\n\t                        [ToRangedDay],\r\n\t                        [ToRangedMonth],\r\n\t                        [BaseOperating],\r\n\t                        [GDependentMitersID],\r\n\t                        [GInDependentMitersID],\r\n\t                        [NetBasePlanningCode],\r\n\t                        [NetBaseCalculateTimeIntervalCode],\r\n\t                        [BaseMiter]\r\n                        ) VALUES (\r\n\t                        @GNetHowToPlanID,\r\n\t                        @GPreventiveServicesID,\r\n\t                        @FixedIntervalsNumber,\r\n\t                        @TitleOfRangedCode,\r\n\t                        @FromRangedDay,\r\n\t                        @FromRangedMonth,\r\n\t                        @ToRangedDay,\r\n\t                        @ToRangedMonth,\r\n\t                        @BaseOperating,\r\n\t                        @GDependentMitersID,\r\n\t                        @GInDependentMitersID,\r\n\t                        @NetBasePlanningCode,\r\n\t                        @NetBaseCalculateTimeIntervalCode,\r\n\t                        @BaseMiter\r\n                        )\r\n                        SELECT @GNetHowToPlanID AS id ";
            // Once this ALTER succeeds, callers of usp_NetHowToPlanInsert must pass the three G
            // parameters. The old integer link parameters no longer exist.
            ExecuteCommand(query);

            // The update overwrites all thirteen data columns of the row whose GNetHowToPlanID
            // matches, so a caller must send every value, not only the changed ones. A key that
            // matches no row updates nothing and raises no error.
            query = "ALTER PROCEDURE [dbo].[usp_NetHowToPlanUpdate] (\r\n\t                        @GNetHowToPlanID uniqueidentifier,\r\n\t                        @GPreventiveServicesID uniqueidentifier,\r\n\t                        @FixedIntervalsNumber nvarchar(50),\r\n\t                        @TitleOfRangedCode tinyint,\r\n\t                        @FromRangedDay nvarchar(50),\r\n\t                        @FromRangedMonth nvarchar(50),\r\n\t                        @ToRangedDay nvarchar(50),\r\n\t                        @ToRangedMonth nvarchar(50),\r\n\t                        @BaseOperating nvarchar(50),\r\n\t                        @GDependentMitersID uniqueidentifier,\r\n\t                        @GInDependentMitersID uniqueidentifier,\r\n\t                        @NetBasePlanningCode tinyint,\r\n\t                        @NetBaseCalculateTimeIntervalCode tinyint,\r\n\t                        @BaseMiter nvarchar(50)\r\n                        )\r\n                        AS\r\n                        SET NOCOUNT ON\r\n                        UPDATE\r\n\t                        [NetHowToPlan]\r\n                        SET\r\n\t                        [GPreventiveServicesID] = @GPreventiveServicesID,\r\n\t                        [FixedIntervalsNumber] = @FixedIntervalsNumber,\r\n\t                        [TitleOfRangedCode] = @TitleOfRangedCode,\r\n\t                        [FromRangedDay] = @FromRangedDay,\r\n\t                        [FromRangedMonth] = @FromRangedMonth,\r\n\t                        [ToRangedDay] = @ToRangedDay,\r\n\t                        [ToRangedMonth] = @ToRangedMonth,\r\n\t                        [BaseOperating] = @BaseOperating,\r\n\t                        [GDependentMitersID] = @GDependentMitersID,\r\n\t                        [GInDependentMitersID] = @GInDependentMitersID,\r\n\t                        [NetBasePlanningCode] = @NetBasePlanningCode,\r\n\t                        [NetBaseCalculateTimeIntervalCode] = @NetBaseCalculateTimeIntervalCode,\r\n\t                        [BaseMiter] = @BaseMiter\r\n                        WHERE\r\n\t                        [GNetHowToPlanID] = @GNetHowToPlanID ";
            ExecuteCommand(query);

            // Creates View_NetHowToPlan with a placeholder body that returns one row holding Id =
            // 1. CREATE VIEW fails if a view with that name already exists.
            query = "CREATE VIEW [dbo].[View_NetHowToPlan]\r\n                        AS\r\n                        Select 1 AS Id  ";
            ExecuteCommand(query);

            // Redefines View_NetExceptions to add ActivityCode and ActivityTitle from
            // NetPreventiveServices. Because it is an INNER JOIN on GPreventiveServicesID, an
            // exception whose GPreventiveServicesID is NULL, or matches no service, is left out of
            // the view. ALTER VIEW needs the view to exist already.
            query = "ALTER VIEW [dbo].[View_NetExceptions]\r\n                            AS\r\n                            SELECT        dbo.NetExceptions.ExceptionsID, dbo.NetExceptions.TitleOfRangedCode, dbo.NetExceptions.FromRangedDay, dbo.NetExceptions.FromRangedMonth, dbo.NetExceptions.ToRangedDay,\r\n                                                     dbo.NetExceptions.ToRangedMonth, dbo.NetExceptions.NoProgrammedHoliday, dbo.NetExceptions.Saturday, dbo.NetExceptions.Sunday, dbo.NetExceptions.Monday, dbo.NetExceptions.Tuesday,\r\n                                                     dbo.NetExceptions.Wednesday, dbo.NetExceptions.Thursday, dbo.NetExceptions.Friday, dbo.NetExceptions.GExceptionsID, dbo.NetExceptions.GCompanyID, dbo.NetExceptions.GPreventiveServicesID,\r\n                                                     dbo.NetPreventiveServices.ActivityCode, dbo.NetPreventiveServices.ActivityTitle\r\n                            FROM            dbo.NetExceptions INNER JOIN\r\n                                                     dbo.NetPreventiveServices ON dbo.NetExceptions.GPreventiveServicesID = dbo.NetPreventiveServices.GPreventiveServicesID ";
            ExecuteCommand(query);
        }
 
        /// <summary>
        /// Replaces the PreventiveServicesID link of NetActivityDescriptionPreventive with
        /// GPreventiveServicesID. It then rewrites the two procedures and builds the view with a
        /// stub CREATE followed by an ALTER.
        /// </summary>
        private void usp_NetActivityDescriptionPreventive()
        {
            // The dropped column's values are not carried over, so existing descriptions lose
            // their link to a preventive service.
            string query = "ALTER TABLE [dbo].[NetActivityDescriptionPreventive] DROP COLUMN PreventiveServicesID";
            ExecuteCommand(query);

            // This must come before the procedure and view statements below, because both refer to
            // GPreventiveServicesID. Existing rows hold NULL in it.
            query = "ALTER TABLE [dbo].[NetActivityDescriptionPreventive] ADD GPreventiveServicesID uniqueidentifier";
            ExecuteCommand(query);

            // Description is nvarchar(2000). SQL Server truncates a longer string passed to a
            // procedure parameter without raising an error, so text beyond 2000 characters is lost
            // before the INSERT. The new key comes from newid() and is returned in column id.
            query = "ALTER PROCEDURE [dbo].[usp_NetActivityDescriptionPreventiveInsert] (\r\n\t                            @GPreventiveServicesID uniqueidentifier,\r\n\t                            @Description nvarchar(2000)\r\n                            )\r\n                            AS\r\n                            SET NOCOUNT ON\r\n                            Declare @GNetActivityDescriptionPreventiveID uniqueidentifier\r\n                            Set @GNetActivityDescriptionPreventiveID = newid()\r\n                            INSERT INTO [NetActivityDescriptionPreventive] (\r\n\t                            GNetActivityDescriptionPreventiveID,\r\n\t                            [GPreventiveServicesID],\r\n\t                            [Description]\r\n                            ) VALUES (\r\n\t                            @GNetActivityDescriptionPreventiveID,\r\n\t                            @GPreventiveServicesID,\r\n\t                            @Description\r\n                            )\r\n                            SELECT @GNetActivityDescriptionPreventiveID AS id";
            ExecuteCommand(query);

            // Rewrites both the service link and the text of the row whose
            // GNetActivityDescriptionPreventiveID matches. A key with no matching row changes
            // nothing and raises no error.
            query = "ALTER PROCEDURE [dbo].[usp_NetActivityDescriptionPreventiveUpdate] (\r\n\t                    @GNetActivityDescriptionPreventiveID uniqueidentifier,\r\n\t                    @GPreventiveServicesID uniqueidentifier,\r\n\t                    @Description nvarchar(2000)\r\n                    )\r\n                    AS\r\n                    SET NOCOUNT ON\r\n                    UPDATE\r\n\t                    [NetActivityDescriptionPreventive]\r\n                    SET\r\n\t                    [GPreventiveServicesID] = @GPreventiveServicesID,\r\n\t                    [Description] = @Description\r\n                    WHERE\r\n\t                    [GNetActivityDescriptionPreventiveID] = @GNetActivityDescriptionPreventiveID";
            ExecuteCommand(query);

            // This is the first half of the two-step view build: it gives
            // View_NetActivityDescriptionPreventive a throwaway body so the ALTER after it has an
            // existing view to replace.
            query = "CREATE VIEW [dbo].[View_NetActivityDescriptionPreventive]\r\n                        AS\r\n                        Select 1 AS Id  ";
            ExecuteCommand(query);

            // Joins each description to its preventive service to add ActivityCode and
            // ActivityTitle. Every row that existed before the ADD above has a NULL
            // GPreventiveServicesID, so it drops out of this INNER JOIN until an update sets the
            // link.
            query = "ALTER VIEW [dbo].[View_NetActivityDescriptionPreventive]\r\n                            AS\r\n                            SELECT        dbo.NetActivityDescriptionPreventive.NetActivityDescriptionPreventiveID, dbo.NetActivityDescriptionPreventive.Description, dbo.NetActivityDescriptionPreventive.GNetActivityDescriptionPreventiveID,\r\n                                                     dbo.NetActivityDescriptionPreventive.GCompanyID, dbo.NetActivityDescriptionPreventive.GPreventiveServicesID, dbo.NetPreventiveServices.ActivityCode, dbo.NetPreventiveServices.ActivityTitle\r\n                            FROM            dbo.NetActivityDescriptionPreventive INNER JOIN\r\n                                                     dbo.NetPreventiveServices ON dbo.NetActivityDescriptionPreventive.GPreventiveServicesID = dbo.NetPreventiveServices.GPreventiveServicesID ";
            ExecuteCommand(query);
        }

        /// <summary>
        /// Only rewrites the two NetTestType procedures. The table gets no column changes and no
        /// view here, so both procedures depend on a GNetTestTypeID column already existing on the
        /// table.
        /// </summary>
        private void usp_NetTestType()
        {
            // Code and title are each nvarchar(50). The key comes from newid() and is returned as
            // a one-row result in column id.
            string query = "ALTER PROCEDURE [dbo].[usp_NetTestTypeInsert] (\r\n\t                @NetTestTypeCode nvarchar(50),\r\n\t                @NetTestTypeTitle nvarchar(50)\r\n                )\r\n                AS\r\n                SET NOCOUNT ON\r\n                Declare @GNetTestTypeID uniqueidentifier\r\n                Set @GNetTestTypeID = newid()\r\n                INSERT INTO [NetTestType] (\r\n\t                GNetTestTypeID,\r\n\t                [NetTestTypeCode],\r\n\t                [NetTestTypeTitle]\r\n                ) VALUES (\r\n\t                @GNetTestTypeID,\r\n\t                @NetTestTypeCode,\r\n\t                @NetTestTypeTitle\r\n                )\r\n                SELECT @GNetTestTypeID AS id";
            ExecuteCommand(query);

            // Sets code and title on the row matching GNetTestTypeID. An unmatched key updates
            // zero rows without an error.
            query = "ALTER PROCEDURE [dbo].[usp_NetTestTypeUpdate] (\r\n\t                        @GNetTestTypeID uniqueidentifier,\r\n\t                        @NetTestTypeCode nvarchar(50),\r\n\t                        @NetTestTypeTitle nvarchar(50)\r\n                        )\r\n                        AS\r\n                        SET NOCOUNT ON\r\n                        UPDATE\r\n\t                        [NetTestType]\r\n                        SET\r\n\t                        [NetTestTypeCode] = @NetTestTypeCode,\r\n\t                        [NetTestTypeTitle] = @NetTestTypeTitle\r\n                        WHERE\r\n\t                        [GNetTestTypeID] = @GNetTestTypeID";
            ExecuteCommand(query);
        }

        /// <summary>
        /// Follows the same two-procedure pattern as usp_NetTestType, with no schema or view
        /// changes. It depends on a GNetStandardsIntroductionID column already existing on
        /// NetStandardsIntroduction.
        /// </summary>
        private void usp_NetStandardsIntroduction()
        {
            // The new row's key is generated inside the procedure, so the returned id is the only
            // way for the caller to learn it.
            string query = "ALTER PROCEDURE [dbo].[usp_NetStandardsIntroductionInsert] (\r\n\t                                @NetStandardsIntroductionCode nvarchar(50),\r\n\t                                @NetStandardsIntroductionTitle nvarchar(50)\r\n                                )\r\n                                AS\r\n                                SET NOCOUNT ON\r\n                                Declare @GNetStandardsIntroductionID uniqueidentifier\r\n                                Set @GNetStandardsIntroductionID = newid()\r\n                                INSERT INTO [NetStandardsIntroduction] (\r\n\t                                GNetStandardsIntroductionID,\r\n\t                                [NetStandardsIntroductionCode],\r\n\t                                [NetStandardsIntroductionTitle]\r\n                                ) VALUES (\r\n\t                                @GNetStandardsIntroductionID,\r\n\t                                @NetStandardsIntroductionCode,\r\n\t                                @NetStandardsIntroductionTitle\r\n                                )\r\n                                SELECT @GNetStandardsIntroductionID AS id";
            ExecuteCommand(query);

            // Both text columns are overwritten on every call. Passing NULL for one clears it
            // rather than leaving it unchanged.
            query = "ALTER PROCEDURE [dbo].[usp_NetStandardsIntroductionUpdate] (\r\n\t                        @GNetStandardsIntroductionID uniqueidentifier,\r\n\t                        @NetStandardsIntroductionCode nvarchar(50),\r\n\t                        @NetStandardsIntroductionTitle nvarchar(50)\r\n                        )\r\n                        AS\r\n                        SET NOCOUNT ON\r\n                        UPDATE\r\n\t                        [NetStandardsIntroduction]\r\n                        SET\r\n\t                        [NetStandardsIntroductionCode] = @NetStandardsIntroductionCode,\r\n\t                        [NetStandardsIntroductionTitle] = @NetStandardsIntroductionTitle\r\n                        WHERE\r\n\t                        [GNetStandardsIntroductionID] = @GNetStandardsIntroductionID";
            ExecuteCommand(query);
        }

        /// <summary>
        /// Moves both links of NetScheduling, to NetScheduledRepairServices and to
        /// OperationsGrouping, onto uniqueidentifier columns. It then rewrites the procedures and
        /// builds View_NetScheduling over a join with both tables.
        /// </summary>
        private void usp_NetScheduling()
        {
            // Dropping the column loses each scheduling row's link to its repair-services record.
            // The replacement added next starts as NULL.
            string query = "ALTER TABLE [dbo].[NetScheduling] DROP COLUMN NetScheduledRepairServicesID";
            ExecuteCommand(query);

            query = "ALTER TABLE [dbo].[NetScheduling] ADD GNetScheduledRepairServicesID uniqueidentifier";
            // GNetScheduledRepairServicesID must exist before the procedure and view statements
            // below, which read and write it.
            ExecuteCommand(query);

            // This repeats the drop for the operations-grouping link, with the same loss of
            // existing values.
            query = "ALTER TABLE [dbo].[NetScheduling] DROP COLUMN OperationsGroupingID";
            ExecuteCommand(query);

            query = "ALTER TABLE [dbo].[NetScheduling] ADD GOperationsGroupingID uniqueidentifier";
            // Existing rows now hold NULL in both new link columns. This matters for the view at
            // the end of this method.
            ExecuteCommand(query);

            // The insert writes @GNetSchedulingID as the row key and returns it as column id.
            query = "ALTER PROCEDURE [dbo].[usp_NetSchedulingInsert] (\r\n\t                    @GNetScheduledRepairServicesID uniqueidentifier,\r\n\t                    @ActivityDate datetime,\r\n\t                    @GOperationsGroupingID uniqueidentifier,\r\n\t                    @IDSerial nvarchar(25)\r\n                    )\r\n                    AS\r\n                    SET NOCOUNT ON\r\n                    Declare @GNetSchedulingID uniqueidentifier\r\n                    Set @GNetSchedulingID = newid()\r\n                    INSERT INTO [NetScheduling] (\r\n\t                    GNetSchedulingID,\r\n\t                    [GNetScheduledRepairServicesID],\r\n\t                    [ActivityDate],\r\n\t                    [GOperationsGroupingID],\r\n\t                    [IDSerial]\r\n                    ) VALUES (\r\n\t                    @GNetSchedulingID,\r\n\t                    @GNetScheduledRepairServicesID,\r\n\t                    @ActivityDate,\r\n\t                    @GOperationsGroupingID,\r\n\t                    @IDSerial\r\n                    )\r\n                    SELECT @GNetSchedulingID AS id ";
            // The two link parameters and ActivityDate are stored as given. IDSerial is
            // nvarchar(25), so a longer value is cut to 25 characters when it is bound to the
            // parameter.
            ExecuteCommand(query);

            // Replaces all four data columns of the row keyed by GNetSchedulingID. Because a NULL
            // argument clears the matching column, callers must resend the current links when
            // changing only the date.
            query = "ALTER PROCEDURE [dbo].[usp_NetSchedulingUpdate] (\r\n\t                    @GNetSchedulingID uniqueidentifier,\r\n\t                    @GNetScheduledRepairServicesID uniqueidentifier,\r\n\t                    @ActivityDate datetime,\r\n\t                    @GOperationsGroupingID uniqueidentifier,\r\n\t                    @IDSerial nvarchar(25)\r\n                    )\r\n                    AS\r\n                    SET NOCOUNT ON\r\n                    UPDATE\r\n\t                    [NetScheduling]\r\n                    SET\r\n\t                    [GNetScheduledRepairServicesID] = @GNetScheduledRepairServicesID,\r\n\t                    [ActivityDate] = @ActivityDate,\r\n\t                    [GOperationsGroupingID] = @GOperationsGroupingID,\r\n\t                    [IDSerial] = @IDSerial\r\n                    WHERE\r\n\t                    [GNetSchedulingID] = @GNetSchedulingID ";
            ExecuteCommand(query);

            // The stub body must exist before the ALTER below can run. It is replaced as soon as
            // that ALTER succeeds.
            query = "CREATE VIEW [dbo].[View_NetScheduling]\r\n                        AS\r\n                        Select 1 AS Id  ";
            ExecuteCommand(query);

            // Uses two INNER JOINs, so a scheduling row appears only when both
            // GOperationsGroupingID and GNetScheduledRepairServicesID match existing rows. For
            // example, a row with a valid grouping but a NULL repair-services link, which covers
            // every row present before the ADDs above, is hidden. The view adds
            // NetScheduledRepairServicesNo and the grouping's code and title.
            query = "ALTER VIEW [dbo].[View_NetScheduling]\r\n                            AS\r\n                            SELECT        dbo.NetScheduling.NetSchedulingID, dbo.NetScheduling.ActivityDate, dbo.NetScheduling.IDSerial, dbo.NetScheduling.GNetSchedulingID, dbo.NetScheduling.GCompanyID,\r\n                                                     dbo.NetScheduling.GNetScheduledRepairServicesID, dbo.NetScheduling.GOperationsGroupingID, dbo.NetScheduledRepairServices.NetScheduledRepairServicesNo,\r\n                                                     dbo.OperationsGrouping.OperationsGroupingTitle, dbo.OperationsGrouping.OperationsGroupingCode\r\n                            FROM            dbo.NetScheduling INNER JOIN\r\n                                                     dbo.OperationsGrouping ON dbo.NetScheduling.GOperationsGroupingID = dbo.OperationsGrouping.GOperationsGroupingID INNER JOIN\r\n                                                     dbo.NetScheduledRepairServices ON dbo.NetScheduling.GNetScheduledRepairServicesID = dbo.NetScheduledRepairServices.GNetScheduledRepairServicesID ";
            ExecuteCommand(query);
        }

        /// <summary>
        /// Replaces the NetRepairServicesID link of NetActivityDescriptionRepair with
        /// GNetRepairServicesID. It then mirrors usp_NetActivityDescriptionPreventive, using
        /// NetRepairServices as the joined table.
        /// </summary>
        private void usp_NetActivityDescriptionRepair()
        {
            // The old link values are discarded, and the new column added next starts as NULL on
            // every existing row.
            string query = "ALTER TABLE [dbo].[NetActivityDescriptionRepair] DROP COLUMN NetRepairServicesID";
            ExecuteCommand(query);

            query = "ALTER TABLE [dbo].[NetActivityDescriptionRepair] ADD GNetRepairServicesID uniqueidentifier";
            // This must run before the procedures below, because SQL Server rejects a procedure
            // that names a column missing from an existing table.
            ExecuteCommand(query);

            // Description is nvarchar(2000), so longer text is cut at the parameter. The generated
            // key is returned in column id.
            query = "ALTER PROCEDURE [dbo].[usp_NetActivityDescriptionRepairInsert] (\r\n\t                            @GNetRepairServicesID uniqueidentifier,\r\n\t                            @Description nvarchar(2000)\r\n                            )\r\n                            AS\r\n                            SET NOCOUNT ON\r\n                            Declare @GNetActivityDescriptionRepairID uniqueidentifier\r\n                            Set @GNetActivityDescriptionRepairID = newid()\r\n                            INSERT INTO [NetActivityDescriptionRepair] (\r\n\t                            GNetActivityDescriptionRepairID,\r\n\t                            [GNetRepairServicesID],\r\n\t                            [Description]\r\n                            ) VALUES (\r\n\t                            @GNetActivityDescriptionRepairID,\r\n\t                            @GNetRepairServicesID,\r\n\t                            @Description\r\n                            )\r\n                            SELECT @GNetActivityDescriptionRepairID AS id ";
            ExecuteCommand(query);

            // Overwrites the link and the text of the row with the given
            // GNetActivityDescriptionRepairID. A key with no matching row is ignored without an
            // error.
            query = "ALTER PROCEDURE [dbo].[usp_NetActivityDescriptionRepairUpdate] (\r\n\t                            @GNetActivityDescriptionRepairID uniqueidentifier,\r\n\t                            @GNetRepairServicesID uniqueidentifier,\r\n\t                            @Description nvarchar(2000)\r\n                            )\r\n                            AS\r\n                            SET NOCOUNT ON\r\n                            UPDATE\r\n\t                            [NetActivityDescriptionRepair]\r\n                            SET\r\n\t                            [GNetRepairServicesID] = @GNetRepairServicesID,\r\n\t                            [Description] = @Description\r\n                            WHERE\r\n\t                            [GNetActivityDescriptionRepairID] = @GNetActivityDescriptionRepairID ";
            ExecuteCommand(query);

            // Gives ALTER VIEW below an existing object to replace. CREATE VIEW fails if
            // View_NetActivityDescriptionRepair already exists.
            query = "CREATE VIEW [dbo].[View_NetActivityDescriptionRepair]\r\n                        AS\r\n                        Select 1 AS Id  ";
            ExecuteCommand(query);

            // The INNER JOIN on GNetRepairServicesID leaves out any description whose link is NULL
            // or matches no NetRepairServices row. It adds ActivityCode and ActivityTitle from the
            // service.
            query = "ALTER VIEW [dbo].[View_NetActivityDescriptionRepair]\r\n                                AS\r\n                                SELECT        dbo.NetActivityDescriptionRepair.NetActivityDescriptionRepairID, dbo.NetActivityDescriptionRepair.Description, dbo.NetActivityDescriptionRepair.GNetActivityDescriptionRepairID,\r\n                                                         dbo.NetActivityDescriptionRepair.GCompanyID, dbo.NetActivityDescriptionRepair.GNetRepairServicesID, dbo.NetRepairServices.ActivityCode, dbo.NetRepairServices.ActivityTitle\r\n                                FROM            dbo.NetActivityDescriptionRepair INNER JOIN\r\n                                                         dbo.NetRepairServices ON dbo.NetActivityDescriptionRepair.GNetRepairServicesID = dbo.NetRepairServices.GNetRepairServicesID ";
            ExecuteCommand(query);
        }

        /// <summary>
        /// Replaces the MachineID link of NetScheduledRepairServices with GMachineID, rewrites the
        /// ten-field Insert and Update procedures, and builds a view that brings in machine code
        /// and name.
        /// </summary>
        private void usp_NetScheduledRepairServices()
        {
            // Existing rows lose their machine link here. Only later updates through the procedure
            // below can set GMachineID again.
            string query = "ALTER TABLE [dbo].[NetScheduledRepairServices] DROP COLUMN MachineID";
            ExecuteCommand(query);

            query = "ALTER TABLE [dbo].[NetScheduledRepairServices] ADD GMachineID uniqueidentifier";
            // Nullable with no default, so every existing header row gets NULL in GMachineID.
            ExecuteCommand(query);

            // Takes four bit flags, a tinyint MachineryType (0 to 255) and three datetime values.
            // It checks nothing about them, so a FromDate later than ToDate is stored as given.
            // The new key comes from newid() and is returned in column id.
            query = "ALTER PROCEDURE [dbo].[usp_NetScheduledRepairServicesInsert] (\r\n\t                        @NetScheduledRepairServicesNo nvarchar(50),\r\n\t                        @RegisterDate datetime,\r\n\t                        @FromDate datetime,\r\n\t                        @ToDate datetime,\r\n\t                        @LessThanADayServices bit,\r\n\t                        @MoreThanADayServices bit,\r\n\t                        @OrderPreventiveWorks bit,\r\n\t                        @OrderRepairWorks bit,\r\n\t                        @MachineryType tinyint,\r\n\t                        @GMachineID uniqueidentifier\r\n                        )\r\n                        AS\r\n                        SET NOCOUNT ON\r\n                        Declare @GNetScheduledRepairServicesID uniqueidentifier\r\n                        Set @GNetScheduledRepairServicesID = newid()\r\n                        INSERT INTO [NetScheduledRepairServices] (\r\n\t                        GNetScheduledRepairServicesID,\r\n\t                        [NetScheduledRepairServicesNo],\r\n\t                        [RegisterDate],\r\n\t                        [FromDate],\r\n\t                        [ToDate],\r\n\t                        [LessThanADayServices],\r\n\t                        [MoreThanADayServices],\r\n\t                        [OrderPreventiveWorks],\r\n\t                        [OrderRepairWorks],\r\n\t                        [MachineryType],\r\n\t                        [GMachineID]\r\n                        ) VALUES (\r\n\t                        @GNetScheduledRepairServicesID,\r\n\t                        @NetScheduledRepairServicesNo,\r\n\t                        @RegisterDate,\r\n\t                        @FromDate,\r\n\t                        @ToDate,\r\n\t                        @LessThanADayServices,\r\n\t                        @MoreThanADayServices,\r\n\t                        @OrderPreventiveWorks,\r\n\t                        @OrderRepairWorks,\r\n\t                        @MachineryType,\r\n\t                        @GMachineID\r\n                        )\r\n                        SELECT @GNetScheduledRepairServicesID AS id ";
            ExecuteCommand(query);

            // Every listed column is overwritten on the row matching
            // GNetScheduledRepairServicesID, including all four flags. A partial update therefore
            // needs the current values resent.
            query = "ALTER PROCEDURE [dbo].[usp_NetScheduledRepairServicesUpdate] (\r\n\t                        @GNetScheduledRepairServicesID uniqueidentifier,\r\n\t                        @NetScheduledRepairServicesNo nvarchar(50),\r\n\t                        @RegisterDate datetime,\r\n\t                        @FromDate datetime,\r\n\t                        @ToDate datetime,\r\n\t                        @LessThanADayServices bit,\r\n\t                        @MoreThanADayServices bit,\r\n\t                        @OrderPreventiveWorks bit,\r\n\t                        @OrderRepairWorks bit,\r\n\t                        @MachineryType tinyint,\r\n\t                        @GMachineID uniqueidentifier\r\n                        )\r\n                        AS\r\n                        SET NOCOUNT ON\r\n                        UPDATE\r\n\t                        [NetScheduledRepairServices]\r\n                        SET\r\n\t                        [NetScheduledRepairServicesNo] = @NetScheduledRepairServicesNo,\r\n\t                        [RegisterDate] = @RegisterDate,\r\n\t                        [FromDate] = @FromDate,\r\n\t                        [ToDate] = @ToDate,\r\n\t                        [LessThanADayServices] = @LessThanADayServices,\r\n\t                        [MoreThanADayServices] = @MoreThanADayServices,\r\n\t                        [OrderPreventiveWorks] = @OrderPreventiveWorks,\r\n\t                        [OrderRepairWorks] = @OrderRepairWorks,\r\n\t                        [MachineryType] = @MachineryType,\r\n\t                        [GMachineID] = @GMachineID\r\n                        WHERE\r\n\t                        [GNetScheduledRepairServicesID] = @GNetScheduledRepairServicesID ";
            ExecuteCommand(query);

            // This is the first half of the two-step view build. The placeholder is a single row
            // with Id = 1.
            query = "CREATE VIEW [dbo].[View_NetScheduledRepairServices]\r\n                        AS\r\n                        Select 1 AS Id  ";
            ExecuteCommand(query);

            // Unlike the other views here, this one uses a LEFT OUTER JOIN, so every
            // NetScheduledRepairServices row appears. A row with a NULL GMachineID, such as any
            // row present before the ADD above, shows NULL for MachineCode and MachineName instead
            // of disappearing.
            query = "ALTER VIEW [dbo].[View_NetScheduledRepairServices]\r\n                            AS\r\n                            SELECT        dbo.NetScheduledRepairServices.NetScheduledRepairServicesID, dbo.NetScheduledRepairServices.NetScheduledRepairServicesNo, dbo.NetScheduledRepairServices.RegisterDate,\r\n                                                     dbo.NetScheduledRepairServices.FromDate, dbo.NetScheduledRepairServices.ToDate, dbo.NetScheduledRepairServices.LessThanADayServices, dbo.NetScheduledRepairServices.MoreThanADayServices,\r\n                                                     dbo.NetScheduledRepairServices.OrderPreventiveWorks, dbo.NetScheduledRepairServices.OrderRepairWorks, dbo.NetScheduledRepairServices.MachineryType,\r\n                                                     dbo.NetScheduledRepairServices.GNetScheduledRepairServicesID, dbo.NetScheduledRepairServices.GCompanyID, dbo.NetScheduledRepairServices.GMachineID, dbo.Machine.MachineCode,\r\n                                                     dbo.Machine.MachineName\r\n                            FROM            dbo.NetScheduledRepairServices LEFT OUTER JOIN\r\n                                                     dbo.Machine ON dbo.NetScheduledRepairServices.GMachineID = dbo.Machine.GMachineId ";
            ExecuteCommand(query);
        }


        /// <summary>
        /// Moves the detail table's two links, to its NetScheduledRepairServices header and to
        /// OperationsGrouping, onto uniqueidentifier columns. It then rewrites the procedures and
        /// builds the view.
        /// </summary>
        private void usp_NetScheduledRepairServicesDetail()
        {
            // Existing detail rows lose their link to a header record. The replacement column
            // starts as NULL.
            string query = "ALTER TABLE [dbo].[NetScheduledRepairServicesDetail] DROP COLUMN NetScheduledRepairServicesID";
            ExecuteCommand(query);

            query = "ALTER TABLE [dbo].[NetScheduledRepairServicesDetail] ADD GNetScheduledRepairServicesID uniqueidentifier";
            // GNetScheduledRepairServicesID must exist before the procedures and view below are
            // compiled.
            ExecuteCommand(query);

            // The second link column is dropped the same way, and its values are not carried over.
            query = "ALTER TABLE [dbo].[NetScheduledRepairServicesDetail] DROP COLUMN OperationsGroupingID";
            ExecuteCommand(query);

            query = "ALTER TABLE [dbo].[NetScheduledRepairServicesDetail] ADD GOperationsGroupingID uniqueidentifier";
            // After this ADD, both link columns are NULL on every pre-existing detail row.
            ExecuteCommand(query);

            // Stores one pairing of a header record and an operations grouping under a freshly
            // generated key, which it returns in column id. Nothing here prevents the same pair
            // from being inserted twice.
            query = "ALTER PROCEDURE [dbo].[usp_NetScheduledRepairServicesDetailInsert] (\r\n\t                            @GNetScheduledRepairServicesID uniqueidentifier,\r\n\t                            @GOperationsGroupingID uniqueidentifier\r\n                            )\r\n                            AS\r\n                            SET NOCOUNT ON\r\n                            Declare @GNetScheduledRepairServicesDetailID  uniqueidentifier\r\n                            Set @GNetScheduledRepairServicesDetailID  = newid()\r\n                            INSERT INTO [NetScheduledRepairServicesDetail] (\r\n\t                            GNetScheduledRepairServicesDetailID ,\r\n\t                            [GNetScheduledRepairServicesID],\r\n\t                            [GOperationsGroupingID]\r\n                            ) VALUES (\r\n\t                            @GNetScheduledRepairServicesDetailID ,\r\n\t                            @GNetScheduledRepairServicesID,\r\n\t                            @GOperationsGroupingID\r\n                            )\r\n                            SELECT @GNetScheduledRepairServicesDetailID AS id ";
            ExecuteCommand(query);

            // Repoints an existing detail row, identified by GNetScheduledRepairServicesDetailID,
            // to a new header and grouping. Both links are replaced on each call.
            query = "ALTER PROCEDURE [dbo].[usp_NetScheduledRepairServicesDetailUpdate] (\r\n\t                        @GNetScheduledRepairServicesDetailID uniqueidentifier,\r\n\t                        @GNetScheduledRepairServicesID uniqueidentifier,\r\n\t                        @GOperationsGroupingID uniqueidentifier\r\n                        )\r\n                        AS\r\n                        SET NOCOUNT ON\r\n                        UPDATE\r\n\t                        [NetScheduledRepairServicesDetail]\r\n                        SET\r\n\t                        [GNetScheduledRepairServicesID] = @GNetScheduledRepairServicesID,\r\n\t                        [GOperationsGroupingID] = @GOperationsGroupingID\r\n                        WHERE\r\n\t                        [GNetScheduledRepairServicesDetailID] = @GNetScheduledRepairServicesDetailID ";
            ExecuteCommand(query);

            // Creates the placeholder so the ALTER below has a view to replace.
            query = "CREATE VIEW [dbo].[View_NetScheduledRepairServicesDetail]\r\n                        AS\r\n                        Select 1 AS Id  ";
            ExecuteCommand(query);

            // Joins only to OperationsGrouping, adding its code and title. The header link is
            // exposed as a raw column without a join, so a detail row is hidden only when
            // GOperationsGroupingID is NULL or matches no grouping row.
            query = "ALTER VIEW [dbo].[View_NetScheduledRepairServicesDetail]\r\n                            AS\r\n                            SELECT        dbo.NetScheduledRepairServicesDetail.NetScheduledRepairServicesDetailID, dbo.NetScheduledRepairServicesDetail.GNetScheduledRepairServicesDetailID,\r\n                                                     dbo.NetScheduledRepairServicesDetail.GCompanyID, dbo.NetScheduledRepairServicesDetail.GNetScheduledRepairServicesID, dbo.NetScheduledRepairServicesDetail.GOperationsGroupingID,\r\n                                                     dbo.OperationsGrouping.OperationsGroupingCode, dbo.OperationsGrouping.OperationsGroupingTitle\r\n                            FROM            dbo.NetScheduledRepairServicesDetail INNER JOIN\r\n                                                     dbo.OperationsGrouping ON dbo.NetScheduledRepairServicesDetail.GOperationsGroupingID = dbo.OperationsGrouping.GOperationsGroupingID ";
            ExecuteCommand(query);
        }
    }

}
