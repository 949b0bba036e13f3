/*
 * Writes and lists calculation log entries. Each entry carries a Dastmozd flag, FromMonth and
 * ToMonth, the IsCalc, IsSave and IsDelete flags, and GuCode and uName. Insert writes one entry
 * with a fixed INSERT, and SelectAll reads back every entry with a given Dastmozd value through
 * ConvertDataRowToObject.
 */
using DORSANEX.IndustrialAccModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DORSANEX.IndustrialAccDAL
{
    public sealed class CenterbaseCalcLogDAL
    {
        #region Metottheads

        /// <summary>
        /// Every non-text column is null-checked before parsing, so a DBNull leaves that property
        /// at its initial value instead of throwing. uName, FromMonth and ToMonth are read through
        /// ToString without a check.
        /// </summary>
        private static CenterbaseCalcLogModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var domainObject = new CenterbaseCalcLogModel();

            if (iDataReader["CenterbaseCalcLogId"] != DBNull.Value)
                domainObject.CenterbaseCalcLogId = long.Parse(iDataReader["CenterbaseCalcLogId"].ToString());
            if (iDataReader["Dastmozd"] != DBNull.Value)
                domainObject.Dastmozd = bool.Parse(iDataReader["Dastmozd"].ToString());
            // Logdate round-trips through ToString and DateTime.Parse under the current culture.
            // The time survives only to the precision that text keeps, and the default format
            // drops fractions of a second.
            if (iDataReader["Logdate"] != DBNull.Value)
                domainObject.Logdate = DateTime.Parse(iDataReader["Logdate"].ToString());
            if (iDataReader["GuCode"] != DBNull.Value)
                domainObject.GuCode = new Guid(iDataReader["GuCode"].ToString());
            domainObject.uName = iDataReader["uName"].ToString();
            domainObject.FromMonth = iDataReader["FromMonth"].ToString();

            domainObject.ToMonth = iDataReader["ToMonth"].ToString();
            if (iDataReader["IsCalc"] != DBNull.Value)
                domainObject.IsCalc = bool.Parse(iDataReader["IsCalc"].ToString());
            if (iDataReader["IsSave"] != DBNull.Value)
                domainObject.IsSave = bool.Parse(iDataReader["IsSave"].ToString());
            if (iDataReader["IsDelete"] != DBNull.Value)
                domainObject.IsDelete = bool.Parse(iDataReader["IsDelete"].ToString());

            return domainObject;
        }

        /// <summary>
        /// Writes one log entry. CenterbaseCalcLogId and Logdate are not in the column list, so
        /// their stored values are left to the table. Parameters bind by name, so the order they
        /// are added in does not matter.
        /// </summary>
        public static void Insert(CenterbaseCalcLogModel CenterbaseCalcLog, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = @"INSERT INTO CenterbaseCalcLog (Dastmozd, FromMonth, ToMonth, IsDelete, IsCalc, IsSave, GuCode, uName)
VALUES (@Dastmozd, @FromMonth, @ToMonth, @IsDelete, @IsCalc, @IsSave, @GuCode, @uName)";
            sqlCommand.Parameters.AddWithValue("@FromMonth", CenterbaseCalcLog.FromMonth);
            sqlCommand.Parameters.AddWithValue("@Dastmozd", CenterbaseCalcLog.Dastmozd);
            sqlCommand.Parameters.AddWithValue("@ToMonth", CenterbaseCalcLog.ToMonth);
            sqlCommand.Parameters.AddWithValue("@IsDelete", CenterbaseCalcLog.IsDelete);
            sqlCommand.Parameters.AddWithValue("@IsCalc", CenterbaseCalcLog.IsCalc);
            sqlCommand.Parameters.AddWithValue("@IsSave", CenterbaseCalcLog.IsSave);
            sqlCommand.Parameters.AddWithValue("@GuCode", CenterbaseCalcLog.GuCode);
            sqlCommand.Parameters.AddWithValue("@uName", CenterbaseCalcLog.uName);
            try
            {
                sqlCommand.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
        }

        /// <summary>
        /// SELECT * ties this method to the table's column names: each name ConvertDataRowToObject
        /// reads must exist, or the reader's indexer throws IndexOutOfRangeException. There is no
        /// ORDER BY, so the row order is not fixed.
        /// </summary>
        public static List<CenterbaseCalcLogModel> SelectAll(bool Dastmozd, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = @"SELECT * FROM dbo.CenterbaseCalcLog WHERE Dastmozd = @Dastmozd";
            sqlCommand.Parameters.AddWithValue("@Dastmozd", Dastmozd);
            var lstAccCenterbaseCalcLog = new List<CenterbaseCalcLogModel>();
            using (IDataReader iDataReader = sqlCommand.ExecuteReader())
            {
                while (iDataReader.Read())
                    lstAccCenterbaseCalcLog.Add(ConvertDataRowToObject(iDataReader));
            }
            DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            return lstAccCenterbaseCalcLog;
        }

        #endregion
    }
}
