/*
 * Reads and writes CenterBaseSharingDetail rows, each naming a center and a percentage under one
 * CenterBaseSharingMaster row. Insert, Select, SelectAll, Update and Delete call stored
 * procedures. DeleteByMonth and SelectAllByMasterCbID use inline SQL joined to the master table
 * and tblCenterBase. DeleteByMonth finds its rows through CenterBaseSharingMaster, so it must run
 * before the matching masters are deleted by CenterBaseSharingMasterDAL.DeleteByMonths, or it
 * finds nothing. Every method hands the connection back through CloseConnection with the caller's
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;


namespace DORSANEX.IndustrialAccDAL
{
    public sealed class CenterBaseSharingDetailDAL
    {
        #region ConvertDataRowToObject

        /// <summary>
        /// Maps a detail row from the procedures or the joined query. cPercent and the three GUID
        /// columns are parsed with no NULL check. CbCode and CbName must be present in every result
        /// set passed here.
        /// </summary>
        private static CenterBaseSharingDetailModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var obj = new CenterBaseSharingDetailModel();
            obj.GCenterBaseSharingDetailId = new Guid(iDataReader["GCenterBaseSharingDetailId"].ToString());
            obj.GCbID = new Guid(iDataReader["GCbID"].ToString());
            obj.cPercent = decimal.Parse(iDataReader["cPercent"].ToString());
            obj.GCenterBaseSharingMasterId = new Guid(iDataReader["GCenterBaseSharingMasterId"].ToString());
            obj.CbCode = iDataReader["CbCode"].ToString();
            obj.CbName = iDataReader["CbName"].ToString();
            return obj;
        }

        #endregion

        #region Insert

        /// <summary>
        /// Adds a detail row under the given master and returns the GUID in the procedure's first
        /// result column. The finally block hands the connection back even when the call or the
        /// GUID parse fails.
        /// </summary>
        public static Guid Insert(Guid GCbID,
                                decimal cPercent,
                                Guid GCenterBaseSharingMasterId,
                                SqlConnection sqlcon = null,
                                SqlTransaction sqlTran = null,
                                string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_CenterBaseSharingDetailInsert";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GCenterBaseSharingMasterId", GCenterBaseSharingMasterId);
            command.Parameters.AddWithValue("@GCbID", GCbID);
            command.Parameters.AddWithValue("@cPercent", cPercent);
            Guid result;
            try
            {
                result = new Guid(command.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return result;
        }

        #endregion

        #region Select

        /// <summary>
        /// Loads one detail row by its GUID, or returns null when the procedure yields no row.
        /// </summary>
        public static CenterBaseSharingDetailModel Select(Guid GcenterBaseSharingDetailId,
                                                              SqlConnection sqlcon = null,
                                                              SqlTransaction sqlTran = null,
                                                              string DatabaseName = "")
        {
            CenterBaseSharingDetailModel obj = null;
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_CenterBaseSharingDetailSelect";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GCenterBaseSharingDetailId", GcenterBaseSharingDetailId);
            using (var iDataReader = command.ExecuteReader())
            {
                // Only the first row is read; the reader is closed before the connection is handed
                // back.
                if (iDataReader.Read())
                    obj = ConvertDataRowToObject(iDataReader);
            }
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return obj;
        }

        #endregion

        #region Select All

        /// <summary>
        /// Returns all detail rows of one master, in the order the procedure yields them. The list
        /// is empty when the master has none.
        /// </summary>
        public static List<CenterBaseSharingDetailModel> SelectAll(Guid GCenterBaseSharingMasterId,
                                                               SqlConnection sqlcon = null,
                                                               SqlTransaction sqlTran = null,
                                                               string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_CenterBaseSharingDetailSelectAll";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GCenterBaseSharingMasterId", GCenterBaseSharingMasterId);
            var total = new List<CenterBaseSharingDetailModel>();
            using (var iDataReader = command.ExecuteReader())
            {
                while (iDataReader.Read())
                    total.Add(ConvertDataRowToObject(iDataReader));
            }
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return total;
        }

        #endregion

        #region Update

        /// <summary>
        /// Sends the detail GUID with its new center and percentage to the update procedure. The
        /// master ID is not among the parameters.
        /// </summary>
        public static void Update(Guid GcenterBaseSharingDetailId,
                                  Guid GcbID,
                                  decimal cPercent,
                                  SqlConnection sqlcon = null,
                                      SqlTransaction sqlTran = null,
                                      string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_CenterBaseSharingDetailUpdate";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GCenterBaseSharingDetailId", GcenterBaseSharingDetailId);
            command.Parameters.AddWithValue("@GCbID", GcbID);
            command.Parameters.AddWithValue("@cPercent", cPercent);
            command.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }

        #endregion

        #region Delete

        /// <summary>
        /// Removes one detail row by its GUID through the delete procedure.
        /// </summary>
        public static void Delete(Guid GcenterBaseSharingDetailId,
                                  SqlConnection sqlcon = null,
                                      SqlTransaction sqlTran = null,
                                      string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_CenterBaseSharingDetailDelete";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GCenterBaseSharingDetailId", GcenterBaseSharingDetailId);
            command.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }

        public static void DeleteByMonth(string yYear,
                                  string Months,
                                  SqlConnection sqlcon = null,
                                  SqlTransaction sqlTran = null,
                                  string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // AddMonthParameters runs while the SQL text is built, so the month parameters are on
            // the command before @yYear is added.
            command.CommandText = @"DELETE FROM CenterBaseSharingDetail 
WHERE GCenterBaseSharingMasterID IN (SELECT GCenterBaseSharingMasterID FROM CenterBaseSharingMaster WHERE yYear = @yYear AND [Month] IN (" + AddMonthParameters(command, Months) + ")) ";
            command.Parameters.AddWithValue("@yYear", yYear);
            command.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }

        /// <summary>
        /// Adds one parameter per comma-separated entry and returns their names joined for an IN
        /// list. Names are taken from the count so far, so they are unique and follow the list
        /// order. Each value is trimmed before it is sent.
        /// </summary>
        private static string AddMonthParameters(SqlCommand command, string Months)
        {
            var names = new List<string>();
            // An empty string still splits into one empty entry, so the IN list gets a single
            // NULL value and matches nothing.
            foreach (var month in Months.Split(','))
            {
                var name = "@Month" + names.Count;
                var value = month.Trim();
                // An entry that trims to nothing, such as the middle one in "1, ,2", is sent as
                // NULL and never matches.
                command.Parameters.AddWithValue(name, value.Length == 0 ? (object)DBNull.Value : value);
                names.Add(name);
            }
            return string.Join(", ", names);
        }

        #endregion

        #region SelectAllByMasterCbID

        /// <summary>
        /// Returns the target centers listed under the masters whose own center is GCenterBaseID
        /// for the given year and month. The target's CenterBaseTypeCode is added to each result.
        /// </summary>
        public static List<CenterBaseSharingDetailModel> SelectAllByMasterCbID(Guid GCenterBaseID, int FinancialYear, int cMonth,
                                                               SqlConnection sqlcon = null,
                                                               SqlTransaction sqlTran = null,
                                                               string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = @"SELECT CBSD.CenterBaseSharingDetailId, CBSD.cPercent, CBSD.GCenterBaseSharingDetailId, CBSD.GCompanyID, 
	CBSD.GCbID, CBSD.GCenterBaseSharingMasterID, TCb.cbCode, TCb.cbName, CBSM.[Month] + 1 AS MonthCode, TCb.CenterBaseTypeCode
FROM dbo.CenterBaseSharingDetail AS CBSD INNER JOIN dbo.tblCenterBase AS TCb ON CBSD.GCbID = TCb.GcbID INNER JOIN
	dbo.CenterBaseSharingMaster AS CBSM ON CBSD.GCenterBaseSharingMasterID = CBSM.GCenterBaseSharingMasterId
WHERE CBSM.GCbID = @GCenterBaseId AND CBSM.yYear = @FinancialYear AND CBSM.[Month] = @cMonth";
            command.Parameters.AddWithValue("@GCenterBaseId", GCenterBaseID);
            command.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            command.Parameters.AddWithValue("@cMonth", cMonth);
            var Lst = new List<CenterBaseSharingDetailModel>();
            try
            {
                using (var iDataReader = command.ExecuteReader())
                {
                    while (iDataReader.Read())
                    {
                        var Ds = ConvertDataRowToObject(iDataReader);
                        // ConvertDataRowToObject does not set CenterBaseTypeCode, so it is read
                        // here. A NULL type code on a target center makes byte.Parse throw and
                        // stops the whole read; the finally block still hands the connection back.
                        Ds.CenterBaseTypeCode = byte.Parse(iDataReader["CenterBaseTypeCode"].ToString());
                        Lst.Add(Ds);
                    }
                }
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return Lst;
        }

        #endregion
    }
}
