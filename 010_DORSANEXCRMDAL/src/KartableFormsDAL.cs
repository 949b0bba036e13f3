/*
 * Reads and writes KartableFormsModel records, which link a row number and an operation kind code
 * with an active flag. Insert, Select, SelectAll, Update and Delete call stored procedures.
 * SelectByOperKindCode and IsKartableForm run inline SQL keyed on OperKindCode. Every reader-based
 * method maps rows through ConvertDataRowToObject and closes its reader before calling
 * CloseConnection. Apart from SelectAllByDataSet, each method makes that CloseConnection call in a
 * finally block, so it runs even when the command throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    public sealed class KartableFormsDAL
    {
        /// <summary>
        /// The reader must expose KartableFormsId, RowId, OperKindCode, OperKindName and IsActive,
        /// or an indexer lookup throws. The inline query in SelectByOperKindCode aliases
        /// OperKind.Title as OperKindName for this reason. NULL columns leave the model's default
        /// values.
        /// </summary>
        private static KartableFormsModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            KartableFormsModel m_KartableFormsModel = new KartableFormsModel();

            if (iDataReader["KartableFormsId"] != DBNull.Value)
                m_KartableFormsModel.KartableFormsId = new Guid(iDataReader["KartableFormsId"].ToString());
            if (iDataReader["RowId"] != DBNull.Value)
                m_KartableFormsModel.RowId = int.Parse(iDataReader["RowId"].ToString());
            if (iDataReader["OperKindCode"] != DBNull.Value)
                m_KartableFormsModel.OperKindCode = byte.Parse(iDataReader["OperKindCode"].ToString());
            // This column has no DBNull check; a NULL name becomes an empty string through
            // DBNull.ToString.
            m_KartableFormsModel.OperKindName = iDataReader["OperKindName"].ToString();
            if (iDataReader["IsActive"] != DBNull.Value)
                m_KartableFormsModel.IsActive = bool.Parse(iDataReader["IsActive"].ToString());

            return m_KartableFormsModel;
        }

        /// <summary>
        /// Unlike the reception-setting methods, these calls let exceptions propagate; they still
        /// close their reader and connection before the exceptions leave them.
        /// </summary>
        public static Guid Insert(KartableFormsModel KartableForms, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The new key is the first column of the first row that usp_KartableFormsInsert
            // returns; KartableFormsId on the model is not sent.
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_KartableFormsInsert";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@RowId", KartableForms.RowId);
            sqlCmd.Parameters.AddWithValue("@OperKindCode", KartableForms.OperKindCode);
            sqlCmd.Parameters.AddWithValue("@IsActive", KartableForms.IsActive);
            Guid id;
            try
            {
                // If the procedure returns nothing, Convert.ToString(null) gives an empty string
                // and new Guid("") throws FormatException.
                id = new Guid(Convert.ToString(sqlCmd.ExecuteScalar()));
            }
            finally
            {
                // Unlike the reception-setting methods, this call is made without first checking
                // whether the connection is open.
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return id;
        }

        public static KartableFormsModel Select(Guid kartableFormsId, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_KartableFormsSelect";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@KartableFormsId", kartableFormsId);
            KartableFormsModel m_KartableFormsModel = null;
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                // Only the first row is mapped; when no row matches, the method returns null.
                if (iDataReader.Read())
                    m_KartableFormsModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return m_KartableFormsModel;
        }


        public static KartableFormsModel SelectByOperKindCode(byte OperKindCode, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // The inner join drops any form whose OperKindCode has no matching OperKind.Code, so
            // such a form is not found here even if it exists.
            sqlCmd.CommandText = @"SELECT dbo.KartableForms.KartableFormsId, dbo.KartableForms.RowId, dbo.KartableForms.OperKindCode, dbo.KartableForms.IsActive, dbo.OperKind.Title AS OperKindName
FROM   dbo.KartableForms INNER JOIN dbo.OperKind ON dbo.KartableForms.OperKindCode = dbo.OperKind.Code
WHERE OperKindCode = @OperKindCode";
            sqlCmd.Parameters.AddWithValue("@OperKindCode", OperKindCode);
            KartableFormsModel m_KartableFormsModel = null;
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                // If several forms share the code, only the first row the server returns is used.
                if (iDataReader.Read())
                    m_KartableFormsModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return m_KartableFormsModel;
        }


        public static bool IsKartableForm(byte OperKindCode, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // IsActive is not filtered, so an inactive form still counts as a match.
            sqlCmd.CommandText = "SELECT TOP 1 1 FROM KartableForms WHERE OperKindCode = @OperKindCode";
            sqlCmd.Parameters.AddWithValue("@OperKindCode", OperKindCode);
            object flag;
            try
            {
                flag = sqlCmd.ExecuteScalar();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            // ExecuteScalar gives null when no row matches, so null and any value other than 1
            // both give false.
            if (flag != null && flag.ToString() == "1")
                return true;
            return false;
        }


        public static List<KartableFormsModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_KartableFormsSelectAll";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            List<KartableFormsModel> arlKartableFormsModel = new List<KartableFormsModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                // With no rows the list stays empty; the method never returns null.
                while (iDataReader.Read())
                    arlKartableFormsModel.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return arlKartableFormsModel;
        }

        /// <summary>
        /// Uses the same procedure as SelectAll but returns the raw DataSet for callers that bind
        /// tables. CloseConnection runs after ExecuteDataset returns.
        /// </summary>
        public static DataSet SelectAllByDataSet(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_KartableFormsSelectAll";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            DataSet ds = DorsanexConnectionManager.ExecuteDataset(sqlCmd);
            DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            return ds;
        }

        public static void Update(KartableFormsModel KartableForms, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_KartableFormsUpdate";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            // A model whose KartableFormsId was never set (default Guid) is sent as SQL NULL
            // rather than as that value.
            if (KartableForms.KartableFormsId == default(Guid))
                sqlCmd.Parameters.AddWithValue("@KartableFormsId", DBNull.Value); else
                sqlCmd.Parameters.AddWithValue("@KartableFormsId", KartableForms.KartableFormsId);
            sqlCmd.Parameters.AddWithValue("@RowId", KartableForms.RowId);
            sqlCmd.Parameters.AddWithValue("@OperKindCode", KartableForms.OperKindCode);
            sqlCmd.Parameters.AddWithValue("@IsActive", KartableForms.IsActive);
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
        /// Deletes through usp_KartableFormsDelete; the method returns nothing, so callers cannot
        /// tell whether a row was removed.
        /// </summary>
        public static void Delete(Guid kartableFormsId, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_KartableFormsDelete";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@KartableFormsId", kartableFormsId);
            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }


    }
}
