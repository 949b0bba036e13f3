/*
 * Manages CRMReceptionToOperator link rows with inline parameterized SQL. Each row ties a
 * reception to an operator, with an optional sub-detail and a byte type code. Insert lets the
 * database create the row's Guid and returns it. The other methods read or delete either one link
 * by that Guid or all links of one reception by GCRMReceptionID. Reads share
 * ConvertDataRowToObject, and every method gets its command from
 * DorsanexConnectionManager.ConfigureCommand and passes the connection and transaction to
 * CloseConnection in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    public sealed class CRMReceptionToOperatorDAL
    {
        /// <summary>
        /// Only CRMReceptionToOperatorID is required. The other four columns are checked against
        /// DBNull, and when a value is NULL the model property keeps its default.
        /// PersonToOperatorType goes through byte.Parse, so a stored value outside 0 to 255 throws
        /// OverflowException.
        /// </summary>
        private static CRMReceptionToOperatorModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CRMReceptionToOperatorModel item = new CRMReceptionToOperatorModel();

            item.CRMReceptionToOperatorID = new Guid(iDataReader["CRMReceptionToOperatorID"].ToString());
            if (!iDataReader["GCRMReceptionID"].Equals(DBNull.Value))
                item.GCRMReceptionID = new Guid(iDataReader["GCRMReceptionID"].ToString());
            if (!iDataReader["GOperatorID"].Equals(DBNull.Value))
                item.GOperatorID = new Guid(iDataReader["GOperatorID"].ToString());
            if (!iDataReader["GSubDetailID"].Equals(DBNull.Value))
                item.GSubDetailID = new Guid(iDataReader["GSubDetailID"].ToString());
            if (!iDataReader["PersonToOperatorType"].Equals(DBNull.Value))
                item.PersonToOperatorType = byte.Parse(iDataReader["PersonToOperatorType"].ToString());

            return item;
        }

        public static Guid Insert(CRMReceptionToOperatorModel PersonToOperator, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The batch creates the key with NEWID() inside SQL Server, inserts the row with it
            // and then selects it back as a one-row, one-column result, which is what
            // ExecuteScalar reads. Declaring the variable first lets the same value be both
            // inserted and returned.
            string sql = @"DECLARE @CRMReceptionToOperatorID uniqueidentifier
                        SET @CRMReceptionToOperatorID = NEWID()
                        INSERT INTO CRMReceptionToOperator (CRMReceptionToOperatorID, GOperatorID, PersonToOperatorType,GSubDetailID,GCRMReceptionID) VALUES (@CRMReceptionToOperatorID, @GOperatorID, @PersonToOperatorType,@GSubDetailID,@GCRMReceptionID)
                        SELECT @CRMReceptionToOperatorID AS CRMReceptionToOperatorID";
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = sql;
            sqlCmd.Parameters.AddWithValue("@GOperatorID", PersonToOperator.GOperatorID);
            sqlCmd.Parameters.AddWithValue("@PersonToOperatorType", PersonToOperator.PersonToOperatorType);
            sqlCmd.Parameters.AddWithValue("@GSubDetailID", PersonToOperator.GSubDetailID);
            sqlCmd.Parameters.AddWithValue("@GCRMReceptionID", PersonToOperator.GCRMReceptionID);
            Guid result;
            try
            {
                // ExecuteScalar gives the uniqueidentifier boxed as a Guid; its string form is
                // parsed back into a Guid for the caller.
                result = new Guid(sqlCmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            return result;
        }
        /// <summary>
        /// Returns null when no link has this key. The parameter carries a G prefix, but it is
        /// compared with the CRMReceptionToOperatorID column.
        /// </summary>
        public static CRMReceptionToOperatorModel Select(Guid GCRMReceptionToOperatorID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "SELECT * FROM CRMReceptionToOperator WHERE CRMReceptionToOperatorID = @GCRMReceptionToOperatorID";
            sqlCmd.Parameters.AddWithValue("@GCRMReceptionToOperatorID", GCRMReceptionToOperatorID);
            IDataReader dr = null;
            CRMReceptionToOperatorModel model = null;
            try
            {
                dr = sqlCmd.ExecuteReader();
                if (dr.Read())
                    model = ConvertDataRowToObject(dr);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return model;
        }
        /// <summary>
        /// Returns every link of the reception in reader order, or an empty list when it has none.
        /// </summary>
        public static List<CRMReceptionToOperatorModel> SelectByGCRMReceptionID(Guid gCRMReceptionID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "SELECT * FROM CRMReceptionToOperator WHERE gCRMReceptionID = @gCRMReceptionID";
            sqlCmd.Parameters.AddWithValue("@gCRMReceptionID", gCRMReceptionID);
            List<CRMReceptionToOperatorModel> liResult = new List<CRMReceptionToOperatorModel>();
            IDataReader dr = null;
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
        /// Removes all links of one reception in a single statement; Delete below removes one link
        /// by its own key instead.
        /// </summary>
        public static void DeleteByGCRMReceptionID(Guid gCRMReceptionID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "Delete FROM CRMReceptionToOperator WHERE gCRMReceptionID = @gCRMReceptionID";
            sqlCmd.Parameters.AddWithValue("@gCRMReceptionID", gCRMReceptionID);
            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }

        public static void Delete(Guid CRMReceptionToOperatorID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "DELETE FROM CRMReceptionToOperator WHERE CRMReceptionToOperatorID = @CRMReceptionToOperatorID";
            sqlCmd.Parameters.AddWithValue("@CRMReceptionToOperatorID", CRMReceptionToOperatorID);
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
