/*
 * Installs six report stored procedures in SQL Server by passing SQL text to ExecuteCommand one
 * statement per call, then calls one more setup method. Each procedure is first created with a
 * minimal body and then altered to its full definition, so every ALTER has an existing procedure
 * to change. All six share one pattern: collect subordinate users and visible sub-details into
 * temp tables, copy the year's View_Moroor rows into #View_Moroor, split amounts into before-range
 * and in-range columns of #SND, then sum #SND per key. They differ in the key (account, sub-detail
 * or currency) and in how drill-down variants pick keys from a selected node.
 */
using System;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs in a fixed order: all six CREATE statements first, then the six ALTER statements
        /// that hold the real report logic, and finally the further setup call at the end. Each
        /// procedure name appears in exactly one CREATE and one ALTER, so adding a report here
        /// means adding both statements and keeping the CREATE ahead of its ALTER.
        /// </summary>
        private void MoroorHesab()
        {
            // Creates usp_MoroorAccReport with a one-line body that reads the top row of tblSanad;
            // that body is overwritten by the ALTER further down. SQL Server rejects ALTER
            // PROCEDURE on a name that does not exist, so this CREATE is what lets the later ALTER
            // succeed on a database that never had the procedure.
            string command_text = "CREATE PROCEDURE [dbo].[usp_MoroorAccReport]\r\nAS\r\nSELECT TOP 1 * FROM tblSanad";
            // Every statement goes through its own ExecuteCommand call because SQL Server requires
            // CREATE PROCEDURE and ALTER PROCEDURE to be the first statement in their batch, so
            // two definitions cannot share one command text.
            ExecuteCommand(command_text);
            command_text = "CREATE PROCEDURE [dbo].[usp_MoroorTafzilReport]\r\nAS\r\nSELECT TOP 1 * FROM tblSanad";
            ExecuteCommand(command_text);
            command_text = "CREATE PROCEDURE [dbo].[usp_MoroorArziReport]\r\nAS\r\nSELECT TOP 1 * FROM tblSanad";
            ExecuteCommand(command_text);
            command_text = "CREATE PROCEDURE [dbo].[usp_MoroorRizAcc]\r\nAS\r\nSELECT TOP 1 * FROM tblSanad";
            ExecuteCommand(command_text);
            command_text = "CREATE PROCEDURE [dbo].[usp_MoroorRizTafzil]\r\nAS\r\nSELECT TOP 1 * FROM tblSanad";
            ExecuteCommand(command_text);
            command_text = "CREATE PROCEDURE [dbo].[usp_MoroorRizArz]\r\nAS\r\nSELECT TOP 1 * FROM tblSanad";
            // From here on all six procedure names exist, so the six ALTER statements below may
            // each assume their target is present; they do not depend on one another.
            ExecuteCommand(command_text);

            // Per-account turnover. #Childs holds the GuCode of every user whose ParentGuCode is
            // @GuCode, plus @NG; ISNULL maps a NULL CreatedBy to @NG, so such rows pass the user
            // filter. #SubDetail starts with an @NG row and is filled from SubDetailGroup when
            // @IsERP is 1, or from fun_DetailGroup joined to tblSubDetailGroup otherwise. A
            // View_Moroor row counts only if each of GSubDetailID, GSubDetailID5 and GSubDetailID6
            // is NULL, @NG or listed in #SubDetail. #Coding cuts each account code to its first
            // @LenCode characters. The UPDATE then takes the name and GAccID of the tblCoding row
            // with that shorter code.
            command_text = @"ALTER PROCEDURE [dbo].[usp_MoroorAccReport]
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
            // #SND gets each row either as before-range (SanadDate below @FDate, or the sanad
            // @GFirstSanadID whatever its date) or as in-range (BETWEEN, so both ends count, and
            // never @GFirstSanadID). A row dated exactly @FDate lands in SumDebit, not
            // DebitBefore. Dates are nvarchar and compare as strings, so they order correctly only
            // at equal width. With @LenCode 3, accounts 10101 and 10102 both map to code 101 and
            // sum into one line. A code with no tblCoding match keeps MainGAccId @NG and an empty
            // name. @GParentId NULL keeps all lines; otherwise only its direct children remain.
            // The bigint cast sorts 9 before 10.
            ExecuteCommand(command_text);
            // Per-sub-detail turnover. #Coding holds the distinct sub-details from #SubDetail
            // whose GDetailID equals @GDetailId, or all of them when @GDetailId is NULL. Code and
            // name come from SubDetailCode and SubDetailName. @LevelCode chooses which View_Moroor
            // column is joined to #Coding: 4 uses GSubDetailID, 5 uses GSubDetailID5, 6 uses
            // GSubDetailID6. #SND is created explicitly with decimal(18, 0) columns rather than by
            // SELECT INTO, because the three branches each insert into it, so the table must exist
            // before whichever branch runs.
            command_text = @"ALTER PROCEDURE [dbo].[usp_MoroorTafzilReport]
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
            // Any @LevelCode other than 4, 5 or 6 skips every branch and leaves #SND empty, so the
            // final SELECT still runs and returns no rows. The visibility filter on all three
            // sub-detail columns still applies on top of the level join, so a row whose joined
            // sub-detail is visible but whose other sub-detail columns are not visible is left
            // out. AccCode is nvarchar and the result is sorted as text, so code 10 comes before 9
            // here, unlike the account reports.
            ExecuteCommand(command_text);
            // Per-currency turnover. #Coding is filled from CurrencyType, with GCurrencyTypeID as
            // the key, CurrencyTypeID as AccCode and CurrencyTypeName as AccName. View_Moroor rows
            // join on GCurrencyTypeID, so a row with a NULL currency never matches and adds
            // nothing. The user filter, the sub-detail filter and the before-range and in-range
            // split work the same way as in the account report. Lines are ordered by AccName,
            // which is the currency name.
            command_text = @"ALTER PROCEDURE [dbo].[usp_MoroorArziReport]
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
            // In every procedure an _Arzi column holds CurrencyPrice, not an amount: it is 0 when
            // the matching Debit or Credit is 0, and also 0 when CurrencyPrice is NULL. For
            // example, a row with Debit 500, Credit 0 and CurrencyPrice 30 adds 30 to
            // DebitBefore_Arzi and 0 to CreditBefore_Arzi. Two such debit rows priced 30 and 40
            // therefore sum to 70, not to 500 times the price.
            ExecuteCommand(command_text);
            // Drill-down to accounts under a selected node @GAccId, with @MainLevelCode saying
            // what that node is. Value 1 takes the accounts two levels down (children of its
            // children), 2 takes its direct children, and 3 takes the account itself. Values 4, 5
            // and 6 take every account used on a tblSanadrad line whose GSubDetailID,
            // GSubDetailID5 or GSubDetailID6 equals @GAccId, and 7 does the same through
            // GCurrencyTypeID. Any other value leaves #Coding empty and the procedure returns no
            // rows. AccCode is cut to @LenCode characters, and the UPDATE rolls each account up to
            // the tblCoding row carrying that shorter code.
            command_text = @"ALTER PROCEDURE [dbo].[usp_MoroorRizAcc]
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
            // For levels 4 to 7, #Coding only names the accounts involved, so the WHERE repeats
            // the match on each View_Moroor row. For example, with @MainLevelCode 5, if accounts A
            // and B appear beside sub-detail X, only rows on A or B whose GSubDetailID5 is X are
            // counted, not every row of A and B. For levels below 4 the first condition is already
            // true and every row of the chosen accounts counts. The result is sorted by AccCode
            // cast to bigint.
            ExecuteCommand(command_text);
            // Drill-down to the sub-details used under a selected node. @MainLevelCode picks the
            // node kind, using the same meanings 1 to 7 as the account drill-down. @LevelCode
            // picks the sub-detail column: 4 is GSubDetailID, 5 is GSubDetailID5, and any other
            // value is GSubDetailID6 in the CASE. The WHERE, however, accepts only 4, 5 or 6, so
            // other values return no rows. For levels 1 to 3, #MainCoding holds the accounts in
            // scope, and rows must be on those accounts. This keeps a sub-detail used elsewhere
            // from adding amounts outside the node. For levels 4 to 7 it stays empty and is
            // bypassed by @MainLevelCode > 3.
            command_text = @"ALTER PROCEDURE [dbo].[usp_MoroorRizTafzil]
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
            // The DELETE before #View_Moroor is filled removes NULL and @NG ids from #Coding, so
            // rows with nothing in the chosen sub-detail column do not form a line. The inner join
            // to tblSubDetailGroup supplies each line's code and name, and drops any id with no
            // row there. Lines are ordered numerically by SubDetailCode cast to bigint.
            ExecuteCommand(command_text);
            // Drill-down to the currencies used under a selected node. @MainLevelCode chooses the
            // node kind with the same meanings 1 to 7 as the other drill-downs. #Coding gathers
            // the distinct GCurrencyTypeID values from tblSanadrad lines in scope, and #MainCoding
            // limits levels 1 to 3 to the accounts in scope. The DELETE then drops NULL and @NG
            // currency ids. Each View_Moroor row is counted under its own GCurrencyTypeID, and
            // only when that currency is listed in #Coding.
            command_text = @"ALTER PROCEDURE [dbo].[usp_MoroorRizArz]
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
		0 AS DebitBefore_Arzi, 0 AS CreditBefore_Arzi, 0 AS SumDebit_Arzi, 0 AS SumCredit_Arzi
	FROM #SND INNER JOIN CurrencyType ON #SND.GAccId = CurrencyType.GCurrencyTypeID
	GROUP BY GAccId, CurrencyTypeCode, CurrencyTypeName
    ORDER BY CAST(CurrencyTypeCode AS bigint)
	DROP TABLE #SubDetail
	DROP TABLE #SND
	DROP TABLE #Coding
	DROP TABLE #View_Moroor
END";
            // The final SELECT joins #SND to CurrencyType for CurrencyTypeCode and
            // CurrencyTypeName, so a currency id missing from CurrencyType drops out. It sums only
            // the four plain amounts. The four _Arzi columns are returned as the constant 0,
            // whatever #SND holds. Lines are sorted by CurrencyTypeCode cast to bigint.
            ExecuteCommand(command_text);
            // Runs only after all six procedures have been altered, so any setup it does can rely
            // on their final definitions being in place.
            MoroorHesab_By_Ali();
        }
    }
}
