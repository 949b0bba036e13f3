/*
 * Reads and writes rows of the CRMMoshkelKala table, each made of a GMoshkelKalaID key and a
 * MoshkelKalaTitle. Each public method gets a command from
 * DorsanexConnectionManager.ConfigureCommand, passing on the optional connection, transaction and
 * database name. It then runs one SQL statement with named parameters and returns the command's
 * connection, with the transaction, to DorsanexConnectionManager.CloseConnection in a finally
 * block. Select and SelectAll turn reader rows into CRMMoshkelKalaModel objects through the
 * private ConvertDataRowToObject.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DORSANEX.CRMModel;

namespace Dorsanex.Data
{
    public sealed class CRMMoshkelKalaDAL
    {
        /// <summary>
        /// The private constructor blocks instances, so the class is used only through its static
        /// methods.
        /// </summary>
        private CRMMoshkelKalaDAL() { }

        /// <summary>
        /// Maps the reader's current row, so the caller must already have called Read and got true.
        /// A NULL GMoshkelKalaID would reach the Guid constructor as an empty string and throw a
        /// FormatException.
        /// </summary>
        private static CRMMoshkelKalaModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CRMMoshkelKalaModel CRMMoshkelKalaModel = new CRMMoshkelKalaModel();

            CRMMoshkelKalaModel.GMoshkelKalaID = new Guid(iDataReader["GMoshkelKalaID"].ToString());
            CRMMoshkelKalaModel.MoshkelKalaTitle = iDataReader["MoshkelKalaTitle"].ToString();

            return CRMMoshkelKalaModel;
        }

        public static Guid Insert(string moshkelKalaTitle, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // NEWID() creates the key on the server inside the same batch, and the closing SELECT
            // returns it, so the caller gets the new id from this one command.
            command.CommandText = "Declare @gid uniqueidentifier = newid() INSERT INTO [dbo].[CRMMoshkelKala] ([GMoshkelKalaID] ,[MoshkelKalaTitle])"
                                  + "  Values (@gid , @MoshkelKalaTitle)" +
                                  "  Select @gid as id ";


            command.Parameters.AddWithValue("@MoshkelKalaTitle", moshkelKalaTitle);

            Guid Gid;
            try
            {
                // ExecuteScalar yields the first column of the first row, here the @gid value,
                // which is parsed back into a Guid.
                Gid = new Guid(command.ExecuteScalar().ToString());
            }
            finally
            {
                // Sits in finally so the connection is handed back even when the insert throws.
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }

            return Gid;
        }

        public static CRMMoshkelKalaModel Select(Guid gid, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            // On a miss this new, unfilled model is what gets returned, not null.
            CRMMoshkelKalaModel CRMMoshkelKalaModel = new CRMMoshkelKalaModel();
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "Select * From CRMMoshkelKala Where GMoshkelKalaID = @GMoshkelKalaID";
            command.Parameters.AddWithValue("@GMoshkelKalaID", gid);

            IDataReader iDataReader = null;
            try
            {
                iDataReader = command.ExecuteReader();
                if (iDataReader.Read())
                    CRMMoshkelKalaModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                // The reader is closed before the connection is handed back, because an open data
                // reader keeps its connection busy.
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }

            return CRMMoshkelKalaModel;
        }

        public static List<CRMMoshkelKalaModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "Select * From CRMMoshkelKala";

            List<CRMMoshkelKalaModel> ListCRMMoshkelKala = new List<CRMMoshkelKalaModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = command.ExecuteReader();
                // Each row becomes one model; an empty table gives an empty list, never null.
                while (iDataReader.Read())
                    ListCRMMoshkelKala.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }

            return ListCRMMoshkelKala;
        }

        public static void Update(Guid gid, string moshkelKalaTitle, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null,string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            command.CommandText = "Update [CRMMoshkelKala] Set [MoshkelKalaTitle] = @MoshkelKalaTitle"
                                  + " Where  GMoshkelKalaID = @GMoshkelKalaID";

            // SqlClient binds these parameters by name, so the order of the two calls does not
            // matter.
            command.Parameters.AddWithValue("@GMoshkelKalaID", gid);
            command.Parameters.AddWithValue("@MoshkelKalaTitle", moshkelKalaTitle);

            try
            {
                // The affected-row count is dropped, so a gid with no row updates nothing and
                // raises no error.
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

            command.CommandText = "Delete From CRMMoshkelKala Where GMoshkelKalaID = @GMoshkelKalaID ";

            command.Parameters.AddWithValue("@GMoshkelKalaID", gid);
            try
            {
                // A gid with no matching row deletes nothing, and no error is raised because the
                // row count is ignored.
                command.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
        }
    }
}
