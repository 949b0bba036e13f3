/*
 * Maps area-geography rows to AreaGeographyModel objects and back. Stored procedures handle
 * insert, single and full select, update and delete, and one inline query looks for another row
 * that already holds a given code. Every public method takes an optional connection, transaction
 * and database name and asks DorsanexConnectionManager.ConfigureCommand for a command built from
 * them. It then runs the command and passes the command's connection and the transaction to
 * DorsanexConnectionManager.CloseConnection in a finally block, so that call is made whether the
 * query succeeds or throws. Readers are closed before that call, and all reads share
 * ConvertDataRowToObject.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    public sealed class AreaGeographyDAL
    {
        /// <summary>
        /// Reads the current reader row by column name, so any query feeding it must return
        /// AreaGeographyID, GAreaGeographyID, GAreaGeographyParentID, Code and Name. The key
        /// columns are parsed from their text form: a DBNull in AreaGeographyID or GAreaGeographyID
        /// turns into an empty string and makes int.Parse or the Guid constructor throw
        /// FormatException.
        /// </summary>
        private static AreaGeographyModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            AreaGeographyModel obj = new AreaGeographyModel();

            obj.AreaGeographyID = int.Parse(iDataReader["AreaGeographyID"].ToString());
            obj.GAreaGeographyID = new Guid(iDataReader["GAreaGeographyID"].ToString());
            // Only the parent id is allowed to be DBNull; for a row without a parent,
            // GAreaGeographyParentID keeps whatever default the model gives it.
            if (!iDataReader["GAreaGeographyParentID"].Equals(DBNull.Value))
                obj.GAreaGeographyParentID = new Guid(iDataReader["GAreaGeographyParentID"].ToString());
            // Code and Name go through ToString, so a DBNull value becomes an empty string rather
            // than null.
            obj.Code = iDataReader["Code"].ToString();
            obj.Name = iDataReader["Name"].ToString();

            return obj;
        }

        /// <summary>
        /// Returns the Guid that usp_AreaGeographyInsert selects as the first column of its first
        /// row, so the new key comes from the procedure, not from this code. If the procedure
        /// returns no row, ExecuteScalar yields null and the ToString call throws before result is
        /// assigned.
        /// </summary>
        public static Guid Insert(Guid GAreaGeographyParentID, string code, string name, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "usp_AreaGeographyInsert";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GAreaGeographyParentID", GAreaGeographyParentID);
            sqlCmd.Parameters.AddWithValue("@Code", code);
            sqlCmd.Parameters.AddWithValue("@Name", name);
            Guid result;
            try
            {
                result = new Guid(sqlCmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            return result;
        }

        /// <summary>
        /// Returns null when no row matches. On a match the row is converted, then the reader and
        /// connection are closed before it is returned.
        /// </summary>
        public static AreaGeographyModel Select(Guid GAreaGeographyID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "usp_AreaGeographySelect";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GAreaGeographyID", GAreaGeographyID);
            AreaGeographyModel obj = null;
            IDataReader dr = null;
            try
            {
                // The reader must be closed before CloseConnection runs, which is why it is held
                // outside the try and checked for null in the finally block in case ExecuteReader
                // itself threw.
                dr = sqlCmd.ExecuteReader();
                if (dr.Read())
                    obj = ConvertDataRowToObject(dr);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return obj;
        }

        /// <summary>
        /// Returns an empty list, never null, when the procedure yields no rows; rows are converted
        /// in the order the reader returns them.
        /// </summary>
        public static List<AreaGeographyModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "usp_AreaGeographySelectAll";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            List<AreaGeographyModel> liobjResult = new List<AreaGeographyModel>();
            IDataReader dr = null;
            try
            {
                dr = sqlCmd.ExecuteReader();
                while (dr.Read())
                    liobjResult.Add(ConvertDataRowToObject(dr));
            }
            finally
            {
                if (dr != null)
                    dr.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return liobjResult;
        }

        /// <summary>
        /// The parent id is sent as a non-nullable Guid, unlike the read side, which accepts a
        /// DBNull parent.
        /// </summary>
        public static void Update(Guid GAreaGeographyID, Guid GAreaGeographyParentID, string code, string name, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "usp_AreaGeographyUpdate";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GAreaGeographyID", GAreaGeographyID);
            sqlCmd.Parameters.AddWithValue("@GAreaGeographyParentID", GAreaGeographyParentID);
            sqlCmd.Parameters.AddWithValue("@Code", code);
            sqlCmd.Parameters.AddWithValue("@Name", name);
            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }

        public static void Delete(Guid GAreaGeographyID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "usp_AreaGeographyDelete";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GAreaGeographyID", GAreaGeographyID);
            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Looks for a row with the given code whose Guid key differs from GAreaGeographyID. For a
        /// row being edited, passing its own key leaves that row out, so only another row holding
        /// the same code is found. With no match the method returns the freshly constructed
        /// AreaGeographyModel, not null, so callers must tell the cases apart by its fields. With
        /// several matches only the first row read is returned.
        /// </summary>
        public static AreaGeographyModel Tekrarinabudanekod(string Code, Guid GAreaGeographyID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            // This is inline SQL rather than a stored procedure, and SELECT * must still supply
            // every column that ConvertDataRowToObject reads.
            sqlCmd.CommandText = "SELECT * FROM AreaGeography where Code = @Code AND GAreaGeographyID != @GAreaGeographyID";
            sqlCmd.Parameters.AddWithValue("@Code", Code);
            sqlCmd.Parameters.AddWithValue("@GAreaGeographyID", GAreaGeographyID);

            AreaGeographyModel obj = new AreaGeographyModel();
            IDataReader dr = null;
            try
            {
                dr = sqlCmd.ExecuteReader();
                if (dr.Read())
                {
                    obj = ConvertDataRowToObject(dr);
                }
            }
            finally
            {
                if (dr != null)
                    dr.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            return obj;
        }
    }
}
