/*
 * Builds and runs T-SQL schema scripts for a SQL Server installation: an attachment database,
 * visitor settings, menu columns and views, user-group cleanup, form and workflow tables, CRM
 * reception tables, and B2B users and messenger channels. Each private method assembles script
 * strings one at a time and passes each, in order, to the class's ExecuteCommand helper. The
 * methods share no fields, so the only coupling is through database objects. Call order matters
 * where views join other tables: TbUsersB2B must exist before CRMReceptionB2B builds its view, and
 * BOForms must exist before Workfolow does. Most scripts have no existence checks.
 */
using System;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Attaches or creates a separate DORSANEX_Attachment database whose files sit in the Data
        /// folder under DBPath, then adds the AttachedFiles table to it.
        /// </summary>
        private void DORSANEX_Attachment(string DBPath)
        {
            string Script;
            // Doubles every single quote so the path stays valid inside the N'...' literals it is
            // spliced into. For example, C:\App's becomes C:\App''s. A null DBPath becomes empty,
            // which leaves a path starting with \Data\.
            var SafePath = (DBPath ?? string.Empty).Replace("'", "''");
            var DataSource = SafePath + @"\Data\DORSANEX_Attachment";
            // Attaches existing .mdf and _Log.ldf files as the database. If the attached database
            // is owned by the current login, sp_changedbowner then makes sa its owner, with
            // @map=false.
            Script = @"CREATE DATABASE [DORSANEX_Attachment] ON
                                ( FILENAME = N'" + DataSource + @".mdf' ),
                                ( FILENAME = N'" + DataSource + @"_Log.ldf' )
                                FOR ATTACH;
                                IF EXISTS ( SELECT name
                                FROM master.sys.databases sd
                                WHERE name = N'DORSANEX_Attachment'
                                AND SUSER_SNAME(sd.owner_sid) = SUSER_SNAME() )
                                EXEC [DORSANEX_Attachment].dbo.sp_changedbowner @loginame=N'sa',
                                @map=false";
            ExecuteCommand(Script);
            
            // Creates the same database with named data and log files, using the same file names
            // as the attach script.
            Script = @"CREATE DATABASE [DORSANEX_Attachment]
 ON  PRIMARY
( NAME = N'DORSANEX_Attachment', FILENAME = N'" + SafePath + @"\Data\DORSANEX_Attachment.MDF' )
 LOG ON
( NAME = N'DORSANEX_Attachment_log', FILENAME = N'" + SafePath + @"\Data\DORSANEX_Attachment_Log.LDF')";
            ExecuteCommand(Script);

            // Uses three-part names so the table lands in the attachment database whatever the
            // connection's current database is. FileData as varbinary(max) holds the file bytes.
            Script = @"CREATE TABLE [DORSANEX_Attachment].[dbo].[AttachedFiles](
	[GAttachedFilesID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[Description] [nvarchar](1000) NOT NULL,
	[AttachecFilesName] [nvarchar](150) NULL,
	[CompanyName] [nvarchar](50) NULL,
	[FileData] [varbinary](max) NULL,
	[GOperID] [uniqueidentifier] NULL,
PRIMARY KEY CLUSTERED
(
	[GAttachedFilesID] ASC
) ON [PRIMARY]
) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";
            ExecuteCommand(Script);

            // Adds the GUID default after the table exists. Inserts that omit GAttachedFilesID
            // then get newid().
            Script = @"ALTER TABLE [DORSANEX_Attachment].[dbo].[AttachedFiles] ADD  DEFAULT (newid()) FOR [GAttachedFilesID]";
            ExecuteCommand(Script);
        }

        /// <summary>
        /// Creates a settings table and a log table with the same three columns plus who and when.
        /// </summary>
        private void CreateVizitorSetting()
        {
            var Script = @"CREATE TABLE [dbo].[VizitorSetting](
	                                [VizIsEjbari] [bit] NOT NULL,
	                                [GVizitorID] [uniqueidentifier] NULL,
	                                [MaxVizInFactor] [int] NOT NULL
                                ) ON [PRIMARY]";
            ExecuteCommand(Script);

            Script = @"CREATE TABLE [dbo].[VizitorSettingLog](
	                        [VizIsEjbari] [bit] NOT NULL,
	                        [GVizitorID] [uniqueidentifier] NULL,
	                        [MaxVizInFactor] [int] NOT NULL,
	                        [CreatedDate] [datetime] NOT NULL,
	                        [CreatedBy] [uniqueidentifier] NOT NULL
                        ) ON [PRIMARY] ";
            ExecuteCommand(Script);

            // The named default fills CreatedDate with the server time when an insert omits it.
            // CreatedBy has no default and must be supplied.
            Script = @"ALTER TABLE [dbo].[VizitorSettingLog] ADD  CONSTRAINT [DF_VizitorSettingLog_CreatedDate]  DEFAULT (getdate()) FOR [CreatedDate]";
            ExecuteCommand(Script);
        }

        /// <summary>
        /// Extends TUA_Menu so a menu item can point at a form, a report or an image. It then
        /// builds views that expose those columns.
        /// </summary>
        private void Alter_TUA_Menu()
        {
            var Script = "ALTER TABLE TUA_Menu ADD GFormID UNIQUEIDENTIFIER NULL";
            ExecuteCommand(Script);

            // Using NOT NULL with DEFAULT(0) fills navigateType with 0 on every existing row, so
            // the column can be added to a populated table.
            Script = "ALTER TABLE TUA_Menu ADD navigateType TINYINT NOT NULL DEFAULT(0)";
            ExecuteCommand(Script);

            Script = "ALTER TABLE TUA_Menu ADD mImgUrl NVARCHAR(200) NULL";
            ExecuteCommand(Script);

            Script = "ALTER TABLE TUA_Menu ADD GReportsID UNIQUEIDENTIFIER NULL";
            ExecuteCommand(Script);

            // Left joins keep menu rows that have no form or report. Those rows show NULL
            // FormCode, FormName, ReportsCode and ReportsName. The view needs SecCustomForms and
            // SecCustomReports to exist.
            Script = @"CREATE VIEW [dbo].[View_TUA_MenuWithForm]
AS
SELECT tm.GMenuID, tm.MenuId, tm.mCode, tm.mParentCode, tm.mTitle, tm.mType, tm.mActive, tm.mDate, tm.mOrder, tm.mPrgCode, tm.pcode, tm.SoftwareTypeCode, tm.GCompanyID, tm.NavigateUrl, tm.ImageUrl, tm.GLanguageID,
    tm.GFormID, sf.FormCode, sf.FormName, sr.ReportsCode, sr.ReportsPersianTitle AS ReportsName, tm.GReportsID, tm.navigateType, tm.mImgUrl
FROM   dbo.TUA_Menu AS tm LEFT OUTER JOIN
    dbo.SecCustomForms AS sf ON tm.GFormID = sf.GFormID LEFT OUTER JOIN
    dbo.SecCustomReports AS sr ON tm.GReportsID = sr.GReportsID;
                                ";
            ExecuteCommand(Script);

            // Inner joins yield one row per user and accessible menu. A user appears only when
            // they belong to a group that has TUA_GroupMenuAccess rows whose mCode matches a menu.
            // SystemOrder maps mType H, S, M and L to 0 through 3; any other mType gives NULL.
            Script = @"CREATE VIEW [dbo].[View_MenuAccessWeb]
AS
SELECT        gma.gCode, uu.uID,tm.GMenuID, tm.MenuId, tm.mCode, tm.mParentCode, tm.mTitle, tm.mType, tm.mActive, tm.mDate, tm.mOrder, tm.mPrgCode, tm.pcode, tm.SoftwareTypeCode, tm.GCompanyID, tm.NavigateUrl, tm.GLanguageID, tm.GFormID, tm.navigateType, tm.mImgUrl, tm.GReportsID, CASE tm.mType WHEN 'H' THEN 0 WHEN 'S' THEN 1 WHEN 'M' THEN 2 WHEN 'L' THEN 3 END AS SystemOrder
FROM            dbo.TUA_GroupUser AS gu INNER JOIN
                         dbo.TUA_User AS uu ON gu.uID = uu.uID INNER JOIN
                         dbo.TUA_GroupMenuAccess AS gma ON gu.gCode = gma.gCode INNER JOIN
                         dbo.TUA_Menu AS tm ON gma.mCode = tm.mCode left outer join
						 dbo.TUA_MenuTitle as tme ON tme.mCode = tm.mCode
                                ";
            ExecuteCommand(Script);

            // Repeats the exact definition with ALTER, so a view that already existed is replaced
            // with this body.
            Script = @"ALTER VIEW [dbo].[View_MenuAccessWeb]
AS
SELECT        gma.gCode, uu.uID,tm.GMenuID, tm.MenuId, tm.mCode, tm.mParentCode, tm.mTitle, tm.mType, tm.mActive, tm.mDate, tm.mOrder, tm.mPrgCode, tm.pcode, tm.SoftwareTypeCode, tm.GCompanyID, tm.NavigateUrl, tm.GLanguageID, tm.GFormID, tm.navigateType, tm.mImgUrl, tm.GReportsID, CASE tm.mType WHEN 'H' THEN 0 WHEN 'S' THEN 1 WHEN 'M' THEN 2 WHEN 'L' THEN 3 END AS SystemOrder
FROM            dbo.TUA_GroupUser AS gu INNER JOIN
                         dbo.TUA_User AS uu ON gu.uID = uu.uID INNER JOIN
                         dbo.TUA_GroupMenuAccess AS gma ON gu.gCode = gma.gCode INNER JOIN
                         dbo.TUA_Menu AS tm ON gma.mCode = tm.mCode left outer join
						 dbo.TUA_MenuTitle as tme ON tme.mCode = tm.mCode
                                ";
            ExecuteCommand(Script);

        }

        /// <summary>
        /// Reduces TUA_GroupUser to one group per user, then enforces that with a unique index on
        /// uID.
        /// </summary>
        private void Alter_TUA_GroupUser()
        {
            // Runs only when some uID has more than one row. It then rewrites the whole table, not
            // just the duplicates, keeping the smallest gCode for each user. For example, rows
            // (U,3) and (U,5) become one row (U,3). Every reinserted row gets guDate '' and
            // GCompanyID NULL, including rows for users that had only one.
            var Script = @"IF EXISTS (SELECT TOP 1 1 FROM [TUA_GroupUser] GROUP BY [uID] HAVING COUNT(*) > 1)
BEGIN
	SELECT DISTINCT [uID], MinGCode INTO #Tmp
	FROM [TUA_GroupUser] OUTER APPLY
		(SELECT MIN(GCode) AS MinGCode FROM [TUA_GroupUser] AS TG WHERE TG.[uID] = [TUA_GroupUser].[uID]) AS MG
	DELETE FROM [TUA_GroupUser]
	INSERT INTO [dbo].[TUA_GroupUser] ([uID], [gCode], [guDate], [GCompanyID])
	SELECT [uID], MinGCode, '', NULL FROM #Tmp
END";
            ExecuteCommand(Script);

            // Creating a unique index fails while duplicate uID values exist, which is why the
            // cleanup runs first. IGNORE_DUP_KEY = ON makes later inserts of an existing uID get
            // discarded with a warning rather than raise an error.
            Script = @"CREATE UNIQUE NONCLUSTERED INDEX IX_TUA_GroupUser ON dbo.TUA_GroupUser
	(
	uID
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(Script);
        }

        /// <summary>
        /// Creates the BOForms catalogue and seeds 18 rows with fixed GUIDs and codes 00001 to
        /// 00018. Other tables and views refer to a form by GFormID, so these GUIDs have to stay
        /// stable.
        /// </summary>
        private void BOForms()
        {
            var Script = @"CREATE TABLE [dbo].[BOForms](
	[GFormID] [uniqueidentifier] NOT NULL PRIMARY KEY,
	[FormCode] [nvarchar](5) NULL,
	[FormName] [nvarchar](50) NULL,
	[FormDescription] [nvarchar](500) NULL) ";
            ExecuteCommand(Script);

            // These inserts have no existence checks. Running them against a table that already
            // holds these GUIDs collides on the GFormID primary key.
            Script = @"INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('3712AF6D-1572-485C-BB98-62DE6AA187D1', '00001', N'فاکتور فروش', N'فروش')";
            ExecuteCommand(Script);

            Script = @"INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('36A25ACD-BA26-4417-A75C-C5209592652E', '00002', N'مشتری', N'تعریف مشتری')";
            ExecuteCommand(Script);

            Script = @"INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('1520DBD1-DDEC-4A8C-9A04-895040401E6F', '00003', N'پرسنل', N'پرسنل')";
            ExecuteCommand(Script);

            Script = @"INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('2290FE55-B93E-4408-9D5F-95E7290115F8', '00004', N'مرکز هزینه', N'مرکز هزینه')";
            ExecuteCommand(Script);

            Script = @"INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('B9561999-7B66-42C0-8988-2BAAAAC41169', '00005', N'پروژه', N'پروژه')";
            ExecuteCommand(Script);

            Script = @"INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('6BBE1005-CB79-4653-9F37-FF4C336FC42B', '00006', N'بازاریاب', N'بازاریاب')";
            ExecuteCommand(Script);

            Script = @"INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('EC048B78-23A4-432A-80A6-8443CF2CEF4C', '00007', N'LC', N'LC')";
            ExecuteCommand(Script);

            Script = @"INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('ABE6D6B1-5FE1-47AD-8A46-19EF70870B64', '00008', N'تفصیل', N'تفصیل')";
            ExecuteCommand(Script);

            Script = @"INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('D512EA57-0978-4155-B8DA-0669DD74971B', '00009', N'گروه کالا', N'گروه کالا')";
            ExecuteCommand(Script);

            Script = @"INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('D0A1DD23-602F-4149-B82B-182D0A3E7997', '00010', N'کالا', N'کالا')";
            ExecuteCommand(Script);

            Script = @"INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('15882931-1614-4B84-A7AF-7F11B33A7F27', '00011', N'گروه خدمات', N'گروه خدمات')";
            ExecuteCommand(Script);

            Script = @"INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('2077B3CB-5631-41B6-A6B1-D9317932BC6E', '00012', N'خدمات', N'خدمات')";
            ExecuteCommand(Script);

            Script = @"INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('E3CDB6C3-52EA-4B33-8081-F260C99827C7', '00013', N'درخواست مشتری', N'درخواست مشتری')";
            ExecuteCommand(Script);

            Script = @"INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('10DE3C4E-0BED-4EA0-A5CE-61510EB48FDC', '00014', N'درخواست فروش', N'درخواست فروش')";
            ExecuteCommand(Script);

            Script = @"INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('04980B17-6C3A-475C-894E-897C20EC650A', '00015', N'پیش فاکتور', N'پیش فاکتور')";
            ExecuteCommand(Script);

            Script = @"INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('0730E540-7A05-4901-8C09-66122FA2F79E', '00016', N'برگشت از فروش', N'برگشت از فروش')";
            ExecuteCommand(Script);

            Script = @"INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('F296DC23-D1DA-4A75-AA31-73BD1D0DBAAA', '00017', N'رسید انبار', N'رسید انبار')";
            ExecuteCommand(Script);

            Script = @"INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('810EBAF7-038B-44F5-A25E-6AF53D91A7C6', '00018', N'حواله انبار', N'حواله انبار')";
            ExecuteCommand(Script);
        }

        /// <summary>
        /// Creates the Workflow table and a view that pairs each workflow with its BOForms entry.
        /// </summary>
        private void Workfolow()
        {
            // GFormID is required but has no foreign key, so nothing in the schema ties it to a
            // BOForms row. The GWorkflowID primary key has no default, so callers must supply it.
            var Script = @"CREATE TABLE [dbo].[Workflow](
	[GWorkflowID] [uniqueidentifier] NOT NULL PRIMARY KEY,
	[WorkflowName] [nvarchar](500) NULL,
	[WorkflowFile] [varbinary](max) NULL,
	[GFormID] [uniqueidentifier] NOT NULL,
	[CreatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [datetime] NOT NULL DEFAULT (GETDATE()),
	[Active] [bit] NULL) ";
            ExecuteCommand(Script);

            // Creates the view with a minimal body first, then ALTER sets the real definition. The
            // ALTER therefore works whether or not the view already existed.
            Script = @"CREATE VIEW [dbo].[View_WorkflowBOForms]
AS
SELECT * FROM dbo.BOForms ";
            ExecuteCommand(Script);
            // The inner join returns only forms that have at least one workflow, with one row per
            // workflow. A form with two workflows appears twice.
            Script = @"ALTER VIEW [dbo].[View_WorkflowBOForms]
AS
SELECT Wf.GWorkflowID, Wf.WorkflowName, Wf.WorkflowFile, Wf.GFormID, Wf.CreatedBy, Wf.CreatedDate, Bof.FormCode, Bof.FormName, Bof.FormDescription, Wf.Active
FROM   dbo.BOForms AS Bof INNER JOIN dbo.Workflow AS Wf ON Bof.GFormID = Wf.GFormID";
            ExecuteCommand(Script);
        }

        private void SendKalaType()
        {
            // CreatedDate and LastUpdatedDate are stored as nchar(10) strings, not datetime
            // values. They are fixed-length, so shorter values are padded with spaces.
            var Script = @"CREATE TABLE [dbo].[SendKalaType](
	                                [SendKalaTypeID] [uniqueidentifier] NOT NULL,
	                                [SendKalaTypeTitle] [nvarchar](50) NOT NULL,
	                                [CreatedBy] [uniqueidentifier] NOT NULL,
	                                [CreatedDate] [nchar](10) NOT NULL,
	                                [LastUpdatedBy] [uniqueidentifier] NULL,
	                                [LastUpdatedDate] [nchar](10) NULL,
                                 CONSTRAINT [PK_SendKalaType] PRIMARY KEY CLUSTERED
                                (
	                                [SendKalaTypeID] ASC
                                ) ON [PRIMARY]
                                ) ON [PRIMARY] ";
            ExecuteCommand(Script);

            // The default lets inserts omit SendKalaTypeID and receive newid().
            Script = @"ALTER TABLE [dbo].[SendKalaType] ADD  CONSTRAINT [DF_SendKalaType_ErsalKalaID]  DEFAULT (newid()) FOR [SendKalaTypeID]";
            ExecuteCommand(Script);
        }

        /// <summary>
        /// Builds the reception status lookup, seeds it, then creates the reception table, its
        /// foreign key, a joined view and an operation link table. The status table must exist
        /// before the foreign key and the view.
        /// </summary>
        private void CRMReceptionB2B()
        {
            // ReceptionStatusID is an identity value for display or ordering, but the clustered
            // key and the foreign key target is the GUID column.
            var Script = @"CREATE TABLE[dbo].[CRMReceptionStatus] (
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
            ExecuteCommand(Script);

            Script =  @"ALTER TABLE [dbo].[CRMReceptionStatus] ADD  CONSTRAINT [DF_CRMReceptionStatus_GReceptionStatusID]  DEFAULT (newid()) FOR [GReceptionStatusID]";
            ExecuteCommand(Script);

            // Each seed row is inserted only if no row matches both its GUID and its code, so
            // reruns skip statuses already present. Codes 00001 to 00005 have EndWorking 0; codes
            // 00006 and 00007 have EndWorking 1.
            Script = @"if Not Exists (Select Top 1 1 From CRMReceptionStatus
				        Where GReceptionStatusID = '5632fd97-0c01-40f4-a575-f0ec03f95c96' And ReceptionStatusCode = '00001')
                    INSERT INTO [dbo].[CRMReceptionStatus]([GReceptionStatusID],[ReceptionStatusCode],[ReceptionStatusDes],[EndWorking])
                             VALUES ('5632fd97-0c01-40f4-a575-f0ec03f95c96' , '00001', N'ثبت شده', 0)  ";
            ExecuteCommand(Script);

            Script = @"if Not Exists (Select Top 1 1 From CRMReceptionStatus
				        Where GReceptionStatusID = 'e47a182d-2f8f-45c8-8607-16bd096ba1f2' And ReceptionStatusCode = '00002')
                    INSERT INTO [dbo].[CRMReceptionStatus]([GReceptionStatusID],[ReceptionStatusCode],[ReceptionStatusDes],[EndWorking])
                             VALUES ('e47a182d-2f8f-45c8-8607-16bd096ba1f2' , '00002', N'دریافت توسط شرکت', 0)  ";
            ExecuteCommand(Script);

            Script = @"if Not Exists (Select Top 1 1 From CRMReceptionStatus
				        Where GReceptionStatusID = '1e8e63ad-18dd-4924-a6d9-6924b00b91d8' And ReceptionStatusCode = '00003')
                    INSERT INTO [dbo].[CRMReceptionStatus]([GReceptionStatusID],[ReceptionStatusCode],[ReceptionStatusDes],[EndWorking])
                             VALUES ('1e8e63ad-18dd-4924-a6d9-6924b00b91d8' , '00003', N'ارجاع به تعمیرکار', 0)  ";
            ExecuteCommand(Script);

            Script = @"if Not Exists (Select Top 1 1 From CRMReceptionStatus
				        Where GReceptionStatusID = '8b81962d-c029-489b-a204-6a8d1a6959bf' And ReceptionStatusCode = '00004')
                    INSERT INTO [dbo].[CRMReceptionStatus]([GReceptionStatusID],[ReceptionStatusCode],[ReceptionStatusDes],[EndWorking])
                             VALUES ('8b81962d-c029-489b-a204-6a8d1a6959bf' , '00004', N'در حال تعمیر', 0)  ";
            ExecuteCommand(Script);

            Script = @"if Not Exists (Select Top 1 1 From CRMReceptionStatus
				        Where GReceptionStatusID = 'dbe43a5e-9a47-4e6e-b6e7-7bc5dc7c9925' And ReceptionStatusCode = '00005')
                    INSERT INTO [dbo].[CRMReceptionStatus]([GReceptionStatusID],[ReceptionStatusCode],[ReceptionStatusDes],[EndWorking])
                             VALUES ('dbe43a5e-9a47-4e6e-b6e7-7bc5dc7c9925' , '00005', N'منتظر تامین قطعات', 0)  ";
            ExecuteCommand(Script);

            Script = @"if Not Exists (Select Top 1 1 From CRMReceptionStatus
				        Where GReceptionStatusID = 'dbcc21fa-0edc-4613-9721-0e089680f67d' And ReceptionStatusCode = '00006')
                    INSERT INTO [dbo].[CRMReceptionStatus]([GReceptionStatusID],[ReceptionStatusCode],[ReceptionStatusDes],[EndWorking])
                             VALUES ('dbcc21fa-0edc-4613-9721-0e089680f67d' , '00006', N'تعمیر شده', 1)  ";
            ExecuteCommand(Script);

            Script = @"if Not Exists (Select Top 1 1 From CRMReceptionStatus
				        Where GReceptionStatusID = '4e3a279e-ca07-4807-a20d-e219f5ce21a8' And ReceptionStatusCode = '00007')
                    INSERT INTO [dbo].[CRMReceptionStatus]([GReceptionStatusID],[ReceptionStatusCode],[ReceptionStatusDes],[EndWorking])
                             VALUES ('4e3a279e-ca07-4807-a20d-e219f5ce21a8' , '00007', N'غیر قابل تعمیر', 1)  ";
            ExecuteCommand(Script);

            // Date and time are text: nvarchar(10) for the date and nvarchar(5) for the time,
            // which fits a value such as 14:30. GCRMReceptionStatusID and GUserID are required.
            Script = @"CREATE TABLE [dbo].[CRMReceptionB2B](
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
            ExecuteCommand(Script);

            // Adds FilePath as a nullable column, so existing rows get NULL.
            Script = @"ALTER TABLE[dbo].[CRMReceptionB2B] ADD FilePath [nvarchar](500) NULL ";
            ExecuteCommand(Script);

            Script = @"ALTER TABLE [dbo].[CRMReceptionB2B] ADD CONSTRAINT[DF_CRMReceptionB2B_GCRMReceptionID]  DEFAULT(newid()) FOR[GCRMReceptionID]";
            ExecuteCommand(Script);

            Script = @"ALTER TABLE [dbo].[CRMReceptionB2B] ADD [FilePath] [nvarchar](500) NULL";
            ExecuteCommand(Script);

            // WITH CHECK validates existing rows when the key is added. From then on, every
            // GCRMReceptionStatusID must match a GReceptionStatusID in CRMReceptionStatus.
            Script = @"ALTER TABLE [dbo].[CRMReceptionB2B]  WITH CHECK ADD CONSTRAINT[FK_CRMReceptionB2B_CRMReceptionStatus] FOREIGN KEY([GCRMReceptionStatusID])
                        REFERENCES[dbo].[CRMReceptionStatus]([GReceptionStatusID]) ";
            ExecuteCommand(Script);

            // Enables the constraint for later inserts and updates.
            Script = @"ALTER TABLE [dbo].[CRMReceptionB2B] CHECK CONSTRAINT[FK_CRMReceptionB2B_CRMReceptionStatus]";
            ExecuteCommand(Script);

            // Both joins are inner, so a reception whose GUserID has no TbUsersB2B row is left out
            // of the view. CREATE VIEW needs TbUsersB2B to exist already.
            Script = @"CREATE VIEW [dbo].[View_CRMReceptionB2B]
                                    AS
                        SELECT        dbo.CRMReceptionB2B.*, dbo.TbUsersB2B.NickName, dbo.TbUsersB2B.FullName, dbo.CRMReceptionStatus.ReceptionStatusDes, dbo.CRMReceptionStatus.ReceptionStatusCode, dbo.CRMReceptionStatus.EndWorking
                        FROM            dbo.CRMReceptionB2B INNER JOIN
                                                 dbo.TbUsersB2B ON dbo.CRMReceptionB2B.GUserID = dbo.TbUsersB2B.GUserID INNER JOIN
                                                 dbo.CRMReceptionStatus ON dbo.CRMReceptionB2B.GCRMReceptionStatusID = dbo.CRMReceptionStatus.GReceptionStatusID";
            ExecuteCommand(Script);
            
            // A link table with no key or constraints: all columns are nullable and duplicate rows
            // are allowed. Kind distinguishes the kind of link for each GOperID.
            Script =  @"CREATE TABLE [dbo].[CRMReceptionToOper](
	                        [GCRMReceptionID] [uniqueidentifier] NULL,
	                        [Kind] [int] NULL,
	                        [GOperID] [uniqueidentifier] NULL
                        ) ON [PRIMARY] ";
            ExecuteCommand(Script);
        }

        /// <summary>
        /// A title lookup keyed by GUID with no default, so each insert must supply
        /// GLavazemJanebiID.
        /// </summary>
        private void CRMLavazemJanebi()
        {
            var Script = @"CREATE TABLE [dbo].[CRMLavazemJanebi](
	                                [GLavazemJanebiID] [uniqueidentifier] NOT NULL,
	                                [LavazemJanebiTitle] [nvarchar](50) NOT NULL,
                                 CONSTRAINT [PK_CRMLavazemJanebi] PRIMARY KEY CLUSTERED
                                (
	                                [GLavazemJanebiID] ASC
                                ) ON [PRIMARY]
                                ) ON [PRIMARY] ";
            ExecuteCommand(Script);
        }

        /// <summary>
        /// Same shape as the other CRM title lookups: the GUID key has no default and titles are
        /// limited to 50 characters.
        /// </summary>
        private void CRMMoshkelKala()
        {
            var Script = @"CREATE TABLE [dbo].[CRMMoshkelKala](
									[GMoshkelKalaID] [uniqueidentifier] NOT NULL,
									[MoshkelKalaTitle] [nvarchar](50) NOT NULL,
								 CONSTRAINT [PK_CRMMoshkelKala] PRIMARY KEY CLUSTERED
								(
									[GMoshkelKalaID] ASC
								) ON [PRIMARY]
								) ON [PRIMARY] ";
            ExecuteCommand(Script);
        }

        /// <summary>
        /// Same shape again. Reception rows store MoshkelZaheri as free text rather than through a
        /// key into this table.
        /// </summary>
        private void CRMMoshkelZaheri()
        {
            var Script = @"CREATE TABLE [dbo].[CRMMoshkelZaheri](
	                                [GMoshkelZaheriID] [uniqueidentifier] NOT NULL,
	                                [MoshkelZaheriTitle] [nvarchar](50) NOT NULL,
                                 CONSTRAINT [PK_CRMMoshkelZaheri] PRIMARY KEY CLUSTERED
                                (
	                                [GMoshkelZaheriID] ASC
                                ) ON [PRIMARY]
                                ) ON [PRIMARY] ";
            ExecuteCommand(Script);
        }

        /// <summary>
        /// Creates the B2B user table that View_CRMReceptionB2B joins to, so it must run before
        /// CRMReceptionB2B.
        /// </summary>
        private void TbUsersB2B()
        {
            // GUserID, RegDate and AnswerCount fill in by default. Password is stored as bytes up
            // to 100 long and is required, as are Mobile and IsModir. NickName has no unique
            // constraint.
            var Script = @"CREATE TABLE [dbo].[TbUsersB2B](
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
            ExecuteCommand(Script);
        }

        /// <summary>
        /// Stores up to three messenger channel and number pairs for each customer, one row per
        /// GCustomerID.
        /// </summary>
        private void CreateCustomerMessengerChannel()
        {
            // The OBJECT_ID check makes the script skip creation when the table exists, so reruns
            // are harmless. Each Channel value defaults to 0 and must lie between 0 and 6. An
            // insert or update with Channel2 = 7, for example, is rejected by
            // CK_CustomerMsg_Channels.
            var Script = @"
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
            ExecuteCommand(Script);
        }
    }
}
