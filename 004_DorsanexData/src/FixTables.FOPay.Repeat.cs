/*
 * Creates the payment table for foreign-order costs, its reporting view and the procedures that
 * delete, read and save payments, by sending one SQL statement after another through
 * ExecuteCommand. The table is built first and then widened by later ALTERs. The view and the save
 * procedure read the tax, levy and branch columns those ALTERs add, so they must come after them.
 * The save procedure does the main work: it replaces the payment row, creates or updates its
 * voucher header, and rebuilds the voucher's debit and credit lines from cost, tax and
 * payment-source settings. The only thing the statements share is the cmd variable, which each one
 * overwrites.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs every statement in a fixed order with no checks between them, so each step assumes
        /// the earlier ones succeeded. The ALTERs need the table, the view needs the added columns,
        /// and each ALTER VIEW or ALTER PROCEDURE needs the placeholder created just before it. The
        /// method takes no input and returns nothing. Whether later statements still run after one
        /// fails depends on ExecuteCommand.
        /// </summary>
        void FOPay()
        {
            // Dates and audit dates are stored as nchar(10) text, and the save procedure reads the
            // first four characters of PayDate as the financial year. PayPrice is decimal(18, 0),
            // so it holds no fractional part, while CurrencyPrice and CurrencyRate are money.
            // PardakhtTypeCode decides which of GBankID, GTankhahID, GCashID or the GMoeinID and
            // subdetail set the save procedure reads for the credit side. GSanadID links the
            // payment to its voucher in tblSanad.
            string cmd = "CREATE TABLE [dbo].[FOPay](\r\n" +
            "	[GFOPayID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
            "	[FOPayMahmolehID] [uniqueidentifier] NOT NULL,\r\n" +
            "	[GFOPayKalaID] [uniqueidentifier] NOT NULL,\r\n" +
            "	[GFOCostInfoID] [uniqueidentifier] NOT NULL,\r\n" +
            "	[PayDate] [nchar](10) NOT NULL,\r\n" +
            "	[PayPrice] [decimal](18, 0) NOT NULL,\r\n" +
            "	[CurrencyPrice] [money] NULL,\r\n" +
            "	[CurrencyRate] [money] NULL,\r\n" +
            "	[GCurrencyTypeID] [uniqueidentifier] NULL,\r\n" +
            "	[PardakhtTypeCode] [tinyint] NOT NULL,\r\n" +
            "	[GBankID] [uniqueidentifier] NULL,\r\n" +
            "	[GTankhahID] [uniqueidentifier] NULL,\r\n" +
            "	[GCashID] [uniqueidentifier] NULL,\r\n" +
            "	[GMoeinID] [uniqueidentifier] NULL,\r\n" +
            "	[GSubDetailID] [uniqueidentifier] NULL,\r\n" +
            "	[GSubDetailID5] [uniqueidentifier] NULL,\r\n" +
            "	[GSubDetailID6] [uniqueidentifier] NULL,\r\n" +
            "	[GSanadID] [uniqueidentifier] NULL,\r\n" +
            "	[Descript] [nvarchar](1500) NULL,\r\n" +
            "	[CreatedBy] [nvarchar](50) NULL,\r\n" +
            "	[CreatedDate] [nchar](10) NULL,\r\n" +
            "	[LastUpdatedBy] [nvarchar](50) NULL,\r\n" +
            "	[LastUpdatedDate] [nchar](10) NULL,\r\n" +
            "    CONSTRAINT [PK_FOPay] PRIMARY KEY CLUSTERED\r\n" +
            "(\r\n" +
            "	[GFOPayID] ASC\r\n" +
            ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
            ") ON [PRIMARY] ";
            // Must run before every ALTER below, since they all change this table.
            ExecuteCommand(cmd);
            // The newid() default gives a key to any insert that omits GFOPayID. The save
            // procedure always supplies its own key, and generates one when the caller passes an
            // empty or null Guid.
            cmd = "ALTER TABLE [dbo].[FOPay] ADD  CONSTRAINT [DF_FOPay_GFOPayID]  DEFAULT (newid()) FOR [GFOPayID] ";
            ExecuteCommand(cmd);
            // Rows that do not set a payment type get 4. For type 4 the save procedure credits the
            // account and subdetails stored on the row itself: GMoeinID, GSubDetailID,
            // GSubDetailID5 and GSubDetailID6.
            cmd = "ALTER TABLE [dbo].[FOPay] ADD  CONSTRAINT [DF_FOPay_PardakhtTypeCode]  DEFAULT ((4)) FOR [PardakhtTypeCode] ";
            ExecuteCommand(cmd);
            // Adds the tax flag and the tax and levy amounts as NOT NULL columns with default 0.
            // SQL Server writes that default into rows that already exist, so older payments read
            // as untaxed with zero amounts. The view and the save procedure both name these
            // columns.
            cmd = "ALTER TABLE dbo.FOPay ADD\r\n" +
            "	IsVAT bit NOT NULL CONSTRAINT DF_FOPay_IsVAT DEFAULT 0,\r\n" +
            "	TaxPrice decimal(18, 0) NOT NULL CONSTRAINT DF_FOPay_TaxPrice DEFAULT 0,\r\n" +
            "	VatPrice decimal(18, 0) NOT NULL CONSTRAINT DF_FOPay_VatPrice DEFAULT 0";
            ExecuteCommand(cmd);
            // The branch link is nullable. For a payment without a branch, the view's outer join
            // returns null branch fields, and tax or levy subdetail kind 3 finds no Branches row
            // and leaves that subdetail null.
            cmd = "ALTER TABLE dbo.FOPay ADD GBranchId [uniqueidentifier] NULL";
            ExecuteCommand(cmd);
            // A one-column placeholder view is created first so the ALTER VIEW that follows always
            // has an object to change. Only the ALTER holds the real select list.
            cmd = "CREATE VIEW [dbo].[View_FOPay] AS SELECT  1 AS ID ";
            ExecuteCommand(cmd);
            // The inner joins to FOCostInfo, to the voucher in tblSanad and to FOPayMahmoleh list
            // a payment only when all three matches exist, so a payment whose GSanadID has no
            // voucher row is absent. All other lookups are outer joins, so a null or unmatched key
            // gives null display columns instead of dropping the row: currency, FOPayKala,
            // TanKhah, Cash, bank account, the three subdetails, tblCoding and Branches.
            // GCreatedBy and GLastUpdatedBy come from the voucher, not from the payment row.
            cmd = "ALTER VIEW [dbo].[View_FOPay]\r\n" +
            "AS\r\n" +
            "SELECT dbo.FOPay.GFOPayID, dbo.FOPay.FOPayMahmolehID, dbo.FOPay.GFOPayKalaID, dbo.FOPay.GFOCostInfoID, dbo.FOPay.PayDate, dbo.FOPay.PayPrice, IsVAT, TaxPrice, VatPrice,\r\n" +
            "	dbo.FOPay.CurrencyPrice, dbo.FOPay.CurrencyRate, dbo.FOPay.GCurrencyTypeID, dbo.FOPay.PardakhtTypeCode, dbo.FOPay.GBankID, dbo.FOPay.GTankhahID, FOPay.GBranchId,\r\n" +
            "	dbo.FOPay.GCashID, dbo.FOPay.GMoeinID, dbo.FOPay.GSubDetailID, dbo.FOPay.GSubDetailID5, dbo.FOPay.GSubDetailID6, dbo.FOPay.GSanadID, dbo.FOPay.Descript, BranchCode,\r\n" +
            "	dbo.FOPay.CreatedBy, dbo.FOPay.CreatedDate, dbo.FOPay.LastUpdatedBy, dbo.FOPay.LastUpdatedDate, dbo.FOCostInfo.FOCostCode, dbo.FOCostInfo.FOCostName, BranchName,\r\n" +
            "	dbo.tblCoding.AccCode AS MoeinCode, dbo.tblCoding.AccName AS MoeinName, tblSubDetailGroup_1.SubDetailName, tblSubDetailGroup_2.SubDetailName AS SubDetailName5,\r\n" +
            "    dbo.tblSubDetailGroup.SubDetailName AS SubDetailName6, Sd.SanadNo, dbo.tblAccountNo.AccountName AS BankName, dbo.Cash.CashName, dbo.TanKhah.TankhahName, Mh.GKalaOrderID,\r\n" +
            "	dbo.FOCostInfo.FOCostKindCode, dbo.FOPayKala.GKalaID, dbo.FOCostInfo.OnKala, dbo.FOCostInfo.OnMahmoleh, Sd.CreatedBy AS GCreatedBy, Sd.LastUpdatedBy AS GLastUpdatedBy,\r\n" +
            "	CT.CurrencyTypeName\r\n" +
            "FROM  dbo.FOPay INNER JOIN\r\n" +
            "    dbo.FOCostInfo ON dbo.FOPay.GFOCostInfoID = dbo.FOCostInfo.GFOCostInfoID INNER JOIN\r\n" +
            "    dbo.tblSanad AS Sd ON dbo.FOPay.GSanadID = Sd.GSanadID INNER JOIN\r\n" +
            "    dbo.FOPayMahmoleh AS Mh ON dbo.FOPay.FOPayMahmolehID = Mh.FOPayMahmolehID LEFT OUTER JOIN\r\n" +
            "    dbo.CurrencyType AS CT ON dbo.FOPay.GCurrencyTypeID = CT.GCurrencyTypeID LEFT OUTER JOIN\r\n" +
            "    dbo.FOPayKala ON dbo.FOPay.GFOPayKalaID = dbo.FOPayKala.GFOPayKalaID LEFT OUTER JOIN\r\n" +
            "    dbo.TanKhah ON dbo.FOPay.GTankhahID = dbo.TanKhah.GTankhahID LEFT OUTER JOIN\r\n" +
            "    dbo.Cash ON dbo.FOPay.GCashID = dbo.Cash.GCashID LEFT OUTER JOIN\r\n" +
            "    dbo.tblAccountNo ON dbo.FOPay.GBankID = dbo.tblAccountNo.GAccountId LEFT OUTER JOIN\r\n" +
            "    dbo.tblSubDetailGroup ON dbo.FOPay.GSubDetailID6 = dbo.tblSubDetailGroup.GSubDetailID LEFT OUTER JOIN\r\n" +
            "    dbo.tblSubDetailGroup AS tblSubDetailGroup_2 ON dbo.FOPay.GSubDetailID5 = tblSubDetailGroup_2.GSubDetailID LEFT OUTER JOIN\r\n" +
            "    dbo.tblSubDetailGroup AS tblSubDetailGroup_1 ON dbo.FOPay.GSubDetailID = tblSubDetailGroup_1.GSubDetailID LEFT OUTER JOIN\r\n" +
            "    dbo.tblCoding ON dbo.FOPay.GMoeinID = dbo.tblCoding.GAccID LEFT OUTER JOIN\r\n" +
            "    dbo.Branches ON dbo.FOPay.GBranchId = dbo.Branches.GBranchId";
            ExecuteCommand(cmd);
            // Removes the payment row by key and nothing else. The voucher header and lines that
            // the save procedure wrote to tblSanad and tblSanadrad stay in place after this
            // procedure runs.
            cmd = "CREATE PROCEDURE [dbo].[usp_FOPayDelete] (\r\n" +
            "	@GFOPayID uniqueidentifier\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "DELETE FROM [FOPay] WHERE [GFOPayID] = @GFOPayID";
            ExecuteCommand(cmd);
            // A trivial procedure is created first so the ALTER below has an object to change. In
            // the body, subdetail kind codes point to different sources. For the cost debit, 1
            // reads the subdetail stored on FOCostInfo, 2 the order's subdetail in FOKalaOrder,
            // and 3 the subdetail found through Proferma. For the tax and levy debits, 1 reads
            // tblGlobalValue, 2 reads Proferma, and 3 reads the branch's subdetail in Branches.
            // Any other code, null included, leaves that subdetail null on the line.
            cmd = "CREATE PROCEDURE [dbo].[usp_FOPayInsertUpdate] AS SELECT 1 AS ID ";
            // A new voucher header is numbered within its financial year. SanadMosalsal is the
            // year's highest value plus one. SanadNo is the highest SanadNo read as int, plus one,
            // left-padded to six characters: for 41, the next number 42 gives '00000042', and six
            // characters taken from position LEN('42') + 1 = 3 give '000042'. The header text, new
            // or updated, is @Descript + @SanadDescript, which is null when either part is null
            // under default concatenation. Only the insert branch also returns a result set with
            // the voucher id, before the final GFOPayID one.
            ExecuteCommand(cmd);
            // Saves by delete-then-insert. An empty or null @GFOPayID becomes a new Guid, any row
            // with that key is removed and a fresh row is inserted, so an edit replaces every
            // column. The voucher follows the same pattern: an empty or null @GSanadID becomes a
            // new Guid, all its lines in tblSanadrad are deleted, and the header is updated if it
            // exists or inserted if not. The financial year is the first four characters of
            // @PayDate cast to int, so PayDate must start with four digits. The order id is read
            // from FOPayMahmoleh and drives the supplier and order subdetail lookups.
            cmd = "ALTER PROCEDURE [dbo].[usp_FOPayInsertUpdate]\r\n" +
            "(\r\n" +
            "	@GFOPayID uniqueidentifier,\r\n" +
            "	@GFOCostInfoID uniqueidentifier,\r\n" +
            "	@FOPayMahmolehID uniqueidentifier,\r\n" +
            "    @GFOPayKalaID uniqueidentifier,\r\n" +
            "	@PayDate nchar(10),\r\n" +
            "	@PayPrice decimal(18, 0),\r\n" +
            "	@CurrencyPrice money,\r\n" +
            "	@CurrencyRate money,\r\n" +
            "	@GCurrencyTypeID uniqueidentifier,\r\n" +
            "	@PardakhtTypeCode tinyint,\r\n" +
            "    @GBankID uniqueidentifier,\r\n" +
            "    @GTankhahID uniqueidentifier,\r\n" +
            "    @GCashID uniqueidentifier,\r\n" +
            "    @GMoeinID uniqueidentifier,\r\n" +
            "    @GSubDetailID uniqueidentifier,\r\n" +
            "    @GSubDetailID5 uniqueidentifier,\r\n" +
            "    @GSubDetailID6 uniqueidentifier,\r\n" +
            "    @GSanadID uniqueidentifier,\r\n" +
            "    @Descript nvarchar(1500),\r\n" +
            "    @SanadDescript nvarchar(1500),\r\n" +
            "    @CreatedBy nvarchar(50),\r\n" +
            "    @CreatedDate nchar(10),\r\n" +
            "    @LastUpdatedBy nvarchar(50),\r\n" +
            "    @LastUpdatedDate nchar(10),\r\n" +
            "    @GCreatedBy uniqueidentifier,\r\n" +
            "    @GLastUpdatedBy uniqueidentifier,\r\n" +
            "    @GBranchId uniqueidentifier,\r\n" +
            "    @IsVAT bit,\r\n" +
            "	@TaxPrice decimal(18, 0),\r\n" +
            "	@VatPrice decimal(18, 0)\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "BEGIN\r\n" +
            "	DECLARE @GKalaOrderID uniqueidentifier\r\n" +
            "	DECLARE @EmptyGuid uniqueidentifier = '00000000-0000-0000-0000-000000000000'\r\n" +
            "	if (@GFOPayID = @EmptyGuid Or @GFOPayID is null)\r\n" +
            "		SET @GFOPayID = NEWID()\r\n" +
            "	Delete From [dbo].[FOPay] Where GFOPayID = @GFOPayID\r\n" +
            "	IF (@GSanadID = @EmptyGuid Or @GSanadID is null)\r\n" +
            "		Set @GSanadID = NEWID()\r\n" +
            "	DELETE FROM tblSanadrad WHERE GSanadID = @GSanadID\r\n" +
            "	Set @GKalaOrderID = (Select Top 1 GKalaOrderID From FOPayMahmoleh Where FOPayMahmolehID = @FOPayMahmolehID)\r\n" +
            "	Declare @FinancialYear int = Cast(Substring(@PayDate,1,4) AS int);\r\n" +
            "	INSERT INTO [dbo].[FOPay]\r\n" +
            "		([GFOPayID]\r\n" +
            "		,[FOPayMahmolehID]\r\n" +
            "		,[GFOPayKalaID]\r\n" +
            "		,[GFOCostInfoID]\r\n" +
            "		,[PayDate]\r\n" +
            "		,[PayPrice]\r\n" +
            "		,[CurrencyPrice]\r\n" +
            "		,[CurrencyRate]\r\n" +
            "		,[GCurrencyTypeID]\r\n" +
            "		,[PardakhtTypeCode]\r\n" +
            "		,[GBankID]\r\n" +
            "		,[GTankhahID]\r\n" +
            "		,[GCashID]\r\n" +
            "		,[GMoeinID]\r\n" +
            "		,[GSubDetailID]\r\n" +
            "		,[GSubDetailID5]\r\n" +
            "		,[GSubDetailID6]\r\n" +
            "		,[GSanadID]\r\n" +
            "		,[Descript]\r\n" +
            "		,[CreatedBy]\r\n" +
            "		,[CreatedDate]\r\n" +
            "		,[LastUpdatedBy]\r\n" +
            "		,[LastUpdatedDate]\r\n" +
            "		,[GBranchId]\r\n" +
            "		,[IsVAT]\r\n" +
            "		,[TaxPrice]\r\n" +
            "		,[VatPrice]\r\n" +
            "	)\r\n" +
            "	VALUES (\r\n" +
            "		@GFOPayID\r\n" +
            "		,@FOPayMahmolehID\r\n" +
            "		,@GFOPayKalaID\r\n" +
            "		,@GFOCostInfoID\r\n" +
            "		,@PayDate\r\n" +
            "		,@PayPrice\r\n" +
            "		,@CurrencyPrice\r\n" +
            "		,@CurrencyRate\r\n" +
            "		,@GCurrencyTypeID\r\n" +
            "		,@PardakhtTypeCode\r\n" +
            "		,@GBankID\r\n" +
            "		,@GTankhahID\r\n" +
            "		,@GCashID\r\n" +
            "		,@GMoeinID\r\n" +
            "		,@GSubDetailID\r\n" +
            "		,@GSubDetailID5\r\n" +
            "		,@GSubDetailID6\r\n" +
            "		,@GSanadID\r\n" +
            "		,@Descript\r\n" +
            "		,@CreatedBy\r\n" +
            "		,@CreatedDate\r\n" +
            "		,@LastUpdatedBy\r\n" +
            "		,@LastUpdatedDate\r\n" +
            "		,@GBranchId\r\n" +
            "		,@IsVAT\r\n" +
            "		,@TaxPrice\r\n" +
            "		,@VatPrice\r\n" +
            "	)\r\n" +
            "	IF EXISTS(SELECT TOP 1 1 FROM tblSanad WHERE GSanadID = @GSanadID)\r\n" +
            "		UPDATE tblSanad SET SanadDate = @PayDate, SanadDesc = @Descript + @SanadDescript, LastUpdatedBy = @GLastUpdatedBy, LastUpdatedDate = @LastUpdatedDate WHERE GSanadID = @GSanadID\r\n" +
            "	ELSE\r\n" +
            "	BEGIN\r\n" +
            "		DECLARE @SanadNo_i int, @SanadMosalsal int, @SanadNo nvarchar(10)\r\n" +
            "		BEGIN TRAN\r\n" +
            "		SELECT @SanadNo_i = ISNULL(MAX(CAST(SanadNo AS INT)), 0) FROM tblSanad WITH (UPDLOCK, HOLDLOCK) WHERE FinancialYear = @FinancialYear\r\n" +
            "		SELECT @SanadMosalsal = ISNULL(MAX(SanadMosalsal), 0) + 1 FROM tblSanad WITH (UPDLOCK, HOLDLOCK) WHERE FinancialYear = @FinancialYear\r\n" +
            "		SET @SanadNo = CAST(@SanadNo_i + 1 AS CHAR(6))\r\n" +
            "		SET @SanadNo = SUBSTRING('000000' + LTRIM(RTRIM(@SanadNo)),LEN(LTRIM(RTRIM(@SanadNo))) + 1,6)\r\n" +
            "		INSERT INTO tblSanad(GSanadID, SanadMosalsal, SanadNo, SanadDate, SanadDesc, OperKind, GOperID, OperID, [Status], CreatedBy, CreatedDate, FinancialYear)\r\n" +
            "			VALUES (@GSanadID, @SanadMosalsal, @SanadNo, @PayDate, @Descript + @SanadDescript, 112, @GFOPayID, 0, 0, @GCreatedBy, @CreatedDate, @FinancialYear)\r\n" +
            "		COMMIT TRAN\r\n" +
            "		SELECT @GSanadID AS ID\r\n" +
            "	END\r\n" +
            "	Declare @GDebitAccID uniqueidentifier, @GDebitSubDetailID uniqueidentifier,\r\n" +
            "			@GDebitSubDetailID5 uniqueidentifier, @GDebitSubDetailID6 uniqueidentifier,\r\n" +
            "			@SubDetailKindCode int, @SubDetailKindCode5 int, @SubDetailKindCode6 int\r\n" +
            "	Declare @GTaxDebitAccID uniqueidentifier, @GTaxDebitSubDetailID uniqueidentifier,\r\n" +
            "			@GTaxDebitSubDetailID5 uniqueidentifier, @GTaxDebitSubDetailID6 uniqueidentifier,\r\n" +
            "			@TaxSubDetailKindCode int, @TaxSubDetailKindCode5 int, @TaxSubDetailKindCode6 int\r\n" +
            "	Declare @GAvzDebitAccID uniqueidentifier, @GAvzDebitSubDetailID uniqueidentifier,\r\n" +
            "			@GAvzDebitSubDetailID5 uniqueidentifier, @GAvzDebitSubDetailID6 uniqueidentifier,\r\n" +
            "			@AvzSubDetailKindCode int, @AvzSubDetailKindCode5 int, @AvzSubDetailKindCode6 int\r\n" +
            "	Declare @GCreditAccID uniqueidentifier, @GCreditSubDetailID uniqueidentifier,\r\n" +
            "			@GCreditSubDetailID5 uniqueidentifier, @GCreditSubDetailID6 uniqueidentifier\r\n" +
            "	IF @IsVAT = 1\r\n" +
            "	BEGIN\r\n" +
            "		SELECT @GTaxDebitAccID = GFoVATAccID, @TaxSubDetailKindCode = FoVATSubDetail4, @TaxSubDetailKindCode5 = FoVATSubDetail5, @TaxSubDetailKindCode6 = FoVATSubDetail6,\r\n" +
            "			@GAvzDebitAccID = GFoAvarezAccID, @AvzSubDetailKindCode = FoAvarezSubDetail4, @AvzSubDetailKindCode5 = FoAvarezSubDetail5, @AvzSubDetailKindCode6 = FoAvarezSubDetail6\r\n" +
            "		FROM tblGlobalValue\r\n" +
            "		WHERE FinancialYear = @FinancialYear OR AccYear = @FinancialYear\r\n" +
            "			-- حساب تفصیلی بدهکار-مالیات ارزش افزوده\r\n" +
            "		if (@TaxSubDetailKindCode = 1)			-- تفصیلی خاص\r\n" +
            "				SELECT @GTaxDebitSubDetailID = GFoVATSubDetailId4 From tblGlobalValue Where FinancialYear = @FinancialYear OR AccYear = @FinancialYear\r\n" +
            "		else if (@TaxSubDetailKindCode = 2)	-- تأمین کننده\r\n" +
            "			SELECT @GTaxDebitSubDetailID = Proferma.GSubDetailID From Proferma INNER JOIN FOKalaOrder ON Proferma.GProfermaID = FOKalaOrder.GProfermaID WHERE GKalaOrderID = @GKalaOrderID\r\n" +
            "		else if (@TaxSubDetailKindCode = 3)	-- شعبه\r\n" +
            "			SELECT @GTaxDebitSubDetailID = GSubDetailID From Branches WHERE GBranchId = @GBranchId\r\n" +
            "		if (@TaxSubDetailKindCode5 = 1)		-- تفصیلی خاص\r\n" +
            "				Select @GTaxDebitSubDetailID5 = GFoVATSubDetailId5 From tblGlobalValue Where FinancialYear = @FinancialYear OR AccYear = @FinancialYear\r\n" +
            "		else if (@TaxSubDetailKindCode5 = 2)	-- تأمین کننده\r\n" +
            "			Select @GTaxDebitSubDetailID5 = Proferma.GSubDetailID From Proferma INNER JOIN FOKalaOrder ON Proferma.GProfermaID = FOKalaOrder.GProfermaID WHERE GKalaOrderID = @GKalaOrderID\r\n" +
            "		else if (@TaxSubDetailKindCode5 = 3)	-- شعبه\r\n" +
            "			Select @GTaxDebitSubDetailID5 = GSubDetailID From Branches WHERE GBranchId = @GBranchId\r\n" +
            "		if (@TaxSubDetailKindCode6 = 1)		-- تفصیلی خاص\r\n" +
            "				Select @GTaxDebitSubDetailID6 = GFoVATSubDetailId6 From tblGlobalValue Where FinancialYear = @FinancialYear OR AccYear = @FinancialYear\r\n" +
            "		else if (@TaxSubDetailKindCode6 = 2)	-- تفصیلی سفارش\r\n" +
            "			Select @GTaxDebitSubDetailID6 = Proferma.GSubDetailID From Proferma INNER JOIN FOKalaOrder ON Proferma.GProfermaID = FOKalaOrder.GProfermaID WHERE GKalaOrderID = @GKalaOrderID\r\n" +
            "		else if (@TaxSubDetailKindCode6 = 3)	-- شعبه\r\n" +
            "			Select @GTaxDebitSubDetailID6 = GSubDetailID From Branches WHERE GBranchId = @GBranchId\r\n" +
            "			-- حساب تفصیلی بدهکار-عوارض ارزش افزوده\r\n" +
            "		if (@AvzSubDetailKindCode = 1)			-- تفصیلی خاص\r\n" +
            "				SELECT @GAvzDebitSubDetailID = GFoAvarezSubDetailId4 From tblGlobalValue Where FinancialYear = @FinancialYear OR AccYear = @FinancialYear\r\n" +
            "		else if (@AvzSubDetailKindCode = 2)	-- تأمین کننده\r\n" +
            "			SELECT @GAvzDebitSubDetailID = Proferma.GSubDetailID From Proferma INNER JOIN FOKalaOrder ON Proferma.GProfermaID = FOKalaOrder.GProfermaID WHERE GKalaOrderID = @GKalaOrderID\r\n" +
            "		else if (@AvzSubDetailKindCode = 3)	-- شعبه\r\n" +
            "			SELECT @GAvzDebitSubDetailID = GSubDetailID From Branches WHERE GBranchId = @GBranchId\r\n" +
            "		if (@AvzSubDetailKindCode5 = 1)		-- تفصیلی خاص\r\n" +
            "				Select @GAvzDebitSubDetailID5 = GFoAvarezSubDetailId5 From tblGlobalValue Where FinancialYear = @FinancialYear OR AccYear = @FinancialYear\r\n" +
            "		else if (@AvzSubDetailKindCode5 = 2)	-- تأمین کننده\r\n" +
            "			Select @GAvzDebitSubDetailID5 = Proferma.GSubDetailID From Proferma INNER JOIN FOKalaOrder ON Proferma.GProfermaID = FOKalaOrder.GProfermaID WHERE GKalaOrderID = @GKalaOrderID\r\n" +
            "		else if (@AvzSubDetailKindCode5 = 3)	-- شعبه\r\n" +
            "			Select @GAvzDebitSubDetailID5 = GSubDetailID From Branches WHERE GBranchId = @GBranchId\r\n" +
            "		if (@AvzSubDetailKindCode6 = 1)		-- تفصیلی خاص\r\n" +
            "				Select @GAvzDebitSubDetailID6 = GFoAvarezSubDetailId6 From tblGlobalValue Where FinancialYear = @FinancialYear OR AccYear = @FinancialYear\r\n" +
            "		else if (@AvzSubDetailKindCode6 = 2)	-- تفصیلی سفارش\r\n" +
            "			Select @GAvzDebitSubDetailID6 = Proferma.GSubDetailID From Proferma INNER JOIN FOKalaOrder ON Proferma.GProfermaID = FOKalaOrder.GProfermaID WHERE GKalaOrderID = @GKalaOrderID\r\n" +
            "		else if (@AvzSubDetailKindCode6 = 3)	-- شعبه\r\n" +
            "			Select @GAvzDebitSubDetailID6 = GSubDetailID From Branches WHERE GBranchId = @GBranchId\r\n" +
            "	END\r\n" +
            "	SELECT @GDebitAccID = GAccID, @SubDetailKindCode = SubDetailKindCode, @SubDetailKindCode5 = SubDetailKindCode5, @SubDetailKindCode6 = SubDetailKindCode6\r\n" +
            "	FROM FOCostInfo\r\n" +
            "	WHERE GFOCostInfoID = @GFOCostInfoID\r\n" +
            "	-- حساب تفصیلی بدهکار\r\n" +
            "	if (@SubDetailKindCode = 1)			-- تفصیلی خاص\r\n" +
            "			Select @GDebitSubDetailID = GSubDetailID From FOCostInfo Where GFOCostInfoID = @GFOCostInfoID\r\n" +
            "	else if (@SubDetailKindCode = 2)	-- تفصیلی سفارش\r\n" +
            "		Select @GDebitSubDetailID = GSubDetailID From FOKalaOrder Where GKalaOrderID = @GKalaOrderID\r\n" +
            "	else if (@SubDetailKindCode = 3)	-- تأمین کننده\r\n" +
            "		Select @GDebitSubDetailID = Proferma.GSubDetailID From Proferma INNER JOIN FOKalaOrder ON Proferma.GProfermaID = FOKalaOrder.GProfermaID WHERE GKalaOrderID = @GKalaOrderID\r\n" +
            "	if (@SubDetailKindCode5 = 1)		-- تفصیلی خاص\r\n" +
            "			Select @GDebitSubDetailID5 = GSubDetailID5 From FOCostInfo Where GFOCostInfoID = @GFOCostInfoID\r\n" +
            "	else if (@SubDetailKindCode5 = 2)	-- تفصیلی سفارش\r\n" +
            "		Select @GDebitSubDetailID5 = GSubDetailID From FOKalaOrder Where GKalaOrderID = @GKalaOrderID\r\n" +
            "	else if (@SubDetailKindCode5 = 3)	-- تأمین کننده\r\n" +
            "		Select @GDebitSubDetailID5 = Proferma.GSubDetailID From Proferma INNER JOIN FOKalaOrder ON Proferma.GProfermaID = FOKalaOrder.GProfermaID WHERE GKalaOrderID = @GKalaOrderID\r\n" +
            "	if (@SubDetailKindCode6 = 1)		-- تفصیلی خاص\r\n" +
            "			Select @GDebitSubDetailID6 = GSubDetailID6 From FOCostInfo Where GFOCostInfoID = @GFOCostInfoID\r\n" +
            "	else if (@SubDetailKindCode6 = 2)	-- تفصیلی سفارش\r\n" +
            "		Select @GDebitSubDetailID6 = GSubDetailID From FOKalaOrder Where GKalaOrderID = @GKalaOrderID\r\n" +
            "	else if (@SubDetailKindCode6 = 3)	-- تأمین کننده\r\n" +
            "		Select @GDebitSubDetailID6 = Proferma.GSubDetailID From Proferma INNER JOIN FOKalaOrder ON Proferma.GProfermaID = FOKalaOrder.GProfermaID WHERE GKalaOrderID = @GKalaOrderID\r\n" +
            "	 -- حساب تفصیلی بستانکار\r\n" +
            "	if (@PardakhtTypeCode = 1) --بانک\r\n" +
            "		Select @GCreditAccID = GBankID , @GCreditSubDetailID = GBankSubDetailID4 ,\r\n" +
            "				@GCreditSubDetailID5 = GBankSubDetailID5 , @GCreditSubDetailID6 = GBankSubDetailID6\r\n" +
            "		From tblAccountNo Where GAccountId = @GBankID\r\n" +
            "	if (@PardakhtTypeCode = 2) --تنخواه\r\n" +
            "		Select @GCreditAccID = GAccID , @GCreditSubDetailID = GTafzilID ,\r\n" +
            "				@GCreditSubDetailID5 = GTafzilID5 , @GCreditSubDetailID6 = GTafzilID6\r\n" +
            "		From TanKhah Where GTankhahID = @GTankhahID\r\n" +
            "	if (@PardakhtTypeCode = 3) -- صندوق\r\n" +
            "		Select @GCreditAccID = GAccID , @GCreditSubDetailID = GTafzilID ,\r\n" +
            "				@GCreditSubDetailID5 = GTafzilID5 , @GCreditSubDetailID6 = GTafzilID6\r\n" +
            "		From Cash Where GCashID = @GCashID\r\n" +
            "	if (@PardakhtTypeCode = 4) --حساب خاص\r\n" +
            "		Select @GCreditAccID = @GMoeinID , @GCreditSubDetailID = @GSubDetailID ,\r\n" +
            "				@GCreditSubDetailID5 = @GSubDetailID5 , @GCreditSubDetailID6 = @GSubDetailID6\r\n" +
            "	IF @IsVAT = 1\r\n" +
            "	BEGIN\r\n" +
            "		INSERT INTO tblSanadrad ([GSanadID], [GAccID], [Debit], [Credit], [AccKind], [SerialId],\r\n" +
            "								[Description], [GSubDetailID], [GSubDetailID5], [GSubDetailID6],\r\n" +
            "								[GCurrencyTypeID], [CurrencyPrice], [CurrencyRate])\r\n" +
            "		SELECT @GSanadID, @GTaxDebitAccID, @TaxPrice, 0, '', 0, @Descript + @SanadDescript,\r\n" +
            "					@GTaxDebitSubDetailID, @GTaxDebitSubDetailID5, @GTaxDebitSubDetailID6, @GCurrencyTypeID, CASE @CurrencyRate WHEN 0 THEN 0 ELSE @TaxPrice / @CurrencyRate END, @CurrencyRate\r\n" +
            "		WHERE @TaxPrice > 0\r\n" +
            "		UNION ALL\r\n" +
            "		SELECT @GSanadID, @GAvzDebitAccID, @VatPrice, 0, '', 0, @Descript + @SanadDescript,\r\n" +
            "					@GAvzDebitSubDetailID, @GAvzDebitSubDetailID5, @GAvzDebitSubDetailID6, @GCurrencyTypeID, CASE @CurrencyRate WHEN 0 THEN 0 ELSE @VatPrice / @CurrencyRate END, @CurrencyRate\r\n" +
            "		WHERE @VatPrice > 0\r\n" +
            "		UNION ALL\r\n" +
            "		SELECT @GSanadID, @GDebitAccID, @PayPrice, 0, '', 0, @Descript + @SanadDescript,\r\n" +
            "					@GDebitSubDetailID, @GDebitSubDetailID5, @GDebitSubDetailID6, @GCurrencyTypeID, @CurrencyPrice, @CurrencyRate\r\n" +
            "		WHERE @PayPrice > 0\r\n" +
            "	END\r\n" +
            "	ELSE\r\n" +
            "	BEGIN\r\n" +
            "		INSERT INTO tblSanadrad ([GSanadID], [GAccID], [Debit], [Credit], [AccKind], [SerialId],\r\n" +
            "								[Description], [GSubDetailID], [GSubDetailID5], [GSubDetailID6],\r\n" +
            "								[GCurrencyTypeID], [CurrencyPrice], [CurrencyRate])\r\n" +
            "		VALUES (@GSanadID, @GDebitAccID, @PayPrice + ISNULL(@TaxPrice, 0) + ISNULL(@VatPrice, 0), 0, '', 0, @Descript + @SanadDescript,\r\n" +
            "					@GDebitSubDetailID, @GDebitSubDetailID5, @GDebitSubDetailID6, @GCurrencyTypeID, @CurrencyPrice, @CurrencyRate);\r\n" +
            "	END\r\n" +
            "	INSERT INTO tblSanadrad ([GSanadID], [GAccID], [Debit], [Credit], [AccKind], [SerialId],\r\n" +
            "							[Description], [GSubDetailID], [GSubDetailID5], [GSubDetailID6],\r\n" +
            "							[GCurrencyTypeID], [CurrencyPrice], [CurrencyRate])\r\n" +
            "	VALUES (@GSanadID, @GCreditAccID, 0, @PayPrice + ISNULL(@TaxPrice, 0) + ISNULL(@VatPrice, 0), '', 0, @Descript + @SanadDescript,\r\n" +
            "				@GCreditSubDetailID, @GCreditSubDetailID5, @GCreditSubDetailID6, @GCurrencyTypeID, @CurrencyPrice, @CurrencyRate)\r\n" +
            "	SELECT @GFOPayID AS GFOPayID\r\n" +
            "END";
            // With @IsVAT = 1, up to three debit lines are written, for the tax, levy and cost
            // accounts, and each only when its amount is above zero, so a zero or null amount adds
            // no line. A tax or levy line's currency amount is its amount divided by
            // @CurrencyRate, for example 9000 / 300 = 30, or 0 when the rate is 0. Without the
            // flag, one cost debit carries PayPrice + TaxPrice + VatPrice, with nulls counted as
            // 0, for example 100000 + 9000 + 0 = 109000. One credit line of that same total always
            // goes to the account picked by PardakhtTypeCode: 1 for tblAccountNo, 2 for TanKhah, 3
            // for Cash, 4 for the row's own account.
            ExecuteCommand(cmd);
            // Returns the single payment with the given key, or an empty result when none matches.
            // Its column list does not include the branch, tax or levy columns added to the table
            // above.
            cmd = "CREATE PROCEDURE [dbo].[usp_FOPaySelect]\r\n" +
            "(\r\n" +
            "	@GFOPayID uniqueidentifier\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "SELECT\r\n" +
            "	[GFOPayID],\r\n" +
            "	[GFOCostInfoID],\r\n" +
            "	[PayDate],\r\n" +
            "	[PayPrice],\r\n" +
            "	[CurrencyPrice],\r\n" +
            "	[CurrencyRate],\r\n" +
            "	[GCurrencyTypeID],\r\n" +
            "	[PardakhtTypeCode],\r\n" +
            "	[GMoeinID] AS [GMoinId],\r\n" +
            "	[GSubDetailID] AS [GTafzilId],\r\n" +
            "	[GSubDetailID5] AS [GTafzil5Id],\r\n" +
            "	[GSubDetailID6] AS [GTafzil6Id],\r\n" +
            "	[GSanadID],\r\n" +
            "	[Descript]\r\n" +
            "FROM\r\n" +
            "	[FOPay]\r\n" +
            "WHERE\r\n" +
            "	[GFOPayID] = @GFOPayID";
            ExecuteCommand(cmd);
            // Uses the same column list as the single-row select but has no filter, so it returns
            // every payment. Without an ORDER BY, the row order is not guaranteed.
            cmd = "CREATE PROCEDURE [dbo].[usp_FOPaySelectAll] AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "SELECT\r\n" +
            "	[GFOPayID],\r\n" +
            "	[GFOCostInfoID],\r\n" +
            "	[PayDate],\r\n" +
            "	[PayPrice],\r\n" +
            "	[CurrencyPrice],\r\n" +
            "	[CurrencyRate],\r\n" +
            "	[GCurrencyTypeID],\r\n" +
            "	[PardakhtTypeCode],\r\n" +
            "	[GMoeinID] AS [GMoinId],\r\n" +
            "	[GSubDetailID] AS [GTafzilId],\r\n" +
            "	[GSubDetailID5] AS [GTafzil5Id],\r\n" +
            "	[GSubDetailID6] AS [GTafzil6Id],\r\n" +
            "	[GSanadID],\r\n" +
            "	[Descript]\r\n" +
            "FROM\r\n" +
            "	[FOPay]";
            ExecuteCommand(cmd);
        }
    }
}
