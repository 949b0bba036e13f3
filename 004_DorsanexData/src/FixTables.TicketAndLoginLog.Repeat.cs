/*
 * Upgrades an existing SQL Server schema by sending DDL text through ExecuteCommand, one batch per
 * call. Alter_TblStoreSyncSetting adds nullable GBranchID and GInvID columns to StoreSyncSetting
 * and then rewrites the three stored procedures that use that table, so the columns must exist
 * before those procedures are altered. Ticket and LoginLog create tables along with their defaults
 * and keys. PublicFunctions installs Num_ToWords and grants it to PUBLIC. The methods share no
 * state other than the database, but the statements inside each method must run in the order
 * written.
 */
using System.Data.SqlClient;
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region  Tables

        //فعال
        #region StoreSyncSetting


        private void Alter_TblStoreSyncSetting()
        {
            #region Alter_Tables

            // Both columns are NULL, so the ALTER works on a table that already has rows without
            // needing a default value.
            string sq = @"
ALTER TABLE dbo.StoreSyncSetting ADD
	GBranchID uniqueidentifier NULL,
	GInvID uniqueidentifier NULL ";
            ExecuteCommand(sq);

            #endregion

            #region Alter_Procedures

            // Acts as a single-row upsert. When StoreSyncSetting is empty, it inserts one row with
            // a fresh NEWID key. Otherwise its UPDATE has no WHERE, so it overwrites every row
            // with the given values.
            sq = @"ALTER PROCEDURE [dbo].[usp_StoreSyncSettingInsert] (
	@GBankID uniqueidentifier,
	@MDaryaftGAccID uniqueidentifier,
	@MPishDaryaftGAccID uniqueidentifier,
	@GCustomerID uniqueidentifier,
	@GBranchID uniqueidentifier,
	@GInvID uniqueidentifier,
    @SiteAddress nvarchar(100)
)
AS
SET NOCOUNT ON
DECLARE @GStoreSyncSettingID uniqueidentifier
SET @GStoreSyncSettingID = NEWID()
IF NOT EXISTS (SELECT TOP 1 1 FROM StoreSyncSetting)
BEGIN
    INSERT INTO [StoreSyncSetting] (
	    [GStoreSyncSettingID],
	    [GBankID],
	    [MDaryaftGAccID],
	    [MPishDaryaftGAccID],
	    [GCustomerID],
	    [GBranchID],
	    [GInvID],
        [SiteAddress]
    ) VALUES (
	    @GStoreSyncSettingID,
	    @GBankID,
	    @MDaryaftGAccID,
	    @MPishDaryaftGAccID,
	    @GCustomerID,
	    @GBranchID,
	    @GInvID,
        @SiteAddress
    )
END
ELSE
BEGIN
    UPDATE
	    [StoreSyncSetting]
    SET
	    [GBankID] = @GBankID,
	    [MDaryaftGAccID] = @MDaryaftGAccID,
	    [MPishDaryaftGAccID] = @MPishDaryaftGAccID,
	    [GCustomerID] = @GCustomerID,
	    [GBranchID] = @GBranchID,
	    [GInvID] = @GInvID,
        [SiteAddress] = @SiteAddress
END";
            ExecuteCommand(sq);

            // LEFT OUTER JOINs keep the settings row even when the bank account, ledger accounts
            // or customer it points to are missing; their code and name columns then come back
            // null. GBranchID and GInvID are returned as raw keys without a join.
            sq = @"ALTER PROCEDURE [dbo].[usp_StoreSyncSettingSelect] (
	@GStoreSyncSettingID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT     dbo.StoreSyncSetting.GStoreSyncSettingID, dbo.StoreSyncSetting.GBankID,dbo.StoreSyncSetting.GBranchID,
	    dbo.StoreSyncSetting.GInvID, dbo.tblAccountNo.AccountNo, dbo.tblAccountNo.AccountName,
          dbo.StoreSyncSetting.MDaryaftGAccID, MDaryaft.AccCode AS MDaryaftAccCode, MDaryaft.AccName AS MDaryaftAccName, dbo.StoreSyncSetting.MPishDaryaftGAccID,
          MPishDaryaft.AccCode AS MPishDaryaftAccCode, MPishDaryaft.AccName AS MPishDaryaftAccName, dbo.StoreSyncSetting.GCustomerID, dbo.tblCustomer.CustNo,
          dbo.tblCustomer.CustName, dbo.StoreSyncSetting.SiteAddress
FROM  dbo.StoreSyncSetting LEFT OUTER JOIN
          dbo.tblAccountNo ON dbo.StoreSyncSetting.GBankID = dbo.tblAccountNo.GAccountId LEFT OUTER JOIN
          dbo.tblCoding AS MDaryaft ON MDaryaft.GAccID = dbo.StoreSyncSetting.MDaryaftGAccID LEFT OUTER JOIN
          dbo.tblCustomer ON dbo.StoreSyncSetting.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
          dbo.tblCoding AS MPishDaryaft ON dbo.StoreSyncSetting.MPishDaryaftGAccID = MPishDaryaft.GAccID";
            ExecuteCommand(sq);

            // Same result shape as the single-row select, plus a LEFT OUTER JOIN to Branches on
            // GBranchID that adds BranchCode and BranchName. A missing branch gives nulls rather
            // than dropping the row.
            sq = @"ALTER PROCEDURE [dbo].[usp_StoreSyncSettingSelectAll] AS
SET NOCOUNT ON
SELECT  dbo.StoreSyncSetting.GStoreSyncSettingID, dbo.StoreSyncSetting.GBankID, dbo.StoreSyncSetting.GBranchID, dbo.StoreSyncSetting.GInvID,
        dbo.tblAccountNo.AccountNo, dbo.tblAccountNo.AccountName, dbo.StoreSyncSetting.MDaryaftGAccID, MDaryaft.AccCode AS MDaryaftAccCode,
        MDaryaft.AccName AS MDaryaftAccName, dbo.StoreSyncSetting.MPishDaryaftGAccID, MPishDaryaft.AccCode AS MPishDaryaftAccCode,
        MPishDaryaft.AccName AS MPishDaryaftAccName, dbo.StoreSyncSetting.GCustomerID, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName,
        dbo.StoreSyncSetting.SiteAddress, dbo.Branches.BranchCode, dbo.Branches.BranchName
FROM  dbo.StoreSyncSetting LEFT OUTER JOIN
        dbo.Branches ON dbo.StoreSyncSetting.GBranchID = dbo.Branches.GBranchId LEFT OUTER JOIN
        dbo.tblAccountNo ON dbo.StoreSyncSetting.GBankID = dbo.tblAccountNo.GAccountId LEFT OUTER JOIN
        dbo.tblCoding AS MDaryaft ON MDaryaft.GAccID = dbo.StoreSyncSetting.MDaryaftGAccID LEFT OUTER JOIN
        dbo.tblCustomer ON dbo.StoreSyncSetting.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
        dbo.tblCoding AS MPishDaryaft ON dbo.StoreSyncSetting.MPishDaryaftGAccID = MPishDaryaft.GAccID";
            ExecuteCommand(sq);
            #endregion

        }
        #endregion

        //فعال
        #region Ticket
        private void Ticket()
        {
            // Probe query: the old Ticket tables are dropped only when ExecuteCommand returns true
            // for this select against Ticket.Description.
            string sq = @"SELECT Description FROM [dbo].[Ticket]";
            if (ExecuteCommand(sq))
            {
                // TicketDetail is dropped before Ticket because FK_TicketDetail_Ticket references
                // Ticket, and dropping the referenced table first would fail while that key
                // exists.
                sq = @"DROP TABLE TicketDetail";
                ExecuteCommand(sq);

                sq = @"DROP TABLE Ticket";
                ExecuteCommand(sq);
            }


            #region  Create Tables

            // The clustered primary key is GTicketId, not the TicketId identity. Date and time are
            // kept as 10- and 5-character strings, while CreatedDate and SendDate are real
            // datetimes.
            sq = @"CREATE TABLE [dbo].[Ticket](
	[TicketId] [int] IDENTITY(1,1) NOT NULL,
	[GTicketId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[TicketDate] [nvarchar](10) NOT NULL,
	[TicketTime] [nvarchar](5) NOT NULL,
	[SiteId] [uniqueidentifier] NULL,
	[ProgramName] [nvarchar](50) NOT NULL,
	[TicketType] [nvarchar](50) NOT NULL,
	[SubSystem] [nvarchar](50) NOT NULL,
	[MenuCode] [nvarchar](10) NOT NULL,
	[MenuTitle] [nvarchar](50) NULL,
	[UserId] [nvarchar](50) NOT NULL,
	[uName] [nvarchar](100) NOT NULL,
	[TicketFlag] [int] NOT NULL DEFAULT(1),
	[TicketStatusCode] [int] NOT NULL,
	[TicketDesc] [nvarchar](4000) NULL,
	[CreatedDate] [datetime] NOT NULL,
	[SendDate] [datetime] NULL,
 CONSTRAINT [PK_Ticket] PRIMARY KEY CLUSTERED
(
	[GTicketId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sq);

            // Each reply row points to its ticket through GTicketId. The foreign key for it is
            // added later in the constraints batch, after all three tables exist.
            sq = @"CREATE TABLE [dbo].[TicketDetail](
	[TicketDetailId] [int] IDENTITY(1,1) NOT NULL,
	[GTicketDetailId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GTicketId] [uniqueidentifier] NOT NULL,
	[TicketDetailDate] [nvarchar](10) NOT NULL,
	[TicketDetailTime] [nvarchar](5) NOT NULL,
	[RecivedAnswer] [nvarchar](4000) NOT NULL,
	[Responder] [nvarchar](100) NOT NULL,
	[CloseTicket] [bit] NOT NULL,
	[ReceiptDate] [datetime] NULL,
 CONSTRAINT [PK_TicketDetail] PRIMARY KEY CLUSTERED
(
	[GTicketDetailId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sq);

            // Links a ticket's GTicketId to user IDs, one row per pair, keyed by its own GUID.
            sq = @"CREATE TABLE [dbo].[TicketToUser](
	[TicketToUserId] [uniqueidentifier] ROWGUIDCOL NOT NULL,
	[GTicketId] [uniqueidentifier] NOT NULL,
	[UserId] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_TicketToUser] PRIMARY KEY CLUSTERED
(
	[TicketToUserId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sq);
            #endregion

            #region  Create Constraints
            // Must run after all three tables are created. The NEWID and GETDATE defaults let
            // inserts leave out the GUID keys and CreatedDate. WITH CHECK makes SQL Server
            // validate existing rows against the new foreign keys to Ticket.GTicketId.
            sq = @"ALTER TABLE [dbo].[Ticket] ADD  CONSTRAINT [DF_Ticket_GTicketId]  DEFAULT (newid()) FOR [GTicketId]
ALTER TABLE [dbo].[Ticket] ADD  CONSTRAINT [DF_Ticket_CreatedDate]  DEFAULT (getdate()) FOR [CreatedDate]
ALTER TABLE [dbo].[TicketDetail] ADD  CONSTRAINT [DF_TicketDetail_GTicketDetailId]  DEFAULT (newid()) FOR [GTicketDetailId]
ALTER TABLE [dbo].[TicketToUser] ADD  CONSTRAINT [DF_TicketToUser_TicketToUserId]  DEFAULT (newid()) FOR [TicketToUserId]
ALTER TABLE [dbo].[TicketDetail]  WITH CHECK ADD  CONSTRAINT [FK_TicketDetail_Ticket] FOREIGN KEY([GTicketId])
REFERENCES [dbo].[Ticket] ([GTicketId])
ALTER TABLE [dbo].[TicketDetail] CHECK CONSTRAINT [FK_TicketDetail_Ticket]
ALTER TABLE [dbo].[TicketToUser]  WITH CHECK ADD  CONSTRAINT [FK_TicketToUser_Ticket] FOREIGN KEY([GTicketId])
REFERENCES [dbo].[Ticket] ([GTicketId])
ALTER TABLE [dbo].[TicketToUser] CHECK CONSTRAINT [FK_TicketToUser_Ticket]";
            ExecuteCommand(sq);

            // New tickets that do not supply a status get TicketStatusCode 1.
            sq = @"ALTER TABLE dbo.Ticket ADD CONSTRAINT DF_Ticket_TicketStatusCode DEFAULT 1 FOR TicketStatusCode";
            ExecuteCommand(sq);

            sq = @"ALTER TABLE dbo.Ticket ADD TicketFlag Int NOT NULL DEFAULT(1)";
            ExecuteCommand(sq);

            // Because the column is NOT NULL, the DEFAULT(0) also fills every existing ticket row
            // with 0 when the column is added.
            sq = @"ALTER TABLE dbo.Ticket ADD ArgessTicketId bigint NOT NULL DEFAULT(0)";
            ExecuteCommand(sq);
            #endregion

        }
        #endregion

        //فعال
        #region LoginLog

        private void LoginLog()
        {
            #region  Create Tables

            // Rows are keyed by a bigint identity, so each login or logout event gets a new row;
            // GUserId is required and the machine and network details may be null.
            string sq = @"CREATE TABLE [dbo].[LoginLog](
	[LoginLogId] [bigint] IDENTITY(1,1) NOT NULL,
	[GUserId] [uniqueidentifier] NOT NULL,
	[OSVersion] [nvarchar](200) NULL,
	[MachineName] [nvarchar](200) NULL,
	[UserDomainName] [nvarchar](200) NULL,
	[UserName] [nvarchar](200) NULL,
	[IpAddress] [nvarchar](200) NULL,
	[LogTypeCode] [int] NOT NULL,
	[LogDate] [datetime] NOT NULL,
 CONSTRAINT [PK_LoginLog] PRIMARY KEY CLUSTERED
(
	[LoginLogId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            ExecuteCommand(sq);
            #endregion

            #region Create Constraints
            // LogDate defaults to the server's current time. The extended property records on
            // LogTypeCode that 1 means login and 2 means logout.
            sq = @"ALTER TABLE [dbo].[LoginLog] ADD  CONSTRAINT [DF_LoginLog_LogDate]  DEFAULT (getdate()) FOR [LogDate]
EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'1= Login,   2= Logout' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'LoginLog', @level2type=N'COLUMN',@level2name=N'LogTypeCode'";
            ExecuteCommand(sq);

            #endregion

        }

        #endregion
        #endregion

        #region Functions

        //فعال
        private void PublicFunctions()
        {
            #region  Num_ToWords
            // Returns the Persian words for a whole number of up to 38 digits. Zero returns early,
            // and a negative input gets a prefix and is made positive. The digit string is read in
            // three-digit groups from the right, with loops = ceil(length/3) and position starting
            // at length-2. A short leading group is padded with RIGHT('000'+...). For 12345:
            // length 5, loops 2. Group 1 at position 3 is '345'. Group 2 at position 0 gets '12'
            // from SUBSTRING, padded to '012'. That group takes the thousand scale word and is
            // prepended, joined to the earlier text by 'و '.
            string sq = @"CREATE FUNCTION dbo.Num_ToWords (@Number Numeric (38, 0)) RETURNS VARCHAR(8000)
AS
BEGIN
	DECLARE @inputNumber VARCHAR(38)
	DECLARE @NumbersTable TABLE (number int, word VARCHAR(10))
	DECLARE @outputString VARCHAR(8000)
	DECLARE @length INT
	DECLARE @counter INT
	DECLARE @loops INT
	DECLARE @position INT
	DECLARE @chunk CHAR(3)
	DECLARE @tensones CHAR(2)
	DECLARE @hundreds CHAR(1)
	DECLARE @tens CHAR(1)
	DECLARE @ones CHAR(1)
	DECLARE @And nvarchar(3)
	DECLARE @Neg nvarchar(10)
	IF @Number = 0 return 'صفر'
	IF  Left(@Number, 1) <> '-'
		SET  @Neg = ' '
	ELSE
	BEGIN
		SET  @Neg = 'منفی '
		SET  @Number = @Number * -1
	END
	SELECT @inputNumber = CONVERT(varchar(38), @Number)
		 , @outputString = ''
		 , @counter = 1
	SELECT @length   = LEN(@inputNumber)
		 , @position = LEN(@inputNumber) - 2
		 , @loops    = LEN(@inputNumber)/3
	IF LEN(@inputNumber) % 3 <> 0 SET @loops = @loops + 1
	INSERT INTO @NumbersTable   SELECT 0, ''
		UNION ALL SELECT 1, ' یک '      UNION ALL SELECT 2, ' دو '
		UNION ALL SELECT 3, ' سه '    UNION ALL SELECT 4, ' چهار '
		UNION ALL SELECT 5, ' پنج '     UNION ALL SELECT 6, ' شش '
		UNION ALL SELECT 7, ' هفت '    UNION ALL SELECT 8, ' هشت '
		UNION ALL SELECT 9, ' نه '     UNION ALL SELECT 10, ' ده '
		UNION ALL SELECT 11, ' یازده '   UNION ALL SELECT 12, ' دوازده '
		UNION ALL SELECT 13, ' سیزده ' UNION ALL SELECT 14, ' چهارده '
		UNION ALL SELECT 15, ' پانزده '  UNION ALL SELECT 16, ' شانزده '
		UNION ALL SELECT 17, ' هفده ' UNION ALL SELECT 18, ' هیجده '
		UNION ALL SELECT 19, ' نوزده ' UNION ALL SELECT 20, ' بیست '
		UNION ALL SELECT 30, ' سی '   UNION ALL SELECT 40, ' چهل '
		UNION ALL SELECT 50, ' پنجاه '    UNION ALL SELECT 60, ' شصت '
		UNION ALL SELECT 70, ' هفتاد '  UNION ALL SELECT 80, ' هشتاد '
		UNION ALL SELECT 90, ' نود '   UNION ALL SELECT 100, ' صد '
		UNION ALL SELECT 200, ' دویست '   UNION ALL SELECT 300, ' سیصد '
		UNION ALL SELECT 400, ' چهارصد '   UNION ALL SELECT 500, ' پانصد '
		UNION ALL SELECT 600, ' ششصد '   UNION ALL SELECT 700, ' هفتصد '
		UNION ALL SELECT 800, ' هشتصد '   UNION ALL SELECT 900, ' نهصد '
	WHILE @counter <= @loops BEGIN
		 SET @chunk = RIGHT('000' + SUBSTRING(@inputNumber, @position, 3), 3)
		IF @chunk <> '000' BEGIN
			SELECT @tensones = SUBSTRING(@chunk, 2, 2)
				 , @hundreds = SUBSTRING(@chunk, 1, 1)
				 , @tens = SUBSTRING(@chunk, 2, 1)
				 , @ones = SUBSTRING(@chunk, 3, 1)
			IF CONVERT(INT, @tensones) <= 20 OR @Ones='0' BEGIN
					if len(@outputString)>0
						begin
						set @And='و '
						end
					else
						begin
						set @And=''
						end
					SET @outputString = (SELECT word
										FROM @NumbersTable
										WHERE @hundreds+'00'  = number)
								+ case @hundreds when '0' then '' else
									case @tensones when '00' then '' else 'و' end  end+
								(
										SELECT word
										  FROM @NumbersTable
										  WHERE @tensones = number)
					   + CASE @counter WHEN 1 THEN '' -- No name
						   WHEN 2 THEN ' هزار ' WHEN 3 THEN ' میلیون '
						   WHEN 4 THEN ' میلیارد '  WHEN 5 THEN ' بیلیون '
						   WHEN 6 THEN ' بیلیارد ' WHEN 7 THEN ' کوانتیلیون '
						   WHEN 8 THEN ' سکستیلیون '  WHEN 9 THEN ' سپتیلیون '
						   WHEN 10 THEN ' اکتیلیون '  WHEN 11 THEN ' نونیلیون '
						   WHEN 12 THEN ' دسیلیون '  WHEN 13 THEN ' اندسیلیون '
						   ELSE '' END
								   + @And + @outputString
				END
			 ELSE BEGIN
						if len(@outputString)>0
						begin
						set @And='و '
						end
					else
						begin
						set @And=''
						end
					SET @outputString = ' '
								+ (SELECT word
										FROM @NumbersTable
										WHERE @hundreds+'00'  = number)
								 + case @hundreds when '0' then '' else  'و' end
								+ (SELECT word
										FROM @NumbersTable
										WHERE   @tens+'0'  = number)
								 + 'و'
								 + (SELECT word
										FROM @NumbersTable
										WHERE  @ones = number)
					   + CASE @counter WHEN 1 THEN '' -- No name
						   WHEN 2 THEN ' هزار ' WHEN 3 THEN ' میلیون '
						   WHEN 4 THEN ' میلیارد '  WHEN 5 THEN ' بیلیون '
						   WHEN 6 THEN ' بیلیارد ' WHEN 7 THEN ' کوانتیلیون '
						   WHEN 8 THEN ' سکستیلیون '  WHEN 9 THEN ' سپتیلیون '
						   WHEN 10 THEN ' اکتیلیون '  WHEN 11 THEN ' نونیلیون '
						   WHEN 12 THEN ' دسیلیون '  WHEN 13 THEN ' اندسیلیون '
						   ELSE '' END
								+ @And + @outputString
			END
		END
		SELECT @counter = @counter + 1
			 , @position = @position - 3
	END
	SET @outputString = LTRIM(RTRIM(REPLACE(@outputString, '  ', ' ')))
	SET @outputstring = UPPER(LEFT(@outputstring, 1)) + SUBSTRING(@outputstring, 2, 8000)
	SET @outputstring = @Neg + @outputstring
	RETURN @outputString
END";
            // Within a group, values 0 to 20 and round tens such as 30 are looked up whole in the
            // word table. Others, like 45, are built as the tens word plus 'و' plus the ones word,
            // with the hundreds word placed first when that digit is not 0. A group equal to '000'
            // is skipped along with its scale word, so 1000000 gets no thousand word. After the
            // loop, double spaces are collapsed once, the text is trimmed, and @Neg is prepended,
            // so positive results begin with its single space.
            ExecuteCommand(sq);

            sq = @"GRANT EXEC on dbo.Num_ToWords TO PUBLIC";
            // Granting to PUBLIC lets every database principal execute the function.
            ExecuteCommand(sq);


            #endregion

        }

        #endregion
    }
}
