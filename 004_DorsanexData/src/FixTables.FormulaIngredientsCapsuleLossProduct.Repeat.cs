/*
 * Brings the formula-related tables Ingredients, Capsule and LossProduct up to one schema by
 * sending a fixed series of T-SQL batches through ExecuteCommand, and rewrites the stored
 * procedures that insert and list their rows. Each method builds one command string at a time,
 * runs it, then reuses the same local for the next batch, so every statement depends on the ones
 * before it having been applied: columns are added before they are filled, widened or named in a
 * procedure. The insert procedures create each row's guid key with NEWID() and return it as a
 * one-row result, and the select procedures join each row to formula, item, inventory and optional
 * request, cost-centre and unit lookups, filtered by formula id.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs the Ingredients batches strictly in order: column adds come first, then the data
        /// updates that read them, then the type widening, the key, and last the two procedures
        /// that name every column added above. Moving a procedure alter ahead of its column adds
        /// makes SQL Server reject it at creation time, because the INSERT column list must resolve
        /// against the table.
        /// </summary>
        private void Alter_FormulaIngredients()
        {
            string commandText;

            // Both new columns are nullable, so existing rows take NULL and no default constraint
            // is needed.
            commandText = "ALTER TABLE dbo.Ingredients ADD\r\n	GKalaSecUnitID uniqueidentifier NULL,\r\n	SecUnitQuantity decimal(20, 8) NULL";
            ExecuteCommand(commandText);
            // A single ALTER drops all three columns together. SQL Server refuses to drop a column
            // that an index, constraint or foreign key still references, and in that case none of
            // the three is removed.
            commandText = "ALTER TABLE dbo.Ingredients DROP COLUMN FormulaId, KalaId, InvID";
            ExecuteCommand(commandText);

            // KalaPercent, KalaStandard and KalaLoss start as decimal(18, 2) and are only widened
            // to decimal(20, 8) by the batch further down. A value with more than 12 digits before
            // the point cannot fit the later type, and the conversion raises an overflow. For
            // example, 16 integer digits fit in 18 - 2, but only 12 fit in 20 - 8.
            commandText = "ALTER TABLE dbo.Ingredients ADD\r\n	KalaPercent decimal(18, 2) NULL,\r\n	KalaStandard decimal(18, 2) NULL,\r\n	KalaLoss decimal(18, 2) NULL";
            ExecuteCommand(commandText);
            // NOT NULL with a named DEFAULT 0 lets SQL Server fill existing rows with 0 while
            // adding the column. Without the default, the add fails on a table that already has
            // rows.
            commandText = "ALTER TABLE dbo.Ingredients ADD IndexSAD decimal(18, 2) NOT NULL CONSTRAINT DF_Ingredients_IndexSAD DEFAULT 0";
            ExecuteCommand(commandText);
            // Must run after KalaStandard exists. It copies Amount only where KalaStandard is NULL
            // or 0, so a row already holding a non-zero standard keeps it. For example, a row with
            // Amount 3.5 and KalaStandard NULL ends with KalaStandard 3.5.
            commandText = "UPDATE Ingredients SET KalaStandard = Amount WHERE KalaStandard IS NULL OR KalaStandard = 0";
            ExecuteCommand(commandText);
            // Same NOT NULL plus named default pattern as IndexSAD, so existing rows get
            // KalaAmount 0.
            commandText = "ALTER TABLE dbo.Ingredients ADD KalaAmount decimal(20, 8) NOT NULL CONSTRAINT DF_Ingredients_KalaAmount DEFAULT 0";
            ExecuteCommand(commandText);

            commandText = "ALTER TABLE dbo.Ingredients ADD IngDesc Nvarchar(100) NULL";
            ExecuteCommand(commandText);

            commandText = "ALTER TABLE dbo.Ingredients ADD UsingUnit nvarchar(100) NULL";
            ExecuteCommand(commandText);

            commandText = "ALTER TABLE dbo.Ingredients ADD SefareshNo nvarchar(100) NULL";
            ExecuteCommand(commandText);

            commandText = "ALTER TABLE dbo.Ingredients ADD RadyabiNo nvarchar(100) NULL";
            ExecuteCommand(commandText);

            // Both price columns are added in one statement with their own named defaults, so
            // existing rows start at 0 for each. The insert procedure below also defaults the
            // matching parameters to 0, so callers that omit them store 0 rather than NULL.
            commandText = "ALTER TABLE dbo.Ingredients ADD\r\n	AvgUnitPrice decimal(20, 8) NOT NULL CONSTRAINT DF_Ingredients_AvgUnitPrice DEFAULT 0,\r\n	StdUnitPrice decimal(20, 8) NOT NULL CONSTRAINT DF_Ingredients_StdUnitPrice DEFAULT 0";
            ExecuteCommand(commandText);

            // These four nullable guids are the optional links that the select procedure resolves
            // with LEFT OUTER JOINs. A NULL here yields NULL lookup columns instead of dropping
            // the row.
            commandText = "ALTER TABLE dbo.Ingredients ADD\r\n	GSaleRequestID uniqueidentifier NULL,\r\n	CenterProjectId1 uniqueidentifier NULL,\r\n    CenterProjectId2 uniqueidentifier NULL,\r\n    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(commandText);

            // One batch restates the type of every quantity and price column as decimal(20, 8),
            // including those added above as decimal(18, 2). SQL Server allows changing precision
            // and scale on a column that carries a default constraint, so the DF_ constraints stay
            // in place.
            commandText = "ALTER TABLE [dbo].[Ingredients] ALTER COLUMN Amount decimal(20, 8)\r\n"
                        + "ALTER TABLE [dbo].[Ingredients] ALTER COLUMN SecUnitQuantity decimal(20, 8)\r\n"
                        + "ALTER TABLE [dbo].[Ingredients] ALTER COLUMN KalaPercent decimal(20, 8)\r\n"
                        + "ALTER TABLE [dbo].[Ingredients] ALTER COLUMN KalaStandard decimal(20, 8)\r\n"
                        + "ALTER TABLE [dbo].[Ingredients] ALTER COLUMN KalaLoss decimal(20, 8)\r\n"
                        + "ALTER TABLE [dbo].[Ingredients] ALTER COLUMN KalaAmount decimal(20, 8)\r\n"
                        + "ALTER TABLE [dbo].[Ingredients] ALTER COLUMN AvgUnitPrice decimal(20, 8)\r\n"
                        + "ALTER TABLE [dbo].[Ingredients] ALTER COLUMN StdUnitPrice decimal(20, 8)";
            ExecuteCommand(commandText);


            // Marks GIngredientsId as the row-guid column, gives it a NEWID() default and makes it
            // the clustered primary key, all in one batch. A table can hold only one ROWGUIDCOL.
            // The key can be added only if every existing GIngredientsId is non-NULL and unique;
            // otherwise the batch fails at that statement.
            commandText = "ALTER TABLE dbo.Ingredients ALTER COLUMN GIngredientsId ADD ROWGUIDCOL\r\n"
                             + "ALTER TABLE dbo.Ingredients ADD CONSTRAINT DF_Ingredients_GIngredientsId_ DEFAULT (newid()) FOR GIngredientsId\r\n"
                             + "ALTER TABLE dbo.Ingredients ADD CONSTRAINT\r\n"
                             + "	PK_Ingredients_GIngredientsId_ PRIMARY KEY CLUSTERED\r\n"
                             + "	(\r\n"
                             + "	GIngredientsId\r\n"
                             + "	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";

            ExecuteCommand(commandText);

            // Adds the second inventory reference as nullable so that the copy below can fill it.
            commandText = "ALTER TABLE dbo.Ingredients ADD GTaminInvID uniqueidentifier NULL";
            ExecuteCommand(commandText);

            // Seeds GTaminInvID from GInvID only where it is still NULL, so a value set earlier is
            // left untouched when this statement runs again. Existing rows thus start with the
            // same inventory in both fields, which the select procedure shows as InvCode and
            // TaminInvCode.
            commandText = "UPDATE Ingredients SET GTaminInvID = GInvID WHERE GTaminInvID IS NULL";
            ExecuteCommand(commandText);

            // ALTER, not CREATE, so usp_IngredientsInsert must already exist. Parameters with
            // defaults can be left out by callers, while the others must be passed. The key is
            // generated inside the procedure with NEWID() rather than taken from the caller. The
            // final SELECT returns it as a one-row, one-column result named GIngredientsId, which
            // the caller reads to learn the new row's id.
            commandText = "ALTER PROCEDURE [dbo].[usp_IngredientsInsert]\r\n"
                         + "(\r\n"
                         + "	@GFormulaId uniqueidentifier,\r\n"
                         + "	@GKalaId uniqueidentifier,\r\n"
                         + "	@Amount decimal(20, 8),\r\n"
                         + "	@GInvID uniqueidentifier,\r\n"
                         + "	@GTaminInvID uniqueidentifier,\r\n"
                         + "	@GKalaSecUnitID uniqueidentifier,\r\n"
                         + "	@SecUnitQuantity decimal(20, 8),\r\n"
                         + "	@KalaPercent decimal(20, 8),\r\n"
                         + "	@KalaStandard decimal(20, 8),\r\n"
                         + "	@KalaLoss decimal(20, 8),\r\n"
                         + "    @IndexSAD decimal(18, 2),\r\n"
                         + "    @KalaAmount decimal(20, 8),\r\n"
                         + "    @IngDesc Nvarchar(100) = NULL,\r\n"
                         + "    @UsingUnit Nvarchar(100) = NULL,\r\n"
                         + "    @AvgUnitPrice decimal(20, 8) = 0,\r\n"
                         + "    @StdUnitPrice decimal(20, 8) = 0,\r\n"
                         + "    @GSaleRequestID uniqueidentifier = null,\r\n"
                         + "    @CenterProjectId1 uniqueidentifier = NULL,\r\n"
                         + "    @CenterProjectId2 uniqueidentifier = NULL,\r\n"
                         + "    @MasrafUnitId uniqueidentifier = NULL,\r\n"
                         + "    @SefareshNo Nvarchar(100) = NULL,\r\n"
                         + "    @RadyabiNo Nvarchar(100) = NULL\r\n"
                         + ")\r\n"
                         + "AS\r\n"
                         + "SET NOCOUNT ON\r\n"
                         + "DECLARE @GIngredientsId uniqueidentifier\r\n"
                         + "SET @GIngredientsId = NEWID()\r\n"
                         + "INSERT INTO [Ingredients] (\r\n"
                         + "	[GIngredientsId],\r\n"
                         + "	[GFormulaId],\r\n"
                         + "	[GKalaId],\r\n"
                         + "	[Amount],\r\n"
                         + "	[GInvID],\r\n"
                         + "	[GTaminInvID],\r\n"
                         + "	[GKalaSecUnitID],\r\n"
                         + "	[SecUnitQuantity],\r\n"
                         + "	[KalaPercent],\r\n"
                         + "	[KalaStandard],\r\n"
                         + "	[KalaLoss],\r\n"
                         + "    [IndexSAD],\r\n"
                         + "    [KalaAmount],\r\n"
                         + "    [IngDesc],\r\n"
                         + "    [UsingUnit],\r\n"
                         + "    [AvgUnitPrice],\r\n"
                         + "    [StdUnitPrice],\r\n"
                         + "    [GSaleRequestID],\r\n"
                         + "    [CenterProjectId1],\r\n"
                         + "    [CenterProjectId2],\r\n"
                         + "    [MasrafUnitId],\r\n"
                         + "    [SefareshNo],\r\n"
                         + "    [RadyabiNo]\r\n"
                         + ") VALUES (\r\n"
                         + "	@GIngredientsId,\r\n"
                         + "	@GFormulaId,\r\n"
                         + "	@GKalaId,\r\n"
                         + "	@Amount,\r\n"
                         + "	@GInvID,\r\n"
                         + "	@GTaminInvID,\r\n"
                         + "	@GKalaSecUnitID,\r\n"
                         + "	@SecUnitQuantity ,\r\n"
                         + "	@KalaPercent,\r\n"
                         + "	@KalaStandard,\r\n"
                         + "	@KalaLoss,\r\n"
                         + "    @IndexSAD,\r\n"
                         + "    @KalaAmount,\r\n"
                         + "    @IngDesc,\r\n"
                         + "    @UsingUnit,\r\n"
                         + "    @AvgUnitPrice,\r\n"
                         + "    @StdUnitPrice,\r\n"
                         + "    @GSaleRequestID,\r\n"
                         + "    @CenterProjectId1,\r\n"
                         + "    @CenterProjectId2,\r\n"
                         + "    @MasrafUnitId,\r\n"
                         + "    @SefareshNo,\r\n"
                         + "    @RadyabiNo\r\n"
                         + ")\r\n"
                         + "SELECT @GIngredientsId AS GIngredientsId";

            ExecuteCommand(commandText);

            // The INNER JOINs to Formula, tblKala and tblInv drop any ingredient whose formula,
            // item or main inventory row is missing. Every other lookup is a LEFT OUTER JOIN, so a
            // NULL or unmatched optional id only yields NULL columns. tblInv is joined twice: once
            // for GInvID, and once under the alias TaminInv for GTaminInvID, with the code and
            // name columns renamed so the two do not clash.
            commandText = "ALTER PROCEDURE [dbo].[usp_IngredientsSelectAllByFormulaId]\r\n"
                            + "(\r\n"
                            + "	@GFormulaId uniqueidentifier\r\n"
                            + ")\r\n"
                            + "AS\r\n"
                            + "SET NOCOUNT ON\r\n"
                            + "SELECT dbo.Ingredients.*, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.Formula.FormulaCode,\r\n"
                            + "    dbo.Formula.FormulaName, dbo.tblKala.vahed1, dbo.tblSecondaryUnits.SecUnitName, tblKala.FaniNo, dbo.tblKala.SCALE,\r\n"
                            + "    Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,\r\n"
                            + "    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, TaminInv.InvCode AS TaminInvCode, TaminInv.InvName AS TaminInvName\r\n"
                            + "FROM   dbo.Ingredients INNER JOIN\r\n"
                            + "    dbo.Formula ON dbo.Ingredients.GFormulaId = dbo.Formula.GFormulaId INNER JOIN\r\n"
                            + "    dbo.tblKala ON dbo.Ingredients.GKalaId = dbo.tblKala.GKalaID INNER JOIN\r\n"
                            + "    dbo.tblInv ON dbo.Ingredients.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN\r\n"
                            + "    dbo.tblInv AS TaminInv ON dbo.Ingredients.GTaminInvID = TaminInv.GInvID LEFT OUTER JOIN\r\n"
                            + "    dbo.tblSecondaryUnits ON dbo.Ingredients.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN\r\n"
                            + "    dbo.View_SaleRequestMaster AS Sr ON Ingredients.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n"
                            + "    dbo.View_CenterProjects AS Vcp1 ON Ingredients.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n"
                            + "    dbo.View_CenterProjects AS Vcp2 ON Ingredients.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n"
                            + "    dbo.MasrafUnit AS Mu ON Ingredients.MasrafUnitId = Mu.MasrafUnitId\r\n"
                            + "WHERE  dbo.Ingredients.GFormulaId = @GFormulaId";

            ExecuteCommand(commandText);
        }

        /// <summary>
        /// Creates the Capsule table and its procedures from nothing, then extends them, so every
        /// CREATE here fails if that object already exists. Each procedure is created before any
        /// ALTER of it, since ALTER PROCEDURE needs an existing procedure.
        /// </summary>
        private void Alter_FormulaCapsule()
        {
            string commandText;

            // CapsuleId is an IDENTITY integer and the clustered primary key. GCapsuleId is a
            // separate ROWGUIDCOL guid that the insert procedure fills. GCompanyID, the transfer
            // date and time, and SiteCode are declared here but are not written by
            // usp_CapsuleInsert, so rows inserted through it leave them NULL.
            commandText = "CREATE TABLE [dbo].[Capsule](\r\n"
                        + "	[CapsuleId] [int] IDENTITY(1,1) NOT NULL,\r\n"
                        + "	[Amount] [decimal](20, 8) NULL,\r\n"
                        + "	[GCapsuleId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n"
                        + "	[GCompanyID] [uniqueidentifier] NULL,\r\n"
                        + "	[GFormulaId] [uniqueidentifier] NULL,\r\n"
                        + "	[GKalaId] [uniqueidentifier] NULL,\r\n"
                        + "	[GInvID] [uniqueidentifier] NULL,\r\n"
                        + "	[GetTransferLastDate] [nchar](10) NULL,\r\n"
                        + "	[GetTransferLastTime] [nchar](5) NULL,\r\n"
                        + "	[SiteCode] [nvarchar](50) NULL,\r\n"
                        + "	[GKalaSecUnitID] [uniqueidentifier] NULL,\r\n"
                        + "	[SecUnitQuantity] [decimal](20, 8) NULL,\r\n"
                        + " CONSTRAINT [PK_Capsule] PRIMARY KEY CLUSTERED\r\n"
                        + "(\r\n"
                        + "	[CapsuleId] ASC\r\n"
                        + ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n"
                        + ") ON [PRIMARY]";

            ExecuteCommand(commandText);

            // The NEWID() default matters only for inserts that omit GCapsuleId, because
            // usp_CapsuleInsert supplies its own NEWID() value.
            commandText = "ALTER TABLE [dbo].[Capsule] ADD  CONSTRAINT [DF_Capsule_GCapsuleId]  DEFAULT (newid()) FOR [GCapsuleId]";

            ExecuteCommand(commandText);

            // Removes every Capsule row of one formula. If @GFormulaId is NULL, the comparison is
            // never true and nothing is deleted.
            commandText = "CREATE PROCEDURE [dbo].[usp_CapsuleDeleteByFormulaId] (\r\n"
                            + "	@GFormulaId uniqueidentifier\r\n"
                            + ")\r\n"
                            + "AS\r\n"
                            + "SET NOCOUNT ON\r\n"
                            + "DELETE FROM\r\n"
                            + "	[Capsule]\r\n"
                            + "WHERE\r\n"
                            + "	GFormulaId = @GFormulaId";

            ExecuteCommand(commandText);

            // This minimal body only brings usp_CapsuleInsert into existence; the ALTER further
            // down replaces both its parameters and its body.
            commandText = "CREATE PROCEDURE [dbo].[usp_CapsuleInsert]\r\n"
                            + "AS\r\n"
                            + "SELECT * FROM [Capsule]";

            ExecuteCommand(commandText);

            // The column is nullable with no default, so existing rows get NULL.
            commandText = "ALTER TABLE [dbo].[Capsule] ADD CapsuleDesc nvarchar(200)";

            ExecuteCommand(commandText);

            // The same four optional link columns as on Ingredients, all nullable, used by the
            // LEFT OUTER JOINs in the select procedure.
            commandText = "ALTER TABLE dbo.Capsule ADD\r\n" +
                                "	GSaleRequestID uniqueidentifier NULL,\r\n" +
                                "	CenterProjectId1 uniqueidentifier NULL,\r\n" +
                                "    CenterProjectId2 uniqueidentifier NULL,\r\n" +
                                "    MasrafUnitId uniqueidentifier NULL";

            ExecuteCommand(commandText);

            // Both columns were declared decimal(20, 8) in the CREATE TABLE above, so on a table
            // built by this method the batch leaves their type unchanged.
            commandText = "ALTER TABLE [dbo].[Capsule] ALTER COLUMN Amount decimal(20, 8)\r\n"
                        + "ALTER TABLE [dbo].[Capsule] ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(commandText);

            // CapsuleDesc has no default, so callers must pass it, possibly as NULL, while the
            // four link ids may be omitted. The generated GCapsuleId is returned the same way as
            // in the Ingredients insert, as a one-row result.
            commandText = "ALTER PROCEDURE [dbo].[usp_CapsuleInsert] (\r\n"
                        + "	@GFormulaId uniqueidentifier,\r\n"
                        + "	@GKalaId uniqueidentifier,\r\n"
                        + "	@Amount decimal(20, 8),\r\n"
                        + "	@GInvID uniqueidentifier,\r\n"
                        + "	@GKalaSecUnitID uniqueidentifier,\r\n"
                        + "	@SecUnitQuantity decimal(20, 8),\r\n"
                        + "    @CapsuleDesc nvarchar(200),\r\n"
                        + "    @GSaleRequestID uniqueidentifier = null,\r\n"
                        + "    @CenterProjectId1 uniqueidentifier = NULL,\r\n"
                        + "    @CenterProjectId2 uniqueidentifier = NULL,\r\n"
                        + "    @MasrafUnitId uniqueidentifier = NULL\r\n"
                        + ")\r\n"
                        + "AS\r\n"
                        + "SET NOCOUNT ON\r\n"
                        + "DECLARE @GCapsuleId uniqueidentifier\r\n"
                        + "SET @GCapsuleId = NEWID()\r\n"
                        + "INSERT INTO [Capsule] (\r\n"
                        + "	[GCapsuleId],\r\n"
                        + "	[GFormulaId],\r\n"
                        + "	[GKalaId],\r\n"
                        + "	[Amount],\r\n"
                        + "	[GInvID],\r\n"
                        + "	[GKalaSecUnitID],\r\n"
                        + "	[SecUnitQuantity],\r\n"
                        + "    [CapsuleDesc],\r\n"
                        + "    [GSaleRequestID],\r\n"
                        + "    [CenterProjectId1],\r\n"
                        + "    [CenterProjectId2],\r\n"
                        + "    [MasrafUnitId]\r\n"
                        + ") VALUES (\r\n"
                        + "	@GCapsuleId,\r\n"
                        + "	@GFormulaId,\r\n"
                        + "	@GKalaId,\r\n"
                        + "	@Amount,\r\n"
                        + "	@GInvID,\r\n"
                        + "	@GKalaSecUnitID,\r\n"
                        + "	@SecUnitQuantity,\r\n"
                        + "    @CapsuleDesc,\r\n"
                        + "    @GSaleRequestID,\r\n"
                        + "    @CenterProjectId1,\r\n"
                        + "    @CenterProjectId2,\r\n"
                        + "    @MasrafUnitId\r\n"
                        + ")\r\n"
                        + "SELECT @GCapsuleId AS GCapsuleId";

            ExecuteCommand(commandText);

            // Created with a trivial body only so that the ALTER that follows has an existing
            // procedure to replace.
            commandText = "CREATE PROCEDURE [dbo].[usp_CapsuleSelectAllByFormulaId]\r\n"
                            + "AS\r\n"
                            + "SELECT * FROM [Capsule]";

            ExecuteCommand(commandText);

            // Same join pattern as the Ingredients select: rows without a matching formula, item
            // or inventory are dropped, and the optional lookups come back as NULL when unmatched.
            // Unlike the Ingredients select, only InvName is returned from tblInv, with no InvCode
            // and no second inventory.
            commandText = "ALTER PROCEDURE [dbo].[usp_CapsuleSelectAllByFormulaId]\r\n"
                            + "(\r\n"
                            + "	@GFormulaId uniqueidentifier\r\n"
                            + ")\r\n"
                            + "AS\r\n"
                            + "SET NOCOUNT ON\r\n"
                            + "SELECT dbo.Capsule.*, dbo.tblInv.InvName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.Formula.FormulaCode, dbo.Formula.FormulaName,\r\n"
                            + "    dbo.tblKala.vahed1, dbo.tblSecondaryUnits.SecUnitName, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1,\r\n"
                            + "    Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n"
                            + "FROM dbo.Capsule INNER JOIN\r\n"
                            + "    dbo.Formula ON dbo.Capsule.GFormulaId = dbo.Formula.GFormulaId INNER JOIN\r\n"
                            + "    dbo.tblKala ON dbo.Capsule.GKalaId = dbo.tblKala.GKalaID INNER JOIN\r\n"
                            + "    dbo.tblInv  ON dbo.Capsule.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN\r\n"
                            + "    dbo.tblSecondaryUnits ON dbo.Capsule.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN\r\n"
                            + "    dbo.View_SaleRequestMaster AS Sr ON Capsule.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n"
                            + "    dbo.View_CenterProjects AS Vcp1 ON Capsule.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n"
                            + "    dbo.View_CenterProjects AS Vcp2 ON Capsule.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n"
                            + "    dbo.MasrafUnit AS Mu ON Capsule.MasrafUnitId = Mu.MasrafUnitId\r\n"
                            + "WHERE dbo.Capsule.GFormulaId = @GFormulaId";

            ExecuteCommand(commandText);
        }

        /// <summary>
        /// Assumes LossProduct, its GLossProductId column and both procedures already exist, since
        /// it only adds columns and alters them. A column or procedure that is missing makes its
        /// statement fail.
        /// </summary>
        private void Alter_FormulaLossProduct()
        {
            string commandText;

            // The secondary-unit columns are nullable, so existing loss rows take NULL until they
            // are edited.
            commandText = "ALTER TABLE dbo.LossProduct ADD\r\n" +
                                "	GKalaSecUnitID uniqueidentifier NULL,\r\n" +
                                "	SecUnitQuantity decimal(20, 8) NULL";

            ExecuteCommand(commandText);

            commandText = "ALTER TABLE dbo.LossProduct ADD\r\n" +
                                "	GSaleRequestID uniqueidentifier NULL,\r\n" +
                                "	CenterProjectId1 uniqueidentifier NULL,\r\n" +
                                "    CenterProjectId2 uniqueidentifier NULL,\r\n" +
                                "    MasrafUnitId uniqueidentifier NULL";

            ExecuteCommand(commandText);

            // Amount is widened to decimal(20, 8) together with SecUnitQuantity, matching the
            // @Amount parameter of the procedure below.
            commandText = "ALTER TABLE [dbo].[LossProduct] ALTER COLUMN Amount decimal(20, 8)\r\n"
                        + "ALTER TABLE [dbo].[LossProduct] ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(commandText);


            // @Cost is decimal(18, 0), so a fractional cost is rounded to a whole number when
            // passed in; for example, 12.5 is stored as 13. GLossProductId is generated inside
            // with NEWID() and returned as a one-row result for the caller to read.
            commandText = "ALTER PROCEDURE [dbo].[usp_LossProductInsert] (\r\n"
                        + "	@GFormulaId uniqueidentifier,\r\n"
                        + "	@GKalaId uniqueidentifier,\r\n"
                        + "	@Amount decimal(20, 8),\r\n"
                        + "	@GInvID uniqueidentifier,\r\n"
                        + "	@Cost decimal(18, 0),\r\n"
                        + "	@GKalaSecUnitID uniqueidentifier,\r\n"
                        + "	@SecUnitQuantity decimal(20, 8),\r\n"
                        + "    @GSaleRequestID uniqueidentifier = null,\r\n"
                        + "    @CenterProjectId1 uniqueidentifier = NULL,\r\n"
                        + "    @CenterProjectId2 uniqueidentifier = NULL,\r\n"
                        + "    @MasrafUnitId uniqueidentifier = NULL\r\n"
                        + ")\r\n"
                        + "AS\r\n"
                        + "SET NOCOUNT ON\r\n"
                        + "DECLARE @GLossProductId uniqueidentifier\r\n"
                        + "SET @GLossProductId = NEWID()\r\n"
                        + "INSERT INTO [LossProduct] (\r\n"
                        + "	[GLossProductId],\r\n"
                        + "	[GFormulaId],\r\n"
                        + "	[GKalaId],\r\n"
                        + "	[Amount],\r\n"
                        + "	[GInvID],\r\n"
                        + "	[Cost],\r\n"
                        + "	[GKalaSecUnitID],\r\n"
                        + "	[SecUnitQuantity],\r\n"
                        + "    [GSaleRequestID],\r\n"
                        + "    [CenterProjectId1],\r\n"
                        + "    [CenterProjectId2],\r\n"
                        + "    [MasrafUnitId]\r\n"
                        + ") VALUES (\r\n"
                        + "	@GLossProductId,\r\n"
                        + "	@GFormulaId,\r\n"
                        + "	@GKalaId,\r\n"
                        + "	@Amount,\r\n"
                        + "	@GInvID,\r\n"
                        + "	@Cost,\r\n"
                        + "	@GKalaSecUnitID,\r\n"
                        + "	@SecUnitQuantity,\r\n"
                        + "    @GSaleRequestID,\r\n"
                        + "    @CenterProjectId1,\r\n"
                        + "    @CenterProjectId2,\r\n"
                        + "    @MasrafUnitId\r\n"
                        + ")\r\n"
                        + "SELECT @GLossProductId AS GLossProductId";

            ExecuteCommand(commandText);

            // Lists the loss rows of one formula with the same INNER and LEFT OUTER join split as
            // the Capsule select. A loss row whose formula, item or inventory no longer exists is
            // left out of the result.
            commandText = "ALTER PROCEDURE [dbo].[usp_LossProductSelectAllByFormulaId]\r\n"
                            + "(\r\n"
                            + "	@GFormulaId uniqueidentifier\r\n"
                            + ")\r\n"
                            + "AS\r\n"
                            + "SET NOCOUNT ON\r\n"
                            + "SELECT dbo.LossProduct.*, dbo.tblInv.InvName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.Formula.FormulaCode,\r\n" +
                            "	   dbo.Formula.FormulaName, dbo.tblKala.vahed1, dbo.tblSecondaryUnits.SecUnitName, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName,\r\n" +
                            "Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,\r\n" +
                            "    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" +
                            "FROM   dbo.LossProduct INNER JOIN\r\n" +
                            "    dbo.Formula ON dbo.LossProduct.GFormulaId = dbo.Formula.GFormulaId INNER JOIN\r\n" +
                            "    dbo.tblKala ON dbo.LossProduct.GKalaId = dbo.tblKala.GKalaID INNER JOIN\r\n" +
                            "    dbo.tblInv  ON dbo.LossProduct.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN\r\n" +
                            "    dbo.tblSecondaryUnits ON dbo.LossProduct.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN\r\n" +
                            "    dbo.View_SaleRequestMaster AS Sr ON LossProduct.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                            "    dbo.View_CenterProjects AS Vcp1 ON LossProduct.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                            "    dbo.View_CenterProjects AS Vcp2 ON LossProduct.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                            "    dbo.MasrafUnit AS Mu ON LossProduct.MasrafUnitId = Mu.MasrafUnitId\r\n" +
                            "WHERE  dbo.LossProduct.GFormulaId = @GFormulaId";

            ExecuteCommand(commandText);
        }
    }
}
