/*
 * Runs a fixed series of SQL Server schema and seed statements, each passed as text to
 * ExecuteCommand, to move an asset-accounting database to a new layout. ChattelsKind gains
 * ledger-account and sub-ledger columns for four account groups, plus a lookup view over them.
 * AssetsDemolition creates a header and a detail table for monthly depreciation amounts.
 * View_CenterProjects merges cost centres and projects into one id space, and View_DemolPrice and
 * View_ChattelsFact join to it. Each view is first created with a stub body and then replaced by
 * ALTER VIEW. SQL Server resolves a view's tables and columns when the view is altered, so
 * View_CenterProjects, AssetsDemolition and ChattelsKind must run before View_DemolPrice, and
 * View_CenterProjects before View_ChattelsFact.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void YearMonthSanadType()
        {
            // The statement has no existence test, so every run sends the same INSERT of code 2
            // and its Persian name.
            string insertQ = "INSERT INTO YearMonthSanadType(YearMonthSanadTypeCode, YearMonthSanadTypeName) VALUES (2, N'استهلاک اموال')";

            ExecuteCommand(insertQ);
        }
        /// <summary>
        /// Keeps two fixed rows in ChattelsCreatType, with ids, codes and names 1 and 2, in step
        /// with the values written here.
        /// </summary>
        private void ChattelsCreatType()
        {
            // The statement inserts or updates depending on CreatTypeID. If no row has that id, it
            // inserts the code and name. Otherwise it overwrites the code and name of the existing
            // row. The INSERT does not supply CreatTypeID, so the table decides the id a new row
            // receives.
            string insertQ1 = "IF NOT EXISTS (SELECT TOP 1 1 FROM ChattelsCreatType WHERE CreatTypeID = 1)\r\n\tINSERT INTO ChattelsCreatType(CreatTypeCode, CreatTypeName) VALUES (1, N'ثبت دستی')\r\nELSE\r\n\tUPDATE ChattelsCreatType SET CreatTypeCode = 1, CreatTypeName = N'ثبت دستی' WHERE CreatTypeID = 1";
            ExecuteCommand(insertQ1);
            string insertQ2 = "IF NOT EXISTS (SELECT TOP 1 1 FROM ChattelsCreatType WHERE CreatTypeID = 2)\r\n\tINSERT INTO ChattelsCreatType(CreatTypeCode, CreatTypeName) VALUES (2, N'حواله')\r\nELSE\r\n\tUPDATE ChattelsCreatType SET CreatTypeCode = 2, CreatTypeName = N'حواله' WHERE CreatTypeID = 2";
            ExecuteCommand(insertQ2);
        }
        /// <summary>
        /// Widens ChattelsKind so each asset kind carries its own accounting targets, then rebuilds
        /// View_ChattelsKind to return those targets with readable codes and names.
        /// </summary>
        private void ChattelsKind()
        {
            string alterQ_ = "ALTER TABLE dbo.ChattelsKind DROP COLUMN CostGDetailID";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind DROP COLUMN CostGDetailID5";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind DROP COLUMN CostGDetailID6";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind DROP COLUMN EAGDetailID";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind DROP COLUMN EAGDetailID5";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind DROP COLUMN EAGDetailID6";
            ExecuteCommand(alterQ_);
            // From here on, each of the four groups (Cost, EA, Asset, Payable) gets a GAccID that
            // View_ChattelsKind matches to tblCoding. Each group also gets three pairs of a
            // TafzilNKind int and a TafzilIDN uniqueidentifier, for levels 4, 5 and 6. Every
            // column is nullable, so existing ChattelsKind rows stay valid without a default.
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD CostGAccID uniqueidentifier NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD CostTafzil4Kind int NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD CostTafzilID4 uniqueidentifier NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD CostTafzil5Kind int NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD CostTafzilID5 uniqueidentifier NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD CostTafzil6Kind int NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD CostTafzilID6 uniqueidentifier NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD EAGAccID uniqueidentifier NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD EATafzil4Kind int NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD EATafzilID4 uniqueidentifier NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD EATafzil5Kind int NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD EATafzilID5 uniqueidentifier NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD EATafzil6Kind int NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD EATafzilID6 uniqueidentifier NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD AssetGAccID uniqueidentifier NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD AssetTafzil4Kind int NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD AssetTafzilID4 uniqueidentifier NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD AssetTafzil5Kind int NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD AssetTafzilID5 uniqueidentifier NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD AssetTafzil6Kind int NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD AssetTafzilID6 uniqueidentifier NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD PayableGAccID uniqueidentifier NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD PayableTafzil4Kind int NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD PayableTafzilID4 uniqueidentifier NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD PayableTafzil5Kind int NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD PayableTafzilID5 uniqueidentifier NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD PayableTafzil6Kind int NULL";
            ExecuteCommand(alterQ_);
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD PayableTafzilID6 uniqueidentifier NULL";
            ExecuteCommand(alterQ_);
            // This is the kind's own sub-ledger entry. View_ChattelsKind reads it through the Sdtl
            // join, and View_DemolPrice exposes it as GChattelsKindSubDetailId.
            alterQ_ = "ALTER TABLE dbo.ChattelsKind ADD GSubDetailId uniqueidentifier NULL";
            ExecuteCommand(alterQ_);
            // The one-column stub only ensures that a view of this name exists. The ALTER that
            // follows sets the real definition whether the view was just created or already
            // present.
            alterQ_ = "CREATE VIEW [dbo].[View_ChattelsKind] AS SELECT 1 AS Id";
            ExecuteCommand(alterQ_);
            // Every join is LEFT OUTER, so a kind row is kept even when an account or sub-ledger
            // id is null or has no match; only the looked-up code and name columns come back null.
            // The four account ids join tblCoding on GAccID. The twelve TafzilID columns and
            // GSubDetailId join separate aliases of tblSubDetailGroup on GSubDetailID. ck.* is
            // expanded when the view is altered, so columns added to ChattelsKind afterwards
            // appear only after this ALTER runs again.
            alterQ_ = "ALTER View [dbo].[View_ChattelsKind] AS\r\nSELECT ck.*, Sdtl.SubDetailCode, Sdtl.SubDetailName,\r\n    CCOST.AccCode AS CostAccCode, CCOST.AccName AS CostAccName,\r\n\tCEA.AccCode AS EAAccCode, CEA.AccName AS EAAccName,\r\n\tCAS.AccCode AS AssetAccCode, CAS.AccName AS AssetAccName,\r\n\tCPAY.AccCode AS PayableAccCode, CPAY.AccName AS PayableAccName,\r\n\tsdgC4.SubDetailCode AS CostTafzilID4Code, sdgC4.SubDetailName AS CostTafzilID4Name,\r\n\tsdgC5.SubDetailCode AS CostTafzilID5Code, sdgC5.SubDetailName AS CostTafzilID5Name,\r\n\tsdgC6.SubDetailCode AS CostTafzilID6Code, sdgC6.SubDetailName AS CostTafzilID6Name,\r\n\tsdgE4.SubDetailCode AS EATafzilID4Code, sdgE4.SubDetailName AS EATafzilID4Name,\r\n\tsdgE5.SubDetailCode AS EATafzilID5Code, sdgE5.SubDetailName AS EATafzilID5Name,\r\n\tsdgE6.SubDetailCode AS EATafzilID6Code, sdgE6.SubDetailName AS EATafzilID6Name,\r\n\tsdgAS4.SubDetailCode AS AssetTafzilID4Code, sdgAS4.SubDetailName AS AssetTafzilID4Name,\r\n\tsdgAS5.SubDetailCode AS AssetTafzilID5Code, sdgAS5.SubDetailName AS AssetTafzilID5Name,\r\n\tsdgAS6.SubDetailCode AS AssetTafzilID6Code, sdgAS6.SubDetailName AS AssetTafzilID6Name,\r\n\tsdgP4.SubDetailCode AS PayableTafzilID4Code, sdgP4.SubDetailName AS PayableTafzilID4Name,\r\n\tsdgP5.SubDetailCode AS PayableTafzilID5Code, sdgP5.SubDetailName AS PayableTafzilID5Name,\r\n\tsdgP6.SubDetailCode AS PayableTafzilID6Code, sdgP6.SubDetailName AS PayableTafzilID6Name\r\nFROM ChattelsKind ck LEFT OUTER JOIN\r\n    dbo.tblCoding AS CCOST ON ck.CostGAccID = CCOST.GAccID LEFT OUTER JOIN\r\n    dbo.tblCoding AS CEA ON ck.EAGAccID = CEA.GAccID LEFT OUTER JOIN\r\n    dbo.tblCoding AS CAS ON ck.AssetGAccID = CAS.GAccID LEFT OUTER JOIN\r\n    dbo.tblCoding AS CPAY ON ck.PayableGAccID = CPAY.GAccID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS sdgC4 ON ck.CostTafzilID4 = sdgC4.GSubDetailID LEFT OUTER JOIN\r\n\tdbo.tblSubDetailGroup AS sdgC5 ON ck.CostTafzilID5 = sdgC5.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS sdgC6 ON ck.CostTafzilID6 = sdgC6.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS sdgE4 ON ck.EATafzilID4 = sdgE4.GSubDetailID LEFT OUTER JOIN\r\n\tdbo.tblSubDetailGroup AS sdgE5 ON ck.EATafzilID5 = sdgE5.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS sdgE6 ON ck.EATafzilID6 = sdgE6.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS sdgAS4 ON ck.AssetTafzilID4 = sdgAS4.GSubDetailID LEFT OUTER JOIN\r\n\tdbo.tblSubDetailGroup AS sdgAS5 ON ck.AssetTafzilID5 = sdgAS5.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS sdgAS6 ON ck.AssetTafzilID6 = sdgAS6.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS sdgP4 ON ck.PayableTafzilID4 = sdgP4.GSubDetailID LEFT OUTER JOIN\r\n\tdbo.tblSubDetailGroup AS sdgP5 ON ck.PayableTafzilID5 = sdgP5.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS sdgP6 ON ck.PayableTafzilID6 = sdgP6.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS Sdtl ON ck.GSubDetailId = Sdtl.GSubDetailId";
            ExecuteCommand(alterQ_);
        }

        /// <summary>
        /// Builds the view that links each posted depreciation amount with the account settings of
        /// its asset's kind and the sub-ledger ids of its centre, division and branch.
        /// </summary>
        private void View_DemolPrice()
        {
            // The stub selects from AssetsDemolitionDetail, so that table must exist before this
            // method runs.
            string alterQ_ = "CREATE VIEW [dbo].[View_DemolPrice]\r\nAS\r\nSELECT  TOP 1 1 AS ID\r\nFROM    dbo.AssetsDemolitionDetail ";
            ExecuteCommand(alterQ_);
            // Each row is one detail line: one asset's DemolPrice for the header's DemolYear and
            // DemolMonth, plus the Cost and EA columns from ChattelsKind. The joins to
            // View_CenterProjects, ChattelsInfo and ChattelsKind are INNER, so a detail line drops
            // out when any one of them fails to match. For example, a line whose GcbID names a
            // centre with no tblSubDetailGroup row is missing from this view. Division and branch
            // are LEFT joins, so their sub-detail ids may be null.
            alterQ_ = "ALTER VIEW [dbo].[View_DemolPrice]\r\nAS\r\nSELECT Ctk.CostGAccID, Chi.GChattelsKindID, Adm.DemolYear, Adm.DemolMonth, Admd.DemolPrice, Admd.GcbID, VCP.GSubDetailID AS VcpSubDetailID, Ctk.CostTafzil4Kind, Ctk.CostTafzil5Kind,\r\n\t Ctk.CostTafzil6Kind, Ctk.CostTafzilID4, Ctk.CostTafzilID5, Ctk.CostTafzilID6, Ctk.EAGAccID, Ctk.EATafzil4Kind, Ctk.EATafzil5Kind, Ctk.EATafzil6Kind, Ctk.EATafzilID4,\r\n\t Ctk.EATafzilID5, Ctk.EATafzilID6, Ctk.GSubDetailId AS GChattelsKindSubDetailId, Chi.GDivisionID, Chi.GBranchID, Av.GSubDetailId AS GDivisionSubDetailId,\r\n\t Br.GSubDetailId AS GBranchSubDetailId, Chi.[GChattelsID], Admd.GSubDetailID5, Admd.GSubDetailID6\r\nFROM dbo.AssetsDemolitionDetail AS Admd INNER JOIN\r\n     dbo.AssetsDemolition AS Adm ON Admd.GDemolitionID = Adm.GDemolitionID INNER JOIN\r\n     dbo.View_CenterProjects AS VCP ON Admd.GcbID = VCP.gID INNER JOIN\r\n     dbo.ChattelsInfo AS Chi ON Admd.GChattelsID = Chi.GChattelsID INNER JOIN\r\n     dbo.ChattelsKind AS Ctk ON Ctk.GChattelsKindID = Chi.GChattelsKindID LEFT OUTER JOIN\r\n     dbo.AssetsDivision AS Av ON Av.GAssetsDivisionID = Chi.GDivisionID LEFT OUTER JOIN\r\n     dbo.Branches AS Br ON Br.GBranchId = Chi.GBranchID";
            ExecuteCommand(alterQ_);
        }

        /// <summary>
        /// Merges cost centres and projects into one list keyed by gID. Other views join it to
        /// resolve GcbID-style ids without needing to know which of the two tables an id comes
        /// from.
        /// </summary>
        private void View_CenterProjects()
        {
            // The first body has only gID and GSubDetailID. The ALTER below replaces it with the
            // full column set.
            string alterQ_ = "CREATE VIEW [dbo].[View_CenterProjects]\r\nAS\r\nSELECT        GcbID AS gID, GSubDetailID\r\nFROM            dbo.tblCenterBase\r\nUnion ALL\r\nSELECT GProjectInfoID AS gID, GSubDetailID\r\nFROM          dbo.ProjectInfo";
            ExecuteCommand(alterQ_);
            // Kind is 1 for rows from tblCenterBase and 2 for rows from ProjectInfo. Both branches
            // inner-join tblSubDetailGroup, so a centre or project without a matching sub-detail
            // row is left out. The dependent views then lose every row that points at it. Column
            // names and types come from the first branch, and UNION ALL pairs the second branch's
            // columns by position.
            alterQ_ = "ALTER VIEW [dbo].[View_CenterProjects]\r\nAS\r\nSELECT 1 AS Kind, dbo.tblCenterBase.GcbID AS gID, dbo.tblCenterBase.GSubDetailID, dbo.tblSubDetailGroup.SubDetailCode, dbo.tblSubDetailGroup.SubDetailName\r\nFROM   dbo.tblCenterBase INNER JOIN dbo.tblSubDetailGroup ON dbo.tblCenterBase.GSubDetailID = dbo.tblSubDetailGroup.GSubDetailID\r\nUnion ALL\r\nSELECT 2 AS Kind, dbo.ProjectInfo.GProjectInfoID AS gID, dbo.ProjectInfo.GSubDetailID, dbo.tblSubDetailGroup.SubDetailCode, dbo.tblSubDetailGroup.SubDetailName\r\nFROM   dbo.ProjectInfo INNER JOIN dbo.tblSubDetailGroup ON dbo.ProjectInfo.GSubDetailID = dbo.tblSubDetailGroup.GSubDetailID";
            ExecuteCommand(alterQ_);
        }

        /// <summary>
        /// Builds an asset history view with one row per event: registration, transfer,
        /// revaluation, major repair, surplus notice, delivery, exit and scrapping. Each row
        /// carries a date, a price and a cost centre.
        /// </summary>
        private void View_ChattelsFact()
        {
            // The stub reads ChattelsInfo only, so the view exists before the ALTER replaces it.
            string alterQ_ = "CREATE VIEW [dbo].[View_ChattelsFact]\r\nAS\r\nSELECT * FROM dbo.ChattelsInfo";
            ExecuteCommand(alterQ_);
            // There are eight UNION ALL branches. Each fills the columns its source table lacks
            // with constants, so all branches have the same columns in the same order, and the
            // names come from the first branch. ChattelsActID repeats across branches: transfer,
            // revaluation, repair and delivery all use 2. Only ChattelsActName, a Persian label,
            // tells the sources apart. FactDate goes through dbo.DateMDToSHD2 except in the
            // delivery branch, which passes ShDateLetter unchanged. The exit and scrapping
            // branches skip View_CenterProjects and give a NULL centre. Every other branch
            // inner-joins it and drops events whose centre has no match there.
            alterQ_ = "ALTER VIEW [dbo].[View_ChattelsFact]\r\nAS\r\nSELECT CI.GChattelsID, 1 AS ChattelsActID, N'ثبت دارایی ثابت' AS ChattelsActName, CI.DemolTypeCode, CI.DemolTypeYear, dbo.DateMDToSHD2(BuyDate) AS FactDate, CI.PayPrice, CI.AssetsStatusCode, CI.GcbID AS GCostCenterID,\r\n       VCP.SubDetailName AS CostCenterName, '' AS TahvilGirande , '00000000-0000-0000-0000-000000000000' AS GTahvilGirandeID, GSubDetailID5, GSubDetailID6\r\nFROM   dbo.ChattelsInfo AS CI INNER JOIN\r\n       View_CenterProjects AS VCP ON CI.GcbID = VCP.GID\r\nUNION ALL\r\nSELECT GChattelsID, 2 AS ChattelsActID, N'جابجایی دارایی ثابت' AS ChattelsActName, 0 AS DemolTypeCode, 0 AS DemolTypeYear, dbo.DateMDToSHD2([DateLetter]) AS FactDate, 0 AS PayPrice, 0 AS AssetsStatusCode,\r\n       GTocbID AS GCostCenterID, VCP.SubDetailName AS CostCenterName, '' AS TahvilGirande , '00000000-0000-0000-0000-000000000000' AS GTahvilGirandeID, Ast.GSubDetailID5, Ast.GSubDetailID6\r\nFROM   dbo.AssetsTransfer AS Ast INNER JOIN\r\n       dbo.AssetsTransferDetail ON Ast.GAssetsTransferID = dbo.AssetsTransferDetail.GAssetsTransferID INNER JOIN\r\n       View_CenterProjects AS VCP ON Ast.GTocbID = VCP.GID\r\nUNION ALL\r\nSELECT GChattelsID, 2 AS ChattelsActID, N'تجدید ارزیابی دارایی ثابت' AS ChattelsActName, 0 AS DemolTypeCode, 0 AS DemolTypeYear, dbo.DateMDToSHD2([DateLetter]) AS FactDate, [BuyPrice] AS PayPrice, 1 AS AssetsStatusCode,\r\n       AR.GcbID AS GCostCenterID, VCP.SubDetailName AS CostCenterName, '' AS TahvilGirande , '00000000-0000-0000-0000-000000000000' AS GTahvilGirandeID, '00000000-0000-0000-0000-000000000000' AS GSubDetailID5, '00000000-0000-0000-0000-000000000000' AS GSubDetailID6\r\nFROM   AssetsRevaluation AS AR INNER JOIN\r\n       AssetsRevaluationDetail ON AR.GAssetsRevaluationID = AssetsRevaluationDetail.GAssetsRevaluationID INNER JOIN\r\n       View_CenterProjects AS VCP ON AR.GcbID = VCP.GID\r\nUNION ALL\r\nSELECT GChattelsID, 2 AS ChattelsActID, N'تعمیر اساسی دارایی ثابت' AS ChattelsActName, 0 AS DemolTypeCode, 0 AS DemolTypeYear, dbo.DateMDToSHD2([DateLetter]) AS FactDate, 0 AS PayPrice, 1 AS AssetsStatusCode,\r\n       AA.GcbID AS GCostCenterID, VCP.SubDetailName AS CostCenterName, '' AS TahvilGirande , '00000000-0000-0000-0000-000000000000' AS GTahvilGirandeID, '00000000-0000-0000-0000-000000000000' AS GSubDetailID5, '00000000-0000-0000-0000-000000000000' AS GSubDetailID6\r\nFROM   [dbo].[AssetsBasicRepair] AS AA INNER JOIN\r\n       View_CenterProjects AS VCP ON AA.GcbID = VCP.GID\r\nUNION ALL\r\nSELECT GChattelsID, 1 AS ChattelsActID, N'اعلام مازاد دارایی ثابت' AS ChattelsActName, 0 AS DemolTypeCode, 0 AS DemolTypeYear, dbo.DateMDToSHD2([DateLetter]) AS FactDate, 0 AS PayPrice, 1 AS AssetsStatusCode,\r\n       AL.GcbID AS GCostCenterID, VCP.SubDetailName AS CostCenterName, '' AS TahvilGirande , '00000000-0000-0000-0000-000000000000' AS GTahvilGirandeID, '00000000-0000-0000-0000-000000000000' AS GSubDetailID5, '00000000-0000-0000-0000-000000000000' AS GSubDetailID6\r\nFROM   [dbo].[AssetsSurPlus] AS AL INNER JOIN\r\n       [dbo].[AssetsSurPlusDetail] AS AD ON AL.GAssetsSurPlusID = AD.GAssetsSurPlusID INNER JOIN\r\n       View_CenterProjects AS VCP ON AL.GcbID = VCP.GID\r\nUNION ALL\r\nSELECT GChattelsID, 2 AS ChattelsActID, N'تحویل دارایی ثابت' AS ChattelsActName, 0 AS DemolTypeCode, 0 AS DemolTypeYear, [ShDateLetter] AS FactDate, 0 AS PayPrice, 0 AS AssetsStatusCode, AP.GcbID AS GCostCenterID,\r\n       VCP.SubDetailName AS CostCenterName, tsdg.SubDetailName AS TahvilGirande , AP.GSubDetailId AS GTahvilGirandeID, AP.GSubDetailID5, AP.GSubDetailID6\r\nFROM   [dbo].[AssetsUseSurPlus] AS AP INNER JOIN\r\n       [dbo].[AssetsUseSurPlusDetail] ON AP.GAssetsUseSurPlusID = [AssetsUseSurPlusDetail].GAssetsUseSurPlusID INNER JOIN\r\n       View_CenterProjects AS VCP ON AP.GcbID = VCP.GID INNER JOIN\r\n       tblSubDetailGroup tsdg ON tsdg.GSubDetailID = AP.GSubDetailId\r\nUNION ALL\r\nSELECT GChattelsID, 4 AS ChattelsActID, N'فروش/خروج دارایی ثابت' AS ChattelsActName, 0 AS DemolTypeCode, 0 AS DemolTypeYear, dbo.DateMDToSHD2([DateLetter]) AS FactDate, 0 AS PayPrice, 2 AS AssetsStatusCode,\r\n\t   NULL AS GCostCenterID, '' AS CostCenterName, '' AS TahvilGirande , '00000000-0000-0000-0000-000000000000' AS GTahvilGirandeID, '00000000-0000-0000-0000-000000000000' AS GSubDetailID5, '00000000-0000-0000-0000-000000000000' AS GSubDetailID6\r\nFROM   [dbo].[AssetsExitFromOrgan] AS AF INNER JOIN\r\n       [dbo].[AssetsExitFromOrganDetail] AS AFD ON AF.GAssetsExitFromOrganID = AFD.GAssetsExitFromOrganID\r\nUNION ALL\r\nSELECT GChattelsID, 4 AS ChattelsActID, N'اسقاط دارائی ثابت' AS ChattelsActName, 0 AS DemolTypeCode, 0 AS DemolTypeYear, dbo.DateMDToSHD2([DateLetter]) AS FactDate, 0 AS PayPrice, 2 AS AssetsStatusCode,\r\n\t   NULL AS GCostCenterID, '' AS CostCenterName, '' AS TahvilGirande , '00000000-0000-0000-0000-000000000000' AS GTahvilGirandeID, '00000000-0000-0000-0000-000000000000' AS GSubDetailID5, '00000000-0000-0000-0000-000000000000' AS GSubDetailID6\r\nFROM   [dbo].[AssetsEsghat] AS AE INNER JOIN\r\n       [dbo].[AssetsEsghatDetail] AS AED ON AE.GAssetsEsghatID = AED.GAssetsEsghatID";
            ExecuteCommand(alterQ_);
        }
        /// <summary>
        /// Creates the depreciation header and detail tables, links them, and adds the sub-ledger
        /// columns that View_DemolPrice reads.
        /// </summary>
        private void AssetsDemolition()
        {
            // Has one header row per depreciation run. DemolYear is char(4) and DemolMonth is
            // char(2), so they hold text such as '1402' and '07' rather than numbers.
            string alterQ_ = "CREATE TABLE [dbo].[AssetsDemolition](\r\n\t[GDemolitionID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[DemolYear] [char](4) NOT NULL,\r\n\t[DemolMonth] [char](2) NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n CONSTRAINT [PK_AssetsDemolition] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GDemolitionID] ASC\r\n)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(alterQ_);
            // DemolPrice is numeric(18, 0) and holds whole amounts only; SQL Server rounds a value
            // such as 1250.6 to 1251 when it is stored. GChattelsID is nullable, but
            // View_DemolPrice inner-joins ChattelsInfo on it, so a detail row without an asset
            // never appears there.
            alterQ_ = "CREATE TABLE [dbo].[AssetsDemolitionDetail](\r\n\t[GDemolitionDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GDemolitionID] [uniqueidentifier] NOT NULL,\r\n\t[GChattelsID] [uniqueidentifier] NULL,\r\n\t[DemolDate] [datetime] NULL,\r\n\t[GcbID] [uniqueidentifier] NOT NULL,\r\n\t[DemolPrice] [numeric](18, 0) NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n CONSTRAINT [PK_AssetsDemolitionDetail] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GDemolitionDetailID] ASC\r\n)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(alterQ_);
            // One batch sends four statements. The newid() defaults let inserts leave out both key
            // columns. The foreign key uses ON DELETE CASCADE, so deleting a header row also
            // deletes all its detail rows. WITH CHECK validates the rows already in the table, and
            // there are none in a table just created.
            alterQ_ = "ALTER TABLE [dbo].[AssetsDemolition] ADD  CONSTRAINT [DF_AssetsDemolition_GDemolition]  DEFAULT (newid()) FOR [GDemolitionID]\r\nALTER TABLE [dbo].[AssetsDemolitionDetail]  WITH CHECK ADD  CONSTRAINT [FK_AssetsDemolitionDetail_AssetsDemolition] FOREIGN KEY([GDemolitionID])\r\nREFERENCES [dbo].[AssetsDemolition] ([GDemolitionID])\r\nON DELETE CASCADE\r\nALTER TABLE [dbo].[AssetsDemolitionDetail] CHECK CONSTRAINT [FK_AssetsDemolitionDetail_AssetsDemolition]\r\nALTER TABLE [dbo].[AssetsDemolitionDetail] ADD  CONSTRAINT [DF_AssetsDemolitionDetail_GDemolitionDetailID]  DEFAULT (newid()) FOR [GDemolitionDetailID]";
            ExecuteCommand(alterQ_);
            // View_DemolPrice selects these two columns, so they must exist before that view's
            // ALTER runs.
            alterQ_ = "ALTER TABLE dbo.AssetsDemolitionDetail ADD\r\n\tGSubDetailID5 uniqueidentifier NULL,\r\n\tGSubDetailID6 uniqueidentifier NULL";
            ExecuteCommand(alterQ_);
        }
    }
}
