/*
 * Upgrades an older database so that records point to each other through uniqueidentifier columns
 * instead of the previous id columns. Each private method handles one table. Where a table has
 * links, the method first drops each old link column and adds a G-prefixed uniqueidentifier column
 * in its place. It then rewrites the insert and update stored procedures to take and store those
 * values. Finally it creates a stub view and redefines it with joins on the new columns. Every
 * statement is sent through ExecuteCommand on its own, because SQL Server requires ALTER
 * PROCEDURE, CREATE VIEW and ALTER VIEW to be alone in their batch.
 */
using System.Data.SqlClient;
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region Привязка на външните id в таблиците
        /// <summary>
        /// Moves NetHowToPlan's three links (the preventive service and the two miter references)
        /// to uniqueidentifier columns, then rewrites its procedures and a view to match. The
        /// column changes run first because ALTER PROCEDURE checks column names against a table
        /// that already exists, and it would reject the procedures while the G columns are absent.
        /// </summary>
        private void usp_NetHowToPlan()
        {
            string sql;

            // Dropping a column discards its values, and nothing in this method copies them into
            // the new column, so existing rows keep no link after this step. SQL Server refuses
            // the drop while an index, a constraint or a schema-bound view still uses the column.
            sql = @"ALTER TABLE [dbo].[NetHowToPlan] DROP COLUMN PreventiveServicesID";
            ExecuteCommand(sql);
            // The replacement keeps the old name with a G prefix; the procedures below refer to it
            // by that exact name.
            sql = @"ALTER TABLE [dbo].[NetHowToPlan] ADD GPreventiveServicesID uniqueidentifier";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[NetHowToPlan] DROP COLUMN DependentMitersID";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE [dbo].[NetHowToPlan] ADD GDependentMitersID uniqueidentifier";
            ExecuteCommand(sql);

            // Each pair is a drop followed by an add, so running the method a second time stops at
            // the first drop, because the old column no longer exists.
            sql = @"ALTER TABLE [dbo].[NetHowToPlan] DROP COLUMN InDependentMitersID";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE [dbo].[NetHowToPlan] ADD GInDependentMitersID uniqueidentifier";
            ExecuteCommand(sql);


            // The insert procedure makes the row key itself with newid() rather than taking it as
            // a parameter, so callers pass only the data columns and read the key back from the
            // one-row result column id. SET NOCOUNT ON keeps the INSERT's rows-affected message
            // out of the reply. Strings longer than their nvarchar(50) parameters are cut
            // silently, and the tinyint codes accept only 0 to 255.
            sql = @"ALTER PROCEDURE [dbo].[usp_NetHowToPlanInsert] (
	                        @GPreventiveServicesID uniqueidentifier,
	                        @FixedIntervalsNumber nvarchar(50),
	                        @TitleOfRangedCode tinyint,
	                        @FromRangedDay nvarchar(50),
	                        @FromRangedMonth nvarchar(50),
	                        @ToRangedDay nvarchar(50),
	                        @ToRangedMonth nvarchar(50),
	                        @BaseOperating nvarchar(50),
	                        @GDependentMitersID uniqueidentifier,
	                        @GInDependentMitersID uniqueidentifier,
	                        @NetBasePlanningCode tinyint,
	                        @NetBaseCalculateTimeIntervalCode tinyint,
	                        @BaseMiter nvarchar(50)
                        )
                        AS
                        SET NOCOUNT ON
                        Declare @GNetHowToPlanID uniqueidentifier
                        Set @GNetHowToPlanID = newid()
                        INSERT INTO [NetHowToPlan] (
	                        GNetHowToPlanID,
	                        [GPreventiveServicesID],
	                        [FixedIntervalsNumber],
	                        [TitleOfRangedCode],
	                        [FromRangedDay],
	                        [FromRangedMonth],
	                        [ToRangedDay],
	                        [ToRangedMonth],
	                        [BaseOperating],
	                        [GDependentMitersID],
	                        [GInDependentMitersID],
	                        [NetBasePlanningCode],
	                        [NetBaseCalculateTimeIntervalCode],
	                        [BaseMiter]
                        ) VALUES (
	                        @GNetHowToPlanID,
	                        @GPreventiveServicesID,
	                        @FixedIntervalsNumber,
	                        @TitleOfRangedCode,
	                        @FromRangedDay,
	                        @FromRangedMonth,
	                        @ToRangedDay,
	                        @ToRangedMonth,
	                        @BaseOperating,
	                        @GDependentMitersID,
	                        @GInDependentMitersID,
	                        @NetBasePlanningCode,
	                        @NetBaseCalculateTimeIntervalCode,
	                        @BaseMiter
                        )
                        SELECT @GNetHowToPlanID AS id ";
            ExecuteCommand(sql);


            // The update overwrites every data column from its parameters, so a caller must pass
            // current values for fields it does not mean to change; a NULL argument stores NULL.
            // When no row has the given GNetHowToPlanID, the UPDATE touches nothing and raises no
            // error.
            sql = @"ALTER PROCEDURE [dbo].[usp_NetHowToPlanUpdate] (
	                        @GNetHowToPlanID uniqueidentifier,
	                        @GPreventiveServicesID uniqueidentifier,
	                        @FixedIntervalsNumber nvarchar(50),
	                        @TitleOfRangedCode tinyint,
	                        @FromRangedDay nvarchar(50),
	                        @FromRangedMonth nvarchar(50),
	                        @ToRangedDay nvarchar(50),
	                        @ToRangedMonth nvarchar(50),
	                        @BaseOperating nvarchar(50),
	                        @GDependentMitersID uniqueidentifier,
	                        @GInDependentMitersID uniqueidentifier,
	                        @NetBasePlanningCode tinyint,
	                        @NetBaseCalculateTimeIntervalCode tinyint,
	                        @BaseMiter nvarchar(50)
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [NetHowToPlan]
                        SET
	                        [GPreventiveServicesID] = @GPreventiveServicesID,
	                        [FixedIntervalsNumber] = @FixedIntervalsNumber,
	                        [TitleOfRangedCode] = @TitleOfRangedCode,
	                        [FromRangedDay] = @FromRangedDay,
	                        [FromRangedMonth] = @FromRangedMonth,
	                        [ToRangedDay] = @ToRangedDay,
	                        [ToRangedMonth] = @ToRangedMonth,
	                        [BaseOperating] = @BaseOperating,
	                        [GDependentMitersID] = @GDependentMitersID,
	                        [GInDependentMitersID] = @GInDependentMitersID,
	                        [NetBasePlanningCode] = @NetBasePlanningCode,
	                        [NetBaseCalculateTimeIntervalCode] = @NetBaseCalculateTimeIntervalCode,
	                        [BaseMiter] = @BaseMiter
                        WHERE
	                        [GNetHowToPlanID] = @GNetHowToPlanID ";
            ExecuteCommand(sql);


            // CREATE VIEW raises an error if View_NetHowToPlan already exists; its body is only a
            // constant column Id.
            sql = @"CREATE VIEW [dbo].[View_NetHowToPlan]
                        AS
                        Select 1 AS Id  ";
            ExecuteCommand(sql);

            // Redefines View_NetExceptions to show each exception's range and weekday fields
            // together with the ActivityCode and ActivityTitle of its preventive service, joined
            // on GPreventiveServicesID. Because the join is INNER, an exception whose
            // GPreventiveServicesID is NULL, or points to no service, does not appear in the view
            // at all.
            sql = @"ALTER VIEW [dbo].[View_NetExceptions]
                            AS
                            SELECT        dbo.NetExceptions.ExceptionsID, dbo.NetExceptions.TitleOfRangedCode, dbo.NetExceptions.FromRangedDay, dbo.NetExceptions.FromRangedMonth, dbo.NetExceptions.ToRangedDay,
                                                     dbo.NetExceptions.ToRangedMonth, dbo.NetExceptions.NoProgrammedHoliday, dbo.NetExceptions.Saturday, dbo.NetExceptions.Sunday, dbo.NetExceptions.Monday, dbo.NetExceptions.Tuesday,
                                                     dbo.NetExceptions.Wednesday, dbo.NetExceptions.Thursday, dbo.NetExceptions.Friday, dbo.NetExceptions.GExceptionsID, dbo.NetExceptions.GCompanyID, dbo.NetExceptions.GPreventiveServicesID,
                                                     dbo.NetPreventiveServices.ActivityCode, dbo.NetPreventiveServices.ActivityTitle
                            FROM            dbo.NetExceptions INNER JOIN
                                                     dbo.NetPreventiveServices ON dbo.NetExceptions.GPreventiveServicesID = dbo.NetPreventiveServices.GPreventiveServicesID ";
            ExecuteCommand(sql);
        }
        /// <summary>
        /// Runs the same sequence for NetActivityDescriptionPreventive, which has a single link to
        /// a preventive service. The column swap must come before the procedures and the view,
        /// because both name GPreventiveServicesID.
        /// </summary>
        private void usp_NetActivityDescriptionPreventive()
        {
            string sql;

            // Existing descriptions lose their old link value here, and this code leaves the new
            // column unfilled.
            sql = @"ALTER TABLE [dbo].[NetActivityDescriptionPreventive] DROP COLUMN PreventiveServicesID";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE [dbo].[NetActivityDescriptionPreventive] ADD GPreventiveServicesID uniqueidentifier";
            ExecuteCommand(sql);


            // The insert returns the generated GNetActivityDescriptionPreventiveID as column id. A
            // Description longer than 2000 characters is cut to fit the parameter before it
            // reaches the table.
            sql = @"ALTER PROCEDURE [dbo].[usp_NetActivityDescriptionPreventiveInsert] (
	                            @GPreventiveServicesID uniqueidentifier,
	                            @Description nvarchar(2000)
                            )
                            AS
                            SET NOCOUNT ON
                            Declare @GNetActivityDescriptionPreventiveID uniqueidentifier
                            Set @GNetActivityDescriptionPreventiveID = newid()
                            INSERT INTO [NetActivityDescriptionPreventive] (
	                            GNetActivityDescriptionPreventiveID,
	                            [GPreventiveServicesID],
	                            [Description]
                            ) VALUES (
	                            @GNetActivityDescriptionPreventiveID,
	                            @GPreventiveServicesID,
	                            @Description
                            )
                            SELECT @GNetActivityDescriptionPreventiveID AS id";
            ExecuteCommand(sql);

            // The update finds the row by GNetActivityDescriptionPreventiveID and replaces both
            // the link and the text; an unknown key changes nothing.
            sql = @"ALTER PROCEDURE [dbo].[usp_NetActivityDescriptionPreventiveUpdate] (
	                    @GNetActivityDescriptionPreventiveID uniqueidentifier,
	                    @GPreventiveServicesID uniqueidentifier,
	                    @Description nvarchar(2000)
                    )
                    AS
                    SET NOCOUNT ON
                    UPDATE
	                    [NetActivityDescriptionPreventive]
                    SET
	                    [GPreventiveServicesID] = @GPreventiveServicesID,
	                    [Description] = @Description
                    WHERE
	                    [GNetActivityDescriptionPreventiveID] = @GNetActivityDescriptionPreventiveID";
            ExecuteCommand(sql);

            // The stub view exists so that the following ALTER VIEW has an object to alter, since
            // ALTER VIEW fails on a view that does not exist. CREATE VIEW in turn raises an error
            // when the view is already there.
            sql = @"CREATE VIEW [dbo].[View_NetActivityDescriptionPreventive]
                        AS
                        Select 1 AS Id  ";
            ExecuteCommand(sql);

            // This is the final definition: each description together with the ActivityCode and
            // ActivityTitle of its preventive service. The INNER JOIN drops descriptions whose
            // GPreventiveServicesID is NULL. After the column swap above, that includes every row
            // that existed before the upgrade until its new link is set.
            sql = @"ALTER VIEW [dbo].[View_NetActivityDescriptionPreventive]
                            AS
                            SELECT        dbo.NetActivityDescriptionPreventive.NetActivityDescriptionPreventiveID, dbo.NetActivityDescriptionPreventive.Description, dbo.NetActivityDescriptionPreventive.GNetActivityDescriptionPreventiveID,
                                                     dbo.NetActivityDescriptionPreventive.GCompanyID, dbo.NetActivityDescriptionPreventive.GPreventiveServicesID, dbo.NetPreventiveServices.ActivityCode, dbo.NetPreventiveServices.ActivityTitle
                            FROM            dbo.NetActivityDescriptionPreventive INNER JOIN
                                                     dbo.NetPreventiveServices ON dbo.NetActivityDescriptionPreventive.GPreventiveServicesID = dbo.NetPreventiveServices.GPreventiveServicesID ";
            ExecuteCommand(sql);
        }
        /// <summary>
        /// NetTestType has no link column to convert, so only its insert and update procedures are
        /// rewritten to use the GNetTestTypeID key.
        /// </summary>
        private void usp_NetTestType()
        {
            string sql;
            // The insert makes the key with newid() and hands it back as column id. Code and title
            // are each limited to 50 characters, and longer input is cut.
            sql = @"ALTER PROCEDURE [dbo].[usp_NetTestTypeInsert] (
	                @NetTestTypeCode nvarchar(50),
	                @NetTestTypeTitle nvarchar(50)
                )
                AS
                SET NOCOUNT ON
                Declare @GNetTestTypeID uniqueidentifier
                Set @GNetTestTypeID = newid()
                INSERT INTO [NetTestType] (
	                GNetTestTypeID,
	                [NetTestTypeCode],
	                [NetTestTypeTitle]
                ) VALUES (
	                @GNetTestTypeID,
	                @NetTestTypeCode,
	                @NetTestTypeTitle
                )
                SELECT @GNetTestTypeID AS id";
            ExecuteCommand(sql);

            // The update reaches the row only through GNetTestTypeID, and it replaces both code
            // and title on every call.
            sql = @"ALTER PROCEDURE [dbo].[usp_NetTestTypeUpdate] (
	                        @GNetTestTypeID uniqueidentifier,
	                        @NetTestTypeCode nvarchar(50),
	                        @NetTestTypeTitle nvarchar(50)
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [NetTestType]
                        SET
	                        [NetTestTypeCode] = @NetTestTypeCode,
	                        [NetTestTypeTitle] = @NetTestTypeTitle
                        WHERE
	                        [GNetTestTypeID] = @GNetTestTypeID";
            ExecuteCommand(sql);
        }
        /// <summary>
        /// As with the test types, NetStandardsIntroduction only needs its procedures switched to
        /// the uniqueidentifier key GNetStandardsIntroductionID.
        /// </summary>
        private void usp_NetStandardsIntroduction()
        {
            string sql;

            // The new key comes back as a one-row result named id, which is how a caller learns
            // it.
            sql = @"ALTER PROCEDURE [dbo].[usp_NetStandardsIntroductionInsert] (
	                                @NetStandardsIntroductionCode nvarchar(50),
	                                @NetStandardsIntroductionTitle nvarchar(50)
                                )
                                AS
                                SET NOCOUNT ON
                                Declare @GNetStandardsIntroductionID uniqueidentifier
                                Set @GNetStandardsIntroductionID = newid()
                                INSERT INTO [NetStandardsIntroduction] (
	                                GNetStandardsIntroductionID,
	                                [NetStandardsIntroductionCode],
	                                [NetStandardsIntroductionTitle]
                                ) VALUES (
	                                @GNetStandardsIntroductionID,
	                                @NetStandardsIntroductionCode,
	                                @NetStandardsIntroductionTitle
                                )
                                SELECT @GNetStandardsIntroductionID AS id";
            ExecuteCommand(sql);

            // Overwrites code and title for the row with the given key; an unknown key updates
            // zero rows without an error.
            sql = @"ALTER PROCEDURE [dbo].[usp_NetStandardsIntroductionUpdate] (
	                        @GNetStandardsIntroductionID uniqueidentifier,
	                        @NetStandardsIntroductionCode nvarchar(50),
	                        @NetStandardsIntroductionTitle nvarchar(50)
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [NetStandardsIntroduction]
                        SET
	                        [NetStandardsIntroductionCode] = @NetStandardsIntroductionCode,
	                        [NetStandardsIntroductionTitle] = @NetStandardsIntroductionTitle
                        WHERE
	                        [GNetStandardsIntroductionID] = @GNetStandardsIntroductionID";
            ExecuteCommand(sql);
        }
        /// <summary>
        /// Converts NetScheduling's two links, one to the scheduled repair services record and one
        /// to an operations grouping, then rewrites its procedures and its view.
        /// </summary>
        private void usp_NetScheduling()
        {
            string sql;

            // The old link values are discarded with the column. The view below joins on the new
            // column, so older schedule rows drop out of it until the column is filled.
            sql = @"ALTER TABLE [dbo].[NetScheduling] DROP COLUMN NetScheduledRepairServicesID";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE [dbo].[NetScheduling] ADD GNetScheduledRepairServicesID uniqueidentifier";
            ExecuteCommand(sql);

            // This drop also needs no index or constraint on OperationsGroupingID; otherwise SQL
            // Server rejects it.
            sql = @"ALTER TABLE [dbo].[NetScheduling] DROP COLUMN OperationsGroupingID";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE [dbo].[NetScheduling] ADD GOperationsGroupingID uniqueidentifier";
            ExecuteCommand(sql);

            // The parameters carry both links as uniqueidentifier values, the activity date as
            // datetime and IDSerial as nvarchar(25), so a longer serial is cut to 25 characters.
            sql = @"ALTER PROCEDURE [dbo].[usp_NetSchedulingInsert] (
	                    @GNetScheduledRepairServicesID uniqueidentifier,
	                    @ActivityDate datetime,
	                    @GOperationsGroupingID uniqueidentifier,
	                    @IDSerial nvarchar(25)
                    )
                    AS
                    SET NOCOUNT ON
                    Declare @GNetSchedulingID uniqueidentifier
                    Set @GNetSchedulingID = newid()
                    INSERT INTO [NetScheduling] (
	                    GNetSchedulingID,
	                    [GNetScheduledRepairServicesID],
	                    [ActivityDate],
	                    [GOperationsGroupingID],
	                    [IDSerial]
                    ) VALUES (
	                    @GNetSchedulingID,
	                    @GNetScheduledRepairServicesID,
	                    @ActivityDate,
	                    @GOperationsGroupingID,
	                    @IDSerial
                    )
                    SELECT @GNetSchedulingID AS id ";
            ExecuteCommand(sql);


            // The update locates the row by GNetSchedulingID and rewrites both links, the date and
            // the serial, so every value must be supplied.
            sql = @"ALTER PROCEDURE [dbo].[usp_NetSchedulingUpdate] (
	                    @GNetSchedulingID uniqueidentifier,
	                    @GNetScheduledRepairServicesID uniqueidentifier,
	                    @ActivityDate datetime,
	                    @GOperationsGroupingID uniqueidentifier,
	                    @IDSerial nvarchar(25)
                    )
                    AS
                    SET NOCOUNT ON
                    UPDATE
	                    [NetScheduling]
                    SET
	                    [GNetScheduledRepairServicesID] = @GNetScheduledRepairServicesID,
	                    [ActivityDate] = @ActivityDate,
	                    [GOperationsGroupingID] = @GOperationsGroupingID,
	                    [IDSerial] = @IDSerial
                    WHERE
	                    [GNetSchedulingID] = @GNetSchedulingID ";
            ExecuteCommand(sql);

            // Creates a stub so that the ALTER VIEW below has a target; the alter replaces the
            // stub's constant Id column entirely.
            sql = @"CREATE VIEW [dbo].[View_NetScheduling]
                        AS
                        Select 1 AS Id  ";
            ExecuteCommand(sql);

            // Joins each schedule entry to its operations grouping and to its scheduled repair
            // services record, both on the new G columns. With two INNER JOINs, a row is listed
            // only when both links are set and both targets exist. For example, an entry with a
            // grouping but a NULL GNetScheduledRepairServicesID is left out.
            sql = @"ALTER VIEW [dbo].[View_NetScheduling]
                            AS
                            SELECT        dbo.NetScheduling.NetSchedulingID, dbo.NetScheduling.ActivityDate, dbo.NetScheduling.IDSerial, dbo.NetScheduling.GNetSchedulingID, dbo.NetScheduling.GCompanyID,
                                                     dbo.NetScheduling.GNetScheduledRepairServicesID, dbo.NetScheduling.GOperationsGroupingID, dbo.NetScheduledRepairServices.NetScheduledRepairServicesNo,
                                                     dbo.OperationsGrouping.OperationsGroupingTitle, dbo.OperationsGrouping.OperationsGroupingCode
                            FROM            dbo.NetScheduling INNER JOIN
                                                     dbo.OperationsGrouping ON dbo.NetScheduling.GOperationsGroupingID = dbo.OperationsGrouping.GOperationsGroupingID INNER JOIN
                                                     dbo.NetScheduledRepairServices ON dbo.NetScheduling.GNetScheduledRepairServicesID = dbo.NetScheduledRepairServices.GNetScheduledRepairServicesID ";
            ExecuteCommand(sql);
        }
        /// <summary>
        /// Converts NetActivityDescriptionRepair's link to a repair service into
        /// GNetRepairServicesID, then rewrites the procedures and the view, following the same
        /// order as the preventive description method.
        /// </summary>
        private void usp_NetActivityDescriptionRepair()
        {
            string sql;

            // This runs before the procedure rewrites, which name GNetRepairServicesID and would
            // not compile against the table until that column exists.
            sql = @"ALTER TABLE [dbo].[NetActivityDescriptionRepair] DROP COLUMN NetRepairServicesID";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE [dbo].[NetActivityDescriptionRepair] ADD GNetRepairServicesID uniqueidentifier";
            ExecuteCommand(sql);

            // New rows get their key from newid(), returned as column id; Description is limited
            // to 2000 characters.
            sql = @"ALTER PROCEDURE [dbo].[usp_NetActivityDescriptionRepairInsert] (
	                            @GNetRepairServicesID uniqueidentifier,
	                            @Description nvarchar(2000)
                            )
                            AS
                            SET NOCOUNT ON
                            Declare @GNetActivityDescriptionRepairID uniqueidentifier
                            Set @GNetActivityDescriptionRepairID = newid()
                            INSERT INTO [NetActivityDescriptionRepair] (
	                            GNetActivityDescriptionRepairID,
	                            [GNetRepairServicesID],
	                            [Description]
                            ) VALUES (
	                            @GNetActivityDescriptionRepairID,
	                            @GNetRepairServicesID,
	                            @Description
                            )
                            SELECT @GNetActivityDescriptionRepairID AS id ";
            ExecuteCommand(sql);

            // Replaces both the link and the description of the row with the given key; no match
            // means no change and no error.
            sql = @"ALTER PROCEDURE [dbo].[usp_NetActivityDescriptionRepairUpdate] (
	                            @GNetActivityDescriptionRepairID uniqueidentifier,
	                            @GNetRepairServicesID uniqueidentifier,
	                            @Description nvarchar(2000)
                            )
                            AS
                            SET NOCOUNT ON
                            UPDATE
	                            [NetActivityDescriptionRepair]
                            SET
	                            [GNetRepairServicesID] = @GNetRepairServicesID,
	                            [Description] = @Description
                            WHERE
	                            [GNetActivityDescriptionRepairID] = @GNetActivityDescriptionRepairID ";
            ExecuteCommand(sql);

            sql = @"CREATE VIEW [dbo].[View_NetActivityDescriptionRepair]
                        AS
                        Select 1 AS Id  ";
            ExecuteCommand(sql);

            // Adds ActivityCode and ActivityTitle from NetRepairServices. The INNER JOIN on
            // GNetRepairServicesID hides descriptions whose link is NULL or matches no repair
            // service.
            sql = @"ALTER VIEW [dbo].[View_NetActivityDescriptionRepair]
                                AS
                                SELECT        dbo.NetActivityDescriptionRepair.NetActivityDescriptionRepairID, dbo.NetActivityDescriptionRepair.Description, dbo.NetActivityDescriptionRepair.GNetActivityDescriptionRepairID,
                                                         dbo.NetActivityDescriptionRepair.GCompanyID, dbo.NetActivityDescriptionRepair.GNetRepairServicesID, dbo.NetRepairServices.ActivityCode, dbo.NetRepairServices.ActivityTitle
                                FROM            dbo.NetActivityDescriptionRepair INNER JOIN
                                                         dbo.NetRepairServices ON dbo.NetActivityDescriptionRepair.GNetRepairServicesID = dbo.NetRepairServices.GNetRepairServicesID ";
            ExecuteCommand(sql);
        }
        /// <summary>
        /// Switches the machine link of NetScheduledRepairServices to GMachineID and rewrites its
        /// procedures and view. This is the parent record that NetScheduling and
        /// NetScheduledRepairServicesDetail point to through GNetScheduledRepairServicesID.
        /// </summary>
        private void usp_NetScheduledRepairServices()
        {
            string sql;

            // The old MachineID values are dropped, so scheduled services that had a machine have
            // none until GMachineID is set.
            sql = @"ALTER TABLE [dbo].[NetScheduledRepairServices] DROP COLUMN MachineID";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE [dbo].[NetScheduledRepairServices] ADD GMachineID uniqueidentifier";
            ExecuteCommand(sql);

            // The insert takes the schedule number, three dates, four bit flags, a tinyint
            // MachineryType and the machine link, and returns the newid() key as id. Bit
            // parameters store any nonzero value as 1, so passing 2 for a flag records 1.
            sql = @"ALTER PROCEDURE [dbo].[usp_NetScheduledRepairServicesInsert] (
	                        @NetScheduledRepairServicesNo nvarchar(50),
	                        @RegisterDate datetime,
	                        @FromDate datetime,
	                        @ToDate datetime,
	                        @LessThanADayServices bit,
	                        @MoreThanADayServices bit,
	                        @OrderPreventiveWorks bit,
	                        @OrderRepairWorks bit,
	                        @MachineryType tinyint,
	                        @GMachineID uniqueidentifier
                        )
                        AS
                        SET NOCOUNT ON
                        Declare @GNetScheduledRepairServicesID uniqueidentifier
                        Set @GNetScheduledRepairServicesID = newid()
                        INSERT INTO [NetScheduledRepairServices] (
	                        GNetScheduledRepairServicesID,
	                        [NetScheduledRepairServicesNo],
	                        [RegisterDate],
	                        [FromDate],
	                        [ToDate],
	                        [LessThanADayServices],
	                        [MoreThanADayServices],
	                        [OrderPreventiveWorks],
	                        [OrderRepairWorks],
	                        [MachineryType],
	                        [GMachineID]
                        ) VALUES (
	                        @GNetScheduledRepairServicesID,
	                        @NetScheduledRepairServicesNo,
	                        @RegisterDate,
	                        @FromDate,
	                        @ToDate,
	                        @LessThanADayServices,
	                        @MoreThanADayServices,
	                        @OrderPreventiveWorks,
	                        @OrderRepairWorks,
	                        @MachineryType,
	                        @GMachineID
                        )
                        SELECT @GNetScheduledRepairServicesID AS id ";
            ExecuteCommand(sql);

            // Every column except the key is replaced. A caller must pass all current values,
            // including FromDate, ToDate and GMachineID, or those columns are overwritten with
            // NULL.
            sql = @"ALTER PROCEDURE [dbo].[usp_NetScheduledRepairServicesUpdate] (
	                        @GNetScheduledRepairServicesID uniqueidentifier,
	                        @NetScheduledRepairServicesNo nvarchar(50),
	                        @RegisterDate datetime,
	                        @FromDate datetime,
	                        @ToDate datetime,
	                        @LessThanADayServices bit,
	                        @MoreThanADayServices bit,
	                        @OrderPreventiveWorks bit,
	                        @OrderRepairWorks bit,
	                        @MachineryType tinyint,
	                        @GMachineID uniqueidentifier
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [NetScheduledRepairServices]
                        SET
	                        [NetScheduledRepairServicesNo] = @NetScheduledRepairServicesNo,
	                        [RegisterDate] = @RegisterDate,
	                        [FromDate] = @FromDate,
	                        [ToDate] = @ToDate,
	                        [LessThanADayServices] = @LessThanADayServices,
	                        [MoreThanADayServices] = @MoreThanADayServices,
	                        [OrderPreventiveWorks] = @OrderPreventiveWorks,
	                        [OrderRepairWorks] = @OrderRepairWorks,
	                        [MachineryType] = @MachineryType,
	                        [GMachineID] = @GMachineID
                        WHERE
	                        [GNetScheduledRepairServicesID] = @GNetScheduledRepairServicesID ";
            ExecuteCommand(sql);

            // Creates the stub that the ALTER VIEW below needs; it fails if the view already
            // exists.
            sql = @"CREATE VIEW [dbo].[View_NetScheduledRepairServices]
                        AS
                        Select 1 AS Id  ";
            ExecuteCommand(sql);

            // Unlike the other views, this one uses a LEFT OUTER JOIN to Machine, so a scheduled
            // service with a NULL or unknown GMachineID still appears, with MachineCode and
            // MachineName as NULL. For example, every row carried over from before the upgrade
            // shows up with empty machine fields until GMachineID is filled.
            sql = @"ALTER VIEW [dbo].[View_NetScheduledRepairServices]
                            AS
                            SELECT        dbo.NetScheduledRepairServices.NetScheduledRepairServicesID, dbo.NetScheduledRepairServices.NetScheduledRepairServicesNo, dbo.NetScheduledRepairServices.RegisterDate,
                                                     dbo.NetScheduledRepairServices.FromDate, dbo.NetScheduledRepairServices.ToDate, dbo.NetScheduledRepairServices.LessThanADayServices, dbo.NetScheduledRepairServices.MoreThanADayServices,
                                                     dbo.NetScheduledRepairServices.OrderPreventiveWorks, dbo.NetScheduledRepairServices.OrderRepairWorks, dbo.NetScheduledRepairServices.MachineryType,
                                                     dbo.NetScheduledRepairServices.GNetScheduledRepairServicesID, dbo.NetScheduledRepairServices.GCompanyID, dbo.NetScheduledRepairServices.GMachineID, dbo.Machine.MachineCode,
                                                     dbo.Machine.MachineName
                            FROM            dbo.NetScheduledRepairServices LEFT OUTER JOIN
                                                     dbo.Machine ON dbo.NetScheduledRepairServices.GMachineID = dbo.Machine.GMachineId ";
            ExecuteCommand(sql);
        }
        /// <summary>
        /// Converts the detail rows that tie a scheduled repair services record to operations
        /// groupings, then rewrites their procedures and view.
        /// </summary>
        private void usp_NetScheduledRepairServicesDetail()
        {
            string sql;

            // Drops the old parent link and adds GNetScheduledRepairServicesID, the name used by
            // the procedures and the view below.
            sql = @"ALTER TABLE [dbo].[NetScheduledRepairServicesDetail] DROP COLUMN NetScheduledRepairServicesID";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE [dbo].[NetScheduledRepairServicesDetail] ADD GNetScheduledRepairServicesID uniqueidentifier";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[NetScheduledRepairServicesDetail] DROP COLUMN OperationsGroupingID";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE [dbo].[NetScheduledRepairServicesDetail] ADD GOperationsGroupingID uniqueidentifier";
            ExecuteCommand(sql);

            // The insert generates GNetScheduledRepairServicesDetailID with newid() and returns it
            // as id; both links are passed in as uniqueidentifier values.
            sql = @"ALTER PROCEDURE [dbo].[usp_NetScheduledRepairServicesDetailInsert] (
	                            @GNetScheduledRepairServicesID uniqueidentifier,
	                            @GOperationsGroupingID uniqueidentifier
                            )
                            AS
                            SET NOCOUNT ON
                            Declare @GNetScheduledRepairServicesDetailID  uniqueidentifier
                            Set @GNetScheduledRepairServicesDetailID  = newid()
                            INSERT INTO [NetScheduledRepairServicesDetail] (
	                            GNetScheduledRepairServicesDetailID ,
	                            [GNetScheduledRepairServicesID],
	                            [GOperationsGroupingID]
                            ) VALUES (
	                            @GNetScheduledRepairServicesDetailID ,
	                            @GNetScheduledRepairServicesID,
	                            @GOperationsGroupingID
                            )
                            SELECT @GNetScheduledRepairServicesDetailID AS id ";
            ExecuteCommand(sql);

            // The update rewrites both links for the detail row with the given key; if no row
            // matches, nothing changes.
            sql = @"ALTER PROCEDURE [dbo].[usp_NetScheduledRepairServicesDetailUpdate] (
	                        @GNetScheduledRepairServicesDetailID uniqueidentifier,
	                        @GNetScheduledRepairServicesID uniqueidentifier,
	                        @GOperationsGroupingID uniqueidentifier
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [NetScheduledRepairServicesDetail]
                        SET
	                        [GNetScheduledRepairServicesID] = @GNetScheduledRepairServicesID,
	                        [GOperationsGroupingID] = @GOperationsGroupingID
                        WHERE
	                        [GNetScheduledRepairServicesDetailID] = @GNetScheduledRepairServicesDetailID ";
            ExecuteCommand(sql);

            // The stub gives the following ALTER VIEW an existing object to redefine.
            sql = @"CREATE VIEW [dbo].[View_NetScheduledRepairServicesDetail]
                        AS
                        Select 1 AS Id  ";
            ExecuteCommand(sql);

            // Lists each detail row with the code and title of its operations grouping. The INNER
            // JOIN leaves out detail rows whose grouping link is NULL or matches no grouping.
            sql = @"ALTER VIEW [dbo].[View_NetScheduledRepairServicesDetail]
                            AS
                            SELECT        dbo.NetScheduledRepairServicesDetail.NetScheduledRepairServicesDetailID, dbo.NetScheduledRepairServicesDetail.GNetScheduledRepairServicesDetailID,
                                                     dbo.NetScheduledRepairServicesDetail.GCompanyID, dbo.NetScheduledRepairServicesDetail.GNetScheduledRepairServicesID, dbo.NetScheduledRepairServicesDetail.GOperationsGroupingID,
                                                     dbo.OperationsGrouping.OperationsGroupingCode, dbo.OperationsGrouping.OperationsGroupingTitle
                            FROM            dbo.NetScheduledRepairServicesDetail INNER JOIN
                                                     dbo.OperationsGrouping ON dbo.NetScheduledRepairServicesDetail.GOperationsGroupingID = dbo.OperationsGrouping.GOperationsGroupingID ";
            ExecuteCommand(sql);
        }
        #endregion
    }
}
