/*
 * Builds parts of the database schema by composing T-SQL text and handing each statement or batch
 * to ExecuteCommand. The customer service methods create a status lookup with seeded rows, a
 * request table whose status column references it, a view joining requests to B2B users and
 * statuses, and small lookup tables; the card terminal methods create a terminal table, its
 * reporting view and a card payment table tied to both terminals and receipts. Order matters: a
 * table must exist before any foreign key or view names it. Some scripts guard creation with
 * OBJECT_ID or IF NOT EXISTS and can run repeatedly, while the rest issue plain CREATE and ALTER
 * statements.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
//========================سامانه درخواست خدمت مشتریان========================*/
        private void CRMReceptionB2B()
        {
            //ایجاد جدول وضعیت های پذیرش
            var commandString =
                $@"CREATE TABLE[dbo].[CRMReceptionStatus] (
                                    [ReceptionStatusID][int] IDENTITY(1, 1) NOT NULL,
                                    [GReceptionStatusID] [uniqueidentifier] ROWGUIDCOL NOT NULL,
	                                [ReceptionStatusCode][nvarchar] (10) NOT NULL,
                                    [ReceptionStatusDes] [nvarchar] (100) NOT NULL,
                                    [EndWorking] [bit] NOT NULL,
                                 CONSTRAINT[PK_CRMReceptionStatus] PRIMARY KEY CLUSTERED
                                (
                                    [GReceptionStatusID] ASC
                                ) ON[PRIMARY]
                                ) ON[PRIMARY] ";
            // ReceptionStatusID is an identity counter, but the primary key is the GUID column, so
            // the GUID is what CRMReceptionB2B references and what the seed rows below fix in
            // place.
            ExecuteCommand(commandString);
            // The default supplies a new GUID when an insert leaves GReceptionStatusID out; the
            // seed inserts below always give it explicitly, so every install shares the same
            // status keys.
            commandString =
                $@"ALTER TABLE [dbo].[CRMReceptionStatus] ADD  CONSTRAINT [DF_CRMReceptionStatus_GReceptionStatusID]  DEFAULT (newid()) FOR [GReceptionStatusID]";
            // Each seed row is guarded by IF NOT EXISTS on both its GUID and its code, so a second
            // run adds nothing; a row that has this GUID but a different code does not satisfy the
            // guard, and the insert then meets the primary key.
            ExecuteCommand(commandString);
            //=====================پیش نیاز
            commandString =
                @"if Not Exists (Select Top 1 1 From CRMReceptionStatus
				        Where GReceptionStatusID = '5632fd97-0c01-40f4-a575-f0ec03f95c96' And ReceptionStatusCode = '00001')
                    INSERT INTO [dbo].[CRMReceptionStatus]([GReceptionStatusID],[ReceptionStatusCode],[ReceptionStatusDes],[EndWorking])
                             VALUES ('5632fd97-0c01-40f4-a575-f0ec03f95c96' , '00001', N'ثبت شده', 0)  ";
            // Codes 00001 to 00005 are seeded with EndWorking = 0, and only 00006 and 00007 with
            // EndWorking = 1, so a request counts as finished only in those last two statuses.
            ExecuteCommand(commandString);
            //=====================پیش نیاز
            commandString =
                @"if Not Exists (Select Top 1 1 From CRMReceptionStatus
				        Where GReceptionStatusID = 'e47a182d-2f8f-45c8-8607-16bd096ba1f2' And ReceptionStatusCode = '00002')
                    INSERT INTO [dbo].[CRMReceptionStatus]([GReceptionStatusID],[ReceptionStatusCode],[ReceptionStatusDes],[EndWorking])
                             VALUES ('e47a182d-2f8f-45c8-8607-16bd096ba1f2' , '00002', N'دریافت توسط شرکت', 0)  ";
            ExecuteCommand(commandString);
            //=====================پیش نیاز
            commandString =
                @"if Not Exists (Select Top 1 1 From CRMReceptionStatus
				        Where GReceptionStatusID = '1e8e63ad-18dd-4924-a6d9-6924b00b91d8' And ReceptionStatusCode = '00003')
                    INSERT INTO [dbo].[CRMReceptionStatus]([GReceptionStatusID],[ReceptionStatusCode],[ReceptionStatusDes],[EndWorking])
                             VALUES ('1e8e63ad-18dd-4924-a6d9-6924b00b91d8' , '00003', N'ارجاع به تعمیرکار', 0)  ";
            ExecuteCommand(commandString);
            //=====================پیش نیاز
            commandString =
                @"if Not Exists (Select Top 1 1 From CRMReceptionStatus
				        Where GReceptionStatusID = '8b81962d-c029-489b-a204-6a8d1a6959bf' And ReceptionStatusCode = '00004')
                    INSERT INTO [dbo].[CRMReceptionStatus]([GReceptionStatusID],[ReceptionStatusCode],[ReceptionStatusDes],[EndWorking])
                             VALUES ('8b81962d-c029-489b-a204-6a8d1a6959bf' , '00004', N'در حال تعمیر', 0)  ";
            ExecuteCommand(commandString);
            //=====================پیش نیاز
            commandString =
                @"if Not Exists (Select Top 1 1 From CRMReceptionStatus
				        Where GReceptionStatusID = 'dbe43a5e-9a47-4e6e-b6e7-7bc5dc7c9925' And ReceptionStatusCode = '00005')
                    INSERT INTO [dbo].[CRMReceptionStatus]([GReceptionStatusID],[ReceptionStatusCode],[ReceptionStatusDes],[EndWorking])
                             VALUES ('dbe43a5e-9a47-4e6e-b6e7-7bc5dc7c9925' , '00005', N'منتظر تامین قطعات', 0)  ";
            ExecuteCommand(commandString);
            //=====================پیش نیاز
            commandString =
                @"if Not Exists (Select Top 1 1 From CRMReceptionStatus
				        Where GReceptionStatusID = 'dbcc21fa-0edc-4613-9721-0e089680f67d' And ReceptionStatusCode = '00006')
                    INSERT INTO [dbo].[CRMReceptionStatus]([GReceptionStatusID],[ReceptionStatusCode],[ReceptionStatusDes],[EndWorking])
                             VALUES ('dbcc21fa-0edc-4613-9721-0e089680f67d' , '00006', N'تعمیر شده', 1)  ";
            // This is the first seed row with EndWorking set to 1.
            ExecuteCommand(commandString);
            //=====================پیش نیاز
            commandString =
                @"if Not Exists (Select Top 1 1 From CRMReceptionStatus
				        Where GReceptionStatusID = '4e3a279e-ca07-4807-a20d-e219f5ce21a8' And ReceptionStatusCode = '00007')
                    INSERT INTO [dbo].[CRMReceptionStatus]([GReceptionStatusID],[ReceptionStatusCode],[ReceptionStatusDes],[EndWorking])
                             VALUES ('4e3a279e-ca07-4807-a20d-e219f5ce21a8' , '00007', N'غیر قابل تعمیر', 1)  ";
            // The last seeded status also ends work; any new status needs its own guarded insert
            // with a fresh GUID and the next code.
            ExecuteCommand(commandString);
            //ایجاد جدول درخواست های خدمت
            commandString =
                $@"CREATE TABLE [dbo].[CRMReceptionB2B](
	                                [CRMReceptionID] [int] IDENTITY(1,1) NOT NULL,
	                                [GCRMReceptionID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	                                [CRMReceptionNo] [nvarchar](10) NOT NULL,
	                                [CRMReceptionDate] [nvarchar](10) NOT NULL,
	                                [CRMReceptionTime] [nvarchar](5) NOT NULL,
	                                [CustomerName] [nvarchar](250) NOT NULL,
	                                [CustomerPhone] [nvarchar](50) NULL,
	                                [CustomerMobile] [nvarchar](50) NULL,
	                                [CustomerAddress] [nvarchar](500) NOT NULL,
	                                [GCRMReceptionStatusID] [uniqueidentifier] NOT NULL,
	                                [CRMReceptionDesc] [nvarchar](2000) NOT NULL,
	                                [GUserID] [uniqueidentifier] NOT NULL,
	                                [KalaName] [nvarchar](250) NULL,
	                                [KalaSerial] [nvarchar](50) NULL,
	                                [KalaPassword] [nvarchar](50) NULL,
	                                [MoshkelZaheri] [nvarchar](500) NULL,
	                                [MoshkelByMoshtari] [nvarchar](500) NULL,
                                 CONSTRAINT [PK_CRMReceptionB2B] PRIMARY KEY CLUSTERED
                                (
	                                [GCRMReceptionID] ASC
                                ) ON [PRIMARY]
                                ) ON [PRIMARY] ";
            // Request dates and times are stored as text, nvarchar(10) and nvarchar(5), so
            // filtering and sorting on them compare strings, not date values.
            ExecuteCommand(commandString);

            // Both this statement and the one at the next FilePath step add the same column to
            // CRMReceptionB2B.
            commandString =
                $@"ALTER TABLE[dbo].[CRMReceptionB2B] ADD FilePath [nvarchar](500) NULL ";
            ExecuteCommand(commandString);
            // Without this default an insert would have to supply GCRMReceptionID itself, since
            // the column is NOT NULL and is the clustered key.
            commandString =
                $@"ALTER TABLE [dbo].[CRMReceptionB2B] ADD CONSTRAINT[DF_CRMReceptionB2B_GCRMReceptionID]  DEFAULT(newid()) FOR[GCRMReceptionID]";
            ExecuteCommand(commandString);
            commandString =
                $@"ALTER TABLE [dbo].[CRMReceptionB2B] ADD [FilePath] [nvarchar](500) NULL";
            ExecuteCommand(commandString);
            // WITH CHECK makes SQL Server test rows already in the table when the key is added, so
            // it fails if any request points at a status GUID missing from CRMReceptionStatus;
            // this is why the status table and its seeds come first.
            commandString =
                $@"ALTER TABLE [dbo].[CRMReceptionB2B]  WITH CHECK ADD CONSTRAINT[FK_CRMReceptionB2B_CRMReceptionStatus] FOREIGN KEY([GCRMReceptionStatusID])
                        REFERENCES[dbo].[CRMReceptionStatus]([GReceptionStatusID]) ";
            ExecuteCommand(commandString);
            // Enabling the constraint here keeps it enforced for later inserts and updates of
            // GCRMReceptionStatusID.
            commandString =
                $@"ALTER TABLE [dbo].[CRMReceptionB2B] CHECK CONSTRAINT[FK_CRMReceptionB2B_CRMReceptionStatus]";
            ExecuteCommand(commandString);

            // Both joins are INNER, so a request whose GUserID has no TbUsersB2B row, or whose
            // status has no row, is left out of the view; TbUsersB2B must already exist when this
            // runs, and nothing in this method creates it.
            commandString =
                $@"CREATE VIEW [dbo].[View_CRMReceptionB2B]
                                    AS
                        SELECT        dbo.CRMReceptionB2B.*, dbo.TbUsersB2B.NickName, dbo.TbUsersB2B.FullName, dbo.CRMReceptionStatus.ReceptionStatusDes, dbo.CRMReceptionStatus.ReceptionStatusCode, dbo.CRMReceptionStatus.EndWorking
                        FROM            dbo.CRMReceptionB2B INNER JOIN
                                                 dbo.TbUsersB2B ON dbo.CRMReceptionB2B.GUserID = dbo.TbUsersB2B.GUserID INNER JOIN
                                                 dbo.CRMReceptionStatus ON dbo.CRMReceptionB2B.GCRMReceptionStatusID = dbo.CRMReceptionStatus.GReceptionStatusID";
            ExecuteCommand(commandString);
            //ایجاد جدول پذیرش به اپراتور
            commandString =
                $@"CREATE TABLE [dbo].[CRMReceptionToOper](
	                        [GCRMReceptionID] [uniqueidentifier] NULL,
	                        [Kind] [int] NULL,
	                        [GOperID] [uniqueidentifier] NULL
                        ) ON [PRIMARY] ";
            ExecuteCommand(commandString);
        }

        //============================CRMLavazemJanebi
        private void CRMLavazemJanebi()
        {
            // Creates a lookup of titles keyed by GUID; the key has no default, so every insert
            // must supply GLavazemJanebiID itself, and titles are limited to 50 characters.
            var commandString =
                $@"CREATE TABLE [dbo].[CRMLavazemJanebi](
	                                [GLavazemJanebiID] [uniqueidentifier] NOT NULL,
	                                [LavazemJanebiTitle] [nvarchar](50) NOT NULL,
                                 CONSTRAINT [PK_CRMLavazemJanebi] PRIMARY KEY CLUSTERED
                                (
	                                [GLavazemJanebiID] ASC
                                ) ON [PRIMARY]
                                ) ON [PRIMARY] ";
            ExecuteCommand(commandString);
        }

        //============================CRMMoshkelKala
        private void CRMMoshkelKala()
        {
            // Same shape as CRMLavazemJanebi: a caller-supplied GUID key with no default and a
            // 50-character title.
            var commandString =
                $@"CREATE TABLE [dbo].[CRMMoshkelKala](
									[GMoshkelKalaID] [uniqueidentifier] NOT NULL,
									[MoshkelKalaTitle] [nvarchar](50) NOT NULL,
								 CONSTRAINT [PK_CRMMoshkelKala] PRIMARY KEY CLUSTERED
								(
									[GMoshkelKalaID] ASC
								) ON [PRIMARY]
								) ON [PRIMARY] ";
            ExecuteCommand(commandString);
        }

        //============================CRMMoshkelZaheri
        private void CRMMoshkelZaheri()
        {
            // Lookup of titles with a caller-supplied GUID key; CRMReceptionB2B stores
            // MoshkelZaheri as free text of up to 500 characters rather than as a key into this
            // table.
            var commandString =
                $@"CREATE TABLE [dbo].[CRMMoshkelZaheri](
	                                [GMoshkelZaheriID] [uniqueidentifier] NOT NULL,
	                                [MoshkelZaheriTitle] [nvarchar](50) NOT NULL,
                                 CONSTRAINT [PK_CRMMoshkelZaheri] PRIMARY KEY CLUSTERED
                                (
	                                [GMoshkelZaheriID] ASC
                                ) ON [PRIMARY]
                                ) ON [PRIMARY] ";
            ExecuteCommand(commandString);
        }

        //============================TbUsersB2B
        private void TbUsersB2B()
        {
            // The key gets newid() by default and RegDate gets the current server time, so an
            // insert needs only Password, Mobile and IsModir; AnswerCount starts at 0.
            // View_CRMReceptionB2B reads NickName and FullName from this table through GUserID.
            var commandString =
                $@"CREATE TABLE [dbo].[TbUsersB2B](
	[GUserID] [uniqueidentifier] ROWGUIDCOL  DEFAULT (newid()) primary key NOT NULL,
	[NickName] [nvarchar](20) NULL,
	[Password] [varbinary](100) NOT NULL,
	[FullName] [nvarchar](50) NULL,
	[Email] [nvarchar](150) NULL,
	[Mobile] [nvarchar](50) NOT NULL,
	[IsModir] [bit] NOT NULL,
	[RegDate] [datetime] DEFAULT (getdate()) NOT NULL,
	[AnswerCount] [int]  DEFAULT ((0)) NOT NULL ,
	[SmsCodeVerify] [int] NULL,
	[ExpireFullAccessDate] [datetime] NULL,
	[sath] [tinyint] NULL,
	[GSubDetailID] [uniqueidentifier] NULL)";
            ExecuteCommand(commandString);
        }

        //کانال ارتباطی مشتری با سه نوع نامه
        private void CreateCustomerMessengerChannel(){
            // The OBJECT_ID check makes this safe to run again: the table is created only when it
            // is missing. Each customer has one row holding three channel slots, each a code and a
            // number.
            var commandString=@"
IF OBJECT_ID(N'dbo.tblCustomerMessengerChannel', N'U') IS NULL
BEGIN
    CREATE TABLE [dbo].[tblCustomerMessengerChannel]
    (
        [GCustomerID] UNIQUEIDENTIFIER NOT NULL,

        [Channel1] TINYINT NOT NULL
            CONSTRAINT [DF_CustomerMsg_Channel1] DEFAULT (0),
        [Number1] NVARCHAR(100) NULL,

        [Channel2] TINYINT NOT NULL
            CONSTRAINT [DF_CustomerMsg_Channel2] DEFAULT (0),
        [Number2] NVARCHAR(100) NULL,

        [Channel3] TINYINT NOT NULL
            CONSTRAINT [DF_CustomerMsg_Channel3] DEFAULT (0),
        [Number3] NVARCHAR(100) NULL,

        CONSTRAINT [PK_tblCustomerMessengerChannel]
            PRIMARY KEY CLUSTERED ([GCustomerID]),

        CONSTRAINT [CK_CustomerMsg_Channels]
            CHECK
            (
                [Channel1] BETWEEN 0 AND 6
                AND [Channel2] BETWEEN 0 AND 6
                AND [Channel3] BETWEEN 0 AND 6
            )
    );
END";

            // The CHECK constraint keeps every channel code between 0 and 6 and each defaults to
            // 0, while the Number columns stay nullable, so a slot can carry a code with no
            // number.
            ExecuteCommand(commandString);
        }

        /// <summary>
        /// The only public method in this set; per its own script comment it targets the central
        /// configuration database rather than a company database, and every table is guarded by
        /// OBJECT_ID so reruns leave existing tables and rows untouched.
        /// </summary>
        public void CreateTorrevanCentralMessengerTables(){
            // The outbox key (SourceDb, ActivityId, SlotNo) allows one row per activity and slot
            // for each source database, so a second insert for the same triple fails instead of
            // queuing a duplicate; ChannelCode and Number match the tinyint and nvarchar(100)
            // shapes of tblCustomerMessengerChannel. SendState and AttemptCount start at 0, and
            // every UpdatedUtc or ModifiedUtc default uses SYSUTCDATETIME, so times are UTC.
            var commandString = @"-- Execute ONLY inside CENTRAL Torrevan configuration DB (SQL Server 2014+).
-- Neither the encrypted sessions nor their master decryption key are removed/replaced.
IF OBJECT_ID(N'dbo.TorrevanMessengerSecureStore',N'U') IS NULL
BEGIN
 CREATE TABLE dbo.TorrevanMessengerSecureStore
 (
  StoreKey nvarchar(260) NOT NULL CONSTRAINT PK_TorrevanMessengerSecureStore PRIMARY KEY,
  EncryptedValue varbinary(max) NOT NULL,
  ModifiedUtc datetime2(3) NOT NULL CONSTRAINT DF_TorrevanMessengerSecureStore_Date DEFAULT SYSUTCDATETIME()
 );
END;
IF OBJECT_ID(N'dbo.TorrevanMessengerOutbox',N'U') IS NULL
BEGIN
 CREATE TABLE dbo.TorrevanMessengerOutbox
 (
  SourceDb sysname NOT NULL,
  ActivityId uniqueidentifier NOT NULL,
  SlotNo tinyint NOT NULL,
  ChannelCode tinyint NOT NULL,
  Number nvarchar(100) NOT NULL,
  SendState tinyint NOT NULL CONSTRAINT DF_TorrevanMessengerOutbox_State DEFAULT(0),
  AttemptCount int NOT NULL CONSTRAINT DF_TorrevanMessengerOutbox_Attempt DEFAULT(0),
  NextRetryUtc datetime2(3) NULL,
  ResultText nvarchar(2000) NULL,
  UpdatedUtc datetime2(3) NOT NULL CONSTRAINT DF_TorrevanMessengerOutbox_Update DEFAULT SYSUTCDATETIME(),
  CONSTRAINT PK_TorrevanMessengerOutbox PRIMARY KEY (SourceDb,ActivityId,SlotNo)
 );
END;
IF OBJECT_ID(N'dbo.TorrevanMessengerChannelHealth',N'U') IS NULL
BEGIN
 CREATE TABLE dbo.TorrevanMessengerChannelHealth
 (
  ChannelName nvarchar(20) NOT NULL CONSTRAINT PK_TorrevanMessengerChannelHealth PRIMARY KEY,
  StateCode tinyint NOT NULL,
  Detail nvarchar(160) NOT NULL,
  UpdatedUtc datetime2(3) NOT NULL CONSTRAINT DF_TorrevanMessengerChannelHealth_Updated DEFAULT SYSUTCDATETIME()
 );
END;
IF OBJECT_ID(N'dbo.TorrevanMessengerSessionCheck',N'U') IS NULL
BEGIN
 CREATE TABLE dbo.TorrevanMessengerSessionCheck
 (
  ChannelName nvarchar(20) NOT NULL CONSTRAINT PK_TorrevanMessengerSessionCheck PRIMARY KEY,
  VerifiedUtc datetime2(3) NOT NULL,
  Detail nvarchar(160) NOT NULL
 );
END;";
            // All four CREATE TABLE blocks travel as one batch, so each table is checked and
            // created independently inside a single ExecuteCommand call.
            ExecuteCommand(commandString);
        }

        /// <summary>
        /// Creates a scalar function that spells a BIGINT in Persian words, building the result
        /// from the largest group down to the units.
        /// </summary>
        private void NumberToWordsFa(){
            // Table variables hold the words for 1 to 19, the tens and the hundreds. The number is
            // peeled off by billions, millions, thousands, hundreds and tens, and each group above
            // a hundred recurses for its count, so recursion only ever sees positive values and
            // the zero word appears only for a top-level 0. Between parts ' و ' is added only when
            // a remainder is left. Example 1250: the thousands branch sees 1250 < 2000 and writes
            // the thousand word with no count, leaving 250; ' و ' is added, then the 200 name,
            // leaving 50; ' و ' is added, then the 50 name, and the remainder 0 ends the build.
            var commandString=@"CREATE FUNCTION dbo.NumberToWordsFa(@Number BIGINT)
RETURNS NVARCHAR(1000)
AS
BEGIN
    DECLARE @Result NVARCHAR(1000) = ''
    DECLARE @Units TABLE (Value INT, Name NVARCHAR(20))
    DECLARE @Tens TABLE (Value INT, Name NVARCHAR(20))
    DECLARE @Hndrd TABLE (Value INT, Name NVARCHAR(20))
    -- واحدها
    INSERT INTO @Units VALUES
    (1, N'یک'), (2, N'دو'), (3, N'سه'), (4, N'چهار'), (5, N'پنج'),
    (6, N'شش'), (7, N'هفت'), (8, N'هشت'), (9, N'نه'),
    (10, N'ده'), (11, N'یازده'), (12, N'دوازده'), (13, N'سیزده'),
    (14, N'چهارده'), (15, N'پانزده'), (16, N'شانزده'), (17, N'هفده'),
    (18, N'هجده'), (19, N'نوزده')
    -- دهگان
    INSERT INTO @Tens VALUES
    (20, N'بیست'), (30, N'سی'), (40, N'چهل'), (50, N'پنجاه'),
    (60, N'شصت'), (70, N'هفتاد'), (80, N'هشتاد'), (90, N'نود')
    -- صدکان
    INSERT INTO @Hndrd VALUES
    (100, N'صد'), (200, N'دویست'), (300, N'سیصد'), (400, N'چهارصد'), (500, N'پانصد'),
    (600, N'ششصد'), (700, N'هفتصد'), (800, N'هشتصد'), (900, N'نهصد')
    IF @Number = 0
        RETURN N'صفر'
    IF @Number < 0
        RETURN N'منفی ' + dbo.NumberToWordsFa(-@Number)
    -- میلیارد
    IF @Number >= 1000000000
    BEGIN
        SET @Result = dbo.NumberToWordsFa(@Number / 1000000000) + N' میلیارد'
        SET @Number = @Number % 1000000000
        IF @Number > 0
            SET @Result = @Result + N' و '
    END
    -- میلیون
    IF @Number >= 1000000
    BEGIN
        SET @Result = @Result + dbo.NumberToWordsFa(@Number / 1000000) + N' میلیون'
        SET @Number = @Number % 1000000
        IF @Number > 0
            SET @Result = @Result + N' و '
    END
    -- هزار
    IF @Number >= 1000
    BEGIN
        IF @Number >= 2000
            SET @Result = @Result + dbo.NumberToWordsFa(@Number / 1000) + N' هزار'
        ELSE
            SET @Result = @Result + N'هزار'
        SET @Number = @Number % 1000
        IF @Number > 0
            SET @Result = @Result + N' و '
    END
    -- صد
    IF @Number >= 100
    BEGIN
        SET @Result = @Result + (SELECT Name FROM @Hndrd WHERE Value = (@Number / 100) * 100)
        SET @Number = @Number % 100
        IF @Number > 0
            SET @Result = @Result + N' و '
    END
    -- اعداد 20 تا 99
    IF @Number >= 20
    BEGIN
        SET @Result = @Result + (SELECT Name FROM @Tens WHERE Value = (@Number / 10) * 10)
        SET @Number = @Number % 10
        IF @Number > 0
            SET @Result = @Result + N' و '
    END
    -- اعداد 1 تا 19
    IF @Number > 0
    BEGIN
        SET @Result = @Result + (SELECT Name FROM @Units WHERE Value = @Number)
    END
    RETURN @Result
END";
            // Billions and millions always write their count first, even when the count is one,
            // while thousands from 1000 to 1999 drop it; negatives get a prefix and recurse on the
            // absolute value.
            ExecuteCommand(commandString);
        }

        /// <summary>
        /// Creates the card terminal table and View_Kartkhan; each later ALTER assumes the earlier
        /// steps have already run.
        /// </summary>
        private void KartKhan(){
            // The clustered key is the GUID GKartKhanID; KartKhanID is only an identity counter.
            // Account and tafzil links are nullable GUIDs that the view resolves by LEFT joins.
            var commandString=@"CREATE TABLE [dbo].[DefineKartKhan](
	[KartKhanID] [int] IDENTITY(1,1) NOT NULL,
	[TerminalNo] [nvarchar](20) NOT NULL,
	[KartKhanName] [nvarchar](50) NOT NULL,
	[GKartKhanID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GAccID] [uniqueidentifier] NULL,
	[GTafzilID] [uniqueidentifier] NULL,
	[GTafzilID5] [uniqueidentifier] NULL,
	[GTafzilID6] [uniqueidentifier] NULL,
	[GAccountID] [uniqueidentifier] NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[CreatedBy] [uniqueidentifier] NULL,
	[LastUpdatedBy] [uniqueidentifier] NULL,
	[IsActive] [bit] NULL,
	[IsDeleted] [bit] NULL,
	[DeletedBy] [uniqueidentifier] NULL,
	[DeletedDate] [uniqueidentifier] NULL,
    CONSTRAINT [PK_KartKhan] PRIMARY KEY CLUSTERED
(
	[GKartKhanID] ASC
) ON [PRIMARY]
) ON [PRIMARY] ";
// Without the following default an insert would have to supply GKartKhanID, since it is NOT NULL.
ExecuteCommand(commandString);
        commandString=@"ALTER TABLE [dbo].[DefineKartKhan] ADD  CONSTRAINT [DF_KartKhan_GKartKhanID]  DEFAULT (newid()) FOR [GKartKhanID]";
ExecuteCommand(commandString);
		// TerminalNo is already a NOT NULL column in the CREATE TABLE above.
		commandString=@"ALTER TABLE [dbo].[DefineKartKhan] ADD TerminalNo [nvarchar](20) NOT NULL";
ExecuteCommand(commandString);
		// DeletedDate is created as uniqueidentifier and changed here to nvarchar(10), the same
		// type as CreatedDate and LastUpdatedDate.
		commandString=@"ALTER TABLE [dbo].[DefineKartKhan] ALTER COLUMN [DeletedDate] [nvarchar](10) NULL";
ExecuteCommand(commandString);
        // Adding a NOT NULL column with a default fills every existing terminal row with 6, so the
        // statement succeeds on a table that already holds data.
        commandString=@"ALTER TABLE dbo.DefineKartKhan ADD PosBankId int NOT NULL CONSTRAINT DF_DefineKartKhan_PosBankId DEFAULT 6";
        ExecuteCommand(commandString);
        // Connection settings are all nullable, so terminals defined before these columns existed
        // keep working rows with no port, baud rate or address.
        commandString=@"ALTER TABLE dbo.DefineKartKhan ADD
	CommunicationType nvarchar(10) NULL,
	SwitchData nvarchar(100) NULL,
	SerialPortName nvarchar(10) NULL,
	Baudrate int NULL,
	TCPPosIP nvarchar(50) NULL,
	TCPPort int NULL";
        ExecuteCommand(commandString);

		// A one-column placeholder view is created first so the ALTER VIEW below can carry the
		// full definition; changes to the view are made in that ALTER text.
		commandString=@"CREATE VIEW [dbo].[View_Kartkhan] AS SELECT 1 AS ID ";
ExecuteCommand(commandString);

		// Every join is LEFT OUTER, so a terminal with no account, coding or tafzil row still
		// appears with NULL names. tblSubDetailGroup is joined three times under different
		// aliases, one for each tafzil column. The WHERE clause treats a NULL IsDeleted as not
		// deleted, so only rows with IsDeleted = 1 are hidden.
		commandString=@"ALTER VIEW [dbo].[View_Kartkhan]
AS
SELECT DKK.KartKhanID, Dkk.TerminalNo, DKK.KartKhanName, DKK.GKartKhanID, DKK.GCompanyID, DKK.GAccID, DKK.GTafzilID, DKK.GTafzilID5, DKK.GTafzilID6,
    DKK.GAccountID, DKK.CreatedDate, DKK.LastUpdatedDate, DKK.CreatedBy,     DKK.LastUpdatedBy, DKK.IsActive, DKK.IsDeleted, DKK.DeletedBy, DKK.DeletedDate,
    dbo.tblAccountNo.AccountNo, dbo.tblAccountNo.AccountName, dbo.tblCoding.AccCode, dbo.tblCoding.AccName, Sdtl.SubDetailCode AS TafzilCode,
    Sdtl.SubDetailName AS TafzilName, Sdtl5.SubDetailCode AS TafzilCode5, Sdtl5.SubDetailName AS TafzilName5, Sdtl6.SubDetailCode AS TafzilCode6,
    Sdtl6.SubDetailName AS TafzilName6, DKK.CommunicationType, DKK.SwitchData, DKK.SerialPortName, DKK.Baudrate, DKK.TCPPosIP, DKK.TCPPort, DKK.PosBankId
FROM dbo.DefineKartKhan AS DKK LEFT OUTER JOIN dbo.tblSubDetailGroup AS Sdtl ON Sdtl.GSubDetailID = DKK.GTafzilID LEFT OUTER JOIN
    dbo.tblCoding ON DKK.GAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN
    dbo.tblAccountNo ON DKK.GAccountID = dbo.tblAccountNo.GAccountId LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON DKK.GTafzilID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON DKK.GTafzilID6 = Sdtl6.GSubDetailID
WHERE ISNULL(IsDeleted, 0) = 0";
ExecuteCommand(commandString);
        }

        /// <summary>
        /// Creates the table linking a receipt in tblDaryaft to the card terminal that took the
        /// payment; DefineKartKhan and tblDaryaft must both exist first.
        /// </summary>
        private void DaryaftKartKhan(){
            // KartkhanPrice is decimal(18, 0), so amounts hold no fractional part; CardNo, TransNo
            // and TransDate are kept as text.
            var commandString=@"CREATE TABLE [dbo].[DaryaftKartKhan](
	[DaryaftKartKhanId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GDaryaftId] [uniqueidentifier] NOT NULL,
	[GKartKhanID] [uniqueidentifier] NOT NULL,
	[CardNo] [nvarchar](20) NOT NULL,
	[TransNo] [nvarchar](50) NOT NULL,
	[TransDate] [nvarchar](50) NOT NULL,
	[KartkhanPrice] [decimal](18, 0) NOT NULL,
 CONSTRAINT [PK_DaryaftKartKhan] PRIMARY KEY CLUSTERED
(
	[DaryaftKartKhanId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
ExecuteCommand(commandString);
		// One batch adds the key default and both foreign keys. Deleting a tblDaryaft row cascades
		// and removes its card rows, while the key to DefineKartKhan has no cascade, so a terminal
		// that still has card payments cannot be deleted. WITH CHECK makes each key validate
		// existing rows when it is added.
		commandString=@"ALTER TABLE [dbo].[DaryaftKartKhan] ADD  CONSTRAINT [DF_DaryaftKartKhan_DaryaftKartKhanId]  DEFAULT (newid()) FOR [DaryaftKartKhanId]
ALTER TABLE [dbo].[DaryaftKartKhan]  WITH CHECK ADD  CONSTRAINT [FK_DaryaftKartKhan_DefineKartKhan] FOREIGN KEY([GKartKhanID])
REFERENCES [dbo].[DefineKartKhan] ([GKartKhanID])
ALTER TABLE [dbo].[DaryaftKartKhan] CHECK CONSTRAINT [FK_DaryaftKartKhan_DefineKartKhan]
ALTER TABLE [dbo].[DaryaftKartKhan]  WITH CHECK ADD  CONSTRAINT [FK_DaryaftKartKhan_tblDaryaft] FOREIGN KEY([GDaryaftId])
REFERENCES [dbo].[tblDaryaft] ([GDaryaftID])
ON DELETE CASCADE
ALTER TABLE [dbo].[DaryaftKartKhan] CHECK CONSTRAINT [FK_DaryaftKartKhan_tblDaryaft]";
ExecuteCommand(commandString);
        }
    }
}
