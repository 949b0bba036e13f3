/*
 * Builds and updates the SQL Server schema for production work: work stations, loss kinds,
 * pre-production records, ingredient tables, hourly centre rates and NerkhJazb. Every method
 * passes T-SQL text to ExecuteCommand one batch at a time, and within each method the order
 * matters. A table is created before columns are added to it or retyped, and a placeholder
 * procedure is created before ALTER PROCEDURE gives it its real body. Only CenterBaseHourRate
 * reads ExecuteCommand's boolean result. Create_PinpFormulaIng also redefines
 * usp_PinpProductIngInsert, so the final form of that procedure depends on the order in which the
 * two Create methods run.
 */
namespace DORSANEX.IndustrialAcc
{
    public partial class FixTables
    {
        #region Alter

        /// <summary>
        /// Redefines the two work-station read procedures so that each result also carries the
        /// production unit's id and title, alongside the type title and machine code and name.
        /// </summary>
        private void Alter_WorkStation()
        {
            // All three joins are LEFT OUTER. A work station with no matching type, machine or
            // production unit is still returned, and the joined columns for it come back NULL.
            string sqlCommand = @"ALTER PROCEDURE [dbo].[usp_WorkStationSelect] (
	@GWorkStationId uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT dbo.WorkStation.WorkStationId, dbo.WorkStation.GWorkStationId, dbo.WorkStation.WorkStationTypeCode, dbo.WorkStation.WorkStationCode, dbo.WorkStation.WorkStationName, 
    dbo.WorkStation.GMachineId, dbo.WorkStation.PersonCount, dbo.WorkStationType.WorkStationTypeTitle, dbo.Machine.MachineCode, dbo.Machine.MachineName, 
    dbo.WorkStation.GProductionUnitID, dbo.ProductionUnit.ProductionUnitTitle
FROM  dbo.WorkStation LEFT OUTER JOIN
    dbo.WorkStationType ON dbo.WorkStation.WorkStationTypeCode = dbo.WorkStationType.WorkStationTypeCode LEFT OUTER JOIN
    dbo.Machine ON dbo.WorkStation.GMachineId = dbo.Machine.GMachineId LEFT OUTER JOIN
    dbo.ProductionUnit ON dbo.WorkStation.GProductionUnitID = dbo.ProductionUnit.GProductionUnitID
WHERE
	[GWorkStationId] = @GWorkStationId";

            ExecuteCommand(sqlCommand);

            // Same column list and joins as the single-row procedure, but with no WHERE clause, so
            // every WorkStation row is returned.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_WorkStationSelectAll] AS

SET NOCOUNT ON

SELECT dbo.WorkStation.WorkStationId, dbo.WorkStation.GWorkStationId, dbo.WorkStation.WorkStationTypeCode, dbo.WorkStation.WorkStationCode, dbo.WorkStation.WorkStationName, 
    dbo.WorkStation.GMachineId, dbo.WorkStation.PersonCount, dbo.WorkStationType.WorkStationTypeTitle, dbo.Machine.MachineCode, dbo.Machine.MachineName, 
    dbo.WorkStation.GProductionUnitID, dbo.ProductionUnit.ProductionUnitTitle
FROM  dbo.WorkStation LEFT OUTER JOIN
    dbo.WorkStationType ON dbo.WorkStation.WorkStationTypeCode = dbo.WorkStationType.WorkStationTypeCode LEFT OUTER JOIN
    dbo.Machine ON dbo.WorkStation.GMachineId = dbo.Machine.GMachineId LEFT OUTER JOIN
    dbo.ProductionUnit ON dbo.WorkStation.GProductionUnitID = dbo.ProductionUnit.GProductionUnitID";

            ExecuteCommand(sqlCommand);
        }

        #endregion


        #region Create

        /// <summary>
        /// Creates the lookup table of loss kinds and seeds it.
        /// PreProductionLoss.ProductionLossKindId holds these ids, though no foreign key is
        /// declared.
        /// </summary>
        private void Create_ProductionLossKind()
        {
            // The table has no primary key, so nothing in the database stops duplicate
            // ProductionLossKindId values.
            string sqlCommand = @"CREATE TABLE [dbo].[ProductionLossKind](
                                	[ProductionLossKindId] [int]  NOT NULL,
                                	[ProductionLossKindName] [nvarchar](50) NOT NULL)";

            ExecuteCommand(sqlCommand);

            // The IF NOT EXISTS guard inserts the two seed rows (ids 1 and 2) only when the table
            // is empty. If any row already exists, nothing is inserted, even when ids 1 or 2 are
            // missing.
            sqlCommand = @"IF NOT EXISTS (SELECT TOP  1 1 FROM [dbo].[ProductionLossKind])
								BEGIN
									INSERT INTO   [dbo].[ProductionLossKind] ([ProductionLossKindId], [ProductionLossKindName]) VALUES (1, N'ضایعات عادی')
									INSERT INTO   [dbo].[ProductionLossKind] ([ProductionLossKindId], [ProductionLossKindName]) VALUES (2, N'محصول فرعی')
								END";

            ExecuteCommand(sqlCommand);
        }

        /// <summary>
        /// Creates PreProduction together with its ingredient and loss child tables, then adds or
        /// retypes columns one statement at a time. Each later step assumes the earlier CREATE
        /// TABLE has produced the table it changes.
        /// </summary>
        private void Create_PreProduction()
        {
            // GPreProductionId and PreProductionDate get server-side defaults (newid() and
            // getdate()), so an INSERT may leave them out. StartTime and EndTime hold at most five
            // characters, such as 07:30.
            string sqlCommand = @"CREATE TABLE [dbo].[PreProduction](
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

            ExecuteCommand(sqlCommand);

            // The column is NOT NULL with DEFAULT 1, so SQL Server fills every row that already
            // exists with Status 1 when the column is added.
            sqlCommand = "ALTER TABLE PreProduction ADD Status tinyint NOT Null DEFAULT 1";
            ExecuteCommand(sqlCommand);

            sqlCommand = "ALTER TABLE PreProduction ADD MachineFunction [nvarchar](5) Null";
            ExecuteCommand(sqlCommand);

            sqlCommand = "ALTER TABLE PreProduction ADD PersonelFunction [nvarchar](5) Null";
            ExecuteCommand(sqlCommand);

            sqlCommand = "ALTER TABLE PreProduction ADD GProductID [uniqueidentifier] Null";
            ExecuteCommand(sqlCommand);

            // On a table that was just created, this repeats the declared decimal(20, 8) and
            // changes nothing. It only has an effect where Amount or RealAmount already existed
            // with a different type, and it leaves both columns nullable.
            sqlCommand = @"ALTER TABLE PreProduction ALTER COLUMN Amount decimal(20, 8) NULL
ALTER TABLE PreProduction ALTER COLUMN RealAmount decimal(20, 8) NULL";
            ExecuteCommand(sqlCommand);


            // The three charge columns and UnitPrice default to 0 and are NOT NULL, so an insert
            // that leaves them out stores zeros rather than NULL. The table declares no primary
            // key, even though its id column is a ROWGUIDCOL with a newid() default.
            sqlCommand = @"CREATE TABLE [dbo].[PreProductionIngredients](
    [GPreProductionIngredientsId] [uniqueidentifier] ROWGUIDCOL default newid()  NOT NULL,
    [GInvID] [uniqueidentifier] NULL,
    [GKalaId] [uniqueidentifier] NULL,
    [GPreProductionId] [uniqueidentifier] NULL,
    [UnitPrice] [decimal](18, 0) DEFAULT ((0)) NOT NULL,
    [Charge1] [decimal](20, 8) DEFAULT ((0)) NOT NULL,
    [Charge2] [decimal](20, 8) DEFAULT ((0)) NOT NULL,
    [Charge3] [decimal](20, 8) DEFAULT ((0)) NOT NULL)";
            ExecuteCommand(sqlCommand);

            // Forces all three charge columns to decimal(20, 8) NOT NULL. This ALTER COLUMN would
            // fail on a table that already holds NULL in any of them.
            sqlCommand = @"ALTER TABLE PreProductionIngredients ALTER COLUMN Charge1 decimal(20, 8) NOT NULL
ALTER TABLE PreProductionIngredients ALTER COLUMN Charge2 decimal(20, 8) NOT NULL
ALTER TABLE PreProductionIngredients ALTER COLUMN Charge3 decimal(20, 8) NOT NULL";
            ExecuteCommand(sqlCommand);


            // Loss rows point to a pre-production record and a loss kind only by value, because no
            // foreign keys are declared. Amount defaults to 0.
            sqlCommand = @"CREATE TABLE [dbo].[PreProductionLoss](
    [GPreProductionLossId] [uniqueidentifier] ROWGUIDCOL default newid()  NOT NULL,
    [GInvID] [uniqueidentifier] NULL,
    [GKalaId] [uniqueidentifier] NULL,
    [GPreProductionId] [uniqueidentifier] NULL,
    [ProductionLossKindId] [int] NULL,
    [UnitPrice] [decimal](18, 0) DEFAULT ((0)) NOT NULL,
    [Amount] [decimal](20, 8) DEFAULT ((0)) NOT NULL)";
            ExecuteCommand(sqlCommand);

            sqlCommand = "ALTER TABLE PreProductionLoss ALTER COLUMN Amount decimal(20, 8) NOT NULL";
            ExecuteCommand(sqlCommand);

        }

        /// <summary>
        /// Creates the product-ingredient table along with its insert, select-by-product and
        /// delete-by-product procedures.
        /// </summary>
        private void Create_PinpProductIng()
        {
            // The primary key is the GUID column, but it has no default at this point. The
            // statement that follows adds newid() as a named constraint.
            string sqlCommand = @"CREATE TABLE [dbo].[PinpProductIng](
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
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [dbo].[PinpProductIng] ADD CONSTRAINT [DF_PinpProductIng_GPinpProductIngID]  DEFAULT (newid()) FOR [GPinpProductIngID]";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [dbo].[PinpProductIng] ALTER COLUMN UnitPrice decimal(18, 0) NOT NULL";
            ExecuteCommand(sqlCommand);

            // Both statements run in one batch. IngAmount stays NOT NULL, while SecUnitQuantity is
            // given no nullability here.
            sqlCommand = @"ALTER TABLE [dbo].[PinpProductIng] ALTER COLUMN IngAmount decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[PinpProductIng] ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(sqlCommand);

            // Creates a stub body only so that a procedure of this name exists. The ALTER
            // PROCEDURE that follows then replaces it completely, and it would fail if run before
            // this CREATE.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_PinpProductIngInsert] 
AS 
SELECT * FROM PinpProductIng";
            ExecuteCommand(sqlCommand);

            // The procedure makes the new id itself with NEWID() instead of relying on the column
            // default, so that it can return the id through the final SELECT. This version
            // declares @UnitPrice as decimal(20, 8). The value is still stored in a decimal(18, 0)
            // column, so 12.5 is saved as 13.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_PinpProductIngInsert] (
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
            ExecuteCommand(sqlCommand);

            // INNER JOINs on tblInv and tblKala drop any ingredient whose inventory or item id has
            // no match. The LEFT JOIN on tblSecondaryUnits keeps rows whose GSecUnitId is NULL,
            // and SecUnitName is NULL for them.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_PinpProductIngSelectAllByPinpProductID] 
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
            ExecuteCommand(sqlCommand);

            // Deletes every ingredient row for a product in one statement, for example so a caller
            // can replace the whole ingredient list before inserting it again.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_PinpProductIngDeleteByPinpProductID] 
(
	@GPinpProductID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[PinpProductIng]
WHERE
	[GPinpProductID] = @GPinpProductID";
            ExecuteCommand(sqlCommand);

        }

        /// <summary>
        /// Builds the formula-ingredient table and its procedures in the same shape as the
        /// product-ingredient ones, then ends by redefining the product insert procedure.
        /// </summary>
        private void Create_PinpFormulaIng()
        {
            string sqlCommand = @"CREATE TABLE [dbo].[PinpFormulaIng](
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
            ExecuteCommand(sqlCommand);

            // Adds the newid() default as a named constraint, so it can later be referred to or
            // dropped by name.
            sqlCommand = @"ALTER TABLE [dbo].[PinpFormulaIng] ADD  CONSTRAINT [DF_PinpFormulaIng_GPinpFormulaIngID]  DEFAULT (newid()) FOR [GPinpFormulaIngID]";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE [dbo].[PinpFormulaIng] ALTER COLUMN IngAmount decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[PinpFormulaIng] ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(sqlCommand);

            // A placeholder procedure, as with the product insert, so that the ALTER PROCEDURE
            // below has an existing object to replace.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaIngInsert]
AS
SELECT * FROM PinpFormulaIng";
            ExecuteCommand(sqlCommand);

            // Here @UnitPrice is decimal(18, 0), the same type as the column. Fractional prices
            // are therefore rounded when the parameter is bound, before the INSERT runs.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_PinpFormulaIngInsert] (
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
            ExecuteCommand(sqlCommand);

            // The joins and NULL handling match the product-ingredient select. Formula rows whose
            // inventory or item has no match are left out.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaIngSelectAllByPinpFormulaID] 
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
            ExecuteCommand(sqlCommand);

            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaIngDeleteByPinpFormulaID] 
(
	@GPinpFormulaID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[PinpFormulaIng]
WHERE
	[GPinpFormulaID] = @GPinpFormulaID";
            ExecuteCommand(sqlCommand);

            // Replaces the usp_PinpProductIngInsert body set in Create_PinpProductIng, changing
            // only @UnitPrice to decimal(18, 0). Whichever of the two methods runs last decides
            // the procedure's signature.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_PinpProductIngInsert] 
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
            ExecuteCommand(sqlCommand);

        }

        /// <summary>
        /// Widens and extends CenterBaseHourRate, fills the new overhead columns from
        /// tblCenterBase, and rewrites the insert and update procedures to cover every column.
        /// </summary>
        private void CenterBaseHourRate()
        {
            // decimal(18, 8) leaves ten integer digits, so a WageRate of 10,000,000,000 or more
            // cannot be stored.
            string sqlCommand = "ALTER TABLE CenterBaseHourRate ALTER COLUMN WageRate decimal(18, 8)";
            ExecuteCommand(sqlCommand);

            // Karkard and Price are added as nullable decimal(18, 0) columns, so rows that already
            // exist get NULL in both.
            sqlCommand = @"ALTER TABLE CenterBaseHourRate ADD Karkard decimal(18, 0) NULL
ALTER TABLE CenterBaseHourRate ADD Price decimal(18, 0) NULL";
            ExecuteCommand(sqlCommand);

            // Both overhead columns are NOT NULL with named DEFAULT 0 constraints, so existing
            // rows receive 0. OverheadPercent, being decimal(6, 2), ranges up to 9999.99.
            sqlCommand = @"ALTER TABLE dbo.CenterBaseHourRate ADD
	OverheadRate decimal(18, 8) NOT NULL CONSTRAINT DF_CenterBaseHourRate_OverheadRate DEFAULT 0,
	OverheadPercent decimal(6, 2) NOT NULL CONSTRAINT DF_CenterBaseHourRate_OverheadPercent DEFAULT 0";
            // The copy runs only when ExecuteCommand reports success for adding the columns. A
            // later call, where the columns are already present, therefore does not overwrite the
            // overhead values again.
            if (ExecuteCommand(sqlCommand))
            {
                // Copies each centre's current OverheadRate and OverheadPercent onto every one of
                // its hour-rate rows. Rows whose GCbID has no match in tblCenterBase keep 0.
                sqlCommand = @"UPDATE dbo.CenterBaseHourRate SET 
	OverheadRate = dbo.tblCenterBase.OverheadRate, 
	OverheadPercent = dbo.tblCenterBase.OverheadPercent
FROM dbo.CenterBaseHourRate INNER JOIN dbo.tblCenterBase ON dbo.CenterBaseHourRate.GCbID = dbo.tblCenterBase.GcbID";
                ExecuteCommand(sqlCommand);
            }

            // Every money and rate parameter defaults to 0, so a caller may omit any of them and
            // the row stores 0 rather than NULL. The new id is made here and returned by the final
            // SELECT.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_CenterBaseHourRateInsert] 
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
            ExecuteCommand(sqlCommand);

            // Overwrites every column of the row matching @GCenterBaseHourRateId. An omitted
            // parameter sets its column to 0 rather than leaving the stored value unchanged.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_CenterBaseHourRateUpdate] 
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
            ExecuteCommand(sqlCommand);
        }

        /// <summary>
        /// Creates the NerkhJazb header and detail tables, then adds their GUID defaults and
        /// foreign keys in a single batch.
        /// </summary>
        private void NerkhJazb()
        {
            // CalcKind, NerkhJazbPrice and UpdateCB are all NOT NULL with no defaults, so every
            // insert must supply them.
            string sqlCommand = @"CREATE TABLE [dbo].[NerkhJazb](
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
            ExecuteCommand(sqlCommand);

            // Each detail row links one header to one account id. Uniqueness is enforced only on
            // the detail's own GUID, so the same account can appear twice under one header.
            sqlCommand = @"CREATE TABLE [dbo].[NerkhJazbDetail](
	[NerkhJazbDetailId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[NerkhJazbId] [uniqueidentifier] NOT NULL,
	[GAccId] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_NerkhJazbDetail] PRIMARY KEY CLUSTERED 
(
	[NerkhJazbDetailId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sqlCommand);

            // The foreign keys require GcbId to exist in tblCenterBase and GAccId in tblCoding. ON
            // DELETE CASCADE removes detail rows when their header, or the tblCoding row they
            // reference, is deleted. Deleting a tblCenterBase row that a header still references
            // is refused.
            sqlCommand = @"ALTER TABLE [dbo].[NerkhJazb] ADD  CONSTRAINT [DF_NerkhJazb_NerkhJazbId]  DEFAULT (newid()) FOR [NerkhJazbId]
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
            ExecuteCommand(sqlCommand);
        }

        #endregion
    }
}
