/*
 * Upgrades the database schema for several features. Each private method builds T-SQL text and
 * passes it to ExecuteCommand one command string at a time, creating tables, default constraints,
 * views, a seeded lookup table and stored procedures, and in places altering them afterwards.
 * Order inside a method matters, because later ALTER statements and procedure bodies name columns
 * and objects that earlier commands create. The methods also depend on one another through the
 * database. The bonus calculation procedure joins the BonusTariff table, and the change-history
 * procedures join the FactChangeType lookup by its codes.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region SendToMoadian
        /// <summary>
        /// Creates the SendToMoadian table, its view and its insert procedure, then widens the
        /// table and redefines both the view and the procedure. The redefinitions must run after
        /// the column additions, because SQL Server rejects an INSERT into an existing table that
        /// names a column it does not yet have.
        /// </summary>
        private void SendToMoadian()
        {
            // Each row records one invoice's send attempt: the invoice id, its type and status,
            // the returned reference and UID strings, the sending user (GuCode), a timestamp, a
            // sent flag and a status, plus up to 1000 characters of payload text. Every column is
            // NOT NULL, so the insert procedure must always supply all of them.
            string command = "CREATE TABLE [dbo].[SendToMoadian](\r\n" +
                "	[GSendToMoadianID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "	[FactorType] [nvarchar](50) NOT NULL,\r\n" +
                "	[FactorStatus] [nvarchar](50) NOT NULL,\r\n" +
                "	[FactorID] [uniqueidentifier] NOT NULL,\r\n" +
                "	[MoadianRefrenceId] [nvarchar](50) NOT NULL,\r\n" +
                "	[MoadianUID] [nvarchar](50) NOT NULL,\r\n" +
                "	[GuCode] [uniqueidentifier] NOT NULL,\r\n" +
                "	[SendToMoadianDateTime] [datetime] NOT NULL,\r\n" +
                "	[SendToMoadian] [bit] NOT NULL,\r\n" +
                "	[Status] [nvarchar](50) NOT NULL,\r\n" +
                "	[SendToMoadianData] [nvarchar](1000) NOT NULL,\r\n" +
                " CONSTRAINT [PK_SendToMoadian] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "	[GSendToMoadianID] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            ExecuteCommand(command);

            // Both ALTER statements share one batch. The newid() default lets a plain INSERT that
            // omits the key still get a unique row id. The bit column defaults to 0 when a caller
            // leaves it out.
            command = "ALTER TABLE [dbo].[SendToMoadian] ADD  CONSTRAINT [DF_SendToMoadian_GSendToMoadianID]  DEFAULT (newid()) FOR [GSendToMoadianID]\r\n" +
                "ALTER TABLE [dbo].[SendToMoadian] ADD  CONSTRAINT [DF_SendToMoadian_SendToMoadian]  DEFAULT ((0)) FOR [SendToMoadian]";
            ExecuteCommand(command);

            // CREATE VIEW must be the first statement in its batch, so it gets its own command
            // string. The INNER JOIN to TUA_User drops any send record whose GuCode has no
            // matching user row.
            command = "CREATE View [dbo].[View_SendToMoadian]\r\n" +
                "AS\r\n" +
                "SELECT Stm.GSendToMoadianID, Stm.FactorType, Stm.FactorStatus, Stm.FactorID, Stm.MoadianRefrenceId, Stm.MoadianUID, Stm.GuCode, usr.uName,\r\n" +
                "    Stm.SendToMoadianDateTime, Stm.SendToMoadian, Stm.Status, Stm.SendToMoadianData\r\n" +
                "FROM dbo.SendToMoadian AS Stm INNER JOIN dbo.TUA_User AS usr ON Stm.GuCode = usr.GuCode";
            ExecuteCommand(command);

            // The procedure generates the key itself with NEWID() instead of relying on the column
            // default, so it can SELECT the same value back. The caller therefore receives the new
            // row's id as a one-row, one-column result set.
            command = "CREATE PROCEDURE [dbo].[usp_SendToMoadianInsert]\r\n" +
                "(\r\n" +
                "	@FactorType nvarchar(50),\r\n" +
                "	@FactorStatus nvarchar(50),\r\n" +
                "	@FactorID uniqueidentifier,\r\n" +
                "	@MoadianRefrenceId nvarchar(50),\r\n" +
                "	@MoadianUID nvarchar(50),\r\n" +
                "	@GuCode uniqueidentifier,\r\n" +
                "	@SendToMoadianDateTime datetime,\r\n" +
                "	@SendToMoadian bit,\r\n" +
                "	@Status nvarchar(50),\r\n" +
                "	@SendToMoadianData nvarchar(1000)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "	DECLARE @GSendToMoadianID uniqueidentifier\r\n" +
                "	SET @GSendToMoadianID = NEWID()\r\n" +
                "	INSERT INTO [dbo].[SendToMoadian]\r\n" +
                "	(\r\n" +
                "		[GSendToMoadianID],\r\n" +
                "		[FactorType],\r\n" +
                "		[FactorStatus],\r\n" +
                "		[FactorID],\r\n" +
                "		[MoadianRefrenceId],\r\n" +
                "		[MoadianUID],\r\n" +
                "		[GuCode],\r\n" +
                "		[SendToMoadianDateTime],\r\n" +
                "		[SendToMoadian],\r\n" +
                "		[Status],\r\n" +
                "		[SendToMoadianData]\r\n" +
                "	) VALUES (\r\n" +
                "		@GSendToMoadianID,\r\n" +
                "		@FactorType,\r\n" +
                "		@FactorStatus,\r\n" +
                "		@FactorID,\r\n" +
                "		@MoadianRefrenceId,\r\n" +
                "		@MoadianUID,\r\n" +
                "		@GuCode,\r\n" +
                "		@SendToMoadianDateTime,\r\n" +
                "		@SendToMoadian,\r\n" +
                "		@Status,\r\n" +
                "		@SendToMoadianData\r\n" +
                "	)\r\n" +
                "	SELECT @GSendToMoadianID AS GSendToMoadianID\r\n" +
                "END";
            ExecuteCommand(command);

            // TaxId is nullable, so rows that already exist stay valid without a value.
            command = "ALTER TABLE [dbo].[SendToMoadian] ADD TaxId nvarchar(50) NULL";
            ExecuteCommand(command);

            // In SQL Server, adding a NOT NULL column together with a DEFAULT fills every existing
            // row with that default, here 0. Without the default, this ALTER would fail on a
            // non-empty table.
            command = "ALTER TABLE [dbo].[SendToMoadian] ADD SandBox bit NOT NULL CONSTRAINT DF_SendToMoadian_SandBox DEFAULT 0";
            ExecuteCommand(command);

            command = "ALTER TABLE [dbo].[SendToMoadian] ALTER COLUMN [SendToMoadianData] [nvarchar](1000) NOT NULL";
            ExecuteCommand(command);

            // XMLFile is nvarchar(MAX) and nullable. It can therefore hold documents far longer
            // than the 1000-character SendToMoadianData column.
            command = "ALTER TABLE [dbo].[SendToMoadian] ADD XMLFile nvarchar(MAX) NULL";
            ExecuteCommand(command);

            // Redefines the insert procedure to also write TaxId, SandBox and XMLFile. @XMLFile
            // has a default value, so existing callers that do not pass it still work. @TaxId and
            // @SandBox have no default, so every caller must now supply them or the call fails.
            // The generated key is still returned as a single-row result.
            command = "ALTER PROCEDURE [dbo].[usp_SendToMoadianInsert]\r\n" +
                "(\r\n" +
                "	@FactorType nvarchar(50),\r\n" +
                "	@FactorStatus nvarchar(50),\r\n" +
                "	@FactorID uniqueidentifier,\r\n" +
                "	@MoadianRefrenceId nvarchar(50),\r\n" +
                "	@MoadianUID nvarchar(50),\r\n" +
                "	@GuCode uniqueidentifier,\r\n" +
                "	@SendToMoadianDateTime datetime,\r\n" +
                "	@SendToMoadian bit,\r\n" +
                "	@Status nvarchar(50),\r\n" +
                "	@TaxId nvarchar(50),\r\n" +
                "	@SendToMoadianData nvarchar(1000),\r\n" +
                "	@SandBox bit,\r\n" +
                "    @XMLFile nvarchar(MAX) = ''\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "	DECLARE @GSendToMoadianID uniqueidentifier\r\n" +
                "	SET @GSendToMoadianID = NEWID()\r\n" +
                "	INSERT INTO [dbo].[SendToMoadian]\r\n" +
                "	(\r\n" +
                "		[GSendToMoadianID],\r\n" +
                "		[FactorType],\r\n" +
                "		[FactorStatus],\r\n" +
                "		[FactorID],\r\n" +
                "		[MoadianRefrenceId],\r\n" +
                "		[MoadianUID],\r\n" +
                "		[GuCode],\r\n" +
                "		[SendToMoadianDateTime],\r\n" +
                "		[SendToMoadian],\r\n" +
                "		[Status],\r\n" +
                "		[TaxId],\r\n" +
                "		[SandBox],\r\n" +
                "		[SendToMoadianData],\r\n" +
                "		[XMLFile]\r\n" +
                "	) VALUES (\r\n" +
                "		@GSendToMoadianID,\r\n" +
                "		@FactorType,\r\n" +
                "		@FactorStatus,\r\n" +
                "		@FactorID,\r\n" +
                "		@MoadianRefrenceId,\r\n" +
                "		@MoadianUID,\r\n" +
                "		@GuCode,\r\n" +
                "		@SendToMoadianDateTime,\r\n" +
                "		@SendToMoadian,\r\n" +
                "		@Status,\r\n" +
                "		@TaxId,\r\n" +
                "		@SandBox,\r\n" +
                "		@SendToMoadianData,\r\n" +
                "		@XMLFile\r\n" +
                "	)\r\n" +
                "	SELECT @GSendToMoadianID AS GSendToMoadianID\r\n" +
                "END";
            ExecuteCommand(command);

            // A view defined with SELECT * fixes its column list when it is created or altered.
            // Re-issuing it here, after the column additions, is what makes TaxId, SandBox and
            // XMLFile appear in the view. A later column added to the table would again need the
            // view to be altered or refreshed.
            command = "ALTER View [dbo].[View_SendToMoadian]\r\n" +
                "AS\r\n" +
                "SELECT Stm.*, usr.uName\r\n" +
                "FROM dbo.SendToMoadian AS Stm INNER JOIN dbo.TUA_User AS usr ON Stm.GuCode = usr.GuCode";
            ExecuteCommand(command);
        }
        #endregion

        #region MoadianPardakht
        /// <summary>
        /// Creates the MoadianPardakht table, which holds payment detail rows keyed to an invoice
        /// through GFactorID. No foreign key is declared, so the database does not check that
        /// GFactorID exists.
        /// </summary>
        private void MoadianPardakht()
        {
            // Every detail column is a nullable nvarchar except PMT, which is a required int.
            // PDate is stored as a 10-character string rather than a date type, so the database
            // does not validate it as a date.
            string command = "CREATE TABLE [dbo].[MoadianPardakht](\r\n" +
                "	[GMoadianPardakhtID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "	[GFactorID] [uniqueidentifier] NOT NULL,\r\n" +
                "	[ACN] [nvarchar](50) NULL,\r\n" +
                "	[TRMN] [nvarchar](50) NULL,\r\n" +
                "	[PMT] [int] NOT NULL,\r\n" +
                "	[TRN] [nvarchar](50) NULL,\r\n" +
                "	[PCN] [nvarchar](50) NULL,\r\n" +
                "	[PId] [nvarchar](50) NULL,\r\n" +
                "	[PDate] [nvarchar](10) NULL,\r\n" +
                " CONSTRAINT [PK_MoadianPardakht] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "	[GMoadianPardakhtID] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            ExecuteCommand(command);

            // The GUID default lets inserts omit the key. The PMT default of 8 is applied whenever
            // an insert leaves PMT out, which keeps the NOT NULL column satisfied.
            command = "ALTER TABLE [dbo].[MoadianPardakht] ADD  CONSTRAINT [DF_MoadianPardakht_GMoadianPardakhtID]  DEFAULT (newid()) FOR [GMoadianPardakhtID]\r\n" +
                "ALTER TABLE [dbo].[MoadianPardakht] ADD  CONSTRAINT [DF_MoadianPardakht_PMT] DEFAULT ((8)) FOR [PMT]";
            ExecuteCommand(command);
        }
        #endregion

        #region CustomertCompetitor
        /// <summary>
        /// Creates the CustomertCompetitor table, which holds competitor entries for a customer. It
        /// is linked by GCustomerID with no foreign key constraint, so several competitors per
        /// customer are allowed.
        /// </summary>
        private void CustomertCompetitor()
        {
            // CompBuyPrice is decimal(18, 0), which has no fractional digits. SQL Server rounds on
            // conversion, so a value of 1234.6 is stored as 1235. Only CompDesc may be NULL; all
            // other text fields must be supplied, even if empty.
            string command = "CREATE TABLE [dbo].[CustomertCompetitor](\r\n" +
                "	[GCCID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "	[GCustomerID] [uniqueidentifier] NOT NULL,\r\n" +
                "	[CompanyName] [nvarchar](200) NOT NULL,\r\n" +
                "	[CompTel] [nvarchar](50) NOT NULL,\r\n" +
                "	[CompStaf] [nvarchar](100) NOT NULL,\r\n" +
                "	[CompPartsType] [nvarchar](100) NOT NULL,\r\n" +
                "	[CompBuyPrice] [decimal](18, 0) NOT NULL,\r\n" +
                "	[CompDesc] [nvarchar](500) NULL,\r\n" +
                " CONSTRAINT [PK_CustomertCompetitor] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "	[GCCID] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            ExecuteCommand(command);

            command = "ALTER TABLE [dbo].[CustomertCompetitor] ADD CONSTRAINT [DF_CustomertCompetitor_GCCID]  DEFAULT newid() FOR [GCCID]";
            ExecuteCommand(command);
        }
        #endregion

        #region TmpReportCustomer
        /// <summary>
        /// Extends the existing TmpReportCustomer table with two GUID link columns and relaxes
        /// three existing columns to allow NULL.
        /// </summary>
        private void TmpReportCustomer()
        {
            // Both new columns are nullable, so the ALTER succeeds even when the table already
            // contains rows.
            string command = "ALTER TABLE TmpReportCustomer\r\n" +
                "        	ADD GCustomerID uniqueidentifier NULL,\r\n" +
                "        		GSubDetailID uniqueidentifier NULL";
            ExecuteCommand(command);

            // ALTER COLUMN here both makes the columns nullable and resets their sizes. If stored
            // data is longer than a new size, SQL Server refuses the change rather than truncating
            // the data.
            command = "ALTER TABLE TmpReportCustomer ALTER COLUMN CustNo nvarchar(100) NULL\r\n" +
                "ALTER TABLE TmpReportCustomer ALTER COLUMN CustName nvarchar(500) NULL\r\n" +
                "ALTER TABLE TmpReportCustomer ALTER COLUMN SubDetailID int NULL";
            ExecuteCommand(command);
        }
        #endregion

        #region FactChangeType
        /// <summary>
        /// Creates and seeds the FactChangeType lookup table. The change-history procedures in
        /// SaleFactChanges join to this table to show each change's name.
        /// </summary>
        private void FactChangeType()
        {
            // The code column is a tinyint primary key, so codes range from 0 to 255 and each may
            // appear only once.
            string command = "CREATE TABLE [dbo].[FactChangeType](\r\n" +
                "	[FactChangeTypeCode] [tinyint] NOT NULL,\r\n" +
                "	[FactChangeTypeName] [nvarchar](50) NOT NULL,\r\n" +
                " CONSTRAINT [PK_FactChangeType] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "	[FactChangeTypeCode] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            ExecuteCommand(command);

            // Seeds six fixed codes: 1, 2, 3, 11, 12 and 21. With the primary key and
            // IGNORE_DUP_KEY OFF, running this batch a second time fails on the first duplicate
            // code. Any row added to SaleFactChanges must use one of the seeded codes to show up
            // in that table's select procedures.
            command = "INSERT INTO [dbo].[FactChangeType] ([FactChangeTypeCode], [FactChangeTypeName]) VALUES (1, N'ثبت')\r\n" +
                "INSERT INTO [dbo].[FactChangeType] ([FactChangeTypeCode], [FactChangeTypeName]) VALUES (2, N'ویرایش')\r\n" +
                "INSERT INTO [dbo].[FactChangeType] ([FactChangeTypeCode], [FactChangeTypeName]) VALUES (3, N'ابطال')\r\n" +
                "INSERT INTO [dbo].[FactChangeType] ([FactChangeTypeCode], [FactChangeTypeName]) VALUES (11, N'تائید')\r\n" +
                "INSERT INTO [dbo].[FactChangeType] ([FactChangeTypeCode], [FactChangeTypeName]) VALUES (12, N'برگشت از تائید')\r\n" +
                "INSERT INTO [dbo].[FactChangeType] ([FactChangeTypeCode], [FactChangeTypeName]) VALUES (21, N'تغییر مشتری')";
            ExecuteCommand(command);

            command = "";
            ExecuteCommand(command);
        }
        #endregion

        #region SaleFactChanges
        /// <summary>
        /// Creates the SaleFactChanges table and its insert, select-by-id, select-by-invoice and
        /// delete procedures. Together these keep a change history for sale invoices.
        /// </summary>
        private void SaleFactChanges()
        {
            // Each row logs one change to a sale invoice: the invoice's id, number and customer
            // name, the change type code, the time of the change and the user (GuCode). The key is
            // a bigint identity that starts at 1 and rises by 1, so callers never supply it.
            string command = "CREATE TABLE [dbo].[SaleFactChanges](\r\n" +
                "	[SaleFactChangesId] [bigint] IDENTITY(1,1) NOT NULL,\r\n" +
                "	[GSaleFactorMasterId] [uniqueidentifier] NOT NULL,\r\n" +
                "	[SaleFactorNo] [nvarchar](50) NOT NULL,\r\n" +
                "	[SaleFactorCustName] [nvarchar](250) NOT NULL,\r\n" +
                "	[FactChangeTypeCode] [tinyint] NOT NULL,\r\n" +
                "	[FactChangeDate] [datetime] NOT NULL,\r\n" +
                "	[GuCode] [uniqueidentifier] NOT NULL,\r\n" +
                " CONSTRAINT [PK_SaleFactChanges] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "	[SaleFactChangesId] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            ExecuteCommand(command);

            // SET NOCOUNT ON suppresses row-count messages, so the final SELECT is the first thing
            // the caller reads. SCOPE_IDENTITY() returns the identity generated by this INSERT in
            // this scope, ignoring rows inserted by triggers, and comes back as numeric(38,0)
            // rather than bigint.
            command = "CREATE PROCEDURE [dbo].[usp_SaleFactChangesInsert]\r\n" +
                "(\r\n" +
                "	@GSaleFactorMasterId uniqueidentifier,\r\n" +
                "	@SaleFactorNo nvarchar(50),\r\n" +
                "	@SaleFactorCustName nvarchar(250),\r\n" +
                "	@FactChangeTypeCode tinyint,\r\n" +
                "	@FactChangeDate datetime,\r\n" +
                "	@GuCode uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "INSERT INTO [SaleFactChanges] (\r\n" +
                "	[GSaleFactorMasterId],\r\n" +
                "	[SaleFactorNo],\r\n" +
                "	[SaleFactorCustName],\r\n" +
                "	[FactChangeTypeCode],\r\n" +
                "	[FactChangeDate],\r\n" +
                "	[GuCode]\r\n" +
                ") VALUES (\r\n" +
                "	@GSaleFactorMasterId,\r\n" +
                "	@SaleFactorNo,\r\n" +
                "	@SaleFactorCustName,\r\n" +
                "	@FactChangeTypeCode,\r\n" +
                "	@FactChangeDate,\r\n" +
                "	@GuCode\r\n" +
                ")\r\n" +
                "SELECT SCOPE_IDENTITY() AS ID";
            ExecuteCommand(command);

            // Returns one change row together with its type name and user name. Both joins are
            // INNER, so a row whose code is missing from FactChangeType or whose GuCode has no
            // user returns nothing.
            command = "CREATE PROCEDURE [dbo].[usp_SaleFactChangesSelect]\r\n" +
                "(\r\n" +
                "	@SaleFactChangesId bigint\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT sfc.SaleFactChangesId, sfc.GSaleFactorMasterId, sfc.SaleFactorNo, sfc.SaleFactorCustName, sfc.FactChangeTypeCode,\r\n" +
                "	sfc.FactChangeDate, sfc.GuCode, fc.FactChangeTypeName, tu.uName\r\n" +
                "FROM dbo.SaleFactChanges AS sfc INNER JOIN\r\n" +
                "	dbo.FactChangeType AS fc ON sfc.FactChangeTypeCode = fc.FactChangeTypeCode INNER JOIN\r\n" +
                "	dbo.TUA_User AS tu ON sfc.GuCode = tu.GuCode\r\n" +
                "WHERE [SaleFactChangesId] = @SaleFactChangesId";
            ExecuteCommand(command);

            // Returns every change logged for one invoice, with the same inner joins as the
            // single-row select. There is no ORDER BY, so callers that need chronological order
            // must sort, for example by SaleFactChangesId or FactChangeDate.
            command = "CREATE PROCEDURE [dbo].[usp_SaleFactChangesSelectAll]\r\n" +
                "(\r\n" +
                "	@GSaleFactorMasterId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT sfc.SaleFactChangesId, sfc.GSaleFactorMasterId, sfc.SaleFactorNo, sfc.SaleFactorCustName, sfc.FactChangeTypeCode,\r\n" +
                "	sfc.FactChangeDate, sfc.GuCode, fc.FactChangeTypeName, tu.uName\r\n" +
                "FROM dbo.SaleFactChanges AS sfc INNER JOIN\r\n" +
                "	dbo.FactChangeType AS fc ON sfc.FactChangeTypeCode = fc.FactChangeTypeCode INNER JOIN\r\n" +
                "	dbo.TUA_User AS tu ON sfc.GuCode = tu.GuCode\r\n" +
                "WHERE [GSaleFactorMasterId] = @GSaleFactorMasterId";
            ExecuteCommand(command);

            // Deletes by identity key. An id that does not exist deletes zero rows and raises no
            // error.
            command = "CREATE PROCEDURE [dbo].[usp_SaleFactChangesDelete]\r\n" +
                "(\r\n" +
                "	@SaleFactChangesId bigint\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM [SaleFactChanges]\r\n" +
                "WHERE [SaleFactChangesId] = @SaleFactChangesId";
            ExecuteCommand(command);
        }
        #endregion

        #region BonusCalculate
        /// <summary>
        /// Defines usp_BonusCalculateSelectCustomer in two steps. ALTER PROCEDURE needs the
        /// procedure to exist already, so a simple CREATE comes first and the full body follows as
        /// an ALTER.
        /// </summary>
        private void BonusCalculate()
        {
            string command = "CREATE PROCEDURE [dbo].[usp_BonusCalculateSelectCustomer]\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "	SELECT * FROM dbo.tblCustomer\r\n" +
                "END";
            ExecuteCommand(command);

            // The procedure runs in three stages. #Cst collects the customer rows matching
            // @GuCode, with province and city names. #LK collects loyalty kardex rows tied to an
            // active tariff whose FromDate-to-ToDate range contains @CalcDate. The final SELECT
            // joins these through CustomerLoyalCard and returns one row per customer, card,
            // tariff, subscription type and CalcSaleReturn value. The dates are nvarchar(10), so
            // BETWEEN compares them as text. That matches chronological order only when every date
            // uses the same fixed-width, zero-padded layout.
            command = "ALTER PROCEDURE [dbo].[usp_BonusCalculateSelectCustomer]\r\n" +
                "(\r\n" +
                "	@GuCode uniqueidentifier,\r\n" +
                "	@CalcDate nvarchar(10)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "	SELECT GCustomerID, CustNo, CustName, [Address], Phone, Mobile, FaxNo, EshterakNo, CompanyName, EconomNo,\r\n" +
                "			RegistNo, PostCode, Email, WebSite, ProvinceName, CityNameFarsi, CustDesc, NationalId\r\n" +
                "	INTO #Cst\r\n" +
                "	FROM dbo.tblCustomer AS CST LEFT OUTER JOIN\r\n" +
                "		dbo.tblSubDetailGroup AS Sdtl ON CST.GSubDetailID = Sdtl.GSubDetailID LEFT OUTER JOIN\r\n" +
                "		dbo.SubDetailUser AS Sdu ON CST.GSubDetailID = Sdu.GSubDetailID LEFT OUTER JOIN\r\n" +
                "		dbo.Province ON CST.GProvinceID = dbo.Province.GProvinceID LEFT OUTER JOIN\r\n" +
                "		dbo.Cities ON CST.GCityID = dbo.Cities.GCitiesID\r\n" +
                "	WHERE GuCode = @GuCode\r\n" +

                "	SELECT CustomerLoyalCardID, LK.FromDate AS FirstSaleDate, OperDate AS FirstPeriodDate, GOperID,\r\n" +
                "		 BonusTariffNo AS OperName, BF.GBonusTariffId, LK.GEshterakTypeId, BF.CalcSaleReturn\r\n" +
                "	INTO #LK\r\n" +
                "	FROM LoyalKardex AS LK INNER JOIN BonusTariff AS BF ON LK.GOperID = BF.GBonusTariffId\r\n" +
                "	WHERE IsActive = 1 AND @CalcDate BETWEEN BF.FromDate AND BF.ToDate\r\n" +

                "	SELECT #Cst.GCustomerID, CalcSaleReturn, MIN(FirstSaleDate) AS FirstSaleDate,\r\n" +
                "		dbo.DateMDToSHD2(DATEADD(DAY, 1, dbo.DateSHDTOMD(MAX(FirstPeriodDate)))) AS FirstPeriodDate, '' AS LastSaleDate, 0 AS DateDif,\r\n" +
                "		COUNT(*) AS PeriodTerm, '' AS DayOf80, CustNo, CustName, [Address], Phone, Mobile, FaxNo, EshterakNo, CompanyName, EconomNo, RegistNo, PostCode, Email, WebSite,\r\n" +
                "		ProvinceName, CityNameFarsi, 0 AS KalaCountInPeriod, 0 AS KalaPriceInPeriod, OperName, GBonusTariffId, LK.CustomerLoyalCardID, LK.GEshterakTypeId\r\n" +
                "	FROM #LK AS LK INNER JOIN CustomerLoyalCard AS Clc ON LK.CustomerLoyalCardID = Clc.CustomerLoyalCardID INNER JOIN\r\n" +
                "		#Cst ON Clc.GCustomerID = #Cst.GCustomerID\r\n" +
                "	GROUP BY #Cst.GCustomerID, CustNo, CustName, [Address], Phone, Mobile, FaxNo, EshterakNo, CompanyName, EconomNo, RegistNo, PostCode,\r\n" +
                "		Email, WebSite, ProvinceName, CityNameFarsi, OperName, GBonusTariffId, LK.CustomerLoyalCardID, LK.GEshterakTypeId, CalcSaleReturn\r\n" +

                "	DROP TABLE #Cst\r\n" +
                "	DROP TABLE #LK\r\n" +
                "END";
            ExecuteCommand(command);
        }
        #endregion

        #region BonusTariff
        /// <summary>
        /// Creates the BonusTariff table and its insert, select, select-all, update and delete
        /// procedures. The bonus calculation procedure reads this table through GBonusTariffId,
        /// FromDate, ToDate, IsActive, BonusTariffNo and CalcSaleReturn.
        /// </summary>
        private void BonusTariff()
        {
            // The table has two ids: an int identity BonusTariffId, and a GUID GBonusTariffId that
            // is the clustered primary key and the id every procedure uses. Its range, creation
            // and update dates are all nvarchar(10) strings, not date types. Only the two
            // last-updated columns may be NULL.
            string command = "CREATE TABLE [dbo].[BonusTariff](\r\n" +
                "	[BonusTariffId] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                "	[GBonusTariffId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "	[BonusTariffNo] [nvarchar](10) NOT NULL,\r\n" +
                "	[FromDate] [nvarchar](10) NOT NULL,\r\n" +
                "	[ToDate] [nvarchar](10) NOT NULL,\r\n" +
                "	[IsActive] [bit] NOT NULL,\r\n" +
                "	[TariffKalaTypeCode] [int] NOT NULL,\r\n" +
                "	[CalcSaleReturn] [bit] NOT NULL,\r\n" +
                "	[FactDateConditionCode] [int] NOT NULL,\r\n" +
                "	[FactStartDate] [nvarchar](10) NOT NULL,\r\n" +
                "	[FactEndDate] [nvarchar](10) NOT NULL,\r\n" +
                "	[EachMonth] [int] NOT NULL,\r\n" +
                "	[ExpireDateUntil] [int] NOT NULL,\r\n" +
                "	[CreatedBy] [uniqueidentifier] NOT NULL,\r\n" +
                "	[CreatedDate] [nvarchar](10) NOT NULL,\r\n" +
                "	[LastUpdatedBy] [uniqueidentifier] NULL,\r\n" +
                "	[LastUpdatedDate] [nvarchar](10) NULL,\r\n" +
                " CONSTRAINT [PK_BonusTariff] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "	[GBonusTariffId] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            ExecuteCommand(command);

            command = "ALTER TABLE [dbo].[BonusTariff] ADD  CONSTRAINT [DF_BonusTariff_GBonusTariffId]  DEFAULT (newid()) FOR [GBonusTariffId]";
            ExecuteCommand(command);

            // Like the SendToMoadian insert, the procedure generates the GUID itself and SELECTs
            // it back, so the caller gets the new key. The identity BonusTariffId is assigned by
            // the server and is not returned.
            command = "CREATE PROCEDURE [dbo].[usp_BonusTariffInsert]\r\n" +
                "(\r\n" +
                "	@BonusTariffNo nvarchar(10),\r\n" +
                "	@FromDate nvarchar(10),\r\n" +
                "	@ToDate nvarchar(10),\r\n" +
                "	@IsActive bit,\r\n" +
                "	@TariffKalaTypeCode int,\r\n" +
                "	@CalcSaleReturn bit,\r\n" +
                "	@FactDateConditionCode int,\r\n" +
                "	@FactStartDate nvarchar(10),\r\n" +
                "	@FactEndDate nvarchar(10),\r\n" +
                "	@EachMonth int,\r\n" +
                "	@ExpireDateUntil int,\r\n" +
                "	@CreatedBy uniqueidentifier,\r\n" +
                "	@CreatedDate nvarchar(10),\r\n" +
                "	@LastUpdatedBy uniqueidentifier,\r\n" +
                "	@LastUpdatedDate nvarchar(10)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @GBonusTariffId uniqueidentifier\r\n" +
                "SET @GBonusTariffId = NEWID()\r\n" +
                "INSERT INTO [BonusTariff] (\r\n" +
                "	[GBonusTariffId],\r\n" +
                "	[BonusTariffNo],\r\n" +
                "	[FromDate],\r\n" +
                "	[ToDate],\r\n" +
                "	[IsActive],\r\n" +
                "	[TariffKalaTypeCode],\r\n" +
                "	[CalcSaleReturn],\r\n" +
                "	[FactDateConditionCode],\r\n" +
                "	[FactStartDate],\r\n" +
                "	[FactEndDate],\r\n" +
                "	[EachMonth],\r\n" +
                "	[ExpireDateUntil],\r\n" +
                "	[CreatedBy],\r\n" +
                "	[CreatedDate],\r\n" +
                "	[LastUpdatedBy],\r\n" +
                "	[LastUpdatedDate]\r\n" +
                ") VALUES (\r\n" +
                "	@GBonusTariffId,\r\n" +
                "	@BonusTariffNo,\r\n" +
                "	@FromDate,\r\n" +
                "	@ToDate,\r\n" +
                "	@IsActive,\r\n" +
                "	@TariffKalaTypeCode,\r\n" +
                "	@CalcSaleReturn,\r\n" +
                "	@FactDateConditionCode,\r\n" +
                "	@FactStartDate,\r\n" +
                "	@FactEndDate,\r\n" +
                "	@EachMonth,\r\n" +
                "	@ExpireDateUntil,\r\n" +
                "	@CreatedBy,\r\n" +
                "	@CreatedDate,\r\n" +
                "	@LastUpdatedBy,\r\n" +
                "	@LastUpdatedDate\r\n" +
                ")\r\n" +
                "SELECT @GBonusTariffId AS GBonusTariffId";
            ExecuteCommand(command);

            // Returns one tariff with the names of its type and date condition and of its creator
            // and last updater. The lookup and creator joins are INNER, so a tariff whose codes or
            // CreatedBy have no matching row is not returned. The updater join is LEFT because
            // LastUpdatedBy may be NULL, in which case LastUpdatedByName is NULL.
            command = "CREATE PROCEDURE [dbo].[usp_BonusTariffSelect]\r\n" +
                "(\r\n" +
                "	@GBonusTariffId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT BT.BonusTariffId, BT.GBonusTariffId, BT.BonusTariffNo, BT.FromDate, BT.ToDate, BT.IsActive, BT.TariffKalaTypeCode, BT.CalcSaleReturn, BT.FactDateConditionCode, BT.FactStartDate, BT.FactEndDate, BT.EachMonth,\r\n" +
                "	BT.ExpireDateUntil, BT.CreatedBy, BT.CreatedDate, BT.LastUpdatedBy, BT.LastUpdatedDate, TK.TariffKalaTypeName, TDC.FactDateConditionName, Cr.uName AS CreatedByName, Lu.uName AS LastUpdatedByName\r\n" +
                "FROM   dbo.BonusTariff AS BT INNER JOIN\r\n" +
                "    dbo.TariffKalaType AS TK ON BT.TariffKalaTypeCode = TK.TariffKalaTypeCode INNER JOIN\r\n" +
                "    dbo.TariffFactDateCondition AS TDC ON BT.FactDateConditionCode = TDC.FactDateConditionCode INNER JOIN\r\n" +
                "    dbo.TUA_User AS Cr ON BT.CreatedBy = Cr.GuCode LEFT OUTER JOIN\r\n" +
                "    dbo.TUA_User AS Lu ON BT.LastUpdatedBy = Lu.GuCode\r\n" +
                "WHERE [GBonusTariffId] = @GBonusTariffId";
            ExecuteCommand(command);

            // Uses the same joins as the single-tariff select, but without a filter and without
            // ORDER BY. Tariffs missing a lookup or creator row are silently left out of the list.
            command = "CREATE PROCEDURE [dbo].[usp_BonusTariffSelectAll]\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT BT.BonusTariffId, BT.GBonusTariffId, BT.BonusTariffNo, BT.FromDate, BT.ToDate, BT.IsActive, BT.TariffKalaTypeCode, BT.CalcSaleReturn, BT.FactDateConditionCode, BT.FactStartDate, BT.FactEndDate, BT.EachMonth,\r\n" +
                "	BT.ExpireDateUntil, BT.CreatedBy, BT.CreatedDate, BT.LastUpdatedBy, BT.LastUpdatedDate, TK.TariffKalaTypeName, TDC.FactDateConditionName, Cr.uName AS CreatedByName, Lu.uName AS LastUpdatedByName\r\n" +
                "FROM   dbo.BonusTariff AS BT INNER JOIN\r\n" +
                "    dbo.TariffKalaType AS TK ON BT.TariffKalaTypeCode = TK.TariffKalaTypeCode INNER JOIN\r\n" +
                "    dbo.TariffFactDateCondition AS TDC ON BT.FactDateConditionCode = TDC.FactDateConditionCode INNER JOIN\r\n" +
                "    dbo.TUA_User AS Cr ON BT.CreatedBy = Cr.GuCode LEFT OUTER JOIN\r\n" +
                "    dbo.TUA_User AS Lu ON BT.LastUpdatedBy = Lu.GuCode";
            ExecuteCommand(command);

            // Finds the row by GBonusTariffId and overwrites every column, including CreatedBy and
            // CreatedDate. A caller that wants to keep the original creation data must pass the
            // stored values back unchanged. A GUID that matches no row updates nothing and raises
            // no error.
            command = "CREATE PROCEDURE [dbo].[usp_BonusTariffUpdate]\r\n" +
                "(\r\n" +
                "	@BonusTariffId int,\r\n" +
                "	@GBonusTariffId uniqueidentifier,\r\n" +
                "	@BonusTariffNo nvarchar(10),\r\n" +
                "	@FromDate nvarchar(10),\r\n" +
                "	@ToDate nvarchar(10),\r\n" +
                "	@IsActive bit,\r\n" +
                "	@TariffKalaTypeCode int,\r\n" +
                "	@CalcSaleReturn bit,\r\n" +
                "	@FactDateConditionCode int,\r\n" +
                "	@FactStartDate nvarchar(10),\r\n" +
                "	@FactEndDate nvarchar(10),\r\n" +
                "	@EachMonth int,\r\n" +
                "	@ExpireDateUntil int,\r\n" +
                "	@CreatedBy uniqueidentifier,\r\n" +
                "	@CreatedDate nvarchar(10),\r\n" +
                "	@LastUpdatedBy uniqueidentifier,\r\n" +
                "	@LastUpdatedDate nvarchar(10)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "UPDATE\r\n" +
                "	[BonusTariff]\r\n" +
                "SET\r\n" +
                "	[BonusTariffNo] = @BonusTariffNo,\r\n" +
                "	[FromDate] = @FromDate,\r\n" +
                "	[ToDate] = @ToDate,\r\n" +
                "	[IsActive] = @IsActive,\r\n" +
                "	[TariffKalaTypeCode] = @TariffKalaTypeCode,\r\n" +
                "	[CalcSaleReturn] = @CalcSaleReturn,\r\n" +
                "	[FactDateConditionCode] = @FactDateConditionCode,\r\n" +
                "	[FactStartDate] = @FactStartDate,\r\n" +
                "	[FactEndDate] = @FactEndDate,\r\n" +
                "	[EachMonth] = @EachMonth,\r\n" +
                "	[ExpireDateUntil] = @ExpireDateUntil,\r\n" +
                "	[CreatedBy] = @CreatedBy,\r\n" +
                "	[CreatedDate] = @CreatedDate,\r\n" +
                "	[LastUpdatedBy] = @LastUpdatedBy,\r\n" +
                "	[LastUpdatedDate] = @LastUpdatedDate\r\n" +
                "WHERE\r\n" +
                "	[GBonusTariffId] = @GBonusTariffId";
            ExecuteCommand(command);

            // Deletes by GUID key. An unknown id removes nothing and raises no error.
            command = "CREATE PROCEDURE [dbo].[usp_BonusTariffDelete]\r\n" +
                "(\r\n" +
                "	@GBonusTariffId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM [BonusTariff]\r\n" +
                "WHERE [GBonusTariffId] = @GBonusTariffId";
            ExecuteCommand(command);
        }
        #endregion
    }
}
