/*
 * Moves CRMFactorServiceDetailElementModel records between the program and SQL Server stored
 * procedures. Each element row carries its own Guid plus the Guids of its detail row and of that
 * detail's parent, and the class reads and deletes by any of the three. Every public method asks
 * DorsanexConnectionManager.ConfigureCommand for a command built from the caller's optional
 * connection, transaction and database name. It runs one procedure and hands the connection back
 * through CloseConnection with the same transaction. Row reads go through ConvertDataRowToObject,
 * while the two Top methods run the list procedures through ExecuteScalar and return only the
 * first cell.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;


namespace DORSANEX.CRMDAL
{
    public sealed class CRMFactorServiceDetailElementDAL
    {
        /// <summary>
        /// Builds one model from the reader's current row, so the caller must have called Read and
        /// got true. Every column here sits behind a DBNull check, so a NULL leaves the model's
        /// default value in place. Values go through ToString and then Parse, and both steps use
        /// the current culture. Every column named here must appear in each procedure's result set,
        /// or the indexer throws.
        /// </summary>
        private static CRMFactorServiceDetailElementModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CRMFactorServiceDetailElementModel CRMFactorServiceDetailElement = new CRMFactorServiceDetailElementModel();
            
            // CRMFactorServiceDetailElementID is the integer identity that Update sends back. The
            // Guid columns below are the keys the other methods filter on.
            if (iDataReader["CRMFactorServiceDetailElementID"] != DBNull.Value)
                CRMFactorServiceDetailElement.CRMFactorServiceDetailElementID = int.Parse(iDataReader["CRMFactorServiceDetailElementID"].ToString());
            if (iDataReader["GCRMFactorServiceDetailElementID"] != DBNull.Value)
                CRMFactorServiceDetailElement.GCRMFactorServiceDetailElementID = new System.Guid(iDataReader["GCRMFactorServiceDetailElementID"].ToString());
            if (iDataReader["GCRMFactorServiceDetailID"] != DBNull.Value)
                CRMFactorServiceDetailElement.GCRMFactorServiceDetailID = new System.Guid(iDataReader["GCRMFactorServiceDetailID"].ToString());
            if (iDataReader["GCRMFactorServiceID"] != DBNull.Value)
                CRMFactorServiceDetailElement.GCRMFactorServiceID = new System.Guid(iDataReader["GCRMFactorServiceID"].ToString());
            if (iDataReader["GElementID"] != DBNull.Value)
                CRMFactorServiceDetailElement.GElementID = new System.Guid(iDataReader["GElementID"].ToString());
            // byte.Parse accepts only 0 to 255, so a CalcKindCode outside that range throws an
            // OverflowException rather than being truncated.
            if (iDataReader["CalcKindCode"] != DBNull.Value)
                CRMFactorServiceDetailElement.CalcKindCode = byte.Parse(iDataReader["CalcKindCode"].ToString());
            if (iDataReader["ElementPercent"] != DBNull.Value)
                CRMFactorServiceDetailElement.ElementPercent = decimal.Parse(iDataReader["ElementPercent"].ToString());
            if (iDataReader["ElementPrice"] != DBNull.Value)
                CRMFactorServiceDetailElement.ElementPrice = decimal.Parse(iDataReader["ElementPrice"].ToString());
            if (iDataReader["GCompanyID"] != DBNull.Value)
                CRMFactorServiceDetailElement.GCompanyID = new System.Guid(iDataReader["GCompanyID"].ToString());


            return CRMFactorServiceDetailElement;
        }
        
        /// <summary>
        /// Inserts one element and returns its new Guid, read from the first column of the
        /// procedure's first row. An empty or NULL result throws a FormatException, and the
        /// connection is still released.
        /// </summary>
        public static System.Guid Insert(CRMFactorServiceDetailElementModel CRMFactorServiceDetailElement, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = "usp_CRMFactorServiceDetailElementInsert";
            sqlCom.CommandType = CommandType.StoredProcedure;

            // Guid.Empty becomes NULL, so an unset key reaches the procedure as NULL. The same
            // holds for GCRMFactorServiceID, GElementID and GCompanyID below.
            if (CRMFactorServiceDetailElement.GCRMFactorServiceDetailID == null || CRMFactorServiceDetailElement.GCRMFactorServiceDetailID == Guid.Empty)
                sqlCom.Parameters.AddWithValue("@GCRMFactorServiceDetailID", DBNull.Value);
            else
                sqlCom.Parameters.AddWithValue("@GCRMFactorServiceDetailID", CRMFactorServiceDetailElement.GCRMFactorServiceDetailID);
            if (CRMFactorServiceDetailElement.GCRMFactorServiceID == null || CRMFactorServiceDetailElement.GCRMFactorServiceID == Guid.Empty)
                sqlCom.Parameters.AddWithValue("@GCRMFactorServiceID", DBNull.Value);
            else
                sqlCom.Parameters.AddWithValue("@GCRMFactorServiceID", CRMFactorServiceDetailElement.GCRMFactorServiceID);
            if (CRMFactorServiceDetailElement.GElementID == null || CRMFactorServiceDetailElement.GElementID == Guid.Empty)
                sqlCom.Parameters.AddWithValue("@GElementID", DBNull.Value);
            else
                sqlCom.Parameters.AddWithValue("@GElementID", CRMFactorServiceDetailElement.GElementID);
            // A byte value makes AddWithValue infer a tinyint parameter, and the two decimals
            // infer decimal parameters.
            sqlCom.Parameters.AddWithValue("@CalcKindCode", CRMFactorServiceDetailElement.CalcKindCode);
            sqlCom.Parameters.AddWithValue("@ElementPercent", CRMFactorServiceDetailElement.ElementPercent);
            sqlCom.Parameters.AddWithValue("@ElementPrice", CRMFactorServiceDetailElement.ElementPrice);
            if (CRMFactorServiceDetailElement.GCompanyID == null || CRMFactorServiceDetailElement.GCompanyID == Guid.Empty)
                sqlCom.Parameters.AddWithValue("@GCompanyID", DBNull.Value);
            else
                sqlCom.Parameters.AddWithValue("@GCompanyID", CRMFactorServiceDetailElement.GCompanyID);

            Guid newId;
            try
            {
                newId = new Guid(Convert.ToString(sqlCom.ExecuteScalar()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            
            return newId;
        }
        
        /// <summary>
        /// Returns the element with the given Guid, or null when the procedure returns no row. If
        /// it returns several rows, only the first is mapped, and the rest are discarded when the
        /// reader closes.
        /// </summary>
        public static CRMFactorServiceDetailElementModel Select(System.Guid gCRMFactorServiceDetailElementID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = "usp_CRMFactorServiceDetailElementSelect";
            sqlCom.CommandType = CommandType.StoredProcedure;

            sqlCom.Parameters.AddWithValue("@GCRMFactorServiceDetailElementID", gCRMFactorServiceDetailElementID);

            IDataReader reader = null;
            CRMFactorServiceDetailElementModel CRMFactorServiceDetailElement = null;
            try
            {
                reader = sqlCom.ExecuteReader();
                if (reader.Read())
                    CRMFactorServiceDetailElement = ConvertDataRowToObject(reader);
            }
            finally
            {
                // The reader is closed before CloseConnection, because a connection with an open
                // data reader cannot run another command unless MARS is enabled. This matters when
                // the caller reuses its connection and transaction afterwards.
                if (reader != null)
                    reader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            
            return CRMFactorServiceDetailElement;
        }
        
        /// <summary>
        /// Lists all elements whose parent key matches. An unmatched key gives an empty list, never
        /// null.
        /// </summary>
        public static List<CRMFactorServiceDetailElementModel> SelectByGCRMFactorServiceID(System.Guid gCRMFactorServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = "usp_CRMFactorServiceDetailElementSelectByGCRMFactorServiceID";
            sqlCom.CommandType = CommandType.StoredProcedure;

            sqlCom.Parameters.AddWithValue("@GCRMFactorServiceID", gCRMFactorServiceID);

            List<CRMFactorServiceDetailElementModel> CRMFactorServiceDetailElementList = new List<CRMFactorServiceDetailElementModel>();
            IDataReader reader = null;
            try
            {
                reader = sqlCom.ExecuteReader();
                while (reader.Read())
                    CRMFactorServiceDetailElementList.Add(ConvertDataRowToObject(reader));
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            
            return CRMFactorServiceDetailElementList;
        }
        
        /// <summary>
        /// Same pattern keyed by the detail row's Guid, giving the elements under one detail row.
        /// </summary>
        public static List<CRMFactorServiceDetailElementModel> SelectByGCRMFactorServiceDetailID(System.Guid gCRMFactorServiceDetailID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = "usp_CRMFactorServiceDetailElementSelectByGCRMFactorServiceDetailID";
            sqlCom.CommandType = CommandType.StoredProcedure;

            sqlCom.Parameters.AddWithValue("@GCRMFactorServiceDetailID", gCRMFactorServiceDetailID);

            List<CRMFactorServiceDetailElementModel> CRMFactorServiceDetailElementList = new List<CRMFactorServiceDetailElementModel>();
            IDataReader reader = null;
            try
            {
                reader = sqlCom.ExecuteReader();
                while (reader.Read())
                    CRMFactorServiceDetailElementList.Add(ConvertDataRowToObject(reader));
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            
            return CRMFactorServiceDetailElementList;
        }
        
        /// <summary>
        /// Runs the same procedure as SelectByGCRMFactorServiceID but through ExecuteScalar, so the
        /// result is the first column of the first row, not a count of rows. ExecuteScalar gives
        /// null when the procedure returns no rows and DBNull.Value when that cell is NULL. A
        /// caller can therefore test for null to learn whether the parent has any element.
        /// </summary>
        public static object SelectByGCRMFactorServiceIDTop(System.Guid gCRMFactorServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = "usp_CRMFactorServiceDetailElementSelectByGCRMFactorServiceID";
            sqlCom.CommandType = CommandType.StoredProcedure;

            sqlCom.Parameters.AddWithValue("@GCRMFactorServiceID", gCRMFactorServiceID);

            object count;
            try
            {
                // Only the first cell is read; the rest of the result set is discarded.
                count = sqlCom.ExecuteScalar();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            
            return count;
        }
        
        /// <summary>
        /// Same as SelectByGCRMFactorServiceIDTop but keyed by the detail Guid. Null means the
        /// procedure returned no row for that detail.
        /// </summary>
        public static object SelectByGCRMFactorServiceDetailIDTop(System.Guid gCRMFactorServiceDetailID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = "usp_CRMFactorServiceDetailElementSelectByGCRMFactorServiceDetailID";
            sqlCom.CommandType = CommandType.StoredProcedure;

            sqlCom.Parameters.AddWithValue("@GCRMFactorServiceDetailID", gCRMFactorServiceDetailID);

            object count;
            try
            {
                count = sqlCom.ExecuteScalar();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }

            return count;
        }
        /// <summary>
        /// Lists every element row the procedure returns, across all parents, because no filter
        /// parameter is passed.
        /// </summary>
        public static List<CRMFactorServiceDetailElementModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = "usp_CRMFactorServiceDetailElementSelectAll";
            sqlCom.CommandType = CommandType.StoredProcedure;
            
            List<CRMFactorServiceDetailElementModel> CRMFactorServiceDetailElementList = new List<CRMFactorServiceDetailElementModel>();
            IDataReader reader = null;
            try
            {
                reader = sqlCom.ExecuteReader();
                while (reader.Read())
                    CRMFactorServiceDetailElementList.Add(ConvertDataRowToObject(reader));
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            
            return CRMFactorServiceDetailElementList;
        }
        
        /// <summary>
        /// Returns the same procedure's result as ExecuteDataset builds it, skipping
        /// ConvertDataRowToObject. Callers therefore work with raw columns and DBNull values
        /// instead of model defaults.
        /// </summary>
        public static DataSet SelectAllByDataSet(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = "usp_CRMFactorServiceDetailElementSelectAll";
            sqlCom.CommandType = CommandType.StoredProcedure;
            
            DataSet CRMFactorServiceDetailElement = DorsanexConnectionManager.ExecuteDataset(sqlCom);
            DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            
            return CRMFactorServiceDetailElement;
        }
        
        /// <summary>
        /// Sends the integer CRMFactorServiceDetailElementID and every stored field, including the
        /// element's own Guid. Guid.Empty keys go as NULL exactly as in Insert, so a model whose
        /// GCRMFactorServiceDetailElementID was never set sends NULL for it.
        /// </summary>
        public static void Update(CRMFactorServiceDetailElementModel CRMFactorServiceDetailElement, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = "usp_CRMFactorServiceDetailElementUpdate";
            sqlCom.CommandType = CommandType.StoredProcedure;

            sqlCom.Parameters.AddWithValue("@CRMFactorServiceDetailElementID", CRMFactorServiceDetailElement.CRMFactorServiceDetailElementID);
            if (CRMFactorServiceDetailElement.GCRMFactorServiceDetailElementID == null || CRMFactorServiceDetailElement.GCRMFactorServiceDetailElementID == Guid.Empty)
                sqlCom.Parameters.AddWithValue("@GCRMFactorServiceDetailElementID", DBNull.Value);
            else
                sqlCom.Parameters.AddWithValue("@GCRMFactorServiceDetailElementID", CRMFactorServiceDetailElement.GCRMFactorServiceDetailElementID);
            if (CRMFactorServiceDetailElement.GCRMFactorServiceDetailID == null || CRMFactorServiceDetailElement.GCRMFactorServiceDetailID == Guid.Empty)
                sqlCom.Parameters.AddWithValue("@GCRMFactorServiceDetailID", DBNull.Value);
            else
                sqlCom.Parameters.AddWithValue("@GCRMFactorServiceDetailID", CRMFactorServiceDetailElement.GCRMFactorServiceDetailID);
            if (CRMFactorServiceDetailElement.GCRMFactorServiceID == null || CRMFactorServiceDetailElement.GCRMFactorServiceID == Guid.Empty)
                sqlCom.Parameters.AddWithValue("@GCRMFactorServiceID", DBNull.Value);
            else
                sqlCom.Parameters.AddWithValue("@GCRMFactorServiceID", CRMFactorServiceDetailElement.GCRMFactorServiceID);
            if (CRMFactorServiceDetailElement.GElementID == null || CRMFactorServiceDetailElement.GElementID == Guid.Empty)
                sqlCom.Parameters.AddWithValue("@GElementID", DBNull.Value);
            else
                sqlCom.Parameters.AddWithValue("@GElementID", CRMFactorServiceDetailElement.GElementID);
            // Same inferred types as in Insert: tinyint for CalcKindCode and decimal for the two
            // amounts.
            sqlCom.Parameters.AddWithValue("@CalcKindCode", CRMFactorServiceDetailElement.CalcKindCode);
            sqlCom.Parameters.AddWithValue("@ElementPercent", CRMFactorServiceDetailElement.ElementPercent);
            sqlCom.Parameters.AddWithValue("@ElementPrice", CRMFactorServiceDetailElement.ElementPrice);
            if (CRMFactorServiceDetailElement.GCompanyID == null || CRMFactorServiceDetailElement.GCompanyID == Guid.Empty)
                sqlCom.Parameters.AddWithValue("@GCompanyID", DBNull.Value);
            else
                sqlCom.Parameters.AddWithValue("@GCompanyID", CRMFactorServiceDetailElement.GCompanyID);

            try
            {
                sqlCom.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
        }
        
        /// <summary>
        /// Removes one element by its Guid. A Guid that matches nothing still returns normally,
        /// since the affected-row count from ExecuteNonQuery is not read.
        /// </summary>
        public static void Delete(System.Guid gCRMFactorServiceDetailElementID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = "usp_CRMFactorServiceDetailElementDelete";
            sqlCom.CommandType = CommandType.StoredProcedure;

            sqlCom.Parameters.AddWithValue("@GCRMFactorServiceDetailElementID", gCRMFactorServiceDetailElementID);

            try
            {
                sqlCom.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
        }
        
        /// <summary>
        /// Removes every element under one parent key in a single call.
        /// CRMFactorServiceDetailDAL.DeleteByGCRMFactorServiceID removes the detail rows for the
        /// same key.
        /// </summary>
        public static void DeleteByGCRMFactorServiceID(System.Guid gCRMFactorServiceID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = "usp_CRMFactorServiceDetailElementDeleteByGCRMFactorServiceID";
            sqlCom.CommandType = CommandType.StoredProcedure;

            sqlCom.Parameters.AddWithValue("@GCRMFactorServiceID", gCRMFactorServiceID);

            try
            {
                // When no element matches, ExecuteNonQuery simply affects zero rows and nothing is
                // raised.
                sqlCom.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
        }
        
        /// <summary>
        /// Removes every element under one detail row. The return value of ExecuteNonQuery is
        /// dropped, so no count of deleted rows reaches the caller.
        /// </summary>
        public static void DeleteByGCRMFactorServiceDetailID(System.Guid gCRMFactorServiceDetailID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = "usp_CRMFactorServiceDetailElementDeleteByGCRMFactorServiceDetailID";
            sqlCom.CommandType = CommandType.StoredProcedure;

            sqlCom.Parameters.AddWithValue("@GCRMFactorServiceDetailID", gCRMFactorServiceDetailID);

            try
            {
                sqlCom.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
        }
        
        
    }
}
