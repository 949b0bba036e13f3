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
            // Tables and views of the rest of the back office (stores, goods, customers, units, sale requests, cost centres)
            // that the production procedures join, with the columns they read; made only where missing.
            using (var con = new SqlConnection(cs))
            {
                con.Open();
                foreach (string sql in new[] {
                    "CREATE TABLE [dbo].[tblKala] ([GKalaID] [uniqueidentifier] NOT NULL, [KalaNo] [nvarchar](50) NULL, [KalaName] [nvarchar](200) NULL, [SCALE] [decimal](18, 4) NULL, [vahed1] [nvarchar](50) NULL, [FaniNo] [nvarchar](50) NULL)",
                    "CREATE TABLE [dbo].[tblInv] ([GInvID] [uniqueidentifier] NOT NULL, [InvCode] [nvarchar](50) NULL, [InvName] [nvarchar](100) NULL)",
                    "CREATE TABLE [dbo].[InvUser] ([GInvID] [uniqueidentifier] NOT NULL, [GuCode] [uniqueidentifier] NOT NULL)",
                    "CREATE TABLE [dbo].[tblCustomer] ([GCustomerID] [uniqueidentifier] NOT NULL, [CustNo] [nvarchar](50) NULL, [CustName] [nvarchar](200) NULL, [Address] [nvarchar](250) NULL, [Phone] [nvarchar](50) NULL, [Mobile] [nvarchar](50) NULL)",
                    "CREATE TABLE [dbo].[tblSecondaryUnits] ([GSecUnitID] [uniqueidentifier] NOT NULL, [SecUnitName] [nvarchar](50) NULL)",
                    "CREATE TABLE [dbo].[View_SaleRequestMaster] ([GSaleRequestMasterID] [uniqueidentifier] NOT NULL, [SaleRequestNo] [nvarchar](50) NULL, [CustName] [nvarchar](200) NULL)",
                    "CREATE TABLE [dbo].[SaleRequestMaster] ([GSaleRequestMasterID] [uniqueidentifier] NOT NULL, [SaleRequestNo] [nvarchar](50) NULL, [SaleRequestStatusCode] [tinyint] NULL, [GLastUpdatedBy] [uniqueidentifier] NULL, [LastUpdatedDate] [nvarchar](10) NULL, [Descriptions] [nvarchar](500) NULL)",
                    "CREATE TABLE [dbo].[Serial] ([GSerialID] [uniqueidentifier] NOT NULL, [GOperID] [uniqueidentifier] NULL, [OperKind] [tinyint] NULL)",
                    "CREATE TABLE [dbo].[KalaSerial] ([GKalaSerialID] [uniqueidentifier] NOT NULL, [GKalaID] [uniqueidentifier] NULL, [OperKind] [tinyint] NULL, [GOperID] [uniqueidentifier] NULL, [SerialNo] [nvarchar](50) NULL, [Quantity] [decimal](18, 4) NULL, [GSecUnitID] [uniqueidentifier] NULL, [SecUnitQuantity] [decimal](18, 4) NULL, [SerialDate] [nvarchar](10) NULL, [Description] [nvarchar](200) NULL, [ExpDate] [nvarchar](10) NULL, [WarrantyDate] [nvarchar](10) NULL, [GCreatedBy] [uniqueidentifier] NULL, [CreatedDate] [nvarchar](10) NULL)",
                    "CREATE TABLE [dbo].[SanadKala] ([GSanadKalaID] [uniqueidentifier] NOT NULL, [FinancialYear] [int] NULL, [GCompanyID] [uniqueidentifier] NULL, [GInvID] [uniqueidentifier] NULL, [GKalaID] [uniqueidentifier] NULL, [OperDate] [nvarchar](10) NULL, [GOperID] [uniqueidentifier] NULL, [OperKind] [tinyint] NULL, [OperNo] [nvarchar](50) NULL, [OtherCost] [decimal](18, 0) NULL, [RadyabiNo] [nvarchar](50) NULL, [SefareshNo] [nvarchar](50) NULL, [Varede] [decimal](20, 8) NULL, [Sadere] [decimal](20, 8) NULL, [UnitPrice] [decimal](18, 0) NULL, [IsAward] [bit] NULL, [GKalaSecUnitID] [uniqueidentifier] NULL, [SecUnitVarede] [decimal](20, 8) NULL, [SecUnitSadere] [decimal](20, 8) NULL, [TotalPrice] [decimal](18, 0) NULL, [Descript] [nvarchar](500) NULL)",
                    "CREATE TABLE [dbo].[View_CenterProjects] ([gID] [uniqueidentifier] NOT NULL, [SubDetailCode] [nvarchar](50) NULL, [SubDetailName] [nvarchar](200) NULL)",
                    "CREATE TABLE [dbo].[ProductionOrder] ([ProductionOrderId] [int] IDENTITY(1,1) NOT NULL, [GProductionOrderId] [uniqueidentifier] NOT NULL, [OrderNo] [nvarchar](10) NOT NULL, [OrderDate] [nvarchar](10) NOT NULL, [AtfNo] [nvarchar](10) NULL, [GSaleRequestID] [uniqueidentifier] NULL, [GCustomerID] [uniqueidentifier] NULL, [OrderDescription] [nvarchar](500) NULL, [GInvID] [uniqueidentifier] NULL, [OrderCreateTypeCode] [tinyint] NULL, [GFPCMasterID] [uniqueidentifier] NULL)",
                    "CREATE TABLE [dbo].[Production] ([ProductionId] [int] IDENTITY(1,1) NOT NULL, [GProductionId] [uniqueidentifier] NOT NULL, [ProductionNo] [nvarchar](10) NULL, [FinancialYear] [int] NULL)",
                    "CREATE TABLE [dbo].[FPCMaster] ([GFPCMasterID] [uniqueidentifier] NOT NULL, [DiagramNo] [nvarchar](50) NULL, [Title] [nvarchar](200) NULL)",
                    "CREATE TABLE [dbo].[CreateType] ([CreateTypeCode] [tinyint] IDENTITY(1,1) NOT NULL, [CreateTypeTitle] [nvarchar](100) NULL)",
                    "CREATE TABLE [dbo].[MasrafUnit] ([MasrafUnitId] [uniqueidentifier] NOT NULL, [MasrafUnitCode] [nvarchar](50) NULL, [MasrafUnitName] [nvarchar](200) NULL)" })
                    try { new SqlCommand(sql, con).ExecuteNonQuery(); } catch (SqlException) { }
                string extra = string.Concat(Enumerable.Range(1, 26).Select(i => ", [C" + i.ToString("0000") + "] [nvarchar](200) NULL"));
                try { new SqlCommand("CREATE TABLE [dbo].[TakmilDetail] ([OperKindCode] [int] NULL, [MasterDetailKind] [int] NULL, [GOperID] [uniqueidentifier] NULL" + extra + ")", con).ExecuteNonQuery(); } catch (SqlException) { }
            }
            new DORSANEX.IndustrialAcc.FixTables(cs).SetNewDataChange();
            return cs;
        });

        /// <summary>A store and goods, as the screens pick them from their lists.</summary>
        static Guid Row(string table, string key, string code, string name)
        {
            Guid id = Guid.NewGuid();
            using (var con = new SqlConnection(Db.Value))
            {
                con.Open();
                var cmd = new SqlCommand("INSERT INTO [dbo].[" + table + "] ([" + key + "], [" + (table == "tblInv" ? "InvCode], [InvName" : "KalaNo], [KalaName") + "]) VALUES (@id, @code, @name)", con);
                cmd.Parameters.AddWithValue("@id", id); cmd.Parameters.AddWithValue("@code", code); cmd.Parameters.AddWithValue("@name", name);
                cmd.ExecuteNonQuery();
            }
            return id;
        }
        static Guid Store() { return Row("tblInv", "GInvID", "1", "Store"); }
        static Guid Goods(string name) { return Row("tblKala", "GKalaID", name, name); }

        [Fact]
        public void FormulaIsSavedWithItsIngredientsAndReadBack()
        {
            string code = (DateTime.Now.Ticks % 100000000).ToString();
            var formula = new FormulaModel { FormulaCode = code, FormulaName = "F" + code, FormulaDesc = "", FormulaDate = "1403/05/01", GInvID = Store(),
                GProductId = Goods("P" + code), Amount = 10, FormulaStatusCode = 1 };
            formula.LstIngredients.Add(new IngredientsModel { GKalaId = Goods("M" + code), GInvID = formula.GInvID, Amount = 4 });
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
            var order = new ProductionOrderModel { OrderNo = ProductionOrderDAL.GetNextCode(), OrderDate = "1403/05/02", AtfNo = "", OrderDescription = "", CreatedDate = "1403/05/02", LastUpdateDate = "", OkDate = "", ReturnOkDate = "" };
            Guid id = new ProductionOrderBLL().Insert(order);
            Assert.Contains(ProductionOrderDAL.SelectAll(order.OrderStatusCode), o => o.GProductionOrderId == id && o.OrderNo == order.OrderNo);
        }

        [Fact]
        public void ProductionIsSavedUnderTheNextNumberWithItsIngredients()
        {
            var p = new ProductionModel { FinancialYear = 1403, ProductionDate = new DateTime(2024, 7, 23), GInvID = Store(), GProductId = Goods("PP"), Amount = 5, RealAmount = 5,
                StartTime = "08:00", EndTime = "16:00", Atf = "", pDesc = "" };
            p.LstProductionIngredients.Add(new ProductionIngredientsModel { GKalaId = Goods("PM"), GInvID = p.GInvID, Amount = 2 });
            string next = ProductionDAL.SelectNewCode(1403);
            Guid id = new ProductionBLL().Insert(p, new BuyAndSale.Entity.SaleGlobalValue(), "");
            Assert.Equal(next, p.ProductionNo);
            Assert.Equal(long.Parse(next) + 1, long.Parse(ProductionDAL.SelectNewCode(1403)));
            // FormProduction binds the saved lines again when it opens the production.
            Assert.Equal(2m, new ProductionIngredientsBLL().SelectAllByProductionId(id).Single().Amount);
        }
    }
}
