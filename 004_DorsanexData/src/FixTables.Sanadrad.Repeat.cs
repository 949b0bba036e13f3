/*
 * Upgrades the voucher line table tblSanadrad and the SQL objects that depend on it by sending a
 * fixed sequence of SQL batches through ExecuteCommand. The boolean result of ExecuteCommand is
 * kept in continueNext and decides whether follow-up batches run. Within Sanadrad the order
 * matters, because the procedure and the trigger name columns that earlier batches add. Several
 * objects are sent as a CREATE followed by an ALTER, so a database that lacks the object gets it
 * and an existing one ends up with the ALTER's definition. ChkpStatus and Tankhah make small
 * standalone changes to cheque status data and to a fund view.
 */
using Dorsanex.CommonLibrary;

namespace Dorsanex.Data
{
    // ReSharper disable once InconsistentNaming
    public partial class FixTables
    {
        #region Dabir

        /// <summary>
        /// Runs every tblSanadrad batch in a fixed order, each through ExecuteCommand. Most results
        /// are ignored, so one failed batch does not stop the batches that follow it.
        /// </summary>
        private void Sanadrad()
        {
            string cmdText = @"ALTER TABLE dbo.tblSanadrad ADD CONSTRAINT DF_tblSanadrad_CurrencyPrice DEFAULT 0 FOR CurrencyPrice
ALTER TABLE dbo.tblSanadrad ADD CONSTRAINT DF_tblSanadrad_CurrencyRate DEFAULT 0 FOR CurrencyRate";
            // The backfill and NOT NULL change below are tied to this batch, so they run only in
            // the pass where the two defaults were newly added.
            bool continueNext = ExecuteCommand(cmdText);
            if (continueNext)
            {
                // Null currency values must be replaced before the next batch, because ALTER
                // COLUMN ... NOT NULL is rejected while any row still holds NULL.
                cmdText = @"UPDATE tblSanadrad SET
	CurrencyPrice = ISNULL(CurrencyPrice, 0),
	CurrencyRate = ISNULL(CurrencyRate, 0)";
                ExecuteCommand(cmdText);
                cmdText = @"ALTER TABLE dbo.tblSanadrad ALTER COLUMN CurrencyPrice Money NOT NULL
ALTER TABLE dbo.tblSanadrad ALTER COLUMN CurrencyRate Money NOT NULL";
                ExecuteCommand(cmdText);
            }

            cmdText = "ALTER TABLE dbo.tblSanadrad ADD CreatedBy uniqueidentifier NULL, CreatedDate datetime NULL";
            ExecuteCommand(cmdText);

            cmdText = @"ALTER TABLE dbo.tblSanadrad ADD
	TikStatus int NULL,
	TikDate datetime NULL";
            ExecuteCommand(cmdText);
            cmdText = "ALTER TABLE dbo.tblSanadrad ADD TikRahgiri nvarchar(10) NULL";
            ExecuteCommand(cmdText);
            cmdText = "ALTER TABLE dbo.tblSanadrad ADD CONSTRAINT DF_tblSanadrad_TikStatus DEFAULT 0 FOR TikStatus";
            // Gating on the new TikStatus default means the four TickStatus seed rows are inserted
            // only in the pass where that default is created, not on every run.
            continueNext = ExecuteCommand(cmdText);
            if (continueNext)
            {
                // Same order as the currency columns: fill the nulls first, then forbid them.
                cmdText = "UPDATE dbo.tblSanadrad SET TikStatus = 0 WHERE TikStatus IS NULL";
                ExecuteCommand(cmdText);
                cmdText = "ALTER TABLE dbo.tblSanadrad ALTER COLUMN TikStatus int NOT NULL";
                ExecuteCommand(cmdText);
                cmdText = @"INSERT INTO [TickStatus] ([TikStatusCode], [TikStatusTitle]) VALUES (0, N'بررسی نشده')
INSERT INTO [TickStatus] ([TikStatusCode], [TikStatusTitle]) VALUES (1, N'بدون مشکل')
INSERT INTO [TickStatus] ([TikStatusCode], [TikStatusTitle]) VALUES (2, N'دارای اختلاف')
INSERT INTO [TickStatus] ([TikStatusCode], [TikStatusTitle]) VALUES (3, N'بعدا بررسی شود')";
                ExecuteCommand(cmdText);
            }

            // Drops the default, sets null values to 0, changes CurrencyPrice to decimal(26, 8)
            // NOT NULL, and then re-adds the same zero default under the same constraint name.
            cmdText = @"ALTER TABLE dbo.tblSanadrad DROP CONSTRAINT DF_tblSanadrad_CurrencyPrice
UPDATE dbo.tblSanadrad SET CurrencyPrice = 0 WHERE CurrencyPrice IS NULL
ALTER TABLE dbo.tblSanadrad ALTER COLUMN CurrencyPrice decimal(26, 8) NOT NULL
ALTER TABLE dbo.tblSanadrad ADD CONSTRAINT DF_tblSanadrad_CurrencyPrice DEFAULT 0 FOR CurrencyPrice";
            ExecuteCommand(cmdText);

            // Copies the creator and creation time from each line's parent voucher in tblSanad. A
            // CreatedDate of exactly 10 characters goes through dbo.DateSHDTOMD, and any other
            // length falls back to the current server time. The IS NULL filter leaves lines that
            // already have a creator untouched.
            cmdText = @"UPDATE dbo.tblSanadrad SET
	CreatedBy = dbo.tblSanad.CreatedBy,
	CreatedDate = CASE LEN(dbo.tblSanad.CreatedDate) WHEN 10 THEN dbo.DateSHDTOMD(dbo.tblSanad.CreatedDate) ELSE GETDATE() END
FROM dbo.tblSanadrad INNER JOIN dbo.tblSanad ON dbo.tblSanadrad.GSanadID = dbo.tblSanad.GSanadID
WHERE dbo.tblSanadrad.CreatedBy IS NULL";
            ExecuteCommand(cmdText);

            // Sets the same decimal(26, 8) type on its own, with no constraint handling around it.
            cmdText = "ALTER TABLE dbo.tblSanadrad ALTER COLUMN CurrencyPrice decimal(26, 8) NOT NULL";
            ExecuteCommand(cmdText);

            cmdText = "ALTER TABLE [dbo].[tblSanadrad] ALTER COLUMN [Description] nvarchar(1000)";
            ExecuteCommand(cmdText);

            // Because the new column is NOT NULL with a default, SQL Server fills every existing
            // row with 0 as it adds the column.
            cmdText = "ALTER TABLE dbo.tblSanadrad ADD ArticleTypeCode int NOT NULL CONSTRAINT DF_tblSanadrad_ArticleTypeCode DEFAULT 0";
            ExecuteCommand(cmdText);

            cmdText = "ALTER TABLE dbo.tblSanadrad ADD HasDuplicate bit NOT NULL CONSTRAINT DF_tblSanadrad_HasDuplicate DEFAULT 0";
            // The backfill below runs only when HasDuplicate was newly added in this pass.
            continueNext = ExecuteCommand(cmdText);
            if (continueNext)
            {
                // Each of the three updates flags a line where two of its three sub-detail columns
                // hold the same non-null value other than the all-zero GUID. For example,
                // GSubDetailID = GSubDetailID5 = X marks that line with HasDuplicate = 1.
                cmdText = "UPDATE dbo.tblSanadrad SET HasDuplicate = 1 WHERE GSubDetailID = GSubDetailID5 AND ISNULL(GSubDetailID5, '00000000-0000-0000-0000-000000000000') <> '00000000-0000-0000-0000-000000000000'";
                ExecuteCommand(cmdText);
                cmdText = "UPDATE dbo.tblSanadrad SET HasDuplicate = 1 WHERE GSubDetailID = GSubDetailID6 AND ISNULL(GSubDetailID6, '00000000-0000-0000-0000-000000000000') <> '00000000-0000-0000-0000-000000000000'";
                ExecuteCommand(cmdText);
                cmdText = "UPDATE dbo.tblSanadrad SET HasDuplicate = 1 WHERE GSubDetailID5 = GSubDetailID6 AND ISNULL(GSubDetailID5, '00000000-0000-0000-0000-000000000000') <> '00000000-0000-0000-0000-000000000000'";
                ExecuteCommand(cmdText);
            }

            // The three tax columns are nullable and have no default, so existing rows keep NULL
            // in them.
            cmdText = @"ALTER TABLE dbo.tblSanadrad ADD
	TaxId nvarchar(50),
	TaxIdDateTime datetime,
	TaxIdUserId uniqueidentifier";
            ExecuteCommand(cmdText);

            // Inserts one voucher line. The parameters from @VatKind onward have defaults, so a
            // caller that passes only the first fourteen still works. The row still goes through
            // the INSTEAD OF trigger below rather than straight into the table.
            cmdText = @"ALTER PROCEDURE [dbo].[stp_tblSanadrad]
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
            ExecuteCommand(cmdText);

            // The INSTEAD OF trigger intercepts every insert into tblSanadrad. It pools the three
            // sub-detail values of all inserted rows and groups them, ignoring NULL and the
            // all-zero GUID. If any value appears more than once, it raises a severity 16 error
            // and returns without inserting. Otherwise it performs the real insert itself. SQL
            // Server does not fire an INSTEAD OF trigger again for an insert made on the same
            // table inside that trigger, so this inner insert is not intercepted.
            cmdText = @"CREATE TRIGGER [dbo].[tblSanadrad_IU] ON tblSanadrad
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
            ExecuteCommand(cmdText);

            // Redefines the trigger. Each union branch now reads TOP 1 from inserted, so at most
            // one value per column is compared. The error branch is commented out, and each
            // inserted row's HasDuplicate is computed from its own sub-detail columns. This batch
            // must follow the batches that add HasDuplicate and the tax columns, which it copies
            // across.
            cmdText = @"ALTER TRIGGER [dbo].[tblSanadrad_IU] ON [dbo].[tblSanadrad]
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
            ExecuteCommand(cmdText);

            // Returns total debit minus total credit for one account code in one financial year.
            // Passing '' for a sub-detail code turns off the filter at that level. When no line
            // matches, both SUMs are NULL, so SumRemain is NULL rather than 0.
            cmdText = @"CREATE PROCEDURE [dbo].[usp_GetSumDebitCredit]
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
            ExecuteCommand(cmdText);

            // Sums debit and credit separately per account for lines whose level-4 sub-detail code
            // equals @CustomerCode, in a year and up to @ToDate. The inner join to
            // tblSubDetailGroup drops lines with no matching level-4 sub-detail.
            cmdText = @"CREATE PROCEDURE usp_GetRemainPrice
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
            ExecuteCommand(cmdText);
            
            // Inline table function returning the voucher lines one user may see. The date range
            // starts at the first five characters of @FromDate followed by '01/01', so a @FromDate
            // of 'AAAA/BB/CC' gives a lower bound of 'AAAA/01/01'. Lines are kept only when the
            // voucher's creator is listed as a child of @GuCode in TUA_ChildUser.
            cmdText = @"CREATE FUNCTION [dbo].[fun_Sanadrad]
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
            ExecuteCommand(cmdText);
            // In the @ISERP = 0 branch, each sub-detail column may be empty or must be listed for
            // the user in SubDetailUser. In the @ISERP = 1 branch, all three must be listed, and
            // NULL is turned into the all-zero GUID before the IN test.
            cmdText = @"ALTER FUNCTION [dbo].[fun_Sanadrad]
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
            ExecuteCommand(cmdText);
        }

        /// <summary>
        /// Creates the flattened voucher-line view View_SPT and then redefines it with the
        /// operation kind added.
        /// </summary>
        private void View_SPT()
        {
            // PriceKind is 1 when Debit is positive and 2 otherwise. SndTP checks tblGlobalValue
            // in order: first-voucher IDs give 1, temporary-close IDs give 3, year-close IDs give
            // 4, and anything else gives 2. A voucher listed in more than one column takes the
            // first match. Kol is the parent account of Moin through an inner join, so lines whose
            // account has no parent row drop out. Status 9 vouchers are excluded.
            string cmdText = @"CREATE VIEW dbo.View_SPT AS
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
            ExecuteCommand(cmdText);

            // Adds OperKind and its title. Because the join to OperKind is an inner join, vouchers
            // whose OperKind has no matching Code no longer appear in the view.
            cmdText = @"ALTER VIEW [dbo].[View_SPT] AS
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
            ExecuteCommand(cmdText);
        }
        #endregion

        /// <summary>
        /// Changes cheque status data and adds a table that links status codes to users.
        /// </summary>
        private void ChkpStatus()
        {
            // Gives status codes 3 and 4 the same display name.
            string cmdText = "UPDATE ChkpStatus SET ChkpStatusName = N'ابطال شده' WHERE ChkpStatusCode IN (3, 4)";
            ExecuteCommand(cmdText);

            // The only key is the identity column, so the same ChkpStatusCode and GuCode pair can
            // be stored more than once.
            cmdText = @"CREATE TABLE [dbo].[ChkpStatusUser](
	[ChkpStatusUserId] [int] IDENTITY(1,1) NOT NULL,
	[ChkpStatusCode] [char](1) NOT NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_ChkpStatusUser] PRIMARY KEY CLUSTERED
(
	[ChkpStatusUserId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmdText);
        }

        /// <summary>
        /// Redefines View_Tankhah. This ALTER VIEW needs the view to exist already.
        /// </summary>
        private void Tankhah()
        {
            // The account join is an inner join, so a fund whose GAccID has no tblCoding row is
            // left out. Each of the three sub-detail levels is an outer join and yields NULL code
            // and name columns when it is not set.
            string cmdText = @"ALTER VIEW [dbo].[View_Tankhah]
AS
SELECT tn.TankhahID, tn.GTankhahID, tn.TankhahName, tn.FirstPrice, tn.GCompanyID, tn.GAccID, Cd.AccCode, Cd.AccName, tn.GTafzilID,
	Sdtl4.SubDetailCode AS TafzilCode, Sdtl4.SubDetailName AS TafzilName, tn.GTafzilID5, Sdtl5.SubDetailCode AS TafzilCode5,
	Sdtl5.SubDetailName AS TafzilName5, tn.GTafzilID6, Sdtl6.SubDetailCode AS TafzilCode6, Sdtl6.SubDetailName AS TafzilName6
FROM dbo.TanKhah AS tn INNER JOIN dbo.tblCoding AS Cd ON tn.GAccID = Cd.GAccID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl4 ON tn.GTafzilID = Sdtl4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl5 ON tn.GTafzilID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl6 ON Sdtl6.GSubDetailID = tn.GTafzilID6";
            ExecuteCommand(cmdText);
        }
    }
}
