/*
 * Runs create-type CRUD against SQL Server through stored procedures and maps result rows into
 * CreateTypeModel objects. Every public method follows the same sequence: it gets a command from
 * DorsanexConnectionManager.ConfigureCommand, sets the procedure name and parameters, executes it,
 * then passes the command's connection and the caller's transaction to CloseConnection. Callers
 * may pass their own connection and transaction so several calls share one unit of work. The two
 * read methods share ConvertDataRowToObject for column mapping.
 */
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Static-only data access for create types; each call runs one stored procedure through a
    /// command from DorsanexConnectionManager and hands the connection back to it afterwards.
    /// </summary>
    public sealed class CreateTypeDAL
    {
        /// <summary>
        /// A private constructor stops instantiation, since every member is static.
        /// </summary>
        private CreateTypeDAL() { }

        /// <summary>
        /// Reads the current reader row by converting each column through text. For example, a
        /// stored 7 becomes "7" and then byte 7. A DBNull code gives an empty string, which makes
        /// Byte.Parse throw, and a value above 255 throws OverflowException.
        /// </summary>
        private static CreateTypeModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CreateTypeModel createTypeModel = new CreateTypeModel();
            createTypeModel.CreateTypeCode = Byte.Parse(iDataReader["CreateTypeCode"].ToString());
            createTypeModel.CreateTypeTitle = iDataReader["CreateTypeTitle"].ToString();

            return createTypeModel;
        }

        public static Guid Insert(string createTypeTitle, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The optional connection, transaction and database name go unchanged to the
            // connection manager. The same three arguments are forwarded in each method below.
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CreateTypeInsert";
            sqlCmd.CommandType = CommandType.StoredProcedure;

            sqlCmd.Parameters.AddWithValue("@CreateTypeTitle", createTypeTitle);
            Guid id;

            // The insert procedure must return a Guid-formatted first column; a null result or
            // other text throws.
            try
            {
                // ExecuteScalar reads only the first column of the first row. Any further rows or
                // columns are ignored.
                id = new Guid(sqlCmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return id;
        }

        /// <summary>
        /// Returns null when the procedure yields no row. If it yields several rows, only the first
        /// is mapped.
        /// </summary>
        public static CreateTypeModel Select(Byte createTypeCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            CreateTypeModel createTypeModel = null;
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CreateTypeSelect";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@CreateTypeCode", createTypeCode);
            // The reader is released before CloseConnection is called, so the connection can be
            // reused for another command.
            using (IDataReader iDataReader = sqlCmd.ExecuteReader())
            {
                if (iDataReader.Read())
                    createTypeModel = ConvertDataRowToObject(iDataReader);
            }

            DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            return createTypeModel;
        }

        /// <summary>
        /// Returns an empty list, not null, when no rows come back. Rows keep the order the
        /// procedure returns them in.
        /// </summary>
        public static List<CreateTypeModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CreateTypeSelectAll";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            List<CreateTypeModel> createTypeModelCollection = new List<CreateTypeModel>();
            using (IDataReader iDataReader = sqlCmd.ExecuteReader())
            {
                while (iDataReader.Read())
                    createTypeModelCollection.Add(ConvertDataRowToObject(iDataReader));
            }

            DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            return createTypeModelCollection;
        }

        /// <summary>
        /// The affected-row count from ExecuteNonQuery is not read. An update for a code that
        /// matches no row therefore finishes here without error.
        /// </summary>
        public static void Update(Byte createTypeCode, string createTypeTitle, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CreateTypeUpdate";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@CreateTypeCode", createTypeCode);
            sqlCmd.Parameters.AddWithValue("@CreateTypeTitle", createTypeTitle);
            sqlCmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
        }

        public static void Delete(Byte createTypeCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_CreateTypeDelete";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@CreateTypeCode", createTypeCode);
            // As in Update, the row count is discarded, so deleting a nonexistent code raises
            // nothing here.
            sqlCmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
        }
    }
}
