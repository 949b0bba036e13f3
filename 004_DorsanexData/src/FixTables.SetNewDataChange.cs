/*
 * Builds an ordered list of labelled steps on this instance and then runs them one after another,
 * reporting progress after each. SetNewDataChange pairs every label with a parameterless delegate.
 * Most delegates are bound straight to an instance method; two lambdas cover a step that needs an
 * argument and a step that runs on a separate object. The loop invokes each delegate in list order
 * on the calling thread. After each one returns, it passes the running count, the fixed total and
 * that step's label to the optional callback. An exception from any step or from the callback ends
 * the run at that point.
 */
using System;
using System.Collections.Generic;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs every step exactly in the order it is added below. DBPath is used only by the first
        /// step. progress may be null; the steps still run but nothing is reported. There is no
        /// return value. Success means every delegate returned, and the caller learns of a failure
        /// only through the exception that escapes the loop.
        /// </summary>
        public void SetNewDataChange(string DBPath, Action<int, int, string> progress)
        {
            // Item1 is the label passed to progress, and Item2 is the work to run. A List keeps
            // insertion order and allows the same label twice. Nothing here checks for duplicates,
            // and several entries below are added twice on purpose or otherwise, each copy
            // counting as its own step.
            List<Tuple<string, Action>> lst = new List<Tuple<string, Action>>();

            // Entry 1 of 602. DORSANEX_Attachment needs the database path, so it cannot be
            // converted to Action directly. The lambda captures DBPath and passes it along only
            // when the loop reaches this entry. A null or empty DBPath is not checked here and
            // reaches the method as given. The step's report is (1, 602, "DORSANEX_Attachment").
            lst.Add(Tuple.Create<string, Action>("DORSANEX_Attachment" , () => this.DORSANEX_Attachment(DBPath)));
            // From here on, most entries are method groups. The explicit type arguments on
            // Tuple.Create give the compiler a target type, so each parameterless void method
            // converts to Action. A method group alone has nothing to infer from. The delegate is
            // created now, but the method does not run until the loop below, so building the list
            // performs no step.
            lst.Add(Tuple.Create<string, Action>("EbtalReason" ,  this.EbtalReason));
            lst.Add(Tuple.Create<string, Action>("SendKalaType" ,  this.SendKalaType));
            // CRMLavazemJanebi, CRMMoshkelKala and CRMMoshkelZaheri run as entries 4, 5 and 6, in
            // that order, before CRMReceptionB2B at entry 7. The loop never reorders, skips or
            // retries. A step that relies on what an earlier step left behind must therefore stay
            // below it in this list.
            lst.Add(Tuple.Create<string, Action>("CRMLavazemJanebi" ,  this.CRMLavazemJanebi));
            lst.Add(Tuple.Create<string, Action>("CRMMoshkelKala" ,  this.CRMMoshkelKala));
            lst.Add(Tuple.Create<string, Action>("CRMMoshkelZaheri" ,  this.CRMMoshkelZaheri));
            lst.Add(Tuple.Create<string, Action>("CRMReceptionB2B" ,  this.CRMReceptionB2B));
            // The labels are spelled to match the method names, but only the progress callback
            // reads them. Changing a label alters what the caller is shown, not which method runs.
            // Adding, removing or duplicating an entry changes the total reported with every call.
            lst.Add(Tuple.Create<string, Action>("TbUsersB2B" ,  this.TbUsersB2B));
            lst.Add(Tuple.Create<string, Action>("BOForms" ,  this.BOForms));
            lst.Add(Tuple.Create<string, Action>("Workfolow" ,  this.Workfolow));
            lst.Add(Tuple.Create<string, Action>("NumberToWordsFa" ,  this.NumberToWordsFa));
            lst.Add(Tuple.Create<string, Action>("ChkdExtraDesc" ,  this.ChkdExtraDesc));
            lst.Add(Tuple.Create<string, Action>("GroupType" ,  this.GroupType));
            // LC is entry 14 and is added like the others. Its report after completion is (14,
            // 602, "LC"), and the entries around it keep their fixed neighbours in the run order.
            lst.Add(Tuple.Create<string, Action>("LC" ,  this.LC));
            lst.Add(Tuple.Create<string, Action>("OkNokDesc" ,  this.OkNokDesc));
            lst.Add(Tuple.Create<string, Action>("AltertblChkdSayd" ,  this.AltertblChkdSayd));
            lst.Add(Tuple.Create<string, Action>("TempKind" ,  this.TempKind));
            lst.Add(Tuple.Create<string, Action>("BitSetting" ,  this.BitSetting));
            lst.Add(Tuple.Create<string, Action>("ReportGroupType" ,  this.ReportGroupType));
            lst.Add(Tuple.Create<string, Action>("ReportGroup" ,  this.ReportGroup));
            lst.Add(Tuple.Create<string, Action>("PropertiesGridEx" ,  this.PropertiesGridEx));
            // CreateCloseAccSanadNo is entry 22 and AlterReport12Mah is entry 23. Both run only
            // after every entry above has returned without throwing, because each step starts only
            // once the previous delegate has come back.
            lst.Add(Tuple.Create<string, Action>("CreateCloseAccSanadNo" ,  this.CreateCloseAccSanadNo));
            lst.Add(Tuple.Create<string, Action>("AlterReport12Mah" ,  this.AlterReport12Mah));
            lst.Add(Tuple.Create<string, Action>("Alter_SubDetailGroup" ,  this.Alter_SubDetailGroup));
            lst.Add(Tuple.Create<string, Action>("Mahiat" ,  this.Mahiat));
            lst.Add(Tuple.Create<string, Action>("Alter_ChkdStatus" ,  this.Alter_ChkdStatus));
            lst.Add(Tuple.Create<string, Action>("Alter_Cash" ,  this.Alter_Cash));
            // Alter_Customer (entry 28) runs before CustomerKardex and CustomerExcel (entries 29
            // and 30). The same customer-related names reappear much later, for example
            // Customer2Branch at entry 124. Each one runs exactly once, at its own position.
            lst.Add(Tuple.Create<string, Action>("Alter_Customer" ,  this.Alter_Customer));
            lst.Add(Tuple.Create<string, Action>("CustomerKardex" ,  this.CustomerKardex));
            lst.Add(Tuple.Create<string, Action>("CustomerExcel" ,  this.CustomerExcel));
            lst.Add(Tuple.Create<string, Action>("Alter_Chkd" ,  this.Alter_Chkd));
            lst.Add(Tuple.Create<string, Action>("Alter_TransChkd" ,  this.Alter_TransChkd));
            lst.Add(Tuple.Create<string, Action>("RptLog" ,  this.RptLog));
            lst.Add(Tuple.Create<string, Action>("OperKind" ,  this.OperKind));
            lst.Add(Tuple.Create<string, Action>("CurrencyType" ,  this.CurrencyType));
            lst.Add(Tuple.Create<string, Action>("Tarazname" ,  this.Tarazname));
            lst.Add(Tuple.Create<string, Action>("tblCoding" ,  this.tblCoding));
            lst.Add(Tuple.Create<string, Action>("Alter_AccountNo" ,  this.Alter_AccountNo));
            // Accounts is entry 39. Tankhah, TankhahCost and TankhahCostDetail follow as entries
            // 40, 41 and 42, so a caller watching progress sees these three labels in exactly that
            // order.
            lst.Add(Tuple.Create<string, Action>("Accounts" ,  this.Accounts));
            lst.Add(Tuple.Create<string, Action>("Tankhah" ,  this.Tankhah));
            lst.Add(Tuple.Create<string, Action>("TankhahCost" ,  this.TankhahCost));
            lst.Add(Tuple.Create<string, Action>("TankhahCostDetail" ,  this.TankhahCostDetail));
            lst.Add(Tuple.Create<string, Action>("ChkpStatus" ,  this.ChkpStatus));
            lst.Add(Tuple.Create<string, Action>("Alter_DastehCheck" ,  this.Alter_DastehCheck));
            lst.Add(Tuple.Create<string, Action>("Alter_CheckDetail" ,  this.Alter_CheckDetail));
            lst.Add(Tuple.Create<string, Action>("Alter_ChkpPass" ,  this.Alter_ChkpPass));
            lst.Add(Tuple.Create<string, Action>("Alter_ChkpEbtal" ,  this.Alter_ChkpEbtal));
            lst.Add(Tuple.Create<string, Action>("Alter_TblOrganDesc" ,  this.Alter_TblOrganDesc));
            lst.Add(Tuple.Create<string, Action>("ArticleType" ,  this.ArticleType));
            // Sanad (entry 50), Sanadrad (51), SanadExcel (52), usp_Sanad (53) and TahlilSanad
            // (54) run back to back. An exception in any one of them stops the whole run, so none
            // of the later entries would execute.
            lst.Add(Tuple.Create<string, Action>("Sanad" ,  this.Sanad));
            lst.Add(Tuple.Create<string, Action>("Sanadrad" ,  this.Sanadrad));
            lst.Add(Tuple.Create<string, Action>("SanadExcel" ,  this.SanadExcel));
            lst.Add(Tuple.Create<string, Action>("usp_Sanad" ,  this.usp_Sanad));
            lst.Add(Tuple.Create<string, Action>("TahlilSanad" ,  this.TahlilSanad));
            lst.Add(Tuple.Create<string, Action>("tblEdghamSanad" ,  this.tblEdghamSanad));
            lst.Add(Tuple.Create<string, Action>("RahgiriHesab" ,  this.RahgiriHesab));
            lst.Add(Tuple.Create<string, Action>("TickStatus" ,  this.TickStatus));
            lst.Add(Tuple.Create<string, Action>("Alter_CenterBase" ,  this.Alter_CenterBase));
            lst.Add(Tuple.Create<string, Action>("PrintRooz" ,  this.PrintRooz));
            lst.Add(Tuple.Create<string, Action>("PrintMonthly" ,  this.PrintMonthly));
            lst.Add(Tuple.Create<string, Action>("SanadPrint" ,  this.SanadPrint));
            // Daryaft and DaryaftDetail are entries 62 and 63, followed by KasrDetail at 64. When
            // DaryaftDetail returns, the callback receives (63, 602, "DaryaftDetail").
            lst.Add(Tuple.Create<string, Action>("Daryaft" ,  this.Daryaft));
            lst.Add(Tuple.Create<string, Action>("DaryaftDetail" ,  this.DaryaftDetail));
            lst.Add(Tuple.Create<string, Action>("KasrDetail" ,  this.KasrDetail));
            // PardakhtReqStatus through PardakhtToRequest occupy entries 65 to 71, in the order
            // written. Moving one of them changes which of the others has already run by the time
            // it starts.
            lst.Add(Tuple.Create<string, Action>("PardakhtReqStatus" ,  this.PardakhtReqStatus));
            lst.Add(Tuple.Create<string, Action>("Alter_Pardakht" ,  this.Alter_Pardakht));
            lst.Add(Tuple.Create<string, Action>("PardakhtDetail" ,  this.PardakhtDetail));
            lst.Add(Tuple.Create<string, Action>("RequestPardakhtStatus" ,  this.RequestPardakhtStatus));
            lst.Add(Tuple.Create<string, Action>("ReqPardakht" ,  this.ReqPardakht));
            lst.Add(Tuple.Create<string, Action>("ReqPardakhtDetail" ,  this.ReqPardakhtDetail));
            lst.Add(Tuple.Create<string, Action>("PardakhtToRequest" ,  this.PardakhtToRequest));
            // usp_ConvertTajmieSanadByGuid is entry 72. Like every method-group entry, it is bound
            // to this instance and receives no arguments, so anything it needs must come from the
            // instance itself.
            lst.Add(Tuple.Create<string, Action>("usp_ConvertTajmieSanadByGuid" ,  this.usp_ConvertTajmieSanadByGuid));
            lst.Add(Tuple.Create<string, Action>("HoliDay" ,  this.HoliDay));
            lst.Add(Tuple.Create<string, Action>("View_SPT" ,  this.View_SPT));
            lst.Add(Tuple.Create<string, Action>("MoghayeratBanki" ,  this.MoghayeratBanki));
            lst.Add(Tuple.Create<string, Action>("Create_AndroidDaryaft" ,  this.Create_AndroidDaryaft));
            lst.Add(Tuple.Create<string, Action>("Voip" ,  this.Voip));
            lst.Add(Tuple.Create<string, Action>("ProfitReport" ,  this.ProfitReport));
            lst.Add(Tuple.Create<string, Action>("Sanad_CheckCredKind" ,  this.Sanad_CheckCredKind));
            // BabatGroup (80), Babat (81), UserToBabat (82), FormsToBabat (83), BabatCodingTafzil
            // (84) and BabatCoding (85) run consecutively. Note that BabatCodingTafzil precedes
            // BabatCoding here.
            lst.Add(Tuple.Create<string, Action>("BabatGroup" ,  this.BabatGroup));
            lst.Add(Tuple.Create<string, Action>("Babat" ,  this.Babat));
            lst.Add(Tuple.Create<string, Action>("UserToBabat" ,  this.UserToBabat));
            lst.Add(Tuple.Create<string, Action>("FormsToBabat" ,  this.FormsToBabat));
            lst.Add(Tuple.Create<string, Action>("BabatCodingTafzil" ,  this.BabatCodingTafzil));
            lst.Add(Tuple.Create<string, Action>("BabatCoding" ,  this.BabatCoding));
            lst.Add(Tuple.Create<string, Action>("CreateViewSanadradDeleteAndSanadDelete" ,  this.CreateViewSanadradDeleteAndSanadDelete));
            lst.Add(Tuple.Create<string, Action>("WorkHistory" ,  this.WorkHistory));
            lst.Add(Tuple.Create<string, Action>("BudjectNaghd" ,  this.BudjectNaghd));
            lst.Add(Tuple.Create<string, Action>("MoroorHesab" ,  this.MoroorHesab));
            // Bank and BankTemplate are entries 90 and 91. BankTrans and BankTransDetail come
            // later, at entries 103 and 104, with the KartKhan and CreditParty entries between
            // them.
            lst.Add(Tuple.Create<string, Action>("Bank" ,  this.Bank));
            lst.Add(Tuple.Create<string, Action>("BankTemplate" ,  this.BankTemplate));
            lst.Add(Tuple.Create<string, Action>("ChartInfo" ,  this.ChartInfo));
            lst.Add(Tuple.Create<string, Action>("CustomertCredit" ,  this.CustomertCredit));
            lst.Add(Tuple.Create<string, Action>("MoadianSeting" ,  this.MoadianSeting));
            lst.Add(Tuple.Create<string, Action>("CalendarEvents" ,  this.CalendarEvents));
            lst.Add(Tuple.Create<string, Action>("SitakService" ,  this.SitakService));
            // KartKhan (97), DaryaftKartKhan (98), TasvieKartkhan (99) and TasvieKartkhanDetail
            // (100) form a consecutive run. After entry 100 a caller computing completed/total
            // sees 100/602, roughly 16.6 percent.
            lst.Add(Tuple.Create<string, Action>("KartKhan" ,  this.KartKhan));
            lst.Add(Tuple.Create<string, Action>("DaryaftKartKhan" ,  this.DaryaftKartKhan));
            lst.Add(Tuple.Create<string, Action>("TasvieKartkhan" ,  this.TasvieKartkhan));
            lst.Add(Tuple.Create<string, Action>("TasvieKartkhanDetail" ,  this.TasvieKartkhanDetail));
            lst.Add(Tuple.Create<string, Action>("CreditParty" ,  this.CreditParty));
            lst.Add(Tuple.Create<string, Action>("DaryaftCreditParty" ,  this.DaryaftCreditParty));
            lst.Add(Tuple.Create<string, Action>("BankTrans" ,  this.BankTrans));
            lst.Add(Tuple.Create<string, Action>("BankTransDetail" ,  this.BankTransDetail));
            lst.Add(Tuple.Create<string, Action>("Tmp_Snd" ,  this.Tmp_Snd));
            lst.Add(Tuple.Create<string, Action>("InquiryTransactions" ,  this.InquiryTransactions));
            // SalaryOption first runs here as entry 107. It is added again at entry 451, and 343
            // other entries execute between the two calls, so the second call sees everything
            // those steps left behind. Both calls count toward the total of 602.
            lst.Add(Tuple.Create<string, Action>("SalaryOption" ,  this.SalaryOption));
            lst.Add(Tuple.Create<string, Action>("SaftehTables" ,  this.SaftehTables));
            // BG is entry 109 and Btz is entry 110. Both are plain parameterless method groups on
            // this instance.
            lst.Add(Tuple.Create<string, Action>("BG" ,  this.BG));
            lst.Add(Tuple.Create<string, Action>("Btz" ,  this.Btz));
            lst.Add(Tuple.Create<string, Action>("CreateCustomerMessengerChannel" ,  this.CreateCustomerMessengerChannel));
            lst.Add(Tuple.Create<string, Action>("CreateTorrevanCentralMessengerTables" ,  this.CreateTorrevanCentralMessengerTables));
            // Brand, Variety, ModelKala, Country, Kala and KalaDetail run here as entries 113 to
            // 118, and View_KalaServiceWithGroup as entry 119. All seven are added a second time
            // much later (entries 520 to 525 and 527), so each of these methods is invoked twice
            // per run.
            lst.Add(Tuple.Create<string, Action>("Brand" ,  this.Brand));
            lst.Add(Tuple.Create<string, Action>("Variety" ,  this.Variety));
            lst.Add(Tuple.Create<string, Action>("ModelKala" ,  this.ModelKala));
            lst.Add(Tuple.Create<string, Action>("Country" ,  this.Country));
            lst.Add(Tuple.Create<string, Action>("Kala" ,  this.Kala));
            lst.Add(Tuple.Create<string, Action>("KalaDetail" ,  this.KalaDetail));
            lst.Add(Tuple.Create<string, Action>("View_KalaServiceWithGroup" ,  this.View_KalaServiceWithGroup));
            lst.Add(Tuple.Create<string, Action>("CreateAndAlterSaleFullReportCyleto" ,  this.CreateAndAlterSaleFullReportCyleto));
            // Branches is entry 121, FactorSendWays 122 and DiscountMultiKala 123. Customer2Branch
            // follows at 124, after Branches has already returned.
            lst.Add(Tuple.Create<string, Action>("Branches" ,  this.Branches));
            lst.Add(Tuple.Create<string, Action>("FactorSendWays" ,  this.FactorSendWays));
            lst.Add(Tuple.Create<string, Action>("DiscountMultiKala" ,  this.DiscountMultiKala));
            lst.Add(Tuple.Create<string, Action>("Customer2Branch" ,  this.Customer2Branch));
            lst.Add(Tuple.Create<string, Action>("MonthlyReport" ,  this.MonthlyReport));
            lst.Add(Tuple.Create<string, Action>("KardexBuySale" ,  this.KardexBuySale));
            lst.Add(Tuple.Create<string, Action>("Alter_Takmil" ,  this.Alter_Takmil));
            // CustomerGrade (128) and CustomerToGrade (129) run before the Statement entries (132
            // to 137). CustomerGradeResult then runs at entry 138, after all of them.
            lst.Add(Tuple.Create<string, Action>("CustomerGrade" ,  this.CustomerGrade));
            lst.Add(Tuple.Create<string, Action>("CustomerToGrade" ,  this.CustomerToGrade));
            lst.Add(Tuple.Create<string, Action>("Customer2Group" ,  this.Customer2Group));
            lst.Add(Tuple.Create<string, Action>("ServiceGroup" ,  this.ServiceGroup));
            // The Statement entries alternate in Main-then-detail pairs: StatementPriceMain and
            // StatementPrice, StatementDiscountMain and StatementDiscount, StatementCreditMain and
            // StatementCredit. In each pair the Main entry runs first.
            lst.Add(Tuple.Create<string, Action>("StatementPriceMain" ,  this.StatementPriceMain));
            lst.Add(Tuple.Create<string, Action>("StatementPrice" ,  this.StatementPrice));
            lst.Add(Tuple.Create<string, Action>("StatementDiscountMain" ,  this.StatementDiscountMain));
            lst.Add(Tuple.Create<string, Action>("StatementDiscount" ,  this.StatementDiscount));
            lst.Add(Tuple.Create<string, Action>("StatementCreditMain" ,  this.StatementCreditMain));
            lst.Add(Tuple.Create<string, Action>("StatementCredit" ,  this.StatementCredit));
            lst.Add(Tuple.Create<string, Action>("CustomerGradeResult" ,  this.CustomerGradeResult));
            lst.Add(Tuple.Create<string, Action>("CustomerClubDetail" ,  this.CustomerClubDetail));
            lst.Add(Tuple.Create<string, Action>("GiftCredit" ,  this.GiftCredit));
            lst.Add(Tuple.Create<string, Action>("CustomerToGiftCredit" ,  this.CustomerToGiftCredit));
            lst.Add(Tuple.Create<string, Action>("Alter_Views_ForCustomerReport" ,  this.Alter_Views_ForCustomerReport));
            lst.Add(Tuple.Create<string, Action>("Alter_Province" ,  this.Alter_Province));
            lst.Add(Tuple.Create<string, Action>("Alter_Cities" ,  this.Alter_Cities));
            lst.Add(Tuple.Create<string, Action>("Create_ViewVisitors" ,  this.Create_ViewVisitors));
            lst.Add(Tuple.Create<string, Action>("VisitorToCustomer" ,  this.VisitorToCustomer));
            lst.Add(Tuple.Create<string, Action>("BranchVisitor" ,  this.BranchVisitor));
            // Alter_SaleSerial is entry 148. SaleElement and SaleElementPeriod (149, 150) run
            // before the SaleFactor entries that follow.
            lst.Add(Tuple.Create<string, Action>("Alter_SaleSerial" ,  this.Alter_SaleSerial));
            lst.Add(Tuple.Create<string, Action>("SaleElement" ,  this.SaleElement));
            lst.Add(Tuple.Create<string, Action>("SaleElementPeriod" ,  this.SaleElementPeriod));
            lst.Add(Tuple.Create<string, Action>("SaleFactorStatus" ,  this.SaleFactorStatus));
            lst.Add(Tuple.Create<string, Action>("SaleFactorElement" ,  this.SaleFactorElement));
            lst.Add(Tuple.Create<string, Action>("SaleFactElement" ,  this.SaleFactElement));
            lst.Add(Tuple.Create<string, Action>("SaleFactorAghsat" ,  this.SaleFactorAghsat));
            // Entries 155 to 169 run the LoyalKardex, KalaBonus, FirstBonus and BonusTariff steps
            // in the listed order. BonusCalculate comes last among them, at entry 169, after every
            // BonusTariff entry has returned.
            lst.Add(Tuple.Create<string, Action>("LoyalKardexStatus" ,  this.LoyalKardexStatus));
            lst.Add(Tuple.Create<string, Action>("KalaBonusType" ,  this.KalaBonusType));
            lst.Add(Tuple.Create<string, Action>("LoyalKardex" ,  this.LoyalKardex));
            lst.Add(Tuple.Create<string, Action>("LoyalKalaBonus" ,  this.LoyalKalaBonus));
            lst.Add(Tuple.Create<string, Action>("FirstBonus" ,  this.FirstBonus));
            lst.Add(Tuple.Create<string, Action>("FirstKalaBonus" ,  this.FirstKalaBonus));
            lst.Add(Tuple.Create<string, Action>("BonusTariff" ,  this.BonusTariff));
            lst.Add(Tuple.Create<string, Action>("BonusTariffToReceiptType" ,  this.BonusTariffToReceiptType));
            lst.Add(Tuple.Create<string, Action>("BonusTariffToTypeSale" ,  this.BonusTariffToTypeSale));
            lst.Add(Tuple.Create<string, Action>("TariffKalaType" ,  this.TariffKalaType));
            lst.Add(Tuple.Create<string, Action>("TariffFactDateCondition" ,  this.TariffFactDateCondition));
            lst.Add(Tuple.Create<string, Action>("BonusTariffDetail" ,  this.BonusTariffDetail));
            lst.Add(Tuple.Create<string, Action>("BonusTariffToCustomer" ,  this.BonusTariffToCustomer));
            lst.Add(Tuple.Create<string, Action>("BonusTariffToKala" ,  this.BonusTariffToKala));
            lst.Add(Tuple.Create<string, Action>("BonusCalculate" ,  this.BonusCalculate));
            // GiftStatus (170), GiftCard (171) and CustomerGiftCard (172) run consecutively.
            // GiftCredit and CustomerToGiftCredit ran much earlier, at entries 140 and 141.
            lst.Add(Tuple.Create<string, Action>("GiftStatus" ,  this.GiftStatus));
            lst.Add(Tuple.Create<string, Action>("GiftCard" ,  this.GiftCard));
            lst.Add(Tuple.Create<string, Action>("CustomerGiftCard" ,  this.CustomerGiftCard));
            lst.Add(Tuple.Create<string, Action>("GetVisitorName" ,  this.GetVisitorName));
            lst.Add(Tuple.Create<string, Action>("SaleAward" ,  this.SaleAward));
            lst.Add(Tuple.Create<string, Action>("SaleContract" ,  this.SaleContract));
            lst.Add(Tuple.Create<string, Action>("SaleInQuery" ,  this.SaleInQuery));
            lst.Add(Tuple.Create<string, Action>("SaleInQueryElement" ,  this.SaleInQueryElement));
            lst.Add(Tuple.Create<string, Action>("SaleInQueryToVisitor" ,  this.SaleInQueryToVisitor));
            lst.Add(Tuple.Create<string, Action>("SaleInQueryDetail" ,  this.SaleInQueryDetail));
            lst.Add(Tuple.Create<string, Action>("SaleInQueryDetailElement" ,  this.SaleInQueryDetailElement));
            // SaleRequest and SaleRequestDetail are entries 181 and 182. PreFactor through
            // PreFactorComission follow as 183 to 187.
            lst.Add(Tuple.Create<string, Action>("SaleRequest" ,  this.SaleRequest));
            lst.Add(Tuple.Create<string, Action>("SaleRequestDetail" ,  this.SaleRequestDetail));
            lst.Add(Tuple.Create<string, Action>("PreFactor" ,  this.PreFactor));
            lst.Add(Tuple.Create<string, Action>("PreFactorElement" ,  this.PreFactorElement));
            lst.Add(Tuple.Create<string, Action>("PreFactorDetail" ,  this.PreFactorDetail));
            lst.Add(Tuple.Create<string, Action>("PreFactorSerial" ,  this.PreFactorSerial));
            lst.Add(Tuple.Create<string, Action>("PreFactorComission" ,  this.PreFactorComission));
            lst.Add(Tuple.Create<string, Action>("InvoiceTemplate" ,  this.InvoiceTemplate));
            lst.Add(Tuple.Create<string, Action>("TasvieMethod" ,  this.TasvieMethod));
            lst.Add(Tuple.Create<string, Action>("CustPersonType" ,  this.CustPersonType));
            // SaleFactorMaster (191) and SaleFactorGhest (192) precede SendToMoadian (193) and
            // MoadianPardakht (194). MoadianSeting ran far earlier, at entry 94.
            lst.Add(Tuple.Create<string, Action>("SaleFactorMaster" ,  this.SaleFactorMaster));
            lst.Add(Tuple.Create<string, Action>("SaleFactorGhest" ,  this.SaleFactorGhest));
            lst.Add(Tuple.Create<string, Action>("SendToMoadian" ,  this.SendToMoadian));
            lst.Add(Tuple.Create<string, Action>("MoadianPardakht" ,  this.MoadianPardakht));
            // SaleFactorDetailElement runs as entry 195, ten entries before SaleFactorDetail at
            // 205. The list order, not the names, decides which of the two runs first.
            lst.Add(Tuple.Create<string, Action>("SaleFactorDetailElement" ,  this.SaleFactorDetailElement));
            lst.Add(Tuple.Create<string, Action>("ALTER_View_RepGen_ManageSale_Month" ,  this.ALTER_View_RepGen_ManageSale_Month));
            lst.Add(Tuple.Create<string, Action>("BuyAndSaleGlobalValue" ,  this.BuyAndSaleGlobalValue));
            lst.Add(Tuple.Create<string, Action>("EVAT_Fasli" ,  this.EVAT_Fasli));
            lst.Add(Tuple.Create<string, Action>("SaleConfig" ,  this.SaleConfig));
            lst.Add(Tuple.Create<string, Action>("Create_View_For_SaleFullReport" ,  this.Create_View_For_SaleFullReport));
            lst.Add(Tuple.Create<string, Action>("CustomerBuyAward" ,  this.CustomerBuyAward));
            lst.Add(Tuple.Create<string, Action>("SaleFactorToVisitor" ,  this.SaleFactorToVisitor));
            lst.Add(Tuple.Create<string, Action>("SalefactorOrderStock" ,  this.SalefactorOrderStock));
            lst.Add(Tuple.Create<string, Action>("VisitorTour" ,  this.VisitorTour));
            // SaleFactorDetail is entry 205. SaleFactorDetailAttrib, SaleSanadSetting and
            // SaleFactorSanad follow at 206 to 208.
            lst.Add(Tuple.Create<string, Action>("SaleFactorDetail" ,  this.SaleFactorDetail));
            lst.Add(Tuple.Create<string, Action>("SaleFactorDetailAttrib" ,  this.SaleFactorDetailAttrib));
            lst.Add(Tuple.Create<string, Action>("SaleSanadSetting" ,  this.SaleSanadSetting));
            lst.Add(Tuple.Create<string, Action>("SaleFactorSanad" ,  this.SaleFactorSanad));
            lst.Add(Tuple.Create<string, Action>("SaleFactor_Excel" ,  this.SaleFactor_Excel));
            lst.Add(Tuple.Create<string, Action>("SaleRequest_Excel" ,  this.SaleRequest_Excel));
            lst.Add(Tuple.Create<string, Action>("SaleReport" ,  this.SaleReport));
            lst.Add(Tuple.Create<string, Action>("SaleRetReason" ,  this.SaleRetReason));
            // SaleReturn (213), RetSaleFactorSanad (214), SaleReturnDetail (215),
            // SaleReturnFactorDetailElement (216) and SaleReturnFactorToVisitor (217) run in that
            // order. SaleRetReason comes just before them, at 212.
            lst.Add(Tuple.Create<string, Action>("SaleReturn" ,  this.SaleReturn));
            lst.Add(Tuple.Create<string, Action>("RetSaleFactorSanad" ,  this.RetSaleFactorSanad));
            lst.Add(Tuple.Create<string, Action>("SaleReturnDetail" ,  this.SaleReturnDetail));
            lst.Add(Tuple.Create<string, Action>("SaleReturnFactorDetailElement" ,  this.SaleReturnFactorDetailElement));
            lst.Add(Tuple.Create<string, Action>("SaleReturnFactorToVisitor" ,  this.SaleReturnFactorToVisitor));
            lst.Add(Tuple.Create<string, Action>("SaleFactorGeneralKala" ,  this.SaleFactorGeneralKala));
            lst.Add(Tuple.Create<string, Action>("Create_CustomerSaleRequest" ,  this.Create_CustomerSaleRequest));
            lst.Add(Tuple.Create<string, Action>("PersonToBroker" ,  this.PersonToBroker));
            lst.Add(Tuple.Create<string, Action>("KalaToBroker" ,  this.KalaToBroker));
            lst.Add(Tuple.Create<string, Action>("BrokerPoorsant" ,  this.BrokerPoorsant));
            lst.Add(Tuple.Create<string, Action>("BrokerSetting" ,  this.BrokerSetting));
            // UserAcc is entry 224. Its report is (224, 602, "UserAcc"), at which point a caller
            // has seen about 37 percent of the steps complete.
            lst.Add(Tuple.Create<string, Action>("UserAcc" ,  this.UserAcc));
            lst.Add(Tuple.Create<string, Action>("SaleOrderPermission" ,  this.SaleOrderPermission));
            lst.Add(Tuple.Create<string, Action>("ListKala" ,  this.ListKala));
            lst.Add(Tuple.Create<string, Action>("MojodiKala" ,  this.MojodiKala));
            lst.Add(Tuple.Create<string, Action>("GozareshKala" ,  this.GozareshKala));
            lst.Add(Tuple.Create<string, Action>("GozareshGroupKala" ,  this.GozareshGroupKala));
            lst.Add(Tuple.Create<string, Action>("GozareshGroupKalaForReport" ,  this.GozareshGroupKalaForReport));
            lst.Add(Tuple.Create<string, Action>("FactorDeletedViewSp" ,  this.FactorDeletedViewSp));
            lst.Add(Tuple.Create<string, Action>("FactChangeType" ,  this.FactChangeType));
            lst.Add(Tuple.Create<string, Action>("SaleFactChanges" ,  this.SaleFactChanges));
            lst.Add(Tuple.Create<string, Action>("TmpReportCustomer" ,  this.TmpReportCustomer));
            lst.Add(Tuple.Create<string, Action>("CashClose" ,  this.CashClose));
            lst.Add(Tuple.Create<string, Action>("CustomertCompetitor" ,  this.CustomertCompetitor));
            lst.Add(Tuple.Create<string, Action>("TorrevanFile" ,  this.TorrevanFile));
            lst.Add(Tuple.Create<string, Action>("DiscountAlguritm" ,  this.DiscountAlguritm));
            lst.Add(Tuple.Create<string, Action>("SaleFactorAttrib" ,  this.SaleFactorAttrib));
            lst.Add(Tuple.Create<string, Action>("SaleVisitorList" ,  this.SaleVisitorList));
            lst.Add(Tuple.Create<string, Action>("CompareSanadWithSale" ,  this.CompareSanadWithSale));
            // CreateAbcTables (242), ABCAccKindTemplate (243), CreateAllViews (244) and
            // DoreMaliReport (245) run before the ABC Zarib entries at 246 to 248 and the Tashim
            // entries at 249 to 251.
            lst.Add(Tuple.Create<string, Action>("CreateAbcTables" ,  this.CreateAbcTables));
            lst.Add(Tuple.Create<string, Action>("ABCAccKindTemplate" ,  this.ABCAccKindTemplate));
            lst.Add(Tuple.Create<string, Action>("CreateAllViews" ,  this.CreateAllViews));
            lst.Add(Tuple.Create<string, Action>("DoreMaliReport" ,  this.DoreMaliReport));
            lst.Add(Tuple.Create<string, Action>("ABCZaribSahmDahande" ,  this.ABCZaribSahmDahande));
            lst.Add(Tuple.Create<string, Action>("ABCDirectZaribSahmGiri" ,  this.ABCDirectZaribSahmGiri));
            lst.Add(Tuple.Create<string, Action>("ABCDirectZaribSahmGiriDetail" ,  this.ABCDirectZaribSahmGiriDetail));
            lst.Add(Tuple.Create<string, Action>("TashimCostSanadrad" ,  this.TashimCostSanadrad));
            lst.Add(Tuple.Create<string, Action>("ABCTashimReport" ,  this.ABCTashimReport));
            lst.Add(Tuple.Create<string, Action>("CalculateTashimCost" ,  this.CalculateTashimCost));
            // ChattelsKind opens entries 252 to 270. This run covers the Asset, Chattels, Reciept
            // and EsghatAssets steps, with Script_Convert_Guid among them at entry 259.
            lst.Add(Tuple.Create<string, Action>("ChattelsKind" ,  this.ChattelsKind));
            lst.Add(Tuple.Create<string, Action>("AssetAccKind" ,  this.AssetAccKind));
            lst.Add(Tuple.Create<string, Action>("AssetIntroType" ,  this.AssetIntroType));
            lst.Add(Tuple.Create<string, Action>("AssetSanadInfo" ,  this.AssetSanadInfo));
            lst.Add(Tuple.Create<string, Action>("AssetDivission" ,  this.AssetDivission));
            lst.Add(Tuple.Create<string, Action>("ChattelsInfo" ,  this.ChattelsInfo));
            lst.Add(Tuple.Create<string, Action>("View_CenterProjects" ,  this.View_CenterProjects));
            lst.Add(Tuple.Create<string, Action>("Script_Convert_Guid" ,  this.Script_Convert_Guid));
            lst.Add(Tuple.Create<string, Action>("ChattelsCreatType" ,  this.ChattelsCreatType));
            lst.Add(Tuple.Create<string, Action>("YearMonthSanadType" ,  this.YearMonthSanadType));
            lst.Add(Tuple.Create<string, Action>("AssetsUseSurPlus" ,  this.AssetsUseSurPlus));
            lst.Add(Tuple.Create<string, Action>("AssetsDemolition" ,  this.AssetsDemolition));
            lst.Add(Tuple.Create<string, Action>("View_ChattelsFact" ,  this.View_ChattelsFact));
            lst.Add(Tuple.Create<string, Action>("View_DemolPrice" ,  this.View_DemolPrice));
            lst.Add(Tuple.Create<string, Action>("RecieptAssets" ,  this.RecieptAssets));
            lst.Add(Tuple.Create<string, Action>("RecieptAssetsItem" ,  this.RecieptAssetsItem));
            lst.Add(Tuple.Create<string, Action>("OtherCostAssets" ,  this.OtherCostAssets));
            lst.Add(Tuple.Create<string, Action>("Relation_orderStockItem_ChattelsInfo" ,  this.Relation_orderStockItem_ChattelsInfo));
            lst.Add(Tuple.Create<string, Action>("EsghatAssets" ,  this.EsghatAssets));
            // Entry 271. The lambda builds a new FixTables_SoratMali from ConStr and m_GCompanyID
            // only when the loop reaches this entry, so it sees their values at that moment rather
            // than when the list was built. The object is used for one call and is not kept. This
            // is the only step not run on this instance.
            lst.Add(Tuple.Create<string, Action>("CreateTableSoratMaliNew", () => new FixTables_SoratMali(ConStr, m_GCompanyID).CreateTableSoratMaliNew()));
            lst.Add(Tuple.Create<string, Action>("CreateVizitorSetting" ,  this.CreateVizitorSetting));
            lst.Add(Tuple.Create<string, Action>("CreateTicket" ,  this.CreateTicket));
            lst.Add(Tuple.Create<string, Action>("CreateRFMTables" ,  this.CreateRFMTables));
            lst.Add(Tuple.Create<string, Action>("GarantyBuyers" ,  this.GarantyBuyers));
            // CRMActivityKind is entry 276. Operators, KartableForms and UserToKartableForms come
            // next, then the remaining CRMActivity entries, ending with CRMActivityNote at 285.
            lst.Add(Tuple.Create<string, Action>("CRMActivityKind" ,  this.CRMActivityKind));
            lst.Add(Tuple.Create<string, Action>("Operators" ,  this.Operators));
            lst.Add(Tuple.Create<string, Action>("KartableForms" ,  this.KartableForms));
            lst.Add(Tuple.Create<string, Action>("UserToKartableForms" ,  this.UserToKartableForms));
            lst.Add(Tuple.Create<string, Action>("CustomerSatisfaction" ,  this.CustomerSatisfaction));
            lst.Add(Tuple.Create<string, Action>("CRMActivityStatus" ,  this.CRMActivityStatus));
            lst.Add(Tuple.Create<string, Action>("CRMActivityResult" ,  this.CRMActivityResult));
            lst.Add(Tuple.Create<string, Action>("CommunicationReason" ,  this.CommunicationReason));
            lst.Add(Tuple.Create<string, Action>("CRMActivity" ,  this.CRMActivity));
            lst.Add(Tuple.Create<string, Action>("CRMActivityNote" ,  this.CRMActivityNote));
            lst.Add(Tuple.Create<string, Action>("CRMFactorService" ,  this.CRMFactorService));
            lst.Add(Tuple.Create<string, Action>("CRMFactorServiceDetail" ,  this.CRMFactorServiceDetail));
            lst.Add(Tuple.Create<string, Action>("CRMFactorGhest" ,  this.CRMFactorGhest));
            lst.Add(Tuple.Create<string, Action>("CustomerPhone" ,  this.CustomerPhone));
            lst.Add(Tuple.Create<string, Action>("CRMReception" ,  this.CRMReception));
            lst.Add(Tuple.Create<string, Action>("CRMDoService" ,  this.CRMDoService));
            lst.Add(Tuple.Create<string, Action>("CrmMarketing" ,  this.CrmMarketing));
            // SMSSettings (293) and WhatsappSetting (294) run before CRMReceptionSetting (295).
            // CRMReception itself ran at entry 290, before any of these three.
            lst.Add(Tuple.Create<string, Action>("SMSSettings" ,  this.SMSSettings));
            lst.Add(Tuple.Create<string, Action>("WhatsappSetting" ,  this.WhatsappSetting));
            lst.Add(Tuple.Create<string, Action>("CRMReceptionSetting" ,  this.CRMReceptionSetting));
            lst.Add(Tuple.Create<string, Action>("MojavezTypeRegister" ,  this.MojavezTypeRegister));
            lst.Add(Tuple.Create<string, Action>("GoshayeshEtebar" ,  this.GoshayeshEtebar));
            lst.Add(Tuple.Create<string, Action>("Bime" ,  this.Bime));
            lst.Add(Tuple.Create<string, Action>("FOCostKind" ,  this.FOCostKind));
            lst.Add(Tuple.Create<string, Action>("FOCostInfo" ,  this.FOCostInfo));
            // NahvePardakht is entry 301, the exact midpoint of 602. A caller dividing the two
            // numbers it receives will show 50 percent immediately after this step returns.
            lst.Add(Tuple.Create<string, Action>("NahvePardakht" ,  this.NahvePardakht));
            lst.Add(Tuple.Create<string, Action>("KalaToProferma" ,  this.KalaToProferma));
            // The FO entries run from FOCostKind (299) through FOReportSP (311). Among them,
            // FOPayMahmoleh (307) and FOPayKala (308) precede FOPay (309), and FOPayToKala follows
            // at 310.
            lst.Add(Tuple.Create<string, Action>("FOProferma" ,  this.FOProferma));
            lst.Add(Tuple.Create<string, Action>("HamlKalaToProferma" ,  this.HamlKalaToProferma));
            lst.Add(Tuple.Create<string, Action>("FOKalaOrder" ,  this.FOKalaOrder));
            lst.Add(Tuple.Create<string, Action>("FOKalaToKalaOrder" ,  this.FOKalaToKalaOrder));
            lst.Add(Tuple.Create<string, Action>("FOPayMahmoleh" ,  this.FOPayMahmoleh));
            lst.Add(Tuple.Create<string, Action>("FOPayKala" ,  this.FOPayKala));
            lst.Add(Tuple.Create<string, Action>("FOPay" ,  this.FOPay));
            lst.Add(Tuple.Create<string, Action>("FOPayToKala" ,  this.FOPayToKala));
            lst.Add(Tuple.Create<string, Action>("FOReportSP" ,  this.FOReportSP));
            lst.Add(Tuple.Create<string, Action>("WeeklySP" ,  this.WeeklySP));
            lst.Add(Tuple.Create<string, Action>("LovKalaOrder" ,  this.LovKalaOrder));
            lst.Add(Tuple.Create<string, Action>("CenterBaseSharingMaster" ,  this.CenterBaseSharingMaster));
            // PersonToPymankar (315) through PeymankarSanadSetting (323) run consecutively. The
            // SendKala and GetKala entries each appear as a pair in which the base name precedes
            // its Detail or Service entry.
            lst.Add(Tuple.Create<string, Action>("PersonToPymankar" ,  this.PersonToPymankar));
            lst.Add(Tuple.Create<string, Action>("PymankarStatement" ,  this.PymankarStatement));
            lst.Add(Tuple.Create<string, Action>("PymankarStatmentDetail" ,  this.PymankarStatmentDetail));
            lst.Add(Tuple.Create<string, Action>("PymankarToPymankarStatement" ,  this.PymankarToPymankarStatement));
            lst.Add(Tuple.Create<string, Action>("SendKalaToPymankar" ,  this.SendKalaToPymankar));
            lst.Add(Tuple.Create<string, Action>("SendKalaToPymankarDetail" ,  this.SendKalaToPymankarDetail));
            lst.Add(Tuple.Create<string, Action>("GetKalaFromPymankar" ,  this.GetKalaFromPymankar));
            lst.Add(Tuple.Create<string, Action>("GetKalaFromPymankarService" ,  this.GetKalaFromPymankarService));
            lst.Add(Tuple.Create<string, Action>("PeymankarSanadSetting" ,  this.PeymankarSanadSetting));
            lst.Add(Tuple.Create<string, Action>("AlterTable_IndustrySanad" ,  this.AlterTable_IndustrySanad));
            // The production entries run from Create_ProductionLossKind (325) to
            // AddMahsolFarieBeFormul (374). Every Alter_Formula entry (335 to 341) completes
            // before Alter_Production at 342.
            lst.Add(Tuple.Create<string, Action>("Create_ProductionLossKind" ,  this.Create_ProductionLossKind));
            lst.Add(Tuple.Create<string, Action>("Alter_WorkStation" ,  this.Alter_WorkStation));
            lst.Add(Tuple.Create<string, Action>("WorkStationToService" ,  this.WorkStationToService));
            lst.Add(Tuple.Create<string, Action>("ServiceStandard" ,  this.ServiceStandard));
            lst.Add(Tuple.Create<string, Action>("Alter_FPC" ,  this.Alter_FPC));
            lst.Add(Tuple.Create<string, Action>("ProductionOrder" ,  this.ProductionOrder));
            lst.Add(Tuple.Create<string, Action>("ProductionOrderPriority" ,  this.ProductionOrderPriority));
            lst.Add(Tuple.Create<string, Action>("CreateType" ,  this.CreateType));
            lst.Add(Tuple.Create<string, Action>("Alter_TestMethod" ,  this.Alter_TestMethod));
            lst.Add(Tuple.Create<string, Action>("Alter_QCIndex" ,  this.Alter_QCIndex));
            lst.Add(Tuple.Create<string, Action>("Alter_Formula" ,  this.Alter_Formula));
            lst.Add(Tuple.Create<string, Action>("Alter_FormulaIngredients" ,  this.Alter_FormulaIngredients));
            lst.Add(Tuple.Create<string, Action>("Alter_FormulaCapsule" ,  this.Alter_FormulaCapsule));
            lst.Add(Tuple.Create<string, Action>("Alter_FormulaLossProduct" ,  this.Alter_FormulaLossProduct));
            lst.Add(Tuple.Create<string, Action>("Alter_FormulaToCenterBase" ,  this.Alter_FormulaToCenterBase));
            lst.Add(Tuple.Create<string, Action>("Alter_FormulaToWorkStation" ,  this.Alter_FormulaToWorkStation));
            lst.Add(Tuple.Create<string, Action>("Alter_FormulaQualityControl" ,  this.Alter_FormulaQualityControl));
            // Alter_Production (342) and Create_ProductionKardex (343) come before the
            // ProductionTo, Ingredients, Loss, OtherCost, Service, QC and Operator entries, which
            // run at 344 to 353.
            lst.Add(Tuple.Create<string, Action>("Alter_Production" ,  this.Alter_Production));
            lst.Add(Tuple.Create<string, Action>("Create_ProductionKardex" ,  this.Create_ProductionKardex));
            lst.Add(Tuple.Create<string, Action>("Alter_ProductionToCenterBase" ,  this.Alter_ProductionToCenterBase));
            lst.Add(Tuple.Create<string, Action>("Alter_ProductionToWorkStation" ,  this.Alter_ProductionToWorkStation));
            lst.Add(Tuple.Create<string, Action>("Alter_ProductionIngredients" ,  this.Alter_ProductionIngredients));
            lst.Add(Tuple.Create<string, Action>("Alter_ProductionLossProduct" ,  this.Alter_ProductionLossProduct));
            lst.Add(Tuple.Create<string, Action>("Create_ProductionOtherCost" ,  this.Create_ProductionOtherCost));
            lst.Add(Tuple.Create<string, Action>("Create_ProductionService" ,  this.Create_ProductionService));
            lst.Add(Tuple.Create<string, Action>("Create_ProductionQC" ,  this.Create_ProductionQC));
            lst.Add(Tuple.Create<string, Action>("Create_ProductionQCDetail" ,  this.Create_ProductionQCDetail));
            lst.Add(Tuple.Create<string, Action>("Create_ProductionToOperator" ,  this.Create_ProductionToOperator));
            lst.Add(Tuple.Create<string, Action>("Create_LossToOperator" ,  this.Create_LossToOperator));
            lst.Add(Tuple.Create<string, Action>("Alter_AggregateProduction" ,  this.Alter_AggregateProduction));
            lst.Add(Tuple.Create<string, Action>("Create_IndProductionLine" ,  this.Create_IndProductionLine));
            lst.Add(Tuple.Create<string, Action>("Alter_IndustrySanadSetting" ,  this.Alter_IndustrySanadSetting));
            // Create_PinpFormula, Create_PinpFormulaIng, Create_PinpProduct and
            // Create_PinpProductIng are entries 357 to 360. In each pair the base entry runs
            // before its Ing entry.
            lst.Add(Tuple.Create<string, Action>("Create_PinpFormula" ,  this.Create_PinpFormula));
            lst.Add(Tuple.Create<string, Action>("Create_PinpFormulaIng" ,  this.Create_PinpFormulaIng));
            lst.Add(Tuple.Create<string, Action>("Create_PinpProduct" ,  this.Create_PinpProduct));
            lst.Add(Tuple.Create<string, Action>("Create_PinpProductIng" ,  this.Create_PinpProductIng));
            lst.Add(Tuple.Create<string, Action>("Create_Sundry" ,  this.Create_Sundry));
            lst.Add(Tuple.Create<string, Action>("Create_KartSefaresh" ,  this.Create_KartSefaresh));
            lst.Add(Tuple.Create<string, Action>("NerkhJazb" ,  this.NerkhJazb));
            lst.Add(Tuple.Create<string, Action>("CenterBaseHourRate" ,  this.CenterBaseHourRate));
            lst.Add(Tuple.Create<string, Action>("Create_PreProduction" ,  this.Create_PreProduction));
            lst.Add(Tuple.Create<string, Action>("Alter_Reports" ,  this.Alter_Reports));
            lst.Add(Tuple.Create<string, Action>("ProductionReport" ,  this.ProductionReport));
            lst.Add(Tuple.Create<string, Action>("ProdRemainReport" ,  this.ProdRemainReport));
            lst.Add(Tuple.Create<string, Action>("CenterBaseDastmozd" ,  this.CenterBaseDastmozd));
            lst.Add(Tuple.Create<string, Action>("CenterBaseSarbar" ,  this.CenterBaseSarbar));
            lst.Add(Tuple.Create<string, Action>("CenterbaseCalcLog" ,  this.CenterbaseCalcLog));
            lst.Add(Tuple.Create<string, Action>("CalculatecostCenterByMatrix" ,  this.CalculatecostCenterByMatrix));
            lst.Add(Tuple.Create<string, Action>("TolidReportNSathi" ,  this.TolidReportNSathi));
            lst.Add(Tuple.Create<string, Action>("AddMahsolFarieBeFormul" ,  this.AddMahsolFarieBeFormul));
            // BuyStatement (375) and BuyStatementDetail (376) begin the entries from 375 to 398,
            // which end with BuyContractDetail. CustVendor sits at 384, between BuyRequestReport
            // and RequestKalaToBuyRequest.
            lst.Add(Tuple.Create<string, Action>("BuyStatement" ,  this.BuyStatement));
            lst.Add(Tuple.Create<string, Action>("BuyStatementDetail" ,  this.BuyStatementDetail));
            lst.Add(Tuple.Create<string, Action>("OrderingKala" ,  this.OrderingKala));
            lst.Add(Tuple.Create<string, Action>("OrderingKalaDetail" ,  this.OrderingKalaDetail));
            lst.Add(Tuple.Create<string, Action>("RequestKala" ,  this.RequestKala));
            lst.Add(Tuple.Create<string, Action>("RequestKalaDetail" ,  this.RequestKalaDetail));
            lst.Add(Tuple.Create<string, Action>("BuyRequest" ,  this.BuyRequest));
            lst.Add(Tuple.Create<string, Action>("BuyRequestDetail" ,  this.BuyRequestDetail));
            lst.Add(Tuple.Create<string, Action>("BuyRequestReport" ,  this.BuyRequestReport));
            lst.Add(Tuple.Create<string, Action>("CustVendor" ,  this.CustVendor));
            lst.Add(Tuple.Create<string, Action>("RequestKalaToBuyRequest" ,  this.RequestKalaToBuyRequest));
            lst.Add(Tuple.Create<string, Action>("RequestKalaToOrderStock" ,  this.RequestKalaToOrderStock));
            // MuKalaMahmoole (387) through LoockupMuOrder (395) run in the written order. MuOrder
            // (389) precedes KalaToMuOrder (390), and MuPay (391) precedes its three MuPay
            // follow-ups.
            lst.Add(Tuple.Create<string, Action>("MuKalaMahmoole" ,  this.MuKalaMahmoole));
            lst.Add(Tuple.Create<string, Action>("MuMahmoole" ,  this.MuMahmoole));
            lst.Add(Tuple.Create<string, Action>("MuOrder" ,  this.MuOrder));
            lst.Add(Tuple.Create<string, Action>("KalaToMuOrder" ,  this.KalaToMuOrder));
            lst.Add(Tuple.Create<string, Action>("MuPay" ,  this.MuPay));
            lst.Add(Tuple.Create<string, Action>("MuPayMahmoole" ,  this.MuPayMahmoole));
            lst.Add(Tuple.Create<string, Action>("MuPayToKala" ,  this.MuPayToKala));
            lst.Add(Tuple.Create<string, Action>("MuPayKala" ,  this.MuPayKala));
            lst.Add(Tuple.Create<string, Action>("LoockupMuOrder" ,  this.LoockupMuOrder));
            lst.Add(Tuple.Create<string, Action>("BuyContractStatus" ,  this.BuyContractStatus));
            lst.Add(Tuple.Create<string, Action>("BuyContract" ,  this.BuyContract));
            lst.Add(Tuple.Create<string, Action>("BuyContractDetail" ,  this.BuyContractDetail));
            // The usp_ entries run from 399 to 433. Within them, usp_NetRegisterTestResultsDetail
            // (421) runs before usp_NetRegisterTestResults (422), and all of the usp_NetJobOrder
            // sub-entries (427 to 432) run before usp_NetJobOrder at 433.
            lst.Add(Tuple.Create<string, Action>("usp_MeasurementUnit" ,  this.usp_MeasurementUnit));
            lst.Add(Tuple.Create<string, Action>("usp_DevicesLevels" ,  this.usp_DevicesLevels));
            lst.Add(Tuple.Create<string, Action>("usp_HumanExpertise" ,  this.usp_HumanExpertise));
            lst.Add(Tuple.Create<string, Action>("usp_OperationsGrouping" ,  this.usp_OperationsGrouping));
            lst.Add(Tuple.Create<string, Action>("usp_TechnicalCharacteristics" ,  this.usp_TechnicalCharacteristics));
            lst.Add(Tuple.Create<string, Action>("usp_CancellationReasons" ,  this.usp_CancellationReasons));
            lst.Add(Tuple.Create<string, Action>("usp_NetServicesTypes" ,  this.usp_NetServicesTypes));
            lst.Add(Tuple.Create<string, Action>("usp_NetMiters" ,  this.usp_NetMiters));
            lst.Add(Tuple.Create<string, Action>("usp_MachineryGrouping" ,  this.usp_MachineryGrouping));
            lst.Add(Tuple.Create<string, Action>("usp_NetPreventiveServices" ,  this.usp_NetPreventiveServices));
            lst.Add(Tuple.Create<string, Action>("usp_NetRepairServices" ,  this.usp_NetRepairServices));
            lst.Add(Tuple.Create<string, Action>("usp_NetExceptions" ,  this.usp_NetExceptions));
            lst.Add(Tuple.Create<string, Action>("usp_NetHowToPlan" ,  this.usp_NetHowToPlan));
            lst.Add(Tuple.Create<string, Action>("usp_NetActivityDescriptionPreventive" ,  this.usp_NetActivityDescriptionPreventive));
            lst.Add(Tuple.Create<string, Action>("usp_NetTestType" ,  this.usp_NetTestType));
            lst.Add(Tuple.Create<string, Action>("usp_NetStandardsIntroduction" ,  this.usp_NetStandardsIntroduction));
            lst.Add(Tuple.Create<string, Action>("usp_NetScheduling" ,  this.usp_NetScheduling));
            lst.Add(Tuple.Create<string, Action>("usp_NetActivityDescriptionRepair" ,  this.usp_NetActivityDescriptionRepair));
            lst.Add(Tuple.Create<string, Action>("usp_NetScheduledRepairServices" ,  this.usp_NetScheduledRepairServices));
            lst.Add(Tuple.Create<string, Action>("usp_NetScheduledRepairServicesDetail" ,  this.usp_NetScheduledRepairServicesDetail));
            lst.Add(Tuple.Create<string, Action>("usp_NetJobOrderBOM" ,  this.usp_NetJobOrderBOM));
            lst.Add(Tuple.Create<string, Action>("usp_NetRequest" ,  this.usp_NetRequest));
            lst.Add(Tuple.Create<string, Action>("usp_NetRegisterTestResultsDetail" ,  this.usp_NetRegisterTestResultsDetail));
            lst.Add(Tuple.Create<string, Action>("usp_NetRegisterTestResults" ,  this.usp_NetRegisterTestResults));
            lst.Add(Tuple.Create<string, Action>("usp_NetRegisterMitersInformation" ,  this.usp_NetRegisterMitersInformation));
            lst.Add(Tuple.Create<string, Action>("usp_NetConsumableParts" ,  this.usp_NetConsumableParts));
            lst.Add(Tuple.Create<string, Action>("usp_NetNeedExpertiseRepair" ,  this.usp_NetNeedExpertiseRepair));
            lst.Add(Tuple.Create<string, Action>("usp_NetNeedExpertisePreventive" ,  this.usp_NetNeedExpertisePreventive));
            lst.Add(Tuple.Create<string, Action>("usp_NetJobOrderSpecifications" ,  this.usp_NetJobOrderSpecifications));
            lst.Add(Tuple.Create<string, Action>("usp_NetJobOrderRequest" ,  this.usp_NetJobOrderRequest));
            lst.Add(Tuple.Create<string, Action>("usp_NetJobOrderOtherCosts" ,  this.usp_NetJobOrderOtherCosts));
            lst.Add(Tuple.Create<string, Action>("usp_NetJobOrderOperation" ,  this.usp_NetJobOrderOperation));
            lst.Add(Tuple.Create<string, Action>("usp_NetJobOrderDescriptionOfActivity" ,  this.usp_NetJobOrderDescriptionOfActivity));
            lst.Add(Tuple.Create<string, Action>("usp_NetJobOrderDescription" ,  this.usp_NetJobOrderDescription));
            lst.Add(Tuple.Create<string, Action>("usp_NetJobOrder" ,  this.usp_NetJobOrder));
            // FileSetting (434), Formula (435) and FillStaticRecords (436) sit between the usp_
            // entries and the payroll-named entries that begin with Alter_TblEmpParam at 437.
            lst.Add(Tuple.Create<string, Action>("FileSetting" ,  this.FileSetting));
            lst.Add(Tuple.Create<string, Action>("Formula" ,  this.Formula));
            lst.Add(Tuple.Create<string, Action>("FillStaticRecords" ,  this.FillStaticRecords));
            lst.Add(Tuple.Create<string, Action>("Alter_TblEmpParam" ,  this.Alter_TblEmpParam));
            lst.Add(Tuple.Create<string, Action>("TblHokmParam" ,  this.TblHokmParam));
            lst.Add(Tuple.Create<string, Action>("Alter_ChangeParam" ,  this.Alter_ChangeParam));
            lst.Add(Tuple.Create<string, Action>("Alter_Change" ,  this.Alter_Change));
            // AlterCodingSalary is entry 441. View_CenterProject at 442 is a different label and
            // method from View_CenterProjects, which ran at entry 258; both run.
            lst.Add(Tuple.Create<string, Action>("AlterCodingSalary" ,  this.AlterCodingSalary));
            lst.Add(Tuple.Create<string, Action>("View_CenterProject" ,  this.View_CenterProject));
            lst.Add(Tuple.Create<string, Action>("PayrolEidi" ,  this.PayrolEidi));
            lst.Add(Tuple.Create<string, Action>("PayrolSanavat" ,  this.PayrolSanavat));
            lst.Add(Tuple.Create<string, Action>("Alter_Employ" ,  this.Alter_Employ));
            lst.Add(Tuple.Create<string, Action>("SpecialEmploy" ,  this.SpecialEmploy));
            lst.Add(Tuple.Create<string, Action>("Alter_TblSalary" ,  this.Alter_TblSalary));
            lst.Add(Tuple.Create<string, Action>("SalaryTax" ,  this.SalaryTax));
            lst.Add(Tuple.Create<string, Action>("Alter_TblTotal" ,  this.Alter_TblTotal));
            lst.Add(Tuple.Create<string, Action>("Alter_SalaryFunction" ,  this.Alter_SalaryFunction));
            // Second run of SalaryOption, as entry 451. Its report is (451, 602, "SalaryOption").
            // Because the same label appears for entries 107 and 451, a caller can tell the two
            // apart only by the count it receives.
            lst.Add(Tuple.Create<string, Action>("SalaryOption" ,  this.SalaryOption));
            lst.Add(Tuple.Create<string, Action>("PayrollItems" ,  this.PayrollItems));
            lst.Add(Tuple.Create<string, Action>("PayrollPardakht" ,  this.PayrollPardakht));
            lst.Add(Tuple.Create<string, Action>("PayrollPardakhtDetail" ,  this.PayrollPardakhtDetail));
            lst.Add(Tuple.Create<string, Action>("UserToConstant" ,  this.UserToConstant));
            lst.Add(Tuple.Create<string, Action>("AlterLoans" ,  this.AlterLoans));
            // DefualtFormula is entry 457, well after Formula at 435. Both are separate methods
            // and both run each time.
            lst.Add(Tuple.Create<string, Action>("DefualtFormula" ,  this.DefualtFormula));
            lst.Add(Tuple.Create<string, Action>("PayMosaede" ,  this.PayMosaede));
            lst.Add(Tuple.Create<string, Action>("ChangeExcel" ,  this.ChangeExcel));
            lst.Add(Tuple.Create<string, Action>("Employ" ,  this.Employ));
            lst.Add(Tuple.Create<string, Action>("Constant" ,  this.Constant));
            lst.Add(Tuple.Create<string, Action>("PayrollNvarchar" ,  this.PayrollNvarchar));
            lst.Add(Tuple.Create<string, Action>("TmpCalcSalary" ,  this.TmpCalcSalary));
            lst.Add(Tuple.Create<string, Action>("AlterSanadSalary" ,  this.AlterSanadSalary));
            lst.Add(Tuple.Create<string, Action>("EmployRequestSettings" ,  this.EmployRequestSettings));
            lst.Add(Tuple.Create<string, Action>("EmployVacationRequest" ,  this.EmployVacationRequest));
            lst.Add(Tuple.Create<string, Action>("EmployMissionRequest" ,  this.EmployMissionRequest));
            // tblTaxMaster (468), SalaryUpdateKosorTotal (469), DisketKargah (470) and
            // DisketWorker (471) close the payroll-named run, just before SendSetting at 472.
            lst.Add(Tuple.Create<string, Action>("tblTaxMaster" ,  this.tblTaxMaster));
            lst.Add(Tuple.Create<string, Action>("SalaryUpdateKosorTotal" ,  this.SalaryUpdateKosorTotal));
            lst.Add(Tuple.Create<string, Action>("DisketKargah" ,  this.DisketKargah));
            lst.Add(Tuple.Create<string, Action>("DisketWorker" ,  this.DisketWorker));
            // SendSetting (472), FaxStatus (473), SendFax (474), MailStatus (475) and SendMail
            // (476) run in order. In each pair the Status entry precedes its Send entry.
            lst.Add(Tuple.Create<string, Action>("SendSetting" ,  this.SendSetting));
            lst.Add(Tuple.Create<string, Action>("FaxStatus" ,  this.FaxStatus));
            lst.Add(Tuple.Create<string, Action>("SendFax" ,  this.SendFax));
            lst.Add(Tuple.Create<string, Action>("MailStatus" ,  this.MailStatus));
            lst.Add(Tuple.Create<string, Action>("SendMail" ,  this.SendMail));
            lst.Add(Tuple.Create<string, Action>("CreateWarrantyTables" ,  this.CreateWarrantyTables));
            lst.Add(Tuple.Create<string, Action>("PrepareCalcCostNew" ,  this.PrepareCalcCostNew));
            // MojodiReport is entry 479. KalaGroupLenght (480) runs before KalaGroup (481), and
            // both finish before Inv at 483.
            lst.Add(Tuple.Create<string, Action>("MojodiReport" ,  this.MojodiReport));
            lst.Add(Tuple.Create<string, Action>("KalaGroupLenght" ,  this.KalaGroupLenght));
            lst.Add(Tuple.Create<string, Action>("KalaGroup" ,  this.KalaGroup));
            lst.Add(Tuple.Create<string, Action>("SerialSite" ,  this.SerialSite));
            lst.Add(Tuple.Create<string, Action>("Inv" ,  this.Inv));
            lst.Add(Tuple.Create<string, Action>("InventoryGlobalValue" ,  this.InventoryGlobalValue));
            lst.Add(Tuple.Create<string, Action>("KalaOrderPoint" ,  this.KalaOrderPoint));
            lst.Add(Tuple.Create<string, Action>("AutoInvPriceLog" ,  this.AutoInvPriceLog));
            // Transfer (487), TransferItems (488), TransferService (489), TransferRequest (490)
            // and TransferRequestItems (491) run back to back, followed by InternalSale and
            // InternalSaleItems at 492 and 493.
            lst.Add(Tuple.Create<string, Action>("Transfer" ,  this.Transfer));
            lst.Add(Tuple.Create<string, Action>("TransferItems" ,  this.TransferItems));
            lst.Add(Tuple.Create<string, Action>("TransferService" ,  this.TransferService));
            lst.Add(Tuple.Create<string, Action>("TransferRequest" ,  this.TransferRequest));
            lst.Add(Tuple.Create<string, Action>("TransferRequestItems" ,  this.TransferRequestItems));
            lst.Add(Tuple.Create<string, Action>("InternalSale" ,  this.InternalSale));
            lst.Add(Tuple.Create<string, Action>("InternalSaleItems" ,  this.InternalSaleItems));
            lst.Add(Tuple.Create<string, Action>("StockInventoryBalancing" ,  this.StockInventoryBalancing));
            lst.Add(Tuple.Create<string, Action>("ChangeSerial" ,  this.ChangeSerial));
            lst.Add(Tuple.Create<string, Action>("ChangeSerialDetail" ,  this.ChangeSerialDetail));
            // KalaAssembly (497), KalaAssemblyProduct (498) and KalaAssemblyConsum (499) precede
            // MontajConsum (500), MontajProduct (501) and Montaj (502). Here the two sub-entries
            // run before Montaj itself.
            lst.Add(Tuple.Create<string, Action>("KalaAssembly" ,  this.KalaAssembly));
            lst.Add(Tuple.Create<string, Action>("KalaAssemblyProduct" ,  this.KalaAssemblyProduct));
            lst.Add(Tuple.Create<string, Action>("KalaAssemblyConsum" ,  this.KalaAssemblyConsum));
            lst.Add(Tuple.Create<string, Action>("MontajConsum" ,  this.MontajConsum));
            lst.Add(Tuple.Create<string, Action>("MontajProduct" ,  this.MontajProduct));
            lst.Add(Tuple.Create<string, Action>("Montaj" ,  this.Montaj));
            // KalaSerial (503) runs before Serial (504), and KalaBarcode (505) after both.
            // SerialSite ran earlier, at entry 482.
            lst.Add(Tuple.Create<string, Action>("KalaSerial" ,  this.KalaSerial));
            lst.Add(Tuple.Create<string, Action>("Serial" ,  this.Serial));
            lst.Add(Tuple.Create<string, Action>("KalaBarcode" ,  this.KalaBarcode));
            lst.Add(Tuple.Create<string, Action>("KalaSefrad" ,  this.KalaSefrad));
            lst.Add(Tuple.Create<string, Action>("Attribute" ,  this.Attribute));
            lst.Add(Tuple.Create<string, Action>("AttributeDetail" ,  this.AttributeDetail));
            lst.Add(Tuple.Create<string, Action>("KalaLabel" ,  this.KalaLabel));
            lst.Add(Tuple.Create<string, Action>("Attribute2KalaGroup" ,  this.Attribute2KalaGroup));
            lst.Add(Tuple.Create<string, Action>("Attribute2TblKala" ,  this.Attribute2TblKala));
            lst.Add(Tuple.Create<string, Action>("InvKala" ,  this.InvKala));
            lst.Add(Tuple.Create<string, Action>("View_SanadKala" ,  this.View_SanadKala));
            lst.Add(Tuple.Create<string, Action>("KalaRaked" ,  this.KalaRaked));
            lst.Add(Tuple.Create<string, Action>("MasrafUnit" ,  this.MasrafUnit));
            // OrderStock (516), OtherCostOrderStock (517) and OrderStockItems (518) precede
            // ReciveStockFullReport at 519, the last entry before the repeated block.
            lst.Add(Tuple.Create<string, Action>("OrderStock" ,  this.OrderStock));
            lst.Add(Tuple.Create<string, Action>("OtherCostOrderStock" ,  this.OtherCostOrderStock));
            lst.Add(Tuple.Create<string, Action>("OrderStockItems" ,  this.OrderStockItems));
            lst.Add(Tuple.Create<string, Action>("ReciveStockFullReport" ,  this.ReciveStockFullReport));
            // Second run of Brand through KalaDetail, as entries 520 to 525. At this point the
            // first runs at 113 to 118 are over 400 entries back. Everything between has already
            // executed, so these calls act on the database as those steps left it.
            lst.Add(Tuple.Create<string, Action>("Brand" ,  this.Brand));
            lst.Add(Tuple.Create<string, Action>("Variety" ,  this.Variety));
            lst.Add(Tuple.Create<string, Action>("ModelKala" ,  this.ModelKala));
            lst.Add(Tuple.Create<string, Action>("Country" ,  this.Country));
            lst.Add(Tuple.Create<string, Action>("Kala" ,  this.Kala));
            lst.Add(Tuple.Create<string, Action>("KalaDetail" ,  this.KalaDetail));
            // usp_GetKalaReportTafkikOperkind is entry 526 and appears only once. It sits inside
            // the repeated block, between KalaDetail (525) and the second
            // View_KalaServiceWithGroup (527).
            lst.Add(Tuple.Create<string, Action>("usp_GetKalaReportTafkikOperkind" ,  this.usp_GetKalaReportTafkikOperkind));
            lst.Add(Tuple.Create<string, Action>("View_KalaServiceWithGroup" ,  this.View_KalaServiceWithGroup));
            lst.Add(Tuple.Create<string, Action>("tblKalaExcelTemp" ,  this.tblKalaExcelTemp));
            // BillStock (529) and BillStockItem (530) run before RecieptStock_OrderStock_Kind
            // (531) and the RecieptStock entries at 532 and 533.
            lst.Add(Tuple.Create<string, Action>("BillStock" ,  this.BillStock));
            lst.Add(Tuple.Create<string, Action>("BillStockItem" ,  this.BillStockItem));
            lst.Add(Tuple.Create<string, Action>("RecieptStock_OrderStock_Kind" ,  this.RecieptStock_OrderStock_Kind));
            lst.Add(Tuple.Create<string, Action>("RecieptStock" ,  this.RecieptStock));
            lst.Add(Tuple.Create<string, Action>("RecieptStockItem" ,  this.RecieptStockItem));
            lst.Add(Tuple.Create<string, Action>("OtherCostStock" ,  this.OtherCostStock));
            lst.Add(Tuple.Create<string, Action>("RecieptNahvePardakht" ,  this.RecieptNahvePardakht));
            // StoreWield is entry 536. Its Detail, Counting, Serial and OnlineFactor entries run
            // later, at 540 to 544, after ReceiptStockExcel, usp_ReceiptStockExcel and
            // usp_RetBuySanadChange (537 to 539).
            lst.Add(Tuple.Create<string, Action>("StoreWield" ,  this.StoreWield));
            lst.Add(Tuple.Create<string, Action>("ReceiptStockExcel" ,  this.ReceiptStockExcel));
            lst.Add(Tuple.Create<string, Action>("usp_ReceiptStockExcel" ,  this.usp_ReceiptStockExcel));
            lst.Add(Tuple.Create<string, Action>("usp_RetBuySanadChange" ,  this.usp_RetBuySanadChange));
            lst.Add(Tuple.Create<string, Action>("StoreWieldDetailInv" ,  this.StoreWieldDetailInv));
            lst.Add(Tuple.Create<string, Action>("StoreWieldDetailKala" ,  this.StoreWieldDetailKala));
            lst.Add(Tuple.Create<string, Action>("StoreWieldCounting" ,  this.StoreWieldCounting));
            lst.Add(Tuple.Create<string, Action>("StoreWieldSerial" ,  this.StoreWieldSerial));
            lst.Add(Tuple.Create<string, Action>("StoreWieldOnlineFactor" ,  this.StoreWieldOnlineFactor));
            lst.Add(Tuple.Create<string, Action>("BoronSepari" ,  this.BoronSepari));
            lst.Add(Tuple.Create<string, Action>("YearMonthSanad" ,  this.YearMonthSanad));
            // UpdateReportFiles is entry 547. ProcKalaGroup, VATEtebar, ProductSend and
            // AlterTable_ArgessConfig follow as 548 to 551.
            lst.Add(Tuple.Create<string, Action>("UpdateReportFiles" ,  this.UpdateReportFiles));
            lst.Add(Tuple.Create<string, Action>("ProcKalaGroup" ,  this.ProcKalaGroup));
            lst.Add(Tuple.Create<string, Action>("VATEtebar" ,  this.VATEtebar));
            lst.Add(Tuple.Create<string, Action>("ProductSend" ,  this.ProductSend));
            lst.Add(Tuple.Create<string, Action>("AlterTable_ArgessConfig" ,  this.AlterTable_ArgessConfig));
            // Alter_Tables (552) and Create_View (553) run just before the first
            // CreateAlter_TUA_MenuNew (554), which is followed immediately by Alter_TUA_Menu
            // (555).
            lst.Add(Tuple.Create<string, Action>("Alter_Tables" ,  this.Alter_Tables));
            lst.Add(Tuple.Create<string, Action>("Create_View" ,  this.Create_View));
            lst.Add(Tuple.Create<string, Action>("CreateAlter_TUA_MenuNew" ,  this.CreateAlter_TUA_MenuNew));
            lst.Add(Tuple.Create<string, Action>("Alter_TUA_Menu" ,  this.Alter_TUA_Menu));
            lst.Add(Tuple.Create<string, Action>("MessageAttachedFiles" ,  this.MessageAttachedFiles));
            lst.Add(Tuple.Create<string, Action>("Alter_View_Message" ,  this.Alter_View_Message));
            // Alter_Procedure (558) runs before Fill_Tables (559). The Letters and SecCustom
            // entries follow, from 560 to 566.
            lst.Add(Tuple.Create<string, Action>("Alter_Procedure" ,  this.Alter_Procedure));
            lst.Add(Tuple.Create<string, Action>("Fill_Tables" ,  this.Fill_Tables));
            lst.Add(Tuple.Create<string, Action>("Alter_Letters" ,  this.Alter_Letters));
            lst.Add(Tuple.Create<string, Action>("Alter_OtherSendRecLetter" ,  this.Alter_OtherSendRecLetter));
            lst.Add(Tuple.Create<string, Action>("Alter_SecCustomForms" ,  this.Alter_SecCustomForms));
            lst.Add(Tuple.Create<string, Action>("Alter_SecCustomReport" ,  this.Alter_SecCustomReport));
            lst.Add(Tuple.Create<string, Action>("Alter_SecCustomExcel" ,  this.Alter_SecCustomExcel));
            lst.Add(Tuple.Create<string, Action>("Create_SecCustomFormsCodeANDQuery" ,  this.Create_SecCustomFormsCodeANDQuery));
            lst.Add(Tuple.Create<string, Action>("Alter_StructureKartabl" ,  this.Alter_StructureKartabl));
            lst.Add(Tuple.Create<string, Action>("Alter_AttachedFiles" ,  this.Alter_AttachedFiles));
            lst.Add(Tuple.Create<string, Action>("Alter_Answer" ,  this.Alter_Answer));
            lst.Add(Tuple.Create<string, Action>("Alter_Session" ,  this.Alter_Session));
            lst.Add(Tuple.Create<string, Action>("BPMS_Reports" ,  this.BPMS_Reports));
            lst.Add(Tuple.Create<string, Action>("ALTER_View_OtherSendRecLetter" ,  this.ALTER_View_OtherSendRecLetter));
            lst.Add(Tuple.Create<string, Action>("Template" ,  this.Template));
            // CreateTiggerForAlarm_Web is entry 573. CreateTableEmployToUser and the two
            // SecCanSendRecive entries follow at 574 to 576.
            lst.Add(Tuple.Create<string, Action>("CreateTiggerForAlarm_Web" ,  this.CreateTiggerForAlarm_Web));
            lst.Add(Tuple.Create<string, Action>("CreateTableEmployToUser" ,  this.CreateTableEmployToUser));
            lst.Add(Tuple.Create<string, Action>("AlterTable_SecCanSendRecive" ,  this.AlterTable_SecCanSendRecive));
            lst.Add(Tuple.Create<string, Action>("AlterView_SecCanSendRecive" ,  this.AlterView_SecCanSendRecive));
            lst.Add(Tuple.Create<string, Action>("Alter_Erjah" ,  this.Alter_Erjah));
            lst.Add(Tuple.Create<string, Action>("Insert_SendReceive_Subject_Kelase" ,  this.Insert_SendReceive_Subject_Kelase));
            // Create_Vacation (579), Create_Mission (580) and Create_Imprest (581) run
            // consecutively, long after EmployVacationRequest and EmployMissionRequest at 466 and
            // 467.
            lst.Add(Tuple.Create<string, Action>("Create_Vacation" ,  this.Create_Vacation));
            lst.Add(Tuple.Create<string, Action>("Create_Mission" ,  this.Create_Mission));
            lst.Add(Tuple.Create<string, Action>("Create_Imprest" ,  this.Create_Imprest));
            lst.Add(Tuple.Create<string, Action>("CreateUsersToForms" ,  this.CreateUsersToForms));
            lst.Add(Tuple.Create<string, Action>("Create_EmailSetting" ,  this.Create_EmailSetting));
            lst.Add(Tuple.Create<string, Action>("CreateSecCustomFormsDetailFilter" ,  this.CreateSecCustomFormsDetailFilter));
            lst.Add(Tuple.Create<string, Action>("SecCustomFormsActions" ,  this.SecCustomFormsActions));
            lst.Add(Tuple.Create<string, Action>("CreateParameterOfQuery" ,  this.CreateParameterOfQuery));
            lst.Add(Tuple.Create<string, Action>("Alter_TblStoreSyncSetting" ,  this.Alter_TblStoreSyncSetting));
            // SyncLog (588) and SyncDate (589) follow Alter_TblStoreSyncSetting (587). Ticket at
            // 590 is a separate method from CreateTicket, which ran at entry 273.
            lst.Add(Tuple.Create<string, Action>("SyncLog" ,  this.SyncLog));
            lst.Add(Tuple.Create<string, Action>("SyncDate" ,  this.SyncDate));
            lst.Add(Tuple.Create<string, Action>("Ticket" ,  this.Ticket));
            lst.Add(Tuple.Create<string, Action>("SaleFactorDelete" ,  this.SaleFactorDelete));
            lst.Add(Tuple.Create<string, Action>("View_OperNo" ,  this.View_OperNo));
            lst.Add(Tuple.Create<string, Action>("LoginLog" ,  this.LoginLog));
            // PublicFunctions is entry 594. Calc_SanadKala (595), ReTouching (596) and
            // CalculateWeightedAveragePriceUSD (597) come after it.
            lst.Add(Tuple.Create<string, Action>("PublicFunctions" ,  this.PublicFunctions));
            lst.Add(Tuple.Create<string, Action>("Calc_SanadKala" ,  this.Calc_SanadKala));
            lst.Add(Tuple.Create<string, Action>("ReTouching" ,  this.ReTouching));
            lst.Add(Tuple.Create<string, Action>("CalculateWeightedAveragePriceUSD" ,  this.CalculateWeightedAveragePriceUSD));
            // Second call of CreateAlter_TUA_MenuNew, as entry 598. Forty-three entries run
            // between the two calls, including Alter_TUA_Menu at 555, so this call sees that
            // step's result. Alter_TUA_GroupUser follows at 599.
            lst.Add(Tuple.Create<string, Action>("CreateAlter_TUA_MenuNew" ,  this.CreateAlter_TUA_MenuNew));
            lst.Add(Tuple.Create<string, Action>("Alter_TUA_GroupUser" ,  this.Alter_TUA_GroupUser));
            lst.Add(Tuple.Create<string, Action>("CreateAlter_TorrevanHamrah" ,  this.CreateAlter_TorrevanHamrah));
            lst.Add(Tuple.Create<string, Action>("Maintenance" ,  this.Maintenance));
            // Entry 602, the last. Its report is (602, 602, "CreateTorrevanExcelImporterV1"), and
            // it is the only call in which the first two arguments are equal apart from an empty
            // list.
            lst.Add(Tuple.Create<string, Action>("CreateTorrevanExcelImporterV1" ,  this.CreateTorrevanExcelImporterV1));

            // actions refers to the same List object as lst; no copy is made. Anything appended
            // through either name would be seen through the other before the count is taken.
            List<Tuple<string, Action>> actions = lst;

            // Counted once, before any step runs: 602 with every duplicate included. The list is
            // not changed inside the loop, and changing it during the foreach would throw, so this
            // value stays correct for every report.
            int totalCount = actions.Count;
            // Counts only the steps that have returned. If a step throws, this value stays at the
            // number of steps that finished before it.
            int completedCount = 0;

            // The first report, (0, 602, the fixed label), lets the caller learn the total before
            // anything runs. With a null progress the ?. skips the call, and the steps below still
            // run. This label is not the name of any step.
            progress?.Invoke(0, totalCount, "شروع");


            // Runs strictly in list order on the calling thread, one step at a time. There is no
            // catch here: an exception from a step or from the callback leaves the loop and
            // reaches the caller. Steps already run are not undone by this method, and no later
            // step starts.
            foreach (var action in actions)
            {
                // The step runs synchronously and must return before its progress report is sent.
                // A failing step therefore produces no report, and the last report the caller saw
                // names the last step that completed.
                action.Item2();
                // Pre-increment means the first pass reports 1, not 0, and the last reports 602. A
                // caller can treat first argument equal to second as completion. The callback runs
                // inline, so a slow callback delays the next step.
                progress?.Invoke(++completedCount, totalCount, action.Item1);
            }

        }
    }
}
