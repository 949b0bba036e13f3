/*
 * Reads services from dbo.ServiceInfo with their code, name, unit and price, either one service by
 * its code or a list narrowed by a condition the caller writes.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale.Data
{
    public static class ServiceInfoDAL
    {
        /// <summary>The service with code ServiceCode; null when there is none.</summary>
        public static ServiceInfoModel SelectByServiceCode(string ServiceCode, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            cmd.CommandText = "SELECT GServiceID, ServiceCode, ServiceName, vahed1, Price FROM dbo.ServiceInfo WHERE ServiceCode = @ServiceCode";
            // A null code is sent as an empty string, so it matches only a service whose code is
            // empty.
            cmd.Parameters.AddWithValue("@ServiceCode", ServiceCode ?? "");
            List<ServiceInfoModel> list = ModuleRows.Read<ServiceInfoModel>(cmd, sqlTran);
            return list.Count == 0 ? null : list[0];
        }

        /// <summary>The services, narrowed by the caller's condition (a WHERE clause over dbo.ServiceInfo, or empty).</summary>
        public static List<ServiceInfoModel> SelectAll(string Where, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            // Where is placed as text between FROM and ORDER BY. It must therefore be a whole
            // clause with its own WHERE keyword, such as "WHERE Price > 0", or an empty string to
            // get every service.
            cmd.CommandText = "SELECT GServiceID, ServiceCode, ServiceName, vahed1, Price FROM dbo.ServiceInfo " + Where + " ORDER BY ServiceCode";
            return ModuleRows.Read<ServiceInfoModel>(cmd, sqlTran);
        }
    }
}
