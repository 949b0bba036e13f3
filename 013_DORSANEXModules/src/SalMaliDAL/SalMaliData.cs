using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using DORSANEX.CommonLibrary;
using SalMaliModel;

namespace SalMaliDAL
{
    /// <summary>Companies and financial years of the configuration database, and the version of a year database.
    /// SystemType names the program asking ("0": the back office); every program sees the same companies.</summary>
    public static class SalMaliData
    {
        /// <summary>The companies user uID has a year in (dbo.UComp); an empty uID or an admin gets all.</summary>
        public static List<CompanyModel> SelectAllCompany(string ConStr, string SystemType, string uID)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, ConStr);
            cmd.CommandText = @"SELECT CompanyID, CompName, CompStaf, CompTel, CompFax, CompAdress FROM dbo.Company c
WHERE @uID = '' OR EXISTS (SELECT 1 FROM dbo.TUA_User u WHERE u.uID = @uID AND (u.isAdmin = 1
   OR EXISTS (SELECT 1 FROM dbo.UComp uc WHERE uc.GuCode = u.GuCode AND uc.GCompanyID = c.GCompanyID)))
ORDER BY CompanyID";
            cmd.Parameters.AddWithValue("@uID", uID);
            return ModuleRows.Read<CompanyModel>(cmd, null);
        }

        /// <summary>The years of company CompanyID that user uID may open (dbo.UComp); an empty uID or an admin gets all.</summary>
        public static List<YearModel> SelectAllYear(string ConStr, string CompanyID, string uID, string SystemType)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, ConStr);
            cmd.CommandText = @"SELECT y.CompanyID, y.yYear, y.DBName, y.FromDate, y.ToDate FROM dbo.Years y INNER JOIN dbo.Company c ON c.CompanyID = y.CompanyID
WHERE y.CompanyID = @CompanyID AND (@uID = '' OR EXISTS (SELECT 1 FROM dbo.TUA_User u WHERE u.uID = @uID AND (u.isAdmin = 1
   OR EXISTS (SELECT 1 FROM dbo.UComp uc WHERE uc.GuCode = u.GuCode AND uc.GCompanyID = c.GCompanyID AND uc.yYear = y.yYear))))
ORDER BY y.yYear";
            cmd.Parameters.AddWithValue("@CompanyID", int.Parse(CompanyID));
            cmd.Parameters.AddWithValue("@uID", uID);
            return ModuleRows.Read<YearModel>(cmd, null);
        }

        /// <summary>The version stamp of year database DBName on the server of ConStr, or null when it has none.</summary>
        public static NegareshDBModel SelectNegareshDB(string ConStr, string DBName)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, new SqlConnectionStringBuilder(ConStr) { InitialCatalog = DBName }.ConnectionString);
            cmd.CommandText = "SELECT TOP 1 BatchId FROM dbo.NegareshDB";
            return ModuleRows.Read<NegareshDBModel>(cmd, null).FirstOrDefault();
        }
    }
}
