/*
 * Brings the schema of tblSanadrad and related objects in a SQL Server database up to date by
 * sending fixed T-SQL batches through ExecuteCommand, one after another. Many objects are first
 * made with CREATE or ADD and then given their final body by ALTER, so the last definition is set
 * whether or not the object already existed. Only a few steps look at ExecuteCommand's bool
 * result: each gates a follow-up block on the constraint or column step before it. Every other
 * result is ignored and the next statement is sent anyway. The only state shared between steps is
 * the local sql string.
 */
using Dorsanex.Core;

namespace Dorsanex.Data
{
	public partial class FixTables
	{
		/// <summary>
		/// Runs every tblSanadrad change in a fixed order: currency columns, audit and tick
		/// columns, HasDuplicate, the tax columns, then the insert procedure and trigger that write
		/// those columns, and last the queries that read them. Columns are added before the
		/// procedure and trigger that name them.
		/// </summary>
		private void Sanadrad()
		{
			string sql = @"ALTER TABLE dbo.tblSanadrad ADD CONSTRAINT DF_tblSanadrad_CurrencyPrice DEFAULT 0 FOR CurrencyPrice
ALTER TABLE dbo.tblSanadrad ADD CONSTRAINT DF_tblSanadrad_CurrencyRate DEFAULT 0 FOR CurrencyRate";
			// The clean-up and NOT NULL change below run only when adding this default returned
			// true. SQL Server rejects a second constraint with the same name.
			if (ExecuteCommand(sql))
			{
				// Nulls have to be replaced first, because SQL Server refuses to make a column NOT
				// NULL while any row still holds a null.
				sql = @"UPDATE tblSanadrad SET
	CurrencyPrice = ISNULL(CurrencyPrice, 0),
	CurrencyRate = ISNULL(CurrencyRate, 0)";
				ExecuteCommand(sql);
				sql = @"ALTER TABLE dbo.tblSanadrad ALTER COLUMN CurrencyPrice Money NOT NULL
ALTER TABLE dbo.tblSanadrad ALTER COLUMN CurrencyRate Money NOT NULL";
				ExecuteCommand(sql);
			}
			// Both columns are nullable so existing rows can take them. They are filled from
			// tblSanad further down.
			sql = @"ALTER TABLE dbo.tblSanadrad ADD CreatedBy uniqueidentifier NULL, CreatedDate datetime NULL";
			ExecuteCommand(sql);
			sql = @"ALTER TABLE dbo.tblSanadrad ADD
	TikStatus int NULL,
	TikDate datetime NULL";
			ExecuteCommand(sql);
			sql = @"ALTER TABLE dbo.tblSanadrad ADD TikRahgiri nvarchar(10) NULL";
			ExecuteCommand(sql);
			// The tick clean-up below follows the same pattern as the currency block. Stored nulls
			// become 0, which is also the new default, and only then is the column made NOT NULL.
			sql = @"ALTER TABLE dbo.tblSanadrad ADD CONSTRAINT DF_tblSanadrad_TikStatus DEFAULT 0 FOR TikStatus";
			if (ExecuteCommand(sql))
			{
				sql = @"UPDATE dbo.tblSanadrad SET TikStatus = 0 WHERE TikStatus IS NULL";
				ExecuteCommand(sql);
				sql = @"ALTER TABLE dbo.tblSanadrad ALTER COLUMN TikStatus int NOT NULL";
				ExecuteCommand(sql);
				// These inserts sit inside the guarded block, so the four code rows 0 to 3 are
				// sent only in the call where adding the TikStatus default returned true. Code 0
				// is the same value as the column default.
				sql = @"INSERT INTO [TickStatus] ([TikStatusCode], [TikStatusTitle]) VALUES (0, N'بررسی نشده')
INSERT INTO [TickStatus] ([TikStatusCode], [TikStatusTitle]) VALUES (1, N'بدون مشکل')
INSERT INTO [TickStatus] ([TikStatusCode], [TikStatusTitle]) VALUES (2, N'دارای اختلاف')
INSERT INTO [TickStatus] ([TikStatusCode], [TikStatusTitle]) VALUES (3, N'بعدا بررسی شود')";
				ExecuteCommand(sql);
			}
			// The default has to be dropped before CurrencyPrice can change type, and then added
			// again. Null values are set to 0 first, so that the column can stay NOT NULL.
			sql = @"ALTER TABLE dbo.tblSanadrad DROP CONSTRAINT DF_tblSanadrad_CurrencyPrice
UPDATE dbo.tblSanadrad SET CurrencyPrice = 0 WHERE CurrencyPrice IS NULL
ALTER TABLE dbo.tblSanadrad ALTER COLUMN CurrencyPrice decimal(26, 8) NOT NULL
ALTER TABLE dbo.tblSanadrad ADD CONSTRAINT DF_tblSanadrad_CurrencyPrice DEFAULT 0 FOR CurrencyPrice";
			ExecuteCommand(sql);
			// Copies CreatedBy from the parent tblSanad row. A CreatedDate of exactly 10
			// characters goes through dbo.DateSHDTOMD. Any other length gets GETDATE(), and so
			// does null, because LEN of null is null and matches no WHEN. Only rows whose
			// CreatedBy is still null are touched, so rows already filled keep their values.
			sql = @"UPDATE dbo.tblSanadrad SET
	CreatedBy = dbo.tblSanad.CreatedBy,
	CreatedDate = CASE LEN(dbo.tblSanad.CreatedDate) WHEN 10 THEN dbo.DateSHDTOMD(dbo.tblSanad.CreatedDate) ELSE GETDATE() END
FROM dbo.tblSanadrad INNER JOIN dbo.tblSanad ON dbo.tblSanadrad.GSanadID = dbo.tblSanad.GSanadID
WHERE dbo.tblSanadrad.CreatedBy IS NULL";
			ExecuteCommand(sql);
			sql = @"ALTER TABLE dbo.tblSanadrad ALTER COLUMN CurrencyPrice decimal(26, 8) NOT NULL";
			ExecuteCommand(sql);
			sql = @"ALTER TABLE [dbo].[tblSanadrad] ALTER COLUMN [Description] nvarchar(1000)";
			ExecuteCommand(sql);
			// Adding a NOT NULL column with a default makes SQL Server write 0 into every existing
			// row, so no separate clean-up is needed.
			sql = @"ALTER TABLE dbo.tblSanadrad ADD ArticleTypeCode int NOT NULL CONSTRAINT DF_tblSanadrad_ArticleTypeCode DEFAULT 0";
			ExecuteCommand(sql);
			sql = @"ALTER TABLE dbo.tblSanadrad ADD HasDuplicate bit NOT NULL CONSTRAINT DF_tblSanadrad_HasDuplicate DEFAULT 0";
			// The backfill runs only when adding the column returned true, since the add has just
			// set every row to 0.
			if (ExecuteCommand(sql))
			{
				// Each of the three updates marks a row when two of its three sub-detail slots
				// hold the same value and that value is neither null nor the empty guid. For
				// example, GSubDetailID = GSubDetailID5 = X with GSubDetailID6 null is caught
				// here. Two nulls never match, because comparing null with null is not true.
				sql = @"UPDATE dbo.tblSanadrad SET HasDuplicate = 1 WHERE GSubDetailID = GSubDetailID5 AND ISNULL(GSubDetailID5, '00000000-0000-0000-0000-000000000000') <> '00000000-0000-0000-0000-000000000000'";
				ExecuteCommand(sql);
				sql = @"UPDATE dbo.tblSanadrad SET HasDuplicate = 1 WHERE GSubDetailID = GSubDetailID6 AND ISNULL(GSubDetailID6, '00000000-0000-0000-0000-000000000000') <> '00000000-0000-0000-0000-000000000000'";
				ExecuteCommand(sql);
				sql = @"UPDATE dbo.tblSanadrad SET HasDuplicate = 1 WHERE GSubDetailID5 = GSubDetailID6 AND ISNULL(GSubDetailID5, '00000000-0000-0000-0000-000000000000') <> '00000000-0000-0000-0000-000000000000'";
				ExecuteCommand(sql);
			}

			// The tax columns are added without NOT NULL or a default, so existing rows get null.
			sql = @"ALTER TABLE dbo.tblSanadrad ADD
	TaxId nvarchar(50),
	TaxIdDateTime datetime,
	TaxIdUserId uniqueidentifier";
			ExecuteCommand(sql);

			// Inserts one row per call. Every parameter after @GCompanyID has a default, so older
			// callers that pass only the first fourteen still work. The TaxId fields then default
			// to an empty string and the empty guid. With NOCOUNT OFF, the affected-row count is
			// reported back. The insert goes into tblSanadrad and so passes through the INSTEAD OF
			// trigger defined next.
			sql = @"ALTER PROCEDURE [dbo].[stp_tblSanadrad]
(
	@GSanadID uniqueidentifier,
	@GAccID uniqueidentifier,
	@Debit numeric(18),
	@Credit numeric(18),
	@AccKind tinyint,
	@SerialId int,
	@Description nvarchar(1000),
	@GSubDetailID uniqueidentifier,
	@GSubDetailID5 uniqueidentifier,
	@GSubDetailID6 uniqueidentifier,
	@GCurrencyTypeID uniqueidentifier,
	@CurrencyPrice decimal(26, 8),
	@CurrencyRate money,
	@GCompanyID uniqueidentifier,
	@VatKind int = 0,
	@MashmolKind int = 0,
	@GSubDetailIDVAT uniqueidentifier = '00000000-0000-0000-0000-000000000000',
    @CreatedBy uniqueidentifier = '00000000-0000-0000-0000-000000000000',
    @CreatedDate datetime = NULL,
    @ArticleTypeCode int = 0,
    @TaxId nvarchar(50) = '',
    @TaxIdDateTime datetime = NULL,
	@TaxIdUserId uniqueidentifier = '00000000-0000-0000-0000-000000000000'
)
AS
SET NOCOUNT OFF;
INSERT INTO tblSanadrad([GSanadID], [GAccID], [Debit], [Credit], [AccKind], [SerialId], [Description], [GSubDetailID], [GSubDetailID5], [GSubDetailID6],
	[GCurrencyTypeID], [CurrencyPrice], [CurrencyRate], [GCompanyID], VATKind, MashmolKind, GSubDetailIDVAT, CreatedBy, CreatedDate, ArticleTypeCode,
    [TaxId], [TaxIdDateTime], [TaxIdUserId])
VALUES (@GSanadID, @GAccID, @Debit, @Credit, @AccKind, @SerialId, @Description, @GSubDetailID, @GSubDetailID5, @GSubDetailID6, @GCurrencyTypeID,
	@CurrencyPrice, @CurrencyRate, @GCompanyID, @VatKind, @MashmolKind, @GSubDetailIDVAT, @CreatedBy, @CreatedDate, @ArticleTypeCode,
    @TaxId, @TaxIdDateTime, @TaxIdUserId)";
			ExecuteCommand(sql);
			// The values of GSubDetailID, GSubDetailID5 and GSubDetailID6 across all inserted rows
			// are stacked into one list. Nulls and the empty guid are left out, and any value
			// counted more than once sets @HasDuplicate. On a duplicate it raises a severity 16
			// error and returns before its own INSERT, so no row of that batch is stored. The
			// INSERT inside an INSTEAD OF trigger on the same table does not fire the trigger
			// again.
			sql = @"CREATE TRIGGER [dbo].[tblSanadrad_IU] ON tblSanadrad
INSTEAD OF INSERT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @HasDuplicate BIT = 0;
    DECLARE @NG uniqueidentifier = '00000000-0000-0000-0000-000000000000';
    -- بررسی تمام حالات ممکن برای تکراری بودن
    SELECT @HasDuplicate = 1
    FROM (
        SELECT i.GSubDetailID AS val FROM inserted i
        UNION ALL
        SELECT i.GSubDetailID5 FROM inserted i
        UNION ALL
        SELECT i.GSubDetailID6 FROM inserted i
    ) AS values_check
    WHERE ISNULL(val, @NG) <> @NG
	GROUP BY val
	HAVING COUNT(*) > 1
    IF @HasDuplicate = 1
    BEGIN
        RAISERROR('خطا: مقادیر فیلدهای تفصیلی و سطح 5 و سطح 6 نباید تکراری باشند', 16, 1);
        RETURN;
    END
    -- ثبت داده‌ها در صورت عدم وجود تکراری
    INSERT INTO tblSanadrad (GSanadradID, GSanadID, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, GCurrencyTypeID, Debit, Credit,
							 AccKind, SerialId, [Description], CurrencyPrice, CurrencyRate, GSerialId, GSubDetailIDVAT, MashmolKind,
							 VATKind, GCompanyID, CreatedBy, CreatedDate, TikStatus, TikDate, TikRahgiri, ArticleTypeCode)
    SELECT GSanadradID, GSanadID, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, GCurrencyTypeID, Debit, Credit,
							 AccKind, SerialId, [Description], CurrencyPrice, CurrencyRate, GSerialId, GSubDetailIDVAT, MashmolKind,
							 VATKind, GCompanyID, CreatedBy, CreatedDate, TikStatus, TikDate, TikRahgiri, ArticleTypeCode
    FROM INSERTED
END";
			ExecuteCommand(sql);

			// ALTER follows CREATE so that a database that already has the trigger also gets this
			// body. The TOP 1 subqueries still set @HasDuplicate from the first inserted row only,
			// but with the error branch commented out nothing reads it.
			// The HasDuplicate value stored on each row is worked out from that row's own three slots.
			sql = @"ALTER TRIGGER [dbo].[tblSanadrad_IU] ON [dbo].[tblSanadrad]
INSTEAD OF INSERT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @HasDuplicate BIT = 0;
    DECLARE @NG uniqueidentifier = '00000000-0000-0000-0000-000000000000';
    -- بررسی تمام حالات ممکن برای تکراری بودن
    SELECT @HasDuplicate = 1
    FROM (
        SELECT TOP 1 i.GSubDetailID AS val FROM inserted i
        UNION ALL
        SELECT TOP 1 i.GSubDetailID5 FROM inserted i
        UNION ALL
        SELECT TOP 1 i.GSubDetailID6 FROM inserted i
    ) AS values_check
    WHERE ISNULL(val, @NG) <> @NG
	GROUP BY val
	HAVING COUNT(*) > 1
    --IF @HasDuplicate = 1
    --BEGIN
    --    RAISERROR('خطا: مقادیر فیلدهای تفصیلی و سطح 5 و سطح 6 نباید تکراری باشند', 16, 1);
    --    RETURN;
    --END
    -- ثبت داده‌ها در صورت عدم وجود تکراری
    INSERT INTO tblSanadrad (GSanadradID, GSanadID, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, GCurrencyTypeID, Debit, Credit,
							 AccKind, SerialId, [Description], CurrencyPrice, CurrencyRate, GSerialId, GSubDetailIDVAT, MashmolKind,
							 VATKind, GCompanyID, CreatedBy, CreatedDate, TikStatus, TikDate, TikRahgiri, ArticleTypeCode, HasDuplicate,
                             TaxId, TaxIdDateTime, TaxIdUserId)
    SELECT GSanadradID, GSanadID, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, GCurrencyTypeID, Debit, Credit,
							 AccKind, SerialId, [Description], CurrencyPrice, CurrencyRate, GSerialId, GSubDetailIDVAT, MashmolKind,
							 VATKind, GCompanyID, CreatedBy, CreatedDate, TikStatus, TikDate, TikRahgiri, ArticleTypeCode,
							 CASE WHEN (GSubDetailID = GSubDetailID5 AND ISNULL(GSubDetailID5, @NG) <> @NG)
								OR (GSubDetailID = GSubDetailID6 AND ISNULL(GSubDetailID6, @NG) <> @NG)
								OR (GSubDetailID5 = GSubDetailID6 AND ISNULL(GSubDetailID5, @NG) <> @NG) THEN 1 ELSE 0 END,
                             TaxId, TaxIdDateTime, TaxIdUserId
    FROM INSERTED
END";
			ExecuteCommand(sql);

			// Returns total debit minus total credit for one account code in one financial year.
			// Passing an empty string for a sub-detail code turns that filter off. A non-empty
			// code needs a matching joined row, so the LEFT JOIN then acts like an inner one. A
			// null code matches nothing and gives no rows. With no matching rows, both SUMs are
			// null and SumRemain is null. Debits of 500 and 300 with a credit of 200 give 600.
			sql = @"CREATE PROCEDURE [dbo].[usp_GetSumDebitCredit]
(
	@FinancialYear int,
	@AccCode nvarchar(20),
	@SubDetailCode nvarchar(20),
	@SubDetailCode5 nvarchar(20),
	@SubDetailCode6 nvarchar(20)
)
AS
SELECT SUM(Debit) - SUM(Srad.Credit) AS SumRemain
FROM tblSanadrad AS Srad INNER JOIN tblSanad ON Srad.GSanadID = tblSanad.GSanadID INNER JOIN
	tblCoding AS Cd ON Cd.GAccID = Srad.GAccID LEFT OUTER JOIN
	tblSubDetailGroup AS Sdtl4 ON Srad.GSubDetailID = Sdtl4.GSubDetailID LEFT OUTER JOIN
	tblSubDetailGroup AS Sdtl5 ON Srad.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
	tblSubDetailGroup AS Sdtl6 ON Srad.GSubDetailID6 = Sdtl6.GSubDetailID
WHERE FinancialYear = @FinancialYear
	AND Cd.AccCode = @AccCode
	AND (Sdtl4.SubDetailCode = @SubDetailCode OR @SubDetailCode = '')
	AND (Sdtl5.SubDetailCode = @SubDetailCode5 OR @SubDetailCode5 = '')
	AND (Sdtl6.SubDetailCode = @SubDetailCode6 OR @SubDetailCode6 = '')";
			ExecuteCommand (sql);

			// Totals debit and credit per account for one customer. The customer must sit in the
			// GSubDetailID slot, because slots 5 and 6 are not joined. SanadDate and @ToDate are
			// compared as nvarchar, so the cut-off follows string order. That order is right only
			// when both use the same fixed-width layout.
			sql = @"CREATE PROCEDURE usp_GetRemainPrice
(
	@CustomerCode nvarchar(50),
	@AccYear int,
	@ToDate nvarchar(10)
)
AS
BEGIN
	SELECT  c.AccCode, c.AccName, Sum(sr.Debit) as Debit, Sum(sr.Credit) as Credit
	From tblSanad s Inner Join
		tblSanadrad sr On s.GSanadID = sr.GSanadID Inner Join
		tblSubDetailGroup sdg On sdg.GSubDetailID = sr.GSubDetailID Inner Join
		tblCoding c On c.GAccID = sr.GAccID
	Where s.FinancialYear = @AccYear
		And s.SanadDate <= @ToDate
		And sdg.SubDetailCode = @CustomerCode
	Group By c.AccCode, c.AccName
END";
			ExecuteCommand(sql);

			// Only the first five characters of @FromDate are kept and '01/01' is appended to form
			// the lower bound, so the rest of @FromDate is ignored. A document is included only if
			// its creator is listed as a child of @GuCode in TUA_ChildUser.
			sql = @"CREATE FUNCTION [dbo].[fun_Sanadrad]
(
	@GuCode uniqueidentifier,
	@FromDate nvarchar(10),
	@ToDate nvarchar(10),
	@ISERP bit
)
RETURNS TABLE
AS
	RETURN
	(
		SELECT tblSanadrad.*
		FROM   tblSanad INNER JOIN tblSanadrad ON tblSanad.GSanadID = tblSanadrad.GSanadID
		WHERE  tblSanad.SanadDate BETWEEN SUBSTRING(@FromDate, 1 , 5) + '01/01' AND @ToDate
			AND tblSanad.CreatedBy IN (SELECT GuCode FROM TUA_ChildUser WHERE ParentGuCode = @GuCode)
			AND (
				(@ISERP = 0
					AND (ISNULL(tblSanadrad.GSubDetailID,  '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000' OR tblSanadrad.GSubDetailID  IN (SELECT GSubDetailId FROM SubDetailUser WHERE GuCode = @GuCode))
					AND (ISNULL(tblSanadrad.GSubDetailID5, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000' OR tblSanadrad.GSubDetailID5 IN (SELECT GSubDetailId FROM SubDetailUser WHERE GuCode = @GuCode))
					AND (ISNULL(tblSanadrad.GSubDetailID6, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000' OR tblSanadrad.GSubDetailID6 IN (SELECT GSubDetailId FROM SubDetailUser WHERE GuCode = @GuCode)))
				OR
				(@ISERP = 1
					AND (ISNULL(tblSanadrad.GSubDetailID,  '00000000-0000-0000-0000-000000000000') IN (SELECT GSubDetailId FROM SubDetailUser WHERE GuCode = @GuCode))
					AND (ISNULL(tblSanadrad.GSubDetailID5, '00000000-0000-0000-0000-000000000000') IN (SELECT GSubDetailId FROM SubDetailUser WHERE GuCode = @GuCode))
					AND (ISNULL(tblSanadrad.GSubDetailID6, '00000000-0000-0000-0000-000000000000') IN (SELECT GSubDetailId FROM SubDetailUser WHERE GuCode = @GuCode)))
				)
	)";
			ExecuteCommand(sql);

			// ALTER follows CREATE so this body is applied when the function already exists.
			sql = @"ALTER FUNCTION [dbo].[fun_Sanadrad]
(
	@GuCode uniqueidentifier,
	@FromDate nvarchar(10),
	@ToDate nvarchar(10),
	@ISERP bit
)
RETURNS TABLE
AS
	RETURN
	(
		SELECT tblSanadrad.*
		FROM   tblSanad INNER JOIN tblSanadrad ON tblSanad.GSanadID = tblSanadrad.GSanadID
		WHERE  tblSanad.SanadDate BETWEEN SUBSTRING(@FromDate, 1 , 5) + '01/01' AND @ToDate
			AND tblSanad.CreatedBy IN (SELECT GuCode FROM TUA_ChildUser WHERE ParentGuCode = @GuCode)
			AND (
				(@ISERP = 0
					AND (ISNULL(tblSanadrad.GSubDetailID,  '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000' OR tblSanadrad.GSubDetailID  IN (SELECT GSubDetailId FROM SubDetailUser WHERE GuCode = @GuCode))
					AND (ISNULL(tblSanadrad.GSubDetailID5, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000' OR tblSanadrad.GSubDetailID5 IN (SELECT GSubDetailId FROM SubDetailUser WHERE GuCode = @GuCode))
					AND (ISNULL(tblSanadrad.GSubDetailID6, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000' OR tblSanadrad.GSubDetailID6 IN (SELECT GSubDetailId FROM SubDetailUser WHERE GuCode = @GuCode)))
				OR
				(@ISERP = 1
					AND (ISNULL(tblSanadrad.GSubDetailID,  '00000000-0000-0000-0000-000000000000') IN (SELECT GSubDetailId FROM SubDetailUser WHERE GuCode = @GuCode))
					AND (ISNULL(tblSanadrad.GSubDetailID5, '00000000-0000-0000-0000-000000000000') IN (SELECT GSubDetailId FROM SubDetailUser WHERE GuCode = @GuCode))
					AND (ISNULL(tblSanadrad.GSubDetailID6, '00000000-0000-0000-0000-000000000000') IN (SELECT GSubDetailId FROM SubDetailUser WHERE GuCode = @GuCode)))
				)
	)";
			ExecuteCommand(sql);
		}

		/// <summary>
		/// Creates View_SPT and then ALTERs it. The ALTER body adds OperKind and its title, and it
		/// is the one that ends up in place whether or not the view existed.
		/// </summary>
		private void View_SPT()
		{
			// PriceKind is 1 when Debit is above 0 and 2 otherwise, including a zero debit. SndTP
			// checks the WHEN branches in order, and the first match wins. A document listed as
			// GFirstSanadID gives 1 even if it is also a closing document. Rows with Status 9 are
			// left out. The inner join to the parent account drops lines whose account has no
			// parent.
			string sql = @"CREATE VIEW dbo.View_SPT AS
SELECT SanadradId, GSanadradId, Snd.GSanadID, Snd.SanadNo, Snd.SanadDate, Snd.SanadDesc, Snd.FinancialYear, Kol.AccCode AS KolAccCode,
	Kol.AccName AS KolAccName, Moin.AccCode, Moin.AccName, Sdtl4.SubDetailCode, Sdtl4.SubDetailName, Sdtl5.SubDetailCode AS SubDetailCode5,
	Sdtl5.SubDetailName AS SubDetailName5, Sdtl6.SubDetailCode AS SubDetailCode6, Sdtl6.SubDetailName AS SubDetailName6, Srad.[Description],
	Debit, Srad.Credit, CASE WHEN Debit > 0 THEN 1 ELSE 2 END AS PriceKind,
	CASE WHEN Snd.GSanadID IN (SELECT [GFirstSanadID] FROM [tblGlobalValue] WHERE [GFirstSanadID] IS NOT NULL) THEN 1
		 WHEN Snd.GSanadID IN (SELECT [GCloseTempSanadID] FROM [tblGlobalValue] WHERE [GCloseTempSanadID] IS NOT NULL) THEN 3
		 WHEN Snd.GSanadID IN (SELECT [GCloseYearSanadID] FROM [tblGlobalValue] WHERE [GCloseYearSanadID] IS NOT NULL) THEN 4 ELSE 2 END AS SndTP
FROM  dbo.tblSanad AS Snd INNER JOIN
	dbo.tblSanadrad AS Srad ON Snd.GSanadID = Srad.GSanadID INNER JOIN
	dbo.tblCoding AS Moin ON Srad.GAccID = Moin.GAccID INNER JOIN
	dbo.tblCoding AS Kol ON Moin.GParentID = Kol.GAccID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl4 ON Sdtl4.GSubDetailID = Srad.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl5 ON Sdtl5.GSubDetailID = GSubDetailID5 LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl6 ON Sdtl6.GSubDetailID = GSubDetailID6
WHERE Snd.[Status] <> 9";
			ExecuteCommand(sql);

			// OperKind is joined with INNER JOIN, so documents whose OperKind is null or has no
			// row in OperKind disappear from this version of the view.
			sql = @"ALTER VIEW [dbo].[View_SPT] AS
SELECT SanadradId, GSanadradId, Snd.GSanadID, Snd.SanadNo, Snd.SanadDate, Snd.SanadDesc, Snd.FinancialYear, Kol.AccCode AS KolAccCode,
	Kol.AccName AS KolAccName, Moin.AccCode, Moin.AccName, Sdtl4.SubDetailCode, Sdtl4.SubDetailName, Sdtl5.SubDetailCode AS SubDetailCode5,
	Sdtl5.SubDetailName AS SubDetailName5, Sdtl6.SubDetailCode AS SubDetailCode6, Sdtl6.SubDetailName AS SubDetailName6, Srad.[Description],
	Debit, Srad.Credit, CASE WHEN Debit > 0 THEN 1 ELSE 2 END AS PriceKind, Snd.OperKind, Opk.Title AS OperKindName,
	CASE WHEN Snd.GSanadID IN (SELECT [GFirstSanadID] FROM [tblGlobalValue] WHERE [GFirstSanadID] IS NOT NULL) THEN 1
		 WHEN Snd.GSanadID IN (SELECT [GCloseTempSanadID] FROM [tblGlobalValue] WHERE [GCloseTempSanadID] IS NOT NULL) THEN 3
		 WHEN Snd.GSanadID IN (SELECT [GCloseYearSanadID] FROM [tblGlobalValue] WHERE [GCloseYearSanadID] IS NOT NULL) THEN 4 ELSE 2 END AS SndTP
FROM  dbo.tblSanad AS Snd INNER JOIN
	dbo.OperKind AS Opk ON Snd.OperKind = Opk.Code INNER JOIN
	dbo.tblSanadrad AS Srad ON Snd.GSanadID = Srad.GSanadID INNER JOIN
	dbo.tblCoding AS Moin ON Srad.GAccID = Moin.GAccID INNER JOIN
	dbo.tblCoding AS Kol ON Moin.GParentID = Kol.GAccID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl4 ON Sdtl4.GSubDetailID = Srad.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl5 ON Sdtl5.GSubDetailID = GSubDetailID5 LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl6 ON Sdtl6.GSubDetailID = GSubDetailID6
WHERE Snd.[Status] <> 9";
			ExecuteCommand(sql);
		}

		/// <summary>
		/// The rename touches both codes 3 and 4, so they end up with the same name. The new
		/// ChkpStatusUser table links a one-character status code to a user GuCode, with no foreign
		/// key declared. CREATE TABLE fails when the table already exists.
		/// </summary>
		private void ChkpStatus()
		{
			string sql = @"UPDATE ChkpStatus SET ChkpStatusName = N'ابطال شده' WHERE ChkpStatusCode IN (3, 4)";
			ExecuteCommand(sql);
			sql = @"CREATE TABLE [dbo].[ChkpStatusUser](
	[ChkpStatusUserId] [int] IDENTITY(1,1) NOT NULL,
	[ChkpStatusCode] [char](1) NOT NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_ChkpStatusUser] PRIMARY KEY CLUSTERED
(
	[ChkpStatusUserId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
			ExecuteCommand(sql);
		}

		private void Tankhah()
		{
			// Only ALTER is sent, so View_Tankhah has to exist already. The three sub-detail slots
			// are LEFT JOINed, so a missing sub-detail gives null names and the row is kept. The
			// account join is INNER, so rows without a matching tblCoding row drop out.
			string sql = @"ALTER VIEW [dbo].[View_Tankhah]
AS
SELECT tn.TankhahID, tn.GTankhahID, tn.TankhahName, tn.FirstPrice, tn.GCompanyID, tn.GAccID, Cd.AccCode, Cd.AccName, tn.GTafzilID,
	Sdtl4.SubDetailCode AS TafzilCode, Sdtl4.SubDetailName AS TafzilName, tn.GTafzilID5, Sdtl5.SubDetailCode AS TafzilCode5,
	Sdtl5.SubDetailName AS TafzilName5, tn.GTafzilID6, Sdtl6.SubDetailCode AS TafzilCode6, Sdtl6.SubDetailName AS TafzilName6
FROM dbo.TanKhah AS tn INNER JOIN dbo.tblCoding AS Cd ON tn.GAccID = Cd.GAccID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl4 ON tn.GTafzilID = Sdtl4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl5 ON tn.GTafzilID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl6 ON Sdtl6.GSubDetailID = tn.GTafzilID6";
			ExecuteCommand(sql);
		}
	}
}
