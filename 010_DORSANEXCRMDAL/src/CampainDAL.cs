/*
 * Reads and writes campaign rows. Insert, Update and Delete pass their values to stored
 * procedures. Select and SelectAll run the same inline query, which left-joins a Campain row to
 * CRMPriceList for the list's name and code, and map each row through ConvertDataRowToObject.
 * Every method hands its optional connection, transaction and database name to
 * DorsanexConnectionManager.ConfigureCommand. Each then passes the command's connection and the
 * transaction to CloseConnection in a finally block, so that step runs on success and on failure
 * alike.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    /// Class to Data Accress Layer for   [Campain]
    public sealed class CampainDAL
    {
        #region Internal & Private Methods
        /// <summary>
        /// Maps one reader row by column name, so both queries must alias the price-list columns as
        /// CRMPriceListName and CRMPriceListCode. Each Guid, int and decimal column is parsed from
        /// its text with no DBNull check, so a NULL in any of them throws. The four time columns
        /// stay strings.
        /// </summary>
        private static CampainModel ConvertDataRowToObject(System.Data.IDataReader iDataReader)
        {
            CampainModel _CampainModel = new CampainModel();
            
            _CampainModel.CampainID = int.Parse(iDataReader["CampainID"].ToString());
            _CampainModel.GCampainID = new Guid(iDataReader["GCampainID"].ToString());
            _CampainModel.Name = iDataReader["Name"].ToString();
            _CampainModel.GCampainTypeID = new Guid(iDataReader["GCampainTypeID"].ToString());
            _CampainModel.GCRMPriceListID = new Guid(iDataReader["GCRMPriceListID"].ToString());
            _CampainModel.status = int.Parse(iDataReader["status"].ToString());
            _CampainModel.AnswerCount = int.Parse(iDataReader["AnswerCount"].ToString());
            _CampainModel.Suggest = iDataReader["Suggest"].ToString();
            _CampainModel.AlmostStartTime = iDataReader["AlmostStartTime"].ToString();
            _CampainModel.AlmostFinishTime = iDataReader["AlmostFinishTime"].ToString();
            _CampainModel.RealStartTime = iDataReader["RealStartTime"].ToString();
            _CampainModel.RealFinishTime = iDataReader["RealFinishTime"].ToString();
            _CampainModel.Description = iDataReader["Description"].ToString();
            // decimal.Parse reads text that ToString produced under the same current culture, so a
            // value such as 1500.75 round-trips even where the decimal separator is a comma.
            _CampainModel.CostPishBini = decimal.Parse(iDataReader["CostPishBini"].ToString());
            _CampainModel.Budje = decimal.Parse(iDataReader["Budje"].ToString());
            _CampainModel.CRMPriceListName = iDataReader["CRMPriceListName"].ToString();
            _CampainModel.CRMPriceListCode = iDataReader["CRMPriceListCode"].ToString();
            return _CampainModel;
        }
        #endregion

        #region External Methods
        /// <summary>
        /// Sends the thirteen values to usp_CampainInsert and returns the Guid read from the first
        /// column of the first row the procedure yields. The caller passes no GCampainID, so the
        /// new key comes only from that result.
        /// </summary>
        public static Guid Insert(
            string name, Guid GCampainTypeID, Guid GCRMPriceListID, int status,
            int answerCount, string suggest, string almostStartTime, string almostFinishTime, string realStartTime,
            string realFinishTime, string description, decimal costPishBini, decimal budje,
            SqlConnection SqlCon = null, 
            SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CampainInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@Name", name);
            cmd.Parameters.AddWithValue("@GCampainTypeID", GCampainTypeID);
            cmd.Parameters.AddWithValue("@GCRMPriceListID", GCRMPriceListID);
            cmd.Parameters.AddWithValue("@status", status);
            cmd.Parameters.AddWithValue("@AnswerCount", answerCount);
            cmd.Parameters.AddWithValue("@Suggest", suggest);
            cmd.Parameters.AddWithValue("@AlmostStartTime", almostStartTime);
            cmd.Parameters.AddWithValue("@AlmostFinishTime", almostFinishTime);
            cmd.Parameters.AddWithValue("@RealStartTime", realStartTime);
            cmd.Parameters.AddWithValue("@RealFinishTime", realFinishTime);
            cmd.Parameters.AddWithValue("@Description", description);
            cmd.Parameters.AddWithValue("@CostPishBini", costPishBini);
            cmd.Parameters.AddWithValue("@Budje", budje);
            // gRes is assigned only inside try; the compiler accepts the later return because an
            // exception there leaves the method before the return is reached.
            Guid gRes;
            try
            {
                // If the procedure returns no result, ExecuteScalar gives null and ToString throws
                // NullReferenceException; text that is not a Guid throws FormatException. In both
                // cases finally still runs.
                gRes = new Guid(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return gRes;
        }

        /// <summary>
        /// Returns the campaign whose GCampainID matches, or null when no row comes back. If
        /// several rows came back, only the first would be mapped.
        /// </summary>
        public static CampainModel Select(Guid GCampainID,
            SqlConnection SqlCon = null,
            SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // LEFT OUTER JOIN keeps a campaign whose price list has no match. Its CRMPriceListName
            // and CRMPriceListCode then come back NULL and are read through ToString without a
            // guard.
            cmd.CommandText = @"SELECT dbo.Campain.CampainID, dbo.Campain.GCampainID, dbo.Campain.Name, dbo.Campain.GCampainTypeID, dbo.Campain.GCRMPriceListID,
                      dbo.Campain.Budje, dbo.Campain.CostPishBini, dbo.Campain.RealFinishTime, dbo.Campain.Description, dbo.Campain.RealStartTime, dbo.Campain.AlmostFinishTime, 
                      dbo.Campain.AlmostStartTime, dbo.Campain.AnswerCount, dbo.Campain.Suggest, dbo.Campain.status, 
                      dbo.CRMPriceList.Name AS CRMPriceListName, dbo.CRMPriceList.Code AS CRMPriceListCode
                    FROM         dbo.Campain LEFT OUTER JOIN dbo.CRMPriceList ON dbo.Campain.GCRMPriceListID = dbo.CRMPriceList.GCRMPriceListID
                    WHERE     (dbo.Campain.GCampainID = @GCampainID)";
            // The id goes in as a parameter rather than being concatenated into the SQL text.
            cmd.Parameters.AddWithValue("@GCampainID", GCampainID);
            IDataReader myDataRead = null;
            CampainModel _CampainModel = null;
            try
            {
                myDataRead = cmd.ExecuteReader();
                if (myDataRead.Read())
                    _CampainModel = ConvertDataRowToObject(myDataRead);
            }
            finally
            {
                if (myDataRead != null)
                    myDataRead.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return _CampainModel;
        }

        /// <summary>
        /// Returns all campaigns with the same columns and join as Select but no WHERE clause; an
        /// empty table gives an empty list, never null. The two query texts must be changed
        /// together, since ConvertDataRowToObject expects the same column names from both.
        /// </summary>
        public static List<CampainModel> SelectAll(
            SqlConnection SqlCon = null,
            SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = @"SELECT dbo.Campain.CampainID, dbo.Campain.GCampainID, dbo.Campain.Name, dbo.Campain.GCampainTypeID, dbo.Campain.GCRMPriceListID,
                      dbo.Campain.Budje, dbo.Campain.CostPishBini, dbo.Campain.RealFinishTime, dbo.Campain.Description, dbo.Campain.RealStartTime, dbo.Campain.AlmostFinishTime, 
                      dbo.Campain.AlmostStartTime, dbo.Campain.AnswerCount, dbo.Campain.Suggest, dbo.Campain.status, 
                      dbo.CRMPriceList.Name AS CRMPriceListName, dbo.CRMPriceList.Code AS CRMPriceListCode
                FROM         dbo.Campain LEFT OUTER JOIN dbo.CRMPriceList ON dbo.Campain.GCRMPriceListID = dbo.CRMPriceList.GCRMPriceListID";
            List<CampainModel> lstCampainModels = new List<CampainModel>();
            IDataReader myDataRead = null;
            try
            {
                myDataRead = cmd.ExecuteReader();
                while (myDataRead.Read())
                    lstCampainModels.Add(ConvertDataRowToObject(myDataRead));
            }
            finally
            {
                if (myDataRead != null)
                    myDataRead.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return lstCampainModels;
        }

        /// <summary>
        /// Sends GCampainID plus the same thirteen values as Insert to usp_CampainUpdate. The
        /// method has no way to leave a field out, so a caller changing one field must still supply
        /// values for all the others.
        /// </summary>
        public static void Update(
            Guid GCampainID, string name, Guid GCampainTypeID, Guid GCRMPriceListID, int status,
            int answerCount, string suggest, string almostStartTime, string almostFinishTime, string realStartTime,
            string realFinishTime, string description, decimal costPishBini, decimal budje,
            SqlConnection SqlCon = null, 
            SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CampainUpdate";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCampainID", GCampainID);
            cmd.Parameters.AddWithValue("@Name", name);
            cmd.Parameters.AddWithValue("@GCampainTypeID", GCampainTypeID);
            cmd.Parameters.AddWithValue("@GCRMPriceListID", GCRMPriceListID);
            cmd.Parameters.AddWithValue("@status", status);
            cmd.Parameters.AddWithValue("@AnswerCount", answerCount);
            cmd.Parameters.AddWithValue("@Suggest", suggest);
            cmd.Parameters.AddWithValue("@AlmostStartTime", almostStartTime);
            cmd.Parameters.AddWithValue("@AlmostFinishTime", almostFinishTime);
            cmd.Parameters.AddWithValue("@RealStartTime", realStartTime);
            cmd.Parameters.AddWithValue("@RealFinishTime", realFinishTime);
            cmd.Parameters.AddWithValue("@Description", description);
            cmd.Parameters.AddWithValue("@CostPishBini", costPishBini);
            cmd.Parameters.AddWithValue("@Budje", budje);
            try
            {
                // The affected-row count is discarded, so an id that matches nothing is not
                // reported to the caller.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Calls usp_CampainDelete with the id. As with Update, the caller learns nothing about
        /// whether a row matched.
        /// </summary>
        public static void Delete(Guid GCampainID,
            SqlConnection SqlCon = null, 
            SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CampainDelete";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCampainID", GCampainID);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }
        #endregion

    }
}
