/*
 * Maintains reception status records in CRMReceptionStatus. Stored procedures handle insert,
 * select, update and delete, while inline SQL proposes the next numeric code and checks whether a
 * code is already in use. GetNewCode and IsDuplicateCode work on ReceptionStatusCode, which the
 * insert and update procedures receive exactly as the model holds it. Select, Update and Delete
 * send an empty Guid key as SQL NULL. Every method ends by passing the command's connection and
 * the transaction to DorsanexConnectionManager.CloseConnection in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using Secretariat;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    public sealed class ReceptionStatusDAL
    {
        /// <summary>
        /// ReceptionStatusCode and ReceptionStatusDes are the only columns read without a NULL
        /// check, and ToString turns a NULL into an empty string. EndWorking goes through
        /// bool.Parse, which accepts the "True" or "False" text that a column read as a Boolean
        /// produces. Other text, such as "1", would throw.
        /// </summary>
        private static ReceptionStatusModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            ReceptionStatusModel CRMReceptionStatus = new ReceptionStatusModel();

            if (iDataReader["ReceptionStatusID"] != DBNull.Value)
                CRMReceptionStatus.ReceptionStatusID = int.Parse(iDataReader["ReceptionStatusID"].ToString());
            if (iDataReader["GReceptionStatusID"] != DBNull.Value)
                CRMReceptionStatus.GReceptionStatusID = new Guid(iDataReader["GReceptionStatusID"].ToString());
            CRMReceptionStatus.ReceptionStatusCode = iDataReader["ReceptionStatusCode"].ToString();
            CRMReceptionStatus.ReceptionStatusDes = iDataReader["ReceptionStatusDes"].ToString();
            if (iDataReader["EndWorking"] != DBNull.Value)
                CRMReceptionStatus.EndWorking = bool.Parse(iDataReader["EndWorking"].ToString());

            return CRMReceptionStatus;
        }

        /// <summary>
        /// Returns the key from the procedure's first result value. Convert.ToString maps a null or
        /// DBNull result to an empty string, which the Guid constructor rejects with a
        /// FormatException.
        /// </summary>
        public static Guid Insert(ReceptionStatusModel crmreceptionstatusModel, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            Cmd.CommandText = "usp_CRMReceptionStatusInsert";
            Cmd.CommandType = CommandType.StoredProcedure;

            Cmd.Parameters.AddWithValue("@ReceptionStatusCode", crmreceptionstatusModel.ReceptionStatusCode);
            Cmd.Parameters.AddWithValue("@ReceptionStatusDes", crmreceptionstatusModel.ReceptionStatusDes);
            Cmd.Parameters.AddWithValue("@EndWorking", crmreceptionstatusModel.EndWorking);

            Guid GReceptionStatusID;
            try
            {
                GReceptionStatusID = new Guid(Convert.ToString(Cmd.ExecuteScalar()));
            }
            finally
            {
                SqlCon = Cmd.Connection;
                DorsanexConnectionManager.CloseConnection(SqlCon, sqlTran);
            }

            return GReceptionStatusID;
        }

        public static ReceptionStatusModel Select(Guid gReceptionStatusID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            Cmd.CommandText = "usp_CRMReceptionStatusSelect";
            Cmd.CommandType = CommandType.StoredProcedure;
            // Guid.Empty is sent as SQL NULL instead of as a value. What comes back for NULL is
            // decided by the procedure.
            if (gReceptionStatusID == Guid.Empty)
                Cmd.Parameters.AddWithValue("@GReceptionStatusID", DBNull.Value);
            else
                Cmd.Parameters.AddWithValue("@GReceptionStatusID", gReceptionStatusID);
            ReceptionStatusModel receptionStatusModel = null;
            IDataReader iDataReader = null;
            try
            {
                iDataReader = Cmd.ExecuteReader();

                if (iDataReader.Read())
                    receptionStatusModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                SqlCon = Cmd.Connection;
                DorsanexConnectionManager.CloseConnection(SqlCon, sqlTran);
            }

            return receptionStatusModel;
        }

        public static List<ReceptionStatusModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            Cmd.CommandText = "usp_CRMReceptionStatusSelectAll";
            Cmd.CommandType = CommandType.StoredProcedure;

            List<ReceptionStatusModel> ListCRMReceptionStatusModel = new List<ReceptionStatusModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = Cmd.ExecuteReader();
                while (iDataReader.Read())
                    ListCRMReceptionStatusModel.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                SqlCon = Cmd.Connection;
                DorsanexConnectionManager.CloseConnection(SqlCon, sqlTran);
            }

            return ListCRMReceptionStatusModel;
        }

        public static void Update(ReceptionStatusModel crmreceptionstatusModel, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            Cmd.CommandText = "usp_CRMReceptionStatusUpdate";
            Cmd.CommandType = CommandType.StoredProcedure;

            // Both keys are sent. The int ReceptionStatusID goes as it is, and the Guid gets the
            // same empty-to-NULL mapping used in Select and Delete.
            Cmd.Parameters.AddWithValue("@ReceptionStatusID", crmreceptionstatusModel.ReceptionStatusID);
            if (crmreceptionstatusModel.GReceptionStatusID == Guid.Empty)
                Cmd.Parameters.AddWithValue("@GReceptionStatusID", DBNull.Value);
            else
                Cmd.Parameters.AddWithValue("@GReceptionStatusID", crmreceptionstatusModel.GReceptionStatusID);
            Cmd.Parameters.AddWithValue("@ReceptionStatusCode", crmreceptionstatusModel.ReceptionStatusCode);
            Cmd.Parameters.AddWithValue("@ReceptionStatusDes", crmreceptionstatusModel.ReceptionStatusDes);
            Cmd.Parameters.AddWithValue("@EndWorking", crmreceptionstatusModel.EndWorking);
            try
            {
                Cmd.ExecuteNonQuery();
            }
            finally
            {
                SqlCon = Cmd.Connection;
                DorsanexConnectionManager.CloseConnection(SqlCon, sqlTran);
            }
        }

        public static void Delete(Guid gReceptionStatusID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            Cmd.CommandText = "usp_CRMReceptionStatusDelete";
            Cmd.CommandType = CommandType.StoredProcedure;
            if (gReceptionStatusID == Guid.Empty)
                Cmd.Parameters.AddWithValue("@GReceptionStatusID", DBNull.Value);
            else
                Cmd.Parameters.AddWithValue("@GReceptionStatusID", gReceptionStatusID);
            try
            {
                Cmd.ExecuteNonQuery();
            }
            finally
            {
                SqlCon = Cmd.Connection;
                DorsanexConnectionManager.CloseConnection(SqlCon, sqlTran);
            }
        }

        /// <summary>
        /// Proposes the next code by taking the largest code cast to INT, adding 1 and padding it
        /// to five digits with leading zeros. For example, codes "00007" and "00012" give 13,
        /// returned as "00013". An empty table gives ISNULL(NULL, 0) + 1 = 1, returned as "00001".
        /// A number longer than five digits is returned unpadded.
        /// </summary>
        public static string GetNewCode(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            String newCode = "";
            // The empty catch swallows any exception, including one raised when a stored code
            // can't be cast to INT, and the method then returns an empty string.
            try
            {
                string Str = "SELECT ISNULL(MAX(CAST(ReceptionStatusCode AS INT)), 0) + 1 FROM CRMReceptionStatus";

                SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
                Cmd.CommandText = Str;

                try
                {
                    newCode = Cmd.ExecuteScalar().ToString().PadLeft(5, '0');
                }
                finally
                {
                    SqlCon = Cmd.Connection;
                    DorsanexConnectionManager.CloseConnection(SqlCon, sqlTran);
                }
            }
            catch { }
            return newCode;
        }

        /// <summary>
        /// Returns true when another row already uses the code. Rows whose key equals
        /// GReceptionStatusID are excluded, so an edited record isn't matched against itself.
        /// Unlike Select, this method sends the key as given, without mapping Guid.Empty to NULL.
        /// </summary>
        public static bool IsDuplicateCode(String ReceptionStatusCode, Guid GReceptionStatusID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            Cmd.CommandText = "SELECT TOP 1 1 FROM CRMReceptionStatus WHERE ReceptionStatusCode = @ReceptionStatusCode AND GReceptionStatusID <> @GReceptionStatusID";
            Cmd.Parameters.AddWithValue("@GReceptionStatusID", GReceptionStatusID);
            Cmd.Parameters.AddWithValue("@ReceptionStatusCode", ReceptionStatusCode);
            Object obj;
            try
            {
                obj = Cmd.ExecuteScalar();
            }
            finally
            {
                SqlCon = Cmd.Connection;
                DorsanexConnectionManager.CloseConnection(SqlCon, sqlTran);
            }
            // ExecuteScalar returns null when no row matches and the literal 1 when one does, so
            // comparing its text with "1" decides the result.
            if (obj != null && obj.ToString() == "1")
                return true;
            else
                return false;
        }
    }
}
