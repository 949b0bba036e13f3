/*
 * Saves and loads daily work reports whose GEghdamTypesID, GCRMActivityID, Cost and darsadpishraft
 * columns may be null. Insert, Update and Delete go through usp_DailyWorkReport* stored
 * procedures. Select and SelectAll instead run inline SQL that left-joins CRMActivity and
 * EghdamTypes, so each report comes back with CRMActivityTitle and the EghdamTypes Name. The
 * joined rows are mapped by ConvertDataRowToObjectNew. Every method takes an optional connection,
 * transaction and database name, and returns the connection through CloseConnection in a finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;
namespace DORSANEX.CRMDAL
{
    public sealed class DailyWorkReportDAL
    {
        /// <summary>
        /// Maps only the DailyWorkReport table's own columns. The int key, the report Guid and the
        /// text columns are read unguarded. The two link Guids, Cost and darsadpishraft are skipped
        /// when they are DBNull and stay unassigned.
        /// </summary>
        static DailyWorkReportModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            DailyWorkReportModel res = new DailyWorkReportModel();
			res.DailyWorkReportID = int.Parse(iDataReader["DailyWorkReportID"].ToString());
			res.GDailyWorkReportID = new Guid(iDataReader["GDailyWorkReportID"].ToString());
			res.Date = iDataReader["Date"].ToString();
            if (iDataReader["GEghdamTypesID"] != DBNull.Value) res.GEghdamTypesID = new Guid(iDataReader["GEghdamTypesID"].ToString());
            if (iDataReader["GCRMActivityID"] != DBNull.Value) res.GCRMActivityID = new Guid(iDataReader["GCRMActivityID"].ToString());
			res.StartTime = iDataReader["StartTime"].ToString();
			res.FinishTime = iDataReader["FinishTime"].ToString();
			res.UsefullTime = iDataReader["UsefullTime"].ToString();
			res.EghdamDescription = iDataReader["EghdamDescription"].ToString();
            // The DBNull check has to come first, because a null Cost would become an empty string
            // that decimal.Parse rejects.
            if (iDataReader["Cost"] != DBNull.Value) res.Cost = decimal.Parse(iDataReader["Cost"].ToString());
            if (iDataReader["darsadpishraft"] != DBNull.Value) res.darsadpishraft = decimal.Parse(iDataReader["darsadpishraft"].ToString());
            return res;
        }
        /// <summary>
        /// Performs the same mapping and also fills EghdamTypesName from the Name column and
        /// CRMActivityTitle, so the reader must come from one of the joined queries below. When a
        /// link Guid is null or points to no row, the left joins return DBNull for those two
        /// columns, and ToString turns that into empty strings.
        /// </summary>
        static DailyWorkReportModel ConvertDataRowToObjectNew(IDataReader iDataReader)
        {
            DailyWorkReportModel res = new DailyWorkReportModel();
            res.GDailyWorkReportID = new Guid(iDataReader["GDailyWorkReportID"].ToString());
            res.DailyWorkReportID = int.Parse(iDataReader["DailyWorkReportID"].ToString());
            res.Date = iDataReader["Date"].ToString();
            if (iDataReader["GEghdamTypesID"] != DBNull.Value) res.GEghdamTypesID = new Guid(iDataReader["GEghdamTypesID"].ToString());
            if (iDataReader["GCRMActivityID"] != DBNull.Value) res.GCRMActivityID = new Guid(iDataReader["GCRMActivityID"].ToString());
            res.StartTime = iDataReader["StartTime"].ToString();
            res.FinishTime = iDataReader["FinishTime"].ToString();
            res.UsefullTime = iDataReader["UsefullTime"].ToString();
            res.EghdamDescription = iDataReader["EghdamDescription"].ToString();
            if (iDataReader["Cost"] != DBNull.Value) res.Cost = decimal.Parse(iDataReader["Cost"].ToString());
            if (iDataReader["darsadpishraft"] != DBNull.Value) res.darsadpishraft = decimal.Parse(iDataReader["darsadpishraft"].ToString());
           
            res.EghdamTypesName = iDataReader["Name"].ToString();
            res.CRMActivityTitle = iDataReader["CRMActivityTitle"].ToString();
            return res;
        }
        /// <summary>
        /// Returns the new report's Guid from the procedure's scalar result. A null result throws
        /// on ToString and non-Guid text throws FormatException; in both cases the finally block
        /// still hands the connection to CloseConnection.
        /// </summary>
        public static Guid Insert(string date, Guid GeghdamTypesID, Guid GcRMActivityID, string startTime, string finishTime, string usefullTime, string eghdamDescription, decimal cost, decimal darsadpishraft, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
			SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
			cmd.CommandText = "usp_DailyWorkReportInsert";
			cmd.CommandType = CommandType.StoredProcedure;
			// Date, StartTime, FinishTime and UsefullTime are all sent as strings, so their format
			// is whatever the caller produced.
			cmd.Parameters.AddWithValue("@Date", date);
			cmd.Parameters.AddWithValue("@GEghdamTypesID", GeghdamTypesID);
			cmd.Parameters.AddWithValue("@GCRMActivityID", GcRMActivityID);
			cmd.Parameters.AddWithValue("@StartTime", startTime);
			cmd.Parameters.AddWithValue("@FinishTime", finishTime);
			cmd.Parameters.AddWithValue("@UsefullTime", usefullTime);
			cmd.Parameters.AddWithValue("@EghdamDescription", eghdamDescription);
            cmd.Parameters.AddWithValue("@Cost", cost);
            cmd.Parameters.AddWithValue("@darsadpishraft", darsadpishraft);
            Guid GdailyWorkReportID;
            try
            {
                GdailyWorkReportID = new Guid(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return GdailyWorkReportID;
		}
        /// <summary>
        /// Uses inline SQL instead of a procedure so that the joined names come back with the
        /// report. Returns null when no report has that Guid. The left joins keep the report even
        /// when its activity or EghdamTypes row is missing.
        /// </summary>
        public static DailyWorkReportModel Select(Guid GdailyWorkReportID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
			SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // If either joined table held more than one row for the same key, the report would
            // appear several times, and only the first such row would be mapped.
            cmd.CommandText = @"SELECT    dbo.DailyWorkReport.GDailyWorkReportID, dbo.DailyWorkReport.DailyWorkReportID, dbo.DailyWorkReport.Date, dbo.DailyWorkReport.GEghdamTypesID, dbo.DailyWorkReport.GCRMActivityID, 
                                                  dbo.DailyWorkReport.StartTime, dbo.DailyWorkReport.FinishTime, dbo.DailyWorkReport.UsefullTime, dbo.DailyWorkReport.EghdamDescription, 
                                                  dbo.DailyWorkReport.Cost, dbo.DailyWorkReport.darsadpishraft, dbo.EghdamTypes.Name, dbo.CRMActivity.CRMActivityTitle
                            FROM         dbo.DailyWorkReport LEFT OUTER JOIN
                                                  dbo.CRMActivity ON dbo.DailyWorkReport.GCRMActivityID = dbo.CRMActivity.GCRMActivityID LEFT OUTER JOIN
                                                  dbo.EghdamTypes ON dbo.DailyWorkReport.GEghdamTypesID = dbo.EghdamTypes.GEghdamTypesID
                            WHERE     (dbo.DailyWorkReport.GDailyWorkReportID = @GDailyWorkReportID)";
			cmd.Parameters.AddWithValue("@GDailyWorkReportID", GdailyWorkReportID);
            IDataReader reader = null;
            
            DailyWorkReportModel res = null;
            try
            {
                reader = cmd.ExecuteReader();
                if (reader.Read()) res = ConvertDataRowToObjectNew(reader);
            }
            finally
            {
                // The reader is closed before the connection is handed back, and it is null only
                // when ExecuteReader threw.
                if (reader != null)
                    reader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return res;
		}
        /// <summary>
        /// Runs the same joined query with no WHERE clause and no ORDER BY, so it returns every
        /// report in whatever order the server picks. An empty table yields an empty list.
        /// </summary>
        public static List<DailyWorkReportModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
			SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = @"SELECT     dbo.DailyWorkReport.GDailyWorkReportID,dbo.DailyWorkReport.DailyWorkReportID, dbo.DailyWorkReport.Date, dbo.DailyWorkReport.GEghdamTypesID, dbo.DailyWorkReport.GCRMActivityID, 
                                              dbo.DailyWorkReport.StartTime, dbo.DailyWorkReport.FinishTime, dbo.DailyWorkReport.UsefullTime, dbo.DailyWorkReport.EghdamDescription, 
                                              dbo.DailyWorkReport.Cost, dbo.DailyWorkReport.darsadpishraft, dbo.EghdamTypes.Name, dbo.CRMActivity.CRMActivityTitle
                        FROM         dbo.DailyWorkReport LEFT OUTER JOIN
                                              dbo.CRMActivity ON dbo.DailyWorkReport.GCRMActivityID = dbo.CRMActivity.GCRMActivityID LEFT OUTER JOIN
                                              dbo.EghdamTypes ON dbo.DailyWorkReport.GEghdamTypesID = dbo.EghdamTypes.GEghdamTypesID";
            List<DailyWorkReportModel> res = new List<DailyWorkReportModel>();
            IDataReader reader = null;
            try
            {
                reader = cmd.ExecuteReader();
                while (reader.Read()) res.Add(ConvertDataRowToObjectNew(reader));
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return res;
		}
        /// <summary>
        /// Overwrites every editable field of the report named by GdailyWorkReportID through the
        /// procedure. DailyWorkReportID itself is not sent, and the affected-row count is not
        /// returned.
        /// </summary>
        public static void Update(Guid GdailyWorkReportID, string date, Guid GeghdamTypesID, Guid GcRMActivityID, string startTime, string finishTime, string usefullTime, string eghdamDescription, decimal cost, decimal darsadpishraft, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
			SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
			cmd.CommandText = "usp_DailyWorkReportUpdate";
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.AddWithValue("@GDailyWorkReportID", GdailyWorkReportID);
			cmd.Parameters.AddWithValue("@Date", date);
			cmd.Parameters.AddWithValue("@GEghdamTypesID", GeghdamTypesID);
			cmd.Parameters.AddWithValue("@GCRMActivityID", GcRMActivityID);
			cmd.Parameters.AddWithValue("@StartTime", startTime);
			cmd.Parameters.AddWithValue("@FinishTime", finishTime);
			cmd.Parameters.AddWithValue("@UsefullTime", usefullTime);
			cmd.Parameters.AddWithValue("@EghdamDescription", eghdamDescription);
            cmd.Parameters.AddWithValue("@Cost", cost);
            cmd.Parameters.AddWithValue("@darsadpishraft", darsadpishraft);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
		}
        /// <summary>
        /// Removes one report by its Guid through the stored procedure. As with Update, the row
        /// count is discarded.
        /// </summary>
        public static void Delete(Guid GdailyWorkReportID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
			SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
			cmd.CommandText = "usp_DailyWorkReportDelete";
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.AddWithValue("@GDailyWorkReportID", GdailyWorkReportID);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
		}
    }
}
