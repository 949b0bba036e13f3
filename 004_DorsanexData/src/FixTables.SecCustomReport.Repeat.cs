/*
 * Creates the tables and stored procedures behind user-defined reports, per-user report rights and
 * parameters, the list of selectable tables, Excel export definitions and per-form code hooks,
 * then seeds the table list. Each string is sent to the database as its own batch through
 * ExecuteCommand, so every CREATE PROCEDURE starts its own batch, as T-SQL requires.
 * Alter_SecCustomReport creates SecCustomTables, and Fill_Tables inserts into it, so Fill_Tables
 * must run after it. The CREATE statements have no existence checks, while the seed inserts check
 * for an existing TableName first. The methods share no C# state; they are linked only through the
 * tables and procedures they create.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates two independent tables in two separate batches. The second batch runs only after
        /// the first call has returned.
        /// </summary>
        private void Create_SecCustomFormsCodeANDQuery()
        {
            // The key has no DEFAULT, so every insert must supply GCustomFormsCodeID itself. Each
            // event column holds an nvarchar(max) script and may be NULL. CREATE TABLE raises an
            // error if the table already exists.
            var sqlCreateSecCustomFormsCode = @"	CREATE TABLE [dbo].[SecCustomFormsCode](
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
            ExecuteCommand(sqlCreateSecCustomFormsCode);
            // Unlike SecCustomFormsCode, the key here defaults to newid(), so an insert may leave
            // GQueryID out. Every other column is nullable.
            var cmdCrateQuery = @"CREATE TABLE [dbo].[Query](
	[GQueryID] [uniqueidentifier] ROWGUIDCOL PRIMARY KEY DEFAULT (newid()) NOT NULL,
	[GFormID] [uniqueidentifier] NULL,
	[Type] [tinyint] NULL,
	[Query] [nvarchar](max) NULL,
	[qType] [tinyint] NULL)";
            ExecuteCommand(cmdCrateQuery);
        }

        /// <summary>
        /// Creates the report, report-detail, report-parameter and selectable-table tables, then
        /// one stored procedure per operation on each. Every statement is its own ExecuteCommand
        /// call because CREATE PROCEDURE must be the first statement in a batch. No foreign keys
        /// are declared, so removing a report does not cascade: callers remove details and
        /// parameters through the ...BySecCustomReportId procedures.
        /// </summary>
        private void Alter_SecCustomReport()
        {
            // All connection fields and SqlQuery are NOT NULL, so inserts must pass values for
            // them. ReportFileDoc is nullable, and neither the insert procedure nor the update
            // procedure below writes it.
            var sqlCreateSecCustomReport =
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
            ExecuteCommand(sqlCreateSecCustomReport);
            // Each row grants one user (GuCode) access to one report. The Alarm bit decides
            // whether usp_SecCustomReportSelectAllByUser returns that report for the user.
            var sqlCreateSecCustomReportDetail =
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
            ExecuteCommand(sqlCreateSecCustomReportDetail);
            // SecCustomParamTypeCode is a tinyint, so it can hold 0 to 255. The parameter select
            // procedures inner-join it to SecCustomParamType.
            var sqlCreateSecCustomReportParam =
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
            ExecuteCommand(sqlCreateSecCustomReportParam);

            // TableID is the identity clustered key, starting at 1 and stepping by 1. GTableID has
            // no DEFAULT, so the insert procedure and Fill_Tables each supply it. GCompanyID is
            // nullable and is never set by the procedures below.
            var sqlCreateSecCustomTables =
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
            ExecuteCommand(sqlCreateSecCustomTables);

            // Deletes only the report row. Its detail and parameter rows stay in place until the
            // matching ...DeleteBySecCustomReportId procedures are called.
            var sqpCreateSpSecCustomReportDelete =
@"CREATE PROCEDURE [dbo].[usp_SecCustomReportDelete] (
	@SecCustomReportId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[SecCustomReport]
WHERE
	[SecCustomReportId] = @SecCustomReportId";
            ExecuteCommand(sqpCreateSpSecCustomReportDelete);

            var sqlCreateSpSecCustomReportDetailDelete =
@"CREATE PROCEDURE [dbo].[usp_SecCustomReportDetailDelete] (
	@SecCustomReportDetailId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[SecCustomReportDetail]
WHERE
	[SecCustomReportDetailId] = @SecCustomReportDetailId";
            ExecuteCommand(sqlCreateSpSecCustomReportDetailDelete);

            // Removes every user grant of one report in a single statement. A report id that has
            // no rows deletes nothing and raises no error.
            var sqlCreateSpSecCustomReportDetailDeleteBySecCustomReportId =
@"CREATE PROCEDURE [dbo].[usp_SecCustomReportDetailDeleteBySecCustomReportId] (
	@SecCustomReportId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[SecCustomReportDetail]
WHERE
	[SecCustomReportId] = @SecCustomReportId";
            ExecuteCommand(sqlCreateSpSecCustomReportDetailDeleteBySecCustomReportId);

           // The new key is generated inside the procedure with NEWID() and returned as a one-row,
           // one-column result set. With SET NOCOUNT ON, that result set is the only thing the
           // caller receives.
           var sqpCreateSpSecCustomReportDetailInsert =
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
            ExecuteCommand(sqpCreateSpSecCustomReportDetailInsert);

            // The inner join with TUA_User leaves out detail rows whose GuCode has no matching
            // user, and it adds the user's uName for display.
            var sqpCreateSpSecCustomReportDetailSelectBySecCustomReportId =
@"CREATE PROCEDURE [dbo].[usp_SecCustomReportDetailSelectBySecCustomReportId] (
	@SecCustomReportId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.SecCustomReportDetail.SecCustomReportDetailId, dbo.SecCustomReportDetail.SecCustomReportId, dbo.SecCustomReportDetail.GuCode,
       dbo.SecCustomReportDetail.Alarm, dbo.TUA_User.uName
FROM  dbo.SecCustomReportDetail INNER JOIN dbo.TUA_User ON dbo.SecCustomReportDetail.GuCode = dbo.TUA_User.GuCode
WHERE [SecCustomReportId] = @SecCustomReportId";
            ExecuteCommand(sqpCreateSpSecCustomReportDetailSelectBySecCustomReportId);

            // Returns the generated SecCustomReportId in the same one-row result form as the
            // detail insert. ReportFileDoc is not among the inserted columns, so it is NULL after
            // an insert.
            var sqlCreateSpSecCustomReportInsert =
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
            ExecuteCommand(sqlCreateSpSecCustomReportInsert);

            var sqlCreateSpSecCustomReportParamDelete =
@"CREATE PROCEDURE [dbo].[usp_SecCustomReportParamDelete] (
	@SecCustomReportParamId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[SecCustomReportParam]
WHERE
	[SecCustomReportParamId] = @SecCustomReportParamId";
            ExecuteCommand(sqlCreateSpSecCustomReportParamDelete);

            // Removes all parameters of one report, so they can be cleared in one call when the
            // report is deleted or its parameters are rewritten.
            var sqlCreateSpSecCustomReportParamDeleteBySecCustomReportId =
@"CREATE PROCEDURE [dbo].[usp_SecCustomReportParamDeleteBySecCustomReportId] (
	@SecCustomReportId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[SecCustomReportParam]
WHERE
	[SecCustomReportId] = @SecCustomReportId";
            ExecuteCommand(sqlCreateSpSecCustomReportParamDeleteBySecCustomReportId);

            // SQL Server silently cuts values longer than 50 characters in ParamName and
            // ParamValue to the nvarchar(50) parameter length before the insert runs.
            var sqlCreateSpSecCustomReportParamInsert =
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
            ExecuteCommand(sqlCreateSpSecCustomReportParamInsert);

            // The inner join with SecCustomParamType adds the type title. A parameter whose type
            // code has no row in that table is not returned.
            var sqlCreateSpSecCustomReportParamSelect =
@"CREATE PROCEDURE [dbo].[usp_SecCustomReportParamSelect] (
	@SecCustomReportParamId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.SecCustomReportParam.SecCustomReportParamId, dbo.SecCustomReportParam.SecCustomReportId, dbo.SecCustomReportParam.ParamName,
       dbo.SecCustomReportParam.SecCustomParamTypeCode, dbo.SecCustomReportParam.ParamValue, dbo.SecCustomParamType.SecCustomParamTypeTitle
FROM   dbo.SecCustomReportParam INNER JOIN dbo.SecCustomParamType ON dbo.SecCustomReportParam.SecCustomParamTypeCode = dbo.SecCustomParamType.SecCustomParamTypeCode
WHERE [SecCustomReportParamId] = @SecCustomReportParamId";
            ExecuteCommand(sqlCreateSpSecCustomReportParamSelect);

            // Same join as the single-parameter select, filtered by report. This returns every
            // typed parameter of one report, for example three rows for a report with three
            // parameters.
            var sqlCreateSpSecCustomReportParamSelectBySecCustomReportId =
@"CREATE PROCEDURE [dbo].[usp_SecCustomReportParamSelectBySecCustomReportId] (
	@SecCustomReportId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.SecCustomReportParam.SecCustomReportParamId, dbo.SecCustomReportParam.SecCustomReportId, dbo.SecCustomReportParam.ParamName,
       dbo.SecCustomReportParam.SecCustomParamTypeCode, dbo.SecCustomReportParam.ParamValue, dbo.SecCustomParamType.SecCustomParamTypeTitle
FROM   dbo.SecCustomReportParam INNER JOIN dbo.SecCustomParamType ON dbo.SecCustomReportParam.SecCustomParamTypeCode = dbo.SecCustomParamType.SecCustomParamTypeCode
WHERE [SecCustomReportId] = @SecCustomReportId";
            ExecuteCommand(sqlCreateSpSecCustomReportParamSelectBySecCustomReportId);

            // Every column except the key is overwritten, including SecCustomReportId, so a
            // parameter can be moved to another report. An unknown id updates no rows.
            var sqlCreateSpSecCustomReportParamUpdate =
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
            ExecuteCommand(sqlCreateSpSecCustomReportParamUpdate);

            // Returns ReportFileDoc together with the fields that the insert and update procedures
            // maintain.
            var sqlCreateSpSecCustomReportSelect =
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
            ExecuteCommand(sqlCreateSpSecCustomReportSelect);

            var sqlCreateSpSecCustomReportSelectAll =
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
            ExecuteCommand(sqlCreateSpSecCustomReportSelectAll);

            // Returns a report once for every detail row that matches the user with Alarm = 1. For
            // example, a user granted two reports with Alarm set on both gets two rows. A grant
            // with Alarm = 0 returns nothing.
            var sqlCreateSpSecCustomReportSelectAllByUser =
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
            ExecuteCommand(sqlCreateSpSecCustomReportSelectAllByUser);


            // Overwrites the connection fields and query together. ReportFileDoc is left as it
            // was.
            var sqlCreateSpSecCustomReportUpdate =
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
            ExecuteCommand(sqlCreateSpSecCustomReportUpdate);


            // Rows are addressed by GTableID, not by the identity TableID, in this procedure and
            // in the select and update procedures.
            var sqlCreateSpSecCustomTablesDelete =
@"CREATE PROCEDURE [dbo].[usp_SecCustomTablesDelete] (
	@GTableID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[SecCustomTables]
WHERE
	[GTableID] = @GTableID";
            ExecuteCommand(sqlCreateSpSecCustomTablesDelete);

            // TableID is filled by IDENTITY and GTableID by NEWID(). The procedure returns only
            // GTableID, and GCompanyID stays NULL.
            var sqlCreateSpSecCustomTablesInsert =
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
            ExecuteCommand(sqlCreateSpSecCustomTablesInsert);

            // TableID and GCompanyID are not among the returned columns. Callers work only with
            // GTableID, TableName and TableDesc.
            var sqlCreateSpSecCustomTablesSelect =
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
            ExecuteCommand(sqlCreateSpSecCustomTablesSelect);

            var sqlCreateSpSecCustomTablesSelectAll =
@"CREATE PROCEDURE [dbo].[usp_SecCustomTablesSelectAll] AS
SET NOCOUNT ON
SELECT
	[GTableID],
	[TableName],
	[TableDesc]
FROM
	[SecCustomTables]";
            ExecuteCommand(sqlCreateSpSecCustomTablesSelectAll);

            var sqlCreateSpSecCustomTablesUpdate =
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
            ExecuteCommand(sqlCreateSpSecCustomTablesUpdate);
        }

        /// <summary>
        /// Adds one row per view to SecCustomTables. Each insert first checks TableName, so running
        /// the method again adds no duplicates. The SecCustomTables table must already exist.
        /// </summary>
        private void Fill_Tables()
        {
            // Each GTableID is a fixed literal rather than NEWID(), so the seeded rows have the
            // same GTableID in every database. The Unicode N prefix keeps the Persian description
            // intact in the nvarchar column.
            var sqlInsertSecCustomTables1 =
                @"if NOT Exists (Select Top 1 [TableName] From [SecCustomTables] Where [TableName] = 'View_KalaServiceWithGroup')
                            INSERT INTO [dbo].[SecCustomTables] ([TableName],[TableDesc],[GTableID])
                                    VALUES ('View_KalaServiceWithGroup', N'لیست کالاها',
                                                '9B847022-9EE3-4420-B63E-70957BE67958')";
            ExecuteCommand(sqlInsertSecCustomTables1);
            var sqlInsertSecCustomTables2 =
                @"if NOT Exists (Select Top 1 [TableName] From [SecCustomTables] Where [TableName] = 'View_Customer')
                            INSERT INTO [dbo].[SecCustomTables] ([TableName],[TableDesc],[GTableID])
                                    VALUES ('View_Customer', N'لیست مشتریان',
                                                '8FDA435D-C2D7-4BD2-8ADB-7EFEFA829330')";
            ExecuteCommand(sqlInsertSecCustomTables2);
            // Same guarded insert pattern. The existence test matches only TableName, so an
            // existing row with a different description or GTableID is left unchanged.
            var sqlInsertSecCustomTables3 =
                @"if NOT Exists (Select Top 1 [TableName] From [SecCustomTables] Where [TableName] = 'View_Employ')
	                         INSERT INTO [dbo].[SecCustomTables] ([TableName],[TableDesc],[GTableID])
                                    VALUES ('View_Employ', N'لیست پرسنل',
				                            'A30AE0EC-B62F-46F8-A5EE-ABA16C183E74') ";
            ExecuteCommand(sqlInsertSecCustomTables3);
            var sqlInsertSecCustomTables4 =
                @"if NOT Exists (Select Top 1 [TableName] From [SecCustomTables] Where [TableName] = 'View_CenterProjects')
	                        INSERT INTO [dbo].[SecCustomTables] ([TableName],[TableDesc],[GTableID]) VALUES ('View_CenterProjects', N'لیست مراکز/پروژه',
				                    '15FBAEFE-2667-45BC-B07D-15E7DAC6EC91') ";
            ExecuteCommand(sqlInsertSecCustomTables4);

            // The last seeded row. Rows added later through usp_SecCustomTablesInsert get
            // generated GTableIDs and identity values after these rows.
            var sqlInsertSecCustomTables5 =
                @"if NOT Exists (Select Top 1 [TableName] From [SecCustomTables] Where [TableName] = 'View_Inv')
	                        INSERT INTO [dbo].[SecCustomTables] ([TableName],[TableDesc],[GTableID]) VALUES ('View_Inv', N'لیست انبار',
				                        '45F5197A-AF7F-4C5E-B3FA-CCA53D5AAA5C') ";
            ExecuteCommand(sqlInsertSecCustomTables5);
        }

        /// <summary>
        /// Creates the Excel definition table, its user-mapping table and the procedures that read
        /// and write them. Definitions are given to users only through SecCustomExcelToUser rows;
        /// the ...ByUser procedures inner-join that table.
        /// </summary>
        private void Alter_SecCustomExcel()
        {
            // ExcelCode allows at most 5 characters, and OrderBy sets the order in which every
            // select procedure below returns rows. GFormID is required, unlike in the forms-code
            // and query tables.
            var sqlCreateSecCustomExcel =
                @"CREATE TABLE [dbo].[SecCustomExcel](
	[GExcelID] [uniqueidentifier] ROWGUIDCOL PRIMARY KEY DEFAULT (newid()) NOT NULL,
	[ExcelCode] [nvarchar](5) NULL,
	[ExcelTitle] [nvarchar](50) NULL,
	[ExcelPersianTitle] [nvarchar](50) NULL,
	[GFormID] [uniqueidentifier] NOT NULL,
	[OrderBy] [int] NULL
)";
            ExecuteCommand(sqlCreateSecCustomExcel);
            // One row links one Excel definition to one user. No unique constraint stops the same
            // pair from being added twice.
            var sqlCreateSecCustomExcelToUser = @"CREATE TABLE [dbo].[SecCustomExcelToUser](
	[GExcelToUserID] [uniqueidentifier] ROWGUIDCOL PRIMARY KEY DEFAULT (newid()) NOT NULL,
	[GExcelID] [uniqueidentifier] NOT NULL,
	[GUserID] [uniqueidentifier] NOT NULL
)";
            ExecuteCommand(sqlCreateSecCustomExcelToUser);

            // Overwrites every column except the key, so a definition can be moved to another
            // form. An unknown GExcelID changes nothing.
            var sqlUpdateSecCustomExcel = @"CREATE PROCEDURE [dbo].[usp_SecCustomExcelUpdate] (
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
            ExecuteCommand(sqlUpdateSecCustomExcel);
            // SQL Server cuts an ExcelCode longer than 5 characters to the nvarchar(5) parameter
            // length before the insert. The generated GExcelID is returned as a single-row result.
            var sqlInsertSecCustomExcel =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomExcelInsert] (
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
            ExecuteCommand(sqlInsertSecCustomExcel);

            // The left join keeps definitions whose form does not exist. FormName then falls back
            // to ExcelPersianTitle through isnull.
            var sqlSelectSecCustomExcel =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomExcelSelect] (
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
            ExecuteCommand(sqlSelectSecCustomExcel);


            var sqlSelectAllSecCustomExcel =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomExcelSelectAll] AS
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
            ExecuteCommand(sqlSelectAllSecCustomExcel);


            // The inner join with SecCustomExcelToUser returns only definitions mapped to the
            // user. The user id is matched against GUserID, although the procedure's parameter is
            // named @GuCode.
            var sqlSelectAllSecCustomByUser =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomExcelSelectAllByUser]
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
            ExecuteCommand(sqlSelectAllSecCustomByUser);

            // Both deletes run in one procedure call. A definition and all of its user mappings
            // are removed together, so no mapping is left pointing at a missing GExcelID.
            var sqlDeleteSecCustomExcel =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomExcelDelete] (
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
            ExecuteCommand(sqlDeleteSecCustomExcel);
            // Narrows the by-user query to one form. Both conditions must hold: for example, a
            // definition mapped to the user but tied to another form is not returned.
            var sqlSelectAllByUserAndForm =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomExcelSelectAllByUserAndForm]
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
            ExecuteCommand(sqlSelectAllByUserAndForm);
            // Returns every definition of one form, for all users, ordered by OrderBy. No
            // user-mapping join is involved.
            var sqlSelectByFormId =
                @"CREATE PROCEDURE [dbo].[usp_SecCustomExcelSelectByGFormId]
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
            ExecuteCommand(sqlSelectByFormId);
        }
    }
}
