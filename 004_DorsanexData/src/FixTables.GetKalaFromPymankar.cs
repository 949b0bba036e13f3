/*
 * Creates and upgrades the SQL Server objects that record goods received back from a
 * subcontractor: a header table, its material lines, its loss lines and its service lines, plus
 * the views and stored procedures over them, the workstation select procedures and a lookup of
 * production loss kinds. Every step is one T-SQL batch passed to ExecuteCommand, whose boolean
 * result is read only once, to decide whether to backfill newly added columns. Most objects use a
 * create-then-alter pair, so the ALTER always installs the current definition whether the object
 * was just created or already existed. Order matters: columns are added to the header table before
 * the view and procedures that name them are altered.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Builds the header table and its line and loss tables, brings older copies up to the
        /// current column set, then defines the views and the insert, update and delete procedures
        /// over them.
        /// </summary>
        public void GetKalaFromPymankar()
        {
            // Quantity is decimal(20, 8), which gives 12 digits before the point and 8 after, so
            // the largest value is 999999999999.99999999. The date columns are plain 10-character
            // strings rather than date types.
            string strQuery = @"CREATE TABLE [dbo].[GetKalaFromPymankar](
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
            this.ExecuteCommand(strQuery);

            // The newid() default fills the key only when an insert leaves it out. The insert
            // procedures below always supply their own NEWID().
            strQuery = @"ALTER TABLE [dbo].[GetKalaFromPymankar] ADD  CONSTRAINT [DF_DaryaftKalaAzPymankar_GDaryaftKalaAzPymankarID]  DEFAULT (newid()) FOR [GGetKalaFromPymankarID]";
            this.ExecuteCommand(strQuery);

            // On a table created by an older definition, this brings Quantity to decimal(20, 8).
            // On a table just created above it changes nothing.
            strQuery = "ALTER TABLE GetKalaFromPymankar ALTER COLUMN Quantity decimal(20, 8) NOT NULL";
            this.ExecuteCommand(strQuery);

            // GInvId and GSanadId are not in the CREATE TABLE above, so every database gets them
            // here. They must exist before the view at the ALTER VIEW below and the insert and
            // update procedures, which all reference them.
            strQuery = @"ALTER TABLE GetKalaFromPymankar ADD GInvId uniqueidentifier";
            this.ExecuteCommand(strQuery);

            strQuery = @"ALTER TABLE GetKalaFromPymankar ADD GSanadId uniqueidentifier";
            this.ExecuteCommand(strQuery);

            // ADD fails when either column already exists, so success here means the columns are
            // new on this database. The backfill below therefore runs once and never overwrites
            // values written later.
            strQuery = @"ALTER TABLE dbo.GetKalaFromPymankar ADD
	GFormulaID uniqueidentifier NULL,
	GKalaId uniqueidentifier NULL";
            if (this.ExecuteCommand(strQuery))
            {
                // Copies the formula and item from the linked send record into each existing
                // header. Headers whose GSendKalaToPymankarID is NULL or has no match are not
                // touched by the inner join and keep NULL in both columns.
                strQuery = @"UPDATE [GetKalaFromPymankar] SET
	GFormulaID = SK.GFormulaID,
	GKalaId = SK.GKalaId
FROM [GetKalaFromPymankar] AS GK INNER JOIN SendKalaToPymankar AS SK ON GK.GSendKalaToPymankarID = SK.GSendKalaToPymankarID";
                this.ExecuteCommand(strQuery);
            }

            // Holds the material lines of a receipt, keyed back to the header through
            // GGetKalaFromPymankarID. No foreign key is declared, so that link is kept only by the
            // procedures below.
            strQuery = @"CREATE TABLE [dbo].[GetKalaFromPymankarIng](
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
            this.ExecuteCommand(strQuery);

            strQuery = @"ALTER TABLE [dbo].[GetKalaFromPymankarIng] ADD  CONSTRAINT [DF_GetKalaFromPymankarIng_GGetKalaFromPymankarIngID]  DEFAULT (newid()) FOR [GGetKalaFromPymankarIngID]";
            this.ExecuteCommand(strQuery);

            // Both statements run in one batch. On an older table they bring both quantity columns
            // to decimal(20, 8).
            strQuery = @"ALTER TABLE GetKalaFromPymankarIng ALTER COLUMN Quantity decimal(20, 8) NOT NULL
ALTER TABLE GetKalaFromPymankarIng ALTER COLUMN SecUnitQuantity decimal(20, 8) NOT NULL";
            this.ExecuteCommand(strQuery);

            // GInvId is added after creation rather than declared in the table. The line insert
            // procedure and the line view both depend on it existing.
            strQuery = @"ALTER TABLE GetKalaFromPymankarIng ADD GInvId uniqueidentifier";
            this.ExecuteCommand(strQuery);


            // Has the same shape as the line table, except that GInvID is part of the CREATE and
            // NOT NULL, so every loss row must name an inventory.
            strQuery = @"CREATE TABLE [dbo].[GetKalaFromPymankarLoss](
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
            this.ExecuteCommand(strQuery);

            strQuery = @"ALTER TABLE [dbo].[GetKalaFromPymankarLoss] ADD  CONSTRAINT [DF_GetKalaFromPymankarLoss_GGetKalaFromPymankarLossID]  DEFAULT (newid()) FOR [GGetKalaFromPymankarLossID]";
            this.ExecuteCommand(strQuery);

            strQuery = @"ALTER TABLE GetKalaFromPymankarLoss ALTER COLUMN Quantity decimal(20, 8) NOT NULL
ALTER TABLE GetKalaFromPymankarLoss ALTER COLUMN SecUnitQuantity decimal(20, 8) NOT NULL";
            this.ExecuteCommand(strQuery);



            // The one-line CREATE only makes the view exist, so the ALTER that follows can always
            // install the real query. Only the ALTER body is the definition that stays.
            strQuery = @"CREATE VIEW [dbo].[View_GetKalaFromPymankar]
AS
SELECT * FROM dbo.GetKalaFromPymankarIng";
            this.ExecuteCommand(strQuery);

            // FinancialYear is the first four characters of the receipt date, so a date stored as
            // "YYYY/MM/DD" yields "YYYY". The customer join is INNER, so a header whose GPersonID
            // has no tblCustomer row does not appear. Every other join is LEFT, so missing
            // inventory, item, formula, send record, production order or user links appear as NULL
            // columns. The SendKalaToPymankar join must come before the joins to pInv and pto,
            // because they read from skp.
            strQuery = @"ALTER VIEW [dbo].[View_GetKalaFromPymankar]
AS
SELECT SUBSTRING(GetKalaFromPymankarDate, 1, 4) AS FinancialYear, gkp.*, skp.SendKalaToPymankarNo, skp.SendKalaToPymankarDate, pInv.GInvID AS GInvPeymankarId,
	pInv.InvName AS InvPeymankarName, Cst.CustNo AS PersonCode, Cst.CustName AS PersonName, Cst.GSubDetailId, tblInv.InvCode, tblInv.InvName,
    Cr.uName AS CreatedByName, skp.AtfNo AS SkpAtfNo, skp.Quantity AS SkpQuantity, Fm.FormulaCode, Fm.FormulaName, KalaNo,
    KalaName, vahed1, skp.GProductionOrderID, pto.OrderNo, Scst.CustNo, Scst.CustName, Lu.uName AS LastUpdatedByName, SanadNo
FROM  dbo.GetKalaFromPymankar AS gkp INNER JOIN
    dbo.tblCustomer AS Cst ON Cst.GCustomerID = gkp.GPersonID LEFT OUTER JOIN
    dbo.tblInv ON gkp.GInvId = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.tblKala ON gkp.GKalaId = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.Formula AS Fm ON gkp.GFormulaID = Fm.GFormulaId LEFT OUTER JOIN
    dbo.SendKalaToPymankar AS skp ON gkp.GSendKalaToPymankarID = skp.GSendKalaToPymankarID LEFT OUTER JOIN
    dbo.tblInv AS pInv ON skp.GInvId = pInv.GInvID LEFT OUTER JOIN
    dbo.ProductionOrder AS pto ON pto.GProductionOrderId = skp.GProductionOrderID LEFT OUTER JOIN
	dbo.tblCustomer AS Scst ON Scst.GCustomerID = pto.GCustomerID LEFT OUTER JOIN
    dbo.TUA_User AS Cr ON Cr.GuCode = gkp.CreatedBy LEFT OUTER JOIN
    dbo.TUA_User AS Lu ON Lu.GuCode = gkp.LastUpdatedBy LEFT OUTER JOIN
    dbo.tblSanad AS Snd ON Snd.GSanadId = gkp.GSanadId";
            this.ExecuteCommand(strQuery);

            strQuery = @"CREATE VIEW [dbo].[View_GetKalaFromPymankarIng]
AS
SELECT * FROM dbo.GetKalaFromPymankarIng";
            this.ExecuteCommand(strQuery);

            // Adds item, inventory and secondary-unit details to each material line. All joins are
            // LEFT, so a line with no secondary unit still appears, with SecUnitName NULL.
            strQuery = @"ALTER VIEW [dbo].[View_GetKalaFromPymankarIng]
AS
SELECT gkpi.*, InvCode, InvName, KalaNo, vahed1, KalaName, FaniNo, SecUnitName
FROM dbo.GetKalaFromPymankarIng AS gkpi LEFT OUTER JOIN
    dbo.tblKala ON gkpi.GkalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS Su ON gkpi.GSecUnitID = Su.GSecUnitID LEFT OUTER JOIN
    dbo.tblInv ON gkpi.GInvId = tblInv.GInvID";
            this.ExecuteCommand(strQuery);

            strQuery = @"CREATE VIEW [dbo].[View_GetKalaFromPymankarLoss]
AS
SELECT * FROM dbo.GetKalaFromPymankarIng";
            this.ExecuteCommand(strQuery);

            // Uses the same LEFT joins as the line view. It reads GetKalaFromPymankarLoss, so it
            // returns loss rows only.
            strQuery = @"ALTER VIEW [dbo].[View_GetKalaFromPymankarLoss]
AS
SELECT  gkpi.*, InvCode, InvName, KalaNo, vahed1, KalaName, FaniNo, SecUnitName
FROM dbo.GetKalaFromPymankarLoss AS gkpi LEFT OUTER JOIN
    dbo.tblInv ON gkpi.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.tblKala ON gkpi.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS Su ON gkpi.GSecUnitID = Su.GSecUnitID";
            this.ExecuteCommand(strQuery);


            strQuery = @"CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarDelete]
AS
SELECT * FROM [GetKalaFromPymankar]";
            this.ExecuteCommand(strQuery);

            // Removes the material and loss lines before the header, so no lines are left pointing
            // at a header that no longer exists. Service lines are removed by their own procedure,
            // defined in GetKalaFromPymankarService.
            strQuery = @"ALTER PROCEDURE [dbo].[usp_GetKalaFromPymankarDelete]
(
            @GGetKalaFromPymankarID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM GetKalaFromPymankarIng WHERE [GGetKalaFromPymankarID] = @GGetKalaFromPymankarID
DELETE FROM GetKalaFromPymankarLoss WHERE [GGetKalaFromPymankarID] = @GGetKalaFromPymankarID
DELETE FROM [GetKalaFromPymankar] WHERE [GGetKalaFromPymankarID] = @GGetKalaFromPymankarID";
            this.ExecuteCommand(strQuery);


            // Only a placeholder, so the ALTER for this procedure further down has something to
            // change.
            strQuery = @"CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarIngInsert]
AS
SELECT * FROM [GetKalaFromPymankar]";
            this.ExecuteCommand(strQuery);

            // The CREATE and the ALTER carry the same body. Whichever state the database is in,
            // the procedure ends up with this definition.
            strQuery = @"CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarIngDeleteByGGetKalaFromPymankarID]
(
	@GGetKalaFromPymankarID uniqueidentifier
)
AS
DELETE FROM [GetKalaFromPymankarIng] WHERE GGetKalaFromPymankarID = @GGetKalaFromPymankarID";
            this.ExecuteCommand(strQuery);

            strQuery = @"ALTER PROCEDURE [dbo].[usp_GetKalaFromPymankarIngDeleteByGGetKalaFromPymankarID]
(
	@GGetKalaFromPymankarID uniqueidentifier
)
AS
DELETE FROM [GetKalaFromPymankarIng] WHERE GGetKalaFromPymankarID = @GGetKalaFromPymankarID";
            this.ExecuteCommand(strQuery);

            // The new key is generated inside the procedure and returned as a one-row result. SET
            // NOCOUNT ON keeps the row-count message out of the way, so the caller can read the
            // key from that SELECT.
            strQuery = @"ALTER PROCEDURE [dbo].[usp_GetKalaFromPymankarIngInsert]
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
            this.ExecuteCommand(strQuery);


            strQuery = @"CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarInsert]
AS
SELECT * FROM [GetKalaFromPymankar]";
            this.ExecuteCommand(strQuery);

            // Takes every header column except the key, including GFormulaID, GKalaId, GInvId and
            // GSanadId. Those columns only exist because of the ADD steps earlier in this method.
            strQuery = @"ALTER PROCEDURE [dbo].[usp_GetKalaFromPymankarInsert]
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
	@GFormulaID uniqueidentifier,
	@GKalaId uniqueidentifier,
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
    [GFormulaID],
	[GKalaId],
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
    @GFormulaID,
	@GKalaId,
	@CreatedBy,
	@CreatedDate,
	@LastUpdatedBy,
	@LastUpdatedDate,
    @GSanadId
)
SELECT @GGetKalaFromPymankarID AS GGetKalaFromPymankarID";
            this.ExecuteCommand(strQuery);



            // Only a placeholder, so the ALTER with the full parameter list further down has a
            // procedure to change.
            strQuery = @"CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarLossInsert]
AS
SELECT * FROM [GetKalaFromPymankar]";
            this.ExecuteCommand(strQuery);

            strQuery = @"CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarLossDeleteByGGetKalaFromPymankarID]
(
	@GGetKalaFromPymankarId uniqueidentifier
)
AS
DELETE FROM [GetKalaFromPymankarLoss] WHERE GGetKalaFromPymankarId = @GGetKalaFromPymankarId";
            this.ExecuteCommand(strQuery);

            strQuery = @"ALTER PROCEDURE [dbo].[usp_GetKalaFromPymankarLossDeleteByGGetKalaFromPymankarID]
(
	@GGetKalaFromPymankarId uniqueidentifier
)
AS
DELETE FROM [GetKalaFromPymankarLoss] WHERE GGetKalaFromPymankarId = @GGetKalaFromPymankarId";
            this.ExecuteCommand(strQuery);

            // Works like the line insert. Here, however, GInvID goes into a NOT NULL column, so
            // passing NULL for it makes the insert fail.
            strQuery = @"ALTER PROCEDURE [dbo].[usp_GetKalaFromPymankarLossInsert]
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
            this.ExecuteCommand(strQuery);


            strQuery = @"CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarUpdate]
AS
SELECT * FROM [GetKalaFromPymankar]";
            this.ExecuteCommand(strQuery);

            // Overwrites every column, CreatedBy and CreatedDate included. Callers must pass the
            // original creation values, or those values are replaced with whatever they send.
            // Updating a key that does not exist changes no rows and raises no error.
            strQuery = @"ALTER PROCEDURE [dbo].[usp_GetKalaFromPymankarUpdate]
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
	@GFormulaID uniqueidentifier,
	@GKalaId uniqueidentifier,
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
	[GFormulaID] = @GFormulaID,
	[GKalaId] = @GKalaId,
	[CreatedBy] = @CreatedBy,
	[CreatedDate] = @CreatedDate,
	[LastUpdatedBy] = @LastUpdatedBy,
	[LastUpdatedDate] = @LastUpdatedDate
WHERE
	[GGetKalaFromPymankarID] = @GGetKalaFromPymankarID";
            this.ExecuteCommand(strQuery);
        }

        /// <summary>
        /// Creates the service lines of a receipt, with their view and their delete and insert
        /// procedures. The procedures are created without a following ALTER, so on a database where
        /// they already exist their definitions stay as they were.
        /// </summary>
        void GetKalaFromPymankarService()
        {
            // UnitPrice is decimal(18, 0) and holds no fractional digits. Quantity keeps the
            // decimal(20, 8) precision of the other tables.
            string strQuery = @"CREATE TABLE [dbo].[GetKalaFromPymankarService](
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
            this.ExecuteCommand(strQuery);

            strQuery = @"ALTER TABLE [dbo].[GetKalaFromPymankarService] ADD  CONSTRAINT [DF_GetKalaFromPymankarService_GGetKalaFromPymankarServiceId]  DEFAULT (newid()) FOR [GGetKalaFromPymankarServiceId]";
            this.ExecuteCommand(strQuery);

            strQuery = @"CREATE VIEW [dbo].[View_GetKalaFromPymankarService]
AS
SELECT * FROM dbo.GetKalaFromPymankarService";
            this.ExecuteCommand(strQuery);

            // The join to ServiceInfo is INNER, so a service line whose GServiceId has no
            // ServiceInfo row does not appear in the view.
            strQuery = @"ALTER VIEW [dbo].[View_GetKalaFromPymankarService]
AS
SELECT kps.GGetKalaFromPymankarServiceId, kps.GGetKalaFromPymankarID, kps.GServiceId, Si.ServiceCode, Si.ServiceName, Si.vahed1, kps.Quantity, kps.UnitPrice, kps.GCompanyID
FROM   dbo.GetKalaFromPymankarService AS kps INNER JOIN dbo.ServiceInfo AS Si ON kps.GServiceId = Si.GServiceID";
            this.ExecuteCommand(strQuery);

            // This is the service-line counterpart of the line and loss delete-by-header
            // procedures. It does not remove the header itself.
            strQuery = @"CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarServiceDeleteByGGetKalaFromPymankarID]
(
	@GGetKalaFromPymankarID uniqueidentifier
)
AS
DELETE FROM [GetKalaFromPymankarService] WHERE GGetKalaFromPymankarID = @GGetKalaFromPymankarID";
            this.ExecuteCommand(strQuery);

            // Returns the generated GGetKalaFromPymankarServiceID as a one-row result, the same
            // way the other insert procedures return their keys.
            strQuery = @"CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarServiceInsert]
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
            this.ExecuteCommand(strQuery);
        }

        /// <summary>
        /// Only alters the two workstation select procedures, so both must already exist on the
        /// database for these statements to succeed.
        /// </summary>
        void Alter_WorkStation()
        {
            // Adds the production unit to the single-workstation result. All joins are LEFT, so a
            // workstation with no type, machine or production unit is still returned, with NULL in
            // those columns.
            string strQuery = @"ALTER PROCEDURE [dbo].[usp_WorkStationSelect] (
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
            this.ExecuteCommand(strQuery);

            // Returns the same columns as usp_WorkStationSelect, for every workstation, with no
            // filter.
            strQuery = @"ALTER PROCEDURE [dbo].[usp_WorkStationSelectAll] AS
SET NOCOUNT ON
SELECT dbo.WorkStation.WorkStationId, dbo.WorkStation.GWorkStationId, dbo.WorkStation.WorkStationTypeCode, dbo.WorkStation.WorkStationCode, dbo.WorkStation.WorkStationName,
    dbo.WorkStation.GMachineId, dbo.WorkStation.PersonCount, dbo.WorkStationType.WorkStationTypeTitle, dbo.Machine.MachineCode, dbo.Machine.MachineName,
    dbo.WorkStation.GProductionUnitID, dbo.ProductionUnit.ProductionUnitTitle
FROM  dbo.WorkStation LEFT OUTER JOIN
    dbo.WorkStationType ON dbo.WorkStation.WorkStationTypeCode = dbo.WorkStationType.WorkStationTypeCode LEFT OUTER JOIN
    dbo.Machine ON dbo.WorkStation.GMachineId = dbo.Machine.GMachineId LEFT OUTER JOIN
    dbo.ProductionUnit ON dbo.WorkStation.GProductionUnitID = dbo.ProductionUnit.GProductionUnitID";
            this.ExecuteCommand(strQuery);
        }

        /// <summary>
        /// Creates the lookup of production loss kinds and seeds it with its two fixed rows.
        /// </summary>
        void Create_ProductionLossKind()
        {
            // The table declares no primary key, so nothing in the schema stops two rows from
            // sharing an id.
            string strQuery = @"CREATE TABLE [dbo].[ProductionLossKind](
                                	[ProductionLossKindId] [int]  NOT NULL,
                                	[ProductionLossKindName] [nvarchar](50) NOT NULL)";
            this.ExecuteCommand(strQuery);

            // Inserts ids 1 and 2 only when the table is empty, so running this again adds no
            // duplicates. If the table already holds any row, including only one of the two,
            // neither insert runs.
            strQuery = @"IF NOT EXISTS (SELECT TOP  1 1 FROM [dbo].[ProductionLossKind])
								BEGIN
									INSERT INTO   [dbo].[ProductionLossKind] ([ProductionLossKindId], [ProductionLossKindName]) VALUES (1, N'ضایعات عادی')
									INSERT INTO   [dbo].[ProductionLossKind] ([ProductionLossKindId], [ProductionLossKindName]) VALUES (2, N'محصول فرعی')
								END";
            this.ExecuteCommand(strQuery);
        }
    }
}
