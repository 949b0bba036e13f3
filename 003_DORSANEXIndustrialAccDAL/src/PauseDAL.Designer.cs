namespace DORSANEX.IndustrialAccDAL
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;

    public sealed class PauseDAL
    {
        private PauseDAL() { }

        private static DORSANEX.IndustrialAccModel.PauseModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            DORSANEX.IndustrialAccModel.PauseModel objacc = new DORSANEX.IndustrialAccModel.PauseModel();
            objacc.GPauseId = new Guid(iDataReader["GPauseId"].ToString());
            objacc.PauseId = Convert.ToInt32(iDataReader["PauseId"].ToString());
            objacc.PauseCode = iDataReader["PauseCode"].ToString();
            objacc.PauseTitle = iDataReader["PauseTitle"].ToString();
            objacc.PauseTypeCode = Convert.ToByte(iDataReader["PauseTypeCode"].ToString());
            objacc.PauseTypeTitle = iDataReader["PauseTypeTitle"].ToString();

            return objacc;
        }

        public static Guid Insert(string pauseCode, string pauseTitle, byte pauseTypeCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_PauseInsert";
            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.AddWithValue("@PauseCode", pauseCode);
            command.Parameters.AddWithValue("@PauseTitle", pauseTitle);
            command.Parameters.AddWithValue("@PauseTypeCode", pauseTypeCode);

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

        public static IndustrialAccModel.PauseModel Select(Guid GPauseId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            DORSANEX.IndustrialAccModel.PauseModel pauseModel = null;

            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_PauseSelect";
            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.AddWithValue("@GPauseId", GPauseId);

            using (IDataReader iDataReader = command.ExecuteReader())
            {
                if (iDataReader.Read())
                {
                    pauseModel = ConvertDataRowToObject(iDataReader);
                }
            }

            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return pauseModel;
        }

        public static DataSet SelectByPauseTypeCode(byte pauseTypeCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_PauseSelectByPauseTypeCode";
            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.AddWithValue("@PauseTypeCode", pauseTypeCode);

            var result = DorsanexConnectionManager.ExecuteDataset(command);

            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return result;
        }

        public static object SelectByPauseTypeCodeTop(byte pauseTypeCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_PauseSelectByPauseTypeCodeTop";
            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.AddWithValue("@PauseTypeCode", pauseTypeCode);

            var result = command.ExecuteScalar();

            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return result;
        }

        public static List<IndustrialAccModel.PauseModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_PauseSelectAll";
            command.CommandType = CommandType.StoredProcedure;

            var pauseModels = new List<DORSANEX.IndustrialAccModel.PauseModel>();

            using (IDataReader iDataReader = command.ExecuteReader())
            {
                while (iDataReader.Read())
                {
                    pauseModels.Add(ConvertDataRowToObject(iDataReader));
                }
            }

            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return pauseModels;
        }

        public static void Update(Guid GPauseId, string pauseCode, string pauseTitle, byte pauseTypeCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_PauseUpdate";
            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.AddWithValue("@GPauseId", GPauseId);
            command.Parameters.AddWithValue("@PauseCode", pauseCode);
            command.Parameters.AddWithValue("@PauseTitle", pauseTitle);
            command.Parameters.AddWithValue("@PauseTypeCode", pauseTypeCode);

            command.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }

        public static void Delete(Guid GPauseId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_PauseDelete";
            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.AddWithValue("@GPauseId", GPauseId);

            command.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }

        /// <summary>
        /// This method will delete the pauses whose pause type code equals pauseTypeCode.
        /// </summary>
        /// <param name="pauseTypeCode"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>
        /// <param name="DatabaseName"></param>
        public static void DeleteByPauseTypeCode(byte pauseTypeCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_PauseDeleteByPauseTypeCode";
            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.AddWithValue("@PauseTypeCode", pauseTypeCode);

            command.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }
    }
}
