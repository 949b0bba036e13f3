/*
 * Sets up the tables behind the cost allocation calculation steps and seeds the list of steps.
 * CalculateTashimCost holds the step list. CalculateTashimCostDetail holds entries per period with
 * a check flag, an order, result text and created/updated audit fields. After both tables and
 * their defaults exist, a guarded script brings CalculateTashimCost to the expected columns. A
 * final insert then adds any of the six standard steps whose code is not yet present.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void CalculateTashimCost()
        {
            var strSql = "";
            // CheckBox, OrderNo and the text columns are all nullable here, unlike the NOT NULL
            // CheckBox and OrderNo in the detail table.
            strSql += "CREATE TABLE [dbo].[CalculateTashimCost](" + "\r\n";
            strSql += "	[GCalculateTashimID] [uniqueidentifier] ROWGUIDCOL  NOT NULL," + "\r\n";
            strSql += "	[CheckBox] [bit] NULL," + "\r\n";
            strSql += "	[OrderNo] [int] NULL," + "\r\n";
            strSql += "	[CalculateTypeTitle] [nvarchar](200) NULL," + "\r\n";
            strSql += "	[Status] [nvarchar](100) NULL," + "\r\n";
            strSql += "	[CalculateTypeCode] [nvarchar](50) NULL," + "\r\n";
            strSql += " CONSTRAINT [PK_CalculateTashimCost] PRIMARY KEY CLUSTERED " + "\r\n";
            strSql += "(" + "\r\n";
            strSql += "	[GCalculateTashimID] ASC" + "\r\n";
            strSql += ") ON [PRIMARY]" + "\r\n";
            strSql += ") ON [PRIMARY]";

            ExecuteCommand(strSql);

            strSql = "";
            // Each detail row stores a period and a GCalculateTashimID value together with the
            // check flag, order, up to 1000 characters of result text and the audit columns;
            // CreatedBy is required while the last-updated pair is optional.
            strSql += "CREATE TABLE [dbo].[CalculateTashimCostDetail](" + "\r\n";
            strSql += "	[GDoreMaliID] [uniqueidentifier] NOT NULL," + "\r\n";
            strSql += "	[GCalculateTashimDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL," + "\r\n";
            strSql += "	[GCalculateTashimID] [uniqueidentifier] NOT NULL," + "\r\n";
            strSql += "	[CheckBox] [bit] NOT NULL," + "\r\n";
            strSql += "	[OrderNo] [int] NOT NULL," + "\r\n";
            strSql += "	[ResultDesc] [nvarchar](1000) NULL," + "\r\n";
            strSql += "	[CreatedBy] [uniqueidentifier] NOT NULL," + "\r\n";
            strSql += "	[CreatedDate] [datetime] NOT NULL," + "\r\n";
            strSql += "	[LastUpdatedBy] [uniqueidentifier] NULL," + "\r\n";
            strSql += "	[LastUpdatedDate] [datetime] NULL," + "\r\n";
            strSql += " CONSTRAINT [PK_CalculateTashimCostDetail] PRIMARY KEY CLUSTERED " + "\r\n";
            strSql += "(" + "\r\n";
            strSql += "	[GCalculateTashimDetailID] ASC" + "\r\n";
            strSql += ") ON [PRIMARY]" + "\r\n";
            strSql += ") ON [PRIMARY]";

            ExecuteCommand(strSql);

            strSql = "";
            // New keys default to NEWID() and CreatedDate to the server's current time, so inserts
            // may leave them out.
            strSql += "ALTER TABLE [dbo].[CalculateTashimCost] ADD  CONSTRAINT [DF_CalculateTashimCost_GCalculateTashimID]  DEFAULT (newid()) FOR [GCalculateTashimID]" + "\r\n";
            strSql += "ALTER TABLE [dbo].[CalculateTashimCostDetail] ADD  CONSTRAINT [DF_CalculateTashimCostDetail_GCalculateTashimDetailID]  DEFAULT (newid()) FOR [GCalculateTashimDetailID]" + "\r\n";
            strSql += "ALTER TABLE [dbo].[CalculateTashimCostDetail] ADD  CONSTRAINT [DF_CalculateTashimCostDetail_CreatedDate]  DEFAULT (getdate()) FOR [CreatedDate]";

            ExecuteCommand(strSql);
            // Stops with an error if the table is missing. Otherwise one transaction ensures
            // CalculateTypeTitle exists: an older Calculate column is renamed to it, or a new
            // column is added. If both columns exist, blank titles are filled from Calculate
            // through EXEC, so that reference is compiled only when the column is there.
            // CalculateTypeCode is added when absent. Each schema change checks sys.columns first
            // and is not repeated on a later run. Any error rolls back and is raised again with
            // its original message, severity and state.
            strSql = @"IF OBJECT_ID(N'dbo.CalculateTashimCost', N'U') IS NULL
BEGIN
    RAISERROR(N'Table dbo.CalculateTashimCost does not exist.', 16, 1);
    RETURN;
END;

BEGIN TRY
    BEGIN TRANSACTION;

    /* 1) Calculate -> CalculateTypeTitle */
    IF NOT EXISTS
    (
        SELECT 1
        FROM sys.columns
        WHERE object_id = OBJECT_ID(N'dbo.CalculateTashimCost')
          AND name = N'CalculateTypeTitle'
    )
    BEGIN
        IF EXISTS
        (
            SELECT 1
            FROM sys.columns
            WHERE object_id = OBJECT_ID(N'dbo.CalculateTashimCost')
              AND name = N'Calculate'
        )
        BEGIN
            EXEC sys.sp_rename
                N'dbo.CalculateTashimCost.Calculate',
                N'CalculateTypeTitle',
                N'COLUMN';
        END
        ELSE
        BEGIN
            ALTER TABLE dbo.CalculateTashimCost
                ADD CalculateTypeTitle NVARCHAR(250) NULL;
        END
    END
    ELSE IF EXISTS
    (
        SELECT 1
        FROM sys.columns
        WHERE object_id = OBJECT_ID(N'dbo.CalculateTashimCost')
          AND name = N'Calculate'
    )
    BEGIN
        /* Partially migrated DB: preserve old values in the new title column. */
        EXEC(N'
            UPDATE dbo.CalculateTashimCost
               SET CalculateTypeTitle = Calculate
             WHERE (CalculateTypeTitle IS NULL OR LTRIM(RTRIM(CalculateTypeTitle)) = N'''')
               AND Calculate IS NOT NULL;
        ');
    END;

    /* 2) Add CalculateTypeCode */
    IF NOT EXISTS
    (
        SELECT 1
        FROM sys.columns
        WHERE object_id = OBJECT_ID(N'dbo.CalculateTashimCost')
          AND name = N'CalculateTypeCode'
    )
    BEGIN
        ALTER TABLE dbo.CalculateTashimCost
            ADD CalculateTypeCode NVARCHAR(50) NULL;
    END;

    COMMIT TRANSACTION;
END TRY
BEGIN CATCH
    IF @@TRANCOUNT > 0
        ROLLBACK TRANSACTION;

    DECLARE @ErrorMessage NVARCHAR(4000);
    DECLARE @ErrorSeverity INT;
    DECLARE @ErrorState INT;

    SELECT
        @ErrorMessage = ERROR_MESSAGE(),
        @ErrorSeverity = ERROR_SEVERITY(),
        @ErrorState = ERROR_STATE();

    RAISERROR(@ErrorMessage, @ErrorSeverity, @ErrorState);
    RETURN;
END CATCH;";
            ExecuteCommand(strSql);
                    // Adds the six step types with codes 1 to 6 and skips any code already
                    // present, so repeating the insert adds no duplicates. The codes are stored as
                    // text in the nvarchar CalculateTypeCode column. Each new row starts with
                    // CheckBox 0, OrderNo 0 and a NULL Status.
                    strSql = @"INSERT INTO dbo.CalculateTashimCost
(
    GCalculateTashimID,
    CheckBox,
    OrderNo,
    CalculateTypeTitle,
    Status,
    CalculateTypeCode
)
SELECT
    NEWID(),
    0,
    0,
    T.CalculateTypeTitle,
    NULL,
    T.CalculateTypeCode
FROM
(
    VALUES
    (1, N'دریافت اطلاعات از حسابداری'),
    (2, N'دریافت اطلاعات تولید'),
    (3, N'محاسبات مبناهای سیستمی'),
    (4, N'تسهیم اولیه'),
    (5, N'تسهیم ثانویه'),
    (6, N'قیمت گذاری کاردکس انبار')
) AS T(CalculateTypeCode, CalculateTypeTitle)
WHERE NOT EXISTS
(
    SELECT 1
    FROM dbo.CalculateTashimCost AS C
    WHERE C.CalculateTypeCode = T.CalculateTypeCode
);";
            ExecuteCommand(strSql);        }

    }
}
