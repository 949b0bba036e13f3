/*
 * Builds the bank-guarantee schema in SQL Server by sending a fixed sequence of T-SQL scripts
 * through ExecuteCommand, one script per call. The tables are created first with only their
 * primary keys. One later script adds every default, foreign key and check constraint, so it must
 * run after all of the CREATE calls, while the CREATE calls themselves could run in any order.
 * BG_Guarantee is the hub: operations, journal lines, collateral, charges, attachments and
 * accounting links all point at it by GuaranteeID, and collateral movements point at collateral. A
 * final guarded script adds PreviousExpiryDate to BG_Operation only when that column is missing.
 */
using Dorsanex.Core;
using System.Data.SqlClient;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Data.SqlTypes;
using System.Security.Cryptography;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Keeps no state besides FixSQL, which each step overwrites just before its ExecuteCommand
        /// call; nothing from any call's result is read here.
        /// </summary>
        private void BG()
        {
            // TypeID is not an identity column, so every type row needs an explicit id; IsActive
            // later defaults to 1, so a new type counts as active unless told otherwise.
            string FixSQL = @"CREATE TABLE [dbo].[BG_Type](
	[TypeID] [int] NOT NULL,
	[Title] [nvarchar](100) NOT NULL,
	[IsActive] [bit] NOT NULL,
 CONSTRAINT [PK_BG_Type] PRIMARY KEY CLUSTERED 
(
	[TypeID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
ExecuteCommand(FixSQL);
// Each line points at both an operation and a guarantee, and GAccID is required here. Debit and
// Credit later default to 0, but the amounts check demands exactly one positive side: Debit 250
// with Credit 0 passes, while 0 and 0 fails. An insert must therefore always supply an amount.
FixSQL = @"CREATE TABLE [dbo].[BG_OperationJournalLine](
	[LineID] [uniqueidentifier] NOT NULL,
	[OperationID] [uniqueidentifier] NOT NULL,
	[GuaranteeID] [uniqueidentifier] NOT NULL,
	[LineNo] [int] NOT NULL,
	[GAccID] [uniqueidentifier] NOT NULL,
	[GSubDetailID] [uniqueidentifier] NULL,
	[GSubDetailID5] [uniqueidentifier] NULL,
	[GSubDetailID6] [uniqueidentifier] NULL,
	[Debit] [decimal](26, 6) NOT NULL,
	[Credit] [decimal](26, 6) NOT NULL,
	[Description] [nvarchar](1000) NULL,
 CONSTRAINT [PK_BG_OperationJournalLine] PRIMARY KEY CLUSTERED 
(
	[LineID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
ExecuteCommand(FixSQL);
// Ties a guarantee to a source row through SourceKind plus SourceID. SourceID has no foreign key,
// so the later check that SourceKind is 'M', 'C' or 'O' is the only rule applied to the source.
// LinkID, CreatedAt and IsActive get defaults later, so an insert may omit them.
FixSQL = @"CREATE TABLE [dbo].[BG_AccountingLink](
	[LinkID] [uniqueidentifier] NOT NULL,
	[GuaranteeID] [uniqueidentifier] NOT NULL,
	[SourceKind] [char](1) NOT NULL,
	[SourceID] [uniqueidentifier] NOT NULL,
	[RuleCode] [varchar](25) NULL,
	[GSanadID] [uniqueidentifier] NOT NULL,
	[FinancialYear] [int] NOT NULL,
	[CreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedAt] [datetime2](0) NOT NULL,
	[IsActive] [bit] NOT NULL,
 CONSTRAINT [PK_BG_AccountingLink] PRIMARY KEY CLUSTERED 
(
	[LinkID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
ExecuteCommand(FixSQL);
// Dates are kept as char(10) text, not date values. Amount is later checked to be at least 0, but
// Delta has no sign check, so a reduction can be stored as a negative Delta beside a non-negative
// Amount. OperationType is limited to 0 through 7 and 9.
FixSQL = @"CREATE TABLE [dbo].[BG_Operation](
	[OperationID] [uniqueidentifier] NOT NULL,
	[FinancialYear] [int] NOT NULL,
	[GuaranteeID] [uniqueidentifier] NOT NULL,
	[OperationType] [tinyint] NOT NULL,
	[OperationDate] [char](10) NOT NULL,
	[EffectiveDate] [char](10) NOT NULL,
	[Amount] [decimal](26, 6) NOT NULL,
	[Delta] [decimal](26, 6) NOT NULL,
	[NewExpiryDate] [char](10) NULL,
	[ReferenceNo] [nvarchar](100) NULL,
	[Description] [nvarchar](1000) NULL,
	[CreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedAt] [datetime2](0) NOT NULL,
	[IsReversed] [bit] NOT NULL,
 CONSTRAINT [PK_BG_Operation] PRIMARY KEY CLUSTERED 
(
	[OperationID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
ExecuteCommand(FixSQL);
// Differs from the operation journal lines: it has no OperationID and GAccID may be null. Its
// check allows both sides to be zero: 0 and 0 passes, Debit 50 with Credit 20 fails, and any
// negative side fails.
FixSQL = @"CREATE TABLE [dbo].[BG_ManualJournalLine](
	[LineID] [uniqueidentifier] NOT NULL,
	[GuaranteeID] [uniqueidentifier] NOT NULL,
	[LineNo] [int] NOT NULL,
	[GAccID] [uniqueidentifier] NULL,
	[GSubDetailID] [uniqueidentifier] NULL,
	[GSubDetailID5] [uniqueidentifier] NULL,
	[GSubDetailID6] [uniqueidentifier] NULL,
	[Debit] [decimal](26, 6) NOT NULL,
	[Credit] [decimal](26, 6) NOT NULL,
	[Description] [nvarchar](1000) NULL,
 CONSTRAINT [PK_BG_ManualJournalLine] PRIMARY KEY CLUSTERED 
(
	[LineID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
ExecuteCommand(FixSQL);
// The later check keeps RemainingAmount between 0 and OriginalAmount. With OriginalAmount 1000,
// both 0 and 1000 pass, while 1200 or -1 is rejected. The database does not derive RemainingAmount
// from the movement rows, so code that writes movements has to update it itself.
FixSQL = @"CREATE TABLE [dbo].[BG_Collateral](
	[CollateralID] [uniqueidentifier] NOT NULL,
	[GuaranteeID] [uniqueidentifier] NOT NULL,
	[Kind] [nvarchar](100) NOT NULL,
	[ReferenceNo] [nvarchar](100) NULL,
	[Description] [nvarchar](500) NULL,
	[OriginalAmount] [decimal](26, 6) NOT NULL,
	[RemainingAmount] [decimal](26, 6) NOT NULL,
	[BlockDate] [char](10) NOT NULL,
	[CreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedAt] [datetime2](0) NOT NULL,
 CONSTRAINT [PK_BG_Collateral] PRIMARY KEY CLUSTERED 
(
	[CollateralID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
ExecuteCommand(FixSQL);
// References only its collateral, not the guarantee. Amount must be strictly positive, so the
// direction of a movement comes from MovementType (1 or 2) and never from a sign.
FixSQL = @"CREATE TABLE [dbo].[BG_CollateralMovement](
	[MovementID] [uniqueidentifier] NOT NULL,
	[FinancialYear] [int] NOT NULL,
	[CollateralID] [uniqueidentifier] NOT NULL,
	[MovementType] [tinyint] NOT NULL,
	[MovementDate] [char](10) NOT NULL,
	[Amount] [decimal](26, 6) NOT NULL,
	[Description] [nvarchar](500) NULL,
	[CreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedAt] [datetime2](0) NOT NULL,
 CONSTRAINT [PK_BG_CollateralMovement] PRIMARY KEY CLUSTERED 
(
	[MovementID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
ExecuteCommand(FixSQL);
// InternalNo is IDENTITY(1,1), so successive inserts get 1, 2, 3 and an insert cannot set it.
// RowVersion is a timestamp that SQL Server changes on every update, which lets callers detect
// concurrent edits. TEXTIMAGE_ON places the nvarchar(max) Notes data. ExpiryDate is the only date
// that is required and format-checked.
FixSQL = @"CREATE TABLE [dbo].[BG_Guarantee](
	[GuaranteeID] [uniqueidentifier] NOT NULL,
	[InternalNo] [bigint] IDENTITY(1,1) NOT NULL,
	[FinancialYear] [int] NOT NULL,
	[GCompanyID] [uniqueidentifier] NOT NULL,
	[Direction] [tinyint] NOT NULL,
	[TypeID] [int] NOT NULL,
	[BankNo] [nvarchar](100) NULL,
	[BankName] [nvarchar](200) NOT NULL,
	[Branch] [nvarchar](150) NULL,
	[ApplicantName] [nvarchar](250) NOT NULL,
	[BeneficiaryName] [nvarchar](250) NOT NULL,
	[ContractNo] [nvarchar](100) NULL,
	[ProjectName] [nvarchar](250) NULL,
	[CurrencyCode] [nvarchar](12) NOT NULL,
	[OriginalAmount] [decimal](26, 6) NOT NULL,
	[CurrentAmount] [decimal](26, 6) NOT NULL,
	[IssueDate] [char](10) NULL,
	[StartDate] [char](10) NULL,
	[ExpiryDate] [char](10) NOT NULL,
	[ClaimDeadline] [char](10) NULL,
	[Subject] [nvarchar](1000) NOT NULL,
	[OriginalLocation] [nvarchar](250) NULL,
	[Notes] [nvarchar](max) NULL,
	[Status] [tinyint] NOT NULL,
	[CreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedAt] [datetime2](0) NOT NULL,
	[ModifiedAt] [datetime2](0) NULL,
	[RowVersion] [timestamp] NOT NULL,
	[SourceKind] [tinyint] NOT NULL,
	[SourceName] [nvarchar](250) NULL,
	[BankAccountID] [uniqueidentifier] NULL,
	[CounterpartySubDetailID] [uniqueidentifier] NULL,
	[CounterpartyName] [nvarchar](250) NULL,
	[ProjectSubDetailID] [uniqueidentifier] NULL,
	[ContractSubDetailID] [uniqueidentifier] NULL,
	[CurrencyTypeID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_BG_Guarantee] PRIMARY KEY CLUSTERED 
(
	[GuaranteeID] ASC
) ON [PRIMARY]
) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";
ExecuteCommand(FixSQL);
// The composite key allows one mapping per company, financial year and rule code. IsEnabled later
// defaults to 0, so a newly inserted mapping is off until it is set explicitly.
FixSQL = @"CREATE TABLE [dbo].[BG_AccountMapping](
	[GCompanyID] [uniqueidentifier] NOT NULL,
	[FinancialYear] [int] NOT NULL,
	[RuleCode] [varchar](25) NOT NULL,
	[DebitGAccID] [uniqueidentifier] NULL,
	[CreditGAccID] [uniqueidentifier] NULL,
	[DebitGSubDetailID] [uniqueidentifier] NULL,
	[CreditGSubDetailID] [uniqueidentifier] NULL,
	[DebitGSubDetailID5] [uniqueidentifier] NULL,
	[CreditGSubDetailID5] [uniqueidentifier] NULL,
	[DebitGSubDetailID6] [uniqueidentifier] NULL,
	[CreditGSubDetailID6] [uniqueidentifier] NULL,
	[IsEnabled] [bit] NOT NULL,
 CONSTRAINT [PK_BG_AccountMapping] PRIMARY KEY CLUSTERED 
(
	[GCompanyID] ASC,
	[FinancialYear] ASC,
	[RuleCode] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
ExecuteCommand(FixSQL);
// Supplies the rule codes that BG_AccountMapping.RuleCode must match through a foreign key.
// BG_AccountingLink.RuleCode is not bound to this table.
FixSQL = @"CREATE TABLE [dbo].[BG_AccountRule](
	[RuleCode] [varchar](25) NOT NULL,
	[Title] [nvarchar](150) NOT NULL,
 CONSTRAINT [PK_BG_AccountRule] PRIMARY KEY CLUSTERED 
(
	[RuleCode] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
ExecuteCommand(FixSQL);
// Stores file bytes inline as varbinary(max). The primary key is unnamed, so SQL Server generates
// its name.
FixSQL = @"CREATE TABLE [dbo].[BG_Attachment](
	[AttachmentID] [uniqueidentifier] NOT NULL,
	[GuaranteeID] [uniqueidentifier] NOT NULL,
	[FileName] [nvarchar](260) NOT NULL,
	[FileData] [varbinary](max) NOT NULL,
	[Description] [nvarchar](250) NULL,
	[CreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedAt] [datetime2](0) NOT NULL,
PRIMARY KEY CLUSTERED 
(
	[AttachmentID] ASC
) ON [PRIMARY]
) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";
ExecuteCommand(FixSQL);
// ChargeType is free text with no lookup table. The later check requires Amount to be greater than
// 0.
FixSQL = @"CREATE TABLE [dbo].[BG_Charge](
	[ChargeID] [uniqueidentifier] NOT NULL,
	[FinancialYear] [int] NOT NULL,
	[GuaranteeID] [uniqueidentifier] NOT NULL,
	[ChargeDate] [char](10) NOT NULL,
	[ChargeType] [nvarchar](80) NOT NULL,
	[Amount] [decimal](26, 6) NOT NULL,
	[Description] [nvarchar](500) NULL,
	[CreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedAt] [datetime2](0) NOT NULL,
 CONSTRAINT [PK_BG_Charge] PRIMARY KEY CLUSTERED 
(
	[ChargeID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
ExecuteCommand(FixSQL);
// Every foreign key here refers to a table created above, which is why this script runs last.
// Several defaults and keys are unnamed, so SQL Server gives them generated names, and any later
// script that drops them has to look those names up. WITH CHECK validates the existing rows, which
// are none on fresh tables, and each following CHECK CONSTRAINT leaves the constraint enabled.
FixSQL = @"ALTER TABLE [dbo].[BG_Type] ADD  CONSTRAINT [DF_BG_Type_Active]  DEFAULT ((1)) FOR [IsActive]

ALTER TABLE [dbo].[BG_OperationJournalLine] ADD  CONSTRAINT [DF_BG_OperationJournalLine_Debit]  DEFAULT ((0)) FOR [Debit]

ALTER TABLE [dbo].[BG_OperationJournalLine] ADD  CONSTRAINT [DF_BG_OperationJournalLine_Credit]  DEFAULT ((0)) FOR [Credit]

ALTER TABLE [dbo].[BG_AccountingLink] ADD  DEFAULT (newid()) FOR [LinkID]

ALTER TABLE [dbo].[BG_AccountingLink] ADD  DEFAULT (sysdatetime()) FOR [CreatedAt]

ALTER TABLE [dbo].[BG_AccountingLink] ADD  DEFAULT ((1)) FOR [IsActive]

ALTER TABLE [dbo].[BG_Operation] ADD  DEFAULT (newid()) FOR [OperationID]

ALTER TABLE [dbo].[BG_Operation] ADD  DEFAULT ((0)) FOR [Amount]

ALTER TABLE [dbo].[BG_Operation] ADD  DEFAULT ((0)) FOR [Delta]

ALTER TABLE [dbo].[BG_Operation] ADD  DEFAULT (sysdatetime()) FOR [CreatedAt]

ALTER TABLE [dbo].[BG_Operation] ADD  DEFAULT ((0)) FOR [IsReversed]

ALTER TABLE [dbo].[BG_ManualJournalLine] ADD  DEFAULT (newid()) FOR [LineID]

ALTER TABLE [dbo].[BG_ManualJournalLine] ADD  CONSTRAINT [DF_BG_ManualJournal_Debit]  DEFAULT ((0)) FOR [Debit]

ALTER TABLE [dbo].[BG_ManualJournalLine] ADD  CONSTRAINT [DF_BG_ManualJournal_Credit]  DEFAULT ((0)) FOR [Credit]

ALTER TABLE [dbo].[BG_Collateral] ADD  DEFAULT (newid()) FOR [CollateralID]

ALTER TABLE [dbo].[BG_Collateral] ADD  DEFAULT (sysdatetime()) FOR [CreatedAt]

ALTER TABLE [dbo].[BG_CollateralMovement] ADD  DEFAULT (newid()) FOR [MovementID]

ALTER TABLE [dbo].[BG_CollateralMovement] ADD  DEFAULT (sysdatetime()) FOR [CreatedAt]

ALTER TABLE [dbo].[BG_Guarantee] ADD  DEFAULT (newid()) FOR [GuaranteeID]

ALTER TABLE [dbo].[BG_Guarantee] ADD  CONSTRAINT [DF_BG_Currency]  DEFAULT (N'IRR') FOR [CurrencyCode]

ALTER TABLE [dbo].[BG_Guarantee] ADD  CONSTRAINT [DF_BG_Status]  DEFAULT ((0)) FOR [Status]

ALTER TABLE [dbo].[BG_Guarantee] ADD  CONSTRAINT [DF_BG_CreatedAt]  DEFAULT (sysdatetime()) FOR [CreatedAt]

ALTER TABLE [dbo].[BG_Guarantee] ADD  CONSTRAINT [DF_BG_SourceKind]  DEFAULT ((1)) FOR [SourceKind]

ALTER TABLE [dbo].[BG_AccountMapping] ADD  DEFAULT ((0)) FOR [IsEnabled]

ALTER TABLE [dbo].[BG_Attachment] ADD  DEFAULT (newid()) FOR [AttachmentID]

ALTER TABLE [dbo].[BG_Attachment] ADD  DEFAULT (sysdatetime()) FOR [CreatedAt]

ALTER TABLE [dbo].[BG_Charge] ADD  DEFAULT (newid()) FOR [ChargeID]

ALTER TABLE [dbo].[BG_Charge] ADD  DEFAULT (sysdatetime()) FOR [CreatedAt]

ALTER TABLE [dbo].[BG_OperationJournalLine]  WITH CHECK ADD  CONSTRAINT [FK_BG_OperationJournalLine_Guarantee] FOREIGN KEY([GuaranteeID])
REFERENCES [dbo].[BG_Guarantee] ([GuaranteeID])

ALTER TABLE [dbo].[BG_OperationJournalLine] CHECK CONSTRAINT [FK_BG_OperationJournalLine_Guarantee]

ALTER TABLE [dbo].[BG_OperationJournalLine]  WITH CHECK ADD  CONSTRAINT [FK_BG_OperationJournalLine_Operation] FOREIGN KEY([OperationID])
REFERENCES [dbo].[BG_Operation] ([OperationID])

ALTER TABLE [dbo].[BG_OperationJournalLine] CHECK CONSTRAINT [FK_BG_OperationJournalLine_Operation]

ALTER TABLE [dbo].[BG_AccountingLink]  WITH CHECK ADD  CONSTRAINT [FK_BG_Link_Guarantee] FOREIGN KEY([GuaranteeID])
REFERENCES [dbo].[BG_Guarantee] ([GuaranteeID])

ALTER TABLE [dbo].[BG_AccountingLink] CHECK CONSTRAINT [FK_BG_Link_Guarantee]

ALTER TABLE [dbo].[BG_Operation]  WITH CHECK ADD  CONSTRAINT [FK_BG_Operation_Guarantee] FOREIGN KEY([GuaranteeID])
REFERENCES [dbo].[BG_Guarantee] ([GuaranteeID])

ALTER TABLE [dbo].[BG_Operation] CHECK CONSTRAINT [FK_BG_Operation_Guarantee]

ALTER TABLE [dbo].[BG_ManualJournalLine]  WITH CHECK ADD  CONSTRAINT [FK_BG_ManualJournal_Guarantee] FOREIGN KEY([GuaranteeID])
REFERENCES [dbo].[BG_Guarantee] ([GuaranteeID])

ALTER TABLE [dbo].[BG_ManualJournalLine] CHECK CONSTRAINT [FK_BG_ManualJournal_Guarantee]

ALTER TABLE [dbo].[BG_Collateral]  WITH CHECK ADD  CONSTRAINT [FK_BG_Collateral_Guarantee] FOREIGN KEY([GuaranteeID])
REFERENCES [dbo].[BG_Guarantee] ([GuaranteeID])

ALTER TABLE [dbo].[BG_Collateral] CHECK CONSTRAINT [FK_BG_Collateral_Guarantee]

ALTER TABLE [dbo].[BG_CollateralMovement]  WITH CHECK ADD  CONSTRAINT [FK_BG_CollateralMovement_Collateral] FOREIGN KEY([CollateralID])
REFERENCES [dbo].[BG_Collateral] ([CollateralID])

ALTER TABLE [dbo].[BG_CollateralMovement] CHECK CONSTRAINT [FK_BG_CollateralMovement_Collateral]

ALTER TABLE [dbo].[BG_Guarantee]  WITH CHECK ADD  CONSTRAINT [FK_BG_Type] FOREIGN KEY([TypeID])
REFERENCES [dbo].[BG_Type] ([TypeID])

ALTER TABLE [dbo].[BG_Guarantee] CHECK CONSTRAINT [FK_BG_Type]

ALTER TABLE [dbo].[BG_AccountMapping]  WITH CHECK ADD FOREIGN KEY([RuleCode])
REFERENCES [dbo].[BG_AccountRule] ([RuleCode])

ALTER TABLE [dbo].[BG_Attachment]  WITH CHECK ADD FOREIGN KEY([GuaranteeID])
REFERENCES [dbo].[BG_Guarantee] ([GuaranteeID])

ALTER TABLE [dbo].[BG_Charge]  WITH CHECK ADD  CONSTRAINT [FK_BG_Charge_Guarantee] FOREIGN KEY([GuaranteeID])
REFERENCES [dbo].[BG_Guarantee] ([GuaranteeID])

ALTER TABLE [dbo].[BG_Charge] CHECK CONSTRAINT [FK_BG_Charge_Guarantee]

ALTER TABLE [dbo].[BG_OperationJournalLine]  WITH CHECK ADD  CONSTRAINT [CK_BG_OperationJournalLine_Amounts] CHECK  (([Debit]>(0) AND [Credit]=(0) OR [Credit]>(0) AND [Debit]=(0)))

ALTER TABLE [dbo].[BG_OperationJournalLine] CHECK CONSTRAINT [CK_BG_OperationJournalLine_Amounts]

ALTER TABLE [dbo].[BG_AccountingLink]  WITH CHECK ADD  CONSTRAINT [CK_BG_Link_Source] CHECK  (([SourceKind]='M' OR [SourceKind]='C' OR [SourceKind]='O'))

ALTER TABLE [dbo].[BG_AccountingLink] CHECK CONSTRAINT [CK_BG_Link_Source]

ALTER TABLE [dbo].[BG_Operation]  WITH CHECK ADD  CONSTRAINT [CK_BG_Operation_Amount] CHECK  (([Amount]>=(0)))

ALTER TABLE [dbo].[BG_Operation] CHECK CONSTRAINT [CK_BG_Operation_Amount]

ALTER TABLE [dbo].[BG_Operation]  WITH CHECK ADD  CONSTRAINT [CK_BG_Operation_Type] CHECK  (([OperationType]=(9) OR [OperationType]=(7) OR [OperationType]=(6) OR [OperationType]=(5) OR [OperationType]=(4) OR [OperationType]=(3) OR [OperationType]=(2) OR [OperationType]=(1) OR [OperationType]=(0)))

ALTER TABLE [dbo].[BG_Operation] CHECK CONSTRAINT [CK_BG_Operation_Type]

ALTER TABLE [dbo].[BG_ManualJournalLine]  WITH CHECK ADD  CONSTRAINT [CK_BG_ManualJournal_Amount] CHECK  (([Debit]>=(0) AND [Credit]>=(0) AND NOT ([Debit]>(0) AND [Credit]>(0))))

ALTER TABLE [dbo].[BG_ManualJournalLine] CHECK CONSTRAINT [CK_BG_ManualJournal_Amount]

ALTER TABLE [dbo].[BG_Collateral]  WITH CHECK ADD  CONSTRAINT [CK_BG_Collateral_Amount] CHECK  (([OriginalAmount]>(0) AND [RemainingAmount]>=(0) AND [RemainingAmount]<=[OriginalAmount]))

ALTER TABLE [dbo].[BG_Collateral] CHECK CONSTRAINT [CK_BG_Collateral_Amount]

ALTER TABLE [dbo].[BG_CollateralMovement]  WITH CHECK ADD  CONSTRAINT [CK_BG_CollateralMovement_Amount] CHECK  (([Amount]>(0)))

ALTER TABLE [dbo].[BG_CollateralMovement] CHECK CONSTRAINT [CK_BG_CollateralMovement_Amount]

ALTER TABLE [dbo].[BG_CollateralMovement]  WITH CHECK ADD  CONSTRAINT [CK_BG_CollateralMovement_Type] CHECK  (([MovementType]=(2) OR [MovementType]=(1)))

ALTER TABLE [dbo].[BG_CollateralMovement] CHECK CONSTRAINT [CK_BG_CollateralMovement_Type]

ALTER TABLE [dbo].[BG_Guarantee]  WITH CHECK ADD  CONSTRAINT [CK_BG_Amount] CHECK  (([OriginalAmount]>(0) AND [CurrentAmount]>=(0)))

ALTER TABLE [dbo].[BG_Guarantee] CHECK CONSTRAINT [CK_BG_Amount]

ALTER TABLE [dbo].[BG_Guarantee]  WITH CHECK ADD  CONSTRAINT [CK_BG_Date] CHECK  (([ExpiryDate] like '[12][0-9][0-9][0-9]/[01][0-9]/[0-3][0-9]'))

ALTER TABLE [dbo].[BG_Guarantee] CHECK CONSTRAINT [CK_BG_Date]

ALTER TABLE [dbo].[BG_Guarantee]  WITH CHECK ADD  CONSTRAINT [CK_BG_Direction] CHECK  (([Direction]=(2) OR [Direction]=(1)))

ALTER TABLE [dbo].[BG_Guarantee] CHECK CONSTRAINT [CK_BG_Direction]

ALTER TABLE [dbo].[BG_Guarantee]  WITH CHECK ADD  CONSTRAINT [CK_BG_SourceKind] CHECK  (([SourceKind]=(2) OR [SourceKind]=(1)))

ALTER TABLE [dbo].[BG_Guarantee] CHECK CONSTRAINT [CK_BG_SourceKind]

ALTER TABLE [dbo].[BG_Guarantee]  WITH CHECK ADD  CONSTRAINT [CK_BG_Status] CHECK  (([Status]=(6) OR [Status]=(5) OR [Status]=(4) OR [Status]=(3) OR [Status]=(1) OR [Status]=(0)))

ALTER TABLE [dbo].[BG_Guarantee] CHECK CONSTRAINT [CK_BG_Status]

ALTER TABLE [dbo].[BG_Charge]  WITH CHECK ADD  CONSTRAINT [CK_BG_Charge_Amount] CHECK  (([Amount]>(0)))

ALTER TABLE [dbo].[BG_Charge] CHECK CONSTRAINT [CK_BG_Charge_Amount]";
// Among the checks just sent, the ExpiryDate pattern needs four digits starting with 1 or 2, a
// slash, two digits starting with 0 or 1, a slash, and two digits starting with 0 to 3. A value
// separated by dashes therefore fails. Status accepts 0, 1, 3, 4, 5 or 6, and both Direction and
// SourceKind accept only 1 or 2.
ExecuteCommand(FixSQL);
// If BG_Operation is absent, RAISERROR at severity 16 raises an error with the stored message and
// adds nothing. If COL_LENGTH already finds PreviousExpiryDate, the ALTER is skipped, so running
// this script again leaves the table unchanged. The column is nullable, so existing operation rows
// get null.
FixSQL = @"IF OBJECT_ID(N'dbo.BG_Operation',N'U') IS NULL
                            BEGIN
                                RAISERROR(N'جدول BG_Operation وجود ندارد؛ ابتدا اسکریپت نصب ضمانت‌نامه اجرا شود.', 16, 1);
                                        END
                                        ELSE IF COL_LENGTH('dbo.BG_Operation','PreviousExpiryDate') IS NULL
                            BEGIN
                                ALTER TABLE dbo.BG_Operation ADD PreviousExpiryDate char(10) NULL;
                                        END;
                                        SELECT CASE WHEN COL_LENGTH('dbo.BG_Operation','PreviousExpiryDate') IS NOT NULL
                                            THEN N'ستون تاریخ انقضای قبلی نصب شده است.' ELSE N'نصب تکمیل نشده است.' END AS Result; ";
// The script ends with a SELECT that returns one row in a Result column, holding one of two stored
// messages depending on whether the column now exists.
ExecuteCommand(FixSQL);

        }
    }
}
