/*
 * Saves or looks up one record per CRM business class against the database and checks the outcome
 * by counting rows in the related tables. Each test builds a model with fresh codes from Unique,
 * calls the business class, and then compares the returned key and the row counts with what the
 * save should have written. The constructor sets the modules' connection strings before any test
 * body runs.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DORSANEX.Bussiness;
using DORSANEX.CRMBLL;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;
using Xunit;

namespace Tests.CRM
{
    /// <summary>One job of each CRM family through its BLL, against the SQL Server stand-in (tests/App.config).</summary>
    public class CrmBllTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so ProgramStart.Crm decodes the configured
        /// connection string and hands it to the modules before every test.
        /// </summary>
        public CrmBllTests() { ProgramStart.Crm(); }

        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens; keeping the first 8 makes codes and
        /// numbers differ from one run to the next.
        /// </summary>
        static string Unique() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>
        /// Returns how many rows of the table have the column equal to the id, which is passed as a
        /// parameter.
        /// </summary>
        static int Count(string table, string column, Guid id)
        {
            using (SqlConnection con = DorsanexConnectionManager.GetConnection(""))
            using (var cmd = new SqlCommand("SELECT COUNT(*) FROM " + table + " WHERE " + column + " = @id", con))
            {
                cmd.Parameters.AddWithValue("@id", id);
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        [Fact]
        public void CustomerInsertStampsItsLinksWithTheNewKey()
        {
            var link = new Customer2CrmKalaServiceModel { CrmKalaServiceID = Guid.NewGuid() };
            var cust = new TblCustomerModel { CustName = "c" + Unique(), CustNo = Unique(), Status = "1", lstKalaService = new List<Customer2CrmKalaServiceModel> { link } };
            Guid id = new TblCustomerBLL().Insert(cust);
            // The test expects Insert to write the new key back into the link object it was given,
            // not only into the database.
            Assert.Equal(id, link.GCustomerID);
            Assert.Equal(1, Count("Customer2CrmKalaService", "GCustomerID", id));
            // A saved customer is also expected to get exactly one row in tblCustomerExt.
            Assert.Equal(1, Count("tblCustomerExt", "GCustomerID", id));
        }

        [Fact]
        public void ReceptionUpdateReplacesItsDetails()
        {
            var bll = new CRMReceptionBLL();
            var r = new CRMReceptionModel { CRMReceptionNo = Unique(), CRMReceptionDate = "1403/01/01", FinancialYear = 1403, GCustomerID = Guid.NewGuid(), CRMReceptionDesc = "",
                LstCRMReceptionDetail = new List<CRMReceptionDetailModel> { new CRMReceptionDetailModel { GKalaID = Guid.NewGuid() }, new CRMReceptionDetailModel { GKalaID = Guid.NewGuid() } } };
            r.GCRMReceptionID = bll.Insert(r);
            Assert.Equal(2, Count("CRMReceptionDetail", "GCRMReceptionID", r.GCRMReceptionID));
            // Dropping one of the two details and updating should leave one row, so Update must
            // replace the stored details rather than add to them.
            r.LstCRMReceptionDetail.RemoveAt(1);
            bll.Update(r);
            Assert.Equal(1, Count("CRMReceptionDetail", "GCRMReceptionID", r.GCRMReceptionID));
        }

        [Fact]
        public void ServiceOrderSkipsLinesWithoutQuantity()
        {
            var s = new CRMDoServiceModel { CRMDoServiceNo = Unique(), CRMDoServiceDate = "1403/01/01", AccYear = 1403, LstCRMDoServiceElement = new List<CRMDoServiceElementModel>(),
                LstCRMDoServiceDetail = new List<CRMDoServiceDetailModel>() };
            // The quantities are 2 and 0, so only the first line is expected to be stored.
            foreach (decimal q in new[] { 2m, 0m })
                s.LstCRMDoServiceDetail.Add(new CRMDoServiceDetailModel { GServiceID = Guid.NewGuid(), Quantity = q, UnitPrice = 5,
                    ListCRMDoServiceElementModel3 = new List<CRMDoServiceDetailElementModel>(), ListCRMDoServiceElementModel4 = new List<CRMDoServiceDetailElementModel>() });
            // The returned model replaces s, because the new key is read from it.
            s = new CRMDoServiceBLL().Insert_Update(s, 1);
            Assert.NotEqual(Guid.Empty, s.GCRMDoServiceID);
            Assert.Equal(1, Count("CRMDoServiceDetail", "GCRMDoServiceID", s.GCRMDoServiceID));
        }

        [Fact]
        public void PriceListDuplicateCodeIsFound()
        {
            var bll = new CRMPriceListBLL();
            var list = new CRMPriceListModel { Code = Unique(), Name = "p", Description = "",
                lstCRMPriceListDetail = new List<CRMPriceListDetailModel> { new CRMPriceListDetailModel { GKalaID = Guid.NewGuid(), Price = 7, Description = "" } } };
            Guid id = bll.Insert(list);
            Assert.Equal(1, Count("CRMPriceListDetail", "GCRMPriceListID", id));
            // The same code under a different key finds the saved list, and its key is returned.
            Assert.Equal(id, bll.Tekrarinabudanekod(new CRMPriceListModel { Code = list.Code, GCRMPriceListID = Guid.NewGuid() }).GCRMPriceListID);
            // When the key is the list's own, the lookup is expected to come back with Guid.Empty.
            Assert.Equal(Guid.Empty, bll.Tekrarinabudanekod(new CRMPriceListModel { Code = list.Code, GCRMPriceListID = id }).GCRMPriceListID);
        }

        [Fact]
        public void RouteDuplicateCodeIsFound()
        {
            // The row is written directly with its own key, while the model carries a different
            // GRouteID, so a match can only come from the shared code.
            Guid id = Guid.NewGuid();
            var route = new RouteModel { Code = Unique(), GRouteID = Guid.NewGuid() };
            using (SqlConnection con = DorsanexConnectionManager.GetConnection(""))
            using (var cmd = new SqlCommand("INSERT INTO Route (GRouteID, Code, Title) VALUES (@id, @code, 'r')", con))
            {
                cmd.Parameters.AddWithValue("@id", id);
                cmd.Parameters.AddWithValue("@code", route.Code);
                cmd.ExecuteNonQuery();
            }
            Assert.Equal(id, new RouteBLL().Tekrarinabudanekod(route).GRouteID);
        }

        [Fact]
        public void RequestIsSavedWithItsDetails()
        {
            var req = new CrmRequestModel { CrmRequestNo = Unique(), RequestDate = DateTime.Today, AtfNo = "", DeclarationType = 1, GDeclarationTypeID = Guid.NewGuid(), DeclarationWay = 1,
                StartTime = "08:00", EndTime = "09:00",
                LstCrmRequestDetail = new List<CrmRequestDetailModel> { new CrmRequestDetailModel { CrmRequestDetailNo = "1", GKalaID = Guid.NewGuid(), GCrmRequestTypeID = Guid.NewGuid(), Description = "", RespondDate = DateTime.Today } } };
            Guid id = new CrmRequestBLL().Insert(req);
            // Insert is expected to return the new request's key, and that key must also appear on
            // its single detail row.
            Assert.NotEqual(Guid.Empty, id);
            Assert.Equal(1, Count("CrmRequestDetail", "GCrmRequestID", id));
        }
    }
}
