/*
 * Redefines the AFTER DELETE trigger on each of a series of dbo tables so that every row deleted
 * from them is copied into the table of the same name in the ArgessBkp schema. Each trigger first
 * removes any backup row whose G-prefixed key matches a deleted row, then inserts the deleted
 * rows, so the backup holds one copy per key: the most recent one. The method builds one trigger
 * definition at a time in a reused string and passes it to ExecuteCommand before building the
 * next. One column change on a backup table runs just before the trigger that copies into that
 * column.
 */
using System.Data.SqlClient;
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs its statements in the order written and returns nothing, leaving execution to
        /// ExecuteCommand. ALTER TRIGGER changes a trigger that already exists, so each named
        /// trigger must already be on its table. In SQL Server, ALTER TRIGGER must also be the
        /// first statement of its batch, which is why each definition goes out in its own call
        /// rather than as one joined script.
        /// </summary>
        private void Alter_Trigger_Delete()
        {
            // Inside each trigger, DELETED holds every row removed by the statement that fired it,
            // so a delete of many rows is backed up in one pass. Example: deleting three
            // customers, one of which already has a backup row with the same GCustomerID, first
            // removes that one old row and then inserts three new ones. The INSERT column list and
            // the SELECT list are matched by position, not by name. A column added to one list
            // must be added to the other at the same place.
            string qery = " ALTER TRIGGER [dbo].[tblCustomer_D] ON [dbo].[tblCustomer] " +
                        " AFTER DELETE " +
                        " AS " +
                        " BEGIN" +
                        "	DELETE FROM ArgessBkp.[tblCustomer] WHERE GCustomerID IN (SELECT GCustomerID FROM DELETED) " +
                        "	INSERT INTO ArgessBkp.[tblCustomer] (CustomerID, CustNo, CustName, Address, Phone, Mobile, FaxNo, SubDetailID, Status, SaleStatus, EshterakNo, Credit, CompanyName, EconomNo, RegistNo," +
                        "       PostCode, ProvinceID, CityID, Email, WebSite, CustDesc, CityTelCode, CreditChkd, Semat, UserCount, CallStatus, Ranking, CallWithEmailSend, CallWithTel," +
                        "       CallWithFax, CallWithLetter, CrmIndustryID, CustTypeCode, CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate, KnowModeID, CampainID, uID, GCampainID," +
                        "       GKnowModeID, GCrmIndustryID, GProvinceID, GCityID, GSubDetailID, GCustomerID, GCompanyID, NationalID, GEshterakTypeID, PreName, GRouteID," +
                        "       GAreaGeoghrafiID, BirthDate, SentStatusCode, RegisterDate, VisitPriod, DeletedBy, DeletedDate) " +
                        "   SELECT CustomerID, CustNo, CustName, Address, Phone, Mobile, FaxNo, 0, Status, SaleStatus, EshterakNo, Credit, CompanyName, EconomNo, RegistNo," +
                        "          PostCode, 0, 0, Email, WebSite, CustDesc, CityTelCode, CreditChkd, Semat, UserCount, CallStatus, Ranking, CallWithEmailSend, CallWithTel," +
                        "          CallWithFax, CallWithLetter, 0, CustTypeCode, CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate, 0, 0, uID, GCampainID," +
                        "          GKnowModeID, GCrmIndustryID, GProvinceID, GCityID, GSubDetailID, GCustomerID, GCompanyID, NationalID, GEshterakTypeID, PreName, GRouteID," +
                        "          GAreaGeoghrafiID, BirthDate, SentStatusCode, RegisterDate, VisitPriod, DeletedBy, DeletedDate" +
                        "   FROM DELETED" +
                        " END";
            // The customer trigger sent here writes the literal 0 into SubDetailID, ProvinceID,
            // CityID, CrmIndustryID, KnowModeID and CampainID of the backup row instead of copying
            // them. The matching G-prefixed columns (GSubDetailID, GProvinceID, GCityID,
            // GCrmIndustryID, GKnowModeID, GCampainID) are copied as they are, so in the backup
            // those links survive only in their G form.
            ExecuteCommand(qery);

            // Uses GDaryaftDetailID as the matching key and copies all thirteen listed columns
            // unchanged from the deleted row. Every column named here must exist both in
            // dbo.DaryaftDetail, which DELETED mirrors, and in ArgessBkp.DaryaftDetail.
            qery = "ALTER TRIGGER [dbo].[DaryaftDetail_D] ON [dbo].[DaryaftDetail] " +
                   " AFTER DELETE " +
                   " AS " +
                   " BEGIN" +
                   "	DELETE FROM ArgessBkp.[DaryaftDetail] WHERE GDaryaftDetailID IN (SELECT GDaryaftDetailID FROM DELETED) " +
                   "	INSERT INTO ArgessBkp.[DaryaftDetail] (DaryaftDetailID, Price, CurrencyPrice, CurrencyRate, pDescription, GDaryaftDetailID, GCompanyID, GDaryaftID, GAccID, GTafzilID, GTafzilID5, GTafzilID6, GCurrencyTypeID) " +
                   "   SELECT DaryaftDetailID, Price, CurrencyPrice, CurrencyRate, pDescription, GDaryaftDetailID, GCompanyID, GDaryaftID, GAccID, GTafzilID, GTafzilID5, GTafzilID6, GCurrencyTypeID" +
                   "   FROM DELETED" +
                   " END";
            // The triggers do not depend on one another, so their order among themselves matters
            // only where a table change has to come first, as with tblPardakht further down.
            ExecuteCommand(qery);

            // The key here is GId rather than a column named after the table. The column tested in
            // the DELETE and the key copied by the INSERT have to be the same one. Otherwise a row
            // deleted a second time would not clear its earlier backup copy, and two copies would
            // remain.
            qery = "ALTER TRIGGER [dbo].[OtherCostStock_D] ON [dbo].[OtherCostStock] " +
                   " AFTER DELETE " +
                   " AS " +
                   " BEGIN" +
                   "	DELETE FROM ArgessBkp.[OtherCostStock] WHERE GId IN (SELECT GId FROM DELETED) " +
                   "	INSERT INTO ArgessBkp.[OtherCostStock](Id, RecieptStockId, MoinId, TafzilId, Tafzil5Id, Tafzil6Id, Description, Price, OtherCostTypeCode, GId, GCompanyID, GRecieptStockId, GMoinId, GTafzilId, GTafzil5Id, " +
                   "          GTafzil6Id, GOtherCostStockTypeID, PardakhtTypeCode, GCurrencyTypeID, CurrencyPrice, CurrencyRate) " +
                   "   SELECT Id, RecieptStockId, MoinId, TafzilId, Tafzil5Id, Tafzil6Id, Description, Price, OtherCostTypeCode, GId, GCompanyID, GRecieptStockId, GMoinId, GTafzilId, GTafzil5Id, " +
                   "          GTafzil6Id, GOtherCostStockTypeID, PardakhtTypeCode, GCurrencyTypeID, CurrencyPrice, CurrencyRate" +
                   "   FROM DELETED" +
                   " END";
            ExecuteCommand(qery);

            // Mirrors the DaryaftDetail trigger column for column, with Pardakht names in place of
            // Daryaft names, plus ArticleTypeCode at the end of both lists. The ArgessBkp table
            // name is written here without brackets, which makes no difference to SQL Server for a
            // name like this.
            qery = "ALTER TRIGGER [dbo].[PardakhtDetail_D] ON [dbo].[PardakhtDetail] " +
                   " AFTER DELETE " +
                   " AS " +
                   " BEGIN" +
                   "	DELETE FROM ArgessBkp.PardakhtDetail WHERE GPardakhtDetailID IN (SELECT GPardakhtDetailID FROM DELETED) " +
                   "	INSERT INTO ArgessBkp.PardakhtDetail(PardakhtDetailID, Price, CurrencyPrice, CurrencyRate, pDescription, GPardakhtDetailID, GCompanyID, GPardakhtID, GAccID, GTafzilID, GTafzilID5, GTafzilID6, GCurrencyTypeID, ArticleTypeCode) " +
                   "   SELECT PardakhtDetailID, Price, CurrencyPrice, CurrencyRate, pDescription, GPardakhtDetailID, GCompanyID, GPardakhtID, GAccID, GTafzilID, GTafzilID5, GTafzilID6, GCurrencyTypeID, ArticleTypeCode" +
                   "   FROM DELETED" +
                   " END";
            ExecuteCommand(qery);

            // This INSERT list starts with GSaleFactorDetailID before SaleFactorDetailID, unlike
            // the other triggers. That is fine because the SELECT list uses the same order, which
            // shows that only matching positions between the two lists count.
            qery = "ALTER TRIGGER [dbo].[SaleFactorDetail_D] ON [dbo].SaleFactorDetail " +
                   " AFTER DELETE " +
                   " AS " +
                   " BEGIN" +
                   "	DELETE FROM ArgessBkp.SaleFactorDetail WHERE GSaleFactorDetailID IN (SELECT GSaleFactorDetailID FROM DELETED) " +
                   "	INSERT INTO ArgessBkp.SaleFactorDetail (GSaleFactorDetailID, SaleFactorDetailID, Quantity, UnitPrice, SecUnitQuantity, SecUnitPrice, OtherCost, Discount, DaryaftKindCode, OtherCostPrice," +
                   "           OtherCost_Koli, Discount_Koli, GCompanyID, SefareshNo, RadyabiNo, GSaleFactorMasterID, GKalaID, GKalaSecUnitID, KalaNo, AutoAssembly, Descript, SaleType, GAwardKalaID, AwardAmount," +
                   "           CanChangeUnitPrice, CurrencyPrice, OFFPercent, OrginalUnitPrice, GInvId, GOrderStockID) " +
                   "   SELECT GSaleFactorDetailID, SaleFactorDetailID, Quantity, UnitPrice, SecUnitQuantity, SecUnitPrice, OtherCost, Discount, DaryaftKindCode, OtherCostPrice," +
                   "           OtherCost_Koli, Discount_Koli, GCompanyID, SefareshNo, RadyabiNo, GSaleFactorMasterID, GKalaID, GKalaSecUnitID, KalaNo, AutoAssembly, Descript, SaleType, GAwardKalaID, AwardAmount," +
                   "           CanChangeUnitPrice, CurrencyPrice, OFFPercent, OrginalUnitPrice, GInvId, GOrderStockID" +
                   "   FROM DELETED" +
                   " END";
            ExecuteCommand(qery);

            // Keyed on GSaleFactorDetailElementID. Both the plain and the G-prefixed ids of the
            // detail, the factor and the element are copied, so the backup row keeps both forms of
            // every link.
            qery  = "ALTER TRIGGER [dbo].[SaleFactorDetailElement_D] ON [dbo].SaleFactorDetailElement " +
                    " AFTER DELETE " +
                    " AS " +
                    " BEGIN" +
                    "	DELETE FROM ArgessBkp.SaleFactorDetailElement WHERE GSaleFactorDetailElementID IN (SELECT GSaleFactorDetailElementID FROM DELETED) " +
                    "	INSERT INTO ArgessBkp.SaleFactorDetailElement(SaleFactorDetailElementID, SaleFactorDetailID, SaleFactorID, ElementID, CalcKindCode, ElementPercent, ElementPrice, GSaleFactorDetailElementID, GCompanyID," +
                    "        GSaleFactorDetailID, GSaleFactorID, GElementID) " +
                    "   SELECT SaleFactorDetailElementID, SaleFactorDetailID, SaleFactorID, ElementID, CalcKindCode, ElementPercent, ElementPrice, GSaleFactorDetailElementID, GCompanyID," +
                    "        GSaleFactorDetailID, GSaleFactorID, GElementID" +
                    "   FROM DELETED" +
                    " END";
            ExecuteCommand(qery);

            // Keyed on GSaleFactorElementID. All nine columns are copied as they are, including
            // the plain and G-prefixed master and element ids.
            qery = "ALTER TRIGGER [dbo].[SaleFactorElement_D] ON [dbo].SaleFactorElement " +
                   " AFTER DELETE " +
                   " AS " +
                   " BEGIN" +
                   "	DELETE FROM ArgessBkp.SaleFactorElement WHERE GSaleFactorElementID IN (SELECT GSaleFactorElementID FROM DELETED) " +
                   "	INSERT INTO ArgessBkp.SaleFactorElement(SaleFactorElementID, SaleFactorMasterID, SaleElementID, ElementPrice, ElementPercent, GSaleFactorElementID, GCompanyID, GSaleFactorMasterID, GSaleElementID) " +
                   "   SELECT SaleFactorElementID, SaleFactorMasterID, SaleElementID, ElementPrice, ElementPercent, GSaleFactorElementID, GCompanyID, GSaleFactorMasterID, GSaleElementID" +
                   "   FROM DELETED" +
                   " END";
            ExecuteCommand(qery);

            // This is the longest column list, spread over eight lines in each half. If the two
            // halves differ in count, the ALTER fails. If they have the same count but two entries
            // swap places, values can land in the wrong backup columns without an error whenever
            // the types convert. DeletedBy and DeletedDate are copied from the deleted row, so
            // they hold whatever that row carried; the trigger does not fill them itself.
            qery = "ALTER TRIGGER [dbo].[SaleFactorMaster_D] ON [dbo].SaleFactorMaster " +
                   " AFTER DELETE " +
                   " AS " +
                   " BEGIN" +
                   "	DELETE FROM ArgessBkp.SaleFactorMaster WHERE GSaleFactorMasterID IN (SELECT GSaleFactorMasterID FROM DELETED) " +
                   "	INSERT INTO ArgessBkp.SaleFactorMaster(SaleFactorMasterID, SaleFactorNo, SaleFactorDate, ReceiptTypeCode, SaleFactorStatusCode, TypeSaleCode, TransferLocationCode, MabnaKind, AccYear," +
                   "           SaleFactorDesc, CreditDuration, Kosor, DaryaftKindCode, AtfNo, IsPersonal, GSaleFactorMasterID, GCompanyID, Discount, PercentDiscount, GBranchID," +
                   "           GCustomerID, GInvID, GCreatedBy, GLastUpdatedBy, GOkBy, GSubDetailID4, GSubDetailID5, GMabnaOperID, GOrderStockID, GDaryaftID, GSanadID," +
                   "           GMDaryaftAccID, GMPorsantAccID, CreatedDate, LastUpdatedDate, OkDate, GEbtalSanadID, SaleFactorDescript1, GVisitorID, SaleFactorDescript2," +
                   "           SaleFactorDescript3, SaleFactorDescript4, SaleFactorDescript5, ShowCustomerDebit, GReceiptTypeID, IsLegal, LegalNo, SendWaysCode, GTahvilGirandeID," +
                   "           GCurrencyTypeID, CurrencyRate, NeedToEdit, SentStatusCode, MashmolKindCode, SaleFactorTime, GDistributorID, DebitTafzilID5, DebitTafzilID6, CreditTafzilID5," +
                   "           CreditTafzilID6, DeletedBy, DeletedDate, DestinationCountry, MoameleCountry, NamayandeEzhar, ErsalBarCount, HamlType, GomrokIn, GomrokOut," +
                   "           TahvilSharayet, ArzType, MiladiDate, EzharnameSerial, PishDaryaftPrice, GPishDaryaftAccId, GPishDaryaftTafzilId, GPishDaryaftTafzilId5, GPishDaryaftTafzilId6)" +
                   "   SELECT SaleFactorMasterID, SaleFactorNo, SaleFactorDate, ReceiptTypeCode, SaleFactorStatusCode, TypeSaleCode, TransferLocationCode, MabnaKind, AccYear," +
                   "           SaleFactorDesc, CreditDuration, Kosor, DaryaftKindCode, AtfNo, IsPersonal, GSaleFactorMasterID, GCompanyID, Discount, PercentDiscount, GBranchID," +
                   "           GCustomerID, GInvID, GCreatedBy, GLastUpdatedBy, GOkBy, GSubDetailID4, GSubDetailID5, GMabnaOperID, GOrderStockID, GDaryaftID, GSanadID," +
                   "           GMDaryaftAccID, GMPorsantAccID, CreatedDate, LastUpdatedDate, OkDate, GEbtalSanadID, SaleFactorDescript1, GVisitorID, SaleFactorDescript2," +
                   "           SaleFactorDescript3, SaleFactorDescript4, SaleFactorDescript5, ShowCustomerDebit, GReceiptTypeID, IsLegal, LegalNo, SendWaysCode, GTahvilGirandeID," +
                   "           GCurrencyTypeID, CurrencyRate, NeedToEdit, SentStatusCode, MashmolKindCode, SaleFactorTime, GDistributorID, DebitTafzilID5, DebitTafzilID6, CreditTafzilID5," +
                   "           CreditTafzilID6, DeletedBy, DeletedDate, DestinationCountry, MoameleCountry, NamayandeEzhar, ErsalBarCount, HamlType, GomrokIn, GomrokOut," +
                   "           TahvilSharayet, ArzType, MiladiDate, EzharnameSerial, PishDaryaftPrice, GPishDaryaftAccId, GPishDaryaftTafzilId, GPishDaryaftTafzilId5, GPishDaryaftTafzilId6" +
                   "   FROM DELETED" +
                   " END";
            ExecuteCommand(qery);

            // Keyed on the G-prefixed SaleFactorToVisitor id. The eleven columns, including
            // Porsant and PorsantPrice, are copied without change.
            qery = "ALTER TRIGGER [dbo].[SaleFactorToVisitor_D] ON [dbo].SaleFactorToVisitor " +
                   " AFTER DELETE " +
                   " AS " +
                   " BEGIN" +
                   "	DELETE FROM ArgessBkp.SaleFactorToVisitor WHERE GSaleFactorToVisitorID IN (SELECT GSaleFactorToVisitorID FROM DELETED) " +
                   "	INSERT INTO ArgessBkp.SaleFactorToVisitor(SaleFactorToVisitorId, VisitorID, SaleFactorId, Porsant, IsTafzil5, SaleReturn, GSaleFactorToVisitorId, GCompanyID, GVisitorID, GSaleFactorId, PorsantPrice) " +
                   "   SELECT SaleFactorToVisitorId, VisitorID, SaleFactorId, Porsant, IsTafzil5, SaleReturn, GSaleFactorToVisitorId, GCompanyID, GVisitorID, GSaleFactorId, PorsantPrice" +
                   "   FROM DELETED" +
                   " END";
            ExecuteCommand(qery);

            // Each string piece begins with a space, and that keeps the joined SQL words apart.
            // Here "[dbo].[tblChkd]" has no trailing space and relies on the leading space of "
            // AFTER DELETE ". A new piece written without one would run two tokens together.
            qery = "ALTER TRIGGER [dbo].[tblChkd_D] ON [dbo].[tblChkd]" +
                   " AFTER DELETE " +
                   " AS " +
                   " BEGIN" +
                   "	DELETE FROM ArgessBkp.tblChkd WHERE GChkdID IN (SELECT GChkdID FROM DELETED) " +
                   "	INSERT INTO ArgessBkp.tblChkd(ChkdID, CheckNo, SarDate, CheckPrice, CheckFor, CheckSubject, DaryaftDate, OperKind, CheckStatus, HesabNo, BranchName," +
                   "           DarJarDate, BackNumber, VosolDate, NaghdDate, VakhastFromBankDate, VakhastFromCustomerDate, ReturnToCustomerDate, GChkdID, GCompanyID," +
                   "           GOperID, GCashID, GParID, GDarJarID, GAccountId, GSubDetailId_Par, GSubDetailId_Dar, ReturnFromCustomerDate, ReturnToCustomerTasvie) " +
                   "   SELECT ChkdID, CheckNo, SarDate, CheckPrice, CheckFor, CheckSubject, DaryaftDate, OperKind, CheckStatus, HesabNo, BranchName," +
                   "           DarJarDate, BackNumber, VosolDate, NaghdDate, VakhastFromBankDate, VakhastFromCustomerDate, ReturnToCustomerDate, GChkdID, GCompanyID," +
                   "           GOperID, GCashID, GParID, GDarJarID, GAccountId, GSubDetailId_Par, GSubDetailId_Dar, ReturnFromCustomerDate, ReturnToCustomerTasvie" +
                   "   FROM DELETED" +
                   " END";
            ExecuteCommand(qery);

            // Keyed on GDaryaftID. Like the customer and sale factor triggers, this one copies the
            // DeletedBy and DeletedDate values already on the deleted row.
            qery = "ALTER TRIGGER [dbo].[tblDaryaft_D] ON [dbo].tblDaryaft " +
                   " AFTER DELETE " +
                   " AS " +
                   " BEGIN" +
                   "	DELETE FROM ArgessBkp.tblDaryaft WHERE GDaryaftID IN (SELECT GDaryaftID FROM DELETED) " +
                   "	INSERT INTO ArgessBkp.tblDaryaft(DaryaftID, RegDate, DaryaftNo, DaryaftDate, TotPrice, CashPrice, Description, FishPrice, FishNo, DaryaftKind, FinancialYear, CurrencyPriceNaghd," +
                   "           CurrencyRateNaghd, CurrencyPriceBank, CurrencyRateBank, AtfNo, GDaryaftID, GCompanyID, GCashID, GBankID, GCurrencyTypeIDNaghd, GCurrencyTypeIDBank," +
                   "           GSanadID, OtherGAccID, OtherGTafzilID, OtherGTafzilID5, OtherGTafzilID6, SentStatusCode, DeletedBy, DeletedDate) " +
                   "   SELECT DaryaftID, RegDate, DaryaftNo, DaryaftDate, TotPrice, CashPrice, Description, FishPrice, FishNo, DaryaftKind, FinancialYear, CurrencyPriceNaghd," +
                   "           CurrencyRateNaghd, CurrencyPriceBank, CurrencyRateBank, AtfNo, GDaryaftID, GCompanyID, GCashID, GBankID, GCurrencyTypeIDNaghd, GCurrencyTypeIDBank," +
                   "           GSanadID, OtherGAccID, OtherGTafzilID, OtherGTafzilID5, OtherGTafzilID6, SentStatusCode, DeletedBy, DeletedDate" +
                   "   FROM DELETED" +
                   " END";
            ExecuteCommand(qery);

            // Keyed on GOrderStockID. The list includes GSaleFactorMasterId and
            // CreateBySaleFactor, which are copied like the rest, with no special handling.
            qery = "ALTER TRIGGER [dbo].[tblOrderStock_D] ON [dbo].tblOrderStock " +
                   " AFTER DELETE " +
                   " AS " +
                   " BEGIN" +
                   "	DELETE FROM ArgessBkp.tblOrderStock WHERE GOrderStockID IN (SELECT GOrderStockID FROM DELETED) " +
                   "	INSERT INTO ArgessBkp.tblOrderStock(OrderStockID, OrderStockNo, OrderStockDate, OrderStockDesc, RegDate, FinancialYear, CreatedDate, LastUpdatedDate, OkDate," +
                   "           FinalStatusCode, OrderKindCode, GOrderStockID, GCompanyID, GTafzilID5, GTafzilID6, GTafzilID, GInvID, GSanadID, GBillStockId, GInvAccId, GInvTafzil4ID," +
                   "           GInvTafzil5ID, GInvTafzil6ID, GCreatedBy, GLastUpdatedBy, GOkBy, OrderStockDesc1, OrderStockDesc2, OrderStockDesc3, OrderStockDesc4, OrderStockDesc5," +
                   "           GReturnBuyAccID, SendSMSCheck, TahvilGirande, TahvilDahande, OrderStockTime, GOrderTransfersID, GPreFactorID, AtfNo, GSaleRequestID, SentStatusCode," +
                   "           GSaleFactorMasterId, CreateBySaleFactor, DeletedBy, DeletedDate) " +
                   "   SELECT OrderStockID, OrderStockNo, OrderStockDate, OrderStockDesc, RegDate, FinancialYear, CreatedDate, LastUpdatedDate, OkDate," +
                   "           FinalStatusCode, OrderKindCode, GOrderStockID, GCompanyID, GTafzilID5, GTafzilID6, GTafzilID, GInvID, GSanadID, GBillStockId, GInvAccId, GInvTafzil4ID," +
                   "           GInvTafzil5ID, GInvTafzil6ID, GCreatedBy, GLastUpdatedBy, GOkBy, OrderStockDesc1, OrderStockDesc2, OrderStockDesc3, OrderStockDesc4, OrderStockDesc5," +
                   "           GReturnBuyAccID, SendSMSCheck, TahvilGirande, TahvilDahande, OrderStockTime, GOrderTransfersID, GPreFactorID, AtfNo, GSaleRequestID, SentStatusCode," +
                   "           GSaleFactorMasterId, CreateBySaleFactor, DeletedBy, DeletedDate" +
                   "   FROM DELETED" +
                   " END";
            ExecuteCommand(qery);

            // Keyed on GOrderStockItemsID. Seventeen item columns are copied as they are,
            // including IsAward and the secondary unit quantity.
            qery = "ALTER TRIGGER [dbo].[tblOrderStockItems_D] ON [dbo].[tblOrderStockItems] " +
                   " AFTER DELETE " +
                   " AS " +
                   " BEGIN" +
                   "	DELETE FROM ArgessBkp.tblOrderStockItems WHERE GOrderStockItemsID IN (SELECT GOrderStockItemsID FROM DELETED) " +
                   "	INSERT INTO ArgessBkp.tblOrderStockItems(OrderStockItemsID, Quantityv1, UnitPrice, QualityCode, RadyabiNo, SefareshNo, GOrderStockItemsID," +
                   "           GCompanyID, GOrderStockID, GKalaID, GSubDetailID5, GSubDetailID6, GAccID, GKalaSecUnitID, SecUnitQuantity, GSubDetailID, IsAward) " +
                   "   SELECT OrderStockItemsID, Quantityv1, UnitPrice, QualityCode, RadyabiNo, SefareshNo, GOrderStockItemsID," +
                   "           GCompanyID, GOrderStockID, GKalaID, GSubDetailID5, GSubDetailID6, GAccID, GKalaSecUnitID, SecUnitQuantity, GSubDetailID, IsAward" +
                   "   FROM DELETED" +
                   " END";
            ExecuteCommand(qery);

            // Sets the backup copy of PeygiriNo to nvarchar(100) before the tblPardakht trigger
            // that writes into it is redefined. A value longer than the backup column would make
            // the INSERT inside the trigger fail, and an error raised in an AFTER trigger rolls
            // back the DELETE that fired it. For that reason this statement must stay ahead of the
            // trigger below.
            qery = "ALTER TABLE ArgessBkp.tblPardakht ALTER COLUMN PeygiriNo nvarchar(100)";
            ExecuteCommand(qery);
            // Copies PeygiriNo and pNO along with the payment totals and currency columns, keyed
            // on GPardakhtID. The layout matches the tblDaryaft trigger, with PardakhtKind,
            // BankPrice and the two number columns added.
            qery = "ALTER TRIGGER [dbo].[tblPardakht_D] ON [dbo].tblPardakht " +
                   " AFTER DELETE " +
                   " AS " +
                   " BEGIN" +
                   "	DELETE FROM ArgessBkp.tblPardakht WHERE GPardakhtID IN (SELECT GPardakhtID FROM DELETED) " +
                   "	INSERT INTO ArgessBkp.tblPardakht(PardakhtID, RegDate, PardakhtNo, PardakhtDate, TotPrice, CashPrice, Description, PardakhtKind, BankPrice, PeygiriNo, pNO, FinancialYear, CurrencyPriceNaghd," +
                   "           CurrencyRateNaghd, CurrencyPriceBank, CurrencyRateBank, AtfNo, GPardakhtID, GCompanyID, GCashID, GBankID, GCurrencyTypeIDNaghd, GCurrencyTypeIDBank," +
                   "           GSanadID, OtherGAccID, OtherGTafzilID, OtherGTafzilID5, OtherGTafzilID6, SentStatusCode, DeletedBy, DeletedDate) " +
                   "   SELECT PardakhtID, RegDate, PardakhtNo, PardakhtDate, TotPrice, CashPrice, Description, PardakhtKind, BankPrice, PeygiriNo, pNO, FinancialYear, CurrencyPriceNaghd," +
                   "           CurrencyRateNaghd, CurrencyPriceBank, CurrencyRateBank, AtfNo, GPardakhtID, GCompanyID, GCashID, GBankID, GCurrencyTypeIDNaghd, GCurrencyTypeIDBank," +
                   "           GSanadID, OtherGAccID, OtherGTafzilID, OtherGTafzilID5, OtherGTafzilID6, SentStatusCode, DeletedBy, DeletedDate" +
                   "   FROM DELETED" +
                   " END";
            ExecuteCommand(qery);

            // Keyed on GReceiptStockID. The list carries GPardakhtID and GOrderStockID, so a
            // backed-up receipt keeps its links to a payment and an order.
            qery = "ALTER TRIGGER [dbo].[tblReceiptStock_D] ON [dbo].tblReceiptStock " +
                   " AFTER DELETE " +
                   " AS " +
                   " BEGIN" +
                   "	DELETE FROM ArgessBkp.tblReceiptStock WHERE GReceiptStockID IN (SELECT GReceiptStockID FROM DELETED) " +
                   "	INSERT INTO ArgessBkp.tblReceiptStock(ReceiptStockID, ReceiptStockNo, ReceiptStockDate, ReceiptStockDesc, RegDate, FinancialYear, CreatedDate, LastUpdatedDate, OkDate, FinalStatusCode, AtfNo," +
                   "           OtherCost, Discount, ReciveKindCode, Tax, GReceiptStockID, GCompanyID, GInvID, GCustID, GCreatedBy, GLastUpdatedBy, GOkBy, GFinalStatusCode, GTransferId," +
                   "           GMoinId, GTafzil5Id, GTafzil6Id, GAccId, GInvTafzilId, GInvTafzilId5, GInvTafzilId6, GBillStockID, GReciveKindCode, GSanadID, ReceiptStockDesc1," +
                   "           ReceiptStockDesc2, ReceiptStockDesc3, ReceiptStockDesc4, ReceiptStockDesc5, TahvilGirande, TahvilDahande, ReceiptStockTime, GCurrencyTypeID," +
                   "           CurrencyRate, GOrderStockID, IsLegal, MashmolKindCode, SentStatusCode, GPardakhtID, DeletedBy, DeletedDate) " +
                   "   SELECT ReceiptStockID, ReceiptStockNo, ReceiptStockDate, ReceiptStockDesc, RegDate, FinancialYear, CreatedDate, LastUpdatedDate, OkDate, FinalStatusCode, AtfNo," +
                   "           OtherCost, Discount, ReciveKindCode, Tax, GReceiptStockID, GCompanyID, GInvID, GCustID, GCreatedBy, GLastUpdatedBy, GOkBy, GFinalStatusCode, GTransferId," +
                   "           GMoinId, GTafzil5Id, GTafzil6Id, GAccId, GInvTafzilId, GInvTafzilId5, GInvTafzilId6, GBillStockID, GReciveKindCode, GSanadID, ReceiptStockDesc1," +
                   "           ReceiptStockDesc2, ReceiptStockDesc3, ReceiptStockDesc4, ReceiptStockDesc5, TahvilGirande, TahvilDahande, ReceiptStockTime, GCurrencyTypeID," +
                   "           CurrencyRate, GOrderStockID, IsLegal, MashmolKindCode, SentStatusCode, GPardakhtID, DeletedBy, DeletedDate" +
                   "   FROM DELETED" +
                   " END";
            ExecuteCommand(qery);

            // Keyed on GReceiptStockItemID. VAT, discount and currency price columns are copied as
            // they are, with no recalculation.
            qery = "ALTER TRIGGER [dbo].[tblReceiptStockItem_D] ON [dbo].tblReceiptStockItem " +
                   " AFTER DELETE " +
                   " AS " +
                   " BEGIN" +
                   "	DELETE FROM ArgessBkp.tblReceiptStockItem WHERE GReceiptStockItemID IN (SELECT GReceiptStockItemID FROM DELETED) " +
                   "	INSERT INTO ArgessBkp.tblReceiptStockItem(ReceiptStockItemID, QualityCode, Quantityv1, UnitPrice, OtherCost, RadyabiNo, SefareshNo, GReceiptStockItemID, GCompanyID, GReceiptStockID, GKalaID," +
                   "           GKalaSecUnitID, SecUnitQuantity, VATPrice, Descript, DiscountPercent, DiscountPrice, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, IsAward, CurrencyPrice, GInvId) " +
                   "   SELECT ReceiptStockItemID, QualityCode, Quantityv1, UnitPrice, OtherCost, RadyabiNo, SefareshNo, GReceiptStockItemID, GCompanyID, GReceiptStockID, GKalaID," +
                   "           GKalaSecUnitID, SecUnitQuantity, VATPrice, Descript, DiscountPercent, DiscountPrice, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, IsAward, CurrencyPrice, GInvId" +
                   "   FROM DELETED" +
                   " END";
            ExecuteCommand(qery);

            // Keyed on GSanadID. CreatedBy, LastUpdatedBy and OkBy are copied here in their plain
            // form, while some other tables above use G-prefixed creator columns.
            qery = "ALTER TRIGGER [dbo].[tblSanad_D] ON [dbo].tblSanad " +
                   " AFTER DELETE " +
                   " AS " +
                   " BEGIN" +
                   "	DELETE FROM ArgessBkp.tblSanad WHERE GSanadID IN (SELECT GSanadID FROM DELETED) " +
                   "	INSERT INTO ArgessBkp.tblSanad(SanadID, SanadNo, SanadDate, SanadDesc, OperKind, OperID, Status, CreatedDate, LastUpdatedDate, OkDate, FinancialYear, CompanyYearID, ZamimeCount," +
                   "           GOperID, GSanadID, GCompanyID, CreatedBy, LastUpdatedBy, OkBy, SanadMosalsal, DeletedBy, DeletedDate) " +
                   "   SELECT SanadID, SanadNo, SanadDate, SanadDesc, OperKind, OperID, Status, CreatedDate, LastUpdatedDate, OkDate, FinancialYear, CompanyYearID, ZamimeCount," +
                   "           GOperID, GSanadID, GCompanyID, CreatedBy, LastUpdatedBy, OkBy, SanadMosalsal, DeletedBy, DeletedDate" +
                   "   FROM DELETED" +
                   " END";
            ExecuteCommand(qery);

            // Keyed on GSanadradID. GGSanadradID is a separate column and is simply copied. Only
            // GSanadradID decides which old backup row is replaced.
            qery = "ALTER TRIGGER [dbo].[tblSanadrad_D] ON [dbo].tblSanadrad " +
                   " AFTER DELETE " +
                   " AS " +
                   " BEGIN" +
                   "	DELETE FROM ArgessBkp.tblSanadrad WHERE GSanadradID IN (SELECT GSanadradID FROM DELETED) " +
                   "	INSERT INTO ArgessBkp.tblSanadrad(SanadradID, Debit, Credit, AccKind, SerialId, Description, CurrencyPrice, CurrencyRate, GSanadradID, GCompanyID, GGSanadradID, GAccID, GSanadID," +
                   "           GSubDetailID, GSubDetailID5, GSubDetailID6, GCurrencyTypeID, GSerialId, GSubDetailIDVAT, VATKind, MashmolKind, CreatedBy, CreatedDate, ArticleTypeCode) " +
                   "   SELECT SanadradID, Debit, Credit, AccKind, SerialId, Description, CurrencyPrice, CurrencyRate, GSanadradID, GCompanyID, GGSanadradID, GAccID, GSanadID," +
                   "           GSubDetailID, GSubDetailID5, GSubDetailID6, GCurrencyTypeID, GSerialId, GSubDetailIDVAT, VATKind, MashmolKind, CreatedBy, CreatedDate, ArticleTypeCode" +
                   "   FROM DELETED" +
                   " END";
            // This is the last statement: once the tblSanadrad trigger is redefined, the method
            // ends with no further check or result.
            ExecuteCommand(qery);
        }
    }
}
