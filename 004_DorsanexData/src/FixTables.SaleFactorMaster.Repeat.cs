/*
 * Brings the SaleFactorMaster table of an existing database up to a newer shape by sending a fixed
 * sequence of SQL batches, one at a time, through ExecuteCommand. Column additions come first,
 * then the date-column and index changes, then the INSTEAD OF triggers, the insert and update
 * procedures, the two layered views and the select, element-recalculation and customer-change
 * procedures. Order matters: the triggers, procedures and views name columns that the earlier ADD
 * statements create, and View_SaleFactorMaster reads from View_SaleFactor. Most steps can be run
 * again, either as a throwaway CREATE followed by the real ALTER, or with follow-up work gated on
 * the bool ExecuteCommand returns.
 */
namespace Dorsanex.Data
{
	public partial class FixTables
	{
		/// <summary>
		/// Runs every SaleFactorMaster schema step in one pass and returns nothing. Apart from the
		/// if blocks, nothing here checks ExecuteCommand's result, so no statement is skipped
		/// because an earlier one returned false. A new column must be added here before the
		/// trigger and procedure texts below that name it. It must also be listed in both trigger
		/// bodies, or its value is lost on insert and update.
		/// </summary>
		private void SaleFactorMaster()
		{
			// Holds one SQL batch at a time; each assignment replaces text that has already been
			// sent.
			string Command;

			
			// Every column added in this method is nullable or has a named DEFAULT. SQL Server
			// only adds a NOT NULL column to a table that already holds rows when a default
			// supplies the value for those rows.
			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD
	DebitTafzilID4 uniqueidentifier NULL,
	CreditTafzilID4 uniqueidentifier NULL";

			ExecuteCommand(Command);
			
			
			
			// SQL Server applies a multi-column ADD as one statement. If any one of these four
			// columns already exists, the whole ADD is rejected and the other three are not added
			// by it either.
			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD
	DebitTafzilID5 uniqueidentifier NULL,
	DebitTafzilID6 uniqueidentifier NULL,
	CreditTafzilID5 uniqueidentifier NULL,
	CreditTafzilID6 uniqueidentifier NULL";

			ExecuteCommand(Command);



			// MiladiDate is NOT NULL with DEFAULT GETDATE(), so every existing row receives the
			// moment this statement runs rather than a date of its own. PishDaryaftPrice likewise
			// starts at 0 on every existing row.
			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD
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

			ExecuteCommand(Command);



			// CustomerDebit starts at 0 on every row that exists when the column is created.
			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD CustomerDebit decimal(18, 0) NOT NULL CONSTRAINT DF_SaleFactorMaster_CustomerDebit DEFAULT 0";

			ExecuteCommand(Command);



			// The one-time conversion inside the if is sent only when ExecuteCommand returns true
			// for this ADD. SQL Server refuses to add a column that already exists, so the ADD
			// cannot succeed twice on the same table, and the conversion does not repeat on later
			// passes.
			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD ForceVAT BIT NOT NULL CONSTRAINT DF_SaleFact_ForceVAT DEFAULT CAST(0 AS BIT)";

			if (ExecuteCommand(Command))
			{
				// A row stored with MashmolKindCode 4 and ForceVAT 0 leaves this statement with
				// MashmolKindCode 1 and ForceVAT 1. Rows with any other code keep the 0 they got
				// from the default. After the conversion, what code 4 carried is held by the flag.
				Command = @"UPDATE SaleFactorMaster SET ForceVAT = CAST(1 AS BIT), MashmolKindCode = 1 WHERE MashmolKindCode = 4";

				ExecuteCommand(Command);
			}



			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD RequestMan nvarchar(50) NULL";

			ExecuteCommand(Command);



			// IsBroker defaults to 0. usp_SaleFactorMasterSelectAll below filters on it unless its
			// @IsBroker argument is NULL.
			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD IsBroker bit NOT NULL CONSTRAINT DF_SaleFactorMaster_IsBroker DEFAULT CAST(0 AS bit)";

			ExecuteCommand(Command);



			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD GContactsID uniqueidentifier";

			ExecuteCommand(Command);



			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD MerchantId int NOT NULL CONSTRAINT DF_SaleFactorMaster_MerchantId DEFAULT 0";

			ExecuteCommand(Command);



			// OperatorId is first added as NOT NULL with a 0 default so that existing rows get a
			// value, and the next statement then makes it nullable. The named default constraint
			// is not removed by that ALTER COLUMN.
			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD OperatorId int NOT NULL CONSTRAINT DF_SaleFactorMaster_OperatorId DEFAULT 0";

			ExecuteCommand(Command);


			// Runs on every pass; declaring an already nullable column nullable again leaves it as
			// it is.
			Command = @"ALTER TABLE [SaleFactorMaster] ALTER COLUMN [OperatorId] int NULL";

			ExecuteCommand(Command);



			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD NoSendToClub bit NOT NULL CONSTRAINT DF_SaleFactorMaster_NoSendToClub DEFAULT 0";

			ExecuteCommand(Command);



			// SentToCustClubDate is backfilled only in the pass where the ADD returns true. Every
			// invoice that existed then carries the upgrade moment instead of NULL. Invoices
			// written later start as NULL unless their writer supplies a value.
			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD SentToCustClubDate datetime NULL";

			if (ExecuteCommand(Command))
			{
				Command = @"UPDATE SaleFactorMaster SET SentToCustClubDate = GETDATE()";

				ExecuteCommand(Command);
			}



			// The whole date block depends on this DROP returning true. Once IX_SaleFactorMaster_1
			// is gone it cannot be dropped again, so the column change, the check constraint and
			// IX_SaleFactorMaster_Date are only attempted in the pass where the drop succeeds.
			Command = @"DROP INDEX IX_SaleFactorMaster_1 ON dbo.SaleFactorMaster";

			if (ExecuteCommand(Command))
			{
				// SaleFactorDate becomes a required nvarchar(10), exactly the length the triggers
				// below demand. A value such as 1403/05/21 fills all ten characters. The
				// characters at positions 5 and 8 are not examined by the triggers.
				Command = @"ALTER TABLE SaleFactorMaster ALTER COLUMN SaleFactorDate nvarchar(10) NOT NULL";
				
				ExecuteCommand(Command);
				
				Command = @"ALTER TABLE SaleFactorMaster ADD CONSTRAINT CK_SaleFactorDate CHECK (LTRIM(RTRIM(SaleFactorDate)) != '' AND SaleFactorDate IS NOT NULL)";

				ExecuteCommand(Command);
				
				// The new non-unique index is on the column compared by the BETWEEN @FromDate AND
				// @ToDate filter in usp_SaleFactorMasterSelectAll. String order equals date order
				// only because every stored date has the same zero-padded ten-character layout.
				Command = @"CREATE NONCLUSTERED INDEX IX_SaleFactorMaster_Date ON dbo.SaleFactorMaster
				(
					SaleFactorDate
				) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";

				ExecuteCommand(Command);
			}



			// Replacing IX_SaleFactorMaster with a unique index on (SaleFactorNo, AccYear) makes
			// invoice numbers unique within an accounting year while allowing the same number in
			// different years. usp_SaleFactorMasterInsert checks and allocates numbers in that
			// same scope. The DROP fails once the old index is gone. The CREATE is tried on every
			// run and is rejected while the unique index exists or existing rows repeat a number
			// within one year.
			Command = @"DROP INDEX IX_SaleFactorMaster ON dbo.SaleFactorMaster";

			ExecuteCommand(Command);
			{
				Command = @"CREATE UNIQUE NONCLUSTERED INDEX IX_SaleFactorMaster_No ON dbo.SaleFactorMaster
					(
					SaleFactorNo,
					AccYear
					) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";


				ExecuteCommand(Command);
			}



			// Existing rows receive 07:07 from the default. usp_SaleFactorMasterInsert always
			// passes its own @SaleFactorTime, which defaults to 00:00. The column default
			// therefore applies only to rows written by other statements.
			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD SaleFactorTime nvarchar(5) NOT NULL CONSTRAINT DF_SaleFactorMaster_SaleFactorTime DEFAULT '07:07'";

			ExecuteCommand(Command);



			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD
				EstelamNo nvarchar(20) NULL,
				EstelamDate nvarchar(10) NULL";

			ExecuteCommand(Command);



			// These dates use the same nvarchar(10) shape as SaleFactorDate, but no trigger checks
			// them.
			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD
				FaniExpireDate nvarchar(10) NULL,
				MaliExpireDate nvarchar(10) NULL,
				MohlatTahvilDate nvarchar(10) NULL,
				MainTahvilDate nvarchar(10) NULL,
				PenaltyPercent decimal(18, 8) NULL,
				PenaltyPrice decimal(18, 0) NULL";

			ExecuteCommand(Command);



			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD SaveSanad bit NOT NULL CONSTRAINT DF_SaleFactorMaster_SaveSanad DEFAULT 0";

			ExecuteCommand(Command);



			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD GMSaleAccCodeID uniqueidentifier NULL";

			ExecuteCommand(Command);



			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD DataFromSaveTR nvarchar(50) NULL";

			ExecuteCommand(Command);



			// Every amount in this group is NOT NULL with a 0 default, so sums over them never
			// meet NULL. Only the two description texts and SaveTrId are nullable.
			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD
					IsUsedCredit bit NOT NULL CONSTRAINT DF_SaleFactorMaster_IsUsedCredit DEFAULT 0,
					DiscountOffer decimal(18, 0) NOT NULL CONSTRAINT DF_SaleFactorMaster_DiscountOffer DEFAULT 0,
					UsingCredit decimal(18, 0) NOT NULL CONSTRAINT DF_SaleFactorMaster_UsingCredit DEFAULT 0,
					NewCredit decimal(18, 0) NOT NULL CONSTRAINT DF_SaleFactorMaster_NewCredit DEFAULT 0,
					DescriptionDiscount nvarchar(200) NULL,
					OfferCredit decimal(18, 0) NOT NULL CONSTRAINT DF_SaleFactorMaster_OfferCredit DEFAULT 0,
					DescriptionOffer nvarchar(200) NULL,
					SaveTrId uniqueidentifier NULL";

			ExecuteCommand(Command);



			// PreFactorCreditDuration gets a 0 default on the table, but both procedures below
			// take it as a required parameter with no default.
			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD PreFactorCreditDuration int NOT NULL CONSTRAINT DF_SaleFactorMaster_PreFactorCreditDuration DEFAULT 0";

			ExecuteCommand(Command);



			// SendToMoadian starts at 0 on every existing row. The related reference, UID,
			// date-time and TaxId columns that follow each get their own ALTER, so each can be
			// added even when another already exists.
			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD SendToMoadian bit NOT NULL CONSTRAINT DF_SaleFactorMaster_SendToMoadian DEFAULT 0";

			ExecuteCommand(Command);



			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD
			MoadianRefrenceId nvarchar(50) NULL";

			ExecuteCommand(Command);



			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD
								MoadianUID nvarchar(50) NULL";

			ExecuteCommand(Command);



			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD
							SendToMoadianDateTime datetime NULL";

			ExecuteCommand(Command);



			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD
								TaxId nvarchar(50) NULL";

			ExecuteCommand(Command);



			// NeedToMoadian is the only NOT NULL column in this group. The three Ebtal columns
			// stay NULL until a writer supplies them.
			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD
							NeedToMoadian        bit NOT NULL CONSTRAINT DF_SaleFactorMaster_NeedToMoadian DEFAULT 0,
							EbtalRefrenceId      nvarchar(50) NULL,
							EbtalMoadianUID      nvarchar(50) NULL,
							EbtalMoadianDateTime datetime NULL";

			ExecuteCommand(Command);



			// These codes and amounts are nullable with no default. Both procedures below also
			// default the matching parameters to NULL, so values a caller omits stay NULL.
			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD
	InvoiceTemplateCode int NULL,
	TasvieMethodCode int NULL,
	CashPrice decimal(18, 0) NULL,
	CreditPrice decimal(18, 0) NULL,
	CustPersonTypeCode int NULL";

			ExecuteCommand(Command);



			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD
	EbtalDate nvarchar(10) NULL,
	EbtalTime nvarchar(5) NULL";

			ExecuteCommand(Command);



			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD EbtalLegalNo nvarchar(10) NULL";

			ExecuteCommand(Command);



			// EditLegalNo is created here as nvarchar(5) and widened by the next statement. That
			// ALTER runs on every pass, so the column ends up nvarchar(10) whatever width an
			// earlier run left, matching the nvarchar(10) @EditLegalNo parameters below.
			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD
	EditDate nvarchar(10) NULL,
	EditTime nvarchar(5) NULL,
	EditLegalNo nvarchar(5) NULL";

			ExecuteCommand(Command);



			Command = @"ALTER TABLE dbo.SaleFactorMaster ALTER COLUMN EditLegalNo nvarchar(10) NULL";

			ExecuteCommand(Command);



			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD ContractYekta nvarchar(50) NULL";

			ExecuteCommand(Command);



			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD
								GozarName nvarchar(50) NULL,
								GomrokCode nvarchar(50) NULL,
								ParvaneGomrok nvarchar(50) NULL";

			ExecuteCommand(Command);



			// IsOffline defaults to 0. Only usp_SaleFactorMasterInsert writes it; the update
			// procedure has no parameter for it, so updates keep the stored value.
			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD IsOffline bit NOT NULL CONSTRAINT DF_SaleFactorMaster_IsOffline DEFAULT 0";

			ExecuteCommand(Command);



			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD GDistributorID uniqueidentifier NULL";

			ExecuteCommand(Command);



			// SelerBranchCode and BuyerBranchCode are added by separate statements, so an existing
			// column of one name does not stop the other from being added.
			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD SelerBranchCode nvarchar(10) NULL";

			ExecuteCommand(Command);



			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD BuyerBranchCode nvarchar(10) NULL";

			ExecuteCommand(Command);



			// EbtalSanadDate is seeded from EbtalDate only in the pass where the ADD returns true.
			// Existing rows copy EbtalDate, including NULL where EbtalDate is NULL. Neither
			// procedure below writes EbtalSanadDate; only the triggers carry it.
			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD EbtalSanadDate nvarchar(10) NULL";

			if (ExecuteCommand(Command))
			{
				Command = @"UPDATE SaleFactorMaster SET EbtalSanadDate = EbtalDate";

				ExecuteCommand(Command);
			}



			// CheckAllInv is added as nullable, and the ALTER that follows declares it nullable
			// again on every pass. A database that already has the column as NOT NULL ends up
			// nullable too.
			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD CheckAllInv bit NULL";

			ExecuteCommand(Command);



			Command = @"ALTER TABLE dbo.SaleFactorMaster ALTER COLUMN CheckAllInv bit NULL";

			ExecuteCommand(Command);



			// Three separate ALTER TABLE statements travel in one batch. None of these columns is
			// written by the insert or update procedures; they are only carried through the
			// triggers and read back by the views and select procedures.
			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD IsNine bit NULL
				ALTER TABLE dbo.SaleFactorMaster ADD DescNine1 nvarchar(30) NULL
				ALTER TABLE dbo.SaleFactorMaster ADD DescNine2 nvarchar(30) NULL";

			ExecuteCommand(Command);



			// CustomerField defaults to 0. In usp_SaleFactorMasterSelect, 1 and 2 pick the
			// customers behind DebitTafzilID5 and DebitTafzilID6 for NationalID, PostCode and
			// EconomNo, and any other value picks the invoice's own customer.
			Command = @"ALTER TABLE dbo.SaleFactorMaster ADD CustomerField int NOT NULL CONSTRAINT DF_SaleFactorMaster_CustomerField DEFAULT 0";
			
			ExecuteCommand(Command);



			// The trigger is first created with a placeholder body that only selects from
			// inserted, and the ALTER below then replaces that body. CREATE fails once the trigger
			// exists and ALTER fails while it does not. This pair therefore installs the trigger
			// on a database without it and refreshes its body on one that has it. The same pairing
			// is used below for the update trigger, View_SaleFactor and several procedures.
			Command = @"CREATE TRIGGER [dbo].[BadSaleFactorDateForInsert]
ON [dbo].[SaleFactorMaster]
INSTEAD OF INSERT
AS
	SELECT 1 FROM inserted";

			ExecuteCommand(Command);

			// The real body runs in place of every INSERT on SaleFactorMaster and checks all rows
			// of inserted at once. The whole statement is refused if any row's SaleFactorDate
			// fails a test: length other than 10, month (characters 6–7) outside 01–12, day
			// (characters 9–10) below 01, or day over the month's limit. Months 01–06 allow 31
			// days and months 07–11 allow 30; month 12 allows 30 or 29 depending on AccYear. The
			// year digits are not checked, and the leap test uses AccYear, not the year inside the
			// date.
			Command = @"ALTER TRIGGER [dbo].[BadSaleFactorDateForInsert]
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
			// When every row passes, the trigger performs the insert itself, copying an explicit
			// column list from inserted. SQL Server does not fire an INSTEAD OF trigger again for
			// a statement on the same table inside that trigger, so this INSERT goes straight to
			// the table. A column missing from both lists is written with its default instead of
			// the caller's value. On rejection, RAISERROR uses informational severity 10, and the
			// ROLLBACK undoes the caller's transaction and ends its batch.
			ExecuteCommand(Command);



			// Placeholder update trigger, created only so the ALTER that follows has an object to
			// replace.
			Command = @"CREATE TRIGGER BadSaleFactorDateForUpdate
ON SalefactorMaster
INSTEAD OF UPDATE
AS
	SELECT 1 FROM inserted";

			ExecuteCommand(Command);

			// The update trigger applies the same date test to the new row images before anything
			// is written. For AccYear 1402, (1402 + 1) % 4 is 3, so month 12 stops at 29 and
			// 1402/12/30 is refused. For AccYear 1403, 1404 % 4 is 0, so 1403/12/30 is accepted.
			// 1403/07/31 is refused because months 07–11 stop at 30, and 1403/13/01 fails the
			// month range. The two-character string comparisons order like numbers only because
			// both digits are always present.
			Command = @"ALTER TRIGGER [dbo].[BadSaleFactorDateForUpdate]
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

			// Passing rows are written back by an UPDATE joined to inserted on
			// GSaleFactorMasterID, so that column identifies the row. Every column in the SET list
			// takes the new value. Columns outside the list keep their stored values even when the
			// caller's statement changed them, so a new column must be added to this list as well.
			// A row whose new GSaleFactorMasterID differs from the stored one finds no match and
			// is not written.
			ExecuteCommand(Command);



			// Replaces the body of usp_SaleFactorMasterInsert, which must already exist because no
			// placeholder CREATE precedes it. The procedure inserts one invoice header, then
			// always selects @GSaleFactorMasterID back, whether or not a row was written. If a row
			// with that id already exists, nothing is inserted, so repeating a call leaves the
			// stored row as it was. ReceiptTypeCode is always stored as 1. The insert passes
			// through BadSaleFactorDateForInsert, so an invalid date aborts it.
			Command = @"ALTER PROCEDURE [dbo].[usp_SaleFactorMasterInsert]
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

			// Number allocation: if @SaleFactorNo is already used in @AccYear it is blanked, and a
			// blank number becomes the year's highest number plus one, zero-padded to six
			// characters. With 000041 the highest in year 1403, CAST gives 41, 42 appended to six
			// zeros gives 00000042, and RIGHT keeps 000042. An empty year gives 000001. The CAST
			// to BIGINT needs every SaleFactorNo of that year to be numeric. Past 999999, RIGHT
			// keeps six digits, so 1000000 becomes 000000.
			ExecuteCommand(Command);



			// Replaces usp_SaleFactorMasterUpdate, which must already exist. It rewrites the one
			// header matched by @GSaleFactorMasterID and always clears NeedToEdit, the flag
			// usp_SaleFactorMasterChangeCustomer sets. It never changes columns it does not list,
			// among them SaleFactorTime, ReceiptTypeCode, NoSendToClub, IsOffline, EbtalSanadDate,
			// the IsNine columns, CustomerField, GCreatedBy and CreatedDate. An unknown id updates
			// nothing and raises no error.
			Command = @"ALTER PROCEDURE [dbo].[usp_SaleFactorMasterUpdate]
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

			// This UPDATE passes through BadSaleFactorDateForUpdate. @SaleFactorDate is char(10),
			// so a shorter value is padded with spaces. For example, 1403/5/9 arrives as eight
			// characters plus two spaces; LEN ignores trailing spaces and returns 8, so the
			// trigger rolls the update back. The same applies to the insert procedure.
			ExecuteCommand(Command);
            
            
            
			// Placeholder view so the ALTER VIEW that follows always has a View_SaleFactor to
			// replace; its single Idd column disappears with the ALTER.
			Command = @"CREATE VIEW [dbo].[View_SaleFactor]
AS
SELECT TOP 1 1 AS [Idd] FROM dbo.SaleFactorMaster ";

			ExecuteCommand(Command);



			// View_SaleFactor pairs each invoice with the party in GCustomerID by joining two
			// inner-joined halves with UNION ALL, one against tblCustomer and one against
			// tblEmploy. Employee rows get fixed values: CustName is empName and empFamily joined
			// by a space, Phone and Mobile both come from empTel, and Credit is 0. CustTypeCode is
			// 2, CustomerTypeCode 1, CustomerTaxType 8, and most other fields are empty strings.
			// An invoice whose GCustomerID matches neither table is absent from the view. Both
			// halves must keep the same column count and order.
			Command = @"ALTER VIEW [dbo].[View_SaleFactor]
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

			// This ALTER runs after every ADD above because SaleFact.* is expanded into a fixed
			// column list when the view is created or altered. Columns added to SaleFactorMaster
			// afterwards stay invisible to the view until it is altered again.
			// View_SaleFactorMaster is altered only after this, since it reads those columns
			// through View_SaleFactor.
			ExecuteCommand(Command);



			// View_SaleFactorMaster adds display names to View_SaleFactor through LEFT OUTER JOINs
			// only, so invoices with NULL or unmatched references still appear, with NULL names.
			// TUA_User is joined four times under different aliases: creator (uName), last
			// updater, approver (OkName) and distributor (uID as DistributorName). tblCoding is
			// joined four times for account codes and names. tblSubDetailGroup is joined nine
			// times, for the GPishDaryaftTafzilId, CreditTafzilID and DebitTafzilID columns. The
			// view is altered without a placeholder, so it must already exist.
			Command = @"ALTER VIEW [dbo].[View_SaleFactorMaster]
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

			// SQL Server checks column names against an existing view when a procedure that reads
			// it is altered. Every SaleFact column named by the select procedures below must
			// therefore be exposed by this view before they are altered.
			ExecuteCommand(Command);



			// usp_SaleFactorMasterSelectAll first builds #Opers, one row per source operation with
			// a number and a date. It holds order stocks not created by a sale factor, collapsed
			// per linked sale factor to the highest OrderStockNo and OrderStockDate, plus the
			// year's sale requests and prefactors. Each invoice is left-joined to #Opers on its
			// own id when MabnaKind is 4 and on GMabnaOperID otherwise, so OperNo and OperDate are
			// NULL when nothing matches. #SubDetail holds the GSubDetailID values SubDetailUser
			// links to @ParentGuCode.
			Command = @"ALTER PROCEDURE [dbo].[usp_SaleFactorMasterSelectAll]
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

			// @AccYear 0 means all years, and an empty @FromDate means no date range; otherwise
			// SaleFactorDate must lie between @FromDate and @ToDate inclusive. GCreatedBy must be
			// a CanView child of @ParentGuCode, and the inventory, branch and GSubDetailID must be
			// linked to that user. @SentStatusCode 0 keeps only NULL SentStatusCode rows; other
			// values keep all. A NULL @IsBroker or @GCustomerID and a 0 @SendWaysCode apply no
			// filter. @TafkikType 1 keeps IsLegal 0, 2 keeps IsLegal 1, 0 keeps both, and other
			// values return nothing.
			ExecuteCommand(Command);



			// usp_SaleFactorMasterSelect returns the invoice with the given GSaleFactorMasterID,
			// or no row for an unknown id. It adds status, branch and inventory names, Visitors
			// from View_SaleFactorToVisitor as VizitorName, and a ProductSend bit that is 1 when a
			// ProductSend row exists. CustomerField chooses NationalID, PostCode and EconomNo: 1
			// takes them from the tblCustomer row whose GSubDetailID equals DebitTafzilID5, and 2
			// from the row matching DebitTafzilID6. Any other value, including the default 0,
			// takes them from the invoice's own customer.
			Command = @"ALTER PROCEDURE [dbo].[usp_SaleFactorMasterSelect]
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

			// SumTotalPrice is summed on each call by an OUTER APPLY over the invoice's
			// SaleFactorDetail rows as Quantity * UnitPrice + OtherCost + OtherCost_Koli -
			// Discount - Discount_Koli. One line of 3 × 1000 with OtherCost 90, Discount 100 and
			// both _Koli columns 0 gives 2990. An invoice without detail lines gets a NULL SUM,
			// which ISNULL turns into 0.
			ExecuteCommand(Command);



			// Placeholder so the ALTER below can run whether or not
			// usp_SaleFactorMasterSelectByGMabnaOperId already exists; its parameterless body is
			// replaced at once.
			Command = @"CREATE PROCEDURE [dbo].[usp_SaleFactorMasterSelectByGMabnaOperId]
AS
SELECT TOP 1 * FROM dbo.SaleFactorMaster";

			ExecuteCommand(Command);
            

            
			// Returns every invoice whose GMabnaOperID equals the argument, zero or many rows. The
			// column set is close to usp_SaleFactorMasterSelect but has no SumTotalPrice,
			// CustomerField or IsNine columns. NationalID, PostCode and EconomNo always come from
			// the invoice's own customer. With ANSI_NULLS on, a NULL argument matches no row.
			Command = @"ALTER PROCEDURE [dbo].[usp_SaleFactorMasterSelectByGMabnaOperId]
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

			ExecuteCommand(Command);



			// Placeholder for usp_SaleFactorUpdateElement, replaced by the ALTER that follows.
			Command = @"CREATE PROCEDURE [dbo].[usp_SaleFactorUpdateElement]
AS
SELECT TOP 1 * FROM dbo.SaleFactorMaster";

			ExecuteCommand(Command);
            
            
            
            
			// usp_SaleFactorUpdateElement recomputes one invoice's detail elements in a fixed
			// order. For CalcKindCode 4, OperativeCode 2 rows get ElementPrice as their percent of
			// Quantity * UnitPrice, rounded down. OperativeCode 1 rows get ElementPercent back
			// from their price to two decimals, or 0 when the base is 0. Each line's Discount then
			// becomes the sum of its kind-4 prices. Kind-3 elements are then priced against
			// Quantity * UnitPrice + OtherCostPrice - Discount, and their sum becomes OtherCost;
			// doing kind 3 first would use a stale Discount.
			Command = @"ALTER PROCEDURE [dbo].[usp_SaleFactorUpdateElement]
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

			// For one line of 2 × 5000, a kind-4 element at 5 percent with OperativeCode 2 becomes
			// FLOOR(5 × 10000 / 100) = 500, and Discount becomes 500. A kind-3 element at 9
			// percent with OperativeCode 2 and OtherCostPrice 0 uses 10000 − 500 = 9500 and
			// becomes 855, stored in OtherCost. A kind-3 element priced at 300 with OperativeCode
			// 1 gets ElementPercent ROUND(30000 / 9500, 2) = 3.16. A line with no kind-4 or kind-3
			// elements gets Discount or OtherCost 0 through ISNULL.
			ExecuteCommand(Command);

            

			// Placeholder for usp_SaleFactorMasterChangeCustomer, replaced by the ALTER that
			// follows.
			Command = @"CREATE PROCEDURE [dbo].[usp_SaleFactorMasterChangeCustomer]
AS
SELECT TOP 1 * FROM dbo.SaleFactorMaster";

			ExecuteCommand(Command);
            
            
            
            
			// usp_SaleFactorMasterChangeCustomer moves an invoice to another customer and removes
			// its accounting document. Both DELETEs read GSanadID from the invoice, so they must
			// run before the UPDATE that sets GSanadID to NULL; tblSanadrad rows go before the
			// tblSanad row. When the invoice has no GSanadID, the comparison with NULL matches
			// nothing and nothing is deleted. The invoice is left with NeedToEdit 1, which
			// usp_SaleFactorMasterUpdate clears on the next save.
			Command = @"ALTER PROCEDURE [dbo].[usp_SaleFactorMasterChangeCustomer]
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

			// After the header, the new @GSubDetailID4 goes to GTafzilID on every tblOrderStock
			// row linked through SalefactorOrderStock. The customer and GSubDetailID4 go to each
			// PreFactorMaster and SaleRequestMaster those order stocks reference. The header
			// UPDATE passes through BadSaleFactorDateForUpdate. If the stored SaleFactorDate fails
			// the date test, the trigger's rollback ends the batch, and the order-stock, prefactor
			// and sale-request updates are never reached.
			ExecuteCommand(Command);
		}
	}
}
