/*
 * Brings the tblSanad table and the SQL Server objects built on it to one shape by sending a fixed
 * sequence of T-SQL batches, one at a time, through ExecuteCommand. The steps add and widen
 * columns, backfill old rows, renumber duplicate document numbers, and add a unique index and two
 * numbering functions. They then replace the date-checking triggers and redefine the save
 * procedure, the lookup views, two indexes and the two listing procedures. Order matters:
 * duplicates are renumbered before the unique index is built. Columns are added before the
 * triggers and procedures that list them, and View_OperNo is rebuilt before the views and
 * procedures that join it. Only the IsMerge backfill depends on the outcome of an earlier step.
 */
using DORSANEX.CommonLibrary;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Each statement is a separate ExecuteCommand call. The bool it returns is ignored
        /// everywhere except the IsMerge step, so later statements run whatever happened to earlier
        /// ones.
        /// </summary>
        private void Sanad()
        {
            // The three note columns are nullable, so existing rows need no value and the insert
            // trigger and views below can copy them as they are.
            string query = @"ALTER TABLE dbo.tblSanad ADD
	SanadNote1 nvarchar(500) NULL,
	SanadNote2 nvarchar(500) NULL,
	SanadNote3 nvarchar(500) NULL";
            ExecuteCommand(query);
            // Adding a NOT NULL column with a named default fills every existing row with '00:00'.
            // Five characters hold the HH:MM text that usp_SanadUpdate later writes from the
            // server clock.
            query = @"ALTER TABLE dbo.tblSanad ADD SanadTime nvarchar(5) NOT NULL CONSTRAINT DF_tblSanad_SanadTime DEFAULT N'00:00'";
            ExecuteCommand(query);
            // Number and date columns become nvarchar(10). The insert and update triggers below
            // require SanadDate to be exactly 10 characters, with month digits at positions 6–7
            // and day digits at 9–10.
            query = @"ALTER TABLE tblSanad ALTER COLUMN SanadNo nvarchar(10)
ALTER TABLE tblSanad ALTER COLUMN SanadDate nvarchar(10)
ALTER TABLE tblSanad ALTER COLUMN CreatedDate nvarchar(10)
ALTER TABLE tblSanad ALTER COLUMN LastUpdatedDate nvarchar(10)
ALTER TABLE tblSanad ALTER COLUMN OkDate nvarchar(10)";
            ExecuteCommand(query);
            // ISNULL maps NULL onto the all-zero GUID, so one comparison catches both kinds of
            // missing creator. Those rows get the GuCode of the user whose uID is 'admin'. If no
            // such user exists, the subquery yields NULL and CreatedBy stays NULL. If more than
            // one matches, the UPDATE fails.
            query = @"UPDATE tblSanad SET
	CreatedBy = (SELECT GuCode FROM TUA_User WHERE uID = 'admin')
WHERE ISNULL(CreatedBy, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'";
            ExecuteCommand(query);
            // TaxID is nullable here. usp_SanadUpdate defaults its @TaxID to an empty string
            // instead.
            query = @"ALTER TABLE tblSanad ADD TaxID nvarchar(50)";
            ExecuteCommand(query);
            // Runs only when some (SanadNo, FinancialYear) pair occurs more than once. For each
            // year, @MaxNo is that year's highest SanadNo cast to BIGINT. Every row in a
            // duplicated group, not only the extras, gets @MaxNo plus its ROW_NUMBER by SanadId,
            // left-padded to 6 characters. For example, a year holding 000001, 000002, 000002 and
            // 000005 has @MaxNo 5, so the two 000002 rows become 000006 and 000007. This must run
            // before IX_SanadNo is created, or the unique index cannot be built.
            query = @"IF EXISTS (SELECT TOP 1 1 FROM tblSanad GROUP BY SanadNo, FinancialYear HAVING COUNT(*) > 1)
BEGIN
	DECLARE @FinancialYear int
	DECLARE @MaxNo BIGINT
	DECLARE db_cursor CURSOR FOR
	SELECT DISTINCT FinancialYear
	FROM tblSanad
	OPEN db_cursor
	FETCH NEXT FROM db_cursor INTO @FinancialYear
	WHILE @@FETCH_STATUS = 0
	BEGIN
		SELECT @MaxNo = ISNULL(MAX(CAST(SanadNo AS BIGINT)), 0) FROM tblSanad WHERE FinancialYear = @FinancialYear
		UPDATE tblSanad SET SanadNo = NewSndNo
		FROM tblSanad INNER JOIN (
		SELECT tblSanad.GSanadID, RIGHT('00000' + CAST(@MaxNo + ROW_NUMBER() OVER (ORDER BY SanadId) AS nvarchar(10)), 6) AS NewSndNo
		FROM tblSanad INNER JOIN (
		SELECT SanadNo, FinancialYear
		FROM tblSanad
		WHERE FinancialYear = @FinancialYear
		GROUP BY SanadNo, FinancialYear
		HAVING COUNT(*) > 1) SndT ON tblSanad.SanadNo = SndT.SanadNo AND tblSanad.FinancialYear = SndT.FinancialYear
		WHERE tblSanad.FinancialYear = @FinancialYear) AS Sndd ON tblSanad.GSanadID = Sndd.GSanadID
		FETCH NEXT FROM db_cursor INTO @FinancialYear
	END
	CLOSE db_cursor
	DEALLOCATE db_cursor
END";
            ExecuteCommand(query);
            // From here on, the database rejects a second row with the same SanadNo in the same
            // FinancialYear. New numbers must therefore come from NextSanadNo or be checked by the
            // caller.
            query = @"CREATE UNIQUE NONCLUSTERED INDEX IX_SanadNo ON dbo.tblSanad
(
	SanadNo,
	FinancialYear
) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(query);
            // Widened to 1000 characters to match the @SanadDesc parameter of usp_SanadUpdate.
            query = "ALTER TABLE [dbo].[tblSanad] ALTER COLUMN SanadDesc nvarchar(1000)";
            ExecuteCommand(query);
            query = @"ALTER TABLE dbo.tblSanad ADD IsMerge bit NOT NULL CONSTRAINT DF_tblSanad_IsMerge DEFAULT 0";
            // The backfill runs only when ExecuteCommand reports success for adding IsMerge. It
            // marks every sanad that appears as GMainSanadID in tblEdghamSanad; all other rows
            // keep the default 0.
            if(ExecuteCommand(query))
            {
                query = @"UPDATE tblSanad SET IsMerge = 1
WHERE GSanadID IN (SELECT GMainSanadID FROM tblEdghamSanad)";
                ExecuteCommand(query);
            }
            // By default, returns the year's highest numeric SanadNo plus one, or 1 for an empty
            // year. When any tblOrganDesc row has SanadInject = 1, it instead returns the smallest
            // free number. The candidates are 1 plus ROW_NUMBER+1 for each of the year's n rows,
            // which gives 1..n+1. Since n rows cannot fill n+1 slots, one is always free. For
            // example, numbers 1, 2, 4 give candidates 1–4 and return 3. The int candidates are
            // compared with the nvarchar SanadNo after implicit conversion, so '000003' equals 3.
            // The result is padded to 6 characters, so 3 becomes '000003'.
            query = @"CREATE FUNCTION [dbo].[NextSanadNo]
(
	@FinancialYear int
)
RETURNS NVARCHAR(10)
AS
BEGIN
	DECLARE @SanadNo NVARCHAR(10)
	SELECT @SanadNo = CAST(ISNULL(MAX(CAST(SanadNo AS INT)), 0) + 1 AS Nvarchar(10)) FROM tblSanad WHERE FinancialYear = @FinancialYear
	IF EXISTS (SELECT TOP 1 1 FROM tblOrganDesc WHERE SanadInject = 1)
	BEGIN
		SELECT TOP 1 @SanadNo = CAST(NewSndNo AS Nvarchar(10)) FROM
		(
			SELECT 1 AS NewSndNo
			UNION
			SELECT ROW_NUMBER() OVER (ORDER BY SanadId) + 1 AS NewSndNo FROM tblSanad WHERE FinancialYear = @FinancialYear
		) AS TmpSnd
		WHERE NewSndNo NOT IN (SELECT SanadNo FROM tblSanad WHERE FinancialYear = @FinancialYear)
		ORDER BY NewSndNo
	END
	SET @SanadNo = RIGHT('00000' + @SanadNo, 6)
	RETURN @SanadNo
END";
            ExecuteCommand(query);
            // Works like NextSanadNo for the int SanadMosalsal column, without padding. If any row
            // of the year has a NULL SanadMosalsal, the NOT IN test matches nothing. TOP 1 then
            // assigns nothing and the max+1 value is returned.
            query = @"CREATE FUNCTION [dbo].[NextSanadMosalsal]
(
	@FinancialYear int
)
RETURNS int
AS
BEGIN
	DECLARE @SanadMosalsal INT
	SELECT @SanadMosalsal = ISNULL(MAX(SanadMosalsal), 0) + 1 FROM tblSanad WHERE FinancialYear = @FinancialYear
	IF EXISTS (SELECT TOP 1 1 FROM tblOrganDesc WHERE SanadInject = 1)
	BEGIN
		SELECT TOP 1 @SanadMosalsal = NEWROW FROM
		(
			SELECT 1 AS NEWROW
			UNION
			SELECT ROW_NUMBER() OVER (ORDER BY SanadId) + 1 AS NEWROW FROM tblSanad WHERE FinancialYear = @FinancialYear
		) AS TmpSnd
		WHERE NEWROW NOT IN (SELECT SanadMosalsal FROM tblSanad WHERE FinancialYear = @FinancialYear)
		ORDER BY NEWROW
	END
	RETURN @SanadMosalsal
END";
            ExecuteCommand(query);
            // Both triggers are dropped so the CREATE TRIGGER statements further down can define
            // them again with the current column list.
            query = @"DROP TRIGGER [dbo].[BadSanadDateForInsert]";
            ExecuteCommand(query);
            query = @"DROP TRIGGER [dbo].[BadSanadDateForUpdate]";
            ExecuteCommand(query);
            // Merges the lines of one sanad in tblSanadrad that share account, sub-details,
            // description, currency, VAT fields, creator and side into one line with summed Debit
            // and Credit. Kind is 1 for a debit line and 2 when Debit is 0, so a debit and a
            // credit on the same account stay separate. Two debit lines of 100 and 50 on the same
            // account become one line of 150. ISNULL puts NULL and zero values in one group, and
            // the merged rows are written back with those replaced values and a fresh CreatedDate.
            // The delete and insert sit in one transaction.
            query = @"ALTER PROCEDURE [dbo].[usp_ConvertTajmieSanadByGuid]
(
    @GSanadID uniqueidentifier
)
AS
BEGIN TRANSACTION
    SELECT GSanadID, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, SUM(Debit) AS Debit, SUM(Credit) AS Credit, AccKind, [Description], Kind,
		GCurrencyTypeID, CurrencyPrice, CurrencyRate, GSubDetailIDVAT, MashmolKind, VATKind, CreatedBy
    INTO #Temp
    FROM
    (
     SELECT GSanadID, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, Debit, Credit, AccKind, [Description], CASE Debit WHEN 0 THEN 2 ELSE 1 END AS Kind,
		ISNULL(GCurrencyTypeID, '00000000-0000-0000-0000-000000000000') AS GCurrencyTypeID, ISNULL(CurrencyPrice, 0) AS CurrencyPrice, ISNULL(CurrencyRate, 0) AS CurrencyRate,
		ISNULL(GSubDetailIDVAT, '00000000-0000-0000-0000-000000000000') AS GSubDetailIDVAT, ISNULL(MashmolKind, 0) AS MashmolKind, ISNULL(VATKind, 0) AS VATKind,
		ISNULL(CreatedBy      , '00000000-0000-0000-0000-000000000000') AS CreatedBy
	 FROM dbo.tblSanadrad
	 WHERE GSanadID = @GSanadID
    ) AS SanadRad
    GROUP BY GSanadID, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, AccKind, [Description], Kind,
		GCurrencyTypeID, CurrencyPrice, CurrencyRate, GSubDetailIDVAT, MashmolKind, VATKind, CreatedBy
    DELETE FROM dbo.tblSanadrad WHERE GSanadID = @GSanadID
    INSERT INTO dbo.tblSanadrad
        (GSanadID, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, Debit, Credit, AccKind, [Description],
		GCurrencyTypeID, CurrencyPrice, CurrencyRate, GSubDetailIDVAT, MashmolKind, VATKind, CreatedBy, CreatedDate)
	SELECT GSanadID, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, Debit, Credit, AccKind, [Description],
		GCurrencyTypeID, CurrencyPrice, CurrencyRate, GSubDetailIDVAT, MashmolKind, VATKind, CreatedBy, GETDATE()
    FROM #Temp
    DROP TABLE #Temp
COMMIT";
            ExecuteCommand(query);
            // INSTEAD OF INSERT checks the date text of every inserted row. The day must be at
            // most 31 in months 01–06, 30 in 07–11, and in month 12 either 30 when (FinancialYear
            // + 1) % 4 is 0 or 29 otherwise. For example, FinancialYear 7 gives (7+1) % 4 = 0 and
            // allows day 30. The checks are string comparisons, so they only hold for zero-padded
            // two-digit parts. One bad row rolls back the whole insert; RAISERROR at severity 10
            // is informational, so the rejection comes from the ROLLBACK. Valid rows are inserted
            // with an explicit column list that omits SanadID. Any column added to tblSanad later
            // must be added here, or inserts will leave it at its default.
            query = @"CREATE TRIGGER BadSanadDateForInsert
ON tblSanad
INSTEAD OF INSERT
AS
BEGIN
   IF EXISTS(
      SELECT 1
      FROM inserted
      WHERE LEN(SanadDate) <> 10
         --OR SUBSTRING(SanadDate, 1, 4) <> FinancialYear
         OR SUBSTRING(SanadDate, 6, 2) < '01'
         OR SUBSTRING(SanadDate, 6, 2) > '12'
         OR SUBSTRING(SanadDate, 9, 2) < '01'
         OR(SUBSTRING(SanadDate, 6, 2) < '07' AND SUBSTRING(SanadDate, 9, 2) > '31')
         OR(SUBSTRING(SanadDate, 6, 2) BETWEEN '07' AND '11' AND SUBSTRING(SanadDate, 9, 2) > '30')
         OR(SUBSTRING(SanadDate, 6, 2) = '12' AND (FinancialYear + 1) % 4 = 0 AND SUBSTRING(SanadDate, 9, 2) > '30')
         OR(SUBSTRING(SanadDate, 6, 2) = '12' AND (FinancialYear + 1) % 4 <> 0 AND SUBSTRING(SanadDate, 9, 2) > '29')
   )
   BEGIN
      RAISERROR (N'تاریخ وارد شده اشتباه می باشد.', 10, 1)
      ROLLBACK TRANSACTION
   END
   ELSE
   BEGIN
		INSERT INTO [dbo].[tblSanad] (SanadNo, SanadDate, SanadDesc, OperKind, OperID, Status, CreatedDate, LastUpdatedDate, OkDate, FinancialYear,
			CompanyYearID, ZamimeCount, GOperID, GSanadID, GCompanyID, CreatedBy, LastUpdatedBy, OkBy, SanadMosalsal, DeletedBy, DeletedDate,
			SanadNote1, SanadNote2, SanadNote3, SanadTime, IsMerge, TaxID)
		SELECT SanadNo, SanadDate, SanadDesc, OperKind, OperID, Status, CreatedDate, LastUpdatedDate, OkDate, FinancialYear,
			CompanyYearID, ZamimeCount, GOperID, GSanadID, GCompanyID, CreatedBy, LastUpdatedBy, OkBy, SanadMosalsal, DeletedBy, DeletedDate,
			SanadNote1, SanadNote2, SanadNote3, SanadTime, IsMerge, TaxID
		FROM inserted
   END
END";
            ExecuteCommand(query);
            // Applies the same date checks to the new values of an UPDATE, then writes every
            // listed column back by matching on GSanadID. An update that changes GSanadID
            // therefore finds no row to change. Like the insert trigger, this column list must
            // grow with the table.
            query = @"CREATE TRIGGER BadSanadDateForUpdate
ON tblSanad
INSTEAD OF UPDATE
AS
BEGIN
   IF EXISTS(
      SELECT 1
      FROM inserted
      WHERE LEN(SanadDate) <> 10
         --OR SUBSTRING(SanadDate, 1, 4) <> FinancialYear
         OR SUBSTRING(SanadDate, 6, 2) < '01'
         OR SUBSTRING(SanadDate, 6, 2) > '12'
         OR SUBSTRING(SanadDate, 9, 2) < '01'
         OR(SUBSTRING(SanadDate, 6, 2) < '07' AND SUBSTRING(SanadDate, 9, 2) > '31')
         OR(SUBSTRING(SanadDate, 6, 2) BETWEEN '07' AND '11' AND SUBSTRING(SanadDate, 9, 2) > '30')
         OR(SUBSTRING(SanadDate, 6, 2) = '12' AND (FinancialYear + 1) % 4 = 0 AND SUBSTRING(SanadDate, 9, 2) > '30')
         OR(SUBSTRING(SanadDate, 6, 2) = '12' AND (FinancialYear + 1) % 4 <> 0 AND SUBSTRING(SanadDate, 9, 2) > '29')
   )
   BEGIN
      RAISERROR(N'تاریخ وارد شده اشتباه می باشد.', 10, 1)
      ROLLBACK TRANSACTION
   END
   ELSE
   BEGIN
    UPDATE tblSanad SET
       SanadNo = I.SanadNo, SanadDate = I.SanadDate, SanadDesc = I.SanadDesc, OperKind = I.OperKind, OperID = I.OperID, Status = I.Status, CreatedDate = I.CreatedDate,
	   LastUpdatedDate = I.LastUpdatedDate, OkDate = I.OkDate, FinancialYear = I.FinancialYear, CompanyYearID = I.CompanyYearID, ZamimeCount = I.ZamimeCount,
	   GOperID = I.GOperID, GSanadID = I.GSanadID, GCompanyID = I.GCompanyID, CreatedBy = I.CreatedBy, LastUpdatedBy = I.LastUpdatedBy, OkBy = I.OkBy,
        SanadMosalsal = I.SanadMosalsal, DeletedBy = I.DeletedBy, DeletedDate = I.DeletedDate, SanadNote1 = I.SanadNote1, SanadNote2 = I.SanadNote2,
        SanadNote3 = I.SanadNote3, SanadTime = I.SanadTime, IsMerge = I.IsMerge, TaxID = I.TaxID
    FROM inserted AS I INNER JOIN tblSanad ON tblSanad.GSanadID = I.GSanadID
    WHERE tblSanad.GSanadID = I.GSanadID
   END
END";
            ExecuteCommand(query);
            // Saves a sanad keyed by GSanadID. For an existing row, it rewrites dates,
            // description, operation, status, editor, approver, year and TaxID, but leaves
            // SanadNo, creator, GCompanyID and IsMerge as they were. For a new row, the number and
            // sequence come from NextSanadNo and NextSanadMosalsal, so the @SanadNo argument is
            // not used in either branch. The all-zero GUID is replaced by NEWID(). SanadTime is
            // taken from style 108 cut to HH:MM. Both branches return the key as a one-row result
            // set named ID, and inserts pass through BadSanadDateForInsert.
            query = @"ALTER PROCEDURE [dbo].[usp_SanadUpdate]
(
    @GSanadID uniqueidentifier,
    @SanadNo nvarchar(10),
    @SanadDate nvarchar(10),
    @SanadDesc nvarchar(1000),
    @OperKind tinyint,
    @OperID int,
    @GOperID uniqueidentifier,
    @Status char(1),
    @CreatedBy uniqueidentifier,
    @CreatedDate nvarchar(10),
    @LastUpdatedBy uniqueidentifier,
    @LastUpdatedDate nvarchar(10),
    @OkBy uniqueidentifier,
    @OkDate nvarchar(10),
    @FinancialYear int,
    @GCompanyID uniqueidentifier,
    @IsMerge bit = 0,
    @TaxID nvarchar(50) = ''
)
AS
DECLARE @SanadNo_i nvarchar(10)
DECLARE @SanadMosalsal INT
IF EXISTS (SELECT TOP 1 1 FROM tblSanad WHERE GSanadID = @GSanadID)
BEGIN
    UPDATE tblSanad SET SanadDate = @SanadDate, SanadDesc = @SanadDesc,
        OperKind = @OperKind, GOperID = @GOperID, OperID = @OperID, [Status] = @Status ,
        LastUpdatedBy = @LastUpdatedBy, LastUpdatedDate = @LastUpdatedDate,
        OkBy = @OkBy, OkDate = @OkDate, FinancialYear = @FinancialYear, TaxID = @TaxID
    WHERE GSanadID = @GSanadID
    SELECT @GSanadID AS ID
END
ELSE
BEGIN
    SELECT @SanadNo_i = [dbo].[NextSanadNo](@FinancialYear)
    SELECT @SanadMosalsal = [dbo].[NextSanadMosalsal](@FinancialYear)
    IF @GSanadID = '00000000-0000-0000-0000-000000000000'
        SET @GSanadID = NEWID()
    INSERT INTO tblSanad(GSanadID, SanadMosalsal, SanadNo, SanadDate, SanadDesc, OperKind, GOperID, OperID, [Status],
        CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate, OkBy, OkDate, FinancialYear, GCompanyID, SanadTime, IsMerge, TaxID)
        VALUES (@GSanadID, @SanadMosalsal, @SanadNo_i, @SanadDate, @SanadDesc, @OperKind, @GOperID, @OperID, @Status,
                @CreatedBy, @CreatedDate, @LastUpdatedBy, @LastUpdatedDate, @OkBy, @OkDate, @FinancialYear, @GCompanyID,
                CONVERT(VARCHAR(5), GETDATE(), 108), @IsMerge, @TaxID)
    SELECT @GSanadID AS ID
END";
            ExecuteCommand(query);
            // The four views are dropped, re-created as one-line stubs and then changed with ALTER
            // VIEW. Each view ends up with its current definition whether or not it existed
            // before.
            query = "DROP VIEW [dbo].[View_OperNoWithCustomer]";
            ExecuteCommand(query);
            query = "DROP VIEW [dbo].[View_Sanad]";
            ExecuteCommand(query);
            query = "DROP VIEW [dbo].[View_Moroor]";
            ExecuteCommand(query);
            query = "DROP VIEW [dbo].[View_OperNo]";
            ExecuteCommand(query);
            // A minimal View_OperNo over tblSanad only; the ALTER below widens it to every
            // operation table.
            query = @"CREATE VIEW View_OperNo
AS
SELECT SanadNo AS OperNo, GSanadID AS GOperID, CAST(0 AS bit) AS IsLegal, FinancialYear FROM tblSanad";
            ExecuteCommand(query);
            query = @"CREATE VIEW [dbo].[View_OperNoWithCustomer]
AS
SELECT TOP 1 1 AS IDD FROM tblSanad";
            ExecuteCommand(query);
            query = @"CREATE VIEW [dbo].[View_Sanad]
AS
SELECT TOP 1 1 AS IDD FROM tblSanad";
            ExecuteCommand(query);
            // Collects the number, key and financial year of each kind of operation document into
            // one list. Tables without a FinancialYear column take the first four characters of a
            // date string, or of a converted DateRegister. IsLegal is 1 when the operation's key
            // appears in VatOperation. UNION ALL keeps repeats, and several VatOperation rows for
            // one key repeat that operation. View_Sanad, View_Moroor and both listing procedures
            // join this view.
            query = @"ALTER VIEW [dbo].[View_OperNo]
AS
SELECT OperNo, Mnm.GOperID, FinancialYear, CASE WHEN Vop.GOperID IS NULL THEN CAST(0 AS bit) ELSE CAST(1 AS bit) END AS IsLegal
FROM (
	SELECT DaryaftNo AS OperNo, GDaryaftID AS GOperID, FinancialYear FROM tblDaryaft
	UNION ALL
	SELECT PardakhtNo AS OperNo, GPardakhtID AS GOperID, FinancialYear FROM tblPardakht
	UNION ALL
	SELECT TankhahCostNo AS OperNo, GTankhahCostID AS GOperID, FinancialYear FROM TankhahCost
	UNION ALL
	SELECT TasvNo AS OperNo, GTasvID AS GOperID, FinancialYear FROM TasvKartkhan
	UNION ALL
	SELECT BankTransNo AS OperNo, GBankTransID AS GOperID, FinancialYear FROM BankTrans
	UNION ALL
	SELECT PassID AS OperNo, GPassID AS GOperID, SUBSTRING(PassDate, 1, 4) FROM tblChkpPass
	UNION ALL
	SELECT EbtalID AS OperNo, GEbtalID AS GOperID, SUBSTRING(EbtalDate, 1, 4) FROM tblChkpEbtal
	UNION ALL
	SELECT SanadNo AS OperNo, GSanadID AS GOperID, FinancialYear FROM tblSanad
	UNION ALL
	SELECT TransChkdNo AS OperNo, GTransChkdMasterId AS GOperID, FinancialYear FROM TransChkdMaster
	UNION ALL
	SELECT BankToCashID AS OperNo, GBankToCashID AS GOperID, SUBSTRING(BankToCashDate, 1, 4) FROM tblBankToCashChkp
	UNION ALL
	SELECT BuyFactureNo AS OperNo, GBuyFactureID AS GOperID, FinancialYear FROM BuyFacture
	UNION ALL
	SELECT SaleFactorNo AS OperNo, GSaleFactorMasterID AS GOperID, AccYear FROM SaleFactorMaster
	UNION ALL
	SELECT ReceiptStockNo AS OperNo, GReceiptStockID AS GOperID, FinancialYear FROM tblReceiptStock
	UNION ALL
	SELECT OrderStockNo AS OperNo, GOrderStockID AS GOperID, FinancialYear FROM tblOrderStock
	UNION ALL
	SELECT TransferNo AS OperNo, GTransferID AS GOperID, FinancialYear FROM tblTransfer
	UNION ALL
	SELECT StockInventoryBalancingNo AS OperNo, GStockInventoryBalancingID AS GOperID, SUBSTRING(dbo.DateMDToSHD2(DateRegister), 1, 4) FROM StockInventoryBalancing
	UNION ALL
	SELECT SaleReturnFactorNo AS OperNo, GSaleReturnFactorMasterID AS GOperID, AccYear FROM SaleReturnFactorMaster
	UNION ALL
	SELECT CRMFactorServiceNo AS OperNo, GCRMFactorServiceID AS GOperID, AccYear FROM CRMFactorService
	UNION ALL
	SELECT TreasuryAutoNumber AS OperNo, GTreasuryAutoID AS GOperID, FinancialYear FROM [TreasuryAuto]
	UNION ALL
	SELECT PayrollPardakhtNo AS OperNo, PayrollPardakhtId AS GOperID, PYear FROM [PayrollPardakht]
	UNION ALL
	SELECT KalaAssemblyNo AS OperNo, GKalaAssemblyID AS GOperID, FinancialYear FROM [KalaAssembly]
	UNION ALL
	SELECT ReceiptAssetsNo AS OperNo, GReceiptAssetsID AS GOperID, FinancialYear FROM [ReceiptAssets]) AS Mnm LEFT OUTER JOIN
	    VatOperation AS Vop ON Mnm.GOperID = Vop.GOperID";
            ExecuteCommand(query);
            // Shows one row per sanad with user names, the operation number, the operation-kind
            // title and the first merged sanad number found in tblSanad2 through GSerialId. OperNo
            // falls back to the sanad's own SanadNo, and Title falls back to a fixed label when no
            // OperKind matches. More than one View_OperNo row for the same GOperID repeats the
            // sanad.
            query = @"ALTER VIEW [dbo].[View_Sanad]
AS
SELECT TOP 100 PERCENT dbo.tblSanad.SanadID, dbo.tblSanad.SanadMosalsal, dbo.tblSanad.GSanadID, dbo.tblSanad.SanadNo, dbo.tblSanad.SanadDate, dbo.tblSanad.SanadDesc,
    dbo.tblSanad.OperKind, dbo.tblSanad.GOperID, dbo.tblSanad.Status, dbo.tblSanad.CreatedBy, dbo.tblSanad.CreatedDate, dbo.tblSanad.LastUpdatedBy,
    dbo.tblSanad.LastUpdatedDate, dbo.tblSanad.OkBy, dbo.tblSanad.OkDate, dbo.tblSanad.FinancialYear, dbo.TUA_User.uName AS CreatedByName, Edgham.SanadNo AS EdghamSanadNo,
    TUA_User_1.uName AS UpdatedByName, TUA_User_2.uName AS OkByName, ISNULL(View_OperNo.OperNo, dbo.tblSanad.SanadNo) AS OperNo, IsLegal,
    ISNULL(Opk.Title, N'سند دستی') AS Title, dbo.tblSanad.GCompanyID, dbo.tblSanad.ZamimeCount, SanadNote1, SanadNote2, SanadNote3, SanadTime, IsMerge, dbo.tblSanad.TaxID
FROM dbo.tblSanad LEFT OUTER JOIN
    dbo.View_OperNo ON View_OperNo.GOperID = tblSanad.GOperID LEFT OUTER JOIN
    dbo.OperKind AS Opk ON dbo.tblSanad.OperKind = Opk.Code LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_2 ON dbo.tblSanad.OkBy = TUA_User_2.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_1 ON dbo.tblSanad.LastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN
    dbo.TUA_User ON dbo.tblSanad.CreatedBy = dbo.TUA_User.GuCode OUTER APPLY
    (SELECT TOP 1 SanadNo FROM tblSanad2 INNER JOIN tblSanadrad2 ON tblSanad2.GSanadID = tblSanadrad2.GSanadID WHERE GSerialId = tblSanad.GSanadID) AS Edgham";
            ExecuteCommand(query);
            // Supports the per-year filters used by the numbering functions and the listing
            // procedures.
            query = @"CREATE NONCLUSTERED INDEX IX_tblSanad_2 ON dbo.tblSanad
	(
	FinancialYear
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(query);
            // Supports the CreatedBy filter against child users in the listing procedures.
            query = @"CREATE NONCLUSTERED INDEX IX_tblSanad_CreatedBy ON dbo.tblSanad
	(
	CreatedBy
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(query);
            // Lists each operation's number and key with a sub-detail ID taken from the operation
            // itself or from one of its detail rows, then attaches the matching tblCustomer row.
            // The LEFT join keeps operations that have no customer, with NULL customer columns.
            query = @"ALTER VIEW [dbo].[View_OperNoWithCustomer]
AS
SELECT tblCustomer.*, Opers.GOperID, Opers.OperNo FROM
(
    SELECT DaryaftNo AS OperNo, GDaryaftID AS GOperID, GSubDetailID FROM tblDaryaft OUTER APPLY
        (SELECT TOP 1 GTafzilID AS GSubDetailID FROM DaryaftDetail WHERE tblDaryaft.GDaryaftID = DaryaftDetail.GDaryaftID) AS DD
    UNION ALL
    SELECT PardakhtNo AS OperNo, GPardakhtID AS GOperID, GSubDetailID FROM tblPardakht OUTER APPLY
        (SELECT TOP 1 GTafzilID AS GSubDetailID FROM PardakhtDetail WHERE tblPardakht.GPardakhtID = PardakhtDetail.GPardakhtID) AS DD
    UNION ALL
    SELECT TankhahCostNo AS OperNo, GTankhahCostID AS GOperID, GTafzilID AS GSubDetailID FROM TankhahCost INNER JOIN
        TanKhah ON TankhahCost.GTankhahID = TanKhah.GTankhahID
    UNION ALL
    SELECT PassID AS OperNo, GPassID AS GOperID, NULL AS GSubDetailID FROM tblChkpPass
    UNION ALL
    SELECT EbtalID AS OperNo, GEbtalID AS GOperID, NULL AS GSubDetailID FROM tblChkpEbtal
    UNION ALL
    SELECT SanadNo AS OperNo, GSanadID AS GOperID, NULL AS GSubDetailID FROM tblSanad
    UNION ALL
    SELECT TransChkdNo AS OperNo, GTransChkdMasterId AS GOperID, NULL AS GSubDetailID FROM TransChkdMaster
    UNION ALL
    SELECT BankToCashID AS OperNo, GBankToCashID AS GOperID, NULL AS GSubDetailID FROM tblBankToCashChkp
    UNION ALL
    SELECT BuyFactureNo AS OperNo, GBuyFactureID AS GOperID, GSupplierID AS GSubDetailID FROM BuyFacture
    UNION ALL
    SELECT SaleFactorNo AS OperNo, GSaleFactorMasterID AS GOperID, GSubDetailID4 FROM SaleFactorMaster
    UNION ALL
    SELECT ReceiptStockNo AS OperNo, GReceiptStockID AS GOperID, GCustID AS GSubDetailID FROM tblReceiptStock
    UNION ALL
    SELECT OrderStockNo AS OperNo, GOrderStockID AS GOperID, GTafzilID AS GSubDetailID FROM tblOrderStock
    UNION ALL
    SELECT TransferNo AS OperNo, GTransferID AS GOperID, NULL AS GSubDetailID FROM tblTransfer
    UNION ALL
    SELECT StockInventoryBalancingNo AS OperNo, GStockInventoryBalancingID AS GOperID, NULL AS GSubDetailID FROM StockInventoryBalancing
    UNION ALL
    SELECT SaleReturnFactorNo AS OperNo, GSaleReturnFactorMasterID AS GOperID, GSubDetailID4 FROM SaleReturnFactorMaster
    UNION ALL
    SELECT CRMFactorServiceNo AS OperNo, GCRMFactorServiceID AS GOperID, GSubDetailID FROM CRMFactorService
    UNION ALL
    SELECT PayrollPardakhtNo AS OperNo, PayrollPardakhtId AS GOperID, NULL AS GSubDetailID FROM [PayrollPardakht]
) Opers LEFT OUTER JOIN tblCustomer ON Opers.GSubDetailID = tblCustomer.GSubDetailID";
            ExecuteCommand(query);
            query = @"CREATE VIEW [dbo].[View_Moroor]
AS
SELECT TOP 1 1 AS IDD FROM tblSanad";
            ExecuteCommand(query);
            // Returns one row per sanad line rather than per sanad, adding account, three levels
            // of sub-detail and currency names. The INNER joins to tblSanadrad and tblCoding drop
            // sanads with no lines and lines whose account is not in tblCoding.
            query = @"ALTER VIEW [dbo].[View_Moroor]
AS
SELECT Snd.SanadID, Snd.SanadMosalsal, Snd.GSanadID, Snd.SanadNo, Snd.SanadDate, Snd.SanadDesc, Snd.OperKind, Snd.GOperID, Snd.Status,
	Snd.CreatedBy, Snd.CreatedDate, Snd.LastUpdatedBy, Snd.LastUpdatedDate, Snd.OkBy, Snd.OkDate, Snd.FinancialYear, Cr.uName AS CreatedByName,
	Edgham.SanadNo AS EdghamSanadNo, Lu.uName AS UpdatedByName, Ob.uName AS OkByName, ISNULL(View_OperNo.OperNo, Snd.SanadNo) AS OperNo, IsLegal,
    ISNULL(Opk.Title, 'سند دستی') AS Title, Snd.GCompanyID, Snd.ZamimeCount, SanadNote1, SanadNote2, SanadNote3, SanadTime,
	Srad.SanadradID, Srad.GSanadradID, Srad.GAccID, Sdtl4.GSubDetailID, Sdtl5.GSubDetailID AS GSubDetailID5, Sdtl6.GSubDetailID AS GSubDetailID6,
    Srad.Debit, Srad.Credit, Srad.GCurrencyTypeID, Srad.CurrencyPrice, Srad.CurrencyRate, Srad.[Description], CurrencyTypeCode, CurrencyTypeName,
	Acc.AccCode, Acc.AccName, Sdtl4.SubDetailCode, Sdtl4.SubDetailName, Sdtl5.SubDetailCode AS SubDetailCode5, Sdtl5.SubDetailName AS SubDetailName5,
	Sdtl6.SubDetailCode AS SubDetailCode6, Sdtl6.SubDetailName AS SubDetailName6, Snd.TaxID
FROM dbo.tblSanad AS Snd INNER JOIN tblSanadrad AS Srad ON Snd.GSanadID = Srad.GSanadID INNER JOIN
	tblCoding AS Acc ON Acc.GAccID = Srad.GAccID LEFT OUTER JOIN
    dbo.View_OperNo ON View_OperNo.GOperID = Snd.GOperID LEFT OUTER JOIN
    dbo.OperKind AS Opk ON Snd.OperKind = Opk.Code LEFT OUTER JOIN
    dbo.TUA_User AS Ob ON Snd.OkBy = Ob.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Lu ON Snd.LastUpdatedBy = Lu.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Cr ON Snd.CreatedBy = Cr.GuCode LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl4 ON Srad.GSubDetailID = Sdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON Srad.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON Srad.GSubDetailID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.CurrencyType AS CT ON Srad.GCurrencyTypeID = CT.GCurrencyTypeID OUTER APPLY
    (SELECT TOP 1 SanadNo FROM tblSanad2 INNER JOIN tblSanadrad2 ON tblSanad2.GSanadID = tblSanadrad2.GSanadID WHERE GSerialId = Snd.GSanadID) AS Edgham";
            ExecuteCommand(query);
            query = @"CREATE PROCEDURE [dbo].[usp_SanadErpSelectAll]
AS
SELECT TOP 1 1 AS IDD FROM tblSanad";
            ExecuteCommand(query);
            // Lists one year's sanads for a parent user. #TmpSubDetail holds the sub-details from
            // SubDetailGroup(@ParentGuCode) plus the all-zero GUID, so empty sub-detail columns
            // pass. #TmpSId holds every sanad that has a line with any of its three sub-details
            // outside that set, and such sanads are excluded. #Childs holds the parent's child
            // users plus the all-zero GUID, so sanads with no creator are kept. When GOperID is
            // empty, the sanad is matched in #Vop by its own GSanadID, which the tblSanad branch
            // of View_OperNo supplies.
            query = @"ALTER PROCEDURE [dbo].[usp_SanadErpSelectAll]
(
	@FinancialYear int,
	@ParentGuCode uniqueIdentifier
)
AS
BEGIN
	SELECT GSubDetailId INTO #TmpSubDetail FROM dbo.SubDetailGroup(@ParentGuCode)
	INSERT INTO #TmpSubDetail (GSubDetailId) VALUES ('00000000-0000-0000-0000-000000000000')
	SELECT * INTO #Vop FROM dbo.View_OperNo WHERE FinancialYear = @FinancialYear
	SELECT DISTINCT tblSanadrad.GSanadID INTO #TmpSId
	FROM tblSanadrad INNER JOIN tblSanad ON tblSanadrad.GSanadID = tblSanad.GSanadID
	WHERE FinancialYear = @FinancialYear AND ((ISNULL(GSubDetailID, '00000000-0000-0000-0000-000000000000') NOT IN (SELECT GSubDetailID FROM #TmpSubDetail))
  		OR (ISNULL(GSubDetailID5, '00000000-0000-0000-0000-000000000000') NOT IN (SELECT GSubDetailID FROM #TmpSubDetail))
  		OR (ISNULL(GSubDetailID6, '00000000-0000-0000-0000-000000000000') NOT IN (SELECT GSubDetailID FROM #TmpSubDetail)))
	SELECT GuCode INTO #Childs FROM TUA_ChildUser WHERE ParentGuCode = @ParentGuCode
	INSERT INTO #Childs (GuCode) VALUES ('00000000-0000-0000-0000-000000000000')
	SELECT * INTO #Snd FROM dbo.tblSanad WHERE tblSanad.FinancialYear = @FinancialYear
		AND ISNULL(CreatedBy, '00000000-0000-0000-0000-000000000000') IN (SELECT GuCode FROM #Childs) AND GSanadID NOT IN (SELECT GSanadID FROM #TmpSId)
	SELECT COUNT(*) AS ZamimeCount, GOperID INTO #tmpAttach FROM DORSANEX_Attachment..AttachedFiles GROUP BY GOperID
	SELECT GSerialId, MIN(SanadNo) AS SanadNo INTO #Snd2 FROM tblSanad2 INNER JOIN tblSanadrad2 ON tblSanad2.GSanadID = tblSanadrad2.GSanadID WHERE FinancialYear = @FinancialYear GROUP BY GSerialId
	SELECT #Snd.SanadID, #Snd.SanadMosalsal, #Snd.GSanadID, #Snd.SanadNo, #Snd.SanadDate, #Snd.SanadDesc, #Snd.OperKind,
		#Snd.GOperID, #Snd.Status, #Snd.CreatedBy, #Snd.CreatedDate, #Snd.LastUpdatedBy, #Snd.LastUpdatedDate, #Snd.OkBy,
		#Snd.OkDate, #Snd.FinancialYear, dbo.TUA_User.uName AS CreatedByName, Edgham.SanadNo AS EdghamSanadNo,
		TUA_User_1.uName AS UpdatedByName, TUA_User_2.uName AS OkByName, ISNULL(#Vop.OperNo, #Snd.SanadNo) AS OperNo, IsLegal,
		ISNULL(Opk.Title, N'سند دستی') AS Title, #Snd.GCompanyID, SanadNote1, SanadNote2, SanadNote3, SanadTime, IsMerge, Att.ZamimeCount, #Snd.TaxID
	FROM #Snd LEFT OUTER JOIN
		#Vop ON #Vop.GOperID = CASE WHEN ISNULL(#Snd.GOperID, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000' THEN #Snd.GSanadID ELSE #Snd.GOperID END LEFT OUTER JOIN
		dbo.OperKind AS Opk ON #Snd.OperKind = Opk.Code LEFT OUTER JOIN
		dbo.TUA_User AS TUA_User_2 ON #Snd.OkBy = TUA_User_2.GuCode LEFT OUTER JOIN
		dbo.TUA_User AS TUA_User_1 ON #Snd.LastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN
		dbo.TUA_User ON #Snd.CreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
		#Snd2 AS Edgham ON #Snd.GSanadID = Edgham.GSerialId LEFT OUTER JOIN
		#tmpAttach AS Att ON Att.GOperID = #Snd.GSanadID
	ORDER BY #Snd.SanadNo DESC
	DROP TABLE #TmpSubDetail
	DROP TABLE #TmpSId
	DROP TABLE #Childs
	DROP TABLE #Vop
	DROP TABLE #Snd2
	DROP TABLE #Snd
	DROP TABLE #tmpAttach
END";
            ExecuteCommand(query);
            // Stub so the ALTER PROCEDURE that follows has an object to change.
            query = @"CREATE PROCEDURE [dbo].[usp_SanadSelectAll]
AS
SELECT TOP 1 1 AS IDD FROM tblSanad";
            ExecuteCommand(query);
            // This is the same listing as usp_SanadErpSelectAll without the sub-detail filter.
            // Attachment counts come from the separate DORSANEX_Attachment database.
            query = @"ALTER PROCEDURE [dbo].[usp_SanadSelectAll]
(
	@FinancialYear int,
	@ParentGuCode uniqueIdentifier
)
AS
BEGIN
	SELECT GuCode INTO #Childs FROM TUA_ChildUser WHERE ParentGuCode = @ParentGuCode
	INSERT INTO #Childs (GuCode) VALUES ('00000000-0000-0000-0000-000000000000')
	SELECT * INTO #Vop FROM dbo.View_OperNo WHERE FinancialYear = @FinancialYear
	SELECT * INTO #Snd FROM dbo.tblSanad WHERE tblSanad.FinancialYear = @FinancialYear
		AND ISNULL(CreatedBy, '00000000-0000-0000-0000-000000000000') IN (SELECT GuCode FROM #Childs)
	SELECT COUNT(*) AS ZamimeCount, GOperID INTO #tmpAttach FROM DORSANEX_Attachment..AttachedFiles GROUP BY GOperID
	SELECT GSerialId, MIN(SanadNo) AS SanadNo INTO #Snd2 FROM tblSanad2 INNER JOIN tblSanadrad2 ON tblSanad2.GSanadID = tblSanadrad2.GSanadID WHERE FinancialYear = @FinancialYear GROUP BY GSerialId
	SELECT #Snd.SanadID, #Snd.SanadMosalsal, #Snd.GSanadID, #Snd.SanadNo, #Snd.SanadDate, #Snd.SanadDesc, #Snd.OperKind, #Snd.GOperID,
		#Snd.Status, #Snd.CreatedBy, #Snd.CreatedDate, #Snd.LastUpdatedBy, #Snd.LastUpdatedDate, #Snd.OkBy, #Snd.OkDate, #Snd.FinancialYear,
        dbo.TUA_User.uName AS CreatedByName, Edgham.SanadNo AS EdghamSanadNo, TUA_User_1.uName AS UpdatedByName, TUA_User_2.uName AS OkByName,
        ISNULL(#Vop.OperNo, #Snd.SanadNo) AS OperNo, IsLegal, ISNULL(Opk.Title, N'سند دستی') AS Title, #Snd.GCompanyID,
        SanadNote1, SanadNote2, SanadNote3, SanadTime, IsMerge, Att.ZamimeCount, #Snd.TaxID
	FROM #Snd LEFT OUTER JOIN
		#Vop ON #Vop.GOperID = CASE WHEN ISNULL(#Snd.GOperID, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000' THEN #Snd.GSanadID ELSE #Snd.GOperID END LEFT OUTER JOIN
		dbo.OperKind AS Opk ON #Snd.OperKind = Opk.Code LEFT OUTER JOIN
		dbo.TUA_User AS TUA_User_2 ON #Snd.OkBy = TUA_User_2.GuCode LEFT OUTER JOIN
		dbo.TUA_User AS TUA_User_1 ON #Snd.LastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN
		dbo.TUA_User ON #Snd.CreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
		#Snd2 AS Edgham ON #Snd.GSanadID = Edgham.GSerialId LEFT OUTER JOIN
		#tmpAttach AS Att ON Att.GOperID = #Snd.GSanadID
	ORDER BY #Snd.SanadNo DESC
	DROP TABLE #Childs
	DROP TABLE #Vop
	DROP TABLE #Snd
	DROP TABLE #Snd2
	DROP TABLE #tmpAttach
END";
            // ZamimeCount in the result comes from the attachment counts, not from the stored
            // column. A sanad with no attached files gets NULL there. Sorting by the padded
            // SanadNo text gives numeric order for six-digit numbers.
            ExecuteCommand(query);
        }
    }
}
