/*
 * Moves several maintenance tables to GUID references by running a fixed sequence of SQL
 * statements, one statement per ExecuteCommand call. Most methods follow the same steps: drop an
 * old reference column, add a uniqueidentifier column in its place, then re-create the insert and
 * update procedures and the listing view so they use the new columns. Order matters inside each
 * method, because the procedure and view text names columns that the earlier ALTER TABLE
 * statements add. One method creates a new link table instead. The methods share nothing but
 * ExecuteCommand and their own reused local string.
 */
using System;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Moves MachineryGrouping's measurement-unit and parent references to GUID columns, then
        /// re-creates the grouping's insert and update procedures and its listing view to match.
        /// The ALTER TABLE steps come first because the procedure and view bodies below name
        /// GMeasurementUnitID and GParentID, and SQL Server checks view columns when the view is
        /// defined.
        /// </summary>
        private void usp_MachineryGrouping()
        {
            // One variable holds each statement in turn, and it is overwritten just before each
            // ExecuteCommand call, so every call runs exactly the text assigned right above it.
            String sqlString;

            // Dropping the column discards its stored values, and nothing here copies them into
            // the GUID column added next. After this pair of steps every existing row has NULL in
            // GMeasurementUnitID until something else fills it.
            sqlString = "ALTER TABLE [dbo].[MachineryGrouping] DROP COLUMN MeasurementUnitID";
            ExecuteCommand(sqlString);
            sqlString = "ALTER TABLE [dbo].[MachineryGrouping] ADD GMeasurementUnitID uniqueidentifier";
            ExecuteCommand(sqlString);
            // Same drop-then-add swap for the parent reference. The old and new names differ, so
            // the add never collides with the dropped column, and existing rows start with NULL in
            // GParentID.
            sqlString = "ALTER TABLE [dbo].[MachineryGrouping] DROP COLUMN ParentID";
            ExecuteCommand(sqlString);
            sqlString = "ALTER TABLE [dbo].[MachineryGrouping] ADD GParentID uniqueidentifier";
            ExecuteCommand(sqlString);

            // ALTER PROCEDURE replaces the body of an insert procedure that must already exist.
            // The key is generated inside the procedure with newid(), not passed in, and is
            // returned as a one-row result in a column named id. SET NOCOUNT ON suppresses
            // row-count messages, so that select is the only result the caller reads.
            // Stored-procedure parameters silently truncate longer strings: a
            // DailyFunctioningAverage of "12.345" (6 characters) is stored as "12.34" because the
            // parameter is nvarchar(5). RegisterFunctionalID is a tinyint, so it accepts only 0 to
            // 255.
            sqlString = "ALTER PROCEDURE [dbo].[usp_MachineryGroupingInsert] (\r\n\t                    @GParentID uniqueidentifier,\r\n\t                    @MachineryGroupingCode nvarchar(50),\r\n\t                    @MachineryGroupingTitle nvarchar(50),\r\n\t                    @GMeasurementUnitID uniqueidentifier,\r\n\t                    @DailyFunctioningAverage nvarchar(5),\r\n\t                    @RegisterFunctionalID tinyint,\r\n\t                    @AverageCostOfStopping decimal(18, 0),\r\n\t                    @Description nvarchar(50)\r\n                    )\r\n                    AS\r\n                    SET NOCOUNT ON\r\n                    Declare @GMachineryGroupingID uniqueidentifier\r\n                    Set @GMachineryGroupingID = newid()\r\n                    INSERT INTO [MachineryGrouping] (\r\n\t                    GMachineryGroupingID,\r\n\t                    [GParentID],\r\n\t                    [MachineryGroupingCode],\r\n\t                    [MachineryGroupingTitle],\r\n\t                    [GMeasurementUnitID],\r\n\t                    [DailyFunctioningAverage],\r\n\t                    [RegisterFunctionalID],\r\n\t                    [AverageCostOfStopping],\r\n\t                    [Description]\r\n                    ) VALUES (\r\n\t                    @GMachineryGroupingID,\r\n\t                    @GParentID,\r\n\t                    @MachineryGroupingCode,\r\n\t                    @MachineryGroupingTitle,\r\n\t                    @GMeasurementUnitID,\r\n\t                    @DailyFunctioningAverage,\r\n\t                    @RegisterFunctionalID,\r\n\t                    @AverageCostOfStopping,\r\n\t                    @Description\r\n                    )\r\n                    SELECT @GMachineryGroupingID AS id";
            ExecuteCommand(sqlString);

            // The update overwrites every listed column of the row whose GMachineryGroupingID
            // matches, so callers must pass the current values for fields they do not mean to
            // change, and a NULL clears that field. An unknown key matches no row and the
            // procedure finishes without an error. AverageCostOfStopping is decimal(18, 0), so it
            // keeps no fractional digits.
            sqlString = "ALTER PROCEDURE [dbo].[usp_MachineryGroupingUpdate] (\r\n\t                        @GMachineryGroupingID uniqueidentifier,\r\n\t                        @GParentID uniqueidentifier,\r\n\t                        @MachineryGroupingCode nvarchar(50),\r\n\t                        @MachineryGroupingTitle nvarchar(50),\r\n\t                        @GMeasurementUnitID uniqueidentifier,\r\n\t                        @DailyFunctioningAverage nvarchar(5),\r\n\t                        @RegisterFunctionalID tinyint,\r\n\t                        @AverageCostOfStopping decimal(18, 0),\r\n\t                        @Description nvarchar(50)\r\n                        )\r\n                        AS\r\n                        SET NOCOUNT ON\r\n                        UPDATE\r\n\t                        [MachineryGrouping]\r\n                        SET\r\n\t                        [GParentID] = @GParentID,\r\n\t                        [MachineryGroupingCode] = @MachineryGroupingCode,\r\n\t                        [MachineryGroupingTitle] = @MachineryGroupingTitle,\r\n\t                        [GMeasurementUnitID] = @GMeasurementUnitID,\r\n\t                        [DailyFunctioningAverage] = @DailyFunctioningAverage,\r\n\t                        [RegisterFunctionalID] = @RegisterFunctionalID,\r\n\t                        [AverageCostOfStopping] = @AverageCostOfStopping,\r\n\t                        [Description] = @Description\r\n                        WHERE\r\n\t                        [GMachineryGroupingID] = @GMachineryGroupingID ";
            ExecuteCommand(sqlString);

            // ALTER VIEW needs an existing view, so a stub with a single constant column is
            // created first. Whatever that stub contains, the next statement replaces its whole
            // body.
            sqlString = "CREATE VIEW [dbo].[View_MachineryGrouping]\r\n                        AS\r\n                        Select 1 AS Id  ";
            ExecuteCommand(sqlString);
            // The INNER JOIN to MeasurementUnit drops every grouping whose GMeasurementUnitID is
            // NULL or has no matching unit. Right after the column swap above, that is every
            // existing row, until the new column is filled. MeasurementUnitTitle comes from the
            // joined table, so callers get the unit's title without a second query.
            sqlString = "ALTER VIEW [dbo].[View_MachineryGrouping]\r\n                            AS\r\n                            SELECT        dbo.MachineryGrouping.MachineryGroupingID, dbo.MachineryGrouping.GParentID, dbo.MachineryGrouping.MachineryGroupingCode, dbo.MachineryGrouping.MachineryGroupingTitle,\r\n                                                     dbo.MachineryGrouping.DailyFunctioningAverage, dbo.MachineryGrouping.RegisterFunctionalID, dbo.MachineryGrouping.AverageCostOfStopping, dbo.MachineryGrouping.Description,\r\n                                                     dbo.MachineryGrouping.GMachineryGroupingID, dbo.MachineryGrouping.GCompanyID, dbo.MachineryGrouping.GMeasurementUnitID, dbo.MeasurementUnit.MeasurementUnitTitle\r\n                            FROM            dbo.MachineryGrouping INNER JOIN\r\n                                                     dbo.MeasurementUnit ON dbo.MachineryGrouping.GMeasurementUnitID = dbo.MeasurementUnit.GMeasurementUnitID";
            ExecuteCommand(sqlString);
        }


        /// <summary>
        /// Creates the table that links machinery groupings to machines by GUID. It creates the
        /// table only. It adds no procedures and no view.
        /// </summary>
        private void usp_MachineryGrouping2Machine()
        {
            // The row key is a uniqueidentifier that defaults to newid(), so inserts may leave it
            // out. It is also the clustered primary key. The grouping and machine columns are NOT
            // NULL, but no unique constraint or foreign key is declared, so the same
            // grouping-machine pair can be stored more than once and either ID may point at a row
            // that does not exist. GCompanyID may be NULL. CREATE TABLE fails if a table of this
            // name already exists.
            String sqlString = "CREATE TABLE [dbo].[MachineryGrouping2Machine](\r\n\t                                [GMachineryGrouping2MachineID] [uniqueidentifier] ROWGUIDCOL NOT NULL DEFAULT(newid()),\r\n\t                                [GMachineryGroupingID] [uniqueidentifier] NOT NULL ,\r\n\t                                [GMachineID]  [uniqueidentifier] NOT NULL ,\r\n\t                                [GCompanyID] [uniqueidentifier] NULL,\r\n                                 CONSTRAINT [PK_MachineryGrouping2Machine] PRIMARY KEY CLUSTERED\r\n                                (\r\n\t                                [GMachineryGrouping2MachineID] ASC\r\n                                ) ON [PRIMARY]\r\n                                ) ON [PRIMARY] ";
            ExecuteCommand(sqlString);
        }


        /// <summary>
        /// Moves NetPreventiveServices' operations-grouping and machinery-grouping references to
        /// GUID columns, then re-creates its insert and update procedures and its listing view. The
        /// column swaps run first because everything after them names the new columns.
        /// </summary>
        private void usp_NetPreventiveServices()
        {
            String sqlString;

            // Each drop discards that column's values, and each added GUID column starts as NULL
            // on all existing rows, because nothing here copies or converts the old data.
            sqlString = "ALTER TABLE [dbo].[NetPreventiveServices] DROP COLUMN OperationsGroupingID";
            ExecuteCommand(sqlString);
            sqlString = "ALTER TABLE [dbo].[NetPreventiveServices] ADD GOperationsGroupingID uniqueidentifier";
            ExecuteCommand(sqlString);
            sqlString = "ALTER TABLE [dbo].[NetPreventiveServices] DROP COLUMN MachineryGroupingID";
            ExecuteCommand(sqlString);
            sqlString = "ALTER TABLE [dbo].[NetPreventiveServices] ADD GMachineryGroupingID uniqueidentifier";
            ExecuteCommand(sqlString);

            // The new preventive-service key is created inside the procedure with newid() and
            // returned as a single row in a column named id. The two grouping references arrive as
            // GUIDs, while PrioritiesCode, TitleOfRangedCode and AccessToServicesCode stay tinyint
            // codes in the range 0 to 255. Strings longer than 50 characters are silently cut to
            // 50 by the parameter types.
            sqlString = "ALTER PROCEDURE [dbo].[usp_NetPreventiveServicesInsert] (\r\n\t                        @GMachineryGroupingID uniqueidentifier,\r\n\t                        @ActivityCode nvarchar(50),\r\n\t                        @ActivityTitle nvarchar(50),\r\n\t                        @PrioritiesCode tinyint,\r\n\t                        @GOperationsGroupingID uniqueidentifier,\r\n\t                        @PeriodOfActivity nvarchar(50),\r\n\t                        @TitleOfRangedCode tinyint,\r\n\t                        @AccessToServicesCode tinyint\r\n                        )\r\n                        AS\r\n                        SET NOCOUNT ON\r\n                        Declare @GPreventiveServicesID uniqueidentifier\r\n                        Set @GPreventiveServicesID = newid()\r\n                        INSERT INTO [NetPreventiveServices] (\r\n\t                        GPreventiveServicesID,\r\n\t                        [GMachineryGroupingID],\r\n\t                        [ActivityCode],\r\n\t                        [ActivityTitle],\r\n\t                        [PrioritiesCode],\r\n\t                        [GOperationsGroupingID],\r\n\t                        [PeriodOfActivity],\r\n\t                        [TitleOfRangedCode],\r\n\t                        [AccessToServicesCode]\r\n                        ) VALUES (\r\n\t                        @GPreventiveServicesID,\r\n\t                        @GMachineryGroupingID,\r\n\t                        @ActivityCode,\r\n\t                        @ActivityTitle,\r\n\t                        @PrioritiesCode,\r\n\t                        @GOperationsGroupingID,\r\n\t                        @PeriodOfActivity,\r\n\t                        @TitleOfRangedCode,\r\n\t                        @AccessToServicesCode\r\n                        )\r\n                        SELECT @GPreventiveServicesID AS id  ";
            ExecuteCommand(sqlString);

            // Every column is rewritten for the row whose GPreventiveServicesID matches, so
            // omitted values cannot be left alone. A caller must resend them, and passing NULL
            // clears the field. A key that matches nothing updates zero rows without raising an
            // error.
            sqlString = "ALTER PROCEDURE [dbo].[usp_NetPreventiveServicesUpdate] (\r\n\t                    @GPreventiveServicesID uniqueidentifier,\r\n\t                    @GMachineryGroupingID uniqueidentifier,\r\n\t                    @ActivityCode nvarchar(50),\r\n\t                    @ActivityTitle nvarchar(50),\r\n\t                    @PrioritiesCode tinyint,\r\n\t                    @GOperationsGroupingID uniqueidentifier,\r\n\t                    @PeriodOfActivity nvarchar(50),\r\n\t                    @TitleOfRangedCode tinyint,\r\n\t                    @AccessToServicesCode tinyint\r\n                    )\r\n                    AS\r\n                    SET NOCOUNT ON\r\n                    UPDATE\r\n\t                    [NetPreventiveServices]\r\n                    SET\r\n\t                    [GMachineryGroupingID] = @GMachineryGroupingID,\r\n\t                    [ActivityCode] = @ActivityCode,\r\n\t                    [ActivityTitle] = @ActivityTitle,\r\n\t                    [PrioritiesCode] = @PrioritiesCode,\r\n\t                    [GOperationsGroupingID] = @GOperationsGroupingID,\r\n\t                    [PeriodOfActivity] = @PeriodOfActivity,\r\n\t                    [TitleOfRangedCode] = @TitleOfRangedCode,\r\n\t                    [AccessToServicesCode] = @AccessToServicesCode\r\n                    WHERE\r\n\t                    [GPreventiveServicesID] = @GPreventiveServicesID ";
            ExecuteCommand(sqlString);

            // Stub so that the following ALTER VIEW has an existing view to replace. The constant
            // body has no meaning and does not survive the next step.
            sqlString = "CREATE VIEW [dbo].[View_NetPreventiveServices]\r\n                        AS\r\n                        Select 1 AS Id  ";
            ExecuteCommand(sqlString);
            // All six joins are INNER, so a preventive service appears only when its operations
            // grouping, machinery grouping, that grouping's measurement unit, priority,
            // access-to-services code and ranged-title code all resolve. A NULL in any GUID
            // reference, which is the state of every existing row right after the column swaps
            // above, hides the row. MeasurementUnitTitle is reached through MachineryGrouping, not
            // stored on the service itself.
            sqlString = "ALTER VIEW [dbo].[View_NetPreventiveServices]\r\n                            AS\r\n                            SELECT        dbo.NetPreventiveServices.PreventiveServicesID, dbo.NetPreventiveServices.ActivityCode, dbo.NetPreventiveServices.ActivityTitle, dbo.NetPreventiveServices.PrioritiesCode,\r\n                                                     dbo.NetPreventiveServices.PeriodOfActivity, dbo.NetPreventiveServices.TitleOfRangedCode, dbo.NetPreventiveServices.AccessToServicesCode, dbo.NetPreventiveServices.GPreventiveServicesID,\r\n                                                     dbo.NetPreventiveServices.GCompanyID, dbo.NetPreventiveServices.GOperationsGroupingID, dbo.NetPreventiveServices.GMachineryGroupingID, dbo.OperationsGrouping.OperationsGroupingCode,\r\n                                                     dbo.OperationsGrouping.OperationsGroupingTitle, dbo.MachineryGrouping.MachineryGroupingCode, dbo.MachineryGrouping.MachineryGroupingTitle, dbo.MeasurementUnit.MeasurementUnitTitle,\r\n                                                     dbo.Priorities.PrioritiesTitle, dbo.AccessToServices.AccessToServicesName, dbo.TitleOfRanged.TitleOfRangedTitle\r\n                            FROM            dbo.NetPreventiveServices INNER JOIN\r\n                                                     dbo.OperationsGrouping ON dbo.NetPreventiveServices.GOperationsGroupingID = dbo.OperationsGrouping.GOperationsGroupingID INNER JOIN\r\n                                                     dbo.MachineryGrouping ON dbo.NetPreventiveServices.GMachineryGroupingID = dbo.MachineryGrouping.GMachineryGroupingID INNER JOIN\r\n                                                     dbo.MeasurementUnit ON dbo.MachineryGrouping.GMeasurementUnitID = dbo.MeasurementUnit.GMeasurementUnitID INNER JOIN\r\n                                                     dbo.Priorities ON dbo.NetPreventiveServices.PrioritiesCode = dbo.Priorities.PrioritiesCode INNER JOIN\r\n                                                     dbo.AccessToServices ON dbo.NetPreventiveServices.AccessToServicesCode = dbo.AccessToServices.AccessToServicesCode INNER JOIN\r\n                                                     dbo.TitleOfRanged ON dbo.NetPreventiveServices.TitleOfRangedCode = dbo.TitleOfRanged.TitleOfRangedCode ";
            ExecuteCommand(sqlString);
        }


        /// <summary>
        /// Does the same GUID swap for NetRepairServices' operations-grouping and
        /// machinery-grouping references, then re-creates the repair-service procedures and listing
        /// view. The steps mirror the preventive-service method, but the view joins differently.
        /// </summary>
        private void usp_NetRepairServices()
        {
            String sqlString;

            // Old values in each dropped column are lost. The added uniqueidentifier columns hold
            // NULL for all existing rows until they are filled.
            sqlString = "ALTER TABLE [dbo].[NetRepairServices] DROP COLUMN OperationsGroupingID";
            ExecuteCommand(sqlString);
            sqlString = "ALTER TABLE [dbo].[NetRepairServices] ADD GOperationsGroupingID uniqueidentifier";
            ExecuteCommand(sqlString);
            sqlString = "ALTER TABLE [dbo].[NetRepairServices] DROP COLUMN MachineryGroupingID";
            ExecuteCommand(sqlString);
            sqlString = "ALTER TABLE [dbo].[NetRepairServices] ADD GMachineryGroupingID uniqueidentifier";
            ExecuteCommand(sqlString);

            // The key is generated with newid() inside the procedure, inserted as
            // GNetRepairServicesID, and returned as the one-row id result. SET NOCOUNT ON keeps
            // that select the first and only result the caller sees. The parameter list and order
            // match the preventive-service insert, so callers build both the same way.
            sqlString = "ALTER PROCEDURE [dbo].[usp_NetRepairServicesInsert] (\r\n\t                        @GMachineryGroupingID uniqueidentifier,\r\n\t                        @ActivityCode nvarchar(50),\r\n\t                        @ActivityTitle nvarchar(50),\r\n\t                        @PrioritiesCode tinyint,\r\n\t                        @GOperationsGroupingID uniqueidentifier,\r\n\t                        @PeriodOfActivity nvarchar(50),\r\n\t                        @TitleOfRangedCode tinyint,\r\n\t                        @AccessToServicesCode tinyint\r\n                        )\r\n                        AS\r\n                        SET NOCOUNT ON\r\n                        Declare @GNetRepairServicesID uniqueidentifier\r\n                        Set @GNetRepairServicesID = newid()\r\n                        INSERT INTO [NetRepairServices] (\r\n\t                        GNetRepairServicesID,\r\n\t                        [GMachineryGroupingID],\r\n\t                        [ActivityCode],\r\n\t                        [ActivityTitle],\r\n\t                        [PrioritiesCode],\r\n\t                        [GOperationsGroupingID],\r\n\t                        [PeriodOfActivity],\r\n\t                        [TitleOfRangedCode],\r\n\t                        [AccessToServicesCode]\r\n                        ) VALUES (\r\n\t                        @GNetRepairServicesID,\r\n\t                        @GMachineryGroupingID,\r\n\t                        @ActivityCode,\r\n\t                        @ActivityTitle,\r\n\t                        @PrioritiesCode,\r\n\t                        @GOperationsGroupingID,\r\n\t                        @PeriodOfActivity,\r\n\t                        @TitleOfRangedCode,\r\n\t                        @AccessToServicesCode\r\n                        )\r\n                        SELECT @GNetRepairServicesID AS id ";
            ExecuteCommand(sqlString);

            // The whole row identified by GNetRepairServicesID is overwritten with the values
            // passed. An unknown key updates nothing and raises no error. String parameters are
            // nvarchar(50), so longer text is cut to 50 characters before it is stored.
            sqlString = "ALTER PROCEDURE [dbo].[usp_NetRepairServicesUpdate] (\r\n\t                    @GNetRepairServicesID uniqueidentifier,\r\n\t                    @GMachineryGroupingID uniqueidentifier,\r\n\t                    @ActivityCode nvarchar(50),\r\n\t                    @ActivityTitle nvarchar(50),\r\n\t                    @PrioritiesCode tinyint,\r\n\t                    @GOperationsGroupingID uniqueidentifier,\r\n\t                    @PeriodOfActivity nvarchar(50),\r\n\t                    @TitleOfRangedCode tinyint,\r\n\t                    @AccessToServicesCode tinyint\r\n                    )\r\n                    AS\r\n                    SET NOCOUNT ON\r\n                    UPDATE\r\n\t                    [NetRepairServices]\r\n                    SET\r\n\t                    [GMachineryGroupingID] = @GMachineryGroupingID,\r\n\t                    [ActivityCode] = @ActivityCode,\r\n\t                    [ActivityTitle] = @ActivityTitle,\r\n\t                    [PrioritiesCode] = @PrioritiesCode,\r\n\t                    [GOperationsGroupingID] = @GOperationsGroupingID,\r\n\t                    [PeriodOfActivity] = @PeriodOfActivity,\r\n\t                    [TitleOfRangedCode] = @TitleOfRangedCode,\r\n\t                    [AccessToServicesCode] = @AccessToServicesCode\r\n                    WHERE\r\n\t                    [GNetRepairServicesID] = @GNetRepairServicesID ";
            ExecuteCommand(sqlString);

            // The placeholder view exists only so the ALTER VIEW that follows has an object to
            // redefine.
            sqlString = "CREATE VIEW [dbo].[View_NetRepairServices]\r\n                        AS\r\n                        Select 1 AS Id  ";
            ExecuteCommand(sqlString);
            // Unlike the preventive-service view, OperationsGrouping is joined with LEFT OUTER
            // JOIN. A repair service with a NULL or unmatched GOperationsGroupingID still appears,
            // with NULL OperationsGroupingCode and OperationsGroupingTitle. The
            // machinery-grouping, priority, ranged-title and access-to-services joins are INNER,
            // so a row missing any of those is left out. No measurement unit is joined here.
            sqlString = "ALTER VIEW [dbo].[View_NetRepairServices]\r\n                            AS\r\n                            SELECT        dbo.NetRepairServices.NetRepairServicesID, dbo.NetRepairServices.ActivityCode, dbo.NetRepairServices.ActivityTitle, dbo.NetRepairServices.PrioritiesCode, dbo.NetRepairServices.PeriodOfActivity,\r\n                                                     dbo.NetRepairServices.TitleOfRangedCode, dbo.NetRepairServices.AccessToServicesCode, dbo.NetRepairServices.GNetRepairServicesID, dbo.NetRepairServices.GCompanyID,\r\n                                                     dbo.NetRepairServices.GMachineryGroupingID, dbo.NetRepairServices.GOperationsGroupingID, dbo.MachineryGrouping.MachineryGroupingCode, dbo.MachineryGrouping.MachineryGroupingTitle,\r\n                                                     dbo.Priorities.PrioritiesTitle, dbo.OperationsGrouping.OperationsGroupingCode, dbo.OperationsGrouping.OperationsGroupingTitle, dbo.TitleOfRanged.TitleOfRangedTitle,\r\n                                                     dbo.AccessToServices.AccessToServicesName\r\n                            FROM            dbo.NetRepairServices INNER JOIN\r\n                                                     dbo.MachineryGrouping ON dbo.NetRepairServices.GMachineryGroupingID = dbo.MachineryGrouping.GMachineryGroupingID INNER JOIN\r\n                                                     dbo.Priorities ON dbo.NetRepairServices.PrioritiesCode = dbo.Priorities.PrioritiesCode INNER JOIN\r\n                                                     dbo.TitleOfRanged ON dbo.NetRepairServices.TitleOfRangedCode = dbo.TitleOfRanged.TitleOfRangedCode INNER JOIN\r\n                                                     dbo.AccessToServices ON dbo.NetRepairServices.AccessToServicesCode = dbo.AccessToServices.AccessToServicesCode LEFT OUTER JOIN\r\n                                                     dbo.OperationsGrouping ON dbo.NetRepairServices.GOperationsGroupingID = dbo.OperationsGrouping.GOperationsGroupingID ";
            ExecuteCommand(sqlString);
        }


        /// <summary>
        /// Re-creates the exceptions insert and update procedures and the exceptions listing view
        /// so they use GUID keys and a GUID reference to preventive services. The view is defined
        /// last because it joins NetExceptions to NetPreventiveServices on GPreventiveServicesID.
        /// </summary>
        private void usp_NetExceptions()
        {
            String sqlString;

            sqlString = "ALTER TABLE [dbo].[NetExceptions] DROP COLUMN PreventiveServicesID";
            ExecuteCommand(sqlString);
            sqlString = "ALTER TABLE [dbo].[NetExceptions] ADD GPreventiveServicesID uniqueidentifier";
            ExecuteCommand(sqlString);

            // The exception key comes from newid() inside the procedure and is returned in column
            // id. The day and month bounds and the per-weekday fields are all nvarchar(50), so the
            // procedure stores them as text and does no date or range checking. A value such as
            // "31" for a day is accepted exactly as passed, and anything over 50 characters is
            // cut.
            sqlString = "ALTER PROCEDURE [dbo].[usp_NetExceptionsInsert] (\r\n\t                        @GPreventiveServicesID uniqueidentifier,\r\n\t                        @TitleOfRangedCode tinyint,\r\n\t                        @FromRangedDay nvarchar(50),\r\n\t                        @FromRangedMonth nvarchar(50),\r\n\t                        @ToRangedDay nvarchar(50),\r\n\t                        @ToRangedMonth nvarchar(50),\r\n\t                        @NoProgrammedHoliday nvarchar(50),\r\n\t                        @Saturday nvarchar(50),\r\n\t                        @Sunday nvarchar(50),\r\n\t                        @Monday nvarchar(50),\r\n\t                        @Tuesday nvarchar(50),\r\n\t                        @Wednesday nvarchar(50),\r\n\t                        @Thursday nvarchar(50),\r\n\t                        @Friday nvarchar(50)\r\n                        )\r\n                        AS\r\n                        SET NOCOUNT ON\r\n                        Declare @GExceptionsID uniqueidentifier\r\n                        Set @GExceptionsID = newid()\r\n                        INSERT INTO [NetExceptions] (\r\n                            GExceptionsID,\r\n\t                        [GPreventiveServicesID],\r\n\t                        [TitleOfRangedCode],\r\n\t                        [FromRangedDay],\r\n\t                        [FromRangedMonth],\r\n\t                        [ToRangedDay],\r\n\t                        [ToRangedMonth],\r\n\t                        [NoProgrammedHoliday],\r\n\t                        [Saturday],\r\n\t                        [Sunday],\r\n\t                        [Monday],\r\n\t                        [Tuesday],\r\n\t                        [Wednesday],\r\n\t                        [Thursday],\r\n\t                        [Friday]\r\n                        ) VALUES (\r\n                            @GExceptionsID,\r\n\t                        @GPreventiveServicesID,\r\n\t                        @TitleOfRangedCode,\r\n\t                        @FromRangedDay,\r\n\t                        @FromRangedMonth,\r\n\t                        @ToRangedDay,\r\n\t                        @ToRangedMonth,\r\n\t                        @NoProgrammedHoliday,\r\n\t                        @Saturday,\r\n\t                        @Sunday,\r\n\t                        @Monday,\r\n\t                        @Tuesday,\r\n\t                        @Wednesday,\r\n\t                        @Thursday,\r\n\t                        @Friday\r\n                        )\r\n                        SELECT @GExceptionsID AS id ";
            ExecuteCommand(sqlString);

            // Every column of the exception whose GExceptionsID matches is replaced, including all
            // seven weekday fields, so a caller changing one day must resend the rest. No match
            // means no change and no error.
            sqlString = "ALTER PROCEDURE [dbo].[usp_NetExceptionsUpdate] (\r\n\t                        @GExceptionsID uniqueidentifier,\r\n\t                        @GPreventiveServicesID uniqueidentifier,\r\n\t                        @TitleOfRangedCode tinyint,\r\n\t                        @FromRangedDay nvarchar(50),\r\n\t                        @FromRangedMonth nvarchar(50),\r\n\t                        @ToRangedDay nvarchar(50),\r\n\t                        @ToRangedMonth nvarchar(50),\r\n\t                        @NoProgrammedHoliday nvarchar(50),\r\n\t                        @Saturday nvarchar(50),\r\n\t                        @Sunday nvarchar(50),\r\n\t                        @Monday nvarchar(50),\r\n\t                        @Tuesday nvarchar(50),\r\n\t                        @Wednesday nvarchar(50),\r\n\t                        @Thursday nvarchar(50),\r\n\t                        @Friday nvarchar(50)\r\n                        )\r\n                        AS\r\n                        SET NOCOUNT ON\r\n                        UPDATE\r\n\t                        [NetExceptions]\r\n                        SET\r\n\t                        [GPreventiveServicesID] = @GPreventiveServicesID,\r\n\t                        [TitleOfRangedCode] = @TitleOfRangedCode,\r\n\t                        [FromRangedDay] = @FromRangedDay,\r\n\t                        [FromRangedMonth] = @FromRangedMonth,\r\n\t                        [ToRangedDay] = @ToRangedDay,\r\n\t                        [ToRangedMonth] = @ToRangedMonth,\r\n\t                        [NoProgrammedHoliday] = @NoProgrammedHoliday,\r\n\t                        [Saturday] = @Saturday,\r\n\t                        [Sunday] = @Sunday,\r\n\t                        [Monday] = @Monday,\r\n\t                        [Tuesday] = @Tuesday,\r\n\t                        [Wednesday] = @Wednesday,\r\n\t                        [Thursday] = @Thursday,\r\n\t                        [Friday] = @Friday\r\n                        WHERE\r\n\t                        [GExceptionsID] = @GExceptionsID";
            ExecuteCommand(sqlString);

            // Stub body so the next statement can use ALTER VIEW; it is fully replaced straight
            // away.
            sqlString = "CREATE VIEW [dbo].[View_NetExceptions]\r\n                        AS\r\n                        Select 1 AS Id  ";
            ExecuteCommand(sqlString);
            // The INNER JOIN keeps only exceptions whose GPreventiveServicesID matches a
            // preventive service, and it adds that service's ActivityCode and ActivityTitle to
            // each row. An exception with a NULL or unmatched GPreventiveServicesID does not
            // appear in this view.
            sqlString = "ALTER VIEW [dbo].[View_NetExceptions]\r\n                            AS\r\n                            SELECT        dbo.NetExceptions.ExceptionsID, dbo.NetExceptions.TitleOfRangedCode, dbo.NetExceptions.FromRangedDay, dbo.NetExceptions.FromRangedMonth, dbo.NetExceptions.ToRangedDay,\r\n                                                     dbo.NetExceptions.ToRangedMonth, dbo.NetExceptions.NoProgrammedHoliday, dbo.NetExceptions.Saturday, dbo.NetExceptions.Sunday, dbo.NetExceptions.Monday, dbo.NetExceptions.Tuesday,\r\n                                                     dbo.NetExceptions.Wednesday, dbo.NetExceptions.Thursday, dbo.NetExceptions.Friday, dbo.NetExceptions.GExceptionsID, dbo.NetExceptions.GCompanyID, dbo.NetExceptions.GPreventiveServicesID,\r\n                                                     dbo.NetPreventiveServices.ActivityCode, dbo.NetPreventiveServices.ActivityTitle\r\n                            FROM            dbo.NetExceptions INNER JOIN\r\n                                                     dbo.NetPreventiveServices ON dbo.NetExceptions.GPreventiveServicesID = dbo.NetPreventiveServices.GPreventiveServicesID ";
            ExecuteCommand(sqlString);
        }
    }
}
