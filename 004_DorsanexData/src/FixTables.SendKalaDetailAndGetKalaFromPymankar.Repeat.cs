/*
 * Creates and updates the SQL Server schema for the SendKalaToPymankarDetail table and for the
 * GetKalaFromPymankar header with its GetKalaFromPymankarIng and GetKalaFromPymankarLoss child
 * tables, along with their views and stored procedures. Each of the two methods of this partial
 * FixTables class sends a fixed sequence of T-SQL batches through ExecuteCommand. Each table is
 * created first, and later statements retype columns or add new ones. Views and procedures are
 * created with a placeholder body and then given their real definition by ALTER. Later statements
 * name columns added by earlier ones, so the order of the batches matters; the code checks only
 * one ExecuteCommand result.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Builds the SendKalaToPymankarDetail table, its default key, its column types, a lookup
        /// view, and the insert and delete-by-header procedures, running one batch per
        /// ExecuteCommand call in the order written. The return value of ExecuteCommand is never
        /// checked here, so each step runs whatever the step before it returned.
        /// </summary>
        private void SendKalaToPymankarDetail()
        {
            // Each detail row belongs to a SendKalaToPymankar header through GSendKalaToPymankarID
            // and names a GInvID and GkalaID. The clustered primary key is the row GUID
            // GSendkalaToPymankarDetailID. The text columns are NOT NULL, so callers must pass an
            // empty string rather than NULL for Descript, RadyabiNo and SefareshNo.
            var sql = "CREATE TABLE [dbo].[SendKalaToPymankarDetail](\r\n" +
                      "	[GSendkalaToPymankarDetailID] [uniqueidentifier] ROWGUIDCOL NOT NULL,\r\n" +
                      "	[GSendKalaToPymankarID] [uniqueidentifier] NOT NULL,\r\n" +
                      "	[GInvID] [uniqueidentifier] NOT NULL,\r\n" +
                      "	[GkalaID] [uniqueidentifier] NOT NULL,\r\n" +
                      "	[Quantity] [decimal](20, 8) NOT NULL,\r\n" +
                      "	[GSecUnitID] [uniqueidentifier] NOT NULL,\r\n" +
                      "	[SecUnitQuantity] [decimal](20, 8) NOT NULL,\r\n" +
                      "	[Descript] [nvarchar](300) NOT NULL,\r\n" +
                      "	[RadyabiNo] [nvarchar](20) NOT NULL,\r\n" +
                      "	[SefareshNo] [nvarchar](20) NOT NULL,\r\n" +
                      " CONSTRAINT [PK_SendKalaToPymankar] PRIMARY KEY CLUSTERED\r\n" +
                      "(\r\n" +
                      "	[GSendkalaToPymankarDetailID] ASC\r\n" +
                      ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                      ") ON [PRIMARY]";
            ExecuteCommand(sql);

            // A row inserted without a value for the key column gets a fresh GUID from newid().
            // The insert procedure below generates its own key with NEWID(), so this default
            // applies only to inserts that leave the key out.
            sql = "ALTER TABLE [dbo].[SendKalaToPymankarDetail] ADD  CONSTRAINT [DF_SendKalaToPymankar_GSendkalaToPymankarDetailID]  DEFAULT (newid()) FOR [GSendkalaToPymankarDetailID]";
            ExecuteCommand(sql);

            // The type decimal(20, 8) keeps 8 digits after the point and at most 12 before it. For
            // example, 123456789012.12345678 fits, but 1234567890123 needs 13 integer digits, so
            // converting it to this type fails. Both ALTER statements go in one batch.
            sql = "ALTER TABLE SendKalaToPymankarDetail ALTER COLUMN Quantity decimal(20, 8)\r\n" +
                  "ALTER TABLE SendKalaToPymankarDetail ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(sql);

            // This makes GSecUnitID nullable, although the CREATE above declared it NOT NULL. Once
            // it runs, a detail row without a secondary unit can be saved by passing NULL for
            // @GSecUnitID to the insert procedure.
            sql = "ALTER TABLE [dbo].[SendKalaToPymankarDetail] ALTER COLUMN [GSecUnitID] [uniqueidentifier] NULL";
            ExecuteCommand(sql);

            // Both joins are INNER, so a detail row whose GInvID has no match in tblInv, or whose
            // GkalaID has no match in tblKala, does not appear in this view. Each row that does
            // appear carries the inventory code and name and the item number, name, vahed1 and
            // FaniNo next to all detail columns.
            sql = "CREATE VIEW [dbo].[View_SendKalaToPymankarDetail]\r\n" +
                  "AS\r\n" +
                  "SELECT dbo.SendKalaToPymankarDetail.*, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo\r\n" +
                  "FROM   dbo.SendKalaToPymankarDetail INNER JOIN dbo.tblInv ON dbo.SendKalaToPymankarDetail.GInvID = dbo.tblInv.GInvID INNER JOIN\r\n" +
                  "       dbo.tblKala ON dbo.SendKalaToPymankarDetail.GkalaID = dbo.tblKala.GKalaID";
            ExecuteCommand(sql);

            // CREATE PROCEDURE cannot replace an existing procedure, and ALTER PROCEDURE needs one
            // to exist. A trivial body is therefore created here, and the ALTER below sets the
            // real parameters and body.
            sql = "CREATE PROCEDURE [dbo].[usp_SendKalaToPymankarDetailInsert]\r\n" +
                  "AS\r\n" +
                  "SELECT * FROM SendKalaToPymankarDetail";
            ExecuteCommand(sql);

            // The procedure makes the row key itself with NEWID(), inserts the row, and returns
            // the key as a one-row, one-column result named GSendkalaToPymankarDetailID. The
            // caller reads the new id from that result. SET NOCOUNT ON keeps the row-count message
            // out of the output. Every column except the key comes straight from a parameter.
            sql = "ALTER PROCEDURE [dbo].[usp_SendKalaToPymankarDetailInsert]\r\n" +
                  "(\r\n" +
                  "	@GSendKalaToPymankarID uniqueidentifier,\r\n" +
                  "	@GInvID uniqueidentifier,\r\n" +
                  "	@GkalaID uniqueidentifier,\r\n" +
                  "	@Quantity decimal(20, 8),\r\n" +
                  "	@GSecUnitID uniqueidentifier,\r\n" +
                  "	@SecUnitQuantity decimal(20, 8),\r\n" +
                  "	@Descript nvarchar(300),\r\n" +
                  "	@RadyabiNo nvarchar(20),\r\n" +
                  "	@SefareshNo nvarchar(20)\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "DECLARE @GSendkalaToPymankarDetailID uniqueidentifier\r\n" +
                  "SET @GSendkalaToPymankarDetailID = NEWID()\r\n" +
                  "INSERT INTO [SendKalaToPymankarDetail]\r\n" +
                  "(\r\n" +
                  "	[GSendkalaToPymankarDetailID],\r\n" +
                  "	[GSendKalaToPymankarID],\r\n" +
                  "	[GInvID],\r\n" +
                  "	[GkalaID],\r\n" +
                  "	[Quantity],\r\n" +
                  "	[GSecUnitID],\r\n" +
                  "	[SecUnitQuantity],\r\n" +
                  "	[Descript],\r\n" +
                  "	[RadyabiNo],\r\n" +
                  "	[SefareshNo]\r\n" +
                  ") VALUES (\r\n" +
                  "	@GSendkalaToPymankarDetailID,\r\n" +
                  "	@GSendKalaToPymankarID,\r\n" +
                  "	@GInvID,\r\n" +
                  "	@GkalaID,\r\n" +
                  "	@Quantity,\r\n" +
                  "	@GSecUnitID,\r\n" +
                  "	@SecUnitQuantity,\r\n" +
                  "	@Descript,\r\n" +
                  "	@RadyabiNo,\r\n" +
                  "	@SefareshNo\r\n" +
                  ")\r\n" +
                  "SELECT @GSendkalaToPymankarDetailID AS GSendkalaToPymankarDetailID";
            ExecuteCommand(sql);

            // This removes every detail row of one header in a single statement; if no row
            // matches, nothing is deleted. This procedure is created with its full body and no
            // ALTER follows, so if a procedure with this name already exists, its body is not
            // changed here.
            sql = "CREATE PROCEDURE [dbo].[usp_SendKalaToPymankarDetailDeleteByGSendKalaToPymankarID]\r\n" +
                  "(\r\n" +
                  "	@GSendKalaToPymankarID uniqueidentifier\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "DELETE FROM [SendKalaToPymankarDetail] WHERE GSendKalaToPymankarID = @GSendKalaToPymankarID";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Builds the GetKalaFromPymankar header table and its Ing and Loss child tables, then
        /// their three views and the insert, update and delete procedures. Columns GInvId,
        /// GSanadId, GFormulaID and GKalaId are added to the header before the view and the
        /// procedures that name them are defined. Moving those ALTERs after the views or procedures
        /// would make those later definitions refer to columns that do not exist yet.
        /// </summary>
        private void GetKalaFromPymankar()
        {
            // The header stores its date, RegTime and audit dates as nvarchar(10) text, not as
            // date types. GSendKalaToPymankarID is nullable, so a header need not be linked to a
            // SendKalaToPymankar row. LastUpdatedBy and LastUpdatedDate are nullable; every other
            // column here is NOT NULL.
            var sql = "CREATE TABLE [dbo].[GetKalaFromPymankar](\r\n" +
                      "	[GGetKalaFromPymankarID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                      "	[GetKalaFromPymankarNo] [nvarchar](50) NOT NULL,\r\n" +
                      "	[GetKalaFromPymankarDate] [nvarchar](10) NOT NULL,\r\n" +
                      "	[AtfNo] [nvarchar](10) NOT NULL,\r\n" +
                      "	[RegTime] [nvarchar](10) NOT NULL,\r\n" +
                      "	[GPersonID] [uniqueidentifier] NOT NULL,\r\n" +
                      "	[PersonToPymankarType] [tinyint] NOT NULL,\r\n" +
                      "	[GSendKalaToPymankarID] [uniqueidentifier] NULL,\r\n" +
                      "	[Quantity] [decimal](20, 8) NOT NULL,\r\n" +
                      "	[CreatedBy] [uniqueidentifier] NOT NULL,\r\n" +
                      "	[CreatedDate] [nvarchar](10) NOT NULL,\r\n" +
                      "	[LastUpdatedBy] [uniqueidentifier] NULL,\r\n" +
                      "	[LastUpdatedDate] [nvarchar](10) NULL,\r\n" +
                      " CONSTRAINT [PK_DaryaftKalaAzPymankar] PRIMARY KEY CLUSTERED\r\n" +
                      "(\r\n" +
                      "	[GGetKalaFromPymankarID] ASC\r\n" +
                      ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                      ") ON [PRIMARY]";
            ExecuteCommand(sql);

            // If an insert leaves out GGetKalaFromPymankarID, SQL Server fills it with newid().
            // The insert procedure further down supplies its own key instead.
            sql = "ALTER TABLE [dbo].[GetKalaFromPymankar] ADD  CONSTRAINT [DF_DaryaftKalaAzPymankar_GDaryaftKalaAzPymankarID]  DEFAULT (newid()) FOR [GGetKalaFromPymankarID]";
            ExecuteCommand(sql);

            // Sets the header Quantity to decimal(20, 8), the same type the detail, Ing and Loss
            // quantities use, so quantities are stored with matching precision across these
            // tables.
            sql = "ALTER TABLE GetKalaFromPymankar ALTER COLUMN Quantity decimal(20, 8)";
            ExecuteCommand(sql);

            // GInvId and GSanadId are added as nullable columns with no default, so header rows
            // that already exist get NULL in them. The views and procedures below read and write
            // both columns.
            sql = "ALTER TABLE GetKalaFromPymankar ADD GInvId uniqueidentifier";
            ExecuteCommand(sql);

            sql = "ALTER TABLE GetKalaFromPymankar ADD GSanadId uniqueidentifier";
            ExecuteCommand(sql);

            // Adds GFormulaID and GKalaId together as nullable columns. This is the only
            // ExecuteCommand call in the file whose result controls what runs next.
            sql = "ALTER TABLE dbo.GetKalaFromPymankar ADD\r\n" +
                  "	GFormulaID uniqueidentifier NULL,\r\n" +
                  "	GKalaId uniqueidentifier NULL";
            // The backfill below runs only when ExecuteCommand reports success for adding the two
            // columns.
            if (ExecuteCommand(sql))
            {
                // Copies GFormulaID and GKalaId from the linked SendKalaToPymankar row into each
                // header. Because the join is INNER, a header whose GSendKalaToPymankarID is NULL
                // or has no matching row is not touched and keeps NULL in both columns.
                sql = "UPDATE [GetKalaFromPymankar] SET\r\n" +
                      "	GFormulaID = SK.GFormulaID,\r\n" +
                      "	GKalaId = SK.GKalaId\r\n" +
                      "FROM [GetKalaFromPymankar] AS GK INNER JOIN SendKalaToPymankar AS SK ON GK.GSendKalaToPymankarID = SK.GSendKalaToPymankarID";
                ExecuteCommand(sql);
            }

            // The Ing table holds the ingredient lines of one header, linked through
            // GGetKalaFromPymankarID. Unlike the detail table above, GSecUnitID is nullable from
            // the start. GInvId is added by a separate ALTER further down.
            sql = "CREATE TABLE [dbo].[GetKalaFromPymankarIng](\r\n" +
                  "	[GGetKalaFromPymankarIngID] [uniqueidentifier] ROWGUIDCOL NOT NULL,\r\n" +
                  "	[GGetKalaFromPymankarID] [uniqueidentifier] NOT NULL,\r\n" +
                  "	[GkalaID] [uniqueidentifier] NOT NULL,\r\n" +
                  "	[Quantity] [decimal](20, 8) NOT NULL,\r\n" +
                  "	[GSecUnitID] [uniqueidentifier] NULL,\r\n" +
                  "	[SecUnitQuantity] [decimal](20, 8) NOT NULL,\r\n" +
                  "	[Descript] [nvarchar](300) NOT NULL,\r\n" +
                  "	[RadyabiNo] [nvarchar](20) NOT NULL,\r\n" +
                  "	[SefareshNo] [nvarchar](20) NOT NULL,\r\n" +
                  " CONSTRAINT [PK_GetKalaFromPymankarIng] PRIMARY KEY CLUSTERED\r\n" +
                  "(\r\n" +
                  "	[GGetKalaFromPymankarIngID] ASC\r\n" +
                  ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                  ") ON [PRIMARY]";
            ExecuteCommand(sql);

            sql = "ALTER TABLE [dbo].[GetKalaFromPymankarIng] ADD  CONSTRAINT [DF_GetKalaFromPymankarIng_GGetKalaFromPymankarIngID]  DEFAULT (newid()) FOR [GGetKalaFromPymankarIngID]";
            ExecuteCommand(sql);

            // Retypes both quantity columns of GetKalaFromPymankarIng to decimal(20, 8) in a
            // single batch, as was done for the detail table.
            sql = "ALTER TABLE GetKalaFromPymankarIng ALTER COLUMN Quantity decimal(20, 8)\r\n" +
                  "ALTER TABLE GetKalaFromPymankarIng ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(sql);

            // Adds GInvId as a nullable column. The Ing view joins on it, and the Ing insert
            // procedure writes to it, so both depend on this step running first.
            sql = "ALTER TABLE GetKalaFromPymankarIng ADD GInvId uniqueidentifier";
            ExecuteCommand(sql);

            // The Loss table has the same column layout as the Ing table, with GInvID declared NOT
            // NULL in the CREATE itself. Its rows are linked to the header through
            // GGetKalaFromPymankarID.
            sql = "CREATE TABLE [dbo].[GetKalaFromPymankarLoss](\r\n" +
                  "	[GGetKalaFromPymankarLossID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                  "	[GGetKalaFromPymankarID] [uniqueidentifier] NOT NULL,\r\n" +
                  "	[GInvID] [uniqueidentifier] NOT NULL,\r\n" +
                  "	[GKalaID] [uniqueidentifier] NOT NULL,\r\n" +
                  "	[Quantity] [decimal](20, 8) NOT NULL,\r\n" +
                  "	[GSecUnitID] [uniqueidentifier] NULL,\r\n" +
                  "	[SecUnitQuantity] [decimal](20, 8) NOT NULL,\r\n" +
                  "	[Descript] [nvarchar](300) NOT NULL,\r\n" +
                  "	[RadyabiNo] [nvarchar](20) NOT NULL,\r\n" +
                  "	[SefareshNo] [nvarchar](20) NOT NULL,\r\n" +
                  " CONSTRAINT [PK_GetKalaFromPymankarLoss] PRIMARY KEY CLUSTERED\r\n" +
                  "(\r\n" +
                  "	[GGetKalaFromPymankarLossID] ASC\r\n" +
                  ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                  ") ON [PRIMARY]";
            ExecuteCommand(sql);

            sql = "ALTER TABLE [dbo].[GetKalaFromPymankarLoss] ADD  CONSTRAINT [DF_GetKalaFromPymankarLoss_GGetKalaFromPymankarLossID]  DEFAULT (newid()) FOR [GGetKalaFromPymankarLossID]";
            ExecuteCommand(sql);

            sql = "ALTER TABLE GetKalaFromPymankarLoss ALTER COLUMN Quantity decimal(20, 8)\r\n" +
                  "ALTER TABLE GetKalaFromPymankarLoss ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(sql);

            // This placeholder exists only so the ALTER VIEW below has a view to change; the ALTER
            // replaces its query entirely.
            sql = "CREATE VIEW [dbo].[View_GetKalaFromPymankar]\r\n" +
                  "AS\r\n" +
                  "SELECT * FROM dbo.GetKalaFromPymankarIng";
            ExecuteCommand(sql);

            // FinancialYear is the first four characters of the date text; for example, a value in
            // the form 'YYYY/MM/DD' gives 'YYYY'. The join to tblCustomer on GPersonID is INNER,
            // so a header with no matching customer is left out of the view. All other joins are
            // LEFT, so missing inventory, item, formula, send record, production order, user or
            // sanad rows only produce NULL columns. Scst is reached through skp and then pto, so
            // it is NULL whenever either of those is missing.
            sql = "ALTER VIEW [dbo].[View_GetKalaFromPymankar]\r\n" +
                  "AS\r\n" +
                  "SELECT SUBSTRING(GetKalaFromPymankarDate, 1, 4) AS FinancialYear, gkp.*, skp.SendKalaToPymankarNo, skp.SendKalaToPymankarDate, pInv.GInvID AS GInvPeymankarId,\r\n" +
                  "	pInv.InvName AS InvPeymankarName, Cst.CustNo AS PersonCode, Cst.CustName AS PersonName, Cst.GSubDetailId, tblInv.InvCode, tblInv.InvName,\r\n" +
                  "    Cr.uName AS CreatedByName, skp.AtfNo AS SkpAtfNo, skp.Quantity AS SkpQuantity, Fm.FormulaCode, Fm.FormulaName, KalaNo,\r\n" +
                  "    KalaName, vahed1, skp.GProductionOrderID, pto.OrderNo, Scst.CustNo, Scst.CustName, Lu.uName AS LastUpdatedByName, SanadNo\r\n" +
                  "FROM  dbo.GetKalaFromPymankar AS gkp INNER JOIN\r\n" +
                  "    dbo.tblCustomer AS Cst ON Cst.GCustomerID = gkp.GPersonID LEFT OUTER JOIN\r\n" +
                  "    dbo.tblInv ON gkp.GInvId = dbo.tblInv.GInvID LEFT OUTER JOIN\r\n" +
                  "    dbo.tblKala ON gkp.GKalaId = dbo.tblKala.GKalaID LEFT OUTER JOIN\r\n" +
                  "    dbo.Formula AS Fm ON gkp.GFormulaID = Fm.GFormulaId LEFT OUTER JOIN\r\n" +
                  "    dbo.SendKalaToPymankar AS skp ON gkp.GSendKalaToPymankarID = skp.GSendKalaToPymankarID LEFT OUTER JOIN\r\n" +
                  "    dbo.tblInv AS pInv ON skp.GInvId = pInv.GInvID LEFT OUTER JOIN\r\n" +
                  "    dbo.ProductionOrder AS pto ON pto.GProductionOrderId = skp.GProductionOrderID LEFT OUTER JOIN\r\n" +
                  "	dbo.tblCustomer AS Scst ON Scst.GCustomerID = pto.GCustomerID LEFT OUTER JOIN\r\n" +
                  "    dbo.TUA_User AS Cr ON Cr.GuCode = gkp.CreatedBy LEFT OUTER JOIN\r\n" +
                  "    dbo.TUA_User AS Lu ON Lu.GuCode = gkp.LastUpdatedBy LEFT OUTER JOIN\r\n" +
                  "    dbo.tblSanad AS Snd ON Snd.GSanadId = gkp.GSanadId";
            ExecuteCommand(sql);

            // Placeholder view, redefined by the ALTER VIEW below.
            sql = "CREATE VIEW [dbo].[View_GetKalaFromPymankarIng]\r\n" +
                  "AS\r\n" +
                  "SELECT * FROM dbo.GetKalaFromPymankarIng";
            ExecuteCommand(sql);

            // Each ingredient row is joined to its item, secondary unit and inventory with LEFT
            // joins. As a result, a row with NULL GSecUnitID or an unmatched id still appears,
            // with NULL SecUnitName or NULL lookup columns.
            sql = "ALTER VIEW [dbo].[View_GetKalaFromPymankarIng]\r\n" +
                  "AS\r\n" +
                  "SELECT gkpi.*, InvCode, InvName, KalaNo, vahed1, KalaName, FaniNo, SecUnitName\r\n" +
                  "FROM dbo.GetKalaFromPymankarIng AS gkpi LEFT OUTER JOIN\r\n" +
                  "    dbo.tblKala ON gkpi.GkalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN\r\n" +
                  "    dbo.tblSecondaryUnits AS Su ON gkpi.GSecUnitID = Su.GSecUnitID LEFT OUTER JOIN\r\n" +
                  "    dbo.tblInv ON gkpi.GInvId = tblInv.GInvID";
            ExecuteCommand(sql);

            // This placeholder body reads the Ing table, but the ALTER below points the view at
            // GetKalaFromPymankarLoss.
            sql = "CREATE VIEW [dbo].[View_GetKalaFromPymankarLoss]\r\n" +
                  "AS\r\n" +
                  "SELECT * FROM dbo.GetKalaFromPymankarIng";
            ExecuteCommand(sql);

            // The final Loss view reads GetKalaFromPymankarLoss and adds the same lookup columns
            // as the Ing view. All joins are LEFT, so every loss row is returned even when its
            // inventory, item or unit has no match.
            sql = "ALTER VIEW [dbo].[View_GetKalaFromPymankarLoss]\r\n" +
                  "AS\r\n" +
                  "SELECT  gkpi.*, InvCode, InvName, KalaNo, vahed1, KalaName, FaniNo, SecUnitName\r\n" +
                  "FROM dbo.GetKalaFromPymankarLoss AS gkpi LEFT OUTER JOIN\r\n" +
                  "    dbo.tblInv ON gkpi.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN\r\n" +
                  "    dbo.tblKala ON gkpi.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN\r\n" +
                  "    dbo.tblSecondaryUnits AS Su ON gkpi.GSecUnitID = Su.GSecUnitID";
            ExecuteCommand(sql);

            // Placeholder procedure, replaced by the ALTER below.
            sql = "CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarDelete]\r\n" +
                  "AS\r\n" +
                  "SELECT * FROM [GetKalaFromPymankar]";
            ExecuteCommand(sql);

            // Deletes the ingredient rows and loss rows of the header first, then the header
            // itself. Doing it in this order leaves no child row pointing at a removed header id.
            // If the id matches nothing, all three deletes simply affect no rows.
            sql = "ALTER PROCEDURE [dbo].[usp_GetKalaFromPymankarDelete]\r\n" +
                  "(\r\n" +
                  "            @GGetKalaFromPymankarID uniqueidentifier\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "DELETE FROM GetKalaFromPymankarIng WHERE [GGetKalaFromPymankarID] = @GGetKalaFromPymankarID\r\n" +
                  "DELETE FROM GetKalaFromPymankarLoss WHERE [GGetKalaFromPymankarID] = @GGetKalaFromPymankarID\r\n" +
                  "DELETE FROM [GetKalaFromPymankar] WHERE [GGetKalaFromPymankarID] = @GGetKalaFromPymankarID";
            ExecuteCommand(sql);

            // This placeholder is created before the Ing DeleteBy procedure; its real body is set
            // further down by an ALTER that runs after the Ing table has gained GInvId.
            sql = "CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarIngInsert]\r\n" +
                  "AS\r\n" +
                  "SELECT * FROM [GetKalaFromPymankar]";
            ExecuteCommand(sql);

            // The procedure is created with its full body and then altered to the same text.
            // Whether or not it already existed, it ends up with this definition.
            sql = "CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarIngDeleteByGGetKalaFromPymankarID]\r\n" +
                  "(\r\n" +
                  "	@GGetKalaFromPymankarID uniqueidentifier\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "DELETE FROM [GetKalaFromPymankarIng] WHERE GGetKalaFromPymankarID = @GGetKalaFromPymankarID";
            ExecuteCommand(sql);

            // Restates the same delete, so an existing procedure with this name also ends up with
            // this body.
            sql = "ALTER PROCEDURE [dbo].[usp_GetKalaFromPymankarIngDeleteByGGetKalaFromPymankarID]\r\n" +
                  "(\r\n" +
                  "	@GGetKalaFromPymankarID uniqueidentifier\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "DELETE FROM [GetKalaFromPymankarIng] WHERE GGetKalaFromPymankarID = @GGetKalaFromPymankarID";
            ExecuteCommand(sql);

            // Creates the ingredient row key with NEWID(), inserts the row with the given header
            // id and GInvId, and returns the key as GGetKalaFromPymankarIngID. GSecUnitID may be
            // NULL because that column is nullable in this table.
            sql = "ALTER PROCEDURE [dbo].[usp_GetKalaFromPymankarIngInsert]\r\n" +
                  "(\r\n" +
                  "	@GGetKalaFromPymankarID uniqueidentifier,\r\n" +
                  "	@GInvId uniqueidentifier,\r\n" +
                  "	@GkalaID uniqueidentifier,\r\n" +
                  "	@Quantity decimal(20, 8),\r\n" +
                  "	@GSecUnitID uniqueidentifier,\r\n" +
                  "	@SecUnitQuantity decimal(20, 8),\r\n" +
                  "	@Descript nvarchar(300),\r\n" +
                  "	@RadyabiNo nvarchar(20),\r\n" +
                  "	@SefareshNo nvarchar(20)\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "DECLARE @GGetKalaFromPymankarIngID uniqueidentifier\r\n" +
                  "SET @GGetKalaFromPymankarIngID = NEWID()\r\n" +
                  "INSERT INTO [GetKalaFromPymankarIng] (\r\n" +
                  "	[GGetKalaFromPymankarIngID],\r\n" +
                  "	[GGetKalaFromPymankarID],\r\n" +
                  "	[GInvId],\r\n" +
                  "	[GkalaID],\r\n" +
                  "	[Quantity],\r\n" +
                  "	[GSecUnitID],\r\n" +
                  "	[SecUnitQuantity],\r\n" +
                  "	[Descript],\r\n" +
                  "	[RadyabiNo],\r\n" +
                  "	[SefareshNo]\r\n" +
                  ") VALUES (\r\n" +
                  "	@GGetKalaFromPymankarIngID,\r\n" +
                  "	@GGetKalaFromPymankarID,\r\n" +
                  "    @GInvId,\r\n" +
                  "	@GkalaID,\r\n" +
                  "	@Quantity,\r\n" +
                  "	@GSecUnitID,\r\n" +
                  "	@SecUnitQuantity,\r\n" +
                  "	@Descript,\r\n" +
                  "	@RadyabiNo,\r\n" +
                  "	@SefareshNo\r\n" +
                  ")\r\n" +
                  "SELECT @GGetKalaFromPymankarIngID AS GGetKalaFromPymankarIngID";
            ExecuteCommand(sql);

            // Placeholder for the header insert procedure; the ALTER below gives it its
            // parameters.
            sql = "CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarInsert]\r\n" +
                  "AS\r\n" +
                  "SELECT * FROM [GetKalaFromPymankar]";
            ExecuteCommand(sql);

            // Takes every header column except the key, creates the key with NEWID(), inserts the
            // header, and returns the key as GGetKalaFromPymankarID for the caller to use when
            // inserting Ing and Loss rows. Passing NULL for any of the NOT NULL columns, such as
            // CreatedBy or GPersonID, makes the INSERT fail. GInvId, GFormulaID, GKalaId, GSanadId
            // and GSendKalaToPymankarID accept NULL.
            sql = "ALTER PROCEDURE [dbo].[usp_GetKalaFromPymankarInsert]\r\n" +
                  "(\r\n" +
                  "	@GetKalaFromPymankarNo nvarchar(50),\r\n" +
                  "	@GetKalaFromPymankarDate nvarchar(10),\r\n" +
                  "	@AtfNo nvarchar(10),\r\n" +
                  "	@RegTime nvarchar(10),\r\n" +
                  "	@GPersonID uniqueidentifier,\r\n" +
                  "	@PersonToPymankarType tinyint,\r\n" +
                  "	@GInvId uniqueidentifier,\r\n" +
                  "	@GSendKalaToPymankarID uniqueidentifier,\r\n" +
                  "	@Quantity decimal(20, 8),\r\n" +
                  "	@GFormulaID uniqueidentifier,\r\n" +
                  "	@GKalaId uniqueidentifier,\r\n" +
                  "	@CreatedBy uniqueidentifier,\r\n" +
                  "	@CreatedDate nvarchar(10),\r\n" +
                  "	@LastUpdatedBy uniqueidentifier,\r\n" +
                  "	@LastUpdatedDate nvarchar(10),\r\n" +
                  "    @GSanadId uniqueidentifier\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "DECLARE @GGetKalaFromPymankarID uniqueidentifier\r\n" +
                  "SET @GGetKalaFromPymankarID = NEWID()\r\n" +
                  "INSERT INTO [GetKalaFromPymankar] (\r\n" +
                  "	[GGetKalaFromPymankarID],\r\n" +
                  "	[GetKalaFromPymankarNo],\r\n" +
                  "	[GetKalaFromPymankarDate],\r\n" +
                  "	[AtfNo],\r\n" +
                  "	[RegTime],\r\n" +
                  "	[GPersonID],\r\n" +
                  "	[PersonToPymankarType],\r\n" +
                  "	[GInvId],\r\n" +
                  "	[GSendKalaToPymankarID],\r\n" +
                  "	[Quantity],\r\n" +
                  "    [GFormulaID],\r\n" +
                  "	[GKalaId],\r\n" +
                  "	[CreatedBy],\r\n" +
                  "	[CreatedDate],\r\n" +
                  "	[LastUpdatedBy],\r\n" +
                  "	[LastUpdatedDate],\r\n" +
                  "    [GSanadId]\r\n" +
                  ") VALUES (\r\n" +
                  "	@GGetKalaFromPymankarID,\r\n" +
                  "	@GetKalaFromPymankarNo,\r\n" +
                  "	@GetKalaFromPymankarDate,\r\n" +
                  "	@AtfNo,\r\n" +
                  "	@RegTime,\r\n" +
                  "	@GPersonID,\r\n" +
                  "	@PersonToPymankarType,\r\n" +
                  "	@GInvId,\r\n" +
                  "	@GSendKalaToPymankarID,\r\n" +
                  "	@Quantity,\r\n" +
                  "    @GFormulaID,\r\n" +
                  "	@GKalaId,\r\n" +
                  "	@CreatedBy,\r\n" +
                  "	@CreatedDate,\r\n" +
                  "	@LastUpdatedBy,\r\n" +
                  "	@LastUpdatedDate,\r\n" +
                  "    @GSanadId\r\n" +
                  ")\r\n" +
                  "SELECT @GGetKalaFromPymankarID AS GGetKalaFromPymankarID";
            ExecuteCommand(sql);

            // Placeholder for the loss insert procedure, redefined after the Loss DeleteBy
            // procedure is in place.
            sql = "CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarLossInsert]\r\n" +
                  "AS\r\n" +
                  "SELECT * FROM [GetKalaFromPymankar]";
            ExecuteCommand(sql);

            // Deletes all loss rows of one header. As with the Ing version, the CREATE is followed
            // by an ALTER with the same body.
            sql = "CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarLossDeleteByGGetKalaFromPymankarID]\r\n" +
                  "(\r\n" +
                  "	@GGetKalaFromPymankarId uniqueidentifier\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "DELETE FROM [GetKalaFromPymankarLoss] WHERE GGetKalaFromPymankarId = @GGetKalaFromPymankarId";
            ExecuteCommand(sql);

            // Sets the same delete body again, so a procedure with this name that already existed
            // ends up with this definition.
            sql = "ALTER PROCEDURE [dbo].[usp_GetKalaFromPymankarLossDeleteByGGetKalaFromPymankarID]\r\n" +
                  "(\r\n" +
                  "	@GGetKalaFromPymankarId uniqueidentifier\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "DELETE FROM [GetKalaFromPymankarLoss] WHERE GGetKalaFromPymankarId = @GGetKalaFromPymankarId";
            ExecuteCommand(sql);

            // Creates the loss row key with NEWID(), inserts the row, and returns the key as
            // GGetKalaFromPymankarLossID. GInvID is NOT NULL in this table, so a NULL @GInvID
            // makes the insert fail, while GSecUnitID may be NULL.
            sql = "ALTER PROCEDURE [dbo].[usp_GetKalaFromPymankarLossInsert]\r\n" +
                  "(\r\n" +
                  "	@GGetKalaFromPymankarID uniqueidentifier,\r\n" +
                  "	@GInvID uniqueidentifier,\r\n" +
                  "	@GKalaID uniqueidentifier,\r\n" +
                  "	@Quantity decimal(20, 8),\r\n" +
                  "	@GSecUnitID uniqueidentifier,\r\n" +
                  "	@SecUnitQuantity decimal(20, 8),\r\n" +
                  "	@Descript nvarchar(300),\r\n" +
                  "	@RadyabiNo nvarchar(20),\r\n" +
                  "	@SefareshNo nvarchar(20)\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "DECLARE @GGetKalaFromPymankarLossID uniqueidentifier\r\n" +
                  "SET @GGetKalaFromPymankarLossID = NEWID()\r\n" +
                  "INSERT INTO [GetKalaFromPymankarLoss] (\r\n" +
                  "	[GGetKalaFromPymankarLossID],\r\n" +
                  "	[GGetKalaFromPymankarID],\r\n" +
                  "	[GInvID],\r\n" +
                  "	[GKalaID],\r\n" +
                  "	[Quantity],\r\n" +
                  "	[GSecUnitID],\r\n" +
                  "	[SecUnitQuantity],\r\n" +
                  "	[Descript],\r\n" +
                  "	[RadyabiNo],\r\n" +
                  "	[SefareshNo]\r\n" +
                  ") VALUES (\r\n" +
                  "	@GGetKalaFromPymankarLossID,\r\n" +
                  "	@GGetKalaFromPymankarID,\r\n" +
                  "	@GInvID,\r\n" +
                  "	@GKalaID,\r\n" +
                  "	@Quantity,\r\n" +
                  "	@GSecUnitID,\r\n" +
                  "	@SecUnitQuantity,\r\n" +
                  "	@Descript,\r\n" +
                  "	@RadyabiNo,\r\n" +
                  "	@SefareshNo\r\n" +
                  ")\r\n" +
                  "SELECT @GGetKalaFromPymankarLossID AS GGetKalaFromPymankarLossID";
            ExecuteCommand(sql);

            // Placeholder for the update procedure; the ALTER below sets its body.
            sql = "CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarUpdate]\r\n" +
                  "AS\r\n" +
                  "SELECT * FROM [GetKalaFromPymankar]";
            ExecuteCommand(sql);

            // Overwrites every header column from the parameters, including CreatedBy and
            // CreatedDate, for the row with the given id. Callers must therefore pass the stored
            // creation values back, or they are replaced. If no row has that id, the UPDATE
            // changes nothing and raises no error.
            sql = "ALTER PROCEDURE [dbo].[usp_GetKalaFromPymankarUpdate]\r\n" +
                  "(\r\n" +
                  "	@GGetKalaFromPymankarID uniqueidentifier,\r\n" +
                  "	@GetKalaFromPymankarNo nvarchar(50),\r\n" +
                  "	@GetKalaFromPymankarDate nvarchar(10),\r\n" +
                  "	@AtfNo nvarchar(10),\r\n" +
                  "	@RegTime nvarchar(10),\r\n" +
                  "	@GPersonID uniqueidentifier,\r\n" +
                  "	@PersonToPymankarType tinyint,\r\n" +
                  "	@GInvId uniqueidentifier,\r\n" +
                  "	@GSendKalaToPymankarID uniqueidentifier,\r\n" +
                  "	@Quantity decimal(20, 8),\r\n" +
                  "	@GFormulaID uniqueidentifier,\r\n" +
                  "	@GKalaId uniqueidentifier,\r\n" +
                  "	@CreatedBy uniqueidentifier,\r\n" +
                  "	@CreatedDate nvarchar(10),\r\n" +
                  "	@LastUpdatedBy uniqueidentifier,\r\n" +
                  "	@LastUpdatedDate nvarchar(10),\r\n" +
                  "    @GSanadId uniqueidentifier\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "UPDATE\r\n" +
                  "	[GetKalaFromPymankar]\r\n" +
                  "SET\r\n" +
                  "	[GetKalaFromPymankarNo] = @GetKalaFromPymankarNo,\r\n" +
                  "	[GetKalaFromPymankarDate] = @GetKalaFromPymankarDate,\r\n" +
                  "	[AtfNo] = @AtfNo,\r\n" +
                  "	[RegTime] = @RegTime,\r\n" +
                  "	[GPersonID] = @GPersonID,\r\n" +
                  "	[PersonToPymankarType] = @PersonToPymankarType,\r\n" +
                  "	[GInvId] = @GInvId,\r\n" +
                  "	[GSendKalaToPymankarID] = @GSendKalaToPymankarID,\r\n" +
                  "	[GSanadId] = @GSanadId,\r\n" +
                  "	[Quantity] = @Quantity,\r\n" +
                  "	[GFormulaID] = @GFormulaID,\r\n" +
                  "	[GKalaId] = @GKalaId,\r\n" +
                  "	[CreatedBy] = @CreatedBy,\r\n" +
                  "	[CreatedDate] = @CreatedDate,\r\n" +
                  "	[LastUpdatedBy] = @LastUpdatedBy,\r\n" +
                  "	[LastUpdatedDate] = @LastUpdatedDate\r\n" +
                  "WHERE\r\n" +
                  "	[GGetKalaFromPymankarID] = @GGetKalaFromPymankarID";
            ExecuteCommand(sql);
        }
    }
}
