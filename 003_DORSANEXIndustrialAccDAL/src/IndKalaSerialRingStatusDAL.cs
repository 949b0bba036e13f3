/*
 * Reads every ring status row through a stored procedure and maps each row into an
 * IndKalaSerialRingStatusModel. SelectAll gets its command from DorsanexConnectionManager, drives
 * the reader, and passes each row to ConvertDataRowToObject, which reads the two status columns by
 * name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    public sealed class IndKalaSerialRingStatusDAL
    {
        private IndKalaSerialRingStatusDAL() { }
        /// <summary>
        /// A NULL code leaves the model's default value. The name column is not checked, because
        /// DBNull.ToString() yields an empty string. The code is parsed from its string form, so a
        /// value outside 0–255 throws OverflowException.
        /// </summary>
        private static IndKalaSerialRingStatusModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            IndKalaSerialRingStatusModel indKalaSerialRingStatusModel = new IndKalaSerialRingStatusModel();
            if (iDataReader["KalaSerialRingStatusCode"] != DBNull.Value) indKalaSerialRingStatusModel.KalaSerialRingStatusCode = byte.Parse(iDataReader["KalaSerialRingStatusCode"].ToString());
            indKalaSerialRingStatusModel.KalaSerialRingStatusName = iDataReader["KalaSerialRingStatusName"].ToString();
            return indKalaSerialRingStatusModel;
        }
        
        public static System.Collections.Generic.List<IndKalaSerialRingStatusModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_IndKalaSerialRingStatusSelectAll";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            System.Collections.Generic.List<IndKalaSerialRingStatusModel> indKalaSerialRingStatusModels = new System.Collections.Generic.List<IndKalaSerialRingStatusModel>();
            IDataReader reader = null;
            // The finally block closes the reader and hands the connection back even when
            // ExecuteReader or the mapping throws. When there are no rows, the list comes back
            // empty rather than null.
            try
            {
                reader = sqlcmd.ExecuteReader();
                while (reader.Read())
                {                
                    indKalaSerialRingStatusModels.Add(ConvertDataRowToObject(reader));
                }
            }
            finally
            {
                if (reader != null) reader.Close();
                DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);//<-This is for close connection            
            }
            return indKalaSerialRingStatusModels;
        }

    }
}
