/*
 * Brings an existing database to a newer schema by sending a fixed sequence of T-SQL batches
 * through ExecuteCommand, one batch per call. Alter_FormulaToCenterBase reshapes the
 * formula-to-cost-centre table: it pads eight-character function codes to ten characters, adds
 * optional links and price columns, then redefines its insert and select procedures to match.
 * Create_ProductionService builds the production services table, extends it column by column and
 * defines a view that turns its IDs into codes and names. Alter_IndustrySanadSetting adds four
 * contractor account columns and rewrites the settings procedures to carry them, and
 * Create_ProductionOtherCost creates the other-costs table. In every method, columns are added
 * before any procedure or view that names them is altered.
 */
using DORSANEX.CommonLibrary;

namespace Dorsanex.Data
{
	public partial class FixTables
	{
		/// <summary>
		/// Runs eleven batches in a fixed order: drops, type change, padding, new columns, then the
		/// two procedure redefinitions. The procedures come last so that their bodies, which name
		/// GSaleRequestID, CenterProjectId1, CenterProjectId2 and MasrafUnitId, are compiled
		/// against columns that already exist.
		/// </summary>
		private void Alter_FormulaToCenterBase()
		{
			// Drops FormulaId and CbId. The GFormulaId and GCbId columns stay, and the insert and
			// select procedures below still rely on them.
			string script = @"ALTER TABLE dbo.FormulaToCenterBase
	DROP COLUMN FormulaId, CbId";
			ExecuteCommand(script);
			script = @"ALTER TABLE dbo.FormulaToCenterBase
	DROP COLUMN GetTransferLastDate, GetTransferLastTime, SiteCode";
			ExecuteCommand(script);
			// Widens both function columns to nvarchar(10) before the padding update, so the
			// ten-character padded values fit in the column.
			script = @"ALTER TABLE dbo.FormulaToCenterBase ALTER COLUMN PersonelFunction nvarchar(10)
ALTER TABLE dbo.FormulaToCenterBase ALTER COLUMN MachineFunction nvarchar(10)";
			ExecuteCommand(script);
			// Prefixes '00' only to values exactly eight characters long. For example, '12345678'
			// becomes '0012345678'. Values of any other length are left unchanged, and so are
			// NULLs, because LEN of NULL is NULL and the WHERE test is not true.
			script = @"UPDATE FormulaToCenterBase SET PersonelFunction = '00' + PersonelFunction WHERE LEN(PersonelFunction) = 8
UPDATE FormulaToCenterBase SET MachineFunction = '00' + MachineFunction WHERE LEN(MachineFunction) = 8";
			ExecuteCommand(script);
			// The four links are nullable, so existing rows receive NULL. The select procedure
			// below still returns those rows through its LEFT OUTER JOINs.
			script = @"ALTER TABLE dbo.FormulaToCenterBase ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
			ExecuteCommand(script);
			// Adding a NOT NULL column to a table that already has rows succeeds because of the
			// DEFAULT constraint, which writes 0 into every existing row; the same holds for the
			// three price columns after it. decimal(18, 0) keeps no fractional digits, so a value
			// such as 12.5 is stored rounded to 13.
			script = @"ALTER TABLE dbo.FormulaToCenterBase ADD
	Avgprice decimal(18, 0) NOT NULL CONSTRAINT DF_FormulaToCenterBase_Avgprice DEFAULT 0";
			ExecuteCommand(script);
			script = @"ALTER TABLE dbo.FormulaToCenterBase ADD
	Standardprice decimal(18, 0) NOT NULL CONSTRAINT DF_FormulaToCenterBase_Standardprice DEFAULT 0";
			ExecuteCommand(script);
			script = @"ALTER TABLE dbo.FormulaToCenterBase ADD
	SarbarAvgPrice decimal(18, 0) NOT NULL CONSTRAINT DF_FormulaToCenterBase_SabarAvgPrice DEFAULT 0";
			ExecuteCommand(script);
			script = @"ALTER TABLE dbo.FormulaToCenterBase ADD
	SarbarStandardPrice decimal(18, 0) NOT NULL CONSTRAINT DF_FormulaToCenterBase_SarbarStandardPrice DEFAULT 0";
			ExecuteCommand(script);
			// The insert procedure generates the row key with NEWID() and returns it as a one-row
			// result set. SET NOCOUNT ON keeps the INSERT's row-count message from coming before
			// that result. The four new parameters default to NULL, so callers that pass only the
			// first four still succeed. The price columns are not in the column list, so they take
			// their default of 0.
			script = @"ALTER PROCEDURE [dbo].[usp_FormulaToCenterBaseInsert]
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
			ExecuteCommand(script);
			// Returns every mapping of one formula with its display codes and names. The INNER
			// JOINs leave out a mapping whose formula or cost-centre row is missing. The LEFT
			// OUTER JOINs keep mappings that have no sale request, project or MasrafUnit, and give
			// NULL for those names. View_CenterProjects is joined twice under separate aliases,
			// once for each project link.
			script = @"ALTER PROCEDURE [dbo].[usp_FormulaToCenterBaseSelectAllByFormulaId]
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
			ExecuteCommand(script);
		}

		/// <summary>
		/// Creates the table and then grows it with one ALTER per batch. Each later ALTER needs the
		/// CREATE to have succeeded, and the view at the end reads every column added here.
		/// </summary>
		private void Create_ProductionService()
		{
			// ProductionServiceId is only an identity counter; the clustered primary key is the
			// GUID column.
			string script = @"CREATE TABLE [dbo].[ProductionService](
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
			ExecuteCommand(script);
			// With this default, inserts may omit GProductionServiceId and still satisfy its NOT
			// NULL rule.
			script = @"ALTER TABLE [dbo].[ProductionService] ADD  CONSTRAINT [DF_ProductionService_GProductionServiceId]  DEFAULT (newid()) FOR [GProductionServiceId]";
			ExecuteCommand(script);
			script = @"ALTER TABLE dbo.ProductionService ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
			ExecuteCommand(script);
			// Each nullable link gets its own batch. The view below joins GDebitAccID to
			// tblCoding, and joins GPeymankarID and the three sub-detail IDs to tblSubDetailGroup.
			script = @"ALTER TABLE dbo.ProductionService ADD GDebitAccID uniqueidentifier NULL ";
			ExecuteCommand(script);
			script = @"ALTER TABLE dbo.ProductionService ADD GSubDetailID uniqueidentifier NULL ";
			ExecuteCommand(script);
			script = @"ALTER TABLE dbo.ProductionService ADD GSubDetailID5 uniqueidentifier NULL ";
			ExecuteCommand(script);
			script = @"ALTER TABLE dbo.ProductionService ADD GSubDetailID6 uniqueidentifier NULL ";
			ExecuteCommand(script);
			script = @"ALTER TABLE dbo.ProductionService ADD GPeymankarID uniqueidentifier NULL ";
			ExecuteCommand(script);
			// Sets the final type of Quantity: up to 25 digits with 8 after the point, replacing
			// the (18, 4) given at creation. ALTER COLUMN sets nullability afresh, so NOT NULL is
			// repeated to keep it.
			script = @"ALTER TABLE dbo.ProductionService ALTER COLUMN [Quantity] [decimal](25, 8) NOT NULL ";
			ExecuteCommand(script);
			// Creates a placeholder view so that the ALTER VIEW that follows has an object to
			// alter when the view does not exist yet. If the view already exists, the ALTER still
			// replaces its definition.
			script = @"CREATE VIEW View_ProductionService AS SELECT 1 AS Id ";
			ExecuteCommand(script);
			// Only the ServiceInfo join is INNER, so a row whose GServiceId has no ServiceInfo
			// match does not appear in the view. All other lookups are LEFT OUTER and give NULL
			// codes and names when the ID is NULL or unmatched. tblSubDetailGroup is joined four
			// times: Sdtl for the contractor, and Sdtl4 to Sdtl6 for the three sub-detail IDs.
			// AccCode and AccName are unqualified, so each must resolve to exactly one joined
			// source, or the ALTER fails as ambiguous.
			script = @"ALTER VIEW[dbo].[View_ProductionService]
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
			ExecuteCommand(script);
		}

		/// <summary>
		/// Adds the contractor account columns first, then rewrites both settings procedures, whose
		/// bodies reference those columns.
		/// </summary>
		private void Alter_IndustrySanadSetting()
		{
			// The columns are nullable, so existing settings rows take NULL and no default is
			// needed.
			string script = @"ALTER TABLE dbo.IndustrySanadSetting ADD
	GAbsPaymankarAccId uniqueidentifier NULL,
	GAbsPaymankarSubDetailId4 uniqueidentifier NULL,
	GAbsPaymankarSubDetailId5 uniqueidentifier NULL,
	GAbsPaymankarSubDetailId6 uniqueidentifier NULL";
			ExecuteCommand(script);
			// None of the twenty parameters has a default, so every caller must now pass all of
			// them, including the four contractor parameters; NULL is allowed as a value. As in
			// the other insert procedure, the key comes from NEWID() and is returned as a one-row
			// result.
			script = @"ALTER PROCEDURE [dbo].[usp_IndustrySanadSettingInsert]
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
			ExecuteCommand(script);
			// Returns every settings row, with each account ID resolved to its AccCode and each
			// sub-detail ID to its SubDetailCode. The query uses nested RIGHT OUTER JOINs and a
			// late ON clause for tblSubDetailGroup_8, but every join keeps IndustrySanadSetting as
			// the preserved side. So each settings row appears even when a lookup finds no match,
			// with NULL in that code. A row is repeated only if a looked-up ID matches more than
			// one row. The query has no WHERE clause and reads the whole table.
			script = @"ALTER PROCEDURE [dbo].[usp_IndustrySanadSettingSelectAll] AS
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
			ExecuteCommand(script);
		}

		/// <summary>
		/// Creates the other-costs table, then adds its two defaults in a second batch, which needs
		/// the table from the first.
		/// </summary>
		private void Create_ProductionOtherCost()
		{
			// As in ProductionService, the identity column is not the key; the clustered primary
			// key is the GUID. Price is decimal(18, 0), so amounts are stored as whole numbers.
			string script = @"CREATE TABLE [dbo].[ProductionOtherCost](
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
			ExecuteCommand(script);
			// Both constraints are added in one batch. An insert that omits PardakhtTypeCode gets
			// 4, and one that omits GProductionOtherCostId gets a new NEWID() value.
			script = @"ALTER TABLE [dbo].[ProductionOtherCost] ADD  CONSTRAINT [DF_ProductionOtherCost_GProductionOtherCostId]  DEFAULT (newid()) FOR [GProductionOtherCostId]
ALTER TABLE [dbo].[ProductionOtherCost] ADD  CONSTRAINT [DF_ProductionOtherCost_PardakhtTypeCode]  DEFAULT ((4)) FOR [PardakhtTypeCode]";
			ExecuteCommand(script);
		}
	}
}
