/*
 * Drives the production, formula, estimate-plan and product-completion business classes, then
 * reads back the database rows they wrote to check the rules that rest on those writes. Kardex
 * reads one operation's SanadKala rows, so two tests can count and compare the stock rows written
 * under a document id. xUnit builds a new instance for each test, so the constructor runs
 * ProgramStart.IndustrialAcc before every test. The collection attribute keeps these tests from
 * running in parallel with others in the same collection. The database-name test saves from a
 * second AppDomain with its own configuration file, passing inputs and ids through that domain's
 * data slots.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using DORSANEX.IndustrialAccBLL;
using DORSANEX.IndustrialAccModel;
using Tests.IndustrialAcc;
using Xunit;

namespace Tests.IndustrialAccBLL
{
    /// <summary>Rules of the business classes that rest on what they write, through the SQL Server stand-in
    /// (the database prepared as for the production screens).</summary>
    [Collection("IndustrialAcc database")]
    public class BllDbRulesTests
    {
        public BllDbRulesTests() { ProgramStart.IndustrialAcc(); }

        /// <summary>
        /// Returns one (GKalaID, Varede, Sadere) tuple per SanadKala row whose GOperID equals
        /// operation, or an empty list when none match. It opens its own connection on each call.
        /// The first column goes through ToString before new Guid, and the two amounts go through
        /// Convert.ToDecimal.
        /// </summary>
        static List<Tuple<Guid, decimal, decimal>> Kardex(Guid operation)
        {
            var rows = new List<Tuple<Guid, decimal, decimal>>();
            using (var con = new SqlConnection(ScreenJobTests.Db.Value))
            {
                con.Open();
                var cmd = new SqlCommand("SELECT GKalaID, Varede, Sadere FROM dbo.SanadKala WHERE GOperID = @id", con);
                cmd.Parameters.AddWithValue("@id", operation);
                using (var r = cmd.ExecuteReader())
                    while (r.Read()) rows.Add(Tuple.Create(new Guid(r[0].ToString()), Convert.ToDecimal(r[1]), Convert.ToDecimal(r[2])));
            }
            return rows;
        }

        [Fact]
        public void ProductionPutsTheProductInAndTakesTheUsedIngredientsOutOfStock()
        {
            // The three goods share one store; only used and unused appear as ingredients.
            Guid inv = ScreenJobTests.Store(), product = ScreenJobTests.Goods("KP"), used = ScreenJobTests.Goods("KU"), unused = ScreenJobTests.Goods("KN");
            var p = new ProductionModel { FinancialYear = 1403, ProductionDate = new DateTime(2024, 8, 1), GInvID = inv, GProductId = product, Amount = 8, RealAmount = 7,
                StartTime = "08:00", EndTime = "12:00", Atf = "", pDesc = "" };
            p.LstProductionIngredients.Add(new ProductionIngredientsModel { GKalaId = used, GInvID = inv, Amount = 3 });
            // An ingredient with Amount 0 is expected to write no stock row, which is why the
            // count below is 2 and not 3.
            p.LstProductionIngredients.Add(new ProductionIngredientsModel { GKalaId = unused, GInvID = inv, Amount = 0 });
            // The returned production id is the GOperID that Kardex filters on.
            Guid id = new ProductionBLL().Insert(p, new BuyAndSale.Entity.SaleGlobalValue(), "");
            var rows = Kardex(id);
            Assert.Equal(2, rows.Count);
            // The product row carries RealAmount (7), not the planned Amount (8), in the second
            // column, and 0 in the third; the used ingredient has 0 and its 3.
            Assert.Contains(rows, r => r.Item1 == product && r.Item2 == 7m && r.Item3 == 0m);
            Assert.Contains(rows, r => r.Item1 == used && r.Item2 == 0m && r.Item3 == 3m);
        }

        [Fact]
        public void RunWhoseServicesAreAllRemovedLosesItsVoucher()
        {
            var p = new ProductionModel { FinancialYear = 1403, ProductionDate = new DateTime(2024, 8, 2), ShamsiProductionDate = "1403/05/12", GInvID = ScreenJobTests.Store(),
                GProductId = ScreenJobTests.Goods("SV"), Amount = 4, RealAmount = 4, StartTime = "08:00", EndTime = "12:00", Atf = "", pDesc = "" };
            p.LstProductionService.Add(new ProductionServiceModel { GServiceId = Guid.NewGuid(), Quantity = 2, UnitPrice = 500, GDebitAccID = Guid.NewGuid(), GPeymankarID = Guid.NewGuid(), Description = "" });
            Guid id = new ProductionBLL().Insert(p, new BuyAndSale.Entity.SaleGlobalValue(), "");
            // FormProduction opens the run again, the user removes its only service and saves.
            ProductionModel saved = new ProductionBLL().Select(new ProductionModel { GProductionId = id });
            Assert.NotEqual(Guid.Empty, saved.GSanadID);
            saved.LstProductionService.Clear();
            // Update with an emptied service list must delete the voucher row and reset the run's
            // GSanadID; the next two asserts check each.
            new ProductionBLL().Update(saved, new BuyAndSale.Entity.SaleGlobalValue(), "");
            Assert.Null(ArgessAccData.SanadData.Select(saved.GSanadID));
            Assert.Equal(Guid.Empty, new ProductionBLL().Select(new ProductionModel { GProductionId = id }).GSanadID);
        }

        /// <summary>The setup whose one connection string is SQLCOM (no SQLCON): the data classes open the database named by the
        /// caller. A formula and an estimate plan saved and edited under the year database's name reach that database.</summary>
        [Fact]
        public void SavesUnderADatabaseNameWriteToThatDatabase()
        {
            // InitialCatalog of this builder is the year database's name, which is passed into the
            // other domain as db.
            var year = new SqlConnectionStringBuilder(ScreenJobTests.Db.Value);
            string config = Path.Combine(Path.GetTempPath(), "sqlcom" + Guid.NewGuid() + ".config");
            // The only connection string, SQLCOM, points at master. A row found in the year
            // database therefore proves that the name passed to the business calls chose it.
            // Escape makes the string valid inside the XML attribute.
            File.WriteAllText(config, "<configuration><connectionStrings><add name=\"SQLCOM\" connectionString=\"" +
                System.Security.SecurityElement.Escape(new SqlConnectionStringBuilder(year.ConnectionString) { InitialCatalog = "master" }.ConnectionString) + "\" /></connectionStrings></configuration>");
            // The new domain reads config as its application configuration and uses the current
            // base directory to load the same assemblies.
            var domain = AppDomain.CreateDomain("SQLCOM", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                domain.SetData("db", year.InitialCatalog);
                domain.SetData("inv", ScreenJobTests.Store());
                domain.SetData("product", ScreenJobTests.Goods("DB"));
                // DoCallBack runs the static SaveUnderDatabaseName inside the new domain, so its
                // ConfigurationManager sees only SQLCOM.
                domain.DoCallBack(SaveUnderDatabaseName);
                // DB1 is the name after the update, so this proves that Update, not only Insert,
                // reached the year database.
                Assert.Equal("DB1", DORSANEX.IndustrialAccDAL.FormulaDAL.Select((Guid)domain.GetData("formula")).FormulaName);
                using (var con = new SqlConnection(year.ConnectionString))
                {
                    con.Open();
                    var cmd = new SqlCommand("SELECT EstimatePlanningDesc FROM dbo.IndEstimatePlanning WHERE GEstimatePlanningID = @id", con);
                    cmd.Parameters.AddWithValue("@id", (Guid)domain.GetData("plan"));
                    Assert.Equal("DB2", cmd.ExecuteScalar());
                }
            }
            finally { AppDomain.Unload(domain); File.Delete(config); }
        }

        /// <summary>
        /// Runs inside the second domain. It reads db, inv and product from that domain's data,
        /// inserts and then updates a formula and an estimate plan under db, and stores their ids
        /// as formula and plan for the caller.
        /// </summary>
        static void SaveUnderDatabaseName()
        {
            var d = AppDomain.CurrentDomain;
            string db = (string)d.GetData("db");
            var f = new FormulaModel { FormulaCode = "DB1", FormulaName = "DB0", FormulaDesc = "", FormulaDate = "1403/05/01", GInvID = (Guid)d.GetData("inv"),
                GProductId = (Guid)d.GetData("product"), Amount = 1, FormulaStatusCode = 1 };
            // The returned id is stored on f so that Update targets the row just inserted.
            f.GFormulaId = new FormulaBLL().Insert(f, db);
            f.FormulaName = "DB1";
            new FormulaBLL().Update(f, db);
            d.SetData("formula", f.GFormulaId);
            var plan = new EstimatePlanningModel { EstimatePlanningNo = "DB2", EstimatePlanningDate = "1403/05/01", EstimatePlanningDesc = "DB0" };
            new EstimatePlanningBLL().Insert(plan, db);
            plan.EstimatePlanningDesc = "DB2";
            new EstimatePlanningBLL().Update(plan, db);
            d.SetData("plan", plan.GEstimatePlanningID);
        }

        [Fact]
        public void DeletedProductCompletionLeavesNoStockEntries()
        {
            Guid store = ScreenJobTests.Store();
            // SelectNewCode supplies a document number for year 1403.
            var p = new PinpProductModel { PinpProductNo = DORSANEX.IndustrialAccDAL.PinpProductDAL.SelectNewCode(1403), PinpProductDate = "1403/05/03", FinancialYear = 1403, GInvID = store,
                GPinpKalaID = ScreenJobTests.Goods("DS"), Amount = 6, StartTime = "08:00", EndTime = "16:00", AtfNo = "-", SefareshNo = "", RadyabiNo = "", pDesc = "", FormulaCode = "", FormulaName = "",
                SecUnitName = "", OrderNo = "", OrderDate = "", OrderCustName = "", OrderCustNo = "", CustName = "", CustNo = "" };
            // The single detail line's amount (6) matches the header amount.
            p.LstPinpProductDetail.Add(new PinpProductDetailModel { GInvID = store, GKalaID = ScreenJobTests.Goods("DC"), Amount = 6, PinpProductAmount = 6, LstPinpProductIng = new List<PinpProductIngModel>() });
            Guid id = new PinpProductBLL().Insert(p);
            // Two stock rows are expected under the document id before the delete.
            Assert.Equal(2, Kardex(id).Count);
            // FormPinpProduct in delete mode hands over the document as shown, with its amount and lines.
            new PinpProductBLL().Delete(p);
            Assert.Empty(Kardex(id));
        }
    }
}
