/*
 * Creates, if absent, SQL Server tables for notes, their operations, journal lines and accounting
 * links, then adds indexes and a summary view. SaftehTables puts one T-SQL batch at a time in the
 * reused string s and passes it to ExecuteCommand. Each batch first checks OBJECT_ID or
 * sys.indexes, so a later run skips what already exists, except the final ALTER VIEW, which runs
 * every time. Each table comes after the tables its foreign keys reference, and the view exists
 * before it is altered.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables 
    {
         
		private void SaftehTables(){
// FaceAmount must be positive and RemainingAmount must stay between 0 and FaceAmount. For example,
// a face of 500 allows a remaining amount from 0 to 500 but not 600. A row needs a DueDate unless
// OnDemand is 1. Status defaults to 1, and only codes 1 to 6 pass.
string s=@"IF OBJECT_ID(N'dbo.BT_Safteh',N'U') IS NULL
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
            // This table must exist before the operation and link tables, whose foreign keys
            // reference BT_Safteh(NoteID).
            ExecuteCommand(s);
s=@"IF OBJECT_ID(N'dbo.BT_SaftehOperation',N'U') IS NULL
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
            ExecuteCommand(s);
// Each line has exactly one positive side. Debit 100 with Credit 0 passes, but 100/100 or 0/0
// fails the check. LineNo is unique within its operation.
s=@"IF OBJECT_ID(N'dbo.BT_SaftehJournalLine',N'U') IS NULL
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
            ExecuteCommand(s);
// Ties a note operation to a GSanadID. The one-active-link-per-operation rule comes from the
// filtered index created below.
s=@"IF OBJECT_ID(N'dbo.BT_SaftehAccountingLink',N'U') IS NULL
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
            ExecuteCommand(s);
// Note numbers are unique per company and direction, so one NoteNumber can appear once with
// Direction 1 and once with Direction 2.
s=@"IF NOT EXISTS(SELECT 1 FROM sys.indexes WHERE object_id=OBJECT_ID('dbo.BT_Safteh') AND name='UX_BT_Safteh_No')
 CREATE UNIQUE INDEX UX_BT_Safteh_No ON dbo.BT_Safteh(GCompanyID,Direction,NoteNumber); ";
            ExecuteCommand(s);
s=@"IF NOT EXISTS(SELECT 1 FROM sys.indexes WHERE object_id=OBJECT_ID('dbo.BT_Safteh') AND name='IX_BT_Safteh_Due')
 CREATE INDEX IX_BT_Safteh_Due ON dbo.BT_Safteh(GCompanyID,Status,DueDate) INCLUDE(RemainingAmount); ";
            ExecuteCommand(s);
s=@"IF NOT EXISTS(SELECT 1 FROM sys.indexes WHERE object_id=OBJECT_ID('dbo.BT_SaftehOperation') AND name='IX_BT_SaftehOperation_Note')
 CREATE INDEX IX_BT_SaftehOperation_Note ON dbo.BT_SaftehOperation(NoteID,CreatedAt); ";
            ExecuteCommand(s);
// Because of the IsActive=1 filter, an operation can have any number of inactive links but at most
// one active link. An active link must be deactivated before another is added.
s=@"IF NOT EXISTS(SELECT 1 FROM sys.indexes WHERE object_id=OBJECT_ID('dbo.BT_SaftehAccountingLink') AND name='UX_BT_SaftehLink_Operation')
 CREATE UNIQUE INDEX UX_BT_SaftehLink_Operation ON dbo.BT_SaftehAccountingLink(OperationID) WHERE IsActive=1; ";
            ExecuteCommand(s);
// ALTER VIEW fails on a missing view, so a placeholder is created first. The placeholder goes
// through EXEC because CREATE VIEW must be the first statement in its batch.
s=@"IF OBJECT_ID(N'dbo.vBT_SaftehSummary',N'V') IS NULL
 EXEC(N'CREATE VIEW dbo.vBT_SaftehSummary AS SELECT NoteID FROM dbo.BT_Safteh'); ";
            ExecuteCommand(s);
s=@"IF OBJECT_ID(N'dbo.vBT_SaftehSummary',N'V') IS NULL EXEC(N'Create View vBT_SaftehSummary as Select 1')";
            ExecuteCommand(s);
// The CASE expressions turn the Direction, Purpose and Status codes into display titles, and any
// Status outside 1 to 5 gets the ELSE title. DocumentCount counts only the note's active
// accounting links.
s=@"ALTER VIEW dbo.vBT_SaftehSummary AS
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
            ExecuteCommand(s);
}

    }
}
