using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DORSANEX.CRM.Win;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;
using Xunit;

namespace Tests.CrmWin
{
    /// <summary>The service-order screens (FormCRMDoServiceMain / FormCRMDoServiceQuick) through the SQL Server stand-in
    /// with its seed: a saved order shows in the list again; the line's additions and deductions follow the branch's
    /// sale elements.</summary>
    public class ServiceOrderTests
    {
        public ServiceOrderTests() { ProgramStart.Crm(); }

        // The seeded customer, its reception line (the fridge), the service centre, the operator and the repair service.
        static readonly Guid Customer = new Guid("5d0a1f3c-0000-4000-8000-000000000021"), ReceptionLine = new Guid("5d0a1f3c-0000-4000-8000-000000000b12"),
            Branch = new Guid("5d0a1f3c-0000-4000-8000-000000000b01"), Operator = new Guid("5d0a1f3c-0000-4000-8000-000000000b21"),
            Service = new Guid("5d0a1f3c-0000-4000-8000-000000000b51");

        static void Exec(string sql, params object[] values)
        {
            using (var con = DorsanexConnectionManager.GetConnection(""))
            using (var cmd = new System.Data.SqlClient.SqlCommand(sql, con))
            {
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                cmd.ExecuteNonQuery();
            }
        }

        [Fact]
        public void SavedServiceOrderIsListedAgainWithItsLine()
        {
            DORSANEX.CommonLibrary.CGolobalValue.year = 1403;
            // What the entry screen's save gathers (SaveSaleFacture) and stores (MSave: Insert_Update kind 1).
            var line = new CRMDoServiceDetailModel { GServiceID = Service, Quantity = 2, UnitPrice = 500000, Descript = "", SefareshNo = "", RadyabiNo = "" };
            line.ListCRMDoServiceElementModel4.Add(new CRMDoServiceDetailElementModel { GElementID = Guid.NewGuid(), CalcKindCode = 4, ElementPercent = 10, ElementPrice = 100000 });
            new BuyAndSale.Business.SaleElementBLL().ReCalculate34Sale(line.GServiceID, Customer, Branch, 2, 500000, "1403/06/15", 0, 100000, line);
            string no = CRMDoServiceDAL.SelectNextNo(1403);
            var order = new CRMDoServiceModel { CRMDoServiceNo = no, CRMDoServiceDate = "1403/06/15", GCustomerID = Customer, GCRMReceptionDetailID = ReceptionLine,
                GBranchID = Branch, GOperatorID = Operator, CRMDoServiceStatusCode = 1, AccYear = 1403,
                CRMDoServiceDesc = "", CreatedDate = "1403/06/15", LastUpdatedDate = "", OkDate = "", CRMDoServiceDescript1 = "", CRMDoServiceDescript2 = "",
                CRMDoServiceDescript3 = "", CRMDoServiceDescript4 = "", CRMDoServiceDescript5 = "",
                LstCRMDoServiceDetail = new[] { line }.ToList(), LstCRMDoServiceElement = new System.Collections.Generic.List<CRMDoServiceElementModel>() };
            Guid id = new DORSANEX.CRMBLL.CRMDoServiceBLL().Insert_Update(order, 1).GCRMDoServiceID;
            Assert.Equal(900000, line.TotalPrice);

            // The list screen's load (LoadData); the order's lines and line elements as the list reads them.
            var list = new FormCRMDoServiceMain();
            list.GetType().GetMethod("LoadData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, null);
            var bs = (BindingSource)list.GetType().GetField("CRMDoServiceBS", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(list);
            var listed = bs.Cast<CRMDoServiceModel>().Single(o => o.GCRMDoServiceID == id);
            Assert.Equal(no, listed.CRMDoServiceNo);
            Assert.Equal("مشتری نمونه", listed.CustName);
            Assert.Equal("SN-1001", listed.SerialNo);
            var lines = CRMDoServiceDetailDAL.SelectByGCRMDoServiceID(id);
            Assert.Equal(2, Assert.Single(lines).Quantity);
            Assert.Equal("951", lines[0].ServiceCode);
            Assert.Equal(100000, Assert.Single(CRMDoServiceDetailElementDAL.SelectByGCRMDoServiceID(id)).ElementPrice);
        }

        [Fact]
        public void LineDeductionIsTakenFirstAndAdditionOnTheRest()
        {
            // A branch with a 10% deduction and a 9% addition per line in 1403, and a 5% addition of a period that has ended.
            Guid branch = Guid.NewGuid(), off = Guid.NewGuid(), tax = Guid.NewGuid(), old = Guid.NewGuid();
            foreach (var e in new[] { new object[] { off, "off", 1, 4, 2 }, new object[] { tax, "tax", 2, 3, 2 }, new object[] { old, "old", 3, 3, 2 } })
                Exec("INSERT INTO SaleElement (GSaleElementsID, ElementName, CalcPreority, CalcKindCode, OperativeCode) VALUES (@p0, @p1, @p2, @p3, @p4)", e);
            foreach (var p in new[] { new object[] { off, 10, "1403/12/30" }, new object[] { tax, 9, "1403/12/30" }, new object[] { old, 5, "1403/02/31" } })
                Exec("INSERT INTO SaleElementPeriod (GSaleElementsID, GBranchID, FromDate, ToDate, ElementValue, FromPrice, ToPrice) VALUES (@p0, @p3, '1403/01/01', @p2, @p1, 0, 0)", p[0], p[1], p[2], branch);

            var line = new CRMDoServiceDetailModel();
            decimal otherCost = 0, discount = 0;
            new BuyAndSale.Business.SaleElementBLL().Calculate34Sale(Guid.NewGuid(), Customer, branch, 2, 500000, "1403/06/15", ref otherCost, ref discount, line);

            Assert.Equal(100000, discount);
            Assert.Equal(81000, otherCost);
            Assert.Equal(off, Assert.Single(line.ListCRMDoServiceElementModel4).GElementID);
            var addition = Assert.Single(line.ListCRMDoServiceElementModel3);
            Assert.Equal(tax, addition.GElementID);
            Assert.Equal(9, addition.ElementPercent);
        }
    }
}
