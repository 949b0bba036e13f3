/*
 * Brings the schema forward through four private steps, each sending one SQL batch at a time to
 * ExecuteCommand and moving on whatever the result. Only the data-copy updates in Alter_TblSalary
 * check the bool that ExecuteCommand returns, so a column is filled from older data only in the
 * call where its ALTER reported success. Within each method the order is load-bearing: columns are
 * added before the updates, view and procedures that name them, and voucher detail rows are
 * deleted before their headers. Nothing in the class itself enforces an order between the four
 * methods.
 */
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Adds the tax and insurance reporting columns to tblSalary one statement at a time, so a
        /// column that cannot be added does not stop the rest. It then copies legacy values into
        /// some of them, links each row to its change and employment-parameter records, and
        /// redefines View_Salary over the finished set of columns.
        /// </summary>
        private void Alter_TblSalary()
        {
            // Because the column is NOT NULL with a default, SQL Server writes 1 into every
            // existing row, so current salaries start with CalcLoan set.
            var sql = "ALTER TABLE dbo.tblSalary ADD CalcLoan bit NOT NULL CONSTRAINT DF_tblSalary_CalcLoan DEFAULT CAST(1 AS BIT)";
            this.ExecuteCommand(sql);
            // Both columns are narrowed to a precision of 6 with no decimals, so they can hold
            // magnitudes up to 999999. Existing values that do not fit make the conversion fail
            // for that column.
            sql = @"ALTER TABLE tblSalary ALTER COLUMN s_round decimal(6, 0)
ALTER TABLE tblSalary ALTER COLUMN s_lastrnd decimal(6, 0)";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sNoneIncludeInsurance decimal(15, 0) NOT NULL CONSTRAINT DF_tblSalary_sNoneIncludeInsurance DEFAULT 0";
            this.ExecuteCommand(sql);

            // Left nullable so existing rows can be added without a value. They are filled by the
            // join update further down, which must run after this column exists.
            sql = "ALTER TABLE dbo.tblSalary ADD GEmpParamID uniqueidentifier NULL";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sNoneIncludeTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sNoneIncludeTax DEFAULT 0";
            this.ExecuteCommand(sql);

            // The copy from sIncomeTax runs only when this ALTER returns true. Otherwise the new
            // column keeps its default of 0 on every row.
            sql = "ALTER TABLE dbo.tblSalary ADD sIncomeForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sIncomeForTax DEFAULT 0";
            if (this.ExecuteCommand(sql))
            {
                sql = "UPDATE dbo.tblSalary SET sIncomeForTax = sIncomeTax";
                this.ExecuteCommand(sql);
            }

            // Same pattern as above: sIncomeNonTax is copied in only when ExecuteCommand reports
            // that the column was added.
            sql = "ALTER TABLE dbo.tblSalary ADD sIncomeNonForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sIncomeNonForTax DEFAULT 0";
            if (this.ExecuteCommand(sql))
            {
                sql = "UPDATE dbo.tblSalary SET sIncomeNonForTax = sIncomeNonTax";
                this.ExecuteCommand(sql);
            }

            sql = "ALTER TABLE dbo.tblSalary ADD sPayedForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sPayedForTax DEFAULT 0";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sExtraPubPriceForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sExtraPubPriceForTax DEFAULT 0";
            if (this.ExecuteCommand(sql))
            {
                sql = "UPDATE dbo.tblSalary SET sExtraPubPriceForTax = sExtraPubPrice";
                this.ExecuteCommand(sql);
            }

            // GChangeID is the link that the view's inner join on tblChange depends on. The
            // backfill below only runs when this ALTER returns true.
            sql = "ALTER TABLE dbo.tblSalary ADD GChangeID uniqueidentifier NULL ";
            if (this.ExecuteCommand(sql))
            {
                // Matches a salary row to the tblChange row for the same employee, year and month,
                // comparing months after casting both to int. When several change rows match one
                // salary row, SQL Server's UPDATE FROM takes one of them without a defined choice.
                // Rows with no match stay NULL.
                sql = @"UPDATE dbo.tblSalary SET GChangeID = dbo.tblChange.GChangeID
FROM dbo.tblSalary INNER JOIN dbo.tblChange ON dbo.tblSalary.sYear = dbo.tblChange.cYear AND CAST(dbo.tblSalary.sMonth AS int) = CAST(dbo.tblChange.cMonth AS int) AND dbo.tblSalary.GEmpID = dbo.tblChange.GEmpID";
                this.ExecuteCommand(sql);
            }
            // Unlike the guarded copies, this update runs on every call. It fills any row whose
            // GEmpParamID is still NULL from the employee's current tblEmploy value, not from a
            // value tied to that salary month.
            sql = @"UPDATE dbo.tblSalary SET GEmpParamID = dbo.tblEmploy.GEmpParamID
FROM dbo.tblSalary INNER JOIN dbo.tblEmploy ON dbo.tblSalary.GEmpID = dbo.tblEmploy.GempID
WHERE dbo.tblSalary.GEmpParamID IS NULL";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sDastmozdRoozForInsur decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sDastmozdRoozForInsur DEFAULT 0";
            if (this.ExecuteCommand(sql))
            {
                // Derives the daily wage by dividing sHPaye by 30 and rounding down. For example,
                // 3,000,010 / 30 = 100,000.33, which becomes 100,000. The view later multiplies
                // this by sWrkDay, so 30 working days gives 3,000,000.
                sql = "UPDATE dbo.tblSalary SET sDastmozdRoozForInsur = FLOOR(sHPaye / 30)";
                this.ExecuteCommand(sql);
            }

            sql = "ALTER TABLE dbo.tblSalary ADD sMazayayeMahForInsur decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sMazayayeMahForInsur DEFAULT 0";
            if (this.ExecuteCommand(sql))
            {
                // Stores only the positive part of insurable pay above sHPaye. For example,
                // 5,000,000 - 3,000,000 gives 2,000,000. Rows where sIncludeInsurance does not
                // exceed sHPaye keep the default 0.
                sql = "UPDATE dbo.tblSalary SET sMazayayeMahForInsur = sIncludeInsurance - sHPaye WHERE sIncludeInsurance - sHPaye > 0";
                this.ExecuteCommand(sql);
            }

            sql = "ALTER TABLE dbo.tblSalary ADD sPayeSanavatForInsur decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sPayeSanavatForInsur DEFAULT 0";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sHaghTaaholForInsur decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sHaghTaaholForInsur DEFAULT 0";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sDaraiiTax decimal(15, 0) NOT NULL CONSTRAINT DF_tblSalary_sDaraiiTax DEFAULT 0";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sTaxOld decimal(15, 0) NULL";
            this.ExecuteCommand(sql);

            // All three nullable columns go in one ALTER TABLE statement. If any one of them
            // already exists, the whole statement fails and none of the three is added.
            sql = @"ALTER TABLE dbo.tblSalary ADD
    TaxCalcedSystem decimal(15, 0) NULL,
    TaxCalcedDarayee decimal(15, 0) NULL,
    TaxDif decimal(15, 0) NULL";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sHaghTadris decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sHaghTadris DEFAULT 0";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sHaghKeshik decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sHaghKeshik DEFAULT 0";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sRefahi decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sRefahi DEFAULT 0";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sHaghoSay decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sHaghoSay DEFAULT 0";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sMostamarNaghdMoavaghForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sMostamarNaghdMoavaghForTax DEFAULT 0";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sMaskanKasrForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sMaskanKasrForTax DEFAULT 0";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sCarKasrForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sCarKasrForTax DEFAULT 0";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sMostamarNonCashForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sMostamarNonCashForTax DEFAULT 0";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sMostamarNonCashMoavaghForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sMostamarNonCashMoavaghForTax DEFAULT 0";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sHaghOlzahmeForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sHaghOlzahmeForTax DEFAULT 0";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sResearchContractForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sResearchContractForTax DEFAULT 0";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sTravelCostForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sTravelCostForTax DEFAULT 0";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sKaraneForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sKaraneForTax DEFAULT 0";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sPadashForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sPadashForTax DEFAULT 0";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sPadashAkharSalForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sPadashAkharSalForTax DEFAULT 0";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sPadashPayanKhedmatForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sPadashPayanKhedmatForTax DEFAULT 0";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sKhesaratEkhrajForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sKhesaratEkhrajForTax DEFAULT 0";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sBazkharidKhedmatForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sBazkharidKhedmatForTax DEFAULT 0";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sNonMostamarNaghdMoavaghForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sNonMostamarNaghdMoavaghForTax DEFAULT 0";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sNonMostamarNonCashForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sNonMostamarNonCashForTax DEFAULT 0";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sNonMostamarNonCashMoavaghForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sNonMostamarNonCashMoavaghForTax DEFAULT 0";
            this.ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblSalary ADD sLifeInsuranceForTax decimal(18, 0) NOT NULL CONSTRAINT DF_tblSalary_sLifeInsuranceForTax DEFAULT 0";
            this.ExecuteCommand(sql);

            // CREATE VIEW must be the only statement in its batch, so it is sent alone. It only
            // guarantees that a view of this name exists. If the view is already there, the CREATE
            // fails and the ALTER VIEW that follows still replaces its definition.
            sql = @"CREATE VIEW [dbo].[View_Salary]
AS
SELECT TOP 1 1 AS SSS1
FROM  dbo.tblSalary";
            this.ExecuteCommand(sql);

            // Exposes each salary row under Persian report captions, including two computed
            // values: net pay (sTotalPrice - sSumKosor) and monthly insurable wage (daily wage ×
            // sWrkDay). The inner joins drop salary rows whose employee, GChangeID or GEmpParamID
            // has no match, including NULL links. The cost-centre join is outer, so rows without a
            // cost centre still appear with empty centre columns.
            sql = @"ALTER VIEW [dbo].[View_Salary]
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
            this.ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates the SalaryTax document table, gives its key a NEWID default, and, only when the
        /// table was newly created, deletes a filtered set of vouchers together with their detail rows.
        /// </summary>
        private void SalaryTax()
        {
            // Dates here are stored as 10-character strings, not date types. GSanadId is nullable,
            // so a tax document can exist before, or without, a linked voucher.
            var sql = @"CREATE TABLE [dbo].[SalaryTax](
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
            var tableCreated = this.ExecuteCommand(sql);

            // With this default in place, inserts may omit SalaryTaxId and SQL Server supplies a
            // new GUID.
            sql = @"ALTER TABLE [dbo].[SalaryTax] ADD  CONSTRAINT [DF_SalaryTax_SalaryTaxId]  DEFAULT (newid()) FOR [SalaryTaxId]";
            this.ExecuteCommand(sql);

            // Detail rows in tblSanadrad are removed first because the subquery finds their
            // GSanadID values in tblSanad. If the headers were deleted first, the subquery would
            // return nothing and the detail rows would be left behind.
            sql = @"DELETE FROM tblSanadrad WHERE GSanadID IN (SELECT GSanadID FROM tblSanad WHERE OperKind = 203 AND FinancialYear > 1403)
DELETE FROM tblSanad WHERE OperKind = 203 AND FinancialYear > 1403";
            if (tableCreated)
            {
                this.ExecuteCommand(sql);
            }
        }

        /// <summary>
        /// Adds two company-setting columns to tblConstant and redefines the insert and update
        /// procedures so they carry those columns. ALTER PROCEDURE requires both procedures to
        /// exist already.
        /// </summary>
        private void Constant()
        {
            // Must run before the procedure changes below. SQL Server rejects a procedure on an
            // existing table that names a column the table does not have.
            var sql = @"ALTER TABLE dbo.tblConstant ADD RadifNo nvarchar(50) NULL, PeymanNo nvarchar(50) NULL";
            this.ExecuteCommand(sql);

            // The procedure generates the key itself with NEWID and returns it through the final
            // SELECT. SET NOCOUNT ON suppresses row-count messages, so the caller reads the new
            // GcID from the result set. Callers must now pass all 32 parameters, including
            // @RadifNo and @PeymanNo.
            sql = @"ALTER PROCEDURE [dbo].[usp_tblConstantInsert]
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
            this.ExecuteCommand(sql);

            // Overwrites every setting column of the row with the given GcID, so omitted values
            // cannot be kept by leaving them out. A GcID with no match updates zero rows without
            // raising an error.
            sql = @"ALTER PROCEDURE [dbo].[usp_tblConstantUpdate] (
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
            this.ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates the UserToConstant mapping between tblConstant rows (GcID) and TUA_User rows
        /// (GuCode). It seeds the mapping once, linking every existing user to every existing
        /// company.
        /// </summary>
        private void UserToConstant()
        {
            var sql = @"CREATE TABLE [dbo].[UserToConstant](
	[UserToConstantId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GcID] [uniqueidentifier] NOT NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_UserToConstant] PRIMARY KEY CLUSTERED
(
	[UserToConstantId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(sql);

            sql = @"ALTER TABLE [dbo].[UserToConstant] ADD  CONSTRAINT [DF_UserToConstant_UserToConstantId]  DEFAULT (newid()) FOR [UserToConstantId]
ALTER TABLE [dbo].[UserToConstant] ADD  CONSTRAINT [DF_UserToConstant_GcID]  DEFAULT (newid()) FOR [GcID]";
            this.ExecuteCommand(sql);

            // Seeding happens only while the table is empty, so later runs never add or restore
            // pairs. The cross join yields one row per user-company pair. For example, 3
            // tblConstant rows and 4 TUA_User rows give 12 mappings.
            sql = @"IF NOT EXISTS (SELECT TOP 1 1 FROM [UserToConstant])
INSERT INTO [UserToConstant] ([GcID], [GuCode])
SELECT [GcID], [GuCode] FROM tblConstant CROSS JOIN TUA_User";
            this.ExecuteCommand(sql);
        }
    }
}
