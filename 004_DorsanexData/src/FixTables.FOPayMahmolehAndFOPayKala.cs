/*
 * Creates and then reshapes two SQL Server tables, FOPayMahmoleh and FOPayKala, and the stored
 * procedures and view that read and write them, by sending each statement in turn through
 * ExecuteCommand. FOPayKala rows point at a FOPayMahmoleh row through GFOPayMahmolehID, and
 * FOPayMahmoleh rows point at an order through GKalaOrderID. Order matters within each method:
 * columns are added before the backfill and the view that use them, and procedure stubs are
 * created before the ALTER statements that give them their bodies.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region FOPayMahmoleh

        /// <summary>
        /// Builds FOPayMahmoleh in four steps: the table, the key defaults, then insert, update and
        /// delete procedures.
        /// </summary>
        private void FOPayMahmoleh()
        {
            // Every column is NOT NULL, so callers must always supply the order key, number, date
            // and description; MahmolehSendDate is a fixed ten-character string, not a date type.
            var query = @"CREATE TABLE [dbo].[FOPayMahmoleh](
	[FOPayMahmolehID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GKalaOrderID] [uniqueidentifier] NOT NULL,
	[MahmolehNo] [nvarchar](50) NOT NULL,
	[MahmolehSendDate] [nchar](10) NOT NULL,
	[MahmolehDescript] [nvarchar](1500) NOT NULL,
    CONSTRAINT [PK_FOPayMahmoleh] PRIMARY KEY CLUSTERED
(
	[FOPayMahmolehID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]  ";
            ExecuteCommand(query);

            // With this default, an insert that leaves out the key still gets a fresh GUID.
            query =
            "ALTER TABLE [dbo].[FOPayMahmoleh] ADD  CONSTRAINT [DF_FOPayMahmoleh_FOPayMahmolehID]  DEFAULT (newid()) FOR [FOPayMahmolehID] ";
            ExecuteCommand(query);

            query =
            "ALTER TABLE [dbo].[FOPayMahmoleh] ADD  CONSTRAINT [DF_FOPayMahmoleh_GFOPayMasterID]  DEFAULT (newid()) FOR [GKalaOrderID] ";
            ExecuteCommand(query);

            // A one-line stub is created first so the following ALTER always has an object to
            // replace; the real body lives only in the ALTER.
            query = "CREATE PROCEDURE [dbo].[usp_FOPayMahmolehInsert] AS Select 1 AS ID ";
            ExecuteCommand(query);

            // The key is made with NEWID inside the procedure and returned as a one-row result set
            // named FOPayMahmolehID, so callers read the new id from that result.
            query =
            "ALTER PROCEDURE [dbo].[usp_FOPayMahmolehInsert] (\r\n	@GKalaOrderID uniqueidentifier,\r\n	@MahmolehNo nvarchar(50),\r\n	@MahmolehSendDate nchar(10),\r\n	@MahmolehDescript nvarchar(1500)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @FOPayMahmolehID uniqueidentifier\r\nSET @FOPayMahmolehID = NEWID()\r\nINSERT INTO [FOPayMahmoleh] (\r\n	[FOPayMahmolehID],\r\n	[GKalaOrderID],\r\n	[MahmolehNo],\r\n	[MahmolehSendDate],\r\n	[MahmolehDescript]\r\n) VALUES (\r\n	@FOPayMahmolehID,\r\n	@GKalaOrderID,\r\n	@MahmolehNo,\r\n	@MahmolehSendDate,\r\n	@MahmolehDescript\r\n)\r\nSELECT @FOPayMahmolehID AS FOPayMahmolehID ";
            ExecuteCommand(query);

            query = "CREATE PROCEDURE [dbo].[usp_FOPayMahmolehUpdate] AS Select 1 AS ID ";
            ExecuteCommand(query);

            // Overwrites all four data columns of the row with the given key; an unknown key
            // updates nothing and raises no error.
            query =
            "ALTER PROCEDURE [dbo].[usp_FOPayMahmolehUpdate] (\r\n	@FOPayMahmolehID uniqueidentifier,\r\n	@GKalaOrderID uniqueidentifier,\r\n	@MahmolehNo nvarchar(50),\r\n	@MahmolehSendDate nchar(10),\r\n	@MahmolehDescript nvarchar(1500)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n	[FOPayMahmoleh]\r\nSET\r\n	[GKalaOrderID] = @GKalaOrderID,\r\n	[MahmolehNo] = @MahmolehNo,\r\n	[MahmolehSendDate] = @MahmolehSendDate,\r\n	[MahmolehDescript] = @MahmolehDescript\r\nWHERE\r\n	[FOPayMahmolehID] = @FOPayMahmolehID ";
            ExecuteCommand(query);

            // Created directly with its full body, with no stub-and-ALTER step.
            query =
            "CREATE PROCEDURE [dbo].[usp_FOPayMahmolehDelete] (\r\n	@FOPayMahmolehID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n	[FOPayMahmoleh]\r\nWHERE\r\n	[FOPayMahmolehID] = @FOPayMahmolehID";
            ExecuteCommand(query);
        }
        #endregion

        #region FOPayKala

        /// <summary>
        /// Builds FOPayKala, then adds and widens columns, fills missing currency prices, defines
        /// View_FOPayKala, and creates the procedures; later steps rely on columns added by earlier
        /// ones.
        /// </summary>
        private void FOPayKala()
        {
            // QuantityV1 keeps two decimal places and CurrencyPrice six.
            var query =
            @"CREATE TABLE [dbo].[FOPayKala](
	[GFOPayKalaID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GFOPayMahmolehID] [uniqueidentifier] NOT NULL,
	[GKalaID] [uniqueidentifier] NOT NULL,
	[QuantityV1] [decimal](18, 2) NOT NULL,
	[CurrencyPrice] [decimal](18, 6) NOT NULL,
	[Descript] [nvarchar](1500) NOT NULL,
    CONSTRAINT [PK_FOPayKala] PRIMARY KEY CLUSTERED
(
	[GFOPayKalaID] ASC
) WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY] ";
            ExecuteCommand(query);

            query =
            "ALTER TABLE [dbo].[FOPayKala] ADD  CONSTRAINT [DF_FOPayKala_GFOPayKalaID]  DEFAULT (newid()) FOR [GFOPayKalaID] ";
            ExecuteCommand(query);

            // The view starts as a stub because its real SELECT names columns that do not exist
            // until the ALTER TABLE steps below have run.
            query = "CREATE VIEW [dbo].[View_FOPayKala] AS SELECT 1 AS ID ";
            ExecuteCommand(query);

            // Rows already in the table get NULL receipt links and, through the default, a
            // Quantity of 0, since a NOT NULL column added with a default is filled on existing
            // rows.
            query = "ALTER TABLE dbo.FOPayKala ADD\r\n	GReceiptStockID uniqueidentifier NULL,\r\n	GReceiptStockItemID uniqueidentifier NULL,\r\n    Quantity decimal(18, 4) NOT NULL CONSTRAINT DF_FOPayKala_Quantity DEFAULT 0";
            ExecuteCommand(query);

            // Added as whole numbers with default 0, then widened to six places two steps later.
            query = "ALTER TABLE dbo.FOPayKala ADD UnitPrice decimal(18, 0) NOT NULL CONSTRAINT DF_FOPayKala_UnitPrice DEFAULT 0";
            ExecuteCommand(query);
            
            query = "ALTER TABLE dbo.FOPayKala ADD OtherCost decimal(18, 0) NOT NULL CONSTRAINT DF_FOPayKala_OtherCost DEFAULT 0";
            ExecuteCommand(query);

            // Widening keeps stored values, so 1500 becomes 1500.000000.
            query = "ALTER TABLE dbo.FOPayKala ALTER COLUMN UnitPrice DECIMAL(24,6) NOT NULL\r\nALTER TABLE dbo.FOPayKala ALTER COLUMN OtherCost DECIMAL(24,6) NOT NULL";
            ExecuteCommand(query);

            // For each FOPayKala row still at CurrencyPrice 0, follows its FOPayMahmoleh row to
            // FOKalaOrder to get GProfermaID, then copies UnitPrice from the KalaToProferma row
            // with the same GProfermaID and GKalaID; rows with no match stay 0, and rows already
            // priced are left alone.
            query = "UPDATE dbo.FOPayKala SET CurrencyPrice = dbo.KalaToProferma.UnitPrice\r\nFROM   (SELECT fpk.GFOPayKalaID, fpk.GKalaID, dbo.FOKalaOrder.GProfermaID\r\n        FROM   dbo.FOPayKala AS fpk INNER JOIN\r\n            dbo.FOPayMahmoleh ON fpk.GFOPayMahmolehID = dbo.FOPayMahmoleh.FOPayMahmolehID INNER JOIN\r\n            dbo.FOKalaOrder ON dbo.FOPayMahmoleh.GKalaOrderID = dbo.FOKalaOrder.GKalaOrderID) AS ptp INNER JOIN\r\n    dbo.KalaToProferma ON ptp.GProfermaID = dbo.KalaToProferma.GProfermaID AND ptp.GKalaID = dbo.KalaToProferma.GKalaID INNER JOIN\r\n    dbo.FOPayKala ON ptp.GFOPayKalaID = dbo.FOPayKala.GFOPayKalaID\r\nWHERE dbo.FOPayKala.CurrencyPrice = 0";
            ExecuteCommand(query);

            // Inner joins mean a FOPayKala row appears only if its GKalaID is in tblKala and its
            // FOPayMahmoleh row exists; the receipt ids come from the left-joined
            // tblReceiptStockItem, so they show NULL whenever no matching receipt item is found.
            query = "ALTER VIEW [dbo].[View_FOPayKala]\r\nAS\r\nSELECT  dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, Fpk.GFOPayKalaID, Fpk.GFOPayMahmolehID,\r\n	Fpk.GKalaID, Fpk.QuantityV1, Fpk.CurrencyPrice, Fpk.Descript, dbo.FOPayMahmoleh.GKalaOrderID,\r\n	OSI.GReceiptStockID, OSI.GReceiptStockItemID, Fpk.Quantity, Fpk.UnitPrice, Fpk.OtherCost\r\nFROM  dbo.FOPayKala AS Fpk INNER JOIN dbo.tblKala ON Fpk.GKalaID = dbo.tblKala.GKalaID INNER JOIN\r\n    dbo.FOPayMahmoleh ON Fpk.GFOPayMahmolehID = dbo.FOPayMahmoleh.FOPayMahmolehID LEFT OUTER JOIN\r\n    dbo.tblReceiptStockItem AS OSI ON OSI.GReceiptStockID = Fpk.GReceiptStockID AND OSI.GReceiptStockItemID = Fpk.GReceiptStockItemID ";
            ExecuteCommand(query);

            query =
            "CREATE PROCEDURE [dbo].[usp_FOPayKalaDelete]\r\n(\r\n	@GFOPayKalaID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n	[FOPayKala]\r\nWHERE\r\n	[GFOPayKalaID] = @GFOPayKalaID";
            ExecuteCommand(query);

            // Sets UnitPrice and OtherCost to 0 on every new row; the receipt columns are omitted
            // and take NULL, and Quantity takes its default of 0.
            query =
            "CREATE PROCEDURE [dbo].[usp_FOPayKalaInsert] (\r\n	@GFOPayMahmolehID uniqueidentifier,\r\n	@GKalaID uniqueidentifier,\r\n	@QuantityV1 decimal(18, 2),\r\n	@CurrencyPrice decimal(18, 6),\r\n	@Descript nvarchar(1500)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GFOPayKalaID uniqueidentifier\r\nSET @GFOPayKalaID = NEWID()\r\nINSERT INTO [FOPayKala] (\r\n	[GFOPayKalaID],\r\n	[GFOPayMahmolehID],\r\n	[GKalaID],\r\n	[QuantityV1],\r\n	[CurrencyPrice],\r\n	[Descript],\r\n	[UnitPrice],\r\n    [OtherCost]\r\n) VALUES (\r\n	@GFOPayKalaID,\r\n	@GFOPayMahmolehID,\r\n	@GKalaID,\r\n	@QuantityV1,\r\n	@CurrencyPrice,\r\n	@Descript,\r\n	0,\r\n    0\r\n)\r\nSELECT @GFOPayKalaID AS GFOPayKalaID";
            ExecuteCommand(query);

            query =
            "CREATE PROCEDURE [dbo].[usp_FOPayKalaSelect] (\r\n	@GFOPayKalaID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT * FROM View_FOPayKala\r\nWHERE [GFOPayKalaID] = @GFOPayKalaID";
            ExecuteCommand(query);

            query = "CREATE PROCEDURE [dbo].[usp_FOPayKalaSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT * FROM View_FOPayKala";
            ExecuteCommand(query);

            // Every update resets UnitPrice and OtherCost to 0, whatever they held before.
            query =
            "CREATE PROCEDURE [dbo].[usp_FOPayKalaUpdate]\r\n(\r\n	@GFOPayKalaID uniqueidentifier,\r\n	@GFOPayMahmolehID uniqueidentifier,\r\n	@GKalaID uniqueidentifier,\r\n	@QuantityV1 decimal(18, 2),\r\n	@CurrencyPrice decimal(18, 6),\r\n	@Descript nvarchar(1500),\r\n    @GReceiptStockID uniqueidentifier,\r\n    @GReceiptStockItemID uniqueidentifier,\r\n    @Quantity decimal(18, 4)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n	[FOPayKala]\r\nSET\r\n	[GFOPayMahmolehID] = @GFOPayMahmolehID,\r\n	[GKalaID] = @GKalaID,\r\n	[QuantityV1] = @QuantityV1,\r\n	[CurrencyPrice] = @CurrencyPrice,\r\n	[Descript] = @Descript,\r\n	[GReceiptStockID] = @GReceiptStockID,\r\n	[GReceiptStockItemID] = @GReceiptStockItemID,\r\n	[Quantity] = @Quantity,\r\n	[UnitPrice] = 0,\r\n	[OtherCost] = 0\r\nWHERE\r\n	[GFOPayKalaID] = @GFOPayKalaID";
            ExecuteCommand(query);

            // Repeats the body just created so that the procedure holds this body even when it
            // already existed before this run.
            query =
            "ALTER PROCEDURE [dbo].[usp_FOPayKalaSelect] (\r\n	@GFOPayKalaID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT * FROM View_FOPayKala\r\nWHERE [GFOPayKalaID] = @GFOPayKalaID";
            ExecuteCommand(query);

            query =
            "ALTER PROCEDURE [dbo].[usp_FOPayKalaSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT * FROM View_FOPayKala";
            ExecuteCommand(query);

            // Lists the receipt links as NULL and Quantity as 0 explicitly, giving the same row as
            // the column defaults would.
            query =
            "ALTER PROCEDURE [dbo].[usp_FOPayKalaInsert] (\r\n	@GFOPayMahmolehID uniqueidentifier,\r\n	@GKalaID uniqueidentifier,\r\n	@QuantityV1 decimal(18, 2),\r\n	@CurrencyPrice decimal(18, 6),\r\n	@Descript nvarchar(1500)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GFOPayKalaID uniqueidentifier\r\nSET @GFOPayKalaID = NEWID()\r\nINSERT INTO [FOPayKala] (\r\n	[GFOPayKalaID],\r\n	[GFOPayMahmolehID],\r\n	[GKalaID],\r\n	[QuantityV1],\r\n	[CurrencyPrice],\r\n	[Descript],\r\n	[UnitPrice],\r\n	[OtherCost],\r\n	[GReceiptStockID],\r\n	[GReceiptStockItemID],\r\n	[Quantity]\r\n) VALUES (\r\n	@GFOPayKalaID,\r\n	@GFOPayMahmolehID,\r\n	@GKalaID,\r\n	@QuantityV1,\r\n	@CurrencyPrice,\r\n	@Descript,\r\n	0,\r\n	0,\r\n    NULL,\r\n    NULL,\r\n    0\r\n)\r\nSELECT @GFOPayKalaID AS GFOPayKalaID";
            ExecuteCommand(query);

            // Here @Quantity is decimal(18,4), so a value such as 1.2345 is kept with the four
            // places the column holds.
            query =
            "ALTER PROCEDURE [dbo].[usp_FOPayKalaUpdate] (\r\n	@GFOPayKalaID uniqueidentifier,\r\n	@GFOPayMahmolehID uniqueidentifier,\r\n	@GKalaID uniqueidentifier,\r\n	@QuantityV1 decimal(18, 2),\r\n	@CurrencyPrice decimal(18, 6),\r\n	@Descript nvarchar(1500),\r\n    @GReceiptStockID uniqueidentifier,\r\n    @GReceiptStockItemID uniqueidentifier,\r\n    @Quantity decimal(18, 4)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n	[FOPayKala]\r\nSET\r\n	[GFOPayMahmolehID] = @GFOPayMahmolehID,\r\n	[GKalaID] = @GKalaID,\r\n	[QuantityV1] = @QuantityV1,\r\n	[CurrencyPrice] = @CurrencyPrice,\r\n	[Descript] = @Descript,\r\n	[GReceiptStockID] = @GReceiptStockID,\r\n	[GReceiptStockItemID] = @GReceiptStockItemID,\r\n	[Quantity] = @Quantity,\r\n	[UnitPrice] = 0,\r\n    [OtherCost] = 0\r\nWHERE\r\n	[GFOPayKalaID] = @GFOPayKalaID";
            ExecuteCommand(query);
        } 
        #endregion
    }
}
