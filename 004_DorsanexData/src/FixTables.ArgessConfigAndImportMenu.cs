namespace Dorsanex.Data
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;

    public partial class FixTables
    {
        void AlterTable_ArgessConfig()
        {
            #region Task 54975
            //اضافه کردن فیلد تاریخ شروع و پایان سال مالی به جدول سال مالی
            String Commandstring = "ALTER TABLE dbo.Years ADD\r\n\t                            FromDate nvarchar(10) NULL,\r\n\t                            ToDate nvarchar(10) NULL";
            ExecuteCommand(Commandstring);
            //بروزرسانی مقدار تاریخ شروع و پایان سال مالی
            Commandstring = "UPDATE Years SET FromDate = yYear + '/01/01' WHERE FromDate IS NULL\r\n                        UPDATE Years SET ToDate = yYear + '/12/29' WHERE ToDate IS NULL";
            ExecuteCommand(Commandstring);
            //بروزرسانی تاریخ پایان سال مالی برای سال های کبیسه
            Commandstring = "UPDATE Years SET ToDate = yYear + '/12/30' WHERE (yYear + 1) % 4 = 0 AND ToDate = yYear + '/12/29' COLLATE ARABIC_CI_AS";
            ExecuteCommand(Commandstring);
            #endregion
            #region Task 12084
            //تغییر فیلد چکه ای شرکت برای حل مشکل چکه ای تکراری در بانک های مختلف
            Commandstring = "ALTER TABLE dbo.Company ADD GCompanyID uniqueidentifier NOT NULL CONSTRAINT DF_Company_GCompanyID DEFAULT NewID()";
            ExecuteCommand(Commandstring);
            //تغییر فیلد کلید اصلی فیلد
            Commandstring = "ALTER TABLE dbo.Company ADD CONSTRAINT\r\n\t                    PK_Company PRIMARY KEY CLUSTERED\r\n\t                    (\r\n\t                    GCompanyID\r\n\t                    ) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ";
            ExecuteCommand(Commandstring);
            #endregion
            #region Task 43838
            //اضافه کردن فیلد تاریخ بستن سال مالی به جدول سال مالی
            Commandstring = "ALTER TABLE dbo.Years ADD CloseDate nvarchar(10) NULL";
            ExecuteCommand(Commandstring);
            #endregion
            #region Task 48164
            //بررسی وجود جدول های مربوط به کاربران و سال مالی کاربری
            Commandstring = "SELECT TOP 1 1 FROM uComp";
            // This query fails when UComp does not exist. The false result is the only signal that
            // the user tables have to be created.
            if (!ExecuteCommand(Commandstring))
            {
                Commandstring = "CREATE TABLE [dbo].[TUA_User](\r\n" +
                "\t[uID] [nvarchar](10) NOT NULL,\r\n" +
                "\t[uPW] [nvarchar](10) NOT NULL,\r\n" +
                "\t[uName] [nvarchar](50) NULL,\r\n" +
                "\t[uTitle] [nvarchar](50) NULL,\r\n" +
                "\t[uActive] [bit] NOT NULL,\r\n" +
                "\t[uDate] [nvarchar](10) NULL,\r\n" +
                "\t[uCode] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                "\t[isAdmin] [bit] NOT NULL,\r\n" +
                "\t[PerSheet] [nvarchar](100) NULL,\r\n" +
                "\t[HasMessage] [bit] NULL,\r\n" +
                "\t[MessageKind] [nvarchar](50) NULL,\r\n" +
                "\t[AlarmTypeCode] [nvarchar](50) NULL,\r\n" +
                "\t[GuCode] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "\t[EmailAddress] [nvarchar](150) NULL,\r\n" +
                "\t[EmailPass] [nvarchar](50) NULL,\r\n" +
                "\t[HasLetter] [bit] NULL,\r\n" +
                " CONSTRAINT [PK_TUA_User] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "\t[GuCode] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
                ExecuteCommand(Commandstring);
                Commandstring = "CREATE TABLE [dbo].[UComp](\r\n" +
                "\t[GUCompID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "\t[GCompanyID] [uniqueidentifier] NOT NULL,\r\n" +
                "\t[GuCode] [uniqueidentifier] NOT NULL,\r\n" +
                "\t[yYear] [char](4) NOT NULL,\r\n" +
                " CONSTRAINT [PK_UComp] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "\t[GUCompID] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
                ExecuteCommand(Commandstring);
                // Defaults are added after both tables exist because they name columns in those
                // tables. The yYear default is applied as it stands.
                Commandstring = "ALTER TABLE [dbo].[TUA_User] ADD  CONSTRAINT [DF_TUA_User_GuCode]  DEFAULT (newid()) FOR [GuCode]\r\n" +
                "ALTER TABLE [dbo].[UComp] ADD  CONSTRAINT [DF_UComp_GUCompID]  DEFAULT (newid()) FOR [GUCompID]\r\n" +
                "ALTER TABLE [dbo].[UComp] ADD  CONSTRAINT [DF_UComp_yYear]  DEFAULT ((1397)) FOR [yYear]";
                ExecuteCommand(Commandstring);
            }
            #endregion
            #region task 60744
            //بررسی وجود جدول زبان برای ایجاد
            Commandstring = "CREATE TABLE [dbo].[Language](\r\n" +
            "\t[LanguageID] [int] NOT NULL,\r\n" +
            "\t[LanguageName] [nvarchar](50) NOT NULL,\r\n" +
            "\t[LanguageDirection] [char](3) NOT NULL,\r\n" +
            "\t[GLanguageID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
            "\t[GCompanyID] [uniqueidentifier] NULL,\r\n" +
            " CONSTRAINT [PK_Language] PRIMARY KEY CLUSTERED\r\n" +
            "(\r\n" +
            "\t[LanguageID] ASC\r\n" +
            ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
            ") ON [PRIMARY]";
            // The CREATE succeeds only on the first run, when Language did not exist yet. Only
            // then is UComp emptied, so the fill further down rebuilds it from every user, company
            // and year.
            if (ExecuteCommand(Commandstring))
            {
                Commandstring = "DELETE FROM UComp";
                ExecuteCommand(Commandstring);
            }
            // After the first run, the constraint and the two language rows already exist. These
            // statements then fail on the existing name or LanguageID key and add nothing.
            Commandstring = "ALTER TABLE [dbo].[Language] ADD  CONSTRAINT [DF_Language_GLanguageID]  DEFAULT (newid()) FOR [GLanguageID]";
            ExecuteCommand(Commandstring);
            Commandstring = "INSERT INTO [Language] (LanguageID, LanguageName, LanguageDirection) VALUES (1, N'فارسی', 'RTL')";
            ExecuteCommand(Commandstring);
            Commandstring = "INSERT INTO [Language] (LanguageID, LanguageName, LanguageDirection) VALUES (2, N'English (US)', 'LTR')";
            ExecuteCommand(Commandstring);
            // This runs only when UComp is empty. It gives every user access to every year of
            // every company, because the CROSS JOIN pairs each TUA_User row with each Company row
            // that has Years. For example, 3 users and 2 companies with 4 years each give 3 × 8 =
            // 24 rows.
            Commandstring = "IF NOT EXISTS (SELECT TOP 1 1 FROM UComp)\r\n" +
                        "INSERT INTO UComp (GUCompID, GCompanyID, GuCode, yYear)\r\n" +
                        "SELECT NEWID(), GCompanyID, GuCode, yYear FROM TUA_User CROSS JOIN Company INNER JOIN Years ON Company.CompanyID = Years.CompanyID ";
            ExecuteCommand(Commandstring);
            #endregion
            #region Task 62706
            // The NOT NULL columns carry a default of 0, so existing user rows get values and the
            // ALTER can succeed on a table that already has data.
            Commandstring = "ALTER TABLE dbo.TUA_User ADD\r\n" +
	                                "\tHaveNewVersion bit NOT NULL CONSTRAINT DF_TUA_User_HaveNewVersion_1 DEFAULT ((0)),\r\n" +
	                                "\tDailyAlarm bit NOT NULL CONSTRAINT DF_TUA_User_DailyAlarm_1 DEFAULT ((0)),\r\n" +
	                                "\tLastAlarmSeenDate nvarchar(10) NULL";
            ExecuteCommand(Commandstring);
            #endregion
        }
        /// <summary>
        /// This wraps a name as a bracketed SQL Server identifier and doubles any closing bracket
        /// inside it. For example, a]b becomes [a]]b]. A null name is treated as an empty one.
        /// </summary>
        private static string QuoteName(string name)
        {
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }
        /// <summary>
        /// This copies users from the given database and from every database listed in Years.DBName
        /// into the current TUA_User. The given name is checked first, and a name can appear more
        /// than once; the repeat adds nothing because of the uID filter. Users whose uID already
        /// exists are skipped. GuCode is copied as it is, so a GuCode already present makes that
        /// whole database's INSERT fail. A failure sets the result to false, but the loop goes on
        /// with the next database.
        /// </summary>
        public bool ImportDataFromDB(string DataBaseName)
        {
            bool result = true;
            SqlCommand command = new SqlCommand("SELECT DISTINCT DBName FROM [Years]", SqlCon);
            if (SqlCon.State != ConnectionState.Open)
                SqlCon.Open();
            IDataReader dr = command.ExecuteReader();
            List<string> DBNames = new List<string>();
            DBNames.Add(DataBaseName);
            while (dr.Read())
                DBNames.Add(dr["DBName"].ToString());
            // The reader is closed before the loop because the INSERT commands share the same
            // connection.
            dr.Close();
            foreach (string DbName in DBNames)
            {
                command = new SqlCommand("INSERT INTO TUA_User ([uID],uPW,uName,uTitle,uActive,uDate,isAdmin,PerSheet,HasMessage,MessageKind,AlarmTypeCode,GuCode,EmailAddress,EmailPass,HasLetter)\r\n" +
"SELECT [uID],uPW,uName,uTitle,uActive,uDate,isAdmin,PerSheet,HasMessage,MessageKind,AlarmTypeCode,GuCode,EmailAddress,EmailPass,HasLetter\r\n" +
"\tFROM " + QuoteName(DbName) + ".dbo.TUA_User\r\n" +
"WHERE [uID] NOT IN (SELECT [uID] FROM TUA_User)", SqlCon);
                try
                {
                    command.ExecuteNonQuery();
                }
                catch { result = false; }
            }
            if (SqlCon.State != ConnectionState.Closed)
                SqlCon.Close();
            return result;
        }
        /// <summary>
        /// This syncs the current TUA_User menu into the TUA_Menu of the target database in three
        /// steps: delete, update, then insert. Rows are matched on mCode. Accessibility stores
        /// codes reversed, so REVERSE is used to match them. For example, an Accessibility MCode of
        /// 'DCBA' matches the menu mCode 'ABCD'.
        /// </summary>
        public bool ImportMenuToDB(string DataBaseName)
        {
            bool result = true;
            // This removes from the target the menu entries that are flagged NoneFree and have no
            // matching Accessibility row. The COLLATE clause gives both sides of the
            // cross-database comparison one collation. A failure here is ignored.
            string commandStr = "DELETE FROM " + QuoteName(DataBaseName) + ".dbo.TUA_Menu\r\n" +
"WHERE [mCode] COLLATE Arabic_CI_AS IN (SELECT MN.mCode FROM dbo.TUA_Menu AS MN LEFT OUTER JOIN dbo.Accessibility AS Abl ON MN.mCode = REVERSE(Abl.MCode)\r\n" +
"                WHERE NoneFree = 1 AND Abl.MCode IS NULL)";
            SqlCommand command = new SqlCommand(commandStr, SqlCon);
            if (SqlCon.State != ConnectionState.Open)
                SqlCon.Open();
            try
            {
                command.ExecuteNonQuery();
            }
            catch { }
            // This updates the target rows whose mCode also exists in the source and is present in
            // Accessibility. If the UPDATE fails, for example because the target table's shape is
            // different, the target menu table is dropped and rebuilt.
            commandStr = "UPDATE " + QuoteName(DataBaseName) + ".dbo.TUA_Menu SET\r\n" +
"\t[mParentCode]\t\t= Mnu.[mParentCode],\r\n" +
"\t[mTitle]\t\t\t= Mnu.[mTitle],\r\n" +
"\t[mType]\t\t\t\t= Mnu.[mType],\r\n" +
"\t[mActive]\t\t\t= Mnu.[mActive],\r\n" +
"\t[mDate]\t\t\t\t= Mnu.[mDate],\r\n" +
"\t[mOrder]\t\t\t= Mnu.[mOrder],\r\n" +
"\t[mPrgCode]\t\t\t= Mnu.[mPrgCode],\r\n" +
"\t[pcode]\t\t\t\t= Mnu.[pcode],\r\n" +
"\t[SoftwareTypeCode]\t= Mnu.[SoftwareTypeCode],\r\n" +
"\t[GCompanyID]\t\t= Mnu.[GCompanyID],\r\n" +
"\t[GMenuID]\t\t\t= Mnu.[GMenuID],\r\n" +
"\t[NavigateUrl]\t\t= Mnu.[NavigateUrl],\r\n" +
"\t[ImageUrl]\t\t\t= Mnu.[ImageUrl]\r\n" +
"FROM " + QuoteName(DataBaseName) + ".dbo.TUA_Menu AS Mnn INNER JOIN dbo.TUA_Menu AS Mnu ON Mnn.[mCode] = Mnu.[mCode] INNER JOIN\r\n" +
"\tAccessibility ON Mnu.MCode = REVERSE(Accessibility.MCode)";
            command = new SqlCommand(commandStr, SqlCon);
            if (SqlCon.State != ConnectionState.Open)
                SqlCon.Open();
            try
            {
                command.ExecuteNonQuery();
            }
            catch
            {
                DropAndCreateMenu(DataBaseName);
            }
            // This inserts the accessible source entries that the target lacks. The source GMenuID
            // is copied as well, so the target's GMenuID primary key holds the same ids as the
            // source.
            commandStr = "INSERT INTO " + QuoteName(DataBaseName) + ".dbo.TUA_Menu ([mCode], [mParentCode], [mTitle], [mType], [mActive], [mDate], [mOrder], [mPrgCode], [pcode],\r\n" +
"\t[SoftwareTypeCode], [GCompanyID], [GMenuID], [NavigateUrl], [ImageUrl], [GLanguageID])\r\n" +
"SELECT Mnu.[mCode], [mParentCode], [mTitle], [mType], [mActive], [mDate], [mOrder], [mPrgCode], [pcode],\r\n" +
"\t[SoftwareTypeCode], [GCompanyID], [GMenuID], [NavigateUrl], [ImageUrl], [GLanguageID]\r\n" +
"FROM dbo.TUA_Menu AS Mnu INNER JOIN Accessibility ON Mnu.MCode = REVERSE(Accessibility.MCode)\r\n" +
"WHERE Mnu.mCode COLLATE Arabic_CI_AS NOT IN (SELECT mCode FROM " + QuoteName(DataBaseName) + ".dbo.TUA_Menu)";
            command = new SqlCommand(commandStr, SqlCon);
            if (SqlCon.State != ConnectionState.Open)
                SqlCon.Open();
            try
            {
                command.ExecuteNonQuery();
            }
            catch
            {
                DropAndCreateMenu(DataBaseName);
            }
            if (SqlCon.State != ConnectionState.Closed)
                SqlCon.Close();
            return result;
        }
#if false // built from FixTables.DropAndCreateMenu.cs
        /// <summary>
        /// This drops the target TUA_Menu and creates it again with the expected columns, then adds
        /// its defaults and refills it from the accessible source entries. The word DataBaseName in
        /// the scripts is a placeholder. Replace swaps every occurrence for the bracket-escaped
        /// name, and the placeholder already sits inside brackets.
        /// </summary>
        private void DropAndCreateMenu(string DataBaseName)
        {
            string escapedName = (DataBaseName ?? string.Empty).Replace("]", "]]");
            // The default constraints are dropped before the table. A failure, such as a missing
            // constraint or table, is ignored so the CREATE still runs.
            string commandStr = "ALTER TABLE [DataBaseName].[dbo].[TUA_Menu] DROP CONSTRAINT [DF_TUA_Menu_SoftwareTypeCode]\r\n" +
"ALTER TABLE [DataBaseName].[dbo].[TUA_Menu] DROP CONSTRAINT [DF_TUA_Menu_GMenuID]\r\n" +
"DROP TABLE [DataBaseName].[dbo].[TUA_Menu]";
            commandStr = commandStr.Replace("DataBaseName", escapedName);
            SqlCommand command = new SqlCommand(commandStr, SqlCon);
            if (SqlCon.State != ConnectionState.Open)
                SqlCon.Open();
            try
            {
                command.ExecuteNonQuery();
            }
            catch { }
            commandStr = "CREATE TABLE [DataBaseName].[dbo].[TUA_Menu](\r\n" +
"\t[GMenuID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
"\t[MenuId] [int] IDENTITY(1,1) NOT NULL,\r\n" +
"\t[mCode] [char](4) NOT NULL,\r\n" +
"\t[mParentCode] [char](4) NOT NULL,\r\n" +
"\t[mTitle] [nvarchar](70) NULL,\r\n" +
"\t[mType] [char](1) NOT NULL,\r\n" +
"\t[mActive] [bit] NOT NULL,\r\n" +
"\t[mDate] [char](10) NULL,\r\n" +
"\t[mOrder] [int] NOT NULL,\r\n" +
"\t[mPrgCode] [varchar](50) NULL,\r\n" +
"\t[pcode] [int] NULL,\r\n" +
"\t[SoftwareTypeCode] [nvarchar](10) NOT NULL,\r\n" +
"\t[GCompanyID] [uniqueidentifier] NULL,\r\n" +
"\t[NavigateUrl] [nvarchar](250) NULL,\r\n" +
"\t[ImageUrl] [image] NULL,\r\n" +
"\t[GLanguageID] [uniqueidentifier] NULL,\r\n" +
" CONSTRAINT [PK_TUA_Menu] PRIMARY KEY CLUSTERED\r\n" +
"(\r\n" +
"\t[GMenuID] ASC\r\n" +
")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF) ON [PRIMARY]\r\n" +
") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";
            commandStr = commandStr.Replace("DataBaseName", escapedName);
            command = new SqlCommand(commandStr, SqlCon);
            if (SqlCon.State != ConnectionState.Open)
                SqlCon.Open();
            try
            {
                command.ExecuteNonQuery();
            }
            catch { }
            if (SqlCon.State != ConnectionState.Closed)
                SqlCon.Close();

            // The defaults are added after the table exists. The SoftwareTypeCode default is
            // applied as it stands.
            commandStr = "ALTER TABLE [DataBaseName].[dbo].[TUA_Menu] ADD  CONSTRAINT [DF_TUA_Menu_GMenuID]  DEFAULT (newid()) FOR [GMenuID]\r\n" +
"ALTER TABLE [DataBaseName].[dbo].[TUA_Menu] ADD  CONSTRAINT [DF_TUA_Menu_SoftwareTypeCode]  DEFAULT ((1111111111)) FOR [SoftwareTypeCode]";
            commandStr = commandStr.Replace("DataBaseName", escapedName);
            command = new SqlCommand(commandStr, SqlCon);
            if (SqlCon.State != ConnectionState.Open)
                SqlCon.Open();
            try
            {
                command.ExecuteNonQuery();
            }
            catch { }
            if (SqlCon.State != ConnectionState.Closed)
                SqlCon.Close();
            // This is the same insert as in ImportMenuToDB, so the rebuilt table gets every
            // accessible entry. On a first failure the method calls itself once, which drops and
            // creates the table again; a failure during that rebuild is left as it is.
            commandStr = "INSERT INTO " + QuoteName(DataBaseName) + ".dbo.TUA_Menu ([mCode], [mParentCode], [mTitle], [mType], [mActive], [mDate], [mOrder], [mPrgCode], [pcode],\r\n" +
"\t[SoftwareTypeCode], [GCompanyID], [GMenuID], [NavigateUrl], [ImageUrl], [GLanguageID])\r\n" +
"SELECT Mnu.[mCode], [mParentCode], [mTitle], [mType], [mActive], [mDate], [mOrder], [mPrgCode], [pcode],\r\n" +
"\t[SoftwareTypeCode], [GCompanyID], [GMenuID], [NavigateUrl], [ImageUrl], [GLanguageID]\r\n" +
"FROM dbo.TUA_Menu AS Mnu INNER JOIN Accessibility ON Mnu.MCode = REVERSE(Accessibility.MCode)\r\n" +
"WHERE Mnu.mCode COLLATE Arabic_CI_AS NOT IN (SELECT mCode FROM " + QuoteName(DataBaseName) + ".dbo.TUA_Menu)";
            command = new SqlCommand(commandStr, SqlCon);
            if (SqlCon.State != ConnectionState.Open)
                SqlCon.Open();
            try
            {
                command.ExecuteNonQuery();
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
#endif
        /// <summary>
        /// The CREATE already holds PDisplay. The ALTER adds the column to tables created before it
        /// existed, where the CREATE fails because the table is already there. On a new table the
        /// ALTER fails on the duplicate column instead.
        /// </summary>
        private void CreateParameterOfQuery()
        {
            String Commandstring = "CREATE TABLE [dbo].[ParameterOfQuery](\r\n" +
	                                "\t[GParameterID] [uniqueidentifier] ROWGUIDCOL DEFAULT (newid()) PRIMARY KEY NOT NULL,\r\n" +
	                                "\t[GQueryID] [uniqueidentifier] NULL,\r\n" +
	                                "\t[PName] [nvarchar](200) NULL,\r\n" +
	                                "\t[PValue] [nvarchar](200) NULL,\r\n" +
	                                "\t[PType] [tinyint] NULL,\r\n" +
	                                "\t[LabelText] [nvarchar](100) NULL,\r\n" +
	                                "\t[FieldOfList] [nvarchar](100) NULL,\r\n" +
                                    "    [PDisplay] [nvarchar](200) NULL,\r\n" +
	                                "\t[FieldType] [int] NULL)";
            ExecuteCommand(Commandstring);
            Commandstring = "ALTER TABLE [dbo].[ParameterOfQuery] ADD [PDisplay] [nvarchar](200) NULL";
            ExecuteCommand(Commandstring);
        }
        private void SecCustomFormsActions()
        {
            string Commandstring = "CREATE TABLE[dbo].[SecCustomFormsActions] (\r\n" +
"                              [GActionID][uniqueidentifier] ROWGUIDCOL NOT NULL DEFAULT(newid()) PRIMARY KEY,\r\n" +
"                              [ActionName] [nvarchar] (50) NULL,\r\n" +
"\t                            [ActionLabel][nvarchar](50) NULL,\r\n" +
"\t                            [GFormID][uniqueidentifier] NULL,\r\n" +
"\t                            [ActionCode][nvarchar](max) NULL,\r\n" +
"\t                            [GActionAccessID][uniqueidentifier] NULL)";
            ExecuteCommand(Commandstring);
        }
        private void CreateSecCustomFormsDetailFilter()
        {
            string Commandstring = "CREATE TABLE dbo.SecCustomFormsDetailFilter\r\n" +
"                            \t(\r\n" +
"                            \tGFilterID uniqueidentifier NOT NULL ROWGUIDCOL PRIMARY KEY,\r\n" +
"                            \tGuCode uniqueidentifier NULL,\r\n" +
"                            \tGFieldId uniqueidentifier NULL,\r\n" +
"                            \tFilterType int NULL,\r\n" +
"                            \tFilterField nvarchar(50) NULL,\r\n" +
"                            \tFilterValue nvarchar(100) NULL\r\n" +
"                            \t)";
            ExecuteCommand(Commandstring);
            // CREATE PROCEDURE fails when the procedure exists, so a change to any of these bodies
            // does not reach databases that already have it. The insert procedure makes the id
            // itself and returns it as the GFilterID result column.
            Commandstring = "Create Procedure [usp_SecCustomFormsDetailFilterInsert]\r\n" +
"                        (\r\n" +
"                              @GuCode uniqueidentifier\r\n" +
"                             ,@GFieldId uniqueidentifier\r\n" +
"                             ,@FilterType int\r\n" +
"                             ,@FilterField nvarchar(50)\r\n" +
"                             ,@FilterValue nvarchar(100)\r\n" +
"                        )\r\n" +
"                        as\r\n" +
"                        DECLARE @GFilterID uniqueidentifier = newid();\r\n" +
"                        INSERT INTO [dbo].[SecCustomFormsDetailFilter]\r\n" +
"                                   ([GFilterID]\r\n" +
"                                   ,[GuCode]\r\n" +
"                                   ,[GFieldId]\r\n" +
"                                   ,[FilterType]\r\n" +
"                                   ,[FilterField]\r\n" +
"                                   ,[FilterValue])\r\n" +
"                             VALUES\r\n" +
"                                   (@GFilterID\r\n" +
"                                   ,@GuCode\r\n" +
"                                   ,@GFieldId\r\n" +
"                                   ,@FilterType\r\n" +
"                                   ,@FilterField\r\n" +
"                                   ,@FilterValue)\r\n" +
"                    Select @GFilterID as GFilterID\r\n";
            ExecuteCommand(Commandstring);
            Commandstring = "Create Procedure [usp_SecCustomFormsDetailFilterUpdate]\r\n" +
"                        (\r\n" +
"                              @GFilterID uniqueidentifier\r\n" +
"                             ,@GuCode uniqueidentifier\r\n" +
"                             ,@GFieldId uniqueidentifier\r\n" +
"                             ,@FilterType int\r\n" +
"                             ,@FilterField nvarchar(50)\r\n" +
"                             ,@FilterValue nvarchar(100)\r\n" +
"                        )\r\n" +
"                        as\r\n" +
"                         Update [dbo].[SecCustomFormsDetailFilter] SET\r\n" +
"                         [GuCode]\t\t = @GuCode\r\n" +
"                        ,[GFieldId]\t\t = @GFieldId\r\n" +
"                        ,[FilterType]\t = @FilterType\r\n" +
"                        ,[FilterField]\t = @FilterField\r\n" +
"                        ,[FilterValue]\t = @FilterValue\r\n" +
"                        WHERE [GFilterID] = @GFilterID";
            ExecuteCommand(Commandstring);
            // The select procedures use INNER JOIN on SecCustomFormsDetail, so filters whose
            // GFieldId has no detail row are not returned.
            Commandstring = "Create Procedure [usp_SecCustomFormsDetailFilterSelect]\r\n" +
"                        (\r\n" +
"                         @GFilterID uniqueidentifier\r\n" +
"                        )\r\n" +
"                        as\r\n" +
"                        SELECT\r\n" +
"                               scdf.[GFilterID]\r\n" +
"                              ,scdf.[GuCode]\r\n" +
"                              ,scdf.[GFieldId]\r\n" +
"                              ,scd.[FieldName]\r\n" +
"                              ,scdf.[FilterType]\r\n" +
"                              ,scdf.[FilterField]\r\n" +
"                              ,scdf.[FilterValue]\r\n" +
"                        From [dbo].[SecCustomFormsDetailFilter] scdf  INNER JOIN SecCustomFormsDetail scd\r\n" +
"                        ON scdf.GFieldID = scd.GFieldsID\r\n" +
"                        WHERE [GFilterID] = @GFilterID";
            ExecuteCommand(Commandstring);
            Commandstring = "Create Procedure [usp_SecCustomFormsDetailFilterSelectByGFieldId]\r\n" +
"                        (\r\n" +
"                         @GFieldId uniqueidentifier\r\n" +
"                        )\r\n" +
"                        as\r\n" +
"                        SELECT\r\n" +
"                               scdf.[GFilterID]\r\n" +
"                              ,scdf.[GuCode]\r\n" +
"                              ,scdf.[GFieldId]\r\n" +
"                              ,scd.[FieldName]\r\n" +
"                              ,scdf.[FilterType]\r\n" +
"                              ,scdf.[FilterField]\r\n" +
"                              ,scdf.[FilterValue]\r\n" +
"                        From [dbo].[SecCustomFormsDetailFilter] scdf  INNER JOIN SecCustomFormsDetail scd\r\n" +
"                        ON scdf.GFieldID = scd.GFieldsID\r\n" +
"                        WHERE [GFieldId] = @GFieldId";
            ExecuteCommand(Commandstring);
            Commandstring = "Create Procedure [usp_SecCustomFormsDetailFilterSelectAll]\r\n" +
"                        as\r\n" +
"                        SELECT\r\n" +
"                                scdf.[GFilterID]\r\n" +
"                               ,scdf.[GuCode]\r\n" +
"                               ,scdf.[GFieldId]\r\n" +
"                               ,scd.[FieldName]\r\n" +
"                               ,scdf.[FilterType]\r\n" +
"                               ,scdf.[FilterField]\r\n" +
"                               ,scdf.[FilterValue]\r\n" +
"                        From [dbo].[SecCustomFormsDetailFilter] scdf  INNER JOIN SecCustomFormsDetail scd\r\n" +
"                        ON scdf.GFieldID = scd.GFieldsID ";
            ExecuteCommand(Commandstring);
            Commandstring = "Create Procedure [usp_SecCustomFormsDetailFilterDelete]\r\n" +
"                        (\r\n" +
"                        \t@GFilterID uniqueidentifier\r\n" +
"                        )\r\n" +
"                        as\r\n" +
"                        DELETE  From [dbo].[SecCustomFormsDetailFilter]\r\n" +
"                        WHERE [GFilterID] = @GFilterID";
            ExecuteCommand(Commandstring);
        }
        private void Create_EmailSetting()
        {
            string Commandstring = "CREATE TABLE dbo.EmailSetting (\r\n" +
"                                    [GID] [uniqueidentifier] PRIMARY KEY NOT NULL DEFAULT (newid()) ,\r\n" +
"                                \t[Server] [nvarchar](150) NOT NULL ,\r\n" +
"                                \t[Port] [nvarchar](5) NULL\r\n" +
"            )";
            ExecuteCommand(Commandstring);
        }
        private void CreateUsersToForms()
        {
            string Commandstring = "CREATE TABLE dbo.UsersToForms (\r\n" +
"                                    [GID] [uniqueidentifier] PRIMARY KEY NOT NULL DEFAULT (newid()) ,\r\n" +
"                                \t[GFormID] [uniqueidentifier] NOT NULL ,\r\n" +
"                                \t[GuCode] [uniqueidentifier] NOT NULL\r\n" +
"            )";
            ExecuteCommand(Commandstring);
        }
        private void CreateAlter_TUA_MenuNew()
        {
            // As with the other tables, the ALTERs that follow add navigateType and GReportsID to
            // a TUA_MenuNew made before those columns existed.
            string Commandstring = "CREATE TABLE [dbo].[TUA_MenuNew](\r\n" +
"\t[GMenuID] [uniqueidentifier] ROWGUIDCOL DEFAULT (newid()) PRIMARY KEY NOT NULL,\r\n" +
"\t[MenuId] [int] IDENTITY(1,1) NOT NULL,\r\n" +
"\t[mCode] [char](4) NOT NULL,\r\n" +
"\t[mParentCode] [char](4) NOT NULL,\r\n" +
"\t[mTitle] [nvarchar](70) NULL,\r\n" +
"\t[mType] [char](1) NOT NULL,\r\n" +
"\t[mActive] [bit] NOT NULL,\r\n" +
"\t[mDate] [char](10) NULL,\r\n" +
"\t[mOrder] [int] NOT NULL,\r\n" +
"\t[mPrgCode] [varchar](50) NULL,\r\n" +
"\t[pcode] [int] NULL,\r\n" +
"\t[SoftwareTypeCode] [nvarchar](10) DEFAULT ((1111111111)) NOT NULL,\r\n" +
"\t[GCompanyID] [uniqueidentifier] NULL,\r\n" +
"\t[NavigateUrl] [nvarchar](250) NULL,\r\n" +
"\t[ImageUrl] [image] NULL,\r\n" +
"\t[GLanguageID] [uniqueidentifier] NULL,\r\n" +
"\t[GFormID] [uniqueidentifier] NULL,\r\n" +
"\t[GReportsID] [uniqueidentifier] NULL,\r\n" +
"\t[navigateType] [tinyint] NULL)";
            ExecuteCommand(Commandstring);
            Commandstring = "ALTER TABLE [dbo].[TUA_MenuNew] ADD [navigateType] [tinyint] NULL";
            ExecuteCommand(Commandstring);
            Commandstring = "ALTER TABLE [dbo].[TUA_MenuNew] ADD [GReportsID] [uniqueidentifier] NULL";
            ExecuteCommand(Commandstring);
            // CREATE and then ALTER with the same body, so the view ends up with this definition
            // whether or not it existed before. Both joins are LEFT OUTER, so menu rows without a
            // form or report still appear, with NULL names.
            Commandstring = "CREATE VIEW [dbo].[View_TUA_MenuNewWithForm]\r\n" +
"AS\r\n" +
"SELECT tm.GMenuID, tm.MenuId, tm.mCode, tm.mParentCode, tm.mTitle, tm.mType, tm.mActive, tm.mDate, tm.mOrder, tm.mPrgCode, tm.pcode, tm.SoftwareTypeCode, tm.GCompanyID, tm.NavigateUrl, tm.ImageUrl, tm.GLanguageID,\r\n" +
"    tm.GFormID, sf.FormCode, sf.FormName, sr.ReportsCode, sr.ReportsPersianTitle AS ReportsName, tm.GReportsID, tm.navigateType\r\n" +
"FROM dbo.TUA_MenuNew AS tm LEFT OUTER JOIN\r\n" +
"    dbo.SecCustomForms AS sf ON tm.GFormID = sf.GFormID LEFT OUTER JOIN\r\n" +
"    dbo.SecCustomReports AS sr ON tm.GReportsID = sr.GReportsID";
            ExecuteCommand(Commandstring);
            Commandstring = "ALTER VIEW [dbo].[View_TUA_MenuNewWithForm]\r\n" +
"AS\r\n" +
"SELECT tm.GMenuID, tm.MenuId, tm.mCode, tm.mParentCode, tm.mTitle, tm.mType, tm.mActive, tm.mDate, tm.mOrder, tm.mPrgCode, tm.pcode, tm.SoftwareTypeCode, tm.GCompanyID, tm.NavigateUrl, tm.ImageUrl, tm.GLanguageID,\r\n" +
"    tm.GFormID, sf.FormCode, sf.FormName, sr.ReportsCode, sr.ReportsPersianTitle AS ReportsName, tm.GReportsID, tm.navigateType\r\n" +
"FROM   dbo.TUA_MenuNew AS tm LEFT OUTER JOIN\r\n" +
"    dbo.SecCustomForms AS sf ON tm.GFormID = sf.GFormID LEFT OUTER JOIN\r\n" +
"    dbo.SecCustomReports AS sr ON tm.GReportsID = sr.GReportsID";
            ExecuteCommand(Commandstring);
            Commandstring = "CREATE TABLE [dbo].[ActionAccess](\r\n" +
"                \t[ActionCode] [nvarchar](5) NULL ,\r\n" +
"                \t[ActionName] [nvarchar](50) NULL,\r\n" +
"                \t[GActionAccessID] [uniqueidentifier] ROWGUIDCOL DEFAULT (newid()) PRIMARY KEY NOT NULL\r\n" +
"             )";
            ExecuteCommand(Commandstring);
            // The ids are fixed, so these actions have the same GActionAccessID in every database.
            // On a rerun the primary key rejects them, so each one is stored once.
            Commandstring = "INSERT INTO ActionAccess (GActionAccessID,ActionName,ActionCode) VALUES ('93D96618-DA1C-48BD-8122-22C52E592DC6',N'جدید',N'01')";
            ExecuteCommand(Commandstring);
            Commandstring = "INSERT INTO ActionAccess (GActionAccessID,ActionName,ActionCode) VALUES ('45F636F3-6DF0-442A-B9D5-B360C305E991',N'ویرایش',N'02')";
            ExecuteCommand(Commandstring);
            Commandstring = "INSERT INTO ActionAccess (GActionAccessID,ActionName,ActionCode) VALUES ('4A441C2C-4047-4ADA-A412-B7BE47E3C9D4',N'حذف',N'03')";
            ExecuteCommand(Commandstring);
            Commandstring = "INSERT INTO ActionAccess (GActionAccessID,ActionName,ActionCode) VALUES ('C4B445BE-1EE4-43CB-8C85-CBD007034A03',N'پرینت',N'04')";
            ExecuteCommand(Commandstring);
            Commandstring = "INSERT INTO ActionAccess (GActionAccessID,ActionName,ActionCode) VALUES ('7C254D9C-3DEB-4523-BFB2-991E3E05FD3F',N'خروجی اکسل',N'05')";
            ExecuteCommand(Commandstring);
            Commandstring = "INSERT INTO ActionAccess (GActionAccessID,ActionName,ActionCode) VALUES ('078D10E5-2CE2-429A-BA9E-624DF77159EE',N'تایید',N'06')";
            ExecuteCommand(Commandstring);
            Commandstring = "INSERT INTO ActionAccess (GActionAccessID,ActionName,ActionCode) VALUES ('5D7C626E-3565-4967-964F-970694C225CB',N'ابطال',N'07')";
            ExecuteCommand(Commandstring);
            Commandstring = "CREATE TABLE [dbo].[UsersToMenusAccess](\r\n" +
"\t                    [GUsersToMenusAccessID] [uniqueidentifier] ROWGUIDCOL  DEFAULT (newid()) PRIMARY KEY NOT NULL,\r\n" +
"\t                    [GMenuID] [uniqueidentifier] NULL,\r\n" +
"\t                    [GuCode] [uniqueidentifier] NULL\r\n" +
"                      )";
            ExecuteCommand(Commandstring);
            // CREATE then ALTER, as above. The INNER JOIN leaves out access rows whose GuCode has
            // no user.
            Commandstring = "CREATE View [dbo].[View_UsersToMenusAccess]\r\n" +
"as\r\n" +
"Select um.*,u.uName as FullName,u.uID as UserName from UsersToMenusAccess um\r\n" +
"Inner Join TUA_User u ON u.GuCode = um.GuCode";
            ExecuteCommand(Commandstring);
            Commandstring = "ALTER View [dbo].[View_UsersToMenusAccess]\r\n" +
"as\r\n" +
"Select um.*,u.uName as FullName,u.uID as UserName from UsersToMenusAccess um\r\n" +
"Inner Join TUA_User u ON u.GuCode = um.GuCode";
            ExecuteCommand(Commandstring);
        }
    }
}
