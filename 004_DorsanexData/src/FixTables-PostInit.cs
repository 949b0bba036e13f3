/*
 * Brings the dbo.tblGlobalValue table to a newer set of columns by sending a fixed sequence of
 * ALTER TABLE and UPDATE statements through ExecuteCommand, one call per step. Most steps add
 * columns: nullable ones, which existing rows leave NULL, or NOT NULL ones with a named default
 * that fills existing rows. Two int columns are retyped by dropping their defaults, altering the
 * columns, then re-adding the defaults. The boolean from ExecuteCommand gates two follow-up
 * UPDATEs; every other result is discarded.
 */
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Steps run strictly top to bottom, and later steps such as the column retype rely on the
        /// earlier ones having already been sent.
        /// </summary>
        private void BuyAndSaleGlobalValue()
        {
            // A NOT NULL column added with a DEFAULT constraint has that value, here 0, written
            // into every existing row, so the add works on a table that already holds data.
            string query =
                "ALTER TABLE dbo.tblGlobalValue ADD SearchKala bit NOT NULL CONSTRAINT DF_tblGlobalValue_SearchKala DEFAULT 0";
            ExecuteCommand(query);

            // SQL Server refuses to change a column's type while a default constraint is bound to
            // it, so both named defaults are dropped before the ALTER COLUMN step; the two
            // statements go in one command separated by a line break.
            query =
                "ALTER TABLE tblGlobalValue DROP CONSTRAINT [DF_tblGlobalValue_CheckCheque]\r\n" +
                "ALTER TABLE tblGlobalValue DROP CONSTRAINT [DF_tblGlobalValue_CheckNasie]";
            ExecuteCommand(query);


            // If any existing row holds NULL in either column, SQL Server rejects the change to
            // NOT NULL.
            query =
                "ALTER TABLE tblGlobalValue ALTER COLUMN CheckCheque int NOT NULL\r\n" +
                "ALTER TABLE tblGlobalValue ALTER COLUMN CheckNasie int NOT NULL";
            ExecuteCommand(query);

            // Re-binds defaults of 0 under the same names that were dropped above, so the drop
            // step still finds them by name on a later run.
            query =
                "ALTER TABLE dbo.tblGlobalValue ADD CONSTRAINT DF_tblGlobalValue_CheckCheque DEFAULT 0 FOR CheckCheque\r\n" +
                "ALTER TABLE dbo.tblGlobalValue ADD CONSTRAINT DF_tblGlobalValue_CheckNasie DEFAULT 0 FOR CheckNasie";
            ExecuteCommand(query);

            query =
                "ALTER TABLE tblGlobalValue ADD CheckPreCheque int NULL\r\n" +
                "ALTER TABLE tblGlobalValue ADD CheckPreNasie int NULL";
            // The copy runs only when ExecuteCommand reports success for the add, seeding the new
            // columns from the current CheckCheque and CheckNasie values; when the add reports
            // failure, existing CheckPre values are left alone.
            if (ExecuteCommand(query))
            {
                query =
                    "UPDATE tblGlobalValue SET CheckPreCheque = CheckCheque, CheckPreNasie = CheckNasie";
                ExecuteCommand(query);
            }


            query =
                "ALTER TABLE dbo.tblGlobalValue ADD GKalaInWayAccID uniqueidentifier NULL";
            ExecuteCommand(query);

            query =
                "ALTER TABLE dbo.tblGlobalValue ADD SaveBranchCredit bit NULL";
            ExecuteCommand(query);

            // Columns listed in one ALTER TABLE are added together or not at all: if any of them
            // already exists the whole statement fails. A new column placed into one of these
            // groups would therefore not be added on a database that already has the others.
            query =
                "ALTER TABLE dbo.tblGlobalValue ADD\r\n" +
                "	SaleQuick bit NULL,\r\n" +
                "	GSaleDiscountID uniqueidentifier NULL,\r\n" +
                "	GSaleTaxID uniqueidentifier NULL,\r\n" +
                "	GSaleAvarezID uniqueidentifier NULL";
            ExecuteCommand(query);

            // decimal(18, 2) keeps two fractional digits, for example 9.00, and existing rows
            // start at 0.
            query =
                "ALTER TABLE dbo.tblGlobalValue ADD\r\n" +
                "	SaleTaxPercent decimal(18, 2) NOT NULL CONSTRAINT DF_tblGlobalValue_SaleTaxPercent DEFAULT 0,\r\n" +
                "	SaleAvarezPercent decimal(18, 2) NOT NULL CONSTRAINT DF_tblGlobalValue_SaleAvarezPercent DEFAULT 0";
            ExecuteCommand(query);

            query =
                "ALTER TABLE dbo.tblGlobalValue ADD\r\n" +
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
            ExecuteCommand(query);

            // The SubDetail4 to 6 int columns are NOT NULL with default 0, while their G…Id
            // counterparts are nullable uniqueidentifiers that existing rows leave NULL.
            query =
                "ALTER TABLE dbo.tblGlobalValue ADD\r\n" +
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
            // Existing rows receive the text '001' in FirstDailySanadNo from its default.
            ExecuteCommand(query);

            // BuyControl and AvgControl default to 1, unlike the 0 defaults above, so existing
            // rows start with both flags set.
            query =
                "ALTER TABLE dbo.tblGlobalValue ADD\r\n" +
                "	BuyControl bit NOT NULL CONSTRAINT DF_tblGlobalValue_BuyControl DEFAULT 1,\r\n" +
                "	AvgControl bit NOT NULL CONSTRAINT DF_tblGlobalValue_AvgControl DEFAULT 1,\r\n" +
                "	CustSearch int NOT NULL CONSTRAINT DF_tblGlobalValue_CustSearch DEFAULT 0";
            ExecuteCommand(query);

            query =
                "ALTER TABLE dbo.tblGlobalValue ADD PriceControl int NOT NULL CONSTRAINT DF_tblGlobalValue_PriceControl DEFAULT 0";
            ExecuteCommand(query);

            query =
                "ALTER TABLE dbo.tblGlobalValue ADD VATControl bit NOT NULL CONSTRAINT DF_tblGlobalValue_VATControl DEFAULT 1";
            ExecuteCommand(query);

            // These flags are nullable with no default, so existing rows get NULL, and readers
            // must handle NULL as well as 0 and 1.
            query =
                "ALTER TABLE dbo.tblGlobalValue ADD OrderCheck bit";
            ExecuteCommand(query);

            query =
                "ALTER TABLE dbo.tblGlobalValue ADD RecieptCheck bit";
            ExecuteCommand(query);

            query =
                "ALTER TABLE dbo.tblGlobalValue ADD LegalTafkik bit";
            ExecuteCommand(query);

            query =
                "ALTER TABLE dbo.tblGlobalValue ADD SaleDaryaft bit";
            ExecuteCommand(query);

            query =
                "ALTER TABLE dbo.tblGlobalValue ADD ContractSale bit";
            ExecuteCommand(query);

            query =
                "ALTER TABLE dbo.tblGlobalValue ADD CanChangeFactor bit";
            // Unlike the plain nullable flags above, CanChangeFactor is set to 1 in every row
            // right after it is created; the UPDATE is skipped when the add reports failure.
            if (ExecuteCommand(query))
            {
                query =
                    "UPDATE dbo.tblGlobalValue SET CanChangeFactor = 1";
                ExecuteCommand(query);
            }

            // Existing rows get 1 through the default instead of a separate UPDATE, and later
            // inserts that omit the column get 1 as well.
            query =
                "ALTER TABLE dbo.tblGlobalValue ADD ShowLastPrice bit NOT NULL CONSTRAINT DF_tblGlobalValue_ShowLastPrice DEFAULT 1";
            ExecuteCommand(query);
        }
    }
}
