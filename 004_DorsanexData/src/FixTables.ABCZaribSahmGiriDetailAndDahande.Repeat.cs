/*
 * Builds the SQL Server schema for the allocation module by sending a fixed sequence of DDL
 * batches through ExecuteCommand, one statement group per call. ABCDirectZaribSahmGiriDetail
 * creates a detail table hanging off ABCDirectZaribSahmGiri, its lookup view and procedures that
 * zero, compute and convert per-center Zarib values into percentages. ABCZaribSahmDahande creates
 * the per-period table of UsedPercent settings that the Zarib calculation reads, with its view and
 * procedures. CreateAllViews defines the lookup views over account kinds, codings, groups and
 * allocation order tables. Later batches in each method rely on objects created by earlier ones,
 * so the order of the calls inside each method matters.
 */
using DORSANEX.CommonLibrary;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates the detail table, its view and procedures in one fixed order: the view and
        /// procedures name the table, and the calculation procedures read ABCZaribSahmDahande,
        /// ABCAccKind, ABCDoreMaliReport and View_CenterProjects when they run, not when they are
        /// created.
        /// </summary>
        private void ABCDirectZaribSahmGiriDetail()
        {
            string query;
            // Each detail row ties one center or project (GCbId) to a header row and holds its
            // computed Zarib and its share of the header total in ZaribPercent.
            query = "CREATE TABLE [dbo].[ABCDirectZaribSahmGiriDetail](\r\n";
            query += "	[ABCDirectZaribSahmGiriDetailId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n";
            query += "	[ABCDirectZaribSahmGiriId] [uniqueidentifier] NOT NULL,\r\n";
            query += "	[GCbId] [uniqueidentifier] NOT NULL,\r\n";
            query += "	[Zarib] [decimal](18, 2) NOT NULL,\r\n";
            query += "	[ZaribPercent] [decimal](18, 4) NOT NULL,\r\n";
            query += " CONSTRAINT [PK_ABCDirectZaribSahmGiriDetail] PRIMARY KEY CLUSTERED\r\n";
            query += "(\r\n";
            query += "	[ABCDirectZaribSahmGiriDetailId] ASC\r\n";
            query += ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n";
            query += ") ON [PRIMARY]";
            this.ExecuteCommand(query);

            // The foreign key needs ABCDirectZaribSahmGiri to exist already, so that table must be
            // created before this method runs; with the key in place, header rows cannot be
            // deleted while detail rows still point at them.
            query = "ALTER TABLE [dbo].[ABCDirectZaribSahmGiriDetail] ADD  CONSTRAINT [DF_ABCDirectZaribSahmGiriDetail_ABCDirectZaribSahmGiriDetailId]  DEFAULT (newid()) FOR [ABCDirectZaribSahmGiriDetailId]\r\n";
            query += "ALTER TABLE [dbo].[ABCDirectZaribSahmGiriDetail]  WITH CHECK ADD  CONSTRAINT [FK_ABCDirectZaribSahmGiriDetail_ABCDirectZaribSahmGiri] FOREIGN KEY([ABCDirectZaribSahmGiriId])\r\n";
            query += "REFERENCES [dbo].[ABCDirectZaribSahmGiri] ([ABCDirectZaribSahmGiriId])\r\n";
            query += "ALTER TABLE [dbo].[ABCDirectZaribSahmGiriDetail] CHECK CONSTRAINT [FK_ABCDirectZaribSahmGiriDetail_ABCDirectZaribSahmGiri]";
            this.ExecuteCommand(query);

            // CREATE VIEW and CREATE PROCEDURE must each be the first statement in a T-SQL batch,
            // which is why every view and procedure here goes through its own ExecuteCommand call.
            query = "CREATE VIEW [dbo].[View_ABCDirectZaribSahmGiriDetail]\r\n";
            query += "AS\r\n";
            query += "SELECT Azgd.ABCDirectZaribSahmGiriDetailId, Azgd.ABCDirectZaribSahmGiriId, Azgd.GCbId, Azgd.Zarib, Azgd.ZaribPercent, Vcp.SubDetailCode AS CbCode,\r\n";
            // Kind 1 gets the first label and every other Kind value gets the second. The inner
            // join drops detail rows whose GCbId has no match in View_CenterProjects, so the
            // select procedures do not return them.
            query += "	Vcp.SubDetailName AS CbName, CASE Vcp.Kind WHEN 1 THEN N'مرکز هزینه' ELSE N'پروژه' END AS KindName\r\n";
            query += "FROM dbo.ABCDirectZaribSahmGiriDetail AS Azgd INNER JOIN dbo.View_CenterProjects AS Vcp ON Azgd.GCbId = Vcp.gID";
            this.ExecuteCommand(query);

            // Widens Zarib to decimal(22, 8) and ZaribPercent to decimal(18, 8) after the table
            // and view exist; the view lists the columns by name, so it picks up the new types.
            query = "ALTER TABLE [ABCDirectZaribSahmGiriDetail] ALTER COLUMN [Zarib] decimal(22, 8)\r\n";
            query += "ALTER TABLE [ABCDirectZaribSahmGiriDetail] ALTER COLUMN [ZaribPercent] decimal(18, 8)";
            this.ExecuteCommand(query);

            // Returns every detail row of one header through the view, so each row carries the
            // center or project code, name and kind label.
            query = "CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriDetailSelectByABCDirectZaribSahmGiriId]\r\n";
            query += "(\r\n";
            query += "	@ABCDirectZaribSahmGiriId uniqueidentifier\r\n";
            query += ")\r\n";
            query += "AS\r\n";
            query += "SET NOCOUNT ON\r\n";
            query += "SELECT * FROM [View_ABCDirectZaribSahmGiriDetail] WHERE [ABCDirectZaribSahmGiriId] = @ABCDirectZaribSahmGiriId";
            this.ExecuteCommand(query);

            query = "CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriDetailSelectAll] AS\r\n";
            query += "SET NOCOUNT ON\r\n";
            query += "SELECT * FROM [View_ABCDirectZaribSahmGiriDetail]";
            this.ExecuteCommand(query);

            // Rewrites every column of one row, including its header id, matched by
            // ABCDirectZaribSahmGiriDetailId; an id that matches nothing changes no rows and
            // raises no error.
            query = "CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriDetailUpdate]\r\n";
            query += "(\r\n";
            query += "	@ABCDirectZaribSahmGiriDetailId uniqueidentifier,\r\n";
            query += "	@ABCDirectZaribSahmGiriId uniqueidentifier,\r\n";
            query += "	@GCbId uniqueidentifier,\r\n";
            query += "	@Zarib decimal(22, 8),\r\n";
            query += "	@ZaribPercent decimal(18, 8)\r\n";
            query += ")\r\n";
            query += "AS\r\n";
            query += "SET NOCOUNT ON\r\n";
            query += "UPDATE\r\n";
            query += "	[ABCDirectZaribSahmGiriDetail]\r\n";
            query += "SET\r\n";
            query += "	[ABCDirectZaribSahmGiriId] = @ABCDirectZaribSahmGiriId,\r\n";
            query += "	[GCbId] = @GCbId,\r\n";
            query += "	[Zarib] = @Zarib,\r\n";
            query += "	[ZaribPercent] = @ZaribPercent\r\n";
            query += "WHERE\r\n";
            query += "	[ABCDirectZaribSahmGiriDetailId] = @ABCDirectZaribSahmGiriDetailId";
            this.ExecuteCommand(query);

            query = "CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriDetailInsert]\r\n";
            query += "(\r\n";
            query += "	@ABCDirectZaribSahmGiriId uniqueidentifier,\r\n";
            query += "	@GCbId uniqueidentifier,\r\n";
            query += "	@Zarib decimal(22, 8),\r\n";
            query += "	@ZaribPercent decimal(18, 8)\r\n";
            query += ")\r\n";
            query += "AS\r\n";
            query += "SET NOCOUNT ON\r\n";
            query += "DECLARE @ABCDirectZaribSahmGiriDetailId uniqueidentifier\r\n";
            // The key is generated here rather than left to the column default, so the procedure
            // can return it in the closing SELECT.
            query += "SET @ABCDirectZaribSahmGiriDetailId = NEWID()\r\n";
            query += "INSERT INTO [ABCDirectZaribSahmGiriDetail] (\r\n";
            query += "	[ABCDirectZaribSahmGiriDetailId],\r\n";
            query += "	[ABCDirectZaribSahmGiriId],\r\n";
            query += "	[GCbId],\r\n";
            query += "	[Zarib],\r\n";
            query += "	[ZaribPercent]\r\n";
            query += ") VALUES (\r\n";
            query += "	@ABCDirectZaribSahmGiriDetailId,\r\n";
            query += "	@ABCDirectZaribSahmGiriId,\r\n";
            query += "	@GCbId,\r\n";
            query += "	@Zarib,\r\n";
            query += "	@ZaribPercent\r\n";
            query += ")\r\n";
            // The caller reads the new row's key from this one-row result set, not from an output
            // parameter.
            query += "SELECT @ABCDirectZaribSahmGiriDetailId AS ABCDirectZaribSahmGiriDetailId";
            this.ExecuteCommand(query);

            // Removes all detail rows of one header; because of the foreign key, this must run
            // before the header row itself can be deleted.
            query = "CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriDetailDeleteByABCDirectZaribSahmGiriId]\r\n";
            query += "(\r\n";
            query += "	@ABCDirectZaribSahmGiriId uniqueidentifier\r\n";
            query += ")\r\n";
            query += "AS\r\n";
            query += "SET NOCOUNT ON\r\n";
            query += "DELETE FROM\r\n";
            query += "	[ABCDirectZaribSahmGiriDetail]\r\n";
            query += "WHERE\r\n";
            query += "	[ABCDirectZaribSahmGiriId] = @ABCDirectZaribSahmGiriId";
            this.ExecuteCommand(query);

            // The procedure is first created with a simple body that selects every row and is then
            // redefined by the ALTER below; ALTER PROCEDURE fails if the procedure does not exist
            // yet, so this order must hold.
            query = "CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriSetZeroToZaribDetail]\r\n";
            query += "AS\r\n";
            query += "SET NOCOUNT ON\r\n";
            query += "SELECT * FROM [ABCDirectZaribSahmGiriDetail]";
            this.ExecuteCommand(query);

            query = "ALTER PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriSetZeroToZaribDetail]\r\n";
            query += "(\r\n";
            query += "	@ABCDirectZaribSahmGiriId uniqueidentifier\r\n";
            query += ")\r\n";
            query += "AS\r\n";
            query += "SET NOCOUNT ON\r\n";
            query += "BEGIN\r\n";
            // Resets Zarib and ZaribPercent to 0 for every detail of one header. The calculation
            // procedure below updates only rows that find a match, so zeroing first keeps
            // unmatched rows from keeping values from an earlier run.
            query += "	UPDATE [ABCDirectZaribSahmGiriDetail] SET Zarib = 0, ZaribPercent = 0 WHERE ABCDirectZaribSahmGiriId = @ABCDirectZaribSahmGiriId\r\n";
            query += "END";
            this.ExecuteCommand(query);

            query = "CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriCalculateZaribDetail]\r\n";
            query += "AS\r\n";
            query += "SET NOCOUNT ON\r\n";
            query += "SELECT * FROM [ABCDirectZaribSahmGiriDetail]";
            this.ExecuteCommand(query);

            // Computes Zarib for each detail row of a header from the period's UsedPercent
            // settings and the period's report totals, then writes it back; ZaribPercent is not
            // touched here.
            query = "ALTER PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriCalculateZaribDetail]\r\n";
            query += "(\r\n";
            query += "	-- DECLARE\r\n";
            query += "	@ABCDirectZaribSahmGiriId uniqueidentifier ,--= '74A09B4C-3277-497E-8C0F-9B1B0F410615',\r\n";
            query += "	@GDoreMaliId uniqueidentifier --= 'A300D637-1FE8-4BCA-9C0C-3CD91B60564F'\r\n";
            query += ")\r\n";
            query += "AS\r\n";
            query += "SET NOCOUNT ON\r\n";
            query += "BEGIN\r\n";
            // Zarib2 is a percentage of the center's period total: with UsedPercent 40 and
            // SumPrice 5,000,000 it comes to 40 * 5,000,000 / 100 = 2,000,000.
            query += "	SELECT Adzd.ABCDirectZaribSahmGiriDetailId, Adzd.GCbId, Zarib, ZaribPercent, UsedPercent * SumPrice / 100 AS Zarib2\r\n";
            query += "	INTO #Temp\r\n";
            query += "	FROM [ABCDirectZaribSahmGiriDetail] AS Adzd INNER JOIN\r\n";
            query += "		(SELECT GCbId, UsedPercent, MAX(SumPrice) AS SumPrice\r\n";
            // Collects the period's UsedPercent settings per center or project; the join to
            // ABCAccKind keeps only settings whose AccKindCode exists there.
            query += "		 FROM (SELECT Asd.GDoreMaliID, GCbId, Ak.GAccKindID, UsedPercent\r\n";
            query += "			   FROM ABCZaribSahmDahande AS Asd INNER JOIN ABCAccKind AS Ak ON Asd.AccKindCode = Ak.AccKindCode\r\n";
            query += "			   WHERE Asd.GDoreMaliID = @GDoreMaliId) AS Assd INNER JOIN\r\n";
            // Totals RemainPrice + EnterPrice of the period's report rows per center or project,
            // mapping each row's GTafzilID5 to a center or project through
            // View_CenterProjects.GSubDetailID; report rows with no match are left out.
            query += "			  (SELECT SUM(RemainPrice + EnterPrice) AS SumPrice, VCP.gID AS GCenterProjectID\r\n";
            query += "				FROM ABCDoreMaliReport AS Ammr INNER JOIN View_CenterProjects AS VCP ON Ammr.GTafzilID5 = VCP.GSubDetailID\r\n";
            query += "				WHERE GDoreMaliID = @GDoreMaliId\r\n";
            query += "				GROUP BY VCP.gID) AS Amr\r\n";
            query += "			ON Amr.GCenterProjectID = Assd.GCbId\r\n";
            // The settings and totals are joined per center or project and then grouped by GCbId
            // and UsedPercent; SumPrice is the center's one period total, taken once per group.
            query += "		 GROUP BY GCbId, UsedPercent) AS Aszd ON Adzd.GCbId = Aszd.GCbId\r\n";
            query += "	WHERE ABCDirectZaribSahmGiriId = @ABCDirectZaribSahmGiriId\r\n";
            // Only detail rows that landed in #Temp are updated; rows whose center or project has
            // no setting or no report total for the period keep their current Zarib.
            query += "	UPDATE [ABCDirectZaribSahmGiriDetail] SET\r\n";
            query += "		Zarib = Zarib2\r\n";
            query += "	FROM [ABCDirectZaribSahmGiriDetail] INNER JOIN #Temp ON [ABCDirectZaribSahmGiriDetail].ABCDirectZaribSahmGiriDetailId = #Temp.ABCDirectZaribSahmGiriDetailId\r\n";
            // The temporary table is dropped explicitly so the next call in the same session can
            // create #Temp again with SELECT INTO.
            query += "	DROP TABLE #Temp\r\n";
            query += "END";
            this.ExecuteCommand(query);

            query = "CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriCalculateZaribPercentDetail]\r\n";
            query += "AS\r\n";
            query += "SET NOCOUNT ON\r\n";
            query += "SELECT * FROM [ABCDirectZaribSahmGiriDetail]";
            this.ExecuteCommand(query);

            // Turns each detail's Zarib into its share of the header's total Zarib, after the
            // Zarib values have been computed.
            query = "ALTER PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriCalculateZaribPercentDetail]\r\n";
            query += "(\r\n";
            query += "	@ABCDirectZaribSahmGiriId uniqueidentifier\r\n";
            query += ")\r\n";
            query += "AS\r\n";
            query += "SET NOCOUNT ON\r\n";
            query += "BEGIN\r\n";
            // The total is held in a decimal(38, 8) variable, so it keeps the fractional digits of Zarib.
            // A header with no detail rows gives NULL here, and every percent set from it is NULL.
            query += "	DECLARE @SumAllPrice decimal(38, 8) = (SELECT SUM(Zarib) FROM [ABCDirectZaribSahmGiriDetail] WHERE ABCDirectZaribSahmGiriId = @ABCDirectZaribSahmGiriId)\r\n";
            // A zero total is replaced by 1 to avoid dividing by zero; the Zarib values are then
            // all 0 (or cancel out), and each percent comes to 100 * Zarib / 1.
            query += "	IF @SumAllPrice = 0\r\n";
            query += "	SET @SumAllPrice = 1\r\n";
            // Example: details with Zarib 300 and 100 give a total of 400, so ZaribPercent becomes
            // 75 and 25.
            query += "	UPDATE [ABCDirectZaribSahmGiriDetail] SET ZaribPercent = 100 * Zarib / @SumAllPrice\r\n";
            query += "	WHERE ABCDirectZaribSahmGiriId = @ABCDirectZaribSahmGiriId\r\n";
            query += "END";
            this.ExecuteCommand(query);
        }



        /// <summary>
        /// Creates the per-period table of allocation settings (Olaviat, center or project,
        /// AccKindCode, GTashimMabnaID, UsedPercent, Remain), with its view and procedures; the
        /// Zarib calculation above reads UsedPercent from this table.
        /// </summary>
        private void ABCZaribSahmDahande()
        {
            string query;

            // No foreign keys are declared on this table; the links to ABCDoreMali,
            // ABCTashimMabna, View_CenterProjects and ABCAccKind are only enforced by the inner
            // joins of the view, which hide rows that do not match.
            query = "CREATE TABLE [dbo].[ABCZaribSahmDahande](\r\n";
            query += "	[ABCZaribSahmDahandeId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n";
            query += "	[GDoreMaliID] [uniqueidentifier] NOT NULL,\r\n";
            query += "	[Olaviat] [int] NOT NULL,\r\n";
            query += "	[GCbId] [uniqueidentifier] NOT NULL,\r\n";
            query += "	[AccKindCode] [int] NOT NULL,\r\n";
            query += "	[GTashimMabnaID] [uniqueidentifier] NOT NULL,\r\n";
            query += "	[UsedPercent] [decimal](18, 2) NOT NULL,\r\n";
            query += "	[Remain] [decimal](18, 2) NOT NULL,\r\n";
            query += " CONSTRAINT [PK_ABCZaribSahmDahande] PRIMARY KEY CLUSTERED\r\n";
            query += "(\r\n";
            query += "	[ABCZaribSahmDahandeId] ASC\r\n";
            query += ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n";
            query += ") ON [PRIMARY]";
            this.ExecuteCommand(query);

            // UsedPercent and Remain default to 0 when an insert leaves them out, and the key
            // defaults to a new GUID.
            query = "ALTER TABLE [dbo].[ABCZaribSahmDahande] ADD  CONSTRAINT [DF_ABCZaribSahmDahande_ABCZaribSahmDahandeId]  DEFAULT (newid()) FOR [ABCZaribSahmDahandeId]\r\n";
            query += "ALTER TABLE [dbo].[ABCZaribSahmDahande] ADD  CONSTRAINT [DF_ABCZaribSahmDahande_UsedPercent]  DEFAULT ((0)) FOR [UsedPercent]\r\n";
            query += "ALTER TABLE [dbo].[ABCZaribSahmDahande] ADD  CONSTRAINT [DF_ABCZaribSahmDahande_Remain]  DEFAULT ((0)) FOR [Remain]";
            this.ExecuteCommand(query);

            // Like the detail insert, this generates the key itself and returns it in a one-row
            // result set.
            query = "CREATE PROCEDURE [dbo].[usp_ABCZaribSahmDahandeInsert]\r\n";
            query += "(\r\n";
            query += "	@GDoreMaliID uniqueidentifier,\r\n";
            query += "	@Olaviat int,\r\n";
            query += "	@GCbId uniqueidentifier,\r\n";
            query += "	@AccKindCode int,\r\n";
            query += "	@GTashimMabnaID uniqueidentifier,\r\n";
            query += "	@UsedPercent decimal(18, 2),\r\n";
            query += "	@Remain decimal(18, 2)\r\n";
            query += ")\r\n";
            query += "AS\r\n";
            query += "SET NOCOUNT ON\r\n";
            query += "DECLARE @ABCZaribSahmDahandeId uniqueidentifier\r\n";
            query += "SET @ABCZaribSahmDahandeId = NEWID()\r\n";
            query += "INSERT INTO [ABCZaribSahmDahande] (\r\n";
            query += "	[ABCZaribSahmDahandeId],\r\n";
            query += "	[GDoreMaliID],\r\n";
            query += "	[Olaviat],\r\n";
            query += "	[GCbId],\r\n";
            query += "	[AccKindCode],\r\n";
            query += "	[GTashimMabnaID],\r\n";
            query += "	[UsedPercent],\r\n";
            query += "	[Remain]\r\n";
            query += ") VALUES (\r\n";
            query += "	@ABCZaribSahmDahandeId,\r\n";
            query += "	@GDoreMaliID,\r\n";
            query += "	@Olaviat,\r\n";
            query += "	@GCbId,\r\n";
            query += "	@AccKindCode,\r\n";
            query += "	@GTashimMabnaID,\r\n";
            query += "	@UsedPercent,\r\n";
            query += "	@Remain\r\n";
            query += ")\r\n";
            query += "SELECT @ABCZaribSahmDahandeId AS ABCZaribSahmDahandeId";
            this.ExecuteCommand(query);

            // The first version of the view joins each setting to its period, allocation basis,
            // center or project, account kind and cost kind; the ALTER below replaces it.
            query = "CREATE VIEW [dbo].[View_ABCZaribSahmDahande]\r\n";
            query += "AS\r\n";
            query += "SELECT Asd.ABCZaribSahmDahandeId, Asd.GDoreMaliID, Asd.Olaviat, Asd.GCbId, Asd.AccKindCode, ak.AccKindName, ak.CostKindCode, ck.CostKindTitle,\r\n";
            query += "	Asd.GTashimMabnaID, Asd.UsedPercent, Asd.Remain, Adm.DoreMaliCode, Adm.DoreMaliName, Vcp.SubDetailCode AS CbCode, Vcp.SubDetailName AS CbName,\r\n";
            query += "	Tm.TashimMabnaCode, Tm.TashimMabnaName, tm.Executable, tm.ExecuteCode\r\n";
            query += "FROM dbo.ABCZaribSahmDahande AS Asd INNER JOIN\r\n";
            query += "    dbo.ABCDoreMali AS Adm ON Asd.GDoreMaliID = Adm.GDoreMaliID INNER JOIN\r\n";
            query += "    dbo.ABCTashimMabna AS Tm ON Asd.GTashimMabnaID = Tm.GTashimMabnaID INNER JOIN\r\n";
            query += "    dbo.View_CenterProjects AS Vcp ON Asd.GCbId = Vcp.gID INNER JOIN\r\n";
            query += "    dbo.ABCAccKind AS ak ON Asd.AccKindCode = ak.AccKindCode INNER JOIN\r\n";
            query += "    dbo.ABCCostKind AS ck ON ak.CostKindCode = ck.CostKindCode";
            this.ExecuteCommand(query);

            // Wraps the same joins in a derived table and adds OrderNo and GCBGroupID from the
            // allocation order tables, matched on both center or project and period.
            query = "ALTER VIEW [dbo].[View_ABCZaribSahmDahande]\r\n";
            query += "AS\r\n";
            query += "SELECT TashimD.*, OrderNo, GCBGroupID\r\n";
            query += "FROM (SELECT Asd.ABCZaribSahmDahandeId, Asd.GDoreMaliID, Asd.Olaviat, Asd.GCbId, Asd.AccKindCode, ak.AccKindName, ak.CostKindCode, ck.CostKindTitle,\r\n";
            query += "		Asd.GTashimMabnaID, Asd.UsedPercent, Asd.Remain, Adm.DoreMaliCode, Adm.DoreMaliName, Vcp.SubDetailCode AS CbCode, Vcp.SubDetailName AS CbName,\r\n";
            query += "		Tm.TashimMabnaCode, Tm.TashimMabnaName, tm.[Executable], tm.ExecuteCode\r\n";
            query += "	  FROM dbo.ABCZaribSahmDahande AS Asd INNER JOIN\r\n";
            query += "		dbo.ABCDoreMali AS Adm ON Asd.GDoreMaliID = Adm.GDoreMaliID INNER JOIN\r\n";
            query += "		dbo.ABCTashimMabna AS Tm ON Asd.GTashimMabnaID = Tm.GTashimMabnaID INNER JOIN\r\n";
            query += "		dbo.View_CenterProjects AS Vcp ON Asd.GCbId = Vcp.gID INNER JOIN\r\n";
            query += "		dbo.ABCAccKind AS ak ON Asd.AccKindCode = ak.AccKindCode INNER JOIN\r\n";
            query += "		dbo.ABCCostKind AS ck ON ak.CostKindCode = ck.CostKindCode) AS TashimD INNER JOIN\r\n";
            // Because this is an inner join, a setting only appears if its center or project is
            // listed in an order detail under an order master of the same period, and it appears
            // once for each such order detail.
            query += "		(SELECT OrderNo, GCBGroupID, GDoreMaliID, GcbID FROM ABCTashimOrderMaster AS Atom INNER JOIN\r\n";
            query += "			ABCTashimOrderDetail AS Atod ON Atom.GTashimOrderMasterID = Atod.GTashimOrderMasterID) AS Tor ON TashimD.GCbId = Tor.GcbID AND TashimD.GDoreMaliID = Tor.GDoreMaliID";
            this.ExecuteCommand(query);

            // Looks up one setting by key through the view, so a setting without matching order,
            // period or lookup rows returns nothing.
            query = "CREATE PROCEDURE [dbo].[usp_ABCZaribSahmDahandeSelect]\r\n";
            query += "(\r\n";
            query += "	@ABCZaribSahmDahandeId uniqueidentifier\r\n";
            query += ")\r\n";
            query += "AS\r\n";
            query += "SET NOCOUNT ON\r\n";
            query += "SELECT * FROM [View_ABCZaribSahmDahande]\r\n";
            query += "WHERE [ABCZaribSahmDahandeId] = @ABCZaribSahmDahandeId";
            this.ExecuteCommand(query);

            // Despite the name, returns only the settings of the given period.
            query = "CREATE PROCEDURE [dbo].[usp_ABCZaribSahmDahandeSelectAll]\r\n";
            query += "(\r\n";
            query += "	@GDoreMaliID uniqueidentifier\r\n";
            query += ")\r\n";
            query += "AS\r\n";
            query += "SET NOCOUNT ON\r\n";
            query += "SELECT * FROM [View_ABCZaribSahmDahande] WHERE GDoreMaliID = @GDoreMaliID";
            this.ExecuteCommand(query);

            // Rewrites every column of one setting matched by its key.
            query = "CREATE PROCEDURE [dbo].[usp_ABCZaribSahmDahandeUpdate]\r\n";
            query += "(\r\n";
            query += "	@ABCZaribSahmDahandeId uniqueidentifier,\r\n";
            query += "	@GDoreMaliID uniqueidentifier,\r\n";
            query += "	@Olaviat int,\r\n";
            query += "	@GCbId uniqueidentifier,\r\n";
            query += "	@AccKindCode int,\r\n";
            query += "	@GTashimMabnaID uniqueidentifier,\r\n";
            query += "	@UsedPercent decimal(18, 2),\r\n";
            query += "	@Remain decimal(18, 2)\r\n";
            query += ")\r\n";
            query += "AS\r\n";
            query += "SET NOCOUNT ON\r\n";
            query += "UPDATE\r\n";
            query += "	[ABCZaribSahmDahande]\r\n";
            query += "SET\r\n";
            query += "	[GDoreMaliID] = @GDoreMaliID,\r\n";
            query += "	[Olaviat] = @Olaviat,\r\n";
            query += "	[GCbId] = @GCbId,\r\n";
            query += "	[AccKindCode] = @AccKindCode,\r\n";
            query += "	[GTashimMabnaID] = @GTashimMabnaID,\r\n";
            query += "	[UsedPercent] = @UsedPercent,\r\n";
            query += "	[Remain] = @Remain\r\n";
            query += "WHERE\r\n";
            query += "	[ABCZaribSahmDahandeId] = @ABCZaribSahmDahandeId";
            this.ExecuteCommand(query);

            // Deletes one setting by key; nothing else here removes settings.
            query = "CREATE PROCEDURE [dbo].[usp_ABCZaribSahmDahandeDelete]\r\n";
            query += "(\r\n";
            query += "	@ABCZaribSahmDahandeId uniqueidentifier\r\n";
            query += ")\r\n";
            query += "AS\r\n";
            query += "SET NOCOUNT ON\r\n";
            query += "DELETE FROM\r\n";
            query += "	[ABCZaribSahmDahande]\r\n";
            query += "WHERE\r\n";
            query += "	[ABCZaribSahmDahandeId] = @ABCZaribSahmDahandeId";
            this.ExecuteCommand(query);
        }

        /// <summary>
        /// Creates the lookup views. Each is first created with a simple SELECT * body and then
        /// redefined by ALTER VIEW, which needs the view to exist already; the CREATE bodies are
        /// replaced and do not matter afterwards.
        /// </summary>
        private void CreateAllViews()
        {
            string query;

            query = "CREATE VIEW [dbo].[View_ABCAccKind]\r\n";
            query += "AS\r\n";
            query += "SELECT *\r\n";
            query += "FROM   dbo.ABCAccKind";
            ExecuteCommand(query);

            // Adds the cost kind title and data resource title to every account kind; account
            // kinds without a matching cost kind or data resource are left out because both joins
            // are inner.
            query = "ALTER VIEW [dbo].[View_ABCAccKind]\r\n";
            query += "AS\r\n";
            query += "SELECT dbo.ABCAccKind.* , dbo.ABCCostKind.CostKindTitle, dbo.ABCDataResource.DataResourceTitle\r\n";
            query += "FROM   dbo.ABCCostKind INNER JOIN dbo.ABCAccKind ON dbo.ABCCostKind.CostKindCode = dbo.ABCAccKind.CostKindCode INNER JOIN\r\n";
            query += "       dbo.ABCDataResource ON dbo.ABCAccKind.DataResourceCode = dbo.ABCDataResource.DataResourceCode";
            ExecuteCommand(query);

            query = "CREATE VIEW [dbo].[View_ABCAccKindCoding]\r\n";
            query += "AS\r\n";
            query += "SELECT *\r\n";
            query += "FROM   dbo.ABCAccKind";
            ExecuteCommand(query);

            // Lists each account coding of a period with its account code and name and, where set,
            // the code and name of up to three sub-detail entries.
            query = "ALTER VIEW [dbo].[View_ABCAccKindCoding]\r\n";
            query += "AS\r\n";
            query += "SELECT dbo.ABCAccKindCoding.GAccKindCodingID, dbo.ABCAccKindCoding.GDoreMaliID, dbo.ABCAccKindCoding.GCenterProjectID, dbo.ABCAccKindCoding.GAccKindID,\r\n";
            query += "	dbo.ABCAccKindCoding.GAccID, dbo.ABCAccKindCoding.GTafzilID, dbo.ABCAccKindCoding.GTafzilID5, dbo.ABCAccKindCoding.GTafzilID6, dbo.ABCAccKindCoding.RemainPrice,\r\n";
            query += "	dbo.ABCAccKindCoding.EnterPrice, dbo.tblCoding.AccCode, dbo.tblCoding.AccName, subgroup.SubDetailCode AS TafzilCode, subgroup.SubDetailName AS TafzilName,\r\n";
            query += "	subgroup5.SubDetailCode AS TafzilCode5, subgroup5.SubDetailName AS TafzilName5, subgroup6.SubDetailCode AS TafzilCode6, subgroup6.SubDetailName AS TafzilName6\r\n";
            // The right outer join to subgroup6 together with the two left outer joins keep a
            // coding row even when GTafzilID, GTafzilID5 or GTafzilID6 has no match, with NULL
            // names; only the join to tblCoding is required.
            query += "FROM dbo.tblSubDetailGroup AS subgroup6 RIGHT OUTER JOIN\r\n";
            query += "    dbo.ABCAccKindCoding INNER JOIN\r\n";
            query += "    dbo.tblCoding ON dbo.ABCAccKindCoding.GAccID = dbo.tblCoding.GAccID ON subgroup6.GSubDetailID = dbo.ABCAccKindCoding.GTafzilID6 LEFT OUTER JOIN\r\n";
            query += "    dbo.tblSubDetailGroup AS subgroup5 ON dbo.ABCAccKindCoding.GTafzilID5 = subgroup5.GSubDetailID LEFT OUTER JOIN\r\n";
            query += "    dbo.tblSubDetailGroup AS subgroup ON dbo.ABCAccKindCoding.GTafzilID = subgroup.GSubDetailID";
            ExecuteCommand(query);

            query = "CREATE VIEW [dbo].[View_ABCCPGroup]\r\n";
            query += "AS\r\n";
            query += "SELECT *\r\n";
            query += "FROM   dbo.ABCTashimOrderDetail";
            ExecuteCommand(query);

            // Combines center-or-project groups and project groups into one list; the column names
            // come from the first SELECT, so project groups also appear under GCBGroupID,
            // GCGroupCode and CBGroupName.
            query = "ALTER VIEW [dbo].[View_ABCCPGroup]\r\n";
            query += "AS\r\n";
            query += "SELECT GCBGroupID, GCGroupCode, CBGroupName\r\n";
            query += "FROM        dbo.ABCCBGroup\r\n";
            // UNION ALL keeps duplicate rows, so an id present in both tables appears twice, and a
            // detail joined to it below is then listed twice.
            query += "UNION ALL\r\n";
            query += "SELECT ProjectGroupId, ProjectGroupCode, ProjectGroupName\r\n";
            query += "FROM        dbo.ABCProjectGroup";
            ExecuteCommand(query);

            query = "CREATE VIEW [dbo].[View_ABCTashimOrderDetail]\r\n";
            query += "AS\r\n";
            query += "SELECT *\r\n";
            query += "FROM   dbo.ABCTashimOrderDetail";
            ExecuteCommand(query);

            // Depends on View_ABCCPGroup, which is why that view is defined just before this one.
            query = "ALTER VIEW [dbo].[View_ABCTashimOrderDetail]\r\n";
            query += "AS\r\n";
            query += "SELECT  Abto.GTashimOrderDetailID, Abto.GTashimOrderMasterID, Abto.OrderNo, Abto.GcbID, Abto.GCBGroupID, Vcp.SubDetailCode AS cbCode, Vcp.SubDetailName AS cbName,\r\n";
            query += "        Vcp.Kind AS CpKind, AbcGrp.GCGroupCode, AbcGrp.CBGroupName\r\n";
            // The left outer join keeps order details with no group or an unknown group id, with
            // NULL group code and name; the inner join to View_CenterProjects drops details whose
            // GcbID is unknown.
            query += "FROM   dbo.ABCTashimOrderDetail AS Abto INNER JOIN dbo.View_CenterProjects AS Vcp ON Abto.GcbID = Vcp.gID LEFT OUTER JOIN\r\n";
            query += "       View_ABCCPGroup AS AbcGrp ON Abto.GCBGroupID = AbcGrp.GCBGroupID";
            ExecuteCommand(query);

            query = "CREATE VIEW [dbo].[View_ABCTashimOrderMaster]\r\n";
            query += "AS\r\n";
            query += "SELECT *\r\n";
            query += "FROM   dbo.ABCAccKind";
            ExecuteCommand(query);

            // Adds the period's code, name, date range and IsActive and IsJari flags to each order
            // master; masters whose period is missing from ABCDoreMali are left out.
            query = "ALTER VIEW [dbo].[View_ABCTashimOrderMaster]\r\n";
            query += "AS\r\n";
            query += "SELECT dbo.ABCTashimOrderMaster.GTashimOrderMasterID, dbo.ABCTashimOrderMaster.GDoreMaliID, dbo.ABCTashimOrderMaster.TashimPlaceCode,\r\n";
            query += "	dbo.ABCDoreMali.DoreMaliCode, dbo.ABCDoreMali.DoreMaliName, dbo.ABCDoreMali.FromDate, dbo.ABCDoreMali.ToDate, dbo.ABCDoreMali.IsActive, dbo.ABCDoreMali.IsJari\r\n";
            query += "FROM  dbo.ABCTashimOrderMaster INNER JOIN dbo.ABCDoreMali ON dbo.ABCTashimOrderMaster.GDoreMaliID = dbo.ABCDoreMali.GDoreMaliID";
            ExecuteCommand(query);
        }
    }
}
