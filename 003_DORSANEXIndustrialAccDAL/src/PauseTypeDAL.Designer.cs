namespace DORSANEX.IndustrialAccDAL
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;

    public sealed class PauseTypeDAL
    {
        private PauseTypeDAL() { }

        private static DORSANEX.IndustrialAccModel.PauseTypeModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            DORSANEX.IndustrialAccModel.PauseTypeModel objacc = new DORSANEX.IndustrialAccModel.PauseTypeModel();

            objacc.PauseTypeCode = Convert.ToByte(iDataReader["PauseTypeCode"].ToString());
            objacc.PauseTypeTitle = iDataReader["PauseTypeTitle"].ToString();

            return objacc;
        }

        public static int Insert(byte pauseTypeCode, string pauseTypeTitle, SqlConnection sqlcon = null, 
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_PauseTypeInsert";
            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.AddWithValue("@PauseTypeCode", pauseTypeCode);
            command.Parameters.AddWithValue("@PauseTypeTitle", pauseTypeTitle);

            int result = command.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return result;
        }

        public static IndustrialAccModel.PauseTypeModel Select(byte pauseTypeCode, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            DORSANEX.IndustrialAccModel.PauseTypeModel pauseTypeModel = null;

            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_PauseTypeSelect";
            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.AddWithValue("@PauseTypeCode", pauseTypeCode);

            IDataReader iDataReader = command.ExecuteReader();
            if (iDataReader.Read())
            {
                pauseTypeModel = ConvertDataRowToObject(iDataReader);
            }

            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return pauseTypeModel;
        }

        public static List<IndustrialAccModel.PauseTypeModel> SelectAll(SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_PauseTypeSelectAll";
            command.CommandType = CommandType.StoredProcedure;

            var pauseTypeModels = new List<DORSANEX.IndustrialAccModel.PauseTypeModel>();

            IDataReader iDataReader = command.ExecuteReader();
            while (iDataReader.Read())
            {
                pauseTypeModels.Add(ConvertDataRowToObject(iDataReader));
            }

            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return pauseTypeModels;
        }

        public static void Update(byte pauseTypeCode, string pauseTypeTitle, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_PauseTypeUpdate";
            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.AddWithValue("@PauseTypeCode", pauseTypeCode);
            command.Parameters.AddWithValue("@PauseTypeTitle", pauseTypeTitle);

            command.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }

        public static void Delete(byte pauseTypeCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_PauseTypeDelete";
            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.AddWithValue("@PauseTypeCode", pauseTypeCode);

            command.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }
    }
}
