/*
 * Brings an existing SQL Server schema up to date by sending fixed T-SQL batches, one at a time,
 * through ExecuteCommand, which the FixTables class defines elsewhere. KalaAssemblyConsum widens
 * Quantity and adds secondary-unit and TotalPrice columns to the KalaAssemblyConsum table, then
 * rewrites that table's insert, select and update procedures to carry the new columns. MasrafUnit
 * creates a new table, its key default, a lookup view and insert and update procedures.
 * KalaGroupLenght adds barcode, serial and name columns to GroupKalaLenght and rewrites its
 * procedures. In each method the table changes run before the procedure changes, because SQL
 * Server rejects a procedure that names a column an existing table doesn't have.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region KalaAssemblyConsum

        /// <summary>
        /// Upgrades KalaAssemblyConsum in place; every statement here is ALTER, so the table and
        /// its five procedures must already exist.
        /// </summary>
        private void KalaAssemblyConsum()
        {
            // The new secondary-unit columns are nullable, so rows already in the table stay valid
            // without a value. These three ALTER statements go to the server as one batch.
            string query = @"ALTER TABLE dbo.KalaAssemblyConsum ALTER COLUMN Quantity decimal(18, 4) NULL
    ALTER TABLE dbo.KalaAssemblyConsum ADD GKalaSecUnitID uniqueidentifier NULL
    ALTER TABLE dbo.KalaAssemblyConsum ADD SecUnitQuantity decimal(18, 4) NULL";

            ExecuteCommand(query);

            // A NOT NULL column can only be added to a table that already has rows if it has a
            // default, so SQL Server fills TotalPrice with 0 on existing rows; the constraint is
            // named so it can later be dropped by that name.
            query = @"ALTER TABLE dbo.KalaAssemblyConsum ADD TotalPrice decimal(18, 0) NOT NULL CONSTRAINT DF_KalaAssemblyConsum_TotalPrice DEFAULT 0";
            ExecuteCommand(query);

            // The insert procedure makes its own key with NEWID and returns it as a one-row result
            // set named GKalaAssemblyConsumID, which is how a caller learns the new row's id. SET
            // NOCOUNT ON keeps row-count messages out of what the caller reads.
            query = @"ALTER PROCEDURE [dbo].[usp_KalaAssemblyConsumInsert]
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

            ExecuteCommand(query);

            // Each of the three select procedures below returns this same column list. The INNER
            // JOINs to tblKala and tblInv drop any consumption row whose item or inventory row
            // can't be found. The LEFT JOIN to tblSecondaryUnits keeps rows whose GKalaSecUnitID
            // is null and returns SecUnitName as null for them.
            query = @"ALTER PROCEDURE [dbo].[usp_KalaAssemblyConsumSelect]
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

            ExecuteCommand(query);

            // Same join and column list as the select by key, with no filter, so it returns every
            // consumption row that has a matching item and inventory.
            query = @"ALTER PROCEDURE [dbo].[usp_KalaAssemblyConsumSelectAll] AS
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

            ExecuteCommand(query);

            // Returns the consumption lines of one assembly, for example all material rows
            // recorded against a single GKalaAssemblyID.
            query = @"ALTER PROCEDURE [dbo].[usp_KalaAssemblyConsumSelectByGKalaAssemblyID]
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

            ExecuteCommand(query);

            // GKalaID is qualified with the table name here because tblKala, which is joined in,
            // also has a GKalaID column, so the bare name would be ambiguous.
            query = @"ALTER PROCEDURE [dbo].[usp_KalaAssemblyConsumSelectByGKalaID]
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

            ExecuteCommand(query);

            // Every column is overwritten from its parameter, so a caller that wants to keep a
            // value must pass the current one; passing null clears a nullable column. If no row
            // has the given key, nothing changes and no error is raised.
            query = @"ALTER PROCEDURE [dbo].[usp_KalaAssemblyConsumUpdate]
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

            ExecuteCommand(query);
        }

        #endregion

        #region MasrafUnit

        /// <summary>
        /// Adds the MasrafUnit table with its view and procedures. Every statement is CREATE, so
        /// this assumes none of these objects exist yet.
        /// </summary>
        private void MasrafUnit()
        {
            // Code and name are required. The account reference and the three sub-detail
            // references are nullable, so a unit can be saved before it is linked to any of them.
            string query = @"CREATE TABLE [dbo].[MasrafUnit](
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

            ExecuteCommand(query);

            // The key default is added as a separate statement once the table exists. With it, an
            // insert that leaves out MasrafUnitId still gets a new GUID, although the insert
            // procedure below always supplies its own.
            query = @"ALTER TABLE [dbo].[MasrafUnit] ADD  CONSTRAINT [DF_MasrafUnit_MasrafUnitId]  DEFAULT (newid()) FOR [MasrafUnitId]";
            ExecuteCommand(query);

            // All four lookups are LEFT JOINs, so a unit with a missing or null reference still
            // appears, with null code and name columns for that reference. tblSubDetailGroup is
            // joined three times under different aliases, and the 5 and 6 copies are renamed so
            // their columns stay distinct.
            query = @"CREATE VIEW [dbo].[View_MasrafUnit]
AS
SELECT Mu.MasrafUnitId, Mu.MasrafUnitCode, Mu.MasrafUnitName, Mu.GAccId, Cd.AccCode, Cd.AccName, Mu.GSubDetailId, Sdtl4.SubDetailCode,
	Sdtl4.SubDetailName, Mu.GSubDetailId5, Sdtl5.SubDetailCode AS SubDetailCode5, Sdtl5.SubDetailName AS SubDetailName5,
	Mu.GSubDetailId6, Sdtl6.SubDetailCode AS SubDetailCode6, Sdtl6.SubDetailName AS SubDetailName6
FROM  dbo.MasrafUnit AS Mu  LEFT OUTER JOIN
    dbo.tblCoding AS Cd ON Mu.GAccId = Cd.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl4 ON Mu.GSubDetailId = Sdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON Mu.GSubDetailId5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON Mu.GSubDetailId6 = Sdtl6.GSubDetailID";

            ExecuteCommand(query);

            // Like the consumption insert, this makes the key with NEWID and returns it as a
            // one-row result named MasrafUnitID for the caller to read.
            query = @"CREATE PROCEDURE [dbo].[usp_MasrafUnitInsert]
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

            ExecuteCommand(query);

            // Replaces every non-key column of the row whose MasrafUnitID matches, so callers must
            // send all values, including unchanged ones.
            query = @"CREATE PROCEDURE [dbo].[usp_MasrafUnitUpdate]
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

            ExecuteCommand(query);
        }
        #endregion

        #region KalaGroupLenght
        /// <summary>
        /// Extends GroupKalaLenght with barcode, serial and name columns, then rewrites its four
        /// procedures so they read and write them.
        /// </summary>
        private void KalaGroupLenght()
        {
            // Both columns are NOT NULL with named defaults of 0, so every existing row gets 0 for
            // each.
            string query = @"ALTER TABLE dbo.GroupKalaLenght ADD
        	BarcodeType int NOT NULL CONSTRAINT DF_GroupKalaLenght_BarcodeType DEFAULT 0,
        	BarcodeLenght int NOT NULL CONSTRAINT DF_GroupKalaLenght_BarcodeLenght DEFAULT 0";

            ExecuteCommand(query);

            // Unlike the others, KalaSerialCount defaults to 7, so existing rows and inserts that
            // omit it get 7 rather than 0.
            query = @"ALTER TABLE dbo.GroupKalaLenght ADD
        	SerialStandard int NOT NULL CONSTRAINT DF_GroupKalaLenght_SerialStandard DEFAULT 0,
        	KalaSerialCount int NOT NULL CONSTRAINT DF_GroupKalaLenght_KalaSerialCount DEFAULT 7";

            ExecuteCommand(query);

            // KalaName is a bit; the six int columns next to it default to 0 like the other new
            // ones, and all seven are added in one statement.
            query = @"ALTER TABLE dbo.GroupKalaLenght ADD
    KalaName bit NOT NULL CONSTRAINT DF_GroupKalaLenght_KalaName DEFAULT 0,
    KalaNameGroup int NOT NULL CONSTRAINT DF_GroupKalaLenght_KalaNameGroup DEFAULT 0,
    KalaName1 int NOT NULL CONSTRAINT DF_GroupKalaLenght_KalaName1 DEFAULT 0,
    KalaName2 int NOT NULL CONSTRAINT DF_GroupKalaLenght_KalaName2 DEFAULT 0,
    KalaName3 int NOT NULL CONSTRAINT DF_GroupKalaLenght_KalaName3 DEFAULT 0,
    KalaName4 int NOT NULL CONSTRAINT DF_GroupKalaLenght_KalaName4 DEFAULT 0,
    KalaName5 int NOT NULL CONSTRAINT DF_GroupKalaLenght_KalaName5 DEFAULT 0";

            ExecuteCommand(query);

            // LeftKalaSerial is added in its own statement with a default of 5, so existing rows
            // get 5.
            query = @"ALTER TABLE dbo.GroupKalaLenght ADD LeftKalaSerial int NOT NULL CONSTRAINT DF_GroupKalaLenght_LeftKalaSerial DEFAULT 5";

            ExecuteCommand(query);

            // The insert takes no Id; it returns SCOPE_IDENTITY(), the identity value made by this
            // insert in this scope, as Id. That is the key the select and update procedures take.
            // The new columns are parameters here too, so callers must now pass them.
            query = @"ALTER PROCEDURE [dbo].[usp_GroupKalaLenghtInsert]
(
    @GroupKala1 tinyint,
    @GroupKala2 tinyint,
    @GroupKala3 tinyint,
    @GroupKala4 tinyint,
    @GroupKala5 tinyint,
    @GroupKala6 tinyint,
    @SerialLength tinyint,
    @BarcodeType int,
    @BarcodeLenght int,
    @SerialStandard int,
    @KalaSerialCount int,
    @LeftKalaSerial int,
    @KalaName bit,
    @KalaNameGroup int,
    @KalaName1 int,
    @KalaName2 int,
    @KalaName3 int,
    @KalaName4 int,
    @KalaName5 int
)
AS
SET NOCOUNT ON
INSERT INTO [GroupKalaLenght] (
    [GroupKala1],
    [GroupKala2],
    [GroupKala3],
    [GroupKala4],
    [GroupKala5],
    [GroupKala6],
    [SerialLength],
    [BarcodeType],
    [BarcodeLenght],
    [SerialStandard],
    [KalaSerialCount],
    [LeftKalaSerial],
    [KalaName],
    [KalaNameGroup],
    [KalaName1],
    [KalaName2],
    [KalaName3],
    [KalaName4],
    [KalaName5]
) VALUES (
    @GroupKala1,
    @GroupKala2,
    @GroupKala3,
    @GroupKala4,
    @GroupKala5,
    @GroupKala6,
    @SerialLength,
    @BarcodeType,
    @BarcodeLenght,
    @SerialStandard,
    @KalaSerialCount,
    @LeftKalaSerial,
    @KalaName,
    @KalaNameGroup,
    @KalaName1,
    @KalaName2,
    @KalaName3,
    @KalaName4,
    @KalaName5
)
SELECT SCOPE_IDENTITY() AS Id";

            ExecuteCommand(query);

            // SELECT * is expanded when the procedure runs, so it returns the new columns along
            // with the old ones, and any column added later as well.
            query = @"ALTER PROCEDURE [dbo].[usp_GroupKalaLenghtSelect]
(
    @Id int
)
AS
SET NOCOUNT ON
SELECT * FROM [GroupKalaLenght]
WHERE [Id] = @Id";

            ExecuteCommand(query);

            // Returns every row of GroupKalaLenght with all its columns, including the ones added
            // above.
            query = @"ALTER PROCEDURE [dbo].[usp_GroupKalaLenghtSelectAll] AS
SET NOCOUNT ON
SELECT * FROM [GroupKalaLenght]";

            ExecuteCommand(query);

            // Overwrites every column of the row with the given Id, including the newly added
            // ones, so callers must pass all nineteen values.
            query = @"ALTER PROCEDURE [dbo].[usp_GroupKalaLenghtUpdate]
(
    @Id int,
    @GroupKala1 tinyint,
    @GroupKala2 tinyint,
    @GroupKala3 tinyint,
    @GroupKala4 tinyint,
    @GroupKala5 tinyint,
    @GroupKala6 tinyint,
    @SerialLength tinyint,
    @BarcodeType int,
    @BarcodeLenght int,
    @SerialStandard int,
    @KalaSerialCount int,
    @LeftKalaSerial int,
    @KalaName bit,
    @KalaNameGroup int,
    @KalaName1 int,
    @KalaName2 int,
    @KalaName3 int,
    @KalaName4 int,
    @KalaName5 int
)
AS
SET NOCOUNT ON
UPDATE
    [GroupKalaLenght]
SET
    [GroupKala1] = @GroupKala1,
    [GroupKala2] = @GroupKala2,
    [GroupKala3] = @GroupKala3,
    [GroupKala4] = @GroupKala4,
    [GroupKala5] = @GroupKala5,
    [GroupKala6] = @GroupKala6,
    [SerialLength] = @SerialLength,
    [BarcodeType] = @BarcodeType,
    [BarcodeLenght] = @BarcodeLenght,
    [SerialStandard] = @SerialStandard,
    [KalaSerialCount] = @KalaSerialCount,
    [LeftKalaSerial] = @LeftKalaSerial,
    [KalaName] = @KalaName,
    [KalaNameGroup] = @KalaNameGroup,
    [KalaName1] = @KalaName1,
    [KalaName2] = @KalaName2,
    [KalaName3] = @KalaName3,
    [KalaName4] = @KalaName4,
    [KalaName5] = @KalaName5
WHERE
    [Id] = @Id";

            ExecuteCommand(query);
        }
        #endregion
    }
}
