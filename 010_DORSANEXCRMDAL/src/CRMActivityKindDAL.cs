/*
 * Maps activity-kind rows to CRMActivityKindModel objects through five stored procedures: insert,
 * select one, select all, update and delete. Each public method gets its command from
 * DorsanexConnectionManager.ConfigureCommand, using the caller's optional connection, transaction
 * and database name. It then sets a procedure name and parameters and runs the command. In a
 * finally block it passes cmd.Connection and the same transaction to CloseConnection. Both reading
 * methods send every row through ConvertDataRowToObject, so all row-to-model rules sit in one
 * place.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;


namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Data access for activity kinds through stored procedures; every method takes an optional
    /// connection, transaction and database name that are passed on to DorsanexConnectionManager.
    /// </summary>
    public sealed class CRMActivityKindDAL
    {

        // Convert DataRow To Object
        static CRMActivityKindModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            // Reads the row the reader is already on, so callers must call Read and get true
            // first. Columns are looked up by name, so the procedure's result set must carry all
            // three; a missing one throws IndexOutOfRangeException.
            CRMActivityKindModel iCRMActivityKind = new CRMActivityKindModel();

            // The value goes through ToString, so a NULL ID arrives as an empty string (DBNull
            // prints as empty) and int.Parse throws FormatException.
            iCRMActivityKind.CRMActivityKindID = int.Parse(iDataReader["CRMActivityKindID"].ToString());
            // A SQL bit comes back as a bool whose text is "True" or "False", which bool.Parse
            // accepts; a NULL gives an empty string and throws.
            iCRMActivityKind.IsSystem = bool.Parse(iDataReader["IsSystem"].ToString());
            // A NULL name becomes an empty string here, not null.
            iCRMActivityKind.CRMActivityKindName = iDataReader["CRMActivityKindName"].ToString();

            return iCRMActivityKind;
        }

        //Insert
        public static int Insert(string cRMActivityKindName, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_CRMActivityKindInsert";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@CRMActivityKindName", cRMActivityKindName);

            // The procedure must return the new ID as its first scalar; if it returns nothing,
            // ToString on null throws, and the connection is still closed.
            int id;
            try
            {
                // Only the first column of the first row is read, and its text must be an integer:
                // a returned 12 prints as "12" and parses back to 12.
                id = int.Parse(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return id;
        }

        //Select
        public static CRMActivityKindModel Select(int cRMActivityKindID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_CRMActivityKindSelect";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@CRMActivityKindID", cRMActivityKindID);

            IDataReader iDataReader = null;
            CRMActivityKindModel iCRMActivityKind = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                // Only the first row is mapped and any further rows are ignored. When nothing
                // matches, the method returns null instead of throwing.
                if (iDataReader.Read()) iCRMActivityKind = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                // Both the hit and the not-found path close the reader and the connection
                // before returning.
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return iCRMActivityKind;
        }

        //SelectAll
        public static List<CRMActivityKindModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_CRMActivityKindSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;

            // The list is created before the query runs, so the method returns an empty list, not
            // null, when the procedure yields no rows.
            List<CRMActivityKindModel> iCRMActivityKind = new List<CRMActivityKindModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = cmd.ExecuteReader();

                while (iDataReader.Read()) iCRMActivityKind.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return iCRMActivityKind;
        }


        //Update
        public static void Update(int cRMActivityKindID, string cRMActivityKindName, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_CRMActivityKindUpdate";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@CRMActivityKindID", cRMActivityKindID);
            cmd.Parameters.AddWithValue("@CRMActivityKindName", cRMActivityKindName);

            try
            {
                // The affected-row count is discarded, so an ID that matches nothing passes with
                // no signal to the caller.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        //Delete
        public static void Delete(int cRMActivityKindID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_CRMActivityKindDelete";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@CRMActivityKindID", cRMActivityKindID);

            try
            {
                // As in Update, the row count is dropped, so deleting an ID that does not exist
                // raises nothing here.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

    }
}
