/*
 * Builds the SQL Server tables for guarantee records and their operations, journal lines,
 * collateral, charges, attachments and account mappings, as part of the partial FixTables class.
 * BG sends twelve CREATE TABLE statements through ExecuteCommand one at a time, reusing a single
 * sql variable. It then sends one large batch that adds defaults, foreign keys and check
 * constraints. The order is required: every constraint names tables that must already exist, so
 * the final batch has to run after all the creates.
 */
using System.Data.SqlClient;
using Dorsanex.Core;
using Dorsanex.Data;

namespace Dorsanex.Data
{
    public partial class FixTables
    {

        /// <summary>
        /// Assumes none of these tables exist yet, because SQL Server rejects CREATE TABLE for an
        /// existing name; how such an error surfaces is up to ExecuteCommand. Foreign keys are
        /// added only in the final batch, so the tables can be created in any order, for example
        /// BG_OperationJournalLine before the BG_Operation and BG_Guarantee tables it references.
        /// </summary>
        void BG()
        {
            // TypeID has no IDENTITY and no default, so callers must supply each id. IsActive
            // receives a default of 1 in the final batch.
            var sql ="CREATE TABLE [dbo].[BG_Type](\r\n\t[TypeID] [int] NOT NULL,\r\n\t[Title] [nvarchar](100) NOT NULL,\r\n\t[IsActive] [bit] NOT NULL,\r\n CONSTRAINT [PK_BG_Type] PRIMARY KEY CLUSTERED \r\n(\r\n\t[TypeID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            // Each table gets its own ExecuteCommand call, so a failure partway through leaves the
            // earlier tables in place.
            ExecuteCommand(sql);



            // LineID gets no newid() default in the final batch, unlike BG_ManualJournalLine, so
            // inserts must supply it. decimal(26, 6) holds up to 20 digits before the point and 6
            // after it.
            sql = "CREATE TABLE [dbo].[BG_OperationJournalLine](\r\n\t[LineID] [uniqueidentifier] NOT NULL,\r\n\t[OperationID] [uniqueidentifier] NOT NULL,\r\n\t[GuaranteeID] [uniqueidentifier] NOT NULL,\r\n\t[LineNo] [int] NOT NULL,\r\n\t[GAccID] [uniqueidentifier] NOT NULL,\r\n\t[GSubDetailID] [uniqueidentifier] NULL,\r\n\t[GSubDetailID5] [uniqueidentifier] NULL,\r\n\t[GSubDetailID6] [uniqueidentifier] NULL,\r\n\t[Debit] [decimal](26, 6) NOT NULL,\r\n\t[Credit] [decimal](26, 6) NOT NULL,\r\n\t[Description] [nvarchar](1000) NULL,\r\n CONSTRAINT [PK_BG_OperationJournalLine] PRIMARY KEY CLUSTERED \r\n(\r\n\t[LineID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(sql);



            // SourceKind here is a char(1) limited to 'M', 'C' or 'O' by CK_BG_Link_Source, unlike
            // the tinyint SourceKind on BG_Guarantee. datetime2(0) keeps whole seconds only.
            sql = "CREATE TABLE [dbo].[BG_AccountingLink](\r\n\t[LinkID] [uniqueidentifier] NOT NULL,\r\n\t[GuaranteeID] [uniqueidentifier] NOT NULL,\r\n\t[SourceKind] [char](1) NOT NULL,\r\n\t[SourceID] [uniqueidentifier] NOT NULL,\r\n\t[RuleCode] [varchar](25) NULL,\r\n\t[GSanadID] [uniqueidentifier] NOT NULL,\r\n\t[FinancialYear] [int] NOT NULL,\r\n\t[CreatedBy] [uniqueidentifier] NOT NULL,\r\n\t[CreatedAt] [datetime2](0) NOT NULL,\r\n\t[IsActive] [bit] NOT NULL,\r\n CONSTRAINT [PK_BG_AccountingLink] PRIMARY KEY CLUSTERED \r\n(\r\n\t[LinkID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(sql);



            // The final batch limits Amount to zero or more, but it places no check on Delta, so
            // Delta may be negative. OperationType must be one of 0 through 7 or 9; any other
            // value, such as 8, is rejected.
            sql = "CREATE TABLE [dbo].[BG_Operation](\r\n\t[OperationID] [uniqueidentifier] NOT NULL,\r\n\t[FinancialYear] [int] NOT NULL,\r\n\t[GuaranteeID] [uniqueidentifier] NOT NULL,\r\n\t[OperationType] [tinyint] NOT NULL,\r\n\t[OperationDate] [char](10) NOT NULL,\r\n\t[EffectiveDate] [char](10) NOT NULL,\r\n\t[Amount] [decimal](26, 6) NOT NULL,\r\n\t[Delta] [decimal](26, 6) NOT NULL,\r\n\t[NewExpiryDate] [char](10) NULL,\r\n\t[ReferenceNo] [nvarchar](100) NULL,\r\n\t[Description] [nvarchar](1000) NULL,\r\n\t[CreatedBy] [uniqueidentifier] NOT NULL,\r\n\t[CreatedAt] [datetime2](0) NOT NULL,\r\n\t[IsReversed] [bit] NOT NULL,\r\n CONSTRAINT [PK_BG_Operation] PRIMARY KEY CLUSTERED \r\n(\r\n\t[OperationID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(sql);



            // GAccID is nullable here but NOT NULL in BG_OperationJournalLine. The amount check on
            // this table is also looser than the one on operation journal lines.
            sql = "CREATE TABLE [dbo].[BG_ManualJournalLine](\r\n\t[LineID] [uniqueidentifier] NOT NULL,\r\n\t[GuaranteeID] [uniqueidentifier] NOT NULL,\r\n\t[LineNo] [int] NOT NULL,\r\n\t[GAccID] [uniqueidentifier] NULL,\r\n\t[GSubDetailID] [uniqueidentifier] NULL,\r\n\t[GSubDetailID5] [uniqueidentifier] NULL,\r\n\t[GSubDetailID6] [uniqueidentifier] NULL,\r\n\t[Debit] [decimal](26, 6) NOT NULL,\r\n\t[Credit] [decimal](26, 6) NOT NULL,\r\n\t[Description] [nvarchar](1000) NULL,\r\n CONSTRAINT [PK_BG_ManualJournalLine] PRIMARY KEY CLUSTERED \r\n(\r\n\t[LineID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(sql);



            // CK_BG_Collateral_Amount requires OriginalAmount > 0 and 0 <= RemainingAmount <=
            // OriginalAmount. For example, with OriginalAmount 1000, a RemainingAmount of 1200 or
            // -1 fails and 0 passes.
            sql = "CREATE TABLE [dbo].[BG_Collateral](\r\n\t[CollateralID] [uniqueidentifier] NOT NULL,\r\n\t[GuaranteeID] [uniqueidentifier] NOT NULL,\r\n\t[Kind] [nvarchar](100) NOT NULL,\r\n\t[ReferenceNo] [nvarchar](100) NULL,\r\n\t[Description] [nvarchar](500) NULL,\r\n\t[OriginalAmount] [decimal](26, 6) NOT NULL,\r\n\t[RemainingAmount] [decimal](26, 6) NOT NULL,\r\n\t[BlockDate] [char](10) NOT NULL,\r\n\t[CreatedBy] [uniqueidentifier] NOT NULL,\r\n\t[CreatedAt] [datetime2](0) NOT NULL,\r\n CONSTRAINT [PK_BG_Collateral] PRIMARY KEY CLUSTERED \r\n(\r\n\t[CollateralID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(sql);



            // Movements reference BG_Collateral and not BG_Guarantee directly, so a movement
            // reaches its guarantee only through its collateral row. MovementType must be 1 or 2,
            // and Amount must be greater than zero.
            sql = "CREATE TABLE [dbo].[BG_CollateralMovement](\r\n\t[MovementID] [uniqueidentifier] NOT NULL,\r\n\t[FinancialYear] [int] NOT NULL,\r\n\t[CollateralID] [uniqueidentifier] NOT NULL,\r\n\t[MovementType] [tinyint] NOT NULL,\r\n\t[MovementDate] [char](10) NOT NULL,\r\n\t[Amount] [decimal](26, 6) NOT NULL,\r\n\t[Description] [nvarchar](500) NULL,\r\n\t[CreatedBy] [uniqueidentifier] NOT NULL,\r\n\t[CreatedAt] [datetime2](0) NOT NULL,\r\n CONSTRAINT [PK_BG_CollateralMovement] PRIMARY KEY CLUSTERED \r\n(\r\n\t[MovementID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(sql);



            // InternalNo is IDENTITY(1,1), so the server numbers rows 1, 2, 3 and so on, and
            // inserts must not supply it. RowVersion is a timestamp (rowversion) column that SQL
            // Server changes on every update of the row. Notes is nvarchar(max), which is why
            // TEXTIMAGE_ON is given.
            sql = "CREATE TABLE [dbo].[BG_Guarantee](\r\n\t[GuaranteeID] [uniqueidentifier] NOT NULL,\r\n\t[InternalNo] [bigint] IDENTITY(1,1) NOT NULL,\r\n\t[FinancialYear] [int] NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NOT NULL,\r\n\t[Direction] [tinyint] NOT NULL,\r\n\t[TypeID] [int] NOT NULL,\r\n\t[BankNo] [nvarchar](100) NULL,\r\n\t[BankName] [nvarchar](200) NOT NULL,\r\n\t[Branch] [nvarchar](150) NULL,\r\n\t[ApplicantName] [nvarchar](250) NOT NULL,\r\n\t[BeneficiaryName] [nvarchar](250) NOT NULL,\r\n\t[ContractNo] [nvarchar](100) NULL,\r\n\t[ProjectName] [nvarchar](250) NULL,\r\n\t[CurrencyCode] [nvarchar](12) NOT NULL,\r\n\t[OriginalAmount] [decimal](26, 6) NOT NULL,\r\n\t[CurrentAmount] [decimal](26, 6) NOT NULL,\r\n\t[IssueDate] [char](10) NULL,\r\n\t[StartDate] [char](10) NULL,\r\n\t[ExpiryDate] [char](10) NOT NULL,\r\n\t[ClaimDeadline] [char](10) NULL,\r\n\t[Subject] [nvarchar](1000) NOT NULL,\r\n\t[OriginalLocation] [nvarchar](250) NULL,\r\n\t[Notes] [nvarchar](max) NULL,\r\n\t[Status] [tinyint] NOT NULL,\r\n\t[CreatedBy] [uniqueidentifier] NOT NULL,\r\n\t[CreatedAt] [datetime2](0) NOT NULL,\r\n\t[ModifiedAt] [datetime2](0) NULL,\r\n\t[RowVersion] [timestamp] NOT NULL,\r\n\t[SourceKind] [tinyint] NOT NULL,\r\n\t[SourceName] [nvarchar](250) NULL,\r\n\t[BankAccountID] [uniqueidentifier] NULL,\r\n\t[CounterpartySubDetailID] [uniqueidentifier] NULL,\r\n\t[CounterpartyName] [nvarchar](250) NULL,\r\n\t[ProjectSubDetailID] [uniqueidentifier] NULL,\r\n\t[ContractSubDetailID] [uniqueidentifier] NULL,\r\n\t[CurrencyTypeID] [uniqueidentifier] NULL,\r\n CONSTRAINT [PK_BG_Guarantee] PRIMARY KEY CLUSTERED \r\n(\r\n\t[GuaranteeID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";
            ExecuteCommand(sql);



            // The composite key allows only one row per GCompanyID, FinancialYear and RuleCode.
            // IsEnabled defaults to 0, so a mapping inserted without that column starts disabled.
            // RuleCode must exist in BG_AccountRule.
            sql = "CREATE TABLE [dbo].[BG_AccountMapping](\r\n\t[GCompanyID] [uniqueidentifier] NOT NULL,\r\n\t[FinancialYear] [int] NOT NULL,\r\n\t[RuleCode] [varchar](25) NOT NULL,\r\n\t[DebitGAccID] [uniqueidentifier] NULL,\r\n\t[CreditGAccID] [uniqueidentifier] NULL,\r\n\t[DebitGSubDetailID] [uniqueidentifier] NULL,\r\n\t[CreditGSubDetailID] [uniqueidentifier] NULL,\r\n\t[DebitGSubDetailID5] [uniqueidentifier] NULL,\r\n\t[CreditGSubDetailID5] [uniqueidentifier] NULL,\r\n\t[DebitGSubDetailID6] [uniqueidentifier] NULL,\r\n\t[CreditGSubDetailID6] [uniqueidentifier] NULL,\r\n\t[IsEnabled] [bit] NOT NULL,\r\n CONSTRAINT [PK_BG_AccountMapping] PRIMARY KEY CLUSTERED \r\n(\r\n\t[GCompanyID] ASC,\r\n\t[FinancialYear] ASC,\r\n\t[RuleCode] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(sql);



            // BG_AccountMapping rows reference this table by RuleCode, so a rule must be inserted
            // before any mapping that uses it.
            sql = "CREATE TABLE [dbo].[BG_AccountRule](\r\n\t[RuleCode] [varchar](25) NOT NULL,\r\n\t[Title] [nvarchar](150) NOT NULL,\r\n CONSTRAINT [PK_BG_AccountRule] PRIMARY KEY CLUSTERED \r\n(\r\n\t[RuleCode] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(sql);



            // The primary key has no explicit name, so SQL Server generates one. Anything that
            // later drops or alters it has to look that name up first. FileData is NOT NULL, so
            // every attachment row must carry file bytes.
            sql = "CREATE TABLE [dbo].[BG_Attachment](\r\n\t[AttachmentID] [uniqueidentifier] NOT NULL,\r\n\t[GuaranteeID] [uniqueidentifier] NOT NULL,\r\n\t[FileName] [nvarchar](260) NOT NULL,\r\n\t[FileData] [varbinary](max) NOT NULL,\r\n\t[Description] [nvarchar](250) NULL,\r\n\t[CreatedBy] [uniqueidentifier] NOT NULL,\r\n\t[CreatedAt] [datetime2](0) NOT NULL,\r\nPRIMARY KEY CLUSTERED \r\n(\r\n\t[AttachmentID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";
            ExecuteCommand(sql);



            // ChargeType is free text rather than a key into another table. The final batch
            // requires Amount to be greater than zero.
            sql = "CREATE TABLE [dbo].[BG_Charge](\r\n\t[ChargeID] [uniqueidentifier] NOT NULL,\r\n\t[FinancialYear] [int] NOT NULL,\r\n\t[GuaranteeID] [uniqueidentifier] NOT NULL,\r\n\t[ChargeDate] [char](10) NOT NULL,\r\n\t[ChargeType] [nvarchar](80) NOT NULL,\r\n\t[Amount] [decimal](26, 6) NOT NULL,\r\n\t[Description] [nvarchar](500) NULL,\r\n\t[CreatedBy] [uniqueidentifier] NOT NULL,\r\n\t[CreatedAt] [datetime2](0) NOT NULL,\r\n CONSTRAINT [PK_BG_Charge] PRIMARY KEY CLUSTERED \r\n(\r\n\t[ChargeID] ASC\r\n) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(sql);




            sql= "ALTER TABLE [dbo].[BG_Type] ADD  CONSTRAINT [DF_BG_Type_Active]  DEFAULT ((1)) FOR [IsActive]\r\n\r\nALTER TABLE [dbo].[BG_OperationJournalLine] ADD  CONSTRAINT [DF_BG_OperationJournalLine_Debit]  DEFAULT ((0)) FOR [Debit]\r\n\r\nALTER TABLE [dbo].[BG_OperationJournalLine] ADD  CONSTRAINT [DF_BG_OperationJournalLine_Credit]  DEFAULT ((0)) FOR [Credit]\r\n\r\nALTER TABLE [dbo].[BG_AccountingLink] ADD  DEFAULT (newid()) FOR [LinkID]\r\n\r\nALTER TABLE [dbo].[BG_AccountingLink] ADD  DEFAULT (sysdatetime()) FOR [CreatedAt]\r\n\r\nALTER TABLE [dbo].[BG_AccountingLink] ADD  DEFAULT ((1)) FOR [IsActive]\r\n\r\nALTER TABLE [dbo].[BG_Operation] ADD  DEFAULT (newid()) FOR [OperationID]\r\n\r\nALTER TABLE [dbo].[BG_Operation] ADD  DEFAULT ((0)) FOR [Amount]\r\n\r\nALTER TABLE [dbo].[BG_Operation] ADD  DEFAULT ((0)) FOR [Delta]\r\n\r\nALTER TABLE [dbo].[BG_Operation] ADD  DEFAULT (sysdatetime()) FOR [CreatedAt]\r\n\r\nALTER TABLE [dbo].[BG_Operation] ADD  DEFAULT ((0)) FOR [IsReversed]\r\n\r\nALTER TABLE [dbo].[BG_ManualJournalLine] ADD  DEFAULT (newid()) FOR [LineID]\r\n\r\nALTER TABLE [dbo].[BG_ManualJournalLine] ADD  CONSTRAINT [DF_BG_ManualJournal_Debit]  DEFAULT ((0)) FOR [Debit]\r\n\r\nALTER TABLE [dbo].[BG_ManualJournalLine] ADD  CONSTRAINT [DF_BG_ManualJournal_Credit]  DEFAULT ((0)) FOR [Credit]\r\n\r\nALTER TABLE [dbo].[BG_Collateral] ADD  DEFAULT (newid()) FOR [CollateralID]\r\n\r\nALTER TABLE [dbo].[BG_Collateral] ADD  DEFAULT (sysdatetime()) FOR [CreatedAt]\r\n\r\nALTER TABLE [dbo].[BG_CollateralMovement] ADD  DEFAULT (newid()) FOR [MovementID]\r\n\r\nALTER TABLE [dbo].[BG_CollateralMovement] ADD  DEFAULT (sysdatetime()) FOR [CreatedAt]\r\n\r\nALTER TABLE [dbo].[BG_Guarantee] ADD  DEFAULT (newid()) FOR [GuaranteeID]\r\n\r\nALTER TABLE [dbo].[BG_Guarantee] ADD  CONSTRAINT [DF_BG_Currency]  DEFAULT (N'IRR') FOR [CurrencyCode]\r\n\r\nALTER TABLE [dbo].[BG_Guarantee] ADD  CONSTRAINT [DF_BG_Status]  DEFAULT ((0)) FOR [Status]\r\n\r\nALTER TABLE [dbo].[BG_Guarantee] ADD  CONSTRAINT [DF_BG_CreatedAt]  DEFAULT (sysdatetime()) FOR [CreatedAt]\r\n\r\nALTER TABLE [dbo].[BG_Guarantee] ADD  CONSTRAINT [DF_BG_SourceKind]  DEFAULT ((1)) FOR [SourceKind]\r\n\r\nALTER TABLE [dbo].[BG_AccountMapping] ADD  DEFAULT ((0)) FOR [IsEnabled]\r\n\r\nALTER TABLE [dbo].[BG_Attachment] ADD  DEFAULT (newid()) FOR [AttachmentID]\r\n\r\nALTER TABLE [dbo].[BG_Attachment] ADD  DEFAULT (sysdatetime()) FOR [CreatedAt]\r\n\r\nALTER TABLE [dbo].[BG_Charge] ADD  DEFAULT (newid()) FOR [ChargeID]\r\n\r\nALTER TABLE [dbo].[BG_Charge] ADD  DEFAULT (sysdatetime()) FOR [CreatedAt]\r\n\r\nALTER TABLE [dbo].[BG_OperationJournalLine]  WITH CHECK ADD  CONSTRAINT [FK_BG_OperationJournalLine_Guarantee] FOREIGN KEY([GuaranteeID])\r\nREFERENCES [dbo].[BG_Guarantee] ([GuaranteeID])\r\n\r\nALTER TABLE [dbo].[BG_OperationJournalLine] CHECK CONSTRAINT [FK_BG_OperationJournalLine_Guarantee]\r\n\r\nALTER TABLE [dbo].[BG_OperationJournalLine]  WITH CHECK ADD  CONSTRAINT [FK_BG_OperationJournalLine_Operation] FOREIGN KEY([OperationID])\r\nREFERENCES [dbo].[BG_Operation] ([OperationID])\r\n\r\nALTER TABLE [dbo].[BG_OperationJournalLine] CHECK CONSTRAINT [FK_BG_OperationJournalLine_Operation]\r\n\r\nALTER TABLE [dbo].[BG_AccountingLink]  WITH CHECK ADD  CONSTRAINT [FK_BG_Link_Guarantee] FOREIGN KEY([GuaranteeID])\r\nREFERENCES [dbo].[BG_Guarantee] ([GuaranteeID])\r\n\r\nALTER TABLE [dbo].[BG_AccountingLink] CHECK CONSTRAINT [FK_BG_Link_Guarantee]\r\n\r\nALTER TABLE [dbo].[BG_Operation]  WITH CHECK ADD  CONSTRAINT [FK_BG_Operation_Guarantee] FOREIGN KEY([GuaranteeID])\r\nREFERENCES [dbo].[BG_Guarantee] ([GuaranteeID])\r\n\r\nALTER TABLE [dbo].[BG_Operation] CHECK CONSTRAINT [FK_BG_Operation_Guarantee]\r\n\r\nALTER TABLE [dbo].[BG_ManualJournalLine]  WITH CHECK ADD  CONSTRAINT [FK_BG_ManualJournal_Guarantee] FOREIGN KEY([GuaranteeID])\r\nREFERENCES [dbo].[BG_Guarantee] ([GuaranteeID])\r\n\r\nALTER TABLE [dbo].[BG_ManualJournalLine] CHECK CONSTRAINT [FK_BG_ManualJournal_Guarantee]\r\n\r\nALTER TABLE [dbo].[BG_Collateral]  WITH CHECK ADD  CONSTRAINT [FK_BG_Collateral_Guarantee] FOREIGN KEY([GuaranteeID])\r\nREFERENCES [dbo].[BG_Guarantee] ([GuaranteeID])\r\n\r\nALTER TABLE [dbo].[BG_Collateral] CHECK CONSTRAINT [FK_BG_Collateral_Guarantee]\r\n\r\nALTER TABLE [dbo].[BG_CollateralMovement]  WITH CHECK ADD  CONSTRAINT [FK_BG_CollateralMovement_Collateral] FOREIGN KEY([CollateralID])\r\nREFERENCES [dbo].[BG_Collateral] ([CollateralID])\r\n\r\nALTER TABLE [dbo].[BG_CollateralMovement] CHECK CONSTRAINT [FK_BG_CollateralMovement_Collateral]\r\n\r\nALTER TABLE [dbo].[BG_Guarantee]  WITH CHECK ADD  CONSTRAINT [FK_BG_Type] FOREIGN KEY([TypeID])\r\nREFERENCES [dbo].[BG_Type] ([TypeID])\r\n\r\nALTER TABLE [dbo].[BG_Guarantee] CHECK CONSTRAINT [FK_BG_Type]\r\n\r\nALTER TABLE [dbo].[BG_AccountMapping]  WITH CHECK ADD FOREIGN KEY([RuleCode])\r\nREFERENCES [dbo].[BG_AccountRule] ([RuleCode])\r\n\r\nALTER TABLE [dbo].[BG_Attachment]  WITH CHECK ADD FOREIGN KEY([GuaranteeID])\r\nREFERENCES [dbo].[BG_Guarantee] ([GuaranteeID])\r\n\r\nALTER TABLE [dbo].[BG_Charge]  WITH CHECK ADD  CONSTRAINT [FK_BG_Charge_Guarantee] FOREIGN KEY([GuaranteeID])\r\nREFERENCES [dbo].[BG_Guarantee] ([GuaranteeID])\r\n\r\nALTER TABLE [dbo].[BG_Charge] CHECK CONSTRAINT [FK_BG_Charge_Guarantee]\r\n\r\nALTER TABLE [dbo].[BG_OperationJournalLine]  WITH CHECK ADD  CONSTRAINT [CK_BG_OperationJournalLine_Amounts] CHECK  (([Debit]>(0) AND [Credit]=(0) OR [Credit]>(0) AND [Debit]=(0)))\r\n\r\nALTER TABLE [dbo].[BG_OperationJournalLine] CHECK CONSTRAINT [CK_BG_OperationJournalLine_Amounts]\r\n\r\nALTER TABLE [dbo].[BG_AccountingLink]  WITH CHECK ADD  CONSTRAINT [CK_BG_Link_Source] CHECK  (([SourceKind]='M' OR [SourceKind]='C' OR [SourceKind]='O'))\r\n\r\nALTER TABLE [dbo].[BG_AccountingLink] CHECK CONSTRAINT [CK_BG_Link_Source]\r\n\r\nALTER TABLE [dbo].[BG_Operation]  WITH CHECK ADD  CONSTRAINT [CK_BG_Operation_Amount] CHECK  (([Amount]>=(0)))\r\n\r\nALTER TABLE [dbo].[BG_Operation] CHECK CONSTRAINT [CK_BG_Operation_Amount]\r\n\r\nALTER TABLE [dbo].[BG_Operation]  WITH CHECK ADD  CONSTRAINT [CK_BG_Operation_Type] CHECK  (([OperationType]=(9) OR [OperationType]=(7) OR [OperationType]=(6) OR [OperationType]=(5) OR [OperationType]=(4) OR [OperationType]=(3) OR [OperationType]=(2) OR [OperationType]=(1) OR [OperationType]=(0)))\r\n\r\nALTER TABLE [dbo].[BG_Operation] CHECK CONSTRAINT [CK_BG_Operation_Type]\r\n\r\nALTER TABLE [dbo].[BG_ManualJournalLine]  WITH CHECK ADD  CONSTRAINT [CK_BG_ManualJournal_Amount] CHECK  (([Debit]>=(0) AND [Credit]>=(0) AND NOT ([Debit]>(0) AND [Credit]>(0))))\r\n\r\nALTER TABLE [dbo].[BG_ManualJournalLine] CHECK CONSTRAINT [CK_BG_ManualJournal_Amount]\r\n\r\nALTER TABLE [dbo].[BG_Collateral]  WITH CHECK ADD  CONSTRAINT [CK_BG_Collateral_Amount] CHECK  (([OriginalAmount]>(0) AND [RemainingAmount]>=(0) AND [RemainingAmount]<=[OriginalAmount]))\r\n\r\nALTER TABLE [dbo].[BG_Collateral] CHECK CONSTRAINT [CK_BG_Collateral_Amount]\r\n\r\nALTER TABLE [dbo].[BG_CollateralMovement]  WITH CHECK ADD  CONSTRAINT [CK_BG_CollateralMovement_Amount] CHECK  (([Amount]>(0)))\r\n\r\nALTER TABLE [dbo].[BG_CollateralMovement] CHECK CONSTRAINT [CK_BG_CollateralMovement_Amount]\r\n\r\nALTER TABLE [dbo].[BG_CollateralMovement]  WITH CHECK ADD  CONSTRAINT [CK_BG_CollateralMovement_Type] CHECK  (([MovementType]=(2) OR [MovementType]=(1)))\r\n\r\nALTER TABLE [dbo].[BG_CollateralMovement] CHECK CONSTRAINT [CK_BG_CollateralMovement_Type]\r\n\r\nALTER TABLE [dbo].[BG_Guarantee]  WITH CHECK ADD  CONSTRAINT [CK_BG_Amount] CHECK  (([OriginalAmount]>(0) AND [CurrentAmount]>=(0)))\r\n\r\nALTER TABLE [dbo].[BG_Guarantee] CHECK CONSTRAINT [CK_BG_Amount]\r\n\r\nALTER TABLE [dbo].[BG_Guarantee]  WITH CHECK ADD  CONSTRAINT [CK_BG_Date] CHECK  (([ExpiryDate] like '[12][0-9][0-9][0-9]/[01][0-9]/[0-3][0-9]'))\r\n\r\nALTER TABLE [dbo].[BG_Guarantee] CHECK CONSTRAINT [CK_BG_Date]\r\n\r\nALTER TABLE [dbo].[BG_Guarantee]  WITH CHECK ADD  CONSTRAINT [CK_BG_Direction] CHECK  (([Direction]=(2) OR [Direction]=(1)))\r\n\r\nALTER TABLE [dbo].[BG_Guarantee] CHECK CONSTRAINT [CK_BG_Direction]\r\n\r\nALTER TABLE [dbo].[BG_Guarantee]  WITH CHECK ADD  CONSTRAINT [CK_BG_SourceKind] CHECK  (([SourceKind]=(2) OR [SourceKind]=(1)))\r\n\r\nALTER TABLE [dbo].[BG_Guarantee] CHECK CONSTRAINT [CK_BG_SourceKind]\r\n\r\nALTER TABLE [dbo].[BG_Guarantee]  WITH CHECK ADD  CONSTRAINT [CK_BG_Status] CHECK  (([Status]=(6) OR [Status]=(5) OR [Status]=(4) OR [Status]=(3) OR [Status]=(1) OR [Status]=(0)))\r\n\r\nALTER TABLE [dbo].[BG_Guarantee] CHECK CONSTRAINT [CK_BG_Status]\r\n\r\nALTER TABLE [dbo].[BG_Charge]  WITH CHECK ADD  CONSTRAINT [CK_BG_Charge_Amount] CHECK  (([Amount]>(0)))\r\n\r\nALTER TABLE [dbo].[BG_Charge] CHECK CONSTRAINT [CK_BG_Charge_Amount]";
            // Runs only after all twelve tables exist, since almost every statement in the batch
            // names one of them.
            ExecuteCommand(sql);
        }


    }
}
