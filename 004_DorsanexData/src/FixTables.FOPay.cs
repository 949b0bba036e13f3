/*
 * Creates the FOPay table and the SQL objects built on it by sending a series of T-SQL batches
 * through ExecuteCommand, reusing the one SqlCommand string for each batch. The batches are the
 * table, two defaults, the VAT and branch columns, View_FOPay, and the delete, insert-update and
 * two select procedures. The view and usp_FOPayInsertUpdate are each created as a stub first and
 * then given their real body with ALTER. At run time usp_FOPayInsertUpdate links each FOPay row to
 * one tblSanad row through GSanadID and rewrites that row's tblSanadrad debit and credit lines
 * from the payment's amounts and accounts.
 */
using Dorsanex.Core;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Builds the foreign purchase payment schema in dependency order: table, defaults, added
        /// columns, view, then procedures. The view and procedures refer to columns added by the
        /// later ALTER statements, so those ALTERs have to run before them.
        /// </summary>
        private void FOPay()
        {
            // PayPrice, TaxPrice and VatPrice are decimal(18,0), so amounts are whole units. The
            // dates are stored as 10-character strings, and the year is read from their first four
            // characters.
            string SqlCommand = @"CREATE TABLE [dbo].[FOPay](
	[GFOPayID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[FOPayMahmolehID] [uniqueidentifier] NOT NULL,
	[GFOPayKalaID] [uniqueidentifier] NOT NULL,
	[GFOCostInfoID] [uniqueidentifier] NOT NULL,
	[PayDate] [nchar](10) NOT NULL,
	[PayPrice] [decimal](18, 0) NOT NULL,
	[CurrencyPrice] [money] NULL,
	[CurrencyRate] [money] NULL,
	[GCurrencyTypeID] [uniqueidentifier] NULL,
	[PardakhtTypeCode] [tinyint] NOT NULL,
	[GBankID] [uniqueidentifier] NULL,
	[GTankhahID] [uniqueidentifier] NULL,
	[GCashID] [uniqueidentifier] NULL,
	[GMoeinID] [uniqueidentifier] NULL,
	[GSubDetailID] [uniqueidentifier] NULL,
	[GSubDetailID5] [uniqueidentifier] NULL,
	[GSubDetailID6] [uniqueidentifier] NULL,
	[GSanadID] [uniqueidentifier] NULL,
	[Descript] [nvarchar](1500) NULL,
	[CreatedBy] [nvarchar](50) NULL,
	[CreatedDate] [nchar](10) NULL,
	[LastUpdatedBy] [nvarchar](50) NULL,
	[LastUpdatedDate] [nchar](10) NULL,
    CONSTRAINT [PK_FOPay] PRIMARY KEY CLUSTERED
(
	[GFOPayID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY] ";
            // GFOPayID is the only key the table declares, and no foreign keys are defined.
            // FOPayMahmolehID, GFOCostInfoID and the other IDs therefore point to their tables by
            // value alone, and a missing target row is not rejected here.
            ExecuteCommand(SqlCommand);

            // NEWID supplies the key when an insert leaves GFOPayID unset.
            SqlCommand = @"ALTER TABLE [dbo].[FOPay] ADD  CONSTRAINT [DF_FOPay_GFOPayID]  DEFAULT (newid()) FOR [GFOPayID] ";
            // usp_FOPayInsertUpdate always passes GFOPayID in its insert, so rows written through
            // it never take this default.
            ExecuteCommand(SqlCommand);
            // Payment type 4 is the default, so a row inserted without a type credits the account
            // given on the row itself.
            SqlCommand = @"ALTER TABLE [dbo].[FOPay] ADD  CONSTRAINT [DF_FOPay_PardakhtTypeCode]  DEFAULT ((4)) FOR [PardakhtTypeCode] ";
            // The default applies only when an insert omits the column. usp_FOPayInsertUpdate
            // always lists PardakhtTypeCode, so a null passed to that procedure is stored as null
            // and is rejected by NOT NULL instead of becoming 4.
            ExecuteCommand(SqlCommand);

            // The new columns are NOT NULL with default 0, so rows already in the table receive 0
            // for the flag and both amounts when the columns are added.
            SqlCommand = @"ALTER TABLE dbo.FOPay ADD
	IsVAT bit NOT NULL CONSTRAINT DF_FOPay_IsVAT DEFAULT 0,
	TaxPrice decimal(18, 0) NOT NULL CONSTRAINT DF_FOPay_TaxPrice DEFAULT 0,
	VatPrice decimal(18, 0) NOT NULL CONSTRAINT DF_FOPay_VatPrice DEFAULT 0";
            // usp_FOPayInsertUpdate inserts @IsVAT, @TaxPrice and @VatPrice explicitly, so these
            // defaults do not fill rows written through it. A null passed for any of the three
            // fails the insert into FOPay.
            ExecuteCommand(SqlCommand);

            // GBranchId stays nullable, so rows created before this column existed remain valid.
            SqlCommand = @"ALTER TABLE dbo.FOPay ADD GBranchId [uniqueidentifier] NULL";
            // View_FOPay left-joins Branches on this column. When a VAT sub-detail kind code is 3,
            // the insert procedure reads the branch's GSubDetailID through it, so a null branch
            // leaves that sub-detail null.
            ExecuteCommand(SqlCommand);

            // A one-line placeholder is created first, so the full definition below can always be
            // applied with ALTER VIEW.
            SqlCommand = @"CREATE VIEW [dbo].[View_FOPay] AS SELECT  1 AS ID ";
            // The stub's single ID column is discarded when the ALTER VIEW below replaces the
            // whole definition.
            ExecuteCommand(SqlCommand);

            // The inner joins to FOCostInfo, tblSanad and FOPayMahmoleh mean a payment appears
            // only when its cost, voucher and shipment rows all exist. Every other lookup is a
            // left join and may come back null.
            SqlCommand = @"ALTER VIEW [dbo].[View_FOPay]
AS
SELECT dbo.FOPay.GFOPayID, dbo.FOPay.FOPayMahmolehID, dbo.FOPay.GFOPayKalaID, dbo.FOPay.GFOCostInfoID, dbo.FOPay.PayDate, dbo.FOPay.PayPrice, IsVAT, TaxPrice, VatPrice,
	dbo.FOPay.CurrencyPrice, dbo.FOPay.CurrencyRate, dbo.FOPay.GCurrencyTypeID, dbo.FOPay.PardakhtTypeCode, dbo.FOPay.GBankID, dbo.FOPay.GTankhahID, FOPay.GBranchId,
	dbo.FOPay.GCashID, dbo.FOPay.GMoeinID, dbo.FOPay.GSubDetailID, dbo.FOPay.GSubDetailID5, dbo.FOPay.GSubDetailID6, dbo.FOPay.GSanadID, dbo.FOPay.Descript, BranchCode,
	dbo.FOPay.CreatedBy, dbo.FOPay.CreatedDate, dbo.FOPay.LastUpdatedBy, dbo.FOPay.LastUpdatedDate, dbo.FOCostInfo.FOCostCode, dbo.FOCostInfo.FOCostName, BranchName,
	dbo.tblCoding.AccCode AS MoeinCode, dbo.tblCoding.AccName AS MoeinName, tblSubDetailGroup_1.SubDetailName, tblSubDetailGroup_2.SubDetailName AS SubDetailName5,
    dbo.tblSubDetailGroup.SubDetailName AS SubDetailName6, Sd.SanadNo, dbo.tblAccountNo.AccountName AS BankName, dbo.Cash.CashName, dbo.TanKhah.TankhahName, Mh.GKalaOrderID,
	dbo.FOCostInfo.FOCostKindCode, dbo.FOPayKala.GKalaID, dbo.FOCostInfo.OnKala, dbo.FOCostInfo.OnMahmoleh, Sd.CreatedBy AS GCreatedBy, Sd.LastUpdatedBy AS GLastUpdatedBy,
	CT.CurrencyTypeName
FROM  dbo.FOPay INNER JOIN
    dbo.FOCostInfo ON dbo.FOPay.GFOCostInfoID = dbo.FOCostInfo.GFOCostInfoID INNER JOIN
    dbo.tblSanad AS Sd ON dbo.FOPay.GSanadID = Sd.GSanadID INNER JOIN
    dbo.FOPayMahmoleh AS Mh ON dbo.FOPay.FOPayMahmolehID = Mh.FOPayMahmolehID LEFT OUTER JOIN
    dbo.CurrencyType AS CT ON dbo.FOPay.GCurrencyTypeID = CT.GCurrencyTypeID LEFT OUTER JOIN
    dbo.FOPayKala ON dbo.FOPay.GFOPayKalaID = dbo.FOPayKala.GFOPayKalaID LEFT OUTER JOIN
    dbo.TanKhah ON dbo.FOPay.GTankhahID = dbo.TanKhah.GTankhahID LEFT OUTER JOIN
    dbo.Cash ON dbo.FOPay.GCashID = dbo.Cash.GCashID LEFT OUTER JOIN
    dbo.tblAccountNo ON dbo.FOPay.GBankID = dbo.tblAccountNo.GAccountId LEFT OUTER JOIN
    dbo.tblSubDetailGroup ON dbo.FOPay.GSubDetailID6 = dbo.tblSubDetailGroup.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS tblSubDetailGroup_2 ON dbo.FOPay.GSubDetailID5 = tblSubDetailGroup_2.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS tblSubDetailGroup_1 ON dbo.FOPay.GSubDetailID = tblSubDetailGroup_1.GSubDetailID LEFT OUTER JOIN
    dbo.tblCoding ON dbo.FOPay.GMoeinID = dbo.tblCoding.GAccID LEFT OUTER JOIN
    dbo.Branches ON dbo.FOPay.GBranchId = dbo.Branches.GBranchId";
            // tblSubDetailGroup is joined three times under separate aliases, so GSubDetailID,
            // GSubDetailID5 and GSubDetailID6 each get their own name column. GCreatedBy and
            // GLastUpdatedBy come from the tblSanad row, not from FOPay. BranchCode and BranchName
            // are null when GBranchId is null or matches no branch.
            ExecuteCommand(SqlCommand);

            // Removes only the payment row. Its voucher and voucher lines in tblSanad and
            // tblSanadrad are left in place.
            SqlCommand = @"CREATE PROCEDURE [dbo].[usp_FOPayDelete] (
	@GFOPayID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM [FOPay] WHERE [GFOPayID] = @GFOPayID";
            // SET NOCOUNT ON suppresses the row-count message. A key that matches no row deletes
            // nothing and raises no error.
            ExecuteCommand(SqlCommand);

            // This placeholder lets the real body be set by ALTER PROCEDURE, in the same way as
            // the view.
            SqlCommand = @"CREATE PROCEDURE [dbo].[usp_FOPayInsertUpdate] AS SELECT 1 AS ID ";
            // The stub takes no parameters, so any call made with arguments before the ALTER below
            // runs fails.
            ExecuteCommand(SqlCommand);

            // Each call rewrites rather than appends. A null or empty @GFOPayID or @GSanadID gets
            // a NEWID, then the FOPay row and every tblSanadrad line for that GSanadID are deleted
            // and inserted again, so two calls with the same keys leave one payment row and one
            // set of lines. @GKalaOrderID is read from FOPayMahmoleh and stays null when no row
            // matches, which leaves order- and supplier-based sub-details null. If the tblSanad
            // row exists, only its date, description and last-update fields change. Otherwise a
            // new numbered row is inserted and its ID is returned as an extra result set before
            // the final GFOPayID one.
            SqlCommand = @"ALTER PROCEDURE [dbo].[usp_FOPayInsertUpdate]
(
	@GFOPayID uniqueidentifier,
	@GFOCostInfoID uniqueidentifier,
	@FOPayMahmolehID uniqueidentifier,
    @GFOPayKalaID uniqueidentifier,
	@PayDate nchar(10),
	@PayPrice decimal(18, 0),
	@CurrencyPrice money,
	@CurrencyRate money,
	@GCurrencyTypeID uniqueidentifier,
	@PardakhtTypeCode tinyint,
    @GBankID uniqueidentifier,
    @GTankhahID uniqueidentifier,
    @GCashID uniqueidentifier,
    @GMoeinID uniqueidentifier,
    @GSubDetailID uniqueidentifier,
    @GSubDetailID5 uniqueidentifier,
    @GSubDetailID6 uniqueidentifier,
    @GSanadID uniqueidentifier,
    @Descript nvarchar(1500),
    @SanadDescript nvarchar(1500),
    @CreatedBy nvarchar(50),
    @CreatedDate nchar(10),
    @LastUpdatedBy nvarchar(50),
    @LastUpdatedDate nchar(10),
    @GCreatedBy uniqueidentifier,
    @GLastUpdatedBy uniqueidentifier,
    @GBranchId uniqueidentifier,
    @IsVAT bit,
	@TaxPrice decimal(18, 0),
	@VatPrice decimal(18, 0)
)
AS
SET NOCOUNT ON
BEGIN
	DECLARE @GKalaOrderID uniqueidentifier
	DECLARE @EmptyGuid uniqueidentifier = '00000000-0000-0000-0000-000000000000'
	if (@GFOPayID = @EmptyGuid Or @GFOPayID is null)
		SET @GFOPayID = NEWID()
	Delete From [dbo].[FOPay] Where GFOPayID = @GFOPayID
	IF (@GSanadID = @EmptyGuid Or @GSanadID is null)
		Set @GSanadID = NEWID()
	DELETE FROM tblSanadrad WHERE GSanadID = @GSanadID
	Set @GKalaOrderID = (Select Top 1 GKalaOrderID From FOPayMahmoleh Where FOPayMahmolehID = @FOPayMahmolehID)
	Declare @FinancialYear int = Cast(Substring(@PayDate,1,4) AS int);
	INSERT INTO [dbo].[FOPay]
		([GFOPayID]
		,[FOPayMahmolehID]
		,[GFOPayKalaID]
		,[GFOCostInfoID]
		,[PayDate]
		,[PayPrice]
		,[CurrencyPrice]
		,[CurrencyRate]
		,[GCurrencyTypeID]
		,[PardakhtTypeCode]
		,[GBankID]
		,[GTankhahID]
		,[GCashID]
		,[GMoeinID]
		,[GSubDetailID]
		,[GSubDetailID5]
		,[GSubDetailID6]
		,[GSanadID]
		,[Descript]
		,[CreatedBy]
		,[CreatedDate]
		,[LastUpdatedBy]
		,[LastUpdatedDate]
		,[GBranchId]
		,[IsVAT]
		,[TaxPrice]
		,[VatPrice]
	)
	VALUES (
		@GFOPayID
		,@FOPayMahmolehID
		,@GFOPayKalaID
		,@GFOCostInfoID
		,@PayDate
		,@PayPrice
		,@CurrencyPrice
		,@CurrencyRate
		,@GCurrencyTypeID
		,@PardakhtTypeCode
		,@GBankID
		,@GTankhahID
		,@GCashID
		,@GMoeinID
		,@GSubDetailID
		,@GSubDetailID5
		,@GSubDetailID6
		,@GSanadID
		,@Descript
		,@CreatedBy
		,@CreatedDate
		,@LastUpdatedBy
		,@LastUpdatedDate
		,@GBranchId
		,@IsVAT
		,@TaxPrice
		,@VatPrice
	)
	IF EXISTS(SELECT TOP 1 1 FROM tblSanad WHERE GSanadID = @GSanadID)
		UPDATE tblSanad SET SanadDate = @PayDate, SanadDesc = @Descript + @SanadDescript, LastUpdatedBy = @GLastUpdatedBy, LastUpdatedDate = @LastUpdatedDate WHERE GSanadID = @GSanadID
	ELSE
	BEGIN
		DECLARE @SanadNo_i int, @SanadMosalsal int, @SanadNo nvarchar(10)
		BEGIN TRAN
		SELECT @SanadNo_i = ISNULL(MAX(CAST(SanadNo AS INT)), 0) FROM tblSanad WITH (UPDLOCK, HOLDLOCK) WHERE FinancialYear = @FinancialYear
		SELECT @SanadMosalsal = ISNULL(MAX(SanadMosalsal), 0) + 1 FROM tblSanad WITH (UPDLOCK, HOLDLOCK) WHERE FinancialYear = @FinancialYear
		SET @SanadNo = CAST(@SanadNo_i + 1 AS CHAR(6))
		SET @SanadNo = SUBSTRING('000000' + LTRIM(RTRIM(@SanadNo)),LEN(LTRIM(RTRIM(@SanadNo))) + 1,6)
		INSERT INTO tblSanad(GSanadID, SanadMosalsal, SanadNo, SanadDate, SanadDesc, OperKind, GOperID, OperID, [Status], CreatedBy, CreatedDate, FinancialYear)
			VALUES (@GSanadID, @SanadMosalsal, @SanadNo, @PayDate, @Descript + @SanadDescript, 112, @GFOPayID, 0, 0, @GCreatedBy, @CreatedDate, @FinancialYear)
		COMMIT TRAN
		SELECT @GSanadID AS ID
	END
	Declare @GDebitAccID uniqueidentifier, @GDebitSubDetailID uniqueidentifier,
			@GDebitSubDetailID5 uniqueidentifier, @GDebitSubDetailID6 uniqueidentifier,
			@SubDetailKindCode int, @SubDetailKindCode5 int, @SubDetailKindCode6 int
	Declare @GTaxDebitAccID uniqueidentifier, @GTaxDebitSubDetailID uniqueidentifier,
			@GTaxDebitSubDetailID5 uniqueidentifier, @GTaxDebitSubDetailID6 uniqueidentifier,
			@TaxSubDetailKindCode int, @TaxSubDetailKindCode5 int, @TaxSubDetailKindCode6 int
	Declare @GAvzDebitAccID uniqueidentifier, @GAvzDebitSubDetailID uniqueidentifier,
			@GAvzDebitSubDetailID5 uniqueidentifier, @GAvzDebitSubDetailID6 uniqueidentifier,
			@AvzSubDetailKindCode int, @AvzSubDetailKindCode5 int, @AvzSubDetailKindCode6 int
	Declare @GCreditAccID uniqueidentifier, @GCreditSubDetailID uniqueidentifier,
			@GCreditSubDetailID5 uniqueidentifier, @GCreditSubDetailID6 uniqueidentifier
	IF @IsVAT = 1
	BEGIN
		SELECT @GTaxDebitAccID = GFoVATAccID, @TaxSubDetailKindCode = FoVATSubDetail4, @TaxSubDetailKindCode5 = FoVATSubDetail5, @TaxSubDetailKindCode6 = FoVATSubDetail6,
			@GAvzDebitAccID = GFoAvarezAccID, @AvzSubDetailKindCode = FoAvarezSubDetail4, @AvzSubDetailKindCode5 = FoAvarezSubDetail5, @AvzSubDetailKindCode6 = FoAvarezSubDetail6
		FROM tblGlobalValue
		WHERE FinancialYear = @FinancialYear OR AccYear = @FinancialYear
			-- حساب تفصیلی بدهکار-مالیات ارزش افزوده
		if (@TaxSubDetailKindCode = 1)			-- تفصیلی خاص
				SELECT @GTaxDebitSubDetailID = GFoVATSubDetailId4 From tblGlobalValue Where FinancialYear = @FinancialYear OR AccYear = @FinancialYear
		else if (@TaxSubDetailKindCode = 2)	-- تأمین کننده
			SELECT @GTaxDebitSubDetailID = Proferma.GSubDetailID From Proferma INNER JOIN FOKalaOrder ON Proferma.GProfermaID = FOKalaOrder.GProfermaID WHERE GKalaOrderID = @GKalaOrderID
		else if (@TaxSubDetailKindCode = 3)	-- شعبه
			SELECT @GTaxDebitSubDetailID = GSubDetailID From Branches WHERE GBranchId = @GBranchId
		if (@TaxSubDetailKindCode5 = 1)		-- تفصیلی خاص
				Select @GTaxDebitSubDetailID5 = GFoVATSubDetailId5 From tblGlobalValue Where FinancialYear = @FinancialYear OR AccYear = @FinancialYear
		else if (@TaxSubDetailKindCode5 = 2)	-- تأمین کننده
			Select @GTaxDebitSubDetailID5 = Proferma.GSubDetailID From Proferma INNER JOIN FOKalaOrder ON Proferma.GProfermaID = FOKalaOrder.GProfermaID WHERE GKalaOrderID = @GKalaOrderID
		else if (@TaxSubDetailKindCode5 = 3)	-- شعبه
			Select @GTaxDebitSubDetailID5 = GSubDetailID From Branches WHERE GBranchId = @GBranchId
		if (@TaxSubDetailKindCode6 = 1)		-- تفصیلی خاص
				Select @GTaxDebitSubDetailID6 = GFoVATSubDetailId6 From tblGlobalValue Where FinancialYear = @FinancialYear OR AccYear = @FinancialYear
		else if (@TaxSubDetailKindCode6 = 2)	-- تفصیلی سفارش
			Select @GTaxDebitSubDetailID6 = Proferma.GSubDetailID From Proferma INNER JOIN FOKalaOrder ON Proferma.GProfermaID = FOKalaOrder.GProfermaID WHERE GKalaOrderID = @GKalaOrderID
		else if (@TaxSubDetailKindCode6 = 3)	-- شعبه
			Select @GTaxDebitSubDetailID6 = GSubDetailID From Branches WHERE GBranchId = @GBranchId
			-- حساب تفصیلی بدهکار-عوارض ارزش افزوده
		if (@AvzSubDetailKindCode = 1)			-- تفصیلی خاص
				SELECT @GAvzDebitSubDetailID = GFoAvarezSubDetailId4 From tblGlobalValue Where FinancialYear = @FinancialYear OR AccYear = @FinancialYear
		else if (@AvzSubDetailKindCode = 2)	-- تأمین کننده
			SELECT @GAvzDebitSubDetailID = Proferma.GSubDetailID From Proferma INNER JOIN FOKalaOrder ON Proferma.GProfermaID = FOKalaOrder.GProfermaID WHERE GKalaOrderID = @GKalaOrderID
		else if (@AvzSubDetailKindCode = 3)	-- شعبه
			SELECT @GAvzDebitSubDetailID = GSubDetailID From Branches WHERE GBranchId = @GBranchId
		if (@AvzSubDetailKindCode5 = 1)		-- تفصیلی خاص
				Select @GAvzDebitSubDetailID5 = GFoAvarezSubDetailId5 From tblGlobalValue Where FinancialYear = @FinancialYear OR AccYear = @FinancialYear
		else if (@AvzSubDetailKindCode5 = 2)	-- تأمین کننده
			Select @GAvzDebitSubDetailID5 = Proferma.GSubDetailID From Proferma INNER JOIN FOKalaOrder ON Proferma.GProfermaID = FOKalaOrder.GProfermaID WHERE GKalaOrderID = @GKalaOrderID
		else if (@AvzSubDetailKindCode5 = 3)	-- شعبه
			Select @GAvzDebitSubDetailID5 = GSubDetailID From Branches WHERE GBranchId = @GBranchId
		if (@AvzSubDetailKindCode6 = 1)		-- تفصیلی خاص
				Select @GAvzDebitSubDetailID6 = GFoAvarezSubDetailId6 From tblGlobalValue Where FinancialYear = @FinancialYear OR AccYear = @FinancialYear
		else if (@AvzSubDetailKindCode6 = 2)	-- تفصیلی سفارش
			Select @GAvzDebitSubDetailID6 = Proferma.GSubDetailID From Proferma INNER JOIN FOKalaOrder ON Proferma.GProfermaID = FOKalaOrder.GProfermaID WHERE GKalaOrderID = @GKalaOrderID
		else if (@AvzSubDetailKindCode6 = 3)	-- شعبه
			Select @GAvzDebitSubDetailID6 = GSubDetailID From Branches WHERE GBranchId = @GBranchId
	END
	SELECT @GDebitAccID = GAccID, @SubDetailKindCode = SubDetailKindCode, @SubDetailKindCode5 = SubDetailKindCode5, @SubDetailKindCode6 = SubDetailKindCode6
	FROM FOCostInfo
	WHERE GFOCostInfoID = @GFOCostInfoID
	-- حساب تفصیلی بدهکار
	if (@SubDetailKindCode = 1)			-- تفصیلی خاص
			Select @GDebitSubDetailID = GSubDetailID From FOCostInfo Where GFOCostInfoID = @GFOCostInfoID
	else if (@SubDetailKindCode = 2)	-- تفصیلی سفارش
		Select @GDebitSubDetailID = GSubDetailID From FOKalaOrder Where GKalaOrderID = @GKalaOrderID
	else if (@SubDetailKindCode = 3)	-- تأمین کننده
		Select @GDebitSubDetailID = Proferma.GSubDetailID From Proferma INNER JOIN FOKalaOrder ON Proferma.GProfermaID = FOKalaOrder.GProfermaID WHERE GKalaOrderID = @GKalaOrderID
	if (@SubDetailKindCode5 = 1)		-- تفصیلی خاص
			Select @GDebitSubDetailID5 = GSubDetailID5 From FOCostInfo Where GFOCostInfoID = @GFOCostInfoID
	else if (@SubDetailKindCode5 = 2)	-- تفصیلی سفارش
		Select @GDebitSubDetailID5 = GSubDetailID From FOKalaOrder Where GKalaOrderID = @GKalaOrderID
	else if (@SubDetailKindCode5 = 3)	-- تأمین کننده
		Select @GDebitSubDetailID5 = Proferma.GSubDetailID From Proferma INNER JOIN FOKalaOrder ON Proferma.GProfermaID = FOKalaOrder.GProfermaID WHERE GKalaOrderID = @GKalaOrderID
	if (@SubDetailKindCode6 = 1)		-- تفصیلی خاص
			Select @GDebitSubDetailID6 = GSubDetailID6 From FOCostInfo Where GFOCostInfoID = @GFOCostInfoID
	else if (@SubDetailKindCode6 = 2)	-- تفصیلی سفارش
		Select @GDebitSubDetailID6 = GSubDetailID From FOKalaOrder Where GKalaOrderID = @GKalaOrderID
	else if (@SubDetailKindCode6 = 3)	-- تأمین کننده
		Select @GDebitSubDetailID6 = Proferma.GSubDetailID From Proferma INNER JOIN FOKalaOrder ON Proferma.GProfermaID = FOKalaOrder.GProfermaID WHERE GKalaOrderID = @GKalaOrderID
	 -- حساب تفصیلی بستانکار
	if (@PardakhtTypeCode = 1) --بانک
		Select @GCreditAccID = GBankID , @GCreditSubDetailID = GBankSubDetailID4 ,
				@GCreditSubDetailID5 = GBankSubDetailID5 , @GCreditSubDetailID6 = GBankSubDetailID6
		From tblAccountNo Where GAccountId = @GBankID
	if (@PardakhtTypeCode = 2) --تنخواه
		Select @GCreditAccID = GAccID , @GCreditSubDetailID = GTafzilID ,
				@GCreditSubDetailID5 = GTafzilID5 , @GCreditSubDetailID6 = GTafzilID6
		From TanKhah Where GTankhahID = @GTankhahID
	if (@PardakhtTypeCode = 3) -- صندوق
		Select @GCreditAccID = GAccID , @GCreditSubDetailID = GTafzilID ,
				@GCreditSubDetailID5 = GTafzilID5 , @GCreditSubDetailID6 = GTafzilID6
		From Cash Where GCashID = @GCashID
	if (@PardakhtTypeCode = 4) --حساب خاص
		Select @GCreditAccID = @GMoeinID , @GCreditSubDetailID = @GSubDetailID ,
				@GCreditSubDetailID5 = @GSubDetailID5 , @GCreditSubDetailID6 = @GSubDetailID6
	IF @IsVAT = 1
	BEGIN
		INSERT INTO tblSanadrad ([GSanadID], [GAccID], [Debit], [Credit], [AccKind], [SerialId],
								[Description], [GSubDetailID], [GSubDetailID5], [GSubDetailID6],
								[GCurrencyTypeID], [CurrencyPrice], [CurrencyRate])
		SELECT @GSanadID, @GTaxDebitAccID, @TaxPrice, 0, '', 0, @Descript + @SanadDescript,
					@GTaxDebitSubDetailID, @GTaxDebitSubDetailID5, @GTaxDebitSubDetailID6, @GCurrencyTypeID, CASE @CurrencyRate WHEN 0 THEN 0 ELSE @TaxPrice / @CurrencyRate END, @CurrencyRate
		WHERE @TaxPrice > 0
		UNION ALL
		SELECT @GSanadID, @GAvzDebitAccID, @VatPrice, 0, '', 0, @Descript + @SanadDescript,
					@GAvzDebitSubDetailID, @GAvzDebitSubDetailID5, @GAvzDebitSubDetailID6, @GCurrencyTypeID, CASE @CurrencyRate WHEN 0 THEN 0 ELSE @VatPrice / @CurrencyRate END, @CurrencyRate
		WHERE @VatPrice > 0
		UNION ALL
		SELECT @GSanadID, @GDebitAccID, @PayPrice, 0, '', 0, @Descript + @SanadDescript,
					@GDebitSubDetailID, @GDebitSubDetailID5, @GDebitSubDetailID6, @GCurrencyTypeID, @CurrencyPrice, @CurrencyRate
		WHERE @PayPrice > 0
	END
	ELSE
	BEGIN
		INSERT INTO tblSanadrad ([GSanadID], [GAccID], [Debit], [Credit], [AccKind], [SerialId],
								[Description], [GSubDetailID], [GSubDetailID5], [GSubDetailID6],
								[GCurrencyTypeID], [CurrencyPrice], [CurrencyRate])
		VALUES (@GSanadID, @GDebitAccID, @PayPrice + ISNULL(@TaxPrice, 0) + ISNULL(@VatPrice, 0), 0, '', 0, @Descript + @SanadDescript,
					@GDebitSubDetailID, @GDebitSubDetailID5, @GDebitSubDetailID6, @GCurrencyTypeID, @CurrencyPrice, @CurrencyRate);
	END
	INSERT INTO tblSanadrad ([GSanadID], [GAccID], [Debit], [Credit], [AccKind], [SerialId],
							[Description], [GSubDetailID], [GSubDetailID5], [GSubDetailID6],
							[GCurrencyTypeID], [CurrencyPrice], [CurrencyRate])
	VALUES (@GSanadID, @GCreditAccID, 0, @PayPrice + ISNULL(@TaxPrice, 0) + ISNULL(@VatPrice, 0), '', 0, @Descript + @SanadDescript,
				@GCreditSubDetailID, @GCreditSubDetailID5, @GCreditSubDetailID6, @GCurrencyTypeID, @CurrencyPrice, @CurrencyRate)
	SELECT @GFOPayID AS GFOPayID
END";
            // A new tblSanad row takes SanadMosalsal and SanadNo from the maxima for its
            // FinancialYear. Both are read under UPDLOCK and HOLDLOCK inside the transaction, so a
            // concurrent call for that year waits for the commit. For example, a maximum SanadNo
            // of 41 becomes '42', padded to '000042', and a year with no rows starts at 1 and
            // '000001'. The debit account comes from FOCostInfo. The credit account comes from
            // tblAccountNo, TanKhah or Cash for PardakhtTypeCode 1 to 3, or from the row's own
            // GMoeinID for 4. With IsVAT set, PayPrice 1000, TaxPrice 90 and VatPrice 0 give
            // debits of 90 and 1000 and one credit of 1090.
            ExecuteCommand(SqlCommand);

            // Returns one payment by key with a fixed column list.
            SqlCommand = @"CREATE PROCEDURE [dbo].[usp_FOPaySelect]
(
	@GFOPayID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT
	[GFOPayID],
	[GFOCostInfoID],
	[PayDate],
	[PayPrice],
	[CurrencyPrice],
	[CurrencyRate],
	[GCurrencyTypeID],
	[PardakhtTypeCode],
	[GMoeinID],
	[GSubDetailID],
	[GSubDetailID5],
	[GSubDetailID6],
	[GSanadID],
	[Descript]
FROM
	[FOPay]
WHERE
	[GFOPayID] = @GFOPayID";
            // Fourteen of FOPay's columns are returned. The FOPayMahmoleh, goods, bank, cash,
            // petty-cash, branch, VAT and audit columns are left out and are available through
            // View_FOPay. A key with no matching row gives an empty result set.
            ExecuteCommand(SqlCommand);

            // Returns every payment row with the same column list as the single-row select.
            SqlCommand = @"CREATE PROCEDURE [dbo].[usp_FOPaySelectAll] AS
SET NOCOUNT ON
SELECT
	[GFOPayID],
	[GFOCostInfoID],
	[PayDate],
	[PayPrice],
	[CurrencyPrice],
	[CurrencyRate],
	[GCurrencyTypeID],
	[PardakhtTypeCode],
	[GMoeinID],
	[GSubDetailID],
	[GSubDetailID5],
	[GSubDetailID6],
	[GSanadID],
	[Descript]
FROM
	[FOPay]";
            // There is no WHERE or ORDER BY, so every row is returned in no guaranteed order,
            // unfiltered by branch or financial year.
            ExecuteCommand(SqlCommand);
        }
    }
}
