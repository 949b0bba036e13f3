/*
 * Installs the database objects for a stock price calculation and a correction log by sending
 * fixed T-SQL text through ExecuteCommand, which opens the shared SqlCon connection, runs one
 * batch and closes the connection again. Calc_SanadKala builds the Calc schema and its SanadKala
 * work table, then installs one procedure that refills that table for a date range and two
 * procedures that write prices from it back to dbo.SanadKala and to the operation item tables.
 * ReTouching creates a log table and a procedure that inserts into it. A failed batch only shows
 * up as a false return, which the callers here ignore, so each batch depends on the earlier ones
 * having created the objects it uses.
 */
using System;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates or refreshes the Calc schema, its SanadKala work table and the procedures that
        /// fill it and copy prices back. Each statement runs on its own, so one failure does not
        /// stop the rest.
        /// </summary>
        private void Calc_SanadKala()
        {
            // CREATE SCHEMA has to be the only statement in its batch, so it is run through
            // sp_executesql inside the existence check.
            string Comm = "IF NOT EXISTS (SELECT schema_name FROM information_schema.schemata WHERE schema_name = 'Calc' )\r\nBEGIN\r\n    EXEC sp_executesql N'CREATE SCHEMA Calc;';\r\nEND";
            // This has to run before the CREATE TABLE below, because that statement places
            // SanadKala inside Calc and fails if the schema is missing.
            ExecuteCommand(Comm);

            // There is no existence check, so on an existing database this statement fails and the
            // error is swallowed. The table keeps its earlier shape.
            Comm = "CREATE TABLE [Calc].[SanadKala](\r\n\t[SanadKalaID] [bigint] IDENTITY(1,1) NOT NULL,\r\n\t" +
            "[GSanadKalaID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[OperName] [nvarchar](50) NOT NULL,\r\n\t[OperDate] [nvarchar](10) NOT NULL,\r\n\t" +
            "[Varede] [decimal](20, 8) NOT NULL,\r\n\t[Sadere] [decimal](20, 8) NOT NULL,\r\n\t[VaredeScale] [decimal](31, 8) NOT NULL,\r\n\t[SadereScale] [decimal](31, 8) NOT NULL,\r\n\t" +
            "[UnitPrice] [decimal](20, 8) NOT NULL,\r\n\t[VaredePrice] [decimal](25, 0) NOT NULL,\r\n\t[SaderePrice] [decimal](25, 0) NOT NULL,\r\n\t[OperNo] [nvarchar](20) NOT NULL,\r\n\t" +
            "[RadyabiNo] [nvarchar](20) NOT NULL,\r\n\t[SefareshNo] [nvarchar](20) NOT NULL,\r\n\t[FinancialYear] [int] NOT NULL,\r\n\t[GInvID] [uniqueidentifier] NOT NULL,\r\n\t" +
            "[GKalaID] [uniqueidentifier] NOT NULL,\r\n\t[OperKind] [int] NOT NULL,\r\n\t[GOperID] [uniqueidentifier] NULL,\r\n\t[OtherCost] [decimal](18, 0) NOT NULL,\r\n\t[AtfNo] [nvarchar](10) NOT NULL,\r\n\t" +
            "[TafzilName] [nvarchar](200) NOT NULL,\r\n\t[OperKindCode] [int] NOT NULL,\r\n\t[FILO] [int] NOT NULL,\r\n\t[GKalaSecUnitID] [uniqueidentifier] NULL,\r\n\t" +
            "[SecUnitName] [nvarchar](50) NULL,\r\n\t[SecUnitVarede] [decimal](20, 8) NOT NULL,\r\n\t[SecUnitSadere] [decimal](20, 8) NOT NULL,\r\n\t[OperKindName] [nvarchar](50) NOT NULL,\r\n\t" +
            "[StockOperKindCode] [nvarchar](10) NOT NULL,\r\n\t[OperDesc] [nvarchar](1000) NOT NULL,\r\n\t[OperNo2] [nvarchar](20) NOT NULL,\r\n\t[IsAward] [bit] NOT NULL,\r\n\t" +
            "[GGroupID] [uniqueidentifier] NULL,\r\n\t[Descript] [nvarchar](500) NOT NULL,\r\n\t[TotalPrice] [decimal](25, 0) NOT NULL,\r\n\t[DirectPaymentPrice] [decimal](25, 0) NOT NULL,\r\n\t" +
            "[OverHeadPrice] [decimal](25, 0) NOT NULL,\r\n\t[SumKalaPrice] [decimal](25, 0) NOT NULL,\r\n\t[SumOtherPrice] [decimal](25, 0) NOT NULL,\r\n\t[Vred] [int] NULL,\r\n\t[Sder] [int] NULL,\r\n " +
            "CONSTRAINT [PK_CalcSndKala] PRIMARY KEY CLUSTERED\r\n(\r\n\t[SanadKalaID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            // Quantities such as Varede, Sadere and the SecUnit columns keep 8 decimal places,
            // while the price columns VaredePrice, SaderePrice and TotalPrice are decimal(25, 0)
            // and hold whole amounts only. Vred and Sder are already part of this definition, so
            // on a new database the later ALTER that adds them is the statement that fails.
            ExecuteCommand(Comm);

            // All seven defaults are sent as one batch. If any constraint already exists the batch
            // errors and the later ones may not be added.
            Comm = "ALTER TABLE [Calc].[SanadKala] ADD  CONSTRAINT [DF_CalcSanadKala_GSanadKalaID]  DEFAULT (newid()) FOR [GSanadKalaID]\r\n" +
            "ALTER TABLE [Calc].[SanadKala] ADD  CONSTRAINT [DF_CalcSanadKala_IsAward]  DEFAULT 0 FOR [IsAward]\r\n" +
            "ALTER TABLE [Calc].[SanadKala] ADD  CONSTRAINT [DF_CalcSanadKala_TotalPrice]  DEFAULT 0 FOR [TotalPrice]\r\n" +
            "ALTER TABLE [Calc].[SanadKala] ADD  CONSTRAINT [DF_CalcSanadKala_DPP]  DEFAULT 0 FOR [DirectPaymentPrice]\r\n" +
            "ALTER TABLE [Calc].[SanadKala] ADD  CONSTRAINT [DF_CalcSanadKala_OHP]  DEFAULT 0 FOR [OverHeadPrice]\r\n" +
            "ALTER TABLE [Calc].[SanadKala] ADD  CONSTRAINT [DF_CalcSanadKala_SKP]  DEFAULT 0 FOR [SumKalaPrice]\r\n" +
            "ALTER TABLE [Calc].[SanadKala] ADD  CONSTRAINT [DF_CalcSanadKala_SOP]  DEFAULT 0 FOR [SumOtherPrice]";
            // The fill procedure always supplies GSanadKalaID and the five price columns itself,
            // so the newid() and 0 defaults apply only to inserts that leave those columns out.
            ExecuteCommand(Comm);

            // Adds Vred and Sder to a table created before these columns existed. If the columns
            // already exist, the statement fails and is ignored.
            Comm = "ALTER TABLE Calc.SanadKala ADD\r\n" +
                "\tVred int NULL,\r\n" +
                "\tSder int NULL";
            // Vred and Sder have no default and are not in the fill procedure's insert list, so
            // every row starts with NULL in both. The procedure's last updates depend on that NULL
            // to find rows that neither flag update touched.
            ExecuteCommand(Comm);

            // The procedure is created first as a stub and then altered, so the ALTER runs whether
            // or not the procedure already existed. If it exists, the CREATE fails and that
            // failure is ignored.
            Comm = "CREATE PROCEDURE [dbo].[usp_InsertSanadKalaToCalc]\r\nAS\r\nSELECT * FROM [Calc].[SanadKala]";
            ExecuteCommand(Comm);
            // Fills the working table for one financial year, and everything it held before is
            // discarded by TRUNCATE.
            Comm = "ALTER PROCEDURE [dbo].[usp_InsertSanadKalaToCalc]\r\n(\r\n\t@FinancialYear int,\r\n\t@FromDate nvarchar(10),\r\n\t@ToDate nvarchar(10),\r\n\t@SefRad bit\r\n)\r\n" +
            "AS\r\nBEGIN\r\n\tTRUNCATE TABLE [Calc].[SanadKala]\r\n\tINSERT INTO [Calc].[SanadKala]\r\n\t\t\t([GSanadKalaID], [OperName], [OperDate], [Varede], [Sadere], [VaredeScale], [SadereScale], " +
            "[UnitPrice], [VaredePrice], [SaderePrice], [OperNo], [RadyabiNo], [SefareshNo], [FinancialYear],\r\n\t\t\t[GInvID], [GKalaID], [OperKind], [GOperID], [OtherCost], [AtfNo], [TafzilName], [OperKindCode], " +
            "[FILO], [GKalaSecUnitID], [SecUnitName], [SecUnitVarede], [SecUnitSadere], [OperKindName],\r\n\t\t\t[StockOperKindCode], [OperDesc], [OperNo2], [IsAward], [GGroupID], [Descript], [TotalPrice], " +
            "[DirectPaymentPrice], [OverHeadPrice], [SumKalaPrice], [SumOtherPrice])\r\n" +
            "    SELECT [GSanadKalaID], [OperName], [OperDate], SUM([Varede]), SUM([Sadere]), SUM([VaredeScale]), SUM([SadereScale]), 0 AS [UnitPrice], SUM([VaredePrice]), " +
            "SUM([SaderePrice]), [OperNo],\r\n\t\t\t[RadyabiNo], [SefareshNo], [FinancialYear], [GInvID], [GKalaID], [OperKind], [GOperID], SUM([OtherCost]), [AtfNo], [TafzilName], 0 AS [OperKindCode], " +
            "0 AS [FILO], NULL [GKalaSecUnitID],\r\n\t\t\t'' AS [SecUnitName], 0 AS [SecUnitVarede], 0 AS [SecUnitSadere], '' AS [OperKindName], '' AS [StockOperKindCode], '' AS [OperDesc], '' AS " +
            "[OperNo2], 0 AS [IsAward], [GGroupID], '' AS [Descript],\r\n\t\t\tSUM([VaredePrice]) AS [TotalPrice], 0 AS [DirectPaymentPrice], 0 AS [OverHeadPrice], 0 AS [SumKalaPrice], 0 AS [SumOtherPrice]\r\n\tFROM " +
            "(SELECT '00000000-0000-0000-0000-000000000000' AS [GSanadKalaID], '' AS [OperName], '' AS [OperDate], [Varede] - [Sadere] AS [Varede], 0 AS [Sadere], 0 AS [VaredeScale], 0 AS [SadereScale],\r\n" +
            "\t\t\t\t0 AS [UnitPrice], [VaredePrice] - [SaderePrice] AS [VaredePrice], 0 AS [SaderePrice], '' AS [OperNo], CASE @SefRad WHEN CAST(0 AS bit) THEN '' ELSE [RadyabiNo] END AS [RadyabiNo],\r\n" +
            "\t\t\t\tCASE @SefRad WHEN CAST(0 AS bit) THEN '' ELSE [SefareshNo] END AS [SefareshNo], [FinancialYear], [GInvID], [GKalaID], 132 AS [OperKind], NULL AS [GOperID], 0 AS [OtherCost], '' AS [AtfNo],\r\n" +
            "\t\t\t\t'' AS [TafzilName], 0 AS [OperKindCode], 0 AS [FILO], NULL [GKalaSecUnitID], '' [SecUnitName], 0 [SecUnitVarede], 0 [SecUnitSadere], ''AS [OperKindName], 0 AS [StockOperKindCode],\r\n" +
            "\t\t\t\t'' AS [OperDesc], '' AS [OperNo2], 0 AS [IsAward], NULL AS [GGroupID], '' AS [Descript], 0 AS [DirectPaymentPrice], 0 AS [OverHeadPrice], 0 AS [SumKalaPrice], 0 AS [SumOtherPrice]\r\n" +
            "\t\t  FROM [dbo].[View_SanadKala]\r\n\t\t  WHERE OperDate < @FromDate AND FinancialYear = @FinancialYear) AS SKK\r\n" +
            "\tGROUP BY [GSanadKalaID], [OperName], [OperDate], [OperNo], [RadyabiNo], [SefareshNo], [FinancialYear], [GInvID], [GKalaID], [OperKind], [GOperID], [AtfNo], [TafzilName], " +
            "[GGroupID]\r\n\tUNION ALL\r\n" +
            "\tSELECT [GSanadKalaID], [OperName], [OperDate], [Varede], [Sadere], [VaredeScale], [SadereScale], [UnitPrice], [VaredePrice], [SaderePrice], [OperNo],\r\n\t\t\t" +
            "CASE @SefRad WHEN CAST(0 AS bit) THEN '' ELSE [RadyabiNo] END AS [RadyabiNo], CASE @SefRad WHEN CAST(0 AS bit) THEN '' ELSE [SefareshNo] END AS [SefareshNo], [FinancialYear],\r\n" +
            "\t\t\t[GInvID], [GKalaID], [OperKind], [GOperID], [OtherCost], [AtfNo], [TafzilName], [OperKindCode], [FILO], [GKalaSecUnitID], [SecUnitName], [SecUnitVarede], [SecUnitSadere], " +
            "[OperKindName],\r\n\t\t\t[StockOperKindCode], [OperDesc], [OperNo2], [IsAward], [GGroupID], [Descript], [TotalPrice], [DirectPaymentPrice], [OverHeadPrice], [SumKalaPrice], [SumOtherPrice]\r\n" +
            "\tFROM [dbo].[View_SanadKala]\r\n\tWHERE OperDate BETWEEN @FromDate AND @ToDate AND FinancialYear = @FinancialYear\r\n" +
            "    UPDATE [Calc].[SanadKala] SET Vred = 1, Sder = 0 WHERE Varede > 0\r\n    UPDATE [Calc].[SanadKala] SET Vred = 0, Sder = 1 WHERE Sadere > 0\r\n" +
            "    UPDATE [Calc].[SanadKala] SET Vred = 1 WHERE Vred IS NULL\r\n    UPDATE [Calc].[SanadKala] SET Sder = 1 WHERE Sder IS NULL\r\n\t" +
            "SELECT COUNT(*) AS RecordCount, (SELECT COUNT(*) FROM (SELECT DISTINCT OperDate FROM [Calc].[SanadKala]) AS PP) - 1 AS RozCount FROM [Calc].[SanadKala] WHERE OperKind <> 132\r\nEND";
            // The first SELECT nets all rows dated before @FromDate into one opening row per
            // GInvID and GKalaID, and also per RadyabiNo and SefareshNo unless @SefRad is 0. For
            // example, Varede 10, Sadere 4, VaredePrice 1000 and SaderePrice 400 become Varede 6,
            // VaredePrice 600 and TotalPrice 600. If @SefRad is NULL, no WHEN matches, so the
            // numbers are kept. BETWEEN includes both end dates, and the nvarchar dates are
            // compared as text. A net of -2 is neither > 0 update, so that row ends with Vred = 1
            // and Sder = 1.
            ExecuteCommand(Comm);

            // Uses the same stub-then-ALTER pattern, so rerunning this method always installs the
            // current body.
            Comm = "CREATE PROCEDURE [dbo].[usp_UpdateSanadKalaFromTemp]\r\nAS\r\nBEGIN\r\n\tSELECT * FROM dbo.SanadKala\r\nEND";
            ExecuteCommand(Comm);
            // Copies the computed prices back onto dbo.SanadKala rows that share a GSanadKalaID.
            // The opening-balance rows carry an all-zero GSanadKalaID and are only written back if
            // a row with the same id exists.
            Comm = "ALTER PROCEDURE [dbo].[usp_UpdateSanadKalaFromTemp]\r\nAS\r\nBEGIN\r\n\tUPDATE dbo.SanadKala SET\r\n\t\t" +
            "[UnitPrice] = CSK.[UnitPrice],\r\n\t\t[OtherCost] = CSK.[OtherCost],\r\n\t\t[TotalPrice] = CSK.[TotalPrice],\r\n\t\t[DirectPaymentPrice] = CSK.[DirectPaymentPrice],\r\n" +
            "\t\t[OverHeadPrice] = CSK.[OverHeadPrice],\r\n\t\t[SumKalaPrice] = CSK.[SumKalaPrice],\r\n\t\t[SumOtherPrice] = CSK.[SumOtherPrice]\r\n\tFROM dbo.SanadKala AS Sk " +
            "INNER JOIN Calc.SanadKala AS CSK ON Sk.GSanadKalaID = CSK.GSanadKalaID\r\nEND";
            // Only the seven price columns are written, so quantities, dates and numbers on
            // dbo.SanadKala stay as they were. If several Calc rows share one GSanadKalaID, the
            // statement does not define which row's values are kept.
            ExecuteCommand(Comm);

            // Uses the same stub-then-ALTER pattern as above.
            Comm = "CREATE PROCEDURE [dbo].[usp_UpdateOperationsFromTemp]\r\nAS\r\nBEGIN\r\n\tSELECT * FROM dbo.SanadKala\r\nEND";
            // This stub is replaced at once by the ALTER below. It only has to exist so that the
            // ALTER has a procedure to change.
            ExecuteCommand(Comm);
            // Joins on GOperID, GKalaID and GInvId, with null Descript, SefareshNo and RadyabiNo
            // treated as empty on both sides, so a null on one side still matches an empty string
            // on the other.
            Comm = "ALTER PROCEDURE [dbo].[usp_UpdateOperationsFromTemp]\r\nAS\r\nBEGIN\r\n\t-- رسید انبارهای برگشت از فروش + رسید انبارهای سایر که مبلغ صفر دارند\r\n\tUPDATE tblReceiptStockItem SET UnitPrice = SK.UnitPrice\r\n\tFROM tblReceiptStockItem " +
            "AS RSI INNER JOIN Calc.SanadKala AS SK ON RSI.GReceiptStockID = SK.GOperID AND RSI.GKalaID = SK.GKalaID AND RSI.GInvId = SK.GInvId AND ISNULL(RSI.Descript, '') = ISNULL(SK.Descript, '')\r\n\t\t" +
            "AND ISNULL(RSI.SefareshNo, '') = ISNULL(SK.SefareshNo, '') AND ISNULL(RSI.RadyabiNo, '') = ISNULL(SK.RadyabiNo, '')\r\n\tWHERE SK.OperKindCode = 6 OR (SK.OperKindCode = 99 AND RSI.UnitPrice = 0)\r\n" +
            "\t-- حواله های انبار بجز حواله های برگشت از خرید\r\n\tUPDATE tblOrderStockItems SET UnitPrice = SK.UnitPrice\r\n\tFROM tblOrderStockItems AS OSI INNER JOIN Calc.SanadKala AS SK " +
            "ON OSI.GOrderStockID = SK.GOperID AND OSI.GKalaID = SK.GKalaID AND OSI.GInvId = SK.GInvId AND ISNULL(OSI.KalaDescript, '') = ISNULL(SK.Descript, '')\r\n\t\t" +
            "AND ISNULL(OSI.SefareshNo, '') = ISNULL(SK.SefareshNo, '') AND ISNULL(OSI.RadyabiNo, '') = ISNULL(SK.RadyabiNo, '')\r\n\tWHERE SK.OperKindCode <> 2\r\n" +
            "\t-- انتقال کالا بین انبارها\r\n\tUPDATE tblTransferItems SET UnitPrice = SK.UnitPrice\r\n\tFROM tblTransferItems AS TI INNER JOIN Calc.SanadKala AS SK ON TI.GTransferID = SK.GOperID AND TI.GKalaID = SK.GKalaID " +
            "AND ISNULL(TI.TransferItemsDesc, '') = ISNULL(SK.Descript, '')\r\n\t\tAND ISNULL(TI.SefareshNo, '') = ISNULL(SK.SefareshNo, '') AND ISNULL(TI.RadyabiNo, '') = ISNULL(SK.RadyabiNo, '')\r\n" +
            "\t-- مونتاژ و برش مواد مصرفی\r\n\tUPDATE KalaAssemblyConsum SET UnitPrice = SK.UnitPrice, TotalPrice = SK.TotalPrice\r\n\tFROM KalaAssemblyConsum AS KAC INNER JOIN Calc.SanadKala AS SK " +
            "ON KAC.GKalaAssemblyID = SK.GOperID AND KAC.GKalaID = SK.GKalaID AND KAC.GInvId = SK.GInvId\r\n\t\t" +
            "AND ISNULL(KAC.SefareshNo, '') = ISNULL(SK.SefareshNo, '') AND ISNULL(KAC.RadyabiNo, '') = ISNULL(SK.RadyabiNo, '')\r\n" +
            "\t-- مونتاژ و برش محصول تولید شده\r\n\tUPDATE KalaAssemblyProduct SET UnitPrice = SK.UnitPrice, TotalPrice = SK.TotalPrice\r\n\tFROM KalaAssemblyProduct AS KAP INNER JOIN Calc.SanadKala AS SK " +
            "ON KAP.GKalaAssemblyID = SK.GOperID AND KAP.GKalaID = SK.GKalaID AND KAP.GInvId = SK.GInvId\r\n\t\t" +
            "AND ISNULL(KAP.SefareshNo, '') = ISNULL(SK.SefareshNo, '') AND ISNULL(KAP.RadyabiNo, '') = ISNULL(SK.RadyabiNo, '')\r\n" +
            "\t-- بسته بندی و پک مواد مصرفی\r\n\tUPDATE MontajConsum SET UnitPrice = SK.UnitPrice, TotalPrice = SK.TotalPrice\r\n\tFROM MontajConsum AS KAC INNER JOIN Calc.SanadKala AS SK ON KAC.GMontajID = SK.GOperID " +
            "AND KAC.GKalaID = SK.GKalaID AND KAC.GInvId = SK.GInvId\r\n\t\t" +
            "AND ISNULL(KAC.SefareshNo, '') = ISNULL(SK.SefareshNo, '') AND ISNULL(KAC.RadyabiNo, '') = ISNULL(SK.RadyabiNo, '')\r\n" +
            "\t-- بسته بندی و پک محصول تولید شده\r\n\tUPDATE MontajProduct SET UnitPrice = SK.UnitPrice, TotalPrice = SK.TotalPrice\r\n\tFROM MontajProduct AS KAP INNER JOIN Calc.SanadKala AS SK ON KAP.GMontajID = SK.GOperID " +
            "AND KAP.GKalaID = SK.GKalaID AND KAP.GInvId = SK.GInvId\r\n\t\t" +
            "AND ISNULL(KAP.SefareshNo, '') = ISNULL(SK.SefareshNo, '') AND ISNULL(KAP.RadyabiNo, '') = ISNULL(SK.RadyabiNo, '')\r\n" +
            "\t-- مواد مصرفی تولید و صنعتی\r\n\tUPDATE ProductionIngredients SET UnitPrice = SK.UnitPrice\r\n\tFROM ProductionIngredients AS PIG INNER JOIN Calc.SanadKala AS SK ON PIG.GProductionId = SK.GOperID " +
            "AND PIG.GKalaId = SK.GKalaID AND PIG.GInvID = SK.GInvId\r\n\t\t" +
            "AND ISNULL(PIG.SefareshNo, '') = ISNULL(SK.SefareshNo, '') AND ISNULL(PIG.RadyabiNo, '') = ISNULL(SK.RadyabiNo, '')\r\n" +
            "\t-- تکمیل محصول\r\n\tUPDATE PinpProduct SET UnitPrice = SK.UnitPrice\r\n\tFROM PinpProduct AS PP INNER JOIN Calc.SanadKala AS SK ON PP.GPinpProductID = SK.GOperID " +
            "AND PP.GPinpKalaID = SK.GKalaID AND PP.GInvID = SK.GInvId\r\n\t\t" +
            "AND ISNULL(PP.SefareshNo, '') = ISNULL(SK.SefareshNo, '') AND ISNULL(PP.RadyabiNo, '') = ISNULL(SK.RadyabiNo, '')\r\n\tWHERE OperKind = 151 AND OperKindCode = 1\r\n" +
            "\t-- مواد مصرفی تکمیل محصول\r\n\tUPDATE PinpProductIng SET UnitPrice = SK.UnitPrice\r\n\tFROM PinpProductIng AS PPI INNER JOIN Calc.SanadKala AS SK ON PPI.GPinpProductID = SK.GOperID AND " +
            "PPI.GKalaId = SK.GKalaID AND PPI.GInvID = SK.GInvId\r\n\tWHERE OperKind = 151 AND OperKindCode = 2\r\n" +
            "END";
            // The procedure runs ten UPDATE statements, each joining one item table to
            // Calc.SanadKala on GOperID. Opening rows have a NULL GOperID, so they never match.
            // When the table was filled with @SefRad = 0, SefareshNo and RadyabiNo are '' on the
            // Calc side, so only item rows whose stored numbers are NULL or empty match. The
            // transfer update does not compare GInvId, and PinpProductIng does not compare the two
            // numbers. The assembly and Montaj tables also receive TotalPrice.
            ExecuteCommand(Comm);
        }
        /// <summary>
        /// Creates the correction log table and its insert procedure. GuDate is never passed in and
        /// is taken from the server clock.
        /// </summary>
        private void ReTouching()
        {
            // There is no existence check, so on a database that already has this table the CREATE
            // fails and ExecuteCommand returns false, which is ignored here.
            string Comm = "CREATE TABLE [dbo].[ReTouching](\r\n\t[mId] [bigint] IDENTITY(1,1) NOT NULL,\r\n\t[mCode] [char](4) NOT NULL,\r\n\t[gCode] [varchar](10) NOT NULL,\r\n\t" +
                "[GuCode] [uniqueidentifier] NOT NULL,\r\n\t[GuDate] [datetime] NOT NULL,\r\n\t[mName] [nvarchar](100) NOT NULL,\r\n\t[luName] [nvarchar](100) NOT NULL,\r\n CONSTRAINT " +
                "[PK_ReTouching] PRIMARY KEY CLUSTERED\r\n(\r\n\t[mId] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, " +
                "ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(Comm);

            // The insert procedure never supplies GuDate and the column is NOT NULL, so this
            // default is what lets those inserts succeed. If the table exists without the default,
            // the procedure's inserts are rejected.
            Comm = "ALTER TABLE [dbo].[ReTouching] ADD  CONSTRAINT [DF_ReTouching_GuDate]  DEFAULT (getdate()) FOR [GuDate]";
            ExecuteCommand(Comm);

            // Unlike the procedures in Calc_SanadKala, this one is only created and never altered
            // afterwards, so rerunning the method leaves any existing body unchanged. mId is
            // filled by the identity column.
            Comm = "CREATE PROCEDURE [dbo].[usp_ReTouchingInsert]\r\n(\r\n\t@mCode char(4),\r\n\t@gCode varchar(10),\r\n\t@GuCode uniqueidentifier,\r\n\t@mName nvarchar(100)," +
                "\r\n\t@luName nvarchar(100)\r\n)\r\nAS\r\nINSERT INTO [dbo].[ReTouching]\r\n(\r\n\t[mCode],\r\n\t[gCode],\r\n\t[GuCode],\r\n\t[mName],\r\n\t[luName]\r\n) VALUES (\r\n\t" +
                "@mCode,\r\n\t@gCode,\r\n\t@GuCode,\r\n\t@mName,\r\n\t@luName\r\n)";
            ExecuteCommand(Comm);
        }

        /// <summary>
        /// Runs one batch and returns false on any exception instead of throwing. The shared
        /// connection is closed again after every call, whatever the outcome.
        /// </summary>
        private bool ExecuteCommand(string Command)
        {
            // This stays true unless the command throws. Because of that, a batch that completes
            // without raising an error reports success even if it changed nothing.
            bool val = true;
            try
            {
                // No CommandTimeout is set, so the SqlCommand default of 30 seconds applies. Long
                // batches belong in ExecuteCommandLong.
                SqlCommand CmdSql = new SqlCommand(Command, SqlCon);
                // An already open connection is reused, but the finally block below closes it
                // after every call, so the next call has to open it again.
                if (SqlCon.State != System.Data.ConnectionState.Open) SqlCon.Open();
                // Any result sets a batch returns are discarded. When one statement in a
                // multi-statement batch raises an error, statements that ran before it in that
                // batch are not rolled back, because no transaction is opened here.
                CmdSql.ExecuteNonQuery();
            }
            catch (Exception) { val = false; }
            finally { if (SqlCon.State != System.Data.ConnectionState.Closed) SqlCon.Close(); }
            // Callers in this document ignore this value, so a failed statement has no effect on
            // the steps that follow.
            return val;
        }
        /// <summary>
        /// Same as ExecuteCommand, except the command timeout is raised to Int32.MaxValue seconds
        /// for statements that may run long.
        /// </summary>
        private bool ExecuteCommandLong(string Command)
        {
            bool val = true;
            try
            {
                SqlCommand CmdSql = new SqlCommand(Command, SqlCon);
                if (SqlCon.State != System.Data.ConnectionState.Open) SqlCon.Open();
                // Int32.MaxValue seconds is 2147483647, roughly 68 years, so in practice the call
                // waits until the server finishes. The timeout has to be set before
                // ExecuteNonQuery runs to take effect.
                CmdSql.CommandTimeout = Int32.MaxValue;
                CmdSql.ExecuteNonQuery();
            }
            catch (Exception) { val = false; }
            finally { if (SqlCon.State != System.Data.ConnectionState.Closed) SqlCon.Close(); }
            // The value means the same as in ExecuteCommand. False covers both a timeout and an
            // error raised by the server.
            return val;
        }
    }
}
