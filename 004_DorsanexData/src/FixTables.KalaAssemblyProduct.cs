/*
 * Applies one-time schema changes to a SQL Server database by sending a series of T-SQL batches,
 * each in its own ExecuteCommand call. KalaAssemblyProduct and KalaAssemblyConsum each change
 * their table first and then redefine the procedures that read and write it, so every ALTER
 * PROCEDURE compiles against columns that already exist. MasrafUnit creates a new table, then its
 * key default, a view over it and two procedures, in that dependency order. The statements are
 * plain ALTER and CREATE with no existence checks, so each method expects a schema that has not
 * yet received its changes.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// The column changes must come before the procedure redefinitions. SQL Server checks
        /// column names in an existing table when it compiles ALTER PROCEDURE, so altering a
        /// procedure before TotalPrice, GKalaSecUnitID or SecUnitQuantity exists would be rejected.
        /// </summary>
        void KalaAssemblyProduct()
        {
            // decimal(18, 4) holds up to 14 digits before the point and 4 after, so a quantity of
            // 2.50005 is kept as 2.5001. Converting an existing column fails if any stored value
            // needs more than 14 integer digits. The two new columns are nullable, so existing
            // rows get NULL and no default is needed.
            var q = @"ALTER TABLE dbo.KalaAssemblyProduct ALTER COLUMN Quantity decimal(18, 4) NULL
        ALTER TABLE dbo.KalaAssemblyProduct ADD GKalaSecUnitID uniqueidentifier NULL
        ALTER TABLE dbo.KalaAssemblyProduct ADD SecUnitQuantity decimal(18, 4) NULL";

            // The three statements can share one batch because none of them is a procedure or view
            // definition, which would have to stand alone.
            ExecuteCommand(q);

            // UnitPrice gets the same 4-place scale as Quantity, so a price such as 1500.1234 is
            // stored exactly.
            q = "ALTER TABLE KalaAssemblyProduct ALTER COLUMN UnitPrice decimal(18, 4)";
            ExecuteCommand(q);

            // A NOT NULL column can be added to a populated table only because of the default: SQL
            // Server fills every existing row with 0, and later inserts that omit TotalPrice also
            // get 0. Scale 0 means whole numbers only, so 1234.6 is stored as 1235.
            q = "ALTER TABLE dbo.KalaAssemblyProduct ADD TotalPrice decimal(18, 0) NOT NULL CONSTRAINT DF_KalaAssemblyProduct_TotalPrice DEFAULT 0";
            ExecuteCommand(q);

            // Creates the key itself with NEWID() and returns it as a one-row result named
            // GKalaAssemblyProductID. SET NOCOUNT ON suppresses the row-count message, so that
            // SELECT is the only output the caller reads. Every parameter is required, but
            // GKalaSecUnitID and SecUnitQuantity may be passed as NULL.
            q = @"ALTER PROCEDURE [dbo].[usp_KalaAssemblyProductInsert]
(
    @GKalaAssemblyID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @GInvID uniqueidentifier,
    @Quantity decimal(18, 4),
    @CostPrice decimal(18, 0),
    @GCompanyID uniqueidentifier,
    @UnitPrice decimal(18, 4),
    @SefareshNo nvarchar(50),
    @RadyabiNo nvarchar(50),
    @GKalaSecUnitID uniqueidentifier,
    @SecUnitQuantity decimal(18, 4),
    @TotalPrice decimal(18, 0)
)
AS
SET NOCOUNT ON
DECLARE @GKalaAssemblyProductID uniqueidentifier
SET @GKalaAssemblyProductID = NEWID()
INSERT INTO [KalaAssemblyProduct] (
    [GKalaAssemblyProductID],
    [GKalaAssemblyID],
    [GKalaID],
    [GInvID],
    [Quantity],
    [CostPrice],
    [GCompanyID],
    [UnitPrice],
    [SefareshNo],
    [RadyabiNo],
    [GKalaSecUnitID],
    [SecUnitQuantity],
    [TotalPrice]
) VALUES (
    @GKalaAssemblyProductID,
    @GKalaAssemblyID,
    @GKalaID,
    @GInvID,
    @Quantity,
    @CostPrice,
    @GCompanyID,
    @UnitPrice,
    @SefareshNo,
    @RadyabiNo,
    @GKalaSecUnitID,
    @SecUnitQuantity,
    @TotalPrice
)
SELECT @GKalaAssemblyProductID AS GKalaAssemblyProductID";

            // Each ALTER PROCEDURE is sent in its own batch because T-SQL requires it to be the
            // first statement of a batch.
            ExecuteCommand(q);

            // The INNER JOINs drop a row whose GKalaID or GInvID has no match in tblKala or
            // tblInv, so an existing id can still return no row. The LEFT OUTER JOIN keeps rows
            // that have no secondary unit, with SecUnitName NULL.
            q = @"ALTER PROCEDURE [dbo].[usp_KalaAssemblyProductSelect]
(
    @GKalaAssemblyProductID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.KalaAssemblyProduct.GKalaAssemblyProductID, dbo.KalaAssemblyProduct.GKalaAssemblyID, dbo.KalaAssemblyProduct.GKalaID,
    dbo.KalaAssemblyProduct.GInvID, dbo.KalaAssemblyProduct.Quantity, dbo.KalaAssemblyProduct.GCompanyID, dbo.tblInv.InvCode, dbo.tblInv.InvName,
    dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblKala.barCode, dbo.KalaAssemblyProduct.CostPrice,
    dbo.KalaAssemblyProduct.UnitPrice, dbo.KalaAssemblyProduct.SefareshNo, dbo.KalaAssemblyProduct.RadyabiNo, dbo.KalaAssemblyProduct.SecUnitQuantity,
    dbo.KalaAssemblyProduct.KalaAssemblyProductID, dbo.tblInv.InvID, dbo.tblKala.KalaID, dbo.KalaAssemblyProduct.GKalaSecUnitID,
    dbo.tblSecondaryUnits.SecUnitName, dbo.tblKala.SerialForce, dbo.KalaAssemblyProduct.TotalPrice
FROM dbo.KalaAssemblyProduct INNER JOIN
    dbo.tblKala ON dbo.KalaAssemblyProduct.GKalaID = dbo.tblKala.GKalaID INNER JOIN
    dbo.tblInv ON dbo.KalaAssemblyProduct.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.KalaAssemblyProduct.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
WHERE [GKalaAssemblyProductID] = @GKalaAssemblyProductID";

            ExecuteCommand(q);

            // Uses the same column list and joins as usp_KalaAssemblyProductSelect but has no
            // WHERE clause, so it returns every row that survives the inner joins.
            q = @"ALTER PROCEDURE [dbo].[usp_KalaAssemblyProductSelectAll] AS
SET NOCOUNT ON
SELECT dbo.KalaAssemblyProduct.GKalaAssemblyProductID, dbo.KalaAssemblyProduct.GKalaAssemblyID, dbo.KalaAssemblyProduct.GKalaID,
    dbo.KalaAssemblyProduct.GInvID, dbo.KalaAssemblyProduct.Quantity, dbo.KalaAssemblyProduct.GCompanyID, dbo.tblInv.InvCode, dbo.tblInv.InvName,
    dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblKala.barCode, dbo.KalaAssemblyProduct.CostPrice,
    dbo.KalaAssemblyProduct.UnitPrice, dbo.KalaAssemblyProduct.SefareshNo, dbo.KalaAssemblyProduct.RadyabiNo, dbo.KalaAssemblyProduct.SecUnitQuantity,
    dbo.KalaAssemblyProduct.KalaAssemblyProductID, dbo.tblInv.InvID, dbo.tblKala.KalaID, dbo.KalaAssemblyProduct.GKalaSecUnitID,
    dbo.tblSecondaryUnits.SecUnitName, dbo.tblKala.SerialForce, dbo.KalaAssemblyProduct.TotalPrice
FROM dbo.KalaAssemblyProduct INNER JOIN
    dbo.tblKala ON dbo.KalaAssemblyProduct.GKalaID = dbo.tblKala.GKalaID INNER JOIN
    dbo.tblInv ON dbo.KalaAssemblyProduct.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.KalaAssemblyProduct.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID";

            ExecuteCommand(q);

            // Returns all product rows of one assembly. There is no ORDER BY, so row order is not
            // guaranteed.
            q = @"ALTER PROCEDURE [dbo].[usp_KalaAssemblyProductSelectByGKalaAssemblyID]
(
@GKalaAssemblyID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.KalaAssemblyProduct.GKalaAssemblyProductID, dbo.KalaAssemblyProduct.GKalaAssemblyID, dbo.KalaAssemblyProduct.GKalaID,
    dbo.KalaAssemblyProduct.GInvID, dbo.KalaAssemblyProduct.Quantity, dbo.KalaAssemblyProduct.GCompanyID, dbo.tblInv.InvCode, dbo.tblInv.InvName,
    dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblKala.barCode, dbo.KalaAssemblyProduct.CostPrice,
    dbo.KalaAssemblyProduct.UnitPrice, dbo.KalaAssemblyProduct.SefareshNo, dbo.KalaAssemblyProduct.RadyabiNo, dbo.KalaAssemblyProduct.SecUnitQuantity,
    dbo.KalaAssemblyProduct.KalaAssemblyProductID, dbo.tblInv.InvID, dbo.tblKala.KalaID, dbo.KalaAssemblyProduct.GKalaSecUnitID,
    dbo.tblSecondaryUnits.SecUnitName, dbo.tblKala.SerialForce, dbo.KalaAssemblyProduct.TotalPrice
FROM dbo.KalaAssemblyProduct INNER JOIN
    dbo.tblKala ON dbo.KalaAssemblyProduct.GKalaID = dbo.tblKala.GKalaID INNER JOIN
    dbo.tblInv ON dbo.KalaAssemblyProduct.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.KalaAssemblyProduct.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
WHERE
[GKalaAssemblyID] = @GKalaAssemblyID";

            ExecuteCommand(q);

            // Overwrites every column of the matched row, so the caller must pass current values
            // for fields it is not changing, and NULL in GKalaSecUnitID clears the secondary unit.
            // GKalaAssemblyProductID only selects the row and is never changed. An unknown id
            // updates zero rows without raising an error.
            q = @"ALTER PROCEDURE [dbo].[usp_KalaAssemblyProductUpdate]
(
    @GKalaAssemblyProductID uniqueidentifier,
    @GKalaAssemblyID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @GInvID uniqueidentifier,
    @Quantity decimal(18, 4),
    @CostPrice decimal(18, 0),
    @GCompanyID uniqueidentifier,
    @UnitPrice decimal(18, 4),
    @SefareshNo nvarchar(50),
    @RadyabiNo nvarchar(50),
    @GKalaSecUnitID uniqueidentifier,
    @SecUnitQuantity decimal(18, 4),
    @TotalPrice decimal(18, 0)
)
AS
SET NOCOUNT ON
UPDATE
    [KalaAssemblyProduct]
SET
    [GKalaAssemblyID] = @GKalaAssemblyID,
    [GKalaID] = @GKalaID,
    [GInvID] = @GInvID,
    [Quantity] = @Quantity,
    [CostPrice] = @CostPrice,
    [GCompanyID] = @GCompanyID,
    [UnitPrice] = @UnitPrice,
    [SefareshNo] = @SefareshNo,
    [RadyabiNo] = @RadyabiNo,
    [GKalaSecUnitID] = @GKalaSecUnitID,
    [SecUnitQuantity] = @SecUnitQuantity,
    [TotalPrice] = @TotalPrice
WHERE
    [GKalaAssemblyProductID] = @GKalaAssemblyProductID";

            ExecuteCommand(q);
        }


#if false // built from FixTables.KalaAssemblyConsumAndMasrafUnit.cs
        /// <summary>
        /// Follows the same order for KalaAssemblyConsum: column changes first, then six
        /// procedures. This table has no CostPrice column, and its UnitPrice column is left at its
        /// current type.
        /// </summary>
        void KalaAssemblyConsum()
        {
            // Makes the same column changes as on KalaAssemblyProduct. The new columns are
            // nullable, so existing rows get NULL.
            var q = @"ALTER TABLE dbo.KalaAssemblyConsum ALTER COLUMN Quantity decimal(18, 4) NULL
    ALTER TABLE dbo.KalaAssemblyConsum ADD GKalaSecUnitID uniqueidentifier NULL
    ALTER TABLE dbo.KalaAssemblyConsum ADD SecUnitQuantity decimal(18, 4) NULL";

            ExecuteCommand(q);

            // The default fills existing rows with 0, which is what lets the NOT NULL column be
            // added to a populated table.
            q = "ALTER TABLE dbo.KalaAssemblyConsum ADD TotalPrice decimal(18, 0) NOT NULL CONSTRAINT DF_KalaAssemblyConsum_TotalPrice DEFAULT 0";
            ExecuteCommand(q);

            // @UnitPrice is declared decimal(18, 0), so fractional prices are rounded on entry
            // (12.5 becomes 13). @TotalPrice accepts four decimals, but it is stored in the
            // decimal(18, 0) column, so 99.6 becomes 100. The key is generated and returned the
            // same way as in the product insert.
            q = @"ALTER PROCEDURE [dbo].[usp_KalaAssemblyConsumInsert]
(
    @GKalaAssemblyID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @GInvID uniqueidentifier,
    @Quantity decimal(18, 4),
    @GCompanyID uniqueidentifier,
    @UnitPrice decimal(18, 0),
    @SefareshNo nvarchar(50),
    @RadyabiNo nvarchar(50),
    @GKalaSecUnitID uniqueidentifier,
    @SecUnitQuantity decimal(18, 4),
    @TotalPrice decimal(18, 4)
)
AS
SET NOCOUNT ON
DECLARE @GKalaAssemblyConsumID uniqueidentifier
SET @GKalaAssemblyConsumID = NEWID()
INSERT INTO [KalaAssemblyConsum] (
    [GKalaAssemblyConsumID],
    [GKalaAssemblyID],
    [GKalaID],
    [GInvID],
    [Quantity],
    [GCompanyID],
    [UnitPrice],
    [SefareshNo],
    [RadyabiNo],
    [GKalaSecUnitID],
    [SecUnitQuantity],
    [TotalPrice]
) VALUES (
    @GKalaAssemblyConsumID,
    @GKalaAssemblyID,
    @GKalaID,
    @GInvID,
    @Quantity,
    @GCompanyID,
    @UnitPrice,
    @SefareshNo,
    @RadyabiNo,
    @GKalaSecUnitID,
    @SecUnitQuantity,
    @TotalPrice
)
SELECT @GKalaAssemblyConsumID AS GKalaAssemblyConsumID";

            ExecuteCommand(q);

            // Here TotalPrice comes right after GKalaID rather than last, so readers should take
            // columns by name and not by position. The joins drop or keep rows the same way as in
            // the product selects.
            q = @"ALTER PROCEDURE [dbo].[usp_KalaAssemblyConsumSelect]
(
    @GKalaAssemblyConsumID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.KalaAssemblyConsum.GKalaAssemblyConsumID, dbo.KalaAssemblyConsum.GKalaAssemblyID, dbo.KalaAssemblyConsum.GKalaID, KalaAssemblyConsum.TotalPrice,
    dbo.KalaAssemblyConsum.GInvID, dbo.KalaAssemblyConsum.Quantity, dbo.KalaAssemblyConsum.GCompanyID, dbo.tblKala.KalaNo, dbo.tblKala.KalaName,
    dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.barCode, dbo.KalaAssemblyConsum.UnitPrice,
    dbo.KalaAssemblyConsum.SefareshNo, dbo.KalaAssemblyConsum.RadyabiNo, dbo.KalaAssemblyConsum.KalaAssemblyConsumID, dbo.tblInv.InvID,
    dbo.KalaAssemblyConsum.GKalaSecUnitID, dbo.KalaAssemblyConsum.SecUnitQuantity, dbo.tblSecondaryUnits.SecUnitName, dbo.tblKala.SerialForce
FROM  dbo.KalaAssemblyConsum INNER JOIN
    dbo.tblKala ON dbo.KalaAssemblyConsum.GKalaID = dbo.tblKala.GKalaID INNER JOIN
    dbo.tblInv ON dbo.KalaAssemblyConsum.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.KalaAssemblyConsum.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
WHERE [GKalaAssemblyConsumID] = @GKalaAssemblyConsumID";

            ExecuteCommand(q);


            // Returns every consumption row, with the same shape as the single-row select.
            q = @"ALTER PROCEDURE [dbo].[usp_KalaAssemblyConsumSelectAll] AS
SET NOCOUNT ON
SELECT dbo.KalaAssemblyConsum.GKalaAssemblyConsumID, dbo.KalaAssemblyConsum.GKalaAssemblyID, dbo.KalaAssemblyConsum.GKalaID, KalaAssemblyConsum.TotalPrice,
    dbo.KalaAssemblyConsum.GInvID, dbo.KalaAssemblyConsum.Quantity, dbo.KalaAssemblyConsum.GCompanyID, dbo.tblKala.KalaNo, dbo.tblKala.KalaName,
    dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.barCode, dbo.KalaAssemblyConsum.UnitPrice,
    dbo.KalaAssemblyConsum.SefareshNo, dbo.KalaAssemblyConsum.RadyabiNo, dbo.KalaAssemblyConsum.KalaAssemblyConsumID, dbo.tblInv.InvID,
    dbo.KalaAssemblyConsum.GKalaSecUnitID, dbo.KalaAssemblyConsum.SecUnitQuantity, dbo.tblSecondaryUnits.SecUnitName, dbo.tblKala.SerialForce
FROM  dbo.KalaAssemblyConsum INNER JOIN
    dbo.tblKala ON dbo.KalaAssemblyConsum.GKalaID = dbo.tblKala.GKalaID INNER JOIN
    dbo.tblInv ON dbo.KalaAssemblyConsum.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.KalaAssemblyConsum.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID";

            ExecuteCommand(q);

            // Returns all consumption rows of one assembly, with no guaranteed order.
            q = @"ALTER PROCEDURE [dbo].[usp_KalaAssemblyConsumSelectByGKalaAssemblyID]
(
    @GKalaAssemblyID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.KalaAssemblyConsum.GKalaAssemblyConsumID, dbo.KalaAssemblyConsum.GKalaAssemblyID, dbo.KalaAssemblyConsum.GKalaID, KalaAssemblyConsum.TotalPrice,
    dbo.KalaAssemblyConsum.GInvID, dbo.KalaAssemblyConsum.Quantity, dbo.KalaAssemblyConsum.GCompanyID, dbo.tblKala.KalaNo, dbo.tblKala.KalaName,
    dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.barCode, dbo.KalaAssemblyConsum.UnitPrice,
    dbo.KalaAssemblyConsum.SefareshNo, dbo.KalaAssemblyConsum.RadyabiNo, dbo.KalaAssemblyConsum.KalaAssemblyConsumID, dbo.tblInv.InvID,
    dbo.KalaAssemblyConsum.GKalaSecUnitID, dbo.KalaAssemblyConsum.SecUnitQuantity, dbo.tblSecondaryUnits.SecUnitName, dbo.tblKala.SerialForce
FROM  dbo.KalaAssemblyConsum INNER JOIN
    dbo.tblKala ON dbo.KalaAssemblyConsum.GKalaID = dbo.tblKala.GKalaID INNER JOIN
    dbo.tblInv ON dbo.KalaAssemblyConsum.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.KalaAssemblyConsum.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
WHERE [GKalaAssemblyID] = @GKalaAssemblyID";

            ExecuteCommand(q);

            // Returns consumption rows for one GKalaID across all assemblies. The WHERE clause
            // qualifies GKalaID with the table name because the joined tblKala also has a GKalaID
            // column; unqualified, the reference would be ambiguous and the ALTER would fail.
            q = @"ALTER PROCEDURE [dbo].[usp_KalaAssemblyConsumSelectByGKalaID]
(
    @GKalaID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.KalaAssemblyConsum.GKalaAssemblyConsumID, dbo.KalaAssemblyConsum.GKalaAssemblyID, dbo.KalaAssemblyConsum.GKalaID, KalaAssemblyConsum.TotalPrice,
    dbo.KalaAssemblyConsum.GInvID, dbo.KalaAssemblyConsum.Quantity, dbo.KalaAssemblyConsum.GCompanyID, dbo.tblKala.KalaNo, dbo.tblKala.KalaName,
    dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.barCode, dbo.KalaAssemblyConsum.UnitPrice,
    dbo.KalaAssemblyConsum.SefareshNo, dbo.KalaAssemblyConsum.RadyabiNo, dbo.KalaAssemblyConsum.KalaAssemblyConsumID, dbo.tblInv.InvID,
    dbo.KalaAssemblyConsum.GKalaSecUnitID, dbo.KalaAssemblyConsum.SecUnitQuantity, dbo.tblSecondaryUnits.SecUnitName, dbo.tblKala.SerialForce
FROM  dbo.KalaAssemblyConsum INNER JOIN
    dbo.tblKala ON dbo.KalaAssemblyConsum.GKalaID = dbo.tblKala.GKalaID INNER JOIN
    dbo.tblInv ON dbo.KalaAssemblyConsum.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.KalaAssemblyConsum.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
WHERE [KalaAssemblyConsum].[GKalaID] = @GKalaID";

            ExecuteCommand(q);

            // Performs a full overwrite, as the product update does, matched by
            // GKalaAssemblyConsumID. @UnitPrice and the stored TotalPrice are rounded to whole
            // numbers in the same way as on insert.
            q = @"ALTER PROCEDURE [dbo].[usp_KalaAssemblyConsumUpdate]
(
    @GKalaAssemblyConsumID uniqueidentifier,
    @GKalaAssemblyID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @GInvID uniqueidentifier,
    @Quantity decimal(18, 4),
    @GCompanyID uniqueidentifier,
    @UnitPrice decimal(18, 0),
    @SefareshNo nvarchar(50),
    @RadyabiNo nvarchar(50),
    @GKalaSecUnitID uniqueidentifier,
    @SecUnitQuantity decimal(18, 4),
    @TotalPrice decimal(18, 4)
)
AS
SET NOCOUNT ON
UPDATE
    [KalaAssemblyConsum]
SET
    [GKalaAssemblyID] = @GKalaAssemblyID,
    [GKalaID] = @GKalaID,
    [GInvID] = @GInvID,
    [Quantity] = @Quantity,
    [GCompanyID] = @GCompanyID,
    [UnitPrice] = @UnitPrice,
    [SefareshNo] = @SefareshNo,
    [RadyabiNo] = @RadyabiNo,
    [GKalaSecUnitID] = @GKalaSecUnitID,
    [SecUnitQuantity] = @SecUnitQuantity,
    [TotalPrice] = @TotalPrice
WHERE
    [GKalaAssemblyConsumID] = @GKalaAssemblyConsumID";

            ExecuteCommand(q);

        }
#endif

#if false // built from FixTables.KalaAssemblyConsumAndMasrafUnit.cs
        /// <summary>
        /// Each CREATE fails if its object already exists. The order is fixed: the table comes
        /// first, then its default, then the view, then the procedures, and each statement refers
        /// only to objects created before it.
        /// </summary>
        void MasrafUnit()
        {
            // MasrafUnitId is the clustered primary key and is marked ROWGUIDCOL. Code and name
            // are required, while the four link columns are nullable, so a row can exist without
            // account or sub-detail links.
            var q = @"CREATE TABLE [dbo].[MasrafUnit](
	[MasrafUnitId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[MasrafUnitCode] [nvarchar](50) NOT NULL,
	[MasrafUnitName] [nvarchar](200) NOT NULL,
	[GAccId] [uniqueidentifier] NULL,
	[GSubDetailId] [uniqueidentifier] NULL,
	[GSubDetailId5] [uniqueidentifier] NULL,
	[GSubDetailId6] [uniqueidentifier] NULL,
 CONSTRAINT [PK_MasrafUnit] PRIMARY KEY CLUSTERED
(
	[MasrafUnitId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            ExecuteCommand(q);

            // The default supplies newid() only for inserts that omit MasrafUnitId.
            // usp_MasrafUnitInsert passes its own NEWID value, so the default affects only other
            // inserts.
            q = "ALTER TABLE [dbo].[MasrafUnit] ADD  CONSTRAINT [DF_MasrafUnit_MasrafUnitId]  DEFAULT (newid()) FOR [MasrafUnitId]";
            ExecuteCommand(q);

            // Joins tblSubDetailGroup three times under separate aliases so that GSubDetailId,
            // GSubDetailId5 and GSubDetailId6 each resolve their own code and name. The 5 and 6
            // columns are renamed because a view cannot have two columns with the same name. All
            // joins are LEFT OUTER, so a unit with NULL or unmatched links still appears, with
            // NULL codes and names.
            q = @"CREATE VIEW [dbo].[View_MasrafUnit]
AS
SELECT Mu.MasrafUnitId, Mu.MasrafUnitCode, Mu.MasrafUnitName, Mu.GAccId, Cd.AccCode, Cd.AccName, Mu.GSubDetailId, Sdtl4.SubDetailCode,
	Sdtl4.SubDetailName, Mu.GSubDetailId5, Sdtl5.SubDetailCode AS SubDetailCode5, Sdtl5.SubDetailName AS SubDetailName5,
	Mu.GSubDetailId6, Sdtl6.SubDetailCode AS SubDetailCode6, Sdtl6.SubDetailName AS SubDetailName6
FROM  dbo.MasrafUnit AS Mu  LEFT OUTER JOIN
    dbo.tblCoding AS Cd ON Mu.GAccId = Cd.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl4 ON Mu.GSubDetailId = Sdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON Mu.GSubDetailId5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON Mu.GSubDetailId6 = Sdtl6.GSubDetailID";

            ExecuteCommand(q);

            // Generates the key with NEWID and returns it as a one-row result named MasrafUnitID.
            // Duplicate MasrafUnitCode values are accepted, because the table has no unique
            // constraint on that column.
            q = @"CREATE PROCEDURE [dbo].[usp_MasrafUnitInsert]
(
	@MasrafUnitCode nvarchar(50),
	@MasrafUnitName nvarchar(200),
	@GAccID uniqueidentifier,
	@GSubDetailID uniqueidentifier,
	@GSubDetailID5 uniqueidentifier,
	@GSubDetailID6 uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @MasrafUnitId uniqueidentifier
SET @MasrafUnitId = NEWID()
INSERT INTO [MasrafUnit] (
	[MasrafUnitCode],
	[MasrafUnitName],
	[MasrafUnitID],
	[GAccID],
	[GSubDetailID],
	[GSubDetailID5],
	[GSubDetailID6]
) VALUES (
	@MasrafUnitCode,
	@MasrafUnitName,
	@MasrafUnitID,
	@GAccID,
	@GSubDetailID,
	@GSubDetailID5,
	@GSubDetailID6
)
SELECT @MasrafUnitID AS MasrafUnitID";

            ExecuteCommand(q);


            // Overwrites code, name and all four links of the row matched by MasrafUnitID, so
            // links the caller wants to keep must be passed again. An unknown id changes nothing
            // and raises no error.
            q = @"CREATE PROCEDURE [dbo].[usp_MasrafUnitUpdate]
(
	@MasrafUnitID uniqueidentifier,
	@MasrafUnitCode nvarchar(50),
	@MasrafUnitName nvarchar(200),
	@GAccID uniqueidentifier,
	@GSubDetailID uniqueidentifier,
	@GSubDetailID5 uniqueidentifier,
	@GSubDetailID6 uniqueidentifier
)
AS
SET NOCOUNT ON
UPDATE
	[MasrafUnit]
SET
	[MasrafUnitCode] = @MasrafUnitCode,
	[MasrafUnitName] = @MasrafUnitName,
	[GAccID] = @GAccID,
	[GSubDetailID] = @GSubDetailID,
	[GSubDetailID5] = @GSubDetailID5,
	[GSubDetailID6] = @GSubDetailID6
WHERE
	[MasrafUnitID] = @MasrafUnitID";

            ExecuteCommand(q);


        }
#endif
    }
}
