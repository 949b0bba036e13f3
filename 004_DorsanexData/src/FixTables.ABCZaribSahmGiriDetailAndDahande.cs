/*
 * Builds part of the ABC database schema by passing T-SQL batches, one per call, to
 * ExecuteCommand. The batches create tables, constraints, views and stored procedures. Each method
 * runs its batches in a fixed order: a table comes before its constraints and before the views and
 * procedures that read it, and a view comes before the views that join it. Many views and
 * procedures are first created with a placeholder body and then redefined by the ALTER that
 * follows, so the ALTER text is the definition that stays. The detail procedures derive Zarib from
 * ABCZaribSahmDahande rows and period report sums, and then derive ZaribPercent from those Zarib
 * values.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates the ABCDirectZaribSahmGiriDetail table, its key default and foreign key, a
        /// lookup view, and the procedures that read, write, zero and recalculate its rows. The
        /// ALTER batches here need the object created just before them, so the order of the steps
        /// cannot be changed.
        /// </summary>
        private void ABCDirectZaribSahmGiriDetail()
        {
            var query =
                @"CREATE TABLE [dbo].[ABCDirectZaribSahmGiriDetail](
	[ABCDirectZaribSahmGiriDetailId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[ABCDirectZaribSahmGiriId] [uniqueidentifier] NOT NULL,
	[GCbId] [uniqueidentifier] NOT NULL,
	[Zarib] [decimal](18, 2) NOT NULL,
	[ZaribPercent] [decimal](18, 4) NOT NULL,
 CONSTRAINT [PK_ABCDirectZaribSahmGiriDetail] PRIMARY KEY CLUSTERED
(
	[ABCDirectZaribSahmGiriDetailId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // The table is created with decimal(18, 2) and decimal(18, 4) columns and widened
            // further below.
            ExecuteCommand(query);

            // NEWID() is the default key for inserts that omit the id. The foreign key has no ON
            // DELETE clause, so SQL Server rejects deleting an ABCDirectZaribSahmGiri row that
            // still has detail rows. The delete-by-master procedure below can remove those rows
            // first.
            query =
                @"ALTER TABLE [dbo].[ABCDirectZaribSahmGiriDetail] ADD  CONSTRAINT [DF_ABCDirectZaribSahmGiriDetail_ABCDirectZaribSahmGiriDetailId]  DEFAULT (newid()) FOR [ABCDirectZaribSahmGiriDetailId]
ALTER TABLE [dbo].[ABCDirectZaribSahmGiriDetail]  WITH CHECK ADD  CONSTRAINT [FK_ABCDirectZaribSahmGiriDetail_ABCDirectZaribSahmGiri] FOREIGN KEY([ABCDirectZaribSahmGiriId])
REFERENCES [dbo].[ABCDirectZaribSahmGiri] ([ABCDirectZaribSahmGiriId])
ALTER TABLE [dbo].[ABCDirectZaribSahmGiriDetail] CHECK CONSTRAINT [FK_ABCDirectZaribSahmGiriDetail_ABCDirectZaribSahmGiri]";
            ExecuteCommand(query);

            // The INNER JOIN drops any detail row whose GCbId has no match in View_CenterProjects,
            // so the select procedures built on this view do not return such rows. KindName is one
            // label when Kind is 1 and another label for every other Kind.
            query =
                @"CREATE VIEW [dbo].[View_ABCDirectZaribSahmGiriDetail]
AS
SELECT Azgd.ABCDirectZaribSahmGiriDetailId, Azgd.ABCDirectZaribSahmGiriId, Azgd.GCbId, Azgd.Zarib, Azgd.ZaribPercent, Vcp.SubDetailCode AS CbCode,
	Vcp.SubDetailName AS CbName, CASE Vcp.Kind WHEN 1 THEN N'مرکز هزینه' ELSE N'پروژه' END AS KindName
FROM dbo.ABCDirectZaribSahmGiriDetail AS Azgd INNER JOIN dbo.View_CenterProjects AS Vcp ON Azgd.GCbId = Vcp.gID";
            ExecuteCommand(query);

            // Zarib is widened to decimal(22, 8) and ZaribPercent to decimal(18, 8) after the
            // table is created. The Insert and Update procedures declare decimal(22, 8) and
            // decimal(18, 8) parameters, so values passed through them keep the column scales
            // when they are stored.
            query =
                @"ALTER TABLE [ABCDirectZaribSahmGiriDetail] ALTER COLUMN [Zarib] decimal(22, 8) NOT NULL
ALTER TABLE [ABCDirectZaribSahmGiriDetail] ALTER COLUMN [ZaribPercent] decimal(18, 8) NOT NULL";
            ExecuteCommand(query);

            // Returns the view rows for one master id. A master with no details gives an empty
            // result set.
            query =
                @"CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriDetailSelectByABCDirectZaribSahmGiriId]
(
	@ABCDirectZaribSahmGiriId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM [View_ABCDirectZaribSahmGiriDetail] WHERE [ABCDirectZaribSahmGiriId] = @ABCDirectZaribSahmGiriId";
            ExecuteCommand(query);

            query =
                @"CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriDetailSelectAll] AS
SET NOCOUNT ON
SELECT * FROM [View_ABCDirectZaribSahmGiriDetail]";
            ExecuteCommand(query);

            // Overwrites all four data columns of the row with the given detail id. An id that
            // matches nothing updates no row and raises no error.
            query =
                @"CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriDetailUpdate]
(
	@ABCDirectZaribSahmGiriDetailId uniqueidentifier,
	@ABCDirectZaribSahmGiriId uniqueidentifier,
	@GCbId uniqueidentifier,
	@Zarib decimal(22, 8),
	@ZaribPercent decimal(18, 8)
)
AS
SET NOCOUNT ON
UPDATE
	[ABCDirectZaribSahmGiriDetail]
SET
	[ABCDirectZaribSahmGiriId] = @ABCDirectZaribSahmGiriId,
	[GCbId] = @GCbId,
	[Zarib] = @Zarib,
	[ZaribPercent] = @ZaribPercent
WHERE
	[ABCDirectZaribSahmGiriDetailId] = @ABCDirectZaribSahmGiriDetailId";
            ExecuteCommand(query);

            // Generates the key with NEWID() instead of using the column default, so it can return
            // the new key to the caller as a one-row, one-column result set.
            query =
                @"CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriDetailInsert]
(
	@ABCDirectZaribSahmGiriId uniqueidentifier,
	@GCbId uniqueidentifier,
	@Zarib decimal(22, 8),
	@ZaribPercent decimal(18, 8)
)
AS
SET NOCOUNT ON
DECLARE @ABCDirectZaribSahmGiriDetailId uniqueidentifier
SET @ABCDirectZaribSahmGiriDetailId = NEWID()
INSERT INTO [ABCDirectZaribSahmGiriDetail] (
	[ABCDirectZaribSahmGiriDetailId],
	[ABCDirectZaribSahmGiriId],
	[GCbId],
	[Zarib],
	[ZaribPercent]
) VALUES (
	@ABCDirectZaribSahmGiriDetailId,
	@ABCDirectZaribSahmGiriId,
	@GCbId,
	@Zarib,
	@ZaribPercent
)
SELECT @ABCDirectZaribSahmGiriDetailId AS ABCDirectZaribSahmGiriDetailId";
            ExecuteCommand(query);

            // Removes every detail row of one master.
            query =
                @"CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriDetailDeleteByABCDirectZaribSahmGiriId]
(
	@ABCDirectZaribSahmGiriId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[ABCDirectZaribSahmGiriDetail]
WHERE
	[ABCDirectZaribSahmGiriId] = @ABCDirectZaribSahmGiriId";
            ExecuteCommand(query);

            // Creates a placeholder procedure so that the ALTER below has an existing object to
            // redefine.
            query =
                @"CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriSetZeroToZaribDetail]
AS
SET NOCOUNT ON
SELECT * FROM [ABCDirectZaribSahmGiriDetail]";
            ExecuteCommand(query);

            // Sets both Zarib and ZaribPercent to 0 for every detail row of the given master. Rows
            // of other masters are not changed.
            query =
                @"ALTER PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriSetZeroToZaribDetail]
(
	@ABCDirectZaribSahmGiriId uniqueidentifier
)
AS
SET NOCOUNT ON
BEGIN
	UPDATE [ABCDirectZaribSahmGiriDetail] SET Zarib = 0, ZaribPercent = 0 WHERE ABCDirectZaribSahmGiriId = @ABCDirectZaribSahmGiriId
END";
            ExecuteCommand(query);

            // Creates a placeholder for the ALTER that follows.
            query =
                @"CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriCalculateZaribDetail]
AS
SET NOCOUNT ON
SELECT * FROM [ABCDirectZaribSahmGiriDetail]";
            ExecuteCommand(query);

            // Computes Zarib2 = UsedPercent * SumPrice / 100 for each detail row of the master.
            // UsedPercent comes from ABCZaribSahmDahande rows in the period. SumPrice is the
            // period's RemainPrice + EnterPrice total per center or project, matched through
            // GTafzilID5. The inner GROUP BY GCbId, UsedPercent with MAX(SumPrice) merges
            // duplicate rows that repeat the same total. For example, UsedPercent 25 and SumPrice
            // 4000 give 1000. Only Zarib is written. Detail rows with no matching GCbId keep their
            // old Zarib, and ZaribPercent keeps its old value until the percent procedure runs.
            query =
                @"ALTER PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriCalculateZaribDetail]
(
	-- DECLARE
	@ABCDirectZaribSahmGiriId uniqueidentifier ,--= '74A09B4C-3277-497E-8C0F-9B1B0F410615',
	@GDoreMaliId uniqueidentifier --= 'A300D637-1FE8-4BCA-9C0C-3CD91B60564F'
)
AS
SET NOCOUNT ON
BEGIN
	SELECT Adzd.ABCDirectZaribSahmGiriDetailId, Adzd.GCbId, Zarib, ZaribPercent, UsedPercent * SumPrice / 100 AS Zarib2
	INTO #Temp
	FROM [ABCDirectZaribSahmGiriDetail] AS Adzd INNER JOIN
		(SELECT GCbId, UsedPercent, MAX(SumPrice) AS SumPrice
		 FROM (SELECT Asd.GDoreMaliID, GCbId, Ak.GAccKindID, UsedPercent
			   FROM ABCZaribSahmDahande AS Asd INNER JOIN ABCAccKind AS Ak ON Asd.AccKindCode = Ak.AccKindCode
			   WHERE Asd.GDoreMaliID = @GDoreMaliId) AS Assd INNER JOIN
			  (SELECT SUM(RemainPrice + EnterPrice) AS SumPrice, VCP.gID AS GCenterProjectID
				FROM ABCDoreMaliReport AS Ammr INNER JOIN View_CenterProjects AS VCP ON Ammr.GTafzilID5 = VCP.GSubDetailID
				WHERE GDoreMaliID = @GDoreMaliId
				GROUP BY VCP.gID) AS Amr
			ON Amr.GCenterProjectID = Assd.GCbId
		 GROUP BY GCbId, UsedPercent) AS Aszd ON Adzd.GCbId = Aszd.GCbId
	WHERE ABCDirectZaribSahmGiriId = @ABCDirectZaribSahmGiriId
	UPDATE [ABCDirectZaribSahmGiriDetail] SET
		Zarib = Zarib2
	FROM [ABCDirectZaribSahmGiriDetail] INNER JOIN #Temp ON [ABCDirectZaribSahmGiriDetail].ABCDirectZaribSahmGiriDetailId = #Temp.ABCDirectZaribSahmGiriDetailId
	DROP TABLE #Temp
END";
            ExecuteCommand(query);

            // Creates a placeholder for the ALTER that follows.
            query =
                @"CREATE PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriCalculateZaribPercentDetail]
AS
SET NOCOUNT ON
SELECT * FROM [ABCDirectZaribSahmGiriDetail]";
            ExecuteCommand(query);

            // The total is declared decimal(38, 8), so the sum of Zarib keeps its fractional
            // part before it divides. A zero total is replaced by 1 to avoid a divide-by-zero
            // error, and then every percent is 100 * Zarib (0 when all Zarib are 0). For example,
            // Zarib 300 and 700 give 30 and 70.
            query =
                @"ALTER PROCEDURE [dbo].[usp_ABCDirectZaribSahmGiriCalculateZaribPercentDetail]
(
	@ABCDirectZaribSahmGiriId uniqueidentifier
)
AS
SET NOCOUNT ON
BEGIN
	DECLARE @SumAllPrice decimal(38, 8) = (SELECT SUM(Zarib) FROM [ABCDirectZaribSahmGiriDetail] WHERE ABCDirectZaribSahmGiriId = @ABCDirectZaribSahmGiriId)
	IF @SumAllPrice = 0
	SET @SumAllPrice = 1
	UPDATE [ABCDirectZaribSahmGiriDetail] SET ZaribPercent = 100 * Zarib / @SumAllPrice
	WHERE ABCDirectZaribSahmGiriId = @ABCDirectZaribSahmGiriId
END";
            ExecuteCommand(query);
        }

        /// <summary>
        /// Creates the ABCZaribSahmDahande table with defaults, its insert procedure, a view that
        /// adds names and tashim order data, and the select, update and delete procedures.
        /// UsedPercent in this table feeds the Zarib calculation in the detail procedures above.
        /// </summary>
        private void ABCZaribSahmDahande()
        {
            var query =
                @"CREATE TABLE [dbo].[ABCZaribSahmDahande](
	[ABCZaribSahmDahandeId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GDoreMaliID] [uniqueidentifier] NOT NULL,
	[Olaviat] [int] NOT NULL,
	[GCbId] [uniqueidentifier] NOT NULL,
	[AccKindCode] [int] NOT NULL,
	[GTashimMabnaID] [uniqueidentifier] NOT NULL,
	[UsedPercent] [decimal](18, 2) NOT NULL,
	[Remain] [decimal](18, 2) NOT NULL,
 CONSTRAINT [PK_ABCZaribSahmDahande] PRIMARY KEY CLUSTERED
(
	[ABCZaribSahmDahandeId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(query);

            // UsedPercent and Remain default to 0 only when an INSERT omits them. The insert
            // procedure below always supplies both values.
            query =
                @"ALTER TABLE [dbo].[ABCZaribSahmDahande] ADD  CONSTRAINT [DF_ABCZaribSahmDahande_ABCZaribSahmDahandeId]  DEFAULT (newid()) FOR [ABCZaribSahmDahandeId]
ALTER TABLE [dbo].[ABCZaribSahmDahande] ADD  CONSTRAINT [DF_ABCZaribSahmDahande_UsedPercent]  DEFAULT ((0)) FOR [UsedPercent]
ALTER TABLE [dbo].[ABCZaribSahmDahande] ADD  CONSTRAINT [DF_ABCZaribSahmDahande_Remain]  DEFAULT ((0)) FOR [Remain]";
            ExecuteCommand(query);

            // Returns the NEWID() key it generated as a one-row result set.
            query =
                @"CREATE PROCEDURE [dbo].[usp_ABCZaribSahmDahandeInsert]
(
	@GDoreMaliID uniqueidentifier,
	@Olaviat int,
	@GCbId uniqueidentifier,
	@AccKindCode int,
	@GTashimMabnaID uniqueidentifier,
	@UsedPercent decimal(18, 2),
	@Remain decimal(18, 2)
)
AS
SET NOCOUNT ON
DECLARE @ABCZaribSahmDahandeId uniqueidentifier
SET @ABCZaribSahmDahandeId = NEWID()
INSERT INTO [ABCZaribSahmDahande] (
	[ABCZaribSahmDahandeId],
	[GDoreMaliID],
	[Olaviat],
	[GCbId],
	[AccKindCode],
	[GTashimMabnaID],
	[UsedPercent],
	[Remain]
) VALUES (
	@ABCZaribSahmDahandeId,
	@GDoreMaliID,
	@Olaviat,
	@GCbId,
	@AccKindCode,
	@GTashimMabnaID,
	@UsedPercent,
	@Remain
)
SELECT @ABCZaribSahmDahandeId AS ABCZaribSahmDahandeId";
            ExecuteCommand(query);

            // The first definition joins the lookup tables only. It is replaced by the ALTER
            // below.
            query =
                @"CREATE VIEW [dbo].[View_ABCZaribSahmDahande]
AS
SELECT Asd.ABCZaribSahmDahandeId, Asd.GDoreMaliID, Asd.Olaviat, Asd.GCbId, Asd.AccKindCode, ak.AccKindName, ak.CostKindCode, ck.CostKindTitle,
	Asd.GTashimMabnaID, Asd.UsedPercent, Asd.Remain, Adm.DoreMaliCode, Adm.DoreMaliName, Vcp.SubDetailCode AS CbCode, Vcp.SubDetailName AS CbName,
	Tm.TashimMabnaCode, Tm.TashimMabnaName, tm.Executable, tm.ExecuteCode
FROM dbo.ABCZaribSahmDahande AS Asd INNER JOIN
    dbo.ABCDoreMali AS Adm ON Asd.GDoreMaliID = Adm.GDoreMaliID INNER JOIN
    dbo.ABCTashimMabna AS Tm ON Asd.GTashimMabnaID = Tm.GTashimMabnaID INNER JOIN
    dbo.View_CenterProjects AS Vcp ON Asd.GCbId = Vcp.gID INNER JOIN
    dbo.ABCAccKind AS ak ON Asd.AccKindCode = ak.AccKindCode INNER JOIN
    dbo.ABCCostKind AS ck ON ak.CostKindCode = ck.CostKindCode";
            ExecuteCommand(query);

            // Wraps the lookup joins and adds an INNER JOIN to tashim order master and detail rows
            // on GCbId and GDoreMaliID. A row with no matching order entry for its center or
            // project and period disappears from the view. A row matched by several order entries
            // appears once per entry, each with its own OrderNo and GCBGroupID.
            query =
                @"ALTER VIEW [dbo].[View_ABCZaribSahmDahande]
AS
SELECT TashimD.*, OrderNo, GCBGroupID
FROM (SELECT Asd.ABCZaribSahmDahandeId, Asd.GDoreMaliID, Asd.Olaviat, Asd.GCbId, Asd.AccKindCode, ak.AccKindName, ak.CostKindCode, ck.CostKindTitle,
		Asd.GTashimMabnaID, Asd.UsedPercent, Asd.Remain, Adm.DoreMaliCode, Adm.DoreMaliName, Vcp.SubDetailCode AS CbCode, Vcp.SubDetailName AS CbName,
		Tm.TashimMabnaCode, Tm.TashimMabnaName, tm.[Executable], tm.ExecuteCode
	  FROM dbo.ABCZaribSahmDahande AS Asd INNER JOIN
		dbo.ABCDoreMali AS Adm ON Asd.GDoreMaliID = Adm.GDoreMaliID INNER JOIN
		dbo.ABCTashimMabna AS Tm ON Asd.GTashimMabnaID = Tm.GTashimMabnaID INNER JOIN
		dbo.View_CenterProjects AS Vcp ON Asd.GCbId = Vcp.gID INNER JOIN
		dbo.ABCAccKind AS ak ON Asd.AccKindCode = ak.AccKindCode INNER JOIN
		dbo.ABCCostKind AS ck ON ak.CostKindCode = ck.CostKindCode) AS TashimD INNER JOIN
		(SELECT OrderNo, GCBGroupID, GDoreMaliID, GcbID FROM ABCTashimOrderMaster AS Atom INNER JOIN
			ABCTashimOrderDetail AS Atod ON Atom.GTashimOrderMasterID = Atod.GTashimOrderMasterID) AS Tor ON TashimD.GCbId = Tor.GcbID AND TashimD.GDoreMaliID = Tor.GDoreMaliID";
            ExecuteCommand(query);

            // Reads through the view, so an existing table row filtered out by the view's inner
            // joins returns no result.
            query =
                @"CREATE PROCEDURE [dbo].[usp_ABCZaribSahmDahandeSelect]
(
	@ABCZaribSahmDahandeId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM [View_ABCZaribSahmDahande]
WHERE [ABCZaribSahmDahandeId] = @ABCZaribSahmDahandeId";
            ExecuteCommand(query);

            // Despite its name, this procedure returns only the view rows of one period.
            query =
                @"CREATE PROCEDURE [dbo].[usp_ABCZaribSahmDahandeSelectAll]
(
	@GDoreMaliID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM [View_ABCZaribSahmDahande] WHERE GDoreMaliID = @GDoreMaliID";
            ExecuteCommand(query);

            // Replaces every column of the row with the given id, and changes no row if the id
            // does not match.
            query =
                @"CREATE PROCEDURE [dbo].[usp_ABCZaribSahmDahandeUpdate]
(
	@ABCZaribSahmDahandeId uniqueidentifier,
	@GDoreMaliID uniqueidentifier,
	@Olaviat int,
	@GCbId uniqueidentifier,
	@AccKindCode int,
	@GTashimMabnaID uniqueidentifier,
	@UsedPercent decimal(18, 2),
	@Remain decimal(18, 2)
)
AS
SET NOCOUNT ON
UPDATE
	[ABCZaribSahmDahande]
SET
	[GDoreMaliID] = @GDoreMaliID,
	[Olaviat] = @Olaviat,
	[GCbId] = @GCbId,
	[AccKindCode] = @AccKindCode,
	[GTashimMabnaID] = @GTashimMabnaID,
	[UsedPercent] = @UsedPercent,
	[Remain] = @Remain
WHERE
	[ABCZaribSahmDahandeId] = @ABCZaribSahmDahandeId";
            ExecuteCommand(query);

            query =
                @"CREATE PROCEDURE [dbo].[usp_ABCZaribSahmDahandeDelete]
(
	@ABCZaribSahmDahandeId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[ABCZaribSahmDahande]
WHERE
	[ABCZaribSahmDahandeId] = @ABCZaribSahmDahandeId";
            ExecuteCommand(query);
        }

        /// <summary>
        /// Defines the shared ABC views. Each view is created as a SELECT * placeholder and then
        /// redefined by an ALTER. View_ABCCPGroup must reach its final form before
        /// View_ABCTashimOrderDetail is altered, because that ALTER reads the GCGroupCode and
        /// CBGroupName columns that exist only in the final form.
        /// </summary>
        private void CreateAllViews()
        {
            var query =
                @"CREATE VIEW [dbo].[View_ABCAccKind]
AS
SELECT *
FROM   dbo.ABCAccKind";
            ExecuteCommand(query);

            // Both joins are INNER joins, so an acc kind without a matching cost kind or data
            // resource is left out.
            query =
                @"ALTER VIEW [dbo].[View_ABCAccKind]
AS
SELECT dbo.ABCAccKind.* , dbo.ABCCostKind.CostKindTitle, dbo.ABCDataResource.DataResourceTitle
FROM   dbo.ABCCostKind INNER JOIN dbo.ABCAccKind ON dbo.ABCCostKind.CostKindCode = dbo.ABCAccKind.CostKindCode INNER JOIN
       dbo.ABCDataResource ON dbo.ABCAccKind.DataResourceCode = dbo.ABCDataResource.DataResourceCode";
            ExecuteCommand(query);

            query =
                @"CREATE VIEW [dbo].[View_ABCAccKindCoding]
AS
SELECT *
FROM   dbo.ABCAccKind";
            ExecuteCommand(query);

            // The placeholder selected from ABCAccKind, but the final view reads ABCAccKindCoding.
            // Only tblCoding is an inner join. The RIGHT OUTER JOIN to subgroup6 and the two LEFT
            // joins keep every coding row and give NULL codes and names where a tafzil id has no
            // match.
            query =
                @"ALTER VIEW [dbo].[View_ABCAccKindCoding]
AS
SELECT dbo.ABCAccKindCoding.GAccKindCodingID, dbo.ABCAccKindCoding.GDoreMaliID, dbo.ABCAccKindCoding.GCenterProjectID, dbo.ABCAccKindCoding.GAccKindID,
	dbo.ABCAccKindCoding.GAccID, dbo.ABCAccKindCoding.GTafzilID, dbo.ABCAccKindCoding.GTafzilID5, dbo.ABCAccKindCoding.GTafzilID6, dbo.ABCAccKindCoding.RemainPrice,
	dbo.ABCAccKindCoding.EnterPrice, dbo.tblCoding.AccCode, dbo.tblCoding.AccName, subgroup.SubDetailCode AS TafzilCode, subgroup.SubDetailName AS TafzilName,
	subgroup5.SubDetailCode AS TafzilCode5, subgroup5.SubDetailName AS TafzilName5, subgroup6.SubDetailCode AS TafzilCode6, subgroup6.SubDetailName AS TafzilName6
FROM dbo.tblSubDetailGroup AS subgroup6 RIGHT OUTER JOIN
    dbo.ABCAccKindCoding INNER JOIN
    dbo.tblCoding ON dbo.ABCAccKindCoding.GAccID = dbo.tblCoding.GAccID ON subgroup6.GSubDetailID = dbo.ABCAccKindCoding.GTafzilID6 LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS subgroup5 ON dbo.ABCAccKindCoding.GTafzilID5 = subgroup5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS subgroup ON dbo.ABCAccKindCoding.GTafzilID = subgroup.GSubDetailID";
            ExecuteCommand(query);

            query =
                @"CREATE VIEW [dbo].[View_ABCCPGroup]
AS
SELECT *
FROM   dbo.ABCTashimOrderDetail";
            ExecuteCommand(query);

            // UNION ALL keeps duplicates and takes its column names from the first SELECT. Project
            // groups therefore appear under GCBGroupID, GCGroupCode and CBGroupName.
            query =
                @"ALTER VIEW [dbo].[View_ABCCPGroup]
AS
SELECT GCBGroupID, GCGroupCode, CBGroupName
FROM        dbo.ABCCBGroup
UNION ALL
SELECT ProjectGroupId, ProjectGroupCode, ProjectGroupName
FROM        dbo.ABCProjectGroup";
            ExecuteCommand(query);

            query =
                @"CREATE VIEW [dbo].[View_ABCTashimOrderDetail]
AS
SELECT *
FROM   dbo.ABCTashimOrderDetail";
            ExecuteCommand(query);

            // The INNER JOIN drops order details whose GcbID is not in View_CenterProjects. The
            // LEFT join to View_ABCCPGroup keeps details without a group and gives them NULL group
            // code and name.
            query =
                @"ALTER VIEW [dbo].[View_ABCTashimOrderDetail]
AS
SELECT  Abto.GTashimOrderDetailID, Abto.GTashimOrderMasterID, Abto.OrderNo, Abto.GcbID, Abto.GCBGroupID, Vcp.SubDetailCode AS cbCode, Vcp.SubDetailName AS cbName,
        Vcp.Kind AS CpKind, AbcGrp.GCGroupCode, AbcGrp.CBGroupName
FROM   dbo.ABCTashimOrderDetail AS Abto INNER JOIN dbo.View_CenterProjects AS Vcp ON Abto.GcbID = Vcp.gID LEFT OUTER JOIN
       View_ABCCPGroup AS AbcGrp ON Abto.GCBGroupID = AbcGrp.GCBGroupID";
            ExecuteCommand(query);

            query =
                @"CREATE VIEW [dbo].[View_ABCTashimOrderMaster]
AS
SELECT *
FROM   dbo.ABCAccKind";
            ExecuteCommand(query);

            // Adds period fields to each order master. A master whose GDoreMaliID has no
            // ABCDoreMali row is left out.
            query =
                @"ALTER VIEW [dbo].[View_ABCTashimOrderMaster]
AS
SELECT dbo.ABCTashimOrderMaster.GTashimOrderMasterID, dbo.ABCTashimOrderMaster.GDoreMaliID, dbo.ABCTashimOrderMaster.TashimPlaceCode,
	dbo.ABCDoreMali.DoreMaliCode, dbo.ABCDoreMali.DoreMaliName, dbo.ABCDoreMali.FromDate, dbo.ABCDoreMali.ToDate, dbo.ABCDoreMali.IsActive, dbo.ABCDoreMali.IsJari
FROM  dbo.ABCTashimOrderMaster INNER JOIN dbo.ABCDoreMali ON dbo.ABCTashimOrderMaster.GDoreMaliID = dbo.ABCDoreMali.GDoreMaliID";
            ExecuteCommand(query);
        }
    }

}
