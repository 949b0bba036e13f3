/*
 * Creates the SQL Server tables KartSefaresh, KartSefareshIngredients and
 * KartSefareshToCenterBase, plus the stored procedures that insert, update, delete and select
 * their rows. Each DDL text is put into the single local query variable and passed to
 * ExecuteCommand before the next one is built. The two child tables point back to a KartSefaresh
 * row only through a GKartSefareshId column; no foreign key is declared. Later statements widen
 * decimal columns, add columns and redefine procedures that earlier statements created, so the
 * statements must stay in this order.
 */
using DORSANEX.CommonLibrary;

namespace DORSANEX.IndustrialAcc
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs every statement in a fixed sequence. Column additions come before the procedure
        /// definitions that name those columns, because SQL Server rejects a procedure that names a
        /// missing column of an existing table.
        /// </summary>
        private void Create_KartSefaresh()
        {
            // The int IDENTITY column is the clustered primary key. GKartSefareshId is the key the
            // procedures and child tables use; it defaults to newid(). HavePeymankar defaults to 0
            // and StatusCode defaults to 1.
            string query = @"CREATE TABLE [dbo].[KartSefaresh]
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

            // The whole CREATE TABLE text, including its constraints, goes to ExecuteCommand as
            // one batch.
            ExecuteCommand(query);

            // Redeclares the three quantity columns as decimal(20, 8), which matches the types in
            // the CREATE TABLE above. Three ALTER TABLE statements may share one batch, unlike
            // CREATE PROCEDURE.
            query = @"ALTER TABLE [dbo].[KartSefaresh] ALTER COLUMN Amount decimal(20, 8)
ALTER TABLE [dbo].[KartSefaresh] ALTER COLUMN SecUnitQuantity decimal(20, 8)
ALTER TABLE [dbo].[KartSefaresh] ALTER COLUMN RealAmount decimal(20, 8)";  

            // Runs all three column changes in a single call.
            ExecuteCommand(query);

            // Ingredient rows link to their KartSefaresh row by the GKartSefareshId value.
            // UnitPrice is decimal(18, 0), so it holds whole numbers only. The three Charge
            // columns are NOT NULL and default to 0.
            query = @"CREATE TABLE [dbo].[KartSefareshIngredients](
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

            // Runs the ingredients CREATE TABLE batch.
            ExecuteCommand(query);

            // The Charge columns are restated with NOT NULL so that they stay non-nullable after
            // the type is set to decimal(20, 8). Amount and SecUnitQuantity are declared without
            // NOT NULL.
            query = @"ALTER TABLE [dbo].[KartSefareshIngredients] ALTER COLUMN Amount decimal(20, 8)
ALTER TABLE [dbo].[KartSefareshIngredients] ALTER COLUMN SecUnitQuantity decimal(20, 8)
ALTER TABLE [dbo].[KartSefareshIngredients] ALTER COLUMN Charge1 decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[KartSefareshIngredients] ALTER COLUMN Charge2 decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[KartSefareshIngredients] ALTER COLUMN Charge3 decimal(20, 8) NOT NULL";  

            // Runs all five column changes in one batch.
            ExecuteCommand(query);

            // KalaQuantity, KalaUnitPrice, ServiceQuantity and ServiceUnitPrice are NOT NULL with
            // no default, so every insert must supply a value for each. ServiceQuantity is
            // decimal(18, 0) and keeps no fraction.
            query = @"CREATE TABLE [dbo].[KartSefareshToCenterBase](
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
            
            // Runs the KartSefareshToCenterBase CREATE TABLE batch.
            ExecuteCommand(query);
                      
            // Restates KalaQuantity as decimal(20, 8) NOT NULL, the same type and nullability the
            // CREATE TABLE above declares.
            query = @"ALTER TABLE [dbo].[KartSefareshToCenterBase] ALTER COLUMN KalaQuantity decimal(20, 8) NOT NULL";

            // Runs the single column change.
            ExecuteCommand(query);      
            
            // Removes every KartSefaresh row with the given GKartSefareshId. Rows in the two child
            // tables that carry the same value stay in place.
            // usp_KartSefareshIngredientsDeleteByKartSefareshId is the shown way to clear the
            // ingredient rows.
            query = @"CREATE PROCEDURE [dbo].[usp_KartSefareshDelete] 
(
	@GKartSefareshId uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[KartSefaresh]
WHERE
	[GKartSefareshId] = @GKartSefareshId";

            // CREATE PROCEDURE must be the first statement in its batch, so each procedure gets
            // its own ExecuteCommand call.
            ExecuteCommand(query);

            // This stub body exists only so that the ALTER PROCEDURE below has a procedure to
            // alter. ALTER fails when the procedure does not exist.
            query = @"CREATE PROCEDURE [dbo].[usp_KartSefareshInsert]
AS

SET NOCOUNT ON

SELECT * FROM [KartSefaresh]";

            // Creates the stub before it is redefined.
            ExecuteCommand(query);

            // Generates the GUID key with NEWID() instead of relying on the column default, so the
            // procedure can return it. SET NOCOUNT ON keeps row-count messages out of the output,
            // which leaves the final one-column SELECT as the result a caller reads the new key
            // from. @StatusCode defaults to 1, the same as the column default. HavePeymankar,
            // KartSefareshNo, KartSefareshDate and Atf are NOT NULL columns, so passing NULL for
            // any of them makes the INSERT fail.
            query = @"ALTER PROCEDURE [dbo].[usp_KartSefareshInsert] 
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

            // Replaces the stub body with the parameterised insert.
            ExecuteCommand(query);

            // Every lookup uses a LEFT OUTER JOIN, so a row is returned even when its customer,
            // formula, inventory, product, shift or secondary unit is missing; the looked-up
            // columns then come back NULL. The procedure returns every row whose GKartSefareshId
            // matches.
            query = @"CREATE PROCEDURE [dbo].[usp_KartSefareshSelect] (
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

            // Creates the single-row select. It is redefined further down with the same text.
            ExecuteCommand(query);

            // A row whose FinancialYear is NULL never matches, and passing NULL returns no rows,
            // because = NULL is never true. KartSefareshNo is nvarchar, so the DESC order compares
            // text: for example, '9' sorts ahead of '10'.
            query = @"CREATE PROCEDURE [dbo].[usp_KartSefareshSelectAll]  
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

            // Creates the year-filtered list. The ALTER further down adds tblKala.FaniNo to its
            // columns.
            ExecuteCommand(query);

            // Stub for the update procedure, replaced by the ALTER that follows.
            query = @"CREATE PROCEDURE [dbo].[usp_KartSefareshUpdate]
AS 
SELECT * FROM KartSefaresh";

            // Creates the update stub.
            ExecuteCommand(query);

            // Overwrites every listed column of the matching row with the parameter values, so a
            // caller must pass current values for fields it means to keep. NULL for a NOT NULL
            // column such as Atf or HavePeymankar makes the UPDATE fail. An unknown
            // GKartSefareshId changes no rows and raises no error.
            query = @"ALTER PROCEDURE [dbo].[usp_KartSefareshUpdate] 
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

            // Replaces the update stub with the full update.
            ExecuteCommand(query);

            // Deletes one ingredient row by its own GUID key.
            query = @"CREATE PROCEDURE [dbo].[usp_KartSefareshIngredientsDelete] (
	@GKartSefareshIngredientsId uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[KartSefareshIngredients]
WHERE
	[GKartSefareshIngredientsId] = @GKartSefareshIngredientsId";

            // Creates the single-ingredient delete.
            ExecuteCommand(query);

            // Deletes every ingredient row attached to one KartSefaresh row. An unmatched id
            // deletes nothing.
            query = @"CREATE PROCEDURE [dbo].[usp_KartSefareshIngredientsDeleteByKartSefareshId] (
	@GKartSefareshId uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[KartSefareshIngredients]
WHERE
	GKartSefareshId = @GKartSefareshId";

            // Creates the bulk ingredient delete.
            ExecuteCommand(query);

            // Stub body whose only role is to let the ALTER below succeed.
            query = @"CREATE PROCEDURE [dbo].[usp_KartSefareshIngredientsInsert]
AS 
SELECT * FROM KartSefaresh";

            // Creates the ingredient insert stub.
            ExecuteCommand(query);

            // Like the KartSefaresh insert, this generates the key with NEWID() and returns it as
            // the only result set. UnitPrice arrives as decimal(18, 0), so any fraction is lost
            // before it is stored. The Charge columns are NOT NULL, so passing NULL for any of
            // them fails.
            query = @"ALTER PROCEDURE [dbo].[usp_KartSefareshIngredientsInsert] 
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

            // Replaces the ingredient insert stub.
            ExecuteCommand(query);

            // Uses INNER JOINs on tblKala and tblInv, so an ingredient whose GKalaId or GInvID is
            // NULL or has no match returns no row.
            query = @"CREATE PROCEDURE [dbo].[usp_KartSefareshIngredientsSelect] (
	@GKartSefareshIngredientsId uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT dbo.KartSefareshIngredients.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName
FROM   dbo.KartSefareshIngredients INNER JOIN
       dbo.tblKala ON dbo.KartSefareshIngredients.GKalaId = dbo.tblKala.GKalaID INNER JOIN
       dbo.tblInv ON dbo.KartSefareshIngredients.GInvID = dbo.tblInv.GInvID
WHERE  [GKartSefareshIngredientsId] = @GKartSefareshIngredientsId";

            // Creates the single-ingredient select.
            ExecuteCommand(query);

            // Returns every ingredient row that has a matching tblKala and tblInv row, across all
            // KartSefaresh rows, with no filter.
            query = @"CREATE PROCEDURE [dbo].[usp_KartSefareshIngredientsSelectAll] AS

SET NOCOUNT ON

SELECT dbo.KartSefareshIngredients.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName
FROM   dbo.KartSefareshIngredients INNER JOIN
       dbo.tblKala ON dbo.KartSefareshIngredients.GKalaId = dbo.tblKala.GKalaID INNER JOIN
       dbo.tblInv ON dbo.KartSefareshIngredients.GInvID = dbo.tblInv.GInvID";

            // Creates the unfiltered ingredient list.
            ExecuteCommand(query);

            // tblSecondaryUnits is LEFT joined, so an ingredient without a secondary unit is still
            // listed with SecUnitName NULL. The tblKala and tblInv joins stay INNER, as in the
            // other ingredient selects.
            query = @"CREATE PROCEDURE [dbo].[usp_KartSefareshIngredientsSelectAllByKartSefareshId] (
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

            // Creates the per-KartSefaresh ingredient list.
            ExecuteCommand(query);

            // Stub body only, replaced by the ALTER that follows.
            query = @"CREATE PROCEDURE [dbo].[usp_KartSefareshIngredientsUpdate]
AS 
SELECT * FROM KartSefaresh";

            // Creates the ingredient update stub.
            ExecuteCommand(query);

            // Sets only GKartSefareshId, GKalaId, Amount and GInvID. GKalaSecUnitID,
            // SecUnitQuantity, UnitPrice and the Charge columns keep their stored values.
            query = @"ALTER PROCEDURE [dbo].[usp_KartSefareshIngredientsUpdate] (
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

            // Replaces the ingredient update stub.
            ExecuteCommand(query);

            // Deletes one KartSefareshToCenterBase row by its GUID key.
            query = @"CREATE PROCEDURE [dbo].[usp_KartSefareshToCenterBaseDelete] (
	@GKartSefareshToCenterBaseId uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[KartSefareshToCenterBase]
WHERE
	[GKartSefareshToCenterBaseId] = @GKartSefareshToCenterBaseId";

            // Creates the center-base delete.
            ExecuteCommand(query);

            // Stub that lets the ALTER below find an existing procedure.
            query = @"CREATE PROCEDURE [dbo].[usp_KartSefareshToCenterBaseInsert]
AS 
SELECT * FROM KartSefaresh";

            // Creates the center-base insert stub, which is altered twice below.
            ExecuteCommand(query);

            // First full definition of the insert. The later ALTER replaces it once AtfNo,
            // KartSefareshToCBNo, KartSefareshToCBDate, GSundryId and GProductId exist as columns.
            query = @"ALTER PROCEDURE [dbo].[usp_KartSefareshToCenterBaseInsert] (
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

            // Installs the first insert definition.
            ExecuteCommand(query);

            // The INNER JOIN on tblCenterBase drops rows whose GCbId is NULL or unmatched. tblKala
            // is joined twice, once under the alias Kala_Ghete, and its KalaName is returned as
            // Kala_GheteName so it does not clash with the unaliased join's KalaName.
            query = @"CREATE PROCEDURE [dbo].[usp_KartSefareshToCenterBaseSelect] (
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

            // Creates the center-base single select, redefined below with more joins.
            ExecuteCommand(query);

            // Returns every center-base row that has a center-base match, with no filter.
            query = @"CREATE PROCEDURE [dbo].[usp_KartSefareshToCenterBaseSelectAll] AS

SET NOCOUNT ON

SELECT dbo.KartSefareshToCenterBase.*, dbo.tblCenterBase.cbCode, dbo.tblCenterBase.cbName, dbo.ServiceInfo.ServiceCode, dbo.ServiceInfo.ServiceName, 
    Kala_Ghete.KalaName AS Kala_GheteName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo
FROM   dbo.KartSefareshToCenterBase INNER JOIN
    dbo.tblCenterBase ON dbo.KartSefareshToCenterBase.GCbId = dbo.tblCenterBase.GcbID LEFT OUTER JOIN
    dbo.ServiceInfo ON dbo.KartSefareshToCenterBase.GServiceId = dbo.ServiceInfo.GServiceID LEFT OUTER JOIN
    dbo.tblKala AS Kala_Ghete ON dbo.KartSefareshToCenterBase.GKala_Gheteh_Id = Kala_Ghete.GKalaID LEFT OUTER JOIN
    dbo.tblKala ON dbo.KartSefareshToCenterBase.GKalaId = dbo.tblKala.GKalaID";

            // Creates the unfiltered list, redefined below.
            ExecuteCommand(query);

            // Same joins as the single select, filtered by the parent GKartSefareshId.
            query = @"CREATE PROCEDURE [dbo].[usp_KartSefareshToCenterBaseSelectAllByKartSefareshId] 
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

            // Creates the per-KartSefaresh center-base list, redefined below.
            ExecuteCommand(query);

            // Stub body for the center-base update.
            query = @"CREATE PROCEDURE [dbo].[usp_KartSefareshToCenterBaseUpdate] 
AS
SELECT * FROM [KartSefareshToCenterBase]";

            // Creates the update stub.
            ExecuteCommand(query);

            // First full update definition. It overwrites every listed column, and NULL for any of
            // the four NOT NULL quantity or price columns makes it fail.
            query = @"ALTER PROCEDURE [dbo].[usp_KartSefareshToCenterBaseUpdate] 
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

            // Installs the first update definition, later replaced with the widened column set.
            ExecuteCommand(query);

            // Because the new NOT NULL column has a default, SQL Server fills '000' into every
            // existing row when the column is added. KartSefareshToCBDate is stored as
            // nvarchar(10), not datetime like KartSefareshDate.
            query = @"ALTER TABLE dbo.KartSefareshToCenterBase ADD
	KartSefareshToCBNo nvarchar(3) NOT NULL CONSTRAINT DF_KartSefareshToCenterBase_KartSefareshToCBNo DEFAULT '000',
	KartSefareshToCBDate nvarchar(10) NULL";

            // Adds the two columns before the procedures that use them are redefined.
            ExecuteCommand(query);
            // AtfNo is nullable, so existing rows get NULL.
            query = @"ALTER TABLE dbo.KartSefareshToCenterBase ADD	AtfNo nvarchar(10) NULL";

            // Adds AtfNo.
            ExecuteCommand(query);
            // Both new GUID columns are nullable. The widened selects look them up against Sundry
            // and tblKala.
            query = @"ALTER TABLE dbo.KartSefareshToCenterBase ADD
	GSundryId uniqueidentifier NULL,
	GProductId uniqueidentifier NULL";

            // Adds GSundryId and GProductId, the last schema change before the procedure
            // redefinitions.
            ExecuteCommand(query);
            // Its text matches the CREATE of usp_KartSefareshSelect above, including FaniNo.
            query = @"ALTER PROCEDURE [dbo].[usp_KartSefareshSelect] (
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

            // Reapplies the single KartSefaresh select.
            ExecuteCommand(query);

            // Differs from the earlier CREATE only by adding tblKala.FaniNo to the returned
            // columns. The filter and the text ordering of KartSefareshNo are unchanged.
            query = @"ALTER PROCEDURE [dbo].[usp_KartSefareshSelectAll]  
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

            // Applies the year-filtered list with FaniNo.
            ExecuteCommand(query);

            // Adds five parameters with no defaults, so every caller must now pass all sixteen
            // values. KartSefareshToCBNo is nvarchar(3), so for example '001' fits but a
            // four-character value does not. The key is still generated here and returned as the
            // only result.
            query = @"ALTER PROCEDURE [dbo].[usp_KartSefareshToCenterBaseInsert] (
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

            // Replaces the earlier insert with the widened one.
            ExecuteCommand(query);

            // Overwrites all sixteen data columns of the matching row, including the five added
            // above. Passing NULL for KartSefareshToCBNo fails, because that column is NOT NULL.
            query = @"ALTER PROCEDURE [dbo].[usp_KartSefareshToCenterBaseUpdate] (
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

            // Replaces the earlier update with the widened one.
            ExecuteCommand(query);

            // Adds LEFT joins to Sundry and to tblKala under the alias Product. The product's
            // KalaNo, KalaName and vahed1 come back as ProductNo, ProductName and ProductUnit, so
            // a row returns three separate tblKala lookups without name clashes. The INNER JOIN on
            // tblCenterBase still removes rows without a center base.
            query = @"ALTER PROCEDURE [dbo].[usp_KartSefareshToCenterBaseSelect] (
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

            // Applies the widened single select.
            ExecuteCommand(query);

            // The same widened column list and joins, without a WHERE clause.
            query = @"ALTER PROCEDURE [dbo].[usp_KartSefareshToCenterBaseSelectAll] AS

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

            // Applies the widened unfiltered list.
            ExecuteCommand(query);

            // The widened select filtered by the parent GKartSefareshId. A parent id with no rows
            // returns an empty result.
            query = @"ALTER PROCEDURE [dbo].[usp_KartSefareshToCenterBaseSelectAllByKartSefareshId] 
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
            // Last statement of the sequence. After it, all three center-base selects return the
            // Product and Sundry columns.
            ExecuteCommand(query);
        }
    }
}
