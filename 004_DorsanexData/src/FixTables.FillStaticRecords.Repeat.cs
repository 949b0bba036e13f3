/*
 * Brings the payroll database up to date by building T-SQL batches as strings and running each one
 * through ExecuteCommand. FillStaticRecords seeds formula codes, change parameters and deduction
 * parameters. It must run before anything that reads those codes, because the C027–C029 copies
 * clone rows of codes seeded earlier in the same pass. The other methods add tblChange columns and
 * rewrite the view, procedures and function that read them. In Alter_Change the GEmpParamID and
 * GEmpWorkPlaceID columns are added and back-filled before the select procedures that join on them
 * are altered.
 */
using System;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Each call is a guarded insert. Running the whole method again adds no duplicates,
        /// although only the formula rows get their names refreshed.
        /// </summary>
        private void FillStaticRecords()
        {
            FillStaticRecords_Formula("C001", "تعداد ساعات کار در ماه");
            FillStaticRecords_Formula("C002", "ضریب اضافه کاری عادی");
            FillStaticRecords_Formula("C003", "ضریب اضافه کاری تعطیلی");
            FillStaticRecords_Formula("C004", "ضریب شب کاری");
            FillStaticRecords_Formula("C005", "ضریب کسر کار");
            FillStaticRecords_Formula("C006", "ضریب غیبت");
            FillStaticRecords_Formula("C007", "نرخ اضافه کاری");
            FillStaticRecords_Formula("C008", "نرخ نوبت کاری");
            FillStaticRecords_Formula("C009", "نرخ شب کاری");
            FillStaticRecords_Formula("C010", "نرخ کسر کار");
            FillStaticRecords_Formula("C011", "نرخ عیدی و پاداش");
            FillStaticRecords_Formula("C012", "نرخ غیبت");
            FillStaticRecords_Formula("C013", "اضافه کاری عادی");
            FillStaticRecords_Formula("C014", "اضافه کاری تعطیلی");
            FillStaticRecords_Formula("C015", "شب کاری");
            FillStaticRecords_Formula("C016", "کسر کار");
            FillStaticRecords_Formula("C017", "غیبت");
            FillStaticRecords_Formula("C018", "نوبت کاری");
            FillStaticRecords_Formula("C019", "عیدی و پاداش");
            FillStaticRecords_Formula("C020", "حق ماموریت");
            FillStaticRecords_Formula("C021", "مزایای مستمر مشمول مالیات");
            FillStaticRecords_Formula("C022", "مزایای غیر مستمر مشمول مالیات");
            FillStaticRecords_Formula("C023", "مشمول بیمه");
            FillStaticRecords_Formula("C024", "غیر مشمول بیمه");
            FillStaticRecords_Formula("C025", "تعداد ساعات مرخصی در ماه");
            FillStaticRecords_Formula("C026", "مزایای غیر مشمول مالیات");
            // These three are placed after C021, C022 and C013 are seeded, because
            // FillStaticRecords_FormulaWithFormula copies rows of those source codes and copies
            // nothing if none exist.
            FillStaticRecords_FormulaWithFormula("C027", "مزایای مستمر (ارسال برای مالیات)", "C021");
            FillStaticRecords_FormulaWithFormula("C028", "مزایای غیر مستمر (ارسال برای مالیات)", "C022");
            FillStaticRecords_FormulaWithFormula("C029", "اضافه کاری (ارسال برای مالیات)", "C013");
            FillStaticRecords_Formula("C030", "نرخ سنوات");
            FillStaticRecords_Formula("C031", "نرخ مرخصی");
            FillStaticRecords_Formula("C032", "خالص پرداختی به حقوق بگیر (ارسال برای مالیات)");
            FillStaticRecords_Formula("C033", "دستمزد روزانه ارسال به بیمه");
            FillStaticRecords_Formula("C034", "مزایای ماهانه ارسال به بیمه");
            FillStaticRecords_Formula("C035", "پایه سنوات ارسال به بیمه");
            FillStaticRecords_Formula("C036", "حق تأهل ارسال به بیمه");
            FillStaticRecords_Formula("C037", "حق التدریس/حق التحقیق/حق پژوهش (ارسال برای مالیات)");
            FillStaticRecords_Formula("C038", "حق کشیک (ارسال برای مالیات)");
            FillStaticRecords_Formula("C039", "رفاهی و انگیزشی و بهره وری (ارسال برای مالیات)");
            FillStaticRecords_Formula("C040", "حق السعی (به استثنای مزد، حقوق، پاداش) (ارسال برای مالیات)");
            FillStaticRecords_Formula("C041", "مبلغ حقوق و مزایای مستمر نقدی معوق که مالیاتی برای آنها محاسبه نشده است (ارسال برای مالیات)");
            FillStaticRecords_Formula("C042", "مبلغ کسر شده از حقوق کارمند بابت مسکن ماه جاری (ارسال برای مالیات)");
            FillStaticRecords_Formula("C043", "مبلغ کسر شده از حقوق کارمند بابت اتومبیل اختصاصی ماه جاری (ارسال برای مالیات)");
            FillStaticRecords_Formula("C044", "مبلغ قیمت تمام شده سایر مزایای مستمر غیرنقدی (ارسال برای مالیات)");
            FillStaticRecords_Formula("C045", "مبلغ حقوق و مزایای مستمر غیرنقدی معوق که مالیاتی برای آنها محاسبه نشده است (ارسال برای مالیات)");
            FillStaticRecords_Formula("C046", "مبلغ حق الزحمه/حق مشاوره/حق حضور/حق نظارت/حق التألیف/حق فنی/پاداش شورای حل اختلاف (ارسال برای مالیات)");
            FillStaticRecords_Formula("C047", "مبلغ قراردادهای پژوهشی (ارسال برای مالیات)");
            FillStaticRecords_Formula("C048", "هزینه سفر (ارسال برای مالیات)");
            FillStaticRecords_Formula("C049", "کارانه (ارسال برای مالیات)");
            FillStaticRecords_Formula("C050", "پاداش (به استثنای پاداش آخر سال و پاداش پایان خدمت و پاداش بهره وری) (ارسال برای مالیات)");
            FillStaticRecords_Formula("C051", "پاداش آخر سال (ارسال برای مالیات)");
            FillStaticRecords_Formula("C052", "پاداش پایان خدمت (ارسال برای مالیات)");
            FillStaticRecords_Formula("C053", "خسارت اخراج (ارسال برای مالیات)");
            FillStaticRecords_Formula("C054", "بازخرید خدمت (ارسال برای مالیات)");
            FillStaticRecords_Formula("C055", "مبلغ حقوق و مزایای غیرمستمر نقدی معوق که مالیاتی برای آنها محاسبه نشده است (ارسال برای مالیات)");
            FillStaticRecords_Formula("C056", "مبلغ قیمت تمام شده مزایای غیرمستمر غیرنقدی ماه جاری (ارسال برای مالیات)");
            FillStaticRecords_Formula("C057", "مبلغ مزایای غیرمستمر غیرنقدی معوق که مالیاتی برای آنها محاسبه نشده است (ارسال برای مالیات)");
            FillStaticRecords_Formula("C058", "حق بیمه های عمر و زندگی موضوع ماده 137 ق.م.م (ارسال برای مالیات)");


            // Each code here is inserted with cpFlgPaye = 1. GetChangeFieldName selects only
            // cpFlgPaye = 0, so these parameters never appear in its generated column list.
            FillStaticRecords_ChangeParam("FcExtraPub", "اضافه کار عادی");
            FillStaticRecords_ChangeParam("FcExtraTatil", "اضافه کار تعطیل");
            FillStaticRecords_ChangeParam("FcShf10", "نوبت کاری 10 درصد");
            FillStaticRecords_ChangeParam("FcShf15", "نوبت کاری 15 درصد");
            FillStaticRecords_ChangeParam("FcShf225", "نوبت کاری 22.5 درصد");
            FillStaticRecords_ChangeParam("FcNight", "شب کاری");
            FillStaticRecords_ChangeParam("FcEdi", "عیدی و پاداش");
            FillStaticRecords_ChangeParam("FcLM", "حق ماموریت");

            // Like the change parameters, these are stored with kpFlgPaye = 1, which keeps them
            // out of GetChangeFieldName's kpFlgPaye = 0 branch.
            FillStaticRecords_KasrParam("FcAbsent", "غیبت");
            FillStaticRecords_KasrParam("FcDelay", "کسر کار");
        }

        /// <summary>
        /// Adds a deduction parameter only when no row with that kpCode exists. An existing row is
        /// left untouched, name included, so renaming one here has no effect on a database that
        /// already has it.
        /// </summary>
        private void FillStaticRecords_KasrParam(string kpCode, string fName)
        {
            // New rows get flags 1, 1 and zero for kpSanType, kpAmount and kpAccount.
            string cmdText = @"IF NOT EXISTS (SELECT TOP 1 * FROM tblKasrParam WHERE kpCode = '" + kpCode + @"')
                    Insert INTO tblKasrParam (kpCode, kpName, kpFlgSabt, kpFlgPaye, kpSanType, kpAmount, kpAccount) VALUES ('" + kpCode + @"', N'" + fName + @"', 1, 1, 0, 0, 0)";

            ExecuteCommand(cmdText);
        }

        /// <summary>
        /// Upserts the company-independent formula row for a code, meaning the row whose
        /// GEmpParamID is NULL. Rows tied to an employee parameter are neither matched nor renamed.
        /// </summary>
        private void FillStaticRecords_Formula(string fCode, string fName)
        {
            // On a fresh database the INSERT branch runs. On a rerun the UPDATE branch rewrites
            // fName, so changed text in FillStaticRecords reaches existing databases.
            string cmdStr = @"
        IF NOT EXISTS
        (
            SELECT TOP 1 *
            FROM TblFormula
            WHERE fCode = '" + fCode + @"'
              AND GEmpParamID IS NULL
        )
        BEGIN
            INSERT INTO TblFormula (fCode, fName)
            VALUES ('" + fCode + @"', N'" + fName + @"')
        END
        ELSE
        BEGIN
            UPDATE TblFormula
            SET fName = N'" + fName + @"'
            WHERE fCode = '" + fCode + @"'
              AND GEmpParamID IS NULL
        END";
            ExecuteCommand(cmdStr);
        }

        /// <summary>
        /// Clones every TblFormula row of FromfCode under the new code fCode. Each copy keeps the
        /// source's fFormulaEng, fYear, GCompanyID, GEmpParamID and FMonth, while fFormulaFar is
        /// set to the new name.
        /// </summary>
        private void FillStaticRecords_FormulaWithFormula(string fCode, string fName, string FromfCode)
        {
            // ISNULL folds NULL GEmpParamID values to one shared value so NULL matches NULL in the
            // existence test. The test compares only GEmpParamID, so once fCode has any row for an
            // employee parameter, no further source rows for that parameter are copied, whatever
            // their year or company. For example, if C021 has rows for parameters P1 and NULL and
            // C027 already exists for P1, only the NULL row is copied.
            string cmdStr = @"DECLARE @NG uniqueidentifier
SET @NG = '" + Guid.Empty.ToString() + @"'
INSERT INTO TblFormula (fCode, fName, fFormulaFar, fFormulaEng, fYear, GCompanyID, GEmpParamID, FMonth)
SELECT '" + fCode + @"', N'" + fName + @"', N'" + fName + @"', fFormulaEng, fYear, GCompanyID, GEmpParamID, FMonth
FROM TblFormula
WHERE fCode = '" + FromfCode + @"'
     AND NOT EXISTS (SELECT TOP 1 * FROM TblFormula AS TF WHERE fCode = '" + fCode + @"' AND ISNULL(TF.GEmpParamID, @NG) = ISNULL(TblFormula.GEmpParamID, @NG))";
            ExecuteCommand(cmdStr);
        }

        /// <summary>
        /// Inserts a change parameter only when its cpCode is absent, with cpFlgSabt and cpFlgPaye
        /// set to 1 and cpAmount set to 0. Existing rows are not renamed.
        /// </summary>
        private void FillStaticRecords_ChangeParam(string cpCode, string fName)
        {
            string cmdText = @"IF NOT EXISTS (SELECT TOP 1 * FROM tblChangeParam WHERE cpCode = '" + cpCode + @"')
                    Insert INTO tblChangeParam (cpCode, cpName, cpFlgSabt, cpFlgPaye, cpAmount) VALUES ('" + cpCode + @"', N'" + fName + @"', 1, 1, 0)";

            ExecuteCommand(cmdText);
        }

        /// <summary>
        /// Redefines View_CenterProjects as one list of cost centers (Kind 1) and projects (Kind
        /// 2). This lets a single GCenterBaseID column on tblChange point at either source.
        /// </summary>
        private void View_CenterProject()
        {
            // Projects have no row in CenterBaseType, so the second branch supplies a fixed title
            // and type code 4 for them. Both branches take their code and name from
            // tblSubDetailGroup through an inner join, so an entry with no sub-detail row is
            // dropped.
            string cmdText = @"ALTER VIEW [dbo].[View_CenterProjects]
        AS
        SELECT  1 AS Kind, dbo.tblCenterBase.GcbID AS gID, dbo.tblCenterBase.GSubDetailID, dbo.tblSubDetailGroup.SubDetailCode, dbo.tblSubDetailGroup.SubDetailName,
                dbo.CenterBaseType.CenterBaseTypeTitle, dbo.tblCenterBase.CenterBaseTypeCode
        FROM    dbo.tblCenterBase INNER JOIN
                dbo.tblSubDetailGroup ON dbo.tblCenterBase.GSubDetailID = dbo.tblSubDetailGroup.GSubDetailID INNER JOIN
                dbo.CenterBaseType ON dbo.tblCenterBase.CenterBaseTypeCode = dbo.CenterBaseType.CenterBaseTypeCode
        Union ALL
        SELECT 2 AS Kind, dbo.ProjectInfo.GProjectInfoID AS gID, dbo.ProjectInfo.GSubDetailID, dbo.tblSubDetailGroup.SubDetailCode, dbo.tblSubDetailGroup.SubDetailName,
        		N'پروژه ها' AS CenterBaseTypeTitle, 4 AS CenterBaseTypeCode
        FROM   dbo.ProjectInfo INNER JOIN dbo.tblSubDetailGroup ON dbo.ProjectInfo.GSubDetailID = dbo.tblSubDetailGroup.GSubDetailID";
            ExecuteCommand(cmdText);

        }

        /// <summary>
        /// Seeds the company-wide (GCompanyID NULL) order parameters H005 and H006, with hpFlgSabt
        /// 1 and hpFlgPaye 0. Alter_Change adds tblChange columns named after these same codes.
        /// </summary>
        private void TblHokmParam()
        {
            // Each code is checked and inserted on its own, so a database that already has one of
            // the two still receives the other.
            string cmdText = @"
IF NOT EXISTS
(
    SELECT 1
    FROM dbo.tblHokmParam
    WHERE hpCode = N'H005'
      AND GCompanyID IS NULL
)
BEGIN
    INSERT INTO dbo.tblHokmParam
    (
        hpCode,
        hpName,
        hpFlgSabt,
        hpFlgPaye,
        Price,
        GCompanyID
    )
    VALUES
    (
        N'H005',
        N'پایه سنوات',
        1,
        0,
        0,
        NULL
    )
END
IF NOT EXISTS
(
    SELECT 1
    FROM dbo.tblHokmParam
    WHERE hpCode = N'H006'
      AND GCompanyID IS NULL
)
BEGIN
    INSERT INTO dbo.tblHokmParam
    (
        hpCode,
        hpName,
        hpFlgSabt,
        hpFlgPaye,
        Price,
        GCompanyID
    )
    VALUES
    (
        N'H006',
        N'حق تأهل',
        1,
        0,
        0,
        NULL
    )
END";
            ExecuteCommand(cmdText);
        }

        /// <summary>
        /// Adds SaveEndYear to tblChangeParam, then rewrites the insert and update procedures so
        /// callers must supply it. It also installs the procedure that loads PayMosaede totals into
        /// tblChange.
        /// </summary>
        private void Alter_ChangeParam()
        {
            // The named default of 0 lets NOT NULL be added to a table that already has rows; each
            // existing row receives 0.
            string cmdText = @"ALTER TABLE dbo.tblChangeParam ADD SaveEndYear bit NOT NULL CONSTRAINT DF_tblChangeParam_SaveEndYear DEFAULT 0";
            ExecuteCommand(cmdText);

            // The key is generated here with NEWID() and returned by the final SELECT, so callers
            // read the new GcParamID from the result set rather than passing one in.
            cmdText = @"ALTER PROCEDURE [dbo].[usp_tblChangeParamInsert]
(
    @cpCode varchar(15),
    @cpName nvarchar(35),
    @cpFlgSabt tinyint,
    @cpFlgPaye tinyint,
    @cpAmount numeric(18, 0),
    @Price numeric(18, 0),
    @InfoType tinyint,
    @SaveEndYear bit
)
AS
SET NOCOUNT ON
DECLARE @GcParamID uniqueidentifier
SET @GcParamID = NEWID()
INSERT INTO [tblChangeParam] (
    [GcParamID],
    [cpCode],
    [cpName],
    [cpFlgSabt],
    [cpFlgPaye],
    [cpAmount],
    [Price],
    [InfoType],
    [SaveEndYear]
) VALUES (
    @GcParamID,
    @cpCode,
    @cpName,
    @cpFlgSabt,
    @cpFlgPaye,
    @cpAmount,
    @Price,
    @InfoType,
    @SaveEndYear
)
SELECT @GcParamID AS GcParamID";
            ExecuteCommand(cmdText);

            cmdText = @"ALTER PROCEDURE [dbo].[usp_tblChangeParamUpdate]
(
    @GcParamID uniqueidentifier,
    @cpCode varchar(15),
    @cpName nvarchar(35),
    @cpFlgSabt tinyint,
    @cpFlgPaye tinyint,
    @cpAmount numeric(18, 0),
    @Price numeric(18, 0),
    @InfoType tinyint,
    @SaveEndYear bit
)
AS
SET NOCOUNT ON
UPDATE
    [tblChangeParam]
SET
    [cpCode] = @cpCode,
    [cpName] = @cpName,
    [cpFlgSabt] = @cpFlgSabt,
    [cpFlgPaye] = @cpFlgPaye,
    [cpAmount] = @cpAmount,
    [Price] = @Price,
    [InfoType] = @InfoType,
    [SaveEndYear] = @SaveEndYear
WHERE
    GcParamID = @GcParamID";
            ExecuteCommand(cmdText);

            // A minimal procedure is created first so the ALTER that follows has an object to
            // change on a database that lacks usp_ChangeUpdateAllMosaede.
            cmdText = @"CREATE PROCEDURE [dbo].[usp_ChangeUpdateAllMosaede]
AS
SELECT *  FROM [tblChangeParam]";
            ExecuteCommand(cmdText);

            // For one year and month, loops over each distinct KpCode in PayMosaede and runs a
            // dynamic UPDATE that writes the per-employee total of
            // PayMosaedeDetail.PayMosaedePrice into the tblChange column named by that code. Every
            // such KpCode must therefore be an existing tblChange column. For example, two detail
            // rows of 500 and 300 for one employee under code X set that employee's tblChange.X to
            // 800 in the matching period. Employees with no detail rows keep their old value
            // because of the inner join. cYear and cMonth are cast to int to compare with PYear
            // and pMonth.
            cmdText = @"ALTER PROCEDURE [dbo].[usp_ChangeUpdateAllMosaede]
(
	@PMonth int,
	@PYear int
)
AS
DECLARE @FieldName nvarchar(10)
DECLARE PmCursor CURSOR FOR
SELECT DISTINCT KpCode FROM PayMosaede WHERE PYear = @PYear AND pMonth = @PMonth
OPEN PmCursor
FETCH NEXT FROM PmCursor
INTO @FieldName
WHILE @@FETCH_STATUS = 0
BEGIN
	DECLARE @SqlQuery nvarchar(MAX)
	SET @SqlQuery = '	UPDATE tblChange SET ' + @FieldName + ' = PM.PayMosaedePrice
	FROM tblChange INNER JOIN
	(SELECT PYear, pMonth, GEmpId, SUM(PayMosaedeDetail.PayMosaedePrice) AS PayMosaedePrice
	 FROM PayMosaedeDetail INNER JOIN PayMosaede ON PayMosaede.PayMosaedeId = PayMosaedeDetail.PayMosaedeId
	 WHERE PYear = ' + CAST(@PYear AS nvarchar(4)) + ' AND pMonth = ' + CAST(@PMonth AS nvarchar(4)) + ' AND KpCode = ''' + @FieldName + '''
	 GROUP BY PYear, pMonth, GEmpId) AS PM ON tblChange.GEmpID = PM.GEmpId AND CAST(tblChange.cYear AS int) = PM.PYear AND CAST(tblChange.cMonth AS int) = PM.pMonth'
	 EXEC(@SqlQuery);
	FETCH NEXT FROM PmCursor
	INTO @FieldName
END
CLOSE PmCursor;
DEALLOCATE PmCursor;";
            ExecuteCommand(cmdText);
        }
        /// <summary>
        /// The column additions, the foreign key and the back-fills must come before the procedure
        /// rewrites at the end. Both select procedures inner-join tblEmpParam on
        /// tblChange.GEmpParamID, so a row left with NULL there would disappear from their results.
        /// </summary>
        private void Alter_Change()
        {
            string cmdText = @"ALTER TABLE dbo.tblChange ADD GEmpParamID uniqueidentifier NULL";
            ExecuteCommand(cmdText);

            cmdText = @"ALTER TABLE dbo.tblChange ADD CONSTRAINT
	FK_tblChange_tblEmpParam FOREIGN KEY
	(
	GEmpParamID
	) REFERENCES dbo.tblEmpParam
	(
	GEmpParamID
	) ON UPDATE  NO ACTION
	 ON DELETE  NO ACTION ";
            ExecuteCommand(cmdText);

            // Copies each employee's current GEmpParamID from tblEmploy into change rows that have
            // none. Rows already set keep their value, and rows whose employee is missing from
            // tblEmploy stay NULL.
            cmdText = @"UPDATE dbo.tblChange SET GEmpParamID = dbo.tblEmploy.GEmpParamID
FROM dbo.tblChange INNER JOIN dbo.tblEmploy ON dbo.tblChange.GEmpID = dbo.tblEmploy.GempID
WHERE dbo.tblChange.GEmpParamID IS NULL";
            ExecuteCommand(cmdText);

            cmdText = @"ALTER TABLE dbo.tblChange ADD GEmpWorkPlaceID uniqueidentifier NULL";
            ExecuteCommand(cmdText);

            cmdText = @"ALTER TABLE dbo.tblChange ADD H005 numeric(18, 0) NULL";
            ExecuteCommand(cmdText);

            cmdText = @"ALTER TABLE dbo.tblChange ADD H006 numeric(18, 0) NULL";
            ExecuteCommand(cmdText);

            // Fills the work place from tblEmploy only for change rows that do not yet have a work
            // place ID, so values already set on tblChange are preserved.
            cmdText = @"UPDATE dbo.tblChange SET GEmpWorkPlaceID = dbo.tblEmploy.GEmpWorkPlaceID
FROM dbo.tblChange INNER JOIN dbo.tblEmploy ON dbo.tblChange.GEmpID = dbo.tblEmploy.GempID
WHERE ISNULL(tblChange.GEmpWorkPlaceID, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'";
            ExecuteCommand(cmdText);

            cmdText = @"DROP INDEX IX_tblChange ON dbo.tblChange";
            ExecuteCommand(cmdText);

            // Builds a select-list fragment from every change and deduction parameter with FlgPaye
            // = 0. Each one adds ", TblChange.<code> AS [<name>]", so a parameter with code FcA
            // and name N gives ", TblChange.FcA AS [N]". The leading comma lets a caller append
            // the fragment directly after an existing column list, and the result is an empty
            // string when no parameter qualifies.
            cmdText = @"ALTER FUNCTION [dbo].[GetChangeFieldName]
()
RETURNS NVARCHAR(2000)
AS
BEGIN
    DECLARE @FieldsName NVARCHAR(2000)
    DECLARE @Code NVARCHAR(500), @Name NVARCHAR(500)
    SET @FieldsName = ''
    DECLARE tmp CURSOR FOR
        SELECT CpCode AS fCode, CpName AS fName FROM TblChangeParam WHERE CpFlgPaye = 0
        UNION ALL
        SELECT KpCode AS fCode, KpName AS fName FROM TblKasrParam WHERE kpFlgPaye = 0
    OPEN tmp
    FETCH NEXT FROM tmp INTO @Code, @Name
    WHILE @@FETCH_STATUS = 0
    BEGIN
	    SET @FieldsName = @FieldsName + ', TblChange.' + @Code + ' AS [' + @Name + ']'
    FETCH NEXT FROM tmp INTO @Code, @Name
    END
	RETURN @FieldsName
END";
            ExecuteCommand(cmdText);

            // The inner joins on View_CenterProjects and tblEmpParam return only change rows whose
            // GCenterBaseID and GEmpParamID both resolve. The sub-detail and work place lookups
            // are left joins, so their columns come back NULL when unmatched.
            cmdText = @"ALTER PROCEDURE [dbo].[usp_tblChangeSelectAll] AS
SET NOCOUNT ON
SELECT dbo.tblChange.*, EP.[Name] AS EmpParamName, Sdtl5.SubDetailName AS SubDetailName5, Sdtl5.SubDetailCode AS SubDetailCode5,
    Sdtl6.SubDetailName AS SubDetailName6, Sdtl6.SubDetailCode AS SubDetailCode6, Vcp.SubDetailName AS CbName, workname AS EmpWorkName
FROM dbo.tblChange INNER JOIN View_CenterProjects AS Vcp ON tblChange.GCenterBaseID = Vcp.GID INNER JOIN
	tblEmpParam AS EP ON tblChange.GEmpParamID = EP.GEmpParamID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON dbo.tblChange.GSubDetailID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON dbo.tblChange.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblConstant AS Work ON dbo.tblChange.GEmpWorkPlaceID = Work.GcID";
            ExecuteCommand(cmdText);

            // Uses the same joins as usp_tblChangeSelectAll, restricted to one GChangeID. A change
            // row whose center or employee parameter does not resolve yields no row, even though
            // it exists.
            cmdText = @"ALTER PROCEDURE [dbo].[usp_tblChangeSelect]
(
	@GChangeID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.tblChange.*, EP.[Name] AS EmpParamName, Sdtl5.SubDetailName AS SubDetailName5, Sdtl5.SubDetailCode AS SubDetailCode5,
    Sdtl6.SubDetailName AS SubDetailName6, Sdtl6.SubDetailCode AS SubDetailCode6, Vcp.SubDetailName AS CbName, workname AS EmpWorkName
FROM dbo.tblChange INNER JOIN View_CenterProjects AS Vcp ON tblChange.GCenterBaseID = Vcp.GID INNER JOIN
	tblEmpParam AS EP ON tblChange.GEmpParamID = EP.GEmpParamID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON dbo.tblChange.GSubDetailID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON dbo.tblChange.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblConstant AS Work ON dbo.tblChange.GEmpWorkPlaceID = Work.GcID
WHERE  [GChangeID] = @GChangeID";
            ExecuteCommand(cmdText);
        }
    }
}
