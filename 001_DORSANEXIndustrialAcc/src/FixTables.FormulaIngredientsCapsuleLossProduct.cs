/*
 * Brings three formula-related SQL Server tables, Ingredients, Capsule and LossProduct, up to a
 * common shape, one private method each, by sending a fixed sequence of T-SQL batches through
 * ExecuteCommand. Each method first adds or changes columns and then replaces the insert and
 * select-by-formula procedures so they read and write those columns. Statement order matters
 * within a method: a column must exist before an UPDATE fills it, a view or procedure names it, or
 * an old column it replaces is dropped. Each insert procedure creates its row key with NEWID() and
 * returns it as a one-row result.
 */
namespace DORSANEX.IndustrialAcc
{
    public partial class FixTables
    {
        /// <summary>
        /// Reworks Ingredients from int keys to uniqueidentifier links, adds quantity, cost and
        /// allocation columns, and rewrites its insert and select procedures to match.
        /// </summary>
        private void Alter_FormulaIngredients()
        {
            // Secondary-unit columns are nullable, so existing rows get NULL and need no backfill.
            string commandText = @"ALTER TABLE dbo.Ingredients ADD
	GKalaSecUnitID uniqueidentifier NULL,
	SecUnitQuantity decimal(20, 8) NULL";
		this.ExecuteCommand(commandText);
            
            
		// These link columns must exist before the following UPDATE can fill them and before the
		// old FormulaId, KalaId and InvID columns are dropped.
		commandText = @"ALTER TABLE dbo.Ingredients ADD
	GKalaId uniqueidentifier NULL,
	GFormulaId uniqueidentifier NULL,
	GInvId uniqueidentifier NULL";
		this.ExecuteCommand(commandText);
            
            
		// The uniqueidentifier columns GKalaId, GFormulaId and GInvId take each existing row's
		// links from its old key columns before those are dropped (a link already set is kept).
		// The view, the procedures and the GTaminInvID copy all depend on the new columns.
		commandText = @"UPDATE dbo.Ingredients SET
	GFormulaId = ISNULL(GFormulaId, (SELECT F.GFormulaId FROM dbo.Formula AS F WHERE F.FormulaId = Ingredients.FormulaId)),
	GKalaId = ISNULL(GKalaId, (SELECT K.GKalaID FROM dbo.tblKala AS K WHERE K.KalaID = Ingredients.KalaId)),
	GInvId = ISNULL(GInvId, (SELECT V.GInvID FROM dbo.tblInv AS V WHERE V.InvID = Ingredients.InvID))";
		// Each scalar subquery gives NULL when no row matches, leaving the link NULL, and raises
		// an error if a key matches more than one row.
		this.ExecuteCommand(commandText);
		// Runs only after the backfill, since the UPDATE reads these columns; after this only the
		// G-prefixed links join Ingredients to its parent tables.
		commandText = @"ALTER TABLE dbo.Ingredients DROP COLUMN FormulaId, KalaId, InvID";
		this.ExecuteCommand(commandText);
            
            
		// Added as NULL; the KalaStandard backfill further down depends on this column existing.
		commandText = @"ALTER TABLE dbo.Ingredients ADD
	KalaPercent decimal(18, 2) NULL,
	KalaStandard decimal(18, 2) NULL,
	KalaLoss decimal(18, 2) NULL";
		this.ExecuteCommand(commandText);
            
            
		// Because the column is NOT NULL with a default, SQL Server writes 0 into every existing
		// row as it adds it.
		commandText = @"ALTER TABLE dbo.Ingredients ADD IndexSAD decimal(18, 2) NOT NULL CONSTRAINT DF_Ingredients_IndexSAD DEFAULT 0";
		this.ExecuteCommand(commandText);
            
            
		// Needs GFormulaId and GKalaId on Ingredients, which exist only after the earlier ADD and
		// backfill.
		commandText = @"CREATE VIEW [dbo].[IngFormula]
AS
SELECT dbo.Formula.GFormulaId, dbo.Formula.GProductId, dbo.Ingredients.GKalaId
FROM   dbo.Formula INNER JOIN dbo.Ingredients ON dbo.Formula.GFormulaId = dbo.Ingredients.GFormulaId";
		this.ExecuteCommand(commandText);
            
            
		// Rows with KalaStandard still NULL take their Amount, e.g. Amount 2.5 gives KalaStandard
		// 2.5; a value already set is kept.
		commandText = @"UPDATE Ingredients SET KalaStandard = Amount WHERE KalaStandard IS NULL";
		this.ExecuteCommand(commandText);
            
            
		// As with IndexSAD, existing rows receive 0 through the default.
		commandText = @"ALTER TABLE dbo.Ingredients ADD KalaAmount decimal(20, 8) NOT NULL CONSTRAINT DF_Ingredients_KalaAmount DEFAULT 0";
		this.ExecuteCommand(commandText);
            
            
		commandText = @"ALTER TABLE dbo.Ingredients ADD IngDesc Nvarchar(100) NULL";
		this.ExecuteCommand(commandText);
            
            
		commandText = @"ALTER TABLE dbo.Ingredients ADD UsingUnit nvarchar(100) NULL";
		this.ExecuteCommand(commandText);
            
            
		// Both price columns start at 0 for existing rows, matching the 0 defaults of the insert
		// procedure's parameters.
		commandText = @"ALTER TABLE dbo.Ingredients ADD
	AvgUnitPrice decimal(20, 8) NOT NULL CONSTRAINT DF_Ingredients_AvgUnitPrice DEFAULT 0,
	StdUnitPrice decimal(20, 8) NOT NULL CONSTRAINT DF_Ingredients_StdUnitPrice DEFAULT 0";
		this.ExecuteCommand(commandText);
            
            
		// The sale-request, two center-project and MasrafUnit links are nullable, and the select
		// procedure reaches them only through LEFT OUTER JOINs.
		commandText = @"ALTER TABLE dbo.Ingredients ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
		this.ExecuteCommand(commandText);
            
            
		// Runs as one batch after all named columns exist; decimal(18, 2) holds 16 integer digits
		// but decimal(20, 8) holds 12, so a larger stored value makes this fail with an overflow.
		// NOT NULL is restated because ALTER COLUMN without it makes the column nullable under
		// default settings.
		commandText = @"ALTER TABLE [dbo].[Ingredients] ALTER COLUMN Amount decimal(20, 8)
ALTER TABLE [dbo].[Ingredients] ALTER COLUMN SecUnitQuantity decimal(20, 8)
ALTER TABLE [dbo].[Ingredients] ALTER COLUMN KalaPercent decimal(20, 8)
ALTER TABLE [dbo].[Ingredients] ALTER COLUMN KalaStandard decimal(20, 8)
ALTER TABLE [dbo].[Ingredients] ALTER COLUMN KalaLoss decimal(20, 8)
ALTER TABLE [dbo].[Ingredients] ALTER COLUMN KalaAmount decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[Ingredients] ALTER COLUMN AvgUnitPrice decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[Ingredients] ALTER COLUMN StdUnitPrice decimal(20, 8) NOT NULL";
		this.ExecuteCommand(commandText);
            
            
		// Relies on a GIngredientsId column already on the table; the clustered primary key cannot
		// be added while any row has a NULL or duplicate value there, and the newid() default
		// covers inserts that omit it.
		commandText = @"ALTER TABLE dbo.Ingredients ALTER COLUMN GIngredientsId ADD ROWGUIDCOL
ALTER TABLE dbo.Ingredients ADD CONSTRAINT DF_Ingredients_GIngredientsId_ DEFAULT (newid()) FOR GIngredientsId
ALTER TABLE dbo.Ingredients ADD CONSTRAINT
	PK_Ingredients_GIngredientsId_ PRIMARY KEY CLUSTERED 
	(
	GIngredientsId
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
		this.ExecuteCommand(commandText);
            
            
		commandText = @"ALTER TABLE dbo.Ingredients ADD GTaminInvID uniqueidentifier NULL";
		this.ExecuteCommand(commandText);
            
            
		// Seeds the new GTaminInvID with each row's GInvID, so both point at the same store until
		// set apart; rows already holding a value are untouched.
		commandText = @"UPDATE Ingredients SET GTaminInvID = GInvID WHERE GTaminInvID IS NULL";
		this.ExecuteCommand(commandText);
            
            
		// ALTER PROCEDURE needs the procedure to exist already. Parameters with defaults may be
		// omitted by callers, while those without defaults, up to @KalaAmount, must be passed; the
		// generated key comes back as the single column GIngredientsId.
		commandText = @"ALTER PROCEDURE [dbo].[usp_IngredientsInsert] 
(
	@GFormulaId uniqueidentifier,
	@GKalaId uniqueidentifier,
	@Amount decimal(20, 8),
	@GInvID uniqueidentifier,
	@GTaminInvID uniqueidentifier,
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
	@KalaPercent decimal(20, 8),
	@KalaStandard decimal(20, 8),
	@KalaLoss decimal(20, 8),
    @IndexSAD decimal(18, 2),
    @KalaAmount decimal(20, 8),
    @IngDesc Nvarchar(100) = NULL,
    @UsingUnit Nvarchar(100) = NULL,
    @AvgUnitPrice decimal(20, 8) = 0,
    @StdUnitPrice decimal(20, 8) = 0,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS

SET NOCOUNT ON

DECLARE @GIngredientsId uniqueidentifier
SET @GIngredientsId = NEWID()

INSERT INTO [Ingredients] (
	[GIngredientsId],
	[GFormulaId],
	[GKalaId],
	[Amount],
	[GInvID],
	[GTaminInvID],
	[GKalaSecUnitID],
	[SecUnitQuantity],
	[KalaPercent],
	[KalaStandard],
	[KalaLoss],
    [IndexSAD],
    [KalaAmount],
    [IngDesc],
    [UsingUnit],
    [AvgUnitPrice],
    [StdUnitPrice],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId]
) VALUES (
	@GIngredientsId,
	@GFormulaId,
	@GKalaId,
	@Amount,
	@GInvID,
	@GTaminInvID,
	@GKalaSecUnitID,
	@SecUnitQuantity ,
	@KalaPercent,
	@KalaStandard,
	@KalaLoss,
    @IndexSAD,
    @KalaAmount,
    @IngDesc,
    @UsingUnit,
    @AvgUnitPrice,
    @StdUnitPrice,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId
)

SELECT @GIngredientsId AS GIngredientsId";
		this.ExecuteCommand(commandText);
            


		// INNER JOINs to Formula, tblKala and tblInv drop any ingredient whose link has no match,
		// while the LEFT OUTER JOINs keep rows with optional links unset and return NULL for those
		// names. tblInv is joined a second time as TaminInv so both store names come back.
		commandText = @"ALTER PROCEDURE [dbo].[usp_IngredientsSelectAllByFormulaId] 
(
	@GFormulaId uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT dbo.Ingredients.*, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.Formula.FormulaCode, 
    dbo.Formula.FormulaName, dbo.tblKala.vahed1, dbo.tblSecondaryUnits.SecUnitName, tblKala.FaniNo, dbo.tblKala.SCALE, 
    Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, 
    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, TaminInv.InvCode AS TaminInvCode, TaminInv.InvName AS TaminInvName
FROM   dbo.Ingredients INNER JOIN
    dbo.Formula ON dbo.Ingredients.GFormulaId = dbo.Formula.GFormulaId INNER JOIN
    dbo.tblKala ON dbo.Ingredients.GKalaId = dbo.tblKala.GKalaID INNER JOIN
    dbo.tblInv ON dbo.Ingredients.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.tblInv AS TaminInv ON dbo.Ingredients.GTaminInvID = TaminInv.GInvID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.Ingredients.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON Ingredients.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON Ingredients.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON Ingredients.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON Ingredients.MasrafUnitId = Mu.MasrafUnitId
WHERE  dbo.Ingredients.GFormulaId = @GFormulaId";
		this.ExecuteCommand(commandText);
        }

        /// <summary>
        /// Creates the Capsule table from scratch, adds its columns, and installs insert and
        /// select-by-formula procedures shaped like the Ingredients ones.
        /// </summary>
        private void Alter_FormulaCapsule()
        {
            // CapsuleId is an identity int and the clustered key; GCapsuleId is NOT NULL but gets
            // its newid() default only in the next statement.
            string commandText = @"CREATE TABLE [dbo].[Capsule](
	[CapsuleId] [int] IDENTITY(1,1) NOT NULL,
	[Amount] [decimal](20, 8) NULL,
	[GCapsuleId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GFormulaId] [uniqueidentifier] NULL,
	[GKalaId] [uniqueidentifier] NULL,
	[GInvID] [uniqueidentifier] NULL,
	[GetTransferLastDate] [nchar](10) NULL,
	[GetTransferLastTime] [nchar](5) NULL,
	[SiteCode] [nvarchar](50) NULL,
	[GKalaSecUnitID] [uniqueidentifier] NULL,
	[SecUnitQuantity] [decimal](20, 8) NULL,
 CONSTRAINT [PK_Capsule] PRIMARY KEY CLUSTERED 
(
	[CapsuleId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
		this.ExecuteCommand(commandText);
            

		// Without this default, an INSERT that leaves out GCapsuleId would fail on the NOT NULL
		// column.
		commandText = @"ALTER TABLE [dbo].[Capsule] ADD  CONSTRAINT [DF_Capsule_GCapsuleId]  DEFAULT (newid()) FOR [GCapsuleId]";
		this.ExecuteCommand(commandText);
            
            
		// Removes every Capsule row of one formula; a formula with no capsules deletes nothing.
		commandText = @"CREATE PROCEDURE [dbo].[usp_CapsuleDeleteByFormulaId] (
	@GFormulaId uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[Capsule]
WHERE
	GFormulaId = @GFormulaId";
		this.ExecuteCommand(commandText);
            
            
		// This stub only makes the procedure exist so the later ALTER PROCEDURE can replace its
		// body and parameters.
		commandText = @"CREATE PROCEDURE [dbo].[usp_CapsuleInsert] 
AS
SELECT * FROM [Capsule]";
		this.ExecuteCommand(commandText);
            
            
		commandText = @"ALTER TABLE [dbo].[Capsule] ADD CapsuleDesc nvarchar(200)";
		this.ExecuteCommand(commandText);
            
            
		commandText = @"ALTER TABLE dbo.Capsule ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
		this.ExecuteCommand(commandText);
            
            
		// Repeats the type already given at CREATE TABLE, so the columns end at decimal(20, 8)
		// either way.
		commandText = @"ALTER TABLE [dbo].[Capsule] ALTER COLUMN Amount decimal(20, 8)
ALTER TABLE [dbo].[Capsule] ALTER COLUMN SecUnitQuantity decimal(20, 8)";
		this.ExecuteCommand(commandText);
            
            
		// @CapsuleDesc has no default and must be passed, though the column is nullable; the
		// trailing link parameters default to NULL.
		commandText = @"ALTER PROCEDURE [dbo].[usp_CapsuleInsert] (
	@GFormulaId uniqueidentifier,
	@GKalaId uniqueidentifier,
	@Amount decimal(20, 8),
	@GInvID uniqueidentifier,
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
    @CapsuleDesc nvarchar(200),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS

SET NOCOUNT ON

DECLARE @GCapsuleId uniqueidentifier
SET @GCapsuleId = NEWID()

INSERT INTO [Capsule] (
	[GCapsuleId],
	[GFormulaId],
	[GKalaId],
	[Amount],
	[GInvID],
	[GKalaSecUnitID],
	[SecUnitQuantity],
    [CapsuleDesc],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId]
) VALUES (
	@GCapsuleId,
	@GFormulaId,
	@GKalaId,
	@Amount,
	@GInvID,
	@GKalaSecUnitID,
	@SecUnitQuantity,
    @CapsuleDesc,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId
)

SELECT @GCapsuleId AS GCapsuleId";
		this.ExecuteCommand(commandText);
            
            
		// Stub created so the ALTER below can redefine it with its @GFormulaId parameter.
		commandText = @"CREATE PROCEDURE [dbo].[usp_CapsuleSelectAllByFormulaId] 
AS
SELECT * FROM [Capsule]";
		this.ExecuteCommand(commandText);

		// Join rules match the Ingredients select: rows lacking a matching formula, item or store
		// are left out, and optional links yield NULL columns.
		commandText = @"ALTER PROCEDURE [dbo].[usp_CapsuleSelectAllByFormulaId] 
(
	@GFormulaId uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT dbo.Capsule.*, dbo.tblInv.InvName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, 
    dbo.tblKala.vahed1, dbo.tblSecondaryUnits.SecUnitName, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, 
    Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM dbo.Capsule INNER JOIN
    dbo.Formula ON dbo.Capsule.GFormulaId = dbo.Formula.GFormulaId INNER JOIN
    dbo.tblKala ON dbo.Capsule.GKalaId = dbo.tblKala.GKalaID INNER JOIN
    dbo.tblInv  ON dbo.Capsule.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.Capsule.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON Capsule.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON Capsule.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON Capsule.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON Capsule.MasrafUnitId = Mu.MasrafUnitId
WHERE dbo.Capsule.GFormulaId = @GFormulaId";
		this.ExecuteCommand(commandText);
        }

        /// <summary>
        /// Extends the existing LossProduct table with secondary-unit and allocation columns and
        /// rewrites its insert and select procedures, which must already exist.
        /// </summary>
        private void Alter_FormulaLossProduct()
        {
            // Both columns are nullable, so existing loss rows need no backfill.
            string commandText = @"ALTER TABLE dbo.LossProduct ADD
	GKalaSecUnitID uniqueidentifier NULL,
	SecUnitQuantity decimal(20, 8) NULL";
            this.ExecuteCommand(commandText);


            commandText = @"ALTER TABLE dbo.LossProduct ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            this.ExecuteCommand(commandText);


            // Runs after SecUnitQuantity is added in the first statement of this method.
            commandText = @"ALTER TABLE [dbo].[LossProduct] ALTER COLUMN Amount decimal(20, 8)
ALTER TABLE [dbo].[LossProduct] ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            this.ExecuteCommand(commandText);


            // Unlike the other two insert procedures, this one also writes @Cost, declared as
            // decimal(18, 0); the generated key comes back as GLossProductId.
            commandText = @"ALTER PROCEDURE [dbo].[usp_LossProductInsert] (
	@GFormulaId uniqueidentifier,
	@GKalaId uniqueidentifier,
	@Amount decimal(20, 8),
	@GInvID uniqueidentifier,
	@Cost decimal(18, 0),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS

SET NOCOUNT ON

DECLARE @GLossProductId uniqueidentifier
SET @GLossProductId = NEWID()

INSERT INTO [LossProduct] (
	[GLossProductId],
	[GFormulaId],
	[GKalaId],
	[Amount],
	[GInvID],
	[Cost],
	[GKalaSecUnitID],
	[SecUnitQuantity],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId]
) VALUES (
	@GLossProductId,
	@GFormulaId,
	@GKalaId,
	@Amount,
	@GInvID,
	@Cost,
	@GKalaSecUnitID,
	@SecUnitQuantity,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId
)

SELECT @GLossProductId AS GLossProductId";
            this.ExecuteCommand(commandText);


            // Same join pattern as the other select-by-formula procedures, with no second store
            // join and no Tamin columns.
            commandText = @"ALTER PROCEDURE [dbo].[usp_LossProductSelectAllByFormulaId] 
(
	@GFormulaId uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT dbo.LossProduct.*, dbo.tblInv.InvName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.Formula.FormulaCode, 
	   dbo.Formula.FormulaName, dbo.tblKala.vahed1, dbo.tblSecondaryUnits.SecUnitName, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName,
Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, 
    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM   dbo.LossProduct INNER JOIN
    dbo.Formula ON dbo.LossProduct.GFormulaId = dbo.Formula.GFormulaId INNER JOIN
    dbo.tblKala ON dbo.LossProduct.GKalaId = dbo.tblKala.GKalaID INNER JOIN
    dbo.tblInv  ON dbo.LossProduct.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.LossProduct.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON LossProduct.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON LossProduct.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON LossProduct.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON LossProduct.MasrafUnitId = Mu.MasrafUnitId
WHERE  dbo.LossProduct.GFormulaId = @GFormulaId";
            this.ExecuteCommand(commandText);
        }
    }
}
