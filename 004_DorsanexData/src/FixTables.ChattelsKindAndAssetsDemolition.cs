/*
 * Builds part of the fixed-asset schema and its lookup data by sending literal SQL Server scripts
 * through ExecuteCommand, one after another. Each method handles one table or view: it seeds rows,
 * reshapes ChattelsKind's account columns, creates the demolition header and detail tables, or
 * defines views that join these tables to tblCoding, tblSubDetailGroup and the cost centers. The
 * views depend on each other and on those tables. View_CenterProjects, the new ChattelsKind
 * columns and the AssetsDemolition tables must exist before View_DemolPrice and View_ChattelsFact
 * are altered. None of the methods keeps state of its own.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Seeds one YearMonthSanadType row with code 2. Unlike ChattelsCreatType below, the INSERT
        /// has no existence check, so a second run adds another row with code 2 unless a key or
        /// unique constraint on the table rejects it.
        /// </summary>
        private void YearMonthSanadType()
        {
            const string cmmd =
@"INSERT INTO YearMonthSanadType(YearMonthSanadTypeCode, YearMonthSanadTypeName) VALUES (2, N'استهلاک اموال')";
            ExecuteCommand(cmmd);
        }
        /// <summary>
        /// Upserts the two ChattelsCreatType rows so the method can run again without duplicating
        /// them. Each script looks for a row by CreatTypeID. If none exists, it inserts only the
        /// code and name and leaves the ID to the table. If one exists, it rewrites that row's code
        /// and name. For example, a first run on an empty table takes the INSERT branch twice, and
        /// a later run takes the UPDATE branch for rows whose IDs are 1 and 2.
        /// </summary>
        private void ChattelsCreatType()
        {
            var cmmd =
@"IF NOT EXISTS (SELECT TOP 1 1 FROM ChattelsCreatType WHERE CreatTypeID = 1)
	INSERT INTO ChattelsCreatType(CreatTypeCode, CreatTypeName) VALUES (1, N'ثبت دستی')
ELSE
	UPDATE ChattelsCreatType SET CreatTypeCode = 1, CreatTypeName = N'ثبت دستی' WHERE CreatTypeID = 1";
            ExecuteCommand(cmmd);
            // Uses the same check-then-write shape, keyed on CreatTypeID 2 rather than on the
            // code. A row that already has code 2 under another ID therefore does not stop the
            // insert.
            cmmd = 
@"IF NOT EXISTS (SELECT TOP 1 1 FROM ChattelsCreatType WHERE CreatTypeID = 2)
	INSERT INTO ChattelsCreatType(CreatTypeCode, CreatTypeName) VALUES (2, N'حواله')
ELSE
	UPDATE ChattelsCreatType SET CreatTypeCode = 2, CreatTypeName = N'حواله' WHERE CreatTypeID = 2";
            ExecuteCommand(cmmd);
        }
        /// <summary>
        /// Replaces ChattelsKind's old detail columns with four account groups (Cost, EA, Asset and
        /// Payable), then rebuilds View_ChattelsKind over them. Each group gets an account ID plus
        /// three levels, 4 to 6, where an int Kind column is paired with a sub-detail ID, so a
        /// group is seven columns. Every added column allows NULL, which lets the ALTERs succeed on
        /// a table that already holds rows.
        /// </summary>
        private void ChattelsKind()
        {
            // Each drop is its own command, so the old columns are removed one at a time. None of
            // the dropped names is referenced by the view built at the end of this method.
            var cmmd = @"ALTER TABLE dbo.ChattelsKind DROP COLUMN CostGDetailID";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind DROP COLUMN CostGDetailID5";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind DROP COLUMN CostGDetailID6";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind DROP COLUMN EAGDetailID";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind DROP COLUMN EAGDetailID5";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind DROP COLUMN EAGDetailID6";
            ExecuteCommand(cmmd);
            
            // CostGAccID is matched to tblCoding.GAccID and each CostTafzilIDn to
            // tblSubDetailGroup.GSubDetailID by the view below. The CostTafzilnKind ints are only
            // stored and selected, never joined.
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD CostGAccID uniqueidentifier NULL";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD CostTafzil4Kind int NULL";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD CostTafzilID4 uniqueidentifier NULL";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD CostTafzil5Kind int NULL";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD CostTafzilID5 uniqueidentifier NULL";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD CostTafzil6Kind int NULL";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD CostTafzilID6 uniqueidentifier NULL";
            ExecuteCommand(cmmd);

            // The EA group has the same seven-column layout as Cost. View_DemolPrice reads the
            // Cost and EA columns for each demolition detail row, while the Asset and Payable
            // groups appear in this file only through View_ChattelsKind.
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD EAGAccID uniqueidentifier NULL";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD EATafzil4Kind int NULL";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD EATafzilID4 uniqueidentifier NULL";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD EATafzil5Kind int NULL";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD EATafzilID5 uniqueidentifier NULL";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD EATafzil6Kind int NULL";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD EATafzilID6 uniqueidentifier NULL";
            ExecuteCommand(cmmd);

            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD AssetGAccID uniqueidentifier NULL";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD AssetTafzil4Kind int NULL";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD AssetTafzilID4 uniqueidentifier NULL";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD AssetTafzil5Kind int NULL";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD AssetTafzilID5 uniqueidentifier NULL";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD AssetTafzil6Kind int NULL";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD AssetTafzilID6 uniqueidentifier NULL";
            ExecuteCommand(cmmd);

            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD PayableGAccID uniqueidentifier NULL";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD PayableTafzil4Kind int NULL";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD PayableTafzilID4 uniqueidentifier NULL";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD PayableTafzil5Kind int NULL";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD PayableTafzilID5 uniqueidentifier NULL";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD PayableTafzil6Kind int NULL";
            ExecuteCommand(cmmd);
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD PayableTafzilID6 uniqueidentifier NULL";
            ExecuteCommand(cmmd);

            // Links the kind itself to a sub-detail. View_ChattelsKind adds that sub-detail's code
            // and name, and View_DemolPrice exposes the ID as GChattelsKindSubDetailId.
            cmmd = @"ALTER TABLE dbo.ChattelsKind ADD GSubDetailId uniqueidentifier NULL";
            ExecuteCommand(cmmd);
            
            // Creates a one-column placeholder so the view exists; the ALTER that follows supplies
            // the real body. ALTER VIEW needs an existing view, and CREATE VIEW fails in SQL
            // Server when the name is already taken.
            cmmd = @"CREATE VIEW [dbo].[View_ChattelsKind] AS SELECT 1 AS Id";
            ExecuteCommand(cmmd);
            // Every join is LEFT OUTER, so no ChattelsKind row is lost when an account or
            // sub-detail reference is NULL or matches nothing; those aliases simply yield NULL
            // codes and names. Each of the twelve level IDs needs its own tblSubDetailGroup alias.
            // Because ck.* is expanded when the view is altered, columns added to ChattelsKind
            // later do not appear until the view is redefined or refreshed.
            cmmd = @"ALTER View [dbo].[View_ChattelsKind] AS
SELECT ck.*, Sdtl.SubDetailCode, Sdtl.SubDetailName,
    CCOST.AccCode AS CostAccCode, CCOST.AccName AS CostAccName,
	CEA.AccCode AS EAAccCode, CEA.AccName AS EAAccName,
	CAS.AccCode AS AssetAccCode, CAS.AccName AS AssetAccName,
	CPAY.AccCode AS PayableAccCode, CPAY.AccName AS PayableAccName,
	sdgC4.SubDetailCode AS CostTafzilID4Code, sdgC4.SubDetailName AS CostTafzilID4Name,
	sdgC5.SubDetailCode AS CostTafzilID5Code, sdgC5.SubDetailName AS CostTafzilID5Name,
	sdgC6.SubDetailCode AS CostTafzilID6Code, sdgC6.SubDetailName AS CostTafzilID6Name,
	sdgE4.SubDetailCode AS EATafzilID4Code, sdgE4.SubDetailName AS EATafzilID4Name,
	sdgE5.SubDetailCode AS EATafzilID5Code, sdgE5.SubDetailName AS EATafzilID5Name,
	sdgE6.SubDetailCode AS EATafzilID6Code, sdgE6.SubDetailName AS EATafzilID6Name,
	sdgAS4.SubDetailCode AS AssetTafzilID4Code, sdgAS4.SubDetailName AS AssetTafzilID4Name,
	sdgAS5.SubDetailCode AS AssetTafzilID5Code, sdgAS5.SubDetailName AS AssetTafzilID5Name,
	sdgAS6.SubDetailCode AS AssetTafzilID6Code, sdgAS6.SubDetailName AS AssetTafzilID6Name,
	sdgP4.SubDetailCode AS PayableTafzilID4Code, sdgP4.SubDetailName AS PayableTafzilID4Name,
	sdgP5.SubDetailCode AS PayableTafzilID5Code, sdgP5.SubDetailName AS PayableTafzilID5Name,
	sdgP6.SubDetailCode AS PayableTafzilID6Code, sdgP6.SubDetailName AS PayableTafzilID6Name
FROM ChattelsKind ck LEFT OUTER JOIN
    dbo.tblCoding AS CCOST ON ck.CostGAccID = CCOST.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS CEA ON ck.EAGAccID = CEA.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS CAS ON ck.AssetGAccID = CAS.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS CPAY ON ck.PayableGAccID = CPAY.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgC4 ON ck.CostTafzilID4 = sdgC4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS sdgC5 ON ck.CostTafzilID5 = sdgC5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgC6 ON ck.CostTafzilID6 = sdgC6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgE4 ON ck.EATafzilID4 = sdgE4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS sdgE5 ON ck.EATafzilID5 = sdgE5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgE6 ON ck.EATafzilID6 = sdgE6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgAS4 ON ck.AssetTafzilID4 = sdgAS4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS sdgAS5 ON ck.AssetTafzilID5 = sdgAS5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgAS6 ON ck.AssetTafzilID6 = sdgAS6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgP4 ON ck.PayableTafzilID4 = sdgP4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS sdgP5 ON ck.PayableTafzilID5 = sdgP5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgP6 ON ck.PayableTafzilID6 = sdgP6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl ON ck.GSubDetailId = Sdtl.GSubDetailId";
            ExecuteCommand(cmmd);

        }
        /// <summary>
        /// Defines View_DemolPrice, which lists each demolition detail price with its year and
        /// month. It adds the asset kind's Cost and EA accounts and levels, plus the sub-details of
        /// the kind, division, branch and cost center or project.
        /// </summary>
        private void View_DemolPrice()
        {
            // The placeholder reads from AssetsDemolitionDetail, so that table must already exist
            // before this CREATE runs.
            var cmmd = 
@"CREATE VIEW [dbo].[View_DemolPrice]
AS
SELECT  TOP 1 1 AS ID
FROM    dbo.AssetsDemolitionDetail ";
            ExecuteCommand(cmmd);
            // The INNER JOINs keep only detail rows whose header, View_CenterProjects entry,
            // ChattelsInfo row and ChattelsKind row all exist, so a detail with a NULL GChattelsID
            // never shows. Division and branch are LEFT joins: an asset without them still
            // appears, with NULL GDivisionSubDetailId or GBranchSubDetailId. The body needs the
            // Cost and EA columns added in ChattelsKind and the GSubDetailID5 and GSubDetailID6
            // columns added in AssetsDemolition.
            cmmd = 
@"ALTER VIEW [dbo].[View_DemolPrice]
AS
SELECT Ctk.CostGAccID, Chi.GChattelsKindID, Adm.DemolYear, Adm.DemolMonth, Admd.DemolPrice, Admd.GcbID, VCP.GSubDetailID AS VcpSubDetailID, Ctk.CostTafzil4Kind, Ctk.CostTafzil5Kind,
	 Ctk.CostTafzil6Kind, Ctk.CostTafzilID4, Ctk.CostTafzilID5, Ctk.CostTafzilID6, Ctk.EAGAccID, Ctk.EATafzil4Kind, Ctk.EATafzil5Kind, Ctk.EATafzil6Kind, Ctk.EATafzilID4,
	 Ctk.EATafzilID5, Ctk.EATafzilID6, Ctk.GSubDetailId AS GChattelsKindSubDetailId, Chi.GDivisionID, Chi.GBranchID, Av.GSubDetailId AS GDivisionSubDetailId,
	 Br.GSubDetailId AS GBranchSubDetailId, Chi.[GChattelsID], Admd.GSubDetailID5, Admd.GSubDetailID6
FROM dbo.AssetsDemolitionDetail AS Admd INNER JOIN
     dbo.AssetsDemolition AS Adm ON Admd.GDemolitionID = Adm.GDemolitionID INNER JOIN
     dbo.View_CenterProjects AS VCP ON Admd.GcbID = VCP.gID INNER JOIN
     dbo.ChattelsInfo AS Chi ON Admd.GChattelsID = Chi.GChattelsID INNER JOIN
     dbo.ChattelsKind AS Ctk ON Ctk.GChattelsKindID = Chi.GChattelsKindID LEFT OUTER JOIN
     dbo.AssetsDivision AS Av ON Av.GAssetsDivisionID = Chi.GDivisionID LEFT OUTER JOIN
     dbo.Branches AS Br ON Br.GBranchId = Chi.GBranchID";
            ExecuteCommand(cmmd);
        }
        /// <summary>
        /// Merges cost centers and projects into one lookup keyed by gID, which the demolition and
        /// fact views join on GcbID.
        /// </summary>
        private void View_CenterProjects()
        {
            // This first definition has only two columns; the ALTER below replaces it with the
            // full shape.
            var cmmd =
@"CREATE VIEW [dbo].[View_CenterProjects]
AS
SELECT        GcbID AS gID, GSubDetailID
FROM            dbo.tblCenterBase
Union ALL
SELECT GProjectInfoID AS gID, GSubDetailID
FROM          dbo.ProjectInfo";
            ExecuteCommand(cmmd);
            // Kind marks the source: 1 for tblCenterBase and 2 for ProjectInfo. UNION ALL keeps
            // both lists without removing duplicates. The INNER JOIN to tblSubDetailGroup drops
            // any center or project whose GSubDetailID has no sub-detail row, which also hides it
            // from every view that inner-joins this one.
            cmmd = 
@"ALTER VIEW [dbo].[View_CenterProjects]
AS
SELECT 1 AS Kind, dbo.tblCenterBase.GcbID AS gID, dbo.tblCenterBase.GSubDetailID, dbo.tblSubDetailGroup.SubDetailCode, dbo.tblSubDetailGroup.SubDetailName
FROM   dbo.tblCenterBase INNER JOIN dbo.tblSubDetailGroup ON dbo.tblCenterBase.GSubDetailID = dbo.tblSubDetailGroup.GSubDetailID
Union ALL
SELECT 2 AS Kind, dbo.ProjectInfo.GProjectInfoID AS gID, dbo.ProjectInfo.GSubDetailID, dbo.tblSubDetailGroup.SubDetailCode, dbo.tblSubDetailGroup.SubDetailName
FROM   dbo.ProjectInfo INNER JOIN dbo.tblSubDetailGroup ON dbo.ProjectInfo.GSubDetailID = dbo.tblSubDetailGroup.GSubDetailID";
            ExecuteCommand(cmmd);

        }

        /// <summary>
        /// Lists recorded actions on assets, one row per event, drawn from ChattelsInfo and seven
        /// operation tables. Most branches convert a stored date with dbo.DateMDToSHD2, but the
        /// AssetsUseSurPlus branch returns ShDateLetter as stored. Branches that inner-join
        /// View_CenterProjects drop events whose center is missing there. The AssetsExitFromOrgan
        /// and AssetsEsghat branches skip that join and leave GCostCenterID NULL and CostCenterName
        /// empty.
        /// </summary>
        private void View_ChattelsFact()
        {
            // The placeholder copies ChattelsInfo's columns only so the view exists for the ALTER
            // that follows.
            var cmmd =
@"CREATE VIEW [dbo].[View_ChattelsFact]
AS
SELECT * FROM dbo.ChattelsInfo";
            ExecuteCommand(cmmd);
            // Column names come from the first branch, and each later branch must supply the same
            // number of columns in the same order. ChattelsActID is 1 for ChattelsInfo and
            // AssetsSurPlus, 2 for transfer, revaluation, basic repair and AssetsUseSurPlus, and 4
            // for exit and Esghat. AssetsStatusCode is read from ChattelsInfo in the first branch;
            // it is 0 for transfer and use, 1 for revaluation, repair and surplus, and 2 for exit
            // and Esghat. Only the AssetsUseSurPlus branch fills the receiver, and its INNER JOIN
            // to tblSubDetailGroup requires that sub-detail to exist.
            cmmd = 
@"ALTER VIEW [dbo].[View_ChattelsFact]
AS
SELECT CI.GChattelsID, 1 AS ChattelsActID, N'ثبت دارایی ثابت' AS ChattelsActName, CI.DemolTypeCode, CI.DemolTypeYear, dbo.DateMDToSHD2(BuyDate) AS FactDate, CI.PayPrice, CI.AssetsStatusCode, CI.GcbID AS GCostCenterID,
       VCP.SubDetailName AS CostCenterName, '' AS TahvilGirande , '00000000-0000-0000-0000-000000000000' AS GTahvilGirandeID, GSubDetailID5, GSubDetailID6
FROM   dbo.ChattelsInfo AS CI INNER JOIN
       View_CenterProjects AS VCP ON CI.GcbID = VCP.GID
UNION ALL
SELECT GChattelsID, 2 AS ChattelsActID, N'جابجایی دارایی ثابت' AS ChattelsActName, 0 AS DemolTypeCode, 0 AS DemolTypeYear, dbo.DateMDToSHD2([DateLetter]) AS FactDate, 0 AS PayPrice, 0 AS AssetsStatusCode,
       GTocbID AS GCostCenterID, VCP.SubDetailName AS CostCenterName, '' AS TahvilGirande , '00000000-0000-0000-0000-000000000000' AS GTahvilGirandeID, Ast.GSubDetailID5, Ast.GSubDetailID6
FROM   dbo.AssetsTransfer AS Ast INNER JOIN
       dbo.AssetsTransferDetail ON Ast.GAssetsTransferID = dbo.AssetsTransferDetail.GAssetsTransferID INNER JOIN
       View_CenterProjects AS VCP ON Ast.GTocbID = VCP.GID
UNION ALL
SELECT GChattelsID, 2 AS ChattelsActID, N'تجدید ارزیابی دارایی ثابت' AS ChattelsActName, 0 AS DemolTypeCode, 0 AS DemolTypeYear, dbo.DateMDToSHD2([DateLetter]) AS FactDate, [BuyPrice] AS PayPrice, 1 AS AssetsStatusCode,
       AR.GcbID AS GCostCenterID, VCP.SubDetailName AS CostCenterName, '' AS TahvilGirande , '00000000-0000-0000-0000-000000000000' AS GTahvilGirandeID, '00000000-0000-0000-0000-000000000000' AS GSubDetailID5, '00000000-0000-0000-0000-000000000000' AS GSubDetailID6
FROM   AssetsRevaluation AS AR INNER JOIN
       AssetsRevaluationDetail ON AR.GAssetsRevaluationID = AssetsRevaluationDetail.GAssetsRevaluationID INNER JOIN
       View_CenterProjects AS VCP ON AR.GcbID = VCP.GID
UNION ALL
SELECT GChattelsID, 2 AS ChattelsActID, N'تعمیر اساسی دارایی ثابت' AS ChattelsActName, 0 AS DemolTypeCode, 0 AS DemolTypeYear, dbo.DateMDToSHD2([DateLetter]) AS FactDate, 0 AS PayPrice, 1 AS AssetsStatusCode,
       AA.GcbID AS GCostCenterID, VCP.SubDetailName AS CostCenterName, '' AS TahvilGirande , '00000000-0000-0000-0000-000000000000' AS GTahvilGirandeID, '00000000-0000-0000-0000-000000000000' AS GSubDetailID5, '00000000-0000-0000-0000-000000000000' AS GSubDetailID6
FROM   [dbo].[AssetsBasicRepair] AS AA INNER JOIN
       View_CenterProjects AS VCP ON AA.GcbID = VCP.GID
UNION ALL
SELECT GChattelsID, 1 AS ChattelsActID, N'اعلام مازاد دارایی ثابت' AS ChattelsActName, 0 AS DemolTypeCode, 0 AS DemolTypeYear, dbo.DateMDToSHD2([DateLetter]) AS FactDate, 0 AS PayPrice, 1 AS AssetsStatusCode,
       AL.GcbID AS GCostCenterID, VCP.SubDetailName AS CostCenterName, '' AS TahvilGirande , '00000000-0000-0000-0000-000000000000' AS GTahvilGirandeID, '00000000-0000-0000-0000-000000000000' AS GSubDetailID5, '00000000-0000-0000-0000-000000000000' AS GSubDetailID6
FROM   [dbo].[AssetsSurPlus] AS AL INNER JOIN
       [dbo].[AssetsSurPlusDetail] AS AD ON AL.GAssetsSurPlusID = AD.GAssetsSurPlusID INNER JOIN
       View_CenterProjects AS VCP ON AL.GcbID = VCP.GID
UNION ALL
SELECT GChattelsID, 2 AS ChattelsActID, N'تحویل دارایی ثابت' AS ChattelsActName, 0 AS DemolTypeCode, 0 AS DemolTypeYear, [ShDateLetter] AS FactDate, 0 AS PayPrice, 0 AS AssetsStatusCode, AP.GcbID AS GCostCenterID,
       VCP.SubDetailName AS CostCenterName, tsdg.SubDetailName AS TahvilGirande , AP.GSubDetailId AS GTahvilGirandeID, AP.GSubDetailID5, AP.GSubDetailID6
FROM   [dbo].[AssetsUseSurPlus] AS AP INNER JOIN
       [dbo].[AssetsUseSurPlusDetail] ON AP.GAssetsUseSurPlusID = [AssetsUseSurPlusDetail].GAssetsUseSurPlusID INNER JOIN
       View_CenterProjects AS VCP ON AP.GcbID = VCP.GID INNER JOIN
       tblSubDetailGroup tsdg ON tsdg.GSubDetailID = AP.GSubDetailId
UNION ALL
SELECT GChattelsID, 4 AS ChattelsActID, N'فروش/خروج دارایی ثابت' AS ChattelsActName, 0 AS DemolTypeCode, 0 AS DemolTypeYear, dbo.DateMDToSHD2([DateLetter]) AS FactDate, 0 AS PayPrice, 2 AS AssetsStatusCode,
	   NULL AS GCostCenterID, '' AS CostCenterName, '' AS TahvilGirande , '00000000-0000-0000-0000-000000000000' AS GTahvilGirandeID, '00000000-0000-0000-0000-000000000000' AS GSubDetailID5, '00000000-0000-0000-0000-000000000000' AS GSubDetailID6
FROM   [dbo].[AssetsExitFromOrgan] AS AF INNER JOIN
       [dbo].[AssetsExitFromOrganDetail] AS AFD ON AF.GAssetsExitFromOrganID = AFD.GAssetsExitFromOrganID
UNION ALL
SELECT GChattelsID, 4 AS ChattelsActID, N'اسقاط دارائی ثابت' AS ChattelsActName, 0 AS DemolTypeCode, 0 AS DemolTypeYear, dbo.DateMDToSHD2([DateLetter]) AS FactDate, 0 AS PayPrice, 2 AS AssetsStatusCode,
	   NULL AS GCostCenterID, '' AS CostCenterName, '' AS TahvilGirande , '00000000-0000-0000-0000-000000000000' AS GTahvilGirandeID, '00000000-0000-0000-0000-000000000000' AS GSubDetailID5, '00000000-0000-0000-0000-000000000000' AS GSubDetailID6
FROM   [dbo].[AssetsEsghat] AS AE INNER JOIN
       [dbo].[AssetsEsghatDetail] AS AED ON AE.GAssetsEsghatID = AED.GAssetsEsghatID";
            ExecuteCommand(cmmd);

        }
        /// <summary>
        /// Creates the demolition header table, which holds a year and month, and the detail table,
        /// whose rows carry an asset, cost center and price under one header.
        /// </summary>
        private void AssetsDemolition()
        {
            // DemolYear is char(4) and DemolMonth is char(2). Char pads shorter values with
            // spaces, so a month written as '3' is stored as '3 ' and does not equal '03' when the
            // two are compared.
            var cmmd = @"CREATE TABLE [dbo].[AssetsDemolition](
	[GDemolitionID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[DemolYear] [char](4) NOT NULL,
	[DemolMonth] [char](2) NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_AssetsDemolition] PRIMARY KEY CLUSTERED
(
	[GDemolitionID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmmd);
            // DemolPrice is numeric(18, 0), so it holds whole numbers only; SQL Server rounds a
            // value like 1234.6 to 1235 when storing it. GcbID is required and is what
            // View_DemolPrice matches against View_CenterProjects.gID, while GChattelsID may be
            // NULL.
            cmmd = @"CREATE TABLE [dbo].[AssetsDemolitionDetail](
	[GDemolitionDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GDemolitionID] [uniqueidentifier] NOT NULL,
	[GChattelsID] [uniqueidentifier] NULL,
	[DemolDate] [datetime] NULL,
	[GcbID] [uniqueidentifier] NOT NULL,
	[DemolPrice] [numeric](18, 0) NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_AssetsDemolitionDetail] PRIMARY KEY CLUSTERED
(
	[GDemolitionDetailID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmmd);
            // Runs four statements in one batch, after both CREATE TABLE commands because it
            // references both tables. The newid() defaults let inserts omit both keys. The foreign
            // key with ON DELETE CASCADE makes deleting a header also delete its detail rows. WITH
            // CHECK validates existing rows, of which new tables have none.
            cmmd = 
@"ALTER TABLE [dbo].[AssetsDemolition] ADD  CONSTRAINT [DF_AssetsDemolition_GDemolition]  DEFAULT (newid()) FOR [GDemolitionID]
ALTER TABLE [dbo].[AssetsDemolitionDetail]  WITH CHECK ADD  CONSTRAINT [FK_AssetsDemolitionDetail_AssetsDemolition] FOREIGN KEY([GDemolitionID])
REFERENCES [dbo].[AssetsDemolition] ([GDemolitionID])
ON DELETE CASCADE
ALTER TABLE [dbo].[AssetsDemolitionDetail] CHECK CONSTRAINT [FK_AssetsDemolitionDetail_AssetsDemolition]
ALTER TABLE [dbo].[AssetsDemolitionDetail] ADD  CONSTRAINT [DF_AssetsDemolitionDetail_GDemolitionDetailID]  DEFAULT (newid()) FOR [GDemolitionDetailID]";
            ExecuteCommand(cmmd);
            // Adds sub-detail levels 5 and 6 to detail rows as nullable columns. View_DemolPrice
            // selects them as Admd.GSubDetailID5 and Admd.GSubDetailID6, so its ALTER fails until
            // this has run.
            cmmd =
@"ALTER TABLE dbo.AssetsDemolitionDetail ADD
	GSubDetailID5 uniqueidentifier NULL,
	GSubDetailID6 uniqueidentifier NULL";
            ExecuteCommand(cmmd);

        }
    }
}
