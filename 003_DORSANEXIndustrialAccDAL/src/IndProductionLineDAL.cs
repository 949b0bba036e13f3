/*
 * Performs create, read, update and delete for production lines, each a code and name keyed by a
 * Guid and an integer id, through stored procedures run on commands from
 * DorsanexConnectionManager. Every method builds its command from the optional connection,
 * transaction and database name, and passes the same connection and transaction to CloseConnection
 * once the procedure has run. Select, Update and Delete send Guid.Empty as DBNull, so the
 * procedure sees NULL in place of an unset key. Reads go through ConvertDataRowToObject.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    public sealed class IndProductionLineDAL
    {
        private IndProductionLineDAL() { }

        #region Private Method

        /// <summary>
        /// GIndProductionLineID and IndProductionLineID keep the model's initial values when their
        /// columns are DBNull, and IndProductionLineID must be text that int.Parse accepts; the
        /// code and name are copied as text, with a DBNull becoming an empty string.
        /// </summary>
        private static IndProductionLineModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            IndProductionLineModel indproductionlineModel = new IndProductionLineModel();

            if (!(iDataReader["GIndProductionLineID"] == DBNull.Value))
                indproductionlineModel.GIndProductionLineID = new Guid(iDataReader["GIndProductionLineID"].ToString());
            if (!(iDataReader["IndProductionLineID"] == DBNull.Value))
                indproductionlineModel.IndProductionLineID = int.Parse(iDataReader["IndProductionLineID"].ToString());
            indproductionlineModel.ProductionLineCode = iDataReader["ProductionLineCode"].ToString();
            indproductionlineModel.ProductionLineName = iDataReader["ProductionLineName"].ToString();
            return indproductionlineModel;
        }
        #endregion

        #region Insert
        /// <summary>
        /// Sends only the code and name; the key comes back from usp_IndProductionLineInsert in the
        /// first column of the first row, and a null result becomes an empty string that fails to
        /// parse as a Guid.
        /// </summary>
        public static Guid Insert(IndProductionLineModel indproductionlineModel, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_IndProductionLineInsert";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.AddWithValue("@ProductionLineCode", indproductionlineModel.ProductionLineCode);
            sqlCommand.Parameters.AddWithValue("@ProductionLineName", indproductionlineModel.ProductionLineName);
            Guid gINDProductionLineID = new Guid(Convert.ToString(sqlCommand.ExecuteScalar()));
            DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            return gINDProductionLineID;
        }
        #endregion

        #region Select
        /// <summary>
        /// Returns the first matching row, or null when there is none; with Guid.Empty the key goes
        /// out as NULL, and the procedure decides which row, if any, it then returns.
        /// </summary>
        public static IndProductionLineModel Select(Guid gIndProductionLineID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            IndProductionLineModel indproductionlineModel = null;
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_IndProductionLineSelect";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            if (gIndProductionLineID == default(Guid))
                sqlCommand.Parameters.AddWithValue("@GIndProductionLineID", DBNull.Value);
            else
                sqlCommand.Parameters.AddWithValue("@GIndProductionLineID", gIndProductionLineID);
            // The using block closes the reader before the connection is released below.
            using (IDataReader iDataReader = sqlCommand.ExecuteReader())
            {
                if (iDataReader.Read())
                {
                    indproductionlineModel = ConvertDataRowToObject(iDataReader);
                }
            }
            DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            return indproductionlineModel;
        }
        #endregion

        #region SelectAll
        /// <summary>
        /// Collects every row in the order returned, giving an empty list rather than null when
        /// there are none; the finally block releases the connection even if a row fails to map.
        /// </summary>
        public static List<IndProductionLineModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_IndProductionLineSelectAll";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            List<IndProductionLineModel> listINDProductionLine = new List<IndProductionLineModel>();
            try
            {
                using (IDataReader iDataReader = sqlCommand.ExecuteReader())
                {
                    while (iDataReader.Read())
                    {
                        listINDProductionLine.Add(ConvertDataRowToObject(iDataReader));
                    }
                }
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
            return listINDProductionLine;
        }
        #endregion

        #region Update
        public static void Update(IndProductionLineModel indproductionlineModel, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_IndProductionLineUpdate";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            // Both identifiers are sent, with the Guid going out as NULL when it is empty,
            // together with the new code and name.
            if (indproductionlineModel.GIndProductionLineID == default(Guid))
                sqlCommand.Parameters.AddWithValue("@GIndProductionLineID", DBNull.Value);
            else
                sqlCommand.Parameters.AddWithValue("@GIndProductionLineID", indproductionlineModel.GIndProductionLineID);
            sqlCommand.Parameters.AddWithValue("@IndProductionLineID", indproductionlineModel.IndProductionLineID);
            sqlCommand.Parameters.AddWithValue("@ProductionLineCode", indproductionlineModel.ProductionLineCode);
            sqlCommand.Parameters.AddWithValue("@ProductionLineName", indproductionlineModel.ProductionLineName);
            sqlCommand.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deletes by Guid only; an empty Guid is sent as NULL, and what the procedure does with
        /// that is decided in the procedure, not here.
        /// </summary>
        public static void Delete(Guid gIndProductionLineID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_IndProductionLineDelete";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            if (gIndProductionLineID == default(Guid))
                sqlCommand.Parameters.AddWithValue("@GIndProductionLineID", DBNull.Value);
            else
                sqlCommand.Parameters.AddWithValue("@GIndProductionLineID", gIndProductionLineID);
            sqlCommand.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
        }
        #endregion
    }
}
