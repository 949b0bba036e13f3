/*
 * Keeps the competitors recorded at each customer in dbo.CustomertCompetitor. It lists a
 * customer's competitors sorted by CompanyName, and inserts a competitor under a fresh GCCID. An
 * update replaces the row by deleting it and inserting it again under the same key. Competitors
 * can be deleted one at a time or all of a customer's together.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale.Data
{
    /// <summary>Competitors at the customers (dbo.CustomertCompetitor).</summary>
    public static class CustomertCompetitorDAL
    {
        /// <summary>
        /// The columns that both Insert and Update write; other CustomertCompetitorModel fields are
        /// not stored.
        /// </summary>
        static readonly string[] Columns = { "GCCID", "GCustomerID", "CompanyName", "CompTel", "CompStaf", "CompPartsType", "CompBuyPrice", "CompDesc" };

        public static List<CustomertCompetitorModel> SelectAllByCustomer(Guid GCustomerID)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, Config.ConStr);
            cmd.CommandText = "SELECT * FROM dbo.CustomertCompetitor WHERE GCustomerID = @GCustomerID ORDER BY CompanyName";
            cmd.Parameters.AddWithValue("@GCustomerID", GCustomerID);
            return ModuleRows.Read<CustomertCompetitorModel>(cmd, null);
        }

        public static void Insert(CustomertCompetitorModel Competitor)
        {
            // Every insert makes a new key, overwriting one set by the caller, who then reads it
            // from the model.
            Competitor.GCCID = Guid.NewGuid();
            SqlCommand cmd = ModuleConnection.Command(null, null, Config.ConStr);
            ModuleRows.Insert(cmd, "dbo.CustomertCompetitor", Competitor, Columns);
            ModuleConnection.Close(cmd, null);
        }

        /// <summary>Stores the competitor in place of its earlier row.</summary>
        public static void Update(CustomertCompetitorModel Competitor)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, Config.ConStr);
            cmd.CommandText = "DELETE FROM dbo.CustomertCompetitor WHERE GCCID = @ID";
            cmd.Parameters.AddWithValue("@ID", Competitor.GCCID);
            // The delete runs directly on the command so the same command can then carry the
            // insert.
            cmd.ExecuteNonQuery();
            // Drops @ID before the insert adds its own parameters.
            cmd.Parameters.Clear();
            ModuleRows.Insert(cmd, "dbo.CustomertCompetitor", Competitor, Columns);
            ModuleConnection.Close(cmd, null);
        }

        public static void Delete(Guid GCCID) { Run("GCCID", GCCID); }

        /// <summary>
        /// Deletes all competitors of the customer.
        /// </summary>
        public static void DeleteByGCustomerID(Guid GCustomerID) { Run("GCustomerID", GCustomerID); }

        /// <summary>
        /// Column is concatenated into the SQL and is only ever one of the two fixed names above;
        /// the key is a parameter.
        /// </summary>
        static void Run(string column, Guid id)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, Config.ConStr);
            cmd.CommandText = "DELETE FROM dbo.CustomertCompetitor WHERE " + column + " = @ID";
            cmd.Parameters.AddWithValue("@ID", id);
            ModuleConnection.Execute(cmd, null);
        }
    }
}
