/*
 * Upgrades the formula ingredient, capsule and loss-product tables and their stored procedures by
 * running a fixed sequence of T-SQL batches through ExecuteCommand, one batch per call. Each
 * method runs its batches in a set order because later statements depend on earlier ones: columns
 * must exist before their types are widened, before rows are backfilled, and before the procedures
 * that read or write them are redefined. The insert procedures create each row's uniqueidentifier
 * key with NEWID and return it as a one-row result. The listing procedures return every row of one
 * formula, joined with the item, warehouse, unit, sale request, project and consumption-unit
 * names.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    /// <summary>
    /// فایل زیر اصلاح و یا تغییرات پایگاه داده را انجام می دهد
    /// </summary>
    public partial class FixTables
    {
        /// <summary>
        /// Extends Ingredients step by step: new nullable columns, NOT NULL columns with zero
        /// defaults, wider decimals, a clustered primary key on GIngredientsId, and finally the
        /// insert and per-formula listing procedures that use all of these columns.
        /// </summary>
        public void Alter_FormulaIngredients()
        {
            // Both secondary-unit columns are nullable, so existing ingredient rows stay valid
            // without a value for them.
            var sql = "ALTER TABLE dbo.Ingredients ADD\r\n\tGKalaSecUnitID uniqueidentifier NULL,\r\n\tSecUnitQuantity decimal(20, 8) NULL";
            ExecuteCommand(sql);

            // After this drop, only the G-prefixed uniqueidentifier columns (GFormulaId, GKalaId,
            // GInvID) link an ingredient to its formula, item and warehouse, and every later
            // statement uses those.
            sql = @"ALTER TABLE dbo.Ingredients DROP COLUMN FormulaId, KalaId, InvID";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.Ingredients ADD
	KalaPercent decimal(18, 2) NULL,
	KalaStandard decimal(18, 2) NULL,
	KalaLoss decimal(18, 2) NULL";
            ExecuteCommand(sql);

            // A NOT NULL column can only be added to a table that already has rows if it has a
            // default, so DF_Ingredients_IndexSAD fills 0 into every existing row.
            sql = @"ALTER TABLE dbo.Ingredients ADD IndexSAD decimal(18, 2) NOT NULL CONSTRAINT DF_Ingredients_IndexSAD DEFAULT 0";
            ExecuteCommand(sql);

            // Copies Amount into KalaStandard where KalaStandard is still NULL, as it is in the
            // rows that existed when the column was added.
            sql = "UPDATE Ingredients SET KalaStandard = Amount WHERE KalaStandard IS NULL";
            ExecuteCommand(sql);

            // Like IndexSAD, KalaAmount is NOT NULL with a default, so existing rows start at 0
            // rather than failing the ALTER.
            sql = @"ALTER TABLE dbo.Ingredients ADD KalaAmount decimal(20, 8) NOT NULL CONSTRAINT DF_Ingredients_KalaAmount DEFAULT 0";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.Ingredients ADD IngDesc Nvarchar(100) NULL";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.Ingredients ADD UsingUnit nvarchar(100) NULL";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.Ingredients ADD SefareshNo nvarchar(100) NULL";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.Ingredients ADD RadyabiNo nvarchar(100) NULL";
            ExecuteCommand(sql);

            // Both price columns default to 0, which matches the defaults the insert procedure
            // gives @AvgUnitPrice and @StdUnitPrice.
            sql = @"ALTER TABLE dbo.Ingredients ADD
	AvgUnitPrice decimal(20, 8) NOT NULL CONSTRAINT DF_Ingredients_AvgUnitPrice DEFAULT 0,
	StdUnitPrice decimal(20, 8) NOT NULL CONSTRAINT DF_Ingredients_StdUnitPrice DEFAULT 0";
            ExecuteCommand(sql);

            // These four optional links are the keys the listing procedure left-joins to the sale
            // request, the two project entries and the consumption unit.
            sql = @"ALTER TABLE dbo.Ingredients ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(sql);

            // Sets every quantity, percent and price column to decimal(20, 8), which allows 12
            // digits before the point and 8 after. This batch must run after the statements above
            // that add these columns, or the ALTER COLUMN lines have nothing to change.
            sql = @"ALTER TABLE [dbo].[Ingredients] ALTER COLUMN Amount decimal(20, 8)
ALTER TABLE [dbo].[Ingredients] ALTER COLUMN SecUnitQuantity decimal(20, 8)
ALTER TABLE [dbo].[Ingredients] ALTER COLUMN KalaPercent decimal(20, 8)
ALTER TABLE [dbo].[Ingredients] ALTER COLUMN KalaStandard decimal(20, 8)
ALTER TABLE [dbo].[Ingredients] ALTER COLUMN KalaLoss decimal(20, 8)
ALTER TABLE [dbo].[Ingredients] ALTER COLUMN KalaAmount decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[Ingredients] ALTER COLUMN AvgUnitPrice decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[Ingredients] ALTER COLUMN StdUnitPrice decimal(20, 8) NOT NULL";
            ExecuteCommand(sql);

            // Marks GIngredientsId as ROWGUIDCOL, gives it a newid() default for inserts that omit
            // it, and makes it the clustered primary key, so each ingredient row must have a
            // distinct, non-null GIngredientsId.
            sql = @"ALTER TABLE dbo.Ingredients ALTER COLUMN GIngredientsId ADD ROWGUIDCOL
ALTER TABLE dbo.Ingredients ADD CONSTRAINT DF_Ingredients_GIngredientsId_ DEFAULT (newid()) FOR GIngredientsId
ALTER TABLE dbo.Ingredients ADD CONSTRAINT
	PK_Ingredients_GIngredientsId_ PRIMARY KEY CLUSTERED
	(
	GIngredientsId
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.Ingredients ADD GTaminInvID uniqueidentifier NULL";
            ExecuteCommand(sql);

            // Backfills GTaminInvID from GInvID, so for rows that existed before this step the
            // TaminInv join in the listing procedure returns the same tblInv row as the main
            // warehouse join.
            sql = @"UPDATE Ingredients SET GTaminInvID = GInvID WHERE GTaminInvID IS NULL";
            ExecuteCommand(sql);

            // Creates the key with NEWID itself rather than relying on the column default, so the
            // SELECT at the end can return the new id. SET NOCOUNT ON stops the INSERT's row-count
            // message, which leaves that SELECT as the only output. Parameters from @IngDesc
            // onward have defaults and may be omitted: a call that passes only the first twelve
            // stores NULL text fields, 0 prices and NULL links.
            sql = @"ALTER PROCEDURE [dbo].[usp_IngredientsInsert]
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
    @MasrafUnitId uniqueidentifier = NULL,
    @SefareshNo Nvarchar(100) = NULL,
    @RadyabiNo Nvarchar(100) = NULL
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
    [MasrafUnitId],
    [SefareshNo],
    [RadyabiNo]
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
    @MasrafUnitId,
    @SefareshNo,
    @RadyabiNo
)
SELECT @GIngredientsId AS GIngredientsId";
            ExecuteCommand(sql);


            // The INNER JOINs to Formula, tblKala and tblInv drop any ingredient whose formula,
            // item or warehouse key has no match. The LEFT JOINs keep the row and return NULL
            // names instead. View_CenterProjects is joined twice under Vcp1 and Vcp2 so that each
            // project column gets its own code and name.
            sql = @"ALTER PROCEDURE [dbo].[usp_IngredientsSelectAllByFormulaId]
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
            ExecuteCommand(sql);
        }
        /// <summary>
        /// Creates the Capsule table from scratch, then builds its delete, insert and per-formula
        /// listing procedures in the same order as for ingredients.
        /// </summary>
        private void Alter_FormulaCapsule()
        {
            // CapsuleId is an int IDENTITY and is the clustered primary key, while GCapsuleId is
            // the uniqueidentifier that the procedures generate, return and look up.
            var sql = "CREATE TABLE [dbo].[Capsule](\r\n\t[CapsuleId] [int] IDENTITY(1,1) NOT NULL,\r\n\t[Amount] [decimal](20, 8) NULL,\r\n\t[GCapsuleId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[GFormulaId] [uniqueidentifier] NULL,\r\n\t[GKalaId] [uniqueidentifier] NULL,\r\n\t[GInvID] [uniqueidentifier] NULL,\r\n\t[GetTransferLastDate] [nchar](10) NULL,\r\n\t[GetTransferLastTime] [nchar](5) NULL,\r\n\t[SiteCode] [nvarchar](50) NULL,\r\n\t[GKalaSecUnitID] [uniqueidentifier] NULL,\r\n\t[SecUnitQuantity] [decimal](20, 8) NULL,\r\n CONSTRAINT [PK_Capsule] PRIMARY KEY CLUSTERED\r\n(\r\n\t[CapsuleId] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[Capsule] ADD  CONSTRAINT [DF_Capsule_GCapsuleId]  DEFAULT (newid()) FOR [GCapsuleId]";
            ExecuteCommand(sql);

            // Removes every capsule row of one formula in a single statement. Deleting for a
            // formula that has no rows affects nothing.
            sql = @"CREATE PROCEDURE [dbo].[usp_CapsuleDeleteByFormulaId] (
	@GFormulaId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[Capsule]
WHERE
	GFormulaId = @GFormulaId";
            ExecuteCommand(sql);

            // Gives usp_CapsuleInsert a trivial body so that the ALTER PROCEDURE further down,
            // which needs the procedure to exist already, can define its real parameters and body.
            sql = @"CREATE PROCEDURE [dbo].[usp_CapsuleInsert]
AS
SELECT * FROM [Capsule]";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[Capsule] ADD CapsuleDesc nvarchar(200)";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.Capsule ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(sql);

            // Restates decimal(20, 8) for both quantity columns, the same type the CREATE TABLE
            // gave them.
            sql = "ALTER TABLE [dbo].[Capsule] ALTER COLUMN Amount decimal(20, 8)\r\nALTER TABLE [dbo].[Capsule] ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(sql);

            // @CapsuleDesc has no default, so callers must pass it, even as NULL. The four link
            // parameters are optional, and the new GCapsuleId is returned as a one-row result.
            sql = @"ALTER PROCEDURE [dbo].[usp_CapsuleInsert] (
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
            ExecuteCommand(sql);

            // Like usp_CapsuleInsert, this procedure is created first with a trivial body, and the
            // ALTER that follows gives it its parameter and joined query.
            sql = @"CREATE PROCEDURE [dbo].[usp_CapsuleSelectAllByFormulaId]
AS
SELECT * FROM [Capsule]";
            ExecuteCommand(sql);

            // Uses the same join pattern as the ingredient listing, without the second warehouse
            // join and without InvCode. A capsule whose formula, item or warehouse key has no
            // match is left out.
            sql = @"ALTER PROCEDURE [dbo].[usp_CapsuleSelectAllByFormulaId]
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
            ExecuteCommand(sql);
        }
        /// <summary>
        /// Adds secondary-unit and link columns to LossProduct, then redefines its insert and
        /// per-formula listing procedures to use them.
        /// </summary>
        private void Alter_FormulaLossProduct()
        {
            var sql = "ALTER TABLE dbo.LossProduct ADD\r\n\tGKalaSecUnitID uniqueidentifier NULL,\r\n\tSecUnitQuantity decimal(20, 8) NULL";
            ExecuteCommand(sql);

            // The four link columns are nullable, so existing loss-product rows need no backfill,
            // and the listing procedure's LEFT JOINs return NULL names for them.
            sql = @"ALTER TABLE dbo.LossProduct ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(sql);

            sql = "ALTER TABLE [dbo].[LossProduct] ALTER COLUMN Amount decimal(20, 8)\r\nALTER TABLE [dbo].[LossProduct] ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(sql);

            // @Cost is decimal(18, 0), so any fraction is rounded when the value is passed in. For
            // example, 12.6 is stored as 13.
            sql = @"ALTER PROCEDURE [dbo].[usp_LossProductInsert] (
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
            ExecuteCommand(sql);

            // Returns the formula's loss-product rows with the same lookup names as the capsule
            // listing. The three INNER JOINs leave out rows whose formula, item or warehouse key
            // has no match.
            sql = @"ALTER PROCEDURE [dbo].[usp_LossProductSelectAllByFormulaId]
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
            ExecuteCommand(sql);
        }
    }
}
