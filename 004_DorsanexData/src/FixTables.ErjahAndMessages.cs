/*
 * Holds schema migration steps for a SQL Server database as private methods of the partial
 * FixTables class. Each method sends a fixed series of T-SQL statements, one at a time, through
 * ExecuteCommand. The steps move tables from older key columns to uniqueidentifier keys, seed
 * lookup rows with fixed GUIDs, create the Imprest, Mission and Vacation request tables, rebuild
 * Erjah and its views, and add triggers that set HasLetter or HasMessage on TUA_User. The only
 * state is the local sqlCommand string. The order of statements matters, because later statements
 * read or constrain columns that earlier ones add or drop.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Moves the link between an attachment and its message from MessageID to GMessageID, then
        /// makes GAttachedFilesID the clustered primary key.
        /// </summary>
        private void MessageAttachedFiles()
        {
            // GMessageID is added as nullable and takes each existing attachment's message from
            // MessageID before that column is dropped (a link already set is kept).
            string sqlCommand = @"ALTER TABLE dbo.MessageAttachedFiles ADD GMessageID uniqueidentifier NULL";
            ExecuteCommand(sqlCommand);
            // The correlated subquery finds the Messages row with the same MessageID. If none
            // matches, it yields NULL and GMessageID stays NULL. If more than one Messages row
            // shares that MessageID, the subquery returns several values and the UPDATE raises an
            // error.
            sqlCommand = @"UPDATE dbo.MessageAttachedFiles SET GMessageID = ISNULL(GMessageID, (SELECT M.GMessageID FROM dbo.Messages AS M WHERE M.MessageID = MessageAttachedFiles.MessageID))";
            ExecuteCommand(sqlCommand);
            // The drop has to follow the UPDATE above, because that UPDATE reads MessageID.
            sqlCommand = @"ALTER TABLE dbo.MessageAttachedFiles DROP COLUMN MessageID";
            ExecuteCommand(sqlCommand);
            // The old key is removed before the new one is added, since a table can hold only one
            // primary key.
            sqlCommand = @"ALTER TABLE dbo.MessageAttachedFiles DROP CONSTRAINT PK_MessageAttachedFiles";
            ExecuteCommand(sqlCommand);
            // Creating this key fails if any existing row has a NULL or duplicate
            // GAttachedFilesID. With IGNORE_DUP_KEY OFF, a later insert of a duplicate id is
            // rejected instead of being skipped.
            sqlCommand = @"ALTER TABLE dbo.MessageAttachedFiles ADD CONSTRAINT
	PK_MsgAttachedFiles PRIMARY KEY CLUSTERED
	(
	GAttachedFilesID
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sqlCommand);
        }

        /// <summary>
        /// Rekeys SendReceive, Subject and Kelase on their uniqueidentifier columns and then
        /// inserts seed rows with fixed GUIDs. Once the GUID is the primary key, running these
        /// inserts a second time breaks the key and fails, so no duplicate seed rows are created.
        /// </summary>
        private void Insert_SendReceive_Subject_Kelase()
        {
            string sqlCommand = @"ALTER TABLE dbo.SendReceive DROP CONSTRAINT PK_SendReceive";
            ExecuteCommand(sqlCommand);
            // The new clustered key needs every existing GsrID to be non-null and unique.
            // Otherwise this ALTER fails and the table is left with no primary key.
            sqlCommand = @"ALTER TABLE dbo.SendReceive ADD CONSTRAINT
	                            PK_SendReceive PRIMARY KEY CLUSTERED
	                            (
	                            GsrID
	                            )";
            ExecuteCommand(sqlCommand);
            // The N prefix makes the literal nvarchar, so the Persian text keeps its characters
            // instead of being converted to a single-byte code page.
            sqlCommand = @"INSERT INTO [dbo].[SendReceive]
                              ([srName]
                              ,[GsrID])
                               VALUES
                              (N'ارجاع داخلی'
                              ,'11111111-1111-1111-1111-111111111111')";
            ExecuteCommand(sqlCommand);
            sqlCommand = @"ALTER TABLE dbo.Subject DROP CONSTRAINT PK_Subject";
            ExecuteCommand(sqlCommand);
            sqlCommand = @"ALTER TABLE dbo.Subject ADD CONSTRAINT
	                            PK_Subject PRIMARY KEY CLUSTERED
	                            (
	                            GsID
	                            )";
            ExecuteCommand(sqlCommand);
            // This is the first of six Subject seed rows, with codes '002' to '007'. Each row has
            // its own GUID, and all six share the same GsParentID. The codes are quoted strings,
            // so the leading zeros are kept.
            sqlCommand = @"INSERT INTO [dbo].[Subject]
                          ([sName]
                          ,[sCode]
                          ,[GsID]
                          ,[GsParentID])
                           VALUES
                          (N'فیش حقوقی'
                          ,'002'
                          ,'11111111-1111-1111-1111-111111111111'
                          ,'00000000-0000-0000-0000-000000000000')";
            ExecuteCommand(sqlCommand);
            sqlCommand = @"INSERT INTO [dbo].[Subject]
                          ([sName]
                          ,[sCode]
                          ,[GsID]
                          ,[GsParentID])
                           VALUES
                          (N'احکام'
                          ,'003'
                          ,'22222222-2222-2222-2222-222222222222'
                          ,'00000000-0000-0000-0000-000000000000')";
            ExecuteCommand(sqlCommand);
            sqlCommand = @"INSERT INTO [dbo].[Subject]
                          ([sName]
                          ,[sCode]
                          ,[GsID]
                          ,[GsParentID])
                           VALUES
                          (N'درخواست مرخصی'
                          ,'004'
                          ,'33333333-3333-3333-3333-333333333333'
                          ,'00000000-0000-0000-0000-000000000000')";
            ExecuteCommand(sqlCommand);
            sqlCommand = @"INSERT INTO [dbo].[Subject]
                          ([sName]
                          ,[sCode]
                          ,[GsID]
                          ,[GsParentID])
                           VALUES
                          (N'درخواست ماموریت'
                          ,'005'
                          ,'44444444-4444-4444-4444-444444444444'
                          ,'00000000-0000-0000-0000-000000000000')";
            ExecuteCommand(sqlCommand);
            sqlCommand = @"INSERT INTO [dbo].[Subject]
                          ([sName]
                          ,[sCode]
                          ,[GsID]
                          ,[GsParentID])
                           VALUES
                          (N'درخواست مساعده'
                          ,'006'
                          ,'55555555-5555-5555-5555-555555555555'
                          ,'00000000-0000-0000-0000-000000000000')";
            ExecuteCommand(sqlCommand);
            sqlCommand = @"INSERT INTO [dbo].[Subject]
                          ([sName]
                          ,[sCode]
                          ,[GsID]
                          ,[GsParentID])
                           VALUES
                          (N'ساعات کارکرد'
                          ,'007'
                          ,'66666666-6666-6666-6666-666666666666'
                          ,'00000000-0000-0000-0000-000000000000')";
            ExecuteCommand(sqlCommand);
            sqlCommand = @"ALTER TABLE dbo.Kelase DROP CONSTRAINT PK_Kelase";
            ExecuteCommand(sqlCommand);
            // As with SendReceive and Subject, the new key on GkID has to be in place before the
            // seed insert that follows.
            sqlCommand = @"ALTER TABLE dbo.Kelase ADD CONSTRAINT
	                            PK_Kelase PRIMARY KEY CLUSTERED
	                            (
	                            GkID
	                            )";
            ExecuteCommand(sqlCommand);
            // A single Kelase seed row with code '002'. Like the other seeds, it cannot be
            // inserted twice once GkID is the key.
            sqlCommand = @"INSERT INTO [dbo].[Kelase]
                        ([kCode]
                        ,[kName]
                        ,[GkID]
                        ,[GkParentID])
                          VALUES
                        ('002'
                        , N'بایگانی شخصی'
                        ,'11111111-1111-1111-1111-111111111111'
                        ,'00000000-0000-0000-0000-000000000000')";
            ExecuteCommand(sqlCommand);
        }

        /// <summary>
        /// Creates the Imprest table. GID is filled by NEWID() and RequestDate by the server's
        /// getdate() when an insert leaves them out. Price is an int, so it can hold amounts up to
        /// 2,147,483,647.
        /// </summary>
        private void Create_Imprest()
        {
            // Desc needs brackets because DESC is a reserved word in T-SQL.
            string sqlCommand =
                @"CREATE TABLE [dbo].[Imprest](
                               	[GID] [uniqueidentifier] NOT NULL PRIMARY KEY DEFAULT(NEWID()),
                               	[GempID] [uniqueidentifier] NULL,
                               	[Desc] [nvarchar](max) NULL,
                               	[ForGempID] [uniqueidentifier] NULL,
                               	[Price] [int] NULL,
                               	[RequestDate] [datetime] NULL DEFAULT (getdate())
                               )   ";
            ExecuteCommand(sqlCommand);

            // Narrows Desc from nvarchar(max) to nvarchar(10). SQL Server refuses this change if
            // any stored value is longer than 10 characters. A table just created here is empty,
            // so the change goes through.
            sqlCommand = @"ALTER TABLE Imprest ALTER COLUMN [Desc] [nvarchar](10) NULL";
            ExecuteCommand(sqlCommand);
        }
        /// <summary>
        /// Creates the Mission table. Dates are stored as nvarchar(10) text, such as a yyyy/mm/dd
        /// string, and times as nvarchar(5), such as "08:30". GempID is required here, unlike in
        /// Imprest.
        /// </summary>
        private void Create_Mission()
        {
            string sqlCommand =
                @"CREATE TABLE [dbo].[Mission](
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
            ExecuteCommand(sqlCommand);

            // Converts Desc from nchar(10) to nvarchar(10). nchar pads every value with spaces to
            // 10 characters, while nvarchar stores only the characters given.
            sqlCommand = @"ALTER TABLE Mission ALTER COLUMN [Desc] [nvarchar](10) NULL";
            ExecuteCommand(sqlCommand);
        }
        /// <summary>
        /// Creates the Vacation table with the same columns as Mission plus Kind, a tinyint that
        /// takes values from 0 to 255.
        /// </summary>
        private void Create_Vacation()
        {
            string sqlCommand =
                @"CREATE TABLE [dbo].[Vacation](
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
            ExecuteCommand(sqlCommand);

            // Converts Desc from padded nchar(10) to nvarchar(10), the same change as in
            // Create_Mission.
            sqlCommand = @"ALTER TABLE Vacation ALTER COLUMN [Desc] [nvarchar](10) NULL";
            ExecuteCommand(sqlCommand);
        }

        /// <summary>
        /// Rebuilds Erjah around the GErjahID key. It drops the legacy columns one statement at a
        /// time, adds the new columns, sets their nullability, defines View_CustomerEmploy and
        /// View_Erjah, and installs the UpdateHasLetter insert trigger. The views have to come
        /// after the column changes, because View_Erjah names the new Erjah columns.
        /// </summary>
        private void Alter_Erjah()
        {
            // The CREATE already gives GErjahID a default and a primary key. The named default and
            // key added next are aimed at an Erjah table that existed before this method ran.
            string sqlCommand = @"Create TABLE [Erjah] (GErjahID  uniqueidentifier PRIMARY KEY DEFAULT NEWID() NOT NULL)";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE dbo.Erjah ADD CONSTRAINT DF_Erjah_GErjahID DEFAULT NEWID() FOR GErjahID";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE dbo.Erjah ADD CONSTRAINT PK_Erjah_GErjahID PRIMARY KEY CLUSTERED (GErjahID) ";
            ExecuteCommand(sqlCommand);

            // SQL Server will not drop a column that an index, a constraint or a schema-bound
            // object still depends on. Each of these drops therefore needs such dependencies
            // removed first.
            sqlCommand = @"ALTER TABLE [Erjah] DROP COLUMN [ErjahID]";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] DROP COLUMN [LetterID]";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] DROP COLUMN [SenderID]";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] DROP COLUMN [ReceiverID]";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] DROP COLUMN [SenderSematID]";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] DROP COLUMN [ReceiverSematID]";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] DROP COLUMN [MainPageID]";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] DROP COLUMN [GSenderSematID]";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] DROP COLUMN [GReceiverSematID]";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] DROP COLUMN [DocumentStatusCode]";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] DROP COLUMN [FormKindID]";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] DROP COLUMN [FormKindName]";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] DROP COLUMN [GFormKindID]";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] DROP COLUMN [IsRead]";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] DROP COLUMN [SendKind]";
            ExecuteCommand(sqlCommand);

            // Added as nullable with no default, so the step also works on a populated Erjah.
            sqlCommand = @"ALTER TABLE [Erjah] ADD  [ErjahNo] int null";
            ExecuteCommand(sqlCommand);

            // Adding a NOT NULL column that has a default fills every existing row with the
            // getdate() value taken at the time of the ALTER. This lets the add succeed on a
            // populated table.
            sqlCommand = @"ALTER TABLE [Erjah] ADD  [ErjahDate] datetime default getdate() not null";
            ExecuteCommand(sqlCommand);

            // Like ErjahNo, this column is added as nullable, so a populated table takes it too.
            sqlCommand = @"ALTER TABLE [Erjah] ADD  [Emergence] tinyint null";
            ExecuteCommand(sqlCommand);

            // The columns from here on are added without NULL or NOT NULL. Under the default ANSI
            // settings they allow nulls, so existing rows simply get NULL.
            sqlCommand = @"ALTER TABLE [Erjah] ADD  [ExpireDate] datetime";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] ADD  [ErjahDesc] nvarchar(1000)";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] ADD  [ErjahStatus] tinyint";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] ADD  [ErjahViewStatus] bit";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] ADD  [ErjahEghdamStatus] tinyint";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] ADD  [ErjahViewDate] datetime";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] ADD  [ErjahKind] tinyint";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] ADD  [GCompanyID] uniqueidentifier";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] ADD  [OperKind] int";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] ADD  [GFormID] uniqueidentifier";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] ADD  [GLetterID] uniqueidentifier";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] ADD  [IndicatorNo] nvarchar(50)";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] ADD  [GMainPageID] uniqueidentifier";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] ADD  [GReceiverID] uniqueidentifier";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] ADD  [GSenderID] uniqueidentifier";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] ADD  [BMName] uniqueidentifier";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] ADD  [WfInstanceId] uniqueidentifier";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] ADD  [GActivityID] uniqueidentifier";
            ExecuteCommand(sqlCommand);

            // Leaving NOT NULL out of ALTER COLUMN lets Emergence accept nulls under the default
            // session settings, so it stays nullable.
            sqlCommand = @"ALTER TABLE [Erjah] ALTER COLUMN Emergence tinyint";
            ExecuteCommand(sqlCommand);

            // An ALTER COLUMN that repeats the current type changes only whether nulls are
            // allowed.
            sqlCommand = @"ALTER TABLE [Erjah] ALTER COLUMN ErjahStatus tinyint";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [Erjah] ALTER COLUMN ErjahViewStatus bit";
            ExecuteCommand(sqlCommand);

            // Merges customers (type 1), employees (type 2) and users (type 3) into one list of
            // id, code and name. The column names come from the first SELECT, so employee and user
            // rows also appear under GCustomerID, CustNo and CustName. uCode is cast to
            // nvarchar(50) so that its type matches the other code columns.
            sqlCommand = @"
                        CREATE VIEW View_CustomerEmploy
                        AS
                        (
                             SELECT GCustomerID, CustNo,CustName, 1 AS type FROM tblCustomer
                              UNION ALL
                              SELECT GempID , empCode,empName +' '+ empFamily AS EmpFullName , 2 AS [type] FROM tblEmploy
                               UNION ALL
                              SELECT GuCode , cast(uCode as nvarchar(50)),uName +' '+ uTitle AS EmpFullName , 3 AS [type] FROM Tua_User
                        )";
            // Employee and user names are built as first part + ' ' + second part. For example,
            // 'A' and 'B' give 'A B'. If either part is NULL, the whole name is NULL under the
            // default CONCAT_NULL_YIELDS_NULL setting.
            ExecuteCommand(sqlCommand);

            // Uses the same body as the CREATE above, so the view ends up with this definition
            // even if an older View_CustomerEmploy already existed.
            sqlCommand = @"
                        Alter VIEW View_CustomerEmploy
                        AS
                        (
                              SELECT GCustomerID, CustNo,CustName, 1 AS type FROM tblCustomer
                              UNION ALL
                              SELECT GempID , empCode,empName +' '+ empFamily AS EmpFullName , 2 AS [type] FROM tblEmploy
                               UNION ALL
                              SELECT GuCode , cast(uCode as nvarchar(50)),uName +' '+ uTitle AS EmpFullName , 3 AS [type] FROM Tua_User
                        )";
            ExecuteCommand(sqlCommand);

            // The RIGHT OUTER JOIN from Forms keeps every Erjah row, even one with no form. The
            // INNER JOINs to ErjahKindStatus and to both copies of View_CustomerEmploy drop any
            // Erjah row whose ErjahKind has no status code, or whose receiver or sender id is not
            // in the union. Because the union uses UNION ALL, an id found in two sources makes the
            // matching Erjah row appear twice.
            sqlCommand = @"CREATE VIEW [dbo].[View_Erjah]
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
            // View_CustomerEmploy is joined twice: once as the receiver (ReceiverCode,
            // ReceiverName) and once, under the alias View_CustomerEmploy_1, as the sender.
            ExecuteCommand(sqlCommand);

            // The final definition of View_Erjah matches the CREATE but adds GActivityID as the
            // last column. That column was added to Erjah earlier in this method.
            sqlCommand = @"ALTER VIEW [dbo].[View_Erjah]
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
            ExecuteCommand(sqlCommand);

            sqlCommand = @"CREATE TRIGGER [dbo].[UpdateHasLetter]
                        ON  [dbo].[Erjah]
                        AFTER INSERT  AS
                        BEGIN
                        	declare @GempID uniqueidentifier , @uid uniqueidentifier
                        	set @GempID = (select GReceiverID from inserted )
                        	set @uid = (Select Top 1 GuCode From EmployToUser Where GempID = @GempID)
                        	Update TUA_User set HasLetter = 1 WHERE GuCode = @uid
                        END";
            ExecuteCommand(sqlCommand);

            // The ALTER applies the final trigger body, so the definition is fixed whether or
            // not the CREATE above took effect.
            sqlCommand = @"ALTER TRIGGER [dbo].[UpdateHasLetter]
ON  [dbo].[Erjah]
AFTER INSERT  AS
BEGIN
    Update TUA_User set HasLetter = 1 WHERE GuCode IN (Select (Select Top 1 GuCode From EmployToUser Where EmployToUser.GempID = i.GReceiverID) From inserted i)
END";
            // With the final body, one UPDATE handles an insert of any number of rows. For each
            // inserted row, it takes the Top 1 GuCode mapped to GReceiverID in EmployToUser. With
            // no ORDER BY, the row chosen among several mappings is not fixed. A receiver with no
            // mapping yields NULL, which IN never matches, so no user is updated for that row.
            ExecuteCommand(sqlCommand);
        }
        /// <summary>
        /// Replaces GstID with a nullable GempID in both SecCanSend and SecCanRecive. The GstID
        /// values are not carried over, so every existing row ends up with a NULL GempID.
        /// </summary>
        private void AlterTable_SecCanSendRecive()
        {
            string sqlCommand = @"ALTER TABLE SecCanSend DROP Column GstID";
            ExecuteCommand(sqlCommand);
            sqlCommand = @"ALTER TABLE SecCanSend ADD GempID UNIQUEIDENTIFIER NULL";
            ExecuteCommand(sqlCommand);
            sqlCommand = @"ALTER TABLE SecCanRecive DROP Column GstID";
            ExecuteCommand(sqlCommand);
            sqlCommand = @"ALTER TABLE SecCanRecive ADD  GempID UNIQUEIDENTIFIER NULL";
            ExecuteCommand(sqlCommand);
        }
        /// <summary>
        /// Both views inner join tblEmploy on GempID and Settings on GSettingsID. Rows with a NULL
        /// GempID or no matching setting are left out. The views read the GempID column that
        /// AlterTable_SecCanSendRecive adds, so that method has to run first.
        /// </summary>
        private void AlterView_SecCanSendRecive()
        {
            string sqlCommand = @"ALTER VIEW [dbo].[View_SecCanRecive]
AS
SELECT  dbo.SecCanRecive.GSecCanReciveID, dbo.SecCanRecive.GSettingsID, dbo.SecCanRecive.GempID, dbo.tblEmploy.empCode,
        dbo.tblEmploy.empFamily, dbo.tblEmploy.empName, dbo.tblEmploy.empFather
FROM    dbo.SecCanRecive INNER JOIN
    dbo.Settings ON dbo.SecCanRecive.GSettingsID = dbo.Settings.GSettingsID INNER JOIN
    dbo.tblEmploy ON dbo.SecCanRecive.GempID = dbo.tblEmploy.GempID";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER VIEW [dbo].[View_SecCanSend]
AS
SELECT dbo.SecCanSend.GSecCanSendID, dbo.SecCanSend.GSettingsID, dbo.SecCanSend.GempID, dbo.tblEmploy.empName, dbo.tblEmploy.empFamily, dbo.tblEmploy.empCode, dbo.tblEmploy.empFather
FROM   dbo.SecCanSend INNER JOIN
    dbo.Settings ON dbo.SecCanSend.GSettingsID = dbo.Settings.GSettingsID INNER JOIN
    dbo.tblEmploy ON dbo.SecCanSend.GempID = dbo.tblEmploy.GempID";
            ExecuteCommand(sqlCommand);
        }
        /// <summary>
        /// Each EmployToUser row links a user (GuCode) to an employee (GempID). No unique
        /// constraint covers the pair, so an employee can be linked to several users. The Erjah
        /// trigger then picks one of them with Top 1.
        /// </summary>
        private void CreateTableEmployToUser()
        {
            string sqlCommand = @"CREATE Table EmployToUser
            (   GId uniqueidentifier PRIMARY KEY DEFAULT NEWID() NOT NULL,
	            GuCode uniqueidentifier NOT NULL,
	            GempID uniqueidentifier NOT NULL
            )";
            ExecuteCommand(sqlCommand);
        }
        private void CreateTiggerForAlarm_Web()
        {
            // Set-based: a single UPDATE sets HasMessage = 1 for every recipient GUserID in the
            // inserted rows, however many rows one statement inserts.
            string sqlCommand = @"CREATE TRIGGER UpdateHasMessage
   ON  MessageRecs
   AFTER  INSERT
AS
BEGIN
	Update TUA_User set HasMessage = 1 WHERE GuCode IN (select GUserID from inserted)
END";
            ExecuteCommand(sqlCommand);
            // This trigger has the same name as the UpdateHasLetter trigger in Alter_Erjah. A
            // CREATE fails if a trigger with that name already exists, and the ALTER in
            // Alter_Erjah replaces this body. The trigger's final form therefore depends on which
            // method runs last.
            sqlCommand = @"CREATE TRIGGER [dbo].[UpdateHasLetter]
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
            // The cursor gathers user ids from View_StructureKartabl that match the receiver's
            // structure (GReceiverSematID) or person (GReceiverID), and sets HasLetter for each
            // one. UNION ALL can list a user twice, which just sets the same flag again.
            ExecuteCommand(sqlCommand);
        }
        private void Alter_View_Message()
        {
            // The new column is nullable, so existing messages take NULL. View_Messages below does
            // not include it.
            string sqlCommand = @"Alter Table Messages Add GCrmActivityID Uniqueidentifier NULL";
            ExecuteCommand(sqlCommand);
            // The placeholder view makes sure View_Messages exists, because ALTER VIEW fails on a
            // missing view. If the view already exists, only the ALTER that follows changes it.
            string query = "Create VIEW View_Messages AS Select 1 AS Id";
            ExecuteCommand(query);
            query = @"ALTER VIEW [dbo].[View_Messages]
AS
SELECT  dbo.Messages.GMessageID, dbo.Messages.MessageDate, dbo.Messages.GSenderID, dbo.Messages.SubjectDesc, dbo.Messages.MessageDesc, dbo.TUA_User.uName AS SenderName,
    '' AS MessageStatusName, dbo.Messages.GCompanyID, dbo.Messages.GMainPageID, dbo.MessageRecs.GUserID, dbo.MessageRecs.MsgStatusCode, dbo.MessageRecs.IsRead,
    dbo.MessageRecs.GMsgRecID, TUA_User_1.uName AS ReciverName, dbo.MessageRecs.ReadDateTime
FROM dbo.Messages INNER JOIN
    dbo.MessageRecs ON dbo.Messages.GMessageID = dbo.MessageRecs.GMessageID INNER JOIN
    dbo.TUA_User ON dbo.Messages.GSenderID = dbo.TUA_User.GuCode INNER JOIN
    dbo.TUA_User AS TUA_User_1 ON dbo.MessageRecs.GUserID = TUA_User_1.GuCode";
            // The INNER JOINs leave out messages that have no MessageRecs row, and rows whose
            // sender or receiver GUID has no TUA_User. TUA_User is joined twice: for the sender
            // name and for the receiver name. MessageStatusName is always an empty string.
            ExecuteCommand(query);
        }

        /// <summary>
        /// Creates usp_TemplateUpdateWeb, which overwrites the name, document and file name of the
        /// Template row matching GTemplateID. If no row matches, the update changes nothing and
        /// raises no error. SET NOCOUNT ON suppresses the rows-affected messages.
        /// </summary>
        private void Template()
        {
            string sqlCommand = @"CREATE PROCEDURE [dbo].[usp_TemplateUpdateWeb] (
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
            ExecuteCommand(sqlCommand);
        }

        private void ALTER_View_OtherSendRecLetter()
        {
            // The first branch keeps only links whose GPersonID matches a Persons row. The second
            // branch adds links whose GPersonID is the all-zero GUID, with an empty PersonName.
            // Both branches need a matching Structures row.
            string sqlCommand = @"ALTER VIEW [dbo].[View_OtherSendRecLetter]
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
            ExecuteCommand(sqlCommand);
        }

        /// <summary>
        /// Reworks AttachedFiles so that attachments point to their owner through GOperID and to
        /// their file through AttachedFilePath, instead of through GLetterID and stored file bytes.
        /// </summary>
        private void Alter_AttachedFiles()
        {
            // The foreign key is dropped first, because SQL Server will not drop a column that a
            // constraint depends on.
            string sqlCommand = @"ALTER TABLE dbo.AttachedFiles DROP CONSTRAINT FK_AttachedFiles_Letters";
            ExecuteCommand(sqlCommand);
            sqlCommand = @"ALTER TABLE dbo.AttachedFiles DROP COLUMN LetterID, FormID, GFormID";
            ExecuteCommand(sqlCommand);
            sqlCommand = @"ALTER TABLE dbo.AttachedFiles ALTER COLUMN AttacheFile image NULL
                        ALTER TABLE dbo.AttachedFiles ALTER COLUMN AttachedKind tinyint NULL";
            ExecuteCommand(sqlCommand);
            sqlCommand = @"ALTER TABLE dbo.AttachedFiles ADD
                            GOperID uniqueidentifier NULL,
                            AttachedFilePath nvarchar(500) NULL";
            ExecuteCommand(sqlCommand);
            // Copies every row's GLetterID into GOperID. This has to happen before the next
            // statement drops GLetterID.
            sqlCommand = @"UPDATE AttachedFiles SET GOperID = GLetterID";
            ExecuteCommand(sqlCommand);
            // Dropping AttacheFile removes the stored file bytes along with the column. Nothing in
            // this method writes to AttachedFilePath, which stays NULL for existing rows.
            sqlCommand = @"ALTER TABLE dbo.AttachedFiles DROP COLUMN GLetterID, AttacheFile, FileName";
            ExecuteCommand(sqlCommand);
        }

        private void Alter_StructureKartabl()
        {
            // Creates StructureToPerson, which links a structure to a person with an IsActive flag
            // and nchar(10) audit columns that pad shorter values with spaces. The key's NEWID()
            // default is added by a second statement in the same batch, after the table exists.
            string sqlCommand = @"CREATE TABLE [dbo].[StructureToPerson](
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

            ExecuteCommand(sqlCommand);

        }

    }
}
