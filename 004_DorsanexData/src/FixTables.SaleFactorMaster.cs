/*
 * Upgrades a SQL Server invoice table by sending a fixed list of T-SQL batches, one at a time,
 * through ExecuteCommand from a single method of the partial FixTables class. Most statements run
 * whether or not they succeed, but ExecuteCommand's bool result gates a few one-off backfills and
 * the index rebuild on SaleFactorDate. Several triggers, procedures and views are installed as a
 * throwaway CREATE followed by an ALTER that carries the real body. The two INSTEAD OF triggers,
 * the write procedures and View_SaleFactorMaster each name the table's columns one by one, so a
 * new column has to be added to each list before it is stored, saved and returned.
 */
using System.Data.SqlClient;
using System.Security.Principal;
using System.Data.OleDb;
using System.Data.Odbc;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region SaleFactorMaster
        /// <summary>
        /// Brings SaleFactorMaster up to the current schema, then reinstalls the triggers,
        /// procedures and views that read or write it. Steps run in order, because triggers and
        /// views list columns that the earlier ALTER statements create.
        /// </summary>
        private void SaleFactorMaster()
        {
            // Each ALTER here fails when its columns already exist, so this method can run again
            // on a database that is already upgraded. A block that adds several columns at once
            // only succeeds when none of them exist yet.
            string strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD
	DebitTafzilID4 uniqueidentifier NULL,
	CreditTafzilID4 uniqueidentifier NULL";
            // The fourth debit and credit slots are nullable GUIDs with no default, so existing
            // invoices hold NULL and need no backfill. Both triggers, both write procedures and
            // View_SaleFactorMaster name these columns. SQL Server rejects a procedure, trigger or
            // view that names a column missing from an existing table, so those later ALTERs in
            // this method depend on these columns existing by then.
            ExecuteCommand(strSql);

            // View_SaleFactorMaster joins each of these four columns, and the fourth pair above,
            // to tblSubDetailGroup to return a SubDetailCode and SubDetailName under names such as
            // DebitTafzilCode5 and CreditTafzilName6. usp_SaleFactorMasterSelect also matches
            // DebitTafzilID5 and DebitTafzilID6 against tblCustomer.GSubDetailID when
            // CustomerField is 1 or 2.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD
	DebitTafzilID5 uniqueidentifier NULL,
	DebitTafzilID6 uniqueidentifier NULL,
	CreditTafzilID5 uniqueidentifier NULL,
	CreditTafzilID6 uniqueidentifier NULL";
            ExecuteCommand(strSql);

            // Adding NOT NULL columns with a DEFAULT fills existing rows with that default. So old
            // invoices get today's MiladiDate and zero PishDaryaftPrice.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD
	DestinationCountry nvarchar(150) NULL,
	MoameleCountry nvarchar(150) NULL,
	NamayandeEzhar nvarchar(150) NULL,
	ErsalBarCount nvarchar(50) NULL,
	HamlType nvarchar(150) NULL,
	GomrokIn nvarchar(150) NULL,
	GomrokOut nvarchar(150) NULL,
	TahvilSharayet nvarchar(150) NULL,
	ArzType nvarchar(150) NULL,
	MiladiDate datetime NOT NULL CONSTRAINT DF_SaleFactorMaster_MiladiDate DEFAULT GETDATE(),
	EzharnameSerial nvarchar(50) NULL,
	PishDaryaftPrice decimal(18, 0) NOT NULL CONSTRAINT DF_SaleFactorMaster_PishDaryaftPrice DEFAULT 0,
	GPishDaryaftAccId uniqueidentifier NULL,
	GPishDaryaftTafzilId uniqueidentifier NULL,
	GPishDaryaftTafzilId5 uniqueidentifier NULL,
	GPishDaryaftTafzilId6 uniqueidentifier NULL";
            // The GPishDaryaft columns hold one account GUID and three Tafzil GUIDs.
            // View_SaleFactorMaster resolves the account through tblCoding and the other three
            // through tblSubDetailGroup with left joins, so a NULL or unmatched GUID only leaves
            // the looked-up code and name NULL and never drops the invoice from the view.
            // DestinationCountry through ArzType are plain text, which the triggers, procedures
            // and views here only copy and pass through.
            ExecuteCommand(strSql);

            // Existing invoices get CustomerDebit 0 from the default, and
            // usp_SaleFactorMasterInsert also stores 0 when @CustomerDebit is omitted, so old rows
            // and new rows without a value read the same. Because the column is NOT NULL, an
            // insert that passes NULL for it explicitly fails.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD CustomerDebit decimal(18, 0) NOT NULL CONSTRAINT DF_SaleFactorMaster_CustomerDebit DEFAULT 0";
            ExecuteCommand(strSql);
            // The default constraint here is named DF_SaleFact_ForceVAT and does not follow the
            // DF_SaleFactorMaster_ pattern of its neighbours, so anything that looks it up or
            // drops it by name has to use this exact name.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD ForceVAT BIT NOT NULL CONSTRAINT DF_SaleFact_ForceVAT DEFAULT CAST(0 AS BIT)";
            // The bool result of ExecuteCommand gates a one-time migration. The ADD only succeeds
            // when ForceVAT did not exist. Then rows that stored kind 4 are moved to kind 1 with
            // the ForceVAT flag set. On a second run the ADD fails, so those rows are never
            // rewritten twice.
            if (ExecuteCommand(strSql))
            {
                // After this UPDATE no row keeps MashmolKindCode 4. For example, a row with code 4
                // ends with code 1 and ForceVAT 1, while a row with code 2 keeps code 2 and the
                // ForceVAT 0 that the ADD just filled in. Nothing later in this method maps kind 4
                // again, so an invoice saved afterwards with @MashmolKindCode 4 is stored with
                // that code as given.
                strSql = @"UPDATE SaleFactorMaster SET ForceVAT = CAST(1 AS BIT), MashmolKindCode = 1 WHERE MashmolKindCode = 4";
                // This UPDATE, like the other backfills in this method, runs before the triggers
                // further down are reinstalled. It therefore goes through whatever INSTEAD OF
                // UPDATE trigger the table already has, if any, and that trigger's SET list
                // decides which of the changed columns are actually stored.
                ExecuteCommand(strSql);
            }
            // Old rows get NULL here. usp_SaleFactorMasterInsert stores '-' when @RequestMan is
            // omitted, and usp_SaleFactorMasterUpdate writes '-' back whenever its caller leaves
            // it out.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD RequestMan nvarchar(50) NULL";
            ExecuteCommand(strSql);
            // usp_SaleFactorMasterSelectAll keeps only rows whose IsBroker equals a non-NULL
            // @IsBroker. Existing invoices start at 0, so a list filtered with @IsBroker 1 shows
            // none of them until they are saved with 1.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD IsBroker bit NOT NULL CONSTRAINT DF_SaleFactorMaster_IsBroker DEFAULT CAST(0 AS bit)";
            ExecuteCommand(strSql);
            // No default is given, so existing invoices hold NULL, and usp_SaleFactorMasterInsert
            // also stores NULL when @GContactsID is omitted.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD GContactsID uniqueidentifier";
            ExecuteCommand(strSql);
            // Neither usp_SaleFactorMasterInsert nor usp_SaleFactorMasterUpdate names MerchantId
            // or OperatorId. Within this method only the two triggers' copy lists write them, and
            // View_SaleFactorMaster passes them on to the select procedures.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD MerchantId int NOT NULL CONSTRAINT DF_SaleFactorMaster_MerchantId DEFAULT 0";
            ExecuteCommand(strSql);
            // The column is added as NOT NULL with default 0, then relaxed to NULL. Databases that
            // already had it get the same final type. The default constraint stays, so inserts
            // that omit it still store 0.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD OperatorId int NOT NULL CONSTRAINT DF_SaleFactorMaster_OperatorId DEFAULT 0";
            ExecuteCommand(strSql);
            strSql = @"ALTER TABLE [SaleFactorMaster] ALTER COLUMN [OperatorId] int NULL";
            ExecuteCommand(strSql);
            // Old rows get NoSendToClub 0 from the default, and new rows get 0 when @NoSendToClub
            // is omitted from usp_SaleFactorMasterInsert.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD NoSendToClub bit NOT NULL CONSTRAINT DF_SaleFactorMaster_NoSendToClub DEFAULT 0";
            ExecuteCommand(strSql);
            // Neither write procedure created here names SentToCustClubDate. Within this method
            // only the backfill below and the triggers' copy lists write it.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD SentToCustClubDate datetime NULL";
            // This backfill runs only on the run that creates the column. It stamps every existing
            // invoice with the current time, so invoices from before the column existed all look
            // already sent.
            if (ExecuteCommand(strSql))
            {
                // GETDATE is evaluated once for the whole statement, so every existing row gets
                // the same server time, not a client clock. The statement has no WHERE clause, so
                // it covers every row in the table, whatever its year or status.
                strSql = @"UPDATE SaleFactorMaster SET SentToCustClubDate = GETDATE()";
                ExecuteCommand(strSql);
            }
            strSql = @"DROP INDEX IX_SaleFactorMaster_1 ON dbo.SaleFactorMaster";
            // The index must be dropped before SaleFactorDate can be altered, because SQL Server
            // refuses ALTER COLUMN on an indexed column. The replacement index has a different
            // name. On later runs this DROP fails, so the whole block, including the type change,
            // runs only once.
            if (ExecuteCommand(strSql))
            {
                // The change to nvarchar(10) NOT NULL fails when a row holds a NULL SaleFactorDate
                // or one longer than 10 characters. The result is not checked here, so the check
                // constraint and the new index below are still attempted even if this step fails.
                strSql = @"ALTER TABLE SaleFactorMaster ALTER COLUMN SaleFactorDate nvarchar(10) NOT NULL";
                ExecuteCommand(strSql);
                // The CHECK rejects a SaleFactorDate that is empty or only spaces, which a NOT
                // NULL column alone would accept. A new constraint is added WITH CHECK by default,
                // so this ADD also fails when an existing row already holds such a value. The
                // constraint does not check the date's shape; the INSTEAD OF triggers below do
                // that.
                strSql = @"ALTER TABLE SaleFactorMaster ADD CONSTRAINT CK_SaleFactorDate CHECK (LTRIM(RTRIM(SaleFactorDate)) != '' AND SaleFactorDate IS NOT NULL)";
                ExecuteCommand(strSql);
                strSql = @"CREATE NONCLUSTERED INDEX IX_SaleFactorMaster_Date ON dbo.SaleFactorMaster
(
	SaleFactorDate
) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
                // The key is not unique, so many invoices can share a date. Text dates compare in
                // date order because the triggers hold them to ten characters, with the month at
                // positions 6 to 7 and the day at 9 to 10; for example '1402/01/15' sorts before
                // '1402/02/01'. The BETWEEN range in usp_SaleFactorMasterSelectAll relies on that
                // ordering.
                ExecuteCommand(strSql);
            }
            strSql = @"DROP INDEX IX_SaleFactorMaster ON dbo.SaleFactorMaster";
            // This block swaps the old index for a unique one on (SaleFactorNo, AccYear). The DROP
            // fails once the old index is gone. The CREATE is tried on every run and fails while the
            // unique index exists or two invoices in the same year share a number. Once it exists,
            // two invoices in the same year can never share a number.
            ExecuteCommand(strSql);
            {
                // The insert procedure relies on this uniqueness. When two callers compute the
                // same next number at once, this index makes the second insert fail.
                strSql = @"CREATE UNIQUE NONCLUSTERED INDEX IX_SaleFactorMaster_No ON dbo.SaleFactorMaster
	(
	SaleFactorNo,
	AccYear
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
                // The key compares SaleFactorNo as text, so '42' and '000042' can both exist in
                // one year, even though the MAX in usp_SaleFactorMasterInsert casts both to the
                // same number 42. The same number may repeat freely across different AccYear
                // values.
                ExecuteCommand(strSql);
            }
            // Existing invoices get the time 07:07. New ones inserted through
            // usp_SaleFactorMasterInsert without a time get 00:00, the procedure default.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD SaleFactorTime nvarchar(5) NOT NULL CONSTRAINT DF_SaleFactorMaster_SaleFactorTime DEFAULT '07:07'";
            // The trigger date checks never look at SaleFactorTime, so any value of up to five
            // characters is stored as given.
            ExecuteCommand(strSql);

            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD
	EstelamNo nvarchar(20) NULL,
	EstelamDate nvarchar(10) NULL";
            // EstelamNo and EstelamDate are NULL on old rows. Both write procedures default them
            // to '', so rows saved later without these values hold an empty string instead of
            // NULL.
            ExecuteCommand(strSql);

            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD
	FaniExpireDate nvarchar(10) NULL,
	MaliExpireDate nvarchar(10) NULL,
	MohlatTahvilDate nvarchar(10) NULL,
	MainTahvilDate nvarchar(10) NULL,
	PenaltyPercent decimal(18, 8) NULL,
	PenaltyPrice decimal(18, 0) NULL";
            // The four dates are ten-character text like SaleFactorDate, but no trigger or
            // constraint checks their shape. PenaltyPercent keeps eight decimal places, while
            // PenaltyPrice is a whole amount. As with the Estelam pair, old rows hold NULL, while
            // rows saved through the procedures without these values hold '' for the dates and 0
            // for the two penalty columns.
            ExecuteCommand(strSql);

            // Both procedures write SaveSanad from @SaveSanad, whose default is 0. So a
            // usp_SaleFactorMasterUpdate call that leaves it out sets it back to 0, even if it was
            // 1.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD SaveSanad bit NOT NULL CONSTRAINT DF_SaleFactorMaster_SaveSanad DEFAULT 0";
            ExecuteCommand(strSql);

            // View_SaleFactorMaster looks this account up in tblCoding and returns its code and
            // name as MSaleAccCode and MSaleAccName.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD GMSaleAccCodeID uniqueidentifier NULL";
            ExecuteCommand(strSql);

            // Neither write procedure here names DataFromSaveTR. The triggers copy it, and
            // View_SaleFactorMaster passes it on.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD DataFromSaveTR nvarchar(50) NULL";
            ExecuteCommand(strSql);

            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD
	IsUsedCredit bit NOT NULL CONSTRAINT DF_SaleFactorMaster_IsUsedCredit DEFAULT 0,
	DiscountOffer decimal(18, 0) NOT NULL CONSTRAINT DF_SaleFactorMaster_DiscountOffer DEFAULT 0,
	UsingCredit decimal(18, 0) NOT NULL CONSTRAINT DF_SaleFactorMaster_UsingCredit DEFAULT 0,
	NewCredit decimal(18, 0) NOT NULL CONSTRAINT DF_SaleFactorMaster_NewCredit DEFAULT 0,
	DescriptionDiscount nvarchar(200) NULL,
	OfferCredit decimal(18, 0) NOT NULL CONSTRAINT DF_SaleFactorMaster_OfferCredit DEFAULT 0,
	DescriptionOffer nvarchar(200) NULL,
	SaveTrId uniqueidentifier NULL";
            // IsUsedCredit and the four amounts DiscountOffer, UsingCredit, NewCredit and
            // OfferCredit are NOT NULL with default 0, so existing rows read 0.
            // DescriptionDiscount, DescriptionOffer and SaveTrId are nullable and start as NULL.
            // Both write procedures default the amounts to 0 and the other three to NULL.
            ExecuteCommand(strSql);

            // Both write procedures take @PreFactorCreditDuration with no default, so every call
            // must pass it. Invoices that predate the column get 0 from the default.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD PreFactorCreditDuration int NOT NULL CONSTRAINT DF_SaleFactorMaster_PreFactorCreditDuration DEFAULT 0";
            ExecuteCommand(strSql);

            // Old invoices start with SendToMoadian 0. Both write procedures overwrite it from
            // @SendToMoadian, which defaults to 0, so an update that omits the flag clears it.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD SendToMoadian bit NOT NULL CONSTRAINT DF_SaleFactorMaster_SendToMoadian DEFAULT 0";
            ExecuteCommand(strSql);

            // MoadianRefrenceId, MoadianUID, SendToMoadianDateTime and TaxId are each added by a
            // statement of their own, so a database that already has one of them still gets the
            // others.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD MoadianRefrenceId nvarchar(50) NULL";
            ExecuteCommand(strSql);

            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD MoadianUID nvarchar(50) NULL";
            ExecuteCommand(strSql);

            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD SendToMoadianDateTime datetime NULL";
            ExecuteCommand(strSql);

            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD TaxId nvarchar(50) NULL";
            ExecuteCommand(strSql);

            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD
    NeedToMoadian        bit NOT NULL CONSTRAINT DF_SaleFactorMaster_NeedToMoadian DEFAULT 0,
    EbtalRefrenceId      nvarchar(50) NULL,
    EbtalMoadianUID      nvarchar(50) NULL,
    EbtalMoadianDateTime datetime NULL";
            // NeedToMoadian starts at 0 on old rows, and the three Ebtal columns start as NULL.
            // Both write procedures store the Ebtal reference, UID and time from parameters that
            // default to NULL, and NeedToMoadian from one that defaults to 0.
            ExecuteCommand(strSql);

            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD
	InvoiceTemplateCode int NULL,
	TasvieMethodCode int NULL,
	CashPrice decimal(18, 0) NULL,
	CreditPrice decimal(18, 0) NULL,
	CustPersonTypeCode int NULL";
            // All five are nullable with no default, and both write procedures also default their
            // parameters to NULL. So an invoice never given these values reads NULL whether or not
            // it predates the columns.
            ExecuteCommand(strSql);

            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD
	EbtalDate nvarchar(10) NULL,
	EbtalTime nvarchar(5) NULL";
            // EbtalDate is ten characters and EbtalTime five, the same widths as SaleFactorDate
            // and SaleFactorTime. EbtalDate must exist before the EbtalSanadDate step further
            // down, which copies from it.
            ExecuteCommand(strSql);

            // EbtalLegalNo is ten characters, the width EditLegalNo reaches only after the
            // widening below.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD EbtalLegalNo nvarchar(10) NULL";
            ExecuteCommand(strSql);

            // EditLegalNo is first created as nvarchar(5) and widened to 10 just after. Databases
            // that already had the 5-character column end up with the same width.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD
	EditDate nvarchar(10) NULL,
	EditTime nvarchar(5) NULL,
	EditLegalNo nvarchar(5) NULL";
            ExecuteCommand(strSql);

            strSql = @"ALTER TABLE dbo.SaleFactorMaster ALTER COLUMN EditLegalNo nvarchar(10) NULL";
            ExecuteCommand(strSql);

            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD ContractYekta nvarchar(50) NULL";
            ExecuteCommand(strSql);

            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD
    GozarName nvarchar(50) NULL,
	GomrokCode nvarchar(50) NULL,
	ParvaneGomrok nvarchar(50) NULL";
            // GozarName, GomrokCode and ParvaneGomrok share one statement and have no defaults, so
            // old rows hold NULL, and both write procedures store NULL when they are omitted.
            ExecuteCommand(strSql);

            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD IsOffline bit NOT NULL CONSTRAINT DF_SaleFactorMaster_IsOffline DEFAULT 0";
            // Old rows get IsOffline 0, and usp_SaleFactorMasterInsert stores 0 unless @IsOffline
            // is passed.
            ExecuteCommand(strSql);

            // View_SaleFactorMaster joins GDistributorID to TUA_User.GuCode and returns that
            // user's uID, not uName, as DistributorName.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD GDistributorID uniqueidentifier NULL";
            ExecuteCommand(strSql);

            // SelerBranchCode and BuyerBranchCode are each added alone, and both write procedures
            // store them from parameters that default to NULL.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD SelerBranchCode nvarchar(10) NULL";
            ExecuteCommand(strSql);

            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD BuyerBranchCode nvarchar(10) NULL";
            ExecuteCommand(strSql);

            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD EbtalSanadDate nvarchar(10) NULL";
            // Runs only on the run that creates EbtalSanadDate. It copies EbtalDate into the new
            // column for existing rows. Later runs leave both columns alone.
            if (ExecuteCommand(strSql))
            {
                // Rows whose EbtalDate is NULL keep a NULL EbtalSanadDate. EbtalDate is added
                // earlier in this method, so it already exists when this copy runs, even on a
                // database that had neither column.
                strSql = @"UPDATE SaleFactorMaster SET EbtalSanadDate = EbtalDate";
                ExecuteCommand(strSql);
            }

            // Both write procedures default @CheckAllInv to 0. After this step, NULL appears only
            // on rows that predate the column or that a caller set to NULL explicitly.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD CheckAllInv bit NULL";
            ExecuteCommand(strSql);

            // Runs every time, so an existing CheckAllInv of another type or nullability ends as a
            // nullable bit.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ALTER COLUMN CheckAllInv bit NULL";
            ExecuteCommand(strSql);

            // Three ALTER statements are sent as one batch. Once these columns exist, every later
            // run fails on this batch.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD IsNine bit NULL
ALTER TABLE dbo.SaleFactorMaster ADD DescNine1 nvarchar(30) NULL
ALTER TABLE dbo.SaleFactorMaster ADD DescNine2 nvarchar(30) NULL";
            ExecuteCommand(strSql);
            // The default 0 makes usp_SaleFactorMasterSelect take NationalID, PostCode and
            // EconomNo from the invoice's own customer. Neither write procedure here names
            // CustomerField, IsNine, DescNine1 or DescNine2, so within this method only the
            // triggers' copy lists write these four.
            strSql = @"ALTER TABLE dbo.SaleFactorMaster ADD CustomerField int NOT NULL CONSTRAINT DF_SaleFactorMaster_CustomerField DEFAULT 0";
            ExecuteCommand(strSql);

            // The stub only lets the ALTER below succeed whether or not the trigger exists. CREATE
            // fails when it is already there.
            strSql = @"CREATE TRIGGER [dbo].[BadSaleFactorDateForInsert]
ON [dbo].[SaleFactorMaster]
INSTEAD OF INSERT
AS
    SELECT 1 FROM inserted";
            ExecuteCommand(strSql);
            // The INSERT inside this trigger does not fire the trigger again, because SQL Server
            // never re-fires an INSTEAD OF trigger for a statement the trigger itself runs on the
            // same table. Every column the table holds must appear in both lists below. A column
            // added by an ALTER above but left out here is silently dropped from every insert and
            // takes its default or NULL, even when the caller passed a value. SaleFactorMasterID
            // is not listed, so the table fills it itself.
            strSql = @"ALTER TRIGGER [dbo].[BadSaleFactorDateForInsert]
ON [dbo].[SaleFactorMaster]
INSTEAD OF INSERT
AS
BEGIN
   IF EXISTS(
      SELECT 1
      FROM inserted --INNER JOIN (SELECT * FROM Jalnovo_Config..Years WHERE DBName = CAST(DB_NAME() AS nvarchar(50))) AS YY ON inserted.AccYear = YY.yYear
      WHERE LEN(SaleFactorDate) <> 10
         --OR SUBSTRING(SaleFactorDate, 1, 4) <> AccYear
         --OR SaleFactorDate < FromDate
         --OR SaleFactorDate > ToDate
         OR SUBSTRING(SaleFactorDate, 6, 2) < '01'
         OR SUBSTRING(SaleFactorDate, 6, 2) > '12'
         OR SUBSTRING(SaleFactorDate, 9, 2) < '01'
         OR(SUBSTRING(SaleFactorDate, 6, 2) < '07' AND SUBSTRING(SaleFactorDate, 9, 2) > '31')
         OR(SUBSTRING(SaleFactorDate, 6, 2) BETWEEN '07' AND '11' AND SUBSTRING(SaleFactorDate, 9, 2) > '30')
         OR(SUBSTRING(SaleFactorDate, 6, 2) = '12' AND (AccYear + 1) % 4 = 0 AND SUBSTRING(SaleFactorDate, 9, 2) > '30')
         OR(SUBSTRING(SaleFactorDate, 6, 2) = '12' AND (AccYear + 1) % 4 <> 0 AND SUBSTRING(SaleFactorDate, 9, 2) > '29')
   )
   BEGIN
      RAISERROR (N'تاریخ وارد شده اشتباه می باشد.', 10, 1)
      ROLLBACK TRANSACTION
   END
   ELSE
   BEGIN
		INSERT INTO [dbo].[SaleFactorMaster] (SaleFactorNo, SaleFactorDate, ReceiptTypeCode, SaleFactorStatusCode, TypeSaleCode, TransferLocationCode, MabnaKind, AccYear, SaleFactorDesc, CreditDuration, PreFactorCreditDuration, Kosor,
            DaryaftKindCode, AtfNo, IsPersonal, GSaleFactorMasterID, GCompanyID, Discount, PercentDiscount, GBranchID, GCustomerID, GInvID, GCreatedBy, GLastUpdatedBy, GOkBy, GSubDetailID4, GSubDetailID5, GMabnaOperID, GOrderStockID,
            GDaryaftID, GSanadID, GMDaryaftAccID, GMPorsantAccID, CreatedDate, LastUpdatedDate, OkDate, GEbtalSanadID, SaleFactorDescript1, SaleFactorDescript2, SaleFactorDescript3, SaleFactorDescript4, SaleFactorDescript5,
			ShowCustomerDebit, GReceiptTypeID, IsLegal, LegalNo, SendWaysCode, GTahvilGirandeID, GCurrencyTypeID, CurrencyRate, NeedToEdit, SentStatusCode, MashmolKindCode, SaleFactorTime, GDistributorID, DebitTafzilID5,
			DebitTafzilID6, CreditTafzilID5, CreditTafzilID6, DestinationCountry, MoameleCountry, NamayandeEzhar, ErsalBarCount, HamlType, GomrokIn, GomrokOut, TahvilSharayet, ArzType, MiladiDate, EzharnameSerial,
			PishDaryaftPrice, GPishDaryaftAccId, GPishDaryaftTafzilId, GPishDaryaftTafzilId5, GPishDaryaftTafzilId6, CustomerDebit, ForceVAT, RequestMan, DeletedBy, DeletedDate, DebitTafzilID4, CreditTafzilID4, IsBroker, GContactsID,
			MerchantId, SentToCustClubDate, EstelamNo, EstelamDate, FaniExpireDate, MaliExpireDate, MohlatTahvilDate, MainTahvilDate, PenaltyPercent, PenaltyPrice, OperatorId, NoSendToClub, SaveSanad, GMSaleAccCodeID, DataFromSaveTR,
            IsUsedCredit, DiscountOffer, UsingCredit, NewCredit, DescriptionDiscount, OfferCredit, DescriptionOffer, SaveTrId, MoadianRefrenceId, MoadianUID, SendToMoadianDateTime, SendToMoadian, NeedToMoadian, EbtalRefrenceId,
            EbtalMoadianUID, EbtalMoadianDateTime, TaxId, InvoiceTemplateCode, TasvieMethodCode, CashPrice, CreditPrice, CustPersonTypeCode, EbtalLegalNo, EbtalDate, EbtalTime, EditLegalNo, EditDate, EditTime, ContractYekta,
            GozarName, GomrokCode, ParvaneGomrok, IsOffline, SelerBranchCode, BuyerBranchCode, EbtalSanadDate, CheckAllInv, IsNine, DescNine1, DescNine2, CustomerField)
		SELECT SaleFactorNo, SaleFactorDate, ReceiptTypeCode, SaleFactorStatusCode, TypeSaleCode, TransferLocationCode, MabnaKind, AccYear, SaleFactorDesc, CreditDuration, PreFactorCreditDuration, Kosor, DaryaftKindCode, AtfNo, IsPersonal,
			GSaleFactorMasterID, GCompanyID, Discount, PercentDiscount, GBranchID, GCustomerID, GInvID, GCreatedBy, GLastUpdatedBy, GOkBy, GSubDetailID4, GSubDetailID5, GMabnaOperID, GOrderStockID, GDaryaftID, GSanadID,
			GMDaryaftAccID, GMPorsantAccID, CreatedDate, LastUpdatedDate, OkDate, GEbtalSanadID, SaleFactorDescript1, SaleFactorDescript2, SaleFactorDescript3, SaleFactorDescript4, SaleFactorDescript5,
			ShowCustomerDebit, GReceiptTypeID, IsLegal, LegalNo, SendWaysCode, GTahvilGirandeID, GCurrencyTypeID, CurrencyRate, NeedToEdit, SentStatusCode, MashmolKindCode, SaleFactorTime, GDistributorID, DebitTafzilID5,
			DebitTafzilID6, CreditTafzilID5, CreditTafzilID6, DestinationCountry, MoameleCountry, NamayandeEzhar, ErsalBarCount, HamlType, GomrokIn, GomrokOut, TahvilSharayet, ArzType, MiladiDate, EzharnameSerial,
			PishDaryaftPrice, GPishDaryaftAccId, GPishDaryaftTafzilId, GPishDaryaftTafzilId5, GPishDaryaftTafzilId6, CustomerDebit, ForceVAT, RequestMan, DeletedBy, DeletedDate, DebitTafzilID4, CreditTafzilID4, IsBroker, GContactsID,
			MerchantId, SentToCustClubDate, EstelamNo, EstelamDate, FaniExpireDate, MaliExpireDate, MohlatTahvilDate, MainTahvilDate, PenaltyPercent, PenaltyPrice, OperatorId, NoSendToClub, SaveSanad, GMSaleAccCodeID, DataFromSaveTR,
            IsUsedCredit, DiscountOffer, UsingCredit, NewCredit, DescriptionDiscount, OfferCredit, DescriptionOffer, SaveTrId, MoadianRefrenceId, MoadianUID, SendToMoadianDateTime, SendToMoadian, NeedToMoadian, EbtalRefrenceId,
            EbtalMoadianUID, EbtalMoadianDateTime, TaxId, InvoiceTemplateCode, TasvieMethodCode, CashPrice, CreditPrice, CustPersonTypeCode, EbtalLegalNo, EbtalDate, EbtalTime, EditLegalNo, EditDate, EditTime, ContractYekta,
            GozarName, GomrokCode, ParvaneGomrok, IsOffline, SelerBranchCode, BuyerBranchCode, EbtalSanadDate, CheckAllInv, IsNine, DescNine1, DescNine2, CustomerField
		FROM inserted
   END
END";
            // The check reads SaleFactorDate by position and compares the parts as text: month at
            // characters 6 to 7, day at 9 to 10. Characters 5 and 8 are not tested. Months 01 to
            // 06 allow days up to 31, months 07 to 11 up to 30, and month 12 allows 30 when
            // AccYear + 1 divides by 4 and 29 otherwise. For example, '1403/12/30' passes with
            // AccYear 1403 because 1404 % 4 = 0, but fails with AccYear 1402 because 1403 % 4 = 3.
            // '1402/7/5' fails the length test. One failing row rolls back the whole statement,
            // and a ROLLBACK inside a trigger also ends the calling batch.
            ExecuteCommand(strSql);
            // Same stub pattern as the insert trigger.
            strSql = @"CREATE TRIGGER BadSaleFactorDateForUpdate
ON SalefactorMaster
INSTEAD OF UPDATE
AS
    SELECT 1 FROM inserted";
            ExecuteCommand(strSql);
            // Same date check as the insert trigger, but the rows are written back with an UPDATE
            // joined on GSaleFactorMasterID. Every column must be in the SET list, or edits to it
            // are silently discarded. SaleFactorMasterID is not in the list, and
            // GSaleFactorMasterID is the join key, so changing it through an UPDATE never reaches
            // a stored row.
            strSql = @"ALTER TRIGGER [dbo].[BadSaleFactorDateForUpdate]
ON SalefactorMaster
INSTEAD OF UPDATE
AS
BEGIN
   IF EXISTS(
      SELECT 1
      FROM inserted --INNER JOIN (SELECT * FROM Jalnovo_Config..Years WHERE DBName = CAST(DB_NAME() AS nvarchar(50))) AS YY ON inserted.AccYear = YY.yYear
      WHERE LEN(SaleFactorDate) <> 10
         --OR SUBSTRING(SanadDate, 1, 4) <> FinancialYear
         --OR SaleFactorDate < FromDate
         --OR SaleFactorDate > ToDate
         OR SUBSTRING(SaleFactorDate, 6, 2) < '01'
         OR SUBSTRING(SaleFactorDate, 6, 2) > '12'
         OR SUBSTRING(SaleFactorDate, 9, 2) < '01'
         OR(SUBSTRING(SaleFactorDate, 6, 2) < '07' AND SUBSTRING(SaleFactorDate, 9, 2) > '31')
         OR(SUBSTRING(SaleFactorDate, 6, 2) BETWEEN '07' AND '11' AND SUBSTRING(SaleFactorDate, 9, 2) > '30')
         OR(SUBSTRING(SaleFactorDate, 6, 2) = '12' AND (AccYear + 1) % 4 = 0 AND SUBSTRING(SaleFactorDate, 9, 2) > '30')
         OR(SUBSTRING(SaleFactorDate, 6, 2) = '12' AND (AccYear + 1) % 4 <> 0 AND SUBSTRING(SaleFactorDate, 9, 2) > '29')
   )
   BEGIN
      RAISERROR(N'تاریخ وارد شده اشتباه می باشد.', 10, 1)
      ROLLBACK TRANSACTION
   END
   ELSE
   BEGIN
    UPDATE SaleFactorMaster SET
        SaleFactorNo = I.SaleFactorNo, SaleFactorDate = I.SaleFactorDate, ReceiptTypeCode = I.ReceiptTypeCode, SaleFactorStatusCode = I.SaleFactorStatusCode, TypeSaleCode = I.TypeSaleCode, TransferLocationCode = I.TransferLocationCode,
	    MabnaKind = I.MabnaKind, AccYear = I.AccYear, SaleFactorDesc = I.SaleFactorDesc, CreditDuration = I.CreditDuration, Kosor = I.Kosor, DaryaftKindCode = I.DaryaftKindCode, AtfNo = I.AtfNo, IsPersonal = I.IsPersonal,
	    GSaleFactorMasterID = I.GSaleFactorMasterID, GCompanyID = I.GCompanyID, Discount = I.Discount, PercentDiscount = I.PercentDiscount, GBranchID = I.GBranchID, GCustomerID = I.GCustomerID, GInvID = I.GInvID, GCreatedBy = I.GCreatedBy,
	    GLastUpdatedBy = I.GLastUpdatedBy, GOkBy = I.GOkBy, GSubDetailID4 = I.GSubDetailID4, GSubDetailID5 = I.GSubDetailID5, GMabnaOperID = I.GMabnaOperID, GOrderStockID = I.GOrderStockID, GDaryaftID = I.GDaryaftID, GSanadID = I.GSanadID,
	    GMDaryaftAccID = I.GMDaryaftAccID, GMPorsantAccID = I.GMPorsantAccID, CreatedDate = I.CreatedDate, LastUpdatedDate = I.LastUpdatedDate, OkDate = I.OkDate, GEbtalSanadID = I.GEbtalSanadID, SaleFactorDescript1 = I.SaleFactorDescript1,
	    SaleFactorDescript2 = I.SaleFactorDescript2, SaleFactorDescript3 = I.SaleFactorDescript3, SaleFactorDescript4 = I.SaleFactorDescript4, SaleFactorDescript5 = I.SaleFactorDescript5, ShowCustomerDebit = I.ShowCustomerDebit,
	    GReceiptTypeID = I.GReceiptTypeID, IsLegal = I.IsLegal, LegalNo = I.LegalNo, SendWaysCode = I.SendWaysCode, GTahvilGirandeID = I.GTahvilGirandeID, GCurrencyTypeID = I.GCurrencyTypeID, CurrencyRate = I.CurrencyRate, NeedToEdit = I.NeedToEdit,
	    SentStatusCode = I.SentStatusCode, MashmolKindCode = I.MashmolKindCode, SaleFactorTime = I.SaleFactorTime, GDistributorID = I.GDistributorID, DebitTafzilID5 = I.DebitTafzilID5, DebitTafzilID6 = I.DebitTafzilID6, CreditTafzilID5 = I.CreditTafzilID5,
	    CreditTafzilID6 = I.CreditTafzilID6, DestinationCountry = I.DestinationCountry, MoameleCountry = I.MoameleCountry, NamayandeEzhar = I.NamayandeEzhar, ErsalBarCount = I.ErsalBarCount, HamlType = I.HamlType, GomrokIn = I.GomrokIn, GomrokOut = I.GomrokOut,
	    TahvilSharayet = I.TahvilSharayet, ArzType = I.ArzType, MiladiDate = I.MiladiDate, EzharnameSerial = I.EzharnameSerial, PishDaryaftPrice = I.PishDaryaftPrice, GPishDaryaftAccId = I.GPishDaryaftAccId, GPishDaryaftTafzilId = I.GPishDaryaftTafzilId,
	    GPishDaryaftTafzilId5 = I.GPishDaryaftTafzilId5, GPishDaryaftTafzilId6 = I.GPishDaryaftTafzilId6, CustomerDebit = I.CustomerDebit, ForceVAT = I.ForceVAT, RequestMan = I.RequestMan, DeletedBy = I.DeletedBy, DeletedDate = I.DeletedDate,
	    DebitTafzilID4 = I.DebitTafzilID4, CreditTafzilID4 = I.CreditTafzilID4, IsBroker = I.IsBroker, GContactsID = I.GContactsID, MerchantId = I.MerchantId, SentToCustClubDate = I.SentToCustClubDate, EstelamNo = I.EstelamNo, EstelamDate = I.EstelamDate,
	    FaniExpireDate = I.FaniExpireDate, MaliExpireDate = I.MaliExpireDate, MohlatTahvilDate = I.MohlatTahvilDate, MainTahvilDate = I.MainTahvilDate, PenaltyPercent = I.PenaltyPercent, PenaltyPrice = I.PenaltyPrice, OperatorId = I.OperatorId, NoSendToClub = I.NoSendToClub,
	    SaveSanad = I.SaveSanad, GMSaleAccCodeID = I.GMSaleAccCodeID, DataFromSaveTR = I.DataFromSaveTR, PreFactorCreditDuration = I.PreFactorCreditDuration, IsUsedCredit = I.IsUsedCredit, DiscountOffer = I.DiscountOffer, UsingCredit = I.UsingCredit,
        NewCredit = I.NewCredit, DescriptionDiscount = I.DescriptionDiscount, OfferCredit = I.OfferCredit, DescriptionOffer = I.DescriptionOffer, SaveTrId = I.SaveTrId, MoadianRefrenceId = I.MoadianRefrenceId, SendToMoadianDateTime = I.SendToMoadianDateTime,
        SendToMoadian = I.SendToMoadian, MoadianUID = I.MoadianUID, NeedToMoadian = I.NeedToMoadian, EbtalRefrenceId = I.EbtalRefrenceId, EbtalMoadianUID = I.EbtalMoadianUID, EbtalMoadianDateTime = I.EbtalMoadianDateTime, TaxId = I.TaxId,
        InvoiceTemplateCode = I.InvoiceTemplateCode, TasvieMethodCode = I.TasvieMethodCode, CashPrice = I.CashPrice, CreditPrice = I.CreditPrice, CustPersonTypeCode = I.CustPersonTypeCode, EbtalLegalNo = I.EbtalLegalNo, EbtalDate = I.EbtalDate,
        EbtalTime = I.EbtalTime, EditLegalNo = I.EditLegalNo, EditDate = I.EditDate, EditTime = I.EditTime, ContractYekta = I.ContractYekta, GozarName = I.GozarName, GomrokCode = I.GomrokCode, ParvaneGomrok = I.ParvaneGomrok, IsOffline = I.IsOffline,
        SelerBranchCode = I.SelerBranchCode, BuyerBranchCode = I.BuyerBranchCode, EbtalSanadDate = I.EbtalSanadDate, CheckAllInv = I.CheckAllInv, IsNine = I.IsNine, DescNine1 = I.DescNine1, DescNine2 = I.DescNine2, CustomerField = I.CustomerField
    FROM inserted AS I INNER JOIN SaleFactorMaster ON SaleFactorMaster.GSaleFactorMasterID = I.GSaleFactorMasterID
    WHERE SaleFactorMaster.GSaleFactorMasterID = I.GSaleFactorMasterID
   END
END";
            // Every UPDATE statement on SaleFactorMaster, including those in
            // usp_SaleFactorMasterUpdate and usp_SaleFactorMasterChangeCustomer, becomes this
            // check plus a rewrite of whole rows. The inserted table holds each row with its new
            // values and its untouched old ones, so writing every column back keeps the columns
            // the caller did not change. A row is re-checked even when its date is not changed.
            // For example, moving an invoice dated '1403/12/30' from AccYear 1403 to 1402 is
            // rejected.
            ExecuteCommand(strSql);
            // Before the lookup, a number already used in the same AccYear is replaced with a
            // blank, so a duplicate number is never stored. A blank or replaced number becomes MAX
            // + 1 for that year, padded to six digits. For example, a maximum of 000041 gives
            // 000042, and a year with no invoices gives 000001. MAX casts every SaleFactorNo in
            // the year to BIGINT, so one non-numeric number in that year makes the cast fail.
            strSql = @"ALTER PROCEDURE [dbo].[usp_SaleFactorMasterInsert]
(
    @GSaleFactorMasterID uniqueidentifier,
    @SaleFactorNo nvarchar(50),
    @SaleFactorDate char(10),
    @GInvID uniqueidentifier,
    @GOrderStockID uniqueidentifier,
    @GBranchID uniqueidentifier,
    @GCustomerID uniqueidentifier,
    @SaleFactorStatusCode tinyint,
    @TypeSaleCode tinyint,
    @TransferLocationCode tinyint,
    @GMabnaOperID uniqueidentifier,
    @MabnaKind tinyint,
    @AccYear int,
    @SaleFactorDesc nvarchar(500),
    @CreditDuration int,
    @PreFactorCreditDuration int,
    @Kosor decimal,
    @GMDaryaftAccID uniqueidentifier,
    @GMPorsantAccID uniqueidentifier,
    @AtfNo nVarchar(50),
    @IsPersonal bit,
    @ShowCustomerDebit bit,
    @GSubDetailID5 uniqueidentifier,
    @GSubDetailID4 uniqueidentifier,
    @PercentDiscount decimal(18, 2),
    @Discount decimal(18, 0),
    @GCreatedBy uniqueidentifier,
    @CreatedDate nvarchar(10),
    @GCompanyID uniqueidentifier,
    @SaleFactorDescript1 nvarchar(500),
    @SaleFactorDescript2 nvarchar(500),
    @SaleFactorDescript3 nvarchar(500),
    @SaleFactorDescript4 nvarchar(500),
    @SaleFactorDescript5 nvarchar(500),
    @GReceiptTypeID uniqueidentifier,
    @IsLegal bit = 0,
    @LegalNo nvarchar(50) = '00000',
    @MashmolKindCode int = 0,
    @ForceVAT bit = 0,
    @SendWaysCode tinyint = 3,
    @GTahvilGirandeID uniqueidentifier = NULL,
    @GCurrencyTypeID uniqueidentifier = NULL,
    @CurrencyRate money = 0,
    @SaleFactorTime nvarchar(5) = '00:00',
    @GDistributorID uniqueidentifier = NULL,
    @DebitTafzilID4 uniqueidentifier = NULL,
    @DebitTafzilID5 uniqueidentifier = NULL,
	@DebitTafzilID6 uniqueidentifier = NULL,
	@CreditTafzilID4 uniqueidentifier = NULL,
	@CreditTafzilID5 uniqueidentifier = NULL,
	@CreditTafzilID6 uniqueidentifier = NULL,
    @DestinationCountry nvarchar(150) = NULL,
	@MoameleCountry nvarchar(150) = NULL,
	@NamayandeEzhar nvarchar(150) = NULL,
	@ErsalBarCount nvarchar(50) = NULL,
	@HamlType nvarchar(150) = NULL,
	@GomrokIn nvarchar(150) = NULL,
	@GomrokOut nvarchar(150) = NULL,
	@TahvilSharayet nvarchar(150) = NULL,
	@ArzType nvarchar(150) = NULL,
	@MiladiDate datetime = NULL,
	@EzharnameSerial nvarchar(50) = NULL,
	@PishDaryaftPrice decimal(18, 0) = 0,
	@GPishDaryaftAccId uniqueidentifier = NULL,
	@GPishDaryaftTafzilId uniqueidentifier = NULL,
	@GPishDaryaftTafzilId5 uniqueidentifier = NULL,
	@GPishDaryaftTafzilId6 uniqueidentifier = NULL,
	@GContactsID uniqueidentifier = NULL,
    @CustomerDebit decimal(18, 0) = 0,
    @RequestMan nvarchar(50) = '-',
    @IsBroker bit = 0,
    @EstelamNo nvarchar(20) = '',
	@EstelamDate nvarchar(10) = '',
    @FaniExpireDate nvarchar(10) = '',
	@MaliExpireDate nvarchar(10) = '',
	@MohlatTahvilDate nvarchar(10) = '',
	@MainTahvilDate nvarchar(10) = '',
	@PenaltyPercent decimal(18, 8) = 0,
	@PenaltyPrice decimal(18, 0) = 0,
	@SaveSanad bit = 0,
	@GMSaleAccCodeID uniqueidentifier = NULL,
	@IsUsedCredit bit = 0,
	@DiscountOffer decimal(18, 0) = 0,
	@UsingCredit decimal(18, 0) = 0,
	@NewCredit decimal(18, 0) = 0,
	@DescriptionDiscount nvarchar(200) = NULL,
	@OfferCredit decimal(18, 0) = 0,
	@DescriptionOffer nvarchar(200) = NULL,
	@SaveTrId uniqueidentifier = NULL,
    @MoadianRefrenceId nvarchar(50) = NULL,
    @MoadianUID nvarchar(50) = NULL,
    @SendToMoadianDateTime datetime = NULL,
    @SendToMoadian bit = 0,
    @NeedToMoadian bit = 0,
    @EbtalRefrenceId nvarchar(50) = NULL,
    @EbtalMoadianUID nvarchar(50) = NULL,
    @TaxId nvarchar(50) = NULL,
    @EbtalMoadianDateTime datetime = NULL,
    @InvoiceTemplateCode int = NULL,
    @TasvieMethodCode int = NULL,
    @CashPrice decimal(18, 0) = NULL,
    @CreditPrice decimal(18, 0) = NULL,
    @CustPersonTypeCode int = NULL,
    @EbtalDate nvarchar(10) = NULL,
    @EbtalTime nvarchar(5) = NULL,
    @EbtalLegalNo nvarchar(10) = NULL,
    @EditDate nvarchar(10) = NULL,
    @EditTime nvarchar(5) = NULL,
    @EditLegalNo nvarchar(10) = NULL,
    @ContractYekta nvarchar(50) = NULL,
    @GozarName nvarchar(50) = NULL,
    @GomrokCode nvarchar(50) = NULL,
    @ParvaneGomrok nvarchar(50) = NULL,
    @IsOffline bit = 0,
    @SelerBranchCode nvarchar(10) = NULL,
    @BuyerBranchCode nvarchar(10) = NULL,
    @NoSendToClub bit = 0,
    @CheckAllInv bit = 0
)
AS
SET NOCOUNT ON
IF EXISTS (SELECT TOP 1 1 FROM SaleFactorMaster WHERE SaleFactorNo = @SaleFactorNo AND AccYear = @AccYear)
SET @SaleFactorNo = ''
DECLARE @NewFactorNo nvarchar(50)
IF @SaleFactorNo <> ''
	SET @NewFactorNo = @SaleFactorNo
ELSE
	SET @NewFactorNo = (SELECT RIGHT('000000' + CAST(ISNULL(MAX(CAST(SaleFactorNo AS BIGINT)), 0) + 1 AS nvarchar(50)), 6) AS MaxNo FROM SaleFactorMaster WHERE AccYear = @AccYear)
IF NOT EXISTS (SELECT TOP 1 1 FROM [SaleFactorMaster] WHERE GSaleFactorMasterID = @GSaleFactorMasterID)
BEGIN
    INSERT INTO [SaleFactorMaster] (
        [GSaleFactorMasterID],
        [IsBroker],
        [SaleFactorNo],
        [SaleFactorDate],
        [GOrderStockID],
        [GInvID],
        [GBranchID],
        [GCustomerID],
        [SaleFactorStatusCode],
        [TypeSaleCode],
        [TransferLocationCode],
        [GMabnaOperID],
        [MabnaKind],
        [AccYear],
        [SaleFactorDesc],
        [CreditDuration],
        [PreFactorCreditDuration],
        [Kosor],
        [GMDaryaftAccID],
        [GMPorsantAccID],
        [AtfNo],
        [IsPersonal],
        [GSubDetailID5],
        [GSubDetailID4],
        [PercentDiscount],
        [Discount],
        [GCreatedBy],
        [CreatedDate],
        [ShowCustomerDebit],
        [GCompanyID],
        [SaleFactorDescript1],
        [SaleFactorDescript2],
        [SaleFactorDescript3],
        [SaleFactorDescript4],
        [SaleFactorDescript5],
        [GReceiptTypeID],
        [ReceiptTypeCode],
        [IsLegal],
        [LegalNo],
        [MashmolKindCode],
        [ForceVAT],
        [SendWaysCode],
        [GTahvilGirandeID],
        [GCurrencyTypeID],
        [CurrencyRate],
        [SaleFactorTime],
        [GDistributorID],
        [DebitTafzilID4],
        [DebitTafzilID5],
	    [DebitTafzilID6],
	    [CreditTafzilID4],
	    [CreditTafzilID5],
	    [CreditTafzilID6],
        [DestinationCountry],
	    [MoameleCountry],
	    [NamayandeEzhar],
	    [ErsalBarCount],
	    [HamlType],
	    [GomrokIn],
	    [GomrokOut],
	    [TahvilSharayet],
	    [ArzType],
	    [MiladiDate],
	    [EzharnameSerial],
	    [PishDaryaftPrice],
	    [GPishDaryaftAccId],
	    [GPishDaryaftTafzilId],
	    [GPishDaryaftTafzilId5],
	    [GPishDaryaftTafzilId6],
        [CustomerDebit],
        [RequestMan],
        [GContactsID],
        [EstelamNo],
	    [EstelamDate],
        [FaniExpireDate],
	    [MaliExpireDate],
	    [MohlatTahvilDate],
	    [MainTahvilDate],
	    [PenaltyPercent],
	    [PenaltyPrice],
        [SaveSanad],
	    [GMSaleAccCodeID],
		[IsUsedCredit],
		[DiscountOffer],
		[UsingCredit],
		[NewCredit],
		[DescriptionDiscount],
		[OfferCredit],
		[DescriptionOffer],
		[SaveTrId],
        [MoadianRefrenceId],
        [MoadianUID],
        [SendToMoadianDateTime],
        [SendToMoadian],
        [NeedToMoadian],
        [EbtalRefrenceId],
        [EbtalMoadianUID],
        [EbtalMoadianDateTime],
        [TaxId],
        [InvoiceTemplateCode],
        [TasvieMethodCode],
        [CashPrice],
        [CreditPrice],
        [CustPersonTypeCode],
        [EbtalDate],
        [EbtalTime],
        [EbtalLegalNo],
        [EditDate],
        [EditTime],
        [EditLegalNo],
        [ContractYekta],
        [GozarName],
        [GomrokCode],
        [ParvaneGomrok],
        [IsOffline],
        [SelerBranchCode],
        [BuyerBranchCode],
        [NoSendToClub],
        [CheckAllInv]
    ) VALUES (
        @GSaleFactorMasterID,
        @IsBroker,
        @NewFactorNo,
        @SaleFactorDate,
        @GOrderStockID,
        @GInvID,
        @GBranchID,
        @GCustomerID,
        @SaleFactorStatusCode,
        @TypeSaleCode,
        @TransferLocationCode,
        @GMabnaOperID,
        @MabnaKind,
        @AccYear,
        @SaleFactorDesc,
        @CreditDuration,
        @PreFactorCreditDuration,
        @Kosor,
        @GMDaryaftAccID,
        @GMPorsantAccID,
        @AtfNo,
        @IsPersonal,
        @GSubDetailID5,
        @GSubDetailID4,
        @PercentDiscount,
        @Discount,
        @GCreatedBy,
        @CreatedDate,
        @ShowCustomerDebit,
        @GCompanyID,
        @SaleFactorDescript1,
        @SaleFactorDescript2,
        @SaleFactorDescript3,
        @SaleFactorDescript4,
        @SaleFactorDescript5,
        @GReceiptTypeID,
        1,
        @IsLegal,
        @LegalNo,
        @MashmolKindCode,
        @ForceVAT,
        @SendWaysCode,
        @GTahvilGirandeID,
        @GCurrencyTypeID,
        @CurrencyRate,
        @SaleFactorTime,
        @GDistributorID,
        @DebitTafzilID4,
        @DebitTafzilID5,
	    @DebitTafzilID6,
	    @CreditTafzilID4,
	    @CreditTafzilID5,
	    @CreditTafzilID6,
        @DestinationCountry,
	    @MoameleCountry,
	    @NamayandeEzhar,
	    @ErsalBarCount,
	    @HamlType,
	    @GomrokIn,
	    @GomrokOut,
	    @TahvilSharayet,
	    @ArzType,
	    @MiladiDate,
	    @EzharnameSerial,
	    @PishDaryaftPrice,
	    @GPishDaryaftAccId,
	    @GPishDaryaftTafzilId,
	    @GPishDaryaftTafzilId5,
	    @GPishDaryaftTafzilId6,
        @CustomerDebit,
        @RequestMan,
        @GContactsID,
        @EstelamNo,
	    @EstelamDate,
        @FaniExpireDate,
	    @MaliExpireDate,
	    @MohlatTahvilDate,
	    @MainTahvilDate,
	    @PenaltyPercent,
	    @PenaltyPrice,
        @SaveSanad,
	    @GMSaleAccCodeID,
		@IsUsedCredit,
		@DiscountOffer,
		@UsingCredit,
		@NewCredit,
		@DescriptionDiscount,
		@OfferCredit,
		@DescriptionOffer,
		@SaveTrId,
        @MoadianRefrenceId,
        @MoadianUID,
        @SendToMoadianDateTime,
        @SendToMoadian,
        @NeedToMoadian,
        @EbtalRefrenceId,
        @EbtalMoadianUID,
        @EbtalMoadianDateTime,
        @TaxId,
        @InvoiceTemplateCode,
        @TasvieMethodCode,
        @CashPrice,
        @CreditPrice,
        @CustPersonTypeCode,
        @EbtalDate,
        @EbtalTime,
        @EbtalLegalNo,
        @EditDate,
        @EditTime,
        @EditLegalNo,
        @ContractYekta,
        @GozarName,
        @GomrokCode,
        @ParvaneGomrok,
        @IsOffline,
        @SelerBranchCode,
        @BuyerBranchCode,
        @NoSendToClub,
        @CheckAllInv
    )
END
SELECT @GSaleFactorMasterID AS GSaleFactorMasterID";
            // When a row with @GSaleFactorMasterID already exists, nothing is inserted, but the
            // procedure still returns that ID, so a repeated call leaves the first row as it was.
            // A number that the caller gives and that is free in the year is stored unpadded: '42'
            // stays '42'. ReceiptTypeCode is always stored as 1, whatever @GReceiptTypeID is. The
            // insert passes through the insert trigger, so a bad date rolls it back. No CREATE
            // stub precedes this ALTER, so the procedure must already exist. The same holds for
            // usp_SaleFactorMasterUpdate, usp_SaleFactorMasterSelectAll,
            // usp_SaleFactorMasterSelect and View_SaleFactorMaster.
            ExecuteCommand(strSql);
            // Every save clears NeedToEdit, the flag that the customer change sets.
            // SaleFactorTime, IsOffline and NoSendToClub are not in the SET list, so they keep
            // their inserted values. The number is written as given. A number already used in the
            // same year then breaks the unique index. The row passes through the update trigger,
            // so the date shape is checked here too.
            strSql = @"ALTER PROCEDURE [dbo].[usp_SaleFactorMasterUpdate]
(
    @GSaleFactorMasterID uniqueidentifier,
    @SaleFactorNo nvarchar(50),
    @SaleFactorDate char(10),
    @GOrderStockID uniqueidentifier,
    @GInvID uniqueidentifier,
    @GBranchID uniqueidentifier,
    @GCustomerID uniqueidentifier,
    @SaleFactorStatusCode tinyint,
    @TypeSaleCode tinyint,
    @TransferLocationCode tinyint,
    @GMabnaOperID uniqueidentifier,
    @MabnaKind tinyint,
    @AccYear int,
    @SaleFactorDesc nvarchar(500),
    @CreditDuration int,
    @PreFactorCreditDuration int,
    @Kosor decimal,
    @GMDaryaftAccID uniqueidentifier,
    @GMPorsantAccID uniqueidentifier,
    @AtfNo nVarchar(50),
    @IsPersonal bit,
    @ShowCustomerDebit bit,
    @GSubDetailID5 uniqueidentifier,
    @GSubDetailID4 uniqueidentifier,
    @PercentDiscount decimal(18, 2),
    @Discount decimal(18, 0),
    @GLastUpdatedBy uniqueidentifier,
    @LastUpdatedDate nvarchar(10),
    @GOkBy uniqueidentifier,
    @OkDate nvarchar(10),
    @SaleFactorDescript1 nvarchar(500),
    @SaleFactorDescript2 nvarchar(500),
    @SaleFactorDescript3 nvarchar(500),
    @SaleFactorDescript4 nvarchar(500),
    @SaleFactorDescript5 nvarchar(500),
    @GReceiptTypeID uniqueidentifier,
    @IsLegal bit = 0,
    @LegalNo nvarchar(50) = '00000',
    @MashmolKindCode int = 0,
    @ForceVAT bit = 0,
    @SendWaysCode tinyint = 3,
    @GTahvilGirandeID uniqueidentifier = NULL,
    @GCurrencyTypeID uniqueidentifier = NULL,
    @CurrencyRate money = 0,
    @GDistributorID uniqueidentifier = NULL,
    @DebitTafzilID4 uniqueidentifier = NULL,
    @DebitTafzilID5 uniqueidentifier = NULL,
	@DebitTafzilID6 uniqueidentifier = NULL,
	@CreditTafzilID4 uniqueidentifier = NULL,
	@CreditTafzilID5 uniqueidentifier = NULL,
	@CreditTafzilID6 uniqueidentifier = NULL,
    @DestinationCountry nvarchar(150) = NULL,
	@MoameleCountry nvarchar(150) = NULL,
	@NamayandeEzhar nvarchar(150) = NULL,
	@ErsalBarCount nvarchar(50) = NULL,
	@HamlType nvarchar(150) = NULL,
	@GomrokIn nvarchar(150) = NULL,
	@GomrokOut nvarchar(150) = NULL,
	@TahvilSharayet nvarchar(150) = NULL,
	@ArzType nvarchar(150) = NULL,
	@MiladiDate datetime = NULL,
	@EzharnameSerial nvarchar(50) = NULL,
	@PishDaryaftPrice decimal(18, 0) = 0,
	@GPishDaryaftAccId uniqueidentifier = NULL,
	@GPishDaryaftTafzilId uniqueidentifier = NULL,
	@GPishDaryaftTafzilId5 uniqueidentifier = NULL,
	@GPishDaryaftTafzilId6 uniqueidentifier = NULL,
	@GContactsID uniqueidentifier = NULL,
    @CustomerDebit decimal(18, 0) = 0,
    @RequestMan nvarchar(50) = '-',
    @IsBroker bit = 0,
    @EstelamNo nvarchar(20) = '',
	@EstelamDate nvarchar(10) = '',
    @FaniExpireDate nvarchar(10) = '',
	@MaliExpireDate nvarchar(10) = '',
	@MohlatTahvilDate nvarchar(10) = '',
	@MainTahvilDate nvarchar(10) = '',
	@PenaltyPercent decimal(18, 8) = 0,
	@PenaltyPrice decimal(18, 0) = 0,
	@SaveSanad bit = 0,
	@GMSaleAccCodeID uniqueidentifier = NULL,
	@IsUsedCredit bit = 0,
	@DiscountOffer decimal(18, 0) = 0,
	@UsingCredit decimal(18, 0) = 0,
	@NewCredit decimal(18, 0) = 0,
	@DescriptionDiscount nvarchar(200) = NULL,
	@OfferCredit decimal(18, 0) = 0,
	@DescriptionOffer nvarchar(200) = NULL,
	@SaveTrId uniqueidentifier = NULL,
    @MoadianRefrenceId nvarchar(50) = NULL,
    @MoadianUID nvarchar(50) = NULL,
    @SendToMoadianDateTime datetime = NULL,
    @SendToMoadian bit = 0,
    @NeedToMoadian bit = 0,
    @EbtalRefrenceId nvarchar(50) = NULL,
    @EbtalMoadianUID nvarchar(50) = NULL,
    @EbtalMoadianDateTime datetime = NULL,
    @TaxId nvarchar(50) = NULL,
    @InvoiceTemplateCode int = NULL,
    @TasvieMethodCode int = NULL,
    @CashPrice decimal(18, 0) = NULL,
    @CreditPrice decimal(18, 0) = NULL,
    @CustPersonTypeCode int = NULL,
    @EbtalDate nvarchar(10) = NULL,
    @EbtalTime nvarchar(5) = NULL,
    @EbtalLegalNo nvarchar(10) = NULL,
    @EditDate nvarchar(10) = NULL,
    @EditTime nvarchar(5) = NULL,
    @EditLegalNo nvarchar(10) = NULL,
    @ContractYekta nvarchar(50) = NULL,
    @GozarName nvarchar(50) = NULL,
    @GomrokCode nvarchar(50) = NULL,
    @ParvaneGomrok nvarchar(50) = NULL,
    @SelerBranchCode nvarchar(10) = NULL,
    @BuyerBranchCode nvarchar(10) = NULL,
    @CheckAllInv bit = 0
)
AS
SET NOCOUNT ON
UPDATE
    [SaleFactorMaster]
SET
    [IsBroker] = @IsBroker,
    [SaleFactorNo] = @SaleFactorNo,
    [SaleFactorDate] = @SaleFactorDate,
    [GOrderStockID] = @GOrderStockID,
    [GInvID] = @GInvID,
    [GBranchID] = @GBranchID,
    [GCustomerID] = @GCustomerID,
    [SaleFactorStatusCode] = @SaleFactorStatusCode,
    [TypeSaleCode] = @TypeSaleCode,
    [TransferLocationCode] = @TransferLocationCode,
    [GMabnaOperID] = @GMabnaOperID,
    [MabnaKind] = @MabnaKind,
    [AccYear] = @AccYear,
    [SaleFactorDesc] = @SaleFactorDesc,
    [CreditDuration] = @CreditDuration,
    [PreFactorCreditDuration] = @PreFactorCreditDuration,
    [Kosor] = @Kosor,
    [GMDaryaftAccID] = @GMDaryaftAccID,
    [GMPorsantAccID] = @GMPorsantAccID,
    [AtfNo] = @AtfNo,
    [IsPersonal] = @IsPersonal,
    [GSubDetailID5] = @GSubDetailID5,
    [GSubDetailID4] = @GSubDetailID4,
    [PercentDiscount] = @PercentDiscount,
    [Discount] = @Discount,
    [GLastUpdatedBy] = @GLastUpdatedBy,
    [LastUpdatedDate] = @LastUpdatedDate,
    [GOkBy] = @GOkBy,
    [OkDate] = @OkDate,
    [ShowCustomerDebit] = @ShowCustomerDebit,
    [SaleFactorDescript1] = @SaleFactorDescript1,
    [SaleFactorDescript2] = @SaleFactorDescript2,
    [SaleFactorDescript3] = @SaleFactorDescript3,
    [SaleFactorDescript4] = @SaleFactorDescript4,
    [SaleFactorDescript5] = @SaleFactorDescript5,
    [GReceiptTypeID] = @GReceiptTypeID,
    [IsLegal] = @IsLegal,
    [LegalNo] = @LegalNo,
    [MashmolKindCode] = @MashmolKindCode,
    [ForceVAT] = @ForceVAT,
    [SendWaysCode] = @SendWaysCode,
    [GTahvilGirandeID] = @GTahvilGirandeID,
    [GCurrencyTypeID] = @GCurrencyTypeID,
    [CurrencyRate] = @CurrencyRate,
    [NeedToEdit] = CAST(0 AS BIT),
    [GDistributorID] = @GDistributorID,
    [DebitTafzilID4] = @DebitTafzilID4,
    [DebitTafzilID5] = @DebitTafzilID5,
	[DebitTafzilID6] = @DebitTafzilID6,
	[CreditTafzilID4] = @CreditTafzilID4,
	[CreditTafzilID5] = @CreditTafzilID5,
	[CreditTafzilID6] = @CreditTafzilID6,
    [DestinationCountry] = @DestinationCountry,
	[MoameleCountry] = @MoameleCountry,
	[NamayandeEzhar] = @NamayandeEzhar,
	[ErsalBarCount] = @ErsalBarCount,
	[HamlType] = @HamlType,
	[GomrokIn] = @GomrokIn,
	[GomrokOut] = @GomrokOut,
	[TahvilSharayet] = @TahvilSharayet,
	[ArzType] = @ArzType,
	[MiladiDate] = @MiladiDate,
	[EzharnameSerial] = @EzharnameSerial,
	[PishDaryaftPrice] = @PishDaryaftPrice,
	[GPishDaryaftAccId] = @GPishDaryaftAccId,
	[GPishDaryaftTafzilId] = @GPishDaryaftTafzilId,
	[GPishDaryaftTafzilId5] = @GPishDaryaftTafzilId5,
	[GPishDaryaftTafzilId6] = @GPishDaryaftTafzilId6,
    [CustomerDebit] = @CustomerDebit,
    [RequestMan] = @RequestMan,
    [GContactsID] = @GContactsID,
    [EstelamNo] = @EstelamNo,
	[EstelamDate] = @EstelamDate,
    [FaniExpireDate] = @FaniExpireDate,
	[MaliExpireDate] = @MaliExpireDate,
	[MohlatTahvilDate] = @MohlatTahvilDate,
	[MainTahvilDate] = @MainTahvilDate,
	[PenaltyPercent] = @PenaltyPercent,
	[PenaltyPrice] = @PenaltyPrice,
    [SaveSanad] = @SaveSanad,
	[GMSaleAccCodeID] = @GMSaleAccCodeID,
	[IsUsedCredit] = @IsUsedCredit,
	[DiscountOffer] = @DiscountOffer,
	[UsingCredit] = @UsingCredit,
	[NewCredit] = @NewCredit,
	[DescriptionDiscount] = @DescriptionDiscount,
	[OfferCredit] = @OfferCredit,
	[DescriptionOffer] = @DescriptionOffer,
	[SaveTrId] = @SaveTrId,
    [MoadianRefrenceId] = @MoadianRefrenceId,
    [MoadianUID] = @MoadianUID,
    [SendToMoadianDateTime] = @SendToMoadianDateTime,
    [SendToMoadian] = @SendToMoadian,
    [NeedToMoadian] = @NeedToMoadian,
    [EbtalRefrenceId] = @EbtalRefrenceId,
    [EbtalMoadianUID] = @EbtalMoadianUID,
    [EbtalMoadianDateTime] = @EbtalMoadianDateTime,
    [TaxId] = @TaxId,
    [InvoiceTemplateCode] = @InvoiceTemplateCode,
    [TasvieMethodCode] = @TasvieMethodCode,
    [CashPrice] = @CashPrice,
    [CreditPrice] = @CreditPrice,
    [CustPersonTypeCode] = @CustPersonTypeCode,
    [EbtalDate] = @EbtalDate,
    [EbtalTime] = @EbtalTime,
    [EbtalLegalNo] = @EbtalLegalNo,
    [EditDate] = @EditDate,
    [EditTime] = @EditTime,
    [EditLegalNo] = @EditLegalNo,
    [ContractYekta] = @ContractYekta,
    [GozarName] = @GozarName,
    [GomrokCode] = @GomrokCode,
    [ParvaneGomrok] = @ParvaneGomrok,
    [SelerBranchCode] = @SelerBranchCode,
    [BuyerBranchCode] = @BuyerBranchCode,
    [CheckAllInv] = @CheckAllInv
WHERE
    [GSaleFactorMasterID] = @GSaleFactorMasterID";
            // Every parameter is written unconditionally, so an omitted optional one resets its
            // column to the parameter default: a missed @ForceVAT stores 0, a missed
            // @GDistributorID stores NULL, and a missed @LegalNo stores '00000'. GCreatedBy,
            // CreatedDate and GCompanyID are not in the SET list and keep their inserted values.
            // An unknown @GSaleFactorMasterID matches no row, so nothing changes and no error is
            // raised.
            ExecuteCommand(strSql);

            // The stub CREATE exists only so the ALTER that follows always succeeds. CREATE fails
            // harmlessly when the view already exists, and ALTER then replaces the body in both
            // cases. Triggers and procedures below use the same pair.
            strSql = @"CREATE VIEW [dbo].[View_SaleFactor]
AS
SELECT TOP 1 1 AS [Idd] FROM dbo.SaleFactorMaster ";
            ExecuteCommand(strSql);
            // SaleFact.* is expanded when the view is altered. So this statement must run after
            // every ADD COLUMN above, or new columns are missing from the view. Both UNION ALL
            // branches must return the same columns in the same order. That is why the employee
            // branch fills constants for fields employees lack. An invoice whose GCustomerID
            // matches both a customer and an employee appears twice.
            strSql = @"ALTER VIEW [dbo].[View_SaleFactor]
AS
SELECT SaleFact.*, Cust.NationalID, Cust.CustNo, Cust.CustName, Cust.Address, Cust.Phone, Cust.Mobile, Cust.FaxNo, Cust.GSubDetailID,
	Cust.Status, Cust.SaleStatus, Cust.EshterakNo, Cust.Credit, Cust.CreditChkd, Cust.CompanyName, Cust.EconomNo, Cust.RegistNo,
	Cust.PostCode, Cust.GProvinceID, Cust.GCityID, Cust.Email, Cust.WebSite, Cust.CustDesc, Cust.CityTelCode, Cust.Semat, Cust.UserCount,
    Cust.CustTypeCode, Cust.GCrmIndustryID, Cust.CustomerTypeCode, CustomerTaxType
FROM   dbo.SaleFactorMaster AS SaleFact INNER JOIN dbo.tblCustomer AS Cust ON SaleFact.GCustomerID = Cust.GCustomerID
UNION ALL
SELECT SaleFact.*, tblEmploy.empMeli AS NationalID, tblEmploy.empCode AS CustNo, tblEmploy.empName + ' ' + tblEmploy.empFamily AS CustName,
    tblEmploy.empAddress AS [Address], tblEmploy.empTel AS Phone, tblEmploy.empTel AS Mobile, N'' AS FaxNo, tblEmploy.GSubDetailID,
    tblEmploy.empStatus AS [Status], 1 AS SaleStatus, N'' AS EshterakNo, 0 AS Credit, 0 AS CreditChkd, N'' AS CompanyName, N'' AS EconomNo,
    N'' AS RegistNo, N'' AS PostCode, NULL AS GProvinceID, NULL AS GCityID, N'' AS Email, N'' AS WebSite, N'' AS CustDesc, N'' AS CityTelCode,
    tblEmploy.empSemat AS Semat, 0 AS UserCount, 2 AS CustTypeCode, NULL AS GCrmIndustryID, 1 AS CustomerTypeCode, 8 AS CustomerTaxType
FROM  dbo.SaleFactorMaster AS SaleFact INNER JOIN tblEmploy ON SaleFact.GCustomerID = tblEmploy.GempID";
            // An invoice whose GCustomerID matches neither tblCustomer.GCustomerID nor
            // tblEmploy.GempID falls out of both branches. It is then missing from this view, from
            // View_SaleFactorMaster and from all three select procedures here. In the employee
            // branch, Phone and Mobile both come from empTel, CustName joins empName and empFamily
            // with a space, and most other customer fields are constants. The final
            // CustomerTaxType has no table prefix, so only one joined table may have a column of
            // that name.
            ExecuteCommand(strSql);
            // This view reads View_SaleFactor, so that view must be altered first. Otherwise
            // columns added this run are unknown here and the ALTER fails.
            strSql = @"ALTER VIEW [dbo].[View_SaleFactorMaster]
AS
SELECT SaleFact.SaleFactorMasterID, SaleFact.GSaleFactorMasterID, SaleFact.SaleFactorNo, SaleFact.SaleFactorDate, SaleFact.GBranchID, SaleFact.GInvID, DataFromSaveTR,
    SaleFact.SaleFactorTime, SaleFact.ReceiptTypeCode, SaleFact.SaleFactorStatusCode, SaleFact.TypeSaleCode, dbo.TypeSale.TypeSaleName, SaleFact.TransferLocationCode,
    SaleFact.SentStatusCode, SaleFact.GMabnaOperID, SaleFact.MabnaKind, SaleFact.AccYear, SaleFact.GOrderStockID, SaleFact.GDaryaftID, SaleFact.SaleFactorDesc,
    SaleFact.CreditDuration, SaleFact.PreFactorCreditDuration, SaleFact.GSanadID, SaleFact.Kosor, SaleFact.DaryaftKindCode, SaleFact.GMDaryaftAccID,
    SaleFact.GMPorsantAccID, SaleFact.AtfNo, SaleFact.GSubDetailID5, SaleFact.NationalID, SaleFact.IsPersonal, SaleFact.GSubDetailID4, SaleFact.GCustomerID,
    SaleFact.CustNo, SaleFact.CustName, SaleFact.Address, SaleFact.Phone, SaleFact.Mobile, SaleFact.FaxNo, SaleFact.GSubDetailID, SaleFact.Status,
    SaleFact.SaleStatus, SaleFact.EshterakNo, SaleFact.Credit, SaleFact.CreditChkd, SaleFact.CompanyName, SaleFact.EconomNo, SaleFact.RegistNo,
    SaleFact.PostCode, SaleFact.GProvinceID, SaleFact.GCityID, SaleFact.Email, SaleFact.WebSite, SaleFact.CustDesc, SaleFact.CityTelCode, SaleFact.Semat,
    SaleFact.UserCount, SaleFact.CustTypeCode, SaleFact.GCreatedBy, SaleFact.CreatedDate, SaleFact.GCrmIndustryID, SaleFact.GLastUpdatedBy,
    SaleFact.LastUpdatedDate, dbo.Cities.CityNameFarsi, dbo.Province.ProvinceName, dbo.CrmIndustry.CrmIndustryTitle, SaleFact.PercentDiscount, SaleFact.Discount,
    SaleFact.GCompanyID, SaleFact.GOkBy, dbo.TUA_User.uName, SaleFact.OkDate, SaleFact.GEbtalSanadID, SaleFact.ShowCustomerDebit, OkUser.uName AS OkName,
    SaleFact.SaleFactorDescript1, SaleFact.SaleFactorDescript2, SaleFact.SaleFactorDescript3, SaleFact.SaleFactorDescript4, SaleFact.SaleFactorDescript5,
    TUA_User_3.uName AS LastUpdatedByName, SaleFact.GReceiptTypeID, PM.Name AS ReceiptTypeName, SaleFact.IsLegal, SaleFact.LegalNo, SaleFact.SendWaysCode,
    SaleFact.GTahvilGirandeID, Customer.CustNo AS TahvilGirandeCode, Customer.CustName AS TahvilGirandeName, SaleFact.GCurrencyTypeID, SaleFact.CurrencyRate,
    dbo.CurrencyType.CurrencyTypeName, dbo.CurrencyType.CurrencyTypeEName, SaleFact.NeedToEdit, SaleFact.MashmolKindCode, ForceVAT, SaleFact.GDistributorID,
    Distributor.uID AS DistributorName, DebitTafzilID4, DebitTafzilID5, DebitTafzilID6, CreditTafzilID4, CreditTafzilID5, CreditTafzilID6, DestinationCountry,
    MoameleCountry, NamayandeEzhar, ErsalBarCount, HamlType, GomrokIn, GomrokOut, TahvilSharayet, ArzType, MiladiDate, EzharnameSerial, PishDaryaftPrice,
    GPishDaryaftAccId, GPishDaryaftTafzilId, GPishDaryaftTafzilId5, GPishDaryaftTafzilId6, PishAcc.AccCode AS PishDaryaftAccCode, SaleFact.CustomerTypeCode,
    PishAcc.AccName AS PishDaryaftAccName, PishTafzil.SubDetailCode AS PishDaryaftTafzilCode, PishTafzil.SubDetailName AS PishDaryaftTafzilName, CustomerDebit,
	PishTafzil5.SubDetailCode AS PishDaryaftTafzilCode5, PishTafzil5.SubDetailName AS PishDaryaftTafzilName5, PishTafzil6.SubDetailCode AS PishDaryaftTafzilCode6,
	PishTafzil6.SubDetailName AS PishDaryaftTafzilName6, CRTafzil4.SubDetailCode AS CreditTafzilCode4, CRTafzil4.SubDetailName AS CreditTafzilName4,
    CRTafzil5.SubDetailCode AS CreditTafzilCode5, CRTafzil5.SubDetailName AS CreditTafzilName5, CRTafzil6.SubDetailCode AS CreditTafzilCode6,
    CRTafzil6.SubDetailName AS CreditTafzilName6, DBTafzil4.SubDetailCode AS DebitTafzilCode4, DBTafzil4.SubDetailName AS DebitTafzilName4,
    DBTafzil5.SubDetailCode AS DebitTafzilCode5, DBTafzil5.SubDetailName AS DebitTafzilName5, DBTafzil6.SubDetailCode AS DebitTafzilCode6,
    DBTafzil6.SubDetailName AS DebitTafzilName6, RequestMan, IsBroker, GContactsID, SentToCustClubDate, MerchantId, OperatorId, NoSendToClub, SaleFact.EstelamNo,
    SaleFact.EstelamDate, SaleFact.FaniExpireDate, SaleFact.MaliExpireDate, SaleFact.MohlatTahvilDate, SaleFact.MainTahvilDate, SaleFact.PenaltyPercent,
    SaleFact.PenaltyPrice, SaleFact.SaveSanad, SaleFact.GMSaleAccCodeId, SaleAcc.AccCode AS MSaleAccCode, SaleAcc.AccName AS MSaleAccName,
    Cmd.AccCode AS MDaryaftAccCode, Cmd.AccName AS MDaryaftAccName, Cmp.AccCode AS MPorsantAccCode, Cmp.AccName AS MPorsantAccName, SaleFact.IsUsedCredit,
	SaleFact.DiscountOffer, SaleFact.UsingCredit, SaleFact.NewCredit, SaleFact.DescriptionDiscount, SaleFact.OfferCredit, SaleFact.DescriptionOffer,
    SaleFact.SaveTrId, SaleFact.MoadianRefrenceId, SaleFact.MoadianUID, SaleFact.SendToMoadianDateTime, SaleFact.SendToMoadian, SaleFact.NeedToMoadian,
    SaleFact.EbtalRefrenceId, SaleFact.EbtalMoadianUID, SaleFact.EbtalMoadianDateTime, SaleFact.TaxId, SaleFact.InvoiceTemplateCode, SaleFact.TasvieMethodCode,
    SaleFact.CashPrice, SaleFact.CreditPrice, SaleFact.CustPersonTypeCode, SaleFact.CustomerTaxType, SaleFact.EbtalLegalNo, SaleFact.EbtalDate, SaleFact.EbtalTime,
    SaleFact.EditLegalNo, SaleFact.EditDate, SaleFact.EditTime, SaleFact.ContractYekta, SaleFact.GozarName, SaleFact.GomrokCode, SaleFact.ParvaneGomrok,
    SaleFact.IsOffline, SaleFact.SelerBranchCode, SaleFact.BuyerBranchCode, SaleFact.EbtalSanadDate, SaleFact.CheckAllInv, SaleFact.IsNine, SaleFact.DescNine1, SaleFact.DescNine2, CustomerField
FROM dbo.View_SaleFactor AS SaleFact LEFT OUTER JOIN
    dbo.TypeSale ON SaleFact.TypeSaleCode = dbo.TypeSale.TypeSaleCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_3 ON SaleFact.GLastUpdatedBy = TUA_User_3.GuCode LEFT OUTER JOIN
    dbo.TUA_User ON SaleFact.GCreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
    dbo.Cities ON SaleFact.GCityID = dbo.Cities.GCitiesID LEFT OUTER JOIN
    dbo.Province ON SaleFact.GProvinceID = dbo.Province.GProvinceID LEFT OUTER JOIN
    dbo.CrmIndustry ON SaleFact.GCrmIndustryID = dbo.CrmIndustry.GCrmIndustryID LEFT OUTER JOIN
    dbo.PaymentMode AS PM ON SaleFact.GReceiptTypeID = PM.GPaymentModeID LEFT OUTER JOIN
    dbo.tblCustomer AS Customer ON Customer.GCustomerID = SaleFact.GTahvilGirandeID LEFT OUTER JOIN
    dbo.CurrencyType ON dbo.CurrencyType.GCurrencyTypeID = SaleFact.GCurrencyTypeID LEFT OUTER JOIN
    dbo.TUA_User AS Distributor ON SaleFact.GDistributorID = Distributor.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS OkUser ON SaleFact.GOkBy = OkUser.GuCode LEFT OUTER JOIN
    dbo.tblCoding AS PishAcc ON SaleFact.GPishDaryaftAccId = PishAcc.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS SaleAcc ON SaleFact.GMSaleAccCodeId = SaleAcc.GAccID LEFT OUTER JOIN
	dbo.tblCoding AS Cmd ON SaleFact.GMDaryaftAccID = Cmd.GAccID LEFT OUTER JOIN
	dbo.tblCoding AS Cmp ON SaleFact.GMPorsantAccID = Cmp.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS PishTafzil ON SaleFact.GPishDaryaftTafzilId = PishTafzil.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS PishTafzil5 ON SaleFact.GPishDaryaftTafzilId5 = PishTafzil5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS PishTafzil6 ON SaleFact.GPishDaryaftTafzilId6 = PishTafzil6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS CRTafzil4 ON SaleFact.CreditTafzilID4 = CRTafzil4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS CRTafzil5 ON SaleFact.CreditTafzilID5 = CRTafzil5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS CRTafzil6 ON SaleFact.CreditTafzilID6 = CRTafzil6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS DBTafzil4 ON SaleFact.DebitTafzilID4 = DBTafzil4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS DBTafzil5 ON SaleFact.DebitTafzilID5 = DBTafzil5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS DBTafzil6 ON SaleFact.DebitTafzilID6 = DBTafzil6.GSubDetailID";
            // Every join here is LEFT OUTER, so a lookup that finds nothing leaves its code or
            // name NULL without dropping the invoice. TUA_User is joined four times: unaliased for
            // the creator's uName, and as TUA_User_3, Distributor and OkUser for the last updater,
            // the distributor and the GOkBy user. tblCoding is joined four times and
            // tblSubDetailGroup nine times, once for each stored account or Tafzil GUID. Columns
            // are listed explicitly, so a new table column reaches the select procedures only
            // after it is added here and to their own lists.
            ExecuteCommand(strSql);
            // @AccYear 0 lists every year. An empty @FromDate turns off the date filter.
            // @SendWaysCode 0 allows all send ways. A NULL @IsBroker or @GCustomerID turns off
            // that filter. @TafkikType 0 shows all invoices, 1 only rows with IsLegal 0, and 2
            // only rows with IsLegal 1. When @SentStatusCode is 0, only rows with a NULL
            // SentStatusCode are shown. Any other value shows all rows.
            strSql = @"ALTER PROCEDURE [dbo].[usp_SaleFactorMasterSelectAll]
(
    @AccYear int,
    @SentStatusCode int,
    @ParentGuCode uniqueidentifier,
    @FromDate nvarchar(10),
    @ToDate nvarchar(10),
    @IsBroker bit,
    @SendWaysCode int,
    @GCustomerID uniqueidentifier,
    @TafkikType int
)
AS
SET NOCOUNT ON
BEGIN
	SELECT * INTO #Opers
    FROM (
		SELECT Sfo.SalefactorId AS GOperID, MAX(OrderStockNo) AS OperNo, MAX(OrderStockDate) AS OperDate FROM tblOrderStock AS Os INNER JOIN SalefactorOrderStock AS Sfo ON Os.GOrderStockID = Sfo.OrderStockId
		WHERE FinancialYear = @AccYear AND CreateBySaleFactor = 0
		GROUP BY Sfo.SalefactorId
		UNION ALL
		SELECT GSaleRequestMasterID AS GOperID, SaleRequestNo AS OperNo, SaleRequestDate AS OperDate FROM SaleRequestMaster WHERE AccYear = @AccYear
		UNION ALL
		SELECT GPreFactorMasterID AS GOperID, PreFactorNo AS OperNo, PreFactorDate AS OperDate FROM PreFactorMaster WHERE AccYear = @AccYear) AS Opp
	SELECT GSubDetailID INTO #SubDetail FROM SubDetailUser WHERE GuCode = @ParentGuCode
	SELECT SaleFact.SaleFactorMasterID, SaleFact.GSaleFactorMasterID, SaleFact.SaleFactorNo, SaleFact.SaleFactorDate, SaleFact.GBranchID, SaleFact.SaleFactorTime,
		#Opers.OperNo, #Opers.OperDate, SaleFact.GInvID, SaleFact.GCustomerID, SaleFact.ReceiptTypeCode, SaleFact.SaleFactorStatusCode, SaleFact.TypeSaleCode,
        TypeSaleName, SaleFact.TransferLocationCode, SaleFact.GMabnaOperID, SaleFact.MabnaKind, SaleFact.AccYear, dbo.Branches.BranchName, dbo.tblInv.InvName,
        SaleFact.GOrderStockID, SaleFact.GDaryaftID, SaleFact.SaleFactorDesc, Sfs.SaleFactorStatusName, SaleFact.CreditDuration, SaleFact.PreFactorCreditDuration,
        SaleFact.GSanadID, SaleFact.Kosor, SaleFact.GMDaryaftAccID, SaleFact.MDaryaftAccCode, SaleFact.MDaryaftAccName, SaleFact.MPorsantAccCode,
        SaleFact.MPorsantAccName, SaleFact.GMPorsantAccID, SaleFact.AtfNo, SaleFact.IsPersonal, SaleFact.GSubDetailID5, SaleFact.GSubDetailID4, SaleFact.CustNo,
        SaleFact.CustName, SaleFact.EshterakNo, '' AS VizitorName, SaleFact.PercentDiscount, SaleFact.Discount, SaleFact.NationalID, SaleFact.DaryaftKindCode,
        SaleFact.[Address], SaleFact.Phone, SaleFact.Mobile, SaleFact.FaxNo, SaleFact.GSubDetailID, SaleFact.GCompanyID, SaleFact.GCreatedBy, SaleFact.GLastUpdatedBy,
        SaleFact.GOkBy, SaleFact.uName, NeedToEdit, SaleFact.CreatedDate, SaleFact.LastUpdatedDate, SaleFact.OkDate, SaleFact.GEbtalSanadID, SaleFact.ShowCustomerDebit,
        SaleFact.GReceiptTypeID, SaleFact.ReceiptTypeName, SaleFact.SaleFactorDescript1, SaleFact.SaleFactorDescript2, SaleFact.SaleFactorDescript3,
        SaleFact.SaleFactorDescript4, SaleFact.SaleFactorDescript5, SaleFact.PostCode, SaleFact.LastUpdatedByName, SaleFact.OkName, SaleFact.Status,
		CAST(CASE WHEN Ps.GSaleFactorMasterID IS NULL THEN 0 ELSE 1 END AS BIT) AS ProductSend, IsLegal, LegalNo, SendWaysCode, SaleFact.GTahvilGirandeID,
		SaleFact.TahvilGirandeCode, SaleFact.TahvilGirandeName, GCurrencyTypeID, CurrencyRate, CurrencyTypeName, CurrencyTypeEName, SaleFact.MashmolKindCode, ForceVAT,
		GDistributorID, DistributorName, DebitTafzilID4, DebitTafzilID5, DebitTafzilID6, CreditTafzilID4, CreditTafzilID5, CreditTafzilID6, DebitTafzilCode4,
		DebitTafzilName4, DebitTafzilCode5, DebitTafzilName5, DebitTafzilCode6, DebitTafzilName6, CreditTafzilCode4, CreditTafzilName4, CreditTafzilCode5,
		CreditTafzilName5, CreditTafzilCode6, CreditTafzilName6, DestinationCountry, MoameleCountry, NamayandeEzhar, ErsalBarCount, HamlType, GomrokIn, GomrokOut,
		TahvilSharayet, ArzType, MiladiDate, EzharnameSerial, PishDaryaftPrice, GPishDaryaftAccId, GPishDaryaftTafzilId, GPishDaryaftTafzilId5, GPishDaryaftTafzilId6,
		PishDaryaftAccCode, PishDaryaftAccName, PishDaryaftTafzilCode, PishDaryaftTafzilName, PishDaryaftTafzilCode5, PishDaryaftTafzilName5, PishDaryaftTafzilCode6,
		PishDaryaftTafzilName6, SaleFact.CustomerDebit, RequestMan, IsBroker, GContactsID, SentToCustClubDate, MerchantId, OperatorId, NoSendToClub, SaleFact.EstelamNo,
        SaleFact.EstelamDate, SaleFact.FaniExpireDate, SaleFact.MaliExpireDate, SaleFact.MohlatTahvilDate, SaleFact.MainTahvilDate, SaleFact.PenaltyPercent,
        SaleFact.PenaltyPrice, SaleFact.SaveSanad, SaleFact.GMSaleAccCodeId, SaleFact.MSaleAccCode, SaleFact.MSaleAccName, SaleFact.IsUsedCredit, SaleFact.DiscountOffer,
	    SaleFact.UsingCredit, SaleFact.NewCredit, SaleFact.DescriptionDiscount, SaleFact.OfferCredit, SaleFact.DescriptionOffer, SaleFact.SaveTrId,
        SaleFact.MoadianRefrenceId, SaleFact.MoadianUID, SaleFact.SendToMoadianDateTime, SaleFact.SendToMoadian, SaleFact.CustomerTypeCode, SaleFact.NeedToMoadian,
        SaleFact.EbtalRefrenceId, SaleFact.EbtalMoadianUID, SaleFact.EbtalMoadianDateTime, SaleFact.EconomNo, SaleFact.TaxId, SaleFact.InvoiceTemplateCode,
        SaleFact.TasvieMethodCode, SaleFact.CashPrice, SaleFact.CreditPrice, SaleFact.CustPersonTypeCode, SaleFact.CustomerTaxType, SaleFact.EbtalLegalNo,
        SaleFact.EbtalDate, SaleFact.EbtalTime, SaleFact.EditLegalNo, SaleFact.EditDate, SaleFact.EditTime, SaleFact.ContractYekta, SaleFact.GozarName,
        SaleFact.GomrokCode, SaleFact.ParvaneGomrok, SaleFact.IsOffline, SaleFact.DataFromSaveTR, SaleFact.SelerBranchCode, SaleFact.BuyerBranchCode,
		SaleFact.EbtalSanadDate, TL.TransferLocationName, SaleFact.CheckAllInv, SaleFact.IsNine, SaleFact.DescNine1, SaleFact.DescNine2
	FROM  dbo.View_SaleFactorMaster AS SaleFact LEFT OUTER JOIN
		dbo.ProductSend AS Ps ON SaleFact.GSaleFactorMasterID = Ps.GSaleFactorMasterID LEFT OUTER JOIN
		dbo.SaleFactorStatus AS Sfs ON Sfs.SaleFactorStatusCode = SaleFact.SaleFactorStatusCode LEFT OUTER JOIN
		dbo.Branches ON SaleFact.GBranchID = dbo.Branches.GBranchId LEFT OUTER JOIN
		dbo.tblInv ON SaleFact.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
		dbo.TransferLocation AS TL ON SaleFact.TransferLocationCode = TL.TransferLocationCode LEFT OUTER JOIN
		#Opers ON #Opers.GOperID = CASE MabnaKind WHEN 4 THEN SaleFact.GSaleFactorMasterID ELSE SaleFact.GMabnaOperID END
	WHERE (AccYear = @AccYear OR @AccYear = 0) AND
		(SaleFact.SaleFactorDate BETWEEN @FromDate AND @ToDate OR @FromDate = '') AND
		(SaleFact.GCreatedBy IN (SELECT GuCode FROM dbo.TUA_ChildUser WHERE ParentGuCode = @ParentGuCode AND CanView = 1)) AND
		(SaleFact.GInvID IN (SELECT GInvID FROM InvUser WHERE GuCode = @ParentGuCode)) AND
		(SaleFact.GBranchID IN (SELECT GBranchID FROM BranchUser WHERE GuCode = @ParentGuCode)) AND
		(SentStatusCode IS NULL OR @SentStatusCode <> 0) AND
		(SaleFact.IsBroker = @IsBroker OR @IsBroker IS NULL)AND
		(SaleFact.SendWaysCode = @SendWaysCode OR @SendWaysCode = 0)AND
		(SaleFact.GSubDetailID IN (SELECT GSubDetailID FROM #SubDetail)) AND
		(SaleFact.GCustomerID = @GCustomerID OR @GCustomerID IS NULL) AND
		(@TafkikType = 0 OR (@TafkikType = 1 AND IsLegal = 0) OR (@TafkikType = 2 AND IsLegal = 1))
	ORDER BY SaleFact.SaleFactorNo DESC
END";
            // For @AccYear only, #Opers holds one row per invoice built from order stocks with
            // CreateBySaleFactor 0, carrying the highest OrderStockNo and OrderStockDate, plus
            // every sale request and pre-invoice. With @AccYear 0 it keeps only rows of year 0.
            // The join uses the invoice's own GSaleFactorMasterID when MabnaKind is 4 and
            // GMabnaOperID otherwise, giving NULL OperNo and OperDate when nothing matches. Rows
            // also need a creator visible to @ParentGuCode and an inventory, branch and
            // GSubDetailID linked to it. ORDER BY sorts text, so '99' comes first, then '000100',
            // then '000099'.
            ExecuteCommand(strSql);
            // CustomerField picks where NationalID, PostCode and EconomNo come from. A value of 1
            // uses the customer whose GSubDetailID equals DebitTafzilID5. A value of 2 uses
            // DebitTafzilID6. Any other value uses the invoice's own customer. With no matching
            // customer, the value 1 or 2 yields NULL for these fields.
            strSql = @"ALTER PROCEDURE [dbo].[usp_SaleFactorMasterSelect]
(
    @GSaleFactorMasterID uniqueidentifier
)
AS
SELECT  SaleFact.SaleFactorMasterID, SaleFact.GSaleFactorMasterID, SaleFact.SaleFactorNo, SaleFact.SaleFactorDate, SaleFact.GBranchID, SaleFact.SaleFactorTime,
    SaleFact.GInvID, SaleFact.GCustomerID, SaleFact.ReceiptTypeCode, SaleFact.SaleFactorStatusCode, SaleFact.TypeSaleCode, TypeSaleName, SaleFact.TransferLocationCode,
    SaleFact.GMabnaOperID, SaleFact.MabnaKind, SaleFact.AccYear, dbo.Branches.BranchName, dbo.tblInv.InvName, SaleFact.GOrderStockID, SaleFact.GDaryaftID, SaleFact.SaleFactorDesc,
    dbo.SaleFactorStatus.SaleFactorStatusName, SaleFact.CreditDuration, SaleFact.PreFactorCreditDuration, SaleFact.GSanadID, SaleFact.Kosor, SaleFact.GMDaryaftAccID,
    SaleFact.MerchantId, SaleFact.OperatorId, NoSendToClub, SaleFact.MDaryaftAccCode, SaleFact.MDaryaftAccName, SaleFact.MPorsantAccCode, SaleFact.MPorsantAccName, SentToCustClubDate,
    SaleFact.GMPorsantAccID, SaleFact.AtfNo, SaleFact.IsPersonal, SaleFact.GSubDetailID5, SaleFact.GSubDetailID4, SaleFact.CustNo, SaleFact.CustName, RequestMan,
	SaleFact.EshterakNo, Visitors AS VizitorName, SaleFact.PercentDiscount, SaleFact.Discount, SaleFact.DaryaftKindCode, SaleFact.[Address],
	SaleFact.Phone, SaleFact.Mobile, SaleFact.FaxNo, SaleFact.GSubDetailID, SaleFact.GCompanyID, SaleFact.GCreatedBy, SaleFact.GLastUpdatedBy, SaleFact.GOkBy,
	SaleFact.uName, NeedToEdit, SaleFact.CreatedDate, SaleFact.LastUpdatedDate, SaleFact.OkDate, SaleFact.GEbtalSanadID, SaleFact.ShowCustomerDebit, SaleFact.Status,
	SaleFact.GReceiptTypeID, SaleFact.ReceiptTypeName, SaleFact.SaleFactorDescript1, SaleFact.SaleFactorDescript2, SaleFact.SaleFactorDescript3, IsLegal, LegalNo,
	SaleFact.SaleFactorDescript4, SaleFact.SaleFactorDescript5, SaleFact.LastUpdatedByName, SaleFact.OkName, SendWaysCode, SaleFact.GTahvilGirandeID, GContactsID,
	SaleFact.TahvilGirandeName, SaleFact.TahvilGirandeCode, CAST(CASE WHEN dbo.ProductSend.GSaleFactorMasterID IS NULL THEN 0 ELSE 1 END AS bit) AS ProductSend,
	SaleFact.GCurrencyTypeID, CurrencyRate, CurrencyTypeName, CurrencyTypeEName, SaleFact.MashmolKindCode, ForceVAT, GDistributorID, DistributorName, DebitTafzilID4,
	DebitTafzilID5, DebitTafzilID6, CreditTafzilID4, CreditTafzilID5, CreditTafzilID6, DebitTafzilCode4, DebitTafzilName4, DebitTafzilCode5, DebitTafzilName5,
	DebitTafzilCode6, DebitTafzilName6, CreditTafzilCode4, CreditTafzilName4, CreditTafzilCode5, CreditTafzilName5, CreditTafzilCode6, CreditTafzilName6, EstelamNo,
    EstelamDate, DestinationCountry, MoameleCountry, NamayandeEzhar, ErsalBarCount, HamlType, GomrokIn, GomrokOut, TahvilSharayet, ArzType, MiladiDate, EzharnameSerial,
    PishDaryaftPrice, GPishDaryaftAccId, GPishDaryaftTafzilId, GPishDaryaftTafzilId5, GPishDaryaftTafzilId6, PishDaryaftAccCode, PishDaryaftAccName, IsBroker,
	PishDaryaftTafzilCode, PishDaryaftTafzilName, PishDaryaftTafzilCode5, PishDaryaftTafzilName5, PishDaryaftTafzilCode6, PishDaryaftTafzilName6, SaleFact.CustomerDebit,
    SaleFact.FaniExpireDate, SaleFact.MaliExpireDate, SaleFact.MohlatTahvilDate, SaleFact.MainTahvilDate, SaleFact.PenaltyPercent, SaleFact.PenaltyPrice,
    SaleFact.SaveSanad, SaleFact.GMSaleAccCodeId, SaleFact.MSaleAccCode, SaleFact.MSaleAccName, ISNULL(dtl.TotPrice, 0) AS SumTotalPrice, SaleFact.IsUsedCredit,
    SaleFact.DiscountOffer, SaleFact.UsingCredit, SaleFact.NewCredit, SaleFact.DescriptionDiscount, SaleFact.OfferCredit, SaleFact.DescriptionOffer, SaleFact.SaveTrId,
    SaleFact.MoadianRefrenceId, SaleFact.MoadianUID, SaleFact.SendToMoadianDateTime, SaleFact.SendToMoadian, SaleFact.CustomerTypeCode, SaleFact.NeedToMoadian,
    SaleFact.EbtalRefrenceId, SaleFact.EbtalMoadianUID, SaleFact.EbtalMoadianDateTime, SaleFact.TaxId, SaleFact.InvoiceTemplateCode,
    SaleFact.TasvieMethodCode, SaleFact.CashPrice, SaleFact.CreditPrice, SaleFact.CustomerTaxType, SaleFact.EbtalLegalNo, SaleFact.CustPersonTypeCode,
    SaleFact.EbtalDate, SaleFact.EbtalTime, SaleFact.EditLegalNo, SaleFact.EditDate, SaleFact.EditTime, SaleFact.ContractYekta, SaleFact.GozarName,
    SaleFact.GomrokCode, SaleFact.ParvaneGomrok, SaleFact.IsOffline, SaleFact.DataFromSaveTR, SaleFact.SelerBranchCode, SaleFact.BuyerBranchCode,
    SaleFact.EbtalSanadDate, SaleFact.CheckAllInv, SaleFact.IsNine, SaleFact.DescNine1, SaleFact.DescNine2, SaleFact.CustomerField,
	CASE SaleFact.CustomerField WHEN 1 THEN CS5.NationalID WHEN 2 THEN CS6.NationalID ELSE SaleFact.NationalID END AS NationalID,
	CASE SaleFact.CustomerField WHEN 1 THEN CS5.PostCode   WHEN 2 THEN CS6.PostCode   ELSE SaleFact.PostCode   END AS PostCode,
	CASE SaleFact.CustomerField WHEN 1 THEN CS5.EconomNo   WHEN 2 THEN CS6.EconomNo   ELSE SaleFact.EconomNo   END AS EconomNo
FROM dbo.View_SaleFactorMaster AS SaleFact LEFT OUTER JOIN
    dbo.ProductSend ON SaleFact.GSaleFactorMasterID = dbo.ProductSend.GSaleFactorMasterID LEFT OUTER JOIN
    dbo.SaleFactorStatus ON dbo.SaleFactorStatus.SaleFactorStatusCode = SaleFact.SaleFactorStatusCode LEFT OUTER JOIN
    dbo.Branches ON SaleFact.GBranchID = dbo.Branches.GBranchId LEFT OUTER JOIN
    dbo.tblInv ON SaleFact.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    View_SaleFactorToVisitor ON SaleFact.GSaleFactorMasterID = View_SaleFactorToVisitor.GSaleFactorId LEFT OUTER JOIN
    tblCustomer AS CS5 ON SaleFact.DebitTafzilID5 = CS5.GSubDetailID LEFT OUTER JOIN
    tblCustomer AS CS6 ON SaleFact.DebitTafzilID6 = CS6.GSubDetailID OUTER APPLY
	(SELECT SUM(Quantity * UnitPrice + OtherCost + OtherCost_Koli - Discount - Discount_Koli) AS TotPrice
		FROM SaleFactorDetail AS Sfd WHERE SaleFact.GSaleFactorMasterID = Sfd.GSaleFactorMasterID) AS dtl
WHERE SaleFact.[GSaleFactorMasterID] = @GSaleFactorMasterID";
            // SumTotalPrice adds Quantity × UnitPrice + OtherCost + OtherCost_Koli − Discount −
            // Discount_Koli over the invoice's detail lines, and is 0 when there are none. For
            // example, one line of 3 at 1000 with OtherCost 50, Discount 100 and both _Koli values
            // 0 gives 2950. The three CASE columns are the only NationalID, PostCode and EconomNo
            // in this result. Extra matches in View_SaleFactorToVisitor, ProductSend, or
            // tblCustomer on DebitTafzilID5 or DebitTafzilID6 repeat the invoice row.
            ExecuteCommand(strSql);
            // The stub body is replaced at once by the ALTER below. Its only job is to make sure
            // the procedure exists.
            strSql = @"CREATE PROCEDURE [dbo].[usp_SaleFactorMasterSelectByGMabnaOperId]
AS
SELECT TOP 1 * FROM dbo.SaleFactorMaster";
            ExecuteCommand(strSql);
            // Same columns as usp_SaleFactorMasterSelect, without the line total and the
            // CustomerField choice. It can return several invoices, one for each invoice built on
            // the given operation.
            strSql = @"ALTER PROCEDURE [dbo].[usp_SaleFactorMasterSelectByGMabnaOperId]
(
    @GMabnaOperID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  SaleFact.SaleFactorMasterID, SaleFact.GSaleFactorMasterID, SaleFact.SaleFactorNo, SaleFact.SaleFactorDate, SaleFact.GBranchID, SaleFact.SaleFactorTime,
    SaleFact.GInvID, SaleFact.GCustomerID, SaleFact.ReceiptTypeCode, SaleFact.SaleFactorStatusCode, SaleFact.TypeSaleCode, TypeSaleName, SaleFact.TransferLocationCode,
    SaleFact.GMabnaOperID, SaleFact.MabnaKind, SaleFact.AccYear, dbo.Branches.BranchName, dbo.tblInv.InvName, SaleFact.GOrderStockID, SaleFact.GDaryaftID, SaleFact.SaleFactorDesc,
    dbo.SaleFactorStatus.SaleFactorStatusName, SaleFact.CreditDuration, SaleFact.PreFactorCreditDuration, SaleFact.GSanadID, SaleFact.Kosor, SaleFact.GMDaryaftAccID,
    SaleFact.MerchantId, SaleFact.OperatorId, NoSendToClub, SaleFact.MDaryaftAccCode, SaleFact.MDaryaftAccName, SaleFact.MPorsantAccCode, SaleFact.MPorsantAccName, SentToCustClubDate,
    SaleFact.GMPorsantAccID, SaleFact.AtfNo, SaleFact.IsPersonal, SaleFact.GSubDetailID5, SaleFact.GSubDetailID4, SaleFact.CustNo, SaleFact.CustName, RequestMan,
	SaleFact.EshterakNo, Visitors AS VizitorName, SaleFact.PercentDiscount, SaleFact.Discount, SaleFact.NationalID, SaleFact.DaryaftKindCode, SaleFact.[Address],
	SaleFact.Phone, SaleFact.Mobile, SaleFact.FaxNo, SaleFact.GSubDetailID, SaleFact.GCompanyID, SaleFact.GCreatedBy, SaleFact.GLastUpdatedBy, SaleFact.GOkBy,
	SaleFact.uName, NeedToEdit, SaleFact.CreatedDate, SaleFact.LastUpdatedDate, SaleFact.OkDate, SaleFact.GEbtalSanadID, SaleFact.ShowCustomerDebit, SaleFact.Status,
	SaleFact.GReceiptTypeID, SaleFact.ReceiptTypeName, SaleFact.SaleFactorDescript1, SaleFact.SaleFactorDescript2, SaleFact.SaleFactorDescript3, IsLegal, LegalNo,
	SaleFact.SaleFactorDescript4, SaleFact.SaleFactorDescript5, SaleFact.PostCode, SaleFact.LastUpdatedByName, SaleFact.OkName, SendWaysCode, SaleFact.GTahvilGirandeID, GContactsID,
	SaleFact.TahvilGirandeName, SaleFact.TahvilGirandeCode, CAST(CASE WHEN dbo.ProductSend.GSaleFactorMasterID IS NULL THEN 0 ELSE 1 END AS bit) AS ProductSend,
	SaleFact.GCurrencyTypeID, CurrencyRate, CurrencyTypeName, CurrencyTypeEName, SaleFact.MashmolKindCode, ForceVAT, GDistributorID, DistributorName, DebitTafzilID4,
	DebitTafzilID5, DebitTafzilID6, CreditTafzilID4, CreditTafzilID5, CreditTafzilID6, DebitTafzilCode4, DebitTafzilName4, DebitTafzilCode5, DebitTafzilName5,
	DebitTafzilCode6, DebitTafzilName6, CreditTafzilCode4, CreditTafzilName4, CreditTafzilCode5, CreditTafzilName5, CreditTafzilCode6, CreditTafzilName6, EstelamNo,
    EstelamDate, DestinationCountry, MoameleCountry, NamayandeEzhar, ErsalBarCount, HamlType, GomrokIn, GomrokOut, TahvilSharayet, ArzType, MiladiDate, EzharnameSerial,
    PishDaryaftPrice, GPishDaryaftAccId, GPishDaryaftTafzilId, GPishDaryaftTafzilId5, GPishDaryaftTafzilId6, PishDaryaftAccCode, PishDaryaftAccName, IsBroker,
	PishDaryaftTafzilCode, PishDaryaftTafzilName, PishDaryaftTafzilCode5, PishDaryaftTafzilName5, PishDaryaftTafzilCode6, PishDaryaftTafzilName6, SaleFact.CustomerDebit,
    SaleFact.FaniExpireDate, SaleFact.MaliExpireDate, SaleFact.MohlatTahvilDate, SaleFact.MainTahvilDate, SaleFact.PenaltyPercent, SaleFact.PenaltyPrice,
    SaleFact.SaveSanad, SaleFact.GMSaleAccCodeId, SaleFact.MSaleAccCode, SaleFact.MSaleAccName, SaleFact.IsUsedCredit, SaleFact.DiscountOffer,
	SaleFact.UsingCredit, SaleFact.NewCredit, SaleFact.DescriptionDiscount, SaleFact.OfferCredit, SaleFact.DescriptionOffer, SaleFact.SaveTrId,
    SaleFact.MoadianRefrenceId, SaleFact.MoadianUID, SaleFact.SendToMoadianDateTime, SaleFact.SendToMoadian, SaleFact.CustomerTypeCode, SaleFact.NeedToMoadian,
    SaleFact.EbtalRefrenceId, SaleFact.EbtalMoadianUID, SaleFact.EbtalMoadianDateTime, SaleFact.EconomNo, SaleFact.TaxId, SaleFact.InvoiceTemplateCode,
    SaleFact.TasvieMethodCode, SaleFact.CashPrice, SaleFact.CreditPrice, SaleFact.CustPersonTypeCode, SaleFact.CustomerTaxType, SaleFact.EbtalLegalNo,
    SaleFact.EbtalDate, SaleFact.EbtalTime, SaleFact.EditLegalNo, SaleFact.EditDate, SaleFact.EditTime, SaleFact.ContractYekta, SaleFact.GozarName,
    SaleFact.GomrokCode, SaleFact.ParvaneGomrok, SaleFact.IsOffline, SaleFact.DataFromSaveTR, SaleFact.SelerBranchCode, SaleFact.BuyerBranchCode, SaleFact.EbtalSanadDate, SaleFact.CheckAllInv
FROM dbo.View_SaleFactorMaster AS SaleFact LEFT OUTER JOIN
    dbo.ProductSend ON SaleFact.GSaleFactorMasterID = dbo.ProductSend.GSaleFactorMasterID LEFT OUTER JOIN
    dbo.SaleFactorStatus ON dbo.SaleFactorStatus.SaleFactorStatusCode = SaleFact.SaleFactorStatusCode LEFT OUTER JOIN
    dbo.Branches ON SaleFact.GBranchID = dbo.Branches.GBranchId LEFT OUTER JOIN
    dbo.tblInv ON SaleFact.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    View_SaleFactorToVisitor ON SaleFact.GSaleFactorMasterID = View_SaleFactorToVisitor.GSaleFactorId
WHERE SaleFact.GMabnaOperID = @GMabnaOperID";
            // Unlike usp_SaleFactorMasterSelectAll, this applies no user, branch or inventory
            // filter. A NULL @GMabnaOperID matches nothing, because NULL = NULL is not true, so it
            // returns an empty result rather than the invoices that have no source operation.
            ExecuteCommand(strSql);
            // Same stub pattern. The real body follows.
            strSql = @"CREATE PROCEDURE [dbo].[usp_SaleFactorUpdateElement]
AS
SELECT TOP 1 * FROM dbo.SaleFactorMaster";
            ExecuteCommand(strSql);
            // Elements with CalcKindCode 4 feed SaleFactorDetail.Discount, and those with 3 feed
            // OtherCost. OperativeCode 2 computes the price from the percent, and 1 computes the
            // percent from the price. Discounts must be recalculated first, because the base for
            // kind 3 subtracts the Discount this procedure has just written.
            strSql = @"ALTER PROCEDURE [dbo].[usp_SaleFactorUpdateElement]
(
    @GSaleFactorMasterId uniqueidentifier
)
AS
BEGIN
	UPDATE SaleFactorDetailElement SET
		ElementPrice = FLOOR(ElementPercent * Sfd.Quantity * Sfd.UnitPrice / 100)
	FROM   dbo.SaleFactorDetailElement INNER JOIN
		dbo.SaleElement AS SE ON SaleFactorDetailElement.GElementID = SE.GSaleElementsID INNER JOIN
		dbo.SaleFactorDetail Sfd ON SaleFactorDetailElement.GSaleFactorDetailID = Sfd.GSaleFactorDetailID
	WHERE  SE.CalcKindCode = 4 AND SE.OperativeCode = 2
		AND Sfd.GSaleFactorMasterID = @GSaleFactorMasterID
	UPDATE SaleFactorDetailElement SET
		ElementPercent = CASE (Sfd.Quantity * Sfd.UnitPrice) WHEN 0 THEN 0 ELSE ROUND(100 * ElementPrice / (Sfd.Quantity * Sfd.UnitPrice), 2) END
	FROM dbo.SaleFactorDetailElement INNER JOIN
		dbo.SaleElement AS SE ON SaleFactorDetailElement.GElementID = SE.GSaleElementsID INNER JOIN
		dbo.SaleFactorDetail Sfd ON SaleFactorDetailElement.GSaleFactorDetailID = Sfd.GSaleFactorDetailID
	WHERE SE.CalcKindCode = 4 AND SE.OperativeCode = 1
		AND Sfd.GSaleFactorMasterID = @GSaleFactorMasterID
	UPDATE SaleFactorDetail SET Discount = ISNULL(ElementPrice, 0)
	FROM SaleFactorDetail OUTER APPLY (
		SELECT TOP 1 SUM(ElementPrice) AS ElementPrice, GSaleFactorDetailID
		FROM   dbo.SaleFactorDetailElement INNER JOIN
			dbo.SaleElement AS SE ON SaleFactorDetailElement.GElementID = SE.GSaleElementsID
		WHERE  SE.CalcKindCode = 4 AND GSaleFactorDetailID = SaleFactorDetail.GSaleFactorDetailID
		GROUP BY GSaleFactorDetailID) AS Sfde
	WHERE GSaleFactorMasterID = @GSaleFactorMasterID
	UPDATE SaleFactorDetailElement SET
		ElementPrice = FLOOR((ElementPercent * (Sfd.Quantity * Sfd.UnitPrice + sfd.OtherCostPrice - Discount)) / 100)
	FROM   dbo.SaleFactorDetailElement INNER JOIN
		dbo.SaleElement AS SE ON SaleFactorDetailElement.GElementID = SE.GSaleElementsID INNER JOIN
		dbo.SaleFactorDetail Sfd ON SaleFactorDetailElement.GSaleFactorDetailID = Sfd.GSaleFactorDetailID
	WHERE  SE.CalcKindCode = 3 AND SE.OperativeCode = 2
		AND Sfd.GSaleFactorMasterID = @GSaleFactorMasterID
	UPDATE SaleFactorDetailElement SET
		ElementPercent = CASE (Sfd.Quantity * Sfd.UnitPrice + sfd.OtherCostPrice - Discount) WHEN 0 THEN 0 ELSE ROUND(100 * ElementPrice / (Sfd.Quantity * Sfd.UnitPrice + sfd.OtherCostPrice - Discount), 2) END
	FROM dbo.SaleFactorDetailElement INNER JOIN
		dbo.SaleElement AS SE ON SaleFactorDetailElement.GElementID = SE.GSaleElementsID INNER JOIN
		dbo.SaleFactorDetail Sfd ON SaleFactorDetailElement.GSaleFactorDetailID = Sfd.GSaleFactorDetailID
	WHERE SE.CalcKindCode = 3 AND SE.OperativeCode = 1
		AND Sfd.GSaleFactorMasterID = @GSaleFactorMasterID
	UPDATE SaleFactorDetail SET OtherCost = ISNULL(ElementPrice, 0)
	FROM SaleFactorDetail OUTER APPLY (
		SELECT TOP 1 SUM(ISNULL(ElementPrice, 0)) AS ElementPrice, GSaleFactorDetailID
		FROM   dbo.SaleFactorDetailElement INNER JOIN
			dbo.SaleElement AS SE ON SaleFactorDetailElement.GElementID = SE.GSaleElementsID
		WHERE  SE.CalcKindCode = 3 AND GSaleFactorDetailID = SaleFactorDetail.GSaleFactorDetailID
		GROUP BY GSaleFactorDetailID) AS Sfde
	WHERE GSaleFactorMasterID = @GSaleFactorMasterID
END";
            // Take a line with Quantity 2 and UnitPrice 1500. A kind 4 element at 10 percent gets
            // FLOOR(10 × 3000 / 100) = 300, and a kind 4 element entered as 450 gets ROUND(100 ×
            // 450 / 3000, 2) = 15. The line's Discount becomes 750. A kind 3 element at 5 percent
            // with OtherCostPrice 200 then uses the base 3000 + 200 − 750 = 2450 and gets
            // FLOOR(122.5) = 122. A line with no element of a kind gets 0 for that column through
            // ISNULL, and a zero base gives percent 0 instead of dividing by zero.
            ExecuteCommand(strSql);
            // Same stub pattern. The real body follows.
            strSql = @"CREATE PROCEDURE [dbo].[usp_SaleFactorMasterChangeCustomer]
AS
SELECT TOP 1 * FROM dbo.SaleFactorMaster";
            ExecuteCommand(strSql);
            // The voucher lines are deleted before the voucher header. The invoice then loses
            // GSanadID and is marked NeedToEdit, so its voucher must be rebuilt for the new
            // customer. The next call to usp_SaleFactorMasterUpdate clears that flag. When the
            // invoice has no voucher, GSanadID is NULL, the comparison matches nothing and no rows
            // are deleted.
            strSql = @"ALTER PROCEDURE [dbo].[usp_SaleFactorMasterChangeCustomer]
(
    @GSaleFactorMasterID uniqueidentifier,
    @GCustomerID uniqueidentifier,
    @GSubDetailID4 uniqueidentifier,
    @GLastUpdatedBy uniqueidentifier,
    @LastUpdatedDate nvarchar(10)
)
AS
BEGIN
	DELETE FROM tblSanadrad WHERE GSanadID = (SELECT GSanadID FROM [SaleFactorMaster] WHERE GSaleFactorMasterID = @GSaleFactorMasterID)
	DELETE FROM tblSanad    WHERE GSanadID = (SELECT GSanadID FROM [SaleFactorMaster] WHERE GSaleFactorMasterID = @GSaleFactorMasterID)
	UPDATE [SaleFactorMaster] SET
		[GCustomerID] = @GCustomerID,
		[GLastUpdatedBy] = @GLastUpdatedBy,
		[LastUpdatedDate] = @LastUpdatedDate,
		[GSubDetailID4] = @GSubDetailID4,
		[GSanadID] = NULL,
		[NeedToEdit] = CAST(1 AS bit)
	WHERE [GSaleFactorMasterID] = @GSaleFactorMasterID
	UPDATE [tblOrderStock] SET
		[GLastUpdatedBy] = @GLastUpdatedBy,
		[LastUpdatedDate] = @LastUpdatedDate,
		[GTafzilID] = @GSubDetailID4
	WHERE GOrderStockID IN (SELECT OrderStockId FROM SalefactorOrderStock WHERE SalefactorId = @GSaleFactorMasterID)
	UPDATE [PreFactorMaster] SET
		[GCustomerID] = @GCustomerID,
		[GLastUpdatedBy] = @GLastUpdatedBy,
		[LastUpdatedDate] = @LastUpdatedDate,
		[GSubDetailID4] = @GSubDetailID4
	WHERE GPreFactorMasterID IN (SELECT GPreFactorID FROM [tblOrderStock] WHERE GOrderStockID IN (SELECT OrderStockId FROM SalefactorOrderStock WHERE SalefactorId = @GSaleFactorMasterID))
	UPDATE [SaleRequestMaster] SET
		[GCustomerID] = @GCustomerID,
		[GLastUpdatedBy] = @GLastUpdatedBy,
		[LastUpdatedDate] = @LastUpdatedDate,
		[GSubDetailID4] = @GSubDetailID4
	WHERE GSaleRequestMasterID IN (SELECT GSaleRequestID FROM [tblOrderStock] WHERE GOrderStockID IN (SELECT OrderStockId FROM SalefactorOrderStock WHERE SalefactorId = @GSaleFactorMasterID))
END";
            // After the invoice is updated, @GSubDetailID4 is copied into GTafzilID of the order
            // stocks linked through SalefactorOrderStock. @GCustomerID and @GSubDetailID4 are then
            // copied into the pre-invoices and sale requests those order stocks point to. The
            // invoice UPDATE passes through the INSTEAD OF UPDATE trigger, so its date is
            // re-checked there as well.
            ExecuteCommand(strSql);
        }
        #endregion
    }
}
