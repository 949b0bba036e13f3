/*
 * Installs six SQL Server stored procedures and then hands over to MoroorHesab_By_Ali. Each
 * procedure returns turnover figures grouped by account, sub-detail or currency: debit and credit
 * before the period, debit and credit within it, and the matching currency-price sums. Every
 * statement goes to ExecuteCommand as its own batch. All six procedures share one pipeline:
 * #Childs holds the users whose postings count, #SubDetail the sub-details visible to @GuCode,
 * #Coding the rows the result is grouped by, and #View_Moroor that year's postings by those users.
 * #SND then gets one row per posting, before-period amounts from one statement and period amounts
 * from another, and a final GROUP BY sums them per row. The three report procedures list top-level
 * rows, and each drill-down expands one row, given by @GAccId and the level it came from.
 */
using System;
using System.Transactions;
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region Moroor Hesab

        /// <summary>
        /// Installs the six turnover-report procedures: by account, by sub-detail, by currency, and
        /// three drill-downs that expand one chosen row. Each is first created as a one-line stub
        /// and then replaced by ALTER, so the ALTER batches never have to branch on whether the
        /// procedure already exists. The CREATE steps have to run before any ALTER on the same
        /// name, because ALTER PROCEDURE fails on a missing object. ExecuteCommand is called once
        /// per statement because CREATE PROCEDURE and ALTER PROCEDURE must each be the only
        /// statement in their batch.
        /// </summary>
        private void MoroorHesab()
        {
            // The stub body is only a placeholder so the object exists. Its column list means
            // nothing, because the ALTER below replaces the whole definition.
            var sql = @"CREATE PROCEDURE [dbo].[usp_MoroorAccReport]
AS
SELECT TOP 1 * FROM tblSanad";
            // Until the ALTER for this name has run, the procedure declares no parameters. A call
            // that already passes the report's arguments fails with a SQL error, so the create and
            // alter steps need to run together in one install.
            ExecuteCommand(sql);

            // The object name here must match the later ALTER exactly, including the [dbo] schema.
            // ALTER PROCEDURE looks the object up by that name and fails if it finds none.
            sql = @"CREATE PROCEDURE [dbo].[usp_MoroorTafzilReport]
AS
SELECT TOP 1 * FROM tblSanad";
            // CREATE PROCEDURE raises a SQL error when a procedure of that name already exists. On
            // a database that already holds usp_MoroorTafzilReport this step does not succeed, and
            // the current definition comes only from the ALTER.
            ExecuteCommand(sql);

            // SQL Server resolves a table that is missing from a procedure body only when the
            // procedure runs, not when it is created. So this stub can be created even before
            // tblSanad is present.
            sql = @"CREATE PROCEDURE [dbo].[usp_MoroorArziReport]
AS
SELECT TOP 1 * FROM tblSanad";
            // Between this step and the ALTER for usp_MoroorArziReport, the procedure returns a
            // row from tblSanad rather than report rows, so nothing should call it in that window.
            ExecuteCommand(sql);

            // The three drill-down stubs are identical to the report stubs. The @GAccId and
            // @MainLevelCode parameters that every drill-down takes are added only by their ALTER
            // statements.
            sql = @"CREATE PROCEDURE [dbo].[usp_MoroorRizAcc]
AS
SELECT TOP 1 * FROM tblSanad";
            // Among the CREATE steps the order does not matter. What matters is that each CREATE
            // runs before the ALTER of the same name.
            ExecuteCommand(sql);

            // usp_MoroorRizTafzil is the only drill-down whose final definition takes @LevelCode.
            // The stub takes no parameters, so that list is set entirely by the ALTER.
            sql = @"CREATE PROCEDURE [dbo].[usp_MoroorRizTafzil]
AS
SELECT TOP 1 * FROM tblSanad";
            // If this CREATE fails because the procedure is already present, the object keeps its
            // previous definition until its ALTER replaces it.
            ExecuteCommand(sql);

            // In its final form the currency drill-down takes neither @LevelCode nor @LenCode. The
            // ALTER alone sets its parameter list.
            sql = @"CREATE PROCEDURE [dbo].[usp_MoroorRizArz]
AS
SELECT TOP 1 * FROM tblSanad";
            // Once these six CREATE calls have succeeded, every name the ALTERs below refer to
            // exists, even on a database that had none of them before.
            ExecuteCommand(sql);

            // Account turnover, one row per account prefix. #Childs holds the child users of
            // @GuCode plus @NG, and because CreatedBy goes through ISNULL, postings with no
            // creator still pass. #SubDetail gets an @NG row, then sub-details from SubDetailGroup
            // when @IsERP is 1, or from fun_DetailGroup joined to tblSubDetailGroup otherwise.
            // #Coding cuts each AccCode to its first @LenCode characters, and the UPDATE points
            // the row at the account whose whole code equals that prefix. Example: with @LenCode
            // 4, account 10010203 becomes 1001 and its postings count under account 1001. If no
            // account has code 1001, MainGAccId stays @NG and AccName stays empty.
            sql = @"ALTER PROCEDURE [dbo].[usp_MoroorAccReport]
(
	@LevelCode int,
	@FinancialYear int,
	@FDate nvarchar(10),
	@TDate nvarchar(10),
	@GuCode uniqueidentifier,
	@IsERP bit,
	@GFirstSanadID uniqueidentifier,
	@GParentId uniqueidentifier,
	@LenCode int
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

	SELECT DISTINCT GAccId, @NG AS MainGAccId, SUBSTRING(AccCode, 1, @LenCode) AS AccCode, CAST(N'' AS nvarchar(500)) AS AccName INTO #Coding FROM tblCoding
	UPDATE #Coding SET AccName = T.AccName, MainGAccId = T.GAccID
	FROM #Coding INNER JOIN tblCoding AS T ON #Coding.AccCode = T.AccCode COLLATE Arabic_CI_AS

	SELECT * INTO #View_Moroor FROM View_Moroor WHERE FinancialYear = @FinancialYear AND ISNULL(CreatedBy, '00000000-0000-0000-0000-000000000000') IN (SELECT GuCode FROM #Childs)

	SELECT MainGAccId AS GAccId, #Coding.AccCode, #Coding.AccName, Debit AS DebitBefore, VM.Credit AS CreditBefore, CAST(0 AS Decimal(18, 0)) AS SumDebit, CAST(0 AS Decimal(18, 0)) AS SumCredit,
			CASE Debit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS DebitBefore_Arzi, CASE VM.Credit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS CreditBefore_Arzi,
			CAST(0 AS Decimal(18, 0)) AS SumDebit_Arzi, CAST(0 AS Decimal(18, 0)) AS SumCredit_Arzi
	INTO #SND
	FROM #View_Moroor AS VM INNER JOIN #Coding ON VM.GAccID = #Coding.GAccID
	WHERE (VM.SanadDate < @FDate OR VM.GSanadID = @GFirstSanadID) AND (VM.FinancialYear = @FinancialYear AND VM.Status <> 9)
			AND (ISNULL(GSubDetailID , @NG) = @NG OR ISNULL(GSubDetailID , @NG) IN (SELECT GSubDetailID FROM #SubDetail))
			AND (ISNULL(GSubDetailID5, @NG) = @NG OR ISNULL(GSubDetailID5, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
			AND (ISNULL(GSubDetailID6, @NG) = @NG OR ISNULL(GSubDetailID6, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
	INSERT INTO #SND (GAccId, #Coding.AccCode, #Coding.AccName, DebitBefore, CreditBefore, SumDebit, SumCredit, DebitBefore_Arzi, CreditBefore_Arzi, SumDebit_Arzi, SumCredit_Arzi)
	SELECT MainGAccId, #Coding.AccCode, #Coding.AccName, 0, 0, Debit, VM.Credit, 0, 0, CASE Debit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS SumDebit_Arzi,
		   CASE VM.Credit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS SumCredit_Arzi
	FROM #View_Moroor AS VM INNER JOIN #Coding ON VM.GAccID = #Coding.GAccID
	WHERE (VM.SanadDate BETWEEN @FDate AND @TDate) AND (VM.FinancialYear = @FinancialYear AND VM.Status <> 9) AND VM.GSanadID <> @GFirstSanadID
			AND (ISNULL(GSubDetailID , @NG) = @NG OR ISNULL(GSubDetailID , @NG) IN (SELECT GSubDetailID FROM #SubDetail))
			AND (ISNULL(GSubDetailID5, @NG) = @NG OR ISNULL(GSubDetailID5, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
			AND (ISNULL(GSubDetailID6, @NG) = @NG OR ISNULL(GSubDetailID6, @NG) IN (SELECT GSubDetailID FROM #SubDetail))

	SELECT GAccId, AccCode, AccName, SUM(DebitBefore) AS DebitBefore, SUM(CreditBefore) AS CreditBefore, SUM(SumDebit) AS SumDebit, SUM(SumCredit) AS SumCredit,
		SUM(DebitBefore_Arzi) AS DebitBefore_Arzi, SUM(CreditBefore_Arzi) AS CreditBefore_Arzi, SUM(SumDebit_Arzi) AS SumDebit_Arzi, SUM(SumCredit_Arzi) AS SumCredit_Arzi
	FROM #SND
	WHERE @GParentId IS NULL OR GAccId IN (SELECT ISNULL(GAccId, @NG) FROM tblCoding WHERE GParentID = @GParentId)
	GROUP BY GAccId, AccCode, AccName
    ORDER BY CAST(AccCode AS bigint)

	DROP TABLE #SubDetail
	DROP TABLE #SND
	DROP TABLE #Coding
	DROP TABLE #View_Moroor
END";
            // Before-period amounts are postings dated before @FDate, plus every posting of
            // @GFirstSanadID. Period amounts are postings dated from @FDate to @TDate inclusive,
            // leaving @GFirstSanadID out, so that document counts only as before-period. Dates are
            // compared as text, so all three values need the same zero-padded format. Postings
            // with Status 9 are left out of both sets. Each _Arzi column takes CurrencyPrice when
            // its amount is non-zero: Debit 500 with CurrencyPrice 20 adds 20 to DebitBefore_Arzi,
            // while Debit 0 adds 0. A non-null @GParentId keeps only its direct children. AccCode
            // must be numeric text, or the bigint sort fails.
            ExecuteCommand(sql);

            // Sub-detail turnover. @LevelCode chooses which sub-detail column the amounts are
            // grouped by: 4 uses GSubDetailID, 5 uses GSubDetailID5 and 6 uses GSubDetailID6. Any
            // other value leaves #SND empty, so the result has no rows. A null @GDetailId includes
            // sub-details of every detail group; otherwise only that group is used. The zero-GUID
            // row added to #SubDetail has GDetailID equal to the zero GUID, so it only joins when
            // @GDetailId is null or is itself the zero GUID. In that case postings with no
            // sub-detail are not matched either, because the join compares the raw column and a
            // null never equals the zero GUID. Rows are ordered by AccCode as text, so code 10
            // comes before code 9.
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
    @GDetailId uniqueidentifier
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
	SELECT * INTO #View_Moroor FROM View_Moroor WHERE FinancialYear = @FinancialYear AND ISNULL(CreatedBy, '00000000-0000-0000-0000-000000000000') IN (SELECT GuCode FROM #Childs)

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
		WHERE (VM.SanadDate BETWEEN @FDate AND @TDate) AND (VM.FinancialYear = @FinancialYear AND VM.Status <> 9) AND VM.GSanadID <> @GFirstSanadID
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
		WHERE (VM.SanadDate BETWEEN @FDate AND @TDate) AND (VM.FinancialYear = @FinancialYear AND VM.Status <> 9) AND VM.GSanadID <> @GFirstSanadID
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
		WHERE (VM.SanadDate BETWEEN @FDate AND @TDate) AND (VM.FinancialYear = @FinancialYear AND VM.Status <> 9) AND VM.GSanadID <> @GFirstSanadID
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
            // Unlike the account report, this one builds #Coding from #SubDetail itself, so only
            // sub-details visible to @GuCode can appear, and their code and name come from that
            // list. #SND is created once, empty, before the IF, so all three branches insert into
            // the same decimal(18, 0) columns. A SELECT INTO #SND in more than one branch would be
            // rejected when the procedure is compiled. The before-period and period split, the
            // Status 9 exclusion and the three sub-detail filters match the account report. The
            // list takes @GDetailId where the account report takes @GParentId, so callers pass
            // different arguments to the two.
            ExecuteCommand(sql);

            // Currency turnover. Postings are grouped by GCurrencyTypeID against the CurrencyType
            // table, and a posting whose currency type is null never joins. The account result is
            // ordered by number, but this one is ordered by AccName.
            sql = @"ALTER PROCEDURE [dbo].[usp_MoroorArziReport]
(
	@LevelCode int,
	@FinancialYear int,
	@FDate nvarchar(10),
	@TDate nvarchar(10),
	@GuCode uniqueidentifier,
	@IsERP bit,
	@GFirstSanadID uniqueidentifier,
	@LenCode int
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
	WHERE (VM.SanadDate BETWEEN @FDate AND @TDate) AND (VM.FinancialYear = @FinancialYear AND VM.Status <> 9) AND VM.GSanadID <> @GFirstSanadID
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
            // #Coding lists every row of CurrencyType, with no filter by @GuCode. Here AccCode
            // holds CurrencyTypeID, while the currency drill-down returns CurrencyTypeCode in that
            // column. The before-period and period split, the Status 9 exclusion and the three
            // sub-detail filters match the account report, so the same postings are counted, less
            // those that carry no currency type. A currency type with no qualifying posting
            // produces no row, because #SND comes from an inner join of postings to #Coding.
            ExecuteCommand(sql);

            // Account drill-down for the row @GAccId, which was picked at level @MainLevelCode.
            // Levels 1 to 3 are chart-of-accounts levels: for 1 the accounts are the grandchildren
            // of @GAccId, for 2 they are its children, and for 3 it is the account itself. Levels
            // 4, 5 and 6 mean @GAccId is a sub-detail of the matching column, and level 7 means it
            // is a currency type. For those levels the accounts are every account that has a
            // tblSanadrad row carrying that value. That lookup does not apply the year or user
            // filters; those are applied afterwards on #View_Moroor. Any other @MainLevelCode
            // leaves #Coding empty and the result has no rows. Sorting casts to bigint, as in the
            // account report.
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
	@LenCode int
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

	if (@MainLevelCode = 1)
	BEGIN
		INSERT INTO #Coding (GAccId, AccCode)
		SELECT DISTINCT GAccId, SUBSTRING(AccCode, 1, @LenCode) AS AccCode
		FROM tblCoding WHERE GParentID IN (SELECT GAccID FROM tblCoding WHERE GParentID = @GAccId)
	END
	ELSE if (@MainLevelCode = 2)
	BEGIN
		INSERT INTO #Coding (GAccId, AccCode)
		SELECT DISTINCT GAccId, SUBSTRING(AccCode, 1, @LenCode) AS AccCode
		FROM tblCoding WHERE GParentID = @GAccId
	END
	ELSE if (@MainLevelCode = 3)
	BEGIN
		INSERT INTO #Coding (GAccId, AccCode)
		SELECT DISTINCT GAccId, SUBSTRING(AccCode, 1, @LenCode) AS AccCode
		FROM tblCoding WHERE GAccID = @GAccId
	END
	ELSE if (@MainLevelCode = 4)
	BEGIN
		INSERT INTO #Coding (GAccId, AccCode)
		SELECT DISTINCT tblCoding.GAccID, SUBSTRING(AccCode, 1, @LenCode) AS AccCode
		FROM tblSanadrad INNER JOIN tblCoding ON tblSanadrad.GAccID = tblCoding.GAccID
		WHERE ISNULL(GSubDetailID, @NG) = @GAccId
	END
	ELSE if (@MainLevelCode = 5)
	BEGIN
		INSERT INTO #Coding (GAccId, AccCode)
		SELECT DISTINCT tblCoding.GAccID, SUBSTRING(AccCode, 1, @LenCode) AS AccCode
		FROM tblSanadrad INNER JOIN tblCoding ON tblSanadrad.GAccID = tblCoding.GAccID
		WHERE ISNULL(GSubDetailID5, @NG) = @GAccId
	END
	ELSE if (@MainLevelCode = 6)
	BEGIN
		INSERT INTO #Coding (GAccId, AccCode)
		SELECT DISTINCT tblCoding.GAccID, SUBSTRING(AccCode, 1, @LenCode) AS AccCode
		FROM tblSanadrad INNER JOIN tblCoding ON tblSanadrad.GAccID = tblCoding.GAccID
		WHERE ISNULL(GSubDetailID6, @NG) = @GAccId
	END
	ELSE if (@MainLevelCode = 7)
	BEGIN
		INSERT INTO #Coding (GAccId, AccCode)
		SELECT DISTINCT tblCoding.GAccID, SUBSTRING(AccCode, 1, @LenCode) AS AccCode
		FROM tblSanadrad INNER JOIN tblCoding ON tblSanadrad.GAccID = tblCoding.GAccID
		WHERE ISNULL(GCurrencyTypeID, @NG) = @GAccId
	END
	UPDATE #Coding SET AccName = T.AccName, MainGAccId = T.GAccID
	FROM #Coding INNER JOIN tblCoding AS T ON #Coding.AccCode = T.AccCode COLLATE Arabic_CI_AS

	SELECT * INTO #View_Moroor FROM View_Moroor WHERE FinancialYear = @FinancialYear AND ISNULL(CreatedBy, '00000000-0000-0000-0000-000000000000') IN (SELECT GuCode FROM #Childs)

	SELECT MainGAccId AS GAccId, #Coding.AccCode, #Coding.AccName, Debit AS DebitBefore, VM.Credit AS CreditBefore, CAST(0 AS Decimal(18, 0)) AS SumDebit, CAST(0 AS Decimal(18, 0)) AS SumCredit,
			CASE Debit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS DebitBefore_Arzi, CASE VM.Credit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS CreditBefore_Arzi,
			CAST(0 AS Decimal(18, 0)) AS SumDebit_Arzi, CAST(0 AS Decimal(18, 0)) AS SumCredit_Arzi
	INTO #SND
	FROM #View_Moroor AS VM INNER JOIN #Coding ON VM.GAccID = #Coding.GAccID
	WHERE (@MainLevelCode < 4 OR (GSubDetailID = @GAccId AND @MainLevelCode = 4) OR (GSubDetailID5 = @GAccId AND @MainLevelCode = 5) OR (GSubDetailID6 = @GAccId AND @MainLevelCode = 6) OR (ISNULL(GCurrencyTypeID, @NG) = @GAccId AND @MainLevelCode = 7))
			AND (VM.SanadDate < @FDate OR VM.GSanadID = @GFirstSanadID) AND (VM.FinancialYear = @FinancialYear AND VM.Status <> 9)
			AND (ISNULL(GSubDetailID , @NG) = @NG OR ISNULL(GSubDetailID , @NG) IN (SELECT GSubDetailID FROM #SubDetail))
			AND (ISNULL(GSubDetailID5, @NG) = @NG OR ISNULL(GSubDetailID5, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
			AND (ISNULL(GSubDetailID6, @NG) = @NG OR ISNULL(GSubDetailID6, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
	INSERT INTO #SND (GAccId, AccCode, AccName, DebitBefore, CreditBefore, SumDebit, SumCredit, DebitBefore_Arzi, CreditBefore_Arzi, SumDebit_Arzi, SumCredit_Arzi)
	SELECT MainGAccId, #Coding.AccCode, #Coding.AccName, 0, 0, Debit, VM.Credit, 0, 0, CASE Debit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS SumDebit_Arzi,
		   CASE VM.Credit WHEN 0 THEN 0 ELSE ISNULL(CurrencyPrice, 0) END AS SumCredit_Arzi
	FROM #View_Moroor AS VM INNER JOIN #Coding ON VM.GAccID = #Coding.GAccID
	WHERE (@MainLevelCode < 4 OR (GSubDetailID = @GAccId AND @MainLevelCode = 4) OR (GSubDetailID5 = @GAccId AND @MainLevelCode = 5) OR (GSubDetailID6 = @GAccId AND @MainLevelCode = 6) OR (ISNULL(GCurrencyTypeID, @NG) = @GAccId AND @MainLevelCode = 7))
			AND (VM.SanadDate BETWEEN @FDate AND @TDate) AND (VM.FinancialYear = @FinancialYear AND VM.Status <> 9) AND VM.GSanadID <> @GFirstSanadID
			AND (ISNULL(GSubDetailID , @NG) = @NG OR ISNULL(GSubDetailID , @NG) IN (SELECT GSubDetailID FROM #SubDetail))
			AND (ISNULL(GSubDetailID5, @NG) = @NG OR ISNULL(GSubDetailID5, @NG) IN (SELECT GSubDetailID FROM #SubDetail))
			AND (ISNULL(GSubDetailID6, @NG) = @NG OR ISNULL(GSubDetailID6, @NG) IN (SELECT GSubDetailID FROM #SubDetail))

	SELECT GAccId, AccCode, AccName, SUM(DebitBefore) AS DebitBefore, SUM(CreditBefore) AS CreditBefore, SUM(SumDebit) AS SumDebit, SUM(SumCredit) AS SumCredit,
		SUM(DebitBefore_Arzi) AS DebitBefore_Arzi, SUM(CreditBefore_Arzi) AS CreditBefore_Arzi, SUM(SumDebit_Arzi) AS SumDebit_Arzi, SUM(SumCredit_Arzi) AS SumCredit_Arzi
	FROM #SND
	GROUP BY GAccId, AccCode, AccName
    ORDER BY CAST(AccCode AS bigint)

	DROP TABLE #SubDetail
	DROP TABLE #SND
	DROP TABLE #Coding
	DROP TABLE #View_Moroor
END";
            // For levels 4 to 7, the #SND filters also require the posting itself to carry @GAccId
            // in the matching column. An account listed in #Coding therefore contributes only
            // those postings, not all of its postings. Below level 4 that filter is skipped. After
            // #Coding is filled, the @LenCode cut and the UPDATE roll each account up to its
            // prefix, as in the account report. Example: at level 2 with children 1101 and 1102
            // and @LenCode 2, both rows get the prefix 11, and the GROUP BY merges them into one
            // result row.
            ExecuteCommand(sql);

            // Sub-detail drill-down. #Coding lists the sub-detail values, in the column chosen by
            // @LevelCode (4, 5, or anything else means 6), that appear on postings under the
            // chosen row. For levels 1 to 3, #MainCoding also restricts the postings to the
            // accounts under that row. At levels 4 to 7 #MainCoding stays empty, which is why its
            // filter is skipped with @MainLevelCode > 3. The null or zero-GUID entries are deleted
            // from #Coding, so postings with no sub-detail in the chosen column drop out. Names
            // come from tblSubDetailGroup through an inner join, so a sub-detail that has no row
            // there is left out of the result.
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
	@GFirstSanadID uniqueidentifier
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

	SELECT * INTO #View_Moroor FROM View_Moroor WHERE FinancialYear = @FinancialYear AND ISNULL(CreatedBy, '00000000-0000-0000-0000-000000000000') IN (SELECT GuCode FROM #Childs)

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
			AND (VM.SanadDate BETWEEN @FDate AND @TDate) AND (VM.FinancialYear = @FinancialYear AND VM.Status <> 9) AND VM.GSanadID <> @GFirstSanadID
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
            // #SND carries only GAccId and the amounts. Code and name are added by the final inner
            // join to tblSubDetailGroup, and SubDetailCode must be numeric text for the bigint
            // sort. The CASE that fills #Coding treats any @LevelCode other than 4 or 5 as 6, but
            // the #SND filter has branches only for 4, 5 and 6, so any other value returns no
            // rows. Example: @MainLevelCode 3 with @LevelCode 5 lists the GSubDetailID5 values on
            // postings of @GAccId, and #MainCoding, holding only @GAccId, limits the sums to that
            // account's postings.
            ExecuteCommand(sql);

            // Currency drill-down. It works like the sub-detail drill-down but groups by
            // GCurrencyTypeID. Postings with no currency are dropped. The four currency-price
            // columns are returned as their sums, and the order is CurrencyTypeCode cast to bigint.
            sql = @"ALTER PROCEDURE [dbo].[usp_MoroorRizArz]
(
	@GAccId uniqueidentifier,
	@MainLevelCode int,
	@FinancialYear int,
	@FDate nvarchar(10),
	@TDate nvarchar(10),
	@GuCode uniqueidentifier,
	@IsERP bit,
	@GFirstSanadID uniqueidentifier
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
			AND (VM.SanadDate BETWEEN @FDate AND @TDate) AND (VM.FinancialYear = @FinancialYear AND VM.Status <> 9) AND VM.GSanadID <> @GFirstSanadID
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
            // The currency is read straight from GCurrencyTypeID, with no level choice. Code and
            // name come from the final inner join to CurrencyType, so a currency type missing
            // there drops out, and CurrencyTypeCode must be numeric text for the bigint sort.
            // Example: @MainLevelCode 7 puts just @GAccId into #Coding, and the level-7 filter
            // keeps only postings in that currency, so the result has at most one row. With
            // @MainLevelCode 2, #Coding lists the currencies used on postings of @GAccId's
            // children, and #MainCoding limits the sums to those children.
            ExecuteCommand(sql);

            // This call runs only after all six procedures have been created and altered above, so
            // it can rely on them being present.
            MoroorHesab_By_Ali();
        }

        #endregion
    }
}
