/*
 * Reads, upserts and deletes customer satisfaction results. Each result ties a parameter
 * (GCSParamID) to a tour detail (GCSTourDetailID) and carries a numeric score, a description and
 * audit fields. Reads come either from View_CustomerSatisfactionResult or, per tour detail, from a
 * query that lists every parameter left-joined to that detail's results. Both paths feed the same
 * ConvertDataRowToObject, so any query used with it must return all the columns that method reads.
 * Each public method gets a command from DorsanexConnectionManager.ConfigureCommand and returns
 * the connection through CloseConnection in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    public sealed class CustomerSatisfactionResultDAL
    {
        /// <summary>
        /// Builds a model from the current row. The GUID and int columns are checked for DBNull
        /// because the left join in SelectByGCSTourDetailID returns nulls for parameters that have
        /// no result, and null fields keep whatever default the model sets. The string columns are
        /// not guarded because ToString on DBNull yields an empty string rather than throwing. The
        /// dates stay as text. A column missing from the row makes the reader indexer throw.
        /// </summary>
        private static CustomerSatisfactionResultModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CustomerSatisfactionResultModel iCustomerSatisfactionResultModel = new CustomerSatisfactionResultModel();
            if (iDataReader["GCSResultID"] != DBNull.Value)
                iCustomerSatisfactionResultModel.GCSResultID = new Guid(iDataReader["GCSResultID"].ToString());
            if (iDataReader["GCSParamID"] != DBNull.Value)
                iCustomerSatisfactionResultModel.GCSParamID = new Guid(iDataReader["GCSParamID"].ToString());
            iCustomerSatisfactionResultModel.CSTitle = iDataReader["CSTitle"].ToString();
            if (iDataReader["GCSTourDetailID"] != DBNull.Value)
                iCustomerSatisfactionResultModel.GCSTourDetailID = new Guid(iDataReader["GCSTourDetailID"].ToString());
            iCustomerSatisfactionResultModel.RegDate = iDataReader["RegDate"].ToString();
            if (iDataReader["Result"] != DBNull.Value)
                iCustomerSatisfactionResultModel.Result = int.Parse(iDataReader["Result"].ToString());
            iCustomerSatisfactionResultModel.ResultDesc = iDataReader["ResultDesc"].ToString();
            if (iDataReader["CreatedBy"] != DBNull.Value)
                iCustomerSatisfactionResultModel.CreatedBy = new Guid(iDataReader["CreatedBy"].ToString());
            iCustomerSatisfactionResultModel.CreatedByName = iDataReader["CreatedByName"].ToString();
            iCustomerSatisfactionResultModel.CreatedDate = iDataReader["CreatedDate"].ToString();
            if (iDataReader["LastUpdatedBy"] != DBNull.Value)
                iCustomerSatisfactionResultModel.LastUpdatedBy = new Guid(iDataReader["LastUpdatedBy"].ToString());
            iCustomerSatisfactionResultModel.LastUpdatedByName = iDataReader["LastUpdatedByName"].ToString();
            iCustomerSatisfactionResultModel.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();
            return iCustomerSatisfactionResultModel;
        }

        /// <summary>
        /// Returns null if the view has no row with this key. Only the first matching row is
        /// mapped.
        /// </summary>
        public static CustomerSatisfactionResultModel Select(Guid GCSResultID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand iSqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            iSqlCommand.CommandText = "SELECT * FROM View_CustomerSatisfactionResult WHERE GCSResultID = @GCSResultID";
            iSqlCommand.Parameters.AddWithValue("@GCSResultID", GCSResultID);
            IDataReader iDataReader = null;
            CustomerSatisfactionResultModel iCustomerSatisfactionResultModel = null;
            try
            {
                iDataReader = iSqlCommand.ExecuteReader();
                if (iDataReader.Read())
                    iCustomerSatisfactionResultModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(iSqlCommand.Connection, sqlTran);
            }
            return iCustomerSatisfactionResultModel;
        }

        /// <summary>
        /// Returns every row of the view, or an empty list when there are none.
        /// </summary>
        public static List<CustomerSatisfactionResultModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand iSqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            iSqlCommand.CommandText = "SELECT * From View_CustomerSatisfactionResult";
            List<CustomerSatisfactionResultModel> lstCustomerSatisfactionResultModel = new List<CustomerSatisfactionResultModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = iSqlCommand.ExecuteReader();
                while (iDataReader.Read())
                    lstCustomerSatisfactionResultModel.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(iSqlCommand.Connection, sqlTran);
            }
            return lstCustomerSatisfactionResultModel;
        }

        /// <summary>
        /// Saves each model in the list with one statement per model: an existing GCSResultID is
        /// updated, anything else is inserted. An empty list runs nothing, but the connection is
        /// still closed. Rows are written one at a time, so if a later row throws, earlier rows
        /// stay written unless the caller's transaction is rolled back.
        /// </summary>
        public static void Insert_Update(List<CustomerSatisfactionResultModel> LstCustomerSatisfactionResult, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand iSqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // The update branch leaves CreatedBy and CreatedDate untouched. The insert branch uses
            // NEWID() instead of the supplied @GCSResultID and ignores the LastUpdated parameters.
            // The new key is never read back, so the model still holds the ID it was passed with.
            iSqlCommand.CommandText = @"IF EXISTS (SELECT TOP 1 1 FROM CustomerSatisfactionResult WHERE [GCSResultID] = @GCSResultID)
BEGIN
    UPDATE [dbo].[CustomerSatisfactionResult]
    SET 
         [GCSTourDetailID] = @GCSTourDetailID
        ,[RegDate] = @RegDate
        ,[GCSParamID] = @GCSParamID
        ,[Result] = @Result
        ,[ResultDesc] = @ResultDesc
        ,[LastUpdatedBy] = @LastUpdatedBy
        ,[LastUpdatedDate] = @LastUpdatedDate
    WHERE [GCSResultID] = @GCSResultID 
END
ELSE
BEGIN
    INSERT INTO [dbo].[CustomerSatisfactionResult]
    (
        GCSResultID,
        GCSTourDetailID,
        RegDate,
        GCSParamID,
        Result,
        ResultDesc,
        CreatedBy,
        CreatedDate
    )
    VALUES
    (
        NEWID(),
        @GCSTourDetailID,
        @RegDate,
        @GCSParamID,
        @Result,
        @ResultDesc,
        @CreatedBy,
        @CreatedDate
    )
END";
            try
            {
                foreach (CustomerSatisfactionResultModel iCustomerSatisfactionResultModel in LstCustomerSatisfactionResult)
                {
                    // The command object is reused for every model, so the previous model's
                    // parameters are cleared first. Without this, AddWithValue would add a second
                    // parameter with the same name.
                    iSqlCommand.Parameters.Clear();
                    iSqlCommand.Parameters.AddWithValue("@GCSResultID", iCustomerSatisfactionResultModel.GCSResultID);
                    iSqlCommand.Parameters.AddWithValue("@GCSTourDetailID", iCustomerSatisfactionResultModel.GCSTourDetailID);
                    iSqlCommand.Parameters.AddWithValue("@RegDate", iCustomerSatisfactionResultModel.RegDate);
                    iSqlCommand.Parameters.AddWithValue("@GCSParamID", iCustomerSatisfactionResultModel.GCSParamID);
                    iSqlCommand.Parameters.AddWithValue("@Result", iCustomerSatisfactionResultModel.Result);
                    iSqlCommand.Parameters.AddWithValue("@ResultDesc", iCustomerSatisfactionResultModel.ResultDesc);
                    iSqlCommand.Parameters.AddWithValue("@CreatedBy", iCustomerSatisfactionResultModel.CreatedBy);
                    iSqlCommand.Parameters.AddWithValue("@CreatedDate", iCustomerSatisfactionResultModel.CreatedDate);
                    iSqlCommand.Parameters.AddWithValue("@LastUpdatedBy", iCustomerSatisfactionResultModel.LastUpdatedBy);
                    iSqlCommand.Parameters.AddWithValue("@LastUpdatedDate", iCustomerSatisfactionResultModel.LastUpdatedDate);
                    // All ten parameters are bound on every pass, even though each branch of the
                    // batch uses only some of them.
                    iSqlCommand.ExecuteNonQuery();
                }
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(iSqlCommand.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Removes one result row. No row count is checked, so an unknown ID is silently ignored.
        /// </summary>
        public static void Delete(Guid GCSResultID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand iSqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            iSqlCommand.CommandText = "DELETE FROM [CustomerSatisfactionResult] WHERE [GCSResultID] = @GCSResultID ";
            iSqlCommand.Parameters.AddWithValue("@GCSResultID", GCSResultID);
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
        /// Returns one model per parameter in CustomerSatisfactionParams, whether or not this tour
        /// detail has a result for it. The tour-detail filter sits inside the derived table, so
        /// parameters without a result keep their row with null result columns instead of being
        /// dropped. For example, with 3 parameters and 1 answered, the list holds 3 models, and 2
        /// of them carry only GCSParamID and CSTitle. A parameter with two results for the same
        /// tour detail appears twice.
        /// </summary>
        public static List<CustomerSatisfactionResultModel> SelectByGCSTourDetailID(Guid GCSTourDetailID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand iSqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // The creator and last editor names come from two separate joins to TUA_User on
            // GuCode. Both joins are outer, so a missing user gives a null name rather than
            // dropping the result.
            iSqlCommand.CommandText = @"SELECT dbo.CustomerSatisfactionParams.GCSParamID, dbo.CustomerSatisfactionParams.CSTitle, CSResult.GCSResultID, CSResult.GCSTourDetailID, CSResult.RegDate, CSResult.Result, 
       CSResult.ResultDesc, CSResult.CreatedBy, CSResult.CreatedDate, CSResult.LastUpdatedBy, CSResult.LastUpdatedDate, CSResult.CreatedByName, CSResult.LastUpdatedByName
FROM  dbo.CustomerSatisfactionParams LEFT OUTER JOIN 
	(SELECT CustomerSatisfactionResult.*, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName
     FROM   dbo.CustomerSatisfactionResult LEFT OUTER JOIN
			dbo.TUA_User ON CustomerSatisfactionResult.CreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
			dbo.TUA_User AS TUA_User_1 ON CustomerSatisfactionResult.LastUpdatedBy = TUA_User_1.GuCode
	 WHERE GCSTourDetailID = @GCSTourDetailID) AS CSResult ON CSResult.GCSParamID = dbo.CustomerSatisfactionParams.GCSParamID";
            iSqlCommand.Parameters.AddWithValue("@GCSTourDetailID", GCSTourDetailID);
            IDataReader iDataReader = null;
            List<CustomerSatisfactionResultModel> lstCustomerSatisfactionResult = new List<CustomerSatisfactionResultModel>();
            try
            {
                iDataReader = iSqlCommand.ExecuteReader();
                while (iDataReader.Read())
                {
                    lstCustomerSatisfactionResult.Add(ConvertDataRowToObject(iDataReader));
                }
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(iSqlCommand.Connection, sqlTran);
            }
            return lstCustomerSatisfactionResult;
        }
    }
}
