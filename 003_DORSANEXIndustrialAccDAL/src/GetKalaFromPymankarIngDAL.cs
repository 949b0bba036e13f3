/*
 * Stores and loads the item rows of a goods receipt from a contractor, each row belonging to one
 * receipt through GGetKalaFromPymankarID. Inserts go through usp_GetKalaFromPymankarIngInsert,
 * deletes remove all item rows of one receipt at once, and reads map each row of
 * View_GetKalaFromPymankarIng into GetKalaFromPymankarIngModel. A receipt's item rows are
 * therefore typically replaced by deleting them all by receipt ID and inserting the new set. Each
 * method runs on the connection and transaction it is given and calls CloseConnection afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    public sealed class GetKalaFromPymankarIngDAL
    {
        /// <summary>
        /// The private constructor keeps the class static-only, since every member is static.
        /// </summary>
        private GetKalaFromPymankarIngDAL() { }

        /// <summary>
        /// Builds one item model from the current reader row. Guid and decimal columns are set only
        /// when not DBNull and otherwise keep their defaults. Text columns such as Descript,
        /// RadyabiNo and SefareshNo come back as empty strings for DBNull, matching Insert, which
        /// writes empty strings for null values.
        /// </summary>
        private static GetKalaFromPymankarIngModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            GetKalaFromPymankarIngModel getKalaFromPymankarIng = new GetKalaFromPymankarIngModel();
            if (iDataReader["GGetKalaFromPymankarIngID"] != DBNull.Value) getKalaFromPymankarIng.GGetKalaFromPymankarIngID = new Guid(iDataReader["GGetKalaFromPymankarIngID"].ToString());
            if (iDataReader["GGetKalaFromPymankarID"] != DBNull.Value) getKalaFromPymankarIng.GGetKalaFromPymankarID = new Guid(iDataReader["GGetKalaFromPymankarID"].ToString());
            if (iDataReader["GInvID"] != DBNull.Value) getKalaFromPymankarIng.GInvID = new Guid(iDataReader["GInvID"].ToString());
            getKalaFromPymankarIng.InvCode = iDataReader["InvCode"].ToString();
            getKalaFromPymankarIng.InvName = iDataReader["InvName"].ToString();
            if (iDataReader["GKalaID"] != DBNull.Value) getKalaFromPymankarIng.GKalaID = new Guid(iDataReader["GKalaID"].ToString());
            getKalaFromPymankarIng.KalaNo = iDataReader["KalaNo"].ToString();
            getKalaFromPymankarIng.KalaName = iDataReader["KalaName"].ToString();
            getKalaFromPymankarIng.Vahed1 = iDataReader["Vahed1"].ToString();
            getKalaFromPymankarIng.FaniNo = iDataReader["FaniNo"].ToString();
            if (iDataReader["Quantity"] != DBNull.Value) getKalaFromPymankarIng.Quantity = decimal.Parse(iDataReader["Quantity"].ToString());
            if (iDataReader["GSecUnitID"] != DBNull.Value) getKalaFromPymankarIng.GSecUnitID = new Guid(iDataReader["GSecUnitID"].ToString());
            getKalaFromPymankarIng.SecUnitName = iDataReader["SecUnitName"].ToString();
            if (iDataReader["SecUnitQuantity"] != DBNull.Value) getKalaFromPymankarIng.SecUnitQuantity = decimal.Parse(iDataReader["SecUnitQuantity"].ToString());
            getKalaFromPymankarIng.Descript = iDataReader["Descript"].ToString();
            getKalaFromPymankarIng.RadyabiNo = iDataReader["RadyabiNo"].ToString();
            getKalaFromPymankarIng.SefareshNo = iDataReader["SefareshNo"].ToString();
            return getKalaFromPymankarIng;
        }

        /// <summary>
        /// Inserts one item row under the receipt given in the model and returns the ID the
        /// procedure returns as its first column. Only IDs, quantities and the three free-text
        /// fields are sent; codes, names and units are read back through the view.
        /// </summary>
        public static Guid Insert(GetKalaFromPymankarIngModel GetKalaFromPymankarIng, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_GetKalaFromPymankarIngInsert";
            sqlcmd.CommandType = System.Data.CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@GGetKalaFromPymankarID", GetKalaFromPymankarIng.GGetKalaFromPymankarID);
            sqlcmd.Parameters.AddWithValue("@GInvID", GetKalaFromPymankarIng.GInvID);
            sqlcmd.Parameters.AddWithValue("@GkalaID", GetKalaFromPymankarIng.GKalaID);
            sqlcmd.Parameters.AddWithValue("@Quantity", GetKalaFromPymankarIng.Quantity);
            // A missing secondary unit (default Guid) is stored as NULL, so an item without a
            // second unit has no dangling unit link.
            if(GetKalaFromPymankarIng.GSecUnitID == default(Guid)) sqlcmd.Parameters.AddWithValue("@GSecUnitID", DBNull.Value);
            else sqlcmd.Parameters.AddWithValue("@GSecUnitID", GetKalaFromPymankarIng.GSecUnitID);
            sqlcmd.Parameters.AddWithValue("@SecUnitQuantity", GetKalaFromPymankarIng.SecUnitQuantity);
            // Null strings are sent as empty strings, because AddWithValue with a null value would
            // leave the parameter unset and the procedure call would fail.
            if (GetKalaFromPymankarIng.Descript == null) sqlcmd.Parameters.AddWithValue("@Descript", "");
            else sqlcmd.Parameters.AddWithValue("@Descript", GetKalaFromPymankarIng.Descript);
            if (GetKalaFromPymankarIng.RadyabiNo == null) sqlcmd.Parameters.AddWithValue("@RadyabiNo", "");
            else sqlcmd.Parameters.AddWithValue("@RadyabiNo", GetKalaFromPymankarIng.RadyabiNo);
            if (GetKalaFromPymankarIng.SefareshNo == null) sqlcmd.Parameters.AddWithValue("@SefareshNo", "");
            else sqlcmd.Parameters.AddWithValue("@SefareshNo", GetKalaFromPymankarIng.SefareshNo);
            
            Guid tmpID;
            try
            {
                // A null scalar becomes an empty string and makes the Guid constructor throw; the
                // finally still runs CloseConnection.
                tmpID = new Guid(Convert.ToString(sqlcmd.ExecuteScalar()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            }
            return tmpID;
        }

        /// <summary>
        /// Removes every item row of the given receipt in one call to
        /// usp_GetKalaFromPymankarIngDeleteByGGetKalaFromPymankarID; a receipt with no items is not
        /// an error at this level.
        /// </summary>
        public static void DeleteByGGetKalaFromPymankarID(Guid GGetKalaFromPymankarID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_GetKalaFromPymankarIngDeleteByGGetKalaFromPymankarID";
            sqlcmd.CommandType = System.Data.CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@GGetKalaFromPymankarID", GGetKalaFromPymankarID);

            sqlcmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
        }

        /// <summary>
        /// Returns all item rows of one receipt, or an empty list when none exist. The query has no
        /// ORDER BY, so the list order is not guaranteed by the server.
        /// </summary>
        public static List<GetKalaFromPymankarIngModel> SelectAllByGGetKalaFromPymankarID(Guid GGetKalaFromPymankarID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "SELECT * FROM View_GetKalaFromPymankarIng WHERE GGetKalaFromPymankarID = @GGetKalaFromPymankarID";
            sqlcmd.Parameters.AddWithValue("@GGetKalaFromPymankarID", GGetKalaFromPymankarID);
            IDataReader iDataReader = null;
            List<GetKalaFromPymankarIngModel> GetKalaFromPymankarIngs = new List<GetKalaFromPymankarIngModel>();
            try
            {
                iDataReader = sqlcmd.ExecuteReader();
                while (iDataReader.Read())
                {
                    GetKalaFromPymankarIngs.Add(ConvertDataRowToObject(iDataReader));
                }
            }
            finally
            {
                // The reader is closed first so the connection is free before CloseConnection
                // runs, even if mapping a row throws.
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            }
            return GetKalaFromPymankarIngs;
        }
    }
}
