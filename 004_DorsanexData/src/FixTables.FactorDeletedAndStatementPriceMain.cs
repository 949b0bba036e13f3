/*
 * Upgrades the database schema by sending fixed SQL text to ExecuteCommand, one statement per
 * call, with no parameters or results read back. FactorDeletedViewSp builds read-only access to
 * sale invoices held in the ArgessBkp schema. Each object it creates reads from the one before it:
 * a customer view, then a joined master view, then procedures over that view and the backup detail
 * table. StatementPriceMain reshapes the price-list table first and only then alters its insert
 * and update procedures, which name the new columns.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates the two views and three procedures in dependency order, because
        /// View_SaleFactorMasterDeleted selects from View_SaleFactorDeleted and both master
        /// procedures select from View_SaleFactorMasterDeleted. These are CREATE statements, not
        /// ALTER, so none of these objects may exist yet when this runs.
        /// </summary>
        private void FactorDeletedViewSp()
        {
            // Adds customer columns to each backup invoice row. The UNION ALL has two branches
            // that do not overlap. Rows whose IsPersonal is NULL or 0 take their data from
            // tblCustomer, and rows with IsPersonal = 1 take it from tblEmploy. Both branches use
            // inner joins, so an invoice with no matching customer or employee row is left out of
            // the view. The employee branch must return the same columns in the same order as the
            // customer branch. It fills customer-only columns with constants, for example
            // SaleStatus 1, CustTypeCode 2 and empty strings. CustName joins first name and family
            // name with a space, so a NULL in either part gives a NULL name.
            string sql = @"CREATE VIEW [dbo].[View_SaleFactorDeleted]
AS
SELECT SaleFact.*, dbo.tblCustomer.NationalID, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.tblCustomer.Address, dbo.tblCustomer.Phone,
        dbo.tblCustomer.Mobile, dbo.tblCustomer.FaxNo, dbo.tblCustomer.GSubDetailID, dbo.tblCustomer.Status, dbo.tblCustomer.SaleStatus,
        dbo.tblCustomer.EshterakNo, dbo.tblCustomer.Credit, dbo.tblCustomer.CreditChkd, dbo.tblCustomer.CompanyName, dbo.tblCustomer.EconomNo,
        dbo.tblCustomer.RegistNo, dbo.tblCustomer.PostCode, dbo.tblCustomer.GProvinceID, dbo.tblCustomer.GCityID, dbo.tblCustomer.Email,
        dbo.tblCustomer.WebSite, dbo.tblCustomer.CustDesc, dbo.tblCustomer.CityTelCode, dbo.tblCustomer.Semat, dbo.tblCustomer.UserCount,
        dbo.tblCustomer.CustTypeCode, dbo.tblCustomer.GCrmIndustryID
FROM   ArgessBkp.SaleFactorMaster AS SaleFact INNER JOIN dbo.tblCustomer ON SaleFact.GCustomerID = dbo.tblCustomer.GCustomerID
WHERE  ISNULL(SaleFact.IsPersonal, 0) = 0
UNION ALL
SELECT SaleFact.*, tblEmploy.empMeli AS NationalID, tblEmploy.empCode AS CustNo, tblEmploy.empName + ' ' + tblEmploy.empFamily AS CustName,
        tblEmploy.empAddress AS [Address], tblEmploy.empTel AS Phone, tblEmploy.empTel AS Mobile, N'' AS FaxNo, tblEmploy.GSubDetailID,
        tblEmploy.empStatus AS [Status], 1 AS SaleStatus, N'' AS EshterakNo, 0 AS Credit, 0 AS CreditChkd, N'' AS CompanyName, N'' AS EconomNo,
        N'' AS RegistNo, N'' AS PostCode, NULL AS GProvinceID, NULL AS GCityID, N'' AS Email, N'' AS WebSite, N'' AS CustDesc, N'' AS CityTelCode,
        tblEmploy.empSemat AS Semat, 0 AS UserCount, 2 AS CustTypeCode, NULL AS GCrmIndustryID
FROM  ArgessBkp.SaleFactorMaster AS SaleFact INNER JOIN tblEmploy ON SaleFact.GCustomerID = tblEmploy.GempID
WHERE  SaleFact.IsPersonal = 1";
            // Must run before the next statement, which reads from this view.
            ExecuteCommand(sql);


            // Adds lookup names to the customer view through LEFT OUTER JOINs only. A missing or
            // NULL reference gives NULL name columns and never drops the invoice. TUA_User is
            // joined four times under different aliases, for creator (uName), last updater,
            // distributor and approver (OkName). tblSubDetailGroup is joined three times for the
            // three PishDaryaft tafzil ids. Because every join is outer, a lookup table with two
            // rows for one key would repeat the invoice row.
            sql = @"CREATE VIEW [dbo].[View_SaleFactorMasterDeleted]
AS
SELECT        SaleFact.SaleFactorMasterID, SaleFact.GSaleFactorMasterID, SaleFact.SaleFactorNo, SaleFact.SaleFactorDate, SaleFact.GBranchID, SaleFact.GInvID, SaleFact.SaleFactorTime, SaleFact.ReceiptTypeCode,
                         SaleFact.SaleFactorStatusCode, SaleFact.TypeSaleCode, dbo.TypeSale.TypeSaleName, SaleFact.TransferLocationCode, SaleFact.SentStatusCode, SaleFact.GMabnaOperID, SaleFact.MabnaKind, SaleFact.AccYear,
                         SaleFact.GOrderStockID, SaleFact.GDaryaftID, SaleFact.SaleFactorDesc, SaleFact.CreditDuration, SaleFact.GSanadID, SaleFact.Kosor, SaleFact.DaryaftKindCode, SaleFact.GMDaryaftAccID, SaleFact.GMPorsantAccID,
                         SaleFact.AtfNo, SaleFact.GSubDetailID5, SaleFact.NationalID, SaleFact.IsPersonal, SaleFact.GSubDetailID4, SaleFact.GCustomerID, SaleFact.CustNo, SaleFact.CustName, SaleFact.Address, SaleFact.Phone, SaleFact.Mobile,
                         SaleFact.FaxNo, SaleFact.GSubDetailID, SaleFact.Status, SaleFact.SaleStatus, SaleFact.EshterakNo, SaleFact.Credit, SaleFact.CreditChkd, SaleFact.CompanyName, SaleFact.EconomNo, SaleFact.RegistNo, SaleFact.PostCode,
                         SaleFact.GProvinceID, SaleFact.GCityID, SaleFact.Email, SaleFact.WebSite, SaleFact.CustDesc, SaleFact.CityTelCode, SaleFact.Semat, SaleFact.UserCount, SaleFact.CustTypeCode, SaleFact.GCreatedBy, SaleFact.CreatedDate,
                         SaleFact.GCrmIndustryID, SaleFact.GLastUpdatedBy, SaleFact.LastUpdatedDate, dbo.Cities.CityNameFarsi, dbo.Province.ProvinceName, dbo.CrmIndustry.CrmIndustryTitle, SaleFact.PercentDiscount, SaleFact.Discount,
                         SaleFact.GCompanyID, SaleFact.GOkBy, dbo.TUA_User.uName, SaleFact.OkDate, SaleFact.GEbtalSanadID, SaleFact.ShowCustomerDebit, OkUser.uName AS OkName, SaleFact.SaleFactorDescript1,
                         SaleFact.SaleFactorDescript2, SaleFact.SaleFactorDescript3, SaleFact.SaleFactorDescript4, SaleFact.SaleFactorDescript5, TUA_User_3.uName AS LastUpdatedByName, SaleFact.GReceiptTypeID,
                         PM.Name AS ReceiptTypeName, SaleFact.IsLegal, SaleFact.LegalNo, SaleFact.SendWaysCode, SaleFact.GTahvilGirandeID, Customer.CustNo AS TahvilGirandeCode, Customer.CustName AS TahvilGirandeName,
                         SaleFact.GCurrencyTypeID, SaleFact.CurrencyRate, dbo.CurrencyType.CurrencyTypeName, dbo.CurrencyType.CurrencyTypeEName, SaleFact.NeedToEdit, SaleFact.MashmolKindCode, SaleFact.GDistributorID,
                         Distributor.uID AS DistributorName, SaleFact.DebitTafzilID5, SaleFact.DebitTafzilID6, SaleFact.CreditTafzilID5, SaleFact.CreditTafzilID6, SaleFact.DestinationCountry, SaleFact.MoameleCountry, SaleFact.NamayandeEzhar,
                         SaleFact.ErsalBarCount, SaleFact.HamlType, SaleFact.GomrokIn, SaleFact.GomrokOut, SaleFact.TahvilSharayet, SaleFact.ArzType, SaleFact.MiladiDate, SaleFact.EzharnameSerial, SaleFact.PishDaryaftPrice,
                         SaleFact.GPishDaryaftAccId, SaleFact.GPishDaryaftTafzilId, SaleFact.GPishDaryaftTafzilId5, SaleFact.GPishDaryaftTafzilId6, PishAcc.AccCode AS PishDaryaftAccCode, PishAcc.AccName AS PishDaryaftAccName,
                         PishTafzil.SubDetailCode AS PishDaryaftTafzilCode, PishTafzil.SubDetailName AS PishDaryaftTafzilName, PishTafzil5.SubDetailCode AS PishDaryaftTafzilCode5, PishTafzil5.SubDetailName AS PishDaryaftTafzilName5,
                         PishTafzil6.SubDetailCode AS PishDaryaftTafzilCode6, PishTafzil6.SubDetailName AS PishDaryaftTafzilName6
FROM            dbo.View_SaleFactorDeleted AS SaleFact LEFT OUTER JOIN
                         dbo.TypeSale ON SaleFact.TypeSaleCode = dbo.TypeSale.TypeSaleCode LEFT OUTER JOIN
                         dbo.TUA_User AS TUA_User_3 ON SaleFact.GLastUpdatedBy = TUA_User_3.GuCode LEFT OUTER JOIN
                         dbo.TUA_User ON SaleFact.GCreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
                         dbo.Cities ON SaleFact.GCityID = dbo.Cities.GCitiesID LEFT OUTER JOIN
                         dbo.Province ON SaleFact.GProvinceID = dbo.Province.GProvinceID LEFT OUTER JOIN
                         dbo.CrmIndustry ON SaleFact.GCrmIndustryID = dbo.CrmIndustry.GCrmIndustryID LEFT OUTER JOIN
                         dbo.PaymentMode AS PM ON SaleFact.GReceiptTypeID = PM.GPaymentModeID LEFT OUTER JOIN
                         dbo.tblCustomer AS Customer ON Customer.GCustomerID = SaleFact.GTahvilGirandeID LEFT OUTER JOIN
                         dbo.CurrencyType ON dbo.CurrencyType.GCurrencyTypeID = SaleFact.GCurrencyTypeID LEFT OUTER JOIN
                         dbo.TUA_User AS Distributor ON SaleFact.GDistributorID = Distributor.GuCode LEFT OUTER JOIN
                         dbo.TUA_User AS OkUser ON SaleFact.GOkBy = OkUser.GuCode LEFT OUTER JOIN
                         dbo.tblCoding AS PishAcc ON SaleFact.GPishDaryaftAccId = PishAcc.GAccID LEFT OUTER JOIN
                         dbo.tblSubDetailGroup AS PishTafzil ON SaleFact.GPishDaryaftTafzilId = PishTafzil.GSubDetailID LEFT OUTER JOIN
                         dbo.tblSubDetailGroup AS PishTafzil5 ON SaleFact.GPishDaryaftTafzilId5 = PishTafzil5.GSubDetailID LEFT OUTER JOIN
                         dbo.tblSubDetailGroup AS PishTafzil6 ON SaleFact.GPishDaryaftTafzilId6 = PishTafzil6.GSubDetailID";
            // The procedures below select by column name from this view, so a column renamed here
            // has to be renamed there too.
            ExecuteCommand(sql);

            // Returns the lines of one backup invoice in ascending SaleFactorDetailID order. Item
            // (View_KalaService) and inventory (tblInv) are inner joins, so a line whose item or
            // inventory cannot be found is not returned. The secondary unit and the award item are
            // outer joins, so a line without them still comes back with NULL in those columns. The
            // item view is joined a second time as AKala to give the award item its own number,
            // name and unit.
            sql = @"CREATE PROCEDURE [dbo].[usp_SaleFactorDetailSelectBySaleFactorMasterIDDeleted]
(
    @GSaleFactorMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  Sfd.SaleFactorDetailID, Sfd.GSaleFactorDetailID, Sfd.GSaleFactorMasterID, Sfd.Quantity, Sfd.GKalaID, Sfd.UnitPrice, Sfd.GKalaSecUnitID,
    Sfd.SecUnitQuantity, Sfd.SecUnitPrice, Kala.KalaNo, Sfd.CurrencyPrice, Kala.KalaName, Kala.vahed1, Sfd.OtherCostPrice, Sfd.OtherCost, Sfd.Discount,
    Kala.KalaDesc, Sfd.RadyabiNo, Sfd.SefareshNo, Sfd.CanChangeUnitPrice, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.GGroupID, Kala.GroupID,
    Sfd.SaleType, Sfd.OtherCost_Koli, Sfd.Discount_Koli, Kala.FaniNo, Su.SecUnitName, Sfd.Descript, Sfd.GAwardKalaID, Sfd.AwardAmount,
    AKala.KalaNo AS AwardKalaNo, AKala.KalaName AS AwardKalaName, AKala.vahed1 AS AwardVahed1, Kala.SerialForce, Kala.InvKalaTypeID, Sfd.OFFPercent,
	Sfd.OrginalUnitPrice, Sfd.GInvId, Inv.InvCode, Inv.InvName, Inv.GAccID, Inv.GTafzilID, Inv.GTafzilID5, Inv.GTafzilID6, Sfd.GOrderStockID,
	 Kala.GroupCode, Kala.GroupName
FROM  ArgessBkp.SaleFactorDetail AS Sfd INNER JOIN
    dbo.View_KalaService AS Kala ON Sfd.GKalaID = Kala.GKalaID INNER JOIN
    dbo.tblInv AS Inv ON Sfd.GInvId = Inv.GInvID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS Su ON Sfd.GKalaSecUnitID = Su.GSecUnitID LEFT OUTER JOIN
    dbo.View_KalaService AS AKala ON Sfd.GAwardKalaID = AKala.GKalaID
WHERE Sfd.GSaleFactorMasterID = @GSaleFactorMasterID
ORDER BY Sfd.SaleFactorDetailID";
            ExecuteCommand(sql);

            // Returns one backup invoice by its GSaleFactorMasterID, with the columns of
            // View_SaleFactorMasterDeleted plus status, branch, inventory and the two account
            // lookups. ProductSend is 1 when a ProductSend row references the invoice and 0
            // otherwise. VizitorName comes from View_SaleFactorToVisitor. Because the joins are
            // outer, several ProductSend or visitor rows for one invoice would return several
            // rows. An unknown id returns an empty result set.
            sql = @"CREATE PROCEDURE [dbo].[usp_SaleFactorMasterSelectDeleted]
(
    @GSaleFactorMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  SaleFact.SaleFactorMasterID, SaleFact.GSaleFactorMasterID, SaleFact.SaleFactorNo, SaleFact.SaleFactorDate, SaleFact.GBranchID, SaleFact.SaleFactorTime,
    SaleFact.GInvID, SaleFact.GCustomerID, SaleFact.ReceiptTypeCode, SaleFact.SaleFactorStatusCode, SaleFact.TypeSaleCode, TypeSaleName, SaleFact.TransferLocationCode,
    SaleFact.GMabnaOperID, SaleFact.MabnaKind, SaleFact.AccYear, dbo.Branches.BranchName, dbo.tblInv.InvName, SaleFact.GOrderStockID, SaleFact.GDaryaftID,
    SaleFact.SaleFactorDesc, dbo.SaleFactorStatus.SaleFactorStatusName, SaleFact.CreditDuration, SaleFact.GSanadID, SaleFact.Kosor, SaleFact.GMDaryaftAccID,
    tblCoding.AccCode AS MDaryaftAccCode, tblCoding.AccName AS MDaryaftAccName, tblCoding_1.AccCode AS MPorsantAccCode, tblCoding_1.AccName AS MPorsantAccName,
    SaleFact.GMPorsantAccID, SaleFact.AtfNo, SaleFact.IsPersonal, SaleFact.GSubDetailID5, SaleFact.GSubDetailID4, SaleFact.CustNo, SaleFact.CustName,
	SaleFact.EshterakNo, Visitors AS VizitorName, SaleFact.PercentDiscount, SaleFact.Discount, SaleFact.NationalID, SaleFact.DaryaftKindCode, SaleFact.[Address],
	SaleFact.Phone, SaleFact.Mobile, SaleFact.FaxNo, SaleFact.GSubDetailID, SaleFact.GCompanyID, SaleFact.GCreatedBy, SaleFact.GLastUpdatedBy, SaleFact.GOkBy,
	SaleFact.uName, NeedToEdit, SaleFact.CreatedDate, SaleFact.LastUpdatedDate, SaleFact.OkDate, SaleFact.GEbtalSanadID, SaleFact.ShowCustomerDebit, SaleFact.Status,
	SaleFact.GReceiptTypeID, SaleFact.ReceiptTypeName, SaleFact.SaleFactorDescript1, SaleFact.SaleFactorDescript2, SaleFact.SaleFactorDescript3, IsLegal, LegalNo,
	SaleFact.SaleFactorDescript4, SaleFact.SaleFactorDescript5, SaleFact.LastUpdatedByName, SaleFact.OkName, SendWaysCode, SaleFact.GTahvilGirandeID,
	SaleFact.TahvilGirandeName, SaleFact.TahvilGirandeCode, CAST(CASE WHEN dbo.ProductSend.GSaleFactorMasterID IS NULL THEN 0 ELSE 1 END AS bit) AS ProductSend,
	GCurrencyTypeID, CurrencyRate, CurrencyTypeName, CurrencyTypeEName, SaleFact.MashmolKindCode, GDistributorID, DistributorName,
	DestinationCountry, MoameleCountry, NamayandeEzhar, ErsalBarCount, HamlType, GomrokIn, GomrokOut, TahvilSharayet, ArzType, MiladiDate, EzharnameSerial,
    PishDaryaftPrice, GPishDaryaftAccId, GPishDaryaftTafzilId, GPishDaryaftTafzilId5, GPishDaryaftTafzilId6, PishDaryaftAccCode, PishDaryaftAccName,
	PishDaryaftTafzilCode, PishDaryaftTafzilName, PishDaryaftTafzilCode5, PishDaryaftTafzilName5, PishDaryaftTafzilCode6, PishDaryaftTafzilName6
FROM dbo.View_SaleFactorMasterDeleted AS SaleFact LEFT OUTER JOIN
    dbo.ProductSend ON SaleFact.GSaleFactorMasterID = dbo.ProductSend.GSaleFactorMasterID LEFT OUTER JOIN
    dbo.SaleFactorStatus ON dbo.SaleFactorStatus.SaleFactorStatusCode = SaleFact.SaleFactorStatusCode LEFT OUTER JOIN
    dbo.tblCoding ON SaleFact.GMDaryaftAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS tblCoding_1 ON SaleFact.GMPorsantAccID = tblCoding_1.GAccID LEFT OUTER JOIN
    dbo.Branches ON SaleFact.GBranchID = dbo.Branches.GBranchId LEFT OUTER JOIN
    dbo.tblInv ON SaleFact.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    View_SaleFactorToVisitor ON SaleFact.GSaleFactorMasterID = View_SaleFactorToVisitor.GSaleFactorId
WHERE SaleFact.[GSaleFactorMasterID] = @GSaleFactorMasterID";
            ExecuteCommand(sql);

            // Lists backup invoices. First, #Opers collects operation ids and numbers for @AccYear
            // from three sources. For order stocks not created by a sale factor it keeps the
            // highest OrderStockNo per sale factor, and it adds sale requests and prefactors. An
            // invoice with MabnaKind 4 is matched in #Opers by its own id and any other by
            // GMabnaOperID. OperNo is blank whenever MabnaKind < 2. The filters are switched off
            // by these values: @AccYear 0, @FromDate empty, @SendWaysCode 0, @GCustomerID NULL and
            // @TafkikType 0. @TafkikType 1 keeps IsLegal = 0 rows and 2 keeps IsLegal = 1 rows.
            sql = @"CREATE PROCEDURE [dbo].[usp_SaleFactorMasterSelectAllDeleted]
(
    @AccYear int,
    @SentStatusCode int,
    @ParentGuCode uniqueidentifier,
    @FromDate nvarchar(10),
    @ToDate nvarchar(10),
    @IsBroker bit,
    @SendWaysCode int,
    @GCustomerID uniqueidentifier,
    @TafkikType int
)
AS
SET NOCOUNT ON
BEGIN
	SELECT * INTO #Opers
	FROM (
		SELECT Sfo.SalefactorId AS GOperID, MAX(OrderStockNo) AS OperNo FROM tblOrderStock AS Os INNER JOIN SalefactorOrderStock AS Sfo ON Os.GOrderStockID = Sfo.OrderStockId
		WHERE FinancialYear = @AccYear AND CreateBySaleFactor = 0
		GROUP BY Sfo.SalefactorId
		UNION ALL
		SELECT GSaleRequestMasterID AS GOperID, SaleRequestNo AS OperNo FROM SaleRequestMaster WHERE AccYear = @AccYear
		UNION ALL
		SELECT GPreFactorMasterID AS GOperID, PreFactorNo AS OperNo FROM PreFactorMaster WHERE AccYear = @AccYear) AS Opp
	SELECT SaleFact.SaleFactorMasterID, SaleFact.GSaleFactorMasterID, SaleFact.SaleFactorNo, SaleFact.SaleFactorDate, SaleFact.GBranchID, SaleFact.SaleFactorTime,
		CASE WHEN SaleFact.MabnaKind < 2 THEN N'' ELSE #Opers.OperNo END AS OperNo, SaleFact.GInvID, SaleFact.GCustomerID, SaleFact.ReceiptTypeCode,
		SaleFact.SaleFactorStatusCode, SaleFact.TypeSaleCode, TypeSaleName, SaleFact.TransferLocationCode, SaleFact.GMabnaOperID, SaleFact.MabnaKind, SaleFact.AccYear,
		dbo.Branches.BranchName, dbo.tblInv.InvName, SaleFact.GOrderStockID, SaleFact.GDaryaftID, SaleFact.SaleFactorDesc, Sfs.SaleFactorStatusName,
		SaleFact.CreditDuration, SaleFact.GSanadID, SaleFact.Kosor, SaleFact.GMDaryaftAccID, Cmd.AccCode AS MDaryaftAccCode, Cmd.AccName AS MDaryaftAccName,
		Cmp.AccCode AS MPorsantAccCode, Cmp.AccName AS MPorsantAccName, SaleFact.GMPorsantAccID, SaleFact.AtfNo, SaleFact.IsPersonal, SaleFact.GSubDetailID5,
		SaleFact.GSubDetailID4, SaleFact.CustNo, SaleFact.CustName, SaleFact.EshterakNo, '' AS VizitorName, SaleFact.PercentDiscount, SaleFact.Discount,
		SaleFact.NationalID, SaleFact.DaryaftKindCode, SaleFact.[Address], SaleFact.Phone, SaleFact.Mobile, SaleFact.FaxNo, SaleFact.GSubDetailID, SaleFact.GCompanyID,
		SaleFact.GCreatedBy, SaleFact.GLastUpdatedBy, SaleFact.GOkBy, SaleFact.uName, NeedToEdit, SaleFact.CreatedDate, SaleFact.LastUpdatedDate, SaleFact.OkDate,
		SaleFact.GEbtalSanadID, SaleFact.ShowCustomerDebit, SaleFact.GReceiptTypeID, SaleFact.ReceiptTypeName, SaleFact.SaleFactorDescript1, SaleFact.SaleFactorDescript2,
		SaleFact.SaleFactorDescript3, SaleFact.SaleFactorDescript4, SaleFact.SaleFactorDescript5, SaleFact.LastUpdatedByName, SaleFact.OkName, SaleFact.Status,
		CAST(CASE WHEN Ps.GSaleFactorMasterID IS NULL THEN 0 ELSE 1 END AS BIT) AS ProductSend, IsLegal, LegalNo, SendWaysCode, SaleFact.GTahvilGirandeID,
		SaleFact.TahvilGirandeCode, SaleFact.TahvilGirandeName, GCurrencyTypeID, CurrencyRate, CurrencyTypeName, CurrencyTypeEName, SaleFact.MashmolKindCode,
		GDistributorID, DistributorName,
		   DestinationCountry, MoameleCountry, NamayandeEzhar, ErsalBarCount, HamlType, GomrokIn, GomrokOut,
		TahvilSharayet, ArzType, MiladiDate, EzharnameSerial, PishDaryaftPrice, GPishDaryaftAccId, GPishDaryaftTafzilId, GPishDaryaftTafzilId5, GPishDaryaftTafzilId6,
		PishDaryaftAccCode, PishDaryaftAccName, PishDaryaftTafzilCode, PishDaryaftTafzilName, PishDaryaftTafzilCode5, PishDaryaftTafzilName5, PishDaryaftTafzilCode6,
		PishDaryaftTafzilName6
	FROM  dbo.View_SaleFactorMasterDeleted AS SaleFact LEFT OUTER JOIN
		dbo.ProductSend AS Ps ON SaleFact.GSaleFactorMasterID = Ps.GSaleFactorMasterID LEFT OUTER JOIN
		dbo.SaleFactorStatus AS Sfs ON Sfs.SaleFactorStatusCode = SaleFact.SaleFactorStatusCode LEFT OUTER JOIN
		dbo.tblCoding AS Cmd ON SaleFact.GMDaryaftAccID = Cmd.GAccID LEFT OUTER JOIN
		dbo.tblCoding AS Cmp ON SaleFact.GMPorsantAccID = Cmp.GAccID LEFT OUTER JOIN
		dbo.Branches ON SaleFact.GBranchID = dbo.Branches.GBranchId LEFT OUTER JOIN
		dbo.tblInv ON SaleFact.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
		#Opers ON #Opers.GOperID = CASE MabnaKind WHEN 4 THEN SaleFact.GSaleFactorMasterID ELSE SaleFact.GMabnaOperID END
	WHERE (AccYear = @AccYear OR @AccYear = 0) AND
		(SaleFact.SaleFactorDate BETWEEN @FromDate AND @ToDate OR @FromDate = '') AND
		(SaleFact.GCreatedBy IN (SELECT GuCode FROM dbo.TUA_ChildUser WHERE ParentGuCode = @ParentGuCode AND CanView = 1)) AND
		(SaleFact.GInvID IN (SELECT GInvID FROM InvUser WHERE GuCode = @ParentGuCode)) AND
		(SaleFact.GBranchID IN (SELECT GBranchID FROM BranchUser WHERE GuCode = @ParentGuCode)) AND
		(SentStatusCode IS NULL OR @SentStatusCode <> 0) AND
		(SaleFact.SendWaysCode = @SendWaysCode OR @SendWaysCode = 0)AND
		(SaleFact.GCustomerID = @GCustomerID OR @GCustomerID IS NULL) AND
		(@TafkikType = 0 OR (@TafkikType = 1 AND IsLegal = 0) OR (@TafkikType = 2 AND IsLegal = 1))
	ORDER BY SaleFact.SaleFactorNo DESC
END";
            // The child-user, InvUser and BranchUser conditions in the procedure have no off
            // switch. A @ParentGuCode with no CanView children or no inventory or branch rights
            // gets an empty list. Dates are compared as nvarchar strings, so BETWEEN only orders
            // them correctly when both sides use the same zero-padded format. @SentStatusCode 0
            // keeps only invoices whose SentStatusCode is NULL, and any other value keeps all. The
            // #Opers temp table is local to the procedure call and is dropped when the procedure
            // ends.
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Alters the StatementPriceMain table before its procedures. Both ALTER PROCEDURE
        /// statements name StatementPriceDesc and GCurrencyTypeID, and SQL Server checks column
        /// names on existing tables when a procedure is compiled. Altering the procedures while
        /// those columns are missing would fail.
        /// </summary>
        private void StatementPriceMain()
        {
            // Removes BranchId, which is separate from the GBranchId column that both procedures
            // below still write.
            string sql = @"ALTER TABLE dbo.StatementPriceMain DROP COLUMN BranchId";
            ExecuteCommand(sql);

            // The column is nullable, so existing price lists get a NULL description.
            sql = @"ALTER TABLE StatementPriceMain ADD StatementPriceDesc nvarchar(200)";
            ExecuteCommand(sql);
            // Changing StartDate to nvarchar(10) keeps dates in the same fixed-width text form
            // that the procedures pass in as varchar(10). An existing value longer than 10
            // characters makes this ALTER fail.
            sql = @"ALTER TABLE dbo.StatementPriceMain ALTER COLUMN StartDate nvarchar(10)";
            ExecuteCommand(sql);
            // A clustered primary key needs GStatementPriceMainID to be non-NULL and unique in
            // every existing row, or the constraint cannot be added. IGNORE_DUP_KEY = OFF means a
            // later insert with a duplicate key is rejected instead of skipped.
            sql = @"ALTER TABLE dbo.StatementPriceMain ADD CONSTRAINT
        	PK_StatementPriceMain PRIMARY KEY CLUSTERED
        	(
        	GStatementPriceMainID
        	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sql);
            // Nullable with no default, so existing rows get NULL here too.
            sql = @"ALTER TABLE dbo.StatementPriceMain ADD GCurrencyTypeID uniqueidentifier NULL";
            ExecuteCommand(sql);

            // The procedure makes the key itself with NEWID(), so callers never supply it. It
            // returns the new key as a one-row, one-column result named GStatementPriceMainID,
            // which the caller has to read to learn the id. SET NOCOUNT ON suppresses the
            // row-count message, so that result set is the only output.
            sql = @"ALTER PROCEDURE [dbo].[usp_StatementPriceMainInsert]
(
    @StatementPriceNo nvarchar(20),
    @GBranchId uniqueidentifier,
    @StatementTypeCode tinyint,
    @StartDate varchar(10),
    @AccYear int,
    @GCompanyID uniqueidentifier,
    @GCurrencyTypeID uniqueidentifier,
    @StatementPriceDesc nvarchar(200)
)
AS
SET NOCOUNT ON
DECLARE @GStatementPriceMainID uniqueidentifier
SET @GStatementPriceMainID = NEWID()
INSERT INTO [StatementPriceMain] (
    [GStatementPriceMainID],
    [StatementPriceNo],
    [GBranchId],
    [StatementTypeCode],
    [StartDate],
    [AccYear],
    [GCompanyID],
    [GCurrencyTypeID],
    [StatementPriceDesc]
) VALUES (
    @GStatementPriceMainID,
    @StatementPriceNo,
    @GBranchId,
    @StatementTypeCode,
    @StartDate,
    @AccYear,
    @GCompanyID,
    @GCurrencyTypeID,
    @StatementPriceDesc
)
SELECT @GStatementPriceMainID AS GStatementPriceMainID";
            ExecuteCommand(sql);

            // Overwrites every listed column of the row with the given key, so callers must pass
            // the current values of fields they do not mean to change. GCompanyID is not a
            // parameter, so an update never changes the company. An id that matches no row updates
            // nothing and gives no error.
            sql = @"ALTER PROCEDURE [dbo].[usp_StatementPriceMainUpdate]
(
    @GStatementPriceMainID uniqueidentifier,
    @StatementPriceNo nvarchar(20),
    @GBranchId uniqueidentifier,
    @StatementTypeCode tinyint,
    @StartDate varchar(10),
    @AccYear int,
    @GCurrencyTypeID uniqueidentifier,
    @StatementPriceDesc nvarchar(200)
)
AS
SET NOCOUNT ON
UPDATE
    [StatementPriceMain]
SET
    [StatementPriceNo] = @StatementPriceNo,
    [GBranchId] = @GBranchId,
    [StatementTypeCode] = @StatementTypeCode,
    [StartDate] = @StartDate,
    [AccYear] = @AccYear,
    [GCurrencyTypeID] = @GCurrencyTypeID,
    [StatementPriceDesc] = @StatementPriceDesc
WHERE [GStatementPriceMainID] = @GStatementPriceMainID";
            ExecuteCommand(sql);
        }

    }
}
