/*
 * Defines and redefines SQL Server schema objects by sending hard-coded T-SQL text through
 * ExecuteCommand on the shared FixTables instance, one statement or batch per call. WeeklySP
 * alters procedures and a view that are expected to exist already, and creates a placeholder view
 * first so the view alter has a target. ServiceStandard and WorkStationToService each create a new
 * table and its constraints, then the procedures that read and write it. CenterBaseSharingMaster
 * adds a column and, depending on the reported outcome, shifts month values. Within each method,
 * tables and the view are put in place before the procedures built on them. The only result any
 * method uses is the boolean ExecuteCommand returns, and only CenterBaseSharingMaster looks at it.
 */
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Redefines the WeeklyMahmoleToProferma and HamlDakheli procedures with ALTER, so each
        /// must already exist in the database. The calls run in a fixed sequence and their returned
        /// values are ignored.
        /// </summary>
        private void WeeklySP()
        {
            // The insert procedure makes its own key with newid() instead of taking one from the
            // caller. It returns that key as a single-row result in a column named id. SET NOCOUNT
            // ON keeps row-count messages from coming ahead of that result.
            string Dalili = "ALTER PROCEDURE [dbo].[usp_WeeklyMahmoleToProfermaInsert] (\r\n\t                                @GProfermaID uniqueidentifier,\r\n\t                                @MahmoleNo nvarchar(50),\r\n\t                                @RegisterDate datetime\r\n                                )\r\n                                AS\r\n                                SET NOCOUNT ON\r\n                                Declare @GWeeklyMahmoleToProfermaID uniqueidentifier\r\n                                Set @GWeeklyMahmoleToProfermaID = newid()\r\n                                INSERT INTO [WeeklyMahmoleToProferma] (\r\n\t                                GWeeklyMahmoleToProfermaID,\r\n\t                                [GProfermaID],\r\n\t                                [MahmoleNo],\r\n\t                                [RegisterDate]\r\n                                ) VALUES (\r\n\t                                @GWeeklyMahmoleToProfermaID,\r\n\t                                @GProfermaID,\r\n\t                                @MahmoleNo,\r\n\t                                @RegisterDate\r\n                                )\r\n                                SELECT @GWeeklyMahmoleToProfermaID AS id";
            this.ExecuteCommand(Dalili);

            // Overwrites GProfermaID, MahmoleNo and RegisterDate together for the row matching the
            // key. A key with no matching row changes nothing and raises no error.
            Dalili = "ALTER PROCEDURE [dbo].[usp_WeeklyMahmoleToProfermaUpdate] (\r\n\t                    @GWeeklyMahmoleToProfermaID uniqueidentifier,\r\n\t                    @GProfermaID uniqueidentifier,\r\n\t                    @MahmoleNo nvarchar(50),\r\n\t                    @RegisterDate datetime\r\n                    )\r\n                    AS\r\n                    SET NOCOUNT ON\r\n                    UPDATE\r\n\t                    [WeeklyMahmoleToProferma]\r\n                    SET\r\n\t                    [GProfermaID] = @GProfermaID,\r\n\t                    [MahmoleNo] = @MahmoleNo,\r\n\t                    [RegisterDate] = @RegisterDate\r\n                    WHERE\r\n\t                    [GWeeklyMahmoleToProfermaID] = @GWeeklyMahmoleToProfermaID ";
            this.ExecuteCommand(Dalili);

            // Returns every row linked to one proforma id. An id with no rows gives an empty
            // result set rather than an error.
            Dalili = "ALTER PROCEDURE [dbo].[usp_WeeklyMahmoleToProfermaSelectAllByProfermaID] (\r\n\t                            @GProfermaID uniqueidentifier\r\n                            )\r\n                            AS\r\n                            SET NOCOUNT ON\r\n                            SELECT *\r\n                            FROM\r\n\t                            [WeeklyMahmoleToProferma]\r\n                            WHERE\r\n\t                            [GProfermaID] = @GProfermaID ";
            this.ExecuteCommand(Dalili);

            // Deletes a single row by its own guid key.
            Dalili = "ALTER PROCEDURE [dbo].[usp_WeeklyMahmoleToProfermaDelete] (\r\n\t                        @GWeeklyMahmoleToProfermaID uniqueidentifier\r\n                        )\r\n                        AS\r\n                        SET NOCOUNT ON\r\n                        DELETE FROM\r\n\t                        [WeeklyMahmoleToProferma]\r\n                        WHERE\r\n\t                        [GWeeklyMahmoleToProfermaID] = @GWeeklyMahmoleToProfermaID ";
            this.ExecuteCommand(Dalili);

            // Deletes all rows for one GProfermaID in one statement, however many there are.
            Dalili = "ALTER PROCEDURE [dbo].[usp_WeeklyMahmoleToProfermaDeleteByProfermaID] (\r\n\t                            @GProfermaID uniqueidentifier\r\n                            )\r\n                            AS\r\n                            SET NOCOUNT ON\r\n                            DELETE FROM\r\n\t                            [WeeklyMahmoleToProferma]\r\n                            WHERE\r\n\t                            [GProfermaID] = @GProfermaID ";
            this.ExecuteCommand(Dalili);

            // Single-row lookup by key. SELECT * means the returned column list follows whatever
            // the table holds when the procedure runs.
            Dalili = "ALTER PROCEDURE [dbo].[usp_WeeklyMahmoleToProfermaSelect] (\r\n\t                            @GWeeklyMahmoleToProfermaID uniqueidentifier\r\n                            )\r\n                            AS\r\n                            SET NOCOUNT ON\r\n                            SELECT *\r\n                            FROM\r\n\t                            [WeeklyMahmoleToProferma]\r\n                            WHERE\r\n\t                            [GWeeklyMahmoleToProfermaID] = @GWeeklyMahmoleToProfermaID ";
            this.ExecuteCommand(Dalili);

            // Returns the whole table with no filter and no ordering, so row order is not
            // guaranteed.
            Dalili = "ALTER PROCEDURE [dbo].[usp_WeeklyMahmoleToProfermaSelectAll] AS\r\n                        SET NOCOUNT ON\r\n                        SELECT *\r\n                        FROM\r\n\t                        [WeeklyMahmoleToProferma]";
            this.ExecuteCommand(Dalili);
            // Takes two prices, HamlPriceArzi and HamlPrice, each declared decimal(18, 2), so at
            // most two decimal places are kept. The audit dates are nvarchar(10) strings, not
            // datetime. The new key comes back in a column named GHamlDakheliID rather than id as
            // in the weekly insert above, so callers must read each result by its own column name.
            Dalili = "ALTER PROCEDURE [dbo].[usp_HamlDakheliInsert] (\r\n\t                        @GWeeklyMahmoleToProfermaID uniqueidentifier,\r\n\t                        @GMabdaID uniqueidentifier,\r\n\t                        @GMaghsadID uniqueidentifier,\r\n\t                        @GHamlTypeID uniqueidentifier,\r\n\t                        @GSubDetailID uniqueidentifier,\r\n\t                        @HamlDate datetime,\r\n\t                        @GCurrencyTypeID uniqueidentifier,\r\n\t                        @HamlPriceArzi decimal(18, 2),\r\n\t                        @HamlPrice decimal(18, 2),\r\n\t                        @CreatedBy nvarchar(100),\r\n\t                        @CreatedDate nvarchar(10),\r\n\t                        @LastUpdatedBy nvarchar(100),\r\n\t                        @LastUpdatedDate nvarchar(10)\r\n                        )\r\n                        AS\r\n                        SET NOCOUNT ON\r\n                        DECLARE @GHamlDakheliID uniqueidentifier\r\n                        SET @GHamlDakheliID = newid()\r\n                        INSERT INTO [HamlDakheli] (\r\n\t                        [GHamlDakheliID],\r\n\t                        [GWeeklyMahmoleToProfermaID],\r\n\t                        [GMabdaID],\r\n\t                        [GMaghsadID],\r\n\t                        [GHamlTypeID],\r\n\t                        [GSubDetailID],\r\n\t                        [HamlDate],\r\n\t                        [GCurrencyTypeID],\r\n\t                        [HamlPriceArzi],\r\n\t                        [HamlPrice],\r\n\t                        [CreatedBy],\r\n\t                        [CreatedDate],\r\n\t                        [LastUpdatedBy],\r\n\t                        [LastUpdatedDate]\r\n                        ) VALUES (\r\n\t                        @GHamlDakheliID,\r\n\t                        @GWeeklyMahmoleToProfermaID,\r\n\t                        @GMabdaID,\r\n\t                        @GMaghsadID,\r\n\t                        @GHamlTypeID,\r\n\t                        @GSubDetailID,\r\n\t                        @HamlDate,\r\n\t                        @GCurrencyTypeID,\r\n\t                        @HamlPriceArzi,\r\n\t                        @HamlPrice,\r\n\t                        @CreatedBy,\r\n\t                        @CreatedDate,\r\n\t                        @LastUpdatedBy,\r\n\t                        @LastUpdatedDate\r\n                        )\r\n                        SELECT @GHamlDakheliID AS GHamlDakheliID";
            this.ExecuteCommand(Dalili);

            // Creates a throwaway one-column view so that the ALTER VIEW which follows has a
            // View_HamlDakheli to alter. When the view already exists this CREATE fails instead,
            // and its result is not checked.
            Dalili = "Create View View_HamlDakheli AS Select 1 AS Id";
            this.ExecuteCommand(Dalili);
            // Joins EnterAndExitKala twice: once as EnterAndExitKala_1 on GMabdaID for MabdaName,
            // and once under its own name on GMaghsadID for MaghsadName. The inner joins drop any
            // HamlDakheli row whose GMabdaID, GMaghsadID, GHamlTypeID or GSubDetailID has no
            // match. The left join on CurrencyType keeps rows with no currency and gives them a
            // NULL CurrencyTypeName.
            Dalili = "ALTER VIEW [dbo].[View_HamlDakheli]\r\n                            AS\r\n                            SELECT  dbo.HamlDakheli.GHamlDakheliID, dbo.HamlDakheli.HamlDakheliID, dbo.HamlDakheli.GWeeklyMahmoleToProfermaID, dbo.HamlDakheli.GMabdaID,\r\n                                    dbo.HamlDakheli.GMaghsadID, dbo.HamlDakheli.GHamlTypeID,\r\n                                    dbo.HamlDakheli.GSubDetailID, dbo.HamlDakheli.HamlDate, dbo.HamlDakheli.HamlPrice, dbo.HamlDakheli.CreatedBy, dbo.HamlDakheli.CreatedDate, dbo.HamlDakheli.LastUpdatedBy, dbo.HamlDakheli.LastUpdatedDate,\r\n                                    EnterAndExitKala_1.EnterAndExitKalaName AS MabdaName, dbo.EnterAndExitKala.EnterAndExitKalaName AS MaghsadName, dbo.HamlType.HamlTypeName, dbo.tblSubDetailGroup.SubDetailName,\r\n                                    dbo.HamlDakheli.GCurrencyTypeID, dbo.HamlDakheli.HamlPriceArzi, dbo.CurrencyType.CurrencyTypeName\r\n                            FROM    dbo.EnterAndExitKala AS EnterAndExitKala_1 INNER JOIN\r\n                                    dbo.HamlDakheli ON EnterAndExitKala_1.GEnterAndExitKalaID = dbo.HamlDakheli.GMabdaID INNER JOIN\r\n                                    dbo.EnterAndExitKala ON dbo.HamlDakheli.GMaghsadID = dbo.EnterAndExitKala.GEnterAndExitKalaID INNER JOIN\r\n                                    dbo.HamlType ON dbo.HamlDakheli.GHamlTypeID = dbo.HamlType.GHamlTypeID INNER JOIN\r\n                                    dbo.tblSubDetailGroup ON dbo.HamlDakheli.GSubDetailID = dbo.tblSubDetailGroup.GSubDetailID LEFT OUTER JOIN\r\n                                    dbo.CurrencyType ON dbo.HamlDakheli.GCurrencyTypeID = dbo.CurrencyType.GCurrencyTypeID ";
            this.ExecuteCommand(Dalili);
            // Reads from View_HamlDakheli rather than the table. A HamlDakheli row that the view's
            // inner joins exclude is therefore not found here, even though it exists in the table.
            Dalili = "ALTER PROCEDURE [dbo].[usp_HamlDakheliSelect] (\r\n\t                        @GHamlDakheliID uniqueidentifier\r\n                        )\r\n                        AS\r\n                        SET NOCOUNT ON\r\n                        SELECT *\r\n                        FROM    View_HamlDakheli\r\n                        WHERE\r\n\t                        [GHamlDakheliID] = @GHamlDakheliID";
            this.ExecuteCommand(Dalili);

            // Lists the view rows for one WeeklyMahmoleToProferma key. The same inner-join
            // filtering applies as in the single-row select, so the count can be lower than the
            // table's.
            Dalili = "ALTER PROCEDURE [dbo].[usp_HamlDakheliSelectAllByWeeklyMahmoleToProfermaID] (\r\n\t                        @GWeeklyMahmoleToProfermaID uniqueidentifier\r\n                        )\r\n                        AS\r\n                        SET NOCOUNT ON\r\n                        SELECT     *\r\n                        FROM View_HamlDakheli\r\n                        WHERE\r\n\t                        [GWeeklyMahmoleToProfermaID] = @GWeeklyMahmoleToProfermaID ";
            this.ExecuteCommand(Dalili);

            // Rewrites every column, CreatedBy and CreatedDate included. The caller must pass the
            // original creation values back in, or they are replaced.
            Dalili = "ALTER PROCEDURE [dbo].[usp_HamlDakheliUpdate] (\r\n\t                    @GHamlDakheliID uniqueidentifier,\r\n\t                    @GWeeklyMahmoleToProfermaID uniqueidentifier,\r\n\t                    @GMabdaID uniqueidentifier,\r\n\t                    @GMaghsadID uniqueidentifier,\r\n\t                    @GHamlTypeID uniqueidentifier,\r\n\t                    @GSubDetailID uniqueidentifier,\r\n\t                    @HamlDate datetime,\r\n\t                    @GCurrencyTypeID uniqueidentifier,\r\n\t                    @HamlPriceArzi decimal(18, 2),\r\n\t                    @HamlPrice decimal(18, 2),\r\n\t                    @CreatedBy nvarchar(100),\r\n\t                    @CreatedDate nvarchar(10),\r\n\t                    @LastUpdatedBy nvarchar(100),\r\n\t                    @LastUpdatedDate nvarchar(10)\r\n                    )\r\n                    AS\r\n                    SET NOCOUNT ON\r\n                    UPDATE\r\n\t                    [HamlDakheli]\r\n                    SET\r\n\t                    [GWeeklyMahmoleToProfermaID] = @GWeeklyMahmoleToProfermaID,\r\n\t                    [GMabdaID] = @GMabdaID,\r\n\t                    [GMaghsadID] = @GMaghsadID,\r\n\t                    [GHamlTypeID] = @GHamlTypeID,\r\n\t                    [GSubDetailID] = @GSubDetailID,\r\n\t                    [HamlDate] = @HamlDate,\r\n\t                    [GCurrencyTypeID] = @GCurrencyTypeID,\r\n\t                    [HamlPriceArzi] = @HamlPriceArzi,\r\n\t                    [HamlPrice] = @HamlPrice,\r\n\t                    [CreatedBy] = @CreatedBy,\r\n\t                    [CreatedDate] = @CreatedDate,\r\n\t                    [LastUpdatedBy] = @LastUpdatedBy,\r\n\t                    [LastUpdatedDate] = @LastUpdatedDate\r\n                    WHERE\r\n\t                    [GHamlDakheliID] = @GHamlDakheliID ";
            this.ExecuteCommand(Dalili);

        }

        /// <summary>
        /// Builds the ServiceStandard table from scratch with CREATE statements, so neither the
        /// table nor its procedures may exist yet. The table is created first, then its default
        /// constraint, then the five procedures.
        /// </summary>
        private void ServiceStandard()
        {
            // GServiceStandardId is the clustered primary key, and GServiceId may be NULL.
            // AmountPerHour must always be supplied and holds two decimal places.
            string Dalili = "CREATE TABLE [dbo].[ServiceStandard](\r\n\t[GServiceStandardId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GServiceId] [uniqueidentifier] NULL,\r\n\t[AmountPerHour] [decimal](18, 2) NOT NULL,\r\n CONSTRAINT [PK_ServiceStandard] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GServiceStandardId] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            this.ExecuteCommand(Dalili);

            // The newid() default fills GServiceStandardId for inserts that leave it out. The
            // insert procedure below supplies its own value and does not rely on this default.
            Dalili = "ALTER TABLE [dbo].[ServiceStandard] ADD CONSTRAINT [DF_ServiceStandard_GServiceStandardId]  DEFAULT (newid()) FOR [GServiceStandardId]";
            this.ExecuteCommand(Dalili);

            // Removes one standard by its key; no other table is touched.
            Dalili = "CREATE PROCEDURE [dbo].[usp_ServiceStandardDelete]\r\n(\r\n\t@GServiceStandardId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM [ServiceStandard]\r\nWHERE [GServiceStandardId] = @GServiceStandardId";
            this.ExecuteCommand(Dalili);

            // Generates the key with NEWID() and inserts it along with the two supplied values. It
            // returns the key as a one-row result in a column named GServiceStandardId.
            Dalili = "CREATE PROCEDURE [dbo].[usp_ServiceStandardInsert]\r\n(\r\n\t@GServiceId uniqueidentifier,\r\n\t@AmountPerHour decimal(18, 2)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GServiceStandardId uniqueidentifier\r\nSET @GServiceStandardId = NEWID()\r\nINSERT INTO [ServiceStandard]\r\n(\r\n\t[GServiceStandardId],\r\n\t[GServiceId],\r\n\t[AmountPerHour]\r\n) VALUES (\r\n\t@GServiceStandardId,\r\n\t@GServiceId,\r\n\t@AmountPerHour\r\n)\r\nSELECT @GServiceStandardId AS GServiceStandardId";
            this.ExecuteCommand(Dalili);

            // Joins ServiceInfo with an inner join, so a standard whose GServiceId is NULL or
            // points at no service is not returned, even though the row exists. GServiceId is
            // qualified with the table name because both tables carry that column.
            Dalili = "CREATE PROCEDURE [dbo].[usp_ServiceStandardSelect] (\r\n\t@GServiceStandardId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT GServiceStandardId, ServiceStandard.GServiceId, AmountPerHour, ServiceCode, ServiceName, Barcode, vahed1\r\nFROM  dbo.ServiceStandard INNER JOIN dbo.ServiceInfo ON dbo.ServiceStandard.GServiceId = ServiceInfo.GServiceId\r\nWHERE [GServiceStandardId] = @GServiceStandardId";
            this.ExecuteCommand(Dalili);

            // Same columns and join as the single select, filtered on ServiceStandard.GServiceId.
            // It can return several rows for one service.
            Dalili = "CREATE PROCEDURE [dbo].[usp_ServiceStandardSelectByGServiceId]\r\n(\r\n\t@GServiceId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT GServiceStandardId, ServiceStandard.GServiceId, AmountPerHour, ServiceCode, ServiceName, Barcode, vahed1\r\nFROM  dbo.ServiceStandard INNER JOIN dbo.ServiceInfo ON dbo.ServiceStandard.GServiceId = ServiceInfo.GServiceId\r\nWHERE ServiceStandard.[GServiceId] = @GServiceId";
            this.ExecuteCommand(Dalili);

            // Returns all standards that have a matching service, with no filter and no ordering.
            Dalili = "CREATE PROCEDURE [dbo].[usp_ServiceStandardSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT GServiceStandardId, ServiceStandard.GServiceId, AmountPerHour, ServiceCode, ServiceName, Barcode, vahed1\r\nFROM  dbo.ServiceStandard INNER JOIN dbo.ServiceInfo ON dbo.ServiceStandard.GServiceId = ServiceInfo.GServiceId";
            this.ExecuteCommand(Dalili);

            // Overwrites both GServiceId and AmountPerHour for the given key. The key itself is
            // only used to find the row and cannot be changed here.
            Dalili = "CREATE PROCEDURE [dbo].[usp_ServiceStandardUpdate]\r\n(\r\n\t@GServiceStandardId uniqueidentifier,\r\n\t@GServiceId uniqueidentifier,\r\n\t@AmountPerHour decimal(18, 2)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE [ServiceStandard]\r\nSET [GServiceId] = @GServiceId,\r\n\t[AmountPerHour] = @AmountPerHour\r\nWHERE [GServiceStandardId] = @GServiceStandardId";
            this.ExecuteCommand(Dalili);
        }

        /// <summary>
        /// Creates the WorkStationToService link table, its constraints and its procedures, again
        /// using CREATE, so none of them may exist beforehand.
        /// </summary>
        private void WorkStationToService()
        {
            // The clustered primary key is the int IDENTITY column, which starts at 1 and steps by
            // 1. The procedures below find rows by the GWorkStationToServiceId guid instead.
            // GCompanyID, GServiceId and GWorkStationId all allow NULL.
            string Dalili = "CREATE TABLE [dbo].[WorkStationToService](\r\n\t[WorkStationToServiceId] [int] IDENTITY(1,1) NOT NULL,\r\n\t[GWorkStationToServiceId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[GServiceId] [uniqueidentifier] NULL,\r\n\t[GWorkStationId] [uniqueidentifier] NULL,\r\n CONSTRAINT [PK_WorkStationToService] PRIMARY KEY CLUSTERED\r\n(\r\n\t[WorkStationToServiceId] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            this.ExecuteCommand(Dalili);

            // Sends three statements as one batch. The first adds the newid() default for the guid
            // column. The second adds a foreign key from GWorkStationId to WorkStation WITH CHECK,
            // so existing rows are tested. The third, CHECK CONSTRAINT, keeps it enforced on later
            // writes. GWorkStationId then accepts only NULL or an existing workstation; GServiceId
            // gets no such key.
            Dalili = "ALTER TABLE [dbo].[WorkStationToService] ADD  CONSTRAINT [DF_WorkStationToService_GWorkStationToServiceId]  DEFAULT (newid()) FOR [GWorkStationToServiceId]\r\nALTER TABLE [dbo].[WorkStationToService]  WITH CHECK ADD  CONSTRAINT [FK_WorkStationToService_WorkStation] FOREIGN KEY([GWorkStationId])\r\nREFERENCES [dbo].[WorkStation] ([GWorkStationId])\r\nALTER TABLE [dbo].[WorkStationToService] CHECK CONSTRAINT [FK_WorkStationToService_WorkStation]";
            this.ExecuteCommand(Dalili);

            // Deletes one link by its guid.
            Dalili = "CREATE PROCEDURE [dbo].[usp_WorkStationToServiceDelete]\r\n(\r\n\t@GWorkStationToServiceId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM [WorkStationToService]\r\nWHERE [GWorkStationToServiceId] = @GWorkStationToServiceId";
            this.ExecuteCommand(Dalili);

            // Deletes every link for a service across all workstations.
            Dalili = "CREATE PROCEDURE [dbo].[usp_WorkStationToServiceDeleteByServiceId]\r\n(\r\n\t@GServiceId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM [WorkStationToService]\r\nWHERE [GServiceId] = @GServiceId";
            this.ExecuteCommand(Dalili);

            // Deletes every link for a workstation. This clears the rows whose foreign key would
            // otherwise block deleting that workstation.
            Dalili = "CREATE PROCEDURE [dbo].[usp_WorkStationToServiceDeleteByWorkStationId]\r\n(\r\n\t@GWorkStationId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM [WorkStationToService]\r\nWHERE [GWorkStationId] = @GWorkStationId";
            this.ExecuteCommand(Dalili);

            // Neither takes nor sets GCompanyID, so new links leave it NULL. The new guid is
            // returned in a column named GWorkStationToServiceId.
            Dalili = "CREATE PROCEDURE [dbo].[usp_WorkStationToServiceInsert]\r\n(\r\n\t@GServiceId uniqueidentifier,\r\n\t@GWorkStationId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GWorkStationToServiceId uniqueidentifier\r\nSET @GWorkStationToServiceId = NEWID()\r\nINSERT INTO [WorkStationToService] (\r\n\t[GWorkStationToServiceId],\r\n\t[GServiceId],\r\n\t[GWorkStationId]\r\n) VALUES (\r\n\t@GWorkStationToServiceId,\r\n\t@GServiceId,\r\n\t@GWorkStationId\r\n)\r\nSELECT @GWorkStationToServiceId AS GWorkStationToServiceId";
            this.ExecuteCommand(Dalili);

            // Inner joins to WorkStation and ServiceInfo, so a link whose workstation or service
            // is missing or NULL yields no row.
            Dalili = "CREATE PROCEDURE [dbo].[usp_WorkStationToServiceSelect]\r\n(\r\n\t@GWorkStationToServiceId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT Wts.GWorkStationToServiceId, Wts.WorkStationToServiceId, Wts.GServiceId, ServiceCode, ServiceName, vahed1, Barcode, WorkStationCode, WorkStationName\r\nFROM  dbo.WorkStationToService AS Wts INNER JOIN\r\n    dbo.WorkStation ON Wts.GWorkStationId = dbo.WorkStation.GWorkStationId INNER JOIN\r\n    dbo.ServiceInfo ON Wts.GServiceId = ServiceInfo.GServiceId\r\nWHERE  [GWorkStationToServiceId] = @GWorkStationToServiceId";
            this.ExecuteCommand(Dalili);

            // Despite its name, takes @GWorkStationId and filters on it, returning the same
            // columns as usp_WorkStationToServiceSelectByWorkStationId below. Both include
            // GCompanyID and GWorkStationId, which the single-row select omits.
            Dalili = "CREATE PROCEDURE [dbo].[usp_WorkStationToServiceSelectAll]\r\n(\r\n\t@GWorkStationId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT Wts.WorkStationToServiceId, Wts.GWorkStationToServiceId, Wts.GCompanyID, Wts.GServiceId, SI.ServiceCode, SI.ServiceName,\r\n\tSI.vahed1, SI.Barcode, Wts.GWorkStationId, ws.WorkStationCode, ws.WorkStationName\r\nFROM   dbo.WorkStationToService AS Wts INNER JOIN\r\n    dbo.WorkStation AS ws ON Wts.GWorkStationId = ws.GWorkStationId INNER JOIN\r\n    dbo.ServiceInfo AS SI ON Wts.GServiceId = SI.GServiceID\r\nWHERE Wts.GWorkStationId = @GWorkStationId";
            this.ExecuteCommand(Dalili);

            // Lists every service linked to one workstation. The same inner joins apply, so links
            // to a missing or NULL service are left out.
            Dalili = "CREATE PROCEDURE [dbo].[usp_WorkStationToServiceSelectByWorkStationId]\r\n(\r\n\t@GWorkStationId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT Wts.WorkStationToServiceId, Wts.GWorkStationToServiceId, Wts.GCompanyID, Wts.GServiceId, SI.ServiceCode, SI.ServiceName,\r\n\tSI.vahed1, SI.Barcode, Wts.GWorkStationId, ws.WorkStationCode, ws.WorkStationName\r\nFROM   dbo.WorkStationToService AS Wts INNER JOIN\r\n    dbo.WorkStation AS ws ON Wts.GWorkStationId = ws.GWorkStationId INNER JOIN\r\n    dbo.ServiceInfo AS SI ON Wts.GServiceId = SI.GServiceID\r\nWHERE Wts.[GWorkStationId] = @GWorkStationId";
            this.ExecuteCommand(Dalili);
        }

        /// <summary>
        /// Adds the Kind column, then uses ExecuteCommand's boolean result to decide what the
        /// second call sends.
        /// </summary>
        private void CenterBaseSharingMaster()
        {
            // Kind is nullable, so existing rows get NULL and the ALTER needs no default value.
            string Dalili = "ALTER TABLE dbo.CenterBaseSharingMaster ADD Kind int NULL";
            // When the add reports success, Dalili is replaced with the UPDATE. That statement has
            // no WHERE clause, so Month rises by one on every row; for example, a row holding 5
            // ends with 6.
            if (this.ExecuteCommand(Dalili))
               Dalili = "UPDATE CenterBaseSharingMaster SET Month = Month + 1";

            // Runs whichever statement Dalili now holds: the UPDATE when the ALTER reported
            // success, otherwise the same ALTER text a second time.
            this.ExecuteCommand(Dalili);
        }
    }
}
