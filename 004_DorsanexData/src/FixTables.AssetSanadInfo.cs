/*
 * Upgrades the fixed-asset schema in place by sending T-SQL batches one at a time through
 * ExecuteCommand. Its boolean result is read only once, to decide whether the old AssetCodingSanad
 * table must be dropped. Relation_orderStockItem_ChattelsInfo moves the order-to-chattel link onto
 * uniqueidentifier columns and repoints the selection procedure at them. AssetAccKind and
 * AssetIntroType create and seed the lookup tables that every AssetCodingSanad read procedure
 * inner-joins on, so coding rows only come back when matching lookup rows exist. Procedures are
 * laid down as a CREATE stub followed by an ALTER carrying the real body, so each step can run
 * again against a database that already has them.
 */
using System.Data;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Reshapes the link table between order stock items and chattels, then rewrites the
        /// procedure that lists order items not yet linked.
        /// </summary>
        private void Relation_orderStockItem_ChattelsInfo()
        {
            // Both new columns are nullable so they can be added to a table that already holds
            // rows; the next statement fills them from the old keys.
            string sqlStatement = "ALTER TABLE dbo.Relation_orderStockItem_ChattelsInfo ADD\r\n" +
                "	GOrderStockItemsID uniqueidentifier NULL,\r\n" +
                "	GChattelsID uniqueidentifier NULL";
            ExecuteCommand(sqlStatement);

            // Each existing link takes its order item's and chattel's uniqueidentifier from the
            // old key columns before those are dropped (a link already set is kept).
            sqlStatement = "UPDATE dbo.Relation_orderStockItem_ChattelsInfo SET\r\n" +
                "	GOrderStockItemsID = ISNULL(GOrderStockItemsID, (SELECT I.GOrderStockItemsID FROM dbo.tblOrderStockItems AS I WHERE I.OrderStockItemsID = Relation_orderStockItem_ChattelsInfo.OrderStockItemsID)),\r\n" +
                "	GChattelsID = ISNULL(GChattelsID, (SELECT C.GChattelsID FROM dbo.ChattelsInfo AS C WHERE C.ChattelsID = Relation_orderStockItem_ChattelsInfo.ChattelsID))";
            ExecuteCommand(sqlStatement);

            //https://docs.microsoft.com/en-us/sql/t-sql/statements/alter-table-transact-sql?view=sql-server-2017#limitations-and-restrictions
            sqlStatement = "ALTER TABLE dbo.Relation_orderStockItem_ChattelsInfo DROP COLUMN OrderStockItemsID, ChattelsID";
            ExecuteCommand(sqlStatement);

            // Returns the items of stock orders of the given OrderKindCode whose
            // GOrderStockItemsId is not yet in the link table. Because the filter is NOT IN over a
            // subquery, the subquery skips NULL GOrderStockItemsID values: one NULL there would make
            // the condition unknown for every item, and the procedure would return nothing.
            sqlStatement = "ALTER PROCEDURE [dbo].[usp_AssetsCreatedOfOperationSelectAll]\r\n" +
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
            // This must run after the ADD above, since SQL Server checks the column names of
            // existing tables when it compiles the ALTER PROCEDURE, and the body reads
            // GOrderStockItemsID.
            ExecuteCommand(sqlStatement);
        }

        //**********************2: AssetSanad Info ***************************
        private void AssetSanadInfo()
        {
            // Probes for the GKindId column. A false result means the table is missing or still
            // has a layout without that column, and only then is it dropped and rebuilt.
            string sqlStatement = "SELECT GKindId FROM [AssetCodingSanad]";
            // When the probe succeeds the drop is skipped and the CREATE TABLE and default batches
            // below are rejected by SQL Server as duplicates, so existing coding rows survive a
            // rerun.
            if (!ExecuteCommand(sqlStatement))
            {
                #region DropTable
                // These constraint names must match the ones added in the DefaultValue region;
                // renaming one means changing both places.
                sqlStatement = "ALTER TABLE [dbo].[AssetCodingSanad] DROP CONSTRAINT [DF_AssetCodingSanad_Tafzil6Kind]\r\n" +
                    "ALTER TABLE [dbo].[AssetCodingSanad] DROP CONSTRAINT [DF_AssetCodingSanad_Tafzil5Kind]\r\n" +
                    "ALTER TABLE [dbo].[AssetCodingSanad] DROP CONSTRAINT [DF_AssetCodingSanad_Tafzil4Kind]\r\n" +
                    "ALTER TABLE [dbo].[AssetCodingSanad] DROP CONSTRAINT [DF_AssetCodingSanad_AssetSanadInfoId]\r\n" +
                    "DROP TABLE [dbo].[AssetCodingSanad]";
                ExecuteCommand(sqlStatement);
                #endregion
            }

            // Each row maps an accounting kind (AssetAccKindCode) and an intro type
            // (AssetIntroTypeCode) for one kind record (GKindId) to a ledger account (GAccId) and
            // up to three sub-ledger details (TafzilID4 to TafzilID6). The table defines no unique
            // constraint on that combination, so duplicate mappings are possible.
            sqlStatement = "CREATE TABLE [dbo].[AssetCodingSanad]\r\n" +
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
            ExecuteCommand(sqlStatement);

            #region DefaultValue
            // The newid() default gives a key to rows inserted without one. The Tafzil kinds
            // default to 0. The insert procedure always supplies every column, so these defaults
            // only apply to other inserts.
            sqlStatement = "ALTER TABLE [dbo].[AssetCodingSanad] ADD  CONSTRAINT [DF_AssetCodingSanad_AssetSanadInfoId]  DEFAULT (newid()) FOR [AssetCodingSanadId]\r\n" +
                "ALTER TABLE [dbo].[AssetCodingSanad] ADD  CONSTRAINT [DF_AssetCodingSanad_Tafzil4Kind]  DEFAULT ((0)) FOR [Tafzil4Kind]\r\n" +
                "ALTER TABLE [dbo].[AssetCodingSanad] ADD  CONSTRAINT [DF_AssetCodingSanad_Tafzil5Kind]  DEFAULT ((0)) FOR [Tafzil5Kind]\r\n" +
                "ALTER TABLE [dbo].[AssetCodingSanad] ADD  CONSTRAINT [DF_AssetCodingSanad_Tafzil6Kind]  DEFAULT ((0)) FOR [Tafzil6Kind]";
            ExecuteCommand(sqlStatement);
            #endregion

            #region usp_AssetCodingSanadInsert
            // Creates a placeholder body so the ALTER below succeeds on a fresh database. When the
            // procedure already exists, this CREATE fails and the ALTER replaces the old body.
            sqlStatement = "CREATE PROCEDURE [dbo].[usp_AssetCodingSanadInsert]\r\n" +
            "AS\r\n" +
            "SELECT * FROM [AssetCodingSanad]";
            ExecuteCommand(sqlStatement);

            // Generates the key inside the procedure and returns it as a one-row result set named
            // AssetCodingSanadId, so callers read the new id from the result rather than from an
            // output parameter. SET NOCOUNT ON keeps the insert's row-count message out of the
            // reply.
            sqlStatement = "ALTER PROCEDURE [dbo].[usp_AssetCodingSanadInsert]\r\n" +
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
            ExecuteCommand(sqlStatement);
            #endregion

            #region usp_AssetCodingSanadSelect
            // Same stub-then-ALTER pattern as the insert procedure.
            sqlStatement = "CREATE PROCEDURE [dbo].[usp_AssetCodingSanadSelect]\r\n" +
            "AS\r\n" +
            "SELECT * FROM [AssetCodingSanad]";
            ExecuteCommand(sqlStatement);

            // Returns one mapping by key, enriched with kind names, account code and name, and the
            // code and name of each sub-ledger detail. Inner joins drop the row if its
            // AssetAccKindCode or AssetIntroTypeCode has no lookup row. Left joins keep it when
            // GAccId or a TafzilID is NULL or unmatched, with NULL in the matching code and name
            // columns.
            sqlStatement = "ALTER PROCEDURE [dbo].[usp_AssetCodingSanadSelect]\r\n" +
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
            ExecuteCommand(sqlStatement);
            #endregion

            #region usp_AssetCodingSanadSelectByData
            // Same stub-then-ALTER pattern.
            sqlStatement = "CREATE PROCEDURE [dbo].[usp_AssetCodingSanadSelectByData]\r\n" +
            "AS\r\n" +
            "SELECT * FROM [AssetCodingSanad]";
            ExecuteCommand(sqlStatement);

            // Returns every mapping for one accounting-kind and intro-type pair, with the same
            // joins and columns as the single-row select. For example, kind 2 with intro type 1
            // returns one row per stored mapping for that pair, whatever GKindId it carries.
            sqlStatement = "ALTER PROCEDURE [dbo].[usp_AssetCodingSanadSelectByData]\r\n" +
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
            ExecuteCommand(sqlStatement);
            #endregion

            #region usp_AssetCodingSanadSelectForEntry
            // Same stub-then-ALTER pattern.
            sqlStatement = "CREATE PROCEDURE [dbo].[usp_AssetCodingSanadSelectForEntry]\r\n" +
            "AS\r\n" +
            "SELECT * FROM [AssetCodingSanad]";
            ExecuteCommand(sqlStatement);

            // Builds the full list of kinds for the intro type, then attaches any mapping that
            // exists for them. Intro type 1 draws its kinds from ChattelsKind and 2 from
            // AssetsDivision; any other code leaves #KindTemp empty and the result empty. The left
            // join keeps kinds with no mapping: with @AssetIntroTypeCode = 1 and @AssetAccKindCode
            // = 2, a chattel kind that has no mapping comes back once with NULL AssetCodingSanadId
            // and account columns, ready to be filled in. A kind with two mappings for the pair
            // comes back twice. The temp table is dropped explicitly before the procedure ends.
            sqlStatement = "ALTER PROCEDURE [dbo].[usp_AssetCodingSanadSelectForEntry]\r\n" +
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
            "		WHERE Acs.AssetAccKindCode = @AssetAccKindCode AND Acs.AssetIntroTypeCode = @AssetIntroTypeCode) AS AcsT ON #KindTemp.GKindId = AcsT.GKindId\r\n" +
            "	DROP TABLE #KindTemp\r\n" +
            "END";
            ExecuteCommand(sqlStatement);
            #endregion

            #region usp_AssetCodingSanadSelectAll
            // Same stub-then-ALTER pattern.
            sqlStatement = "CREATE PROCEDURE [dbo].[usp_AssetCodingSanadSelectAll]\r\n" +
            "AS\r\n" +
            "SELECT * FROM [AssetCodingSanad]";
            ExecuteCommand(sqlStatement);

            // The unfiltered form of the enriched select: no WHERE clause, so it lists every
            // mapping that passes the two inner joins.
            sqlStatement = "ALTER PROCEDURE [dbo].[usp_AssetCodingSanadSelectAll] AS\r\n" +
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
            ExecuteCommand(sqlStatement);
            #endregion

            #region usp_AssetCodingSanadUpdate
            // Same stub-then-ALTER pattern.
            sqlStatement = "CREATE PROCEDURE [dbo].[usp_AssetCodingSanadUpdate]\r\n" +
            "AS\r\n" +
            "SELECT * FROM [AssetCodingSanad]";
            ExecuteCommand(sqlStatement);

            // Overwrites every column of one mapping by key, so callers must pass the current
            // values of fields they do not mean to change. An unknown key updates no rows and
            // raises no error.
            sqlStatement = "ALTER PROCEDURE [dbo].[usp_AssetCodingSanadUpdate]\r\n" +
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
            ExecuteCommand(sqlStatement);
            #endregion

            #region usp_AssetCodingSanadDelete
            // Created directly with its real body and never altered. On a database that already
            // has this procedure, the CREATE is rejected and the existing body stays in place.
            sqlStatement = "CREATE PROCEDURE [dbo].[usp_AssetCodingSanadDelete]\r\n" +
            "(\r\n" +
            "	@AssetCodingSanadId uniqueidentifier\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "DELETE FROM\r\n" +
            "	[AssetCodingSanad]\r\n" +
            "WHERE\r\n" +
            "	[AssetCodingSanadId] = @AssetCodingSanadId";
            ExecuteCommand(sqlStatement);
            #endregion
        }

        //*************************3: AssetAccKind ***************************
        private void AssetAccKind()
        {
            // Lookup table of accounting kinds, keyed by a caller-chosen integer code rather than
            // an identity.
            string sqlStatement = "CREATE TABLE [dbo].[AssetAccKind](\r\n" +
            "	[AssetAccKindCode] [int] NOT NULL,\r\n" +
            "	[AssetAccKindName] [nvarchar](100) NOT NULL,\r\n" +
            " CONSTRAINT [PK_AssetAccKind] PRIMARY KEY CLUSTERED\r\n" +
            "(\r\n" +
            "	[AssetAccKindCode] ASC\r\n" +
            ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
            ") ON [PRIMARY]";
            ExecuteCommand(sqlStatement);

            // Seeds codes 1 to 8 in one batch. On a rerun, each INSERT hits the primary key on its
            // own; SQL Server ends only that statement, so the rest of the batch still runs.
            sqlStatement = "INSERT INTO [dbo].[AssetAccKind] ([AssetAccKindCode], [AssetAccKindName]) VALUES (1, N'خرید دارائی')\r\n" +
            "INSERT INTO [dbo].[AssetAccKind] ([AssetAccKindCode], [AssetAccKindName]) VALUES (2, N'استهلاک')\r\n" +
            "INSERT INTO [dbo].[AssetAccKind] ([AssetAccKindCode], [AssetAccKindName]) VALUES (3, N'ذخیره استهلاک')\r\n" +
            "INSERT INTO [dbo].[AssetAccKind] ([AssetAccKindCode], [AssetAccKindName]) VALUES (4, N'بیمه')\r\n" +
            "INSERT INTO [dbo].[AssetAccKind] ([AssetAccKindCode], [AssetAccKindName]) VALUES (5, N'تعمیرات اساسی')\r\n" +
            "INSERT INTO [dbo].[AssetAccKind] ([AssetAccKindCode], [AssetAccKindName]) VALUES (6, N'اختتام')\r\n" +
            "INSERT INTO [dbo].[AssetAccKind] ([AssetAccKindCode], [AssetAccKindName]) VALUES (7, N'فروش')\r\n" +
            "INSERT INTO [dbo].[AssetAccKind] ([AssetAccKindCode], [AssetAccKindName]) VALUES (8, N'تعدیلات استهلاک')";
            ExecuteCommand(sqlStatement);

            //---VAT tax for purchase of asset---
            sqlStatement = "INSERT INTO [dbo].[AssetAccKind] ([AssetAccKindCode], [AssetAccKindName]) VALUES (9, N'مالیات ارزش افزوده خرید')";
            // Code 9 is added on its own, so databases seeded with only codes 1 to 8 still get it.
            ExecuteCommand(sqlStatement);

            // Reasserts the name of code 9. If the INSERT above was rejected because the row
            // already existed, the row still ends up with this text.
            sqlStatement = "UPDATE [dbo].[AssetAccKind] SET [AssetAccKindName] = N'مالیات ارزش افزوده خرید' WHERE [AssetAccKindCode] = 9";
            ExecuteCommand(sqlStatement);

            #region Test Rule
            // Removes code 10 wherever it exists. The AssetCodingSanad read procedures inner-join
            // on this table, so mappings that still carry code 10 stop appearing in their results.
            sqlStatement = "DELETE FROM [dbo].[AssetAccKind] WHERE [AssetAccKindCode] = 10";
            ExecuteCommand(sqlStatement);
            #endregion
        }

        //*************************4: AssetIntroType ***************************
        private void AssetIntroType()
        {
            // Lookup table of intro types, keyed by caller-chosen integer codes.
            // AssetIntroTypeCode in AssetCodingSanad is matched against these codes by inner
            // joins.
            string sqlStatement = "CREATE TABLE [dbo].[AssetIntroType](\r\n" +
            "	[AssetIntroTypeCode] [int] NOT NULL,\r\n" +
            "	[AssetIntroTypeName] [nvarchar](50) NOT NULL,\r\n" +
            " CONSTRAINT [PK_AssetIntroType] PRIMARY KEY CLUSTERED\r\n" +
            "(\r\n" +
            "	[AssetIntroTypeCode] ASC\r\n" +
            ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
            ") ON [PRIMARY]";
            ExecuteCommand(sqlStatement);

            // Codes 1 and 2 are the ones usp_AssetCodingSanadSelectForEntry maps to ChattelsKind
            // and AssetsDivision. Codes 3 and 4 exist here, but that procedure returns no kinds
            // for them.
            sqlStatement = "INSERT INTO [dbo].[AssetIntroType] ([AssetIntroTypeCode], [AssetIntroTypeName]) VALUES (1, N'گروه / نوع اموال')\r\n" +
            "INSERT INTO [dbo].[AssetIntroType] ([AssetIntroTypeCode], [AssetIntroTypeName]) VALUES (2, N'طبقه')\r\n" +
            "INSERT INTO [dbo].[AssetIntroType] ([AssetIntroTypeCode], [AssetIntroTypeName]) VALUES (3, N'زیر طبقه')\r\n" +
            "INSERT INTO [dbo].[AssetIntroType] ([AssetIntroTypeCode], [AssetIntroTypeName]) VALUES (4, N'پلاک دارائی')";
            ExecuteCommand(sqlStatement);
        }
    }
}
