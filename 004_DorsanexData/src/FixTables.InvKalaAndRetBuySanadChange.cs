/*
 * Upgrades the database by sending fixed T-SQL batches, one ExecuteCommand call per batch, in a
 * set order. InvKala rekeys and widens tblInvKala and installs four procedures that read and write
 * it together with SanadKala. One posts a year's opening stock, two carry balances and then unit
 * prices into the next year and must run in that order, and one lists inventories still to
 * transfer. usp_RetBuySanadChange replaces the purchase-return procedure body, and
 * RecieptNahvePardakht creates the payment-terms table. The methods share no state beyond the
 * database.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Each batch relies on the ones before it: the key and column changes come first, and
        /// every procedure is created as a stub before its real body is set.
        /// </summary>
        private void InvKala()
        {
            string Query = "ALTER TABLE dbo.tblInvKala DROP CONSTRAINT PK_tblInvKala_1";
            ExecuteCommand(Query);
            // The clustered key is rebuilt on GInvKalaId alone, so it no longer depends on
            // InvKalaId when that column's type is changed in the next batch.
            Query = "ALTER TABLE dbo.tblInvKala ADD CONSTRAINT\r\n\tPK_tblInvKala_1 PRIMARY KEY CLUSTERED\r\n\t(\r\n\tGInvKalaId\r\n\t) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(Query);
            Query = "ALTER TABLE dbo.tblInvKala ALTER COLUMN InvKalaId BIGINT NOT NULL";
            ExecuteCommand(Query);
            // decimal(20, 8) keeps 12 digits before the point and 8 after, so quantities and
            // prices keep fractional precision. The three ALTERs run as one batch.
            Query = "ALTER TABLE tblInvKala ALTER COLUMN FirstAmount decimal(20, 8)\r\nALTER TABLE tblInvKala ALTER COLUMN Amount decimal(20, 8)\r\nALTER TABLE tblInvKala ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(Query);
            Query = "ALTER TABLE tblInvKala ALTER COLUMN UnitPrice decimal(20, 8)";
            ExecuteCommand(Query);
            // The new column is nullable, so every existing row starts with NULL, and
            // usp_InvKalaSelectForTransfer treats those rows as not yet sent.
            Query = "ALTER TABLE tblInvKala ADD SentStatusCode int null";
            ExecuteCommand(Query);
            // The stub exists only so the ALTER that follows has a procedure to replace, because
            // ALTER PROCEDURE needs one that already exists. The same pattern repeats for each
            // procedure below.
            Query = "CREATE PROCEDURE [dbo].[usp_SanadKalaInsertByInvKala]\r\nAS\r\nSELECT * FROM SanadKala";
            ExecuteCommand(Query);
            // The OperKind 132 rows for the inventory and year are deleted before one row is
            // inserted per tblInvKala row, so a rerun replaces the opening postings instead of
            // duplicating them. FirstAmount goes to Varede, FirstPrice to TotalPrice and
            // SecUnitQuantity to SecUnitVarede.
            Query = "ALTER PROCEDURE [dbo].[usp_SanadKalaInsertByInvKala]\r\n(\r\n\t@GInvId uniqueidentifier,\r\n\t@FinancialYear int\r\n)\r\nAS\r\nDELETE FROM SanadKala\r\nWHERE OperKind = 132 AND GInvID = @GInvId AND FinancialYear = @FinancialYear\r\nINSERT INTO [dbo].[SanadKala] ([OperDate], [TotalPrice], [OperKind], [Varede], [Sadere], [OtherCost], [FinancialYear], [OperNo], [RadyabiNo], [SefareshNo],\r\n\t[GSanadKalaID], [GCompanyID], [GInvID], [GKalaID], [GOperID], [GOperKind], [GKalaSecUnitID], [SecUnitSadere], [SecUnitVarede], [IsAward], [Descript])\r\nSELECT '', [FirstPrice], 132, FirstAmount, 0, 0, [FinancialYear], '', [RadyabiNo], [SefareshNo], NEWID(), [GCompanyID], [GInvID],\r\n\t[GKalaID], NULL, NULL, [GKalaSecUnitID], 0, SecUnitQuantity, 0, ''\r\nFROM tblInvKala\r\nWHERE GInvID = @GInvId AND FinancialYear = @FinancialYear";
            ExecuteCommand(Query);
            Query = "CREATE PROCEDURE [dbo].[usp_SanadKalaTransferToNewYear]\r\nAS\r\nSELECT * FROM SanadKala";
            ExecuteCommand(Query);
            // Clears the next year's 132 postings and tblInvKala rows, then sums Varede - Sadere
            // and VaredePrice - SaderePrice per item into FinancialYear + 1, dropping items that
            // net to zero. #SecUnit holds one secondary unit per item, and the secondary quantity
            // is SecUnitAmt * net / MainUnitAmt: SecUnitAmt 1, MainUnitAmt 12 and net 24 give 2.
            // It is 0 when MainUnitAmt is missing or zero. The new rows are then posted as 132
            // entries with UnitPrice 0.
            Query = "ALTER PROCEDURE [dbo].[usp_SanadKalaTransferToNewYear]\r\n(\r\n\t@GInvId uniqueidentifier,\r\n\t@FinancialYear int\r\n)\r\nAS\r\nBEGIN\r\n\tDELETE FROM SanadKala\r\n\tWHERE OperKind = 132 AND GInvID = @GInvId AND FinancialYear = @FinancialYear + 1\r\n\tDELETE FROM tblInvKala\r\n\tWHERE GInvID = @GInvId AND FinancialYear = @FinancialYear + 1\r\n\tSELECT DISTINCT SU.GKalaID, SCU.GSecUnitID, SCU.SecUnitAmt, SCU.MainUnitAmt INTO #SecUnit\r\n\tFROM tblSecondaryUnits AS SU OUTER APPLY (SELECT TOP 1 * FROM tblSecondaryUnits WHERE GKalaID = SU.GKalaID) AS SCU\r\n\tINSERT INTO [dbo].[tblInvKala] ([FirstAmount], [FirstPrice], [Amount], [Price], [OrderPoint], [AveragePrice], [StockAmount], [FinancialYear],\r\n\t\t[RadyabiNo], [SefareshNo], [GCompanyID], [UnitPrice], [GGroupID], [GInvID], [GKalaID], [GKalaSecUnitID], [SecUnitQuantity])\r\n\tSELECT SUM(Varede - Sadere), SUM(VaredePrice - SaderePrice), 0, 0, 0, 0, 0, [FinancialYear] + 1, [RadyabiNo], [SefareshNo], NULL, 0,\r\n\t\t[GGroupID], [GInvID], SK.[GKalaID], [GSecUnitID],\r\n\t\tCASE ISNULL(#SecUnit.MainUnitAmt, 0) WHEN 0 THEN 0 ELSE #SecUnit.SecUnitAmt * SUM(Varede - Sadere) / ISNULL(#SecUnit.MainUnitAmt, 0) END\r\n\tFROM dbo.View_SanadKala AS SK LEFT OUTER JOIN #SecUnit ON SK.GKalaID = #SecUnit.GKalaID\r\n\tWHERE GInvID = @GInvID AND FinancialYear = @FinancialYear\r\n\tGROUP BY [FinancialYear], [RadyabiNo], [SefareshNo], [GGroupID], [GInvID], SK.[GKalaID], [GSecUnitID], ISNULL(#SecUnit.MainUnitAmt, 0), #SecUnit.SecUnitAmt\r\n\tHAVING SUM(Varede - Sadere) <> 0\r\n\tINSERT INTO [dbo].[SanadKala] ([OperDate], [TotalPrice], [UnitPrice], [OperKind], [Varede], [Sadere], [OtherCost], [FinancialYear], [OperNo], [RadyabiNo], [SefareshNo],\r\n\t\t[GSanadKalaID], [GCompanyID], [GInvID], [GKalaID], [GOperID], [GOperKind], [GKalaSecUnitID], [SecUnitSadere], [SecUnitVarede], [IsAward], [Descript])\r\n\tSELECT '', [FirstPrice], 0, 132, FirstAmount, 0, 0, [FinancialYear], '', [RadyabiNo], [SefareshNo], NEWID(), [GCompanyID], [GInvID],\r\n\t\t[GKalaID], NULL, NULL, [GKalaSecUnitID], 0, SecUnitQuantity, 0, ''\r\n\tFROM tblInvKala\r\n\tWHERE GInvID = @GInvId AND FinancialYear = @FinancialYear + 1 AND FirstAmount <> 0\r\nEND";
            ExecuteCommand(Query);
            Query = "CREATE PROCEDURE [dbo].[usp_SanadKalaTransferToNewYearPrice]\r\nAS\r\nSELECT * FROM SanadKala";
            ExecuteCommand(Query);
            // Must run after usp_SanadKalaTransferToNewYear, which writes UnitPrice 0. For
            // example, FirstPrice 1000 and FirstAmount 4 give 250. The nonzero filters avoid
            // division by zero. For 132 rows Sadere is 0, so the divisor is Varede.
            Query = "ALTER PROCEDURE [dbo].[usp_SanadKalaTransferToNewYearPrice]\r\n(\r\n\t@GInvId uniqueidentifier,\r\n\t@FinancialYear int\r\n)\r\nAS\r\nBEGIN\r\n\tUPDATE [dbo].[tblInvKala] SET [UnitPrice] = FirstPrice / FirstAmount\r\n    WHERE GInvID = @GInvID AND FinancialYear = @FinancialYear + 1 AND FirstAmount <> 0\r\n\tUPDATE [dbo].[SanadKala] SET [UnitPrice] = [TotalPrice] / (Varede + Sadere)\r\n\tWHERE GInvID = @GInvId AND FinancialYear = @FinancialYear + 1 AND (Varede + Sadere) <> 0 AND OperKind = 132\r\nEND";
            ExecuteCommand(Query);
            Query = "CREATE PROCEDURE [dbo].[usp_InvKalaSelectForTransfer]\r\nAS\r\nSELECT * FROM SanadKala";
            ExecuteCommand(Query);
            // An inventory qualifies when at least one of its rows for the year has a NULL
            // SentStatusCode. All of that inventory's rows for the year are then returned,
            // including rows already marked.
            Query = "ALTER PROCEDURE [dbo].[usp_InvKalaSelectForTransfer]\r\n(\r\n\t@FinancialYear int\r\n)\r\nAS\r\nBEGIN\r\n\tSELECT * FROM [View_TblInvKala]\r\n    WHERE FinancialYear = @FinancialYear AND\r\n\t    GInvID IN (SELECT DISTINCT GInvID FROM tblInvKala WHERE SentStatusCode IS NULL AND FinancialYear = @FinancialYear)\r\nEND";
            ExecuteCommand(Query);
        }

        /// <summary>
        /// Only an ALTER is sent here, with no stub, so this batch needs usp_RetBuySanadChange to
        /// exist already.
        /// </summary>
        private void usp_RetBuySanadChange()
        {
            // Returns at once when the two sums match. Otherwise, and only when the order has a
            // GSanadID, it deletes that document's rows except those on the VAT and Avarez
            // accounts and keeps their credit total. It then debits the return account with
            // SumRetBuy plus that total and credits the inventory account with SumKardex. The
            // difference goes to the configured earned account as a credit or to the cost account
            // as a debit. For example, 1000 returned, 900 in stock value and 90 tax give a debit
            // of 1090 against credits of 900, 90 and 100.
            string Query = "ALTER PROCEDURE [dbo].[usp_RetBuySanadChange]\r\n(\r\n    @GOrderStockID uniqueidentifier,\r\n    @SumRetBuy decimal(18, 0),\r\n    @SumKardex decimal(18, 0)\r\n)\r\nAS\r\nBEGIN\r\n\tIF (@SumRetBuy = @SumKardex)\r\n\t\tRETURN\r\n\tSELECT * INTO #OrderStock FROM tblOrderStock WHERE GOrderStockID = @GOrderStockID\r\n\tSELECT * INTO #TblInv FROM tblInv WHERE GInvID = (SELECT GInvID FROM #OrderStock)\r\n\tDECLARE @Desc nvarchar(500) = N'برگشت از خرید شماره ' + (SELECT TOP 1 OrderStockNo FROM #OrderStock) + ' عطف ' + (SELECT TOP 1 AtfNo FROM #OrderStock) + ' مورخ ' + (SELECT TOP 1 OrderStockDate FROM #OrderStock)\r\n\tDECLARE @FinancialYear int = (SELECT FinancialYear FROM #OrderStock)\r\n\tDECLARE @NG uniqueidentifier = '00000000-0000-0000-0000-000000000000'\r\n\tDECLARE @GSanadID uniqueidentifier = (SELECT GSanadID FROM #OrderStock)\r\n\tDECLARE @GAccID uniqueidentifier = (SELECT GReturnBuyAccID FROM #OrderStock)\r\n\tDECLARE @GSubDetailID uniqueidentifier = (SELECT GTafzilID FROM #OrderStock)\r\n\tDECLARE @GSubDetailID5 uniqueidentifier = (SELECT GTafzilID5 FROM #OrderStock)\r\n\tDECLARE @GSubDetailID6 uniqueidentifier = (SELECT GTafzilID6 FROM #OrderStock)\r\n\tDECLARE @GInvAccID uniqueidentifier = (SELECT GAccID FROM #TblInv)\r\n\tDECLARE @GInvSubDetailID uniqueidentifier = (SELECT GTafzilID FROM #TblInv)\r\n\tDECLARE @GInvSubDetailID5 uniqueidentifier = (SELECT GTafzilID5 FROM #TblInv)\r\n\tDECLARE @GInvSubDetailID6 uniqueidentifier = (SELECT GTafzilID6 FROM #TblInv)\r\n\tDECLARE @GVATAccID uniqueidentifier = (SELECT ISNULL(GVATAccID, @NG) FROM tblGlobalValue WHERE ISNULL(AccYear, FinancialYear) = (SELECT FinancialYear FROM #OrderStock))\r\n\tDECLARE @GAvarezAccID uniqueidentifier = (SELECT ISNULL(GAvarezAccID, @NG) FROM tblGlobalValue WHERE ISNULL(AccYear, FinancialYear) = (SELECT FinancialYear FROM #OrderStock))\r\n\tDECLARE @GECAccID uniqueidentifier\r\n\tDECLARE @GECSubDetailID uniqueidentifier\r\n\tDECLARE @GECSubDetailID5 uniqueidentifier\r\n\tDECLARE @GECSubDetailID6 uniqueidentifier\r\n\tDECLARE @SubDetailID4 int\r\n\tDECLARE @SubDetailID5 int\r\n\tDECLARE @SubDetailID6 int\r\n\tDECLARE @VATPrice decimal(18, 0)\r\n\tIF (ISNULL((SELECT GSanadId FROM #OrderStock), @NG) <> @NG)\r\n\tBEGIN\r\n\t\tDELETE FROM tblSanadrad WHERE GSanadID = (SELECT GSanadId FROM #OrderStock) AND GAccID NOT IN (@GVATAccID, @GAvarezAccID)\r\n\t\tDELETE FROM tblSanadrad WHERE GSanadID = (SELECT GSanadId FROM #OrderStock) AND ISNULL(GAccID, @NG) = @NG\r\n\t\tSELECT @VATPrice = ISNULL(SUM(Credit), 0) FROM tblSanadrad WHERE GSanadID = (SELECT GSanadId FROM #OrderStock) AND GAccID IN (@GVATAccID, @GAvarezAccID)\r\n\t\tINSERT INTO tblSanadrad (Debit, Credit, [Description], GAccID, GSanadID, GSubDetailID, GSubDetailID5, GSubDetailID6, AccKind)\r\n\t\tVALUES (@SumRetBuy + @VATPrice, 0, @Desc, @GAccID, @GSanadID, @GSubDetailID, @GSubDetailID5, @GSubDetailID6, 0)\r\n\t\tINSERT INTO tblSanadrad (Debit, Credit, [Description], GAccID, GSanadID, GSubDetailID, GSubDetailID5, GSubDetailID6, AccKind)\r\n\t\tVALUES (0, @SumKardex, @Desc, @GInvAccID, @GSanadID, @GInvSubDetailID, @GInvSubDetailID5, @GInvSubDetailID6, 0)\r\n\t\tIF (@SumRetBuy - @SumKardex > 0)\r\n\t\tBEGIN\r\n\t\t\tSET @SubDetailID4 = (SELECT EarnedSubDetail4 FROM tblGlobalValue WHERE FinancialYear = @FinancialYear)\r\n\t\t\tSET @SubDetailID5 = (SELECT EarnedSubDetail5 FROM tblGlobalValue WHERE FinancialYear = @FinancialYear)\r\n\t\t\tSET @SubDetailID6 = (SELECT EarnedSubDetail6 FROM tblGlobalValue WHERE FinancialYear = @FinancialYear)\r\n\t\t\tSET @GECAccID = (SELECT GEarnedAccID FROM tblGlobalValue WHERE FinancialYear = @FinancialYear)\r\n\t\t\tIF (@SubDetailID4 = 2)\r\n        \t\tSET @GECSubDetailID = @GSubDetailID5\r\n\t\t\tELSE\r\n        \t\tSET @GECSubDetailID = (SELECT GEarnedSubDetailId  FROM tblGlobalValue WHERE FinancialYear = @FinancialYear)\r\n\t\t\tIF (@SubDetailID5 = 2)\r\n        \t\tSET @GECSubDetailID5 = @GSubDetailID5\r\n\t\t\tELSE\r\n        \t\tSET @GECSubDetailID5 = (SELECT GEarnedSubDetailId5 FROM tblGlobalValue WHERE FinancialYear = @FinancialYear)\r\n\t\t\tIF (@SubDetailID6 = 2)\r\n        \t\tSET @GECSubDetailID6 = @GSubDetailID5\r\n\t\t\tELSE\r\n        \t\tSET @GECSubDetailID6 = (SELECT GEarnedSubDetailId6 FROM tblGlobalValue WHERE FinancialYear = @FinancialYear)\r\n\t\t\tINSERT INTO tblSanadrad (Debit, Credit, [Description], GAccID, GSanadID, GSubDetailID, GSubDetailID5, GSubDetailID6, AccKind)\r\n\t\t\tVALUES (0, @SumRetBuy - @SumKardex, @Desc, @GECAccID, @GSanadID, @GECSubDetailID, @GECSubDetailID5, @GECSubDetailID6, 0)\r\n\t\tEND\r\n\t\tIF (@SumKardex - @SumRetBuy > 0)\r\n\t\tBEGIN\r\n\t\t\tSET @SubDetailID4 = (SELECT CostSubDetail4 FROM tblGlobalValue WHERE FinancialYear = @FinancialYear)\r\n\t\t\tSET @SubDetailID5 = (SELECT CostSubDetail5 FROM tblGlobalValue WHERE FinancialYear = @FinancialYear)\r\n\t\t\tSET @SubDetailID6 = (SELECT CostSubDetail6 FROM tblGlobalValue WHERE FinancialYear = @FinancialYear)\r\n\t\t\tSET @GECAccID = (SELECT GCostAccID FROM tblGlobalValue WHERE FinancialYear = @FinancialYear)\r\n\t\t\tIF (@SubDetailID4 = 2)\r\n        \t\tSET @GECSubDetailID = @GSubDetailID5\r\n\t\t\tELSE\r\n        \t\tSET @GECSubDetailID =  (SELECT GCostSubDetailId  FROM tblGlobalValue WHERE FinancialYear = @FinancialYear)\r\n\t\t\tIF (@SubDetailID5 = 2)\r\n        \t\tSET @GECSubDetailID5 = @GSubDetailID5\r\n\t\t\tELSE\r\n        \t\tSET @GECSubDetailID5 = (SELECT GCostSubDetailId5 FROM tblGlobalValue WHERE FinancialYear = @FinancialYear)\r\n\t\t\tIF (@SubDetailID6 = 2)\r\n        \t\tSET @GECSubDetailID6 = @GSubDetailID5\r\n\t\t\tELSE\r\n        \t\tSET @GECSubDetailID6 = (SELECT GCostSubDetailId6 FROM tblGlobalValue WHERE FinancialYear = @FinancialYear)\r\n\t\t\tINSERT INTO tblSanadrad (Debit, Credit, [Description], GAccID, GSanadID, GSubDetailID, GSubDetailID5, GSubDetailID6, AccKind)\r\n\t\t\tVALUES (@SumKardex - @SumRetBuy, 0, @Desc, @GECAccID, @GSanadID, @GECSubDetailID, @GECSubDetailID5, @GECSubDetailID6, 0)\r\n\t\tEND\r\n\tEND\r\nEND";
            ExecuteCommand(Query);
        }

        /// <summary>
        /// The date columns hold text of at most 10 characters, and every column is NOT NULL, so
        /// inserts must supply a value for each field except the key, which the default added next
        /// fills.
        /// </summary>
        private void RecieptNahvePardakht()
        {
            string Query = "CREATE TABLE [dbo].[ReceiptNahvePardakht](\r\n\t[GReceiptNahvePardakhtId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GReceiptStockID] [uniqueidentifier] NOT NULL,\r\n\t[Radif] [int] NOT NULL,\r\n\t[NahvePardakhtDate] [nvarchar](10) NOT NULL,\r\n\t[NahvePardakhtPrice] [decimal](18, 0) NOT NULL,\r\n\t[NahvePardakhtDesc] [nvarchar](200) NOT NULL,\r\n\t[PardakhtDate] [nvarchar](10) NOT NULL,\r\n\t[PardakhtPrice] [decimal](18, 0) NOT NULL,\r\n\t[PardakhtDesc] [nvarchar](200) NOT NULL,\r\n CONSTRAINT [PK_ReceiptNahvePardakht] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GReceiptNahvePardakhtId] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(Query);
            // The newid() default lets inserts omit GReceiptNahvePardakhtId and still get a unique
            // key.
            Query = "ALTER TABLE [dbo].[ReceiptNahvePardakht] ADD  CONSTRAINT [DF_ReceiptNahvePardakht_GReceiptNahvePardakhtId]  DEFAULT (newid()) FOR [GReceiptNahvePardakhtId]";
            ExecuteCommand(Query);
        }
    }
}
