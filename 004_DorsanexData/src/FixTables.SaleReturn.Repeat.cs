/*
 * Brings the sale-return table, its view and its stored procedures up to the shape the data layer
 * reads and writes, sending one SQL Server statement or small batch at a time through
 * ExecuteCommand. The order matters. Columns are added before the UPDATE that fills IsLegal.
 * Duplicate return numbers are renumbered before the unique index on number and year is built.
 * View_SaleReturnFactorMaster is altered only after every column it selects exists, and before the
 * procedures that read from it. The one local string, str, is reused for each statement, and no
 * other state passes between steps.
 */
using System;
using System.Data.SqlClient;
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Each statement runs in its own ExecuteCommand call, in the order written, so a step can
        /// rely only on what the steps above it created. NOT NULL columns are always added with a
        /// named DEFAULT constraint. That is what lets SQL Server add them to a table that already
        /// has rows, because every existing row receives the default value.
        /// </summary>
        private void SaleReturn()
        {
// SentStatusCode stays nullable on purpose. The update procedure below resets it to NULL, and the
// list procedure uses NULL as the marker that passes its @SentStatusCode = 0 filter.
String str = "ALTER TABLE SaleReturnFactorMaster ADD SentStatusCode int NULL";
ExecuteCommand(str);
str= "ALTER TABLE SaleReturnFactorMaster ADD GDistributorID uniqueidentifier NULL";
ExecuteCommand(str);
// Existing rows get IsLegal = 0 from the default. The UPDATE two steps down then raises some of
// them to 1, so this column must exist before that statement runs.
str = "ALTER TABLE [dbo].[SaleReturnFactorMaster] ADD IsLegal bit NOT NULL CONSTRAINT DF_SaleReturnFactorMaster_IsLegal DEFAULT 0";
ExecuteCommand(str);
// Existing rows get MashmolKindCode = 1 from this default. The insert procedure always lists this
// column and passes @MashmolKindCode, whose default is 0. So this constraint only decides the
// value for rows that exist when the column is added.
str = "ALter TABLE [dbo].[SaleReturnFactorMaster] Add MashmolKindCode int NOT NULL CONSTRAINT DF_SaleReturnFactorMaster_MashmolKindCode DEFAULT 1";
ExecuteCommand(str);
// Marks as legal every return whose GSaleReturnFactorMasterId appears in VatOperation.GOperID.
// Rows with no matching VatOperation row keep the 0 they got from the default.
str = "UPDATE [dbo].[SaleReturnFactorMaster] SET IsLegal = CAST(1 AS BIT)\r\n    WHERE GSaleReturnFactorMasterId IN (SELECT [GOperID] FROM [VatOperation])";
ExecuteCommand(str);
// Existing rows get the all-zero card pattern shown here as their card number. New rows always
// take @CustomerCardNo from the insert procedure instead, because that procedure lists the column.
// The 25-character width matches the procedures' @CustomerCardNo parameter.
str = "ALTER TABLE dbo.SaleReturnFactorMaster ADD CustomerCardNo nvarchar(25) NOT NULL CONSTRAINT DF_SaleReturnFactorMaster_CustomerCardNo DEFAULT '0000-0000-0000-0000'";
ExecuteCommand(str);
// decimal(18, 0) keeps no fractional digits, so SQL Server rounds on conversion. For example, a
// card price of 12.5 is stored as 13.
str = "ALTER TABLE dbo.SaleReturnFactorMaster ADD CustomerCardPrice decimal(18, 0) NOT NULL CONSTRAINT DF_SaleReturnFactorMaster_CustomerCardPrice DEFAULT 0";
ExecuteCommand(str);
// All seven columns are dropped in one ALTER TABLE, which SQL Server applies as a whole: if any
// one column cannot be dropped, none of them is. The G-prefixed columns that the view and
// procedures use, such as GMDaryaftAccID and GSanadID, are separate columns and are not touched.
str = "ALTER TABLE dbo.SaleReturnFactorMaster DROP COLUMN VisitorID, MabnaOperID, OrderStockID, DaryaftID, SanadID, MDaryaftAccID, MPorsantAccID";
ExecuteCommand(str);
str = "ALTER TABLE dbo.SaleReturnFactorMaster ADD Reserved bit NOT NULL CONSTRAINT DF_SaleReturnFactorMaster_Reserved DEFAULT 0";
ExecuteCommand(str);
// The two foreign keys from the element and detail tables reference the primary key, so they must
// be dropped first. SQL Server will not drop a primary key that is still referenced. The three
// statements are sent as one batch.
str = "ALTER TABLE dbo.SaleReturnFactorElement DROP CONSTRAINT FK_SaleReturnFactorElement_SaleReturnFactorMaster\r\n        ALTER TABLE dbo.SaleReturnFactorDetail DROP CONSTRAINT FK_SaleReturnFactorDetail_SaleReturnFactorMaster\r\n        ALTER TABLE dbo.SaleReturnFactorMaster DROP CONSTRAINT PK_SaleReturnFactorMaster";
ExecuteCommand(str);
// Recreates the primary key as a clustered key on GSaleReturnFactorMasterID. With IGNORE_DUP_KEY =
// OFF, creating the key fails if two rows share an ID, and any later insert with a repeated ID is
// rejected. The insert procedure below relies on this, because its caller supplies the ID.
str = "ALTER TABLE dbo.SaleReturnFactorMaster ADD CONSTRAINT\r\n        \tPK_SaleReturnFactorMaster PRIMARY KEY CLUSTERED\r\n        \t(\r\n        \tGSaleReturnFactorMasterID\r\n        \t) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
ExecuteCommand(str);
// Six nullable sub-ledger links, three on the debit side and three on the credit side. The view
// left-joins each one to tblSubDetailGroup, so a NULL link yields NULL code and name columns
// rather than dropping the row.
str = @"ALTER TABLE dbo.SaleReturnFactorMaster ADD
	DebitTafzilID4 uniqueidentifier NULL,
	DebitTafzilID5 uniqueidentifier NULL,
	DebitTafzilID6 uniqueidentifier NULL,
	CreditTafzilID4 uniqueidentifier NULL,
	CreditTafzilID5 uniqueidentifier NULL,
	CreditTafzilID6 uniqueidentifier NULL";
ExecuteCommand(str);
// Runs only if some accounting year has two returns with the same number. When it runs, it
// renumbers every return in every year, not just the duplicated ones. Numbers restart at 1 per
// AccYear, ordered by date, then old number, then SaleReturnFactorMasterID, and are left-padded to
// six characters. For example, NID 7 becomes '0000007', and RIGHT(..., 6) gives '000007'. An NID
// above 999999 keeps only its last six digits, so 1000001 becomes '000001'. This step must come
// before the unique index, or building that index fails.
str = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[SaleReturnFactorMaster] GROUP BY [AccYear], [SaleReturnFactorNo] HAVING COUNT(*) > 1)
BEGIN
	UPDATE SaleReturnFactorMaster SET [SaleReturnFactorNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM SaleReturnFactorMaster INNER JOIN (
		SELECT GSaleReturnFactorMasterID, ROW_NUMBER() OVER (PARTITION BY AccYear ORDER BY SaleReturnFactorDate, SaleReturnFactorNo, SaleReturnFactorMasterID) AS NID
		FROM SaleReturnFactorMaster) AS PPT ON SaleReturnFactorMaster.GSaleReturnFactorMasterID = PPT.GSaleReturnFactorMasterID
END";
ExecuteCommand(str);
// A number may repeat across different accounting years but not within one year. After this index
// exists, the insert and update procedures raise an error when given a number that another return
// in the same AccYear already uses.
str = @"CREATE UNIQUE NONCLUSTERED INDEX IX_SaleReturnFactorMaster_No ON dbo.SaleReturnFactorMaster
(
	SaleReturnFactorNo,
	AccYear
) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
ExecuteCommand(str);
// The width of 10 matches the @LegalNo parameter of the insert and update procedures. A longer
// value is truncated or rejected at the parameter, depending on session settings.
str = "ALTER TABLE dbo.SaleReturnFactorMaster ADD LegalNo nvarchar(10) NULL";
ExecuteCommand(str);
str = "ALTER TABLE dbo.SaleReturnFactorMaster ADD SaveSanad bit NOT NULL CONSTRAINT DF_SaleReturnFactorMaster_SaveSanad DEFAULT 0";
ExecuteCommand(str);
str = "ALTER TABLE dbo.SaleReturnFactorMaster ADD GMSaleAccCodeID uniqueidentifier NULL";
ExecuteCommand(str);
// The stored time is nvarchar(5), so an HH:MM form fits. Existing rows get '07:07'. The insert
// procedure lists this column, so for new rows the value comes from @SaleReturnFactorTime, or
// '07:07' when that parameter is NULL.
str = "ALTER TABLE dbo.SaleReturnFactorMaster ADD SaleReturnFactorTime nvarchar(5) NOT NULL CONSTRAINT DF_SaleReturnFactorMaster_SaleReturnFactorTime DEFAULT '07:07'";
ExecuteCommand(str);
// SendToMoadian and the reference, UID and TaxId columns added next are written by both the insert
// and update procedures. SendToMoadianDateTime is selected by the view but is set by neither
// procedure.
str = "ALTER TABLE dbo.SaleReturnFactorMaster ADD SendToMoadian bit NOT NULL CONSTRAINT DF_SaleReturnFactorMaster_SendToMoadian DEFAULT 0";
ExecuteCommand(str);
str = "ALTER TABLE dbo.SaleReturnFactorMaster ADD MoadianRefrenceId nvarchar(50) NULL";
ExecuteCommand(str);
str = "ALTER TABLE dbo.SaleReturnFactorMaster ADD MoadianUID nvarchar(50) NULL";
ExecuteCommand(str);
str = "ALTER TABLE dbo.SaleReturnFactorMaster ADD SendToMoadianDateTime datetime NULL";
ExecuteCommand(str);
str = "ALTER TABLE dbo.SaleReturnFactorMaster ADD TaxId nvarchar(50) NULL";
ExecuteCommand(str);
// The update procedure writes ForceVAT, so an update call that omits @ForceVAT sets it back to 0.
str = "ALTER TABLE dbo.SaleReturnFactorMaster ADD ForceVAT BIT NOT NULL CONSTRAINT DF_SaleReturn_ForceVAT DEFAULT CAST(0 AS BIT)";
ExecuteCommand(str);
// Only the insert procedure writes IsOffline. An update leaves the value a row was inserted with
// unchanged.
str = "ALTER TABLE dbo.SaleReturnFactorMaster ADD IsOffline bit NOT NULL CONSTRAINT DF_SaleReturn_IsOffline DEFAULT 0";
ExecuteCommand(str);
// These five columns are nullable here. Both procedures give their parameters a default of 0, so a
// caller that omits them stores 0 rather than NULL.
str = @"ALTER TABLE dbo.SaleReturnFactorMaster ADD
	InvoiceTemplateCode int NULL,
	TasvieMethodCode int NULL,
	CashPrice decimal(18, 0) NULL,
	CreditPrice decimal(18, 0) NULL,
	CustPersonTypeCode int NULL";
ExecuteCommand(str);
// Existing receipt rows are marked as created by a sale return through the default of 1. The two
// select procedures also apply ISNULL(..., 1), so a return with no linked receipt reports 1 as
// well.
str = "ALTER TABLE dbo.tblReceiptStock ADD CreateBySaleRetFactor bit NOT NULL CONSTRAINT DF_tblReceiptStock_CreateBySaleRetFactor DEFAULT CAST(1 AS BIT)";
ExecuteCommand(str);
// Three ADD statements in one batch. The view exposes IsNine and both descriptions, but neither
// the insert nor the update procedure writes them.
str = @"ALTER TABLE dbo.SaleReturnFactorMaster ADD IsNine bit NULL
ALTER TABLE dbo.SaleReturnFactorMaster ADD DescNine1 nvarchar(30) NULL
ALTER TABLE dbo.SaleReturnFactorMaster ADD DescNine2 nvarchar(30) NULL";
ExecuteCommand(str);
// The view unions two branches. Returns with IsPersonal = 1 take their customer from TblEmploy and
// fill the customer fields that table lacks with constants, such as CustTypeCode 2,
// CustomerTypeCode 1 and CustomerTaxType 8. All other returns, including those where IsPersonal is
// NULL, take their customer from tblCustomer. Both customer joins are INNER, so a return whose
// GCustomerID has no row in the matching table does not appear. UNION ALL matches columns by
// position, so any new column must be added at the same place in both SELECT lists.
str = @"ALTER VIEW [dbo].[View_SaleReturnFactorMaster]
AS
SELECT SRf.SaleReturnFactorMasterID, SRf.GSaleReturnFactorMasterID, SRf.SaleReturnFactorNo, SRf.SaleReturnFactorDate, SRf.SaleReturnFactorTime, SRf.GBranchID,
	SRf.GInvID, SRf.SentStatusCode, SRf.ReceiptTypeCode, SRf.SaleReturnFactorStatusCode, SRf.TypeSaleReturnCode, SRf.TransferLocationCode,
	SRf.GMabnaOperID, SRf.MabnaKind, SRf.MashmolKindCode, SRf.AccYear, SRf.GRecieptStockId, SRf.GDaryaftID, SRf.IsLegal, SRf.SaleReturnFactorDesc,
	'' AS NationalID, SRf.CreditDuration, SRf.GSanadID, SRf.Kosor, SRf.DaryaftKindCode, SRf.GMDaryaftAccID, SRf.GMPorsantAccID, SRf.AtfNo,
	SRf.GSubDetailID5, SRf.IsPersonal, SRf.GSubDetailID4, SRf.GCustomerID, EP.empCode AS CustNo, EP.empName + ' ' + EP.empFamily AS CustName,
	EP.empAddress AS Address, EP.empTel AS Phone, '' AS Mobile, '' AS FaxNo, EP.GSubDetailID, 1 AS Status, 0 AS SaleReturnStatus,
	'' AS EshterakNo, 0 AS Credit, 0 AS CreditChkd, '' AS CompanyName, '' AS EconomNo, '' AS RegistNo, '' AS PostCode, NULL AS GProvinceID,
	NULL AS GCityID, '' AS Email, '' AS WebSite, '' AS CustDesc, '' AS CityTelCode, '' AS Semat, 0 AS UserCount, 2 AS CustTypeCode,
	0 AS CallStatus, '' AS CallWithEmailSend, '' AS CallWithFax, '' AS CallWithLetter, '' AS CallWithTel, '' AS Ranking,
    '' AS CityNameFarsi, '' AS ProvinceName, '' AS CrmIndustryTitle, SRf.GCompanyID, SRf.GCreatedBy, SRf.GLastUpdatedBy, SRf.GOkBy,
    SRf.CreatedDate, SRf.LastUpdatedDate, SRf.OkDate, TUA_User_1.uName, dbo.TUA_User.uName AS LastUpdatedByName, CustomerCardNo,
    CustomerCardPrice, GDistributorID, Distributor.[uID] AS DistributorName, SRf.Reserved, DebitTafzilID4, DebitTafzilID5,
    DebitTafzilID6, CreditTafzilID4, CreditTafzilID5, CreditTafzilID6, CRTafzil4.SubDetailCode AS CreditTafzilCode4, SaveSanad, GMSaleAccCodeID,
    CRTafzil4.SubDetailName AS CreditTafzilName4, CRTafzil5.SubDetailCode AS CreditTafzilCode5, CRTafzil5.SubDetailName AS CreditTafzilName5,
    CRTafzil6.SubDetailCode AS CreditTafzilCode6, CRTafzil6.SubDetailName AS CreditTafzilName6, DBTafzil4.SubDetailCode AS DebitTafzilCode4,
    DBTafzil4.SubDetailName AS DebitTafzilName4, DBTafzil5.SubDetailCode AS DebitTafzilCode5, DBTafzil5.SubDetailName AS DebitTafzilName5,
    DBTafzil6.SubDetailCode AS DebitTafzilCode6, DBTafzil6.SubDetailName AS DebitTafzilName6, cd.AccCode AS MSaleAccCode, cd.AccName AS MSaleAccName,
	cC.AccCode AS MDaryaftAccCode, cC.AccName AS MDaryaftAccName, SRf.SendToMoadian, SRf.MoadianRefrenceId, SRf.MoadianUID, SRf.SendToMoadianDateTime,
	SRf.TaxId, SRf.InvoiceTemplateCode, SRf.TasvieMethodCode, SRf.CashPrice, SRf.CreditPrice, SRf.CustPersonTypeCode, SRf.LegalNo, 1 AS CustomerTypeCode,
    8 AS CustomerTaxType, SRf.ForceVAT, SRf.IsOffline, SRf.IsNine, SRf.DescNine1, SRf.DescNine2
FROM dbo.SaleReturnFactorMaster AS SRf INNER JOIN
    dbo.TblEmploy AS EP ON SRf.GCustomerID = EP.GempID LEFT OUTER JOIN
    dbo.TUA_User ON SRf.GLastUpdatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_1 ON SRf.GCreatedBy = TUA_User_1.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Distributor ON SRf.GDistributorID = Distributor.GuCode LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS CRTafzil4 ON SRf.CreditTafzilID4 = CRTafzil4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS CRTafzil5 ON SRf.CreditTafzilID5 = CRTafzil5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS CRTafzil6 ON SRf.CreditTafzilID6 = CRTafzil6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS DBTafzil4 ON SRf.DebitTafzilID4 = DBTafzil4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS DBTafzil5 ON SRf.DebitTafzilID5 = DBTafzil5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS DBTafzil6 ON SRf.DebitTafzilID6 = DBTafzil6.GSubDetailID LEFT OUTER JOIN
    dbo.tblCoding AS cD ON SRf.GMSaleAccCodeID = cd.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS cC ON SRf.GMDaryaftAccID = cC.GAccID
WHERE SRf.IsPersonal = 1
UNION ALL
SELECT SRf.SaleReturnFactorMasterID, SRf.GSaleReturnFactorMasterID, SRf.SaleReturnFactorNo, SRf.SaleReturnFactorDate, SRf.SaleReturnFactorTime, SRf.GBranchID,
	SRf.GInvID, SRf.SentStatusCode, SRf.ReceiptTypeCode, SRf.SaleReturnFactorStatusCode, SRf.TypeSaleReturnCode, SRf.TransferLocationCode,
	SRf.GMabnaOperID, SRf.MabnaKind, SRf.MashmolKindCode, SRf.AccYear, SRf.GRecieptStockId, SRf.GDaryaftID, SRf.IsLegal,
	SRf.SaleReturnFactorDesc, CS.NationalID, SRf.CreditDuration, SRf.GSanadID, SRf.Kosor, SRf.DaryaftKindCode, SRf.GMDaryaftAccID,
	SRf.GMPorsantAccID, SRf.AtfNo, SRf.GSubDetailID5, SRf.IsPersonal, SRf.GSubDetailID4, CS.GCustomerID, CS.CustNo, CS.CustName, CS.Address,
    CS.Phone, CS.Mobile, CS.FaxNo, CS.GSubDetailID, CS.Status, CS.SaleStatus, CS.EshterakNo, CS.Credit, CS.CreditChkd, CS.CompanyName,
    CS.EconomNo, CS.RegistNo, CS.PostCode, CS.GProvinceID, CS.GCityID, CS.Email, CS.WebSite, CS.CustDesc, CS.CityTelCode, CS.Semat,
    CS.UserCount, CS.CustTypeCode, CS.CallStatus, CS.CallWithEmailSend, CS.CallWithFax, CS.CallWithLetter, CS.CallWithTel, CS.Ranking,
    dbo.Cities.CityNameFarsi, dbo.Province.ProvinceName, dbo.CrmIndustry.CrmIndustryTitle, SRf.GCompanyID, SRf.GCreatedBy, SRf.GLastUpdatedBy,
    SRf.GOkBy, SRf.CreatedDate, SRf.LastUpdatedDate, SRf.OkDate, TUA_User_2.uName, TUA_User_3.uName AS LastUpdatedByName, CustomerCardNo,
    CustomerCardPrice, GDistributorID, Distributor.[uID] AS DistributorName, SRf.Reserved, DebitTafzilID4, DebitTafzilID5,
    DebitTafzilID6, CreditTafzilID4, CreditTafzilID5, CreditTafzilID6, CRTafzil4.SubDetailCode AS CreditTafzilCode4, SaveSanad, GMSaleAccCodeID,
    CRTafzil4.SubDetailName AS CreditTafzilName4, CRTafzil5.SubDetailCode AS CreditTafzilCode5, CRTafzil5.SubDetailName AS CreditTafzilName5,
    CRTafzil6.SubDetailCode AS CreditTafzilCode6, CRTafzil6.SubDetailName AS CreditTafzilName6, DBTafzil4.SubDetailCode AS DebitTafzilCode4,
    DBTafzil4.SubDetailName AS DebitTafzilName4, DBTafzil5.SubDetailCode AS DebitTafzilCode5, DBTafzil5.SubDetailName AS DebitTafzilName5,
    DBTafzil6.SubDetailCode AS DebitTafzilCode6, DBTafzil6.SubDetailName AS DebitTafzilName6, cd.AccCode AS MSaleAccCode, cd.AccName AS MSaleAccName,
	cC.AccCode AS MDaryaftAccCode, cC.AccName AS MDaryaftAccName, SRf.SendToMoadian, SRf.MoadianRefrenceId, SRf.MoadianUID,
	SRf.SendToMoadianDateTime, SRf.TaxId, SRf.InvoiceTemplateCode, SRf.TasvieMethodCode, SRf.CashPrice, SRf.CreditPrice, SRf.CustPersonTypeCode,
	SRf.LegalNo, CS.CustomerTypeCode, CS.CustomerTaxType, SRf.ForceVAT, SRf.IsOffline, SRf.IsNine, SRf.DescNine1, SRf.DescNine2
FROM  dbo.SaleReturnFactorMaster AS SRf INNER JOIN
    dbo.tblCustomer AS CS ON SRf.GCustomerID = CS.GCustomerID LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_3 ON SRf.GLastUpdatedBy = TUA_User_3.GuCode LEFT OUTER JOIN
    dbo.Cities ON CS.GCityID = dbo.Cities.GCitiesID LEFT OUTER JOIN
    dbo.Province ON CS.GProvinceID = dbo.Province.GProvinceID LEFT OUTER JOIN
    dbo.CrmIndustry ON CS.GCrmIndustryID = dbo.CrmIndustry.GCrmIndustryID LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_2 ON SRf.GCreatedBy = TUA_User_2.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Distributor ON SRf.GDistributorID = Distributor.GuCode LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS CRTafzil4 ON SRf.CreditTafzilID4 = CRTafzil4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS CRTafzil5 ON SRf.CreditTafzilID5 = CRTafzil5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS CRTafzil6 ON SRf.CreditTafzilID6 = CRTafzil6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS DBTafzil4 ON SRf.DebitTafzilID4 = DBTafzil4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS DBTafzil5 ON SRf.DebitTafzilID5 = DBTafzil5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS DBTafzil6 ON SRf.DebitTafzilID6 = DBTafzil6.GSubDetailID LEFT OUTER JOIN
    dbo.tblCoding AS cd ON SRf.GMSaleAccCodeID = cd.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS cC ON SRf.GMDaryaftAccID = cC.GAccID
WHERE ISNULL(SRf.IsPersonal, 0) = 0";
// The view has to expose the newer columns, such as IsNine and ForceVAT, before the procedures
// below that select them from the view are altered.
ExecuteCommand(str);
// Lists one accounting year's returns, limited to those created by users listed in TUA_ChildUser
// under @ParentGuCode with CanView = 1. Passing @SentStatusCode = 0 keeps only rows whose
// SentStatusCode is NULL, and any other value returns them all. The sort is on an nvarchar column,
// so it is by text. Six-digit padded numbers therefore sort numerically, with '000010' before
// '000009' in this descending order. Unpadded numbers sort by text, so '9' comes before '10'.
str = @"ALTER PROCEDURE [dbo].[usp_SaleReturnFactorMasterSelectAll]
(
    @AccYear int,
    @ParentGuCode uniqueidentifier,
    @SentStatusCode int
)
AS
SET NOCOUNT ON
SELECT SaleFact.SaleReturnFactorMasterID, SaleFact.GSaleReturnFactorMasterID, SaleFact.SaleReturnFactorNo, SaleFact.SaleReturnFactorDate, SaleFact.SaleReturnFactorTime, SaleFact.GBranchID, SaleFact.IsLegal,
    SaleFact.GInvID, SaleFact.GCustomerID, SaleFact.ReceiptTypeCode, SaleFact.SaleReturnFactorStatusCode, SaleFact.TypeSaleReturnCode, Rsi.ReceiptStockNo, SaleFact.TransferLocationCode, SaleFact.GMabnaOperID,
    SaleFact.MabnaKind, SaleFact.AccYear, Br.BranchName, Inv.InvName, SaleFact.SentStatusCode, SaleFact.GRecieptStockId, SaleFact.GDaryaftID, SaleFact.SaleReturnFactorDesc, Sfs.SaleFactorStatusName,
    SaleFact.CreditDuration, SaleFact.MashmolKindCode, SaleFact.GSanadID, SaleFact.Kosor, SaleFact.GMDaryaftAccID, dbo.tblCoding.AccCode AS MDaryaftAccCode, dbo.tblCoding.AccName AS MDaryaftAccName,
    SaleFact.GMPorsantAccID, tblCoding_1.AccCode AS MPorsantAccCode, tblCoding_1.AccName AS MPorsantAccName, SaleFact.GDistributorID, SaleFact.AtfNo, SaleFact.IsPersonal, SaleFact.GSubDetailID5,
    SaleFact.GSubDetailID4, SaleFact.CustNo, SaleFact.CustName, SaleFact.DistributorName, SaleFact.EshterakNo, dbo.GetVisitorName_ForReturn(SaleFact.GSaleReturnFactorMasterID) AS VizitorName, SaleFact.NationalID,
    SaleFact.DaryaftKindCode, SaleFact.Address, SaleFact.Phone, SaleFact.Mobile, SaleFact.FaxNo, SaleFact.GSubDetailID, SaleFact.GCompanyID, SaleFact.GCreatedBy, SaleFact.GLastUpdatedBy, SaleFact.GOkBy,
    SaleFact.Reserved, SaleFact.uName, SaleFact.CreatedDate, SaleFact.LastUpdatedDate, SaleFact.OkDate, SaleFact.LastUpdatedByName, Sfm.SaleFactorNo, SaleFact.CustomerCardNo, SaleFact.CustomerCardPrice,
    SaleFact.DebitTafzilID4, SaleFact.DebitTafzilID5, SaleFact.DebitTafzilID6, SaleFact.CreditTafzilID4, SaleFact.CreditTafzilID5, SaleFact.CreditTafzilID6, SaleFact.CreditTafzilCode4, SaleFact.CreditTafzilName4,
    SaleFact.CreditTafzilCode5, SaleFact.CreditTafzilName5, SaleFact.CreditTafzilCode6, SaleFact.CreditTafzilName6, SaleFact.DebitTafzilCode4, SaleFact.DebitTafzilName4, SaleFact.DebitTafzilCode5,
    SaleFact.DebitTafzilName5, SaleFact.DebitTafzilCode6, SaleFact.DebitTafzilName6, SaleFact.SaveSanad, SaleFact.GMSaleAccCodeID, SaleFact.MSaleAccCode, SaleFact.MSaleAccName, SaleFact.SendToMoadian,
    SaleFact.MoadianRefrenceId, SaleFact.MoadianUID, SaleFact.SendToMoadianDateTime, SaleFact.LegalNo, SaleFact.TaxId, SaleFact.InvoiceTemplateCode, SaleFact.TasvieMethodCode, SaleFact.CashPrice,
    SaleFact.CreditPrice, SaleFact.CustPersonTypeCode, SaleFact.Status, SaleFact.Credit, SaleFact.CreditChkd, SaleFact.CompanyName, SaleFact.EconomNo, SaleFact.RegistNo, SaleFact.PostCode, SaleFact.GProvinceID,
    SaleFact.GCityID, SaleFact.Email, SaleFact.WebSite, SaleFact.CustDesc, SaleFact.CityTelCode, SaleFact.Semat, SaleFact.UserCount, SaleFact.CustTypeCode, SaleFact.Ranking, SaleFact.CityNameFarsi,
    SaleFact.ProvinceName, SaleFact.CrmIndustryTitle, SaleFact.CustomerTypeCode, SaleFact.CustomerTaxType, SaleFact.ForceVAT, SaleFact.IsOffline, SaleFact.IsNine, SaleFact.DescNine1, SaleFact.DescNine2,
    ISNULL(Rsi.CreateBySaleRetFactor, CAST(1 AS BIT)) AS ReceiptStockCreateBySaleRet
FROM dbo.View_SaleReturnFactorMaster AS SaleFact LEFT OUTER JOIN
    dbo.tblReceiptStock AS Rsi ON Rsi.GReceiptStockID = SaleFact.GRecieptStockId LEFT OUTER JOIN
    dbo.tblInv AS Inv ON Inv.GInvID = SaleFact.GInvID LEFT OUTER JOIN
    dbo.SaleFactorMaster AS Sfm ON SaleFact.GMabnaOperID = Sfm.GSaleFactorMasterID LEFT OUTER JOIN
    dbo.tblCoding ON SaleFact.GMDaryaftAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS tblCoding_1 ON SaleFact.GMPorsantAccID = tblCoding_1.GAccID LEFT OUTER JOIN
    dbo.Branches AS Br ON SaleFact.GBranchID = Br.GBranchId LEFT OUTER JOIN
    dbo.SaleFactorStatus AS Sfs ON SaleFact.SaleReturnFactorStatusCode = Sfs.SaleFactorStatusCode
WHERE SaleFact.AccYear = @AccYear  AND
        SaleFact.GCreatedBy IN (SELECT GuCode FROM dbo.TUA_ChildUser WHERE ParentGuCode = @ParentGuCode AND CanView = 1) AND
        (SaleFact.SentStatusCode IS NULL OR @SentStatusCode <> 0)
ORDER By SaleReturnFactorNo DESC";
// The single-row fetch below selects the same columns and joins as this list, so a column added to
// one is expected in both.
ExecuteCommand(str);
// Returns one return by its ID with the same columns as the list procedure.
// GSaleReturnFactorMasterID is the primary key, so at most one row comes back and the ORDER BY has
// no effect. An unknown ID returns an empty result set.
str = @"ALTER PROCEDURE [dbo].[usp_SaleReturnFactorMasterSelect]
(
    @GSaleReturnFactorMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT SaleFact.SaleReturnFactorMasterID, SaleFact.GSaleReturnFactorMasterID, SaleFact.SaleReturnFactorNo, SaleFact.SaleReturnFactorDate, SaleFact.SaleReturnFactorTime, SaleFact.GBranchID, SaleFact.IsLegal,
    SaleFact.GInvID, SaleFact.GCustomerID, SaleFact.ReceiptTypeCode, SaleFact.SaleReturnFactorStatusCode, SaleFact.TypeSaleReturnCode, Rsi.ReceiptStockNo, SaleFact.TransferLocationCode, SaleFact.GMabnaOperID,
    SaleFact.MabnaKind, SaleFact.AccYear, Br.BranchName, Inv.InvName, SaleFact.SentStatusCode, SaleFact.GRecieptStockId, SaleFact.GDaryaftID, SaleFact.SaleReturnFactorDesc, Sfs.SaleFactorStatusName,
    SaleFact.CreditDuration, SaleFact.MashmolKindCode, SaleFact.GSanadID, SaleFact.Kosor, SaleFact.GMDaryaftAccID, dbo.tblCoding.AccCode AS MDaryaftAccCode, dbo.tblCoding.AccName AS MDaryaftAccName,
    SaleFact.GMPorsantAccID, tblCoding_1.AccCode AS MPorsantAccCode, tblCoding_1.AccName AS MPorsantAccName, SaleFact.GDistributorID, SaleFact.AtfNo, SaleFact.IsPersonal, SaleFact.GSubDetailID5,
    SaleFact.GSubDetailID4, SaleFact.CustNo, SaleFact.CustName, SaleFact.DistributorName, SaleFact.EshterakNo, dbo.GetVisitorName_ForReturn(SaleFact.GSaleReturnFactorMasterID) AS VizitorName, SaleFact.NationalID,
    SaleFact.DaryaftKindCode, SaleFact.Address, SaleFact.Phone, SaleFact.Mobile, SaleFact.FaxNo, SaleFact.GSubDetailID, SaleFact.GCompanyID, SaleFact.GCreatedBy, SaleFact.GLastUpdatedBy, SaleFact.GOkBy,
    SaleFact.Reserved, SaleFact.uName, SaleFact.CreatedDate, SaleFact.LastUpdatedDate, SaleFact.OkDate, SaleFact.LastUpdatedByName, Sfm.SaleFactorNo, SaleFact.CustomerCardNo, SaleFact.CustomerCardPrice,
    SaleFact.DebitTafzilID4, SaleFact.DebitTafzilID5, SaleFact.DebitTafzilID6, SaleFact.CreditTafzilID4, SaleFact.CreditTafzilID5, SaleFact.CreditTafzilID6, SaleFact.CreditTafzilCode4, SaleFact.CreditTafzilName4,
    SaleFact.CreditTafzilCode5, SaleFact.CreditTafzilName5, SaleFact.CreditTafzilCode6, SaleFact.CreditTafzilName6, SaleFact.DebitTafzilCode4, SaleFact.DebitTafzilName4, SaleFact.DebitTafzilCode5,
    SaleFact.DebitTafzilName5, SaleFact.DebitTafzilCode6, SaleFact.DebitTafzilName6, SaleFact.SaveSanad, SaleFact.GMSaleAccCodeID, SaleFact.MSaleAccCode, SaleFact.MSaleAccName, SaleFact.SendToMoadian,
    SaleFact.MoadianRefrenceId, SaleFact.MoadianUID, SaleFact.SendToMoadianDateTime, SaleFact.LegalNo, SaleFact.TaxId, SaleFact.InvoiceTemplateCode, SaleFact.TasvieMethodCode, SaleFact.CashPrice,
    SaleFact.CreditPrice, SaleFact.CustPersonTypeCode, SaleFact.Status, SaleFact.Credit, SaleFact.CreditChkd, SaleFact.CompanyName, SaleFact.EconomNo, SaleFact.RegistNo, SaleFact.PostCode, SaleFact.GProvinceID,
    SaleFact.GCityID, SaleFact.Email, SaleFact.WebSite, SaleFact.CustDesc, SaleFact.CityTelCode, SaleFact.Semat, SaleFact.UserCount, SaleFact.CustTypeCode, SaleFact.Ranking, SaleFact.CityNameFarsi,
    SaleFact.ProvinceName, SaleFact.CrmIndustryTitle, SaleFact.CustomerTypeCode, SaleFact.CustomerTaxType, SaleFact.ForceVAT, SaleFact.IsOffline, SaleFact.IsNine, SaleFact.DescNine1, SaleFact.DescNine2,
    ISNULL(Rsi.CreateBySaleRetFactor, CAST(1 AS BIT)) AS ReceiptStockCreateBySaleRet
FROM dbo.View_SaleReturnFactorMaster AS SaleFact LEFT OUTER JOIN
    dbo.tblReceiptStock AS Rsi ON Rsi.GReceiptStockID = SaleFact.GRecieptStockId LEFT OUTER JOIN
    dbo.tblInv AS Inv ON Inv.GInvID = SaleFact.GInvID LEFT OUTER JOIN
    dbo.SaleFactorMaster AS Sfm ON SaleFact.GMabnaOperID = Sfm.GSaleFactorMasterID LEFT OUTER JOIN
    dbo.tblCoding ON SaleFact.GMDaryaftAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS tblCoding_1 ON SaleFact.GMPorsantAccID = tblCoding_1.GAccID LEFT OUTER JOIN
    dbo.Branches AS Br ON SaleFact.GBranchID = Br.GBranchId LEFT OUTER JOIN
    dbo.SaleFactorStatus AS Sfs ON SaleFact.SaleReturnFactorStatusCode = Sfs.SaleFactorStatusCode
WHERE [GSaleReturnFactorMasterID] = @GSaleReturnFactorMasterID
ORDER By SaleReturnFactorNo DESC";
// The update procedure leaves GCreatedBy, CreatedDate, GCompanyID, IsOffline and the IsNine
// columns as they are, and overwrites every other column it lists, except that a NULL
// @SaleReturnFactorTime keeps the stored time.
ExecuteCommand(str);
// Every update sets SentStatusCode back to NULL, so an edited return shows again when the list is
// called with @SentStatusCode = 0. @Kosor is declared as plain decimal, which SQL Server treats as
// decimal(18, 0), so fractions round: 2.5 is stored as 3. Omitting @Reserved stores 1. An ID that
// matches no row updates nothing and raises no error, and with NOCOUNT ON no row count is reported
// back.
str = @"ALTER PROCEDURE [dbo].[usp_SaleReturnFactorMasterUpdate]
(
    @GSaleReturnFactorMasterID uniqueidentifier,
    @SaleReturnFactorNo nvarchar(50),
    @SaleReturnFactorDate nvarchar(10),
    @SaleReturnFactorTime nvarchar(5) = NULL,
    @LegalNo nvarchar(10),
    @GInvID uniqueidentifier,
    @GBranchID uniqueidentifier,
    @GCustomerID uniqueidentifier,
    @ReceiptTypeCode tinyint,
    @SaleReturnFactorStatusCode tinyint,
    @TypeSaleReturnCode tinyint,
    @TransferLocationCode tinyint,
    @GMabnaOperID uniqueidentifier,
    @MabnaKind tinyint,
    @AccYear int,
    @SaleReturnFactorDesc nvarchar(500),
    @CreditDuration int,
    @Kosor decimal,
    @GMDaryaftAccID uniqueidentifier,
    @GMPorsantAccID uniqueidentifier,
    @AtfNo nVarchar(50),
    @IsPersonal bit,
    @GSubDetailID5 uniqueidentifier,
    @GSubDetailID4 uniqueidentifier,
    @GLastUpdatedBy uniqueidentifier,
    @LastUpdatedDate nvarchar(10),
    @GOkBy uniqueidentifier,
    @OkDate nvarchar(10),
    @CustomerCardNo nvarchar(25),
    @CustomerCardPrice decimal(18, 0),
    @GDistributorID uniqueidentifier = NULL,
    @Reserved bit = 1,
    @MashmolKindCode int = 0,
    @IsLegal bit = 0,
    @DebitTafzilID4 uniqueidentifier = NULL,
    @DebitTafzilID5 uniqueidentifier = NULL,
	@DebitTafzilID6 uniqueidentifier = NULL,
	@CreditTafzilID4 uniqueidentifier = NULL,
	@CreditTafzilID5 uniqueidentifier = NULL,
	@CreditTafzilID6 uniqueidentifier = NULL,
	@GMSaleAccCodeID uniqueidentifier = NULL,
	@SaveSanad bit = 0,
    @SendToMoadian bit = 0,
    @MoadianRefrenceId nvarchar(50) = NULL,
    @MoadianUID nvarchar(50) = NULL,
    @TaxId nvarchar(50) = NULL,
    @InvoiceTemplateCode int = 0,
    @TasvieMethodCode int = 0,
    @CashPrice decimal(18, 0) = 0,
    @CreditPrice decimal(18, 0) = 0,
    @CustPersonTypeCode int = 0,
    @ForceVAT bit = 0
)
AS
SET NOCOUNT ON
UPDATE
    [SaleReturnFactorMaster]
SET
    [SaleReturnFactorNo] = @SaleReturnFactorNo,
    [SaleReturnFactorDate] = @SaleReturnFactorDate,
    [SaleReturnFactorTime] = ISNULL(@SaleReturnFactorTime, [SaleReturnFactorTime]),
    [LegalNo] = @LegalNo,
    [GInvID] = @GInvID,
    [GBranchID] = @GBranchID,
    [GCustomerID] = @GCustomerID,
    [ReceiptTypeCode] = @ReceiptTypeCode,
    [SaleReturnFactorStatusCode] = @SaleReturnFactorStatusCode,
    [TypeSaleReturnCode] = @TypeSaleReturnCode,
    [TransferLocationCode] = @TransferLocationCode,
    [GMabnaOperID] = @GMabnaOperID,
    [MabnaKind] = @MabnaKind,
    [AccYear] = @AccYear,
    [SaleReturnFactorDesc] = @SaleReturnFactorDesc,
    [CreditDuration] = @CreditDuration,
    [Kosor] = @Kosor,
    [GMDaryaftAccID] = @GMDaryaftAccID,
    [GMPorsantAccID] = @GMPorsantAccID,
    [AtfNo] = @AtfNo,
    [IsPersonal] = @IsPersonal,
    [GSubDetailID5] = @GSubDetailID5,
    [GSubDetailID4] = @GSubDetailID4,
    [GLastUpdatedBy] = @GLastUpdatedBy,
    [LastUpdatedDate] = @LastUpdatedDate,
    [GOkBy] = @GOkBy,
    [OkDate] = @OkDate,
    [CustomerCardNo] = @CustomerCardNo,
    [CustomerCardPrice] = @CustomerCardPrice,
    [SentStatusCode] = NULL,
    [GDistributorID] = @GDistributorID,
    [Reserved] = @Reserved,
    [MashmolKindCode] = @MashmolKindCode,
    [IsLegal] = @IsLegal,
    [DebitTafzilID4] = @DebitTafzilID4,
    [DebitTafzilID5] = @DebitTafzilID5,
	[DebitTafzilID6] = @DebitTafzilID6,
	[CreditTafzilID4] = @CreditTafzilID4,
	[CreditTafzilID5] = @CreditTafzilID5,
	[CreditTafzilID6] = @CreditTafzilID6,
	[GMSaleAccCodeID] = @GMSaleAccCodeID,
	[SaveSanad] = @SaveSanad,
    [SendToMoadian] = @SendToMoadian,
    [MoadianRefrenceId] = @MoadianRefrenceId,
    [MoadianUID] = @MoadianUID,
    [TaxId] = @TaxId,
    [InvoiceTemplateCode] = @InvoiceTemplateCode,
    [TasvieMethodCode] = @TasvieMethodCode,
    [CashPrice] = @CashPrice,
    [CreditPrice] = @CreditPrice,
    [CustPersonTypeCode] = @CustPersonTypeCode,
    [ForceVAT] = @ForceVAT
WHERE
    [GSaleReturnFactorMasterID] = @GSaleReturnFactorMasterID";
// The insert procedure's @Reserved is an int with a default of 0. Any nonzero value converts to
// bit 1 when stored, so 5 is stored as 1.
ExecuteCommand(str);
// The caller supplies the new GUID, and the final SELECT returns that same value as a one-row
// result. A repeated ID breaks the primary key, and a number already used in the same AccYear
// breaks the unique index, so either makes the insert fail. SentStatusCode is not listed, so new
// rows start with NULL.
str = @"ALTER PROCEDURE [dbo].[usp_SaleReturnFactorMasterInsert]
(
    @GSaleReturnFactorMasterID uniqueidentifier,
    @SaleReturnFactorNo nvarchar(50),
    @SaleReturnFactorDate nvarchar(10),
    @SaleReturnFactorTime nvarchar(5) = NULL,
    @LegalNo nvarchar(10),
    @GInvID uniqueidentifier,
    @GBranchID uniqueidentifier,
    @GCustomerID uniqueidentifier,
    @ReceiptTypeCode tinyint,
    @SaleReturnFactorStatusCode tinyint,
    @TypeSaleReturnCode tinyint,
    @TransferLocationCode tinyint,
    @GMabnaOperID uniqueidentifier,
    @MabnaKind tinyint,
    @AccYear int,
    @SaleReturnFactorDesc nvarchar(500),
    @CreditDuration int,
    @Kosor decimal,
    @GMDaryaftAccID uniqueidentifier,
    @GMPorsantAccID uniqueidentifier,
    @AtfNo nVarchar(50),
    @IsPersonal bit,
    @GSubDetailID5 uniqueidentifier,
    @GSubDetailID4 uniqueidentifier,
    @GCreatedBy uniqueidentifier,
    @CreatedDate nvarchar(10),
    @GCompanyID uniqueidentifier,
    @CustomerCardNo nvarchar(25),
    @CustomerCardPrice decimal(18, 0),
    @GDistributorID uniqueidentifier = NULL,
    @Reserved int = 0,
    @MashmolKindCode int = 0,
    @IsLegal bit = 0,
    @DebitTafzilID4 uniqueidentifier = NULL,
    @DebitTafzilID5 uniqueidentifier = NULL,
	@DebitTafzilID6 uniqueidentifier = NULL,
	@CreditTafzilID4 uniqueidentifier = NULL,
	@CreditTafzilID5 uniqueidentifier = NULL,
	@CreditTafzilID6 uniqueidentifier = NULL,
	@GMSaleAccCodeID uniqueidentifier = NULL,
	@SaveSanad bit = 0,
    @SendToMoadian bit = 0,
    @MoadianRefrenceId nvarchar(50) = NULL,
    @MoadianUID nvarchar(50) = NULL,
    @TaxId nvarchar(50) = NULL,
    @InvoiceTemplateCode int = 0,
    @TasvieMethodCode int = 0,
    @CashPrice decimal(18, 0) = 0,
    @CreditPrice decimal(18, 0) = 0,
    @CustPersonTypeCode int = 0,
    @ForceVAT bit = 0,
    @IsOffline bit = 0
)
AS
SET NOCOUNT ON
INSERT INTO [SaleReturnFactorMaster]
(
    [GSaleReturnFactorMasterID],
    [SaleReturnFactorNo],
    [SaleReturnFactorDate],
    [SaleReturnFactorTime],
    [LegalNo],
    [GInvID],
    [GBranchID],
    [GCustomerID],
    [ReceiptTypeCode],
    [SaleReturnFactorStatusCode],
    [TypeSaleReturnCode],
    [TransferLocationCode],
    [GMabnaOperID],
    [MabnaKind],
    [AccYear],
    [SaleReturnFactorDesc],
    [CreditDuration],
    [Kosor],
    [GMDaryaftAccID],
    [GMPorsantAccID],
    [AtfNo],
    [IsPersonal],
    [GSubDetailID5],
    [GSubDetailID4],
    [GCreatedBy],
    [CreatedDate],
    [CustomerCardNo],
    [CustomerCardPrice],
    [GCompanyID],
    [GDistributorID],
    [Reserved],
    [MashmolKindCode],
    [IsLegal],
    [DebitTafzilID4],
    [DebitTafzilID5],
	[DebitTafzilID6],
	[CreditTafzilID4],
	[CreditTafzilID5],
	[CreditTafzilID6],
	[GMSaleAccCodeID],
	[SaveSanad],
    [SendToMoadian],
    [MoadianRefrenceId],
    [MoadianUID],
    [TaxId],
    [InvoiceTemplateCode],
    [TasvieMethodCode],
    [CashPrice],
    [CreditPrice],
    [CustPersonTypeCode],
    [ForceVAT],
    [IsOffline]
) VALUES (
    @GSaleReturnFactorMasterID,
    @SaleReturnFactorNo,
    @SaleReturnFactorDate,
    ISNULL(@SaleReturnFactorTime, '07:07'),
    @LegalNo,
    @GInvID,
    @GBranchID,
    @GCustomerID,
    @ReceiptTypeCode,
    @SaleReturnFactorStatusCode,
    @TypeSaleReturnCode,
    @TransferLocationCode,
    @GMabnaOperID,
    @MabnaKind,
    @AccYear,
    @SaleReturnFactorDesc,
    @CreditDuration,
    @Kosor,
    @GMDaryaftAccID,
    @GMPorsantAccID,
    @AtfNo,
    @IsPersonal,
    @GSubDetailID5,
    @GSubDetailID4,
    @GCreatedBy,
    @CreatedDate,
    @CustomerCardNo,
    @CustomerCardPrice,
    @GCompanyID,
    @GDistributorID,
    @Reserved,
    @MashmolKindCode,
    @IsLegal,
    @DebitTafzilID4,
    @DebitTafzilID5,
	@DebitTafzilID6,
	@CreditTafzilID4,
	@CreditTafzilID5,
	@CreditTafzilID6,
	@GMSaleAccCodeID,
	@SaveSanad,
    @SendToMoadian,
    @MoadianRefrenceId,
    @MoadianUID,
    @TaxId,
    @InvoiceTemplateCode,
    @TasvieMethodCode,
    @CashPrice,
    @CreditPrice,
    @CustPersonTypeCode,
    @ForceVAT,
    @IsOffline
)
SELECT @GSaleReturnFactorMasterID AS GSaleReturnFactorMasterID";
// This is the last step, and it runs after the view and the other procedures are already in their
// new form.
ExecuteCommand(str);
        }
    }
}
