/*
 * Reads rows of the TUA_User table into lists of UserModel objects. Each public query method
 * builds a command through DorsanexConnectionManager.ConfigureCommand, runs it with a data reader
 * and maps every row through ConvertDataRowToObject. In a finally block it then closes the reader
 * and passes the connection and transaction to CloseConnection. Both filtered queries join
 * CRMChildUser on GuCode and keep rows with CanView = 1 under the given parent; their SQL text is
 * identical.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BuyAndSale.Data;
using DORSANEX.CommonLibrary;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    public sealed class UserDAL
    {
        /// <summary>
        /// Reads the reader's current row by column name, so any query using it must return every
        /// column named here. isAdmin and uActive keep the model's defaults when their text is
        /// empty, as a DBNull value gives String.Empty from ToString. A bit column gives "True" or
        /// "False", which Boolean.Parse accepts.
        /// </summary>
        static UserModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var strUc = new UserModel();

            if (iDataReader["isAdmin"].ToString() != String.Empty) { strUc.isAdmin = Boolean.Parse((iDataReader["isAdmin"].ToString())); }
            strUc.PerSheet = iDataReader["PerSheet"].ToString();
            if (iDataReader["uActive"].ToString() != String.Empty) { strUc.uActive = Boolean.Parse((iDataReader["uActive"].ToString())); }
            // uCode and GuCode have no empty check, so a null or malformed value throws
            // FormatException and aborts the whole list.
            strUc.uCode = Int32.Parse(iDataReader["uCode"].ToString());
            strUc.GuCode = new Guid(iDataReader["GuCode"].ToString());
            // The date is kept as the reader's text form, which depends on the current culture.
            strUc.uDate = iDataReader["uDate"].ToString();
            strUc.uID = iDataReader["uId"].ToString();
            strUc.uName = iDataReader["uName"].ToString();
            strUc.uPW = iDataReader["uPW"].ToString();
            strUc.uTitle = iDataReader["uTitle"].ToString();
            return strUc;
        }

        /// <summary>
        /// Returns one model per row of the table, or an empty list when the table has none.
        /// </summary>
        public static List<UserModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            var sqlComm = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlComm.CommandText = "SELECT * FROM TUA_User";
            var lstUserModel = new List<UserModel>();

            IDataReader iDataReader = null;

            try
            {
                iDataReader = sqlComm.ExecuteReader();
                while (iDataReader.Read())
                    lstUserModel.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                // Runs even when mapping throws, so the reader is closed before the connection is
                // handed back.
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);
            }
            return lstUserModel;
        }

        /// <summary>
        /// The inner join drops users with no matching CRMChildUser row. A user linked twice to the
        /// same parent appears twice.
        /// </summary>
        public static List<UserModel> SelectAllCanMakeTask(Guid GuCode, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            var sqlComm = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlComm.CommandText = @"Select u.* 
                                    From TUA_User u Inner Join 
                                    CRMChildUser crmu On u.GuCode = crmu.GuCode
                                    Where crmu.CanView = 1 And crmu.ParentGuCode = @ParentGuCode";
            // Passing a Guid makes AddWithValue send the parameter as a uniqueidentifier.
            sqlComm.Parameters.AddWithValue("@ParentGuCode", GuCode);
            var lstUserModel = new List<UserModel>();

            IDataReader iDataReader = null;

            try
            {
                iDataReader = sqlComm.ExecuteReader();
                while (iDataReader.Read())
                    lstUserModel.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);
            }
            return lstUserModel;
        }

        /// <summary>
        /// Runs the same query as SelectAllCanMakeTask, so both return the same users for a given
        /// parent.
        /// </summary>
        public static List<UserModel> SelectAllCanRead(Guid GuCode, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            var sqlComm = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlComm.CommandText = @"Select u.* 
                                    From TUA_User u Inner Join 
                                    CRMChildUser crmu On u.GuCode = crmu.GuCode
                                    Where crmu.CanView = 1 And crmu.ParentGuCode = @ParentGuCode";
            sqlComm.Parameters.AddWithValue("@ParentGuCode", GuCode);
            IDataReader iDataReader = null;
            var lstUserModel = new List<UserModel>();
            try
            {
                iDataReader = sqlComm.ExecuteReader();
                while (iDataReader.Read())
                    lstUserModel.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);
            }
            return lstUserModel;
        }
    }
}
