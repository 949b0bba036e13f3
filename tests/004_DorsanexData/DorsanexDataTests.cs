/*
 * Exercises the database update run by FixTables.SetNewDataChange and the data classes, procedures
 * and views it leaves behind. A Lazy factory runs the update once into a freshly named catalog and
 * logs each progress report into Steps. It then adds the few base tables the data classes need.
 * Most tests reach that shared catalog through Con, Scalar and Exec, which bind their values by
 * position as @p0, @p1 and so on. Many tests create extra base tables or functions, call one
 * private FixTables step by reflection to rebuild a procedure or view on top of them, and drop
 * them again, because several tests create tables of the same names and one test reruns the whole
 * update in this catalog.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Dorsanex.Core;
using Dorsanex.Core.Domain.BPMS;
using Dorsanex.Data;
using Dorsanex.Data.Domain.BPMS;
using DORSANEX.DAL;
using DORSANEX.Model;
using Xunit;

namespace Tests.DorsanexData
{
    /// <summary>
    /// The database update (FixTables.SetNewDataChange) run once into a new catalog of the SQL Server
    /// stand-in; the data classes then read and write the tables that it created.
    /// </summary>
    public class DorsanexDataTests
    {
        /// <summary>
        /// Each entry reads "done/total name". Entries are added only by the callback given to the
        /// first update run inside Db. The rerun of the update in the shared catalog and the run in
        /// the separate catalog do not record into it. So the count that
        /// SetNewDataChangeRunsEveryStepAndCreatesItsTables checks does not depend on which tests
        /// ran first.
        /// </summary>
        static readonly List<string> Steps = new List<string>();
        /// <summary>
        /// The factory runs once per test run: the first read of Db.Value, from whichever test gets
        /// there first, builds the catalog, and every later read returns the same connection
        /// string. Lazy&lt;T&gt; in its default mode also keeps an exception thrown by the factory
        /// and throws it again on each read. So one failing setup fails every test that touches Db.
        /// </summary>
        static readonly Lazy<string> Db = new Lazy<string>(() =>
        {
            // Server, login and password come from the decrypted SQLCON connection string of the
            // test configuration. The initializer replaces just the catalog, with a name made of
            // Dx004_ and the current tick count, so each run works on a new name.
            var sb = new SqlConnectionStringBuilder(DorsanexConnectionManager.Decript(ConfigurationManager.ConnectionStrings["SQLCON"].ConnectionString))
            { InitialCatalog = "Dx004_" + DateTime.Now.Ticks };
            // The update receives the connection string, a new Guid and the temporary directory.
            // Its callback reports a done count, a total and the step's name, stored as e.g.
            // "602/602" plus the name. The first test expects 603 reports with the last at 602 of
            // 602, so the reports outnumber the total by one.
            new FixTables(sb.ConnectionString, Guid.NewGuid()).SetNewDataChange(Path.GetTempPath(), (done, total, name) => Steps.Add(done + "/" + total + " " + name));
            // Tables of the base schema that the update alters but does not create, with the columns the data classes use.
            using (var con = new SqlConnection(sb.ConnectionString))
            {
                con.Open();
                // The statements run in order on one open connection, after the update. The tables
                // start empty with just the columns named here. Later tests add rows to them and,
                // through ALTER TABLE, further columns that remain for the rest of the run.
                foreach (string sql in new[] {
                    "CREATE TABLE [dbo].[TransferLocation] ([TransferLocationCode] [int] IDENTITY(1,1) NOT NULL, [TransferLocationName] [nvarchar](50) NOT NULL)",
                    "CREATE TABLE [dbo].[PreFactorMaster] ([GPreFactorMasterID] [uniqueidentifier] NOT NULL, [TransferLocationCode] [int] NULL)",
                    "CREATE TABLE [dbo].[PeymanContractType] ([GPeymanContractTypeID] [uniqueidentifier] NOT NULL, [PeymanContractTypeTitle] [nvarchar](100) NULL, [GCreatedBy] [uniqueidentifier] NULL, [CreatedDate] [nvarchar](10) NULL, [GLastUpdatedBy] [uniqueidentifier] NULL, [LastUpdatedDate] [nvarchar](10) NULL)",
                    "CREATE TABLE [dbo].[PeymanContract] ([GPeymanContractID] [uniqueidentifier] NOT NULL, [GContractTypeID] [uniqueidentifier] NULL)",
                    "CREATE TABLE [dbo].[TazaminDarParMaster] ([GTazaminDarParMasterID] [uniqueidentifier] NOT NULL, [TazminDarParKindCode] [int] NULL, [MasterTazminNo] [nvarchar](6) NULL, [AtfNo] [nvarchar](50) NULL, [AccYear] [int] NULL, [TazminDarParDate] [nvarchar](10) NULL, [TazaminDarParDesc] [nvarchar](500) NULL, [GCreatedBy] [uniqueidentifier] NULL, [CreatedDate] [nvarchar](10) NULL, [GLastUpdatedBy] [uniqueidentifier] NULL, [LastUpdatedDate] [nvarchar](10) NULL)",
                    "CREATE TABLE [dbo].[TUA_GroupUser] ([gCode] [int] NOT NULL, [uID] [nvarchar](50) NOT NULL)",
                    "CREATE TABLE [dbo].[TUA_GroupMenuAccess] ([gCode] [int] NOT NULL, [mCode] [nvarchar](50) NOT NULL, [aType] [nvarchar](8) NOT NULL)",
                    "CREATE TABLE [dbo].[tblSanad] ([GSanadID] [uniqueidentifier] NOT NULL, [OperKind] [int] NULL, [FinancialYear] [int] NULL)",
                    "CREATE TABLE [dbo].[tblSanadrad] ([GSanadradID] [uniqueidentifier] NOT NULL, [GSanadID] [uniqueidentifier] NULL)" })
                    new SqlCommand(sql, con).ExecuteNonQuery();
            }
            // The builder's string now carries the new catalog name; Con wraps it in a fresh
            // connection for each use.
            return sb.ConnectionString;
        });

        /// <summary>
        /// Each call returns a new connection that is not yet opened. The data classes are handed
        /// it as it is, while the helpers below open their own inside a using block. The first call
        /// anywhere also triggers the catalog setup through Db.Value.
        /// </summary>
        static SqlConnection Con() { return new SqlConnection(Db.Value); }

        /// <summary>
        /// Opens its own connection to the shared catalog for each query and closes it on return,
        /// so no test holds a connection between statements.
        /// </summary>
        static object Scalar(string sql, params object[] values)
        {
            using (var con = Con())
            {
                con.Open();
                var cmd = new SqlCommand(sql, con);
                // Values bind by position: the first becomes @p0, the second @p1. So Scalar("…
                // WHERE GSaleFactorId = @p0", invoice) sends invoice as a uniqueidentifier, the
                // type AddWithValue infers from a Guid.
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                // ExecuteScalar returns the first column of the first row, null when the query
                // yields no row, and DBNull when that column holds NULL.
                return cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void SetNewDataChangeRunsEveryStepAndCreatesItsTables()
        {
            // Reading Db.Value here makes this test run the setup itself if it is the first to
            // touch the catalog, so Steps is filled before it is counted.
            Assert.NotNull(Db.Value);
            // A count other than 603 means the recorded run reported more or fewer times than this
            // test knows of.
            Assert.Equal(603, Steps.Count);
            // The last report must show done equal to total, 602 of 602, under the named final
            // step.
            Assert.Equal("602/602 CreateTorrevanExcelImporterV1", Steps.Last());
            // COUNT(*) always yields one row, so NotNull holds whenever the table exists. A table
            // the update did not create makes the query throw a SqlException, which fails the
            // test.
            foreach (var table in new[] { "EbtalReason", "CRMMoshkelKala", "CRMMoshkelZaheri", "CRMLavazemJanebi", "BOForms", "Workflow", "CRMReceptionB2B", "TUA_MenuNew" })
                Assert.NotNull(Scalar("SELECT COUNT(*) FROM [dbo].[" + table + "]"));
        }

        // An older database whose link rows point at their order item, chattel, job order, request, message, service type,
        // operation grouping and work shift by integer keys: the update turns each link into its target's uniqueidentifier.
        [Fact]
        public void AnUpdatedDatabaseKeepsTheLinksItsRowsHeldByIntegerKeys()
        {
            // This test uses its own catalog, named Dx004Old_ plus ticks, so the integer-keyed
            // tables it creates never meet the shared catalog that Db builds.
            var sb = new SqlConnectionStringBuilder(DorsanexConnectionManager.Decript(ConfigurationManager.ConnectionStrings["SQLCON"].ConnectionString))
            { InitialCatalog = "Dx004Old_" + DateTime.Now.Ticks };
            // One Guid per link target. Each is stored against the integer key that a link row
            // names, so after the update every link can be checked against the exact Guid it
            // should carry.
            Guid item = Guid.NewGuid(), chattel = Guid.NewGuid(), order = Guid.NewGuid(), request = Guid.NewGuid(), message = Guid.NewGuid();
            Guid service = Guid.NewGuid(), grouping = Guid.NewGuid(), shift = Guid.NewGuid();
            // Works like Scalar but is bound to this test's catalog. It serves DDL as well, where
            // ExecuteScalar returns null and the result is ignored.
            Func<string, object[], object> run = (sql, values) =>
            {
                using (var con = new SqlConnection(sb.ConnectionString))
                {
                    con.Open();
                    var cmd = new SqlCommand(sql, con);
                    for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                    return cmd.ExecuteScalar();
                }
            };
            // Each target table pairs an integer key with a Guid column whose name adds a G
            // prefix. The assertions read Guid columns of those same names from the link tables.
            foreach (string sql in new[] {
                "CREATE TABLE [dbo].[tblOrderStockItems] ([OrderStockItemsID] [int] NOT NULL, [GOrderStockItemsID] [uniqueidentifier] NOT NULL)",
                "CREATE TABLE [dbo].[ChattelsInfo] ([ChattelsID] [int] NOT NULL, [GChattelsID] [uniqueidentifier] NOT NULL)",
                "CREATE TABLE [dbo].[Relation_orderStockItem_ChattelsInfo] ([OrderStockItemsID] [int] NULL, [ChattelsID] [int] NULL)",
                "CREATE TABLE [dbo].[NetJobOrder] ([NetJobOrderID] [int] NOT NULL, [GNetJobOrderID] [uniqueidentifier] NOT NULL)",
                "CREATE TABLE [dbo].[NetRequest] ([NetRequestID] [int] NOT NULL, [GNetRequestID] [uniqueidentifier] NOT NULL)",
                "CREATE TABLE [dbo].[NetJobOrderRequest] ([GNetJobOrderRequestID] [uniqueidentifier] NOT NULL, [NetJobOrderID] [int] NULL, [NetRequestID] [int] NULL)",
                "CREATE TABLE [dbo].[Messages] ([MessageID] [int] NOT NULL, [GMessageID] [uniqueidentifier] NOT NULL)",
                "CREATE TABLE [dbo].[MessageAttachedFiles] ([GAttachedFilesID] [uniqueidentifier] NOT NULL, [MessageID] [int] NULL)",
                "CREATE TABLE [dbo].[NetServicesTypes] ([ServicesTypesID] [int] NOT NULL, [GServicesTypesID] [uniqueidentifier] NOT NULL)",
                "CREATE TABLE [dbo].[OperationsGrouping] ([OperationsGroupingID] [int] NOT NULL, [GOperationsGroupingID] [uniqueidentifier] NOT NULL)",
                "CREATE TABLE [dbo].[WorkShift] ([WorkShiftId] [int] NOT NULL, [GWorkShiftId] [uniqueidentifier] NOT NULL)",
                "CREATE TABLE [dbo].[NetJobOrderSpecifications] ([GNetJobOrderSpecificationsID] [uniqueidentifier] NOT NULL, [NetJobOrderID] [int] NULL, [ServicesTypesID] [int] NULL, [OperationGroupingID] [int] NULL, [WorkShiftID] [int] NULL)" })
                run(sql, new object[0]);
            // Decoy rows sit beside the real targets: order item 6 and chattel 9 carry random
            // Guids. So the link (7, 8) can only match item and chattel if each key is looked up
            // in its own table.
            run("INSERT INTO [dbo].[tblOrderStockItems] VALUES (6, NEWID()), (7, @p0) INSERT INTO [dbo].[ChattelsInfo] VALUES (8, @p1), (9, NEWID()) " +
                "INSERT INTO [dbo].[Relation_orderStockItem_ChattelsInfo] VALUES (7, 8) INSERT INTO [dbo].[NetJobOrder] VALUES (3, @p2) INSERT INTO [dbo].[NetRequest] VALUES (4, @p3) " +
                "INSERT INTO [dbo].[NetJobOrderRequest] VALUES (NEWID(), 3, 4) INSERT INTO [dbo].[Messages] VALUES (5, @p4) INSERT INTO [dbo].[MessageAttachedFiles] VALUES (NEWID(), 5)",
                new object[] { item, chattel, order, request, message });
            // Worked case for the specification row (3, 2, 3, 4): job order 3 gives order and
            // service type 2 gives service. Grouping 3 gives grouping, not the random Guid of
            // grouping 2, whose key equals the service type's. Shift 4 gives shift. A lookup that
            // took the wrong key or table would miss the single row the last assertion looks for.
            run("INSERT INTO [dbo].[NetServicesTypes] VALUES (2, @p0) INSERT INTO [dbo].[OperationsGrouping] VALUES (2, NEWID()), (3, @p1) INSERT INTO [dbo].[WorkShift] VALUES (4, @p2) " +
                "INSERT INTO [dbo].[NetJobOrderSpecifications] VALUES (NEWID(), 3, 2, 3, 4)", new object[] { service, grouping, shift });
            // The callback discards its reports, leaving the shared Steps list untouched.
            new FixTables(sb.ConnectionString, Guid.NewGuid()).SetNewDataChange(Path.GetTempPath(), (d, t, n) => { });
            // Each count must be exactly 1: the one link row, found by the Guids of all its
            // targets.
            Assert.Equal(1, Convert.ToInt32(run("SELECT COUNT(*) FROM [dbo].[Relation_orderStockItem_ChattelsInfo] WHERE GOrderStockItemsID = @p0 AND GChattelsID = @p1", new object[] { item, chattel })));
            Assert.Equal(1, Convert.ToInt32(run("SELECT COUNT(*) FROM [dbo].[NetJobOrderRequest] WHERE GNetJobOrderID = @p0 AND GNetRequestID = @p1", new object[] { order, request })));
            Assert.Equal(1, Convert.ToInt32(run("SELECT COUNT(*) FROM [dbo].[MessageAttachedFiles] WHERE GMessageID = @p0", new object[] { message })));
            Assert.Equal(1, Convert.ToInt32(run("SELECT COUNT(*) FROM [dbo].[NetJobOrderSpecifications] WHERE GNetJobOrderID = @p0 AND GServicesTypesID = @p1 AND GOperationGroupingID = @p2 AND GWorkShiftID = @p3",
                new object[] { order, service, grouping, shift })));
        }

        [Fact]
        public void CrmComplaintTypesAreSavedChangedAndDeleted()
        {
            // Insert returns the new row's Guid key, which every later call uses. Each call gets a
            // fresh connection from Con.
            Guid id = CRMMoshkelKalaDAL.Insert("Broken seal", Con());
            Assert.Equal("Broken seal", CRMMoshkelKalaDAL.Select(id, Con()).MoshkelKalaTitle);
            CRMMoshkelKalaDAL.Update(id, "Cracked case", Con());
            Assert.Contains(CRMMoshkelKalaDAL.SelectAll(Con()), m => m.GMoshkelKalaID == id && m.MoshkelKalaTitle == "Cracked case");
            CRMMoshkelKalaDAL.Delete(id, Con());
            // After Delete the key must be absent from what SelectAll returns.
            Assert.DoesNotContain(CRMMoshkelKalaDAL.SelectAll(Con()), m => m.GMoshkelKalaID == id);

            // The same insert-then-select round trip for CRMMoshkelZaheriDAL, checking the title
            // read back under its own property name.
            Guid z = CRMMoshkelZaheriDAL.Insert("Scratched", Con());
            Assert.Equal("Scratched", CRMMoshkelZaheriDAL.Select(z, Con()).MoshkelZaheriTitle);
            // Named with its full namespace because both imported namespaces contain a BOFormsDAL.
            // This one reads back a LavazemJanebiTitle, while the BPMS one used by the workflow
            // tests takes three strings.
            Guid l = Dorsanex.Data.BOFormsDAL.Insert("Charger", Con());
            Assert.Equal("Charger", Dorsanex.Data.BOFormsDAL.Select(l, Con()).LavazemJanebiTitle);
        }

        [Fact]
        public void TransferLocationIsKeptWhileAPreFactorUsesIt()
        {
            // TransferLocationCode is an IDENTITY column, so Insert hands back the generated
            // integer. The two rows get two distinct codes, one to be referenced and one left
            // free.
            int used = TransferLocationDAL.Insert("Depot A", Con());
            int free = TransferLocationDAL.Insert("Depot B", Con());
            Assert.Equal("Depot A", TransferLocationDAL.Select(used, Con()).TransferLocationName);
            using (var con = Con())
            {
                con.Open();
                // One pre-invoice row now refers to the first code, which is all that sets it
                // apart from the second.
                var cmd = new SqlCommand("INSERT INTO [dbo].[PreFactorMaster] (GPreFactorMasterID, TransferLocationCode) VALUES (@g, @c)", con);
                cmd.Parameters.AddWithValue("@g", Guid.NewGuid()); cmd.Parameters.AddWithValue("@c", used);
                cmd.ExecuteNonQuery();
            }
            // Both deletes are issued the same way and neither is expected to throw. The outcome
            // shows in what remains: the used code stays listed and the free one is gone.
            TransferLocationDAL.Delete(used, Con());
            TransferLocationDAL.Delete(free, Con());
            var left = TransferLocationDAL.SelectAll(Con()).Select(m => m.TransferLocationCode).ToList();
            Assert.Contains(used, left);
            Assert.DoesNotContain(free, left);
        }

        [Fact]
        public void ContractTypeCanBeDeletedOnlyWhileNoContractUsesIt()
        {
            // Insert takes a model with only the title set and returns the generated Guid.
            Guid type = PeymanContractTypeDAL.Insert(new PeymanContractTypeModel { PeymanContractTypeTitle = "Service" }, Con());
            Assert.Equal("Service", PeymanContractTypeDAL.Select(type, Con()).PeymanContractTypeTitle);
            // With no contract naming the type, CanDelete is true. The raw insert below adds one
            // PeymanContract row whose GContractTypeID is the type, after which it must turn
            // false.
            Assert.True(PeymanContractTypeDAL.CanDelete(type, Con()));
            using (var con = Con())
            {
                con.Open();
                var cmd = new SqlCommand("INSERT INTO [dbo].[PeymanContract] (GPeymanContractID, GContractTypeID) VALUES (NEWID(), @t)", con);
                cmd.Parameters.AddWithValue("@t", type);
                cmd.ExecuteNonQuery();
            }
            Assert.False(PeymanContractTypeDAL.CanDelete(type, Con()));
        }

        [Fact]
        public void GuaranteeBatchNumbersFollowTheHighestOfTheYear()
        {
            // Next numbers are six digits, zero-padded, per year. With no batch in 1398 the first
            // is 000001. After a batch numbered 000041 the next is 000042, one above the highest.
            // Year 1399 still starts at 000001 because the 1398 batch does not count there.
            Assert.Equal("000001", TazaminDarParMasterDAL.SelectNextNo(1398, Con()));
            Assert.NotEqual(Guid.Empty, TazaminDarParMasterDAL.Insert(new TazaminDarParMasterModel { MasterTazminNo = "000041", AccYear = 1398, TazminDarParKindCode = 1 }, Con()));
            Assert.Equal("000042", TazaminDarParMasterDAL.SelectNextNo(1398, Con()));
            Assert.Equal("000001", TazaminDarParMasterDAL.SelectNextNo(1399, Con()));
        }

        [Fact]
        public void ANewActiveWorkflowReplacesTheFormsActiveOne()
        {
            // This BOFormsDAL is the BPMS one. Its second string becomes the FormName that
            // SelectByGFormIDActive reports with the active workflow.
            Guid form = Dorsanex.Data.Domain.BPMS.BOFormsDAL.Insert("F1", "Orders", "", Con());
            // Both workflows are saved for the same form with the active flag true. The later
            // insert must become the active one and the earlier must be read back inactive.
            Guid first = WorkflowDAL.Insert(form, new byte[] { 1 }, "v1", Guid.NewGuid(), true, Con());
            Guid second = WorkflowDAL.Insert(form, new byte[] { 2 }, "v2", Guid.NewGuid(), true, Con());
            WorkflowModel active = WorkflowDAL.SelectByGFormIDActive(form, Con());
            Assert.Equal(second, active.GWorkflowID);
            Assert.Equal("Orders", active.FormName);
            Assert.False(WorkflowDAL.Select(first, Con()).Active);
        }

        [Fact]
        public void AWorkflowMadeActiveByAnUpdateReplacesTheFormsActiveOne()
        {
            Guid form = Dorsanex.Data.Domain.BPMS.BOFormsDAL.Insert("F2", "Invoices", "", Con());
            Guid first = WorkflowDAL.Insert(form, new byte[] { 1 }, "v1", Guid.NewGuid(), true, Con());
            // The second workflow is inserted inactive and then made active through Update with
            // the same form, body and version. Update must switch the first off just as a second
            // active insert does.
            Guid second = WorkflowDAL.Insert(form, new byte[] { 2 }, "v2", Guid.NewGuid(), false, Con());
            WorkflowDAL.Update(second, form, new byte[] { 2 }, "v2", Guid.NewGuid(), true, Con());
            Assert.Equal(second, WorkflowDAL.SelectByGFormIDActive(form, Con()).GWorkflowID);
            Assert.False(WorkflowDAL.Select(first, Con()).Active);
        }

        [Fact]
        public void AStockTransfersMessageFieldsReadItsNumberAndDate()
        {
            Guid order = Guid.NewGuid();
            var values = new List<string>();
            // tblOrderStock is made here and dropped in the finally block. Other tests create a
            // table of the same name with other columns, and CREATE TABLE fails on a name that
            // exists.
            Exec("CREATE TABLE [dbo].[tblOrderStock] ([GOrderStockID] [uniqueidentifier] NOT NULL, [OrderStockNo] [nvarchar](20) NULL, [OrderStockDate] [nvarchar](10) NULL)");
            try
            {
                // One stock-transfer row whose number and date the two seeded queries must return.
                Exec("INSERT INTO [dbo].[tblOrderStock] (GOrderStockID, OrderStockNo, OrderStockDate) VALUES (@p0, N'000007', N'1403/02/01')", order);
                // The seeded number and date fields of the stock-transfer action, run as a message runs them.
                foreach (string field in new[] { "e02e4687-cbba-471c-a3a6-7c01d4adb7ee", "1b0a4e00-5330-4851-a139-81a5732b9983" })
                    using (var con = Con())
                    {
                        con.Open();
                        // The FieldQuery text stored by the update is run as its own command. It
                        // takes the record's key through @GID, so that name is bound here rather
                        // than the positional @p0 of the helpers.
                        var cmd = new SqlCommand(Scalar("SELECT FieldQuery FROM [dbo].[SMSActionField] WHERE ActionFieldID = @p0", new Guid(field)).ToString(), con);
                        cmd.Parameters.AddWithValue("@GID", order);
                        // Convert.ToString gives an empty string for a null or DBNull result. So a
                        // query that finds no row fails the final comparison instead of throwing.
                        values.Add(Convert.ToString(cmd.ExecuteScalar()));
                    }
            }
            finally { Exec("DROP TABLE [dbo].[tblOrderStock]"); }
            // The values keep the order of the two field ids: number first, then date.
            Assert.Equal(new[] { "000007", "1403/02/01" }, values);
        }

        [Fact]
        public void TheMessageListOfReceiptsShowsEachReceiptsOwnCustomer()
        {
            // Two receipts, each with a different customer and sub-detail. A listing that paired a
            // receipt with the wrong customer shows up as a mismatch in one of the two lookups.
            Guid r1 = Guid.NewGuid(), r2 = Guid.NewGuid(), c1 = Guid.NewGuid(), c2 = Guid.NewGuid(), s1 = Guid.NewGuid(), s2 = Guid.NewGuid();
            var listed = new Dictionary<Guid, Guid>();
            // The three tables carry just a few columns. The data makes each customer's
            // GSubDetailID equal its receipt line's GTafzilID, the only value customer and receipt
            // share.
            Exec("CREATE TABLE [dbo].[tblCustomer] ([GCustomerID] [uniqueidentifier] NOT NULL, [GSubDetailID] [uniqueidentifier] NULL)");
            Exec("CREATE TABLE [dbo].[tblDaryaft] ([GDaryaftID] [uniqueidentifier] NOT NULL, [DaryaftDate] [nvarchar](10) NULL)");
            Exec("CREATE TABLE [dbo].[DaryaftDetail] ([GDaryaftID] [uniqueidentifier] NULL, [GTafzilID] [uniqueidentifier] NULL)");
            try
            {
                Exec("INSERT INTO [dbo].[tblCustomer] (GCustomerID, GSubDetailID) VALUES (@p0, @p1), (@p2, @p3)", c1, s1, c2, s2);
                Exec("INSERT INTO [dbo].[tblDaryaft] (GDaryaftID, DaryaftDate) VALUES (@p0, N'1403/03/01'), (@p1, N'1403/03/02')", r1, r2);
                Exec("INSERT INTO [dbo].[DaryaftDetail] (GDaryaftID, GTafzilID) VALUES (@p0, @p1), (@p2, @p3)", r1, s1, r2, s2);
                using (var con = Con())
                {
                    con.Open();
                    // The seeded listing of the receipt action: receipt, customer, date.
                    var cmd = new SqlCommand(Scalar("SELECT Query FROM [dbo].[SMSActionTable] WHERE ActionTableID = '95605aa4-ca5c-41c5-a4b3-021459cf7e8e'").ToString(), con);
                    // Column 0 must hold the receipt's Guid and column 1 the customer's, both
                    // parsed from their text. A later row for the same receipt overwrites the
                    // earlier one in the dictionary.
                    using (var r = cmd.ExecuteReader())
                        while (r.Read()) listed[new Guid(r[0].ToString())] = new Guid(r[1].ToString());
                }
            }
            finally { Exec("DROP TABLE [dbo].[tblCustomer] DROP TABLE [dbo].[tblDaryaft] DROP TABLE [dbo].[DaryaftDetail]"); }
            // A receipt absent from the listing makes the indexer throw KeyNotFoundException,
            // failing the test as a wrong customer would.
            Assert.Equal(c1, listed[r1]);
            Assert.Equal(c2, listed[r2]);
        }

        [Fact]
        public void APaymentsDebitLineTakesItsCostEntrysFifthAndSixthSubDetails()
        {
            // sub5 and sub6 are stored nowhere but in the cost entry's row, and the payment is
            // saved with its own sub-detail arguments null. So any sub5 or sub6 on the debit line
            // can only have come from the cost entry.
            Guid cost = Guid.NewGuid(), sub5 = Guid.NewGuid(), sub6 = Guid.NewGuid(), voucher = Guid.NewGuid();
            // The voucher columns that the payment's save procedure writes.
            Exec("ALTER TABLE [dbo].[tblSanad] ADD [SanadDate] [nvarchar](10) NULL, [SanadDesc] [nvarchar](500) NULL, [LastUpdatedBy] [uniqueidentifier] NULL, [LastUpdatedDate] [nvarchar](10) NULL");
            // The line columns the payment procedure fills, among them GSubDetailID5 and
            // GSubDetailID6 read back below. They stay on the shared table after the test.
            Exec("ALTER TABLE [dbo].[tblSanadrad] ADD [GAccID] [uniqueidentifier] NULL, [Debit] [decimal](18, 0) NULL, [Credit] [decimal](18, 0) NULL, [AccKind] [nvarchar](10) NULL, [SerialId] [int] NULL, [Description] [nvarchar](1500) NULL, " +
                "[GSubDetailID] [uniqueidentifier] NULL, [GSubDetailID5] [uniqueidentifier] NULL, [GSubDetailID6] [uniqueidentifier] NULL, [GCurrencyTypeID] [uniqueidentifier] NULL, [CurrencyPrice] [decimal](18, 0) NULL, [CurrencyRate] [decimal](18, 0) NULL");
            // A cost entry whose debit takes its own sub-details on levels 4, 5 and 6 (kind 1).
            Exec("INSERT INTO [dbo].[FOCostInfo] (GFOCostInfoID, FOCostCode, FOCostName, GAccID, SubDetailKindCode, GSubDetailID, SubDetailKindCode5, GSubDetailID5, SubDetailKindCode6, GSubDetailID6, OnKala, OnMahmoleh, FOCostKindCode) " +
                "VALUES (@p0, N'C1', N'Freight', NEWID(), 1, NEWID(), 1, @p1, 1, @p2, 0, 0, 1)", cost, sub5, sub6);
            // The voucher exists before the call, with OperKind 113 and year 1403. Its Guid is
            // passed as @GSanadID, and the assertions look for the debit line under that voucher.
            Exec("INSERT INTO [dbo].[tblSanad] (GSanadID, OperKind, FinancialYear) VALUES (@p0, 113, 1403)", voucher);
            Exec("EXEC [dbo].[usp_MuPayInsertUpdate] @GMuPayID = NULL, @GFOCostInfoID = @p0, @MuPayMahmooleID = NEWID(), @GMuPayKalaID = NEWID(), @PayDate = N'1403/05/01', @PayPrice = 1000, " +
                "@PardakhtTypeCode = 4, @GBankID = NULL, @GTankhahID = NULL, @GCashID = NULL, @GMoeinID = NEWID(), @GSubDetailID = NULL, @GSubDetailID5 = NULL, @GSubDetailID6 = NULL, @GSanadID = @p1, " +
                "@Descript = N'Freight', @CreatedBy = N'u1', @CreatedDate = N'1403/05/01', @LastUpdatedBy = N'u1', @LastUpdatedDate = N'1403/05/01', @GCreatedBy = NULL, @GLastUpdatedBy = NULL", cost, voucher);
            // Both reads take the first line with a positive debit. If there is none, Scalar
            // returns null and ToString throws, failing the test.
            string debit = "FROM [dbo].[tblSanadrad] WHERE GSanadID = @p0 AND Debit > 0";
            Assert.Equal(sub5, new Guid(Scalar("SELECT GSubDetailID5 " + debit, voucher).ToString()));
            Assert.Equal(sub6, new Guid(Scalar("SELECT GSubDetailID6 " + debit, voucher).ToString()));
        }

        [Fact]
        public void UserAccessIsTheGroupsAccessOrNoneAtAll()
        {
            using (var con = Con())
            {
                con.Open();
                // User u1 belongs to group 7, which holds the eight-character access string for
                // menu M10. u2 belongs to no group.
                new SqlCommand("INSERT INTO [dbo].[TUA_GroupUser] (gCode, uID) VALUES (7, 'u1')", con).ExecuteNonQuery();
                new SqlCommand("INSERT INTO [dbo].[TUA_GroupMenuAccess] (gCode, mCode, aType) VALUES (7, 'M10', '11110000')", con).ExecuteNonQuery();
            }
            // SetUserAccess must return the group's string unchanged for a member. For a user
            // without a group it must return the same length of zeros, not an error or an empty
            // string.
            Assert.Equal("11110000", Dorsanex.Data.UserAccessDAL.SetUserAccess("M10", "u1", Con()));
            Assert.Equal("00000000", Dorsanex.Data.UserAccessDAL.SetUserAccess("M10", "u2", Con()));
        }

        [Fact]
        public void TheNextUpdateKeepsTheSalaryTaxVouchersStoredSinceTheFirst()
        {
            Guid voucher = Guid.NewGuid();
            using (var con = Con())
            {
                con.Open();
                // A voucher of OperKind 203 for 1404 with one line, written before the rerun. Both
                // statements share the @g parameter in one batch.
                var cmd = new SqlCommand("INSERT INTO [dbo].[tblSanad] (GSanadID, OperKind, FinancialYear) VALUES (@g, 203, 1404) INSERT INTO [dbo].[tblSanadrad] (GSanadradID, GSanadID) VALUES (NEWID(), @g)", con);
                cmd.Parameters.AddWithValue("@g", voucher);
                cmd.ExecuteNonQuery();
            }
            // The whole update runs a second time on the shared catalog, without a progress
            // callback, so Steps keeps the setup run's count.
            new FixTables(Db.Value, Guid.NewGuid()).SetNewDataChange(Path.GetTempPath());
            using (var con = Con())
            {
                con.Open();
                // Both counts come back in one scalar as their sum. 2 means the voucher row and
                // its line survived, 1 + 1; a removed voucher or line gives less.
                var cmd = new SqlCommand("SELECT (SELECT COUNT(*) FROM [dbo].[tblSanad] WHERE GSanadID = @g) + (SELECT COUNT(*) FROM [dbo].[tblSanadrad] WHERE GSanadID = @g)", con);
                cmd.Parameters.AddWithValue("@g", voucher);
                Assert.Equal(2, Convert.ToInt32(cmd.ExecuteScalar()));
            }
        }

        // Base tables of the cost-allocation (ABC) views that the update reads but does not create, made once.
        static readonly Lazy<bool> AbcBase = new Lazy<bool>(() =>
        {
            using (var con = Con())
            {
                con.Open();
                // Code 1 is the one center type inserted, and NewCenter files every center under
                // it.
                foreach (string sql in new[] {
                    "CREATE TABLE [dbo].[tblSubDetailGroup] ([GSubDetailID] [uniqueidentifier] NOT NULL, [SubDetailCode] [nvarchar](20) NULL, [SubDetailName] [nvarchar](100) NULL)",
                    "CREATE TABLE [dbo].[CenterBaseType] ([CenterBaseTypeCode] [int] NOT NULL, [CenterBaseTypeTitle] [nvarchar](50) NULL)",
                    "CREATE TABLE [dbo].[tblCenterBase] ([GcbID] [uniqueidentifier] NOT NULL, [GSubDetailID] [uniqueidentifier] NULL, [CenterBaseTypeCode] [int] NULL)",
                    "CREATE TABLE [dbo].[ProjectInfo] ([GProjectInfoID] [uniqueidentifier] NOT NULL, [GSubDetailID] [uniqueidentifier] NULL)",
                    "CREATE TABLE [dbo].[tblCoding] ([GAccID] [uniqueidentifier] NOT NULL, [GParentID] [uniqueidentifier] NULL, [AccCode] [nvarchar](20) NULL, [AccName] [nvarchar](100) NULL)",
                    "INSERT INTO [dbo].[CenterBaseType] (CenterBaseTypeCode, CenterBaseTypeTitle) VALUES (1, N'Production')" })
                    new SqlCommand(sql, con).ExecuteNonQuery();
            }
            // The value is always true. Tests assert on it just to force the tables into being
            // before they use them, and Lazy keeps an exception from here and throws it again on
            // each later read.
            return true;
        });

        /// <summary>
        /// Like Scalar without a result. It can run several statements in one batch, which the
        /// tests use to drop several tables at once.
        /// </summary>
        static void Exec(string sql, params object[] values)
        {
            using (var con = Con())
            {
                con.Open();
                var cmd = new SqlCommand(sql, con);
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Makes a sub-detail whose code and name are both the given code, and a center of type 1
        /// pointing at it, and returns the center's Guid. Callers that need the sub-detail read it
        /// back from tblCenterBase.
        /// </summary>
        static Guid NewCenter(string code)
        {
            Guid center = Guid.NewGuid(), sub = Guid.NewGuid();
            Exec("INSERT INTO [dbo].[tblSubDetailGroup] (GSubDetailID, SubDetailCode, SubDetailName) VALUES (@p0, @p1, @p1)", sub, code);
            Exec("INSERT INTO [dbo].[tblCenterBase] (GcbID, GSubDetailID, CenterBaseTypeCode) VALUES (@p0, @p1, 1)", center, sub);
            return center;
        }

        [Fact]
        public void ACentersZaribCountsItsPeriodTotalOnceForSeveralAccountKinds()
        {
            // Forces the ABC base tables so that NewCenter has tblSubDetailGroup and tblCenterBase
            // to write into.
            Assert.True(AbcBase.Value);
            Guid period = Guid.NewGuid(), header = Guid.NewGuid(), detail = Guid.NewGuid();
            Guid center = NewCenter("C-Z");
            // The center's Guid goes into the SQL as text. Guid.ToString gives the hyphenated form
            // that SQL Server reads as a uniqueidentifier literal.
            Guid sub = new Guid(Scalar("SELECT GSubDetailID FROM [dbo].[tblCenterBase] WHERE GcbID = '" + center + "'").ToString());
            // Two account kinds of the center, each with 50 percent used; the center's period total is 1000.
            Exec("INSERT INTO [dbo].[ABCAccKind] (GAccKindID, AccKindCode, AccKindName, CostKindCode) VALUES (NEWID(), N'71', N'Wages', 1), (NEWID(), N'72', N'Overhead', 2)");
            Exec("INSERT INTO [dbo].[ABCZaribSahmDahande] (ABCZaribSahmDahandeId, GDoreMaliID, Olaviat, GCbId, AccKindCode, GTashimMabnaID, UsedPercent, Remain) VALUES (NEWID(), @p0, 1, @p1, 71, NEWID(), 50, 0), (NEWID(), @p0, 2, @p1, 72, NEWID(), 50, 0)", period, center);
            // The report row carries the 1000 for this period and center and names the center's
            // sub-detail as its GTafzilID5.
            Exec("INSERT INTO [dbo].[ABCDoreMaliReport] (GDoreMaliReportID, GDoreMaliID, GCenterProjectID, GAccKindID, GAccID, GTafzilID, GTafzilID5, GTafzilID6, RemainPrice, EnterPrice) VALUES (NEWID(), @p0, @p1, NEWID(), NEWID(), NEWID(), @p2, NEWID(), 1000, 0)", period, center, sub);
            // The detail row starts at Zarib 0 and is the one the procedure must fill. Its header
            // Guid is passed to the procedure but no header row with it is inserted in this test.
            Exec("INSERT INTO [dbo].[ABCDirectZaribSahmGiriDetail] (ABCDirectZaribSahmGiriDetailId, ABCDirectZaribSahmGiriId, GCbId, Zarib, ZaribPercent) VALUES (@p0, @p1, @p2, 0, 0)", detail, header, center);
            using (var con = Con())
            {
                con.Open();
                var cmd = new SqlCommand("usp_ABCDirectZaribSahmGiriCalculateZaribDetail", con) { CommandType = System.Data.CommandType.StoredProcedure };
                cmd.Parameters.AddWithValue("@ABCDirectZaribSahmGiriId", header);
                cmd.Parameters.AddWithValue("@GDoreMaliId", period);
                cmd.ExecuteNonQuery();
            }
            // Expected 500 is 50 percent of the single 1000. Taking the total once for each of the
            // two account-kind rows at 50 percent would give 1000 instead.
            Assert.Equal(500m, Convert.ToDecimal(Scalar("SELECT Zarib FROM [dbo].[ABCDirectZaribSahmGiriDetail] WHERE ABCDirectZaribSahmGiriDetailId = '" + detail + "'")));
        }

        [Fact]
        public void ACentersDirectCostIsAllocatedOnceWhenItStandsInTwoAllocationOrders()
        {
            Assert.True(AbcBase.Value);
            Guid period = Guid.NewGuid(), kind = Guid.NewGuid(), acc = Guid.NewGuid(), parent = Guid.NewGuid(), order = Guid.NewGuid(), header = Guid.NewGuid();
            // Two centers from NewCenter: the giver holds the cost, the taker receives a share of
            // it.
            Guid giver = NewCenter("C-G"), taker = NewCenter("C-T");
            // A parent account 81 and its child 8101; the report row books the cost on the child.
            Exec("INSERT INTO [dbo].[tblCoding] (GAccID, GParentID, AccCode, AccName) VALUES (@p0, NULL, N'81', N'Costs'), (@p1, @p0, N'8101', N'Wages')", parent, acc);
            Exec("INSERT INTO [dbo].[ABCAccKind] (GAccKindID, AccKindCode, AccKindName, CostKindCode, DataResourceCode) VALUES (@p0, N'73', N'Wages', 1, 1)", kind);
            // The giver's report row: direct cost 1000 under kind 73 and account 8101, with every
            // other price 0.
            Exec("INSERT INTO [dbo].[ABCTashimReport] (GABCTashimReportID, GDoreMaliID, GCenterProjectID, GAccKindID, CostKindCode, DataResourceCode, GAccID, GTafzilID, GTafzilID5, GTafzilID6, DirectPaymentPrice, DirectSarbarPrice, DirectCostPrice, OtherPaymentPrice, OtherSarbarPrice, OtherCostPrice) VALUES (NEWID(), @p0, @p1, @p2, 1, 1, @p3, NEWID(), NEWID(), NEWID(), 0, 0, 1000, 0, 0, 0)", period, giver, kind, acc);
            // The giving center stands in two allocation orders of the period.
            Exec("INSERT INTO [dbo].[ABCTashimOrderMaster] (GTashimOrderMasterID, GDoreMaliID, TashimPlaceCode) VALUES (@p0, @p1, 1)", order, period);
            Exec("INSERT INTO [dbo].[ABCTashimOrderDetail] (GTashimOrderDetailID, GTashimOrderMasterID, OrderNo, GcbID) VALUES (NEWID(), @p0, 1, @p1), (NEWID(), @p0, 2, @p1)", order, giver);
            // The giver's allocation header for kind 73, and one detail sending 25 percent (Zarib
            // 1) to the taker.
            Exec("INSERT INTO [dbo].[ABCDirectZaribSahmGiri] (ABCDirectZaribSahmGiriId, ABCZaribSahmDahandeId, GDoreMaliID, Olaviat, GCbId, AccKindCode, GTashimMabnaID) VALUES (@p0, NEWID(), @p1, 1, @p2, 73, NEWID())", header, period, giver);
            Exec("INSERT INTO [dbo].[ABCDirectZaribSahmGiriDetail] (ABCDirectZaribSahmGiriDetailId, ABCDirectZaribSahmGiriId, GCbId, Zarib, ZaribPercent) VALUES (NEWID(), @p0, @p1, 1, 25)", header, taker);
            using (var con = Con())
            {
                con.Open();
                var cmd = new SqlCommand("usp_ABCTashimReportInsertInDirect", con) { CommandType = System.Data.CommandType.StoredProcedure };
                cmd.Parameters.AddWithValue("@GDoreMaliID", period);
                cmd.ExecuteNonQuery();
            }
            // Worked numbers: 1000 at 25 percent is 250, both as the giver's allocated-out sum and
            // the taker's received sum. If each of the giver's two order rows drove its own
            // allocation, both sums would be 500.
            Assert.Equal(250m, Convert.ToDecimal(Scalar("SELECT SUM(TashimToOtherCostPrice) FROM [dbo].[ABCTashimReport] WHERE GDoreMaliID = '" + period + "' AND GCenterProjectID = '" + giver + "'")));
            Assert.Equal(250m, Convert.ToDecimal(Scalar("SELECT SUM(OtherCostPrice) FROM [dbo].[ABCTashimReport] WHERE GDoreMaliID = '" + period + "' AND GCenterProjectID = '" + taker + "'")));
        }

        [Fact]
        public void ADirectFactorIsDeletedByItsKeyAndAPeriodsFactorsByThePeriod()
        {
            Guid period = Guid.NewGuid(), one = Guid.NewGuid(), other = Guid.NewGuid();
            // Two factors of one period that differ in Olaviat and key. Deleting one by its key
            // must leave exactly the other, and deleting by period must then leave none.
            Exec("INSERT INTO [dbo].[ABCDirectZaribSahmGiri] (ABCDirectZaribSahmGiriId, ABCZaribSahmDahandeId, GDoreMaliID, Olaviat, GCbId, AccKindCode, GTashimMabnaID) VALUES (@p0, NEWID(), @p2, 1, NEWID(), 1, NEWID()), (@p1, NEWID(), @p2, 2, NEWID(), 1, NEWID())", one, other, period);
            Exec("EXEC usp_ABCDirectZaribSahmGiriDelete @ABCDirectZaribSahmGiriId = @p0", one);
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [dbo].[ABCDirectZaribSahmGiri] WHERE GDoreMaliID = @p0", period)));
            Exec("EXEC usp_ABCDirectZaribSahmGiriDeleteByGDoreMaliID @GDoreMaliID = @p0", period);
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [dbo].[ABCDirectZaribSahmGiri] WHERE GDoreMaliID = @p0", period)));
        }

        [Fact]
        public void RfmScoringPutsACustomerWithoutInvoicesInNoSegment()
        {
            // A customer (kind 2) with no sale invoice in the period: usp_RFMCustomerScore (the update's text) lists it, but in no segment (not as a newcomer).
            Guid cust = Guid.NewGuid();
            using (var con = Con())
            {
                con.Open();
                // The three tables are made with a few columns and no invoice rows, so the
                // customer has no sale invoice at all.
                foreach (string sql in new[] {
                    "CREATE TABLE [dbo].[tblCustomer] ([GCustomerID] [uniqueidentifier] NOT NULL, [CustNo] [nvarchar](50) NULL, [CustName] [nvarchar](250) NULL, [CustTypeCode] [int] NULL)",
                    "CREATE TABLE [dbo].[SaleFactorMaster] ([GSaleFactorMasterID] [uniqueidentifier] NOT NULL, [SaleFactorDate] [nvarchar](10) NULL, [GCustomerID] [uniqueidentifier] NULL, [SaleFactorStatusCode] [int] NULL)",
                    "CREATE TABLE [dbo].[SaleFactorDetail] ([GSaleFactorMasterID] [uniqueidentifier] NULL, [Quantity] [decimal](18, 4) NULL, [UnitPrice] [decimal](18, 0) NULL, [Discount] [decimal](18, 0) NULL, [Discount_Koli] [decimal](18, 0) NULL, [OtherCost_Koli] [decimal](18, 0) NULL)" })
                    new SqlCommand(sql, con).ExecuteNonQuery();
                // A customer of CustTypeCode 2, numbered rfm0, the only row of the new
                // tblCustomer.
                var cmd = new SqlCommand("INSERT INTO [dbo].[tblCustomer] (GCustomerID, CustNo, CustName, CustTypeCode) VALUES (@c, 'rfm0', N'r', 2)", con);
                cmd.Parameters.AddWithValue("@c", cust);
                cmd.ExecuteNonQuery();
                // Scores the 1403 range; the results are read back from RFMCustomerScore by the
                // customer's Guid.
                new SqlCommand("EXEC [dbo].[usp_RFMCustomerScore] '1403/01/01', '1403/12/29'", con).ExecuteNonQuery();
                cmd = new SqlCommand("SELECT COUNT(*) FROM [dbo].[RFMCustomerScore] WHERE GCustID = @c", con);
                cmd.Parameters.AddWithValue("@c", cust);
                int listed = Convert.ToInt32(cmd.ExecuteScalar());
                // Counts the customer's score rows whose R, F and M scores together match a row of
                // TbBasicRFM. 0 means the scores fit no segment there.
                cmd = new SqlCommand("SELECT COUNT(*) FROM [dbo].[RFMCustomerScore] AS rfm INNER JOIN [dbo].[TbBasicRFM] AS tb ON tb.RScore = rfm.RScore AND tb.FScore = rfm.FScore AND tb.MScore = rfm.MScore WHERE rfm.GCustID = @c", con);
                cmd.Parameters.AddWithValue("@c", cust);
                int segments = Convert.ToInt32(cmd.ExecuteScalar());
                // Dropped again, so that a later update in this catalog runs as it did without them.
                new SqlCommand("DROP TABLE [dbo].[tblCustomer] DROP TABLE [dbo].[SaleFactorMaster] DROP TABLE [dbo].[SaleFactorDetail]", con).ExecuteNonQuery();
                // Both counts are read before the tables are dropped and asserted after. A failed
                // assertion therefore still leaves the catalog without the tables.
                Assert.Equal(1, listed);
                Assert.Equal(0, segments);
            }
        }

        // usp_RetBuySanadChange as the update's step writes it, on tables the test makes (and drops again) and on
        // the columns it adds to tblSanadrad: a purchase return whose sums differ rebuilds its own voucher only.
        [Fact]
        public void AReturnVoucherRebuildLeavesOtherVouchersLinesWithoutAccount()
        {
            // The return order, its warehouse, its voucher, and an unrelated voucher whose line
            // must stay.
            Guid order = Guid.NewGuid(), inv = Guid.NewGuid(), voucher = Guid.NewGuid(), other = Guid.NewGuid();
            foreach (string sql in new[] {
                "CREATE TABLE [dbo].[tblOrderStock] ([GOrderStockID] [uniqueidentifier] NOT NULL, [GInvID] [uniqueidentifier] NULL, [OrderStockNo] [nvarchar](10) NULL, [AtfNo] [nvarchar](10) NULL, [OrderStockDate] [nvarchar](10) NULL, [FinancialYear] [int] NULL, [GSanadID] [uniqueidentifier] NULL, [GReturnBuyAccID] [uniqueidentifier] NULL, [GTafzilID] [uniqueidentifier] NULL, [GTafzilID5] [uniqueidentifier] NULL, [GTafzilID6] [uniqueidentifier] NULL)",
                "CREATE TABLE [dbo].[tblInv] ([GInvID] [uniqueidentifier] NOT NULL, [GAccID] [uniqueidentifier] NULL, [GTafzilID] [uniqueidentifier] NULL, [GTafzilID5] [uniqueidentifier] NULL, [GTafzilID6] [uniqueidentifier] NULL)",
                "CREATE TABLE [dbo].[tblGlobalValue] ([FinancialYear] [int] NULL, [AccYear] [int] NULL, [GVATAccID] [uniqueidentifier] NULL, [GAvarezAccID] [uniqueidentifier] NULL, [EarnedSubDetail4] [int] NULL, [EarnedSubDetail5] [int] NULL, [EarnedSubDetail6] [int] NULL, [GEarnedAccID] [uniqueidentifier] NULL, [GEarnedSubDetailId] [uniqueidentifier] NULL, [GEarnedSubDetailId5] [uniqueidentifier] NULL, [GEarnedSubDetailId6] [uniqueidentifier] NULL)",
                "ALTER TABLE [dbo].[tblSanadrad] ADD [Debit] [decimal](18, 0) NULL, [Credit] [decimal](18, 0) NULL, [Description] [nvarchar](1000) NULL, [GAccID] [uniqueidentifier] NULL, [GSubDetailID] [uniqueidentifier] NULL, [GSubDetailID5] [uniqueidentifier] NULL, [GSubDetailID6] [uniqueidentifier] NULL, [AccKind] [int] NULL",
                "CREATE PROCEDURE [dbo].[usp_RetBuySanadChange] AS SELECT 1" })
                Exec(sql);
            // The private step is found by name and invoked with no arguments on a new FixTables
            // for the shared catalog. The placeholder made above lets it act on an existing
            // procedure, so the EXEC below runs the step's version, not the SELECT 1.
            typeof(FixTables).GetMethod("usp_RetBuySanadChange", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(new FixTables(Db.Value, Guid.NewGuid()), null);
            // Global values for 1404 with GVATAccID, GAvarezAccID and GEarnedAccID set; 1404 is
            // also the year the return order carries.
            Exec("INSERT INTO [dbo].[tblGlobalValue] (FinancialYear, AccYear, GVATAccID, GAvarezAccID, GEarnedAccID) VALUES (1404, 1404, NEWID(), NEWID(), NEWID())");
            Exec("INSERT INTO [dbo].[tblInv] (GInvID, GAccID) VALUES (@p0, NEWID())", inv);
            // The return of 1404 points at the warehouse and, through GSanadID, at the voucher
            // under test. It carries its own return account.
            Exec("INSERT INTO [dbo].[tblOrderStock] (GOrderStockID, GInvID, OrderStockNo, AtfNo, OrderStockDate, FinancialYear, GSanadID, GReturnBuyAccID) VALUES (@p0, @p1, N'7', N'', N'1404/01/10', 1404, @p2, NEWID())", order, inv, voucher);
            // One line without an account in the return's voucher and one in another voucher.
            Exec("INSERT INTO [dbo].[tblSanadrad] (GSanadradID, GSanadID, Debit, Credit) VALUES (NEWID(), @p0, 5, 0), (NEWID(), @p1, 5, 0)", voucher, other);
            // The procedure gets the order's Guid and two different sums, 1000 and 800.
            Exec("EXEC [dbo].[usp_RetBuySanadChange] @p0, 1000, 800", order);
            int ownLeft = Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [dbo].[tblSanadrad] WHERE GSanadID = @p0 AND GAccID IS NULL", voucher));
            int otherLeft = Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [dbo].[tblSanadrad] WHERE GSanadID = @p0", other));
            // Worked numbers: if the account-less debit of 5 stayed in the rebuilt voucher, this
            // sum would be 1005. The expected 1000 means that line is gone and the voucher's
            // debits total the first sum passed.
            decimal debit = Convert.ToDecimal(Scalar("SELECT SUM(Debit) FROM [dbo].[tblSanadrad] WHERE GSanadID = @p0", voucher));
            // Dropped again, so that a later update in this catalog runs as it did without them.
            Exec("DROP TABLE [dbo].[tblOrderStock] DROP TABLE [dbo].[tblInv] DROP TABLE [dbo].[tblGlobalValue]");
            Assert.Equal(0, ownLeft);
            Assert.Equal(1, otherLeft);
            Assert.Equal(1000m, debit);
        }

        // View_Serial as the update's step writes it, on the base tables of its branches (made by the test and dropped
        // again; Montaj, PinpProduct and DateMDToSHD come from the update): serials of a sending to and a receipt from
        // a contractor (stock kinds 142 and 143, as in View_SanadKala) are listed with their operation's number.
        [Fact]
        public void SerialsOfContractorSendingsAndReceiptsAreListed()
        {
            // Two movements of one serial number: s1 leaves the warehouse (Sadere 1) under the
            // sending, and s2 comes back (Varede 1) under the receipt.
            Guid inv = Guid.NewGuid(), send = Guid.NewGuid(), receive = Guid.NewGuid(), s1 = Guid.NewGuid(), s2 = Guid.NewGuid();
            // Every table this test creates, so the closing batch can drop them all. Two carry
            // View_ names but are plain tables here.
            string[] made = { "Serial", "tblInv", "tblSecondaryUnits", "tblReceiptStock", "tblOrderStock", "StockInventoryBalancing", "StoreWield", "tblTransfer", "KalaAssembly", "View_ShippingToMC", "View_ReceiveFromMC", "Production" };
            foreach (string sql in new[] {
                "CREATE TABLE [dbo].[Serial] ([SerialID] [int] NULL, [GSerialID] [uniqueidentifier] NOT NULL, [OperKind] [tinyint] NULL, [FinancialYear] [int] NULL, [OperationDate] [nvarchar](10) NULL, [SerialNo] [nvarchar](50) NULL, [Varede] [decimal](20, 8) NULL, [Sadere] [decimal](20, 8) NULL, [GInvID] [uniqueidentifier] NULL, [GKalaSerialId] [uniqueidentifier] NULL, [GOperID] [uniqueidentifier] NULL, [GSecUnitID] [uniqueidentifier] NULL, [SecUnitQuantity] [decimal](20, 8) NULL)",
                "CREATE TABLE [dbo].[tblInv] ([GInvID] [uniqueidentifier] NOT NULL, [InvCode] [nvarchar](10) NULL, [InvName] [nvarchar](50) NULL)",
                "CREATE TABLE [dbo].[tblSecondaryUnits] ([GSecUnitID] [uniqueidentifier] NOT NULL, [SecUnitName] [nvarchar](50) NULL)",
                "CREATE TABLE [dbo].[tblReceiptStock] ([GReceiptStockID] [uniqueidentifier] NOT NULL, [GCreatedBy] [uniqueidentifier] NULL, [CreatedDate] [nvarchar](10) NULL, [ReceiptStockNo] [nvarchar](10) NULL, [AtfNo] [nvarchar](10) NULL, [ReceiptStockDate] [nvarchar](10) NULL)",
                "CREATE TABLE [dbo].[tblOrderStock] ([GOrderStockID] [uniqueidentifier] NOT NULL, [GCreatedBy] [uniqueidentifier] NULL, [CreatedDate] [nvarchar](10) NULL, [OrderStockNo] [nvarchar](10) NULL, [AtfNo] [nvarchar](10) NULL, [OrderStockDate] [nvarchar](10) NULL)",
                "CREATE TABLE [dbo].[StockInventoryBalancing] ([GStockInventoryBalancingID] [uniqueidentifier] NOT NULL, [DateRegister] [datetime] NULL, [StockInventoryBalancingNo] [nvarchar](10) NULL, [InventoryBalancingTypeCode] [int] NULL, [Description] [nvarchar](500) NULL)",
                "CREATE TABLE [dbo].[StoreWield] ([GStoreWieldID] [uniqueidentifier] NOT NULL, [DateRegister] [datetime] NULL, [StoreWieldNo] [nvarchar](10) NULL, [StoreWieldNumber] [nvarchar](10) NULL)",
                "CREATE TABLE [dbo].[tblTransfer] ([GTransferID] [uniqueidentifier] NOT NULL, [GCreatedBy] [uniqueidentifier] NULL, [CreatedDate] [nvarchar](10) NULL, [TransferNo] [nvarchar](10) NULL, [AtfNo] [nvarchar](10) NULL, [Description] [nvarchar](500) NULL)",
                "CREATE TABLE [dbo].[KalaAssembly] ([GKalaAssemblyID] [uniqueidentifier] NOT NULL, [CreatedBy] [uniqueidentifier] NULL, [CreatedDate] [nvarchar](10) NULL, [KalaAssemblyNo] [nvarchar](10) NULL, [KalaAssemblyDescription] [nvarchar](500) NULL)",
                "CREATE TABLE [dbo].[View_ShippingToMC] ([GShippingToMCID] [uniqueidentifier] NOT NULL, [ShippingToMCDate] [nvarchar](10) NULL, [ShippingToMCNo] [nvarchar](10) NULL, [SDescription] [nvarchar](500) NULL)",
                "CREATE TABLE [dbo].[View_ReceiveFromMC] ([GReceiveFromMCID] [uniqueidentifier] NOT NULL, [ReceiveFromMCDate] [nvarchar](10) NULL, [ReceiveFromMCNo] [nvarchar](10) NULL, [SDescription] [nvarchar](500) NULL)",
                "CREATE TABLE [dbo].[Production] ([GProductionId] [uniqueidentifier] NOT NULL, [ProductionDate] [datetime] NULL, [ProductionNo] [nvarchar](10) NULL, [pDesc] [nvarchar](200) NULL)" })
                Exec(sql);
            // The step again, now that the view's tables and its date function stand.
            typeof(FixTables).GetMethod("Serial", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(new FixTables(Db.Value, Guid.NewGuid()), null);
            Exec("INSERT INTO [dbo].[tblInv] (GInvID, InvCode, InvName) VALUES (@p0, N'1', N'Main')", inv);
            Exec("INSERT INTO [dbo].[View_ShippingToMC] (GShippingToMCID, ShippingToMCDate, ShippingToMCNo) VALUES (@p0, N'1404/02/01', N'S7')", send);
            Exec("INSERT INTO [dbo].[View_ReceiveFromMC] (GReceiveFromMCID, ReceiveFromMCDate, ReceiveFromMCNo) VALUES (@p0, N'1404/02/09', N'R7')", receive);
            // Each serial row names its operation through GOperID and its kind through OperKind:
            // 142 for the sending row, 143 for the receipt row.
            Exec("INSERT INTO [dbo].[Serial] (GSerialID, OperKind, FinancialYear, SerialNo, Varede, Sadere, GInvID, GOperID) VALUES (@p0, 142, 1404, N'SN-1', 0, 1, @p2, @p3), (@p1, 143, 1404, N'SN-1', 1, 0, @p2, @p4)", s1, s2, inv, send, receive);
            // MAX folds however many view rows a serial has into one value. With none it is NULL,
            // which Convert.ToString turns into an empty string, failing the comparison.
            string sent = Convert.ToString(Scalar("SELECT MAX(OperNo) FROM [dbo].[View_Serial] WHERE GSerialID = @p0", s1));
            string received = Convert.ToString(Scalar("SELECT MAX(OperNo) FROM [dbo].[View_Serial] WHERE GSerialID = @p0", s2));
            // Dropped again, so that a later update in this catalog runs as it did without them.
            Exec(string.Concat(made.Select(t => "DROP TABLE [dbo].[" + t + "] ")));
            Assert.Equal("S7", sent);
            Assert.Equal("R7", received);
        }

        // usp_BuyContractDetailSelectByBuyContractId as the update's step writes it, on the base tables it reads (made by the
        // test and dropped again): receipts name a contract and an item, not a line, so two lines of one item share them.
        [Fact]
        public void AContractsTwoLinesOfOneItemShareItsReceipts()
        {
            Assert.True(AbcBase.Value);
            Guid contract = Guid.NewGuid(), kala = Guid.NewGuid();
            var remain = new List<decimal>();
            Exec("CREATE TABLE [dbo].[tblKala] ([GKalaID] [uniqueidentifier] NOT NULL, [KalaNo] [nvarchar](20) NULL, [KalaName] [nvarchar](100) NULL, [vahed1] [nvarchar](20) NULL, [FaniNo] [nvarchar](20) NULL)");
            Exec("CREATE TABLE [dbo].[tblSecondaryUnits] ([GSecUnitID] [uniqueidentifier] NOT NULL, [SecUnitName] [nvarchar](50) NULL)");
            Exec("CREATE TABLE [dbo].[View_SaleRequestMaster] ([GSaleRequestMasterID] [uniqueidentifier] NOT NULL, [SaleRequestNo] [nvarchar](20) NULL, [CustName] [nvarchar](100) NULL)");
            Exec("CREATE TABLE [dbo].[tblReceiptStockItem] ([GReceiptStockItemID] [uniqueidentifier] NOT NULL, [GKalaID] [uniqueidentifier] NULL, [Quantityv1] [decimal](20, 8) NULL, [BuyContractId] [uniqueidentifier] NULL)");
            try
            {
                Exec("INSERT INTO [dbo].[tblKala] (GKalaID, KalaNo, KalaName) VALUES (@p0, N'K1', N'Bolt')", kala);
                // Two contract lines for the same item, 60 and 40, both with status 1. The one
                // receipt of 50 names the contract and the item.
                Exec("INSERT INTO [dbo].[BuyContractDetail] (BuyContractDetailId, BuyContractId, GKalaId, Quantity, SecUnitQuantity, BuyContractStatusCode) VALUES (NEWID(), @p0, @p1, 60, 0, 1), (NEWID(), @p0, @p1, 40, 0, 1)", contract, kala);
                Exec("INSERT INTO [dbo].[tblReceiptStockItem] (GReceiptStockItemID, GKalaID, Quantityv1, BuyContractId) VALUES (NEWID(), @p0, 50, @p1)", kala, contract);
                using (var con = Con())
                {
                    con.Open();
                    var cmd = new SqlCommand("EXEC [dbo].[usp_BuyContractDetailSelectByBuyContractId] @p0", con);
                    cmd.Parameters.AddWithValue("@p0", contract);
                    using (var r = cmd.ExecuteReader())
                        while (r.Read()) remain.Add(Convert.ToDecimal(r["Remain"]));
                }
            }
            finally { Exec("DROP TABLE [dbo].[tblKala] DROP TABLE [dbo].[tblSecondaryUnits] DROP TABLE [dbo].[View_SaleRequestMaster] DROP TABLE [dbo].[tblReceiptStockItem]"); }
            // Worked numbers: 100 ordered less 50 received leaves 50 in all, and the expected
            // remains of 30 and 20 are each half their line (30 of 60, 20 of 40). Sorting makes
            // the check independent of the procedure's row order.
            Assert.Equal(new[] { 30m, 20m }, remain.OrderByDescending(x => x));
        }

        // usp_KalaSelectByInvGroup as the update's step writes it, on the view and tables it reads (made by the test as
        // tables and dropped again) and the procedure that it alters: with no warehouse or group, a service is listed once and a good with its stock.
        [Fact]
        public void GoodsAndServicesOfAllWarehousesListEachServiceOnce()
        {
            // The view's columns apart from the three typed ones; each is made nvarchar(50), and
            // the rows below fill KalaNo only.
            const string columns = "GroupCode GroupName KalaID KalaNo KalaName vahed1 FaniNo PeygiriNo KalaDesc KalaDesc2 KalaGroup KalaDesc3 KalaDesc4 MojodiCtrl Length High Width Weight KalaStatus HEIGHT SCALE barCode GGroupID IranCode GCompanyID GParentID GKalaUnitID HaveWarranty HaveDaghi WarrantyMonth SerialForce SerialPazir SaleInternet KalaBatch Active SaleInTablet TabletOrder ZaribTablet Effective Maliat GVarietyId GBrandId VarietyName BrandName CountryName ModelKalaName GCountryId GModelKalaId KalaLabel SelPrice BuyPrice Amount YektaIdentity YektaVahed YektaName YektaDedicate YektaDedicateName";
            Guid good = Guid.NewGuid(), service = Guid.NewGuid();
            var rows = new List<string>();
            Exec("CREATE TABLE [dbo].[View_KalaService] ([GroupID] [int] NULL, [InvKalaTypeID] [int] NULL, [GKalaID] [uniqueidentifier] NULL, "
                + string.Join(", ", columns.Split(' ').Select(c => "[" + c + "] [nvarchar](50) NULL")) + ")");
            Exec("CREATE TABLE [dbo].[View_SanadKala] ([GKalaID] [uniqueidentifier] NULL, [GInvID] [uniqueidentifier] NULL, [FinancialYear] [int] NULL, [Varede] [decimal](20, 8) NULL, [Sadere] [decimal](20, 8) NULL, [RadyabiNo] [nvarchar](50) NULL, [SefareshNo] [nvarchar](50) NULL)");
            Exec("CREATE TABLE [dbo].[KalaOrderPoint] ([GKalaID] [uniqueidentifier] NULL, [GInvID] [uniqueidentifier] NULL)");
            try
            {
                // G1 is the good, group 1 and type 2; S1 is the service, group 0 and type 6.
                Exec("INSERT INTO [dbo].[View_KalaService] (GroupID, InvKalaTypeID, GKalaID, KalaNo) VALUES (1, 2, @p0, N'G1'), (0, 6, @p1, N'S1')", good, service);
                // The good's stock: 5 in and 0 out, in a random warehouse, for 1403, the year the
                // procedure is called with.
                Exec("INSERT INTO [dbo].[View_SanadKala] (GKalaID, GInvID, FinancialYear, Varede, Sadere) VALUES (@p0, NEWID(), 1403, 5, 0)", good);
                // The base schema holds the procedure that the step alters.
                Exec("CREATE PROCEDURE [dbo].[usp_KalaSelectByInvGroup] AS SELECT 1");
                // Run after the tables and the placeholder exist, so the step's version of
                // usp_KalaSelectByInvGroup is built over them.
                typeof(FixTables).GetMethod("View_KalaServiceWithGroup", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(new FixTables(Db.Value, Guid.NewGuid()), null);
                using (var con = Con())
                {
                    con.Open();
                    var cmd = new SqlCommand("EXEC [dbo].[usp_KalaSelectByInvGroup] 1403, NULL, NULL", con);
                    using (var r = cmd.ExecuteReader())
                        while (r.Read()) rows.Add(r["KalaNo"] + " " + Convert.ToDecimal(r["Amount"]).ToString("0"));
                }
            }
            finally { Exec("DROP TABLE [dbo].[View_KalaService] DROP TABLE [dbo].[View_SanadKala] DROP TABLE [dbo].[KalaOrderPoint]"); }
            // Exactly two rows are expected, compared in ordinal order: the good with its stock of
            // 5 and the service once with 0. A service repeated would add a second S1 row.
            Assert.Equal(new[] { "G1 5", "S1 0" }, rows.OrderBy(x => x));
        }

        // usp_CalculateCustomerClub as the update's step writes it: a preview (SaveToDB off) of an invoice whose grade result
        // is stored leaves that result in place.
        [Fact]
        public void AClubPreviewKeepsTheInvoicesSavedGradeResult()
        {
            Guid cust = Guid.NewGuid(), invoice = Guid.NewGuid();
            // One stored grade result for the invoice, number 5, price 1000.
            Exec("INSERT INTO [dbo].[CustomerGradeResult] (GCustomerGradeResultId, GCustomerId, GSaleFactorId, SaleFactorNo, TransactionTypeCode, RegisterDate, TransactionDate, TransactionPrice, ClubDiscount) " +
                "VALUES (NEWID(), @p0, @p1, N'5', 1, GETDATE(), N'1403/05/01', 1000, 0)", cust, invoice);
            // A preview for the same invoice and number with a larger price of 2000.
            Exec("EXEC [dbo].[usp_CalculateCustomerClub] @GSaleFactorId = @p1, @GBranchId = NULL, @SaveToDB = 0, @SaleFactorNo = N'5', @GCustomerId = @p0, @QFPrice = 2000, @DiscountPrice = 0, @SaleFactorDate = N'1403/05/01'", cust, invoice);
            // Exactly one row must remain for the invoice: the stored one, neither removed nor
            // joined by a second.
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [dbo].[CustomerGradeResult] WHERE GSaleFactorId = @p0", invoice)));
        }

        // usp_CalculateCustomerClub as the update's step writes it: the grade before an invoice is the one after the
        // customer's latest earlier invoice by date and number, though an older invoice was saved again after it.
        [Fact]
        public void AClubInvoiceTakesTheGradeOfTheLatestEarlierInvoice()
        {
            Guid cust = Guid.NewGuid(), low = Guid.NewGuid(), high = Guid.NewGuid();
            Exec("INSERT INTO [dbo].[CustomerGrade] (GCustomerGradeID, GradeCode, GradeName, FromPrice, ToPrice, ClubPercent, DaysForKasr, BuyPrice, KasrPercent, GCreatedBy, CreatedDate) " +
                "VALUES (@p0, N'L', N'Low', 0, 0, 5, 0, 0, 0, NEWID(), N'1403/01/01'), (@p1, N'H', N'High', 0, 0, 20, 0, 0, 0, NEWID(), N'1403/01/01')", low, high);
            // Invoice 000002, dated a day after 000001, is registered first with High as its grade
            // after. 000001 is registered a day later with Low. By date and number the latest
            // earlier invoice is 000002, so High is expected, while the row registered last would
            // give Low.
            Exec("INSERT INTO [dbo].[CustomerGradeResult] (GCustomerGradeResultId, GCustomerId, GSaleFactorId, SaleFactorNo, TransactionTypeCode, RegisterDate, TransactionDate, TransactionPrice, ClubDiscount, GradeAfterId) " +
                "VALUES (NEWID(), @p0, NEWID(), N'000002', 1, '2024-07-23', N'1403/05/02', 1000, 0, @p2), (NEWID(), @p0, NEWID(), N'000001', 1, '2024-07-24', N'1403/05/01', 1000, 0, @p1)", cust, low, high);
            // The new invoice 000003 is dated after both and run as a preview. The procedure's
            // first result column is read as the grade Guid.
            object grade = Scalar("EXEC [dbo].[usp_CalculateCustomerClub] @GSaleFactorId = @p1, @GBranchId = NULL, @SaveToDB = 0, @SaleFactorNo = N'000003', @GCustomerId = @p0, @QFPrice = 1000, @DiscountPrice = 0, @SaleFactorDate = N'1403/05/03'", cust, Guid.NewGuid());
            Assert.Equal(high, new Guid(grade.ToString()));
        }

        // usp_CustomerClubKasrCredit as the update's step writes it, with the date functions it calls (made by the test and
        // dropped again): run and saved a second time for one date, it keeps the customer's credit reduction of that date.
        [Fact]
        public void AClubCreditReductionSavedAgainForItsDateIsKept()
        {
            Guid cust = Guid.NewGuid(), grade = Guid.NewGuid();
            Exec("CREATE TABLE [dbo].[tblCustomer] ([GCustomerID] [uniqueidentifier] NOT NULL, [CustNo] [nvarchar](50) NULL, [CustName] [nvarchar](250) NULL, [Mobile] [nvarchar](50) NULL, [Phone] [nvarchar](50) NULL, [EshterakNo] [nvarchar](50) NULL)");
            // These date functions just swap separators, so the test's year/month/day values
            // convert directly to and from datetime.
            Exec("CREATE FUNCTION [dbo].[DateSHDTOMD] (@Date nvarchar(10)) RETURNS datetime AS BEGIN RETURN REPLACE(@Date, N'/', N'-') END");
            Exec("CREATE FUNCTION [dbo].[DateMDToSHD2] (@Date datetime) RETURNS nvarchar(10) AS BEGIN RETURN REPLACE(LEFT(CONVERT(nvarchar(19), @Date, 120), 10), N'-', N'/') END");
            try
            {
                Exec("INSERT INTO [dbo].[tblCustomer] (GCustomerID, CustNo) VALUES (@p0, N'kc1')", cust);
                // Grade K covers purchases from 1 to 999999999, with DaysForKasr 10 and
                // KasrPercent 50.
                Exec("INSERT INTO [dbo].[CustomerGrade] (GCustomerGradeID, GradeCode, GradeName, FromPrice, ToPrice, ClubPercent, DaysForKasr, BuyPrice, KasrPercent, GCreatedBy, CreatedDate) " +
                    "VALUES (@p0, N'K', N'Kasr', 1, 999999999, 0, 10, 0, 50, NEWID(), N'2024/01/01')", grade);
                // One purchase of 1000 under grade K, dated ten days before the date the procedure
                // is run for.
                Exec("INSERT INTO [dbo].[CustomerGradeResult] (GCustomerGradeResultId, GCustomerId, GSaleFactorId, SaleFactorNo, TransactionTypeCode, RegisterDate, TransactionDate, TransactionPrice, ClubDiscount, GradeAfterId) " +
                    "VALUES (NEWID(), @p0, NEWID(), N'000001', 1, GETDATE(), N'2024/07/01', 1000, 0, @p1)", cust, grade);
                // Both runs pass exactly the same arguments.
                for (int run = 0; run < 2; run++) Exec("EXEC [dbo].[usp_CustomerClubKasrCredit] 1, N'2024/07/11'");
                // Worked numbers: 50 percent of the 1000 purchase is a reduction of −500, stored
                // as a TransactionTypeCode 3 row. Exactly one such row means the second run
                // neither added a duplicate nor removed the first.
                Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [dbo].[CustomerGradeResult] WHERE GCustomerId = @p0 AND TransactionTypeCode = 3 AND TransactionPrice = -500", cust)));
            }
            finally { Exec("DROP TABLE [dbo].[tblCustomer] DROP FUNCTION [dbo].[DateSHDTOMD] DROP FUNCTION [dbo].[DateMDToSHD2]"); }
        }

        // usp_TasvKartkhanUpsert and View_TasvKartkhan as the update's step writes them (tblSanad given the voucher number the
        // view reads): a new card-terminal settlement, which has no voucher yet, is listed.
        [Fact]
        public void ANewCardSettlementWithoutAVoucherIsListed()
        {
            Guid terminal = Guid.NewGuid(), user = Guid.NewGuid();
            // tblSanad gets the SanadNo column the view reads; no voucher row is written for the
            // settlement.
            Exec("ALTER TABLE [dbo].[tblSanad] ADD [SanadNo] [nvarchar](10) NULL");
            // The terminal whose Guid the upsert receives; the user inserted next supplies the
            // other Guid argument.
            Exec("INSERT INTO [dbo].[DefineKartKhan] (GKartKhanID, TerminalNo, KartKhanName) VALUES (@p0, N'T1', N'Pos')", terminal);
            Exec("INSERT INTO [dbo].[TUA_User] (uID, uPW, uName, uActive, isAdmin, GuCode) VALUES (N'tsv', N'x', N'Tsv', 1, 0, @p0)", user);
            // The upsert's first result column holds the settlement's Guid, parsed from its text
            // below.
            object id = Scalar("EXEC [dbo].[usp_TasvKartkhanUpsert] '00000000-0000-0000-0000-000000000000', N'', N'', 1403, N'1403/05/01', @p0, 500, N'', @p1, N'1403/05/01', NULL, NULL", terminal, user);
            // The view must list that settlement exactly once, although no voucher refers to it.
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [dbo].[View_TasvKartkhan] WHERE GTasvID = @p0", new Guid(id.ToString()))));
        }

        // View_ChkdBySubDetailGroup as Alter_Chkd and then Alter_Views_ForCustomerReport write it, on the base tables and
        // views they alter (made by the test and dropped again): a receipt's cheque counts once for a customer that its
        // lines name under two accounts.
        [Fact]
        public void AChequeCountsOnceForASubDetailNamedUnderTwoAccounts()
        {
            // One receipt and one customer sub-detail, shared by the cheque and both receipt
            // lines.
            Guid receipt = Guid.NewGuid(), sub = Guid.NewGuid();
            var totals = new List<string>();
            Exec("CREATE TABLE [dbo].[tblChkd] ([ChkdID] [int] NULL, [CheckNo] [varchar](20) NULL, [SarDate] [char](10) NULL, [CheckPrice] [numeric](18, 0) NULL, [DaryaftDate] [char](10) NULL, [OperKind] [tinyint] NULL, [CheckStatus] [char](1) NULL, " +
                "[BackNumber] [nvarchar](10) NULL, [VosolDate] [nvarchar](10) NULL, [NaghdDate] [nvarchar](10) NULL, [VakhastFromBankDate] [nvarchar](10) NULL, [VakhastFromCustomerDate] [nvarchar](10) NULL, [ReturnFromCustomerDate] [nvarchar](10) NULL, " +
                "[ReturnToCustomerDate] [nvarchar](10) NULL, [GChkdID] [uniqueidentifier] NOT NULL, [GCashID] [uniqueidentifier] NULL, [GParID] [uniqueidentifier] NULL, [GDarJarID] [uniqueidentifier] NULL, [GAccountId] [uniqueidentifier] NULL, " +
                "[GSubDetailId_Par] [uniqueidentifier] NULL, [GSubDetailId_Dar] [uniqueidentifier] NULL, [GOperID] [uniqueidentifier] NULL)");
            Exec("CREATE TABLE [dbo].[DaryaftDetail] ([GDaryaftID] [uniqueidentifier] NULL, [GAccID] [uniqueidentifier] NULL, [GTafzilID] [uniqueidentifier] NULL, [GTafzilID5] [uniqueidentifier] NULL, [GTafzilID6] [uniqueidentifier] NULL)");
            Exec("CREATE TABLE [dbo].[tblOrganDesc] ([GEntezamAccID] [uniqueidentifier] NULL, [GBenefitAccID] [uniqueidentifier] NULL, [GResponseAccID] [uniqueidentifier] NULL)");
            // Placeholder views with one dummy column, so the steps have existing views of these
            // names to alter.
            Exec("CREATE VIEW [dbo].[View_DaryaftDetail] AS SELECT 1 AS IDD");
            Exec("CREATE VIEW [dbo].[View_ChkdBySubDetailGroup] AS SELECT 1 AS IDD");
            try
            {
                // A cheque of 100 on the receipt (through GOperID) for the customer's sub-detail,
                // with OperKind 100 and status 1.
                Exec("INSERT INTO [dbo].[tblChkd] (ChkdID, CheckNo, CheckPrice, OperKind, CheckStatus, GChkdID, GSubDetailId_Dar, GOperID) VALUES (1, '77', 100, 100, '1', NEWID(), @p0, @p1)", sub, receipt);
                // Two lines of the same receipt name the same sub-detail under two fresh accounts.
                // A view that joined the cheque to each line would count it twice.
                Exec("INSERT INTO [dbo].[DaryaftDetail] (GDaryaftID, GAccID, GTafzilID) VALUES (@p0, NEWID(), @p1), (@p0, NEWID(), @p1)", receipt, sub);
                Exec("INSERT INTO [dbo].[tblOrganDesc] (GEntezamAccID) VALUES (NEWID())"); // the other two accounts not yet set
                foreach (string step in new[] { "Alter_Chkd", "Alter_Views_ForCustomerReport" })
                {
                    // Each step runs in turn and the view is read right after it. So both the view
                    // Alter_Chkd writes and the one Alter_Views_ForCustomerReport leaves must give
                    // the same totals.
                    typeof(FixTables).GetMethod(step, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(new FixTables(Db.Value, Guid.NewGuid()), null);
                    totals.Add(Scalar("SELECT ChkdCount FROM [dbo].[View_ChkdBySubDetailGroup] WHERE GTafzilID = @p0", sub) + "/" + Convert.ToDecimal(Scalar("SELECT ChkdPrice FROM [dbo].[View_ChkdBySubDetailGroup] WHERE GTafzilID = @p0", sub)));
                }
            }
            finally { Exec("DROP VIEW [dbo].[View_ChkdBySubDetailGroup] DROP VIEW [dbo].[View_DaryaftDetail] DROP TABLE [dbo].[tblChkd] DROP TABLE [dbo].[DaryaftDetail] DROP TABLE [dbo].[tblOrganDesc]"); }
            // Worked numbers: one cheque of 100 reads as "1/100" after each step; counting it once
            // per line would read "2/200".
            Assert.Equal(new[] { "1/100", "1/100" }, totals);
        }

        // usp_SanadErpSelectAll as the update's step writes it, on the base tables and date function that it and View_OperNo
        // read (made by the test and dropped again, or given the columns it reads; the view's step runs again once the
        // function stands): a voucher with a line on a sub-detail that the user may not see is left out of the listing.
        [Fact]
        public void TheErpVoucherListLeavesOutVouchersOnSubDetailsTheUserMayNotSee()
        {
            // Forces the ABC base, whose tblSubDetailGroup gets more columns and the allowed
            // sub-detail further down.
            Assert.True(AbcBase.Value);
            Guid user = Guid.NewGuid(), allowed = Guid.NewGuid(), seen = Guid.NewGuid(), hidden = Guid.NewGuid();
            var listed = new List<Guid>();
            // Each entry is a table name and its columns, each column created as nvarchar(50); all
            // of them are dropped again in the finally block.
            var made = new Dictionary<string, string> {
                { "tblDaryaft", "DaryaftNo, GDaryaftID, FinancialYear" }, { "tblPardakht", "PardakhtNo, GPardakhtID, FinancialYear" }, { "TankhahCost", "TankhahCostNo, GTankhahCostID, FinancialYear" },
                { "tblChkpPass", "PassID, GPassID, PassDate" }, { "tblChkpEbtal", "EbtalID, GEbtalID, EbtalDate" }, { "TransChkdMaster", "TransChkdNo, GTransChkdMasterId, FinancialYear" },
                { "tblBankToCashChkp", "BankToCashID, GBankToCashID, BankToCashDate" }, { "BuyFacture", "BuyFactureNo, GBuyFactureID, FinancialYear" }, { "SaleFactorMaster", "SaleFactorNo, GSaleFactorMasterID, AccYear" },
                { "tblReceiptStock", "ReceiptStockNo, GReceiptStockID, FinancialYear" }, { "tblOrderStock", "OrderStockNo, GOrderStockID, FinancialYear" }, { "tblTransfer", "TransferNo, GTransferID, FinancialYear" },
                { "StockInventoryBalancing", "StockInventoryBalancingNo, GStockInventoryBalancingID, DateRegister" }, { "SaleReturnFactorMaster", "SaleReturnFactorNo, GSaleReturnFactorMasterID, AccYear" },
                { "CRMFactorService", "CRMFactorServiceNo, GCRMFactorServiceID, AccYear" }, { "TreasuryAuto", "TreasuryAutoNumber, GTreasuryAutoID, FinancialYear" }, { "KalaAssembly", "KalaAssemblyNo, GKalaAssemblyID, FinancialYear" },
                { "VatOperation", "GOperID" }, { "tblSanad2", "GSanadID, SanadNo, FinancialYear" }, { "tblSanadrad2", "GSanadID, GSerialId" }, { "TUA_ChildUser", "ParentGuCode, GuCode" }, { "OperKind", "Code, Title" } };
            foreach (var t in made) Exec("CREATE TABLE [dbo].[" + t.Key + "] (" + string.Join(", ", t.Value.Split(',').Select(c => "[" + c.Trim() + "] [nvarchar](50) NULL")) + ")");
            // A date function that returns an empty string. Another test creates a function of the
            // same name, so this one is dropped in the finally block.
            Exec("CREATE FUNCTION [dbo].[DateMDToSHD2] (@Date datetime) RETURNS nvarchar(10) AS BEGIN RETURN N'' END");
            try
            {
                typeof(FixTables).GetMethod("View_OperNo", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(new FixTables(Db.Value, Guid.NewGuid()), null);
                // These columns on the three shared tables stay after the test. The finally block
                // drops only the tables in made and the function.
                Exec("ALTER TABLE [dbo].[tblSubDetailGroup] ADD [DetailId] [int] NULL, [SubDetailID] [int] NULL, [Description] [nvarchar](1000) NULL, [Status] [char](1) NULL, [CostKindID] [int] NULL, [GDetailID] [uniqueidentifier] NULL");
                Exec("ALTER TABLE [dbo].[tblSanad] ADD [SanadID] [int] NULL, [SanadMosalsal] [int] NULL, [SanadNo] [nvarchar](10) NULL, [SanadDate] [nvarchar](10) NULL, [SanadDesc] [nvarchar](500) NULL, [GOperID] [uniqueidentifier] NULL, " +
                    "[Status] [int] NULL, [CreatedBy] [uniqueidentifier] NULL, [CreatedDate] [nvarchar](10) NULL, [LastUpdatedBy] [uniqueidentifier] NULL, [LastUpdatedDate] [nvarchar](10) NULL, [OkBy] [uniqueidentifier] NULL, [OkDate] [nvarchar](10) NULL, " +
                    "[GCompanyID] [uniqueidentifier] NULL, [SanadNote1] [nvarchar](50) NULL, [SanadNote2] [nvarchar](50) NULL, [SanadNote3] [nvarchar](50) NULL, [SanadTime] [nvarchar](8) NULL, [IsMerge] [bit] NULL, [TaxID] [nvarchar](50) NULL");
                Exec("ALTER TABLE [dbo].[tblSanadrad] ADD [GSubDetailID] [uniqueidentifier] NULL, [GSubDetailID5] [uniqueidentifier] NULL, [GSubDetailID6] [uniqueidentifier] NULL");
                Exec("INSERT INTO [dbo].[tblSubDetailGroup] (GSubDetailID, SubDetailCode, SubDetailName) VALUES (@p0, N'S-A', N'Allowed')", allowed);
                // The user may see the allowed sub-detail through one SubDetailUser row keyed by
                // the user's GuCode.
                Exec("INSERT INTO [dbo].[SubDetailUser] (SubDetailUserId, GuCode, GSubDetailId) VALUES (NEWID(), @p0, @p1)", user, allowed);
                // Two vouchers of the year without a creator: one on the user's sub-detail, one on another.
                Exec("INSERT INTO [dbo].[tblSanad] (GSanadID, FinancialYear, SanadNo) VALUES (@p0, 1399, N'1'), (@p1, 1399, N'2')", seen, hidden);
                // seen has a line on the allowed sub-detail; hidden has a line on a random one
                // that no user is linked to.
                Exec("INSERT INTO [dbo].[tblSanadrad] (GSanadradID, GSanadID, GSubDetailID) VALUES (NEWID(), @p0, @p1), (NEWID(), @p2, NEWID())", seen, allowed, hidden);
                using (var con = Con())
                {
                    con.Open();
                    // The listing for year 1399 as this user; each row's GSanadID is collected.
                    var cmd = new SqlCommand("EXEC [dbo].[usp_SanadErpSelectAll] 1399, @p0", con);
                    cmd.Parameters.AddWithValue("@p0", user);
                    using (var r = cmd.ExecuteReader())
                        while (r.Read()) listed.Add(new Guid(r["GSanadID"].ToString()));
                }
            }
            finally { Exec(string.Concat(made.Keys.Select(t => "DROP TABLE [dbo].[" + t + "] ")) + "DROP FUNCTION [dbo].[DateMDToSHD2]"); }
            // Exactly seen, once: hidden is left out and seen is not repeated.
            Assert.Equal(new[] { seen }, listed);
        }

        // usp_SaleElementUpdateInsert as the SaleElement step writes it, on the base table that it alters (made by the test
        // with a placeholder procedure, dropped again): an element saved by its id is the one written and returned, though
        // another element of its calculation kind is active.
        [Fact]
        public void ASavedSaleElementIsTheOneWhoseIdIsPassed()
        {
            // mine is saved by its id; other shares calculation kind 3 and is the active one.
            Guid mine = Guid.NewGuid(), other = Guid.NewGuid();
            object saved;
            // The table has ElementName as nvarchar and every other listed column as int, next to
            // the Guid key.
            Exec("CREATE TABLE [dbo].[SaleElement] ([GSaleElementsID] [uniqueidentifier] NOT NULL, [ElementName] [nvarchar](50) NULL, " + string.Join(", ", ("ElementCode CalcPreority PrintPreority LatinElementName ElementKindCode CalcKindCode OperativeCode RelationKindCode CanditionKindCode " +
                "PriceElemanTAShimKindCode UseInDocumentCode PriceKindCode ShowInHesabDocument ShowInSaleDocument ShowElemanInFactor Active KhonsaElemanHesabKindCode GAccID GSubDetailID4 GSubDetailID5 GSubDetailID6 " +
                "DarsadMaliat IsVAT IsLoyal GCompanyID SubDetail4 SubDetail5").Split(' ').Select(c => "[" + c + "] [int] NULL")) + ")");
            Exec("CREATE PROCEDURE [dbo].[usp_SaleElementUpdateInsert] AS SELECT 1");
            try
            {
                // The step acts on the placeholder usp_SaleElementUpdateInsert over this table.
                // Placeholder and table are both dropped in the finally block.
                typeof(FixTables).GetMethod("SaleElement", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(new FixTables(Db.Value, Guid.NewGuid()), null);
                Exec("INSERT INTO [dbo].[SaleElement] (GSaleElementsID, ElementName, CalcKindCode, Active) VALUES (@p0, N'Freight', 3, 0), (@p1, N'Insurance', 3, 1)", mine, other);
                // The returned first column is taken as the Guid of the element the procedure
                // wrote.
                saved = Scalar("EXEC [dbo].[usp_SaleElementUpdateInsert] @GSaleElementsID = @p0, @ElementName = N'Road freight', @CalcKindCode = 3, @Active = 0", mine);
                // The active element of the same kind keeps its name, so the save did not land on
                // it.
                Assert.Equal("Insurance", Scalar("SELECT ElementName FROM [dbo].[SaleElement] WHERE GSaleElementsID = @p0", other));
                Assert.Equal("Road freight", Scalar("SELECT ElementName FROM [dbo].[SaleElement] WHERE GSaleElementsID = @p0", mine));
            }
            finally { Exec("DROP PROCEDURE [dbo].[usp_SaleElementUpdateInsert] DROP TABLE [dbo].[SaleElement]"); }
            // Checked after the finally block. This compiles because saved is assigned whenever
            // the try body completes.
            Assert.Equal(mine, new Guid(saved.ToString()));
        }

        // usp_MontajProductUpdate as the update's step writes it: an assembly line edited with its new total keeps that total.
        [Fact]
        public void AnEditedAssemblyLineKeepsItsNewTotal()
        {
            Guid line = Guid.NewGuid(), montaj = Guid.NewGuid(), kala = Guid.NewGuid(), inv = Guid.NewGuid();
            // An existing assembly line: quantity 2 at 50, total 100.
            Exec("INSERT INTO [dbo].[MontajProduct] (GMontajProductID, GMontajID, GKalaID, GInvID, Quantity, CostPrice, UnitPrice, TotalPrice) VALUES (@p0, @p1, @p2, @p3, 2, 0, 50, 100)", line, montaj, kala, inv);
            // Edited to quantity 3 with TotalPrice 150 passed in.
            Exec("EXEC [dbo].[usp_MontajProductUpdate] @GMontajProductID = @p0, @GMontajID = @p1, @GKalaID = @p2, @GInvID = @p3, @Quantity = 3, @CostPrice = 0, @GCompanyID = NULL, @UnitPrice = 50, " +
                "@GSaleRequestId = NULL, @SefareshNo = NULL, @RadyabiNo = NULL, @GKalaSecUnitID = NULL, @SecUnitQuantity = 0, @TotalPrice = 150", line, montaj, kala, inv);
            // 150 is 3 × 50 and the value passed. The stored total must be that new figure, not
            // the old 100.
            Assert.Equal(150m, Convert.ToDecimal(Scalar("SELECT TotalPrice FROM [dbo].[MontajProduct] WHERE GMontajProductID = @p0", line)));
        }
    }
}
