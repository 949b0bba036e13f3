/*
 * Stores and reads the links between users and kartable forms by calling stored procedures named
 * usp_UserToKartableForms*. Readers map each row to UserToKartableFormsModel with
 * ConvertDataRowToObject, and Insert returns the new link id produced by the procedure. Each
 * method builds its command through DorsanexConnectionManager.ConfigureCommand from the optional
 * connection, transaction and database name, then passes the connection and transaction to
 * CloseConnection.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DORSANEX.CRMModel;
using DORSANEX.CommonLibrary;
namespace DORSANEX.CRMDAL
{
    public sealed class UserToKartableFormsDAL
    {
        /// <summary>
        /// Every column named here must be present in the result of the select procedure. The Guid
        /// columns are parsed only when not DBNull, and the text columns pass through ToString, so
        /// a NULL uName becomes "".
        /// </summary>
        private static UserToKartableFormsModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            UserToKartableFormsModel user = new UserToKartableFormsModel();

            if (iDataReader["UserToKartableFormsId"] != DBNull.Value)
                user.UserToKartableFormsId = new Guid(iDataReader["UserToKartableFormsId"].ToString());

            if (iDataReader["KartableFormsId"] != DBNull.Value)
                user.KartableFormsId = new Guid(iDataReader["KartableFormsId"].ToString());

            if (iDataReader["GuCode"] != DBNull.Value)
                user.GuCode = new Guid(iDataReader["GuCode"].ToString());

            user.uName = iDataReader["uName"].ToString();

            user.uId = iDataReader["uId"].ToString();

            // CreateDateTime is carried as text in whatever form the reader's value produces, not
            // as a DateTime.
            user.CreateDateTime = iDataReader["CreateDateTime"].ToString();

            return user;
        }

        /// <summary>
        /// Sends only the form id, the user code and the creation time; UserToKartableFormsId and
        /// the user name fields on the model are not sent, because the procedure produces the new
        /// id.
        /// </summary>
        public static Guid Insert(UserToKartableFormsModel UserToKartableForms, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand SqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            SqlCom.CommandText = "usp_UserToKartableFormsInsert";
            SqlCom.CommandType = CommandType.StoredProcedure;

            // Guid.Empty is treated as "not set" and is sent as SQL NULL instead of the all-zero
            // Guid.
            if (UserToKartableForms.KartableFormsId == Guid.Empty)
                SqlCom.Parameters.AddWithValue("@KartableFormsId", DBNull.Value);
            else
                SqlCom.Parameters.AddWithValue("@KartableFormsId", UserToKartableForms.KartableFormsId);

            if (UserToKartableForms.GuCode == Guid.Empty)
                SqlCom.Parameters.AddWithValue("@GuCode", DBNull.Value);
            else
                SqlCom.Parameters.AddWithValue("@GuCode", UserToKartableForms.GuCode);

            // A null creation time is sent as an empty string, not as NULL.
            if (UserToKartableForms.CreateDateTime == null)
                SqlCom.Parameters.AddWithValue("@CreateDateTime", "");
            else
                SqlCom.Parameters.AddWithValue("@CreateDateTime", UserToKartableForms.CreateDateTime);

            // The procedure must return the new id as a Guid-parsable scalar. Otherwise this
            // throws once the connection has been closed.
            Guid Id;
            try
            {
                Id = new Guid(Convert.ToString(SqlCom.ExecuteScalar()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(SqlCom.Connection, sqlTran);
            }

            return Id;
        }

        /// <summary>
        /// Returns the users linked to one form, or an empty list if there are none. The row order
        /// is whatever the procedure produces.
        /// </summary>
        public static List<UserToKartableFormsModel> SelectByKartableFormsId(Guid kartableFormsId, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand SqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            SqlCommand.CommandText = "usp_UserToKartableFormsSelectByKartableFormsId";
            SqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
            SqlCommand.Parameters.AddWithValue("@KartableFormsId", kartableFormsId);

            List<UserToKartableFormsModel> UserListObjectList = new List<UserToKartableFormsModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = SqlCommand.ExecuteReader();
                while (iDataReader.Read())
                {
                    UserListObjectList.Add(ConvertDataRowToObject(iDataReader));
                }
            }
            finally
            {
                // Closing the reader before handing over the connection keeps the connection free
                // of an open reader. The null check covers ExecuteReader throwing before a reader
                // exists.
                if (iDataReader != null)
                    iDataReader.Close();

                DorsanexConnectionManager.CloseConnection(SqlCommand.Connection, sqlTran);
            }

            return UserListObjectList;

        }

        /// <summary>
        /// Returns every link as a raw DataSet. The rows do not pass through
        /// ConvertDataRowToObject, so the column set and types are exactly what the procedure
        /// returns.
        /// </summary>
        public static DataSet SelectAllByDataSet(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand SqlCommand = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            SqlCommand.CommandText = "usp_UserToKartableFormsSelectAll";
            SqlCommand.CommandType = CommandType.StoredProcedure;

            DataSet ds = DorsanexConnectionManager.ExecuteDataset(SqlCommand);

            DorsanexConnectionManager.CloseConnection(SqlCommand.Connection, sqlTran);

            return ds;
        }

        /// <summary>
        /// Removes one link by its id. The affected-row count is discarded, so an unknown id
        /// produces no error.
        /// </summary>
        public static void Delete(Guid userToKartableFormsId, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand SqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            SqlCom.CommandText = "usp_UserToKartableFormsDelete";
            SqlCom.CommandType = CommandType.StoredProcedure;
            SqlCom.Parameters.AddWithValue("@UserToKartableFormsId", userToKartableFormsId);
            try
            {
                SqlCom.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(SqlCom.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Removes every user link of one form in a single procedure call, for example before that
        /// form's links are written again.
        /// </summary>
        public static void DeleteByKartableFormsId(Guid kartableFormsId, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand SqlCom = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            SqlCom.CommandText = "usp_UserToKartableFormsDeleteByKartableFormsId";
            SqlCom.CommandType = CommandType.StoredProcedure;
            SqlCom.Parameters.AddWithValue("@KartableFormsId", kartableFormsId);
            try
            {
                SqlCom.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(SqlCom.Connection, sqlTran);
            }
        }
    }
}
