/*
 * Stores and reads free-text notes, each linked to a parent record by GCrmForsatForoshID, through
 * stored procedures. Each method configures a command with
 * DorsanexConnectionManager.ConfigureCommand, runs one procedure, and hands the command's
 * connection and the caller's transaction to CloseConnection in a finally block. Rows are mapped
 * by ConvertDataRowToObject. Insert returns the note's GUID, which Select, Update and Delete take
 * as their key, while the ByCrmForsatForoshID methods list or remove all notes of one parent.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;
using System.Data;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    public sealed class CrmNoteToForsatForoshDAL
    {
        /// <summary>
        /// Maps the four note columns. The integer ID and both GUIDs must be non-NULL, since a NULL
        /// reaches Int32.Parse or the Guid constructor as an empty string and throws
        /// FormatException; a NULL Note becomes "".
        /// </summary>
        private static CrmNoteToForsatForoshModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CrmNoteToForsatForoshModel crmNoteToForsatForoshModel = new CrmNoteToForsatForoshModel();

            crmNoteToForsatForoshModel.CrmNoteToForsatForoshID = Int32.Parse(iDataReader["CrmNoteToForsatForoshID"].ToString());
            crmNoteToForsatForoshModel.GCrmNoteToForsatForoshID = new Guid(iDataReader["GCrmNoteToForsatForoshID"].ToString());
            crmNoteToForsatForoshModel.GCrmForsatForoshID = new Guid(iDataReader["GCrmForsatForoshID"].ToString());
            crmNoteToForsatForoshModel.Note = iDataReader["Note"].ToString();

            return crmNoteToForsatForoshModel;
        }

        public static Guid Insert(
            Guid GcrmForsatForoshID,
                String note,
                SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_CrmNoteToForsatForoshInsert";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.AddWithValue("@GCrmForsatForoshID", GcrmForsatForoshID);
            sqlCommand.Parameters.AddWithValue("@Note", note);

            Guid Id;
            try
            {
                // The procedure must select the new GUID as the first column of its first row; a
                // null scalar throws on ToString before the Guid is built.
                Id = new Guid(sqlCommand.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
            return Id;
        }

        /// <summary>
        /// Returns null when no note has the given GUID; only the first row is mapped.
        /// </summary>
        public static CrmNoteToForsatForoshModel Select(
            Guid GcrmNoteToForsatForoshID,
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_CrmNoteToForsatForoshSelect";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.AddWithValue("@GCrmNoteToForsatForoshID", GcrmNoteToForsatForoshID);

            CrmNoteToForsatForoshModel crmNoteToForsatForoshModel = null;
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCommand.ExecuteReader();
                if (iDataReader.Read())
                    crmNoteToForsatForoshModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                // Closing the reader before CloseConnection frees a shared connection; without
                // multiple active result sets a connection allows only one open reader.
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
            return crmNoteToForsatForoshModel;
        }
        /// <summary>
        /// Lists the notes of one parent in the order the procedure returns them; a parent with no
        /// notes gives an empty list.
        /// </summary>
        public static List<CrmNoteToForsatForoshModel> SelectAllByCrmForsatForoshID(
                Guid GcrmForsatForoshID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_CrmNoteToForsatForoshSelectAllByCrmForsatForoshID";
            sqlCommand.CommandType = CommandType.StoredProcedure;

            List<CrmNoteToForsatForoshModel> crmNoteToForsatForoshModelContainer = new List<CrmNoteToForsatForoshModel>();
            // Parameters are read only when the command executes, so adding this one after the
            // list is created but before ExecuteReader is enough.
            sqlCommand.Parameters.AddWithValue("@GCrmForsatForoshID", GcrmForsatForoshID);

            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCommand.ExecuteReader();
                while (iDataReader.Read())
                    crmNoteToForsatForoshModelContainer.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
            return crmNoteToForsatForoshModelContainer;
        }
        /// <summary>
        /// Returns the notes of every parent; an empty table gives an empty list rather than null.
        /// </summary>
        public static List<CrmNoteToForsatForoshModel> SelectAll(
            SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_CrmNoteToForsatForoshSelectAll";
            sqlCommand.CommandType = CommandType.StoredProcedure;

            List<CrmNoteToForsatForoshModel> crmNoteToForsatForoshModelContainer = new List<CrmNoteToForsatForoshModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCommand.ExecuteReader();
                while (iDataReader.Read())
                    crmNoteToForsatForoshModelContainer.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
            return crmNoteToForsatForoshModelContainer;
        }
        /// <summary>
        /// Replaces both the text and the parent link of one note, so passing a different
        /// GcrmForsatForoshID moves it to another parent. The affected-row count is discarded, so
        /// an unknown note GUID goes unreported.
        /// </summary>
        public static void Update(Guid GcrmNoteToForsatForoshID,
                                  Guid GcrmForsatForoshID,
                                  String note,
                SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_CrmNoteToForsatForoshUpdate";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.AddWithValue("@GCrmNoteToForsatForoshID", GcrmNoteToForsatForoshID);
            sqlCommand.Parameters.AddWithValue("@GCrmForsatForoshID", GcrmForsatForoshID);
            sqlCommand.Parameters.AddWithValue("@Note", note);

            try
            {
                sqlCommand.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
        }
        /// <summary>
        /// Removes one note by its own GUID; a GUID that matches nothing raises nothing here.
        /// </summary>
        public static void Delete(Guid GcrmNoteToForsatForoshID,
                SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_CrmNoteToForsatForoshDelete";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.AddWithValue("@GCrmNoteToForsatForoshID", GcrmNoteToForsatForoshID);

            try
            {
                sqlCommand.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
        }
        /// <summary>
        /// Removes every note under one parent in a single procedure call. Sharing SqlCon and
        /// sqlTran with the call that removes the parent keeps both deletions in one transaction.
        /// </summary>
        public static void DeleteByCrmForsatForoshID(Guid GcrmForsatForoshID,
                SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_CrmNoteToForsatForoshDeleteByCrmForsatForoshID";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.AddWithValue("@GCrmForsatForoshID", GcrmForsatForoshID);

            try
            {
                sqlCommand.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
        }
    }
}
