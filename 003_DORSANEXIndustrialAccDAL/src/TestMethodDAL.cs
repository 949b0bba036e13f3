/*
 * Stores and fetches test-method records (code, name, description) through stored procedures, plus
 * one inline query that proposes the next numeric code. Each method takes a command from
 * DorsanexConnectionManager.ConfigureCommand, runs it, and returns the connection through
 * CloseConnection with sqlTran. A caller can therefore chain several calls inside one transaction
 * by passing its own connection and transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    public sealed class TestMethodDAL
    {
        #region Constructors
        private TestMethodDAL()
        {
        }
        #endregion

        #region Utility Methods
        /// <summary>
        /// Maps one reader row to a model by column name. The ID is parsed only when not DBNull and
        /// otherwise stays Guid.Empty. The text columns use ToString, so a NULL column becomes an
        /// empty string.
        /// </summary>
        private static TestMethodModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var  testMethod = new TestMethodModel();
            if (iDataReader["TestMethodID"] != System.DBNull.Value) testMethod.TestMethodID = new Guid(iDataReader["TestMethodID"].ToString());
                      testMethod.TestMethodCode =  iDataReader["TestMethodCode"].ToString();
                      testMethod.TestMethodName =  iDataReader["TestMethodName"].ToString();
                      testMethod.TestMethodDesc =  iDataReader["TestMethodDesc"].ToString();
                      return testMethod;
            
        }
        #endregion

        /// <summary>
        /// A null code, name or description is sent as an empty string. The new record's Guid is
        /// parsed from the procedure's scalar result; a null or DBNull result becomes an empty
        /// string, which makes new Guid throw FormatException.
        /// </summary>
        public static Guid Insert(TestMethodModel TestMethod, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_TestMethodInsert";

            cmd.CommandType = CommandType.StoredProcedure;

            if (TestMethod.TestMethodCode == null)cmd.Parameters.AddWithValue("@TestMethodCode", ""); else cmd.Parameters.AddWithValue("@TestMethodCode", TestMethod.TestMethodCode);
                              if (TestMethod.TestMethodName == null)cmd.Parameters.AddWithValue("@TestMethodName", ""); else cmd.Parameters.AddWithValue("@TestMethodName", TestMethod.TestMethodName);
                              if (TestMethod.TestMethodDesc == null)cmd.Parameters.AddWithValue("@TestMethodDesc", ""); else cmd.Parameters.AddWithValue("@TestMethodDesc", TestMethod.TestMethodDesc);
            
            Guid retOut;
            try
            {
                retOut= new Guid( Convert.ToString(cmd.ExecuteScalar()));
            }
            finally
            {
                              DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return retOut;
        }

		/// <summary>
		/// Reads only the first row, and returns null when the procedure yields none.
		/// </summary>
		public static TestMethodModel Select(Guid testMethodID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
		    SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_TestMethodSelect";

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@TestMethodID", testMethodID);
            
			IDataReader iDataReader = cmd.ExecuteReader();
			
			TestMethodModel paramOut = null;
			
			if (iDataReader.Read())
					paramOut = ConvertDataRowToObject(iDataReader);

            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
			return paramOut;
		}

		public static List<TestMethodModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
		    SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_TestMethodSelectAll";

            cmd.CommandType = CommandType.StoredProcedure;
            
			var paramOut = new List<TestMethodModel>();

			IDataReader iDataReader = cmd.ExecuteReader();
			while (iDataReader.Read())
				paramOut.Add(ConvertDataRowToObject(iDataReader));

            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
			return paramOut;
		}

		/// <summary>
		/// Uses the same procedure as SelectAll but returns a DataSet, so NULL columns remain
		/// DBNull.
		/// </summary>
		public static DataSet SelectAllByDataSet(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
		    SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_TestMethodSelectAll";

            cmd.CommandType = CommandType.StoredProcedure;
            var dsOut = DorsanexConnectionManager.ExecuteDataset(cmd);
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
			return dsOut;
		}

		public static void Update(TestMethodModel TestMethod, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
		    SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_TestMethodUpdate";

            cmd.CommandType = CommandType.StoredProcedure;
            // Guid.Empty for the key is sent as NULL, so an update with an unset ID passes NULL to
            // the procedure. The text fields follow Insert's rule of sending null as an empty
            // string.
            if (TestMethod.TestMethodID == default(System.Guid))cmd.Parameters.AddWithValue("@TestMethodID", DBNull.Value); else cmd.Parameters.AddWithValue("@TestMethodID", TestMethod.TestMethodID);
                              if (TestMethod.TestMethodCode == null)cmd.Parameters.AddWithValue("@TestMethodCode", ""); else cmd.Parameters.AddWithValue("@TestMethodCode", TestMethod.TestMethodCode);
                              if (TestMethod.TestMethodName == null)cmd.Parameters.AddWithValue("@TestMethodName", ""); else cmd.Parameters.AddWithValue("@TestMethodName", TestMethod.TestMethodName);
                              if (TestMethod.TestMethodDesc == null)cmd.Parameters.AddWithValue("@TestMethodDesc", ""); else cmd.Parameters.AddWithValue("@TestMethodDesc", TestMethod.TestMethodDesc);
            
            
			cmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
		}

		/// <summary>
		/// The ID is sent exactly as given, without the Guid.Empty-to-NULL mapping that Update
		/// applies.
		/// </summary>
		public static void Delete(Guid testMethodID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
		    SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_TestMethodDelete";

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@TestMethodID", testMethodID);
            
			cmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
		}

        #region Get New Code
        /// <summary>
        /// Proposes the next code as one more than the largest stored code cast to an integer,
        /// left-padded with zeros to at least three digits.
        /// </summary>
        public static string GetNewCode(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // ISNULL covers an empty table: MAX yields NULL, which becomes 0, so the first code is
            // "001". Any stored code that cannot be cast to INT makes SQL Server raise a
            // conversion error for the whole query.
            cmd.CommandText = "SELECT ISNULL(MAX(CAST(TestMethodCode AS INT)), 0) + 1 FROM TestMethod";

            string newcode;
            try
            {
                // PadLeft only widens the text: a maximum of 41 gives 42 and "042", while a
                // maximum of 999 gives "1000", which stays four characters.
                newcode = cmd.ExecuteScalar().ToString().PadLeft(3, '0');
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return newcode;
        }
        #endregion

   }
}
