/*
 * Creates database tables, stored procedures and scheduled jobs, with each private method sending
 * a fixed series of SQL batches through ExecuteCommand, one batch after another. ChartInfo builds
 * four summary tables and two procedures that rebuild two of those tables from ledger and sales
 * rows, and for one system type it also registers two SQL Server Agent jobs. LC, ChkdExtraDesc and
 * GroupType create their tables together with the procedures or seed rows that go with them. Bank
 * adds two fixed bank rows if they are missing. The CREATE statements have no existence checks, so
 * each of those methods expects its objects not to exist yet.
 */
using System;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates the DimBanks, DimChecks, DimInvKalaPrice and DimSaleDaryaft tables and the two
        /// procedures that refill DimBanks and DimSaleDaryaft. On the matching system type, it then
        /// adds the Agent jobs that call those procedures on a schedule.
        /// </summary>
        private void ChartInfo()
        {
            string Sql;
            // OperDate is stored as fixed ten-character text, not as a date type, and every amount
            // column is decimal(18, 0), so amounts hold whole numbers only.
            Sql = "CREATE TABLE [dbo].[DimBanks](\r\n\t[OperDate] [nchar](10) NOT NULL,\r\n\t[OperKindCode] [int] NOT NULL,\r\n\t[OperKindName] [nvarchar](50) NOT NULL,\r\n\t[GAccountId] [uniqueidentifier] NOT NULL,\r\n\t[AccountNo] [nvarchar](50) NOT NULL,\r\n\t[AccountName] [nvarchar](50) NOT NULL,\r\n\t[VaredePrice] [decimal](18, 0) NOT NULL,\r\n\t[SaderePrice] [decimal](18, 0) NOT NULL\r\n) ON [PRIMARY]";
            ExecuteCommand(Sql);
            Sql = "CREATE TABLE [dbo].[DimChecks](\r\n\t[OperDate] [nchar](10) NOT NULL,\r\n\t[ChkdCount] [int] NOT NULL,\r\n\t[ChkdPrice] [decimal](18, 0) NOT NULL,\r\n\t[ChkdOutCount] [int] NOT NULL,\r\n\t[ChkdOutPrice] [decimal](18, 0) NOT NULL,\r\n\t[ChkpCount] [decimal](18, 0) NOT NULL,\r\n\t[ChkpPrice] [decimal](18, 0) NOT NULL,\r\n\t[ChkpOutCount] [int] NOT NULL,\r\n\t[ChkpOutPrice] [decimal](18, 0) NOT NULL\r\n) ON [PRIMARY]";
            ExecuteCommand(Sql);
            Sql = "CREATE TABLE [dbo].[DimInvKalaPrice](\r\n\t[OperDate] [nchar](10) NOT NULL,\r\n\t[GInvID] [uniqueidentifier] NOT NULL,\r\n\t[InvName] [nvarchar](50) NOT NULL,\r\n\t[KalaCount] [decimal](18, 0) NOT NULL,\r\n\t[KalaPriceStd] [decimal](18, 0) NOT NULL,\r\n\t[KalaPriceSale] [decimal](18, 0) NOT NULL\r\n) ON [PRIMARY]";
            ExecuteCommand(Sql);
            Sql = "CREATE TABLE [dbo].[DimSaleDaryaft](\r\n\t[OperDate] [nchar](10) NOT NULL,\r\n\t[SalePrice] [decimal](18, 0) NOT NULL,\r\n\t[RetSalePrice] [decimal](18, 0) NOT NULL,\r\n\t[SaleFactCount] [decimal](18, 0) NOT NULL,\r\n\t[RetSaleFactCount] [decimal](18, 0) NOT NULL,\r\n\t[DaryaftCashPrice] [decimal](18, 0) NOT NULL,\r\n\t[DaryaftBankPrice] [decimal](18, 0) NOT NULL,\r\n\t[DaryaftCheckPrice] [decimal](18, 0) NOT NULL,\r\n\t[DaryaftOtherPrice] [decimal](18, 0) NOT NULL\r\n) ON [PRIMARY]";
            ExecuteCommand(Sql);
            // The procedure empties DimBanks and then rebuilds it from scratch. Ledger rows in
            // tblSanadrad are joined to tblSanad to get SanadDate. They are joined to tblAccountNo
            // when the account and three sub-detail ids all match. Rows are grouped per date and
            // account, with debits summed into VaredePrice and credits into SaderePrice. For
            // example, two rows on one date for one account with debits 100 and 50 give a single
            // row with VaredePrice 150. OperKindCode is written as 1 and OperKindName as empty
            // text for every row.
            Sql = "CREATE PROCEDURE [dbo].[usp_DimBanksInsert]\r\nAS\r\nBEGIN\r\n\tDELETE FROM DimBanks\r\n\tINSERT INTO [dbo].[DimBanks] ([OperDate],[OperKindCode],[OperKindName],[GAccountId],[AccountNo],[AccountName],[VaredePrice],[SaderePrice])\r\n\tSELECT SanadDate, 1, '', bank.GAccountId, bank.AccountNo, bank.AccountName,\tSum(Debit) AS VaredePrice, Sum(Credit) AS SaderePrice\r\n\tFrom tblSanadrad sr Inner Join\r\n\ttblSanad s On sr.GSanadID = s.GSanadID inner Join\r\n\ttblAccountNo bank On bank.GBankID = sr.GAccID And bank.GBankSubDetailID4 = sr.GSubDetailID\r\n\t\tAnd bank.GBankSubDetailID5 = sr.GSubDetailID5 And bank.GBankSubDetailID6 = sr.GSubDetailID6\r\n\tGROUP BY SanadDate, bank.AccountNo, bank.AccountName, GAccountId\r\n\tORDER BY SanadDate\r\nEND";
            ExecuteCommand(Sql);
            // The procedure empties DimSaleDaryaft and then writes one row per sale factor date.
            // SalePrice is the sum over detail lines of Quantity times UnitPrice, minus Discount
            // and Discount_Koli. For example, a line with quantity 3, price 1000, Discount 200 and
            // Discount_Koli 100 adds 2700. All the other columns are filled with zero.
            Sql = "CREATE PROCEDURE [dbo].[usp_DimSaleDaryaftInsert]\r\nAS\r\nBEGIN\r\n\tDELETE FROM DimSaleDaryaft\r\n\tINSERT INTO DimSaleDaryaft (OperDate, SalePrice, RetSalePrice, SaleFactCount,\r\n\t\tRetSaleFactCount, DaryaftCashPrice, DaryaftBankPrice, DaryaftCheckPrice, DaryaftOtherPrice)\r\n\tSELECT sm.SaleFactorDate, Sum(sd.Quantity * sd.UnitPrice - sd.Discount - sd.Discount_Koli) AS SalePrice,\r\n\t\t0, 0, 0, 0, 0, 0, 0\r\n\tFrom SaleFactorMaster sm INNER JOIN\r\n\t\tSaleFactorDetail sd On sm.GSaleFactorMasterID = sd.GSaleFactorMasterID\r\n\tGROUP BY sm.SaleFactorDate\r\n\tORDER BY sm.SaleFactorDate\r\nEND";
            ExecuteCommand(Sql);
            // The database name is placed inside N'...' literals in the job scripts below. Each
            // single quote is doubled so that the literal stays intact, for example ab'c becomes
            // ab''c.
            string DbNm = SqlCon.Database.Replace("'", "''");
            // The Agent jobs are registered only when the system type equals Aplus.TemoCntr. For
            // any other type, ChartInfo stops after the tables and procedures.
            if (DORSANEX.CommonLibrary.AHelper.SystemType == DORSANEX.CommonLibrary.Aplus.TemoCntr)
            {
                // The script runs in msdb inside one transaction. It adds the local job category
                // if missing, then creates a job named after the database plus ChartData. The job
                // has two T-SQL steps: step 1 refills DimSaleDaryaft and, on success, moves on to
                // step 2 (action 3). Step 2 refills DimBanks and ends the job on success (action
                // 1). Either step ends the job with a failure if it fails (action 2). The schedule
                // (freq_type 4, subday type 4, interval 15) runs every 15 minutes all day. Any
                // error or nonzero return code jumps to QuitWithRollback, which undoes the whole
                // job definition.
                Sql = "USE [msdb]\r\nBEGIN TRANSACTION\r\nDECLARE @ReturnCode INT\r\nSELECT @ReturnCode = 0\r\nIF NOT EXISTS (SELECT name FROM msdb.dbo.syscategories WHERE name=N'[Uncategorized (Local)]' AND category_class=1)\r\nBEGIN\r\nEXEC @ReturnCode = msdb.dbo.sp_add_category @class=N'JOB', @type=N'LOCAL', @name=N'[Uncategorized (Local)]'\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\nEND\r\nDECLARE @jobId BINARY(16)\r\nEXEC @ReturnCode =  msdb.dbo.sp_add_job @job_name=N'" + DbNm + "ChartData',\r\n\t\t@enabled=1,\r\n\t\t@notify_level_eventlog=0,\r\n\t\t@notify_level_email=0,\r\n\t\t@notify_level_netsend=0,\r\n\t\t@notify_level_page=0,\r\n\t\t@delete_level=0,\r\n\t\t@description=N'No description available.',\r\n\t\t@category_name=N'[Uncategorized (Local)]',\r\n\t\t@owner_login_name=N'sa', @job_id = @jobId OUTPUT\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\nEXEC @ReturnCode = msdb.dbo.sp_add_jobstep @job_id=@jobId, @step_name=N'InsertDimDaryaft',\r\n\t\t@step_id=1,\r\n\t\t@cmdexec_success_code=0,\r\n\t\t@on_success_action=3,\r\n\t\t@on_success_step_id=0,\r\n\t\t@on_fail_action=2,\r\n\t\t@on_fail_step_id=0,\r\n\t\t@retry_attempts=0,\r\n\t\t@retry_interval=0,\r\n\t\t@os_run_priority=0, @subsystem=N'TSQL',\r\n\t\t@command=N'EXEC [dbo].[usp_DimSaleDaryaftInsert]',\r\n\t\t@database_name=N'" + DbNm + "',\r\n\t\t@flags=0\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\nEXEC @ReturnCode = msdb.dbo.sp_add_jobstep @job_id=@jobId, @step_name=N'InsertDimBanks',\r\n\t\t@step_id=2,\r\n\t\t@cmdexec_success_code=0,\r\n\t\t@on_success_action=1,\r\n\t\t@on_success_step_id=0,\r\n\t\t@on_fail_action=2,\r\n\t\t@on_fail_step_id=0,\r\n\t\t@retry_attempts=0,\r\n\t\t@retry_interval=0,\r\n\t\t@os_run_priority=0, @subsystem=N'TSQL',\r\n\t\t@command=N'EXEC [dbo].[usp_DimBanksInsert]',\r\n\t\t@database_name=N'" + DbNm + "',\r\n\t\t@flags=0\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\nEXEC @ReturnCode = msdb.dbo.sp_update_job @job_id = @jobId, @start_step_id = 1\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\nEXEC @ReturnCode = msdb.dbo.sp_add_jobschedule @job_id=@jobId, @name=N'JobPlan',\r\n\t\t@enabled=1,\r\n\t\t@freq_type=4,\r\n\t\t@freq_interval=1,\r\n\t\t@freq_subday_type=4,\r\n\t\t@freq_subday_interval=15,\r\n\t\t@freq_relative_interval=0,\r\n\t\t@freq_recurrence_factor=0,\r\n\t\t@active_start_date=20220101,\r\n\t\t@active_end_date=99991231,\r\n\t\t@active_start_time=0,\r\n\t\t@active_end_time=235959,\r\n\t\t@schedule_uid=N'" + Guid.NewGuid() + "'\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\nEXEC @ReturnCode = msdb.dbo.sp_add_jobserver @job_id = @jobId, @server_name = N'(local)'\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\nCOMMIT TRANSACTION\r\nGOTO EndSave\r\nQuitWithRollback:\r\n    IF (@@TRANCOUNT > 0) ROLLBACK TRANSACTION\r\nEndSave:";
                ExecuteCommand(Sql);
                // The second job is built the same way but has a single step, which calls
                // usp_RFMCustomerScore in this database every 15 minutes. The job is named after
                // the database with the suffix _RFM. A fresh Guid.NewGuid value gives each
                // schedule its own schedule_uid.
                Sql = "USE [msdb]\r\nBEGIN TRANSACTION\r\nDECLARE @ReturnCode INT\r\nSELECT @ReturnCode = 0\r\nIF NOT EXISTS (SELECT name FROM msdb.dbo.syscategories WHERE name=N'[Uncategorized (Local)]' AND category_class=1)\r\nBEGIN\r\nEXEC @ReturnCode = msdb.dbo.sp_add_category @class=N'JOB', @type=N'LOCAL', @name=N'[Uncategorized (Local)]'\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\nEND\r\nDECLARE @jobId BINARY(16)\r\nEXEC @ReturnCode =  msdb.dbo.sp_add_job @job_name=N'" + DbNm + "_RFM',\r\n\t\t@enabled=1,\r\n\t\t@notify_level_eventlog=0,\r\n\t\t@notify_level_email=0,\r\n\t\t@notify_level_netsend=0,\r\n\t\t@notify_level_page=0,\r\n\t\t@delete_level=0,\r\n\t\t@description=N'No description available.',\r\n\t\t@category_name=N'[Uncategorized (Local)]',\r\n\t\t@owner_login_name=N'sa', @job_id = @jobId OUTPUT\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\n/****** Object:  Step [Stp1]    Script Date: 1/22/2023 15:54:26 ******/\r\nEXEC @ReturnCode = msdb.dbo.sp_add_jobstep @job_id=@jobId, @step_name=N'Stp1',\r\n\t\t@step_id=1,\r\n\t\t@cmdexec_success_code=0,\r\n\t\t@on_success_action=1,\r\n\t\t@on_success_step_id=0,\r\n\t\t@on_fail_action=2,\r\n\t\t@on_fail_step_id=0,\r\n\t\t@retry_attempts=0,\r\n\t\t@retry_interval=0,\r\n\t\t@os_run_priority=0, @subsystem=N'TSQL',\r\n\t\t@command=N'EXEC [dbo].[usp_RFMCustomerScore]',\r\n\t\t@database_name=N'" + DbNm + "',\r\n\t\t@flags=0\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\nEXEC @ReturnCode = msdb.dbo.sp_update_job @job_id = @jobId, @start_step_id = 1\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\nEXEC @ReturnCode = msdb.dbo.sp_add_jobschedule @job_id=@jobId, @name=N'SqPln1',\r\n\t\t@enabled=1,\r\n\t\t@freq_type=4,\r\n\t\t@freq_interval=1,\r\n\t\t@freq_subday_type=4,\r\n\t\t@freq_subday_interval=15,\r\n\t\t@freq_relative_interval=0,\r\n\t\t@freq_recurrence_factor=0,\r\n\t\t@active_start_date=20230122,\r\n\t\t@active_end_date=99991231,\r\n\t\t@active_start_time=0,\r\n\t\t@active_end_time=235959,\r\n\t\t@schedule_uid=N'" + Guid.NewGuid() + "'\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\nEXEC @ReturnCode = msdb.dbo.sp_add_jobserver @job_id = @jobId, @server_name = N'(local)'\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\nCOMMIT TRANSACTION\r\nGOTO EndSave\r\nQuitWithRollback:\r\n    IF (@@TRANCOUNT > 0) ROLLBACK TRANSACTION\r\nEndSave:";
                ExecuteCommand(Sql);
            }
        }

        /// <summary>
        /// Creates the ChkdExtraDesc table. Its ChkdExtraID identity column numbers rows from 1
        /// upward in steps of 1, and the title and type code are required.
        /// </summary>
        private void ChkdExtraDesc()
        {
            string Sql;
            Sql = "CREATE TABLE [dbo].[ChkdExtraDesc](\r\n\t                                [ChkdExtraID] [int] IDENTITY(1,1) NOT NULL,\r\n\t                                [ChkdExtraTitle] [nvarchar](50) NOT NULL,\r\n\t                                [ChkdExtraTypeCode] [int] NOT NULL\r\n                                    ) ON [PRIMARY]";
            ExecuteCommand(Sql);
        }

        /// <summary>
        /// Creates the LC table and five procedures for it: insert, select by key, select by
        /// sub-detail, select all, update and delete. GLcID is the clustered primary key. LcID is a
        /// separate identity counter that the insert and update procedures never set.
        /// </summary>
        private void LC()
        {
            string Sql;
            Sql = "CREATE TABLE [dbo].[LC](\r\n\t[GLcID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[LcID] [int] IDENTITY(1,1) NOT NULL,\r\n\t[LcCode] [nvarchar](20) NOT NULL,\r\n\t[LcNo] [nvarchar](50) NOT NULL,\r\n\t[GSubDetailID] [uniqueidentifier] NOT NULL,\r\n\t[LcDate] [nvarchar](10) NOT NULL,\r\n\t[LcType] [nvarchar](100) NULL,\r\n\t[LcPrice] [decimal](18, 0) NULL,\r\n\t[LcPrePrice] [decimal](18, 0) NULL,\r\n\t[LcPrePercent] [decimal](18, 2) NULL,\r\n\t[LcCustName] [nvarchar](100) NULL,\r\n\t[LcOpenBank] [nvarchar](100) NULL,\r\n\t[LcOpenDate] [nvarchar](10) NULL,\r\n\t[LcSarDate] [nvarchar](10) NULL,\r\n\t[TasvieCondition] [nvarchar](200) NULL,\r\n\t[ConditionDate] [nvarchar](10) NULL,\r\n\t[TasvieDate] [nvarchar](10) NULL,\r\n\t[LcDesc] [nvarchar](1000) NULL,\r\n\t[KalaDesc] [nvarchar](1000) NULL,\r\n\t[KalaAmount] [decimal](18, 4) NULL,\r\n\t[PreFactorNo] [nvarchar](20) NULL,\r\n\t[PreFactorDate] [nvarchar](10) NULL,\r\n CONSTRAINT [PK_LC] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GLcID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(Sql);
            // The default fills GLcID with newid() for inserts that leave it out. usp_LCInsert
            // sets the value itself and does not depend on this default.
            Sql = "ALTER TABLE [dbo].[LC] ADD  CONSTRAINT [DF_LC_GLcID]  DEFAULT (newid()) FOR [GLcID]";
            ExecuteCommand(Sql);
            // The procedure generates the new GLcID with NEWID before inserting, then returns it
            // in a one-row result named GLcID so that the caller learns the key of the row it just
            // added. SET NOCOUNT ON suppresses the rows-affected message, so only that result set
            // comes back.
            Sql = "CREATE PROCEDURE [dbo].[usp_LCInsert]\r\n(\r\n\t@LcCode nvarchar(20),\r\n\t@LcNo nvarchar(50),\r\n\t@GSubDetailID uniqueidentifier,\r\n\t@LcDate nvarchar(10),\r\n\t@LcType nvarchar(100),\r\n\t@LcPrice decimal(18, 0),\r\n\t@LcPrePrice decimal(18, 0),\r\n\t@LcPrePercent decimal(18, 2),\r\n\t@LcCustName nvarchar(100),\r\n\t@LcOpenBank nvarchar(100),\r\n\t@LcOpenDate nvarchar(10),\r\n\t@LcSarDate nvarchar(10),\r\n\t@TasvieCondition nvarchar(200),\r\n\t@ConditionDate nvarchar(10),\r\n\t@TasvieDate nvarchar(10),\r\n\t@LcDesc nvarchar(1000),\r\n\t@KalaDesc nvarchar(1000),\r\n\t@KalaAmount decimal(18, 4),\r\n\t@PreFactorNo nvarchar(20),\r\n\t@PreFactorDate nvarchar(10)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GLcID uniqueidentifier\r\nSET @GLcID = NEWID()\r\nINSERT INTO [LC] (\r\n\t[GLcID],\r\n\t[LcCode],\r\n\t[LcNo],\r\n\t[GSubDetailID],\r\n\t[LcDate],\r\n\t[LcType],\r\n\t[LcPrice],\r\n\t[LcPrePrice],\r\n\t[LcPrePercent],\r\n\t[LcCustName],\r\n\t[LcOpenBank],\r\n\t[LcOpenDate],\r\n\t[LcSarDate],\r\n\t[TasvieCondition],\r\n\t[ConditionDate],\r\n\t[TasvieDate],\r\n\t[LcDesc],\r\n\t[KalaDesc],\r\n\t[KalaAmount],\r\n\t[PreFactorNo],\r\n\t[PreFactorDate]\r\n) VALUES (\r\n\t@GLcID,\r\n\t@LcCode,\r\n\t@LcNo,\r\n\t@GSubDetailID,\r\n\t@LcDate,\r\n\t@LcType,\r\n\t@LcPrice,\r\n\t@LcPrePrice,\r\n\t@LcPrePercent,\r\n\t@LcCustName,\r\n\t@LcOpenBank,\r\n\t@LcOpenDate,\r\n\t@LcSarDate,\r\n\t@TasvieCondition,\r\n\t@ConditionDate,\r\n\t@TasvieDate,\r\n\t@LcDesc,\r\n\t@KalaDesc,\r\n\t@KalaAmount,\r\n\t@PreFactorNo,\r\n\t@PreFactorDate\r\n)\r\nSELECT @GLcID AS GLcID";
            ExecuteCommand(Sql);
            Sql = "CREATE PROCEDURE [dbo].[usp_LCSelect]\r\n(\r\n\t@GLcID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[GLcID],\r\n\t[LcID],\r\n\t[LcCode],\r\n\t[LcNo],\r\n\t[GSubDetailID],\r\n\t[LcDate],\r\n\t[LcType],\r\n\t[LcPrice],\r\n\t[LcPrePrice],\r\n\t[LcPrePercent],\r\n\t[LcCustName],\r\n\t[LcOpenBank],\r\n\t[LcOpenDate],\r\n\t[LcSarDate],\r\n\t[TasvieCondition],\r\n\t[ConditionDate],\r\n\t[TasvieDate],\r\n\t[LcDesc],\r\n\t[KalaDesc],\r\n\t[KalaAmount],\r\n\t[PreFactorNo],\r\n\t[PreFactorDate]\r\nFROM\r\n\t[LC]\r\nWHERE\r\n\t[GLcID] = @GLcID";
            ExecuteCommand(Sql);
            // GSubDetailID is not unique in LC, so this procedure can return zero, one or several
            // rows for a single sub-detail id.
            Sql = "CREATE PROCEDURE [dbo].[usp_LCSelectBySubDetailID]\r\n(\r\n\t@GSubDetailID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[GLcID],\r\n\t[LcID],\r\n\t[LcCode],\r\n\t[LcNo],\r\n\t[GSubDetailID],\r\n\t[LcDate],\r\n\t[LcType],\r\n\t[LcPrice],\r\n\t[LcPrePrice],\r\n\t[LcPrePercent],\r\n\t[LcCustName],\r\n\t[LcOpenBank],\r\n\t[LcOpenDate],\r\n\t[LcSarDate],\r\n\t[TasvieCondition],\r\n\t[ConditionDate],\r\n\t[TasvieDate],\r\n\t[LcDesc],\r\n\t[KalaDesc],\r\n\t[KalaAmount],\r\n\t[PreFactorNo],\r\n\t[PreFactorDate]\r\nFROM\r\n\t[LC]\r\nWHERE\r\n\t[GSubDetailID] = @GSubDetailID";
            ExecuteCommand(Sql);
            // SELECT * returns columns in table order, which matches the explicit lists in the
            // other select procedures.
            Sql = "CREATE PROCEDURE [dbo].[usp_LCSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT * FROM [LC]";
            ExecuteCommand(Sql);
            // Every column except GLcID and LcID is overwritten, so callers must pass the current
            // values for fields they mean to keep. Passing null clears a nullable column, while
            // the NOT NULL columns reject it. An unknown GLcID changes no rows.
            Sql = "CREATE PROCEDURE [dbo].[usp_LCUpdate]\r\n(\r\n\t@GLcID uniqueidentifier,\r\n\t@LcCode nvarchar(20),\r\n\t@LcNo nvarchar(50),\r\n\t@GSubDetailID uniqueidentifier,\r\n\t@LcDate nvarchar(10),\r\n\t@LcType nvarchar(100),\r\n\t@LcPrice decimal(18, 0),\r\n\t@LcPrePrice decimal(18, 0),\r\n\t@LcPrePercent decimal(18, 2),\r\n\t@LcCustName nvarchar(100),\r\n\t@LcOpenBank nvarchar(100),\r\n\t@LcOpenDate nvarchar(10),\r\n\t@LcSarDate nvarchar(10),\r\n\t@TasvieCondition nvarchar(200),\r\n\t@ConditionDate nvarchar(10),\r\n\t@TasvieDate nvarchar(10),\r\n\t@LcDesc nvarchar(1000),\r\n\t@KalaDesc nvarchar(1000),\r\n\t@KalaAmount decimal(18, 4),\r\n\t@PreFactorNo nvarchar(20),\r\n\t@PreFactorDate nvarchar(10)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[LC]\r\nSET\r\n\t[LcCode] = @LcCode,\r\n\t[LcNo] = @LcNo,\r\n\t[GSubDetailID] = @GSubDetailID,\r\n\t[LcDate] = @LcDate,\r\n\t[LcType] = @LcType,\r\n\t[LcPrice] = @LcPrice,\r\n\t[LcPrePrice] = @LcPrePrice,\r\n\t[LcPrePercent] = @LcPrePercent,\r\n\t[LcCustName] = @LcCustName,\r\n\t[LcOpenBank] = @LcOpenBank,\r\n\t[LcOpenDate] = @LcOpenDate,\r\n\t[LcSarDate] = @LcSarDate,\r\n\t[TasvieCondition] = @TasvieCondition,\r\n\t[ConditionDate] = @ConditionDate,\r\n\t[TasvieDate] = @TasvieDate,\r\n\t[LcDesc] = @LcDesc,\r\n\t[KalaDesc] = @KalaDesc,\r\n\t[KalaAmount] = @KalaAmount,\r\n\t[PreFactorNo] = @PreFactorNo,\r\n\t[PreFactorDate] = @PreFactorDate\r\nWHERE\r\n\t[GLcID] = @GLcID";
            ExecuteCommand(Sql);
            // The delete matches on the primary key, so it removes at most one row. An unknown
            // GLcID deletes nothing.
            Sql = "CREATE PROCEDURE [dbo].[usp_LCDelete]\r\n(\r\n\t@GLcID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM [LC]\r\nWHERE [GLcID] = @GLcID";
            ExecuteCommand(Sql);
        }

        /// <summary>
        /// Creates the GroupType lookup table keyed by GroupTypeCode, seeds it, and adds the
        /// procedure that lists groups for a system type.
        /// </summary>
        private void GroupType()
        {
            string Sql;
            Sql = "CREATE TABLE [dbo].[GroupType](\r\n\t[GroupTypeCode] [int] NOT NULL,\r\n\t[GroupTypeName] [nvarchar](50) NOT NULL,\r\n\t[SystemTypeCode] [int] NOT NULL,\r\n CONSTRAINT [PK_GroupType] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GroupTypeCode] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(Sql);
            // Nine codes, 1 to 9, are seeded, each tagged with SystemTypeCode 1 or 2. The primary
            // key makes these codes unique within the table.
            Sql = "INSERT INTO GroupType (GroupTypeCode, GroupTypeName, SystemTypeCode) VALUES (1, N'اشخاص', 2)\r\nINSERT INTO GroupType (GroupTypeCode, GroupTypeName, SystemTypeCode) VALUES (2, N'پرسنل', 1)\r\nINSERT INTO GroupType (GroupTypeCode, GroupTypeName, SystemTypeCode) VALUES (3, N'مراکز هزینه', 1)\r\nINSERT INTO GroupType (GroupTypeCode, GroupTypeName, SystemTypeCode) VALUES (4, N'عوامل هزینه', 2)\r\nINSERT INTO GroupType (GroupTypeCode, GroupTypeName, SystemTypeCode) VALUES (5, N'سایر', 2)\r\nINSERT INTO GroupType (GroupTypeCode, GroupTypeName, SystemTypeCode) VALUES (6, N'پروژه', 1)\r\nINSERT INTO GroupType (GroupTypeCode, GroupTypeName, SystemTypeCode) VALUES (7, N'بازاریاب', 2)\r\nINSERT INTO GroupType (GroupTypeCode, GroupTypeName, SystemTypeCode) VALUES (8, N'محل استقرار', 1)\r\nINSERT INTO GroupType (GroupTypeCode, GroupTypeName, SystemTypeCode) VALUES (9, N'اعتبار اسنادی', 1)";
            ExecuteCommand(Sql);
            // A row is returned when its SystemTypeCode equals the argument, and every row is
            // returned when the argument is 1. For example, passing 2 returns codes 1, 4, 5 and 7,
            // while passing 1 returns all nine.
            Sql = "CREATE PROCEDURE [dbo].[usp_GroupTypeSelectAll]\r\n(\r\n\t@SystemTypeCode int\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT *\r\nFROM [GroupType]\r\nWHERE SystemTypeCode = @SystemTypeCode OR @SystemTypeCode = 1";
            ExecuteCommand(Sql);
        }

        /// <summary>
        /// Makes sure each of two fixed bank ids is present in the Bank table, inserting its name
        /// and report file name when missing.
        /// </summary>
        private void Bank()
        {
            string Sql;
            // When the first bank id appears more than once, every row with that id is deleted.
            // HAVING on the ungrouped count yields a row only when the count exceeds 1. This step
            // must run before the insert below, so that a duplicated id ends with exactly one
            // fresh row, while a single existing row is left untouched.
            Sql = "IF EXISTS (SELECT TOP 1 1 FROM Bank WHERE GBankId = 'A36C98AB-15D2-4FBE-AB84-2547B51F6998' HAVING COUNT(*) > 1)\r\nBEGIN\r\n\tDELETE FROM Bank WHERE GBankId = 'A36C98AB-15D2-4FBE-AB84-2547B51F6998'\r\nEND";
            ExecuteCommand(Sql);
            // The insert runs only when no row with this id exists. Running the method again
            // therefore adds nothing further.
            Sql = "IF NOT EXISTS (SELECT TOP 1 1 FROM [dbo].[Bank] WHERE [GBankId] = 'A36C98AB-15D2-4FBE-AB84-2547B51F6998')\r\n    INSERT INTO [dbo].[Bank] ([BankName], [ReportFileName], [GBankId])\r\n\t    VALUES (N'بانک قرض الحسنه رسالت', 'Resalat.frx', 'A36C98AB-15D2-4FBE-AB84-2547B51F6998')";
            ExecuteCommand(Sql);
            // The second bank gets the same insert-if-missing check, but it has no duplicate
            // clean-up step before it.
            Sql = "IF NOT EXISTS (SELECT TOP 1 1 FROM [dbo].[Bank] WHERE [GBankId] = '75C78871-D4E9-4D4E-96E9-C228455BA287')\r\n    INSERT INTO [dbo].[Bank] ([BankName], [ReportFileName], [GBankId])\r\n\t    VALUES (N'موسسه اعتباری ملل', 'Melal.frx', '75C78871-D4E9-4D4E-96E9-C228455BA287')";
            ExecuteCommand(Sql);
        }
    }
}
