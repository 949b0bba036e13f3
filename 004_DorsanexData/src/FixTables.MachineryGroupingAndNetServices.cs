/*
 * Replaces several maintenance tables' reference columns with uniqueidentifier "G" columns, then
 * brings the matching SQL Server stored procedures and views in line with them. Each private
 * method sends a fixed series of T-SQL statements, one at a time, through ExecuteCommand. No
 * parameters or C# state pass between the methods, so the database schema is the only thing they
 * share. Inside each method the order matters: columns are dropped and re-added first, then the
 * procedures that use those columns are altered, then a view is created as a stub and redefined.
 * The exceptions methods point at the key made by the preventive-services insert, and both service
 * views read the G-keyed MachineryGrouping table.
 */
using System.Data.SqlClient;
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Rebuilds MachineryGrouping's measurement-unit and parent references as uniqueidentifier
        /// columns, then rewrites its insert procedure, update procedure and view to use them.
        /// Dropping a column discards its values, and the added columns are nullable with no
        /// default. So every existing row ends up with NULL in GMeasurementUnitID and GParentID
        /// until something fills them.
        /// </summary>
        private void usp_MachineryGrouping()
        {
            // These four drop/add statements must run before the ALTER PROCEDURE statements below.
            // SQL Server checks column names against an existing table when a procedure is
            // altered, so a procedure naming GParentID would be rejected while that column is
            // absent.
            string query = "ALTER TABLE [dbo].[MachineryGrouping] DROP COLUMN MeasurementUnitID";
            ExecuteCommand(query);
            // Nothing maps the old MeasurementUnitID values into this column; it is a fresh, empty
            // column of a different type.
            query = "ALTER TABLE [dbo].[MachineryGrouping] ADD GMeasurementUnitID uniqueidentifier";
            ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[MachineryGrouping] DROP COLUMN ParentID";
            ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[MachineryGrouping] ADD GParentID uniqueidentifier";
            ExecuteCommand(query);
            // The procedure makes the row key itself with newid() rather than accepting one. It
            // returns the key as a one-row, one-column result named id. SET NOCOUNT ON keeps the
            // insert's row-count message from coming before that result. A caller that reads the
            // first column of the first row gets the new GMachineryGroupingID. Arguments are
            // fitted to the declared types: a 60-character title passed as nvarchar(50) is cut to
            // 50 characters, and AverageCostOfStopping has scale 0, so no fractional part is kept.
            query = @"ALTER PROCEDURE [dbo].[usp_MachineryGroupingInsert] (
	                    @GParentID uniqueidentifier,
	                    @MachineryGroupingCode nvarchar(50),
	                    @MachineryGroupingTitle nvarchar(50),
	                    @GMeasurementUnitID uniqueidentifier,
	                    @DailyFunctioningAverage nvarchar(5),
	                    @RegisterFunctionalID tinyint,
	                    @AverageCostOfStopping decimal(18, 0),
	                    @Description nvarchar(50)
                    )
                    AS
                    SET NOCOUNT ON
                    Declare @GMachineryGroupingID uniqueidentifier
                    Set @GMachineryGroupingID = newid()
                    INSERT INTO [MachineryGrouping] (
	                    GMachineryGroupingID,
	                    [GParentID],
	                    [MachineryGroupingCode],
	                    [MachineryGroupingTitle],
	                    [GMeasurementUnitID],
	                    [DailyFunctioningAverage],
	                    [RegisterFunctionalID],
	                    [AverageCostOfStopping],
	                    [Description]
                    ) VALUES (
	                    @GMachineryGroupingID,
	                    @GParentID,
	                    @MachineryGroupingCode,
	                    @MachineryGroupingTitle,
	                    @GMeasurementUnitID,
	                    @DailyFunctioningAverage,
	                    @RegisterFunctionalID,
	                    @AverageCostOfStopping,
	                    @Description
                    )
                    SELECT @GMachineryGroupingID AS id";
            ExecuteCommand(query);
            // The update matches on GMachineryGroupingID and overwrites every editable column, so
            // callers must pass current values for the fields they are not changing; a NULL
            // argument clears that column. An id that matches no row changes nothing and raises no
            // error. The MachineryGroupingID column is neither read nor written here.
            query = @"ALTER PROCEDURE [dbo].[usp_MachineryGroupingUpdate] (
	                        @GMachineryGroupingID uniqueidentifier,
	                        @GParentID uniqueidentifier,
	                        @MachineryGroupingCode nvarchar(50),
	                        @MachineryGroupingTitle nvarchar(50),
	                        @GMeasurementUnitID uniqueidentifier,
	                        @DailyFunctioningAverage nvarchar(5),
	                        @RegisterFunctionalID tinyint,
	                        @AverageCostOfStopping decimal(18, 0),
	                        @Description nvarchar(50)
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [MachineryGrouping]
                        SET
	                        [GParentID] = @GParentID,
	                        [MachineryGroupingCode] = @MachineryGroupingCode,
	                        [MachineryGroupingTitle] = @MachineryGroupingTitle,
	                        [GMeasurementUnitID] = @GMeasurementUnitID,
	                        [DailyFunctioningAverage] = @DailyFunctioningAverage,
	                        [RegisterFunctionalID] = @RegisterFunctionalID,
	                        [AverageCostOfStopping] = @AverageCostOfStopping,
	                        [Description] = @Description
                        WHERE
	                        [GMachineryGroupingID] = @GMachineryGroupingID ";
            ExecuteCommand(query);
            // ALTER VIEW only works on a view that already exists, so a placeholder returning one
            // constant column is created first and replaced by the next statement. SQL Server
            // rejects this CREATE on a database where the view already exists.
            query = @"CREATE VIEW [dbo].[View_MachineryGrouping]
                        AS
                        Select 1 AS Id  ";
            ExecuteCommand(query);
            // The view exposes both MachineryGroupingID and GMachineryGroupingID and adds the unit
            // title. The join to MeasurementUnit is INNER, so a grouping whose GMeasurementUnitID
            // is NULL, or points at no unit, does not appear in the view at all. Every row is in
            // that state right after the column swap above. GCompanyID is read here but is not a
            // parameter of the insert procedure.
            query = @"ALTER VIEW [dbo].[View_MachineryGrouping]
                            AS
                            SELECT        dbo.MachineryGrouping.MachineryGroupingID, dbo.MachineryGrouping.GParentID, dbo.MachineryGrouping.MachineryGroupingCode, dbo.MachineryGrouping.MachineryGroupingTitle,
                                                     dbo.MachineryGrouping.DailyFunctioningAverage, dbo.MachineryGrouping.RegisterFunctionalID, dbo.MachineryGrouping.AverageCostOfStopping, dbo.MachineryGrouping.Description,
                                                     dbo.MachineryGrouping.GMachineryGroupingID, dbo.MachineryGrouping.GCompanyID, dbo.MachineryGrouping.GMeasurementUnitID, dbo.MeasurementUnit.MeasurementUnitTitle
                            FROM            dbo.MachineryGrouping INNER JOIN
                                                     dbo.MeasurementUnit ON dbo.MachineryGrouping.GMeasurementUnitID = dbo.MeasurementUnit.GMeasurementUnitID";
            ExecuteCommand(query);
        }
        /// <summary>
        /// Creates a link table that pairs a machine grouping with a machine. Unlike the other
        /// methods it uses CREATE rather than ALTER, so SQL Server accepts this statement only
        /// while no table of that name exists.
        /// </summary>
        private void usp_MachineryGrouping2Machine()
        {
            // Each link row gets its own newid() key as the clustered primary key, so the same
            // GMachineryGroupingID and GMachineID pair can be stored more than once. Both of those
            // columns are required, while GCompanyID may be NULL. No foreign keys are declared, so
            // the stored ids are not checked against other tables.
            string query = @"CREATE TABLE [dbo].[MachineryGrouping2Machine](
	                                [GMachineryGrouping2MachineID] [uniqueidentifier] ROWGUIDCOL NOT NULL DEFAULT(newid()),
	                                [GMachineryGroupingID] [uniqueidentifier] NOT NULL ,
	                                [GMachineID]  [uniqueidentifier] NOT NULL ,
	                                [GCompanyID] [uniqueidentifier] NULL,
                                 CONSTRAINT [PK_MachineryGrouping2Machine] PRIMARY KEY CLUSTERED
                                (
	                                [GMachineryGrouping2MachineID] ASC
                                ) ON [PRIMARY]
                                ) ON [PRIMARY] ";
            ExecuteCommand(query);
        }
        /// <summary>
        /// Applies the same column swap, procedure rewrite and view rebuild to
        /// NetPreventiveServices. Its operations-grouping and machinery-grouping references become
        /// uniqueidentifier columns that start as NULL for existing rows.
        /// </summary>
        private void usp_NetPreventiveServices()
        {
            // The drop-then-add order is the same as in usp_MachineryGrouping. No old
            // OperationsGroupingID value is copied into the new column.
            string query = "ALTER TABLE [dbo].[NetPreventiveServices] DROP COLUMN OperationsGroupingID";
            ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[NetPreventiveServices] ADD GOperationsGroupingID uniqueidentifier";
            ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[NetPreventiveServices] DROP COLUMN MachineryGroupingID";
            ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[NetPreventiveServices] ADD GMachineryGroupingID uniqueidentifier";
            ExecuteCommand(query);
            // Both G reference columns must exist before this runs. As with the grouping insert,
            // the key is made inside the procedure and returned as id. That GPreventiveServicesID
            // value is what NetExceptions rows later store to point at a service. PrioritiesCode,
            // TitleOfRangedCode and AccessToServicesCode are tinyint, so they accept only 0
            // through 255.
            query = @"ALTER PROCEDURE [dbo].[usp_NetPreventiveServicesInsert] (
	                        @GMachineryGroupingID uniqueidentifier,
	                        @ActivityCode nvarchar(50),
	                        @ActivityTitle nvarchar(50),
	                        @PrioritiesCode tinyint,
	                        @GOperationsGroupingID uniqueidentifier,
	                        @PeriodOfActivity nvarchar(50),
	                        @TitleOfRangedCode tinyint,
	                        @AccessToServicesCode tinyint
                        )
                        AS
                        SET NOCOUNT ON
                        Declare @GPreventiveServicesID uniqueidentifier
                        Set @GPreventiveServicesID = newid()
                        INSERT INTO [NetPreventiveServices] (
	                        GPreventiveServicesID,
	                        [GMachineryGroupingID],
	                        [ActivityCode],
	                        [ActivityTitle],
	                        [PrioritiesCode],
	                        [GOperationsGroupingID],
	                        [PeriodOfActivity],
	                        [TitleOfRangedCode],
	                        [AccessToServicesCode]
                        ) VALUES (
	                        @GPreventiveServicesID,
	                        @GMachineryGroupingID,
	                        @ActivityCode,
	                        @ActivityTitle,
	                        @PrioritiesCode,
	                        @GOperationsGroupingID,
	                        @PeriodOfActivity,
	                        @TitleOfRangedCode,
	                        @AccessToServicesCode
                        )
                        SELECT @GPreventiveServicesID AS id  ";
            ExecuteCommand(query);
            // Overwrites all eight data columns of the row whose GPreventiveServicesID matches. An
            // unmatched id updates zero rows without an error.
            query = @"ALTER PROCEDURE [dbo].[usp_NetPreventiveServicesUpdate] (
	                    @GPreventiveServicesID uniqueidentifier,
	                    @GMachineryGroupingID uniqueidentifier,
	                    @ActivityCode nvarchar(50),
	                    @ActivityTitle nvarchar(50),
	                    @PrioritiesCode tinyint,
	                    @GOperationsGroupingID uniqueidentifier,
	                    @PeriodOfActivity nvarchar(50),
	                    @TitleOfRangedCode tinyint,
	                    @AccessToServicesCode tinyint
                    )
                    AS
                    SET NOCOUNT ON
                    UPDATE
	                    [NetPreventiveServices]
                    SET
	                    [GMachineryGroupingID] = @GMachineryGroupingID,
	                    [ActivityCode] = @ActivityCode,
	                    [ActivityTitle] = @ActivityTitle,
	                    [PrioritiesCode] = @PrioritiesCode,
	                    [GOperationsGroupingID] = @GOperationsGroupingID,
	                    [PeriodOfActivity] = @PeriodOfActivity,
	                    [TitleOfRangedCode] = @TitleOfRangedCode,
	                    [AccessToServicesCode] = @AccessToServicesCode
                    WHERE
	                    [GPreventiveServicesID] = @GPreventiveServicesID ";
            ExecuteCommand(query);
            // This stub must exist before the ALTER VIEW that follows can define the real query.
            query = @"CREATE VIEW [dbo].[View_NetPreventiveServices]
                        AS
                        Select 1 AS Id  ";
            ExecuteCommand(query);
            // Joins each service row to its operations grouping, its machinery grouping, that
            // grouping's measurement unit and three code lookup tables, all with INNER JOIN. A row
            // is listed only when every one of these matches. For example, a service whose
            // GOperationsGroupingID is NULL, or whose machinery grouping has no
            // GMeasurementUnitID, is missing from the view. This also hides every existing row
            // until the new G columns are filled.
            query = @"ALTER VIEW [dbo].[View_NetPreventiveServices]
                            AS
                            SELECT        dbo.NetPreventiveServices.PreventiveServicesID, dbo.NetPreventiveServices.ActivityCode, dbo.NetPreventiveServices.ActivityTitle, dbo.NetPreventiveServices.PrioritiesCode,
                                                     dbo.NetPreventiveServices.PeriodOfActivity, dbo.NetPreventiveServices.TitleOfRangedCode, dbo.NetPreventiveServices.AccessToServicesCode, dbo.NetPreventiveServices.GPreventiveServicesID,
                                                     dbo.NetPreventiveServices.GCompanyID, dbo.NetPreventiveServices.GOperationsGroupingID, dbo.NetPreventiveServices.GMachineryGroupingID, dbo.OperationsGrouping.OperationsGroupingCode,
                                                     dbo.OperationsGrouping.OperationsGroupingTitle, dbo.MachineryGrouping.MachineryGroupingCode, dbo.MachineryGrouping.MachineryGroupingTitle, dbo.MeasurementUnit.MeasurementUnitTitle,
                                                     dbo.Priorities.PrioritiesTitle, dbo.AccessToServices.AccessToServicesName, dbo.TitleOfRanged.TitleOfRangedTitle
                            FROM            dbo.NetPreventiveServices INNER JOIN
                                                     dbo.OperationsGrouping ON dbo.NetPreventiveServices.GOperationsGroupingID = dbo.OperationsGrouping.GOperationsGroupingID INNER JOIN
                                                     dbo.MachineryGrouping ON dbo.NetPreventiveServices.GMachineryGroupingID = dbo.MachineryGrouping.GMachineryGroupingID INNER JOIN
                                                     dbo.MeasurementUnit ON dbo.MachineryGrouping.GMeasurementUnitID = dbo.MeasurementUnit.GMeasurementUnitID INNER JOIN
                                                     dbo.Priorities ON dbo.NetPreventiveServices.PrioritiesCode = dbo.Priorities.PrioritiesCode INNER JOIN
                                                     dbo.AccessToServices ON dbo.NetPreventiveServices.AccessToServicesCode = dbo.AccessToServices.AccessToServicesCode INNER JOIN
                                                     dbo.TitleOfRanged ON dbo.NetPreventiveServices.TitleOfRangedCode = dbo.TitleOfRanged.TitleOfRangedCode ";
            ExecuteCommand(query);
        }
        /// <summary>
        /// Repeats the preventive-services conversion for NetRepairServices, whose key column is
        /// GNetRepairServicesID.
        /// </summary>
        private void usp_NetRepairServices()
        {
            // The procedures below name only the G columns, so these drops and adds have to come
            // first, as in the other methods.
            string query = "ALTER TABLE [dbo].[NetRepairServices] DROP COLUMN OperationsGroupingID";
            ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[NetRepairServices] ADD GOperationsGroupingID uniqueidentifier";
            ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[NetRepairServices] DROP COLUMN MachineryGroupingID";
            ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[NetRepairServices] ADD GMachineryGroupingID uniqueidentifier";
            ExecuteCommand(query);
            // Mirrors the preventive insert field for field. Only the table and the generated key
            // name differ, and the new GNetRepairServicesID is returned as id.
            query = @"ALTER PROCEDURE [dbo].[usp_NetRepairServicesInsert] (
	                        @GMachineryGroupingID uniqueidentifier,
	                        @ActivityCode nvarchar(50),
	                        @ActivityTitle nvarchar(50),
	                        @PrioritiesCode tinyint,
	                        @GOperationsGroupingID uniqueidentifier,
	                        @PeriodOfActivity nvarchar(50),
	                        @TitleOfRangedCode tinyint,
	                        @AccessToServicesCode tinyint
                        )
                        AS
                        SET NOCOUNT ON
                        Declare @GNetRepairServicesID uniqueidentifier
                        Set @GNetRepairServicesID = newid()
                        INSERT INTO [NetRepairServices] (
	                        GNetRepairServicesID,
	                        [GMachineryGroupingID],
	                        [ActivityCode],
	                        [ActivityTitle],
	                        [PrioritiesCode],
	                        [GOperationsGroupingID],
	                        [PeriodOfActivity],
	                        [TitleOfRangedCode],
	                        [AccessToServicesCode]
                        ) VALUES (
	                        @GNetRepairServicesID,
	                        @GMachineryGroupingID,
	                        @ActivityCode,
	                        @ActivityTitle,
	                        @PrioritiesCode,
	                        @GOperationsGroupingID,
	                        @PeriodOfActivity,
	                        @TitleOfRangedCode,
	                        @AccessToServicesCode
                        )
                        SELECT @GNetRepairServicesID AS id ";
            ExecuteCommand(query);
            // Keys on GNetRepairServicesID. Every other parameter overwrites its column
            // unconditionally, so a NULL argument clears that column.
            query = @"ALTER PROCEDURE [dbo].[usp_NetRepairServicesUpdate] (
	                    @GNetRepairServicesID uniqueidentifier,
	                    @GMachineryGroupingID uniqueidentifier,
	                    @ActivityCode nvarchar(50),
	                    @ActivityTitle nvarchar(50),
	                    @PrioritiesCode tinyint,
	                    @GOperationsGroupingID uniqueidentifier,
	                    @PeriodOfActivity nvarchar(50),
	                    @TitleOfRangedCode tinyint,
	                    @AccessToServicesCode tinyint
                    )
                    AS
                    SET NOCOUNT ON
                    UPDATE
	                    [NetRepairServices]
                    SET
	                    [GMachineryGroupingID] = @GMachineryGroupingID,
	                    [ActivityCode] = @ActivityCode,
	                    [ActivityTitle] = @ActivityTitle,
	                    [PrioritiesCode] = @PrioritiesCode,
	                    [GOperationsGroupingID] = @GOperationsGroupingID,
	                    [PeriodOfActivity] = @PeriodOfActivity,
	                    [TitleOfRangedCode] = @TitleOfRangedCode,
	                    [AccessToServicesCode] = @AccessToServicesCode
                    WHERE
	                    [GNetRepairServicesID] = @GNetRepairServicesID ";
            ExecuteCommand(query);
            query = @"CREATE VIEW [dbo].[View_NetRepairServices]
                        AS
                        Select 1 AS Id  ";
            ExecuteCommand(query);
            // Differs from the preventive view in two ways: it does not join MeasurementUnit, and
            // OperationsGrouping is a LEFT OUTER JOIN. A repair row with a NULL or unmatched
            // GOperationsGroupingID still appears, with OperationsGroupingCode and
            // OperationsGroupingTitle as NULL. A NULL GMachineryGroupingID, or an unmatched
            // priority, range or access code, still removes the row.
            query = @"ALTER VIEW [dbo].[View_NetRepairServices]
                            AS
                            SELECT        dbo.NetRepairServices.NetRepairServicesID, dbo.NetRepairServices.ActivityCode, dbo.NetRepairServices.ActivityTitle, dbo.NetRepairServices.PrioritiesCode, dbo.NetRepairServices.PeriodOfActivity,
                                                     dbo.NetRepairServices.TitleOfRangedCode, dbo.NetRepairServices.AccessToServicesCode, dbo.NetRepairServices.GNetRepairServicesID, dbo.NetRepairServices.GCompanyID,
                                                     dbo.NetRepairServices.GMachineryGroupingID, dbo.NetRepairServices.GOperationsGroupingID, dbo.MachineryGrouping.MachineryGroupingCode, dbo.MachineryGrouping.MachineryGroupingTitle,
                                                     dbo.Priorities.PrioritiesTitle, dbo.OperationsGrouping.OperationsGroupingCode, dbo.OperationsGrouping.OperationsGroupingTitle, dbo.TitleOfRanged.TitleOfRangedTitle,
                                                     dbo.AccessToServices.AccessToServicesName
                            FROM            dbo.NetRepairServices INNER JOIN
                                                     dbo.MachineryGrouping ON dbo.NetRepairServices.GMachineryGroupingID = dbo.MachineryGrouping.GMachineryGroupingID INNER JOIN
                                                     dbo.Priorities ON dbo.NetRepairServices.PrioritiesCode = dbo.Priorities.PrioritiesCode INNER JOIN
                                                     dbo.TitleOfRanged ON dbo.NetRepairServices.TitleOfRangedCode = dbo.TitleOfRanged.TitleOfRangedCode INNER JOIN
                                                     dbo.AccessToServices ON dbo.NetRepairServices.AccessToServicesCode = dbo.AccessToServices.AccessToServicesCode LEFT OUTER JOIN
                                                     dbo.OperationsGrouping ON dbo.NetRepairServices.GOperationsGroupingID = dbo.OperationsGrouping.GOperationsGroupingID ";
            ExecuteCommand(query);
        }
        /// <summary>
        /// Switches NetExceptions' link to a preventive service from PreventiveServicesID to
        /// GPreventiveServicesID and rewrites its procedures and view to match. Existing exception
        /// rows lose their link, because the new column starts as NULL.
        /// </summary>
        private void usp_NetExceptions()
        {
            // Must run before the procedure text below, which refers to GPreventiveServicesID
            // only.
            string query = "ALTER TABLE [dbo].[NetExceptions] DROP COLUMN PreventiveServicesID";
            ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[NetExceptions] ADD GPreventiveServicesID uniqueidentifier";
            ExecuteCommand(query);
            // Stores one exception record for a preventive service: from/to day and month values,
            // a NoProgrammedHoliday value and one value per weekday. All of these are nvarchar(50)
            // text, so the procedure itself does no date or range checking; a ToRangedMonth
            // earlier than FromRangedMonth is stored as given. The generated GExceptionsID is
            // returned as id.
            query = @"ALTER PROCEDURE [dbo].[usp_NetExceptionsInsert] (
	                        @GPreventiveServicesID uniqueidentifier,
	                        @TitleOfRangedCode tinyint,
	                        @FromRangedDay nvarchar(50),
	                        @FromRangedMonth nvarchar(50),
	                        @ToRangedDay nvarchar(50),
	                        @ToRangedMonth nvarchar(50),
	                        @NoProgrammedHoliday nvarchar(50),
	                        @Saturday nvarchar(50),
	                        @Sunday nvarchar(50),
	                        @Monday nvarchar(50),
	                        @Tuesday nvarchar(50),
	                        @Wednesday nvarchar(50),
	                        @Thursday nvarchar(50),
	                        @Friday nvarchar(50)
                        )
                        AS
                        SET NOCOUNT ON
                        Declare @GExceptionsID uniqueidentifier
                        Set @GExceptionsID = newid()
                        INSERT INTO [NetExceptions] (
                            GExceptionsID,
	                        [GPreventiveServicesID],
	                        [TitleOfRangedCode],
	                        [FromRangedDay],
	                        [FromRangedMonth],
	                        [ToRangedDay],
	                        [ToRangedMonth],
	                        [NoProgrammedHoliday],
	                        [Saturday],
	                        [Sunday],
	                        [Monday],
	                        [Tuesday],
	                        [Wednesday],
	                        [Thursday],
	                        [Friday]
                        ) VALUES (
                            @GExceptionsID,
	                        @GPreventiveServicesID,
	                        @TitleOfRangedCode,
	                        @FromRangedDay,
	                        @FromRangedMonth,
	                        @ToRangedDay,
	                        @ToRangedMonth,
	                        @NoProgrammedHoliday,
	                        @Saturday,
	                        @Sunday,
	                        @Monday,
	                        @Tuesday,
	                        @Wednesday,
	                        @Thursday,
	                        @Friday
                        )
                        SELECT @GExceptionsID AS id ";
            ExecuteCommand(query);
            // Replaces every column of the exception whose GExceptionsID matches, including the
            // service it belongs to. Passing a different GPreventiveServicesID moves the exception
            // to that service.
            query = @"ALTER PROCEDURE [dbo].[usp_NetExceptionsUpdate] (
	                        @GExceptionsID uniqueidentifier,
	                        @GPreventiveServicesID uniqueidentifier,
	                        @TitleOfRangedCode tinyint,
	                        @FromRangedDay nvarchar(50),
	                        @FromRangedMonth nvarchar(50),
	                        @ToRangedDay nvarchar(50),
	                        @ToRangedMonth nvarchar(50),
	                        @NoProgrammedHoliday nvarchar(50),
	                        @Saturday nvarchar(50),
	                        @Sunday nvarchar(50),
	                        @Monday nvarchar(50),
	                        @Tuesday nvarchar(50),
	                        @Wednesday nvarchar(50),
	                        @Thursday nvarchar(50),
	                        @Friday nvarchar(50)
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [NetExceptions]
                        SET
	                        [GPreventiveServicesID] = @GPreventiveServicesID,
	                        [TitleOfRangedCode] = @TitleOfRangedCode,
	                        [FromRangedDay] = @FromRangedDay,
	                        [FromRangedMonth] = @FromRangedMonth,
	                        [ToRangedDay] = @ToRangedDay,
	                        [ToRangedMonth] = @ToRangedMonth,
	                        [NoProgrammedHoliday] = @NoProgrammedHoliday,
	                        [Saturday] = @Saturday,
	                        [Sunday] = @Sunday,
	                        [Monday] = @Monday,
	                        [Tuesday] = @Tuesday,
	                        [Wednesday] = @Wednesday,
	                        [Thursday] = @Thursday,
	                        [Friday] = @Friday
                        WHERE
	                        [GExceptionsID] = @GExceptionsID";
            ExecuteCommand(query);
            // The same stub-then-alter step as for the other views; it must come before the ALTER
            // VIEW below.
            query = @"CREATE VIEW [dbo].[View_NetExceptions]
                        AS
                        Select 1 AS Id  ";
            ExecuteCommand(query);
            // Adds the owning service's ActivityCode and ActivityTitle to each exception. Because
            // of the INNER JOIN on GPreventiveServicesID, an exception appears only while a
            // service row with that key exists. Exceptions left with NULL after the column swap
            // are not listed.
            query = @"ALTER VIEW [dbo].[View_NetExceptions]
                            AS
                            SELECT        dbo.NetExceptions.ExceptionsID, dbo.NetExceptions.TitleOfRangedCode, dbo.NetExceptions.FromRangedDay, dbo.NetExceptions.FromRangedMonth, dbo.NetExceptions.ToRangedDay,
                                                     dbo.NetExceptions.ToRangedMonth, dbo.NetExceptions.NoProgrammedHoliday, dbo.NetExceptions.Saturday, dbo.NetExceptions.Sunday, dbo.NetExceptions.Monday, dbo.NetExceptions.Tuesday,
                                                     dbo.NetExceptions.Wednesday, dbo.NetExceptions.Thursday, dbo.NetExceptions.Friday, dbo.NetExceptions.GExceptionsID, dbo.NetExceptions.GCompanyID, dbo.NetExceptions.GPreventiveServicesID,
                                                     dbo.NetPreventiveServices.ActivityCode, dbo.NetPreventiveServices.ActivityTitle
                            FROM            dbo.NetExceptions INNER JOIN
                                                     dbo.NetPreventiveServices ON dbo.NetExceptions.GPreventiveServicesID = dbo.NetPreventiveServices.GPreventiveServicesID ";
            ExecuteCommand(query);
        }
    }
}
