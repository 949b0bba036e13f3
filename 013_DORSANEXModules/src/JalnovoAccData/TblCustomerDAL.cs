/*
 * Reads customers of dbo.tblCustomer together with the names behind their lookup ids, and holds
 * helpers for duplicate checks, next-number suggestions and customer-group links. Query has a
 * fixed status filter and ends with "AND ". First appends a caller's condition to it, binds
 * @Status and one value, and returns the first row read or null. Select and SelectByMobile are
 * thin wrappers over First. The other methods each run their own command on the shared connection
 * string.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using JalnovoAccModel;
using DORSANEX.CommonLibrary;

namespace JalnovoAccData
{
    /// <summary>Customers of the accounting module (dbo.tblCustomer). Status "3" stands for any status.</summary>
    public static class TblCustomerDAL
    {
        /// <summary>The customer with the names of its province, city, detail group and lookups.</summary>
        const string Query = @"SELECT c.*, s.GDetailID, p.ProvinceName, ci.CityNameLatin AS CityName, ci.CityNameFarsi, k.KnowModeTitle,
 cp.Name AS CampainName, u.uName AS UserName, e.EshterakTypeName, r.Title AS RouteName, a.Name AS AreaGeoghrafiName,
 cu.uName AS CreatedBy_1, lu.uName AS LastUpdatedBy_1
FROM dbo.tblCustomer c LEFT JOIN dbo.tblSubDetailGroup s ON s.GSubDetailID = c.GSubDetailID
 LEFT JOIN dbo.Province p ON p.GProvinceID = c.GProvinceID LEFT JOIN dbo.Cities ci ON ci.GCitiesID = c.GCityID
 LEFT JOIN dbo.KnowMode k ON k.GKnowModeID = c.GKnowModeID LEFT JOIN dbo.Campain cp ON cp.GCampainID = c.GCampainID
 LEFT JOIN dbo.TUA_User u ON u.uID = c.uID LEFT JOIN dbo.EshterakType e ON e.GEshterakTypeId = c.GEshterakTypeID
 LEFT JOIN dbo.Route r ON r.GRouteID = c.GRouteID LEFT JOIN dbo.AreaGeography a ON a.GAreaGeographyID = c.GAreaGeoghrafiID
 LEFT JOIN dbo.TUA_User cu ON cu.GuCode = c.CreatedBy LEFT JOIN dbo.TUA_User lu ON lu.GuCode = c.LastUpdatedBy
WHERE (@Status = '3' OR c.Status = @Status) AND ";

        /// <summary>
        /// where must be a condition that uses the parameter named in name, because it completes
        /// the "AND " that ends Query.
        /// </summary>
        static TblCustomerModel First(string where, string Status, string name, object value, SqlConnection SqlCon, SqlTransaction sqlTran)
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, JalnovoAccWin.CGolobalValue.sqlconectionString);
            cmd.CommandText = Query + where;
            // A null Status becomes "3", so Query's (@Status = '3' OR ...) matches customers of
            // any status. Status "1", for example, keeps only rows where c.Status = '1'.
            cmd.Parameters.AddWithValue("@Status", Status ?? "3");
            cmd.Parameters.AddWithValue(name, value);
            List<TblCustomerModel> list = ModuleRows.Read<TblCustomerModel>(cmd, sqlTran);
            // Gives null when no row matches, otherwise the first row read.
            return list.Count == 0 ? null : list[0];
        }

        /// <summary>The customer GCustomerID; null when there is none.</summary>
        public static TblCustomerModel Select(Guid GCustomerID, string Status, SqlConnection SqlCon = null, SqlTransaction sqlTran = null)
        {
            return First("c.GCustomerID = @GCustomerID", Status, "@GCustomerID", GCustomerID, SqlCon, sqlTran);
        }

        /// <summary>The first customer with this mobile number; null when there is none.</summary>
        public static TblCustomerModel SelectByMobile(string Mobile, string Status, SqlConnection SqlCon = null, SqlTransaction sqlTran = null)
        {
            // Query has no ORDER BY, so when several customers share the mobile number, which one
            // comes back is not fixed.
            return First("c.Mobile = @Mobile", Status, "@Mobile", Mobile, SqlCon, sqlTran);
        }

        /// <summary>Whether another customer (another sub-detail than GSubDetailID) has this name.</summary>
        public static bool SelectByName(string CustName, Guid GSubDetailID)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, JalnovoAccWin.CGolobalValue.sqlconectionString);
            // Customers with a null GSubDetailID always count as other customers. With Guid.Empty,
            // for a new customer, every customer of that name counts.
            cmd.CommandText = "SELECT COUNT(*) FROM dbo.tblCustomer WHERE CustName = @CustName AND (GSubDetailID IS NULL OR GSubDetailID <> @GSubDetailID)";
            cmd.Parameters.AddWithValue("@CustName", CustName);
            cmd.Parameters.AddWithValue("@GSubDetailID", GSubDetailID);
            bool found = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            ModuleConnection.Close(cmd, null);
            return found;
        }

        /// <summary>A model holding the next free subscription number (EshterakNo) of the customers.</summary>
        public static TblCustomerModel SelectNextCustomer()
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, JalnovoAccWin.CGolobalValue.sqlconectionString);
            // Takes the largest non-empty EshterakNo as a number and adds one; with none stored
            // the result is "1". For stored numbers "7" and "12" it gives "13". A non-numeric
            // EshterakNo makes the CAST fail.
            cmd.CommandText = "SELECT ISNULL(MAX(CAST(EshterakNo AS BIGINT)), 0) + 1 FROM dbo.tblCustomer WHERE EshterakNo <> ''";
            var m = new TblCustomerModel { EshterakNo = Convert.ToString(cmd.ExecuteScalar()) };
            ModuleConnection.Close(cmd, null);
            return m;
        }

        /// <summary>The next free sub-detail code of the group, padded to the width of its largest code; "" when the
        /// group's range is used up.</summary>
        public static string MaxCustomerNo(DetailGroupModel DetailGroup)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, JalnovoAccWin.CGolobalValue.sqlconectionString);
            cmd.CommandText = "SELECT MAX(CAST(SubDetailCode AS BIGINT)) FROM dbo.tblSubDetailGroup WHERE GDetailID = @GDetailID";
            cmd.Parameters.AddWithValue("@GDetailID", DetailGroup.GDetailID);
            object max = cmd.ExecuteScalar();
            ModuleConnection.Close(cmd, null);
            // Both range bounds must be numeric text, or long.Parse throws.
            long min = long.Parse(DetailGroup.MinSubDetailCode), top = long.Parse(DetailGroup.MaxSubDetailCode);
            // With no code in the group the result is the minimum. Otherwise it is the largest
            // code plus one, but never below the minimum. With min 100 and a largest code of 50,
            // for example, the result is 100.
            long next = max == null || max == DBNull.Value ? min : Math.Max(min, Convert.ToInt64(max) + 1);
            // With range "001" to "999" and a largest code of 4, the result is "005". Once the
            // largest code is 999, the next value, 1000, is above the top and "" is returned.
            return next > top ? "" : next.ToString().PadLeft(DetailGroup.MaxSubDetailCode.Length, '0');
        }

        public static void DeleteCustomerGroup(Guid GCustomerID)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, JalnovoAccWin.CGolobalValue.sqlconectionString);
            // Removes every group link of the customer in one statement.
            cmd.CommandText = "DELETE FROM dbo.Customer2Group WHERE GCustomerID = @GCustomerID";
            cmd.Parameters.AddWithValue("@GCustomerID", GCustomerID);
            ModuleConnection.Execute(cmd, null);
        }

        public static void InsertCustomerGroup(Guid GCustomerID, Guid GCustomerGroupID)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, JalnovoAccWin.CGolobalValue.sqlconectionString);
            // Adds one link per call. Nothing here checks whether the link already exists.
            cmd.CommandText = "INSERT INTO dbo.Customer2Group (GCustomerID, GCustomerGroupID) VALUES (@GCustomerID, @GCustomerGroupID)";
            cmd.Parameters.AddWithValue("@GCustomerID", GCustomerID);
            cmd.Parameters.AddWithValue("@GCustomerGroupID", GCustomerGroupID);
            ModuleConnection.Execute(cmd, null);
        }
    }
}
