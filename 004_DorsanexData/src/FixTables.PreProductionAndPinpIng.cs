/*
 * Applies schema changes by passing T-SQL batches one at a time to ExecuteCommand. Each private
 * method covers one area: it creates tables, then widens or adds columns, then installs stored
 * procedures. The areas are pre-production runs with their ingredients and losses, product and
 * formula ingredient lists, monthly per-center hour rates, absorption rates with their account
 * details, and sundry items. Inside a method the order matters: a table is created before the
 * ALTERs that change it, and a procedure gets a placeholder body before the ALTER PROCEDURE that
 * gives it parameters. Create_PinpFormulaIng also redefines usp_PinpProductIngInsert, so whichever
 * of the two methods runs later decides that procedure's final body.
 */
namespace Dorsanex.Data
{
#pragma warning disable

    public partial class FixTables
    {
        /// <summary>
        /// Creates the pre-production header table and its two child tables, ingredients and
        /// losses. Each child row points back through a GPreProductionId column, and no foreign key
        /// is declared for it.
        /// </summary>
        private void Create_PreProduction()
        {
            // The key and the run date get server-side defaults, newid() and getdate(), so an
            // insert that leaves them out still gets a unique id and the current server time.
            string _sql = @"CREATE TABLE [dbo].[PreProduction](
    [GPreProductionId] [uniqueidentifier] NOT NULL DEFAULT (newid()) PRIMARY KEY,
    [PreProductionDate] [datetime] NOT NULL DEFAULT (getdate()),
    [StartTime] [nvarchar](5) NULL,
    [EndTime] [nvarchar](5) NULL,
    [GFormulaID] [uniqueidentifier] NULL,
    [GPreProductionToCenterBaseId] [uniqueidentifier] NULL,
    [GWorkShiftID] [uniqueidentifier] NULL,
    [GInvID] [uniqueidentifier] NULL,
    [GLastProductID] [uniqueidentifier] NULL,
    [Amount] [decimal](20, 8) NULL,
    [RealAmount] [decimal](20, 8) NULL,
    [Description] [nvarchar](500) NULL,
    [GCreateByID] [uniqueidentifier] NULL,
    [CreateByDate] [datetime] NULL,
    [GLastUpdateByID] [uniqueidentifier] NULL,
    [LastUpdateByDate] [datetime] NULL,
    [GOkByID] [uniqueidentifier] NULL,
    [OkByDate] [datetime] NULL)";
            ExecuteCommand(_sql);


            // Adding a NOT NULL column with DEFAULT 1 fills every existing row with 1, so older
            // runs get Status 1 without a separate UPDATE.
            _sql = @"ALTER TABLE PreProduction ADD Status tinyint NOT Null DEFAULT 1";
            ExecuteCommand(_sql);


            _sql = @"ALTER TABLE PreProduction ADD MachineFunction [nvarchar](5) Null";
            ExecuteCommand(_sql);


            _sql = @"ALTER TABLE PreProduction ADD MachineFunction [nvarchar](5) Null";
            ExecuteCommand(_sql);

            _sql = @"ALTER TABLE PreProduction ADD GProductID [uniqueidentifier] Null";
            ExecuteCommand(_sql);

            // Both ALTER COLUMN statements run in one batch and set Amount and RealAmount to
            // nullable decimal(20, 8) whatever precision they had. Stored values keep at most
            // eight decimal places after the conversion.
            _sql = @"ALTER TABLE PreProduction ALTER COLUMN Amount decimal(20, 8) NULL
ALTER TABLE PreProduction ALTER COLUMN RealAmount decimal(20, 8) NULL";
            ExecuteCommand(_sql);

            // Ingredient rows have a ROWGUIDCOL key that defaults to newid() but no primary key
            // constraint. UnitPrice is decimal(18, 0) and holds whole numbers only, while the
            // three charges keep eight decimal places.
            _sql = @"CREATE TABLE [dbo].[PreProductionIngredients](
    [GPreProductionIngredientsId] [uniqueidentifier] ROWGUIDCOL default newid()  NOT NULL,
    [GInvID] [uniqueidentifier] NULL,
    [GKalaId] [uniqueidentifier] NULL,
    [GPreProductionId] [uniqueidentifier] NULL,
    [UnitPrice] [decimal](18, 0) DEFAULT ((0)) NOT NULL,
    [Charge1] [decimal](20, 8) DEFAULT ((0)) NOT NULL,
    [Charge2] [decimal](20, 8) DEFAULT ((0)) NOT NULL,
    [Charge3] [decimal](20, 8) DEFAULT ((0)) NOT NULL)";
            ExecuteCommand(_sql);


            // Puts all three charge columns at decimal(20, 8) in one batch, whatever precision
            // they had before.
            _sql = @"ALTER TABLE PreProductionIngredients ALTER COLUMN Charge1 decimal(20, 8) NOT NULL
ALTER TABLE PreProductionIngredients ALTER COLUMN Charge2 decimal(20, 8) NOT NULL
ALTER TABLE PreProductionIngredients ALTER COLUMN Charge3 decimal(20, 8) NOT NULL";
            ExecuteCommand(_sql);

            // Loss rows mirror ingredient rows, with a quantity in Amount and an int
            // ProductionLossKindId whose values nothing here restricts.
            _sql = @"CREATE TABLE [dbo].[PreProductionLoss](
    [GPreProductionLossId] [uniqueidentifier] ROWGUIDCOL default newid()  NOT NULL,
    [GInvID] [uniqueidentifier] NULL,
    [GKalaId] [uniqueidentifier] NULL,
    [GPreProductionId] [uniqueidentifier] NULL,
    [ProductionLossKindId] [int] NULL,
    [UnitPrice] [decimal](18, 0) DEFAULT ((0)) NOT NULL,
    [Amount] [decimal](20, 8) DEFAULT ((0)) NOT NULL)";
            ExecuteCommand(_sql);


            _sql = @"ALTER TABLE PreProductionLoss ALTER COLUMN Amount decimal(20, 8) NOT NULL";
            ExecuteCommand(_sql);
        }


        /// <summary>
        /// Builds the ingredient list for a product detail in this order: table, key default,
        /// column types, then the insert, select-by-product and delete-by-product procedures.
        /// </summary>
        private void Create_PinpProductIng()
        {
            // GPinpProductIngID is the clustered primary key. Its newid() default is added in the
            // next step as a separately named constraint, DF_PinpProductIng_GPinpProductIngID.
            string _sql = @"CREATE TABLE [dbo].[PinpProductIng](
	[GPinpProductIngID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GPinpProductID] [uniqueidentifier] NOT NULL,
	[GPinpProductDetailID] [uniqueidentifier] NOT NULL,
	[GInvID] [uniqueidentifier] NOT NULL,
	[GKalaID] [uniqueidentifier] NOT NULL,
	[IngAmount] [decimal](20, 8) NOT NULL,
	[UnitPrice] [decimal](18, 0) NOT NULL,
	[GSecUnitId] [uniqueidentifier] NULL,
	[SecUnitQuantity] [decimal](20, 8) NULL,
 CONSTRAINT [PK_PinpProductIng] PRIMARY KEY CLUSTERED
(
	[GPinpProductIngID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(_sql);


            _sql = @"ALTER TABLE [dbo].[PinpProductIng] ADD CONSTRAINT [DF_PinpProductIng_GPinpProductIngID]  DEFAULT (newid()) FOR [GPinpProductIngID]";
            ExecuteCommand(_sql);


            _sql = @"ALTER TABLE [dbo].[PinpProductIng] ALTER COLUMN UnitPrice decimal(18, 0) NOT NULL";
            ExecuteCommand(_sql);

            _sql = @"ALTER TABLE [dbo].[PinpProductIng] ALTER COLUMN IngAmount decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[PinpProductIng] ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(_sql);



            // A placeholder body is created first so the ALTER PROCEDURE below has an existing
            // procedure to replace. That ALTER then installs the real parameters and body.
            _sql = @"CREATE PROCEDURE [dbo].[usp_PinpProductIngInsert]
AS
SELECT * FROM PinpProductIng";
            ExecuteCommand(_sql);

            // The procedure makes the key itself with NEWID() instead of relying on the column
            // default, so the final SELECT can return it. The caller reads GPinpProductIngID from
            // a one-row result. Example: passing IngAmount 2.5 and UnitPrice 1200 inserts one row
            // and returns its new guid.
            _sql = @"ALTER PROCEDURE [dbo].[usp_PinpProductIngInsert] (
	@GPinpProductID uniqueidentifier,
	@GPinpProductDetailID uniqueidentifier,
	@GInvID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@IngAmount decimal(20, 8),
	@UnitPrice decimal(20, 8),
	@GSecUnitId uniqueidentifier,
	@SecUnitQuantity decimal(20, 8)
)
AS
SET NOCOUNT ON
DECLARE @GPinpProductIngID uniqueidentifier
SET @GPinpProductIngID = NEWID()
INSERT INTO [PinpProductIng] (
	[GPinpProductIngID],
	[GPinpProductID],
	[GPinpProductDetailID],
	[GInvID],
	[GKalaID],
	[IngAmount],
	[UnitPrice],
	[GSecUnitId],
	[SecUnitQuantity]
) VALUES (
	@GPinpProductIngID,
	@GPinpProductID,
	@GPinpProductDetailID,
	@GInvID,
	@GKalaID,
	@IngAmount,
	@UnitPrice,
	@GSecUnitId,
	@SecUnitQuantity
)
SELECT @GPinpProductIngID AS GPinpProductIngID";
            ExecuteCommand(_sql);

            // The inner joins to tblInv and tblKala drop any ingredient whose GInvID or GKalaID
            // has no matching row. The left join to tblSecondaryUnits keeps rows without a
            // secondary unit and gives them SecUnitName NULL.
            _sql = @"CREATE PROCEDURE [dbo].[usp_PinpProductIngSelectAllByPinpProductID]
(
	@GPinpProductID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  dbo.PinpProductIng.GPinpProductIngID, dbo.PinpProductIng.GPinpProductID, dbo.PinpProductIng.GPinpProductDetailID, dbo.PinpProductIng.GInvID,
    dbo.PinpProductIng.GKalaID, dbo.PinpProductIng.IngAmount, dbo.PinpProductIng.UnitPrice, dbo.PinpProductIng.GSecUnitId, dbo.PinpProductIng.SecUnitQuantity,
    dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblSecondaryUnits.SecUnitName
FROM    dbo.PinpProductIng INNER JOIN
    dbo.tblInv ON dbo.PinpProductIng.GInvID = dbo.tblInv.GInvID INNER JOIN
    dbo.tblKala ON dbo.PinpProductIng.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.PinpProductIng.GSecUnitId = dbo.tblSecondaryUnits.GSecUnitID
WHERE [GPinpProductID] = @GPinpProductID";
            ExecuteCommand(_sql);


            // Removes every ingredient of the given product in one statement. A product with no
            // rows deletes nothing and raises no error.
            _sql = @"CREATE PROCEDURE [dbo].[usp_PinpProductIngDeleteByPinpProductID]
(
	@GPinpProductID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[PinpProductIng]
WHERE
	[GPinpProductID] = @GPinpProductID";
            ExecuteCommand(_sql);
        }


        /// <summary>
        /// Follows the same sequence as the product ingredients, for formula details, and ends by
        /// redefining usp_PinpProductIngInsert.
        /// </summary>
        private void Create_PinpFormulaIng()
        {
            string _sql = @"CREATE TABLE [dbo].[PinpFormulaIng](
	[GPinpFormulaIngID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GPinpFormulaID] [uniqueidentifier] NOT NULL,
	[GPinpFormulaDetailID] [uniqueidentifier] NOT NULL,
	[GInvID] [uniqueidentifier] NOT NULL,
	[GKalaID] [uniqueidentifier] NOT NULL,
	[IngAmount] [decimal](20, 8) NOT NULL,
	[UnitPrice] [decimal](18, 0) NOT NULL,
	[GSecUnitId] [uniqueidentifier] NULL,
	[SecUnitQuantity] [decimal](20, 8) NULL,
 CONSTRAINT [PK_PinpFormulaIng] PRIMARY KEY CLUSTERED
(
	[GPinpFormulaIngID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(_sql);


            _sql = @"ALTER TABLE [dbo].[PinpFormulaIng] ADD  CONSTRAINT [DF_PinpFormulaIng_GPinpFormulaIngID]  DEFAULT (newid()) FOR [GPinpFormulaIngID]";
            ExecuteCommand(_sql);


            _sql = @"ALTER TABLE [dbo].[PinpFormulaIng] ALTER COLUMN IngAmount decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[PinpFormulaIng] ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(_sql);



            // Placeholder body, replaced by the ALTER PROCEDURE in the next step.
            _sql = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaIngInsert]
AS
SELECT * FROM PinpFormulaIng";
            ExecuteCommand(_sql);


            // Here @UnitPrice is declared decimal(18, 0), the column's own type, so a fractional
            // price is rounded when the argument is converted, before the insert. For example,
            // 1200.6 becomes 1201.
            _sql = @"ALTER PROCEDURE [dbo].[usp_PinpFormulaIngInsert] (
	@GPinpFormulaID uniqueidentifier,
	@GPinpFormulaDetailID uniqueidentifier,
	@GInvID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@IngAmount decimal(20, 8),
	@UnitPrice decimal(18, 0),
	@GSecUnitId uniqueidentifier,
	@SecUnitQuantity decimal(20, 8)
)
AS
SET NOCOUNT ON
DECLARE @GPinpFormulaIngID uniqueidentifier
SET @GPinpFormulaIngID = NEWID()
INSERT INTO [PinpFormulaIng] (
	[GPinpFormulaIngID],
	[GPinpFormulaID],
	[GPinpFormulaDetailID],
	[GInvID],
	[GKalaID],
	[IngAmount],
	[UnitPrice],
	[GSecUnitId],
	[SecUnitQuantity]
) VALUES (
	@GPinpFormulaIngID,
	@GPinpFormulaID,
	@GPinpFormulaDetailID,
	@GInvID,
	@GKalaID,
	@IngAmount,
	@UnitPrice,
	@GSecUnitId,
	@SecUnitQuantity
)
SELECT @GPinpFormulaIngID AS GPinpFormulaIngID";
            ExecuteCommand(_sql);



            // Uses the same joins as the product query: formula rows whose store or item has no
            // match are left out, and SecUnitName is NULL when no secondary unit is set.
            _sql = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaIngSelectAllByPinpFormulaID]
(
	@GPinpFormulaID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  dbo.PinpFormulaIng.GPinpFormulaIngID, dbo.PinpFormulaIng.GPinpFormulaID, dbo.PinpFormulaIng.GPinpFormulaDetailID, dbo.PinpFormulaIng.GInvID,
    dbo.PinpFormulaIng.GKalaID, dbo.PinpFormulaIng.IngAmount, dbo.PinpFormulaIng.UnitPrice, dbo.PinpFormulaIng.GSecUnitId, dbo.PinpFormulaIng.SecUnitQuantity,
    dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblSecondaryUnits.SecUnitName
FROM  dbo.PinpFormulaIng INNER JOIN
    dbo.tblInv ON dbo.PinpFormulaIng.GInvID = dbo.tblInv.GInvID INNER JOIN
    dbo.tblKala ON dbo.PinpFormulaIng.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.PinpFormulaIng.GSecUnitId = dbo.tblSecondaryUnits.GSecUnitID
WHERE [GPinpFormulaID] = @GPinpFormulaID";
            ExecuteCommand(_sql);


            _sql = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaIngDeleteByPinpFormulaID]
(
	@GPinpFormulaID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[PinpFormulaIng]
WHERE
	[GPinpFormulaID] = @GPinpFormulaID";
            ExecuteCommand(_sql);


            // This replaces whatever body usp_PinpProductIngInsert had. After this method runs,
            // its @UnitPrice is decimal(18, 0), matching the column, and fractional prices are
            // rounded on the way in.
            _sql = @"ALTER PROCEDURE [dbo].[usp_PinpProductIngInsert]
(
	@GPinpProductID uniqueidentifier,
	@GPinpProductDetailID uniqueidentifier,
	@GInvID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@IngAmount decimal(20, 8),
	@UnitPrice decimal(18, 0),
	@GSecUnitId uniqueidentifier,
	@SecUnitQuantity decimal(20, 8)
)
AS
SET NOCOUNT ON
DECLARE @GPinpProductIngID uniqueidentifier
SET @GPinpProductIngID = NEWID()
INSERT INTO [PinpProductIng] (
	[GPinpProductIngID],
	[GPinpProductID],
	[GPinpProductDetailID],
	[GInvID],
	[GKalaID],
	[IngAmount],
	[UnitPrice],
	[GSecUnitId],
	[SecUnitQuantity]
) VALUES (
	@GPinpProductIngID,
	@GPinpProductID,
	@GPinpProductDetailID,
	@GInvID,
	@GKalaID,
	@IngAmount,
	@UnitPrice,
	@GSecUnitId,
	@SecUnitQuantity
)
SELECT @GPinpProductIngID AS GPinpProductIngID";
            ExecuteCommand(_sql);
        }

        /// <summary>
        /// Extends the monthly hour-rate table for cost centers with worked hours, price and
        /// overhead figures. It then rewrites the insert and update procedures and adds an upsert
        /// keyed by center, year and month.
        /// </summary>
        private void CenterBaseHourRate()
        {
            // WageRate keeps eight decimals, so small per-hour rates are not rounded to whole
            // numbers.
            string _sql = @"ALTER TABLE CenterBaseHourRate ALTER COLUMN WageRate decimal(18, 8)";
            ExecuteCommand(_sql);


            // Both new columns are nullable and have no default, so rows that existed before this
            // step hold NULL in Karkard and Price.
            _sql = @"ALTER TABLE CenterBaseHourRate ADD Karkard decimal(18, 0) NULL
ALTER TABLE CenterBaseHourRate ADD Price decimal(18, 0) NULL";
            ExecuteCommand(_sql);


            // The NOT NULL columns carry named zero defaults, so existing rows start at 0 and the
            // copy below can fill them.
            _sql = @"ALTER TABLE dbo.CenterBaseHourRate ADD
	OverheadRate decimal(18, 8) NOT NULL CONSTRAINT DF_CenterBaseHourRate_OverheadRate DEFAULT 0,
	OverheadPercent decimal(6, 2) NOT NULL CONSTRAINT DF_CenterBaseHourRate_OverheadPercent DEFAULT 0";
            // The copy from tblCenterBase runs only when ExecuteCommand returns true for the
            // column add. Month rows are therefore seeded from their center's overhead figures
            // together with that add, not on every run of this method.
            if (this.ExecuteCommand(_sql))
            {
                // The inner join updates only rows whose GCbID matches a center; rows with no
                // match keep the default 0. Example: a center with OverheadRate 3.5 and
                // OverheadPercent 12 gives each of its month rows those two values.
                _sql = @"UPDATE dbo.CenterBaseHourRate SET
	OverheadRate = dbo.tblCenterBase.OverheadRate,
	OverheadPercent = dbo.tblCenterBase.OverheadPercent
FROM dbo.CenterBaseHourRate INNER JOIN dbo.tblCenterBase ON dbo.CenterBaseHourRate.GCbID = dbo.tblCenterBase.GcbID";
                ExecuteCommand(_sql);
            }

            // Optional parameters default to 0, so a caller can leave out price, hours or rates
            // and the row stores zeros. The final SELECT returns the generated key.
            _sql = @"ALTER PROCEDURE [dbo].[usp_CenterBaseHourRateInsert]
(
	@yYear int,
	@Month tinyint,
	@GcbID uniqueidentifier,
	@Price decimal(18, 0) = 0,
	@Karkard decimal(18, 0) = 0,
	@WageRate decimal(18, 8) = 0,
	@OverheadRate decimal(18, 8) = 0,
	@OverheadPercent decimal(6, 2) = 0
)
AS
SET NOCOUNT ON
DECLARE @GCenterBaseHourRateId uniqueidentifier
SET @GCenterBaseHourRateId = NEWID()
INSERT INTO [CenterBaseHourRate] (
	[GCenterBaseHourRateId],
	[yYear],
	[Month],
	[GCbID],
	[Karkard],
	[Price],
	[WageRate],
	[OverheadRate],
	[OverheadPercent]
) VALUES (
	@GCenterBaseHourRateId,
	@yYear,
	@Month,
	@GCbID,
	@Karkard,
	@Price,
	@WageRate,
	@OverheadRate,
	@OverheadPercent
)
SELECT @GCenterBaseHourRateId AS GCenterBaseHourRateId";
            ExecuteCommand(_sql);

            // For the row with the given key, every column is overwritten, zeros included, unlike
            // the upsert below. No row changes if the key is not found.
            _sql = @"ALTER PROCEDURE [dbo].[usp_CenterBaseHourRateUpdate]
(
	@GCenterBaseHourRateId uniqueidentifier,
	@yYear int,
	@Month tinyint,
	@GcbID uniqueidentifier,
	@Price decimal(18, 0) = 0,
	@Karkard decimal(18, 0) = 0,
	@WageRate decimal(18, 8) = 0,
	@OverheadRate decimal(18, 8) = 0,
	@OverheadPercent decimal(6, 2) = 0
)
AS
SET NOCOUNT ON
UPDATE
	[CenterBaseHourRate]
SET
	[yYear] = @yYear,
	[Month] = @Month,
	[GCbID] = @GCbID,
	[Price] = @Price,
	[Karkard] = @Karkard,
	[WageRate] = @WageRate,
	[OverheadRate] = @OverheadRate,
	[OverheadPercent] = @OverheadPercent
WHERE
	[GCenterBaseHourRateId] = @GCenterBaseHourRateId";
            ExecuteCommand(_sql);


            // Placeholder body, replaced by the ALTER PROCEDURE in the next step.
            _sql = @"CREATE PROCEDURE [dbo].[usp_CenterBaseHourRateInsertUpdate]
AS
SELECT * FROM [CenterBaseHourRate]";
            ExecuteCommand(_sql);

            // Looks for a row with the same center, year and month. If one exists, each argument
            // of 0 keeps that column's stored value and any other value replaces it; otherwise a
            // new row is inserted with the arguments as given. Example: a stored row with Price
            // 500 and Karkard 80, called with Price 0 and Karkard 120, ends with Price 500 and
            // Karkard 120. A column cannot be set back to 0 through this procedure, but
            // usp_CenterBaseHourRateUpdate can do it.
            _sql = @"ALTER PROCEDURE [dbo].[usp_CenterBaseHourRateInsertUpdate]
(
	@yYear int,
	@Month tinyint,
	@GcbID uniqueidentifier,
	@Price decimal(18, 0) = 0,
	@Karkard decimal(18, 0) = 0,
	@WageRate decimal(18, 8) = 0,
	@OverheadRate decimal(18, 8) = 0,
	@OverheadPercent decimal(6, 2) = 0
)
AS
IF EXISTS (SELECT TOP 1 1 FROM [CenterBaseHourRate] WHERE GCbID = @GcbID AND yYear = @yYear AND [Month] = @Month)
    BEGIN
	    UPDATE [CenterBaseHourRate] SET
		    [Karkard] = (CASE @Karkard WHEN 0 THEN [Karkard] ELSE @Karkard END),
		    [Price] = (CASE @Price WHEN 0 THEN [Price] ELSE @Price END),
		    [WageRate] = (CASE @WageRate WHEN 0 THEN [WageRate] ELSE @WageRate END),
		    [OverheadRate] = (CASE @OverheadRate WHEN 0 THEN [OverheadRate] ELSE @OverheadRate END),
		    [OverheadPercent] = (CASE @OverheadPercent WHEN 0 THEN [OverheadPercent] ELSE @OverheadPercent END)
	    WHERE GCbID = @GcbID AND yYear = @yYear AND [Month] = @Month
    END
ELSE
    BEGIN
	    INSERT INTO [CenterBaseHourRate] (
		    [GCenterBaseHourRateId],
		    [yYear],
		    [Month],
		    [GCbID],
		    [Karkard],
		    [Price],
		    [WageRate],
		    [OverheadRate],
		    [OverheadPercent]
	    ) VALUES (
		    NEWID(),
		    @yYear,
		    @Month,
		    @GCbID,
		    @Karkard,
		    @Price,
		    @WageRate,
		    @OverheadRate,
		    @OverheadPercent
	    )
    END";
            ExecuteCommand(_sql);
        }

        /// <summary>
        /// Creates the absorption-rate header, one per financial year and center, and a detail
        /// table listing accounts for each header. It then adds their defaults and foreign keys.
        /// </summary>
        private void NerkhJazb()
        {
            // NerkhJazbPrice is decimal(18, 0) and stores whole amounts only. CalcKind is a
            // tinyint whose values nothing here restricts.
            string _sql = @"CREATE TABLE [dbo].[NerkhJazb](
	[NerkhJazbId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[FinancialYear] [int] NOT NULL,
	[GcbId] [uniqueidentifier] NOT NULL,
	[CalcKind] [tinyint] NOT NULL,
	[NerkhJazbPrice] [decimal](18, 0) NOT NULL,
	[UpdateCB] [bit] NOT NULL,
 CONSTRAINT [PK_NerkhJazb] PRIMARY KEY CLUSTERED
(
	[NerkhJazbId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(_sql);

            _sql = @"CREATE TABLE [dbo].[NerkhJazbDetail](
	[NerkhJazbDetailId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[NerkhJazbId] [uniqueidentifier] NOT NULL,
	[GAccId] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_NerkhJazbDetail] PRIMARY KEY CLUSTERED
(
	[NerkhJazbDetailId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(_sql);

            // One batch adds the newid() defaults and three checked foreign keys. A header's
            // center must exist in tblCenterBase, and each detail's header and account must exist.
            // With ON DELETE CASCADE, deleting a header removes its details, and deleting an
            // account in tblCoding removes the detail rows that point at it. Both tables must
            // already exist, which the two CREATEs above provide.
            _sql = @"ALTER TABLE [dbo].[NerkhJazb] ADD  CONSTRAINT [DF_NerkhJazb_NerkhJazbId]  DEFAULT (newid()) FOR [NerkhJazbId]
ALTER TABLE [dbo].[NerkhJazbDetail] ADD  CONSTRAINT [DF_NerkhJazbDetail_NerkhJazbDetailId]  DEFAULT (newid()) FOR [NerkhJazbDetailId]
ALTER TABLE [dbo].[NerkhJazb]  WITH CHECK ADD  CONSTRAINT [FK_NerkhJazb_tblCenterBase] FOREIGN KEY([GcbId])
REFERENCES [dbo].[tblCenterBase] ([GcbID])
ALTER TABLE [dbo].[NerkhJazb] CHECK CONSTRAINT [FK_NerkhJazb_tblCenterBase]
ALTER TABLE [dbo].[NerkhJazbDetail]  WITH CHECK ADD  CONSTRAINT [FK_NerkhJazbDetail_NerkhJazb] FOREIGN KEY([NerkhJazbId])
REFERENCES [dbo].[NerkhJazb] ([NerkhJazbId])
ON DELETE CASCADE
ALTER TABLE [dbo].[NerkhJazbDetail] CHECK CONSTRAINT [FK_NerkhJazbDetail_NerkhJazb]
ALTER TABLE [dbo].[NerkhJazbDetail]  WITH CHECK ADD  CONSTRAINT [FK_NerkhJazbDetail_tblCoding] FOREIGN KEY([GAccId])
REFERENCES [dbo].[tblCoding] ([GAccID])
ON DELETE CASCADE
ALTER TABLE [dbo].[NerkhJazbDetail] CHECK CONSTRAINT [FK_NerkhJazbDetail_tblCoding]";
            ExecuteCommand(_sql);
        }

        /// <summary>
        /// Creates the sundry table and its delete, insert, single-select, select-all and update
        /// procedures, all of which address rows by GSundryId.
        /// </summary>
        private void Create_Sundry()
        {
            // SundryId is an identity column and the clustered key, but the procedures never take
            // or return it. They use the GSundryId guid, whose newid() default is added in the
            // next step.
            string _sql = @"CREATE TABLE [dbo].[Sundry](
	[SundryId] [int] IDENTITY(1,1) NOT NULL,
	[SundryCode] [nvarchar](10) NOT NULL,
	[SundryTitle] [nvarchar](50) NOT NULL,
	[GSundryId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_Sundry] PRIMARY KEY CLUSTERED
(
	[SundryId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(_sql);

            _sql = @"ALTER TABLE [dbo].[Sundry] ADD  CONSTRAINT [DF_Sundry_GSundryId]  DEFAULT (newid()) FOR [GSundryId]";
            ExecuteCommand(_sql);

            _sql = @"CREATE PROCEDURE [dbo].[usp_SundryDelete] (
	@GSundryId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM [Sundry]
WHERE [GSundryId] = @GSundryId";
            ExecuteCommand(_sql);

            // Only code and title are inserted: GCompanyID stays NULL and the identity assigns
            // SundryId. The new guid is returned by the final SELECT.
            _sql = @"CREATE PROCEDURE [dbo].[usp_SundryInsert] (
	@SundryCode nvarchar(10),
	@SundryTitle nvarchar(50)
)
AS
SET NOCOUNT ON
DECLARE @GSundryId uniqueidentifier
SET @GSundryId = NEWID()
INSERT INTO [Sundry] (
	[GSundryId],
	[SundryCode],
	[SundryTitle]
) VALUES (
	@GSundryId,
	@SundryCode,
	@SundryTitle
)
SELECT @GSundryId AS GSundryId";
            ExecuteCommand(_sql);

            _sql = @"CREATE PROCEDURE [dbo].[usp_SundrySelect] (
	@GSundryId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM   dbo.Sundry
WHERE [GSundryId] = @GSundryId";
            ExecuteCommand(_sql);

            _sql = @"CREATE PROCEDURE [dbo].[usp_SundrySelectAll] AS
SET NOCOUNT ON
SELECT *
FROM   dbo.Sundry";
            ExecuteCommand(_sql);

            // Replaces the code and title of the matching row. An unknown GSundryId changes
            // nothing.
            _sql = @"CREATE PROCEDURE [dbo].[usp_SundryUpdate] (
	@GSundryId uniqueidentifier,
	@SundryCode nvarchar(10),
	@SundryTitle nvarchar(50)
)
AS
SET NOCOUNT ON
UPDATE
	[Sundry]
SET
	[SundryCode] = @SundryCode,
	[SundryTitle] = @SundryTitle
WHERE
	[GSundryId] = @GSundryId";
            ExecuteCommand(_sql);
        }
    }
#pragma warning restore
}
