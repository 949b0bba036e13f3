/*
 * Reads and writes CenterBaseSharingMaster rows, each tying one center to a year and month; detail
 * rows point to a master through its GCenterBaseSharingMasterId. Most methods call stored
 * procedures. DeleteByMonths builds an inline DELETE whose IN list gets one parameter per month.
 * DeleteByMonths removes only master rows. Callers removing both must first run
 * CenterBaseSharingDetailDAL.DeleteByMonth, whose filter looks the masters up. Each method gets
 * its command from ConfigureCommand and hands the connection back through CloseConnection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;


namespace DORSANEX.IndustrialAccDAL
{
    public sealed class CenterBaseSharingMasterDAL
    {
        #region ConvertDataRowToObject

        /// <summary>
        /// Maps a master row. Every column is parsed with no NULL check, and Month must fit in a
        /// byte (0 to 255) or byte.Parse throws.
        /// </summary>
        private static CenterBaseSharingMasterModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var obj = new CenterBaseSharingMasterModel();
            obj.CenterBaseSharingMasterId = int.Parse(iDataReader["CenterBaseSharingMasterId"].ToString());
            obj.GCenterBaseSharingMasterId = new Guid(iDataReader["GCenterBaseSharingMasterId"].ToString());
            obj.GCbID = new Guid(iDataReader["GCbID"].ToString());
            obj.CbCode = iDataReader["CbCode"].ToString();
            obj.CbName = iDataReader["CbName"].ToString();
            obj.Month = byte.Parse(iDataReader["Month"].ToString());
            obj.yYear = int.Parse(iDataReader["yYear"].ToString());
            return obj;
        }

        #endregion

        #region Insert

        /// <summary>
        /// Creates a master for the center, year and month and returns the GUID in the procedure's
        /// first result column. The return inside try still runs the finally, so the connection is
        /// handed back on success and on failure.
        /// </summary>
        public static Guid Insert(Guid GCbID,
                                int yYear,
                                byte Month,
                                SqlConnection sqlcon = null,
                                SqlTransaction sqlTran = null,
                                string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_CenterBaseSharingMasterInsert";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GCbID", GCbID);
            command.Parameters.AddWithValue("@yYear", yYear);
            command.Parameters.AddWithValue("@Month", Month);
            try
            {
                return new Guid(command.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
        }

        #endregion

        #region Select

        /// <summary>
        /// Loads one master by its GUID, or returns null when the procedure yields no row.
        /// </summary>
        public static CenterBaseSharingMasterModel Select(Guid GcenterBaseSharingMasterId,
                                                              SqlConnection sqlcon = null,
                                                              SqlTransaction sqlTran = null,
                                                              string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_CenterBaseSharingMasterSelect";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GCenterBaseSharingMasterId", GcenterBaseSharingMasterId);
            var iDataReader = command.ExecuteReader();
            CenterBaseSharingMasterModel obj = null;
            if (iDataReader.Read())
                obj = ConvertDataRowToObject(iDataReader);
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return obj;
        }

        #endregion

        public static void DeleteByMonths(string yYear, string Months,
                                  SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "DELETE FROM CenterBaseSharingMaster WHERE yYear = @yYear AND [Month] IN (" + AddMonthParameters(command, Months) + ")";
            command.Parameters.AddWithValue("@yYear", yYear);
            command.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }

        /// <summary>
        /// Numbers the parameters from the running count, so the names stay unique and follow the
        /// list order. Each entry is trimmed and sent as text. Unlike the detail class's version, a
        /// blank entry is not turned into NULL.
        /// </summary>
        private static string AddMonthParameters(SqlCommand command, string Months)
        {
            var names = new List<string>();
            foreach (var month in Months.Split(','))
            {
                var name = "@Month" + names.Count;
                command.Parameters.AddWithValue(name, month.Trim());
                names.Add(name);
            }
            return string.Join(", ", names);
        }

        #region Select All

        /// <summary>
        /// Returns every master from the select-all procedure. The list is empty when there are
        /// none.
        /// </summary>
        public static List<CenterBaseSharingMasterModel> SelectAll(SqlConnection sqlcon = null,
                                                               SqlTransaction sqlTran = null,
                                                               string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_CenterBaseSharingMasterSelectAll";
            command.CommandType = CommandType.StoredProcedure;
            var iDataReader = command.ExecuteReader();
            var total = new List<CenterBaseSharingMasterModel>();
            while (iDataReader.Read())
                total.Add(ConvertDataRowToObject(iDataReader));
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return total;
        }

        #endregion

        #region Update

        /// <summary>
        /// Sends the master's GUID with its new center, year and month to the update procedure.
        /// </summary>
        public static void Update(Guid GcenterBaseSharingMasterId,
                                  Guid GcbID,
                                  int yYear,
                                  byte Month,
                                  SqlConnection sqlcon = null,
                                      SqlTransaction sqlTran = null,
                                      string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_CenterBaseSharingMasterUpdate";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GCenterBaseSharingMasterId", GcenterBaseSharingMasterId);
            command.Parameters.AddWithValue("@GcbID", GcbID);
            command.Parameters.AddWithValue("@yYear", yYear);
            command.Parameters.AddWithValue("@Month", Month);
            command.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }

        #endregion

        #region Delete

        /// <summary>
        /// Removes one master by its GUID through the delete procedure. This code does not delete
        /// its detail rows.
        /// </summary>
        public static void Delete(Guid GcenterBaseSharingMasterId,
                                  SqlConnection sqlcon = null,
                                      SqlTransaction sqlTran = null,
                                      string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_CenterBaseSharingMasterDelete";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GCenterBaseSharingMasterId", GcenterBaseSharingMasterId);
            command.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }

        #endregion

        #region SelectCenterBaseSharingMasterByCenterBase

        /// <summary>
        /// Returns the masters the procedure lists for one year and month, in the order it yields
        /// them. The list is empty when none match.
        /// </summary>
        public static List<CenterBaseSharingMasterModel> SelectAllByData(int yYear, byte Month,
                                                               SqlConnection sqlcon = null,
                                                               SqlTransaction sqlTran = null,
                                                               string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_CenterBaseSharingMasterSelectAllByData";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@yYear", yYear);
            command.Parameters.AddWithValue("@Month", Month);
            var iDataReader = command.ExecuteReader();
            var total = new List<CenterBaseSharingMasterModel>();
            while (iDataReader.Read())
                total.Add(ConvertDataRowToObject(iDataReader));
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return total;
        }

        #endregion
    }
}
