/*
 * Replaces six turnover-report stored procedures and creates covering and filtered indexes for the
 * voucher tables they read. Every procedure follows one pipeline. It collects the creators visible
 * to @GuCode plus the empty GUID. It collects the sub-details that user may see, from
 * SubDetailGroup when @IsERP is 1 and otherwise from fun_DetailGroup joined to tblSubDetailGroup.
 * It builds a #Coding list of report keys and copies one year's voucher lines into #View_Moroor.
 * Two passes then fill #SND: opening lines dated before @FDate or in @GFirstSanadID, and period
 * lines between @FDate and @TDate outside that voucher, skipping Status 9.
 */
using System;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Installs the turnover-report procedures and the supporting indexes on voucher lines and
        /// vouchers. Each procedure is replaced with ALTER PROCEDURE, so it must already exist in
        /// the target database. Procedure scripts and index scripts each run as one separate
        /// command, and they run in the order they appear here.
        /// </summary>
        private void MoroorHesab_By_Ali()
        {

            // Turnover per account, rolled up to the first @LenCode characters of each code.
            // #Coding cuts every tblCoding code, then the UPDATE maps that prefix back to the
            // tblCoding row with exactly that code. With @LenCode 4, code 10010203 becomes 1001
            // and is reported under account 1001. A prefix with no such row keeps the empty GUID
            // and an empty name, so all such lines group together. The *_Arzi columns take
            // CurrencyPrice only when their side is nonzero. A non-NULL @GParentId keeps only
            // rolled-up accounts whose parent is @GParentId. Codes must be numeric for the bigint
            // ORDER BY.
            string sql = @"ALTER PROCEDURE [dbo].[usp_MoroorAccReport]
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
    ORDER BY CAST(AccCode AS bigint);

    DROP TABLE #SubDetail;
    DROP TABLE #SND;
    DROP TABLE #Coding;
    DROP TABLE #View_Moroor;
END";

            // Execution is left to ExecuteCommand. An ALTER that fails here leaves the procedure's
            // previous body in place.
            ExecuteCommand(sql);


             // Turnover of the accounts under one selection, using the same two-pass opening and
             // period rules and the same closing-voucher switches as usp_MoroorAccReport. What
             // @GAccId holds depends on @MainLevelCode. At 1 it is an account whose grandchild
             // accounts are listed. At 2 it is an account whose child accounts are listed. At 3 it
             // is a single account. At 4, 5 and 6 it is a sub-detail in GSubDetailID,
             // GSubDetailID5 or GSubDetailID6. At 7 it is a currency type. At levels 4 to 7,
             // #Coding is built from every voucher line in tblSanadrad, with no year filter. Both
             // passes then filter again on the same column, so only lines that carry @GAccId are
             // summed. Any other @MainLevelCode value leaves #Coding empty, so the result has no
             // rows. Account codes are cut to @LenCode characters and mapped back to tblCoding,
             // just as in the account report. The ORDER BY casts the code to bigint, so codes must
             // be numeric.
             sql = @"ALTER PROCEDURE [dbo].[usp_MoroorRizAcc]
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

            // Runs before the index scripts below. Each procedure body is checked when it is
            // altered, not when a query plan is built, so creating the indexes first is not
            // required.
            ExecuteCommand(sql);


            // Covering index for the voucher-line read in the turnover procedures. It is keyed on
            // GSanadID to serve the join to tblSanad. The INCLUDE list holds every tblSanadrad
            // column those reads select, so no base-row lookup is needed. IF NOT EXISTS checks the
            // index name, so running this again changes nothing. An existing index with the same
            // name is never altered. ONLINE = OFF locks tblSanadrad for the whole time the index
            // is being built.
            sql = @"IF NOT EXISTS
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

            // The PRINT messages go to the connection's info messages. They do not affect the
            // result of the command.
            this.ExecuteCommand(sql);



             // Turnover per sub-detail, for one sub-detail column chosen by @LevelCode: 4 is
             // GSubDetailID, 5 is GSubDetailID5, 6 is GSubDetailID6. Any other @LevelCode inserts
             // nothing and returns an empty result. #Coding holds only the sub-details this user
             // may see, and only those of detail group @GDetailId. A NULL @GDetailId keeps every
             // group. The empty-GUID row in #SubDetail passes only when @GDetailId is NULL. Even
             // then it matches no line, because the inner join needs an actual sub-detail ID. #SND
             // is created with decimal(18,0) columns, so amounts and CurrencyPrice are rounded to
             // whole numbers on insert. Unlike the account procedures, #View_Moroor here
             // inner-joins tblCoding, so lines whose account has no tblCoding row are dropped. The
             // result is ordered by AccCode as text, not by its numeric value.
             sql = @"ALTER PROCEDURE [dbo].[usp_MoroorTafzilReport]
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

            // The sub-detail report is altered after the account reports. Each ALTER stands alone,
            // so this order can be changed freely.
            ExecuteCommand(sql);


            // Sub-detail turnover under one selection. @MainLevelCode and @GAccId choose the scope
            // in the same way as in usp_MoroorRizAcc. @LevelCode picks which sub-detail column is
            // reported: 4, 5, or anything else, which falls through to column 6. At levels 1 to 3,
            // #MainCoding limits lines to the selected accounts. At levels 4 to 7 it stays empty
            // and the @MainLevelCode > 3 branch skips it. #Coding collects the sub-detail IDs
            // found on matching lines in every year. Null and empty IDs are then deleted, so lines
            // with no sub-detail in the reported column are never counted. Codes and names come
            // from an inner join to tblSubDetailGroup, so an ID missing there drops out of the
            // result. Ordering casts SubDetailCode to bigint, so every code must be numeric. The
            // closing-voucher switches and the two-pass rules match usp_MoroorAccReport.
            sql = @"ALTER PROCEDURE [dbo].[usp_MoroorRizTafzil]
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

            // The indexes below are built after every procedure except the two currency reports
            // has been altered.
            ExecuteCommand(sql);


            // Index on tblSanad for the year and date filters. The key order FinancialYear,
            // SanadDate, GSanadID lets one seek on the year then read a date range. Status and
            // CreatedBy are included so the Status <> 9 and creator checks need no base-row
            // lookup. Existence is checked by name only.
            sql = @"IF NOT EXISTS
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

            // Every index script is guarded by its own IF NOT EXISTS, so the whole method can be
            // run again on a database that already has these indexes.
            ExecuteCommand(sql);


            // Filtered index: it holds only rows with a GAccID. The optimizer can use it only for
            // queries whose predicate rules out NULL GAccID, such as an equality on GAccID. Debit,
            // Credit and CurrencyPrice are included so account-scoped sums are read from the index
            // alone.
            sql = @"IF NOT EXISTS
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

            // ExecuteCommand runs each index script as its own batch. A failure in one does not
            // undo the indexes already created.
            ExecuteCommand(sql);



            // Filtered to rows that have GSubDetailID, which serves the level-4 lookups by
            // sub-detail. The filter leaves out NULLs only. Lines stored with the empty GUID are
            // still in the index. The ISNULL(GSubDetailID, @NG) = @GAccId form is not a plain
            // equality, so it may not match the filter.
            sql = @"IF NOT EXISTS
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

            // Runs after the GSubDetailID index and before the indexes for the GSubDetailID5 and
            // GSubDetailID6 columns.
            ExecuteCommand(sql);


            // Same shape as the GSubDetailID index, for column GSubDetailID5 (level 5). Only
            // non-NULL GSubDetailID5 rows are indexed.
            sql = @"IF NOT EXISTS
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

            // Execution is left to ExecuteCommand. The result of this index script is not read
            // here.
            ExecuteCommand(sql);


             // Same shape again, for column GSubDetailID6 (level 6). Only non-NULL GSubDetailID6
             // rows are indexed.
             sql = @"IF NOT EXISTS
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

            // The currency-type index is next.
            ExecuteCommand(sql);


            // Serves the level-7 lookups by currency type and the currency reports. Lines with no
            // GCurrencyTypeID are left out by the filter.
            sql = @"IF NOT EXISTS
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

            // The last two scripts replace the currency procedures. They run only after every
            // index above has been created or found to already exist.
            ExecuteCommand(sql);

             // Turnover per currency type. Every row of CurrencyType becomes a candidate, and
             // lines are matched on GCurrencyTypeID. Lines with no currency type match no
             // candidate and are left out. Unlike the account procedures, this one still reads
             // through View_Moroor with SELECT *, so it depends on that view's columns, including
             // GSubDetailID5, GSubDetailID6 and CurrencyPrice. The first SELECT INTO creates the
             // Sum* columns from CAST(0 AS decimal(18,0)), so period amounts inserted later are
             // rounded to whole numbers. The result is ordered by currency name. The
             // closing-voucher switches and the two-pass rules match usp_MoroorAccReport.
             sql = @"ALTER PROCEDURE [dbo].[usp_MoroorArziReport]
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

            // The last procedure depends on the same View_Moroor and CurrencyType objects as this
            // one.
            ExecuteCommand(sql);


            // Currency-type turnover under one selection. @MainLevelCode and @GAccId choose the
            // scope in the same way as in usp_MoroorRizAcc. #Coding is filled with the currency
            // types found on matching lines, and null or empty ones are then deleted, so lines
            // with no currency are never counted. As in usp_MoroorRizTafzil, level 2 fills
            // #MainCoding with the children of @GAccId. The *_Arzi columns
            // are summed into #SND and returned as sums by the final SELECT. Codes and
            // names come from an inner join to CurrencyType, and ordering casts CurrencyTypeCode
            // to bigint, so every code must be numeric.
            sql = @"ALTER PROCEDURE [dbo].[usp_MoroorRizArz]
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

            // This is the final script of the method. Any failure in it leaves every earlier
            // procedure and index already applied.
            ExecuteCommand(sql);

        }
    }
}
