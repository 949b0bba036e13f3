/*
 * Saves and loads score bands in the Scores table. Each band is keyed by kind and Score and
 * carries a FromAmount to ToAmount range. Upsert reuses one command for every model in the list,
 * and SelectAll maps each row through ConvertDataRowToObject. Both methods call CloseConnection in
 * finally.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    /// Class to Data Accress Layer for   [RFMScore]
    public sealed class RFMScoreDAL
    {
        #region Internal & Private Methods

        /// <summary>
        /// The value is read from the Kind column into the model's kind field. Score, FromAmount
        /// and ToAmount must be non-NULL, or the parse throws.
        /// </summary>
        private static RFMScoreModel ConvertDataRowToObject(System.Data.IDataReader iDataReader)
        {
            RFMScoreModel _RFMScoreModel = new RFMScoreModel();
            
            _RFMScoreModel.kind = iDataReader["Kind"].ToString();
            _RFMScoreModel.Score = int.Parse(iDataReader["Score"].ToString());
            _RFMScoreModel.FromAmount = decimal.Parse(iDataReader["FromAmount"].ToString());
            _RFMScoreModel.ToAmount = decimal.Parse(iDataReader["ToAmount"].ToString());
            
            return _RFMScoreModel;
        }
        #endregion

        #region External Methods
        public static void Upsert(
            List<RFMScoreModel> lstScores,
            SqlConnection SqlCon = null, 
            SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // Insert-or-update keyed on kind and Score. If a row with kind A and Score 3 already
            // exists, passing A and 3 with new amounts updates that row. Passing A and 6 when no
            // such row exists inserts it.
            cmd.CommandText = @"if not exists (Select Top 1 1 From Scores Where kind = @kind And Score = @Score)
                                   Insert Into Scores (kind, FromAmount, ToAmount, Score) 
                                        Values (@kind, @fromAmount, @toAmount, @Score) 
                                else
                                    Update Scores Set FromAmount = @fromAmount , ToAmount = @toAmount 
                                        Where kind = @kind And Score = @Score ";

            try
            {
                // Each model runs as its own statement, so if one fails, the earlier rows have
                // already been executed. An empty list runs nothing and only closes the
                // connection.
                foreach (RFMScoreModel rfmModel in lstScores)
                {
                    cmd.Parameters.AddWithValue("@kind", rfmModel.kind);
                    cmd.Parameters.AddWithValue("@fromAmount", rfmModel.FromAmount);
                    cmd.Parameters.AddWithValue("@toAmount", rfmModel.ToAmount);
                    cmd.Parameters.AddWithValue("@Score", rfmModel.Score);
                    cmd.ExecuteNonQuery();
                    // Clearing lets the next model add its four parameters afresh. Without it,
                    // each name would be added again and the command would carry duplicate
                    // parameters.
                    cmd.Parameters.Clear();
                }
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        public static List<RFMScoreModel> SelectAll(
            SqlConnection SqlCon = null,
            SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "SELECT * FROM dbo.Scores ";

            List<RFMScoreModel> lstRFMScoreModels = new List<RFMScoreModel>();

            IDataReader myDataRead = null;
            try
            {
                myDataRead = cmd.ExecuteReader();
                while (myDataRead.Read())
                    lstRFMScoreModels.Add(ConvertDataRowToObject(myDataRead));
            }
            finally
            {
                if (myDataRead != null)
                    myDataRead.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return lstRFMScoreModels;
        }
        #endregion

    }
}
