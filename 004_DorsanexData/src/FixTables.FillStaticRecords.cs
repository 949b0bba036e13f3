/*
 * Seeds lookup rows and reshapes the database schema by building T-SQL batches as strings and
 * sending each one to ExecuteCommand. FillStaticRecords drives the seeding, calling helpers that
 * insert formula, change-parameter and deduction-parameter rows keyed by code. Every text value
 * placed inside a quoted literal goes through EscapeSqlLiteral first. The remaining methods add
 * columns, a foreign key, a view, a function and stored procedures, and backfill the new columns
 * from tblEmploy. Several batches depend on earlier ones: the select procedures in Alter_Change
 * read View_CenterProjects and the columns added just before them.
 */
using System;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a T-SQL '...' literal; for example
        /// a'b becomes a''b. A null input returns null, and C# string concatenation turns that null
        /// into nothing in the query text.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Each helper below checks for an existing row before writing, so running this method
        /// again does not add duplicate codes.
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
            // These three copy the rows of C021, C022 and C013. Those codes are seeded earlier in
            // this same method, so at least their company-less rows exist before the copy runs;
            // moving these lines above them would copy nothing on an empty table.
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

            // Change parameters are inserted only when their code is missing, so a name already
            // stored for that code is never overwritten, unlike the formula rows above.
            FillStaticRecords_ChangeParam("FcExtraPub", "اضافه کار عادی");
            FillStaticRecords_ChangeParam("FcExtraTatil", "اضافه کار تعطیل");
            FillStaticRecords_ChangeParam("FcShf10", "نوبت کاری 10 درصد");
            FillStaticRecords_ChangeParam("FcShf15", "نوبت کاری 15 درصد");
            FillStaticRecords_ChangeParam("FcShf225", "نوبت کاری 22.5 درصد");
            FillStaticRecords_ChangeParam("FcNight", "شب کاری");
            FillStaticRecords_ChangeParam("FcEdi", "عیدی و پاداش");
            FillStaticRecords_ChangeParam("FcLM", "حق ماموریت");

            // Deduction parameters follow the same insert-only rule as the change parameters.
            FillStaticRecords_KasrParam("FcAbsent", "غیبت");
            FillStaticRecords_KasrParam("FcDelay", "کسر کار");
        }

        /// <summary>
        /// Inserts a deduction row with both flags set to 1 and the type, amount and account set to
        /// 0. Because kpFlgPaye is 1, GetChangeFieldName, which lists only rows with kpFlgPaye = 0,
        /// leaves these seeded codes out of its column list.
        /// </summary>
        private void FillStaticRecords_KasrParam(string kpCode, string fName)
        {
            string Query = @"IF NOT EXISTS (SELECT TOP 1 * FROM tblKasrParam WHERE kpCode = '" + EscapeSqlLiteral(kpCode) + @"')
                    Insert INTO tblKasrParam (kpCode, kpName, kpFlgSabt, kpFlgPaye, kpSanType, kpAmount, kpAccount) VALUES ('" + EscapeSqlLiteral(kpCode) + @"', N'" + EscapeSqlLiteral(fName) + @"', 1, 1, 0, 0, 0)";
            ExecuteCommand(Query);
        }

        /// <summary>
        /// Acts as an upsert on the company-less row only (GEmpParamID IS NULL). If that row is
        /// missing it is inserted, and otherwise its name is refreshed on every run. Rows for a
        /// specific GEmpParamID with the same fCode are never touched. Names use N'' literals so
        /// Unicode text survives, while codes are plain literals.
        /// </summary>
        private void FillStaticRecords_Formula(string fCode, string fName)
        {
            string Query = @"
        IF NOT EXISTS
        (
            SELECT TOP 1 *
            FROM TblFormula
            WHERE fCode = '" + EscapeSqlLiteral(fCode) + @"'
              AND GEmpParamID IS NULL
        )
        BEGIN
            INSERT INTO TblFormula (fCode, fName)
            VALUES ('" + EscapeSqlLiteral(fCode) + @"', N'" + EscapeSqlLiteral(fName) + @"')
        END
        ELSE
        BEGIN
            UPDATE TblFormula
            SET fName = N'" + EscapeSqlLiteral(fName) + @"'
            WHERE fCode = '" + EscapeSqlLiteral(fCode) + @"'
              AND GEmpParamID IS NULL
        END";
            ExecuteCommand(Query);
        }

        /// <summary>
        /// Creates fCode by cloning every row of FromfCode, one clone per GEmpParamID variant
        /// including the NULL one. The new name is written to both fName and fFormulaFar, and the
        /// formula text, year, company and month are copied unchanged. If FromfCode has no rows,
        /// nothing is inserted.
        /// </summary>
        private void FillStaticRecords_FormulaWithFormula(string fCode, string fName, string FromfCode)
        {
            // NULL never equals NULL under =, so both sides of the NOT EXISTS test are mapped
            // through ISNULL to the same sentinel, which lets the company-less row count as
            // already copied. The test compares GEmpParamID only, so fYear, GCompanyID and FMonth
            // play no part in deciding whether a clone exists.
            string Query = @"DECLARE @NG uniqueidentifier
SET @NG = '00000000-0000-0000-0000-000000000000'
INSERT INTO TblFormula (fCode, fName, fFormulaFar, fFormulaEng, fYear, GCompanyID, GEmpParamID, FMonth)
SELECT '" + EscapeSqlLiteral(fCode) + @"', N'" + EscapeSqlLiteral(fName) + @"', N'" + EscapeSqlLiteral(fName) + @"', fFormulaEng, fYear, GCompanyID, GEmpParamID, FMonth
FROM TblFormula
WHERE fCode = '" + EscapeSqlLiteral(FromfCode) + @"'
     AND NOT EXISTS (SELECT TOP 1 * FROM TblFormula AS TF WHERE fCode = '" + EscapeSqlLiteral(fCode) + @"' AND ISNULL(TF.GEmpParamID, @NG) = ISNULL(TblFormula.GEmpParamID, @NG))";
            ExecuteCommand(Query);
        }

        /// <summary>
        /// Inserts a change parameter with both flags set to 1 and an amount of 0, but only when
        /// cpCode is not already present.
        /// </summary>
        private void FillStaticRecords_ChangeParam(string cpCode, string fName)
        {
            string Query = @"IF NOT EXISTS (SELECT TOP 1 * FROM tblChangeParam WHERE cpCode = '" + EscapeSqlLiteral(cpCode) + @"')
                    Insert INTO tblChangeParam (cpCode, cpName, cpFlgSabt, cpFlgPaye, cpAmount) VALUES ('" + EscapeSqlLiteral(cpCode) + @"', N'" + EscapeSqlLiteral(fName) + @"', 1, 1, 0)";
            ExecuteCommand(Query);
        }
        /// <summary>
        /// Redefines the view as a UNION ALL of center bases (Kind 1) and projects (Kind 2).
        /// Project rows get a fixed title and CenterBaseTypeCode 4 because they have no type row to
        /// join to. The select procedures in Alter_Change join tblChange.GCenterBaseID to this
        /// view's gID and read its SubDetailName.
        /// </summary>
        private void View_CenterProject()
        {
            string Query = @"ALTER VIEW [dbo].[View_CenterProjects]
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
            ExecuteCommand(Query);
        }
        /// <summary>
        /// Adds the company-less hokm parameters H005 and H006 when they are missing, with
        /// hpFlgPaye 0 and Price 0. Each code has its own IF NOT EXISTS, so one existing row does
        /// not block the other. Alter_Change adds tblChange columns with the same two names.
        /// </summary>
        private void TblHokmParam()
        {
            string Query = @"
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
            ExecuteCommand(Query);
        }
        /// <summary>
        /// Extends tblChangeParam with SaveEndYear and then rewrites the insert and update
        /// procedures to carry the new column.
        /// </summary>
        private void Alter_ChangeParam()
        {
            // The DEFAULT constraint fills 0 into every existing row, which is what lets a NOT
            // NULL column be added to a table that already has data.
            string Query = @"ALTER TABLE dbo.tblChangeParam ADD SaveEndYear bit NOT NULL CONSTRAINT DF_tblChangeParam_SaveEndYear DEFAULT 0";
            ExecuteCommand(Query);

            // The key is generated here with NEWID() and sent back as a one-row result set. None
            // of the nine parameters has a default, so every caller must now pass @SaveEndYear.
            Query = @"ALTER PROCEDURE [dbo].[usp_tblChangeParamInsert]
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
            ExecuteCommand(Query);

            // Overwrites every column of the row matching @GcParamID, including SaveEndYear; a
            // missing id updates zero rows.
            Query = @"ALTER PROCEDURE [dbo].[usp_tblChangeParamUpdate]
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
            ExecuteCommand(Query);

            // Creates a minimal body under this name so that the ALTER below has a procedure to
            // replace on a database where it did not exist.
            Query = @"CREATE PROCEDURE [dbo].[usp_ChangeUpdateAllMosaede]
AS
SELECT *  FROM [tblChangeParam]";
            ExecuteCommand(Query);

            // For each distinct KpCode in PayMosaede for the given month, builds and runs an
            // UPDATE that treats the code as a tblChange column name. That column is set to each
            // employee's summed PayMosaedeDetail prices for that year and month, so detail rows of
            // 300 and 200 for one employee give 500. Employees with no detail rows keep their old
            // value, and every KpCode found must name an existing tblChange column. @FieldName
            // holds at most 10 characters.
            Query = @"ALTER PROCEDURE [dbo].[usp_ChangeUpdateAllMosaede]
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
            ExecuteCommand(Query);
        }
        /// <summary>
        /// Adds the GEmpParamID, GEmpWorkPlaceID, H005 and H006 columns to tblChange, backfills
        /// them from tblEmploy, and then rewrites the function and procedures that read tblChange.
        /// </summary>
        private void Alter_Change()
        {
            string Query = @"ALTER TABLE dbo.tblChange ADD GEmpParamID uniqueidentifier NULL";
            ExecuteCommand(Query);

            // The foreign key can only be created after the column exists. NO ACTION means an
            // tblEmpParam row cannot be deleted or have its key changed while change rows point to
            // it.
            Query = @"ALTER TABLE dbo.tblChange ADD CONSTRAINT
	FK_tblChange_tblEmpParam FOREIGN KEY
	(
	GEmpParamID
	) REFERENCES dbo.tblEmpParam
	(
	GEmpParamID
	) ON UPDATE  NO ACTION
	 ON DELETE  NO ACTION ";
            ExecuteCommand(Query);

            // The select procedures below INNER JOIN tblEmpParam on this column, so change rows
            // left NULL here would disappear from their results. Only NULLs are filled, which
            // leaves values already set untouched on a rerun.
            Query = @"UPDATE dbo.tblChange SET GEmpParamID = dbo.tblEmploy.GEmpParamID
FROM dbo.tblChange INNER JOIN dbo.tblEmploy ON dbo.tblChange.GEmpID = dbo.tblEmploy.GempID
WHERE dbo.tblChange.GEmpParamID IS NULL";
            ExecuteCommand(Query);

            Query = @"ALTER TABLE dbo.tblChange ADD GEmpWorkPlaceID uniqueidentifier NULL";
            ExecuteCommand(Query);

            Query = @"ALTER TABLE dbo.tblChange ADD H005 numeric(18, 0) NULL";
            ExecuteCommand(Query);

            Query = @"ALTER TABLE dbo.tblChange ADD H006 numeric(18, 0) NULL";
            ExecuteCommand(Query);

            // Copies the employee's workplace into rows whose value is NULL or the sentinel; rows
            // already holding a real id are left as they are.
            Query = @"UPDATE dbo.tblChange SET GEmpWorkPlaceID = dbo.tblEmploy.GEmpWorkPlaceID
FROM dbo.tblChange INNER JOIN dbo.tblEmploy ON dbo.tblChange.GEmpID = dbo.tblEmploy.GempID
WHERE ISNULL(tblChange.GEmpWorkPlaceID, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'";
            ExecuteCommand(Query);

            Query = @"DROP INDEX IX_tblChange ON dbo.tblChange";
            ExecuteCommand(Query);

            // Returns a select-list fragment with one entry per change or deduction parameter
            // whose FlgPaye is 0. For a code X named Y the entry is ", TblChange.X AS [Y]". The
            // leading comma lets callers append the fragment after their own columns. With no
            // matching parameters the result is an empty string, and it never exceeds 2000
            // characters.
            Query = @"ALTER FUNCTION [dbo].[GetChangeFieldName]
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
            ExecuteCommand(Query);

            // Both INNER JOINs drop change rows whose center/project id or GEmpParamID has no
            // match. Subdetails and workplace are LEFT JOINs, so missing values there only yield
            // NULL columns.
            Query = @"ALTER PROCEDURE [dbo].[usp_tblChangeSelectAll] AS
SET NOCOUNT ON
SELECT dbo.tblChange.*, EP.[Name] AS EmpParamName, Sdtl5.SubDetailName AS SubDetailName5, Sdtl5.SubDetailCode AS SubDetailCode5,
    Sdtl6.SubDetailName AS SubDetailName6, Sdtl6.SubDetailCode AS SubDetailCode6, Vcp.SubDetailName AS CbName, workname AS EmpWorkName
FROM dbo.tblChange INNER JOIN View_CenterProjects AS Vcp ON tblChange.GCenterBaseID = Vcp.GID INNER JOIN
	tblEmpParam AS EP ON tblChange.GEmpParamID = EP.GEmpParamID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON dbo.tblChange.GSubDetailID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON dbo.tblChange.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblConstant AS Work ON dbo.tblChange.GEmpWorkPlaceID = Work.GcID";
            ExecuteCommand(Query);

            // Uses the same joins as usp_tblChangeSelectAll, filtered to one GChangeID. A row that
            // exists but fails an inner join returns nothing, just like a missing id.
            Query = @"ALTER PROCEDURE [dbo].[usp_tblChangeSelect]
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
            ExecuteCommand(Query);
        }
    }
}
