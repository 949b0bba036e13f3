/*
 * Reads and writes the line items of a header for goods sent to a pymankar; each line points to
 * its header through GSendKalaToPymankarID. Writes call the usp_SendKalaToPymankarDetail stored
 * procedures. Reads select from View_SendKalaToPymankarDetail and convert each row with
 * ConvertDataRowToObject. SelectByGSendKalaToPymankarID and DeleteByGSendKalaToPymankarId act on
 * all lines of one header at once, while the other methods act on a single line by its own ID.
 * Each method gets its command from DorsanexConnectionManager.ConfigureCommand and passes the
 * connection and transaction to CloseConnection afterwards. On insert and update, empty Guids are
 * written as NULL and null text as an empty string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Holds only static members; callers use it without creating an instance.
    /// </summary>
    public sealed class SendKalaToPymankarDetailDAL
    {
        /// <summary>
        /// The private constructor stops code outside the class from creating instances.
        /// </summary>
        SendKalaToPymankarDetailDAL() { }

        #region ConvertDataRowToObject
        /// <summary>
        /// Fills a detail model from the current row of a reader that has already been advanced
        /// with Read(). The inventory code and name are read only when GInvID is not NULL. The item
        /// number, name, unit and FaniNo are read only when GkalaID is not NULL. Otherwise those
        /// fields keep the model's defaults instead of becoming empty strings.
        /// </summary>
        static SendKalaToPymankarDetailModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            SendKalaToPymankarDetailModel objModel = new SendKalaToPymankarDetailModel();
            if (iDataReader["GSendkalaToPymankarDetailID"] != System.DBNull.Value) objModel.GSendkalaToPymankarDetailID = new Guid(iDataReader["GSendkalaToPymankarDetailID"].ToString());
            if (iDataReader["GSendKalaToPymankarID"] != System.DBNull.Value) objModel.GSendKalaToPymankarID = new Guid(iDataReader["GSendKalaToPymankarID"].ToString());
            if (iDataReader["GInvID"] != System.DBNull.Value)
            {
                objModel.GInvID = new Guid(iDataReader["GInvID"].ToString());
                objModel.InvCode = iDataReader["InvCode"].ToString();
                objModel.InvName = iDataReader["InvName"].ToString();
            }
            if (iDataReader["GkalaID"] != System.DBNull.Value)
            {
                objModel.GkalaID = new Guid(iDataReader["GkalaID"].ToString());
                objModel.KalaNo = iDataReader["KalaNo"].ToString();
                objModel.KalaName = iDataReader["kalaName"].ToString();
                // The model's KalaUnitName is taken from the view's Vahed1 column.
                objModel.KalaUnitName = iDataReader["Vahed1"].ToString();
                objModel.FaniNo = iDataReader["FaniNo"].ToString();
            }
            // Both quantities are parsed from their text form. A NULL column leaves the model's
            // default value.
            if (iDataReader["Quantity"] != System.DBNull.Value) objModel.Quantity = decimal.Parse(iDataReader["Quantity"].ToString());
            if (iDataReader["GSecUnitID"] != System.DBNull.Value) objModel.GSecUnitID = new Guid(iDataReader["GSecUnitID"].ToString());
            if (iDataReader["SecUnitQuantity"] != System.DBNull.Value) objModel.SecUnitQuantity = decimal.Parse(iDataReader["SecUnitQuantity"].ToString());
            // These text columns are read with ToString, so a NULL arrives as an empty string.
            objModel.Descript = iDataReader["Descript"].ToString();
            objModel.RadyabiNo = iDataReader["RadyabiNo"].ToString();
            objModel.SefareshNo = iDataReader["SefareshNo"].ToString();
            return objModel;
        }
        #endregion

        #region Insert
        /// <summary>
        /// Inserts one line and returns its new ID, taken from the first column of the procedure's
        /// result. If GSendKalaToPymankarID is Guid.Empty, the line is sent with a NULL header
        /// reference. The Guid returned by the header class's Insert is the value that belongs
        /// there.
        /// </summary>
        public static Guid Insert(SendKalaToPymankarDetailModel SendKalaToPymankarDetail, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            objCommand.CommandText = "usp_SendKalaToPymankarDetailInsert";
            objCommand.CommandType = CommandType.StoredProcedure;
            if (SendKalaToPymankarDetail.GSendKalaToPymankarID == new Guid()) objCommand.Parameters.AddWithValue("@GSendKalaToPymankarID", System.DBNull.Value); else objCommand.Parameters.AddWithValue("@GSendKalaToPymankarID", SendKalaToPymankarDetail.GSendKalaToPymankarID);
            if (SendKalaToPymankarDetail.GInvID == new Guid()) objCommand.Parameters.AddWithValue("@GInvID", System.DBNull.Value); else objCommand.Parameters.AddWithValue("@GInvID", SendKalaToPymankarDetail.GInvID);
            if (SendKalaToPymankarDetail.GkalaID == new Guid()) objCommand.Parameters.AddWithValue("@GkalaID", System.DBNull.Value); else objCommand.Parameters.AddWithValue("@GkalaID", SendKalaToPymankarDetail.GkalaID);
            objCommand.Parameters.AddWithValue("@Quantity", SendKalaToPymankarDetail.Quantity);
            if (SendKalaToPymankarDetail.GSecUnitID == new Guid()) objCommand.Parameters.AddWithValue("@GSecUnitID", System.DBNull.Value); else objCommand.Parameters.AddWithValue("@GSecUnitID", SendKalaToPymankarDetail.GSecUnitID);
            objCommand.Parameters.AddWithValue("@SecUnitQuantity", SendKalaToPymankarDetail.SecUnitQuantity);
            if (SendKalaToPymankarDetail.Descript == null) objCommand.Parameters.AddWithValue("@Descript", ""); else objCommand.Parameters.AddWithValue("@Descript", SendKalaToPymankarDetail.Descript);
            if (SendKalaToPymankarDetail.RadyabiNo == null) objCommand.Parameters.AddWithValue("@RadyabiNo", ""); else objCommand.Parameters.AddWithValue("@RadyabiNo", SendKalaToPymankarDetail.RadyabiNo);
            if (SendKalaToPymankarDetail.SefareshNo == null) objCommand.Parameters.AddWithValue("@SefareshNo", ""); else objCommand.Parameters.AddWithValue("@SefareshNo", SendKalaToPymankarDetail.SefareshNo);
            // Result is declared outside the try so that it can be returned after the finally has
            // run.
            Guid Result;
            try
            {
                Result = new Guid(Convert.ToString(objCommand.ExecuteScalar()));
            }
            finally
            {
                // The finally runs CloseConnection even when ExecuteScalar throws, or when the
                // Guid parse throws. For an empty result, Convert.ToString gives "", which new
                // Guid rejects with a FormatException.
                DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
            }
            return Result;
        }
        #endregion

        #region Select
        /// <summary>
        /// Reads one line by its own ID from the detail view. Returns null when no row matches.
        /// </summary>
        public static SendKalaToPymankarDetailModel Select(Guid gSendkalaToPymankarDetailID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            objCommand.CommandText = "Select * From View_SendKalaToPymankarDetail Where GSendkalaToPymankarDetailID = @GSendkalaToPymankarDetailID";
            objCommand.Parameters.AddWithValue("@GSendkalaToPymankarDetailID", gSendkalaToPymankarDetailID);
            IDataReader iDataReader = objCommand.ExecuteReader();
            SendKalaToPymankarDetailModel objModel = null;
            if (iDataReader.Read()) objModel = ConvertDataRowToObject(iDataReader);
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
            return objModel;
        }
        #endregion

        #region Update
        /// <summary>
        /// Rewrites a line, found by GSendkalaToPymankarDetailID, through the update procedure.
        /// Every Guid, including that key, goes through the empty-to-NULL mapping. A model with an
        /// empty detail ID therefore sends NULL as the key.
        /// </summary>
        public static void Update(SendKalaToPymankarDetailModel SendKalaToPymankarDetail, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            objCommand.CommandText = "usp_SendKalaToPymankarDetailUpdate";
            objCommand.CommandType = CommandType.StoredProcedure;
            if (SendKalaToPymankarDetail.GSendkalaToPymankarDetailID == new Guid()) objCommand.Parameters.AddWithValue("@GSendkalaToPymankarDetailID", System.DBNull.Value); else objCommand.Parameters.AddWithValue("@GSendkalaToPymankarDetailID", SendKalaToPymankarDetail.GSendkalaToPymankarDetailID);
            if (SendKalaToPymankarDetail.GSendKalaToPymankarID == new Guid()) objCommand.Parameters.AddWithValue("@GSendKalaToPymankarID", System.DBNull.Value); else objCommand.Parameters.AddWithValue("@GSendKalaToPymankarID", SendKalaToPymankarDetail.GSendKalaToPymankarID);
            if (SendKalaToPymankarDetail.GInvID == new Guid()) objCommand.Parameters.AddWithValue("@GInvID", System.DBNull.Value); else objCommand.Parameters.AddWithValue("@GInvID", SendKalaToPymankarDetail.GInvID);
            if (SendKalaToPymankarDetail.GkalaID == new Guid()) objCommand.Parameters.AddWithValue("@GkalaID", System.DBNull.Value); else objCommand.Parameters.AddWithValue("@GkalaID", SendKalaToPymankarDetail.GkalaID);
            objCommand.Parameters.AddWithValue("@Quantity", SendKalaToPymankarDetail.Quantity);
            if (SendKalaToPymankarDetail.GSecUnitID == new Guid()) objCommand.Parameters.AddWithValue("@GSecUnitID", System.DBNull.Value); else objCommand.Parameters.AddWithValue("@GSecUnitID", SendKalaToPymankarDetail.GSecUnitID);
            objCommand.Parameters.AddWithValue("@SecUnitQuantity", SendKalaToPymankarDetail.SecUnitQuantity);
            if (SendKalaToPymankarDetail.Descript == null) objCommand.Parameters.AddWithValue("@Descript", ""); else objCommand.Parameters.AddWithValue("@Descript", SendKalaToPymankarDetail.Descript);
            if (SendKalaToPymankarDetail.RadyabiNo == null) objCommand.Parameters.AddWithValue("@RadyabiNo", ""); else objCommand.Parameters.AddWithValue("@RadyabiNo", SendKalaToPymankarDetail.RadyabiNo);
            if (SendKalaToPymankarDetail.SefareshNo == null) objCommand.Parameters.AddWithValue("@SefareshNo", ""); else objCommand.Parameters.AddWithValue("@SefareshNo", SendKalaToPymankarDetail.SefareshNo);
            objCommand.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deletes a single line by its own ID through the delete procedure.
        /// </summary>
        public static void Delete(Guid gSendkalaToPymankarDetailID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            objCommand.CommandText = "usp_SendKalaToPymankarDetailDelete";
            objCommand.CommandType = CommandType.StoredProcedure;
            objCommand.Parameters.AddWithValue("@GSendkalaToPymankarDetailID", gSendkalaToPymankarDetailID);
            objCommand.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
        }
        #endregion

        /// <summary>
        /// Returns all lines belonging to one header, or an empty list when it has none. There is
        /// no ORDER BY, so the lines come in whatever order the view gives.
        /// </summary>
        public static List<SendKalaToPymankarDetailModel> SelectByGSendKalaToPymankarID(Guid GSendKalaToPymankarID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            objCommand.CommandText = "SELECT * FROM View_SendKalaToPymankarDetail WHERE GSendkalaToPymankarID = @GSendkalaToPymankarID";
            objCommand.Parameters.AddWithValue("@GSendKalaToPymankarID", GSendKalaToPymankarID);
            IDataReader iDataReader = objCommand.ExecuteReader();
            List<SendKalaToPymankarDetailModel> objList = new List<SendKalaToPymankarDetailModel>();
            while (iDataReader.Read()) objList.Add(ConvertDataRowToObject(iDataReader));
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
            return objList;
        }

        /// <summary>
        /// Removes every line of one header with a single procedure call, instead of deleting the
        /// lines one at a time with Delete.
        /// </summary>
        public static void DeleteByGSendKalaToPymankarId(Guid GSendKalaToPymankarID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            objCommand.CommandText = "usp_SendKalaToPymankarDetailDeleteByGSendKalaToPymankarID";
            objCommand.CommandType = CommandType.StoredProcedure;
            objCommand.Parameters.AddWithValue("@GSendKalaToPymankarID", GSendKalaToPymankarID);
            objCommand.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
        }
    }
}
