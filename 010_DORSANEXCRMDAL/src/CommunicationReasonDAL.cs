/*
 * Keeps the list of communication reasons in the CommunicationReason table through inline
 * parameterized SQL. Each reason is an integer identity row with a title and an IsPermanent flag.
 * Insert creates non-permanent rows and returns the identity SQL Server assigned, and Select,
 * SelectAll, Update and Delete then address rows by that integer. Every method gets its command
 * from DorsanexConnectionManager.ConfigureCommand and passes the connection and transaction to
 * CloseConnection in a finally block.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    public sealed class CommunicationReasonDAL
    {
        /// <summary>
        /// IsPermanent is read through its string form: a bit column comes back as a bool whose
        /// ToString is True or False, which bool.Parse accepts. A DBNull gives an empty string and
        /// throws FormatException, and the id goes through int.Parse the same way.
        /// </summary>
        private static CommunicationReasonModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CommunicationReasonModel item = new CommunicationReasonModel();

            item.CommunicationReasonId = int.Parse(iDataReader["CommunicationReasonId"].ToString());
            item.IsPermanent = bool.Parse(iDataReader["IsPermanent"].ToString());
            item.CommunicationReasonTitle = iDataReader["CommunicationReasonTitle"].ToString();

            return item;
        }

        public static int Insert(string CommunicationReasonTitle, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // IsPermanent is fixed at 0 for every row created here, so this method never adds a
            // permanent reason. SCOPE_IDENTITY returns the identity made by this INSERT in the
            // current scope, not one made by a trigger. It comes back as a decimal such as 42,
            // whose text int.Parse turns into the int 42.
            sqlCmd.CommandText = @"INSERT INTO [dbo].[CommunicationReason] (CommunicationReasonTitle, IsPermanent) VALUES (@CommunicationReasonTitle, 0)
SELECT SCOPE_IDENTITY() AS ID";
            sqlCmd.Parameters.AddWithValue("@CommunicationReasonTitle", CommunicationReasonTitle);
            int result;
            try
            {
                result = int.Parse(sqlCmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            return result;
        }

        /// <summary>
        /// Returns null when no row has this id.
        /// </summary>
        public static CommunicationReasonModel Select(int CommunicationReasonId, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "SELECT * FROM CommunicationReason WHERE CommunicationReasonId = @CommunicationReasonId";
            sqlCmd.Parameters.AddWithValue("@CommunicationReasonId", CommunicationReasonId);
            IDataReader dr = null;
            CommunicationReasonModel item = null;
            try
            {
                dr = sqlCmd.ExecuteReader();
                if (dr.Read())
                    item = ConvertDataRowToObject(dr);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            return item;
        }

        /// <summary>
        /// Returns all reasons, permanent or not, in no set order, since the query has no ORDER BY;
        /// an empty table gives an empty list.
        /// </summary>
        public static List<CommunicationReasonModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "SELECT * FROM CommunicationReason";
            IDataReader dr = null;
            List<CommunicationReasonModel> liResult = new List<CommunicationReasonModel>();
            try
            {
                dr = sqlCmd.ExecuteReader();
                while (dr.Read())
                    liResult.Add(ConvertDataRowToObject(dr));
            }
            finally
            {
                if (dr != null)
                    dr.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            return liResult;
        }

        /// <summary>
        /// Changes only the title, so IsPermanent keeps its stored value. An id that matches no row
        /// updates nothing and raises no error.
        /// </summary>
        public static void Update(int CommunicationReasonId, string CommunicationReasonTitle, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "UPDATE CommunicationReason SET CommunicationReasonTitle = @CommunicationReasonTitle WHERE CommunicationReasonId = @CommunicationReasonId";
            sqlCmd.Parameters.AddWithValue("@CommunicationReasonId", CommunicationReasonId);
            sqlCmd.Parameters.AddWithValue("@CommunicationReasonTitle", CommunicationReasonTitle);
            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }

        public static void Delete(int CommunicationReasonId, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "DELETE FROM CommunicationReason WHERE CommunicationReasonId = @CommunicationReasonId";
            sqlCmd.Parameters.AddWithValue("@CommunicationReasonId", CommunicationReasonId);
            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }
    }
}
