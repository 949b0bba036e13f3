/*
 * Adds bank loan, discount rule and attachment schema to an existing SQL Server database. Each
 * step passes hand-written T-SQL to ExecuteCommand, one statement or batch per call. Btz creates
 * eight loan tables and then adds all their defaults, foreign keys and checks in one later batch.
 * DiscountAlguritm widens the discount rule table, backfills branches and redefines its
 * procedures, and BatizFile creates the attachment table. The methods share nothing but the habit
 * of reusing one SName string, and order matters inside each method because later statements name
 * objects that earlier ones create.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {

        /// <summary>
        /// Builds the loan model. A loan row owns collateral, fees, payments, receipts and
        /// versioned schedules, each schedule owns numbered installments, and allocations split
        /// payments across installments. Every table is created bare and all constraints come in
        /// the final batch. That is why the installment-to-schedule foreign key works even though
        /// BtzBankLoanSchedule is created after BtzBankLoanInstallment.
        /// </summary>
        private void Btz()
        {
            // LoanNo is unique across all loans, while LoanID is the clustered key the other
            // tables reference. Dates such as ContractDate are fixed 10-character strings, not
            // date types, and CalculationMethod is unchecked text of up to 20 characters.
            string SName = "CREATE TABLE [dbo].[BtzBankLoan](\r\n	[LoanID] [uniqueidentifier] NOT NULL,\r\n	[LoanNo] [nvarchar](30) NOT NULL,\r\n	[BankId] [int] NOT NULL,\r\n	[BranchName] [nvarchar](150) NULL,\r\n	[ContractNo] [nvarchar](80) NOT NULL,\r\n	[LoanType] [nvarchar](80) NOT NULL,\r\n	[ContractDate] [char](10) NOT NULL,\r\n	[FirstDueDate] [char](10) NOT NULL,\r\n	[ApprovedAmount] [decimal](26, 2) NOT NULL,\r\n	[AnnualRate] [decimal](12, 6) NOT NULL,\r\n	[InstallmentCount] [int] NOT NULL,\r\n	[PeriodMonths] [int] NOT NULL,\r\n	[GraceMonths] [int] NOT NULL,\r\n	[CalculationMethod] [varchar](20) NOT NULL,\r\n	[Description] [nvarchar](1000) NULL,\r\n	[Status] [tinyint] NOT NULL,\r\n	[CurrentVersion] [int] NOT NULL,\r\n	[CreatedAt] [datetime2](7) NOT NULL,\r\n	[ModifiedAt] [datetime2](7) NULL,\r\n CONSTRAINT [PK_BtzBankLoan] PRIMARY KEY CLUSTERED \r\n(\r\n	[LoanID] ASC\r\n) ON [PRIMARY],\r\n CONSTRAINT [UQ_BtzLoan_Number] UNIQUE NONCLUSTERED \r\n(\r\n	[LoanNo] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(SName);
            SName = "CREATE TABLE [dbo].[BtzBankLoanCollateral](\r\n	[CollateralID] [uniqueidentifier] NOT NULL,\r\n	[LoanID] [uniqueidentifier] NOT NULL,\r\n	[Kind] [nvarchar](80) NOT NULL,\r\n	[ReferenceNo] [nvarchar](100) NULL,\r\n	[Amount] [decimal](26, 2) NOT NULL,\r\n	[ReleaseDate] [char](10) NULL,\r\n	[Notes] [nvarchar](500) NULL,\r\n CONSTRAINT [PK_BtzLoanCollateral] PRIMARY KEY CLUSTERED \r\n(\r\n	[CollateralID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(SName);
            // GPardakhtID is nullable here and has no foreign key, so a fee row may exist without
            // a linked voucher.
            SName = "CREATE TABLE [dbo].[BtzBankLoanFee](\r\n	[FeeID] [uniqueidentifier] NOT NULL,\r\n	[LoanID] [uniqueidentifier] NOT NULL,\r\n	[FeeType] [nvarchar](80) NOT NULL,\r\n	[Amount] [decimal](26, 2) NOT NULL,\r\n	[GPardakhtID] [uniqueidentifier] NULL,\r\n	[Notes] [nvarchar](500) NULL,\r\n CONSTRAINT [PK_BtzLoanFee] PRIMARY KEY CLUSTERED \r\n(\r\n	[FeeID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(SName);
            // Installments hang off a schedule, not a loan directly. The unique (ScheduleID,
            // InstallmentNo) pair lets each schedule use an installment number once. Each row
            // keeps both the Calculated principal and interest and the stored PrincipalAmount and
            // InterestAmount.
            SName = "CREATE TABLE [dbo].[BtzBankLoanInstallment](\r\n	[InstallmentID] [uniqueidentifier] NOT NULL,\r\n	[ScheduleID] [uniqueidentifier] NOT NULL,\r\n	[InstallmentNo] [int] NOT NULL,\r\n	[DueDate] [char](10) NOT NULL,\r\n	[CalculatedPrincipal] [decimal](26, 2) NOT NULL,\r\n	[CalculatedInterest] [decimal](26, 2) NOT NULL,\r\n	[PrincipalAmount] [decimal](26, 2) NOT NULL,\r\n	[InterestAmount] [decimal](26, 2) NOT NULL,\r\n	[FeeAmount] [decimal](26, 2) NOT NULL,\r\n	[PenaltyAmount] [decimal](26, 2) NOT NULL,\r\n	[ChangeReason] [nvarchar](500) NULL,\r\n CONSTRAINT [PK_BtzLoanInst] PRIMARY KEY CLUSTERED \r\n(\r\n	[InstallmentID] ASC\r\n) ON [PRIMARY],\r\n CONSTRAINT [UQ_BtzLoanInst_Number] UNIQUE NONCLUSTERED \r\n(\r\n	[ScheduleID] ASC,\r\n	[InstallmentNo] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(SName);
            // The unique (GPardakhtID, LoanID) pair lets one voucher pay several loans but allows
            // only one payment row per loan per voucher.
            SName = "CREATE TABLE [dbo].[BtzBankLoanPayment](\r\n	[PaymentID] [uniqueidentifier] NOT NULL,\r\n	[GPardakhtID] [uniqueidentifier] NOT NULL,\r\n	[LoanID] [uniqueidentifier] NOT NULL,\r\n	[PaymentDate] [char](10) NOT NULL,\r\n	[Description] [nvarchar](500) NULL,\r\n	[CreatedAt] [datetime2](7) NOT NULL,\r\n CONSTRAINT [PK_BtzLoanPayment] PRIMARY KEY CLUSTERED \r\n(\r\n	[PaymentID] ASC\r\n) ON [PRIMARY],\r\n CONSTRAINT [UQ_BtzLoanPayment_VoucherLoan] UNIQUE NONCLUSTERED \r\n(\r\n	[GPardakhtID] ASC,\r\n	[LoanID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(SName);
            // Each allocation ties one payment to one installment, and (PaymentID, InstallmentID)
            // is unique. A payment spread over three installments therefore yields three rows,
            // never two rows for the same installment.
            SName = "CREATE TABLE [dbo].[BtzBankLoanPaymentAllocation](\r\n	[AllocationID] [uniqueidentifier] NOT NULL,\r\n	[PaymentID] [uniqueidentifier] NOT NULL,\r\n	[InstallmentID] [uniqueidentifier] NOT NULL,\r\n	[PrincipalPaid] [decimal](26, 2) NOT NULL,\r\n	[InterestPaid] [decimal](26, 2) NOT NULL,\r\n	[FeePaid] [decimal](26, 2) NOT NULL,\r\n	[PenaltyPaid] [decimal](26, 2) NOT NULL,\r\n CONSTRAINT [PK_BtzLoanAllocation] PRIMARY KEY CLUSTERED \r\n(\r\n	[AllocationID] ASC\r\n) ON [PRIMARY],\r\n CONSTRAINT [UQ_BtzLoanAlloc_PaymentInst] UNIQUE NONCLUSTERED \r\n(\r\n	[PaymentID] ASC,\r\n	[InstallmentID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(SName);
            // NetAmount is a persisted computed column equal to GrossAmount minus DeductionAmount:
            // 1000 gross with 150 deducted stores 850. The later check requires gross above zero
            // and a deduction between zero and gross, so NetAmount is never negative. Amounts here
            // carry six decimals, not two.
            SName = "CREATE TABLE [dbo].[BtzBankLoanReceipt](\r\n	[ReceiptID] [uniqueidentifier] NOT NULL,\r\n	[LoanID] [uniqueidentifier] NOT NULL,\r\n	[GDaryaftID] [uniqueidentifier] NOT NULL,\r\n	[ReceiptDate] [char](10) NOT NULL,\r\n	[GrossAmount] [decimal](26, 6) NOT NULL,\r\n	[DeductionAmount] [decimal](26, 6) NOT NULL,\r\n	[NetAmount]  AS ([GrossAmount]-[DeductionAmount]) PERSISTED,\r\n	[Description] [nvarchar](1000) NULL,\r\n	[CreatedAt] [datetime2](0) NOT NULL,\r\n CONSTRAINT [PK_BtzBankLoanReceipt] PRIMARY KEY CLUSTERED \r\n(\r\n	[ReceiptID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(SName);
            // The unique (LoanID, VersionNo) pair limits each loan to one schedule per version
            // number.
            SName = "CREATE TABLE [dbo].[BtzBankLoanSchedule](\r\n	[ScheduleID] [uniqueidentifier] NOT NULL,\r\n	[LoanID] [uniqueidentifier] NOT NULL,\r\n	[VersionNo] [int] NOT NULL,\r\n	[Reason] [nvarchar](500) NULL,\r\n	[CreatedAt] [datetime2](7) NOT NULL,\r\n CONSTRAINT [PK_BtzLoanSchedule] PRIMARY KEY CLUSTERED \r\n(\r\n	[ScheduleID] ASC\r\n) ON [PRIMARY],\r\n CONSTRAINT [UQ_BtzLoanSchedule_Version] UNIQUE NONCLUSTERED \r\n(\r\n	[LoanID] ASC,\r\n	[VersionNo] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(SName);
            // One batch of ALTER statements, which must follow all eight CREATE TABLE calls
            // because each foreign key names a table that has to exist. The loan check keeps
            // AnnualRate within 0–100, InstallmentCount within 1–360 and Status within 0–3, and
            // requires a positive ApprovedAmount and PeriodMonths. The allocation check needs
            // every part at least zero and a sum above zero, so 0 principal with 5 interest passes
            // but an all-zero row fails.
            SName = "ALTER TABLE [dbo].[BtzBankLoan] ADD  CONSTRAINT [DF_BtzLoan_Grace]  DEFAULT ((0)) FOR [GraceMonths]\r\n\r\nALTER TABLE [dbo].[BtzBankLoan] ADD  CONSTRAINT [DF_BtzLoan_Status]  DEFAULT ((0)) FOR [Status]\r\n\r\nALTER TABLE [dbo].[BtzBankLoan] ADD  CONSTRAINT [DF_BtzLoan_Version]  DEFAULT ((0)) FOR [CurrentVersion]\r\n\r\nALTER TABLE [dbo].[BtzBankLoan] ADD  CONSTRAINT [DF_BtzLoan_Created]  DEFAULT (sysdatetime()) FOR [CreatedAt]\r\n\r\nALTER TABLE [dbo].[BtzBankLoanCollateral] ADD  CONSTRAINT [DF_BtzLoanColl_Amount]  DEFAULT ((0)) FOR [Amount]\r\n\r\nALTER TABLE [dbo].[BtzBankLoanInstallment] ADD  CONSTRAINT [DF_BtzLoanInst_Fee]  DEFAULT ((0)) FOR [FeeAmount]\r\n\r\nALTER TABLE [dbo].[BtzBankLoanInstallment] ADD  CONSTRAINT [DF_BtzLoanInst_Penalty]  DEFAULT ((0)) FOR [PenaltyAmount]\r\n\r\nALTER TABLE [dbo].[BtzBankLoanPayment] ADD  CONSTRAINT [DF_BtzLoanPayment_Created]  DEFAULT (sysdatetime()) FOR [CreatedAt]\r\n\r\nALTER TABLE [dbo].[BtzBankLoanPaymentAllocation] ADD  CONSTRAINT [DF_BtzLoanAlloc_Principal]  DEFAULT ((0)) FOR [PrincipalPaid]\r\n\r\nALTER TABLE [dbo].[BtzBankLoanPaymentAllocation] ADD  CONSTRAINT [DF_BtzLoanAlloc_Interest]  DEFAULT ((0)) FOR [InterestPaid]\r\n\r\nALTER TABLE [dbo].[BtzBankLoanPaymentAllocation] ADD  CONSTRAINT [DF_BtzLoanAlloc_Fee]  DEFAULT ((0)) FOR [FeePaid]\r\n\r\nALTER TABLE [dbo].[BtzBankLoanPaymentAllocation] ADD  CONSTRAINT [DF_BtzLoanAlloc_Penalty]  DEFAULT ((0)) FOR [PenaltyPaid]\r\n\r\nALTER TABLE [dbo].[BtzBankLoanReceipt] ADD  CONSTRAINT [DF_BtzBankLoanReceipt_Ded]  DEFAULT ((0)) FOR [DeductionAmount]\r\n\r\nALTER TABLE [dbo].[BtzBankLoanReceipt] ADD  CONSTRAINT [DF_BtzBankLoanReceipt_Create]  DEFAULT (sysdatetime()) FOR [CreatedAt]\r\n\r\nALTER TABLE [dbo].[BtzBankLoanSchedule] ADD  CONSTRAINT [DF_BtzLoanSchedule_Created]  DEFAULT (sysdatetime()) FOR [CreatedAt]\r\n\r\nALTER TABLE [dbo].[BtzBankLoanCollateral]  WITH CHECK ADD  CONSTRAINT [FK_BtzLoanColl_Loan] FOREIGN KEY([LoanID])\r\nREFERENCES [dbo].[BtzBankLoan] ([LoanID])\r\n\r\nALTER TABLE [dbo].[BtzBankLoanCollateral] CHECK CONSTRAINT [FK_BtzLoanColl_Loan]\r\n\r\nALTER TABLE [dbo].[BtzBankLoanFee]  WITH CHECK ADD  CONSTRAINT [FK_BtzLoanFee_Loan] FOREIGN KEY([LoanID])\r\nREFERENCES [dbo].[BtzBankLoan] ([LoanID])\r\n\r\nALTER TABLE [dbo].[BtzBankLoanFee] CHECK CONSTRAINT [FK_BtzLoanFee_Loan]\r\n\r\nALTER TABLE [dbo].[BtzBankLoanInstallment]  WITH CHECK ADD  CONSTRAINT [FK_BtzLoanInst_Schedule] FOREIGN KEY([ScheduleID])\r\nREFERENCES [dbo].[BtzBankLoanSchedule] ([ScheduleID])\r\n\r\nALTER TABLE [dbo].[BtzBankLoanInstallment] CHECK CONSTRAINT [FK_BtzLoanInst_Schedule]\r\n\r\nALTER TABLE [dbo].[BtzBankLoanPayment]  WITH CHECK ADD  CONSTRAINT [FK_BtzLoanPayment_Loan] FOREIGN KEY([LoanID])\r\nREFERENCES [dbo].[BtzBankLoan] ([LoanID])\r\n\r\nALTER TABLE [dbo].[BtzBankLoanPayment] CHECK CONSTRAINT [FK_BtzLoanPayment_Loan]\r\n\r\nALTER TABLE [dbo].[BtzBankLoanPaymentAllocation]  WITH CHECK ADD  CONSTRAINT [FK_BtzLoanAlloc_Inst] FOREIGN KEY([InstallmentID])\r\nREFERENCES [dbo].[BtzBankLoanInstallment] ([InstallmentID])\r\n\r\nALTER TABLE [dbo].[BtzBankLoanPaymentAllocation] CHECK CONSTRAINT [FK_BtzLoanAlloc_Inst]\r\n\r\nALTER TABLE [dbo].[BtzBankLoanPaymentAllocation]  WITH CHECK ADD  CONSTRAINT [FK_BtzLoanAlloc_Payment] FOREIGN KEY([PaymentID])\r\nREFERENCES [dbo].[BtzBankLoanPayment] ([PaymentID])\r\n\r\nALTER TABLE [dbo].[BtzBankLoanPaymentAllocation] CHECK CONSTRAINT [FK_BtzLoanAlloc_Payment]\r\n\r\nALTER TABLE [dbo].[BtzBankLoanReceipt]  WITH CHECK ADD  CONSTRAINT [FK_BtzBankLoanReceipt_Loan] FOREIGN KEY([LoanID])\r\nREFERENCES [dbo].[BtzBankLoan] ([LoanID])\r\n\r\nALTER TABLE [dbo].[BtzBankLoanReceipt] CHECK CONSTRAINT [FK_BtzBankLoanReceipt_Loan]\r\n\r\nALTER TABLE [dbo].[BtzBankLoanSchedule]  WITH CHECK ADD  CONSTRAINT [FK_BtzLoanSchedule_Loan] FOREIGN KEY([LoanID])\r\nREFERENCES [dbo].[BtzBankLoan] ([LoanID])\r\n\r\nALTER TABLE [dbo].[BtzBankLoanSchedule] CHECK CONSTRAINT [FK_BtzLoanSchedule_Loan]\r\n\r\nALTER TABLE [dbo].[BtzBankLoan]  WITH CHECK ADD  CONSTRAINT [CK_BtzLoan_Amounts] CHECK  (([ApprovedAmount]>(0) AND [AnnualRate]>=(0) AND [AnnualRate]<=(100) AND [InstallmentCount]>(0) AND [InstallmentCount]<=(360) AND [PeriodMonths]>(0) AND [GraceMonths]>=(0) AND ([Status]>=(0) AND [Status]<=(3))))\r\n\r\nALTER TABLE [dbo].[BtzBankLoan] CHECK CONSTRAINT [CK_BtzLoan_Amounts]\r\n\r\nALTER TABLE [dbo].[BtzBankLoanCollateral]  WITH CHECK ADD  CONSTRAINT [CK_BtzLoanColl_Amount] CHECK  (([Amount]>=(0)))\r\n\r\nALTER TABLE [dbo].[BtzBankLoanCollateral] CHECK CONSTRAINT [CK_BtzLoanColl_Amount]\r\n\r\nALTER TABLE [dbo].[BtzBankLoanFee]  WITH CHECK ADD  CONSTRAINT [CK_BtzLoanFee_Amount] CHECK  (([Amount]>=(0)))\r\n\r\nALTER TABLE [dbo].[BtzBankLoanFee] CHECK CONSTRAINT [CK_BtzLoanFee_Amount]\r\n\r\nALTER TABLE [dbo].[BtzBankLoanInstallment]  WITH CHECK ADD  CONSTRAINT [CK_BtzLoanInst_Amounts] CHECK  (([PrincipalAmount]>=(0) AND [InterestAmount]>=(0) AND [FeeAmount]>=(0) AND [PenaltyAmount]>=(0) AND [CalculatedPrincipal]>=(0) AND [CalculatedInterest]>=(0)))\r\n\r\nALTER TABLE [dbo].[BtzBankLoanInstallment] CHECK CONSTRAINT [CK_BtzLoanInst_Amounts]\r\n\r\nALTER TABLE [dbo].[BtzBankLoanPaymentAllocation]  WITH CHECK ADD  CONSTRAINT [CK_BtzLoanAlloc_Amounts] CHECK  (([PrincipalPaid]>=(0) AND [InterestPaid]>=(0) AND [FeePaid]>=(0) AND [PenaltyPaid]>=(0) AND ((([PrincipalPaid]+[InterestPaid])+[FeePaid])+[PenaltyPaid])>(0)))\r\n\r\nALTER TABLE [dbo].[BtzBankLoanPaymentAllocation] CHECK CONSTRAINT [CK_BtzLoanAlloc_Amounts]\r\n\r\nALTER TABLE [dbo].[BtzBankLoanReceipt]  WITH CHECK ADD  CONSTRAINT [CK_BtzBankLoanReceipt_Amounts] CHECK  (([GrossAmount]>(0) AND [DeductionAmount]>=(0) AND [GrossAmount]>=[DeductionAmount]))\r\n\r\nALTER TABLE [dbo].[BtzBankLoanReceipt] CHECK CONSTRAINT [CK_BtzBankLoanReceipt_Amounts]";
            ExecuteCommand(SName);
        }
#if false // built from FixTables.BelbetecBankLoanAndDiscountAlguritm.cs
        /// <summary>
        /// Adds customer group, sale element and branch ids to discount rules, then rewrites the
        /// five procedures that read and write them. The column adds must run first, because the
        /// procedure bodies name the new columns and would fail to compile against a table that
        /// lacks them.
        /// </summary>
        private void DiscountAlguritm()
        {
            // Both columns are nullable, so existing rules stay valid with no group or element
            // set.
            string SName = "ALTER TABLE dbo.DiscountAlguritm ADD\r\n	GCustomerGroupId uniqueidentifier NULL,\r\n	GSaleElementId uniqueidentifier NULL";
            ExecuteCommand(SName);
            // GBranchId gets its own statement so that the backfill below depends on this
            // statement's result alone.
            SName = "ALTER TABLE dbo.DiscountAlguritm ADD GBranchId uniqueidentifier NULL";
            // The backfill runs only when ExecuteCommand returns true for the branch column add;
            // otherwise existing rows are left unchanged.
            if (ExecuteCommand(SName))
            {
                // Gives every rule still lacking a branch the one row picked by TOP 1 from
                // Branches. If Branches is empty, the subquery yields NULL and those rows stay
                // NULL.
                SName = "UPDATE [dbo].[DiscountAlguritm] SET\r\n    [GBranchId] = (SELECT TOP 1 GBranchId FROM Branches)\r\n WHERE [GBranchId] IS NULL";
                ExecuteCommand(SName);
            }
            // The rule id is generated here with NEWID and returned as a one-row result set, so
            // callers read the new DiscountAlguritmId rather than pass one in.
            SName = "ALTER PROCEDURE [dbo].[usp_DiscountAlguritmInsert]\r\n(\r\n	@FromDate nvarchar(10),\r\n	@ToDate nvarchar(10),\r\n	@FromPrice decimal(18, 0),\r\n	@ToPrice decimal(18, 0),\r\n	@PublicDiscountPercent decimal(6, 2),\r\n	@SpecialDiscountPercent decimal(6, 2),\r\n	@GCreatedBy uniqueidentifier,\r\n	@CreatedDate nvarchar(10),\r\n	@GLastUpdatedBy uniqueidentifier,\r\n	@LastUpdatedDate nvarchar(10),\r\n	@GCustomerGroupId uniqueidentifier,\r\n	@GSaleElementId uniqueidentifier,\r\n	@GBranchId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @DiscountAlguritmId uniqueidentifier\r\nSET @DiscountAlguritmId = NEWID()\r\nINSERT INTO [DiscountAlguritm]\r\n(\r\n	[DiscountAlguritmId],\r\n	[GCustomerGroupId],\r\n	[GSaleElementId],\r\n	[GBranchId],\r\n	[FromDate],\r\n	[ToDate],\r\n	[FromPrice],\r\n	[ToPrice],\r\n	[PublicDiscountPercent],\r\n	[SpecialDiscountPercent],\r\n	[GCreatedBy],\r\n	[CreatedDate],\r\n	[GLastUpdatedBy],\r\n	[LastUpdatedDate]\r\n) VALUES (\r\n	@DiscountAlguritmId,\r\n	@GCustomerGroupId,\r\n	@GSaleElementId,\r\n	@GBranchId,\r\n	@FromDate,\r\n	@ToDate,\r\n	@FromPrice,\r\n	@ToPrice,\r\n	@PublicDiscountPercent,\r\n	@SpecialDiscountPercent,\r\n	@GCreatedBy,\r\n	@CreatedDate,\r\n	@GLastUpdatedBy,\r\n	@LastUpdatedDate\r\n)\r\nSELECT @DiscountAlguritmId AS DiscountAlguritmId";
            ExecuteCommand(SName);
            // Creates a stub body so the ALTER that follows always has a procedure to alter. Where
            // the procedure already exists, the ALTER still replaces it with the full definition.
            SName = "CREATE PROCEDURE [dbo].[usp_DiscountAlguritmInsertWCF]\r\nAS\r\nSELECT * FROM [DiscountAlguritm]";
            ExecuteCommand(SName);
            // Here the caller supplies DiscountAlguritmId, and the row is inserted only when that
            // id is absent. Sending the same rule twice leaves the first copy untouched and
            // returns no result set.
            SName = "ALTER PROCEDURE [dbo].[usp_DiscountAlguritmInsertWCF]\r\n(\r\n    @DiscountAlguritmId uniqueidentifier,\r\n	@FromDate nvarchar(10),\r\n	@ToDate nvarchar(10),\r\n	@FromPrice decimal(18, 0),\r\n	@ToPrice decimal(18, 0),\r\n	@PublicDiscountPercent decimal(6, 2),\r\n	@SpecialDiscountPercent decimal(6, 2),\r\n	@GCustomerGroupId uniqueidentifier,\r\n	@GSaleElementId uniqueidentifier,\r\n	@GBranchId uniqueidentifier,\r\n	@GCreatedBy uniqueidentifier,\r\n	@CreatedDate nvarchar(10),\r\n	@GLastUpdatedBy uniqueidentifier,\r\n	@LastUpdatedDate nvarchar(10)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nIF NOT EXISTS (SELECT TOP 1 1 FROM [DiscountAlguritm] WHERE DiscountAlguritmId = @DiscountAlguritmId)\r\nBEGIN\r\n    INSERT INTO [DiscountAlguritm]\r\n    (\r\n	    [DiscountAlguritmId],\r\n	    [GCustomerGroupId],\r\n	    [GSaleElementId],\r\n	    [GBranchId],\r\n	    [FromDate],\r\n	    [ToDate],\r\n	    [FromPrice],\r\n	    [ToPrice],\r\n	    [PublicDiscountPercent],\r\n	    [SpecialDiscountPercent],\r\n	    [GCreatedBy],\r\n	    [CreatedDate],\r\n	    [GLastUpdatedBy],\r\n	    [LastUpdatedDate]\r\n    ) VALUES (\r\n	    @DiscountAlguritmId,\r\n	    @GCustomerGroupId,\r\n	    @GSaleElementId,\r\n	    @GBranchId,\r\n	    @FromDate,\r\n	    @ToDate,\r\n	    @FromPrice,\r\n	    @ToPrice,\r\n	    @PublicDiscountPercent,\r\n	    @SpecialDiscountPercent,\r\n	    @GCreatedBy,\r\n	    @CreatedDate,\r\n	    @GLastUpdatedBy,\r\n	    @LastUpdatedDate\r\n    )\r\nEND";
            ExecuteCommand(SName);
            // Overwrites every column of the matching rule, including GCreatedBy and CreatedDate,
            // so callers must pass the original creator values to keep them. An id that matches no
            // row changes nothing.
            SName = "ALTER PROCEDURE [dbo].[usp_DiscountAlguritmUpdate]\r\n(\r\n	@DiscountAlguritmId uniqueidentifier,\r\n	@FromDate nvarchar(10),\r\n	@ToDate nvarchar(10),\r\n	@FromPrice decimal(18, 0),\r\n	@ToPrice decimal(18, 0),\r\n	@PublicDiscountPercent decimal(6, 2),\r\n	@SpecialDiscountPercent decimal(6, 2),\r\n	@GCreatedBy uniqueidentifier,\r\n	@CreatedDate nvarchar(10),\r\n	@GLastUpdatedBy uniqueidentifier,\r\n	@LastUpdatedDate nvarchar(10),\r\n	@GCustomerGroupId uniqueidentifier,\r\n	@GSaleElementId uniqueidentifier,\r\n	@GBranchId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n	[DiscountAlguritm]\r\nSET\r\n	[GCustomerGroupId] = @GCustomerGroupId,\r\n	[GSaleElementId] = @GSaleElementId,\r\n	[GBranchId] = @GBranchId,\r\n	[FromDate] = @FromDate,\r\n	[ToDate] = @ToDate,\r\n	[FromPrice] = @FromPrice,\r\n	[ToPrice] = @ToPrice,\r\n	[PublicDiscountPercent] = @PublicDiscountPercent,\r\n	[SpecialDiscountPercent] = @SpecialDiscountPercent,\r\n	[GCreatedBy] = @GCreatedBy,\r\n	[CreatedDate] = @CreatedDate,\r\n	[GLastUpdatedBy] = @GLastUpdatedBy,\r\n	[LastUpdatedDate] = @LastUpdatedDate\r\nWHERE\r\n	[DiscountAlguritmId] = @DiscountAlguritmId";
            ExecuteCommand(SName);
            // Every join is LEFT OUTER, so a rule whose group, sale element, branch or user id is
            // NULL or unmatched is still returned, with the looked-up names NULL. GCustomerGroupId
            // is matched against CustomerGrade, so CG.GCustomerGradeID equals DA.GCustomerGroupId
            // whenever the grade is found.
            SName = "ALTER PROCEDURE [dbo].[usp_DiscountAlguritmSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT DA.DiscountAlguritmId, DA.FromDate, DA.ToDate, DA.FromPrice, DA.ToPrice, CG.GCustomerGradeID, DA.GBranchId, BranchCode, BranchName,\r\n	DA.PublicDiscountPercent, DA.SpecialDiscountPercent, DA.GCustomerGroupId, CG.GradeCode, CG.GradeName, DA.GSaleElementId, SE.ElementName,\r\n	SE.ElementCode, DA.GCreatedBy, DA.CreatedDate, DA.GLastUpdatedBy, DA.LastUpdatedDate, Cr.uName AS CreatedByName, Lu.uName AS LastUpdatedByName\r\nFROM dbo.DiscountAlguritm AS DA LEFT OUTER JOIN\r\n    dbo.Branches AS br ON DA.GBranchId = br.GBranchId LEFT OUTER JOIN\r\n    dbo.CustomerGrade AS CG ON DA.GCustomerGroupId = CG.GCustomerGradeID LEFT OUTER JOIN\r\n    dbo.SaleElement AS SE ON DA.GSaleElementId = SE.GSaleElementsID LEFT OUTER JOIN\r\n    dbo.TUA_User AS Cr ON Cr.GuCode = DA.GCreatedBy LEFT OUTER JOIN\r\n    dbo.TUA_User AS Lu ON DA.GLastUpdatedBy = Lu.GuCode";
            ExecuteCommand(SName);
            // Uses the same column list and joins as usp_DiscountAlguritmSelectAll, filtered to
            // one id. The two must be edited together to keep their result shapes identical.
            SName = "ALTER PROCEDURE [dbo].[usp_DiscountAlguritmSelect]\r\n(\r\n	@DiscountAlguritmId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT DA.DiscountAlguritmId, DA.FromDate, DA.ToDate, DA.FromPrice, DA.ToPrice, CG.GCustomerGradeID, DA.GBranchId, BranchCode, BranchName,\r\n	DA.PublicDiscountPercent, DA.SpecialDiscountPercent, DA.GCustomerGroupId, CG.GradeCode, CG.GradeName, DA.GSaleElementId, SE.ElementName,\r\n	SE.ElementCode, DA.GCreatedBy, DA.CreatedDate, DA.GLastUpdatedBy, DA.LastUpdatedDate, Cr.uName AS CreatedByName, Lu.uName AS LastUpdatedByName\r\nFROM dbo.DiscountAlguritm AS DA LEFT OUTER JOIN\r\n    dbo.Branches AS br ON DA.GBranchId = br.GBranchId LEFT OUTER JOIN\r\n    dbo.CustomerGrade AS CG ON DA.GCustomerGroupId = CG.GCustomerGradeID LEFT OUTER JOIN\r\n    dbo.SaleElement AS SE ON DA.GSaleElementId = SE.GSaleElementsID LEFT OUTER JOIN\r\n    dbo.TUA_User AS Cr ON Cr.GuCode = DA.GCreatedBy LEFT OUTER JOIN\r\n    dbo.TUA_User AS Lu ON DA.GLastUpdatedBy = Lu.GuCode\r\nWHERE DA.DiscountAlguritmId = @DiscountAlguritmId";
            ExecuteCommand(SName);
        }
#endif
        /// <summary>
        /// Creates the attachment table, then gives its key a default; the default must come second
        /// because it names a column of the new table.
        /// </summary>
        private void BatizFile()
        {
            // A file points at its operation through the OperKind and GOperID pair, with no
            // foreign key. FileData holds the bytes as nullable varbinary(max) placed by
            // TEXTIMAGE_ON. The primary key is unnamed, so SQL Server generates its name.
            string SName = "CREATE TABLE [dbo].[BatizFile](\r\n	[GBatizFileID] [uniqueidentifier] ROWGUIDCOL NOT NULL,\r\n	[BatizFileDate] [datetime] NOT NULL,\r\n	[BatizFileDesc] [nvarchar](1000) NULL,\r\n	[OperKind] [int] NOT NULL,\r\n	[GOperID] [uniqueidentifier] NOT NULL,\r\n	[FileData] [varbinary](max) NULL,\r\nPRIMARY KEY CLUSTERED\r\n(\r\n	[GBatizFileID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";
            ExecuteCommand(SName);
            // Lets inserts omit GBatizFileID and receive a newid() value. This default is unnamed
            // too, so its name is server-generated.
            SName = "ALTER TABLE [dbo].[BatizFile] ADD DEFAULT (newid()) FOR [GBatizFileID]";
            ExecuteCommand(SName);
        }
    }
}
