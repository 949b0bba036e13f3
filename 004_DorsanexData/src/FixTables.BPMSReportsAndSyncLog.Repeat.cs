/*
 * Builds and upgrades the SQL Server schema by sending a fixed sequence of T-SQL batches through
 * ExecuteCommand, one string at a time in the local sql. BPMS_Reports creates the report,
 * parameter and user-link tables and their procedures, adds audit columns, and then replaces
 * several procedures with versions that read or write those columns. SyncDate creates and seeds a
 * one-row table of per-entity sync dates, and SyncLog creates a job log table. Order matters: SQL
 * Server refuses a procedure that names a missing column of an existing table, so each ALTER TABLE
 * runs before the procedures that use it.
 */
using System;

// ReSharper disable RedundantStringFormatCall

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs every statement in a fixed order and ignores ExecuteCommand's result, so each later
        /// statement is sent whatever happened to the earlier ones.
        /// </summary>
        private void BPMS_Reports()
        {
            // Links a report to a user; only GReportsToUserID is keyed, so nothing stops the same
            // (GReportsID, GUserID) pair from being stored twice.
            string sql = @"CREATE TABLE [dbo].[SecCustomReportsToUser]
(
	[GReportsToUserID] [uniqueidentifier] NOT NULL PRIMARY KEY  DEFAULT (newid()) ROWGUIDCOL,
	[GReportsID] [uniqueidentifier]  NOT NULL,
	[GUserID] [uniqueidentifier] NOT NULL
)";
            ExecuteCommand(sql);


            // Each report's parameters are rows keyed by GReportsID; SecCustomParamTypeCode is a
            // tinyint, so it holds 0 to 255.
            sql = @"CREATE TABLE [dbo].[SecCustomReportsParam](
	[GReportsParamId] [uniqueidentifier] ROWGUIDCOL  NOT NULL PRIMARY KEY  DEFAULT (newid()),
	[GReportsID] [uniqueidentifier] NOT NULL,
	[ParamName] [nvarchar](50) NOT NULL,
	[SecCustomParamTypeCode] [tinyint] NOT NULL,
	[ParamValue] [nvarchar](50) NOT NULL
)";
            ExecuteCommand(sql);

            // Returns every parameter of one report, or an empty result set when the report has
            // none.
            sql = @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsParamSelectByGReportsID] (
	@GReportsID uniqueidentifier
)
AS
SELECT dbo.SecCustomReportsParam.GReportsParamId, dbo.SecCustomReportsParam.GReportsID, dbo.SecCustomReportsParam.ParamName,
       dbo.SecCustomReportsParam.SecCustomParamTypeCode, dbo.SecCustomReportsParam.ParamValue
FROM   dbo.SecCustomReportsParam
WHERE [GReportsID] = @GReportsID";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsParamSelect] (
	@GReportsParamId uniqueidentifier
)
AS
SELECT dbo.SecCustomReportsParam.GReportsParamId, dbo.SecCustomReportsParam.GReportsID, dbo.SecCustomReportsParam.ParamName,
       dbo.SecCustomReportsParam.SecCustomParamTypeCode, dbo.SecCustomReportsParam.ParamValue
FROM   dbo.SecCustomReportsParam
WHERE [GReportsParamId] = @GReportsParamId";
            ExecuteCommand(sql);

            // Deletes a single parameter by its own key, while the ByGReportsID variant below
            // removes all of a report's parameters at once.
            sql = @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsParamDelete] (
	@GReportsParamId uniqueidentifier
)
AS
DELETE FROM
	[SecCustomReportsParam]
WHERE
	[GReportsParamId] = @GReportsParamId";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsParamDeleteByGReportsID] (
	@GReportsID uniqueidentifier
)
AS
DELETE FROM
	[SecCustomReportsParam]
WHERE
	[GReportsID] = @GReportsID";
            ExecuteCommand(sql);

            // The key is generated inside the procedure with NEWID and returned by the final
            // SELECT, so callers read the new id from a one-row result set rather than an output
            // parameter.
            sql = @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsParamInsert] (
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
            ExecuteCommand(sql);

            // This definition already contains CreatedByDate, GCreatedByID and GReportsParentID,
            // so on a freshly created table the ALTER TABLE ADD statements that follow target
            // columns that are already there.
            sql = @"CREATE TABLE [dbo].[SecCustomReports](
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
            ExecuteCommand(sql);

            // A NOT NULL column added to a table that already has rows needs the DEFAULT; SQL
            // Server fills those existing rows with GETDATE() as of the ALTER.
            sql = @"ALTER TABLE [dbo].[SecCustomReports] ADD [CreatedByDate] [datetime] NOT NULL CONSTRAINT DF_SecCustomReports_CreatedByDate DEFAULT(GETDATE())";
            ExecuteCommand(sql);

            // Existing rows, and any later insert that leaves out GCreatedByID, receive this fixed
            // GUID literal as the creator.
            sql = @"ALTER TABLE [dbo].[SecCustomReports] ADD [GCreatedByID] [uniqueidentifier] NOT NULL CONSTRAINT DF_SecCustomReports_GCreatedByID DEFAULT('18165822-B60A-45CD-B286-24B3F50FA6DE')";
            ExecuteCommand(sql);

            // LastUpdatedDate and GLastUpdatedBy are nullable, so existing rows keep NULL until
            // the updated usp_SecCustomReportsUpdate writes them.
            sql = @"ALTER TABLE [dbo].[SecCustomReports] ADD [LastUpdatedDate] [datetime] NULL";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[SecCustomReports] ADD [GLastUpdatedBy] [uniqueidentifier] NULL";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[SecCustomReports] ADD [GReportsParentID] [uniqueidentifier] NULL";
            ExecuteCommand(sql);

            // Returns the reports that SecCustomReportsToUser links to user @GuCode and that
            // belong to @GFormID. The INNER JOIN to SecCustomForms drops any report whose form row
            // is missing.
            sql = @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsSelectAllByUserAndForm]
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
            ExecuteCommand(sql);

            // Removes the report row, then its user links, then its parameters, all matched on the
            // same @GReportsID. An id that matches nothing deletes no rows and raises no error.
            sql = @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsDelete] (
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
            ExecuteCommand(sql);

            // Same joins as the by-user-and-form procedure without the form filter. A report
            // linked twice to one user comes back twice.
            sql = @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsSelectAllByUser]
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
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsSelectAll] AS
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
            ExecuteCommand(sql);

            // Selects one report by key; the ORDER BY has no effect on a single matching row.
            sql = @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsSelect] (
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
            ExecuteCommand(sql);

            // Omits the audit columns, so CreatedByDate and GCreatedByID come from the table
            // defaults; the ALTER further down replaces this body.
            sql = @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsInsert] (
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
            ExecuteCommand(sql);

            // Every column is overwritten, so callers must pass the current values of fields they
            // do not intend to change; GReportsParentID may be NULL.
            sql = @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsUpdate] (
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
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsSelectByGFormId]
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
            ExecuteCommand(sql);

            // r.* makes the result follow whatever columns SecCustomReports has, so the audit
            // columns added above appear here without changing the procedure.
            sql = @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsSelectByGReportsParentID]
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
            ExecuteCommand(sql);

            // Filters on GReportsParentID, so it removes the reports under that parent, not the
            // parent row itself.
            sql = @"CREATE PROCEDURE [dbo].[usp_SecCustomReportsDeleteByGReportsParentID]
@GReportsParentID uniqueidentifier
AS
SET NOCOUNT ON
Delete
FROM
	[SecCustomReports] WHERE [SecCustomReports].GReportsParentID = @GReportsParentID";
            ExecuteCommand(sql);

            // Replaces the update procedure created above and adds @GLastUpdatedBy with no
            // default, so existing callers must now pass it. LastUpdatedDate is stamped with the
            // server clock, not with a value from the caller.
            sql = @"ALTER PROCEDURE [dbo].[usp_SecCustomReportsUpdate] (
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
            ExecuteCommand(sql);

            // Adds the required @ParentGuCode and returns only reports whose creator appears as a
            // child of that user in TUA_ChildUser. Example: if the parent has child rows A and B,
            // only reports on the form with GCreatedByID A or B are returned; a report created by
            // the parent itself is left out unless a row lists the parent as its own child. The
            // LEFT JOIN with isnull keeps reports whose form row is missing and labels them with
            // ReportsPersianTitle.
            sql = @"ALTER PROCEDURE [dbo].[usp_SecCustomReportsSelectByGFormId]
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
            ExecuteCommand(sql);

            // Keeps the same filters but switches to a LEFT JOIN with an isnull fallback for
            // FormName, so a report whose form row is missing is still returned. It also returns
            // the four audit columns.
            sql = @"ALTER PROCEDURE [dbo].[usp_SecCustomReportsSelectAllByUserAndForm]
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
            ExecuteCommand(sql);

            // Same shape as the by-user-and-form procedure; only the GFormID condition is gone.
            sql = @"ALTER PROCEDURE [dbo].[usp_SecCustomReportsSelectAllByUser]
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
            ExecuteCommand(sql);

            // Returns every report with no user filter, so callers that need per-user access must
            // use the ByUser procedures.
            sql = @"ALTER PROCEDURE [dbo].[usp_SecCustomReportsSelectAll]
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
            ExecuteCommand(sql);

            // Without BEGIN and END, everything after AS, up to the end of the batch, forms the
            // procedure body.
            sql = @"ALTER PROCEDURE [dbo].[usp_SecCustomReportsSelect] (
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
            ExecuteCommand(sql);

            // Both new parameters default to NULL, so callers that only pass the six original
            // arguments still bind; a NULL @GCreatedByID is stored as the fixed creator GUID of
            // the column default, as the column is NOT NULL. One GETDATE() value feeds both
            // dates. Example: an insert at 10:00 stores 10:00 in CreatedByDate and in
            // LastUpdatedDate, and GLastUpdatedBy takes whatever the caller passed.
            sql = @"ALTER PROCEDURE [dbo].[usp_SecCustomReportsInsert] (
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
		ISNULL(@GCreatedByID, '18165822-B60A-45CD-B286-24B3F50FA6DE'),  -- ایجادکننده
		@CurrentDate,                                   -- تاریخ آخرین به‌روزرسانی (همان تاریخ ایجاد)
		@GLastUpdatedBy                                  -- آخرین به‌روزرسانی‌کننده (همان ایجادکننده)
	)
	SELECT @GReportsID AS GReportsID
END
";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates the table, seeds its single row, then adds four later columns and seeds them
        /// only when that ALTER succeeds.
        /// </summary>
        private void SyncDate()
        {
            // Each column holds a date as text of at most ten characters; nothing in the schema
            // checks the format.
            string sql = @"CREATE TABLE [dbo].[SyncGetItemDate](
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
            ExecuteCommand(sql);

            // The IF NOT EXISTS guard inserts the seed row only into an empty table, so running
            // this again never adds a second row. All 21 columns receive the same ten-character
            // literal.
            sql = @"IF NOT EXISTS (SELECT TOP 1 1 FROM SyncGetItemDate)
INSERT INTO SyncGetItemDate
    (DetailGroupDate, SubDetailGroupDate, BranchDate, CustomerDate, EmployDate, VisitorDate, CashDate, AccountNoDate, KalaDate, InvDate, InvKalaDate,
    BussinessVisitorDate, BranchUserDate, StatementPriceDate, SaleElementDate, StatementDiscountDate, DiscountAlguritmDate, DiscountFactorPriceDate,
    DiscountBlackFridayDate, DiscountMatrixDate, DiscountMultiKalaDate)
VALUES  (N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11',
         N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11', N'1111/11/11')";
            ExecuteCommand(sql);

            // Columns added here start as NULL in the row that already exists, which is why the
            // update below fills them.
            sql = @"ALTER TABLE dbo.SyncGetItemDate ADD
	tblCodingDate nvarchar(10) NULL,
	KalaGroupDate nvarchar(10) NULL,
	ServiceGroupDate nvarchar(10) NULL,
	ServiceInfoDate nvarchar(10) NULL";
            // The update depends on the boolean ExecuteCommand returns for the ALTER; when that
            // result is false, the four columns are left as they are.
            if (ExecuteCommand(sql))
            {
                // With no WHERE clause, every row in SyncGetItemDate is set, which is the single
                // seeded row when the guard above held.
                sql = @"UPDATE SyncGetItemDate SET
    tblCodingDate = N'1111/11/11',
	KalaGroupDate = N'1111/11/11',
	ServiceGroupDate = N'1111/11/11',
	ServiceInfoDate = N'1111/11/11'";
                ExecuteCommand(sql);
            }
        }

        private void SyncLog()
        {
            // JobReultEn is nvarchar(max), which is why TEXTIMAGE_ON names a filegroup; the other
            // text columns have fixed limits between 8 and 150 characters.
            string sql = @"CREATE TABLE [dbo].[SyncLog](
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
            ExecuteCommand(sql);

            // Brings JobResult to nvarchar(150) NOT NULL on a table whose column was defined
            // differently. SQL Server rejects this change if any existing row holds NULL or a
            // longer value in that column.
            sql = @"ALTER TABLE [dbo].[SyncLog] ALTER COLUMN [JobResult] [nvarchar](150) NOT NULL";
            ExecuteCommand(sql);
        }
    }
}
