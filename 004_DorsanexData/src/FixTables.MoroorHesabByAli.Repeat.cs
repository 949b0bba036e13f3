/*
 * Sends thirteen fixed T-SQL batches to the database through ExecuteCommand, one after another,
 * from a single method that reuses the local text for each. Six batches are ALTER PROCEDURE
 * statements: three turnover procedures for accounts, sub-ledger items and currencies, and three
 * that break one chosen item down. All six share one pattern: scope rows by creator and
 * sub-detail, collect a before-range set and an in-range set into #SND, then sum per line. Seven
 * batches add nonclustered indexes on tblSanad and tblSanadrad; each one only prints a message
 * when an index of that name already exists.
 */
using System;
using Dorsanex.Core;
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Takes no parameters and returns nothing; its only state is the text variable, which is
        /// overwritten before each call. Each ALTER PROCEDURE needs its target procedure to exist
        /// already, because ALTER fails on a missing procedure, while the index batches check for
        /// themselves. The order of procedure and index steps does not matter for correctness,
        /// since a procedure picks its access paths when its queries run, not when it is altered.
        /// If an ExecuteCommand call throws, the later steps in this method do not run, so some
        /// procedures can end up rewritten and others not.
        /// </summary>
        void MoroorHesab_By_Ali()
        {
            // Account turnover procedure. #Childs holds the GuCode values listed under @GuCode in
            // TUA_ChildUser plus a literal equal to @NG, so vouchers whose CreatedBy is NULL,
            // folded to @NG by ISNULL, pass the creator test. #SubDetail gets an @NG row, then
            // SubDetailGroup(@GuCode) when @IsERP = 1, or the tblSubDetailGroup items of the
            // groups from fun_DetailGroup(@GuCode) otherwise. #Coding cuts each account code to
            // @LenCode characters: with @LenCode 3, code 1010203 becomes 101. The UPDATE sets
            // MainGAccId and AccName from the account whose full code is 101, so lines roll up to
            // it; with no such account, both keep their initial values.
            var text = @"ALTER PROCEDURE [dbo].[usp_MoroorAccReport]
(
    @LevelCode int,
    @FinancialYear int,
    @FDate nvarchar(10),
    @TDate nvarchar(10),
    @GuCode uniqueidentifier,
    @IsERP bit,
    @GFirstSanadID uniqueidentifier,
    @GParentId uniqueidentifier,
    @LenCode int,
    @CloseTempSanad bit = 1,
    @CloseYearSanad bit = 1
)
AS
BEGIN
    SELECT GuCode
    INTO #Childs
    FROM TUA_ChildUser
    WHERE ParentGuCode = @GuCode;
    INSERT INTO #Childs (GuCode)
    VALUES ('00000000-0000-0000-0000-000000000000');
    DECLARE @NG uniqueidentifier =
        '00000000-0000-0000-0000-000000000000';
    CREATE TABLE #SubDetail
    (
        ID int NOT NULL IDENTITY(1,1),
        GSubDetailID uniqueidentifier,
        SubDetailCode nvarchar(50),
        SubDetailName nvarchar(500),
        GDetailID uniqueidentifier
    );
    IF @IsERP = 1
    BEGIN
        INSERT INTO #SubDetail
        (
            GSubDetailID,
            SubDetailCode,
            SubDetailName,
            GDetailID
        )
        VALUES
        (
            @NG,
            '',
            '',
            @NG
        );
        INSERT INTO #SubDetail
        (
            GSubDetailID,
            SubDetailCode,
            SubDetailName,
            GDetailID
        )
        SELECT
            GSubDetailID,
            SubDetailCode,
            SubDetailName,
            GDetailID
        FROM dbo.SubDetailGroup(@GuCode);
    END
    ELSE
    BEGIN
        INSERT INTO #SubDetail
        (
            GSubDetailID,
            SubDetailCode,
            SubDetailName,
            GDetailID
        )
        VALUES
        (
            @NG,
            '',
            '',
            @NG
        );
        INSERT INTO #SubDetail
        (
            GSubDetailID,
            SubDetailCode,
            SubDetailName,
            GDetailID
        )
        SELECT
            GSubDetailID,
            SubDetailCode,
            SubDetailName,
            dtl.GDetailID
        FROM dbo.fun_DetailGroup(@GuCode) AS dtl
        INNER JOIN tblSubDetailGroup AS Sdtl
            ON dtl.GDetailID = Sdtl.GDetailID;
    END;
    SELECT DISTINCT
        GAccId,
        @NG AS MainGAccId,
        SUBSTRING(AccCode, 1, @LenCode) AS AccCode,
        CAST(N'' AS nvarchar(500)) AS AccName
    INTO #Coding
    FROM tblCoding;
    UPDATE #Coding
    SET
        AccName = T.AccName,
        MainGAccId = T.GAccID
    FROM #Coding
    INNER JOIN tblCoding AS T
        ON #Coding.AccCode = T.AccCode COLLATE Arabic_CI_AS;
    /* =====================================================
       قبلاً اینجا SELECT * FROM View_Moroor داشتیم.
       حالا فقط اطلاعات واقعاً لازم را مستقیم می‌خوانیم.
       ===================================================== */
    SELECT
        Snd.GSanadID,
        Snd.SanadDate,
        Snd.Status,
        Snd.CreatedBy,
        Snd.FinancialYear,
        Srad.GAccID,
        Sdtl4.GSubDetailID,
        Sdtl5.GSubDetailID AS GSubDetailID5,
        Sdtl6.GSubDetailID AS GSubDetailID6,
        Srad.Debit,
        Srad.Credit,
        Srad.GCurrencyTypeID,
        Srad.CurrencyPrice
    INTO #View_Moroor
    FROM dbo.tblSanad AS Snd
    INNER JOIN dbo.tblSanadrad AS Srad
        ON Snd.GSanadID = Srad.GSanadID
    LEFT OUTER JOIN dbo.tblSubDetailGroup AS Sdtl4
        ON Srad.GSubDetailID = Sdtl4.GSubDetailID
    LEFT OUTER JOIN dbo.tblSubDetailGroup AS Sdtl5
        ON Srad.GSubDetailID5 = Sdtl5.GSubDetailID
    LEFT OUTER JOIN dbo.tblSubDetailGroup AS Sdtl6
        ON Srad.GSubDetailID6 = Sdtl6.GSubDetailID
    WHERE
        Snd.FinancialYear = @FinancialYear
        AND
        ISNULL
        (
            Snd.CreatedBy,
            '00000000-0000-0000-0000-000000000000'
        )
        IN
        (
            SELECT GuCode
            FROM #Childs
        );
    SELECT
        MainGAccId AS GAccId,
        #Coding.AccCode,
        #Coding.AccName,
        Debit AS DebitBefore,
        VM.Credit AS CreditBefore,
        CAST(0 AS Decimal(18,0)) AS SumDebit,
        CAST(0 AS Decimal(18,0)) AS SumCredit,
        CASE Debit
            WHEN 0 THEN 0
            ELSE ISNULL(CurrencyPrice,0)
        END AS DebitBefore_Arzi,
        CASE VM.Credit
            WHEN 0 THEN 0
            ELSE ISNULL(CurrencyPrice,0)
        END AS CreditBefore_Arzi,
        CAST(0 AS Decimal(18,0)) AS SumDebit_Arzi,
        CAST(0 AS Decimal(18,0)) AS SumCredit_Arzi
    INTO #SND
    FROM #View_Moroor AS VM
    INNER JOIN #Coding
        ON VM.GAccID = #Coding.GAccID
    WHERE
        (
            VM.SanadDate < @FDate
            OR VM.GSanadID = @GFirstSanadID
        )
        AND
        (
            VM.FinancialYear = @FinancialYear
            AND VM.Status <> 9
        )
        AND
        (
            ISNULL(GSubDetailID,@NG) = @NG
            OR
            ISNULL(GSubDetailID,@NG)
                IN
                (
                    SELECT GSubDetailID
                    FROM #SubDetail
                )
        )
        AND
        (
            ISNULL(GSubDetailID5,@NG) = @NG
            OR
            ISNULL(GSubDetailID5,@NG)
                IN
                (
                    SELECT GSubDetailID
                    FROM #SubDetail
                )
        )
        AND
        (
            ISNULL(GSubDetailID6,@NG) = @NG
            OR
            ISNULL(GSubDetailID6,@NG)
                IN
                (
                    SELECT GSubDetailID
                    FROM #SubDetail
                )
        );
    INSERT INTO #SND
    (
        GAccId,
        AccCode,
        AccName,
        DebitBefore,
        CreditBefore,
        SumDebit,
        SumCredit,
        DebitBefore_Arzi,
        CreditBefore_Arzi,
        SumDebit_Arzi,
        SumCredit_Arzi
    )
    SELECT
        MainGAccId,
        #Coding.AccCode,
        #Coding.AccName,
        0,
        0,
        Debit,
        VM.Credit,
        0,
        0,
        CASE Debit
            WHEN 0 THEN 0
            ELSE ISNULL(CurrencyPrice,0)
        END,
        CASE VM.Credit
            WHEN 0 THEN 0
            ELSE ISNULL(CurrencyPrice,0)
        END
    FROM #View_Moroor AS VM
    INNER JOIN #Coding
        ON VM.GAccID = #Coding.GAccID
    WHERE
        VM.SanadDate BETWEEN @FDate AND @TDate
        AND (@CloseTempSanad = 1 OR VM.GSanadID NOT IN (SELECT GCloseTempSanadID FROM tblGlobalValue WHERE GCloseTempSanadID IS NOT NULL))
        AND (@CloseYearSanad = 1 OR VM.GSanadID NOT IN (SELECT GCloseYearSanadID FROM tblGlobalValue WHERE GCloseYearSanadID IS NOT NULL))
        AND
        (
            VM.FinancialYear = @FinancialYear
            AND VM.Status <> 9
        )
        AND VM.GSanadID <> @GFirstSanadID
        AND
        (
            ISNULL(GSubDetailID,@NG) = @NG
            OR
            ISNULL(GSubDetailID,@NG)
                IN
                (
                    SELECT GSubDetailID
                    FROM #SubDetail
                )
        )
        AND
        (
            ISNULL(GSubDetailID5,@NG) = @NG
            OR
            ISNULL(GSubDetailID5,@NG)
                IN
                (
                    SELECT GSubDetailID
                    FROM #SubDetail
                )
        )
        AND
        (
            ISNULL(GSubDetailID6,@NG) = @NG
            OR
            ISNULL(GSubDetailID6,@NG)
                IN
                (
                    SELECT GSubDetailID
                    FROM #SubDetail
                )
        );
    SELECT
        GAccId,
        AccCode,
        AccName,
        SUM(DebitBefore) AS DebitBefore,
        SUM(CreditBefore) AS CreditBefore,
        SUM(SumDebit) AS SumDebit,
        SUM(SumCredit) AS SumCredit,
        SUM(DebitBefore_Arzi) AS DebitBefore_Arzi,
        SUM(CreditBefore_Arzi) AS CreditBefore_Arzi,
        SUM(SumDebit_Arzi) AS SumDebit_Arzi,
        SUM(SumCredit_Arzi) AS SumCredit_Arzi
    FROM #SND
    WHERE
        @GParentId IS NULL
        OR
        GAccId IN
        (
            SELECT ISNULL(GAccId,@NG)
            FROM tblCoding
            WHERE GParentID = @GParentId
        )
    GROUP BY
        GAccId,
        AccCode,
        AccName
    ORDER BY CAST(AccCode AS int);
    DROP TABLE #SubDetail;
    DROP TABLE #SND;
    DROP TABLE #Coding;
    DROP TABLE #View_Moroor;
END";
            // Rows of the financial year from permitted creators go to #View_Moroor. A sub-detail
            // id with no match in tblSubDetailGroup comes out NULL from the left joins and passes
            // the three sub-detail filters as @NG. The before columns take rows dated before
            // @FDate plus voucher @GFirstSanadID. The Sum columns take rows from @FDate to @TDate
            // inclusive, compared as nvarchar strings, minus that voucher so it counts once. For
            // each closing flag passed as 0, they also drop the voucher ids stored in that
            // tblGlobalValue column. Status 9 rows are dropped from both. One summed row per
            // MainGAccId comes back, limited to children of @GParentId when set, ordered by
            // AccCode cast to int.
            this.ExecuteCommand(text);
            // Breakdown procedure for one item @GAccId, chosen by @MainLevelCode. Value 1 takes
            // the accounts two levels below it in tblCoding, 2 its direct children, and 3 the
            // account itself. Values 4, 5 and 6 take every account with a posting row whose
            // GSubDetailID, GSubDetailID5 or GSubDetailID6 equals @GAccId, and 7 every account
            // posted in currency @GAccId. Any other value leaves #Coding empty, so the result is
            // empty. #Coding is built with CREATE TABLE, so its AccCode takes tempdb's default
            // collation. The prefix UPDATE therefore compares codes under COLLATE Arabic_CI_AS,
            // which avoids a collation conflict with tblCoding.
            text = @"ALTER PROCEDURE [dbo].[usp_MoroorRizAcc]
(
    @GAccId uniqueidentifier,
    @MainLevelCode int,
    @FinancialYear int,
    @FDate nvarchar(10),
    @TDate nvarchar(10),
    @GuCode uniqueidentifier,
    @IsERP bit,
    @GFirstSanadID uniqueidentifier,
    @LenCode int,
    @CloseTempSanad bit = 1,
    @CloseYearSanad bit = 1
)
AS
BEGIN
    SELECT GuCode
    INTO #Childs
    FROM TUA_ChildUser
    WHERE ParentGuCode = @GuCode;
    INSERT INTO #Childs (GuCode)
    VALUES ('00000000-0000-0000-0000-000000000000');
    DECLARE @NG uniqueidentifier =
        '00000000-0000-0000-0000-000000000000';
    CREATE TABLE #SubDetail
    (
        ID int NOT NULL IDENTITY(1,1),
        GSubDetailID uniqueidentifier,
        SubDetailCode nvarchar(50),
        SubDetailName nvarchar(500),
        GDetailID uniqueidentifier
    );
    IF @IsERP = 1
    BEGIN
        INSERT INTO #SubDetail
        (
            GSubDetailID,
            SubDetailCode,
            SubDetailName,
            GDetailID
        )
        VALUES
        (
            @NG,
            '',
            '',
            @NG
        );
        INSERT INTO #SubDetail
        (
            GSubDetailID,
            SubDetailCode,
            SubDetailName,
            GDetailID
        )
        SELECT
            GSubDetailID,
            SubDetailCode,
            SubDetailName,
            GDetailID
        FROM dbo.SubDetailGroup(@GuCode);
    END
    ELSE
    BEGIN
        INSERT INTO #SubDetail
        (
            GSubDetailID,
            SubDetailCode,
            SubDetailName,
            GDetailID
        )
        VALUES
        (
            @NG,
            '',
            '',
            @NG
        );
        INSERT INTO #SubDetail
        (
            GSubDetailID,
            SubDetailCode,
            SubDetailName,
            GDetailID
        )
        SELECT
            GSubDetailID,
            SubDetailCode,
            SubDetailName,
            dtl.GDetailID
        FROM dbo.fun_DetailGroup(@GuCode) AS dtl
        INNER JOIN tblSubDetailGroup AS Sdtl
            ON dtl.GDetailID = Sdtl.GDetailID;
    END;
    CREATE TABLE #Coding
    (
        GAccId uniqueidentifier,
        MainGAccId uniqueidentifier,
        AccCode nvarchar(20),
        AccName nvarchar(500)
    );
    IF @MainLevelCode = 1
    BEGIN
        INSERT INTO #Coding (GAccId,AccCode)
        SELECT DISTINCT
            GAccId,
            SUBSTRING(AccCode,1,@LenCode)
        FROM tblCoding
        WHERE GParentID IN
        (
            SELECT GAccID
            FROM tblCoding
            WHERE GParentID = @GAccId
        );
    END
    ELSE IF @MainLevelCode = 2
    BEGIN
        INSERT INTO #Coding (GAccId,AccCode)
        SELECT DISTINCT
            GAccId,
            SUBSTRING(AccCode,1,@LenCode)
        FROM tblCoding
        WHERE GParentID = @GAccId;
    END
    ELSE IF @MainLevelCode = 3
    BEGIN
        INSERT INTO #Coding (GAccId,AccCode)
        SELECT DISTINCT
            GAccId,
            SUBSTRING(AccCode,1,@LenCode)
        FROM tblCoding
        WHERE GAccID = @GAccId;
    END
    ELSE IF @MainLevelCode = 4
    BEGIN
        INSERT INTO #Coding (GAccId,AccCode)
        SELECT DISTINCT
            tblCoding.GAccID,
            SUBSTRING(AccCode,1,@LenCode)
        FROM tblSanadrad
        INNER JOIN tblCoding
            ON tblSanadrad.GAccID = tblCoding.GAccID
        WHERE ISNULL(GSubDetailID,@NG) = @GAccId;
    END
    ELSE IF @MainLevelCode = 5
    BEGIN
        INSERT INTO #Coding (GAccId,AccCode)
        SELECT DISTINCT
            tblCoding.GAccID,
            SUBSTRING(AccCode,1,@LenCode)
        FROM tblSanadrad
        INNER JOIN tblCoding
            ON tblSanadrad.GAccID = tblCoding.GAccID
        WHERE ISNULL(GSubDetailID5,@NG) = @GAccId;
    END
    ELSE IF @MainLevelCode = 6
    BEGIN
        INSERT INTO #Coding (GAccId,AccCode)
        SELECT DISTINCT
            tblCoding.GAccID,
            SUBSTRING(AccCode,1,@LenCode)
        FROM tblSanadrad
        INNER JOIN tblCoding
            ON tblSanadrad.GAccID = tblCoding.GAccID
        WHERE ISNULL(GSubDetailID6,@NG) = @GAccId;
    END
    ELSE IF @MainLevelCode = 7
    BEGIN
        INSERT INTO #Coding (GAccId,AccCode)
        SELECT DISTINCT
            tblCoding.GAccID,
            SUBSTRING(AccCode,1,@LenCode)
        FROM tblSanadrad
        INNER JOIN tblCoding
            ON tblSanadrad.GAccID = tblCoding.GAccID
        WHERE ISNULL(GCurrencyTypeID,@NG) = @GAccId;
    END;
    UPDATE #Coding
    SET
        AccName = T.AccName,
        MainGAccId = T.GAccID
    FROM #Coding
    INNER JOIN tblCoding AS T
        ON #Coding.AccCode = T.AccCode COLLATE Arabic_CI_AS;
    /* به جای View_Moroor فقط اطلاعات لازم */
    SELECT
        Snd.GSanadID,
        Snd.SanadDate,
        Snd.Status,
        Snd.CreatedBy,
        Snd.FinancialYear,
        Srad.GAccID,
        Sdtl4.GSubDetailID,
        Sdtl5.GSubDetailID AS GSubDetailID5,
        Sdtl6.GSubDetailID AS GSubDetailID6,
        Srad.Debit,
        Srad.Credit,
        Srad.GCurrencyTypeID,
        Srad.CurrencyPrice
    INTO #View_Moroor
    FROM dbo.tblSanad AS Snd
    INNER JOIN dbo.tblSanadrad AS Srad
        ON Snd.GSanadID = Srad.GSanadID
    LEFT OUTER JOIN dbo.tblSubDetailGroup AS Sdtl4
        ON Srad.GSubDetailID = Sdtl4.GSubDetailID
    LEFT OUTER JOIN dbo.tblSubDetailGroup AS Sdtl5
        ON Srad.GSubDetailID5 = Sdtl5.GSubDetailID
    LEFT OUTER JOIN dbo.tblSubDetailGroup AS Sdtl6
        ON Srad.GSubDetailID6 = Sdtl6.GSubDetailID
    WHERE
        Snd.FinancialYear = @FinancialYear
        AND
        ISNULL
        (
            Snd.CreatedBy,
            '00000000-0000-0000-0000-000000000000'
        )
        IN
        (
            SELECT GuCode
            FROM #Childs
        );
    SELECT
        MainGAccId AS GAccId,
        #Coding.AccCode,
        #Coding.AccName,
        Debit AS DebitBefore,
        VM.Credit AS CreditBefore,
        CAST(0 AS Decimal(18,0)) AS SumDebit,
        CAST(0 AS Decimal(18,0)) AS SumCredit,
        CASE Debit
            WHEN 0 THEN 0
            ELSE ISNULL(CurrencyPrice,0)
        END AS DebitBefore_Arzi,
        CASE VM.Credit
            WHEN 0 THEN 0
            ELSE ISNULL(CurrencyPrice,0)
        END AS CreditBefore_Arzi,
        CAST(0 AS Decimal(18,0)) AS SumDebit_Arzi,
        CAST(0 AS Decimal(18,0)) AS SumCredit_Arzi
    INTO #SND
    FROM #View_Moroor AS VM
    INNER JOIN #Coding
        ON VM.GAccID = #Coding.GAccID
    WHERE
        (
            @MainLevelCode < 4
            OR
            (
                GSubDetailID = @GAccId
                AND @MainLevelCode = 4
            )
            OR
            (
                GSubDetailID5 = @GAccId
                AND @MainLevelCode = 5
            )
            OR
            (
                GSubDetailID6 = @GAccId
                AND @MainLevelCode = 6
            )
            OR
            (
                ISNULL(GCurrencyTypeID,@NG) = @GAccId
                AND @MainLevelCode = 7
            )
        )
        AND
        (
            VM.SanadDate < @FDate
            OR VM.GSanadID = @GFirstSanadID
        )
        AND
        (
            VM.FinancialYear = @FinancialYear
            AND VM.Status <> 9
        )
        AND
        (
            ISNULL(GSubDetailID,@NG) = @NG
            OR
            ISNULL(GSubDetailID,@NG)
                IN
                (
                    SELECT GSubDetailID
                    FROM #SubDetail
                )
        )
        AND
        (
            ISNULL(GSubDetailID5,@NG) = @NG
            OR
            ISNULL(GSubDetailID5,@NG)
                IN
                (
                    SELECT GSubDetailID
                    FROM #SubDetail
                )
        )
        AND
        (
            ISNULL(GSubDetailID6,@NG) = @NG
            OR
            ISNULL(GSubDetailID6,@NG)
                IN
                (
                    SELECT GSubDetailID
                    FROM #SubDetail
                )
        );
    INSERT INTO #SND
    (
        GAccId,
        AccCode,
        AccName,
        DebitBefore,
        CreditBefore,
        SumDebit,
        SumCredit,
        DebitBefore_Arzi,
        CreditBefore_Arzi,
        SumDebit_Arzi,
        SumCredit_Arzi
    )
    SELECT
        MainGAccId,
        #Coding.AccCode,
        #Coding.AccName,
        0,
        0,
        Debit,
        VM.Credit,
        0,
        0,
        CASE Debit
            WHEN 0 THEN 0
            ELSE ISNULL(CurrencyPrice,0)
        END,
        CASE VM.Credit
            WHEN 0 THEN 0
            ELSE ISNULL(CurrencyPrice,0)
        END
    FROM #View_Moroor AS VM
    INNER JOIN #Coding
        ON VM.GAccID = #Coding.GAccID
    WHERE
        (
            @MainLevelCode < 4
            OR
            (
                GSubDetailID = @GAccId
                AND @MainLevelCode = 4
            )
            OR
            (
                GSubDetailID5 = @GAccId
                AND @MainLevelCode = 5
            )
            OR
            (
                GSubDetailID6 = @GAccId
                AND @MainLevelCode = 6
            )
            OR
            (
                ISNULL(GCurrencyTypeID,@NG) = @GAccId
                AND @MainLevelCode = 7
            )
        )
        AND VM.SanadDate BETWEEN @FDate AND @TDate
        AND (@CloseTempSanad = 1 OR VM.GSanadID NOT IN (SELECT GCloseTempSanadID FROM tblGlobalValue WHERE GCloseTempSanadID IS NOT NULL))
        AND (@CloseYearSanad = 1 OR VM.GSanadID NOT IN (SELECT GCloseYearSanadID FROM tblGlobalValue WHERE GCloseYearSanadID IS NOT NULL))
        AND
        (
            VM.FinancialYear = @FinancialYear
            AND VM.Status <> 9
        )
        AND VM.GSanadID <> @GFirstSanadID
        AND
        (
            ISNULL(GSubDetailID,@NG) = @NG
            OR
            ISNULL(GSubDetailID,@NG)
                IN
                (
                    SELECT GSubDetailID
                    FROM #SubDetail
                )
        )
        AND
        (
            ISNULL(GSubDetailID5,@NG) = @NG
            OR
            ISNULL(GSubDetailID5,@NG)
                IN
                (
                    SELECT GSubDetailID
                    FROM #SubDetail
                )
        )
        AND
        (
            ISNULL(GSubDetailID6,@NG) = @NG
            OR
            ISNULL(GSubDetailID6,@NG)
                IN
                (
                    SELECT GSubDetailID
                    FROM #SubDetail
                )
        );
    SELECT
        GAccId,
        AccCode,
        AccName,
        SUM(DebitBefore) AS DebitBefore,
        SUM(CreditBefore) AS CreditBefore,
        SUM(SumDebit) AS SumDebit,
        SUM(SumCredit) AS SumCredit,
        SUM(DebitBefore_Arzi) AS DebitBefore_Arzi,
        SUM(CreditBefore_Arzi) AS CreditBefore_Arzi,
        SUM(SumDebit_Arzi) AS SumDebit_Arzi,
        SUM(SumCredit_Arzi) AS SumCredit_Arzi
    FROM #SND
    GROUP BY
        GAccId,
        AccCode,
        AccName
    ORDER BY CAST(AccCode AS bigint);
    DROP TABLE #SubDetail;
    DROP TABLE #SND;
    DROP TABLE #Coding;
    DROP TABLE #View_Moroor;
END";
            // In T-SQL, ALTER PROCEDURE must open its batch, and its body runs to the end of the
            // batch, so each procedure is sent in a call of its own. In the procedure just sent,
            // levels 4 to 7 filter twice. #Coding holds the accounts that have any matching
            // posting, and the row filters again require the matching column to equal @GAccId, so
            // that account's other postings are not summed into the line. Levels 1 to 3 rely on
            // #Coding alone. There is no parent filter, and lines are ordered by AccCode cast to
            // bigint, so every code prefix must convert to a number.
            this.ExecuteCommand(text);
            // Adds an index on tblSanadrad keyed by GSanadID. Its included columns are exactly the
            // row columns that the direct #View_Moroor builds copy: GAccID, the three sub-detail
            // ids, GCurrencyTypeID, Debit, Credit and CurrencyPrice. With that key and those
            // includes, the join from tblSanad on GSanadID can be answered from the index without
            // reading the base rows. The check looks only for the name in sys.indexes on
            // dbo.tblSanadrad, so an existing index of that name with other columns is left
            // untouched.
            text = @"IF NOT EXISTS
(
    SELECT 1
    FROM sys.indexes
    WHERE object_id = OBJECT_ID(N'dbo.tblSanadrad')
      AND name = N'IX_tblSanadrad_GSanadID_Moroor'
)
BEGIN
    PRINT N'Creating IX_tblSanadrad_GSanadID_Moroor ...';
    CREATE NONCLUSTERED INDEX [IX_tblSanadrad_GSanadID_Moroor]
    ON [dbo].[tblSanadrad]
    (
        [GSanadID] ASC
    )
    INCLUDE
    (
        [GAccID],
        [GSubDetailID],
        [GSubDetailID5],
        [GSubDetailID6],
        [GCurrencyTypeID],
        [Debit],
        [Credit],
        [CurrencyPrice]
    )
    WITH
    (
        PAD_INDEX = OFF,
        STATISTICS_NORECOMPUTE = OFF,
        SORT_IN_TEMPDB = OFF,
        IGNORE_DUP_KEY = OFF,
        DROP_EXISTING = OFF,
        ONLINE = OFF,
        ALLOW_ROW_LOCKS = ON,
        ALLOW_PAGE_LOCKS = ON
    )
    ON [PRIMARY];
    PRINT N'Index created successfully.';
END
ELSE
BEGIN
    PRINT N'Index IX_tblSanadrad_GSanadID_Moroor already exists. Nothing changed.';
END";
            // With ONLINE = OFF, the build holds a shared lock on tblSanadrad that blocks inserts,
            // updates and deletes until it finishes. When the index already exists, the batch only
            // prints. PRINT output travels as an informational message, so the batch returns no
            // rows either way.
            this.ExecuteCommand(text);
            // Sub-ledger turnover procedure. It builds #SubDetail as the account report does and
            // uses those items as report lines. #Coding keeps each distinct sub-detail id, code
            // and name of group @GDetailId, or all of them, including the @NG row, when @GDetailId
            // is NULL. #SND is filled inside branches, so it is created up front with explicit
            // decimal(18,0) columns rather than by SELECT INTO. #View_Moroor here also inner-joins
            // tblCoding, so rows whose GAccID has no account in tblCoding never count. @LevelCode
            // 4, 5 or 6 picks which sub-detail column is matched against #Coding.
            text = @"ALTER PROCEDURE [dbo].[usp_MoroorTafzilReport]
(
	@LevelCode int,
	@FinancialYear int,
	@FDate nvarchar(10),
	@TDate nvarchar(10),
	@GuCode uniqueidentifier,
	@IsERP bit,
	@GFirstSanadID uniqueidentifier,
	@LenCode int,
    @GDetailId uniqueidentifier,
    @CloseTempSanad bit = 1,
    @CloseYearSanad bit = 1
)
AS
BEGIN
	SELECT GuCode INTO #Childs FROM TUA_ChildUser WHERE ParentGuCode = @GuCode
	INSERT INTO #Childs (GuCode) VALUES ('00000000-0000-0000-0000-000000000000')
	DECLARE @NG uniqueidentifier = '00000000-0000-0000-0000-000000000000'
	CREATE TABLE #SubDetail (ID int NOT NULL IDENTITY(1, 1), GSubDetailID uniqueidentifier, SubDetailCode nvarchar(50), SubDetailName nvarchar(500), GDetailID uniqueidentifier)
	IF @IsERP = 1
	BEGIN
		INSERT INTO #SubDetail (GSubDetailID, SubDetailCode, SubDetailName, GDetailID) VALUES (@NG, '', '', @NG)
		INSERT INTO #SubDetail (GSubDetailID, SubDetailCode, SubDetailName, GDetailID) SELECT GSubDetailID, SubDetailCode, SubDetailName, GDetailID FROM dbo.SubDetailGroup(@GuCode)
	END
	ELSE
	BEGIN
		INSERT INTO #SubDetail (GSubDetailID, SubDetailCode, SubDetailName, GDetailID) VALUES (@NG, '', '', @NG)
		INSERT INTO #SubDetail (GSubDetailID, SubDetailCode, SubDetailName, GDetailID) SELECT GSubDetailID, SubDetailCode, SubDetailName, dtl.GDetailID FROM dbo.fun_DetailGroup(@GuCode) AS dtl INNER JOIN tblSubDetailGroup AS Sdtl ON dtl.GDetailID = Sdtl.GDetailID
	END
	SELECT DISTINCT GSubDetailID AS GAccId, SubDetailCode AS AccCode, SubDetailName AS AccName INTO #Coding FROM #SubDetail WHERE GDetailID = @GDetailID OR @GDetailID IS NULL
	CREATE TABLE #SND (GAccId uniqueidentifier, AccCode nvarchar(100), AccName nvarchar(500), DebitBefore decimal(18, 0), CreditBefore decimal(18, 0), SumDebit decimal(18, 0),
						SumCredit decimal(18, 0), DebitBefore_Arzi decimal(18, 0), CreditBefore_Arzi decimal(18, 0), SumDebit_Arzi decimal(18, 0), SumCredit_Arzi decimal(18, 0))
	SELECT
        Snd.GSanadID,
        Snd.SanadDate,
        Snd.Status,
        Snd.CreatedBy,
        Snd.FinancialYear,
        Srad.GAccID,
        Sdtl4.GSubDetailID,
        Sdtl5.GSubDetailID AS GSubDetailID5,
        Sdtl6.GSubDetailID AS GSubDetailID6,
        Srad.Debit,
        Srad.Credit,
        Srad.GCurrencyTypeID,
        Srad.CurrencyPrice
    INTO #View_Moroor
    FROM dbo.tblSanad AS Snd
    INNER JOIN dbo.tblSanadrad AS Srad
        ON Snd.GSanadID = Srad.GSanadID
    INNER JOIN dbo.tblCoding AS Acc
        ON Acc.GAccID = Srad.GAccID
    LEFT OUTER JOIN dbo.tblSubDetailGroup AS Sdtl4
        ON Srad.GSubDetailID = Sdtl4.GSubDetailID
    LEFT OUTER JOIN dbo.tblSubDetailGroup AS Sdtl5
        ON Srad.GSubDetailID5 = Sdtl5.GSubDetailID
    LEFT OUTER JOIN dbo.tblSubDetailGroup AS Sdtl6
        ON Srad.GSubDetailID6 = Sdtl6.GSubDetailID
    WHERE Snd.FinancialYear = @FinancialYear
      AND ISNULL(Snd.CreatedBy, '00000000-0000-0000-0000-000000000000')
          IN (SELECT GuCode FROM #Childs)
	IF @LevelCode = 4
	BEGIN
		INSERT INTO #SND (GAccId, AccCode, AccName, DebitBefore, CreditBefore, SumDebit, SumCredit, DebitBefore_Arzi, CreditBefore_Arzi, SumDebit_Arzi, SumCredit_Arzi)
		SELECT #Coding.GAccID, #Coding.AccCode, #Coding.AccName, Debit AS DebitBefore, VM.Credit AS CreditBefore, 0 AS SumDebit, 0 AS SumCredit,
				CASE Debit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS DebitBefore_Arzi, CASE VM.Credit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS CreditBefore_Arzi,
				0 AS SumDebit_Arzi, 0 AS SumCredit_Arzi
		FROM #View_Moroor AS VM INNER JOIN #Coding ON VM.GSubDetailID = #Coding.GAccID
		WHERE (VM.SanadDate < @FDate OR VM.GSanadID = @GFirstSanadID) AND (VM.FinancialYear = @FinancialYear AND VM.Status <> 9)
				AND (ISNULL(GSubDetailID , @NG) = @NG OR ISNULL(GSubDetailID , @NG) IN (SELECT GSubDetailID FROM #SubDetail))
				AND (ISNULL(GSubDetailID5, @NG) = @NG OR ISNULL(GSubDetailID5, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
				AND (ISNULL(GSubDetailID6, @NG) = @NG OR ISNULL(GSubDetailID6, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
		INSERT INTO #SND (GAccId, AccCode, AccName, DebitBefore, CreditBefore, SumDebit, SumCredit, DebitBefore_Arzi, CreditBefore_Arzi, SumDebit_Arzi, SumCredit_Arzi)
		SELECT #Coding.GAccID, #Coding.AccCode, #Coding.AccName, 0, 0, Debit, VM.Credit, 0, 0, CASE Debit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS SumDebit_Arzi,
			   CASE VM.Credit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS SumCredit_Arzi
		FROM #View_Moroor AS VM INNER JOIN #Coding ON VM.GSubDetailID = #Coding.GAccID
		WHERE (VM.SanadDate BETWEEN @FDate AND @TDate
        AND (@CloseTempSanad = 1 OR VM.GSanadID NOT IN (SELECT GCloseTempSanadID FROM tblGlobalValue WHERE GCloseTempSanadID IS NOT NULL))
        AND (@CloseYearSanad = 1 OR VM.GSanadID NOT IN (SELECT GCloseYearSanadID FROM tblGlobalValue WHERE GCloseYearSanadID IS NOT NULL))) AND (VM.FinancialYear = @FinancialYear AND VM.Status <> 9) AND VM.GSanadID <> @GFirstSanadID
				AND (ISNULL(GSubDetailID , @NG) = @NG OR ISNULL(GSubDetailID , @NG) IN (SELECT GSubDetailID FROM #SubDetail))
				AND (ISNULL(GSubDetailID5, @NG) = @NG OR ISNULL(GSubDetailID5, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
				AND (ISNULL(GSubDetailID6, @NG) = @NG OR ISNULL(GSubDetailID6, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
	END
	ELSE IF @LevelCode = 5
	BEGIN
		INSERT INTO #SND (GAccId, AccCode, AccName, DebitBefore, CreditBefore, SumDebit, SumCredit, DebitBefore_Arzi, CreditBefore_Arzi, SumDebit_Arzi, SumCredit_Arzi)
		SELECT #Coding.GAccID, #Coding.AccCode, #Coding.AccName, Debit AS DebitBefore, VM.Credit AS CreditBefore, 0 AS SumDebit, 0 AS SumCredit,
				CASE Debit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS DebitBefore_Arzi, CASE VM.Credit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS CreditBefore_Arzi,
				0 AS SumDebit_Arzi, 0 AS SumCredit_Arzi
		FROM #View_Moroor AS VM INNER JOIN #Coding ON VM.GSubDetailID5 = #Coding.GAccID
		WHERE (VM.SanadDate < @FDate OR VM.GSanadID = @GFirstSanadID) AND (VM.FinancialYear = @FinancialYear AND VM.Status <> 9)
				AND (ISNULL(GSubDetailID , @NG) = @NG OR ISNULL(GSubDetailID , @NG) IN (SELECT GSubDetailID FROM #SubDetail))
				AND (ISNULL(GSubDetailID5, @NG) = @NG OR ISNULL(GSubDetailID5, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
				AND (ISNULL(GSubDetailID6, @NG) = @NG OR ISNULL(GSubDetailID6, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
		INSERT INTO #SND (GAccId, AccCode, AccName, DebitBefore, CreditBefore, SumDebit, SumCredit, DebitBefore_Arzi, CreditBefore_Arzi, SumDebit_Arzi, SumCredit_Arzi)
		SELECT #Coding.GAccID, #Coding.AccCode, #Coding.AccName, 0, 0, Debit, VM.Credit, 0, 0, CASE Debit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS SumDebit_Arzi,
			   CASE VM.Credit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS SumCredit_Arzi
		FROM #View_Moroor AS VM INNER JOIN #Coding ON VM.GSubDetailID5 = #Coding.GAccID
		WHERE (VM.SanadDate BETWEEN @FDate AND @TDate
        AND (@CloseTempSanad = 1 OR VM.GSanadID NOT IN (SELECT GCloseTempSanadID FROM tblGlobalValue WHERE GCloseTempSanadID IS NOT NULL))
        AND (@CloseYearSanad = 1 OR VM.GSanadID NOT IN (SELECT GCloseYearSanadID FROM tblGlobalValue WHERE GCloseYearSanadID IS NOT NULL))) AND (VM.FinancialYear = @FinancialYear AND VM.Status <> 9) AND VM.GSanadID <> @GFirstSanadID
				AND (ISNULL(GSubDetailID , @NG) = @NG OR ISNULL(GSubDetailID , @NG) IN (SELECT GSubDetailID FROM #SubDetail))
				AND (ISNULL(GSubDetailID5, @NG) = @NG OR ISNULL(GSubDetailID5, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
				AND (ISNULL(GSubDetailID6, @NG) = @NG OR ISNULL(GSubDetailID6, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
	END
	ELSE IF @LevelCode = 6
	BEGIN
		INSERT INTO #SND (GAccId, AccCode, AccName, DebitBefore, CreditBefore, SumDebit, SumCredit, DebitBefore_Arzi, CreditBefore_Arzi, SumDebit_Arzi, SumCredit_Arzi)
		SELECT #Coding.GAccID, #Coding.AccCode, #Coding.AccName, Debit AS DebitBefore, VM.Credit AS CreditBefore, 0 AS SumDebit, 0 AS SumCredit,
				CASE Debit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS DebitBefore_Arzi, CASE VM.Credit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS CreditBefore_Arzi,
				0 AS SumDebit_Arzi, 0 AS SumCredit_Arzi
		FROM #View_Moroor AS VM INNER JOIN #Coding ON VM.GSubDetailID6 = #Coding.GAccID
		WHERE (VM.SanadDate < @FDate OR VM.GSanadID = @GFirstSanadID) AND (VM.FinancialYear = @FinancialYear AND VM.Status <> 9)
				AND (ISNULL(GSubDetailID , @NG) = @NG OR ISNULL(GSubDetailID , @NG) IN (SELECT GSubDetailID FROM #SubDetail))
				AND (ISNULL(GSubDetailID5, @NG) = @NG OR ISNULL(GSubDetailID5, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
				AND (ISNULL(GSubDetailID6, @NG) = @NG OR ISNULL(GSubDetailID6, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
		INSERT INTO #SND (GAccId, AccCode, AccName, DebitBefore, CreditBefore, SumDebit, SumCredit, DebitBefore_Arzi, CreditBefore_Arzi, SumDebit_Arzi, SumCredit_Arzi)
		SELECT #Coding.GAccID, #Coding.AccCode, #Coding.AccName, 0, 0, Debit, VM.Credit, 0, 0, CASE Debit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS SumDebit_Arzi,
			   CASE VM.Credit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS SumCredit_Arzi
		FROM #View_Moroor AS VM INNER JOIN #Coding ON VM.GSubDetailID6 = #Coding.GAccID
		WHERE (VM.SanadDate BETWEEN @FDate AND @TDate
        AND (@CloseTempSanad = 1 OR VM.GSanadID NOT IN (SELECT GCloseTempSanadID FROM tblGlobalValue WHERE GCloseTempSanadID IS NOT NULL))
        AND (@CloseYearSanad = 1 OR VM.GSanadID NOT IN (SELECT GCloseYearSanadID FROM tblGlobalValue WHERE GCloseYearSanadID IS NOT NULL))) AND (VM.FinancialYear = @FinancialYear AND VM.Status <> 9) AND VM.GSanadID <> @GFirstSanadID
				AND (ISNULL(GSubDetailID , @NG) = @NG OR ISNULL(GSubDetailID , @NG) IN (SELECT GSubDetailID FROM #SubDetail))
				AND (ISNULL(GSubDetailID5, @NG) = @NG OR ISNULL(GSubDetailID5, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
				AND (ISNULL(GSubDetailID6, @NG) = @NG OR ISNULL(GSubDetailID6, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
	END
	SELECT GAccId, AccCode, AccName, SUM(DebitBefore) AS DebitBefore, SUM(CreditBefore) AS CreditBefore, SUM(SumDebit) AS SumDebit, SUM(SumCredit) AS SumCredit,
		SUM(DebitBefore_Arzi) AS DebitBefore_Arzi, SUM(CreditBefore_Arzi) AS CreditBefore_Arzi, SUM(SumDebit_Arzi) AS SumDebit_Arzi, SUM(SumCredit_Arzi) AS SumCredit_Arzi
	FROM #SND
	GROUP BY GAccId, AccCode, AccName
    ORDER BY AccCode
	DROP TABLE #SubDetail
	DROP TABLE #SND
	DROP TABLE #Coding
	DROP TABLE #View_Moroor
END";
            // In the procedure just sent, a @LevelCode other than 4, 5 or 6 runs no branch and
            // returns nothing. The closing-voucher NOT IN lists filter out NULLs, because a single
            // NULL in a NOT IN list makes the test unknown for every row and would empty the Sum
            // columns. Closing vouchers are only ever removed from the Sum columns; rows before
            // @FDate keep them whatever the flags say. With @GFirstSanadID NULL, GSanadID <>
            // @GFirstSanadID is never true and no row reaches the Sum columns. Lines are ordered
            // by AccCode as text, so code 10 sorts before 9.
            this.ExecuteCommand(text);
            // Sub-ledger breakdown of one item @GAccId, listing sub-detail items rather than
            // accounts. @LevelCode picks the column: 4 reads GSubDetailID, 5 reads GSubDetailID5,
            // and any other value reads GSubDetailID6 in the CASE. The WHERE admits rows only for
            // 4, 5 or 6, so 7 yields nothing. @MainLevelCode 1 to 3 fill #MainCoding with the
            // accounts two levels down, one level down, or @GAccId itself, and collect the ids
            // posted against them. Values 4 to 7 collect ids from rows whose sub-detail column or
            // currency equals @GAccId. The DELETE then drops NULL and @NG ids.
            text = @"ALTER PROCEDURE [dbo].[usp_MoroorRizTafzil]
(
	@GAccId uniqueidentifier,
	@MainLevelCode int,
	@LevelCode int,
	@FinancialYear int,
	@FDate nvarchar(10),
	@TDate nvarchar(10),
	@GuCode uniqueidentifier,
	@IsERP bit,
	@GFirstSanadID uniqueidentifier,
    @CloseTempSanad bit = 1,
    @CloseYearSanad bit = 1
)
AS
BEGIN
	SELECT GuCode INTO #Childs FROM TUA_ChildUser WHERE ParentGuCode = @GuCode
	INSERT INTO #Childs (GuCode) VALUES ('00000000-0000-0000-0000-000000000000')
	DECLARE @NG uniqueidentifier = '00000000-0000-0000-0000-000000000000'
	CREATE TABLE #SubDetail (ID int NOT NULL IDENTITY(1, 1), GSubDetailID uniqueidentifier, SubDetailCode nvarchar(50), SubDetailName nvarchar(500), GDetailID uniqueidentifier)
	IF @IsERP = 1
	BEGIN
		INSERT INTO #SubDetail (GSubDetailID, SubDetailCode, SubDetailName, GDetailID) VALUES (@NG, '', '', @NG)
		INSERT INTO #SubDetail (GSubDetailID, SubDetailCode, SubDetailName, GDetailID) SELECT GSubDetailID, SubDetailCode, SubDetailName, GDetailID FROM dbo.SubDetailGroup(@GuCode)
	END
	ELSE
	BEGIN
		INSERT INTO #SubDetail (GSubDetailID, SubDetailCode, SubDetailName, GDetailID) VALUES (@NG, '', '', @NG)
		INSERT INTO #SubDetail (GSubDetailID, SubDetailCode, SubDetailName, GDetailID) SELECT GSubDetailID, SubDetailCode, SubDetailName, dtl.GDetailID FROM dbo.fun_DetailGroup(@GuCode) AS dtl INNER JOIN tblSubDetailGroup AS Sdtl ON dtl.GDetailID = Sdtl.GDetailID
	END
	CREATE TABLE #Coding (GAccId uniqueidentifier, MainGAccId uniqueidentifier, AccCode nvarchar(20), AccName nvarchar(500))
	CREATE TABLE #MainCoding (GAccId uniqueidentifier)
	if (@MainLevelCode = 1)
	BEGIN
		INSERT INTO #Coding (GAccId)
		SELECT DISTINCT CASE @LevelCode WHEN 4 THEN GSubDetailID WHEN 5 THEN GSubDetailID5 ELSE GSubDetailID6 END
		FROM tblSanadrad INNER JOIN tblCoding ON tblSanadrad.GAccID = tblCoding.GAccID
		WHERE GParentID IN (SELECT GAccID FROM tblCoding WHERE GParentID = @GAccId)
		INSERT INTO #MainCoding (GAccId)
		SELECT GAccID
		FROM tblCoding
		WHERE GParentID IN (SELECT GAccID FROM tblCoding WHERE GParentID = @GAccId)
	END
	ELSE if (@MainLevelCode = 2)
	BEGIN
		INSERT INTO #Coding (GAccId)
		SELECT DISTINCT CASE @LevelCode WHEN 4 THEN GSubDetailID WHEN 5 THEN GSubDetailID5 ELSE GSubDetailID6 END
		FROM tblSanadrad INNER JOIN tblCoding ON tblSanadrad.GAccID = tblCoding.GAccID
		WHERE GParentID = @GAccId
		INSERT INTO #MainCoding (GAccId)
		SELECT GAccID
		FROM tblCoding
		WHERE GParentID = @GAccId
	END
	ELSE if (@MainLevelCode = 3)
	BEGIN
		INSERT INTO #Coding (GAccId)
		SELECT DISTINCT CASE @LevelCode WHEN 4 THEN GSubDetailID WHEN 5 THEN GSubDetailID5 ELSE GSubDetailID6 END
		FROM tblSanadrad
		WHERE GAccID = @GAccId
		INSERT INTO #MainCoding (GAccId) VALUES (@GAccId)
	END
	ELSE if (@MainLevelCode = 4)
	BEGIN
		INSERT INTO #Coding (GAccId)
		SELECT DISTINCT CASE @LevelCode WHEN 4 THEN GSubDetailID WHEN 5 THEN GSubDetailID5 ELSE GSubDetailID6 END
		FROM tblSanadrad
		WHERE ISNULL(GSubDetailID, @NG) = @GAccId
	END
	ELSE if (@MainLevelCode = 5)
	BEGIN
		INSERT INTO #Coding (GAccId)
		SELECT DISTINCT CASE @LevelCode WHEN 4 THEN GSubDetailID WHEN 5 THEN GSubDetailID5 ELSE GSubDetailID6 END
		FROM tblSanadrad
		WHERE ISNULL(GSubDetailID5, @NG) = @GAccId
	END
	ELSE if (@MainLevelCode = 6)
	BEGIN
		INSERT INTO #Coding (GAccId)
		SELECT DISTINCT CASE @LevelCode WHEN 4 THEN GSubDetailID WHEN 5 THEN GSubDetailID5 ELSE GSubDetailID6 END
		FROM tblSanadrad
		WHERE ISNULL(GSubDetailID6, @NG) = @GAccId
	END
	ELSE if (@MainLevelCode = 7)
	BEGIN
		INSERT INTO #Coding (GAccId)
		SELECT DISTINCT CASE @LevelCode WHEN 4 THEN GSubDetailID WHEN 5 THEN GSubDetailID5 ELSE GSubDetailID6 END
		FROM tblSanadrad
		WHERE ISNULL(GCurrencyTypeID, @NG) = @GAccId
	END
	DELETE FROM #Coding WHERE ISNULL(GAccId , @NG) = @NG
	SELECT
        Snd.GSanadID,
        Snd.SanadDate,
        Snd.Status,
        Snd.CreatedBy,
        Snd.FinancialYear,
        Srad.GAccID,
        Sdtl4.GSubDetailID,
        Sdtl5.GSubDetailID AS GSubDetailID5,
        Sdtl6.GSubDetailID AS GSubDetailID6,
        Srad.Debit,
        Srad.Credit,
        Srad.GCurrencyTypeID,
        Srad.CurrencyPrice
    INTO #View_Moroor
    FROM dbo.tblSanad AS Snd
    INNER JOIN dbo.tblSanadrad AS Srad
        ON Snd.GSanadID = Srad.GSanadID
    INNER JOIN dbo.tblCoding AS Acc
        ON Acc.GAccID = Srad.GAccID
    LEFT OUTER JOIN dbo.tblSubDetailGroup AS Sdtl4
        ON Srad.GSubDetailID = Sdtl4.GSubDetailID
    LEFT OUTER JOIN dbo.tblSubDetailGroup AS Sdtl5
        ON Srad.GSubDetailID5 = Sdtl5.GSubDetailID
    LEFT OUTER JOIN dbo.tblSubDetailGroup AS Sdtl6
        ON Srad.GSubDetailID6 = Sdtl6.GSubDetailID
    WHERE Snd.FinancialYear = @FinancialYear
      AND ISNULL(Snd.CreatedBy, '00000000-0000-0000-0000-000000000000')
          IN (SELECT GuCode FROM #Childs)
	SELECT  CASE @LevelCode WHEN 4 THEN GSubDetailID WHEN 5 THEN GSubDetailID5 ELSE GSubDetailID6 END AS GAccId,
			Debit AS DebitBefore, VM.Credit AS CreditBefore, CAST(0 AS Decimal(18, 0)) AS SumDebit, CAST(0 AS Decimal(18, 0)) AS SumCredit,
			CASE Debit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS DebitBefore_Arzi, CASE VM.Credit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS CreditBefore_Arzi,
			CAST(0 AS Decimal(18, 0)) AS SumDebit_Arzi, CAST(0 AS Decimal(18, 0)) AS SumCredit_Arzi
	INTO #SND
	FROM #View_Moroor AS VM
	WHERE  ((@LevelCode = 4 AND ISNULL(GSubDetailID , @NG) IN (SELECT GAccId FROM #Coding)) OR (@LevelCode = 5 AND ISNULL(GSubDetailID5 , @NG) IN (SELECT GAccId FROM #Coding)) OR (@LevelCode = 6 AND ISNULL(GSubDetailID6 , @NG) IN (SELECT GAccId FROM #Coding)))
			AND (@MainLevelCode > 3 OR (@MainLevelCode < 4 AND GAccID IN (SELECT GAccID FROM #MainCoding)))
			AND (@MainLevelCode < 4 OR (GSubDetailID = @GAccId AND @MainLevelCode = 4) OR (GSubDetailID5 = @GAccId AND @MainLevelCode = 5) OR (GSubDetailID6 = @GAccId AND @MainLevelCode = 6) OR (ISNULL(GCurrencyTypeID, @NG) = @GAccId AND @MainLevelCode = 7))
			AND (VM.SanadDate < @FDate OR VM.GSanadID = @GFirstSanadID) AND (VM.FinancialYear = @FinancialYear AND VM.Status <> 9)
			AND (ISNULL(GSubDetailID , @NG) = @NG OR ISNULL(GSubDetailID , @NG) IN (SELECT GSubDetailID FROM #SubDetail))
			AND (ISNULL(GSubDetailID5, @NG) = @NG OR ISNULL(GSubDetailID5, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
			AND (ISNULL(GSubDetailID6, @NG) = @NG OR ISNULL(GSubDetailID6, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
	INSERT INTO #SND (GAccId, DebitBefore, CreditBefore, SumDebit, SumCredit, DebitBefore_Arzi, CreditBefore_Arzi, SumDebit_Arzi, SumCredit_Arzi)
	SELECT CASE @LevelCode WHEN 4 THEN GSubDetailID WHEN 5 THEN GSubDetailID5 ELSE GSubDetailID6 END AS GAccId,
		   0, 0, Debit, VM.Credit, 0, 0, CASE Debit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS SumDebit_Arzi,
		   CASE VM.Credit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS SumCredit_Arzi
	FROM #View_Moroor AS VM
	WHERE  ((@LevelCode = 4 AND ISNULL(GSubDetailID , @NG) IN (SELECT GAccId FROM #Coding)) OR (@LevelCode = 5 AND ISNULL(GSubDetailID5 , @NG) IN (SELECT GAccId FROM #Coding)) OR (@LevelCode = 6 AND ISNULL(GSubDetailID6 , @NG) IN (SELECT GAccId FROM #Coding)))
			AND (@MainLevelCode > 3 OR (@MainLevelCode < 4 AND GAccID IN (SELECT GAccID FROM #MainCoding)))
			AND (@MainLevelCode < 4 OR (GSubDetailID = @GAccId AND @MainLevelCode = 4) OR (GSubDetailID5 = @GAccId AND @MainLevelCode = 5) OR (GSubDetailID6 = @GAccId AND @MainLevelCode = 6) OR (ISNULL(GCurrencyTypeID, @NG) = @GAccId AND @MainLevelCode = 7))
			AND (VM.SanadDate BETWEEN @FDate AND @TDate
        AND (@CloseTempSanad = 1 OR VM.GSanadID NOT IN (SELECT GCloseTempSanadID FROM tblGlobalValue WHERE GCloseTempSanadID IS NOT NULL))
        AND (@CloseYearSanad = 1 OR VM.GSanadID NOT IN (SELECT GCloseYearSanadID FROM tblGlobalValue WHERE GCloseYearSanadID IS NOT NULL))) AND (VM.FinancialYear = @FinancialYear AND VM.Status <> 9) AND VM.GSanadID <> @GFirstSanadID
			AND (ISNULL(GSubDetailID , @NG) = @NG OR ISNULL(GSubDetailID , @NG) IN (SELECT GSubDetailID FROM #SubDetail))
			AND (ISNULL(GSubDetailID5, @NG) = @NG OR ISNULL(GSubDetailID5, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
			AND (ISNULL(GSubDetailID6, @NG) = @NG OR ISNULL(GSubDetailID6, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
	SELECT GAccId, SubDetailCode AS AccCode, SubDetailName AS AccName, SUM(DebitBefore) AS DebitBefore, SUM(CreditBefore) AS CreditBefore, SUM(SumDebit) AS SumDebit, SUM(SumCredit) AS SumCredit,
		SUM(DebitBefore_Arzi) AS DebitBefore_Arzi, SUM(CreditBefore_Arzi) AS CreditBefore_Arzi, SUM(SumDebit_Arzi) AS SumDebit_Arzi, SUM(SumCredit_Arzi) AS SumCredit_Arzi
	FROM #SND INNER JOIN tblSubDetailGroup ON #SND.GAccId = tblSubDetailGroup.GSubDetailID
	GROUP BY GAccId, SubDetailCode, SubDetailName
    ORDER BY CAST(SubDetailCode AS bigint)
	DROP TABLE #SubDetail
	DROP TABLE #SND
	DROP TABLE #Coding
	DROP TABLE #View_Moroor
END";
            // In the procedure just sent, a row must pass three gates. The chosen sub-detail id
            // must be in #Coding. For @MainLevelCode up to 3, the account must be in #MainCoding;
            // for 4 to 7, the matching column must equal @GAccId. For example, @MainLevelCode 2
            // with @LevelCode 5 keeps rows whose account is a child of @GAccId and whose
            // GSubDetailID5 was seen under those children. Code and name come from an inner join
            // with tblSubDetailGroup, so ids absent there drop out. Lines are ordered by
            // SubDetailCode cast to bigint, so every code must convert.
            this.ExecuteCommand(text);
            // Adds an index on tblSanad keyed FinancialYear, SanadDate, GSanadID, including Status
            // and CreatedBy. Together these are every tblSanad column that the direct #View_Moroor
            // builds read, so those queries can take the voucher side from the index alone.
            // FinancialYear serves the year equality and CreatedBy the creator test, GSanadID
            // serves the join to tblSanadrad, and SanadDate and Status are copied for the later
            // filters.
            text = @"IF NOT EXISTS
(
    SELECT 1
    FROM sys.indexes
    WHERE object_id = OBJECT_ID(N'dbo.tblSanad')
      AND name = N'IX_tblSanad_RizGardesh_Filter'
)
BEGIN
    PRINT N'Creating IX_tblSanad_RizGardesh_Filter ...';
    CREATE NONCLUSTERED INDEX [IX_tblSanad_RizGardesh_Filter]
    ON [dbo].[tblSanad]
    (
        [FinancialYear] ASC,
        [SanadDate] ASC,
        [GSanadID] ASC
    )
    INCLUDE
    (
        [Status],
        [CreatedBy]
    )
    WITH
    (
        PAD_INDEX = OFF,
        STATISTICS_NORECOMPUTE = OFF,
        SORT_IN_TEMPDB = OFF,
        IGNORE_DUP_KEY = OFF,
        DROP_EXISTING = OFF,
        ONLINE = OFF,
        ALLOW_ROW_LOCKS = ON,
        ALLOW_PAGE_LOCKS = ON
    )
    ON [PRIMARY];
    PRINT N'Created: IX_tblSanad_RizGardesh_Filter';
END
ELSE
BEGIN
    PRINT N'Exists: IX_tblSanad_RizGardesh_Filter';
END";
            // IGNORE_DUP_KEY only affects unique indexes, and none of these indexes is unique, so
            // that option changes nothing here; the other listed options are the server defaults.
            // Leading with FinancialYear matches the FinancialYear = @FinancialYear equality in
            // every direct #View_Moroor build, and within one year SanadDate keeps the vouchers in
            // date order inside the index.
            this.ExecuteCommand(text);
            // Adds a filtered index on tblSanadrad keyed GAccID then GSanadID, including Debit,
            // Credit and CurrencyPrice. Its leading key matches posting-row lookups by account and
            // the joins of tblSanadrad to tblCoding on GAccID. One such lookup is WHERE GAccID =
            // @GAccId in the @MainLevelCode 3 branches of the sub-ledger and currency breakdowns.
            // The second key orders each account's rows by voucher.
            text = @"IF NOT EXISTS
(
    SELECT 1
    FROM sys.indexes
    WHERE object_id = OBJECT_ID(N'dbo.tblSanadrad')
      AND name = N'IX_tblSanadrad_GAccID_RizGardesh'
)
BEGIN
    PRINT N'Creating IX_tblSanadrad_GAccID_RizGardesh ...';
    CREATE NONCLUSTERED INDEX [IX_tblSanadrad_GAccID_RizGardesh]
    ON [dbo].[tblSanadrad]
    (
        [GAccID] ASC,
        [GSanadID] ASC
    )
    INCLUDE
    (
        [Debit],
        [Credit],
        [CurrencyPrice]
    )
    WHERE [GAccID] IS NOT NULL
    WITH
    (
        PAD_INDEX = OFF,
        STATISTICS_NORECOMPUTE = OFF,
        SORT_IN_TEMPDB = OFF,
        IGNORE_DUP_KEY = OFF,
        DROP_EXISTING = OFF,
        ONLINE = OFF,
        ALLOW_ROW_LOCKS = ON,
        ALLOW_PAGE_LOCKS = ON
    )
    ON [PRIMARY];
    PRINT N'Created: IX_tblSanadrad_GAccID_RizGardesh';
END
ELSE
BEGIN
    PRINT N'Exists: IX_tblSanadrad_GAccID_RizGardesh';
END";
            // Only rows with a non-NULL GAccID are held, so the index is smaller than the table.
            // The filter is part of the definition, and the batch checks only the name. Changing
            // the filter or keys later therefore means dropping this index first; otherwise the
            // batch just prints and keeps the old one.
            this.ExecuteCommand(text);
            // Adds a filtered index on tblSanadrad keyed GSubDetailID then GSanadID, for rows
            // where GSubDetailID is not NULL, including GAccID, Debit, Credit and CurrencyPrice.
            // Its leading key is the column that the @MainLevelCode 4 branches search for @GAccId.
            // GAccID is included because those branches join the rows they find to tblCoding by
            // account.
            text = @"IF NOT EXISTS
(
    SELECT 1
    FROM sys.indexes
    WHERE object_id = OBJECT_ID(N'dbo.tblSanadrad')
      AND name = N'IX_tblSanadrad_GSubDetailID_RizGardesh'
)
BEGIN
    PRINT N'Creating IX_tblSanadrad_GSubDetailID_RizGardesh ...';
    CREATE NONCLUSTERED INDEX [IX_tblSanadrad_GSubDetailID_RizGardesh]
    ON [dbo].[tblSanadrad]
    (
        [GSubDetailID] ASC,
        [GSanadID] ASC
    )
    INCLUDE
    (
        [GAccID],
        [Debit],
        [Credit],
        [CurrencyPrice]
    )
    WHERE [GSubDetailID] IS NOT NULL
    WITH
    (
        PAD_INDEX = OFF,
        STATISTICS_NORECOMPUTE = OFF,
        SORT_IN_TEMPDB = OFF,
        IGNORE_DUP_KEY = OFF,
        DROP_EXISTING = OFF,
        ONLINE = OFF,
        ALLOW_ROW_LOCKS = ON,
        ALLOW_PAGE_LOCKS = ON
    )
    ON [PRIMARY];
    PRINT N'Created: IX_tblSanadrad_GSubDetailID_RizGardesh';
END
ELSE
BEGIN
    PRINT N'Exists: IX_tblSanadrad_GSubDetailID_RizGardesh';
END";
            // The GSubDetailID5 and GSubDetailID6 batches below repeat this definition column for
            // column, each keyed and filtered on its own column. Each of the three sub-detail
            // columns therefore has an index led by itself, with the same included columns.
            this.ExecuteCommand(text);
            // Counterpart for GSubDetailID5: keyed GSubDetailID5 then GSanadID, filtered to
            // non-NULL GSubDetailID5, with the same included columns. Its leading key is the
            // column that the @MainLevelCode 5 branches of the account, sub-ledger and currency
            // breakdowns search for @GAccId. In the sub-ledger breakdown it is also the column
            // read when @LevelCode is 5.
            text = @"IF NOT EXISTS
(
    SELECT 1
    FROM sys.indexes
    WHERE object_id = OBJECT_ID(N'dbo.tblSanadrad')
      AND name = N'IX_tblSanadrad_GSubDetailID5_RizGardesh'
)
BEGIN
    PRINT N'Creating IX_tblSanadrad_GSubDetailID5_RizGardesh ...';
    CREATE NONCLUSTERED INDEX [IX_tblSanadrad_GSubDetailID5_RizGardesh]
    ON [dbo].[tblSanadrad]
    (
        [GSubDetailID5] ASC,
        [GSanadID] ASC
    )
    INCLUDE
    (
        [GAccID],
        [Debit],
        [Credit],
        [CurrencyPrice]
    )
    WHERE [GSubDetailID5] IS NOT NULL
    WITH
    (
        PAD_INDEX = OFF,
        STATISTICS_NORECOMPUTE = OFF,
        SORT_IN_TEMPDB = OFF,
        IGNORE_DUP_KEY = OFF,
        DROP_EXISTING = OFF,
        ONLINE = OFF,
        ALLOW_ROW_LOCKS = ON,
        ALLOW_PAGE_LOCKS = ON
    )
    ON [PRIMARY];
    PRINT N'Created: IX_tblSanadrad_GSubDetailID5_RizGardesh';
END
ELSE
BEGIN
    PRINT N'Exists: IX_tblSanadrad_GSubDetailID5_RizGardesh';
END";
            // The existence test is by index name and table only. Renaming any index in these
            // batches on a database that already ran them would build a second index over the same
            // columns instead of replacing the first.
            this.ExecuteCommand(text);
            // Counterpart for GSubDetailID6, filtered to non-NULL GSubDetailID6. Its leading key
            // is the column that the @MainLevelCode 6 branches search for @GAccId. The sub-ledger
            // breakdown's CASE reads this column for @LevelCode 6 and for any value other than 4
            // or 5.
            text = @"IF NOT EXISTS
(
    SELECT 1
    FROM sys.indexes
    WHERE object_id = OBJECT_ID(N'dbo.tblSanadrad')
      AND name = N'IX_tblSanadrad_GSubDetailID6_RizGardesh'
)
BEGIN
    PRINT N'Creating IX_tblSanadrad_GSubDetailID6_RizGardesh ...';
    CREATE NONCLUSTERED INDEX [IX_tblSanadrad_GSubDetailID6_RizGardesh]
    ON [dbo].[tblSanadrad]
    (
        [GSubDetailID6] ASC,
        [GSanadID] ASC
    )
    INCLUDE
    (
        [GAccID],
        [Debit],
        [Credit],
        [CurrencyPrice]
    )
    WHERE [GSubDetailID6] IS NOT NULL
    WITH
    (
        PAD_INDEX = OFF,
        STATISTICS_NORECOMPUTE = OFF,
        SORT_IN_TEMPDB = OFF,
        IGNORE_DUP_KEY = OFF,
        DROP_EXISTING = OFF,
        ONLINE = OFF,
        ALLOW_ROW_LOCKS = ON,
        ALLOW_PAGE_LOCKS = ON
    )
    ON [PRIMARY];
    PRINT N'Created: IX_tblSanadrad_GSubDetailID6_RizGardesh';
END
ELSE
BEGIN
    PRINT N'Exists: IX_tblSanadrad_GSubDetailID6_RizGardesh';
END";
            // Every index batch here ends its CREATE with ON [PRIMARY], so the index lands in the
            // PRIMARY filegroup, which every database has, whatever filegroup holds the table.
            this.ExecuteCommand(text);
            // Adds the filtered index for GCurrencyTypeID, keyed with GSanadID and including
            // GAccID, Debit, Credit and CurrencyPrice. Its leading key is the column that the
            // @MainLevelCode 7 branches search, and the column the currency breakdown collects
            // into #Coding at every level. Rows without a currency are not held, and the DELETE in
            // that breakdown discards NULL currency ids in the same way.
            text = @"IF NOT EXISTS
(
    SELECT 1
    FROM sys.indexes
    WHERE object_id = OBJECT_ID(N'dbo.tblSanadrad')
      AND name = N'IX_tblSanadrad_GCurrencyTypeID_RizGardesh'
)
BEGIN
    PRINT N'Creating IX_tblSanadrad_GCurrencyTypeID_RizGardesh ...';
    CREATE NONCLUSTERED INDEX [IX_tblSanadrad_GCurrencyTypeID_RizGardesh]
    ON [dbo].[tblSanadrad]
    (
        [GCurrencyTypeID] ASC,
        [GSanadID] ASC
    )
    INCLUDE
    (
        [GAccID],
        [Debit],
        [Credit],
        [CurrencyPrice]
    )
    WHERE [GCurrencyTypeID] IS NOT NULL
    WITH
    (
        PAD_INDEX = OFF,
        STATISTICS_NORECOMPUTE = OFF,
        SORT_IN_TEMPDB = OFF,
        IGNORE_DUP_KEY = OFF,
        DROP_EXISTING = OFF,
        ONLINE = OFF,
        ALLOW_ROW_LOCKS = ON,
        ALLOW_PAGE_LOCKS = ON
    )
    ON [PRIMARY];
    PRINT N'Created: IX_tblSanadrad_GCurrencyTypeID_RizGardesh';
END
ELSE
BEGIN
    PRINT N'Exists: IX_tblSanadrad_GCurrencyTypeID_RizGardesh';
END";
            // None of the procedures names an index, so they run whether or not these builds
            // succeeded. The indexes only change which access paths the optimizer can choose when
            // the procedures run.
            this.ExecuteCommand(text);
            // Currency turnover procedure. Its lines are the rows of CurrencyType, with
            // GCurrencyTypeID as id, CurrencyTypeID as code and CurrencyTypeName as name. Its rows
            // come from SELECT * on View_Moroor, so they follow that view's columns rather than
            // the direct tblSanad and tblSanadrad query used above. The join is on
            // GCurrencyTypeID, so rows with no currency never count. The _Arzi columns take
            // CurrencyPrice by side: a row with Debit 500, Credit 0 and CurrencyPrice 20 adds 20
            // to the debit-side column and 0 to the credit side. A NULL CurrencyPrice adds 0.
            text = @"ALTER PROCEDURE [dbo].[usp_MoroorArziReport]
(
	@LevelCode int,
	@FinancialYear int,
	@FDate nvarchar(10),
	@TDate nvarchar(10),
	@GuCode uniqueidentifier,
	@IsERP bit,
	@GFirstSanadID uniqueidentifier,
	@LenCode int,
    @CloseTempSanad bit = 1,
    @CloseYearSanad bit = 1
)
AS
BEGIN
	SELECT GuCode INTO #Childs FROM TUA_ChildUser WHERE ParentGuCode = @GuCode
	INSERT INTO #Childs (GuCode) VALUES ('00000000-0000-0000-0000-000000000000')
	DECLARE @NG uniqueidentifier = '00000000-0000-0000-0000-000000000000'
	CREATE TABLE #SubDetail (ID int NOT NULL IDENTITY(1, 1), GSubDetailID uniqueidentifier, SubDetailCode nvarchar(50), SubDetailName nvarchar(500), GDetailID uniqueidentifier)
	IF @IsERP = 1
	BEGIN
		INSERT INTO #SubDetail (GSubDetailID, SubDetailCode, SubDetailName, GDetailID) VALUES (@NG, '', '', @NG)
		INSERT INTO #SubDetail (GSubDetailID, SubDetailCode, SubDetailName, GDetailID) SELECT GSubDetailID, SubDetailCode, SubDetailName, GDetailID FROM dbo.SubDetailGroup(@GuCode)
	END
	ELSE
	BEGIN
		INSERT INTO #SubDetail (GSubDetailID, SubDetailCode, SubDetailName, GDetailID) VALUES (@NG, '', '', @NG)
		INSERT INTO #SubDetail (GSubDetailID, SubDetailCode, SubDetailName, GDetailID) SELECT GSubDetailID, SubDetailCode, SubDetailName, dtl.GDetailID FROM dbo.fun_DetailGroup(@GuCode) AS dtl INNER JOIN tblSubDetailGroup AS Sdtl ON dtl.GDetailID = Sdtl.GDetailID
	END
	SELECT DISTINCT GCurrencyTypeID AS GAccID, CurrencyTypeID AS AccCode, CurrencyTypeName AS AccName INTO #Coding FROM CurrencyType
	SELECT * INTO #View_Moroor FROM View_Moroor WHERE FinancialYear = @FinancialYear AND ISNULL(CreatedBy, '00000000-0000-0000-0000-000000000000') IN (SELECT GuCode FROM #Childs)
	SELECT #Coding.GAccID AS GAccId, #Coding.AccCode, #Coding.AccName, Debit AS DebitBefore, VM.Credit AS CreditBefore, CAST(0 AS Decimal(18, 0)) AS SumDebit, CAST(0 AS Decimal(18, 0)) AS SumCredit,
			CASE Debit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS DebitBefore_Arzi, CASE VM.Credit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS CreditBefore_Arzi,
			CAST(0 AS Decimal(18, 0)) AS SumDebit_Arzi, CAST(0 AS Decimal(18, 0)) AS SumCredit_Arzi
	INTO #SND
	FROM #View_Moroor AS VM INNER JOIN #Coding ON VM.GCurrencyTypeID = #Coding.GAccID
	WHERE (VM.SanadDate < @FDate OR VM.GSanadID = @GFirstSanadID) AND (VM.FinancialYear = @FinancialYear AND VM.Status <> 9)
			AND (ISNULL(GSubDetailID , @NG) = @NG OR ISNULL(GSubDetailID , @NG) IN (SELECT GSubDetailID FROM #SubDetail))
			AND (ISNULL(GSubDetailID5, @NG) = @NG OR ISNULL(GSubDetailID5, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
			AND (ISNULL(GSubDetailID6, @NG) = @NG OR ISNULL(GSubDetailID6, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
	INSERT INTO #SND (GAccId, AccCode, AccName, DebitBefore, CreditBefore, SumDebit, SumCredit, DebitBefore_Arzi, CreditBefore_Arzi, SumDebit_Arzi, SumCredit_Arzi)
	SELECT #Coding.GAccID, #Coding.AccCode, #Coding.AccName, 0, 0, Debit, VM.Credit, 0, 0, CASE Debit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS SumDebit_Arzi,
		   CASE VM.Credit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS SumCredit_Arzi
	FROM #View_Moroor AS VM INNER JOIN #Coding ON VM.GCurrencyTypeID = #Coding.GAccID
	WHERE (VM.SanadDate BETWEEN @FDate AND @TDate
        AND (@CloseTempSanad = 1 OR VM.GSanadID NOT IN (SELECT GCloseTempSanadID FROM tblGlobalValue WHERE GCloseTempSanadID IS NOT NULL))
        AND (@CloseYearSanad = 1 OR VM.GSanadID NOT IN (SELECT GCloseYearSanadID FROM tblGlobalValue WHERE GCloseYearSanadID IS NOT NULL))) AND (VM.FinancialYear = @FinancialYear AND VM.Status <> 9) AND VM.GSanadID <> @GFirstSanadID
			AND (ISNULL(GSubDetailID , @NG) = @NG OR ISNULL(GSubDetailID , @NG) IN (SELECT GSubDetailID FROM #SubDetail))
			AND (ISNULL(GSubDetailID5, @NG) = @NG OR ISNULL(GSubDetailID5, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
			AND (ISNULL(GSubDetailID6, @NG) = @NG OR ISNULL(GSubDetailID6, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
	SELECT GAccId, AccCode, AccName, SUM(DebitBefore) AS DebitBefore, SUM(CreditBefore) AS CreditBefore, SUM(SumDebit) AS SumDebit, SUM(SumCredit) AS SumCredit,
		SUM(DebitBefore_Arzi) AS DebitBefore_Arzi, SUM(CreditBefore_Arzi) AS CreditBefore_Arzi, SUM(SumDebit_Arzi) AS SumDebit_Arzi, SUM(SumCredit_Arzi) AS SumCredit_Arzi
	FROM #SND
	GROUP BY GAccId, AccCode, AccName
    ORDER BY AccName
	DROP TABLE #SubDetail
	DROP TABLE #SND
	DROP TABLE #Coding
	DROP TABLE #View_Moroor
END";
            // The procedure just sent returns one line per currency with at least one qualifying
            // row, summing both phases, ordered by AccName. Its creator, status 9, sub-detail,
            // @GFirstSanadID and closing-voucher rules match the account report; only the join
            // column differs. #Coding here is built by SELECT DISTINCT, so a CurrencyType row
            // repeated with identical id, code and name yields one line, not two.
            this.ExecuteCommand(text);
            // Currency breakdown of one item @GAccId, listing currencies. @MainLevelCode 1 to 7
            // select the counted posting rows, and fill #MainCoding for 1 to 3, exactly as in the
            // sub-ledger breakdown. Here, though, #Coding collects GCurrencyTypeID, and the DELETE
            // removes NULL and @NG ids, so rows without a currency never appear. With
            // @MainLevelCode 7, #Coding holds at most the single currency @GAccId, and the row
            // filter requires it again.
            text = @"ALTER PROCEDURE [dbo].[usp_MoroorRizArz]
(
	@GAccId uniqueidentifier,
	@MainLevelCode int,
	@FinancialYear int,
	@FDate nvarchar(10),
	@TDate nvarchar(10),
	@GuCode uniqueidentifier,
	@IsERP bit,
	@GFirstSanadID uniqueidentifier,
    @CloseTempSanad bit = 1,
    @CloseYearSanad bit = 1
)
AS
BEGIN
	SELECT GuCode INTO #Childs FROM TUA_ChildUser WHERE ParentGuCode = @GuCode
	INSERT INTO #Childs (GuCode) VALUES ('00000000-0000-0000-0000-000000000000')
	DECLARE @NG uniqueidentifier = '00000000-0000-0000-0000-000000000000'
	CREATE TABLE #SubDetail (ID int NOT NULL IDENTITY(1, 1), GSubDetailID uniqueidentifier, SubDetailCode nvarchar(50), SubDetailName nvarchar(500), GDetailID uniqueidentifier)
	IF @IsERP = 1
	BEGIN
		INSERT INTO #SubDetail (GSubDetailID, SubDetailCode, SubDetailName, GDetailID) VALUES (@NG, '', '', @NG)
		INSERT INTO #SubDetail (GSubDetailID, SubDetailCode, SubDetailName, GDetailID) SELECT GSubDetailID, SubDetailCode, SubDetailName, GDetailID FROM dbo.SubDetailGroup(@GuCode)
	END
	ELSE
	BEGIN
		INSERT INTO #SubDetail (GSubDetailID, SubDetailCode, SubDetailName, GDetailID) VALUES (@NG, '', '', @NG)
		INSERT INTO #SubDetail (GSubDetailID, SubDetailCode, SubDetailName, GDetailID) SELECT GSubDetailID, SubDetailCode, SubDetailName, dtl.GDetailID FROM dbo.fun_DetailGroup(@GuCode) AS dtl INNER JOIN tblSubDetailGroup AS Sdtl ON dtl.GDetailID = Sdtl.GDetailID
	END
	CREATE TABLE #Coding (GAccId uniqueidentifier, MainGAccId uniqueidentifier, AccCode nvarchar(20), AccName nvarchar(500))
	CREATE TABLE #MainCoding (GAccId uniqueidentifier)
	if (@MainLevelCode = 1)
	BEGIN
		INSERT INTO #Coding (GAccId)
		SELECT DISTINCT GCurrencyTypeID
		FROM tblSanadrad INNER JOIN tblCoding ON tblSanadrad.GAccID = tblCoding.GAccID
		WHERE GParentID IN (SELECT GAccID FROM tblCoding WHERE GParentID = @GAccId)
		INSERT INTO #MainCoding (GAccId)
		SELECT GAccID
		FROM tblCoding
		WHERE GParentID IN (SELECT GAccID FROM tblCoding WHERE GParentID = @GAccId)
	END
	ELSE if (@MainLevelCode = 2)
	BEGIN
		INSERT INTO #Coding (GAccId)
		SELECT DISTINCT GCurrencyTypeID
		FROM tblSanadrad INNER JOIN tblCoding ON tblSanadrad.GAccID = tblCoding.GAccID
		WHERE GParentID = @GAccId
		INSERT INTO #MainCoding (GAccId)
		SELECT GAccID
		FROM tblCoding
		WHERE GParentID = @GAccId
	END
	ELSE if (@MainLevelCode = 3)
	BEGIN
		INSERT INTO #Coding (GAccId)
		SELECT DISTINCT GCurrencyTypeID
		FROM tblSanadrad
		WHERE GAccID = @GAccId
		INSERT INTO #MainCoding (GAccId) VALUES (@GAccId)
	END
	ELSE if (@MainLevelCode = 4)
	BEGIN
		INSERT INTO #Coding (GAccId)
		SELECT DISTINCT GCurrencyTypeID
		FROM tblSanadrad
		WHERE ISNULL(GSubDetailID, @NG) = @GAccId
	END
	ELSE if (@MainLevelCode = 5)
	BEGIN
		INSERT INTO #Coding (GAccId)
		SELECT DISTINCT GCurrencyTypeID
		FROM tblSanadrad
		WHERE ISNULL(GSubDetailID5, @NG) = @GAccId
	END
	ELSE if (@MainLevelCode = 6)
	BEGIN
		INSERT INTO #Coding (GAccId)
		SELECT DISTINCT GCurrencyTypeID
		FROM tblSanadrad
		WHERE ISNULL(GSubDetailID6, @NG) = @GAccId
	END
	ELSE if (@MainLevelCode = 7)
	BEGIN
		INSERT INTO #Coding (GAccId)
		SELECT DISTINCT GCurrencyTypeID
		FROM tblSanadrad
		WHERE ISNULL(GCurrencyTypeID, @NG) = @GAccId
	END
	DELETE FROM #Coding WHERE ISNULL(GAccId , @NG) = @NG
	SELECT * INTO #View_Moroor FROM View_Moroor WHERE FinancialYear = @FinancialYear AND ISNULL(CreatedBy, '00000000-0000-0000-0000-000000000000') IN (SELECT GuCode FROM #Childs)
	SELECT  GCurrencyTypeID AS GAccId,
			Debit AS DebitBefore, VM.Credit AS CreditBefore, CAST(0 AS Decimal(18, 0)) AS SumDebit, CAST(0 AS Decimal(18, 0)) AS SumCredit,
			CASE Debit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS DebitBefore_Arzi, CASE VM.Credit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS CreditBefore_Arzi,
			CAST(0 AS Decimal(18, 0)) AS SumDebit_Arzi, CAST(0 AS Decimal(18, 0)) AS SumCredit_Arzi
	INTO #SND
	FROM #View_Moroor AS VM
	WHERE  ISNULL(GCurrencyTypeID , @NG) IN (SELECT GAccId FROM #Coding)
			AND (@MainLevelCode > 3 OR (@MainLevelCode < 4 AND GAccID IN (SELECT GAccID FROM #MainCoding)))
			AND (@MainLevelCode < 4 OR (GSubDetailID = @GAccId AND @MainLevelCode = 4) OR (GSubDetailID5 = @GAccId AND @MainLevelCode = 5) OR (GSubDetailID6 = @GAccId AND @MainLevelCode = 6) OR (ISNULL(GCurrencyTypeID, @NG) = @GAccId AND @MainLevelCode = 7))
			AND (VM.SanadDate < @FDate OR VM.GSanadID = @GFirstSanadID) AND (VM.FinancialYear = @FinancialYear AND VM.Status <> 9)
			AND (ISNULL(GSubDetailID , @NG) = @NG OR ISNULL(GSubDetailID , @NG) IN (SELECT GSubDetailID FROM #SubDetail))
			AND (ISNULL(GSubDetailID5, @NG) = @NG OR ISNULL(GSubDetailID5, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
			AND (ISNULL(GSubDetailID6, @NG) = @NG OR ISNULL(GSubDetailID6, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
	INSERT INTO #SND (GAccId, DebitBefore, CreditBefore, SumDebit, SumCredit, DebitBefore_Arzi, CreditBefore_Arzi, SumDebit_Arzi, SumCredit_Arzi)
	SELECT GCurrencyTypeID AS GAccId,
		   0, 0, Debit, VM.Credit, 0, 0, CASE Debit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS SumDebit_Arzi,
		   CASE VM.Credit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS SumCredit_Arzi
	FROM #View_Moroor AS VM
	WHERE  ISNULL(GCurrencyTypeID , @NG) IN (SELECT GAccId FROM #Coding)
			AND (@MainLevelCode > 3 OR (@MainLevelCode < 4 AND GAccID IN (SELECT GAccID FROM #MainCoding)))
			AND (@MainLevelCode < 4 OR (GSubDetailID = @GAccId AND @MainLevelCode = 4) OR (GSubDetailID5 = @GAccId AND @MainLevelCode = 5) OR (GSubDetailID6 = @GAccId AND @MainLevelCode = 6) OR (ISNULL(GCurrencyTypeID, @NG) = @GAccId AND @MainLevelCode = 7))
			AND (VM.SanadDate BETWEEN @FDate AND @TDate
        AND (@CloseTempSanad = 1 OR VM.GSanadID NOT IN (SELECT GCloseTempSanadID FROM tblGlobalValue WHERE GCloseTempSanadID IS NOT NULL))
        AND (@CloseYearSanad = 1 OR VM.GSanadID NOT IN (SELECT GCloseYearSanadID FROM tblGlobalValue WHERE GCloseYearSanadID IS NOT NULL))) AND (VM.FinancialYear = @FinancialYear AND VM.Status <> 9) AND VM.GSanadID <> @GFirstSanadID
			AND (ISNULL(GSubDetailID , @NG) = @NG OR ISNULL(GSubDetailID , @NG) IN (SELECT GSubDetailID FROM #SubDetail))
			AND (ISNULL(GSubDetailID5, @NG) = @NG OR ISNULL(GSubDetailID5, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
			AND (ISNULL(GSubDetailID6, @NG) = @NG OR ISNULL(GSubDetailID6, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
	SELECT GAccId, CurrencyTypeCode AS AccCode, CurrencyTypeName AS AccName, SUM(DebitBefore) AS DebitBefore, SUM(CreditBefore) AS CreditBefore, SUM(SumDebit) AS SumDebit, SUM(SumCredit) AS SumCredit,
		SUM(DebitBefore_Arzi) AS DebitBefore_Arzi, SUM(CreditBefore_Arzi) AS CreditBefore_Arzi, SUM(SumDebit_Arzi) AS SumDebit_Arzi, SUM(SumCredit_Arzi) AS SumCredit_Arzi
	FROM #SND INNER JOIN CurrencyType ON #SND.GAccId = CurrencyType.GCurrencyTypeID
	GROUP BY GAccId, CurrencyTypeCode, CurrencyTypeName
    ORDER BY CAST(CurrencyTypeCode AS bigint)
	DROP TABLE #SubDetail
	DROP TABLE #SND
	DROP TABLE #Coding
	DROP TABLE #View_Moroor
END";
            // The output joins CurrencyType for code and name, ordered by CurrencyTypeCode cast to
            // bigint. It returns the four _Arzi columns as sums of the per-row CurrencyPrice
            // values that #SND computes, alongside the Debit and Credit sums. A
            // currency id missing from CurrencyType drops out at that join. This is the final
            // batch; after it succeeds, all six procedures accept the two closing-voucher flags.
            this.ExecuteCommand(text);
        }
    }
}
