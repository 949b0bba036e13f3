/*
 * Creates the SQL Server schema objects for the Pymankar feature: tables, `newid()` defaults,
 * views and stored procedures, each built from a literal T-SQL string and sent to `ExecuteCommand`
 * one statement at a time. Each private method covers one table and the objects that depend on it,
 * in a fixed order. The table comes first, then its GUID default, then views and procedures that
 * name its columns. Tables are linked only by GUID columns such as `GPersonID`,
 * `GPymankarStatementID` and `GPersonToPymankarID`, and none of the DDL here declares a foreign
 * key. Several procedures and one view are first created with a placeholder body and then replaced
 * through ALTER.
 */
namespace DORSANEX.IndustrialAcc
{
    public partial class FixTables
    {
        /// <summary>
        /// Builds `PersonToPymankar`, which tags a person GUID with a `PersonToPymankarType` code,
        /// and a view that resolves the person's code and name. The table needs no lookup objects
        /// of its own, but the view requires `tblEmploy` and `tblCustomer` to exist already,
        /// because SQL Server resolves a view's tables when it is created.
        /// </summary>
        private void PersonToPymankar()
        {
            string CommandText = @"CREATE TABLE [dbo].[PersonToPymankar](
	[GPersonToPymankarID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[PersonToPymankarType] [tinyint] NOT NULL,
	[GPersonID] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_PersonToPymankar] PRIMARY KEY CLUSTERED 
(
	[GPersonToPymankarID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(CommandText);

            // The default lets inserts omit the key and still get a fresh GUID; it must run after
            // the CREATE TABLE, because it names that table.
            CommandText = @"ALTER TABLE [dbo].[PersonToPymankar] ADD  CONSTRAINT [DF_PersonToPymankar_GPersonToPymankarID]  DEFAULT (newid()) FOR [GPersonToPymankarID]";
            ExecuteCommand(CommandText);

            // Type 1 rows take their code and name from `tblEmploy`, and type 2 rows take them
            // from `tblCustomer`. Rows with any other type value, or whose `GPersonID` has no
            // match in the chosen table, do not appear. For employees the name is `empName` plus a
            // space plus `empFamily`; under SQL Server's default null-concatenation setting, a
            // NULL in either part makes the whole name NULL.
            CommandText = @"CREATE VIEW [dbo].[View_PersonToPymankar]
              AS
     SELECT GPersonToPymankarID, GPersonID, PersonToPymankarType, PersonCode, PersonName
     FROM (SELECT  PersonToPymankar_2.GPersonToPymankarID, PersonToPymankar_2.GPersonID, PersonToPymankar_2.PersonToPymankarType, 
          dbo.tblEmploy.empCode AS PersonCode, dbo.tblEmploy.empName + ' ' + dbo.tblEmploy.empFamily AS PersonName
    FROM  dbo.PersonToPymankar AS PersonToPymankar_2 INNER JOIN
          dbo.tblEmploy ON PersonToPymankar_2.GPersonID = dbo.tblEmploy.GempID
    WHERE (PersonToPymankar_2.PersonToPymankarType = 1)
    UNION ALL
    SELECT  PersonToPymankar_1.GPersonToPymankarID, PersonToPymankar_1.GPersonID, PersonToPymankar_1.PersonToPymankarType, 
            dbo.tblCustomer.CustNo AS PersonCode, dbo.tblCustomer.CustName AS PersonName
    FROM    dbo.PersonToPymankar AS PersonToPymankar_1 INNER JOIN
            dbo.tblCustomer ON PersonToPymankar_1.GPersonID = dbo.tblCustomer.GCustomerID
    WHERE  (PersonToPymankar_1.PersonToPymankarType = 2)) AS PersonToPymankar";
            ExecuteCommand(CommandText);
        }

        /// <summary>
        /// Creates the statement header table and its delete and update procedures. Dates and
        /// date-like fields are stored as 10-character strings rather than date types.
        /// `LastUpdatedDate` is `nchar(10)`, so shorter values come back right-padded with spaces.
        /// </summary>
        private void PymankarStatement()
        {
            string cmdText = @"CREATE TABLE [dbo].[PymankarStatement](
	[GPymankarStatementID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[PymankarStatmentNo] [nvarchar](10) NOT NULL,
	[PSTitle] [nvarchar](100) NOT NULL,
	[FromDate] [nvarchar](10) NOT NULL,
	[ToDate] [nvarchar](10) NOT NULL,
	[CreatedDate] [nvarchar](10) NOT NULL,
	[GCreatedBy] [uniqueidentifier] NOT NULL,
	[LastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nchar](10) NULL,
 CONSTRAINT [PK_PymankarStatement] PRIMARY KEY CLUSTERED 
(
	[GPymankarStatementID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmdText);

            cmdText = @"ALTER TABLE [dbo].[PymankarStatement] ADD  CONSTRAINT [DF_PymankarStatement_GPymankarStatementID]  DEFAULT (newid()) FOR [GPymankarStatementID]";
            ExecuteCommand(cmdText);

            // Removes only the header row. Detail rows in `PymankarStatmentDetail` and link rows
            // in `PymankarToPymankarStatement` that carry the same `GPymankarStatementID` stay in
            // place, because nothing here cascades to them.
            cmdText = @"CREATE PROCEDURE [dbo].[usp_PymankarStatementDelete] 
(
	@GPymankarStatementID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[PymankarStatement]
WHERE
	[GPymankarStatementID] = @GPymankarStatementID";
            ExecuteCommand(cmdText);

            // A throwaway body so the procedure exists; the ALTER that follows requires an
            // existing procedure and supplies the real definition.
            cmdText = @"CREATE PROCEDURE [dbo].[usp_PymankarStatementUpdate] AS
SELECT * FROM [PymankarStatement]";
            ExecuteCommand(cmdText);

            // Every column is overwritten, including `GCreatedBy` and `CreatedDate`, so callers
            // must pass the stored values back to keep them. If no row has the given
            // `GPymankarStatementID`, nothing changes and no error is raised.
            cmdText = @"ALTER PROCEDURE [dbo].[usp_PymankarStatementUpdate]
(
	@GPymankarStatementID uniqueidentifier,
    @PymankarStatmentNo nvarchar(10),
	@PSTitle nvarchar(100),
	@FromDate nvarchar(10),
	@ToDate nvarchar(10),
	@CreatedDate nvarchar(10),
	@GCreatedBy uniqueidentifier,
	@LastUpdatedBy uniqueidentifier,
    @LastUpdatedDate nvarchar(10)
)
AS

UPDATE
	[PymankarStatement]
SET
	[PymankarStatmentNo] = @PymankarStatmentNo,
	[PSTitle] = @PSTitle,
	[FromDate] = @FromDate,
	[ToDate] = @ToDate,
	[CreatedDate] = @CreatedDate,
	[GCreatedBy] = @GCreatedBy,
	[LastUpdatedBy] = @LastUpdatedBy,
	[LastUpdatedDate] = @LastUpdatedDate
WHERE [GPymankarStatementID] = @GPymankarStatementID";
            ExecuteCommand(cmdText);
        }

        /// <summary>
        /// Detail lines of a statement, one row per service GUID and price, grouped by
        /// `GPymankarStatementID`. Nothing prevents two lines for the same service on one
        /// statement.
        /// </summary>
        private void PymankarStatmentDetail()
        {
            // `Price` is `decimal(18, 0)`, so it has no fractional part. A value of 12.5 passed in
            // is rounded to 13 when stored.
            string cmdText = @"CREATE TABLE [dbo].[PymankarStatmentDetail](
	[GPymankarStatmentDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GPymankarStatementID] [uniqueidentifier] NOT NULL,
	[GServiceID] [uniqueidentifier] NOT NULL,
	[Price] [decimal](18, 0) NOT NULL,
 CONSTRAINT [PK_PymankarStatmentDetail] PRIMARY KEY CLUSTERED 
(
	[GPymankarStatmentDetailID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmdText);

            cmdText = @"ALTER TABLE [dbo].[PymankarStatmentDetail] ADD  CONSTRAINT [DF_PymankarStatmentDetail_GPymankarStatmentDetailID]  DEFAULT (newid()) FOR [GPymankarStatmentDetailID]";
            ExecuteCommand(cmdText);
        }

        /// <summary>
        /// A link table pairing statements with `PersonToPymankar` rows, which allows many-to-many
        /// associations. It has no unique constraint on the pair, so the same statement and person
        /// link can be stored twice under different keys.
        /// </summary>
        private void PymankarToPymankarStatement()
        {
            string cmdText = @"CREATE TABLE [dbo].[PymankarToPymankarStatement](
	[GPymankarToPymankarStatemantID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GPymankarStatementID] [uniqueidentifier] NOT NULL,
	[GPersonToPymankarID] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_PymankarToPymankarStatement] PRIMARY KEY CLUSTERED 
(
	[GPymankarToPymankarStatemantID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmdText);

            cmdText = @"ALTER TABLE [dbo].[PymankarToPymankarStatement] ADD  CONSTRAINT [DF_PymankarToPymankarStatement_GPymankarToPymankarStatemantID]  DEFAULT (newid()) FOR [GPymankarToPymankarStatemantID]";
            ExecuteCommand(cmdText);
        }

        /// <summary>
        /// Creates the settings table that maps four account roles to an account GUID and three
        /// sub-detail GUIDs each (slots 4, 5 and 6). It also creates delete, insert and select-all
        /// procedures for it. All mapping columns accept NULL, so a setting can be saved partly
        /// filled.
        /// </summary>
        private void PeymankarSanadSetting()
        {
            // The clustered key is the int identity, but the procedures find and return rows by
            // the separate `GPeymankarSanadSettingId` GUID. The identity value is only exposed
            // through the select-all result.
            string cmdText = @"CREATE TABLE [dbo].[PeymankarSanadSetting](
	[PeymankarSanadSettingId] [int] IDENTITY(1,1) NOT NULL,
	[GPeymankarSanadSettingId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GAbsMaterialAccId] [uniqueidentifier] NULL,
	[GAbsMaterialSubDetailId4] [uniqueidentifier] NULL,
	[GAbsMaterialSubDetailId5] [uniqueidentifier] NULL,
	[GAbsMaterialSubDetailId6] [uniqueidentifier] NULL,
	[GAbsPaymentAccId] [uniqueidentifier] NULL,
	[GAbsPaymentSubDetailId4] [uniqueidentifier] NULL,
	[GAbsPaymentSubDetailId5] [uniqueidentifier] NULL,
	[GAbsPaymentSubDetailId6] [uniqueidentifier] NULL,
	[GIngCostAccId] [uniqueidentifier] NULL,
	[GIngCostSubDetailId4] [uniqueidentifier] NULL,
	[GIngCostSubDetailId5] [uniqueidentifier] NULL,
	[GIngCostSubDetailId6] [uniqueidentifier] NULL,
	[GAbsPaymankarAccId] [uniqueidentifier] NULL,
	[GAbsPaymankarSubDetailId4] [uniqueidentifier] NULL,
	[GAbsPaymankarSubDetailId5] [uniqueidentifier] NULL,
	[GAbsPaymankarSubDetailId6] [uniqueidentifier] NULL,
 CONSTRAINT [PK_PeymankarSanadSetting] PRIMARY KEY CLUSTERED 
(
	[PeymankarSanadSettingId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmdText);

            cmdText = @"ALTER TABLE [dbo].[PeymankarSanadSetting] ADD  CONSTRAINT [DF_PeymankarSanadSetting_GPeymankarSanadSettingId]  DEFAULT (newid()) FOR [GPeymankarSanadSettingId]";
            ExecuteCommand(cmdText);

            cmdText = @"CREATE PROCEDURE [dbo].[usp_PeymankarSanadSettingDelete] 
(
	@GPeymankarSanadSettingId uniqueidentifier
)
AS
DELETE FROM PeymankarSanadSetting WHERE [GPeymankarSanadSettingId] = @GPeymankarSanadSettingId";
            ExecuteCommand(cmdText);

            // The GUID is generated inside the procedure instead of relying on the column default,
            // so it can be returned through the final SELECT as a one-row result. `GCompanyID` is
            // not a parameter, so rows inserted this way leave it NULL.
            cmdText = @"CREATE PROCEDURE [dbo].[usp_PeymankarSanadSettingInsert] 
(
	@GIngCostAccId uniqueidentifier,
	@GIngCostSubDetailId4 uniqueidentifier,
	@GIngCostSubDetailId5 uniqueidentifier,
	@GIngCostSubDetailId6 uniqueidentifier,
	@GAbsMaterialAccId uniqueidentifier,
	@GAbsMaterialSubDetailId4 uniqueidentifier,
	@GAbsMaterialSubDetailId5 uniqueidentifier,
	@GAbsMaterialSubDetailId6 uniqueidentifier,
	@GAbsPaymentAccId uniqueidentifier,
	@GAbsPaymentSubDetailId4 uniqueidentifier,
	@GAbsPaymentSubDetailId5 uniqueidentifier,
	@GAbsPaymentSubDetailId6 uniqueidentifier,
	@GAbsPaymankarAccId	uniqueidentifier,
	@GAbsPaymankarSubDetailId4	uniqueidentifier,
	@GAbsPaymankarSubDetailId5	uniqueidentifier,
	@GAbsPaymankarSubDetailId6	uniqueidentifier
)
AS

SET NOCOUNT ON

DECLARE @GPeymankarSanadSettingId uniqueidentifier
SET @GPeymankarSanadSettingId = NEWID()

INSERT INTO [PeymankarSanadSetting] (
	[GPeymankarSanadSettingId],
    [GIngCostAccId],
    [GIngCostSubDetailId4],
    [GIngCostSubDetailId5],
    [GIngCostSubDetailId6],
    [GAbsMaterialAccId],
    [GAbsMaterialSubDetailId4],
    [GAbsMaterialSubDetailId5],
    [GAbsMaterialSubDetailId6],
    [GAbsPaymentAccId],
    [GAbsPaymentSubDetailId4],
    [GAbsPaymentSubDetailId5],
    [GAbsPaymentSubDetailId6],
	[GAbsPaymankarAccId],
	[GAbsPaymankarSubDetailId4],
	[GAbsPaymankarSubDetailId5],
	[GAbsPaymankarSubDetailId6]
) VALUES (
	@GPeymankarSanadSettingId,
    @GIngCostAccId,
    @GIngCostSubDetailId4,
    @GIngCostSubDetailId5,
    @GIngCostSubDetailId6,
    @GAbsMaterialAccId,
    @GAbsMaterialSubDetailId4,
    @GAbsMaterialSubDetailId5,
    @GAbsMaterialSubDetailId6,
    @GAbsPaymentAccId,
    @GAbsPaymentSubDetailId4,
    @GAbsPaymentSubDetailId5,
    @GAbsPaymentSubDetailId6,
	@GAbsPaymankarAccId,
	@GAbsPaymankarSubDetailId4,
	@GAbsPaymankarSubDetailId5,
	@GAbsPaymankarSubDetailId6
)

SELECT @GPeymankarSanadSettingId AS GPeymankarSanadSettingId";
            ExecuteCommand(cmdText);

            // Returns every setting with each stored GUID beside its readable code. Codes come
            // from `tblCoding` (joined four times under different aliases) and `tblSubDetailGroup`
            // (joined twelve times). All joins are LEFT OUTER, so a NULL or unmatched GUID yields
            // a NULL code without dropping the setting. Each setting produces one row only while
            // every looked-up ID matches at most one row. `GCompanyID` is not returned.
            cmdText = @"CREATE PROCEDURE [dbo].[usp_PeymankarSanadSettingSelectAll] AS

SET NOCOUNT ON

SELECT Pss.PeymankarSanadSettingId, Pss.GPeymankarSanadSettingId, Pss.GIngCostAccId, Pss.GIngCostSubDetailId4, Pss.GIngCostSubDetailId5, 
	Pss.GIngCostSubDetailId6, Pss.GAbsMaterialAccId, Pss.GAbsMaterialSubDetailId4, Pss.GAbsMaterialSubDetailId5, Pss.GAbsMaterialSubDetailId6, 
	Pss.GAbsPaymentAccId, Pss.GAbsPaymentSubDetailId4, Pss.GAbsPaymentSubDetailId5, Pss.GAbsPaymentSubDetailId6, tblCoding_4.AccCode AS IngCostAccCode, 
	tblCoding_1.AccCode AS AbsMaterialAccCode, tblCoding_2.AccCode AS AbsPaymentAccCode, tblSubDetailGroup_1.SubDetailCode AS IngCostSubDetailCode4, 
    tblSubDetailGroup_12.SubDetailCode AS IngCostSubDetailCode5, tblSubDetailGroup_2.SubDetailCode AS IngCostSubDetailCode6, 
	tblSubDetailGroup_3.SubDetailCode AS AbsMaterialSubDetailCode4, tblSubDetailGroup_4.SubDetailCode AS AbsMaterialSubDetailCode5, 
    tblSubDetailGroup_5.SubDetailCode AS AbsMaterialSubDetailCode6, tblSubDetailGroup_6.SubDetailCode AS AbsPaymentSubDetailCode4, 
    tblSubDetailGroup_7.SubDetailCode AS AbsPaymentSubDetailCode5, tblSubDetailGroup_8.SubDetailCode AS AbsPaymentSubDetailCode6, 
    Pss.GAbsPaymankarAccId, dbo.tblCoding.AccCode AS AbsPaymankarAccCode, Pss.GAbsPaymankarSubDetailId4, 
    dbo.tblSubDetailGroup.SubDetailCode AS AbsPaymankarSubDetailCode4, Pss.GAbsPaymankarSubDetailId5, Pss.GAbsPaymankarSubDetailId6, 
    tblSubDetailGroup_13.SubDetailCode AS AbsPaymankarSubDetailCode5, tblSubDetailGroup_14.SubDetailCode AS AbsPaymankarSubDetailCode6
FROM  dbo.PeymankarSanadSetting AS Pss LEFT OUTER JOIN 
	dbo.tblSubDetailGroup AS tblSubDetailGroup_8 ON tblSubDetailGroup_8.GSubDetailID = Pss.GAbsPaymentSubDetailId6 LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS tblSubDetailGroup_14 ON tblSubDetailGroup_14.GSubDetailID = Pss.GAbsPaymankarSubDetailId6 LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS tblSubDetailGroup_13 ON Pss.GAbsPaymankarSubDetailId5 = tblSubDetailGroup_13.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup ON Pss.GAbsPaymankarSubDetailId4 = dbo.tblSubDetailGroup.GSubDetailID LEFT OUTER JOIN
    dbo.tblCoding ON Pss.GAbsPaymankarAccId = dbo.tblCoding.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS tblSubDetailGroup_2 ON Pss.GIngCostSubDetailId6 = tblSubDetailGroup_2.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS tblSubDetailGroup_3 ON Pss.GAbsMaterialSubDetailId4 = tblSubDetailGroup_3.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS tblSubDetailGroup_12 ON Pss.GIngCostSubDetailId5 = tblSubDetailGroup_12.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS tblSubDetailGroup_7 ON Pss.GAbsPaymentSubDetailId5 = tblSubDetailGroup_7.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS tblSubDetailGroup_6 ON Pss.GAbsPaymentSubDetailId4 = tblSubDetailGroup_6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS tblSubDetailGroup_5 ON Pss.GAbsMaterialSubDetailId6 = tblSubDetailGroup_5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS tblSubDetailGroup_4 ON Pss.GAbsMaterialSubDetailId5 = tblSubDetailGroup_4.GSubDetailID LEFT OUTER JOIN
    dbo.tblCoding AS tblCoding_2 ON Pss.GAbsPaymentAccId = tblCoding_2.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS tblCoding_1 ON Pss.GAbsMaterialAccId = tblCoding_1.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS tblCoding_4 ON Pss.GIngCostAccId = tblCoding_4.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS tblSubDetailGroup_1 ON Pss.GIngCostSubDetailId4 = tblSubDetailGroup_1.GSubDetailID";
            ExecuteCommand(cmdText);
        }

        /// <summary>
        /// Creates the table that records goods sent to a person, along with its view and its
        /// delete, insert and update procedures. The statements run in a required order. Columns
        /// are added before the view refers to them, and each placeholder procedure or view is
        /// created before it is altered.
        /// </summary>
        private void SendKalaToPymankar()
        {
            string cmdText = @"CREATE TABLE [dbo].[SendKalaToPymankar]
(
	[GSendKalaToPymankarID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[SendKalaToPymankarNo] [nvarchar](50) NOT NULL,
	[SendKalaToPymankarDate] [nvarchar](10) NOT NULL,
	[AtfNo] [nvarchar](10) NOT NULL,
	[RegTime] [nvarchar](10) NOT NULL,
	[GPersonID] [uniqueidentifier] NOT NULL,
	[PersonToPymankarType] [tinyint] NOT NULL,
	[GFormulaID] [uniqueidentifier] NULL,
	[Quantity] [decimal](20, 8) NOT NULL,
	[GProductionOrderID] [uniqueidentifier] NULL,
	[CreatedBy] [uniqueidentifier] NOT NULL,
	[LastUpdatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [char](10) NOT NULL,
	[LastUpdatedDate] [char](10) NULL,
 CONSTRAINT [PK_SendKalaToPymankar_1] PRIMARY KEY CLUSTERED 
(
	[GSendKalaToPymankarID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmdText);

            cmdText = @"ALTER TABLE [dbo].[SendKalaToPymankar] ADD  CONSTRAINT [DF_SendKalaToPymankar_GSendKalaToPymankarID]  DEFAULT (newid()) FOR [GSendKalaToPymankarID]";
            ExecuteCommand(cmdText);

            // Sets `Quantity` to `decimal(20, 8)`, which keeps eight decimal places. A value such
            // as 1.123456789 is stored as 1.12345679.
            cmdText = @"ALTER TABLE SendKalaToPymankar ALTER COLUMN Quantity decimal(20, 8) NOT NULL";
            ExecuteCommand(cmdText);

            // `GInvId` and `GKalaId` have to exist before the view below is altered. Its joins and
            // its `Sktp.*` column list refer to them, and SQL Server fixes a view's `*` column
            // list when the view is created or altered.
            cmdText = @"ALTER TABLE SendKalaToPymankar ADD GInvId uniqueidentifier";
            ExecuteCommand(cmdText);

            cmdText = @"ALTER TABLE SendKalaToPymankar ADD GKalaId uniqueidentifier";
            ExecuteCommand(cmdText);

            // Attaches `MS_Description` extended properties to the four audit columns; these are
            // metadata only and do not affect the data. `sp_addextendedproperty` fails for a
            // column that already has the property.
            cmdText = @"EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'آی دی کاربر ایجاد کننده' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'SendKalaToPymankar', @level2type=N'COLUMN',@level2name=N'CreatedBy'
EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'آی دی آخرین تغییر دهنده' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'SendKalaToPymankar', @level2type=N'COLUMN',@level2name=N'LastUpdatedBy'
EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'تاریخ ایجاد' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'SendKalaToPymankar', @level2type=N'COLUMN',@level2name=N'CreatedDate'
EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'تاریخ آخرین تغییر' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'SendKalaToPymankar', @level2type=N'COLUMN',@level2name=N'LastUpdatedDate'";
            ExecuteCommand(cmdText);

            // A placeholder view so the ALTER VIEW below has an object to replace.
            cmdText = @"CREATE VIEW [dbo].[View_SendKalaToPymankar]
AS
SELECT  * FROM dbo.SendKalaToPymankar";
            ExecuteCommand(cmdText);

            // `FinancialYear` is the first four characters of `SendKalaToPymankarDate`; for a
            // value shaped `YYYY/MM/DD`, it yields `YYYY`. Both `tblCustomer` and `tblInv` are
            // INNER JOINs. Rows with a NULL or unmatched `GInvId`, or whose `GPersonID` is not a
            // customer, are hidden whatever their `PersonToPymankarType`. The formula, goods,
            // production order, order customer and user lookups are LEFT OUTER joins, so missing
            // matches only give NULLs. `OrderCustName` comes through the production order's own
            // customer.
            cmdText = @"ALTER VIEW [dbo].[View_SendKalaToPymankar]
AS
SELECT SUBSTRING(SendKalaToPymankarDate, 1, 4) AS FinancialYear, Sktp.*, Cst.CustNo AS PersonCode, Cst.CustName AS PersonName, InvCode, 
	InvName, Fm.FormulaCode, Fm.FormulaName, Kala.KalaName, Kala.vahed1, Kala.FaniNo, Kala.KalaNo, Por.OrderNo, Prc.CustName AS OrderCustName, 
	Cr.uName AS CreatedByName, Lu.uName AS LastUpdatedByName
FROM dbo.SendKalaToPymankar AS Sktp INNER JOIN dbo.tblCustomer AS Cst ON Sktp.GPersonID = Cst.GCustomerID INNER JOIN
	dbo.tblInv AS Inv ON Inv.GInvId = Sktp.GInvId LEFT OUTER JOIN 
	dbo.Formula AS Fm ON Fm.GFormulaId = Sktp.GFormulaID LEFT OUTER JOIN 
	dbo.tblKala AS Kala ON Sktp.GKalaId = Kala.GKalaID LEFT OUTER JOIN
    dbo.ProductionOrder AS Por ON Sktp.GProductionOrderId = Por.GProductionOrderId LEFT OUTER JOIN
    dbo.tblCustomer AS Prc ON Por.GCustomerID = Prc.GCustomerID LEFT OUTER JOIN
    dbo.TUA_User AS Cr ON Sktp.CreatedBy = Cr.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Lu ON Sktp.LastUpdatedBy = Lu.GuCode";
            ExecuteCommand(cmdText);

            // Deletes a single record by its GUID; a GUID that is not found deletes nothing and
            // raises no error.
            cmdText = @"CREATE PROCEDURE [dbo].[usp_SendKalaToPymankarDelete]
(
	@GSendKalaToPymankarID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[SendKalaToPymankar]
WHERE
	[GSendKalaToPymankarID] = @GSendKalaToPymankarID";
            ExecuteCommand(cmdText);

            // A placeholder so the following ALTER has a procedure to redefine.
            cmdText = @"CREATE PROCEDURE [dbo].[usp_SendKalaToPymankarInsert]
AS
SELECT * FROM [SendKalaToPymankar]";
            ExecuteCommand(cmdText);

            // The new key is generated with `NEWID()` and handed back as a one-row result named
            // `GSendKalaToPymankarID`. SET NOCOUNT ON suppresses the row-count message that would
            // otherwise come before that result. `CreatedBy`, `Quantity` and the other NOT NULL
            // columns must be supplied, or the insert fails.
            cmdText = @"ALTER PROCEDURE [dbo].[usp_SendKalaToPymankarInsert] 
(
	@SendKalaToPymankarNo nvarchar(50),
	@SendKalaToPymankarDate nvarchar(10),
	@AtfNo nvarchar(10),
	@RegTime nvarchar(10),
	@GPersonID uniqueidentifier,
	@PersonToPymankarType tinyint,
	@GFormulaID uniqueidentifier,
	@GInvId uniqueidentifier,
	@GKalaId uniqueidentifier,
	@Quantity decimal(20, 8),
	@GProductionOrderID uniqueidentifier,
	@CreatedBy uniqueidentifier,
	@LastUpdatedBy uniqueidentifier,
	@CreatedDate char(10),
	@LastUpdatedDate char(10)
)
AS

SET NOCOUNT ON

DECLARE @GSendKalaToPymankarID uniqueidentifier
SET @GSendKalaToPymankarID = NEWID()

INSERT INTO [SendKalaToPymankar] (
	[GSendKalaToPymankarID],
	[SendKalaToPymankarNo],
	[SendKalaToPymankarDate],
	[AtfNo],
	[RegTime],
	[GPersonID],
	[PersonToPymankarType],
	[GFormulaID],
	[GInvId],
	[GKalaId],
	[Quantity],
	[GProductionOrderID],
	[CreatedBy],
	[LastUpdatedBy],
	[CreatedDate],
	[LastUpdatedDate]
) VALUES (
	@GSendKalaToPymankarID,
	@SendKalaToPymankarNo,
	@SendKalaToPymankarDate,
	@AtfNo,
	@RegTime,
	@GPersonID,
	@PersonToPymankarType,
	@GFormulaID,
	@GInvId,
	@GKalaId,
	@Quantity,
	@GProductionOrderID,
	@CreatedBy,
	@LastUpdatedBy,
	@CreatedDate,
	@LastUpdatedDate
)

SELECT @GSendKalaToPymankarID AS GSendKalaToPymankarID";
            ExecuteCommand(cmdText);

            cmdText = @"CREATE PROCEDURE [dbo].[usp_SendKalaToPymankarUpdate]
AS
SELECT * FROM [SendKalaToPymankar]";
            ExecuteCommand(cmdText);

            // Replaces every column of the matching row, including `CreatedBy` and `CreatedDate`,
            // so callers must resend the original creator and date to keep them. An unknown
            // `GSendKalaToPymankarID` updates nothing.
            cmdText = @"ALTER PROCEDURE [dbo].[usp_SendKalaToPymankarUpdate] 
(
	@GSendKalaToPymankarID uniqueidentifier,
	@SendKalaToPymankarNo nvarchar(50),
	@SendKalaToPymankarDate nvarchar(10),
	@AtfNo nvarchar(10),
	@RegTime nvarchar(10),
	@GPersonID uniqueidentifier,
	@PersonToPymankarType tinyint,
	@GFormulaID uniqueidentifier,
	@GInvId uniqueidentifier,
	@GKalaId uniqueidentifier,
	@Quantity decimal(20, 8),
	@GProductionOrderID uniqueidentifier,
	@CreatedBy uniqueidentifier,
	@LastUpdatedBy uniqueidentifier,
	@CreatedDate char(10),
	@LastUpdatedDate char(10)
)
AS

SET NOCOUNT ON

UPDATE
	[SendKalaToPymankar]
SET
	[SendKalaToPymankarNo] = @SendKalaToPymankarNo,
	[SendKalaToPymankarDate] = @SendKalaToPymankarDate,
	[AtfNo] = @AtfNo,
	[RegTime] = @RegTime,
	[GPersonID] = @GPersonID,
	[PersonToPymankarType] = @PersonToPymankarType,
	[GFormulaID] = @GFormulaID,
	[GInvId] = @GInvId,
	[GKalaId] = @GKalaId,
	[Quantity] = @Quantity,
	[GProductionOrderID] = @GProductionOrderID,
	[CreatedBy] = @CreatedBy,
	[LastUpdatedBy] = @LastUpdatedBy,
	[CreatedDate] = @CreatedDate,
	[LastUpdatedDate] = @LastUpdatedDate
WHERE
	[GSendKalaToPymankarID] = @GSendKalaToPymankarID";
            ExecuteCommand(cmdText);
        }
    }
}
