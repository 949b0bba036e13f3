/*
 * Sends a fixed series of SQL Server statements, one at a time, through ExecuteCommand to redefine
 * AFTER DELETE triggers on dbo tables so that each one copies removed rows into a same-named table
 * under the ArgessBkp schema. Every trigger follows one pattern. It first deletes the backup rows
 * whose key appears in DELETED, then inserts the DELETED rows, using an INSERT column list paired
 * by position with a SELECT list. The statements share only the method's Query variable. One step
 * depends on order: the ArgessBkp.tblPardakht column change runs before that table's trigger is
 * altered.
 */

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region FIX database triggers to use ArgessBkp schema
        /// <summary>
        /// Sends each statement as its own command because SQL Server requires ALTER TRIGGER to be
        /// the only statement in its batch, so the triggers cannot be joined into one string. ALTER
        /// TRIGGER only replaces an existing trigger and raises an error if the named trigger is
        /// absent. Each ALTER sets a whole definition, so running the method twice leaves the same
        /// triggers and the same column type as running it once.
        /// </summary>
        void Alter_Trigger_Delete()
        {
            // In this SELECT, the literal 0 takes the place of SubDetailID, ProvinceID, CityID,
            // CrmIndustryID, KnowModeID and CampainID, while their G-prefixed partners are copied
            // from the row. For example, a deleted customer with CityID 12 is stored in the backup
            // with CityID 0 and its original GCityID.
            string Query = @"ALTER TRIGGER [dbo].[tblCustomer_D] ON [dbo].[tblCustomer]
AFTER DELETE
AS
BEGIN
	DELETE FROM ArgessBkp.[tblCustomer] WHERE GCustomerID IN (SELECT GCustomerID FROM DELETED)
	INSERT INTO ArgessBkp.[tblCustomer] (CustomerID, CustNo, CustName, Address, Phone, Mobile, FaxNo, SubDetailID, Status, SaleStatus, EshterakNo, Credit, CompanyName, EconomNo, RegistNo,
        PostCode, ProvinceID, CityID, Email, WebSite, CustDesc, CityTelCode, CreditChkd, Semat, UserCount, CallStatus, Ranking, CallWithEmailSend, CallWithTel,
        CallWithFax, CallWithLetter, CrmIndustryID, CustTypeCode, CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate, KnowModeID, CampainID, uID, GCampainID,
        GKnowModeID, GCrmIndustryID, GProvinceID, GCityID, GSubDetailID, GCustomerID, GCompanyID, NationalID, GEshterakTypeID, PreName, GRouteID,
        GAreaGeoghrafiID, BirthDate, SentStatusCode, RegisterDate, VisitPriod, DeletedBy, DeletedDate)
    SELECT CustomerID, CustNo, CustName, Address, Phone, Mobile, FaxNo, 0, Status, SaleStatus, EshterakNo, Credit, CompanyName, EconomNo, RegistNo,
           PostCode, 0, 0, Email, WebSite, CustDesc, CityTelCode, CreditChkd, Semat, UserCount, CallStatus, Ranking, CallWithEmailSend, CallWithTel,
           CallWithFax, CallWithLetter, 0, CustTypeCode, CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate, 0, 0, uID, GCampainID,
           GKnowModeID, GCrmIndustryID, GProvinceID, GCityID, GSubDetailID, GCustomerID, GCompanyID, NationalID, GEshterakTypeID, PreName, GRouteID,
           GAreaGeoghrafiID, BirthDate, SentStatusCode, RegisterDate, VisitPriod, DeletedBy, DeletedDate
    FROM DELETED
END";
            // DELETED holds every row removed by the statement that fired the trigger, so one
            // multi-row delete is handled in a single pass. A DELETE that matches no rows still
            // fires the trigger, and both inner statements then change nothing.
            ExecuteCommand(Query);

            // Existing backups are removed first so that each key keeps one copy. If a row with
            // GDaryaftDetailID k was backed up earlier and is deleted again, the first statement
            // drops the old copy and the second stores the current values. The backup then holds
            // one row for k, as long as DELETED carries k once.
            Query = @"ALTER TRIGGER [dbo].[DaryaftDetail_D] ON [dbo].[DaryaftDetail]
AFTER DELETE
AS
BEGIN
	DELETE FROM ArgessBkp.[DaryaftDetail] WHERE GDaryaftDetailID IN (SELECT GDaryaftDetailID FROM DELETED)
	INSERT INTO ArgessBkp.[DaryaftDetail] (DaryaftDetailID, Price, CurrencyPrice, CurrencyRate, pDescription, GDaryaftDetailID, GCompanyID, GDaryaftID, GAccID, GTafzilID, GTafzilID5, GTafzilID6, GCurrencyTypeID)
    SELECT DaryaftDetailID, Price, CurrencyPrice, CurrencyRate, pDescription, GDaryaftDetailID, GCompanyID, GDaryaftID, GAccID, GTafzilID, GTafzilID5, GTafzilID6, GCurrencyTypeID
    FROM DELETED
END";
            // An error raised inside an AFTER trigger rolls back the DELETE that fired it. A
            // column named in the INSERT or SELECT that the tables lack would therefore block
            // deletes on the source table, not just the backup.
            ExecuteCommand(Query);

            // This table is keyed on GId rather than a name-prefixed G column. The same GId drives
            // both the removal of old copies and the new insert. Column names such as
            // RecieptStockId must be spelled exactly as the tables define them.
            Query = @"ALTER TRIGGER [dbo].[OtherCostStock_D] ON [dbo].[OtherCostStock]
AFTER DELETE
AS
BEGIN
	DELETE FROM ArgessBkp.[OtherCostStock] WHERE GId IN (SELECT GId FROM DELETED)
	INSERT INTO ArgessBkp.[OtherCostStock](Id, RecieptStockId, MoinId, TafzilId, Tafzil5Id, Tafzil6Id, Description, Price, OtherCostTypeCode, GId, GCompanyID, GRecieptStockId, GMoinId, GTafzilId, GTafzil5Id,
           GTafzil6Id, GOtherCostStockTypeID, PardakhtTypeCode, GCurrencyTypeID, CurrencyPrice, CurrencyRate)
    SELECT Id, RecieptStockId, MoinId, TafzilId, Tafzil5Id, Tafzil6Id, Description, Price, OtherCostTypeCode, GId, GCompanyID, GRecieptStockId, GMoinId, GTafzilId, GTafzil5Id,
           GTafzil6Id, GOtherCostStockTypeID, PardakhtTypeCode, GCurrencyTypeID, CurrencyPrice, CurrencyRate
    FROM DELETED
END";
            // Each call replaces only the trigger it names. The triggers are independent, so this
            // statement can be moved without affecting the ones around it.
            ExecuteCommand(Query);

            // Its list ends with ArticleTypeCode, which the DaryaftDetail list does not have. Each
            // trigger's lists are kept separately and must follow their own table's columns.
            Query = @"ALTER TRIGGER [dbo].[PardakhtDetail_D] ON [dbo].[PardakhtDetail]
AFTER DELETE
AS
BEGIN
	DELETE FROM ArgessBkp.PardakhtDetail WHERE GPardakhtDetailID IN (SELECT GPardakhtDetailID FROM DELETED)
	INSERT INTO ArgessBkp.PardakhtDetail(PardakhtDetailID, Price, CurrencyPrice, CurrencyRate, pDescription, GPardakhtDetailID, GCompanyID, GPardakhtID, GAccID, GTafzilID, GTafzilID5, GTafzilID6, GCurrencyTypeID, ArticleTypeCode)
    SELECT PardakhtDetailID, Price, CurrencyPrice, CurrencyRate, pDescription, GPardakhtDetailID, GCompanyID, GPardakhtID, GAccID, GTafzilID, GTafzilID5, GTafzilID6, GCurrencyTypeID, ArticleTypeCode
    FROM DELETED
END";
            // A statement that deletes rows from several source tables fires each table's trigger
            // separately. Nothing here copies rows from one backup table to another.
            ExecuteCommand(Query);

            // The INSERT list starts with GSaleFactorDetailID, not the plain ID. This works
            // because SQL Server pairs INSERT and SELECT columns by position, not by name or by
            // the backup table's column order. Any column added must go into both lists at the
            // same position.
            Query = @"ALTER TRIGGER [dbo].[SaleFactorDetail_D] ON [dbo].SaleFactorDetail
AFTER DELETE
AS
BEGIN
	DELETE FROM ArgessBkp.SaleFactorDetail WHERE GSaleFactorDetailID IN (SELECT GSaleFactorDetailID FROM DELETED)
	INSERT INTO ArgessBkp.SaleFactorDetail (GSaleFactorDetailID, SaleFactorDetailID, Quantity, UnitPrice, SecUnitQuantity, SecUnitPrice, OtherCost, Discount, DaryaftKindCode, OtherCostPrice,
            OtherCost_Koli, Discount_Koli, GCompanyID, SefareshNo, RadyabiNo, GSaleFactorMasterID, GKalaID, GKalaSecUnitID, KalaNo, AutoAssembly, Descript, SaleType, GAwardKalaID, AwardAmount,
            CanChangeUnitPrice, CurrencyPrice, OFFPercent, OrginalUnitPrice, GInvId, GOrderStockID)
    SELECT GSaleFactorDetailID, SaleFactorDetailID, Quantity, UnitPrice, SecUnitQuantity, SecUnitPrice, OtherCost, Discount, DaryaftKindCode, OtherCostPrice,
            OtherCost_Koli, Discount_Koli, GCompanyID, SefareshNo, RadyabiNo, GSaleFactorMasterID, GKalaID, GKalaSecUnitID, KalaNo, AutoAssembly, Descript, SaleType, GAwardKalaID, AwardAmount,
            CanChangeUnitPrice, CurrencyPrice, OFFPercent, OrginalUnitPrice, GInvId, GOrderStockID
    FROM DELETED
END";
            // The key used for removal, GSaleFactorDetailID, is also the first inserted column, so
            // the WHERE and the copy stay on the same identifier.
            ExecuteCommand(Query);

            // The WHERE clause and the inserted key both use GSaleFactorDetailElementID. Changing
            // one without the other would leave stale copies beside new ones.
            Query = @"ALTER TRIGGER [dbo].[SaleFactorDetailElement_D] ON [dbo].SaleFactorDetailElement
AFTER DELETE
AS
BEGIN
	DELETE FROM ArgessBkp.SaleFactorDetailElement WHERE GSaleFactorDetailElementID IN (SELECT GSaleFactorDetailElementID FROM DELETED)
	INSERT INTO ArgessBkp.SaleFactorDetailElement(SaleFactorDetailElementID, SaleFactorDetailID, SaleFactorID, ElementID, CalcKindCode, ElementPercent, ElementPrice, GSaleFactorDetailElementID, GCompanyID,
            GSaleFactorDetailID, GSaleFactorID, GElementID)
    SELECT SaleFactorDetailElementID, SaleFactorDetailID, SaleFactorID, ElementID, CalcKindCode, ElementPercent, ElementPrice, GSaleFactorDetailElementID, GCompanyID,
            GSaleFactorDetailID, GSaleFactorID, GElementID
    FROM DELETED
END";
            // If the INSERT list and the SELECT list differ in length, SQL Server rejects the
            // INSERT and the trigger's error rolls back the delete.
            ExecuteCommand(Query);

            // This trigger follows the same delete-then-insert shape with a short list. Old copies
            // are matched on GSaleFactorElementID.
            Query = @"ALTER TRIGGER [dbo].[SaleFactorElement_D] ON [dbo].SaleFactorElement
AFTER DELETE
AS
BEGIN
	DELETE FROM ArgessBkp.SaleFactorElement WHERE GSaleFactorElementID IN (SELECT GSaleFactorElementID FROM DELETED)
	INSERT INTO ArgessBkp.SaleFactorElement(SaleFactorElementID, SaleFactorMasterID, SaleElementID, ElementPrice, ElementPercent, GSaleFactorElementID, GCompanyID, GSaleFactorMasterID, GSaleElementID)
    SELECT SaleFactorElementID, SaleFactorMasterID, SaleElementID, ElementPrice, ElementPercent, GSaleFactorElementID, GCompanyID, GSaleFactorMasterID, GSaleElementID
    FROM DELETED
END";
            // Each ExecuteCommand call is made without checking a result, so a later statement
            // runs only if ExecuteCommand returns normally.
            ExecuteCommand(Query);

            // This is the longest column list in the method. It copies every listed column,
            // including the descriptive text fields and the DeletedBy and DeletedDate values.
            // Because the values come from DELETED, the backup holds whatever those columns
            // contained before the delete. The trigger itself never sets them.
            Query = @"ALTER TRIGGER [dbo].[SaleFactorMaster_D] ON [dbo].SaleFactorMaster
AFTER DELETE
AS
BEGIN
	DELETE FROM ArgessBkp.SaleFactorMaster WHERE GSaleFactorMasterID IN (SELECT GSaleFactorMasterID FROM DELETED)
	INSERT INTO ArgessBkp.SaleFactorMaster(SaleFactorMasterID, SaleFactorNo, SaleFactorDate, ReceiptTypeCode, SaleFactorStatusCode, TypeSaleCode, TransferLocationCode, MabnaKind, AccYear,
            SaleFactorDesc, CreditDuration, Kosor, DaryaftKindCode, AtfNo, IsPersonal, GSaleFactorMasterID, GCompanyID, Discount, PercentDiscount, GBranchID,
            GCustomerID, GInvID, GCreatedBy, GLastUpdatedBy, GOkBy, GSubDetailID4, GSubDetailID5, GMabnaOperID, GOrderStockID, GDaryaftID, GSanadID,
            GMDaryaftAccID, GMPorsantAccID, CreatedDate, LastUpdatedDate, OkDate, GEbtalSanadID, SaleFactorDescript1, GVisitorID, SaleFactorDescript2,
            SaleFactorDescript3, SaleFactorDescript4, SaleFactorDescript5, ShowCustomerDebit, GReceiptTypeID, IsLegal, LegalNo, SendWaysCode, GTahvilGirandeID,
            GCurrencyTypeID, CurrencyRate, NeedToEdit, SentStatusCode, MashmolKindCode, SaleFactorTime, GDistributorID, DebitTafzilID5, DebitTafzilID6, CreditTafzilID5,
            CreditTafzilID6, DeletedBy, DeletedDate, DestinationCountry, MoameleCountry, NamayandeEzhar, ErsalBarCount, HamlType, GomrokIn, GomrokOut,
            TahvilSharayet, ArzType, MiladiDate, EzharnameSerial, PishDaryaftPrice, GPishDaryaftAccId, GPishDaryaftTafzilId, GPishDaryaftTafzilId5, GPishDaryaftTafzilId6)
    SELECT SaleFactorMasterID, SaleFactorNo, SaleFactorDate, ReceiptTypeCode, SaleFactorStatusCode, TypeSaleCode, TransferLocationCode, MabnaKind, AccYear,
            SaleFactorDesc, CreditDuration, Kosor, DaryaftKindCode, AtfNo, IsPersonal, GSaleFactorMasterID, GCompanyID, Discount, PercentDiscount, GBranchID,
            GCustomerID, GInvID, GCreatedBy, GLastUpdatedBy, GOkBy, GSubDetailID4, GSubDetailID5, GMabnaOperID, GOrderStockID, GDaryaftID, GSanadID,
            GMDaryaftAccID, GMPorsantAccID, CreatedDate, LastUpdatedDate, OkDate, GEbtalSanadID, SaleFactorDescript1, GVisitorID, SaleFactorDescript2,
            SaleFactorDescript3, SaleFactorDescript4, SaleFactorDescript5, ShowCustomerDebit, GReceiptTypeID, IsLegal, LegalNo, SendWaysCode, GTahvilGirandeID,
            GCurrencyTypeID, CurrencyRate, NeedToEdit, SentStatusCode, MashmolKindCode, SaleFactorTime, GDistributorID, DebitTafzilID5, DebitTafzilID6, CreditTafzilID5,
            CreditTafzilID6, DeletedBy, DeletedDate, DestinationCountry, MoameleCountry, NamayandeEzhar, ErsalBarCount, HamlType, GomrokIn, GomrokOut,
            TahvilSharayet, ArzType, MiladiDate, EzharnameSerial, PishDaryaftPrice, GPishDaryaftAccId, GPishDaryaftTafzilId, GPishDaryaftTafzilId5, GPishDaryaftTafzilId6
    FROM DELETED
END";
            // The two long lists must keep the same count and order, or values land in the wrong
            // backup columns whenever their types allow it.
            ExecuteCommand(Query);

            // Old copies are matched on the G key, and the row's own SaleFactorToVisitorId and
            // PorsantPrice are copied as they were.
            Query = @"ALTER TRIGGER [dbo].[SaleFactorToVisitor_D] ON [dbo].SaleFactorToVisitor
AFTER DELETE
AS
BEGIN
	DELETE FROM ArgessBkp.SaleFactorToVisitor WHERE GSaleFactorToVisitorID IN (SELECT GSaleFactorToVisitorID FROM DELETED)
	INSERT INTO ArgessBkp.SaleFactorToVisitor(SaleFactorToVisitorId, VisitorID, SaleFactorId, Porsant, IsTafzil5, SaleReturn, GSaleFactorToVisitorId, GCompanyID, GVisitorID, GSaleFactorId, PorsantPrice)
    SELECT SaleFactorToVisitorId, VisitorID, SaleFactorId, Porsant, IsTafzil5, SaleReturn, GSaleFactorToVisitorId, GCompanyID, GVisitorID, GSaleFactorId, PorsantPrice
    FROM DELETED
END";
            // Every trigger ends at END with no further statements, so the command sent is exactly
            // one ALTER TRIGGER batch.
            ExecuteCommand(Query);

            // This trigger copies all the date columns that DELETED held, including null ones,
            // without change. GChkdID decides which earlier backup rows are replaced.
            Query = @"ALTER TRIGGER [dbo].[tblChkd_D] ON [dbo].[tblChkd]
AFTER DELETE
AS
BEGIN
	DELETE FROM ArgessBkp.tblChkd WHERE GChkdID IN (SELECT GChkdID FROM DELETED)
	INSERT INTO ArgessBkp.tblChkd(ChkdID, CheckNo, SarDate, CheckPrice, CheckFor, CheckSubject, DaryaftDate, OperKind, CheckStatus, HesabNo, BranchName,
            DarJarDate, BackNumber, VosolDate, NaghdDate, VakhastFromBankDate, VakhastFromCustomerDate, ReturnToCustomerDate, GChkdID, GCompanyID,
            GOperID, GCashID, GParID, GDarJarID, GAccountId, GSubDetailId_Par, GSubDetailId_Dar, ReturnFromCustomerDate, ReturnToCustomerTasvie)
    SELECT ChkdID, CheckNo, SarDate, CheckPrice, CheckFor, CheckSubject, DaryaftDate, OperKind, CheckStatus, HesabNo, BranchName,
            DarJarDate, BackNumber, VosolDate, NaghdDate, VakhastFromBankDate, VakhastFromCustomerDate, ReturnToCustomerDate, GChkdID, GCompanyID,
            GOperID, GCashID, GParID, GDarJarID, GAccountId, GSubDetailId_Par, GSubDetailId_Dar, ReturnFromCustomerDate, ReturnToCustomerTasvie
    FROM DELETED
END";
            // No ordering exists between this trigger and the others. Each one can be altered
            // whether or not the earlier calls changed anything.
            ExecuteCommand(Query);

            // DeletedBy and DeletedDate are copied from the removed row, so they hold only what
            // those columns contained before the delete.
            Query = @"ALTER TRIGGER [dbo].[tblDaryaft_D] ON [dbo].tblDaryaft
AFTER DELETE
AS
BEGIN
	DELETE FROM ArgessBkp.tblDaryaft WHERE GDaryaftID IN (SELECT GDaryaftID FROM DELETED)
	INSERT INTO ArgessBkp.tblDaryaft(DaryaftID, RegDate, DaryaftNo, DaryaftDate, TotPrice, CashPrice, Description, FishPrice, FishNo, DaryaftKind, FinancialYear, CurrencyPriceNaghd,
            CurrencyRateNaghd, CurrencyPriceBank, CurrencyRateBank, AtfNo, GDaryaftID, GCompanyID, GCashID, GBankID, GCurrencyTypeIDNaghd, GCurrencyTypeIDBank,
            GSanadID, OtherGAccID, OtherGTafzilID, OtherGTafzilID5, OtherGTafzilID6, SentStatusCode, DeletedBy, DeletedDate)
    SELECT DaryaftID, RegDate, DaryaftNo, DaryaftDate, TotPrice, CashPrice, Description, FishPrice, FishNo, DaryaftKind, FinancialYear, CurrencyPriceNaghd,
            CurrencyRateNaghd, CurrencyPriceBank, CurrencyRateBank, AtfNo, GDaryaftID, GCompanyID, GCashID, GBankID, GCurrencyTypeIDNaghd, GCurrencyTypeIDBank,
            GSanadID, OtherGAccID, OtherGTafzilID, OtherGTafzilID5, OtherGTafzilID6, SentStatusCode, DeletedBy, DeletedDate
    FROM DELETED
END";
            // After this call, deleting rows from the source table replaces any backup rows that
            // share their GDaryaftID.
            ExecuteCommand(Query);

            // The removal and the copy are both keyed on GOrderStockID. The list includes
            // GSaleFactorMasterId and CreateBySaleFactor, which are copied as plain values.
            Query = @"ALTER TRIGGER [dbo].[tblOrderStock_D] ON [dbo].tblOrderStock
AFTER DELETE
AS
BEGIN
	DELETE FROM ArgessBkp.tblOrderStock WHERE GOrderStockID IN (SELECT GOrderStockID FROM DELETED)
	INSERT INTO ArgessBkp.tblOrderStock(OrderStockID, OrderStockNo, OrderStockDate, OrderStockDesc, RegDate, FinancialYear, CreatedDate, LastUpdatedDate, OkDate,
            FinalStatusCode, OrderKindCode, GOrderStockID, GCompanyID, GTafzilID5, GTafzilID6, GTafzilID, GInvID, GSanadID, GBillStockId, GInvAccId, GInvTafzil4ID,
            GInvTafzil5ID, GInvTafzil6ID, GCreatedBy, GLastUpdatedBy, GOkBy, OrderStockDesc1, OrderStockDesc2, OrderStockDesc3, OrderStockDesc4, OrderStockDesc5,
            GReturnBuyAccID, SendSMSCheck, TahvilGirande, TahvilDahande, OrderStockTime, GOrderTransfersID, GPreFactorID, AtfNo, GSaleRequestID, SentStatusCode,
            GSaleFactorMasterId, CreateBySaleFactor, DeletedBy, DeletedDate)
    SELECT OrderStockID, OrderStockNo, OrderStockDate, OrderStockDesc, RegDate, FinancialYear, CreatedDate, LastUpdatedDate, OkDate,
            FinalStatusCode, OrderKindCode, GOrderStockID, GCompanyID, GTafzilID5, GTafzilID6, GTafzilID, GInvID, GSanadID, GBillStockId, GInvAccId, GInvTafzil4ID,
            GInvTafzil5ID, GInvTafzil6ID, GCreatedBy, GLastUpdatedBy, GOkBy, OrderStockDesc1, OrderStockDesc2, OrderStockDesc3, OrderStockDesc4, OrderStockDesc5,
            GReturnBuyAccID, SendSMSCheck, TahvilGirande, TahvilDahande, OrderStockTime, GOrderTransfersID, GPreFactorID, AtfNo, GSaleRequestID, SentStatusCode,
            GSaleFactorMasterId, CreateBySaleFactor, DeletedBy, DeletedDate
    FROM DELETED
END";
            // Each trigger body runs inside the deleting statement's transaction, so its backup
            // rows commit or roll back with that delete.
            ExecuteCommand(Query);

            // Item rows are matched on GOrderStockItemsID, independently of the trigger on
            // tblOrderStock. Deleting items alone still backs them up.
            Query = @"ALTER TRIGGER [dbo].[tblOrderStockItems_D] ON [dbo].[tblOrderStockItems]
AFTER DELETE
AS
BEGIN
	DELETE FROM ArgessBkp.tblOrderStockItems WHERE GOrderStockItemsID IN (SELECT GOrderStockItemsID FROM DELETED)
	INSERT INTO ArgessBkp.tblOrderStockItems(OrderStockItemsID, Quantityv1, UnitPrice, QualityCode, RadyabiNo, SefareshNo, GOrderStockItemsID,
            GCompanyID, GOrderStockID, GKalaID, GSubDetailID5, GSubDetailID6, GAccID, GKalaSecUnitID, SecUnitQuantity, GSubDetailID, IsAward)
    SELECT OrderStockItemsID, Quantityv1, UnitPrice, QualityCode, RadyabiNo, SefareshNo, GOrderStockItemsID,
            GCompanyID, GOrderStockID, GKalaID, GSubDetailID5, GSubDetailID6, GAccID, GKalaSecUnitID, SecUnitQuantity, GSubDetailID, IsAward
    FROM DELETED
END";
            // The column change on the next statement targets a backup table directly, unlike the
            // trigger definitions.
            ExecuteCommand(Query);

            // Sets the backup PeygiriNo column to nvarchar(100) before the tblPardakht trigger is
            // altered, so copied values up to 100 characters fit. Since no NULL or NOT NULL is
            // given, SQL Server applies the session's default nullability to the column. The
            // statement fails if existing data cannot convert.
            Query = @"ALTER TABLE ArgessBkp.tblPardakht ALTER COLUMN PeygiriNo nvarchar(100)";
            // This must run before the following trigger, whose INSERT writes PeygiriNo into this
            // column.
            ExecuteCommand(Query);

            // This trigger copies PeygiriNo into the column changed above. A value longer than the
            // backup column allows would raise a truncation error under default settings and roll
            // back the delete.
            Query = @"ALTER TRIGGER [dbo].[tblPardakht_D] ON [dbo].tblPardakht
AFTER DELETE
AS
BEGIN
	DELETE FROM ArgessBkp.tblPardakht WHERE GPardakhtID IN (SELECT GPardakhtID FROM DELETED)
	INSERT INTO ArgessBkp.tblPardakht(PardakhtID, RegDate, PardakhtNo, PardakhtDate, TotPrice, CashPrice, Description, PardakhtKind, BankPrice, PeygiriNo, pNO, FinancialYear, CurrencyPriceNaghd,
            CurrencyRateNaghd, CurrencyPriceBank, CurrencyRateBank, AtfNo, GPardakhtID, GCompanyID, GCashID, GBankID, GCurrencyTypeIDNaghd, GCurrencyTypeIDBank,
            GSanadID, OtherGAccID, OtherGTafzilID, OtherGTafzilID5, OtherGTafzilID6, SentStatusCode, DeletedBy, DeletedDate)
    SELECT PardakhtID, RegDate, PardakhtNo, PardakhtDate, TotPrice, CashPrice, Description, PardakhtKind, BankPrice, PeygiriNo, pNO, FinancialYear, CurrencyPriceNaghd,
            CurrencyRateNaghd, CurrencyPriceBank, CurrencyRateBank, AtfNo, GPardakhtID, GCompanyID, GCashID, GBankID, GCurrencyTypeIDNaghd, GCurrencyTypeIDBank,
            GSanadID, OtherGAccID, OtherGTafzilID, OtherGTafzilID5, OtherGTafzilID6, SentStatusCode, DeletedBy, DeletedDate
    FROM DELETED
END";
            // From here on, the remaining triggers follow the same pattern and do not depend on
            // the column change.
            ExecuteCommand(Query);

            // The list includes GPardakhtID and GOrderStockID, which are copied as plain values.
            // Removal is keyed only on GReceiptStockID.
            Query = @"ALTER TRIGGER [dbo].[tblReceiptStock_D] ON [dbo].tblReceiptStock
AFTER DELETE
AS
BEGIN
	DELETE FROM ArgessBkp.tblReceiptStock WHERE GReceiptStockID IN (SELECT GReceiptStockID FROM DELETED)
	INSERT INTO ArgessBkp.tblReceiptStock(ReceiptStockID, ReceiptStockNo, ReceiptStockDate, ReceiptStockDesc, RegDate, FinancialYear, CreatedDate, LastUpdatedDate, OkDate, FinalStatusCode, AtfNo,
            OtherCost, Discount, ReciveKindCode, Tax, GReceiptStockID, GCompanyID, GInvID, GCustID, GCreatedBy, GLastUpdatedBy, GOkBy, GFinalStatusCode, GTransferId,
            GMoinId, GTafzil5Id, GTafzil6Id, GAccId, GInvTafzilId, GInvTafzilId5, GInvTafzilId6, GBillStockID, GReciveKindCode, GSanadID, ReceiptStockDesc1,
            ReceiptStockDesc2, ReceiptStockDesc3, ReceiptStockDesc4, ReceiptStockDesc5, TahvilGirande, TahvilDahande, ReceiptStockTime, GCurrencyTypeID,
            CurrencyRate, GOrderStockID, IsLegal, MashmolKindCode, SentStatusCode, GPardakhtID, DeletedBy, DeletedDate)
    SELECT ReceiptStockID, ReceiptStockNo, ReceiptStockDate, ReceiptStockDesc, RegDate, FinancialYear, CreatedDate, LastUpdatedDate, OkDate, FinalStatusCode, AtfNo,
            OtherCost, Discount, ReciveKindCode, Tax, GReceiptStockID, GCompanyID, GInvID, GCustID, GCreatedBy, GLastUpdatedBy, GOkBy, GFinalStatusCode, GTransferId,
            GMoinId, GTafzil5Id, GTafzil6Id, GAccId, GInvTafzilId, GInvTafzilId5, GInvTafzilId6, GBillStockID, GReciveKindCode, GSanadID, ReceiptStockDesc1,
            ReceiptStockDesc2, ReceiptStockDesc3, ReceiptStockDesc4, ReceiptStockDesc5, TahvilGirande, TahvilDahande, ReceiptStockTime, GCurrencyTypeID,
            CurrencyRate, GOrderStockID, IsLegal, MashmolKindCode, SentStatusCode, GPardakhtID, DeletedBy, DeletedDate
    FROM DELETED
END";
            // Long lists like this one are paired by position. Inserting a column in the middle of
            // one list and not the other shifts every later value.
            ExecuteCommand(Query);

            // Old copies are matched on GReceiptStockItemID. VATPrice and the discount fields are
            // carried over as stored.
            Query = @"ALTER TRIGGER [dbo].[tblReceiptStockItem_D] ON [dbo].tblReceiptStockItem
AFTER DELETE
AS
BEGIN
	DELETE FROM ArgessBkp.tblReceiptStockItem WHERE GReceiptStockItemID IN (SELECT GReceiptStockItemID FROM DELETED)
	INSERT INTO ArgessBkp.tblReceiptStockItem(ReceiptStockItemID, QualityCode, Quantityv1, UnitPrice, OtherCost, RadyabiNo, SefareshNo, GReceiptStockItemID, GCompanyID, GReceiptStockID, GKalaID,
            GKalaSecUnitID, SecUnitQuantity, VATPrice, Descript, DiscountPercent, DiscountPrice, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, IsAward, CurrencyPrice, GInvId)
    SELECT ReceiptStockItemID, QualityCode, Quantityv1, UnitPrice, OtherCost, RadyabiNo, SefareshNo, GReceiptStockItemID, GCompanyID, GReceiptStockID, GKalaID,
            GKalaSecUnitID, SecUnitQuantity, VATPrice, Descript, DiscountPercent, DiscountPrice, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, IsAward, CurrencyPrice, GInvId
    FROM DELETED
END";
            // Deleting receipt rows and their item rows fires this trigger and the previous one
            // separately, each with its own DELETED set.
            ExecuteCommand(Query);

            // SanadMosalsal and the DeletedBy and DeletedDate values come straight from the
            // removed rows. Old copies are matched on GSanadID.
            Query = @"ALTER TRIGGER [dbo].[tblSanad_D] ON [dbo].tblSanad
AFTER DELETE
AS
BEGIN
	DELETE FROM ArgessBkp.tblSanad WHERE GSanadID IN (SELECT GSanadID FROM DELETED)
	INSERT INTO ArgessBkp.tblSanad(SanadID, SanadNo, SanadDate, SanadDesc, OperKind, OperID, Status, CreatedDate, LastUpdatedDate, OkDate, FinancialYear, CompanyYearID, ZamimeCount,
            GOperID, GSanadID, GCompanyID, CreatedBy, LastUpdatedBy, OkBy, SanadMosalsal, DeletedBy, DeletedDate)
    SELECT SanadID, SanadNo, SanadDate, SanadDesc, OperKind, OperID, Status, CreatedDate, LastUpdatedDate, OkDate, FinancialYear, CompanyYearID, ZamimeCount,
            GOperID, GSanadID, GCompanyID, CreatedBy, LastUpdatedBy, OkBy, SanadMosalsal, DeletedBy, DeletedDate
    FROM DELETED
END";
            // A delete on tblSanad that affects no rows leaves ArgessBkp.tblSanad unchanged.
            ExecuteCommand(Query);

            // GGSanadradID is copied as one of the columns, but the key used to replace earlier
            // copies is GSanadradID.
            Query = @"ALTER TRIGGER [dbo].[tblSanadrad_D] ON [dbo].tblSanadrad
AFTER DELETE
AS
BEGIN
	DELETE FROM ArgessBkp.tblSanadrad WHERE GSanadradID IN (SELECT GSanadradID FROM DELETED)
	INSERT INTO ArgessBkp.tblSanadrad(SanadradID, Debit, Credit, AccKind, SerialId, Description, CurrencyPrice, CurrencyRate, GSanadradID, GCompanyID, GGSanadradID, GAccID, GSanadID,
            GSubDetailID, GSubDetailID5, GSubDetailID6, GCurrencyTypeID, GSerialId, GSubDetailIDVAT, VATKind, MashmolKind, CreatedBy, CreatedDate, ArticleTypeCode)
    SELECT SanadradID, Debit, Credit, AccKind, SerialId, Description, CurrencyPrice, CurrencyRate, GSanadradID, GCompanyID, GGSanadradID, GAccID, GSanadID,
            GSubDetailID, GSubDetailID5, GSubDetailID6, GCurrencyTypeID, GSerialId, GSubDetailIDVAT, VATKind, MashmolKind, CreatedBy, CreatedDate, ArticleTypeCode
    FROM DELETED
END";
            // This last call returns control to the caller. Every trigger named above then holds
            // the definition given here.
            ExecuteCommand(Query);
        }
        #endregion
    }
}
