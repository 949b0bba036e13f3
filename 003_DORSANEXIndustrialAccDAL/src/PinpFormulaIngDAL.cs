/*
 * Handles ingredient rows of a formula through stored procedures. Each row links a formula id and
 * an optional formula detail id with GInvID, GKalaID and GSecUnitId references and three amounts:
 * IngAmount, UnitPrice and SecUnitQuantity. Insert sends one row and reads the new id back as a
 * scalar. SelectAllByPinpFormulaID maps the procedure's rows into models through
 * ConvertDataRowToObject, while SelectAllByDataSet runs the same procedure and returns the raw
 * DataSet. DeleteByPinpFormulaID passes a formula id to its own procedure. Every method gets its
 * command from DorsanexConnectionManager.ConfigureCommand and passes the connection and
 * transaction to CloseConnection when done.
 */
namespace DORSANEX.IndustrialAccDAL {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using DORSANEX.IndustrialAccModel;

    public sealed class PinpFormulaIngDAL {
        private PinpFormulaIngDAL() { }

        /// <summary>
        /// Besides the ingredient's ids and amounts, the procedure's rows carry display columns:
        /// InvCode, InvName, KalaNo, KalaName, Vahed1, FaniNo and SecUnitName. These are read with
        /// ToString, so a DBNull becomes an empty string. A Guid or decimal column that is DBNull
        /// leaves the model default in place, and decimals are parsed from their ToString text.
        /// </summary>
        private static DORSANEX.IndustrialAccModel.PinpFormulaIngModel ConvertDataRowToObject(IDataReader iDataReader) {
            DORSANEX.IndustrialAccModel.PinpFormulaIngModel pinpFormulaIng = new DORSANEX.IndustrialAccModel.PinpFormulaIngModel();
            if (iDataReader["GPinpFormulaIngID"] != DBNull.Value)
                pinpFormulaIng.GPinpFormulaIngID = new Guid(iDataReader["GPinpFormulaIngID"].ToString());
            if (iDataReader["GPinpFormulaID"] != System.DBNull.Value)
                pinpFormulaIng.GPinpFormulaID = new Guid(iDataReader["GPinpFormulaID"].ToString());
            if (iDataReader["GPinpFormulaDetailID"] != System.DBNull.Value)
                pinpFormulaIng.GPinpFormulaDetailID = new Guid(iDataReader["GPinpFormulaDetailID"].ToString());
            if (iDataReader["GInvID"] != System.DBNull.Value)
                pinpFormulaIng.GInvID = new Guid(iDataReader["GInvID"].ToString());
            pinpFormulaIng.InvCode = iDataReader["InvCode"].ToString();
            pinpFormulaIng.InvName = iDataReader["InvName"].ToString();
            if (iDataReader["GKalaID"] != System.DBNull.Value)
                pinpFormulaIng.GKalaID = new Guid(iDataReader["GKalaID"].ToString());
            pinpFormulaIng.KalaNo = iDataReader["KalaNo"].ToString();
            pinpFormulaIng.KalaName = iDataReader["KalaName"].ToString();
            pinpFormulaIng.Vahed1 = iDataReader["Vahed1"].ToString();
            pinpFormulaIng.FaniNo = iDataReader["FaniNo"].ToString();
            if (iDataReader["IngAmount"] != System.DBNull.Value)
                pinpFormulaIng.IngAmount = decimal.Parse(iDataReader["IngAmount"].ToString());
            if (iDataReader["UnitPrice"] != System.DBNull.Value)
                pinpFormulaIng.UnitPrice = decimal.Parse(iDataReader["UnitPrice"].ToString());
            if (iDataReader["GSecUnitId"] != System.DBNull.Value)
                pinpFormulaIng.GSecUnitId = new Guid(iDataReader["GSecUnitId"].ToString());
            pinpFormulaIng.SecUnitName = iDataReader["SecUnitName"].ToString();
            if (iDataReader["SecUnitQuantity"] != System.DBNull.Value)
                pinpFormulaIng.SecUnitQuantity = decimal.Parse(iDataReader["SecUnitQuantity"].ToString());
            return pinpFormulaIng;
        }

        /// <summary>
        /// Returns the id that the procedure yields as its scalar result. The new id is not written
        /// into the passed model.
        /// </summary>
        public static System.Guid Insert(DORSANEX.IndustrialAccModel.PinpFormulaIngModel PinpFormulaIng,
            System.Data.SqlClient.SqlConnection sqlcon = null,
           System.Data.SqlClient.SqlTransaction sqlTran = null, string DatabaseName = "") {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCom.CommandText = "usp_PinpFormulaIngInsert";
            sqlCom.CommandType = CommandType.StoredProcedure;

            // An unset id, meaning default(Guid), is sent as SQL NULL instead of as a Guid value.
            // The same check repeats for the formula detail, GInvID, GKalaID and GSecUnitId
            // references below.
            if (PinpFormulaIng.GPinpFormulaID == default(System.Guid))
                sqlCom.Parameters.AddWithValue("@GPinpFormulaID", System.DBNull.Value);
            else
                sqlCom.Parameters.AddWithValue("@GPinpFormulaID", PinpFormulaIng.GPinpFormulaID);
            if (PinpFormulaIng.GPinpFormulaDetailID == default(System.Guid))
                sqlCom.Parameters.AddWithValue("@GPinpFormulaDetailID", System.DBNull.Value);
            else
                sqlCom.Parameters.AddWithValue("@GPinpFormulaDetailID", PinpFormulaIng.GPinpFormulaDetailID);
            if (PinpFormulaIng.GInvID == default(System.Guid))
                sqlCom.Parameters.AddWithValue("@GInvID", System.DBNull.Value);
            else
                sqlCom.Parameters.AddWithValue("@GInvID", PinpFormulaIng.GInvID);
            if (PinpFormulaIng.GKalaID == default(System.Guid))
                sqlCom.Parameters.AddWithValue("@GKalaID", System.DBNull.Value);
            else
                sqlCom.Parameters.AddWithValue("@GKalaID", PinpFormulaIng.GKalaID);
            // The decimal amounts have no such check, so a zero amount is sent as 0, not as NULL.
            sqlCom.Parameters.AddWithValue("@IngAmount", PinpFormulaIng.IngAmount);
            sqlCom.Parameters.AddWithValue("@UnitPrice", PinpFormulaIng.UnitPrice);
            if (PinpFormulaIng.GSecUnitId == default(System.Guid))
                sqlCom.Parameters.AddWithValue("@GSecUnitId", System.DBNull.Value);
            else
                sqlCom.Parameters.AddWithValue("@GSecUnitId", PinpFormulaIng.GSecUnitId);
            sqlCom.Parameters.AddWithValue("@SecUnitQuantity", PinpFormulaIng.SecUnitQuantity);

            Guid GIngId;
            try {
                // Convert.ToString turns a null or DBNull scalar into an empty string, and the
                // Guid constructor rejects that with a FormatException. The finally block still
                // closes the connection.
                GIngId = new Guid(Convert.ToString(sqlCom.ExecuteScalar()));
            } finally {
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }

            return GIngId;
        }

        /// <summary>
        /// Returns an empty list when the procedure yields no rows for the formula id.
        /// </summary>
        public static List<DORSANEX.IndustrialAccModel.PinpFormulaIngModel> SelectAllByPinpFormulaID(System.Guid GPinpFormulaID,
          System.Data.SqlClient.SqlConnection sqlcon = null,
          System.Data.SqlClient.SqlTransaction sqlTran = null, string DatabaseName = "") {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCom.CommandText = "usp_PinpFormulaIngSelectAllByPinpFormulaID";
            sqlCom.CommandType = CommandType.StoredProcedure;

            sqlCom.Parameters.AddWithValue("@GPinpFormulaID", GPinpFormulaID);
            // The reader is declared outside the try so the finally block can close it.
            IDataReader iDataReader = null;

            List<DORSANEX.IndustrialAccModel.PinpFormulaIngModel> list = new List<DORSANEX.IndustrialAccModel.PinpFormulaIngModel>();
            try {
                iDataReader = sqlCom.ExecuteReader();
                while (iDataReader.Read())
                    list.Add(ConvertDataRowToObject(iDataReader));
            } finally {
                // The reader is still null if ExecuteReader itself threw. Otherwise it is closed
                // before CloseConnection, so no open reader remains on the connection when it is
                // released or used for the next command.
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }

            return list;
        }

        /// <summary>
        /// Runs the delete procedure with the formula id. The affected-row count is not returned.
        /// </summary>
        public static void DeleteByPinpFormulaID(System.Guid GPinpFormulaID,
           System.Data.SqlClient.SqlConnection sqlcon = null,
          System.Data.SqlClient.SqlTransaction sqlTran = null, string DatabaseName = "") {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCom.CommandText = "usp_PinpFormulaIngDeleteByPinpFormulaID";
            sqlCom.CommandType = CommandType.StoredProcedure;

            sqlCom.Parameters.AddWithValue("@GPinpFormulaID", GPinpFormulaID);

            sqlCom.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
        }

        /// <summary>
        /// Runs the same procedure as SelectAllByPinpFormulaID but returns its raw result through
        /// ExecuteDataset. This keeps every column the procedure yields, not only the fields the
        /// model maps.
        /// </summary>
        public static System.Data.DataSet SelectAllByDataSet(System.Guid GPinpFormulaID,
          System.Data.SqlClient.SqlConnection sqlcon = null,
          System.Data.SqlClient.SqlTransaction sqlTran = null, string DatabaseName = "") {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCom.CommandText = "usp_PinpFormulaIngSelectAllByPinpFormulaID";
            sqlCom.CommandType = CommandType.StoredProcedure;

            sqlCom.Parameters.AddWithValue("@GPinpFormulaID", GPinpFormulaID);
            DataSet result = DorsanexConnectionManager.ExecuteDataset(sqlCom);

            DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);

            return result;
        }
    }
}
