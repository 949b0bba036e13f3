/*
 * Builds change-date tracking for mobile syncing inside the existing database by sending a series
 * of SQL batches through ExecuteCommand. It first creates SyncLastUpdate, one table holding a date
 * string per record key from many source tables. Only when that creation call returns true does it
 * add the key default, an index on GOperId and seed rows dated one day before the run. It then
 * creates one AFTER INSERT, UPDATE trigger per tracked table, each replacing the touched rows'
 * entries with the current date. The last four tables are seeded in their own steps, each only
 * after its trigger statement returns true.
 */
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs every step as its own ExecuteCommand call in a fixed order: the table has to exist
        /// before any trigger that writes to it fires, and the seed batch has to follow the table.
        /// Most return values are ignored, so a trigger statement that fails does not stop the ones
        /// after it. Only the table creation and the last four triggers gate further work.
        /// </summary>
        private void Create_Trigger_IU()
        {
            //create SyncLastUpdate table
            string Query = $@"CREATE TABLE [dbo].[SyncLastUpdate](
	[SyncLastUpdateId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GOperId] [uniqueidentifier] NOT NULL,
	[LastUpdatedDate] [nvarchar](10) NOT NULL,
 CONSTRAINT [PK_SyncLastUpdate] PRIMARY KEY CLUSTERED
(
	[SyncLastUpdateId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // Everything in this block depends on the CREATE TABLE call returning true. When it
            // returns false, the default, the index and all seed rows are skipped, but the trigger
            // statements after the block are still sent.
            if (this.ExecuteCommand(Query))
            {
                // Gives SyncLastUpdateId a newid() default, which every seed and trigger INSERT
                // relies on because they list only GOperId and LastUpdatedDate. Without it those
                // inserts would put NULL into the NOT NULL primary key and fail.
                Query = $@"ALTER TABLE [dbo].[SyncLastUpdate] ADD CONSTRAINT [DF_SyncLastUpdate_SyncLastUpdateId]  DEFAULT (newid()) FOR [SyncLastUpdateId]";
                this.ExecuteCommand(Query);
                // Indexes GOperId, the column every trigger's DELETE filters on. The index is not
                // unique, so the database itself allows two rows for one key; a single row per key
                // is kept only because each trigger deletes before it inserts.
                Query = $@"CREATE NONCLUSTERED INDEX IX_SyncLastUpdate ON dbo.SyncLastUpdate
	(
	GOperId
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
                this.ExecuteCommand(Query);
                // Seeds one row for every existing record of each tracked table, using the value
                // dbo.MiladiTOShamsi gives for the moment one day before the run. Untouched
                // records therefore look older than any change made from the run onward. For
                // example, run on day D, existing rows carry D-1, and an edit later that same day
                // replaces its row with D. All keys share the GOperId column, so a stored row does
                // not say which table it came from.
                Query = $@"INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT GVisitorID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM Vizitor
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT GSubDetailID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM tblSubDetailGroup
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT GKalaID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM tblKala
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT GInvKalaId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM tblInvKala
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT GInvID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM tblInv
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT GempID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM tblEmploy
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT GCustomerID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM tblCustomer
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT GAccountId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM tblAccountNo
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT GStatementPriceMainID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM StatementPriceMain
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT GStatementPriceID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM StatementPrice
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT GStatementDiscountMainID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM StatementDiscountMain
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT GStatementDiscountID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM StatementDiscount
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT GPersonToVisitorsID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM SalePersonToVisitors
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT DiscountMultiKalaDetailId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM DiscountMultiKalaDetail
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT DiscountMultiKalaId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM DiscountMultiKala
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT DiscountMatrixId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM DiscountMatrix
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT DiscountMatrixDetailId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM DiscountMatrixDetail
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT DiscountMatrixToKalaId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM DiscountMatrixToKala
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT DiscountFactorPriceId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM DiscountFactorPrice
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT DiscountBlackFridayId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM DiscountBlackFriday
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT DiscountBlackFridayDetailId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM DiscountBlackFridayDetail
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT GSaleElementsID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM SaleElement
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT DiscountAlguritmId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM DiscountAlguritm
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT GCashID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM Cash
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT GBranchId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM Branches
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT GBranchUserId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM BranchUser
INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT GDetailID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))
FROM tblDetailGroup";
                // All 27 INSERT ... SELECT statements go to the server as one command. tblCoding,
                // KalaGroup, ServiceGroup and ServiceInfo are left out here and seeded further
                // down.
                this.ExecuteCommand(Query);
            };

            // Each trigger reads the INSERTED pseudo-table, so one statement that inserts or
            // updates many rows refreshes all of their entries at once. Deleting the old rows for
            // those keys before inserting keeps a single row per key. Reversing the two steps
            // would delete the row just written.
            Query = $@"CREATE TRIGGER [dbo].[Vizitor_IU] ON [dbo].[Vizitor]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GVisitorID FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT GVisitorID, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            // The result is not checked; whatever ExecuteCommand returns, the method goes on to
            // the next table.
            ExecuteCommand(Query);

            Query = $@"CREATE TRIGGER [dbo].[SubDetailGroup_IU] ON [dbo].[tblSubDetailGroup]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GSubDetailID FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT GSubDetailID, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            Query = $@"CREATE TRIGGER [dbo].[Kala_IU] ON [dbo].[tblKala]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GKalaID FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT GKalaID, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            // Each tracked table supplies its own key column, here GInvKalaId. The trigger has to
            // use the same column as that table's SELECT in the seed batch so both write the same
            // GOperId values.
            Query = $@"CREATE TRIGGER [dbo].[InvKala_IU] ON [dbo].[tblInvKala]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GInvKalaId FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT GInvKalaId, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            // An insert or update on tblInv refreshes only the GInvID entries. Line rows in
            // tblInvKala get new dates only through their own trigger above.
            Query = $@"CREATE TRIGGER [dbo].[Inv_IU] ON [dbo].[tblInv]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GInvID FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT GInvID, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            Query = $@"CREATE TRIGGER [dbo].[Employ_IU] ON [dbo].[tblEmploy]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GempID FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT GempID, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            Query = $@"CREATE TRIGGER [dbo].[Customer_IU] ON [dbo].[tblCustomer]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GCustomerID FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT GCustomerID, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            // tblAccountNo is keyed on GAccountId, the same column its seed SELECT reads.
            Query = $@"CREATE TRIGGER [dbo].[AccountNo_IU] ON [dbo].[tblAccountNo]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GAccountId FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT GAccountId, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            // The price and discount statement tables come in header and line pairs
            // (StatementPriceMain with StatementPrice, StatementDiscountMain with
            // StatementDiscount). Each table has its own trigger, so a change to one table of a
            // pair does not refresh the other's date.
            Query = $@"CREATE TRIGGER [dbo].[StatementPriceMain_IU] ON [dbo].[StatementPriceMain]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GStatementPriceMainID FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT GStatementPriceMainID, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            Query = $@"CREATE TRIGGER [dbo].[StatementPrice_IU] ON [dbo].[StatementPrice]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GStatementPriceID FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT GStatementPriceID, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            Query = $@"CREATE TRIGGER [dbo].[StatementDiscountMain_IU] ON [dbo].[StatementDiscountMain]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GStatementDiscountMainID FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT GStatementDiscountMainID, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            Query = $@"CREATE TRIGGER [dbo].[StatementDiscount_IU] ON [dbo].[StatementDiscount]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GStatementDiscountID FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT GStatementDiscountID, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            Query = $@"CREATE TRIGGER [dbo].[SalePersonToVisitors_IU] ON [dbo].[SalePersonToVisitors]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GPersonToVisitorsID FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT GPersonToVisitorsID, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            // For the Discount* tables the key columns have no G prefix, for example
            // DiscountMultiKalaDetailId. The trigger and the seed batch use the same names, so a
            // renamed source column must be changed in both places.
            Query = $@"CREATE TRIGGER [dbo].[DiscountMultiKalaDetail_IU] ON [dbo].[DiscountMultiKalaDetail]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT DiscountMultiKalaDetailId FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT DiscountMultiKalaDetailId, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            Query = $@"CREATE TRIGGER [dbo].[DiscountMultiKala_IU] ON [dbo].[DiscountMultiKala]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT DiscountMultiKalaId FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT DiscountMultiKalaId, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            Query = $@"CREATE TRIGGER [dbo].[DiscountMatrix_IU] ON [dbo].[DiscountMatrix]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT DiscountMatrixId FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT DiscountMatrixId, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            Query = $@"CREATE TRIGGER [dbo].[DiscountMatrixDetail_IU] ON [dbo].[DiscountMatrixDetail]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT DiscountMatrixDetailId FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT DiscountMatrixDetailId, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            Query = $@"CREATE TRIGGER [dbo].[DiscountMatrixToKala_IU] ON [dbo].[DiscountMatrixToKala]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT DiscountMatrixToKalaId FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT DiscountMatrixToKalaId, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            Query = $@"CREATE TRIGGER [dbo].[DiscountFactorPrice_IU] ON [dbo].[DiscountFactorPrice]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT DiscountFactorPriceId FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT DiscountFactorPriceId, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            Query = $@"CREATE TRIGGER [dbo].[DiscountBlackFriday_IU] ON [dbo].[DiscountBlackFriday]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT DiscountBlackFridayId FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT DiscountBlackFridayId, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            Query = $@"CREATE TRIGGER [dbo].[DiscountBlackFridayDetail_IU] ON [dbo].[DiscountBlackFridayDetail]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT DiscountBlackFridayDetailId FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT DiscountBlackFridayDetailId, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            // The key column here is GSaleElementsID, with the plural form, matching the seed
            // batch above.
            Query = $@"CREATE TRIGGER [dbo].[SaleElement_IU] ON [dbo].[SaleElement]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GSaleElementsID FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT GSaleElementsID, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            Query = $@"CREATE TRIGGER [dbo].[DiscountAlguritm_IU] ON [dbo].[DiscountAlguritm]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT DiscountAlguritmId FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT DiscountAlguritmId, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            Query = $@"CREATE TRIGGER [dbo].[Cash_IU] ON [dbo].[Cash]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GCashID FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT GCashID, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            Query = $@"CREATE TRIGGER [dbo].[Branches_IU] ON [dbo].[Branches]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GBranchId FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT GBranchId, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            Query = $@"CREATE TRIGGER [dbo].[BranchUser_IU] ON [dbo].[BranchUser]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GBranchUserId FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT GBranchUserId, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            // This is the last trigger whose table is seeded in the big batch. A table added to
            // tracking here also needs a SELECT in that batch, or its untouched records have no
            // row until they are next edited.
            Query = $@"CREATE TRIGGER [dbo].[DetailGroup_IU] ON [dbo].[tblDetailGroup]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GDetailID FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT GDetailID, dbo.MiladiTOShamsi(GETDATE())
    FROM INSERTED
END";
            ExecuteCommand(Query);

            //Coding
            Query = $@"CREATE TRIGGER [dbo].[Coding_IU] ON [dbo].[tblCoding]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GAccID FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT GAccID, dbo.DateMDToSHD2(GETDATE())
    FROM INSERTED
END";
            // From here on, seeding is tied to each trigger statement returning true rather than
            // to table creation. These four tables use dbo.DateMDToSHD2 for their dates, in both
            // trigger and seed, where the tables above use dbo.MiladiTOShamsi.
            if (ExecuteCommand(Query))
            {
                // Gives tblCoding's existing GAccID keys a previous-day entry, as the main batch
                // does for the other tables. This runs whenever the trigger statement returned
                // true, even if SyncLastUpdate was not created by this call.
                Query = $@"INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT GAccID, dbo.DateMDToSHD2(DATEADD(DAY, -1, GETDATE()))
FROM tblCoding";
                // Its result is ignored, so a failed seed leaves the trigger in place and existing
                // tblCoding rows without entries until they are next edited.
                this.ExecuteCommand(Query);
            };

            //KalaGroup
            Query = $@"CREATE TRIGGER [dbo].[KalaGroup_IU] ON [dbo].[KalaGroup]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GGroupID FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT GGroupID, dbo.DateMDToSHD2(GETDATE())
    FROM INSERTED
END";
            // Same trigger-then-seed pairing for KalaGroup, keyed on GGroupID.
            if (ExecuteCommand(Query))
            {
                // Seeds KalaGroup's existing GGroupID keys with the previous day, only after the
                // trigger statement above returned true.
                Query = $@"INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT GGroupID, dbo.DateMDToSHD2(DATEADD(DAY, -1, GETDATE()))
FROM KalaGroup";
                this.ExecuteCommand(Query);
            };

            //ServiceGroup
            Query = $@"CREATE TRIGGER [dbo].[ServiceGroup_IU] ON [dbo].[ServiceGroup]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT SGroupID FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT SGroupID, dbo.DateMDToSHD2(GETDATE())
    FROM INSERTED
END";
            // ServiceGroup's key column is SGroupID, without the G prefix the other group tables
            // use; the trigger and the seed below both read that column.
            if (ExecuteCommand(Query))
            {
                // Seeds every existing ServiceGroup row with the previous day, keyed on SGroupID
                // as in the trigger.
                Query = $@"INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT SGroupID, dbo.DateMDToSHD2(DATEADD(DAY, -1, GETDATE()))
FROM ServiceGroup";
                this.ExecuteCommand(Query);
            };

            //ServiceInfo
            Query = $@"CREATE TRIGGER [dbo].[ServiceInfo_IU] ON [dbo].[ServiceInfo]
AFTER INSERT, UPDATE
AS
BEGIN
	DELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GServiceID FROM INSERTED)
	INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
    SELECT GServiceID, dbo.DateMDToSHD2(GETDATE())
    FROM INSERTED
END";
            // ServiceInfo is the last tracked table. As with the three before it, its existing
            // rows get a previous-day entry only when its trigger statement returns true.
            if (ExecuteCommand(Query))
            {
                // Seeds ServiceInfo's existing GServiceID keys with the date one day before the
                // run, through dbo.DateMDToSHD2.
                Query = $@"INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)
SELECT GServiceID, dbo.DateMDToSHD2(DATEADD(DAY, -1, GETDATE()))
FROM ServiceInfo";
                // The method returns nothing and ignores this result, so a caller cannot tell
                // which of the steps above took effect.
                this.ExecuteCommand(Query);
            };
        }
    }
}
