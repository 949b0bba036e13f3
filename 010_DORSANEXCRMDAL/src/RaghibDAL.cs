/*
 * Stores and reads Raghib records through the stored procedures usp_RaghibInsert,
 * usp_RaghibSelect, usp_RaghibSelectAll, usp_RaghibUpdate and usp_RaghibDelete. Each field is
 * passed as a separate parameter rather than as a model. ConvertDataRowToObject maps the rows
 * returned by the two select procedures. Each method gets its command from
 * DorsanexConnectionManager.ConfigureCommand and passes the command's connection and the caller's
 * transaction to CloseConnection in a finally block, so that step runs whether the call succeeds
 * or throws.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using Secretariat;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    public sealed class RaghibDAL
    {
        /// <summary>
        /// Expects the reader to be positioned on a row that has all ten columns named here, and a
        /// missing column throws. GRaghibID and RaghibID are parsed without a NULL check, so a NULL
        /// in either one throws FormatException. NULL text columns become empty strings.
        /// </summary>
        private static RaghibModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            RaghibModel Raghib = new RaghibModel();

            Raghib.GRaghibID = new Guid(iDataReader["GRaghibID"].ToString());
            Raghib.RaghibID = int.Parse(iDataReader["RaghibID"].ToString());
            Raghib.RaghibName = iDataReader["RaghibName"].ToString();
            Raghib.RaghibPhone = iDataReader["RaghibPhone"].ToString();
            Raghib.RaghibAddress = iDataReader["RaghibAddress"].ToString();
            Raghib.RaghibWebsite = iDataReader["RaghibWebsite"].ToString();
            Raghib.RaghibEmail = iDataReader["RaghibEmail"].ToString();
            Raghib.ManagerName = iDataReader["ManagerName"].ToString();
            Raghib.Strength = iDataReader["Strength"].ToString();
            Raghib.Weakness = iDataReader["Weakness"].ToString();

            return Raghib;
        }

        /// <summary>
        /// The new GRaghibID is taken from the first column of the first row that usp_RaghibInsert
        /// returns. If the procedure returns no row, ExecuteScalar gives null and ToString throws;
        /// the connection is closed all the same.
        /// </summary>
        public static Guid Insert(string raghibName, string raghibPhone, string raghibAddress, string raghibWebsite, string raghibEmail, string managerName, string strength, string weakness, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            Cmd.CommandText = "usp_RaghibInsert";
            // CommandType must be StoredProcedure so that CommandText is treated as a procedure
            // name and the parameters are bound to it by name.
            Cmd.CommandType = CommandType.StoredProcedure;
            Cmd.Parameters.AddWithValue("@RaghibName", raghibName);
            Cmd.Parameters.AddWithValue("@RaghibPhone", raghibPhone);
            Cmd.Parameters.AddWithValue("@RaghibAddress", raghibAddress);
            Cmd.Parameters.AddWithValue("@RaghibWebsite", raghibWebsite);
            Cmd.Parameters.AddWithValue("@RaghibEmail", raghibEmail);
            Cmd.Parameters.AddWithValue("@ManagerName", managerName);
            Cmd.Parameters.AddWithValue("@Strength", strength);
            Cmd.Parameters.AddWithValue("@Weakness", weakness);

            Guid GRaghibID;
            try
            {
                GRaghibID = new Guid(Cmd.ExecuteScalar().ToString());
            }
            finally
            {
                // The command's connection is used here because SqlCon may have been null when it
                // was passed in.
                SqlCon = Cmd.Connection;
                DorsanexConnectionManager.CloseConnection(SqlCon, sqlTran);
            }

            return GRaghibID;
        }

        /// <summary>
        /// Returns the Raghib for the key, or null when the procedure returns no row. Only the
        /// first row is mapped.
        /// </summary>
        public static RaghibModel Select(Guid GRaghibID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            Cmd.CommandText = "usp_RaghibSelect";
            Cmd.CommandType = CommandType.StoredProcedure;
            Cmd.Parameters.AddWithValue("@GRaghibID", GRaghibID);
            IDataReader iDataReader = null;

            RaghibModel raghibModel = null;
            try
            {
                iDataReader = Cmd.ExecuteReader();
                if (iDataReader.Read())
                    raghibModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();

                SqlCon = Cmd.Connection;
                DorsanexConnectionManager.CloseConnection(SqlCon, sqlTran);
            }

            return raghibModel;
        }

        /// <summary>
        /// Returns one model per row, in the order the procedure returns them, or an empty list
        /// when there are none.
        /// </summary>
        public static List<RaghibModel> SelectAll( SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            Cmd.CommandText = "usp_RaghibSelectAll";
            Cmd.CommandType = CommandType.StoredProcedure;

            List<RaghibModel> ListRaghibModel = new List<RaghibModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = Cmd.ExecuteReader();
                while (iDataReader.Read())
                    ListRaghibModel.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();

                SqlCon = Cmd.Connection;
                DorsanexConnectionManager.CloseConnection(SqlCon, sqlTran);
            }

            return ListRaghibModel;
        }

        /// <summary>
        /// Sends every field, so the caller must pass the current values of fields it is not
        /// changing. The procedure's result and affected-row count are not read.
        /// </summary>
        public static void Update(Guid GRaghibID, string raghibName, string raghibPhone, string raghibAddress, string raghibWebsite, string raghibEmail, string managerName, string strength, string weakness, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            Cmd.CommandText = "usp_RaghibUpdate";
            Cmd.CommandType = CommandType.StoredProcedure;
            Cmd.Parameters.AddWithValue("@GRaghibID", GRaghibID);
            Cmd.Parameters.AddWithValue("@RaghibName", raghibName);
            Cmd.Parameters.AddWithValue("@RaghibPhone", raghibPhone);
            Cmd.Parameters.AddWithValue("@RaghibAddress", raghibAddress);
            Cmd.Parameters.AddWithValue("@RaghibWebsite", raghibWebsite);
            Cmd.Parameters.AddWithValue("@RaghibEmail", raghibEmail);
            Cmd.Parameters.AddWithValue("@ManagerName", managerName);
            Cmd.Parameters.AddWithValue("@Strength", strength);
            Cmd.Parameters.AddWithValue("@Weakness", weakness);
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
        /// Runs the delete procedure for the key without checking how many rows were affected.
        /// </summary>
        public static void Delete(Guid GRaghibID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand Cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            Cmd.CommandText = "usp_RaghibDelete";
            Cmd.CommandType = CommandType.StoredProcedure;
            Cmd.Parameters.AddWithValue("@GRaghibID", GRaghibID);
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
    }
}
