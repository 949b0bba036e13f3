using System;
using System.Data.SqlClient;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale.Data
{
    public static class SaleConfigDAL
    {
        /// <summary>The settings user GuCode keeps for screen FormName; null when there are none.</summary>
        public static ConfigEntity Select(string FormName, Guid GuCode, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "SELECT Vahed1Decimal, Vahed2Decimal, CanChangeFactNo FROM dbo.SaleConfig WHERE FormName = @FormName AND GuCode = @GuCode";
            cmd.Parameters.AddWithValue("@FormName", FormName);
            cmd.Parameters.AddWithValue("@GuCode", GuCode);
            var list = ModuleConnection.Read(cmd, sqlTran, r => new ConfigEntity
            {
                Vahed1Decimal = ModuleConnection.Get<int>(r, "Vahed1Decimal"), Vahed2Decimal = ModuleConnection.Get<int>(r, "Vahed2Decimal"), CanChangeFactNo = ModuleConnection.Get<bool>(r, "CanChangeFactNo")
            });
            return list.Count == 0 ? null : list[0];
        }
    }
}
