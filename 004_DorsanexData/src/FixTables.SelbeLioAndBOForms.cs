/*
 * Runs one-off schema upgrade steps against SQL Server, each private method sending its DDL or
 * seed statements through ExecuteCommand one batch at a time. The steps build a paged goods lookup
 * procedure, a cancellation-reason table with its CRUD procedures, a separate attachments
 * database, sales-agent settings, menu and group-user changes, business form definitions,
 * workflows and send types. Some steps check for existing objects and can run again; others issue
 * plain CREATE or INSERT statements. Within a method, each call relies on the objects created by
 * the calls before it. Workfolow's view, for example, joins the BOForms table that BOForms
 * creates.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Installs SP_GetFilteredKalas_SelbeLio. The procedure returns one page of level-3 goods
        /// under a group tree, with stock, secondary unit and latest price, searchable by goods
        /// name, goods number, order number or tracking number.
        /// </summary>
        private void CreateAlter_SelbeLio()
        {
            // Tree walks SaleFactorGeneralKala recursively from the anchor group down to level 3.
            // Only level-3 nodes become goods, and each goods row takes its level-2 parent as
            // subgroup and its level-1 grandparent as group. OrderRadyabiRemain sums Varede minus
            // Sadere per goods, order number and tracking number, so Varede 10 and Sadere 3 give
            // remain 7. A goods item held under two order/tracking pairs therefore appears as two
            // rows. TotalCount is computed before OFFSET/FETCH, so 45 matches with Skip 40 and
            // Take 20 return 5 rows, each carrying TotalCount 45.
            string commandText = @"CREATE PROCEDURE [dbo].[SP_GetFilteredKalas_SelbeLio]
    -- پارامترهای ورودی
    @GroupId UNIQUEIDENTIFIER,
    @FinancialYear INT,
    @GCustomerID UNIQUEIDENTIFIER = NULL,
    @Search NVARCHAR(100) = NULL,
    @Skip INT = 0,
    @Take INT = 20
AS
BEGIN
    SET NOCOUNT ON;
    -- اگر پارامترهای رشته‌ای NULL باشند، آنها را به رشته خالی تبدیل می‌کنیم
    -- تا شرط‌های LIKE به درستی کار کنند.
    IF @Search IS NULL SET @Search = N'';
    ;WITH Tree AS (
        SELECT GID, GParentID, Kind, [Level], Orderby, GName, CSKalaGroupId
        FROM SaleFactorGeneralKala
        WHERE (GID = @GroupId)
           OR (@GroupId = '00000000-0000-0000-0000-000000000000' AND [Level] = 1)
        UNION ALL
        SELECT t.GID, t.GParentID, t.Kind, t.[Level], t.Orderby, t.GName, t.CSKalaGroupId
        FROM SaleFactorGeneralKala t
        INNER JOIN Tree tr ON t.GParentID = tr.GID
        WHERE t.[Level] <= 3
    ),
    FilteredKalas AS (
        SELECT
            k.GID AS KalaId,
            k.GName AS KalaName,
            k.CSKalaGroupId AS KalaCode,
            k.GParentID,
            k.Orderby
        FROM Tree k
        WHERE k.[Level] = 3
    ),
    OrderRadyabiRemain AS (
        SELECT
            GKalaID,
            SUM(Varede - Sadere) AS remain,
            SefareshNo,
            RadyabiNo
        FROM View_SanadKala
        WHERE FinancialYear = @FinancialYear
        GROUP BY GKalaID, SefareshNo, RadyabiNo
    ),
    LatestSecUnit AS (
        SELECT
            GKalaID,
            GSecUnitID,
            MainUnitAmt
        FROM (
            SELECT
                GKalaID,
                GSecUnitID,
                MainUnitAmt,
                ROW_NUMBER() OVER (PARTITION BY GKalaID ORDER BY GSecUnitID) AS rn
            FROM tblSecondaryUnits
        ) t
        WHERE rn = 1
    ),
    LatestPrice AS (
        SELECT
            GKalaID,
            Price,
            StartDate
        FROM (
            SELECT
                sp.GKalaID,
                sp.Price,
                spm.StartDate,
                ROW_NUMBER() OVER (
                    PARTITION BY sp.GKalaID
                    ORDER BY spm.StartDate DESC, sp.StatementPriceID DESC
                ) AS rn
            FROM StatementPrice sp
            INNER JOIN StatementPriceMain spm
                ON sp.GStatementPriceMainID = spm.GStatementPriceMainID
            WHERE (@GCustomerID IS NULL
                OR sp.GCustomerGroupID = (
                    SELECT TOP 1 GCustomerGroupID
                    FROM Customer2Group
                    WHERE GCustomerID = @GCustomerID
                ))
        ) t
        WHERE rn = 1
    ),
    AllData AS (
        SELECT
            fk.KalaId,
            fk.KalaName,
            v.KalaNo,
            v.vahed1,
            sg.GID AS SubGroupId,
            sg.GName AS SubGroupName,
            g.GID AS GroupId,
            g.GName AS GroupName,
            su.GSecUnitID,
            su.MainUnitAmt,
            ISNULL(lp.Price, 0) AS LastPrice,
            lp.StartDate AS LastPriceDate,
            ISNULL(orr.remain, 0) AS remain,
            orr.SefareshNo,
            orr.RadyabiNo,
            fk.Orderby,
            CASE
                WHEN fk.KalaName LIKE N'%' + @Search + N'%' OR v.KalaNo LIKE N'%' + @Search + N'%'
                THEN 1
                ELSE 0
            END AS IsMatchKala,
            CASE
                WHEN orr.SefareshNo LIKE N'%' + @Search + N'%' OR orr.RadyabiNo LIKE N'%' + @Search + N'%'
                THEN 1
                ELSE 0
            END AS IsMatchOrder
        FROM FilteredKalas fk
        LEFT JOIN SaleFactorGeneralKala sg ON fk.GParentID = sg.GID
        LEFT JOIN SaleFactorGeneralKala g ON sg.GParentID = g.GID
        INNER JOIN tblKala v ON v.GKalaID = fk.KalaId
        LEFT JOIN LatestSecUnit su ON su.GKalaID = fk.KalaId
        LEFT JOIN LatestPrice lp ON lp.GKalaID = fk.KalaId
        LEFT JOIN OrderRadyabiRemain orr ON orr.GKalaID = fk.KalaId
    )
    SELECT
        KalaId,
        KalaName,
        KalaNo,
        vahed1,
        SubGroupId,
        SubGroupName,
        GroupId,
        GroupName,
        GSecUnitID,
        MainUnitAmt,
        LastPrice,
        LastPriceDate,
        remain,
        SefareshNo,
        RadyabiNo,
        Orderby,
        COUNT(*) OVER() AS TotalCount
    FROM AllData
    WHERE
        (@Search = N'') -- بدون جستجو: همه رکوردها
        OR
        (IsMatchKala = 1) -- تطابق با نام/کد کالا
        OR
        (IsMatchKala = 0 AND IsMatchOrder = 1) -- فقط تطابق با سفارش/ردیابی
    ORDER BY
        CASE WHEN IsMatchKala = 1 THEN 0 ELSE 1 END,
        Orderby,
        SefareshNo,
        RadyabiNo
    OFFSET @Skip ROWS
    FETCH NEXT @Take ROWS ONLY;
    SET NOCOUNT OFF;
END
GO";
            // The procedure text is sent as a single command with no existence check before the
            // CREATE.
            this.ExecuteCommand(commandText);
        }

#if false // built from FixTables.EbtalReasonAndTorrevanHamrah.cs
        /// <summary>
        /// Creates the EbtalReason table and its insert, select, select-all, update and delete
        /// procedures. Every step first checks the catalog, so running the method again leaves
        /// existing objects in place and rewrites the procedure bodies.
        /// </summary>
        private void EbtalReason()
        {
            // 1) Create table (once)
            string commandText = @"
        IF OBJECT_ID(N'dbo.EbtalReason', N'U') IS NULL
        BEGIN
            CREATE TABLE [dbo].[EbtalReason]
            (
                [GEbtalReasonID] [uniqueidentifier] ROWGUIDCOL NOT NULL,
                [EbtalReasonCode] [nvarchar](50) NOT NULL,
                [EbtalReasonTitle] [nvarchar](50) NOT NULL,
                [GFormID] [uniqueidentifier] NOT NULL,
                [CreatedDate] [char](10) NULL,
                [LastUpdatedDate] [char](10) NULL,
                [GCreatedBy] [uniqueidentifier] NULL,
                [GLastUpdatedBy] [uniqueidentifier] NULL,
                CONSTRAINT [PK_EbtalReason] PRIMARY KEY CLUSTERED
                (
                    [GEbtalReasonID] ASC
                ) ON [PRIMARY]
            ) ON [PRIMARY]
        END";
            // OBJECT_ID with type 'U' looks only for a user table, so the CREATE is skipped once
            // the table exists.
            this.ExecuteCommand(commandText);

            // 2) Add default constraint for PK (once)
            commandText = @"
        IF NOT EXISTS
        (
            SELECT 1
            FROM sys.default_constraints dc
            INNER JOIN sys.columns c ON c.object_id = dc.parent_object_id AND c.column_id = dc.parent_column_id
            WHERE dc.parent_object_id = OBJECT_ID(N'dbo.EbtalReason')
              AND c.name = N'GEbtalReasonID'
        )
        BEGIN
            ALTER TABLE [dbo].[EbtalReason]
            ADD CONSTRAINT [DF_EbtalReason_GEbtalReasonID] DEFAULT (NEWID()) FOR [GEbtalReasonID]
        END";
            // The guard matches any default on GEbtalReasonID, whatever its name, so a default
            // already placed by other means is not duplicated. The default must exist because the
            // table's key has no other source of values.
            this.ExecuteCommand(commandText);

            // 3) SP: usp_EbtalReasonInsert
            commandText = @"IF OBJECT_ID(N'dbo.usp_EbtalReasonInsert', N'P') IS NULL EXEC(N'CREATE PROCEDURE dbo.usp_EbtalReasonInsert AS SET NOCOUNT ON;')";
            // CREATE PROCEDURE must be the only statement in its batch, so the stub is created
            // inside EXEC. The ALTER that follows then sets the real body, on both a new database
            // and one that already has the procedure.
            this.ExecuteCommand(commandText);

            // The caller supplies the key and the two text fields. GFormID is NOT NULL and is not
            // a parameter, so every inserted row receives the same fixed constant. CreatedDate and
            // the audit columns are left NULL.
            commandText = @"
        ALTER PROCEDURE [dbo].[usp_EbtalReasonInsert]
            @GEbtalReasonID uniqueidentifier,
            @EbtalReasonCode nvarchar(50),
            @EbtalReasonTitle nvarchar(50)
        AS
        BEGIN
            SET NOCOUNT ON;

            INSERT INTO dbo.EbtalReason
            (
                GEbtalReasonID,
                EbtalReasonCode,
                EbtalReasonTitle,
                GFormID
            )
            VALUES
            (
                @GEbtalReasonID,
                @EbtalReasonCode,
                @EbtalReasonTitle,
                '00000000-0000-0000-0000-000000000000'
            )
        END";
            this.ExecuteCommand(commandText);

            // 4) SP: usp_EbtalReasonSelect
            commandText = @"IF OBJECT_ID(N'dbo.usp_EbtalReasonSelect', N'P') IS NULL EXEC(N'CREATE PROCEDURE dbo.usp_EbtalReasonSelect AS SET NOCOUNT ON;')";
            this.ExecuteCommand(commandText);

            // Returns zero or one row, because GEbtalReasonID is the primary key.
            commandText = @"
        ALTER PROCEDURE [dbo].[usp_EbtalReasonSelect]
            @GEbtalReasonID uniqueidentifier
        AS
        BEGIN
            SET NOCOUNT ON;

            SELECT GEbtalReasonID, EbtalReasonCode, EbtalReasonTitle
            FROM dbo.EbtalReason
            WHERE GEbtalReasonID = @GEbtalReasonID
        END";
            this.ExecuteCommand(commandText);

            // 5) SP: usp_EbtalReasonSelectAll
            commandText = @"IF OBJECT_ID(N'dbo.usp_EbtalReasonSelectAll', N'P') IS NULL EXEC(N'CREATE PROCEDURE dbo.usp_EbtalReasonSelectAll AS SET NOCOUNT ON;')";
            this.ExecuteCommand(commandText);

            // Rows are ordered by EbtalReasonCode. That column is nvarchar, so the order is by
            // text, not by number: '10' sorts before '9'.
            commandText = @"
        ALTER PROCEDURE [dbo].[usp_EbtalReasonSelectAll]
        AS
        BEGIN
            SET NOCOUNT ON;

            SELECT GEbtalReasonID, EbtalReasonCode, EbtalReasonTitle
            FROM dbo.EbtalReason
            ORDER BY EbtalReasonCode
        END";
            this.ExecuteCommand(commandText);

            // 6) SP: usp_EbtalReasonUpdate
            commandText = @"IF OBJECT_ID(N'dbo.usp_EbtalReasonUpdate', N'P') IS NULL EXEC(N'CREATE PROCEDURE dbo.usp_EbtalReasonUpdate AS SET NOCOUNT ON;')";
            this.ExecuteCommand(commandText);

            // Only the code and title change. An id that matches no row updates nothing and raises
            // no error.
            commandText = @"
        ALTER PROCEDURE [dbo].[usp_EbtalReasonUpdate]
            @GEbtalReasonID uniqueidentifier,
            @EbtalReasonCode nvarchar(50),
            @EbtalReasonTitle nvarchar(50)
        AS
        BEGIN
            SET NOCOUNT ON;

            UPDATE dbo.EbtalReason
            SET
                EbtalReasonCode = @EbtalReasonCode,
                EbtalReasonTitle = @EbtalReasonTitle
            WHERE GEbtalReasonID = @GEbtalReasonID
        END";
            this.ExecuteCommand(commandText);

            // 7) SP: usp_EbtalReasonDelete
            commandText = @"IF OBJECT_ID(N'dbo.usp_EbtalReasonDelete', N'P') IS NULL EXEC(N'CREATE PROCEDURE dbo.usp_EbtalReasonDelete AS SET NOCOUNT ON;')";
            this.ExecuteCommand(commandText);

            // Deleting an id that does not exist affects zero rows and raises no error.
            commandText = @"
        ALTER PROCEDURE [dbo].[usp_EbtalReasonDelete]
            @GEbtalReasonID uniqueidentifier
        AS
        BEGIN
            SET NOCOUNT ON;

            DELETE FROM dbo.EbtalReason
            WHERE GEbtalReasonID = @GEbtalReasonID
        END";
            this.ExecuteCommand(commandText);
        }
#endif

        /// <summary>
        /// Attaches or creates the DORSANEX_Attachment database under DBPath\Data and adds its
        /// AttachedFiles table. The table is addressed by its three-part name, so it lands in that
        /// database whatever database the connection is using.
        /// </summary>
        private void DORSANEX_Attachment(string DBPath)
        {
            // A null DBPath becomes empty, and each single quote is doubled so the path can sit
            // inside an N'...' literal. For example, C:\O'Data becomes C:\O''Data.
            string safeDBPath = (DBPath ?? string.Empty).Replace("'", "''");
            // With DBPath C:\Apps, this gives C:\Apps\Data\DORSANEX_Attachment, and the suffixes
            // .mdf and _Log.ldf are added below.
            string mdfFile = safeDBPath + "\\Data\\DORSANEX_Attachment";
            // FOR ATTACH needs the data and log files to be present already. After attaching,
            // ownership moves to the sa login, but only when the current login owns the database.
            string commandText = "CREATE DATABASE [DORSANEX_Attachment] ON\r\n                                ( FILENAME = N'" + mdfFile + ".mdf' ),\r\n                                ( FILENAME = N'" + mdfFile + "_Log.ldf' )\r\n                                FOR ATTACH;\r\n                                IF EXISTS ( SELECT name\r\n                                FROM master.sys.databases sd\r\n                                WHERE name = N'DORSANEX_Attachment'\r\n                                AND SUSER_SNAME(sd.owner_sid) = SUSER_SNAME() )\r\n                                EXEC [DORSANEX_Attachment].dbo.sp_changedbowner @loginame=N'sa',\r\n                                @map=false";
            this.ExecuteCommand(commandText);

            // Creates the database at the same two paths. This can only succeed when the name is
            // free and the files are absent, so at most one of the attach and the create takes
            // effect.
            commandText = "CREATE DATABASE [DORSANEX_Attachment]\r\n ON  PRIMARY\r\n( NAME = N'DORSANEX_Attachment', FILENAME = N'" + safeDBPath + "\\Data\\DORSANEX_Attachment.MDF' )\r\n LOG ON\r\n( NAME = N'DORSANEX_Attachment_log', FILENAME = N'" + safeDBPath + "\\Data\\DORSANEX_Attachment_Log.LDF')";
            this.ExecuteCommand(commandText);

            // FileData holds the file bytes as varbinary(max), and TEXTIMAGE_ON places that large
            // data in the PRIMARY filegroup. GOperID can link a file to another record and may be
            // null.
            commandText = "CREATE TABLE [DORSANEX_Attachment].[dbo].[AttachedFiles](\r\n\t[GAttachedFilesID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[Description] [nvarchar](1000) NOT NULL,\r\n\t[AttachecFilesName] [nvarchar](150) NULL,\r\n\t[CompanyName] [nvarchar](50) NULL,\r\n\t[FileData] [varbinary](max) NULL,\r\n\t[GOperID] [uniqueidentifier] NULL,\r\nPRIMARY KEY CLUSTERED\r\n(\r\n\t[GAttachedFilesID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";
            this.ExecuteCommand(commandText);

            // The default has no explicit name, so SQL Server generates one. Inserts that omit
            // GAttachedFilesID get a new GUID.
            commandText = "ALTER TABLE [DORSANEX_Attachment].[dbo].[AttachedFiles] ADD  DEFAULT (newid()) FOR [GAttachedFilesID]";
            this.ExecuteCommand(commandText);
        }

        /// <summary>
        /// Creates the VizitorSetting table and a log table with the same columns plus creation
        /// time and creator. The tables have no key, and the log receives rows only from code
        /// outside this method.
        /// </summary>
        private void CreateVizitorSetting()
        {
            string commandText = "CREATE TABLE [dbo].[VizitorSetting](\r\n\t                                [VizIsEjbari] [bit] NOT NULL,\r\n\t                                [GVizitorID] [uniqueidentifier] NULL,\r\n\t                                [MaxVizInFactor] [int] NOT NULL\r\n                                ) ON [PRIMARY]";
            this.ExecuteCommand(commandText);

            // CreatedBy is NOT NULL with no default, so every log insert must supply it.
            commandText = "CREATE TABLE [dbo].[VizitorSettingLog](\r\n\t                        [VizIsEjbari] [bit] NOT NULL,\r\n\t                        [GVizitorID] [uniqueidentifier] NULL,\r\n\t                        [MaxVizInFactor] [int] NOT NULL,\r\n\t                        [CreatedDate] [datetime] NOT NULL,\r\n\t                        [CreatedBy] [uniqueidentifier] NOT NULL\r\n                        ) ON [PRIMARY] ";
            this.ExecuteCommand(commandText);

            // CreatedDate is NOT NULL. This default lets log inserts leave it out and receive the
            // server's current time.
            commandText = "ALTER TABLE [dbo].[VizitorSettingLog] ADD  CONSTRAINT [DF_VizitorSettingLog_CreatedDate]  DEFAULT (getdate()) FOR [CreatedDate]";
            this.ExecuteCommand(commandText);
        }

        /// <summary>
        /// Extends TUA_Menu so a menu item can point to a form, a report or an image and carry a
        /// navigation type. Two views are built over the new columns. The views read those columns,
        /// so the ALTERs must run first.
        /// </summary>
        private void Alter_TUA_Menu()
        {
            string commandText = "ALTER TABLE TUA_Menu ADD GFormID UNIQUEIDENTIFIER NULL";
            this.ExecuteCommand(commandText);

            // When a NOT NULL column with a default is added, SQL Server fills existing rows with
            // that default, so every current menu gets navigateType 0.
            commandText = "ALTER TABLE TUA_Menu ADD navigateType TINYINT NOT NULL DEFAULT(0)";
            this.ExecuteCommand(commandText);

            commandText = "ALTER TABLE TUA_Menu ADD mImgUrl NVARCHAR(200) NULL";
            this.ExecuteCommand(commandText);

            commandText = "ALTER TABLE TUA_Menu ADD GReportsID UNIQUEIDENTIFIER NULL";
            this.ExecuteCommand(commandText);

            // Both joins are LEFT OUTER, so a menu with no form or report is still listed, with
            // null form and report fields. ReportsPersianTitle is exposed as ReportsName.
            commandText = "CREATE VIEW [dbo].[View_TUA_MenuWithForm]\r\nAS\r\nSELECT tm.GMenuID, tm.MenuId, tm.mCode, tm.mParentCode, tm.mTitle, tm.mType, tm.mActive, tm.mDate, tm.mOrder, tm.mPrgCode, tm.pcode, tm.SoftwareTypeCode, tm.GCompanyID, tm.NavigateUrl, tm.ImageUrl, tm.GLanguageID,\r\n    tm.GFormID, sf.FormCode, sf.FormName, sr.ReportsCode, sr.ReportsPersianTitle AS ReportsName, tm.GReportsID, tm.navigateType, tm.mImgUrl\r\nFROM   dbo.TUA_Menu AS tm LEFT OUTER JOIN\r\n    dbo.SecCustomForms AS sf ON tm.GFormID = sf.GFormID LEFT OUTER JOIN\r\n    dbo.SecCustomReports AS sr ON tm.GReportsID = sr.GReportsID;\r\n                                ";
            this.ExecuteCommand(commandText);

            // Lists one row per user, group-access grant and menu. SystemOrder maps mType H, S, M
            // and L to 0 through 3, and any other mType gives NULL.
            commandText = "CREATE VIEW [dbo].[View_MenuAccessWeb]\r\nAS\r\nSELECT        gma.gCode, uu.uID,tm.GMenuID, tm.MenuId, tm.mCode, tm.mParentCode, tm.mTitle, tm.mType, tm.mActive, tm.mDate, tm.mOrder, tm.mPrgCode, tm.pcode, tm.SoftwareTypeCode, tm.GCompanyID, tm.NavigateUrl, tm.GLanguageID, tm.GFormID, tm.navigateType, tm.mImgUrl, tm.GReportsID, CASE tm.mType WHEN 'H' THEN 0 WHEN 'S' THEN 1 WHEN 'M' THEN 2 WHEN 'L' THEN 3 END AS SystemOrder\r\nFROM            dbo.TUA_GroupUser AS gu INNER JOIN\r\n                         dbo.TUA_User AS uu ON gu.uID = uu.uID INNER JOIN\r\n                         dbo.TUA_GroupMenuAccess AS gma ON gu.gCode = gma.gCode INNER JOIN\r\n                         dbo.TUA_Menu AS tm ON gma.mCode = tm.mCode left outer join\r\n\t\t\t\t\t\t dbo.TUA_MenuTitle as tme ON tme.mCode = tm.mCode\r\n                                ";
            this.ExecuteCommand(commandText);

            // Applies the same definition as the CREATE above, so a view that already existed
            // under this name ends up with this text.
            commandText = "ALTER VIEW [dbo].[View_MenuAccessWeb]\r\nAS\r\nSELECT        gma.gCode, uu.uID,tm.GMenuID, tm.MenuId, tm.mCode, tm.mParentCode, tm.mTitle, tm.mType, tm.mActive, tm.mDate, tm.mOrder, tm.mPrgCode, tm.pcode, tm.SoftwareTypeCode, tm.GCompanyID, tm.NavigateUrl, tm.GLanguageID, tm.GFormID, tm.navigateType, tm.mImgUrl, tm.GReportsID, CASE tm.mType WHEN 'H' THEN 0 WHEN 'S' THEN 1 WHEN 'M' THEN 2 WHEN 'L' THEN 3 END AS SystemOrder\r\nFROM            dbo.TUA_GroupUser AS gu INNER JOIN\r\n                         dbo.TUA_User AS uu ON gu.uID = uu.uID INNER JOIN\r\n                         dbo.TUA_GroupMenuAccess AS gma ON gu.gCode = gma.gCode INNER JOIN\r\n                         dbo.TUA_Menu AS tm ON gma.mCode = tm.mCode left outer join\r\n\t\t\t\t\t\t dbo.TUA_MenuTitle as tme ON tme.mCode = tm.mCode\r\n                                ";
            this.ExecuteCommand(commandText);
        }

        /// <summary>
        /// Reduces each user to a single group membership and then makes uID unique.
        /// </summary>
        private void Alter_TUA_GroupUser()
        {
            // Runs only when some uID has more than one row. It keeps the smallest gCode for each
            // user, deletes every row and reinserts one row per user with guDate set to an empty
            // string and GCompanyID set to NULL. For example, a user in groups 3 and 7 keeps only
            // group 3.
            string commandText = "IF EXISTS (SELECT TOP 1 1 FROM [TUA_GroupUser] GROUP BY [uID] HAVING COUNT(*) > 1)\r\nBEGIN\r\n\tSELECT DISTINCT [uID], MinGCode INTO #Tmp\r\n\tFROM [TUA_GroupUser] OUTER APPLY\r\n\t\t(SELECT MIN(GCode) AS MinGCode FROM [TUA_GroupUser] AS TG WHERE TG.[uID] = [TUA_GroupUser].[uID]) AS MG\r\n\tDELETE FROM [TUA_GroupUser]\r\n\tINSERT INTO [dbo].[TUA_GroupUser] ([uID], [gCode], [guDate], [GCompanyID])\r\n\tSELECT [uID], MinGCode, '', NULL FROM #Tmp\r\nEND";
            this.ExecuteCommand(commandText);

            // The index must come after the cleanup above, or duplicate uIDs would stop it from
            // being built. IGNORE_DUP_KEY = ON makes a later insert of an existing uID be
            // discarded with a warning, not fail with an error.
            commandText = "CREATE UNIQUE NONCLUSTERED INDEX IX_TUA_GroupUser ON dbo.TUA_GroupUser\r\n\t(\r\n\tuID\r\n\t) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            this.ExecuteCommand(commandText);
        }

        /// <summary>
        /// Creates BOForms and seeds eighteen built-in form definitions. The GUIDs are literals, so
        /// every database receives the same ids for the same forms.
        /// </summary>
        private void BOForms()
        {
            // FormCode is nvarchar(5), which exactly fits the five-digit codes seeded below.
            string commandText = "CREATE TABLE [dbo].[BOForms](\r\n\t[GFormID] [uniqueidentifier] NOT NULL PRIMARY KEY,\r\n\t[FormCode] [nvarchar](5) NULL,\r\n\t[FormName] [nvarchar](50) NULL,\r\n\t[FormDescription] [nvarchar](500) NULL) ";
            this.ExecuteCommand(commandText);

            // These INSERTs have no existence check, so running them a second time collides with
            // the primary key.
            commandText = "INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('3712AF6D-1572-485C-BB98-62DE6AA187D1', '00001', N'فاکتور فروش', N'فروش')";
            this.ExecuteCommand(commandText);

            commandText = "INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('36A25ACD-BA26-4417-A75C-C5209592652E', '00002', N'مشتری', N'تعریف مشتری')";
            this.ExecuteCommand(commandText);

            commandText = "INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('1520DBD1-DDEC-4A8C-9A04-895040401E6F', '00003', N'پرسنل', N'پرسنل')";
            this.ExecuteCommand(commandText);

            commandText = "INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('2290FE55-B93E-4408-9D5F-95E7290115F8', '00004', N'مرکز هزینه', N'مرکز هزینه')";
            this.ExecuteCommand(commandText);

            commandText = "INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('B9561999-7B66-42C0-8988-2BAAAAC41169', '00005', N'پروژه', N'پروژه')";
            this.ExecuteCommand(commandText);

            commandText = "INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('6BBE1005-CB79-4653-9F37-FF4C336FC42B', '00006', N'بازاریاب', N'بازاریاب')";
            this.ExecuteCommand(commandText);

            commandText = "INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('EC048B78-23A4-432A-80A6-8443CF2CEF4C', '00007', N'LC', N'LC')";
            this.ExecuteCommand(commandText);

            commandText = "INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('ABE6D6B1-5FE1-47AD-8A46-19EF70870B64', '00008', N'تفصیل', N'تفصیل')";
            this.ExecuteCommand(commandText);

            commandText = "INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('D512EA57-0978-4155-B8DA-0669DD74971B', '00009', N'گروه کالا', N'گروه کالا')";
            this.ExecuteCommand(commandText);

            commandText = "INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('D0A1DD23-602F-4149-B82B-182D0A3E7997', '00010', N'کالا', N'کالا')";
            this.ExecuteCommand(commandText);

            commandText = "INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('15882931-1614-4B84-A7AF-7F11B33A7F27', '00011', N'گروه خدمات', N'گروه خدمات')";
            this.ExecuteCommand(commandText);

            commandText = "INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('2077B3CB-5631-41B6-A6B1-D9317932BC6E', '00012', N'خدمات', N'خدمات')";
            this.ExecuteCommand(commandText);

            commandText = "INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('E3CDB6C3-52EA-4B33-8081-F260C99827C7', '00013', N'درخواست مشتری', N'درخواست مشتری')";
            this.ExecuteCommand(commandText);

            commandText = "INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('10DE3C4E-0BED-4EA0-A5CE-61510EB48FDC', '00014', N'درخواست فروش', N'درخواست فروش')";
            this.ExecuteCommand(commandText);

            commandText = "INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('04980B17-6C3A-475C-894E-897C20EC650A', '00015', N'پیش فاکتور', N'پیش فاکتور')";
            this.ExecuteCommand(commandText);

            commandText = "INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('0730E540-7A05-4901-8C09-66122FA2F79E', '00016', N'برگشت از فروش', N'برگشت از فروش')";
            this.ExecuteCommand(commandText);

            commandText = "INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('F296DC23-D1DA-4A75-AA31-73BD1D0DBAAA', '00017', N'رسید انبار', N'رسید انبار')";
            this.ExecuteCommand(commandText);

            commandText = "INSERT INTO [dbo].[BOForms] ([GFormID], [FormCode], [FormName], [FormDescription]) VALUES ('810EBAF7-038B-44F5-A25E-6AF53D91A7C6', '00018', N'حواله انبار', N'حواله انبار')";
            this.ExecuteCommand(commandText);
        }

        /// <summary>
        /// Creates the Workflow table and a view that joins each workflow to its form in BOForms.
        /// This requires BOForms to exist first.
        /// </summary>
        private void Workfolow()
        {
            // CreatedDate defaults to the insert time. GFormID is required but has no foreign key,
            // so consistency with BOForms depends on the code that inserts rows.
            string commandText = "CREATE TABLE [dbo].[Workflow](\r\n\t[GWorkflowID] [uniqueidentifier] NOT NULL PRIMARY KEY,\r\n\t[WorkflowName] [nvarchar](500) NULL,\r\n\t[WorkflowFile] [varbinary](max) NULL,\r\n\t[GFormID] [uniqueidentifier] NOT NULL,\r\n\t[CreatedBy] [uniqueidentifier] NULL,\r\n\t[CreatedDate] [datetime] NOT NULL DEFAULT (GETDATE()),\r\n\t[Active] [bit] NULL) ";
            this.ExecuteCommand(commandText);

            // This CREATE only makes sure a view with this name exists. The ALTER below replaces
            // its body.
            commandText = "CREATE VIEW [dbo].[View_WorkflowBOForms]\r\nAS\r\nSELECT * FROM dbo.BOForms ";
            this.ExecuteCommand(commandText);

            // The join is INNER, so a workflow whose GFormID is missing from BOForms does not
            // appear in the view.
            commandText = "ALTER VIEW [dbo].[View_WorkflowBOForms]\r\nAS\r\nSELECT Wf.GWorkflowID, Wf.WorkflowName, Wf.WorkflowFile, Wf.GFormID, Wf.CreatedBy, Wf.CreatedDate, Bof.FormCode, Bof.FormName, Bof.FormDescription, Wf.Active\r\nFROM   dbo.BOForms AS Bof INNER JOIN dbo.Workflow AS Wf ON Bof.GFormID = Wf.GFormID";
            this.ExecuteCommand(commandText);
        }

        /// <summary>
        /// Creates the SendKalaType lookup table with audit columns and a generated key.
        /// </summary>
        private void SendKalaType()
        {
            // CreatedDate and LastUpdatedDate are nchar(10) text, not datetime. CreatedBy and
            // CreatedDate are required on every insert.
            string commandText = "CREATE TABLE [dbo].[SendKalaType](\r\n\t                                [SendKalaTypeID] [uniqueidentifier] NOT NULL,\r\n\t                                [SendKalaTypeTitle] [nvarchar](50) NOT NULL,\r\n\t                                [CreatedBy] [uniqueidentifier] NOT NULL,\r\n\t                                [CreatedDate] [nchar](10) NOT NULL,\r\n\t                                [LastUpdatedBy] [uniqueidentifier] NULL,\r\n\t                                [LastUpdatedDate] [nchar](10) NULL,\r\n                                 CONSTRAINT [PK_SendKalaType] PRIMARY KEY CLUSTERED\r\n                                (\r\n\t                                [SendKalaTypeID] ASC\r\n                                ) ON [PRIMARY]\r\n                                ) ON [PRIMARY] ";
            this.ExecuteCommand(commandText);

            // Inserts that omit SendKalaTypeID receive a new GUID from this default.
            commandText = "ALTER TABLE [dbo].[SendKalaType] ADD  CONSTRAINT [DF_SendKalaType_ErsalKalaID]  DEFAULT (newid()) FOR [SendKalaTypeID]";
            this.ExecuteCommand(commandText);
        }
    }
}
