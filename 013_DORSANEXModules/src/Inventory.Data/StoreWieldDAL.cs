/*
 * Checks whether another stock count already exists on a given Shamsi day by turning that day into
 * a Gregorian range and counting dbo.StoreWield rows within it.
 */
using System;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;

namespace Inventory.Data
{
    public static class StoreWieldDAL
    {
        /// <summary>True when a stock count (dbo.StoreWield) other than GStoreWieldID is registered on the Shamsi date InvDate.</summary>
        public static bool SelectByInvDate(string InvDate, Guid GStoreWieldID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null)
        {
            DateTime d = AHelper.ToMiladi(InvDate).Date;
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            // The range from midnight up to the next midnight catches any time that day; excluding
            // GStoreWieldID keeps an edited count from clashing with itself.
            cmd.CommandText = "SELECT COUNT(*) FROM dbo.StoreWield WHERE DateRegister >= @From AND DateRegister < @To AND GStoreWieldID <> @GStoreWieldID";
            cmd.Parameters.AddWithValue("@From", d);
            cmd.Parameters.AddWithValue("@To", d.AddDays(1));
            cmd.Parameters.AddWithValue("@GStoreWieldID", GStoreWieldID);
            int n = Convert.ToInt32(cmd.ExecuteScalar());
            ModuleConnection.Close(cmd, sqlTran);
            return n > 0;
        }
    }
}
