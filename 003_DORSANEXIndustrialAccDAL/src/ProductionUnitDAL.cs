/*
 * Reads and writes production units, each with a Guid key, an integer id and a title, through the
 * usp_ProductionUnit procedures. Every method gets its command from
 * DorsanexConnectionManager.ConfigureCommand and returns the connection through CloseConnection
 * with the caller's transaction. Select and SelectAll map rows with ConvertDataRowToObject. Their
 * reads sit in try/finally, so the connection is handed back even when reading throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using DORSANEX.IndustrialAccModel;
using DORSANEX.CommonLibrary;

namespace DORSANEX.IndustrialAccDAL
{
    public sealed class ProductionUnitDAL
    {
        //********************************************************************************
        private ProductionUnitDAL() { }
        //********************************************************************************
        private static ProductionUnitModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            // All three columns are read without DBNull checks, so the procedures must always
            // return the key and id. A null there makes new Guid or int.Parse throw, while a null
            // title just becomes an empty string.
            ProductionUnitModel productionUnitModel = new ProductionUnitModel();
            productionUnitModel.GProductionUnitID = new Guid(iDataReader["GProductionUnitID"].ToString());
            productionUnitModel.ProductionUnitID = int.Parse(iDataReader["ProductionUnitID"].ToString());
            productionUnitModel.ProductionUnitTitle = iDataReader["ProductionUnitTitle"].ToString();

            return productionUnitModel;
        }

        //********************************************************************************
        public static Guid Insert(
                                      string productionUnitTitle, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
                                      string DatabaseName = "")
        {
            // Only the title is sent; the procedure creates the keys. It must return the new Guid
            // as the first column of the first row, which ExecuteScalar reads.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_ProductionUnitInsert";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@ProductionUnitTitle", productionUnitTitle);

            //جواب 
            Guid result = new Guid(cmd.ExecuteScalar().ToString());

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);

            return result;
        }
        //********************************************************************************
        public static ProductionUnitModel Select(Guid GProductionUnitID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
                                                  string DatabaseName = "")
        {
            // Stays null when the procedure returns no row, so callers must check for null. If
            // several rows come back, only the first is used.
            ProductionUnitModel productionUnitModel = null;

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_ProductionUnitSelect";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@GProductionUnitID", GProductionUnitID);

            try
            {
                using (IDataReader R = cmd.ExecuteReader())
                {
                    if (R.Read())
                        productionUnitModel = ConvertDataRowToObject(R);
                }
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return productionUnitModel;

        }

        //********************************************************************************
        public static List<ProductionUnitModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_ProductionUnitSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;
            
            List<ProductionUnitModel> result = new List<ProductionUnitModel>();

            try
            {
                // The using block disposes the reader before the finally block closes the
                // connection. An empty result gives an empty list.
                using (IDataReader R = cmd.ExecuteReader())
                {
                    while (R.Read())
                        result.Add(ConvertDataRowToObject(R));
                }
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return result;
        }

        //********************************************************************************
        public static void Update(Guid GProductionUnitID,
                                 string productionUnitTitle, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
                                    string DatabaseName = "")
        {
            // Sends the key and the new title. Nothing here checks that a row with that key
            // exists, and the number of affected rows is ignored.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_ProductionUnitUpdate";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@GProductionUnitID", GProductionUnitID);
            cmd.Parameters.AddWithValue("@ProductionUnitTitle", productionUnitTitle);

            cmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
        }

        //********************************************************************************
        public static void Delete(Guid GProductionUnitID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
                                  string DatabaseName = "")
        {
            // Deletes by key alone. Any effect on rows that refer to this unit is left to the
            // procedure and the database.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_ProductionUnitDelete";
            cmd.CommandType = CommandType.StoredProcedure;
            
            cmd.Parameters.AddWithValue("@GProductionUnitID", GProductionUnitID);

            cmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
        }
    }
}
