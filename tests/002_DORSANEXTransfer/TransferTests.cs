using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using BuyAndSale.Entity;
using DORSANEX.Transfer;
using Janus.Windows.GridEX;
using Xunit;

namespace Tests.Transfer
{
    /// <summary>The transfer screen on the shipped setup, and on new catalogs of the SQL Server stand-in made from the shipped base
    /// schema: a source and a destination, each a company list (sorc.cfg and dest.cfg point at it) with one year database, the
    /// source's with two sale invoices of 1405.</summary>
    public class TransferTests
    {
        static readonly string Version = typeof(FormTransferData).Assembly.GetName().Version.ToString();

        static void Run(SqlConnectionStringBuilder sb, string sql, params object[] values)
        {
            using (var con = new SqlConnection(sb.ConnectionString))
            {
                con.Open();
                var cmd = new SqlCommand(sql, con);
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                cmd.ExecuteNonQuery();
            }
        }

        static object Scalar(SqlConnectionStringBuilder sb, string sql)
        {
            using (var con = new SqlConnection(sb.ConnectionString)) { con.Open(); return new SqlCommand(sql, con).ExecuteScalar(); }
        }

        /// <summary>Every column of each sale-invoice line, in the lines' order.</summary>
        static string[] Lines(SqlConnectionStringBuilder sb)
        {
            using (var con = new SqlConnection(sb.ConnectionString))
            {
                con.Open();
                var r = new SqlCommand("SELECT * FROM SaleFactorDetail ORDER BY GSaleFactorDetailID", con).ExecuteReader();
                var lines = new List<string>();
                while (r.Read()) lines.Add(string.Join("|", Enumerable.Range(0, r.FieldCount).Select(i => r.GetName(i) + "=" + r[i])));
                return lines.ToArray();
            }
        }

        static SqlConnectionStringBuilder OnServer(string catalog)
        {
            return new SqlConnectionStringBuilder(Dorsanex.Data.DorsanexConnectionManager.Decript(ConfigurationManager.ConnectionStrings["SQLCON"].ConnectionString))
            { InitialCatalog = catalog };
        }

        /// <summary>The text of a base schema file of 013_DORSANEXModules/sql, which the build copies beside the tests.</summary>
        static string Schema(string file)
        {
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file));
        }

        /// <summary>A year catalog (CompanyYear.sql) with an admin user and the program's version stamp, and its configuration
        /// catalog (ArgessConfig.sql) whose one company has the year catalog as its year 1405.</summary>
        static SqlConnectionStringBuilder Catalog(string prefix, int companyId, out SqlConnectionStringBuilder config)
        {
            var sb = OnServer(prefix + DateTime.Now.Ticks);
            config = OnServer(sb.InitialCatalog + "cfg");
            const string admin = "INSERT INTO TUA_User (uID, uName, GuCode, isAdmin) VALUES ('admin', N'مدیر', NEWID(), 1);";
            Run(sb, Schema("CompanyYear.sql"));
            Run(sb, admin + "INSERT INTO NegareshDB VALUES (@p0)", Version);
            Run(config, Schema("ArgessConfig.sql"));
            Run(config, admin + @"INSERT INTO Company (CompanyID, CompName, GCompanyID) VALUES (@p0, @p1, NEWID());
INSERT INTO Years (CompanyID, yYear, DBName) VALUES (@p0, '1405', @p2)", companyId, "Company " + companyId, sb.InitialCatalog);
            return sb;
        }

        static void WriteCfg(string path, SqlConnectionStringBuilder sb)
        {
            File.WriteAllLines(path, new[] { sb.DataSource, sb.UserID, sb.Password, sb.InitialCatalog }.Select(FormTransferData.Encript), Encoding.UTF8);
        }

        /// <summary>Opens the screen with the sorc.cfg and dest.cfg that write puts beside the running program (as the build puts
        /// them beside the exe), closes each message box as soon as it shows, and puts the files back afterwards.</summary>
        static void WithScreen(Action<string[]> write, Action<FormTransferData> body)
        {
            var paths = new[] { "sorc.cfg", "dest.cfg" }.Select(f => Path.Combine(Application.StartupPath, f)).ToArray();
            var saved = paths.Select(p => File.Exists(p) ? File.ReadAllBytes(p) : null).ToArray();
            var closer = new Timer { Interval = 200 };
            closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) f.Close(); };
            FormTransferData form = null;
            try
            {
                write(paths);
                closer.Start();
                form = new FormTransferData(Version);
                form.Show();
                body(form);
            }
            finally
            {
                closer.Dispose();
                form?.Dispose();
                for (int i = 0; i < paths.Length; i++)
                    if (saved[i] == null) File.Delete(paths[i]); else File.WriteAllBytes(paths[i], saved[i]);
            }
        }

        /// <summary>The shipped setup: the sorc.cfg and dest.cfg that the build copies beside the program.</summary>
        static void Shipped(string[] paths)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            foreach (var p in paths) File.Copy(Path.Combine(dir, Path.GetFileName(p)), p, true);
        }

        static T Field<T>(FormTransferData form, string name)
        {
            return (T)typeof(FormTransferData).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>The shipped setup: company 1's year 1403 (Dorsanex1403) to company 2's (Dorsanex1403B). Each basic transfer of
        /// the menu brings the seed's rows of its kind across: details and customers, goods and services, users; the destination
        /// gives the users, customers and goods their numbers.</summary>
        [Fact]
        public void BasicTransfersBringTheSeedsRowsIntoTheDestinationYear()
        {
            WithScreen(Shipped, form =>
            {
                Assert.Equal("Dorsanex1403", Field<ComboBox>(form, "CmbYear").SelectedValue);
                Assert.Equal("Dorsanex1403B", Field<ComboBox>(form, "CmbDestYear").SelectedValue);
                foreach (var item in new[] { "btnSendTafsil", "btnSendKalaService", "btnSendUser" })
                    Field<ToolStripMenuItem>(form, item).PerformClick();
            });
            var dst = OnServer("Dorsanex1403B");
            foreach (string rows in new[] { "tblDetailGroup WHERE GDetailID = '5d0a1f3c-0000-4000-8000-000000000051'", "tblCustomer WHERE CustNo = '1001'",
                "SubDetailUser WHERE GSubDetailId = '5d0a1f3c-0000-4000-8000-000000000052'", "ServiceGroup WHERE SGroupID = '5d0a1f3c-0000-4000-8000-000000000053'",
                "tblKala WHERE GGroupID = '5d0a1f3c-0000-4000-8000-000000000054'", "KalaGroup WHERE GGroupID = '5d0a1f3c-0000-4000-8000-000000000054'", "TUA_User WHERE uID = 'sales'" })
                Assert.True((int)Scalar(dst, "SELECT COUNT(*) FROM " + rows) > 0, rows);
            // The destination numbers the users, customers and goods it receives, and the CRM program's data classes read them there
            // (after its start's update of the company's year catalog).
            new DORSANEX.CRM.Win.FixTables(dst.ConnectionString).SetNewDataChange();
            var users = DORSANEX.CRMDAL.UserDAL.SelectAll(new SqlConnection(dst.ConnectionString));
            Assert.Contains(users, u => u.uID == "sales");
            Assert.Equal(users.Count, users.Select(u => u.uCode).Distinct().Count());
            Assert.NotEqual(0, DORSANEX.CRMDAL.TblCustomerDAL.Select(new Guid("5d0a1f3c-0000-4000-8000-000000000021"), new SqlConnection(dst.ConnectionString)).CustomerID);
            Assert.Equal(0, (int)Scalar(dst, "SELECT COUNT(*) FROM tblKala WHERE KalaID IS NULL"));
        }

        [Fact]
        public void CheckedSaleInvoicesOfTheSourceYearReachTheDestinationYear()
        {
            SqlConnectionStringBuilder srcConfig, dstConfig;
            var src = Catalog("Dx002s_", 1, out srcConfig);
            var dst = Catalog("Dx002d_", 2, out dstConfig);
            for (int i = 1; i <= 2; i++)
            {
                Guid master = Guid.NewGuid(), detail = Guid.NewGuid();
                Run(src, @"INSERT INTO SaleFactorMaster VALUES (@p0, @p1, NULL, '1405/02/1' + @p1, NULL, NULL, NULL, 1, 1, N'فروش', 1405, 0, NULL, 0, 0, NULL);
INSERT INTO SaleFactorDetail VALUES (@p2, @p0, NEWID(), NEWID(), 2, 1000, 100, N'نقدی', 500, 300);
INSERT INTO SaleFactorDetailElement VALUES (NEWID(), @p2, NEWID(), 9, 180);
INSERT INTO SaleFactorElement VALUES (NEWID(), @p0, NEWID(), 0, 50, N'حمل');
INSERT INTO SaleFactorToVisitor VALUES (NEWID(), @p0, 0, NEWID(), 2, 40)", master, i.ToString(), detail);
            }
            WithScreen(p => { WriteCfg(p[0], srcConfig); WriteCfg(p[1], dstConfig); }, form =>
            {
                Field<ComboBox>(form, "CmbInfoType").SelectedIndex = 1;
                Field<TextBox>(form, "txtStartDate").Text = "1405/01/01";
                Field<TextBox>(form, "txtEndDate").Text = "1405/12/29";
                Field<ToolStripButton>(form, "btnShowData").PerformClick();
                var grid = Field<GridEX>(form, "GrdTransferData");
                Assert.Equal(2, grid.GetRows().Length);
                // Each row is ticked with a click on its check box; after the last tick nothing else is clicked.
                var view = (DataGridView)typeof(GridEX).GetField("Grid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid);
                foreach (DataGridViewRow row in view.Rows)
                {
                    var cell = view.GetCellDisplayRectangle(0, row.Index, false);
                    var click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
                    foreach (string step in new[] { "OnMouseDown", "OnMouseClick", "OnMouseUp" })
                        typeof(DataGridView).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { click });
                }

                typeof(FormTransferData).GetMethod("SendFactors", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);

                Assert.All(grid.GetRows(), r => Assert.Equal(88, ((SaleFactorMasterModel)r.DataRow).SaleFactorStatusCode));
                Assert.Equal(2, (int)Scalar(dst, "SELECT COUNT(*) FROM SaleFactorMaster WHERE AccYear = 1405 AND NeedToEdit = 1 AND MabnaKind = 1"));
                foreach (string table in new[] { "SaleFactorDetail", "SaleFactorDetailElement", "SaleFactorElement", "SaleFactorToVisitor" })
                    Assert.Equal(2, (int)Scalar(dst, "SELECT COUNT(*) FROM " + table));
                // Each line arrives as it stands in the source, its shares of the invoice's deductions and additions too.
                Assert.Equal(Lines(src), Lines(dst));
                // Shown again, the invoices already in the destination are left out.
                Field<ToolStripButton>(form, "btnShowData").PerformClick();
                Assert.Empty(grid.GetRows());
            });
        }
    }
}
