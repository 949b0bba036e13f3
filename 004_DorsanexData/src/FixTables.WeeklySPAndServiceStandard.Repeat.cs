/*
 * Upgrades the SQL Server schema by running T-SQL batches one at a time through ExecuteCommand.
 * Each private method builds a script string, executes it, then reuses the same variable for the
 * next statement, so the server sees the statements in the order they appear. WeeklySP uses ALTER
 * to redefine the weekly-shipment and HamlDakheli procedures, so those procedures must already
 * exist. ServiceStandard and WorkStationToService use CREATE to add new tables, their GUID
 * defaults and then their create, read, update and delete procedures. CenterBaseSharingMaster adds
 * a column and moves Month forward only when that column step reports success.
 */
using DORSANEX.CommonLibrary;

namespace Dorsanex.Data {
    public partial class FixTables {
        /// <summary>
        /// Redefines the existing WeeklyMahmoleToProferma and HamlDakheli procedures and rebuilds
        /// View_HamlDakheli. Every batch is assigned to the shared script variable and executed
        /// before the next assignment. The view is rebuilt before the HamlDakheli select procedures
        /// are altered, because those procedures read from it.
        /// </summary>
        private void WeeklySP() {

            // The insert procedure makes its own key with newid() instead of taking one from the
            // caller. It returns that key as a one-row result in a column named id. Callers must
            // read that column name, which differs from the GHamlDakheliID column that the
            // HamlDakheli insert returns.
            string script = "ALTER PROCEDURE [dbo].[usp_WeeklyMahmoleToProfermaInsert] (\r\n" +
                            "	@GProfermaID uniqueidentifier,\r\n" +
                            "	@MahmoleNo nvarchar(50),\r\n" +
                            "	@RegisterDate datetime\r\n" +
                            ")\r\n" +
                            "AS\r\n" +
                            "SET NOCOUNT ON\r\n" +
                            "Declare @GWeeklyMahmoleToProfermaID uniqueidentifier\r\n" +
                            "Set @GWeeklyMahmoleToProfermaID = newid()\r\n" +
                            "INSERT INTO [WeeklyMahmoleToProferma] (\r\n" +
                            "	GWeeklyMahmoleToProfermaID,\r\n" +
                            "	[GProfermaID],\r\n" +
                            "	[MahmoleNo],\r\n" +
                            "	[RegisterDate]\r\n" +
                            ") VALUES (\r\n" +
                            "	@GWeeklyMahmoleToProfermaID,\r\n" +
                            "	@GProfermaID,\r\n" +
                            "	@MahmoleNo,\r\n" +
                            "	@RegisterDate\r\n" +
                            ")\r\n" +
                            "SELECT @GWeeklyMahmoleToProfermaID AS id";
            ExecuteCommand(script);

            // Overwrites all three data columns of the row whose GUID matches, so a caller must
            // pass every value, including unchanged ones. A key that matches no row updates
            // nothing and raises no error.
            script = "ALTER PROCEDURE [dbo].[usp_WeeklyMahmoleToProfermaUpdate] (\r\n" +
                    "	@GWeeklyMahmoleToProfermaID uniqueidentifier,\r\n" +
                    "	@GProfermaID uniqueidentifier,\r\n" +
                    "	@MahmoleNo nvarchar(50),\r\n" +
                    "	@RegisterDate datetime\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "UPDATE\r\n" +
                    "	[WeeklyMahmoleToProferma]\r\n" +
                    "SET\r\n" +
                    "	[GProfermaID] = @GProfermaID,\r\n" +
                    "	[MahmoleNo] = @MahmoleNo,\r\n" +
                    "	[RegisterDate] = @RegisterDate\r\n" +
                    "WHERE\r\n" +
                    "	[GWeeklyMahmoleToProfermaID] = @GWeeklyMahmoleToProfermaID ";
            ExecuteCommand(script);

            // Returns every shipment row linked to one proforma. It returns an empty result when
            // none are linked.
            script = "ALTER PROCEDURE [dbo].[usp_WeeklyMahmoleToProfermaSelectAllByProfermaID] (\r\n" +
                    "	@GProfermaID uniqueidentifier\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "SELECT *\r\n" +
                    "FROM\r\n" +
                    "	[WeeklyMahmoleToProferma]\r\n" +
                    "WHERE\r\n" +
                    "	[GProfermaID] = @GProfermaID ";
            ExecuteCommand(script);


            // Deleting by row key removes at most one row, because the key comes from newid(). The
            // by-proforma variant below removes every row for that proforma in one statement.
            script = "ALTER PROCEDURE [dbo].[usp_WeeklyMahmoleToProfermaDelete] (\r\n" +
                    "	@GWeeklyMahmoleToProfermaID uniqueidentifier\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "DELETE FROM\r\n" +
                    "	[WeeklyMahmoleToProferma]\r\n" +
                    "WHERE\r\n" +
                    "	[GWeeklyMahmoleToProfermaID] = @GWeeklyMahmoleToProfermaID ";
            ExecuteCommand(script);

            script = "ALTER PROCEDURE [dbo].[usp_WeeklyMahmoleToProfermaDeleteByProfermaID] (\r\n" +
                    "	@GProfermaID uniqueidentifier\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "DELETE FROM\r\n" +
                    "	[WeeklyMahmoleToProferma]\r\n" +
                    "WHERE\r\n" +
                    "	[GProfermaID] = @GProfermaID ";
            ExecuteCommand(script);

            // Looks up one row by key. SELECT * means the returned columns are whatever the table
            // holds when the procedure runs.
            script = "ALTER PROCEDURE [dbo].[usp_WeeklyMahmoleToProfermaSelect] (\r\n" +
                    "	@GWeeklyMahmoleToProfermaID uniqueidentifier\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "SELECT *\r\n" +
                    "FROM\r\n" +
                    "	[WeeklyMahmoleToProferma]\r\n" +
                    "WHERE\r\n" +
                    "	[GWeeklyMahmoleToProfermaID] = @GWeeklyMahmoleToProfermaID ";
            ExecuteCommand(script);



            script = "ALTER PROCEDURE [dbo].[usp_WeeklyMahmoleToProfermaSelectAll] AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "SELECT *\r\n" +
                    "FROM\r\n" +
                    "	[WeeklyMahmoleToProferma]";
            ExecuteCommand(script);

            // HamlPriceArzi is stored next to its GCurrencyTypeID, and both price values are
            // decimal(18, 2). A value such as 1234.567 is therefore stored as 1234.57. CreatedDate
            // and LastUpdatedDate arrive as strings of at most ten characters, while HamlDate is a
            // real datetime.
            script = "ALTER PROCEDURE [dbo].[usp_HamlDakheliInsert] (\r\n" +
                    "	@GWeeklyMahmoleToProfermaID uniqueidentifier,\r\n" +
                    "	@GMabdaID uniqueidentifier,\r\n" +
                    "	@GMaghsadID uniqueidentifier,\r\n" +
                    "	@GHamlTypeID uniqueidentifier,\r\n" +
                    "	@GSubDetailID uniqueidentifier,\r\n" +
                    "	@HamlDate datetime,\r\n" +
                    "	@GCurrencyTypeID uniqueidentifier,\r\n" +
                    "	@HamlPriceArzi decimal(18, 2),\r\n" +
                    "	@HamlPrice decimal(18, 2),\r\n" +
                    "	@CreatedBy nvarchar(100),\r\n" +
                    "	@CreatedDate nvarchar(10),\r\n" +
                    "	@LastUpdatedBy nvarchar(100),\r\n" +
                    "	@LastUpdatedDate nvarchar(10)\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "DECLARE @GHamlDakheliID uniqueidentifier\r\n" +
                    "SET @GHamlDakheliID = newid()\r\n" +
                    "INSERT INTO [HamlDakheli] (\r\n" +
                    "	[GHamlDakheliID],\r\n" +
                    "	[GWeeklyMahmoleToProfermaID],\r\n" +
                    "	[GMabdaID],\r\n" +
                    "	[GMaghsadID],\r\n" +
                    "	[GHamlTypeID],\r\n" +
                    "	[GSubDetailID],\r\n" +
                    "	[HamlDate],\r\n" +
                    "	[GCurrencyTypeID],\r\n" +
                    "	[HamlPriceArzi],\r\n" +
                    "	[HamlPrice],\r\n" +
                    "	[CreatedBy],\r\n" +
                    "	[CreatedDate],\r\n" +
                    "	[LastUpdatedBy],\r\n" +
                    "	[LastUpdatedDate]\r\n" +
                    ") VALUES (\r\n" +
                    "	@GHamlDakheliID,\r\n" +
                    "	@GWeeklyMahmoleToProfermaID,\r\n" +
                    "	@GMabdaID,\r\n" +
                    "	@GMaghsadID,\r\n" +
                    "	@GHamlTypeID,\r\n" +
                    "	@GSubDetailID,\r\n" +
                    "	@HamlDate,\r\n" +
                    "	@GCurrencyTypeID,\r\n" +
                    "	@HamlPriceArzi,\r\n" +
                    "	@HamlPrice,\r\n" +
                    "	@CreatedBy,\r\n" +
                    "	@CreatedDate,\r\n" +
                    "	@LastUpdatedBy,\r\n" +
                    "	@LastUpdatedDate\r\n" +
                    ")\r\n" +
                    "SELECT @GHamlDakheliID AS GHamlDakheliID";
            // The generated GUID goes back to the caller in a column named GHamlDakheliID.
            ExecuteCommand(script);

            // ALTER VIEW needs an existing view, so a one-column placeholder is created first.
            // This CREATE only succeeds where View_HamlDakheli is absent, and the ALTER below then
            // sets the real definition.
            script = "Create View View_HamlDakheli AS Select 1 AS Id";
            ExecuteCommand(script);

            // EnterAndExitKala is joined twice: through GMabdaID under the alias
            // EnterAndExitKala_1 to give MabdaName, and through GMaghsadID to give MaghsadName.
            // The joins to HamlType and tblSubDetailGroup are inner, so a HamlDakheli row missing
            // any of those four matches is left out. CurrencyType is a left join, so a row with no
            // currency still appears, with a NULL CurrencyTypeName.
            script = "ALTER VIEW [dbo].[View_HamlDakheli]\r\n" +
                    "AS\r\n" +
                    "SELECT  dbo.HamlDakheli.GHamlDakheliID, dbo.HamlDakheli.HamlDakheliID, dbo.HamlDakheli.GWeeklyMahmoleToProfermaID, dbo.HamlDakheli.GMabdaID,\r\n" +
                    "        dbo.HamlDakheli.GMaghsadID, dbo.HamlDakheli.GHamlTypeID,\r\n" +
                    "        dbo.HamlDakheli.GSubDetailID, dbo.HamlDakheli.HamlDate, dbo.HamlDakheli.HamlPrice, dbo.HamlDakheli.CreatedBy, dbo.HamlDakheli.CreatedDate, dbo.HamlDakheli.LastUpdatedBy, dbo.HamlDakheli.LastUpdatedDate,\r\n" +
                    "        EnterAndExitKala_1.EnterAndExitKalaName AS MabdaName, dbo.EnterAndExitKala.EnterAndExitKalaName AS MaghsadName, dbo.HamlType.HamlTypeName, dbo.tblSubDetailGroup.SubDetailName,\r\n" +
                    "        dbo.HamlDakheli.GCurrencyTypeID, dbo.HamlDakheli.HamlPriceArzi, dbo.CurrencyType.CurrencyTypeName\r\n" +
                    "FROM    dbo.EnterAndExitKala AS EnterAndExitKala_1 INNER JOIN\r\n" +
                    "        dbo.HamlDakheli ON EnterAndExitKala_1.GEnterAndExitKalaID = dbo.HamlDakheli.GMabdaID INNER JOIN\r\n" +
                    "        dbo.EnterAndExitKala ON dbo.HamlDakheli.GMaghsadID = dbo.EnterAndExitKala.GEnterAndExitKalaID INNER JOIN\r\n" +
                    "        dbo.HamlType ON dbo.HamlDakheli.GHamlTypeID = dbo.HamlType.GHamlTypeID INNER JOIN\r\n" +
                    "        dbo.tblSubDetailGroup ON dbo.HamlDakheli.GSubDetailID = dbo.tblSubDetailGroup.GSubDetailID LEFT OUTER JOIN\r\n" +
                    "        dbo.CurrencyType ON dbo.HamlDakheli.GCurrencyTypeID = dbo.CurrencyType.GCurrencyTypeID ";
            ExecuteCommand(script);

            // Reads one record through the view rather than the table. A HamlDakheli row that the
            // view's inner joins drop is not found here, even though it exists in the table.
            script = "ALTER PROCEDURE [dbo].[usp_HamlDakheliSelect] (\r\n" +
                    "	@GHamlDakheliID uniqueidentifier\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "SELECT *\r\n" +
                    "FROM    View_HamlDakheli\r\n" +
                    "WHERE\r\n" +
                    "	[GHamlDakheliID] = @GHamlDakheliID";
            ExecuteCommand(script);

            // Lists the HamlDakheli rows of one weekly shipment link through the same view. The
            // rows come back with MabdaName, MaghsadName, HamlTypeName, SubDetailName and
            // CurrencyTypeName already resolved.
            script = "ALTER PROCEDURE [dbo].[usp_HamlDakheliSelectAllByWeeklyMahmoleToProfermaID] (\r\n" +
                    "	@GWeeklyMahmoleToProfermaID uniqueidentifier\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "SELECT     *\r\n" +
                    "FROM View_HamlDakheli\r\n" +
                    "WHERE\r\n" +
                    "	[GWeeklyMahmoleToProfermaID] = @GWeeklyMahmoleToProfermaID ";
            ExecuteCommand(script);

            // Rewrites every column, including CreatedBy and CreatedDate. Callers must send the
            // original creation values back, or those values are replaced.
            script = "ALTER PROCEDURE [dbo].[usp_HamlDakheliUpdate] (\r\n" +
                    "	@GHamlDakheliID uniqueidentifier,\r\n" +
                    "	@GWeeklyMahmoleToProfermaID uniqueidentifier,\r\n" +
                    "	@GMabdaID uniqueidentifier,\r\n" +
                    "	@GMaghsadID uniqueidentifier,\r\n" +
                    "	@GHamlTypeID uniqueidentifier,\r\n" +
                    "	@GSubDetailID uniqueidentifier,\r\n" +
                    "	@HamlDate datetime,\r\n" +
                    "	@GCurrencyTypeID uniqueidentifier,\r\n" +
                    "	@HamlPriceArzi decimal(18, 2),\r\n" +
                    "	@HamlPrice decimal(18, 2),\r\n" +
                    "	@CreatedBy nvarchar(100),\r\n" +
                    "	@CreatedDate nvarchar(10),\r\n" +
                    "	@LastUpdatedBy nvarchar(100),\r\n" +
                    "	@LastUpdatedDate nvarchar(10)\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "UPDATE\r\n" +
                    "	[HamlDakheli]\r\n" +
                    "SET\r\n" +
                    "	[GWeeklyMahmoleToProfermaID] = @GWeeklyMahmoleToProfermaID,\r\n" +
                    "	[GMabdaID] = @GMabdaID,\r\n" +
                    "	[GMaghsadID] = @GMaghsadID,\r\n" +
                    "	[GHamlTypeID] = @GHamlTypeID,\r\n" +
                    "	[GSubDetailID] = @GSubDetailID,\r\n" +
                    "	[HamlDate] = @HamlDate,\r\n" +
                    "	[GCurrencyTypeID] = @GCurrencyTypeID,\r\n" +
                    "	[HamlPriceArzi] = @HamlPriceArzi,\r\n" +
                    "	[HamlPrice] = @HamlPrice,\r\n" +
                    "	[CreatedBy] = @CreatedBy,\r\n" +
                    "	[CreatedDate] = @CreatedDate,\r\n" +
                    "	[LastUpdatedBy] = @LastUpdatedBy,\r\n" +
                    "	[LastUpdatedDate] = @LastUpdatedDate\r\n" +
                    "WHERE\r\n" +
                    "	[GHamlDakheliID] = @GHamlDakheliID ";
            ExecuteCommand(script);
        }
        /// <summary>
        /// Creates the ServiceStandard table with its key default, then its five procedures. All
        /// are CREATE statements, so they fit a database that lacks these objects, and a second run
        /// meets names that already exist.
        /// </summary>
        private void ServiceStandard() {
            // The clustered primary key is the GUID itself. GServiceId may be NULL but
            // AmountPerHour may not, so a row without an hourly amount is rejected.
            string script = "CREATE TABLE [dbo].[ServiceStandard](\r\n" +
                "	[GServiceStandardId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "	[GServiceId] [uniqueidentifier] NULL,\r\n" +
                "	[AmountPerHour] [decimal](18, 2) NOT NULL,\r\n" +
                " CONSTRAINT [PK_ServiceStandard] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "	[GServiceStandardId] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            ExecuteCommand(script);

            // The NEWID() default only fills keys for inserts that omit GServiceStandardId. The
            // insert procedure below generates and passes its own key.
            script = "ALTER TABLE [dbo].[ServiceStandard] ADD CONSTRAINT [DF_ServiceStandard_GServiceStandardId]  DEFAULT (newid()) FOR [GServiceStandardId]";
            ExecuteCommand(script);

            script = "CREATE PROCEDURE [dbo].[usp_ServiceStandardDelete]\r\n" +
                "(\r\n" +
                "	@GServiceStandardId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM [ServiceStandard]\r\n" +
                "WHERE [GServiceStandardId] = @GServiceStandardId";
            ExecuteCommand(script);

            // Returns the generated key as GServiceStandardId. Nothing in the table stops two
            // standards from sharing the same GServiceId.
            script = "CREATE PROCEDURE [dbo].[usp_ServiceStandardInsert]\r\n" +
                "(\r\n" +
                "	@GServiceId uniqueidentifier,\r\n" +
                "	@AmountPerHour decimal(18, 2)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @GServiceStandardId uniqueidentifier\r\n" +
                "SET @GServiceStandardId = NEWID()\r\n" +
                "INSERT INTO [ServiceStandard]\r\n" +
                "(\r\n" +
                "	[GServiceStandardId],\r\n" +
                "	[GServiceId],\r\n" +
                "	[AmountPerHour]\r\n" +
                ") VALUES (\r\n" +
                "	@GServiceStandardId,\r\n" +
                "	@GServiceId,\r\n" +
                "	@AmountPerHour\r\n" +
                ")\r\n" +
                "SELECT @GServiceStandardId AS GServiceStandardId";
            ExecuteCommand(script);

            // The three select procedures inner join ServiceInfo. A standard whose GServiceId is
            // NULL or matches no service never appears in their results, although it stays in the
            // table and can still be updated or deleted by key.
            script = "CREATE PROCEDURE [dbo].[usp_ServiceStandardSelect] (\r\n" +
                "	@GServiceStandardId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT GServiceStandardId, ServiceStandard.GServiceId, AmountPerHour, ServiceCode, ServiceName, Barcode, vahed1\r\n" +
                "FROM  dbo.ServiceStandard INNER JOIN dbo.ServiceInfo ON dbo.ServiceStandard.GServiceId = ServiceInfo.GServiceId\r\n" +
                "WHERE [GServiceStandardId] = @GServiceStandardId";
            ExecuteCommand(script);

            // Can return several rows, because GServiceId has no unique constraint.
            script = "CREATE PROCEDURE [dbo].[usp_ServiceStandardSelectByGServiceId]\r\n" +
                "(\r\n" +
                "	@GServiceId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT GServiceStandardId, ServiceStandard.GServiceId, AmountPerHour, ServiceCode, ServiceName, Barcode, vahed1\r\n" +
                "FROM  dbo.ServiceStandard INNER JOIN dbo.ServiceInfo ON dbo.ServiceStandard.GServiceId = ServiceInfo.GServiceId\r\n" +
                "WHERE ServiceStandard.[GServiceId] = @GServiceId";
            ExecuteCommand(script);

            script = "CREATE PROCEDURE [dbo].[usp_ServiceStandardSelectAll] AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT GServiceStandardId, ServiceStandard.GServiceId, AmountPerHour, ServiceCode, ServiceName, Barcode, vahed1\r\n" +
                "FROM  dbo.ServiceStandard INNER JOIN dbo.ServiceInfo ON dbo.ServiceStandard.GServiceId = ServiceInfo.GServiceId";
            ExecuteCommand(script);

            // Replaces both GServiceId and AmountPerHour on the row with the given key. Passing a
            // NULL amount fails on the NOT NULL column.
            script = "CREATE PROCEDURE [dbo].[usp_ServiceStandardUpdate]\r\n" +
                "(\r\n" +
                "	@GServiceStandardId uniqueidentifier,\r\n" +
                "	@GServiceId uniqueidentifier,\r\n" +
                "	@AmountPerHour decimal(18, 2)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "UPDATE [ServiceStandard]\r\n" +
                "SET [GServiceId] = @GServiceId,\r\n" +
                "	[AmountPerHour] = @AmountPerHour\r\n" +
                "WHERE [GServiceStandardId] = @GServiceStandardId";
            ExecuteCommand(script);
        }
        /// <summary>
        /// Creates the link table between workstations and services and its procedures. The table
        /// and its constraints are created before the procedures that read and write it.
        /// </summary>
        private void WorkStationToService() {
            // Unlike ServiceStandard, the clustered primary key here is the IDENTITY integer,
            // which starts at 1 and rises by 1 per row. The procedures identify rows by the GUID
            // column instead, which has no unique constraint of its own.
            string script = "CREATE TABLE [dbo].[WorkStationToService](\r\n" +
                "	[WorkStationToServiceId] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                "	[GWorkStationToServiceId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "	[GCompanyID] [uniqueidentifier] NULL,\r\n" +
                "	[GServiceId] [uniqueidentifier] NULL,\r\n" +
                "	[GWorkStationId] [uniqueidentifier] NULL,\r\n" +
                " CONSTRAINT [PK_WorkStationToService] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "	[WorkStationToServiceId] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            ExecuteCommand(script);

            // Gives GWorkStationToServiceId a NEWID() default. Several ALTER statements travel in
            // this one batch, separated only by line breaks.
            script = "ALTER TABLE [dbo].[WorkStationToService] ADD  CONSTRAINT [DF_WorkStationToService_GWorkStationToServiceId]  DEFAULT (newid()) FOR [GWorkStationToServiceId]\r\n" +
                "ALTER TABLE [dbo].[WorkStationToService]  WITH CHECK ADD  CONSTRAINT [FK_WorkStationToService_WorkStation] FOREIGN KEY([GWorkStationId])\r\n" +
                "REFERENCES [dbo].[WorkStation] ([GWorkStationId])\r\n" +
                "ALTER TABLE [dbo].[WorkStationToService] CHECK CONSTRAINT [FK_WorkStationToService_WorkStation]";
            ExecuteCommand(script);

            script = "CREATE PROCEDURE [dbo].[usp_WorkStationToServiceDelete]\r\n" +
                "(\r\n" +
                "	@GWorkStationToServiceId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM [WorkStationToService]\r\n" +
                "WHERE [GWorkStationToServiceId] = @GWorkStationToServiceId";
            ExecuteCommand(script);

            // Removes every link of one service in a single statement. The by-workstation
            // procedure below does the same from the workstation side.
            script = "CREATE PROCEDURE [dbo].[usp_WorkStationToServiceDeleteByServiceId]\r\n" +
                "(\r\n" +
                "	@GServiceId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM [WorkStationToService]\r\n" +
                "WHERE [GServiceId] = @GServiceId";
            ExecuteCommand(script);

            script = "CREATE PROCEDURE [dbo].[usp_WorkStationToServiceDeleteByWorkStationId]\r\n" +
                "(\r\n" +
                "	@GWorkStationId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM [WorkStationToService]\r\n" +
                "WHERE [GWorkStationId] = @GWorkStationId";
            ExecuteCommand(script);

            // Sets only GServiceId and GWorkStationId, so GCompanyID stays NULL on rows added
            // through this procedure. The new GUID is returned as GWorkStationToServiceId.
            script = "CREATE PROCEDURE [dbo].[usp_WorkStationToServiceInsert]\r\n" +
                "(\r\n" +
                "	@GServiceId uniqueidentifier,\r\n" +
                "	@GWorkStationId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @GWorkStationToServiceId uniqueidentifier\r\n" +
                "SET @GWorkStationToServiceId = NEWID()\r\n" +
                "INSERT INTO [WorkStationToService] (\r\n" +
                "	[GWorkStationToServiceId],\r\n" +
                "	[GServiceId],\r\n" +
                "	[GWorkStationId]\r\n" +
                ") VALUES (\r\n" +
                "	@GWorkStationToServiceId,\r\n" +
                "	@GServiceId,\r\n" +
                "	@GWorkStationId\r\n" +
                ")\r\n" +
                "SELECT @GWorkStationToServiceId AS GWorkStationToServiceId";
            ExecuteCommand(script);

            // Joins WorkStation and ServiceInfo with inner joins. A link whose workstation or
            // service has no matching row, or whose GUID columns are NULL, is not returned.
            script = "CREATE PROCEDURE [dbo].[usp_WorkStationToServiceSelect]\r\n" +
                "(\r\n" +
                "	@GWorkStationToServiceId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT Wts.GWorkStationToServiceId, Wts.WorkStationToServiceId, Wts.GServiceId, ServiceCode, ServiceName, vahed1, Barcode, WorkStationCode, WorkStationName\r\n" +
                "FROM  dbo.WorkStationToService AS Wts INNER JOIN\r\n" +
                "    dbo.WorkStation ON Wts.GWorkStationId = dbo.WorkStation.GWorkStationId INNER JOIN\r\n" +
                "    dbo.ServiceInfo ON Wts.GServiceId = ServiceInfo.GServiceId\r\n" +
                "WHERE  [GWorkStationToServiceId] = @GWorkStationToServiceId";
            ExecuteCommand(script);

            // Takes @GWorkStationId and returns only that workstation's links. Its columns and
            // filter are the same as the by-workstation procedure below.
            script = "CREATE PROCEDURE [dbo].[usp_WorkStationToServiceSelectAll]\r\n" +
                "(\r\n" +
                "	@GWorkStationId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT Wts.WorkStationToServiceId, Wts.GWorkStationToServiceId, Wts.GCompanyID, Wts.GServiceId, SI.ServiceCode, SI.ServiceName,\r\n" +
                "	SI.vahed1, SI.Barcode, Wts.GWorkStationId, ws.WorkStationCode, ws.WorkStationName\r\n" +
                "FROM   dbo.WorkStationToService AS Wts INNER JOIN\r\n" +
                "    dbo.WorkStation AS ws ON Wts.GWorkStationId = ws.GWorkStationId INNER JOIN\r\n" +
                "    dbo.ServiceInfo AS SI ON Wts.GServiceId = SI.GServiceID\r\n" +
                "WHERE Wts.GWorkStationId = @GWorkStationId";
            ExecuteCommand(script);

            script = "CREATE PROCEDURE [dbo].[usp_WorkStationToServiceSelectByWorkStationId]\r\n" +
                "(\r\n" +
                "	@GWorkStationId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT Wts.WorkStationToServiceId, Wts.GWorkStationToServiceId, Wts.GCompanyID, Wts.GServiceId, SI.ServiceCode, SI.ServiceName,\r\n" +
                "	SI.vahed1, SI.Barcode, Wts.GWorkStationId, ws.WorkStationCode, ws.WorkStationName\r\n" +
                "FROM   dbo.WorkStationToService AS Wts INNER JOIN\r\n" +
                "    dbo.WorkStation AS ws ON Wts.GWorkStationId = ws.GWorkStationId INNER JOIN\r\n" +
                "    dbo.ServiceInfo AS SI ON Wts.GServiceId = SI.GServiceID\r\n" +
                "WHERE Wts.[GWorkStationId] = @GWorkStationId";
            ExecuteCommand(script);
        }
        /// <summary>
        /// Adds the Kind column to CenterBaseSharingMaster and ties a one-step shift of every
        /// stored Month value to that change.
        /// </summary>
        private void CenterBaseSharingMaster() {
            // Kind is nullable, so existing rows receive NULL and no default value is needed.
            string script = "ALTER TABLE dbo.CenterBaseSharingMaster ADD Kind int NULL";
            // The UPDATE replaces the script only when ExecuteCommand returns true for the ALTER.
            // This keeps the Month shift tied to the run that adds the column.
            if (ExecuteCommand(script))
                script = "UPDATE CenterBaseSharingMaster SET Month = Month + 1";
            // Adds one to Month in every row, since there is no WHERE clause. A Month of 3 becomes
            // 4, and a NULL Month stays NULL because NULL + 1 is NULL.
            ExecuteCommand(script);
        }
    }
}
