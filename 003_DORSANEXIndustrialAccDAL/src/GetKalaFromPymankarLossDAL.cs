/*
 * Stores and reads the loss lines attached to a GetKalaFromPymankar record. Insert calls a stored
 * procedure and returns the new id, DeleteByGGetKalaFromPymankarID removes every line of one
 * parent, and SelectAllByGGetKalaFromPymankarID reads them from a view through
 * ConvertDataRowToObject. Each method gets its command from
 * DorsanexConnectionManager.ConfigureCommand and ends by passing the connection and the caller's
 * transaction to CloseConnection.
 */
namespace DORSANEX.IndustrialAccDAL
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using DORSANEX.IndustrialAccModel;

    public sealed class GetKalaFromPymankarLossDAL
    {
        /// <summary>
        /// The class has only static members, so the private constructor stops anyone from creating
        /// instances.
        /// </summary>
        private GetKalaFromPymankarLossDAL()
        {
        }

        /// <summary>
        /// GUID and decimal columns holding DBNull leave the property at its default. Text columns
        /// holding DBNull become empty strings. The view must expose every column named here.
        /// </summary>
        private static GetKalaFromPymankarLossModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            GetKalaFromPymankarLossModel mdl = new GetKalaFromPymankarLossModel();
            if (iDataReader["GGetKalaFromPymankarLossID"] != DBNull.Value) mdl.GGetKalaFromPymankarLossID = new Guid(iDataReader["GGetKalaFromPymankarLossID"].ToString());
            if (iDataReader["GGetKalaFromPymankarID"] != DBNull.Value) mdl.GGetKalaFromPymankarID = new Guid(iDataReader["GGetKalaFromPymankarID"].ToString());
            if (iDataReader["GInvID"] != DBNull.Value) mdl.GInvID = new Guid(iDataReader["GInvID"].ToString());
            mdl.Invcode = iDataReader["Invcode"].ToString();
            mdl.InvName = iDataReader["InvName"].ToString();
            if (iDataReader["GKalaID"] != DBNull.Value) mdl.GKalaID = new Guid(iDataReader["GKalaID"].ToString());
            mdl.KalaNo = iDataReader["KalaNo"].ToString();
            mdl.KalaName = iDataReader["KalaName"].ToString();
            mdl.Vahed1 = iDataReader["Vahed1"].ToString();
            mdl.FaniNo = iDataReader["FaniNo"].ToString();
            if (iDataReader["Quantity"] != DBNull.Value)  mdl.Quantity = decimal.Parse(iDataReader["Quantity"].ToString());
            if (iDataReader["GSecUnitID"] != DBNull.Value) mdl.GSecUnitID = new Guid(iDataReader["GSecUnitID"].ToString());
            mdl.SecUnitName = iDataReader["SecUnitName"].ToString();
            if (iDataReader["SecUnitQuantity"] != DBNull.Value) mdl.SecUnitQuantity = decimal.Parse(iDataReader["SecUnitQuantity"].ToString());
            mdl.Descript = iDataReader["Descript"].ToString();
            mdl.RadyabiNo = iDataReader["RadyabiNo"].ToString();
            mdl.SefareshNo = iDataReader["SefareshNo"].ToString();
            return mdl;
        }

        public static Guid Insert(GetKalaFromPymankarLossModel GetKalaFromPymankarLoss, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlComm = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlComm.CommandText = "usp_GetKalaFromPymankarLossInsert";
            sqlComm.CommandType = CommandType.StoredProcedure;
            // An id equal to Guid.Empty, meaning it was never set, is sent as SQL NULL rather than
            // as the all-zero GUID. The same rule applies to GInvID, GKalaID and GSecUnitID below.
            if (GetKalaFromPymankarLoss.GGetKalaFromPymankarID == default(Guid)) sqlComm.Parameters.AddWithValue("@GGetKalaFromPymankarID", DBNull.Value); else sqlComm.Parameters.AddWithValue("@GGetKalaFromPymankarID", GetKalaFromPymankarLoss.GGetKalaFromPymankarID);
            if (GetKalaFromPymankarLoss.GInvID == default(Guid)) sqlComm.Parameters.AddWithValue("@GInvID", DBNull.Value); else sqlComm.Parameters.AddWithValue("@GInvID", GetKalaFromPymankarLoss.GInvID);
            if (GetKalaFromPymankarLoss.GKalaID == default(Guid)) sqlComm.Parameters.AddWithValue("@GKalaID", DBNull.Value); else sqlComm.Parameters.AddWithValue("@GKalaID", GetKalaFromPymankarLoss.GKalaID);
            // Quantity and SecUnitQuantity are always sent, so a value that was never set is
            // stored as 0.
            sqlComm.Parameters.AddWithValue("@Quantity", GetKalaFromPymankarLoss.Quantity);
            if (GetKalaFromPymankarLoss.GSecUnitID == default(Guid)) sqlComm.Parameters.AddWithValue("@GSecUnitID", DBNull.Value); else sqlComm.Parameters.AddWithValue("@GSecUnitID", GetKalaFromPymankarLoss.GSecUnitID);
            sqlComm.Parameters.AddWithValue("@SecUnitQuantity", GetKalaFromPymankarLoss.SecUnitQuantity);
            // A null text field is sent as an empty string, so these three columns never receive
            // NULL from this method.
            if (GetKalaFromPymankarLoss.Descript == null)  sqlComm.Parameters.AddWithValue("@Descript", ""); else sqlComm.Parameters.AddWithValue("@Descript", GetKalaFromPymankarLoss.Descript);
            if (GetKalaFromPymankarLoss.RadyabiNo == null) sqlComm.Parameters.AddWithValue("@RadyabiNo", ""); else sqlComm.Parameters.AddWithValue("@RadyabiNo", GetKalaFromPymankarLoss.RadyabiNo);
            if (GetKalaFromPymankarLoss.SefareshNo == null) sqlComm.Parameters.AddWithValue("@SefareshNo", ""); else sqlComm.Parameters.AddWithValue("@SefareshNo", GetKalaFromPymankarLoss.SefareshNo);
            Guid GGetKalaFromPymankarLossID;
            try
            {
                // The procedure must return the new id as its first value. An empty result makes
                // new Guid throw, and the finally block still releases the connection.
                GGetKalaFromPymankarLossID = new Guid(Convert.ToString(sqlComm.ExecuteScalar()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);
            }

            return GGetKalaFromPymankarLossID;
        }
        /// <summary>
        /// Deletes every loss line of one parent record.
        /// </summary>
        public static void DeleteByGGetKalaFromPymankarID(Guid GGetKalaFromPymankarID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlComm = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlComm.CommandText = "usp_GetKalaFromPymankarLossDeleteByGGetKalaFromPymankarID";
            sqlComm.CommandType = CommandType.StoredProcedure;
            sqlComm.Parameters.AddWithValue("@GGetKalaFromPymankarID", GGetKalaFromPymankarID);
            // Here the connection is released only after ExecuteNonQuery returns normally.
            sqlComm.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);
        }

        /// <summary>
        /// Returns the parent's lines from View_GetKalaFromPymankarLoss, or an empty list if there
        /// are none.
        /// </summary>
        public static List<GetKalaFromPymankarLossModel> SelectAllByGGetKalaFromPymankarID(Guid GGetKalaFromPymankarID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlComm = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlComm.CommandText = "SELECT * FROM View_GetKalaFromPymankarLoss WHERE GGetKalaFromPymankarID = @GGetKalaFromPymankarID";
            sqlComm.Parameters.AddWithValue("GGetKalaFromPymankarID", GGetKalaFromPymankarID);
            List<GetKalaFromPymankarLossModel> retList = new List<GetKalaFromPymankarLossModel>();
            IDataReader iDataReader = null;
            try
            {
                // The reader is opened inside the try block. If ExecuteReader throws, iDataReader
                // stays null, and the null check in finally avoids closing a reader that was never
                // opened.
                iDataReader = sqlComm.ExecuteReader();
                while (iDataReader.Read()) retList.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);
            }
            return retList;
        }
    }
}
