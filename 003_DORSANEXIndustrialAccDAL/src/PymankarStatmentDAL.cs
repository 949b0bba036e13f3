/*
 * Saves, loads, updates and deletes PymankarStatement rows, which hold a statement number, a
 * title, from and to dates, created and last-updated dates, and creator and last-updater ids.
 * Insert and both select methods use inline SQL, while Update and Delete call the stored
 * procedures usp_PymankarStatementUpdate and usp_PymankarStatementDelete. Each method gets its
 * command from DorsanexConnectionManager.ConfigureCommand and ends by passing the command's
 * connection and the caller's transaction to DorsanexConnectionManager.CloseConnection. In Insert,
 * Update and Delete that call sits in a finally block. Empty creator and updater ids are written
 * as NULL, and no method catches errors.
 */
using System;
using System.Collections.Generic;
using DORSANEX.IndustrialAccModel;
using System.Data;
using System.Data.SqlClient;

namespace DORSANEX.IndustrialAccDAL
{
    public class PymankarStatmentDAL
    {
        #region private
        /// <summary>
        /// The private constructor stops instances from being created, so the class is used only
        /// through its static methods.
        /// </summary>
        private PymankarStatmentDAL() { }

        /// <summary>
        /// Maps one row from either select query. Only the three Guid columns are checked for
        /// DBNull: a NULL id skips the assignment and leaves the model's property at its default.
        /// NULL text and date columns become empty strings through DBNull's ToString.
        /// </summary>
        private static PymankarStatementModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            PymankarStatementModel pymankarStatement = new PymankarStatementModel();

            if (iDataReader["GPymankarStatementID"] != DBNull.Value)
                pymankarStatement.GPymankarStatementID = new Guid(iDataReader["GPymankarStatementID"].ToString());
            pymankarStatement.FromDate = iDataReader["FromDate"].ToString();
            pymankarStatement.PSTitel = iDataReader["PSTitle"].ToString();
            pymankarStatement.ToDate = iDataReader["ToDate"].ToString();
            pymankarStatement.CreatedDate = iDataReader["CreatedDate"].ToString();
            pymankarStatement.PymankarStatmentNo = iDataReader["PymankarStatmentNo"].ToString();
            pymankarStatement.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();

            // The same DBNull check lets a statement with no recorded creator or updater load
            // without the Guid constructor failing.
            if (iDataReader["GCreatedBy"] != DBNull.Value)
                pymankarStatement.GCreatedBy = new Guid(iDataReader["GCreatedBy"].ToString());
            if (iDataReader["LastUpdatedBy"] != DBNull.Value)
                pymankarStatement.LastUpdatedBy = new Guid(iDataReader["LastUpdatedBy"].ToString());

            return pymankarStatement;
        }
        #endregion

        #region Datebase
        /// <summary>
        /// Inserts one statement and returns the key that NEWID() produced on the server, read back
        /// from the final SELECT. GCreatedBy and LastUpdatedBy values equal to Guid.Empty are sent
        /// as DBNull; for example, a model whose LastUpdatedBy was never set stores NULL in that
        /// column.
        /// </summary>
        public static Guid Insert(PymankarStatementModel PymankarStatement, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            Guid g_PymankarStatement = Guid.Empty;

            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlCommand.CommandText = @"DECLARE @GPymankarStatementID uniqueidentifier
                    SET @GPymankarStatementID = NEWID()
                    INSERT INTO PymankarStatement (GPymankarStatementID,PymankarStatmentNo, PSTitle, FromDate ,ToDate ,CreatedDate, GCreatedBy , LastUpDatedBy , LastUpdatedDate ) 
VALUES  (@GPymankarStatementID,@PymankarStatmentNo, @PSTitle, @FromDate , @ToDate ,@CreatedDate, @GCreatedBy, @LastUpDatedBy , @LastUpdatedDate )
                    SELECT @GPymankarStatementID AS GPymankarStatementID";

            sqlCommand.Parameters.AddWithValue("@PymankarStatmentNo", PymankarStatement.PymankarStatmentNo);
            sqlCommand.Parameters.AddWithValue("@PSTitle", PymankarStatement.PSTitel);
            sqlCommand.Parameters.AddWithValue("@FromDate", PymankarStatement.FromDate);
            sqlCommand.Parameters.AddWithValue("@ToDate", PymankarStatement.ToDate);
            sqlCommand.Parameters.AddWithValue("@CreatedDate", PymankarStatement.CreatedDate);
            sqlCommand.Parameters.AddWithValue("@LastUpdatedDate", PymankarStatement.LastUpdatedDate);

            // new Guid() equals Guid.Empty, so an unset creator id is stored as NULL rather than
            // as a Guid value.
            if (PymankarStatement.GCreatedBy == new Guid())
                sqlCommand.Parameters.AddWithValue("@GCreatedBy", DBNull.Value);
            else
                sqlCommand.Parameters.AddWithValue("@GCreatedBy", PymankarStatement.GCreatedBy);

            if (PymankarStatement.LastUpdatedBy == new Guid())
                sqlCommand.Parameters.AddWithValue("@LastUpdatedBy", DBNull.Value);
            else
                sqlCommand.Parameters.AddWithValue("@LastUpdatedBy", PymankarStatement.LastUpdatedBy);



            // There is no catch, so errors reach the caller, but the finally still makes the
            // CloseConnection call first.
            try
            {
                // Convert.ToString turns the scalar, the key selected at the end of the batch,
                // into text for the Guid constructor.
                g_PymankarStatement = new Guid(Convert.ToString(sqlCommand.ExecuteScalar()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }

            return g_PymankarStatement;
        }

        /// <summary>
        /// Returns null when no statement has the given id, unlike the Select methods of the other
        /// DAL classes, which return an empty model. The LEFT OUTER JOIN to TUA_User keeps
        /// statements whose GCreatedBy is NULL or matches no user.
        /// </summary>
        public static PymankarStatementModel Select(Guid GPymankarStatementID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = @"SELECT        dbo.PymankarStatement.GPymankarStatementID, dbo.PymankarStatement.PymankarStatmentNo, dbo.PymankarStatement.PSTitle, dbo.PymankarStatement.FromDate, 
                         dbo.PymankarStatement.ToDate, dbo.PymankarStatement.CreatedDate, dbo.PymankarStatement.GCreatedBy, dbo.PymankarStatement.LastUpdatedBy, 
                         dbo.PymankarStatement.LastUpdatedDate, dbo.TUA_User.uName
                FROM            dbo.PymankarStatement LEFT OUTER JOIN
                         dbo.TUA_User ON dbo.PymankarStatement.GCreatedBy = dbo.TUA_User.GuCode
                WHERE
	                     GPymankarStatementID = @GPymankarStatementID";
            sqlCommand.Parameters.AddWithValue("@GPymankarStatementID", GPymankarStatementID);

            IDataReader iDataReader = sqlCommand.ExecuteReader();
            PymankarStatementModel info = null;
            // Only the first matching row is mapped, and info stays null otherwise.
            if (iDataReader.Read())
                info = ConvertDataRowToObject(iDataReader);
            // The reader is closed before the connection cleanup call on the next line.
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            return info;
        }

        /// <summary>
        /// Returns every statement, unfiltered and in server order, since the query has neither
        /// WHERE nor ORDER BY. An empty table gives an empty list, not null.
        /// </summary>
        public static List<PymankarStatementModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = @"SELECT        dbo.PymankarStatement.GPymankarStatementID, dbo.PymankarStatement.PymankarStatmentNo,dbo.PymankarStatement.PSTitle , dbo.PymankarStatement.FromDate, 
                         dbo.PymankarStatement.ToDate, dbo.PymankarStatement.CreatedDate, dbo.PymankarStatement.GCreatedBy, dbo.PymankarStatement.LastUpdatedBy, 
                         dbo.PymankarStatement.LastUpdatedDate, dbo.TUA_User.uName
                 FROM            dbo.PymankarStatement LEFT OUTER JOIN
                         dbo.TUA_User ON dbo.PymankarStatement.GCreatedBy = dbo.TUA_User.GuCode";


            List<PymankarStatementModel> pymankarStatementList = new List<PymankarStatementModel>();
            IDataReader iDataReader = sqlCommand.ExecuteReader();
            while (iDataReader.Read())
                pymankarStatementList.Add(ConvertDataRowToObject(iDataReader));
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            return pymankarStatementList;
        }

        /// <summary>
        /// Runs usp_PymankarStatementUpdate with every field of the model, so the procedure
        /// receives the full record, not just the changed fields. GCreatedBy and LastUpdatedBy
        /// follow the same Guid.Empty-to-NULL rule as Insert. Nothing is returned, and errors
        /// propagate after the finally block runs.
        /// </summary>
        public static void Update(PymankarStatementModel PymankarStatement, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_PymankarStatementUpdate";
            // With CommandType.StoredProcedure, the parameter names added below must match the
            // names the procedure declares.
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.AddWithValue("@GPymankarStatementID", PymankarStatement.GPymankarStatementID);
            sqlCommand.Parameters.AddWithValue("@PymankarStatmentNo", PymankarStatement.PymankarStatmentNo);
            sqlCommand.Parameters.AddWithValue("@PSTitle", PymankarStatement.PSTitel);
            sqlCommand.Parameters.AddWithValue("@FromDate", PymankarStatement.FromDate);
            sqlCommand.Parameters.AddWithValue("@ToDate", PymankarStatement.ToDate);
            sqlCommand.Parameters.AddWithValue("@CreatedDate", PymankarStatement.CreatedDate);
            sqlCommand.Parameters.AddWithValue("@LastUpdatedDate", PymankarStatement.LastUpdatedDate);

            if (PymankarStatement.GCreatedBy == new Guid())
                sqlCommand.Parameters.AddWithValue("@GCreatedBy", DBNull.Value);
            else
                sqlCommand.Parameters.AddWithValue("@GCreatedBy", PymankarStatement.GCreatedBy);

            if (PymankarStatement.LastUpdatedBy == new Guid())
                sqlCommand.Parameters.AddWithValue("@LastUpdatedBy", DBNull.Value);
            else
                sqlCommand.Parameters.AddWithValue("@LastUpdatedBy", PymankarStatement.LastUpdatedBy);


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
        /// Calls usp_PymankarStatementDelete with only the key. Errors propagate, and the finally
        /// block makes the connection cleanup call either way.
        /// </summary>
        public static void Delete(Guid GPymankarStatementID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_PymankarStatementDelete";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.AddWithValue("@GPymankarStatementID", GPymankarStatementID);
            try
            {
                sqlCommand.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
        }
        #endregion
    }
}
