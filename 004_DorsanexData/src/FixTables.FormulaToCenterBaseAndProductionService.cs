/*
 * Upgrades a SQL Server schema by sending fixed SQL batches, as strings, through ExecuteCommand,
 * one method per table area of the FixTables partial class. Alter_FormulaToCenterBase and
 * Alter_IndustrySanadSetting change existing tables and then redefine the stored procedures that
 * write and read them, so the procedures match the new column set. Create_ProductionService and
 * Create_ProductionOtherCost build new tables and their default constraints, and
 * Create_ProductionService also builds a lookup view. Inside each method the batches depend on
 * each other: columns are widened before data is rewritten into them, and an object is created
 * before it is altered.
 */
using System.Data.SqlClient;
using System.Transactions;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Reshapes FormulaToCenterBase in a fixed order. It drops the old key and transfer
        /// columns, widens the two function columns, pads their existing values, adds four optional
        /// reference columns and four price columns, and finally replaces the insert and
        /// select-by-formula procedures so they use the new columns.
        /// </summary>
        void Alter_FormulaToCenterBase()
        {
            string sql = @"ALTER TABLE dbo.FormulaToCenterBase
	DROP COLUMN FormulaId, CbId";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.FormulaToCenterBase
	DROP COLUMN GetTransferLastDate, GetTransferLastTime, SiteCode";
            ExecuteCommand(sql);

            // Both function columns become nvarchar(10) here, before the padding batch runs, so
            // the 10-character padded values fit in the columns they are written back to.
            sql = @"ALTER TABLE dbo.FormulaToCenterBase ALTER COLUMN PersonelFunction nvarchar(10)
ALTER TABLE dbo.FormulaToCenterBase ALTER COLUMN MachineFunction nvarchar(10)";
            ExecuteCommand(sql);

            // Left-pads values that are exactly 8 characters long with '00', so '12345678' becomes
            // '0012345678'. Values of any other length are left unchanged, and NULLs are skipped
            // because LEN(NULL) is not 8.
            sql = @"UPDATE FormulaToCenterBase SET PersonelFunction = '00' + PersonelFunction WHERE LEN(PersonelFunction) = 8
UPDATE FormulaToCenterBase SET MachineFunction = '00' + MachineFunction WHERE LEN(MachineFunction) = 8";
            ExecuteCommand(sql);
            // All four added reference columns allow NULL, so existing rows get NULL and need no
            // default.
            sql = @"ALTER TABLE dbo.FormulaToCenterBase ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(sql);
            // A NOT NULL column added to a table that already has rows needs a default. The
            // DEFAULT 0 constraint fills every existing row with 0. decimal(18, 0) holds whole
            // numbers only, so a fraction written to this column is rounded away. The three
            // batches after this one add their price columns the same way.
            sql = @"ALTER TABLE dbo.FormulaToCenterBase ADD
	Avgprice decimal(18, 0) NOT NULL CONSTRAINT DF_FormulaToCenterBase_Avgprice DEFAULT 0";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE dbo.FormulaToCenterBase ADD
	Standardprice decimal(18, 0) NOT NULL CONSTRAINT DF_FormulaToCenterBase_Standardprice DEFAULT 0";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE dbo.FormulaToCenterBase ADD
	SarbarAvgPrice decimal(18, 0) NOT NULL CONSTRAINT DF_FormulaToCenterBase_SabarAvgPrice DEFAULT 0";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE dbo.FormulaToCenterBase ADD
	SarbarStandardPrice decimal(18, 0) NOT NULL CONSTRAINT DF_FormulaToCenterBase_SarbarStandardPrice DEFAULT 0";
            ExecuteCommand(sql);

            // The four new parameters default to NULL, so callers that pass only formula, center
            // base and the two function codes still work. The key is made with NEWID() inside the
            // procedure and returned as a one-row result set. The price columns are not in the
            // column list, so a new row takes their default of 0.
            sql = @"ALTER PROCEDURE [dbo].[usp_FormulaToCenterBaseInsert]
(
	@GFormulaId uniqueidentifier,
	@GCbId uniqueidentifier,
	@PersonelFunction nvarchar(10),
	@MachineFunction nvarchar(10),
    @GSaleRequestID uniqueidentifier = NULL,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
DECLARE @GFormulaToCenterBaseId uniqueidentifier
SET @GFormulaToCenterBaseId = NEWID()
INSERT INTO [FormulaToCenterBase] (
	[GFormulaToCenterBaseId],
	[GFormulaId],
	[GCbId],
	[PersonelFunction],
	[MachineFunction],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId]
) VALUES (
	@GFormulaToCenterBaseId,
	@GFormulaId,
	@GCbId,
	@PersonelFunction,
	@MachineFunction,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId
)
SELECT @GFormulaToCenterBaseId AS GFormulaToCenterBaseId";
            ExecuteCommand(sql);

            // The INNER JOINs on Formula and tblCenterBase drop any link row whose formula or
            // center base has no match. The LEFT OUTER JOINs keep rows whose optional sale
            // request, project or expense unit id is NULL or unmatched, and return NULL for those
            // codes and names. View_CenterProjects is joined twice under separate aliases, one for
            // each project column.
            sql = @"ALTER PROCEDURE [dbo].[usp_FormulaToCenterBaseSelectAllByFormulaId]
(
	@GFormulaId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.FormulaToCenterBase.*, dbo.tblCenterBase.cbCode, dbo.tblCenterBase.cbName, dbo.Formula.FormulaCode, dbo.Formula.FormulaName,
    Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,
    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM   dbo.FormulaToCenterBase INNER JOIN
    dbo.Formula ON dbo.FormulaToCenterBase.GFormulaId = dbo.Formula.GFormulaId INNER JOIN
    dbo.tblCenterBase ON dbo.FormulaToCenterBase.GCbId = dbo.tblCenterBase.GCbID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON FormulaToCenterBase.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON FormulaToCenterBase.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON FormulaToCenterBase.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON FormulaToCenterBase.MasrafUnitId = Mu.MasrafUnitId
WHERE  dbo.FormulaToCenterBase.GFormulaId = @GFormulaId";
            ExecuteCommand(sql);


        }
        /// <summary>
        /// Builds ProductionService as a table with a bigint identity counter, a GUID clustered
        /// primary key and a required service reference. It then adds the GUID default, optional
        /// reference and account columns, a wider Quantity type, and a view that resolves every
        /// reference to its code and name.
        /// </summary>
        void Create_ProductionService()
        {
            string sql = @"CREATE TABLE [dbo].[ProductionService](
	[ProductionServiceId] [bigint] IDENTITY(1,1) NOT NULL,
	[GProductionServiceId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GServiceId] [uniqueidentifier] NOT NULL,
	[Quantity] [decimal](18, 4) NOT NULL,
	[UnitPrice] [decimal](18, 0) NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GProductionId] [uniqueidentifier] NULL,
	[Description] [nvarchar](100) NULL,
 CONSTRAINT [PK_ProductionService] PRIMARY KEY CLUSTERED
(
	[GProductionServiceId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            // With this default, an insert that leaves GProductionServiceId out gets a fresh
            // newid() value, and the NOT NULL primary key is still filled.
            sql = @"ALTER TABLE [dbo].[ProductionService] ADD  CONSTRAINT [DF_ProductionService_GProductionServiceId]  DEFAULT (newid()) FOR [GProductionServiceId]";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.ProductionService ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(sql);

            // Each of these batches adds one nullable column, so existing rows get NULL.
            sql = @"ALTER TABLE dbo.ProductionService ADD GDebitAccID uniqueidentifier NULL ";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE dbo.ProductionService ADD GSubDetailID uniqueidentifier NULL ";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE dbo.ProductionService ADD GSubDetailID5 uniqueidentifier NULL ";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE dbo.ProductionService ADD GSubDetailID6 uniqueidentifier NULL ";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE dbo.ProductionService ADD GPeymankarID uniqueidentifier NULL ";
            ExecuteCommand(sql);

            // Goes from decimal(18, 4) to decimal(25, 8), which raises the integer digits from 14
            // (18 - 4) to 17 (25 - 8) and the fractional digits from 4 to 8. Existing values fit
            // in the new type. The column stays NOT NULL.
            sql = @"ALTER TABLE dbo.ProductionService ALTER COLUMN [Quantity] [decimal](25, 8) NOT NULL ";
            ExecuteCommand(sql);

            // ALTER VIEW needs an existing object, so this creates a minimal view first. The next
            // batch then sets the full definition with ALTER VIEW.
            sql = "CREATE VIEW View_ProductionService AS SELECT 1 AS Id ";
            ExecuteCommand(sql);
            // ServiceInfo is the only INNER JOIN, so a production service row whose GServiceId has
            // no matching service does not show up in the view. tblSubDetailGroup is joined four
            // times under different aliases, for the contractor and for the three sub-detail
            // columns, and the aliased output names keep their code and name columns apart. Each
            // other LEFT OUTER JOIN returns NULL columns when its id is NULL.
            sql = @"ALTER VIEW[dbo].[View_ProductionService]
AS
SELECT Pds.ProductionServiceId, Pds.GProductionServiceId, Pds.GServiceId, Pds.Quantity, Pds.UnitPrice, Pds.GCompanyID, Pds.GProductionId,
	Pds.Description, Pds.GSaleRequestID, Pds.CenterProjectId1, Pds.CenterProjectId2, Pds.MasrafUnitId, SI.ServiceCode, SI.ServiceName,
	Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,
	Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, Pds.GPeymankarID, Sdtl.SubDetailCode AS PeymankarNo,
	Sdtl.SubDetailName AS PeymankarName, Pds.GDebitAccID, AccCode, AccName, Pds.GSubDetailID, Pds.GSubDetailID5, Pds.GSubDetailID6,
	Sdtl4.SubDetailCode, Sdtl4.SubDetailName, Sdtl5.SubDetailCode AS SubDetailCode5, Sdtl5.SubDetailName AS SubDetailName5,
	Sdtl6.SubDetailCode AS SubDetailCode6, Sdtl6.SubDetailName AS SubDetailName6
FROM  dbo.ProductionService AS Pds INNER JOIN
	dbo.ServiceInfo AS SI ON Pds.GServiceId = SI.GServiceID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl ON Pds.GPeymankarID = Sdtl.GSubDetailID LEFT OUTER JOIN
	dbo.View_SaleRequestMaster AS Sr ON Pds.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
	dbo.View_CenterProjects AS Vcp1 ON Pds.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
	dbo.View_CenterProjects AS Vcp2 ON Pds.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
	dbo.MasrafUnit AS Mu ON Pds.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
	dbo.tblCoding AS Cd ON Pds.GDebitAccID = Cd.GAccID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl4 ON Pds.GSubDetailID = Sdtl4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl5 ON Pds.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl6 ON Pds.GSubDetailID6 = Sdtl6.GSubDetailID";
            ExecuteCommand(sql);


        }
        /// <summary>
        /// Adds four nullable contractor account and sub-detail columns to IndustrySanadSetting. It
        /// then redefines the insert and select-all procedures so both carry the new group next to
        /// the existing cost, material, payment and head groups.
        /// </summary>
        void Alter_IndustrySanadSetting()
        {
            string sql = @"ALTER TABLE dbo.IndustrySanadSetting ADD
	GAbsPaymankarAccId uniqueidentifier NULL,
	GAbsPaymankarSubDetailId4 uniqueidentifier NULL,
	GAbsPaymankarSubDetailId5 uniqueidentifier NULL,
	GAbsPaymankarSubDetailId6 uniqueidentifier NULL";
            ExecuteCommand(sql);

            // None of the 20 parameters has a default: five groups, each with one account id and
            // three sub-detail ids. Every caller must pass all of them, NULL where a value is
            // empty. The new row id comes from NEWID() and is returned as a one-row result set.
            sql = @"ALTER PROCEDURE [dbo].[usp_IndustrySanadSettingInsert]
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
	@GAbsHeadAccId uniqueidentifier,
	@GAbsHeadSubDetailId4 uniqueidentifier,
	@GAbsHeadSubDetailId5 uniqueidentifier,
	@GAbsHeadSubDetailId6 uniqueidentifier,
	@GAbsPaymankarAccId	uniqueidentifier,
	@GAbsPaymankarSubDetailId4	uniqueidentifier,
	@GAbsPaymankarSubDetailId5	uniqueidentifier,
	@GAbsPaymankarSubDetailId6	uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GIndustrySanadSettingId uniqueidentifier
SET @GIndustrySanadSettingId = NEWID()
INSERT INTO [IndustrySanadSetting] (
	[GIndustrySanadSettingId],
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
    [GAbsHeadAccId],
    [GAbsHeadSubDetailId4],
    [GAbsHeadSubDetailId5],
    [GAbsHeadSubDetailId6],
	[GAbsPaymankarAccId],
	[GAbsPaymankarSubDetailId4],
	[GAbsPaymankarSubDetailId5],
	[GAbsPaymankarSubDetailId6]
) VALUES (
	@GIndustrySanadSettingId,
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
    @GAbsHeadAccId,
    @GAbsHeadSubDetailId4,
    @GAbsHeadSubDetailId5,
    @GAbsHeadSubDetailId6,
	@GAbsPaymankarAccId,
	@GAbsPaymankarSubDetailId4,
	@GAbsPaymankarSubDetailId5,
	@GAbsPaymankarSubDetailId6
)
SELECT @GIndustrySanadSettingId AS GIndustrySanadSettingId";
            ExecuteCommand(sql);

            // Resolves the five account ids to AccCode through five tblCoding aliases and the
            // fifteen sub-detail ids to SubDetailCode through fifteen tblSubDetailGroup aliases.
            // Only codes are returned, not names. The nested RIGHT OUTER JOINs put
            // IndustrySanadSetting on the preserved side, and every later join is LEFT OUTER.
            // Every settings row is therefore returned, with NULL codes for references that are
            // NULL or unmatched.
            sql = @"ALTER PROCEDURE [dbo].[usp_IndustrySanadSettingSelectAll] AS
SET NOCOUNT ON
SELECT     dbo.IndustrySanadSetting.IndustrySanadSettingId, dbo.IndustrySanadSetting.GIndustrySanadSettingId, dbo.IndustrySanadSetting.GIngCostAccId,
                      dbo.IndustrySanadSetting.GIngCostSubDetailId4, dbo.IndustrySanadSetting.GIngCostSubDetailId5, dbo.IndustrySanadSetting.GIngCostSubDetailId6,
                      dbo.IndustrySanadSetting.GAbsMaterialAccId, dbo.IndustrySanadSetting.GAbsMaterialSubDetailId4, dbo.IndustrySanadSetting.GAbsMaterialSubDetailId5,
                      dbo.IndustrySanadSetting.GAbsMaterialSubDetailId6, dbo.IndustrySanadSetting.GAbsPaymentAccId, dbo.IndustrySanadSetting.GAbsPaymentSubDetailId4,
                      dbo.IndustrySanadSetting.GAbsPaymentSubDetailId5, dbo.IndustrySanadSetting.GAbsPaymentSubDetailId6, dbo.IndustrySanadSetting.GAbsHeadAccId,
                      dbo.IndustrySanadSetting.GAbsHeadSubDetailId4, dbo.IndustrySanadSetting.GAbsHeadSubDetailId5, dbo.IndustrySanadSetting.GAbsHeadSubDetailId6,
                      tblCoding_4.AccCode AS IngCostAccCode, tblCoding_1.AccCode AS AbsMaterialAccCode, tblCoding_2.AccCode AS AbsPaymentAccCode,
                      tblCoding_3.AccCode AS AbsHeadAccCode, tblSubDetailGroup_1.SubDetailCode AS IngCostSubDetailCode4,
                      tblSubDetailGroup_12.SubDetailCode AS IngCostSubDetailCode5, tblSubDetailGroup_2.SubDetailCode AS IngCostSubDetailCode6,
                      tblSubDetailGroup_3.SubDetailCode AS AbsMaterialSubDetailCode4, tblSubDetailGroup_4.SubDetailCode AS AbsMaterialSubDetailCode5,
                      tblSubDetailGroup_5.SubDetailCode AS AbsMaterialSubDetailCode6, tblSubDetailGroup_6.SubDetailCode AS AbsPaymentSubDetailCode4,
                      tblSubDetailGroup_7.SubDetailCode AS AbsPaymentSubDetailCode5, tblSubDetailGroup_8.SubDetailCode AS AbsPaymentSubDetailCode6,
                      tblSubDetailGroup_9.SubDetailCode AS AbsHeadSubDetailCode4, tblSubDetailGroup_10.SubDetailCode AS AbsHeadSubDetailCode5,
                      tblSubDetailGroup_11.SubDetailCode AS AbsHeadSubDetailCode6, dbo.IndustrySanadSetting.GAbsPaymankarAccId,
                      dbo.tblCoding.AccCode AS AbsPaymankarAccCode, dbo.IndustrySanadSetting.GAbsPaymankarSubDetailId4,
                      dbo.tblSubDetailGroup.SubDetailCode AS AbsPaymankarSubDetailCode4, dbo.IndustrySanadSetting.GAbsPaymankarSubDetailId5,
                      tblSubDetailGroup_13.SubDetailCode AS AbsPaymankarSubDetailCode5, dbo.IndustrySanadSetting.GAbsPaymankarSubDetailId6,
                      tblSubDetailGroup_14.SubDetailCode AS AbsPaymankarSubDetailCode6
FROM         dbo.tblSubDetailGroup AS tblSubDetailGroup_8 RIGHT OUTER JOIN
                      dbo.tblSubDetailGroup AS tblSubDetailGroup_14 RIGHT OUTER JOIN
                      dbo.IndustrySanadSetting ON tblSubDetailGroup_14.GSubDetailID = dbo.IndustrySanadSetting.GAbsPaymankarSubDetailId6 LEFT OUTER JOIN
                      dbo.tblSubDetailGroup AS tblSubDetailGroup_13 ON dbo.IndustrySanadSetting.GAbsPaymankarSubDetailId5 = tblSubDetailGroup_13.GSubDetailID LEFT OUTER JOIN
                      dbo.tblSubDetailGroup ON dbo.IndustrySanadSetting.GAbsPaymankarSubDetailId4 = dbo.tblSubDetailGroup.GSubDetailID LEFT OUTER JOIN
                      dbo.tblCoding ON dbo.IndustrySanadSetting.GAbsPaymankarAccId = dbo.tblCoding.GAccID LEFT OUTER JOIN
                      dbo.tblSubDetailGroup AS tblSubDetailGroup_2 ON dbo.IndustrySanadSetting.GIngCostSubDetailId6 = tblSubDetailGroup_2.GSubDetailID LEFT OUTER JOIN
                      dbo.tblSubDetailGroup AS tblSubDetailGroup_3 ON dbo.IndustrySanadSetting.GAbsMaterialSubDetailId4 = tblSubDetailGroup_3.GSubDetailID LEFT OUTER JOIN
                      dbo.tblSubDetailGroup AS tblSubDetailGroup_12 ON dbo.IndustrySanadSetting.GIngCostSubDetailId5 = tblSubDetailGroup_12.GSubDetailID LEFT OUTER JOIN
                      dbo.tblSubDetailGroup AS tblSubDetailGroup_11 ON dbo.IndustrySanadSetting.GAbsHeadSubDetailId6 = tblSubDetailGroup_11.GSubDetailID LEFT OUTER JOIN
                      dbo.tblSubDetailGroup AS tblSubDetailGroup_7 ON dbo.IndustrySanadSetting.GAbsPaymentSubDetailId5 = tblSubDetailGroup_7.GSubDetailID LEFT OUTER JOIN
                      dbo.tblSubDetailGroup AS tblSubDetailGroup_6 ON dbo.IndustrySanadSetting.GAbsPaymentSubDetailId4 = tblSubDetailGroup_6.GSubDetailID LEFT OUTER JOIN
                      dbo.tblSubDetailGroup AS tblSubDetailGroup_10 ON dbo.IndustrySanadSetting.GAbsHeadSubDetailId5 = tblSubDetailGroup_10.GSubDetailID LEFT OUTER JOIN
                      dbo.tblSubDetailGroup AS tblSubDetailGroup_9 ON dbo.IndustrySanadSetting.GAbsHeadSubDetailId4 = tblSubDetailGroup_9.GSubDetailID LEFT OUTER JOIN
                      dbo.tblSubDetailGroup AS tblSubDetailGroup_5 ON dbo.IndustrySanadSetting.GAbsMaterialSubDetailId6 = tblSubDetailGroup_5.GSubDetailID ON
                      tblSubDetailGroup_8.GSubDetailID = dbo.IndustrySanadSetting.GAbsPaymentSubDetailId6 LEFT OUTER JOIN
                      dbo.tblSubDetailGroup AS tblSubDetailGroup_4 ON dbo.IndustrySanadSetting.GAbsMaterialSubDetailId5 = tblSubDetailGroup_4.GSubDetailID LEFT OUTER JOIN
                      dbo.tblCoding AS tblCoding_3 ON dbo.IndustrySanadSetting.GAbsHeadAccId = tblCoding_3.GAccID LEFT OUTER JOIN
                      dbo.tblCoding AS tblCoding_2 ON dbo.IndustrySanadSetting.GAbsPaymentAccId = tblCoding_2.GAccID LEFT OUTER JOIN
                      dbo.tblCoding AS tblCoding_1 ON dbo.IndustrySanadSetting.GAbsMaterialAccId = tblCoding_1.GAccID LEFT OUTER JOIN
                      dbo.tblCoding AS tblCoding_4 ON dbo.IndustrySanadSetting.GIngCostAccId = tblCoding_4.GAccID LEFT OUTER JOIN
                      dbo.tblSubDetailGroup AS tblSubDetailGroup_1 ON dbo.IndustrySanadSetting.GIngCostSubDetailId4 = tblSubDetailGroup_1.GSubDetailID";
            ExecuteCommand(sql);


        }

        /// <summary>
        /// Creates ProductionOtherCost with a bigint identity counter, a GUID clustered primary
        /// key, a required price and payment type, and optional account and detail references. It
        /// then adds defaults for the key and the payment type.
        /// </summary>
        void Create_ProductionOtherCost()
        {
            string sql = @"CREATE TABLE [dbo].[ProductionOtherCost](
	[ProductionOtherCostId] [bigint] IDENTITY(1,1) NOT NULL,
	[Description] [nvarchar](50) NULL,
	[Price] [decimal](18, 0) NOT NULL,
	[OtherCostTypeCode] [int] NULL,
	[GProductionOtherCostId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GProductionId] [uniqueidentifier] NULL,
	[GMoinId] [uniqueidentifier] NULL,
	[GTafzilId] [uniqueidentifier] NULL,
	[GTafzil5Id] [uniqueidentifier] NULL,
	[GTafzil6Id] [uniqueidentifier] NULL,
	[PardakhtTypeCode] [tinyint] NOT NULL,
 CONSTRAINT [PK_ProductionOtherCost] PRIMARY KEY CLUSTERED
(
	[GProductionOtherCostId] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            // The two default constraints go in one batch. An insert that leaves out
            // GProductionOtherCostId gets newid(), and one that leaves out PardakhtTypeCode gets
            // 4. Because of these defaults, only Price must always be supplied.
            sql = @"ALTER TABLE [dbo].[ProductionOtherCost] ADD  CONSTRAINT [DF_ProductionOtherCost_GProductionOtherCostId]  DEFAULT (newid()) FOR [GProductionOtherCostId]
ALTER TABLE [dbo].[ProductionOtherCost] ADD  CONSTRAINT [DF_ProductionOtherCost_PardakhtTypeCode]  DEFAULT ((4)) FOR [PardakhtTypeCode]";
            ExecuteCommand(sql);
        }
    }
}
