
/*
 * Builds the SQL Server schema for KartSefaresh header rows and their two child tables,
 * KartSefareshIngredients and KartSefareshToCenterBase, along with the stored procedures that
 * insert, update, delete and read them. Create_KartSefaresh passes each statement to
 * ExecuteCommand one at a time, in a fixed order: tables, then column types restated, then
 * procedures, then added columns, then procedures rewritten to use those columns. Child rows point
 * to their header only by holding its GKartSefareshId value, since no foreign key is declared
 * here. Every procedure finds rows by a GUID column and never by the int identity keys. Later
 * steps depend on earlier ones, so reordering the calls breaks them.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// One string variable is reused for every batch, so each statement must run before the
        /// variable is overwritten. Most procedures are first created with CREATE and then reshaped
        /// with ALTER PROCEDURE, which only works on a procedure that already exists. The second
        /// rewrite of several procedures near the end depends on columns that are added only just
        /// before it.
        /// </summary>
        private void Create_KartSefaresh()
        {
            // Header table. KartSefareshId is the clustered int key filled by IDENTITY(1,1).
            // GKartSefareshId gets a NEWID() default and is the value every procedure below uses
            // to find a row. decimal(20, 8) allows 12 digits before the point and 8 after, so the
            // largest Amount is 999999999999.99999999. HavePeymankar defaults to 0 and StatusCode
            // to 1, but only when an INSERT leaves those columns out.
            var sqlQuery = @"CREATE TABLE [dbo].[KartSefaresh]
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
            ExecuteCommand(sqlQuery);
            
            // These restate the exact types the CREATE above just gave the three columns, so on
            // that new table nothing changes. They only have an effect on a KartSefaresh table
            // whose columns carry other types. No NOT NULL is given, which agrees with the
            // nullable definitions above.
            sqlQuery = @"ALTER TABLE [dbo].[KartSefaresh] ALTER COLUMN Amount decimal(20, 8)
ALTER TABLE [dbo].[KartSefaresh] ALTER COLUMN SecUnitQuantity decimal(20, 8)
ALTER TABLE [dbo].[KartSefaresh] ALTER COLUMN RealAmount decimal(20, 8)";
            ExecuteCommand(sqlQuery);

            // Child lines of a KartSefaresh, linked only through GKartSefareshId. UnitPrice is
            // decimal(18, 0) and stores no fractional digits, while Amount, SecUnitQuantity and
            // the three Charge columns keep eight. UnitPrice and the Charge columns are NOT NULL
            // with default 0. An insert that omits them stores 0, but an insert that passes NULL
            // explicitly fails.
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

            // Charge1 to Charge3 repeat NOT NULL so that they stay non-null after the type is
            // restated. Amount and SecUnitQuantity are restated without it, matching their
            // nullable definitions above.
            sqlQuery = @"ALTER TABLE [dbo].[KartSefareshIngredients] ALTER COLUMN Amount decimal(20, 8)
ALTER TABLE [dbo].[KartSefareshIngredients] ALTER COLUMN SecUnitQuantity decimal(20, 8)
ALTER TABLE [dbo].[KartSefareshIngredients] ALTER COLUMN Charge1 decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[KartSefareshIngredients] ALTER COLUMN Charge2 decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[KartSefareshIngredients] ALTER COLUMN Charge3 decimal(20, 8) NOT NULL";
            ExecuteCommand(sqlQuery);

            // Lines that tie a KartSefaresh (GKartSefareshId) to a center referenced by GCbId.
            // Each line has a goods part (GKalaId, KalaQuantity, KalaUnitPrice), a service part
            // (GServiceId, ServiceQuantity, ServiceUnitPrice) and a GKala_Gheteh_Id reference. The
            // four quantity and price columns are NOT NULL with no default, so every insert must
            // supply them. Only KalaQuantity keeps fractional digits; the other three are
            // decimal(18, 0).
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

            // This is the same type restatement as for the other two tables. KalaQuantity stays
            // non-null only because NOT NULL is named again here.
            sqlQuery = @"ALTER TABLE [dbo].[KartSefareshToCenterBase] ALTER COLUMN KalaQuantity decimal(20, 8) NOT NULL";
            ExecuteCommand(sqlQuery);

            #region usp_KartSefareshDelete

            // Deletes by GUID; a GUID that matches nothing removes zero rows and raises no error.
            // Only the KartSefaresh row is removed. Ingredient rows holding the same
            // GKartSefareshId are removed by usp_KartSefareshIngredientsDeleteByKartSefareshId.
            // KartSefareshToCenterBase rows are removed one at a time by
            // usp_KartSefareshToCenterBaseDelete.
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
            #endregion

            #region usp_KartSefareshInsert

            // Gives usp_KartSefareshInsert a minimal body so that the ALTER PROCEDURE just below
            // has a procedure to alter. That ALTER replaces the body completely.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_KartSefareshInsert]
AS
SET NOCOUNT ON
SELECT * FROM [KartSefaresh]";
            ExecuteCommand(sqlQuery);

            // The procedure generates the new GUID itself and returns it as a one-row result set
            // named GKartSefareshId; this is how a caller learns the new key, and the int identity
            // value is not returned. Because the GUID is inserted explicitly, the column's NEWID()
            // default is not used. Omitting @StatusCode stores 1. Passing NULL for @StatusCode,
            // @HavePeymankar, @KartSefareshNo, @KartSefareshDate or @Atf fails against their NOT
            // NULL columns.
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
            #endregion

            #region usp_KartSefareshSelect

            // Every join is LEFT OUTER, so the header row is still returned when GCustomerID,
            // GFormulaId, GInvID, GProductId, GWorkShiftId or GKalaSecUnitID is NULL or matches
            // nothing; the looked-up columns are then NULL. The product's tblKala fields, FaniNo
            // included, come through GProductId. An unknown GUID returns an empty result set.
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

            #endregion

            #region usp_KartSefareshSelectAll

            // Filters FinancialYear with =, so rows whose FinancialYear is NULL are never
            // returned, and passing NULL returns no rows at all. KartSefareshNo is nvarchar, so
            // the descending order compares text: '9' is listed before '10' because the character
            // '9' sorts after '1'. This first form omits FaniNo; the ALTER further down adds it.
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
            #endregion

            #region usp_KartSefareshUpdate

            // Creates usp_KartSefareshUpdate with a minimal body so that the ALTER PROCEDURE below
            // can replace it.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_KartSefareshUpdate]
AS
SELECT * FROM KartSefaresh";
            ExecuteCommand(sqlQuery);

            // Overwrites every editable column of the row. A caller must therefore send the
            // current values of fields it does not mean to change, or those values are replaced.
            // For example, omitting @StatusCode on a row whose status is 3 sets it back to 1. A
            // GUID that matches no row updates nothing and raises no error.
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
            #endregion

            #region usp_KartSefareshIngredientsDelete

            // Removes a single ingredient line by its own GUID; an unknown GUID deletes nothing.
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

            // Removes all ingredient lines of one header in a single statement. A header with no
            // lines, or an unknown GUID, deletes zero rows.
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
            #endregion

            #region usp_KartSefareshIngredientsInsert

            // Creates usp_KartSefareshIngredientsInsert with a minimal body so that the ALTER
            // PROCEDURE below has a procedure to replace.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_KartSefareshIngredientsInsert]
AS
SELECT * FROM KartSefaresh";
            ExecuteCommand(sqlQuery);

            // Uses the same key pattern as usp_KartSefareshInsert: the procedure generates the
            // line's GUID and returns it as GKartSefareshIngredientsId. All of UnitPrice, Charge1,
            // Charge2 and Charge3 are inserted explicitly, so their default 0 never applies here.
            // Passing NULL for any of them makes the insert fail.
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
            #endregion

            #region usp_KartSefareshIngredientsSelect

            // Both joins are INNER. A line whose GKalaId or GInvID is NULL, or points to no
            // tblKala or tblInv row, is therefore not returned, even though the table allows NULL
            // in both columns.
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
            #endregion

            #region usp_KartSefareshIngredientsSelectAll

            // Has no filter, so it returns every ingredient line of every header. Lines are
            // dropped by the same INNER JOIN rule as the single-line read.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_KartSefareshIngredientsSelectAll] AS
SET NOCOUNT ON
SELECT dbo.KartSefareshIngredients.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName
FROM   dbo.KartSefareshIngredients INNER JOIN
       dbo.tblKala ON dbo.KartSefareshIngredients.GKalaId = dbo.tblKala.GKalaID INNER JOIN
       dbo.tblInv ON dbo.KartSefareshIngredients.GInvID = dbo.tblInv.GInvID";
            ExecuteCommand(sqlQuery);
            #endregion

            #region usp_KartSefareshIngredientsSelectAllByKartSefareshId

            // Keeps INNER JOINs to tblKala and tblInv but joins tblSecondaryUnits LEFT OUTER. A
            // line without a secondary unit is still listed, with SecUnitName NULL. This is the
            // only ingredient read that returns SecUnitName.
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
            #endregion

            #region usp_KartSefareshIngredientsUpdate

            // Creates usp_KartSefareshIngredientsUpdate with a minimal body so that the ALTER
            // PROCEDURE below has a procedure to replace.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_KartSefareshIngredientsUpdate]
AS
SELECT * FROM KartSefaresh";
            ExecuteCommand(sqlQuery);

            // Changes only the header link, the goods reference, Amount and the inventory
            // reference. Because GKartSefareshId is set, an update can move a line to another
            // header. GKalaSecUnitID, SecUnitQuantity, UnitPrice and Charge1 to Charge3 keep their
            // stored values; no procedure in this method changes them after insert.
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
            #endregion

            #region usp_KartSefareshToCenterBaseDelete

            // Deletes one center line by its own GUID; an unknown GUID removes nothing.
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
            #endregion

            #region usp_KartSefareshToCenterBaseInsert

            // Creates usp_KartSefareshToCenterBaseInsert with a minimal body so that the ALTER
            // PROCEDURE below has a procedure to replace.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_KartSefareshToCenterBaseInsert]
AS
SELECT * FROM KartSefaresh";
            ExecuteCommand(sqlQuery);

            // First working form of the insert. It returns the generated GUID as
            // GKartSefareshToCenterBaseId. It is rewritten further down, after AtfNo,
            // KartSefareshToCBNo, KartSefareshToCBDate, GSundryId and GProductId have been added
            // to the table.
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
            #endregion

            #region usp_KartSefareshToCenterBaseSelect

            // The INNER JOIN to tblCenterBase drops any line whose GCbId is NULL or unmatched; all
            // other joins are LEFT OUTER. tblKala is joined twice. The copy for GKala_Gheteh_Id is
            // aliased Kala_Ghete, and its KalaName is returned as Kala_GheteName so it does not
            // clash with the goods' KalaName.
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
            #endregion

            #region usp_KartSefareshToCenterBaseSelectAll

            // Returns the lines of every header, using the same joins and the same exclusion of
            // lines without a matching center.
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
            #endregion

            #region usp_KartSefareshToCenterBaseSelectAllByKartSefareshId

            // Uses the same projection as the single-line read, limited to the lines of one
            // header.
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
            #endregion

            #region usp_KartSefareshToCenterBaseUpdate

            // Creates usp_KartSefareshToCenterBaseUpdate with a minimal body so that the ALTER
            // PROCEDURE below has a procedure to replace.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_KartSefareshToCenterBaseUpdate]
AS
SELECT * FROM [KartSefareshToCenterBase]";
            ExecuteCommand(sqlQuery);

            // Also sets GKartSefareshId, so an update can move a line to another header. No
            // parameter has a default, so every one must be passed, including the values that stay
            // the same.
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
            #endregion

            // Adding a NOT NULL column with a default fills every existing row with '000', so this
            // ALTER also succeeds on a table that already holds rows. KartSefareshToCBDate is
            // nullable text of up to ten characters, not a datetime, so sorting or comparing it
            // works character by character. This batch and the two after it must run before the
            // procedure rewrites below. SQL Server rejects a procedure that names a column missing
            // from an existing table.
            sqlQuery = @"ALTER TABLE dbo.KartSefareshToCenterBase ADD
	KartSefareshToCBNo nvarchar(3) NOT NULL CONSTRAINT DF_KartSefareshToCenterBase_KartSefareshToCBNo DEFAULT '000',
	KartSefareshToCBDate nvarchar(10) NULL";
            ExecuteCommand(sqlQuery);

            sqlQuery = @"ALTER TABLE dbo.KartSefareshToCenterBase ADD	AtfNo nvarchar(10) NULL";
            ExecuteCommand(sqlQuery);

            // Both new references are nullable. The reads below join them LEFT OUTER to Sundry and
            // tblKala, so lines without them are still listed.
            sqlQuery = @"ALTER TABLE dbo.KartSefareshToCenterBase ADD
	GSundryId uniqueidentifier NULL,
	GProductId uniqueidentifier NULL";
            ExecuteCommand(sqlQuery);

            #region usp_KartSefareshSelect

            // Rewrites the single-header read with the same body as its CREATE above, FaniNo
            // included, so its result columns are unchanged.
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

            #endregion

            #region usp_KartSefareshSelectAll

            // Adds dbo.tblKala.FaniNo, so the all-rows read now returns the same columns as the
            // single-header read. The filter and the text-based descending order stay as before.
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
            #endregion

            #region usp_KartSefareshToCenterBaseInsert

            // Writes the five added columns as well. KartSefareshToCBNo is always named in the
            // INSERT, so its '000' default never applies here. Passing NULL for
            // @KartSefareshToCBNo therefore fails against the NOT NULL column.
            // @KartSefareshToCBDate, @AtfNo, @GSundryId and @GProductId may be NULL.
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

            #endregion

            #region usp_KartSefareshToCenterBaseUpdate

            // None of the parameters has a default. After this ALTER, any call that leaves out one
            // of @AtfNo, @KartSefareshToCBNo, @KartSefareshToCBDate, @GSundryId or @GProductId
            // fails. Every column of the line is overwritten, including the header link.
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

            #endregion

            #region usp_KartSefareshToCenterBaseSelect

            // tblKala is now joined three times. The copy aliased Product serves GProductId, with
            // its fields renamed ProductNo, ProductName and ProductUnit. Kala_Ghete serves
            // GKala_Gheteh_Id, and the unaliased copy serves GKalaId. Sundry is joined LEFT OUTER,
            // so SundryCode and SundryTitle are NULL when GSundryId is NULL or unmatched.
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
            #endregion

            #region usp_KartSefareshToCenterBaseSelectAll

            // Uses the same columns and joins as the single-line read over all lines, still
            // omitting lines without a matching center.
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
            #endregion

            #region usp_KartSefareshToCenterBaseSelectAllByKartSefareshId

            // Uses the same projection limited to one header. The INNER JOIN to tblCenterBase
            // still hides that header's lines whose GCbId matches no center.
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
            #endregion
        }
    }
}
