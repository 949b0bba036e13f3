/*
 * Database schema changes are written here as T-SQL text and sent to the server one batch at a
 * time through ExecuteCommand. Alter_FormulaToCenterBase reshapes FormulaToCenterBase and its
 * insert and select procedures, Create_ProductionService builds the ProductionService table and a
 * view over it, Alter_IndustrySanadSetting adds the Paymankar posting columns and rewrites two
 * procedures, and Create_ProductionOtherCost creates the ProductionOtherCost table. The methods
 * share no state other than the database: each builds its own local Sql string. Within each method
 * the order matters, because a procedure or view may only name columns that an earlier batch has
 * already added.
 */
using ArgessAccBusiness;
using ArgessAccModel;
using DORSANEX.IndustrialAccBLL;
using DORSANEX.IndustrialAccModel;
using DORSANEX.CommonLibrary;

namespace DORSANEX.IndustrialAcc
{
    public partial class FixTables
    {

        /// <summary>
        /// Reworks FormulaToCenterBase in ten batches. It drops five columns, widens the two
        /// function columns and pads them, and adds four nullable link columns and four price
        /// columns. It then replaces usp_FormulaToCenterBaseInsert and
        /// usp_FormulaToCenterBaseSelectAllByFormulaId so they match the new columns. Each ALTER
        /// assumes the table is still in its earlier shape. A second run would fail at the
        /// database, because the dropped columns are already gone and the added ones already exist.
        /// </summary>
        private void Alter_FormulaToCenterBase()
        {
            // Sql is reused for every batch. A plain assignment starts a new batch, and each "Sql
            // = Sql +" adds one line to it, separated by CRLF.
            string Sql;

            // The five dropped columns are split across two ALTER statements, and each goes to
            // ExecuteCommand as its own batch.
            Sql = "ALTER TABLE dbo.FormulaToCenterBase" + "\r\n";
            Sql = Sql + "	DROP COLUMN FormulaId, CbId";
            ExecuteCommand(Sql);

            Sql = "ALTER TABLE dbo.FormulaToCenterBase" + "\r\n";
            Sql = Sql + "	DROP COLUMN GetTransferLastDate, GetTransferLastTime, SiteCode";
            ExecuteCommand(Sql);

            // Both ALTER COLUMN statements travel in one batch; SQL Server runs several statements
            // in a batch one after another. The widening to nvarchar(10) has to happen before the
            // padding update below, so that the 10-character padded values fit.
            Sql = "ALTER TABLE dbo.FormulaToCenterBase ALTER COLUMN PersonelFunction nvarchar(10)" + "\r\n";
            Sql = Sql + "ALTER TABLE dbo.FormulaToCenterBase ALTER COLUMN MachineFunction nvarchar(10)";
            ExecuteCommand(Sql);

            // Only values exactly 8 characters long get two leading zeros. For example, '12345678'
            // becomes '0012345678', while values of any other length, and NULLs, are left as they
            // are. Both UPDATEs run in the same batch.
            Sql = "UPDATE FormulaToCenterBase SET PersonelFunction = '00' + PersonelFunction WHERE LEN(PersonelFunction) = 8" + "\r\n";
            Sql = Sql + "UPDATE FormulaToCenterBase SET MachineFunction = '00' + MachineFunction WHERE LEN(MachineFunction) = 8";
            ExecuteCommand(Sql);

            // The four link columns are nullable, so existing rows need no value for them. The
            // insert procedure below gives their parameters a default of NULL.
            Sql = "ALTER TABLE dbo.FormulaToCenterBase ADD" + "\r\n";
            Sql = Sql + "	GSaleRequestID uniqueidentifier NULL," + "\r\n";
            Sql = Sql + "	CenterProjectId1 uniqueidentifier NULL," + "\r\n";
            Sql = Sql + "    CenterProjectId2 uniqueidentifier NULL," + "\r\n";
            Sql = Sql + "    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(Sql);

            // The price columns are NOT NULL. The named DEFAULT 0 constraint lets SQL Server add
            // such a column to a table that already has rows, and it fills those rows with 0.
            // decimal(18, 0) keeps no fraction digits, so a value such as 12.6 is stored rounded
            // to 13.
            Sql = "ALTER TABLE dbo.FormulaToCenterBase ADD" + "\r\n";
            Sql = Sql + "	Avgprice decimal(18, 0) NOT NULL CONSTRAINT DF_FormulaToCenterBase_Avgprice DEFAULT 0";
            ExecuteCommand(Sql);

            // Each price column is added in its own batch. The extra tab-only line inside this
            // statement is just whitespace to the parser.
            Sql = "ALTER TABLE dbo.FormulaToCenterBase ADD" + "\r\n";
            Sql = Sql + "	" + "\r\n";
            Sql = Sql + "	Standardprice decimal(18, 0) NOT NULL CONSTRAINT DF_FormulaToCenterBase_Standardprice DEFAULT 0";
            ExecuteCommand(Sql);

            Sql = "ALTER TABLE dbo.FormulaToCenterBase ADD" + "\r\n";
            Sql = Sql + "	SarbarAvgPrice decimal(18, 0) NOT NULL CONSTRAINT DF_FormulaToCenterBase_SabarAvgPrice DEFAULT 0";
            ExecuteCommand(Sql);

            Sql = "ALTER TABLE dbo.FormulaToCenterBase ADD" + "\r\n";
            Sql = Sql + "	SarbarStandardPrice decimal(18, 0) NOT NULL CONSTRAINT DF_FormulaToCenterBase_SarbarStandardPrice DEFAULT 0";
            ExecuteCommand(Sql);

            // ALTER PROCEDURE needs usp_FormulaToCenterBaseInsert to exist already. The procedure
            // makes the new row key with NEWID() and returns it as a one-row result column named
            // GFormulaToCenterBaseId. The four price columns are not in its insert list, so rows
            // inserted through it take their default of 0. SET NOCOUNT ON stops the row-count
            // message, so the caller sees only the SELECT result.
            Sql = "ALTER PROCEDURE [dbo].[usp_FormulaToCenterBaseInsert] " + "\r\n";
            Sql = Sql + "(" + "\r\n";
            Sql = Sql + "	@GFormulaId uniqueidentifier," + "\r\n";
            Sql = Sql + "	@GCbId uniqueidentifier," + "\r\n";
            Sql = Sql + "	@PersonelFunction nvarchar(10)," + "\r\n";
            Sql = Sql + "	@MachineFunction nvarchar(10)," + "\r\n";
            // These four parameters default to NULL, so a call that passes only the first four
            // arguments still inserts a row with the links left empty.
            Sql = Sql + "    @GSaleRequestID uniqueidentifier = NULL," + "\r\n";
            Sql = Sql + "    @CenterProjectId1 uniqueidentifier = NULL," + "\r\n";
            Sql = Sql + "    @CenterProjectId2 uniqueidentifier = NULL," + "\r\n";
            Sql = Sql + "    @MasrafUnitId uniqueidentifier = NULL" + "\r\n";
            Sql = Sql + ")" + "\r\n";
            Sql = Sql + "AS" + "\r\n";
            Sql = Sql + "" + "\r\n";
            Sql = Sql + "SET NOCOUNT ON" + "\r\n";
            Sql = Sql + "" + "\r\n";
            Sql = Sql + "DECLARE @GFormulaToCenterBaseId uniqueidentifier" + "\r\n";
            Sql = Sql + "SET @GFormulaToCenterBaseId = NEWID()" + "\r\n";
            Sql = Sql + "" + "\r\n";
            Sql = Sql + "INSERT INTO [FormulaToCenterBase] (" + "\r\n";
            Sql = Sql + "	[GFormulaToCenterBaseId]," + "\r\n";
            Sql = Sql + "	[GFormulaId]," + "\r\n";
            Sql = Sql + "	[GCbId]," + "\r\n";
            Sql = Sql + "	[PersonelFunction]," + "\r\n";
            Sql = Sql + "	[MachineFunction]," + "\r\n";
            Sql = Sql + "    [GSaleRequestID]," + "\r\n";
            Sql = Sql + "    [CenterProjectId1]," + "\r\n";
            Sql = Sql + "    [CenterProjectId2]," + "\r\n";
            Sql = Sql + "    [MasrafUnitId]" + "\r\n";
            Sql = Sql + ") VALUES (" + "\r\n";
            Sql = Sql + "	@GFormulaToCenterBaseId," + "\r\n";
            Sql = Sql + "	@GFormulaId," + "\r\n";
            Sql = Sql + "	@GCbId," + "\r\n";
            Sql = Sql + "	@PersonelFunction," + "\r\n";
            Sql = Sql + "	@MachineFunction," + "\r\n";
            Sql = Sql + "    @GSaleRequestID," + "\r\n";
            Sql = Sql + "    @CenterProjectId1," + "\r\n";
            Sql = Sql + "    @CenterProjectId2," + "\r\n";
            Sql = Sql + "    @MasrafUnitId" + "\r\n";
            Sql = Sql + ")" + "\r\n";
            Sql = Sql + "" + "\r\n";
            Sql = Sql + "SELECT @GFormulaToCenterBaseId AS GFormulaToCenterBaseId";
            ExecuteCommand(Sql);

            // The select procedure returns every FormulaToCenterBase column through ".*",
            // including the new price columns, together with display codes and names. The INNER
            // JOINs to Formula and tblCenterBase drop any row whose formula or center base has no
            // match. The optional links use LEFT OUTER JOINs, so a row whose link ids are NULL
            // still appears, with NULL codes and names. View_CenterProjects is joined twice, as
            // Vcp1 and Vcp2, so that each project column gets its own code and name.
            Sql = "ALTER PROCEDURE [dbo].[usp_FormulaToCenterBaseSelectAllByFormulaId] " + "\r\n";
            Sql = Sql + "(" + "\r\n";
            Sql = Sql + "	@GFormulaId uniqueidentifier" + "\r\n";
            Sql = Sql + ")" + "\r\n";
            Sql = Sql + "AS" + "\r\n";
            Sql = Sql + "" + "\r\n";
            Sql = Sql + "SET NOCOUNT ON" + "\r\n";
            Sql = Sql + "" + "\r\n";
            Sql = Sql + "SELECT dbo.FormulaToCenterBase.*, dbo.tblCenterBase.cbCode, dbo.tblCenterBase.cbName, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, " + "\r\n";
            Sql = Sql + "    Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, " + "\r\n";
            Sql = Sql + "    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName" + "\r\n";
            Sql = Sql + "FROM   dbo.FormulaToCenterBase INNER JOIN" + "\r\n";
            Sql = Sql + "    dbo.Formula ON dbo.FormulaToCenterBase.GFormulaId = dbo.Formula.GFormulaId INNER JOIN" + "\r\n";
            Sql = Sql + "    dbo.tblCenterBase ON dbo.FormulaToCenterBase.GCbId = dbo.tblCenterBase.GCbID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "    dbo.View_SaleRequestMaster AS Sr ON FormulaToCenterBase.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "    dbo.View_CenterProjects AS Vcp1 ON FormulaToCenterBase.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "    dbo.View_CenterProjects AS Vcp2 ON FormulaToCenterBase.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "    dbo.MasrafUnit AS Mu ON FormulaToCenterBase.MasrafUnitId = Mu.MasrafUnitId" + "\r\n";
            Sql = Sql + "WHERE  dbo.FormulaToCenterBase.GFormulaId = @GFormulaId";
            ExecuteCommand(Sql);

        }

        /// <summary>
        /// Creates ProductionService, adds its default and extra columns step by step, widens
        /// Quantity, and then defines View_ProductionService over the finished table. The view is
        /// created last because it selects the columns that the earlier ALTERs add. Running this
        /// method a second time fails at the CREATE TABLE, because the table already exists.
        /// </summary>
        private void Create_ProductionService()
        {
            string Sql;

            // The table has two keys. ProductionServiceId is a bigint IDENTITY that numbers rows
            // automatically. GProductionServiceId is a uniqueidentifier marked ROWGUIDCOL, and it
            // is the clustered primary key. Quantity starts as decimal(18, 4) and is widened
            // further down.
            Sql = "CREATE TABLE [dbo].[ProductionService](" + "\r\n";
            Sql = Sql + "	[ProductionServiceId] [bigint] IDENTITY(1,1) NOT NULL," + "\r\n";
            Sql = Sql + "	[GProductionServiceId] [uniqueidentifier] ROWGUIDCOL  NOT NULL," + "\r\n";
            Sql = Sql + "	[GServiceId] [uniqueidentifier] NOT NULL," + "\r\n";
            Sql = Sql + "	[Quantity] [decimal](18, 4) NOT NULL," + "\r\n";
            Sql = Sql + "	[UnitPrice] [decimal](18, 0) NOT NULL," + "\r\n";
            Sql = Sql + "	[GCompanyID] [uniqueidentifier] NULL," + "\r\n";
            Sql = Sql + "	[GProductionId] [uniqueidentifier] NULL," + "\r\n";
            Sql = Sql + "	[Description] [nvarchar](100) NULL," + "\r\n";
            Sql = Sql + " CONSTRAINT [PK_ProductionService] PRIMARY KEY CLUSTERED " + "\r\n";
            Sql = Sql + "(" + "\r\n";
            Sql = Sql + "	[GProductionServiceId] ASC" + "\r\n";
            Sql = Sql + ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]" + "\r\n";
            Sql = Sql + ") ON [PRIMARY]";
            ExecuteCommand(Sql);
            
            // The newid() default lets an insert leave out GProductionServiceId and still satisfy
            // its NOT NULL primary key.
            Sql = "ALTER TABLE [dbo].[ProductionService] ADD  CONSTRAINT [DF_ProductionService_GProductionServiceId]  DEFAULT (newid()) FOR [GProductionServiceId]";
            ExecuteCommand(Sql);

            // Adds the same four nullable link columns as FormulaToCenterBase; the view joins them
            // to the same lookup sources.
            Sql = "ALTER TABLE dbo.ProductionService ADD" + "\r\n";
            Sql = Sql + "	GSaleRequestID uniqueidentifier NULL," + "\r\n";
            Sql = Sql + "	CenterProjectId1 uniqueidentifier NULL," + "\r\n";
            Sql = Sql + "    CenterProjectId2 uniqueidentifier NULL," + "\r\n";
            Sql = Sql + "    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(Sql);

            // The debit account column, the three sub-detail columns and GPeymankarID are each
            // added in a separate single-column batch. All are nullable, so existing rows stay
            // valid.
            Sql = "ALTER TABLE dbo.ProductionService ADD GDebitAccID uniqueidentifier NULL ";
            ExecuteCommand(Sql);

            Sql = "ALTER TABLE dbo.ProductionService ADD GSubDetailID uniqueidentifier NULL ";
            ExecuteCommand(Sql);

            Sql = "ALTER TABLE dbo.ProductionService ADD GSubDetailID5 uniqueidentifier NULL ";
            ExecuteCommand(Sql);

            Sql = "ALTER TABLE dbo.ProductionService ADD GSubDetailID6 uniqueidentifier NULL ";
            ExecuteCommand(Sql);

            Sql = "ALTER TABLE dbo.ProductionService ADD GPeymankarID uniqueidentifier NULL ";
            ExecuteCommand(Sql);

            // decimal(18, 4) leaves 14 digits before the point, and decimal(25, 8) leaves 17, so
            // every value already stored still fits after the change. The scale also grows from 4
            // to 8 places. For example, 12.3456 is stored as 12.34560000.
            Sql = "ALTER TABLE dbo.ProductionService ALTER COLUMN [Quantity] [decimal](25, 8) NOT NULL ";
            ExecuteCommand(Sql);

            // CREATE VIEW has to be the only statement in its batch, and ALTER VIEW needs the view
            // to exist already. So a one-column placeholder view is created first and then
            // replaced by the real definition in the next batch.
            Sql = "CREATE VIEW View_ProductionService AS SELECT 1 AS Id ";
            ExecuteCommand(Sql);

            // The view lists explicit columns rather than "*". The INNER JOIN to ServiceInfo hides
            // any ProductionService row whose GServiceId has no ServiceInfo match, while every
            // other lookup is a LEFT OUTER JOIN. tblSubDetailGroup is joined four times: Sdtl for
            // GPeymankarID, and Sdtl4, Sdtl5 and Sdtl6 for the three sub-detail columns. AccCode
            // and AccName are written without a prefix and resolve to tblCoding (Cd). Adding
            // another joined source that has columns with those names would make them ambiguous.
            Sql = "ALTER VIEW[dbo].[View_ProductionService]" + "\r\n";
            Sql = Sql + "AS" + "\r\n";
            Sql = Sql + "SELECT Pds.ProductionServiceId, Pds.GProductionServiceId, Pds.GServiceId, Pds.Quantity, Pds.UnitPrice, Pds.GCompanyID, Pds.GProductionId, " + "\r\n";
            Sql = Sql + "	Pds.Description, Pds.GSaleRequestID, Pds.CenterProjectId1, Pds.CenterProjectId2, Pds.MasrafUnitId, SI.ServiceCode, SI.ServiceName, " + "\r\n";
            Sql = Sql + "	Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, " + "\r\n";
            Sql = Sql + "	Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, Pds.GPeymankarID, Sdtl.SubDetailCode AS PeymankarNo, " + "\r\n";
            Sql = Sql + "	Sdtl.SubDetailName AS PeymankarName, Pds.GDebitAccID, AccCode, AccName, Pds.GSubDetailID, Pds.GSubDetailID5, Pds.GSubDetailID6," + "\r\n";
            Sql = Sql + "	Sdtl4.SubDetailCode, Sdtl4.SubDetailName, Sdtl5.SubDetailCode AS SubDetailCode5, Sdtl5.SubDetailName AS SubDetailName5, " + "\r\n";
            Sql = Sql + "	Sdtl6.SubDetailCode AS SubDetailCode6, Sdtl6.SubDetailName AS SubDetailName6" + "\r\n";
            Sql = Sql + "FROM  dbo.ProductionService AS Pds INNER JOIN" + "\r\n";
            Sql = Sql + "	dbo.ServiceInfo AS SI ON Pds.GServiceId = SI.GServiceID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "	dbo.tblSubDetailGroup AS Sdtl ON Pds.GPeymankarID = Sdtl.GSubDetailID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "	dbo.View_SaleRequestMaster AS Sr ON Pds.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "	dbo.View_CenterProjects AS Vcp1 ON Pds.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "	dbo.View_CenterProjects AS Vcp2 ON Pds.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "	dbo.MasrafUnit AS Mu ON Pds.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "	dbo.tblCoding AS Cd ON Pds.GDebitAccID = Cd.GAccID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "	dbo.tblSubDetailGroup AS Sdtl4 ON Pds.GSubDetailID = Sdtl4.GSubDetailID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "	dbo.tblSubDetailGroup AS Sdtl5 ON Pds.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "	dbo.tblSubDetailGroup AS Sdtl6 ON Pds.GSubDetailID6 = Sdtl6.GSubDetailID";
            ExecuteCommand(Sql);
        }

        /// <summary>
        /// Adds four nullable columns for the Paymankar account and its level 4, 5 and 6
        /// sub-details to IndustrySanadSetting. It then replaces the insert and select-all
        /// procedures so they carry those columns. The column batch has to run first, because both
        /// procedures name the new columns.
        /// </summary>
        private void Alter_IndustrySanadSetting()
        {
            string Sql;

            Sql = "ALTER TABLE dbo.IndustrySanadSetting ADD" + "\r\n";
            Sql = Sql + "	GAbsPaymankarAccId uniqueidentifier NULL," + "\r\n";
            Sql = Sql + "	GAbsPaymankarSubDetailId4 uniqueidentifier NULL," + "\r\n";
            Sql = Sql + "	GAbsPaymankarSubDetailId5 uniqueidentifier NULL," + "\r\n";
            Sql = Sql + "	GAbsPaymankarSubDetailId6 uniqueidentifier NULL";
            ExecuteCommand(Sql);

            // The insert procedure takes 20 parameters in five groups of four: an account id
            // followed by sub-detail ids for levels 4, 5 and 6. None of the parameters has a
            // default, so every caller has to supply all 20, including the four Paymankar values.
            // The procedure makes the new key with NEWID() and returns it as
            // GIndustrySanadSettingId.
            Sql = "ALTER PROCEDURE [dbo].[usp_IndustrySanadSettingInsert] " + "\r\n";
            Sql = Sql + "(" + "\r\n";
            Sql = Sql + "	@GIngCostAccId uniqueidentifier," + "\r\n";
            Sql = Sql + "	@GIngCostSubDetailId4 uniqueidentifier," + "\r\n";
            Sql = Sql + "	@GIngCostSubDetailId5 uniqueidentifier," + "\r\n";
            Sql = Sql + "	@GIngCostSubDetailId6 uniqueidentifier," + "\r\n";
            Sql = Sql + "	@GAbsMaterialAccId uniqueidentifier," + "\r\n";
            Sql = Sql + "	@GAbsMaterialSubDetailId4 uniqueidentifier," + "\r\n";
            Sql = Sql + "	@GAbsMaterialSubDetailId5 uniqueidentifier," + "\r\n";
            Sql = Sql + "	@GAbsMaterialSubDetailId6 uniqueidentifier," + "\r\n";
            Sql = Sql + "	@GAbsPaymentAccId uniqueidentifier," + "\r\n";
            Sql = Sql + "	@GAbsPaymentSubDetailId4 uniqueidentifier," + "\r\n";
            Sql = Sql + "	@GAbsPaymentSubDetailId5 uniqueidentifier," + "\r\n";
            Sql = Sql + "	@GAbsPaymentSubDetailId6 uniqueidentifier," + "\r\n";
            Sql = Sql + "	@GAbsHeadAccId uniqueidentifier," + "\r\n";
            Sql = Sql + "	@GAbsHeadSubDetailId4 uniqueidentifier," + "\r\n";
            Sql = Sql + "	@GAbsHeadSubDetailId5 uniqueidentifier," + "\r\n";
            Sql = Sql + "	@GAbsHeadSubDetailId6 uniqueidentifier," + "\r\n";
            Sql = Sql + "	@GAbsPaymankarAccId	uniqueidentifier," + "\r\n";
            Sql = Sql + "	@GAbsPaymankarSubDetailId4	uniqueidentifier," + "\r\n";
            Sql = Sql + "	@GAbsPaymankarSubDetailId5	uniqueidentifier," + "\r\n";
            Sql = Sql + "	@GAbsPaymankarSubDetailId6	uniqueidentifier" + "\r\n";
            Sql = Sql + ")" + "\r\n";
            Sql = Sql + "AS" + "\r\n";
            Sql = Sql + "" + "\r\n";
            Sql = Sql + "SET NOCOUNT ON" + "\r\n";
            Sql = Sql + "" + "\r\n";
            Sql = Sql + "DECLARE @GIndustrySanadSettingId uniqueidentifier" + "\r\n";
            Sql = Sql + "SET @GIndustrySanadSettingId = NEWID()" + "\r\n";
            Sql = Sql + "" + "\r\n";
            Sql = Sql + "INSERT INTO [IndustrySanadSetting] (" + "\r\n";
            Sql = Sql + "	[GIndustrySanadSettingId]," + "\r\n";
            Sql = Sql + "    [GIngCostAccId]," + "\r\n";
            Sql = Sql + "    [GIngCostSubDetailId4]," + "\r\n";
            Sql = Sql + "    [GIngCostSubDetailId5]," + "\r\n";
            Sql = Sql + "    [GIngCostSubDetailId6]," + "\r\n";
            Sql = Sql + "    [GAbsMaterialAccId]," + "\r\n";
            Sql = Sql + "    [GAbsMaterialSubDetailId4]," + "\r\n";
            Sql = Sql + "    [GAbsMaterialSubDetailId5]," + "\r\n";
            Sql = Sql + "    [GAbsMaterialSubDetailId6]," + "\r\n";
            Sql = Sql + "    [GAbsPaymentAccId]," + "\r\n";
            Sql = Sql + "    [GAbsPaymentSubDetailId4]," + "\r\n";
            Sql = Sql + "    [GAbsPaymentSubDetailId5]," + "\r\n";
            Sql = Sql + "    [GAbsPaymentSubDetailId6]," + "\r\n";
            Sql = Sql + "    [GAbsHeadAccId]," + "\r\n";
            Sql = Sql + "    [GAbsHeadSubDetailId4]," + "\r\n";
            Sql = Sql + "    [GAbsHeadSubDetailId5]," + "\r\n";
            Sql = Sql + "    [GAbsHeadSubDetailId6]," + "\r\n";
            Sql = Sql + "	[GAbsPaymankarAccId]," + "\r\n";
            Sql = Sql + "	[GAbsPaymankarSubDetailId4]," + "\r\n";
            Sql = Sql + "	[GAbsPaymankarSubDetailId5]," + "\r\n";
            Sql = Sql + "	[GAbsPaymankarSubDetailId6]" + "\r\n";
            Sql = Sql + ") VALUES (" + "\r\n";
            Sql = Sql + "	@GIndustrySanadSettingId," + "\r\n";
            Sql = Sql + "    @GIngCostAccId," + "\r\n";
            Sql = Sql + "    @GIngCostSubDetailId4," + "\r\n";
            Sql = Sql + "    @GIngCostSubDetailId5," + "\r\n";
            Sql = Sql + "    @GIngCostSubDetailId6," + "\r\n";
            Sql = Sql + "    @GAbsMaterialAccId," + "\r\n";
            Sql = Sql + "    @GAbsMaterialSubDetailId4," + "\r\n";
            Sql = Sql + "    @GAbsMaterialSubDetailId5," + "\r\n";
            Sql = Sql + "    @GAbsMaterialSubDetailId6," + "\r\n";
            Sql = Sql + "    @GAbsPaymentAccId," + "\r\n";
            Sql = Sql + "    @GAbsPaymentSubDetailId4," + "\r\n";
            Sql = Sql + "    @GAbsPaymentSubDetailId5," + "\r\n";
            Sql = Sql + "    @GAbsPaymentSubDetailId6," + "\r\n";
            Sql = Sql + "    @GAbsHeadAccId," + "\r\n";
            Sql = Sql + "    @GAbsHeadSubDetailId4," + "\r\n";
            Sql = Sql + "    @GAbsHeadSubDetailId5," + "\r\n";
            Sql = Sql + "    @GAbsHeadSubDetailId6," + "\r\n";
            Sql = Sql + "	@GAbsPaymankarAccId," + "\r\n";
            Sql = Sql + "	@GAbsPaymankarSubDetailId4," + "\r\n";
            Sql = Sql + "	@GAbsPaymankarSubDetailId5," + "\r\n";
            Sql = Sql + "	@GAbsPaymankarSubDetailId6" + "\r\n";
            Sql = Sql + ")" + "\r\n";
            Sql = Sql + "" + "\r\n";
            Sql = Sql + "SELECT @GIndustrySanadSettingId AS GIndustrySanadSettingId";
            ExecuteCommand(Sql);

            // The select-all procedure returns every setting row with the codes of its accounts
            // (from tblCoding) and sub-details (from tblSubDetailGroup). The alias numbers do not
            // follow the column order. tblCoding_4 is IngCost, _1 is AbsMaterial, _2 is
            // AbsPayment, and _3 is AbsHead. tblSubDetailGroup_12 is IngCost level 5 and _2 is
            // IngCost level 6. The aliases without a number, together with _13 and _14, belong to
            // Paymankar. Check this mapping before editing any alias.
            Sql = "ALTER PROCEDURE [dbo].[usp_IndustrySanadSettingSelectAll] AS" + "\r\n";
            Sql = Sql + "" + "\r\n";
            Sql = Sql + "SET NOCOUNT ON" + "\r\n";
            Sql = Sql + "" + "\r\n";
            Sql = Sql + "SELECT     dbo.IndustrySanadSetting.IndustrySanadSettingId, dbo.IndustrySanadSetting.GIndustrySanadSettingId, dbo.IndustrySanadSetting.GIngCostAccId, " + "\r\n";
            Sql = Sql + "                      dbo.IndustrySanadSetting.GIngCostSubDetailId4, dbo.IndustrySanadSetting.GIngCostSubDetailId5, dbo.IndustrySanadSetting.GIngCostSubDetailId6, " + "\r\n";
            Sql = Sql + "                      dbo.IndustrySanadSetting.GAbsMaterialAccId, dbo.IndustrySanadSetting.GAbsMaterialSubDetailId4, dbo.IndustrySanadSetting.GAbsMaterialSubDetailId5, " + "\r\n";
            Sql = Sql + "                      dbo.IndustrySanadSetting.GAbsMaterialSubDetailId6, dbo.IndustrySanadSetting.GAbsPaymentAccId, dbo.IndustrySanadSetting.GAbsPaymentSubDetailId4, " + "\r\n";
            Sql = Sql + "                      dbo.IndustrySanadSetting.GAbsPaymentSubDetailId5, dbo.IndustrySanadSetting.GAbsPaymentSubDetailId6, dbo.IndustrySanadSetting.GAbsHeadAccId, " + "\r\n";
            Sql = Sql + "                      dbo.IndustrySanadSetting.GAbsHeadSubDetailId4, dbo.IndustrySanadSetting.GAbsHeadSubDetailId5, dbo.IndustrySanadSetting.GAbsHeadSubDetailId6, " + "\r\n";
            Sql = Sql + "                      tblCoding_4.AccCode AS IngCostAccCode, tblCoding_1.AccCode AS AbsMaterialAccCode, tblCoding_2.AccCode AS AbsPaymentAccCode, " + "\r\n";
            Sql = Sql + "                      tblCoding_3.AccCode AS AbsHeadAccCode, tblSubDetailGroup_1.SubDetailCode AS IngCostSubDetailCode4, " + "\r\n";
            Sql = Sql + "                      tblSubDetailGroup_12.SubDetailCode AS IngCostSubDetailCode5, tblSubDetailGroup_2.SubDetailCode AS IngCostSubDetailCode6, " + "\r\n";
            Sql = Sql + "                      tblSubDetailGroup_3.SubDetailCode AS AbsMaterialSubDetailCode4, tblSubDetailGroup_4.SubDetailCode AS AbsMaterialSubDetailCode5, " + "\r\n";
            Sql = Sql + "                      tblSubDetailGroup_5.SubDetailCode AS AbsMaterialSubDetailCode6, tblSubDetailGroup_6.SubDetailCode AS AbsPaymentSubDetailCode4, " + "\r\n";
            Sql = Sql + "                      tblSubDetailGroup_7.SubDetailCode AS AbsPaymentSubDetailCode5, tblSubDetailGroup_8.SubDetailCode AS AbsPaymentSubDetailCode6, " + "\r\n";
            Sql = Sql + "                      tblSubDetailGroup_9.SubDetailCode AS AbsHeadSubDetailCode4, tblSubDetailGroup_10.SubDetailCode AS AbsHeadSubDetailCode5, " + "\r\n";
            Sql = Sql + "                      tblSubDetailGroup_11.SubDetailCode AS AbsHeadSubDetailCode6, dbo.IndustrySanadSetting.GAbsPaymankarAccId, " + "\r\n";
            Sql = Sql + "                      dbo.tblCoding.AccCode AS AbsPaymankarAccCode, dbo.IndustrySanadSetting.GAbsPaymankarSubDetailId4, " + "\r\n";
            Sql = Sql + "                      dbo.tblSubDetailGroup.SubDetailCode AS AbsPaymankarSubDetailCode4, dbo.IndustrySanadSetting.GAbsPaymankarSubDetailId5, " + "\r\n";
            Sql = Sql + "                      tblSubDetailGroup_13.SubDetailCode AS AbsPaymankarSubDetailCode5, dbo.IndustrySanadSetting.GAbsPaymankarSubDetailId6, " + "\r\n";
            Sql = Sql + "                      tblSubDetailGroup_14.SubDetailCode AS AbsPaymankarSubDetailCode6" + "\r\n";
            // The join begins with tblSubDetailGroup_8 RIGHT OUTER JOIN a nested join. That nested
            // join itself starts with tblSubDetailGroup_14 RIGHT OUTER JOIN IndustrySanadSetting,
            // and it closes at the double "ON" after tblSubDetailGroup_5. Every join keeps
            // IndustrySanadSetting on its preserved side. So each setting row is returned exactly
            // once, even when all of its referenced ids are NULL or unmatched, as long as
            // GSubDetailID and GAccID are unique in their tables.
            Sql = Sql + "FROM         dbo.tblSubDetailGroup AS tblSubDetailGroup_8 RIGHT OUTER JOIN" + "\r\n";
            Sql = Sql + "                      dbo.tblSubDetailGroup AS tblSubDetailGroup_14 RIGHT OUTER JOIN" + "\r\n";
            Sql = Sql + "                      dbo.IndustrySanadSetting ON tblSubDetailGroup_14.GSubDetailID = dbo.IndustrySanadSetting.GAbsPaymankarSubDetailId6 LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "                      dbo.tblSubDetailGroup AS tblSubDetailGroup_13 ON dbo.IndustrySanadSetting.GAbsPaymankarSubDetailId5 = tblSubDetailGroup_13.GSubDetailID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "                      dbo.tblSubDetailGroup ON dbo.IndustrySanadSetting.GAbsPaymankarSubDetailId4 = dbo.tblSubDetailGroup.GSubDetailID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "                      dbo.tblCoding ON dbo.IndustrySanadSetting.GAbsPaymankarAccId = dbo.tblCoding.GAccID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "                      dbo.tblSubDetailGroup AS tblSubDetailGroup_2 ON dbo.IndustrySanadSetting.GIngCostSubDetailId6 = tblSubDetailGroup_2.GSubDetailID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "                      dbo.tblSubDetailGroup AS tblSubDetailGroup_3 ON dbo.IndustrySanadSetting.GAbsMaterialSubDetailId4 = tblSubDetailGroup_3.GSubDetailID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "                      dbo.tblSubDetailGroup AS tblSubDetailGroup_12 ON dbo.IndustrySanadSetting.GIngCostSubDetailId5 = tblSubDetailGroup_12.GSubDetailID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "                      dbo.tblSubDetailGroup AS tblSubDetailGroup_11 ON dbo.IndustrySanadSetting.GAbsHeadSubDetailId6 = tblSubDetailGroup_11.GSubDetailID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "                      dbo.tblSubDetailGroup AS tblSubDetailGroup_7 ON dbo.IndustrySanadSetting.GAbsPaymentSubDetailId5 = tblSubDetailGroup_7.GSubDetailID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "                      dbo.tblSubDetailGroup AS tblSubDetailGroup_6 ON dbo.IndustrySanadSetting.GAbsPaymentSubDetailId4 = tblSubDetailGroup_6.GSubDetailID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "                      dbo.tblSubDetailGroup AS tblSubDetailGroup_10 ON dbo.IndustrySanadSetting.GAbsHeadSubDetailId5 = tblSubDetailGroup_10.GSubDetailID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "                      dbo.tblSubDetailGroup AS tblSubDetailGroup_9 ON dbo.IndustrySanadSetting.GAbsHeadSubDetailId4 = tblSubDetailGroup_9.GSubDetailID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "                      dbo.tblSubDetailGroup AS tblSubDetailGroup_5 ON dbo.IndustrySanadSetting.GAbsMaterialSubDetailId6 = tblSubDetailGroup_5.GSubDetailID ON " + "\r\n";
            Sql = Sql + "                      tblSubDetailGroup_8.GSubDetailID = dbo.IndustrySanadSetting.GAbsPaymentSubDetailId6 LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "                      dbo.tblSubDetailGroup AS tblSubDetailGroup_4 ON dbo.IndustrySanadSetting.GAbsMaterialSubDetailId5 = tblSubDetailGroup_4.GSubDetailID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "                      dbo.tblCoding AS tblCoding_3 ON dbo.IndustrySanadSetting.GAbsHeadAccId = tblCoding_3.GAccID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "                      dbo.tblCoding AS tblCoding_2 ON dbo.IndustrySanadSetting.GAbsPaymentAccId = tblCoding_2.GAccID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "                      dbo.tblCoding AS tblCoding_1 ON dbo.IndustrySanadSetting.GAbsMaterialAccId = tblCoding_1.GAccID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "                      dbo.tblCoding AS tblCoding_4 ON dbo.IndustrySanadSetting.GIngCostAccId = tblCoding_4.GAccID LEFT OUTER JOIN" + "\r\n";
            Sql = Sql + "                      dbo.tblSubDetailGroup AS tblSubDetailGroup_1 ON dbo.IndustrySanadSetting.GIngCostSubDetailId4 = tblSubDetailGroup_1.GSubDetailID";
            ExecuteCommand(Sql);

        }


        /// <summary>
        /// Creates ProductionOtherCost with a bigint IDENTITY counter and a uniqueidentifier
        /// clustered primary key, then adds two column defaults in one follow-up batch. A second
        /// run fails at the CREATE TABLE.
        /// </summary>
        private void Create_ProductionOtherCost()
        {
            string Sql;

            // Price is decimal(18, 0), so fraction digits are rounded away. GMoinId, GTafzilId,
            // GTafzil5Id and GTafzil6Id are nullable references. PardakhtTypeCode is a NOT NULL
            // tinyint, which holds values from 0 to 255.
            Sql = "CREATE TABLE [dbo].[ProductionOtherCost](" + "\r\n";
            Sql = Sql + "	[ProductionOtherCostId] [bigint] IDENTITY(1,1) NOT NULL," + "\r\n";
            Sql = Sql + "	[Description] [nvarchar](50) NULL," + "\r\n";
            Sql = Sql + "	[Price] [decimal](18, 0) NOT NULL," + "\r\n";
            Sql = Sql + "	[OtherCostTypeCode] [int] NULL," + "\r\n";
            Sql = Sql + "	[GProductionOtherCostId] [uniqueidentifier] ROWGUIDCOL  NOT NULL," + "\r\n";
            Sql = Sql + "	[GCompanyID] [uniqueidentifier] NULL," + "\r\n";
            Sql = Sql + "	[GProductionId] [uniqueidentifier] NULL," + "\r\n";
            Sql = Sql + "	[GMoinId] [uniqueidentifier] NULL," + "\r\n";
            Sql = Sql + "	[GTafzilId] [uniqueidentifier] NULL," + "\r\n";
            Sql = Sql + "	[GTafzil5Id] [uniqueidentifier] NULL," + "\r\n";
            Sql = Sql + "	[GTafzil6Id] [uniqueidentifier] NULL," + "\r\n";
            Sql = Sql + "	[PardakhtTypeCode] [tinyint] NOT NULL," + "\r\n";
            Sql = Sql + " CONSTRAINT [PK_ProductionOtherCost] PRIMARY KEY CLUSTERED " + "\r\n";
            Sql = Sql + "(" + "\r\n";
            Sql = Sql + "	[GProductionOtherCostId] ASC" + "\r\n";
            Sql = Sql + ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]" + "\r\n";
            Sql = Sql + ") ON [PRIMARY]";
            ExecuteCommand(Sql);


            // Both defaults are added in one batch after the table exists. Once they are in place,
            // an insert may leave out GProductionOtherCostId, which then gets newid(), and
            // PardakhtTypeCode, which then gets 4. Without the second default, an insert that
            // omits PardakhtTypeCode would fail on its NOT NULL rule.
            Sql = "ALTER TABLE [dbo].[ProductionOtherCost] ADD  CONSTRAINT [DF_ProductionOtherCost_GProductionOtherCostId]  DEFAULT (newid()) FOR [GProductionOtherCostId]" + "\r\n";
            Sql = Sql + "ALTER TABLE [dbo].[ProductionOtherCost] ADD  CONSTRAINT [DF_ProductionOtherCost_PardakhtTypeCode]  DEFAULT ((4)) FOR [PardakhtTypeCode]";
            ExecuteCommand(Sql);

        }

    }
}
