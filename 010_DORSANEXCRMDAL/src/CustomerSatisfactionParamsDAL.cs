/*
 * Reads and writes the list of customer satisfaction parameters, each being a GUID key with a
 * title, in dbo.CustomerSatisfactionParams. Every public method works the same way. It gets a
 * command from DorsanexConnectionManager.ConfigureCommand using the caller's optional connection,
 * transaction and database name, runs one parameterised statement, and hands the connection back
 * through CloseConnection in a finally block, so this happens whether the statement succeeds or
 * throws. Read results go through ConvertDataRowToObject. Delete refuses to remove a parameter
 * that still has rows in CustomerSatisfactionResult.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    public sealed class CustomerSatisfactionParamsDAL
    {
        /// <summary>
        /// Maps the current reader row to a model. Neither column is checked for DBNull, so
        /// GCSParamID must hold a GUID or the Guid constructor throws.
        /// </summary>
        private static CustomerSatisfactionParamModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CustomerSatisfactionParamModel iCustomerSatisfactionParamModel = new CustomerSatisfactionParamModel();
            iCustomerSatisfactionParamModel.GCSParamID = new Guid(iDataReader["GCSParamID"].ToString());
            iCustomerSatisfactionParamModel.CSTitle = iDataReader["CSTitle"].ToString();
            return iCustomerSatisfactionParamModel;
        }

        /// <summary>
        /// The key is generated inside the SQL batch rather than in C#, and the batch selects it
        /// back, so the caller learns the new ID from the return value.
        /// </summary>
        public static Guid Insert(string CSTitle, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand iSqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            iSqlCommand.CommandText = @"Declare @GCSParamID uniqueidentifier 

                                    Set @GCSParamID = newid()

                                    INSERT INTO [dbo].[CustomerSatisfactionParams]
                                               ([GCSParamID]
                                               ,[CSTitle])
                                         VALUES
                                               (@GCSParamID, @CSTitle) 
                                    Select @GCSParamID as Id ";
            iSqlCommand.Parameters.AddWithValue("@CSTitle", CSTitle);
            Guid Id;
            try
            {
                // ExecuteScalar returns the first column of the first row, which is the Id
                // selected at the end of the batch.
                Id = new Guid(iSqlCommand.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(iSqlCommand.Connection, sqlTran);
            }
            return Id;
        }

        /// <summary>
        /// Returns null when no row has that key. Only the first row read is mapped.
        /// </summary>
        public static CustomerSatisfactionParamModel Select(Guid GCSParamID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand iSqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            iSqlCommand.CommandText = "SELECT * From dbo.CustomerSatisfactionParams WHERE (GCSParamID = @GCSParamID)";
            iSqlCommand.Parameters.AddWithValue("@GCSParamID", GCSParamID);
            IDataReader iDataReader = null;
            CustomerSatisfactionParamModel iCustomerSatisfactionParamModel = null;
            try
            {
                iDataReader = iSqlCommand.ExecuteReader();
                if (iDataReader.Read())
                    iCustomerSatisfactionParamModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(iSqlCommand.Connection, sqlTran);
            }
            return iCustomerSatisfactionParamModel;
        }

        /// <summary>
        /// Returns an empty list, not null, when the table has no rows.
        /// </summary>
        public static List<CustomerSatisfactionParamModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand iSqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            iSqlCommand.CommandText = "SELECT * From dbo.CustomerSatisfactionParams";
            List<CustomerSatisfactionParamModel> lstCustomerSatisfactionParamModel = new List<CustomerSatisfactionParamModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = iSqlCommand.ExecuteReader();
                while (iDataReader.Read())
                    lstCustomerSatisfactionParamModel.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(iSqlCommand.Connection, sqlTran);
            }
            return lstCustomerSatisfactionParamModel;
        }

        /// <summary>
        /// Nothing checks the affected row count, so an unknown GCSParamID changes nothing and
        /// raises no error.
        /// </summary>
        public static void Update(Guid GCSParamID, string CSTitle, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand iSqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            iSqlCommand.CommandText = "UPDATE [dbo].[CustomerSatisfactionParams] Set [CSTitle] = @CSTitle Where [GCSParamID] = @GCSParamID";
            iSqlCommand.Parameters.AddWithValue("@GCSParamID", GCSParamID);
            iSqlCommand.Parameters.AddWithValue("@CSTitle", CSTitle);
            try
            {
                iSqlCommand.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(iSqlCommand.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Returns -1 when any CustomerSatisfactionResult row still references the parameter, and
        /// in that case nothing is deleted. Otherwise it returns 1, even if no parameter row
        /// matched.
        /// </summary>
        public static int Delete(Guid GCSParamID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand iSqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // RETURN ends the batch after SELECT -1, which stops the DELETE from running. For an
            // ID that has two result rows the scalar is -1 and the parameter stays. For an ID with
            // no results the row is deleted and the scalar is 1.
            iSqlCommand.CommandText = @" IF EXISTS (SELECT TOP 1 1 FROM CustomerSatisfactionResult WHERE GCSParamID = @GCSParamID)
BEGIN
    SELECT -1
    RETURN 
END
DELETE FROM [CustomerSatisfactionParams] WHERE [GCSParamID] = @GCSParamID
    SELECT 1 ";
            iSqlCommand.Parameters.AddWithValue("@GCSParamID", GCSParamID);
            int result;
            try
            {
                // The scalar comes back as an int and goes through ToString and int.Parse to
                // produce the -1 or 1 result.
                result = int.Parse(iSqlCommand.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(iSqlCommand.Connection, sqlTran);
            }
            return result;
        }
    }
}
