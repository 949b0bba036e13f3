/*
 * Builds a change-tracking table in SQL Server and keeps it current with triggers.
 * dbo.SyncLastUpdate holds a GOperId for each tracked record together with a LastUpdatedDate
 * string, and AFTER INSERT, UPDATE triggers on the tracked tables replace a record's row whenever
 * it is written. Every step is T-SQL text handed to ExecuteCommand in a fixed order: the table,
 * then its default and index, then seed rows, then the triggers. Seed rows take the key of each
 * existing record with a date computed from one day before GETDATE(), while the triggers stamp the
 * current GETDATE(). Where ExecuteCommand's bool result is checked, it gates one-time work: the
 * table's creation gates its default, index and bulk seed, and each of four tables is seeded only
 * after its own trigger is created.
 */
using Dorsanex.Core;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region Update Tables On Startup
        /// <summary>
        /// Takes no input and returns nothing, so each step's outcome shows only through
        /// ExecuteCommand's result. That result is read at five points and ignored everywhere else,
        /// so a false result from one trigger statement does not stop the ones after it.
        /// </summary>
        private void Create_Trigger_IU()
        {
            #region Sync_Table
            // SyncLastUpdateId is a ROWGUIDCOL uniqueidentifier and the clustered primary key.
            // GOperId holds the key of the tracked record whichever table it came from, so keys
            // from every tracked table share one column. LastUpdatedDate is nvarchar(10), so the
            // date is kept as text of at most ten characters rather than as a date type.
            string query = "CREATE TABLE [dbo].[SyncLastUpdate](\r\n" +
                "\t[SyncLastUpdateId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "\t[GOperId] [uniqueidentifier] NOT NULL,\r\n" +
                "\t[LastUpdatedDate] [nvarchar](10) NOT NULL,\r\n" +
                " CONSTRAINT [PK_SyncLastUpdate] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "\t[SyncLastUpdateId] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            // The default, the index and the seed run only when ExecuteCommand returns true for
            // this CREATE TABLE. SQL Server rejects CREATE TABLE when the name already exists, so
            // what a repeated call does depends on how ExecuteCommand reports that rejection.
            if (ExecuteCommand(query) == true)
            {
                // The default has to be in place before the seed below, because those INSERTs name
                // only GOperId and LastUpdatedDate. Without it, the NOT NULL SyncLastUpdateId
                // column would get no value and each insert would fail.
                query = "ALTER TABLE [dbo].[SyncLastUpdate] ADD CONSTRAINT [DF_SyncLastUpdate_SyncLastUpdateId]  DEFAULT (newid()) FOR [SyncLastUpdateId]";
                // The result is not checked, so the index and the seed are attempted even if
                // adding the default did not succeed.
                ExecuteCommand(query);

                // This non-unique index on GOperId serves the DELETE ... WHERE GOperId IN (...)
                // that each trigger below runs. It does not stop two rows from sharing a GOperId,
                // so keeping one row per record rests only on the triggers' delete-then-insert.
                query = "CREATE NONCLUSTERED INDEX IX_SyncLastUpdate ON dbo.SyncLastUpdate\r\n" +
                    "\t(\r\n" +
                    "\tGOperId\r\n" +
                    "\t) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
                // The result is ignored, and the seed goes ahead whether or not the index was
                // built.
                ExecuteCommand(query);

                // One command carries 27 INSERT ... SELECT statements, one per tracked table, and
                // each copies that table's key column into GOperId. The date is dbo.MiladiTOShamsi
                // of DATEADD(DAY, -1, GETDATE()). Run at 10:00 on some day, every seeded row gets
                // the value computed for 10:00 the previous day, which is one day earlier than
                // what a trigger writes for a change made right afterwards. Key column names
                // differ per table, from GVisitorID to DiscountMultiKalaDetailId, and each must
                // match the column its trigger below uses.
                query = "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT GVisitorID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM Vizitor\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT GSubDetailID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM tblSubDetailGroup\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT GKalaID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM tblKala\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT GInvKalaId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM tblInvKala\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT GInvID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM tblInv\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT GempID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM tblEmploy\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT GCustomerID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM tblCustomer\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT GAccountId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM tblAccountNo\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT GStatementPriceMainID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM StatementPriceMain\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT GStatementPriceID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM StatementPrice\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT GStatementDiscountMainID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM StatementDiscountMain\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT GStatementDiscountID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM StatementDiscount\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT GPersonToVisitorsID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM SalePersonToVisitors\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT DiscountMultiKalaDetailId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM DiscountMultiKalaDetail\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT DiscountMultiKalaId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM DiscountMultiKala\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT DiscountMatrixId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM DiscountMatrix\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT DiscountMatrixDetailId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM DiscountMatrixDetail\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT DiscountMatrixToKalaId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM DiscountMatrixToKala\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT DiscountFactorPriceId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM DiscountFactorPrice\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT DiscountBlackFridayId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM DiscountBlackFriday\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT DiscountBlackFridayDetailId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM DiscountBlackFridayDetail\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT GSaleElementsID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM SaleElement\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT DiscountAlguritmId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM DiscountAlguritm\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT GCashID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM Cash\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT GBranchId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM Branches\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT GBranchUserId, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM BranchUser\r\n" +
                    "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT GDetailID, dbo.MiladiTOShamsi(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM tblDetailGroup";
                // This runs only on the path where the table was just created, and it runs before
                // this method creates any trigger. So the rows that already exist in these 27
                // tables are seeded in one pass, with no trigger of this method writing alongside.
                ExecuteCommand(query);
            }

            #endregion

            #region Vizitor_Table
            // The pattern below is shared by each trigger in this method. INSERTED holds the new
            // image of every row touched by the firing INSERT or UPDATE, possibly several rows at
            // once. The DELETE removes any row already held for those keys, and the INSERT writes
            // one fresh row per key. Here the table is Vizitor, keyed by GVisitorID, and the stamp
            // is dbo.MiladiTOShamsi(GETDATE()).
            query = "CREATE TRIGGER [dbo].[Vizitor_IU] ON [dbo].[Vizitor]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GVisitorID FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT GVisitorID, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            // The result is not checked. SQL Server rejects CREATE TRIGGER when a trigger of that
            // name already exists in dbo, and the method moves on to the next table either way.
            ExecuteCommand(query);
            #endregion

            #region SubDetailGroup_Table
            // tblSubDetailGroup is keyed by GSubDetailID. Trigger names are schema-wide in dbo, so
            // each _IU name in this method must differ from every other object's name even though
            // the tables differ.
            query = "CREATE TRIGGER [dbo].[SubDetailGroup_IU] ON [dbo].[tblSubDetailGroup]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GSubDetailID FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT GSubDetailID, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region Kala_Tabel
            // tblKala is keyed by GKalaID. The trigger does not compare old and new values, so an
            // UPDATE that leaves every column unchanged still fires it and moves the record's date
            // forward.
            query = "CREATE TRIGGER [dbo].[Kala_IU] ON [dbo].[tblKala]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GKalaID FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT GKalaID, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region InvKala_Table
            // tblInvKala is keyed by GInvKalaId. Only INSERT and UPDATE are tracked, so deleting a
            // record leaves its SyncLastUpdate row in place with the last date it received.
            query = "CREATE TRIGGER [dbo].[InvKala_IU] ON [dbo].[tblInvKala]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GInvKalaId FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT GInvKalaId, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region Inv_Table
            // tblInv is keyed by GInvID. When one UPDATE touches three rows, INSERTED holds three
            // keys, so a single DELETE clears their old rows and a single INSERT writes three new
            // rows that all carry the same date.
            query = "CREATE TRIGGER [dbo].[Inv_IU] ON [dbo].[tblInv]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GInvID FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT GInvID, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region Employ_Table
            // tblEmploy is keyed by GempID, written in that mixed case in both the seed and the
            // trigger.
            query = "CREATE TRIGGER [dbo].[Employ_IU] ON [dbo].[tblEmploy]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GempID FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT GempID, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region Customer_Table
            // tblCustomer is keyed by GCustomerID, and a new customer row gets its SyncLastUpdate
            // row the moment it is inserted.
            query = "CREATE TRIGGER [dbo].[Customer_IU] ON [dbo].[tblCustomer]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GCustomerID FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT GCustomerID, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region AccountNo_Table
            // tblAccountNo is keyed by GAccountId, the same column the seed used for this table.
            query = "CREATE TRIGGER [dbo].[AccountNo_IU] ON [dbo].[tblAccountNo]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GAccountId FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT GAccountId, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region StatementPriceMain_Table
            // StatementPriceMain is keyed by GStatementPriceMainID. Unlike the tbl-prefixed
            // tables, the trigger name here repeats the table name plus _IU.
            query = "CREATE TRIGGER [dbo].[StatementPriceMain_IU] ON [dbo].[StatementPriceMain]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GStatementPriceMainID FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT GStatementPriceMainID, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region StatementPrice_Table
            // StatementPrice is keyed by GStatementPriceID. The trigger reads only this table's
            // own key from INSERTED, so changing a row here stamps only that row, not any row in
            // StatementPriceMain.
            query = "CREATE TRIGGER [dbo].[StatementPrice_IU] ON [dbo].[StatementPrice]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GStatementPriceID FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT GStatementPriceID, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region StatementDiscountMain_Table
            // StatementDiscountMain is keyed by GStatementDiscountMainID, following the same
            // header-table pattern as StatementPriceMain.
            query = "CREATE TRIGGER [dbo].[StatementDiscountMain_IU] ON [dbo].[StatementDiscountMain]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GStatementDiscountMainID FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT GStatementDiscountMainID, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region StatementDiscount_Table
            // StatementDiscount is keyed by GStatementDiscountID and is tracked independently of
            // StatementDiscountMain.
            query = "CREATE TRIGGER [dbo].[StatementDiscount_IU] ON [dbo].[StatementDiscount]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GStatementDiscountID FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT GStatementDiscountID, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region SalePersonToVisitors_Table
            // SalePersonToVisitors is keyed by GPersonToVisitorsID, a column whose name does not
            // repeat the table name.
            query = "CREATE TRIGGER [dbo].[SalePersonToVisitors_IU] ON [dbo].[SalePersonToVisitors]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GPersonToVisitorsID FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT GPersonToVisitorsID, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region DiscountMultiKalaDetail_Table
            // DiscountMultiKalaDetail is keyed by DiscountMultiKalaDetailId, with no G prefix.
            // GOperId is uniqueidentifier NOT NULL, so the key must convert to that type and be
            // non-null; otherwise the trigger's INSERT fails, and the statement that fired it
            // fails with it.
            query = "CREATE TRIGGER [dbo].[DiscountMultiKalaDetail_IU] ON [dbo].[DiscountMultiKalaDetail]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT DiscountMultiKalaDetailId FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT DiscountMultiKalaDetailId, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region DiscountMultiKala_Table
            // DiscountMultiKala is keyed by DiscountMultiKalaId and is tracked separately from its
            // detail table above.
            query = "CREATE TRIGGER [dbo].[DiscountMultiKala_IU] ON [dbo].[DiscountMultiKala]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT DiscountMultiKalaId FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT DiscountMultiKalaId, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region DiscountMatrix_Table
            // DiscountMatrix is keyed by DiscountMatrixId.
            query = "CREATE TRIGGER [dbo].[DiscountMatrix_IU] ON [dbo].[DiscountMatrix]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT DiscountMatrixId FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT DiscountMatrixId, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region DiscountMatrixDetail_Table
            // DiscountMatrixDetail is keyed by DiscountMatrixDetailId, and a change here stamps
            // only the detail row's key.
            query = "CREATE TRIGGER [dbo].[DiscountMatrixDetail_IU] ON [dbo].[DiscountMatrixDetail]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT DiscountMatrixDetailId FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT DiscountMatrixDetailId, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region DiscountMatrixToKala_Table
            // DiscountMatrixToKala is keyed by DiscountMatrixToKalaId.
            query = "CREATE TRIGGER [dbo].[DiscountMatrixToKala_IU] ON [dbo].[DiscountMatrixToKala]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT DiscountMatrixToKalaId FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT DiscountMatrixToKalaId, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region DiscountFactorPrice_Table
            // DiscountFactorPrice is keyed by DiscountFactorPriceId.
            query = "CREATE TRIGGER [dbo].[DiscountFactorPrice_IU] ON [dbo].[DiscountFactorPrice]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT DiscountFactorPriceId FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT DiscountFactorPriceId, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region DiscountBlackFriday_Table
            // DiscountBlackFriday is keyed by DiscountBlackFridayId.
            query = "CREATE TRIGGER [dbo].[DiscountBlackFriday_IU] ON [dbo].[DiscountBlackFriday]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT DiscountBlackFridayId FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT DiscountBlackFridayId, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region DiscountBlackFridayDetail_Table
            // DiscountBlackFridayDetail is keyed by DiscountBlackFridayDetailId and follows the
            // same header-and-detail split as the tables before it.
            query = "CREATE TRIGGER [dbo].[DiscountBlackFridayDetail_IU] ON [dbo].[DiscountBlackFridayDetail]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT DiscountBlackFridayDetailId FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT DiscountBlackFridayDetailId, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region SaleElement_Table
            // SaleElement is keyed by GSaleElementsID, in the plural form that the seed also uses.
            query = "CREATE TRIGGER [dbo].[SaleElement_IU] ON [dbo].[SaleElement]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GSaleElementsID FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT GSaleElementsID, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region DiscountAlguritm_Table
            // DiscountAlguritm is keyed by DiscountAlguritmId, with the table name used as it
            // stands.
            query = "CREATE TRIGGER [dbo].[DiscountAlguritm_IU] ON [dbo].[DiscountAlguritm]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT DiscountAlguritmId FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT DiscountAlguritmId, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region Cash_Table
            // Cash is keyed by GCashID.
            query = "CREATE TRIGGER [dbo].[Cash_IU] ON [dbo].[Cash]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GCashID FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT GCashID, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region Branches_Table
            // Branches is keyed by GBranchId.
            query = "CREATE TRIGGER [dbo].[Branches_IU] ON [dbo].[Branches]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GBranchId FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT GBranchId, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region BranchUser_Table
            // BranchUser is keyed by GBranchUserId, and its rows are tracked apart from Branches.
            query = "CREATE TRIGGER [dbo].[BranchUser_IU] ON [dbo].[BranchUser]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GBranchUserId FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT GBranchUserId, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region DetailGroup_Table
            // tblDetailGroup is keyed by GDetailID. It is the last of the tables seeded in the
            // batch above; each table after it is seeded in its own block.
            query = "CREATE TRIGGER [dbo].[DetailGroup_IU] ON [dbo].[tblDetailGroup]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GDetailID FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT GDetailID, dbo.MiladiTOShamsi(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            ExecuteCommand(query);
            #endregion

            #region Coding_Table
            // tblCoding is keyed by GAccID. From here on, the trigger stamps
            // dbo.DateMDToSHD2(GETDATE()) rather than dbo.MiladiTOShamsi, and this table was not
            // part of the bulk seed.
            query = "CREATE TRIGGER [dbo].[Coding_IU] ON [dbo].[tblCoding]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GAccID FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT GAccID, dbo.DateMDToSHD2(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            // Seeding is tied to this trigger's creation. Existing tblCoding rows get
            // SyncLastUpdate rows only when ExecuteCommand returns true for CREATE TRIGGER,
            // whether or not SyncLastUpdate itself was created during this call.
            if (ExecuteCommand(query) == true)
            {
                // This uses the same one-day-back date as the bulk seed but through
                // dbo.DateMDToSHD2. The new trigger sits on tblCoding and this statement writes to
                // SyncLastUpdate, so the trigger does not fire and add a second, current-date row.
                query = "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT GAccID, dbo.DateMDToSHD2(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM tblCoding";
                // The seed's result is not checked, and the method goes on to KalaGroup either
                // way.
                ExecuteCommand(query);
            }
            #endregion

            #region KalaGroup_Table
            // KalaGroup is keyed by GGroupID and uses the dbo.DateMDToSHD2 stamp.
            query = "CREATE TRIGGER [dbo].[KalaGroup_IU] ON [dbo].[KalaGroup]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GGroupID FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT GGroupID, dbo.DateMDToSHD2(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            // This follows the same gating as tblCoding: KalaGroup's existing rows are seeded only
            // on the call that creates this trigger.
            if (ExecuteCommand(query) == true)
            {
                // Each existing KalaGroup row gets a SyncLastUpdate row dated one day before
                // GETDATE(), so it sorts behind any change the trigger records afterwards.
                query = "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT GGroupID, dbo.DateMDToSHD2(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM KalaGroup";
                ExecuteCommand(query);
            }
            #endregion

            #region ServiceGroup_Table
            // ServiceGroup is keyed by SGroupID, the only key column in this method without a G
            // prefix that ends in ID rather than Id.
            query = "CREATE TRIGGER [dbo].[ServiceGroup_IU] ON [dbo].[ServiceGroup]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT SGroupID FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT SGroupID, dbo.DateMDToSHD2(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            // ServiceGroup's rows are seeded only when ExecuteCommand returns true for this
            // trigger.
            if (ExecuteCommand(query) == true)
            {
                // ServiceGroup's seed takes SGroupID and the one-day-back dbo.DateMDToSHD2 value.
                query = "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT SGroupID, dbo.DateMDToSHD2(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM ServiceGroup";
                ExecuteCommand(query);
            }
            #endregion

            #region ServiceInfo_Table
            // ServiceInfo is keyed by GServiceID. It is the last tracked table and uses the
            // dbo.DateMDToSHD2 stamp.
            query = "CREATE TRIGGER [dbo].[ServiceInfo_IU] ON [dbo].[ServiceInfo]\r\n" +
                "AFTER INSERT, UPDATE\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                "\tDELETE FROM [dbo].[SyncLastUpdate] WHERE GOperId IN (SELECT GServiceID FROM INSERTED)\r\n" +
                "\tINSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                "    SELECT GServiceID, dbo.DateMDToSHD2(GETDATE())\r\n" +
                "    FROM INSERTED\r\n" +
                "END";
            // ServiceInfo's seed is likewise gated on this trigger's creation.
            if (ExecuteCommand(query) == true)
            {
                // Each existing ServiceInfo row gets one SyncLastUpdate row. Later inserts or
                // updates replace that row through the trigger's delete-then-insert.
                query = "INSERT INTO [dbo].[SyncLastUpdate] (GOperId, LastUpdatedDate)\r\n" +
                    "SELECT GServiceID, dbo.DateMDToSHD2(DATEADD(DAY, -1, GETDATE()))\r\n" +
                    "FROM ServiceInfo";
                ExecuteCommand(query);
            }
            #endregion
        }
        #endregion
    }
}
