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
        static readonly List<string> Steps = new List<string>();
        static readonly Lazy<string> Db = new Lazy<string>(() =>
        {
            var sb = new SqlConnectionStringBuilder(DorsanexConnectionManager.Decript(ConfigurationManager.ConnectionStrings["SQLCON"].ConnectionString))
            { InitialCatalog = "Dx004_" + DateTime.Now.Ticks };
            new FixTables(sb.ConnectionString, Guid.NewGuid()).SetNewDataChange(Path.GetTempPath(), (done, total, name) => Steps.Add(done + "/" + total + " " + name));
            // Tables of the base schema that the update alters but does not create, with the columns the data classes use.
            using (var con = new SqlConnection(sb.ConnectionString))
            {
                con.Open();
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
            return sb.ConnectionString;
        });

        static SqlConnection Con() { return new SqlConnection(Db.Value); }

        static object Scalar(string sql)
        {
            using (var con = Con()) { con.Open(); return new SqlCommand(sql, con).ExecuteScalar(); }
        }

        [Fact]
        public void SetNewDataChangeRunsEveryStepAndCreatesItsTables()
        {
            Assert.NotNull(Db.Value);
            Assert.Equal(603, Steps.Count);
            Assert.Equal("602/602 CreateTorrevanExcelImporterV1", Steps.Last());
            foreach (var table in new[] { "EbtalReason", "CRMMoshkelKala", "CRMMoshkelZaheri", "CRMLavazemJanebi", "BOForms", "Workflow", "CRMReceptionB2B", "TUA_MenuNew" })
                Assert.NotNull(Scalar("SELECT COUNT(*) FROM [dbo].[" + table + "]"));
        }

        [Fact]
        public void CrmComplaintTypesAreSavedChangedAndDeleted()
        {
            Guid id = CRMMoshkelKalaDAL.Insert("Broken seal", Con());
            Assert.Equal("Broken seal", CRMMoshkelKalaDAL.Select(id, Con()).MoshkelKalaTitle);
            CRMMoshkelKalaDAL.Update(id, "Cracked case", Con());
            Assert.Contains(CRMMoshkelKalaDAL.SelectAll(Con()), m => m.GMoshkelKalaID == id && m.MoshkelKalaTitle == "Cracked case");
            CRMMoshkelKalaDAL.Delete(id, Con());
            Assert.DoesNotContain(CRMMoshkelKalaDAL.SelectAll(Con()), m => m.GMoshkelKalaID == id);

            Guid z = CRMMoshkelZaheriDAL.Insert("Scratched", Con());
            Assert.Equal("Scratched", CRMMoshkelZaheriDAL.Select(z, Con()).MoshkelZaheriTitle);
            Guid l = Dorsanex.Data.BOFormsDAL.Insert("Charger", Con());
            Assert.Equal("Charger", Dorsanex.Data.BOFormsDAL.Select(l, Con()).LavazemJanebiTitle);
        }

        [Fact]
        public void TransferLocationIsKeptWhileAPreFactorUsesIt()
        {
            int used = TransferLocationDAL.Insert("Depot A", Con());
            int free = TransferLocationDAL.Insert("Depot B", Con());
            Assert.Equal("Depot A", TransferLocationDAL.Select(used, Con()).TransferLocationName);
            using (var con = Con())
            {
                con.Open();
                var cmd = new SqlCommand("INSERT INTO [dbo].[PreFactorMaster] (GPreFactorMasterID, TransferLocationCode) VALUES (@g, @c)", con);
                cmd.Parameters.AddWithValue("@g", Guid.NewGuid()); cmd.Parameters.AddWithValue("@c", used);
                cmd.ExecuteNonQuery();
            }
            TransferLocationDAL.Delete(used, Con());
            TransferLocationDAL.Delete(free, Con());
            var left = TransferLocationDAL.SelectAll(Con()).Select(m => m.TransferLocationCode).ToList();
            Assert.Contains(used, left);
            Assert.DoesNotContain(free, left);
        }

        [Fact]
        public void ContractTypeCanBeDeletedOnlyWhileNoContractUsesIt()
        {
            Guid type = PeymanContractTypeDAL.Insert(new PeymanContractTypeModel { PeymanContractTypeTitle = "Service" }, Con());
            Assert.Equal("Service", PeymanContractTypeDAL.Select(type, Con()).PeymanContractTypeTitle);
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
            Assert.Equal("000001", TazaminDarParMasterDAL.SelectNextNo(1398, Con()));
            Assert.NotEqual(Guid.Empty, TazaminDarParMasterDAL.Insert(new TazaminDarParMasterModel { MasterTazminNo = "000041", AccYear = 1398, TazminDarParKindCode = 1 }, Con()));
            Assert.Equal("000042", TazaminDarParMasterDAL.SelectNextNo(1398, Con()));
            Assert.Equal("000001", TazaminDarParMasterDAL.SelectNextNo(1399, Con()));
        }

        [Fact]
        public void ANewActiveWorkflowReplacesTheFormsActiveOne()
        {
            Guid form = Dorsanex.Data.Domain.BPMS.BOFormsDAL.Insert("F1", "Orders", "", Con());
            Guid first = WorkflowDAL.Insert(form, new byte[] { 1 }, "v1", Guid.NewGuid(), true, Con());
            Guid second = WorkflowDAL.Insert(form, new byte[] { 2 }, "v2", Guid.NewGuid(), true, Con());
            WorkflowModel active = WorkflowDAL.SelectByGFormIDActive(form, Con());
            Assert.Equal(second, active.GWorkflowID);
            Assert.Equal("Orders", active.FormName);
            Assert.False(WorkflowDAL.Select(first, Con()).Active);
        }

        [Fact]
        public void UserAccessIsTheGroupsAccessOrNoneAtAll()
        {
            using (var con = Con())
            {
                con.Open();
                new SqlCommand("INSERT INTO [dbo].[TUA_GroupUser] (gCode, uID) VALUES (7, 'u1')", con).ExecuteNonQuery();
                new SqlCommand("INSERT INTO [dbo].[TUA_GroupMenuAccess] (gCode, mCode, aType) VALUES (7, 'M10', '11110000')", con).ExecuteNonQuery();
            }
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
                var cmd = new SqlCommand("INSERT INTO [dbo].[tblSanad] (GSanadID, OperKind, FinancialYear) VALUES (@g, 203, 1404) INSERT INTO [dbo].[tblSanadrad] (GSanadradID, GSanadID) VALUES (NEWID(), @g)", con);
                cmd.Parameters.AddWithValue("@g", voucher);
                cmd.ExecuteNonQuery();
            }
            new FixTables(Db.Value, Guid.NewGuid()).SetNewDataChange(Path.GetTempPath());
            using (var con = Con())
            {
                con.Open();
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
                foreach (string sql in new[] {
                    "CREATE TABLE [dbo].[tblSubDetailGroup] ([GSubDetailID] [uniqueidentifier] NOT NULL, [SubDetailCode] [nvarchar](20) NULL, [SubDetailName] [nvarchar](100) NULL)",
                    "CREATE TABLE [dbo].[CenterBaseType] ([CenterBaseTypeCode] [int] NOT NULL, [CenterBaseTypeTitle] [nvarchar](50) NULL)",
                    "CREATE TABLE [dbo].[tblCenterBase] ([GcbID] [uniqueidentifier] NOT NULL, [GSubDetailID] [uniqueidentifier] NULL, [CenterBaseTypeCode] [int] NULL)",
                    "CREATE TABLE [dbo].[ProjectInfo] ([GProjectInfoID] [uniqueidentifier] NOT NULL, [GSubDetailID] [uniqueidentifier] NULL)",
                    "CREATE TABLE [dbo].[tblCoding] ([GAccID] [uniqueidentifier] NOT NULL, [GParentID] [uniqueidentifier] NULL, [AccCode] [nvarchar](20) NULL, [AccName] [nvarchar](100) NULL)",
                    "INSERT INTO [dbo].[CenterBaseType] (CenterBaseTypeCode, CenterBaseTypeTitle) VALUES (1, N'Production')" })
                    new SqlCommand(sql, con).ExecuteNonQuery();
            }
            return true;
        });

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
            Assert.True(AbcBase.Value);
            Guid period = Guid.NewGuid(), header = Guid.NewGuid(), detail = Guid.NewGuid();
            Guid center = NewCenter("C-Z");
            Guid sub = new Guid(Scalar("SELECT GSubDetailID FROM [dbo].[tblCenterBase] WHERE GcbID = '" + center + "'").ToString());
            // Two account kinds of the center, each with 50 percent used; the center's period total is 1000.
            Exec("INSERT INTO [dbo].[ABCAccKind] (GAccKindID, AccKindCode, AccKindName, CostKindCode) VALUES (NEWID(), N'71', N'Wages', 1), (NEWID(), N'72', N'Overhead', 2)");
            Exec("INSERT INTO [dbo].[ABCZaribSahmDahande] (ABCZaribSahmDahandeId, GDoreMaliID, Olaviat, GCbId, AccKindCode, GTashimMabnaID, UsedPercent, Remain) VALUES (NEWID(), @p0, 1, @p1, 71, NEWID(), 50, 0), (NEWID(), @p0, 2, @p1, 72, NEWID(), 50, 0)", period, center);
            Exec("INSERT INTO [dbo].[ABCDoreMaliReport] (GDoreMaliReportID, GDoreMaliID, GCenterProjectID, GAccKindID, GAccID, GTafzilID, GTafzilID5, GTafzilID6, RemainPrice, EnterPrice) VALUES (NEWID(), @p0, @p1, NEWID(), NEWID(), NEWID(), @p2, NEWID(), 1000, 0)", period, center, sub);
            Exec("INSERT INTO [dbo].[ABCDirectZaribSahmGiriDetail] (ABCDirectZaribSahmGiriDetailId, ABCDirectZaribSahmGiriId, GCbId, Zarib, ZaribPercent) VALUES (@p0, @p1, @p2, 0, 0)", detail, header, center);
            using (var con = Con())
            {
                con.Open();
                var cmd = new SqlCommand("usp_ABCDirectZaribSahmGiriCalculateZaribDetail", con) { CommandType = System.Data.CommandType.StoredProcedure };
                cmd.Parameters.AddWithValue("@ABCDirectZaribSahmGiriId", header);
                cmd.Parameters.AddWithValue("@GDoreMaliId", period);
                cmd.ExecuteNonQuery();
            }
            Assert.Equal(500m, Convert.ToDecimal(Scalar("SELECT Zarib FROM [dbo].[ABCDirectZaribSahmGiriDetail] WHERE ABCDirectZaribSahmGiriDetailId = '" + detail + "'")));
        }

        [Fact]
        public void ACentersDirectCostIsAllocatedOnceWhenItStandsInTwoAllocationOrders()
        {
            Assert.True(AbcBase.Value);
            Guid period = Guid.NewGuid(), kind = Guid.NewGuid(), acc = Guid.NewGuid(), parent = Guid.NewGuid(), order = Guid.NewGuid(), header = Guid.NewGuid();
            Guid giver = NewCenter("C-G"), taker = NewCenter("C-T");
            Exec("INSERT INTO [dbo].[tblCoding] (GAccID, GParentID, AccCode, AccName) VALUES (@p0, NULL, N'81', N'Costs'), (@p1, @p0, N'8101', N'Wages')", parent, acc);
            Exec("INSERT INTO [dbo].[ABCAccKind] (GAccKindID, AccKindCode, AccKindName, CostKindCode, DataResourceCode) VALUES (@p0, N'73', N'Wages', 1, 1)", kind);
            Exec("INSERT INTO [dbo].[ABCTashimReport] (GABCTashimReportID, GDoreMaliID, GCenterProjectID, GAccKindID, CostKindCode, DataResourceCode, GAccID, GTafzilID, GTafzilID5, GTafzilID6, DirectPaymentPrice, DirectSarbarPrice, DirectCostPrice, OtherPaymentPrice, OtherSarbarPrice, OtherCostPrice) VALUES (NEWID(), @p0, @p1, @p2, 1, 1, @p3, NEWID(), NEWID(), NEWID(), 0, 0, 1000, 0, 0, 0)", period, giver, kind, acc);
            // The giving center stands in two allocation orders of the period.
            Exec("INSERT INTO [dbo].[ABCTashimOrderMaster] (GTashimOrderMasterID, GDoreMaliID, TashimPlaceCode) VALUES (@p0, @p1, 1)", order, period);
            Exec("INSERT INTO [dbo].[ABCTashimOrderDetail] (GTashimOrderDetailID, GTashimOrderMasterID, OrderNo, GcbID) VALUES (NEWID(), @p0, 1, @p1), (NEWID(), @p0, 2, @p1)", order, giver);
            Exec("INSERT INTO [dbo].[ABCDirectZaribSahmGiri] (ABCDirectZaribSahmGiriId, ABCZaribSahmDahandeId, GDoreMaliID, Olaviat, GCbId, AccKindCode, GTashimMabnaID) VALUES (@p0, NEWID(), @p1, 1, @p2, 73, NEWID())", header, period, giver);
            Exec("INSERT INTO [dbo].[ABCDirectZaribSahmGiriDetail] (ABCDirectZaribSahmGiriDetailId, ABCDirectZaribSahmGiriId, GCbId, Zarib, ZaribPercent) VALUES (NEWID(), @p0, @p1, 1, 25)", header, taker);
            using (var con = Con())
            {
                con.Open();
                var cmd = new SqlCommand("usp_ABCTashimReportInsertInDirect", con) { CommandType = System.Data.CommandType.StoredProcedure };
                cmd.Parameters.AddWithValue("@GDoreMaliID", period);
                cmd.ExecuteNonQuery();
            }
            Assert.Equal(250m, Convert.ToDecimal(Scalar("SELECT SUM(TashimToOtherCostPrice) FROM [dbo].[ABCTashimReport] WHERE GDoreMaliID = '" + period + "' AND GCenterProjectID = '" + giver + "'")));
            Assert.Equal(250m, Convert.ToDecimal(Scalar("SELECT SUM(OtherCostPrice) FROM [dbo].[ABCTashimReport] WHERE GDoreMaliID = '" + period + "' AND GCenterProjectID = '" + taker + "'")));
        }

        [Fact]
        public void RfmScoringPutsACustomerWithoutInvoicesInNoSegment()
        {
            // A customer (kind 2) with no sale invoice in the period: usp_RFMCustomerScore (the update's text) lists it, but in no segment (not as a newcomer).
            Guid cust = Guid.NewGuid();
            using (var con = Con())
            {
                con.Open();
                foreach (string sql in new[] {
                    "CREATE TABLE [dbo].[tblCustomer] ([GCustomerID] [uniqueidentifier] NOT NULL, [CustNo] [nvarchar](50) NULL, [CustName] [nvarchar](250) NULL, [CustTypeCode] [int] NULL)",
                    "CREATE TABLE [dbo].[SaleFactorMaster] ([GSaleFactorMasterID] [uniqueidentifier] NOT NULL, [SaleFactorDate] [nvarchar](10) NULL, [GCustomerID] [uniqueidentifier] NULL, [SaleFactorStatusCode] [int] NULL)",
                    "CREATE TABLE [dbo].[SaleFactorDetail] ([GSaleFactorMasterID] [uniqueidentifier] NULL, [Quantity] [decimal](18, 4) NULL, [UnitPrice] [decimal](18, 0) NULL, [Discount] [decimal](18, 0) NULL, [Discount_Koli] [decimal](18, 0) NULL, [OtherCost_Koli] [decimal](18, 0) NULL)" })
                    new SqlCommand(sql, con).ExecuteNonQuery();
                var cmd = new SqlCommand("INSERT INTO [dbo].[tblCustomer] (GCustomerID, CustNo, CustName, CustTypeCode) VALUES (@c, 'rfm0', N'r', 2)", con);
                cmd.Parameters.AddWithValue("@c", cust);
                cmd.ExecuteNonQuery();
                new SqlCommand("EXEC [dbo].[usp_RFMCustomerScore] '1403/01/01', '1403/12/29'", con).ExecuteNonQuery();
                cmd = new SqlCommand("SELECT COUNT(*) FROM [dbo].[RFMCustomerScore] WHERE GCustID = @c", con);
                cmd.Parameters.AddWithValue("@c", cust);
                int listed = Convert.ToInt32(cmd.ExecuteScalar());
                cmd = new SqlCommand("SELECT COUNT(*) FROM [dbo].[RFMCustomerScore] AS rfm INNER JOIN [dbo].[TbBasicRFM] AS tb ON tb.RScore = rfm.RScore AND tb.FScore = rfm.FScore AND tb.MScore = rfm.MScore WHERE rfm.GCustID = @c", con);
                cmd.Parameters.AddWithValue("@c", cust);
                int segments = Convert.ToInt32(cmd.ExecuteScalar());
                // Dropped again, so that a later update in this catalog runs as it did without them.
                new SqlCommand("DROP TABLE [dbo].[tblCustomer] DROP TABLE [dbo].[SaleFactorMaster] DROP TABLE [dbo].[SaleFactorDetail]", con).ExecuteNonQuery();
                Assert.Equal(1, listed);
                Assert.Equal(0, segments);
            }
        }
    }
}
