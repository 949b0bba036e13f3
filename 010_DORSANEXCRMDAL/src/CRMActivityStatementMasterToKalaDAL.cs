/*
 * Reads and writes rows that pair an activity statement master Guid with a product Guid, each row
 * also carrying its own int ID and Guid, through stored procedures and one private mapper. Every
 * public method follows the same order. ConfigureCommand builds the command, then the procedure
 * name and parameters are set, and the command runs inside try. CloseConnection runs in finally
 * with the command's connection and the caller's transaction, so it also runs when the command or
 * the mapping throws. Guid arguments equal to Guid.Empty are sent as SQL NULL rather than as the
 * all-zero value, and every select procedure used here must return all the columns
 * ConvertDataRowToObject reads by name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Data access for the links between activity statement masters and products, each link keyed
    /// by both an int ID and a Guid. Every method takes an optional connection, transaction and
    /// database name, which are passed to DorsanexConnectionManager.ConfigureCommand.
    /// </summary>
    public sealed class CRMActivityStatementMasterToKalaDAL
    {
        #region Utility Methods
        /// <summary>
        /// Maps the current reader row to a new model, so the caller must already have called Read
        /// and got true. The four ID columns are tested for DBNull and are not assigned when NULL.
        /// The six text columns go through ToString, which turns DBNull into an empty string. A
        /// column missing from the result set makes the reader's indexer throw, so each select
        /// procedure here has to return FaniNo, GroupName, GroupCode, KalaName, KalaNo and Vahed1
        /// as well as the IDs.
        /// </summary>
        private static CRMActivityStatementMasterToKalaModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CRMActivityStatementMasterToKalaModel crmactivitystatementmastertokalaModel = new CRMActivityStatementMasterToKalaModel();
            if (!(iDataReader["CRMActivityStatementMasterToKalaID"] == DBNull.Value))
                crmactivitystatementmastertokalaModel.CRMActivityStatementMasterToKalaID = int.Parse(iDataReader["CRMActivityStatementMasterToKalaID"].ToString());
            if (!(iDataReader["GCRMActivityStatementMasterToKalaID"] == DBNull.Value))
                crmactivitystatementmastertokalaModel.GCRMActivityStatementMasterToKalaID = new Guid(iDataReader["GCRMActivityStatementMasterToKalaID"].ToString());
            if (!(iDataReader["GCRMActivityStatementMasterID"] == DBNull.Value))
                crmactivitystatementmastertokalaModel.GCRMActivityStatementMasterID = new Guid(iDataReader["GCRMActivityStatementMasterID"].ToString());
            if (!(iDataReader["GKalaID"] == DBNull.Value))
                crmactivitystatementmastertokalaModel.GKalaID = new Guid(iDataReader["GKalaID"].ToString());
            crmactivitystatementmastertokalaModel.FaniNo = iDataReader["FaniNo"].ToString();
            // The reader columns GroupName and GroupCode fill KalaGroupName and KalaGroupNo; the
            // other text fields keep their column names.
            crmactivitystatementmastertokalaModel.KalaGroupName = iDataReader["GroupName"].ToString();
            crmactivitystatementmastertokalaModel.KalaGroupNo = iDataReader["GroupCode"].ToString();
            crmactivitystatementmastertokalaModel.KalaName = iDataReader["KalaName"].ToString();
            crmactivitystatementmastertokalaModel.KalaNo = iDataReader["KalaNo"].ToString();
            crmactivitystatementmastertokalaModel.Vahed1 = iDataReader["Vahed1"].ToString();
            return crmactivitystatementmastertokalaModel;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sends only the master Guid and the product Guid, not the row's own IDs. The Guid
        /// returned is the first column of the first row the procedure yields.
        /// </summary>
        public static Guid Insert(CRMActivityStatementMasterToKalaModel CrmActivityStatementMasterToKala, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMActivityStatementMasterToKalaInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            // When the model's master Guid equals Guid.Empty the procedure receives NULL for
            // @GCRMActivityStatementMasterID, and the same holds for @GKalaID below.
            if (CrmActivityStatementMasterToKala.GCRMActivityStatementMasterID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", CrmActivityStatementMasterToKala.GCRMActivityStatementMasterID);
            if (CrmActivityStatementMasterToKala.GKalaID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GKalaID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GKalaID", CrmActivityStatementMasterToKala.GKalaID);
            // A NULL or missing scalar becomes an empty string here, and new Guid then throws a
            // FormatException. The connection is closed all the same.
            Guid result;
            try
            {
                result = new Guid(Convert.ToString(cmd.ExecuteScalar()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return result;
        }
        /// <summary>
        /// Uses Select Stored Procedure
        /// </summary>
        public static CRMActivityStatementMasterToKalaModel Select(Guid gCRMActivityStatementMasterToKalaID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Looks a row up by its own Guid and returns null when no row comes back. When several
            // rows come back, only the first is mapped.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMActivityStatementMasterToKalaSelect";
            cmd.CommandType = CommandType.StoredProcedure;
            // Guid.Empty goes out as NULL, so what an empty ID matches is left to the procedure.
            if (gCRMActivityStatementMasterToKalaID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GCRMActivityStatementMasterToKalaID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCRMActivityStatementMasterToKalaID", gCRMActivityStatementMasterToKalaID);
            // On a hit the model is read before the reader and the connection are closed.
            // The miss path, and a command or mapping that throws, close both as well.
            CRMActivityStatementMasterToKalaModel model = null;
            IDataReader dataReader = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                if (dataReader.Read())
                    model = ConvertDataRowToObject(dataReader);
            }
            finally
            {
                // The reader is closed before CloseConnection because a connection with an open
                // reader cannot run another command, which matters whenever the same connection is
                // reused for the next call.
                if (dataReader != null) dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return model;
        }

        /// <summary>
        /// Does the same lookup as the Guid overload but keyed by the int ID and through a
        /// different procedure. The int is always sent as a value, so 0 is passed as 0 and never as
        /// NULL, and a miss returns null.
        /// </summary>
        public static CRMActivityStatementMasterToKalaModel Select(
            int cRMActivityStatementMasterToKalaID, SqlConnection SqlCon = null , SqlTransaction sqlTran = null , string DatabaseName = ""
             )
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMActivityStatementMasterToKalaSelectByCRMActivityStatementMasterToKalaId";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@CRMActivityStatementMasterToKalaID", cRMActivityStatementMasterToKalaID);
            CRMActivityStatementMasterToKalaModel model = null;
            IDataReader dataReader = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                if (dataReader.Read())
                    model = ConvertDataRowToObject(dataReader);
            }
            finally
            {
                if (dataReader != null) dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return model;
        }


        /// <summary>
        /// Uses SelectByGCRMActivityStatementMasterID Stored Procedure
        /// </summary>
        public static List<CRMActivityStatementMasterToKalaModel> SelectByGCRMActivityStatementMasterID(Guid gCRMActivityStatementMasterID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMActivityStatementMasterToKalaSelectByGCRMActivityStatementMasterID";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gCRMActivityStatementMasterID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", gCRMActivityStatementMasterID);
            // A master with no links gives an empty list, not null, and rows keep the order the
            // procedure returns them in.
            List<CRMActivityStatementMasterToKalaModel> crmactivitystatementmastertokalaCol = new List<CRMActivityStatementMasterToKalaModel>();
            IDataReader dataReader = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                while (dataReader.Read())
                    crmactivitystatementmastertokalaCol.Add(ConvertDataRowToObject(dataReader));
            }
            finally
            {
                if (dataReader != null) dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return crmactivitystatementmastertokalaCol;
        }

        /// <summary>
        /// Unlike the other reads, this returns the raw first column of the first row as object
        /// with no mapping. ExecuteScalar gives null when the procedure returns no rows and
        /// DBNull.Value when that cell is NULL, so callers must test for both before casting.
        /// </summary>
        public static object SelectByGCRMActivityStatementMasterIDTop(Guid gCRMActivityStatementMasterID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMActivityStatementMasterToKalaSelectByGCRMActivityStatementMasterIDTop";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gCRMActivityStatementMasterID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", gCRMActivityStatementMasterID);
            object scalar;
            try
            {
                scalar = cmd.ExecuteScalar();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return scalar;
        }
        /// <summary>
        /// Uses SelectAll Stored Procedure
        /// </summary>
        public static List<CRMActivityStatementMasterToKalaModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMActivityStatementMasterToKalaSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;
            List<CRMActivityStatementMasterToKalaModel> crmactivitystatementmastertokalaCol = new List<CRMActivityStatementMasterToKalaModel>();
            IDataReader dataReader = null;
            try
            {
                // Each row is mapped as soon as Read moves to it, because the reader only moves
                // forward and is closed in finally.
                dataReader = cmd.ExecuteReader();
                while (dataReader.Read())
                    crmactivitystatementmastertokalaCol.Add(ConvertDataRowToObject(dataReader));
            }
            finally
            {
                if (dataReader != null) dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return crmactivitystatementmastertokalaCol;
        }
        /// <summary>
        /// Uses Update Stored Procedure
        /// </summary>
        public static void Update(CRMActivityStatementMasterToKalaModel crmactivitystatementmastertokalaModel, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Sends the int ID plus the three Guids. The text fields filled by the mapper, such as
            // KalaName and FaniNo, are not passed, so changing them on the model has no effect
            // here.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMActivityStatementMasterToKalaUpdate";
            cmd.CommandType = CommandType.StoredProcedure;
            // The int ID is passed as a value with no NULL mapping, unlike the Guid fields below,
            // where Guid.Empty turns into NULL.
            cmd.Parameters.AddWithValue("@CRMActivityStatementMasterToKalaID", crmactivitystatementmastertokalaModel.CRMActivityStatementMasterToKalaID);
            if (crmactivitystatementmastertokalaModel.GCRMActivityStatementMasterToKalaID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GCRMActivityStatementMasterToKalaID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCRMActivityStatementMasterToKalaID", crmactivitystatementmastertokalaModel.GCRMActivityStatementMasterToKalaID);
            if (crmactivitystatementmastertokalaModel.GCRMActivityStatementMasterID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", crmactivitystatementmastertokalaModel.GCRMActivityStatementMasterID);
            if (crmactivitystatementmastertokalaModel.GKalaID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GKalaID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GKalaID", crmactivitystatementmastertokalaModel.GKalaID);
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
        /// Removes a row by its own Guid, and Guid.Empty is sent as NULL.
        /// </summary>
        public static void Delete(Guid gCRMActivityStatementMasterToKalaID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMActivityStatementMasterToKalaDelete";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gCRMActivityStatementMasterToKalaID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GCRMActivityStatementMasterToKalaID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCRMActivityStatementMasterToKalaID", gCRMActivityStatementMasterToKalaID);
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
        /// Removes the links of one master in one call. The method returns nothing, so a caller
        /// cannot tell how many rows, if any, matched.
        /// </summary>
        public static void DeleteByGCRMActivityStatementMasterID(Guid gCRMActivityStatementMasterID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CRMActivityStatementMasterToKalaDeleteByGCRMActivityStatementMasterID";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gCRMActivityStatementMasterID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", gCRMActivityStatementMasterID);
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
