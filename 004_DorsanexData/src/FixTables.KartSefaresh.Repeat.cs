/*
 * Builds and upgrades the SQL Server schema for work-order cards (KartSefaresh), their ingredient
 * rows and their cost-centre rows. It sends a fixed sequence of DDL strings to ExecuteCommand, one
 * at a time. Tables come first, then column type changes, then stored procedures; later statements
 * add columns and redefine procedures, so a database built by the earlier statements ends up with
 * the newest definitions. Each procedure is made in two steps, a placeholder CREATE and then an
 * ALTER with the real body, because ALTER needs the procedure to exist already. Child rows point
 * to their parent card only through the GKartSefareshId GUID, and every procedure finds rows by
 * GUID rather than by identity number.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs every step in source order, and later steps depend on earlier ones: ALTER PROCEDURE
        /// needs its CREATE, ALTER TABLE ADD needs the table, and the procedures need the columns
        /// they read and write. A new schema step therefore has to come after everything it relies
        /// on.
        /// </summary>
        private void Create_KartSefaresh()
        {
            // Work-order card header. KartSefareshId is the clustered identity key, but the
            // procedures below identify a card by GKartSefareshId, a ROWGUIDCOL filled by newid()
            // when an insert omits it. Quantities use decimal(20, 8), which allows up to 12 digits
            // before the point and 8 after, e.g. 123456789012.12345678. StatusCode defaults to 1
            // and HavePeymankar to 0 for rows inserted without them.
            string sqlQuery = @"CREATE TABLE [dbo].[KartSefaresh]
(
	[KartSefareshId] [int] IDENTITY(1,1) NOT NULL,
	[KartSefareshNo] [nvarchar](10) NOT NULL,
	[KartSefareshDate] [datetime] NOT NULL,
	[Atf] [nvarchar](10) NOT NULL,
	[Amount] [decimal](20, 8) NULL,
	[FinancialYear] [int] NULL,
	[RadyabiNo] [nvarchar](20) NULL,
	[SefareshNo] [nvarchar](20) NULL,
	[GKartSefareshId] [uniqueidentifier] ROWGUIDCOL  NOT NULL CONSTRAINT [DF_KartSefaresh_GKartSefareshId]  DEFAULT (newid()),
	[GCompanyID] [uniqueidentifier] NULL,
	[GFormulaId] [uniqueidentifier] NULL,
	[GInvID] [uniqueidentifier] NULL,
	[GProductId] [uniqueidentifier] NULL,
	[GWorkShiftId] [uniqueidentifier] NULL,
	[GKalaSecUnitID] [uniqueidentifier] NULL,
	[SecUnitQuantity] [decimal](20, 8) NULL,
	[pDesc] [nvarchar](200) NULL,
	[GCustomerID] [uniqueidentifier] NULL,
	[HavePeymankar] [bit] NOT NULL CONSTRAINT [DF_KartSefaresh_HavePeymankar]  DEFAULT ((0)),
	[RealAmount] [decimal](20, 8) NULL,
	[StatusCode] [tinyint] NOT NULL CONSTRAINT [DF_KartSefaresh_StatusCode]  DEFAULT ((1)),
    CONSTRAINT [PK_KartSefaresh] PRIMARY KEY CLUSTERED
(
	[KartSefareshId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY] ";
            // On a database where KartSefaresh already exists, SQL Server rejects this CREATE
            // TABLE. The ALTER COLUMN statements that follow are what bring such a table's column
            // types up to date.
            ExecuteCommand(sqlQuery);

            // Brings the three quantity columns to decimal(20, 8) on a table that existed before
            // with other types. On a table just created above, the types already match.
            sqlQuery = @"ALTER TABLE [dbo].[KartSefaresh] ALTER COLUMN Amount decimal(20, 8)
ALTER TABLE [dbo].[KartSefaresh] ALTER COLUMN SecUnitQuantity decimal(20, 8)
ALTER TABLE [dbo].[KartSefaresh] ALTER COLUMN RealAmount decimal(20, 8)";
            ExecuteCommand(sqlQuery);


            // One raw-material line of a card, linked to its header by GKartSefareshId. UnitPrice
            // is decimal(18, 0), so it holds whole numbers only. Amount, SecUnitQuantity and the
            // three Charge columns keep 8 decimal places. The price and the charges default to 0
            // when an insert omits them.
            sqlQuery = @"CREATE TABLE [dbo].[KartSefareshIngredients](
	[KartSefareshIngredientsId] [int] IDENTITY(1,1) NOT NULL,
	[Amount] [decimal](20, 8) NULL,
	[GKartSefareshIngredientsId] [uniqueidentifier] ROWGUIDCOL  NOT NULL CONSTRAINT [DF_KartSefareshIngredients_GKartSefareshIngredientsId]  DEFAULT (newid()),
	[GCompanyID] [uniqueidentifier] NULL,
	[GInvID] [uniqueidentifier] NULL,
	[GKalaId] [uniqueidentifier] NULL,
	[GKartSefareshId] [uniqueidentifier] NULL,
	[GKalaSecUnitID] [uniqueidentifier] NULL,
	[SecUnitQuantity] [decimal](20, 8) NULL,
	[UnitPrice] [decimal](18, 0) NOT NULL CONSTRAINT [DF_KartSefareshIngredients_UnitPrice]  DEFAULT ((0)),
	[Charge1] [decimal](20, 8) NOT NULL CONSTRAINT [DF_KartSefareshIngredients_Charge1]  DEFAULT ((0)),
	[Charge2] [decimal](20, 8) NOT NULL CONSTRAINT [DF_KartSefareshIngredients_Charge11]  DEFAULT ((0)),
	[Charge3] [decimal](20, 8) NOT NULL CONSTRAINT [DF_KartSefareshIngredients_Charge11_1]  DEFAULT ((0)),
    CONSTRAINT [PK_KartSefareshIngredients] PRIMARY KEY CLUSTERED
(
	[KartSefareshIngredientsId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sqlQuery);

            // Brings the ingredient quantity and charge columns to decimal(20, 8) on an older
            // table; UnitPrice is left at decimal(18, 0).
            sqlQuery = @"ALTER TABLE [dbo].[KartSefareshIngredients] ALTER COLUMN Amount decimal(20, 8)
ALTER TABLE [dbo].[KartSefareshIngredients] ALTER COLUMN SecUnitQuantity decimal(20, 8)
ALTER TABLE [dbo].[KartSefareshIngredients] ALTER COLUMN Charge1 decimal(20, 8)
ALTER TABLE [dbo].[KartSefareshIngredients] ALTER COLUMN Charge2 decimal(20, 8)
ALTER TABLE [dbo].[KartSefareshIngredients] ALTER COLUMN Charge3 decimal(20, 8)";
            ExecuteCommand(sqlQuery);

            // Cost-centre allocation line of a card. GCbId names the cost centre, with an optional
            // part (GKala_Gheteh_Id), goods item (GKalaId) and service (GServiceId), each with a
            // quantity and a unit price. KalaQuantity, KalaUnitPrice, ServiceQuantity and
            // ServiceUnitPrice are NOT NULL with no default, so every insert must supply them.
            sqlQuery = @"CREATE TABLE [dbo].[KartSefareshToCenterBase](
	[KartSefareshToCenterBaseId] [int] IDENTITY(1,1) NOT NULL,
	[PersonelFunction] [nvarchar](10) NULL,
	[MachineFunction] [nvarchar](10) NULL,
	[GKartSefareshToCenterBaseId] [uniqueidentifier] ROWGUIDCOL  NOT NULL CONSTRAINT [DF_KartSefareshToCenterBase_GKartSefareshToCenterBaseId]  DEFAULT (newid()),
	[GCompanyID] [uniqueidentifier] NULL,
	[GCbId] [uniqueidentifier] NULL,
	[GKala_Gheteh_Id] [uniqueidentifier] NULL,
	[GKalaId] [uniqueidentifier] NULL,
	[KalaQuantity] [decimal](20, 8) NOT NULL,
	[KalaUnitPrice] [decimal](18, 0) NOT NULL,
	[GServiceId] [uniqueidentifier] NULL,
	[ServiceQuantity] [decimal](18, 0) NOT NULL,
	[ServiceUnitPrice] [decimal](18, 0) NOT NULL,
	[GKartSefareshId] [uniqueidentifier] NULL,
    CONSTRAINT [PK_KartSefareshToCenterBase] PRIMARY KEY CLUSTERED
(
	[KartSefareshToCenterBaseId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sqlQuery);

            // Only KalaQuantity moves to decimal(20, 8). ServiceQuantity and both unit prices stay
            // decimal(18, 0), so a fractional value is rounded on the way in, e.g. a service
            // quantity of 2.5 is stored as 3.
            sqlQuery = @"ALTER TABLE [dbo].[KartSefareshToCenterBase] ALTER COLUMN KalaQuantity decimal(20, 8)";
            ExecuteCommand(sqlQuery);

            // Deletes the header row only. Ingredient rows are removed through
            // usp_KartSefareshIngredientsDeleteByKartSefareshId and cost-centre rows through
            // usp_KartSefareshToCenterBaseDelete, since no cascade is declared in these tables. An
            // unknown GUID deletes nothing and raises no error.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_KartSefareshDelete]
(
	@GKartSefareshId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[KartSefaresh]
WHERE
	[GKartSefareshId] = @GKartSefareshId";
            ExecuteCommand(sqlQuery);

            // Placeholder body: it only has to create the procedure so that the ALTER below can
            // give it its parameters and real body. On a database that already has the procedure,
            // SQL Server rejects this CREATE and the ALTER alone applies the current definition.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_KartSefareshInsert]
AS
SET NOCOUNT ON
SELECT * FROM [KartSefaresh]";
            ExecuteCommand(sqlQuery);

            // Generates the card's GUID here instead of using the column default, then returns it
            // as a one-row result named GKartSefareshId. With NOCOUNT on, that SELECT is the only
            // result set, so the caller reads the new key from it. The identity KartSefareshId is
            // not returned. StatusCode falls back to 1 only when the caller omits the parameter;
            // an explicit NULL fails the NOT NULL column.
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_KartSefareshInsert]
(
	@KartSefareshNo nvarchar(10),
	@KartSefareshDate datetime,
	@Atf nvarchar(10),
	@GFormulaId uniqueidentifier,
	@GProductId uniqueidentifier,
	@GInvID uniqueidentifier,
	@Amount decimal(20, 8),
	@RealAmount decimal(20, 8),
	@FinancialYear int,
	@GWorkShiftId uniqueidentifier,
	@SefareshNo nvarchar(20),
	@RadyabiNo nvarchar(20),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
    @pDesc NVARCHAR(200),
    @GCustomerID uniqueidentifier,
    @HavePeymankar bit,
    @StatusCode tinyint = 1
)
AS
SET NOCOUNT ON
DECLARE @GKartSefareshId uniqueidentifier
SET @GKartSefareshId = NEWID()
INSERT INTO [KartSefaresh] (
	[GKartSefareshId],
	[KartSefareshNo],
	[KartSefareshDate],
	[Atf],
	[GFormulaId],
	[GProductId],
	[GInvID],
	[Amount],
	[RealAmount],
	[FinancialYear],
	[GWorkShiftId],
	[SefareshNo],
	[RadyabiNo],
	[GKalaSecUnitID],
	[SecUnitQuantity],
    [pDesc],
    [GCustomerID],
    [HavePeymankar],
    [StatusCode]
) VALUES (
	@GKartSefareshId,
	@KartSefareshNo,
	@KartSefareshDate,
	@Atf,
	@GFormulaId,
	@GProductId,
	@GInvID,
	@Amount,
	@RealAmount,
	@FinancialYear,
	@GWorkShiftId,
	@SefareshNo,
	@RadyabiNo,
	@GKalaSecUnitID,
	@SecUnitQuantity,
    @pDesc,
    @GCustomerID,
    @HavePeymankar,
    @StatusCode
)
SELECT @GKartSefareshId AS GKartSefareshId";
            ExecuteCommand(sqlQuery);

            // Returns one card with lookup texts from the customer, formula, inventory, product
            // (tblKala via GProductId), work-shift and secondary-unit tables. All joins are LEFT
            // OUTER, so a card whose references are null or point to missing rows still comes
            // back, with nulls in those lookup columns.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_KartSefareshSelect] (
	@GKartSefareshId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.KartSefaresh.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.tblInv.InvCode, dbo.tblSecondaryUnits.SecUnitName,
	   dbo.tblInv.InvName, dbo.WorkShift.WorkShiftTitle, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.tblKala.FaniNo
FROM  dbo.KartSefaresh LEFT OUTER JOIN
        dbo.tblCustomer ON dbo.KartSefaresh.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
        dbo.Formula ON dbo.KartSefaresh.GFormulaId = dbo.Formula.GFormulaId LEFT OUTER JOIN
        dbo.tblInv ON dbo.KartSefaresh.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
        dbo.tblKala ON dbo.KartSefaresh.GProductId = dbo.tblKala.GKalaID LEFT OUTER JOIN
        dbo.WorkShift ON dbo.KartSefaresh.GWorkShiftId = dbo.WorkShift.GWorkShiftId LEFT OUTER JOIN
        dbo.tblSecondaryUnits ON dbo.KartSefaresh.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
WHERE  [GKartSefareshId] = @GKartSefareshId";
            ExecuteCommand(sqlQuery);

            // Lists the cards of one financial year, highest number first. A card whose
            // FinancialYear is NULL never passes the equality test, so it is not listed.
            // KartSefareshNo is nvarchar, so the ordering compares text: '0012' comes before
            // '0009' because '1' is greater than '0' at the third character.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_KartSefareshSelectAll]
(
	@FinancialYear int
)
AS
SET NOCOUNT ON
SELECT dbo.KartSefaresh.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.tblInv.InvCode, dbo.tblSecondaryUnits.SecUnitName,
	   dbo.tblInv.InvName, dbo.WorkShift.WorkShiftTitle, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName
FROM  dbo.KartSefaresh LEFT OUTER JOIN
        dbo.tblCustomer ON dbo.KartSefaresh.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
        dbo.Formula ON dbo.KartSefaresh.GFormulaId = dbo.Formula.GFormulaId LEFT OUTER JOIN
        dbo.tblInv ON dbo.KartSefaresh.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
        dbo.tblKala ON dbo.KartSefaresh.GProductId = dbo.tblKala.GKalaID LEFT OUTER JOIN
        dbo.WorkShift ON dbo.KartSefaresh.GWorkShiftId = dbo.WorkShift.GWorkShiftId LEFT OUTER JOIN
        dbo.tblSecondaryUnits ON dbo.KartSefaresh.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
WHERE  KartSefaresh.FinancialYear = @FinancialYear
ORDER BY KartSefareshNo DESC";
            ExecuteCommand(sqlQuery);

            // Placeholder so that the ALTER below has a procedure to redefine.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_KartSefareshUpdate]
AS
SELECT * FROM KartSefaresh";
            ExecuteCommand(sqlQuery);

            // Overwrites every column of the card named by @GKartSefareshId with the passed
            // values, so the caller must send the full current record. A null argument clears a
            // nullable column, and an unknown GUID updates no row without raising an error.
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_KartSefareshUpdate]
(
	@GKartSefareshId uniqueidentifier,
	@KartSefareshNo nvarchar(10),
	@KartSefareshDate datetime,
	@Atf nvarchar(10),
	@GFormulaId uniqueidentifier,
	@GProductId uniqueidentifier,
	@GInvID uniqueidentifier,
	@Amount decimal(20, 8),
	@RealAmount decimal(20, 8),
	@FinancialYear int,
	@GWorkShiftId uniqueidentifier,
	@SefareshNo nvarchar(20),
	@RadyabiNo nvarchar(20),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
    @pDesc NVARCHAR(200),
    @GCustomerID uniqueidentifier,
    @HavePeymankar bit,
    @StatusCode tinyint = 1
)
AS
SET NOCOUNT ON
UPDATE
	[KartSefaresh]
SET
	[KartSefareshNo] = @KartSefareshNo,
	[KartSefareshDate] = @KartSefareshDate,
	[Atf] = @Atf,
	[GFormulaId] = @GFormulaId,
	[GProductId] = @GProductId,
	[GInvID] = @GInvID,
	[Amount] = @Amount,
	[RealAmount] = @RealAmount,
	[FinancialYear] = @FinancialYear,
	[GWorkShiftId] = @GWorkShiftId,
	[SefareshNo] = @SefareshNo,
	[RadyabiNo] = @RadyabiNo ,
	[GKalaSecUnitID] = @GKalaSecUnitID,
	[SecUnitQuantity] = @SecUnitQuantity,
    [pDesc] = @pDesc,
    [GCustomerID] = @GCustomerID,
    [HavePeymankar] = @HavePeymankar,
    [StatusCode] = @StatusCode
WHERE [GKartSefareshId] = @GKartSefareshId";
            ExecuteCommand(sqlQuery);


            // Removes one ingredient line by its own GUID; the card's other lines stay.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_KartSefareshIngredientsDelete] (
	@GKartSefareshIngredientsId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[KartSefareshIngredients]
WHERE
	[GKartSefareshIngredientsId] = @GKartSefareshIngredientsId";
            ExecuteCommand(sqlQuery);

            // Removes every ingredient line whose GKartSefareshId matches, from none to many, in a
            // single statement. A card with no ingredients leaves the table unchanged.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_KartSefareshIngredientsDeleteByKartSefareshId] (
	@GKartSefareshId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[KartSefareshIngredients]
WHERE
	GKartSefareshId = @GKartSefareshId";
            ExecuteCommand(sqlQuery);

            // Placeholder whose body reads the header table; the ALTER below replaces it at once.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_KartSefareshIngredientsInsert]
AS
SELECT * FROM KartSefaresh";
            ExecuteCommand(sqlQuery);

            // Inserts one ingredient line under the card given by @GKartSefareshId and returns the
            // new GKartSefareshIngredientsId as a one-row result. Every column comes from a
            // parameter, so the zero defaults on UnitPrice and the charges do not apply here, and
            // a NULL price or charge fails their NOT NULL constraints. A @UnitPrice of 12.6
            // becomes 13 when it enters the decimal(18, 0) parameter.
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_KartSefareshIngredientsInsert]
(
	@GKartSefareshId uniqueidentifier,
	@GKalaId uniqueidentifier,
	@Amount decimal(20, 8),
	@GInvID uniqueidentifier,
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
    @UnitPrice decimal(18, 0),
    @Charge1 decimal(20, 8),
    @Charge2 decimal(20, 8),
    @Charge3 decimal(20, 8)
)
AS
SET NOCOUNT ON
DECLARE @GKartSefareshIngredientsId uniqueidentifier
SET @GKartSefareshIngredientsId = NEWID()
INSERT INTO [KartSefareshIngredients] (
	[GKartSefareshIngredientsId],
	[GKartSefareshId],
	[GKalaId],
	[Amount],
	[GInvID],
	[GKalaSecUnitID],
	[SecUnitQuantity],
    [UnitPrice],
    [Charge1],
    [Charge2],
    [Charge3]
) VALUES (
	@GKartSefareshIngredientsId,
	@GKartSefareshId,
	@GKalaId,
	@Amount,
	@GInvID,
	@GKalaSecUnitID,
	@SecUnitQuantity,
    @UnitPrice,
    @Charge1,
    @Charge2,
    @Charge3
)
SELECT @GKartSefareshIngredientsId AS GKartSefareshIngredientsId";
            ExecuteCommand(sqlQuery);

            // Returns one ingredient line with the goods number, name and unit and the inventory
            // code and name. Both joins are INNER, so a line whose GKalaId or GInvID is null or
            // has no match returns no row at all.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_KartSefareshIngredientsSelect] (
	@GKartSefareshIngredientsId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.KartSefareshIngredients.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName
FROM   dbo.KartSefareshIngredients INNER JOIN
       dbo.tblKala ON dbo.KartSefareshIngredients.GKalaId = dbo.tblKala.GKalaID INNER JOIN
       dbo.tblInv ON dbo.KartSefareshIngredients.GInvID = dbo.tblInv.GInvID
WHERE  [GKartSefareshIngredientsId] = @GKartSefareshIngredientsId";
            ExecuteCommand(sqlQuery);

            // Same inner-joined columns as the single select, but over the lines of every card,
            // with no filter and no ordering.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_KartSefareshIngredientsSelectAll] AS
SET NOCOUNT ON
SELECT dbo.KartSefareshIngredients.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName
FROM   dbo.KartSefareshIngredients INNER JOIN
       dbo.tblKala ON dbo.KartSefareshIngredients.GKalaId = dbo.tblKala.GKalaID INNER JOIN
       dbo.tblInv ON dbo.KartSefareshIngredients.GInvID = dbo.tblInv.GInvID";
            ExecuteCommand(sqlQuery);

            // Returns the ingredient lines of one card. The goods and inventory joins are INNER,
            // so a line lacking either is left out. The secondary-unit join is LEFT OUTER, so a
            // line without GKalaSecUnitID still appears, with a null SecUnitName.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_KartSefareshIngredientsSelectAllByKartSefareshId] (
	@GKartSefareshId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.KartSefareshIngredients.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblSecondaryUnits.SecUnitName
FROM   dbo.KartSefareshIngredients INNER JOIN
       dbo.tblKala ON dbo.KartSefareshIngredients.GKalaId = dbo.tblKala.GKalaID INNER JOIN
       dbo.tblInv ON dbo.KartSefareshIngredients.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
       dbo.tblSecondaryUnits ON dbo.KartSefareshIngredients.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
WHERE  [GKartSefareshId] = @GKartSefareshId";
            ExecuteCommand(sqlQuery);

            // Placeholder so that the ALTER below has a procedure to redefine.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_KartSefareshIngredientsUpdate]
AS
SELECT * FROM KartSefaresh";
            ExecuteCommand(sqlQuery);

            // Changes only the card link, goods, amount and inventory of an ingredient line. Its
            // secondary unit, secondary quantity, unit price and charges keep the values stored at
            // insert.
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_KartSefareshIngredientsUpdate] (
	@GKartSefareshIngredientsId uniqueidentifier,
	@GKartSefareshId uniqueidentifier,
	@GKalaId uniqueidentifier,
	@Amount decimal(20, 8),
	@GInvID uniqueidentifier
)
AS
SET NOCOUNT ON
UPDATE
	[KartSefareshIngredients]
SET
	[GKartSefareshId] = @GKartSefareshId,
	[GKalaId] = @GKalaId,
	[Amount] = @Amount,
	[GInvID] = @GInvID
WHERE [GKartSefareshIngredientsId] = @GKartSefareshIngredientsId";
            ExecuteCommand(sqlQuery);


            // Deletes one cost-centre line by its own GUID; the card's other lines stay.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_KartSefareshToCenterBaseDelete] (
	@GKartSefareshToCenterBaseId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[KartSefareshToCenterBase]
WHERE
	[GKartSefareshToCenterBaseId] = @GKartSefareshToCenterBaseId";
            ExecuteCommand(sqlQuery);

            // Placeholder so that the ALTER below has a procedure to redefine.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_KartSefareshToCenterBaseInsert]
AS
SELECT * FROM KartSefaresh";
            ExecuteCommand(sqlQuery);

            // First form of the cost-centre insert. It is replaced further down by the ALTER that
            // also writes the numbering, date, sundry and product columns, once those columns
            // exist. It returns the new GKartSefareshToCenterBaseId as a one-row result.
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_KartSefareshToCenterBaseInsert] (
	@GKartSefareshId uniqueidentifier,
	@GCbId uniqueidentifier,
	@PersonelFunction nvarchar(10),
	@MachineFunction nvarchar(10),
	@GKala_Gheteh_Id uniqueidentifier,
	@GKalaId uniqueidentifier,
	@KalaQuantity decimal(20, 8),
	@KalaUnitPrice decimal(18, 0),
	@GServiceId uniqueidentifier,
	@ServiceQuantity decimal(18, 0),
	@ServiceUnitPrice decimal(18, 0)
)
AS
SET NOCOUNT ON
DECLARE @GKartSefareshToCenterBaseId uniqueidentifier
SET @GKartSefareshToCenterBaseId = NEWID()
INSERT INTO [KartSefareshToCenterBase] (
	 [PersonelFunction]
	,[MachineFunction]
	,[GKartSefareshToCenterBaseId]
	,[GCbId]
	,[GKala_Gheteh_Id]
	,[GKalaId]
	,[KalaQuantity]
	,[KalaUnitPrice]
	,[GServiceId]
	,[ServiceQuantity]
	,[ServiceUnitPrice]
	,[GKartSefareshId]
) VALUES (
	 @PersonelFunction
	,@MachineFunction
	,@GKartSefareshToCenterBaseId
	,@GCbId
	,@GKala_Gheteh_Id
	,@GKalaId
	,@KalaQuantity
	,@KalaUnitPrice
	,@GServiceId
	,@ServiceQuantity
	,@ServiceUnitPrice
	,@GKartSefareshId
)
SELECT @GKartSefareshToCenterBaseId AS GKartSefareshToCenterBaseId";
            ExecuteCommand(sqlQuery);

            // Returns one cost-centre line with the centre code and name, service code and name,
            // part name (as Kala_GheteName), and goods number, name, unit and FaniNo. tblKala is
            // joined twice, once aliased Kala_Ghete for the part and once unaliased for the goods
            // item, so each gets its own columns. The centre join is INNER, so a line with no
            // matching centre returns nothing; the other joins are LEFT OUTER.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_KartSefareshToCenterBaseSelect] (
	@GKartSefareshToCenterBaseId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.KartSefareshToCenterBase.*, dbo.tblCenterBase.cbCode, dbo.tblCenterBase.cbName, dbo.ServiceInfo.ServiceCode, dbo.ServiceInfo.ServiceName,
    Kala_Ghete.KalaName AS Kala_GheteName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo
FROM   dbo.KartSefareshToCenterBase INNER JOIN
    dbo.tblCenterBase ON dbo.KartSefareshToCenterBase.GCbId = dbo.tblCenterBase.GcbID LEFT OUTER JOIN
    dbo.ServiceInfo ON dbo.KartSefareshToCenterBase.GServiceId = dbo.ServiceInfo.GServiceID LEFT OUTER JOIN
    dbo.tblKala AS Kala_Ghete ON dbo.KartSefareshToCenterBase.GKala_Gheteh_Id = Kala_Ghete.GKalaID LEFT OUTER JOIN
    dbo.tblKala ON dbo.KartSefareshToCenterBase.GKalaId = dbo.tblKala.GKalaID
WHERE [GKartSefareshToCenterBaseId] = @GKartSefareshToCenterBaseId";
            ExecuteCommand(sqlQuery);

            // Returns every cost-centre line across all cards, with the lookups of the single
            // select and no filter or ordering.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_KartSefareshToCenterBaseSelectAll] AS
SET NOCOUNT ON
SELECT dbo.KartSefareshToCenterBase.*, dbo.tblCenterBase.cbCode, dbo.tblCenterBase.cbName, dbo.ServiceInfo.ServiceCode, dbo.ServiceInfo.ServiceName,
    Kala_Ghete.KalaName AS Kala_GheteName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo
FROM   dbo.KartSefareshToCenterBase INNER JOIN
    dbo.tblCenterBase ON dbo.KartSefareshToCenterBase.GCbId = dbo.tblCenterBase.GcbID LEFT OUTER JOIN
    dbo.ServiceInfo ON dbo.KartSefareshToCenterBase.GServiceId = dbo.ServiceInfo.GServiceID LEFT OUTER JOIN
    dbo.tblKala AS Kala_Ghete ON dbo.KartSefareshToCenterBase.GKala_Gheteh_Id = Kala_Ghete.GKalaID LEFT OUTER JOIN
    dbo.tblKala ON dbo.KartSefareshToCenterBase.GKalaId = dbo.tblKala.GKalaID";
            ExecuteCommand(sqlQuery);

            // Returns the lines of one card with the same lookups. A line whose GCbId matches no
            // centre is dropped by the INNER join.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_KartSefareshToCenterBaseSelectAllByKartSefareshId]
(
	@GKartSefareshId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.KartSefareshToCenterBase.*, dbo.tblCenterBase.cbCode, dbo.tblCenterBase.cbName, dbo.ServiceInfo.ServiceCode, dbo.ServiceInfo.ServiceName,
    Kala_Ghete.KalaName AS Kala_GheteName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo
FROM   dbo.KartSefareshToCenterBase INNER JOIN
    dbo.tblCenterBase ON dbo.KartSefareshToCenterBase.GCbId = dbo.tblCenterBase.GcbID LEFT OUTER JOIN
    dbo.ServiceInfo ON dbo.KartSefareshToCenterBase.GServiceId = dbo.ServiceInfo.GServiceID LEFT OUTER JOIN
    dbo.tblKala AS Kala_Ghete ON dbo.KartSefareshToCenterBase.GKala_Gheteh_Id = Kala_Ghete.GKalaID LEFT OUTER JOIN
    dbo.tblKala ON dbo.KartSefareshToCenterBase.GKalaId = dbo.tblKala.GKalaID
WHERE  GKartSefareshId = @GKartSefareshId";
            ExecuteCommand(sqlQuery);

            // Placeholder so that the ALTER below has a procedure to redefine.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_KartSefareshToCenterBaseUpdate]
AS
SELECT * FROM [KartSefareshToCenterBase]";
            ExecuteCommand(sqlQuery);

            // Intermediate full-overwrite update that covers only the original columns. It is
            // replaced later by the ALTER that also sets AtfNo, the numbering, the date, the
            // sundry and the product.
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_KartSefareshToCenterBaseUpdate]
(
	@GKartSefareshToCenterBaseId uniqueidentifier,
	@GKartSefareshId uniqueidentifier,
	@GCbId uniqueidentifier,
	@PersonelFunction nvarchar(10),
	@MachineFunction nvarchar(10),
	@GKala_Gheteh_Id uniqueidentifier,
	@GKalaId uniqueidentifier,
	@KalaQuantity decimal(20, 8),
	@KalaUnitPrice decimal(18, 0),
	@GServiceId uniqueidentifier,
	@ServiceQuantity decimal(18, 0),
	@ServiceUnitPrice decimal(18, 0)
)
AS
SET NOCOUNT ON
UPDATE
	[KartSefareshToCenterBase]
SET
	[GKartSefareshId] = @GKartSefareshId,
	[GCbId] = @GCbId,
	[PersonelFunction] = @PersonelFunction,
	[MachineFunction] = @MachineFunction,
	[GKala_Gheteh_Id] = @GKala_Gheteh_Id,
	[GKalaId] = @GKalaId,
	[KalaQuantity] = @KalaQuantity,
	[KalaUnitPrice] = @KalaUnitPrice,
	[GServiceId] = @GServiceId,
	[ServiceQuantity] = @ServiceQuantity,
	[ServiceUnitPrice] = @ServiceUnitPrice
WHERE [GKartSefareshToCenterBaseId] = @GKartSefareshToCenterBaseId";
            ExecuteCommand(sqlQuery);

            // Adding a NOT NULL column to a table that may already hold rows needs a default. SQL
            // Server fills every existing row with '000', and later inserts that omit the column
            // get the same value. KartSefareshToCBDate is kept as nvarchar(10) text, not as a date
            // type.
            sqlQuery = @"ALTER TABLE dbo.KartSefareshToCenterBase ADD
	KartSefareshToCBNo nvarchar(3) NOT NULL CONSTRAINT DF_KartSefareshToCenterBase_KartSefareshToCBNo DEFAULT '000',
	KartSefareshToCBDate nvarchar(10) NULL";
            ExecuteCommand(sqlQuery);

            // Adds AtfNo as nullable text, so existing rows hold NULL there.
            sqlQuery = @"ALTER TABLE dbo.KartSefareshToCenterBase ADD	AtfNo nvarchar(10) NULL";
            ExecuteCommand(sqlQuery);

            // Adds the sundry and product links as nullable GUIDs. The procedures redefined below
            // read and write these columns, so this step must run before those ALTERs.
            sqlQuery = @"ALTER TABLE dbo.KartSefareshToCenterBase ADD
	GSundryId uniqueidentifier NULL,
	GProductId uniqueidentifier NULL";
            ExecuteCommand(sqlQuery);

            // Redefines the single-card select on databases where the procedure already existed,
            // giving it the current column list with tblKala.FaniNo. The join and filter rules are
            // the same as in the CREATE above.
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_KartSefareshSelect] (
	@GKartSefareshId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.KartSefaresh.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.tblInv.InvCode, dbo.tblSecondaryUnits.SecUnitName,
	   dbo.tblInv.InvName, dbo.WorkShift.WorkShiftTitle, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.tblKala.FaniNo
FROM  dbo.KartSefaresh LEFT OUTER JOIN
        dbo.tblCustomer ON dbo.KartSefaresh.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
        dbo.Formula ON dbo.KartSefaresh.GFormulaId = dbo.Formula.GFormulaId LEFT OUTER JOIN
        dbo.tblInv ON dbo.KartSefaresh.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
        dbo.tblKala ON dbo.KartSefaresh.GProductId = dbo.tblKala.GKalaID LEFT OUTER JOIN
        dbo.WorkShift ON dbo.KartSefaresh.GWorkShiftId = dbo.WorkShift.GWorkShiftId LEFT OUTER JOIN
        dbo.tblSecondaryUnits ON dbo.KartSefaresh.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
WHERE  [GKartSefareshId] = @GKartSefareshId";
            ExecuteCommand(sqlQuery);

            // Current form of the yearly list. It adds tblKala.FaniNo to the output, while the
            // FinancialYear filter and the text ordering of KartSefareshNo stay the same.
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_KartSefareshSelectAll]
(
	@FinancialYear int
)
AS
SET NOCOUNT ON
SELECT dbo.KartSefaresh.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.tblInv.InvCode, dbo.tblSecondaryUnits.SecUnitName,
	   dbo.tblInv.InvName, dbo.WorkShift.WorkShiftTitle, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.tblKala.FaniNo
FROM  dbo.KartSefaresh LEFT OUTER JOIN
        dbo.tblCustomer ON dbo.KartSefaresh.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
        dbo.Formula ON dbo.KartSefaresh.GFormulaId = dbo.Formula.GFormulaId LEFT OUTER JOIN
        dbo.tblInv ON dbo.KartSefaresh.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
        dbo.tblKala ON dbo.KartSefaresh.GProductId = dbo.tblKala.GKalaID LEFT OUTER JOIN
        dbo.WorkShift ON dbo.KartSefaresh.GWorkShiftId = dbo.WorkShift.GWorkShiftId LEFT OUTER JOIN
        dbo.tblSecondaryUnits ON dbo.KartSefaresh.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
WHERE  KartSefaresh.FinancialYear = @FinancialYear
ORDER BY KartSefareshNo DESC";
            ExecuteCommand(sqlQuery);

            // Current cost-centre insert, using the columns added just above, and returning the
            // new GUID as before. Every column is passed explicitly, so an explicit NULL
            // @KartSefareshToCBNo fails that NOT NULL column rather than taking the '000' default.
            // The four quantity and price parameters must also be non-null.
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_KartSefareshToCenterBaseInsert] (
	@GKartSefareshId uniqueidentifier,
	@GCbId uniqueidentifier,
    @AtfNo nvarchar(10),
	@KartSefareshToCBNo nvarchar(3),
	@KartSefareshToCBDate nvarchar(10),
	@PersonelFunction nvarchar(10),
	@MachineFunction nvarchar(10),
	@GKala_Gheteh_Id uniqueidentifier,
	@GKalaId uniqueidentifier,
	@KalaQuantity decimal(20, 8),
	@KalaUnitPrice decimal(18, 0),
	@GServiceId uniqueidentifier,
	@ServiceQuantity decimal(18, 0),
	@ServiceUnitPrice decimal(18, 0),
	@GSundryId uniqueidentifier,
	@GProductId uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GKartSefareshToCenterBaseId uniqueidentifier
SET @GKartSefareshToCenterBaseId = NEWID()
INSERT INTO [KartSefareshToCenterBase] (
     [AtfNo]
	,[KartSefareshToCBNo]
	,[KartSefareshToCBDate]
	,[PersonelFunction]
	,[MachineFunction]
	,[GKartSefareshToCenterBaseId]
	,[GCbId]
	,[GKala_Gheteh_Id]
	,[GKalaId]
	,[KalaQuantity]
	,[KalaUnitPrice]
	,[GServiceId]
	,[ServiceQuantity]
	,[ServiceUnitPrice]
	,[GKartSefareshId]
	,[GSundryId]
	,[GProductId]
) VALUES (
     @AtfNo
	,@KartSefareshToCBNo
	,@KartSefareshToCBDate
	,@PersonelFunction
	,@MachineFunction
	,@GKartSefareshToCenterBaseId
	,@GCbId
	,@GKala_Gheteh_Id
	,@GKalaId
	,@KalaQuantity
	,@KalaUnitPrice
	,@GServiceId
	,@ServiceQuantity
	,@ServiceUnitPrice
	,@GKartSefareshId
	,@GSundryId
	,@GProductId
)
SELECT @GKartSefareshToCenterBaseId AS GKartSefareshToCenterBaseId";
            ExecuteCommand(sqlQuery);

            // Current cost-centre update. It overwrites every column of the line named by
            // @GKartSefareshToCenterBaseId, including AtfNo, numbering, date, sundry and product.
            // Because GKartSefareshId is also overwritten, the update can move the line to another
            // card.
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_KartSefareshToCenterBaseUpdate] (
	@GKartSefareshToCenterBaseId uniqueidentifier,
	@GKartSefareshId uniqueidentifier,
	@GCbId uniqueidentifier,
    @AtfNo nvarchar(10),
	@KartSefareshToCBNo nvarchar(3),
	@KartSefareshToCBDate nvarchar(10),
	@PersonelFunction nvarchar(10),
	@MachineFunction nvarchar(10),
	@GKala_Gheteh_Id uniqueidentifier,
	@GKalaId uniqueidentifier,
	@KalaQuantity decimal(20, 8),
	@KalaUnitPrice decimal(18, 0),
	@GServiceId uniqueidentifier,
	@ServiceQuantity decimal(18, 0),
	@ServiceUnitPrice decimal(18, 0),
	@GSundryId uniqueidentifier,
	@GProductId uniqueidentifier
)
AS
SET NOCOUNT ON
UPDATE
	[KartSefareshToCenterBase]
SET
	[GKartSefareshId] = @GKartSefareshId,
	[GCbId] = @GCbId,
    [AtfNo] = @AtfNo,
	[KartSefareshToCBNo] = @KartSefareshToCBNo,
	[KartSefareshToCBDate] = @KartSefareshToCBDate,
	[PersonelFunction] = @PersonelFunction,
	[MachineFunction] = @MachineFunction,
	[GKala_Gheteh_Id] = @GKala_Gheteh_Id,
	[GKalaId] = @GKalaId,
	[KalaQuantity] = @KalaQuantity,
	[KalaUnitPrice] = @KalaUnitPrice,
	[GServiceId] = @GServiceId,
	[ServiceQuantity] = @ServiceQuantity,
	[ServiceUnitPrice] = @ServiceUnitPrice,
	[GSundryId] = @GSundryId,
	[GProductId] = @GProductId
WHERE [GKartSefareshToCenterBaseId] = @GKartSefareshToCenterBaseId";
            ExecuteCommand(sqlQuery);


            // Current single-line select. tblKala now appears three times: as Kala_Ghete for the
            // part, as Product for the finished product (ProductNo, ProductName, ProductUnit), and
            // unaliased for the goods item. Sundry adds its code and title. All of these joins are
            // LEFT OUTER, so only a missing cost centre drops the row.
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_KartSefareshToCenterBaseSelect] (
	@GKartSefareshToCenterBaseId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.KartSefareshToCenterBase.*, dbo.tblCenterBase.cbCode, dbo.tblCenterBase.cbName, dbo.ServiceInfo.ServiceCode, dbo.ServiceInfo.ServiceName,
    Kala_Ghete.KalaName AS Kala_GheteName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, Product.KalaNo AS ProductNo,
    Product.KalaName AS ProductName, Product.vahed1 AS ProductUnit, dbo.Sundry.SundryCode, dbo.Sundry.SundryTitle
FROM dbo.KartSefareshToCenterBase INNER JOIN
    dbo.tblCenterBase ON dbo.KartSefareshToCenterBase.GCbId = dbo.tblCenterBase.GcbID LEFT OUTER JOIN
    dbo.Sundry ON dbo.KartSefareshToCenterBase.GSundryId = dbo.Sundry.GSundryId LEFT OUTER JOIN
    dbo.tblKala AS Product ON dbo.KartSefareshToCenterBase.GProductId = Product.GKalaID LEFT OUTER JOIN
    dbo.ServiceInfo ON dbo.KartSefareshToCenterBase.GServiceId = dbo.ServiceInfo.GServiceID LEFT OUTER JOIN
    dbo.tblKala AS Kala_Ghete ON dbo.KartSefareshToCenterBase.GKala_Gheteh_Id = Kala_Ghete.GKalaID LEFT OUTER JOIN
    dbo.tblKala ON dbo.KartSefareshToCenterBase.GKalaId = dbo.tblKala.GKalaID
WHERE [GKartSefareshToCenterBaseId] = @GKartSefareshToCenterBaseId";
            ExecuteCommand(sqlQuery);

            // Same joins and columns as the current single-line select, over the lines of all
            // cards with no filter.
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_KartSefareshToCenterBaseSelectAll] AS
SET NOCOUNT ON
SELECT dbo.KartSefareshToCenterBase.*, dbo.tblCenterBase.cbCode, dbo.tblCenterBase.cbName, dbo.ServiceInfo.ServiceCode, dbo.ServiceInfo.ServiceName,
    Kala_Ghete.KalaName AS Kala_GheteName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, Product.KalaNo AS ProductNo,
    Product.KalaName AS ProductName, Product.vahed1 AS ProductUnit, dbo.Sundry.SundryCode, dbo.Sundry.SundryTitle
FROM dbo.KartSefareshToCenterBase INNER JOIN
    dbo.tblCenterBase ON dbo.KartSefareshToCenterBase.GCbId = dbo.tblCenterBase.GcbID LEFT OUTER JOIN
    dbo.Sundry ON dbo.KartSefareshToCenterBase.GSundryId = dbo.Sundry.GSundryId LEFT OUTER JOIN
    dbo.tblKala AS Product ON dbo.KartSefareshToCenterBase.GProductId = Product.GKalaID LEFT OUTER JOIN
    dbo.ServiceInfo ON dbo.KartSefareshToCenterBase.GServiceId = dbo.ServiceInfo.GServiceID LEFT OUTER JOIN
    dbo.tblKala AS Kala_Ghete ON dbo.KartSefareshToCenterBase.GKala_Gheteh_Id = Kala_Ghete.GKalaID LEFT OUTER JOIN
    dbo.tblKala ON dbo.KartSefareshToCenterBase.GKalaId = dbo.tblKala.GKalaID";
            ExecuteCommand(sqlQuery);

            // Lines of one card with the full set of centre, sundry, product, service, part and
            // goods lookups. As the last step, it leaves all three cost-centre selects returning
            // the same columns.
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_KartSefareshToCenterBaseSelectAllByKartSefareshId]
(
	@GKartSefareshId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.KartSefareshToCenterBase.*, dbo.tblCenterBase.cbCode, dbo.tblCenterBase.cbName, dbo.ServiceInfo.ServiceCode, dbo.ServiceInfo.ServiceName,
    Kala_Ghete.KalaName AS Kala_GheteName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, Product.KalaNo AS ProductNo,
    Product.KalaName AS ProductName, Product.vahed1 AS ProductUnit, dbo.Sundry.SundryCode, dbo.Sundry.SundryTitle
FROM dbo.KartSefareshToCenterBase INNER JOIN
    dbo.tblCenterBase ON dbo.KartSefareshToCenterBase.GCbId = dbo.tblCenterBase.GcbID LEFT OUTER JOIN
    dbo.Sundry ON dbo.KartSefareshToCenterBase.GSundryId = dbo.Sundry.GSundryId LEFT OUTER JOIN
    dbo.tblKala AS Product ON dbo.KartSefareshToCenterBase.GProductId = Product.GKalaID LEFT OUTER JOIN
    dbo.ServiceInfo ON dbo.KartSefareshToCenterBase.GServiceId = dbo.ServiceInfo.GServiceID LEFT OUTER JOIN
    dbo.tblKala AS Kala_Ghete ON dbo.KartSefareshToCenterBase.GKala_Gheteh_Id = Kala_Ghete.GKalaID LEFT OUTER JOIN
    dbo.tblKala ON dbo.KartSefareshToCenterBase.GKalaId = dbo.tblKala.GKalaID
WHERE  GKartSefareshId = @GKartSefareshId";
            ExecuteCommand(sqlQuery);
        }
    }
}
