/*
 * Maps CRMReceptionStatus rows to ReceptionStatusModel objects. Stored procedures handle insert,
 * select by GUID, select all, update and delete, while two inline SQL queries propose the next
 * five-digit status code and check whether another row already holds a code. Each method
 * configures its command through DorsanexConnectionManager, runs it, and calls CloseConnection in
 * a finally block with the caller's transaction. GetNewCode suggests a code and IsDuplicateCode
 * tests a code against every row except the one being saved.
 */
using System;
using DORSANEX.CRMDAL;
using DORSANEX.Model;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace DORSANEX.Data
{
    /// <summary>
    /// ReceptionStatusDAL 的摘要描述
    /// </summary>
    public sealed class ReceptionStatusDAL
    {
        /// <summary>
        /// Private constructor: the class only exposes static members, so no instance can be
        /// created.
        /// </summary>
        private ReceptionStatusDAL()
        {

        }

        /// <summary>
        /// 轉換物件
        /// </summary>
        /// <param name="iDataReader"></param>
        /// <returns></returns>
        private static ReceptionStatusModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            // ReceptionStatusCode and ReceptionStatusDes are read without a DBNull test, so NULL
            // becomes an empty string. EndWorking is parsed from text: a bit column comes back as
            // a Boolean whose text is True or False, which bool.Parse accepts. A NULL EndWorking
            // leaves the model default.
            ReceptionStatusModel CRMReceptionStatusValue = new ReceptionStatusModel();

            // CRMReceptionStatus.ReceptionStatusID
            if (iDataReader["ReceptionStatusID"] != DBNull.Value)
                CRMReceptionStatusValue.ReceptionStatusID = Int32.Parse(iDataReader["ReceptionStatusID"].ToString());

            // CRMReceptionStatus.GReceptionStatusID
            if (iDataReader["GReceptionStatusID"] != DBNull.Value)
                CRMReceptionStatusValue.GReceptionStatusID = new System.Guid(iDataReader["GReceptionStatusID"].ToString());

            // CRMReceptionStatus.ReceptionStatusCode
            CRMReceptionStatusValue.ReceptionStatusCode = iDataReader["ReceptionStatusCode"].ToString();

            // CRMReceptionStatus.ReceptionStatusDes
            CRMReceptionStatusValue.ReceptionStatusDes = iDataReader["ReceptionStatusDes"].ToString();

            // CRMReceptionStatus.EndWorking
            if (iDataReader["EndWorking"] != DBNull.Value)
                CRMReceptionStatusValue.EndWorking = bool.Parse(iDataReader["EndWorking"].ToString());

            return CRMReceptionStatusValue;
        }

        /// <summary>
        /// Sends the code, description and EndWorking, and returns the new GUID read from the
        /// procedure's first result column. A missing result makes the Guid constructor throw
        /// FormatException.
        /// </summary>
        public static System.Guid Insert(ReceptionStatusModel crmreceptionstatusModel, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_CRMReceptionStatusInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            // CRMReceptionStatusModel.ReceptionStatusCode
            cmd.Parameters.AddWithValue("@ReceptionStatusCode", crmreceptionstatusModel.ReceptionStatusCode);
            // CRMReceptionStatusModel.ReceptionStatusDes
            cmd.Parameters.AddWithValue("@ReceptionStatusDes", crmreceptionstatusModel.ReceptionStatusDes);
            // CRMReceptionStatusModel.EndWorking
            cmd.Parameters.AddWithValue("@EndWorking", crmreceptionstatusModel.EndWorking);

            System.Guid newGUID;
            try
            {
                newGUID = new System.Guid(Convert.ToString(cmd.ExecuteScalar()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return newGUID;
        }

        /// <summary>
        /// Returns the first matching row's model, or null when there is none; Guid.Empty is sent
        /// as NULL.
        /// </summary>
        public static ReceptionStatusModel Select(System.Guid gReceptionStatusID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_CRMReceptionStatusSelect";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gReceptionStatusID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GReceptionStatusID", System.DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GReceptionStatusID", gReceptionStatusID);

            ReceptionStatusModel obj = null;
            IDataReader idr = null;
            try
            {
                idr = cmd.ExecuteReader();

                // idr.Read() 一個實例只能使用一次
                if (idr.Read())
                    obj = ConvertDataRowToObject(idr);
            }
            finally
            {
                if (idr != null)
                    idr.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return obj;
        }

        /// <summary>
        /// 取得全部CRMReceptionStatus
        /// </summary>
        /// <returns></returns>
        public static List<ReceptionStatusModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            // Returns all rows from usp_CRMReceptionStatusSelectAll, as an empty list when the
            // table is empty.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_CRMReceptionStatusSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;

            List<ReceptionStatusModel> objs = new List<ReceptionStatusModel>();
            IDataReader idr = null;
            try
            {
                idr = cmd.ExecuteReader();
                while (idr.Read())
                    objs.Add(ConvertDataRowToObject(idr));
            }
            finally
            {
                if (idr != null)
                    idr.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return objs;
        }

        /// <summary>
        /// Sends the integer and GUID keys together with the three data fields, with a
        /// GReceptionStatusID of Guid.Empty going as NULL. The affected-row count is not read.
        /// </summary>
        public static void Update(ReceptionStatusModel crmreceptionstatusModel, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_CRMReceptionStatusUpdate";
            cmd.CommandType = CommandType.StoredProcedure;

            // CRMReceptionStatus.ReceptionStatusID
            cmd.Parameters.AddWithValue("@ReceptionStatusID", crmreceptionstatusModel.ReceptionStatusID);
            // CRMReceptionStatus.GReceptionStatusID
            if (crmreceptionstatusModel.GReceptionStatusID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GReceptionStatusID", System.DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GReceptionStatusID", crmreceptionstatusModel.GReceptionStatusID);
            // CRMReceptionStatusModel.ReceptionStatusCode
            cmd.Parameters.AddWithValue("@ReceptionStatusCode", crmreceptionstatusModel.ReceptionStatusCode);
            // CRMReceptionStatusModel.ReceptionStatusDes
            cmd.Parameters.AddWithValue("@ReceptionStatusDes", crmreceptionstatusModel.ReceptionStatusDes);
            // CRMReceptionStatusModel.EndWorking
            cmd.Parameters.AddWithValue("@EndWorking", crmreceptionstatusModel.EndWorking);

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
        /// Deletes by GUID, sending Guid.Empty as NULL; nothing reports whether a row was removed.
        /// </summary>
        public static void Delete(System.Guid gReceptionStatusID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "usp_CRMReceptionStatusDelete";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gReceptionStatusID == Guid.Empty)
                cmd.Parameters.AddWithValue("@GReceptionStatusID", System.DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GReceptionStatusID", gReceptionStatusID);

            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        #region 自定義

        /// <summary>
        /// 取得新編號
        /// </summary>
        /// <returns></returns>
        public static string GetNewCode(SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            // Starts empty so that any failure below returns an empty string instead of throwing.
            string maxNewId = "";
            try
            {
                // Highest numeric code plus one, padded to five digits. Example: codes 00007 and
                // 00012 give 12 + 1 = 13, returned as 00013, and an empty table gives 00001. A
                // code that cannot be cast to INT makes the query fail, the outer catch turns that
                // into an empty return, and callers must treat an empty string as no code.
                string strSQL = @"SELECT ISNULL(MAX(CAST(ReceptionStatusCode AS INT)), 0) + 1 FROM CRMReceptionStatus";
                SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
                cmd.CommandText = strSQL;

                try
                {
                    maxNewId = cmd.ExecuteScalar().ToString().PadLeft(5, '0');
                }
                finally
                {
                    DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
                }
            }
            catch
            { }

            return maxNewId;
        }

        /// <summary>
        /// 是否已有編號
        /// </summary>
        /// <param name="ReceptionStatusCode"></param>
        /// <param name="GReceptionStatusID"></param>
        /// <returns></returns>
        public static bool IsDuplicateCode(string ReceptionStatusCode, Guid GReceptionStatusID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            // Returns true when a different row already holds this code. The GUID filter leaves
            // out the record being edited, so resaving a record with its own code is not reported
            // as a duplicate.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, "");
            cmd.CommandText = "SELECT TOP 1 1 FROM CRMReceptionStatus WHERE ReceptionStatusCode = @ReceptionStatusCode AND GReceptionStatusID <> @GReceptionStatusID";
            // GReceptionStatusID is sent unchanged here rather than mapped to NULL. A NULL would
            // make the <> comparison unknown for every row, and the method would then always
            // return false.
            cmd.Parameters.AddWithValue("@GReceptionStatusID", GReceptionStatusID);
            cmd.Parameters.AddWithValue("@ReceptionStatusCode", ReceptionStatusCode);

            object result;
            try
            {
                result = cmd.ExecuteScalar();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            // TOP 1 1 yields the integer 1 when a match exists and no row otherwise, in which case
            // ExecuteScalar gives null. The null check and the text comparison with 1 cover both
            // outcomes.
            if (result != null && result.ToString() == "1")
                return true;
            else
                return false;
        }
        #endregion
    }
}
