/*
 * Keeps CRMMoshkelZaheriModel objects and rows of the CRMMoshkelZaheri table in step, each row
 * being a GMoshkelZaheriID key and a MoshkelZaheriTitle. Insert lets the database create the key
 * and returns it. Select and SelectAll read through a data reader and convert each current row
 * with ConvertDataRowToObject, while Update and Delete match a single key. The optional
 * connection, transaction and database name go unchanged to ConfigureCommand, and the transaction
 * goes with the connection to CloseConnection. Any rules for sharing them across calls therefore
 * live in DorsanexConnectionManager.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DORSANEX.CRMModel;

namespace Dorsanex.Data
{
    /// <summary>
    /// Static-only data-access class for the CRMMoshkelZaheri lookup table. Every method opens or
    /// reuses a command through DorsanexConnectionManager and hands the connection back to it when
    /// done.
    /// </summary>
    public sealed class CRMMoshkelZaheriDAL
    {
        /// <summary>
        /// No instances can be made; callers use only the static members.
        /// </summary>
        private CRMMoshkelZaheriDAL() { }

        /// <summary>
        /// Works on whatever row the reader is positioned at, so Read must have returned true
        /// first. Both columns are fetched by name and must exist in the result set, or the indexer
        /// throws.
        /// </summary>
        private static CRMMoshkelZaheriModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CRMMoshkelZaheriModel CRMMoshkelZaheriModel = new CRMMoshkelZaheriModel();

            // A NULL key would become an empty string here and make the Guid constructor throw a
            // FormatException.
            CRMMoshkelZaheriModel.GMoshkelZaheriID = new Guid(iDataReader["GMoshkelZaheriID"].ToString());
            CRMMoshkelZaheriModel.MoshkelZaheriTitle = iDataReader["MoshkelZaheriTitle"].ToString();

            return CRMMoshkelZaheriModel;
        }

        public static Guid Insert(string MoshkelZaheriTitle, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // The batch declares @gid, fills it with NEWID(), inserts it and selects it back, so
            // the key is known only after ExecuteScalar runs.
            command.CommandText = "Declare @gid uniqueidentifier = newid() INSERT INTO [dbo].[CRMMoshkelZaheri] ([GMoshkelZaheriID] ,[MoshkelZaheriTitle])"
                                  + "  Values (@gid , @MoshkelZaheriTitle)" +
                                  "  Select @gid as id " ;


            // The title is the only client-supplied value; the key never comes from the caller.
            command.Parameters.AddWithValue("@MoshkelZaheriTitle", MoshkelZaheriTitle);

            Guid Gid;
            try
            {
                // The selected @gid comes back as the scalar, and its text form is parsed into the
                // returned Guid.
                Gid = new Guid(command.ExecuteScalar().ToString());
            }
            finally
            {
                // In finally, so the connection is handed back whether the insert succeeds or
                // throws.
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }

            return Gid;
        }

        public static CRMMoshkelZaheriModel Select(Guid gid, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            // This empty model is returned unchanged when no row has the given gid, so the result
            // is never null.
            CRMMoshkelZaheriModel CRMMoshkelZaheriModel = new CRMMoshkelZaheriModel();
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "Select * From CRMMoshkelZaheri Where GMoshkelZaheriID = @GMoshkelZaheriID";
            command.Parameters.AddWithValue("@GMoshkelZaheriID", gid);

            IDataReader iDataReader = null;
            try
            {
                iDataReader = command.ExecuteReader();
                // Only the first row is read; the key filter leaves at most one row when
                // GMoshkelZaheriID is unique.
                if (iDataReader.Read())
                    CRMMoshkelZaheriModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                // The reader is closed first because an open reader holds its connection; the null
                // check covers an ExecuteReader that threw before assigning it.
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }

            return CRMMoshkelZaheriModel;
        }

        public static List<CRMMoshkelZaheriModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "Select * From CRMMoshkelZaheri";

            List<CRMMoshkelZaheriModel> ListCRMMoshkelZaheri = new List<CRMMoshkelZaheriModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = command.ExecuteReader();
                // Each table row is added in the order the server returns it, with no sorting, and
                // no rows gives an empty list.
                while (iDataReader.Read())
                    ListCRMMoshkelZaheri.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }

            return ListCRMMoshkelZaheri;
        }

        public static void Update(Guid gid, string MoshkelZaheriTitle, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            command.CommandText = "Update [CRMMoshkelZaheri] Set [MoshkelZaheriTitle] = @MoshkelZaheriTitle"
                                  + " Where  GMoshkelZaheriID = @GMoshkelZaheriID";

            command.Parameters.AddWithValue("@GMoshkelZaheriID", gid);
            // Parameters bind by name, so adding @MoshkelZaheriTitle after @GMoshkelZaheriID is
            // harmless.
            command.Parameters.AddWithValue("@MoshkelZaheriTitle", MoshkelZaheriTitle);
            
            try
            {
                // The row count is discarded, so an unknown gid silently changes nothing.
                command.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
        }

        public static void Delete(Guid gid, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            command.CommandText = "Delete From CRMMoshkelZaheri Where GMoshkelZaheriID = @GMoshkelZaheriID ";

            command.Parameters.AddWithValue("@GMoshkelZaheriID", gid);
            try
            {
                // Deleting a gid that is not in the table removes nothing and reports nothing.
                command.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
        }
    }
}
