/*
 * Loads and saves barcode settings through stored procedures, using DorsanexConnectionManager to
 * build each command from the optional connection, transaction and database name and to release it
 * afterwards. Select takes no key and maps the first row returned, so the procedure decides which
 * record is read. Insert and Update pass the four boolean flags from an IndBarcodeSettingModel.
 * ConvertDataRowToObject is the one place where reader columns become model properties.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    public sealed class IndBarcodeSettingDAL
    {
        private IndBarcodeSettingDAL() { }

        #region Private Method

        /// <summary>
        /// Every column is checked for DBNull first, so a null leaves that property at the model's
        /// initial value instead of throwing.
        /// </summary>
        private static IndBarcodeSettingModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            IndBarcodeSettingModel indbarcodesettingModel = new IndBarcodeSettingModel();

            if (!(iDataReader["GIndBarcodeSettingID"] == DBNull.Value))
                indbarcodesettingModel.GIndBarcodeSettingID = new Guid(iDataReader["GIndBarcodeSettingID"].ToString());
            if (!(iDataReader["IndBarcodeSettingID"] == DBNull.Value))
                indbarcodesettingModel.IndBarcodeSettingID = int.Parse(iDataReader["IndBarcodeSettingID"].ToString());
            // bool.Parse accepts the text "True" or "False", which is what ToString gives for a
            // boxed bool, so these columns must come back as booleans; text such as "1" would fail
            // to parse.
            if (!(iDataReader["TajmiProgramming"] == DBNull.Value))
                indbarcodesettingModel.TajmiProgramming = bool.Parse(iDataReader["TajmiProgramming"].ToString());
            if (!(iDataReader["AutoSend"] == DBNull.Value))
                indbarcodesettingModel.AutoSend = bool.Parse(iDataReader["AutoSend"].ToString());
            if (!(iDataReader["PrintBarcodeWithProduct"] == DBNull.Value))
                indbarcodesettingModel.PrintBarcodeWithProduct = bool.Parse(iDataReader["PrintBarcodeWithProduct"].ToString());
            if (!(iDataReader["DefPlanning"] == DBNull.Value))
                indbarcodesettingModel.DefPlanning = bool.Parse(iDataReader["DefPlanning"].ToString());

            return indbarcodesettingModel;
        }
        #endregion

        #region Insert
        /// <summary>
        /// Only the four flags are sent; the identifiers are left to the procedure, and
        /// GIndBarcodeSettingID is read back from the first column of the first row.
        /// </summary>
        public static Guid Insert(IndBarcodeSettingModel indbarcodesettingModel, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_IndBarcodeSettingInsert";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.AddWithValue("@TajmiProgramming", indbarcodesettingModel.TajmiProgramming);
            sqlCommand.Parameters.AddWithValue("@AutoSend", indbarcodesettingModel.AutoSend);
            sqlCommand.Parameters.AddWithValue("@PrintBarcodeWithProduct", indbarcodesettingModel.PrintBarcodeWithProduct);
            sqlCommand.Parameters.AddWithValue("@DefPlanning", indbarcodesettingModel.DefPlanning);

            Guid gINDBarcodeSettingID;
            try
            {
                // Convert.ToString turns a null scalar into an empty string, so a procedure that
                // returns nothing ends in a FormatException from new Guid; the finally block still
                // releases the connection.
                gINDBarcodeSettingID = new Guid(Convert.ToString(sqlCommand.ExecuteScalar()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
            return gINDBarcodeSettingID;
        }
        #endregion

        #region Select
        /// <summary>
        /// Returns the first row's settings, or null when the procedure yields none; the using
        /// block closes the reader before the finally releases the connection, whether or not
        /// mapping throws.
        /// </summary>
        public static IndBarcodeSettingModel Select(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            IndBarcodeSettingModel indbarcodesettingModel = null;
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_IndBarcodeSettingSelect";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                using (IDataReader iDataReader = sqlCommand.ExecuteReader())
                {
                    if (iDataReader.Read())
                    {
                        indbarcodesettingModel = ConvertDataRowToObject(iDataReader);
                    }
                }
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
            return indbarcodesettingModel;
        }
        #endregion

     

        #region Update
        public static void Update(IndBarcodeSettingModel indbarcodesettingModel, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_IndBarcodeSettingUpdate";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            // A Guid.Empty key is sent as DBNull so the procedure receives NULL;
            // IndBarcodeSettingID is sent alongside it, and how the two are matched is left to
            // usp_IndBarcodeSettingUpdate.
            if (indbarcodesettingModel.GIndBarcodeSettingID == default(Guid))
                sqlCommand.Parameters.AddWithValue("@GIndBarcodeSettingID", DBNull.Value);
            else
                sqlCommand.Parameters.AddWithValue("@GIndBarcodeSettingID", indbarcodesettingModel.GIndBarcodeSettingID);
            sqlCommand.Parameters.AddWithValue("@IndBarcodeSettingID", indbarcodesettingModel.IndBarcodeSettingID);
            sqlCommand.Parameters.AddWithValue("@TajmiProgramming", indbarcodesettingModel.TajmiProgramming);
            sqlCommand.Parameters.AddWithValue("@AutoSend", indbarcodesettingModel.AutoSend);
            sqlCommand.Parameters.AddWithValue("@PrintBarcodeWithProduct", indbarcodesettingModel.PrintBarcodeWithProduct);
            sqlCommand.Parameters.AddWithValue("@DefPlanning", indbarcodesettingModel.DefPlanning);

            sqlCommand.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
        }
        #endregion

       
    }
}
