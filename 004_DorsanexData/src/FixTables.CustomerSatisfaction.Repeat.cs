/*
 * Creates the survey-tour schema by sending one SQL string at a time to ExecuteCommand, in a fixed
 * order: tables, then added columns and GUID defaults, then procedures, then views over those
 * tables. Each procedure and view is first created as a throwaway stub and then replaced with
 * ALTER, so the working definition is always in the ALTER text. Tours are saved through the insert
 * and update procedures and visited customers through the detail insert.
 * sp_GenerateCRMActivitiesFromTour later reads both tables to build CRMActivity rows. The views
 * join the tables to TUA_User, CRMActivityKind and View_Customer to add names and status titles.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
      
        /// <summary>
        /// Runs every statement in sequence, and later statements rely on earlier ones, so the
        /// calls must keep this order. For example, the tour insert procedure names CSTourDesc, a
        /// column that exists only after the ALTER TABLE below has run, and each view needs its
        /// tables already in place.
        /// </summary>
        void CustomerSatisfaction()
        {
            // Holds the survey parameters, keyed by GUID. CustomerSatisfactionResult.GCSParamID
            // points to these rows, and the result view inner-joins on that column, so an answer
            // whose parameter row is missing drops out of that view.
            string command = @"CREATE TABLE [dbo].[CustomerSatisfactionParams](
	[GCSParamID] [uniqueidentifier] NOT NULL,
	[CSTitle] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_CustomerSatisfactionParams] PRIMARY KEY CLUSTERED
(
	[GCSParamID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            ExecuteCommand(command);

            // The newid() default lets callers insert a parameter without supplying GCSParamID; an
            // explicit value still overrides it.
            command = @"ALTER TABLE [dbo].[CustomerSatisfactionParams] ADD  CONSTRAINT [DF_CustomerSatisfactionParams_GCSParamID]  DEFAULT (newid()) FOR [GCSParamID]";
            ExecuteCommand(command);

            // Each tour has both an IDENTITY integer and a GUID, and the clustered primary key is
            // the GUID. Detail rows and the generated CRMActivity rows link to the tour by the
            // GUID. Every date is kept as text of at most 10 characters, so sorting or comparing
            // dates depends on all callers writing the same fixed-width format.
            command = @"CREATE TABLE [dbo].[CustomerSatisfactionTour](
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

            ExecuteCommand(command);
            // Gives the tour GUID a default, although the insert procedure below always supplies
            // its own NEWID value.
            command = @"ALTER TABLE [dbo].[CustomerSatisfactionTour] ADD  CONSTRAINT [DF_CustomerSatisfactionTour_GCustomerSatisfactionTourID]  DEFAULT (newid()) FOR [GCustomerSatisfactionTourID]";
            ExecuteCommand(command);


            // These three columns are added without NOT NULL, so ALTER TABLE also works on a table
            // that already holds rows; those rows get NULL. Both tour procedures read and write
            // these columns, so the procedures must be created after this point.
            command = @"ALTER TABLE [dbo].[CustomerSatisfactionTour] ADD CSTourDesc nvarchar(200)";
            ExecuteCommand(command);

            command = @"ALTER TABLE [dbo].[CustomerSatisfactionTour] ADD CSTourWebCode nvarchar(10)";
            ExecuteCommand(command);

            command = @"ALTER TABLE [dbo].[CustomerSatisfactionTour] ADD CSTourWebLink nvarchar(500)";
            ExecuteCommand(command);

            // Holds one row per customer visited on a tour, tied to the tour by
            // GCustomerSatisfactionTourID. The generator procedure selects rows by that column and
            // creates one CRMActivity for each. LastBedehiPrice is decimal(18, 0) and keeps no
            // fraction, so a value of 1250.6 is stored rounded to 1251.
            command = @"CREATE TABLE [dbo].[CustomerSatisfactionTourDetail](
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

            ExecuteCommand(command);
            command = @"ALTER TABLE [dbo].[CustomerSatisfactionTourDetail] ADD  CONSTRAINT [DF_CustomerSatisfactionTourDetail_CustomerSatisfactionTourDetailID]  DEFAULT (newid()) FOR [GCSTourDetailID]";
            ExecuteCommand(command);

            // Holds one answer per parameter for a visited customer, linked through
            // GCSTourDetailID and GCSParamID. ResultDesc is NOT NULL, so a caller with no remark
            // must pass an empty string rather than NULL. Result is a plain integer with no range
            // check here.
            command = @"CREATE TABLE [dbo].[CustomerSatisfactionResult](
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

            ExecuteCommand(command);
            command = @"ALTER TABLE [dbo].[CustomerSatisfactionResult] ADD  CONSTRAINT [DF_CustomerSatisfactionResult_GCSResultID]  DEFAULT (newid()) FOR [GCSResultID]";
            ExecuteCommand(command);


            #region Procedures
            // The stub body exists only so the ALTER below has an object to change, because ALTER
            // PROCEDURE fails when the procedure does not exist.
            command = @"CREATE PROCEDURE [dbo].[usp_CustomerSatisfactionTourInsert]
AS
SELECT * FROM [CustomerSatisfactionTour]";
            ExecuteCommand(command);

            // Makes the tour GUID with NEWID instead of using the column default, so the closing
            // SELECT can hand the new key back as a one-row result. SET NOCOUNT ON suppresses
            // row-count messages, leaving that SELECT as the only output.
            // CustomerSatisfactionTourID is not in the column list because IDENTITY fills it.
            command = @"ALTER PROCEDURE [dbo].[usp_CustomerSatisfactionTourInsert]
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
            ExecuteCommand(command);

            // Another stub, present only so the ALTER below can replace it.
            command = @"CREATE PROCEDURE [dbo].[usp_CustomerSatisfactionTourUpdate]
AS
SELECT * FROM [CustomerSatisfactionTour]";
            ExecuteCommand(command);

            // Overwrites every column of the matching tour, including GCreatedBy and CreatedDate,
            // so callers must send back the original creator values or those values are replaced.
            // An unknown GUID updates zero rows and raises no error.
            command = @"ALTER PROCEDURE [dbo].[usp_CustomerSatisfactionTourUpdate]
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
            ExecuteCommand(command);

            #endregion

            #region Procedures

            // Inside one transaction, optionally sets a tour's status and approval fields, then,
            // when SaveToCRM is 1, rebuilds the tour's CRMActivity rows. A NULL @CSTourStatusCode
            // skips the update. Each NULL approver or date parameter keeps the stored value
            // through its CASE; for example, status 2 with only @GOkBy and @OkDate changes those
            // two fields and leaves the completion fields as they were. The tour is read through
            // an INNER JOIN to TUA_User on the creator, so a missing tour or creator leaves
            // @SaveToCRM NULL. In that case no activity is built, yet the call still commits and
            // returns 1.
            command = @"CREATE PROCEDURE [dbo].[sp_GenerateCRMActivitiesFromTour]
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
                'تور نظرسنجی شماره ' + @CSTourNumber +
                CASE WHEN @CSTourDesc IS NOT NULL THEN ' ' + @CSTourDesc ELSE '' END AS CRMActivityDesc,
                @CRMActivityKindCode AS CRMActivityKindID,
                1 AS CRMActivityStatusCode,
            --    '08:00' AS CRMActivityTime,
                '' AS TempNo,
                '' AS TempDate,
                'توزیع کالا' AS CRMActivityTitle,
                'آدرس مشتری' AS DestinationAddress,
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
            // In the generated rows, the description is the fixed prefix plus the tour number,
            // followed by a space and CSTourDesc only when the description is not NULL. A NULL
            // would make the whole text NULL under SQL Server's default concatenation rules. For
            // example, number 12 with no description gives the prefix followed by 12.
            // GEshterakTypeId, GKalaID and GCustomerProductID get a fresh NEWID on every row, so
            // no two generated activities share those values.
            ExecuteCommand(command);


            // This ALTER repeats the CREATE body above, and the two texts must be kept identical.
            // CREATE PROCEDURE fails on a name that already exists, so a database that already has
            // the procedure takes its definition only from this ALTER.
            command = @"ALTER PROCEDURE [dbo].[sp_GenerateCRMActivitiesFromTour]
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
                'تور نظرسنجی شماره ' + @CSTourNumber +
                CASE WHEN @CSTourDesc IS NOT NULL THEN ' ' + @CSTourDesc ELSE '' END AS CRMActivityDesc,
                @CRMActivityKindCode AS CRMActivityKindID,
                1 AS CRMActivityStatusCode,
            --    '08:00' AS CRMActivityTime,
                '' AS TempNo,
                '' AS TempDate,
                'توزیع کالا' AS CRMActivityTitle,
                'آدرس مشتری' AS DestinationAddress,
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
            // Activities are found again by GSaleFactorID, which receives the tour GUID (GOperId
            // gets it as well). The delete runs before the insert, so a rerun regenerates the
            // activities instead of piling them up: a tour with 3 detail rows run twice still has
            // 3 activities. On any error the CATCH rolls back the open transaction, re-raises the
            // original message, severity and state, and returns -1.
            ExecuteCommand(command);

            // Like the tour insert, this procedure makes the detail GUID with NEWID and returns it
            // as a one-row result. RowNo, TourDate and the status code are stored exactly as
            // passed; nothing is numbered or checked here. TourDate later becomes the DueDate of
            // the generated activity.
            command = @"CREATE PROCEDURE [dbo].[usp_CustomerSatisfactionTourDetailInsert] (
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
            ExecuteCommand(command);

            #endregion

            #region Views

            // Views are built only after the tables because CREATE VIEW resolves the tables it
            // names at creation time. The stub is replaced right away by the ALTER below.
            command = @"CREATE VIEW [dbo].[View_CustomerSatisfactionTour]
AS
SELECT * FROM [CustomerSatisfactionTour]";
            ExecuteCommand(command);

            // The INNER JOIN to CRMActivityKind hides any tour whose CRMActivityKindCode has no
            // kind row. The five TUA_User joins are LEFT, so a missing user only produces a NULL
            // name. The status CASE gives codes 1 and 2 their own titles and every other value the
            // third title, so both 3 and an unexpected 0 show that third title. UserId comes from
            // matching the tour's GuCode to TUA_User.
            command = @"ALTER VIEW [dbo].[View_CustomerSatisfactionTour]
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
            ExecuteCommand(command);

            // This stub selects tour columns only so the view exists; the ALTER below discards
            // them.
            command = @"CREATE VIEW [dbo].[View_CustomerSatisfactionTourDetail]
AS
SELECT * FROM [CustomerSatisfactionTour]";
            ExecuteCommand(command);

            // Both joins are INNER, so a detail row appears only when its customer is in
            // View_Customer and its tour exists. Status 1 maps to one title and every other value
            // to the other, so 0, 2 and 5 all read the same. The tour's number, year, dates,
            // status and description are repeated on every detail row.
            command = @"ALTER VIEW [dbo].[View_CustomerSatisfactionTourDetail]
AS
SELECT  CSTourDetail.GCSTourDetailID, CSTourDetail.GCustomerSatisfactionTourID, CSTourDetail.GCustomerID, CSTourDetail.TourDate, CSTourDetail.RowNo,
    CSTourDetail.LastBedehiPrice, CSTourDetail.LastFactorDate, CSTourDetail.CSTourDetailStatusCode, Cust.Code AS CustNo, Cust.PreName, Cust.Name AS CustName,
    Cust.Address, Cust.Phone, Cust.Mobile, Cust.FaxNo, Cust.EshterakNo, Cust.CompanyName, Cust.RegistNo, Cust.PostCode, Cust.CityTelCode, Cust.ProvinceName,
    Cust.CityNameFarsi, CASE CSTourDetail.CSTourDetailStatusCode WHEN 1 THEN 'ویزیت نشده' ELSE 'ویزیت شده' END AS CSTourDetailStatusTitle,
    dbo.CustomerSatisfactionTour.CSTourNumber, dbo.CustomerSatisfactionTour.CSTourYear, dbo.CustomerSatisfactionTour.CSTourFromDate,
    dbo.CustomerSatisfactionTour.CSTourToDate, dbo.CustomerSatisfactionTour.CSTourStatusCode, dbo.CustomerSatisfactionTour.CSTourDesc
FROM  dbo.CustomerSatisfactionTourDetail AS CSTourDetail INNER JOIN
    dbo.View_Customer AS Cust ON CSTourDetail.GCustomerID = Cust.GCustomerID INNER JOIN
    dbo.CustomerSatisfactionTour ON CSTourDetail.GCustomerSatisfactionTourID = dbo.CustomerSatisfactionTour.GCustomerSatisfactionTourID";
            ExecuteCommand(command);

            command = @"CREATE VIEW [dbo].[View_CustomerSatisfactionResult]
AS
SELECT * FROM [CustomerSatisfactionTour]";
            ExecuteCommand(command);

            // The INNER JOINs to the parameter row and to the creator in TUA_User drop any answer
            // missing either one. The last updater is a LEFT JOIN, so an answer never edited shows
            // a NULL LastUpdatedByName.
            command = @"ALTER VIEW [dbo].[View_CustomerSatisfactionResult]
AS
SELECT  dbo.CustomerSatisfactionResult.GCSResultID, dbo.CustomerSatisfactionResult.GCSTourDetailID, dbo.CustomerSatisfactionResult.RegDate,
        dbo.CustomerSatisfactionResult.GCSParamID, dbo.CustomerSatisfactionResult.Result, dbo.CustomerSatisfactionResult.ResultDesc,
        dbo.CustomerSatisfactionResult.CreatedBy, dbo.CustomerSatisfactionResult.CreatedDate, dbo.CustomerSatisfactionResult.LastUpdatedBy,
        dbo.CustomerSatisfactionResult.LastUpdatedDate, dbo.CustomerSatisfactionParams.CSTitle, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName
FROM    dbo.CustomerSatisfactionResult INNER JOIN dbo.CustomerSatisfactionParams ON
        dbo.CustomerSatisfactionResult.GCSParamID = dbo.CustomerSatisfactionParams.GCSParamID INNER JOIN dbo.TUA_User ON
        dbo.CustomerSatisfactionResult.CreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN dbo.TUA_User AS TUA_User_1 ON
        dbo.CustomerSatisfactionResult.LastUpdatedBy = TUA_User_1.GuCode";
            ExecuteCommand(command);

            #endregion
        }
    }
}
