/*
 * Upgrades an existing SQL Server schema by sending one statement at a time through
 * ExecuteCommand, with each private method handling one table or feature. The methods re-key
 * lookup tables on GUID columns and seed fixed rows. They rebuild the referral table Erjah column
 * by column, create request tables, and define views, triggers and a stored procedure over those
 * tables. Several steps rely on earlier ones: the Erjah views read View_CustomerEmploy, the first
 * letter trigger reads EmployToUser, and the SecCanSend/SecCanRecive views join on the GempID
 * columns added just before them. No statement checks whether its object already exists, so each
 * method expects the schema in the state the previous steps leave it.
 */
using System.Linq;
using System.Data.SqlClient;


namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Moves MessageAttachedFiles from the MessageID column to GUID keys: the row key becomes
        /// GAttachedFilesID and the message link becomes GMessageID.
        /// </summary>
        private void MessageAttachedFiles()
        {
            // The column is added as NULL because the table may already hold rows, and SQL Server
            // only allows a NOT NULL column on a populated table when it has a default; existing
            // attachments take their message link from MessageID before that column is dropped.
            string sql = @"ALTER TABLE dbo.MessageAttachedFiles ADD GMessageID uniqueidentifier NULL";
            this.ExecuteCommand(sql);
            sql = "UPDATE dbo.MessageAttachedFiles SET GMessageID = ISNULL(GMessageID, (SELECT M.GMessageID FROM dbo.Messages AS M WHERE M.MessageID = MessageAttachedFiles.MessageID))";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.MessageAttachedFiles DROP COLUMN MessageID";
            this.ExecuteCommand(sql);

            // A table can hold only one primary key, so the old key must be dropped before
            // PK_MsgAttachedFiles can be added on GAttachedFilesID.
            sql = "ALTER TABLE dbo.MessageAttachedFiles DROP CONSTRAINT PK_MessageAttachedFiles";
            this.ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.MessageAttachedFiles ADD CONSTRAINT
	PK_MsgAttachedFiles PRIMARY KEY CLUSTERED
	(
	GAttachedFilesID
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            this.ExecuteCommand(sql);
        }

        /// <summary>
        /// Re-keys SendReceive, Subject and Kelase on their GUID columns, then inserts fixed seed
        /// rows into each with hard-coded GUIDs rather than NEWID().
        /// </summary>
        private void Insert_SendReceive_Subject_Kelase()
        {
            //-----------------------------------SendReceive------------------------------------------------
            string sql = @"ALTER TABLE dbo.SendReceive DROP CONSTRAINT PK_SendReceive";
            this.ExecuteCommand(sql);

            // After this step the clustered key is GsrID, so the seed insert below fails with a
            // duplicate key if it runs a second time against the same database.
            sql = @"ALTER TABLE dbo.SendReceive ADD CONSTRAINT
	                            PK_SendReceive PRIMARY KEY CLUSTERED
	                            (
	                            GsrID
	                            )";
            this.ExecuteCommand(sql);

            // The GUID is a literal, so the row has the same key in every database this runs on.
            sql = @"INSERT INTO [dbo].[SendReceive]
                              ([srName]
                              ,[GsrID])
                               VALUES
                              (N'ارجاع داخلی'
                              ,'11111111-1111-1111-1111-111111111111')";
            this.ExecuteCommand(sql);

            //------------------------------Subject-------------------------------------------------------
            sql = @"ALTER TABLE dbo.Subject DROP CONSTRAINT PK_Subject";
            this.ExecuteCommand(sql);

            // Subject gets the same re-keying as SendReceive; the inserts that follow depend on
            // GsID being the key, so any repeated insert is rejected instead of duplicated.
            sql = @"ALTER TABLE dbo.Subject ADD CONSTRAINT
	                            PK_Subject PRIMARY KEY CLUSTERED
	                            (
	                            GsID
	                            )";
            this.ExecuteCommand(sql);

            // The six Subject rows share one pattern: sCode counts up from '002' while the GUID
            // repeats the matching digit. For example, the fourth insert uses code '005' with
            // 44444444-…, and the last uses '007' with 66666666-…. All six rows carry the same
            // GsParentID literal.
            sql = @"INSERT INTO [dbo].[Subject]
                          ([sName]
                          ,[sCode]
                          ,[GsID]
                          ,[GsParentID])
                           VALUES
                          (N'فیش حقوقی'
                          ,'002'
                          ,'11111111-1111-1111-1111-111111111111'
                          ,'00000000-0000-0000-0000-000000000000')";
            this.ExecuteCommand(sql);
            sql = @"INSERT INTO [dbo].[Subject]
                          ([sName]
                          ,[sCode]
                          ,[GsID]
                          ,[GsParentID])
                           VALUES
                          (N'احکام'
                          ,'003'
                          ,'22222222-2222-2222-2222-222222222222'
                          ,'00000000-0000-0000-0000-000000000000')";
            this.ExecuteCommand(sql);
            sql = @"INSERT INTO [dbo].[Subject]
                          ([sName]
                          ,[sCode]
                          ,[GsID]
                          ,[GsParentID])
                           VALUES
                          (N'درخواست مرخصی'
                          ,'004'
                          ,'33333333-3333-3333-3333-333333333333'
                          ,'00000000-0000-0000-0000-000000000000')";
            this.ExecuteCommand(sql);
            sql = @"INSERT INTO [dbo].[Subject]
                          ([sName]
                          ,[sCode]
                          ,[GsID]
                          ,[GsParentID])
                           VALUES
                          (N'درخواست ماموریت'
                          ,'005'
                          ,'44444444-4444-4444-4444-444444444444'
                          ,'00000000-0000-0000-0000-000000000000')";
            this.ExecuteCommand(sql);
            sql = @"INSERT INTO [dbo].[Subject]
                          ([sName]
                          ,[sCode]
                          ,[GsID]
                          ,[GsParentID])
                           VALUES
                          (N'درخواست مساعده'
                          ,'006'
                          ,'55555555-5555-5555-5555-555555555555'
                          ,'00000000-0000-0000-0000-000000000000')";
            this.ExecuteCommand(sql);
            sql = @"INSERT INTO [dbo].[Subject]
                          ([sName]
                          ,[sCode]
                          ,[GsID]
                          ,[GsParentID])
                           VALUES
                          (N'ساعات کارکرد'
                          ,'007'
                          ,'66666666-6666-6666-6666-666666666666'
                          ,'00000000-0000-0000-0000-000000000000')";
            this.ExecuteCommand(sql);

            //------------------------------------Kelase------------------------------------------------------
            sql = @"ALTER TABLE dbo.Kelase DROP CONSTRAINT PK_Kelase";
            this.ExecuteCommand(sql);

            // Kelase is re-keyed on GkID before its single seed row is inserted, so a second run
            // hits the key and adds no duplicate row.
            sql = @"ALTER TABLE dbo.Kelase ADD CONSTRAINT
	                            PK_Kelase PRIMARY KEY CLUSTERED
	                            (
	                            GkID
	                            )";
            this.ExecuteCommand(sql);
            sql = @"INSERT INTO [dbo].[Kelase]
                        ([kCode]
                        ,[kName]
                        ,[GkID]
                        ,[GkParentID])
                          VALUES
                        ('002'
                        , N'بایگانی شخصی'
                        ,'11111111-1111-1111-1111-111111111111'
                        ,'00000000-0000-0000-0000-000000000000')";
            this.ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates the Imprest table. GID gets a new GUID and RequestDate the current server time
        /// whenever an insert leaves them out.
        /// </summary>
        private void Create_Imprest()
        {
            string sql = @"CREATE TABLE [dbo].[Imprest](
                               	[GID] [uniqueidentifier] NOT NULL PRIMARY KEY DEFAULT(NEWID()),
                               	[GempID] [uniqueidentifier] NULL,
                               	[Desc] [nvarchar](max) NULL,
                               	[ForGempID] [uniqueidentifier] NULL,
                               	[Price] [int] NULL,
                               	[RequestDate] [datetime] NULL DEFAULT (getdate())
                               )   ";
            this.ExecuteCommand(sql);
            // Runs straight after CREATE, while the table is still empty, so narrowing Desc from
            // nvarchar(max) to nvarchar(10) cannot truncate stored text.
            sql = @"ALTER TABLE Imprest ALTER COLUMN [Desc] [nvarchar](10) NULL";
            this.ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates Mission with date fields stored as text of up to 10 characters and time fields
        /// as text of up to 5 characters, not as datetime. GempID is NOT NULL, so every request
        /// must name an employee.
        /// </summary>
        private void Create_Mission()
        {
            string sql = @"CREATE TABLE [dbo].[Mission](
                                	[GID] [uniqueidentifier] PRIMARY KEY NOT NULL DEFAULT (newid()) ,
                                	[GempID] [uniqueidentifier] NOT NULL ,
                                	[Subject] [nvarchar](50) NULL,
                                	[Desc] [nchar](10) NULL,
                                	[TimeMode] [tinyint] NULL,
                                	[fromDate] [nvarchar](10) NULL,
                                	[toDate] [nvarchar](10) NULL,
                                	[inDate] [nvarchar](10) NULL,
                                	[fromTime] [nvarchar](5) NULL,
                                	[endTime] [nvarchar](5) NULL,
	                                [days] [int] NULL,
	                                [times] [nvarchar](5) NULL,
                                    [RequestDate] [datetime] NULL DEFAULT (GETDATE())
                               )";
            this.ExecuteCommand(sql);
            // Desc is created as nchar(10), which pads stored values with spaces to ten
            // characters; switching it to nvarchar(10) on the empty table stores values at their
            // real length.
            sql = @"ALTER TABLE Mission ALTER COLUMN [Desc] [nvarchar](10) NULL";
            this.ExecuteCommand(sql);
        }

        /// <summary>
        /// Vacation has the same layout as Mission plus a Kind tinyint column, and it gets the same
        /// Desc conversion from fixed-width to variable-width text.
        /// </summary>
        private void Create_Vacation()
        {
            string sql = @"CREATE TABLE [dbo].[Vacation](
                                	[GID] [uniqueidentifier] PRIMARY KEY NOT NULL DEFAULT (newid()) ,
                                	[GempID] [uniqueidentifier] NOT NULL ,
                                	[Kind] [tinyint] NULL,
                                	[Subject] [nvarchar](50) NULL,
                                	[Desc] [nchar](10) NULL,
                                	[TimeMode] [tinyint] NULL,
                                	[fromDate] [nvarchar](10) NULL,
                                	[toDate] [nvarchar](10) NULL,
                                	[inDate] [nvarchar](10) NULL,
                                	[fromTime] [nvarchar](5) NULL,
                                	[endTime] [nvarchar](5) NULL,
	                                [days] [int] NULL,
	                                [times] [nvarchar](5) NULL,
                                    [RequestDate] [datetime] NULL DEFAULT (GETDATE())
                               )";
            this.ExecuteCommand(sql);
            sql = @"ALTER TABLE Vacation ALTER COLUMN [Desc] [nvarchar](10) NULL";
            this.ExecuteCommand(sql);            
        }

        /// <summary>
        /// Rebuilds Erjah around the GUID key GErjahID. It drops the old integer and per-form
        /// columns, adds the new referral fields, and then defines the views and the insert trigger
        /// that read them.
        /// </summary>
        private void Alter_Erjah()
        {
            string sql = "Create TABLE [Erjah] (GErjahID  uniqueidentifier PRIMARY KEY DEFAULT NEWID() NOT NULL)";
            this.ExecuteCommand(sql);

            //add constraint
            sql = "ALTER TABLE dbo.Erjah ADD CONSTRAINT DF_Erjah_GErjahID DEFAULT NEWID() FOR GErjahID";
            this.ExecuteCommand(sql);

            //add pk
            sql = "ALTER TABLE dbo.Erjah ADD CONSTRAINT PK_Erjah_GErjahID PRIMARY KEY CLUSTERED (GErjahID) ";
            this.ExecuteCommand(sql);


            // Each column is dropped in its own statement, so a drop that fails does not roll back
            // the drops in the other statements.
            sql = "ALTER TABLE [Erjah] DROP COLUMN [ErjahID]";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] DROP COLUMN [LetterID]";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] DROP COLUMN [SenderID]";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] DROP COLUMN [ReceiverID]";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] DROP COLUMN [SenderSematID]";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] DROP COLUMN [ReceiverSematID]";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] DROP COLUMN [MainPageID]";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] DROP COLUMN [GSenderSematID]";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] DROP COLUMN [GReceiverSematID]";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] DROP COLUMN [DocumentStatusCode]";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] DROP COLUMN [FormKindID]";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] DROP COLUMN [FormKindName]";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] DROP COLUMN [GFormKindID]";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] DROP COLUMN [IsRead]";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] DROP COLUMN [SendKind]";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] ADD  [ErjahNo] int null";
            this.ExecuteCommand(sql);

            // Because a default is supplied, SQL Server fills the new NOT NULL ErjahDate on
            // existing rows with the current time instead of rejecting the change.
            sql = "ALTER TABLE [Erjah] ADD  [ErjahDate] datetime default getdate() not null";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] ADD  [Emergence] tinyint null";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] ADD  [ExpireDate] datetime";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] ADD  [ErjahDesc] nvarchar(1000)";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] ADD  [ErjahStatus] tinyint";
            this.ExecuteCommand(sql);


            sql = "ALTER TABLE [Erjah] ADD  [ErjahViewStatus] bit";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] ADD  [ErjahEghdamStatus] tinyint";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] ADD  [ErjahViewDate] datetime";
            this.ExecuteCommand(sql);


            sql = "ALTER TABLE [Erjah] ADD  [ErjahKind] tinyint";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] ADD  [GCompanyID] uniqueidentifier";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] ADD  [OperKind] int";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] ADD  [GFormID] uniqueidentifier";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] ADD  [GLetterID] uniqueidentifier";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] ADD  [IndicatorNo] nvarchar(50)";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] ADD  [GMainPageID] uniqueidentifier";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] ADD  [GReceiverID] uniqueidentifier";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] ADD  [GSenderID] uniqueidentifier";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] ADD  [BMName] uniqueidentifier";
            this.ExecuteCommand(sql);
            //wfInstanceId
            sql = "ALTER TABLE [Erjah] ADD  [WfInstanceId] uniqueidentifier";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] ADD  [GActivityID] uniqueidentifier";
            this.ExecuteCommand(sql);


            // Restating only the type, without NULL or NOT NULL, lets SQL Server apply its default
            // nullability; under the usual ANSI settings this keeps Emergence nullable.
            sql = "ALTER TABLE [Erjah] ALTER COLUMN Emergence tinyint";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] ALTER COLUMN ErjahStatus tinyint";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE [Erjah] ALTER COLUMN ErjahViewStatus bit";
            this.ExecuteCommand(sql);


            // Unions customers, employees and users into one lookup with the column names of the
            // first SELECT (GCustomerID, CustNo, CustName), tagging each row with type 1, 2 or 3
            // by its source. uCode is cast to nvarchar(50) so its type matches the code columns of
            // the other two branches.
            sql = @"
                        CREATE VIEW View_CustomerEmploy
                        AS
                        (
                             SELECT GCustomerID, CustNo,CustName, 1 AS type FROM tblCustomer
                              UNION ALL
                              SELECT GempID , empCode,empName +' '+ empFamily AS EmpFullName , 2 AS [type] FROM tblEmploy
                               UNION ALL
                              SELECT GuCode , cast(uCode as nvarchar(50)),uName +' '+ uTitle AS EmpFullName , 3 AS [type] FROM Tua_User
                        )";
            this.ExecuteCommand(sql);


            // Repeats the same definition as ALTER, so a View_CustomerEmploy that already exists
            // also ends up with this body.
            sql = @"
                        Alter VIEW View_CustomerEmploy
                        AS
                        (
                              SELECT GCustomerID, CustNo,CustName, 1 AS type FROM tblCustomer
                              UNION ALL
                              SELECT GempID , empCode,empName +' '+ empFamily AS EmpFullName , 2 AS [type] FROM tblEmploy
                               UNION ALL
                              SELECT GuCode , cast(uCode as nvarchar(50)),uName +' '+ uTitle AS EmpFullName , 3 AS [type] FROM Tua_User
                        )";
            this.ExecuteCommand(sql);


            // Builds the referral listing. The RIGHT OUTER JOIN keeps every Erjah row whether or
            // not it has a form, but the INNER JOINs that follow keep a row only if its ErjahKind
            // has an ErjahKindStatus code and both GReceiverID and GSenderID are found in
            // View_CustomerEmploy. Because that view uses UNION ALL, an ID present in more than
            // one source yields one output row per match. OperKind, MainPage and Letters are LEFT
            // JOINs, so a missing match gives NULL columns instead of dropping the row.
            sql = @"CREATE VIEW [dbo].[View_Erjah]
                        AS
                     SELECT       dbo.Erjah.GErjahID, dbo.Erjah.ErjahNo, dbo.Erjah.ErjahDate, dbo.Erjah.Emergence, dbo.Erjah.ExpireDate, dbo.Erjah.ErjahDesc, dbo.Erjah.ErjahStatus, dbo.Erjah.ErjahViewStatus, dbo.Erjah.ErjahEghdamStatus,
                         dbo.Erjah.ErjahViewDate, dbo.Erjah.ErjahKind, dbo.Erjah.GCompanyID, dbo.Erjah.OperKind, dbo.Erjah.GFormID, dbo.Erjah.GLetterID, dbo.Erjah.IndicatorNo, dbo.Erjah.GMainPageID, dbo.Erjah.GReceiverID, dbo.Erjah.GSenderID,
                         dbo.Erjah.BMName, dbo.Erjah.WfInstanceId, dbo.Forms.FormName, dbo.Forms.FormCode, dbo.ErjahKindStatus.Title AS ErjahKindTitle, dbo.OperKind.Title AS OperKindName, dbo.MainPage.MainPageCode,
                         dbo.MainPage.MainPageTitle, dbo.View_CustomerEmploy.CustNo AS ReceiverCode, dbo.View_CustomerEmploy.CustName AS ReceiverName, View_CustomerEmploy_1.CustNo AS SenderCode,
                         View_CustomerEmploy_1.CustName AS SenderName, dbo.Letters.GSubjectID, dbo.Letters.GKelaseID, dbo.Letters.Keywords
FROM            dbo.Forms RIGHT OUTER JOIN
                         dbo.Erjah ON dbo.Forms.GFormsID = dbo.Erjah.GFormID INNER JOIN
                         dbo.ErjahKindStatus ON dbo.Erjah.ErjahKind = dbo.ErjahKindStatus.Code LEFT OUTER JOIN
                         dbo.OperKind ON dbo.Erjah.OperKind = dbo.OperKind.Code LEFT OUTER JOIN
                         dbo.MainPage ON dbo.Erjah.GMainPageID = dbo.MainPage.GMainPageID INNER JOIN
                         dbo.View_CustomerEmploy ON dbo.Erjah.GReceiverID = dbo.View_CustomerEmploy.GCustomerID INNER JOIN
                         dbo.View_CustomerEmploy AS View_CustomerEmploy_1 ON dbo.Erjah.GSenderID = View_CustomerEmploy_1.GCustomerID LEFT OUTER JOIN
                         dbo.Letters ON dbo.Erjah.GLetterID = dbo.Letters.GLetterID";
            this.ExecuteCommand(sql);

            // Same joins as the CREATE above, with dbo.Erjah.GActivityID added as the last column
            // of the view.
            sql = @"ALTER VIEW [dbo].[View_Erjah]
                        AS
                       SELECT       dbo.Erjah.GErjahID, dbo.Erjah.ErjahNo, dbo.Erjah.ErjahDate, dbo.Erjah.Emergence, dbo.Erjah.ExpireDate, dbo.Erjah.ErjahDesc, dbo.Erjah.ErjahStatus, dbo.Erjah.ErjahViewStatus, dbo.Erjah.ErjahEghdamStatus,
                         dbo.Erjah.ErjahViewDate, dbo.Erjah.ErjahKind, dbo.Erjah.GCompanyID, dbo.Erjah.OperKind, dbo.Erjah.GFormID, dbo.Erjah.GLetterID, dbo.Erjah.IndicatorNo, dbo.Erjah.GMainPageID, dbo.Erjah.GReceiverID, dbo.Erjah.GSenderID,
                         dbo.Erjah.BMName, dbo.Erjah.WfInstanceId, dbo.Forms.FormName, dbo.Forms.FormCode, dbo.ErjahKindStatus.Title AS ErjahKindTitle, dbo.OperKind.Title AS OperKindName, dbo.MainPage.MainPageCode,
                         dbo.MainPage.MainPageTitle, dbo.View_CustomerEmploy.CustNo AS ReceiverCode, dbo.View_CustomerEmploy.CustName AS ReceiverName, View_CustomerEmploy_1.CustNo AS SenderCode,
                         View_CustomerEmploy_1.CustName AS SenderName, dbo.Letters.GSubjectID, dbo.Letters.GKelaseID, dbo.Letters.Keywords, dbo.Erjah.GActivityID
FROM            dbo.Forms RIGHT OUTER JOIN
                         dbo.Erjah ON dbo.Forms.GFormsID = dbo.Erjah.GFormID INNER JOIN
                         dbo.ErjahKindStatus ON dbo.Erjah.ErjahKind = dbo.ErjahKindStatus.Code LEFT OUTER JOIN
                         dbo.OperKind ON dbo.Erjah.OperKind = dbo.OperKind.Code LEFT OUTER JOIN
                         dbo.MainPage ON dbo.Erjah.GMainPageID = dbo.MainPage.GMainPageID INNER JOIN
                         dbo.View_CustomerEmploy ON dbo.Erjah.GReceiverID = dbo.View_CustomerEmploy.GCustomerID INNER JOIN
                         dbo.View_CustomerEmploy AS View_CustomerEmploy_1 ON dbo.Erjah.GSenderID = View_CustomerEmploy_1.GCustomerID LEFT OUTER JOIN
                         dbo.Letters ON dbo.Erjah.GLetterID = dbo.Letters.GLetterID";
            this.ExecuteCommand(sql);

            // After each insert into Erjah, it looks up a user for the receiving employee through
            // EmployToUser and sets that user's HasLetter flag to 1. TOP 1 has no ORDER BY, so
            // when an employee maps to several users, the one chosen is not fixed. When no mapping
            // exists, the lookup gives NULL and the UPDATE matches no row.
            sql = @"CREATE TRIGGER [dbo].[UpdateHasLetter]
                        ON  [dbo].[Erjah]
                        AFTER INSERT  AS
                        BEGIN
                        	Update TUA_User set HasLetter = 1 WHERE GuCode IN (Select (Select Top 1 e.GuCode From EmployToUser e Where e.GempID = i.GReceiverID) From inserted i)
                        END";
            this.ExecuteCommand(sql);

            // Re-applies the same trigger body with ALTER so an already existing UpdateHasLetter
            // matches this definition.
            sql = @"ALTER TRIGGER [dbo].[UpdateHasLetter]
ON  [dbo].[Erjah]
AFTER INSERT  AS
BEGIN
    Update TUA_User set HasLetter = 1 WHERE GuCode IN (Select (Select Top 1 e.GuCode From EmployToUser e Where e.GempID = i.GReceiverID) From inserted i)
END";
            this.ExecuteCommand(sql);
        }

        /// <summary>
        /// Replaces the GstID column on both SecCanSend and SecCanRecive with a nullable GempID;
        /// rows already present get NULL there.
        /// </summary>
        private void AlterTable_SecCanSendRecive()
        {
            string sql = "ALTER TABLE SecCanSend DROP Column GstID";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE SecCanSend ADD GempID UNIQUEIDENTIFIER NULL";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE SecCanRecive DROP Column GstID";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE SecCanRecive ADD  GempID UNIQUEIDENTIFIER NULL";
            this.ExecuteCommand(sql);
        }
        /// <summary>
        /// Must run after AlterTable_SecCanSendRecive, since both views now join tblEmploy on
        /// GempID. Because those joins are INNER, rows whose GempID is still NULL, or has no
        /// Settings or tblEmploy match, do not appear in either view.
        /// </summary>
        private void AlterView_SecCanSendRecive()
        {
            string sql = @"ALTER VIEW [dbo].[View_SecCanRecive]
AS
SELECT  dbo.SecCanRecive.GSecCanReciveID, dbo.SecCanRecive.GSettingsID, dbo.SecCanRecive.GempID, dbo.tblEmploy.empCode,
        dbo.tblEmploy.empFamily, dbo.tblEmploy.empName, dbo.tblEmploy.empFather
FROM    dbo.SecCanRecive INNER JOIN
    dbo.Settings ON dbo.SecCanRecive.GSettingsID = dbo.Settings.GSettingsID INNER JOIN
    dbo.tblEmploy ON dbo.SecCanRecive.GempID = dbo.tblEmploy.GempID";
            this.ExecuteCommand(sql);

            sql = @"ALTER VIEW [dbo].[View_SecCanSend]
AS
SELECT dbo.SecCanSend.GSecCanSendID, dbo.SecCanSend.GSettingsID, dbo.SecCanSend.GempID, dbo.tblEmploy.empName, dbo.tblEmploy.empFamily, dbo.tblEmploy.empCode, dbo.tblEmploy.empFather
FROM   dbo.SecCanSend INNER JOIN
    dbo.Settings ON dbo.SecCanSend.GSettingsID = dbo.Settings.GSettingsID INNER JOIN
    dbo.tblEmploy ON dbo.SecCanSend.GempID = dbo.tblEmploy.GempID";
            this.ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates the employee-to-user mapping that the Erjah insert trigger reads. Nothing makes
        /// a (GuCode, GempID) pair unique, so one employee can map to several users.
        /// </summary>
        private void CreateTableEmployToUser()
        {
            string sql = @"CREATE Table EmployToUser
            (   GId uniqueidentifier PRIMARY KEY DEFAULT NEWID() NOT NULL,
	            GuCode uniqueidentifier NOT NULL,
	            GempID uniqueidentifier NOT NULL
            )";
            this.ExecuteCommand(sql);
        }

        /// <summary>
        /// Adds insert triggers that raise the HasMessage and HasLetter flags on TUA_User when a
        /// message recipient row or a referral row is inserted.
        /// </summary>
        private void CreateTiggerForAlarm_Web()
        {
            // The inserted recipient's GUserID is used directly as the TUA_User key, with no
            // mapping table between them.
            string sql = @"CREATE TRIGGER UpdateHasMessage
   ON  MessageRecs
   AFTER  INSERT
AS
BEGIN
	Update TUA_User set HasMessage = 1 WHERE GuCode IN (select GUserID from inserted)
END";
            this.ExecuteCommand(sql);

            // Finds users in two ways, through View_StructureKartabl rows whose GStructureID is
            // the receiver's position ID and rows whose GPersonID is the receiver ID, and sets
            // HasLetter on each user it finds. UNION ALL can return the same user twice; that only
            // repeats the same update to 1.
            sql = @"CREATE TRIGGER [dbo].[UpdateHasLetter]
   ON  [dbo].[Erjah]
   AFTER INSERT
AS
BEGIN
	declare @RecID uniqueidentifier , @RecsematID uniqueidentifier, @uid uniqueidentifier
	set @RecID = (select GReceiverID from inserted )
	set @RecsematID = (select GReceiverSematID from inserted )
	Declare tmp Cursor For
	Select  GUserID From View_StructureKartabl Where GStructureID = @RecsematID
	union all
	Select  GUserID From View_StructureKartabl Where GPersonID = @RecID
	Open tmp
	Fetch Next From tmp Into @uid
	while @@FETCH_STATUS = 0
	begin
		Update TUA_User set HasLetter = 1 WHERE GuCode = @uid
	Fetch Next From tmp Into @uid
	End
	close tmp
	deallocate tmp
END
";
            this.ExecuteCommand(sql);
        }


        /// <summary>
        /// Adds a nullable GCrmActivityID to Messages, then defines View_Messages.
        /// </summary>
        private void Alter_View_Message()
        {
            
            string sql = "Alter Table Messages Add GCrmActivityID Uniqueidentifier NULL";
            this.ExecuteCommand(sql);

            // Creates a one-column stub so the full definition below can always be applied with
            // ALTER VIEW.
            string sql1 = "Create VIEW View_Messages AS Select 1 AS Id";
            this.ExecuteCommand(sql1);

            // Returns one row per MessageRecs recipient row, joining TUA_User twice: once for the
            // sender through Messages.GSenderID and once for the recipient through
            // MessageRecs.GUserID. MessageStatusName is always an empty string. The INNER JOINs
            // drop messages that have no recipient rows, or whose sender or recipient has no
            // TUA_User row.
            sql1 = @"ALTER VIEW [dbo].[View_Messages]
AS
SELECT  dbo.Messages.GMessageID, dbo.Messages.MessageDate, dbo.Messages.GSenderID, dbo.Messages.SubjectDesc, dbo.Messages.MessageDesc, dbo.TUA_User.uName AS SenderName,
    '' AS MessageStatusName, dbo.Messages.GCompanyID, dbo.Messages.GMainPageID, dbo.MessageRecs.GUserID, dbo.MessageRecs.MsgStatusCode, dbo.MessageRecs.IsRead,
    dbo.MessageRecs.GMsgRecID, TUA_User_1.uName AS ReciverName, dbo.MessageRecs.ReadDateTime
FROM dbo.Messages INNER JOIN
    dbo.MessageRecs ON dbo.Messages.GMessageID = dbo.MessageRecs.GMessageID INNER JOIN
    dbo.TUA_User ON dbo.Messages.GSenderID = dbo.TUA_User.GuCode INNER JOIN
    dbo.TUA_User AS TUA_User_1 ON dbo.MessageRecs.GUserID = TUA_User_1.GuCode";
            this.ExecuteCommand(sql1);
        }

        private void Template()
        {
            string sql = @"CREATE PROCEDURE [dbo].[usp_TemplateUpdateWeb] (
	@GTemplateID uniqueidentifier,
	@TemplateName nvarchar(50),
	@TemplateDoc image,
	@FileName nvarchar(50)
)
AS
SET NOCOUNT ON
UPDATE
	[Template]
SET
	[TemplateName] = @TemplateName,
	[TemplateDoc] = @TemplateDoc,
	[FileName] = @FileName
WHERE
	[GTemplateID] = @GTemplateID
";
            this.ExecuteCommand(sql);
        }

        /// <summary>
        /// Lists the other senders and receivers of letters in two UNION ALL branches that share
        /// one column layout. The first branch needs matching rows in both Persons and Structures.
        /// The second branch picks rows whose GPersonID is the all-zero GUID literal and shows them
        /// with an empty PersonName, without joining Persons.
        /// </summary>
        private void ALTER_View_OtherSendRecLetter()
        {
            string sql = @"ALTER VIEW [dbo].[View_OtherSendRecLetter]
AS
SELECT  dbo.OtherSendRecLetter.OtherSendRecID, dbo.Persons.PersonName, dbo.Structures.stName, dbo.OtherSendRecLetter.GOtherSendRecID, dbo.Structures.stCode,
        dbo.OtherSendRecLetter.GCompanyID, dbo.OtherSendRecLetter.GLetterID, dbo.OtherSendRecLetter.GPersonID, dbo.OtherSendRecLetter.GStructureID
FROM    dbo.Persons INNER JOIN dbo.OtherSendRecLetter ON dbo.Persons.GPersonID = dbo.OtherSendRecLetter.GPersonID INNER JOIN
        dbo.Structures ON dbo.OtherSendRecLetter.GStructureID = dbo.Structures.GstID
UNION ALL
SELECT  dbo.OtherSendRecLetter.OtherSendRecID, '' AS PersonName, dbo.Structures.stName, dbo.OtherSendRecLetter.GOtherSendRecID, dbo.Structures.stCode,
        dbo.OtherSendRecLetter.GCompanyID, dbo.OtherSendRecLetter.GLetterID, dbo.OtherSendRecLetter.GPersonID, dbo.OtherSendRecLetter.GStructureID
FROM    dbo.OtherSendRecLetter  INNER JOIN dbo.Structures ON dbo.OtherSendRecLetter.GStructureID = dbo.Structures.GstID
WHERE	dbo.OtherSendRecLetter.GPersonID = '00000000-0000-0000-0000-000000000000'";
            this.ExecuteCommand(sql);
        }

        /// <summary>
        /// Moves AttachedFiles from letter links and stored file content to a generic GOperID owner
        /// and a file path. Steps run in order: drop the foreign key, drop the old columns, add the
        /// new ones, copy the link across, then drop GLetterID.
        /// </summary>
        private void Alter_AttachedFiles()
        {
            // Dropped first because SQL Server will not drop a column that a constraint still
            // references.
            string sql = @"ALTER TABLE dbo.AttachedFiles DROP CONSTRAINT FK_AttachedFiles_Letters";
            this.ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.AttachedFiles DROP COLUMN LetterID, FormID, GFormID";
            this.ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.AttachedFiles ALTER COLUMN AttacheFile image NULL
                        ALTER TABLE dbo.AttachedFiles ALTER COLUMN AttachedKind tinyint NULL";
            this.ExecuteCommand(sql);

            // The two new columns are nullable, so existing rows take NULL; GOperID is filled by
            // the next statement.
            sql = @"ALTER TABLE dbo.AttachedFiles ADD
                            GOperID uniqueidentifier NULL,
                            AttachedFilePath nvarchar(500) NULL";
            this.ExecuteCommand(sql);

            // Copies each row's GLetterID into GOperID. This has to happen before GLetterID is
            // dropped below, or existing attachments would lose their owner link. It runs as its
            // own command because a batch that adds a column cannot reliably refer to that column
            // in the same batch.
            sql = @"UPDATE AttachedFiles SET GOperID = GLetterID";
            this.ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.AttachedFiles DROP COLUMN GLetterID, AttacheFile, FileName";
            this.ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates StructureToPerson, linking a structure to a person with an IsActive flag. Its
        /// key gets a NEWID() default through a separate ALTER in the same batch. CreatedDate and
        /// CreatedBy are NOT NULL nchar(10) with no default, so every insert must supply them.
        /// </summary>
        private void Alter_StructureKartabl()
        {
            string sql = @"CREATE TABLE [dbo].[StructureToPerson](
	[StructureToPersonID] [uniqueidentifier] NOT NULL,
	[GStructureID] [uniqueidentifier] NOT NULL,
	[GPersonID] [uniqueidentifier] NOT NULL,
	[IsActive] [bit] NOT NULL,
	[CreatedDate] [nchar](10) NOT NULL,
	[CreatedBy] [nchar](10) NOT NULL,
	[LastUpdatedDate] [nchar](10) NULL,
	[LastUpdatedBy] [nchar](10) NULL,
    CONSTRAINT [PK_StructureToPerson1] PRIMARY KEY CLUSTERED
(
	[StructureToPersonID] ASC
) ON [PRIMARY]
) ON [PRIMARY]
ALTER TABLE [dbo].[StructureToPerson] ADD  CONSTRAINT [DF_StructureToPerson_StructureToPersonID]  DEFAULT (newid()) FOR [StructureToPersonID] ";
            this.ExecuteCommand(sql);
        }
    }
}
