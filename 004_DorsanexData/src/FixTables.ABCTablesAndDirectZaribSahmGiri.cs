/*
 * Builds a set of SQL Server tables, views and stored procedures by sending one statement at a
 * time through ExecuteCommand, a helper of this partial class. CreateAbcTables makes the lookup
 * and coding tables, seeds two code tables, and defines views that join them.
 * ABCDirectZaribSahmGiri makes one more table with insert, select, update and delete procedures
 * and a view over it. Later statements depend on earlier ones: the views name tables and added
 * columns that must already exist, and the second method's view reads tables from the first. So
 * CreateAbcTables has to run first.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs each DDL step in order. Each CREATE TABLE is followed by its own ALTER TABLE
        /// statements, which add the newid() default on the GUID key and any extra columns. Because
        /// the views and the procedure near the end reference these tables and columns, moving a
        /// step earlier than the objects it names would make that statement fail.
        /// </summary>
        private void CreateAbcTables()
        {
            string sql = @"CREATE TABLE [dbo].[ABCAccGroup]
(
	[GAccGroupID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[AccGroupCode] [nvarchar](50) NOT NULL,
	[AccGroupName] [nvarchar](50) NOT NULL,
    CONSTRAINT [PK_ABCAccGroup] PRIMARY KEY CLUSTERED
(
	[GAccGroupID] ASC
) ON [PRIMARY]
) ON [PRIMARY] ";
            // ExecuteCommand runs each statement as its own batch. A new key default is added only
            // after the table it targets has been created.
            ExecuteCommand(sql);

            // With this default, an insert that leaves out GAccGroupID still gets a fresh GUID, so
            // the NOT NULL primary key is filled.
            sql = @"ALTER TABLE [dbo].[ABCAccGroup] ADD  CONSTRAINT [DF_ABCAccGroup_GAccGroupID]  DEFAULT (newid()) FOR [GAccGroupID] ";
            ExecuteCommand(sql);

            sql = @"CREATE TABLE [dbo].[ABCAccKind]
(
	[GAccKindID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[AccKindCode] [nvarchar](50) NOT NULL,
	[AccKindName] [nvarchar](50) NOT NULL,
	[CostKindCode] [int] NOT NULL,
    CONSTRAINT [PK_ABCAccKind] PRIMARY KEY CLUSTERED
(
	[GAccKindID] ASC
) ON [PRIMARY]
) ON [PRIMARY] ";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[ABCAccKind] ADD  CONSTRAINT [DF_ABCAccKind_GAccKindID]  DEFAULT (newid()) FOR [GAccKindID] ";
            ExecuteCommand(sql);

            // Adds DataResourceCode after the table exists. View_ABCAccKind below joins on this
            // column, so this step must come before that view is defined.
            sql = @"ALTER TABLE [dbo].[ABCAccKind] ADD  DataResourceCode int ";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.ABCAccKind ADD GDoreMaliID uniqueidentifier NULL";
            ExecuteCommand(sql);

            sql = @"CREATE TABLE [dbo].[ABCCBGroup]
(
    [GCBGroupID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
    [GCGroupCode] [nvarchar](50) NOT NULL,
    [CBGroupName] [nvarchar](200) NOT NULL,
    CONSTRAINT [PK_GCBGroup] PRIMARY KEY CLUSTERED
(
[GCBGroupID] ASC
) ON [PRIMARY]
) ON [PRIMARY] ";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[ABCCBGroup] ADD  CONSTRAINT [DF_GCBGroup_GCBGroupID]  DEFAULT (newid()) FOR [GCBGroupID] ";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.ABCCBGroup ADD GDoreMaliID uniqueidentifier NULL";
            ExecuteCommand(sql);

            sql = @"CREATE TABLE [dbo].[ABCProjectGroup]
(
    [ProjectGroupId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
    [ProjectGroupCode] [nvarchar](50) NOT NULL,
    [ProjectGroupName] [nvarchar](200) NOT NULL,
    CONSTRAINT [PK_ABCProjectGroup] PRIMARY KEY CLUSTERED
(
[ProjectGroupId] ASC
) ON [PRIMARY]
) ON [PRIMARY] ";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[ABCProjectGroup] ADD  CONSTRAINT [DF_ProjectGroup_ProjectGroupId]  DEFAULT (newid()) FOR [ProjectGroupId] ";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.ABCProjectGroup ADD GDoreMaliID uniqueidentifier NULL";
            ExecuteCommand(sql);

            sql = @"CREATE TABLE [dbo].[ABCDoreMali]
(
	[GDoreMaliID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[DoreMaliCode] [nvarchar](50) NOT NULL,
	[DoreMaliName] [nvarchar](50) NOT NULL,
	[FromDate] [nchar](10) NOT NULL,
	[ToDate] [nchar](10) NOT NULL,
    CONSTRAINT [PK_DoreMali] PRIMARY KEY CLUSTERED
(
	[GDoreMaliID] ASC
) ON [PRIMARY]
) ON [PRIMARY] ";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[ABCDoreMali] ADD  CONSTRAINT [DF_DoreMali_GDoreMaliID]  DEFAULT (newid()) FOR [GDoreMaliID] ";
            ExecuteCommand(sql);

            // Both new bit columns are NOT NULL with a default of 1. Rows that already exist are
            // filled with 1 when the columns are added, and new rows that omit the columns get 1
            // as well.
            sql = @"ALTER TABLE dbo.ABCDoreMali ADD
	IsActive bit NOT NULL CONSTRAINT DF_ABCDoreMali_IsActive DEFAULT CAST(1 AS bit),
	IsJari bit NOT NULL CONSTRAINT DF_ABCDoreMali_IsJari DEFAULT CAST(1 AS bit)";
            ExecuteCommand(sql);

            sql = @"CREATE TABLE [dbo].[ABCTashimKind]
(
	[GTashimKindID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[TashimKindCode] [nvarchar](50) NOT NULL,
	[TashimKindName] [nvarchar](50) NOT NULL,
    CONSTRAINT [PK_ABCTashimKind] PRIMARY KEY CLUSTERED
(
	[GTashimKindID] ASC
) ON [PRIMARY]
) ON [PRIMARY] ";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[ABCTashimKind] ADD  CONSTRAINT [DF_ABCTashimKind_GTashimKindID]  DEFAULT (newid()) FOR [GTashimKindID] ";
            ExecuteCommand(sql);

            sql = @"CREATE TABLE [dbo].[ABCTashimMabna]
(
	[GTashimMabnaID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[TashimMabnaCode] [nvarchar](50) NOT NULL,
	[TashimMabnaName] [nvarchar](50) NOT NULL,
	[TashimPlaceCode] [int] NOT NULL,
    CONSTRAINT [PK_ABCTashimMabna] PRIMARY KEY CLUSTERED
(
	[GTashimMabnaID] ASC
) ON [PRIMARY]
) ON [PRIMARY] ";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[ABCTashimMabna] ADD  CONSTRAINT [DF_ABCTashimMabna_GTashimMabnaID]  DEFAULT (newid()) FOR [GTashimMabnaID] ";
            ExecuteCommand(sql);

            // Executable and ExecuteCode default to 0. View_ABCTashimMabna and
            // View_ABCDirectZaribSahmGiri both select these two columns, so they must exist before
            // those views are defined.
            sql = @"ALTER TABLE dbo.ABCTashimMabna ADD
	Executable bit NOT NULL CONSTRAINT DF_ABCTashimMabna_Executable DEFAULT 0,
	ExecuteCode int NOT NULL CONSTRAINT DF_ABCTashimMabna_ExecuteCode DEFAULT 0";
            ExecuteCommand(sql);


            // This table and ABCCostKind have no primary key. Duplicate codes are kept out only by
            // the existence checks placed before each seed insert.
            sql = @"CREATE TABLE [dbo].[ABCDataResource](
	                            [DataResourceCode] [int] NOT NULL,
	                            [DataResourceTitle] [nvarchar](50) NOT NULL) ON [PRIMARY] ";
            ExecuteCommand(sql);

            // The seed row is inserted only when code 1 is missing, so running this statement
            // again adds no duplicate.
            sql = @"if Not Exists (Select Top 1 1 From [ABCDataResource] Where DataResourceCode = 1)
                            INSERT INTO [ABCDataResource] (DataResourceCode, DataResourceTitle) Values (1, N'دریافت از حسابداری') ";
            ExecuteCommand(sql);
            sql = @"CREATE TABLE [dbo].[ABCCostKind](
	                            [CostKindCode] [int] NOT NULL,
	                            [CostKindTitle] [nvarchar](50) NOT NULL) ON [PRIMARY] ";
            ExecuteCommand(sql);
            // Seeds cost kind codes 1 and 2, each guarded separately. A rerun skips whichever code
            // is already present.
            sql = @"if Not Exists (Select Top 1 1 From [ABCCostKind] Where CostKindCode = 1)
                            Insert Into [ABCCostKind] (CostKindCode, CostKindTitle) Values (1, N'دستمزد مستقیم') ";
            ExecuteCommand(sql);
            sql = @"if Not Exists (Select Top 1 1 From [ABCCostKind] Where CostKindCode = 2)
                            Insert Into [ABCCostKind] (CostKindCode, CostKindTitle) Values (2, N'هزینه سربار') ";
            ExecuteCommand(sql);

            // CREATE VIEW must be the only statement in its batch. This placeholder makes sure the
            // view exists, so the ALTER VIEW that follows, which sets the real definition, has an
            // object to replace.
            sql = @"Create View View_ABCAccKind AS Select 1 AS Id ";
            ExecuteCommand(sql);

            // Both joins are inner joins. An ABCAccKind row appears in this view only if its
            // CostKindCode matches an ABCCostKind row and its DataResourceCode matches an
            // ABCDataResource row. For example, a kind with CostKindCode 3 is left out, because
            // only codes 1 and 2 are seeded.
            sql = @"ALTER VIEW [dbo].[View_ABCAccKind]
AS
SELECT dbo.ABCAccKind.* , dbo.ABCCostKind.CostKindTitle, dbo.ABCDataResource.DataResourceTitle
FROM   dbo.ABCCostKind INNER JOIN
       dbo.ABCAccKind ON dbo.ABCCostKind.CostKindCode = dbo.ABCAccKind.CostKindCode INNER JOIN
       dbo.ABCDataResource ON dbo.ABCAccKind.DataResourceCode = dbo.ABCDataResource.DataResourceCode";
            ExecuteCommand(sql);

            sql = @"CREATE TABLE [dbo].[ABCTashimPlace](
	[TashimPlaceCode] [int] NOT NULL,
	[TashimPlaceTitle] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_ABCTashimPlace] PRIMARY KEY CLUSTERED
(
	[TashimPlaceCode] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            // Uses the same placeholder-then-ALTER pattern as View_ABCAccKind. Its ALTER relies on
            // ABCTashimPlace, which is created just above.
            sql = @"CREATE VIEW [dbo].[View_ABCTashimMabna] AS Select 1 AS Id";
            ExecuteCommand(sql);

            // The inner join on TashimPlaceCode drops any basis row whose place code has no row in
            // ABCTashimPlace. This method seeds no rows into ABCTashimPlace.
            sql = @"ALTER VIEW [dbo].[View_ABCTashimMabna]
AS
SELECT tm.GTashimMabnaID, tm.TashimMabnaCode, tm.TashimMabnaName, tm.TashimPlaceCode, Atp.TashimPlaceTitle, tm.Executable, tm.ExecuteCode
FROM   dbo.ABCTashimPlace AS Atp INNER JOIN dbo.ABCTashimMabna AS tm ON Atp.TashimPlaceCode = tm.TashimPlaceCode";
            ExecuteCommand(sql);

            // All six GUID columns are NOT NULL, and this table has no newid() default. Callers
            // must therefore supply every ID, including the key.
            sql =
                @" CREATE TABLE [dbo].[ABCAccKindCoding]
(
	[GAccKindCodingID] [uniqueidentifier] NOT NULL,
	[GDoreMaliID] [uniqueidentifier] NOT NULL,
	[GCenterProjectID] [uniqueidentifier] NOT NULL,
	[GAccKindID] [uniqueidentifier] NOT NULL,
	[GAccID] [uniqueidentifier] NOT NULL,
	[GTafzilID] [uniqueidentifier] NOT NULL,
	[GTafzilID5] [uniqueidentifier] NOT NULL,
	[GTafzilID6] [uniqueidentifier] NOT NULL,
	[RemainPrice] [decimal](18, 0) NOT NULL,
	[EnterPrice] [decimal](18, 0) NOT NULL,
    CONSTRAINT [PK_ABCAccKindCoding] PRIMARY KEY CLUSTERED
(
	[GAccKindCodingID] ASC
) ON [PRIMARY]
) ON [PRIMARY] ";
            ExecuteCommand(sql);

            // Creates a placeholder procedure so that the ALTER PROCEDURE below always has an
            // object to replace.
            sql = @" CREATE PROC usp_SelectAllCoding AS Select 1 AS Id";
            ExecuteCommand(sql);

            // A NULL parameter turns off its filter. With all four parameters NULL, the procedure
            // returns every distinct combination of account and three sub-detail IDs found in
            // tblSanadrad. Because the joins are inner joins, a combination is returned only if
            // its account has a parent row in tblCoding and all three sub-detail IDs exist in
            // tblSubDetailGroup. Results are sorted by the three sub-detail codes, and the
            // temporary table is dropped before the procedure returns.
            sql = @"ALTER PROCEDURE [dbo].[usp_SelectAllCoding]
(
	@GAccID uniqueidentifier,
	@GSubDetailID uniqueidentifier,
	@GSubDetailID5 uniqueidentifier,
	@GSubDetailID6 uniqueidentifier
)
AS
BEGIN
	CREATE TABLE #tmpCoding (GAccID uniqueidentifier, GTafzilID uniqueidentifier, GTafzilID5 uniqueidentifier, GTafzilID6 uniqueidentifier)
	INSERT INTO #tmpCoding (GAccID, GTafzilID, GTafzilID5, GTafzilID6)
	SELECT DISTINCT GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6
	FROM tblSanadrad
	WHERE (GAccID = @GAccID OR @GAccID IS NULL)
	  AND (GSubDetailID = @GSubDetailID OR @GSubDetailID IS NULL)
	  AND (GSubDetailID5 = @GSubDetailID5 OR @GSubDetailID5 IS NULL)
	  AND (GSubDetailID6 = @GSubDetailID6 OR @GSubDetailID6 IS NULL)
	SELECT tmp.*, c.AccCode, c.AccName, k.AccCode AS KolCode, k.AccName AS KolName,
		t4.SubDetailCode AS TafzilCode, t4.SubDetailName AS TafzilName, t5.SubDetailCode AS TafzilCode5,
		t5.SubDetailName AS TafzilName5, t6.SubDetailCode AS TafzilCode6, t6.SubDetailName AS TafzilName6
	FROM #tmpCoding tmp INNER JOIN tblCoding c On tmp.GAccID = c.GAccID INNER JOIN
		tblCoding k ON k.GAccID = c.GParentID INNER JOIN
		tblSubDetailGroup t4 ON tmp.GTafzilID = t4.GSubDetailID INNER JOIN
		tblSubDetailGroup t5 ON tmp.GTafzilID5 = t5.GSubDetailID INNER JOIN
		tblSubDetailGroup t6 ON tmp.GTafzilID6 = t6.GSubDetailID
	ORDER BY t4.SubDetailCode, t5.SubDetailCode, t6.SubDetailCode
	DROP TABLE #tmpCoding
END";
            ExecuteCommand(sql);

            sql = @"CREATE TABLE [dbo].[ABCTashimOrderDetail]
(
	[GTashimOrderDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GTashimOrderMasterID] [uniqueidentifier] NOT NULL,
	[OrderNo] [int] NOT NULL,
	[GcbID] [uniqueidentifier] NOT NULL,
	[GCBGroupID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_TashimOrderDetail] PRIMARY KEY CLUSTERED
(
	[GTashimOrderDetailID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);
            // Sets GCBGroupID to nullable explicitly, which keeps the column NULL-able even if the
            // table was already present when the CREATE above ran.
            sql = @"ALTER TABLE [dbo].[ABCTashimOrderDetail] ALTER COLUMN [GCBGroupID] [uniqueidentifier] NULL";
            ExecuteCommand(sql);

            // ABCTashimOrderDetail links to this table through GTashimOrderMasterID, but no
            // foreign key is declared. The pairing exists only in the joins of
            // View_ABCDirectZaribSahmGiri.
            sql = @"CREATE TABLE [dbo].[ABCTashimOrderMaster](
	[GTashimOrderMasterID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GDoreMaliID] [uniqueidentifier] NOT NULL,
	[TashimPlaceCode] [int] NULL,
 CONSTRAINT [PK_ABCTashimOrderMaster] PRIMARY KEY CLUSTERED
(
	[GTashimOrderMasterID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            // Both GUID key defaults are added in one batch, after both tables have been created.
            sql = @"ALTER TABLE [dbo].[ABCTashimOrderDetail] ADD  CONSTRAINT [DF_TashimOrderDetail_GTashimOrderDetailID]  DEFAULT (newid()) FOR [GTashimOrderDetailID]
ALTER TABLE [dbo].[ABCTashimOrderMaster] ADD  CONSTRAINT [DF_ABCTashimOrderMaster_GTashimOrderID]  DEFAULT (newid()) FOR [GTashimOrderMasterID]";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates the table and its CRUD procedures. The view here joins ABCTashimMabna,
        /// ABCAccKind, ABCCostKind and the order tables built by CreateAbcTables, so that method
        /// has to run before this one.
        /// </summary>
        private void ABCDirectZaribSahmGiri()
        {
            string sql =
                @"CREATE TABLE [dbo].[ABCDirectZaribSahmGiri]
(
	[ABCDirectZaribSahmGiriId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[ABCZaribSahmDahandeId] [uniqueidentifier] NOT NULL,
	[GDoreMaliID] [uniqueidentifier] NOT NULL,
	[Olaviat] [int] NOT NULL,
	[GCbId] [uniqueidentifier] NOT NULL,
	[AccKindCode] [int] NOT NULL,
	[GTashimMabnaID] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_ABCDirectZaribSahmGiri] PRIMARY KEY CLUSTERED
(
	[ABCDirectZaribSahmGiriId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            // The newid() default covers inserts made directly into the table. The insert
            // procedure below generates its own ID instead.
            sql =
                @"ALTER TABLE [dbo].[ABCDirectZaribSahmGiri] ADD  CONSTRAINT [DF_ABCDirectZaribSahmGiri_ABCDirectZaribSahmGiriId]  DEFAULT (newid()) FOR [ABCDirectZaribSahmGiriId]";
            ExecuteCommand(sql);

            // The procedure makes the new key with NEWID() before inserting and returns it as a
            // one-row result named ABCDirectZaribSahmGiriId. Callers read the new ID from that
            // result set, not from an output parameter. SET NOCOUNT ON keeps row-count messages
            // out of the results.
            sql = @"CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriInsert]
(
	@ABCZaribSahmDahandeId uniqueidentifier,
	@GDoreMaliID uniqueidentifier,
	@Olaviat int,
	@GCbId uniqueidentifier,
	@AccKindCode int,
	@GTashimMabnaID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @ABCDirectZaribSahmGiriId uniqueidentifier
SET @ABCDirectZaribSahmGiriId = NEWID()
INSERT INTO [ABCDirectZaribSahmGiri] (
	[ABCDirectZaribSahmGiriId],
	[ABCZaribSahmDahandeId],
	[GDoreMaliID],
	[Olaviat],
	[GCbId],
	[AccKindCode],
	[GTashimMabnaID]
) VALUES (
	@ABCDirectZaribSahmGiriId,
	@ABCZaribSahmDahandeId,
	@GDoreMaliID,
	@Olaviat,
	@GCbId,
	@AccKindCode,
	@GTashimMabnaID
)
SELECT @ABCDirectZaribSahmGiriId AS ABCDirectZaribSahmGiriId";
            ExecuteCommand(sql);

            // This first definition is replaced immediately by the ALTER VIEW below. It mainly
            // ensures the view exists so the ALTER can run.
            sql = @"CREATE VIEW [dbo].[View_ABCDirectZaribSahmGiri]
AS
SELECT Azg.ABCDirectZaribSahmGiriId, Azg.ABCZaribSahmDahandeId, Azg.GDoreMaliID, Azg.Olaviat, Azg.GCbId,
	ak.AccKindCode, ak.AccKindName, ak.CostKindCode, ck.CostKindTitle, Azg.GTashimMabnaID, Atm.TashimMabnaCode,
	Atm.TashimMabnaName, VCP.SubDetailCode AS CbCode, VCP.SubDetailName AS CbName, Atm.Executable, Atm.ExecuteCode
FROM dbo.ABCDirectZaribSahmGiri AS Azg INNER JOIN
    dbo.View_CenterProjects AS VCP ON Azg.GCbId = VCP.gID INNER JOIN
    dbo.ABCTashimMabna AS Atm ON Azg.GTashimMabnaID = Atm.GTashimMabnaID INNER JOIN
    dbo.ABCAccKind AS ak ON Azg.AccKindCode = ak.AccKindCode INNER JOIN
    dbo.ABCCostKind AS ck ON ak.CostKindCode = ck.CostKindCode";
            ExecuteCommand(sql);

            // The final view inner-joins each row to order master and detail rows that share its
            // GCbId and GDoreMaliID. A row with no matching order detail disappears from the view.
            // A row with two matching details appears twice, once with each OrderNo and
            // GCBGroupID.
            sql = @"ALTER VIEW [dbo].[View_ABCDirectZaribSahmGiri]
AS
SELECT TashimD.*, OrderNo, GCBGroupID
FROM (SELECT Azg.ABCDirectZaribSahmGiriId, Azg.ABCZaribSahmDahandeId, Azg.GDoreMaliID, Azg.Olaviat, Azg.GCbId,
	    ak.AccKindCode, ak.AccKindName, ak.CostKindCode, ck.CostKindTitle, Azg.GTashimMabnaID, Atm.TashimMabnaCode,
	    Atm.TashimMabnaName, VCP.SubDetailCode AS CbCode, VCP.SubDetailName AS CbName, Atm.Executable, Atm.ExecuteCode
     FROM dbo.ABCDirectZaribSahmGiri AS Azg INNER JOIN
	    dbo.View_CenterProjects AS VCP ON Azg.GCbId = VCP.gID INNER JOIN
	    dbo.ABCTashimMabna AS Atm ON Azg.GTashimMabnaID = Atm.GTashimMabnaID INNER JOIN
	    dbo.ABCAccKind AS ak ON Azg.AccKindCode = ak.AccKindCode INNER JOIN
	    dbo.ABCCostKind AS ck ON ak.CostKindCode = ck.CostKindCode) AS TashimD INNER JOIN
	    (SELECT OrderNo, GCBGroupID, GDoreMaliID, GcbID FROM ABCTashimOrderMaster AS Atom INNER JOIN
		    ABCTashimOrderDetail AS Atod ON Atom.GTashimOrderMasterID = Atod.GTashimOrderMasterID) AS Tor ON TashimD.GCbId = Tor.GcbID AND TashimD.GDoreMaliID = Tor.GDoreMaliID";
            ExecuteCommand(sql);

            // The select reads through the view, not the base table. A row whose joins find no
            // match is therefore not returned, even though it still exists in
            // ABCDirectZaribSahmGiri.
            sql = @"CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriSelect]
(
	@ABCDirectZaribSahmGiriId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM [View_ABCDirectZaribSahmGiri]
WHERE [ABCDirectZaribSahmGiriId] = @ABCDirectZaribSahmGiriId";
            ExecuteCommand(sql);

            // Every column except the key is overwritten from the parameters, so callers must pass
            // the full row. An ID that matches no row changes nothing and raises no error.
            sql = @"CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriUpdate]
(
	@ABCDirectZaribSahmGiriId uniqueidentifier,
	@ABCZaribSahmDahandeId uniqueidentifier,
	@GDoreMaliID uniqueidentifier,
	@Olaviat int,
	@GCbId uniqueidentifier,
	@AccKindCode int,
	@GTashimMabnaID uniqueidentifier
)
AS
SET NOCOUNT ON
UPDATE
	[ABCDirectZaribSahmGiri]
SET
	[ABCZaribSahmDahandeId] = @ABCZaribSahmDahandeId,
	[GDoreMaliID] = @GDoreMaliID,
	[Olaviat] = @Olaviat,
	[GCbId] = @GCbId,
	[AccKindCode] = @AccKindCode,
	[GTashimMabnaID] = @GTashimMabnaID
WHERE
	[ABCDirectZaribSahmGiriId] = @ABCDirectZaribSahmGiriId";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriDelete] (
	@ABCDirectZaribSahmGiriId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[ABCDirectZaribSahmGiri]
WHERE
	[ABCDirectZaribSahmGiriId] = @ABCDirectZaribSahmGiriId";
            ExecuteCommand(sql);

            // Removes every row with the given GDoreMaliID in one statement, no matter which GCbId
            // or Olaviat it holds.
            sql = @"CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriDeleteByGDoreMaliID]
(
	@GDoreMaliID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[ABCDirectZaribSahmGiri]
WHERE
	[GDoreMaliID] = @GDoreMaliID";
            ExecuteCommand(sql);
        }
    }
}
