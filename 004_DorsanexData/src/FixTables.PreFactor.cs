/*
 * Brings the PreFactorMaster table, its View_PreFactorMaster view and its insert and update
 * procedures to a single schema by sending a fixed sequence of T-SQL statements through
 * ExecuteCommand. All the work is in PreFactor, which reuses one query variable and runs each
 * statement in turn. Column changes and data backfills come first, then the numbering index, then
 * the view and the procedures that read and write those columns. The order matters: the view and
 * procedures name every column added earlier, and the unique index includes IsBuy, which must
 * exist and be filled before the index is built. Only the FactureType and Mabna backfills depend
 * on the result of the step before them.
 */
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs every statement in a fixed order and returns nothing. Each step reads only the
        /// database state left by the steps before it, so it can be run again on a database that is
        /// already partly or fully upgraded. Only the FactureType and Mabna backfills check the result
        /// of the ADD before them; every other result is discarded, so a failed step never skips a
        /// later one. A new step that reads a column must go after the ALTER TABLE that adds that
        /// column, and before the view or procedures if they are to use it.
        /// </summary>
        private void PreFactor()
        {
            // Drops VisitorID before the view is redefined, and the redefined view does not select
            // it. On a database where the column is already gone, this statement fails, its result
            // is ignored, and the method carries on.
            string query = "ALTER TABLE dbo.PreFactorMaster DROP COLUMN VisitorID";
            // The bool result is discarded here and at almost every other call, so the sequence
            // never stops early.
            ExecuteCommand(query);
            // GEbtalReasonID is read only by the view, which joins it to EbtalReason. Neither
            // procedure below assigns it, so these rows keep whatever is written to it elsewhere.
            query = "ALTER TABLE [dbo].[PreFactorMaster] ADD GEbtalReasonID uniqueidentifier Null ";
            ExecuteCommand(query);
            // EbtalDescription is passed through by the view unchanged. Like GEbtalReasonID,
            // neither the insert nor the update procedure writes it.
            query = "ALTER TABLE [dbo].[PreFactorMaster] ADD  EbtalDescription nvarchar(500) Null ";
            ExecuteCommand(query);
            // Because the column is NOT NULL with a named default, SQL Server fills every existing
            // row with 2 when the column is added. Naming the constraint
            // DF_PreFactorMaster_FactureType keeps its name fixed instead of generated, so it can
            // be found again by that name.
            query = "ALTER TABLE dbo.PreFactorMaster ADD FactureType int NOT NULL CONSTRAINT DF_PreFactorMaster_FactureType DEFAULT 2";
            // Moves rows holding 1 to 2, only on the run that adds the column, so a later run
            // leaves stored types alone. On the insert procedures, @FactureType defaults to 1
            // when the caller omits it, so the column default of 2 applies only to inserts that do
            // not list the column at all, and rows inserted with 1 keep 1.
            if (ExecuteCommand(query))
            {
                query = "UPDATE dbo.PreFactorMaster SET FactureType = 2 WHERE FactureType = 1";
                ExecuteCommand(query);
            }
            // Adds three nvarchar(8) time columns together. Since they are added in one ALTER, on
            // a rerun the whole statement fails if any one of them exists. CreatedTime is written
            // only by the insert procedures and LastUpdatedTime only by the update procedure.
            // OkTime is read by the view but written by neither procedure.
            query = "ALTER TABLE dbo.PreFactorMaster ADD\r\n" +
            	"        \tCreatedTime nvarchar(8) NULL,\r\n" +
            	"        \tLastUpdatedTime nvarchar(8) NULL,\r\n" +
            	"        \tOkTime nvarchar(8) NULL";
            ExecuteCommand(query);
            // GDistributorID is joined in the view to TUA_User.GuCode, and that user's uID is
            // exposed as DistributorName. A NULL here yields a NULL name, because the join is a
            // LEFT OUTER JOIN.
            query = "ALTER TABLE PreFactorMaster ADD GDistributorID uniqueidentifier NULL";
            ExecuteCommand(query);
            // Changes the stored type of PishDaryaftPercent in place, and SQL Server converts the
            // existing values. A value with more than two fractional digits is rounded, so 12.345
            // becomes 12.35. The procedures below declare @PishDaryaftPercent with the same
            // decimal(18, 2), so values written through them already have this scale.
            query = "ALTER TABLE PreFactorMaster ALTER COLUMN PishDaryaftPercent decimal(18, 2) NULL";
            ExecuteCommand(query);
            // GSaleRequestID is separate from GSaleRequestMasterID. The view joins GSaleRequestID
            // to View_SaleRequestMaster (alias Sr) for SaleRequestNo and SaleReqCustName. It joins
            // GSaleRequestMasterID to SaleInQueryMaster and SaleRequestMaster.
            query = "ALTER TABLE PreFactorMaster ADD GSaleRequestID uniqueidentifier NULL";
            ExecuteCommand(query);
            // The view joins CenterProjectId1 and CenterProjectId2 to View_CenterProjects.gID as
            // Vcp1 and Vcp2, and MasrafUnitId to MasrafUnit. All three default to NULL in the
            // procedures, which leaves their code and name columns NULL in the view.
            query = "ALTER TABLE dbo.PreFactorMaster ADD\r\n" +
            	"\tCenterProjectId1 uniqueidentifier NULL,\r\n" +
            	"\tCenterProjectId2 uniqueidentifier NULL,\r\n" +
            	"\tMasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(query);
            // The view joins DebitTafzilID5 and DebitTafzilID6 to tblSubDetailGroup.GSubDetailID
            // twice, under the aliases Sdtl5 and Sdtl6, to give separate code and name pairs for
            // each.
            query = "ALTER TABLE dbo.PreFactorMaster ADD\r\n" +
            	"\tDebitTafzilID5 uniqueidentifier NULL,\r\n" +
            	"\tDebitTafzilID6 uniqueidentifier NULL";
            ExecuteCommand(query);
            // The view joins GCurrencyTypeID to CurrencyType for CurrencyTypeName. On insert and
            // update, CurrencyRate is written from @CurrencyRate, which defaults to 0 when the
            // caller omits it.
            query = "ALTER TABLE dbo.PreFactorMaster ADD\r\n" +
            	"\tGCurrencyTypeID uniqueidentifier,\r\n" +
            	"    CurrencyRate money";
            ExecuteCommand(query);
            query = "ALTER TABLE dbo.PreFactorMaster ADD\r\n" +
            	"\tGCurrencyTypeID uniqueidentifier,\r\n" +
            	"    CurrencyRate money";
            ExecuteCommand(query);
            // Only the true/false result of this ADD is used, to decide whether the backfill below
            // runs.
            query = "ALTER TABLE dbo.PreFactorMaster ADD Mabna int";
            // The backfill runs only when the ADD reported success. Because adding an existing
            // column fails in SQL Server, existing Mabna values are set only on the run that
            // creates the column, and later runs never overwrite them.
            if (ExecuteCommand(query))
            {
                // Two UPDATEs in one batch. Rows with FactureType 11, or whose
                // GSaleRequestMasterID equals the GUID literal, get 0. Rows with FactureType below
                // 10 and any other GSaleRequestMasterID then get 2. For example, FactureType 2
                // with a non-matching id gives 2, and FactureType 11 gives 0. A row with
                // FactureType 10, or from 12 upward, with a non-matching id keeps NULL, as does a
                // row whose GSaleRequestMasterID is NULL and whose FactureType is not 11.
                query = "UPDATE dbo.PreFactorMaster SET Mabna = 0 WHERE FactureType = 11 OR GSaleRequestMasterID = '00000000-0000-0000-0000-000000000000'\r\n" +
                	"UPDATE dbo.PreFactorMaster SET Mabna = 2 WHERE FactureType < 10 AND GSaleRequestMasterID <> '00000000-0000-0000-0000-000000000000'";
                ExecuteCommand(query);
            }
            // EstelamNo and EstelamDate are the row's own values. The view also exposes the fields
            // of the same names from the SaleInQueryMaster row linked through
            // GSaleRequestMasterID, prefixed Inqu, so both sets can be compared side by side.
            query = "ALTER TABLE dbo.PreFactorMaster ADD\r\n" +
            	"\tEstelamNo nvarchar(20) NULL,\r\n" +
            	"\tEstelamDate nvarchar(10) NULL";
            ExecuteCommand(query);
            // PenaltyPercent keeps eight fractional digits, so 2.5 is stored as 2.50000000.
            // PenaltyPrice has scale 0, so a fractional amount is rounded on the way in: 1999.6
            // passed to the decimal(18, 0) procedure parameter arrives as 2000. The date columns
            // are plain nvarchar(10) text with no date checking.
            query = "ALTER TABLE dbo.PreFactorMaster ADD\r\n" +
            	"\tFaniExpireDate nvarchar(10) NULL,\r\n" +
            	"\tMaliExpireDate nvarchar(10) NULL,\r\n" +
            	"\tMohlatTahvilDate nvarchar(10) NULL,\r\n" +
            	"\tMainTahvilDate nvarchar(10) NULL,\r\n" +
            	"\tPenaltyPercent decimal(18, 8) NULL,\r\n" +
            	"\tPenaltyPrice decimal(18, 0) NULL";
            ExecuteCommand(query);
            // NOT NULL with a default fills existing rows with 0 when the column is added. Inserts
            // take @ForceVAT, which defaults to 0, and updates overwrite the column with the
            // parameter on every call.
            query = "ALTER TABLE dbo.PreFactorMaster ADD ForceVAT BIT NOT NULL CONSTRAINT DF_PreFact_ForceVAT DEFAULT CAST(0 AS BIT)";
            ExecuteCommand(query);
            // IsBuy must be added and filled before the unique index below is created, because
            // that index includes it as a key column.
            query = "ALTER TABLE dbo.PreFactorMaster ADD IsBuy bit NOT NULL CONSTRAINT DF_PreFactorMaster_IsBuy DEFAULT 0";
            ExecuteCommand(query);
            // Marks FactureType 11 rows as IsBuy = 1. It runs on every pass, so a row whose
            // FactureType was changed to 11 since the last run is also flagged. Rows of other
            // types keep their current value: 0 from the default, or whatever was written later.
            query = "UPDATE dbo.PreFactorMaster SET IsBuy = 1 WHERE FactureType = 11";
            ExecuteCommand(query);
            // Both old indexes are dropped before the new one is created, because CREATE INDEX
            // fails when an index of the same name already exists. On a rerun these drops remove
            // the index the last run built, and it is then rebuilt.
            query = "DROP INDEX IX_PreFactorMaster_No ON dbo.PreFactorMaster";
            ExecuteCommand(query);
            // IX_PreFactorMaster is dropped and not recreated. If it does not exist, the drop
            // fails and is ignored.
            query = "DROP INDEX IX_PreFactorMaster ON dbo.PreFactorMaster";
            ExecuteCommand(query);
            // Numbers must now be unique per accounting year and per IsBuy. A sale and a purchase
            // may both be number 100 in AccYear 5, but two sales numbered 100 in AccYear 5 may
            // not. If existing rows already hold such a duplicate, this CREATE fails, its result
            // is ignored, and the table is left with no numbering index. IGNORE_DUP_KEY = OFF
            // makes any later duplicate insert or update raise an error instead of being skipped
            // quietly.
            query = "CREATE UNIQUE NONCLUSTERED INDEX IX_PreFactorMaster_No ON dbo.PreFactorMaster\r\n" +
                "(\r\n" +
            	"\tPreFactorNo,\r\n" +
            	"\tAccYear,\r\n" +
            	"\tIsBuy\r\n" +
            	") WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(query);
            // CopyFromPreFactorId is set only by the two insert procedures. The update procedure
            // does not assign it, so it keeps its value for the life of the row.
            query = "ALTER TABLE dbo.PreFactorMaster ADD CopyFromPreFactorId uniqueidentifier NULL";
            ExecuteCommand(query);
            // GReceiptTypeID is joined in the view to PaymentMode.GPaymentModeID for
            // ReceiptTypeName. The procedures write it from @GReceiptTypeID and always set the
            // older ReceiptTypeCode column to the constant 1.
            query = "ALTER TABLE dbo.PreFactorMaster ADD GReceiptTypeID uniqueidentifier NULL";
            ExecuteCommand(query);
            // OkByKhazane is NOT NULL with default 0, so existing rows and inserts that omit it
            // start at 0. The update procedure resets it to 0 and OkByKhazaneID to NULL. The view
            // joins OkByKhazaneID to TUA_User for OkByKhazaneName.
            query = "ALTER TABLE dbo.PreFactorMaster ADD\r\n" +
            	"\tOkByKhazane bit NOT NULL CONSTRAINT DF_PreFactorMaster_OkByKhazane DEFAULT 0,\r\n" +
            	"\tOkByKhazaneID uniqueidentifier NULL,\r\n" +
            	"\tOkByKhazaneDate datetime NULL";
            ExecuteCommand(query);
            // A UNION ALL of two halves that split rows on IsPersonal. Rows with IsPersonal = 1
            // are joined to tblEmploy through GCustomerID. In that half the customer-only columns
            // are filled with constants such as '' and 0 so both halves have the same column list
            // in the same order. All other rows, including IsPersonal NULL through ISNULL(..., 0),
            // are joined to tblCustomer. Both customer joins are INNER, so a row with no matching
            // employee or customer is left out of the view. Any new column must be added in the
            // same position in both SELECT lists.
            query = "ALTER VIEW [dbo].[View_PreFactorMaster]\r\n" +
            	"AS\r\n" +
            	"SELECT  pfm.PreFactorMasterID, pfm.GPreFactorMasterID, pfm.PreFactorNo, pfm.PreFactorDate, pfm.GBranchID, pfm.ReceiptTypeCode, pfm.PreFactorStatusCode, Mabna,\r\n" +
            	"    pfm.TypeSaleCode, Branches.BranchCode, Branches.BranchName, pfm.TransferLocationCode, pfm.AccYear, pfm.Descriptions, pfm.CreditDuration, '' AS NationalID,\r\n" +
            	"    pfm.AtfNo, pfm.GSubDetailID5, pfm.IsPersonal, pfm.GSubDetailID4, pfm.GCustomerID, Emp.empCode AS CustNo, Emp.empName + ' ' + Emp.empFamily AS CustName,\r\n" +
            	"    Emp.empAddress AS Address, Emp.empTel AS Phone, '' AS Mobile, '' AS FaxNo, NULL AS SubDetailID, 0 AS Status, 0 AS SaleStatus, '' AS EshterakNo,\r\n" +
            	"    0 AS Credit, 0 AS CreditChkd, '' AS CompanyName, '' AS EconomNo, '' AS RegistNo, '' AS PostCode, NULL AS GProvinceID, NULL AS GCityID, '' AS Email,\r\n" +
            	"    '' AS WebSite, '' AS CustDesc, '' AS CityTelCode, '' AS Semat, 0 AS UserCount, 2 AS CustTypeCode, 0 AS CallStatus, '' AS CallWithEmailSend,\r\n" +
            	"    '' AS CallWithFax, '' AS CallWithLetter, '' AS CallWithTel, NULL AS GCrmIndustryID, '' AS Ranking, '' AS CityNameFarsi, '' AS ProvinceName,\r\n" +
            	"    '' AS CrmIndustryTitle, pfm.GSaleRequestMasterID, pfm.PishDaryaftPrice, pfm.TotalSumEfect, pfm.PishDaryaftPercent, pfm.GCreatedBy, pfm.CreatedDate,\r\n" +
            	"\tpfm.GLastUpdatedBy, pfm.LastUpdatedDate, pfm.GOkBy, pfm.OkDate, pfm.RequestMan, cr.uName AS CreatedByName, lu.uName AS LastUpdatedByName,\r\n" +
            	"\tok.uName AS OkByName, Visitors AS VizitorName, PreFactorDescript1, PreFactorDescript2, PreFactorDescript3, PreFactorDescript4, PreFactorDescript5,\r\n" +
            	"\tdbo.TypeSale.TypeSaleName, pfm.GOrderStockID, pfm.GInvID, tblInv.InvCode, tblInv.InvName, pfm.CreatedTime, pfm.LastUpdatedTime, pfm.OkTime, pfm.GDistributorID,\r\n" +
            	"\tDistributor.[uID] AS DistributorName, FactureType, Emp.GSubDetailID, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1,\r\n" +
            	"    Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, pfm.GSaleRequestID, pfm.CenterProjectId1,\r\n" +
            	"\tpfm.CenterProjectId2, pfm.MasrafUnitId, pfm.DebitTafzilID5, Sdtl5.SubDetailCode AS DebitTafzilCode5, Sdtl5.SubDetailName AS DebitTafzilName5, pfm.DebitTafzilID6,\r\n" +
            	"    Sdtl6.SubDetailCode AS DebitTafzilCode6, Sdtl6.SubDetailName AS DebitTafzilName6, pfm.GCurrencyTypeID, pfm.CurrencyRate, CT.CurrencyTypeName, pfm.EstelamNo,\r\n" +
            	"    pfm.EstelamDate, pfm.FaniExpireDate, pfm.MaliExpireDate, pfm.MohlatTahvilDate, pfm.MainTahvilDate, pfm.PenaltyPercent, pfm.PenaltyPrice, pfm.ForceVAT,\r\n" +
            	"\tInqu.EstelamNo AS InquEstelamNo, Inqu.EstelamDate AS InquEstelamDate, Inqu.FaniExpireDate AS InquFaniExpireDate, Inqu.MaliExpireDate AS InquMaliExpireDate,\r\n" +
            	"\tInqu.MohlatTahvilDate AS InquMohlatTahvilDate, Inqu.MainTahvilDate AS InquMainTahvilDate, Inqu.PenaltyPercent AS InquPenaltyPercent, Inqu.PenaltyPrice AS InquPenaltyPrice,\r\n" +
            	"\tInqu.SaleInQueryNo, Inqu.SaleInQueryDate, Inqu.AtfNo AS SaleInQueryAtfNo, CopyFromPreFactorId, TransferLocationName, GReceiptTypeID, PM.[Name] AS ReceiptTypeName,\r\n" +
            	"\tSReq.SaleRequestNo AS SaleRequestMasterNo, pfm.GEbtalReasonID, CASE WHEN ER.GEbtalReasonID IS NULL THEN '' ELSE ER.EbtalReasonCode + ' - ' + ER.EbtalReasonTitle END AS EbtalReasonDesc,\r\n" +
            	"    pfm.EbtalDescription, OkByKhazane, OkByKhazaneID, OkByKhazaneDate, Khu.uName AS OkByKhazaneName\r\n" +
            	"FROM  dbo.PreFactorMaster AS pfm INNER JOIN\r\n" +
            	"    dbo.tblEmploy AS Emp ON pfm.GCustomerID = Emp.GempID LEFT OUTER JOIN\r\n" +
            	"    dbo.CurrencyType AS CT ON pfm.GCurrencyTypeID = CT.GCurrencyTypeID LEFT OUTER JOIN\r\n" +
            	"    dbo.Branches ON pfm.GBranchID = Branches.GBranchID LEFT OUTER JOIN\r\n" +
            	"    dbo.TypeSale ON pfm.TypeSaleCode = dbo.TypeSale.TypeSaleCode LEFT OUTER JOIN\r\n" +
            	"    dbo.TUA_User AS cr ON pfm.GCreatedBy = cr.GuCode LEFT OUTER JOIN\r\n" +
            	"    dbo.TUA_User AS ok ON pfm.GOkBy = ok.GuCode LEFT OUTER JOIN\r\n" +
            	"    dbo.TUA_User AS lu ON pfm.GLastUpdatedBy = lu.GuCode LEFT OUTER JOIN\r\n" +
            	"    View_PreFactorToVisitor AS Vis ON pfm.GPreFactorMasterID = Vis.GPreFactorId LEFT OUTER JOIN\r\n" +
            	"    tblInv ON pfm.GInvID = tblInv.GInvId LEFT OUTER JOIN\r\n" +
            	"    TUA_User AS Distributor ON pfm.GDistributorID = Distributor.GuCode LEFT OUTER JOIN\r\n" +
            	"    dbo.View_SaleRequestMaster AS Sr ON pfm.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
            	"    dbo.View_CenterProjects AS Vcp1 ON pfm.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
            	"    dbo.View_CenterProjects AS Vcp2 ON pfm.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
            	"    dbo.MasrafUnit AS Mu ON pfm.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN\r\n" +
            	"    dbo.tblSubDetailGroup AS Sdtl5 ON pfm.DebitTafzilID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN\r\n" +
            	"    dbo.tblSubDetailGroup AS Sdtl6 ON pfm.DebitTafzilID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN\r\n" +
            	"    dbo.SaleInQueryMaster AS Inqu ON pfm.GSaleRequestMasterID = Inqu.GSaleInQueryMasterID LEFT OUTER JOIN\r\n" +
            	"    dbo.SaleRequestMaster AS SReq ON pfm.GSaleRequestMasterID = SReq.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
            	"    dbo.TransferLocation AS TFL ON pfm.TransferLocationCode = TFL.TransferLocationCode LEFT OUTER JOIN\r\n" +
            	"    dbo.PaymentMode AS PM ON pfm.GReceiptTypeID = PM.GPaymentModeID LEFT OUTER JOIN\r\n" +
            	"    dbo.EbtalReason AS ER ON pfm.GEbtalReasonID = ER.GEbtalReasonID LEFT OUTER JOIN\r\n" +
            	"    dbo.TUA_User AS Khu ON pfm.OkByKhazaneID = Khu.GuCode\r\n" +
            	"WHERE pfm.IsPersonal = 1\r\n" +
            	"UNION ALL\r\n" +
            	"SELECT pfm1.PreFactorMasterID, pfm1.GPreFactorMasterID, pfm1.PreFactorNo, pfm1.PreFactorDate, pfm1.GBranchID, pfm1.ReceiptTypeCode, pfm1.PreFactorStatusCode, Mabna,\r\n" +
            	"\tpfm1.TypeSaleCode, BR.BranchCode, BR.BranchName, pfm1.TransferLocationCode, pfm1.AccYear, pfm1.Descriptions, pfm1.CreditDuration, Cst.NationalID,\r\n" +
            	"    pfm1.AtfNo, pfm1.GSubDetailID5, pfm1.IsPersonal, pfm1.GSubDetailID4, Cst.GCustomerID, Cst.CustNo, Cst.CustName, Cst.Address, Cst.Phone, Cst.Mobile,\r\n" +
            	"\tCst.FaxNo, Cst.GSubDetailID, Cst.Status, Cst.SaleStatus, Cst.EshterakNo, Cst.Credit, Cst.CreditChkd, Cst.CompanyName, Cst.EconomNo, Cst.RegistNo,\r\n" +
            	"\tCst.PostCode, Cst.GProvinceID, Cst.GCityID, Cst.Email, Cst.WebSite, Cst.CustDesc, Cst.CityTelCode, Cst.Semat, Cst.UserCount, Cst.CustTypeCode,\r\n" +
            	"\tCst.CallStatus, Cst.CallWithEmailSend, Cst.CallWithFax, Cst.CallWithLetter, Cst.CallWithTel, Cst.GCrmIndustryID, Cst.Ranking, CTI.CityNameFarsi,\r\n" +
            	"\tPV.ProvinceName, CI.CrmIndustryTitle, pfm1.GSaleRequestMasterID, pfm1.PishDaryaftPrice, pfm1.TotalSumEfect, pfm1.PishDaryaftPercent, pfm1.GCreatedBy,\r\n" +
            	"\tpfm1.CreatedDate, pfm1.GLastUpdatedBy, pfm1.LastUpdatedDate, pfm1.GOkBy, pfm1.OkDate, pfm1.RequestMan, cr.uName AS CreatedByName, lu.uName AS LastUpdatedByName,\r\n" +
            	"\tok.uName AS OkByName, Visitors AS VizitorName, PreFactorDescript1, PreFactorDescript2, PreFactorDescript3, PreFactorDescript4, PreFactorDescript5,\r\n" +
            	"\tTS.TypeSaleName, pfm1.GOrderStockID, pfm1.GInvID, Inv.InvCode, Inv.InvName, pfm1.CreatedTime, pfm1.LastUpdatedTime, pfm1.OkTime, pfm1.GDistributorID, Distributor.[uID] AS DistributorName,\r\n" +
            	"    FactureType, Cst.GSubDetailID, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,\r\n" +
            	"\tVcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, pfm1.GSaleRequestID, pfm1.CenterProjectId1, pfm1.CenterProjectId2,\r\n" +
            	"\tpfm1.MasrafUnitId, pfm1.DebitTafzilID5, Sdtl5.SubDetailCode AS DebitTafzilCode5, Sdtl5.SubDetailName AS DebitTafzilName5, pfm1.DebitTafzilID6,\r\n" +
            	"\tSdtl6.SubDetailCode AS DebitTafzilCode6, Sdtl6.SubDetailName AS DebitTafzilName6, pfm1.GCurrencyTypeID, pfm1.CurrencyRate, CT.CurrencyTypeName, pfm1.EstelamNo,\r\n" +
            	"    pfm1.EstelamDate, pfm1.FaniExpireDate, pfm1.MaliExpireDate, pfm1.MohlatTahvilDate, pfm1.MainTahvilDate, pfm1.PenaltyPercent, pfm1.PenaltyPrice, pfm1.ForceVAT,\r\n" +
            	"\tInqu.EstelamNo AS InquEstelamNo, Inqu.EstelamDate AS InquEstelamDate, Inqu.FaniExpireDate AS InquFaniExpireDate, Inqu.MaliExpireDate AS InquMaliExpireDate,\r\n" +
            	"\tInqu.MohlatTahvilDate AS InquMohlatTahvilDate, Inqu.MainTahvilDate AS InquMainTahvilDate, Inqu.PenaltyPercent AS InquPenaltyPercent, Inqu.PenaltyPrice AS InquPenaltyPrice,\r\n" +
            	"\tInqu.SaleInQueryNo, Inqu.SaleInQueryDate, Inqu.AtfNo AS SaleInQueryAtfNo, CopyFromPreFactorId, TransferLocationName, GReceiptTypeID, PM.[Name] AS ReceiptTypeName,\r\n" +
            	"\tSReq.SaleRequestNo AS SaleRequestMasterNo, pfm1.GEbtalReasonID, CASE WHEN ER.GEbtalReasonID IS NULL THEN '' ELSE ER.EbtalReasonCode + ' - ' + ER.EbtalReasonTitle END AS EbtalReasonDesc,\r\n" +
            	"    pfm1.EbtalDescription, OkByKhazane, OkByKhazaneID, OkByKhazaneDate, Khu.uName AS OkByKhazaneName\r\n" +
            	"FROM  dbo.PreFactorMaster AS pfm1 INNER JOIN\r\n" +
            	"    dbo.tblCustomer AS Cst ON pfm1.GCustomerID = Cst.GCustomerID LEFT OUTER JOIN\r\n" +
            	"    dbo.CurrencyType AS CT ON pfm1.GCurrencyTypeID = CT.GCurrencyTypeID LEFT OUTER JOIN\r\n" +
            	"    dbo.Branches AS BR ON pfm1.GBranchID = BR.GBranchID LEFT OUTER JOIN\r\n" +
            	"    dbo.TypeSale AS TS ON pfm1.TypeSaleCode = TS.TypeSaleCode LEFT OUTER JOIN\r\n" +
            	"    dbo.Cities AS CTI ON Cst.GCityID = CTI.GCitiesID LEFT OUTER JOIN\r\n" +
            	"    dbo.Province AS PV ON Cst.GProvinceID = PV.GProvinceID LEFT OUTER JOIN\r\n" +
            	"    dbo.CrmIndustry AS CI ON Cst.GCrmIndustryID = CI.GCrmIndustryID LEFT OUTER JOIN\r\n" +
            	"    dbo.TUA_User AS cr ON pfm1.GCreatedBy = cr.GuCode LEFT OUTER JOIN\r\n" +
            	"    dbo.TUA_User AS ok ON pfm1.GOkBy = ok.GuCode LEFT OUTER JOIN\r\n" +
            	"    dbo.TUA_User AS lu ON pfm1.GLastUpdatedBy = lu.GuCode LEFT OUTER JOIN\r\n" +
            	"    View_PreFactorToVisitor AS Vis ON pfm1.GPreFactorMasterID = Vis.GPreFactorId LEFT OUTER JOIN\r\n" +
            	"    tblInv AS Inv ON pfm1.GInvID = Inv.GInvId LEFT OUTER JOIN\r\n" +
            	"    TUA_User AS Distributor ON pfm1.GDistributorID = Distributor.GuCode LEFT OUTER JOIN\r\n" +
            	"    dbo.View_SaleRequestMaster AS Sr ON pfm1.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
            	"    dbo.View_CenterProjects AS Vcp1 ON pfm1.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
            	"    dbo.View_CenterProjects AS Vcp2 ON pfm1.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
            	"    dbo.MasrafUnit AS Mu ON pfm1.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN\r\n" +
            	"    dbo.tblSubDetailGroup AS Sdtl5 ON pfm1.DebitTafzilID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN\r\n" +
            	"    dbo.tblSubDetailGroup AS Sdtl6 ON pfm1.DebitTafzilID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN\r\n" +
            	"    dbo.SaleInQueryMaster AS Inqu ON pfm1.GSaleRequestMasterID = Inqu.GSaleInQueryMasterID LEFT OUTER JOIN\r\n" +
            	"    dbo.SaleRequestMaster AS SReq ON pfm1.GSaleRequestMasterID = SReq.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
            	"    dbo.TransferLocation AS TFL ON pfm1.TransferLocationCode = TFL.TransferLocationCode LEFT OUTER JOIN\r\n" +
            	"    dbo.PaymentMode AS PM ON pfm1.GReceiptTypeID = PM.GPaymentModeID LEFT OUTER JOIN\r\n" +
            	"    dbo.EbtalReason AS ER ON pfm1.GEbtalReasonID = ER.GEbtalReasonID LEFT OUTER JOIN\r\n" +
            	"    dbo.TUA_User AS Khu ON pfm1.OkByKhazaneID = Khu.GuCode\r\n" +
            	"WHERE ISNULL(pfm1.IsPersonal, 0) = 0";
            // ALTER VIEW requires the view to exist, and it fails if any column it names is
            // missing, leaving the previous definition in place. That is why it runs only after
            // every ADD above.
            ExecuteCommand(query);
            // Overwrites nearly every column of the row matched by @GPreFactorMasterID. The
            // creation and OK parameters (GCreatedBy, CreatedDate, GOkBy, OkDate), FactureType,
            // IsBuy and CopyFromPreFactorId are not assigned, so they keep their stored values.
            // Because IsBuy never changes here, a changed PreFactorNo or AccYear is checked
            // against the unique index within the row's existing IsBuy group. Every update also
            // clears OkByKhazane and OkByKhazaneID, so an edited row loses that approval until it
            // is given again. When no row matches, nothing changes and no error is raised.
            query = "ALTER PROCEDURE [dbo].[usp_PreFactorMasterUpdate]\r\n" +
            	"(\r\n" +
            	"    @GPreFactorMasterID uniqueidentifier,\r\n" +
            	"    @PreFactorNo nvarchar(50),\r\n" +
            	"    @PreFactorDate char(10),\r\n" +
            	"    @GBranchID uniqueidentifier,\r\n" +
            	"    @GCustomerID uniqueidentifier,\r\n" +
            	"    @GReceiptTypeID uniqueidentifier,\r\n" +
            	"    @PreFactorStatusCode tinyint,\r\n" +
            	"    @TypeSaleCode tinyint,\r\n" +
            	"    @TransferLocationCode tinyint,\r\n" +
            	"    @GSaleRequestMasterID uniqueidentifier,\r\n" +
            	"    @PishDaryaftPrice decimal(18, 0),\r\n" +
            	"    @TotalSumEfect tinyint,\r\n" +
            	"    @PishDaryaftPercent decimal(18, 2),\r\n" +
            	"    @CreditDuration int,\r\n" +
            	"    @AccYear int,\r\n" +
            	"    @GCreatedBy uniqueidentifier,\r\n" +
            	"    @CreatedDate nchar(10),\r\n" +
            	"    @GLastUpdatedBy uniqueidentifier,\r\n" +
            	"    @LastUpdatedDate nchar(10),\r\n" +
            	"    @GOkBy uniqueidentifier,\r\n" +
            	"    @OkDate nchar(10),\r\n" +
            	"    @RequestMan nvarchar(50),\r\n" +
            	"    @Descriptions nvarchar(500),\r\n" +
            	"    @AtfNo nvarchar(50),\r\n" +
            	"    @GSubDetailID4 uniqueidentifier,\r\n" +
            	"    @GSubDetailID5 uniqueidentifier,\r\n" +
            	"    @PreFactorDescript1 nvarchar(1000),\r\n" +
            	"    @PreFactorDescript2 nvarchar(1000),\r\n" +
            	"    @PreFactorDescript3 nvarchar(1000),\r\n" +
            	"    @PreFactorDescript4 nvarchar(1000),\r\n" +
            	"    @PreFactorDescript5 nvarchar(1000),\r\n" +
            	"    @IsPersonal bit,\r\n" +
            	"    @LastUpdatedTime nvarchar(8),\r\n" +
            	"    @GOrderStockID uniqueidentifier = null,\r\n" +
            	"    @GInvID uniqueidentifier = null,\r\n" +
            	"    @GDistributorID uniqueidentifier = null,\r\n" +
            	"    @GSaleRequestID uniqueidentifier = null,\r\n" +
            	"    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
            	"    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
            	"    @MasrafUnitId uniqueidentifier = NULL,\r\n" +
            	"    @DebitTafzilID5 uniqueidentifier = NULL,\r\n" +
            	"\t@DebitTafzilID6 uniqueidentifier = NULL,\r\n" +
            	"    @GCurrencyTypeID uniqueidentifier = NULL,\r\n" +
            	"    @CurrencyRate money = 0,\r\n" +
            	"    @Mabna int = 0,\r\n" +
            	"    @EstelamNo nvarchar(20) = '',\r\n" +
            	"\t@EstelamDate nvarchar(10) = '',\r\n" +
            	"    @FaniExpireDate nvarchar(10) = '',\r\n" +
            	"\t@MaliExpireDate nvarchar(10) = '',\r\n" +
            	"\t@MohlatTahvilDate nvarchar(10) = '',\r\n" +
            	"\t@MainTahvilDate nvarchar(10) = '',\r\n" +
            	"\t@PenaltyPercent decimal(18, 8) = 0,\r\n" +
            	"\t@PenaltyPrice decimal(18, 0) = 0,\r\n" +
            	"    @ForceVAT bit = 0\r\n" +
            	")\r\n" +
            	"AS\r\n" +
            	"SET NOCOUNT ON\r\n" +
            	"UPDATE\r\n" +
            	"    [PreFactorMaster]\r\n" +
            	"SET\r\n" +
            	"    [PreFactorNo] = @PreFactorNo,\r\n" +
            	"    [PreFactorDate] = @PreFactorDate,\r\n" +
            	"    [GBranchID] = @GBranchID,\r\n" +
            	"    [GCustomerID] = @GCustomerID,\r\n" +
            	"    [ReceiptTypeCode] = 1,\r\n" +
            	"    [GReceiptTypeID] = @GReceiptTypeID,\r\n" +
            	"    [PreFactorStatusCode] = @PreFactorStatusCode,\r\n" +
            	"    [TypeSaleCode] = @TypeSaleCode,\r\n" +
            	"    [TransferLocationCode] = @TransferLocationCode,\r\n" +
            	"    [Mabna] = @Mabna,\r\n" +
            	"    [GSaleRequestMasterID] = @GSaleRequestMasterID,\r\n" +
            	"    [PishDaryaftPrice] = @PishDaryaftPrice,\r\n" +
            	"    [TotalSumEfect] = @TotalSumEfect,\r\n" +
            	"    [PishDaryaftPercent] = @PishDaryaftPercent,\r\n" +
            	"    [CreditDuration] = @CreditDuration,\r\n" +
            	"    [AccYear] = @AccYear,\r\n" +
            	"    [GLastUpdatedBy] = @GLastUpdatedBy,\r\n" +
            	"    [LastUpdatedDate] = @LastUpdatedDate,\r\n" +
            	"    [RequestMan] = @RequestMan,\r\n" +
            	"    [Descriptions] = @Descriptions,\r\n" +
            	"    [AtfNo] = @AtfNo,\r\n" +
            	"    [GSubDetailID4] = @GSubDetailID4,\r\n" +
            	"    [GSubDetailID5] = @GSubDetailID5,\r\n" +
            	"    [IsPersonal] = @IsPersonal,\r\n" +
            	"    [PreFactorDescript1] = @PreFactorDescript1,\r\n" +
            	"    [PreFactorDescript2] = @PreFactorDescript2,\r\n" +
            	"    [PreFactorDescript3] = @PreFactorDescript3,\r\n" +
            	"    [PreFactorDescript4] = @PreFactorDescript4,\r\n" +
            	"    [PreFactorDescript5] = @PreFactorDescript5,\r\n" +
            	"    [GOrderStockID] = @GOrderStockID,\r\n" +
            	"    [GCurrencyTypeID] = @GCurrencyTypeID,\r\n" +
            	"    [CurrencyRate] = @CurrencyRate,\r\n" +
            	"    [GInvID] = @GInvID,\r\n" +
            	"    [LastUpdatedTime] = @LastUpdatedTime,\r\n" +
            	"    [GDistributorID] = @GDistributorID,\r\n" +
            	"    [GSaleRequestID] = @GSaleRequestID,\r\n" +
            	"    [CenterProjectId1] = @CenterProjectId1,\r\n" +
            	"    [CenterProjectId2] = @CenterProjectId2,\r\n" +
            	"    [MasrafUnitId] = @MasrafUnitId,\r\n" +
            	"    [DebitTafzilID5] = @DebitTafzilID5,\r\n" +
            	"    [DebitTafzilID6] = @DebitTafzilID6,\r\n" +
            	"    [EstelamNo] = @EstelamNo,\r\n" +
            	"    [EstelamDate] = @EstelamDate,\r\n" +
            	"    [FaniExpireDate] = @FaniExpireDate,\r\n" +
            	"\t[MaliExpireDate] = @MaliExpireDate,\r\n" +
            	"\t[MohlatTahvilDate] = @MohlatTahvilDate,\r\n" +
            	"\t[MainTahvilDate] = @MainTahvilDate,\r\n" +
            	"\t[PenaltyPercent] = @PenaltyPercent,\r\n" +
            	"\t[PenaltyPrice] = @PenaltyPrice,\r\n" +
            	"    [ForceVAT] = @ForceVAT,\r\n" +
            	"    [OkByKhazane] = 0,\r\n" +
            	"    [OkByKhazaneID] = NULL\r\n" +
            	"WHERE [GPreFactorMasterID] = @GPreFactorMasterID";
            // The ALTER PROCEDURE succeeds only if usp_PreFactorMasterUpdate already exists. Its
            // parameter names and order must match what callers of the procedure pass.
            ExecuteCommand(query);
            // Generates a new GPreFactorMasterID with NEWID, inserts the row, and returns that id
            // as a one-row, one-column result named GPreFactorMasterID. SET NOCOUNT ON keeps
            // row-count messages out of the output. OkByKhazane, OkByKhazaneID and OkByKhazaneDate
            // are not listed, so they take the column default 0 and NULL. @GSaleRequestID has no
            // default even though parameters before it do, so every caller must supply it. The
            // insert fails if PreFactorNo, AccYear and IsBuy collide under the unique index.
            query = "ALTER PROCEDURE [dbo].[usp_PreFactorMasterInsert]\r\n" +
            	"(\r\n" +
            	"    @PreFactorNo nvarchar(50),\r\n" +
            	"    @PreFactorDate char(10),\r\n" +
            	"    @GBranchID uniqueidentifier,\r\n" +
            	"    @GCustomerID uniqueidentifier,\r\n" +
            	"    @GReceiptTypeID uniqueidentifier,\r\n" +
            	"    @PreFactorStatusCode tinyint,\r\n" +
            	"    @TypeSaleCode tinyint,\r\n" +
            	"    @TransferLocationCode tinyint,\r\n" +
            	"    @GSaleRequestMasterID uniqueidentifier,\r\n" +
            	"    @PishDaryaftPrice decimal(18, 0),\r\n" +
            	"    @TotalSumEfect tinyint,\r\n" +
            	"    @PishDaryaftPercent decimal(18, 2),\r\n" +
            	"    @CreditDuration int,\r\n" +
            	"    @AccYear int,\r\n" +
            	"    @GCreatedBy uniqueidentifier,\r\n" +
            	"    @CreatedDate nchar(10),\r\n" +
            	"    @GLastUpdatedBy uniqueidentifier,\r\n" +
            	"    @LastUpdatedDate nchar(10),\r\n" +
            	"    @GOkBy uniqueidentifier,\r\n" +
            	"    @OkDate nchar(10),\r\n" +
            	"    @RequestMan nvarchar(50),\r\n" +
            	"    @Descriptions nvarchar(500),\r\n" +
            	"    @AtfNo nvarchar(50),\r\n" +
            	"    @GSubDetailID4 uniqueidentifier,\r\n" +
            	"    @GSubDetailID5 uniqueidentifier,\r\n" +
            	"    @IsPersonal bit,\r\n" +
            	"    @GCompanyID uniqueidentifier,\r\n" +
            	"    @PreFactorDescript1 nvarchar(1000),\r\n" +
            	"    @PreFactorDescript2 nvarchar(1000),\r\n" +
            	"    @PreFactorDescript3 nvarchar(1000),\r\n" +
            	"    @PreFactorDescript4 nvarchar(1000),\r\n" +
            	"    @PreFactorDescript5 nvarchar(1000),\r\n" +
            	"    @CreatedTime nvarchar(8),\r\n" +
            	"    @GOrderStockID uniqueidentifier = null,\r\n" +
            	"    @GInvID uniqueidentifier = null,\r\n" +
            	"    @GDistributorID uniqueidentifier = null,\r\n" +
            	"    @FactureType int = 1,\r\n" +
            	"    @GSaleRequestID uniqueidentifier,\r\n" +
            	"    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
            	"    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
            	"    @MasrafUnitId uniqueidentifier = NULL,\r\n" +
            	"    @DebitTafzilID5 uniqueidentifier = NULL,\r\n" +
            	"\t@DebitTafzilID6 uniqueidentifier = NULL,\r\n" +
            	"    @GCurrencyTypeID uniqueidentifier = NULL,\r\n" +
            	"    @CurrencyRate money = 0,\r\n" +
            	"    @Mabna int = 0,\r\n" +
            	"    @EstelamNo nvarchar(20) = '',\r\n" +
            	"\t@EstelamDate nvarchar(10) = '',\r\n" +
            	"    @FaniExpireDate nvarchar(10) = '',\r\n" +
            	"\t@MaliExpireDate nvarchar(10) = '',\r\n" +
            	"\t@MohlatTahvilDate nvarchar(10) = '',\r\n" +
            	"\t@MainTahvilDate nvarchar(10) = '',\r\n" +
            	"\t@PenaltyPercent decimal(18, 8) = 0,\r\n" +
            	"\t@PenaltyPrice decimal(18, 0) = 0,\r\n" +
            	"    @ForceVAT bit = 0,\r\n" +
            	"    @IsBuy bit = 0,\r\n" +
            	"    @CopyFromPreFactorId uniqueidentifier = NULL\r\n" +
            	")\r\n" +
            	"AS\r\n" +
            	"SET NOCOUNT ON\r\n" +
            	"DECLARE @GPreFactorMasterID uniqueidentifier\r\n" +
            	"SET @GPreFactorMasterID = NEWID()\r\n" +
            	"INSERT INTO [PreFactorMaster] (\r\n" +
            	"    [GPreFactorMasterID],\r\n" +
            	"    [PreFactorNo],\r\n" +
            	"    [PreFactorDate],\r\n" +
            	"    [GBranchID],\r\n" +
            	"    [GCustomerID],\r\n" +
            	"    [ReceiptTypeCode],\r\n" +
            	"    [GReceiptTypeID],\r\n" +
            	"    [PreFactorStatusCode],\r\n" +
            	"    [TypeSaleCode],\r\n" +
            	"    [TransferLocationCode],\r\n" +
            	"    [GSaleRequestMasterID],\r\n" +
            	"    [GCurrencyTypeID],\r\n" +
            	"    [CurrencyRate],\r\n" +
            	"    [PishDaryaftPrice],\r\n" +
            	"    [TotalSumEfect],\r\n" +
            	"    [PishDaryaftPercent],\r\n" +
            	"    [CreditDuration],\r\n" +
            	"    [AccYear],\r\n" +
            	"    [GCreatedBy],\r\n" +
            	"    [CreatedDate],\r\n" +
            	"    [GLastUpdatedBy],\r\n" +
            	"    [LastUpdatedDate],\r\n" +
            	"    [GOkBy],\r\n" +
            	"    [OkDate],\r\n" +
            	"    [RequestMan],\r\n" +
            	"    [Descriptions],\r\n" +
            	"    [AtfNo],\r\n" +
            	"    [GSubDetailID4],\r\n" +
            	"    [GSubDetailID5],\r\n" +
            	"    [IsPersonal],\r\n" +
            	"    [GCompanyID],\r\n" +
            	"    [PreFactorDescript1],\r\n" +
            	"    [PreFactorDescript2],\r\n" +
            	"    [PreFactorDescript3],\r\n" +
            	"    [PreFactorDescript4],\r\n" +
            	"    [PreFactorDescript5],\r\n" +
            	"    [GOrderStockID],\r\n" +
            	"    [GInvID],\r\n" +
            	"    [CreatedTime],\r\n" +
            	"    [GDistributorID],\r\n" +
            	"    [FactureType],\r\n" +
            	"    [GSaleRequestID],\r\n" +
            	"    [CenterProjectId1],\r\n" +
            	"    [CenterProjectId2],\r\n" +
            	"    [MasrafUnitId],\r\n" +
            	"    [DebitTafzilID5],\r\n" +
            	"    [DebitTafzilID6],\r\n" +
            	"    [Mabna],\r\n" +
            	"    [EstelamNo],\r\n" +
            	"    [EstelamDate],\r\n" +
            	"    [FaniExpireDate],\r\n" +
            	"\t[MaliExpireDate],\r\n" +
            	"\t[MohlatTahvilDate],\r\n" +
            	"\t[MainTahvilDate],\r\n" +
            	"\t[PenaltyPercent],\r\n" +
            	"\t[PenaltyPrice],\r\n" +
            	"    [ForceVAT],\r\n" +
            	"    [IsBuy],\r\n" +
            	"    [CopyFromPreFactorId]\r\n" +
            	") VALUES (\r\n" +
            	"    @GPreFactorMasterID,\r\n" +
            	"    @PreFactorNo,\r\n" +
            	"    @PreFactorDate,\r\n" +
            	"    @GBranchID,\r\n" +
            	"    @GCustomerID,\r\n" +
            	"    1,\r\n" +
            	"    @GReceiptTypeID,\r\n" +
            	"    @PreFactorStatusCode,\r\n" +
            	"    @TypeSaleCode,\r\n" +
            	"    @TransferLocationCode,\r\n" +
            	"    @GSaleRequestMasterID,\r\n" +
            	"    @GCurrencyTypeID,\r\n" +
            	"    @CurrencyRate,\r\n" +
            	"    @PishDaryaftPrice,\r\n" +
            	"    @TotalSumEfect,\r\n" +
            	"    @PishDaryaftPercent,\r\n" +
            	"    @CreditDuration,\r\n" +
            	"    @AccYear,\r\n" +
            	"    @GCreatedBy,\r\n" +
            	"    @CreatedDate,\r\n" +
            	"    @GLastUpdatedBy,\r\n" +
            	"    @LastUpdatedDate,\r\n" +
            	"    @GOkBy,\r\n" +
            	"    @OkDate,\r\n" +
            	"    @RequestMan,\r\n" +
            	"    @Descriptions,\r\n" +
            	"    @AtfNo,\r\n" +
            	"    @GSubDetailID4,\r\n" +
            	"    @GSubDetailID5,\r\n" +
            	"    @IsPersonal,\r\n" +
            	"    @GCompanyID,\r\n" +
            	"    @PreFactorDescript1,\r\n" +
            	"    @PreFactorDescript2,\r\n" +
            	"    @PreFactorDescript3,\r\n" +
            	"    @PreFactorDescript4,\r\n" +
            	"    @PreFactorDescript5,\r\n" +
            	"    @GOrderStockID,\r\n" +
            	"    @GInvID,\r\n" +
            	"    @CreatedTime,\r\n" +
            	"    @GDistributorID,\r\n" +
            	"    @FactureType,\r\n" +
            	"    @GSaleRequestID,\r\n" +
            	"    @CenterProjectId1,\r\n" +
            	"    @CenterProjectId2,\r\n" +
            	"    @MasrafUnitId,\r\n" +
            	"    @DebitTafzilID5,\r\n" +
            	"\t@DebitTafzilID6,\r\n" +
            	"    @Mabna,\r\n" +
            	"    @EstelamNo,\r\n" +
            	"    @EstelamDate,\r\n" +
            	"    @FaniExpireDate,\r\n" +
            	"\t@MaliExpireDate,\r\n" +
            	"\t@MohlatTahvilDate,\r\n" +
            	"\t@MainTahvilDate,\r\n" +
            	"\t@PenaltyPercent,\r\n" +
            	"\t@PenaltyPrice,\r\n" +
            	"    @ForceVAT,\r\n" +
            	"    @IsBuy,\r\n" +
            	"    @CopyFromPreFactorId\r\n" +
            	")\r\n" +
            	"SELECT @GPreFactorMasterID AS GPreFactorMasterID";
            // Like the update, this ALTER needs the insert procedure to exist already; otherwise
            // the step fails and the old procedure, if any, stays as it was.
            ExecuteCommand(query);
            // Creates a stub so that the ALTER below always has a procedure to change. On
            // databases where usp_PreFactorMasterInsertWithId already exists, this CREATE fails
            // and is ignored. The stub's SELECT body is never kept, because the next statement
            // replaces it.
            query = "CREATE PROCEDURE [dbo].[usp_PreFactorMasterInsertWithId]\r\n" +
            	"AS\r\n" +
            	"SELECT * FROM PreFactorMaster";
            ExecuteCommand(query);
            // Same insert as usp_PreFactorMasterInsert, except that the caller supplies
            // @GPreFactorMasterID instead of the procedure generating one. The final SELECT still
            // returns that id, so code that reads the result set handles both procedures alike.
            // The defaults, the fixed ReceiptTypeCode of 1 and the unique-index rules are the same
            // as in the generating version.
            query = "ALTER PROCEDURE [dbo].[usp_PreFactorMasterInsertWithId]\r\n" +
            	"(\r\n" +
            	"    @GPreFactorMasterID uniqueidentifier,\r\n" +
            	"    @PreFactorNo nvarchar(50),\r\n" +
            	"    @PreFactorDate char(10),\r\n" +
            	"    @GBranchID uniqueidentifier,\r\n" +
            	"    @GCustomerID uniqueidentifier,\r\n" +
            	"    @GReceiptTypeID uniqueidentifier,\r\n" +
            	"    @PreFactorStatusCode tinyint,\r\n" +
            	"    @TypeSaleCode tinyint,\r\n" +
            	"    @TransferLocationCode tinyint,\r\n" +
            	"    @GSaleRequestMasterID uniqueidentifier,\r\n" +
            	"    @PishDaryaftPrice decimal(18, 0),\r\n" +
            	"    @TotalSumEfect tinyint,\r\n" +
            	"    @PishDaryaftPercent decimal(18, 2),\r\n" +
            	"    @CreditDuration int,\r\n" +
            	"    @AccYear int,\r\n" +
            	"    @GCreatedBy uniqueidentifier,\r\n" +
            	"    @CreatedDate nchar(10),\r\n" +
            	"    @GLastUpdatedBy uniqueidentifier,\r\n" +
            	"    @LastUpdatedDate nchar(10),\r\n" +
            	"    @GOkBy uniqueidentifier,\r\n" +
            	"    @OkDate nchar(10),\r\n" +
            	"    @RequestMan nvarchar(50),\r\n" +
            	"    @Descriptions nvarchar(500),\r\n" +
            	"    @AtfNo nvarchar(50),\r\n" +
            	"    @GSubDetailID4 uniqueidentifier,\r\n" +
            	"    @GSubDetailID5 uniqueidentifier,\r\n" +
            	"    @IsPersonal bit,\r\n" +
            	"    @GCompanyID uniqueidentifier,\r\n" +
            	"    @PreFactorDescript1 nvarchar(1000),\r\n" +
            	"    @PreFactorDescript2 nvarchar(1000),\r\n" +
            	"    @PreFactorDescript3 nvarchar(1000),\r\n" +
            	"    @PreFactorDescript4 nvarchar(1000),\r\n" +
            	"    @PreFactorDescript5 nvarchar(1000),\r\n" +
            	"    @CreatedTime nvarchar(8),\r\n" +
            	"    @GOrderStockID uniqueidentifier = null,\r\n" +
            	"    @GInvID uniqueidentifier = null,\r\n" +
            	"    @GDistributorID uniqueidentifier = null,\r\n" +
            	"    @FactureType int = 1,\r\n" +
            	"    @GSaleRequestID uniqueidentifier,\r\n" +
            	"    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
            	"    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
            	"    @MasrafUnitId uniqueidentifier = NULL,\r\n" +
            	"    @DebitTafzilID5 uniqueidentifier = NULL,\r\n" +
            	"\t@DebitTafzilID6 uniqueidentifier = NULL,\r\n" +
            	"    @GCurrencyTypeID uniqueidentifier = NULL,\r\n" +
            	"    @CurrencyRate money = 0,\r\n" +
            	"    @Mabna int = 0,\r\n" +
            	"    @EstelamNo nvarchar(20) = '',\r\n" +
            	"\t@EstelamDate nvarchar(10) = '',\r\n" +
            	"    @FaniExpireDate nvarchar(10) = '',\r\n" +
            	"\t@MaliExpireDate nvarchar(10) = '',\r\n" +
            	"\t@MohlatTahvilDate nvarchar(10) = '',\r\n" +
            	"\t@MainTahvilDate nvarchar(10) = '',\r\n" +
            	"\t@PenaltyPercent decimal(18, 8) = 0,\r\n" +
            	"\t@PenaltyPrice decimal(18, 0) = 0,\r\n" +
            	"    @ForceVAT bit = 0,\r\n" +
            	"    @IsBuy bit = 0,\r\n" +
            	"    @CopyFromPreFactorId uniqueidentifier = NULL\r\n" +
            	")\r\n" +
            	"AS\r\n" +
            	"SET NOCOUNT ON\r\n" +
            	"INSERT INTO [PreFactorMaster] (\r\n" +
            	"    [GPreFactorMasterID],\r\n" +
            	"    [PreFactorNo],\r\n" +
            	"    [PreFactorDate],\r\n" +
            	"    [GBranchID],\r\n" +
            	"    [GCustomerID],\r\n" +
            	"    [ReceiptTypeCode],\r\n" +
            	"    [GReceiptTypeID],\r\n" +
            	"    [PreFactorStatusCode],\r\n" +
            	"    [TypeSaleCode],\r\n" +
            	"    [TransferLocationCode],\r\n" +
            	"    [GSaleRequestMasterID],\r\n" +
            	"    [GCurrencyTypeID],\r\n" +
            	"    [CurrencyRate],\r\n" +
            	"    [PishDaryaftPrice],\r\n" +
            	"    [TotalSumEfect],\r\n" +
            	"    [PishDaryaftPercent],\r\n" +
            	"    [CreditDuration],\r\n" +
            	"    [AccYear],\r\n" +
            	"    [GCreatedBy],\r\n" +
            	"    [CreatedDate],\r\n" +
            	"    [GLastUpdatedBy],\r\n" +
            	"    [LastUpdatedDate],\r\n" +
            	"    [GOkBy],\r\n" +
            	"    [OkDate],\r\n" +
            	"    [RequestMan],\r\n" +
            	"    [Descriptions],\r\n" +
            	"    [AtfNo],\r\n" +
            	"    [GSubDetailID4],\r\n" +
            	"    [GSubDetailID5],\r\n" +
            	"    [IsPersonal],\r\n" +
            	"    [GCompanyID],\r\n" +
            	"    [PreFactorDescript1],\r\n" +
            	"    [PreFactorDescript2],\r\n" +
            	"    [PreFactorDescript3],\r\n" +
            	"    [PreFactorDescript4],\r\n" +
            	"    [PreFactorDescript5],\r\n" +
            	"    [GOrderStockID],\r\n" +
            	"    [GInvID],\r\n" +
            	"    [CreatedTime],\r\n" +
            	"    [GDistributorID],\r\n" +
            	"    [FactureType],\r\n" +
            	"    [GSaleRequestID],\r\n" +
            	"    [CenterProjectId1],\r\n" +
            	"    [CenterProjectId2],\r\n" +
            	"    [MasrafUnitId],\r\n" +
            	"    [DebitTafzilID5],\r\n" +
            	"    [DebitTafzilID6],\r\n" +
            	"    [Mabna],\r\n" +
            	"    [EstelamNo],\r\n" +
            	"    [EstelamDate],\r\n" +
            	"    [FaniExpireDate],\r\n" +
            	"\t[MaliExpireDate],\r\n" +
            	"\t[MohlatTahvilDate],\r\n" +
            	"\t[MainTahvilDate],\r\n" +
            	"\t[PenaltyPercent],\r\n" +
            	"\t[PenaltyPrice],\r\n" +
            	"    [ForceVAT],\r\n" +
            	"    [IsBuy],\r\n" +
            	"    [CopyFromPreFactorId]\r\n" +
            	") VALUES (\r\n" +
            	"    @GPreFactorMasterID,\r\n" +
            	"    @PreFactorNo,\r\n" +
            	"    @PreFactorDate,\r\n" +
            	"    @GBranchID,\r\n" +
            	"    @GCustomerID,\r\n" +
            	"    1,\r\n" +
            	"    @GReceiptTypeID,\r\n" +
            	"    @PreFactorStatusCode,\r\n" +
            	"    @TypeSaleCode,\r\n" +
            	"    @TransferLocationCode,\r\n" +
            	"    @GSaleRequestMasterID,\r\n" +
            	"    @GCurrencyTypeID,\r\n" +
            	"    @CurrencyRate,\r\n" +
            	"    @PishDaryaftPrice,\r\n" +
            	"    @TotalSumEfect,\r\n" +
            	"    @PishDaryaftPercent,\r\n" +
            	"    @CreditDuration,\r\n" +
            	"    @AccYear,\r\n" +
            	"    @GCreatedBy,\r\n" +
            	"    @CreatedDate,\r\n" +
            	"    @GLastUpdatedBy,\r\n" +
            	"    @LastUpdatedDate,\r\n" +
            	"    @GOkBy,\r\n" +
            	"    @OkDate,\r\n" +
            	"    @RequestMan,\r\n" +
            	"    @Descriptions,\r\n" +
            	"    @AtfNo,\r\n" +
            	"    @GSubDetailID4,\r\n" +
            	"    @GSubDetailID5,\r\n" +
            	"    @IsPersonal,\r\n" +
            	"    @GCompanyID,\r\n" +
            	"    @PreFactorDescript1,\r\n" +
            	"    @PreFactorDescript2,\r\n" +
            	"    @PreFactorDescript3,\r\n" +
            	"    @PreFactorDescript4,\r\n" +
            	"    @PreFactorDescript5,\r\n" +
            	"    @GOrderStockID,\r\n" +
            	"    @GInvID,\r\n" +
            	"    @CreatedTime,\r\n" +
            	"    @GDistributorID,\r\n" +
            	"    @FactureType,\r\n" +
            	"    @GSaleRequestID,\r\n" +
            	"    @CenterProjectId1,\r\n" +
            	"    @CenterProjectId2,\r\n" +
            	"    @MasrafUnitId,\r\n" +
            	"    @DebitTafzilID5,\r\n" +
            	"\t@DebitTafzilID6,\r\n" +
            	"    @Mabna,\r\n" +
            	"    @EstelamNo,\r\n" +
            	"    @EstelamDate,\r\n" +
            	"    @FaniExpireDate,\r\n" +
            	"\t@MaliExpireDate,\r\n" +
            	"\t@MohlatTahvilDate,\r\n" +
            	"\t@MainTahvilDate,\r\n" +
            	"\t@PenaltyPercent,\r\n" +
            	"\t@PenaltyPrice,\r\n" +
            	"    @ForceVAT,\r\n" +
            	"    @IsBuy,\r\n" +
            	"    @CopyFromPreFactorId\r\n" +
            	")\r\n" +
            	"SELECT @GPreFactorMasterID AS GPreFactorMasterID";
            // Last step. Because this ALTER runs after the stub CREATE, the procedure ends up with
            // its full parameter list whether or not it existed before this method ran.
            ExecuteCommand(query);
        }
    }
}
