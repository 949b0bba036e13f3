/*
 * Brings the PreFactorMaster table and the SQL objects built on it to one expected shape by
 * sending a fixed list of T-SQL statements, one at a time, through this.ExecuteCommand. Columns
 * are added or changed first, then data that depends on them is filled in, then the numbering
 * index is rebuilt. Only after that are the view and the three stored procedures redefined,
 * because each of them refers to the new columns. The bool that ExecuteCommand returns is checked
 * in only two places, so that a data update runs only right after its column was added; every
 * other result is ignored and the next statement is sent anyway.
 */
using System.Data.SqlClient;
using Dorsanex.Core.SysUtils;
using Dorsanex.Core;
using Dorsanex.Core.DbObjects;
using Dorsanex.Core.AppConfig;
using Dorsanex.Common;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Reuses the single cmdText variable for every statement and runs them strictly top to
        /// bottom. The order matters: the index needs IsBuy, and the view and procedures need every
        /// column added above. On SQL Server, ADD of an existing column and CREATE of an existing
        /// object are rejected, so on a database that already has them those steps come back
        /// without success while later steps still run.
        /// </summary>
        private void PreFactor()
        {
            // Drops VisitorID before anything else; the redefined view below takes the visitor
            // name from View_PreFactorToVisitor instead of a column on this table.
            string cmdText = "ALTER TABLE dbo.PreFactorMaster DROP COLUMN VisitorID";

            this.ExecuteCommand(cmdText);
            // GEbtalReasonID and EbtalDescription are nullable so they can be added to a table
            // that already has rows; the view joins EbtalReason on GEbtalReasonID.
            cmdText = "ALTER TABLE [dbo].[PreFactorMaster] ADD GEbtalReasonID uniqueidentifier Null ";
            this.ExecuteCommand(cmdText);
            cmdText = "ALTER TABLE [dbo].[PreFactorMaster] ADD  EbtalDescription nvarchar(500) Null ";
            this.ExecuteCommand(cmdText);

            // A NOT NULL column added with a DEFAULT constraint is filled with that default in
            // every existing row, so all current rows get FactureType 2 at the moment of the add.
            cmdText = "ALTER TABLE dbo.PreFactorMaster ADD FactureType int NOT NULL CONSTRAINT DF_PreFactorMaster_FactureType DEFAULT 2";
            // The follow-up update runs only when ExecuteCommand reports that the add succeeded,
            // so it happens together with the column's creation and is not repeated on later runs
            // where the ADD is rejected.
            if (this.ExecuteCommand(cmdText))
            {
                // Rewrites FactureType 1 to 2. The insert procedures below default @FactureType to
                // 1, so rows written through them without that argument can still carry 1.
                cmdText = "UPDATE dbo.PreFactorMaster SET FactureType = 2 WHERE FactureType = 1";
                this.ExecuteCommand(cmdText);
            }

            // The three time columns are nvarchar(8), the same type as the @CreatedTime and
            // @LastUpdatedTime procedure parameters that write them.
            cmdText = @"ALTER TABLE dbo.PreFactorMaster ADD
        	CreatedTime nvarchar(8) NULL,
        	LastUpdatedTime nvarchar(8) NULL,
        	OkTime nvarchar(8) NULL";
            this.ExecuteCommand(cmdText);

            // Holds a user key; the view joins it to TUA_User.GuCode to expose DistributorName.
            cmdText = "ALTER TABLE PreFactorMaster ADD GDistributorID uniqueidentifier NULL";
            this.ExecuteCommand(cmdText);

            // Unlike the ADD statements, ALTER COLUMN succeeds again on every run. It sets
            // precision 18 and scale 2, which matches the @PishDaryaftPercent parameter of the
            // procedures below, so a value such as 12.345 is stored as 12.35.
            cmdText = "ALTER TABLE PreFactorMaster ALTER COLUMN PishDaryaftPercent decimal(18, 2) NULL";
            this.ExecuteCommand(cmdText);

            // GSaleRequestID is the key the view joins to View_SaleRequestMaster; it is separate
            // from GSaleRequestMasterID, which the view joins to SaleInQueryMaster and
            // SaleRequestMaster.
            cmdText = "ALTER TABLE PreFactorMaster ADD GSaleRequestID uniqueidentifier NULL";
            this.ExecuteCommand(cmdText);

            // These three keys are looked up in the view: both project ids against
            // View_CenterProjects.gID, and MasrafUnitId against MasrafUnit.
            cmdText = @"ALTER TABLE dbo.PreFactorMaster ADD
	CenterProjectId1 uniqueidentifier NULL,
	CenterProjectId2 uniqueidentifier NULL,
	MasrafUnitId uniqueidentifier NULL";
            this.ExecuteCommand(cmdText);

            // Both ids are joined in the view to tblSubDetailGroup.GSubDetailID, each under its
            // own alias, to expose a code and a name.
            cmdText = @"ALTER TABLE dbo.PreFactorMaster ADD
	DebitTafzilID5 uniqueidentifier NULL,
	DebitTafzilID6 uniqueidentifier NULL";
            this.ExecuteCommand(cmdText);

            // Neither column has NULL, NOT NULL or a default written here, so nullability follows
            // the connection's ANSI null settings, and existing rows hold NULL after the add.
            cmdText = @"ALTER TABLE dbo.PreFactorMaster ADD
	GCurrencyTypeID uniqueidentifier,
    CurrencyRate money";
            this.ExecuteCommand(cmdText);

            // If the columns already exist, SQL Server rejects this ADD.
            cmdText = @"ALTER TABLE dbo.PreFactorMaster ADD
	GCurrencyTypeID uniqueidentifier,
    CurrencyRate money";
            this.ExecuteCommand(cmdText);

            // Mabna is added without a default, so existing rows start as NULL until the gated
            // update below fills them.
            cmdText = "ALTER TABLE dbo.PreFactorMaster ADD Mabna int";

            // As with FactureType, the back-fill runs only when this add succeeds.
            if (this.ExecuteCommand(cmdText))
            {
                // Two separate updates in one batch. The first sets 0 when FactureType is 11 or
                // GSaleRequestMasterID equals the literal; the second sets 2 when FactureType is
                // below 10 and the key differs from it. The two sets never overlap, so their order
                // does not matter. Example: a row with FactureType 2 and a non-matching key gets
                // 2, a row with FactureType 11 gets 0, and a row with FactureType 10 and a
                // non-matching key matches neither statement and keeps NULL.
                cmdText = @"UPDATE dbo.PreFactorMaster SET Mabna = 0 WHERE FactureType = 11 OR GSaleRequestMasterID = '00000000-0000-0000-0000-000000000000'
UPDATE dbo.PreFactorMaster SET Mabna = 2 WHERE FactureType < 10 AND GSaleRequestMasterID <> '00000000-0000-0000-0000-000000000000'";
                this.ExecuteCommand(cmdText);
            }

            // EstelamDate and the date columns below are nvarchar(10), the same type as their
            // procedure parameters, which default to an empty string rather than NULL.
            cmdText = @"ALTER TABLE dbo.PreFactorMaster ADD
	EstelamNo nvarchar(20) NULL,
	EstelamDate nvarchar(10) NULL";
            this.ExecuteCommand(cmdText);

            // PenaltyPercent keeps 8 decimal places while PenaltyPrice keeps none, so 2.5 stored
            // as a price becomes 3 after rounding and stored as a percent stays 2.50000000.
            cmdText = @"ALTER TABLE dbo.PreFactorMaster ADD
	FaniExpireDate nvarchar(10) NULL,
	MaliExpireDate nvarchar(10) NULL,
	MohlatTahvilDate nvarchar(10) NULL,
	MainTahvilDate nvarchar(10) NULL,
	PenaltyPercent decimal(18, 8) NULL,
	PenaltyPrice decimal(18, 0) NULL";
            this.ExecuteCommand(cmdText);

            // NOT NULL with a default of 0 fills every existing row with 0; the procedures below
            // pass @ForceVAT, which also defaults to 0.
            cmdText = "ALTER TABLE dbo.PreFactorMaster ADD ForceVAT BIT NOT NULL CONSTRAINT DF_PreFact_ForceVAT DEFAULT CAST(0 AS BIT)";
            this.ExecuteCommand(cmdText);

            // Must exist and be filled before the unique index below, which includes IsBuy among
            // its key columns.
            cmdText = "ALTER TABLE dbo.PreFactorMaster ADD IsBuy bit NOT NULL CONSTRAINT DF_PreFactorMaster_IsBuy DEFAULT 0";
            this.ExecuteCommand(cmdText);

            // Not gated on the add, so it runs on every call and marks every row with FactureType
            // 11 as a buy, including rows written since the last run.
            cmdText = "UPDATE dbo.PreFactorMaster SET IsBuy = 1 WHERE FactureType = 11";
            this.ExecuteCommand(cmdText);

            // Both indexes are dropped before the create because CREATE INDEX fails when an index
            // of that name already exists. When an index is absent, its DROP is rejected and the
            // sequence goes on.
            cmdText = "DROP INDEX IX_PreFactorMaster_No ON dbo.PreFactorMaster";
            this.ExecuteCommand(cmdText);

            cmdText = "DROP INDEX IX_PreFactorMaster ON dbo.PreFactorMaster";
            this.ExecuteCommand(cmdText);

            // Uniqueness is over number, year and IsBuy together, so the same PreFactorNo can
            // appear once as a buy and once as a non-buy in one AccYear. If existing rows already
            // break this, the create fails and the table is left without this index. With
            // IGNORE_DUP_KEY OFF, a later insert of a duplicate raises an error instead of being
            // skipped.
            cmdText = @"CREATE UNIQUE NONCLUSTERED INDEX IX_PreFactorMaster_No ON dbo.PreFactorMaster
(
	PreFactorNo,
	AccYear,
	IsBuy
) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            this.ExecuteCommand(cmdText);

            // Nullable link to another PreFactorMaster row; the insert procedures accept it as
            // @CopyFromPreFactorId with a NULL default.
            cmdText = "ALTER TABLE dbo.PreFactorMaster ADD CopyFromPreFactorId uniqueidentifier NULL";
            this.ExecuteCommand(cmdText);

            // Its values are joined in the view to PaymentMode.GPaymentModeID to expose
            // ReceiptTypeName.
            cmdText = "ALTER TABLE dbo.PreFactorMaster ADD GReceiptTypeID uniqueidentifier NULL";
            this.ExecuteCommand(cmdText);

            // ALTER VIEW requires the view to exist already, and it fails if any referenced column
            // is missing, so it must run after all the column adds. The two SELECTs joined by
            // UNION ALL must keep the same number and order of columns. The first branch covers
            // IsPersonal = 1 rows, inner-joined to tblEmploy, and fills the customer-only columns
            // with constants such as '' and 0. The second covers IsPersonal 0 or NULL,
            // inner-joined to tblCustomer. A row with no match in its branch's person table is
            // left out. EbtalReasonDesc yields '' when no reason matches; otherwise it yields the
            // code and title joined by ' - ', for example code R1 and title Late give 'R1 - Late'.
            cmdText = @"ALTER VIEW [dbo].[View_PreFactorMaster]
AS
SELECT  pfm.PreFactorMasterID, pfm.GPreFactorMasterID, pfm.PreFactorNo, pfm.PreFactorDate, pfm.GBranchID, pfm.ReceiptTypeCode, pfm.PreFactorStatusCode, Mabna,
    pfm.TypeSaleCode, Branches.BranchCode, Branches.BranchName, pfm.TransferLocationCode, pfm.AccYear, pfm.Descriptions, pfm.CreditDuration, '' AS NationalID,
    pfm.AtfNo, pfm.GSubDetailID5, pfm.IsPersonal, pfm.GSubDetailID4, pfm.GCustomerID, Emp.empCode AS CustNo, Emp.empName + ' ' + Emp.empFamily AS CustName,
    Emp.empAddress AS Address, Emp.empTel AS Phone, '' AS Mobile, '' AS FaxNo, NULL AS SubDetailID, 0 AS Status, 0 AS SaleStatus, '' AS EshterakNo,
    0 AS Credit, 0 AS CreditChkd, '' AS CompanyName, '' AS EconomNo, '' AS RegistNo, '' AS PostCode, NULL AS GProvinceID, NULL AS GCityID, '' AS Email,
    '' AS WebSite, '' AS CustDesc, '' AS CityTelCode, '' AS Semat, 0 AS UserCount, 2 AS CustTypeCode, 0 AS CallStatus, '' AS CallWithEmailSend,
    '' AS CallWithFax, '' AS CallWithLetter, '' AS CallWithTel, NULL AS GCrmIndustryID, '' AS Ranking, '' AS CityNameFarsi, '' AS ProvinceName,
    '' AS CrmIndustryTitle, pfm.GSaleRequestMasterID, pfm.PishDaryaftPrice, pfm.TotalSumEfect, pfm.PishDaryaftPercent, pfm.GCreatedBy, pfm.CreatedDate,
	pfm.GLastUpdatedBy, pfm.LastUpdatedDate, pfm.GOkBy, pfm.OkDate, pfm.RequestMan, cr.uName AS CreatedByName, lu.uName AS LastUpdatedByName,
	ok.uName AS OkByName, Visitors AS VizitorName, PreFactorDescript1, PreFactorDescript2, PreFactorDescript3, PreFactorDescript4, PreFactorDescript5,
	dbo.TypeSale.TypeSaleName, pfm.GOrderStockID, pfm.GInvID, tblInv.InvCode, tblInv.InvName, pfm.CreatedTime, pfm.LastUpdatedTime, pfm.OkTime, pfm.GDistributorID,
	Distributor.[uID] AS DistributorName, FactureType, Emp.GSubDetailID, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1,
    Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, pfm.GSaleRequestID, pfm.CenterProjectId1,
	pfm.CenterProjectId2, pfm.MasrafUnitId, pfm.DebitTafzilID5, Sdtl5.SubDetailCode AS DebitTafzilCode5, Sdtl5.SubDetailName AS DebitTafzilName5, pfm.DebitTafzilID6,
    Sdtl6.SubDetailCode AS DebitTafzilCode6, Sdtl6.SubDetailName AS DebitTafzilName6, pfm.GCurrencyTypeID, pfm.CurrencyRate, CT.CurrencyTypeName, pfm.EstelamNo,
    pfm.EstelamDate, pfm.FaniExpireDate, pfm.MaliExpireDate, pfm.MohlatTahvilDate, pfm.MainTahvilDate, pfm.PenaltyPercent, pfm.PenaltyPrice, pfm.ForceVAT,
	Inqu.EstelamNo AS InquEstelamNo, Inqu.EstelamDate AS InquEstelamDate, Inqu.FaniExpireDate AS InquFaniExpireDate, Inqu.MaliExpireDate AS InquMaliExpireDate,
	Inqu.MohlatTahvilDate AS InquMohlatTahvilDate, Inqu.MainTahvilDate AS InquMainTahvilDate, Inqu.PenaltyPercent AS InquPenaltyPercent, Inqu.PenaltyPrice AS InquPenaltyPrice,
	Inqu.SaleInQueryNo, Inqu.SaleInQueryDate, Inqu.AtfNo AS SaleInQueryAtfNo, CopyFromPreFactorId, TransferLocationName, GReceiptTypeID, PM.[Name] AS ReceiptTypeName,
	SReq.SaleRequestNo AS SaleRequestMasterNo, pfm.GEbtalReasonID,
    CASE WHEN ER.GEbtalReasonID IS NULL THEN '' ELSE ER.EbtalReasonCode + ' - ' + ER.EbtalReasonTitle END AS EbtalReasonDesc,
    pfm.EbtalDescription
FROM  dbo.PreFactorMaster AS pfm INNER JOIN
    dbo.tblEmploy AS Emp ON pfm.GCustomerID = Emp.GempID LEFT OUTER JOIN
    dbo.CurrencyType AS CT ON pfm.GCurrencyTypeID = CT.GCurrencyTypeID LEFT OUTER JOIN
    dbo.Branches ON pfm.GBranchID = Branches.GBranchID LEFT OUTER JOIN
    dbo.TypeSale ON pfm.TypeSaleCode = dbo.TypeSale.TypeSaleCode LEFT OUTER JOIN
    dbo.TUA_User AS cr ON pfm.GCreatedBy = cr.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS ok ON pfm.GOkBy = ok.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS lu ON pfm.GLastUpdatedBy = lu.GuCode LEFT OUTER JOIN
    View_PreFactorToVisitor AS Vis ON pfm.GPreFactorMasterID = Vis.GPreFactorId LEFT OUTER JOIN
    tblInv ON pfm.GInvID = tblInv.GInvId LEFT OUTER JOIN
    TUA_User AS Distributor ON pfm.GDistributorID = Distributor.GuCode LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON pfm.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON pfm.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON pfm.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON pfm.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON pfm.DebitTafzilID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON pfm.DebitTafzilID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.SaleInQueryMaster AS Inqu ON pfm.GSaleRequestMasterID = Inqu.GSaleInQueryMasterID LEFT OUTER JOIN
    dbo.SaleRequestMaster AS SReq ON pfm.GSaleRequestMasterID = SReq.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.TransferLocation AS TFL ON pfm.TransferLocationCode = TFL.TransferLocationCode LEFT OUTER JOIN
    dbo.PaymentMode AS PM ON pfm.GReceiptTypeID = PM.GPaymentModeID LEFT OUTER JOIN
    dbo.EbtalReason AS ER ON pfm.GEbtalReasonID = ER.GEbtalReasonID
WHERE pfm.IsPersonal = 1
UNION ALL
SELECT pfm1.PreFactorMasterID, pfm1.GPreFactorMasterID, pfm1.PreFactorNo, pfm1.PreFactorDate, pfm1.GBranchID, pfm1.ReceiptTypeCode, pfm1.PreFactorStatusCode, Mabna,
	pfm1.TypeSaleCode, BR.BranchCode, BR.BranchName, pfm1.TransferLocationCode, pfm1.AccYear, pfm1.Descriptions, pfm1.CreditDuration, Cst.NationalID,
    pfm1.AtfNo, pfm1.GSubDetailID5, pfm1.IsPersonal, pfm1.GSubDetailID4, Cst.GCustomerID, Cst.CustNo, Cst.CustName, Cst.Address, Cst.Phone, Cst.Mobile,
	Cst.FaxNo, Cst.GSubDetailID, Cst.Status, Cst.SaleStatus, Cst.EshterakNo, Cst.Credit, Cst.CreditChkd, Cst.CompanyName, Cst.EconomNo, Cst.RegistNo,
	Cst.PostCode, Cst.GProvinceID, Cst.GCityID, Cst.Email, Cst.WebSite, Cst.CustDesc, Cst.CityTelCode, Cst.Semat, Cst.UserCount, Cst.CustTypeCode,
	Cst.CallStatus, Cst.CallWithEmailSend, Cst.CallWithFax, Cst.CallWithLetter, Cst.CallWithTel, Cst.GCrmIndustryID, Cst.Ranking, CTI.CityNameFarsi,
	PV.ProvinceName, CI.CrmIndustryTitle, pfm1.GSaleRequestMasterID, pfm1.PishDaryaftPrice, pfm1.TotalSumEfect, pfm1.PishDaryaftPercent, pfm1.GCreatedBy,
	pfm1.CreatedDate, pfm1.GLastUpdatedBy, pfm1.LastUpdatedDate, pfm1.GOkBy, pfm1.OkDate, pfm1.RequestMan, cr.uName AS CreatedByName, lu.uName AS LastUpdatedByName,
	ok.uName AS OkByName, Visitors AS VizitorName, PreFactorDescript1, PreFactorDescript2, PreFactorDescript3, PreFactorDescript4, PreFactorDescript5,
	TS.TypeSaleName, pfm1.GOrderStockID, pfm1.GInvID, Inv.InvCode, Inv.InvName, pfm1.CreatedTime, pfm1.LastUpdatedTime, pfm1.OkTime, pfm1.GDistributorID, Distributor.[uID] AS DistributorName,
    FactureType, Cst.GSubDetailID, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,
	Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, pfm1.GSaleRequestID, pfm1.CenterProjectId1, pfm1.CenterProjectId2,
	pfm1.MasrafUnitId, pfm1.DebitTafzilID5, Sdtl5.SubDetailCode AS DebitTafzilCode5, Sdtl5.SubDetailName AS DebitTafzilName5, pfm1.DebitTafzilID6,
	Sdtl6.SubDetailCode AS DebitTafzilCode6, Sdtl6.SubDetailName AS DebitTafzilName6, pfm1.GCurrencyTypeID, pfm1.CurrencyRate, CT.CurrencyTypeName, pfm1.EstelamNo,
    pfm1.EstelamDate, pfm1.FaniExpireDate, pfm1.MaliExpireDate, pfm1.MohlatTahvilDate, pfm1.MainTahvilDate, pfm1.PenaltyPercent, pfm1.PenaltyPrice, pfm1.ForceVAT,
	Inqu.EstelamNo AS InquEstelamNo, Inqu.EstelamDate AS InquEstelamDate, Inqu.FaniExpireDate AS InquFaniExpireDate, Inqu.MaliExpireDate AS InquMaliExpireDate,
	Inqu.MohlatTahvilDate AS InquMohlatTahvilDate, Inqu.MainTahvilDate AS InquMainTahvilDate, Inqu.PenaltyPercent AS InquPenaltyPercent, Inqu.PenaltyPrice AS InquPenaltyPrice,
	Inqu.SaleInQueryNo, Inqu.SaleInQueryDate, Inqu.AtfNo AS SaleInQueryAtfNo, CopyFromPreFactorId, TransferLocationName, GReceiptTypeID, PM.[Name] AS ReceiptTypeName,
	SReq.SaleRequestNo AS SaleRequestMasterNo, pfm1.GEbtalReasonID,
    CASE WHEN ER.GEbtalReasonID IS NULL THEN '' ELSE ER.EbtalReasonCode + ' - ' + ER.EbtalReasonTitle END AS EbtalReasonDesc,
    pfm1.EbtalDescription
FROM  dbo.PreFactorMaster AS pfm1 INNER JOIN
    dbo.tblCustomer AS Cst ON pfm1.GCustomerID = Cst.GCustomerID LEFT OUTER JOIN
    dbo.CurrencyType AS CT ON pfm1.GCurrencyTypeID = CT.GCurrencyTypeID LEFT OUTER JOIN
    dbo.Branches AS BR ON pfm1.GBranchID = BR.GBranchID LEFT OUTER JOIN
    dbo.TypeSale AS TS ON pfm1.TypeSaleCode = TS.TypeSaleCode LEFT OUTER JOIN
    dbo.Cities AS CTI ON Cst.GCityID = CTI.GCitiesID LEFT OUTER JOIN
    dbo.Province AS PV ON Cst.GProvinceID = PV.GProvinceID LEFT OUTER JOIN
    dbo.CrmIndustry AS CI ON Cst.GCrmIndustryID = CI.GCrmIndustryID LEFT OUTER JOIN
    dbo.TUA_User AS cr ON pfm1.GCreatedBy = cr.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS ok ON pfm1.GOkBy = ok.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS lu ON pfm1.GLastUpdatedBy = lu.GuCode LEFT OUTER JOIN
    View_PreFactorToVisitor AS Vis ON pfm1.GPreFactorMasterID = Vis.GPreFactorId LEFT OUTER JOIN
    tblInv AS Inv ON pfm1.GInvID = Inv.GInvId LEFT OUTER JOIN
    TUA_User AS Distributor ON pfm1.GDistributorID = Distributor.GuCode LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON pfm1.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON pfm1.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON pfm1.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON pfm1.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON pfm1.DebitTafzilID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON pfm1.DebitTafzilID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.SaleInQueryMaster AS Inqu ON pfm1.GSaleRequestMasterID = Inqu.GSaleInQueryMasterID LEFT OUTER JOIN
    dbo.SaleRequestMaster AS SReq ON pfm1.GSaleRequestMasterID = SReq.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.TransferLocation AS TFL ON pfm1.TransferLocationCode = TFL.TransferLocationCode LEFT OUTER JOIN
    dbo.PaymentMode AS PM ON pfm1.GReceiptTypeID = PM.GPaymentModeID LEFT OUTER JOIN
    dbo.EbtalReason AS ER ON pfm1.GEbtalReasonID = ER.GEbtalReasonID
WHERE ISNULL(pfm1.IsPersonal, 0) = 0";
            // Every lookup after the person table is a LEFT OUTER JOIN, so missing lookup rows
            // give NULL columns rather than dropping the pre-factor.
            this.ExecuteCommand(cmdText);

            // The update assigns every listed column from its parameter, so a caller that leaves
            // out an optional parameter overwrites the stored value with that parameter's default.
            // For example, omitting @ForceVAT sets ForceVAT back to 0, and omitting @Mabna sets
            // Mabna to 0. ReceiptTypeCode is always written as the constant 1. FactureType, IsBuy
            // and CopyFromPreFactorId are not among its parameters, so an update leaves them as
            // they were inserted. The row is found by GPreFactorMasterID only.
            cmdText = @"ALTER PROCEDURE [dbo].[usp_PreFactorMasterUpdate]
(
    @GPreFactorMasterID uniqueidentifier,
    @PreFactorNo nvarchar(50),
    @PreFactorDate char(10),
    @GBranchID uniqueidentifier,
    @GCustomerID uniqueidentifier,
    @GReceiptTypeID uniqueidentifier,
    @PreFactorStatusCode tinyint,
    @TypeSaleCode tinyint,
    @TransferLocationCode tinyint,
    @GSaleRequestMasterID uniqueidentifier,
    @PishDaryaftPrice decimal(18, 0),
    @TotalSumEfect tinyint,
    @PishDaryaftPercent decimal(18, 2),
    @CreditDuration int,
    @AccYear int,
    @GCreatedBy uniqueidentifier,
    @CreatedDate nchar(10),
    @GLastUpdatedBy uniqueidentifier,
    @LastUpdatedDate nchar(10),
    @GOkBy uniqueidentifier,
    @OkDate nchar(10),
    @RequestMan nvarchar(50),
    @Descriptions nvarchar(500),
    @AtfNo nvarchar(50),
    @GSubDetailID4 uniqueidentifier,
    @GSubDetailID5 uniqueidentifier,
    @PreFactorDescript1 nvarchar(1000),
    @PreFactorDescript2 nvarchar(1000),
    @PreFactorDescript3 nvarchar(1000),
    @PreFactorDescript4 nvarchar(1000),
    @PreFactorDescript5 nvarchar(1000),
    @IsPersonal bit,
    @LastUpdatedTime nvarchar(8),
    @GOrderStockID uniqueidentifier = null,
    @GInvID uniqueidentifier = null,
    @GDistributorID uniqueidentifier = null,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL,
    @DebitTafzilID5 uniqueidentifier = NULL,
	@DebitTafzilID6 uniqueidentifier = NULL,
    @GCurrencyTypeID uniqueidentifier = NULL,
    @CurrencyRate money = 0,
    @Mabna int = 0,
    @EstelamNo nvarchar(20) = '',
	@EstelamDate nvarchar(10) = '',
    @FaniExpireDate nvarchar(10) = '',
	@MaliExpireDate nvarchar(10) = '',
	@MohlatTahvilDate nvarchar(10) = '',
	@MainTahvilDate nvarchar(10) = '',
	@PenaltyPercent decimal(18, 8) = 0,
	@PenaltyPrice decimal(18, 0) = 0,
    @ForceVAT bit = 0
)
AS
SET NOCOUNT ON
UPDATE
    [PreFactorMaster]
SET
    [PreFactorNo] = @PreFactorNo,
    [PreFactorDate] = @PreFactorDate,
    [GBranchID] = @GBranchID,
    [GCustomerID] = @GCustomerID,
    [ReceiptTypeCode] = 1,
    [GReceiptTypeID] = @GReceiptTypeID,
    [PreFactorStatusCode] = @PreFactorStatusCode,
    [TypeSaleCode] = @TypeSaleCode,
    [TransferLocationCode] = @TransferLocationCode,
    [Mabna] = @Mabna,
    [GSaleRequestMasterID] = @GSaleRequestMasterID,
    [PishDaryaftPrice] = @PishDaryaftPrice,
    [TotalSumEfect] = @TotalSumEfect,
    [PishDaryaftPercent] = @PishDaryaftPercent,
    [CreditDuration] = @CreditDuration,
    [AccYear] = @AccYear,
    [GLastUpdatedBy] = @GLastUpdatedBy,
    [LastUpdatedDate] = @LastUpdatedDate,
    [RequestMan] = @RequestMan,
    [Descriptions] = @Descriptions,
    [AtfNo] = @AtfNo,
    [GSubDetailID4] = @GSubDetailID4,
    [GSubDetailID5] = @GSubDetailID5,
    [IsPersonal] = @IsPersonal,
    [PreFactorDescript1] = @PreFactorDescript1,
    [PreFactorDescript2] = @PreFactorDescript2,
    [PreFactorDescript3] = @PreFactorDescript3,
    [PreFactorDescript4] = @PreFactorDescript4,
    [PreFactorDescript5] = @PreFactorDescript5,
    [GOrderStockID] = @GOrderStockID,
    [GCurrencyTypeID] = @GCurrencyTypeID,
    [CurrencyRate] = @CurrencyRate,
    [GInvID] = @GInvID,
    [LastUpdatedTime] = @LastUpdatedTime,
    [GDistributorID] = @GDistributorID,
    [GSaleRequestID] = @GSaleRequestID,
    [CenterProjectId1] = @CenterProjectId1,
    [CenterProjectId2] = @CenterProjectId2,
    [MasrafUnitId] = @MasrafUnitId,
    [DebitTafzilID5] = @DebitTafzilID5,
    [DebitTafzilID6] = @DebitTafzilID6,
    [EstelamNo] = @EstelamNo,
    [EstelamDate] = @EstelamDate,
    [FaniExpireDate] = @FaniExpireDate,
	[MaliExpireDate] = @MaliExpireDate,
	[MohlatTahvilDate] = @MohlatTahvilDate,
	[MainTahvilDate] = @MainTahvilDate,
	[PenaltyPercent] = @PenaltyPercent,
	[PenaltyPrice] = @PenaltyPrice,
    [ForceVAT] = @ForceVAT
WHERE [GPreFactorMasterID] = @GPreFactorMasterID";
            // SET NOCOUNT ON in these procedures keeps row-count messages from being sent back
            // with the results.
            this.ExecuteCommand(cmdText);

            // The key is generated inside the procedure with NEWID and returned as a one-row
            // result set named GPreFactorMasterID, so a caller reads the new key from that result.
            // @FactureType defaults to 1 here. Because the procedure always supplies a value, the
            // column's default of 2 is never used for rows inserted through it. @GSaleRequestID
            // has no default even though it sits among defaulted parameters, so every call must
            // pass it. ReceiptTypeCode is written as 1, as in the update.
            cmdText = @"ALTER PROCEDURE [dbo].[usp_PreFactorMasterInsert]
(
    @PreFactorNo nvarchar(50),
    @PreFactorDate char(10),
    @GBranchID uniqueidentifier,
    @GCustomerID uniqueidentifier,
    @GReceiptTypeID uniqueidentifier,
    @PreFactorStatusCode tinyint,
    @TypeSaleCode tinyint,
    @TransferLocationCode tinyint,
    @GSaleRequestMasterID uniqueidentifier,
    @PishDaryaftPrice decimal(18, 0),
    @TotalSumEfect tinyint,
    @PishDaryaftPercent decimal(18, 2),
    @CreditDuration int,
    @AccYear int,
    @GCreatedBy uniqueidentifier,
    @CreatedDate nchar(10),
    @GLastUpdatedBy uniqueidentifier,
    @LastUpdatedDate nchar(10),
    @GOkBy uniqueidentifier,
    @OkDate nchar(10),
    @RequestMan nvarchar(50),
    @Descriptions nvarchar(500),
    @AtfNo nvarchar(50),
    @GSubDetailID4 uniqueidentifier,
    @GSubDetailID5 uniqueidentifier,
    @IsPersonal bit,
    @GCompanyID uniqueidentifier,
    @PreFactorDescript1 nvarchar(1000),
    @PreFactorDescript2 nvarchar(1000),
    @PreFactorDescript3 nvarchar(1000),
    @PreFactorDescript4 nvarchar(1000),
    @PreFactorDescript5 nvarchar(1000),
    @CreatedTime nvarchar(8),
    @GOrderStockID uniqueidentifier = null,
    @GInvID uniqueidentifier = null,
    @GDistributorID uniqueidentifier = null,
    @FactureType int = 1,
    @GSaleRequestID uniqueidentifier,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL,
    @DebitTafzilID5 uniqueidentifier = NULL,
	@DebitTafzilID6 uniqueidentifier = NULL,
    @GCurrencyTypeID uniqueidentifier = NULL,
    @CurrencyRate money = 0,
    @Mabna int = 0,
    @EstelamNo nvarchar(20) = '',
	@EstelamDate nvarchar(10) = '',
    @FaniExpireDate nvarchar(10) = '',
	@MaliExpireDate nvarchar(10) = '',
	@MohlatTahvilDate nvarchar(10) = '',
	@MainTahvilDate nvarchar(10) = '',
	@PenaltyPercent decimal(18, 8) = 0,
	@PenaltyPrice decimal(18, 0) = 0,
    @ForceVAT bit = 0,
    @IsBuy bit = 0,
    @CopyFromPreFactorId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
DECLARE @GPreFactorMasterID uniqueidentifier
SET @GPreFactorMasterID = NEWID()
INSERT INTO [PreFactorMaster] (
    [GPreFactorMasterID],
    [PreFactorNo],
    [PreFactorDate],
    [GBranchID],
    [GCustomerID],
    [ReceiptTypeCode],
    [GReceiptTypeID],
    [PreFactorStatusCode],
    [TypeSaleCode],
    [TransferLocationCode],
    [GSaleRequestMasterID],
    [GCurrencyTypeID],
    [CurrencyRate],
    [PishDaryaftPrice],
    [TotalSumEfect],
    [PishDaryaftPercent],
    [CreditDuration],
    [AccYear],
    [GCreatedBy],
    [CreatedDate],
    [GLastUpdatedBy],
    [LastUpdatedDate],
    [GOkBy],
    [OkDate],
    [RequestMan],
    [Descriptions],
    [AtfNo],
    [GSubDetailID4],
    [GSubDetailID5],
    [IsPersonal],
    [GCompanyID],
    [PreFactorDescript1],
    [PreFactorDescript2],
    [PreFactorDescript3],
    [PreFactorDescript4],
    [PreFactorDescript5],
    [GOrderStockID],
    [GInvID],
    [CreatedTime],
    [GDistributorID],
    [FactureType],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId],
    [DebitTafzilID5],
    [DebitTafzilID6],
    [Mabna],
    [EstelamNo],
    [EstelamDate],
    [FaniExpireDate],
	[MaliExpireDate],
	[MohlatTahvilDate],
	[MainTahvilDate],
	[PenaltyPercent],
	[PenaltyPrice],
    [ForceVAT],
    [IsBuy],
    [CopyFromPreFactorId]
) VALUES (
    @GPreFactorMasterID,
    @PreFactorNo,
    @PreFactorDate,
    @GBranchID,
    @GCustomerID,
    1,
    @GReceiptTypeID,
    @PreFactorStatusCode,
    @TypeSaleCode,
    @TransferLocationCode,
    @GSaleRequestMasterID,
    @GCurrencyTypeID,
    @CurrencyRate,
    @PishDaryaftPrice,
    @TotalSumEfect,
    @PishDaryaftPercent,
    @CreditDuration,
    @AccYear,
    @GCreatedBy,
    @CreatedDate,
    @GLastUpdatedBy,
    @LastUpdatedDate,
    @GOkBy,
    @OkDate,
    @RequestMan,
    @Descriptions,
    @AtfNo,
    @GSubDetailID4,
    @GSubDetailID5,
    @IsPersonal,
    @GCompanyID,
    @PreFactorDescript1,
    @PreFactorDescript2,
    @PreFactorDescript3,
    @PreFactorDescript4,
    @PreFactorDescript5,
    @GOrderStockID,
    @GInvID,
    @CreatedTime,
    @GDistributorID,
    @FactureType,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId,
    @DebitTafzilID5,
	@DebitTafzilID6,
    @Mabna,
    @EstelamNo,
    @EstelamDate,
    @FaniExpireDate,
	@MaliExpireDate,
	@MohlatTahvilDate,
	@MainTahvilDate,
	@PenaltyPercent,
	@PenaltyPrice,
    @ForceVAT,
    @IsBuy,
    @CopyFromPreFactorId
)
SELECT @GPreFactorMasterID AS GPreFactorMasterID";
            // The column list and the VALUES list are matched by position, so any column added to
            // one must be added at the same place in the other.
            this.ExecuteCommand(cmdText);

            // Creates a placeholder body so that the ALTER that follows always has a procedure to
            // replace. If the procedure already exists, this CREATE is rejected and the ALTER
            // alone redefines it.
            cmdText = @"CREATE PROCEDURE [dbo].[usp_PreFactorMasterInsertWithId]
AS
SELECT * FROM PreFactorMaster";
            this.ExecuteCommand(cmdText);

            // Same parameters and insert as usp_PreFactorMasterInsert, except the caller supplies
            // @GPreFactorMasterID instead of having one generated. The final SELECT returns that
            // same key, so callers can read the result the same way for either procedure. A key
            // that is already in use is not checked here; the outcome depends on the table's own
            // constraints.
            cmdText = @"ALTER PROCEDURE [dbo].[usp_PreFactorMasterInsertWithId]
(
    @GPreFactorMasterID uniqueidentifier,
    @PreFactorNo nvarchar(50),
    @PreFactorDate char(10),
    @GBranchID uniqueidentifier,
    @GCustomerID uniqueidentifier,
    @GReceiptTypeID uniqueidentifier,
    @PreFactorStatusCode tinyint,
    @TypeSaleCode tinyint,
    @TransferLocationCode tinyint,
    @GSaleRequestMasterID uniqueidentifier,
    @PishDaryaftPrice decimal(18, 0),
    @TotalSumEfect tinyint,
    @PishDaryaftPercent decimal(18, 2),
    @CreditDuration int,
    @AccYear int,
    @GCreatedBy uniqueidentifier,
    @CreatedDate nchar(10),
    @GLastUpdatedBy uniqueidentifier,
    @LastUpdatedDate nchar(10),
    @GOkBy uniqueidentifier,
    @OkDate nchar(10),
    @RequestMan nvarchar(50),
    @Descriptions nvarchar(500),
    @AtfNo nvarchar(50),
    @GSubDetailID4 uniqueidentifier,
    @GSubDetailID5 uniqueidentifier,
    @IsPersonal bit,
    @GCompanyID uniqueidentifier,
    @PreFactorDescript1 nvarchar(1000),
    @PreFactorDescript2 nvarchar(1000),
    @PreFactorDescript3 nvarchar(1000),
    @PreFactorDescript4 nvarchar(1000),
    @PreFactorDescript5 nvarchar(1000),
    @CreatedTime nvarchar(8),
    @GOrderStockID uniqueidentifier = null,
    @GInvID uniqueidentifier = null,
    @GDistributorID uniqueidentifier = null,
    @FactureType int = 1,
    @GSaleRequestID uniqueidentifier,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL,
    @DebitTafzilID5 uniqueidentifier = NULL,
	@DebitTafzilID6 uniqueidentifier = NULL,
    @GCurrencyTypeID uniqueidentifier = NULL,
    @CurrencyRate money = 0,
    @Mabna int = 0,
    @EstelamNo nvarchar(20) = '',
	@EstelamDate nvarchar(10) = '',
    @FaniExpireDate nvarchar(10) = '',
	@MaliExpireDate nvarchar(10) = '',
	@MohlatTahvilDate nvarchar(10) = '',
	@MainTahvilDate nvarchar(10) = '',
	@PenaltyPercent decimal(18, 8) = 0,
	@PenaltyPrice decimal(18, 0) = 0,
    @ForceVAT bit = 0,
    @IsBuy bit = 0,
    @CopyFromPreFactorId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
INSERT INTO [PreFactorMaster] (
    [GPreFactorMasterID],
    [PreFactorNo],
    [PreFactorDate],
    [GBranchID],
    [GCustomerID],
    [ReceiptTypeCode],
    [GReceiptTypeID],
    [PreFactorStatusCode],
    [TypeSaleCode],
    [TransferLocationCode],
    [GSaleRequestMasterID],
    [GCurrencyTypeID],
    [CurrencyRate],
    [PishDaryaftPrice],
    [TotalSumEfect],
    [PishDaryaftPercent],
    [CreditDuration],
    [AccYear],
    [GCreatedBy],
    [CreatedDate],
    [GLastUpdatedBy],
    [LastUpdatedDate],
    [GOkBy],
    [OkDate],
    [RequestMan],
    [Descriptions],
    [AtfNo],
    [GSubDetailID4],
    [GSubDetailID5],
    [IsPersonal],
    [GCompanyID],
    [PreFactorDescript1],
    [PreFactorDescript2],
    [PreFactorDescript3],
    [PreFactorDescript4],
    [PreFactorDescript5],
    [GOrderStockID],
    [GInvID],
    [CreatedTime],
    [GDistributorID],
    [FactureType],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId],
    [DebitTafzilID5],
    [DebitTafzilID6],
    [Mabna],
    [EstelamNo],
    [EstelamDate],
    [FaniExpireDate],
	[MaliExpireDate],
	[MohlatTahvilDate],
	[MainTahvilDate],
	[PenaltyPercent],
	[PenaltyPrice],
    [ForceVAT],
    [IsBuy],
    [CopyFromPreFactorId]
) VALUES (
    @GPreFactorMasterID,
    @PreFactorNo,
    @PreFactorDate,
    @GBranchID,
    @GCustomerID,
    1,
    @GReceiptTypeID,
    @PreFactorStatusCode,
    @TypeSaleCode,
    @TransferLocationCode,
    @GSaleRequestMasterID,
    @GCurrencyTypeID,
    @CurrencyRate,
    @PishDaryaftPrice,
    @TotalSumEfect,
    @PishDaryaftPercent,
    @CreditDuration,
    @AccYear,
    @GCreatedBy,
    @CreatedDate,
    @GLastUpdatedBy,
    @LastUpdatedDate,
    @GOkBy,
    @OkDate,
    @RequestMan,
    @Descriptions,
    @AtfNo,
    @GSubDetailID4,
    @GSubDetailID5,
    @IsPersonal,
    @GCompanyID,
    @PreFactorDescript1,
    @PreFactorDescript2,
    @PreFactorDescript3,
    @PreFactorDescript4,
    @PreFactorDescript5,
    @GOrderStockID,
    @GInvID,
    @CreatedTime,
    @GDistributorID,
    @FactureType,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId,
    @DebitTafzilID5,
	@DebitTafzilID6,
    @Mabna,
    @EstelamNo,
    @EstelamDate,
    @FaniExpireDate,
	@MaliExpireDate,
	@MohlatTahvilDate,
	@MainTahvilDate,
	@PenaltyPercent,
	@PenaltyPrice,
    @ForceVAT,
    @IsBuy,
    @CopyFromPreFactorId
)
SELECT @GPreFactorMasterID AS GPreFactorMasterID";
            // The last statement of the sequence; nothing checks its result, and the method
            // returns without a value.
            this.ExecuteCommand(cmdText);
        }
    }
}
