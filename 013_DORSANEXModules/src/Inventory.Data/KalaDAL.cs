using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;
using Inventory.Entity;

namespace Inventory.Data
{
    /// <summary>Goods (dbo.tblKala).</summary>
    public static class KalaDAL
    {
        const string Columns = "K.GKalaID, K.KalaNo, K.KalaName, K.vahed1, K.FaniNo, K.InvKalaTypeID, K.SCALE, K.Effective, K.ExitMojodi, 1 AS GroupID";

        /// <summary>The good GKalaID; an empty model when there is none.</summary>
        public static KalaModel Select(Guid GKalaID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            cmd.CommandText = "SELECT " + Columns + " FROM dbo.tblKala AS K WHERE K.GKalaID = @GKalaID";
            cmd.Parameters.AddWithValue("@GKalaID", GKalaID);
            List<KalaModel> list = ModuleRows.Read<KalaModel>(cmd, sqlTran);
            return list.Count == 0 ? new KalaModel() : list[0];
        }

        /// <summary>The good with code KalaNo, or null when there is none. GuCode: the user asking (goods are not limited per user).</summary>
        public static KalaModel SelectByKalaNo(string KalaNo, Guid GuCode, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            cmd.CommandText = "SELECT " + Columns + " FROM dbo.tblKala AS K WHERE K.KalaNo = @KalaNo";
            cmd.Parameters.AddWithValue("@KalaNo", KalaNo ?? "");
            List<KalaModel> list = ModuleRows.Read<KalaModel>(cmd, sqlTran);
            return list.Count == 0 ? null : list[0];
        }

        /// <summary>The good that carries serial SerialNo (dbo.Serial), with the serial's id in GSerialID; null when there is none.</summary>
        public static KalaModel SelectKalaBySerial(string SerialNo, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            cmd.CommandText = "SELECT TOP 1 " + Columns + ", S.GKalaSerialID AS GSerialID FROM dbo.Serial AS S INNER JOIN dbo.tblKala AS K ON K.GKalaID = S.GKalaID WHERE S.SerialNo = @SerialNo";
            cmd.Parameters.AddWithValue("@SerialNo", SerialNo ?? "");
            List<KalaModel> list = ModuleRows.Read<KalaModel>(cmd, sqlTran);
            return list.Count == 0 ? null : list[0];
        }

        /// <summary>The good with code (or technical number) KalaNo and its stock in store GInvID in year FinancialYear;
        /// an empty model when there is none.</summary>
        public static KalaModel SelectByKalaNoAndInv(string KalaNo, Guid GInvID, int FinancialYear, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            cmd.CommandText = "SELECT " + Columns + @", (SELECT SUM(S.Varede - S.Sadere) FROM dbo.SanadKala AS S
    WHERE S.GKalaID = K.GKalaID AND S.GInvID = @GInvID AND S.FinancialYear = @FinancialYear) AS Amount
FROM dbo.tblKala AS K WHERE K.KalaNo = @KalaNo";
            cmd.Parameters.AddWithValue("@KalaNo", KalaNo ?? "");
            cmd.Parameters.AddWithValue("@GInvID", GInvID);
            cmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            List<KalaModel> list = ModuleRows.Read<KalaModel>(cmd, sqlTran);
            return list.Count == 0 ? new KalaModel() : list[0];
        }
        /// <summary>The goods whose code, technical number or name holds Search, with their stock in store GInvID in year
        /// FinancialYear; only those in stock when OnlyExisting.</summary>
        public static List<KalaModel> SelectAllByInv(Guid GInvID, int FinancialYear, string Search, bool OnlyExisting, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            cmd.CommandText = "SELECT * FROM (SELECT " + Columns + @", (SELECT SUM(S.Varede - S.Sadere) FROM dbo.SanadKala AS S
    WHERE S.GKalaID = K.GKalaID AND S.GInvID = @GInvID AND S.FinancialYear = @FinancialYear) AS Amount
FROM dbo.tblKala AS K WHERE K.KalaNo LIKE @Search OR K.FaniNo LIKE @Search OR K.KalaName LIKE @Search) AS T
WHERE @OnlyExisting = 0 OR T.Amount > 0 ORDER BY T.KalaNo";
            cmd.Parameters.AddWithValue("@GInvID", GInvID);
            cmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            cmd.Parameters.AddWithValue("@Search", "%" + Search + "%");
            cmd.Parameters.AddWithValue("@OnlyExisting", OnlyExisting);
            return ModuleRows.Read<KalaModel>(cmd, sqlTran);
        }

        /// <summary>The goods ordered in production order GProductionOrderId (dbo.ProductionOrderDetail), with their stock in store GInvID.</summary>
        public static List<KalaModel> SelectAllByProductionOrder(Guid GInvID, Guid GProductionOrderId, int FinancialYear, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            cmd.CommandText = "SELECT " + Columns + @", (SELECT SUM(S.Varede - S.Sadere) FROM dbo.SanadKala AS S
    WHERE S.GKalaID = K.GKalaID AND S.GInvID = @GInvID AND S.FinancialYear = @FinancialYear) AS Amount
FROM dbo.tblKala AS K WHERE K.GKalaID IN (SELECT GKalaID FROM dbo.ProductionOrderDetail WHERE GProductionOrderId = @GProductionOrderId) ORDER BY K.KalaNo";
            cmd.Parameters.AddWithValue("@GInvID", GInvID);
            cmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            cmd.Parameters.AddWithValue("@GProductionOrderId", GProductionOrderId);
            return ModuleRows.Read<KalaModel>(cmd, sqlTran);
        }
    }
}
