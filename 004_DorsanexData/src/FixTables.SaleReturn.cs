/*
 * Brings the sale-return tables, view and stored procedures up to the layout the rest of the data
 * layer reads and writes. It does this by sending a fixed list of T-SQL statements through
 * ExecuteCommand, one after another. The order matters: columns are added before anything reads
 * them, and duplicate factor numbers are renumbered before a unique index needs them to be
 * distinct. The view is altered only after every column it lists exists. The procedures are
 * altered last because they select from that view and write the new columns.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Shares no state across calls except the local cmd1 string, which is overwritten before
        /// each ExecuteCommand. Every statement is plain DDL or DML with no parameters, so all
        /// values here are literals. ALTER VIEW and ALTER PROCEDURE fail if the object is not
        /// already in the database, so this method expects those objects to exist beforehand.
        /// </summary>
        private void SaleReturn()
        {
            // SentStatusCode is nullable and gets no default, so existing rows start as NULL. The
            // update procedure further down sets it back to NULL on every save. The select-all
            // procedure treats NULL as "not sent" when its @SentStatusCode argument is 0.
            string cmd1 = @"ALTER TABLE SaleReturnFactorMaster ADD SentStatusCode int NULL";

            ExecuteCommand(cmd1);

            // GDistributorID is joined to TUA_User in the view to give DistributorName. Because
            // that join is a LEFT OUTER JOIN, a NULL value here still leaves the row in the view.
            cmd1 = @"ALTER TABLE SaleReturnFactorMaster ADD GDistributorID uniqueidentifier NULL";

            ExecuteCommand(cmd1);

            // Adding a NOT NULL column with a named DEFAULT constraint fills every existing row
            // with 0. The UPDATE below then raises some of those rows to 1.
            cmd1 = @"ALTER TABLE [dbo].[SaleReturnFactorMaster] ADD IsLegal bit NOT NULL CONSTRAINT DF_SaleReturnFactorMaster_IsLegal DEFAULT 0";

            ExecuteCommand(cmd1);

            // Existing rows receive 1 from this default. New rows written by the insert procedure
            // get 0 when the caller omits @MashmolKindCode, so old and new rows can differ for the
            // same omission.
            cmd1 = @"ALter TABLE [dbo].[SaleReturnFactorMaster] Add MashmolKindCode int NOT NULL CONSTRAINT DF_SaleReturnFactorMaster_MashmolKindCode DEFAULT 1";
            
            ExecuteCommand(cmd1);

            // Marks a return as legal when its GUID appears as GOperID in VatOperation. This has
            // to run after the IsLegal column above has been added. It only ever sets the flag to
            // 1 and never clears it.
            cmd1 = @"UPDATE [dbo].[SaleReturnFactorMaster] SET IsLegal = CAST(1 AS BIT)
    WHERE GSaleReturnFactorMasterId IN (SELECT [GOperID] FROM [VatOperation])";

            ExecuteCommand(cmd1);

            // The NOT NULL default fills existing rows. The insert and update procedures take
            // @CustomerCardNo with no default, so callers must always pass it.
            cmd1 = @"ALTER TABLE dbo.SaleReturnFactorMaster ADD CustomerCardNo nvarchar(25) NOT NULL CONSTRAINT DF_SaleReturnFactorMaster_CustomerCardNo DEFAULT '0000-0000-0000-0000'";

            ExecuteCommand(cmd1);

            cmd1 = @"ALTER TABLE dbo.SaleReturnFactorMaster ADD CustomerCardPrice decimal(18, 0) NOT NULL CONSTRAINT DF_SaleReturnFactorMaster_CustomerCardPrice DEFAULT 0";

            ExecuteCommand(cmd1);
            
            // All seven columns are dropped in one ALTER statement, which SQL Server runs as a
            // single unit. If any one of them is missing, none of them is dropped.
            cmd1 = @"ALTER TABLE dbo.SaleReturnFactorMaster DROP COLUMN VisitorID, MabnaOperID, OrderStockID, DaryaftID, SanadID, MDaryaftAccID, MPorsantAccID";

            ExecuteCommand(cmd1);

            // Existing rows get 0 here. Note that the procedures default @Reserved differently: 1
            // in the update procedure and 0 in the insert procedure, where it is also typed int.
            cmd1 = @"ALTER TABLE dbo.SaleReturnFactorMaster ADD Reserved bit NOT NULL CONSTRAINT DF_SaleReturnFactorMaster_Reserved DEFAULT 0";

            ExecuteCommand(cmd1);

            // SQL Server will not drop a primary key while a foreign key still references it. That
            // is why the constraints on SaleReturnFactorElement and SaleReturnFactorDetail are
            // dropped first, in the same batch, before PK_SaleReturnFactorMaster.
            cmd1 = @"ALTER TABLE dbo.SaleReturnFactorElement DROP CONSTRAINT FK_SaleReturnFactorElement_SaleReturnFactorMaster
        ALTER TABLE dbo.SaleReturnFactorDetail DROP CONSTRAINT FK_SaleReturnFactorDetail_SaleReturnFactorMaster
        ALTER TABLE dbo.SaleReturnFactorMaster DROP CONSTRAINT PK_SaleReturnFactorMaster";

            ExecuteCommand(cmd1);

            // Rebuilds the primary key as clustered on the GUID column GSaleReturnFactorMasterID.
            // This can only succeed after the previous command has removed the old key under the
            // same name.
            cmd1 = @"ALTER TABLE dbo.SaleReturnFactorMaster ADD CONSTRAINT
        	PK_SaleReturnFactorMaster PRIMARY KEY CLUSTERED
        	(
        	GSaleReturnFactorMasterID
        	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";

            ExecuteCommand(cmd1);

            // Adds three debit and three credit detail-account GUIDs. Each of the six is LEFT
            // JOINed in the view to tblSubDetailGroup to supply a code and a name, so a NULL or
            // unmatched ID yields NULL code and name rather than a missing row.
            cmd1 = @"ALTER TABLE dbo.SaleReturnFactorMaster ADD
	DebitTafzilID4 uniqueidentifier NULL,
	DebitTafzilID5 uniqueidentifier NULL,
	DebitTafzilID6 uniqueidentifier NULL,
	CreditTafzilID4 uniqueidentifier NULL,
	CreditTafzilID5 uniqueidentifier NULL,
	CreditTafzilID6 uniqueidentifier NULL";

            ExecuteCommand(cmd1);

            // Runs only if some (AccYear, SaleReturnFactorNo) pair occurs more than once. When it
            // does, it renumbers every row in every year, not just the duplicates. ROW_NUMBER
            // restarts at 1 for each AccYear and follows date, then old number, then
            // SaleReturnFactorMasterID. The result is zero-padded to six characters. Example: NID
            // 7 gives '000000' + '7' = '0000007', and RIGHT(..., 6) keeps '000007'.
            cmd1 = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[SaleReturnFactorMaster] GROUP BY [AccYear], [SaleReturnFactorNo] HAVING COUNT(*) > 1)
BEGIN
	UPDATE SaleReturnFactorMaster SET [SaleReturnFactorNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM SaleReturnFactorMaster INNER JOIN (
		SELECT GSaleReturnFactorMasterID, ROW_NUMBER() OVER (PARTITION BY AccYear ORDER BY SaleReturnFactorDate, SaleReturnFactorNo, SaleReturnFactorMasterID) AS NID
		FROM SaleReturnFactorMaster) AS PPT ON SaleReturnFactorMaster.GSaleReturnFactorMasterID = PPT.GSaleReturnFactorMasterID
END";

            ExecuteCommand(cmd1);

            // The unique index on (SaleReturnFactorNo, AccYear) would fail to build if duplicates
            // remained. That is why the renumbering step must run first. From here on, inserting
            // or updating to a number already used in the same year is rejected.
            cmd1 = @"CREATE UNIQUE NONCLUSTERED INDEX IX_SaleReturnFactorMaster_No ON dbo.SaleReturnFactorMaster
(
	SaleReturnFactorNo,
	AccYear
) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";

            ExecuteCommand(cmd1);

            // LegalNo is nullable. Both procedures still declare @LegalNo without a default, so
            // callers must pass it, even if only as NULL.
            cmd1 = @"ALTER TABLE dbo.SaleReturnFactorMaster ADD LegalNo nvarchar(10) NULL";

            ExecuteCommand(cmd1);

            cmd1 = @"ALTER TABLE dbo.SaleReturnFactorMaster ADD SaveSanad bit NOT NULL CONSTRAINT DF_SaleReturnFactorMaster_SaveSanad DEFAULT 0";

            ExecuteCommand(cmd1);

            cmd1 = @"ALTER TABLE dbo.SaleReturnFactorMaster ADD GMSaleAccCodeID uniqueidentifier NULL";

            ExecuteCommand(cmd1);

            // '07:07' fills existing rows. The insert procedure uses the same literal when
            // @SaleReturnFactorTime is NULL, so both paths store the same time.
            cmd1 = @"ALTER TABLE dbo.SaleReturnFactorMaster ADD SaleReturnFactorTime nvarchar(5) NOT NULL CONSTRAINT DF_SaleReturnFactorMaster_SaleReturnFactorTime DEFAULT '07:07'";

            ExecuteCommand(cmd1);

            // SendToMoadian and the four nullable columns after it are passed through the view and
            // both procedures unchanged. The update procedure overwrites all of them on every
            // call, including SendToMoadianDateTime, which it never sets.
            cmd1 = @"ALTER TABLE dbo.SaleReturnFactorMaster ADD SendToMoadian bit NOT NULL CONSTRAINT DF_SaleReturnFactorMaster_SendToMoadian DEFAULT 0";

            ExecuteCommand(cmd1);

            cmd1 = @"ALTER TABLE dbo.SaleReturnFactorMaster ADD MoadianRefrenceId nvarchar(50) NULL";

            ExecuteCommand(cmd1);

            cmd1 = @"ALTER TABLE dbo.SaleReturnFactorMaster ADD MoadianUID nvarchar(50) NULL";

            ExecuteCommand(cmd1);

            cmd1 = @"ALTER TABLE dbo.SaleReturnFactorMaster ADD SendToMoadianDateTime datetime NULL";

            ExecuteCommand(cmd1);

            cmd1 = @"ALTER TABLE dbo.SaleReturnFactorMaster ADD TaxId nvarchar(50) NULL";

            ExecuteCommand(cmd1);

            // ForceVAT uses a constraint name with the shorter DF_SaleReturn_ prefix. Any later
            // DROP CONSTRAINT must use that exact name.
            cmd1 = @"ALTER TABLE dbo.SaleReturnFactorMaster ADD ForceVAT BIT NOT NULL CONSTRAINT DF_SaleReturn_ForceVAT DEFAULT CAST(0 AS BIT)";

            ExecuteCommand(cmd1);

            // IsOffline is written only by the insert procedure. The update procedure has no
            // parameter for it, so the value stored at insert time is kept through later saves.
            cmd1 = @"ALTER TABLE dbo.SaleReturnFactorMaster ADD IsOffline bit NOT NULL CONSTRAINT DF_SaleReturn_IsOffline DEFAULT 0";

            ExecuteCommand(cmd1);

            // These five nullable columns are added together in one statement. In the procedures
            // they default to 0 when omitted, never to NULL, so only rows that existed before this
            // step can hold NULL here.
            cmd1 = @"ALTER TABLE dbo.SaleReturnFactorMaster ADD
	InvoiceTemplateCode int NULL,
	TasvieMethodCode int NULL,
	CashPrice decimal(18, 0) NULL,
	CreditPrice decimal(18, 0) NULL,
	CustPersonTypeCode int NULL";

            ExecuteCommand(cmd1);

            // The DEFAULT of 1 marks every existing receipt as created by a sale-return factor.
            // Both select procedures also read a missing receipt as 1 through ISNULL. As a result,
            // ReceiptStockCreateBySaleRet is 0 only when a matching receipt explicitly stores 0.
            cmd1 = @"ALTER TABLE dbo.tblReceiptStock ADD CreateBySaleRetFactor bit NOT NULL CONSTRAINT DF_tblReceiptStock_CreateBySaleRetFactor DEFAULT CAST(1 AS BIT)";

            ExecuteCommand(cmd1);

            // Three separate ALTER TABLE statements are sent as one command, so all three columns
            // are added in the same batch.
            cmd1 = @"ALTER TABLE dbo.SaleReturnFactorMaster ADD IsNine bit NULL
ALTER TABLE dbo.SaleReturnFactorMaster ADD DescNine1 nvarchar(30) NULL
ALTER TABLE dbo.SaleReturnFactorMaster ADD DescNine2 nvarchar(30) NULL";

            ExecuteCommand(cmd1);

            // Builds each row from one of two branches joined by UNION ALL, split on IsPersonal.
            // When IsPersonal = 1, the customer is looked up in TblEmploy and the customer-only
            // columns are filled with constants. When IsPersonal is NULL or 0, the customer is
            // looked up in tblCustomer. Both customer joins are INNER, so a return whose customer
            // is not found in its branch's table is left out of the view. UNION ALL matches
            // columns by position and takes names from the first branch, so any new column must be
            // added at the same position in both lists.
            cmd1 = @"ALTER VIEW [dbo].[View_SaleReturnFactorMaster]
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

            ExecuteCommand(cmd1);

            // Returns one accounting year's returns, limited to rows created by users listed in
            // TUA_ChildUser under @ParentGuCode with CanView = 1. When @SentStatusCode is 0, only
            // rows whose SentStatusCode is NULL are returned; any other value returns them all.
            // The sort is on an nvarchar column, which matches numeric order only for padded
            // numbers: '000010' sorts before '000009' in descending order.
            cmd1 = @"ALTER PROCEDURE [dbo].[usp_SaleReturnFactorMasterSelectAll]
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

            ExecuteCommand(cmd1);

            // Same column list and joins as the select-all procedure, filtered to a single GUID.
            // The primary key and the IsPersonal split in the view mean at most one row comes
            // back. Its result shape must stay in step with the select-all procedure if both are
            // read by the same mapping.
            cmd1 = @"ALTER PROCEDURE [dbo].[usp_SaleReturnFactorMasterSelect]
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

            ExecuteCommand(cmd1);

            // Overwrites every listed column on the row with the given GUID. Optional parameters
            // that the caller omits therefore reset their columns to the parameter default; for
            // example, leaving out @MoadianUID stores NULL. SaleReturnFactorTime is the exception:
            // ISNULL keeps the stored time when NULL is passed. SentStatusCode is always cleared
            // to NULL. GCreatedBy, CreatedDate, GCompanyID and IsOffline are not touched.
            cmd1 = @"ALTER PROCEDURE [dbo].[usp_SaleReturnFactorMasterUpdate]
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

            ExecuteCommand(cmd1);

            // Inserts a row using the caller's GUID and returns that same GUID as a one-column
            // result set. SentStatusCode is not among the inserted columns, so new rows start as
            // NULL, and the select-all procedure lists them as unsent. A factor number already
            // used in the same AccYear is rejected by the unique index created above.
            cmd1 = @"ALTER PROCEDURE [dbo].[usp_SaleReturnFactorMasterInsert]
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

            // This is the last step, so the procedure is replaced only after the view and every
            // column it writes are in place.
            ExecuteCommand(cmd1);
        }
    }
}
