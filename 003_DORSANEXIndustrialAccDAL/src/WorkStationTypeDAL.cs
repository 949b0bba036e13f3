/*
 * Reads and writes workstation type rows through stored procedures, each keyed by a one-byte type
 * code. Every public method gets a command from DorsanexConnectionManager.ConfigureCommand,
 * passing the caller's optional connection, transaction and database name. It then sets the
 * procedure name and parameters, executes the command, and hands the command's connection and the
 * transaction to CloseConnection. The two reading methods close their reader before that call, and
 * both use ConvertDataRowToObject to map a row into a WorkStationTypeModel.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    public sealed class WorkStationTypeDAL
    {
        /// <summary>
        /// The private constructor means the class is used only through its static methods.
        /// </summary>
        private WorkStationTypeDAL()
        {
        }

        #region private Functions
        /// <summary>
        /// این تابع که یک ردیف را از جدول جدول نوع مرکز کار که در دست می باشد دریافت می کند 
        /// و ستون های آن را شناسایی کرده و به کلاس جدول نوع مرکز کار تبدیل کرده و باز می گرداند
        /// </summary>
        /// <param name="iDataReader"></param>
        /// <returns></returns>
        static private WorkStationTypeModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var oWorkStationTypeModel = new WorkStationTypeModel();

            // The column text goes through byte.Parse, so a value outside 0 to 255 throws
            // OverflowException, and a DBNull, whose text is empty, throws FormatException.
            oWorkStationTypeModel.WorkStationTypeCode = byte.Parse(iDataReader["WorkStationTypeCode"].ToString());
            oWorkStationTypeModel.WorkStationTypeTitle = iDataReader["WorkStationTypeTitle"].ToString();

            return oWorkStationTypeModel;
        }
        #endregion

        /// <summary>
        /// جدول نوع مرکز کار را ثبت می کند
        /// </summary>
        /// <returns></returns>
        static public System.Guid Insert(byte workStationTypeCode, string workStationTypeTitle,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlcmd.CommandText = "usp_WorkStationTypeInsert";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            // The caller chooses the type code itself, yet the procedure is still expected to
            // return a GUID, which is what this method gives back.
            sqlcmd.Parameters.AddWithValue("@WorkStationTypeCode", workStationTypeCode);
            sqlcmd.Parameters.AddWithValue("@WorkStationTypeTitle", workStationTypeTitle);

            // ExecuteScalar yields the first column of the first row, which must be text a Guid
            // can parse. If the procedure returns no row, the null result makes ToString throw a
            // NullReferenceException.
            System.Guid oGWorkStationTypeId = new System.Guid(sqlcmd.ExecuteScalar().ToString());

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return oGWorkStationTypeId;
        }

        /// <summary>
        /// جدول نوع مرکز کار را باز می گرداند
        /// </summary>
        /// <returns></returns>
        static public WorkStationTypeModel Select(byte workStationTypeCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // This stays null when the procedure returns no row, so an unknown code gives the
            // caller null rather than an exception.
            WorkStationTypeModel oWorkStationTypeModel = null;

            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlcmd.CommandText = "usp_WorkStationTypeSelect";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@WorkStationTypeCode", workStationTypeCode);

            var iDataReader = sqlcmd.ExecuteReader();
            // Only the first row is mapped; any further rows are ignored.
            if (iDataReader.Read())
                oWorkStationTypeModel = ConvertDataRowToObject(iDataReader);

            // While a reader is open, no other command can run on the same connection unless MARS
            // is enabled, so it is closed before the connection helper runs.
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return oWorkStationTypeModel;
        }
        
        /// <summary>
        /// جدول نوع مرکز کار را باز می گرداند
        /// </summary>
        /// <returns></returns>
        static public List<WorkStationTypeModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlcmd.CommandText = "usp_WorkStationTypeSelectAll";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            // An empty result set yields an empty list, never null.
            var oWorkStationTypeModels = new List<WorkStationTypeModel>();
            var iDataReader = sqlcmd.ExecuteReader();

            while (iDataReader.Read())
                oWorkStationTypeModels.Add(ConvertDataRowToObject(iDataReader));

            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return oWorkStationTypeModels;
        }

        /// <summary>
        /// جدول نوع مرکز کار را بر روزرسانی می کند
        /// </summary>
        static public void Update(byte workStationTypeCode, string workStationTypeTitle,
                SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlcmd.CommandText = "usp_WorkStationTypeUpdate";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@WorkStationTypeCode", workStationTypeCode);
            sqlcmd.Parameters.AddWithValue("@WorkStationTypeTitle", workStationTypeTitle);

            // The affected row count is discarded, so updating a code with no matching row raises
            // nothing here.
            sqlcmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
        }

        /// <summary>
        /// جدول نوع مرکز کار را حذف می کند
        /// </summary>
        static public void Delete(byte workStationTypeCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlcmd.CommandText = "usp_WorkStationTypeDelete";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@WorkStationTypeCode", workStationTypeCode);

            // As with Update, nothing reports whether any row matched the code.
            sqlcmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
        }
    }
}
