/*
 * Builds the SQL Server schema for two linked tables, FOPayMahmoleh and FOPayKala. Each step is
 * one DDL or DML batch passed to ExecuteCommand, in a fixed order inside each method.
 * FOPayMahmoleh creates its table, column defaults and insert, update and delete procedures.
 * FOPayKala creates its table, adds receipt, quantity and price columns, and backfills
 * CurrencyPrice through FOPayMahmoleh, FOKalaOrder and KalaToProferma. It then defines
 * View_FOPayKala and the procedures that read and write it. FOPayKala's backfill and view both
 * join FOPayMahmoleh, so that table must exist before FOPayKala runs.
 */
using System.Data.SqlClient;
using Dorsanex.Entity;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region FOPayMahmoleh

        /// <summary>
        /// Each statement goes out as its own batch, since CREATE PROCEDURE and ALTER PROCEDURE
        /// must be the first statement in a batch. The table comes first because the constraints
        /// and procedure bodies refer to it.
        /// </summary>
        private void FOPayMahmoleh()
        {
            // FOPayMahmolehID is the clustered primary key and every column is NOT NULL.
            // MahmolehSendDate is a fixed nchar(10), so a shorter value is padded with spaces to
            // 10 characters.
            string sql = "CREATE TABLE [dbo].[FOPayMahmoleh](\r\n" +
			            "	[FOPayMahmolehID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
			            "	[GKalaOrderID] [uniqueidentifier] NOT NULL,\r\n" +
			            "	[MahmolehNo] [nvarchar](50) NOT NULL,\r\n" +
			            "	[MahmolehSendDate] [nchar](10) NOT NULL,\r\n" +
			            "	[MahmolehDescript] [nvarchar](1500) NOT NULL,\r\n" +
                        "    CONSTRAINT [PK_FOPayMahmoleh] PRIMARY KEY CLUSTERED\r\n" +
		                "(\r\n" +
			            "	[FOPayMahmolehID] ASC\r\n" +
		                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
	                    ") ON [PRIMARY]  ";
            ExecuteCommand(sql);

            // With this default, an INSERT that omits FOPayMahmolehID still gets a fresh GUID. The
            // insert procedure below makes its own key instead.
            sql = "ALTER TABLE [dbo].[FOPayMahmoleh] ADD  CONSTRAINT [DF_FOPayMahmoleh_FOPayMahmolehID]  DEFAULT (newid()) FOR [FOPayMahmolehID] ";
            ExecuteCommand(sql);

            // Gives GKalaOrderID a new random GUID only when an INSERT omits it.
            // usp_FOPayMahmolehInsert always passes a value, so the default matters only for other
            // inserts.
            sql = "ALTER TABLE [dbo].[FOPayMahmoleh] ADD  CONSTRAINT [DF_FOPayMahmoleh_GFOPayMasterID]  DEFAULT (newid()) FOR [GKalaOrderID] ";
            ExecuteCommand(sql);
            
            // A placeholder body, so the ALTER that follows has a procedure to change on a fresh
            // database. The real body is set by that ALTER.
            sql = "CREATE PROCEDURE [dbo].[usp_FOPayMahmolehInsert] AS Select 1 AS ID ";
            ExecuteCommand(sql);

            // The key is made with NEWID() inside the procedure rather than by the column default,
            // so the final SELECT can return it to the caller as a one-row result with column
            // FOPayMahmolehID. SET NOCOUNT ON keeps the INSERT's row-count message out of what the
            // caller reads.
            sql = "ALTER PROCEDURE [dbo].[usp_FOPayMahmolehInsert] (\r\n" +
			        "	@GKalaOrderID uniqueidentifier,\r\n" +
			        "	@MahmolehNo nvarchar(50),\r\n" +
			        "	@MahmolehSendDate nchar(10),\r\n" +
			        "	@MahmolehDescript nvarchar(1500)\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "DECLARE @FOPayMahmolehID uniqueidentifier\r\n" +
                    "SET @FOPayMahmolehID = NEWID()\r\n" +
                    "INSERT INTO [FOPayMahmoleh] (\r\n" +
			        "	[FOPayMahmolehID],\r\n" +
			        "	[GKalaOrderID],\r\n" +
			        "	[MahmolehNo],\r\n" +
			        "	[MahmolehSendDate],\r\n" +
			        "	[MahmolehDescript]\r\n" +
                    ") VALUES (\r\n" +
			        "	@FOPayMahmolehID,\r\n" +
			        "	@GKalaOrderID,\r\n" +
			        "	@MahmolehNo,\r\n" +
			        "	@MahmolehSendDate,\r\n" +
			        "	@MahmolehDescript\r\n" +
                    ")\r\n" +
                    "SELECT @FOPayMahmolehID AS FOPayMahmolehID ";
            ExecuteCommand(sql);

            sql = "CREATE PROCEDURE [dbo].[usp_FOPayMahmolehUpdate] AS Select 1 AS ID ";
            ExecuteCommand(sql);

            // Overwrites every column except the key on the row matching @FOPayMahmolehID. An
            // unknown ID changes no rows and raises no error.
            sql = "ALTER PROCEDURE [dbo].[usp_FOPayMahmolehUpdate] (\r\n" +
			        "	@FOPayMahmolehID uniqueidentifier,\r\n" +
			        "	@GKalaOrderID uniqueidentifier,\r\n" +
			        "	@MahmolehNo nvarchar(50),\r\n" +
			        "	@MahmolehSendDate nchar(10),\r\n" +
			        "	@MahmolehDescript nvarchar(1500)\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "UPDATE\r\n" +
			        "	[FOPayMahmoleh]\r\n" +
                    "SET\r\n" +
			        "	[GKalaOrderID] = @GKalaOrderID,\r\n" +
			        "	[MahmolehNo] = @MahmolehNo,\r\n" +
			        "	[MahmolehSendDate] = @MahmolehSendDate,\r\n" +
			        "	[MahmolehDescript] = @MahmolehDescript\r\n" +
                    "WHERE\r\n" +
			        "	[FOPayMahmolehID] = @FOPayMahmolehID ";
            ExecuteCommand(sql);

           

            // Created in one step with its full body, not through a stub and ALTER. It removes at
            // most one row, since FOPayMahmolehID is the primary key. No foreign key is declared
            // here, so FOPayKala rows pointing at the deleted row remain and then drop out of
            // View_FOPayKala's inner join.
            sql = "CREATE PROCEDURE [dbo].[usp_FOPayMahmolehDelete] (\r\n" +
			        "	@FOPayMahmolehID uniqueidentifier\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "DELETE FROM\r\n" +
			        "	[FOPayMahmoleh]\r\n" +
                    "WHERE\r\n" +
			        "	[FOPayMahmolehID] = @FOPayMahmolehID";
            ExecuteCommand(sql);
        }
        #endregion

        #region FOPayKala
        /// <summary>
        /// Order matters here: first the view stub, then the new columns, the price backfill, the
        /// full view that reads those columns, and last the procedures that select from the view.
        /// </summary>
        private void FOPayKala()
        {
            // GFOPayMahmolehID links each row to a FOPayMahmoleh row but gets no default and no
            // foreign key here. Scales differ by column: QuantityV1 keeps 2 decimals,
            // CurrencyPrice keeps 6.
            string sql = "CREATE TABLE [dbo].[FOPayKala](\r\n" +
			            "	[GFOPayKalaID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
			            "	[GFOPayMahmolehID] [uniqueidentifier] NOT NULL,\r\n" +
			            "	[GKalaID] [uniqueidentifier] NOT NULL,\r\n" +
			            "	[QuantityV1] [decimal](18, 2) NOT NULL,\r\n" +
			            "	[CurrencyPrice] [decimal](18, 6) NOT NULL,\r\n" +
			            "	[Descript] [nvarchar](1500) NOT NULL,\r\n" +
                        "    CONSTRAINT [PK_FOPayKala] PRIMARY KEY CLUSTERED\r\n" +
		                "(\r\n" +
			            "	[GFOPayKalaID] ASC\r\n" +
                        ") WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
	                    ") ON [PRIMARY] ";
            ExecuteCommand(sql);

            sql = "ALTER TABLE [dbo].[FOPayKala] ADD  CONSTRAINT [DF_FOPayKala_GFOPayKalaID]  DEFAULT (newid()) FOR [GFOPayKalaID] ";
            ExecuteCommand(sql);

            // A stub so View_FOPayKala exists early. Its real definition is set by the ALTER VIEW
            // further down, once the columns it reads have been added.
            sql = "CREATE VIEW [dbo].[View_FOPayKala] AS SELECT 1 AS ID ";
            ExecuteCommand(sql);

            // Rows already in the table get Quantity 0, because a NOT NULL column added with a
            // DEFAULT is filled with that default. The two receipt IDs start as NULL.
            sql = "ALTER TABLE dbo.FOPayKala ADD\r\n" +
                "	GReceiptStockID uniqueidentifier NULL,\r\n" +
                "	GReceiptStockItemID uniqueidentifier NULL,\r\n" +
                "    Quantity decimal(18, 4) NOT NULL CONSTRAINT DF_FOPayKala_Quantity DEFAULT 0";
            ExecuteCommand(sql);

            // UnitPrice and OtherCost have scale 0, so stored values keep no fraction: 12.5
            // written to either column is rounded to 13.
            sql = "ALTER TABLE dbo.FOPayKala ADD UnitPrice decimal(18, 0) NOT NULL CONSTRAINT DF_FOPayKala_UnitPrice DEFAULT 0";
            ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.FOPayKala ADD OtherCost decimal(18, 0) NOT NULL CONSTRAINT DF_FOPayKala_OtherCost DEFAULT 0";
            ExecuteCommand(sql);

            // Backfills only rows still priced 0. Each such FOPayKala row is followed to its
            // FOPayMahmoleh row, then to its FOKalaOrder for GProfermaID. The KalaToProferma row
            // with that proforma and the same GKalaID then supplies UnitPrice as the new
            // CurrencyPrice. A row with no matching order or KalaToProferma entry keeps 0. Rows
            // with a nonzero price are never touched, so running this again leaves already-filled
            // prices alone.
            sql = "UPDATE dbo.FOPayKala SET CurrencyPrice = dbo.KalaToProferma.UnitPrice\r\n"+
                    "FROM   (SELECT fpk.GFOPayKalaID, fpk.GKalaID, dbo.FOKalaOrder.GProfermaID\r\n"+
                    "        FROM   dbo.FOPayKala AS fpk INNER JOIN\r\n"+
                    "            dbo.FOPayMahmoleh ON fpk.GFOPayMahmolehID = dbo.FOPayMahmoleh.FOPayMahmolehID INNER JOIN\r\n"+
                    "            dbo.FOKalaOrder ON dbo.FOPayMahmoleh.GKalaOrderID = dbo.FOKalaOrder.GKalaOrderID) AS ptp INNER JOIN\r\n"+
                    "    dbo.KalaToProferma ON ptp.GProfermaID = dbo.KalaToProferma.GProfermaID AND ptp.GKalaID = dbo.KalaToProferma.GKalaID INNER JOIN\r\n"+
                    "    dbo.FOPayKala ON ptp.GFOPayKalaID = dbo.FOPayKala.GFOPayKalaID\r\n"+
                    "WHERE dbo.FOPayKala.CurrencyPrice = 0";
            ExecuteCommand(sql);

            // Inner joins on tblKala and FOPayMahmoleh hide any FOPayKala row whose item or
            // FOPayMahmoleh row is missing, so the select procedures won't return it. The left
            // join keeps rows that have no receipt. GReceiptStockID and GReceiptStockItemID are
            // read from tblReceiptStockItem, so a row whose IDs match no receipt item shows them
            // as NULL.
            sql = "ALTER VIEW [dbo].[View_FOPayKala]\r\n"+
                "AS\r\n"+
                "SELECT  dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, Fpk.GFOPayKalaID, Fpk.GFOPayMahmolehID,\r\n" +
                 "	Fpk.GKalaID, Fpk.QuantityV1, Fpk.CurrencyPrice, Fpk.Descript, dbo.FOPayMahmoleh.GKalaOrderID,\r\n" +
                 "	OSI.GReceiptStockID, OSI.GReceiptStockItemID, Fpk.Quantity, Fpk.UnitPrice, Fpk.OtherCost\r\n" +
                 "FROM  dbo.FOPayKala AS Fpk INNER JOIN dbo.tblKala ON Fpk.GKalaID = dbo.tblKala.GKalaID INNER JOIN\r\n" +
                 "    dbo.FOPayMahmoleh ON Fpk.GFOPayMahmolehID = dbo.FOPayMahmoleh.FOPayMahmolehID LEFT OUTER JOIN\r\n" +
                 "    dbo.tblReceiptStockItem AS OSI ON OSI.GReceiptStockID = Fpk.GReceiptStockID AND OSI.GReceiptStockItemID = Fpk.GReceiptStockItemID ";
            ExecuteCommand(sql);

            // Removes the row with this key, at most one since GFOPayKalaID is the primary key.
            sql = "CREATE PROCEDURE [dbo].[usp_FOPayKalaDelete]\r\n" +
                "(\r\n" +
                "	@GFOPayKalaID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM\r\n" +
                "	[FOPayKala]\r\n" +
                "WHERE\r\n" +
                "	[GFOPayKalaID] = @GFOPayKalaID";
            ExecuteCommand(sql);

            // The first version of the insert leaves out the receipt columns and Quantity, so they
            // take NULL and the default 0. UnitPrice and OtherCost are written as 0. Like the
            // FOPayMahmoleh insert, it returns the new key as a one-row result.
            sql = "CREATE PROCEDURE [dbo].[usp_FOPayKalaInsert] (\r\n" +
                "	@GFOPayMahmolehID uniqueidentifier,\r\n" +
                "	@GKalaID uniqueidentifier,\r\n" +
                "	@QuantityV1 decimal(18, 2),\r\n" +
                "	@CurrencyPrice decimal(18, 6),\r\n" +
                "	@Descript nvarchar(1500)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @GFOPayKalaID uniqueidentifier\r\n" +
                "SET @GFOPayKalaID = NEWID()\r\n" +
                "INSERT INTO [FOPayKala] (\r\n" +
                "	[GFOPayKalaID],\r\n" +
                "	[GFOPayMahmolehID],\r\n" +
                "	[GKalaID],\r\n" +
                "	[QuantityV1],\r\n" +
                "	[CurrencyPrice],\r\n" +
                "	[Descript],\r\n" +
                "	[UnitPrice],\r\n" +
                "    [OtherCost]\r\n" +
                ") VALUES (\r\n" +
                "	@GFOPayKalaID,\r\n" +
                "	@GFOPayMahmolehID,\r\n" +
                "	@GKalaID,\r\n" +
                "	@QuantityV1,\r\n" +
                "	@CurrencyPrice,\r\n" +
                "	@Descript,\r\n" +
                "	0,\r\n" +
                "    0\r\n" +
                ")\r\n" +
                "SELECT @GFOPayKalaID AS GFOPayKalaID";
            ExecuteCommand(sql);

            // Returns the view's row for one key. The result is empty if the key is unknown or the
            // view's inner joins filter the row out.
            sql = "CREATE PROCEDURE [dbo].[usp_FOPayKalaSelect] (\r\n" +
                "	@GFOPayKalaID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT * FROM View_FOPayKala\r\n" +
                "WHERE [GFOPayKalaID] = @GFOPayKalaID";
            ExecuteCommand(sql);

            sql = "CREATE PROCEDURE [dbo].[usp_FOPayKalaSelectAll] AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT * FROM View_FOPayKala";
            ExecuteCommand(sql);

            // Sets the same body as the final ALTER below. Passing NULL receipt IDs unlinks the
            // row from its receipt item.
            sql = "CREATE PROCEDURE [dbo].[usp_FOPayKalaUpdate]\r\n" +
                "(\r\n" +
                "	@GFOPayKalaID uniqueidentifier,\r\n" +
                "	@GFOPayMahmolehID uniqueidentifier,\r\n" +
                "	@GKalaID uniqueidentifier,\r\n" +
                "	@QuantityV1 decimal(18, 2),\r\n" +
                "	@CurrencyPrice decimal(18, 6),\r\n" +
                "	@Descript nvarchar(1500),\r\n" +
                "    @GReceiptStockID uniqueidentifier,\r\n" +
                "    @GReceiptStockItemID uniqueidentifier,\r\n" +
                "    @Quantity decimal(18, 4)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "UPDATE\r\n" +
                "	[FOPayKala]\r\n" +
                "SET\r\n" +
                "	[GFOPayMahmolehID] = @GFOPayMahmolehID,\r\n" +
                "	[GKalaID] = @GKalaID,\r\n" +
                "	[QuantityV1] = @QuantityV1,\r\n" +
                "	[CurrencyPrice] = @CurrencyPrice,\r\n" +
                "	[Descript] = @Descript,\r\n" +
                "	[GReceiptStockID] = @GReceiptStockID,\r\n" +
                "	[GReceiptStockItemID] = @GReceiptStockItemID,\r\n" +
                "	[Quantity] = @Quantity,\r\n" +
                "	[UnitPrice] = 0,\r\n" +
                "	[OtherCost] = 0\r\n" +
                "WHERE\r\n" +
                "	[GFOPayKalaID] = @GFOPayKalaID";
            ExecuteCommand(sql);



            // Same body as the CREATE above. The ALTER sets this body on the procedure even when
            // it already existed.
            sql = "ALTER PROCEDURE [dbo].[usp_FOPayKalaSelect] (\r\n" +
                "	@GFOPayKalaID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT * FROM View_FOPayKala\r\n" +
                "WHERE [GFOPayKalaID] = @GFOPayKalaID";
            ExecuteCommand(sql);

            // Returns every row of the view, with the same inner-join filtering as the single-row
            // select.
            sql = "ALTER PROCEDURE [dbo].[usp_FOPayKalaSelectAll] AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT * FROM View_FOPayKala";
            ExecuteCommand(sql);

            // Now lists every column: receipt IDs NULL and Quantity 0. These are the values the
            // earlier version got from nullability and the default, so inserted rows look the same
            // either way.
            sql = "ALTER PROCEDURE [dbo].[usp_FOPayKalaInsert] (\r\n" +
                "	@GFOPayMahmolehID uniqueidentifier,\r\n" +
                "	@GKalaID uniqueidentifier,\r\n" +
                "	@QuantityV1 decimal(18, 2),\r\n" +
                "	@CurrencyPrice decimal(18, 6),\r\n" +
                "	@Descript nvarchar(1500)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @GFOPayKalaID uniqueidentifier\r\n" +
                "SET @GFOPayKalaID = NEWID()\r\n" +
                "INSERT INTO [FOPayKala] (\r\n" +
                "	[GFOPayKalaID],\r\n" +
                "	[GFOPayMahmolehID],\r\n" +
                "	[GKalaID],\r\n" +
                "	[QuantityV1],\r\n" +
                "	[CurrencyPrice],\r\n" +
                "	[Descript],\r\n" +
                "	[UnitPrice],\r\n" +
                "	[OtherCost],\r\n" +
                "	[GReceiptStockID],\r\n" +
                "	[GReceiptStockItemID],\r\n" +
                "	[Quantity]\r\n" +
                ") VALUES (\r\n" +
                "	@GFOPayKalaID,\r\n" +
                "	@GFOPayMahmolehID,\r\n" +
                "	@GKalaID,\r\n" +
                "	@QuantityV1,\r\n" +
                "	@CurrencyPrice,\r\n" +
                "	@Descript,\r\n" +
                "	0,\r\n" +
                "	0,\r\n" +
                "    NULL,\r\n" +
                "    NULL,\r\n" +
                "    0\r\n" +
                ")\r\n" +
                "SELECT @GFOPayKalaID AS GFOPayKalaID";
            ExecuteCommand(sql);


            // The final form of the update. UnitPrice and OtherCost are reset to 0 on every
            // update, whatever they held before. @Quantity is decimal(18, 4) here, the same scale
            // as the column.
            sql = "ALTER PROCEDURE [dbo].[usp_FOPayKalaUpdate] (\r\n" +
                "	@GFOPayKalaID uniqueidentifier,\r\n" +
                "	@GFOPayMahmolehID uniqueidentifier,\r\n" +
                "	@GKalaID uniqueidentifier,\r\n" +
                "	@QuantityV1 decimal(18, 2),\r\n" +
                "	@CurrencyPrice decimal(18, 6),\r\n" +
                "	@Descript nvarchar(1500),\r\n" +
                "    @GReceiptStockID uniqueidentifier,\r\n" +
                "    @GReceiptStockItemID uniqueidentifier,\r\n" +
                "    @Quantity decimal(18, 4)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "UPDATE\r\n" +
                "	[FOPayKala]\r\n" +
                "SET\r\n" +
                "	[GFOPayMahmolehID] = @GFOPayMahmolehID,\r\n" +
                "	[GKalaID] = @GKalaID,\r\n" +
                "	[QuantityV1] = @QuantityV1,\r\n" +
                "	[CurrencyPrice] = @CurrencyPrice,\r\n" +
                "	[Descript] = @Descript,\r\n" +
                "	[GReceiptStockID] = @GReceiptStockID,\r\n" +
                "	[GReceiptStockItemID] = @GReceiptStockItemID,\r\n" +
                "	[Quantity] = @Quantity,\r\n" +
                "	[UnitPrice] = 0,\r\n" +
                "    [OtherCost] = 0\r\n" +
                "WHERE\r\n" +
                "	[GFOPayKalaID] = @GFOPayKalaID";
            // Last step of the method. Once it runs, usp_FOPayKalaUpdate has the body above,
            // whatever form it had before.
            ExecuteCommand(sql);

        }
        #endregion
    }
}
