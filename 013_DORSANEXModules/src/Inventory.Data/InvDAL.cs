using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;
using Inventory.Entity;

namespace Inventory.Data
{
    public static class InvDAL
    {
        /// <summary>The stores user GuCode may use: all for an empty GuCode or an admin, else those holding
        /// the user's own sub-details (dbo.SubDetailUser).</summary>
        public static List<InvModel> SelectAll(Guid GuCode, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            cmd.CommandText = @"SELECT GInvID, InvCode, InvName FROM dbo.tblInv
WHERE @GuCode = @Empty OR EXISTS (SELECT 1 FROM dbo.TUA_User u WHERE u.GuCode = @GuCode AND u.isAdmin = 1)
   OR GTafzilID IN (SELECT GSubDetailId FROM dbo.SubDetailUser WHERE GuCode = @GuCode)
ORDER BY InvCode";
            cmd.Parameters.AddWithValue("@GuCode", GuCode);
            cmd.Parameters.AddWithValue("@Empty", Guid.Empty);
            return ModuleRows.Read<InvModel>(cmd, sqlTran);
        }
        /// <summary>The store with code InvCode among those user GuCode may use; null when there is none.</summary>
        public static InvModel SelectByInvCode(string InvCode, Guid GuCode = default(Guid), SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            return SelectAll(GuCode, SqlCon, sqlTran, DatabaseName).Find(i => i.InvCode == InvCode);
        }
        /// <summary>The stores of sub-detail (contractor) GTafzilID.</summary>
        public static List<InvModel> SelectByGTafzilID(Guid GTafzilID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            cmd.CommandText = "SELECT GInvID, InvCode, InvName FROM dbo.tblInv WHERE GTafzilID = @GTafzilID ORDER BY InvCode";
            cmd.Parameters.AddWithValue("@GTafzilID", GTafzilID);
            return ModuleRows.Read<InvModel>(cmd, sqlTran);
        }
        /// <summary>The store GInvID; null when there is none.</summary>
        public static InvModel Select(Guid GInvID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            cmd.CommandText = "SELECT GInvID, InvCode, InvName FROM dbo.tblInv WHERE GInvID = @GInvID";
            cmd.Parameters.AddWithValue("@GInvID", GInvID);
            List<InvModel> list = ModuleRows.Read<InvModel>(cmd, sqlTran);
            return list.Count == 0 ? null : list[0];
        }
    }
}
