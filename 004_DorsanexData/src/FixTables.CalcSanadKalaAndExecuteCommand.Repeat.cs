/*
 * Installs the Calc staging schema and table, the stored procedures that fill it and copy its
 * prices back into stock documents and operation tables, and a ReTouching table with its insert
 * procedure. Each DDL statement is sent separately through ExecuteCommand, which opens and closes
 * SqlCon around every call and signals failure only by returning false. Those results are ignored,
 * so every step runs even when an earlier one fails. On a database that already has the objects,
 * the CREATE statements fail quietly while the ALTER PROCEDURE steps still replace the procedure
 * bodies.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Connection used by every command here. It must be set before any method runs, and
        /// ExecuteCommand leaves it closed after each call, so no state or transaction carries over
        /// between statements.
        /// </summary>
        private SqlConnection SqlCon;

        #region Calc_SanadKala
        /// <summary>
        /// Builds the staging objects in a fixed order: schema, table, defaults, then each
        /// procedure as a CREATE stub followed by an ALTER with the real body. The stub only has to
        /// exist so the ALTER succeeds on a fresh database. On a database that already has the
        /// procedure, the CREATE fails and the ALTER still updates the body.
        /// </summary>
        private void Calc_SanadKala()
        {
            // CREATE SCHEMA must be the only statement in its batch, so it is wrapped in
            // sp_executesql inside the existence test rather than issued directly within the IF.
            string s = "IF NOT EXISTS (SELECT schema_name FROM information_schema.schemata WHERE schema_name = 'Calc' )\r\n" +
                       "BEGIN\r\n" +
                       "    EXEC sp_executesql N'CREATE SCHEMA Calc;';\r\n" +
                       "END";
            ExecuteCommand(s);

            // Prices of moved quantities are stored with scale 0, while quantities and UnitPrice
            // keep eight decimals, so amounts are rounded when written here. SanadKalaID is only a
            // local identity key; rows are matched back to dbo.SanadKala through GSanadKalaID.
            s = "CREATE TABLE [Calc].[SanadKala](\r\n\t[SanadKalaID] [bigint] IDENTITY(1,1) NOT NULL,\r\n\t[GSanadKalaID] [uniqueidentifier] ROWGUIDCOL" +
                "  NOT NULL,\r\n\t[OperName] [nvarchar](50) NOT NULL,\r\n\t[OperDate] [nvarchar](10) NOT NULL,\r\n\t[Varede] [decimal](20, 8) NOT NULL,\r\n\t[Sader" +
                "e] [decimal](20, 8) NOT NULL,\r\n\t[VaredeScale] [decimal](31, 8) NOT NULL,\r\n\t[SadereScale] [decimal](31, 8) NOT NULL,\r\n\t[UnitPrice] [decimal](20" +
                ", 8) NOT NULL,\r\n\t[VaredePrice] [decimal](25, 0) NOT NULL,\r\n\t[SaderePrice] [decimal](25, 0) NOT NULL,\r\n\t[OperNo] [nvarchar](20) NOT NULL,\r\n\t[Rady" +
                "abiNo] [nvarchar](20) NOT NULL,\r\n\t[SefareshNo] [nvarchar](20) NOT NULL,\r\n\t[FinancialYear] [int] NOT NULL,\r\n\t[GInvID] [uniqueidentifier] NOT NULL,\r\n" +
                "\t[GKalaID] [uniqueidentifier] NOT NULL,\r\n\t[OperKind] [int] NOT NULL,\r\n\t[GOperID] [uniqueidentifier] NULL,\r\n\t[OtherCost] [decimal](18, 0) NOT NU" +
                "LL,\r\n\t[AtfNo] [nvarchar](10) NOT NULL,\r\n\t[TafzilName] [nvarchar](200) NOT NULL,\r\n\t[OperKindCode] [int] NOT NULL,\r\n\t[FILO] [int] NOT NULL,\r" +
                "\n\t[GKalaSecUnitID] [uniqueidentifier] NULL,\r\n\t[SecUnitName] [nvarchar](50) NULL,\r\n\t[SecUnitVarede] [decimal](20, 8) NOT NULL,\r\n\t[SecUnitSad" +
                "ere] [decimal](20, 8) NOT NULL,\r\n\t[OperKindName] [nvarchar](50) NOT NULL,\r\n\t[StockOperKindCode] [nvarchar](10) NOT NULL,\r\n\t[OperDesc] [nvarchar](1" +
                "000) NOT NULL,\r\n\t[OperNo2] [nvarchar](20) NOT NULL,\r\n\t[IsAward] [bit] NOT NULL,\r\n\t[GGroupID] [uniqueidentifier] NULL,\r\n\t[Descript] [nvarch" +
                "ar](500) NOT NULL,\r\n\t[TotalPrice] [decimal](25, 0) NOT NULL,\r\n\t[DirectPaymentPrice] [decimal](25, 0) NOT NULL,\r\n\t[OverHeadPrice] [decimal](25" +
                ", 0) NOT NULL,\r\n\t[SumKalaPrice] [decimal](25, 0) NOT NULL,\r\n\t[SumOtherPrice] [decimal](25, 0) NOT NULL,\r\n\t[Vred] [int] NULL,\r\n\t[Sder] [int" +
                "] NULL,\r\n CONSTRAINT [PK_CalcSndKala] PRIMARY KEY CLUSTERED\r\n(\r\n\t[SanadKalaID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNOR" +
                "E_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(s);
            // The insert in usp_InsertSanadKalaToCalc lists every column explicitly, so these
            // defaults only take effect for rows added by other statements.
            s = "ALTER TABLE [Calc].[SanadKala] ADD  CONSTRAINT [DF_CalcSanadKala_GSanadKalaID]  DEFAULT (newid()) FOR [GSanadKalaID]\r\n" +
                "ALTER TABLE [Calc].[SanadKala] ADD  CONSTRAINT [DF_CalcSanadKala_IsAward]  DEFAULT 0 FOR [IsAward]\r\n" +
                "ALTER TABLE [Calc].[SanadKala] ADD  CONSTRAINT [DF_CalcSanadKala_TotalPrice]  DEFAULT 0 FOR [TotalPrice]\r\n" +
                "ALTER TABLE [Calc].[SanadKala] ADD  CONSTRAINT [DF_CalcSanadKala_DPP]  DEFAULT 0 FOR [DirectPaymentPrice]\r\n" +
                "ALTER TABLE [Calc].[SanadKala] ADD  CONSTRAINT [DF_CalcSanadKala_OHP]  DEFAULT 0 FOR [OverHeadPrice]\r\n" +
                "ALTER TABLE [Calc].[SanadKala] ADD  CONSTRAINT [DF_CalcSanadKala_SKP]  DEFAULT 0 FOR [SumKalaPrice]\r\n" +
                "ALTER TABLE [Calc].[SanadKala] ADD  CONSTRAINT [DF_CalcSanadKala_SOP]  DEFAULT 0 FOR [SumOtherPrice]";
            ExecuteCommand(s);
            s = "ALTER TABLE Calc.SanadKala ADD\r\n" +
                "\tVred int NULL,\r\n" +
                "\tSder int NULL";
            ExecuteCommand(s);
            s = "CREATE PROCEDURE [dbo].[usp_InsertSanadKalaToCalc]\r\n" +
                "AS\r\n" +
                "SELECT * FROM [Calc].[SanadKala]";
            ExecuteCommand(s);
            // Empties the staging table, then loads two sets of rows. First comes one summary row
            // per GInvID, GKalaID and year, and per RadyabiNo and SefareshNo when @SefRad is 1. It
            // holds the net of everything dated before @FromDate and is marked with OperKind 132,
            // an empty OperDate and TotalPrice equal to the net price. Example: rows of Varede 10,
            // Sadere 4, VaredePrice 1000, SaderePrice 400 and Varede 5, VaredePrice 500 give
            // Varede 11, VaredePrice 1100. Second comes every row dated @FromDate to @ToDate, with
            // RadyabiNo and SefareshNo blanked when @SefRad is 0. Dates compare as text.
            s = "ALTER PROCEDURE [dbo].[usp_InsertSanadKalaToCalc]\r\n" +
                "(\r\n\t" +
                "@FinancialYear int,\r\n\t" +
                "@FromDate nvarchar(10),\r\n\t" +
                "@ToDate nvarchar(10),\r\n\t" +
                "@SefRad bit\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "BEGIN\r\n\t" +
                "TRUNCATE TABLE [Calc].[SanadKala]\r\n\t" +
                "INSERT INTO [Calc].[SanadKala]\r\n\t\t\t" +
                "([GSanadKalaID], [OperName], [OperDate], [Varede], [Sadere], [VaredeScale], [SadereScale], [UnitPrice], [VaredePrice], [SaderePrice], [OperNo], [RadyabiNo], [SefareshNo], [FinancialYear],\r\n\t\t\t" +
                "[GInvID], [GKalaID], [OperKind], [GOperID], [OtherCost], [AtfNo], [TafzilName], [OperKindCode], [FILO], [GKalaSecUnitID], [SecUnitName], [SecUnitVarede], [SecUnitSadere], [OperKindName],\r\n\t\t\t" +
                "[StockOperKindCode], [OperDesc], [OperNo2], [IsAward], [GGroupID], [Descript], [TotalPrice], [DirectPaymentPrice], [OverHeadPrice], [SumKalaPrice], [SumOtherPrice])\r\n    " +
                "SELECT [GSanadKalaID], [OperName], [OperDate], SUM([Varede]), SUM([Sadere]), SUM([VaredeScale]), SUM([SadereScale]), 0 AS [UnitPrice], SUM([VaredePrice]), SUM([SaderePrice]), [OperNo],\r\n\t\t\t" +
                "[RadyabiNo], [SefareshNo], [FinancialYear], [GInvID], [GKalaID], [OperKind], [GOperID], SUM([OtherCost]), [AtfNo], [TafzilName], 0 AS [OperKindCode], 0 AS [FILO], NULL [GKalaSecUnitID],\r\n\t\t\t" +
                "'' AS [SecUnitName], 0 AS [SecUnitVarede], 0 AS [SecUnitSadere], '' AS [OperKindName], '' AS [StockOperKindCode], '' AS [OperDesc], '' AS [OperNo2], 0 AS [IsAward], [GGroupID], '' AS [Descript],\r\n\t\t\t" +
                "SUM([VaredePrice]) AS [TotalPrice], 0 AS [DirectPaymentPrice], 0 AS [OverHeadPrice], 0 AS [SumKalaPrice], 0 AS [SumOtherPrice]\r\n\t" +
                "FROM (SELECT '00000000-0000-0000-0000-000000000000' AS [GSanadKalaID], '' AS [OperName], '' AS [OperDate], [Varede] - [Sadere] AS [Varede], 0 AS [Sadere], 0 AS [VaredeScale], 0 AS [SadereScale],\r\n\t\t\t\t" +
                "0 AS [UnitPrice], [VaredePrice] - [SaderePrice] AS [VaredePrice], 0 AS [SaderePrice], '' AS [OperNo], CASE @SefRad WHEN CAST(0 AS bit) THEN '' ELSE [RadyabiNo] END AS [RadyabiNo],\r\n\t\t\t\t" +
                "CASE @SefRad WHEN CAST(0 AS bit) THEN '' ELSE [SefareshNo] END AS [SefareshNo], [FinancialYear], [GInvID], [GKalaID], 132 AS [OperKind], NULL AS [GOperID], 0 AS [OtherCost], '' AS [AtfNo],\r\n\t\t\t\t" +
                "'' AS [TafzilName], 0 AS [OperKindCode], 0 AS [FILO], NULL [GKalaSecUnitID], '' [SecUnitName], 0 [SecUnitVarede], 0 [SecUnitSadere], ''AS [OperKindName], 0 AS [StockOperKindCode],\r\n\t\t\t\t" +
                "'' AS [OperDesc], '' AS [OperNo2], 0 AS [IsAward], NULL AS [GGroupID], '' AS [Descript], 0 AS [DirectPaymentPrice], 0 AS [OverHeadPrice], 0 AS [SumKalaPrice], 0 AS [SumOtherPrice]\r\n\t\t  " +
                "FROM [dbo].[View_SanadKala]\r\n\t\t  " +
                "WHERE OperDate < @FromDate AND FinancialYear = @FinancialYear) AS SKK\r\n\t" +
                "GROUP BY [GSanadKalaID], [OperName], [OperDate], [OperNo], [RadyabiNo], [SefareshNo], [FinancialYear], [GInvID], [GKalaID], [OperKind], [GOperID], [AtfNo], [TafzilName], [GGroupID]\r\n\t" +
                "UNION ALL\r\n\t" +
                "SELECT [GSanadKalaID], [OperName], [OperDate], [Varede], [Sadere], [VaredeScale], [SadereScale], [UnitPrice], [VaredePrice], [SaderePrice], [OperNo],\r\n\t\t\t" +
                "CASE @SefRad WHEN CAST(0 AS bit) THEN '' ELSE [RadyabiNo] END AS [RadyabiNo], CASE @SefRad WHEN CAST(0 AS bit) THEN '' ELSE [SefareshNo] END AS [SefareshNo], [FinancialYear],\r\n\t\t\t" +
                "[GInvID], [GKalaID], [OperKind], [GOperID], [OtherCost], [AtfNo], [TafzilName], [OperKindCode], [FILO], [GKalaSecUnitID], [SecUnitName], [SecUnitVarede], [SecUnitSadere], [OperKindName],\r\n\t\t\t" +
                "[StockOperKindCode], [OperDesc], [OperNo2], [IsAward], [GGroupID], [Descript], [TotalPrice], [DirectPaymentPrice], [OverHeadPrice], [SumKalaPrice], [SumOtherPrice]\r\n\t" +
                "FROM [dbo].[View_SanadKala]\r\n\t" +
                "WHERE OperDate BETWEEN @FromDate AND @ToDate AND FinancialYear = @FinancialYear\r\n    " +
                "UPDATE [Calc].[SanadKala] SET Vred = 1, Sder = 0 WHERE Varede > 0\r\n    " +
                "UPDATE [Calc].[SanadKala] SET Vred = 0, Sder = 1 WHERE Sadere > 0\r\n    " +
                "UPDATE [Calc].[SanadKala] SET Vred = 1 WHERE Vred IS NULL\r\n    " +
                "UPDATE [Calc].[SanadKala] SET Sder = 1 WHERE Sder IS NULL\r\n\t" +
                "SELECT COUNT(*) AS RecordCount, (SELECT COUNT(*) FROM (SELECT DISTINCT OperDate FROM [Calc].[SanadKala]) AS PP) - 1 AS RozCount FROM [Calc].[SanadKala] WHERE OperKind <> 132\r\n" +
                "END";
            // The procedure then sets the Vred and Sder flags. A row with Varede above zero gets 1
            // and 0; one with Sadere above zero gets 0 and 1, and the later update wins if both
            // are positive. Any row still unset, such as a summary row netting to zero or
            // negative, gets 1 and 1. It returns RecordCount, the rows other than OperKind 132,
            // and RozCount, the distinct OperDate values minus one. The summary rows share the
            // empty OperDate, so when any exist, two real dates give 3 - 1 = 2.
            ExecuteCommand(s);
            s = "CREATE PROCEDURE [dbo].[usp_UpdateSanadKalaFromTemp]\r\n" +
                "AS\r\n" +
                "BEGIN\r\n\t" +
                "SELECT * FROM dbo.SanadKala\r\n" +
                "END";
            ExecuteCommand(s);
            // Copies the price columns from each staging row onto the dbo.SanadKala row with the
            // same GSanadKalaID. Quantities, dates and other columns are left untouched, and rows
            // with no matching staging row keep their values. It must run after the staging rows
            // carry the prices to be written back.
            s = "ALTER PROCEDURE [dbo].[usp_UpdateSanadKalaFromTemp]\r\n" +
                "AS\r\n" +
                "BEGIN\r\n\t" +
                "UPDATE dbo.SanadKala SET\r\n\t\t" +
                "[UnitPrice] = CSK.[UnitPrice],\r\n\t\t" +
                "[OtherCost] = CSK.[OtherCost],\r\n\t\t" +
                "[TotalPrice] = CSK.[TotalPrice],\r\n\t\t" +
                "[DirectPaymentPrice] = CSK.[DirectPaymentPrice],\r\n\t\t" +
                "[OverHeadPrice] = CSK.[OverHeadPrice],\r\n\t\t" +
                "[SumKalaPrice] = CSK.[SumKalaPrice],\r\n\t\t" +
                "[SumOtherPrice] = CSK.[SumOtherPrice]\r\n\t" +
                "FROM dbo.SanadKala AS Sk INNER JOIN Calc.SanadKala AS CSK ON Sk.GSanadKalaID = CSK.GSanadKalaID\r\n" +
                "END";
            ExecuteCommand(s);
            s = "CREATE PROCEDURE [dbo].[usp_UpdateOperationsFromTemp]\r\n" +
                "AS\r\n" +
                "BEGIN\r\n\t" +
                "SELECT * FROM dbo.SanadKala\r\n" +
                "END";
            ExecuteCommand(s);
            // Writes the staging UnitPrice back to each operation table. Each join matches GOperID
            // to that table's own document id, plus GKalaID, in most tables GInvId, and RadyabiNo
            // and SefareshNo, with ISNULL making NULL and empty text match. When @SefRad was 0 the
            // staging rows carry empty RadyabiNo and SefareshNo, so only lines with those fields
            // empty or NULL match. Receipts change only for OperKindCode 6, or for 99 where the
            // receipt price is still zero; issues change for every code except 2.
            s = "ALTER PROCEDURE [dbo].[usp_UpdateOperationsFromTemp]\r\n" +
                "AS\r\n" +
                "BEGIN\r\n\t" +
                "-- رسید انبارهای برگشت از فروش + رسید انبارهای سایر که مبلغ صفر دارند\r\n\t" +
                "UPDATE tblReceiptStockItem SET UnitPrice = SK.UnitPrice\r\n\t" +
                "FROM tblReceiptStockItem AS RSI INNER JOIN Calc.SanadKala AS SK ON RSI.GReceiptStockID = SK.GOperID AND RSI.GKalaID = SK.GKalaID AND RSI.GInvId = SK.GInvId AND ISNULL(RSI.Descript, '') = ISNULL(SK.Descript, '')\r\n\t" +
                "\tAND ISNULL(RSI.SefareshNo, '') = ISNULL(SK.SefareshNo, '') AND ISNULL(RSI.RadyabiNo, '') = ISNULL(SK.RadyabiNo, '')\r\n\t" +
                "WHERE SK.OperKindCode = 6 OR (SK.OperKindCode = 99 AND RSI.UnitPrice = 0)\r\n\t" +
                "-- حواله های انبار بجز حواله های برگشت از خرید\r\n\t" +
                "UPDATE tblOrderStockItems SET UnitPrice = SK.UnitPrice\r\n\t" +
                "FROM tblOrderStockItems AS OSI INNER JOIN Calc.SanadKala AS SK ON OSI.GOrderStockID = SK.GOperID AND OSI.GKalaID = SK.GKalaID AND OSI.GInvId = SK.GInvId AND ISNULL(OSI.KalaDescript, '') = ISNULL(SK.Descript, '')\r\n\t" +
                "\tAND ISNULL(OSI.SefareshNo, '') = ISNULL(SK.SefareshNo, '') AND ISNULL(OSI.RadyabiNo, '') = ISNULL(SK.RadyabiNo, '')\r\n\t" +
                "WHERE SK.OperKindCode <> 2\r\n\t" +
                "-- انتقال کالا بین انبارها\r\n\t" +
                "UPDATE tblTransferItems SET UnitPrice = SK.UnitPrice\r\n\t" +
                "FROM tblTransferItems AS TI INNER JOIN Calc.SanadKala AS SK ON TI.GTransferID = SK.GOperID AND TI.GKalaID = SK.GKalaID AND ISNULL(TI.TransferItemsDesc, '') = ISNULL(SK.Descript, '')\r\n\t" +
                "\tAND ISNULL(TI.SefareshNo, '') = ISNULL(SK.SefareshNo, '') AND ISNULL(TI.RadyabiNo, '') = ISNULL(SK.RadyabiNo, '')\r\n\t" +
                "-- مونتاژ و برش مواد مصرفی\r\n\t" +
                "UPDATE KalaAssemblyConsum SET UnitPrice = SK.UnitPrice, TotalPrice = SK.TotalPrice\r\n\t" +
                "FROM KalaAssemblyConsum AS KAC INNER JOIN Calc.SanadKala AS SK ON KAC.GKalaAssemblyID = SK.GOperID AND KAC.GKalaID = SK.GKalaID AND KAC.GInvId = SK.GInvId\r\n\t" +
                "\tAND ISNULL(KAC.SefareshNo, '') = ISNULL(SK.SefareshNo, '') AND ISNULL(KAC.RadyabiNo, '') = ISNULL(SK.RadyabiNo, '')\r\n\t" +
                "-- مونتاژ و برش محصول تولید شده\r\n\t" +
                "UPDATE KalaAssemblyProduct SET UnitPrice = SK.UnitPrice, TotalPrice = SK.TotalPrice\r\n\t" +
                "FROM KalaAssemblyProduct AS KAP INNER JOIN Calc.SanadKala AS SK ON KAP.GKalaAssemblyID = SK.GOperID AND KAP.GKalaID = SK.GKalaID AND KAP.GInvId = SK.GInvId\r\n\t" +
                "\tAND ISNULL(KAP.SefareshNo, '') = ISNULL(SK.SefareshNo, '') AND ISNULL(KAP.RadyabiNo, '') = ISNULL(SK.RadyabiNo, '')\r\n\t" +
                "-- بسته بندی و پک مواد مصرفی\r\n\t" +
                "UPDATE MontajConsum SET UnitPrice = SK.UnitPrice, TotalPrice = SK.TotalPrice\r\n\t" +
                "FROM MontajConsum AS KAC INNER JOIN Calc.SanadKala AS SK ON KAC.GMontajID = SK.GOperID AND KAC.GKalaID = SK.GKalaID AND KAC.GInvId = SK.GInvId\r\n\t" +
                "\tAND ISNULL(KAC.SefareshNo, '') = ISNULL(SK.SefareshNo, '') AND ISNULL(KAC.RadyabiNo, '') = ISNULL(SK.RadyabiNo, '')\r\n\t" +
                "-- بسته بندی و پک محصول تولید شده\r\n\t" +
                "UPDATE MontajProduct SET UnitPrice = SK.UnitPrice, TotalPrice = SK.TotalPrice\r\n\t" +
                "FROM MontajProduct AS KAP INNER JOIN Calc.SanadKala AS SK ON KAP.GMontajID = SK.GOperID AND KAP.GKalaID = SK.GKalaID AND KAP.GInvId = SK.GInvId\r\n\t" +
                "\tAND ISNULL(KAP.SefareshNo, '') = ISNULL(SK.SefareshNo, '') AND ISNULL(KAP.RadyabiNo, '') = ISNULL(SK.RadyabiNo, '')\r\n\t" +
                "-- مواد مصرفی تولید و صنعتی\r\n\t" +
                "UPDATE ProductionIngredients SET UnitPrice = SK.UnitPrice\r\n\t" +
                "FROM ProductionIngredients AS PIG INNER JOIN Calc.SanadKala AS SK ON PIG.GProductionId = SK.GOperID AND PIG.GKalaId = SK.GKalaID AND PIG.GInvID = SK.GInvId\r\n\t" +
                "\tAND ISNULL(PIG.SefareshNo, '') = ISNULL(SK.SefareshNo, '') AND ISNULL(PIG.RadyabiNo, '') = ISNULL(SK.RadyabiNo, '')\r\n\t" +
                "-- تکمیل محصول\r\n\t" +
                "UPDATE PinpProduct SET UnitPrice = SK.UnitPrice\r\n\t" +
                "FROM PinpProduct AS PP INNER JOIN Calc.SanadKala AS SK ON PP.GPinpProductID = SK.GOperID AND PP.GPinpKalaID = SK.GKalaID AND PP.GInvID = SK.GInvId\r\n\t" +
                "\tAND ISNULL(PP.SefareshNo, '') = ISNULL(SK.SefareshNo, '') AND ISNULL(PP.RadyabiNo, '') = ISNULL(SK.RadyabiNo, '')\r\n\t" +
                "WHERE OperKind = 151 AND OperKindCode = 1\r\n\t" +
                "-- مواد مصرفی تکمیل محصول\r\n\t" +
                "UPDATE PinpProductIng SET UnitPrice = SK.UnitPrice\r\n\t" +
                "FROM PinpProductIng AS PPI INNER JOIN Calc.SanadKala AS SK ON PPI.GPinpProductID = SK.GOperID AND PPI.GKalaId = SK.GKalaID AND PPI.GInvID = SK.GInvId\r\n\t" +
                "WHERE OperKind = 151 AND OperKindCode = 2\r\n" +
                "END";
            // Transfers match without a GInvId condition, and the assembly and packing tables also
            // take TotalPrice. PinpProduct lines take rows with OperKind 151 and OperKindCode 1;
            // PinpProductIng lines take code 2 rows, with no RadyabiNo or SefareshNo check. If one
            // staging row matches several lines, each gets the same price. If several staging rows
            // match one line, UPDATE ... FROM applies just one of them, with no set choice.
            ExecuteCommand(s);
        }
        #endregion

        #region ReTouching
        /// <summary>
        /// Creates the ReTouching table and its insert procedure. Unlike Calc_SanadKala it uses a
        /// plain CREATE PROCEDURE, so when the procedure already exists its body is not replaced.
        /// </summary>
        private void ReTouching()
        {
            #region Tables
            string s = "CREATE TABLE [dbo].[ReTouching](\r\n\t" +
                "[mId] [bigint] IDENTITY(1,1) NOT NULL,\r\n\t" +
                "[mCode] [char](4) NOT NULL,\r\n\t" +
                "[gCode] [varchar](10) NOT NULL,\r\n\t" +
                "[GuCode] [uniqueidentifier] NOT NULL,\r\n\t" +
                "[GuDate] [datetime] NOT NULL,\r\n\t" +
                "[mName] [nvarchar](100) NOT NULL,\r\n\t" +
                "[luName] [nvarchar](100) NOT NULL,\r\n" +
                " CONSTRAINT [PK_ReTouching] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n\t[mId] ASC\r\n)" +
                "WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            ExecuteCommand(s);
            // GuDate is filled by this default, because usp_ReTouchingInsert supplies neither it
            // nor the identity mId. Each row is stamped with the server's local time at insert.
            s = "ALTER TABLE [dbo].[ReTouching] ADD  CONSTRAINT [DF_ReTouching_GuDate]  DEFAULT (getdate()) FOR [GuDate]";
            ExecuteCommand(s);
            #endregion

            #region Procedures
            // Takes only the five caller values. mCode is char(4), so shorter values are padded
            // with spaces when stored, and values longer than a parameter's declared size are
            // truncated when bound to it.
            s = "CREATE PROCEDURE [dbo].[usp_ReTouchingInsert]\r\n" +
                "(\r\n\t" +
                "@mCode char(4),\r\n\t" +
                "@gCode varchar(10),\r\n\t" +
                "@GuCode uniqueidentifier,\r\n\t" +
                "@mName nvarchar(100),\r\n\t" +
                "@luName nvarchar(100)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "INSERT INTO [dbo].[ReTouching]\r\n" +
                "(\r\n\t" +
                "[mCode],\r\n\t" +
                "[gCode],\r\n\t" +
                "[GuCode],\r\n\t" +
                "[mName],\r\n\t" +
                "[luName]\r\n" +
                ") VALUES (\r\n\t" +
                "@mCode,\r\n\t" +
                "@gCode,\r\n\t" +
                "@GuCode,\r\n\t" +
                "@mName,\r\n\t" +
                "@luName\r\n)";
            ExecuteCommand(s);
            #endregion
        }
        #endregion

        #region Execute
        /// <summary>
        /// Runs one statement with the default SqlCommand timeout of 30 seconds. The connection is
        /// opened only if needed and always closed in finally, so each call stands alone. Any
        /// exception, including a SQL error such as an object that already exists, is caught and
        /// becomes a false result with no detail.
        /// </summary>
        private bool ExecuteCommand(string Command)
        {
            bool Result = true;
            try
            {
                SqlCommand Cmd = new SqlCommand(Command, this.SqlCon);
                if (this.SqlCon.State != ConnectionState.Open) this.SqlCon.Open();
                Cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                Result = false;
            }
            finally
            {
                if (this.SqlCon.State != ConnectionState.Closed) this.SqlCon.Close();
            }
            return Result;
        }

        /// <summary>
        /// Same as ExecuteCommand, except CommandTimeout is set to int.MaxValue seconds, so a
        /// statement sent through it is in practice never cut off by the client however long it
        /// runs.
        /// </summary>
        private bool ExecuteCommandLong(string Command)
        {
            bool Result = true;
            try
            {
                SqlCommand Cmd = new SqlCommand(Command, this.SqlCon);
                if (this.SqlCon.State != ConnectionState.Open) this.SqlCon.Open();
                Cmd.CommandTimeout = int.MaxValue;
                Cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                Result = false;
            }
            finally
            {
                if (this.SqlCon.State != ConnectionState.Closed) this.SqlCon.Close();
            }
            return Result;
        }
        #endregion
    }
}
