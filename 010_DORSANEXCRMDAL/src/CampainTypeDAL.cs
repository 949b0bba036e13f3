/*
 * Creates, reads, updates and deletes campaign types, each operation through its own stored
 * procedure. Select and SelectAll map reader rows with ConvertDataRowToObject. Insert returns the
 * key the insert procedure yields, while Update and Delete return nothing. Each method hands the
 * optional connection, transaction and database name to ConfigureCommand, and passes the command's
 * connection and transaction to CloseConnection in finally.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    /// Class to Data Accress Layer for   [CampainType]
    public sealed class CampainTypeDAL
    {
        #region Internal & Private Methods

        /// <summary>
        /// Expects the select procedures to return CampainTypeID, GCampainTypeID and
        /// CampainTypeName by those names. A NULL or non-numeric id throws, and so does text that
        /// is not a Guid.
        /// </summary>
        private static CampainTypeModel ConvertDataRowToObject(System.Data.IDataReader iDataReader)
        {
            CampainTypeModel _CampainTypeModel = new CampainTypeModel();
            
            _CampainTypeModel.CampainTypeID = int.Parse(iDataReader["CampainTypeID"].ToString());
            _CampainTypeModel.GCampainTypeID = new Guid(iDataReader["GCampainTypeID"].ToString());
            _CampainTypeModel.CampainTypeName = iDataReader["CampainTypeName"].ToString();
            return _CampainTypeModel;
        }
        #endregion

        #region External Methods
        /// <summary>
        /// Passes only the name to usp_CampainTypeInsert and turns the scalar result into a Guid. A
        /// null result makes ToString throw before gRes is set, and finally still runs.
        /// </summary>
        public static Guid Insert(
            string campainTypeName,
            SqlConnection SqlCon = null, 
            SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CampainTypeInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@CampainTypeName", campainTypeName);
            Guid gRes;
            try
            {
                gRes = new Guid(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return gRes;
        }

        /// <summary>
        /// Returns the first row usp_CampainTypeSelect yields for the id, or null when it yields
        /// none.
        /// </summary>
        public static CampainTypeModel Select(Guid GcampainTypeID,
            SqlConnection SqlCon = null,
            SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // Reads here go through stored procedures as well, so the column set comes from the
            // procedure rather than from SQL text in this class.
            cmd.CommandText = "usp_CampainTypeSelect";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCampainTypeID", GcampainTypeID);
            CampainTypeModel _CampainTypeModel = null;
            IDataReader myDataRead = null;
            try
            {
                myDataRead = cmd.ExecuteReader();
                if (myDataRead.Read())
                    _CampainTypeModel = ConvertDataRowToObject(myDataRead);
            }
            finally
            {
                if (myDataRead != null)
                    myDataRead.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return _CampainTypeModel;
        }

        /// <summary>
        /// Builds the list row by row from usp_CampainTypeSelectAll. A procedure that returns no
        /// rows gives an empty list. A row that fails to parse ends the loop with its exception,
        /// after the reader has been closed in finally.
        /// </summary>
        public static List<CampainTypeModel> SelectAll(
            SqlConnection SqlCon = null,
            SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CampainTypeSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;
            List<CampainTypeModel> lstCampainTypeModels = new List<CampainTypeModel>();
            IDataReader myDataRead = null;
            try
            {
                myDataRead = cmd.ExecuteReader();
                while (myDataRead.Read())
                    lstCampainTypeModels.Add(ConvertDataRowToObject(myDataRead));
            }
            finally
            {
                if (myDataRead != null)
                    myDataRead.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return lstCampainTypeModels;
        }

        /// <summary>
        /// Sends both the key and the new name to usp_CampainTypeUpdate. The row count is
        /// discarded, so an unknown key is not reported.
        /// </summary>
        public static void Update(
            Guid GcampainTypeID, string campainTypeName,
            SqlConnection SqlCon = null, 
            SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CampainTypeUpdate";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCampainTypeID", GcampainTypeID);
            cmd.Parameters.AddWithValue("@CampainTypeName", campainTypeName);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Sends only the key to usp_CampainTypeDelete and discards the row count, so a key that
        /// matches nothing passes silently.
        /// </summary>
        public static void Delete(Guid GcampainTypeID,
            SqlConnection SqlCon = null, 
            SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CampainTypeDelete";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCampainTypeID", GcampainTypeID);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }
        #endregion

    }
}
