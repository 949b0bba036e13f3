/*
 * Builds the ABCTashimReport allocation table and its view and procedures by sending a series of
 * T-SQL batches through ExecuteCommand. Each row carries a period, a center, account and
 * sub-detail keys, and three groups of amounts: direct, received from other centers and passed on
 * to other centers. usp_ABCTashimReportInsertDirect fills a period's direct amounts from
 * ABCDoreMaliReport. usp_ABCTashimReportInsertInDirect then spreads those amounts by percentage
 * rules. It records each share on the source center and again on the target center. The batches
 * depend on their order: columns must exist before the view that selects them, and each procedure
 * is created before it is altered.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void ABCTashimReport()
        {
            string strSql = "";
            strSql += "CREATE TABLE [dbo].[ABCTashimReport](" + "\r\n";
            strSql += "	[GABCTashimReportID] [uniqueidentifier] ROWGUIDCOL  NOT NULL," + "\r\n";
            strSql += "	[GDoreMaliID] [uniqueidentifier] NOT NULL," + "\r\n";
            strSql += "	[GCenterProjectID] [uniqueidentifier] NOT NULL," + "\r\n";
            strSql += "	[GAccKindID] [uniqueidentifier] NOT NULL," + "\r\n";
            strSql += "	[CostKindCode] [int] NOT NULL," + "\r\n";
            strSql += "	[DataResourceCode] [int] NOT NULL," + "\r\n";
            strSql += "	[GAccID] [uniqueidentifier] NOT NULL," + "\r\n";
            strSql += "	[GTafzilID] [uniqueidentifier] NOT NULL," + "\r\n";
            strSql += "	[GTafzilID5] [uniqueidentifier] NOT NULL," + "\r\n";
            strSql += "	[GTafzilID6] [uniqueidentifier] NOT NULL," + "\r\n";
            strSql += "	[DirectPaymentPrice] [decimal](18, 0) NOT NULL," + "\r\n";
            strSql += "	[DirectSarbarPrice] [decimal](18, 0) NOT NULL," + "\r\n";
            strSql += "	[DirectCostPrice] [decimal](18, 0) NOT NULL," + "\r\n";
            strSql += "	[OtherPaymentPrice] [decimal](18, 0) NOT NULL," + "\r\n";
            strSql += "	[OtherSarbarPrice] [decimal](18, 0) NOT NULL," + "\r\n";
            strSql += "	[OtherCostPrice] [decimal](18, 0) NOT NULL," + "\r\n";
            strSql += " CONSTRAINT [PK_ABCTashimReport] PRIMARY KEY CLUSTERED" + "\r\n";
            strSql += "(" + "\r\n";
            strSql += "	[GABCTashimReportID] ASC" + "\r\n";
            strSql += ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]" + "\r\n";
            strSql += ") ON [PRIMARY]";

            // The table is created alone in its batch and the defaults are attached afterwards,
            // because the ALTER TABLE statements need the table to exist first.
            ExecuteCommand(strSql);
            #region : Query
            // Every price column defaults to 0 and the key to a new GUID. Both procedures below
            // name only some of the amount columns in their inserts, and the rest take 0 instead
            // of breaking the NOT NULL rule.
            strSql = @"ALTER TABLE [dbo].[ABCTashimReport] ADD  CONSTRAINT [DF_ABCTashimReport_GABCTashimReportID]  DEFAULT (newid()) FOR [GABCTashimReportID]
ALTER TABLE [dbo].[ABCTashimReport] ADD  CONSTRAINT [DF_ABCTashimReport_DirectPaymentPrice]  DEFAULT ((0)) FOR [DirectPaymentPrice]
ALTER TABLE [dbo].[ABCTashimReport] ADD  CONSTRAINT [DF_ABCTashimReport_DirectSarbarPrice]  DEFAULT ((0)) FOR [DirectSarbarPrice]
ALTER TABLE [dbo].[ABCTashimReport] ADD  CONSTRAINT [DF_ABCTashimReport_DirectCostPrice]  DEFAULT ((0)) FOR [DirectCostPrice]
ALTER TABLE [dbo].[ABCTashimReport] ADD  CONSTRAINT [DF_ABCTashimReport_OtherPaymentPrice]  DEFAULT ((0)) FOR [OtherPaymentPrice]
ALTER TABLE [dbo].[ABCTashimReport] ADD  CONSTRAINT [DF_ABCTashimReport_OtherSarbarPrice]  DEFAULT ((0)) FOR [OtherSarbarPrice]
ALTER TABLE [dbo].[ABCTashimReport] ADD  CONSTRAINT [DF_ABCTashimReport_OtherCostPrice]  DEFAULT ((0)) FOR [OtherCostPrice]";
            #endregion : Query
            ExecuteCommand(strSql);

            // CREATE VIEW must be the first statement of its batch, so it gets its own
            // ExecuteCommand call; its SELECT * body is replaced by the ALTER VIEW further down.
            strSql = "CREATE VIEW [dbo].[View_ABCTashimReport]" + "\r\n";
            strSql += "AS" + "\r\n";
            strSql += "SELECT * FROM ABCTashimReport";
            ExecuteCommand(strSql);

            // These three columns must be added before the ALTER VIEW below, which selects them by
            // name; like the other amounts they default to 0.
            strSql = @"ALTER TABLE dbo.ABCTashimReport ADD
	TashimToOtherPaymentPrice decimal(18, 0) NOT NULL CONSTRAINT DF_ABCTashimReport_OtherPaymentPrice1 DEFAULT ((0)),
	TashimToOtherSarbarPrice decimal(18, 0) NOT NULL CONSTRAINT DF_ABCTashimReport_OtherSarbarPrice1 DEFAULT ((0)),
	TashimToOtherCostPrice decimal(18, 0) NOT NULL CONSTRAINT DF_ABCTashimReport_OtherCostPrice1 DEFAULT ((0))";
            ExecuteCommand(strSql);

            // The inner joins drop any report row whose center, account, parent account, account
            // kind, cost kind or data resource has no match. The three sub-detail levels and the
            // order subquery are left outer joins, so they give NULL names and order fields when
            // absent. KolCode and KolName come from the account's parent row in tblCoding. The
            // order subquery matches on both center and period, and a report row appears once per
            // matching order detail.
            strSql = @"ALTER VIEW [dbo].[View_ABCTashimReport]
AS
SELECT Admr.GABCTashimReportID, Admr.GDoreMaliID, Admr.GCenterProjectID, Admr.GAccKindID, Admr.GAccID, Admr.GTafzilID, Admr.GTafzilID5, Admr.GTafzilID6,
    dbo.tblCoding.AccCode, dbo.tblCoding.AccName, KC.AccCode AS KolCode, KC.AccName AS KolName, Sdtl4.SubDetailCode AS TafzilCode, Sdtl4.SubDetailName AS TafzilName,
    Sdtl5.SubDetailCode AS TafzilCode5, Sdtl5.SubDetailName AS TafzilName5, Sdtl6.SubDetailCode AS TafzilCode6, Sdtl6.SubDetailName AS TafzilName6,
    Admr.DirectPaymentPrice, Admr.DirectSarbarPrice, Admr.DirectCostPrice, Admr.OtherPaymentPrice, Admr.OtherSarbarPrice, Admr.OtherCostPrice,
	Admr.TashimToOtherPaymentPrice, Admr.TashimToOtherSarbarPrice, Admr.TashimToOtherCostPrice, Admr.CostKindCode, Ck.CostKindTitle, Admr.DataResourceCode,
	Cr.DataResourceTitle, Vcp.SubDetailCode AS CbCode, Vcp.SubDetailName AS CbName, Ack.AccKindName, OrderNo, GCBGroupID
FROM dbo.ABCTashimReport AS Admr INNER JOIN
    dbo.View_CenterProjects AS Vcp ON Admr.GCenterProjectID = Vcp.gID INNER JOIN
    dbo.tblCoding ON Admr.GAccID = dbo.tblCoding.GAccID INNER JOIN
    dbo.tblCoding AS KC ON dbo.tblCoding.GParentID = KC.GAccID INNER JOIN
    dbo.ABCAccKind AS Ack ON Admr.GAccKindID = Ack.GAccKindID INNER JOIN
    dbo.ABCCostKind AS Ck ON Admr.CostKindCode = Ck.CostKindCode INNER JOIN
    dbo.ABCDataResource AS Cr ON Admr.DataResourceCode = Cr.DataResourceCode LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl4 ON Admr.GTafzilID = Sdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON Admr.GTafzilID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON Admr.GTafzilID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN
	(SELECT OrderNo, GCBGroupID, GDoreMaliID, GcbID FROM ABCTashimOrderMaster AS Atom INNER JOIN
			ABCTashimOrderDetail AS Atod ON Atom.GTashimOrderMasterID = Atod.GTashimOrderMasterID) AS Tor ON Admr.GCenterProjectID = Tor.GcbID AND Admr.GDoreMaliID = Tor.GDoreMaliID";
            ExecuteCommand(strSql);

            // A placeholder procedure is created first so the ALTER PROCEDURE in the next batch
            // has an object to change; CREATE PROCEDURE must also stand alone in its batch.
            strSql = "CREATE PROCEDURE [dbo].[usp_ABCTashimReportInsertDirect]" + "\r\n";
            strSql += "AS" + "\r\n";
            strSql += "SELECT * FROM ABCTashimReport";
            ExecuteCommand(strSql);

            // Deletes every row of the given period before inserting, so a second run for the same
            // period replaces earlier results, including rows added by the indirect procedure.
            // RemainPrice goes to DirectPaymentPrice when the kind's CostKindCode is 1 and to
            // DirectSarbarPrice when it is 2. Any other code puts 0 in both, and EnterPrice always
            // fills DirectCostPrice. Example: RemainPrice 500, EnterPrice 800 and code 2 give 0,
            // 500 and 800.
            strSql = @"ALTER PROCEDURE [dbo].[usp_ABCTashimReportInsertDirect]
(
	@GDoreMaliID uniqueidentifier
)
AS
BEGIN
	DELETE FROM [ABCTashimReport] WHERE GDoreMaliID = @GDoreMaliID
	INSERT INTO [dbo].[ABCTashimReport]
	(
		[GDoreMaliID], [GCenterProjectID], [GAccKindID], [CostKindCode], [DataResourceCode], [GAccID], [GTafzilID],
		[GTafzilID5], [GTafzilID6], [DirectPaymentPrice], [DirectSarbarPrice], [DirectCostPrice]
	)
	SELECT Akt.GDoreMaliId, GCenterProjectId, Akt.GAccKindId, CostKindCode, DataResourceCode, GAccID, GTafzilID, GTafzilID5, GTafzilID6,
		CASE Ak.CostKindCode WHEN 1 THEN RemainPrice ELSE 0 END AS DirectPaymentPrice,
		CASE Ak.CostKindCode WHEN 2 THEN RemainPrice ELSE 0 END AS DirectSarbarPrice, EnterPrice AS DirectCostPrice
	FROM ABCDoreMaliReport AS Akt INNER JOIN ABCAccKind AS Ak ON Akt.GAccKindID = Ak.GAccKindID
	WHERE Akt.GDoreMaliId = @GDoreMaliID
END";
            ExecuteCommand(strSql);

            strSql = "CREATE PROCEDURE [dbo].[usp_ABCTashimReportInsertInDirect]" + "\r\n";
            strSql += "AS" + "\r\n";
            strSql += "SELECT * FROM ABCTashimReport";
            ExecuteCommand(strSql);

            // The period's rows are first copied into #SahmDahande, so both inserts read only rows
            // that existed before the call and never the rows they add. Each snapshot row matched
            // by a rule on center and AccKindCode yields one row per rule detail. The first insert
            // stores the share under the source center in the TashimToOther columns, and the
            // second stores it under the detail's target center in the Other columns. Example:
            // ZaribPercent 25 on DirectPaymentPrice 1000 gives 250. The target columns are
            // decimal(18, 0), so fractions are not kept.
            strSql = @"ALTER PROCEDURE [dbo].[usp_ABCTashimReportInsertInDirect]
(
    @GDoreMaliID uniqueidentifier
)
AS
SELECT * FROM ABCTashimReport
BEGIN
	SELECT GABCTashimReportID, GCenterProjectId, AccKindCode, DirectPaymentPrice, DirectSarbarPrice, DirectCostPrice,
		ABCAccKind.GAccKindId, ABCAccKind.CostKindCode, ABCTashimReport.DataResourceCode, GAccID, GTafzilID, GTafzilID5, GTafzilID6
	INTO #SahmDahande
	FROM ABCTashimReport INNER JOIN ABCAccKind ON ABCTashimReport.GAccKindId = ABCAccKind.GAccKindId
	WHERE ABCTashimReport.GDoreMaliID = @GDoreMaliID
	--SELECT * FROM #SahmDahande
	INSERT INTO [dbo].[ABCTashimReport] ([GDoreMaliID], [GCenterProjectID], [GAccKindID], [CostKindCode], [DataResourceCode],
		[GAccID], [GTafzilID], [GTafzilID5], [GTafzilID6], [TashimToOtherPaymentPrice], [TashimToOtherSarbarPrice], [TashimToOtherCostPrice])
	SELECT [GDoreMaliID], Azg.GCbId AS [GCenterProjectID], [GAccKindID], [CostKindCode], [DataResourceCode],
		[GAccID], [GTafzilID], [GTafzilID5], [GTafzilID6], Azgd.ZaribPercent * DirectPaymentPrice / 100 AS [TashimToOtherPaymentPrice],
		Azgd.ZaribPercent * DirectSarbarPrice / 100 AS [TashimToOtherSarbarPrice], Azgd.ZaribPercent * DirectCostPrice / 100 AS [TashimToOtherCostPrice]
	--SELECT Azg.GCbId AS DahandeId, Azg.AccKindCode, Azgd.GCbId AS GirandeId, Azgd.ZaribPercent, DirectCostPrice, DirectPaymentPrice, DirectSarbarPrice
	FROM ABCDirectZaribSahmGiriDetail AS Azgd INNER JOIN ABCDirectZaribSahmGiri AS Azg ON Azgd.ABCDirectZaribSahmGiriId = Azg.ABCDirectZaribSahmGiriId INNER JOIN
		#SahmDahande ON Azg.GCbId = GCenterProjectId AND Azg.AccKindCode = #SahmDahande.AccKindCode
	WHERE GDoreMaliID = @GDoreMaliID
	INSERT INTO [dbo].[ABCTashimReport] ([GDoreMaliID], [GCenterProjectID], [GAccKindID], [CostKindCode], [DataResourceCode],
		[GAccID], [GTafzilID], [GTafzilID5], [GTafzilID6], [OtherPaymentPrice], [OtherSarbarPrice], [OtherCostPrice])
	SELECT [GDoreMaliID], Azgd.[GCbId] AS [GCenterProjectID], [GAccKindID], [CostKindCode], [DataResourceCode],
		[GAccID], [GTafzilID], [GTafzilID5], [GTafzilID6], Azgd.ZaribPercent * DirectPaymentPrice / 100 AS [OtherPaymentPrice],
		Azgd.ZaribPercent * DirectSarbarPrice / 100 AS [OtherSarbarPrice], Azgd.ZaribPercent * DirectCostPrice / 100 AS [OtherCostPrice]
	--SELECT Azg.GCbId AS DahandeId, Azg.AccKindCode, Azgd.GCbId AS GirandeId, Azgd.ZaribPercent, DirectCostPrice, DirectPaymentPrice, DirectSarbarPrice
	FROM ABCDirectZaribSahmGiriDetail AS Azgd INNER JOIN ABCDirectZaribSahmGiri AS Azg ON Azgd.ABCDirectZaribSahmGiriId = Azg.ABCDirectZaribSahmGiriId INNER JOIN
		#SahmDahande ON Azg.GCbId = GCenterProjectId AND Azg.AccKindCode = #SahmDahande.AccKindCode
	WHERE GDoreMaliID = @GDoreMaliID
	DROP TABLE #SahmDahande
END";
            ExecuteCommand(strSql);

        }
    }
}
