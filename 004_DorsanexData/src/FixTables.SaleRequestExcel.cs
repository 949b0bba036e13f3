/*
 * Brings a database schema up to date by sending T-SQL batches through ExecuteCommand, one private
 * step per feature: a sale-request Excel view and import procedure, a user-to-account table, a
 * one-visitor-per-customer rule, and a broker settings table. The sale-request view and procedure
 * are first created with a throwaway body and then altered, so the real definition is applied
 * whether or not the object already existed. The batches read tables and views such as
 * SaleRequestMaster, View_KalaService and View_AllVisitors. Within each step the batches depend on
 * running in the order written.
 */
#region Using

using System.Data.SqlClient;

#endregion

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region SaleRequest_Excel
        /// <summary>
        /// Installs View_SaleRequestExcel, which flattens sale requests into rows, and
        /// usp_SaleRequestExcel, which imports the staged SaleReqExcel tables back into the
        /// sale-request tables.
        /// </summary>
        private void SaleRequest_Excel()
        {
            // A placeholder body that only makes sure the view exists, so the ALTER below can set
            // its real definition.
            string cmdText = "CREATE VIEW [dbo].[View_SaleRequestExcel]\r\n" +
            "AS\r\n" +
            "SELECT TOP 1 * FROM tblSanad";
            ExecuteCommand(cmdText);

            // The inner join to SaleRequestDetail yields one row per detail line, so a request
            // with no lines does not appear. Every other join is outer, so codes and names come
            // back null when a customer, branch, product, award product, secondary unit or level-5
            // subdetail is not found. The Persian aliases are the same column names the procedure
            // reads from SaleReqExcel.
            cmdText = "ALTER VIEW [dbo].[View_SaleRequestExcel]\r\n" +
"AS\r\n" +
"SELECT Srm.GSaleRequestMasterID, Srm.SaleRequestNo AS [شماره فاکتور], Srm.AtfNo AS عطف, Srm.SaleRequestDate AS تاریخ, Srm.SaleRequestStatusCode AS [کد وضعیت],\r\n" +
"\tSrm.TypeSaleCode AS [کد نحوه فروش], Srm.TransferLocationCode AS [کد محل تحویل], Srm.Descriptions AS [شرح فاکتور], Srm.CreditDuration AS [ماه های اشتراک],\r\n" +
"\tSrm.GBranchID, Br.BranchCode AS [کد مرکز فروش], Br.BranchName AS [نام مرکز فروش], Srm.GCustomerID, Cst.CustNo AS [کد مشتری], Cst.CustName AS [نام مشتری],\r\n" +
"\tSrm.GSubDetailID5, Sdtl5.SubDetailCode AS [کد سطح 5], Sdtl5.SubDetailName AS [نام سطح 5], Srm.GOrderStockID, Srm.SaleRequestDescript1 AS [شرح فاکتور 1],\r\n" +
"    Srm.SaleRequestDescript2 AS [شرح فاکتور 2], Srm.SaleRequestDescript3 AS [شرح فاکتور 3], Srm.SaleRequestDescript4 AS [شرح فاکتور 4],\r\n" +
"\tSrm.SaleRequestDescript5 AS [شرح فاکتور 5], Kl.GGroupID, Kl.GroupCode AS [کد گروه کالا], Kl.GroupName AS [نام گروه کالا], Kl.GroupID, Srd.GKalaID,\r\n" +
"\tKl.KalaNo AS [کد کالا], Kl.barCode AS [بارکد کالا], Kl.FaniNo AS [شماره فنی], Kl.IranCode AS [ایران کد], Kl.KalaName AS [نام کالا], Kl.vahed1 AS واحد,\r\n" +
"\tSrd.GKalaSecUnitID, Su.SecUnitName AS واحد2, Srd.Quantity AS [مقدار فروش], Srd.UnitPrice AS [مبلغ واحد], Srd.SecUnitQuantity AS [مقدار واحد2],\r\n" +
"    Srd.SefareshNo AS [شماره سفارش], Srd.RadyabiNo AS [شماره ردیابی], Srd.Descript AS شرح, Akl.GGroupID AS AwardGGroupID, Akl.GroupCode AS [کد گروه جایزه],\r\n" +
"\tAkl.GroupName AS [نام گروه جایزه], Akl.GroupID AS AwardGroupID, Srd.GAwardKalaID, Akl.KalaNo AS [کد جایزه], Akl.KalaName AS [نام جایزه],\r\n" +
"\tAkl.vahed1 AS [واحد جایزه], Srd.AwardAmount AS [مقدار جایزه], Srm.AccYear, Srm.TahvilDate AS [موعد تحویل]\r\n" +
"FROM  dbo.SaleRequestMaster AS Srm INNER JOIN\r\n" +
"    dbo.SaleRequestDetail AS Srd ON Srm.GSaleRequestMasterID = Srd.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
"    dbo.tblCustomer AS Cst ON Srm.GCustomerID = Cst.GCustomerID LEFT OUTER JOIN\r\n" +
"    dbo.Branches AS Br ON Srm.GBranchID = Br.GBranchId LEFT OUTER JOIN\r\n" +
"    dbo.View_KalaService AS Kl ON Srd.GKalaID = Kl.GKalaID LEFT OUTER JOIN\r\n" +
"    dbo.View_KalaService AS Akl ON Srd.GAwardKalaID = Akl.GKalaID LEFT OUTER JOIN\r\n" +
"    dbo.tblSecondaryUnits AS Su ON Srd.GKalaSecUnitID = Su.GSecUnitID LEFT OUTER JOIN\r\n" +
"    dbo.tblSubDetailGroup AS Sdtl5 ON Srm.GSubDetailID5 = Sdtl5.GSubDetailID";
            ExecuteCommand(cmdText);

            // A placeholder body, replaced by the ALTER below, as with the view.
            cmdText = "CREATE PROCEDURE [dbo].[usp_SaleRequestExcel]\r\n" +
            "AS\r\n" +
            "SELECT TOP 1 * FROM SaleRequestMaster";
            ExecuteCommand(cmdText);

            // Headers are inserted first. A staged row whose GSaleRequestMasterID matches no
            // existing master becomes a new request, with DISTINCT over its header columns, fixed
            // status codes, CreditDuration 12 and GCreatedBy set to @GuCode. A row whose branch
            // code or customer number finds no match creates no master. The new ids are then
            // written back to SaleReqExcel by matching number, date and AccYear among masters
            // created by @GuCode. Each matched master then has its header fields overwritten by
            // the non-null staged values, while TypeSaleCode and CreditDuration stay as they were.
            cmdText = "ALTER PROCEDURE [dbo].[usp_SaleRequestExcel]\r\n" +
"(\r\n" +
"    @FinancialYear int,\r\n" +
"    @GuCode uniqueidentifier,\r\n" +
"\t@KalaYab int\r\n" +
")\r\n" +
"AS\r\n" +
"BEGIN\r\n" +
"\tINSERT INTO [SaleRequestMaster] ([SaleRequestNo], [SaleRequestDate], [ReceiptTypeCode], [SaleRequestStatusCode], [TypeSaleCode], [TransferLocationCode],\r\n" +
"\t\t[AccYear], [Descriptions], [CreditDuration], [AtfNo], [IsPersonal], [GBranchID], [GCustomerID], [GCreatedBy], [GSubDetailID4], [GSubDetailID5],\r\n" +
"\t\t[CreatedDate], [SaleRequestDescript1], [SaleRequestDescript2], [SaleRequestDescript3], [SaleRequestDescript4], [SaleRequestDescript5], TahvilDate)\r\n" +
"\tSELECT DISTINCT [شماره فاکتور], [تاریخ], 1, 1, 1, 3, AccYear, [شرح فاکتور], 12, [عطف], CAST(0 AS BIT), Branches.GBranchID, tblCustomer.GCustomerID, @GuCode,\r\n" +
"\t\ttblCustomer.GSubDetailID, Sdtl.GSubDetailID, [تاریخ], [شرح فاکتور 1], [شرح فاکتور 2], [شرح فاکتور 3], [شرح فاکتور 4], [شرح فاکتور 5], [موعد تحویل]\r\n" +
"\tFROM dbo.SaleReqExcel AS Sre INNER JOIN\r\n" +
"\t\tdbo.Branches ON Sre.[کد مرکز فروش] = dbo.Branches.BranchCode INNER JOIN\r\n" +
"\t\tdbo.tblCustomer ON Sre.[کد مشتری] = dbo.tblCustomer.CustNo LEFT OUTER JOIN\r\n" +
"\t\tdbo.tblSubDetailGroup AS Sdtl ON Sre.[کد سطح 5] = Sdtl.SubDetailCode\r\n" +
"\tWHERE ISNULL(GSaleRequestMasterID, '00000000-0000-0000-0000-000000000000') NOT IN (SELECT GSaleRequestMasterID FROM SaleRequestMaster)\r\n" +
"\tUPDATE dbo.SaleReqExcel SET GSaleRequestMasterID = dbo.SaleRequestMaster.GSaleRequestMasterID\r\n" +
"\tFROM   dbo.SaleReqExcel INNER JOIN\r\n" +
"\t\t\tdbo.SaleRequestMaster ON dbo.SaleReqExcel.[شماره فاکتور] = dbo.SaleRequestMaster.SaleRequestNo AND\r\n" +
"\t\t\tdbo.SaleReqExcel.تاریخ = dbo.SaleRequestMaster.SaleRequestDate AND dbo.SaleReqExcel.AccYear = dbo.SaleRequestMaster.AccYear\r\n" +
"\tWHERE  dbo.SaleRequestMaster.GCreatedBy = @GuCode\r\n" +
"\tUPDATE  SaleRequestMaster SET\r\n" +
"\t\tSaleRequestDate = ISNULL(SE.تاریخ, SaleRequestMaster.SaleRequestDate),\r\n" +
"\t\tTypeSaleCode = SaleRequestMaster.TypeSaleCode,\r\n" +
"\t\t[Descriptions] = ISNULL(SE.[شرح فاکتور], SaleRequestMaster.[Descriptions]),\r\n" +
"\t\tCreditDuration = SaleRequestMaster.CreditDuration,\r\n" +
"\t\tAtfNo = ISNULL(SE.عطف, SaleRequestMaster.AtfNo),\r\n" +
"\t\tGBranchID = ISNULL(SE.GBranchId, SaleRequestMaster.GBranchID),\r\n" +
"\t\tGCustomerID = ISNULL(SE.GCustomerID, SaleRequestMaster.GCustomerID),\r\n" +
"\t\tGLastUpdatedBy = @GuCode,\r\n" +
"\t\tLastUpdatedDate = ISNULL(SE.تاریخ, SaleRequestMaster.LastUpdatedDate),\r\n" +
"\t\tGSubDetailID4 = ISNULL(SE.GSubDetailID4, SaleRequestMaster.GSubDetailID4),\r\n" +
"\t\tGSubDetailID5 = ISNULL(SE.GSubDetailID5, SaleRequestMaster.GSubDetailID5),\r\n" +
"\t\tSaleRequestDescript1 = ISNULL(SE.[شرح فاکتور 1], SaleRequestMaster.SaleRequestDescript1),\r\n" +
"\t\tSaleRequestDescript2 = ISNULL(SE.[شرح فاکتور 2], SaleRequestMaster.SaleRequestDescript2),\r\n" +
"\t\tSaleRequestDescript3 = ISNULL(SE.[شرح فاکتور 3], SaleRequestMaster.SaleRequestDescript3),\r\n" +
"\t\tSaleRequestDescript4 = ISNULL(SE.[شرح فاکتور 4], SaleRequestMaster.SaleRequestDescript4),\r\n" +
"\t\tSaleRequestDescript5 = ISNULL(SE.[شرح فاکتور 5], SaleRequestMaster.SaleRequestDescript5),\r\n" +
"\t\tTahvilDate = ISNULL(SE.[موعد تحویل], SaleRequestMaster.TahvilDate)\r\n" +
"\tFROM  SaleRequestMaster INNER JOIN\r\n" +
"\t\t(SELECT DISTINCT Sre.GSaleRequestMasterID, Sre.عطف, Sre.تاریخ, Sre.[شرح فاکتور], Br.GBranchId, Cst.GCustomerID,\r\n" +
"\t\t\t\tCst.GSubDetailID AS GSubDetailID4, Sdtl.GSubDetailID AS GSubDetailID5, Sre.[شرح فاکتور 1],\r\n" +
"\t\t\t\tSre.[شرح فاکتور 2], Sre.[شرح فاکتور 3], Sre.[شرح فاکتور 4], Sre.[شرح فاکتور 5], Sre.[موعد تحویل]\r\n" +
"\t\t FROM    dbo.SaleReqExcel AS Sre INNER JOIN\r\n" +
"\t\t\t\tdbo.Branches AS Br ON Sre.[کد مرکز فروش] = Br.BranchCode INNER JOIN\r\n" +
"\t\t\t\tdbo.tblCustomer AS Cst ON Sre.[کد مشتری] = Cst.CustNo LEFT OUTER JOIN\r\n" +
"\t\t\t\tdbo.tblSubDetailGroup AS Sdtl ON Sre.[کد سطح 5] = Sdtl.SubDetailCode) AS SE ON SaleRequestMaster.GSaleRequestMasterID = SE.GSaleRequestMasterID\r\n" +
"\tDELETE FROM SaleRequestDetail WHERE GSaleRequestMasterID IN (SELECT GSaleRequestMasterID FROM dbo.SaleReqExcel)\r\n" +
"\tDELETE FROM SaleRequestDetailElement WHERE GSaleRequestID IN (SELECT GSaleRequestMasterID FROM dbo.SaleReqExcel)\r\n" +
"\tDELETE FROM SaleRequestElement WHERE GSaleRequestMasterID IN (SELECT GSaleRequestMasterID FROM dbo.SaleReqExcel)\r\n" +
"\tDELETE FROM SaleRequestToVisitor WHERE GSaleRequestId IN (SELECT GSaleRequestMasterID FROM dbo.SaleReqExcel)\r\n" +
"\tIF @KalaYab = 1\r\n" +
"\tBEGIN\r\n" +
"\t\tUPDATE dbo.SaleReqExcel SET [کد کالا] = dbo.View_KalaService.KalaNo\r\n" +
"\t\tFROM   dbo.SaleReqExcel INNER JOIN dbo.View_KalaService ON dbo.SaleReqExcel.[بارکد کالا] = dbo.View_KalaService.barCode\r\n" +
"\tEND\r\n" +
"\tIF @KalaYab = 2\r\n" +
"\tBEGIN\r\n" +
"\t\tUPDATE dbo.SaleReqExcel SET [کد کالا] = dbo.View_KalaService.KalaNo\r\n" +
"\t\tFROM   dbo.SaleReqExcel INNER JOIN dbo.View_KalaService ON dbo.SaleReqExcel.[ایران کد] = dbo.View_KalaService.IranCode\r\n" +
"\tEND\r\n" +
"\tIF @KalaYab = 3\r\n" +
"\tBEGIN\r\n" +
"\t\tUPDATE dbo.SaleReqExcel SET [کد کالا] = dbo.View_KalaService.KalaNo\r\n" +
"\t\tFROM   dbo.SaleReqExcel INNER JOIN dbo.View_KalaService ON dbo.SaleReqExcel.[شماره فنی] = dbo.View_KalaService.FaniNo\r\n" +
"\tEND\r\n" +
"\tINSERT INTO [SaleRequestDetail] ([GSaleRequestMasterID], [Quantity], [UnitPrice], [SecUnitQuantity], [SecUnitPrice], [OtherCost], [Discount],\r\n" +
"\t\t[SefareshNo], [RadyabiNo], [GKalaID], [Descript], [GAwardKalaID], [AwardAmount])\r\n" +
"\tSELECT [GSaleRequestMasterID], [مقدار فروش], [مبلغ واحد], [مقدار واحد2], 0, 0, 0, [شماره سفارش], [شماره ردیابی], Kala.[GKalaID],\r\n" +
"\t\t[شرح], Award.[GKalaID] , [مقدار جایزه]\r\n" +
"\tFROM dbo.SaleReqExcel LEFT OUTER JOIN\r\n" +
"\t\tdbo.View_KalaService AS Kala ON dbo.SaleReqExcel.[کد کالا] = Kala.KalaNo LEFT OUTER JOIN\r\n" +
"\t\tdbo.View_KalaService AS Award ON dbo.SaleReqExcel.[کد جایزه] = Award.KalaNo\r\n" +
"\tINSERT INTO [SaleRequestElement] ([ElementPrice],[ElementPercent],[GSaleRequestMasterID],[GSaleElementID])\r\n" +
"\tSELECT DISTINCT [مبلغ],[درصد],SaleReqExcel.GSaleRequestMasterID, SaleElement.GSaleElementsID\r\n" +
"\tFROM dbo.SaleReqExcelElement INNER JOIN\r\n" +
"        \t\tdbo.SaleElement ON dbo.SaleReqExcelElement.[کد عامل] = dbo.SaleElement.ElementCode INNER JOIN\r\n" +
"        \t\tdbo.SaleReqExcel ON dbo.SaleReqExcelElement.[شماره فاکتور] = dbo.SaleReqExcel.[شماره فاکتور]\r\n" +
"\tINSERT INTO [SaleRequestDetailElement] ([CalcKindCode],[ElementPercent],[ElementPrice],[GSaleRequestDetailID],[GSaleRequestID],[GElementID])\r\n" +
"\tSELECT [CalcKindCode],[درصد],[مبلغ],SaleFact.GSaleRequestDetailID, SaleFact.GSaleRequestMasterID,SaleElement.GSaleElementsID\r\n" +
"\tFROM dbo.SaleReqExcelDetailElement INNER JOIN\r\n" +
"\t\tdbo.SaleElement ON dbo.SaleReqExcelDetailElement.[کد عامل] = dbo.SaleElement.ElementCode INNER JOIN\r\n" +
"\t\t\t(SELECT DISTINCT dbo.SaleReqExcel.GSaleRequestMasterID, dbo.SaleReqExcel.[شماره فاکتور], dbo.View_KalaService.KalaNo,\r\n" +
"\t\t\t\t\tdbo.SaleRequestDetail.GSaleRequestDetailID, dbo.SaleReqExcel.[مقدار فروش], dbo.SaleReqExcel.[مبلغ واحد]\r\n" +
"\t\t\tFROM    dbo.SaleReqExcel INNER JOIN\r\n" +
"\t\t\t\t\tdbo.SaleRequestDetail ON dbo.SaleReqExcel.GSaleRequestMasterID = dbo.SaleRequestDetail.GSaleRequestMasterID INNER JOIN\r\n" +
"\t\t\t\t\tdbo.View_KalaService ON dbo.SaleRequestDetail.GKalaID = dbo.View_KalaService.GKalaID) AS SaleFact ON\r\n" +
"\t\tdbo.SaleReqExcelDetailElement.[شماره فاکتور] = SaleFact.[شماره فاکتور] AND dbo.SaleReqExcelDetailElement.[کد کالا] = SaleFact.KalaNo AND\r\n" +
"\t\tdbo.SaleReqExcelDetailElement.مقدار = SaleFact.[مقدار فروش] AND dbo.SaleReqExcelDetailElement.[مبلغ واحد] = SaleFact.[مبلغ واحد]\r\n" +
"\tINSERT INTO [SaleRequestToVisitor] ([Porsant],[IsTafzil5],[GVisitorID],[GSaleRequestId])\r\n" +
"\tSELECT DISTINCT [درصد پورسانت],CAST(CASE WHEN [کد سطح 5] IS NULL THEN 0 ELSE 1 END AS BIT), View_AllVisitors.GVisitorID, SaleReqExcel.GSaleRequestMasterID\r\n" +
"\tFROM dbo.SaleReqExcelVisitor INNER JOIN\r\n" +
"\t\tdbo.SaleReqExcel ON dbo.SaleReqExcelVisitor.[شماره فاکتور] = dbo.SaleReqExcel.[شماره فاکتور] INNER JOIN\r\n" +
"\t\tdbo.View_AllVisitors ON dbo.SaleReqExcelVisitor.[کد ویزیتور] = dbo.View_AllVisitors.VizitorCode\r\n" +
"END";
            // Each staged master then loses its detail lines, element rows and visitor links
            // before they are rebuilt, so a re-import replaces them rather than appending.
            // @KalaYab values 1, 2 and 3 first rewrite the product code from the barcode, the Iran
            // code or the technical number; any other value keeps the code as staged. Detail lines
            // use outer joins, so an unknown product or award code gives a null id instead of
            // dropping the line. Detail elements attach by invoice number, product code, quantity
            // and unit price, so two lines equal in all four both receive the same element rows.
            ExecuteCommand(cmdText);
        }
        #endregion

        #region UserAcc
        private void UserAcc()
        {
            string cmdText = "CREATE TABLE [dbo].[UserAcc](\r\n" +
            "\t[UserAccId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
            "\t[GuCode] [uniqueidentifier] NOT NULL,\r\n" +
            "\t[GAccId] [uniqueidentifier] NOT NULL\r\n" +
            ") ON [PRIMARY]";
            ExecuteCommand(cmdText);

            // The default is added after the table exists, so inserts may leave out UserAccId and
            // get a NEWID() value.
            cmdText = "ALTER TABLE [dbo].[UserAcc] ADD  CONSTRAINT [DF_UserAcc_UserAccId]  DEFAULT (newid()) FOR [UserAccId]";
            ExecuteCommand(cmdText);
        }
        #endregion

        #region VisitorToCustomer
        /// <summary>
        /// Reduces VisitorToCustomer to one visitor per customer and then enforces that rule with a
        /// unique index.
        /// </summary>
        private void VisitorToCustomer()
        {
            // For each customer linked to at least one visitor still present in View_AllVisitors,
            // one such visitor is copied into a temp table. TOP 1 has no ORDER BY, so any one of
            // them may be picked. The table is then emptied and refilled from the copy, and links
            // to visitors missing from View_AllVisitors are lost. For example, a customer linked
            // to valid visitors A and B ends up with only one of them.
            string cmdText = "SELECT DISTINCT Vis.[GVisitorID], [GCustomerID]\r\n" +
                "INTO #VisitorToCustomer\r\n" +
                "FROM [VisitorToCustomer] VTS INNER JOIN View_AllVisitors AS Spt\r\n" +
                "\tON VTS.GVisitorId = Spt.GVisitorId OUTER APPLY\r\n" +
                "\t(SELECT TOP 1 [GVisitorID] FROM [VisitorToCustomer] AS VTC WHERE VTC.GCustomerID = VTS.GCustomerID\r\n" +
                "\t\tAND VTC.GVisitorID IN (SELECT GVisitorId FROM View_AllVisitors)) AS Vis\r\n" +
                "DELETE FROM VisitorToCustomer\r\n" +
                "INSERT INTO [VisitorToCustomer] ([GVisitorID], [GCustomerID])\r\n" +
                "SELECT [GVisitorID], [GCustomerID] FROM #VisitorToCustomer";
            ExecuteCommand(cmdText);

            // Deletes one link by its own id.
            cmdText = "CREATE PROCEDURE [dbo].[usp_VisitorToCustomerDelete]\r\n" +
"(\r\n" +
"\t@GVisitorToCustomerID uniqueidentifier\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"DELETE FROM [VisitorToCustomer]\r\n" +
"WHERE GVisitorToCustomerID = @GVisitorToCustomerID";
            ExecuteCommand(cmdText);

            // The old index is dropped so it can be rebuilt as unique. The cleanup above has to
            // run first, because a unique index cannot be built over duplicate GCustomerID values.
            cmdText = "DROP INDEX IX_VisitorToCustomer ON dbo.VisitorToCustomer";
            ExecuteCommand(cmdText);

            // With IGNORE_DUP_KEY = ON, a later insert for a customer who already has a visitor is
            // discarded with a warning instead of failing the whole statement, so the link already
            // stored for that customer stays.
            cmdText = "CREATE UNIQUE NONCLUSTERED INDEX IX_VisitorToCustomer ON dbo.VisitorToCustomer\r\n" +
"\t(\r\n" +
"\tGCustomerID\r\n" +
"\t) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(cmdText);
        }
        #endregion

        #region BrokerSetting
        /// <summary>
        /// Creates BrokerSetting, which holds per-financial-year type codes and debit and credit
        /// account ids.
        /// </summary>
        private void BrokerSetting()
        {
            string cmdText = "CREATE TABLE [dbo].[BrokerSetting](\r\n" +
"\t[BrokerSettingId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
"\t[FinancialYear] [int] NOT NULL,\r\n" +
"\t[BuySanadTypeCode] [int] NOT NULL,\r\n" +
"\t[PriceTypeCode] [int] NOT NULL,\r\n" +
"\t[DebitGAccId] [uniqueidentifier] NOT NULL,\r\n" +
"\t[CreditGAccId] [uniqueidentifier] NOT NULL,\r\n" +
" CONSTRAINT [PK_BrokerSetting] PRIMARY KEY CLUSTERED\r\n" +
"(\r\n" +
"\t[BrokerSettingId] ASC\r\n" +
")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
") ON [PRIMARY]";
            // The defaults are added only when CREATE TABLE reports success, so a rerun on an
            // existing table does not try to add the named constraints again. BrokerSettingId
            // defaults to NEWSEQUENTIALID(), and both type codes default to 1.
            if (ExecuteCommand(cmdText))
            {
                cmdText = "ALTER TABLE [dbo].[BrokerSetting] ADD  CONSTRAINT [DF_BrokerSetting_BrokerSettingId]  DEFAULT (NEWSEQUENTIALID()) FOR [BrokerSettingId]\r\n" +
                "ALTER TABLE [dbo].[BrokerSetting] ADD  CONSTRAINT [DF_BrokerSetting_BuySanadType]  DEFAULT ((1)) FOR [BuySanadTypeCode]\r\n" +
                "ALTER TABLE [dbo].[BrokerSetting] ADD  CONSTRAINT [DF_BrokerSetting_PriceTypeCode]  DEFAULT ((1)) FOR [PriceTypeCode]";
                ExecuteCommand(cmdText);
            }

            // The column descriptions record what the codes mean: for BuySanadTypeCode, 1 is Not
            // Register Sanad and 2 is Register Sanad; for PriceTypeCode, 1 is 1Rial and 2 is
            // Average. These statements run whether or not the table was just created.
            cmdText = "EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'1 = Not Register Sanad,,,  2= Register Sanad' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'BrokerSetting', @level2type=N'COLUMN',@level2name=N'BuySanadTypeCode'\r\n" +
                "EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'1 = 1Rial,,,,,   2 = Average' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'BrokerSetting', @level2type=N'COLUMN',@level2name=N'PriceTypeCode'";
            ExecuteCommand(cmdText);
        }
        #endregion
    }
}
