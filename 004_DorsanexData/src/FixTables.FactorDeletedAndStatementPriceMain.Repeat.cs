/*
 * Builds T-SQL text for two views and three stored procedures that read sale factor master and
 * detail rows from the ArgessBkp schema. It also builds schema changes and two procedure
 * replacements for StatementPriceMain, and hands each statement to ExecuteCommand one at a time.
 * In FactorDeletedViewSp the statements form a chain. View_SaleFactorDeleted adds customer or
 * employee columns to each master row, View_SaleFactorMasterDeleted reads that view and adds
 * lookup names, and both master select procedures read the second view, so the order written here
 * must be kept. StatementPriceMain reshapes the table first, then replaces the insert and update
 * procedures that name the columns it has just added.
 */
using System;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Issues five CREATE statements in dependency order: a base view, a view on top of it,
        /// then three procedures. In SQL Server a CREATE VIEW or CREATE PROCEDURE raises an error
        /// when an object of that name already exists, so each step relies on its object being
        /// absent.
        /// </summary>
        private void FactorDeletedViewSp()
        {
            // One string is reused for every statement: each block starts with a plain assignment
            // that discards the previous text, then appends to it.
            string commandText;
            #region "View_SaleFactorDeleted"
            commandText = "CREATE VIEW [dbo].[View_SaleFactorDeleted]" + Environment.NewLine;
            // Each fragment ends with Environment.NewLine so that keywords and names at the end of
            // one fragment cannot run into the first token of the next.
            commandText += "AS" + Environment.NewLine;
            // In SQL Server the SaleFact.* column list is fixed when the view is created, so
            // columns added to ArgessBkp.SaleFactorMaster afterwards will not appear until the
            // view is recreated or refreshed.
            commandText += "SELECT SaleFact.*, dbo.tblCustomer.NationalID, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.tblCustomer.Address, dbo.tblCustomer.Phone," + Environment.NewLine;
            commandText += "        dbo.tblCustomer.Mobile, dbo.tblCustomer.FaxNo, dbo.tblCustomer.GSubDetailID, dbo.tblCustomer.Status, dbo.tblCustomer.SaleStatus," + Environment.NewLine;
            commandText += "        dbo.tblCustomer.EshterakNo, dbo.tblCustomer.Credit, dbo.tblCustomer.CreditChkd, dbo.tblCustomer.CompanyName, dbo.tblCustomer.EconomNo," + Environment.NewLine;
            commandText += "        dbo.tblCustomer.RegistNo, dbo.tblCustomer.PostCode, dbo.tblCustomer.GProvinceID, dbo.tblCustomer.GCityID, dbo.tblCustomer.Email," + Environment.NewLine;
            commandText += "        dbo.tblCustomer.WebSite, dbo.tblCustomer.CustDesc, dbo.tblCustomer.CityTelCode, dbo.tblCustomer.Semat, dbo.tblCustomer.UserCount," + Environment.NewLine;
            commandText += "        dbo.tblCustomer.CustTypeCode, dbo.tblCustomer.GCrmIndustryID" + Environment.NewLine;
            // The first branch takes rows whose IsPersonal is 0 or NULL. ISNULL maps NULL to 0, so
            // a row with no IsPersonal value is matched against tblCustomer by GCustomerID.
            commandText += "FROM   ArgessBkp.SaleFactorMaster AS SaleFact INNER JOIN dbo.tblCustomer ON SaleFact.GCustomerID = dbo.tblCustomer.GCustomerID" + Environment.NewLine;
            commandText += "WHERE  ISNULL(SaleFact.IsPersonal, 0) = 0" + Environment.NewLine;
            // UNION ALL pairs columns by position, so the employee branch below must list the same
            // number of columns in the same order, using literal N'', 0 or NULL values where
            // tblEmploy has no matching field.
            commandText += "UNION ALL" + Environment.NewLine;
            // CustName joins first and family name with a space. Under the default
            // CONCAT_NULL_YIELDS_NULL setting, a NULL in either part makes the whole name NULL.
            commandText += "SELECT SaleFact.*, tblEmploy.empMeli AS NationalID, tblEmploy.empCode AS CustNo, tblEmploy.empName + ' ' + tblEmploy.empFamily AS CustName," + Environment.NewLine;
            // Phone and Mobile are both filled from empTel. FaxNo and the other customer-only text
            // fields are empty strings rather than NULL.
            commandText += "        tblEmploy.empAddress AS [Address], tblEmploy.empTel AS Phone, tblEmploy.empTel AS Mobile, N'' AS FaxNo, tblEmploy.GSubDetailID," + Environment.NewLine;
            commandText += "        tblEmploy.empStatus AS [Status], 1 AS SaleStatus, N'' AS EshterakNo, 0 AS Credit, 0 AS CreditChkd, N'' AS CompanyName, N'' AS EconomNo," + Environment.NewLine;
            commandText += "        N'' AS RegistNo, N'' AS PostCode, NULL AS GProvinceID, NULL AS GCityID, N'' AS Email, N'' AS WebSite, N'' AS CustDesc, N'' AS CityTelCode," + Environment.NewLine;
            // Employee rows get the fixed values 1 for SaleStatus and 2 for CustTypeCode, so
            // callers see them through the same columns as customer rows.
            commandText += "        tblEmploy.empSemat AS Semat, 0 AS UserCount, 2 AS CustTypeCode, NULL AS GCrmIndustryID" + Environment.NewLine;
            // In this branch GCustomerID holds an employee key and is matched against
            // tblEmploy.GempID, not against tblCustomer.
            commandText += "FROM  ArgessBkp.SaleFactorMaster AS SaleFact INNER JOIN tblEmploy ON SaleFact.GCustomerID = tblEmploy.GempID" + Environment.NewLine;
            // Only rows with IsPersonal exactly 1 land here. Together with the first branch, each
            // row with IsPersonal NULL, 0 or 1 appears once; any other value would match neither
            // branch.
            commandText += "WHERE  SaleFact.IsPersonal = 1";
            this.ExecuteCommand(commandText);
            #endregion

            #region "View_SaleFactorMasterDeleted"
            // Reads from View_SaleFactorDeleted, so that view must already exist; in SQL Server a
            // CREATE VIEW fails on an unknown object name.
            commandText = "CREATE VIEW [dbo].[View_SaleFactorMasterDeleted]" + Environment.NewLine;
            commandText += "AS" + Environment.NewLine;
            commandText += "SELECT        SaleFact.SaleFactorMasterID, SaleFact.GSaleFactorMasterID, SaleFact.SaleFactorNo, SaleFact.SaleFactorDate, SaleFact.GBranchID, SaleFact.GInvID, SaleFact.SaleFactorTime, SaleFact.ReceiptTypeCode," + Environment.NewLine;
            commandText += "                         SaleFact.SaleFactorStatusCode, SaleFact.TypeSaleCode, dbo.TypeSale.TypeSaleName, SaleFact.TransferLocationCode, SaleFact.SentStatusCode, SaleFact.GMabnaOperID, SaleFact.MabnaKind, SaleFact.AccYear," + Environment.NewLine;
            commandText += "                         SaleFact.GOrderStockID, SaleFact.GDaryaftID, SaleFact.SaleFactorDesc, SaleFact.CreditDuration, SaleFact.GSanadID, SaleFact.Kosor, SaleFact.DaryaftKindCode, SaleFact.GMDaryaftAccID, SaleFact.GMPorsantAccID," + Environment.NewLine;
            commandText += "                         SaleFact.AtfNo, SaleFact.GSubDetailID5, SaleFact.NationalID, SaleFact.IsPersonal, SaleFact.GSubDetailID4, SaleFact.GCustomerID, SaleFact.CustNo, SaleFact.CustName, SaleFact.Address, SaleFact.Phone, SaleFact.Mobile," + Environment.NewLine;
            commandText += "                         SaleFact.FaxNo, SaleFact.GSubDetailID, SaleFact.Status, SaleFact.SaleStatus, SaleFact.EshterakNo, SaleFact.Credit, SaleFact.CreditChkd, SaleFact.CompanyName, SaleFact.EconomNo, SaleFact.RegistNo, SaleFact.PostCode," + Environment.NewLine;
            commandText += "                         SaleFact.GProvinceID, SaleFact.GCityID, SaleFact.Email, SaleFact.WebSite, SaleFact.CustDesc, SaleFact.CityTelCode, SaleFact.Semat, SaleFact.UserCount, SaleFact.CustTypeCode, SaleFact.GCreatedBy, SaleFact.CreatedDate," + Environment.NewLine;
            commandText += "                         SaleFact.GCrmIndustryID, SaleFact.GLastUpdatedBy, SaleFact.LastUpdatedDate, dbo.Cities.CityNameFarsi, dbo.Province.ProvinceName, dbo.CrmIndustry.CrmIndustryTitle, SaleFact.PercentDiscount, SaleFact.Discount," + Environment.NewLine;
            // TUA_User is joined four times under different aliases. The unaliased join resolves
            // GCreatedBy and gives uName, OkUser resolves GOkBy, TUA_User_3 resolves
            // GLastUpdatedBy, and Distributor resolves GDistributorID.
            commandText += "                         SaleFact.GCompanyID, SaleFact.GOkBy, dbo.TUA_User.uName, SaleFact.OkDate, SaleFact.GEbtalSanadID, SaleFact.ShowCustomerDebit, OkUser.uName AS OkName, SaleFact.SaleFactorDescript1," + Environment.NewLine;
            commandText += "                         SaleFact.SaleFactorDescript2, SaleFact.SaleFactorDescript3, SaleFact.SaleFactorDescript4, SaleFact.SaleFactorDescript5, TUA_User_3.uName AS LastUpdatedByName, SaleFact.GReceiptTypeID," + Environment.NewLine;
            // PaymentMode supplies ReceiptTypeName through GReceiptTypeID. A second tblCustomer
            // join, aliased Customer, resolves GTahvilGirandeID into the TahvilGirande code and
            // name.
            commandText += "                         PM.Name AS ReceiptTypeName, SaleFact.IsLegal, SaleFact.LegalNo, SaleFact.SendWaysCode, SaleFact.GTahvilGirandeID, Customer.CustNo AS TahvilGirandeCode, Customer.CustName AS TahvilGirandeName," + Environment.NewLine;
            commandText += "                         SaleFact.GCurrencyTypeID, SaleFact.CurrencyRate, dbo.CurrencyType.CurrencyTypeName, dbo.CurrencyType.CurrencyTypeEName, SaleFact.NeedToEdit, SaleFact.MashmolKindCode, SaleFact.GDistributorID," + Environment.NewLine;
            // DistributorName is taken from the uID column of the Distributor alias, unlike the
            // other user joins, which read uName.
            commandText += "                         Distributor.uID AS DistributorName, SaleFact.DebitTafzilID5, SaleFact.DebitTafzilID6, SaleFact.CreditTafzilID5, SaleFact.CreditTafzilID6, SaleFact.DestinationCountry, SaleFact.MoameleCountry, SaleFact.NamayandeEzhar," + Environment.NewLine;
            commandText += "                         SaleFact.ErsalBarCount, SaleFact.HamlType, SaleFact.GomrokIn, SaleFact.GomrokOut, SaleFact.TahvilSharayet, SaleFact.ArzType, SaleFact.MiladiDate, SaleFact.EzharnameSerial, SaleFact.PishDaryaftPrice," + Environment.NewLine;
            commandText += "                         SaleFact.GPishDaryaftAccId, SaleFact.GPishDaryaftTafzilId, SaleFact.GPishDaryaftTafzilId5, SaleFact.GPishDaryaftTafzilId6, PishAcc.AccCode AS PishDaryaftAccCode, PishAcc.AccName AS PishDaryaftAccName," + Environment.NewLine;
            commandText += "                         PishTafzil.SubDetailCode AS PishDaryaftTafzilCode, PishTafzil.SubDetailName AS PishDaryaftTafzilName, PishTafzil5.SubDetailCode AS PishDaryaftTafzilCode5, PishTafzil5.SubDetailName AS PishDaryaftTafzilName5," + Environment.NewLine;
            commandText += "                         PishTafzil6.SubDetailCode AS PishDaryaftTafzilCode6, PishTafzil6.SubDetailName AS PishDaryaftTafzilName6" + Environment.NewLine;
            // Every lookup is a LEFT OUTER JOIN, so a sale factor row is kept even when a
            // referenced city, province, user, account or currency has no match; the looked-up
            // columns are then NULL.
            commandText += "FROM            dbo.View_SaleFactorDeleted AS SaleFact LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "                         dbo.TypeSale ON SaleFact.TypeSaleCode = dbo.TypeSale.TypeSaleCode LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "                         dbo.TUA_User AS TUA_User_3 ON SaleFact.GLastUpdatedBy = TUA_User_3.GuCode LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "                         dbo.TUA_User ON SaleFact.GCreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "                         dbo.Cities ON SaleFact.GCityID = dbo.Cities.GCitiesID LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "                         dbo.Province ON SaleFact.GProvinceID = dbo.Province.GProvinceID LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "                         dbo.CrmIndustry ON SaleFact.GCrmIndustryID = dbo.CrmIndustry.GCrmIndustryID LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "                         dbo.PaymentMode AS PM ON SaleFact.GReceiptTypeID = PM.GPaymentModeID LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "                         dbo.tblCustomer AS Customer ON Customer.GCustomerID = SaleFact.GTahvilGirandeID LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "                         dbo.CurrencyType ON dbo.CurrencyType.GCurrencyTypeID = SaleFact.GCurrencyTypeID LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "                         dbo.TUA_User AS Distributor ON SaleFact.GDistributorID = Distributor.GuCode LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "                         dbo.TUA_User AS OkUser ON SaleFact.GOkBy = OkUser.GuCode LEFT OUTER JOIN" + Environment.NewLine;
            // The prepayment account comes from tblCoding. Its three sub-detail ids are each
            // resolved through their own alias of tblSubDetailGroup, giving a code and a name for
            // each.
            commandText += "                         dbo.tblCoding AS PishAcc ON SaleFact.GPishDaryaftAccId = PishAcc.GAccID LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "                         dbo.tblSubDetailGroup AS PishTafzil ON SaleFact.GPishDaryaftTafzilId = PishTafzil.GSubDetailID LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "                         dbo.tblSubDetailGroup AS PishTafzil5 ON SaleFact.GPishDaryaftTafzilId5 = PishTafzil5.GSubDetailID LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "                         dbo.tblSubDetailGroup AS PishTafzil6 ON SaleFact.GPishDaryaftTafzilId6 = PishTafzil6.GSubDetailID";

            this.ExecuteCommand(commandText);
            #endregion

            #region "usp_SaleFactorDetailSelectBySaleFactorMasterIDDeleted"
            // Returns the item lines of one sale factor from ArgessBkp.SaleFactorDetail, selected
            // by its GSaleFactorMasterID, together with item, secondary unit, award item and
            // inventory details.
            commandText = "CREATE PROCEDURE [dbo].[usp_SaleFactorDetailSelectBySaleFactorMasterIDDeleted]" + Environment.NewLine;
            commandText += "(" + Environment.NewLine;
            commandText += "    @GSaleFactorMasterID uniqueidentifier" + Environment.NewLine;
            commandText += ")" + Environment.NewLine;
            commandText += "AS" + Environment.NewLine;
            // SET NOCOUNT ON stops the row-count messages, so the caller receives only the SELECT
            // result set.
            commandText += "SET NOCOUNT ON" + Environment.NewLine;
            commandText += "SELECT  Sfd.SaleFactorDetailID, Sfd.GSaleFactorDetailID, Sfd.GSaleFactorMasterID, Sfd.Quantity, Sfd.GKalaID, Sfd.UnitPrice, Sfd.GKalaSecUnitID," + Environment.NewLine;
            commandText += "    Sfd.SecUnitQuantity, Sfd.SecUnitPrice, Kala.KalaNo, Sfd.CurrencyPrice, Kala.KalaName, Kala.vahed1, Sfd.OtherCostPrice, Sfd.OtherCost, Sfd.Discount," + Environment.NewLine;
            commandText += "    Kala.KalaDesc, Sfd.RadyabiNo, Sfd.SefareshNo, Sfd.CanChangeUnitPrice, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.GGroupID, Kala.GroupID," + Environment.NewLine;
            commandText += "    Sfd.SaleType, Sfd.OtherCost_Koli, Sfd.Discount_Koli, Kala.FaniNo, Su.SecUnitName, Sfd.Descript, Sfd.GAwardKalaID, Sfd.AwardAmount," + Environment.NewLine;
            commandText += "    AKala.KalaNo AS AwardKalaNo, AKala.KalaName AS AwardKalaName, AKala.vahed1 AS AwardVahed1, Kala.SerialForce, Kala.InvKalaTypeID, Sfd.OFFPercent," + Environment.NewLine;
            commandText += "\tSfd.OrginalUnitPrice, Sfd.GInvId, Inv.InvCode, Inv.InvName, Inv.GAccID, Inv.GTafzilID, Inv.GTafzilID5, Inv.GTafzilID6, Sfd.GOrderStockID," + Environment.NewLine;
            commandText += "\t Kala.GroupCode, Kala.GroupName" + Environment.NewLine;
            // View_KalaService and tblInv are INNER JOINs: a detail line whose GKalaID or GInvId
            // finds no match is left out of the result. The secondary unit and award item are LEFT
            // joins, so those columns may be NULL.
            commandText += "FROM  ArgessBkp.SaleFactorDetail AS Sfd INNER JOIN" + Environment.NewLine;
            commandText += "    dbo.View_KalaService AS Kala ON Sfd.GKalaID = Kala.GKalaID INNER JOIN" + Environment.NewLine;
            commandText += "    dbo.tblInv AS Inv ON Sfd.GInvId = Inv.GInvID LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "    dbo.tblSecondaryUnits AS Su ON Sfd.GKalaSecUnitID = Su.GSecUnitID LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "    dbo.View_KalaService AS AKala ON Sfd.GAwardKalaID = AKala.GKalaID" + Environment.NewLine;
            commandText += "WHERE Sfd.GSaleFactorMasterID = @GSaleFactorMasterID" + Environment.NewLine;
            // SaleFactorDetailID orders the lines, so they come back in the order of that column's
            // values.
            commandText += "ORDER BY Sfd.SaleFactorDetailID";
            this.ExecuteCommand(commandText);
            #endregion

            #region "usp_SaleFactorMasterSelectDeleted"
            // Returns a single master row from View_SaleFactorMasterDeleted by
            // GSaleFactorMasterID, adding status, branch, inventory, account, visitor and
            // product-send details.
            commandText = "CREATE PROCEDURE [dbo].[usp_SaleFactorMasterSelectDeleted]" + Environment.NewLine;
            commandText += "(" + Environment.NewLine;
            commandText += "    @GSaleFactorMasterID uniqueidentifier" + Environment.NewLine;
            commandText += ")" + Environment.NewLine;
            commandText += "AS" + Environment.NewLine;
            commandText += "SET NOCOUNT ON" + Environment.NewLine;
            commandText += "SELECT  SaleFact.SaleFactorMasterID, SaleFact.GSaleFactorMasterID, SaleFact.SaleFactorNo, SaleFact.SaleFactorDate, SaleFact.GBranchID, SaleFact.SaleFactorTime," + Environment.NewLine;
            commandText += "    SaleFact.GInvID, SaleFact.GCustomerID, SaleFact.ReceiptTypeCode, SaleFact.SaleFactorStatusCode, SaleFact.TypeSaleCode, TypeSaleName, SaleFact.TransferLocationCode," + Environment.NewLine;
            commandText += "    SaleFact.GMabnaOperID, SaleFact.MabnaKind, SaleFact.AccYear, dbo.Branches.BranchName, dbo.tblInv.InvName, SaleFact.GOrderStockID, SaleFact.GDaryaftID," + Environment.NewLine;
            commandText += "    SaleFact.SaleFactorDesc, dbo.SaleFactorStatus.SaleFactorStatusName, SaleFact.CreditDuration, SaleFact.GSanadID, SaleFact.Kosor, SaleFact.GMDaryaftAccID," + Environment.NewLine;
            // tblCoding is joined twice: once for the GMDaryaftAccID account and once, as
            // tblCoding_1, for GMPorsantAccID. Each supplies its own code and name pair.
            commandText += "    tblCoding.AccCode AS MDaryaftAccCode, tblCoding.AccName AS MDaryaftAccName, tblCoding_1.AccCode AS MPorsantAccCode, tblCoding_1.AccName AS MPorsantAccName," + Environment.NewLine;
            commandText += "    SaleFact.GMPorsantAccID, SaleFact.AtfNo, SaleFact.IsPersonal, SaleFact.GSubDetailID5, SaleFact.GSubDetailID4, SaleFact.CustNo, SaleFact.CustName," + Environment.NewLine;
            commandText += "\tSaleFact.EshterakNo, Visitors AS VizitorName, SaleFact.PercentDiscount, SaleFact.Discount, SaleFact.NationalID, SaleFact.DaryaftKindCode, SaleFact.[Address]," + Environment.NewLine;
            commandText += "\tSaleFact.Phone, SaleFact.Mobile, SaleFact.FaxNo, SaleFact.GSubDetailID, SaleFact.GCompanyID, SaleFact.GCreatedBy, SaleFact.GLastUpdatedBy, SaleFact.GOkBy," + Environment.NewLine;
            commandText += "\tSaleFact.uName, NeedToEdit, SaleFact.CreatedDate, SaleFact.LastUpdatedDate, SaleFact.OkDate, SaleFact.GEbtalSanadID, SaleFact.ShowCustomerDebit, SaleFact.Status," + Environment.NewLine;
            commandText += "\tSaleFact.GReceiptTypeID, SaleFact.ReceiptTypeName, SaleFact.SaleFactorDescript1, SaleFact.SaleFactorDescript2, SaleFact.SaleFactorDescript3, IsLegal, LegalNo," + Environment.NewLine;
            commandText += "\tSaleFact.SaleFactorDescript4, SaleFact.SaleFactorDescript5, SaleFact.LastUpdatedByName, SaleFact.OkName, SendWaysCode, SaleFact.GTahvilGirandeID," + Environment.NewLine;
            // ProductSend is a bit flag: 1 when a ProductSend row exists for this factor, 0 when
            // the LEFT JOIN found none.
            commandText += "\tSaleFact.TahvilGirandeName, SaleFact.TahvilGirandeCode, CAST(CASE WHEN dbo.ProductSend.GSaleFactorMasterID IS NULL THEN 0 ELSE 1 END AS bit) AS ProductSend," + Environment.NewLine;
            commandText += "\tGCurrencyTypeID, CurrencyRate, CurrencyTypeName, CurrencyTypeEName, SaleFact.MashmolKindCode, GDistributorID, DistributorName," + Environment.NewLine;
            commandText += "\tDestinationCountry, MoameleCountry, NamayandeEzhar, ErsalBarCount, HamlType, GomrokIn, GomrokOut, TahvilSharayet, ArzType, MiladiDate, EzharnameSerial," + Environment.NewLine;
            commandText += "    PishDaryaftPrice, GPishDaryaftAccId, GPishDaryaftTafzilId, GPishDaryaftTafzilId5, GPishDaryaftTafzilId6, PishDaryaftAccCode, PishDaryaftAccName," + Environment.NewLine;
            commandText += "\tPishDaryaftTafzilCode, PishDaryaftTafzilName, PishDaryaftTafzilCode5, PishDaryaftTafzilName5, PishDaryaftTafzilCode6, PishDaryaftTafzilName6" + Environment.NewLine;
            commandText += "FROM dbo.View_SaleFactorMasterDeleted AS SaleFact LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "    dbo.ProductSend ON SaleFact.GSaleFactorMasterID = dbo.ProductSend.GSaleFactorMasterID LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "    dbo.SaleFactorStatus ON dbo.SaleFactorStatus.SaleFactorStatusCode = SaleFact.SaleFactorStatusCode LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "    dbo.tblCoding ON SaleFact.GMDaryaftAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "    dbo.tblCoding AS tblCoding_1 ON SaleFact.GMPorsantAccID = tblCoding_1.GAccID LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "    dbo.Branches ON SaleFact.GBranchID = dbo.Branches.GBranchId LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "    dbo.tblInv ON SaleFact.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN" + Environment.NewLine;
            // The Visitors value selected above as VizitorName comes from
            // View_SaleFactorToVisitor, joined on the factor id; it is NULL when no visitor row
            // matches.
            commandText += "    View_SaleFactorToVisitor ON SaleFact.GSaleFactorMasterID = View_SaleFactorToVisitor.GSaleFactorId" + Environment.NewLine;
            commandText += "WHERE SaleFact.[GSaleFactorMasterID] = @GSaleFactorMasterID";
            this.ExecuteCommand(commandText);
            #endregion

            #region "usp_SaleFactorMasterSelectAllDeleted"
            // Lists master rows for a user, filtered by year, date range, send status, send way,
            // customer and legal type. The parameters use 0, an empty string or NULL to switch a
            // filter off, as traced in the WHERE clause below.
            commandText = "CREATE PROCEDURE [dbo].[usp_SaleFactorMasterSelectAllDeleted]" + Environment.NewLine;
            commandText += "(" + Environment.NewLine;
            commandText += "    @AccYear int," + Environment.NewLine;
            commandText += "    @SentStatusCode int," + Environment.NewLine;
            commandText += "    @ParentGuCode uniqueidentifier," + Environment.NewLine;
            commandText += "    @FromDate nvarchar(10)," + Environment.NewLine;
            commandText += "    @ToDate nvarchar(10)," + Environment.NewLine;
            commandText += "    @IsBroker bit," + Environment.NewLine;
            commandText += "    @SendWaysCode int," + Environment.NewLine;
            commandText += "    @GCustomerID uniqueidentifier," + Environment.NewLine;
            commandText += "    @TafkikType int" + Environment.NewLine;
            commandText += ")" + Environment.NewLine;
            commandText += "AS" + Environment.NewLine;
            commandText += "SET NOCOUNT ON" + Environment.NewLine;
            commandText += "BEGIN" + Environment.NewLine;
            // SELECT INTO creates the temporary table #Opers from the derived table. It holds one
            // GOperID and OperNo pair per source operation and lives only until the procedure
            // ends.
            commandText += "\tSELECT * INTO #Opers" + Environment.NewLine;
            commandText += "\tFROM (" + Environment.NewLine;
            // For order stocks of the given FinancialYear with CreateBySaleFactor = 0, rows are
            // grouped by the linked sale factor. For example, if stock numbers 12 and 15 link to
            // one factor, that factor gets OperNo 15 from MAX.
            commandText += "\t\tSELECT Sfo.SalefactorId AS GOperID, MAX(OrderStockNo) AS OperNo FROM tblOrderStock AS Os INNER JOIN SalefactorOrderStock AS Sfo ON Os.GOrderStockID = Sfo.OrderStockId" + Environment.NewLine;
            commandText += "\t\tWHERE FinancialYear = @AccYear AND CreateBySaleFactor = 0" + Environment.NewLine;
            commandText += "\t\tGROUP BY Sfo.SalefactorId" + Environment.NewLine;
            commandText += "\t\tUNION ALL" + Environment.NewLine;
            // Sale requests and prefactors of the same AccYear are appended with their own
            // numbers. The id column in each source becomes GOperID, so all three sources can be
            // matched through one join.
            commandText += "\t\tSELECT GSaleRequestMasterID AS GOperID, SaleRequestNo AS OperNo FROM SaleRequestMaster WHERE AccYear = @AccYear" + Environment.NewLine;
            commandText += "\t\tUNION ALL" + Environment.NewLine;
            commandText += "\t\tSELECT GPreFactorMasterID AS GOperID, PreFactorNo AS OperNo FROM PreFactorMaster WHERE AccYear = @AccYear) AS Opp" + Environment.NewLine;
            commandText += "\tSELECT SaleFact.SaleFactorMasterID, SaleFact.GSaleFactorMasterID, SaleFact.SaleFactorNo, SaleFact.SaleFactorDate, SaleFact.GBranchID, SaleFact.SaleFactorTime," + Environment.NewLine;
            // OperNo is an empty string when MabnaKind is below 2 (for example 0 or 1), whatever
            // #Opers matched. Otherwise it is the matched operation number, or NULL if none
            // matched.
            commandText += "\t\tCASE WHEN SaleFact.MabnaKind < 2 THEN N'' ELSE #Opers.OperNo END AS OperNo, SaleFact.GInvID, SaleFact.GCustomerID, SaleFact.ReceiptTypeCode," + Environment.NewLine;
            commandText += "\t\tSaleFact.SaleFactorStatusCode, SaleFact.TypeSaleCode, TypeSaleName, SaleFact.TransferLocationCode, SaleFact.GMabnaOperID, SaleFact.MabnaKind, SaleFact.AccYear," + Environment.NewLine;
            commandText += "\t\tdbo.Branches.BranchName, dbo.tblInv.InvName, SaleFact.GOrderStockID, SaleFact.GDaryaftID, SaleFact.SaleFactorDesc, Sfs.SaleFactorStatusName," + Environment.NewLine;
            commandText += "\t\tSaleFact.CreditDuration, SaleFact.GSanadID, SaleFact.Kosor, SaleFact.GMDaryaftAccID, Cmd.AccCode AS MDaryaftAccCode, Cmd.AccName AS MDaryaftAccName," + Environment.NewLine;
            commandText += "\t\tCmp.AccCode AS MPorsantAccCode, Cmp.AccName AS MPorsantAccName, SaleFact.GMPorsantAccID, SaleFact.AtfNo, SaleFact.IsPersonal, SaleFact.GSubDetailID5," + Environment.NewLine;
            // VizitorName is a constant empty string here; this procedure does not join the
            // visitor view that the single-row select uses.
            commandText += "\t\tSaleFact.GSubDetailID4, SaleFact.CustNo, SaleFact.CustName, SaleFact.EshterakNo, '' AS VizitorName, SaleFact.PercentDiscount, SaleFact.Discount," + Environment.NewLine;
            commandText += "\t\tSaleFact.NationalID, SaleFact.DaryaftKindCode, SaleFact.[Address], SaleFact.Phone, SaleFact.Mobile, SaleFact.FaxNo, SaleFact.GSubDetailID, SaleFact.GCompanyID," + Environment.NewLine;
            commandText += "\t\tSaleFact.GCreatedBy, SaleFact.GLastUpdatedBy, SaleFact.GOkBy, SaleFact.uName, NeedToEdit, SaleFact.CreatedDate, SaleFact.LastUpdatedDate, SaleFact.OkDate," + Environment.NewLine;
            commandText += "\t\tSaleFact.GEbtalSanadID, SaleFact.ShowCustomerDebit, SaleFact.GReceiptTypeID, SaleFact.ReceiptTypeName, SaleFact.SaleFactorDescript1, SaleFact.SaleFactorDescript2," + Environment.NewLine;
            commandText += "\t\tSaleFact.SaleFactorDescript3, SaleFact.SaleFactorDescript4, SaleFact.SaleFactorDescript5, SaleFact.LastUpdatedByName, SaleFact.OkName, SaleFact.Status," + Environment.NewLine;
            commandText += "\t\tCAST(CASE WHEN Ps.GSaleFactorMasterID IS NULL THEN 0 ELSE 1 END AS BIT) AS ProductSend, IsLegal, LegalNo, SendWaysCode, SaleFact.GTahvilGirandeID," + Environment.NewLine;
            commandText += "\t\tSaleFact.TahvilGirandeCode, SaleFact.TahvilGirandeName, GCurrencyTypeID, CurrencyRate, CurrencyTypeName, CurrencyTypeEName, SaleFact.MashmolKindCode," + Environment.NewLine;
            commandText += "\t\tGDistributorID, DistributorName," + Environment.NewLine;
            commandText += "\t\t   DestinationCountry, MoameleCountry, NamayandeEzhar, ErsalBarCount, HamlType, GomrokIn, GomrokOut," + Environment.NewLine;
            commandText += "\t\tTahvilSharayet, ArzType, MiladiDate, EzharnameSerial, PishDaryaftPrice, GPishDaryaftAccId, GPishDaryaftTafzilId, GPishDaryaftTafzilId5, GPishDaryaftTafzilId6," + Environment.NewLine;
            commandText += "\t\tPishDaryaftAccCode, PishDaryaftAccName, PishDaryaftTafzilCode, PishDaryaftTafzilName, PishDaryaftTafzilCode5, PishDaryaftTafzilName5, PishDaryaftTafzilCode6," + Environment.NewLine;
            commandText += "\t\tPishDaryaftTafzilName6" + Environment.NewLine;
            commandText += "\tFROM  dbo.View_SaleFactorMasterDeleted AS SaleFact LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "\t\tdbo.ProductSend AS Ps ON SaleFact.GSaleFactorMasterID = Ps.GSaleFactorMasterID LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "\t\tdbo.SaleFactorStatus AS Sfs ON Sfs.SaleFactorStatusCode = SaleFact.SaleFactorStatusCode LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "\t\tdbo.tblCoding AS Cmd ON SaleFact.GMDaryaftAccID = Cmd.GAccID LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "\t\tdbo.tblCoding AS Cmp ON SaleFact.GMPorsantAccID = Cmp.GAccID LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "\t\tdbo.Branches ON SaleFact.GBranchID = dbo.Branches.GBranchId LEFT OUTER JOIN" + Environment.NewLine;
            commandText += "\t\tdbo.tblInv ON SaleFact.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN" + Environment.NewLine;
            // The join key depends on MabnaKind. With 4, #Opers is matched on the factor's own
            // GSaleFactorMasterID, which fits the order stock rows keyed by SalefactorId. Any
            // other value matches on GMabnaOperID, which fits sale request or prefactor ids.
            commandText += "\t\t#Opers ON #Opers.GOperID = CASE MabnaKind WHEN 4 THEN SaleFact.GSaleFactorMasterID ELSE SaleFact.GMabnaOperID END" + Environment.NewLine;
            // Passing @AccYear = 0 keeps every year. Note that #Opers above was still filtered by
            // the literal @AccYear value.
            commandText += "\tWHERE (AccYear = @AccYear OR @AccYear = 0) AND" + Environment.NewLine;
            // The date filter compares nvarchar values as strings, so the range check holds only
            // for dates in one fixed-width, zero-padded format. An empty @FromDate turns it off; a
            // NULL @FromDate matches neither part and returns no rows.
            commandText += "\t\t(SaleFact.SaleFactorDate BETWEEN @FromDate AND @ToDate OR @FromDate = '') AND" + Environment.NewLine;
            // The visibility rules all key on @ParentGuCode. The creator must be a child user with
            // CanView = 1, and the inventory and branch must be linked to that user in InvUser and
            // BranchUser; a row failing any one is dropped.
            commandText += "\t\t(SaleFact.GCreatedBy IN (SELECT GuCode FROM dbo.TUA_ChildUser WHERE ParentGuCode = @ParentGuCode AND CanView = 1)) AND" + Environment.NewLine;
            commandText += "\t\t(SaleFact.GInvID IN (SELECT GInvID FROM InvUser WHERE GuCode = @ParentGuCode)) AND" + Environment.NewLine;
            commandText += "\t\t(SaleFact.GBranchID IN (SELECT GBranchID FROM BranchUser WHERE GuCode = @ParentGuCode)) AND" + Environment.NewLine;
            // @SentStatusCode works as a switch. With 0, only rows whose SentStatusCode is NULL
            // are kept; with any other value, every row passes this test.
            commandText += "\t\t(SentStatusCode IS NULL OR @SentStatusCode <> 0) AND" + Environment.NewLine;
            // @SendWaysCode 0 and a NULL @GCustomerID each disable their filter; any other value
            // must equal the row's column.
            commandText += "\t\t(SaleFact.SendWaysCode = @SendWaysCode OR @SendWaysCode = 0)AND" + Environment.NewLine;
            commandText += "\t\t(SaleFact.GCustomerID = @GCustomerID OR @GCustomerID IS NULL) AND" + Environment.NewLine;
            // @TafkikType 0 keeps all rows, 1 keeps IsLegal = 0 and 2 keeps IsLegal = 1. Rows with
            // a NULL IsLegal pass only under 0, and any other @TafkikType value returns no rows.
            commandText += "\t\t(@TafkikType = 0 OR (@TafkikType = 1 AND IsLegal = 0) OR (@TafkikType = 2 AND IsLegal = 1))" + Environment.NewLine;
            // SaleFactorNo DESC lists rows from the highest SaleFactorNo down.
            commandText += "\tORDER BY SaleFact.SaleFactorNo DESC" + Environment.NewLine;
            commandText += "END";
            this.ExecuteCommand(commandText);
            #endregion
        }

        /// <summary>
        /// Reshapes the StatementPriceMain table, then replaces its insert and update procedures.
        /// The column changes come first because SQL Server checks column names against an existing
        /// table when a procedure is altered, so the new procedures would fail before
        /// StatementPriceDesc and GCurrencyTypeID exist.
        /// </summary>
        private void StatementPriceMain()
        {
            string commandText;
            // Removes BranchId; the procedures below read and write a column named GBranchId, a
            // different name.
            commandText = "ALTER TABLE dbo.StatementPriceMain DROP COLUMN BranchId";
            this.ExecuteCommand(commandText);
            commandText = "ALTER TABLE StatementPriceMain ADD StatementPriceDesc nvarchar(200)";
            this.ExecuteCommand(commandText);
            // StartDate becomes nvarchar(10), matching the ten-character date strings passed as
            // @StartDate below.
            commandText = "ALTER TABLE dbo.StatementPriceMain ALTER COLUMN StartDate nvarchar(10)";
            this.ExecuteCommand(commandText);
            // Makes GStatementPriceMainID the clustered primary key. This succeeds only if the
            // table has no primary key yet and the column holds unique, non-NULL values; with
            // IGNORE_DUP_KEY OFF, later duplicate inserts raise an error instead of being skipped.
            commandText = "ALTER TABLE dbo.StatementPriceMain ADD CONSTRAINT" + Environment.NewLine;
            commandText += "        \tPK_StatementPriceMain PRIMARY KEY CLUSTERED" + Environment.NewLine;
            commandText += "        \t(" + Environment.NewLine;
            commandText += "        \tGStatementPriceMainID" + Environment.NewLine;
            commandText += "        \t) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            this.ExecuteCommand(commandText);
            // GCurrencyTypeID is nullable, so existing rows keep NULL until they are updated.
            commandText = "ALTER TABLE dbo.StatementPriceMain ADD GCurrencyTypeID uniqueidentifier NULL";
            this.ExecuteCommand(commandText);
            // Replaces the insert procedure so it also stores GCurrencyTypeID and
            // StatementPriceDesc. The caller supplies every value except the key.
            commandText = "ALTER PROCEDURE [dbo].[usp_StatementPriceMainInsert]" + Environment.NewLine;
            commandText += "(" + Environment.NewLine;
            commandText += "    @StatementPriceNo nvarchar(20)," + Environment.NewLine;
            commandText += "    @GBranchId uniqueidentifier," + Environment.NewLine;
            commandText += "    @StatementTypeCode tinyint," + Environment.NewLine;
            commandText += "    @StartDate varchar(10)," + Environment.NewLine;
            commandText += "    @AccYear int," + Environment.NewLine;
            commandText += "    @GCompanyID uniqueidentifier," + Environment.NewLine;
            commandText += "    @GCurrencyTypeID uniqueidentifier," + Environment.NewLine;
            commandText += "    @StatementPriceDesc nvarchar(200)" + Environment.NewLine;
            commandText += ")" + Environment.NewLine;
            commandText += "AS" + Environment.NewLine;
            commandText += "SET NOCOUNT ON" + Environment.NewLine;
            commandText += "DECLARE @GStatementPriceMainID uniqueidentifier" + Environment.NewLine;
            // The new key is generated inside the procedure with NEWID(), so callers never pass an
            // id and must read it from the result.
            commandText += "SET @GStatementPriceMainID = NEWID()" + Environment.NewLine;
            commandText += "INSERT INTO [StatementPriceMain] (" + Environment.NewLine;
            commandText += "    [GStatementPriceMainID]," + Environment.NewLine;
            commandText += "    [StatementPriceNo]," + Environment.NewLine;
            commandText += "    [GBranchId]," + Environment.NewLine;
            commandText += "    [StatementTypeCode]," + Environment.NewLine;
            commandText += "    [StartDate]," + Environment.NewLine;
            commandText += "    [AccYear]," + Environment.NewLine;
            commandText += "    [GCompanyID]," + Environment.NewLine;
            commandText += "    [GCurrencyTypeID]," + Environment.NewLine;
            commandText += "    [StatementPriceDesc]" + Environment.NewLine;
            commandText += ") VALUES (" + Environment.NewLine;
            commandText += "    @GStatementPriceMainID," + Environment.NewLine;
            commandText += "    @StatementPriceNo," + Environment.NewLine;
            commandText += "    @GBranchId," + Environment.NewLine;
            commandText += "    @StatementTypeCode," + Environment.NewLine;
            commandText += "    @StartDate," + Environment.NewLine;
            commandText += "    @AccYear," + Environment.NewLine;
            commandText += "    @GCompanyID," + Environment.NewLine;
            commandText += "    @GCurrencyTypeID," + Environment.NewLine;
            commandText += "    @StatementPriceDesc" + Environment.NewLine;
            commandText += ")" + Environment.NewLine;
            // The generated key is returned as a one-row result set with a column named
            // GStatementPriceMainID; SET NOCOUNT ON keeps the insert's row-count message out of
            // the way.
            commandText += "SELECT @GStatementPriceMainID AS GStatementPriceMainID";
            this.ExecuteCommand(commandText);
            // Replaces the update procedure so it also writes GCurrencyTypeID and
            // StatementPriceDesc. GCompanyID is not among its parameters, so it keeps the value
            // set at insert.
            commandText = "ALTER PROCEDURE [dbo].[usp_StatementPriceMainUpdate]" + Environment.NewLine;
            commandText += "(" + Environment.NewLine;
            commandText += "    @GStatementPriceMainID uniqueidentifier," + Environment.NewLine;
            commandText += "    @StatementPriceNo nvarchar(20)," + Environment.NewLine;
            commandText += "    @GBranchId uniqueidentifier," + Environment.NewLine;
            commandText += "    @StatementTypeCode tinyint," + Environment.NewLine;
            commandText += "    @StartDate varchar(10)," + Environment.NewLine;
            commandText += "    @AccYear int," + Environment.NewLine;
            commandText += "    @GCurrencyTypeID uniqueidentifier," + Environment.NewLine;
            commandText += "    @StatementPriceDesc nvarchar(200)" + Environment.NewLine;
            commandText += ")" + Environment.NewLine;
            commandText += "AS" + Environment.NewLine;
            commandText += "SET NOCOUNT ON" + Environment.NewLine;
            commandText += "UPDATE" + Environment.NewLine;
            commandText += "    [StatementPriceMain]" + Environment.NewLine;
            commandText += "SET" + Environment.NewLine;
            commandText += "    [StatementPriceNo] = @StatementPriceNo," + Environment.NewLine;
            commandText += "    [GBranchId] = @GBranchId," + Environment.NewLine;
            commandText += "    [StatementTypeCode] = @StatementTypeCode," + Environment.NewLine;
            commandText += "    [StartDate] = @StartDate," + Environment.NewLine;
            commandText += "    [AccYear] = @AccYear," + Environment.NewLine;
            commandText += "    [GCurrencyTypeID] = @GCurrencyTypeID," + Environment.NewLine;
            commandText += "    [StatementPriceDesc] = @StatementPriceDesc" + Environment.NewLine;
            // An id that matches no row updates nothing, and the procedure still completes without
            // an error.
            commandText += "WHERE [GStatementPriceMainID] = @GStatementPriceMainID";
            this.ExecuteCommand(commandText);
        }
    }
}
