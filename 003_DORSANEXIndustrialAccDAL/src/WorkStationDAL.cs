using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Static data-access class for workstations; every method runs one stored procedure through a
    /// command from DorsanexConnectionManager.ConfigureCommand, passing the caller's connection,
    /// transaction and database name when given.
    /// </summary>
    public sealed class WorkStationDAL
    {
        /// <summary>
        /// The private constructor keeps callers from creating instances, so the class is used only
        /// through its static methods.
        /// </summary>
        private WorkStationDAL()
        {
        }

        #region private Functions
        /// <summary>
        /// این تابع که یک ردیف را از جدول وضعیت های خط تولید که در دست می باشد دریافت می کند 
        /// و ستون های آن را شناسایی کرده و به کلاس وضعیت های خط تولید تبدیل کرده و باز می گرداند
        /// </summary>
        /// <param name="iDataReader"></param>
        /// <returns></returns>
        static private WorkStationModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var oWorkStationModel = new WorkStationModel();

            // Each value goes through ToString and then a parse, so a NULL column becomes an empty
            // string and the parse throws a FormatException instead of returning a default.
            oWorkStationModel.WorkStationId = int.Parse(iDataReader["WorkStationId"].ToString());
            // The Guid columns must hold a value; a NULL machine or production unit id makes the
            // Guid constructor throw while the whole row is being read.
            oWorkStationModel.GWorkStationId = new System.Guid(iDataReader["GWorkStationId"].ToString());
            // The type code must fit in a byte, 0 to 255; a stored value of 256 or more throws an
            // OverflowException here.
            oWorkStationModel.WorkStationTypeCode = byte.Parse(iDataReader["WorkStationTypeCode"].ToString());
            // Text columns are copied as they are; a NULL text column becomes an empty string
            // rather than null.
            oWorkStationModel.WorkStationTypeTitle = iDataReader["WorkStationTypeTitle"].ToString();
            oWorkStationModel.WorkStationCode = iDataReader["WorkStationCode"].ToString();
            oWorkStationModel.WorkStationName = iDataReader["WorkStationName"].ToString();
            oWorkStationModel.GMachineId = new System.Guid(iDataReader["GMachineId"].ToString());
            oWorkStationModel.MachineCode = iDataReader["MachineCode"].ToString();
            oWorkStationModel.MachineName = iDataReader["MachineName"].ToString();
            // PersonCount must be a non-null integer column, or int.Parse throws.
            oWorkStationModel.PersonCount = int.Parse(iDataReader["PersonCount"].ToString());
            oWorkStationModel.GProductionUnitID = new System.Guid(iDataReader["GProductionUnitID"].ToString());
            oWorkStationModel.ProductionUnitTitle = iDataReader["ProductionUnitTitle"].ToString();

            return oWorkStationModel;
        }
        #endregion

        /// <summary>
        /// وضعیت های خط تولید را ثبت می کند
        /// </summary>
        /// <returns></returns>
        static public System.Guid Insert(byte workStationTypeCode, string workStationCode, string workStationName,
            System.Guid GMachineId, int personCount, System.Guid GProductionUnitID,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // When sqlcon is null, the helper is expected to supply the connection, which
            // CloseConnection then receives back through sqlcmd.Connection.
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlcmd.CommandText = "usp_WorkStationInsert";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            sqlcmd.Parameters.AddWithValue("@WorkStationTypeCode", workStationTypeCode);
            sqlcmd.Parameters.AddWithValue("@WorkStationCode", workStationCode);
            sqlcmd.Parameters.AddWithValue("@WorkStationName", workStationName);
            sqlcmd.Parameters.AddWithValue("@GMachineId", GMachineId);
            sqlcmd.Parameters.AddWithValue("@PersonCount", personCount);
            sqlcmd.Parameters.AddWithValue("@GProductionUnitID", GProductionUnitID);

            // The procedure must return the new workstation's Guid as its first column; an empty
            // result makes ExecuteScalar return null and the ToString call throw.
            System.Guid oGWorkStationId;
            try
            {
                oGWorkStationId = new System.Guid(sqlcmd.ExecuteScalar().ToString());
            }
            finally
            {
                // sqlTran is passed so the helper can tell whether the connection belongs to a
                // caller's transaction; the call runs even when the execute throws.
                DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            }
            return oGWorkStationId;
        }

        /// <summary>
        /// وضعیت های خط تولید را باز می گرداند
        /// </summary>
        /// <returns></returns>
        static public WorkStationModel Select(System.Guid GworkStationId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Stays null when no row matches the Guid, so callers must check for null.
            WorkStationModel oWorkStationModel = null;

            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlcmd.CommandText = "usp_WorkStationSelect";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@GWorkStationId", GworkStationId);

            // The reader is closed here so that another command can run on a shared connection.
            var iDataReader = sqlcmd.ExecuteReader();
            // Only the first row is read; any further rows from the procedure are ignored.
            if (iDataReader.Read())
                oWorkStationModel = ConvertDataRowToObject(iDataReader);

            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return oWorkStationModel;
        }

        /// <summary>
        /// با وضعیت های خط تولید را بر اساس شماره دستگاه باز می گرداند
        /// </summary>
        /// <returns></returns>
        static public System.Data.DataSet SelectByMachineId(System.Guid GMachineId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WorkStationSelectByMachineId";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@GMachineId", GMachineId);

            // Returns the whole result set as a DataSet, with no mapping into models, so column
            // names come straight from the procedure.
            DataSet odataSet = DorsanexConnectionManager.ExecuteDataset(sqlcmd);
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);

            return odataSet;
        }

        /// <summary>
        /// ایستگاه کاری را بر اساسشماره نوع ایستگاه کاری باز می گرداند
        /// </summary>
        /// <returns></returns>
        static public System.Data.DataSet SelectByWorkStationTypeCode(byte workStationTypeCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WorkStationSelectByWorkStationTypeCode";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@WorkStationTypeCode", workStationTypeCode);

            DataSet odataSet = DorsanexConnectionManager.ExecuteDataset(sqlcmd);
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);

            return odataSet;
        }

        /// <summary>
        /// یک وضعیت خط تولید را از یک دستگاه باز می گرداند
        /// </summary>
        /// <returns></returns>
        static public object SelectByMachineIdTop(System.Guid GMachineId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WorkStationSelectByMachineIdTop";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@GMachineId", GMachineId);

            // Returns the raw scalar: null when no workstation matches, or DBNull when the first
            // column is NULL, so callers must test both before using it.
            object oWorkStationId = sqlcmd.ExecuteScalar();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);

            return oWorkStationId;
        }

        /// <summary>
        /// یک ایستگاه کاری را بر اساس شماره نوع ایستگاه کاری باز می گرداند
        /// </summary>
        /// <returns></returns>
        static public object SelectByWorkStationTypeCodeTop(byte workStationTypeCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WorkStationSelectByWorkStationTypeCodeTop";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@WorkStationTypeCode", workStationTypeCode);

            // Same rule as SelectByMachineIdTop: the result may be null or DBNull and is not
            // converted.
            object oWorkStationId = sqlcmd.ExecuteScalar();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);

            return oWorkStationId;
        }
        
        /// <summary>
        /// وضعیت های خط تولید را باز می گرداند
        /// </summary>
        /// <returns></returns>
        static public List<WorkStationModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlcmd.CommandText = "usp_WorkStationSelectAll";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            // An empty list, not null, is returned when there are no workstations.
            var oWorkStationModels = new List<WorkStationModel>();
            var iDataReader = sqlcmd.ExecuteReader();

            try
            {
                while (iDataReader.Read())
                    oWorkStationModels.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            }
            return oWorkStationModels;
        }

        /// <summary>
        /// وضعیت های خط تولید را بر روزرسانی می کند
        /// </summary>
        static public void Update(System.Guid GworkStationId, byte workStationTypeCode, string workStationCode, string workStationName,
               System.Guid GMachineId, int personCount, System.Guid GProductionUnitID,
                SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlcmd.CommandText = "usp_WorkStationUpdate";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@GWorkStationId", GworkStationId);
            sqlcmd.Parameters.AddWithValue("@WorkStationTypeCode", workStationTypeCode);
            sqlcmd.Parameters.AddWithValue("@WorkStationCode", workStationCode);
            sqlcmd.Parameters.AddWithValue("@WorkStationName", workStationName);
            sqlcmd.Parameters.AddWithValue("@GMachineId", GMachineId);
            sqlcmd.Parameters.AddWithValue("@PersonCount", personCount);
            sqlcmd.Parameters.AddWithValue("@GProductionUnitID", GProductionUnitID);

            // The number of rows affected is discarded, so updating an unknown Guid raises no
            // error here.
            try
            {
                sqlcmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// وضعیت های خط تولید را حذف می کند
        /// </summary>
        static public void Delete(System.Guid GworkStationId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlcmd.CommandText = "usp_WorkStationDelete";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@GWorkStationId", GworkStationId);

            // Deleting a Guid that does not exist passes without any signal to the caller.
            try
            {
                sqlcmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// وضعیت خط تولید را با استفاده از شماره دستگاه حذف می کند
        /// </summary>
        static public void DeleteByMachineId(System.Guid GMachineId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WorkStationDeleteByMachineId";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@GMachineId", GMachineId);

            // Deletes every workstation of the machine in one call; the row count is not returned.
            try
            {
                sqlcmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// وضعیت خط تولید را با استفاده از شماره نوع ایستگاه حذف می کند
        /// </summary>
        static public void DeleteByWorkStationTypeCode(byte workStationTypeCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WorkStationDeleteByWorkStationTypeCode";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@WorkStationTypeCode", workStationTypeCode);

            // Deletes all workstations of the given type; the count of removed rows is discarded.
            try
            {
                sqlcmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            }
        }
    }
}
