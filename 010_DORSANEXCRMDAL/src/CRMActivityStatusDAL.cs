/*
 * Loads every row of the CRMActivityStatus table into a list of models. SelectAll gets its command
 * from DorsanexConnectionManager.ConfigureCommand, runs the query and hands each reader row to
 * ConvertDataRowToObject. In finally, the reader is closed and the connection is handed to
 * CloseConnection, whether or not a row fails to parse.
 */
using DORSANEX.CRMModel;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
namespace DORSANEX.CRMDAL
{
    /// Class to Data Accress Layer for   [CRMActivityStatus]
    public sealed class CRMActivityStatusDAL
    {
        #region Internal & Private Methods

        /// <summary>
        /// Reads both columns by name, so SELECT * works whatever the column order is. A NULL code
        /// makes byte.Parse throw, and so does a code above 255: for example, 300 gives an
        /// OverflowException.
        /// </summary>
        private static CRMActivityStatusModel ConvertDataRowToObject(System.Data.IDataReader iDataReader)
        {
            CRMActivityStatusModel _CRMActivityStatusModel = new CRMActivityStatusModel();
            
            _CRMActivityStatusModel.CRMActivityStatusCode = byte.Parse(iDataReader["CRMActivityStatusCode"].ToString());
            _CRMActivityStatusModel.CRMActivityStatusName = iDataReader["CRMActivityStatusName"].ToString();
            
            return _CRMActivityStatusModel;
        }
        #endregion

        #region External Methods

        public static List<CRMActivityStatusModel> SelectAll(
            SqlConnection SqlCon = null, 
            SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "SELECT * FROM [CRMActivityStatus]";
            
            IDataReader myDataRead = null;
            List<CRMActivityStatusModel> lstCRMActivityStatusModels = new List<CRMActivityStatusModel>();

            try
            {
                myDataRead = cmd.ExecuteReader();
                while (myDataRead.Read())
                    lstCRMActivityStatusModels.Add(ConvertDataRowToObject(myDataRead));
            }
            finally
            {
                if (myDataRead != null)
                    myDataRead.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return lstCRMActivityStatusModels;
        }
        #endregion

    }
}
