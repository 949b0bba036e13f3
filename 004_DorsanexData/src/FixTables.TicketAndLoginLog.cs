/*
 * Schema upgrade steps for the partial FixTables class, each sending SQL Server statements through
 * ExecuteCommand one batch at a time. Alter_TblStoreSyncSetting adds branch and inventory id
 * columns to the sync settings table, then redefines its save and read procedures to carry them.
 * Ticket rebuilds the ticket tables and their defaults and keys, and LoginLog creates an audit
 * table of logins and logouts. PublicFunctions installs a scalar SQL function that spells a whole
 * number in Persian words and opens it to every database user. Within each method, later
 * statements depend on objects created by earlier ones, so the order of the batches matters.
 */
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Adds the two nullable columns and then replaces three stored procedures so that they
        /// read and write them.
        /// </summary>
        private void Alter_TblStoreSyncSetting()
        {
            // Both columns are added as NULL so the statement succeeds on a table that already has
            // rows, which get no value for them.
            string Strsql = @"
ALTER TABLE dbo.StoreSyncSetting ADD
	GBranchID uniqueidentifier NULL,
	GInvID uniqueidentifier NULL ";
            ExecuteCommand(Strsql);

            // The procedure below names GBranchID and GInvID, so the columns must already exist
            // when it is altered. It acts as a single-row upsert: it inserts only while the table
            // is empty, and otherwise its UPDATE has no WHERE clause and overwrites every row. The
            // NEWID value is used only in the insert branch.
            Strsql = @"ALTER PROCEDURE [dbo].[usp_StoreSyncSettingInsert] (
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

            ExecuteCommand(Strsql);

            // All joins are LEFT OUTER, so the settings row is returned even when a referenced
            // bank, account or customer is null or missing; those looked-up columns then come back
            // NULL. tblCoding is joined twice under two aliases because two different account ids
            // each need their own code and name.
            Strsql = @"ALTER PROCEDURE [dbo].[usp_StoreSyncSettingSelect] (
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

            ExecuteCommand(Strsql);



            // Same shape as the single-row select, plus a join to Branches so callers also get
            // BranchCode and BranchName for the stored GBranchID.
            Strsql = @"ALTER PROCEDURE [dbo].[usp_StoreSyncSettingSelectAll] AS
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

            ExecuteCommand(Strsql);


        }

        /// <summary>
        /// Drops and recreates the ticket tables, then adds their defaults, foreign keys and extra
        /// columns in that order.
        /// </summary>
        private void Ticket()
        {
            // Used as an existence probe: a true result from ExecuteCommand is taken to mean the
            // Ticket table is there and must be rebuilt.
            string Strsql = "SELECT Description FROM [dbo].[Ticket]";
            if (ExecuteCommand(Strsql))
            {
                // TicketDetail is dropped first because its foreign key points at Ticket, and
                // Ticket cannot be dropped while another table still references it.
                Strsql = "DROP TABLE TicketDetail";
                ExecuteCommand(Strsql);

                Strsql = "DROP TABLE Ticket";
                ExecuteCommand(Strsql);
            }

            // Ticket dates and times are kept as fixed-length text of 10 and 5 characters, while
            // CreatedDate and SendDate are real datetime values. The clustered key is the GUID,
            // not the identity column.
            Strsql = @"CREATE TABLE [dbo].[Ticket](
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
            ExecuteCommand(Strsql);

            // Each reply row belongs to one ticket through GTicketId. CloseTicket marks whether
            // that reply closes the ticket.
            Strsql = @"CREATE TABLE [dbo].[TicketDetail](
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
            ExecuteCommand(Strsql);

            // Links a ticket to a user id, one row per pairing, with its own GUID as the key.
            Strsql = @"CREATE TABLE [dbo].[TicketToUser](
	[TicketToUserId] [uniqueidentifier] ROWGUIDCOL NOT NULL,
	[GTicketId] [uniqueidentifier] NOT NULL,
	[UserId] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_TicketToUser] PRIMARY KEY CLUSTERED
(
	[TicketToUserId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(Strsql);

            // Runs only after all three tables exist, since the foreign keys from TicketDetail and
            // TicketToUser refer to Ticket.GTicketId. The defaults let inserts leave out the GUID
            // keys and CreatedDate.
            Strsql = @"ALTER TABLE [dbo].[Ticket] ADD  CONSTRAINT [DF_Ticket_GTicketId]  DEFAULT (newid()) FOR [GTicketId]
ALTER TABLE [dbo].[Ticket] ADD  CONSTRAINT [DF_Ticket_CreatedDate]  DEFAULT (getdate()) FOR [CreatedDate]
ALTER TABLE [dbo].[TicketDetail] ADD  CONSTRAINT [DF_TicketDetail_GTicketDetailId]  DEFAULT (newid()) FOR [GTicketDetailId]
ALTER TABLE [dbo].[TicketToUser] ADD  CONSTRAINT [DF_TicketToUser_TicketToUserId]  DEFAULT (newid()) FOR [TicketToUserId]
ALTER TABLE [dbo].[TicketDetail]  WITH CHECK ADD  CONSTRAINT [FK_TicketDetail_Ticket] FOREIGN KEY([GTicketId])
REFERENCES [dbo].[Ticket] ([GTicketId])
ALTER TABLE [dbo].[TicketDetail] CHECK CONSTRAINT [FK_TicketDetail_Ticket]
ALTER TABLE [dbo].[TicketToUser]  WITH CHECK ADD  CONSTRAINT [FK_TicketToUser_Ticket] FOREIGN KEY([GTicketId])
REFERENCES [dbo].[Ticket] ([GTicketId])
ALTER TABLE [dbo].[TicketToUser] CHECK CONSTRAINT [FK_TicketToUser_Ticket]";
            ExecuteCommand(Strsql);


            // With this default, a new ticket that omits TicketStatusCode gets 1.
            Strsql = @"ALTER TABLE dbo.Ticket ADD CONSTRAINT DF_Ticket_TicketStatusCode DEFAULT 1 FOR TicketStatusCode";
            ExecuteCommand(Strsql);

            Strsql = @"ALTER TABLE dbo.Ticket ADD TicketFlag Int NOT NULL DEFAULT(1)";
            ExecuteCommand(Strsql);

            // DEFAULT(0) lets the NOT NULL column be added while rows exist; those rows receive 0.
            Strsql = @"ALTER TABLE dbo.Ticket ADD JalnovoTicketId bigint NOT NULL DEFAULT(0)";
            ExecuteCommand(Strsql);
        }

        /// <summary>
        /// Creates the LoginLog table, then attaches a default and a column description in one
        /// batch.
        /// </summary>
        private void LoginLog()
        {
            // The bigint identity is the clustered key, so rows are ordered by insertion. The
            // machine, user and address fields are all optional.
            string Strsql = @"CREATE TABLE [dbo].[LoginLog](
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
            ExecuteCommand(Strsql);

            // LogDate is filled with the server time when an insert leaves it out. The extended
            // property records that LogTypeCode 1 means login and 2 means logout.
            Strsql = @"ALTER TABLE [dbo].[LoginLog] ADD  CONSTRAINT [DF_LoginLog_LogDate]  DEFAULT (getdate()) FOR [LogDate]
EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'1= Login,   2= Logout' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'LoginLog', @level2type=N'COLUMN',@level2name=N'LogTypeCode'";
            ExecuteCommand(Strsql);                                      
        }

        /// <summary>
        /// Installs Num_ToWords and grants execute on it.
        /// </summary>
        private void PublicFunctions()
        {
            // Splits the digits into groups of three from the right and prepends each group's
            // words with its scale word. For example, with 1250, the length is 4, so loops = 4/3 +
            // 1 = 2. In the first loop, position 2 gives chunk '250'. Its ones digit is 0, so it
            // uses the first branch: the word for 200, a joining 'و', and the word for 50. In the
            // second loop, position -1 yields only '1', padded to '001'. That produces the word
            // for 1, the thousand word, then 'و ' before the earlier text. Zero returns a fixed
            // word early. Negative input is flipped positive and prefixed with a negative word.
            // For positive input the prefix is a single space that is added after trimming, so the
            // result starts with a space. Numeric(38,0) allows at most 13 groups, which matches
            // the 13 scale cases.
            string Strsql = @"CREATE FUNCTION dbo.Num_ToWords (@Number Numeric (38, 0)) RETURNS VARCHAR(8000)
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
            ExecuteCommand(Strsql);

            // Granting to PUBLIC lets any database user call the function.
            Strsql = @"GRANT EXEC on dbo.Num_ToWords TO PUBLIC";
            ExecuteCommand(Strsql);
        }
    }
}
