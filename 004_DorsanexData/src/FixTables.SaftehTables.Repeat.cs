/*
 * Creates the promissory-note schema step by step: the note table, its operations, the journal
 * lines per operation and the links to accounting documents, then indexes and a summary view. Each
 * statement checks the catalog first, so running it again leaves existing objects as they are.
 * Each statement goes to the database through its own ExecuteCommand call, in a fixed order,
 * because later tables and indexes reference earlier ones.
 */
namespace Dorsanex.Data {
    using System.Data.SqlClient;


    public partial class FixTables {
        /// <summary>
        /// Each CREATE is wrapped in an OBJECT_ID test, so an existing table is never altered.
        /// Column or constraint changes to a table that already exists are not applied here.
        /// </summary>
        private void SaftehTables() {
            // Tables must be executed in this exact order because of FKs.

            string sql1 = @"IF OBJECT_ID(N'dbo.BT_Safteh',N'U') IS NULL
BEGIN
 CREATE TABLE dbo.BT_Safteh(
  NoteID uniqueidentifier NOT NULL CONSTRAINT PK_BT_Safteh PRIMARY KEY,
  InternalNo bigint IDENTITY(1,1) NOT NULL,
  GCompanyID uniqueidentifier NOT NULL,
  FinancialYear int NOT NULL,
  Direction tinyint NOT NULL,
  Purpose tinyint NOT NULL,
  NoteNumber nvarchar(80) NOT NULL,
  TreasuryNumber nvarchar(80) NULL,
  IssueDate char(10) NOT NULL,
  DueDate char(10) NULL,
  OnDemand bit NOT NULL CONSTRAINT DF_BT_Safteh_OnDemand DEFAULT(0),
  FaceAmount decimal(26,0) NOT NULL,
  RemainingAmount decimal(26,0) NOT NULL,
  CounterpartyID uniqueidentifier NOT NULL,
  CounterpartyName nvarchar(250) NOT NULL,
  ContractID uniqueidentifier NULL,
  ContractName nvarchar(250) NULL,
  ProjectID uniqueidentifier NULL,
  ProjectName nvarchar(250) NULL,
  Subject nvarchar(1000) NOT NULL,
  Custodian nvarchar(250) NULL,
  Notes nvarchar(max) NULL,
  Status tinyint NOT NULL CONSTRAINT DF_BT_Safteh_Status DEFAULT(1),
  CreatedBy uniqueidentifier NOT NULL,
  CreatedAt datetime2(0) NOT NULL CONSTRAINT DF_BT_Safteh_Created DEFAULT SYSDATETIME(),
  ModifiedAt datetime2(0) NULL,
  RowVersion rowversion NOT NULL,
  CONSTRAINT CK_BT_Safteh_Dir CHECK(Direction IN(1,2)),
  CONSTRAINT CK_BT_Safteh_Purpose CHECK(Purpose IN(1,2)),
  CONSTRAINT CK_BT_Safteh_Status CHECK(Status IN(1,2,3,4,5,6)),
  CONSTRAINT CK_BT_Safteh_Money CHECK(FaceAmount>0 AND RemainingAmount>=0 AND RemainingAmount<=FaceAmount),
  CONSTRAINT CK_BT_Safteh_Due CHECK(OnDemand=1 OR DueDate IS NOT NULL)
 );
END; ";
            ExecuteCommand(sql1);

            // Operations reference BT_Safteh, so this table can only be created after the note
            // table exists.
            string sql2 = @"IF OBJECT_ID(N'dbo.BT_SaftehOperation',N'U') IS NULL
BEGIN
 CREATE TABLE dbo.BT_SaftehOperation(
  OperationID uniqueidentifier NOT NULL CONSTRAINT PK_BT_SaftehOperation PRIMARY KEY,
  NoteID uniqueidentifier NOT NULL,
  FinancialYear int NOT NULL,
  OperationType tinyint NOT NULL,
  OperationDate char(10) NOT NULL,
  Amount decimal(26,0) NOT NULL DEFAULT(0),
  ReferenceNo nvarchar(100) NULL,
  NextPartyID uniqueidentifier NULL,
  [Description] nvarchar(1000) NULL,
  CreatedBy uniqueidentifier NOT NULL,
  CreatedAt datetime2(0) NOT NULL DEFAULT SYSDATETIME(),
  IsReversed bit NOT NULL DEFAULT(0),
  CONSTRAINT FK_BT_SaftehOperation_Note FOREIGN KEY(NoteID) REFERENCES dbo.BT_Safteh(NoteID),
  CONSTRAINT CK_BT_SaftehOperation_Type CHECK(OperationType IN(0,1,2,3,4,5,6)),
  CONSTRAINT CK_BT_SaftehOperation_Amount CHECK(Amount>=0)
 );
END; ";
            ExecuteCommand(sql2);

            // The amount check requires exactly one side of each line to be positive. Debit 500
            // with Credit 0 is accepted, Debit 0 with Credit 0 is rejected, and so is Debit 500
            // with Credit 20. Within one operation, LineNo values must be unique.
            string sql3 = @"IF OBJECT_ID(N'dbo.BT_SaftehJournalLine',N'U') IS NULL
BEGIN
 CREATE TABLE dbo.BT_SaftehJournalLine(
  LineID uniqueidentifier NOT NULL CONSTRAINT PK_BT_SaftehJournalLine PRIMARY KEY,
  OperationID uniqueidentifier NOT NULL,
  [LineNo] int NOT NULL,
  GAccID uniqueidentifier NOT NULL,
  GSubDetailID uniqueidentifier NULL,
  GSubDetailID5 uniqueidentifier NULL,
  GSubDetailID6 uniqueidentifier NULL,
  Debit decimal(26,0) NOT NULL,
  Credit decimal(26,0) NOT NULL,
  [Description] nvarchar(500) NULL,
  CONSTRAINT FK_BT_SaftehJournal_Operation FOREIGN KEY(OperationID) REFERENCES dbo.BT_SaftehOperation(OperationID),
  CONSTRAINT UQ_BT_SaftehJournal_Line UNIQUE(OperationID,[LineNo]),
  CONSTRAINT CK_BT_SaftehJournal_Amounts CHECK(Debit>=0 AND Credit>=0 AND ((Debit>0 AND Credit=0) OR (Credit>0 AND Debit=0)))
 );
END; ";
            ExecuteCommand(sql3);

            // Links reference both notes and operations, so this table must come after both of
            // them.
            string sql4 = @"IF OBJECT_ID(N'dbo.BT_SaftehAccountingLink',N'U') IS NULL
BEGIN
 CREATE TABLE dbo.BT_SaftehAccountingLink(
  LinkID uniqueidentifier NOT NULL CONSTRAINT PK_BT_SaftehLink PRIMARY KEY,
  NoteID uniqueidentifier NOT NULL,
  OperationID uniqueidentifier NOT NULL,
  GSanadID uniqueidentifier NOT NULL,
  FinancialYear int NOT NULL,
  CreatedBy uniqueidentifier NOT NULL,
  CreatedAt datetime2(0) NOT NULL DEFAULT SYSDATETIME(),
  IsActive bit NOT NULL DEFAULT(1),
  CONSTRAINT FK_BT_SaftehLink_Note FOREIGN KEY(NoteID) REFERENCES dbo.BT_Safteh(NoteID),
  CONSTRAINT FK_BT_SaftehLink_Operation FOREIGN KEY(OperationID) REFERENCES dbo.BT_SaftehOperation(OperationID)
 );
END; ";
            ExecuteCommand(sql4);

            // The same NoteNumber may appear once as issued and once as received (different
            // Direction) within a company. A second note with the same number and direction in
            // that company is rejected.
            string idx1 = @"IF NOT EXISTS(SELECT 1 FROM sys.indexes WHERE object_id=OBJECT_ID('dbo.BT_Safteh') AND name='UX_BT_Safteh_No')
 CREATE UNIQUE INDEX UX_BT_Safteh_No ON dbo.BT_Safteh(GCompanyID,Direction,NoteNumber); ";
            ExecuteCommand(idx1);

            // Status and DueDate come after GCompanyID in the key, and RemainingAmount is stored
            // in the index as an included column.
            string idx2 = @"IF NOT EXISTS(SELECT 1 FROM sys.indexes WHERE object_id=OBJECT_ID('dbo.BT_Safteh') AND name='IX_BT_Safteh_Due')
 CREATE INDEX IX_BT_Safteh_Due ON dbo.BT_Safteh(GCompanyID,Status,DueDate) INCLUDE(RemainingAmount); ";
            ExecuteCommand(idx2);

            string idx3 = @"IF NOT EXISTS(SELECT 1 FROM sys.indexes WHERE object_id=OBJECT_ID('dbo.BT_SaftehOperation') AND name='IX_BT_SaftehOperation_Note')
 CREATE INDEX IX_BT_SaftehOperation_Note ON dbo.BT_SaftehOperation(NoteID,CreatedAt); ";
            ExecuteCommand(idx3);

            // This filtered unique index allows only one active link per operation. Links with
            // IsActive=0 are outside the filter, so an operation can have any number of inactive
            // links next to its single active one.
            string idx4 = @"IF NOT EXISTS(SELECT 1 FROM sys.indexes WHERE object_id=OBJECT_ID('dbo.BT_SaftehAccountingLink') AND name='UX_BT_SaftehLink_Operation')
 CREATE UNIQUE INDEX UX_BT_SaftehLink_Operation ON dbo.BT_SaftehAccountingLink(OperationID) WHERE IsActive=1; ";
            ExecuteCommand(idx4);

            // In SQL Server, CREATE VIEW must be the first statement in its batch. It is therefore
            // run through EXEC, which creates a minimal view only when none exists. That way the
            // ALTER VIEW below always has a view to change.
            string sqlViewShell = @"IF OBJECT_ID(N'dbo.vBT_SaftehSummary',N'V') IS NULL
 EXEC(N'CREATE VIEW dbo.vBT_SaftehSummary AS SELECT NoteID FROM dbo.BT_Safteh'); ";
            ExecuteCommand(sqlViewShell);

            string sqlView0 = "IF OBJECT_ID(N'dbo.vBT_SaftehSummary',N'V') IS NULL EXEC(N'Create View vBT_SaftehSummary as Select 1')";
            ExecuteCommand(sqlView0);

            // Direction 1 and Purpose 1 get their own titles, and any other value falls to the
            // ELSE title. Status values 1 to 5 get specific titles, and 6 or anything else falls
            // to ELSE. DocumentCount counts only active links for the note, so a note with one
            // active and two inactive links shows 1.
            string sqlView = @"ALTER VIEW dbo.vBT_SaftehSummary AS
 SELECT n.NoteID,n.InternalNo,n.GCompanyID,n.FinancialYear,n.Direction,
 CASE n.Direction WHEN 1 THEN N'صادره' ELSE N'دریافتی' END AS DirectionTitle,
 n.Purpose,CASE n.Purpose WHEN 1 THEN N'تضمینی' ELSE N'بابت بدهی' END AS PurposeTitle,
 n.NoteNumber,n.TreasuryNumber,n.IssueDate,n.DueDate,n.OnDemand,n.FaceAmount,n.RemainingAmount,
 n.CounterpartyID,n.CounterpartyName,n.ContractID,n.ContractName,n.ProjectID,n.ProjectName,
 n.Subject,n.Custodian,n.Status,
 CASE n.Status WHEN 1 THEN N'فعال' WHEN 2 THEN N'انتقال‌یافته' WHEN 3 THEN N'مسترد'
 WHEN 4 THEN N'وصول‌شده' WHEN 5 THEN N'واخواست‌شده' ELSE N'باطل' END AS StatusTitle,
 (SELECT COUNT(*) FROM dbo.BT_SaftehAccountingLink l WHERE l.NoteID=n.NoteID AND l.IsActive=1) AS DocumentCount
 FROM dbo.BT_Safteh n";
            ExecuteCommand(sqlView);
        }
    }
}
