/*
 * Builds the SQL Server schema for custom reports and sync bookkeeping by passing fixed DDL and
 * procedure scripts, one at a time, to ExecuteCommand. BPMS_Reports creates three tables and their
 * select, insert, update and delete procedures. It then adds audit columns and rewrites several
 * procedures with ALTER so they read and write those columns, so the ALTERs rely on the CREATE
 * PROCEDURE steps earlier in the same method. SyncDate creates and seeds a table of date strings,
 * and SyncLog creates a log table. The only branch on ExecuteCommand's result is in SyncDate.
 */
namespace Dorsanex.Data
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    
    /// <summary>
    /// This object represents the properties and methods of a Fix.
    /// </summary>
    public partial class FixTables
    {
        /// <summary>
        /// Runs the report-schema statements strictly in order and ignores each boolean that
        /// ExecuteCommand returns, so no step here branches on the outcome of an earlier one.
        /// </summary>
        private void BPMS_Reports()
        {
            // Maps reports to users. Only the row id is a key, so nothing stops the same
            // GReportsID and GUserID pair from being stored twice, and each copy then yields its
            // own row in the by-user selects below.
            string CommandText =
                @"CREATE TABLE [dbo].[SecCustomReportsToUser]
(
	[GReportsToUserID] [uniqueidentifier] NOT NULL PRIMARY KEY  DEFAULT (newid()) ROWGUIDCOL,
	[GReportsID] [uniqueidentifier]  NOT NULL,
	[GUserID] [uniqueidentifier] NOT NULL
)";
            ExecuteCommand(CommandText);

            // Holds name/value parameters per report, linked only by GReportsID. Both ParamName
            // and ParamValue are capped at 50 characters.
            CommandText =
                @"CREATE TABLE [dbo].[SecCustomReportsParam](
	[GReportsParamId] [uniqueidentifier] ROWGUIDCOL  NOT NULL PRIMARY KEY  DEFAULT (newid()),
	[GReportsID] [uniqueidentifier] NOT NULL,
	[ParamName] [nvarchar](50) NOT NULL,
	[SecCustomParamTypeCode] [tinyint] NOT NULL,
	[ParamValue] [nvarchar](50) NOT NULL
)";
            ExecuteCommand(CommandText);

            // Returns every parameter of one report. There is no ORDER BY, so callers should not
            // rely on row order.
            CommandText =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsParamSelectByGReportsID] (
	@GReportsID uniqueidentifier
)
AS
SELECT dbo.SecCustomReportsParam.GReportsParamId, dbo.SecCustomReportsParam.GReportsID, dbo.SecCustomReportsParam.ParamName,
       dbo.SecCustomReportsParam.SecCustomParamTypeCode, dbo.SecCustomReportsParam.ParamValue
FROM   dbo.SecCustomReportsParam
WHERE [GReportsID] = @GReportsID";
            ExecuteCommand(CommandText);

            CommandText =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsParamSelect] (
	@GReportsParamId uniqueidentifier
)
AS
SELECT dbo.SecCustomReportsParam.GReportsParamId, dbo.SecCustomReportsParam.GReportsID, dbo.SecCustomReportsParam.ParamName,
       dbo.SecCustomReportsParam.SecCustomParamTypeCode, dbo.SecCustomReportsParam.ParamValue
FROM   dbo.SecCustomReportsParam
WHERE [GReportsParamId] = @GReportsParamId";
            ExecuteCommand(CommandText);

            // Deletes a single parameter by its own id. The procedure that follows deletes all
            // parameters of a report at once.
            CommandText =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsParamDelete] (
	@GReportsParamId uniqueidentifier
)
AS
DELETE FROM
	[SecCustomReportsParam]
WHERE
	[GReportsParamId] = @GReportsParamId";
            ExecuteCommand(CommandText);

            CommandText =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsParamDeleteByGReportsID] (
	@GReportsID uniqueidentifier
)
AS
DELETE FROM
	[SecCustomReportsParam]
WHERE
	[GReportsID] = @GReportsID";
            ExecuteCommand(CommandText);

            // Generates the key with NEWID() in the procedure instead of relying on the column
            // default, so the same value can be returned to the caller by the final SELECT as
            // GReportsParamId.
            CommandText =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsParamInsert] (
	@GReportsID uniqueidentifier,
	@ParamName nvarchar(50),
	@SecCustomParamTypeCode tinyint,
	@ParamValue nvarchar(50)
)
AS
DECLARE @GReportsParamId uniqueidentifier
SET @GReportsParamId = NEWID()
INSERT INTO [SecCustomReportsParam] (
	[GReportsParamId],
	[GReportsID],
	[ParamName],
	[SecCustomParamTypeCode],
	[ParamValue]
) VALUES (
	@GReportsParamId,
	@GReportsID,
	@ParamName,
	@SecCustomParamTypeCode,
	@ParamValue
)
SELECT @GReportsParamId AS GReportsParamId";
            ExecuteCommand(CommandText);

            // GFormID is required, and a NULL GReportsParentID marks a report with no parent.
            // OrderBy is nullable, so such rows sort first under the ascending ORDER BY used by
            // the selects, since SQL Server orders NULL before other values.
            CommandText =
                @"CREATE TABLE [dbo].[SecCustomReports](
                        	[GReportsID] [uniqueidentifier] NOT NULL  PRIMARY KEY  DEFAULT (newid()) ROWGUIDCOL,
                        	[ReportsCode] [nvarchar](5) NULL,
                        	[ReportsTitle] [nvarchar](50) NULL,
                        	[ReportsPersianTitle] [nvarchar](50) NULL,
                        	[GFormID] [uniqueidentifier] NOT NULL,
                        	[GReportsParentID] [uniqueidentifier] NULL,
                        	[CreatedByDate] [DateTime] NOT NULL DEFAULT (GETDATE()),
                        	[GCreatedByID] [uniqueidentifier] NOT NULL,
                        	[OrderBy] [int] NULL
                        )";
            ExecuteCommand(CommandText);

            // These ADD statements give an older SecCustomReports table, one created without these
            // columns, the shape that the later procedures read and write.
            CommandText = @"ALTER TABLE [dbo].[SecCustomReports] ADD [CreatedByDate] [datetime] NOT NULL CONSTRAINT DF_SecCustomReports_CreatedByDate DEFAULT(GETDATE())";
            ExecuteCommand(CommandText);

            // Adding a NOT NULL column to a table that already has rows requires a default, and
            // SQL Server fills every existing row with it. Here existing rows receive the fixed
            // GUID literal as their creator id.
            CommandText =
                @"ALTER TABLE [dbo].[SecCustomReports] ADD [GCreatedByID] [uniqueidentifier] NOT NULL CONSTRAINT DF_SecCustomReports_GCreatedByID DEFAULT('18165822-B60A-45CD-B286-24B3F50FA6DE')";
            ExecuteCommand(CommandText);

            // LastUpdatedDate and GLastUpdatedBy are nullable, so rows that existed before this
            // step keep NULL in both until an update writes them.
            CommandText = @"ALTER TABLE [dbo].[SecCustomReports] ADD [LastUpdatedDate] [datetime] NULL";
            ExecuteCommand(CommandText);

            CommandText = @"ALTER TABLE [dbo].[SecCustomReports] ADD [GLastUpdatedBy] [uniqueidentifier] NULL";
            ExecuteCommand(CommandText);


            CommandText = @"ALTER TABLE [dbo].[SecCustomReports] ADD [GReportsParentID] [uniqueidentifier] NULL";
            ExecuteCommand(CommandText);

            // Lists the reports of one form that are mapped to one user. The INNER JOIN on
            // SecCustomForms drops any report whose GFormID has no form row. This body is replaced
            // further down.
            CommandText =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsSelectAllByUserAndForm]
(
    @GuCode uniqueidentifier,
	@GFormID uniqueidentifier
)
AS
SELECT dbo.SecCustomReports.GReportsID, dbo.SecCustomReports.GFormID,dbo.SecCustomReports.GReportsParentID, dbo.SecCustomReports.ReportsCode, dbo.SecCustomReports.ReportsTitle,
       dbo.SecCustomReports.ReportsPersianTitle, dbo.SecCustomReports.OrderBy, f.FormName
FROM   dbo.SecCustomReports INNER JOIN SecCustomForms f ON [SecCustomReports].GFormID = f.GFormID
INNER JOIN [dbo].[SecCustomReportsToUser] tu ON [SecCustomReports].GReportsID = tu.GReportsID
WHERE  (tu.GUserID = @GuCode AND SecCustomReports.GFormID = @GFormID)
Order By OrderBy";
            ExecuteCommand(CommandText);

            // Deletes the report row, its user mappings and its parameters by the same id. Child
            // reports whose GReportsParentID points at it are left in place;
            // usp_SecCustomReportsDeleteByGReportsParentID removes them separately.
            CommandText =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsDelete] (
	@GReportsID uniqueidentifier
)
AS
Delete FROM
	[SecCustomReports]
WHERE
	[GReportsID] = @GReportsID;
Delete from
	SecCustomReportsToUser
WHERE
	[GReportsID] = @GReportsID;
Delete from
SecCustomReportsParam
WHERE
	[GReportsID] = @GReportsID;";
            ExecuteCommand(CommandText);

            // Same query as the by-user-and-form procedure without the form filter. It is also
            // rewritten further down.
            CommandText =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsSelectAllByUser]
(
    @GuCode uniqueidentifier
)
AS
SELECT dbo.SecCustomReports.GReportsID, dbo.SecCustomReports.GFormID,dbo.SecCustomReports.GReportsParentID, dbo.SecCustomReports.ReportsCode, dbo.SecCustomReports.ReportsTitle,
       dbo.SecCustomReports.ReportsPersianTitle, dbo.SecCustomReports.OrderBy, f.FormName
FROM   dbo.SecCustomReports INNER JOIN SecCustomForms f ON [SecCustomReports].GFormID = f.GFormID
INNER JOIN [dbo].[SecCustomReportsToUser] tu ON [SecCustomReports].GReportsID = tu.GReportsID
WHERE  (tu.GUserID = @GuCode)
Order By OrderBy";
            ExecuteCommand(CommandText);

            // Returns every report joined to its form name. Reports with no matching form are
            // excluded until the LEFT JOIN rewrite below.
            CommandText =@"CREATE PROCEDURE [dbo].[usp_SecCustomReportsSelectAll] AS
SELECT
	[GReportsID],
	[SecCustomReports].[GFormID],
	[SecCustomReports].[GReportsParentID],
	[ReportsCode],
	[ReportsTitle],
	[ReportsPersianTitle],
	[OrderBy],
	f.[FormName]
FROM
	[SecCustomReports] INNER JOIN SecCustomForms f ON [SecCustomReports].GFormID = f.GFormID
Order By OrderBy";
            ExecuteCommand(CommandText);

            // GReportsID is the primary key, so this returns at most one row and its ORDER BY has
            // no effect.
            CommandText =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsSelect] (
	@GReportsID uniqueidentifier
)
AS
SELECT
	[GReportsID],
	[SecCustomReports].[GFormID],
	[SecCustomReports].[GReportsParentID],
	[ReportsCode],
	[ReportsTitle],
	[ReportsPersianTitle],
	f.[FormName],
	[OrderBy]
FROM
	[SecCustomReports] INNER JOIN SecCustomForms f ON [SecCustomReports].GFormID = f.GFormID
WHERE
	[GReportsID] = @GReportsID
Order By OrderBy";
            ExecuteCommand(CommandText);

            // This first insert writes neither GCreatedByID nor GLastUpdatedBy. It is redefined
            // near the end of this method with the audit columns.
            CommandText =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsInsert] (
	@GFormID uniqueidentifier,
	@GReportsParentID uniqueidentifier,
	@ReportsCode nvarchar(5),
	@ReportsTitle nvarchar(50),
	@ReportsPersianTitle nvarchar(50),
	@OrderBy int
)
AS
DECLARE @GReportsID uniqueidentifier
SET @GReportsID = NEWID()
INSERT INTO [SecCustomReports] (
	[GReportsID],
	[GFormID],
	[GReportsParentID],
	[ReportsCode],
	[ReportsTitle],
	[ReportsPersianTitle],
	[OrderBy]
) VALUES (
	@GReportsID,
	@GFormID,
	@GReportsParentID,
	@ReportsCode,
	@ReportsTitle,
	@ReportsPersianTitle,
	@OrderBy
)
SELECT @GReportsID AS GReportsID";
            ExecuteCommand(CommandText);

            // The update rewrites every editable column at once, so callers must send current
            // values even for fields they are not changing.
            CommandText =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsUpdate] (
	@GReportsID uniqueidentifier,
	@GFormID uniqueidentifier,
	@GReportsParentID uniqueidentifier,
	@ReportsCode nvarchar(5),
	@ReportsTitle nvarchar(50),
	@ReportsPersianTitle nvarchar(50),
	@OrderBy int
)
AS
UPDATE
	[SecCustomReports]
SET
	[GFormID] = @GFormID,
	[GReportsParentID] = @GReportsParentID,
	[ReportsCode] = @ReportsCode,
	[ReportsTitle] = @ReportsTitle,
	[ReportsPersianTitle] = @ReportsPersianTitle,
	[OrderBy] = @OrderBy
WHERE
	[GReportsID] = @GReportsID";
            ExecuteCommand(CommandText);

            // SET NOCOUNT ON suppresses the row-count messages, leaving only the result set for
            // the caller. This procedure's signature is later extended with @ParentGuCode.
            CommandText =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsSelectByGFormId]
@GFormID uniqueidentifier
AS
SET NOCOUNT ON
SELECT
	[GReportsID],
	[SecCustomReports].[GFormID],
	[SecCustomReports].[GReportsParentID],
	[ReportsCode],
	[ReportsTitle],
	[ReportsPersianTitle],
	[OrderBy],
	f.[FormName]
FROM
	[SecCustomReports] INNER JOIN SecCustomForms f ON [SecCustomReports].GFormID = f.GFormID
WHERE [SecCustomReports].GFormID = @GFormID
Order By OrderBy";
            ExecuteCommand(CommandText);

            // Selects r.* so it returns whatever columns SecCustomReports has when the query runs,
            // including the audit columns added above, plus FormName from the joined form.
            CommandText =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsSelectByGReportsParentID]
@GReportsParentID uniqueidentifier
AS
SET NOCOUNT ON
SELECT
	r.*,
	f.[FormName]
FROM
	[SecCustomReports] r INNER JOIN SecCustomForms f ON r.GFormID = f.GFormID
WHERE r.GReportsParentID = @GReportsParentID
Order By OrderBy";
            ExecuteCommand(CommandText);

            // Removes only direct children of the given report. Rows whose parent is one of those
            // children are not matched by this statement.
            CommandText = @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsDeleteByGReportsParentID]
@GReportsParentID uniqueidentifier
AS
SET NOCOUNT ON
Delete
FROM
	[SecCustomReports] WHERE [SecCustomReports].GReportsParentID = @GReportsParentID";
            ExecuteCommand(CommandText);

            // Gains @GLastUpdatedBy with no default, so every caller of the update must now pass
            // it. LastUpdatedDate is taken from GETDATE() on the server rather than from the
            // caller.
            CommandText =
                @"ALTER PROCEDURE [dbo].[usp_SecCustomReportsUpdate] (
	@GReportsID uniqueidentifier,
	@GFormID uniqueidentifier,
	@GReportsParentID uniqueidentifier,
	@ReportsCode nvarchar(5),
	@ReportsTitle nvarchar(50),
	@ReportsPersianTitle nvarchar(50),
	@OrderBy int,
	@GLastUpdatedBy uniqueidentifier                    -- فیلد جدید
)
AS
BEGIN
	SET NOCOUNT ON
	DECLARE @CurrentDate datetime = GETDATE()           -- تاریخ و زمان جاری برای به‌روزرسانی
	UPDATE [SecCustomReports]
	SET
		[GFormID] = @GFormID,
		[GReportsParentID] = @GReportsParentID,
		[ReportsCode] = @ReportsCode,
		[ReportsTitle] = @ReportsTitle,
		[ReportsPersianTitle] = @ReportsPersianTitle,
		[OrderBy] = @OrderBy,
		[LastUpdatedDate] = @CurrentDate,               -- به‌روزرسانی تاریخ آخرین تغییر
		[GLastUpdatedBy] = @GLastUpdatedBy               -- به‌روزرسانی آخرین تغییردهنده
	WHERE
		[GReportsID] = @GReportsID
END
";
            ExecuteCommand(CommandText);

            // Adds a required @ParentGuCode and keeps only reports whose creator appears in
            // TUA_ChildUser under that parent. For example, if the parent has children A and B,
            // only reports with GCreatedByID equal to A or B are returned. With no child rows the
            // result is empty. A parent's own reports appear only if TUA_ChildUser lists the
            // parent under itself. The LEFT JOIN keeps reports with no form, and FormName then
            // falls back to ReportsPersianTitle. The temp table is dropped at the end.
            CommandText =
                @"ALTER PROCEDURE [dbo].[usp_SecCustomReportsSelectByGFormId]
(
	@GFormID uniqueidentifier,
	@ParentGuCode uniqueidentifier
)
AS
BEGIN
	SET NOCOUNT ON
	SELECT GuCode INTO #Childs FROM TUA_ChildUser WHERE ParentGuCode = @ParentGuCode
	SELECT
		r.[GReportsID],
		r.[GReportsParentID],
		r.[GFormID],
		r.[ReportsCode],
		r.[ReportsTitle],
		r.[ReportsPersianTitle],
		r.[OrderBy],
		r.[GCreatedByID],                          -- فیلد جدید
		r.[GLastUpdatedBy],                         -- فیلد جدید
		r.[CreatedByDate],                          -- فیلد جدید
		r.[LastUpdatedDate],                        -- فیلد جدید
		isnull(f.[FormName], r.[ReportsPersianTitle]) as FormName
	FROM
		[SecCustomReports] r
		LEFT OUTER JOIN SecCustomForms f ON r.GFormID = f.GFormID
		INNER JOIN #Childs ON #Childs.GuCode = r.GCreatedById
	WHERE
		r.GFormID = @GFormID
	ORDER BY r.OrderBy
	DROP TABLE #Childs
END
";
            ExecuteCommand(CommandText);

            // Switches to a LEFT OUTER JOIN, so a report whose form row is missing is still
            // listed, with FormName taken from ReportsPersianTitle instead of being dropped. The
            // result also gains the four audit columns.
            CommandText =
                @"ALTER PROCEDURE [dbo].[usp_SecCustomReportsSelectAllByUserAndForm]
(
    @GuCode uniqueidentifier,
	@GFormID uniqueidentifier
)
AS
BEGIN
	SET NOCOUNT ON
	SELECT
		r.GReportsID,
		r.GReportsParentID,
		r.GFormID,
		r.ReportsCode,
		r.ReportsTitle,
		r.ReportsPersianTitle,
		r.OrderBy,
		r.GCreatedByID,                          -- فیلد جدید
		r.GLastUpdatedBy,                         -- فیلد جدید
		r.CreatedByDate,                          -- فیلد جدید
		r.LastUpdatedDate,                        -- فیلد جدید
		isnull(f.[FormName], r.ReportsPersianTitle) as FormName
	FROM
		dbo.SecCustomReports r
		LEFT OUTER JOIN SecCustomForms f ON r.GFormID = f.GFormID
		INNER JOIN [dbo].[SecCustomReportsToUser] tu ON r.GReportsID = tu.GReportsID
	WHERE
		tu.GUserID = @GuCode AND r.GFormID = @GFormID
	ORDER BY r.OrderBy
END
";
            ExecuteCommand(CommandText);

            // Applies the same join change and the same audit columns to the user-only listing.
            CommandText =
                @"ALTER PROCEDURE [dbo].[usp_SecCustomReportsSelectAllByUser]
(
    @GuCode uniqueidentifier
)
AS
BEGIN
	SET NOCOUNT ON
	SELECT
		r.GReportsID,
		r.GReportsParentID,
		r.GFormID,
		r.ReportsCode,
		r.ReportsTitle,
		r.ReportsPersianTitle,
		r.OrderBy,
		r.GCreatedByID,                          -- فیلد جدید
		r.GLastUpdatedBy,                         -- فیلد جدید
		r.CreatedByDate,                          -- فیلد جدید
		r.LastUpdatedDate,                        -- فیلد جدید
		isnull(f.[FormName], r.ReportsPersianTitle) as FormName
	FROM
		dbo.SecCustomReports r
		LEFT OUTER JOIN SecCustomForms f ON r.GFormID = f.GFormID
		INNER JOIN [dbo].[SecCustomReportsToUser] tu ON r.GReportsID = tu.GReportsID
	WHERE
		tu.GUserID = @GuCode
	ORDER BY r.OrderBy
END
";
            ExecuteCommand(CommandText);

            // Lists every report with the audit columns. Each report appears once, whether or not
            // it has a form.
            CommandText =
                @"ALTER PROCEDURE [dbo].[usp_SecCustomReportsSelectAll]
AS
BEGIN
	SET NOCOUNT ON
	SELECT
		r.[GReportsID],
		r.[GReportsParentID],
		r.[GFormID],
		r.[ReportsCode],
		r.[ReportsTitle],
		r.[ReportsPersianTitle],
		r.[OrderBy],
		r.[GCreatedByID],                          -- فیلد جدید
		r.[GLastUpdatedBy],                         -- فیلد جدید
		r.[CreatedByDate],                          -- فیلد جدید
		r.[LastUpdatedDate],                        -- فیلد جدید
		isnull(f.[FormName], r.[ReportsPersianTitle]) as FormName
	FROM
		[SecCustomReports] r
		LEFT OUTER JOIN SecCustomForms f ON r.GFormID = f.GFormID
	ORDER BY r.OrderBy
END
";
            ExecuteCommand(CommandText);

            // GReportsID is unqualified in the WHERE but appears only in SecCustomReports among
            // the joined tables, so it resolves to r.GReportsID.
            CommandText =
                @"ALTER PROCEDURE [dbo].[usp_SecCustomReportsSelect] (
	@GReportsID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT
		r.[GReportsID],
		r.[GReportsParentID],
		r.[GFormID],
		r.[ReportsCode],
		r.[ReportsTitle],
		r.[ReportsPersianTitle],
		r.[OrderBy],
		r.[GCreatedByID],                          -- فیلد جدید
		r.[GLastUpdatedBy],                         -- فیلد جدید
		r.[CreatedByDate],                          -- فیلد جدید
		r.[LastUpdatedDate],                        -- فیلد جدید
		isnull(f.[FormName], r.[ReportsPersianTitle]) as FormName
	FROM
		[SecCustomReports] r
		LEFT OUTER JOIN SecCustomForms f ON r.GFormID = f.GFormID
	WHERE
	[GReportsID] = @GReportsID
Order By OrderBy
";
            ExecuteCommand(CommandText);

            // The two new parameters default to NULL, so older callers that pass only six
            // arguments still compile against the procedure. A NULL @GCreatedByID is stored as
            // the fixed creator GUID of the column default, as the column is NOT NULL. Both date
            // columns receive the same @CurrentDate, so a new row has LastUpdatedDate equal to
            // CreatedByDate.
            CommandText =
                @"ALTER PROCEDURE [dbo].[usp_SecCustomReportsInsert] (
	@GFormID uniqueidentifier,
	@GReportsParentID uniqueidentifier,
	@ReportsCode nvarchar(5),
	@ReportsTitle nvarchar(50),
	@ReportsPersianTitle nvarchar(50),
	@OrderBy int,
	@GCreatedByID uniqueidentifier = NULL,           -- فیلد جدید
	@GLastUpdatedBy uniqueidentifier = NULL          -- فیلد جدید
)
AS
BEGIN
	SET NOCOUNT ON
	DECLARE @GReportsID uniqueidentifier
	DECLARE @CurrentDate datetime = GETDATE()        -- تاریخ و زمان جاری
	SET @GReportsID = NEWID()
	INSERT INTO [SecCustomReports] (
		[GReportsID],
		[GReportsParentID],
		[GFormID],
		[ReportsCode],
		[ReportsTitle],
		[ReportsPersianTitle],
		[OrderBy],
		[CreatedByDate],                               -- فیلد جدید
		[GCreatedByID],                                 -- فیلد جدید
		[LastUpdatedDate],                              -- فیلد جدید
		[GLastUpdatedBy]                                -- فیلد جدید
	) VALUES (
		@GReportsID,
		@GReportsParentID,
		@GFormID,
		@ReportsCode,
		@ReportsTitle,
		@ReportsPersianTitle,
		@OrderBy,
		@CurrentDate,                                   -- تاریخ ایجاد
		ISNULL(@GCreatedByID, '18165822-B60A-45CD-B286-24B3F50FA6DE'), -- ایجادکننده
		@CurrentDate,                                   -- تاریخ آخرین به‌روزرسانی (همان تاریخ ایجاد)
		@GLastUpdatedBy                                  -- آخرین به‌روزرسانی‌کننده (همان ایجادکننده)
	)
	SELECT @GReportsID AS GReportsID
END
";
            ExecuteCommand(CommandText);
        }

        /// <summary>
        /// Creates a table of per-entity date strings and seeds it. Four columns are then added,
        /// and they are filled only when that ALTER succeeds.
        /// </summary>
        private void SyncDate()
        {
            // Every date column is a nullable nvarchar(10) string rather than a date type, so SQL
            // Server applies no format check to the stored values.
            string CommandText = @"CREATE TABLE [dbo].[SyncGetItemDate](
	[SyncGetItemDateId] [int] IDENTITY(1,1) NOT NULL,
	[DetailGroupDate] [nvarchar](10) NULL,
	[SubDetailGroupDate] [nvarchar](10) NULL,
	[BranchDate] [nvarchar](10) NULL,
	[CustomerDate] [nvarchar](10) NULL,
	[EmployDate] [nvarchar](10) NULL,
	[VisitorDate] [nvarchar](10) NULL,
	[CashDate] [nvarchar](10) NULL,
	[AccountNoDate] [nvarchar](10) NULL,
	[KalaDate] [nvarchar](10) NULL,
	[InvDate] [nvarchar](10) NULL,
	[InvKalaDate] [nvarchar](10) NULL,
	[BussinessVisitorDate] [nvarchar](10) NULL,
	[BranchUserDate] [nvarchar](10) NULL,
	[StatementPriceDate] [nvarchar](10) NULL,
	[SaleElementDate] [nvarchar](10) NULL,
	[StatementDiscountDate] [nvarchar](10) NULL,
	[DiscountAlguritmDate] [nvarchar](10) NULL,
	[DiscountFactorPriceDate] [nvarchar](10) NULL,
	[DiscountBlackFridayDate] [nvarchar](10) NULL,
	[DiscountMatrixDate] [nvarchar](10) NULL,
	[DiscountMultiKalaDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_SyncGetItemDate] PRIMARY KEY CLUSTERED
(
	[SyncGetItemDateId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(CommandText);

            // The IF NOT EXISTS guard inserts the seed row only into an empty table, so running
            // this again leaves the single existing row unchanged instead of adding another. Every
            // column receives the same fixed ten-character value.
            CommandText = @"IF NOT EXISTS (SELECT TOP 1 1 FROM SyncGetItemDate)
INSERT INTO SyncGetItemDate
    (DetailGroupDate, SubDetailGroupDate, BranchDate, CustomerDate, EmployDate, VisitorDate, CashDate, AccountNoDate, KalaDate, InvDate, InvKalaDate,
    BussinessVisitorDate, BranchUserDate, StatementPriceDate, SaleElementDate, StatementDiscountDate, DiscountAlguritmDate, DiscountFactorPriceDate,
    DiscountBlackFridayDate, DiscountMatrixDate, DiscountMultiKalaDate)
VALUES  (N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11',
         N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11')";
            ExecuteCommand(CommandText);

            // New nullable columns start as NULL on rows that already exist, which is why the
            // UPDATE below writes them explicitly.
            CommandText = @"ALTER TABLE dbo.SyncGetItemDate ADD
	tblCodingDate nvarchar(10) NULL,
	KalaGroupDate nvarchar(10) NULL,
	ServiceGroupDate nvarchar(10) NULL,
	ServiceInfoDate nvarchar(10) NULL";
            // The UPDATE runs only when ExecuteCommand returns true for the ALTER, so the seed
            // values are written just once, at the moment the columns are first added.
            if (ExecuteCommand(CommandText))
            {
                // There is no WHERE clause, so every row in SyncGetItemDate gets the four new
                // values, not only the seeded row.
                CommandText = @"UPDATE SyncGetItemDate SET
    tblCodingDate = N'1111/11/11',
	KalaGroupDate = N'1111/11/11',
	ServiceGroupDate = N'1111/11/11',
	ServiceInfoDate = N'1111/11/11'";
                ExecuteCommand(CommandText);
            }
        }
        
        /// <summary>
        /// Creates the sync log table and then resets the JobResult column definition on an
        /// existing table.
        /// </summary>
        private void SyncLog()
        {
            // JobReultEn is nvarchar(max), which is why TEXTIMAGE_ON is given: it names the
            // filegroup that holds large-value data. SyncLogId is a bigint identity, and all other
            // columns are required.
            string CommandText = @"CREATE TABLE [dbo].[SyncLog](
	[SyncLogId] [bigint] IDENTITY(1,1) NOT NULL,
	[SyncDate] [nvarchar](10) NOT NULL,
	[SyncTime] [nvarchar](8) NOT NULL,
	[JobType] [nvarchar](20) NOT NULL,
	[JobDesc] [nvarchar](100) NOT NULL,
	[JobResult] [nvarchar](150) NOT NULL,
	[JobReultEn] [nvarchar](max) NOT NULL,
 CONSTRAINT [PK_SyncLog] PRIMARY KEY CLUSTERED
(
	[SyncLogId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";
            ExecuteCommand(CommandText);

            // Brings an existing SyncLog's JobResult to the same nvarchar(150) NOT NULL definition
            // as the CREATE above. SQL Server rejects the change if any row holds NULL or a value
            // longer than 150 characters.
            CommandText = @"ALTER TABLE [dbo].[SyncLog] ALTER COLUMN [JobResult] [nvarchar](150) NOT NULL";
            ExecuteCommand(CommandText);
        }
    }
}
