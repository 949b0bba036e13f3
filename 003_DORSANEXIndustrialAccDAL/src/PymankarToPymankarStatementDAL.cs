/*
 * Manages the PymankarToPymankarStatement link table, where each row ties a statement id to a
 * GPersonToPymankarID, through static methods on a class that cannot be instantiated. Each method
 * takes its SqlCommand from DorsanexConnectionManager.ConfigureCommand using the caller's optional
 * connection, transaction and database name. The three read methods share one join to
 * View_PersonToPymankar, which adds PersonCode and PersonName, and map each row through
 * ConvertDataRowToObject. The two deletes remove either one link by its id or all links of a
 * statement.
 */
using System;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;
using System.Collections.Generic;
using System.Data.Common;
using DORSANEX.CommonLibrary;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Holds no fields, so calls share nothing but the connection and transaction a caller passes
    /// in.
    /// </summary>
    public class PymankarToPymankarStatementDAL
    {
        /// <summary>
        /// Private, so the class is used only through its static members.
        /// </summary>
        private PymankarToPymankarStatementDAL() { }

        /// <summary>
        /// Convert a DataRow to a PymankarTOPymankarStatementModel object
        /// </summary>
        /// <param name="iDataReader">Data</param>
        /// <returns></returns>

        private static PymankarTOPymankarStatementModel ConvertDataRowToObject
                (System.Data.IDataReader iDataReader)
        {
            // Expects the current row of a reader over one of the View_PersonToPymankar joins,
            // since it reads PersonCode and PersonName as well as the three ids. A NULL id leaves
            // the model's default Guid, and a NULL PersonCode or PersonName becomes an empty
            // string through ToString.
            PymankarTOPymankarStatementModel objPymankarTOPymankarStatementModel = new PymankarTOPymankarStatementModel();
            if (iDataReader["GPymankarToPymankarStatemantID"] != DBNull.Value)
                objPymankarTOPymankarStatementModel.GPymankarToPymankarStatemantID = new Guid(iDataReader["GPymankarToPymankarStatemantID"].ToString());
            if (iDataReader["GPymankarStatementID"] != DBNull.Value)
                objPymankarTOPymankarStatementModel.GPymankarStatementID = new Guid(iDataReader["GPymankarStatementID"].ToString());
            if (iDataReader["GPersonToPymankarID"] != DBNull.Value)
                objPymankarTOPymankarStatementModel.GPersonToPymankarID = new Guid(iDataReader["GPersonToPymankarID"].ToString());
            objPymankarTOPymankarStatementModel.PersonCode = iDataReader["PersonCode"].ToString();
            objPymankarTOPymankarStatementModel.PersonName = iDataReader["PersonName"].ToString();
            return objPymankarTOPymankarStatementModel;
        }

        /// <summary>
        /// Insert PymankarTOPymankarStatementModel to Database
        /// </summary>
        /// <param name="PyTOPystatM"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>
        /// <returns></returns>
        public static System.Guid Insert(PymankarTOPymankarStatementModel PyTOPystatM, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The batch makes the new id with NEWID(), inserts it with the two given keys and
            // selects it back, so ExecuteScalar yields that id. Any id already on the model is
            // ignored, and unlike the detail insert, empty Guids are bound as they are rather than
            // as NULL.
            string Str = @"DECLARE @GPymankarToPymankarStatemantID uniqueidentifier
                    SET @GPymankarToPymankarStatemantID = NEWID()
                    INSERT INTO PymankarToPymankarStatement (GPymankarToPymankarStatemantID, GPymankarStatementID, GPersonToPymankarID) VALUES (@GPymankarToPymankarStatemantID, @GPymankarStatementID, @GPersonToPymankarID)
                    SELECT @GPymankarToPymankarStatemantID AS GPymankarToPymankarStatemantID";

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = Str;
            cmd.Parameters.AddWithValue("@GPymankarStatementID", PyTOPystatM.GPymankarStatementID);
            cmd.Parameters.AddWithValue("@GPersonToPymankarID", PyTOPystatM.GPersonToPymankarID);
            
            // The scalar is converted to a Guid through its string form and returned straight from
            // the call.
            return new Guid(cmd.ExecuteScalar().ToString());
        }

        /// <summary>
        /// Select PymankarTOPymankarStatementModel from Database
        /// </summary>
        /// <param name="GPymankarToPymankarStatemantID"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>
        /// <returns></returns>
        public static PymankarTOPymankarStatementModel Select(System.Guid GPymankarToPymankarStatemantID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Starts as null, which is what the caller gets when no row matches.
            PymankarTOPymankarStatementModel PyTOPystatM = null;
            System.Data.SqlClient.SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Fetches one link by its own id. The INNER JOIN drops a link whose
            // GPersonToPymankarID has no row in View_PersonToPymankar, so such a link also reads
            // as not found.
            cmd.CommandText = @"SELECT   dbo.PymankarToPymankarStatement.GPersonToPymankarID, dbo.PymankarToPymankarStatement.GPymankarToPymankarStatemantID, 
                         dbo.PymankarToPymankarStatement.GPymankarStatementID, dbo.View_PersonToPymankar.PersonCode, dbo.View_PersonToPymankar.PersonName
FROM            dbo.PymankarToPymankarStatement INNER JOIN
                         dbo.View_PersonToPymankar ON dbo.PymankarToPymankarStatement.GPersonToPymankarID = dbo.View_PersonToPymankar.GPersonToPymankarID
WHERE        (dbo.PymankarToPymankarStatement.GPymankarToPymankarStatemantID = @GPymankarToPymankarStatemantID)";

            cmd.Parameters.AddWithValue("@GPymankarToPymankarStatemantID", GPymankarToPymankarStatemantID);
            System.Data.IDataReader iDataReader = cmd.ExecuteReader();
            // Reads at most one row, since the id is compared by equality.
            if (iDataReader.Read())
            {
                PyTOPystatM = ConvertDataRowToObject(iDataReader);
            }
            // The reader is closed before CloseConnection, so a connection that a transaction
            // keeps open is free for the next command.
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return PyTOPystatM;
        }

        /// <summary>
        /// Select All PymankarTOPymankarStatementModel 
        /// </summary>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>
        /// <returns></returns>
        public static List<PymankarTOPymankarStatementModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Lists all links with no filter and no ORDER BY, so the result grows with the table
            // and comes back in whatever order the server returns. Only links present in
            // View_PersonToPymankar appear, and an empty table gives an empty list.
            System.Data.SqlClient.SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = @"SELECT dbo.PymankarToPymankarStatement.GPersonToPymankarID, dbo.PymankarToPymankarStatement.GPymankarToPymankarStatemantID, 
    dbo.PymankarToPymankarStatement.GPymankarStatementID, dbo.View_PersonToPymankar.PersonCode, dbo.View_PersonToPymankar.PersonName
FROM  dbo.PymankarToPymankarStatement INNER JOIN dbo.View_PersonToPymankar ON dbo.PymankarToPymankarStatement.GPersonToPymankarID = dbo.View_PersonToPymankar.GPersonToPymankarID";
            System.Data.IDataReader iDataReader = cmd.ExecuteReader();
            List<PymankarTOPymankarStatementModel> listPyTOPystatM = new List<PymankarTOPymankarStatementModel>();
            while (iDataReader.Read())
            {
                // Each row goes through ConvertDataRowToObject, which needs the five columns this
                // query selects.
                listPyTOPystatM.Add(ConvertDataRowToObject(iDataReader));
            }
            // The reader here is also closed before CloseConnection.
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return listPyTOPystatM;
        }

        /// <summary>
        /// Delete PymankarTOPymankarStatementModel
        /// </summary>
        /// <param name="GPymankarToPymankarStatemantID"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>
        public static void Delete(System.Guid GPymankarToPymankarStatemantID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Deletes one link by its id; an id with no row simply affects nothing.
            System.Data.SqlClient.SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "DELETE FROM PymankarToPymankarStatement WHERE GPymankarToPymankarStatemantID = @GPymankarToPymankarStatemantID";
            cmd.Parameters.AddWithValue("@GPymankarToPymankarStatemantID", GPymankarToPymankarStatemantID);
            cmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
        }

        /// <summary>
        /// Select ByGPymankarStatementID
        /// </summary>
        /// <param name="GPymankarStatementID"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>
        /// <returns></returns>
        public static List<PymankarTOPymankarStatementModel>
                        SelectByGPymankarStatementID(System.Guid GPymankarStatementID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Uses the same join as Select but filters by statement, so it returns every person
            // link of one statement, or an empty list when there are none.
            System.Data.SqlClient.SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = @"SELECT  dbo.PymankarToPymankarStatement.GPersonToPymankarID, dbo.PymankarToPymankarStatement.GPymankarToPymankarStatemantID, 
                         dbo.PymankarToPymankarStatement.GPymankarStatementID, dbo.View_PersonToPymankar.PersonCode, dbo.View_PersonToPymankar.PersonName
FROM            dbo.PymankarToPymankarStatement INNER JOIN
                         dbo.View_PersonToPymankar ON dbo.PymankarToPymankarStatement.GPersonToPymankarID = dbo.View_PersonToPymankar.GPersonToPymankarID
WHERE        (dbo.PymankarToPymankarStatement.GPymankarStatementID = @GPymankarStatementID)";

            cmd.Parameters.AddWithValue("@GPymankarStatementID", GPymankarStatementID);
            List<PymankarTOPymankarStatementModel> listCompMan = new List<PymankarTOPymankarStatementModel>();
            System.Data.IDataReader iDataReader = cmd.ExecuteReader();
            while (iDataReader.Read())
            {
                listCompMan.Add(ConvertDataRowToObject(iDataReader));
            }
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return listCompMan;
        }

        /// <summary>
        /// Removes every link of a statement in one command, the counterpart of the per-id Delete.
        /// Like the detail table's DeleteByGPymankarStatementID, it leaves the statement row itself
        /// untouched.
        /// </summary>
        public static void DeleteByGPymankarStatementID(System.Guid GPymankarStatementID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = @"DELETE FROM  [PymankarToPymankarStatement]
     WHERE
	                 [GPymankarStatementID] = @GPymankarStatementID";

            cmd.Parameters.AddWithValue("@GPymankarStatementID", GPymankarStatementID);
            cmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
        }
    }
}
