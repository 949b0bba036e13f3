/*
 * Supports importing stock receipts from a spreadsheet on SQL Server. One method recreates two
 * empty staging tables: ReceiptStockExcel holds receipt headers and items, and
 * ReceiptStockExcelOtherCost holds extra costs. The other method redefines usp_ReceiptStockExcel,
 * which copies staged rows into tblReceiptStock, tblReceiptStockItem, OtherCostStock and
 * TakmilDetail. Both methods only send SQL text through ExecuteCommand, and neither runs the
 * procedure. The tables and the procedure share column names and the GReceiptStockID column, which
 * the procedure writes back so that a later run updates those receipts instead of inserting them
 * again.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Redefines usp_ReceiptStockExcel, which turns staged spreadsheet rows into receipts for
        /// one financial year and one creating user. ALTER raises an error if the procedure does
        /// not exist yet.
        /// </summary>
        private void usp_ReceiptStockExcel()
        {
            // The body first inserts one header for each distinct set of header values among
            // staged rows whose GReceiptStockID names no existing receipt. ISNULL is needed
            // because a NULL compared with NOT IN against a non-empty list is unknown, not true.
            // Rows whose کد انبار or کد مشتری match nothing are dropped, while unmatched account
            // or level codes only leave those ids NULL. Example: three item rows of one receipt
            // with equal header columns give one header, but if one row's شرح differs, two headers
            // result. The insert sets no GReceiptStockID, so the next UPDATE links staged rows by
            // number and date within this year and user.
            var s = @"ALTER PROCEDURE [dbo].[usp_ReceiptStockExcel]
(
	@FinancialYear int,
	@GuCode uniqueidentifier
)
AS
BEGIN
	INSERT INTO [tblReceiptStock] ([ReceiptStockNo], [ReceiptStockDate], [ReceiptStockDesc], [RegDate], [FinancialYear], [CreatedDate], [FinalStatusCode],
		[AtfNo], [ReciveKindCode], [GInvID], [GCustID], [GCreatedBy], [GMoinId], [GTafzil5Id], [GTafzil6Id], [ReceiptStockDesc1], [ReceiptStockDesc2],
		[ReceiptStockDesc3], [ReceiptStockDesc4], [ReceiptStockDesc5], [TahvilGirande], [TahvilDahande], [ReceiptStockTime], [GCurrencyTypeID], [CurrencyRate],
		[MashmolKindCode], [LastUpdatedDate], [OkDate])
	SELECT DISTINCT dbo.ReceiptStockExcel.شماره, dbo.ReceiptStockExcel.تاریخ, dbo.ReceiptStockExcel.شرح,
			dbo.ReceiptStockExcel.تاریخ AS RegDate, @FinancialYear AS FinancialYear, dbo.ReceiptStockExcel.تاریخ AS CreatedDate, 1 AS FinalStatusCode,
			dbo.ReceiptStockExcel.عطف, dbo.ReceiptStockExcel.[کد نوع رسید انبار], dbo.tblInv.GInvID, dbo.tblSubDetailGroup.GSubDetailID AS GCustID, @GuCode AS GCreatedBy,
			dbo.tblCoding.GAccID AS GMoinID, tblSubDetailGroup_1.GSubDetailID AS GTafzil5ID, tblSubDetailGroup_2.GSubDetailID AS GTafzil6ID,
			dbo.ReceiptStockExcel.[شرح 1], dbo.ReceiptStockExcel.[شرح 2], dbo.ReceiptStockExcel.[شرح 3], dbo.ReceiptStockExcel.[شرح 4], dbo.ReceiptStockExcel.[شرح 5],
			dbo.ReceiptStockExcel.[تحویل گیرنده], dbo.ReceiptStockExcel.[تحویل دهنده], dbo.ReceiptStockExcel.ساعت, dbo.ReceiptStockExcel.GCurrencyTypeID,
			dbo.ReceiptStockExcel.[نرخ ارز], dbo.ReceiptStockExcel.[کد مشمول مالیات], '' AS [LastUpdatedDate], '' AS [OkDate]
	FROM  dbo.ReceiptStockExcel INNER JOIN
			dbo.tblInv ON dbo.ReceiptStockExcel.[کد انبار] = dbo.tblInv.InvCode INNER JOIN
			dbo.tblSubDetailGroup ON dbo.ReceiptStockExcel.[کد مشتری] = dbo.tblSubDetailGroup.SubDetailCode LEFT OUTER JOIN
			dbo.tblCoding ON dbo.ReceiptStockExcel.[کد معین طرف حساب] = dbo.tblCoding.AccCode LEFT OUTER JOIN
			dbo.tblSubDetailGroup AS tblSubDetailGroup_2 ON dbo.ReceiptStockExcel.[کد سطح ششم] = tblSubDetailGroup_2.SubDetailCode LEFT OUTER JOIN
			dbo.tblSubDetailGroup AS tblSubDetailGroup_1 ON dbo.ReceiptStockExcel.[کد سطح پنجم] = tblSubDetailGroup_1.SubDetailCode
	WHERE ISNULL(GReceiptStockID, '00000000-0000-0000-0000-000000000000') NOT IN (SELECT GReceiptStockID FROM tblReceiptStock)
	UPDATE dbo.ReceiptStockExcel SET GReceiptStockID = dbo.tblReceiptStock.GReceiptStockID
	FROM   dbo.ReceiptStockExcel INNER JOIN
		   dbo.tblReceiptStock ON dbo.ReceiptStockExcel.شماره = dbo.tblReceiptStock.ReceiptStockNo AND
		   dbo.ReceiptStockExcel.تاریخ = dbo.tblReceiptStock.ReceiptStockDate
	WHERE  dbo.tblReceiptStock.FinancialYear = @FinancialYear AND dbo.tblReceiptStock.GCreatedBy = @GuCode
	UPDATE dbo.tblReceiptStock SET
			ReceiptStockDate = RE.تاریخ, ReceiptStockDesc = RE.شرح, RegDate = RE.RegDate, CreatedDate = RE.CreatedDate, FinalStatusCode = RE.FinalStatusCode, AtfNo = RE.عطف,
			ReciveKindCode = RE.[کد نوع رسید انبار], GInvID = RE.GInvID, GCustID = RE.GCustID, GMoinId = RE.GMoinID, GTafzil5Id = RE.GTafzil5ID, GTafzil6Id = RE.GTafzil6ID,
			ReceiptStockDesc1 = RE.[شرح 1], ReceiptStockDesc2 = RE.[شرح 2], ReceiptStockDesc3 = RE.[شرح 3], ReceiptStockDesc4 = RE.[شرح 4], ReceiptStockDesc5 = RE.[شرح 5],
			TahvilGirande = RE.[تحویل گیرنده], TahvilDahande = RE.[تحویل دهنده], ReceiptStockTime = RE.ساعت, MashmolKindCode = RE.[کد مشمول مالیات],
			GCurrencyTypeID = RE.GCurrencyTypeID, CurrencyRate = RE.[نرخ ارز]
	FROM  (SELECT DISTINCT dbo.ReceiptStockExcel.GReceiptStockID, dbo.ReceiptStockExcel.شماره, dbo.ReceiptStockExcel.تاریخ, dbo.ReceiptStockExcel.شرح,
				dbo.ReceiptStockExcel.تاریخ AS RegDate, @FinancialYear AS FinancialYear, dbo.ReceiptStockExcel.تاریخ AS CreatedDate, 1 AS FinalStatusCode,
				dbo.ReceiptStockExcel.عطف, dbo.ReceiptStockExcel.[کد نوع رسید انبار], dbo.tblInv.GInvID, dbo.tblSubDetailGroup.GSubDetailID AS GCustID,
				@GuCode AS GCreatedBy, dbo.tblCoding.GAccID AS GMoinID, tblSubDetailGroup_1.GSubDetailID AS GTafzil5ID,
				tblSubDetailGroup_2.GSubDetailID AS GTafzil6ID, dbo.ReceiptStockExcel.[شرح 1], dbo.ReceiptStockExcel.[شرح 2], dbo.ReceiptStockExcel.[شرح 3],
				dbo.ReceiptStockExcel.[شرح 4], dbo.ReceiptStockExcel.[شرح 5], dbo.ReceiptStockExcel.[تحویل گیرنده], dbo.ReceiptStockExcel.[تحویل دهنده],
				dbo.ReceiptStockExcel.ساعت, dbo.ReceiptStockExcel.GCurrencyTypeID, dbo.ReceiptStockExcel.[نرخ ارز], dbo.ReceiptStockExcel.[کد مشمول مالیات]
			FROM  dbo.ReceiptStockExcel INNER JOIN
				dbo.tblInv ON dbo.ReceiptStockExcel.[کد انبار] = dbo.tblInv.InvCode INNER JOIN
				dbo.tblSubDetailGroup ON dbo.ReceiptStockExcel.[کد مشتری] = dbo.tblSubDetailGroup.SubDetailCode LEFT OUTER JOIN
				dbo.tblCoding ON dbo.ReceiptStockExcel.[کد معین طرف حساب] = dbo.tblCoding.AccCode LEFT OUTER JOIN
				dbo.tblSubDetailGroup AS tblSubDetailGroup_2 ON dbo.ReceiptStockExcel.[کد سطح ششم] = tblSubDetailGroup_2.SubDetailCode LEFT OUTER JOIN
				dbo.tblSubDetailGroup AS tblSubDetailGroup_1 ON dbo.ReceiptStockExcel.[کد سطح پنجم] = tblSubDetailGroup_1.SubDetailCode) AS RE INNER JOIN
			    dbo.tblReceiptStock ON RE.GReceiptStockID = dbo.tblReceiptStock.GReceiptStockID
	DELETE FROM tblReceiptStockItem WHERE GReceiptStockID IN (SELECT GReceiptStockID FROM dbo.ReceiptStockExcel)
	DELETE FROM TakmilDetail WHERE GOperID IN (SELECT GReceiptStockID FROM dbo.ReceiptStockExcel)
	DELETE FROM OtherCostStock WHERE GRecieptStockId IN (SELECT GReceiptStockID FROM dbo.ReceiptStockExcel)
	INSERT INTO [tblReceiptStockItem] ([GInvId], [QualityCode], [Quantityv1], [UnitPrice], [RadyabiNo], [SefareshNo], [GReceiptStockID],
		[GKalaID], [GKalaSecUnitID], [VATPrice], VatOption, [Descript], [DiscountPercent], [DiscountPrice], [CurrencyPrice])
	SELECT  dbo.tblInv.GInvID, dbo.ReceiptStockExcel.[کیفیت محصول], dbo.ReceiptStockExcel.مقدار, dbo.ReceiptStockExcel.[مبلغ واحد], dbo.ReceiptStockExcel.[شماره ردیابی],
			dbo.ReceiptStockExcel.[شماره سفارش], dbo.ReceiptStockExcel.GReceiptStockID, dbo.View_KalaService.GKalaID, dbo.ReceiptStockExcel.GKalaSecunitID,
			dbo.ReceiptStockExcel.[مبلغ VAT], dbo.ReceiptStockExcel.VatOption, dbo.ReceiptStockExcel.[شرح کالا], dbo.ReceiptStockExcel.[درصد تخفیف], dbo.ReceiptStockExcel.[مبلغ تخفیف], dbo.ReceiptStockExcel.[مبلغ ارز]
	FROM   dbo.ReceiptStockExcel INNER JOIN dbo.View_KalaService ON dbo.ReceiptStockExcel.[کد کالا] = dbo.View_KalaService.KalaNo INNER JOIN
		dbo.tblInv ON dbo.ReceiptStockExcel.[کد انبار کالا] = dbo.tblInv.InvCode
	INSERT INTO [OtherCostStock] ([Description],[Price],[OtherCostTypeCode],[GRecieptStockId],[GMoinId],[GTafzilId],[GTafzil5Id],[GTafzil6Id],[PardakhtTypeCode],[CurrencyPrice],[CurrencyRate],[VATPrice],[GOtherCostStockTypeID])
	SELECT DISTINCT dbo.ReceiptStockExcelOtherCost.توضیحات, dbo.ReceiptStockExcelOtherCost.مبلغ, 1 AS [کد نوع هزینه],
			dbo.ReceiptStockExcel.GReceiptStockID, dbo.tblCoding.GAccID, dbo.tblSubDetailGroup.GSubDetailID AS GTafzilId, tblSubDetailGroup_1.GSubDetailID AS GTafzil5Id,
			tblSubDetailGroup_2.GSubDetailID AS GTafzil6Id, dbo.ReceiptStockExcelOtherCost.[کد نوع پرداخت], 0, 0, ISNULL(dbo.ReceiptStockExcelOtherCost.[ارزش افزوده], 0), OtherCostStockType.GOtherCostStockTypeID
	FROM  dbo.tblSubDetailGroup AS tblSubDetailGroup_1 RIGHT OUTER JOIN
			dbo.ReceiptStockExcel INNER JOIN
			dbo.ReceiptStockExcelOtherCost ON dbo.ReceiptStockExcel.شماره = dbo.ReceiptStockExcelOtherCost.[شماره رسید] INNER JOIN
			dbo.OtherCostStockType ON dbo.ReceiptStockExcelOtherCost.[کد نوع هزینه] = dbo.OtherCostStockType.OtherCostStockTypeCode INNER JOIN
			dbo.tblCoding ON dbo.ReceiptStockExcelOtherCost.[کد معین] = dbo.tblCoding.AccCode ON
			tblSubDetailGroup_1.SubDetailCode = dbo.ReceiptStockExcelOtherCost.[کد سطح 5] LEFT OUTER JOIN
			dbo.tblSubDetailGroup AS tblSubDetailGroup_2 ON dbo.ReceiptStockExcelOtherCost.[کد سطح 6] = tblSubDetailGroup_2.SubDetailCode LEFT OUTER JOIN
			dbo.tblSubDetailGroup ON dbo.ReceiptStockExcelOtherCost.[کد تفصیل] = dbo.tblSubDetailGroup.SubDetailCode
	INSERT INTO [TakmilDetail] ([OperKindCode], [MasterDetailKind], [GOperID], [C0001], [C0002], [C0003], [C0004], [C0005], [C0006], [C0007], [C0008], [C0009],
		[C0010], [C0011], [C0012], [C0013], [C0014], [C0015], [C0016], [C0017], [C0018], [C0019], [C0020], [C0021], [C0022], [C0023], [C0024], [C0025], [C0026])
	SELECT  TA.OperKindCode, 1 AS MasterDetailKind, RE.GReceiptStockID, TA.C0001, TA.C0002, TA.C0003, TA.C0004, TA.C0005, TA.C0006, TA.C0007, TA.C0008, TA.C0009, TA.C0010,
			TA.C0011, TA.C0012, TA.C0013, TA.C0014, TA.C0015, TA.C0016, TA.C0017, TA.C0018, TA.C0019, TA.C0020, TA.C0021, TA.C0022, TA.C0023, TA.C0024, TA.C0025, TA.C0026
	FROM  (SELECT DISTINCT شماره, GReceiptStockID FROM dbo.ReceiptStockExcel) AS RE INNER JOIN dbo.ReceiptStockExcelTakmil AS TA ON RE.شماره = TA.[شماره فاکتور]
END";
            // Once executed, the body next rewrites each linked header from the staged values and
            // leaves number, year and creator as stored. It then deletes the items, TakmilDetail
            // rows and extra costs of every linked receipt and rebuilds them, so a rerun replaces
            // them instead of doubling them. Each staged row becomes one item, and it is skipped
            // if کد کالا or کد انبار کالا matches nothing. Cost rows join on receipt number alone
            // and repeat once per item row, so DISTINCT writes a cost on a three-item receipt
            // once. Two identical cost lines for one receipt also become one.
            ExecuteCommand(s);
        }
        /// <summary>
        /// Drops and recreates both staging tables empty, discarding any staged rows and their
        /// GReceiptStockID links. usp_ReceiptStockExcel uses these column names verbatim, so a
        /// rename here must be made there too.
        /// </summary>
        private void ReceiptStockExcel()
        {
            // DROP TABLE has no existence check, so an error is raised if either table is absent.
            var sql = "DROP TABLE [dbo].[ReceiptStockExcel]\r\n" +
                "DROP TABLE [dbo].[ReceiptStockExcelOtherCost]";
            // Both drops run as one command ahead of the creates, so the tables are rebuilt from
            // the definitions below and keep no older column layout or leftover rows. Because this
            // clears every GReceiptStockID link, rows loaded afterwards reach the procedure
            // unlinked. The procedure then inserts a new header for each of them, even when an
            // earlier run already imported a receipt with the same number and date.
            ExecuteCommand(sql);
            // Every sheet value is stored as nvarchar, so dates, quantities and amounts reach the
            // procedure as text, and تاریخ is compared as text with ReceiptStockDate. The key is
            // only the identity column, so one receipt spans one row per item, all sharing شماره.
            // GReceiptStockID stays NULL until the procedure links the row. Besides
            // GReceiptStockID, the procedure reads only GCurrencyTypeID and GKalaSecunitID among
            // the id columns; it resolves the other ids itself from the code columns.
            sql = "CREATE TABLE [dbo].[ReceiptStockExcel](\r\n" +
                    "\t[ReceiptStockExcelID] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                    "\t[GReceiptStockID] [uniqueidentifier] NULL,\r\n" +
                    "\t[شماره] [nvarchar](10) NULL,\r\n" +
                    "\t[عطف] [nvarchar](10) NULL,\r\n" +
                    "\t[تاریخ] [nvarchar](10) NULL,\r\n" +
                    "\t[شرح] [nvarchar](150) NULL,\r\n" +
                    "\t[ساعت] [nvarchar](5) NULL,\r\n" +
                    "\t[GCustID] [uniqueidentifier] NULL,\r\n" +
                    "\t[کد مشتری] [nvarchar](150) NULL,\r\n" +
                    "\t[نام مشتری] [nvarchar](250) NULL,\r\n" +
                    "\t[GMoinID] [uniqueidentifier] NULL,\r\n" +
                    "\t[کد معین طرف حساب] [nvarchar](50) NULL,\r\n" +
                    "\t[عنوان معین] [nvarchar](150) NULL,\r\n" +
                    "\t[GTafzil5ID] [uniqueidentifier] NULL,\r\n" +
                    "\t[کد سطح پنجم] [nvarchar](50) NULL,\r\n" +
                    "\t[عنوان سطح پنجم] [nvarchar](150) NULL,\r\n" +
                    "\t[GTafzil6ID] [uniqueidentifier] NULL,\r\n" +
                    "\t[کد سطح ششم] [nvarchar](50) NULL,\r\n" +
                    "\t[عنوان سطح ششم] [nvarchar](150) NULL,\r\n" +
                    "\t[GInvID] [uniqueidentifier] NULL,\r\n" +
                    "\t[کد انبار] [nvarchar](10) NULL,\r\n" +
                    "\t[نام انبار] [nvarchar](100) NULL,\r\n" +
                    "\t[کد نوع رسید انبار] [nvarchar](10) NULL,\r\n" +
                    "\t[عنوان نوع رسید] [nvarchar](50) NULL,\r\n" +
                    "\t[شرح 1] [nvarchar](250) NULL,\r\n" +
                    "\t[شرح 2] [nvarchar](250) NULL,\r\n" +
                    "\t[شرح 3] [nvarchar](250) NULL,\r\n" +
                    "\t[شرح 4] [nvarchar](250) NULL,\r\n" +
                    "\t[شرح 5] [nvarchar](250) NULL,\r\n" +
                    "\t[تحویل گیرنده] [nvarchar](150) NULL,\r\n" +
                    "\t[تحویل دهنده] [nvarchar](150) NULL,\r\n" +
                    "\t[GCurrencyTypeID] [uniqueidentifier] NULL,\r\n" +
                    "\t[نوع ارز] [nvarchar](50) NULL,\r\n" +
                    "\t[نرخ ارز] [nvarchar](50) NULL,\r\n" +
                    "\t[کد مشمول مالیات] [nvarchar](50) NULL,\r\n" +
                    "\t[GInvIdDetail] [uniqueidentifier] NULL,\r\n" +
                    "\t[کد انبار کالا] [nvarchar](10) NULL,\r\n" +
                    "\t[نام انبار کالا] [nvarchar](100) NULL,\r\n" +
                    "\t[GKalaID] [uniqueidentifier] NULL,\r\n" +
                    "\t[کد کالا] [nvarchar](50) NULL,\r\n" +
                    "\t[نام کالا] [nvarchar](150) NULL,\r\n" +
                    "\t[واحد شمارش] [nvarchar](50) NULL,\r\n" +
                    "\t[مقدار] [nvarchar](50) NULL,\r\n" +
                    "\t[مبلغ واحد] [nvarchar](50) NULL,\r\n" +
                    "\t[شماره ردیابی] [nvarchar](50) NULL,\r\n" +
                    "\t[شماره سفارش] [nvarchar](50) NULL,\r\n" +
                    "\t[مبلغ ارز] [nvarchar](50) NULL,\r\n" +
                    "\t[کیفیت محصول] [nvarchar](50) NULL,\r\n" +
                    "\t[درصد تخفیف] [nvarchar](50) NULL,\r\n" +
                    "\t[مبلغ تخفیف] [nvarchar](50) NULL,\r\n" +
                    "\t[GKalaSecunitID] [uniqueidentifier] NULL,\r\n" +
                    "\t[واحد دوم] [nvarchar](50) NULL,\r\n" +
                    "\t[درصد اضافات] [nvarchar](50) NULL,\r\n" +
                    "\t[مبلغ اضافات] [nvarchar](50) NULL,\r\n" +
                    "\t[VatOption] [nvarchar](1) NULL,\r\n" +
                    "\t[مبلغ VAT] [nvarchar](50) NULL,\r\n" +
                    "\t[شرح کالا] [nvarchar](150) NULL,\r\n" +
                    " CONSTRAINT [PK_ReceiptStockExcel] PRIMARY KEY CLUSTERED\r\n" +
                    "(\r\n" +
                    "\t[ReceiptStockExcelID] ASC\r\n" +
                    ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                    ") ON [PRIMARY]";
            // Column lengths cap what a loaded sheet can hold: شماره, عطف, تاریخ and کد انبار take
            // 10 characters, ساعت takes 5 and VatOption takes 1. Because numbers and dates are
            // text, the procedure matches them character for character. For example, 105 and 0105
            // count as different receipts, and two differently written forms of one date do not
            // link to the same header. Quantities and amounts also stay text here until the
            // procedure copies them into the receipt tables.
            ExecuteCommand(sql);
            // Extra-cost rows carry no receipt id. The procedure attaches them by matching شماره
            // رسید to شماره in ReceiptStockExcel, so both must hold the same text.
            sql = "CREATE TABLE [dbo].[ReceiptStockExcelOtherCost](\r\n" +
                "\t[ReceiptStockExcelOtherCostID] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                "\t[شماره رسید] [nvarchar](10) NULL,\r\n" +
                "\t[GMoinId] [uniqueidentifier] NULL,\r\n" +
                "\t[کد معین] [nvarchar](50) NULL,\r\n" +
                "\t[نام حساب] [nvarchar](150) NULL,\r\n" +
                "\t[GTafzilId] [uniqueidentifier] NULL,\r\n" +
                "\t[کد تفصیل] [nvarchar](50) NULL,\r\n" +
                "\t[عنوان تفصیل] [nvarchar](150) NULL,\r\n" +
                "\t[GTafzil5Id] [uniqueidentifier] NULL,\r\n" +
                "\t[کد سطح 5] [nvarchar](50) NULL,\r\n" +
                "\t[GTafzil6Id] [uniqueidentifier] NULL,\r\n" +
                "\t[کد سطح 6] [nvarchar](50) NULL,\r\n" +
                "\t[توضیحات] [nvarchar](500) NULL,\r\n" +
                "\t[مبلغ] [nvarchar](50) NULL,\r\n" +
                "\t[کد نوع پرداخت] [nvarchar](10) NULL,\r\n" +
                "\t[کد نوع هزینه] [nvarchar](50) NULL,\r\n" +
                "\t[عنوان نوع هزینه] [nvarchar](50) NULL,\r\n" +
                "\t[ارزش افزوده] [nvarchar](50) NULL,\r\n" +
                " CONSTRAINT [PK_ReceiptStockExcelOtherCost] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "\t[ReceiptStockExcelOtherCostID] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            // شماره رسید has the same nvarchar(10) length as شماره, so any number that fits one
            // fits the other. The procedure skips a cost row if its number matches no staged
            // receipt, or if its کد معین or کد نوع هزینه matches nothing. Unmatched detail,
            // level-five or level-six codes only leave those ids NULL. On copying, the procedure
            // writes 1 as OtherCostTypeCode and zero for currency price and rate. It writes zero
            // VAT when ارزش افزوده is NULL, and it takes GOtherCostStockTypeID from the matched
            // cost type.
            ExecuteCommand(sql);
        }
    }
}
