/*
 * Builds the schema for the activity-based costing module by sending one SQL batch after another
 * through ExecuteCommand: lookup tables with generated GUID keys, code tables with seeded rows,
 * views that join them, and stored procedures for reading and editing. CreateAbcTables sets up the
 * base tables. ABCDirectZaribSahmGiri then adds a table that points back to them by period, cost
 * centre, account kind code and allocation base. The order matters: each ALTER TABLE needs the
 * CREATE TABLE before it. The views and procedures only resolve once the tables they read exist.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {

        /// <summary>
        /// Runs every statement in a fixed sequence, and each step relies on the ones before it.
        /// Every GUID-keyed table gets its newid() default as a separate ALTER right after its
        /// CREATE, so inserts may leave the key column out. Later ALTER TABLE ADD steps widen
        /// tables that the earlier CREATE statements defined.
        /// </summary>
        private void CreateAbcTables()
        {

            string sql = "CREATE TABLE [dbo].[ABCAccGroup]\r\n(\r\n\t[GAccGroupID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[AccGroupCode] [nvarchar](50) NOT NULL,\r\n\t[AccGroupName] [nvarchar](50) NOT NULL,\r\n    CONSTRAINT [PK_ABCAccGroup] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GAccGroupID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY] ";
            ExecuteCommand(sql);

            sql = "ALTER TABLE [dbo].[ABCAccGroup] ADD  CONSTRAINT [DF_ABCAccGroup_GAccGroupID]  DEFAULT (newid()) FOR [GAccGroupID] ";
            ExecuteCommand(sql);


            // CostKindCode holds an int code that View_ABCAccKind matches against
            // ABCCostKind.CostKindCode, not a GUID reference.
            sql = "CREATE TABLE [dbo].[ABCAccKind]\r\n(\r\n\t[GAccKindID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[AccKindCode] [nvarchar](50) NOT NULL,\r\n\t[AccKindName] [nvarchar](50) NOT NULL,\r\n\t[CostKindCode] [int] NOT NULL,\r\n    CONSTRAINT [PK_ABCAccKind] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GAccKindID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY] ";
            ExecuteCommand(sql);

            sql = "ALTER TABLE [dbo].[ABCAccKind] ADD  CONSTRAINT [DF_ABCAccKind_GAccKindID]  DEFAULT (newid()) FOR [GAccKindID] ";
            ExecuteCommand(sql);

            // DataResourceCode is added as a nullable int. View_ABCAccKind uses an inner join on
            // it, so any account kind with this column left NULL does not appear in that view.
            sql = "ALTER TABLE [dbo].[ABCAccKind] ADD  DataResourceCode int ";
            ExecuteCommand(sql);

            // The same nullable GDoreMaliID column is added here, to ABCCBGroup and to
            // ABCProjectGroup. Rows in these three tables can therefore be tied to a period or
            // left unassigned.
            sql = "ALTER TABLE dbo.ABCAccKind ADD GDoreMaliID uniqueidentifier NULL";
            ExecuteCommand(sql);


            // The key column is GCBGroupID, but the code column is spelled GCGroupCode. Queries
            // must use that exact name.
            sql = "CREATE TABLE [dbo].[ABCCBGroup]\r\n(\r\n    [GCBGroupID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n    [GCGroupCode] [nvarchar](50) NOT NULL,\r\n    [CBGroupName] [nvarchar](200) NOT NULL,\r\n    CONSTRAINT [PK_GCBGroup] PRIMARY KEY CLUSTERED\r\n(\r\n[GCBGroupID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY] ";
            ExecuteCommand(sql);

            sql = "ALTER TABLE [dbo].[ABCCBGroup] ADD  CONSTRAINT [DF_GCBGroup_GCBGroupID]  DEFAULT (newid()) FOR [GCBGroupID] ";
            ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.ABCCBGroup ADD GDoreMaliID uniqueidentifier NULL";
            ExecuteCommand(sql);


            sql = "CREATE TABLE [dbo].[ABCProjectGroup]\r\n(\r\n    [ProjectGroupId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n    [ProjectGroupCode] [nvarchar](50) NOT NULL,\r\n    [ProjectGroupName] [nvarchar](200) NOT NULL,\r\n    CONSTRAINT [PK_ABCProjectGroup] PRIMARY KEY CLUSTERED\r\n(\r\n[ProjectGroupId] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY] ";
            ExecuteCommand(sql);

            sql = "ALTER TABLE [dbo].[ABCProjectGroup] ADD  CONSTRAINT [DF_ProjectGroup_ProjectGroupId]  DEFAULT (newid()) FOR [ProjectGroupId] ";
            ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.ABCProjectGroup ADD GDoreMaliID uniqueidentifier NULL";
            ExecuteCommand(sql);


            // FromDate and ToDate are fixed-width nchar(10) text, not date columns, so the
            // database does no date checking or date ordering on them. Shorter values are padded
            // with spaces to ten characters.
            sql = "CREATE TABLE [dbo].[ABCDoreMali]\r\n(\r\n\t[GDoreMaliID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[DoreMaliCode] [nvarchar](50) NOT NULL,\r\n\t[DoreMaliName] [nvarchar](50) NOT NULL,\r\n\t[FromDate] [nchar](10) NOT NULL,\r\n\t[ToDate] [nchar](10) NOT NULL,\r\n    CONSTRAINT [PK_DoreMali] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GDoreMaliID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY] ";
            ExecuteCommand(sql);

            sql = "ALTER TABLE [dbo].[ABCDoreMali] ADD  CONSTRAINT [DF_DoreMali_GDoreMaliID]  DEFAULT (newid()) FOR [GDoreMaliID] ";
            ExecuteCommand(sql);

            // Both bit columns are NOT NULL with a default of 1. Rows that already exist when this
            // runs are filled with the default, so every period starts out with IsActive and
            // IsJari set.
            sql = "ALTER TABLE dbo.ABCDoreMali ADD\r\n\tIsActive bit NOT NULL CONSTRAINT DF_ABCDoreMali_IsActive DEFAULT CAST(1 AS bit),\r\n\tIsJari bit NOT NULL CONSTRAINT DF_ABCDoreMali_IsJari DEFAULT CAST(1 AS bit)";
            ExecuteCommand(sql);


            sql = "CREATE TABLE [dbo].[ABCTashimKind]\r\n(\r\n\t[GTashimKindID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[TashimKindCode] [nvarchar](50) NOT NULL,\r\n\t[TashimKindName] [nvarchar](50) NOT NULL,\r\n    CONSTRAINT [PK_ABCTashimKind] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GTashimKindID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY] ";
            ExecuteCommand(sql);

            sql = "ALTER TABLE [dbo].[ABCTashimKind] ADD  CONSTRAINT [DF_ABCTashimKind_GTashimKindID]  DEFAULT (newid()) FOR [GTashimKindID] ";
            ExecuteCommand(sql);

            sql = "CREATE TABLE [dbo].[ABCTashimMabna]\r\n(\r\n\t[GTashimMabnaID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[TashimMabnaCode] [nvarchar](50) NOT NULL,\r\n\t[TashimMabnaName] [nvarchar](50) NOT NULL,\r\n\t[TashimPlaceCode] [int] NOT NULL,\r\n    CONSTRAINT [PK_ABCTashimMabna] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GTashimMabnaID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY] ";
            ExecuteCommand(sql);

            sql = "ALTER TABLE [dbo].[ABCTashimMabna] ADD  CONSTRAINT [DF_ABCTashimMabna_GTashimMabnaID]  DEFAULT (newid()) FOR [GTashimMabnaID] ";
            ExecuteCommand(sql);


            // Executable and ExecuteCode get defaults of 0, so existing allocation base rows are
            // filled with 0 for both. View_ABCTashimMabna and View_ABCDirectZaribSahmGiri pass
            // these two columns through unchanged.
            sql = "ALTER TABLE dbo.ABCTashimMabna ADD\r\n\tExecutable bit NOT NULL CONSTRAINT DF_ABCTashimMabna_Executable DEFAULT 0,\r\n\tExecuteCode int NOT NULL CONSTRAINT DF_ABCTashimMabna_ExecuteCode DEFAULT 0";
            ExecuteCommand(sql);

            // This lookup table has no primary key or unique constraint. Only the IF NOT EXISTS
            // guard on the seed insert below stops code 1 from being added twice when the steps
            // run again.
            sql = "CREATE TABLE [dbo].[ABCDataResource](\r\n\t                            [DataResourceCode] [int] NOT NULL,\r\n\t                            [DataResourceTitle] [nvarchar](50) NOT NULL) ON [PRIMARY] ";
            ExecuteCommand(sql);

            sql = "if Not Exists (Select Top 1 1 From [ABCDataResource] Where DataResourceCode = 1)\r\n                            INSERT INTO [ABCDataResource] (DataResourceCode, DataResourceTitle) Values (1, N'دریافت از حسابداری') ";
            ExecuteCommand(sql);

            // Also keyless, so the two guarded inserts that follow are what keep cost kind codes 1
            // and 2 unique across repeated runs.
            sql = "CREATE TABLE [dbo].[ABCCostKind](\r\n\t                            [CostKindCode] [int] NOT NULL,\r\n\t                            [CostKindTitle] [nvarchar](50) NOT NULL) ON [PRIMARY] ";
            ExecuteCommand(sql);

            sql = "if Not Exists (Select Top 1 1 From [ABCCostKind] Where CostKindCode = 1)\r\n                            Insert Into [ABCCostKind] (CostKindCode, CostKindTitle) Values (1, N'دستمزد مستقیم') ";
            ExecuteCommand(sql);

            sql = "if Not Exists (Select Top 1 1 From [ABCCostKind] Where CostKindCode = 2)\r\n                            Insert Into [ABCCostKind] (CostKindCode, CostKindTitle) Values (2, N'هزینه سربار') ";
            ExecuteCommand(sql);

            // A one-column stub is created first so that the ALTER VIEW that follows always has a
            // view to replace. The real definition exists only in the ALTER. The same
            // stub-then-alter pattern is used for View_ABCTashimMabna and usp_SelectAllCoding.
            sql = "Create View View_ABCAccKind AS Select 1 AS Id ";
            ExecuteCommand(sql);

            // Both joins are inner joins. An account kind shows up only when its CostKindCode
            // matches a row in ABCCostKind and its DataResourceCode matches a row in
            // ABCDataResource.
            sql = "ALTER VIEW [dbo].[View_ABCAccKind]\r\nAS\r\nSELECT dbo.ABCAccKind.* , dbo.ABCCostKind.CostKindTitle, dbo.ABCDataResource.DataResourceTitle\r\nFROM   dbo.ABCCostKind INNER JOIN\r\n       dbo.ABCAccKind ON dbo.ABCCostKind.CostKindCode = dbo.ABCAccKind.CostKindCode INNER JOIN\r\n       dbo.ABCDataResource ON dbo.ABCAccKind.DataResourceCode = dbo.ABCDataResource.DataResourceCode";
            ExecuteCommand(sql);

            // Holds the place codes that ABCTashimMabna.TashimPlaceCode and View_ABCTashimMabna
            // join on.
            sql = "CREATE TABLE [dbo].[ABCTashimPlace](\r\n\t[TashimPlaceCode] [int] NOT NULL,\r\n\t[TashimPlaceTitle] [nvarchar](50) NOT NULL,\r\n CONSTRAINT [PK_ABCTashimPlace] PRIMARY KEY CLUSTERED\r\n(\r\n\t[TashimPlaceCode] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(sql);

            sql = "CREATE VIEW [dbo].[View_ABCTashimMabna] AS Select 1 AS Id";
            ExecuteCommand(sql);

            // This view reads ABCTashimPlace and joins on TashimPlaceCode. An allocation base
            // appears only when its place code has a matching row there.
            sql = "ALTER VIEW [dbo].[View_ABCTashimMabna]\r\nAS\r\nSELECT tm.GTashimMabnaID, tm.TashimMabnaCode, tm.TashimMabnaName, tm.TashimPlaceCode, Atp.TashimPlaceTitle, tm.Executable, tm.ExecuteCode\r\nFROM   dbo.ABCTashimPlace AS Atp INNER JOIN dbo.ABCTashimMabna AS tm ON Atp.TashimPlaceCode = tm.TashimPlaceCode";
            ExecuteCommand(sql);

            // Each row records one combination of period, cost centre or project, account kind,
            // account and three detail levels, with two amounts. decimal(18, 0) has no fractional
            // digits, so a value such as 12.6 is stored as 13.
            sql = " CREATE TABLE [dbo].[ABCAccKindCoding]\r\n(\r\n\t[GAccKindCodingID] [uniqueidentifier] NOT NULL,\r\n\t[GDoreMaliID] [uniqueidentifier] NOT NULL,\r\n\t[GCenterProjectID] [uniqueidentifier] NOT NULL,\r\n\t[GAccKindID] [uniqueidentifier] NOT NULL,\r\n\t[GAccID] [uniqueidentifier] NOT NULL,\r\n\t[GTafzilID] [uniqueidentifier] NOT NULL,\r\n\t[GTafzilID5] [uniqueidentifier] NOT NULL,\r\n\t[GTafzilID6] [uniqueidentifier] NOT NULL,\r\n\t[RemainPrice] [decimal](18, 0) NOT NULL,\r\n\t[EnterPrice] [decimal](18, 0) NOT NULL,\r\n    CONSTRAINT [PK_ABCAccKindCoding] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GAccKindCodingID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY] ";
            ExecuteCommand(sql);

            sql = " CREATE PROC usp_SelectAllCoding AS Select 1 AS Id";
            ExecuteCommand(sql);

            // A NULL parameter turns off the filter on its column. For example, passing only
            // @GAccID = X returns every distinct combination of detail IDs posted against X in
            // tblSanadrad. The distinct rows go into #tmpCoding first and are then joined to names
            // and codes. Because all joins are inner joins, a combination is dropped if its
            // account has no parent row in tblCoding or if any of its three detail IDs is missing
            // from tblSubDetailGroup. The temp table is dropped before the procedure returns.
            sql = "ALTER PROCEDURE [dbo].[usp_SelectAllCoding]\r\n(\r\n\t@GAccID uniqueidentifier,\r\n\t@GSubDetailID uniqueidentifier,\r\n\t@GSubDetailID5 uniqueidentifier,\r\n\t@GSubDetailID6 uniqueidentifier\r\n)\r\nAS\r\nBEGIN\r\n\tCREATE TABLE #tmpCoding (GAccID uniqueidentifier, GTafzilID uniqueidentifier, GTafzilID5 uniqueidentifier, GTafzilID6 uniqueidentifier)\r\n\tINSERT INTO #tmpCoding (GAccID, GTafzilID, GTafzilID5, GTafzilID6)\r\n\tSELECT DISTINCT GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6\r\n\tFROM tblSanadrad\r\n\tWHERE (GAccID = @GAccID OR @GAccID IS NULL)\r\n\t  AND (GSubDetailID = @GSubDetailID OR @GSubDetailID IS NULL)\r\n\t  AND (GSubDetailID5 = @GSubDetailID5 OR @GSubDetailID5 IS NULL)\r\n\t  AND (GSubDetailID6 = @GSubDetailID6 OR @GSubDetailID6 IS NULL)\r\n\tSELECT tmp.*, c.AccCode, c.AccName, k.AccCode AS KolCode, k.AccName AS KolName,\r\n\t\tt4.SubDetailCode AS TafzilCode, t4.SubDetailName AS TafzilName, t5.SubDetailCode AS TafzilCode5,\r\n\t\tt5.SubDetailName AS TafzilName5, t6.SubDetailCode AS TafzilCode6, t6.SubDetailName AS TafzilName6\r\n\tFROM #tmpCoding tmp INNER JOIN tblCoding c On tmp.GAccID = c.GAccID INNER JOIN\r\n\t\ttblCoding k ON k.GAccID = c.GParentID INNER JOIN\r\n\t\ttblSubDetailGroup t4 ON tmp.GTafzilID = t4.GSubDetailID INNER JOIN\r\n\t\ttblSubDetailGroup t5 ON tmp.GTafzilID5 = t5.GSubDetailID INNER JOIN\r\n\t\ttblSubDetailGroup t6 ON tmp.GTafzilID6 = t6.GSubDetailID\r\n\tORDER BY t4.SubDetailCode, t5.SubDetailCode, t6.SubDetailCode\r\n\tDROP TABLE #tmpCoding\r\nEND";
            ExecuteCommand(sql);

            // Each detail row places one cost centre (GcbID) at position OrderNo under an order
            // master. GCBGroupID is optional.
            sql = "CREATE TABLE [dbo].[ABCTashimOrderDetail]\r\n(\r\n\t[GTashimOrderDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GTashimOrderMasterID] [uniqueidentifier] NOT NULL,\r\n\t[OrderNo] [int] NOT NULL,\r\n\t[GcbID] [uniqueidentifier] NOT NULL,\r\n\t[GCBGroupID] [uniqueidentifier] NULL,\r\n CONSTRAINT [PK_TashimOrderDetail] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GTashimOrderDetailID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(sql);

            // Redeclares GCBGroupID as nullable. On a table made by the CREATE above this changes
            // nothing; on a table that already existed it sets the column to allow NULL.
            sql = "ALTER TABLE [dbo].[ABCTashimOrderDetail] ALTER COLUMN [GCBGroupID] [uniqueidentifier] NULL";
            ExecuteCommand(sql);

            // The master ties an ordering to one period through GDoreMaliID. TashimPlaceCode is
            // nullable, so a master need not name a place.
            sql = "CREATE TABLE [dbo].[ABCTashimOrderMaster](\r\n\t[GTashimOrderMasterID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GDoreMaliID] [uniqueidentifier] NOT NULL,\r\n\t[TashimPlaceCode] [int] NULL,\r\n CONSTRAINT [PK_ABCTashimOrderMaster] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GTashimOrderMasterID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(sql);

            // Two ALTER statements go in one batch, adding the newid() key defaults for both order
            // tables together.
            sql = "ALTER TABLE [dbo].[ABCTashimOrderDetail] ADD  CONSTRAINT [DF_TashimOrderDetail_GTashimOrderDetailID]  DEFAULT (newid()) FOR [GTashimOrderDetailID]\r\nALTER TABLE [dbo].[ABCTashimOrderMaster] ADD  CONSTRAINT [DF_ABCTashimOrderMaster_GTashimOrderID]  DEFAULT (newid()) FOR [GTashimOrderMasterID]";
            ExecuteCommand(sql);

        }

        /// <summary>
        /// Creates the table that links a source record (ABCZaribSahmDahandeId) to a period, a
        /// priority number (Olaviat), a cost centre, an account kind code and an allocation base.
        /// It then adds the table's insert, select, update and delete procedures and the view that
        /// the select procedure reads.
        /// </summary>
        private void ABCDirectZaribSahmGiri()
        {
            // AccKindCode is stored as an int and joined to ABCAccKind.AccKindCode, which is an
            // nvarchar column. The comparison therefore depends on SQL Server's implicit
            // conversion between the two types.
            string sql = "CREATE TABLE [dbo].[ABCDirectZaribSahmGiri]\r\n(\r\n\t[ABCDirectZaribSahmGiriId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[ABCZaribSahmDahandeId] [uniqueidentifier] NOT NULL,\r\n\t[GDoreMaliID] [uniqueidentifier] NOT NULL,\r\n\t[Olaviat] [int] NOT NULL,\r\n\t[GCbId] [uniqueidentifier] NOT NULL,\r\n\t[AccKindCode] [int] NOT NULL,\r\n\t[GTashimMabnaID] [uniqueidentifier] NOT NULL,\r\n CONSTRAINT [PK_ABCDirectZaribSahmGiri] PRIMARY KEY CLUSTERED\r\n(\r\n\t[ABCDirectZaribSahmGiriId] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(sql);

            sql = "ALTER TABLE [dbo].[ABCDirectZaribSahmGiri] ADD  CONSTRAINT [DF_ABCDirectZaribSahmGiri_ABCDirectZaribSahmGiriId]  DEFAULT (newid()) FOR [ABCDirectZaribSahmGiriId]";
            ExecuteCommand(sql);

            // The key is made with NEWID() inside the procedure rather than taken from the caller.
            // It is returned as a one-row result set, so callers must read that result to learn
            // the new row's ID. SET NOCOUNT ON suppresses the row-count message.
            sql = "CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriInsert]\r\n(\r\n\t@ABCZaribSahmDahandeId uniqueidentifier,\r\n\t@GDoreMaliID uniqueidentifier,\r\n\t@Olaviat int,\r\n\t@GCbId uniqueidentifier,\r\n\t@AccKindCode int,\r\n\t@GTashimMabnaID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @ABCDirectZaribSahmGiriId uniqueidentifier\r\nSET @ABCDirectZaribSahmGiriId = NEWID()\r\nINSERT INTO [ABCDirectZaribSahmGiri] (\r\n\t[ABCDirectZaribSahmGiriId],\r\n\t[ABCZaribSahmDahandeId],\r\n\t[GDoreMaliID],\r\n\t[Olaviat],\r\n\t[GCbId],\r\n\t[AccKindCode],\r\n\t[GTashimMabnaID]\r\n) VALUES (\r\n\t@ABCDirectZaribSahmGiriId,\r\n\t@ABCZaribSahmDahandeId,\r\n\t@GDoreMaliID,\r\n\t@Olaviat,\r\n\t@GCbId,\r\n\t@AccKindCode,\r\n\t@GTashimMabnaID\r\n)\r\nSELECT @ABCDirectZaribSahmGiriId AS ABCDirectZaribSahmGiriId";
            ExecuteCommand(sql);

            // The first version of the view joins the row to cost centre names, the allocation
            // base, the account kind and the cost kind. The ALTER that follows replaces it with a
            // version that also brings in the ordering.
            sql = "CREATE VIEW [dbo].[View_ABCDirectZaribSahmGiri]\r\nAS\r\nSELECT Azg.ABCDirectZaribSahmGiriId, Azg.ABCZaribSahmDahandeId, Azg.GDoreMaliID, Azg.Olaviat, Azg.GCbId,\r\n\tak.AccKindCode, ak.AccKindName, ak.CostKindCode, ck.CostKindTitle, Azg.GTashimMabnaID, Atm.TashimMabnaCode,\r\n\tAtm.TashimMabnaName, VCP.SubDetailCode AS CbCode, VCP.SubDetailName AS CbName, Atm.Executable, Atm.ExecuteCode\r\nFROM dbo.ABCDirectZaribSahmGiri AS Azg INNER JOIN\r\n    dbo.View_CenterProjects AS VCP ON Azg.GCbId = VCP.gID INNER JOIN\r\n    dbo.ABCTashimMabna AS Atm ON Azg.GTashimMabnaID = Atm.GTashimMabnaID INNER JOIN\r\n    dbo.ABCAccKind AS ak ON Azg.AccKindCode = ak.AccKindCode INNER JOIN\r\n    dbo.ABCCostKind AS ck ON ak.CostKindCode = ck.CostKindCode";
            ExecuteCommand(sql);

            // Wraps the earlier join and inner-joins it to the order master and detail on both
            // cost centre and period. A row therefore appears once for each order detail entry
            // with the same GcbID in a master for the same period. For example, a cost centre
            // listed in two masters for that period yields two rows with different OrderNo values.
            // A cost centre with no order entry yields none.
            sql = "ALTER VIEW [dbo].[View_ABCDirectZaribSahmGiri]\r\nAS\r\nSELECT TashimD.*, OrderNo, GCBGroupID\r\nFROM (SELECT Azg.ABCDirectZaribSahmGiriId, Azg.ABCZaribSahmDahandeId, Azg.GDoreMaliID, Azg.Olaviat, Azg.GCbId,\r\n\t    ak.AccKindCode, ak.AccKindName, ak.CostKindCode, ck.CostKindTitle, Azg.GTashimMabnaID, Atm.TashimMabnaCode,\r\n\t    Atm.TashimMabnaName, VCP.SubDetailCode AS CbCode, VCP.SubDetailName AS CbName, Atm.Executable, Atm.ExecuteCode\r\n     FROM dbo.ABCDirectZaribSahmGiri AS Azg INNER JOIN\r\n\t    dbo.View_CenterProjects AS VCP ON Azg.GCbId = VCP.gID INNER JOIN\r\n\t    dbo.ABCTashimMabna AS Atm ON Azg.GTashimMabnaID = Atm.GTashimMabnaID INNER JOIN\r\n\t    dbo.ABCAccKind AS ak ON Azg.AccKindCode = ak.AccKindCode INNER JOIN\r\n\t    dbo.ABCCostKind AS ck ON ak.CostKindCode = ck.CostKindCode) AS TashimD INNER JOIN\r\n\t    (SELECT OrderNo, GCBGroupID, GDoreMaliID, GcbID FROM ABCTashimOrderMaster AS Atom INNER JOIN\r\n\t\t    ABCTashimOrderDetail AS Atod ON Atom.GTashimOrderMasterID = Atod.GTashimOrderMasterID) AS Tor ON TashimD.GCbId = Tor.GcbID AND TashimD.GDoreMaliID = Tor.GDoreMaliID";
            ExecuteCommand(sql);

            // Reads from the view rather than the table, so a row that exists but lacks an order
            // entry, or fails any of the view's joins, returns an empty result.
            sql = "CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriSelect]\r\n(\r\n\t@ABCDirectZaribSahmGiriId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT * FROM [View_ABCDirectZaribSahmGiri]\r\nWHERE [ABCDirectZaribSahmGiriId] = @ABCDirectZaribSahmGiriId";
            ExecuteCommand(sql);

            // Overwrites every column except the key, matched by ID. Callers must send all values,
            // including the ones they did not change.
            sql = "CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriUpdate]\r\n(\r\n\t@ABCDirectZaribSahmGiriId uniqueidentifier,\r\n\t@ABCZaribSahmDahandeId uniqueidentifier,\r\n\t@GDoreMaliID uniqueidentifier,\r\n\t@Olaviat int,\r\n\t@GCbId uniqueidentifier,\r\n\t@AccKindCode int,\r\n\t@GTashimMabnaID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[ABCDirectZaribSahmGiri]\r\nSET\r\n\t[ABCZaribSahmDahandeId] = @ABCZaribSahmDahandeId,\r\n\t[GDoreMaliID] = @GDoreMaliID,\r\n\t[Olaviat] = @Olaviat,\r\n\t[GCbId] = @GCbId,\r\n\t[AccKindCode] = @AccKindCode,\r\n\t[GTashimMabnaID] = @GTashimMabnaID\r\nWHERE\r\n\t[ABCDirectZaribSahmGiriId] = @ABCDirectZaribSahmGiriId";
            ExecuteCommand(sql);

            // Deletes the single row whose key matches the parameter.
            sql = "CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriDelete] (\r\n\t@ABCDirectZaribSahmGiriId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[ABCDirectZaribSahmGiri]\r\nWHERE\r\n\t[ABCDirectZaribSahmGiriId] = @ABCDirectZaribSahmGiriId";
            ExecuteCommand(sql);

            // Deletes by period, removing every row whose GDoreMaliID matches.
            sql = "CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriDeleteByGDoreMaliID]\r\n(\r\n\t@GDoreMaliID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[ABCDirectZaribSahmGiri]\r\nWHERE\r\n\t[GDoreMaliID] = @GDoreMaliID";
            ExecuteCommand(sql);

        }


    }
}
