/*
 * Applies one-time schema changes to the payroll database by sending fixed T-SQL text through
 * ExecuteCommand, one call per statement or batch. Some methods use ExecuteCommand's bool result
 * to decide whether follow-up steps run. Order matters inside several methods: columns are added
 * before the procedures that name them are altered, a table is created before it is seeded, and a
 * CREATE is followed by an ALTER that sets the final definition. The methods share no fields, and
 * the only state they share is the database itself.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region EmployRequestSettings

        /// <summary>
        /// Creates the request-settings table and view, then the status table and its seed rows,
        /// and finally redefines the view so that it hides employees who have left.
        /// </summary>
        private void EmployRequestSettings()
        {
            string sql = @"CREATE TABLE [dbo].[tblEmployRequestSettings]
(
	[GEmpID] [uniqueidentifier] NOT NULL,
	[GuCode] [uniqueidentifier] NULL,
	[MMGEmpID] [uniqueidentifier] NULL,
	[MMGuCode] [uniqueidentifier] NULL,
	[RozMojazMorkhasi] [int] NULL,
	[RozMojazMamoriat] [int] NULL,
	[PriceMojazMosaedeh] [decimal](18, 0) NULL,
	[PriceMojazVam] [decimal](18, 0) NULL,
	[MAGEmpID] [uniqueidentifier] NULL,
	[MAGuCode] [uniqueidentifier] NULL,
	[MKGEmpID] [uniqueidentifier] NULL,
	[MKGuCode] [uniqueidentifier] NULL
) ON [PRIMARY]";
            ExecuteCommand(sql);
            // The view attaches each settings row to its employee with an INNER JOIN, so a
            // settings row whose GEmpID matches no tblEmploy row never appears. The other three
            // employee joins and all four user joins are LEFT joins, so a null or unmatched MM,
            // MA, MK or GuCode reference gives null columns and keeps the row.
            sql = @"CREATE VIEW [dbo].[View_EmployRequestSettings]
AS
SELECT dbo.tblEmploy.empCode, dbo.tblEmploy.empFamily, dbo.tblEmploy.empName, dbo.tblEmploy.empFather, tblEmploy_1.empCode AS MMempCode, tblEmploy_1.empFamily AS MMempFamily,
    tblEmploy_1.empName AS MMempName, tblEmploy_1.empFather AS MMempFather, dbo.tblEmployRequestSettings.GEmpID, dbo.tblEmployRequestSettings.MMGEmpID, dbo.tblEmployRequestSettings.MAGEmpID,
    tblEmploy_2.empCode AS MAempCode, tblEmploy_2.empFamily AS MAempFamily, tblEmploy_2.empName AS MAempName, tblEmploy_2.empFather AS MAempFather, dbo.tblEmployRequestSettings.MKGEmpID,
    tblEmploy_3.empCode AS MKempCode, tblEmploy_3.empFamily AS MKempFamily, tblEmploy_3.empName AS MKempName, tblEmploy_3.empFather AS MKempFather, dbo.tblEmployRequestSettings.RozMojazMorkhasi,
    dbo.tblEmployRequestSettings.RozMojazMamoriat, dbo.tblEmployRequestSettings.PriceMojazMosaedeh, dbo.tblEmployRequestSettings.PriceMojazVam, dbo.tblEmployRequestSettings.GuCode, TUA_User_1.uID,
    TUA_User_1.uName, dbo.tblEmployRequestSettings.MMGuCode, TUA_User_2.uID AS MMuID, TUA_User_2.uName AS MMuName, dbo.tblEmployRequestSettings.MAGuCode, dbo.TUA_User.uID AS MAuID,
    dbo.TUA_User.uName AS MAuName, dbo.tblEmployRequestSettings.MKGuCode, TUA_User_3.uID AS MKuID, TUA_User_3.uName AS MKuName
FROM dbo.tblEmployRequestSettings INNER JOIN
    dbo.tblEmploy ON dbo.tblEmployRequestSettings.GEmpID = dbo.tblEmploy.GempID LEFT OUTER JOIN
    dbo.TUA_User ON dbo.tblEmployRequestSettings.MAGuCode = dbo.TUA_User.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_3 ON dbo.tblEmployRequestSettings.MKGuCode = TUA_User_3.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_2 ON dbo.tblEmployRequestSettings.MMGuCode = TUA_User_2.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_1 ON dbo.tblEmployRequestSettings.GuCode = TUA_User_1.GuCode LEFT OUTER JOIN
    dbo.tblEmploy AS tblEmploy_3 ON dbo.tblEmployRequestSettings.MKGEmpID = tblEmploy_3.GempID LEFT OUTER JOIN
    dbo.tblEmploy AS tblEmploy_2 ON dbo.tblEmployRequestSettings.MAGEmpID = tblEmploy_2.GempID LEFT OUTER JOIN
    dbo.tblEmploy AS tblEmploy_1 ON dbo.tblEmployRequestSettings.MMGEmpID = tblEmploy_1.GempID";
            ExecuteCommand(sql);
            sql = @"CREATE TABLE [dbo].[tblEmployRequestStatus]
(
	[EmpReqStatusCode] [int] NOT NULL,
	[EmpReqStatusTitle] [nvarchar](50) NOT NULL
) ON [PRIMARY]";
            // The seed insert is tied to this CREATE call, so a run where the call returns false
            // inserts no status rows.
            if (ExecuteCommand(sql))
            {
                // All nine status rows go in as one INSERT built from UNION ALL selects, so codes
                // 1 through 9 are added together. The table has no key, so nothing in it rejects a
                // repeated code.
                sql = @"INSERT INTO tblEmployRequestStatus ([EmpReqStatusCode], [EmpReqStatusTitle])
SELECT 1, N'ثبت شده' UNION ALL
SELECT 2, N'منتظر تایید مدیر مستقیم' UNION ALL
SELECT 3, N'تایید مدیر مستقیم' UNION ALL
SELECT 4, N'عدم تایید مدیر مستقیم' UNION ALL
SELECT 5, N'منتظر تایید مدیر ارشد' UNION ALL
SELECT 6, N'تایید مدیر ارشد' UNION ALL
SELECT 7, N'عدم تایید مدیر ارشد' UNION ALL
SELECT 8, N'منتظر بایگانی مدیر کارگزینی' UNION ALL
SELECT 9, N'بایگانی توسط مدیر کارگزینی'";
                ExecuteCommand(sql);
            }
            // Redefines the view created above with the same joins plus empExitDate. The WHERE
            // keeps only employees whose exit date is null or an empty string, because ISNULL maps
            // null to '' so both cases pass one comparison.
            sql = @"ALTER VIEW [dbo].[View_EmployRequestSettings]
AS
SELECT dbo.tblEmploy.empCode, dbo.tblEmploy.empFamily, dbo.tblEmploy.empName, dbo.tblEmploy.empExitDate, dbo.tblEmploy.empFather, tblEmploy_1.empCode AS MMempCode, tblEmploy_1.empFamily AS MMempFamily,
    tblEmploy_1.empName AS MMempName, tblEmploy_1.empFather AS MMempFather, dbo.tblEmployRequestSettings.GEmpID, dbo.tblEmployRequestSettings.MMGEmpID, dbo.tblEmployRequestSettings.MAGEmpID,
    tblEmploy_2.empCode AS MAempCode, tblEmploy_2.empFamily AS MAempFamily, tblEmploy_2.empName AS MAempName, tblEmploy_2.empFather AS MAempFather, dbo.tblEmployRequestSettings.MKGEmpID,
    tblEmploy_3.empCode AS MKempCode, tblEmploy_3.empFamily AS MKempFamily, tblEmploy_3.empName AS MKempName, tblEmploy_3.empFather AS MKempFather, dbo.tblEmployRequestSettings.RozMojazMorkhasi,
    dbo.tblEmployRequestSettings.RozMojazMamoriat, dbo.tblEmployRequestSettings.PriceMojazMosaedeh, dbo.tblEmployRequestSettings.PriceMojazVam, dbo.tblEmployRequestSettings.GuCode, TUA_User_1.uID,
    TUA_User_1.uName, dbo.tblEmployRequestSettings.MMGuCode, TUA_User_2.uID AS MMuID, TUA_User_2.uName AS MMuName, dbo.tblEmployRequestSettings.MAGuCode, dbo.TUA_User.uID AS MAuID,
    dbo.TUA_User.uName AS MAuName, dbo.tblEmployRequestSettings.MKGuCode, TUA_User_3.uID AS MKuID, TUA_User_3.uName AS MKuName
FROM dbo.tblEmployRequestSettings INNER JOIN
    dbo.tblEmploy ON dbo.tblEmployRequestSettings.GEmpID = dbo.tblEmploy.GempID LEFT OUTER JOIN
    dbo.TUA_User ON dbo.tblEmployRequestSettings.MAGuCode = dbo.TUA_User.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_3 ON dbo.tblEmployRequestSettings.MKGuCode = TUA_User_3.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_2 ON dbo.tblEmployRequestSettings.MMGuCode = TUA_User_2.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_1 ON dbo.tblEmployRequestSettings.GuCode = TUA_User_1.GuCode LEFT OUTER JOIN
    dbo.tblEmploy AS tblEmploy_3 ON dbo.tblEmployRequestSettings.MKGEmpID = tblEmploy_3.GempID LEFT OUTER JOIN
    dbo.tblEmploy AS tblEmploy_2 ON dbo.tblEmployRequestSettings.MAGEmpID = tblEmploy_2.GempID LEFT OUTER JOIN
    dbo.tblEmploy AS tblEmploy_1 ON dbo.tblEmployRequestSettings.MMGEmpID = tblEmploy_1.GempID
WHERE ISNULL(tblEmploy.empExitDate, '') = ''";
            ExecuteCommand(sql);
        }

        #endregion

        /// <summary>
        /// Adds five columns to tblTotal and then alters the insert and update procedures to write
        /// them. The columns must be added first, because the procedure bodies name them.
        /// </summary>
        private void Alter_TblTotal()
        {
            // Each NOT NULL column has a named DEFAULT constraint. The default is also written
            // into rows already in tblTotal, so adding the column to a non-empty table does not
            // break the NOT NULL rule; here existing rows get 0.
            string sql = @"ALTER TABLE dbo.tblTotal ADD tSumNoneTax decimal(15, 0) NOT NULL CONSTRAINT DF_tblTotal_tSumNoneTax DEFAULT 0";
            ExecuteCommand(sql);
            // Existing rows take TotalKind 1 through the default, and later inserts without a
            // value do the same.
            sql = @"ALTER TABLE dbo.tblTotal ADD TotalKind int NOT NULL CONSTRAINT DF_tblTotal_TotalKind DEFAULT 1";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE dbo.tblTotal ADD GOperId uniqueidentifier NOT NULL CONSTRAINT DF_tblTotal_GOperId DEFAULT '00000000-0000-0000-0000-000000000000'";
            ExecuteCommand(sql);
            // These two audit columns are nullable and have no default. Existing rows and rows
            // written by usp_TotalInsert leave them null, and only usp_TotalUpdate fills them.
            sql = @"ALTER TABLE dbo.tblTotal ADD
	GLastUpdatedBy uniqueidentifier NULL,
	LastUpdatedDate datetime NULL";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE dbo.tblTotal ADD tSumRefahi decimal(18, 0) NOT NULL CONSTRAINT DF_tblTotal_tSumRefahi DEFAULT 0";
            ExecuteCommand(sql);
            // The insert procedure creates the row key itself with NEWID and returns it as a
            // one-row result named GTotalID. SET NOCOUNT ON keeps the row-count message out of
            // that output.
            sql = @"ALTER PROCEDURE [dbo].[usp_TotalInsert]
(
    @tYear char(4),
    @tMonth char(2),
    @GEmpID uniqueidentifier,
    @tIncomeTax decimal(15, 0),
    @tIncomeNonTax decimal(15, 0),
    @tSumTax decimal(15, 0),
    @tSumNoneTax decimal(18, 0),
    @tSumTax10Extra decimal(15, 0),
    @tSumDayWorks decimal(3, 0),
    @tSumBonus decimal(15, 0),
    @tSumPreTax decimal(15, 0),
    @tDeposit decimal(15, 0),
    @tRemBazKhed decimal(15, 0),
    @tNewHokm char(1),
    @tPrintLe char(1),
    @tCalcFlg char(1),
    @tLunch decimal(6, 0),
    @tRemMorDay decimal(3, 0),
    @tRemMorHrs decimal(6, 3),
    @tSumMonWork decimal(3, 0),
    @t_mor_pay decimal(18, 0),
    @t_mor_rem decimal(5, 1),
    @t_wrk_days decimal(4, 0),
    @TotalKind int,
	@GOperId uniqueidentifier,
    @tSumRefahi decimal(18, 0)
)
AS
SET NOCOUNT ON
DECLARE @GTotalID uniqueidentifier
SET @GTotalID = NEWID()
INSERT INTO [tblTotal]
(
    [GTotalID],
    [tYear],
    [tMonth],
    [GEmpID],
    [tIncomeTax],
    [tIncomeNonTax],
    [tSumTax],
    [tSumNoneTax],
    [tSumTax10Extra],
    [tSumDayWorks],
    [tSumBonus],
    [tSumPreTax],
    [tDeposit],
    [tRemBazKhed],
    [tNewHokm],
    [tPrintLe],
    [tCalcFlg],
    [tLunch],
    [tRemMorDay],
    [tRemMorHrs],
    [tSumMonWork],
    [t_mor_pay],
    [t_mor_rem],
    [t_wrk_days],
    [TotalKind],
    [GOperId],
    [tSumRefahi]
) VALUES (
    @GTotalID,
    @tYear,
    @tMonth,
    @GEmpID,
    @tIncomeTax,
    @tIncomeNonTax,
    @tSumTax,
    @tSumNoneTax,
    @tSumTax10Extra,
    @tSumDayWorks,
    @tSumBonus,
    @tSumPreTax,
    @tDeposit,
    @tRemBazKhed,
    @tNewHokm,
    @tPrintLe,
    @tCalcFlg,
    @tLunch,
    @tRemMorDay,
    @tRemMorHrs,
    @tSumMonWork,
    @t_mor_pay,
    @t_mor_rem,
    @t_wrk_days,
    @TotalKind,
    @GOperId,
    @tSumRefahi
)
SELECT @GTotalID AS GTotalID";
            ExecuteCommand(sql);
            // The update matches on GTotalID and overwrites every data column, so the caller must
            // pass the whole row, not only the changed values. LastUpdatedDate is stamped from the
            // server clock through GETDATE and is not a parameter.
            sql = @"ALTER PROCEDURE [dbo].[usp_TotalUpdate]
(
	@GTotalID uniqueidentifier,
	@tYear char(4),
	@tMonth char(2),
	@GEmpID uniqueidentifier,
	@tIncomeTax decimal(15, 0),
	@tIncomeNonTax decimal(15, 0),
	@tSumTax decimal(15, 0),
	@tSumNoneTax decimal(15, 0),
	@tSumTax10Extra decimal(15, 0),
	@tSumDayWorks decimal(3, 0),
	@tSumBonus decimal(15, 0),
	@tSumPreTax decimal(15, 0),
	@tDeposit decimal(15, 0),
	@tRemBazKhed decimal(15, 0),
	@tNewHokm char(1),
	@tPrintLe char(1),
	@tCalcFlg char(1),
	@tLunch decimal(6, 0),
	@tRemMorDay decimal(3, 0),
	@tRemMorHrs decimal(6, 3),
	@tSumMonWork decimal(3, 0),
	@t_mor_pay decimal(18, 0),
	@t_mor_rem decimal(5, 1),
	@t_wrk_days decimal(4, 0),
    @TotalKind int,
	@GOperId uniqueidentifier,
    @GLastUpdatedBy uniqueidentifier,
    @tSumRefahi decimal(18, 0)
)
AS
SET NOCOUNT ON
UPDATE
	[tblTotal]
SET
	[tYear] = @tYear,
	[tMonth] = @tMonth,
	[GEmpID] = @GEmpID,
	[tIncomeTax] = @tIncomeTax,
	[tIncomeNonTax] = @tIncomeNonTax,
	[tSumTax] = @tSumTax,
	[tSumNoneTax] = @tSumNoneTax,
	[tSumTax10Extra] = @tSumTax10Extra,
	[tSumDayWorks] = @tSumDayWorks,
	[tSumBonus] = @tSumBonus,
	[tSumPreTax] = @tSumPreTax,
	[tSumRefahi] = @tSumRefahi,
	[tDeposit] = @tDeposit,
	[tRemBazKhed] = @tRemBazKhed,
	[tNewHokm] = @tNewHokm,
	[tPrintLe] = @tPrintLe,
	[tCalcFlg] = @tCalcFlg,
	[tLunch] = @tLunch,
	[tRemMorDay] = @tRemMorDay,
	[tRemMorHrs] = @tRemMorHrs,
	[tSumMonWork] = @tSumMonWork,
	[t_mor_pay] = @t_mor_pay,
	[t_mor_rem] = @t_mor_rem,
	[t_wrk_days] = @t_wrk_days,
    [TotalKind] = @TotalKind,
    [GOperId] = @GOperId,
    [GLastUpdatedBy] = @GLastUpdatedBy,
	[LastUpdatedDate] = GETDATE()
WHERE
	[GTotalID] = @GTotalID";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Adds a nullable GuCode column to TmpCalcSalary, so existing rows get null.
        /// </summary>
        private void TmpCalcSalary()
        {
            string sql = @"ALTER TABLE dbo.TmpCalcSalary ADD GuCode uniqueidentifier NULL";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Changes code, date and text columns in ten payroll tables to NVARCHAR of the listed
        /// lengths. All the statements are sent as one batch in a single ExecuteCommand call. If
        /// any stored value is longer than its new length, SQL Server refuses that ALTER COLUMN.
        /// </summary>
        private void PayrollNvarchar()
        {
            string sql = @"ALTER TABLE tblChange ALTER COLUMN cYear NVARCHAR(4);
    ALTER TABLE tblChange ALTER COLUMN cMonth NVARCHAR(2);
    ALTER TABLE tblChange ALTER COLUMN cCntBase NVARCHAR(4) NULL;
    ALTER TABLE tblChange ALTER COLUMN cWrkHrs NVARCHAR(6) NULL;
    ALTER TABLE tblChange ALTER COLUMN cOff NVARCHAR(6) NULL;
    ALTER TABLE tblChange ALTER COLUMN cExtraPub NVARCHAR(6) NULL;
    ALTER TABLE tblChange ALTER COLUMN cExtraTatil NVARCHAR(6) NULL;
    ALTER TABLE tblChange ALTER COLUMN cDelay NVARCHAR(6) NULL;
    ALTER TABLE tblChange ALTER COLUMN cMorHrs NVARCHAR(6) NULL;
    ALTER TABLE tblChange ALTER COLUMN cAbsent NVARCHAR(6) NULL;
    ALTER TABLE tblChange ALTER COLUMN cFlg NVARCHAR(1) NULL;
    ALTER TABLE tblChangeParam ALTER COLUMN cpCode NVARCHAR(15);
    ALTER TABLE tblEmploy ALTER COLUMN EmpCode NVARCHAR(20);
    ALTER TABLE tblEmploy ALTER COLUMN EmpBirthDate NVARCHAR(10) NULL;
    ALTER TABLE tblEmploy ALTER COLUMN EmpReshte NVARCHAR(40) NULL;
    ALTER TABLE tblEmploy ALTER COLUMN EmpEduPlace NVARCHAR(40) NULL;
    ALTER TABLE tblEmploy ALTER COLUMN EmpEnterDate NVARCHAR(10) NULL;
    ALTER TABLE tblEmploy ALTER COLUMN EmpBimeNo NVARCHAR(12) NULL;
    ALTER TABLE tblEmploy ALTER COLUMN EmpExitDate NVARCHAR(10) NULL;
    ALTER TABLE tblEmploy ALTER COLUMN EmpCntBase NVARCHAR(5) NULL;
    ALTER TABLE tblEmploy ALTER COLUMN EmpTel NVARCHAR(15) NULL;
    ALTER TABLE tblEmpParam ALTER COLUMN f_bime NVARCHAR(15);
    ALTER TABLE tblEmpParam ALTER COLUMN f_nonbime NVARCHAR(15);
    ALTER TABLE tblHokm ALTER COLUMN hSodorDate NVARCHAR(10);
    ALTER TABLE tblHokm ALTER COLUMN hShomare NVARCHAR(10);
    ALTER TABLE tblHokm ALTER COLUMN hRunDate NVARCHAR(10);
    ALTER TABLE tblHokm ALTER COLUMN hFlgNew NVARCHAR(1) NULL;
    ALTER TABLE tblHokmParam ALTER COLUMN hpCode NVARCHAR(8);
    ALTER TABLE tblKasrParam ALTER COLUMN kpCode NVARCHAR(15);
    ALTER TABLE tblKasrParam ALTER COLUMN kpAccount NVARCHAR(8);
    ALTER TABLE tblTax ALTER COLUMN tYear NVARCHAR(4);
    ALTER TABLE tblTotal ALTER COLUMN tYear NVARCHAR(4);
    ALTER TABLE tblTotal ALTER COLUMN tMonth NVARCHAR(2);
    ALTER TABLE tblTotal ALTER COLUMN tNewHokm NVARCHAR(1);
    ALTER TABLE tblTotal ALTER COLUMN tPrintLe NVARCHAR(1);
    ALTER TABLE tblTotal ALTER COLUMN tCalcFlg NVARCHAR(1);
    ALTER TABLE ChangePay ALTER COLUMN ChangePayDate NVARCHAR(10);
    ALTER TABLE ChangePay ALTER COLUMN FixDemolYear NVARCHAR(4);
    ALTER TABLE ChangePay ALTER COLUMN OkNo NVARCHAR(10);
    ALTER TABLE ChangePay ALTER COLUMN OkDate NVARCHAR(10);
    ALTER TABLE ChangePay ALTER COLUMN OkPers NVARCHAR(4) NULL;
    ALTER TABLE ChangePayType ALTER COLUMN ChangePayTypeName NVARCHAR(6);
    ALTER TABLE tblFish ALTER COLUMN fEmpCode NVARCHAR(20) NULL;
    ALTER TABLE tblFish ALTER COLUMN fFullName NVARCHAR(50) NULL;
    ALTER TABLE tblFish ALTER COLUMN fAccount NVARCHAR(20) NULL;
    ALTER TABLE tblFish ALTER COLUMN fSharh NVARCHAR(50) NULL;
    ALTER TABLE tblFish ALTER COLUMN fEmpName NVARCHAR(35) NULL;";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Links each tax master to an employee parameter row, then gives every parameter row with
        /// maliat = 1 its own copy of the tax masters and their tblTax rows. The follow-up steps
        /// run only when adding the column returns true.
        /// </summary>
        private void tblTaxMaster()
        {
            string sql = @"ALTER TABLE dbo.tblTaxMaster ADD GEmpParamId uniqueidentifier NULL";
            if (ExecuteCommand(sql))
            {
                // First pass: tax masters that still have no link take a parameter row whose
                // maliat is 1.
                sql = @"UPDATE [tblTaxMaster] SET [GEmpParamId] = (SELECT TOP 1 GEmpParamId FROM tblEmpParam WHERE maliat = 1) WHERE [GEmpParamId] IS NULL";
                ExecuteCommand(sql);
                // Second pass: it fills rows the first pass left null, which happens when no
                // parameter row has maliat = 1, and takes any parameter row instead. If
                // tblEmpParam is empty, both subqueries yield null and the column stays null.
                sql = @"UPDATE [tblTaxMaster] SET [GEmpParamId] = (SELECT TOP 1 GEmpParamId FROM tblEmpParam) WHERE [GEmpParamId] IS NULL";
                ExecuteCommand(sql);
                // The temp table pairs every maliat = 1 parameter row that no tax master
                // references yet with every existing tax master. It keeps the old GTaxMasterID
                // beside NewGTaxMasterID, which starts equal to the old ID and is then replaced by
                // a separate NEWID for each temp row. The old key finds the tblTax rows to copy,
                // and the new key is written on the copies. Example: one master M with three
                // tblTax rows and one unlinked parameter row P gives one temp row (M, N, P), one
                // new master N for P, and three copied tblTax rows under N.
                sql = @"SELECT [AccYear],
	[GTaxMasterID],
	[GTaxMasterID] AS NewGTaxMasterID,
	NULL AS [GCompanyID],
	[CalcTypeCode],
	tblEmpParam.[GEmpParamId]
INTO #TaxMaster
FROM tblEmpParam, [tblTaxMaster]
WHERE maliat = 1 AND tblEmpParam.GEmpParamID NOT IN (SELECT GEmpParamID FROM [tblTaxMaster])
UPDATE #TaxMaster SET NewGTaxMasterID = NEWID()
INSERT INTO [dbo].[tblTaxMaster]
(
	[AccYear],
	[GTaxMasterID],
	[GCompanyID],
	[CalcTypeCode],
	[GEmpParamId]
)
SELECT [AccYear],
	[NewGTaxMasterID],
	NULL AS [GCompanyID],
	[CalcTypeCode],
	[GEmpParamId]
FROM #TaxMaster
INSERT INTO [dbo].[tblTax]
(
	[tMashmol],
	[tAmount],
	[tPercent],
	[tYear],
	[GtID],
	[GCompanyID],
	[GTaxMasterID]
)
SELECT [tMashmol],
	[tAmount],
	[tPercent],
	[tYear],
	[GtID],
	NULL AS [GCompanyID],
	[NewGTaxMasterID]
FROM [dbo].[tblTax] INNER JOIN #TaxMaster ON [dbo].[tblTax].GTaxMasterID = #TaxMaster.GTaxMasterID
DROP TABLE #TaxMaster";
                ExecuteCommand(sql);
            }
        }

        /// <summary>
        /// Installs a procedure that recomputes sTotalPrice and sSumKosor in tblSalary for one year
        /// and month. Each total is the sum of columns whose names come from the parameter tables.
        /// </summary>
        private void SalaryUpdateKosorTotal()
        {
            // A placeholder body is created first so that the ALTER below has an object to change.
            // The ALTER carries the real definition.
            string sql = @"CREATE PROCEDURE [dbo].[usp_tblSalaryUpdateKosorTotal]
AS
SELECT TOP 1 * FROM tblSalary";
            ExecuteCommand(sql);
            // Each code list is built with FOR XML PATH(''), which joins every code followed by
            // '+' into one string, and LEFT with LEN minus 1 drops the trailing '+'. For codes h1,
            // h2 and h3 the inner select gives 'h1+h2+h3+', which is trimmed to 'h1+h2+h3'. The
            // inner select does not depend on the outer row, so the outer FROM repeats the same
            // string once per table row, and DISTINCT reduces it to the single value that SET
            // needs.
            sql = @"ALTER PROCEDURE [dbo].[usp_tblSalaryUpdateKosorTotal]
(
	@syear nvarchar(4),
	@sMonth nvarchar(2)
)
AS
BEGIN
	DECLARE @HParams nvarchar(1000)
	SET @HParams = (SELECT LEFT(Main.HParams, LEN(Main.HParams)-1) AS ""HParam""
	FROM
		(
			SELECT DISTINCT
				(
					SELECT hpCode + '+' AS [text()]
					FROM tblHokmParam
					ORDER BY hpCode
					For XML PATH ('')
				) HParams
			FROM tblHokmParam
		) [Main])
	DECLARE @CParams nvarchar(1000)
	SET @CParams = (SELECT LEFT(Main.CParams, LEN(Main.CParams)-1) AS ""HParam""
	FROM
		(
			SELECT DISTINCT
				(
					SELECT cpCode + '+' AS [text()]
					FROM tblChangeParam WHERE cpFlgPaye = 0 AND SaveEndYear = 0
					ORDER BY cpCode
					For XML PATH ('')
				) CParams
			FROM tblChangeParam WHERE cpFlgPaye = 0 AND SaveEndYear = 0
		) [Main])
	DECLARE @KParams nvarchar(1000)
	SET @KParams = (SELECT LEFT(Main.KParams, LEN(Main.KParams)-1) AS ""HParam""
	FROM
		(
			SELECT DISTINCT
				(
					SELECT kpCode + '+' AS [text()]
					FROM tblKasrParam WHERE kpFlgPaye = 0
					ORDER BY kpCode
					For XML PATH ('')
				) KParams
			FROM tblKasrParam WHERE kpFlgPaye = 0
		) [Main])
	DECLARE @Sql nvarchar(max)
	SET @Sql = N'UPDATE tblSalary SET
				sTotalPrice = ' + @HParams + ' + ' + @CParams + ' + sExtraPubPrice + sExtraTatilPrice + sLM + sNobatPrice + sNightPrice + sEdiPrice + s_lastrnd,
				sSumKosor   = ' + @KParams + ' + sDelayPrice + sAbsent + sTax + sKargarInsurance + sSumLoan + s_round
		   WHERE syear = CONVERT(int, @pYear) AND sMonth = CONVERT(int, @pMonth)'
	EXEC sp_executesql @Sql, N'@pYear nvarchar(4), @pMonth nvarchar(2)', @sYear, @sMonth
END";
            // The codes are placed in the dynamic UPDATE as column expressions, so every hpCode,
            // and every cpCode and kpCode that passes its filter, must name a numeric tblSalary
            // column. Year and month are passed to sp_executesql as parameters and converted to
            // int for the comparison. If a filter leaves a list empty, that list is NULL, and
            // under SQL Server's default null concatenation the whole @Sql string becomes NULL
            // too.
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Drops and recreates DisketKargah, so any rows it held are discarded. The new table has a
        /// clustered primary key on a GUID column.
        /// </summary>
        private void DisketKargah()
        {
            string sql = @"DROP TABLE [dbo].[DisketKargah]";
            ExecuteCommand(sql);
            sql = @"CREATE TABLE [dbo].[DisketKargah](
	[DisketKargahID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[dsk_id] [nvarchar](10) NULL,
	[dsk_name] [nvarchar](100) NULL,
	[dsk_farm] [nvarchar](100) NULL,
	[dsk_adrs] [nvarchar](100) NULL,
	[dsk_kind] [int] NULL,
	[dsk_yy] [nvarchar](50) NULL,
	[dsk_mm] [int] NULL,
	[dsk_listno] [int] NULL,
	[dsk_disc] [int] NULL,
	[dsk_num] [int] NULL,
	[dsk_tdd] [int] NULL,
	[dsk_trooz] [decimal](18, 0) NULL,
	[dsk_tmah] [decimal](18, 0) NULL,
	[dsk_tmaz] [decimal](18, 0) NULL,
	[dsk_tmash] [decimal](18, 0) NULL,
	[dsk_ttotl] [decimal](18, 0) NULL,
	[dsk_tbime] [decimal](18, 0) NULL,
	[dsk_tkoso] [decimal](18, 0) NULL,
	[dsk_bic] [decimal](18, 0) NULL,
	[dsk_rate] [int] NULL,
	[dsk_prate] [int] NULL,
	[dsk_bimh] [int] NULL,
	[mon_pym] [int] NULL,
	[dsk_inc] [decimal](18, 0) NULL,
	[dsk_spouse] [decimal](18, 0) NULL,
 CONSTRAINT [PK_DisketKargah] PRIMARY KEY CLUSTERED
(
	[DisketKargahID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);
            // The default fills DisketKargahID with NEWID for any insert that leaves it out, so
            // callers do not have to supply the key.
            sql = @"ALTER TABLE [dbo].[DisketKargah] ADD  CONSTRAINT [DF_DisketKargah_DisketKargahID]  DEFAULT (newid()) FOR [DisketKargahID]";
            ExecuteCommand(sql);
        }
    }
}
