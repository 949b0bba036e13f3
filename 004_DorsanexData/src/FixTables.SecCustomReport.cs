/*
 * Creates, on the connected SQL Server database, the tables and stored procedures for custom
 * reports, custom Excel entries, and per-form code and queries, and fills a lookup of table names.
 * Each method builds a T-SQL batch as a verbatim string in the local sSql and passes it to
 * ExecuteCommand. It then reuses sSql for the next batch, so the statements run one after another
 * in source order. The CRUD procedures follow one pattern: inserts create a key with NEWID() and
 * return it as a one-row result, and selects and deletes take one key. The ...By... variants
 * filter on a report, form or user key. Only Fill_Tables checks for existing data; the other
 * methods issue plain CREATE statements, which SQL Server rejects when the object already exists.
 */
using System;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Builds the custom-report schema: the SecCustomReport header, its per-user
        /// SecCustomReportDetail rows, its SecCustomReportParam rows, and the SecCustomTables
        /// lookup, followed by the usp_ procedures over them. Each statement is sent as its own
        /// batch because CREATE PROCEDURE must be the only statement in its batch.
        /// </summary>
        private void Alter_SecCustomReport()
        {
            // SqlQuery is a text column, so it is read and written whole. ReportFileDoc is the
            // only nullable column; the select procedures below return it, but no insert or update
            // procedure in this method sets it.
            string sSql =
                @"CREATE TABLE [dbo].[SecCustomReport](
	[SecCustomReportId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[CustomReportName] [nvarchar](100) NOT NULL,
	[ServerName] [nvarchar](100) NOT NULL,
	[UserName] [nvarchar](50) NOT NULL,
	[Password] [nvarchar](50) NOT NULL,
	[DatabaseName] [nvarchar](50) NOT NULL,
	[SqlQuery] [text] NOT NULL,
	[ReportFileDoc] [varbinary](max) NULL,
 CONSTRAINT [PK_SecCustomReport] PRIMARY KEY CLUSTERED
(
	[SecCustomReportId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";

            ExecuteCommand(sSql);


            // Links a report to a user through GuCode, with an Alarm bit. No foreign key is
            // declared, so SecCustomReportId is tied to a real report only by the procedures that
            // write it.
            sSql =
                @"CREATE TABLE [dbo].[SecCustomReportDetail](
	[SecCustomReportDetailId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[SecCustomReportId] [uniqueidentifier] NOT NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
	[Alarm] [bit] NOT NULL,
 CONSTRAINT [PK_SecCustomReportDetail] PRIMARY KEY CLUSTERED
(
	[SecCustomReportDetailId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            ExecuteCommand(sSql);


            // Named parameters of a report. SecCustomParamTypeCode is a tinyint (0 to 255), and
            // the select procedures resolve it against SecCustomParamType.
            sSql =
                @"CREATE TABLE [dbo].[SecCustomReportParam](
	[SecCustomReportParamId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[SecCustomReportId] [uniqueidentifier] NOT NULL,
	[ParamName] [nvarchar](50) NOT NULL,
	[SecCustomParamTypeCode] [tinyint] NOT NULL,
	[ParamValue] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_SecCustomReportParam] PRIMARY KEY CLUSTERED
(
	[SecCustomReportParamId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            ExecuteCommand(sSql);


            // TableID is the identity primary key, yet every SecCustomTables procedure below
            // addresses rows by GTableID. GTableID has no default, so the inserter must supply it.
            // GCompanyID is neither set by the insert procedure nor returned by the selects.
            sSql =
                @"CREATE TABLE [dbo].[SecCustomTables](
	[TableID] [int] IDENTITY(1,1) NOT NULL,
	[TableName] [nvarchar](50) NOT NULL,
	[TableDesc] [nvarchar](50) NOT NULL,
	[GTableID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_SecCustomTables] PRIMARY KEY CLUSTERED
(
	[TableID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sSql);

            // Removes only the header row. The report's detail and parameter rows are removed by
            // the two ...DeleteBySecCustomReportId procedures, which must be run separately for a
            // full removal.
            sSql =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomReportDelete] (
	@SecCustomReportId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[SecCustomReport]
WHERE
	[SecCustomReportId] = @SecCustomReportId";

            ExecuteCommand(sSql);

            sSql =
           @"CREATE PROCEDURE [dbo].[usp_SecCustomReportDetailDelete] (
	@SecCustomReportDetailId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[SecCustomReportDetail]
WHERE
	[SecCustomReportDetailId] = @SecCustomReportDetailId";

            ExecuteCommand(sSql);

            // Clears every user link of one report in a single statement; it succeeds with no
            // effect when the report has no detail rows.
            sSql =
           @"CREATE PROCEDURE [dbo].[usp_SecCustomReportDetailDeleteBySecCustomReportId] (
	@SecCustomReportId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[SecCustomReportDetail]
WHERE
	[SecCustomReportId] = @SecCustomReportId";

            ExecuteCommand(sSql);

            // Creates the detail key with NEWID() instead of taking it as a parameter, then ends
            // with a SELECT so the caller reads the new key from a one-row result. With NOCOUNT
            // ON, the INSERT sends no row-count message ahead of that result.
            sSql =
               @"CREATE PROCEDURE [dbo].[usp_SecCustomReportDetailInsert] (
	@SecCustomReportId uniqueidentifier,
	@GuCode uniqueidentifier,
	@Alarm bit
)
AS
SET NOCOUNT ON
DECLARE @SecCustomReportDetailId uniqueidentifier
SET @SecCustomReportDetailId = NEWID()
INSERT INTO [SecCustomReportDetail] (
	[SecCustomReportDetailId],
	[SecCustomReportId],
	[GuCode],
	[Alarm]
) VALUES (
	@SecCustomReportDetailId,
	@SecCustomReportId,
	@GuCode,
	@Alarm
)
SELECT @SecCustomReportDetailId AS SecCustomReportDetailId";

            ExecuteCommand(sSql);

            // The INNER JOIN with TUA_User adds uName but drops any detail whose GuCode has no
            // TUA_User row. The result can therefore hold fewer rows than the table has for that
            // report.
            sSql =
             @"CREATE PROCEDURE [dbo].[usp_SecCustomReportDetailSelectBySecCustomReportId] (
	@SecCustomReportId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.SecCustomReportDetail.SecCustomReportDetailId, dbo.SecCustomReportDetail.SecCustomReportId, dbo.SecCustomReportDetail.GuCode,
       dbo.SecCustomReportDetail.Alarm, dbo.TUA_User.uName
FROM  dbo.SecCustomReportDetail INNER JOIN dbo.TUA_User ON dbo.SecCustomReportDetail.GuCode = dbo.TUA_User.GuCode
WHERE [SecCustomReportId] = @SecCustomReportId";

            ExecuteCommand(sSql);

            // Uses the same key-returning pattern as the detail insert; a new report starts with
            // ReportFileDoc NULL.
            sSql =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomReportInsert] (
	@CustomReportName nvarchar(100),
	@ServerName nvarchar(100),
	@UserName nvarchar(50),
	@Password nvarchar(50),
	@DatabaseName nvarchar(50),
	@SqlQuery text
)
AS
SET NOCOUNT ON
DECLARE @SecCustomReportId uniqueidentifier
SET @SecCustomReportId = NEWID()
INSERT INTO [SecCustomReport] (
	[SecCustomReportId],
	[CustomReportName],
	[ServerName],
	[UserName],
	[Password],
	[DatabaseName],
	[SqlQuery]
) VALUES (
	@SecCustomReportId,
	@CustomReportName,
	@ServerName,
	@UserName,
	@Password,
	@DatabaseName,
	@SqlQuery
)
SELECT @SecCustomReportId AS SecCustomReportId";

            ExecuteCommand(sSql);

            sSql =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomReportParamDelete] (
	@SecCustomReportParamId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[SecCustomReportParam]
WHERE
	[SecCustomReportParamId] = @SecCustomReportParamId";

            ExecuteCommand(sSql);

            sSql =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomReportParamDeleteBySecCustomReportId] (
	@SecCustomReportId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[SecCustomReportParam]
WHERE
	[SecCustomReportId] = @SecCustomReportId";

            ExecuteCommand(sSql);

            // Creates and returns the parameter key in the same way; ParamValue is stored as
            // nvarchar(50) whatever the type code says.
            sSql =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomReportParamInsert] (
	@SecCustomReportId uniqueidentifier,
	@ParamName nvarchar(50),
	@SecCustomParamTypeCode tinyint,
	@ParamValue nvarchar(50)
)
AS
SET NOCOUNT ON
DECLARE @SecCustomReportParamId uniqueidentifier
SET @SecCustomReportParamId = NEWID()
INSERT INTO [SecCustomReportParam] (
	[SecCustomReportParamId],
	[SecCustomReportId],
	[ParamName],
	[SecCustomParamTypeCode],
	[ParamValue]
) VALUES (
	@SecCustomReportParamId,
	@SecCustomReportId,
	@ParamName,
	@SecCustomParamTypeCode,
	@ParamValue
)
SELECT @SecCustomReportParamId AS SecCustomReportParamId";

            ExecuteCommand(sSql);

            // Returns nothing when the parameter's type code has no row in SecCustomParamType,
            // because of the INNER JOIN, even though the parameter itself exists.
            sSql =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomReportParamSelect] (
	@SecCustomReportParamId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.SecCustomReportParam.SecCustomReportParamId, dbo.SecCustomReportParam.SecCustomReportId, dbo.SecCustomReportParam.ParamName,
       dbo.SecCustomReportParam.SecCustomParamTypeCode, dbo.SecCustomReportParam.ParamValue, dbo.SecCustomParamType.SecCustomParamTypeTitle
FROM   dbo.SecCustomReportParam INNER JOIN dbo.SecCustomParamType ON dbo.SecCustomReportParam.SecCustomParamTypeCode = dbo.SecCustomParamType.SecCustomParamTypeCode
WHERE [SecCustomReportParamId] = @SecCustomReportParamId";

            ExecuteCommand(sSql);

            sSql =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomReportParamSelectBySecCustomReportId] (
	@SecCustomReportId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.SecCustomReportParam.SecCustomReportParamId, dbo.SecCustomReportParam.SecCustomReportId, dbo.SecCustomReportParam.ParamName,
       dbo.SecCustomReportParam.SecCustomParamTypeCode, dbo.SecCustomReportParam.ParamValue, dbo.SecCustomParamType.SecCustomParamTypeTitle
FROM   dbo.SecCustomReportParam INNER JOIN dbo.SecCustomParamType ON dbo.SecCustomReportParam.SecCustomParamTypeCode = dbo.SecCustomParamType.SecCustomParamTypeCode
WHERE [SecCustomReportId] = @SecCustomReportId";

            ExecuteCommand(sSql);

            // Rewrites every column, SecCustomReportId included, so the same call can move a
            // parameter to another report. A key that matches no row updates nothing and raises no
            // error.
            sSql =
            @"CREATE PROCEDURE [dbo].[usp_SecCustomReportParamUpdate] (
	@SecCustomReportParamId uniqueidentifier,
	@SecCustomReportId uniqueidentifier,
	@ParamName nvarchar(50),
	@SecCustomParamTypeCode tinyint,
	@ParamValue nvarchar(50)
)
AS
SET NOCOUNT ON
UPDATE
	[SecCustomReportParam]
SET
	[SecCustomReportId] = @SecCustomReportId,
	[ParamName] = @ParamName,
	[SecCustomParamTypeCode] = @SecCustomParamTypeCode,
	[ParamValue] = @ParamValue
WHERE
	[SecCustomReportParamId] = @SecCustomReportParamId";

            ExecuteCommand(sSql);

            // Returns at most one row, since SecCustomReportId is the primary key.
            sSql =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomReportSelect] (
	@SecCustomReportId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT
	[SecCustomReportId],
	[CustomReportName],
	[ServerName],
	[UserName],
	[Password],
	[DatabaseName],
	[SqlQuery],
	[ReportFileDoc]
FROM
	[SecCustomReport]
WHERE
	[SecCustomReportId] = @SecCustomReportId";

            ExecuteCommand(sSql);

            sSql =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomReportSelectAll] AS
SET NOCOUNT ON
SELECT
	[SecCustomReportId],
	[CustomReportName],
	[ServerName],
	[UserName],
	[Password],
	[DatabaseName],
	[SqlQuery],
	[ReportFileDoc]
FROM
	[SecCustomReport]";

            ExecuteCommand(sSql);

            // Lists the reports linked to a user with Alarm = 1. There is no DISTINCT, so a report
            // with two such detail rows for the same user is returned twice; a user whose links
            // all have Alarm = 0 gets no rows.
            sSql =
            @"CREATE PROCEDURE [dbo].[usp_SecCustomReportSelectAllByUser]
(
    @GuCode uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.SecCustomReport.SecCustomReportId, dbo.SecCustomReport.CustomReportName, dbo.SecCustomReport.ServerName, dbo.SecCustomReport.UserName,
       dbo.SecCustomReport.Password, dbo.SecCustomReport.DatabaseName, dbo.SecCustomReport.SqlQuery, dbo.SecCustomReport.ReportFileDoc
FROM   dbo.SecCustomReport INNER JOIN dbo.SecCustomReportDetail ON dbo.SecCustomReport.SecCustomReportId = dbo.SecCustomReportDetail.SecCustomReportId
WHERE  (dbo.SecCustomReportDetail.GuCode = @GuCode) AND (dbo.SecCustomReportDetail.Alarm = 1)";

            ExecuteCommand(sSql);

            // Leaves ReportFileDoc unchanged, because no procedure in this method writes that
            // column.
            sSql =
               @"CREATE PROCEDURE [dbo].[usp_SecCustomReportUpdate] (
	@SecCustomReportId uniqueidentifier,
	@CustomReportName nvarchar(100),
	@ServerName nvarchar(100),
	@UserName nvarchar(50),
	@Password nvarchar(50),
	@DatabaseName nvarchar(50),
	@SqlQuery text
)
AS
SET NOCOUNT ON
UPDATE
	[SecCustomReport]
SET
	[CustomReportName] = @CustomReportName,
	[ServerName] = @ServerName,
	[UserName] = @UserName,
	[Password] = @Password,
	[DatabaseName] = @DatabaseName,
	[SqlQuery] = @SqlQuery
WHERE
	[SecCustomReportId] = @SecCustomReportId";

            ExecuteCommand(sSql);

            sSql =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomTablesDelete] (
	@GTableID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[SecCustomTables]
WHERE
	[GTableID] = @GTableID";

            ExecuteCommand(sSql);

            // Sets GTableID from NEWID() and returns it. TableID is filled by the identity, and
            // GCompanyID stays NULL.
            sSql =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomTablesInsert] (
	@TableName nvarchar(50),
	@TableDesc nvarchar(50)
)
AS
SET NOCOUNT ON
Declare @GTableID uniqueidentifier
Set @GTableID = NEWID()
INSERT INTO [SecCustomTables] (
	[GTableID],
	[TableName],
	[TableDesc]
) VALUES (
	@GTableID,
	@TableName,
	@TableDesc
)
SELECT @GTableID AS GTableID";

            ExecuteCommand(sSql);

            // Filters on GTableID, which no constraint here makes unique, so a duplicated GTableID
            // would return several rows.
            sSql =
            @"CREATE PROCEDURE [dbo].[usp_SecCustomTablesSelect] (
	@GTableID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT
	[GTableID],
	[TableName],
	[TableDesc]
FROM
	[SecCustomTables]
WHERE
	[GTableID] = @GTableID";

            ExecuteCommand(sSql);

            sSql =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomTablesSelectAll] AS
SET NOCOUNT ON
SELECT
	[GTableID],
	[TableName],
	[TableDesc]
FROM
	[SecCustomTables]";

            ExecuteCommand(sSql);

            sSql =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomTablesUpdate] (
	@GTableID uniqueidentifier,
	@TableName nvarchar(50),
	@TableDesc nvarchar(50)
)
AS
SET NOCOUNT ON
UPDATE
	[SecCustomTables]
SET
	[TableName] = @TableName,
	[TableDesc] = @TableDesc
WHERE
	[GTableID] = @GTableID";

            ExecuteCommand(sSql);
        }

        /// <summary>
        /// Builds the Excel schema: SecCustomExcel entries attached to a form by GFormID and sorted
        /// by OrderBy, plus SecCustomExcelToUser, which grants an entry to a user. Their procedures
        /// follow.
        /// </summary>
        private void Alter_SecCustomExcel()
        {
            // GExcelID has a newid() default, so an insert that omits the key still gets one.
            // ExcelCode is limited to 5 characters.
            string sSql =
                @"CREATE TABLE [dbo].[SecCustomExcel](
	[GExcelID] [uniqueidentifier] ROWGUIDCOL PRIMARY KEY DEFAULT (newid()) NOT NULL,
	[ExcelCode] [nvarchar](5) NULL,
	[ExcelTitle] [nvarchar](50) NULL,
	[ExcelPersianTitle] [nvarchar](50) NULL,
	[GFormID] [uniqueidentifier] NOT NULL,
	[OrderBy] [int] NULL
)";
            ExecuteCommand(sSql);
            // Links Excel entries to users. Only GExcelToUserID is unique, so the same entry-user
            // pair can be stored twice.
            sSql = @"CREATE TABLE [dbo].[SecCustomExcelToUser](
	[GExcelToUserID] [uniqueidentifier] ROWGUIDCOL PRIMARY KEY DEFAULT (newid()) NOT NULL,
	[GExcelID] [uniqueidentifier] NOT NULL,
	[GUserID] [uniqueidentifier] NOT NULL
)";
            ExecuteCommand(sSql);

            // Rewrites GFormID as well, so one call can move an entry to another form.
            sSql = @"CREATE PROCEDURE [dbo].[usp_SecCustomExcelUpdate] (
	@GExcelID uniqueidentifier,
	@GFormID uniqueidentifier,
	@ExcelCode nvarchar(5),
	@ExcelTitle nvarchar(50),
	@ExcelPersianTitle nvarchar(50),
	@OrderBy int
)
AS
SET NOCOUNT ON
UPDATE
	[SecCustomExcel]
SET
	[GFormID] = @GFormID,
	[ExcelCode] = @ExcelCode,
	[ExcelTitle] = @ExcelTitle,
	[ExcelPersianTitle] = @ExcelPersianTitle,
	[OrderBy] = @OrderBy
WHERE
	[GExcelID] = @GExcelID
 ";
            ExecuteCommand(sSql);

            // Sets GExcelID explicitly from NEWID() instead of relying on the column default,
            // because the procedure needs the value to return it in the final SELECT.
            sSql = @"CREATE PROCEDURE [dbo].[usp_SecCustomExcelInsert] (
	@GFormID uniqueidentifier,
	@ExcelCode nvarchar(5),
	@ExcelTitle nvarchar(50),
	@ExcelPersianTitle nvarchar(50),
	@OrderBy int
)
AS
SET NOCOUNT ON
DECLARE @GExcelID uniqueidentifier
SET @GExcelID = NEWID()
INSERT INTO [SecCustomExcel] (
	[GExcelID],
	[GFormID],
	[ExcelCode],
	[ExcelTitle],
	[ExcelPersianTitle],
	[OrderBy]
) VALUES (
	@GExcelID,
	@GFormID,
	@ExcelCode,
	@ExcelTitle,
	@ExcelPersianTitle,
	@OrderBy
)
SELECT @GExcelID AS GExcelID
 ";
            ExecuteCommand(sSql);

            // The LEFT OUTER JOIN keeps entries whose form is missing from SecCustomForms. In that
            // case isnull makes FormName fall back to ExcelPersianTitle; for example, an entry
            // titled X with no matching form returns FormName X.
            sSql = @"CREATE PROCEDURE [dbo].[usp_SecCustomExcelSelect] (
	@GExcelID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT
	[GExcelID],
	[SecCustomExcel].[GFormID],
	[ExcelCode],
	[ExcelTitle],
	[ExcelPersianTitle],
	isnull(f.[FormName],[ExcelPersianTitle]) as FormName,
	[OrderBy]
FROM
	[SecCustomExcel] LEFT OUTER JOIN SecCustomForms f ON [SecCustomExcel].GFormID = f.GFormID
WHERE
	[GExcelID] = @GExcelID
Order By OrderBy
 ";
            ExecuteCommand(sSql);

            // Sorts ascending by OrderBy; SQL Server places rows with a NULL OrderBy first.
            sSql = @"CREATE PROCEDURE [dbo].[usp_SecCustomExcelSelectAll] AS
SET NOCOUNT ON
SELECT
	[GExcelID],
	[SecCustomExcel].[GFormID],
	[ExcelCode],
	[ExcelTitle],
	[ExcelPersianTitle],
	[OrderBy],
	isnull(f.[FormName],[ExcelPersianTitle]) as FormName
FROM
	[SecCustomExcel] LEFT OUTER JOIN SecCustomForms f ON [SecCustomExcel].GFormID = f.GFormID
Order By OrderBy
 ";
            ExecuteCommand(sSql);

            // @GuCode is compared with SecCustomExcelToUser.GUserID. The INNER JOIN limits results
            // to entries granted to that user, while the LEFT join to forms still keeps entries
            // without a form.
            sSql = @"CREATE PROCEDURE [dbo].[usp_SecCustomExcelSelectAllByUser]
(
    @GuCode uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.SecCustomExcel.GExcelID, dbo.SecCustomExcel.GFormID, dbo.SecCustomExcel.ExcelCode, dbo.SecCustomExcel.ExcelTitle,
       dbo.SecCustomExcel.ExcelPersianTitle, dbo.SecCustomExcel.OrderBy, isnull(f.[FormName],[ExcelPersianTitle]) as FormName
FROM   dbo.SecCustomExcel LEFT OUTER JOIN SecCustomForms f ON [SecCustomExcel].GFormID = f.GFormID
INNER JOIN [dbo].[SecCustomExcelToUser] tu ON [SecCustomExcel].GExcelID = tu.GExcelID
WHERE  (tu.GUserID = @GuCode)
Order By OrderBy
 ";
            ExecuteCommand(sSql);

            // Deletes the entry and then all of its user links in one procedure, so no
            // SecCustomExcelToUser row is left pointing at a removed GExcelID.
            sSql = @"CREATE PROCEDURE [dbo].[usp_SecCustomExcelDelete] (
	@GExcelID uniqueidentifier
)
AS
SET NOCOUNT ON
Delete FROM
	[SecCustomExcel]
WHERE
	[GExcelID] = @GExcelID;
Delete from
	SecCustomExcelToUser
WHERE
	[GExcelID] = @GExcelID;
 ";
            ExecuteCommand(sSql);

            // Works like the by-user list, further limited to entries of one form.
            sSql = @"CREATE PROCEDURE [dbo].[usp_SecCustomExcelSelectAllByUserAndForm]
(
    @GuCode uniqueidentifier,
	@GFormID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.SecCustomExcel.GExcelID, dbo.SecCustomExcel.GFormID, dbo.SecCustomExcel.ExcelCode, dbo.SecCustomExcel.ExcelTitle,
       dbo.SecCustomExcel.ExcelPersianTitle, dbo.SecCustomExcel.OrderBy, isnull(f.[FormName],[ExcelPersianTitle]) as FormName
FROM   dbo.SecCustomExcel LEFT OUTER JOIN SecCustomForms f ON [SecCustomExcel].GFormID = f.GFormID
INNER JOIN [dbo].[SecCustomExcelToUser] tu ON [SecCustomExcel].GExcelID = tu.GExcelID
WHERE  (tu.GUserID = @GuCode AND SecCustomExcel.GFormID = @GFormID)
Order By OrderBy
 ";
            ExecuteCommand(sSql);

            // Lists every entry of one form regardless of user, in OrderBy order.
            sSql = @"CREATE PROCEDURE [dbo].[usp_SecCustomExcelSelectByGFormId]
@GFormID uniqueidentifier
AS
SET NOCOUNT ON
SELECT
	[GExcelID],
	[SecCustomExcel].[GFormID],
	[ExcelCode],
	[ExcelTitle],
	[ExcelPersianTitle],
	[OrderBy],
	isnull(f.[FormName],[ExcelPersianTitle]) as FormName
FROM
	[SecCustomExcel] LEFT OUTER JOIN SecCustomForms f ON [SecCustomExcel].GFormID = f.GFormID
WHERE [SecCustomExcel].GFormID = @GFormID
Order By OrderBy
 ";
            ExecuteCommand(sSql);
        }

        /// <summary>
        /// Creates two form-related tables. SecCustomFormsCode holds optional text for each form
        /// event (before and after add, delete, update and save, plus OnLoad), and Query holds
        /// nvarchar(max) query text with two tinyint type columns.
        /// </summary>
        private void Create_SecCustomFormsCodeANDQuery()
        {
            // GCustomFormsCodeID has no default, so every insert must supply the key. GFormID is
            // nullable and not unique, so a form can have several code rows or none.
            string sSql = @"	CREATE TABLE [dbo].[SecCustomFormsCode](
	[GCustomFormsCodeID] [uniqueidentifier] NOT NULL PRIMARY KEY ,
	[GFormID] [uniqueidentifier] NULL,
	[BeforeAdd] [nvarchar](max) NULL,
	[AfterAdd] [nvarchar](max) NULL,
	[BeforeDelete] [nvarchar](max) NULL,
	[AfterDelete] [nvarchar](max) NULL,
	[BeforeUpdate] [nvarchar](max) NULL,
	[AfterUpdate] [nvarchar](max) NULL,
	[BeforeSave] [nvarchar](max) NULL,
	[AfterSave] [nvarchar](max) NULL,
	[OnLoad] [nvarchar](max) NULL)";
            ExecuteCommand(sSql);
            // Unlike SecCustomFormsCode, GQueryID has a newid() default, so inserts may omit it.
            sSql = @"CREATE TABLE [dbo].[Query](
	[GQueryID] [uniqueidentifier] ROWGUIDCOL PRIMARY KEY DEFAULT (newid()) NOT NULL,
	[GFormID] [uniqueidentifier] NULL,
	[Type] [tinyint] NULL,
	[Query] [nvarchar](max) NULL,
	[qType] [tinyint] NULL)";
            ExecuteCommand(sSql);
        }
        /// <summary>
        /// Fills SecCustomTables with five views. Each insert is guarded by IF NOT EXISTS on
        /// TableName, so running the method again adds nothing. The GTableID values are fixed
        /// literals, so a view gets the same key in every database this runs on, while TableID
        /// still comes from the identity and may differ.
        /// </summary>
        private void Fill_Tables()
        {
            // The N prefix makes the description a Unicode literal, which the nvarchar TableDesc
            // column needs to keep its non-Latin characters.
            string sSql = @"if NOT Exists (Select Top 1 [TableName] From [SecCustomTables] Where [TableName] = 'View_KalaServiceWithGroup')
                            INSERT INTO [dbo].[SecCustomTables] ([TableName],[TableDesc],[GTableID])
                                    VALUES ('View_KalaServiceWithGroup', N'لیست کالاها',
                                                '9B847022-9EE3-4420-B63E-70957BE67958')";
            ExecuteCommand(sSql);
            sSql = @"if NOT Exists (Select Top 1 [TableName] From [SecCustomTables] Where [TableName] = 'View_Customer')
                            INSERT INTO [dbo].[SecCustomTables] ([TableName],[TableDesc],[GTableID])
                                    VALUES ('View_Customer', N'لیست مشتریان',
                                                '8FDA435D-C2D7-4BD2-8ADB-7EFEFA829330')";
            ExecuteCommand(sSql);
            sSql = @"if NOT Exists (Select Top 1 [TableName] From [SecCustomTables] Where [TableName] = 'View_Employ')
	                         INSERT INTO [dbo].[SecCustomTables] ([TableName],[TableDesc],[GTableID])
                                    VALUES ('View_Employ', N'لیست پرسنل',
				                            'A30AE0EC-B62F-46F8-A5EE-ABA16C183E74') ";
            ExecuteCommand(sSql);
            sSql = @"if NOT Exists (Select Top 1 [TableName] From [SecCustomTables] Where [TableName] = 'View_CenterProjects')
	                        INSERT INTO [dbo].[SecCustomTables] ([TableName],[TableDesc],[GTableID]) VALUES ('View_CenterProjects', N'لیست مراکز/پروژه',
				                    '15FBAEFE-2667-45BC-B07D-15E7DAC6EC91') ";
            ExecuteCommand(sSql);
            sSql = @"if NOT Exists (Select Top 1 [TableName] From [SecCustomTables] Where [TableName] = 'View_Inv')
	                        INSERT INTO [dbo].[SecCustomTables] ([TableName],[TableDesc],[GTableID]) VALUES ('View_Inv', N'لیست انبار',
				                        '45F5197A-AF7F-4C5E-B3FA-CCA53D5AAA5C') ";
            ExecuteCommand(sSql);
        }
    }
}
