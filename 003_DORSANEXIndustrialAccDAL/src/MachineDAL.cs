/*
 * Maps machine rows between usp_Machine stored procedures and MachineModel objects. It follows the
 * same pattern of ConfigureCommand, one procedure call and CloseConnection with the caller's
 * transaction. Rows read through ConvertDataRowToObject also gain a ShamsiStartupDate, computed
 * from StartupDate by AHelper.ToShamsi. Machines can be fetched singly, all at once or by GKalaId.
 * SelectByKalaId returns an untyped DataSet and SelectByKalaIdTop returns a raw scalar rather than
 * models. Insert and Update take each field as a separate argument instead of a model.
 */
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;
using DORSANEX.CommonLibrary;
using System.Collections.Generic;
using System;
using System.Data;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Holds only static methods; the private constructor prevents instances.
    /// </summary>
    public sealed class MachineDAL
    {
        private MachineDAL()
        {
        }

        /// <summary>
        /// Unlike the loss-product mapper, this one has no DBNull checks. A null GMachineId,
        /// MachineId, StartupDate, GKalaId or ProductionCapacity becomes an empty string and its
        /// parse throws, so the procedures must return those columns non-null. Null text columns
        /// become "".
        /// </summary>
        private static MachineModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            MachineModel machine = new MachineModel();
            machine.GMachineId = new Guid(iDataReader["GMachineId"].ToString());
            machine.MachineId = int.Parse(iDataReader["MachineId"].ToString());
            machine.MachineCode = iDataReader["MachineCode"].ToString();
            machine.MachineName = iDataReader["MachineName"].ToString();
            // DateTime.Parse reads the date's text under the current culture, the same culture
            // that produced it, so the value round-trips within one process.
            machine.StartupDate = DateTime.Parse(iDataReader["StartupDate"].ToString());
            machine.GKalaId = new Guid(iDataReader["GKalaId"].ToString());
            machine.ProductionCapacity = decimal.Parse(iDataReader["ProductionCapacity"].ToString());
            machine.StandardTimeZarb = iDataReader["StandardTimeZarb"].ToString();
            machine.KalaNo = iDataReader["KalaNo"].ToString();
            machine.KalaName = iDataReader["KalaName"].ToString();
            machine.KalaUnitName = iDataReader["vahed1"].ToString();//Name changed to "KalaUnitName" but is "vahed1", because it is used in another place by this name.

            // Must run after StartupDate is set, since it converts that parsed value; this field
            // is never read from the database.
            machine.ShamsiStartupDate = AHelper.ToShamsi(machine.StartupDate);
            return machine;
        }

        public static Guid Insert(string machineCode, string machineName, DateTime startupDate, Guid GKalaId, decimal productionCapacity, string standardTimeZarb, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_MachineInsert";
            command.CommandType = CommandType.StoredProcedure;
            

            // Unlike LossProductDAL.Insert, no value is mapped to DBNull here, so each of the six
            // arguments is sent exactly as given.
            command.Parameters.AddWithValue("@MachineCode", machineCode); command.Parameters.AddWithValue("@MachineName", machineName); command.Parameters.AddWithValue("@StartupDate", startupDate); command.Parameters.AddWithValue("@GKalaId", GKalaId); command.Parameters.AddWithValue("@ProductionCapacity", productionCapacity); command.Parameters.AddWithValue("@StandardTimeZarb", standardTimeZarb);
            // The procedure's first column must be the new machine's Guid in parsable text; a null
            // scalar throws NullReferenceException and a non-Guid value throws FormatException.
            Guid tmpResult = new Guid(command.ExecuteScalar().ToString());
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return tmpResult;
        }

        public static MachineModel Select(Guid GMachineId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            MachineModel machine = null;
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_MachineSelect";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GMachineId", GMachineId);
            try
            {
                // The using block disposes the reader before finally runs, so the reader is closed
                // ahead of CloseConnection. The method returns null when no row matches and
                // ignores any rows after the first.
                using (IDataReader dr = command.ExecuteReader())
                {
                    if (dr.Read()) machine = ConvertDataRowToObject(dr);
                }
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return machine;
        }

        public static DataSet SelectByKalaId(Guid kalaId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_MachineSelectByKalaId";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GKalaId", kalaId);
            // The result comes from DorsanexConnectionManager.ExecuteDataset as a DataSet, so
            // callers get the procedure's columns as raw tables rather than MachineModel objects.
            DataSet ds = DorsanexConnectionManager.ExecuteDataset(command);
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return ds;
        }

        public static object SelectByKalaIdTop(Guid kalaId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_MachineSelectByKalaIdTop";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GKalaId", kalaId);
            // ExecuteScalar gives the first column of the first row. It returns null when there is
            // no row and DBNull.Value when that column is null, so callers must handle both before
            // casting.
            object result = command.ExecuteScalar();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return result;
        }

        public static List<MachineModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_MachineSelectAll";
            command.CommandType = CommandType.StoredProcedure;
            List<MachineModel> tmpResult = new List<MachineModel>();
            try
            {
                // Reads until the reader is exhausted; an empty result gives an empty list, and
                // one row that fails to parse aborts the whole call.
                using (IDataReader dr = command.ExecuteReader())
                {
                    while (dr.Read()) tmpResult.Add(ConvertDataRowToObject(dr));
                }
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return tmpResult;
        }

        public static void Update(Guid GMachineId, string machineCode, string machineName, DateTime startupDate, Guid GKalaId, decimal productionCapacity, string standardTimeZarb, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_MachineUpdate";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GMachineId", GMachineId);
            // Sends the same six fields as Insert, plus the key GMachineId that picks the row to
            // change.
            command.Parameters.AddWithValue("@MachineCode", machineCode); command.Parameters.AddWithValue("@MachineName", machineName); command.Parameters.AddWithValue("@StartupDate", startupDate); command.Parameters.AddWithValue("@GKalaId", GKalaId); command.Parameters.AddWithValue("@ProductionCapacity", productionCapacity); command.Parameters.AddWithValue("@StandardTimeZarb", standardTimeZarb);
            command.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }

        public static void Delete(Guid GMachineId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_MachineDelete";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GMachineId", GMachineId);
            command.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }

        /// <summary>
        /// Deletes by GKalaId rather than by machine key, in one procedure call; the affected-row
        /// count from ExecuteNonQuery is discarded.
        /// </summary>
        public static void DeleteByKalaId(Guid kalaId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_MachineDeleteByKalaId";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GKalaId", kalaId);
            command.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }
    }
}
