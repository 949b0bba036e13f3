/*
 * Reshapes the SaleRequestMaster table and the SQL objects built on it by sending a fixed sequence
 * of SQL batches through ExecuteCommand, one batch per call, in the order written. SaleRequest
 * first rebuilds the primary key and adds columns. It then renumbers duplicate request numbers so
 * that a unique index can be created, and seeds status codes. Last, it redefines the view and the
 * stored procedures that read and write the new columns. Order matters: columns must exist before
 * the view and procedures that name them are altered, and numbers must be unique before the index
 * is built.
 */
namespace Dorsanex.Data
{
    using System.Data.SqlClient;

    public partial class FixTables
    {
        /// <summary>
        /// Runs every SaleRequestMaster schema and data step in sequence and returns nothing. Each
        /// step is one ExecuteCommand call. Its boolean result is discarded everywhere except after
        /// the status 9 insert, so the next step runs whatever an earlier one reported. Callers
        /// therefore learn nothing about individual failures from this method.
        /// </summary>
        private void SaleRequest()
        {
            #region SaleRequestMaster
            // The existing primary key constraint is dropped first because a table can hold only
            // one primary key and the constraint name has to be free before the next step adds it
            // again.
            string strSql = "ALTER TABLE dbo.SaleRequestMaster DROP CONSTRAINT PK_SaleRequestMaster";
            ExecuteCommand(strSql);

            // Recreates PK_SaleRequestMaster as the clustered key on the GUID column
            // GSaleRequestMasterID. This is the column the view's joins and the update procedure's
            // WHERE clause use to find a single request.
            strSql = "ALTER TABLE dbo.SaleRequestMaster ADD CONSTRAINT\r\n" +
            "\tPK_SaleRequestMaster PRIMARY KEY CLUSTERED\r\n" +
            "\t(\r\n" +
            "\tGSaleRequestMasterID\r\n" +
            "\t) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(strSql);

            // GInvId is nullable, so existing rows receive NULL and the insert and update
            // procedures can default it to null when callers omit it.
            strSql = "ALTER TABLE dbo.SaleRequestMaster ADD GInvId uniqueidentifier NULL";
            ExecuteCommand(strSql);

            // These four reference columns are nullable GUIDs. The view reaches them through LEFT
            // OUTER JOINs, so a request with none of them set still appears, with NULL codes and
            // names.
            strSql = "ALTER TABLE dbo.SaleRequestMaster ADD\r\n" +
            "\tGContractId uniqueidentifier NULL,\r\n" +
            "\tCenterProjectId1 uniqueidentifier NULL,\r\n" +
            "\tCenterProjectId2 uniqueidentifier NULL,\r\n" +
            "\tMasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(strSql);

            // CurrencyRate is NOT NULL, so it needs a default: the DEFAULT 0 constraint fills
            // every existing row with 0 when the column is added, and the procedures pass 0 when
            // callers omit the rate. The three other columns are nullable.
            strSql = "ALTER TABLE dbo.SaleRequestMaster ADD\r\n" +
            "\tEstelamNo nvarchar(20) NULL,\r\n" +
            "\tEstelamDate nvarchar(10) NULL,\r\n" +
            "\tGCurrencyTypeID uniqueidentifier NULL,\r\n" +
            "\tCurrencyRate money NOT NULL CONSTRAINT DF_SaleRequestMaster_CurrencyRate DEFAULT 0";
            ExecuteCommand(strSql);

            // RequestMan holds up to 100 characters. The procedures default it to an empty string
            // rather than NULL.
            strSql = "ALTER TABLE dbo.SaleRequestMaster ADD RequestMan nvarchar(100) NULL";
            ExecuteCommand(strSql);

            // The four date-like columns are text of up to ten characters, so the database applies
            // no date checks to them. PenaltyPercent keeps eight decimal places, while
            // PenaltyPrice has scale 0 and stores whole numbers only.
            strSql = "ALTER TABLE dbo.SaleRequestMaster ADD\r\n" +
            "\tFaniExpireDate nvarchar(10) NULL,\r\n" +
            "\tMaliExpireDate nvarchar(10) NULL,\r\n" +
            "\tMohlatTahvilDate nvarchar(10) NULL,\r\n" +
            "\tMainTahvilDate nvarchar(10) NULL,\r\n" +
            "\tPenaltyPercent decimal(18, 8) NULL,\r\n" +
            "\tPenaltyPrice decimal(18, 0) NULL";
            ExecuteCommand(strSql);

            // Renumbering runs only when at least one AccYear has two or more rows sharing a
            // SaleRequestNo. When it runs, it rewrites the number of every row in every year, not
            // just the duplicated ones. ROW_NUMBER restarts at 1 in each AccYear, ordered by date,
            // then old number, then SaleRequestMasterID. The result is zero-padded to six
            // characters: NID 7 gives '0000007', and RIGHT(..., 6) keeps '000007'. Past 999999
            // only the last six digits survive, so 1234567 becomes '234567'. This has to precede
            // the unique index, or index creation would fail on duplicates.
            strSql = "IF EXISTS (SELECT TOP 1 1 FROM [dbo].[SaleRequestMaster] GROUP BY [AccYear], [SaleRequestNo] HAVING COUNT(*) > 1)\r\n" +
            "BEGIN\r\n" +
            "\tUPDATE SaleRequestMaster SET [SaleRequestNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)\r\n" +
            "\tFROM SaleRequestMaster INNER JOIN (\r\n" +
            "\t\tSELECT GSaleRequestMasterID, ROW_NUMBER() OVER (PARTITION BY AccYear ORDER BY SaleRequestDate, SaleRequestNo, SaleRequestMasterID) AS NID\r\n" +
            "\t\tFROM SaleRequestMaster) AS PPT ON SaleRequestMaster.GSaleRequestMasterID = PPT.GSaleRequestMasterID\r\n" +
            "END";
            ExecuteCommand(strSql);

            // The unique index on (SaleRequestNo, AccYear) lets the same number repeat across
            // years but not within one year. From here on, any insert or update that repeats a
            // number inside a year is rejected by the server.
            strSql = "CREATE UNIQUE NONCLUSTERED INDEX IX_SaleRequestMaster_No ON dbo.SaleRequestMaster\r\n" +
            "(\r\n" +
            "\tSaleRequestNo,\r\n" +
            "\tAccYear\r\n" +
            ") WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(strSql);

            // Seeds status codes 1 to 6 in a single batch of six INSERT statements. The names are
            // stored as Unicode literals through the N prefix. Codes 8, 9 and 11 are inserted
            // separately below, each in its own call.
            strSql = "INSERT INTO SaleRequestStatus (SaleRequestStatusCode, SaleRequestStatusName) VALUES (1, N'ثبت شده')\r\n" +
                    "                    INSERT INTO SaleRequestStatus (SaleRequestStatusCode, SaleRequestStatusName) VALUES (2, N'ارسال به تولید')\r\n" +
                    "                    INSERT INTO SaleRequestStatus (SaleRequestStatusCode, SaleRequestStatusName) VALUES (3, N'تائید شده')\r\n" +
                    "                    INSERT INTO SaleRequestStatus (SaleRequestStatusCode, SaleRequestStatusName) VALUES (4, N'تبدیل به فاکتور')\r\n" +
                    "                    INSERT INTO SaleRequestStatus (SaleRequestStatusCode, SaleRequestStatusName) VALUES (5, N'تبدیل به پیش فاکتور')\r\n" +
                    "                    INSERT INTO SaleRequestStatus (SaleRequestStatusCode, SaleRequestStatusName) VALUES (6, N'تبدیل به حواله انبار')";
            ExecuteCommand(strSql);

            // Code 8 is used by the final SelectByStatus procedure, which returns status 8 rows
            // for every requested status and from every year.
            strSql = "INSERT INTO SaleRequestStatus (SaleRequestStatusCode, SaleRequestStatusName) VALUES (8, N'پیگیری')";
            ExecuteCommand(strSql);

            // This insert's result is the one checked in the method. Its success decides whether
            // existing requests are moved from status 3 to status 9.
            strSql = "INSERT INTO SaleRequestStatus (SaleRequestStatusCode, SaleRequestStatusName) VALUES (9, N'ابطال شده')";
            if (ExecuteCommand(strSql))
            {
                // Resets the name of code 3 to the same text the seeding batch gives it. This runs
                // only in a pass where the status 9 row was reported as inserted.
                strSql = "UPDATE SaleRequestStatus SET SaleRequestStatusName = N'تائید شده' WHERE SaleRequestStatusCode = 3";
                ExecuteCommand(strSql);
                // Moves every request currently at status 3 to status 9. It runs after the status
                // 9 row is inserted, so the view's join to SaleRequestStatus finds a name for the
                // new code. If the branch ran again, requests that reached status 3 since would
                // move too.
                strSql = "UPDATE SaleRequestMaster SET SaleRequestStatusCode = 9 WHERE SaleRequestStatusCode = 3";
                ExecuteCommand(strSql);
            }

            // Code 11 is seeded unconditionally and is not referenced by the procedures defined in
            // this method.
            strSql = "INSERT INTO SaleRequestStatus (SaleRequestStatusCode, SaleRequestStatusName) VALUES (11, N'لغو شده')";
            ExecuteCommand(strSql);

            // ForceVAT is added as NOT NULL with a default of 0, so all existing rows start at 0.
            // The insert and update procedures also default @ForceVAT to 0.
            strSql = "ALTER TABLE dbo.SaleRequestMaster ADD ForceVAT BIT NOT NULL CONSTRAINT DF_SaleRequestMaster_ForceVAT DEFAULT CAST(0 AS BIT)";
            ExecuteCommand(strSql);

            // Both columns are nullable and neither procedure below writes them. The view exposes
            // CancelBy together with the matching user name as CancelByName.
            strSql = "ALTER TABLE dbo.SaleRequestMaster ADD\r\n" +
            "    CancelBy uniqueidentifier NULL,\r\n" +
            "    CancelDate nvarchar(10) NULL";
            ExecuteCommand(strSql);

            // The view joins two SELECTs with UNION ALL. Both lists must keep the same column
            // count, order and compatible types, so any column added here must go into both
            // branches at the same position. The first branch takes rows with IsPersonal = 1 and
            // inner-joins tblEmploy for customer data. It fills the customer columns that table
            // lacks with '', 0 or NULL placeholders and a fixed CustTypeCode of 2. The second
            // branch takes IsPersonal 0 or NULL and reads tblCustomer. Its INNER JOINs on type and
            // status drop rows whose codes are missing. OUTER APPLY with TOP 1 and no ORDER BY
            // gives at most one visitor name per request, and which one is not fixed.
            strSql = "ALTER VIEW [dbo].[View_SaleRequestMaster]\r\n" +
            "AS\r\n" +
            "SELECT  SRM.SaleRequestMasterID, SRM.GSaleRequestMasterID, SRM.SaleRequestNo, TahvilDate, SRM.SaleRequestDate, SRM.GBranchID, SRM.ForceVAT,\r\n" +
            "    SRM.ReceiptTypeCode, SRM.GInvId, InvCode, InvName, SRM.SaleRequestStatusCode, SRM.TypeSaleCode, Branches.BranchName,\r\n" +
            "    SRM.TransferLocationCode, SRM.AccYear, SRM.Descriptions, SRM.CreditDuration, '' AS NationalID, SRM.AtfNo, SRM.GSubDetailID5,\r\n" +
            "    SRM.IsPersonal, SRM.GSubDetailID4, SRM.GCustomerID, EMP.empCode AS CustNo, EMP.empName + ' ' + EMP.empFamily AS CustName,\r\n" +
            "    EMP.empAddress AS [Address], EMP.empTel AS Phone, '' AS Mobile, '' AS FaxNo, NULL AS SubDetailID, 0 AS Status, 0 AS SaleStatus,\r\n" +
            "    '' AS EshterakNo, 0 AS Credit, 0 AS CreditChkd, '' AS CompanyName, '' AS EconomNo, '' AS RegistNo, '' AS PostCode, NULL AS GProvinceID,\r\n" +
            "    NULL AS GCityID, '' AS Email, '' AS WebSite, '' AS CustDesc, '' AS CityTelCode, '' AS Semat, 0 AS UserCount, 2 AS CustTypeCode,\r\n" +
            "    0 AS CallStatus, '' AS CallWithEmailSend, '' AS CallWithFax, '' AS CallWithLetter, '' AS CallWithTel, NULL AS GCrmIndustryID,\r\n" +
            "    '' AS Ranking, '' AS CityNameFarsi, '' AS ProvinceName, '' AS CrmIndustryTitle, SRM.TotalSumEfect, SRM.GCreatedBy, SRM.CreatedDate,\r\n" +
            "    SRM.GLastUpdatedBy, SRM.LastUpdatedDate, SRM.GOkBy, SRM.OkDate, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName,\r\n" +
            "    TUA_User_2.uName AS OkByName, T1.VizitorName, SRM.UserId, SRM.GCompanyID,[SaleRequestDescript1], [SaleRequestDescript2],[SaleRequestDescript3]\r\n" +
            "    ,[SaleRequestDescript4],[SaleRequestDescript5], SRM.SaleRequestTypeCode, SaleRequestTypeName, SRM.GCustVendorID, SRM.RequestNumber,\r\n" +
            "    Cust.CustName AS CustVendorName, SaleRequestStatusName, SRM.GOrderStockID, SRM.CreatedTime, SRM.LastUpdatedTime, SRM.OkTime, GDistributorID,\r\n" +
            "\tDistributor.[uID] AS DistributorName, Sr.SubDetailCode AS ContractNo, Sr.SubDetailName AS ContractName, Mu.MasrafUnitCode,\r\n" +
            "    Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName,\r\n" +
            "\tSRM.GContractId, SRM.CenterProjectId1, SRM.CenterProjectId2, SRM.MasrafUnitId, SRM.GCurrencyTypeID, Cu.CurrencyTypeName, SRM.CurrencyRate, SRM.EstelamDate,\r\n" +
            "    SRM.EstelamNo, SRM.RequestMan, SRM.FaniExpireDate, SRM.MaliExpireDate, SRM.MohlatTahvilDate, SRM.MainTahvilDate, SRM.PenaltyPercent, SRM.PenaltyPrice,\r\n" +
            "\tSRM.CancelBy, SRM.CancelDate, Cb.uName AS CancelByName\r\n" +
            "FROM dbo.SaleRequestMaster AS SRM INNER JOIN dbo.tblEmploy AS EMP ON SRM.GCustomerID = EMP.GempID LEFT OUTER JOIN\r\n" +
            "    dbo.TUA_User ON SRM.GCreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN\r\n" +
            "    dbo.TUA_User AS TUA_User_2 ON SRM.GOkBy = TUA_User_2.GuCode LEFT OUTER JOIN\r\n" +
            "    dbo.TUA_User AS TUA_User_1 ON SRM.GLastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN\r\n" +
            "    dbo.TUA_User AS Distributor ON SRM.GDistributorID = Distributor.GuCode LEFT OUTER JOIN\r\n" +
            "    dbo.Branches ON SRM.GBranchID = Branches.GBranchID LEFT OUTER JOIN\r\n" +
            "    dbo.CustVendor  ON SRM.GCustVendorID = CustVendor.GCustVendorID LEFT OUTER JOIN\r\n" +
            "    dbo.tblCustomer AS Cust ON Cust.GCustomerID = dbo.CustVendor.GCustomerID LEFT OUTER JOIN\r\n" +
            "    dbo.tblInv ON SRM.GInvId = dbo.tblInv.GCustomerID OUTER APPLY\r\n" +
            "    (SELECT TOP 1 View_AllVisitors.VizitorName, PTV1.GSaleRequestId\r\n" +
            "        FROM  dbo.SaleRequestToVisitor PTV1 INNER JOIN View_AllVisitors ON PTV1.GVisitorID = View_AllVisitors.GVisitorID\r\n" +
            "        WHERE PTV1.GSaleRequestId = SRM.GSaleRequestMasterID) T1 LEFT OUTER JOIN\r\n" +
            "    SaleRequestType ON SaleRequestType.SaleRequestTypeCode = SRM.SaleRequestTypeCode LEFT OUTER JOIN\r\n" +
            "    SaleRequestStatus ON SRM.SaleRequestStatusCode = SaleRequestStatus.SaleRequestStatusCode LEFT OUTER JOIN\r\n" +
            "    dbo.tblSubDetailGroup AS Sr ON SRM.GContractId = Sr.GSubDetailID LEFT OUTER JOIN\r\n" +
            "    dbo.View_CenterProjects AS Vcp1 ON SRM.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
            "    dbo.View_CenterProjects AS Vcp2 ON SRM.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
            "    dbo.MasrafUnit AS Mu ON SRM.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN\r\n" +
            "    dbo.CurrencyType AS Cu ON SRM.GCurrencyTypeID = Cu.GCurrencyTypeID LEFT OUTER JOIN\r\n" +
            "    dbo.TUA_User AS Cb ON SRM.CancelBy = Cb.GuCode\r\n" +
            "WHERE  SRM.IsPersonal = 1\r\n" +
            "UNION ALL\r\n" +
            "SELECT SRM.SaleRequestMasterID, SRM.GSaleRequestMasterID, SRM.SaleRequestNo, TahvilDate, SRM.SaleRequestDate, SRM.GBranchID, SRM.ForceVAT, SRM.ReceiptTypeCode,\r\n" +
            "\tSRM.GInvId, InvCode, InvName, SRM.SaleRequestStatusCode, SRM.TypeSaleCode, Branches.BranchName, SRM.TransferLocationCode, SRM.AccYear,\r\n" +
            "    SRM.Descriptions, SRM.CreditDuration, Cust.NationalID, SRM.AtfNo, SRM.GSubDetailID5, SRM.IsPersonal, SRM.GSubDetailID4, Cust.GCustomerID,\r\n" +
            "    Cust.CustNo, Cust.CustName, Cust.Address, Cust.Phone, Cust.Mobile, Cust.FaxNo, Cust.GSubDetailID, Cust.Status, Cust.SaleStatus, Cust.EshterakNo,\r\n" +
            "    Cust.Credit, Cust.CreditChkd, Cust.CompanyName, Cust.EconomNo, Cust.RegistNo, Cust.PostCode, Cust.GProvinceID, Cust.GCityID, Cust.Email,\r\n" +
            "    Cust.WebSite, Cust.CustDesc, Cust.CityTelCode, Cust.Semat, Cust.UserCount, Cust.CustTypeCode, Cust.CallStatus, Cust.CallWithEmailSend,\r\n" +
            "    Cust.CallWithFax, Cust.CallWithLetter, Cust.CallWithTel, Cust.GCrmIndustryID, Cust.Ranking, dbo.Cities.CityNameFarsi, dbo.Province.ProvinceName,\r\n" +
            "    dbo.CrmIndustry.CrmIndustryTitle, SRM.TotalSumEfect, SRM.GCreatedBy, SRM.CreatedDate, SRM.GLastUpdatedBy, SRM.LastUpdatedDate, SRM.GOkBy,\r\n" +
            "    SRM.OkDate, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, TUA_User_2.uName AS OkByName, T2.VizitorName,\r\n" +
            "    SRM.UserId, SRM.GCompanyID,[SaleRequestDescript1], [SaleRequestDescript2],[SaleRequestDescript3], [SaleRequestDescript4],[SaleRequestDescript5],\r\n" +
            "    SRM.SaleRequestTypeCode, SaleRequestTypeName, SRM.GCustVendorID, SRM.RequestNumber, TbCust.CustName AS CustVendorName, SaleRequestStatusName,\r\n" +
            "    SRM.GOrderStockID, SRM.CreatedTime, SRM.LastUpdatedTime, SRM.OkTime, GDistributorID, Distributor.[uID] AS DistributorName, Sr.SubDetailCode AS ContractNo,\r\n" +
            "\tSr.SubDetailName AS ContractName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2,\r\n" +
            "\tVcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, SRM.GContractId, SRM.CenterProjectId1, SRM.CenterProjectId2, SRM.MasrafUnitId, SRM.GCurrencyTypeID,\r\n" +
            "    Cu.CurrencyTypeName, SRM.CurrencyRate, SRM.EstelamDate, SRM.EstelamNo, SRM.RequestMan, SRM.FaniExpireDate, SRM.MaliExpireDate, SRM.MohlatTahvilDate,\r\n" +
            "    SRM.MainTahvilDate, SRM.PenaltyPercent, SRM.PenaltyPrice, SRM.CancelBy, SRM.CancelDate, Cb.uName AS CancelByName\r\n" +
            "FROM  dbo.SaleRequestMaster AS SRM INNER JOIN\r\n" +
            "    dbo.tblCustomer AS Cust ON SRM.GCustomerID = Cust.GCustomerID INNER JOIN\r\n" +
            "    SaleRequestType ON SaleRequestType.SaleRequestTypeCode = SRM.SaleRequestTypeCode INNER JOIN\r\n" +
            "    SaleRequestStatus ON SRM.SaleRequestStatusCode = SaleRequestStatus.SaleRequestStatusCode LEFT OUTER JOIN\r\n" +
            "    dbo.Cities ON Cust.GCityID = dbo.Cities.GCitiesID LEFT OUTER JOIN\r\n" +
            "    dbo.Province ON Cust.GProvinceID = dbo.Province.GProvinceID LEFT OUTER JOIN\r\n" +
            "    dbo.CrmIndustry ON Cust.GCrmIndustryID = dbo.CrmIndustry.GCrmIndustryID LEFT OUTER JOIN\r\n" +
            "    dbo.TUA_User ON SRM.GCreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN\r\n" +
            "    dbo.TUA_User AS TUA_User_2 ON SRM.GOkBy = TUA_User_2.GuCode LEFT OUTER JOIN\r\n" +
            "    dbo.TUA_User AS TUA_User_1 ON SRM.GLastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN\r\n" +
            "    dbo.TUA_User AS Distributor ON SRM.GDistributorID = Distributor.GuCode  LEFT OUTER JOIN\r\n" +
            "    dbo.CustVendor ON SRM.GCustVendorID = CustVendor.GCustVendorID LEFT OUTER JOIN\r\n" +
            "    dbo.tblCustomer AS TbCust ON TbCust.GCustomerID = dbo.CustVendor.GCustomerID LEFT OUTER JOIN\r\n" +
            "    dbo.Branches ON SRM.GBranchID = Branches.GBranchID LEFT OUTER JOIN\r\n" +
            "    dbo.tblInv ON SRM.GInvId = dbo.tblInv.GCustomerID OUTER APPLY\r\n" +
            "    (SELECT TOP 1 View_AllVisitors.VizitorName, PTV.GSaleRequestId\r\n" +
            "        FROM  dbo.SaleRequestToVisitor PTV INNER JOIN View_AllVisitors ON PTV.GVisitorID = View_AllVisitors.GVisitorID\r\n" +
            "        WHERE PTV.GSaleRequestId = SRM.GSaleRequestMasterID) T2 LEFT OUTER JOIN\r\n" +
            "    dbo.tblSubDetailGroup AS Sr ON SRM.GContractId = Sr.GSubDetailID LEFT OUTER JOIN\r\n" +
            "    dbo.View_CenterProjects AS Vcp1 ON SRM.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
            "    dbo.View_CenterProjects AS Vcp2 ON SRM.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
            "    dbo.MasrafUnit AS Mu ON SRM.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN\r\n" +
            "    dbo.CurrencyType AS Cu ON SRM.GCurrencyTypeID = Cu.GCurrencyTypeID LEFT OUTER JOIN\r\n" +
            "    dbo.TUA_User AS Cb ON SRM.CancelBy = Cb.GuCode\r\n" +
            "WHERE  ISNULL(SRM.IsPersonal, 0) = 0";
            // The view is altered only after the columns it selects were added above. ALTER VIEW
            // would fail if SaleRequestMaster lacked any of them.
            ExecuteCommand(strSql);

            // The insert procedure creates the key itself with NEWID(), inserts one row, and
            // returns the new GUID as a one-row result set named GSaleRequestMasterID. SET NOCOUNT
            // ON suppresses the row-count message so that SELECT is the only output. Parameters
            // after @CreatedTime have defaults (NULL, '', or 0), so callers can omit the newer
            // columns. Omitted strings become '' rather than NULL. LastUpdatedTime and OkTime are
            // not in the column list, so a new row does not get values for them from this insert.
            strSql = "ALTER PROCEDURE [dbo].[usp_SaleRequestMasterInsert]\r\n" +
            "(\r\n" +
            "    @SaleRequestNo nvarchar(50),\r\n" +
            "    @SaleRequestDate char(10),\r\n" +
            "    @GBranchID uniqueidentifier,\r\n" +
            "    @GCustomerID uniqueidentifier,\r\n" +
            "    @ReceiptTypeCode tinyint,\r\n" +
            "    @SaleRequestStatusCode tinyint,\r\n" +
            "    @TypeSaleCode tinyint,\r\n" +
            "    @TransferLocationCode tinyint,\r\n" +
            "    @TotalSumEfect tinyint,\r\n" +
            "    @CreditDuration int,\r\n" +
            "    @AccYear int,\r\n" +
            "    @GCreatedBy uniqueidentifier,\r\n" +
            "    @CreatedDate nchar(10),\r\n" +
            "    @GLastUpdatedBy uniqueidentifier,\r\n" +
            "    @LastUpdatedDate nchar(10),\r\n" +
            "    @GOkBy uniqueidentifier,\r\n" +
            "    @OkDate nchar(10),\r\n" +
            "    @Descriptions nvarchar(500),\r\n" +
            "    @AtfNo nvarchar(50),\r\n" +
            "    @GSubDetailID4 uniqueidentifier,\r\n" +
            "    @GSubDetailID5 uniqueidentifier,\r\n" +
            "    @IsPersonal bit,\r\n" +
            "    @GCompanyID uniqueidentifier,\r\n" +
            "    @SaleRequestDescript1 nvarchar(500),\r\n" +
            "    @SaleRequestDescript2 nvarchar(500),\r\n" +
            "    @SaleRequestDescript3 nvarchar(500),\r\n" +
            "    @SaleRequestDescript4 nvarchar(500),\r\n" +
            "    @SaleRequestDescript5 nvarchar(500),\r\n" +
            "    @SaleRequestTypeCode int,\r\n" +
            "    @GCustVendorID uniqueidentifier,\r\n" +
            "    @RequestNumber nvarchar(10),\r\n" +
            "    @TahvilDate nvarchar(10),\r\n" +
            "    @CreatedTime nvarchar(8),\r\n" +
            "    @GOrderStockID uniqueidentifier = null,\r\n" +
            "    @GDistributorID uniqueidentifier = null,\r\n" +
            "    @GInvId uniqueidentifier = null,\r\n" +
            "    @GContractId uniqueidentifier = NULL,\r\n" +
            "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
            "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
            "    @MasrafUnitId uniqueidentifier = NULL,\r\n" +
            "    @EstelamNo nvarchar(20) = '',\r\n" +
            "\t@EstelamDate nvarchar(10) = '',\r\n" +
            "\t@GCurrencyTypeID uniqueidentifier = NULL,\r\n" +
            "\t@CurrencyRate money = 0,\r\n" +
            "    @RequestMan nvarchar(100) = '',\r\n" +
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
            "DECLARE @GSaleRequestMasterID uniqueidentifier\r\n" +
            "SET @GSaleRequestMasterID = NEWID()\r\n" +
            "INSERT INTO [SaleRequestMaster] (\r\n" +
            "    [GSaleRequestMasterID],\r\n" +
            "    [SaleRequestNo],\r\n" +
            "    [SaleRequestDate],\r\n" +
            "    [GBranchID],\r\n" +
            "    [GCustomerID],\r\n" +
            "    [ReceiptTypeCode],\r\n" +
            "    [SaleRequestStatusCode],\r\n" +
            "    [TypeSaleCode],\r\n" +
            "    [TransferLocationCode],\r\n" +
            "    [TotalSumEfect],\r\n" +
            "    [CreditDuration],\r\n" +
            "    [AccYear],\r\n" +
            "    [GCreatedBy],\r\n" +
            "    [CreatedDate],\r\n" +
            "    [GLastUpdatedBy],\r\n" +
            "    [LastUpdatedDate],\r\n" +
            "    [GOkBy],\r\n" +
            "    [OkDate],\r\n" +
            "    [Descriptions],\r\n" +
            "    [AtfNo],\r\n" +
            "    [GSubDetailID4],\r\n" +
            "    [GSubDetailID5],\r\n" +
            "    [IsPersonal],\r\n" +
            "    [GCompanyID],\r\n" +
            "    [SaleRequestDescript1],\r\n" +
            "    [SaleRequestDescript2],\r\n" +
            "    [SaleRequestDescript3],\r\n" +
            "    [SaleRequestDescript4],\r\n" +
            "    [SaleRequestDescript5],\r\n" +
            "    [SaleRequestTypeCode],\r\n" +
            "    [GCustVendorID],\r\n" +
            "    [RequestNumber],\r\n" +
            "    [TahvilDate],\r\n" +
            "    [GOrderStockID],\r\n" +
            "    [CreatedTime],\r\n" +
            "    [GDistributorID],\r\n" +
            "    [GInvId],\r\n" +
            "    [GContractId],\r\n" +
            "    [CenterProjectId1],\r\n" +
            "    [CenterProjectId2],\r\n" +
            "    [MasrafUnitId],\r\n" +
            "    [EstelamNo],\r\n" +
            "\t[EstelamDate],\r\n" +
            "\t[GCurrencyTypeID],\r\n" +
            "\t[CurrencyRate],\r\n" +
            "    [RequestMan],\r\n" +
            "    [FaniExpireDate],\r\n" +
            "\t[MaliExpireDate],\r\n" +
            "\t[MohlatTahvilDate],\r\n" +
            "\t[MainTahvilDate],\r\n" +
            "\t[PenaltyPercent],\r\n" +
            "\t[PenaltyPrice],\r\n" +
            "    [ForceVAT]\r\n" +
            ") VALUES (\r\n" +
            "    @GSaleRequestMasterID,\r\n" +
            "    @SaleRequestNo,\r\n" +
            "    @SaleRequestDate,\r\n" +
            "    @GBranchID,\r\n" +
            "    @GCustomerID,\r\n" +
            "    @ReceiptTypeCode,\r\n" +
            "    @SaleRequestStatusCode,\r\n" +
            "    @TypeSaleCode,\r\n" +
            "    @TransferLocationCode,\r\n" +
            "    @TotalSumEfect,\r\n" +
            "    @CreditDuration,\r\n" +
            "    @AccYear,\r\n" +
            "    @GCreatedBy,\r\n" +
            "    @CreatedDate,\r\n" +
            "    @GLastUpdatedBy,\r\n" +
            "    @LastUpdatedDate,\r\n" +
            "    @GOkBy,\r\n" +
            "    @OkDate,\r\n" +
            "    @Descriptions,\r\n" +
            "    @AtfNo,\r\n" +
            "    @GSubDetailID4,\r\n" +
            "    @GSubDetailID5,\r\n" +
            "    @IsPersonal,\r\n" +
            "    @GCompanyID,\r\n" +
            "    @SaleRequestDescript1,\r\n" +
            "    @SaleRequestDescript2,\r\n" +
            "    @SaleRequestDescript3,\r\n" +
            "    @SaleRequestDescript4,\r\n" +
            "    @SaleRequestDescript5,\r\n" +
            "    @SaleRequestTypeCode,\r\n" +
            "    @GCustVendorID,\r\n" +
            "    @RequestNumber,\r\n" +
            "    @TahvilDate,\r\n" +
            "    @GOrderStockID,\r\n" +
            "    @CreatedTime,\r\n" +
            "    @GDistributorID,\r\n" +
            "    @GInvId,\r\n" +
            "    @GContractId,\r\n" +
            "    @CenterProjectId1,\r\n" +
            "    @CenterProjectId2,\r\n" +
            "    @MasrafUnitId,\r\n" +
            "    @EstelamNo,\r\n" +
            "\t@EstelamDate,\r\n" +
            "\t@GCurrencyTypeID,\r\n" +
            "\t@CurrencyRate,\r\n" +
            "    @RequestMan,\r\n" +
            "    @FaniExpireDate,\r\n" +
            "\t@MaliExpireDate,\r\n" +
            "\t@MohlatTahvilDate,\r\n" +
            "\t@MainTahvilDate,\r\n" +
            "\t@PenaltyPercent,\r\n" +
            "\t@PenaltyPrice,\r\n" +
            "    @ForceVAT\r\n" +
            ")\r\n" +
            "SELECT @GSaleRequestMasterID AS GSaleRequestMasterID";
            // Runs after the column additions above, because the procedure body names those
            // columns.
            ExecuteCommand(strSql);

            // Updates the single row matched by @GSaleRequestMasterID, or no row if the GUID is
            // unknown. The SET list leaves GCreatedBy, CreatedDate, CreatedTime, GOkBy, OkDate,
            // OkTime and GCompanyID as stored, so they keep their inserted values. Every other
            // listed column is overwritten, and the defaults apply. A caller that omits a newer
            // parameter such as @CurrencyRate or @ForceVAT resets that column to 0, '' or NULL
            // instead of keeping it. SaleRequestNo still has to be unique within its AccYear
            // because of the index.
            strSql = "ALTER PROCEDURE [dbo].[usp_SaleRequestMasterUpdate]\r\n" +
            "(\r\n" +
            "    @GSaleRequestMasterID uniqueidentifier,\r\n" +
            "    @SaleRequestNo nvarchar(50),\r\n" +
            "    @SaleRequestDate char(10),\r\n" +
            "    @GBranchID uniqueidentifier,\r\n" +
            "    @GCustomerID uniqueidentifier,\r\n" +
            "    @ReceiptTypeCode tinyint,\r\n" +
            "    @SaleRequestStatusCode tinyint,\r\n" +
            "    @TypeSaleCode tinyint,\r\n" +
            "    @TransferLocationCode tinyint,\r\n" +
            "    @TotalSumEfect tinyint,\r\n" +
            "    @CreditDuration int,\r\n" +
            "    @AccYear int,\r\n" +
            "    @GCreatedBy uniqueidentifier,\r\n" +
            "    @CreatedDate nchar(10),\r\n" +
            "    @GLastUpdatedBy uniqueidentifier,\r\n" +
            "    @LastUpdatedDate nchar(10),\r\n" +
            "    @GOkBy uniqueidentifier,\r\n" +
            "    @OkDate nchar(10),\r\n" +
            "    @Descriptions nvarchar(500),\r\n" +
            "    @AtfNo nvarchar(50),\r\n" +
            "    @GSubDetailID4 uniqueidentifier,\r\n" +
            "    @GSubDetailID5 uniqueidentifier,\r\n" +
            "    @IsPersonal bit,\r\n" +
            "    @SaleRequestDescript1 nvarchar(500),\r\n" +
            "    @SaleRequestDescript2 nvarchar(500),\r\n" +
            "    @SaleRequestDescript3 nvarchar(500),\r\n" +
            "    @SaleRequestDescript4 nvarchar(500),\r\n" +
            "    @SaleRequestDescript5 nvarchar(500),\r\n" +
            "    @SaleRequestTypeCode int,\r\n" +
            "    @GCustVendorID uniqueidentifier,\r\n" +
            "    @RequestNumber nvarchar(10),\r\n" +
            "    @TahvilDate nvarchar(10),\r\n" +
            "    @LastUpdatedTime nvarchar(8),\r\n" +
            "    @GOrderStockID uniqueidentifier = null,\r\n" +
            "    @GDistributorID uniqueidentifier = null,\r\n" +
            "    @GInvId uniqueidentifier = null,\r\n" +
            "    @GContractId uniqueidentifier = NULL,\r\n" +
            "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
            "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
            "    @MasrafUnitId uniqueidentifier = NULL,\r\n" +
            "    @EstelamNo nvarchar(20) = '',\r\n" +
            "\t@EstelamDate nvarchar(10) = '',\r\n" +
            "\t@GCurrencyTypeID uniqueidentifier = NULL,\r\n" +
            "\t@CurrencyRate money = 0,\r\n" +
            "    @RequestMan nvarchar(100) = '',\r\n" +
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
            "    [SaleRequestMaster]\r\n" +
            "SET\r\n" +
            "    [SaleRequestNo] = @SaleRequestNo,\r\n" +
            "    [SaleRequestDate] = @SaleRequestDate,\r\n" +
            "    [GBranchID] = @GBranchID,\r\n" +
            "    [GCustomerID] = @GCustomerID,\r\n" +
            "    [ReceiptTypeCode] = @ReceiptTypeCode,\r\n" +
            "    [SaleRequestStatusCode] = @SaleRequestStatusCode,\r\n" +
            "    [TypeSaleCode] = @TypeSaleCode,\r\n" +
            "    [TransferLocationCode] = @TransferLocationCode,\r\n" +
            "    [TotalSumEfect] = @TotalSumEfect,\r\n" +
            "    [CreditDuration] = @CreditDuration,\r\n" +
            "    [AccYear] = @AccYear,\r\n" +
            "    [GLastUpdatedBy] = @GLastUpdatedBy,\r\n" +
            "    [LastUpdatedDate] = @LastUpdatedDate,\r\n" +
            "    [Descriptions] = @Descriptions,\r\n" +
            "    [AtfNo] = @AtfNo,\r\n" +
            "    [GSubDetailID4] = @GSubDetailID4,\r\n" +
            "    [GSubDetailID5] = @GSubDetailID5,\r\n" +
            "    [IsPersonal] = @IsPersonal,\r\n" +
            "    [SaleRequestDescript1] = @SaleRequestDescript1,\r\n" +
            "    [SaleRequestDescript2] = @SaleRequestDescript2,\r\n" +
            "    [SaleRequestDescript3] = @SaleRequestDescript3,\r\n" +
            "    [SaleRequestDescript4] = @SaleRequestDescript4,\r\n" +
            "    [SaleRequestDescript5] = @SaleRequestDescript5,\r\n" +
            "    [SaleRequestTypeCode] = @SaleRequestTypeCode,\r\n" +
            "    [GCustVendorID] = @GCustVendorID,\r\n" +
            "    [RequestNumber] = @RequestNumber,\r\n" +
            "    [TahvilDate] = @TahvilDate,\r\n" +
            "    [GOrderStockID] = @GOrderStockID,\r\n" +
            "    [LastUpdatedTime] = @LastUpdatedTime,\r\n" +
            "    [GDistributorID] = @GDistributorID,\r\n" +
            "    [GInvId] = @GInvId,\r\n" +
            "    [GContractId] = @GContractId,\r\n" +
            "    [CenterProjectId1] = @CenterProjectId1,\r\n" +
            "    [CenterProjectId2] = @CenterProjectId2,\r\n" +
            "    [MasrafUnitId] = @MasrafUnitId,\r\n" +
            "    [EstelamNo] = @EstelamNo,\r\n" +
            "\t[EstelamDate] = @EstelamDate,\r\n" +
            "\t[GCurrencyTypeID] = @GCurrencyTypeID,\r\n" +
            "\t[CurrencyRate] = @CurrencyRate,\r\n" +
            "\t[RequestMan] = @RequestMan,\r\n" +
            "    [FaniExpireDate] = @FaniExpireDate,\r\n" +
            "\t[MaliExpireDate] = @MaliExpireDate,\r\n" +
            "\t[MohlatTahvilDate] = @MohlatTahvilDate,\r\n" +
            "\t[MainTahvilDate] = @MainTahvilDate,\r\n" +
            "\t[PenaltyPercent] = @PenaltyPercent,\r\n" +
            "\t[PenaltyPrice] = @PenaltyPrice,\r\n" +
            "\t[ForceVAT] = @ForceVAT\r\n" +
            "WHERE [GSaleRequestMasterID] = @GSaleRequestMasterID";
            ExecuteCommand(strSql);

            // Returns view rows for @AccYear plus status 1 rows from any year. Only rows whose
            // creator is listed in TUA_ChildUser under @ParentGuCode with CanView = 1 are
            // included. The LEFT OUTER JOIN adds a Visitors column that is NULL when no match
            // exists. SaleRequestNo is text, so DESC sorts by characters. The six-digit zero
            // padding above keeps that in numeric order for renumbered rows, for example '000010'
            // after '000009'.
            strSql = "ALTER PROCEDURE [dbo].[usp_SaleRequestMasterSelectAll]\r\n" +
            "(\r\n" +
            "    @AccYear int,\r\n" +
            "    @ParentGuCode uniqueidentifier\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "SELECT Srm.*, Visitors\r\n" +
            "FROM  dbo.View_SaleRequestMaster AS Srm LEFT OUTER JOIN View_SaleRequestToVisitor AS Srtv ON Srm.GSaleRequestMasterID = Srtv.GSaleRequestId\r\n" +
            "WHERE (AccYear = @AccYear OR SaleRequestStatusCode = 1) AND\r\n" +
            "        GCreatedBy IN (SELECT GuCode FROM dbo.TUA_ChildUser WHERE ParentGuCode = @ParentGuCode AND CanView = 1)\r\n" +
            "ORDER By SaleRequestNo DESC";
            ExecuteCommand(strSql);

            // CREATE puts the procedure in place where it does not yet exist. The ALTER that
            // follows requires it to exist and sets the body used from then on.
            strSql = "CREATE PROCEDURE [dbo].[usp_SaleRequestMasterSelectByStatus]\r\n" +
            "(\r\n" +
            "    @AccYear int,\r\n" +
            "    @ParentGuCode uniqueidentifier,\r\n" +
            "    @StatusCode tinyint\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "SELECT  *\r\n" +
            "FROM    dbo.View_SaleRequestMaster\r\n" +
            "WHERE (AccYear = @AccYear OR SaleRequestStatusCode = 1) AND\r\n" +
            "        GCreatedBy IN (SELECT GuCode FROM dbo.TUA_ChildUser WHERE ParentGuCode = @ParentGuCode AND CanView = 1) AND\r\n" +
            "        SaleRequestStatusCode = @StatusCode\r\n" +
            "ORDER By SaleRequestNo DESC";
            ExecuteCommand(strSql);

            // The year filter admits @AccYear rows plus status 1, 3 and 8 rows from any year. The
            // status filter keeps exact matches, always keeps status 8, and widens @StatusCode = 1
            // to statuses 1, 3, 6 and 8. So @StatusCode = 1 returns 1, 3 and 8 from any year but 6
            // only from @AccYear. @StatusCode = 4 returns status 4 rows of @AccYear plus status 8
            // rows from any year. The creator restriction is the same as in SelectAll.
            strSql = "ALTER PROCEDURE [dbo].[usp_SaleRequestMasterSelectByStatus]\r\n" +
            "(\r\n" +
            "    @AccYear int,\r\n" +
            "    @ParentGuCode uniqueidentifier,\r\n" +
            "    @StatusCode tinyint\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "SELECT Srm.*, Visitors\r\n" +
            "FROM  dbo.View_SaleRequestMaster AS Srm LEFT OUTER JOIN View_SaleRequestToVisitor AS Srtv ON Srm.GSaleRequestMasterID = Srtv.GSaleRequestId\r\n" +
            "WHERE (AccYear = @AccYear OR SaleRequestStatusCode IN (1, 3, 8)) AND\r\n" +
            "        GCreatedBy IN (SELECT GuCode FROM dbo.TUA_ChildUser WHERE ParentGuCode = @ParentGuCode AND CanView = 1) AND\r\n" +
            "        (SaleRequestStatusCode = @StatusCode OR SaleRequestStatusCode = 8 OR (@StatusCode = 1 AND SaleRequestStatusCode IN (1, 3, 6, 8)))\r\n" +
            "ORDER By SaleRequestNo DESC";
            // Last step. The view this procedure reads was altered earlier in the method, so Srm.*
            // already includes the added columns.
            ExecuteCommand(strSql);
            #endregion
        }
    }
}
