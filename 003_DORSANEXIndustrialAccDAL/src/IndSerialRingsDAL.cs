/*
 * Reads and writes serial-number ring rows through stored procedures, one procedure per operation.
 * Every row that is read, whichever filter chose it, goes through ConvertDataRowToObject, so every
 * select procedure must return the same named columns. Writes send the model's fields as
 * parameters and turn an empty Guid into SQL NULL. Each method configures, runs and releases its
 * own command, and takes the optional connection, transaction and database name only to pass them
 * to DorsanexConnectionManager.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Data access for serial-number ranges (rings). Each public method builds its command through
    /// DorsanexConnectionManager and hands the connection back through CloseConnection along with
    /// the caller's transaction.
    /// </summary>
    public sealed class IndSerialRingsDAL
    {
        /// <summary>
        /// The constructor is private, so the class is used only through its static methods.
        /// </summary>
        private IndSerialRingsDAL() { }

        /// <summary>
        /// Each column is read by name, so a result set that lacks any of the eight columns throws.
        /// Nullable columns are checked against DBNull and leave the model's default; the two name
        /// columns become an empty string instead. Numbers and Guids are parsed from their string
        /// form, so StartNumber accepts any long value, while KalaSerialRingStatusCode must fit in
        /// a byte.
        /// </summary>
        private static IndSerialRingsModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            IndSerialRingsModel indKalaSerialringsModel = new IndSerialRingsModel();

            // GIndSerialRingsID is the Guid key that Select, Update and Delete take.
            // IndSerialRingsID is a separate integer column that is also carried into Update.
            if (iDataReader["GIndSerialRingsID"] != DBNull.Value) indKalaSerialringsModel.GIndSerialRingsID = new Guid(iDataReader["GIndSerialRingsID"].ToString());
            if (iDataReader["IndSerialRingsID"] != DBNull.Value) indKalaSerialringsModel.IndSerialRingsID = int.Parse(iDataReader["IndSerialRingsID"].ToString());
            if (iDataReader["StartNumber"] != DBNull.Value) indKalaSerialringsModel.StartNumber = long.Parse(iDataReader["StartNumber"].ToString());
            if (iDataReader["Amount"] != DBNull.Value) indKalaSerialringsModel.Amount = int.Parse(iDataReader["Amount"].ToString());
            if (iDataReader["KalaSerialRingStatusCode"] != DBNull.Value) indKalaSerialringsModel.KalaSerialRingStatusCode = byte.Parse(iDataReader["KalaSerialRingStatusCode"].ToString());
            indKalaSerialringsModel.KalaSerialRingStatusName = iDataReader["KalaSerialRingStatusName"].ToString();
            if (iDataReader["GIndProductionLineID"] != DBNull.Value) indKalaSerialringsModel.GIndProductionLineID = new Guid(iDataReader["GIndProductionLineID"].ToString());
            indKalaSerialringsModel.ProductionLineName = iDataReader["ProductionLineName"].ToString();

            return indKalaSerialringsModel;
        }
        
        /// <summary>
        /// Sends only the ring's content and neither key. The new row's key is whatever the
        /// procedure returns as the first column of its first row.
        /// </summary>
        public static Guid Insert(IndSerialRingsModel indKalaSerialringsModel, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_IndSerialRingsInsert";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            sqlcmd.Parameters.AddWithValue("@StartNumber", indKalaSerialringsModel.StartNumber);
            sqlcmd.Parameters.AddWithValue("@Amount", indKalaSerialringsModel.Amount);
            sqlcmd.Parameters.AddWithValue("@KalaSerialRingStatusCode", indKalaSerialringsModel.KalaSerialRingStatusCode);
            // An empty production line Guid is sent as NULL rather than as a Guid value. Every
            // Guid input in this class uses the same mapping.
            if (indKalaSerialringsModel.GIndProductionLineID == Guid.Empty) sqlcmd.Parameters.AddWithValue("@GIndProductionLineID", DBNull.Value);
            else sqlcmd.Parameters.AddWithValue("@GIndProductionLineID", indKalaSerialringsModel.GIndProductionLineID);
            
            // Convert.ToString turns a missing row (null) or a NULL value into an empty string,
            // which the Guid constructor rejects with FormatException. Returned text that is not a
            // Guid also throws.
            Guid indSerialRingsID = new Guid(Convert.ToString(sqlcmd.ExecuteScalar()));
            
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);//<-This is for close connection
            return indSerialRingsID;
        }


        /// <summary>
        /// Maps only the first row through ConvertDataRowToObject and ignores any further rows.
        /// Returns null when the procedure returns no rows.
        /// </summary>
        public static IndSerialRingsModel Select(Guid gIndSerialRingsID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            IndSerialRingsModel IndSerialRings = null;
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_IndSerialRingsSelect";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            if (gIndSerialRingsID == Guid.Empty) sqlcmd.Parameters.AddWithValue("@GIndSerialRingsID", DBNull.Value);
            else sqlcmd.Parameters.AddWithValue("@GIndSerialRingsID", gIndSerialRingsID);
            IDataReader reader = sqlcmd.ExecuteReader();
            if (reader.Read())
            {
                IndSerialRings = ConvertDataRowToObject(reader);
            }
            // The reader is closed before the connection is handed back, because an open
            // SqlDataReader keeps its connection busy.
            reader.Close();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);//<-This is for close connection            
            return IndSerialRings;
        }

        /// <summary>
        /// Returns every ring the procedure yields for the production line, as a list that is empty
        /// rather than null when none match. An empty Guid is passed as NULL, so what an empty
        /// input selects is decided by the procedure.
        /// </summary>
        public static List<IndSerialRingsModel> SelectByGIndProductionLineID(Guid gIndProductionLineID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlcmd.CommandText = "usp_IndSerialRingsSelectByGIndProductionLineID";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            if (gIndProductionLineID == Guid.Empty) sqlcmd.Parameters.AddWithValue("@GIndProductionLineID", DBNull.Value);
            else sqlcmd.Parameters.AddWithValue("@GIndProductionLineID", gIndProductionLineID);

            List<IndSerialRingsModel> IndSerialRingsModels = new List<IndSerialRingsModel>();
            IDataReader reader = sqlcmd.ExecuteReader();
            while (reader.Read())
            {
                IndSerialRingsModels.Add(ConvertDataRowToObject(reader));
            }
            reader.Close();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);//<-This is for close connection            
            return IndSerialRingsModels;
        }

        /// <summary>
        /// Follows the same pattern keyed on the status code. The byte is sent unchanged, so zero
        /// is a real filter value here, not NULL.
        /// </summary>
        public static List<IndSerialRingsModel> SelectByKalaSerialRingStatusCode(byte KalaSerialRingStatusCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlcmd.CommandText = "usp_IndSerialRingsSelectByKalaSerialRingStatusCode";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@KalaSerialRingStatusCode", KalaSerialRingStatusCode);

            List<IndSerialRingsModel> IndSerialRingsModels = new List<IndSerialRingsModel>();
            IDataReader reader = sqlcmd.ExecuteReader();
            while (reader.Read())
            {
                IndSerialRingsModels.Add(ConvertDataRowToObject(reader));
            }
            reader.Close();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);//<-This is for close connection            
            return IndSerialRingsModels;
        }

        /// <summary>
        /// Returns ExecuteScalar's raw result without conversion. It is null when the procedure
        /// yields no row, DBNull.Value when the first column is NULL, and otherwise whatever type
        /// that column has, so callers must check and cast it themselves.
        /// </summary>
        public static object SelectByGIndProductionLineIDTop(Guid gIndProductionLineID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlcmd.CommandText = "usp_IndSerialRingsSelectByGIndProductionLineIDTop";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            if (gIndProductionLineID == Guid.Empty) sqlcmd.Parameters.AddWithValue("@GIndProductionLineID", DBNull.Value);
            else sqlcmd.Parameters.AddWithValue("@GIndProductionLineID", gIndProductionLineID);

            object TotalRecord = sqlcmd.ExecuteScalar();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);//<-This is for close connection            
            return TotalRecord;
        }

        /// <summary>
        /// This is the status-code counterpart of SelectByGIndProductionLineIDTop. It returns the
        /// same raw object, with the same null and DBNull cases for callers to handle.
        /// </summary>
        public static object SelectByKalaSerialRingStatusCodeTop(byte KalaSerialRingStatusCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlcmd.CommandText = "usp_IndSerialRingsSelectByKalaSerialRingStatusCodeTop";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@KalaSerialRingStatusCode", KalaSerialRingStatusCode);
            
            object TotalRecord = sqlcmd.ExecuteScalar();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);//<-This is for close connection            
            return TotalRecord;
        }

        /// <summary>
        /// Reads every ring, unfiltered, through the same mapper. An empty table gives an empty
        /// list.
        /// </summary>
        public static List<IndSerialRingsModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_IndSerialRingsSelectAll";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            List<IndSerialRingsModel> IndSerialRings = new List<IndSerialRingsModel>();
            IDataReader iDataReader = sqlcmd.ExecuteReader();
            while (iDataReader.Read())
            {                
                IndSerialRings.Add(ConvertDataRowToObject(iDataReader));
            }
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);//<-This is for close connection            
            return IndSerialRings;
        }

        /// <summary>
        /// Sends both keys along with every content field. A model built from scratch with default
        /// keys therefore sends NULL for the Guid key and 0 for IndSerialRingsID, so the model
        /// should carry the keys read back by Select or a list method.
        /// </summary>
        public static void Update(IndSerialRingsModel indKalaSerialringsModel, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_IndSerialRingsUpdate";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            if (indKalaSerialringsModel.GIndSerialRingsID == Guid.Empty) sqlcmd.Parameters.AddWithValue("@GIndSerialRingsID", DBNull.Value);
            else sqlcmd.Parameters.AddWithValue("@GIndSerialRingsID", indKalaSerialringsModel.GIndSerialRingsID);

            sqlcmd.Parameters.AddWithValue("@IndSerialRingsID", indKalaSerialringsModel.IndSerialRingsID);

            sqlcmd.Parameters.AddWithValue("@StartNumber", indKalaSerialringsModel.StartNumber);
            sqlcmd.Parameters.AddWithValue("@Amount", indKalaSerialringsModel.Amount);
            sqlcmd.Parameters.AddWithValue("@KalaSerialRingStatusCode", indKalaSerialringsModel.KalaSerialRingStatusCode);
            if (indKalaSerialringsModel.GIndProductionLineID == Guid.Empty) sqlcmd.Parameters.AddWithValue("@GIndProductionLineID", DBNull.Value);
            else sqlcmd.Parameters.AddWithValue("@GIndProductionLineID", indKalaSerialringsModel.GIndProductionLineID);

            // The affected-row count from ExecuteNonQuery is discarded, so an update that matches
            // no row finishes without error.
            sqlcmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);//<-This is for close connection
        }

        /// <summary>
        /// Deletes by the Guid key. An empty Guid becomes NULL, and the procedure decides which
        /// rows that removes.
        /// </summary>
        public static void Delete(Guid gIndSerialRingsID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_IndSerialRingsDelete";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            if (gIndSerialRingsID == Guid.Empty) sqlcmd.Parameters.AddWithValue("@GIndSerialRingsID", DBNull.Value);
            else sqlcmd.Parameters.AddWithValue("@GIndSerialRingsID", gIndSerialRingsID);
            sqlcmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);//<-This is for close connection
        }

        /// <summary>
        /// Removes, in one call, every ring the procedure matches for the production line. It uses
        /// the same empty-Guid-to-NULL mapping as the select by line.
        /// </summary>
        public static void DeleteByGIndProductionLineID(Guid gIndProductionLineID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_IndSerialRingsDeleteByGIndProductionLineID";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            if (gIndProductionLineID == Guid.Empty) sqlcmd.Parameters.AddWithValue("@GIndProductionLineID", DBNull.Value);
            else sqlcmd.Parameters.AddWithValue("@GIndProductionLineID", gIndProductionLineID);
            sqlcmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);//<-This is for close connection
        }

        /// <summary>
        /// This is the status-code counterpart of DeleteByGIndProductionLineID. The code is passed
        /// unchanged, so zero is sent as zero.
        /// </summary>
        public static void DeleteByKalaSerialRingStatusCode(byte KalaSerialRingStatusCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_IndSerialRingsDeleteByKalaSerialRingStatusCode";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@KalaSerialRingStatusCode", KalaSerialRingStatusCode);
            sqlcmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);//<-This is for close connection
        }

    }
}
