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
    }
}
