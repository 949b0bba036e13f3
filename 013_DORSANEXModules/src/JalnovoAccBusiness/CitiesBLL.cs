/*
 * Reads the cities of one province from dbo.Cities, sorted by their Farsi name. The command is
 * built from the module's shared connection string, and the DatabaseName argument plays no part in
 * the query.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using JalnovoAccModel;
using DORSANEX.CommonLibrary;

namespace JalnovoAccBusiness
{
    /// <summary>Cities (dbo.Cities).</summary>
    public class CitiesBLL
    {
        public List<CitiesModel> SelectAllByProvince(Guid GProvinceID, string DatabaseName)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, JalnovoAccWin.CGolobalValue.sqlconectionString);
            // Only cities whose GProvinceID equals the argument are returned. A province with no
            // cities gives an empty list.
            cmd.CommandText = "SELECT * FROM dbo.Cities WHERE GProvinceID = @GProvinceID ORDER BY CityNameFarsi";
            cmd.Parameters.AddWithValue("@GProvinceID", GProvinceID);
            return ModuleRows.Read<CitiesModel>(cmd, null);
        }
    }
}
