/*
 * Reads the secondary units defined for one good from dbo.tblSecondaryUnits, with each unit's
 * amount and the matching main-unit amount, and maps the rows through ModuleRows.Read.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;
using Inventory.Entity;

namespace Inventory.Data
{
    public static class SecondaryUnitsDAL
    {
        /// <summary>The secondary units of good GKalaID.</summary>
        public static List<SecondaryUnitsModel> SelectByGKalaID(Guid GKalaID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            cmd.CommandText = "SELECT GSecUnitID, GKalaID, SecUnitName, SecUnitAmt, MainUnitAmt FROM dbo.tblSecondaryUnits WHERE GKalaID = @GKalaID";
            cmd.Parameters.AddWithValue("@GKalaID", GKalaID);
            return ModuleRows.Read<SecondaryUnitsModel>(cmd, sqlTran);
        }
    }
}
