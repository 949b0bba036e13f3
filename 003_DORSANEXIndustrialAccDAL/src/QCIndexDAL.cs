/*
 * Stores QC index records, each a Guid id with a code, name and description, through the
 * usp_QCIndex procedures. Reads map each row with ConvertDataRowToObject. SelectAllByDataSet calls
 * the same select-all procedure as SelectAll but returns a DataSet instead of models. Insert and
 * Update replace null text with empty strings before sending it. GetNewCode proposes the next
 * numeric code from the codes already in the QCIndex table.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;


using DORSANEX.IndustrialAccModel;
using DORSANEX.CommonLibrary;

namespace DORSANEX.IndustrialAccDAL
{
    public sealed class QCIndexDAL
    {
        //********************************************************************************
        private QCIndexDAL() { }
        //********************************************************************************
        private static QCIndexModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            // Only QCIndexID is checked for DBNull. The text columns go through ToString, which
            // gives an empty string for DBNull.
            QCIndexModel QCIndex = new QCIndexModel();

            if (iDataReader["QCIndexID"] != System.DBNull.Value)
                QCIndex.QCIndexID = new Guid(iDataReader["QCIndexID"].ToString());
            QCIndex.QCIndexCode = iDataReader["QCIndexCode"].ToString();
            QCIndex.QCIndexName = iDataReader["QCIndexName"].ToString();
            QCIndex.QCIndexDesc = iDataReader["QCIndexDesc"].ToString();

            return QCIndex;
        }
        //********************************************************************************
        public static Guid Insert(QCIndexModel QCIndex, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
                                  string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_QCIndexInsert";
            cmd.CommandType = CommandType.StoredProcedure;

            // Null text is sent as an empty string so every parameter has a value. An ADO.NET
            // parameter whose value is null is not sent to the procedure at all.
            cmd.Parameters.AddWithValue("@QCIndexCode", QCIndex.QCIndexCode ?? "");
            cmd.Parameters.AddWithValue("@QCIndexName", QCIndex.QCIndexName ?? "");
            cmd.Parameters.AddWithValue("@QCIndexDesc", QCIndex.QCIndexDesc ?? "");

            // Convert.ToString turns a null scalar into an empty string. A procedure that returns
            // nothing therefore makes new Guid throw FormatException rather than
            // NullReferenceException.
            Guid result = new Guid(Convert.ToString(cmd.ExecuteScalar()));

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);

            return result;
        }
        //********************************************************************************
        public static QCIndexModel Select(Guid qCIndexID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
                                         string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_QCIndexSelect";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@QCIndexID", qCIndexID);

            // Returns null when no row matches, and only the first row is converted.
            IDataReader R = cmd.ExecuteReader();
            QCIndexModel QCIndex = null;
            if (R.Read())
                QCIndex = ConvertDataRowToObject(R);
            R.Close();

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);

            return QCIndex;

        }
        //********************************************************************************
        public static List<QCIndexModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_QCIndexSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;

            List<QCIndexModel> result = new List<QCIndexModel>();

            IDataReader R = cmd.ExecuteReader();
            while (R.Read())
                result.Add(ConvertDataRowToObject(R));
            R.Close();

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);

            return result;
        }
        //**************************************
        public static DataSet SelectAllByDataSet(SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
                                                      string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // Same procedure as SelectAll, so the DataSet's columns are named as the procedure
            // returns them, not as model properties.
            cmd.CommandText = "usp_QCIndexSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;

            DataSet ds = DorsanexConnectionManager.ExecuteDataset(cmd);

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);

            return ds;
        }

        //********************************************************************************
        public static void Update(QCIndexModel QCIndex, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
                                  string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_QCIndexUpdate";
            cmd.CommandType = CommandType.StoredProcedure;

            // An id equal to Guid.Empty is sent as DBNull instead of as a Guid, so the procedure
            // sees NULL for an unset id.
            if (QCIndex.QCIndexID == Guid.Empty)
                cmd.Parameters.AddWithValue("@QCIndexID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@QCIndexID", QCIndex.QCIndexID);
            cmd.Parameters.AddWithValue("@QCIndexCode", QCIndex.QCIndexCode ?? "");
            cmd.Parameters.AddWithValue("@QCIndexName", QCIndex.QCIndexName ?? "");
            cmd.Parameters.AddWithValue("@QCIndexDesc", QCIndex.QCIndexDesc ?? "");

            cmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
        }
        //********************************************************************************
        public static void Delete(Guid qCIndexID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_QCIndexDelete";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@QCIndexID", qCIndexID);

            // The finally block hands the connection back even when the delete throws, for example
            // when the procedure raises an error.
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }
        //********************************************************************************
        public static string GetNewCode(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // Treats every QCIndexCode as an integer: it takes the largest, adds one, and uses 0
            // when the table is empty, so the first code is 1. This is plain SQL text with no
            // parameters.
            cmd.CommandText = "SELECT ISNULL(MAX(CAST(QCIndexCode AS INT)), 0) + 1 FROM QCIndex";
            // PadLeft only widens to three characters and never cuts. For example, 8 becomes
            // "008", 42 becomes "042", and 1000 stays "1000".
            string MaxValue = cmd.ExecuteScalar().ToString().PadLeft(3, '0');

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);

            return MaxValue;
        }
    }
}
