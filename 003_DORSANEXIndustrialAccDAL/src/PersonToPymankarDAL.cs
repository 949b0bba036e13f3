/*
 * Links persons to Pymankar records. GPersonID refers to an employee when PersonToPymankarType is
 * 1 and to a customer when it is 2. Insert lets SQL Server generate the link id and returns it,
 * and Delete removes one link. Select and SelectAll read through a UNION ALL that takes code and
 * name from tblEmploy or tblCustomer depending on the type, so links of any other type are never
 * returned. Each method gets its command from DorsanexConnectionManager.ConfigureCommand and then
 * passes the connection and transaction to CloseConnection.
 */
namespace DORSANEX.IndustrialAccDAL
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using DORSANEX.IndustrialAccModel;

    public class PersonToPymankarDAL
    {
        /// <summary>
        /// The class has only static members, so the private constructor stops anyone from creating
        /// instances.
        /// </summary>
        private PersonToPymankarDAL()
        {
        }

        /// <summary>
        /// GPersonID is parsed without a DBNull check. The reading queries take it from rows
        /// matched by an equality join, so it is never NULL there.
        /// </summary>
        public static PersonToPymankarModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var mdl = new PersonToPymankarModel();
            mdl.GPersonID = new Guid(iDataReader["GPersonID"].ToString());
            mdl.PersonName = iDataReader["Personname"].ToString();
            mdl.PersonCode = iDataReader["personcode"].ToString();
            if (iDataReader["GPersonToPymankarID"] != DBNull.Value) mdl.GPersonToPymankarID = new Guid(iDataReader["GPersonToPymankarID"].ToString());
            if (iDataReader["PersonToPymankarType"] != DBNull.Value) mdl.PersonToPymankarType = byte.Parse(iDataReader["PersonToPymankarType"].ToString());
            return mdl;
        }
        
        public static Guid Insert(PersonToPymankarModel mdl, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // NEWID() runs on the server, and the same batch selects the generated id back, so
            // ExecuteScalar returns the new key.
            string strSql = @"DECLARE @GPersonToPymankarID uniqueidentifier
                    SET @GPersonToPymankarID = NEWID()
                    INSERT INTO PersonToPymankar (GPersonToPymankarID, GPersonID, PersonToPymankarType) VALUES (@GPersonToPymankarID, @GPersonID, @PersonToPymankarType)
                    SELECT @GPersonToPymankarID AS GPersonToPymankarID";
            SqlCommand sqlComm = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlComm.CommandText = strSql;
            sqlComm.Parameters.AddWithValue("@GPersonID", mdl.GPersonID);
            sqlComm.Parameters.AddWithValue("@PersonToPymankarType", mdl.PersonToPymankarType);
            // The connection is released only if ExecuteScalar succeeds.
            var GPersonToPymankarID = new Guid(sqlComm.ExecuteScalar().ToString()); 
            DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);
            return GPersonToPymankarID;
        }

        /// <summary>
        /// Returns the link with that id, with code and name taken from the employee or the
        /// customer table. Returns null when no row matches, including when its type is neither 1
        /// nor 2.
        /// </summary>
        public static PersonToPymankarModel Select(Guid GPersonToPymankarID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            PersonToPymankarModel retModel = null;
            SqlCommand sqlComm = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlComm.CommandText = @"SELECT * FROM (SELECT dbo.PersonToPymankar.GPersonToPymankarID,  dbo.PersonToPymankar.GPersonID, 
                           dbo.PersonToPymankar.PersonToPymankarType, dbo.tblEmploy.empCode AS PersonCode, dbo.tblEmploy.empName + ' ' + dbo.tblEmploy.empFamily AS PersonName
                    FROM   dbo.PersonToPymankar INNER JOIN dbo.tblEmploy ON dbo.PersonToPymankar.GPersonID = dbo.tblEmploy.GempID
                    WHERE  (dbo.PersonToPymankar.PersonToPymankarType = 1)
                    UNION ALL
                    SELECT dbo.PersonToPymankar.GPersonToPymankarID,  dbo.PersonToPymankar.GPersonID, 
   	                       dbo.PersonToPymankar.PersonToPymankarType, dbo.tblCustomer.CustNo AS PersonCode, dbo.tblCustomer.CustName AS PersonName
                    FROM   dbo.PersonToPymankar INNER JOIN dbo.tblCustomer ON dbo.PersonToPymankar.GPersonID = dbo.tblCustomer.GCustomerID
                    WHERE  (dbo.PersonToPymankar.PersonToPymankarType = 2)) AS PersonToPymankar
                    WHERE GPersonToPymankarID = @GPersonToPymankarID";
            sqlComm.Parameters.AddWithValue("@GPersonToPymankarID", GPersonToPymankarID);
            IDataReader iDataReader = sqlComm.ExecuteReader();
            // At most one row is read. The id is the table's key, so a second row is not expected.
            if (iDataReader.Read()) retModel = ConvertDataRowToObject(iDataReader);
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);
            return retModel;
        }

        /// <summary>
        /// Returns every employee and customer link. The query has no ORDER BY, so the list order
        /// is not defined.
        /// </summary>
        public static List<PersonToPymankarModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlComm = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlComm.CommandText = @"SELECT * FROM (SELECT dbo.PersonToPymankar.GPersonToPymankarID,  dbo.PersonToPymankar.GPersonID, 
                           dbo.PersonToPymankar.PersonToPymankarType, dbo.tblEmploy.empCode AS PersonCode, dbo.tblEmploy.empName + ' ' + dbo.tblEmploy.empFamily AS PersonName
                    FROM   dbo.PersonToPymankar INNER JOIN dbo.tblEmploy ON dbo.PersonToPymankar.GPersonID = dbo.tblEmploy.GempID
                    WHERE  (dbo.PersonToPymankar.PersonToPymankarType = 1)
                    UNION ALL
                    SELECT dbo.PersonToPymankar.GPersonToPymankarID,  dbo.PersonToPymankar.GPersonID, 
   	                       dbo.PersonToPymankar.PersonToPymankarType, dbo.tblCustomer.CustNo AS PersonCode, dbo.tblCustomer.CustName AS PersonName
                    FROM   dbo.PersonToPymankar INNER JOIN dbo.tblCustomer ON dbo.PersonToPymankar.GPersonID = dbo.tblCustomer.GCustomerID
                    WHERE  (dbo.PersonToPymankar.PersonToPymankarType = 2)) AS PersonToPymankar ";
            var retList = new List<PersonToPymankarModel>();
            IDataReader iDataReader = sqlComm.ExecuteReader();
            while (iDataReader.Read()) retList.Add(ConvertDataRowToObject(iDataReader));
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);
            return retList;
        }

        /// <summary>
        /// Deleting an id that does not exist affects no rows and raises no error.
        /// </summary>
        public static void Delete(Guid GPersonToPymankarID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlComm = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlComm.CommandText = @"DELETE FROM PersonToPymankar WHERE GPersonToPymankarID = @GPersonToPymankarID";
            sqlComm.Parameters.AddWithValue("@GPersonToPymankarID", GPersonToPymankarID);
            sqlComm.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);
        }
    }
}
