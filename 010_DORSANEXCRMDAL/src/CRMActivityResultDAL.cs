/*
 * Reads and writes rows of dbo.CRMActivityResult, each holding a GUID key and a title, through
 * static methods. Each method builds one SqlCommand from
 * DorsanexConnectionManager.ConfigureCommand, using the caller's optional connection, transaction
 * and database name. Each one runs its SQL inside try and passes the command's connection and the
 * transaction to CloseConnection in finally, so that step happens even when the query throws. The
 * read methods map rows through ConvertDataRowToObject. Delete refuses to remove a result that any
 * CRMActivity row still references.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;
#endregion

namespace DORSANEX.CRMDAL
{
    public sealed class CRMActivityResultDAL
    {
        /// <summary>
        /// Maps the reader's current row, so the caller must already have called Read() and got
        /// true. Both columns are read as text. A NULL title therefore becomes an empty string,
        /// while a NULL key gives an empty string that the Guid constructor rejects.
        /// </summary>
        private static CRMActivityResultModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var sCRMActivityResult = new CRMActivityResultModel();
            
            sCRMActivityResult.GCRMActivityResultID = new Guid(iDataReader["GCRMActivityResultID"].ToString());           
            sCRMActivityResult.CRMActivityResultTitle = iDataReader["CRMActivityResultTitle"].ToString();
            
            return sCRMActivityResult;
        }

        /// <summary>
        /// The server creates the key with newid(), and the final SELECT returns it. The caller
        /// gets the new ID from the same round trip.
        /// </summary>
        public static Guid Insert(string CRMActivityResultTitle, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
           
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = @"Declare @GCRMActivityResultID uniqueidentifier 

SET @GCRMActivityResultID = newid()

INSERT INTO [dbo].[CRMActivityResult]
            ([GCRMActivityResultID]
            ,[CRMActivityResultTitle])
        VALUES
            (@GCRMActivityResultID, @CRMActivityResultTitle) 
SELECT @GCRMActivityResultID AS Id ";
            sqlCom.Parameters.AddWithValue("@CRMActivityResultTitle", CRMActivityResultTitle);
            Guid result;
            try
            {
                // ExecuteScalar yields the Id column of the first result row. Its text form is
                // parsed back into a Guid.
                result = new Guid(sqlCom.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            return result;
        }

        /// <summary>
        /// Returns null when no row has the given ID. Only the first row read is mapped.
        /// </summary>
        public static CRMActivityResultModel Select(Guid GCRMActivityResultID, SqlConnection SqlCon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = "SELECT * FROM dbo.CRMActivityResult WHERE (GCRMActivityResultID = @GCRMActivityResultID)";
            sqlCom.Parameters.AddWithValue("@GCRMActivityResultID", GCRMActivityResultID);
            IDataReader iDataReader = null;
            CRMActivityResultModel sCRMActivityResult = null;
            try
            {
                iDataReader = sqlCom.ExecuteReader();
                if (iDataReader.Read())
                    sCRMActivityResult = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                // The reader is closed before the connection is handed back, and only if
                // ExecuteReader got far enough to create it.
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            return sCRMActivityResult;
        }

        /// <summary>
        /// Returns an empty list, not null, when the table has no rows.
        /// </summary>
        public static List<CRMActivityResultModel> SelectAll(SqlConnection SqlCon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText = "SELECT * FROM dbo.CRMActivityResult";
            IDataReader iDataReader = null;
            var lstCRMActivityResult = new List<CRMActivityResultModel>();
            try
            {
                iDataReader = sqlCom.ExecuteReader();
                while (iDataReader.Read())
                    lstCRMActivityResult.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            return lstCRMActivityResult;
        }

        /// <summary>
        /// Changes only the title. An ID that matches no row updates nothing and raises no error,
        /// because the affected-row count is discarded.
        /// </summary>
        public static void Update(Guid GCRMActivityResultID, string CRMActivityResultTitle, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText =
                @"UPDATE [dbo].[CRMActivityResult] Set [CRMActivityResultTitle] = @CRMActivityResultTitle Where [GCRMActivityResultID] = @GCRMActivityResultID";
            sqlCom.Parameters.AddWithValue("@GCRMActivityResultID", GCRMActivityResultID);
            sqlCom.Parameters.AddWithValue("@CRMActivityResultTitle", CRMActivityResultTitle);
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
        /// Returns -1 and deletes nothing while any CRMActivity row still uses this result.
        /// Otherwise it deletes the row and returns 1. The 1 is returned even when no row had that
        /// ID.
        /// </summary>
        public static int Delete(Guid GCRMActivityResultID, SqlConnection SqlCon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCom.CommandText =
                @" IF EXISTS (SELECT TOP 1 1 FROM CRMActivity WHERE GCRMActivityResultID = @GCRMActivityResultID)
BEGIN
        SELECT -1
        RETURN 
END
DELETE FROM [CRMActivityResult] Where [GCRMActivityResultID] = @GCRMActivityResultID
    SELECT 1 ";
            sqlCom.Parameters.AddWithValue("@GCRMActivityResultID", GCRMActivityResultID);
            int result;
            try
            {
                // Whichever SELECT ran supplies the single value, -1 or 1, which is parsed from
                // its text form into an int.
                result = int.Parse(sqlCom.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            return result;
        }
    }
}
