/*
 * Creates and migrates SQL Server tables and stored procedures by passing T-SQL text to
 * ExecuteCommand, whose boolean result is used in a few places to decide whether a dependent step
 * runs. SaleRetReason creates a table with a GUID clustered key, adds a default for that key, and
 * adds insert and update procedures. LoyalKardex creates a table and widens it with extra columns.
 * It then rebuilds the table into a new shape behind a probe, and redefines its procedures with
 * ALTER PROCEDURE. Alter_Takmil adds a code list column and fills it once, indexes a detail table
 * and redefines procedures, while Alter_Province passes a fixed list of rows to Update_Province.
 * Within each method the steps run in a set order, and later steps rely on objects that earlier
 * steps created.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Each step depends on the table made by the first one. The results of ExecuteCommand are
        /// ignored here, so a failing step does not stop the steps after it.
        /// </summary>
        private void SaleRetReason()
        {
            // The GUID column is the clustered primary key, while SaleRetReasonId is a separate
            // IDENTITY counter that the server fills from 1 upward. It is not part of the key. The
            // code column holds at most 5 characters.
            string sql = "CREATE TABLE [dbo].[SaleRetReason](\r\n\t[GSaleRetReasonId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[SaleRetReasonId] [int] IDENTITY(1,1) NOT NULL,\r\n\t[SaleRetReasonCode] [nvarchar](5) NOT NULL,\r\n\t[SaleRetReasonName] [nvarchar](500) NOT NULL\r\n CONSTRAINT [PK_SaleRetReason] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GSaleRetReasonId] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(sql);
            // This default fills GSaleRetReasonId with a new GUID when an insert leaves it out. It
            // names the table, so it has to run after the CREATE TABLE.
            sql = "ALTER TABLE [dbo].[SaleRetReason] ADD  CONSTRAINT [DF_SaleRetReason_GSaleRetReasonId]  DEFAULT (newid()) FOR [GSaleRetReasonId]";
            ExecuteCommand(sql);
            // The procedure makes its own GUID with NEWID rather than relying on the column
            // default, so it can return the key as a one-row result named GSaleRetReasonId. SET
            // NOCOUNT ON keeps the row-count message out of the results.
            sql = "CREATE PROCEDURE [dbo].[usp_SaleRetReasonInsert]\r\n(\r\n    @SaleRetReasonCode nvarchar(5),\r\n    @SaleRetReasonName nvarchar(500)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GSaleRetReasonID uniqueidentifier\r\nSET @GSaleRetReasonID = NEWID()\r\nINSERT INTO [SaleRetReason] (\r\n    [GSaleRetReasonID],\r\n    [SaleRetReasonCode],\r\n    [SaleRetReasonName]\r\n) VALUES (\r\n    @GSaleRetReasonID,\r\n    @SaleRetReasonCode,\r\n    @SaleRetReasonName\r\n)\r\nSELECT @GSaleRetReasonID AS GSaleRetReasonId";
            ExecuteCommand(sql);
            // Rows are matched only by the GUID key. An unknown key updates no rows, and the
            // procedure text raises no error for that case.
            sql = "CREATE PROCEDURE [dbo].[usp_SaleRetReasonUpdate]\r\n(\r\n    @GSaleRetReasonId uniqueidentifier,\r\n    @SaleRetReasonCode nvarchar(5),\r\n    @SaleRetReasonName nvarchar(500)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n    [SaleRetReason]\r\nSET\r\n    [SaleRetReasonCode] = @SaleRetReasonCode,\r\n    [SaleRetReasonName] = @SaleRetReasonName\r\nWHERE\r\n    [GSaleRetReasonId] = @GSaleRetReasonId";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// The steps run in order: create the first shape, add columns, rebuild into the new shape,
        /// add LKDesc, then redefine the procedures. ALTER PROCEDURE only succeeds when a procedure
        /// with that name already exists in the database.
        /// </summary>
        private void LoyalKardex()
        {
            // In the first shape the quantities Varede and Sadere are integers, LoyalUnitPrice is
            // decimal(18, 0) with no fractional digits, and LoyalKardexID is an int identity.
            string sql = "CREATE TABLE [dbo].[LoyalKardex]\r\n(\r\n    [LoyalKardexID] [int] IDENTITY(1,1) NOT NULL,\r\n    [GLoyalKardexID] [uniqueidentifier] ROWGUIDCOL NOT NULL,\r\n    [CustomerLoyalCardID] [uniqueidentifier] NOT NULL,\r\n    [GEshterakTypeId] [uniqueidentifier] NOT NULL,\r\n    [OperDate] [nvarchar](10) NOT NULL,\r\n    [OperTime] [nvarchar](5) NOT NULL,\r\n    [ExpireDate] [nvarchar](10) NULL,\r\n    [ExpireTime] [nvarchar](5) NULL,\r\n    [OperKindCode] [tinyint] NOT NULL,\r\n    [GOperID] [uniqueidentifier] NOT NULL,\r\n    [Varede] [int] NOT NULL,\r\n    [Sadere] [int] NOT NULL,\r\n    [LoyalUnitPrice] [decimal](18, 0) NOT NULL,\r\n    CONSTRAINT [PK_LoyalKardex] PRIMARY KEY CLUSTERED\r\n(\r\n    [GLoyalKardexID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(sql);
            sql = "ALTER TABLE [dbo].[LoyalKardex] ADD CONSTRAINT [DF_LoyalKardex_GLoyalKardexID] DEFAULT (newid()) FOR [GLoyalKardexID]";
            ExecuteCommand(sql);
            // One text with four statements. LoyalUnitPrice is widened to decimal(25, 8). Three
            // NOT NULL columns are added, and each has a DEFAULT constraint, which SQL Server
            // needs so it can fill the rows already in the table.
            sql = "ALTER TABLE dbo.LoyalKardex ALTER COLUMN LoyalUnitPrice decimal(25, 8) NOT NULL\r\nALTER TABLE dbo.LoyalKardex ADD FinancialYear int NOT NULL CONSTRAINT DF_LoyalKardex_FinancialYear DEFAULT 1401\r\nALTER TABLE dbo.LoyalKardex ADD KalaBonusTypeCode tinyint NOT NULL CONSTRAINT DF_LoyalKardex_KalaBonusTypeCode DEFAULT 0\r\nALTER TABLE dbo.LoyalKardex ADD LoyalKardexStatusCode tinyint NOT NULL CONSTRAINT DF_LoyalKardex_LoyalKardexStatusCode DEFAULT 1";
            ExecuteCommand(sql);
            // FromDate and ToDate are stored as 10-character strings, not as date types, and
            // existing rows get the fixed default string.
            sql = "ALTER TABLE dbo.LoyalKardex ADD FromDate nvarchar(10) NOT NULL CONSTRAINT DF_LoyalKardex_FromDate DEFAULT '1403/01/01'\r\nALTER TABLE dbo.LoyalKardex ADD ToDate nvarchar(10) NOT NULL CONSTRAINT DF_LoyalKardex_ToDate DEFAULT '1403/01/01'";
            ExecuteCommand(sql);
            // The backfill below runs only when this ADD reports success. On a later run the
            // column already exists and SQL Server rejects the ADD, so totals that are already
            // stored are not computed again.
            sql = "ALTER TABLE dbo.LoyalKardex ADD TotalPrice decimal(25, 8) NOT NULL CONSTRAINT DF_LoyalKardex_TotalPrice DEFAULT 0";
            if (ExecuteCommand(sql))
            {
                // Worked example: a LoyalUnitPrice of 2.5 with Varede 10 and Sadere 4 gives 2.5 ×
                // 6 = 15. With Varede 3 and Sadere 7 it gives 2.5 × (−4) = −10, so TotalPrice
                // carries a sign.
                sql = "UPDATE dbo.LoyalKardex SET TotalPrice = LoyalUnitPrice * (Varede - Sadere)";
                ExecuteCommand(sql);
            }
            // CalcDate is NOT NULL in this shape, but the rebuilt table below declares it NULL.
            sql = "ALTER TABLE dbo.LoyalKardex ADD CalcDate nvarchar(10) NOT NULL CONSTRAINT DF_LoyalKardex_CalcDate DEFAULT '1403/01/01'";
            ExecuteCommand(sql);
            sql = "SELECT LoyalUnitPrice FROM [LoyalKardex]";
            // This probe only succeeds while the table still has the old LoyalUnitPrice column.
            // The rebuilt table has no such column, so on a database that was already migrated the
            // probe fails and the copy, drop and rebuild below are skipped. That keeps the
            // migration from running twice. The rows are copied into LoyalKardex_Tmp before the
            // drop, because the INSERT below reads only from this copy. SELECT INTO creates the
            // temporary table, so when LoyalKardex_Tmp is already there the copy fails and the
            // live table is neither dropped nor rebuilt; the steps after this block still run.
            if (ExecuteCommand(sql) && ExecuteCommand("SELECT * INTO [LoyalKardex_Tmp] FROM [LoyalKardex]"))
            {
                sql = "DROP TABLE [dbo].[LoyalKardex]";
                ExecuteCommand(sql);
                // In the new shape LoyalKardexID is a bigint identity. Varede, Sadere and
                // LoyalUnitPrice are replaced by LoyalCount and four decimal(25, 8) amount
                // columns. GEshterakTypeId, GOperID and CalcDate become nullable, and LKDesc is
                // not part of this shape.
                sql = "CREATE TABLE [dbo].[LoyalKardex](\r\n\t[LoyalKardexID] [bigint] IDENTITY(1,1) NOT NULL,\r\n\t[GLoyalKardexID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[FinancialYear] [int] NOT NULL,\r\n\t[CustomerLoyalCardID] [uniqueidentifier] NOT NULL,\r\n\t[GEshterakTypeId] [uniqueidentifier] NULL,\r\n\t[OperDate] [nvarchar](10) NOT NULL,\r\n\t[OperTime] [nvarchar](5) NOT NULL,\r\n\t[ExpireDate] [nvarchar](10) NULL,\r\n\t[ExpireTime] [nvarchar](5) NULL,\r\n\t[OperKindCode] [tinyint] NOT NULL,\r\n\t[GOperID] [uniqueidentifier] NULL,\r\n\t[LoyalCount] [int] NOT NULL,\r\n\t[LoyalPriceVarede] [decimal](25, 8) NOT NULL,\r\n\t[LoyalPriceSadere] [decimal](25, 8) NOT NULL,\r\n\t[WalletPriceVarede] [decimal](25, 8) NOT NULL,\r\n\t[WalletPriceSadere] [decimal](25, 8) NOT NULL,\r\n\t[KalaBonusTypeCode] [tinyint] NOT NULL,\r\n\t[LoyalKardexStatusCode] [tinyint] NOT NULL,\r\n\t[FromDate] [nvarchar](10) NOT NULL,\r\n\t[ToDate] [nvarchar](10) NOT NULL,\r\n\t[TotalPrice] [decimal](25, 8) NOT NULL,\r\n\t[CalcDate] [nvarchar](10) NULL,\r\n CONSTRAINT [PK_LoyalKardex] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GLoyalKardexID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
                ExecuteCommand(sql);
                // The DROP removed the old table's constraints, so the defaults are created again
                // and can reuse their earlier names. LoyalKardexStatusCode and CalcDate get no
                // default here.
                sql = "ALTER TABLE [dbo].[LoyalKardex] ADD  CONSTRAINT [DF_LoyalKardex_GLoyalKardexID]  DEFAULT (newid()) FOR [GLoyalKardexID]\r\nALTER TABLE [dbo].[LoyalKardex] ADD  CONSTRAINT [DF_LoyalKardex_FinancialYear]  DEFAULT (1403) FOR [FinancialYear]\r\nALTER TABLE [dbo].[LoyalKardex] ADD  CONSTRAINT [DF_LoyalKardex_LoyalOperKindCode]  DEFAULT (11) FOR [OperKindCode]\r\nALTER TABLE [dbo].[LoyalKardex] ADD  CONSTRAINT [DF_LoyalKardex_LoyalCount]  DEFAULT (1) FOR [LoyalCount]\r\nALTER TABLE [dbo].[LoyalKardex] ADD  CONSTRAINT [DF_LoyalKardex_LoyalPriceVarede]  DEFAULT (0) FOR [LoyalPriceVarede]\r\nALTER TABLE [dbo].[LoyalKardex] ADD  CONSTRAINT [DF_LoyalKardex_LoyalPriceSadere]  DEFAULT (0) FOR [LoyalPriceSadere]\r\nALTER TABLE [dbo].[LoyalKardex] ADD  CONSTRAINT [DF_LoyalKardex_WalletPriceVarede]  DEFAULT (0) FOR [WalletPriceVarede]\r\nALTER TABLE [dbo].[LoyalKardex] ADD  CONSTRAINT [DF_LoyalKardex_LoyalPriceSadere1]  DEFAULT (0) FOR [WalletPriceSadere]\r\nALTER TABLE [dbo].[LoyalKardex] ADD  CONSTRAINT [DF_LoyalKardex_KalaBonusTypeCode]  DEFAULT (0) FOR [KalaBonusTypeCode]\r\nALTER TABLE [dbo].[LoyalKardex] ADD  CONSTRAINT [DF_LoyalKardex_FromDate]  DEFAULT ('1403/01/01') FOR [FromDate]\r\nALTER TABLE [dbo].[LoyalKardex] ADD  CONSTRAINT [DF_LoyalKardex_ToDate]  DEFAULT ('1403/01/01') FOR [ToDate]\r\nALTER TABLE [dbo].[LoyalKardex] ADD  CONSTRAINT [DF_LoyalKardex_TotalPrice]  DEFAULT (0) FOR [TotalPrice]";
                ExecuteCommand(sql);
                // Rows are copied back with their GUID keys. LoyalKardexID is not listed, so the
                // server gives each row a new identity value. LoyalCount starts at 1 and the four
                // amount columns start at 0 until the next step fills them.
                sql = "INSERT INTO [dbo].[LoyalKardex]\r\n(\r\n\t [GLoyalKardexID]\r\n\t,[FinancialYear]\r\n\t,[CustomerLoyalCardID]\r\n\t,[GEshterakTypeId]\r\n\t,[OperDate]\r\n\t,[OperTime]\r\n\t,[ExpireDate]\r\n\t,[ExpireTime]\r\n\t,[OperKindCode]\r\n\t,[GOperID]\r\n\t,[LoyalCount]\r\n\t,[LoyalPriceVarede]\r\n\t,[LoyalPriceSadere]\r\n\t,[WalletPriceVarede]\r\n\t,[WalletPriceSadere]\r\n\t,[KalaBonusTypeCode]\r\n\t,[LoyalKardexStatusCode]\r\n\t,[FromDate]\r\n\t,[ToDate]\r\n\t,[TotalPrice]\r\n\t,[CalcDate]\r\n)\r\nSELECT [GLoyalKardexID]\r\n\t,[FinancialYear]\r\n\t,[CustomerLoyalCardID]\r\n\t,[GEshterakTypeId]\r\n\t,[OperDate]\r\n\t,[OperTime]\r\n\t,[ExpireDate]\r\n\t,[ExpireTime]\r\n\t,[OperKindCode]\r\n\t,[GOperID]\r\n\t,1 AS [LoyalCount]\r\n\t,0 AS [LoyalPriceVarede]\r\n\t,0 AS [LoyalPriceSadere]\r\n\t,0 AS [WalletPriceVarede]\r\n\t,0 AS [WalletPriceSadere]\r\n\t,[KalaBonusTypeCode]\r\n\t,[LoyalKardexStatusCode]\r\n\t,[FromDate]\r\n\t,[ToDate]\r\n\t,[TotalPrice]\r\n\t,[CalcDate]\r\nFROM [LoyalKardex_Tmp]";
                ExecuteCommand(sql);
                // The signed TotalPrice is split into two non-negative columns. Using the totals
                // above, 15 sets LoyalPriceVarede to 15 and −10 sets LoyalPriceSadere to 10. A
                // total of 0 leaves both at 0, and TotalPrice itself keeps its sign.
                sql = "UPDATE [dbo].[LoyalKardex] SET LoyalPriceVarede = TotalPrice, LoyalCount = 1 WHERE TotalPrice > 0\r\nUPDATE [dbo].[LoyalKardex] SET LoyalPriceSadere = ABS(TotalPrice), LoyalCount = 1 WHERE TotalPrice < 0";
                ExecuteCommand(sql);
            }
            // LKDesc is added after the rebuild block, so it is created whether or not the rebuild
            // ran. When the column is already there the ADD fails, and its result is ignored.
            sql = "ALTER TABLE dbo.LoyalKardex ADD LKDesc nvarchar(200) NULL";
            ExecuteCommand(sql);
            // The insert writes every column, including LKDesc, so it needs the ADD above to have
            // taken effect. As with the other insert procedures, it makes the GUID with NEWID and
            // returns it as a one-row result.
            sql = "ALTER PROCEDURE [dbo].[usp_LoyalKardexInsert]\r\n(\r\n    @CustomerLoyalCardID uniqueidentifier,\r\n    @GEshterakTypeId uniqueidentifier,\r\n    @FromDate nvarchar(10),\r\n    @ToDate nvarchar(10),\r\n    @OperDate nvarchar(10),\r\n    @CalcDate nvarchar(10),\r\n    @OperTime nvarchar(5),\r\n    @ExpireDate nvarchar(10),\r\n    @ExpireTime nvarchar(5),\r\n    @OperKindCode tinyint,\r\n    @GOperID uniqueidentifier,\r\n    @LoyalCount int,\r\n    @LoyalPriceVarede decimal(25, 8),\r\n\t@LoyalPriceSadere decimal(25, 8),\r\n\t@WalletPriceVarede decimal(25, 8),\r\n\t@WalletPriceSadere decimal(25, 8),\r\n    @TotalPrice decimal(25, 8),\r\n    @FinancialYear int,\r\n    @KalaBonusTypeCode tinyint,\r\n    @LoyalKardexStatusCode tinyint,\r\n    @LKDesc nvarchar(200)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GLoyalKardexID uniqueidentifier\r\nSET @GLoyalKardexID = NEWID()\r\nINSERT INTO [LoyalKardex] (\r\n    [GLoyalKardexID],\r\n\t[FinancialYear],\r\n\t[CustomerLoyalCardID],\r\n\t[GEshterakTypeId],\r\n\t[OperDate],\r\n\t[OperTime],\r\n\t[ExpireDate],\r\n\t[ExpireTime],\r\n\t[OperKindCode],\r\n\t[GOperID],\r\n\t[LoyalCount],\r\n\t[LoyalPriceVarede],\r\n\t[LoyalPriceSadere],\r\n\t[WalletPriceVarede],\r\n\t[WalletPriceSadere],\r\n\t[KalaBonusTypeCode],\r\n\t[LoyalKardexStatusCode],\r\n\t[FromDate],\r\n\t[ToDate],\r\n\t[TotalPrice],\r\n\t[CalcDate],\r\n\t[LKDesc]\r\n) VALUES (\r\n    @GLoyalKardexID,\r\n\t@FinancialYear,\r\n\t@CustomerLoyalCardID,\r\n\t@GEshterakTypeId,\r\n\t@OperDate,\r\n\t@OperTime,\r\n\t@ExpireDate,\r\n\t@ExpireTime,\r\n\t@OperKindCode,\r\n\t@GOperID,\r\n\t@LoyalCount,\r\n\t@LoyalPriceVarede,\r\n\t@LoyalPriceSadere,\r\n\t@WalletPriceVarede,\r\n\t@WalletPriceSadere,\r\n\t@KalaBonusTypeCode,\r\n\t@LoyalKardexStatusCode,\r\n\t@FromDate,\r\n\t@ToDate,\r\n\t@TotalPrice,\r\n\t@CalcDate,\r\n    @LKDesc\r\n)\r\nSELECT @GLoyalKardexID AS GLoyalKardexID";
            ExecuteCommand(sql);
            // The delete needs all four values to match, and it removes every row that matches,
            // not just one.
            sql = "ALTER PROCEDURE [dbo].[usp_LoyalKardexDelete]\r\n(\r\n    @GOperID uniqueidentifier,\r\n    @OperKindCode tinyint,\r\n    @CustomerLoyalCardID uniqueidentifier,\r\n    @FinancialYear int\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM [LoyalKardex]\r\nWHERE [GOperID] = @GOperID AND CustomerLoyalCardID = @CustomerLoyalCardID AND FinancialYear = @FinancialYear AND OperKindCode = @OperKindCode";
            ExecuteCommand(sql);
            // Both joins are INNER, so a kardex row with a NULL GEshterakTypeId, or with no
            // matching type or card row, is left out of the result. OperDate is a string, so the
            // newest-first order is a text sort.
            sql = "ALTER PROCEDURE [dbo].[usp_LoyalKardexSelectByGCustomerID]\r\n(\r\n    @GCustomerID uniqueidentifier,\r\n    @FinancialYear int\r\n)\r\nAS\r\nSELECT LK.LoyalKardexID, LK.GLoyalKardexID, LK.CustomerLoyalCardID, LK.GEshterakTypeId, LK.OperDate, LK.OperTime, LK.ExpireDate, LK.ExpireTime, LK.OperKindCode, LK.GOperID, ET.EshterakTypeCode,\r\n\tET.EshterakTypeName, LK.FinancialYear, CLC.LoyalCardNo, LK.LoyalCount, LK.LoyalPriceVarede, LK.LoyalPriceSadere, LK.WalletPriceVarede, LK.WalletPriceSadere, LK.KalaBonusTypeCode,\r\n    LK.LoyalKardexStatusCode, LK.FromDate, LK.ToDate, LK.TotalPrice, LK.CalcDate, LK.LKDesc\r\nFROM dbo.LoyalKardex AS LK INNER JOIN\r\n    dbo.EshterakType AS ET ON LK.GEshterakTypeId = ET.GEshterakTypeId INNER JOIN\r\n    dbo.CustomerLoyalCard AS CLC ON LK.CustomerLoyalCardID = CLC.CustomerLoyalCardID\r\nWHERE  CLC.GCustomerID = @GCustomerID AND LK.FinancialYear = @FinancialYear\r\nORDER BY LK.OperDate DESC";
            ExecuteCommand(sql);
            // @AwardUnitPrice is declared decimal(18, 0), so the value passed to the procedure
            // carries no fractional digits.
            sql = "ALTER PROCEDURE [dbo].[usp_CustomerLoyalCardUpdate]\r\n(\r\n\t@CustomerLoyalCardID uniqueidentifier,\r\n\t@GCustomerID uniqueidentifier,\r\n\t@LoyalCardNo nvarchar(50),\r\n\t@GEshterakTypeId uniqueidentifier,\r\n\t@AwardRemainCount int,\r\n\t@AwardUnitPrice decimal(18, 0),\r\n\t@ExpireDate nvarchar(10),\r\n\t@ExpireTime nvarchar(5),\r\n\t@GLastUpdatedBy uniqueidentifier,\r\n\t@LastUpdatedDate nvarchar(10)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[CustomerLoyalCard]\r\nSET\r\n\t[GCustomerID] = @GCustomerID,\r\n\t[LoyalCardNo] = @LoyalCardNo,\r\n\t[GEshterakTypeId] = @GEshterakTypeId,\r\n\t[AwardRemainCount] = @AwardRemainCount,\r\n\t[AwardUnitPrice] = @AwardUnitPrice,\r\n\t[ExpireDate] = @ExpireDate,\r\n\t[ExpireTime] = @ExpireTime,\r\n\t[GLastUpdatedBy] = @GLastUpdatedBy,\r\n\t[LastUpdatedDate] = @LastUpdatedDate\r\nWHERE\r\n\t[CustomerLoyalCardID] = @CustomerLoyalCardID";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// The one-time fill below runs only when the new column was added in this call, so lists
        /// that are already stored are left alone on later runs.
        /// </summary>
        private void Alter_Takmil()
        {
            string sql = "ALTER TABLE dbo.Takmil ADD OperKindCodes nvarchar(1000) NULL";
            if (ExecuteCommand(sql))
            {
                // FOR XML PATH('') joins every OperKind.Code in ascending order and puts a comma
                // after each one. LEFT(..., LEN - 1) then removes the last comma, so codes 1, 2
                // and 11 give "1,2,11". The inner query does not depend on the outer row, so every
                // Main row carries the same list and TOP 1 just takes one of them. Every Takmil
                // row gets this same full list. If OperKind is empty, Main has no rows, the
                // variable stays NULL and the column stays NULL.
                sql = "DECLARE @OperKindCodes nvarchar(1000)\r\nSET @OperKindCodes = (SELECT TOP 1 Left(Main.Opk,LEN(Main.Opk)-1) AS \"OperKindCodes\"\r\nFROM\r\n    (\r\n        SELECT DISTINCT SFV2.GCode,\r\n            (\r\n                SELECT CAST(VIS.Code AS nvarchar(3)) + ',' AS[text()]\r\n                FROM OperKind VIS\r\n                ORDER BY VIS.Code\r\n                For XML PATH('')\r\n            ) Opk\r\n        FROM OperKind VIS2 INNER JOIN OperKind SFV2 ON VIS2.GCode = SFV2.GCode\r\n    ) [Main])\r\nUPDATE dbo.Takmil SET OperKindCodes = @OperKindCodes";
                ExecuteCommand(sql);
            }
            // The index on TakmilDetail.GOperID is created once. A later run fails because the
            // index already exists, and that result is ignored.
            sql = "CREATE NONCLUSTERED INDEX IX_TakmilDetail ON dbo.TakmilDetail\r\n\t(\r\n\tGOperID\r\n\t) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sql);
            // @OperKindCodes defaults to an empty string, so a caller that leaves it out stores a
            // list that matches no nonzero code in usp_TakmilSelectAll.
            sql = "ALTER PROCEDURE [dbo].[usp_TakmilInsert]\r\n(\r\n    @TakmilTitle nvarchar(50),\r\n    @TakOrder int,\r\n    @TakEng nvarchar(5),\r\n    @TakDesc nvarchar(150),\r\n    @OperKindCodes nvarchar(1000) = ''\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GTakmilID uniqueidentifier\r\nSET @GTakmilID = NEWID()\r\nINSERT INTO [Takmil] (\r\n    [GTakmilID],\r\n    [TakmilTitle],\r\n    [TakOrder],\r\n    [TakEng],\r\n    [TakDesc],\r\n    [OperKindCodes]\r\n) VALUES (\r\n    @GTakmilID,\r\n    @TakmilTitle,\r\n    @TakOrder,\r\n    @TakEng,\r\n    @TakDesc,\r\n    @OperKindCodes\r\n)\r\nSELECT @GTakmilID AS GTakmilID";
            ExecuteCommand(sql);
            sql = "ALTER PROCEDURE [dbo].[usp_TakmilSelect]\r\n(\r\n    @GTakmilID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT *\r\nFROM [Takmil]\r\nWHERE [GTakmilID] = @GTakmilID";
            ExecuteCommand(sql);
            // An @OperKindCode of 0 returns every row. Otherwise the code is matched as a
            // whole entry of the comma-separated OperKindCodes, and a NULL list is treated as
            // empty, so it never matches.
            sql = "ALTER PROCEDURE [dbo].[usp_TakmilSelectAll]\r\n(\r\n    @OperKindCode int\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT * FROM [Takmil]\r\nWHERE @OperKindCode = 0 OR ',' + ISNULL(OperKindCodes, '') + ',' LIKE '%,' + CAST(@OperKindCode AS nvarchar(10)) + ',%'\r\nORDER BY TakOrder";
            ExecuteCommand(sql);
            // The update always overwrites OperKindCodes. A caller that leaves the parameter out
            // sets it to an empty string and so clears the row's list.
            sql = "ALTER PROCEDURE [dbo].[usp_TakmilUpdate]\r\n(\r\n    @GTakmilID uniqueidentifier,\r\n    @TakmilTitle nvarchar(50),\r\n    @TakOrder int,\r\n    @TakEng nvarchar(5),\r\n    @TakDesc nvarchar(150),\r\n    @OperKindCodes nvarchar(1000) = ''\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n    [Takmil]\r\nSET\r\n    [TakmilTitle] = @TakmilTitle,\r\n    [TakOrder] = @TakOrder,\r\n    [TakEng] = @TakEng,\r\n    [TakDesc] = @TakDesc,\r\n    [OperKindCodes] = @OperKindCodes\r\nWHERE\r\n    [GTakmilID] = @GTakmilID";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Calls Update_Province once for each fixed GUID with a two-digit code string, a name and
        /// an empty last argument. No call uses the result of another.
        /// </summary>
        private void Alter_Province()
        {
            Update_Province("00CC8C28-095B-4DDF-ABC6-12FF9001EFDC", "66", "سیستان و بلوچستان", "");
            Update_Province("4B7699A1-33BC-4105-83B5-1EC50EF25E5E", "25", "چهارمحال بختیاری", "");
            Update_Province("85E82641-A155-4E1E-9971-354C448AD91B", "20", "اصفهان", "");
            Update_Province("7E6113A6-3F50-422A-914F-3F1EC5595577", "88", "بوشهر", "");
            Update_Province("ECB49B7B-30FC-472C-A1AA-45E00F329135", "49", "البرز", "");
            Update_Province("99E23145-93CF-416B-AEC9-473EB09EDC02", "22", "کردستان", "");
            Update_Province("16C2F140-7271-477F-831C-49050C4A9975", "44", "مرکزی", "");
            Update_Province("12BFE26A-672A-47B0-88E0-56E76CD5A4EE", "61", "اردبیل", "");
            Update_Province("975416AC-3D29-48B8-ACEB-5F8643F7B45C", "18", "کرمان", "");
            Update_Province("EA42A5B3-D031-4F67-8CCD-628317B58650", "14", "آذربایجان غربی", "");
            Update_Province("50A7B38F-3452-4F11-A63D-677B7C5BE890", "24", "همدان", "");
            Update_Province("980853CC-7224-49B7-8F99-6EE11C449C5E", "19", "خراسان رضوی", "");
            Update_Province("22F2D1D1-24FD-49DA-8C30-765D00EBCABC", "29", "زنجان", "");
            Update_Province("E0FBC950-3CF6-467B-8AF3-88A6716C84F1", "13", "آذربایجان شرقی", "");
            Update_Province("8AF4184B-B260-4F00-AE23-8E31027EBCC0", "31", "خراسان جنوبی", "");
            Update_Province("2426F072-C5D4-4F62-A087-9659BCB09FDF", "16", "خوزستان", "");
            Update_Province("AE34AC43-9727-4785-91CB-96BA6E091A50", "99", "سمنان", "");
            Update_Province("1B4125F7-E0E7-4325-B229-99953BC6E796", "12", "مازندران", "");
            Update_Province("E3AFDDF3-83C2-493E-AD6E-9B874AAB9796", "17", "فارس", "");
            Update_Province("4EA0FBBC-9997-4998-92A1-9BD902B8D960", "55", "گیلان", "");
            Update_Province("7E803350-B267-4D6B-80DE-A4046422C468", "64", "گلستان", "");
            Update_Province("A4AF12DE-7E40-4924-9905-A760BB1BDBD3", "62", "قم", "");
            Update_Province("47E48FB9-B463-44E7-9C8B-B0E45F2C397F", "21", "خراسان شمالی", "");
            Update_Province("5927AEE6-0EC9-44A4-9685-B1500F1354BD", "63", "قزوین", "");
            Update_Province("C5E9FD93-4A1E-44FB-B5AF-B96A2C34F2F7", "77", "یزد", "");
            Update_Province("D16652B9-2B68-43E8-A0C4-CED95D5AAE65", "26", "لرستان", "");
            Update_Province("3F684E2A-8531-4D45-851D-D263E405464A", "10", "تهران", "");
            Update_Province("756CD2E9-1820-4DA9-B37D-DED31FF17030", "28", "کهکیلویه و بویراحمد", "");
            Update_Province("6F8606CA-A79A-4518-874B-E1FBDCFA502E", "23", "هرمزگان", "");
            Update_Province("2A16F9CF-2827-430D-8D79-E263F4893FC4", "15", "کرمانشاه", "");
            Update_Province("FAC34DE4-574F-48B9-9CA7-EC747C217B2D", "27", "ایلام", "");
            Update_Province("278C3D35-2BDA-4905-B1C9-2FD86AE4AE63", "98", "سایر کشورها", "");
        }
    }
}
