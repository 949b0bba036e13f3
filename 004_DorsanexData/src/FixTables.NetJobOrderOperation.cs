
/*
 * Switches job-order operation rows from an integer job-order link to a GUID link, then redefines
 * the insert and update procedures around it. The integer column is dropped first and the
 * uniqueidentifier column added afterwards, so no link values are copied and existing rows end
 * with NULL in GNetJobOrderID. The procedure definitions name GNetJobOrderID, so they are altered
 * only after the column is in place.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void usp_NetJobOrderOperation()
        {
            // Dropping fails while an index or constraint still references NetJobOrderID.
            string query = " ALTER TABLE [dbo].[NetJobOrderOperation] DROP COLUMN NetJobOrderID ";
            this.ExecuteCommand(query);
            // Nullable with no default, so every existing row reads NULL in this column.
            query = " ALTER TABLE [dbo].[NetJobOrderOperation] ADD GNetJobOrderID uniqueidentifier ";
            this.ExecuteCommand(query);

            // Requires the procedure to exist already. The times, machine-stop measure and
            // progress are five-character strings, enough for a value such as 08:30 or 100.0; a
            // longer argument is cut to five characters on the way in. The generated key is
            // returned as column id.
            query = @"ALTER PROCEDURE [dbo].[usp_NetJobOrderOperationInsert] (
	                        @GNetJobOrderID uniqueidentifier,
	                        @StartDate datetime,
	                        @StartTime nvarchar(5),
	                        @EndDate datetime,
	                        @EndTime nvarchar(5),
	                        @MeasureOfMachineStop nvarchar(5),
	                        @TimeOfMachineOperation nvarchar(5),
	                        @ProgressPercent nvarchar(5),
	                        @TimeOfProduceStop nvarchar(5)
                        )
                        AS
                        SET NOCOUNT ON
                        Declare @GNetJobOrderOperationID uniqueidentifier
                        Set @GNetJobOrderOperationID = newid()
                        INSERT INTO [NetJobOrderOperation] (
	                        GNetJobOrderOperationID,
	                        [GNetJobOrderID],
	                        [StartDate],
	                        [StartTime],
	                        [EndDate],
	                        [EndTime],
	                        [MeasureOfMachineStop],
	                        [TimeOfMachineOperation],
	                        [ProgressPercent],
	                        [TimeOfProduceStop]
                        ) VALUES (
	                        @GNetJobOrderOperationID,
	                        @GNetJobOrderID,
	                        @StartDate,
	                        @StartTime,
	                        @EndDate,
	                        @EndTime,
	                        @MeasureOfMachineStop,
	                        @TimeOfMachineOperation,
	                        @ProgressPercent,
	                        @TimeOfProduceStop
                        )
                        SELECT @GNetJobOrderOperationID AS id "; ;
            this.ExecuteCommand(query);

            // Rewrites every column of the row matched by GNetJobOrderOperationID, including the
            // job-order link, so callers must pass all current values, not only the changed ones.
            // An unmatched key updates nothing.
            query = @"ALTER PROCEDURE [dbo].[usp_NetJobOrderOperationUpdate] (
	                        @GNetJobOrderOperationID uniqueidentifier,
	                        @GNetJobOrderID uniqueidentifier,
	                        @StartDate datetime,
	                        @StartTime nvarchar(5),
	                        @EndDate datetime,
	                        @EndTime nvarchar(5),
	                        @MeasureOfMachineStop nvarchar(5),
	                        @TimeOfMachineOperation nvarchar(5),
	                        @ProgressPercent nvarchar(5),
	                        @TimeOfProduceStop nvarchar(5)
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [NetJobOrderOperation]
                        SET
	                        [GNetJobOrderID] = @GNetJobOrderID,
	                        [StartDate] = @StartDate,
	                        [StartTime] = @StartTime,
	                        [EndDate] = @EndDate,
	                        [EndTime] = @EndTime,
	                        [MeasureOfMachineStop] = @MeasureOfMachineStop,
	                        [TimeOfMachineOperation] = @TimeOfMachineOperation,
	                        [ProgressPercent] = @ProgressPercent,
	                        [TimeOfProduceStop] = @TimeOfProduceStop
                        WHERE
	                        [GNetJobOrderOperationID] = @GNetJobOrderOperationID "; ;
            this.ExecuteCommand(query);
        }


    }
}
