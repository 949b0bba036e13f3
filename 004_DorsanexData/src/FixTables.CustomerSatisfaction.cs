/*
 * Creates, in one fixed sequence of ExecuteCommand calls, the SQL Server objects for customer
 * satisfaction tours. These are a criteria table, a tour header, its per-customer detail rows,
 * scored results, the insert and update procedures, a procedure that turns a tour's detail rows
 * into CRM activity rows, and three lookup views. Every table is keyed by a clustered
 * uniqueidentifier with a NEWID default. Each insert procedure makes its own key and returns it as
 * a one-row result. Most procedures and views are first created with a placeholder body and then
 * altered to their real text. The local sql string is reused for each step, and the method keeps
 * no other state.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Builds the whole survey-tour schema in one pass: criteria, tours, visited customers,
        /// results, their procedures and the reporting views. The order matters. Each table exists
        /// before its default is added. Each procedure or view is created before it is altered. The
        /// tables the views join must exist before the ALTER VIEW statements run.
        /// </summary>
        public void CustomerSatisfaction()
        {

            // Criteria are identified only by their GUID and a title of up to 50 characters.
            // Nothing here stops two criteria from sharing a title. Results point to a criterion
            // through GCSParamID, but no foreign key is declared. A deleted criterion therefore
            // leaves orphan results, which then drop out of View_CustomerSatisfactionResult
            // through its inner join.
            string sql = @"CREATE TABLE [dbo].[CustomerSatisfactionParams](
	[GCSParamID] [uniqueidentifier] NOT NULL,
	[CSTitle] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_CustomerSatisfactionParams] PRIMARY KEY CLUSTERED
(
	[GCSParamID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // The table must exist before the next statement, because ADD CONSTRAINT on a missing
            // table fails.
            ExecuteCommand(sql);

            // The NEWID default covers inserts made outside the procedures. The procedures supply
            // their own key.
            sql = @"ALTER TABLE [dbo].[CustomerSatisfactionParams] ADD  CONSTRAINT [DF_CustomerSatisfactionParams_GCSParamID]  DEFAULT (newid()) FOR [GCSParamID]";
            ExecuteCommand(sql);

            //-----------------------

            sql = @"CREATE TABLE [dbo].[CustomerSatisfactionTour](
	[CustomerSatisfactionTourID] [int] IDENTITY(1,1) NOT NULL,
	[GCustomerSatisfactionTourID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[CSTourNumber] [nvarchar](10) NOT NULL,
	[CSTourYear] [int] NOT NULL,
	[CSTourFromDate] [nvarchar](10) NOT NULL,
	[CSTourToDate] [nvarchar](10) NOT NULL,
	[CSTourStatusCode] [tinyint] NOT NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
	[CRMActivityKindCode] [int] NOT NULL,
	[SaveToCRM] [bit] NOT NULL,
	[GCreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [nvarchar](10) NOT NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[OkDate] [nvarchar](10) NULL,
	[GTakmilBy] [uniqueidentifier] NULL,
	[LastTakmilDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_CustomerSatisfactionTour] PRIMARY KEY CLUSTERED
(
	[GCustomerSatisfactionTourID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // The tour has two identifiers. The IDENTITY column numbers rows 1, 2, 3 and so on,
            // while the primary key and every reference from detail rows and CRM activities use
            // the GUID. All dates are nvarchar(10) strings, so they sort and compare as text, not
            // as dates. CSTourStatusCode is a tinyint, and the tour view turns it into a title.
            ExecuteCommand(sql);

            // This is the same key default as on the criteria table. Both tour procedures below
            // name the key column explicitly, so this default only matters for inserts that leave
            // it out.
            sql = @"ALTER TABLE [dbo].[CustomerSatisfactionTour] ADD  CONSTRAINT [DF_CustomerSatisfactionTour_GCustomerSatisfactionTourID]  DEFAULT (newid()) FOR [GCustomerSatisfactionTourID]";
            ExecuteCommand(sql);

            //------------------------------

            sql = @"ALTER TABLE [dbo].[CustomerSatisfactionTour] ADD CSTourDesc nvarchar(200)";
            // CSTourDesc and the two web columns below are added after the CREATE as nullable
            // columns, so a table that already holds tours gives them NULL. The insert and update
            // procedures and the tour view all name these three columns. SQL Server checks column
            // names when it compiles those statements, so these ADDs must run first.
            ExecuteCommand(sql);



            // The web code is limited to 10 characters, and the procedures declare the matching
            // nvarchar(10) parameter.
            sql = @"ALTER TABLE [dbo].[CustomerSatisfactionTour] ADD CSTourWebCode nvarchar(10)";
            ExecuteCommand(sql);

            // The web link allows 500 characters, matching @CSTourWebLink in both tour procedures.
            sql = @"ALTER TABLE [dbo].[CustomerSatisfactionTour] ADD CSTourWebLink nvarchar(500)";
            ExecuteCommand(sql);


            //----------------------------

            sql = @"CREATE TABLE [dbo].[CustomerSatisfactionTourDetail](
	[GCSTourDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCustomerSatisfactionTourID] [uniqueidentifier] NOT NULL,
	[GCustomerID] [uniqueidentifier] NOT NULL,
	[TourDate] [nvarchar](10) NOT NULL,
	[RowNo] [int] NOT NULL,
	[LastBedehiPrice] [decimal](18, 0) NOT NULL,
	[LastFactorDate] [nvarchar](10) NOT NULL,
	[CSTourDetailStatusCode] [int] NOT NULL,
 CONSTRAINT [PK_CustomerSatisfactionTourDetail] PRIMARY KEY CLUSTERED
(
	[GCSTourDetailID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // Each detail row is one customer scheduled on one tour date. No unique key covers
            // tour plus customer, so the same customer can appear twice in a tour. RowNo is stored
            // as given and is not kept in sequence. LastBedehiPrice is decimal(18,0), so a value
            // such as 1250.6 is rounded to 1251 when stored.
            ExecuteCommand(sql);
            sql = @"ALTER TABLE [dbo].[CustomerSatisfactionTourDetail] ADD  CONSTRAINT [DF_CustomerSatisfactionTourDetail_CustomerSatisfactionTourDetailID]  DEFAULT (newid()) FOR [GCSTourDetailID]";
            ExecuteCommand(sql);

            //---------------------------

            sql = @"CREATE TABLE [dbo].[CustomerSatisfactionResult](
	[GCSResultID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCSTourDetailID] [uniqueidentifier] NOT NULL,
	[RegDate] [nvarchar](10) NOT NULL,
	[GCSParamID] [uniqueidentifier] NOT NULL,
	[Result] [int] NOT NULL,
	[ResultDesc] [nvarchar](500) NOT NULL,
	[CreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [nvarchar](50) NOT NULL,
	[LastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](50) NULL,
 CONSTRAINT [PK_CustomerSatisfactionResult] PRIMARY KEY CLUSTERED
(
	[GCSResultID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // Each result row scores one criterion for one visited detail row. ResultDesc is NOT
            // NULL, so a caller with no description must pass an empty string, or the insert
            // fails. CreatedDate and LastUpdatedDate here are nvarchar(50), wider than the
            // 10-character dates on the tour tables.
            ExecuteCommand(sql);
            sql = @"ALTER TABLE [dbo].[CustomerSatisfactionResult] ADD  CONSTRAINT [DF_CustomerSatisfactionResult_GCSResultID]  DEFAULT (newid()) FOR [GCSResultID]";
            ExecuteCommand(sql);

            //---------------------------

            sql = @"CREATE PROCEDURE [dbo].[usp_CustomerSatisfactionTourInsert]
AS
SELECT * FROM [CustomerSatisfactionTour]";
            // The placeholder body gives the procedure a name for the ALTER PROCEDURE below to
            // target. Without it, the ALTER fails because the object does not exist. The
            // placeholder takes no parameters and is never meant to be called.
            ExecuteCommand(sql);

            // The new row's key is made here, not left to the column default. The closing SELECT
            // hands that key back as a one-row result for the caller to read.
            sql = @"ALTER PROCEDURE [dbo].[usp_CustomerSatisfactionTourInsert]
(
	@CSTourNumber nvarchar(10),
	@CSTourYear int,
	@CSTourFromDate nvarchar(10),
	@CSTourToDate nvarchar(10),
    @CSTourStatusCode tinyint,
	@GCreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@GLastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10),
	@GOkBy uniqueidentifier,
	@OkDate nvarchar(10),
	@GTakmilBy uniqueidentifier,
	@LastTakmilDate nvarchar(10),
    @GuCode uniqueidentifier,
	@CRMActivityKindCode int,
	@SaveToCRM bit,
    @CSTourDesc nvarchar(200),
    @CSTourWebCode nvarchar(10),
    @CSTourWebLink nvarchar(500)
)
AS
SET NOCOUNT ON
DECLARE @GCustomerSatisfactionTourId uniqueidentifier
SET @GCustomerSatisfactionTourId = NEWID()
INSERT INTO [CustomerSatisfactionTour] (
	[GCustomerSatisfactionTourId],
	[CSTourNumber],
	[CSTourDesc],
	[CSTourYear],
	[CSTourFromDate],
	[CSTourToDate],
    [CSTourStatusCode],
	[GCreatedBy],
	[CreatedDate],
	[GLastUpdatedBy],
	[LastUpdatedDate],
	[GOkBy],
	[OkDate],
	[GTakmilBy],
	[LastTakmilDate],
    [GuCode],
	[CRMActivityKindCode],
	[SaveToCRM],
    CSTourWebCode,
    CSTourWebLink
) VALUES (
	@GCustomerSatisfactionTourId,
	@CSTourNumber,
	@CSTourDesc,
	@CSTourYear,
	@CSTourFromDate,
	@CSTourToDate,
    @CSTourStatusCode,
	@GCreatedBy,
	@CreatedDate,
	@GLastUpdatedBy,
	@LastUpdatedDate,
	@GOkBy,
	@OkDate,
	@GTakmilBy,
	@LastTakmilDate,
    @GuCode,
	@CRMActivityKindCode,
	@SaveToCRM,
    @CSTourWebCode,
    @CSTourWebLink
)
SELECT @GCustomerSatisfactionTourId AS GCustomerSatisfactionTourId";
            // None of the 19 parameters has a default, so every caller must pass all of them,
            // using NULL for the nullable audit and approval fields. The INSERT lists its columns
            // in a different order from the parameters, but values are matched by name, so the
            // order does not matter.
            ExecuteCommand(sql);

            //---------------------------

            sql = @"CREATE PROCEDURE [dbo].[usp_CustomerSatisfactionTourUpdate]
AS
SELECT * FROM [CustomerSatisfactionTour]";
            // This creates the update procedure's placeholder so that the ALTER below has an
            // object to replace.
            ExecuteCommand(sql);

            // Every column is overwritten, including the creator and approval fields. The caller
            // must pass the full current row, since a NULL parameter clears the nullable column it
            // maps to. An unknown ID updates zero rows and raises no error.
            sql = @"ALTER PROCEDURE [dbo].[usp_CustomerSatisfactionTourUpdate]
(
	@GCustomerSatisfactionTourId uniqueidentifier,
	@CSTourNumber nvarchar(10),
	@CSTourYear int,
	@CSTourFromDate nvarchar(10),
	@CSTourToDate nvarchar(10),
    @CSTourStatusCode tinyint,
	@GCreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@GLastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10),
	@GOkBy uniqueidentifier,
	@OkDate nvarchar(10),
	@GTakmilBy uniqueidentifier,
	@LastTakmilDate nvarchar(10),
    @GuCode uniqueidentifier,
	@CRMActivityKindCode int,
	@SaveToCRM bit,
    @CSTourDesc nvarchar(200),
    @CSTourWebCode nvarchar(10),
    @CSTourWebLink nvarchar(500)
)
AS
SET NOCOUNT ON
UPDATE
	[CustomerSatisfactionTour]
SET
	[CSTourNumber] = @CSTourNumber,
	[CSTourDesc] = @CSTourDesc,
	[CSTourYear] = @CSTourYear,
	[CSTourFromDate] = @CSTourFromDate,
	[CSTourToDate] = @CSTourToDate,
	[CSTourStatusCode] = @CSTourStatusCode,
	[GCreatedBy] = @GCreatedBy,
	[CreatedDate] = @CreatedDate,
	[GLastUpdatedBy] = @GLastUpdatedBy,
	[LastUpdatedDate] = @LastUpdatedDate,
	[GOkBy] = @GOkBy,
	[OkDate] = @OkDate,
	[GTakmilBy] = @GTakmilBy,
	[LastTakmilDate] = @LastTakmilDate,
    [GuCode] = @GuCode,
	[CRMActivityKindCode] = @CRMActivityKindCode,
	[SaveToCRM] = @SaveToCRM,
    CSTourWebCode = @CSTourWebCode,
    CSTourWebLink = @CSTourWebLink
WHERE
	[GCustomerSatisfactionTourId] = @GCustomerSatisfactionTourId";
            // The WHERE clause matches the GUID key only. The IDENTITY column
            // CustomerSatisfactionTourID is never written, so a tour keeps its running number
            // across updates.
            ExecuteCommand(sql);

            //---------------------------

            sql = @"CREATE PROCEDURE [dbo].[sp_GenerateCRMActivitiesFromTour]
    @GCustomerSatisfactionTourID UNIQUEIDENTIFIER,
    @CSTourStatusCode TINYINT = NULL,
    @GOkBy UNIQUEIDENTIFIER = NULL,
    @OkDate NVARCHAR(10) = NULL,
    @GTakmilBy UNIQUEIDENTIFIER = NULL,
    @LastTakmilDate NVARCHAR(10) = NULL
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @SaveToCRM BIT;
    DECLARE @CSTourNumber NVARCHAR(10);
    DECLARE @CSTourDesc NVARCHAR(200);
    DECLARE @CRMActivityKindCode INT;
    DECLARE @CreatedDate NVARCHAR(10);
    DECLARE @UserId nvarchar(50);
    BEGIN TRY
        BEGIN TRANSACTION;
        -- به‌روزرسانی وضعیت تور در صورت ارسال پارامترها
        IF @CSTourStatusCode IS NOT NULL
        BEGIN
            UPDATE CustomerSatisfactionTour SET
                CSTourStatusCode = @CSTourStatusCode,
                GOkBy = CASE WHEN @GOkBy IS NOT NULL THEN @GOkBy ELSE GOkBy END,
                OkDate = CASE WHEN @OkDate IS NOT NULL THEN @OkDate ELSE OkDate END,
                GTakmilBy = CASE WHEN @GTakmilBy IS NOT NULL THEN @GTakmilBy ELSE GTakmilBy END,
                LastTakmilDate = CASE WHEN @LastTakmilDate IS NOT NULL THEN @LastTakmilDate ELSE LastTakmilDate END
            WHERE GCustomerSatisfactionTourID = @GCustomerSatisfactionTourID;
        END
        -- بررسی وجود تور و وضعیت SaveToCRM
        SELECT
            @SaveToCRM = SaveToCRM,
            @CSTourNumber = CSTourNumber,
            @CSTourDesc = CSTourDesc,
            @CRMActivityKindCode = CRMActivityKindCode,
            @CreatedDate = CreatedDate,
            @UserId = TUA_User.uID
        FROM [dbo].[CustomerSatisfactionTour] INNER JOIN TUA_User ON GCreatedBy = TUA_User.GuCode
        WHERE GCustomerSatisfactionTourID = @GCustomerSatisfactionTourID;
        IF @SaveToCRM = 1
        BEGIN
            -- حذف رکوردهای قبلی CRMActivity برای این تور
            DELETE FROM CRMActivity
            WHERE GSaleFactorID = @GCustomerSatisfactionTourID;
            -- درج رکوردهای جدید CRMActivity برای هر مشتری در تور
            INSERT INTO CRMActivity (
                ActivityPlace,
                ActivityPriority,
                ActivityCost,
                CRMActivityDesc,
                CRMActivityKindID,
                CRMActivityStatusCode,
               -- CRMActivityTime,
                TempNo,
                TempDate,
                CRMActivityTitle,
                DestinationAddress,
                DueDate,
                DueTime,
                GEshterakTypeId,
                GSaleFactorID,
                GKalaID,
                GCustomerProductID,
                GCustomerID,
                uId,
                GOperId,
                OperKind
            )
            SELECT
                1 AS ActivityPlace,
                1 AS ActivityPriority,
                0 AS ActivityCost,
                N'تور نظرسنجی شماره ' + @CSTourNumber +
                CASE WHEN @CSTourDesc IS NOT NULL THEN ' ' + @CSTourDesc ELSE '' END AS CRMActivityDesc,
                @CRMActivityKindCode AS CRMActivityKindID,
                1 AS CRMActivityStatusCode,
            --    '08:00' AS CRMActivityTime,
                '' AS TempNo,
                '' AS TempDate,
                N'توزیع کالا' AS CRMActivityTitle,
                N'آدرس مشتری' AS DestinationAddress,
                d.TourDate AS DueDate,
                '08:00' AS DueTime,
                NEWID() AS GEshterakTypeId,
                @GCustomerSatisfactionTourID AS GSaleFactorID,
                NEWID() AS GKalaID,
                NEWID() AS GCustomerProductID,
                d.GCustomerID AS GCustomerID,
                @UserId AS uId,
                @GCustomerSatisfactionTourID AS GOperId,
                173 AS OperKind
            FROM [dbo].[CustomerSatisfactionTourDetail] d
            WHERE d.GCustomerSatisfactionTourID = @GCustomerSatisfactionTourID;
        END
        COMMIT TRANSACTION;
        RETURN 1; -- عملیات موفق
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        DECLARE @ErrorMessage NVARCHAR(4000) = ERROR_MESSAGE();
        DECLARE @ErrorSeverity INT = ERROR_SEVERITY();
        DECLARE @ErrorState INT = ERROR_STATE();
        RAISERROR(@ErrorMessage, @ErrorSeverity, @ErrorState);
        RETURN -1; -- خطا در اجرا
    END CATCH
END";
            // Everything runs in one transaction. The tour update runs only when @CSTourStatusCode
            // is passed. Each approval or completion parameter left NULL keeps the stored value,
            // so this path can set those fields but never clear them. The tour is then read
            // through an inner join on TUA_User by GCreatedBy. If the creator has no user row, the
            // variables stay NULL, the SaveToCRM test fails, nothing is generated, and the
            // procedure still commits and returns 1. For a tour with SaveToCRM 1 and three detail
            // rows, earlier activities with GSaleFactorID equal to the tour id are deleted, and
            // three are inserted, each due on its row's TourDate at 08:00. A rerun therefore
            // replaces the activities instead of duplicating them. Any error rolls back and is
            // re-raised to the caller through RAISERROR.
            ExecuteCommand(sql);

            // This ALTER repeats the CREATE body above word for word, and its body is the one in
            // force after this method runs. Any change to the activity generation must be made in
            // both texts, or the two will drift apart.
            sql = @"ALTER PROCEDURE [dbo].[sp_GenerateCRMActivitiesFromTour]
    @GCustomerSatisfactionTourID UNIQUEIDENTIFIER,
    @CSTourStatusCode TINYINT = NULL,
    @GOkBy UNIQUEIDENTIFIER = NULL,
    @OkDate NVARCHAR(10) = NULL,
    @GTakmilBy UNIQUEIDENTIFIER = NULL,
    @LastTakmilDate NVARCHAR(10) = NULL
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @SaveToCRM BIT;
    DECLARE @CSTourNumber NVARCHAR(10);
    DECLARE @CSTourDesc NVARCHAR(200);
    DECLARE @CRMActivityKindCode INT;
    DECLARE @CreatedDate NVARCHAR(10);
    DECLARE @UserId nvarchar(50);
    BEGIN TRY
        BEGIN TRANSACTION;
        -- به‌روزرسانی وضعیت تور در صورت ارسال پارامترها
        IF @CSTourStatusCode IS NOT NULL
        BEGIN
            UPDATE CustomerSatisfactionTour SET
                CSTourStatusCode = @CSTourStatusCode,
                GOkBy = CASE WHEN @GOkBy IS NOT NULL THEN @GOkBy ELSE GOkBy END,
                OkDate = CASE WHEN @OkDate IS NOT NULL THEN @OkDate ELSE OkDate END,
                GTakmilBy = CASE WHEN @GTakmilBy IS NOT NULL THEN @GTakmilBy ELSE GTakmilBy END,
                LastTakmilDate = CASE WHEN @LastTakmilDate IS NOT NULL THEN @LastTakmilDate ELSE LastTakmilDate END
            WHERE GCustomerSatisfactionTourID = @GCustomerSatisfactionTourID;
        END
        -- بررسی وجود تور و وضعیت SaveToCRM
        SELECT
            @SaveToCRM = SaveToCRM,
            @CSTourNumber = CSTourNumber,
            @CSTourDesc = CSTourDesc,
            @CRMActivityKindCode = CRMActivityKindCode,
            @CreatedDate = CreatedDate,
            @UserId = TUA_User.uID
        FROM [dbo].[CustomerSatisfactionTour] INNER JOIN TUA_User ON GCreatedBy = TUA_User.GuCode
        WHERE GCustomerSatisfactionTourID = @GCustomerSatisfactionTourID;
        IF @SaveToCRM = 1
        BEGIN
            -- حذف رکوردهای قبلی CRMActivity برای این تور
            DELETE FROM CRMActivity
            WHERE GSaleFactorID = @GCustomerSatisfactionTourID;
            -- درج رکوردهای جدید CRMActivity برای هر مشتری در تور
            INSERT INTO CRMActivity (
                ActivityPlace,
                ActivityPriority,
                ActivityCost,
                CRMActivityDesc,
                CRMActivityKindID,
                CRMActivityStatusCode,
               -- CRMActivityTime,
                TempNo,
                TempDate,
                CRMActivityTitle,
                DestinationAddress,
                DueDate,
                DueTime,
                GEshterakTypeId,
                GSaleFactorID,
                GKalaID,
                GCustomerProductID,
                GCustomerID,
                uId,
                GOperId,
                OperKind
            )
            SELECT
                1 AS ActivityPlace,
                1 AS ActivityPriority,
                0 AS ActivityCost,
                N'تور نظرسنجی شماره ' + @CSTourNumber +
                CASE WHEN @CSTourDesc IS NOT NULL THEN ' ' + @CSTourDesc ELSE '' END AS CRMActivityDesc,
                @CRMActivityKindCode AS CRMActivityKindID,
                1 AS CRMActivityStatusCode,
            --    '08:00' AS CRMActivityTime,
                '' AS TempNo,
                '' AS TempDate,
                N'توزیع کالا' AS CRMActivityTitle,
                N'آدرس مشتری' AS DestinationAddress,
                d.TourDate AS DueDate,
                '08:00' AS DueTime,
                NEWID() AS GEshterakTypeId,
                @GCustomerSatisfactionTourID AS GSaleFactorID,
                NEWID() AS GKalaID,
                NEWID() AS GCustomerProductID,
                d.GCustomerID AS GCustomerID,
                @UserId AS uId,
                @GCustomerSatisfactionTourID AS GOperId,
                173 AS OperKind
            FROM [dbo].[CustomerSatisfactionTourDetail] d
            WHERE d.GCustomerSatisfactionTourID = @GCustomerSatisfactionTourID;
        END
        COMMIT TRANSACTION;
        RETURN 1; -- عملیات موفق
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        DECLARE @ErrorMessage NVARCHAR(4000) = ERROR_MESSAGE();
        DECLARE @ErrorSeverity INT = ERROR_SEVERITY();
        DECLARE @ErrorState INT = ERROR_STATE();
        RAISERROR(@ErrorMessage, @ErrorSeverity, @ErrorState);
        RETURN -1; -- خطا در اجرا
    END CATCH
END";
            ExecuteCommand(sql);
            //------------------------------

            sql = @"CREATE PROCEDURE [dbo].[usp_CustomerSatisfactionTourDetailInsert] (
	@GCustomerSatisfactionTourId uniqueidentifier,
	@GCustomerId uniqueidentifier,
	@TourDate nvarchar(10),
	@RowNo int,
	@LastBedehiPrice decimal(18, 0),
	@LastFactorDate nvarchar(10),
	@CSTourDetailStatusCode int
)
AS
SET NOCOUNT ON
DECLARE @GCSTourDetailID uniqueidentifier
SET @GCSTourDetailID = NEWID()
INSERT INTO [CustomerSatisfactionTourDetail] (
	[GCSTourDetailID],
	[GCustomerSatisfactionTourId],
	[GCustomerId],
	[TourDate],
	[RowNo],
	[LastBedehiPrice],
	[LastFactorDate],
	[CSTourDetailStatusCode]
) VALUES (
	@GCSTourDetailID,
	@GCustomerSatisfactionTourId,
	@GCustomerId,
	@TourDate,
	@RowNo,
	@LastBedehiPrice,
	@LastFactorDate,
	@CSTourDetailStatusCode
)
SELECT @GCSTourDetailID AS GCSTourDetailID";
            // Unlike the tour procedures, this one is created with its real body directly, with no
            // placeholder. All seven parameters are required. Nothing checks that
            // @GCustomerSatisfactionTourId names an existing tour, so a wrong id stores a detail
            // row that the detail view's inner join will hide.
            ExecuteCommand(sql);
            //-----------------------

            sql = @"CREATE VIEW [dbo].[View_CustomerSatisfactionTour]
AS
SELECT * FROM [CustomerSatisfactionTour]";
            // This creates the placeholder for the tour view. The ALTER below replaces its SELECT
            // completely.
            ExecuteCommand(sql);

            // Status 1 and 2 each get their own title, and any other code falls to the third
            // title. The inner join on CRMActivityKind drops tours whose kind code has no match.
            // All user joins are outer joins, so missing users give a NULL name instead of hiding
            // the row.
            sql = @"ALTER VIEW [dbo].[View_CustomerSatisfactionTour]
AS
SELECT CSTour.CustomerSatisfactionTourID, CSTour.GCustomerSatisfactionTourID, CSTour.CSTourNumber, CSTour.CSTourDesc, CSTour.CSTourYear, CSTour.CSTourFromDate,
    CSTour.CSTourToDate, CASE CSTour.CSTourStatusCode WHEN 1 THEN N'ثبت شده' WHEN 2 THEN N'تائید شده' ELSE N'تکمیل شده' END AS CSTourStatusTitle,
	CSTour.GuCode, CSTour.CRMActivityKindCode, CSTour.SaveToCRM, CSTour.GCreatedBy, CSTour.CreatedDate, CSTour.GLastUpdatedBy, CSTour.LastUpdatedDate,
	CSTour.CSTourStatusCode, CSTour.GOkBy, CSTour.OkDate, CSTour.GTakmilBy, CSTour.LastTakmilDate, Karshenas.uID AS UserId, Creator.uName AS CreatedByName,
	dbo.CRMActivityKind.CRMActivityKindName, Updator.uName AS LastUpdatedByName, Okeyer.uName AS OkByName, Takmiler.uName AS TakmilByName , CSTour.CSTourWebCode, CSTour.CSTourWebLink
FROM dbo.CustomerSatisfactionTour AS CSTour INNER JOIN
    dbo.CRMActivityKind ON CSTour.CRMActivityKindCode = dbo.CRMActivityKind.CRMActivityKindID LEFT OUTER JOIN
    dbo.TUA_User AS Okeyer ON CSTour.GOkBy = Okeyer.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Takmiler ON CSTour.GTakmilBy = Takmiler.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Updator ON CSTour.GLastUpdatedBy = Updator.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Creator ON CSTour.GCreatedBy = Creator.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Karshenas ON CSTour.GuCode = Karshenas.GuCode";
            // A view resolves every object it names when it is created or altered. This step
            // therefore needs CRMActivityKind and TUA_User to exist, and needs the CSTourDesc,
            // CSTourWebCode and CSTourWebLink columns added earlier. UserId comes from the user
            // whose GuCode equals the tour's own GuCode column, not from the creator.
            ExecuteCommand(sql);

            // Like the other stubs, this body only lets the ALTER below run. It is not the detail
            // view's real shape.
            sql = @"CREATE VIEW [dbo].[View_CustomerSatisfactionTourDetail]
AS
SELECT * FROM [CustomerSatisfactionTour]";
            ExecuteCommand(sql);

            // Inner joins with View_Customer and the tour table mean a detail row only shows when
            // both its customer and its tour resolve. Detail status 1 gets one title and every
            // other value shows the second.
            sql = @"ALTER VIEW [dbo].[View_CustomerSatisfactionTourDetail]
AS
SELECT  CSTourDetail.GCSTourDetailID, CSTourDetail.GCustomerSatisfactionTourID, CSTourDetail.GCustomerID, CSTourDetail.TourDate, CSTourDetail.RowNo,
    CSTourDetail.LastBedehiPrice, CSTourDetail.LastFactorDate, CSTourDetail.CSTourDetailStatusCode, Cust.Code AS CustNo, Cust.PreName, Cust.Name AS CustName,
    Cust.Address, Cust.Phone, Cust.Mobile, Cust.FaxNo, Cust.EshterakNo, Cust.CompanyName, Cust.RegistNo, Cust.PostCode, Cust.CityTelCode, Cust.ProvinceName,
    Cust.CityNameFarsi, CASE CSTourDetail.CSTourDetailStatusCode WHEN 1 THEN N'ویزیت نشده' ELSE N'ویزیت شده' END AS CSTourDetailStatusTitle,
    dbo.CustomerSatisfactionTour.CSTourNumber, dbo.CustomerSatisfactionTour.CSTourYear, dbo.CustomerSatisfactionTour.CSTourFromDate,
    dbo.CustomerSatisfactionTour.CSTourToDate, dbo.CustomerSatisfactionTour.CSTourStatusCode, dbo.CustomerSatisfactionTour.CSTourDesc
FROM  dbo.CustomerSatisfactionTourDetail AS CSTourDetail INNER JOIN
    dbo.View_Customer AS Cust ON CSTourDetail.GCustomerID = Cust.GCustomerID INNER JOIN
    dbo.CustomerSatisfactionTour ON CSTourDetail.GCustomerSatisfactionTourID = dbo.CustomerSatisfactionTour.GCustomerSatisfactionTourID";
            // This view needs View_Customer to exist when it is altered. It repeats the tour's
            // number, year, dates, raw status code and description on each detail row, but not the
            // status title built in the tour view.
            ExecuteCommand(sql);

            //-------------------------

            sql = @"CREATE VIEW [dbo].[View_CustomerSatisfactionResult]
AS
SELECT * FROM [CustomerSatisfactionTour]";
            // This creates the placeholder for the result view, which is the last object altered
            // in this method.
            ExecuteCommand(sql);

            // The creator is joined with an inner join, so a result whose CreatedBy has no user
            // row drops out of this view. The last updater is an outer join and may be NULL. A
            // result whose criterion row is gone also disappears.
            sql = @"ALTER VIEW [dbo].[View_CustomerSatisfactionResult]
AS
SELECT  dbo.CustomerSatisfactionResult.GCSResultID, dbo.CustomerSatisfactionResult.GCSTourDetailID, dbo.CustomerSatisfactionResult.RegDate,
        dbo.CustomerSatisfactionResult.GCSParamID, dbo.CustomerSatisfactionResult.Result, dbo.CustomerSatisfactionResult.ResultDesc,
        dbo.CustomerSatisfactionResult.CreatedBy, dbo.CustomerSatisfactionResult.CreatedDate, dbo.CustomerSatisfactionResult.LastUpdatedBy,
        dbo.CustomerSatisfactionResult.LastUpdatedDate, dbo.CustomerSatisfactionParams.CSTitle, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName
FROM    dbo.CustomerSatisfactionResult INNER JOIN dbo.CustomerSatisfactionParams ON
        dbo.CustomerSatisfactionResult.GCSParamID = dbo.CustomerSatisfactionParams.GCSParamID INNER JOIN dbo.TUA_User ON
        dbo.CustomerSatisfactionResult.CreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN dbo.TUA_User AS TUA_User_1 ON
        dbo.CustomerSatisfactionResult.LastUpdatedBy = TUA_User_1.GuCode";
            // The view carries GCSTourDetailID but does not join the detail or tour tables.
            // Callers that want one visit's scores filter on that column themselves. The user
            // table is joined twice, under two aliases, so the creator's name and the last
            // updater's name come out as separate columns.
            ExecuteCommand(sql);
        }
    }
}
