/*
 * Upgrades the current company database by sending fixed DDL and seed statements through
 * ExecuteCommand, and copies users and licensed menus between company databases over the shared
 * SqlCon connection. AlterTable_ArgessConfig and the Create methods run their statements in a set
 * order and mostly ignore the results. On a re-run, a CREATE for an object that already exists is
 * rejected by SQL Server, and the ALTER statements that follow bring older objects up to date.
 * ImportDataFromDB pulls users from each company database listed in Years. ImportMenuToDB pushes
 * accessible menus into one target database and calls DropAndCreateMenu to rebuild the target
 * table when an update or insert throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
#if false // built from FixTables.cs
        /// <summary>
        /// Connection shared by the import and menu methods, which must find it non-null because
        /// they dereference it. Each of them opens it when it is not open and closes it before
        /// returning.
        /// </summary>
        SqlConnection SqlCon;
#endif

        /// <summary>
        /// True while DropAndCreateMenu is rebuilding the menu table after a failed insert, so the
        /// rebuild is tried again only once.
        /// </summary>
        private bool rebuildingMenu;


        /// <summary>
        /// Wraps a database name in brackets for splicing into SQL text, doubling any closing
        /// bracket inside it, so "Co]2" becomes "[Co]]2]". A null name becomes "[]".
        /// </summary>
        private static string QuoteDatabaseName(string dataBaseName)
        {
            return "[" + (dataBaseName ?? string.Empty).Replace("]", "]]") + "]";
        }


#if false // built from FixTables.ArgessConfigAndImportMenu.cs
        /// <summary>
        /// Upgrades year, company and user-access structures in a fixed order. Later steps depend
        /// on earlier ones: the UComp fill needs Company.GCompanyID, and the ToDate fix needs
        /// ToDate to exist.
        /// </summary>
        void AlterTable_ArgessConfig()
        {

            string sqlCommand = @"ALTER TABLE dbo.Years ADD
	                            FromDate nvarchar(10) NULL,
	                            ToDate nvarchar(10) NULL";

            ExecuteCommand(sqlCommand);

            // Fills missing year bounds by string concatenation, so yYear '1402' gives FromDate
            // '1402/01/01' and ToDate '1402/12/29', which fit nvarchar(10).
            sqlCommand = @"UPDATE Years SET FromDate = yYear + '/01/01' WHERE FromDate IS NULL
                        UPDATE Years SET ToDate = yYear + '/12/29' WHERE ToDate IS NULL";

            ExecuteCommand(sqlCommand);

            // In (yYear + 1) the char year is converted to int. For yYear '1403', 1404 % 4 = 0, so
            // a ToDate still at '1403/12/29' becomes '1403/12/30'. For '1402', 1403 % 4 = 3 and
            // the row keeps day 29. The COLLATE clause fixes the collation used for the string
            // comparison.
            sqlCommand = @"UPDATE Years SET ToDate = yYear + '/12/30' WHERE (yYear + 1) % 4 = 0 AND ToDate = yYear + '/12/29' COLLATE ARABIC_CI_AS";

            ExecuteCommand(sqlCommand);

            // Because the new column is NOT NULL with a NewID() default, SQL Server fills every
            // existing company row with its own GUID. That gives the distinct values the primary
            // key on the next statement needs.
            sqlCommand = @"ALTER TABLE dbo.Company ADD GCompanyID uniqueidentifier NOT NULL CONSTRAINT DF_Company_GCompanyID DEFAULT NewID()";

            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE dbo.Company ADD CONSTRAINT
	                    PK_Company PRIMARY KEY CLUSTERED
	                    (
	                    GCompanyID
	                    ) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ";

            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE dbo.Years ADD CloseDate nvarchar(10) NULL";

            ExecuteCommand(sqlCommand);

            // Probe query on UComp. The user and access tables below are created only when
            // ExecuteCommand returns false for it.
            sqlCommand = @"SELECT TOP 1 1 FROM uComp";

            if (ExecuteCommand(sqlCommand) == false)
            {
                // GuCode is the user's key, and the same value is copied between databases by
                // ImportDataFromDB and referenced by UComp, UsersToForms and UsersToMenusAccess.
                // uCode is only a local identity counter.
                sqlCommand = @"CREATE TABLE [dbo].[TUA_User](
	[uID] [nvarchar](10) NOT NULL,
	[uPW] [nvarchar](10) NOT NULL,
	[uName] [nvarchar](50) NULL,
	[uTitle] [nvarchar](50) NULL,
	[uActive] [bit] NOT NULL,
	[uDate] [nvarchar](10) NULL,
	[uCode] [int] IDENTITY(1,1) NOT NULL,
	[isAdmin] [bit] NOT NULL,
	[PerSheet] [nvarchar](100) NULL,
	[HasMessage] [bit] NULL,
	[MessageKind] [nvarchar](50) NULL,
	[AlarmTypeCode] [nvarchar](50) NULL,
	[GuCode] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[EmailAddress] [nvarchar](150) NULL,
	[EmailPass] [nvarchar](50) NULL,
	[HasLetter] [bit] NULL,
 CONSTRAINT [PK_TUA_User] PRIMARY KEY CLUSTERED
(
	[GuCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

                ExecuteCommand(sqlCommand);



                sqlCommand = @"CREATE TABLE [dbo].[UComp](
	[GUCompID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NOT NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
	[yYear] [char](4) NOT NULL,
 CONSTRAINT [PK_UComp] PRIMARY KEY CLUSTERED
(
	[GUCompID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

                ExecuteCommand(sqlCommand);


                // The defaults are added after both tables exist, because each ALTER names a table
                // created above. Without the GuCode and GUCompID defaults, inserts that omit those
                // ROWGUIDCOL columns would fail on NOT NULL.
                sqlCommand = @"ALTER TABLE [dbo].[TUA_User] ADD  CONSTRAINT [DF_TUA_User_GuCode]  DEFAULT (newid()) FOR [GuCode]
ALTER TABLE [dbo].[UComp] ADD  CONSTRAINT [DF_UComp_GUCompID]  DEFAULT (newid()) FOR [GUCompID]
ALTER TABLE [dbo].[UComp] ADD  CONSTRAINT [DF_UComp_yYear]  DEFAULT ((1397)) FOR [yYear]";

                ExecuteCommand(sqlCommand);
            }

            sqlCommand = @"CREATE TABLE [dbo].[Language](
	[LanguageID] [int] NOT NULL,
	[LanguageName] [nvarchar](50) NOT NULL,
	[LanguageDirection] [char](3) NOT NULL,
	[GLanguageID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_Language] PRIMARY KEY CLUSTERED
(
	[LanguageID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            // The delete runs only when ExecuteCommand reports that the Language table was created
            // by this call. It empties UComp so the guarded fill at the end of the method rebuilds
            // it from scratch.
            if (ExecuteCommand(sqlCommand))
            {
                sqlCommand = @"DELETE FROM UComp";
                ExecuteCommand(sqlCommand);
            }

            sqlCommand = @"ALTER TABLE [dbo].[Language] ADD  CONSTRAINT [DF_Language_GLanguageID]  DEFAULT (newid()) FOR [GLanguageID]";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"INSERT INTO [Language] (LanguageID, LanguageName, LanguageDirection) VALUES (1, N'فارسی', 'RTL')";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"INSERT INTO [Language] (LanguageID, LanguageName, LanguageDirection) VALUES (2, N'English (US)', 'LTR')";
            ExecuteCommand(sqlCommand);            

            // Runs only when UComp is empty. It adds one row for each user and each year of each
            // company. For example, 3 users with 2 companies holding 2 years each gives 3 × 4 = 12
            // rows.
            sqlCommand = @"IF NOT EXISTS (SELECT TOP 1 1 FROM UComp)
INSERT INTO UComp (GUCompID, GCompanyID, GuCode, yYear)
SELECT NEWID(), GCompanyID, GuCode, yYear FROM TUA_User CROSS JOIN Company INNER JOIN Years ON Company.CompanyID = Years.CompanyID ";

            ExecuteCommand(sqlCommand);

            // The new bit columns are NOT NULL with default 0, so existing users get 0 in both
            // columns when the columns are added.
            sqlCommand = @"ALTER TABLE dbo.TUA_User ADD
	HaveNewVersion bit NOT NULL CONSTRAINT DF_TUA_User_HaveNewVersion_1 DEFAULT ((0)),
	DailyAlarm bit NOT NULL CONSTRAINT DF_TUA_User_DailyAlarm_1 DEFAULT ((0)),
	LastAlarmSeenDate nvarchar(10) NULL";

            ExecuteCommand(sqlCommand);
        }
#endif


#if false // built from FixTables.ArgessConfigAndImportMenu.cs
        /// <summary>
        /// Copies users from other company databases into the current TUA_User table, skipping any
        /// uID already present. It returns false if any single copy throws, but it still tries
        /// every database.
        /// </summary>
        public bool ImportDataFromDB(string DataBaseName)
        {
            bool result = true;
            SqlCommand SqlCom = new SqlCommand("SELECT DISTINCT DBName FROM [Years]", SqlCon);

            if (SqlCon.State != ConnectionState.Open)
                SqlCon.Open();

            IDataReader IdReader = SqlCom.ExecuteReader();

            List<string> dataBaseList = new List<string>();
            // The caller's database comes first, followed by every distinct DBName from Years. A
            // name listed twice only repeats an insert that the uID filter then reduces to zero
            // rows.
            dataBaseList.Add(DataBaseName);

            while (IdReader.Read())
                dataBaseList.Add(IdReader["DBName"].ToString());

            // The reader is closed before the inserts because they run on the same connection.
            IdReader.Close();

            foreach (string dataBase in dataBaseList)
            {
                // GuCode is copied as-is rather than regenerated, so a user keeps the same key
                // across databases and rows keyed by GuCode still match.
                SqlCom = new SqlCommand(@"INSERT INTO TUA_User ([uID],uPW,uName,uTitle,uActive,uDate,isAdmin,PerSheet,HasMessage,MessageKind,AlarmTypeCode,GuCode,EmailAddress,EmailPass,HasLetter)
SELECT [uID],uPW,uName,uTitle,uActive,uDate,isAdmin,PerSheet,HasMessage,MessageKind,AlarmTypeCode,GuCode,EmailAddress,EmailPass,HasLetter
	FROM " + QuoteDatabaseName(dataBase) + @".dbo.TUA_User
WHERE [uID] NOT IN (SELECT [uID] FROM TUA_User)", SqlCon);

                try
                {
                    SqlCom.ExecuteNonQuery();
                }
                catch
                {
                    result = false;
                }
            }

            if (SqlCon.State != ConnectionState.Closed)
                SqlCon.Close();

            return result;
        }
#endif


#if false // built from FixTables.ArgessConfigAndImportMenu.cs
        /// <summary>
        /// Pushes menus from the current database into the named database in three steps: delete,
        /// update, then insert. Only menus whose mCode equals the reverse of an Accessibility.MCode
        /// are carried over. For example, Accessibility.MCode '2010' admits menu '0102'.
        /// </summary>
        public bool ImportMenuToDB(string DataBaseName)
        {
            bool result = true;
            
            // Removes from the target those codes that the source menu marks with NoneFree = 1 and
            // that have no matching reversed Accessibility code. The COLLATE clause puts both
            // sides of the cross-database IN comparison under one collation.
            string SQLString = "DELETE FROM " + QuoteDatabaseName(DataBaseName) + @".dbo.TUA_Menu
WHERE [mCode] COLLATE Arabic_CI_AS IN (SELECT MN.mCode FROM dbo.TUA_Menu AS MN LEFT OUTER JOIN dbo.Accessibility AS Abl ON MN.mCode = REVERSE(Abl.MCode)
                WHERE NoneFree = 1 AND Abl.MCode IS NULL)";
            SqlCommand SqlCom = new SqlCommand(SQLString, SqlCon);

            if (SqlCon.State != ConnectionState.Open)
                SqlCon.Open();

            try
            {
                SqlCom.ExecuteNonQuery();
            }
            catch
            {
            }

            // Overwrites every column of target rows whose mCode also exists in the source and
            // passes the Accessibility match. mCode itself and the target's own rows outside that
            // match are left untouched.
            SQLString = "UPDATE " + QuoteDatabaseName(DataBaseName) + @".dbo.TUA_Menu SET
	[mParentCode]		= Mnu.[mParentCode],
	[mTitle]			= Mnu.[mTitle],
	[mType]				= Mnu.[mType],
	[mActive]			= Mnu.[mActive],
	[mDate]				= Mnu.[mDate],
	[mOrder]			= Mnu.[mOrder],
	[mPrgCode]			= Mnu.[mPrgCode],
	[pcode]				= Mnu.[pcode],
	[SoftwareTypeCode]	= Mnu.[SoftwareTypeCode],
	[GCompanyID]		= Mnu.[GCompanyID],
	[GMenuID]			= Mnu.[GMenuID],
	[NavigateUrl]		= Mnu.[NavigateUrl],
	[ImageUrl]			= Mnu.[ImageUrl]
FROM " + QuoteDatabaseName(DataBaseName) + @".dbo.TUA_Menu AS Mnn INNER JOIN dbo.TUA_Menu AS Mnu ON Mnn.[mCode] = Mnu.[mCode] INNER JOIN
	Accessibility ON Mnu.MCode = REVERSE(Accessibility.MCode)";

            SqlCom = new SqlCommand(SQLString, SqlCon);

            // The state is checked again before each command because DropAndCreateMenu closes the
            // shared connection before it returns.
            if (SqlCon.State != ConnectionState.Open)
                SqlCon.Open();


            try
            {
                SqlCom.ExecuteNonQuery();
            }
            catch
            {
                DropAndCreateMenu(DataBaseName);
            }

            // Adds accessible source menus whose mCode is not yet in the target. GMenuID values
            // are copied, so a menu keeps its key in both databases.
            SQLString = "INSERT INTO " + QuoteDatabaseName(DataBaseName) + @".dbo.TUA_Menu ([mCode], [mParentCode], [mTitle], [mType], [mActive], [mDate], [mOrder], [mPrgCode], [pcode],
	[SoftwareTypeCode], [GCompanyID], [GMenuID], [NavigateUrl], [ImageUrl], [GLanguageID])
SELECT Mnu.[mCode], [mParentCode], [mTitle], [mType], [mActive], [mDate], [mOrder], [mPrgCode], [pcode],
	[SoftwareTypeCode], [GCompanyID], [GMenuID], [NavigateUrl], [ImageUrl], [GLanguageID]
FROM dbo.TUA_Menu AS Mnu INNER JOIN Accessibility ON Mnu.MCode = REVERSE(Accessibility.MCode)
WHERE Mnu.mCode COLLATE Arabic_CI_AS NOT IN (SELECT mCode FROM " + QuoteDatabaseName(DataBaseName) + ".dbo.TUA_Menu)";


            SqlCom = new SqlCommand(SQLString, SqlCon);

            if (SqlCon.State != ConnectionState.Open)
                SqlCon.Open();

            try
            {
                SqlCom.ExecuteNonQuery();
            }
            catch
            {
                DropAndCreateMenu(DataBaseName);
            }

            if (SqlCon.State != ConnectionState.Closed)
                SqlCon.Close();

            return result;
        }
#endif


        /// <summary>
        /// Rebuilds the target database's TUA_Menu and refills it with the accessible source menus.
        /// Each step swallows its own exception, so a failed drop still lets the create and insert
        /// be tried.
        /// </summary>
        void DropAndCreateMenu(string DataBaseName)
        {
            // "[DataBaseName]" is a placeholder in the SQL text, replaced on the next line by the
            // bracket-quoted name.
            string SQLString = @"ALTER TABLE [DataBaseName].[dbo].[TUA_Menu] DROP CONSTRAINT [DF_TUA_Menu_SoftwareTypeCode]
ALTER TABLE [DataBaseName].[dbo].[TUA_Menu] DROP CONSTRAINT [DF_TUA_Menu_GMenuID]
DROP TABLE [DataBaseName].[dbo].[TUA_Menu]";

            SQLString = SQLString.Replace("[DataBaseName]", QuoteDatabaseName(DataBaseName));

            SqlCommand SqlCom = new SqlCommand(SQLString, SqlCon);

            if (SqlCon.State != ConnectionState.Open)
                SqlCon.Open();

            try
            {
                SqlCom.ExecuteNonQuery();
            }
            catch { }

            // The recreated table has the same columns the update and insert statements name, with
            // GMenuID as the clustered key and MenuId as a fresh identity.
            SQLString = @"CREATE TABLE [DataBaseName].[dbo].[TUA_Menu](
	[GMenuID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[MenuId] [int] IDENTITY(1,1) NOT NULL,
	[mCode] [char](4) NOT NULL,
	[mParentCode] [char](4) NOT NULL,
	[mTitle] [nvarchar](70) NULL,
	[mType] [char](1) NOT NULL,
	[mActive] [bit] NOT NULL,
	[mDate] [char](10) NULL,
	[mOrder] [int] NOT NULL,
	[mPrgCode] [varchar](50) NULL,
	[pcode] [int] NULL,
	[SoftwareTypeCode] [nvarchar](10) NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[NavigateUrl] [nvarchar](250) NULL,
	[ImageUrl] [image] NULL,
	[GLanguageID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_TUA_Menu] PRIMARY KEY CLUSTERED
(
	[GMenuID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF) ON [PRIMARY]
) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";

            SQLString = SQLString.Replace("[DataBaseName]", QuoteDatabaseName(DataBaseName));

            SqlCom = new SqlCommand(SQLString, SqlCon);

            if (SqlCon.State != ConnectionState.Open)
                SqlCon.Open();

            try
            {
                SqlCom.ExecuteNonQuery();
            }
            catch { }


            // The connection is closed between steps and reopened by the next state check.
            if (SqlCon.State != ConnectionState.Closed)
                SqlCon.Close();

            // The defaults are added only after the table exists. Without the GMenuID default,
            // inserts that omit GMenuID would fail on NOT NULL.
            SQLString = @"ALTER TABLE [DataBaseName].[dbo].[TUA_Menu] ADD  CONSTRAINT [DF_TUA_Menu_GMenuID]  DEFAULT (newid()) FOR [GMenuID]
ALTER TABLE [DataBaseName].[dbo].[TUA_Menu] ADD  CONSTRAINT [DF_TUA_Menu_SoftwareTypeCode]  DEFAULT ((1111111111)) FOR [SoftwareTypeCode]";

            SQLString = SQLString.Replace("[DataBaseName]", QuoteDatabaseName(DataBaseName));

            SqlCom = new SqlCommand(SQLString, SqlCon);

            if (SqlCon.State != ConnectionState.Open)
                SqlCon.Open();

            try
            {
                SqlCom.ExecuteNonQuery();
            }
            catch { }


            if (SqlCon.State != ConnectionState.Closed)
                SqlCon.Close();
            // Same copy statement as the third step of ImportMenuToDB. On a freshly created table
            // the NOT IN filter matches nothing, so every accessible source menu is inserted.
            SQLString = "INSERT INTO " + QuoteDatabaseName(DataBaseName) + @".dbo.TUA_Menu ([mCode], [mParentCode], [mTitle], [mType], [mActive], [mDate], [mOrder], [mPrgCode], [pcode],
	[SoftwareTypeCode], [GCompanyID], [GMenuID], [NavigateUrl], [ImageUrl], [GLanguageID])
SELECT Mnu.[mCode], [mParentCode], [mTitle], [mType], [mActive], [mDate], [mOrder], [mPrgCode], [pcode],
	[SoftwareTypeCode], [GCompanyID], [GMenuID], [NavigateUrl], [ImageUrl], [GLanguageID]
FROM dbo.TUA_Menu AS Mnu INNER JOIN Accessibility ON Mnu.MCode = REVERSE(Accessibility.MCode)
WHERE Mnu.mCode COLLATE Arabic_CI_AS NOT IN (SELECT mCode FROM " + QuoteDatabaseName(DataBaseName) + ".dbo.TUA_Menu)";


           SqlCom = new SqlCommand(SQLString, SqlCon);

            if (SqlCon.State != ConnectionState.Open)
                SqlCon.Open();

            try
            {
                SqlCom.ExecuteNonQuery();               
            }
            catch
            {
                if (!rebuildingMenu)
                {
                    rebuildingMenu = true;
                    try
                    {
                        DropAndCreateMenu(DataBaseName);
                    }
                    finally
                    {
                        rebuildingMenu = false;
                    }
                }
            }

            if (SqlCon.State != ConnectionState.Closed)
                SqlCon.Close();

        }

#if false // built from FixTables.ArgessConfigAndImportMenu.cs
        /// <summary>
        /// Creates the query-parameter table and makes sure the PDisplay column exists in it.
        /// </summary>
        void CreateParameterOfQuery()
        {
            string SQLString = @"CREATE TABLE [dbo].[ParameterOfQuery](
	[GParameterID] [uniqueidentifier] ROWGUIDCOL DEFAULT (newid()) PRIMARY KEY NOT NULL,
	[GQueryID] [uniqueidentifier] NULL,
	[PName] [nvarchar](200) NULL,
	[PValue] [nvarchar](200) NULL,
	[PType] [tinyint] NULL,
	[LabelText] [nvarchar](100) NULL,
	[FieldOfList] [nvarchar](100) NULL,
    [PDisplay] [nvarchar](200) NULL,
	[FieldType] [int] NULL)";

            ExecuteCommand(SQLString);

            // Adds PDisplay to a table that was created before the column existed. When the CREATE
            // above succeeded, SQL Server rejects this duplicate column, and the result is not
            // checked.
            SQLString = @"ALTER TABLE [dbo].[ParameterOfQuery] ADD [PDisplay] [nvarchar](200) NULL";
            ExecuteCommand(SQLString);

        }
#endif
#if false // built from FixTables.ArgessConfigAndImportMenu.cs
        /// <summary>
        /// Creates the custom-form action table. Its GActionAccessID column has the same type as
        /// the ActionAccess key, but no foreign key is declared.
        /// </summary>
        void SecCustomFormsActions()
        {
            string SQLString = @"CREATE TABLE[dbo].[SecCustomFormsActions] (
                              [GActionID][uniqueidentifier] ROWGUIDCOL NOT NULL DEFAULT(newid()) PRIMARY KEY,
                              [ActionName] [nvarchar] (50) NULL,
	                            [ActionLabel][nvarchar](50) NULL,
	                            [GFormID][uniqueidentifier] NULL,
	                            [ActionCode][nvarchar](max) NULL,
	                            [GActionAccessID][uniqueidentifier] NULL)";

            ExecuteCommand(SQLString);

        }
#endif
#if false // built from FixTables.ArgessConfigAndImportMenu.cs
        /// <summary>
        /// Creates the field-filter table and its insert, update, select and delete procedures.
        /// CREATE PROCEDURE fails if the procedure already exists, so a re-run leaves existing
        /// procedure bodies unchanged.
        /// </summary>
        void CreateSecCustomFormsDetailFilter()
        {
            // GFilterID has no default, so every insert must supply it, as the insert procedure
            // does.
            string SQLString = @"CREATE TABLE dbo.SecCustomFormsDetailFilter
                            	(
                            	GFilterID uniqueidentifier NOT NULL ROWGUIDCOL PRIMARY KEY,
                            	GuCode uniqueidentifier NULL,
                            	GFieldId uniqueidentifier NULL,
                            	FilterType int NULL,
                            	FilterField nvarchar(50) NULL,
                            	FilterValue nvarchar(100) NULL
                            	)";
            ExecuteCommand(SQLString);


            // Generates the new key inside the procedure and returns it to the caller as a one-row
            // result set with a single GFilterID column.
            SQLString = @"Create Procedure [usp_SecCustomFormsDetailFilterInsert]
                        (
                              @GuCode uniqueidentifier
                             ,@GFieldId uniqueidentifier
                             ,@FilterType int
                             ,@FilterField nvarchar(50)
                             ,@FilterValue nvarchar(100)
                        )
                        as
                        DECLARE @GFilterID uniqueidentifier = newid();
                        INSERT INTO [dbo].[SecCustomFormsDetailFilter]
                                   ([GFilterID]
                                   ,[GuCode]
                                   ,[GFieldId]
                                   ,[FilterType]
                                   ,[FilterField]
                                   ,[FilterValue])
                             VALUES
                                   (@GFilterID
                                   ,@GuCode
                                   ,@GFieldId
                                   ,@FilterType
                                   ,@FilterField
                                   ,@FilterValue)
                    Select @GFilterID as GFilterID
";
            ExecuteCommand(SQLString);

            SQLString = @"Create Procedure [usp_SecCustomFormsDetailFilterUpdate]
                        (
                              @GFilterID uniqueidentifier
                             ,@GuCode uniqueidentifier
                             ,@GFieldId uniqueidentifier
                             ,@FilterType int
                             ,@FilterField nvarchar(50)
                             ,@FilterValue nvarchar(100)
                        )
                        as
                         Update [dbo].[SecCustomFormsDetailFilter] SET
                         [GuCode]		 = @GuCode
                        ,[GFieldId]		 = @GFieldId
                        ,[FilterType]	 = @FilterType
                        ,[FilterField]	 = @FilterField
                        ,[FilterValue]	 = @FilterValue
                        WHERE [GFilterID] = @GFilterID";
            ExecuteCommand(SQLString);

            // The inner join to SecCustomFormsDetail on GFieldsID drops any filter whose field has
            // no detail row. The same applies to the two select procedures that follow.
            SQLString = @"Create Procedure [usp_SecCustomFormsDetailFilterSelect]
                        (
                         @GFilterID uniqueidentifier
                        )
                        as
                        SELECT
                               scdf.[GFilterID]
                              ,scdf.[GuCode]
                              ,scdf.[GFieldId]
                              ,scd.[FieldName]
                              ,scdf.[FilterType]
                              ,scdf.[FilterField]
                              ,scdf.[FilterValue]
                        From [dbo].[SecCustomFormsDetailFilter] scdf  INNER JOIN SecCustomFormsDetail scd
                        ON scdf.GFieldID = scd.GFieldsID
                        WHERE [GFilterID] = @GFilterID";
            ExecuteCommand(SQLString);


            SQLString = @"Create Procedure [usp_SecCustomFormsDetailFilterSelectByGFieldId]
                        (
                         @GFieldId uniqueidentifier
                        )
                        as
                        SELECT
                               scdf.[GFilterID]
                              ,scdf.[GuCode]
                              ,scdf.[GFieldId]
                              ,scd.[FieldName]
                              ,scdf.[FilterType]
                              ,scdf.[FilterField]
                              ,scdf.[FilterValue]
                        From [dbo].[SecCustomFormsDetailFilter] scdf  INNER JOIN SecCustomFormsDetail scd
                        ON scdf.GFieldID = scd.GFieldsID
                        WHERE [GFieldId] = @GFieldId";
            ExecuteCommand(SQLString);

            SQLString = @"Create Procedure [usp_SecCustomFormsDetailFilterSelectAll]
                        as
                        SELECT
                                scdf.[GFilterID]
                               ,scdf.[GuCode]
                               ,scdf.[GFieldId]
                               ,scd.[FieldName]
                               ,scdf.[FilterType]
                               ,scdf.[FilterField]
                               ,scdf.[FilterValue]
                        From [dbo].[SecCustomFormsDetailFilter] scdf  INNER JOIN SecCustomFormsDetail scd
                        ON scdf.GFieldID = scd.GFieldsID ";
            ExecuteCommand(SQLString);

            SQLString = @"Create Procedure [usp_SecCustomFormsDetailFilterDelete]
                        (
                        	@GFilterID uniqueidentifier
                        )
                        as
                        DELETE  From [dbo].[SecCustomFormsDetailFilter]
                        WHERE [GFilterID] = @GFilterID";
            ExecuteCommand(SQLString);
        }
#endif
#if false // built from FixTables.ArgessConfigAndImportMenu.cs
        /// <summary>
        /// Creates the mail server settings table. Port is text of at most five characters, which
        /// is enough for 65535.
        /// </summary>
        void Create_EmailSetting()
        {
            string SQLString = @"CREATE TABLE dbo.EmailSetting (
                                    [GID] [uniqueidentifier] PRIMARY KEY NOT NULL DEFAULT (newid()) ,
                                	[Server] [nvarchar](150) NOT NULL ,
                                	[Port] [nvarchar](5) NULL
            )";
            ExecuteCommand(SQLString);

        }
#endif
#if false // built from FixTables.ArgessConfigAndImportMenu.cs
        /// <summary>
        /// Creates a link table that pairs form GUIDs with user GuCode values, with one generated
        /// key per pair.
        /// </summary>
        void CreateUsersToForms()
        {
            string SQLString = @"CREATE TABLE dbo.UsersToForms (
                                    [GID] [uniqueidentifier] PRIMARY KEY NOT NULL DEFAULT (newid()) ,
                                	[GFormID] [uniqueidentifier] NOT NULL ,
                                	[GuCode] [uniqueidentifier] NOT NULL
            )";
            ExecuteCommand(SQLString);

        }
#endif

#if false // built from FixTables.ArgessConfigAndImportMenu.cs
        /// <summary>
        /// Creates the newer menu table with form and report links, its joined view, the action
        /// list and the user-to-menu access table with its view.
        /// </summary>
        void CreateAlter_TUA_MenuNew()
        {
            string SQLString = @"CREATE TABLE [dbo].[TUA_MenuNew](
	[GMenuID] [uniqueidentifier] ROWGUIDCOL DEFAULT (newid()) PRIMARY KEY NOT NULL,
	[MenuId] [int] IDENTITY(1,1) NOT NULL,
	[mCode] [char](4) NOT NULL,
	[mParentCode] [char](4) NOT NULL,
	[mTitle] [nvarchar](70) NULL,
	[mType] [char](1) NOT NULL,
	[mActive] [bit] NOT NULL,
	[mDate] [char](10) NULL,
	[mOrder] [int] NOT NULL,
	[mPrgCode] [varchar](50) NULL,
	[pcode] [int] NULL,
	[SoftwareTypeCode] [nvarchar](10) DEFAULT ((1111111111)) NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[NavigateUrl] [nvarchar](250) NULL,
	[ImageUrl] [image] NULL,
	[GLanguageID] [uniqueidentifier] NULL,
	[GFormID] [uniqueidentifier] NULL,
	[GReportsID] [uniqueidentifier] NULL,
	[navigateType] [tinyint] NULL)";

            ExecuteCommand(SQLString);

            // These two ALTERs add columns to an older TUA_MenuNew that lacks them. When the
            // CREATE above succeeded, SQL Server rejects them as duplicates.
            SQLString = @"ALTER TABLE [dbo].[TUA_MenuNew] ADD [navigateType] [tinyint] NULL";
            ExecuteCommand(SQLString);

            SQLString = @"ALTER TABLE [dbo].[TUA_MenuNew] ADD [GReportsID] [uniqueidentifier] NULL";
            ExecuteCommand(SQLString);

            // The left joins keep menu rows that have no form or report, with null FormCode,
            // FormName, ReportsCode and ReportsName.
            SQLString = @"CREATE VIEW [dbo].[View_TUA_MenuNewWithForm]
AS
SELECT tm.GMenuID, tm.MenuId, tm.mCode, tm.mParentCode, tm.mTitle, tm.mType, tm.mActive, tm.mDate, tm.mOrder, tm.mPrgCode, tm.pcode, tm.SoftwareTypeCode, tm.GCompanyID, tm.NavigateUrl, tm.ImageUrl, tm.GLanguageID,
    tm.GFormID, sf.FormCode, sf.FormName, sr.ReportsCode, sr.ReportsPersianTitle AS ReportsName, tm.GReportsID, tm.navigateType
FROM dbo.TUA_MenuNew AS tm LEFT OUTER JOIN
    dbo.SecCustomForms AS sf ON tm.GFormID = sf.GFormID LEFT OUTER JOIN
    dbo.SecCustomReports AS sr ON tm.GReportsID = sr.GReportsID";
            ExecuteCommand(SQLString);

            // Sets the view to this definition whether it was just created or already existed.
            // Without this, an older view would keep its previous column list.
            SQLString = @"ALTER VIEW [dbo].[View_TUA_MenuNewWithForm]
AS
SELECT tm.GMenuID, tm.MenuId, tm.mCode, tm.mParentCode, tm.mTitle, tm.mType, tm.mActive, tm.mDate, tm.mOrder, tm.mPrgCode, tm.pcode, tm.SoftwareTypeCode, tm.GCompanyID, tm.NavigateUrl, tm.ImageUrl, tm.GLanguageID,
    tm.GFormID, sf.FormCode, sf.FormName, sr.ReportsCode, sr.ReportsPersianTitle AS ReportsName, tm.GReportsID, tm.navigateType
FROM   dbo.TUA_MenuNew AS tm LEFT OUTER JOIN
    dbo.SecCustomForms AS sf ON tm.GFormID = sf.GFormID LEFT OUTER JOIN
    dbo.SecCustomReports AS sr ON tm.GReportsID = sr.GReportsID";
            ExecuteCommand(SQLString);

            SQLString = @"CREATE TABLE [dbo].[ActionAccess](
                	[ActionCode] [nvarchar](5) NULL ,
                	[ActionName] [nvarchar](50) NULL,
                	[GActionAccessID] [uniqueidentifier] ROWGUIDCOL DEFAULT (newid()) PRIMARY KEY NOT NULL
             )";
            ExecuteCommand(SQLString);


            // Seeds the action list with fixed keys and codes '01' to '07'. Because
            // GActionAccessID is the primary key, a re-run's inserts are rejected and the existing
            // rows stay as they are.
            SQLString = @"INSERT INTO ActionAccess (GActionAccessID,ActionName,ActionCode) VALUES ('93D96618-DA1C-48BD-8122-22C52E592DC6',N'جدید',N'01')";
            ExecuteCommand(SQLString);

            SQLString = @"INSERT INTO ActionAccess (GActionAccessID,ActionName,ActionCode) VALUES ('45F636F3-6DF0-442A-B9D5-B360C305E991',N'ویرایش',N'02')";
            ExecuteCommand(SQLString);

            SQLString = @"INSERT INTO ActionAccess (GActionAccessID,ActionName,ActionCode) VALUES ('4A441C2C-4047-4ADA-A412-B7BE47E3C9D4',N'حذف',N'03')";
            ExecuteCommand(SQLString);

            SQLString = @"INSERT INTO ActionAccess (GActionAccessID,ActionName,ActionCode) VALUES ('C4B445BE-1EE4-43CB-8C85-CBD007034A03',N'پرینت',N'04')";
            ExecuteCommand(SQLString);

            SQLString = @"INSERT INTO ActionAccess (GActionAccessID,ActionName,ActionCode) VALUES ('7C254D9C-3DEB-4523-BFB2-991E3E05FD3F',N'خروجی اکسل',N'05')";
            ExecuteCommand(SQLString);

            SQLString = @"INSERT INTO ActionAccess (GActionAccessID,ActionName,ActionCode) VALUES ('078D10E5-2CE2-429A-BA9E-624DF77159EE',N'تایید',N'06')";
            ExecuteCommand(SQLString);
            SQLString = @"INSERT INTO ActionAccess (GActionAccessID,ActionName,ActionCode) VALUES ('5D7C626E-3565-4967-964F-970694C225CB',N'ابطال',N'07')";
            ExecuteCommand(SQLString);


            SQLString = @"CREATE TABLE [dbo].[UsersToMenusAccess](
	                    [GUsersToMenusAccessID] [uniqueidentifier] ROWGUIDCOL  DEFAULT (newid()) PRIMARY KEY NOT NULL,
	                    [GMenuID] [uniqueidentifier] NULL,
	                    [GuCode] [uniqueidentifier] NULL
                      )";
            ExecuteCommand(SQLString);

            // The inner join omits access rows whose GuCode matches no user.
            SQLString = @"CREATE View [dbo].[View_UsersToMenusAccess]
as
Select um.*,u.uName as FullName,u.uID as UserName from UsersToMenusAccess um
Inner Join TUA_User u ON u.GuCode = um.GuCode";
            ExecuteCommand(SQLString);

            // SQL Server binds the um.* column list when a view is created or altered. Running
            // ALTER picks up any columns added to UsersToMenusAccess since then.
            SQLString = @"ALTER View [dbo].[View_UsersToMenusAccess]
as
Select um.*,u.uName as FullName,u.uID as UserName from UsersToMenusAccess um
Inner Join TUA_User u ON u.GuCode = um.GuCode";
            ExecuteCommand(SQLString);
        }
#endif


    }
}
