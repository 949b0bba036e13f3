/*
 * Reads one secondary unit by its key through a command from ModuleConnection.Command, which is
 * given the caller's connection and transaction and Config.ConStr.
 */
using System;
using System.Data.SqlClient;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale.Data
{
    public static class TblSecondaryUnitsDAL
    {
        /// <summary>The secondary unit GSecUnitID; an empty model when there is none.</summary>
        public static TblSecondaryUnitsModel Select(Guid GSecUnitID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            cmd.CommandText = "SELECT GSecUnitID, SecUnitName, SecUnitAmt, MainUnitAmt FROM dbo.tblSecondaryUnits WHERE GSecUnitID = @GSecUnitID";
            cmd.Parameters.AddWithValue("@GSecUnitID", GSecUnitID);
            var list = ModuleRows.Read<TblSecondaryUnitsModel>(cmd, sqlTran);
            // No match gives a new model whose GSecUnitID is Guid.Empty rather than null. When
            // several rows come back, only the first is used.
            return list.Count == 0 ? new TblSecondaryUnitsModel() : list[0];
        }
    }
}
