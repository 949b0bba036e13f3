/*
 * Stores and loads the rows that tie a formula to a work station and machine, along with their
 * function, setup and time texts, an optional service, a standard amount, and sale request, center
 * project and MasrafUnit links. Insert, the per-formula select and the per-formula delete each run
 * one usp_FormulaToWorkStation* stored procedure. Each gets its command from
 * DorsanexConnectionManager.ConfigureCommand and finishes by handing the command's connection and
 * the caller's transaction to CloseConnection. Select results become FormulaToWorkStationModel
 * objects one row at a time through ConvertDataRowToObject.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;
namespace DORSANEX.IndustrialAccDAL
{
    public sealed class FormulaToWorkStationDAL
    {
        /// <summary>
        /// Maps the reader's current row to a model, so Read must already have returned true. The
        /// two key columns, GFormulaId, GWorkStationId and GMachineId are required, and a NULL in
        /// any of them makes the Guid or int parse throw. GServiceID, StandardAmount and the four
        /// link ids are optional and keep the model's initial value when NULL. SetupTime, FromTime
        /// and ToTime are kept as strings, with NULL becoming an empty string.
        /// </summary>
        private static FormulaToWorkStationModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            FormulaToWorkStationModel _model = new FormulaToWorkStationModel();
            _model.GFormulaToWorkStationId = new Guid(iDataReader["GFormulaToWorkStationId"].ToString());
            _model.FormulaToWorkStationId = int.Parse(iDataReader["FormulaToWorkStationId"].ToString());
            _model.GFormulaId = new Guid(iDataReader["GFormulaId"].ToString());
            _model.GWorkStationId = new Guid(iDataReader["GWorkStationId"].ToString());
            _model.GMachineId = new Guid(iDataReader["GMachineId"].ToString());
            _model.wFunction = iDataReader["wFunction"].ToString();
            _model.SetupTime = iDataReader["SetupTime"].ToString();
            _model.FormulaCode = iDataReader["FormulaCode"].ToString();
            _model.FormulaName = iDataReader["FormulaName"].ToString();
            _model.MachineCode = iDataReader["MachineCode"].ToString();
            _model.MachineName = iDataReader["MachineName"].ToString();
            _model.WorkStationCode = iDataReader["WorkStationCode"].ToString();
            _model.WorkStationName = iDataReader["WorkStationName"].ToString();
            _model.FromTime = iDataReader["FromTime"].ToString();
            _model.ToTime = iDataReader["ToTime"].ToString();
            if (iDataReader["GServiceID"] != DBNull.Value)
                _model.GServiceID = new Guid(iDataReader["GServiceID"].ToString());
            _model.ServiceCode = iDataReader["ServiceCode"].ToString();
            _model.ServiceName = iDataReader["ServiceName"].ToString();
            _model.vahed1 = iDataReader["vahed1"].ToString();
            if (iDataReader["StandardAmount"] != DBNull.Value)
                _model.StandardAmount = decimal.Parse(iDataReader["StandardAmount"].ToString());
            if (iDataReader["GSaleRequestID"] != DBNull.Value)
                _model.GSaleRequestID = new Guid(iDataReader["GSaleRequestID"].ToString());
            _model.SaleRequestNo = iDataReader["SaleRequestNo"].ToString();
            _model.SaleReqCustName = iDataReader["SaleReqCustName"].ToString();
            if (iDataReader["CenterProjectId1"] != DBNull.Value)
                _model.CenterProjectId1 = new Guid(iDataReader["CenterProjectId1"].ToString());
            _model.VcpCode1 = iDataReader["VcpCode1"].ToString();
            _model.VcpName1 = iDataReader["VcpName1"].ToString();
            if (iDataReader["CenterProjectId2"] != DBNull.Value)
                _model.CenterProjectId2 = new Guid(iDataReader["CenterProjectId2"].ToString());
            _model.VcpCode2 = iDataReader["VcpCode2"].ToString();
            _model.VcpName2 = iDataReader["VcpName2"].ToString();
            if (iDataReader["MasrafUnitId"] != DBNull.Value)
                _model.MasrafUnitId = new Guid(iDataReader["MasrafUnitId"].ToString());
            _model.MasrafUnitCode = iDataReader["MasrafUnitCode"].ToString();
            _model.MasrafUnitName = iDataReader["MasrafUnitName"].ToString();
            return _model;
        }
        /// <summary>
        /// Sends every field of the model as given and returns the key from the first column of the
        /// procedure's result. No Guid.Empty-to-NULL conversion is done here, so optional ids reach
        /// the procedure exactly as the model holds them.
        /// </summary>
        public static Guid Insert(FormulaToWorkStationModel FormulaToWorkStation, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand _SqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            _SqlCommand.CommandText = "usp_FormulaToWorkStationInsert";
            _SqlCommand.CommandType = CommandType.StoredProcedure;
            _SqlCommand.Parameters.AddWithValue("@GFormulaId", FormulaToWorkStation.GFormulaId);
            _SqlCommand.Parameters.AddWithValue("@GWorkStationId", FormulaToWorkStation.GWorkStationId);
            _SqlCommand.Parameters.AddWithValue("@GMachineId", FormulaToWorkStation.GMachineId);
            _SqlCommand.Parameters.AddWithValue("@wFunction", FormulaToWorkStation.wFunction);
            _SqlCommand.Parameters.AddWithValue("@SetupTime", FormulaToWorkStation.SetupTime);
            _SqlCommand.Parameters.AddWithValue("@GServiceID", FormulaToWorkStation.GServiceID);
            _SqlCommand.Parameters.AddWithValue("@FromTime", FormulaToWorkStation.FromTime);
            _SqlCommand.Parameters.AddWithValue("@ToTime", FormulaToWorkStation.ToTime);
            _SqlCommand.Parameters.AddWithValue("@StandardAmount", FormulaToWorkStation.StandardAmount);
            _SqlCommand.Parameters.AddWithValue("@GSaleRequestID", FormulaToWorkStation.GSaleRequestID);
            _SqlCommand.Parameters.AddWithValue("@CenterProjectId1", FormulaToWorkStation.CenterProjectId1);
            _SqlCommand.Parameters.AddWithValue("@CenterProjectId2", FormulaToWorkStation.CenterProjectId2);
            _SqlCommand.Parameters.AddWithValue("@MasrafUnitId", FormulaToWorkStation.MasrafUnitId);
            Guid NewGuid;
            try
            {
                // If no row comes back, ExecuteScalar gives null and the ToString call throws, and
                // the finally block still runs CloseConnection.
                NewGuid = new Guid(_SqlCommand.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(_SqlCommand.Connection, sqlTran);
            }
            return NewGuid;
        }
        /// <summary>
        /// Removes every work station link of the formula in one procedure call; a formula with no
        /// links affects no rows.
        /// </summary>
        public static void DeleteByGFormulaId(Guid GFormulaId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand _SqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            _SqlCommand.CommandText = "usp_FormulaToWorkStationDeleteByGFormulaId";
            _SqlCommand.CommandType = CommandType.StoredProcedure;
            _SqlCommand.Parameters.AddWithValue("@GFormulaId", GFormulaId);
            _SqlCommand.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(_SqlCommand.Connection, sqlTran);
        }
        /// <summary>
        /// Lists the links of one formula. The reader is created inside try, so if mapping any row
        /// throws, the finally block still closes the reader before CloseConnection runs. In that
        /// case the exception propagates and the rows mapped so far are not returned.
        /// </summary>
        public static List<FormulaToWorkStationModel> SelectAllByFormulaId(Guid GFormulaId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand _SqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            _SqlCommand.CommandText = "usp_FormulaToWorkStationSelectAllByFormulaId";
            _SqlCommand.CommandType = CommandType.StoredProcedure;
            _SqlCommand.Parameters.AddWithValue("@GFormulaId", GFormulaId);
            IDataReader _IDataReader = null;
            List<FormulaToWorkStationModel> _result = new List<FormulaToWorkStationModel>();
            try
            {
                _IDataReader = _SqlCommand.ExecuteReader();
                while (_IDataReader.Read())
                    _result.Add(ConvertDataRowToObject(_IDataReader));
            }
            finally
            {
                // Still null when ExecuteReader itself threw, and then there is no reader to
                // close.
                if (_IDataReader != null)
                    _IDataReader.Close();
                DorsanexConnectionManager.CloseConnection(_SqlCommand.Connection, sqlTran);
            }
            return _result;
        }
    }
}
