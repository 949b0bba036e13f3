using System;
using System.Collections.Generic;
using System.Linq;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccModel;
using Inventory.Entity;

namespace Inventory.Business
{
    /// <summary>Stock checks of an operation before it is saved: the stock of each good in each store in the year
    /// (dbo.SanadKala) with the operation's old movements (Delete) taken out and its new ones (Insert) put in.</summary>
    public class Kala
    {
        /// <summary>The goods whose stock would fall below zero and whose stock is controlled (tblKala.MojodiCtrl): the
        /// operation must not be saved. Those not controlled go to Warnings (stock turns negative, the save goes on).</summary>
        public List<ErrorEntity> CheckVirtualMojoodi(List<SanadKalaEntity> Delete, List<SanadKalaEntity> Insert, int FinancialYear, Guid GOperID, int OperKind, int Kind, ref List<ErrorEntity> Warnings, string DatabaseName = "")
        {
            return Check(Delete, Insert, FinancialYear, Warnings, DatabaseName);
        }

        public List<ErrorEntity> CheckVirtualMojoodi(List<SanadKalaEntity> Delete, List<SanadKalaEntity> Insert, int FinancialYear, Guid GOperID, int OperKind, int Kind, out List<ErrorEntity> Warnings)
        {
            Warnings = new List<ErrorEntity>();
            return Check(Delete, Insert, FinancialYear, Warnings, "");
        }

        /// <summary>As above for new movements (Insert) beside shop document lines, which move no stock here.</summary>
        public List<ErrorEntity> CheckVirtualMojoodi(List<SanadKalaEntity> Insert, List<DocumentModel> Shop, int FinancialYear, Guid GOperID, int OperKind, int Kind, out List<ErrorEntity> Warnings)
        {
            Warnings = new List<ErrorEntity>();
            return Check(new List<SanadKalaEntity>(), Insert, FinancialYear, Warnings, "");
        }

        /// <summary>The check of an aggregate production (several operations at once).</summary>
        public List<ErrorEntity> CheckVirtualMojoodi_ForTajmi(List<SanadKalaEntity> Delete, List<SanadKalaEntity> Insert, int FinancialYear, int OperKind, int Kind, ref List<ErrorEntity> Warnings)
        {
            return Check(Delete, Insert, FinancialYear, Warnings, "");
        }

        static List<ErrorEntity> Check(List<SanadKalaEntity> Delete, List<SanadKalaEntity> Insert, int FinancialYear, List<ErrorEntity> Warnings, string DatabaseName)
        {
            var errors = new List<ErrorEntity>();
            var change = Insert.Select(r => new { r.GKalaID, r.GInvID, Net = r.Varede - r.Sadere })
                .Concat(Delete.Select(r => new { r.GKalaID, r.GInvID, Net = r.Sadere - r.Varede }))
                .GroupBy(r => new { r.GKalaID, r.GInvID }).Select(g => new { g.Key.GKalaID, g.Key.GInvID, Net = g.Sum(r => r.Net) });
            foreach (var c in change.Where(c => c.Net < 0))
            {
                var cmd = ModuleConnection.Command(null, null, Inventory.Data.Config.sqlconstr);
                cmd.CommandText = @"SELECT K.KalaNo, K.KalaName, K.MojodiCtrl, (SELECT SUM(S.Varede - S.Sadere) FROM dbo.SanadKala AS S
    WHERE S.GKalaID = K.GKalaID AND S.GInvID = @GInvID AND S.FinancialYear = @FinancialYear) AS Stock FROM dbo.tblKala AS K WHERE K.GKalaID = @GKalaID";
                cmd.Parameters.AddWithValue("@GKalaID", c.GKalaID);
                cmd.Parameters.AddWithValue("@GInvID", c.GInvID);
                cmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);
                foreach (var k in ModuleConnection.Read(cmd, null, r => new { No = ModuleConnection.Get<string>(r, "KalaNo"), Name = ModuleConnection.Get<string>(r, "KalaName"),
                    Ctrl = ModuleConnection.Get<bool>(r, "MojodiCtrl"), Stock = ModuleConnection.Get<decimal>(r, "Stock") }))
                {
                    decimal after = k.Stock + c.Net;
                    if (after >= 0) continue;
                    (k.Ctrl ? errors : Warnings).Add(new ErrorEntity { ErrorMessage = k.No + " " + k.Name + " : " + after.ToString("N") });
                }
            }
            return errors;
        }
    }
}
