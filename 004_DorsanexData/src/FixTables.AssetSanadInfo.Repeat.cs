/*
 * Brings several SQL Server objects of the asset module to a set shape by sending T-SQL batches,
 * one after another, through ExecuteCommand. ExecuteCommand is the class's only shown link to the
 * database. One method moves the link table between order items and chattels from integer keys to
 * uniqueidentifier keys. Another rebuilds the AssetCodingSanad table with its insert, select,
 * update and delete procedures, and two more create and fill the AssetAccKind and AssetIntroType
 * lookup tables that those select procedures inner-join. Most procedures are first created with a
 * placeholder body and then altered, so the real body is written whether or not the procedure
 * already existed.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region اصلاح ساختار جدول ارتباطی ردیف های دستور خرید و اموال جزء
        /// <summary>
        /// The steps must run in this order: add the GUID columns, fill them from the old integer
        /// keys, drop the old keys, then rewrite the procedure that reads the table. On a table
        /// that is already converted, SQL Server rejects the ADD, the UPDATE and the DROP, because
        /// the new columns exist and the old ones are gone.
        /// </summary>
        private void Relation_orderStockItem_ChattelsInfo()
        {
            // The new GUID link columns are added before the old ones are dropped, so there is
            // never a moment when the table has no link columns. Both are NULL-able because rows
            // already in the table get their values only from the next statement.
            string sql = "ALTER TABLE dbo.Relation_orderStockItem_ChattelsInfo ADD\r\n" +
                        "	GOrderStockItemsID uniqueidentifier NULL,\r\n" +
                        "	GChattelsID uniqueidentifier NULL";
            ExecuteCommand(sql);

            // Each existing link takes its order item's and chattel's uniqueidentifier from the
            // old key columns before those are dropped (a link already set is kept).
            sql = "UPDATE dbo.Relation_orderStockItem_ChattelsInfo SET\r\n" +
                        "	GOrderStockItemsID = ISNULL(GOrderStockItemsID, (SELECT I.GOrderStockItemsID FROM dbo.tblOrderStockItems AS I WHERE I.OrderStockItemsID = Relation_orderStockItem_ChattelsInfo.OrderStockItemsID)),\r\n" +
                        "	GChattelsID = ISNULL(GChattelsID, (SELECT C.GChattelsID FROM dbo.ChattelsInfo AS C WHERE C.ChattelsID = Relation_orderStockItem_ChattelsInfo.ChattelsID))";
            ExecuteCommand(sql);

            // Runs only after the copy above, because once the old keys are dropped nothing is
            // left to fill the GUID columns of existing rows from.
            sql = "ALTER TABLE dbo.Relation_orderStockItem_ChattelsInfo DROP COLUMN OrderStockItemsID, ChattelsID";
            ExecuteCommand(sql);

            // This is ALTER rather than CREATE, so the procedure must already exist. It lists
            // order items of the given OrderKindCode, joined with their order header and goods
            // row, that no link row points to yet. The IS NOT NULL filter in the subquery matters:
            // NOT IN against a list that holds a NULL yields UNKNOWN for every row. Without it,
            // one link row whose GOrderStockItemsID stayed NULL after the copy would make the
            // procedure return nothing.
            sql = "ALTER PROCEDURE [dbo].[usp_AssetsCreatedOfOperationSelectAll]\r\n" +
                        "(\r\n" +
                        "	@OrderKindCode int\r\n" +
                        ")\r\n" +
                        "AS\r\n" +
                        "SET NOCOUNT ON\r\n" +
                        "SELECT OrderStockNo, OrderStockDate, GOrderStockItemsId, Quantityv1, KalaNo, KalaName, vahed1, tblOrderStockItems.GKalaID\r\n" +
                        "FROM dbo.tblOrderStock INNER JOIN\r\n" +
                        "    dbo.tblOrderStockItems ON dbo.tblOrderStock.GOrderStockID = dbo.tblOrderStockItems.GOrderStockID INNER JOIN\r\n" +
                        "    dbo.tblKala ON dbo.tblOrderStockItems.GKalaID = dbo.tblKala.GKalaID\r\n" +
                        "WHERE dbo.tblOrderStockItems.GOrderStockItemsId NOT IN (SELECT GOrderStockItemsID FROM Relation_orderStockItem_ChattelsInfo WHERE GOrderStockItemsID IS NOT NULL)\r\n" +
                        "	AND dbo.tblOrderStock.OrderKindCode = @OrderKindCode";
            // Runs last because the new body reads GOrderStockItemsID from the link table, and
            // that column exists only after the ADD above.
            ExecuteCommand(sql);
        }
        #endregion            

        #region تعریف جداول و رویه های مربوط به اطلاعات سند صدور کدینگ دارایی
        /// <summary>
        /// Rebuilds AssetCodingSanad and then defines its procedures. Each row is keyed by
        /// AssetCodingSanadId and holds an AssetAccKindCode, an AssetIntroTypeCode, a GKindId, an
        /// optional GAccId, and three pairs of a Tafzil kind and an optional Tafzil ID.
        /// </summary>
        private void AssetSanadInfo()
        {
            // Probes the current shape: this SELECT can run only if the table exists and already
            // has the GKindId column.
            string sql = "SELECT GKindId FROM [AssetCodingSanad]";
            // A false result means the table is missing or lacks GKindId. In that case the table
            // and its defaults are dropped so the CREATE below builds it afresh, and any rows it
            // held are lost. If GKindId is already there, the table keeps its rows, and SQL Server
            // rejects the CREATE TABLE and ADD CONSTRAINT statements below because those objects
            // exist.
            if (!ExecuteCommand(sql))
            {
                // The constraint names dropped here must match the ones added below. When the
                // table does not exist, these statements fail along with the DROP TABLE.
                sql = "ALTER TABLE [dbo].[AssetCodingSanad] DROP CONSTRAINT [DF_AssetCodingSanad_Tafzil6Kind]\r\n" +
                            "ALTER TABLE [dbo].[AssetCodingSanad] DROP CONSTRAINT [DF_AssetCodingSanad_Tafzil5Kind]\r\n" +
                            "ALTER TABLE [dbo].[AssetCodingSanad] DROP CONSTRAINT [DF_AssetCodingSanad_Tafzil4Kind]\r\n" +
                            "ALTER TABLE [dbo].[AssetCodingSanad] DROP CONSTRAINT [DF_AssetCodingSanad_AssetSanadInfoId]\r\n" +
                            "DROP TABLE [dbo].[AssetCodingSanad]";
                ExecuteCommand(sql);
            }

            // AssetCodingSanadId is the clustered primary key. GAccId and the three TafzilID
            // columns may be NULL, while the three Tafzil kind columns may not.
            sql = "CREATE TABLE [dbo].[AssetCodingSanad]\r\n" +
                        "(\r\n" +
                        "	[AssetCodingSanadId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                        "	[AssetAccKindCode] [int] NOT NULL,\r\n" +
                        "	[AssetIntroTypeCode] [int] NOT NULL,\r\n" +
                        "	[GKindId] [uniqueidentifier] NOT NULL,\r\n" +
                        "	[GAccId] [uniqueidentifier] NULL,\r\n" +
                        "	[Tafzil4Kind] [int] NOT NULL,\r\n" +
                        "	[Tafzil5Kind] [int] NOT NULL,\r\n" +
                        "	[Tafzil6Kind] [int] NOT NULL,\r\n" +
                        "	[TafzilID4] [uniqueidentifier] NULL,\r\n" +
                        "	[TafzilID5] [uniqueidentifier] NULL,\r\n" +
                        "	[TafzilID6] [uniqueidentifier] NULL,\r\n" +
                        " CONSTRAINT [PK_AssetCodingSanad] PRIMARY KEY CLUSTERED\r\n" +
                        "(\r\n" +
                        "	[AssetCodingSanadId] ASC\r\n" +
                        ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                        ") ON [PRIMARY]";
            ExecuteCommand(sql);

            // The NEWID() default for the key and the 0 default for the three Tafzil kinds apply
            // only to inserts that leave those columns out. usp_AssetCodingSanadInsert passes
            // every column explicitly, so a NULL kind passed to it is rejected by NOT NULL instead
            // of becoming 0.
            sql = "ALTER TABLE [dbo].[AssetCodingSanad] ADD  CONSTRAINT [DF_AssetCodingSanad_AssetSanadInfoId]  DEFAULT (newid()) FOR [AssetCodingSanadId]\r\n" +
                        "ALTER TABLE [dbo].[AssetCodingSanad] ADD  CONSTRAINT [DF_AssetCodingSanad_Tafzil4Kind]  DEFAULT ((0)) FOR [Tafzil4Kind]\r\n" +
                        "ALTER TABLE [dbo].[AssetCodingSanad] ADD  CONSTRAINT [DF_AssetCodingSanad_Tafzil5Kind]  DEFAULT ((0)) FOR [Tafzil5Kind]\r\n" +
                        "ALTER TABLE [dbo].[AssetCodingSanad] ADD  CONSTRAINT [DF_AssetCodingSanad_Tafzil6Kind]  DEFAULT ((0)) FOR [Tafzil6Kind]";
            ExecuteCommand(sql);

            // This is a placeholder body. CREATE fails when the procedure already exists, and the
            // ALTER that follows then writes the real body in either case, so repeated runs end
            // with the same definition. Every procedure below follows this pattern except the
            // delete one.
            sql = "CREATE PROCEDURE [dbo].[usp_AssetCodingSanadInsert]\r\n" +
                        "AS\r\n" +
                        "SELECT * FROM [AssetCodingSanad]";
            ExecuteCommand(sql);

            // The procedure makes the key itself instead of relying on the column default, so it
            // can hand the new id back to the caller as a one-row result column named
            // AssetCodingSanadId. SET NOCOUNT ON keeps the insert's row-count message out of the
            // returned results.
            sql = "ALTER PROCEDURE [dbo].[usp_AssetCodingSanadInsert]\r\n" +
                        "(\r\n" +
                        "	@AssetAccKindCode int,\r\n" +
                        "	@AssetIntroTypeCode int,\r\n" +
                        "    @GKindId uniqueidentifier,\r\n" +
                        "	@GAccId uniqueidentifier,\r\n" +
                        "	@Tafzil4Kind int,\r\n" +
                        "	@Tafzil5Kind int,\r\n" +
                        "	@Tafzil6Kind int,\r\n" +
                        "	@TafzilID4 uniqueidentifier,\r\n" +
                        "	@TafzilID5 uniqueidentifier,\r\n" +
                        "	@TafzilID6 uniqueidentifier\r\n" +
                        ")\r\n" +
                        "AS\r\n" +
                        "SET NOCOUNT ON\r\n" +
                        "DECLARE @AssetCodingSanadId uniqueidentifier\r\n" +
                        "SET @AssetCodingSanadId = NEWID()\r\n" +
                        "INSERT INTO [AssetCodingSanad] (\r\n" +
                        "	[AssetCodingSanadId],\r\n" +
                        "	[AssetAccKindCode],\r\n" +
                        "	[AssetIntroTypeCode],\r\n" +
                        "    [GKindId],\r\n" +
                        "	[GAccId],\r\n" +
                        "	[Tafzil4Kind],\r\n" +
                        "	[Tafzil5Kind],\r\n" +
                        "	[Tafzil6Kind],\r\n" +
                        "	[TafzilID4],\r\n" +
                        "	[TafzilID5],\r\n" +
                        "	[TafzilID6]\r\n" +
                        ") VALUES (\r\n" +
                        "	@AssetCodingSanadId,\r\n" +
                        "	@AssetAccKindCode,\r\n" +
                        "	@AssetIntroTypeCode,\r\n" +
                        "    @GKindId,\r\n" +
                        "	@GAccId,\r\n" +
                        "	@Tafzil4Kind,\r\n" +
                        "	@Tafzil5Kind,\r\n" +
                        "	@Tafzil6Kind,\r\n" +
                        "	@TafzilID4,\r\n" +
                        "	@TafzilID5,\r\n" +
                        "	@TafzilID6\r\n" +
                        ")\r\n" +
                        "SELECT @AssetCodingSanadId AS AssetCodingSanadId";
            ExecuteCommand(sql);

            sql = "CREATE PROCEDURE [dbo].[usp_AssetCodingSanadSelect]\r\n" +
                "AS\r\n" +
                "SELECT * FROM [AssetCodingSanad]";
            ExecuteCommand(sql);

            // Returns the row with the given key plus display fields. The accounting kind and
            // intro type names come through INNER JOINs, so a row whose code has no match in
            // AssetAccKind or AssetIntroType is not returned at all. The account and the three
            // Tafzil code and name pairs come through LEFT OUTER JOINs, so they are NULL when
            // their GUID is NULL or unmatched. Three aliases of tblSubDetailGroup resolve each
            // Tafzil slot on its own.
            sql = "ALTER PROCEDURE [dbo].[usp_AssetCodingSanadSelect]\r\n" +
                        "(\r\n" +
                        "	@AssetCodingSanadId uniqueidentifier\r\n" +
                        ")\r\n" +
                        "AS\r\n" +
                        "SET NOCOUNT ON\r\n" +
                        "SELECT Acs.AssetCodingSanadId, Acs.AssetAccKindCode, Acs.AssetIntroTypeCode, Acs.GKindId, Acs.GAccId, Acs.Tafzil4Kind, Acs.Tafzil5Kind,\r\n" +
                        "	Acs.Tafzil6Kind, Acs.TafzilID4, Acs.TafzilID5, Acs.TafzilID6, AccCode, AccName, aak.AssetAccKindName, ait.AssetIntroTypeName,\r\n" +
                        "    Sdtl4.SubDetailCode AS TafzilID4Code, Sdtl4.SubDetailName AS TafzilID4Name, Sdtl5.SubDetailCode AS TafzilID5Code,\r\n" +
                        "    Sdtl5.SubDetailName AS TafzilID5Name, Sdtl6.SubDetailCode AS TafzilID6Code, Sdtl6.SubDetailName AS TafzilID6Name\r\n" +
                        "FROM  dbo.AssetCodingSanad AS Acs INNER JOIN\r\n" +
                        "    dbo.AssetAccKind AS aak ON Acs.AssetAccKindCode = aak.AssetAccKindCode INNER JOIN\r\n" +
                        "    dbo.AssetIntroType AS ait ON Acs.AssetIntroTypeCode = ait.AssetIntroTypeCode LEFT OUTER JOIN\r\n" +
                        "    dbo.tblCoding AS Cd ON Acs.GAccId = Cd.GAccID LEFT OUTER JOIN\r\n" +
                        "    dbo.tblSubDetailGroup AS Sdtl4 ON Acs.TafzilID4 = Sdtl4.GSubDetailID LEFT OUTER JOIN\r\n" +
                        "    dbo.tblSubDetailGroup AS Sdtl5 ON Acs.TafzilID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN\r\n" +
                        "    dbo.tblSubDetailGroup AS Sdtl6 ON Acs.TafzilID6 = Sdtl6.GSubDetailID\r\n" +
                        "WHERE [AssetCodingSanadId] = @AssetCodingSanadId";
            ExecuteCommand(sql);

            sql = "CREATE PROCEDURE [dbo].[usp_AssetCodingSanadSelectByData]\r\n" +
                "AS\r\n" +
                "SELECT * FROM [AssetCodingSanad]";
            ExecuteCommand(sql);

            // Returns the same joined columns as the single-row select, filtered by the pair of
            // codes instead of the key. Nothing in the table makes that pair unique, so several
            // rows can come back, for example one per GKindId.
            sql = "ALTER PROCEDURE [dbo].[usp_AssetCodingSanadSelectByData]\r\n" +
                        "(\r\n" +
                        "	@AssetAccKindCode int,\r\n" +
                        "	@AssetIntroTypeCode int\r\n" +
                        ")\r\n" +
                        "AS\r\n" +
                        "SET NOCOUNT ON\r\n" +
                        "SELECT Acs.AssetCodingSanadId, Acs.AssetAccKindCode, Acs.AssetIntroTypeCode, Acs.GKindId, Acs.GAccId, Acs.Tafzil4Kind, Acs.Tafzil5Kind,\r\n" +
                        "	Acs.Tafzil6Kind, Acs.TafzilID4, Acs.TafzilID5, Acs.TafzilID6, AccCode, AccName, aak.AssetAccKindName, ait.AssetIntroTypeName,\r\n" +
                        "    Sdtl4.SubDetailCode AS TafzilID4Code, Sdtl4.SubDetailName AS TafzilID4Name, Sdtl5.SubDetailCode AS TafzilID5Code,\r\n" +
                        "    Sdtl5.SubDetailName AS TafzilID5Name, Sdtl6.SubDetailCode AS TafzilID6Code, Sdtl6.SubDetailName AS TafzilID6Name\r\n" +
                        "FROM  dbo.AssetCodingSanad AS Acs INNER JOIN\r\n" +
                        "    dbo.AssetAccKind AS aak ON Acs.AssetAccKindCode = aak.AssetAccKindCode INNER JOIN\r\n" +
                        "    dbo.AssetIntroType AS ait ON Acs.AssetIntroTypeCode = ait.AssetIntroTypeCode LEFT OUTER JOIN\r\n" +
                        "    dbo.tblCoding AS Cd ON Acs.GAccId = Cd.GAccID LEFT OUTER JOIN\r\n" +
                        "    dbo.tblSubDetailGroup AS Sdtl4 ON Acs.TafzilID4 = Sdtl4.GSubDetailID LEFT OUTER JOIN\r\n" +
                        "    dbo.tblSubDetailGroup AS Sdtl5 ON Acs.TafzilID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN\r\n" +
                        "    dbo.tblSubDetailGroup AS Sdtl6 ON Acs.TafzilID6 = Sdtl6.GSubDetailID\r\n" +
                        "WHERE Acs.AssetAccKindCode = @AssetAccKindCode AND Acs.AssetIntroTypeCode = @AssetIntroTypeCode";
            ExecuteCommand(sql);

            sql = "CREATE PROCEDURE [dbo].[usp_AssetCodingSanadSelectForEntry]\r\n" +
                "AS\r\n" +
                "SELECT * FROM [AssetCodingSanad]";
            ExecuteCommand(sql);

            // Lists every kind of the requested intro type together with its coding row, if any,
            // for the given accounting kind. Kinds come from ChattelsKind when @AssetIntroTypeCode
            // is 1 and from AssetsDivision when it is 2; for any other code #KindTemp is empty and
            // no rows return. Kinds form the left side of the join, so a kind with no coding row
            // still appears. For example, with three chattel kinds of which one has a row for
            // @AssetAccKindCode = 2, the result has three rows, two of them with a NULL
            // AssetCodingSanadId.
            sql = "ALTER PROCEDURE [dbo].[usp_AssetCodingSanadSelectForEntry]\r\n" +
                        "(\r\n" +
                        "	@AssetAccKindCode int,\r\n" +
                        "	@AssetIntroTypeCode int\r\n" +
                        ")\r\n" +
                        "AS\r\n" +
                        "SET NOCOUNT ON\r\n" +
                        "BEGIN\r\n" +
                        "	SELECT GKindId, KindName INTO #KindTemp\r\n" +
                        "	FROM (\r\n" +
                        "		SELECT GAssetsDivisionID AS GKindId, AssetsDivisionName AS KindName, 2 AS AssetIntroTypeCode FROM AssetsDivision\r\n" +
                        "		UNION ALL\r\n" +
                        "		SELECT GChattelsKindID AS GKindId, ChattelsKindName AS KindName, 1 AS AssetIntroTypeCode FROM ChattelsKind) AS KTemp\r\n" +
                        "	WHERE AssetIntroTypeCode = @AssetIntroTypeCode\r\n" +
                        "	SELECT #KindTemp.GKindId, #KindTemp.KindName, AcsT.AssetCodingSanadId, AcsT.AssetAccKindCode, AcsT.AssetIntroTypeCode, AcsT.GAccId,\r\n" +
                        "            AcsT.Tafzil4Kind, AcsT.Tafzil5Kind, AcsT.Tafzil6Kind, AcsT.TafzilID4, AcsT.TafzilID5, AcsT.TafzilID6, AcsT.AccCode, AcsT.AccName,\r\n" +
                        "            AcsT.AssetAccKindName, AcsT.AssetIntroTypeName, AcsT.TafzilID4Code, AcsT.TafzilID4Name, AcsT.TafzilID5Code,\r\n" +
                        "			AcsT.TafzilID5Name, AcsT.TafzilID6Code, AcsT.TafzilID6Name\r\n" +
                        "	FROM #KindTemp LEFT OUTER JOIN (\r\n" +
                        "		SELECT Acs.AssetCodingSanadId, Acs.AssetAccKindCode, Acs.AssetIntroTypeCode, Acs.GKindId, Acs.GAccId, Acs.Tafzil4Kind, Acs.Tafzil5Kind,\r\n" +
                        "			Acs.Tafzil6Kind, Acs.TafzilID4, Acs.TafzilID5, Acs.TafzilID6, AccCode, AccName, aak.AssetAccKindName, ait.AssetIntroTypeName,\r\n" +
                        "			Sdtl4.SubDetailCode AS TafzilID4Code, Sdtl4.SubDetailName AS TafzilID4Name, Sdtl5.SubDetailCode AS TafzilID5Code,\r\n" +
                        "			Sdtl5.SubDetailName AS TafzilID5Name, Sdtl6.SubDetailCode AS TafzilID6Code, Sdtl6.SubDetailName AS TafzilID6Name\r\n" +
                        "		FROM dbo.AssetCodingSanad AS Acs  INNER JOIN\r\n" +
                        "			dbo.AssetAccKind AS aak ON Acs.AssetAccKindCode = aak.AssetAccKindCode INNER JOIN\r\n" +
                        "			dbo.AssetIntroType AS ait ON Acs.AssetIntroTypeCode = ait.AssetIntroTypeCode LEFT OUTER JOIN\r\n" +
                        "			dbo.tblCoding AS Cd ON Acs.GAccId = Cd.GAccID LEFT OUTER JOIN\r\n" +
                        "			dbo.tblSubDetailGroup AS Sdtl4 ON Acs.TafzilID4 = Sdtl4.GSubDetailID LEFT OUTER JOIN\r\n" +
                        "			dbo.tblSubDetailGroup AS Sdtl5 ON Acs.TafzilID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN\r\n" +
                        "			dbo.tblSubDetailGroup AS Sdtl6 ON Acs.TafzilID6 = Sdtl6.GSubDetailID\r\n" +
                        "		WHERE Acs.AssetAccKindCode = @AssetAccKindCode AND Acs.AssetIntroTypeCode = @AssetIntroTypeCode) AS AcsT ON #KindTemp.GKindId = AcsT.GKindId\r\n"+
                        "	DROP TABLE #KindTemp\r\n"+
                        "END";
            // A kind that has two coding rows for the same pair of codes appears twice in the
            // result. The temp table is dropped before the batch ends.
            ExecuteCommand(sql);

            sql = "CREATE PROCEDURE [dbo].[usp_AssetCodingSanadSelectAll]\r\n" +
                "AS\r\n" +
                "SELECT * FROM [AssetCodingSanad]";
            ExecuteCommand(sql);

            // Returns the same joined columns with no filter, so rows are left out only by the two
            // INNER JOINs.
            sql = "ALTER PROCEDURE [dbo].[usp_AssetCodingSanadSelectAll] AS\r\n" +
                        "SET NOCOUNT ON\r\n" +
                        "SELECT Acs.AssetCodingSanadId, Acs.AssetAccKindCode, Acs.AssetIntroTypeCode, Acs.GKindId, Acs.GAccId, Acs.Tafzil4Kind, Acs.Tafzil5Kind,\r\n" +
                        "	Acs.Tafzil6Kind, Acs.TafzilID4, Acs.TafzilID5, Acs.TafzilID6, AccCode, AccName, aak.AssetAccKindName, ait.AssetIntroTypeName,\r\n" +
                        "    Sdtl4.SubDetailCode AS TafzilID4Code, Sdtl4.SubDetailName AS TafzilID4Name, Sdtl5.SubDetailCode AS TafzilID5Code,\r\n" +
                        "    Sdtl5.SubDetailName AS TafzilID5Name, Sdtl6.SubDetailCode AS TafzilID6Code, Sdtl6.SubDetailName AS TafzilID6Name\r\n" +
                        "FROM  dbo.AssetCodingSanad AS Acs INNER JOIN\r\n" +
                        "    dbo.AssetAccKind AS aak ON Acs.AssetAccKindCode = aak.AssetAccKindCode INNER JOIN\r\n" +
                        "    dbo.AssetIntroType AS ait ON Acs.AssetIntroTypeCode = ait.AssetIntroTypeCode LEFT OUTER JOIN\r\n" +
                        "    dbo.tblCoding AS Cd ON Acs.GAccId = Cd.GAccID LEFT OUTER JOIN\r\n" +
                        "    dbo.tblSubDetailGroup AS Sdtl4 ON Acs.TafzilID4 = Sdtl4.GSubDetailID LEFT OUTER JOIN\r\n" +
                        "    dbo.tblSubDetailGroup AS Sdtl5 ON Acs.TafzilID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN\r\n" +
                        "    dbo.tblSubDetailGroup AS Sdtl6 ON Acs.TafzilID6 = Sdtl6.GSubDetailID";
            ExecuteCommand(sql);

            sql = "CREATE PROCEDURE [dbo].[usp_AssetCodingSanadUpdate]\r\n" +
                "AS\r\n" +
                "SELECT * FROM [AssetCodingSanad]";
            ExecuteCommand(sql);

            // Overwrites every column of the row with the given key, so callers must pass the
            // current value of each field they do not mean to change. A key that matches no row
            // changes nothing and raises no error.
            sql = "ALTER PROCEDURE [dbo].[usp_AssetCodingSanadUpdate]\r\n" +
                        "(\r\n" +
                        "	@AssetCodingSanadId uniqueidentifier,\r\n" +
                        "	@AssetAccKindCode int,\r\n" +
                        "	@AssetIntroTypeCode int,\r\n" +
                        "    @GKindId uniqueidentifier,\r\n" +
                        "	@GAccId uniqueidentifier,\r\n" +
                        "	@Tafzil4Kind int,\r\n" +
                        "	@Tafzil5Kind int,\r\n" +
                        "	@Tafzil6Kind int,\r\n" +
                        "	@TafzilID4 uniqueidentifier,\r\n" +
                        "	@TafzilID5 uniqueidentifier,\r\n" +
                        "	@TafzilID6 uniqueidentifier\r\n" +
                        ")\r\n" +
                        "AS\r\n" +
                        "SET NOCOUNT ON\r\n" +
                        "UPDATE\r\n" +
                        "	[AssetCodingSanad]\r\n" +
                        "SET\r\n" +
                        "	[AssetAccKindCode] = @AssetAccKindCode,\r\n" +
                        "	[AssetIntroTypeCode] = @AssetIntroTypeCode,\r\n" +
                        "	[GKindId] = @GKindId,\r\n" +
                        "	[GAccId] = @GAccId,\r\n" +
                        "	[Tafzil4Kind] = @Tafzil4Kind,\r\n" +
                        "	[Tafzil5Kind] = @Tafzil5Kind,\r\n" +
                        "	[Tafzil6Kind] = @Tafzil6Kind,\r\n" +
                        "	[TafzilID4] = @TafzilID4,\r\n" +
                        "	[TafzilID5] = @TafzilID5,\r\n" +
                        "	[TafzilID6] = @TafzilID6\r\n" +
                        "WHERE\r\n" +
                        "	[AssetCodingSanadId] = @AssetCodingSanadId";
            ExecuteCommand(sql);

            // This procedure is created only, never altered. If it already exists, the statement
            // is rejected and the existing body stays.
            sql = "CREATE PROCEDURE [dbo].[usp_AssetCodingSanadDelete]\r\n" +
                        "(\r\n" +
                        "	@AssetCodingSanadId uniqueidentifier\r\n" +
                        ")\r\n" +
                        "AS\r\n" +
                        "SET NOCOUNT ON\r\n" +
                        "DELETE FROM\r\n" +
                        "	[AssetCodingSanad]\r\n" +
                        "WHERE\r\n" +
                        "	[AssetCodingSanadId] = @AssetCodingSanadId";
            ExecuteCommand(sql);
        }
        #endregion

        #region تعریف نوع فعالیت های حسابداری
        /// <summary>
        /// Creates the lookup table of accounting kind codes that the AssetCodingSanad select
        /// procedures inner-join, then seeds it with codes 1 to 8 and afterwards code 9.
        /// </summary>
        private void AssetAccKind()
        {
            string sql = "CREATE TABLE [dbo].[AssetAccKind](\r\n" +
                        "	[AssetAccKindCode] [int] NOT NULL,\r\n" +
                        "	[AssetAccKindName] [nvarchar](100) NOT NULL,\r\n" +
                        " CONSTRAINT [PK_AssetAccKind] PRIMARY KEY CLUSTERED\r\n" +
                        "(\r\n" +
                        "	[AssetAccKindCode] ASC\r\n" +
                        ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                        ") ON [PRIMARY]";
            ExecuteCommand(sql);

            // The eight inserts run as one batch. On a table that already holds these codes, each
            // insert hits the primary key and the existing rows keep their current names.
            sql = "INSERT INTO [dbo].[AssetAccKind] ([AssetAccKindCode], [AssetAccKindName]) VALUES (1, N'خرید دارائی')\r\n" +
                        "INSERT INTO [dbo].[AssetAccKind] ([AssetAccKindCode], [AssetAccKindName]) VALUES (2, N'استهلاک')\r\n" +
                        "INSERT INTO [dbo].[AssetAccKind] ([AssetAccKindCode], [AssetAccKindName]) VALUES (3, N'ذخیره استهلاک')\r\n" +
                        "INSERT INTO [dbo].[AssetAccKind] ([AssetAccKindCode], [AssetAccKindName]) VALUES (4, N'بیمه')\r\n" +
                        "INSERT INTO [dbo].[AssetAccKind] ([AssetAccKindCode], [AssetAccKindName]) VALUES (5, N'تعمیرات اساسی')\r\n" +
                        "INSERT INTO [dbo].[AssetAccKind] ([AssetAccKindCode], [AssetAccKindName]) VALUES (6, N'اختتام')\r\n" +
                        "INSERT INTO [dbo].[AssetAccKind] ([AssetAccKindCode], [AssetAccKindName]) VALUES (7, N'فروش')\r\n" +
                        "INSERT INTO [dbo].[AssetAccKind] ([AssetAccKindCode], [AssetAccKindName]) VALUES (8, N'تعدیلات استهلاک')";
            ExecuteCommand(sql);

            // Code 9 is inserted on its own so it is still added where codes 1 to 8 were seeded
            // earlier. The UPDATE after it sets the name whether this insert succeeded or the row
            // was already there.
            sql = "INSERT INTO [dbo].[AssetAccKind] ([AssetAccKindCode], [AssetAccKindName]) VALUES (9, N'مالیات ارزش افزوده خرید')";
            ExecuteCommand(sql);

            sql = "UPDATE [dbo].[AssetAccKind] SET [AssetAccKindName] = N'مالیات ارزش افزوده خرید' WHERE [AssetAccKindCode] = 9";
            ExecuteCommand(sql);

            // Only code 10 is removed; any other code outside 1 to 9 is left as it is.
            sql = "DELETE FROM [dbo].[AssetAccKind] WHERE [AssetAccKindCode] = 10";
            ExecuteCommand(sql);
        }
        #endregion

        #region تعریف نوع مشخصات مورد نظر کدینگ
        /// <summary>
        /// Creates the intro type lookup table that the AssetCodingSanad select procedures
        /// inner-join, then seeds codes 1 to 4. Of these, only codes 1 and 2 have a kind source in
        /// usp_AssetCodingSanadSelectForEntry.
        /// </summary>
        private void AssetIntroType()
        {
            string sql = "CREATE TABLE [dbo].[AssetIntroType](\r\n" +
                        "	[AssetIntroTypeCode] [int] NOT NULL,\r\n" +
                        "	[AssetIntroTypeName] [nvarchar](50) NOT NULL,\r\n" +
                        " CONSTRAINT [PK_AssetIntroType] PRIMARY KEY CLUSTERED\r\n" +
                        "(\r\n" +
                        "	[AssetIntroTypeCode] ASC\r\n" +
                        ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                        ") ON [PRIMARY]";
            ExecuteCommand(sql);

            // As with AssetAccKind, running these inserts again hits the primary key, and the
            // existing names stay as they are.
            sql = "INSERT INTO [dbo].[AssetIntroType] ([AssetIntroTypeCode], [AssetIntroTypeName]) VALUES (1, N'گروه / نوع اموال')\r\n" +
                        "INSERT INTO [dbo].[AssetIntroType] ([AssetIntroTypeCode], [AssetIntroTypeName]) VALUES (2, N'طبقه')\r\n" +
                        "INSERT INTO [dbo].[AssetIntroType] ([AssetIntroTypeCode], [AssetIntroTypeName]) VALUES (3, N'زیر طبقه')\r\n" +
                        "INSERT INTO [dbo].[AssetIntroType] ([AssetIntroTypeCode], [AssetIntroTypeName]) VALUES (4, N'پلاک دارائی')";
            ExecuteCommand(sql);
        }
        #endregion
    }
}
