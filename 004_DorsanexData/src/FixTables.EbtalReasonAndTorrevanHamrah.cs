using System;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
#if false // built from FixTables.cs and FixTables.SetNewDataChange.cs
        SqlConnection SqlCon;
        string ConStr;
        Guid m_GCompanyID;

        /// <summary>
        /// Keeps the raw connection string as well as the SqlConnection, because the SoratMali step
        /// builds its own FixTables_SoratMali from the string.
        /// </summary>
        public FixTables(string SqlConnectionString, Guid GCompanyID)
        {
            SqlCon = new SqlConnection(SqlConnectionString);
            m_GCompanyID = GCompanyID;
            ConStr = SqlConnectionString;
        }
        /// <summary>
        /// Runs every schema step in the fixed sequence listed. Tables, views and procedures
        /// created by an earlier step can be referenced by a later one, so keep that dependency in
        /// mind before reordering or moving any call.
        /// </summary>
        public void SetNewDataChange(string DBPath)
        {
            DORSANEX_Attachment(DBPath);
            EbtalReason();
            SendKalaType();
            CRMLavazemJanebi();
            CRMMoshkelKala();
            CRMMoshkelZaheri();
            CRMReceptionB2B();
            TbUsersB2B();
            BOForms();
            Workfolow();
            NumberToWordsFa();
            ChkdExtraDesc();
            GroupType();
            LC();
            OkNokDesc();
            AltertblChkdSayd();
            TempKind();
            BitSetting();
            ReportGroupType();
            ReportGroup();
            PropertiesGridEx();
            CreateCloseAccSanadNo();
            AlterReport12Mah();
            Alter_SubDetailGroup();
            Mahiat();
            Alter_ChkdStatus();
            Alter_Cash();
            Alter_Customer();
            CustomerKardex();
            CustomerExcel();
            Alter_Chkd();
            Alter_TransChkd();
            RptLog();
            OperKind();
            CurrencyType();
            Tarazname();
            tblCoding();
            Alter_AccountNo();
            Accounts();
            Tankhah();
            TankhahCost();
            TankhahCostDetail();
            ChkpStatus();
            Alter_DastehCheck();
            Alter_CheckDetail();
            Alter_ChkpPass();
            Alter_ChkpEbtal();
            Alter_TblOrganDesc();
            ArticleType();
            Sanad();
            Sanadrad();
            SanadExcel();
            usp_Sanad();
            TahlilSanad();
            tblEdghamSanad();
            RahgiriHesab();
            TickStatus();
            Alter_CenterBase();
            PrintRooz();
            PrintMonthly();
            SanadPrint();
            Daryaft();
            DaryaftDetail();
            KasrDetail();
            PardakhtReqStatus();
            Alter_Pardakht();
            PardakhtDetail();
            RequestPardakhtStatus();
            ReqPardakht();
            ReqPardakhtDetail();
            PardakhtToRequest();
            usp_ConvertTajmieSanadByGuid();
            HoliDay();
            View_SPT();
            MoghayeratBanki();
            Create_AndroidDaryaft();
            Voip();
            ProfitReport();
            Sanad_CheckCredKind();
            BabatGroup();
            Babat();
            UserToBabat();
            FormsToBabat();
            BabatCodingTafzil();
            BabatCoding();
            CreateViewSanadradDeleteAndSanadDelete();
            WorkHistory();
            BudjectNaghd();
            MoroorHesab();
            Bank();
            BankTemplate();
            ChartInfo();
            CustomertCredit();
            MoadianSeting();
            CalendarEvents();
            SitakService();
            KartKhan();
            DaryaftKartKhan();
            TasvieKartkhan();
            TasvieKartkhanDetail();
            CreditParty();
            DaryaftCreditParty();
            BankTrans();
            BankTransDetail();
            Tmp_Snd();
            InquiryTransactions();
            SalaryOption();
            SaftehTables();
            BG();
            Btz();
            CreateCustomerMessengerChannel();
            CreateTorrevanCentralMessengerTables();
            Brand();
            Variety();
            ModelKala();
            Country();
            Kala();
            KalaDetail();
            View_KalaServiceWithGroup();
            CreateAndAlterSaleFullReportCyleto();
            Branches();
            FactorSendWays();
            DiscountMultiKala();
            Customer2Branch();
            MonthlyReport();
            KardexBuySale();
            Alter_Takmil();
            CustomerGrade();
            CustomerToGrade();
            Customer2Group();
            ServiceGroup();
            StatementPriceMain();
            StatementPrice();
            StatementDiscountMain();
            StatementDiscount();
            StatementCreditMain();
            StatementCredit();
            CustomerGradeResult();
            CustomerClubDetail();
            GiftCredit();
            CustomerToGiftCredit();
            Alter_Views_ForCustomerReport();
            Alter_Province();
            Alter_Cities();
            Create_ViewVisitors();
            VisitorToCustomer();
            BranchVisitor();
            Alter_SaleSerial();
            SaleElement();
            SaleElementPeriod();
            SaleFactorStatus();
            SaleFactorElement();
            SaleFactElement();
            SaleFactorAghsat();
            LoyalKardexStatus();
            KalaBonusType();
            LoyalKardex();
            LoyalKalaBonus();
            FirstBonus();
            FirstKalaBonus();
            BonusTariff();
            BonusTariffToReceiptType();
            BonusTariffToTypeSale();
            TariffKalaType();
            TariffFactDateCondition();
            BonusTariffDetail();
            BonusTariffToCustomer();
            BonusTariffToKala();
            BonusCalculate();
            GiftStatus();
            GiftCard();
            CustomerGiftCard();
            GetVisitorName();
            SaleAward();
            SaleContract();
            SaleInQuery();
            SaleInQueryElement();
            SaleInQueryToVisitor();
            SaleInQueryDetail();
            SaleInQueryDetailElement();
            SaleRequest();
            SaleRequestDetail();
            PreFactor();
            PreFactorElement();
            PreFactorDetail();
            PreFactorSerial();
            PreFactorComission();
            InvoiceTemplate();
            TasvieMethod();
            CustPersonType();
            SaleFactorMaster();
            SaleFactorGhest();
            SendToMoadian();
            MoadianPardakht();
            SaleFactorDetailElement();
            ALTER_View_RepGen_ManageSale_Month();
            BuyAndSaleGlobalValue();
            EVAT_Fasli();
            SaleConfig();
            Create_View_For_SaleFullReport();
            CustomerBuyAward();
            SaleFactorToVisitor();
            SalefactorOrderStock();
            VisitorTour();
            SaleFactorDetail();
            SaleFactorDetailAttrib();
            SaleSanadSetting();
            SaleFactorSanad();
            SaleFactor_Excel();
            SaleRequest_Excel();
            SaleReport();
            SaleRetReason();
            SaleReturn();
            RetSaleFactorSanad();
            SaleReturnDetail();
            SaleReturnFactorDetailElement();
            SaleReturnFactorToVisitor();
            SaleFactorGeneralKala();
            Create_CustomerSaleRequest();
            PersonToBroker();
            KalaToBroker();
            BrokerPoorsant();
            BrokerSetting();
            UserAcc();
            SaleOrderPermission();
            ListKala();
            MojodiKala();
            GozareshKala();
            GozareshGroupKala();
            GozareshGroupKalaForReport();
            FactorDeletedViewSp();
            FactChangeType();
            SaleFactChanges();
            TmpReportCustomer();
            CashClose();
            CustomertCompetitor();
            TorrevanFile();
            DiscountAlguritm();
            SaleFactorAttrib();
            SaleVisitorList();
            CompareSanadWithSale();
            CreateAbcTables();
            ABCAccKindTemplate();
            CreateAllViews();
            DoreMaliReport();
            ABCZaribSahmDahande();
            ABCDirectZaribSahmGiri();
            ABCDirectZaribSahmGiriDetail();
            TashimCostSanadrad();
            ABCTashimReport();
            CalculateTashimCost();
            ChattelsKind();
            AssetAccKind();
            AssetIntroType();
            AssetSanadInfo();
            AssetDivission();
            ChattelsInfo();
            View_CenterProjects();
            Script_Convert_Guid();
            ChattelsCreatType();
            YearMonthSanadType();
            AssetsUseSurPlus();
            AssetsDemolition();
            View_ChattelsFact();
            View_DemolPrice();
            RecieptAssets();
            RecieptAssetsItem();
            OtherCostAssets();
            Relation_orderStockItem_ChattelsInfo();
            EsghatAssets();
            // This step is run by a separate class that gets the same connection string and
            // company id, instead of by a method on this class.
            new FixTables_SoratMali(ConStr, m_GCompanyID).CreateTableSoratMaliNew();
            CreateVizitorSetting();
            CreateTicket();
            CreateRFMTables();
            GarantyBuyers();
            CRMActivityKind();
            Operators();
            KartableForms();
            UserToKartableForms();
            CustomerSatisfaction();
            CRMActivityStatus();
            CRMActivityResult();
            CommunicationReason();
            CRMActivity();
            CRMActivityNote();
            CRMFactorService();
            CRMFactorServiceDetail();
            CRMFactorGhest();
            CustomerPhone();
            CRMReception();
            CRMDoService();
            CrmMarketing();
            SMSSettings();
            WhatsappSetting();
            CRMReceptionSetting();
            MojavezTypeRegister();
            GoshayeshEtebar();
            Bime();
            FOCostKind();
            FOCostInfo();
            NahvePardakht();
            KalaToProferma();
            FOProferma();
            HamlKalaToProferma();
            FOKalaOrder();
            FOKalaToKalaOrder();
            FOPayMahmoleh();
            FOPayKala();
            FOPay();
            FOPayToKala();
            FOReportSP();
            WeeklySP();
            LovKalaOrder();
            CenterBaseSharingMaster();
            PersonToPymankar();
            PymankarStatement();
            PymankarStatmentDetail();
            PymankarToPymankarStatement();
            SendKalaToPymankar();
            SendKalaToPymankarDetail();
            GetKalaFromPymankar();
            GetKalaFromPymankarService();
            PeymankarSanadSetting();
            AlterTable_IndustrySanad();
            Create_ProductionLossKind();
            Alter_WorkStation();
            WorkStationToService();
            ServiceStandard();
            Alter_FPC();
            ProductionOrder();
            ProductionOrderPriority();
            CreateType();
            Alter_TestMethod();
            Alter_QCIndex();
            Alter_Formula();
            Alter_FormulaIngredients();
            Alter_FormulaCapsule();
            Alter_FormulaLossProduct();
            Alter_FormulaToCenterBase();
            Alter_FormulaToWorkStation();
            Alter_FormulaQualityControl();
            Alter_Production();
            Create_ProductionKardex();
            Alter_ProductionToCenterBase();
            Alter_ProductionToWorkStation();
            Alter_ProductionIngredients();
            Alter_ProductionLossProduct();
            Create_ProductionOtherCost();
            Create_ProductionService();
            Create_ProductionQC();
            Create_ProductionQCDetail();
            Create_ProductionToOperator();
            Create_LossToOperator();
            Alter_AggregateProduction();
            Create_IndProductionLine();
            Alter_IndustrySanadSetting();
            Create_PinpFormula();
            Create_PinpFormulaIng();
            Create_PinpProduct();
            Create_PinpProductIng();
            Create_Sundry();
            Create_KartSefaresh();
            NerkhJazb();
            CenterBaseHourRate();
            Create_PreProduction();
            Alter_Reports();
            ProductionReport();
            ProdRemainReport();
            CenterBaseDastmozd();
            CenterBaseSarbar();
            CenterbaseCalcLog();
            CalculatecostCenterByMatrix();
            TolidReportNSathi();
            BuyStatement();
            BuyStatementDetail();
            OrderingKala();
            OrderingKalaDetail();
            RequestKala();
            RequestKalaDetail();
            BuyRequest();
            BuyRequestDetail();
            BuyRequestReport();
            CustVendor();
            RequestKalaToBuyRequest();
            RequestKalaToOrderStock();
            MuKalaMahmoole();
            MuMahmoole();
            MuOrder();
            KalaToMuOrder();
            MuPay();
            MuPayMahmoole();
            MuPayToKala();
            MuPayKala();
            LoockupMuOrder();
            BuyContractStatus();
            BuyContract();
            BuyContractDetail();
            usp_MeasurementUnit();
            usp_DevicesLevels();
            usp_HumanExpertise();
            usp_OperationsGrouping();
            usp_TechnicalCharacteristics();
            usp_CancellationReasons();
            usp_NetServicesTypes();
            usp_NetMiters();
            usp_MachineryGrouping();
            usp_NetPreventiveServices();
            usp_NetRepairServices();
            usp_NetExceptions();
            usp_NetHowToPlan();
            usp_NetActivityDescriptionPreventive();
            usp_NetTestType();
            usp_NetStandardsIntroduction();
            usp_NetScheduling();
            usp_NetActivityDescriptionRepair();
            usp_NetScheduledRepairServices();
            usp_NetScheduledRepairServicesDetail();
            usp_NetJobOrderBOM();
            usp_NetRequest();
            usp_NetRegisterTestResultsDetail();
            usp_NetRegisterTestResults();
            usp_NetRegisterMitersInformation();
            usp_NetConsumableParts();
            usp_NetNeedExpertiseRepair();
            usp_NetNeedExpertisePreventive();
            usp_NetJobOrderSpecifications();
            usp_NetJobOrderRequest();
            usp_NetJobOrderOtherCosts();
            usp_NetJobOrderOperation();
            usp_NetJobOrderDescriptionOfActivity();
            usp_NetJobOrderDescription();
            usp_NetJobOrder();
            FileSetting();
            Formula();
            FillStaticRecords();
            Alter_TblEmpParam();
            TblHokmParam();
            Alter_ChangeParam();
            Alter_Change();
            AlterCodingSalary();
            View_CenterProject();
            PayrolEidi();
            PayrolSanavat();
            Alter_Employ();
            SpecialEmploy();
            Alter_TblSalary();
            SalaryTax();
            Alter_TblTotal();
            Alter_SalaryFunction();
            SalaryOption();
            PayrollItems();
            PayrollPardakht();
            PayrollPardakhtDetail();
            UserToConstant();
            AlterLoans();
            DefualtFormula();
            PayMosaede();
            ChangeExcel();
            Employ();
            Constant();
            PayrollNvarchar();
            TmpCalcSalary();
            AlterSanadSalary();
            EmployRequestSettings();
            EmployVacationRequest();
            EmployMissionRequest();
            tblTaxMaster();
            SalaryUpdateKosorTotal();
            DisketKargah();
            DisketWorker();
            SendSetting();
            FaxStatus();
            SendFax();
            MailStatus();
            SendMail();
            CreateWarrantyTables();
            PrepareCalcCostNew();
            MojodiReport();
            KalaGroupLenght();
            KalaGroup();
            SerialSite();
            Inv();
            InventoryGlobalValue();
            KalaOrderPoint();
            AutoInvPriceLog();
            Transfer();
            TransferItems();
            TransferService();
            TransferRequest();
            TransferRequestItems();
            InternalSale();
            InternalSaleItems();
            StockInventoryBalancing();
            ChangeSerial();
            ChangeSerialDetail();
            KalaAssembly();
            KalaAssemblyProduct();
            KalaAssemblyConsum();
            MontajConsum();
            MontajProduct();
            Montaj();
            KalaSerial();
            Serial();
            KalaBarcode();
            KalaSefrad();
            Attribute();
            AttributeDetail();
            KalaLabel();
            Attribute2KalaGroup();
            Attribute2TblKala();
            InvKala();
            View_SanadKala();
            KalaRaked();
            MasrafUnit();
            OrderStock();
            OtherCostOrderStock();
            OrderStockItems();
            ReciveStockFullReport();
            Brand();
            Variety();
            ModelKala();
            Country();
            Kala();
            KalaDetail();
            usp_GetKalaReportTafkikOperkind();
            View_KalaServiceWithGroup();
            tblKalaExcelTemp();
            BillStock();
            BillStockItem();
            RecieptStock_OrderStock_Kind();
            RecieptStock();
            RecieptStockItem();
            OtherCostStock();
            RecieptNahvePardakht();
            StoreWield();
            ReceiptStockExcel();
            usp_ReceiptStockExcel();
            usp_RetBuySanadChange();
            StoreWieldDetailInv();
            StoreWieldDetailKala();
            StoreWieldCounting();
            StoreWieldSerial();
            StoreWieldOnlineFactor();
            BoronSepari();
            YearMonthSanad();
            UpdateReportFiles();
            ProcKalaGroup();
            VATEtebar();
            ProductSend();
            AlterTable_ArgessConfig();
            Alter_Tables();
            Create_View();
            CreateAlter_TUA_MenuNew();
            Alter_TUA_Menu();
            MessageAttachedFiles();
            Alter_View_Message();
            Alter_Procedure();
            Fill_Tables();
            Alter_Letters();
            Alter_OtherSendRecLetter();
            Alter_SecCustomForms();
            Alter_SecCustomReport();
            Alter_SecCustomExcel();
            Create_SecCustomFormsCodeANDQuery();
            Alter_StructureKartabl();
            Alter_AttachedFiles();
            Alter_Answer();
            Alter_Session();
            BPMS_Reports();
            ALTER_View_OtherSendRecLetter();
            Template();
            CreateTiggerForAlarm_Web();
            CreateTableEmployToUser();
            AlterTable_SecCanSendRecive();
            AlterView_SecCanSendRecive();
            Alter_Erjah();
            Insert_SendReceive_Subject_Kelase();
            Create_Vacation();
            Create_Mission();
            Create_Imprest();
            CreateUsersToForms();
            Create_EmailSetting();
            CreateSecCustomFormsDetailFilter();
            SecCustomFormsActions();
            CreateParameterOfQuery();
            Alter_TblStoreSyncSetting();
            SyncLog();
            SyncDate();
            Ticket();
            SaleFactorDelete();
            View_OperNo();
            LoginLog();
            PublicFunctions();
            Calc_SanadKala();
            ReTouching();
            CalculateWeightedAveragePriceUSD();
            CreateAlter_TUA_MenuNew();
            Alter_TUA_GroupUser();
            CreateAlter_TorrevanHamrah();
            Maintenance();
            CreateTorrevanExcelImporterV1();
        }
#endif
        /// <summary>
        /// Defines the paged product search used by the mobile app. It returns one page of level-3
        /// items from the SaleFactorGeneralKala tree, with their group names, unit, latest price
        /// and stock remaining.
        /// </summary>
        void CreateAlter_TorrevanHamrah()
        {
            ExecuteCommand(@"IF OBJECT_ID(N'dbo.SP_GetFilteredKalas_TorrevanHamrah', N'P') IS NULL EXEC(N'CREATE PROCEDURE dbo.SP_GetFilteredKalas_TorrevanHamrah AS SET NOCOUNT ON;')");
            var sql = @"ALTER PROCEDURE [dbo].[SP_GetFilteredKalas_TorrevanHamrah]
    -- پارامترهای ورودی
    @GroupId UNIQUEIDENTIFIER,
    @FinancialYear INT,
    @GCustomerID UNIQUEIDENTIFIER = NULL,
    @Search NVARCHAR(100) = NULL,
    @Skip INT = 0,
    @Take INT = 20
AS
BEGIN
    SET NOCOUNT ON;
    -- اگر پارامترهای رشته‌ای NULL باشند، آنها را به رشته خالی تبدیل می‌کنیم
    -- تا شرط‌های LIKE به درستی کار کنند.
    IF @Search IS NULL SET @Search = N'';
    ;WITH Tree AS (
        SELECT GID, GParentID, Kind, [Level], Orderby, GName, CSKalaGroupId
        FROM SaleFactorGeneralKala
        WHERE (GID = @GroupId)
           OR (@GroupId = '00000000-0000-0000-0000-000000000000' AND [Level] = 1)
        UNION ALL
        SELECT t.GID, t.GParentID, t.Kind, t.[Level], t.Orderby, t.GName, t.CSKalaGroupId
        FROM SaleFactorGeneralKala t
        INNER JOIN Tree tr ON t.GParentID = tr.GID
        WHERE t.[Level] <= 3
    ),
    FilteredKalas AS (
        SELECT
            k.GID AS KalaId,
            k.GName AS KalaName,
            k.CSKalaGroupId AS KalaCode,
            k.GParentID,
            k.Orderby
        FROM Tree k
        WHERE k.[Level] = 3
    ),
    OrderRadyabiRemain AS (
        SELECT
            GKalaID,
            SUM(Varede - Sadere) AS remain,
            SefareshNo,
            RadyabiNo
        FROM View_SanadKala
        WHERE FinancialYear = @FinancialYear
        GROUP BY GKalaID, SefareshNo, RadyabiNo
    ),
    LatestSecUnit AS (
        SELECT
            GKalaID,
            GSecUnitID,
            MainUnitAmt
        FROM (
            SELECT
                GKalaID,
                GSecUnitID,
                MainUnitAmt,
                ROW_NUMBER() OVER (PARTITION BY GKalaID ORDER BY GSecUnitID) AS rn
            FROM tblSecondaryUnits
        ) t
        WHERE rn = 1
    ),
    LatestPrice AS (
        SELECT
            GKalaID,
            Price,
            StartDate
        FROM (
            SELECT
                sp.GKalaID,
                sp.Price,
                spm.StartDate,
                ROW_NUMBER() OVER (
                    PARTITION BY sp.GKalaID
                    ORDER BY spm.StartDate DESC, sp.StatementPriceID DESC
                ) AS rn
            FROM StatementPrice sp
            INNER JOIN StatementPriceMain spm
                ON sp.GStatementPriceMainID = spm.GStatementPriceMainID
            WHERE (@GCustomerID IS NULL
                OR sp.GCustomerGroupID = (
                    SELECT TOP 1 GCustomerGroupID
                    FROM Customer2Group
                    WHERE GCustomerID = @GCustomerID
                ))
        ) t
        WHERE rn = 1
    ),
    AllData AS (
        SELECT
            fk.KalaId,
            fk.KalaName,
            v.KalaNo,
            v.vahed1,
            sg.GID AS SubGroupId,
            sg.GName AS SubGroupName,
            g.GID AS GroupId,
            g.GName AS GroupName,
            su.GSecUnitID,
            su.MainUnitAmt,
            ISNULL(lp.Price, 0) AS LastPrice,
            lp.StartDate AS LastPriceDate,
            ISNULL(orr.remain, 0) AS remain,
            orr.SefareshNo,
            orr.RadyabiNo,
            fk.Orderby,
            CASE
                WHEN fk.KalaName LIKE N'%' + @Search + N'%' OR v.KalaNo LIKE N'%' + @Search + N'%'
                THEN 1
                ELSE 0
            END AS IsMatchKala,
            CASE
                WHEN orr.SefareshNo LIKE N'%' + @Search + N'%' OR orr.RadyabiNo LIKE N'%' + @Search + N'%'
                THEN 1
                ELSE 0
            END AS IsMatchOrder
        FROM FilteredKalas fk
        LEFT JOIN SaleFactorGeneralKala sg ON fk.GParentID = sg.GID
        LEFT JOIN SaleFactorGeneralKala g ON sg.GParentID = g.GID
        INNER JOIN tblKala v ON v.GKalaID = fk.KalaId
        LEFT JOIN LatestSecUnit su ON su.GKalaID = fk.KalaId
        LEFT JOIN LatestPrice lp ON lp.GKalaID = fk.KalaId
        LEFT JOIN OrderRadyabiRemain orr ON orr.GKalaID = fk.KalaId
    )
    SELECT
        KalaId,
        KalaName,
        KalaNo,
        vahed1,
        SubGroupId,
        SubGroupName,
        GroupId,
        GroupName,
        GSecUnitID,
        MainUnitAmt,
        LastPrice,
        LastPriceDate,
        remain,
        SefareshNo,
        RadyabiNo,
        Orderby,
        COUNT(*) OVER() AS TotalCount
    FROM AllData
    WHERE
        (@Search = N'') -- بدون جستجو: همه رکوردها
        OR
        (IsMatchKala = 1) -- تطابق با نام/کد کالا
        OR
        (IsMatchKala = 0 AND IsMatchOrder = 1) -- فقط تطابق با سفارش/ردیابی
    ORDER BY
        CASE WHEN IsMatchKala = 1 THEN 0 ELSE 1 END,
        Orderby,
        SefareshNo,
        RadyabiNo
    OFFSET @Skip ROWS
    FETCH NEXT @Take ROWS ONLY;
    SET NOCOUNT OFF;
END";
            ExecuteCommand(sql);
        }
	/// <summary>
	/// Creates the cancellation-reason table and its insert, select, select-all, update and delete
	/// procedures. Each statement first checks whether its object exists, so the step can run again
	/// on a database that already has them.
	/// </summary>
	void EbtalReason()
            {
                // Creates the table only when OBJECT_ID finds no user table with this name. An
                // existing table is left exactly as it is, so later column changes need their own
                // ALTER statements.
                var sql = @"
        IF OBJECT_ID(N'dbo.EbtalReason', N'U') IS NULL
        BEGIN
            CREATE TABLE [dbo].[EbtalReason]
            (
                [GEbtalReasonID] [uniqueidentifier] ROWGUIDCOL NOT NULL,
                [EbtalReasonCode] [nvarchar](50) NOT NULL,
                [EbtalReasonTitle] [nvarchar](50) NOT NULL,
                [GFormID] [uniqueidentifier] NOT NULL,
                [CreatedDate] [char](10) NULL,
                [LastUpdatedDate] [char](10) NULL,
                [GCreatedBy] [uniqueidentifier] NULL,
                [GLastUpdatedBy] [uniqueidentifier] NULL,
                CONSTRAINT [PK_EbtalReason] PRIMARY KEY CLUSTERED
                (
                    [GEbtalReasonID] ASC
                ) ON [PRIMARY]
            ) ON [PRIMARY]
        END";
                ExecuteCommand(sql);

                // Looks for any default constraint on GEbtalReasonID, matched by column rather
                // than by constraint name. If the column already has a default under a different
                // name, no second default is added, because a column can hold only one.
                sql = @"
        IF NOT EXISTS
        (
            SELECT 1
            FROM sys.default_constraints dc
            INNER JOIN sys.columns c ON c.object_id = dc.parent_object_id AND c.column_id = dc.parent_column_id
            WHERE dc.parent_object_id = OBJECT_ID(N'dbo.EbtalReason')
              AND c.name = N'GEbtalReasonID'
        )
        BEGIN
            ALTER TABLE [dbo].[EbtalReason]
            ADD CONSTRAINT [DF_EbtalReason_GEbtalReasonID] DEFAULT (NEWID()) FOR [GEbtalReasonID]
        END";
                ExecuteCommand(sql);

                // CREATE PROCEDURE must be the only statement in its batch, so the placeholder is
                // created through EXEC inside the IF. The ALTER that follows then always succeeds,
                // whether or not the procedure existed before. This create-then-alter pattern is
                // repeated for each procedure below.
                sql = @"IF OBJECT_ID(N'dbo.usp_EbtalReasonInsert', N'P') IS NULL EXEC(N'CREATE PROCEDURE dbo.usp_EbtalReasonInsert AS SET NOCOUNT ON;')";
                ExecuteCommand(sql);

                // GFormID is NOT NULL and is not a parameter, so the insert writes a fixed value
                // into it. The caller must supply GEbtalReasonID. The NEWID() default applies only
                // when the column is omitted, and this insert always names it. CreatedDate and the
                // audit columns are left NULL here.
                sql = @"
        ALTER PROCEDURE [dbo].[usp_EbtalReasonInsert]
            @GEbtalReasonID uniqueidentifier,
            @EbtalReasonCode nvarchar(50),
            @EbtalReasonTitle nvarchar(50)
        AS
        BEGIN
            SET NOCOUNT ON;

            INSERT INTO dbo.EbtalReason
            (
                GEbtalReasonID,
                EbtalReasonCode,
                EbtalReasonTitle,
                GFormID
            )
            VALUES
            (
                @GEbtalReasonID,
                @EbtalReasonCode,
                @EbtalReasonTitle,
                '00000000-0000-0000-0000-000000000000'
            )
        END";
                ExecuteCommand(sql);

                sql = @"IF OBJECT_ID(N'dbo.usp_EbtalReasonSelect', N'P') IS NULL EXEC(N'CREATE PROCEDURE dbo.usp_EbtalReasonSelect AS SET NOCOUNT ON;')";
                ExecuteCommand(sql);

                // Returns no rows when the id does not exist. The procedure does not raise an
                // error in that case.
                sql = @"
        ALTER PROCEDURE [dbo].[usp_EbtalReasonSelect]
            @GEbtalReasonID uniqueidentifier
        AS
        BEGIN
            SET NOCOUNT ON;

            SELECT GEbtalReasonID, EbtalReasonCode, EbtalReasonTitle
            FROM dbo.EbtalReason
            WHERE GEbtalReasonID = @GEbtalReasonID
        END";
                ExecuteCommand(sql);

                sql = @"IF OBJECT_ID(N'dbo.usp_EbtalReasonSelectAll', N'P') IS NULL EXEC(N'CREATE PROCEDURE dbo.usp_EbtalReasonSelectAll AS SET NOCOUNT ON;')";
                ExecuteCommand(sql);

                // Returns all reasons ordered by EbtalReasonCode. EbtalReasonCode carries no
                // unique constraint, so the same code can appear more than once.
                sql = @"
        ALTER PROCEDURE [dbo].[usp_EbtalReasonSelectAll]
        AS
        BEGIN
            SET NOCOUNT ON;

            SELECT GEbtalReasonID, EbtalReasonCode, EbtalReasonTitle
            FROM dbo.EbtalReason
            ORDER BY EbtalReasonCode
        END";
                ExecuteCommand(sql);

                sql = @"IF OBJECT_ID(N'dbo.usp_EbtalReasonUpdate', N'P') IS NULL EXEC(N'CREATE PROCEDURE dbo.usp_EbtalReasonUpdate AS SET NOCOUNT ON;')";
                ExecuteCommand(sql);

                // Changes only the code and title. GFormID and the date and audit columns stay as
                // they are. An unknown id updates zero rows without any error.
                sql = @"
        ALTER PROCEDURE [dbo].[usp_EbtalReasonUpdate]
            @GEbtalReasonID uniqueidentifier,
            @EbtalReasonCode nvarchar(50),
            @EbtalReasonTitle nvarchar(50)
        AS
        BEGIN
            SET NOCOUNT ON;

            UPDATE dbo.EbtalReason
            SET
                EbtalReasonCode = @EbtalReasonCode,
                EbtalReasonTitle = @EbtalReasonTitle
            WHERE GEbtalReasonID = @GEbtalReasonID
        END";
                ExecuteCommand(sql);

                sql = @"IF OBJECT_ID(N'dbo.usp_EbtalReasonDelete', N'P') IS NULL EXEC(N'CREATE PROCEDURE dbo.usp_EbtalReasonDelete AS SET NOCOUNT ON;')";
                ExecuteCommand(sql);

                // Deletes by primary key. An unknown id deletes nothing and raises no error.
                sql = @"
        ALTER PROCEDURE [dbo].[usp_EbtalReasonDelete]
            @GEbtalReasonID uniqueidentifier
        AS
        BEGIN
            SET NOCOUNT ON;

            DELETE FROM dbo.EbtalReason
            WHERE GEbtalReasonID = @GEbtalReasonID
        END";
                ExecuteCommand(sql);
            }
    }
}
