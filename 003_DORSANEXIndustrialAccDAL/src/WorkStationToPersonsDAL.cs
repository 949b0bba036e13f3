using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Static data access for the people permitted to work at a workstation, using the same
    /// optional connection and transaction pattern.
    /// </summary>
    public sealed class WorkStationToPersonsDAL
    {
        /// <summary>
        /// این تابع که یک ردیف را از جدول افراد در خطوط تولید که مجوز کار با این دستگاه را دارند دریافت می کند 
        /// و ستون های آن را شناسایی کرده و به کلاس افراد در خطوط تولید که مجوز کار با این دستگاه را دارند تبدیل کرده و باز می گرداند
        /// </summary>
        /// <param name="iDataReader"></param>
        /// <returns></returns>
        static private WorkStationToPersonsModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var oWorkStationToPersonsModel = new WorkStationToPersonsModel();

            // All id columns must be non-null, since each one is parsed from its string form and
            // an empty string throws.
            oWorkStationToPersonsModel.WorkStationToPersonsId = int.Parse(iDataReader["WorkStationToPersonsId"].ToString());
            oWorkStationToPersonsModel.GWorkStationToPersonsId = new System.Guid(iDataReader["GWorkStationToPersonsId"].ToString());
            oWorkStationToPersonsModel.GPersonId = new System.Guid(iDataReader["GPersonId"].ToString());
            oWorkStationToPersonsModel.GWorkStationId = new System.Guid(iDataReader["GWorkStationId"].ToString());
            // Employee text fields are copied as strings, so a NULL becomes an empty string.
            oWorkStationToPersonsModel.empCode = iDataReader["empCode"].ToString();
            oWorkStationToPersonsModel.empFamily = iDataReader["empFamily"].ToString();
            oWorkStationToPersonsModel.empName = iDataReader["empName"].ToString();

            return oWorkStationToPersonsModel;
        }

        /// <summary>
        ///  افراد در خطوط تولید که مجوز کار با این دستگاه را دارند ثبت می کند
        /// </summary>
        /// <returns></returns>
        static public System.Guid Insert(System.Guid GPrsonId, System.Guid GWorkStationId,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlcmd.CommandText = "usp_WorkStationToPersonsInsert";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            // The argument GPrsonId is sent as @GPersonId, the Guid of the person being linked.
            sqlcmd.Parameters.AddWithValue("@GPersonId", GPrsonId);
            sqlcmd.Parameters.AddWithValue("@GWorkStationId", GWorkStationId);

            // Relies on the procedure returning the new link's Guid; no result makes ToString
            // throw on null.
            System.Guid oGWorkStationToPersonsId;
            try
            {
                oGWorkStationToPersonsId = new System.Guid(sqlcmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            }
            return oGWorkStationToPersonsId;
        }

        /// <summary>
        ///  یک فرد در خطوط تولید که مجوز کار با این دستگاه را دارند بر اساس شماره خط تولید باز می گرداند
        /// </summary>
        /// <returns></returns>
        static public object SelectByWorkStationIdTop(System.Guid GworkStationId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WorkStationToPersonsSelectByWorkStationIdTop";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@GWorkStationId", GworkStationId);

            // Returns the raw scalar, null when the workstation has no people and DBNull when the
            // first column is NULL; callers must check for both.
            object oPersonId = sqlcmd.ExecuteScalar();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);

            return oPersonId;
        }

        /// <summary>
        /// افراد در خطوط تولید که مجوز کار با این دستگاه را دارند باز می گرداند
        /// </summary>
        /// <returns></returns>
        static public List<WorkStationToPersonsModel> SelectAll(System.Guid GWorkStationId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlcmd.CommandText = "usp_WorkStationToPersonsSelectAll";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@GWorkStationId", GWorkStationId);

            // Empty list when the workstation has no permitted people.
            var oWorkStationModels = new List<WorkStationToPersonsModel>();
            using (var iDataReader = sqlcmd.ExecuteReader())
            {
                while (iDataReader.Read())
                    oWorkStationModels.Add(ConvertDataRowToObject(iDataReader));
            }

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return oWorkStationModels;
        }
        
        /// <summary>
        ///  افراد در خطوط تولید که مجوز کار با این دستگاه را دارند را حذف می کند
        /// </summary>
        static public void Delete(System.Guid GworkStationToPersonsId,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlcmd.CommandText = "usp_WorkStationToPersonsDelete";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@GWorkStationToPersonsId", GworkStationToPersonsId);

            // Affected rows are not checked, so an unknown link id passes silently.
            sqlcmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
        }
        
    }
}
