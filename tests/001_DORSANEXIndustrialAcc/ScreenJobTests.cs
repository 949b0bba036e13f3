using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using DORSANEX.IndustrialAccBLL;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;
using Xunit;

namespace Tests.IndustrialAcc
{
    /// <summary>
    /// What the production screens opened from FormMain save, read back the way the screens read it, through the SQL Server
    /// stand-in after the program's own database update (FixTables.SetNewDataChange, run by FormMain at start).
    /// </summary>
    public class ScreenJobTests
    {
        internal static readonly Lazy<string> Db = new Lazy<string>(() =>
        {
            string cs = DorsanexConnectionManager.Decript(ConfigurationManager.ConnectionStrings["SQLCON"].ConnectionString);
            new DORSANEX.IndustrialAcc.FixTables(cs).SetNewDataChange();
            return cs;
        });

        [Fact]
        public void FormulaIsSavedWithItsIngredientsAndReadBack()
        {
            Assert.NotNull(Db.Value);
            string code = (DateTime.Now.Ticks % 100000000).ToString();
            var formula = new FormulaModel { FormulaCode = code, FormulaName = "F" + code, FormulaDesc = "", FormulaDate = "1403/05/01", GInvID = Guid.NewGuid(),
                GProductId = Guid.NewGuid(), Amount = 10, FormulaStatusCode = 1 };
            formula.LstIngredients.Add(new IngredientsModel { GKalaId = Guid.NewGuid(), GInvId = formula.GInvID, Amount = 4 });
            Guid id = new FormulaBLL().Insert(formula, "");
            var saved = FormulaDAL.Select(id);
            Assert.Equal(code, saved.FormulaCode);
            Assert.Equal(10m, saved.Amount);
            Assert.Equal(4m, IngredientsDAL.SelectAllByFormulaId(id).Single().Amount);
        }

        [Fact]
        public void ProductionOrderIsSavedAndListedAmongTheOpenOnes()
        {
            Assert.NotNull(Db.Value);
            var order = new ProductionOrderModel { OrderNo = ProductionOrderDAL.SelectNewCode(1403), OrderDate = "1403/05/02", AtfNo = "", OrderDescription = "", FinancialYear = 1403 };
            Guid id = new ProductionOrderBLL().Insert(order);
            Assert.Contains(ProductionOrderDAL.SelectAll(order.OrderStatusCode), o => o.GProductionOrderId == id && o.OrderNo == order.OrderNo);
        }

        [Fact]
        public void ProductionIsSavedNumberedAndReadBack()
        {
            Assert.NotNull(Db.Value);
            var p = new ProductionModel { FinancialYear = 1403, ProductionDate = new DateTime(2024, 7, 23), GInvID = Guid.NewGuid(), GProductId = Guid.NewGuid(), Amount = 5, RealAmount = 5,
                StartTime = "08:00", EndTime = "16:00", Atf = "", pDesc = "" };
            p.LstProductionIngredients.Add(new ProductionIngredientsModel { GKalaId = Guid.NewGuid(), GInvID = p.GInvID, Amount = 2 });
            Guid id = new ProductionBLL().Insert(p, new BuyAndSale.Entity.SaleGlobalValue(), "");
            var saved = new ProductionBLL().Select(new ProductionModel { GProductionId = id });
            Assert.Equal(p.ProductionNo, saved.ProductionNo);
            Assert.Equal(5m, saved.Amount);
            Assert.Equal(2m, new ProductionIngredientsBLL().SelectAllByProductionId(id).Single().Amount);
        }
    }
}
