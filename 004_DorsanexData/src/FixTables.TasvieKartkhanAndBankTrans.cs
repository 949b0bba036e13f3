namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// This creates the central messenger tables: the encrypted store, the outbox, channel
        /// health and session checks.
        /// </summary>
        public void CreateBatizCentralMessengerTables()
        {
            // Each table is created only if OBJECT_ID finds no table of that name. Running this
            // again does not touch existing tables or their rows. The outbox key (SourceDb,
            // ActivityId, SlotNo) allows one row per slot of an activity for each source database,
            // so inserting a second row for the same slot fails. The health table and the
            // session-check table each keep one row per channel name.
            string command = "-- Execute ONLY inside CENTRAL Batiz configuration DB (SQL Server 2014+).\r\n" +
                "-- Neither the encrypted sessions nor their master decryption key are removed/replaced.\r\n" +
                "IF OBJECT_ID(N'dbo.BatizMessengerSecureStore',N'U') IS NULL\r\n" +
                "BEGIN\r\n" +
                " CREATE TABLE dbo.BatizMessengerSecureStore\r\n" +
                " (\r\n" +
                "  StoreKey nvarchar(260) NOT NULL CONSTRAINT PK_BatizMessengerSecureStore PRIMARY KEY,\r\n" +
                "  EncryptedValue varbinary(max) NOT NULL,\r\n" +
                "  ModifiedUtc datetime2(3) NOT NULL CONSTRAINT DF_BatizMessengerSecureStore_Date DEFAULT SYSUTCDATETIME()\r\n" +
                " );\r\n" +
                "END;\r\n" +
                "IF OBJECT_ID(N'dbo.BatizMessengerOutbox',N'U') IS NULL\r\n" +
                "BEGIN\r\n" +
                " CREATE TABLE dbo.BatizMessengerOutbox\r\n" +
                " (\r\n" +
                "  SourceDb sysname NOT NULL,\r\n" +
                "  ActivityId uniqueidentifier NOT NULL,\r\n" +
                "  SlotNo tinyint NOT NULL,\r\n" +
                "  ChannelCode tinyint NOT NULL,\r\n" +
                "  Number nvarchar(100) NOT NULL,\r\n" +
                "  SendState tinyint NOT NULL CONSTRAINT DF_BatizMessengerOutbox_State DEFAULT(0),\r\n" +
                "  AttemptCount int NOT NULL CONSTRAINT DF_BatizMessengerOutbox_Attempt DEFAULT(0),\r\n" +
                "  NextRetryUtc datetime2(3) NULL,\r\n" +
                "  ResultText nvarchar(2000) NULL,\r\n" +
                "  UpdatedUtc datetime2(3) NOT NULL CONSTRAINT DF_BatizMessengerOutbox_Update DEFAULT SYSUTCDATETIME(),\r\n" +
                "  CONSTRAINT PK_BatizMessengerOutbox PRIMARY KEY (SourceDb,ActivityId,SlotNo)\r\n" +
                " );\r\n" +
                "END;\r\n" +
                "IF OBJECT_ID(N'dbo.BatizMessengerChannelHealth',N'U') IS NULL\r\n" +
                "BEGIN\r\n" +
                " CREATE TABLE dbo.BatizMessengerChannelHealth\r\n" +
                " (\r\n" +
                "  ChannelName nvarchar(20) NOT NULL CONSTRAINT PK_BatizMessengerChannelHealth PRIMARY KEY,\r\n" +
                "  StateCode tinyint NOT NULL,\r\n" +
                "  Detail nvarchar(160) NOT NULL,\r\n" +
                "  UpdatedUtc datetime2(3) NOT NULL CONSTRAINT DF_BatizMessengerChannelHealth_Updated DEFAULT SYSUTCDATETIME()\r\n" +
                " );\r\n" +
                "END;\r\n" +
                "IF OBJECT_ID(N'dbo.BatizMessengerSessionCheck',N'U') IS NULL\r\n" +
                "BEGIN\r\n" +
                " CREATE TABLE dbo.BatizMessengerSessionCheck\r\n" +
                " (\r\n" +
                "  ChannelName nvarchar(20) NOT NULL CONSTRAINT PK_BatizMessengerSessionCheck PRIMARY KEY,\r\n" +
                "  VerifiedUtc datetime2(3) NOT NULL,\r\n" +
                "  Detail nvarchar(160) NOT NULL\r\n" +
                " );\r\n" +
                "END;";
            // All four guarded creates run as one batch.
            ExecuteCommand(command);
        }

#if false // built from FixTables.CRMReceptionB2BAndKartKhan.cs
        /// <summary>
        /// This creates the Persian number-to-words function. CREATE FUNCTION fails if the function
        /// already exists.
        /// </summary>
        private void NumberToWordsFa()
        {
            // The function calls itself for the count in each group. That count is at most 999 for
            // millions and thousands, while the billions count can be any size: 5,000,000,000,000
            // becomes the words for 5000 followed by the billion word. A negative number gets the
            // minus word prefixed to the words for its absolute value, and zero returns its own
            // word. Groups are joined by ' و ' only when a remainder is left. From 1000 to 1999
            // only the bare thousand word is written, with no "one" before it. 2,345 becomes
            // words(2) + thousand, then 300, 40 and 5, each joined by ' و '.
            string command = "CREATE FUNCTION dbo.NumberToWordsFa(@Number BIGINT)\r\n"
                + "RETURNS NVARCHAR(1000)\r\n"
                + "AS\r\n"
                + "BEGIN\r\n"
                + "    DECLARE @Result NVARCHAR(1000) = ''\r\n"
                + "    DECLARE @Units TABLE (Value INT, Name NVARCHAR(20))\r\n"
                + "    DECLARE @Tens TABLE (Value INT, Name NVARCHAR(20))\r\n"
                + "    DECLARE @Hndrd TABLE (Value INT, Name NVARCHAR(20))\r\n"
                + "    -- واحدها\r\n"
                + "    INSERT INTO @Units VALUES\r\n"
                + "    (1, N'یک'), (2, N'دو'), (3, N'سه'), (4, N'چهار'), (5, N'پنج'),\r\n"
                + "    (6, N'شش'), (7, N'هفت'), (8, N'هشت'), (9, N'نه'),\r\n"
                + "    (10, N'ده'), (11, N'یازده'), (12, N'دوازده'), (13, N'سیزده'),\r\n"
                + "    (14, N'چهارده'), (15, N'پانزده'), (16, N'شانزده'), (17, N'هفده'),\r\n"
                + "    (18, N'هجده'), (19, N'نوزده')\r\n"
                + "    -- دهگان\r\n"
                + "    INSERT INTO @Tens VALUES\r\n"
                + "    (20, N'بیست'), (30, N'سی'), (40, N'چهل'), (50, N'پنجاه'),\r\n"
                + "    (60, N'شصت'), (70, N'هفتاد'), (80, N'هشتاد'), (90, N'نود')\r\n"
                + "    -- صدکان\r\n"
                + "    INSERT INTO @Hndrd VALUES\r\n"
                + "    (100, N'صد'), (200, N'دویست'), (300, N'سیصد'), (400, N'چهارصد'), (500, N'پانصد'),\r\n"
                + "    (600, N'ششصد'), (700, N'هفتصد'), (800, N'هشتصد'), (900, N'نهصد')\r\n"
                + "    IF @Number = 0\r\n"
                + "        RETURN N'صفر'\r\n"
                + "    IF @Number < 0\r\n"
                + "        RETURN N'منفی ' + dbo.NumberToWordsFa(-@Number)\r\n"
                + "    -- میلیارد\r\n"
                + "    IF @Number >= 1000000000\r\n"
                + "    BEGIN\r\n"
                + "        SET @Result = dbo.NumberToWordsFa(@Number / 1000000000) + N' میلیارد'\r\n"
                + "        SET @Number = @Number % 1000000000\r\n"
                + "        IF @Number > 0\r\n"
                + "            SET @Result = @Result + N' و '\r\n"
                + "    END\r\n"
                + "    -- میلیون\r\n"
                + "    IF @Number >= 1000000\r\n"
                + "    BEGIN\r\n"
                + "        SET @Result = @Result + dbo.NumberToWordsFa(@Number / 1000000) + N' میلیون'\r\n"
                + "        SET @Number = @Number % 1000000\r\n"
                + "        IF @Number > 0\r\n"
                + "            SET @Result = @Result + N' و '\r\n"
                + "    END\r\n"
                + "    -- هزار\r\n"
                + "    IF @Number >= 1000\r\n"
                + "    BEGIN\r\n"
                + "        IF @Number >= 2000\r\n"
                + "            SET @Result = @Result + dbo.NumberToWordsFa(@Number / 1000) + N' هزار'\r\n"
                + "        ELSE\r\n"
                + "            SET @Result = @Result + N'هزار'\r\n"
                + "        SET @Number = @Number % 1000\r\n"
                + "        IF @Number > 0\r\n"
                + "            SET @Result = @Result + N' و '\r\n"
                + "    END\r\n"
                + "    -- صد\r\n"
                + "    IF @Number >= 100\r\n"
                + "    BEGIN\r\n"
                + "        SET @Result = @Result + (SELECT Name FROM @Hndrd WHERE Value = (@Number / 100) * 100)\r\n"
                + "        SET @Number = @Number % 100\r\n"
                + "        IF @Number > 0\r\n"
                + "            SET @Result = @Result + N' و '\r\n"
                + "    END\r\n"
                + "    -- اعداد 20 تا 99\r\n"
                + "    IF @Number >= 20\r\n"
                + "    BEGIN\r\n"
                + "        SET @Result = @Result + (SELECT Name FROM @Tens WHERE Value = (@Number / 10) * 10)\r\n"
                + "        SET @Number = @Number % 10\r\n"
                + "        IF @Number > 0\r\n"
                + "            SET @Result = @Result + N' و '\r\n"
                + "    END\r\n"
                + "    -- اعداد 1 تا 19\r\n"
                + "    IF @Number > 0\r\n"
                + "    BEGIN\r\n"
                + "        SET @Result = @Result + (SELECT Name FROM @Units WHERE Value = @Number)\r\n"
                + "    END\r\n"
                + "    RETURN @Result\r\n"
                + "END";
            ExecuteCommand(command);
        }
#endif

#if false // built from FixTables.CRMReceptionB2BAndKartKhan.cs
        /// <summary>
        /// This creates the card-reader terminal table, its defaults and extra columns, and the
        /// view over non-deleted terminals.
        /// </summary>
        private void KartKhan()
        {
            string command = "CREATE TABLE [dbo].[DefineKartKhan](\r\n" +
            "\t[KartKhanID] [int] IDENTITY(1,1) NOT NULL,\r\n" +
            "\t[TerminalNo] [nvarchar](20) NOT NULL,\r\n" +
            "\t[KartKhanName] [nvarchar](50) NOT NULL,\r\n" +
            "\t[GKartKhanID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
            "\t[GCompanyID] [uniqueidentifier] NULL,\r\n" +
            "\t[GAccID] [uniqueidentifier] NULL,\r\n" +
            "\t[GTafzilID] [uniqueidentifier] NULL,\r\n" +
            "\t[GTafzilID5] [uniqueidentifier] NULL,\r\n" +
            "\t[GTafzilID6] [uniqueidentifier] NULL,\r\n" +
            "\t[GAccountID] [uniqueidentifier] NULL,\r\n" +
            "\t[CreatedDate] [nvarchar](10) NULL,\r\n" +
            "\t[LastUpdatedDate] [nvarchar](10) NULL,\r\n" +
            "\t[CreatedBy] [uniqueidentifier] NULL,\r\n" +
            "\t[LastUpdatedBy] [uniqueidentifier] NULL,\r\n" +
            "\t[IsActive] [bit] NULL,\r\n" +
            "\t[IsDeleted] [bit] NULL,\r\n" +
            "\t[DeletedBy] [uniqueidentifier] NULL,\r\n" +
            "\t[DeletedDate] [uniqueidentifier] NULL,\r\n" +
            "    CONSTRAINT [PK_KartKhan] PRIMARY KEY CLUSTERED\r\n" +
            "(\r\n" +
            "\t[GKartKhanID] ASC\r\n" +
            ") ON [PRIMARY]\r\n" +
            ") ON [PRIMARY] ";
            ExecuteCommand(command);

            // With this default, inserts may leave out GKartKhanID and still get a unique key.
            command = "ALTER TABLE [dbo].[DefineKartKhan] ADD  CONSTRAINT [DF_KartKhan_GKartKhanID]  DEFAULT (newid()) FOR [GKartKhanID]";
            ExecuteCommand(command);

            command = "ALTER TABLE [dbo].[DefineKartKhan] ADD TerminalNo [nvarchar](20) NOT NULL";
            ExecuteCommand(command);

            command = "ALTER TABLE [dbo].[DefineKartKhan] ALTER COLUMN [DeletedDate] [nvarchar](10) NULL";
            ExecuteCommand(command);

            // Existing rows get PosBankId 6 through the default, because a NOT NULL column can
            // only be added to a filled table when it has a default.
            command = "ALTER TABLE dbo.DefineKartKhan ADD PosBankId int NOT NULL CONSTRAINT DF_DefineKartKhan_PosBankId DEFAULT 6";
            ExecuteCommand(command);

            // All of these columns are nullable, so existing terminals stay valid. They hold
            // serial or TCP connection settings, and only one group is needed per terminal.
            command = "ALTER TABLE dbo.DefineKartKhan ADD\r\n" +
            "\tCommunicationType nvarchar(10) NULL,\r\n" +
            "\tSwitchData nvarchar(100) NULL,\r\n" +
            "\tSerialPortName nvarchar(10) NULL,\r\n" +
            "\tBaudrate int NULL,\r\n" +
            "\tTCPPosIP nvarchar(50) NULL,\r\n" +
            "\tTCPPort int NULL";
            ExecuteCommand(command);

            // This placeholder makes the name exist, so the ALTER that follows defines the view
            // whether it is new or already there.
            command = "CREATE VIEW [dbo].[View_Kartkhan] AS SELECT 1 AS ID ";
            ExecuteCommand(command);

            // Soft-deleted terminals are hidden, and a NULL IsDeleted counts as not deleted. All
            // joins are outer joins, so a terminal with no account, coding or detail links still
            // appears, with NULL names.
            command = "ALTER VIEW [dbo].[View_Kartkhan]\r\n" +
            "AS\r\n" +
            "SELECT DKK.KartKhanID, Dkk.TerminalNo, DKK.KartKhanName, DKK.GKartKhanID, DKK.GCompanyID, DKK.GAccID, DKK.GTafzilID, DKK.GTafzilID5, DKK.GTafzilID6,\r\n" +
            "    DKK.GAccountID, DKK.CreatedDate, DKK.LastUpdatedDate, DKK.CreatedBy,     DKK.LastUpdatedBy, DKK.IsActive, DKK.IsDeleted, DKK.DeletedBy, DKK.DeletedDate,\r\n" +
            "    dbo.tblAccountNo.AccountNo, dbo.tblAccountNo.AccountName, dbo.tblCoding.AccCode, dbo.tblCoding.AccName, Sdtl.SubDetailCode AS TafzilCode,\r\n" +
            "    Sdtl.SubDetailName AS TafzilName, Sdtl5.SubDetailCode AS TafzilCode5, Sdtl5.SubDetailName AS TafzilName5, Sdtl6.SubDetailCode AS TafzilCode6,\r\n" +
            "    Sdtl6.SubDetailName AS TafzilName6, DKK.CommunicationType, DKK.SwitchData, DKK.SerialPortName, DKK.Baudrate, DKK.TCPPosIP, DKK.TCPPort, DKK.PosBankId\r\n" +
            "FROM dbo.DefineKartKhan AS DKK LEFT OUTER JOIN dbo.tblSubDetailGroup AS Sdtl ON Sdtl.GSubDetailID = DKK.GTafzilID LEFT OUTER JOIN\r\n" +
            "    dbo.tblCoding ON DKK.GAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN\r\n" +
            "    dbo.tblAccountNo ON DKK.GAccountID = dbo.tblAccountNo.GAccountId LEFT OUTER JOIN\r\n" +
            "    dbo.tblSubDetailGroup AS Sdtl5 ON DKK.GTafzilID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN\r\n" +
            "    dbo.tblSubDetailGroup AS Sdtl6 ON DKK.GTafzilID6 = Sdtl6.GSubDetailID\r\n" +
            "WHERE ISNULL(IsDeleted, 0) = 0";
            ExecuteCommand(command);
        }
#endif

#if false // built from FixTables.CRMReceptionB2BAndKartKhan.cs
        /// <summary>
        /// This creates the table that links received payments to card readers, with its foreign
        /// keys.
        /// </summary>
        private void DaryaftKartKhan()
        {
            string command = "CREATE TABLE [dbo].[DaryaftKartKhan](\r\n" +
            "\t[DaryaftKartKhanId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
            "\t[GDaryaftId] [uniqueidentifier] NOT NULL,\r\n" +
            "\t[GKartKhanID] [uniqueidentifier] NOT NULL,\r\n" +
            "\t[CardNo] [nvarchar](20) NOT NULL,\r\n" +
            "\t[TransNo] [nvarchar](50) NOT NULL,\r\n" +
            "\t[TransDate] [nvarchar](50) NOT NULL,\r\n" +
            "\t[KartkhanPrice] [decimal](18, 0) NOT NULL,\r\n" +
            " CONSTRAINT [PK_DaryaftKartKhan] PRIMARY KEY CLUSTERED\r\n" +
            "(\r\n" +
            "\t[DaryaftKartKhanId] ASC\r\n" +
            ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
            ") ON [PRIMARY]";
            ExecuteCommand(command);

            // Deleting a tblDaryaft row also deletes its card payments because of ON DELETE
            // CASCADE. The terminal foreign key has no cascade, so a terminal that still has
            // payments cannot be deleted. WITH CHECK plus CHECK CONSTRAINT keeps both keys trusted
            // by the optimizer.
            command = "ALTER TABLE [dbo].[DaryaftKartKhan] ADD  CONSTRAINT [DF_DaryaftKartKhan_DaryaftKartKhanId]  DEFAULT (newid()) FOR [DaryaftKartKhanId]\r\n" +
            "ALTER TABLE [dbo].[DaryaftKartKhan]  WITH CHECK ADD  CONSTRAINT [FK_DaryaftKartKhan_DefineKartKhan] FOREIGN KEY([GKartKhanID])\r\n" +
            "REFERENCES [dbo].[DefineKartKhan] ([GKartKhanID])\r\n" +
            "ALTER TABLE [dbo].[DaryaftKartKhan] CHECK CONSTRAINT [FK_DaryaftKartKhan_DefineKartKhan]\r\n" +
            "ALTER TABLE [dbo].[DaryaftKartKhan]  WITH CHECK ADD  CONSTRAINT [FK_DaryaftKartKhan_tblDaryaft] FOREIGN KEY([GDaryaftId])\r\n" +
            "REFERENCES [dbo].[tblDaryaft] ([GDaryaftID])\r\n" +
            "ON DELETE CASCADE\r\n" +
            "ALTER TABLE [dbo].[DaryaftKartKhan] CHECK CONSTRAINT [FK_DaryaftKartKhan_tblDaryaft]";
            ExecuteCommand(command);
        }
#endif

        /// <summary>
        /// This creates the terminal settlement table, its upsert procedure and its view.
        /// </summary>
        private void TasvieKartkhan()
        {
            string command = "CREATE TABLE [dbo].[TasvKartkhan](\r\n" +
            "\t[GTasvID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
            "\t[TasvNo] [nvarchar](10) NOT NULL,\r\n" +
            "\t[AtfNo] [nvarchar](10) NOT NULL,\r\n" +
            "\t[FinancialYear] [int] NOT NULL,\r\n" +
            "\t[TasvDate] [nvarchar](10) NOT NULL,\r\n" +
            "\t[GKartkhanID] [uniqueidentifier] NOT NULL,\r\n" +
            "\t[TasvPrice] [decimal](18, 0) NOT NULL,\r\n" +
            "\t[TasvDescription] [nvarchar](150) NOT NULL,\r\n" +
            "\t[GSanadID] [uniqueidentifier] NULL,\r\n" +
            "\t[TasvCreatedBy] [uniqueidentifier] NOT NULL,\r\n" +
            "\t[TasvCreatedDate] [nvarchar](10) NOT NULL,\r\n" +
            "\t[TasvUpdatedBy] [uniqueidentifier] NULL,\r\n" +
            "\t[TasvUpdatedDate] [nvarchar](10) NULL,\r\n" +
            " CONSTRAINT [PK_TasvKartkhan] PRIMARY KEY CLUSTERED\r\n" +
            "(\r\n" +
            "\t[GTasvID] ASC\r\n" +
            ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
            ") ON [PRIMARY]";
            ExecuteCommand(command);

            // New rows get a fresh GUID key and a price of 0 when those columns are not given.
            command = "ALTER TABLE [dbo].[TasvKartkhan] ADD  CONSTRAINT [DF_TasvKartkhan_GTasvID]  DEFAULT (newid()) FOR [GTasvID]\r\n" +
            "ALTER TABLE [dbo].[TasvKartkhan] ADD  CONSTRAINT [DF_TasvKartkhan_TasvPrice]  DEFAULT ((0)) FOR [TasvPrice]";
            ExecuteCommand(command);

            // This is a stub procedure, so the following ALTER always has a target.
            command = "CREATE PROCEDURE [dbo].[usp_TasvKartkhanUpsert]\r\n" +
            "AS\r\n" +
            "SELECT 1 AS ID";
            ExecuteCommand(command);

            // An all-zero GUID means "insert". A new key and the next settlement number are then
            // made here, and any TasvNo the caller sends is ignored. The number is the highest
            // existing TasvNo plus one, padded to six digits: a maximum of 41 gives '00000' + '42'
            // = '0000042', and RIGHT(…, 6) turns that into '000042'. An empty table starts at
            // '000001'. Every stored TasvNo must convert to BIGINT, or the insert fails.
            command = "ALTER PROCEDURE [dbo].[usp_TasvKartkhanUpsert]\r\n" +
            "(\r\n" +
            "\t@GTasvID uniqueidentifier,\r\n" +
            "\t@TasvNo nvarchar(10),\r\n" +
            "\t@AtfNo nvarchar(10),\r\n" +
            "\t@FinancialYear int,\r\n" +
            "\t@TasvDate nvarchar(10),\r\n" +
            "\t@GKartkhanID uniqueidentifier,\r\n" +
            "\t@TasvPrice decimal(18, 0),\r\n" +
            "\t@TasvDescription nvarchar(150),\r\n" +
            "\t@TasvCreatedBy uniqueidentifier,\r\n" +
            "\t@TasvCreatedDate nvarchar(10),\r\n" +
            "\t@TasvUpdatedBy uniqueidentifier,\r\n" +
            "\t@TasvUpdatedDate nvarchar(10)\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "BEGIN\r\n" +
            "\tIF @GTasvID = '00000000-0000-0000-0000-000000000000'\r\n" +
            "\tBEGIN\r\n" +
            "\t\tSET @GTasvID = NEWID()\r\n" +
            "\t\tSET @TasvNo = (SELECT RIGHT('00000' + CAST(ISNULL(MAX(CAST(TasvNo AS BIGINT)), 0) + 1 AS NVARCHAR(10)), 6) FROM dbo.TasvKartkhan)\r\n" +
            "\t\tINSERT INTO dbo.TasvKartkhan\r\n" +
            "\t\t\t   (GTasvID, TasvNo, AtfNo, FinancialYear, TasvDate, GKartkhanID, TasvPrice, TasvDescription, TasvCreatedBy, TasvCreatedDate)\r\n" +
            "\t\tVALUES (@GTasvID, @TasvNo, @AtfNo, @FinancialYear, @TasvDate, @GKartkhanID, @TasvPrice, @TasvDescription, @TasvCreatedBy, @TasvCreatedDate)\r\n" +
            "\tEND\r\n" +
            "\tELSE\r\n" +
            "\tBEGIN\r\n" +
            "\t\tUPDATE dbo.TasvKartkhan SET\r\n" +
            "\t\t\tAtfNo = @AtfNo,\r\n" +
            "\t\t\tTasvDate = @TasvDate,\r\n" +
            "\t\t\tGKartkhanID = @GKartkhanID,\r\n" +
            "\t\t\tTasvPrice = @TasvPrice,\r\n" +
            "\t\t\tTasvDescription = @TasvDescription,\r\n" +
            "\t\t\tTasvUpdatedBy = @TasvUpdatedBy,\r\n" +
            "\t\t\tTasvUpdatedDate = @TasvUpdatedDate\r\n" +
            "\t\tWHERE GTasvID = @GTasvID\r\n" +
            "\tEND\r\n" +
            "\tSELECT @GTasvID AS GTasvID\r\n" +
            "END";
            ExecuteCommand(command);

            // This placeholder lets the ALTER below run against an existing view or a new one.
            command = "CREATE VIEW [dbo].[View_TasvKartkhan] AS SELECT 1 AS ID";
            ExecuteCommand(command);

            // The join to the creating user is an inner join, so a settlement whose creator has
            // no TUA_User row is left out of this view. tblSanad and the updating user are outer
            // joins, since the upsert never sets GSanadID.
            command = "ALTER VIEW [dbo].[View_TasvKartkhan]\r\n" +
            "AS\r\n" +
            "SELECT TKK.GTasvID, TKK.TasvNo, TKK.AtfNo, TKK.FinancialYear, TKK.TasvDate, TKK.GKartkhanID, DKK.TerminalNo, DKK.KartKhanName, TKK.TasvPrice, TKK.TasvDescription, TKK.GSanadID,\r\n" +
            "\tSnd.SanadNo, TKK.TasvCreatedBy, Cr.uName AS TasvCreatedByName, TKK.TasvCreatedDate, TKK.TasvUpdatedBy, Lu.uName AS TasvUpdatedByName, TKK.TasvUpdatedDate\r\n" +
            "FROM   dbo.TasvKartkhan AS TKK INNER JOIN\r\n" +
            "    dbo.DefineKartKhan AS DKK ON TKK.GKartkhanID = DKK.GKartKhanID LEFT OUTER JOIN\r\n" +
            "    dbo.tblSanad AS Snd ON TKK.GSanadID = Snd.GSanadID INNER JOIN\r\n" +
            "    dbo.TUA_User AS Cr ON TKK.TasvCreatedBy = Cr.GuCode LEFT OUTER JOIN\r\n" +
            "    dbo.TUA_User AS Lu ON TKK.TasvUpdatedBy = Lu.GuCode";
            ExecuteCommand(command);
        }

        /// <summary>
        /// This creates the settlement detail lines, their lookup view and the insert procedure.
        /// </summary>
        private void TasvieKartkhanDetail()
        {
            // The detail rows point at a settlement through TasvKartkhanID. The account and all
            // three detail levels are required.
            string command = "CREATE TABLE [dbo].[TasvKartkhanDetail](\r\n" +
            "\t[GTasvKartkhanDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
            "\t[TasvKartkhanDetailID] [bigint] IDENTITY(1,1) NOT NULL,\r\n" +
            "\t[TasvKartkhanID] [uniqueidentifier] NOT NULL,\r\n" +
            "\t[GAccID] [uniqueidentifier] NOT NULL,\r\n" +
            "\t[GSubDetailID] [uniqueidentifier] NOT NULL,\r\n" +
            "\t[GSubDetailID5] [uniqueidentifier] NOT NULL,\r\n" +
            "\t[GSubDetailID6] [uniqueidentifier] NOT NULL,\r\n" +
            "\t[Price] [decimal](18, 0) NOT NULL,\r\n" +
            "\t[Description] [nvarchar](1000) NULL,\r\n" +
            " CONSTRAINT [PK_TasvKartkhanDetail] PRIMARY KEY CLUSTERED\r\n" +
            "(\r\n" +
            "\t[GTasvKartkhanDetailID] ASC\r\n" +
            ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
            ") ON [PRIMARY]";
            ExecuteCommand(command);

            // With this default, inserts may leave out the key and still get a new GUID.
            command = "ALTER TABLE [dbo].[TasvKartkhanDetail] ADD CONSTRAINT [DF_TasvKartkhanDetail_GTasvKartkhanDetailID]  DEFAULT (newid()) FOR [GTasvKartkhanDetailID]";
            ExecuteCommand(command);

            // This is a temporary body that the ALTER below replaces.
            command = "CREATE VIEW [dbo].[View_TasvKartkhanDetail]\r\n" +
            "AS\r\n" +
            "SELECT *\r\n" +
            "FROM  dbo.TasvKartkhanDetail";
            ExecuteCommand(command);

            // All lookups are outer joins, so every detail row appears even when its account or
            // detail codes have no match.
            command = "ALTER VIEW [dbo].[View_TasvKartkhanDetail]\r\n" +
            "AS\r\n" +
            "SELECT TKD.GTasvKartkhanDetailID, TKD.TasvKartkhanDetailID, TKD.TasvKartkhanID, TKD.GAccID, TKD.[Description], TKD.GSubDetailID, TKD.GSubDetailID5, TKD.GSubDetailID6,\r\n" +
            "    TKD.Price, Cdi.AccCode, Cdi.AccName, SDtl4.SubDetailName, SDtl4.SubDetailCode, SDtl5.SubDetailName AS SubDetailName5, SDtl5.SubDetailCode AS SubDetailCode5,\r\n" +
            "    SDtl6.SubDetailName AS SubDetailName6, SDtl6.SubDetailCode AS SubDetailCode6\r\n" +
            "FROM  dbo.TasvKartkhanDetail AS TKD LEFT OUTER JOIN\r\n" +
            "    dbo.tblCoding AS Cdi ON TKD.GAccID = Cdi.GAccID LEFT OUTER JOIN\r\n" +
            "    dbo.tblSubDetailGroup AS SDtl4 ON TKD.GSubDetailID = SDtl4.GSubDetailID LEFT OUTER JOIN\r\n" +
            "    dbo.tblSubDetailGroup AS SDtl5 ON TKD.GSubDetailID5 = SDtl5.GSubDetailID LEFT OUTER JOIN\r\n" +
            "    dbo.tblSubDetailGroup AS SDtl6 ON TKD.GSubDetailID6 = SDtl6.GSubDetailID";
            ExecuteCommand(command);

            // This is a temporary body that the ALTER below replaces.
            command = "CREATE PROCEDURE [dbo].[usp_TasvKartkhanDetailInsert]\r\n" +
            "AS\r\n" +
            "SELECT *\r\n" +
            "FROM  dbo.TasvKartkhanDetail";
            ExecuteCommand(command);

            // Each call inserts a new detail row under a fresh GUID and returns it as a one-row
            // result. NOCOUNT keeps the row-count message from coming before that result.
            command = "ALTER PROCEDURE [dbo].[usp_TasvKartkhanDetailInsert]\r\n" +
            "(\r\n" +
            "    @TasvKartkhanID uniqueidentifier,\r\n" +
            "    @GAccID uniqueidentifier,\r\n" +
            "    @Description nvarchar(1000),\r\n" +
            "    @GSubDetailID uniqueidentifier,\r\n" +
            "    @GSubDetailID5 uniqueidentifier,\r\n" +
            "    @GSubDetailID6 uniqueidentifier,\r\n" +
            "    @Price decimal(18, 0)\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "Declare @GTasvKartkhanDetailID uniqueidentifier\r\n" +
            "Set @GTasvKartkhanDetailID = NEWID()\r\n" +
            "INSERT INTO [TasvKartkhanDetail] (\r\n" +
            "    [GTasvKartkhanDetailID],\r\n" +
            "    [TasvKartkhanID],\r\n" +
            "    [GAccID],\r\n" +
            "    [Description],\r\n" +
            "    [GSubDetailID],\r\n" +
            "    [GSubDetailID5],\r\n" +
            "    [GSubDetailID6],\r\n" +
            "    [Price]\r\n" +
            ") VALUES (\r\n" +
            "    @GTasvKartkhanDetailID,\r\n" +
            "    @TasvKartkhanID,\r\n" +
            "    @GAccID,\r\n" +
            "    @Description,\r\n" +
            "    @GSubDetailID,\r\n" +
            "    @GSubDetailID5,\r\n" +
            "    @GSubDetailID6,\r\n" +
            "    @Price\r\n" +
            ")\r\n" +
            "SELECT @GTasvKartkhanDetailID AS GTasvKartkhanDetailID";
            ExecuteCommand(command);
        }

        /// <summary>
        /// This creates the bank transaction table, its upsert procedure and its view.
        /// </summary>
        private void BankTrans()
        {
            string command = "CREATE TABLE [dbo].[BankTrans](\r\n" +
            "\t[GBankTransID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
            "\t[BankTransNo] [nvarchar](10) NOT NULL,\r\n" +
            "\t[AtfNo] [nvarchar](10) NOT NULL,\r\n" +
            "\t[FinancialYear] [int] NOT NULL,\r\n" +
            "\t[BankTransDate] [nvarchar](10) NOT NULL,\r\n" +
            "\t[GAccountID] [uniqueidentifier] NOT NULL,\r\n" +
            "\t[BankTransDesc] [nvarchar](150) NOT NULL,\r\n" +
            "\t[BankTransCreatedBy] [uniqueidentifier] NOT NULL,\r\n" +
            "\t[BankTransCreatedDate] [nvarchar](10) NOT NULL,\r\n" +
            "\t[BankTransUpdatedBy] [uniqueidentifier] NULL,\r\n" +
            "\t[BankTransUpdatedDate] [nvarchar](10) NULL,\r\n" +
            " CONSTRAINT [PK_BankTrans] PRIMARY KEY CLUSTERED\r\n" +
            "(\r\n" +
            "\t[GBankTransID] ASC\r\n" +
            ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
            ") ON [PRIMARY]";
            ExecuteCommand(command);

            // New rows get a fresh GUID key when none is given.
            command = "ALTER TABLE [dbo].[BankTrans] ADD  CONSTRAINT [DF_BankTrans_GBankTransID]  DEFAULT (newid()) FOR [GBankTransID]\r\n" +
            "IF COL_LENGTH('dbo.BankTrans', 'BankTransPrice') IS NOT NULL\r\n" +
            "ALTER TABLE [dbo].[BankTrans] ADD  CONSTRAINT [DF_BankTrans_BankTransPrice]  DEFAULT ((0)) FOR [BankTransPrice]";
            ExecuteCommand(command);

            // This is a stub procedure, so the following ALTER always has a target.
            command = "CREATE PROCEDURE [dbo].[usp_BankTransUpsert]\r\n" +
            "AS\r\n" +
            "SELECT 1 AS ID";
            ExecuteCommand(command);

            // This follows the same rules as the settlement upsert. An all-zero GUID inserts a row
            // with a new key and the next six-digit BankTransNo, for example a maximum of 41 gives
            // '000042'. Any other GUID updates the row but keeps its number, year and creator.
            // Either path returns GBankTransID as a one-row result.
            command = "ALTER PROCEDURE [dbo].[usp_BankTransUpsert]\r\n" +
            "(\r\n" +
            "\t@GBankTransID uniqueidentifier,\r\n" +
            "\t@BankTransNo nvarchar(10),\r\n" +
            "\t@AtfNo nvarchar(10),\r\n" +
            "\t@FinancialYear int,\r\n" +
            "\t@BankTransDate nvarchar(10),\r\n" +
            "\t@GAccountID uniqueidentifier,\r\n" +
            "\t@BankTransDesc nvarchar(150),\r\n" +
            "\t@BankTransCreatedBy uniqueidentifier,\r\n" +
            "\t@BankTransCreatedDate nvarchar(10),\r\n" +
            "\t@BankTransUpdatedBy uniqueidentifier,\r\n" +
            "\t@BankTransUpdatedDate nvarchar(10)\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "BEGIN\r\n" +
            "\tIF @GBankTransID = '00000000-0000-0000-0000-000000000000'\r\n" +
            "\tBEGIN\r\n" +
            "\t\tSET @GBankTransID = NEWID()\r\n" +
            "\t\tSET @BankTransNo = (SELECT RIGHT('00000' + CAST(ISNULL(MAX(CAST(BankTransNo AS BIGINT)), 0) + 1 AS NVARCHAR(10)), 6) FROM dbo.BankTrans)\r\n" +
            "\t\tINSERT INTO dbo.BankTrans\r\n" +
            "\t\t\t   (GBankTransID, BankTransNo, AtfNo, FinancialYear, BankTransDate, GAccountId, BankTransDesc, BankTransCreatedBy, BankTransCreatedDate)\r\n" +
            "\t\tVALUES (@GBankTransID, @BankTransNo, @AtfNo, @FinancialYear, @BankTransDate, @GAccountId, @BankTransDesc, @BankTransCreatedBy, @BankTransCreatedDate)\r\n" +
            "\tEND\r\n" +
            "\tELSE\r\n" +
            "\tBEGIN\r\n" +
            "\t\tUPDATE dbo.BankTrans SET\r\n" +
            "\t\t\tAtfNo = @AtfNo,\r\n" +
            "\t\t\tBankTransDate = @BankTransDate,\r\n" +
            "\t\t\tGAccountId = @GAccountId,\r\n" +
            "\t\t\tBankTransDesc = @BankTransDesc,\r\n" +
            "\t\t\tBankTransUpdatedBy = @BankTransUpdatedBy,\r\n" +
            "\t\t\tBankTransUpdatedDate = @BankTransUpdatedDate\r\n" +
            "\t\tWHERE GBankTransID = @GBankTransID\r\n" +
            "\tEND\r\n" +
            "\tSELECT @GBankTransID AS GBankTransID\r\n" +
            "END";
            ExecuteCommand(command);

            // This placeholder lets the ALTER below run against an existing view or a new one.
            command = "CREATE VIEW [dbo].[View_BankTrans] AS SELECT 1 AS ID";
            ExecuteCommand(command);

            // A bank transaction appears here only if its account and its creating user both
            // exist. The updating user is optional.
            command = "ALTER VIEW [dbo].[View_BankTrans]\r\n" +
            "AS\r\n" +
            "SELECT TKK.GBankTransID, TKK.BankTransNo, TKK.AtfNo, TKK.FinancialYear, TKK.BankTransDate, TKK.GAccountID, DKK.AccountNo, DKK.AccountName, TKK.BankTransDesc,\r\n" +
            "\tTKK.BankTransCreatedBy, Cr.uName AS BankTransCreatedByName, TKK.BankTransCreatedDate, TKK.BankTransUpdatedBy, Lu.uName AS BankTransUpdatedByName, TKK.BankTransUpdatedDate\r\n" +
            "FROM dbo.BankTrans AS TKK INNER JOIN\r\n" +
            "    dbo.tblAccountNo AS DKK ON TKK.GAccountId = DKK.GAccountId INNER JOIN\r\n" +
            "    dbo.TUA_User AS Cr ON TKK.BankTransCreatedBy = Cr.GuCode LEFT OUTER JOIN\r\n" +
            "    dbo.TUA_User AS Lu ON TKK.BankTransUpdatedBy = Lu.GuCode";
            ExecuteCommand(command);
        }
    }
}
