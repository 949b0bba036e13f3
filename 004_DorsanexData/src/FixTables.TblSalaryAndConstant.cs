/*
 * Brings the payroll database schema forward by sending a fixed sequence of T-SQL batches through
 * ExecuteCommand: new tblSalary columns with backfills, a rebuilt salary report view, a SalaryTax
 * register, extra tblConstant fields with matching insert and update procedures, and a
 * user-to-constant link table. Most results of ExecuteCommand are ignored. Where a result is used,
 * a follow-up data step runs only when the preceding statement returned true. Within each method
 * the order matters: columns are added before the statements that fill or read them, and
 * View_Salary is rewritten last so that every column it names already exists.
 */
using System.Data.SqlClient;
using Microsoft.Win32;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Extends tblSalary one column per statement, so each column can be added on its own.
        /// Backfills for newly added columns are tied to ExecuteCommand's result for the ADD. The
        /// method ends by rebuilding View_Salary over the finished table.
        /// </summary>
        private void Alter_TblSalary()
        {
            // Adding a NOT NULL column with a DEFAULT makes SQL Server fill every existing row
            // with that default, so all current salary rows get CalcLoan = 1.
            string str = @"ALTER TABLE dbo.tblSalary ADD CalcLoan bit NOT NULL CONSTRAINT DF_tblSalary_CalcLoan DEFAULT CAST(1 AS BIT)";
            ExecuteCommand(str);
            // Both columns change type in one batch. Existing values must fit decimal(6, 0), at
            // most 999999, or the conversion fails.
            str = @"ALTER TABLE tblSalary ALTER COLUMN s_round decimal(6, 0)
ALTER TABLE tblSalary ALTER COLUMN s_lastrnd decimal(6, 0)";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sNoneIncludeInsurance decimal(15, 0) NOT NULL CONSTRAINT DF_tblSalary_sNoneIncludeInsurance DEFAULT 0";
            ExecuteCommand(str);
            // Left nullable because existing rows get no value here; the unconditional UPDATE
            // further down fills the NULLs from tblEmploy.
            str = @"ALTER TABLE dbo.tblSalary ADD GEmpParamID uniqueidentifier NULL";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sNoneIncludeTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sNoneIncludeTax DEFAULT 0";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sIncomeForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sIncomeForTax DEFAULT 0";
            // The copy below runs only when this ADD call returns true. Without it, existing rows
            // would keep the default 0 instead of their current sIncomeTax.
            if (ExecuteCommand(str))
            {
                // Seeds the new tax-report column with the stored value. For example, a row with
                // sIncomeTax 4,000,000 gets sIncomeForTax 4,000,000.
                str = @"UPDATE dbo.tblSalary SET sIncomeForTax = sIncomeTax";
                ExecuteCommand(str);
            }
            str = @"ALTER TABLE dbo.tblSalary ADD sIncomeNonForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sIncomeNonForTax DEFAULT 0";
            // Same pattern as sIncomeForTax: the copy from sIncomeNonTax is gated on this ADD's
            // result.
            if (ExecuteCommand(str))
            {
                str = @"UPDATE dbo.tblSalary SET sIncomeNonForTax = sIncomeNonTax";
                ExecuteCommand(str);
            }
            // No backfill follows, so existing rows keep 0 in sPayedForTax.
            str = @"ALTER TABLE dbo.tblSalary ADD sPayedForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sPayedForTax DEFAULT 0";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sExtraPubPriceForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sExtraPubPriceForTax DEFAULT 0";
            // Gated copy from sExtraPubPrice, following the same pattern as the columns above.
            if (ExecuteCommand(str))
            {
                str = @"UPDATE dbo.tblSalary SET sExtraPubPriceForTax = sExtraPubPrice";
                ExecuteCommand(str);
            }
            str = @"ALTER TABLE dbo.tblSalary ADD GChangeID uniqueidentifier NULL ";
            // GChangeID is nullable and is linked only when this ADD returns true. Rows left NULL
            // later drop out of View_Salary, which inner-joins on this column.
            if (ExecuteCommand(str))
            {
                // Matches a salary row to the tblChange row of the same employee, year and month.
                // Both months are cast to int, so the comparison is numeric whatever the stored
                // types are. Rows with no match stay NULL.
                str = @"UPDATE dbo.tblSalary SET GChangeID = dbo.tblChange.GChangeID
FROM dbo.tblSalary INNER JOIN dbo.tblChange ON dbo.tblSalary.sYear = dbo.tblChange.cYear AND CAST(dbo.tblSalary.sMonth AS int) = CAST(dbo.tblChange.cMonth AS int) AND dbo.tblSalary.GEmpID = dbo.tblChange.GEmpID";
                ExecuteCommand(str);
            }
            // Runs on every call, not only after the ADD, and touches only rows whose GEmpParamID
            // is still NULL, so values already set are never overwritten. It must run before the
            // view is rebuilt, because View_Salary inner-joins tblEmpParam and would hide rows
            // left NULL.
            str = @"UPDATE dbo.tblSalary SET GEmpParamID = dbo.tblEmploy.GEmpParamID
FROM dbo.tblSalary INNER JOIN dbo.tblEmploy ON dbo.tblSalary.GEmpID = dbo.tblEmploy.GempID
WHERE dbo.tblSalary.GEmpParamID IS NULL";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sDastmozdRoozForInsur decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sDastmozdRoozForInsur DEFAULT 0";
            // Gated backfill of the daily insurance wage from sHPaye.
            if (ExecuteCommand(str))
            {
                // Divides the monthly value by 30 and drops the fraction. For example, sHPaye
                // 3,100,000 gives 103,333.33, which is stored as 103,333.
                str = @"UPDATE dbo.tblSalary SET sDastmozdRoozForInsur = FLOOR(sHPaye / 30)";
                ExecuteCommand(str);
            }
            str = @"ALTER TABLE dbo.tblSalary ADD sMazayayeMahForInsur decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sMazayayeMahForInsur DEFAULT 0";
            // Gated backfill that stores the part of the insurable amount above sHPaye.
            if (ExecuteCommand(str))
            {
                // Only positive differences are written. For example, sIncludeInsurance 5,000,000
                // and sHPaye 4,200,000 give 800,000, while a row where the difference is 0 or
                // negative keeps the default 0.
                str = @"UPDATE dbo.tblSalary SET sMazayayeMahForInsur = sIncludeInsurance - sHPaye WHERE sIncludeInsurance - sHPaye > 0";
                ExecuteCommand(str);
            }
            // No backfill for these two insurance columns, so existing rows read 0.
            str = @"ALTER TABLE dbo.tblSalary ADD sPayeSanavatForInsur decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sPayeSanavatForInsur DEFAULT 0";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sHaghTaaholForInsur decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sHaghTaaholForInsur DEFAULT 0";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sDaraiiTax decimal(15, 0) NOT NULL CONSTRAINT DF_tblSalary_sDaraiiTax DEFAULT 0";
            ExecuteCommand(str);
            // Nullable with no default, so existing rows hold NULL rather than 0.
            str = @"ALTER TABLE dbo.tblSalary ADD sTaxOld decimal(15, 0) NULL";
            ExecuteCommand(str);
            // Adds three nullable columns in a single ALTER statement, which succeeds or fails as
            // a whole.
            str = @"ALTER TABLE dbo.tblSalary ADD
    TaxCalcedSystem decimal(15, 0) NULL,
    TaxCalcedDarayee decimal(15, 0) NULL,
    TaxDif decimal(15, 0) NULL";
            ExecuteCommand(str);
            // From here through sLifeInsuranceForTax, every column is NOT NULL with default 0 and
            // has no backfill, so existing rows read 0. The view below selects each of them, so
            // they must be added first.
            str = @"ALTER TABLE dbo.tblSalary ADD sHaghTadris decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sHaghTadris DEFAULT 0";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sHaghKeshik decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sHaghKeshik DEFAULT 0";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sRefahi decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sRefahi DEFAULT 0";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sHaghoSay decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sHaghoSay DEFAULT 0";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sMostamarNaghdMoavaghForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sMostamarNaghdMoavaghForTax DEFAULT 0";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sMaskanKasrForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sMaskanKasrForTax DEFAULT 0";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sCarKasrForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sCarKasrForTax DEFAULT 0";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sMostamarNonCashForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sMostamarNonCashForTax DEFAULT 0";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sMostamarNonCashMoavaghForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sMostamarNonCashMoavaghForTax DEFAULT 0";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sHaghOlzahmeForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sHaghOlzahmeForTax DEFAULT 0";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sResearchContractForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sResearchContractForTax DEFAULT 0";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sTravelCostForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sTravelCostForTax DEFAULT 0";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sKaraneForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sKaraneForTax DEFAULT 0";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sPadashForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sPadashForTax DEFAULT 0";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sPadashAkharSalForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sPadashAkharSalForTax DEFAULT 0";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sPadashPayanKhedmatForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sPadashPayanKhedmatForTax DEFAULT 0";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sKhesaratEkhrajForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sKhesaratEkhrajForTax DEFAULT 0";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sBazkharidKhedmatForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sBazkharidKhedmatForTax DEFAULT 0";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sNonMostamarNaghdMoavaghForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sNonMostamarNaghdMoavaghForTax DEFAULT 0";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sNonMostamarNonCashForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sNonMostamarNonCashForTax DEFAULT 0";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sNonMostamarNonCashMoavaghForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sNonMostamarNonCashMoavaghForTax DEFAULT 0";
            ExecuteCommand(str);
            str = @"ALTER TABLE dbo.tblSalary ADD sLifeInsuranceForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sLifeInsuranceForTax DEFAULT 0";
            ExecuteCommand(str);

            // ALTER VIEW needs an existing view, so a minimal CREATE runs first. When View_Salary
            // already exists this CREATE fails, and the ALTER below still replaces the definition.
            // Either way, the next statement sets the real body.
            str = "CREATE VIEW [dbo].[View_Salary]\r\nAS\r\nSELECT TOP 1 1 AS SSS1\r\nFROM  dbo.tblSalary";
            ExecuteCommand(str);

            // Salary rows appear in the view only when GEmpID, GChangeID and GEmpParamID all find
            // partners through the inner joins. tblCenterBase is left-joined, so a row without a
            // cost centre stays in the view with its centre code and name as NULL.
            str = @"ALTER VIEW [dbo].[View_Salary]
AS
SELECT
    s.sYear AS سال,
    s.sMonth AS ماه,
    Emp.empCode AS [کد پرسنل],
    s.sName AS [نام پرسنل],
    Cb.cbCode AS [کد مرکز هزینه],
    Cb.cbName AS [نام مرکز هزینه],
    s.sHokm AS [جمع حکم],
    s.sMorDay AS [مرخصی روزانه],
    s.sMorHou AS [مرخصی ساعتی],
    s.sMorRemD AS [مانده مرخصی روزانه],
    s.sMorRemH AS [مانده مرخصی ساعتی],
    s.sWrkHrs AS [ساعت کارکرد],
    s.sWrkDay AS [روزهای کارکرد],
    s.sExtraPub AS [اضافه کار عادی],
    s.sExtraTatil AS [اضافه کار تعطیل],
    s.sOff AS [مرخصی بدون حقوق],
    s.sEdiNerkh AS [نرخ عیدی],
    s.sNobatPrice AS [نوبت کاری],
    s.sNightPrice AS [شب کاری],
    s.sNight AS [تعداد شب],
    s.sExtraPubPrice AS [مبلغ اضافه کار],
    s.sExtraTatilPrice AS [مبلغ اضافه کار تعطیل],
    s.sLM AS [مأموریت],
    s.sEdiPrice AS [مبلغ عیدی],
    s.s_lastrnd AS [روند ماه قبل],
    s.sTotalPrice AS [جمع مزایا],
    s.sDelayPrice AS [کسر کار],
    s.sAbsent AS [غیبت],
    s.sIncomeTax AS [مشمول مالیات مستمر],
    s.sIncomeNonTax AS [مشمول مالیات غیر مستمر],
    s.sNoneIncludeTax AS [مزایای غیرمشمول مالیات],
    Emp.empBimeNo AS [شماره بیمه],
    s.sIncludeInsurance AS [مشمول بیمه],
    s.sTax AS [مالیات],
    s.sKargarInsurance AS [بیمه سهم کارگر],
    s.sKarfarInsurance AS [بیمه سهم کارفرما],
    s.sBikaryInsurance AS [بیمه بیکاری],
    s.sSumLoan AS [جمع اقساط وام],
    s.s_round AS [روند ماه جاری],
    s.sSumKosor AS [جمع کسورات],
    Emp.empAccount AS [شماره حساب],
    s.sTotalPrice - s.sSumKosor AS [خالص پرداختی],
    Emp.empFather AS [نام پدر],
    Emp.empIdNo AS [شماره شناسنامه],
    Emp.empBirthDate AS [تاریخ تولد],
    Emp.empMeli AS [کد ملی],
    s.GSalaryID,
    s.CalcLoan AS [قسط ماه جاری کسر نگردد],
    s.GEmpParamID,
    Ep.[Name] AS [وضعیت استخدام],
    s.GChangeID,
    s.sIncomeForTax AS [مزایای مستمر ارسالی برای مالیات],
    s.sIncomeNonForTax AS [مزایای غیرمستمر ارسالی برای مالیات],
    s.sExtraPubPriceForTax AS [اضافه کاری ارسالی برای مالیات],
    s.sPayedForTax AS [خالص پرداختی به حقوق بگیر ارسالی برای مالیات],
    s.sDastmozdRoozForInsur AS [دستمزد روزانه],
    s.sDastmozdRoozForInsur * s.sWrkDay AS [دستمزد ماهانه ارسالی برای بیمه],
    s.sPayeSanavatForInsur AS [پایه سنوات ارسالی برای بیمه],
    s.sHaghTaaholForInsur AS [حق تأهل ارسالی برای بیمه],
    s.sMazayayeMahForInsur AS [مزایای ماهانه ارسالی برای بیمه],
    s.TaxCalcedSystem AS [مالیات محاسبه شده سیستم],
    s.TaxCalcedDarayee AS [مالیات محاسبه شده در دارایی],
    s.TaxDif AS [اختلاف مالیات دارائی با سیستم],
    s.sHaghTadris AS [حق التدریس/حق التحقیق/حق پژوهش ارسالی برای مالیات],
    s.sHaghKeshik AS [حق کشیک ارسالی برای مالیات],
    s.sRefahi AS [رفاهی و انگیزشی و بهره وری ارسالی برای مالیات],
    s.sHaghoSay AS [حق السعی ارسالی برای مالیات],
    s.sMostamarNaghdMoavaghForTax AS [حقوق و مزایای مستمر نقدی معوق ارسالی برای مالیات],
    s.sMaskanKasrForTax AS [کسر بابت مسکن ارسالی برای مالیات],
    s.sCarKasrForTax AS [کسر بابت اتومبیل اختصاصی ارسالی برای مالیات],
    s.sMostamarNonCashForTax AS [سایر مزایای مستمر غیرنقدی ارسالی برای مالیات],
    s.sMostamarNonCashMoavaghForTax AS [مزایای مستمر غیرنقدی معوق ارسالی برای مالیات],
    s.sHaghOlzahmeForTax AS [حق الزحمه و مشاوره و حضور و نظارت و تألیف و فنی ارسالی برای مالیات],
    s.sResearchContractForTax AS [قراردادهای پژوهشی ارسالی برای مالیات],
    s.sTravelCostForTax AS [هزینه سفر ارسالی برای مالیات],
    s.sKaraneForTax AS [کارانه ارسالی برای مالیات],
    s.sPadashForTax AS [پاداش ارسالی برای مالیات],
    s.sPadashAkharSalForTax AS [پاداش آخر سال ارسالی برای مالیات],
    s.sPadashPayanKhedmatForTax AS [پاداش پایان خدمت ارسالی برای مالیات],
    s.sKhesaratEkhrajForTax AS [خسارت اخراج ارسالی برای مالیات],
    s.sBazkharidKhedmatForTax AS [بازخرید خدمت ارسالی برای مالیات],
    s.sNonMostamarNaghdMoavaghForTax AS [مزایای غیرمستمر نقدی معوق ارسالی برای مالیات],
    s.sNonMostamarNonCashForTax AS [مزایای غیرمستمر غیرنقدی ماه جاری ارسالی برای مالیات],
    s.sNonMostamarNonCashMoavaghForTax AS [مزایای غیرمستمر غیرنقدی معوق ارسالی برای مالیات],
    s.sLifeInsuranceForTax AS [حق بیمه عمر و زندگی ماده 137 ارسالی برای مالیات]
FROM dbo.tblSalary AS s
INNER JOIN dbo.tblEmploy AS Emp
    ON s.GEmpID = Emp.GempID
INNER JOIN dbo.tblChange AS Chn
    ON s.GChangeID = Chn.GChangeID
INNER JOIN dbo.tblEmpParam AS Ep
    ON s.GEmpParamID = Ep.GEmpParamID
LEFT OUTER JOIN dbo.tblCenterBase AS Cb
    ON s.GCenterBaseID = Cb.GcbID";
            // Two view columns are derived rather than stored. Net pay is sTotalPrice minus
            // sSumKosor: for example, 10,000,000 - 2,500,000 = 7,500,000. The monthly insurance
            // wage is the daily wage times sWrkDay: for example, 103,333 × 26 = 2,686,658.
            ExecuteCommand(str);
        }

        /// <summary>
        /// Creates the salary-tax register table. Only when the table is newly created does it then
        /// remove accounting documents of one operation kind for the listed financial years.
        /// </summary>
        private void SalaryTax()
        {
            // The key column is a uniqueidentifier marked ROWGUIDCOL, with a clustered primary
            // key. Dates are stored as nvarchar(10) text.
            string str = @"CREATE TABLE [dbo].[SalaryTax](
	[SalaryTaxId] [uniqueidentifier] ROWGUIDCOL NOT NULL,
	[SalaryTaxNo] [nvarchar](10) NOT NULL,
	[SalaryTaxDate] [nvarchar](10) NOT NULL,
	[SalaryTaxYear] [int] NOT NULL,
	[SalaryTaxMonth] [int] NOT NULL,
	[SalaryTaxDesc] [nvarchar](250) NOT NULL,
	[GSanadId] [uniqueidentifier] NULL,
	[GCreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [nvarchar](10) NOT NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_SalaryTax] PRIMARY KEY CLUSTERED
(
	[SalaryTaxId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // The CREATE result is kept because it alone decides whether the document cleanup at
            // the end runs.
            bool created = ExecuteCommand(str);
            // Runs regardless of the CREATE result. With a newid() default, inserts that omit
            // SalaryTaxId still get a key.
            str = "ALTER TABLE [dbo].[SalaryTax] ADD  CONSTRAINT [DF_SalaryTax_SalaryTaxId]  DEFAULT (newid()) FOR [SalaryTaxId]";
            ExecuteCommand(str);

            // Line rows in tblSanadrad are deleted before their headers in tblSanad, both selected
            // by the same OperKind and FinancialYear condition. This order leaves no lines
            // pointing at removed headers.
            str = @"DELETE FROM tblSanadrad WHERE GSanadID IN (SELECT GSanadID FROM tblSanad WHERE OperKind = 203 AND FinancialYear > 1403)
DELETE FROM tblSanad WHERE OperKind = 203 AND FinancialYear > 1403";
            if (created)
                ExecuteCommand(str);
        }

        /// <summary>
        /// Adds RadifNo and PeymanNo to tblConstant, then redefines the existing insert and update
        /// procedures to take and store them. The columns must exist first: SQL Server checks
        /// column names against an existing table when a procedure is altered, and would reject the
        /// procedures otherwise.
        /// </summary>
        private void Constant()
        {
            string str;
            str = @"ALTER TABLE dbo.tblConstant ADD RadifNo nvarchar(50) NULL, PeymanNo nvarchar(50) NULL";
            ExecuteCommand(str);
            // The insert procedure makes its own key with NEWID() and returns it as a one-row
            // result set named GcID. SET NOCOUNT ON keeps row-count messages out of the caller's
            // results.
            str = @"ALTER PROCEDURE [dbo].[usp_tblConstantInsert]
(
    @genno nvarchar(50),
	@workno nvarchar(50),
	@workname nvarchar(50),
	@bossname nvarchar(50),
	@addr nvarchar(150),
	@actkind nvarchar(150),
	@taxfield nvarchar(50),
	@city nvarchar(50),
	@gendate nvarchar(10),
	@genplace nvarchar(50),
	@tel nvarchar(50),
	@ParvandeNo nvarchar(50),
	@ShobeCode nvarchar(50),
	@MoadiTypeCode1 int,
    @MoadiTypeCode2 int,
    @FirstName nvarchar(50),
	@LastName nvarchar(150),
	@ShobeName nvarchar(50),
	@EghtesadiNo nvarchar(50),
	@PostCode nvarchar(50),
	@MaliatCode nvarchar(50),
	@EdareKolName nvarchar(50),
	@SgMeliCode1 nvarchar(50),
	@SgName1 nvarchar(50),
	@SgFamily1 nvarchar(50),
	@SgSemat1 nvarchar(50),
	@SgMeliCode2 nvarchar(50),
	@SgName2 nvarchar(50),
	@SgFamily2 nvarchar(50),
	@SgSemat2 nvarchar(50),
	@RadifNo nvarchar(50),
	@PeymanNo nvarchar(50)
)
AS
SET NOCOUNT ON
DECLARE @GcID uniqueidentifier
SET @GcID = NEWID()
INSERT INTO[tblConstant] (
   [GcID],
   [genno],
   [workno],
   [workname],
   [bossname],
   [addr],
   [actkind],
   [taxfield],
   [city],
   [gendate],
   [genplace],
   [tel],
   [ParvandeNo],
   [ShobeCode],
   [MoadiTypeCode1],
   [MoadiTypeCode2],
   [FirstName],
   [LastName],
   [ShobeName],
   [EghtesadiNo],
   [PostCode],
   [MaliatCode],
   [EdareKolName],
   [SgMeliCode1],
   [SgName1],
   [SgFamily1],
   [SgSemat1],
   [SgMeliCode2],
   [SgName2],
   [SgFamily2],
   [SgSemat2],
   [RadifNo],
   [PeymanNo]
) VALUES(
   @GcID,
   @genno,
   @workno,
   @workname,
   @bossname,
   @addr,
   @actkind,
   @taxfield,
   @city,
   @gendate,
   @genplace,
   @tel,
   @ParvandeNo,
   @ShobeCode,
   @MoadiTypeCode1,
   @MoadiTypeCode2,
   @FirstName,
   @LastName,
   @ShobeName,
   @EghtesadiNo,
   @PostCode,
   @MaliatCode,
   @EdareKolName,
   @SgMeliCode1,
   @SgName1,
   @SgFamily1,
   @SgSemat1,
   @SgMeliCode2,
   @SgName2,
   @SgFamily2,
   @SgSemat2,
   @RadifNo,
   @PeymanNo
)
SELECT @GcID AS GcID ";
            ExecuteCommand(str);
            // The update overwrites every listed column of the row whose GcID matches, so callers
            // must pass all values, not only the changed ones. An unknown GcID updates zero rows
            // and raises no error.
            str = @"ALTER PROCEDURE [dbo].[usp_tblConstantUpdate] (
	@GcID uniqueidentifier,
	@genno nvarchar(50),
	@workno nvarchar(50),
	@workname nvarchar(50),
	@bossname nvarchar(50),
	@addr nvarchar(150),
	@actkind nvarchar(150),
	@taxfield nvarchar(50),
	@city nvarchar(50),
	@gendate nvarchar(10),
	@genplace nvarchar(50),
	@tel nvarchar(50),
	@ParvandeNo nvarchar(50),
	@ShobeCode nvarchar(50),
	@MoadiTypeCode1 int,
	@MoadiTypeCode2 int,
	@FirstName nvarchar(50),
	@LastName nvarchar(150),
	@ShobeName nvarchar(50),
	@EghtesadiNo nvarchar(50),
	@PostCode nvarchar(50),
	@MaliatCode nvarchar(50),
	@EdareKolName nvarchar(50),
	@SgMeliCode1 nvarchar(50),
	@SgName1 nvarchar(50),
	@SgFamily1 nvarchar(50),
	@SgSemat1 nvarchar(50),
	@SgMeliCode2 nvarchar(50),
	@SgName2 nvarchar(50),
	@SgFamily2 nvarchar(50),
	@SgSemat2 nvarchar(50),
	@RadifNo nvarchar(50),
	@PeymanNo nvarchar(50)
)
AS
SET NOCOUNT ON
UPDATE
	[tblConstant]
SET
	[genno] = @genno,
	[workno] = @workno,
	[workname] = @workname,
	[bossname] = @bossname,
	[addr] = @addr,
	[actkind] = @actkind,
	[taxfield] = @taxfield,
	[city] = @city,
	[gendate] = @gendate,
	[genplace] = @genplace,
	[tel] = @tel,
	[ParvandeNo] = @ParvandeNo,
	[ShobeCode] = @ShobeCode,
	[MoadiTypeCode1] = @MoadiTypeCode1,
	[MoadiTypeCode2] = @MoadiTypeCode2,
	[FirstName] = @FirstName,
	[LastName] = @LastName,
	[ShobeName] = @ShobeName,
	[EghtesadiNo] =	@EghtesadiNo,
	[PostCode] = @PostCode,
	[MaliatCode] = @MaliatCode,
	[EdareKolName] = @EdareKolName,
	[SgMeliCode1] =	@SgMeliCode1,
	[SgName1] = @SgName1,
	[SgFamily1] = @SgFamily1,
	[SgSemat1] = @SgSemat1,
	[SgMeliCode2] = @SgMeliCode2,
	[SgName2] = @SgName2,
	[SgFamily2] = @SgFamily2,
	[SgSemat2] = @SgSemat2,
	[RadifNo] = @RadifNo,
	[PeymanNo] = @PeymanNo
WHERE [GcID] = @GcID";
            ExecuteCommand(str);
        }

        /// <summary>
        /// Creates the link table between tblConstant rows (GcID) and users (GuCode), sets GUID
        /// defaults on it, and seeds it once from the existing data.
        /// </summary>
        private void UserToConstant()
        {
            string str;
            str = @"CREATE TABLE [dbo].[UserToConstant](
	[UserToConstantId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GcID] [uniqueidentifier] NOT NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_UserToConstant] PRIMARY KEY CLUSTERED
(
	[UserToConstantId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(str);

            // Both defaults use newid(). An insert that omits GcID therefore still satisfies NOT
            // NULL, but it receives a fresh GUID rather than one taken from tblConstant.
            str = @"ALTER TABLE [dbo].[UserToConstant] ADD  CONSTRAINT [DF_UserToConstant_UserToConstantId]  DEFAULT (newid()) FOR [UserToConstantId]
ALTER TABLE [dbo].[UserToConstant] ADD  CONSTRAINT [DF_UserToConstant_GcID]  DEFAULT (newid()) FOR [GcID]";
            ExecuteCommand(str);

            // Seeds only while the table is empty, so a rerun adds nothing, even for users created
            // since the first run. The cross join links every tblConstant row with every TUA_User
            // row: for example, 2 constant rows and 3 users give 6 links.
            str = @"IF NOT EXISTS (SELECT TOP 1 1 FROM [UserToConstant])
INSERT INTO [UserToConstant] ([GcID], [GuCode])
SELECT [GcID], [GuCode] FROM tblConstant CROSS JOIN TUA_User";
            ExecuteCommand(str);
        }
    }
}
