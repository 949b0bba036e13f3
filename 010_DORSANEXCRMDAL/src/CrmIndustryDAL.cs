/*
 * Stores and reads industry entries, each with an integer ID, a Guid key and a title, through the
 * usp_CrmIndustry* stored procedures. Each public method gets a command from
 * DorsanexConnectionManager.ConfigureCommand, using the caller's optional connection, transaction
 * and database name. It runs one procedure, then calls CloseConnection in a finally block. Select,
 * Update and Delete identify the entry by its Guid, not its integer ID, and both reading methods
 * build models only through ConvertDataRowToObject.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;


namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// All members are static and no state is kept between calls.
    /// </summary>
    public sealed class CrmIndustryDAL
    {

        // Convert DataRow To Object
        static CrmIndustryModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            // Needs the reader already on a row that holds CrmIndustryID, GCrmIndustryID and
            // CrmIndustryTitle; a missing column throws IndexOutOfRangeException.
            CrmIndustryModel iCrmIndustry = new CrmIndustryModel();

            // A NULL in either key column becomes an empty string, which int.Parse and new Guid
            // reject with FormatException; a NULL title simply becomes empty.
            iCrmIndustry.CrmIndustryID = int.Parse(iDataReader["CrmIndustryID"].ToString());
            iCrmIndustry.GCrmIndustryID = new Guid(iDataReader["GCrmIndustryID"].ToString());
            iCrmIndustry.CrmIndustryTitle = iDataReader["CrmIndustryTitle"].ToString();

            return iCrmIndustry;
        }

        //Insert
        public static Guid Insert(string crmIndustryTitle, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_CrmIndustryInsert";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@CrmIndustryTitle", crmIndustryTitle);

            // The procedure must return the new Guid as its first value; a null result throws,
            // and the connection is still closed.
            Guid id;
            try
            {
                // A uniqueidentifier result prints in the standard 36-character form, which new
                // Guid parses back to the same value.
                id = new Guid(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return id;
        }

        //Select
        public static CrmIndustryModel Select(Guid GcrmIndustryID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_CrmIndustrySelect";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@GCrmIndustryID", GcrmIndustryID);

            IDataReader iDataReader = null;
            CrmIndustryModel crmIndustryModel = null;
            try
            {
                iDataReader = cmd.ExecuteReader();

                // Only the first row is used, and when nothing matches the method returns null.
                if (iDataReader.Read()) crmIndustryModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return crmIndustryModel;
        }

        //SelectAll
        public static List<CrmIndustryModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_CrmIndustrySelectAll";
            cmd.CommandType = CommandType.StoredProcedure;

            // Returned even when empty, so callers get an empty list, not null.
            List<CrmIndustryModel> iCrmIndustry = new List<CrmIndustryModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = cmd.ExecuteReader();

                while (iDataReader.Read()) iCrmIndustry.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return iCrmIndustry;
        }


        //Update
        public static void Update(Guid GcrmIndustryID, string crmIndustryTitle, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_CrmIndustryUpdate";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@GCrmIndustryID", GcrmIndustryID);
            cmd.Parameters.AddWithValue("@CrmIndustryTitle", crmIndustryTitle);

            try
            {
                // The row count is discarded, so updating an unknown Guid passes silently.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        //Delete
        public static void Delete(Guid GcrmIndustryID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_CrmIndustryDelete";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@GCrmIndustryID", GcrmIndustryID);

            try
            {
                // As in Update, deleting a Guid that matches nothing raises no error here.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

    }
}
