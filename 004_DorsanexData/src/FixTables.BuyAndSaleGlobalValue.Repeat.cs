/*
 * Extends the tblGlobalValue settings table through a fixed sequence of DDL and UPDATE statements,
 * each sent through ExecuteCommand, which is defined elsewhere in the partial FixTables class.
 * Most steps add columns. Those declared NOT NULL with a named default constraint fill existing
 * rows with that default, while nullable ones leave existing rows at NULL. CheckCheque and
 * CheckNasie change from bit to int in three ordered steps: drop their defaults, change the type,
 * then restore the defaults. Only two steps check ExecuteCommand's result, running a follow-up
 * UPDATE solely when the preceding ADD reports success; every other result is ignored, so later
 * steps run whatever earlier ones returned.
 */
using System;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        // ------------------------------------------------ 
        // Add Globalvalue Sell And Buy Fields 
        // ------------------------------------------------ 
        private void BuyAndSaleGlobalValue()
        {
            // خرید و فروش و گزارش مبالغ فاکتور
            string sql = "ALTER TABLE dbo.tblGlobalValue ADD SearchKala bit NOT NULL CONSTRAINT DF_tblGlobalValue_SearchKala DEFAULT 0";
            // Because the column is NOT NULL with DEFAULT 0, SQL Server stores 0 in every existing
            // row as the column is added, so no UPDATE follows.
            ExecuteCommand(sql);

            // Alter Type Of Recieve Cheque Fields From Bit To Int 
            sql = "ALTER TABLE tblGlobalValue DROP CONSTRAINT [DF_tblGlobalValue_CheckCheque]\r\n" +
                  "ALTER TABLE tblGlobalValue DROP CONSTRAINT [DF_tblGlobalValue_CheckNasie]";
            // SQL Server will not change the type of a column while a default constraint is bound
            // to it, so both defaults are dropped by name here, before the ALTER COLUMN batch
            // below.
            ExecuteCommand(sql);
            sql = "ALTER TABLE tblGlobalValue ALTER COLUMN CheckCheque int NOT NULL\r\n" +
                  "ALTER TABLE tblGlobalValue ALTER COLUMN CheckNasie int NOT NULL";
            // Existing bit values convert to int unchanged, so 0 stays 0 and 1 stays 1; NOT NULL
            // is stated again so the columns keep rejecting NULL after the change.
            ExecuteCommand(sql);
            sql = "ALTER TABLE dbo.tblGlobalValue ADD CONSTRAINT DF_tblGlobalValue_CheckCheque DEFAULT 0 FOR CheckCheque\r\n" +
                  "ALTER TABLE dbo.tblGlobalValue ADD CONSTRAINT DF_tblGlobalValue_CheckNasie DEFAULT 0 FOR CheckNasie";
            // Recreates the two defaults under their former names, so inserts that omit
            // CheckCheque or CheckNasie still get 0 after the type change.
            ExecuteCommand(sql);
            sql = "ALTER TABLE tblGlobalValue ADD CheckPreCheque int NULL\r\n" +
                  "ALTER TABLE tblGlobalValue ADD CheckPreNasie int NULL";
            // The new columns are nullable and have no default, so existing rows hold NULL until
            // the copy below, which runs only when ExecuteCommand returns true for this ADD.
            if (ExecuteCommand(sql))
            {
                // There is no WHERE clause, so every row is copied; a row with CheckCheque 2 and
                // CheckNasie 0 ends with CheckPreCheque 2 and CheckPreNasie 0.
                sql = "UPDATE tblGlobalValue SET CheckPreCheque = CheckCheque, CheckPreNasie = CheckNasie";
                ExecuteCommand(sql);
            }

            // كالاهاي در راه حسابداري
            sql = "ALTER TABLE dbo.tblGlobalValue ADD GKalaInWayAccID uniqueidentifier NULL";
            ExecuteCommand(sql);

            // ثبت برگشت ما به ازاي خرید نسیه بر اساس شعبه
            sql = "ALTER TABLE dbo.tblGlobalValue ADD SaveBranchCredit bit NULL";
            // This is a nullable bit with no default, so existing rows hold NULL rather than 0 or
            // 1.
            ExecuteCommand(sql);

            // بروز رساني فروش سريع
            // ثبت تخفیف، قبض انبار، مالیات و عوارض به ازاي فروش سریع کالا صادرخواهد شد
            sql = "ALTER TABLE dbo.tblGlobalValue ADD\r\n" +
                  "	SaleQuick bit NULL,\r\n" +
                  "	GSaleDiscountID uniqueidentifier NULL,\r\n" +
                  "	GSaleTaxID uniqueidentifier NULL,\r\n" +
                  "	GSaleAvarezID uniqueidentifier NULL";
            // All four columns come from one ALTER statement, so if any of them already exists SQL
            // Server rejects the whole statement and none are added.
            ExecuteCommand(sql);

            // نرخ مالیات و عوارض فروش سریع
            sql = "ALTER TABLE dbo.tblGlobalValue ADD\r\n" +
                  "	SaleTaxPercent decimal(18, 2) NOT NULL CONSTRAINT DF_tblGlobalValue_SaleTaxPercent DEFAULT 0,\r\n" +
                  "	SaleAvarezPercent decimal(18, 2) NOT NULL CONSTRAINT DF_tblGlobalValue_SaleAvarezPercent DEFAULT 0";
            // decimal(18, 2) keeps two fractional digits, so a rate such as 9.5 is stored as 9.50;
            // existing rows get 0 for both percentages.
            ExecuteCommand(sql);

            // بروز رساني جزئيات سطری فاکتور خدمات
            // تنظیمات سطری جزئیات حسابداری خدمات
            sql = "ALTER TABLE dbo.tblGlobalValue ADD\r\n" +
                  "	GFactServiceCostAccID uniqueidentifier NULL,\r\n" +
                  "	FactServiceCostSubDetail4 int NOT NULL CONSTRAINT DF_tblGlobalValue_FactServiceCostSubDetail4 DEFAULT 0,\r\n" +
                  "	FactServiceCostSubDetail5 int NOT NULL CONSTRAINT DF_tblGlobalValue_FactServiceCostSubDetail5 DEFAULT 0,\r\n" +
                  "	FactServiceCostSubDetail6 int NOT NULL CONSTRAINT DF_tblGlobalValue_FactServiceCostSubDetail6 DEFAULT 0,\r\n" +
                  "	GFactServiceCostSubDetailID uniqueidentifier NULL,\r\n" +
                  "	GFactServiceCostSubDetailId5 uniqueidentifier NULL,\r\n" +
                  "	GFactServiceCostSubDetailId6 uniqueidentifier NULL,\r\n" +
                  "	GFactServiceAccID uniqueidentifier NULL,\r\n" +
                  "	GFactServiceSubDetailID uniqueidentifier NULL,\r\n" +
                  "	GFactServiceSubDetailId5 uniqueidentifier NULL,\r\n" +
                  "	GFactServiceSubDetailId6 uniqueidentifier NULL,\r\n" +
                  "    FactServiceBranch bit NULL";
            // The SubDetail4 to SubDetail6 columns are NOT NULL and start at 0 in existing rows,
            // while the uniqueidentifier columns and FactServiceBranch are nullable and start as
            // NULL.
            ExecuteCommand(sql);

            //بروز رسانی مبلغ خالص فاکتور فروش و مهلت تسویه
            sql = "ALTER TABLE dbo.tblGlobalValue ADD\r\n" +
                  "	MNetAmountSubDetail4 int NOT NULL CONSTRAINT DF_tblGlobalValue_MNetAmountSubDetail4_1 DEFAULT ((0)),\r\n" +
                  "	MNetAmountSubDetail5 int NOT NULL CONSTRAINT DF_tblGlobalValue_MNetAmountSubDetail5_1 DEFAULT ((0)),\r\n" +
                  "	MNetAmountSubDetail6 int NOT NULL CONSTRAINT DF_tblGlobalValue_MNetAmountSubDetail6_1 DEFAULT ((0)),\r\n" +
                  "	AwardSubDetail4 int NOT NULL CONSTRAINT DF_tblGlobalValue_AwardSubDetail4_1 DEFAULT ((0)),\r\n" +
                  "	AwardSubDetail5 int NOT NULL CONSTRAINT DF_tblGlobalValue_AwardSubDetail5_1 DEFAULT ((0)),\r\n" +
                  "	AwardSubDetail6 int NOT NULL CONSTRAINT DF_tblGlobalValue_AwardSubDetail6_1 DEFAULT ((0)),\r\n" +
                  "	GMNetAmountSubDetailId uniqueidentifier NULL,\r\n" +
                  "	GMNetAmountSubDetailId5 uniqueidentifier NULL,\r\n" +
                  "	GMNetAmountSubDetailId6 uniqueidentifier NULL,\r\n" +
                  "	GAwardSubDetailId uniqueidentifier NULL,\r\n" +
                  "	GAwardSubDetailId5 uniqueidentifier NULL,\r\n" +
                  "	GAwardSubDetailId6 uniqueidentifier NULL,\r\n" +
                  "	EarnedSubDetail4 int NOT NULL CONSTRAINT DF_tblGlobalValue_EarnedSubDetail4_1 DEFAULT ((0)),\r\n" +
                  "	EarnedSubDetail5 int NOT NULL CONSTRAINT DF_tblGlobalValue_EarnedSubDetail5_1 DEFAULT ((0)),\r\n" +
                  "	EarnedSubDetail6 int NOT NULL CONSTRAINT DF_tblGlobalValue_EarnedSubDetail6_1 DEFAULT ((0)),\r\n" +
                  "	CostSubDetail4 int NOT NULL CONSTRAINT DF_tblGlobalValue_CostSubDetail4_1 DEFAULT ((0)),\r\n" +
                  "	CostSubDetail5 int NOT NULL CONSTRAINT DF_tblGlobalValue_CostSubDetail5_1 DEFAULT ((0)),\r\n" +
                  "	CostSubDetail6 int NOT NULL CONSTRAINT DF_tblGlobalValue_CostSubDetail6_1 DEFAULT ((0)),\r\n" +
                  "	GEarnedAccID uniqueidentifier NULL,\r\n" +
                  "	GEarnedSubDetailId uniqueidentifier NULL,\r\n" +
                  "	GEarnedSubDetailId5 uniqueidentifier NULL,\r\n" +
                  "	GEarnedSubDetailId6 uniqueidentifier NULL,\r\n" +
                  "	GCostAccID uniqueidentifier NULL,\r\n" +
                  "	GCostSubDetailId uniqueidentifier NULL,\r\n" +
                  "	GCostSubDetailId5 uniqueidentifier NULL,\r\n" +
                  "	GCostSubDetailId6 uniqueidentifier NULL,\r\n" +
                  "	FirstDailySanadNo nvarchar(10) NOT NULL CONSTRAINT DF_tblGlobalValue_FirstDailySanadNo_1 DEFAULT ('001')";
            // FirstDailySanadNo is text, so existing rows receive the string '001' with its
            // leading zeros kept; DEFAULT ((0)) acts the same as the DEFAULT 0 used in other
            // steps.
            ExecuteCommand(sql);

            //کنترل زیاد خریدن کالا در لیست خرید
            //کنترل میانگین قیمت در قسمت خرید و خروج کالا
            //کنترل حساس شدن در جستجوی گیرندگان و فرستندگان
            sql = "ALTER TABLE dbo.tblGlobalValue ADD\r\n" +
                  "	BuyControl bit NOT NULL CONSTRAINT DF_tblGlobalValue_BuyControl DEFAULT 1,\r\n" +
                  "	AvgControl bit NOT NULL CONSTRAINT DF_tblGlobalValue_AvgControl DEFAULT 1,\r\n" +
                  "	CustSearch int NOT NULL CONSTRAINT DF_tblGlobalValue_CustSearch DEFAULT 0";
            // BuyControl and AvgControl default to 1, so existing rows start with both set, while
            // CustSearch starts at 0.
            ExecuteCommand(sql);

            //کنترل قیمت فروش
            sql = "ALTER TABLE dbo.tblGlobalValue ADD PriceControl int NOT NULL CONSTRAINT DF_tblGlobalValue_PriceControl DEFAULT 0";
            ExecuteCommand(sql);

            //کنترل مالیات
            //افزودن کنترل بودن مالیات در فاکتور فروش
            sql = "ALTER TABLE dbo.tblGlobalValue ADD VATControl bit NOT NULL CONSTRAINT DF_tblGlobalValue_VATControl DEFAULT 1";
            // VATControl defaults to 1, so existing rows start with it set, unlike the int
            // PriceControl added just above, which starts at 0.
            ExecuteCommand(sql);

            //بروز رسانی مجوز دخالت بندهای فعال و غیر فعال در معاملات
            sql = "ALTER TABLE dbo.tblGlobalValue ADD OrderCheck bit";
            // These three columns have no NULL clause and no default; under SQL Server's usual
            // settings they are nullable, and existing rows hold NULL.
            ExecuteCommand(sql);
            sql = "ALTER TABLE dbo.tblGlobalValue ADD RecieptCheck bit";
            ExecuteCommand(sql);
            sql = "ALTER TABLE dbo.tblGlobalValue ADD LegalTafkik bit";
            ExecuteCommand(sql);

            //تاریخ داریافت تاریخ خرید در نظر گرفته شده است
            sql = "ALTER TABLE dbo.tblGlobalValue ADD SaleDaryaft bit";
            ExecuteCommand(sql);

            //ظاهر فروش با قرارداد
            sql = "ALTER TABLE dbo.tblGlobalValue ADD ContractSale bit";
            ExecuteCommand(sql);

            //تقاضا برای تغییر فاکتور فروش
            //در فاکتور فروش در صورت نیاز سریع بودن اصلاح فاکتور را با تائید انبار
            //و بدون تصحیح در حسابدرای مجاز دانسته میشود
            sql = "ALTER TABLE dbo.tblGlobalValue ADD CanChangeFactor bit";
            // CanChangeFactor is added without a default, so unlike ShowLastPrice below it needs
            // the UPDATE to give existing rows a value.
            if (ExecuteCommand(sql))
            {
                // This sets 1 in every row, but only after ExecuteCommand reports success for the
                // ADD above.
                sql = "UPDATE dbo.tblGlobalValue SET CanChangeFactor = 1";
                ExecuteCommand(sql);
            }

            //قیمت فروش آخرین فاکتور خرید
            //در بیع متاع ردیف جدیدی بعنوان آخرین قیمت فروش مشاهده میگردد
            sql = "ALTER TABLE dbo.tblGlobalValue ADD ShowLastPrice bit NOT NULL CONSTRAINT DF_tblGlobalValue_ShowLastPrice DEFAULT 1";
            // The last step is NOT NULL with DEFAULT 1, so existing rows get 1 without a separate
            // UPDATE.
            ExecuteCommand(sql);
        }
    }
}
