using System.Collections.Generic;
using DORSANEX.CommonLibrary;
using Inventory.Entity;

namespace Inventory.Data
{
    /// <summary>The units the goods are counted in.</summary>
    public static class KalaUnitData
    {
        /// <summary>Each unit named by a good (dbo.tblKala.vahed1), once.</summary>
        public static List<KalaUnitEntity> SelectAll()
        {
            var cmd = ModuleConnection.Command(null, null, Config.sqlconstr);
            cmd.CommandText = "SELECT DISTINCT vahed1 AS UnitName FROM dbo.tblKala WHERE vahed1 IS NOT NULL ORDER BY vahed1";
            return ModuleRows.Read<KalaUnitEntity>(cmd, null);
        }
    }
}
