/*
 * Database schema upgrade steps, each a private method that sends fixed SQL Server scripts one
 * after another through ExecuteCommand. Belbetec creates eight bank-loan tables and then, in one
 * final batch, adds their defaults, foreign keys and check constraints; that batch has to run last
 * because the keys point across tables that must already exist. DiscountAlguritm extends an
 * existing discount table with nullable columns, backfills the branch column, and redefines the
 * stored procedures that read and write that table so they carry the new columns. TorrevanFile
 * creates a table for stored file content. The methods share no state; the only thing they have in
 * common is the inherited ExecuteCommand helper.
 */
using Dorsanex.Core;
using DORSANEX.CommonLibrary;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates the loan tables in an order where no statement needs a table that is not yet
        /// there, because every foreign key is deferred to the last batch.
        /// </summary>
        private void Belbetec()
        {
            // Loan header table. The dates are char(10) strings rather than date types, so any
            // ordering or range test on them depends on a fixed-width text format. LoanNo has its
            // own unique index, separate from the GUID key. ApprovedAmount keeps 2 decimal places
            // and AnnualRate keeps 6. Example: a rate of 18.5 is stored as 18.500000 and passes
            // the 0 to 100 check added later.
            var query = "CREATE TABLE [dbo].[BelbetecBankLoan](\r\n\t[LoanID] [uniqueidentifier] NOT NULL,\r\n\t[LoanNo] [nvarchar](30) NOT NULL,\r\n\t[BankId] [int] NOT NULL,\r\n\t[BranchName] [nvarchar](150) NULL,\r\n\t[ContractNo] [nvarchar](80) NOT NULL,\r\n\t[LoanType] [nvarchar](80) NOT NULL,\r\n\t[ContractDate] [char](10) NOT NULL,\r\n\t[FirstDueDate] [char](10) NOT NULL,\r\n\t[ApprovedAmount] [decimal](26, 2) NOT NULL,\r\n\t[AnnualRate] [decimal](12, 6) NOT NULL,\r\n\t[InstallmentCount] [int] NOT NULL,\r\n\t[PeriodMonths] [int] NOT NULL,\r\n\t[GraceMonths] [int] NOT NULL,\r\n\t[CalculationMethod] [varchar](20) NOT NULL,\r\n\t[Description] [nvarchar](1000) NULL,\r\n\t[Status] [tinyint] NOT NULL,\r\n\t[CurrentVersion] [int] NOT NULL,\r\n\t[CreatedAt] [datetime2](7) NOT NULL,\r\n\t[ModifiedAt] [datetime2](7) NULL,\r\n CONSTRAINT [PK_BelbetecBankLoan] PRIMARY KEY CLUSTERED \r\n(\r\n\t[LoanID] ASC\r\n) ON [PRIMARY],\r\n CONSTRAINT [UQ_BelbetecLoan_Number] UNIQUE NONCLUSTERED \r\n(\r\n\t[LoanNo] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(query);

            // Collateral rows linked to a loan by LoanID. ReleaseDate is nullable, so a row
            // without a release date is valid. Amount gets a default of 0 and a check of being at
            // least 0 in the later batch.
            query = "CREATE TABLE [dbo].[BelbetecBankLoanCollateral](\r\n\t[CollateralID] [uniqueidentifier] NOT NULL,\r\n\t[LoanID] [uniqueidentifier] NOT NULL,\r\n\t[Kind] [nvarchar](80) NOT NULL,\r\n\t[ReferenceNo] [nvarchar](100) NULL,\r\n\t[Amount] [decimal](26, 2) NOT NULL,\r\n\t[ReleaseDate] [char](10) NULL,\r\n\t[Notes] [nvarchar](500) NULL,\r\n CONSTRAINT [PK_BelbetecLoanCollateral] PRIMARY KEY CLUSTERED \r\n(\r\n\t[CollateralID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(query);

            // Fee rows per loan. GPardakhtID is nullable here, whereas the payment table requires
            // it. Amount must be at least 0 once the later check is added, and it has no default,
            // so every insert must supply it.
            query = "CREATE TABLE [dbo].[BelbetecBankLoanFee](\r\n\t[FeeID] [uniqueidentifier] NOT NULL,\r\n\t[LoanID] [uniqueidentifier] NOT NULL,\r\n\t[FeeType] [nvarchar](80) NOT NULL,\r\n\t[Amount] [decimal](26, 2) NOT NULL,\r\n\t[GPardakhtID] [uniqueidentifier] NULL,\r\n\t[Notes] [nvarchar](500) NULL,\r\n CONSTRAINT [PK_BelbetecLoanFee] PRIMARY KEY CLUSTERED \r\n(\r\n\t[FeeID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(query);

            // Installments hang off a schedule rather than a loan, and (ScheduleID, InstallmentNo)
            // is unique. Numbering therefore starts over in each schedule, while the same number
            // cannot appear twice within one. The Calculated* columns sit beside the actual
            // PrincipalAmount and InterestAmount, so an adjusted installment can keep both values,
            // and ChangeReason can record why they differ.
            query = "CREATE TABLE [dbo].[BelbetecBankLoanInstallment](\r\n\t[InstallmentID] [uniqueidentifier] NOT NULL,\r\n\t[ScheduleID] [uniqueidentifier] NOT NULL,\r\n\t[InstallmentNo] [int] NOT NULL,\r\n\t[DueDate] [char](10) NOT NULL,\r\n\t[CalculatedPrincipal] [decimal](26, 2) NOT NULL,\r\n\t[CalculatedInterest] [decimal](26, 2) NOT NULL,\r\n\t[PrincipalAmount] [decimal](26, 2) NOT NULL,\r\n\t[InterestAmount] [decimal](26, 2) NOT NULL,\r\n\t[FeeAmount] [decimal](26, 2) NOT NULL,\r\n\t[PenaltyAmount] [decimal](26, 2) NOT NULL,\r\n\t[ChangeReason] [nvarchar](500) NULL,\r\n CONSTRAINT [PK_BelbetecLoanInst] PRIMARY KEY CLUSTERED \r\n(\r\n\t[InstallmentID] ASC\r\n) ON [PRIMARY],\r\n CONSTRAINT [UQ_BelbetecLoanInst_Number] UNIQUE NONCLUSTERED \r\n(\r\n\t[ScheduleID] ASC,\r\n\t[InstallmentNo] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(query);

            // The unique index on (GPardakhtID, LoanID) lets one GPardakhtID value be linked to
            // many loans, but only once per loan. A second insert of the same pair fails with a
            // duplicate-key error.
            query = "CREATE TABLE [dbo].[BelbetecBankLoanPayment](\r\n\t[PaymentID] [uniqueidentifier] NOT NULL,\r\n\t[GPardakhtID] [uniqueidentifier] NOT NULL,\r\n\t[LoanID] [uniqueidentifier] NOT NULL,\r\n\t[PaymentDate] [char](10) NOT NULL,\r\n\t[Description] [nvarchar](500) NULL,\r\n\t[CreatedAt] [datetime2](7) NOT NULL,\r\n CONSTRAINT [PK_BelbetecLoanPayment] PRIMARY KEY CLUSTERED \r\n(\r\n\t[PaymentID] ASC\r\n) ON [PRIMARY],\r\n CONSTRAINT [UQ_BelbetecLoanPayment_VoucherLoan] UNIQUE NONCLUSTERED \r\n(\r\n\t[GPardakhtID] ASC,\r\n\t[LoanID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(query);

            // Splits one payment across installments, with at most one allocation row per
            // (PaymentID, InstallmentID) pair. The later check rejects negative parts and requires
            // their total to be greater than 0. Example: 0/0/0/0 is refused, while 100/0/0/0 is
            // accepted.
            query = "CREATE TABLE [dbo].[BelbetecBankLoanPaymentAllocation](\r\n\t[AllocationID] [uniqueidentifier] NOT NULL,\r\n\t[PaymentID] [uniqueidentifier] NOT NULL,\r\n\t[InstallmentID] [uniqueidentifier] NOT NULL,\r\n\t[PrincipalPaid] [decimal](26, 2) NOT NULL,\r\n\t[InterestPaid] [decimal](26, 2) NOT NULL,\r\n\t[FeePaid] [decimal](26, 2) NOT NULL,\r\n\t[PenaltyPaid] [decimal](26, 2) NOT NULL,\r\n CONSTRAINT [PK_BelbetecLoanAllocation] PRIMARY KEY CLUSTERED \r\n(\r\n\t[AllocationID] ASC\r\n) ON [PRIMARY],\r\n CONSTRAINT [UQ_BelbetecLoanAlloc_PaymentInst] UNIQUE NONCLUSTERED \r\n(\r\n\t[PaymentID] ASC,\r\n\t[InstallmentID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(query);

            // Amounts here carry 6 decimal places, unlike the 2 used in the other loan tables.
            // NetAmount is a persisted computed column that cannot be written directly. Example:
            // Gross 1000 and Deduction 150 store Net 850. The later check (Gross > 0 and Gross >=
            // Deduction) keeps Net at zero or above. CreatedAt uses datetime2(0), which keeps
            // whole seconds only.
            query = "CREATE TABLE [dbo].[BelbetecBankLoanReceipt](\r\n\t[ReceiptID] [uniqueidentifier] NOT NULL,\r\n\t[LoanID] [uniqueidentifier] NOT NULL,\r\n\t[GDaryaftID] [uniqueidentifier] NOT NULL,\r\n\t[ReceiptDate] [char](10) NOT NULL,\r\n\t[GrossAmount] [decimal](26, 6) NOT NULL,\r\n\t[DeductionAmount] [decimal](26, 6) NOT NULL,\r\n\t[NetAmount]  AS ([GrossAmount]-[DeductionAmount]) PERSISTED,\r\n\t[Description] [nvarchar](1000) NULL,\r\n\t[CreatedAt] [datetime2](0) NOT NULL,\r\n CONSTRAINT [PK_BelbetecBankLoanReceipt] PRIMARY KEY CLUSTERED \r\n(\r\n\t[ReceiptID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(query);

            // Versioned schedules per loan, with (LoanID, VersionNo) unique so each loan can hold
            // each version number once. Installments reference ScheduleID, so a new version brings
            // its own set of installment rows.
            query = "CREATE TABLE [dbo].[BelbetecBankLoanSchedule](\r\n\t[ScheduleID] [uniqueidentifier] NOT NULL,\r\n\t[LoanID] [uniqueidentifier] NOT NULL,\r\n\t[VersionNo] [int] NOT NULL,\r\n\t[Reason] [nvarchar](500) NULL,\r\n\t[CreatedAt] [datetime2](7) NOT NULL,\r\n CONSTRAINT [PK_BelbetecLoanSchedule] PRIMARY KEY CLUSTERED \r\n(\r\n\t[ScheduleID] ASC\r\n) ON [PRIMARY],\r\n CONSTRAINT [UQ_BelbetecLoanSchedule_Version] UNIQUE NONCLUSTERED \r\n(\r\n\t[LoanID] ASC,\r\n\t[VersionNo] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(query);

            // Runs as one batch after all eight CREATE statements, because each FOREIGN KEY needs
            // its referenced table to exist. None of the keys has an ON DELETE clause, so SQL
            // Server defaults to NO ACTION: deleting a loan, schedule, installment or payment that
            // still has child rows is rejected. The loan check limits InstallmentCount to 1
            // through 360, Status to 0 through 3, and AnnualRate to 0 through 100 inclusive. WITH
            // CHECK validates existing rows, and the tables are empty at this point.
            query = "ALTER TABLE [dbo].[BelbetecBankLoan] ADD  CONSTRAINT [DF_BelbetecLoan_Grace]  DEFAULT ((0)) FOR [GraceMonths]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoan] ADD  CONSTRAINT [DF_BelbetecLoan_Status]  DEFAULT ((0)) FOR [Status]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoan] ADD  CONSTRAINT [DF_BelbetecLoan_Version]  DEFAULT ((0)) FOR [CurrentVersion]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoan] ADD  CONSTRAINT [DF_BelbetecLoan_Created]  DEFAULT (sysdatetime()) FOR [CreatedAt]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanCollateral] ADD  CONSTRAINT [DF_BelbetecLoanColl_Amount]  DEFAULT ((0)) FOR [Amount]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanInstallment] ADD  CONSTRAINT [DF_BelbetecLoanInst_Fee]  DEFAULT ((0)) FOR [FeeAmount]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanInstallment] ADD  CONSTRAINT [DF_BelbetecLoanInst_Penalty]  DEFAULT ((0)) FOR [PenaltyAmount]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanPayment] ADD  CONSTRAINT [DF_BelbetecLoanPayment_Created]  DEFAULT (sysdatetime()) FOR [CreatedAt]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanPaymentAllocation] ADD  CONSTRAINT [DF_BelbetecLoanAlloc_Principal]  DEFAULT ((0)) FOR [PrincipalPaid]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanPaymentAllocation] ADD  CONSTRAINT [DF_BelbetecLoanAlloc_Interest]  DEFAULT ((0)) FOR [InterestPaid]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanPaymentAllocation] ADD  CONSTRAINT [DF_BelbetecLoanAlloc_Fee]  DEFAULT ((0)) FOR [FeePaid]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanPaymentAllocation] ADD  CONSTRAINT [DF_BelbetecLoanAlloc_Penalty]  DEFAULT ((0)) FOR [PenaltyPaid]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanReceipt] ADD  CONSTRAINT [DF_BelbetecBankLoanReceipt_Ded]  DEFAULT ((0)) FOR [DeductionAmount]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanReceipt] ADD  CONSTRAINT [DF_BelbetecBankLoanReceipt_Create]  DEFAULT (sysdatetime()) FOR [CreatedAt]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanSchedule] ADD  CONSTRAINT [DF_BelbetecLoanSchedule_Created]  DEFAULT (sysdatetime()) FOR [CreatedAt]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanCollateral]  WITH CHECK ADD  CONSTRAINT [FK_BelbetecLoanColl_Loan] FOREIGN KEY([LoanID])\r\nREFERENCES [dbo].[BelbetecBankLoan] ([LoanID])\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanCollateral] CHECK CONSTRAINT [FK_BelbetecLoanColl_Loan]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanFee]  WITH CHECK ADD  CONSTRAINT [FK_BelbetecLoanFee_Loan] FOREIGN KEY([LoanID])\r\nREFERENCES [dbo].[BelbetecBankLoan] ([LoanID])\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanFee] CHECK CONSTRAINT [FK_BelbetecLoanFee_Loan]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanInstallment]  WITH CHECK ADD  CONSTRAINT [FK_BelbetecLoanInst_Schedule] FOREIGN KEY([ScheduleID])\r\nREFERENCES [dbo].[BelbetecBankLoanSchedule] ([ScheduleID])\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanInstallment] CHECK CONSTRAINT [FK_BelbetecLoanInst_Schedule]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanPayment]  WITH CHECK ADD  CONSTRAINT [FK_BelbetecLoanPayment_Loan] FOREIGN KEY([LoanID])\r\nREFERENCES [dbo].[BelbetecBankLoan] ([LoanID])\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanPayment] CHECK CONSTRAINT [FK_BelbetecLoanPayment_Loan]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanPaymentAllocation]  WITH CHECK ADD  CONSTRAINT [FK_BelbetecLoanAlloc_Inst] FOREIGN KEY([InstallmentID])\r\nREFERENCES [dbo].[BelbetecBankLoanInstallment] ([InstallmentID])\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanPaymentAllocation] CHECK CONSTRAINT [FK_BelbetecLoanAlloc_Inst]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanPaymentAllocation]  WITH CHECK ADD  CONSTRAINT [FK_BelbetecLoanAlloc_Payment] FOREIGN KEY([PaymentID])\r\nREFERENCES [dbo].[BelbetecBankLoanPayment] ([PaymentID])\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanPaymentAllocation] CHECK CONSTRAINT [FK_BelbetecLoanAlloc_Payment]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanReceipt]  WITH CHECK ADD  CONSTRAINT [FK_BelbetecBankLoanReceipt_Loan] FOREIGN KEY([LoanID])\r\nREFERENCES [dbo].[BelbetecBankLoan] ([LoanID])\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanReceipt] CHECK CONSTRAINT [FK_BelbetecBankLoanReceipt_Loan]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanSchedule]  WITH CHECK ADD  CONSTRAINT [FK_BelbetecLoanSchedule_Loan] FOREIGN KEY([LoanID])\r\nREFERENCES [dbo].[BelbetecBankLoan] ([LoanID])\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanSchedule] CHECK CONSTRAINT [FK_BelbetecLoanSchedule_Loan]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoan]  WITH CHECK ADD  CONSTRAINT [CK_BelbetecLoan_Amounts] CHECK  (([ApprovedAmount]>(0) AND [AnnualRate]>=(0) AND [AnnualRate]<=(100) AND [InstallmentCount]>(0) AND [InstallmentCount]<=(360) AND [PeriodMonths]>(0) AND [GraceMonths]>=(0) AND ([Status]>=(0) AND [Status]<=(3))))\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoan] CHECK CONSTRAINT [CK_BelbetecLoan_Amounts]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanCollateral]  WITH CHECK ADD  CONSTRAINT [CK_BelbetecLoanColl_Amount] CHECK  (([Amount]>=(0)))\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanCollateral] CHECK CONSTRAINT [CK_BelbetecLoanColl_Amount]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanFee]  WITH CHECK ADD  CONSTRAINT [CK_BelbetecLoanFee_Amount] CHECK  (([Amount]>=(0)))\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanFee] CHECK CONSTRAINT [CK_BelbetecLoanFee_Amount]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanInstallment]  WITH CHECK ADD  CONSTRAINT [CK_BelbetecLoanInst_Amounts] CHECK  (([PrincipalAmount]>=(0) AND [InterestAmount]>=(0) AND [FeeAmount]>=(0) AND [PenaltyAmount]>=(0) AND [CalculatedPrincipal]>=(0) AND [CalculatedInterest]>=(0)))\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanInstallment] CHECK CONSTRAINT [CK_BelbetecLoanInst_Amounts]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanPaymentAllocation]  WITH CHECK ADD  CONSTRAINT [CK_BelbetecLoanAlloc_Amounts] CHECK  (([PrincipalPaid]>=(0) AND [InterestPaid]>=(0) AND [FeePaid]>=(0) AND [PenaltyPaid]>=(0) AND ((([PrincipalPaid]+[InterestPaid])+[FeePaid])+[PenaltyPaid])>(0)))\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanPaymentAllocation] CHECK CONSTRAINT [CK_BelbetecLoanAlloc_Amounts]\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanReceipt]  WITH CHECK ADD  CONSTRAINT [CK_BelbetecBankLoanReceipt_Amounts] CHECK  (([GrossAmount]>(0) AND [DeductionAmount]>=(0) AND [GrossAmount]>=[DeductionAmount]))\r\n\r\nALTER TABLE [dbo].[BelbetecBankLoanReceipt] CHECK CONSTRAINT [CK_BelbetecBankLoanReceipt_Amounts]";
            ExecuteCommand(query);
        }

        /// <summary>
        /// Upgrades the discount table and its procedures. Columns are added before the procedures
        /// are altered, because the new procedure bodies name GCustomerGroupId, GSaleElementId and
        /// GBranchId.
        /// </summary>
        private void DiscountAlguritm()
        {
            // Both new columns are nullable, so existing discount rows remain valid without a
            // default value.
            var query = "ALTER TABLE dbo.DiscountAlguritm ADD\r\n\tGCustomerGroupId uniqueidentifier NULL,\r\n\tGSaleElementId uniqueidentifier NULL";
            ExecuteCommand(query);
            //add column GBranchId
            query = "ALTER TABLE dbo.DiscountAlguritm ADD GBranchId uniqueidentifier NULL";
            // The backfill runs only when ExecuteCommand returns true for the column add. When it
            // does not, existing rows are left untouched.
            if (ExecuteCommand(query))
            {
                // Fills each NULL GBranchId with the GBranchId of a single row from Branches. If
                // Branches has no rows, the subquery returns NULL and the rows remain NULL.
                query = "UPDATE [dbo].[DiscountAlguritm] SET\r\n    [GBranchId] = (SELECT TOP 1 GBranchId FROM Branches)\r\n WHERE [GBranchId] IS NULL";
                ExecuteCommand(query);
            }

            // Generates the key with NEWID on the server and returns it as a one-column result
            // set. SET NOCOUNT ON suppresses row-count messages, so that SELECT is what the caller
            // reads back. The parameter list and the column list are in different orders, and the
            // values map by name.
            query = "ALTER PROCEDURE [dbo].[usp_DiscountAlguritmInsert]\r\n(\r\n\t@FromDate nvarchar(10),\r\n\t@ToDate nvarchar(10),\r\n\t@FromPrice decimal(18, 0),\r\n\t@ToPrice decimal(18, 0),\r\n\t@PublicDiscountPercent decimal(6, 2),\r\n\t@SpecialDiscountPercent decimal(6, 2),\r\n\t@GCreatedBy uniqueidentifier,\r\n\t@CreatedDate nvarchar(10),\r\n\t@GLastUpdatedBy uniqueidentifier,\r\n\t@LastUpdatedDate nvarchar(10),\r\n\t@GCustomerGroupId uniqueidentifier,\r\n\t@GSaleElementId uniqueidentifier,\r\n\t@GBranchId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @DiscountAlguritmId uniqueidentifier\r\nSET @DiscountAlguritmId = NEWID()\r\nINSERT INTO [DiscountAlguritm]\r\n(\r\n\t[DiscountAlguritmId],\r\n\t[GCustomerGroupId],\r\n\t[GSaleElementId],\r\n\t[GBranchId],\r\n\t[FromDate],\r\n\t[ToDate],\r\n\t[FromPrice],\r\n\t[ToPrice],\r\n\t[PublicDiscountPercent],\r\n\t[SpecialDiscountPercent],\r\n\t[GCreatedBy],\r\n\t[CreatedDate],\r\n\t[GLastUpdatedBy],\r\n\t[LastUpdatedDate]\r\n) VALUES (\r\n\t@DiscountAlguritmId,\r\n\t@GCustomerGroupId,\r\n\t@GSaleElementId,\r\n\t@GBranchId,\r\n\t@FromDate,\r\n\t@ToDate,\r\n\t@FromPrice,\r\n\t@ToPrice,\r\n\t@PublicDiscountPercent,\r\n\t@SpecialDiscountPercent,\r\n\t@GCreatedBy,\r\n\t@CreatedDate,\r\n\t@GLastUpdatedBy,\r\n\t@LastUpdatedDate\r\n)\r\nSELECT @DiscountAlguritmId AS DiscountAlguritmId";
            ExecuteCommand(query);

            // A placeholder body that makes the following ALTER work whether or not the procedure
            // already exists. If it does not exist, this CREATE makes a stub. If it does, this
            // CREATE fails and the ALTER replaces the existing body.
            query = "CREATE PROCEDURE [dbo].[usp_DiscountAlguritmInsertWCF]\r\nAS\r\nSELECT * FROM [DiscountAlguritm]";
            ExecuteCommand(query);

            // Unlike the plain insert procedure, the caller supplies the key here. A row is
            // inserted only when that key is absent. If the key already exists, the call changes
            // nothing: it neither updates the row nor returns an error or a result set.
            query = "ALTER PROCEDURE [dbo].[usp_DiscountAlguritmInsertWCF]\r\n(\r\n    @DiscountAlguritmId uniqueidentifier,\r\n\t@FromDate nvarchar(10),\r\n\t@ToDate nvarchar(10),\r\n\t@FromPrice decimal(18, 0),\r\n\t@ToPrice decimal(18, 0),\r\n\t@PublicDiscountPercent decimal(6, 2),\r\n\t@SpecialDiscountPercent decimal(6, 2),\r\n\t@GCustomerGroupId uniqueidentifier,\r\n\t@GSaleElementId uniqueidentifier,\r\n\t@GBranchId uniqueidentifier,\r\n\t@GCreatedBy uniqueidentifier,\r\n\t@CreatedDate nvarchar(10),\r\n\t@GLastUpdatedBy uniqueidentifier,\r\n\t@LastUpdatedDate nvarchar(10)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nIF NOT EXISTS (SELECT TOP 1 1 FROM [DiscountAlguritm] WHERE DiscountAlguritmId = @DiscountAlguritmId)\r\nBEGIN\r\n    INSERT INTO [DiscountAlguritm]\r\n    (\r\n\t    [DiscountAlguritmId],\r\n\t    [GCustomerGroupId],\r\n\t    [GSaleElementId],\r\n\t    [GBranchId],\r\n\t    [FromDate],\r\n\t    [ToDate],\r\n\t    [FromPrice],\r\n\t    [ToPrice],\r\n\t    [PublicDiscountPercent],\r\n\t    [SpecialDiscountPercent],\r\n\t    [GCreatedBy],\r\n\t    [CreatedDate],\r\n\t    [GLastUpdatedBy],\r\n\t    [LastUpdatedDate]\r\n    ) VALUES (\r\n\t    @DiscountAlguritmId,\r\n\t    @GCustomerGroupId,\r\n\t    @GSaleElementId,\r\n\t    @GBranchId,\r\n\t    @FromDate,\r\n\t    @ToDate,\r\n\t    @FromPrice,\r\n\t    @ToPrice,\r\n\t    @PublicDiscountPercent,\r\n\t    @SpecialDiscountPercent,\r\n\t    @GCreatedBy,\r\n\t    @CreatedDate,\r\n\t    @GLastUpdatedBy,\r\n\t    @LastUpdatedDate\r\n    )\r\nEND";
            ExecuteCommand(query);

            // Overwrites every column, including GCreatedBy and CreatedDate, so callers must send
            // the original creation values to keep them. An unknown DiscountAlguritmId matches no
            // row and updates nothing.
            query = "ALTER PROCEDURE [dbo].[usp_DiscountAlguritmUpdate]\r\n(\r\n\t@DiscountAlguritmId uniqueidentifier,\r\n\t@FromDate nvarchar(10),\r\n\t@ToDate nvarchar(10),\r\n\t@FromPrice decimal(18, 0),\r\n\t@ToPrice decimal(18, 0),\r\n\t@PublicDiscountPercent decimal(6, 2),\r\n\t@SpecialDiscountPercent decimal(6, 2),\r\n\t@GCreatedBy uniqueidentifier,\r\n\t@CreatedDate nvarchar(10),\r\n\t@GLastUpdatedBy uniqueidentifier,\r\n\t@LastUpdatedDate nvarchar(10),\r\n\t@GCustomerGroupId uniqueidentifier,\r\n\t@GSaleElementId uniqueidentifier,\r\n\t@GBranchId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[DiscountAlguritm]\r\nSET\r\n\t[GCustomerGroupId] = @GCustomerGroupId,\r\n\t[GSaleElementId] = @GSaleElementId,\r\n\t[GBranchId] = @GBranchId,\r\n\t[FromDate] = @FromDate,\r\n\t[ToDate] = @ToDate,\r\n\t[FromPrice] = @FromPrice,\r\n\t[ToPrice] = @ToPrice,\r\n\t[PublicDiscountPercent] = @PublicDiscountPercent,\r\n\t[SpecialDiscountPercent] = @SpecialDiscountPercent,\r\n\t[GCreatedBy] = @GCreatedBy,\r\n\t[CreatedDate] = @CreatedDate,\r\n\t[GLastUpdatedBy] = @GLastUpdatedBy,\r\n\t[LastUpdatedDate] = @LastUpdatedDate\r\nWHERE\r\n\t[DiscountAlguritmId] = @DiscountAlguritmId";
            ExecuteCommand(query);

            // LEFT OUTER JOINs keep discounts whose branch, customer grade, sale element or users
            // are NULL or unmatched; their looked-up name and code columns come back as NULL.
            // GCustomerGroupId is matched against CustomerGrade.GCustomerGradeID, so
            // CG.GCustomerGradeID equals DA.GCustomerGroupId whenever a match exists. The column
            // list matches usp_DiscountAlguritmSelect.
            query = "ALTER PROCEDURE [dbo].[usp_DiscountAlguritmSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT DA.DiscountAlguritmId, DA.FromDate, DA.ToDate, DA.FromPrice, DA.ToPrice, CG.GCustomerGradeID, DA.GBranchId, BranchCode, BranchName,\r\n\tDA.PublicDiscountPercent, DA.SpecialDiscountPercent, DA.GCustomerGroupId, CG.GradeCode, CG.GradeName, DA.GSaleElementId, SE.ElementName,\r\n\tSE.ElementCode, DA.GCreatedBy, DA.CreatedDate, DA.GLastUpdatedBy, DA.LastUpdatedDate, Cr.uName AS CreatedByName, Lu.uName AS LastUpdatedByName\r\nFROM dbo.DiscountAlguritm AS DA LEFT OUTER JOIN\r\n    dbo.Branches AS br ON DA.GBranchId = br.GBranchId LEFT OUTER JOIN\r\n    dbo.CustomerGrade AS CG ON DA.GCustomerGroupId = CG.GCustomerGradeID LEFT OUTER JOIN\r\n    dbo.SaleElement AS SE ON DA.GSaleElementId = SE.GSaleElementsID LEFT OUTER JOIN\r\n    dbo.TUA_User AS Cr ON Cr.GuCode = DA.GCreatedBy LEFT OUTER JOIN\r\n    dbo.TUA_User AS Lu ON DA.GLastUpdatedBy = Lu.GuCode";
            ExecuteCommand(query);

            // Uses the same projection and joins as usp_DiscountAlguritmSelectAll, filtered to one
            // key, so the two must be changed together to return identical shapes. An unknown key
            // returns an empty result set.
            query = "ALTER PROCEDURE [dbo].[usp_DiscountAlguritmSelect]\r\n(\r\n\t@DiscountAlguritmId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT DA.DiscountAlguritmId, DA.FromDate, DA.ToDate, DA.FromPrice, DA.ToPrice, CG.GCustomerGradeID, DA.GBranchId, BranchCode, BranchName,\r\n\tDA.PublicDiscountPercent, DA.SpecialDiscountPercent, DA.GCustomerGroupId, CG.GradeCode, CG.GradeName, DA.GSaleElementId, SE.ElementName,\r\n\tSE.ElementCode, DA.GCreatedBy, DA.CreatedDate, DA.GLastUpdatedBy, DA.LastUpdatedDate, Cr.uName AS CreatedByName, Lu.uName AS LastUpdatedByName\r\nFROM dbo.DiscountAlguritm AS DA LEFT OUTER JOIN\r\n    dbo.Branches AS br ON DA.GBranchId = br.GBranchId LEFT OUTER JOIN\r\n    dbo.CustomerGrade AS CG ON DA.GCustomerGroupId = CG.GCustomerGradeID LEFT OUTER JOIN\r\n    dbo.SaleElement AS SE ON DA.GSaleElementId = SE.GSaleElementsID LEFT OUTER JOIN\r\n    dbo.TUA_User AS Cr ON Cr.GuCode = DA.GCreatedBy LEFT OUTER JOIN\r\n    dbo.TUA_User AS Lu ON DA.GLastUpdatedBy = Lu.GuCode\r\nWHERE DA.DiscountAlguritmId = @DiscountAlguritmId";
            ExecuteCommand(query);
        }

        /// <summary>
        /// Creates the file table first and adds its key default afterwards, since the default
        /// statement names the table.
        /// </summary>
        private void TorrevanFile()
        {
            // GTorrevanFileID is marked ROWGUIDCOL and is the clustered key. FileData is
            // varbinary(max) and nullable, so a row can exist without content. TEXTIMAGE_ON places
            // that large-object data on the PRIMARY filegroup. OperKind and GOperID are both
            // required on every row.
            var query = "CREATE TABLE [dbo].[TorrevanFile](\r\n\t[GTorrevanFileID] [uniqueidentifier] ROWGUIDCOL NOT NULL,\r\n\t[TorrevanFileDate] [datetime] NOT NULL,\r\n\t[TorrevanFileDesc] [nvarchar](1000) NULL,\r\n\t[OperKind] [int] NOT NULL,\r\n\t[GOperID] [uniqueidentifier] NOT NULL,\r\n\t[FileData] [varbinary](max) NULL,\r\nPRIMARY KEY CLUSTERED\r\n(\r\n\t[GTorrevanFileID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";
            ExecuteCommand(query);

            // The default gives GTorrevanFileID a new GUID when an insert omits it. The constraint
            // is unnamed, so SQL Server generates its name, and dropping it later means looking
            // that name up first.
            query = "ALTER TABLE [dbo].[TorrevanFile] ADD DEFAULT (newid()) FOR [GTorrevanFileID]";
            ExecuteCommand(query);
        }

    }
}
