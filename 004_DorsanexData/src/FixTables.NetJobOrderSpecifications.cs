
/*
 * Converts job-order specification rows from four integer links into GUID links: the job order,
 * service type, operation grouping and work shift. One link at a time, it adds a uniqueidentifier
 * column, fills it from the parent table through a correlated subquery, and drops the integer
 * column. It then redefines the insert and update procedures on the GUID keys. It also builds a
 * view that resolves the service type, grouping and shift to their codes and titles. Every
 * statement is a separate command, and each UPDATE relies on the column added just before it.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void usp_NetJobOrderSpecifications()
        {
            // Each GUID column is added first and takes each existing specification's link from
            // the integer column (a link already set is kept); only then is the integer column
            // dropped.
            string query = " ALTER TABLE [dbo].[NetJobOrderSpecifications] ADD GNetJobOrderID uniqueidentifier ";
            this.ExecuteCommand(query);
            // ISNULL keeps any value already present, but on a first run the column was just added
            // and is NULL everywhere, so the subquery decides. No matching job order leaves NULL,
            // and a duplicated integer ID makes the subquery return several rows and the UPDATE
            // fail.
            query = " UPDATE [dbo].[NetJobOrderSpecifications] SET GNetJobOrderID = ISNULL(GNetJobOrderID, (SELECT J.GNetJobOrderID FROM [dbo].[NetJobOrder] AS J WHERE J.NetJobOrderID = NetJobOrderSpecifications.NetJobOrderID)) ";
            this.ExecuteCommand(query);
            query = " ALTER TABLE [dbo].[NetJobOrderSpecifications] DROP COLUMN NetJobOrderID ";
            this.ExecuteCommand(query);
            query = " ALTER TABLE [dbo].[NetJobOrderSpecifications] ADD GServicesTypesID uniqueidentifier ";
            this.ExecuteCommand(query);
            // Service types are looked up in NetServicesTypes by ServicesTypesID; an unmatched ID
            // leaves GServicesTypesID NULL.
            query = " UPDATE [dbo].[NetJobOrderSpecifications] SET GServicesTypesID = ISNULL(GServicesTypesID, (SELECT T.GServicesTypesID FROM [dbo].[NetServicesTypes] AS T WHERE T.ServicesTypesID = NetJobOrderSpecifications.ServicesTypesID)) ";
            this.ExecuteCommand(query);
            query = " ALTER TABLE [dbo].[NetJobOrderSpecifications] DROP COLUMN ServicesTypesID ";
            this.ExecuteCommand(query);
            query = " ALTER TABLE [dbo].[NetJobOrderSpecifications] ADD GOperationGroupingID uniqueidentifier ";
            this.ExecuteCommand(query);
            // The target column is GOperationGroupingID while the source table and its key use
            // OperationsGrouping, so both spellings appear in this one statement and each must
            // match its own table.
            query = " UPDATE [dbo].[NetJobOrderSpecifications] SET GOperationGroupingID = ISNULL(GOperationGroupingID, (SELECT G.GOperationsGroupingID FROM [dbo].[OperationsGrouping] AS G WHERE G.OperationsGroupingID = NetJobOrderSpecifications.OperationGroupingID)) ";
            this.ExecuteCommand(query);
            query = " ALTER TABLE [dbo].[NetJobOrderSpecifications] DROP COLUMN OperationGroupingID ";
            this.ExecuteCommand(query);
            query = " ALTER TABLE [dbo].[NetJobOrderSpecifications] ADD GWorkShiftID uniqueidentifier ";
            this.ExecuteCommand(query);
            // WorkShift's key columns are written WorkShiftId and GWorkShiftId; the matches here
            // to WorkShiftID and GWorkShiftID rely on column names being case-insensitive.
            query = " UPDATE [dbo].[NetJobOrderSpecifications] SET GWorkShiftID = ISNULL(GWorkShiftID, (SELECT W.GWorkShiftId FROM [dbo].[WorkShift] AS W WHERE W.WorkShiftId = NetJobOrderSpecifications.WorkShiftID)) ";
            this.ExecuteCommand(query);
            // After this drop, the table holds only GUID links, which the procedures below expect.
            query = " ALTER TABLE [dbo].[NetJobOrderSpecifications] DROP COLUMN WorkShiftID ";
            this.ExecuteCommand(query);

            // Requires the existing procedure. The three codes are tinyint, so only 0 to 255 fit;
            // StartHour and TimeOut are five-character strings such as 07:45. The key is generated
            // with newid() and returned as column id.
            query = @"ALTER PROCEDURE [dbo].[usp_NetJobOrderSpecificationsInsert] (
	                        @GNetJobOrderID uniqueidentifier,
	                        @GServicesTypesID uniqueidentifier,
	                        @GOperationGroupingID uniqueidentifier,
	                        @AccessToServicesCode tinyint,
	                        @PrioritiesCode tinyint,
	                        @GWorkShiftID uniqueidentifier,
	                        @JobOrderType tinyint,
	                        @StartDate datetime,
	                        @StartHour nvarchar(5),
	                        @TimeOut nvarchar(5)
                        )
                        AS
                        SET NOCOUNT ON
                        Declare @GNetJobOrderSpecificationsID uniqueidentifier
                        Set @GNetJobOrderSpecificationsID = newid()
                        INSERT INTO [NetJobOrderSpecifications] (
	                        GNetJobOrderSpecificationsID,
	                        [GNetJobOrderID],
	                        [GServicesTypesID],
	                        [GOperationGroupingID],
	                        [AccessToServicesCode],
	                        [PrioritiesCode],
	                        [GWorkShiftID],
	                        [JobOrderType],
	                        [StartDate],
	                        [StartHour],
	                        [TimeOut]
                        ) VALUES (
	                        @GNetJobOrderSpecificationsID,
	                        @GNetJobOrderID,
	                        @GServicesTypesID,
	                        @GOperationGroupingID,
	                        @AccessToServicesCode,
	                        @PrioritiesCode,
	                        @GWorkShiftID,
	                        @JobOrderType,
	                        @StartDate,
	                        @StartHour,
	                        @TimeOut
                        )
                        SELECT @GNetJobOrderSpecificationsID AS id "; ;
            this.ExecuteCommand(query);

            // All ten data columns are overwritten for the row with the given key, so a caller
            // changing only the start date must still send the other values. An unknown key
            // updates nothing.
            query = @"ALTER PROCEDURE [dbo].[usp_NetJobOrderSpecificationsUpdate] (
	                        @GNetJobOrderSpecificationsID uniqueidentifier,
	                        @GNetJobOrderID uniqueidentifier,
	                        @GServicesTypesID uniqueidentifier,
	                        @GOperationGroupingID uniqueidentifier,
	                        @AccessToServicesCode tinyint,
	                        @PrioritiesCode tinyint,
	                        @GWorkShiftID uniqueidentifier,
	                        @JobOrderType tinyint,
	                        @StartDate datetime,
	                        @StartHour nvarchar(5),
	                        @TimeOut nvarchar(5)
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [NetJobOrderSpecifications]
                        SET
	                        [GNetJobOrderID] = @GNetJobOrderID,
	                        [GServicesTypesID] = @GServicesTypesID,
	                        [GOperationGroupingID] = @GOperationGroupingID,
	                        [AccessToServicesCode] = @AccessToServicesCode,
	                        [PrioritiesCode] = @PrioritiesCode,
	                        [GWorkShiftID] = @GWorkShiftID,
	                        [JobOrderType] = @JobOrderType,
	                        [StartDate] = @StartDate,
	                        [StartHour] = @StartHour,
	                        [TimeOut] = @TimeOut
                        WHERE
	                        [GNetJobOrderSpecificationsID] = @GNetJobOrderSpecificationsID "; ;
            this.ExecuteCommand(query);

            // Placeholder so the ALTER VIEW below has an object to replace.
            query = @"CREATE VIEW [dbo].[View_NetJobOrderSpecifications]
                        AS
                        Select 1 AS Id  ";
            this.ExecuteCommand(query);

            // Three inner joins mean a specification appears only when its service type, operation
            // grouping and work shift GUIDs all match. One NULL link, such as a shift left
            // unmatched by the copy above, hides the row. The job order is shown by GUID only and
            // is not joined.
            query = @"ALTER VIEW [dbo].[View_NetJobOrderSpecifications]
                            AS
                            SELECT        dbo.NetJobOrderSpecifications.NetJobOrderSpecificationsID,
                                                     dbo.NetJobOrderSpecifications.AccessToServicesCode, dbo.NetJobOrderSpecifications.PrioritiesCode,
                                                     dbo.NetJobOrderSpecifications.JobOrderType, dbo.NetJobOrderSpecifications.StartDate, dbo.NetJobOrderSpecifications.StartHour, dbo.NetJobOrderSpecifications.TimeOut,
                                                     dbo.NetJobOrderSpecifications.GNetJobOrderSpecificationsID, dbo.NetJobOrderSpecifications.GCompanyID, dbo.NetJobOrderSpecifications.GNetJobOrderID, dbo.NetJobOrderSpecifications.GServicesTypesID,
                                                     dbo.NetJobOrderSpecifications.GOperationGroupingID, dbo.NetJobOrderSpecifications.GWorkShiftID, dbo.NetServicesTypes.ServicesTypesCode, dbo.NetServicesTypes.Description,
                                                     dbo.OperationsGrouping.OperationsGroupingCode, dbo.OperationsGrouping.OperationsGroupingTitle, dbo.WorkShift.WorkShiftCode, dbo.WorkShift.WorkShiftTitle
                            FROM            dbo.NetJobOrderSpecifications INNER JOIN
                                                     dbo.NetServicesTypes ON dbo.NetJobOrderSpecifications.GServicesTypesID = dbo.NetServicesTypes.GServicesTypesID INNER JOIN
                                                     dbo.OperationsGrouping ON dbo.NetJobOrderSpecifications.GOperationGroupingID = dbo.OperationsGrouping.GOperationsGroupingID INNER JOIN
                                                     dbo.WorkShift ON dbo.NetJobOrderSpecifications.GWorkShiftID = dbo.WorkShift.GWorkShiftId";
            this.ExecuteCommand(query);
        }


    }
}
