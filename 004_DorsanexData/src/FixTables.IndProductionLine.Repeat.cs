/*
 * Builds and seeds database objects by passing fixed T-SQL text to ExecuteCommand, one batch per
 * call. CreateType adds lookup rows, and each insert is guarded, so the method can run again
 * without creating duplicates. Create_IndProductionLine has no existence checks, so it expects a
 * database where none of its tables, constraints or procedures exist yet. Its steps must run in a
 * fixed order: the four tables first, then the defaults and foreign keys that need both of their
 * tables, then the stored procedures, and last the status rows that serial ranges point to. The
 * class keeps no state of its own; all results live in the database.
 */
using DORSANEX.CommonLibrary;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region Private Functions

        /// <summary>
        /// Seeds the CreateType lookup table with five titles. Each insert supplies only the title
        /// and never the code, so CreateTypeCode is assigned by the table. Each guard checks for an
        /// existing row with a given code, so a second run adds nothing once codes 1 to 5 are
        /// present.
        /// </summary>
        private void CreateType()
        {
            // Four guarded inserts go to the server as one batch. Each IF NOT EXISTS covers only
            // the INSERT that follows it on the same line, so every row is decided on its own.
            // Because the code is not set here, the order of these lines determines which title
            // receives which code on an empty table.
            const string sql =
                "IF NOT EXISTS (SELECT * FROM [CreateType] WHERE [CreateTypeCode] = 1) INSERT INTO [CreateType] ([CreateTypeTitle]) VALUES (N'ثبت دستی')\r\n" +
                "IF NOT EXISTS (SELECT * FROM [CreateType] WHERE [CreateTypeCode] = 2) INSERT INTO [CreateType] ([CreateTypeTitle]) VALUES (N'فروش')\r\n" +
                "IF NOT EXISTS (SELECT * FROM [CreateType] WHERE [CreateTypeCode] = 3) INSERT INTO [CreateType] ([CreateTypeTitle]) VALUES (N'ایجاد به علت سفارش دیگر')\r\n" +
                "IF NOT EXISTS (SELECT * FROM [CreateType] WHERE [CreateTypeCode] = 4) INSERT INTO [CreateType] ([CreateTypeTitle]) VALUES (N'برنامه ریزی تولید')";
            ExecuteCommand(sql);

            // The fifth title is sent in its own batch after the first four. Its guard uses the
            // same pattern, so on an empty table this row comes after the four rows above.
            const string sql1 = "IF NOT EXISTS (SELECT * FROM [CreateType] WHERE [CreateTypeCode] = 5) INSERT INTO [CreateType] ([CreateTypeTitle]) VALUES (N'پروژه ها')";
            ExecuteCommand(sql1);
        }

        /// <summary>
        /// Creates the tables, keys, defaults and stored procedures for production lines,
        /// serial-number ranges, range statuses and barcode settings, then seeds the statuses. None
        /// of the statements check for existing objects, so a second run fails at the first CREATE
        /// TABLE. The later steps need the earlier ones: the foreign keys need the tables, and the
        /// seed rows need the status table.
        /// </summary>
        private void Create_IndProductionLine()
        {
            #region CreateTable

            // Each production line has two keys. The GUID is the clustered primary key and is what
            // the other tables and most procedures use. The int IDENTITY column counts up from 1
            // and serves only the lookup by integer id. The code is limited to 10 characters and
            // the name to 100; the procedures below use the same sizes for their parameters.
            string sql =
                "CREATE TABLE [dbo].[IndProductionLine](\r\n" +
                "\t[GIndProductionLineID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "\t[IndProductionLineID] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                "\t[ProductionLineCode] [nvarchar](10) NOT NULL,\r\n" +
                "\t[ProductionLineName] [nvarchar](100) NOT NULL,\r\n" +
                " CONSTRAINT [PK_IndProductionLine] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "\t[GIndProductionLineID] ASC\r\n" +
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            ExecuteCommand(sql);

            // A serial range is stored as a start number and a count. StartNumber is bigint, so it
            // can exceed the int range, while Amount is int. The status code is required. The
            // production line is nullable, so a range can exist without any line. No constraint
            // here stops two ranges from overlapping.
            sql =
                "CREATE TABLE [dbo].[IndSerialRings](\r\n" +
                "\t[GIndSerialRingsID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "\t[IndSerialRingsID] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                "\t[StartNumber] [bigint] NOT NULL,\r\n" +
                "\t[Amount] [int] NOT NULL,\r\n" +
                "\t[KalaSerialRingStatusCode] [tinyint] NOT NULL,\r\n" +
                "\t[GIndProductionLineID] [uniqueidentifier] NULL,\r\n" +
                " CONSTRAINT [PK_IndSerialRings] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "\t[GIndSerialRingsID] ASC\r\n" +
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            ExecuteCommand(sql);

            // The status lookup uses its tinyint code as the primary key, with no IDENTITY. Codes
            // are therefore chosen by the inserts at the end of this method and must lie between 0
            // and 255.
            sql =
                "CREATE TABLE [dbo].[IndKalaSerialRingStatus](\r\n" +
                "\t[KalaSerialRingStatusCode] [tinyint] NOT NULL,\r\n" +
                "\t[KalaSerialRingStatusName] [nvarchar](50) NOT NULL,\r\n" +
                " CONSTRAINT [PK_IndKalaSerialRingStatus] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "\t[KalaSerialRingStatusCode] ASC\r\n" +
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            ExecuteCommand(sql);

            // Four bit flags, all NOT NULL, so every settings row must state each flag. The table
            // has the same GUID-plus-IDENTITY key pattern as the production line table.
            sql =
                "CREATE TABLE [dbo].[IndBarcodeSetting](\r\n" +
                "\t[GIndBarcodeSettingID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "\t[IndBarcodeSettingID] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                "\t[TajmiProgramming] [bit] NOT NULL,\r\n" +
                "\t[AutoSend] [bit] NOT NULL,\r\n" +
                "\t[PrintBarcodeWithProduct] [bit] NOT NULL,\r\n" +
                "\t[DefPlanning] [bit] NOT NULL,\r\n" +
                " CONSTRAINT [PK_IndBarcodeSetting] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "\t[GIndBarcodeSettingID] ASC\r\n" +
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            ExecuteCommand(sql);

            #endregion

            #region CreateRalation

            // Sent as one batch because ALTER TABLE statements can share a batch, unlike CREATE
            // PROCEDURE. The newid() defaults let an insert leave out the GUID. Each foreign key
            // is added WITH CHECK and then enabled by CHECK CONSTRAINT, so existing rows are
            // validated and later changes to IndSerialRings must point at a real line and a real
            // status. Neither key has a cascade rule, so deleting a referenced line or status
            // fails while ranges still use it.
            sql =
                "ALTER TABLE [dbo].[IndProductionLine] ADD  CONSTRAINT [DF_IndProductionLine_GIndProductionLineID]  DEFAULT (newid()) FOR [GIndProductionLineID]\r\n" +
                "ALTER TABLE [dbo].[IndSerialRings]  WITH CHECK ADD  CONSTRAINT [FK_IndSerialRings_IndProductionLine] FOREIGN KEY([GIndProductionLineID])\r\n" +
                "REFERENCES [dbo].[IndProductionLine] ([GIndProductionLineID])\r\n" +
                "ALTER TABLE [dbo].[IndSerialRings] CHECK CONSTRAINT [FK_IndSerialRings_IndProductionLine]\r\n" +
                "ALTER TABLE [dbo].[IndSerialRings]  WITH CHECK ADD  CONSTRAINT [FK_IndSerialRings_IndKalaSerialRingStatus] FOREIGN KEY([KalaSerialRingStatusCode])\r\n" +
                "REFERENCES [dbo].[IndKalaSerialRingStatus] ([KalaSerialRingStatusCode])\r\n" +
                "ALTER TABLE [dbo].[IndSerialRings] CHECK CONSTRAINT [FK_IndSerialRings_IndKalaSerialRingStatus]\r\n" +
                "ALTER TABLE [dbo].[IndSerialRings] ADD  CONSTRAINT [DF_IndSerialRings_GIndSerialRingsID]  DEFAULT (newid()) FOR [GIndSerialRingsID]\r\n" +
                "ALTER TABLE [dbo].[IndBarcodeSetting] ADD  CONSTRAINT [DF_IndBarcodeSetting_GIndBarcodeSettingID]  DEFAULT (newid()) FOR [GIndBarcodeSettingID]";
            ExecuteCommand(sql);

            #endregion

            #region CreateSp

            // SQL Server requires CREATE PROCEDURE to be the first statement in its batch, which
            // is why each procedure here is sent in a separate ExecuteCommand call. This insert
            // makes the GUID itself rather than relying on the column default, then returns it as
            // a one-row result named GIndBarcodeSettingID. SET NOCOUNT ON keeps the rows-affected
            // message out of the output, so that result set is the only output.
            sql =
                "CREATE PROCEDURE [dbo].[usp_IndBarcodeSettingInsert] (\r\n" +
                "\t@TajmiProgramming bit,\r\n" +
                "\t@AutoSend bit,\r\n" +
                "\t@PrintBarcodeWithProduct bit,\r\n" +
                "\t@DefPlanning bit\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @GIndBarcodeSettingID uniqueidentifier\r\n" +
                "SET @GIndBarcodeSettingID = NEWID()\r\n" +
                "INSERT INTO [IndBarcodeSetting] (\r\n" +
                "\t[GIndBarcodeSettingID],\r\n" +
                "\t[TajmiProgramming],\r\n" +
                "\t[AutoSend],\r\n" +
                "\t[PrintBarcodeWithProduct],\r\n" +
                "\t[DefPlanning]\r\n" +
                ") VALUES (\r\n" +
                "\t@GIndBarcodeSettingID,\r\n" +
                "\t@TajmiProgramming,\r\n" +
                "\t@AutoSend,\r\n" +
                "\t@PrintBarcodeWithProduct,\r\n" +
                "\t@DefPlanning\r\n" +
                ")\r\n" +
                "SELECT @GIndBarcodeSettingID AS GIndBarcodeSettingID";
            ExecuteCommand(sql);

            // Reads one settings row and treats the table as a single record. Inserting does not
            // check for an existing row. If more than one row exists, no ORDER BY fixes which row
            // is returned.
            sql =
                "CREATE PROCEDURE [dbo].[usp_IndBarcodeSettingSelect]\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT TOP 1\r\n" +
                "\t[GIndBarcodeSettingID],\r\n" +
                "\t[IndBarcodeSettingID],\r\n" +
                "\t[TajmiProgramming],\r\n" +
                "\t[AutoSend],\r\n" +
                "\t[PrintBarcodeWithProduct],\r\n" +
                "\t[DefPlanning]\r\n" +
                "FROM\r\n" +
                "\t[IndBarcodeSetting]";
            ExecuteCommand(sql);

            // Overwrites all four flags of the row whose GUID matches. The key columns are never
            // changed. A GUID that matches no row updates nothing and raises no error.
            sql =
                "CREATE PROCEDURE [dbo].[usp_IndBarcodeSettingUpdate] (\r\n" +
                "\t@GIndBarcodeSettingID uniqueidentifier,\r\n" +
                "\t@IndBarcodeSettingID int,\r\n" +
                "\t@TajmiProgramming bit,\r\n" +
                "\t@AutoSend bit,\r\n" +
                "\t@PrintBarcodeWithProduct bit,\r\n" +
                "\t@DefPlanning bit\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "UPDATE\r\n" +
                "\t[IndBarcodeSetting]\r\n" +
                "SET\r\n" +
                "\t[TajmiProgramming] = @TajmiProgramming,\r\n" +
                "\t[AutoSend] = @AutoSend,\r\n" +
                "\t[PrintBarcodeWithProduct] = @PrintBarcodeWithProduct,\r\n" +
                "\t[DefPlanning] = @DefPlanning\r\n" +
                "WHERE\r\n" +
                "\t[GIndBarcodeSettingID] = @GIndBarcodeSettingID";
            ExecuteCommand(sql);

            // Inserts a line under a GUID made inside the procedure and returns that GUID as a
            // one-row result. Values longer than the nvarchar(10) and nvarchar(100) parameters are
            // truncated when assigned to the parameters, before the insert runs.
            sql =
                "CREATE PROCEDURE [dbo].[usp_IndProductionLineInsert] (\r\n" +
                "\t@ProductionLineCode nvarchar(10),\r\n" +
                "\t@ProductionLineName nvarchar(100)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @GIndProductionLineID uniqueidentifier\r\n" +
                "SET @GIndProductionLineID = NEWID()\r\n" +
                "INSERT INTO [IndProductionLine] (\r\n" +
                "\t[GIndProductionLineID],\r\n" +
                "\t[ProductionLineCode],\r\n" +
                "\t[ProductionLineName]\r\n" +
                ") VALUES (\r\n" +
                "\t@GIndProductionLineID,\r\n" +
                "\t@ProductionLineCode,\r\n" +
                "\t@ProductionLineName\r\n" +
                ")\r\n" +
                "SELECT @GIndProductionLineID AS GIndProductionLineID";
            ExecuteCommand(sql);

            // Returns the line with the given GUID. This is zero rows or one row, because the GUID
            // is the primary key.
            sql =
                "CREATE PROCEDURE [dbo].[usp_IndProductionLineSelect] (\r\n" +
                "\t@GIndProductionLineID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT\r\n" +
                "\t[GIndProductionLineID],\r\n" +
                "\t[IndProductionLineID],\r\n" +
                "\t[ProductionLineCode],\r\n" +
                "\t[ProductionLineName]\r\n" +
                "FROM\r\n" +
                "\t[IndProductionLine]\r\n" +
                "WHERE\r\n" +
                "\t[GIndProductionLineID] = @GIndProductionLineID";
            ExecuteCommand(sql);

            // Looks up the same columns through the int IDENTITY key instead of the GUID. This
            // gives callers that hold only the integer id a way to find the row.
            sql =
                "CREATE PROCEDURE [dbo].[usp_IndProductionLineSelectByIndProductionLineId] (\r\n" +
                "\t@IndProductionLineID int\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT\r\n" +
                "\t[GIndProductionLineID],\r\n" +
                "\t[IndProductionLineID],\r\n" +
                "\t[ProductionLineCode],\r\n" +
                "\t[ProductionLineName]\r\n" +
                "FROM\r\n" +
                "\t[IndProductionLine]\r\n" +
                "WHERE\r\n" +
                "\t[IndProductionLineID] = @IndProductionLineID";
            ExecuteCommand(sql);

            // Returns every production line with no filter and no ORDER BY, so the row order is
            // not fixed.
            sql =
                "CREATE PROCEDURE [dbo].[usp_IndProductionLineSelectAll] AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT\r\n" +
                "\t[GIndProductionLineID],\r\n" +
                "\t[IndProductionLineID],\r\n" +
                "\t[ProductionLineCode],\r\n" +
                "\t[ProductionLineName]\r\n" +
                "FROM\r\n" +
                "\t[IndProductionLine]";
            ExecuteCommand(sql);

            // Changes the code and name of the line that matches the GUID. The GUID is what ranges
            // reference, so updating a line never breaks its ranges.
            sql =
                "CREATE PROCEDURE [dbo].[usp_IndProductionLineUpdate] (\r\n" +
                "\t@GIndProductionLineID uniqueidentifier,\r\n" +
                "\t@IndProductionLineID int,\r\n" +
                "\t@ProductionLineCode nvarchar(10),\r\n" +
                "\t@ProductionLineName nvarchar(100)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "UPDATE\r\n" +
                "\t[IndProductionLine]\r\n" +
                "SET\r\n" +
                "\t[ProductionLineCode] = @ProductionLineCode,\r\n" +
                "\t[ProductionLineName] = @ProductionLineName\r\n" +
                "WHERE\r\n" +
                "\t[GIndProductionLineID] = @GIndProductionLineID";
            ExecuteCommand(sql);

            // Deletes one line by GUID. Because the foreign key has no cascade, this fails while
            // any range still points at the line. The Top procedure below can test for such
            // ranges, and DeleteByGIndProductionLineID can remove them first.
            sql =
                "CREATE PROCEDURE [dbo].[usp_IndProductionLineDelete] (\r\n" +
                "\t@GIndProductionLineID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM\r\n" +
                "\t[IndProductionLine]\r\n" +
                "WHERE\r\n" +
                "\t[GIndProductionLineID] = @GIndProductionLineID";
            ExecuteCommand(sql);

            // Inserts a range and returns its new GUID. The status code must already exist in
            // IndKalaSerialRingStatus, and a non-null line GUID must exist in IndProductionLine;
            // otherwise the foreign keys reject the row. A NULL line GUID is allowed.
            sql =
                "CREATE PROCEDURE [dbo].[usp_IndSerialRingsInsert] (\r\n" +
                "\t@StartNumber bigint,\r\n" +
                "\t@Amount int,\r\n" +
                "\t@KalaSerialRingStatusCode tinyint,\r\n" +
                "\t@GIndProductionLineID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @GIndSerialRingsID uniqueidentifier\r\n" +
                "SET @GIndSerialRingsID = NEWID()\r\n" +
                "INSERT INTO [IndSerialRings] (\r\n" +
                "\t[GIndSerialRingsID],\r\n" +
                "\t[StartNumber],\r\n" +
                "\t[Amount],\r\n" +
                "\t[KalaSerialRingStatusCode],\r\n" +
                "\t[GIndProductionLineID]\r\n" +
                ") VALUES (\r\n" +
                "\t@GIndSerialRingsID,\r\n" +
                "\t@StartNumber,\r\n" +
                "\t@Amount,\r\n" +
                "\t@KalaSerialRingStatusCode,\r\n" +
                "\t@GIndProductionLineID\r\n" +
                ")\r\n" +
                "SELECT @GIndSerialRingsID AS GIndSerialRingsID";
            ExecuteCommand(sql);

            // Returns one range with its status name and line name. The inner join on status drops
            // no rows because the foreign key guarantees a match. The left join on line keeps
            // ranges that have no line, and returns ProductionLineName as NULL for them. The WHERE
            // column is unqualified because only IndSerialRings has GIndSerialRingsID.
            sql =
                "CREATE PROCEDURE [dbo].[usp_IndSerialRingsSelect] (\r\n" +
                "\t@GIndSerialRingsID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT     dbo.IndSerialRings.GIndSerialRingsID, dbo.IndSerialRings.IndSerialRingsID, dbo.IndSerialRings.StartNumber, dbo.IndSerialRings.Amount,\r\n" +
                "                      dbo.IndSerialRings.KalaSerialRingStatusCode, dbo.IndSerialRings.GIndProductionLineID, dbo.IndKalaSerialRingStatus.KalaSerialRingStatusName,\r\n" +
                "                      dbo.IndProductionLine.ProductionLineName\r\n" +
                "FROM         dbo.IndSerialRings INNER JOIN\r\n" +
                "                      dbo.IndKalaSerialRingStatus ON dbo.IndSerialRings.KalaSerialRingStatusCode = dbo.IndKalaSerialRingStatus.KalaSerialRingStatusCode LEFT OUTER JOIN\r\n" +
                "                      dbo.IndProductionLine ON dbo.IndSerialRings.GIndProductionLineID = dbo.IndProductionLine.GIndProductionLineID\r\n" +
                "WHERE\r\n" +
                "\t[GIndSerialRingsID] = @GIndSerialRingsID";
            ExecuteCommand(sql);

            // Uses the same joined projection as the GUID lookup above, keyed by the int IDENTITY
            // id of the range. It returns zero rows or one row.
            sql =
                "CREATE PROCEDURE [dbo].[usp_IndSerialRingsSelectByIndSerialRingsId] (\r\n" +
                "\t@IndSerialRingsID int\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT     dbo.IndSerialRings.GIndSerialRingsID, dbo.IndSerialRings.IndSerialRingsID, dbo.IndSerialRings.StartNumber, dbo.IndSerialRings.Amount,\r\n" +
                "                      dbo.IndSerialRings.KalaSerialRingStatusCode, dbo.IndSerialRings.GIndProductionLineID, dbo.IndKalaSerialRingStatus.KalaSerialRingStatusName,\r\n" +
                "                      dbo.IndProductionLine.ProductionLineName\r\n" +
                "FROM         dbo.IndSerialRings INNER JOIN\r\n" +
                "                      dbo.IndKalaSerialRingStatus ON dbo.IndSerialRings.KalaSerialRingStatusCode = dbo.IndKalaSerialRingStatus.KalaSerialRingStatusCode LEFT OUTER JOIN\r\n" +
                "                      dbo.IndProductionLine ON dbo.IndSerialRings.GIndProductionLineID = dbo.IndProductionLine.GIndProductionLineID\r\n" +
                "WHERE\r\n" +
                "\t[IndSerialRingsID] = @IndSerialRingsID";
            ExecuteCommand(sql);

            // Lists all ranges assigned to one line, with their status and line names, through the
            // same joins. A NULL argument matches no rows, because NULL never compares equal to
            // anything.
            sql =
                "CREATE PROCEDURE [dbo].[usp_IndSerialRingsSelectByGIndProductionLineID] (\r\n" +
                "\t@GIndProductionLineID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT     dbo.IndSerialRings.GIndSerialRingsID, dbo.IndSerialRings.IndSerialRingsID, dbo.IndSerialRings.StartNumber, dbo.IndSerialRings.Amount,\r\n" +
                "                      dbo.IndSerialRings.KalaSerialRingStatusCode, dbo.IndSerialRings.GIndProductionLineID, dbo.IndKalaSerialRingStatus.KalaSerialRingStatusName,\r\n" +
                "                      dbo.IndProductionLine.ProductionLineName\r\n" +
                "FROM         dbo.IndSerialRings INNER JOIN\r\n" +
                "                      dbo.IndKalaSerialRingStatus ON dbo.IndSerialRings.KalaSerialRingStatusCode = dbo.IndKalaSerialRingStatus.KalaSerialRingStatusCode LEFT OUTER JOIN\r\n" +
                "                      dbo.IndProductionLine ON dbo.IndSerialRings.GIndProductionLineID = dbo.IndProductionLine.GIndProductionLineID\r\n" +
                "WHERE\r\n" +
                "\tIndSerialRings.[GIndProductionLineID] = @GIndProductionLineID";
            ExecuteCommand(sql);

            // Lists the ranges in one status. The WHERE clause qualifies the column with
            // IndSerialRings because the joined status table has a column with the same name. For
            // example, passing 3 returns every range marked with the third seeded status.
            sql =
                "CREATE PROCEDURE [dbo].[usp_IndSerialRingsSelectByKalaSerialRingStatusCode] (\r\n" +
                "\t@KalaSerialRingStatusCode tinyint\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT     dbo.IndSerialRings.GIndSerialRingsID, dbo.IndSerialRings.IndSerialRingsID, dbo.IndSerialRings.StartNumber, dbo.IndSerialRings.Amount,\r\n" +
                "                      dbo.IndSerialRings.KalaSerialRingStatusCode, dbo.IndSerialRings.GIndProductionLineID, dbo.IndKalaSerialRingStatus.KalaSerialRingStatusName,\r\n" +
                "                      dbo.IndProductionLine.ProductionLineName\r\n" +
                "FROM         dbo.IndSerialRings INNER JOIN\r\n" +
                "                      dbo.IndKalaSerialRingStatus ON dbo.IndSerialRings.KalaSerialRingStatusCode = dbo.IndKalaSerialRingStatus.KalaSerialRingStatusCode LEFT OUTER JOIN\r\n" +
                "                      dbo.IndProductionLine ON dbo.IndSerialRings.GIndProductionLineID = dbo.IndProductionLine.GIndProductionLineID\r\n" +
                "WHERE\r\n" +
                "\tIndSerialRings.[KalaSerialRingStatusCode] = @KalaSerialRingStatusCode";
            ExecuteCommand(sql);

            // Existence test only. It returns a single row with the constant 1 when at least one
            // range belongs to the line, and an empty result otherwise. Callers can run it before
            // deleting a line, which the foreign key would otherwise block.
            sql =
                "CREATE PROCEDURE [dbo].[usp_IndSerialRingsSelectByGIndProductionLineIDTop] (\r\n" +
                "\t@GIndProductionLineID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT Top 1 1\r\n" +
                "FROM\r\n" +
                "\t[IndSerialRings]\r\n" +
                "WHERE\r\n" +
                "\t[GIndProductionLineID] = @GIndProductionLineID";
            ExecuteCommand(sql);

            // Same existence test, applied to a status code. It returns one row with the value 1
            // if any range uses that status, and no rows if none does.
            sql =
                "CREATE PROCEDURE [dbo].[usp_IndSerialRingsSelectByKalaSerialRingStatusCodeTop] (\r\n" +
                "\t@KalaSerialRingStatusCode tinyint\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT Top 1 1\r\n" +
                "FROM\r\n" +
                "\t[IndSerialRings]\r\n" +
                "WHERE\r\n" +
                "\t[KalaSerialRingStatusCode] = @KalaSerialRingStatusCode";
            ExecuteCommand(sql);

            // Returns every range with its status name and line name, using the same joins as the
            // single-row lookups. There is no filter and no ordering.
            sql =
                "CREATE PROCEDURE [dbo].[usp_IndSerialRingsSelectAll] AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT     dbo.IndSerialRings.GIndSerialRingsID, dbo.IndSerialRings.IndSerialRingsID, dbo.IndSerialRings.StartNumber, dbo.IndSerialRings.Amount,\r\n" +
                "                      dbo.IndSerialRings.KalaSerialRingStatusCode, dbo.IndSerialRings.GIndProductionLineID, dbo.IndKalaSerialRingStatus.KalaSerialRingStatusName,\r\n" +
                "                      dbo.IndProductionLine.ProductionLineName\r\n" +
                "FROM         dbo.IndSerialRings INNER JOIN\r\n" +
                "                      dbo.IndKalaSerialRingStatus ON dbo.IndSerialRings.KalaSerialRingStatusCode = dbo.IndKalaSerialRingStatus.KalaSerialRingStatusCode LEFT OUTER JOIN\r\n" +
                "                      dbo.IndProductionLine ON dbo.IndSerialRings.GIndProductionLineID = dbo.IndProductionLine.GIndProductionLineID";
            ExecuteCommand(sql);

            // Overwrites every editable column of the range that matches the GUID. The foreign
            // keys apply, so the new status and any non-null line must exist. Passing NULL for the
            // line detaches the range from its line.
            sql =
                "CREATE PROCEDURE [dbo].[usp_IndSerialRingsUpdate] (\r\n" +
                "\t@GIndSerialRingsID uniqueidentifier,\r\n" +
                "\t@IndSerialRingsID int,\r\n" +
                "\t@StartNumber bigint,\r\n" +
                "\t@Amount int,\r\n" +
                "\t@KalaSerialRingStatusCode tinyint,\r\n" +
                "\t@GIndProductionLineID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "UPDATE\r\n" +
                "\t[IndSerialRings]\r\n" +
                "SET\r\n" +
                "\t[StartNumber] = @StartNumber,\r\n" +
                "\t[Amount] = @Amount,\r\n" +
                "\t[KalaSerialRingStatusCode] = @KalaSerialRingStatusCode,\r\n" +
                "\t[GIndProductionLineID] = @GIndProductionLineID\r\n" +
                "WHERE\r\n" +
                "\t[GIndSerialRingsID] = @GIndSerialRingsID";
            ExecuteCommand(sql);

            // Deletes a single range by GUID. Nothing references IndSerialRings, so no foreign key
            // can block this.
            sql =
                "CREATE PROCEDURE [dbo].[usp_IndSerialRingsDelete] (\r\n" +
                "\t@GIndSerialRingsID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM\r\n" +
                "\t[IndSerialRings]\r\n" +
                "WHERE\r\n" +
                "\t[GIndSerialRingsID] = @GIndSerialRingsID";
            ExecuteCommand(sql);

            // Removes every range of one line. Running this before usp_IndProductionLineDelete
            // lets that delete succeed despite the foreign key.
            sql =
                "CREATE PROCEDURE [dbo].[usp_IndSerialRingsDeleteByGIndProductionLineID] (\r\n" +
                "\t@GIndProductionLineID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM\r\n" +
                "\t[IndSerialRings]\r\n" +
                "WHERE\r\n" +
                "\t[GIndProductionLineID] = @GIndProductionLineID";
            ExecuteCommand(sql);

            // Removes all ranges with the given status in one statement. For example, code 3
            // clears every range marked with the third seeded status.
            sql =
                "CREATE PROCEDURE [dbo].[usp_IndSerialRingsDeleteByKalaSerialRingStatusCode] (\r\n" +
                "\t@KalaSerialRingStatusCode tinyint\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM\r\n" +
                "\t[IndSerialRings]\r\n" +
                "WHERE\r\n" +
                "\t[KalaSerialRingStatusCode] = @KalaSerialRingStatusCode";
            ExecuteCommand(sql);


            // Returns the status lookup rows with no ORDER BY. The caller gets whatever codes were
            // seeded below.
            sql =
                "CREATE PROCEDURE [dbo].[usp_IndKalaSerialRingStatusSelectAll] AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT\r\n" +
                "\t[KalaSerialRingStatusCode],\r\n" +
                "\t[KalaSerialRingStatusName]\r\n" +
                "FROM\r\n" +
                "\t[IndKalaSerialRingStatus]";
            ExecuteCommand(sql);
            #endregion

            #region InsertValue

            // The status rows are inserted only after the foreign key exists. This is harmless
            // because IndSerialRings is still empty. The inserts have no guards, so running them
            // again violates the primary key on the code. Codes 1, 2 and 3 are fixed values;
            // serial ranges and the status procedures refer to them by number.
            sql =
                "INSERT INTO IndKalaSerialRingStatus (KalaSerialRingStatusCode, KalaSerialRingStatusName) VALUES (1, N'فعال')";
            ExecuteCommand(sql);

            sql =
                "INSERT INTO IndKalaSerialRingStatus (KalaSerialRingStatusCode, KalaSerialRingStatusName) VALUES (2, N'غیر فعال')";
            ExecuteCommand(sql);


            // The third status row ends the seed; with it, the range procedures above can accept
            // status codes 1 to 3.
            sql =
                "INSERT INTO IndKalaSerialRingStatus (KalaSerialRingStatusCode, KalaSerialRingStatusName) VALUES (3, N'تمام شده')";
            ExecuteCommand(sql);
            #endregion
        }

        #endregion
    }
}
