/*
 * Builds database objects for the Pymankar statement, its detail and link tables, the
 * PeymankarSanadSetting settings and SendKalaToPymankar records by passing T-SQL strings one at a
 * time to ExecuteCommand. Each method reuses a single sql variable and reassigns it before every
 * call, so statements run strictly in the order written. Within a method a table is created before
 * its default constraints, added columns, views and procedures, because each later statement names
 * objects the earlier ones made. Several procedures and one view are first created with a
 * placeholder SELECT body and then replaced by an ALTER, so each ALTER depends on its CREATE
 * having succeeded.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region Pymankar Statement

        /// <summary>
        /// Creates the PymankarStatement table, its GUID default, and delete and update procedures;
        /// this method makes no insert procedure.
        /// </summary>
        private void PymankarStatement()
        {
            string sql;

            // The clustered primary key is a GUID, and NEWID values are random, so new rows land
            // at scattered points in the index rather than at its end. Dates are held as
            // 10-character strings, and LastUpdatedDate as fixed nchar(10), which pads shorter
            // values with trailing spaces.
            sql =
                @"CREATE TABLE [dbo].[PymankarStatement](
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
            // The table must exist before the statements below, since the default and both
            // procedures refer to it by name.
            this.ExecuteCommand(sql);

            // With this default the database fills GPymankarStatementID with NEWID() whenever an
            // insert omits that column.
            sql = @"ALTER TABLE [dbo].[PymankarStatement] ADD  CONSTRAINT [DF_PymankarStatement_GPymankarStatementID]  DEFAULT (newid()) FOR [GPymankarStatementID]";
            this.ExecuteCommand(sql);

            // The parameter matches the primary key, so at most one row is deleted; an unknown id
            // deletes nothing and raises no error.
            sql =
                @"CREATE PROCEDURE [dbo].[usp_PymankarStatementDelete]
(
	@GPymankarStatementID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[PymankarStatement]
WHERE
	[GPymankarStatementID] = @GPymankarStatementID";
            this.ExecuteCommand(sql);

            // Placeholder body; the ALTER that follows supplies the real parameters and logic, so
            // this CREATE must succeed first for the ALTER to find the procedure.
            sql = @"CREATE PROCEDURE [dbo].[usp_PymankarStatementUpdate] AS
SELECT * FROM [PymankarStatement]";
            this.ExecuteCommand(sql);
            // Every non-key column is overwritten, including CreatedDate and GCreatedBy, so
            // callers must pass the stored creation values back or they are replaced. An id that
            // matches no row updates nothing.
            sql =
                @"ALTER PROCEDURE [dbo].[usp_PymankarStatementUpdate]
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
            this.ExecuteCommand(sql);
        }

        #endregion

        #region Peymankar Statment Detail

        /// <summary>
        /// Creates PymankarStatmentDetail, whose rows pair a GPymankarStatementID with a GServiceID
        /// and a Price; only the primary key and the GUID default are declared here, so these
        /// references are not enforced by this method.
        /// </summary>
        private void PymankarStatmentDetail()
        {
            string sql;
            // Price is decimal(18,0), so it holds whole numbers only; SQL Server rounds a value
            // such as 12.6 to 13 when it is stored.
            sql =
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
            sql =
                @"ALTER TABLE [dbo].[PymankarStatmentDetail] ADD  CONSTRAINT [DF_PymankarStatmentDetail_GPymankarStatmentDetailID]  DEFAULT (newid()) FOR [GPymankarStatmentDetailID]";
            this.ExecuteCommand(sql);
        }

        #endregion

        #region Pymankar to Pymnakar Statement

        /// <summary>
        /// Link table holding one GPymankarStatementID and one GPersonToPymankarID per row; only
        /// the row GUID is unique, so the same pair can be stored more than once.
        /// </summary>
        private void PymankarToPymankarStatement()
        {
            string sql;
            sql =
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

        #endregion

        #region PeymankarSanadSetting

        /// <summary>
        /// Creates PeymankarSanadSetting with delete, insert and select-all procedures.
        /// </summary>
        private void PeymankarSanadSetting()
        {
            string sql;
            // The table has two keys: an int IDENTITY that is the clustered primary key (1, 2, 3
            // in insert order) and a GUID with a NEWID default, which the procedures use to find
            // rows. Each of four groups (IngCost, AbsMaterial, AbsPayment, AbsPaymankar) holds an
            // account id plus three sub-detail ids numbered 4 to 6, all nullable.
            sql =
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
            sql =
                @"ALTER TABLE [dbo].[PeymankarSanadSetting] ADD  CONSTRAINT [DF_PeymankarSanadSetting_GPeymankarSanadSettingId]  DEFAULT (newid()) FOR [GPeymankarSanadSettingId]";
            this.ExecuteCommand(sql);

            // Matches on the GUID column rather than on the identity key; no unique constraint
            // covers that GUID here, so every row sharing the value is removed.
            sql =
                @"CREATE PROCEDURE [dbo].[usp_PeymankarSanadSettingDelete]
(
	@GPeymankarSanadSettingId uniqueidentifier
)
AS
DELETE FROM PeymankarSanadSetting WHERE [GPeymankarSanadSettingId] = @GPeymankarSanadSettingId";
            this.ExecuteCommand(sql);

            // The procedure generates the GUID itself instead of relying on the column default, so
            // it can return that value in the closing SELECT as a one-row result set. The identity
            // value is assigned by SQL Server and is not returned. GCompanyID is not a parameter,
            // so inserted rows leave it NULL.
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

            // Returns every settings row together with the tblCoding.AccCode or
            // tblSubDetailGroup.SubDetailCode behind each GUID. Each GUID needs its own alias of
            // the lookup table, because one join resolves only one column; the Paymankar account
            // and sub-detail 4 use the unaliased tables. LEFT joins keep rows whose ids are NULL
            // or unmatched, and those codes come back NULL. GCompanyID is not selected.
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

        #endregion

        #region Send Kala To Pymankar

        /// <summary>
        /// Creates SendKalaToPymankar, adds columns to it, then builds its view and procedures. The
        /// ALTER TABLE steps must run before the view and procedures, because those read GInvId and
        /// GKalaId.
        /// </summary>
        private void SendKalaToPymankar()
        {
            string sql;
            // Quantity decimal(20,8) keeps 12 digits before the point and 8 after;
            // PersonToPymankarType is tinyint, so its range is 0 to 255. CreatedDate and
            // LastUpdatedDate are fixed char(10) strings.
            sql =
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

            sql = @"ALTER TABLE [dbo].[SendKalaToPymankar] ADD  CONSTRAINT [DF_SendKalaToPymankar_GSendKalaToPymankarID]  DEFAULT (newid()) FOR [GSendKalaToPymankarID]";
            this.ExecuteCommand(sql);

            // Restates Quantity as decimal(20,8) NOT NULL, the same type the CREATE TABLE gave it.
            sql = @"ALTER TABLE SendKalaToPymankar ALTER COLUMN Quantity decimal(20, 8) NOT NULL";
            this.ExecuteCommand(sql);

            // GInvId and GKalaId are added as nullable columns after creation; the view, insert
            // and update below depend on both existing.
            sql = @"ALTER TABLE SendKalaToPymankar ADD GInvId uniqueidentifier";
            this.ExecuteCommand(sql);

            sql = @"ALTER TABLE SendKalaToPymankar ADD GKalaId uniqueidentifier";
            this.ExecuteCommand(sql);

            // Attaches MS_Description extended properties to the four audit columns, naming
            // schema, table and column levels. sp_addextendedproperty fails if the column is
            // missing or if that property already exists.
            sql =
                @"EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'آی دی کاربر ایجاد کننده' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'SendKalaToPymankar', @level2type=N'COLUMN',@level2name=N'CreatedBy'
EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'آی دی آخرین تغییر دهنده' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'SendKalaToPymankar', @level2type=N'COLUMN',@level2name=N'LastUpdatedBy'
EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'تاریخ ایجاد' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'SendKalaToPymankar', @level2type=N'COLUMN',@level2name=N'CreatedDate'
EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'تاریخ آخرین تغییر' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'SendKalaToPymankar', @level2type=N'COLUMN',@level2name=N'LastUpdatedDate'";
            this.ExecuteCommand(sql);

            // Placeholder view that the ALTER VIEW below replaces.
            sql = @"CREATE VIEW [dbo].[View_SendKalaToPymankar]
AS
SELECT  * FROM dbo.SendKalaToPymankar";
            this.ExecuteCommand(sql);

            // FinancialYear is the first four characters of SendKalaToPymankarDate, so a value
            // beginning with a four-digit year yields that year. The INNER JOINs to tblCustomer
            // and tblInv drop any row whose GPersonID or GInvId has no match, including a NULL
            // GInvId. Formula, goods, production order, order customer and user names use LEFT
            // joins and come back NULL when absent. OrderCustName comes from the production
            // order's customer, not from the row's own person.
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

            // Removes the row with the given key; an unknown key removes nothing.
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

            // Placeholder body, so the ALTER that follows has a procedure to replace.
            sql =
                @"CREATE PROCEDURE [dbo].[usp_SendKalaToPymankarInsert]
AS
SELECT * FROM [SendKalaToPymankar]";
            this.ExecuteCommand(sql);

            // The key is created with NEWID() and returned as a one-row result named
            // GSendKalaToPymankarID; SET NOCOUNT ON stops the insert's row-count message from
            // coming before that result. NULL is accepted for GFormulaID, GInvId, GKalaId and
            // GProductionOrderID, but a row stored with a NULL GInvId will not appear in
            // View_SendKalaToPymankar.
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

            // Placeholder body replaced by the ALTER PROCEDURE below.
            sql =
                @"CREATE PROCEDURE [dbo].[usp_SendKalaToPymankarUpdate]
AS
SELECT * FROM [SendKalaToPymankar]";
            this.ExecuteCommand(sql);

            // Every column of the matched row is replaced, including CreatedBy and CreatedDate, so
            // callers must resend the original creation values. An id that matches no row updates
            // nothing.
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

        #endregion
    }
}
