/*
 * Reads every province from dbo.Province, sorted by name. The connection comes from the module's
 * shared connection string, and DatabaseName does not enter the query.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using JalnovoAccModel;
using DORSANEX.CommonLibrary;

namespace JalnovoAccBusiness
{
    /// <summary>Provinces (dbo.Province).</summary>
    public class ProvinceBLL
    {
        public List<ProvinceModel> SelectAll(string DatabaseName)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, JalnovoAccWin.CGolobalValue.sqlconectionString);
            cmd.CommandText = "SELECT * FROM dbo.Province ORDER BY ProvinceName";
            return ModuleRows.Read<ProvinceModel>(cmd, null);
        }
    }
}
