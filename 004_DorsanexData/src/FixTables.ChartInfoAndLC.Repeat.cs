/*
 * Builds reporting, letter-of-credit and group-type schema objects in the connected SQL Server
 * database and adds fixed seed rows, passing one T-SQL batch at a time to ExecuteCommand. Each
 * method runs its batches in a fixed order, so a table always exists before the procedures or
 * inserts that use it. ChartInfo also reads the database name from SqlCon and, for the Cartex
 * system type only, registers SQL Server Agent jobs that call its fill procedures on a schedule.
 * Most batches are plain CREATE statements or unguarded inserts. Running a method a second time
 * therefore runs into objects or keys that already exist, except for the guarded inserts in Bank.
 */
namespace Dorsanex.Data
{
    using DORSANEX.CommonLibrary;
    using System;
    using System.Data.SqlClient;

    public partial class FixTables
    {
        /// <summary>
        /// Connection whose Database property names the target database. ChartInfo embeds that name
        /// in the Agent job scripts, so it must be set before ChartInfo runs.
        /// </summary>
        private SqlConnection SqlCon;

        /// <summary>
        /// Creates four Dim summary tables and the two procedures that refill DimBanks and
        /// DimSaleDaryaft. For the Cartex system type it then schedules those procedures, plus a
        /// customer scoring procedure, as recurring Agent jobs.
        /// </summary>
        private void ChartInfo()
        {
            // All Dim tables key their rows by OperDate, held as a 10-character string rather than
            // a date type. The fill procedures copy document date columns straight into it.
            string cmdText = "CREATE TABLE [dbo].[DimBanks](\r\n\t[OperDate] [nchar](10) NOT NULL,\r\n\t[OperKindCode] [int] NOT NULL,\r\n\t[OperKindName] [nvarchar](50) NOT NULL,\r\n\t[GAccountId] [uniqueidentifier] NOT NULL,\r\n\t[AccountNo] [nvarchar](50) NOT NULL,\r\n\t[AccountName] [nvarchar](50) NOT NULL,\r\n\t[VaredePrice] [decimal](18, 0) NOT NULL,\r\n\t[SaderePrice] [decimal](18, 0) NOT NULL\r\n) ON [PRIMARY]";
            this.ExecuteCommand(cmdText);
            cmdText = "CREATE TABLE [dbo].[DimChecks](\r\n\t[OperDate] [nchar](10) NOT NULL,\r\n\t[ChkdCount] [int] NOT NULL,\r\n\t[ChkdPrice] [decimal](18, 0) NOT NULL,\r\n\t[ChkdOutCount] [int] NOT NULL,\r\n\t[ChkdOutPrice] [decimal](18, 0) NOT NULL,\r\n\t[ChkpCount] [decimal](18, 0) NOT NULL,\r\n\t[ChkpPrice] [decimal](18, 0) NOT NULL,\r\n\t[ChkpOutCount] [int] NOT NULL,\r\n\t[ChkpOutPrice] [decimal](18, 0) NOT NULL\r\n) ON [PRIMARY]";
            this.ExecuteCommand(cmdText);
            cmdText = "CREATE TABLE [dbo].[DimInvKalaPrice](\r\n\t[OperDate] [nchar](10) NOT NULL,\r\n\t[GInvID] [uniqueidentifier] NOT NULL,\r\n\t[InvName] [nvarchar](50) NOT NULL,\r\n\t[KalaCount] [decimal](18, 0) NOT NULL,\r\n\t[KalaPriceStd] [decimal](18, 0) NOT NULL,\r\n\t[KalaPriceSale] [decimal](18, 0) NOT NULL\r\n) ON [PRIMARY]";
            this.ExecuteCommand(cmdText);
            cmdText = "CREATE TABLE [dbo].[DimSaleDaryaft](\r\n\t[OperDate] [nchar](10) NOT NULL,\r\n\t[SalePrice] [decimal](18, 0) NOT NULL,\r\n\t[RetSalePrice] [decimal](18, 0) NOT NULL,\r\n\t[SaleFactCount] [decimal](18, 0) NOT NULL,\r\n\t[RetSaleFactCount] [decimal](18, 0) NOT NULL,\r\n\t[DaryaftCashPrice] [decimal](18, 0) NOT NULL,\r\n\t[DaryaftBankPrice] [decimal](18, 0) NOT NULL,\r\n\t[DaryaftCheckPrice] [decimal](18, 0) NOT NULL,\r\n\t[DaryaftOtherPrice] [decimal](18, 0) NOT NULL\r\n) ON [PRIMARY]";
            this.ExecuteCommand(cmdText);
            // Empties DimBanks and rebuilds it from journal lines matched to bank accounts. A line
            // counts only when its account and all three sub-detail IDs equal the bank record's.
            // Debits are summed into VaredePrice and credits into SaderePrice for each date and
            // account, with OperKindCode fixed at 1 and an empty OperKindName.
            cmdText = "CREATE PROCEDURE [dbo].[usp_DimBanksInsert]\r\nAS\r\nBEGIN\r\n\tDELETE FROM DimBanks\r\n\tINSERT INTO [dbo].[DimBanks] ([OperDate],[OperKindCode],[OperKindName],[GAccountId],[AccountNo],[AccountName],[VaredePrice],[SaderePrice])\r\n\tSELECT SanadDate, 1, '', bank.GAccountId, bank.AccountNo, bank.AccountName,\tSum(Debit) AS VaredePrice, Sum(Credit) AS SaderePrice\r\n\tFrom tblSanadrad sr Inner Join\r\n\ttblSanad s On sr.GSanadID = s.GSanadID inner Join\r\n\ttblAccountNo bank On bank.GBankID = sr.GAccID And bank.GBankSubDetailID4 = sr.GSubDetailID\r\n\t\tAnd bank.GBankSubDetailID5 = sr.GSubDetailID5 And bank.GBankSubDetailID6 = sr.GSubDetailID6\r\n\tGROUP BY SanadDate, bank.AccountNo, bank.AccountName, GAccountId\r\n\tORDER BY SanadDate\r\nEND";
            this.ExecuteCommand(cmdText);
            // Empties DimSaleDaryaft and refills one row per sale-invoice date. SalePrice sums
            // Quantity*UnitPrice minus both discounts for each detail line. For example, quantity
            // 3 at 100 with Discount 20 and Discount_Koli 10 adds 270. All return and receipt
            // columns are written as 0.
            cmdText = "CREATE PROCEDURE [dbo].[usp_DimSaleDaryaftInsert]\r\nAS\r\nBEGIN\r\n\tDELETE FROM DimSaleDaryaft\r\n\tINSERT INTO DimSaleDaryaft (OperDate, SalePrice, RetSalePrice, SaleFactCount,\r\n\t\tRetSaleFactCount, DaryaftCashPrice, DaryaftBankPrice, DaryaftCheckPrice, DaryaftOtherPrice)\r\n\tSELECT sm.SaleFactorDate, Sum(sd.Quantity * sd.UnitPrice - sd.Discount - sd.Discount_Koli) AS SalePrice,\r\n\t\t0, 0, 0, 0, 0, 0, 0\r\n\tFrom SaleFactorMaster sm INNER JOIN\r\n\t\tSaleFactorDetail sd On sm.GSaleFactorMasterID = sd.GSaleFactorMasterID\r\n\tGROUP BY sm.SaleFactorDate\r\n\tORDER BY sm.SaleFactorDate\r\nEND";
            this.ExecuteCommand(cmdText);
            // Doubles any single quote in the database name so it stays inside the N'...' literals
            // of the job scripts. It is read here, before those scripts run USE [msdb], and is
            // passed as @database_name so each job step runs in this database.
            string database = this.SqlCon.Database.Replace("'", "''");
            // The Agent jobs are created only for the Cartex system type. Other types get the
            // tables and procedures but nothing that refreshes them on a schedule.
            if (AHelper.SystemType == Aplus.Cartex)
            {
                // Creates a job named after the database with the suffix ChartData. Step 1 refills
                // DimSaleDaryaft and on success (action 3) moves to step 2, which refills DimBanks
                // and then ends (action 1). A failure in either step ends the job as failed
                // (action 2). The schedule is daily (freq_type 4, interval 1), repeating every 15
                // minutes (subday type 4) from 00:00:00 to 23:59:59. Any nonzero return code, such
                // as sp_add_job rejecting an existing job name, rolls back the whole batch.
                cmdText = "USE [msdb]\r\nBEGIN TRANSACTION\r\nDECLARE @ReturnCode INT\r\nSELECT @ReturnCode = 0\r\nIF NOT EXISTS (SELECT name FROM msdb.dbo.syscategories WHERE name=N'[Uncategorized (Local)]' AND category_class=1)\r\nBEGIN\r\nEXEC @ReturnCode = msdb.dbo.sp_add_category @class=N'JOB', @type=N'LOCAL', @name=N'[Uncategorized (Local)]'\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\nEND\r\nDECLARE @jobId BINARY(16)\r\nEXEC @ReturnCode =  msdb.dbo.sp_add_job @job_name=N'" + database + "ChartData',\r\n\t\t@enabled=1,\r\n\t\t@notify_level_eventlog=0,\r\n\t\t@notify_level_email=0,\r\n\t\t@notify_level_netsend=0,\r\n\t\t@notify_level_page=0,\r\n\t\t@delete_level=0,\r\n\t\t@description=N'No description available.',\r\n\t\t@category_name=N'[Uncategorized (Local)]',\r\n\t\t@owner_login_name=N'sa', @job_id = @jobId OUTPUT\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\nEXEC @ReturnCode = msdb.dbo.sp_add_jobstep @job_id=@jobId, @step_name=N'InsertDimDaryaft',\r\n\t\t@step_id=1,\r\n\t\t@cmdexec_success_code=0,\r\n\t\t@on_success_action=3,\r\n\t\t@on_success_step_id=0,\r\n\t\t@on_fail_action=2,\r\n\t\t@on_fail_step_id=0,\r\n\t\t@retry_attempts=0,\r\n\t\t@retry_interval=0,\r\n\t\t@os_run_priority=0, @subsystem=N'TSQL',\r\n\t\t@command=N'EXEC [dbo].[usp_DimSaleDaryaftInsert]',\r\n\t\t@database_name=N'" + database + "',\r\n\t\t@flags=0\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\nEXEC @ReturnCode = msdb.dbo.sp_add_jobstep @job_id=@jobId, @step_name=N'InsertDimBanks',\r\n\t\t@step_id=2,\r\n\t\t@cmdexec_success_code=0,\r\n\t\t@on_success_action=1,\r\n\t\t@on_success_step_id=0,\r\n\t\t@on_fail_action=2,\r\n\t\t@on_fail_step_id=0,\r\n\t\t@retry_attempts=0,\r\n\t\t@retry_interval=0,\r\n\t\t@os_run_priority=0, @subsystem=N'TSQL',\r\n\t\t@command=N'EXEC [dbo].[usp_DimBanksInsert]',\r\n\t\t@database_name=N'" + database + "',\r\n\t\t@flags=0\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\nEXEC @ReturnCode = msdb.dbo.sp_update_job @job_id = @jobId, @start_step_id = 1\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\nEXEC @ReturnCode = msdb.dbo.sp_add_jobschedule @job_id=@jobId, @name=N'JobPlan',\r\n\t\t@enabled=1,\r\n\t\t@freq_type=4,\r\n\t\t@freq_interval=1,\r\n\t\t@freq_subday_type=4,\r\n\t\t@freq_subday_interval=15,\r\n\t\t@freq_relative_interval=0,\r\n\t\t@freq_recurrence_factor=0,\r\n\t\t@active_start_date=20220101,\r\n\t\t@active_end_date=99991231,\r\n\t\t@active_start_time=0,\r\n\t\t@active_end_time=235959,\r\n\t\t@schedule_uid=N'" + Guid.NewGuid().ToString() + "'\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\nEXEC @ReturnCode = msdb.dbo.sp_add_jobserver @job_id = @jobId, @server_name = N'(local)'\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\nCOMMIT TRANSACTION\r\nGOTO EndSave\r\nQuitWithRollback:\r\n    IF (@@TRANCOUNT > 0) ROLLBACK TRANSACTION\r\nEndSave:";
                this.ExecuteCommand(cmdText);
                // Same transaction and schedule pattern as the ChartData job, with a single step.
                // The job, named after the database with the suffix _RFM, runs
                // usp_RFMCustomerScore in this database every 15 minutes. Each script passes a
                // fresh GUID as the schedule uid.
                cmdText = "USE [msdb]\r\nBEGIN TRANSACTION\r\nDECLARE @ReturnCode INT\r\nSELECT @ReturnCode = 0\r\nIF NOT EXISTS (SELECT name FROM msdb.dbo.syscategories WHERE name=N'[Uncategorized (Local)]' AND category_class=1)\r\nBEGIN\r\nEXEC @ReturnCode = msdb.dbo.sp_add_category @class=N'JOB', @type=N'LOCAL', @name=N'[Uncategorized (Local)]'\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\nEND\r\nDECLARE @jobId BINARY(16)\r\nEXEC @ReturnCode =  msdb.dbo.sp_add_job @job_name=N'" + database + "_RFM',\r\n\t\t@enabled=1,\r\n\t\t@notify_level_eventlog=0,\r\n\t\t@notify_level_email=0,\r\n\t\t@notify_level_netsend=0,\r\n\t\t@notify_level_page=0,\r\n\t\t@delete_level=0,\r\n\t\t@description=N'No description available.',\r\n\t\t@category_name=N'[Uncategorized (Local)]',\r\n\t\t@owner_login_name=N'sa', @job_id = @jobId OUTPUT\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\n/****** Object:  Step [Stp1]    Script Date: 1/22/2023 15:54:26 ******/\r\nEXEC @ReturnCode = msdb.dbo.sp_add_jobstep @job_id=@jobId, @step_name=N'Stp1',\r\n\t\t@step_id=1,\r\n\t\t@cmdexec_success_code=0,\r\n\t\t@on_success_action=1,\r\n\t\t@on_success_step_id=0,\r\n\t\t@on_fail_action=2,\r\n\t\t@on_fail_step_id=0,\r\n\t\t@retry_attempts=0,\r\n\t\t@retry_interval=0,\r\n\t\t@os_run_priority=0, @subsystem=N'TSQL',\r\n\t\t@command=N'EXEC [dbo].[usp_RFMCustomerScore]',\r\n\t\t@database_name=N'" + database + "',\r\n\t\t@flags=0\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\nEXEC @ReturnCode = msdb.dbo.sp_update_job @job_id = @jobId, @start_step_id = 1\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\nEXEC @ReturnCode = msdb.dbo.sp_add_jobschedule @job_id=@jobId, @name=N'SqPln1',\r\n\t\t@enabled=1,\r\n\t\t@freq_type=4,\r\n\t\t@freq_interval=1,\r\n\t\t@freq_subday_type=4,\r\n\t\t@freq_subday_interval=15,\r\n\t\t@freq_relative_interval=0,\r\n\t\t@freq_recurrence_factor=0,\r\n\t\t@active_start_date=20230122,\r\n\t\t@active_end_date=99991231,\r\n\t\t@active_start_time=0,\r\n\t\t@active_end_time=235959,\r\n\t\t@schedule_uid=N'" + Guid.NewGuid().ToString() + "'\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\nEXEC @ReturnCode = msdb.dbo.sp_add_jobserver @job_id = @jobId, @server_name = N'(local)'\r\nIF (@@ERROR <> 0 OR @ReturnCode <> 0) GOTO QuitWithRollback\r\nCOMMIT TRANSACTION\r\nGOTO EndSave\r\nQuitWithRollback:\r\n    IF (@@TRANCOUNT > 0) ROLLBACK TRANSACTION\r\nEndSave:";
                this.ExecuteCommand(cmdText);
            }
        }

        /// <summary>
        /// Creates the ChkdExtraDesc table. It holds a title and type code, and SQL Server assigns
        /// ChkdExtraID as an identity starting at 1.
        /// </summary>
        private void ChkdExtraDesc()
        {
            string cmdText = "CREATE TABLE [dbo].[ChkdExtraDesc](\r\n\t                                [ChkdExtraID] [int] IDENTITY(1,1) NOT NULL,\r\n\t                                [ChkdExtraTitle] [nvarchar](50) NOT NULL,\r\n\t                                [ChkdExtraTypeCode] [int] NOT NULL\r\n                                    ) ON [PRIMARY]";
            this.ExecuteCommand(cmdText);
        }

        /// <summary>
        /// Creates the LC table and its CRUD procedures. Every procedure except usp_LCSelectAll
        /// identifies a row by the GUID GLcID, which is the clustered primary key, rather than by
        /// the identity LcID.
        /// </summary>
        private void LC()
        {
            string cmdText = "CREATE TABLE [dbo].[LC](\r\n\t[GLcID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[LcID] [int] IDENTITY(1,1) NOT NULL,\r\n\t[LcCode] [nvarchar](20) NOT NULL,\r\n\t[LcNo] [nvarchar](50) NOT NULL,\r\n\t[GSubDetailID] [uniqueidentifier] NOT NULL,\r\n\t[LcDate] [nvarchar](10) NOT NULL,\r\n\t[LcType] [nvarchar](100) NULL,\r\n\t[LcPrice] [decimal](18, 0) NULL,\r\n\t[LcPrePrice] [decimal](18, 0) NULL,\r\n\t[LcPrePercent] [decimal](18, 2) NULL,\r\n\t[LcCustName] [nvarchar](100) NULL,\r\n\t[LcOpenBank] [nvarchar](100) NULL,\r\n\t[LcOpenDate] [nvarchar](10) NULL,\r\n\t[LcSarDate] [nvarchar](10) NULL,\r\n\t[TasvieCondition] [nvarchar](200) NULL,\r\n\t[ConditionDate] [nvarchar](10) NULL,\r\n\t[TasvieDate] [nvarchar](10) NULL,\r\n\t[LcDesc] [nvarchar](1000) NULL,\r\n\t[KalaDesc] [nvarchar](1000) NULL,\r\n\t[KalaAmount] [decimal](18, 4) NULL,\r\n\t[PreFactorNo] [nvarchar](20) NULL,\r\n\t[PreFactorDate] [nvarchar](10) NULL,\r\n CONSTRAINT [PK_LC] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GLcID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]\r\n) ON [PRIMARY]";
            this.ExecuteCommand(cmdText);
            // The newid() default covers inserts that leave GLcID out. usp_LCInsert does not
            // depend on it, because it supplies its own value.
            cmdText = "ALTER TABLE [dbo].[LC] ADD  CONSTRAINT [DF_LC_GLcID]  DEFAULT (newid()) FOR [GLcID]";
            this.ExecuteCommand(cmdText);
            // Generates the GUID before inserting so it can return it. Callers read the new key
            // from the single-row GLcID result set, because NOCOUNT suppresses the row-count
            // message.
            cmdText = "CREATE PROCEDURE [dbo].[usp_LCInsert]\r\n(\r\n\t@LcCode nvarchar(20),\r\n\t@LcNo nvarchar(50),\r\n\t@GSubDetailID uniqueidentifier,\r\n\t@LcDate nvarchar(10),\r\n\t@LcType nvarchar(100),\r\n\t@LcPrice decimal(18, 0),\r\n\t@LcPrePrice decimal(18, 0),\r\n\t@LcPrePercent decimal(18, 2),\r\n\t@LcCustName nvarchar(100),\r\n\t@LcOpenBank nvarchar(100),\r\n\t@LcOpenDate nvarchar(10),\r\n\t@LcSarDate nvarchar(10),\r\n\t@TasvieCondition nvarchar(200),\r\n\t@ConditionDate nvarchar(10),\r\n\t@TasvieDate nvarchar(10),\r\n\t@LcDesc nvarchar(1000),\r\n\t@KalaDesc nvarchar(1000),\r\n\t@KalaAmount decimal(18, 4),\r\n\t@PreFactorNo nvarchar(20),\r\n\t@PreFactorDate nvarchar(10)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GLcID uniqueidentifier\r\nSET @GLcID = NEWID()\r\nINSERT INTO [LC] (\r\n\t[GLcID],\r\n\t[LcCode],\r\n\t[LcNo],\r\n\t[GSubDetailID],\r\n\t[LcDate],\r\n\t[LcType],\r\n\t[LcPrice],\r\n\t[LcPrePrice],\r\n\t[LcPrePercent],\r\n\t[LcCustName],\r\n\t[LcOpenBank],\r\n\t[LcOpenDate],\r\n\t[LcSarDate],\r\n\t[TasvieCondition],\r\n\t[ConditionDate],\r\n\t[TasvieDate],\r\n\t[LcDesc],\r\n\t[KalaDesc],\r\n\t[KalaAmount],\r\n\t[PreFactorNo],\r\n\t[PreFactorDate]\r\n) VALUES (\r\n\t@GLcID,\r\n\t@LcCode,\r\n\t@LcNo,\r\n\t@GSubDetailID,\r\n\t@LcDate,\r\n\t@LcType,\r\n\t@LcPrice,\r\n\t@LcPrePrice,\r\n\t@LcPrePercent,\r\n\t@LcCustName,\r\n\t@LcOpenBank,\r\n\t@LcOpenDate,\r\n\t@LcSarDate,\r\n\t@TasvieCondition,\r\n\t@ConditionDate,\r\n\t@TasvieDate,\r\n\t@LcDesc,\r\n\t@KalaDesc,\r\n\t@KalaAmount,\r\n\t@PreFactorNo,\r\n\t@PreFactorDate\r\n)\r\nSELECT @GLcID AS GLcID";
            this.ExecuteCommand(cmdText);
            cmdText = "CREATE PROCEDURE [dbo].[usp_LCSelect]\r\n(\r\n\t@GLcID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[GLcID],\r\n\t[LcID],\r\n\t[LcCode],\r\n\t[LcNo],\r\n\t[GSubDetailID],\r\n\t[LcDate],\r\n\t[LcType],\r\n\t[LcPrice],\r\n\t[LcPrePrice],\r\n\t[LcPrePercent],\r\n\t[LcCustName],\r\n\t[LcOpenBank],\r\n\t[LcOpenDate],\r\n\t[LcSarDate],\r\n\t[TasvieCondition],\r\n\t[ConditionDate],\r\n\t[TasvieDate],\r\n\t[LcDesc],\r\n\t[KalaDesc],\r\n\t[KalaAmount],\r\n\t[PreFactorNo],\r\n\t[PreFactorDate]\r\nFROM\r\n\t[LC]\r\nWHERE\r\n\t[GLcID] = @GLcID";
            this.ExecuteCommand(cmdText);
            // Returns every LC row attached to one sub-detail ID. Nothing here makes GSubDetailID
            // unique, so the result may be zero, one or many rows.
            cmdText = "CREATE PROCEDURE [dbo].[usp_LCSelectBySubDetailID]\r\n(\r\n\t@GSubDetailID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[GLcID],\r\n\t[LcID],\r\n\t[LcCode],\r\n\t[LcNo],\r\n\t[GSubDetailID],\r\n\t[LcDate],\r\n\t[LcType],\r\n\t[LcPrice],\r\n\t[LcPrePrice],\r\n\t[LcPrePercent],\r\n\t[LcCustName],\r\n\t[LcOpenBank],\r\n\t[LcOpenDate],\r\n\t[LcSarDate],\r\n\t[TasvieCondition],\r\n\t[ConditionDate],\r\n\t[TasvieDate],\r\n\t[LcDesc],\r\n\t[KalaDesc],\r\n\t[KalaAmount],\r\n\t[PreFactorNo],\r\n\t[PreFactorDate]\r\nFROM\r\n\t[LC]\r\nWHERE\r\n\t[GSubDetailID] = @GSubDetailID";
            this.ExecuteCommand(cmdText);
            cmdText = "CREATE PROCEDURE [dbo].[usp_LCSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT * FROM [LC]";
            this.ExecuteCommand(cmdText);
            // Overwrites every column except the GLcID key and the identity LcID, so callers must
            // pass all values, including unchanged ones. A GLcID that matches no row updates
            // nothing, and no error is raised.
            cmdText = "CREATE PROCEDURE [dbo].[usp_LCUpdate]\r\n(\r\n\t@GLcID uniqueidentifier,\r\n\t@LcCode nvarchar(20),\r\n\t@LcNo nvarchar(50),\r\n\t@GSubDetailID uniqueidentifier,\r\n\t@LcDate nvarchar(10),\r\n\t@LcType nvarchar(100),\r\n\t@LcPrice decimal(18, 0),\r\n\t@LcPrePrice decimal(18, 0),\r\n\t@LcPrePercent decimal(18, 2),\r\n\t@LcCustName nvarchar(100),\r\n\t@LcOpenBank nvarchar(100),\r\n\t@LcOpenDate nvarchar(10),\r\n\t@LcSarDate nvarchar(10),\r\n\t@TasvieCondition nvarchar(200),\r\n\t@ConditionDate nvarchar(10),\r\n\t@TasvieDate nvarchar(10),\r\n\t@LcDesc nvarchar(1000),\r\n\t@KalaDesc nvarchar(1000),\r\n\t@KalaAmount decimal(18, 4),\r\n\t@PreFactorNo nvarchar(20),\r\n\t@PreFactorDate nvarchar(10)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[LC]\r\nSET\r\n\t[LcCode] = @LcCode,\r\n\t[LcNo] = @LcNo,\r\n\t[GSubDetailID] = @GSubDetailID,\r\n\t[LcDate] = @LcDate,\r\n\t[LcType] = @LcType,\r\n\t[LcPrice] = @LcPrice,\r\n\t[LcPrePrice] = @LcPrePrice,\r\n\t[LcPrePercent] = @LcPrePercent,\r\n\t[LcCustName] = @LcCustName,\r\n\t[LcOpenBank] = @LcOpenBank,\r\n\t[LcOpenDate] = @LcOpenDate,\r\n\t[LcSarDate] = @LcSarDate,\r\n\t[TasvieCondition] = @TasvieCondition,\r\n\t[ConditionDate] = @ConditionDate,\r\n\t[TasvieDate] = @TasvieDate,\r\n\t[LcDesc] = @LcDesc,\r\n\t[KalaDesc] = @KalaDesc,\r\n\t[KalaAmount] = @KalaAmount,\r\n\t[PreFactorNo] = @PreFactorNo,\r\n\t[PreFactorDate] = @PreFactorDate\r\nWHERE\r\n\t[GLcID] = @GLcID";
            this.ExecuteCommand(cmdText);
            cmdText = "CREATE PROCEDURE [dbo].[usp_LCDelete]\r\n(\r\n\t@GLcID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM [LC]\r\nWHERE [GLcID] = @GLcID";
            this.ExecuteCommand(cmdText);
        }

        /// <summary>
        /// Creates GroupType with a fixed code list, then a lookup procedure that filters by
        /// SystemTypeCode.
        /// </summary>
        private void GroupType()
        {
            string cmdText = "CREATE TABLE [dbo].[GroupType](\r\n\t[GroupTypeCode] [int] NOT NULL,\r\n\t[GroupTypeName] [nvarchar](50) NOT NULL,\r\n\t[SystemTypeCode] [int] NOT NULL,\r\n CONSTRAINT [PK_GroupType] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GroupTypeCode] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]\r\n) ON [PRIMARY]";
            this.ExecuteCommand(cmdText);
            // Seeds codes 1 to 9, each tagged with SystemTypeCode 1 or 2. GroupTypeCode is the
            // primary key, so seeding an existing table fails on the first duplicate code.
            cmdText = "INSERT INTO GroupType (GroupTypeCode, GroupTypeName, SystemTypeCode) VALUES (1, N'اشخاص', 2)\r\nINSERT INTO GroupType (GroupTypeCode, GroupTypeName, SystemTypeCode) VALUES (2, N'پرسنل', 1)\r\nINSERT INTO GroupType (GroupTypeCode, GroupTypeName, SystemTypeCode) VALUES (3, N'مراکز هزینه', 1)\r\nINSERT INTO GroupType (GroupTypeCode, GroupTypeName, SystemTypeCode) VALUES (4, N'عوامل هزینه', 2)\r\nINSERT INTO GroupType (GroupTypeCode, GroupTypeName, SystemTypeCode) VALUES (5, N'سایر', 2)\r\nINSERT INTO GroupType (GroupTypeCode, GroupTypeName, SystemTypeCode) VALUES (6, N'پروژه', 1)\r\nINSERT INTO GroupType (GroupTypeCode, GroupTypeName, SystemTypeCode) VALUES (7, N'بازاریاب', 2)\r\nINSERT INTO GroupType (GroupTypeCode, GroupTypeName, SystemTypeCode) VALUES (8, N'محل استقرار', 1)\r\nINSERT INTO GroupType (GroupTypeCode, GroupTypeName, SystemTypeCode) VALUES (9, N'اعتبار اسنادی', 1)";
            this.ExecuteCommand(cmdText);
            // Returns rows whose SystemTypeCode matches the parameter, but passing 1 returns all
            // rows. For example, 2 yields codes 1, 4, 5 and 7, while 1 yields all nine.
            cmdText = "CREATE PROCEDURE [dbo].[usp_GroupTypeSelectAll]\r\n(\r\n\t@SystemTypeCode int\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT *\r\nFROM [GroupType]\r\nWHERE SystemTypeCode = @SystemTypeCode OR @SystemTypeCode = 1";
            this.ExecuteCommand(cmdText);
        }

        /// <summary>
        /// Makes sure each of two fixed bank GUIDs exists in Bank exactly once. Unlike the other
        /// methods, it can run repeatedly without adding rows.
        /// </summary>
        private void Bank()
        {
            // The aggregate query with HAVING returns a row only when the GUID occurs more than
            // once. In that case every copy is deleted, so two copies become zero and the next
            // statement inserts a single fresh row. With one copy the row is left untouched.
            string cmdText = "IF EXISTS (SELECT TOP 1 1 FROM Bank WHERE GBankId = 'A36C98AB-15D2-4FBE-AB84-2547B51F6998' HAVING COUNT(*) > 1)\r\nBEGIN\r\n\tDELETE FROM Bank WHERE GBankId = 'A36C98AB-15D2-4FBE-AB84-2547B51F6998'\r\nEND";
            this.ExecuteCommand(cmdText);
            // Inserts the first bank only when its GUID is absent, together with the name of its
            // report file.
            cmdText = "IF NOT EXISTS (SELECT TOP 1 1 FROM [dbo].[Bank] WHERE [GBankId] = 'A36C98AB-15D2-4FBE-AB84-2547B51F6998')\r\n    INSERT INTO [dbo].[Bank] ([BankName], [ReportFileName], [GBankId])\r\n\t    VALUES (N'بانک قرض الحسنه رسالت', 'Resalat.frx', 'A36C98AB-15D2-4FBE-AB84-2547B51F6998')";
            this.ExecuteCommand(cmdText);
            // The second bank gets the same existence check but no duplicate cleanup, so copies
            // that already exist stay as they are.
            cmdText = "IF NOT EXISTS (SELECT TOP 1 1 FROM [dbo].[Bank] WHERE [GBankId] = '75C78871-D4E9-4D4E-96E9-C228455BA287')\r\n    INSERT INTO [dbo].[Bank] ([BankName], [ReportFileName], [GBankId])\r\n\t    VALUES (N'موسسه اعتباری ملل', 'Melal.frx', '75C78871-D4E9-4D4E-96E9-C228455BA287')";
            this.ExecuteCommand(cmdText);
        }
    }
}
