/*
 * Reads and writes links between an operator and a person, where the person comes from the
 * employee, customer or Tankhah table according to PersonToOperatorType 1, 2 or 3. Insert writes a
 * bare link row and gets back the key the server generates. The three select methods share one
 * UNION ALL query that joins each link to its person table; they differ only in the outer filter,
 * and each row goes through ConvertDataRowToObject. Every public method builds its command with
 * DorsanexConnectionManager.ConfigureCommand and, in a finally block, passes the command's
 * connection and the transaction to CloseConnection. Callers may pass a connection and transaction
 * or leave both null.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using Secretariat;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Every member is static and each call builds its own command, so calls share no state.
    /// </summary>
    public sealed class PersonToOperatorDAL
    {
        /// <summary>
        /// Maps the reader's current row onto a new model, so the caller must already have called
        /// Read. GOperatorID, PersonName, PersonCode and Mobile are read without a NULL check. The
        /// text columns turn DBNull into an empty string through ToString. GOperatorID can't be
        /// NULL in rows from the join query, because the inner join matches on it.
        /// </summary>
        private static PersonToOperatorModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            PersonToOperatorModel PersonToOperator = new PersonToOperatorModel();

            PersonToOperator.GOperatorID = new Guid(iDataReader["GOperatorID"].ToString());
            // PersonName and PersonCode are aliases from the query, so they hold the employee,
            // customer or Tankhah name and code depending on which branch produced the row. The
            // model stores them as OperatorName and OperatorCode.
            PersonToOperator.OperatorName = iDataReader["PersonName"].ToString();
            PersonToOperator.OperatorCode = iDataReader["PersonCode"].ToString();
            PersonToOperator.Mobile = iDataReader["Mobile"].ToString();

            // The remaining columns are optional, and a property whose column is NULL keeps the
            // model's default. The second if begins on the same line as the first assignment, but
            // it is a separate statement and is not nested.
            if (iDataReader["GPersonToOperatorID"] != DBNull.Value)
                PersonToOperator.GPersonToOperatorID = new Guid(iDataReader["GPersonToOperatorID"].ToString()); if (iDataReader["GSubDetailID"] != DBNull.Value)
                PersonToOperator.GSubDetailID = new Guid(iDataReader["GSubDetailID"].ToString());
            if (iDataReader["PersonToOperatorID"] != DBNull.Value)
                PersonToOperator.PersonToOperatorID = int.Parse(iDataReader["PersonToOperatorID"].ToString());
            // This is parsed as a byte, so the stored value must fit 0 to 255. The query only
            // returns rows whose type is 1, 2 or 3.
            if (iDataReader["PersonToOperatorType"] != DBNull.Value)
                PersonToOperator.PersonToOperatorType = byte.Parse(iDataReader["PersonToOperatorType"].ToString());

            return PersonToOperator;
        }

        /// <summary>
        /// Inserts one link and returns the key that NEWID() generates for it. The model's
        /// GPersonToOperatorID and PersonToOperatorID are not sent, so any values they hold are
        /// ignored.
        /// </summary>
        public static Guid Insert(PersonToOperatorModel PersonToOperator, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The key is declared and set inside the batch and then selected back, which makes it
            // the single value that ExecuteScalar receives.
            string Str = @"DECLARE @GPersonToOperatorID uniqueidentifier
                        SET @GPersonToOperatorID = NEWID()
                        INSERT INTO PersonToOperator (GPersonToOperatorID, GOperatorID, PersonToOperatorType,GSubDetailID) VALUES (@GPersonToOperatorID, @GOperatorID, @PersonToOperatorType,@GSubDetailID)
                        SELECT @GPersonToOperatorID AS GPersonToOperatorID";

            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            Cmd.CommandText = Str;

            Cmd.Parameters.AddWithValue("@GOperatorID", PersonToOperator.GOperatorID);
            Cmd.Parameters.AddWithValue("@PersonToOperatorType", PersonToOperator.PersonToOperatorType);
            Cmd.Parameters.AddWithValue("@GSubDetailID", PersonToOperator.GSubDetailID);

            Guid GPersonToOperatorID;
            try
            {
                // The GUID result goes through ToString and then the Guid constructor. If the
                // INSERT fails, the exception leaves the method after the finally block has run.
                GPersonToOperatorID = new Guid(Cmd.ExecuteScalar().ToString());
            }
            finally
            {
                // SqlCon is replaced by the command's connection because the caller may have
                // passed null. CloseConnection must get the connection the command actually used.
                // Every method in this file ends with the same step.
                SqlCon = Cmd.Connection;
                DorsanexConnectionManager.CloseConnection(SqlCon, sqlTran);
            }

            return GPersonToOperatorID;
        }

        /// <summary>
        /// Returns the first link whose operator id matches, or null when none does. The query has
        /// no ORDER BY, so if one operator has several links, which one comes back is not fixed.
        /// </summary>
        public static PersonToOperatorModel SelectByGOperatorID(Guid GOperatorID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            // Each UNION ALL branch joins PersonToOperator to one person table for one type. It
            // renames that table's code, name and phone columns to PersonCode, PersonName and
            // Mobile, so all three branches line up for ConvertDataRowToObject. An employee's name
            // is the first name, a space and the family name, and Tankhah rows get an empty
            // Mobile. A link is never returned if its type is not 1, 2 or 3, or if its operator
            // has no row in the matching table.
            Cmd.CommandText = @"SELECT * FROM ( SELECT dbo.PersonToOperator.GSubDetailID, dbo.PersonToOperator.GPersonToOperatorID, dbo.PersonToOperator.PersonToOperatorID, dbo.PersonToOperator.GOperatorID,                              
                                dbo.PersonToOperator.PersonToOperatorType, dbo.tblEmploy.empCode AS PersonCode, dbo.tblEmploy.empName + ' ' + dbo.tblEmploy.empFamily AS PersonName  , dbo.tblEmploy.empTel as Mobile
                                FROM   dbo.PersonToOperator INNER JOIN dbo.tblEmploy ON dbo.PersonToOperator.GOperatorID = dbo.tblEmploy.GempID  
                                WHERE  (dbo.PersonToOperator.PersonToOperatorType = 1)                   
                                UNION ALL
                                SELECT dbo.PersonToOperator.GSubDetailID, dbo.PersonToOperator.GPersonToOperatorID, dbo.PersonToOperator.PersonToOperatorID, dbo.PersonToOperator.GOperatorID,  
                                dbo.PersonToOperator.PersonToOperatorType, dbo.tblCustomer.CustNo AS PersonCode, dbo.tblCustomer.CustName AS PersonName, dbo.tblCustomer.Mobile
                                FROM   dbo.PersonToOperator INNER JOIN dbo.tblCustomer ON dbo.PersonToOperator.GOperatorID = dbo.tblCustomer.GCustomerID    WHERE  (dbo.PersonToOperator.PersonToOperatorType = 2)                  
                                UNION ALL                
                                SELECT dbo.PersonToOperator.GSubDetailID, dbo.PersonToOperator.GPersonToOperatorID,dbo.PersonToOperator.PersonToOperatorID, dbo.PersonToOperator.GOperatorID,   
                                dbo.PersonToOperator.PersonToOperatorType, dbo.Tankhah.TankhahID AS PersonCode, dbo.Tankhah.TankhahName AS PersonName , '' as Mobile   
                                FROM   dbo.PersonToOperator INNER JOIN dbo.Tankhah ON dbo.PersonToOperator.GOperatorID = dbo.Tankhah.GTankhahID  
                                WHERE  (dbo.PersonToOperator.PersonToOperatorType = 3)) AS PersonToOperator                        
                        WHERE GOperatorID = @GOperatorID";

            Cmd.Parameters.AddWithValue("@GOperatorID", GOperatorID);
            IDataReader iDataReader = null;
            PersonToOperatorModel personToOperatorModel = null;
            try
            {
                iDataReader = Cmd.ExecuteReader();
                // Only the first row is read. Any further rows are dropped when the reader is
                // closed.
                if (iDataReader.Read())
                    personToOperatorModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                // The reader is closed before the connection is handed back, because a
                // SqlConnection with an open reader can't run another command.
                if (iDataReader != null)
                    iDataReader.Close();
                SqlCon = Cmd.Connection;
                DorsanexConnectionManager.CloseConnection(SqlCon, sqlTran);
            }

            return personToOperatorModel;
        }

        /// <summary>
        /// Runs the same query as SelectByGOperatorID but filters on the link's own key, so at most
        /// one row is expected. It returns null when the key doesn't exist or when the type filter
        /// hides the link.
        /// </summary>
        public static PersonToOperatorModel Select(Guid GPersonToOperatorID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            Cmd.CommandText = @"SELECT * FROM ( SELECT dbo.PersonToOperator.GSubDetailID, dbo.PersonToOperator.GPersonToOperatorID, dbo.PersonToOperator.PersonToOperatorID, dbo.PersonToOperator.GOperatorID,                              
                                dbo.PersonToOperator.PersonToOperatorType, dbo.tblEmploy.empCode AS PersonCode, dbo.tblEmploy.empName + ' ' + dbo.tblEmploy.empFamily AS PersonName  , dbo.tblEmploy.empTel as Mobile
                                FROM   dbo.PersonToOperator INNER JOIN dbo.tblEmploy ON dbo.PersonToOperator.GOperatorID = dbo.tblEmploy.GempID  
                                WHERE  (dbo.PersonToOperator.PersonToOperatorType = 1)                   
                                UNION ALL
                                SELECT dbo.PersonToOperator.GSubDetailID, dbo.PersonToOperator.GPersonToOperatorID, dbo.PersonToOperator.PersonToOperatorID, dbo.PersonToOperator.GOperatorID,  
                                dbo.PersonToOperator.PersonToOperatorType, dbo.tblCustomer.CustNo AS PersonCode, dbo.tblCustomer.CustName AS PersonName, dbo.tblCustomer.Mobile
                                FROM   dbo.PersonToOperator INNER JOIN dbo.tblCustomer ON dbo.PersonToOperator.GOperatorID = dbo.tblCustomer.GCustomerID    WHERE  (dbo.PersonToOperator.PersonToOperatorType = 2)                  
                                UNION ALL                
                                SELECT dbo.PersonToOperator.GSubDetailID, dbo.PersonToOperator.GPersonToOperatorID,dbo.PersonToOperator.PersonToOperatorID, dbo.PersonToOperator.GOperatorID,   
                                dbo.PersonToOperator.PersonToOperatorType, dbo.Tankhah.TankhahID AS PersonCode, dbo.Tankhah.TankhahName AS PersonName , '' as Mobile   
                                FROM   dbo.PersonToOperator INNER JOIN dbo.Tankhah ON dbo.PersonToOperator.GOperatorID = dbo.Tankhah.GTankhahID  
                                WHERE  (dbo.PersonToOperator.PersonToOperatorType = 3)) AS PersonToOperator                        
                        WHERE GPersonToOperatorID = @GPersonToOperatorID";

            Cmd.Parameters.AddWithValue("@GPersonToOperatorID", GPersonToOperatorID);
            IDataReader iDataReader = null;
            PersonToOperatorModel personToOperatorModel = null;
            try
            {
                iDataReader = Cmd.ExecuteReader();
                if (iDataReader.Read())
                    personToOperatorModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                SqlCon = Cmd.Connection;
                DorsanexConnectionManager.CloseConnection(SqlCon, sqlTran);
            }

            return personToOperatorModel;
        }

        /// <summary>
        /// Returns every link that the union can resolve to a person, in no guaranteed order. When
        /// nothing matches, it returns an empty list, never null.
        /// </summary>
        public static List<PersonToOperatorModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            Cmd.CommandText = @"SELECT * FROM ( SELECT dbo.PersonToOperator.GSubDetailID, dbo.PersonToOperator.GPersonToOperatorID, dbo.PersonToOperator.PersonToOperatorID, dbo.PersonToOperator.GOperatorID,                              
                                dbo.PersonToOperator.PersonToOperatorType, dbo.tblEmploy.empCode AS PersonCode, dbo.tblEmploy.empName + ' ' + dbo.tblEmploy.empFamily AS PersonName  , dbo.tblEmploy.empTel as Mobile
                                FROM   dbo.PersonToOperator INNER JOIN dbo.tblEmploy ON dbo.PersonToOperator.GOperatorID = dbo.tblEmploy.GempID  
                                WHERE  (dbo.PersonToOperator.PersonToOperatorType = 1)                   
                                UNION ALL
                                SELECT dbo.PersonToOperator.GSubDetailID, dbo.PersonToOperator.GPersonToOperatorID, dbo.PersonToOperator.PersonToOperatorID, dbo.PersonToOperator.GOperatorID,  
                                dbo.PersonToOperator.PersonToOperatorType, dbo.tblCustomer.CustNo AS PersonCode, dbo.tblCustomer.CustName AS PersonName, dbo.tblCustomer.Mobile
                                FROM   dbo.PersonToOperator INNER JOIN dbo.tblCustomer ON dbo.PersonToOperator.GOperatorID = dbo.tblCustomer.GCustomerID    WHERE  (dbo.PersonToOperator.PersonToOperatorType = 2)                  
                                UNION ALL                
                                SELECT dbo.PersonToOperator.GSubDetailID, dbo.PersonToOperator.GPersonToOperatorID,dbo.PersonToOperator.PersonToOperatorID, dbo.PersonToOperator.GOperatorID,   
                                dbo.PersonToOperator.PersonToOperatorType, dbo.Tankhah.TankhahID AS PersonCode, dbo.Tankhah.TankhahName AS PersonName , '' as Mobile   
                                FROM   dbo.PersonToOperator INNER JOIN dbo.Tankhah ON dbo.PersonToOperator.GOperatorID = dbo.Tankhah.GTankhahID  
                                WHERE  (dbo.PersonToOperator.PersonToOperatorType = 3)) AS PersonToOperator                        ";

            List<PersonToOperatorModel> ListPersonToOperatorModel = new List<PersonToOperatorModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = Cmd.ExecuteReader();
                while (iDataReader.Read())
                    ListPersonToOperatorModel.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                SqlCon = Cmd.Connection;
                DorsanexConnectionManager.CloseConnection(SqlCon, sqlTran);
            }

            return ListPersonToOperatorModel;
        }

        /// <summary>
        /// Deletes the link by key. A key that matches no row affects nothing and raises no error.
        /// </summary>
        public static void Delete(Guid GPersonToOperatorID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            Cmd.CommandText = "DELETE FROM PersonToOperator WHERE GPersonToOperatorID = @GPersonToOperatorID";
            Cmd.Parameters.AddWithValue("@GPersonToOperatorID", GPersonToOperatorID);
            try
            {
                Cmd.ExecuteNonQuery();
            }
            finally
            {
                SqlCon = Cmd.Connection;
                DorsanexConnectionManager.CloseConnection(SqlCon, sqlTran);
            }
        }
    }
}
