/*
 * Upgrades the voucher schema around tblSanad through one private method of the partial FixTables
 * class, which sends each SQL batch to ExecuteCommand in a fixed order. Columns are added and
 * retyped first. Duplicate voucher numbers are then renumbered so the unique index on number and
 * year can be built. After that the numbering functions, date-checking triggers and the save
 * procedure are replaced. Views are dropped, recreated as stubs and then altered, with View_OperNo
 * before the views that join it, and the listing procedures that read those objects come last;
 * only the IsMerge backfill looks at a previous command's result.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// The batches run strictly in sequence, and the order matters: renumbering must come
        /// before the unique index, the triggers must be dropped before they are created again, and
        /// View_OperNo must be defined before View_Sanad and View_Moroor join it.
        /// </summary>
        private void Sanad()
        {
            // Adds three optional free-text note columns; they are copied by both INSTEAD OF
            // triggers and returned by View_Sanad, View_Moroor and both listing procedures.
            var sql = @"ALTER TABLE dbo.tblSanad ADD
	SanadNote1 nvarchar(500) NULL,
	SanadNote2 nvarchar(500) NULL,
	SanadNote3 nvarchar(500) NULL";
            ExecuteCommand(sql);
            // Because the column is NOT NULL with a default, existing rows are filled with
            // '00:00'. New rows saved through usp_SanadUpdate get the current time cut to hours
            // and minutes.
            sql = "ALTER TABLE dbo.tblSanad ADD SanadTime nvarchar(5) NOT NULL CONSTRAINT DF_tblSanad_SanadTime DEFAULT N'00:00'";
            ExecuteCommand(sql);
            // Dates are stored as 10-character text. The triggers below depend on that length and
            // read the month from characters 6–7 and the day from characters 9–10.
            sql = @"ALTER TABLE tblSanad ALTER COLUMN SanadNo nvarchar(10)
ALTER TABLE tblSanad ALTER COLUMN SanadDate nvarchar(10)
ALTER TABLE tblSanad ALTER COLUMN CreatedDate nvarchar(10)
ALTER TABLE tblSanad ALTER COLUMN LastUpdatedDate nvarchar(10)
ALTER TABLE tblSanad ALTER COLUMN OkDate nvarchar(10)";
            ExecuteCommand(sql);
            // Rows with a NULL or empty-GUID creator are assigned the GuCode of the user whose uID
            // is 'admin'. If no such user exists, the subquery yields NULL and those rows stay
            // without a creator.
            sql = @"UPDATE tblSanad SET
	CreatedBy = (SELECT GuCode FROM TUA_User WHERE uID = 'admin')
WHERE ISNULL(CreatedBy, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'";
            ExecuteCommand(sql);
            // TaxID stays nullable here. usp_SanadUpdate passes '' when the caller omits it.
            sql = "ALTER TABLE tblSanad ADD TaxID nvarchar(50)";
            ExecuteCommand(sql);
            // Within each financial year, every row of a duplicated number (including the first
            // one) gets a fresh number past that year's maximum, taken in SanadId order and
            // left-padded to six digits. Example: the maximum is 120 and two rows share 000005;
            // they become 000121 and 000122, since '00000'+'121' trimmed to its right six
            // characters is '000121'. A SanadNo that cannot be cast to BIGINT makes the batch
            // fail.
            sql = @"IF EXISTS (SELECT TOP 1 1 FROM tblSanad GROUP BY SanadNo, FinancialYear HAVING COUNT(*) > 1)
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
            ExecuteCommand(sql);
            // This index only builds once the renumbering above has removed duplicate number/year
            // pairs. With IGNORE_DUP_KEY OFF, a later duplicate insert raises an error instead of
            // being silently skipped.
            sql = @"CREATE UNIQUE NONCLUSTERED INDEX IX_SanadNo ON dbo.tblSanad
(
	SanadNo,
	FinancialYear
) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sql);
            // The 1000-character width matches the @SanadDesc parameter of usp_SanadUpdate.
            sql = "ALTER TABLE [dbo].[tblSanad] ALTER COLUMN SanadDesc nvarchar(1000)";
            ExecuteCommand(sql);
            sql = "ALTER TABLE dbo.tblSanad ADD IsMerge bit NOT NULL CONSTRAINT DF_tblSanad_IsMerge DEFAULT 0";
            // The merge flag is backfilled only when ExecuteCommand returns true for adding the
            // column. Vouchers whose GSanadID appears as GMainSanadID in tblEdghamSanad are marked
            // as merged at that moment.
            if (ExecuteCommand(sql))
            {
                sql = @"UPDATE tblSanad SET IsMerge = 1
WHERE GSanadID IN (SELECT GMainSanadID FROM tblEdghamSanad)";
                ExecuteCommand(sql);
            }
            // By default this returns the year's highest numeric SanadNo plus one. When any
            // tblOrganDesc row has SanadInject = 1, it instead returns the smallest unused value
            // among 1 to rowcount+1, and that range always contains a free number. Example:
            // numbers 000001, 000002 and 000004 give candidates 1–4, and 3 is free, so it returns
            // '000003'. With no rows for the year, the result is '000001'.
            sql = @"CREATE FUNCTION [dbo].[NextSanadNo]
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
            ExecuteCommand(sql);
            // Follows the same rules as NextSanadNo for the SanadMosalsal column, but returns a
            // plain int without padding. Example: existing values 1, 2 and 3 give 4, or the lowest
            // gap when SanadInject is set.
            sql = @"CREATE FUNCTION [dbo].[NextSanadMosalsal]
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
            ExecuteCommand(sql);
            // Both triggers are dropped so the CREATE TRIGGER statements below can install
            // versions whose column lists include the new columns.
            sql = "DROP TRIGGER [dbo].[BadSanadDateForInsert]";
            ExecuteCommand(sql);
            sql = "DROP TRIGGER [dbo].[BadSanadDateForUpdate]";
            ExecuteCommand(sql);
            // Collapses the lines of one voucher that share account, sub-details, description,
            // currency, VAT fields and creator, summing Debit and Credit. Kind (1 for a debit
            // line, 2 when Debit is 0) is part of the grouping, so debit and credit lines never
            // merge. Example: debit lines of 100 and 50 on the same account become one line of
            // 150. NULL currency, VAT and creator values are normalised first so they group
            // together, and they are written back in that form. CreatedDate is reset to the
            // current time. The delete and re-insert share one transaction.
            sql = @"ALTER PROCEDURE [dbo].[usp_ConvertTajmieSanadByGuid]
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
            ExecuteCommand(sql);
            // INSTEAD OF means the trigger performs the insert itself. Any new tblSanad column
            // must be added to this column list, or its value is lost on insert. Example: with
            // FinancialYear 1402, (1402+1) % 4 is not 0, so '1402/12/30' is rejected because day
            // 30 exceeds 29. With FinancialYear 1403, day 30 of month 12 is accepted. A bad date
            // raises the message and rolls back, so nothing from the statement is saved.
            sql = @"CREATE TRIGGER BadSanadDateForInsert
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
            ExecuteCommand(sql);
            // Applies the same date rules to the new row values, then writes every column back by
            // matching inserted rows to tblSanad on GSanadID. A column left out of this SET list
            // is never changed by any UPDATE.
            sql = @"CREATE TRIGGER BadSanadDateForUpdate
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
            ExecuteCommand(sql);
            // Works as an upsert keyed by GSanadID. For an existing voucher, it updates dates,
            // description, operation, status, approval, year and TaxID, while number, creator,
            // company and IsMerge stay unchanged. For a new voucher, the number and sequence come
            // from NextSanadNo and NextSanadMosalsal, the empty GUID is replaced with NEWID(), and
            // SanadTime is style 108 trimmed to five characters (14:07:33 becomes '14:07'). Both
            // paths return the row's GUID as ID.
            sql = @"ALTER PROCEDURE [dbo].[usp_SanadUpdate]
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
            ExecuteCommand(sql);
            // These views are dropped so they can be rebuilt below in dependency order.
            sql = "DROP VIEW [dbo].[View_OperNoWithCustomer]";
            ExecuteCommand(sql);
            sql = "DROP VIEW [dbo].[View_Sanad]";
            ExecuteCommand(sql);
            sql = "DROP VIEW [dbo].[View_Moroor]";
            ExecuteCommand(sql);
            sql = "DROP VIEW [dbo].[View_OperNo]";
            ExecuteCommand(sql);
            // This first definition lets View_OperNo exist before the ALTER below replaces it with
            // the full union.
            sql = @"CREATE VIEW View_OperNo
AS
SELECT SanadNo AS OperNo, GSanadID AS GOperID, CAST(0 AS bit) AS IsLegal, FinancialYear FROM tblSanad";
            ExecuteCommand(sql);
            // A placeholder body gives the later ALTER VIEW an object to change.
            sql = @"CREATE VIEW [dbo].[View_OperNoWithCustomer]
AS
SELECT TOP 1 1 AS IDD FROM tblSanad";
            ExecuteCommand(sql);
            sql = @"CREATE VIEW [dbo].[View_Sanad]
AS
SELECT TOP 1 1 AS IDD FROM tblSanad";
            ExecuteCommand(sql);
            // Lists the document number, GUID and year of every operation type as one set. Some
            // tables supply the year from the first four characters of a date column, or from a
            // column with a different name. IsLegal is 1 when the operation's GUID appears in
            // VatOperation.
            sql = @"ALTER VIEW [dbo].[View_OperNo]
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
            ExecuteCommand(sql);
            // Returns one row per voucher. OperNo falls back to the voucher's own number when no
            // operation matches, and Title falls back to a fixed text when OperKind has no entry.
            // EdghamSanadNo is the number of the first tblSanad2 voucher whose lines carry this
            // voucher's GUID as GSerialId.
            sql = @"ALTER VIEW [dbo].[View_Sanad]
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
            ExecuteCommand(sql);
            // This index supports the FinancialYear filters used by the numbering functions, the
            // renumbering loop and the listing procedures.
            sql = @"CREATE NONCLUSTERED INDEX IX_tblSanad_2 ON dbo.tblSanad
	(
	FinancialYear
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sql);
            sql = @"CREATE NONCLUSTERED INDEX IX_tblSanad_CreatedBy ON dbo.tblSanad
	(
	CreatedBy
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sql);
            // Returns one row per operation with its customer, matched through a sub-detail id.
            // For receipts and payments that id comes from the first detail row, so the customer
            // columns are NULL when nothing matches.
            sql = @"ALTER VIEW [dbo].[View_OperNoWithCustomer]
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
            ExecuteCommand(sql);
            // A placeholder body gives the ALTER VIEW below an object to change.
            sql = @"CREATE VIEW [dbo].[View_Moroor]
AS
SELECT TOP 1 1 AS IDD FROM tblSanad";
            ExecuteCommand(sql);
            // Returns one row per voucher line rather than per voucher. The inner joins to
            // tblSanadrad and tblCoding leave out vouchers with no lines and lines whose account
            // is missing from tblCoding. Three sub-detail levels and the currency are resolved
            // through left joins.
            sql = @"ALTER VIEW [dbo].[View_Moroor]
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
            ExecuteCommand(sql);
            // A placeholder procedure lets the following ALTER PROCEDURE succeed.
            sql = @"CREATE PROCEDURE [dbo].[usp_SanadErpSelectAll]
AS
SELECT TOP 1 1 AS IDD FROM tblSanad";
            ExecuteCommand(sql);
            // Lists the year's vouchers created by the parent's child users, plus vouchers with no
            // creator, because the empty GUID is added to #Childs. Attachment counts come from
            // AttachedFiles in the DORSANEX_Attachment database. A voucher without an operation
            // joins #Vop through its own GSanadID, which matches the tblSanad branch of
            // View_OperNo. Sorting on the zero-padded text keeps numeric order: '000010' sorts
            // after '000009'.
            sql = @"ALTER PROCEDURE [dbo].[usp_SanadErpSelectAll]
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
            ExecuteCommand(sql);
            // A placeholder procedure lets the following ALTER PROCEDURE succeed.
            sql = @"CREATE PROCEDURE [dbo].[usp_SanadSelectAll]
AS
SELECT TOP 1 1 AS IDD FROM tblSanad";
            ExecuteCommand(sql);
            // Returns the same columns as usp_SanadErpSelectAll for the year's vouchers.
            // Visibility is limited to the parent's child users and to vouchers without a creator,
            // and each voucher gets its merged-voucher number and attachment count, in descending
            // voucher-number order.
            sql = @"ALTER PROCEDURE [dbo].[usp_SanadSelectAll]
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
            ExecuteCommand(sql);
        }
    }
}
