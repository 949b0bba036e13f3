/*
 * Creates SQL Server tables, views and stored procedures for SendKalaToPymankarDetail lines,
 * GetKalaFromPymankar headers with their Ing and Loss line tables, and GetKalaFromPymankarService
 * lines, passing one T-SQL batch at a time to ExecuteCommand. Each of the three methods runs its
 * statements in a fixed order: a table is created, gets a newid() default on its key, and has
 * columns altered or added before any view or procedure that names those columns is defined. Many
 * views and procedures are first created with a placeholder body and then given their real text
 * with ALTER, which needs the CREATE to have run first. Every insert procedure generates the new
 * key with NEWID() itself and returns it as a one-row result set, while the delete procedures
 * remove rows by header id.
 */
namespace DORSANEX.IndustrialAcc
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates the SendKalaToPymankarDetail line table, its view and its insert and
        /// delete-by-header procedures; each statement relies on the ones before it, so reordering
        /// them can make a later CREATE or ALTER refer to a column or object that does not yet
        /// exist.
        /// </summary>
        private void SendKalaToPymankarDetail()
        {
            // Each line belongs to a header through GSendKalaToPymankarID and names a store
            // (GInvID) and an item (GkalaID); decimal(20, 8) allows 12 digits before the point and
            // 8 after, so 1.5 is stored as 1.50000000.
            var sql = @"CREATE TABLE [dbo].[SendKalaToPymankarDetail](
	[GSendkalaToPymankarDetailID] [uniqueidentifier] ROWGUIDCOL NOT NULL,
	[GSendKalaToPymankarID] [uniqueidentifier] NOT NULL,
	[GInvID] [uniqueidentifier] NOT NULL,
	[GkalaID] [uniqueidentifier] NOT NULL,
	[Quantity] [decimal](20, 8) NOT NULL,
	[GSecUnitID] [uniqueidentifier] NOT NULL,
	[SecUnitQuantity] [decimal](20, 8) NOT NULL,
	[Descript] [nvarchar](300) NOT NULL,
	[RadyabiNo] [nvarchar](20) NOT NULL,
	[SefareshNo] [nvarchar](20) NOT NULL,
 CONSTRAINT [PK_SendKalaToPymankar] PRIMARY KEY CLUSTERED 
(
	[GSendkalaToPymankarDetailID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            // The default fills the key only when an INSERT leaves it out; the insert procedure
            // below supplies its own NEWID() value, so this default only takes effect for inserts
            // made some other way.
            sql = "ALTER TABLE [dbo].[SendKalaToPymankarDetail] ADD  CONSTRAINT [DF_SendKalaToPymankar_GSendkalaToPymankarDetailID]  DEFAULT (newid()) FOR [GSendkalaToPymankarDetailID]";
            ExecuteCommand(sql);

            // These restate the types from the CREATE above, so on a table just created they
            // change nothing; on an existing table with other column types they convert both
            // columns to decimal(20, 8).
            sql = @"ALTER TABLE SendKalaToPymankarDetail ALTER COLUMN Quantity decimal(20, 8) NOT NULL
ALTER TABLE SendKalaToPymankarDetail ALTER COLUMN SecUnitQuantity decimal(20, 8) NOT NULL";
            ExecuteCommand(sql);

            // After this the secondary unit is optional, so a NULL passed to @GSecUnitID in the
            // insert procedure is stored instead of being rejected.
            sql = "ALTER TABLE [dbo].[SendKalaToPymankarDetail] ALTER COLUMN [GSecUnitID] [uniqueidentifier] NULL";
            ExecuteCommand(sql);

            // Both joins are INNER, so a line whose GInvID or GkalaID has no matching tblInv or
            // tblKala row does not appear in the view; every line column is returned along with
            // store code and name and item KalaNo, KalaName, vahed1 and FaniNo.
            sql = @"CREATE VIEW [dbo].[View_SendKalaToPymankarDetail]
AS
SELECT dbo.SendKalaToPymankarDetail.*, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo
FROM   dbo.SendKalaToPymankarDetail INNER JOIN dbo.tblInv ON dbo.SendKalaToPymankarDetail.GInvID = dbo.tblInv.GInvID INNER JOIN
       dbo.tblKala ON dbo.SendKalaToPymankarDetail.GkalaID = dbo.tblKala.GKalaID";
            ExecuteCommand(sql);

            // The placeholder body only brings the procedure into existence; the ALTER that
            // follows replaces it, and ALTER PROCEDURE fails on a procedure that does not exist,
            // so the two statements must keep this order.
            sql = @"CREATE PROCEDURE [dbo].[usp_SendKalaToPymankarDetailInsert]
AS
SELECT * FROM SendKalaToPymankarDetail";
            ExecuteCommand(sql);

            // SET NOCOUNT ON suppresses the row-count message of the INSERT, so what the caller
            // reads back is the final SELECT: one row holding the key generated here.
            sql = @"ALTER PROCEDURE [dbo].[usp_SendKalaToPymankarDetailInsert]
(
	@GSendKalaToPymankarID uniqueidentifier,
	@GInvID uniqueidentifier,
	@GkalaID uniqueidentifier,
	@Quantity decimal(20, 8),
	@GSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
	@Descript nvarchar(300),
	@RadyabiNo nvarchar(20),
	@SefareshNo nvarchar(20)
)
AS

SET NOCOUNT ON

DECLARE @GSendkalaToPymankarDetailID uniqueidentifier
SET @GSendkalaToPymankarDetailID = NEWID()

INSERT INTO [SendKalaToPymankarDetail] 
(
	[GSendkalaToPymankarDetailID],
	[GSendKalaToPymankarID],
	[GInvID],
	[GkalaID],
	[Quantity],
	[GSecUnitID],
	[SecUnitQuantity],
	[Descript],
	[RadyabiNo],
	[SefareshNo]
) VALUES (
	@GSendkalaToPymankarDetailID,
	@GSendKalaToPymankarID,
	@GInvID,
	@GkalaID,
	@Quantity,
	@GSecUnitID,
	@SecUnitQuantity,
	@Descript,
	@RadyabiNo,
	@SefareshNo
)

SELECT @GSendkalaToPymankarDetailID AS GSendkalaToPymankarDetailID";
            ExecuteCommand(sql);

            // Removes every line of one header; an id with no lines deletes nothing and does not
            // raise an error.
            sql = @"CREATE PROCEDURE [dbo].[usp_SendKalaToPymankarDetailDeleteByGSendKalaToPymankarID]
(
	@GSendKalaToPymankarID uniqueidentifier
)
AS

DELETE FROM [SendKalaToPymankarDetail] WHERE GSendKalaToPymankarID = @GSendKalaToPymankarID";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates the GetKalaFromPymankar header table and its Ing and Loss line tables, then
        /// their views, and finally the delete, insert and update procedures; the header and Ing
        /// insert procedures name GInvId and GSanadId, which exist only after the ALTER TABLE ...
        /// ADD statements earlier in this method have run.
        /// </summary>
        private void GetKalaFromPymankar()
        {
            // GSendKalaToPymankarID is nullable, so a header links to at most one send record and
            // may link to none; dates and times are kept as nvarchar(10) text, so ordering or
            // comparing them is a string comparison.
            var sql = @"CREATE TABLE [dbo].[GetKalaFromPymankar](
	[GGetKalaFromPymankarID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GetKalaFromPymankarNo] [nvarchar](50) NOT NULL,
	[GetKalaFromPymankarDate] [nvarchar](10) NOT NULL,
	[AtfNo] [nvarchar](10) NOT NULL,
	[RegTime] [nvarchar](10) NOT NULL,
	[GPersonID] [uniqueidentifier] NOT NULL,
	[PersonToPymankarType] [tinyint] NOT NULL,
	[GSendKalaToPymankarID] [uniqueidentifier] NULL,
	[Quantity] [decimal](20, 8) NOT NULL,
	[CreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [nvarchar](10) NOT NULL,
	[LastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_DaryaftKalaAzPymankar] PRIMARY KEY CLUSTERED 
(
	[GGetKalaFromPymankarID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            // The constraint carries the DaryaftKalaAzPymankar name although the table is
            // GetKalaFromPymankar; any statement that drops or alters it must use this exact name.
            sql = @"ALTER TABLE [dbo].[GetKalaFromPymankar] ADD  CONSTRAINT [DF_DaryaftKalaAzPymankar_GDaryaftKalaAzPymankarID]  DEFAULT (newid()) FOR [GGetKalaFromPymankarID]";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE GetKalaFromPymankar ALTER COLUMN Quantity decimal(20, 8) NOT NULL";
            ExecuteCommand(sql);

            // Columns added after creation come last in the table, so SELECT gkp.* in
            // View_GetKalaFromPymankar lists GInvId and GSanadId after LastUpdatedDate.
            sql = @"ALTER TABLE GetKalaFromPymankar ADD GInvId uniqueidentifier";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE GetKalaFromPymankar ADD GSanadId uniqueidentifier";
            ExecuteCommand(sql);

            //--GetKalaFromPymankarIng--
            sql = @"CREATE TABLE [dbo].[GetKalaFromPymankarIng](
	[GGetKalaFromPymankarIngID] [uniqueidentifier] ROWGUIDCOL NOT NULL,
	[GGetKalaFromPymankarID] [uniqueidentifier] NOT NULL,
	[GkalaID] [uniqueidentifier] NOT NULL,
	[Quantity] [decimal](20, 8) NOT NULL,
	[GSecUnitID] [uniqueidentifier] NULL,
	[SecUnitQuantity] [decimal](20, 8) NOT NULL,
	[Descript] [nvarchar](300) NOT NULL,
	[RadyabiNo] [nvarchar](20) NOT NULL,
	[SefareshNo] [nvarchar](20) NOT NULL,
 CONSTRAINT [PK_GetKalaFromPymankarIng] PRIMARY KEY CLUSTERED 
(
	[GGetKalaFromPymankarIngID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // Ing lines get no store column in the CREATE; their GInvId comes from the ADD further
            // down, which the Ing insert procedure and the Ing view both depend on.
            ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[GetKalaFromPymankarIng] ADD  CONSTRAINT [DF_GetKalaFromPymankarIng_GGetKalaFromPymankarIngID]  DEFAULT (newid()) FOR [GGetKalaFromPymankarIngID]";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE GetKalaFromPymankarIng ALTER COLUMN Quantity decimal(20, 8) NOT NULL
ALTER TABLE GetKalaFromPymankarIng ALTER COLUMN SecUnitQuantity decimal(20, 8) NOT NULL";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE GetKalaFromPymankarIng ADD GInvId uniqueidentifier";
            ExecuteCommand(sql);

            //--GetKalaFromPymankarLoss--
            sql = @"CREATE TABLE [dbo].[GetKalaFromPymankarLoss](
	[GGetKalaFromPymankarLossID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GGetKalaFromPymankarID] [uniqueidentifier] NOT NULL,
	[GInvID] [uniqueidentifier] NOT NULL,
	[GKalaID] [uniqueidentifier] NOT NULL,
	[Quantity] [decimal](20, 8) NOT NULL,
	[GSecUnitID] [uniqueidentifier] NULL,
	[SecUnitQuantity] [decimal](20, 8) NOT NULL,
	[Descript] [nvarchar](300) NOT NULL,
	[RadyabiNo] [nvarchar](20) NOT NULL,
	[SefareshNo] [nvarchar](20) NOT NULL,
 CONSTRAINT [PK_GetKalaFromPymankarLoss] PRIMARY KEY CLUSTERED 
(
	[GGetKalaFromPymankarLossID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // Loss lines, unlike Ing lines, declare GInvID in the CREATE itself; both line tables
            // point to their header through GGetKalaFromPymankarID.
            ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[GetKalaFromPymankarLoss] ADD  CONSTRAINT [DF_GetKalaFromPymankarLoss_GGetKalaFromPymankarLossID]  DEFAULT (newid()) FOR [GGetKalaFromPymankarLossID]";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE GetKalaFromPymankarLoss ALTER COLUMN Quantity decimal(20, 8) NOT NULL
ALTER TABLE GetKalaFromPymankarLoss ALTER COLUMN SecUnitQuantity decimal(20, 8) NOT NULL";
            ExecuteCommand(sql);

            // Placeholder definition only; the ALTER VIEW below replaces its body, and ALTER VIEW
            // needs the view to exist already.
            sql = @"CREATE VIEW [dbo].[View_GetKalaFromPymankar]
AS
SELECT * FROM dbo.GetKalaFromPymankarIng";
            ExecuteCommand(sql);

            // FinancialYear is the first four characters of the stored date text, for example the
            // YYYY part of a value shaped YYYY/MM/DD. The first three joins are INNER, so a header
            // with no matching customer, store or SendKalaToPymankar row is missing from the view;
            // the remaining LEFT joins only add columns, which are NULL when nothing matches. Cst
            // is the person on the receipt, while Scst is the customer reached through the send
            // record's production order.
            sql = @"ALTER VIEW [dbo].[View_GetKalaFromPymankar]
AS
SELECT SUBSTRING(GetKalaFromPymankarDate, 1, 4) AS FinancialYear, gkp.*, skp.SendKalaToPymankarNo, skp.SendKalaToPymankarDate, pInv.GInvID AS GInvPeymankarId, 
	pInv.InvName AS InvPeymankarName, Cst.CustNo AS PersonCode, Cst.CustName AS PersonName, Cst.GSubDetailId, tblInv.InvCode, tblInv.InvName, Fm.GFormulaId, 
    Cr.uName AS CreatedByName, skp.AtfNo AS SkpAtfNo, skp.Quantity AS SkpQuantity, Fm.FormulaCode, Fm.FormulaName, skp.GKalaId, KalaNo, 
    KalaName, vahed1, skp.GProductionOrderID, pto.OrderNo, Scst.CustNo, Scst.CustName, Lu.uName AS LastUpdatedByName, SanadNo
FROM  dbo.GetKalaFromPymankar AS gkp INNER JOIN
    dbo.tblCustomer AS Cst ON Cst.GCustomerID = gkp.GPersonID INNER JOIN
    dbo.tblInv ON gkp.GInvId = dbo.tblInv.GInvID INNER JOIN
    dbo.SendKalaToPymankar AS skp ON gkp.GSendKalaToPymankarID = skp.GSendKalaToPymankarID LEFT OUTER JOIN 
    dbo.tblInv AS pInv ON skp.GInvId = pInv.GInvID LEFT OUTER JOIN
    dbo.ProductionOrder AS pto ON pto.GProductionOrderId = skp.GProductionOrderID LEFT OUTER JOIN
	dbo.tblCustomer AS Scst ON Scst.GCustomerID = pto.GCustomerID LEFT OUTER JOIN
    dbo.tblKala ON skp.GKalaId = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.Formula AS Fm ON skp.GFormulaID = Fm.GFormulaId LEFT OUTER JOIN
    dbo.TUA_User AS Cr ON Cr.GuCode = gkp.CreatedBy LEFT OUTER JOIN
    dbo.TUA_User AS Lu ON Lu.GuCode = gkp.LastUpdatedBy LEFT OUTER JOIN
    dbo.tblSanad AS Snd ON Snd.GSanadId = gkp.GSanadId";
            ExecuteCommand(sql);

            sql = @"CREATE VIEW [dbo].[View_GetKalaFromPymankarIng]
AS
SELECT * FROM dbo.GetKalaFromPymankarIng";
            ExecuteCommand(sql);

            // Every join is LEFT, so each Ing line appears even when its item, secondary unit or
            // store is missing; a NULL GSecUnitID gives a NULL SecUnitName.
            sql = @"ALTER VIEW [dbo].[View_GetKalaFromPymankarIng]
AS
SELECT gkpi.*, InvCode, InvName, KalaNo, vahed1, KalaName, FaniNo, SecUnitName
FROM dbo.GetKalaFromPymankarIng AS gkpi LEFT OUTER JOIN
    dbo.tblKala ON gkpi.GkalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS Su ON gkpi.GSecUnitID = Su.GSecUnitID LEFT OUTER JOIN
    dbo.tblInv ON gkpi.GInvId = tblInv.GInvID";
            ExecuteCommand(sql);

            sql = @"CREATE VIEW [dbo].[View_GetKalaFromPymankarLoss]
AS
SELECT * FROM dbo.GetKalaFromPymankarIng";
            ExecuteCommand(sql);

            // Same shape and extra columns as the Ing view but reading GetKalaFromPymankarLoss, so
            // Ing and Loss lines are read through separate views with matching layouts.
            sql = @"ALTER VIEW [dbo].[View_GetKalaFromPymankarLoss]
AS
SELECT  gkpi.*, InvCode, InvName, KalaNo, vahed1, KalaName, FaniNo, SecUnitName
FROM dbo.GetKalaFromPymankarLoss AS gkpi LEFT OUTER JOIN
    dbo.tblInv ON gkpi.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.tblKala ON gkpi.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS Su ON gkpi.GSecUnitID = Su.GSecUnitID";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarDelete] 
AS 
            
SELECT * FROM [GetKalaFromPymankar]";
            ExecuteCommand(sql);

            // Deletes the Ing and Loss lines of the header and then the header itself; an id that
            // matches nothing deletes no rows and raises no error.
            sql = @"ALTER PROCEDURE [dbo].[usp_GetKalaFromPymankarDelete] 
(
            @GGetKalaFromPymankarID uniqueidentifier
)
AS 
SET NOCOUNT ON
            
DELETE FROM GetKalaFromPymankarIng WHERE [GGetKalaFromPymankarID] = @GGetKalaFromPymankarID

DELETE FROM GetKalaFromPymankarLoss WHERE [GGetKalaFromPymankarID] = @GGetKalaFromPymankarID
	
DELETE FROM [GetKalaFromPymankar] WHERE [GGetKalaFromPymankarID] = @GGetKalaFromPymankarID";
            ExecuteCommand(sql);

            // Placeholder only; the real parameter list is set by the ALTER further down, which
            // just has to come after this CREATE.
            sql = @"CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarIngInsert] 
AS 
         
SELECT * FROM [GetKalaFromPymankar]";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarIngDeleteByGGetKalaFromPymankarID]
(
	@GGetKalaFromPymankarID uniqueidentifier
)
AS

DELETE FROM [GetKalaFromPymankarIng] WHERE GGetKalaFromPymankarID = @GGetKalaFromPymankarID";
            ExecuteCommand(sql);

            // The ALTER repeats the body just created, so the procedure ends with the same text as
            // the CREATE above.
            sql = @"ALTER PROCEDURE [dbo].[usp_GetKalaFromPymankarIngDeleteByGGetKalaFromPymankarID]
(
	@GGetKalaFromPymankarID uniqueidentifier
)
AS

DELETE FROM [GetKalaFromPymankarIng] WHERE GGetKalaFromPymankarID = @GGetKalaFromPymankarID";
            ExecuteCommand(sql);

            // Writes @GInvId into the GInvId column added earlier in this method; @GSecUnitID may
            // be NULL because the Ing table declares that column nullable. The new line key is
            // returned as a single-row result.
            sql = @"ALTER PROCEDURE [dbo].[usp_GetKalaFromPymankarIngInsert] 
(
	@GGetKalaFromPymankarID uniqueidentifier,
	@GInvId uniqueidentifier,
	@GkalaID uniqueidentifier,
	@Quantity decimal(20, 8),
	@GSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
	@Descript nvarchar(300),
	@RadyabiNo nvarchar(20),
	@SefareshNo nvarchar(20)
)
AS

SET NOCOUNT ON

DECLARE @GGetKalaFromPymankarIngID uniqueidentifier
SET @GGetKalaFromPymankarIngID = NEWID()

INSERT INTO [GetKalaFromPymankarIng] (
	[GGetKalaFromPymankarIngID],
	[GGetKalaFromPymankarID],
	[GInvId],
	[GkalaID],
	[Quantity],
	[GSecUnitID],
	[SecUnitQuantity],
	[Descript],
	[RadyabiNo],
	[SefareshNo]
) VALUES (
	@GGetKalaFromPymankarIngID,
	@GGetKalaFromPymankarID,
    @GInvId,
	@GkalaID,
	@Quantity,
	@GSecUnitID,
	@SecUnitQuantity,
	@Descript,
	@RadyabiNo,
	@SefareshNo
)

SELECT @GGetKalaFromPymankarIngID AS GGetKalaFromPymankarIngID";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarInsert] 
AS 
         
SELECT * FROM [GetKalaFromPymankar]";
            ExecuteCommand(sql);

            // The caller supplies every header column except the key, which is generated here and
            // returned; @GSendKalaToPymankarID, @LastUpdatedBy and @LastUpdatedDate may be NULL
            // because their columns are declared NULL, while a NULL for a NOT NULL column makes
            // the INSERT fail.
            sql = @"ALTER PROCEDURE [dbo].[usp_GetKalaFromPymankarInsert] 
(
	@GetKalaFromPymankarNo nvarchar(50),
	@GetKalaFromPymankarDate nvarchar(10),
	@AtfNo nvarchar(10),
	@RegTime nvarchar(10),
	@GPersonID uniqueidentifier,
	@PersonToPymankarType tinyint,
	@GInvId uniqueidentifier,
	@GSendKalaToPymankarID uniqueidentifier,
	@Quantity decimal(20, 8),
	@CreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@LastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10),
    @GSanadId uniqueidentifier
)
AS

SET NOCOUNT ON

DECLARE @GGetKalaFromPymankarID uniqueidentifier
SET @GGetKalaFromPymankarID = NEWID()

INSERT INTO [GetKalaFromPymankar] (
	[GGetKalaFromPymankarID],
	[GetKalaFromPymankarNo],
	[GetKalaFromPymankarDate],
	[AtfNo],
	[RegTime],
	[GPersonID],
	[PersonToPymankarType],
	[GInvId],
	[GSendKalaToPymankarID],
	[Quantity],
	[CreatedBy],
	[CreatedDate],
	[LastUpdatedBy],
	[LastUpdatedDate],
    [GSanadId]
) VALUES (
	@GGetKalaFromPymankarID,
	@GetKalaFromPymankarNo,
	@GetKalaFromPymankarDate,
	@AtfNo,
	@RegTime,
	@GPersonID,
	@PersonToPymankarType,
	@GInvId,
	@GSendKalaToPymankarID,
	@Quantity,
	@CreatedBy,
	@CreatedDate,
	@LastUpdatedBy,
	@LastUpdatedDate,
    @GSanadId
)

SELECT @GGetKalaFromPymankarID AS GGetKalaFromPymankarID";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarLossInsert] 
AS 
         
SELECT * FROM [GetKalaFromPymankar]";
            ExecuteCommand(sql);

            // Removes all Loss lines that belong to one header id.
            sql = @"CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarLossDeleteByGGetKalaFromPymankarID]
(
	@GGetKalaFromPymankarId uniqueidentifier
)
AS

DELETE FROM [GetKalaFromPymankarLoss] WHERE GGetKalaFromPymankarId = @GGetKalaFromPymankarId";
            ExecuteCommand(sql);

            sql = @"ALTER PROCEDURE [dbo].[usp_GetKalaFromPymankarLossDeleteByGGetKalaFromPymankarID]
(
	@GGetKalaFromPymankarId uniqueidentifier
)
AS

DELETE FROM [GetKalaFromPymankarLoss] WHERE GGetKalaFromPymankarId = @GGetKalaFromPymankarId";
            ExecuteCommand(sql);

            // Mirrors the Ing insert for the Loss table, taking the store and item as @GInvID and
            // @GKalaID, and returns the new Loss line key as a single-row result.
            sql = @"ALTER PROCEDURE [dbo].[usp_GetKalaFromPymankarLossInsert] 
(
	@GGetKalaFromPymankarID uniqueidentifier,
	@GInvID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@Quantity decimal(20, 8),
	@GSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
	@Descript nvarchar(300),
	@RadyabiNo nvarchar(20),
	@SefareshNo nvarchar(20)
)
AS

SET NOCOUNT ON

DECLARE @GGetKalaFromPymankarLossID uniqueidentifier
SET @GGetKalaFromPymankarLossID = NEWID()

INSERT INTO [GetKalaFromPymankarLoss] (
	[GGetKalaFromPymankarLossID],
	[GGetKalaFromPymankarID],
	[GInvID],
	[GKalaID],
	[Quantity],
	[GSecUnitID],
	[SecUnitQuantity],
	[Descript],
	[RadyabiNo],
	[SefareshNo]
) VALUES (
	@GGetKalaFromPymankarLossID,
	@GGetKalaFromPymankarID,
	@GInvID,
	@GKalaID,
	@Quantity,
	@GSecUnitID,
	@SecUnitQuantity,
	@Descript,
	@RadyabiNo,
	@SefareshNo
)

SELECT @GGetKalaFromPymankarLossID AS GGetKalaFromPymankarLossID";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarUpdate] 
AS 
         
SELECT * FROM [GetKalaFromPymankar]";
            ExecuteCommand(sql);

            // Overwrites every column, CreatedBy and CreatedDate included, so a caller must pass
            // the existing creation values to keep them; an id that matches no row updates nothing
            // and raises no error.
            sql = @"ALTER PROCEDURE [dbo].[usp_GetKalaFromPymankarUpdate] 
(
	@GGetKalaFromPymankarID uniqueidentifier,
	@GetKalaFromPymankarNo nvarchar(50),
	@GetKalaFromPymankarDate nvarchar(10),
	@AtfNo nvarchar(10),
	@RegTime nvarchar(10),
	@GPersonID uniqueidentifier,
	@PersonToPymankarType tinyint,
	@GInvId uniqueidentifier,
	@GSendKalaToPymankarID uniqueidentifier,
	@Quantity decimal(20, 8),
	@CreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@LastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10),
    @GSanadId uniqueidentifier
)
AS

SET NOCOUNT ON

UPDATE
	[GetKalaFromPymankar]
SET
	[GetKalaFromPymankarNo] = @GetKalaFromPymankarNo,
	[GetKalaFromPymankarDate] = @GetKalaFromPymankarDate,
	[AtfNo] = @AtfNo,
	[RegTime] = @RegTime,
	[GPersonID] = @GPersonID,
	[PersonToPymankarType] = @PersonToPymankarType,
	[GInvId] = @GInvId,
	[GSendKalaToPymankarID] = @GSendKalaToPymankarID,
	[GSanadId] = @GSanadId,
	[Quantity] = @Quantity,
	[CreatedBy] = @CreatedBy,
	[CreatedDate] = @CreatedDate,
	[LastUpdatedBy] = @LastUpdatedBy,
	[LastUpdatedDate] = @LastUpdatedDate
WHERE
	[GGetKalaFromPymankarID] = @GGetKalaFromPymankarID";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates the service-line table for a GetKalaFromPymankar header, its view and its
        /// delete-by-header and insert procedures; both procedures are created with their final
        /// text directly, so no ALTER step follows them.
        /// </summary>
        private void GetKalaFromPymankarService()
        {
            // UnitPrice is decimal(18, 0) and holds whole numbers only, so SQL Server rounds a
            // value such as 12.6 to 13 when storing it, while Quantity keeps 8 decimal places.
            var sql = @"CREATE TABLE [dbo].[GetKalaFromPymankarService](
	[GGetKalaFromPymankarServiceId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GGetKalaFromPymankarID] [uniqueidentifier] NOT NULL,
	[GServiceId] [uniqueidentifier] NOT NULL,
	[Quantity] [decimal](20, 8) NOT NULL,
	[UnitPrice] [decimal](18, 0) NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_GetKalaFromPymankarService] PRIMARY KEY CLUSTERED 
(
	[GGetKalaFromPymankarServiceId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[GetKalaFromPymankarService] ADD  CONSTRAINT [DF_GetKalaFromPymankarService_GGetKalaFromPymankarServiceId]  DEFAULT (newid()) FOR [GGetKalaFromPymankarServiceId]";
            ExecuteCommand(sql);

            sql = @"CREATE VIEW [dbo].[View_GetKalaFromPymankarService]
AS
SELECT * FROM dbo.GetKalaFromPymankarService";
            ExecuteCommand(sql);

            // The INNER JOIN on ServiceInfo leaves out service lines whose GServiceId has no
            // ServiceInfo row; the column list is explicit, so a column later added to the table
            // does not show here until the view is altered.
            sql = @"ALTER VIEW [dbo].[View_GetKalaFromPymankarService]
AS
SELECT kps.GGetKalaFromPymankarServiceId, kps.GGetKalaFromPymankarID, kps.GServiceId, Si.ServiceCode, Si.ServiceName, Si.vahed1, kps.Quantity, kps.UnitPrice, kps.GCompanyID
FROM   dbo.GetKalaFromPymankarService AS kps INNER JOIN dbo.ServiceInfo AS Si ON kps.GServiceId = Si.GServiceID";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarServiceDeleteByGGetKalaFromPymankarID]
(
	@GGetKalaFromPymankarID uniqueidentifier
)
AS

DELETE FROM [GetKalaFromPymankarService] WHERE GGetKalaFromPymankarID = @GGetKalaFromPymankarID";
            ExecuteCommand(sql);

            // Generates the line key with NEWID() and returns it as a single row; @GCompanyID may
            // be NULL because the column allows it.
            sql = @"CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarServiceInsert] 
(
	@GGetKalaFromPymankarID uniqueidentifier,
	@GServiceId uniqueidentifier,
	@Quantity decimal(20, 8),
	@UnitPrice decimal(18, 0),
	@GCompanyID uniqueidentifier
)
AS

SET NOCOUNT ON

DECLARE @GGetKalaFromPymankarServiceID uniqueidentifier
SET @GGetKalaFromPymankarServiceID = NEWID()

INSERT INTO [GetKalaFromPymankarService] 
(
	[GGetKalaFromPymankarServiceID],
	[GGetKalaFromPymankarID],
	[GServiceId],
	[Quantity],
	[UnitPrice],
	[GCompanyID]
) VALUES (
	@GGetKalaFromPymankarServiceID,
	@GGetKalaFromPymankarID,
    @GServiceId,
	@Quantity,
	@UnitPrice,
	@GCompanyID
)

SELECT @GGetKalaFromPymankarServiceID AS GGetKalaFromPymankarServiceID";
            ExecuteCommand(sql);
        }
    }
}
