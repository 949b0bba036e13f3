/*
 * Builds the database objects for contractor statements, contractor voucher account settings and
 * goods sent to contractors, with their lines, by passing hand-written T-SQL strings one at a time
 * to ExecuteCommand. Each private method owns one table and runs its statements in a fixed order:
 * CREATE TABLE first, then defaults and column changes, then views and stored procedures that read
 * or write the new columns. Statements are sent separately because SQL Server requires CREATE VIEW
 * and CREATE PROCEDURE to be the first statement in a batch. The methods share only the reused
 * local sql string and ExecuteCommand.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
#if false // built from FixTables.PymankarStatement.cs
        /// <summary>
        /// Creates the line table for a statement: each row ties one GServiceID to a Price under
        /// the statement named by GPymankarStatementID.
        /// </summary>
        private void PymankarStatmentDetail()
        {
            // Price is decimal(18, 0), so it holds whole numbers only; SQL Server rounds on
            // conversion, so a value of 12.5 is stored as 13. No foreign key is declared on
            // GPymankarStatementID or GServiceID, so the link to a statement is kept only by the
            // values callers write.
            string sql =
            @"CREATE TABLE [dbo].[PymankarStatmentDetail](
	[GPymankarStatmentDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GPymankarStatementID] [uniqueidentifier] NOT NULL,
	[GServiceID] [uniqueidentifier] NOT NULL,
	[Price] [decimal](18, 0) NOT NULL,
 CONSTRAINT [PK_PymankarStatmentDetail] PRIMARY KEY CLUSTERED
(
	[GPymankarStatmentDetailID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(sql);

            // The newid() default fills the ROWGUIDCOL key when an INSERT leaves it out, so plain
            // inserts still get a unique clustered key. It runs after CREATE TABLE because the
            // constraint needs the table to exist.
            sql =
            @"ALTER TABLE [dbo].[PymankarStatmentDetail] ADD  CONSTRAINT [DF_PymankarStatmentDetail_GPymankarStatmentDetailID]  DEFAULT (newid()) FOR [GPymankarStatmentDetailID]";
            this.ExecuteCommand(sql);
        }
#endif

#if false // built from FixTables.PymankarStatement.cs
        /// <summary>
        /// Creates a link table that pairs a statement (GPymankarStatementID) with a
        /// GPersonToPymankarID row.
        /// </summary>
        private void PymankarToPymankarStatement()
        {
            // Only the row's own GUID is unique, so the same statement and GPersonToPymankarID
            // pair can be stored more than once.
            string sql =
            @"CREATE TABLE [dbo].[PymankarToPymankarStatement](
	[GPymankarToPymankarStatemantID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GPymankarStatementID] [uniqueidentifier] NOT NULL,
	[GPersonToPymankarID] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_PymankarToPymankarStatement] PRIMARY KEY CLUSTERED
(
	[GPymankarToPymankarStatemantID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(sql);

            sql =
            @"ALTER TABLE [dbo].[PymankarToPymankarStatement] ADD  CONSTRAINT [DF_PymankarToPymankarStatement_GPymankarToPymankarStatemantID]  DEFAULT (newid()) FOR [GPymankarToPymankarStatemantID]";
            this.ExecuteCommand(sql);
        }
#endif

#if false // built from FixTables.PymankarStatement.cs
        /// <summary>
        /// Creates the settings table that holds the ledger accounts used for contractor vouchers,
        /// plus its delete, insert and select-all procedures.
        /// </summary>
        private void PeymankarSanadSetting()
        {
            // The table has two keys. PeymankarSanadSettingId is an int identity and the clustered
            // primary key, while GPeymankarSanadSettingId is the GUID that the procedures below
            // use to find rows. Each of the four groups (AbsMaterial, AbsPayment, IngCost,
            // AbsPaymankar) stores one account id and three sub-detail ids numbered 4, 5 and 6,
            // and all of them are nullable.
            string sql =
            @"CREATE TABLE [dbo].[PeymankarSanadSetting](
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
            this.ExecuteCommand(sql);

            // This default covers inserts that skip the procedure below; the insert procedure
            // always supplies its own NEWID().
            sql =
            @"ALTER TABLE [dbo].[PeymankarSanadSetting] ADD  CONSTRAINT [DF_PeymankarSanadSetting_GPeymankarSanadSettingId]  DEFAULT (newid()) FOR [GPeymankarSanadSettingId]";
            this.ExecuteCommand(sql);

            // Deletes by the GUID rather than the identity key. A GUID that matches no row deletes
            // nothing and raises no error.
            sql =
            @"CREATE PROCEDURE [dbo].[usp_PeymankarSanadSettingDelete]
(
	@GPeymankarSanadSettingId uniqueidentifier
)
AS
DELETE FROM PeymankarSanadSetting WHERE [GPeymankarSanadSettingId] = @GPeymankarSanadSettingId";
            this.ExecuteCommand(sql);

            // The procedure makes the GUID with NEWID() itself and returns it as a one-row,
            // one-column result named GPeymankarSanadSettingId, so the caller reads the new key
            // from that result. SET NOCOUNT ON keeps the row-count message from going out ahead of
            // it. GCompanyID is not a parameter, so rows inserted here keep it NULL. Every other
            // parameter is required by position or name, but NULL is allowed for each one.
            sql =
            @"CREATE PROCEDURE [dbo].[usp_PeymankarSanadSettingInsert]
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
            this.ExecuteCommand(sql);
            
            // Returns every settings row and resolves each stored id to a readable code: the
            // account ids go to tblCoding.AccCode and the sub-detail ids go to
            // tblSubDetailGroup.SubDetailCode, with one aliased join per column (16 joins). All
            // joins are LEFT OUTER, so a NULL or unmatched id yields a NULL code and the settings
            // row is still returned. For example, a row with only GIngCostAccId set comes back
            // once, with IngCostAccCode filled and the other fifteen codes NULL. GCompanyID is not
            // in the output.
            sql =
            @"CREATE PROCEDURE [dbo].[usp_PeymankarSanadSettingSelectAll] AS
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
            this.ExecuteCommand(sql);
        }
#endif
        
#if false // built from FixTables.PymankarStatement.cs
        /// <summary>
        /// Creates the header table for goods sent to a contractor, then adds the two extra
        /// columns, column descriptions, a joined view and the delete, insert and update
        /// procedures. The view and procedures mention GInvId and GKalaId, so the ALTER TABLE ADD
        /// steps for those columns must run before them.
        /// </summary>
        private void SendKalaToPymankar()
        {
            // The date and time values are stored as text, not as date types.
            // SendKalaToPymankarDate is nvarchar(10), and the view below takes its first four
            // characters as FinancialYear. The audit columns CreatedDate and LastUpdatedDate are
            // char(10). PersonToPymankarType is a tinyint, so it holds values from 0 to 255.
            string sql =
            @"CREATE TABLE [dbo].[SendKalaToPymankar]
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
            this.ExecuteCommand(sql);

            // The newid() default gives the clustered GUID key a value on inserts that do not pass
            // one.
            sql =
            @"ALTER TABLE [dbo].[SendKalaToPymankar] ADD  CONSTRAINT [DF_SendKalaToPymankar_GSendKalaToPymankarID]  DEFAULT (newid()) FOR [GSendKalaToPymankarID]";
            this.ExecuteCommand(sql);

            // Reapplies the same decimal(20, 8) type that CREATE TABLE already gave Quantity, so
            // the column keeps eight decimal places.
            sql =
            @"ALTER TABLE SendKalaToPymankar ALTER COLUMN Quantity decimal(20, 8) NOT NULL";
            this.ExecuteCommand(sql);

            // GInvId and GKalaId are added as nullable columns, so rows that existed before this
            // step hold NULL in them.
            sql =
            @"ALTER TABLE SendKalaToPymankar ADD GInvId uniqueidentifier";
            this.ExecuteCommand(sql);

            sql =
            @"ALTER TABLE SendKalaToPymankar ADD GKalaId uniqueidentifier";
            this.ExecuteCommand(sql);

            // Attaches an MS_Description extended property to each of the four audit columns. The
            // four EXEC calls run as one batch, and each names the schema, table and column it
            // labels.
            sql =
            @"EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'آی دی کاربر ایجاد کننده' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'SendKalaToPymankar', @level2type=N'COLUMN',@level2name=N'CreatedBy'
EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'آی دی آخرین تغییر دهنده' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'SendKalaToPymankar', @level2type=N'COLUMN',@level2name=N'LastUpdatedBy'
EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'تاریخ ایجاد' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'SendKalaToPymankar', @level2type=N'COLUMN',@level2name=N'CreatedDate'
EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'تاریخ آخرین تغییر' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'SendKalaToPymankar', @level2type=N'COLUMN',@level2name=N'LastUpdatedDate'";
            this.ExecuteCommand(sql);

            // Creates the view with a placeholder body so that the ALTER VIEW below has an
            // existing object to change.
            sql =
            @"CREATE VIEW [dbo].[View_SendKalaToPymankar]
AS
SELECT  * FROM dbo.SendKalaToPymankar";
            this.ExecuteCommand(sql);

            // FinancialYear is the first four characters of SendKalaToPymankarDate; for a value
            // starting with 1234 it returns 1234. The joins to tblCustomer and tblInv are INNER,
            // so a row whose GPersonID has no customer, or whose GInvId is NULL or unmatched, does
            // not appear in the view. Formula, item, production order, order customer and both
            // user names are LEFT OUTER, so missing values show as NULL. OrderCustName goes
            // through ProductionOrder to tblCustomer a second time. Sktp.* is expanded into a
            // fixed column list when the view is altered, so columns added to the table later do
            // not show up here until the view is altered again.
            sql =
            @"ALTER VIEW [dbo].[View_SendKalaToPymankar]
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
            this.ExecuteCommand(sql);
            
            // Deletes only the header row. There is no foreign key to SendKalaToPymankarDetail, so
            // the lines stay unless usp_SendKalaToPymankarDetailDeleteByGSendKalaToPymankarID is
            // called for the same ID.
            sql =
            @"CREATE PROCEDURE [dbo].[usp_SendKalaToPymankarDelete]
(
	@GSendKalaToPymankarID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[SendKalaToPymankar]
WHERE
	[GSendKalaToPymankarID] = @GSendKalaToPymankarID";
            this.ExecuteCommand(sql);

            // Creates a stub procedure because ALTER PROCEDURE only works on a procedure that
            // already exists. The next statement replaces the stub body with the real insert.
            sql =
            @"CREATE PROCEDURE [dbo].[usp_SendKalaToPymankarInsert]
AS
SELECT * FROM [SendKalaToPymankar]";
            this.ExecuteCommand(sql);

            // Takes every column except the key, makes the key with NEWID() and returns it as
            // GSendKalaToPymankarID in a one-row result. GInvId and GKalaId are passed here even
            // though CREATE TABLE did not define them, so this ALTER only succeeds after the two
            // ALTER TABLE ADD steps above. GFormulaID, GProductionOrderID, LastUpdatedBy and
            // LastUpdatedDate may be NULL; passing NULL for any NOT NULL column makes the INSERT
            // fail.
            sql =
            @"ALTER PROCEDURE [dbo].[usp_SendKalaToPymankarInsert]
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
            this.ExecuteCommand(sql);

            // Creates a stub procedure so that the following ALTER PROCEDURE has an object to
            // replace.
            sql =
            @"CREATE PROCEDURE [dbo].[usp_SendKalaToPymankarUpdate]
AS
SELECT * FROM [SendKalaToPymankar]";
            this.ExecuteCommand(sql);

            // Overwrites every column of the row whose GSendKalaToPymankarID matches, including
            // CreatedBy and CreatedDate, so the caller must send the original creation values back
            // or they are replaced. An ID that matches no row updates nothing.
            sql =
            @"ALTER PROCEDURE [dbo].[usp_SendKalaToPymankarUpdate]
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
            this.ExecuteCommand(sql);
        }
#endif

        /// <summary>
        /// Creates the line table for a goods-to-contractor header, its view, an insert procedure
        /// and a procedure that deletes all lines for one header.
        /// </summary>
        private void SendKalaToPymankarDetail()
        {
            // Each line names a store (GInvID), an item (GkalaID), a main quantity and a quantity
            // in a second unit, with eight decimal places each. The constraint name
            // PK_SendKalaToPymankar belongs to this detail table; the header's key is
            // PK_SendKalaToPymankar_1. Descript, RadyabiNo and SefareshNo are NOT NULL, so callers
            // must pass an empty string rather than NULL.
            string sql =
            @"CREATE TABLE [dbo].[SendKalaToPymankarDetail](
	[GSendkalaToPymankarDetailID] [uniqueidentifier] ROWGUIDCOL NOT NULL,
	[GSendKalaToPymankarID] [uniqueidentifier] NOT NULL,
	[GInvID] [uniqueidentifier] NOT NULL,
	[GkalaID] [uniqueidentifier] NOT NULL,
	[Quantity] [decimal](20, 8) NOT NULL,
	[GSecUnitID] [uniqueidentifier] NOT NULL,
	[SecUnitQuantity] [decimal](20, 8) NOT NULL,
	[Descript] [nvarchar](300) NOT NULL,
	[RadyabiNo] [nvarchar](20) NOT NULL,
	[SefareshNo] [nvarchar](20) NOT NULL,
 CONSTRAINT [PK_SendKalaToPymankar] PRIMARY KEY CLUSTERED
(
	[GSendkalaToPymankarDetailID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(sql);

            sql =
            @"ALTER TABLE [dbo].[SendKalaToPymankarDetail] ADD  CONSTRAINT [DF_SendKalaToPymankar_GSendkalaToPymankarDetailID]  DEFAULT (newid()) FOR [GSendkalaToPymankarDetailID]";
            this.ExecuteCommand(sql);

            // Both ALTER COLUMN statements run in one batch and set the same decimal(20, 8) type
            // the table was created with.
            sql =
            @"ALTER TABLE SendKalaToPymankarDetail ALTER COLUMN Quantity decimal(20, 8) NOT NULL
ALTER TABLE SendKalaToPymankarDetail ALTER COLUMN SecUnitQuantity decimal(20, 8) NOT NULL";
            this.ExecuteCommand(sql);

            // Makes GSecUnitID nullable so that a line with no second unit can be stored, and the
            // insert procedure accepts NULL for it. SecUnitQuantity stays NOT NULL.
            sql =
            @"ALTER TABLE [dbo].[SendKalaToPymankarDetail] ALTER COLUMN [GSecUnitID] [uniqueidentifier] NULL";
            this.ExecuteCommand(sql);

            // Both joins are INNER, so a line whose GInvID or GkalaID has no match in tblInv or
            // tblKala is left out of this view. It adds the store code and name plus the item
            // number, name, vahed1 and FaniNo to each line.
            sql =
            @"CREATE VIEW [dbo].[View_SendKalaToPymankarDetail]
AS
SELECT dbo.SendKalaToPymankarDetail.*, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo
FROM   dbo.SendKalaToPymankarDetail INNER JOIN dbo.tblInv ON dbo.SendKalaToPymankarDetail.GInvID = dbo.tblInv.GInvID INNER JOIN
       dbo.tblKala ON dbo.SendKalaToPymankarDetail.GkalaID = dbo.tblKala.GKalaID";
            this.ExecuteCommand(sql);

            // Creates a stub procedure so that the ALTER PROCEDURE below can install the real
            // insert body.
            sql =
            @"CREATE PROCEDURE [dbo].[usp_SendKalaToPymankarDetailInsert]
AS
SELECT * FROM SendKalaToPymankarDetail";
            this.ExecuteCommand(sql);

            // Makes the line's GUID with NEWID() and returns it as GSendkalaToPymankarDetailID.
            // GSendKalaToPymankarID is not checked against the header table, so the caller must
            // pass the ID returned by usp_SendKalaToPymankarInsert.
            sql =
            @"ALTER PROCEDURE [dbo].[usp_SendKalaToPymankarDetailInsert]
(
	@GSendKalaToPymankarID uniqueidentifier,
	@GInvID uniqueidentifier,
	@GkalaID uniqueidentifier,
	@Quantity decimal(20, 8),
	@GSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
	@Descript nvarchar(300),
	@RadyabiNo nvarchar(20),
	@SefareshNo nvarchar(20)
)
AS
SET NOCOUNT ON
DECLARE @GSendkalaToPymankarDetailID uniqueidentifier
SET @GSendkalaToPymankarDetailID = NEWID()
INSERT INTO [SendKalaToPymankarDetail]
(
	[GSendkalaToPymankarDetailID],
	[GSendKalaToPymankarID],
	[GInvID],
	[GkalaID],
	[Quantity],
	[GSecUnitID],
	[SecUnitQuantity],
	[Descript],
	[RadyabiNo],
	[SefareshNo]
) VALUES (
	@GSendkalaToPymankarDetailID,
	@GSendKalaToPymankarID,
	@GInvID,
	@GkalaID,
	@Quantity,
	@GSecUnitID,
	@SecUnitQuantity,
	@Descript,
	@RadyabiNo,
	@SefareshNo
)
SELECT @GSendkalaToPymankarDetailID AS GSendkalaToPymankarDetailID";
            this.ExecuteCommand(sql);

            // Deletes every line of one header in a single statement. Calling it before inserting
            // the current lines again is one way to replace a header's whole line set; an ID with
            // no lines deletes nothing.
            sql =
            @"CREATE PROCEDURE [dbo].[usp_SendKalaToPymankarDetailDeleteByGSendKalaToPymankarID]
(
	@GSendKalaToPymankarID uniqueidentifier
)
AS
DELETE FROM [SendKalaToPymankarDetail] WHERE GSendKalaToPymankarID = @GSendKalaToPymankarID";
            this.ExecuteCommand(sql);
        }
    }
}
