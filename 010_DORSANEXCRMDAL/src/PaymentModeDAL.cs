/*
 * Reads and writes payment modes, each a code and a name with an integer and a Guid key.
 * Inserting, reading, updating and deleting go through usp_PaymentMode stored procedures. The
 * duplicate-code lookup and the next-code query run inline SQL. Every row read is mapped by
 * ConvertDataRowToObject. Each method takes its command from
 * DorsanexConnectionManager.ConfigureCommand and hands the command's connection and the given
 * transaction to CloseConnection in a finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Summary description for PaymentModeDAL.
    /// </summary>
	public sealed class PaymentModeDAL
	{
        /// <summary>
        /// Maps by column name, so usp_PaymentModeSelect, usp_PaymentModeSelectAll and the SELECT *
        /// in Tekrarinabudanekod must all return PaymentModeID, GPaymentModeID, Code and Name. A
        /// NULL in either ID column gives empty text, which int.Parse or new Guid rejects.
        /// </summary>
        private static PaymentModeModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            PaymentModeModel paymentModeModel = new PaymentModeModel();

            paymentModeModel.PaymentModeID = int.Parse(iDataReader["PaymentModeID"].ToString());
            paymentModeModel.GPaymentModeID = new Guid(iDataReader["GPaymentModeID"].ToString());
            paymentModeModel.Code = iDataReader["Code"].ToString();
            paymentModeModel.Name = iDataReader["Name"].ToString();
            

            return paymentModeModel;
        }
        /// <summary>
        /// Insert
        /// </summary>
        public static Guid Insert(string code, string name, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            
            sqlCmd.CommandText = "usp_PaymentModeInsert";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@Code", code);
            sqlCmd.Parameters.AddWithValue("@Name", name);
            // The procedure must return the new mode's Guid as its first column; a NULL result
            // throws, and the connection is still closed.
            Guid varScopeIdentity;
            try
            {
                varScopeIdentity = new Guid(sqlCmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            return varScopeIdentity;
        }
        /// <summary>
        /// Select
        /// </summary>
        public static PaymentModeModel Select(Guid GPaymentModeID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            
            sqlCmd.CommandText = "usp_PaymentModeSelect";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GPaymentModeID", GPaymentModeID);
            IDataReader iDataReader = null;
            try
            {
                // The row is mapped inside the try, so the returned object is complete before the
                // finally closes the reader and the connection. No matching row returns null.
                iDataReader = sqlCmd.ExecuteReader();

                if (iDataReader.Read())
                {
                    return ConvertDataRowToObject(iDataReader);
                }
                else
                {
                    return null;
                }
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }
        /// <summary>
        /// Select All
        /// </summary>
        public static List<PaymentModeModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            
            sqlCmd.CommandText = "usp_PaymentModeSelectAll";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            List<PaymentModeModel> lst = new List<PaymentModeModel>();

            IDataReader iDataReader = null;
            try
            {
                // Each row is mapped as it is read. A row that fails to map ends the method with
                // the exception, and no partial list is returned.
                iDataReader = sqlCmd.ExecuteReader();
                while (iDataReader.Read()) lst.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            return lst;
        }
        /// <summary>
        /// Update
        /// </summary>
        public static void Update(Guid GPaymentModeID, string code, string name, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
           
            // All three values are sent. The affected-row count is discarded, so an unknown
            // GPaymentModeID is not reported.
            sqlCmd.CommandText = "usp_PaymentModeUpdate";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GPaymentModeID", GPaymentModeID);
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
        /// <summary>
        /// Delete
        /// </summary>
        public static void Delete(Guid GPaymentModeID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            
            sqlCmd.CommandText = "usp_PaymentModeDelete";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            // Only the key is sent. As with Update, nothing reports whether a row was removed.
            sqlCmd.Parameters.AddWithValue("@GPaymentModeID", GPaymentModeID);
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
       /// Tekrarinabudanekod
       /// </summary>
        public static PaymentModeModel Tekrarinabudanekod(String Code, Guid GPaymentModeID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            
            // Finds a different payment mode that already uses Code. The != test skips the row
            // whose Guid is passed, so a mode being edited that keeps its own code does not match
            // itself.
            sqlCmd.CommandText = "SELECT * FROM PaymentMode WHERE Code = @Code and GPaymentModeID != @GPaymentModeID";
            sqlCmd.Parameters.AddWithValue("@Code", Code);
            sqlCmd.Parameters.AddWithValue("@GPaymentModeID", GPaymentModeID);
            IDataReader iDataReader = null;

            // Starts as a new, unfilled model rather than null, so when no other mode has the code
            // the caller gets this empty model, not null. A found row replaces it.
            PaymentModeModel paymentModeModel = new PaymentModeModel();
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                if (iDataReader.Read()) paymentModeModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            return paymentModeModel;
        }

       /// <summary>
       /// MaxNumber
       /// </summary>
        public static String MaxNumber(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            
            // Casts every Code to bigint, takes the largest and adds one, with ISNULL turning an
            // empty table's NULL into 0. For example, codes 000003 and 000012 give 13, and an
            // empty table gives 1. A Code that cannot convert to bigint makes the query fail.
            sqlCmd.CommandText = "SELECT ISNULL(MAX(CAST(Code AS BIGINT)),0) + 1 AS Code FROM PaymentMode";
           
            IDataReader iDataReader = null;

            String PaymentModeCode = "";
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                // An aggregate with no GROUP BY yields one row, so Read succeeds even on an empty
                // table. PadLeft then gives six characters, so 13 becomes "000013", while longer
                // numbers stay as they are.
                if (iDataReader.Read()) PaymentModeCode = iDataReader["Code"].ToString().PadLeft(6, '0');
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            return PaymentModeCode;
        }

	}
}
