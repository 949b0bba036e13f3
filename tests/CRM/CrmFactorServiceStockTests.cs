using System;
using System.Collections.Generic;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;
using Xunit;

namespace Tests.CRM
{
    /// <summary>A service invoice's goods leave stock (through the SQL Server stand-in).</summary>
    public class CrmFactorServiceStockTests
    {
        public CrmFactorServiceStockTests()
        {
            ProgramStart.Crm();
            DORSANEX.CommonLibrary.CGolobalValue.year = InventoryWin.CGolobalValue.year = 1403;
            BuyAndSale.CGolobalValue.GuCode = new Guid("5d0a1f3c-0000-4000-8000-000000000001");
        }

        static CrmFactorServiceStockTests()
        {
            new DORSANEX.CRM.Win.FixTables(DORSANEX.CRMDAL.DorsanexConnectionManager.Decript(System.Configuration.ConfigurationManager.ConnectionStrings["SqlCon"].ConnectionString)).SetNewDataChange();
        }

        [Fact]
        public void TheStockLedgerRecordsTheGoodOfTheLineNotTheCustomersDevice()
        {
            // A line of the seed's reception: the customer's device (GKalaID, 821) is serviced with a good (GServiceID, 911, group 1).
            var f = new CRMFactorServiceModel { CRMFactorServiceNo = Guid.NewGuid().ToString("N").Substring(0, 8), CRMFactorServiceDate = "1403/06/10", AccYear = 1403,
                CreatedDate = "", LastUpdatedDate = "", OkDate = "", GCRMReceptionID = new Guid("5d0a1f3c-0000-4000-8000-000000000b11"),
                GBranchID = new Guid("5d0a1f3c-0000-4000-8000-000000000b01"), LstCRMFactorServiceElement = new List<CRMFactorServiceElementModel>(),
                LstCRMFactorServiceDetail = new List<CRMFactorServiceDetailModel> {
                    new CRMFactorServiceDetailModel { GKalaID = new Guid("5d0a1f3c-0000-4000-8000-000000000821"), GServiceID = new Guid("5d0a1f3c-0000-4000-8000-000000000911"),
                        GroupId = 1, Quantity = 3, UnitPrice = 1000, HasWarranty = true,
                        ListCRMFactorServiceElementModel3 = new List<CRMFactorServiceDetailElementModel>(),
                        ListCRMFactorServiceElementModel4 = new List<CRMFactorServiceDetailElementModel>() } } };
            f = new DORSANEX.CRMBLL.CRMFactorServiceBLL().Insert_Update(f, new BuyAndSale.Entity.SaleGlobalValue(), Guid.Empty);
            using (var con = DORSANEX.CRMDAL.DorsanexConnectionManager.GetConnection(""))
            using (var cmd = new System.Data.SqlClient.SqlCommand("SELECT GKalaID FROM SanadKala WHERE GOperID = @p0", con))
            {
                cmd.Parameters.AddWithValue("@p0", f.GOrderStockID);
                Assert.Equal(new Guid("5d0a1f3c-0000-4000-8000-000000000911"), (Guid)cmd.ExecuteScalar());
            }
        }
    }
}
