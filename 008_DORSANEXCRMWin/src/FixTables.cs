/*
 * Brings a CRM SQL Server database up to the tables, seed rows, stored procedure and view the
 * Windows client uses, by running a fixed series of DDL and insert texts. SetNewDataChange is the
 * one entry point: it runs this class's builders in turn, interleaved with steps of a second
 * FixTables object made from the same connection string, so a table another one references is
 * built before it. The RFM part adds score bands, a lookup from score triples to customer
 * segments, a per-customer score table, a procedure that refills and summarises that table for a
 * date range, and a view joining scores to customer rows. Each text built here is handed to
 * ExecuteCommand.
 */
using System.Data.SqlClient;
using System.Data.OleDb;
using System;

namespace DORSANEX.CRM.Win
{
    public partial class FixTables
    {
        /// <summary>
        /// Connection made from the string given to the constructor; the constructor only creates
        /// it and never opens it.
        /// </summary>
        private System.Data.SqlClient.SqlConnection SqlCon;
        // 004's update on the same catalog, whose later texts of the CRMActivity, CustomerSatisfaction and SMSSettings
        // steps SetNewDataChange runs, and its fax and mail tables for the report preview; made from the connection string itself, which an opened SqlConnection gives back
        // without its password.
        private readonly Dorsanex.Data.FixTables Later;
        /// <summary>
        /// Both the local connection and Later are built from the same string, so every step in
        /// SetNewDataChange works on the same database.
        /// </summary>
        public FixTables(string SqlConnectionString)
        {
            SqlCon = new System.Data.SqlClient.SqlConnection(SqlConnectionString);
            // Guid.Empty is passed through as given; nothing in this class reads it back.
            Later = new Dorsanex.Data.FixTables(SqlConnectionString, Guid.Empty);
        }

        /// <summary>
        /// Runs every schema step in a fixed order on the calling thread. Order matters where
        /// tables depend on each other: CRMActivityNote must come after Later.CRMActivity, because
        /// its foreign key references CRMActivity.GCRMActivityID and SQL Server rejects a foreign
        /// key to a table that does not exist yet. Moving a step ahead of the table it references
        /// breaks that step.
        /// </summary>
        public void SetNewDataChange()
        {
            CreateTicket();
            // Builds the scoring tables, the score procedure and the view; the procedure and view
            // read tblCustomer and sale invoice tables that it does not create.
            CreateRFMTables();
            
            GarantyBuyers();
            
            CRMActivityKind();
            Operators();
            KartableForms();
            UserToKartableForms();
            Later.CustomerSatisfaction();
            CRMActivityStatus();
            CRMActivityResult();
            Later.CRMActivity();
            // Placed after Later.CRMActivity for the foreign key described above.
            CRMActivityNote();
            CRMFactorService();
            CRMFactorServiceDetail();
            CRMFactorGhest();
            CustomerPhone();
            CRMReception();
            CRMDoService();
            CrmMarketing();


            // The SMS, fax and mail steps from Later run last, mixed with local settings steps, in
            // the order listed.
            Later.SMSSettings();
            WhatsappSetting();
            CRMReceptionSetting();
            Later.FaxStatus();
            Later.SendFax();
            Later.MailStatus();
            Later.SendMail();
        }

        private void CreateTicket()
        {
            // Ticket table with an identity key; the clustered primary key on Id means rows are
            // stored in insert order of that counter.
            var Command = @"CREATE TABLE [dbo].[TbTicket](
	                            [Id] [int] IDENTITY(1,1) NOT NULL,
	                            [TicketTitle] [nvarchar](500) NOT NULL,
	                            [TicketPriority] [int] NULL,
	                            [TicketType] [int] NOT NULL,
	                            [Date] [datetime] NOT NULL,
	                            [MemberId] [int] NOT NULL,
	                            [FilePath] [nvarchar](500) NULL,
	                            [Flag] [int] NOT NULL,
	                            [LastUpdated] [datetime] NOT NULL,
	                            [TotalSystemName] [nvarchar](50) NULL,
	                            [SystemName] [nvarchar](50) NULL,
	                            [FormReportName] [nvarchar](50) NULL,
	                            [TicketStatusCode] [int] NULL,
	                            [GTicketID] [uniqueidentifier] NULL,
	                            [NationalID] [nvarchar](50) NULL,
	                            [CreatedBy] [uniqueidentifier] NULL,
	                            [Mobile] [nvarchar](50) NULL,
                             CONSTRAINT [PK_TbTicket] PRIMARY KEY CLUSTERED 
                            (
	                            [Id] ASC
                            ) ON [PRIMARY]
                            ) ON [PRIMARY] ";
            ExecuteCommand(Command);
        }

        private void CRMActivityNote()
        {
            // Note rows are keyed by a GUID rather than the identity column, so the clustered
            // primary key is on GCRMActivityNoteId and the bigint counter is just a further
            // column.
            var Command = @"CREATE TABLE [dbo].[CRMActivityNote](
	[CRMActivityNoteId] [bigint] IDENTITY(1,1) NOT NULL,
	[GCRMActivityNoteId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCRMActivityId] [uniqueidentifier] NOT NULL,
	[CRMActivityNote1] [nvarchar](4000) NOT NULL,
	[CRMActivityNote2] [nvarchar](4000) NOT NULL,
	[CRMActivityNote3] [nvarchar](4000) NOT NULL,
	[GCreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [nvarchar](10) NOT NULL,
	[GLastUpdatedBy] [uniqueidentifier] NOT NULL,
	[LastUpdatedDate] [nvarchar](10) NOT NULL,
 CONSTRAINT [PK_CRMActivityNote] PRIMARY KEY CLUSTERED 
(
	[GCRMActivityNoteId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(Command);

            // One batch with three statements: the newid() default fills the GUID key when an
            // insert omits it, WITH CHECK makes SQL Server validate any rows already present
            // against CRMActivity, and CHECK CONSTRAINT leaves the key enabled so later inserts
            // with an unknown GCRMActivityId are rejected.
            Command = @"ALTER TABLE [dbo].[CRMActivityNote] ADD  CONSTRAINT [DF_CRMActivityNote_GCRMActivityNoteId]  DEFAULT (newid()) FOR [GCRMActivityNoteId]
ALTER TABLE [dbo].[CRMActivityNote]  WITH CHECK ADD  CONSTRAINT [FK_CRMActivityNote_CRMActivity] FOREIGN KEY([GCRMActivityId])
REFERENCES [dbo].[CRMActivity] ([GCRMActivityID])
ALTER TABLE [dbo].[CRMActivityNote] CHECK CONSTRAINT [FK_CRMActivityNote_CRMActivity]";
            ExecuteCommand(Command);

            Command = @"";
            ExecuteCommand(Command);

            Command = @"";
            ExecuteCommand(Command);

            Command = @"";
            ExecuteCommand(Command);

            Command = @"";
            ExecuteCommand(Command);
        }
        
        /// <summary>
        /// Builds the RFM scoring data in dependency order: score bands, then the segment lookup,
        /// then the per-customer table, then the procedure that reads all three, then the view. The
        /// bands turn raw recency days, invoice count and sales total into scores 1 to 5, and the
        /// lookup turns each (R, F, M) score triple into a segment name and kind.
        /// </summary>
        private void CreateRFMTables()
        {
            // FromAmount and ToAmount are declared as plain decimal, which SQL Server treats as
            // decimal(18,0), so bounds are whole numbers; 999999999999 used as the top M bound
            // fits in that size.
            var Command = @"CREATE TABLE [dbo].[Scores]
                                (kind nchar(1), FromAmount decimal , ToAmount decimal, Score int) ";
            ExecuteCommand(Command);
            // Each seed insert is guarded by a check on kind and score only, so a rerun adds no
            // duplicate band, and a band already present with other bounds keeps its old bounds.
            // Bands of one kind must not overlap: the procedure reads them through a scalar
            // subquery, and two matching bands would make SQL Server raise an error there. Example
            // for recency: RDay 100 falls in 61 to 120 and scores 4; RDay 400 matches no band and
            // ends as 0 through ISNULL.
            Command = @"if not exists (Select Top 1 1 From Scores Where kind = N'R' And Score = 5)
                          Insert Into Scores (kind, FromAmount, ToAmount, Score) Values (N'R', 0, 60, 5) ";
            ExecuteCommand(Command);
            Command = @"if not exists (Select Top 1 1 From Scores Where kind = N'R' And Score = 4)
                          Insert Into Scores (kind, FromAmount, ToAmount, Score) Values (N'R', 61, 120, 4) ";
            ExecuteCommand(Command);
            Command = @"if not exists (Select Top 1 1 From Scores Where kind = N'R' And Score = 3)
                          Insert Into Scores (kind, FromAmount, ToAmount, Score) Values (N'R', 121, 180, 3) ";
            ExecuteCommand(Command);
            Command = @"if not exists (Select Top 1 1 From Scores Where kind = N'R' And Score = 2)
                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'R', 181, 260, 2) ";
            ExecuteCommand(Command);
            Command = @"if not exists (Select Top 1 1 From Scores Where kind = N'R' And Score = 1)
                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'R', 261, 370, 1) ";
            ExecuteCommand(Command);

            // Frequency counts invoices and scores upward, the reverse of recency: FCount 25 falls
            // in 21 to 30 and scores 3, and any count of 41 or more scores 5.
            Command = @"if not exists (Select Top 1 1 From Scores Where kind = N'F' And Score = 5)
                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'F', 41, 9999, 5) ";
            ExecuteCommand(Command);
            Command = @"if not exists (Select Top 1 1 From Scores Where kind = N'F' And Score = 4)
                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'F', 31, 40, 4) ";
            ExecuteCommand(Command);
            Command = @"if not exists (Select Top 1 1 From Scores Where kind = N'F' And Score = 3)
                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'F', 21, 30, 3) ";
            ExecuteCommand(Command);
            Command = @"if not exists (Select Top 1 1 From Scores Where kind = N'F' And Score = 2)
                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'F', 11, 20, 2) ";
            ExecuteCommand(Command);
            Command = @"if not exists (Select Top 1 1 From Scores Where kind = N'F' And Score = 1)
                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'F', 0, 10, 1) ";
            ExecuteCommand(Command);

            // Monetary bands on the summed invoice amount: a total of 50,000,000 falls in
            // 30,000,001 to 90,000,000 and scores 3; a total of 0 scores 1.
            Command = @"if not exists (Select Top 1 1 From Scores Where kind = N'M' And Score = 5)
                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'M', 270000001, 999999999999, 5) ";
            ExecuteCommand(Command);
            Command = @"if not exists (Select Top 1 1 From Scores Where kind = N'M' And Score = 4)
                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'M', 90000001, 270000000, 4) ";
            ExecuteCommand(Command);
            Command = @"if not exists (Select Top 1 1 From Scores Where kind = N'M' And Score = 3)
                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'M', 30000001, 90000000, 3) ";
            ExecuteCommand(Command);
            Command = @"if not exists (Select Top 1 1 From Scores Where kind = N'M' And Score = 2)
                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'M', 10000001, 30000000, 2) ";
            ExecuteCommand(Command);
            Command = @"if not exists (Select Top 1 1 From Scores Where kind = N'M' And Score = 1)
                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'M', 0, 10000000, 1) ";
            ExecuteCommand(Command);

            // Lookup from an (Rscore, FScore, MScore) triple to a segment; the procedure and the
            // view join on all three scores.
            Command = @"CREATE TABLE [dbo].[TbBasicRFM](
                           [Rscore][int] NULL,  [RName] [nvarchar](50) NULL,
	                       [FScore][int] NULL, [FName] [nvarchar](50) NULL,
	                       [MScore][int] NULL, [MName] [nvarchar](50) NULL,
	                       [CRate] [int] NULL,  [CName] [nvarchar](50) NULL) ";
            ExecuteCommand(Command);
            // CKind is added as a separate statement after the CREATE; the inserts below fill it
            // from the last argument of InsertToTbBasicRFM.
            Command = @"ALTER TABLE [dbo].[TbBasicRFM] Add [CKind] [int] NULL";
            ExecuteCommand(Command);
            // Clearing the lookup before the inserts keeps reruns from stacking a second copy of
            // every row, since these inserts have no existence check.
            Command = @"Delete From [dbo].[TbBasicRFM]";
            ExecuteCommand(Command);
            // Score levels as digit strings; the calls below turn each one back into an int with
            // Convert.ToInt32 before it is stored.
            string R5 = "5";
            string F5 = "5";
            string M5 = "5";
            string R4 = "4";
            string F4 = "4";
            string M4 = "4";
            string R3 = "3";
            string F3 = "3";
            string M3 = "3";
            string R2 = "2";
            string F2 = "2";
            string M2 = "2";
            string R1 = "1";
            string F1 = "1";
            string M1 = "1";
            // Level names for the R, F and M scores; the three names of one level hold the same
            // text.
            string NameR5 = @"بالا";
            string NameF5 = @"بالا";
            string NameM5 = @"بالا";
            string NameR4 = @"بالاتر از متوسط";
            string NameF4 = @"بالاتر از متوسط";
            string NameM4 = @"بالاتر از متوسط";
            string NameR3 = @"متوسط";
            string NameF3 = @"متوسط";
            string NameM3 = @"متوسط";
            string NameR2 = @"کمتر از متوسط";
            string NameF2 = @"کمتر از متوسط";
            string NameM2 = @"کمتر از متوسط";
            string NameR1 = @"کم";
            string NameF1 = @"کم";
            string NameM1 = @"کم";
            // Ten segment names; in each call below the name index matches the CKind argument,
            // while CRate can differ, as in the row passing Rate2 with Name10 and Rate10.
            string Name1 = @"قهرمان";
            string Name2 = @"وفادار";
            string Name3 = @"به سوی وفاداری";
            string Name4 = @"تازه وارد";
            string Name5 = @"نیازمند توجه";
            string Name6 = @"خواب آلود";
            string Name7 = @"خواب زمستانی";
            string Name8 = @"از دست ندهید";
            string Name9 = @"در معرض خطر";
            string Name10 = @"امیدوار کننده";

            int Rate1 = 1;
            int Rate2 = 2;
            int Rate3 = 3;
            int Rate4 = 4;
            int Rate5 = 5;
            int Rate6 = 6;
            int Rate7 = 7;
            int Rate8 = 8;
            int Rate9 = 9;
            int Rate10 = 10;
            // Each call stores one score triple and its segment. Worked example: a customer with
            // RScore 4, FScore 3 and MScore 3 matches the (R4, F3, M3) row further down, so the
            // view shows Name3 with CRate 3 and CKind 3.
            InsertToTbBasicRFM(Convert.ToInt32(R5), NameR5, Convert.ToInt32(F5), NameF5, Convert.ToInt32(M4), NameM4, Rate1, Name1, Rate1);
            InsertToTbBasicRFM(Convert.ToInt32(R5), NameR5, Convert.ToInt32(F5), NameF5, Convert.ToInt32(M5), NameM5, Rate1, Name1, Rate1);
            InsertToTbBasicRFM(Convert.ToInt32(R5), NameR5, Convert.ToInt32(F5), NameF5, Convert.ToInt32(M3), NameM3, Rate2, Name2, Rate2);
            InsertToTbBasicRFM(Convert.ToInt32(R5), NameR5, Convert.ToInt32(F4), NameF4, Convert.ToInt32(M5), NameM5, Rate1, Name1, Rate1);
            InsertToTbBasicRFM(Convert.ToInt32(R5), NameR5, Convert.ToInt32(F5), NameF5, Convert.ToInt32(M1), NameM1, Rate3, Name3, Rate3);
            InsertToTbBasicRFM(Convert.ToInt32(R5), NameR5, Convert.ToInt32(F5), NameF5, Convert.ToInt32(M2), NameM2, Rate3, Name3, Rate3);
            InsertToTbBasicRFM(Convert.ToInt32(R5), NameR5, Convert.ToInt32(F4), NameF4, Convert.ToInt32(M4), NameM4, Rate2, Name2, Rate2);
            InsertToTbBasicRFM(Convert.ToInt32(R5), NameR5, Convert.ToInt32(F4), NameF4, Convert.ToInt32(M1), NameM1, Rate3, Name3, Rate3);
            InsertToTbBasicRFM(Convert.ToInt32(R5), NameR5, Convert.ToInt32(F4), NameF4, Convert.ToInt32(M2), NameM2, Rate3, Name3, Rate3);
            InsertToTbBasicRFM(Convert.ToInt32(R5), NameR5, Convert.ToInt32(F4), NameF4, Convert.ToInt32(M3), NameM3, Rate3, Name3, Rate3);
            InsertToTbBasicRFM(Convert.ToInt32(R5), NameR5, Convert.ToInt32(F3), NameF3, Convert.ToInt32(M5), NameM5, Rate2, Name2, Rate2);
            InsertToTbBasicRFM(Convert.ToInt32(R5), NameR5, Convert.ToInt32(F3), NameF3, Convert.ToInt32(M3), NameM3, Rate3, Name3, Rate3);
            InsertToTbBasicRFM(Convert.ToInt32(R5), NameR5, Convert.ToInt32(F3), NameF3, Convert.ToInt32(M1), NameM1, Rate4, Name4, Rate4);
            InsertToTbBasicRFM(Convert.ToInt32(R5), NameR5, Convert.ToInt32(F3), NameF3, Convert.ToInt32(M2), NameM2, Rate4, Name4, Rate4);
            InsertToTbBasicRFM(Convert.ToInt32(R5), NameR5, Convert.ToInt32(F3), NameF3, Convert.ToInt32(M4), NameM4, Rate5, Name5, Rate5);
            InsertToTbBasicRFM(Convert.ToInt32(R5), NameR5, Convert.ToInt32(F2), NameF2, Convert.ToInt32(M5), NameM5, Rate1, Name1, Rate1);
            InsertToTbBasicRFM(Convert.ToInt32(R5), NameR5, Convert.ToInt32(F2), NameF2, Convert.ToInt32(M1), NameM1, Rate4, Name4, Rate4);
            InsertToTbBasicRFM(Convert.ToInt32(R5), NameR5, Convert.ToInt32(F2), NameF2, Convert.ToInt32(M2), NameM2, Rate4, Name4, Rate4);
            InsertToTbBasicRFM(Convert.ToInt32(R5), NameR5, Convert.ToInt32(F2), NameF2, Convert.ToInt32(M3), NameM3, Rate4, Name4, Rate4);
            InsertToTbBasicRFM(Convert.ToInt32(R5), NameR5, Convert.ToInt32(F2), NameF2, Convert.ToInt32(M4), NameM4, Rate4, Name4, Rate4);
            InsertToTbBasicRFM(Convert.ToInt32(R5), NameR5, Convert.ToInt32(F1), NameF1, Convert.ToInt32(M1), NameM1, Rate4, Name4, Rate4);
            InsertToTbBasicRFM(Convert.ToInt32(R5), NameR5, Convert.ToInt32(F1), NameF1, Convert.ToInt32(M2), NameM2, Rate4, Name4, Rate4);
            InsertToTbBasicRFM(Convert.ToInt32(R5), NameR5, Convert.ToInt32(F1), NameF1, Convert.ToInt32(M3), NameM3, Rate4, Name4, Rate4);
            InsertToTbBasicRFM(Convert.ToInt32(R5), NameR5, Convert.ToInt32(F1), NameF1, Convert.ToInt32(M4), NameM4, Rate4, Name4, Rate4);
            InsertToTbBasicRFM(Convert.ToInt32(R5), NameR5, Convert.ToInt32(F1), NameF1, Convert.ToInt32(M5), NameM5, Rate4, Name4, Rate4);
            InsertToTbBasicRFM(Convert.ToInt32(R4), NameR4, Convert.ToInt32(F2), NameF2, Convert.ToInt32(M5), NameM5, Rate1, Name1, Rate1);
            InsertToTbBasicRFM(Convert.ToInt32(R4), NameR4, Convert.ToInt32(F4), NameF4, Convert.ToInt32(M5), NameM5, Rate1, Name1, Rate1);
            InsertToTbBasicRFM(Convert.ToInt32(R4), NameR4, Convert.ToInt32(F5), NameF5, Convert.ToInt32(M5), NameM5, Rate1, Name1, Rate1);
            InsertToTbBasicRFM(Convert.ToInt32(R4), NameR4, Convert.ToInt32(F5), NameF5, Convert.ToInt32(M4), NameM4, Rate1, Name1, Rate1);
            InsertToTbBasicRFM(Convert.ToInt32(R4), NameR4, Convert.ToInt32(F5), NameF5, Convert.ToInt32(M3), NameM3, Rate2, Name2, Rate2);
            InsertToTbBasicRFM(Convert.ToInt32(R4), NameR4, Convert.ToInt32(F1), NameF1, Convert.ToInt32(M4), NameM4, Rate2, Name10, Rate10);
            InsertToTbBasicRFM(Convert.ToInt32(R3), NameR3, Convert.ToInt32(F2), NameF2, Convert.ToInt32(M4), NameM4, Rate2, Name6, Rate6);
            InsertToTbBasicRFM(Convert.ToInt32(R4), NameR4, Convert.ToInt32(F2), NameF2, Convert.ToInt32(M4), NameM4, Rate2, Name3, Rate3);
            InsertToTbBasicRFM(Convert.ToInt32(R3), NameR3, Convert.ToInt32(F5), NameF5, Convert.ToInt32(M4), NameM4, Rate2, Name2, Rate2);
            InsertToTbBasicRFM(Convert.ToInt32(R4), NameR4, Convert.ToInt32(F3), NameF3, Convert.ToInt32(M5), NameM5, Rate2, Name3, Rate3);
            InsertToTbBasicRFM(Convert.ToInt32(R3), NameR3, Convert.ToInt32(F4), NameF4, Convert.ToInt32(M5), NameM5, Rate2, Name2, Rate2);
            InsertToTbBasicRFM(Convert.ToInt32(R3), NameR3, Convert.ToInt32(F5), NameF5, Convert.ToInt32(M5), NameM5, Rate2, Name2, Rate2);
            InsertToTbBasicRFM(Convert.ToInt32(R3), NameR3, Convert.ToInt32(F4), NameF4, Convert.ToInt32(M1), NameM1, Rate3, Name3, Rate3);
            InsertToTbBasicRFM(Convert.ToInt32(R4), NameR4, Convert.ToInt32(F4), NameF4, Convert.ToInt32(M1), NameM1, Rate3, Name3, Rate3);
            InsertToTbBasicRFM(Convert.ToInt32(R3), NameR3, Convert.ToInt32(F5), NameF5, Convert.ToInt32(M1), NameM1, Rate3, Name3, Rate3);
            InsertToTbBasicRFM(Convert.ToInt32(R4), NameR4, Convert.ToInt32(F5), NameF5, Convert.ToInt32(M1), NameM1, Rate3, Name3, Rate3);
            InsertToTbBasicRFM(Convert.ToInt32(R3), NameR3, Convert.ToInt32(F4), NameF4, Convert.ToInt32(M2), NameM2, Rate3, Name3, Rate3);
            InsertToTbBasicRFM(Convert.ToInt32(R4), NameR4, Convert.ToInt32(F4), NameF4, Convert.ToInt32(M2), NameM2, Rate3, Name3, Rate3);
            InsertToTbBasicRFM(Convert.ToInt32(R3), NameR3, Convert.ToInt32(F5), NameF5, Convert.ToInt32(M2), NameM2, Rate3, Name3, Rate3);
            InsertToTbBasicRFM(Convert.ToInt32(R4), NameR4, Convert.ToInt32(F5), NameF5, Convert.ToInt32(M2), NameM2, Rate3, Name3, Rate3);
            InsertToTbBasicRFM(Convert.ToInt32(R4), NameR4, Convert.ToInt32(F3), NameF3, Convert.ToInt32(M3), NameM3, Rate3, Name3, Rate3);
            InsertToTbBasicRFM(Convert.ToInt32(R3), NameR3, Convert.ToInt32(F4), NameF4, Convert.ToInt32(M3), NameM3, Rate3, Name3, Rate3);
            InsertToTbBasicRFM(Convert.ToInt32(R4), NameR4, Convert.ToInt32(F4), NameF4, Convert.ToInt32(M3), NameM3, Rate3, Name3, Rate3);
            InsertToTbBasicRFM(Convert.ToInt32(R3), NameR3, Convert.ToInt32(F5), NameF5, Convert.ToInt32(M3), NameM3, Rate3, Name3, Rate3);
            // From here several calls pass an R or F variable in the M position; since every R, F
            // and M variable of one level holds the same digit and the same name text, the stored
            // MScore and MName are what the M variable of that level would have given.
            InsertToTbBasicRFM(Convert.ToInt32(R4), NameR4, Convert.ToInt32(F1), NameF1, Convert.ToInt32(R1), NameR1, Rate4, Name4, Rate4);
            InsertToTbBasicRFM(Convert.ToInt32(R4), NameR4, Convert.ToInt32(F2), NameF2, Convert.ToInt32(R1), NameR1, Rate4, Name4, Rate4);
            InsertToTbBasicRFM(Convert.ToInt32(R4), NameR4, Convert.ToInt32(F3), NameF3, Convert.ToInt32(R1), NameR1, Rate4, Name4, Rate4);
            InsertToTbBasicRFM(Convert.ToInt32(R4), NameR4, Convert.ToInt32(F1), NameF1, Convert.ToInt32(R2), NameR2, Rate4, Name4, Rate4);
            InsertToTbBasicRFM(Convert.ToInt32(R4), NameR4, Convert.ToInt32(F2), NameF2, Convert.ToInt32(R2), NameR2, Rate4, Name4, Rate4);
            InsertToTbBasicRFM(Convert.ToInt32(R4), NameR4, Convert.ToInt32(F3), NameF3, Convert.ToInt32(R2), NameR2, Rate4, Name4, Rate4);
            InsertToTbBasicRFM(Convert.ToInt32(R3), NameR3, Convert.ToInt32(F1), NameF1, Convert.ToInt32(R3), NameR3, Rate4, Name4, Rate4);
            InsertToTbBasicRFM(Convert.ToInt32(R4), NameR4, Convert.ToInt32(F1), NameF1, Convert.ToInt32(R3), NameR3, Rate4, Name4, Rate4);
            InsertToTbBasicRFM(Convert.ToInt32(R3), NameR3, Convert.ToInt32(F2), NameF2, Convert.ToInt32(R3), NameR3, Rate4, Name4, Rate4);
            InsertToTbBasicRFM(Convert.ToInt32(R4), NameR4, Convert.ToInt32(F2), NameF2, Convert.ToInt32(R3), NameR3, Rate4, Name4, Rate4);
            InsertToTbBasicRFM(Convert.ToInt32(R3), NameR3, Convert.ToInt32(F1), NameF1, Convert.ToInt32(R4), NameR4, Rate4, Name4, Rate4);
            InsertToTbBasicRFM(Convert.ToInt32(R3), NameR3, Convert.ToInt32(F1), NameF1, Convert.ToInt32(R5), NameR5, Rate4, Name4, Rate4);
            InsertToTbBasicRFM(Convert.ToInt32(R4), NameR4, Convert.ToInt32(F1), NameF1, Convert.ToInt32(R5), NameR5, Rate4, Name4, Rate4);
            InsertToTbBasicRFM(Convert.ToInt32(R3), NameR3, Convert.ToInt32(F3), NameF3, Convert.ToInt32(F3), NameF3, Rate5, Name5, Rate5);
            InsertToTbBasicRFM(Convert.ToInt32(R3), NameR3, Convert.ToInt32(F3), NameF3, Convert.ToInt32(R4), NameR4, Rate5, Name5, Rate5);
            InsertToTbBasicRFM(Convert.ToInt32(R4), NameR4, Convert.ToInt32(F3), NameF3, Convert.ToInt32(R4), NameR4, Rate5, Name5, Rate5);
            InsertToTbBasicRFM(Convert.ToInt32(R3), NameR3, Convert.ToInt32(F4), NameF4, Convert.ToInt32(F4), NameF4, Rate5, Name5, Rate5);
            InsertToTbBasicRFM(Convert.ToInt32(R4), NameR4, Convert.ToInt32(F4), NameF4, Convert.ToInt32(F4), NameF4, Rate5, Name5, Rate5);
            InsertToTbBasicRFM(Convert.ToInt32(R3), NameR3, Convert.ToInt32(F2), NameF2, Convert.ToInt32(R5), NameR5, Rate5, Name5, Rate5);
            InsertToTbBasicRFM(Convert.ToInt32(R3), NameR3, Convert.ToInt32(F3), NameF3, Convert.ToInt32(R5), NameR5, Rate5, Name5, Rate5);
            InsertToTbBasicRFM(Convert.ToInt32(R3), NameR3, Convert.ToInt32(F3), NameF3, Convert.ToInt32(R1), NameR1, Rate6, Name6, Rate6);
            InsertToTbBasicRFM(Convert.ToInt32(R3), NameR3, Convert.ToInt32(F3), NameF3, Convert.ToInt32(R2), NameR2, Rate6, Name6, Rate6);
            // In this block CRate and CKind part ways: these rows store CRate 7 but CKind 9 or 8,
            // and the name follows CKind.
            InsertToTbBasicRFM(Convert.ToInt32(R1), NameR1, Convert.ToInt32(F4), NameF4, Convert.ToInt32(R1), NameR1, Rate7, Name9, Rate9);
            InsertToTbBasicRFM(Convert.ToInt32(R2), NameR2, Convert.ToInt32(F4), NameF4, Convert.ToInt32(R1), NameR1, Rate7, Name9, Rate9);
            InsertToTbBasicRFM(Convert.ToInt32(R1), NameR1, Convert.ToInt32(F5), NameF5, Convert.ToInt32(R1), NameR1, Rate7, Name8, Rate8);
            InsertToTbBasicRFM(Convert.ToInt32(R2), NameR2, Convert.ToInt32(F5), NameF5, Convert.ToInt32(R1), NameR1, Rate7, Name8, Rate8);
            InsertToTbBasicRFM(Convert.ToInt32(R1), NameR1, Convert.ToInt32(F4), NameF4, Convert.ToInt32(R2), NameR2, Rate7, Name9, Rate9);
            InsertToTbBasicRFM(Convert.ToInt32(R2), NameR2, Convert.ToInt32(F4), NameF4, Convert.ToInt32(R2), NameR2, Rate7, Name9, Rate9);
            InsertToTbBasicRFM(Convert.ToInt32(R1), NameR1, Convert.ToInt32(F5), NameF5, Convert.ToInt32(R2), NameR2, Rate7, Name8, Rate8);
            InsertToTbBasicRFM(Convert.ToInt32(R2), NameR2, Convert.ToInt32(F5), NameF5, Convert.ToInt32(R2), NameR2, Rate7, Name8, Rate8);
            InsertToTbBasicRFM(Convert.ToInt32(R1), NameR1, Convert.ToInt32(F4), NameF4, Convert.ToInt32(R3), NameR3, Rate7, Name9, Rate9);
            InsertToTbBasicRFM(Convert.ToInt32(R2), NameR2, Convert.ToInt32(F4), NameF4, Convert.ToInt32(R3), NameR3, Rate7, Name9, Rate9);
            InsertToTbBasicRFM(Convert.ToInt32(R1), NameR1, Convert.ToInt32(F5), NameF5, Convert.ToInt32(R3), NameR3, Rate7, Name8, Rate8);
            InsertToTbBasicRFM(Convert.ToInt32(R2), NameR2, Convert.ToInt32(F5), NameF5, Convert.ToInt32(R3), NameR3, Rate7, Name8, Rate8);
            InsertToTbBasicRFM(Convert.ToInt32(R1), NameR1, Convert.ToInt32(F5), NameF5, Convert.ToInt32(R4), NameR4, Rate8, Name8, Rate8);
            InsertToTbBasicRFM(Convert.ToInt32(R2), NameR2, Convert.ToInt32(F5), NameF5, Convert.ToInt32(R4), NameR4, Rate8, Name8, Rate8);
            InsertToTbBasicRFM(Convert.ToInt32(R1), NameR1, Convert.ToInt32(F4), NameF4, Convert.ToInt32(R5), NameR5, Rate8, Name8, Rate8);
            InsertToTbBasicRFM(Convert.ToInt32(R2), NameR2, Convert.ToInt32(F4), NameF4, Convert.ToInt32(R5), NameR5, Rate8, Name8, Rate8);
            InsertToTbBasicRFM(Convert.ToInt32(R1), NameR1, Convert.ToInt32(F5), NameF5, Convert.ToInt32(R5), NameR5, Rate8, Name8, Rate8);
            InsertToTbBasicRFM(Convert.ToInt32(R2), NameR2, Convert.ToInt32(F5), NameF5, Convert.ToInt32(R5), NameR5, Rate8, Name8, Rate8);
            InsertToTbBasicRFM(Convert.ToInt32(R1), NameR1, Convert.ToInt32(F3), NameF3, Convert.ToInt32(R2), NameR2, Rate9, Name9, Rate9);
            InsertToTbBasicRFM(Convert.ToInt32(R2), NameR2, Convert.ToInt32(F3), NameF3, Convert.ToInt32(R2), NameR2, Rate9, Name9, Rate9);
            InsertToTbBasicRFM(Convert.ToInt32(R1), NameR1, Convert.ToInt32(F3), NameF3, Convert.ToInt32(R3), NameR3, Rate9, Name9, Rate9);
            InsertToTbBasicRFM(Convert.ToInt32(R2), NameR2, Convert.ToInt32(F3), NameF3, Convert.ToInt32(R3), NameR3, Rate9, Name9, Rate9);
            InsertToTbBasicRFM(Convert.ToInt32(R1), NameR1, Convert.ToInt32(F3), NameF3, Convert.ToInt32(R4), NameR4, Rate9, Name9, Rate9);
            InsertToTbBasicRFM(Convert.ToInt32(R2), NameR2, Convert.ToInt32(F3), NameF3, Convert.ToInt32(R4), NameR4, Rate9, Name9, Rate9);
            InsertToTbBasicRFM(Convert.ToInt32(R1), NameR1, Convert.ToInt32(F4), NameF4, Convert.ToInt32(R4), NameR4, Rate9, Name9, Rate9);
            InsertToTbBasicRFM(Convert.ToInt32(R2), NameR2, Convert.ToInt32(F4), NameF4, Convert.ToInt32(R4), NameR4, Rate9, Name9, Rate9);
            InsertToTbBasicRFM(Convert.ToInt32(R1), NameR1, Convert.ToInt32(F2), NameF2, Convert.ToInt32(R5), NameR5, Rate9, Name7, Rate7);
            InsertToTbBasicRFM(Convert.ToInt32(R2), NameR2, Convert.ToInt32(F2), NameF2, Convert.ToInt32(R5), NameR5, Rate9, Name7, Rate7);
            InsertToTbBasicRFM(Convert.ToInt32(R1), NameR1, Convert.ToInt32(F3), NameF3, Convert.ToInt32(R5), NameR5, Rate9, Name9, Rate9);
            InsertToTbBasicRFM(Convert.ToInt32(R2), NameR2, Convert.ToInt32(F3), NameF3, Convert.ToInt32(R5), NameR5, Rate9, Name9, Rate9);
            // Low recency with low frequency: CRate 10 for all of these rows, with CKind and name
            // 7, 6 or 9 depending on the triple.
            InsertToTbBasicRFM(Convert.ToInt32(R1), NameR1, Convert.ToInt32(F1), NameF1, Convert.ToInt32(R1), NameR1, Rate10, Name7, Rate7);
            InsertToTbBasicRFM(Convert.ToInt32(R2), NameR2, Convert.ToInt32(F1), NameF1, Convert.ToInt32(R1), NameR1, Rate10, Name7, Rate7);
            InsertToTbBasicRFM(Convert.ToInt32(R3), NameR3, Convert.ToInt32(F1), NameF1, Convert.ToInt32(R1), NameR1, Rate10, Name6, Rate6);
            InsertToTbBasicRFM(Convert.ToInt32(R1), NameR1, Convert.ToInt32(F2), NameF2, Convert.ToInt32(R1), NameR1, Rate10, Name7, Rate7);
            InsertToTbBasicRFM(Convert.ToInt32(R2), NameR2, Convert.ToInt32(F2), NameF2, Convert.ToInt32(R1), NameR1, Rate10, Name7, Rate7);
            InsertToTbBasicRFM(Convert.ToInt32(R3), NameR3, Convert.ToInt32(F2), NameF2, Convert.ToInt32(R1), NameR1, Rate10, Name6, Rate6);
            InsertToTbBasicRFM(Convert.ToInt32(R1), NameR1, Convert.ToInt32(F3), NameF3, Convert.ToInt32(R1), NameR1, Rate10, Name9, Rate9);
            InsertToTbBasicRFM(Convert.ToInt32(R2), NameR2, Convert.ToInt32(F3), NameF3, Convert.ToInt32(R1), NameR1, Rate10, Name9, Rate9);
            InsertToTbBasicRFM(Convert.ToInt32(R1), NameR1, Convert.ToInt32(F1), NameF1, Convert.ToInt32(R2), NameR2, Rate10, Name7, Rate7);
            InsertToTbBasicRFM(Convert.ToInt32(R2), NameR2, Convert.ToInt32(F1), NameF1, Convert.ToInt32(R2), NameR2, Rate10, Name7, Rate7);
            InsertToTbBasicRFM(Convert.ToInt32(R3), NameR3, Convert.ToInt32(F1), NameF1, Convert.ToInt32(R2), NameR2, Rate10, Name6, Rate6);
            InsertToTbBasicRFM(Convert.ToInt32(R1), NameR1, Convert.ToInt32(F2), NameF2, Convert.ToInt32(R2), NameR2, Rate10, Name7, Rate7);
            InsertToTbBasicRFM(Convert.ToInt32(R2), NameR2, Convert.ToInt32(F2), NameF2, Convert.ToInt32(R2), NameR2, Rate10, Name7, Rate7);
            InsertToTbBasicRFM(Convert.ToInt32(R3), NameR3, Convert.ToInt32(F2), NameF2, Convert.ToInt32(R2), NameR2, Rate10, Name6, Rate6);
            InsertToTbBasicRFM(Convert.ToInt32(R1), NameR1, Convert.ToInt32(F1), NameF1, Convert.ToInt32(R3), NameR3, Rate10, Name7, Rate7);
            InsertToTbBasicRFM(Convert.ToInt32(R2), NameR2, Convert.ToInt32(F1), NameF1, Convert.ToInt32(R3), NameR3, Rate10, Name7, Rate7);
            InsertToTbBasicRFM(Convert.ToInt32(R1), NameR1, Convert.ToInt32(F2), NameF2, Convert.ToInt32(R3), NameR3, Rate10, Name7, Rate7);
            InsertToTbBasicRFM(Convert.ToInt32(R2), NameR2, Convert.ToInt32(F2), NameF2, Convert.ToInt32(R3), NameR3, Rate10, Name7, Rate7);
            InsertToTbBasicRFM(Convert.ToInt32(R1), NameR1, Convert.ToInt32(F1), NameF1, Convert.ToInt32(R4), NameR4, Rate10, Name7, Rate7);
            InsertToTbBasicRFM(Convert.ToInt32(R2), NameR2, Convert.ToInt32(F1), NameF1, Convert.ToInt32(R4), NameR4, Rate10, Name7, Rate7);
            InsertToTbBasicRFM(Convert.ToInt32(R1), NameR1, Convert.ToInt32(F2), NameF2, Convert.ToInt32(R4), NameR4, Rate10, Name7, Rate7);
            InsertToTbBasicRFM(Convert.ToInt32(R2), NameR2, Convert.ToInt32(F2), NameF2, Convert.ToInt32(R4), NameR4, Rate10, Name7, Rate7);
            InsertToTbBasicRFM(Convert.ToInt32(R1), NameR1, Convert.ToInt32(F1), NameF1, Convert.ToInt32(R5), NameR5, Rate10, Name7, Rate7);
            InsertToTbBasicRFM(Convert.ToInt32(R2), NameR2, Convert.ToInt32(F1), NameF1, Convert.ToInt32(R5), NameR5, Rate10, Name7, Rate7);


            // Dropping first lets the CREATE below define the current columns; any scores stored
            // before are lost, which is harmless because the procedure rebuilds every row on each
            // call.
            Command = @"Drop Table [dbo].[RFMCustomerScore]";
            ExecuteCommand(Command);


            // One row per customer, clustered on GCustID, so the procedure can insert each
            // customer only once; RDate is nchar(10), which pads shorter values with spaces.
            Command = @"CREATE TABLE[dbo].[RFMCustomerScore] (
[RFMCustomerID][uniqueidentifier] NOT NULL,
[ParentID] [uniqueidentifier] NOT NULL,
[GCustID] [uniqueidentifier] NOT NULL,
[CalcDate] [datetime] NOT NULL,
[RDate] [nchar] (10) NOT NULL,
[RDay] [int] NOT NULL,
[RScore] [int] NOT NULL,
[FCount] [int] NOT NULL,
[FDCount] [int] NOT NULL,
[FScore] [int] NOT NULL,
[MPrice] [decimal](18, 0) NOT NULL,
[MScore] [int] NOT NULL,
[CustKind] [int] NULL,
 CONSTRAINT[PK_RFMCustomerScore] PRIMARY KEY CLUSTERED
(
[GCustID] ASC
) ON[PRIMARY]
) ON[PRIMARY] ";
            ExecuteCommand(Command);

            // The procedure is dropped and recreated so the text below becomes its body.
            Command = @"DROP PROCEDURE [dbo].[usp_RFMCustomerScore] ";
            ExecuteCommand(Command);

            // Rebuilds all scores for one date range. It empties the table, adds a zeroed row for
            // every customer with CustTypeCode 2, then fills last invoice date, invoice count,
            // summed quantity and summed net amount from invoices with status below 3 in the
            // range. RDay counts days from the last invoice to the time of the run, not to
            // @ToDate. RScore needs FCount above 0, so a customer without invoices gets R 0
            // instead of the 5 that RDay 0 would earn, ending with the triple (0, 1, 1), which has
            // no lookup row. The result is one fixed heading row, present only when the table has
            // any row, then one row per segment with count and averages, ordered by count.
            Command = @"CREATE PROCEDURE [dbo].[usp_RFMCustomerScore] 
                            @FromDate nvarchar(10),
                            @ToDate nvarchar(10)
                            AS

                            Delete From [dbo].[RFMCustomerScore]

                            INSERT INTO [dbo].[RFMCustomerScore] ([ParentID],[RFMCustomerID],[GCustID],   CalcDate,  [RDate],[RDay],[RScore],[FCount],[FDCount],[FScore],[MPrice],[MScore])
                            SELECT '00000000-0000-0000-0000-000000000000' ,newid() ,    GCustomerID , GETDATE(),'',      0,     0,      0,       0,        0,      0,        0
                            From tblCustomer Where CustTypeCode = 2

                            Select Max(SaleFactorDate) as SaleFactorDate, Count(*) as FCount, GCustomerID Into #SaleTmp
                            From SaleFactorMaster m Where m.SaleFactorStatusCode < 3 And SaleFactorDate Between @FromDate And @Todate
                            Group By GCustomerID Order by SaleFactorDate desc 

                            Select Sum(d.Quantity) as Quantity, Sum(d.Quantity * d.UnitPrice - d.Discount - d.Discount_Koli + d.OtherCost_Koli) as SalePrice, GCustomerID Into #SaleTmpPrice
                            From SaleFactorMaster m  Inner Join SaleFactorDetail d On m.GSaleFactorMasterID = d.GSaleFactorMasterID
                            Where m.SaleFactorStatusCode < 3 And SaleFactorDate Between @FromDate And @Todate
                            Group By GCustomerID 

                            Update [RFMCustomerScore] Set RDay = DATEDIFF(d, [dbo].[DateSHDTOMD](SaleFactorDate), GETDATE()) , RDate = SaleFactorDate , CalcDate = GETDATE(), FCount = t.FCount 
                            From #SaleTmp t Inner Join [RFMCustomerScore] rfm On t.GCustomerID = rfm.GCustID
                            Drop Table #SaleTmp

                            UPDATE [RFMCustomerScore] Set MPrice = t.SalePrice, FDCount = t.Quantity
                            FROM #SaleTmpPrice t Inner Join [RFMCustomerScore] rfm On t.GCustomerID = rfm.GCustID

                            DROP table #SaleTmpPrice

                            UPDATE [RFMCustomerScore] SET RScore = ISNULL((Select Score From Scores Where Kind = N'R' And [RFMCustomerScore].FCount > 0 And [RFMCustomerScore].RDay Between FromAmount And ToAmount),0)
                            UPDATE [RFMCustomerScore] SET FScore = ISNULL((Select Score From Scores Where Kind = N'F' And [RFMCustomerScore].FCount Between FromAmount And ToAmount),0)
                            UPDATE [RFMCustomerScore] SET MScore = ISNULL((Select Score From Scores Where Kind = N'M' And [RFMCustomerScore].MPrice Between FromAmount And ToAmount),0)

                            SELECT TOP 1  1 AS cnt, 0 as avgRDay,
	                            0 AS avgRScore,
	                            0 AS avgFCount,
	                            0 AS avgFScore,
	                            0 AS avgMPrice,
	                            0 AS avgMScore,
	                            NULL AS [CKind],null AS ParentID,'دسته بندی مشتریان' as cName, 0 as cRate, '00000000-0000-0000-0000-000000000000' as ID
                            FROM [RFMCustomerScore] rfm 

                            UNION 

                            SELECT   COUNT(*) AS cnt, avg(rfm.[RDay]) AS avgRDay,
	                            avg(rfm.[RScore]) AS avgRScore,
	                            avg(rfm.[FCount]) AS avgFCount,
	                            avg(rfm.[FScore]) AS avgFScore,
	                            avg(rfm.[MPrice]) AS avgMPrice,
	                            avg(rfm.[MScore]) AS avgMScore,
	                            tb.[CKind], rfm.ParentID ,tb.cName,tb.cRate, newid() as ID
                            FROM [RFMCustomerScore] rfm INNER JOIN
	                            TbBasicRFM tb On tb.RScore = rfm.RScore and tb.FScore = rfm.FScore and tb.Mscore = rfm.Mscore 
                            GROUP BY tb.[CKind],tb.cName,tb.cRate,rfm.ParentID 
                            ORDER BY cnt ";
            // SQL Server defers checking the tables named inside a procedure body, so the
            // procedure can be created even before the invoice tables have rows.
            ExecuteCommand(Command);

            // A minimal view is created first; the ALTER that follows sets the definition actually
            // used.
            Command = @"CREATE VIEW [dbo].[View_RFMCustomerScore] AS 
SELECT * FROM RFMCustomerScore";
            ExecuteCommand(Command);

            // Joins each score row to its customer by inner join, so scores of customers missing
            // from tblCustomer are dropped, and to the segment lookup by left join on all three
            // scores, so a customer whose triple has no lookup row, such as (0, 1, 1), still
            // appears with CName, CRate and Ckind null.
            Command = @"ALTER VIEW [dbo].[View_RFMCustomerScore]
AS
SELECT dbo.RFMCustomerScore.* , dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.tblCustomer.Phone, 
    dbo.tblCustomer.Mobile, dbo.TbBasicRFM.CName, dbo.TbBasicRFM.CRate, dbo.TbBasicRFM.Ckind
FROM dbo.RFMCustomerScore INNER JOIN
        dbo.tblCustomer ON dbo.RFMCustomerScore.GCustID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
        dbo.TbBasicRFM ON dbo.RFMCustomerScore.RScore = dbo.TbBasicRFM.Rscore 
	AND dbo.RFMCustomerScore.FScore = dbo.TbBasicRFM.FScore AND dbo.RFMCustomerScore.MScore = dbo.TbBasicRFM.MScore";
            ExecuteCommand(Command);

        }
        
        /// <summary>
        /// Appends one segment row by building the INSERT text from its arguments. Numbers go in
        /// through int.ToString and names inside N'' literals so the non-Latin text keeps its
        /// characters.
        /// </summary>
        private void InsertToTbBasicRFM(int R, string RName, int F, string FName, int M, string MName, int CRate, string CName, int CustKind)
        {
            var Command = @"INSERT [dbo].[TbBasicRFM] 
                                ([Rscore], [RName], [FScore], [FName], [MScore], [MName], [CRate], [CName],[CKind]) VALUES ( ";
            // Each name passes through QuoteText before it is placed between the quotes; a null
            // name concatenates as an empty string, so the column gets an empty text, not NULL.
            Command += R.ToString() + ", N'" + QuoteText(RName) + "'," + F.ToString() + ", N'" + QuoteText(FName) + "',";
            Command += M.ToString() + ", N'" + QuoteText(MName) + "'," + CRate.ToString() + ",N'" + QuoteText(CName) + "'," + CustKind.ToString() + ") ";
            ExecuteCommand(Command);
        }

        /// <summary>
        /// Doubles every single quote so the text stays inside one SQL string literal: it's becomes
        /// it''s, which SQL Server reads back as it's. A null argument is returned as null.
        /// </summary>
        private static string QuoteText(string text)
        {
            return text == null ? text : text.Replace("'", "''");
        }
    }
}
