/*
 * Brings tblFormula up to its current schema and installs a stored procedure that marks the
 * formulas that cannot be evaluated. Formula sends one statement at a time through ExecuteCommand:
 * it backfills and tightens fYear, adds FMonth, resizes fName, adds the HaveWrongFormula and
 * WrongFormulaReason columns, then creates and replaces usp_CheckWrongFormula. The order matters,
 * because the procedure reads fYear and FMonth as NOT NULL and writes the two added columns. When
 * the procedure runs, it scans each fFormulaEng text for references, tokenizes and parses it, and
 * checks the references against other formulas and tables. It then detects dependency cycles,
 * spreads faults to dependent formulas and writes a flag and joined reasons back to each row.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    /// <summary>
    /// اصلاح جدولها
    /// </summary>
    public partial class FixTables
    {
        /// <summary>
        /// اصلاح جدول فرمول و اضافه کردن فیلد سال داده ها
        /// </summary>
        private void Formula()
        {
            // The one query variable is reassigned before every statement, and each statement
            // reaches the server through its own ExecuteCommand call, so no two statements here
            // share a batch. The empty starting value is never executed. Keeping each statement
            // alone is what lets CREATE PROCEDURE further down satisfy its single-statement rule.
            string query = "";

            // This must run before fYear becomes NOT NULL; otherwise the ALTER below fails on any
            // NULL row. Rows holding 0 are filled as well, because ISNULL turns NULL into 0 and
            // the filter then matches both.
            query = @"UPDATE tblFormula SET fYear = 1386 WHERE ISNULL(fYear, 0) = 0";
            // Example: a row with fYear NULL and a row with fYear 0 both become 1386, while a row
            // holding 1390 keeps its value. The test is equality with 0 after ISNULL, so a
            // negative year is left alone. Running this again changes only rows that hold 0 or
            // NULL at that moment.
            ExecuteCommand(query);

            // This succeeds only once no NULL is left in fYear, which the update above guarantees.
            query = @"ALTER TABLE tblFormula ALTER COLUMN fYear int NOT NULL";
            // The checking procedure copies fYear into #F.fYear, which is int NOT NULL, so a NULL
            // year left in tblFormula would make that INSERT fail. Making the column NOT NULL here
            // keeps the two in line.
            ExecuteCommand(query);

            // The default only affects inserts that omit fYear. Existing rows already hold a value
            // from the update above.
            query = @"ALTER TABLE dbo.tblFormula ADD CONSTRAINT DF_tblFormula_fYear DEFAULT 1386 FOR fYear";
            // The default is added only after the column is already NOT NULL. Constraint names
            // must be unique within a schema, so executing this statement a second time fails once
            // DF_tblFormula_fYear exists.
            ExecuteCommand(query);

            // Adding a NOT NULL column to a table that already has rows needs a default. Every
            // existing row gets FMonth = 1.
            query = @"ALTER TABLE tblFormula ADD
FMonth int NOT NULL CONSTRAINT DF_tblFormula_FMonth DEFAULT 1";
            // The procedure resolves Formul and tblSalary.H/M/K references only among formulas
            // with the same GEmpParamID (two NULLs count as equal), the same fYear and the same
            // FMonth, and each match becomes an #Edge row. #Reach starts as a copy of #Edge and is
            // joined with #Edge again and again until an insert adds no rows, so it ends up
            // holding every formula each formula reaches. Example: edges 1→2 and 2→1 yield 1→1 and
            // 2→2 in #Reach, so both are reported as indirect cycles, while an edge 3→3 is
            // reported only as a direct one.
            ExecuteCommand(query);

            // When ALTER COLUMN gives neither NULL nor NOT NULL, the column's nullability comes
            // from the session default rather than staying as it was.
            query = @"ALTER TABLE tblFormula ALTER COLUMN fName nvarchar(100)";
            // An existing name longer than 100 characters makes this ALTER fail instead of being
            // cut off. The checking procedure never reads fName; its messages identify formulas by
            // fCode and fID.
            ExecuteCommand(query);



            // Every existing row starts as not faulty until usp_CheckWrongFormula runs and sets
            // the real value.
            query = @"ALTER TABLE tblFormula ADD
	HaveWrongFormula bit NOT NULL CONSTRAINT DF_tblFormula_HaveWrongFormula DEFAULT 0";
            // The procedure sets this column from #F.Bad. A formula becomes bad when #Issue holds
            // any row for it. A loop then marks every still-good formula that has an #Edge to a
            // bad one and adds a reason naming that target's fCode and fID, repeating until an
            // update changes no rows. Example: A refers to FormulB, B to FormulC, and C contains
            // an invalid character; the first pass marks B, the second marks A and the third
            // changes nothing. Only rows whose flag or reason differs from the new result are
            // written, inside one transaction.
            ExecuteCommand(query);

            // NULL here means no recorded reason. The procedure writes NULL for formulas without
            // issues.
            query = @"ALTER TABLE dbo.tblFormula ADD
	WrongFormulaReason nvarchar(MAX) NULL";
            // For each bad formula, the procedure sorts its distinct reasons and joins them into
            // one string with FOR XML PATH, putting the Persian semicolon and a space before each
            // reason. STUFF then removes the first two characters. Example: reasons A and B give
            // "؛ A؛ B", and STUFF(…, 1, 2, '') leaves "A؛ B". The joined text has no length bound,
            // and nvarchar(MAX) holds it.
            ExecuteCommand(query);



            

            // CREATE PROCEDURE must be the only statement in its batch, so a placeholder body is
            // created first. The ALTER below then replaces it with the real body, and this
            // placeholder is never meant to be executed.
            query = @"CREATE PROCEDURE dbo.usp_CheckWrongFormula
AS
SELECT * FROM tblSanad";
            // The ALTER that follows needs usp_CheckWrongFormula to exist already, which is why
            // this placeholder is executed first. In the real body, each run of letters, digits,
            // underscores and dots that begins with a letter or underscore goes into #Ref.
            // Prefixes Formul, tblSalary. and Hokm. give kinds F, S and H with the prefix
            // stripped, and anything else is kind B. The number in cParam(n) or kParam(n) becomes
            // an item code, zero-padded to three digits below 100. So cParam(7) looks for cpCode
            // M007, and kParam(150) looks for kpCode K150.
            ExecuteCommand(query);

            // The procedure works in stages. It copies every formula into #F twice. Expr is
            // upper-cased for case-insensitive matching, and RawExpr keeps the original text so
            // case rules can be checked against the engine's exact spelling. UPPER does not change
            // the length here, so a position found in Expr points at the same characters in
            // RawExpr; the case checks rely on that.
            query = @"ALTER PROCEDURE [dbo].[usp_CheckWrongFormula]
AS
BEGIN
    SET NOCOUNT ON;
    SET XACT_ABORT ON;

    CREATE TABLE #F
    (
        fID int NOT NULL PRIMARY KEY,
        GEmpParamID uniqueidentifier NULL,
        fYear int NOT NULL,
        FMonth int NOT NULL,
        fCode nvarchar(15) NULL,
        Expr nvarchar(max) NOT NULL,
        RawExpr nvarchar(max) NOT NULL,
        Bad bit NOT NULL DEFAULT (0)
    );

    INSERT INTO #F (fID, GEmpParamID, fYear, FMonth, fCode, Expr, RawExpr)
    SELECT fID, GEmpParamID, fYear, FMonth,
           UPPER(LTRIM(RTRIM(fCode))),
           UPPER(COALESCE(CONVERT(nvarchar(max), fFormulaEng), N'')),
           COALESCE(CONVERT(nvarchar(max), fFormulaEng), N'')
    FROM dbo.tblFormula;

    CREATE INDEX IX_F_Code ON #F (GEmpParamID, fYear, FMonth, fCode);

    CREATE TABLE #Ref
    (
        FromID int NOT NULL,
        Kind char(1) NOT NULL,
        Code nvarchar(128) NOT NULL
    );
    CREATE INDEX IX_Ref_From ON #Ref(FromID, Kind);

    CREATE TABLE #Issue
    (
        fID int NOT NULL,
        Reason nvarchar(500) NOT NULL
    );
    CREATE INDEX IX_Issue_ID ON #Issue(fID);

    DECLARE @id int, @expr nvarchar(max), @scan int, @skip int,
            @segment nvarchar(4000), @word nvarchar(128), @take int,
            @kind char(1), @code nvarchar(128), @after nvarchar(64),
            @closing int, @paramID int, @paramText nvarchar(64), @paramNumber bigint,
            @exists bit, @rawExpr nvarchar(max);

    DECLARE Formulas CURSOR LOCAL FAST_FORWARD FOR
        SELECT fID, Expr, RawExpr FROM #F;
    OPEN Formulas;
    FETCH NEXT FROM Formulas INTO @id, @expr, @rawExpr;

    WHILE @@FETCH_STATUS = 0
    BEGIN
        SET @scan = 1;
        WHILE @scan <= LEN(@expr)
        BEGIN
            SET @segment = SUBSTRING(@expr, @scan, 4000);
            SET @skip = PATINDEX('%[A-Z_]%', @segment COLLATE Latin1_General_BIN2);
            IF @skip = 0 BREAK;
            SET @scan = @scan + @skip - 1;
            SET @segment = SUBSTRING(@expr, @scan, 4000);
            SET @take = PATINDEX('%[^A-Z0-9_.]%', @segment COLLATE Latin1_General_BIN2);
            IF @take = 0 SET @take = LEN(@segment) + 1;
            SET @word = LEFT(@segment, @take - 1);
            IF LEN(@word) = 0
            BEGIN
                SET @scan = @scan + 1;
                CONTINUE;
            END;

            SET @kind = 'B';
            SET @code = @word;
            IF LEFT(@word, 6) = N'FORMUL' AND LEN(@word) > 6
            BEGIN
                SET @kind = 'F';
                SET @code = SUBSTRING(@word, 7, 128);
            END
            ELSE IF LEFT(@word, 10) = N'TBLSALARY.' AND LEN(@word) > 10
            BEGIN
                SET @kind = 'S';
                SET @code = SUBSTRING(@word, 11, 128);
            END
            ELSE IF LEFT(@word, 5) = N'HOKM.' AND LEN(@word) > 5
            BEGIN
                SET @kind = 'H';
                SET @code = SUBSTRING(@word, 6, 128);
            END;

            INSERT INTO #Ref (FromID, Kind, Code) VALUES (@id, @kind, @code);

            -- Engine replacements are case-sensitive (C# string.Contains/Replace).
            IF (@kind = 'F' AND SUBSTRING(@rawExpr, @scan, LEN(@word)) COLLATE Latin1_General_BIN2 <> (N'Formul' + @code))
               OR (@kind = 'S' AND SUBSTRING(@rawExpr, @scan, LEN(@word)) COLLATE Latin1_General_BIN2 <> (N'tblSalary.' + @code))
               OR (@kind = 'H' AND SUBSTRING(@rawExpr, @scan, LEN(@word)) COLLATE Latin1_General_BIN2 <> (N'Hokm.' + @code))
                INSERT INTO #Issue(fID,Reason)
                VALUES(@id,N'حروف بزرگ و کوچک در ارجاع «' + @word
                           + N'» با نگارش مورد انتظار موتور محاسبه یکسان نیست.');

            IF @word IN (N'CPARAM', N'KPARAM', N'HPARAM')
            BEGIN
                SET @after = SUBSTRING(@expr, @scan + LEN(@word), 64);
                IF (@word=N'CPARAM' AND SUBSTRING(@rawExpr,@scan,6) COLLATE Latin1_General_BIN2 <> N'cParam')
                   OR (@word=N'KPARAM' AND SUBSTRING(@rawExpr,@scan,6) COLLATE Latin1_General_BIN2 <> N'kParam')
                    INSERT INTO #Issue(fID,Reason)
                    VALUES(@id,N'نام تابع ' + @word + N' باید دقیقاً با حروف cParam یا kParam نوشته شود.');
                SET @closing = CASE WHEN LEFT(@after, 1) = N'('
                                    THEN CHARINDEX(N')', @after) ELSE 0 END;
                SET @paramID = NULL;
                IF @closing > 2
                BEGIN
                    SET @paramNumber = NULL;
                    SET @paramText = LTRIM(RTRIM(SUBSTRING(@after, 2, @closing - 2)));
                    IF LEN(@paramText) BETWEEN 1 AND 10
                       AND PATINDEX(N'%[^0-9]%', @paramText COLLATE Latin1_General_BIN2) = 0
                    BEGIN
                        SET @paramNumber = CONVERT(bigint, @paramText);
                        IF @paramNumber BETWEEN 0 AND 2147483647
                            SET @paramID = CONVERT(int, @paramNumber);
                    END;
                END;

                IF @paramID IS NULL
                BEGIN
                    INSERT INTO #Issue (fID, Reason)
                    VALUES (@id, N'شناسه پارامتر در ' + @word
                               + N' نامعتبر است؛ باید به صورت یک عدد صحیح داخل پرانتز باشد.');
                END
                ELSE
                BEGIN
                    -- Runtime does a literal Replace(""cParam(1)"", value), not an expression evaluation here.
                    IF LEFT(@after,LEN(N'(' + CONVERT(nvarchar(20),@paramID) + N')'))
                           COLLATE Latin1_General_BIN2 <> N'(' + CONVERT(nvarchar(20),@paramID) + N')'
                        INSERT INTO #Issue(fID,Reason)
                        VALUES (@id, N'عبارت ' + @word + N' باید بدون فاصله و صفر اضافی به شکل ' 
                                     + CASE WHEN @word=N'CPARAM' THEN N'cParam' ELSE N'kParam' END
                                     + N'(' + CONVERT(nvarchar(20),@paramID) + N') نوشته شود.');
                    SET @exists = 0;
                    -- CalculateSalaryBLL maps cParam(1) -> cpCode M001 and
                    -- kParam(1) -> kpCode K001; it does NOT use identity IDs.
                    DECLARE @parameterCode nvarchar(32);
                    SET @parameterCode = CASE WHEN @word = N'KPARAM' THEN N'K'
                                              ELSE N'M' END
                        + CASE WHEN @paramID < 100
                               THEN RIGHT(N'000' + CONVERT(nvarchar(20), @paramID), 3)
                               ELSE CONVERT(nvarchar(20), @paramID) END;
                    IF @word = N'CPARAM' AND EXISTS
                        (SELECT 1 FROM dbo.tblChangeParam
                         WHERE UPPER(LTRIM(RTRIM(cpCode))) = @parameterCode)
                        SET @exists = 1;
                    IF @word = N'KPARAM' AND EXISTS
                        (SELECT 1 FROM dbo.tblKasrParam
                         WHERE UPPER(LTRIM(RTRIM(kpCode))) = @parameterCode)
                        SET @exists = 1;
                    IF @word = N'HPARAM'
                    BEGIN
                        INSERT INTO #Issue (fID, Reason)
                        VALUES (@id, N'تابع hParam در کلاس CalculateSalaryBLL پشتیبانی نمی‌شود؛ فقط cParam و kParam جایگزین می‌شوند.');
                        SET @exists = 1;
                    END;
                    IF @exists = 0
                        INSERT INTO #Issue (fID, Reason)
                        VALUES (@id, N'ورودی ' + @word + N'(' + CONVERT(nvarchar(20), @paramID)
                                    + N') به قلم ' + @parameterCode
                                    + N' اشاره می‌کند ولی کد این قلم در جدول تعریف مزایا/کسورات وجود ندارد.');
                END;
            END;
            SET @scan = @scan + LEN(@word);
        END;
        FETCH NEXT FROM Formulas INTO @id, @expr, @rawExpr;
    END;
    CLOSE Formulas;
    DEALLOCATE Formulas;

    CREATE TABLE #Token
    (
        TokenID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
        fID int NOT NULL,
        Kind char(1) NOT NULL, -- N numeric, V value, F function, L/R parentheses, C comma, O operator, X invalid
        Token nvarchar(128) NOT NULL,
        AtPos int NOT NULL
    );
    CREATE INDEX IX_Token_Formula ON #Token(fID, TokenID);

    DECLARE @lexID int, @lexExpr nvarchar(max), @pos int, @length int,
            @char nchar(1), @look nchar(1), @begin int, @text nvarchar(128),
            @dots int, @digits int, @problem nvarchar(500), @operator nvarchar(2),
            @lexRawExpr nvarchar(max), @expectedCase nvarchar(128);

    DECLARE FormulaLexer CURSOR LOCAL FAST_FORWARD FOR SELECT fID, Expr, RawExpr FROM #F;
    OPEN FormulaLexer;
    FETCH NEXT FROM FormulaLexer INTO @lexID, @lexExpr, @lexRawExpr;
    WHILE @@FETCH_STATUS = 0
    BEGIN
        SET @length = DATALENGTH(@lexExpr) / 2; -- LEN() ignores trailing spaces!
        IF @length > 0
        BEGIN
            IF UNICODE(SUBSTRING(@lexExpr, 1, 1)) IN (9,10,13,32,160)
               OR UNICODE(SUBSTRING(@lexExpr, @length, 1)) IN (9,10,13,32,160)
                INSERT INTO #Issue(fID, Reason)
                VALUES (@lexID, N'ابتدا یا انتهای متن فرمول دارای فاصله یا کاراکتر سفید اضافی است؛ آن را حذف کنید.');
        END;

        SET @pos = 1;
        WHILE @pos <= @length
        BEGIN
            SET @char = SUBSTRING(@lexExpr, @pos, 1);
            IF UNICODE(@char) IN (9,10,13,32,160)
            BEGIN
                SET @pos = @pos + 1;
                CONTINUE;
            END;
            SET @begin = @pos;
            IF @char COLLATE Latin1_General_BIN2 LIKE N'[0-9]'
                OR @char = N'.'
            BEGIN
                SET @dots = 0; SET @digits = 0;
                WHILE @pos <= @length
                BEGIN
                    SET @look = SUBSTRING(@lexExpr, @pos, 1);
                    IF @look COLLATE Latin1_General_BIN2 LIKE N'[0-9]'
                        SET @digits = @digits + 1;
                    ELSE IF @look = N'.' SET @dots = @dots + 1;
                    ELSE BREAK;
                    SET @pos = @pos + 1;
                END;
                SET @text = SUBSTRING(@lexExpr, @begin, @pos - @begin);
                INSERT INTO #Token(fID, Kind, Token, AtPos)
                VALUES (@lexID, CASE WHEN @dots <= 1 AND @digits > 0 THEN 'N' ELSE 'X' END, @text, @begin);
                IF @dots > 1 OR @digits = 0
                    INSERT INTO #Issue(fID, Reason)
                    VALUES (@lexID, N'عدد «' + @text + N'» از نظر نگارش عددی نامعتبر است.');
                CONTINUE;
            END;
            IF @char COLLATE Latin1_General_BIN2 LIKE N'[A-Z_]'
            BEGIN
                WHILE @pos <= @length
                BEGIN
                    SET @look = SUBSTRING(@lexExpr, @pos, 1);
                    IF @look COLLATE Latin1_General_BIN2 NOT LIKE N'[A-Z0-9_.]'
                        BREAK;
                    SET @pos = @pos + 1;
                END;
                SET @text = SUBSTRING(@lexExpr, @begin, @pos - @begin);
                SET @expectedCase = CASE @text
                    WHEN N'FCWRKHRS' THEN N'FcWrkHrs'
                    WHEN N'FCMNTDAY' THEN N'FcMntDay'
                    WHEN N'FCEXTRAPUB' THEN N'FcExtraPub'
                    WHEN N'FCEXTRATATIL' THEN N'FcExtraTatil'
                    WHEN N'FCDELAY' THEN N'FcDelay'
                    WHEN N'FCABSENT' THEN N'FcAbsent'
                    WHEN N'FCSHF10' THEN N'FcShf10'
                    WHEN N'FCSHF15' THEN N'FcShf15'
                    WHEN N'FCSHF225' THEN N'FcShf225'
                    WHEN N'FCNIGHT' THEN N'FcNight'
                    WHEN N'FCEDI' THEN N'FcEdi'
                    WHEN N'FCLM' THEN N'FcLM'
                    ELSE NULL END;
                IF @expectedCase IS NOT NULL AND
                   SUBSTRING(@lexRawExpr,@begin,LEN(@text)) COLLATE Latin1_General_BIN2 <> @expectedCase
                    INSERT INTO #Issue(fID,Reason)
                    VALUES(@lexID,N'نام متغیر کارکرد «' + @text + N'» باید دقیقاً ' + @expectedCase + N' باشد.');
                IF @text=N'IIF' AND SUBSTRING(@lexRawExpr,@begin,3) COLLATE Latin1_General_BIN2 <> N'IIF'
                    INSERT INTO #Issue(fID,Reason)
                    VALUES(@lexID,N'نام تابع شرطی باید IIF با حروف بزرگ نوشته شود؛ در کلاس محاسبه از IndexOf(""IIF"") استفاده شده است.');
                IF @text IN (N'IIF', N'CPARAM', N'KPARAM', N'HPARAM')
                    INSERT INTO #Token(fID, Kind, Token, AtPos) VALUES (@lexID, 'F', @text, @begin);
                ELSE IF @text IN
                (
                    N'FCWRKHRS',N'FCMNTDAY',N'FCEXTRAPUB',N'FCEXTRATATIL',N'FCDELAY',
                    N'FCABSENT',N'FCSHF10',N'FCSHF15',N'FCSHF225',N'FCNIGHT',
                    N'FCEDI',N'FCLM'
                )
                    INSERT INTO #Token(fID, Kind, Token, AtPos) VALUES (@lexID, 'V', @text, @begin);
                ELSE IF (@text COLLATE Latin1_General_BIN2 LIKE N'FORMULC[0-9]%'
                         AND SUBSTRING(@text, 8, 128) COLLATE Latin1_General_BIN2 NOT LIKE N'%[^0-9]%')
                      OR (@text COLLATE Latin1_General_BIN2 LIKE N'TBLSALARY.[HMK][0-9]%'
                         AND SUBSTRING(@text, 12, 128) COLLATE Latin1_General_BIN2 NOT LIKE N'%[^0-9]%')
                      OR (@text COLLATE Latin1_General_BIN2 LIKE N'HOKM.H[0-9]%'
                         AND SUBSTRING(@text, 7, 128) COLLATE Latin1_General_BIN2 NOT LIKE N'%[^0-9]%')
                    INSERT INTO #Token(fID, Kind, Token, AtPos) VALUES (@lexID, 'V', @text, @begin);
                ELSE
                BEGIN
                    INSERT INTO #Token(fID, Kind, Token, AtPos) VALUES (@lexID, 'X', @text, @begin);
                    INSERT INTO #Issue(fID, Reason)
                    VALUES (@lexID, N'نام یا ارجاع «' + @text + N'» در موتور فعلی محاسبه حقوق شناخته نشده است.');
                END;
                CONTINUE;
            END;
            IF @char = N'(' INSERT INTO #Token(fID,Kind,Token,AtPos) VALUES(@lexID,'L',@char,@pos);
            ELSE IF @char = N')' INSERT INTO #Token(fID,Kind,Token,AtPos) VALUES(@lexID,'R',@char,@pos);
            ELSE IF @char = N',' INSERT INTO #Token(fID,Kind,Token,AtPos) VALUES(@lexID,'C',@char,@pos);
            ELSE IF @char IN (N'+',N'-',N'*',N'/',N'%',N'<',N'>',N'=')
            BEGIN
                SET @operator = @char;
                IF @pos < @length
                BEGIN
                    SET @look = SUBSTRING(@lexExpr,@pos+1,1);
                    IF (@char = N'<' AND @look IN (N'=',N'>')) OR
                       (@char = N'>' AND @look = N'=') OR
                       (@char = N'=' AND @look = N'=')
                    BEGIN
                        SET @operator = @char + @look;
                        SET @pos = @pos + 1;
                    END;
                END;
                INSERT INTO #Token(fID,Kind,Token,AtPos) VALUES(@lexID,'O',@operator,@begin);
                IF @operator IN (N'==',N'<=',N'>=')
                    INSERT INTO #Issue(fID,Reason)
                    VALUES(@lexID,N'عملگر «' + @operator
                         + N'» در نسخه فعلی CalculateSalaryBLL مشکل دارد؛ برنامه تمام علامت‌های = را به == تبدیل می‌کند.');
            END
            ELSE
            BEGIN
                INSERT INTO #Token(fID,Kind,Token,AtPos) VALUES(@lexID,'X',@char,@pos);
                INSERT INTO #Issue(fID,Reason)
                VALUES(@lexID,N'کاراکتر غیرمجاز «' + @char + N'» در فرمول دیده شد.');
            END;
            SET @pos = @pos + 1;
        END;
        FETCH NEXT FROM FormulaLexer INTO @lexID, @lexExpr, @lexRawExpr;
    END;
    CLOSE FormulaLexer;
    DEALLOCATE FormulaLexer;

    -- Simple expression grammar: operand operator operand, nested grouping and IIF(a,b,c).
    DECLARE @syntaxID int, @tokenKind char(1), @token nvarchar(128),
            @needOperand bit, @depth int, @pending nvarchar(20),
            @lastToken nvarchar(128), @stackFunc nvarchar(20), @commaCount int,
            @syntaxProblem nvarchar(500), @paramTextValue nvarchar(128);

    DECLARE @Frames TABLE
    (
        DepthNo int NOT NULL PRIMARY KEY,
        FunctionName nvarchar(20) NULL,
        CommaCount int NOT NULL DEFAULT(0),
        ParamValue nvarchar(128) NULL
    );
    DECLARE GrammarFormulas CURSOR LOCAL FAST_FORWARD FOR SELECT fID FROM #F;
    OPEN GrammarFormulas;
    FETCH NEXT FROM GrammarFormulas INTO @syntaxID;
    WHILE @@FETCH_STATUS = 0
    BEGIN
        DELETE FROM @Frames;
        SET @needOperand = 1;
        SET @depth = 0;
        SET @pending = NULL;
        SET @lastToken = NULL;
        SET @syntaxProblem = NULL;
        DECLARE GrammarTokens CURSOR LOCAL FAST_FORWARD FOR
            SELECT Kind, Token FROM #Token WHERE fID = @syntaxID ORDER BY TokenID;
        OPEN GrammarTokens;
        FETCH NEXT FROM GrammarTokens INTO @tokenKind, @token;
        WHILE @@FETCH_STATUS = 0
        BEGIN
            IF @syntaxProblem IS NOT NULL BREAK;
            IF @pending IS NOT NULL AND @tokenKind <> 'L'
            BEGIN
                SET @syntaxProblem = N'بعد از نام تابع «' + @pending + N'» باید پرانتز باز قرار گیرد.';
                BREAK;
            END;
            IF @tokenKind = 'X'
                SET @syntaxProblem = N'فرمول دارای نام، کاراکتر یا عدد نامعتبر است.';
            ELSE IF @tokenKind IN ('N','V')
            BEGIN
                IF @needOperand = 0
                    SET @syntaxProblem = N'بین دو مقدار یا ارجاع، عملگر ریاضی وجود ندارد.';
                ELSE
                BEGIN
                    SET @needOperand = 0;
                    -- cParam/kParam need an integer literal, not an expression.
                    IF @depth > 0 AND EXISTS
                        (SELECT 1 FROM @Frames WHERE DepthNo=@depth AND FunctionName IN (N'CPARAM',N'KPARAM',N'HPARAM'))
                    BEGIN
                        IF @tokenKind <> 'N' OR @token COLLATE Latin1_General_BIN2 LIKE N'%[^0-9]%'
                            SET @syntaxProblem = N'داخل cParam/kParam باید فقط شماره صحیح قلم نوشته شود؛ مانند cParam(1).';
                        ELSE UPDATE @Frames SET ParamValue=@token WHERE DepthNo=@depth;
                    END;
                END;
            END
            ELSE IF @tokenKind = 'F'
            BEGIN
                IF @needOperand = 0
                    SET @syntaxProblem = N'قبل از تابع «' + @token + N'» عملگر وجود ندارد.';
                ELSE SET @pending = @token;
            END
            ELSE IF @tokenKind = 'L'
            BEGIN
                IF @needOperand = 0
                    SET @syntaxProblem = N'قبل از پرانتز باز، عملگر ریاضی وجود ندارد.';
                ELSE
                BEGIN
                    SET @depth = @depth + 1;
                    INSERT INTO @Frames(DepthNo,FunctionName,CommaCount)
                    VALUES (@depth,@pending,0);
                    SET @pending = NULL;
                    SET @needOperand = 1;
                END;
            END
            ELSE IF @tokenKind = 'R'
            BEGIN
                IF @depth = 0
                    SET @syntaxProblem = N'پرانتز بسته بدون پرانتز باز وجود دارد.';
                ELSE IF @needOperand = 1
                    SET @syntaxProblem = N'داخل پرانتز مقدار یا عبارت لازم وجود ندارد (یا عملگر بدون مقدار مانده است).';
                ELSE
                BEGIN
                    SELECT @stackFunc = FunctionName, @commaCount = CommaCount
                    FROM @Frames WHERE DepthNo=@depth;
                    IF @stackFunc = N'IIF' AND @commaCount <> 2
                        SET @syntaxProblem = N'تابع IIF باید دقیقاً سه بخش شرط، نتیجه صحیح و نتیجه غلط داشته باشد.';
                    IF @stackFunc IN (N'CPARAM',N'KPARAM',N'HPARAM') AND @commaCount <> 0
                        SET @syntaxProblem = N'پارامتر cParam/kParam باید فقط یک شماره قلم دریافت کند.';
                    DELETE FROM @Frames WHERE DepthNo=@depth;
                    SET @depth = @depth - 1;
                    SET @needOperand = 0;
                END;
            END
            ELSE IF @tokenKind = 'C'
            BEGIN
                IF @depth = 0 OR @needOperand = 1
                    SET @syntaxProblem = N'ویرگول بدون آرگومان معتبر استفاده شده است.';
                ELSE
                BEGIN
                    SELECT @stackFunc = FunctionName FROM @Frames WHERE DepthNo=@depth;
                    IF ISNULL(@stackFunc,N'') <> N'IIF'
                        SET @syntaxProblem = N'ویرگول فقط داخل تابع IIF مجاز است.';
                    ELSE
                    BEGIN
                        UPDATE @Frames SET CommaCount=CommaCount+1 WHERE DepthNo=@depth;
                        IF (SELECT CommaCount FROM @Frames WHERE DepthNo=@depth) > 2
                            SET @syntaxProblem = N'تابع IIF بیش از سه بخش دارد.';
                        SET @needOperand = 1;
                    END;
                END;
            END
            ELSE IF @tokenKind = 'O'
            BEGIN
                IF @needOperand = 1
                BEGIN
                    -- Unary sign is allowed at the beginning or after another operator.
                    IF @token NOT IN (N'+',N'-')
                        SET @syntaxProblem = N'عملگر «' + @token + N'» بدون مقدار سمت چپ استفاده شده است.';
                    IF @depth > 0 AND EXISTS
                       (SELECT 1 FROM @Frames WHERE DepthNo=@depth AND FunctionName IN (N'CPARAM',N'KPARAM',N'HPARAM'))
                        SET @syntaxProblem = N'داخل cParam/kParam عملگر ریاضی مجاز نیست.';
                END
                ELSE
                BEGIN
                    IF @depth > 0 AND EXISTS
                       (SELECT 1 FROM @Frames WHERE DepthNo=@depth AND FunctionName IN (N'CPARAM',N'KPARAM',N'HPARAM'))
                        SET @syntaxProblem = N'داخل cParam/kParam عملگر ریاضی مجاز نیست.';
                    SET @needOperand = 1;
                END;
            END;
            SET @lastToken = @token;
            FETCH NEXT FROM GrammarTokens INTO @tokenKind, @token;
        END;
        CLOSE GrammarTokens;
        DEALLOCATE GrammarTokens;
        IF @syntaxProblem IS NULL AND @pending IS NOT NULL
            SET @syntaxProblem = N'بعد از نام تابع پرانتز و آرگومان‌های آن نوشته نشده است.';
        IF @syntaxProblem IS NULL AND @depth <> 0
            SET @syntaxProblem = N'پرانتز باز بدون پرانتز بسته باقی مانده است.';
        IF @syntaxProblem IS NULL AND @needOperand = 1 AND @lastToken IS NOT NULL
            SET @syntaxProblem = N'فرمول ناقص است؛ بعد از آخرین عملگر «' + @lastToken + N'» عدد یا مقدار دیگری قرار نگرفته است.';
        IF @syntaxProblem IS NOT NULL
            INSERT INTO #Issue(fID,Reason) VALUES (@syntaxID,@syntaxProblem);
        FETCH NEXT FROM GrammarFormulas INTO @syntaxID;
    END;
    CLOSE GrammarFormulas;
    DEALLOCATE GrammarFormulas;


    -- Missing expression; preserve independent reasons for each formula.
    INSERT INTO #Issue (fID, Reason)
    SELECT fID, N'متن فرمول انگلیسی (fFormulaEng) خالی است.'
    FROM #F
    WHERE LTRIM(RTRIM(Expr)) = N'';

    INSERT INTO #Issue (fID, Reason)
    SELECT fID, N'تعداد پرانتزهای باز و بسته در متن فرمول برابر نیست.'
    FROM #F
    WHERE DATALENGTH(Expr) - DATALENGTH(REPLACE(Expr, N'(', N'')) <>
          DATALENGTH(Expr) - DATALENGTH(REPLACE(Expr, N')', N''));

    -- Same employment status + year + month only.
    INSERT INTO #Issue (fID, Reason)
    SELECT DISTINCT F.fID, N'فرمول ارجاعی ' + N'Formul' + R.Code
        + N' در همین وضعیت استخدام، سال و ماه وجود ندارد یا حذف شده است.'
    FROM #F F
    INNER JOIN #Ref R ON R.FromID = F.fID AND R.Kind = 'F'
    WHERE NOT EXISTS
    (
        SELECT 1 FROM #F T
        WHERE (T.GEmpParamID = F.GEmpParamID OR
              (T.GEmpParamID IS NULL AND F.GEmpParamID IS NULL))
          AND T.fYear = F.fYear AND T.FMonth = F.FMonth AND T.fCode = R.Code
    );

    -- Salary table physical field must exist.
    INSERT INTO #Issue (fID, Reason)
    SELECT DISTINCT F.fID, N'ستون ' + N'tblSalary.' + R.Code
        + N' در جدول tblSalary وجود ندارد.'
    FROM #F F
    INNER JOIN #Ref R ON R.FromID = F.fID AND R.Kind = 'S'
    WHERE NOT EXISTS
    (
        SELECT 1 FROM sys.columns C
        WHERE C.object_id = OBJECT_ID(N'dbo.tblSalary')
          AND UPPER(C.name) = R.Code
    );

    -- For coded payroll items, also require an existing formula of same group.
    INSERT INTO #Issue (fID, Reason)
    SELECT DISTINCT F.fID, N'قلم ' + N'tblSalary.' + R.Code
        + N' در فرمول‌های همین وضعیت استخدام، سال و ماه تعریف نشده یا حذف شده است.'
    FROM #F F
    INNER JOIN #Ref R ON R.FromID = F.fID AND R.Kind = 'S'
    WHERE R.Code COLLATE Latin1_General_BIN2 LIKE '[CHMK][0-9][0-9][0-9]%'
      AND NOT EXISTS
      (
          SELECT 1 FROM #F T
          WHERE (T.GEmpParamID = F.GEmpParamID OR
                (T.GEmpParamID IS NULL AND F.GEmpParamID IS NULL))
            AND T.fYear = F.fYear AND T.FMonth = F.FMonth AND T.fCode = R.Code
      );

    -- Salary.Cxxx cannot be substituted by the current CalculateSalaryBLL.
    INSERT INTO #Issue (fID, Reason)
    SELECT DISTINCT F.fID, N'موتور محاسبات فعلی ارجاع tblSalary.' + R.Code
        + N' را جایگزین نمی‌کند؛ فقط سطرهای H، M و K پشتیبانی می‌شوند.'
    FROM #F F INNER JOIN #Ref R ON R.FromID=F.fID AND R.Kind='S'
    WHERE R.Code COLLATE Latin1_General_BIN2 LIKE 'C[0-9][0-9][0-9]%';

    -- Every Hokm.Hxxx code needs a matching configured hpCode: the C# engine
    -- iterates lstHP and never substitutes a missing code (including H001-H006).
    INSERT INTO #Issue (fID, Reason)
    SELECT DISTINCT F.fID, N'ستون ' + N'Hokm.' + R.Code
        + N' در جدول tblHokm وجود ندارد.'
    FROM #F F
    INNER JOIN #Ref R ON R.FromID = F.fID AND R.Kind = 'H'
    WHERE NOT EXISTS
    (
        SELECT 1 FROM sys.columns C
        WHERE C.object_id = OBJECT_ID(N'dbo.tblHokm')
          AND UPPER(C.name) = R.Code
    );

    INSERT INTO #Issue (fID, Reason)
    SELECT DISTINCT F.fID, N'قلم حکم ' + R.Code
        + N' در جدول tblHokmParam تعریف نشده یا حذف شده است.'
    FROM #F F
    INNER JOIN #Ref R ON R.FromID = F.fID AND R.Kind = 'H'
    WHERE R.Code COLLATE Latin1_General_BIN2 LIKE 'H[0-9][0-9][0-9]%'
      AND NOT EXISTS (SELECT 1 FROM dbo.tblHokmParam P WHERE UPPER(P.hpCode) = R.Code);

    CREATE TABLE #Edge
    (
        FromID int NOT NULL,
        ToID int NOT NULL,
        PRIMARY KEY (FromID, ToID)
    );
    INSERT INTO #Edge (FromID, ToID)
    SELECT DISTINCT R.FromID, T.fID
    FROM #Ref R
    INNER JOIN #F F ON F.fID = R.FromID
    INNER JOIN #F T
        ON (T.GEmpParamID = F.GEmpParamID OR
            (T.GEmpParamID IS NULL AND F.GEmpParamID IS NULL))
       AND T.fYear = F.fYear AND T.FMonth = F.FMonth AND T.fCode = R.Code
    WHERE R.Kind = 'F'
       OR (R.Kind = 'S' AND
           R.Code COLLATE Latin1_General_BIN2 LIKE '[HMK][0-9][0-9][0-9]%');
       -- Raw Fc* work-input identifiers are NOT formula dependencies.

    CREATE TABLE #Reach
    (
        FromID int NOT NULL,
        ToID int NOT NULL,
        PRIMARY KEY (FromID, ToID)
    );
    INSERT INTO #Reach (FromID, ToID)
    SELECT FromID, ToID FROM #Edge;

    DECLARE @added int = 1;
    WHILE @added > 0
    BEGIN
        INSERT INTO #Reach (FromID, ToID)
        SELECT DISTINCT R.FromID, E.ToID
        FROM #Reach R
        INNER JOIN #Edge E ON E.FromID = R.ToID
        WHERE NOT EXISTS
        (
            SELECT 1 FROM #Reach Prev
            WHERE Prev.FromID = R.FromID AND Prev.ToID = E.ToID
        );
        SET @added = @@ROWCOUNT;
    END;

    -- Direct self reference and indirect cycles are separate explanations.
    INSERT INTO #Issue (fID, Reason)
    SELECT F.fID, N'وابستگی دوری مستقیم: فرمول ' + ISNULL(F.fCode, N'(بدون کد)')
                 + N' مستقیماً به خودش ارجاع داده است.'
    FROM #F F
    INNER JOIN #Edge E ON E.FromID = F.fID AND E.ToID = F.fID;

    INSERT INTO #Issue (fID, Reason)
    SELECT F.fID, N'وابستگی دوری غیرمستقیم: فرمول ' + ISNULL(F.fCode, N'(بدون کد)')
                 + N' از طریق فرمول‌های دیگر دوباره به خودش می‌رسد.'
    FROM #F F
    INNER JOIN #Reach R ON R.FromID = F.fID AND R.ToID = F.fID
    WHERE NOT EXISTS
        (SELECT 1 FROM #Edge E WHERE E.FromID = F.fID AND E.ToID = F.fID);

    UPDATE F SET Bad = 1
    FROM #F F
    WHERE EXISTS (SELECT 1 FROM #Issue I WHERE I.fID = F.fID);

    -- Propagate the defect to formulas depending on an invalid formula.
    DECLARE @changed int = 1;
    WHILE @changed > 0
    BEGIN
        INSERT INTO #Issue(fID, Reason)
        SELECT DISTINCT F.fID,
            N'این فرمول به فرمول خطادار ' + ISNULL(T.fCode, N'(بدون کد)')
            + N' وابسته است (ردیف ' + CONVERT(nvarchar(20), T.fID) + N').'
        FROM #F F
        INNER JOIN #Edge E ON E.FromID = F.fID
        INNER JOIN #F T ON T.fID = E.ToID AND T.Bad = 1
        WHERE F.Bad = 0;

        UPDATE F SET Bad = 1
        FROM #F F
        WHERE F.Bad = 0 AND EXISTS
        (
            SELECT 1 FROM #Edge E
            INNER JOIN #F T ON T.fID = E.ToID AND T.Bad = 1
            WHERE E.FromID = F.fID
        );
        SET @changed = @@ROWCOUNT;
    END;

    -- Aggregate ALL distinct reasons into one readable Persian text per row.
    CREATE TABLE #FinalReason
    (
        fID int NOT NULL PRIMARY KEY,
        Reason nvarchar(max) NULL
    );
    INSERT INTO #FinalReason (fID, Reason)
    SELECT F.fID,
           CASE WHEN F.Bad = 0 THEN NULL
           ELSE STUFF
           (
               (
                   SELECT N'؛ ' + X.Reason
                   FROM (SELECT DISTINCT I.Reason FROM #Issue I WHERE I.fID = F.fID) X
                   ORDER BY X.Reason
                   FOR XML PATH(''), TYPE
               ).value('.', 'nvarchar(max)'),
               1, 2, N''
           ) END
    FROM #F F;

    BEGIN TRANSACTION;
    UPDATE T
    SET T.HaveWrongFormula = F.Bad,
        T.WrongFormulaReason = R.Reason
    FROM dbo.tblFormula T
    INNER JOIN #F F ON F.fID = T.fID
    INNER JOIN #FinalReason R ON R.fID = F.fID
    WHERE ISNULL(T.HaveWrongFormula, 0) <> F.Bad
       OR ISNULL(CONVERT(nvarchar(max), T.WrongFormulaReason), N'') <>
          ISNULL(R.Reason, N'');
    COMMIT TRANSACTION;

    SELECT COUNT(*) AS WrongFormulaCount
    FROM #F WHERE Bad = 1;
END";
            // Each ALTER and CREATE above is sent as its own command. The procedure only changes
            // tblFormula rows when it is executed, not when it is installed here.
            ExecuteCommand(query);
        }
    }
}
