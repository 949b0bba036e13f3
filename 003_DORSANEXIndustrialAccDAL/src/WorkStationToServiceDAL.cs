using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Static data access for the goods or materials linked to a workstation, following the same
    /// connection and transaction pattern as WorkStationDAL.
    /// </summary>
    public sealed class WorkStationToServiceDAL
    {
        /// <summary>
        /// این تابع که یک ردیف را از جدول کالا هایی که متریال های این دستگاه در خطوط تولید می باشد دریافت می کند 
        /// و ستون های آن را شناسایی کرده و به کلاس کالا هایی که متریال های این دستگاه در خطوط تولید تبدیل کرده و باز می گرداند
        /// </summary>
        /// <param name="iDataReader"></param>
        /// <returns></returns>
        static private WorkStationToServiceModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var oWorkStationToServiceModel = new WorkStationToServiceModel();

            // Every column must be non-null; the int and Guid parses throw on an empty string,
            // which is what a NULL column yields here.
            oWorkStationToServiceModel.WorkStationToServiceId = int.Parse(iDataReader["WorkStationToServiceId"].ToString());
            oWorkStationToServiceModel.GWorkStationToServiceId = new System.Guid(iDataReader["GWorkStationToServiceId"].ToString());
            // The reader column is GServiceId, while the model property is spelled GServiceID.
            oWorkStationToServiceModel.GServiceID = new System.Guid(iDataReader["GServiceId"].ToString());
            oWorkStationToServiceModel.GWorkStationId = new System.Guid(iDataReader["GWorkStationId"].ToString());
            oWorkStationToServiceModel.ServiceCode = iDataReader["ServiceCode"].ToString();
            oWorkStationToServiceModel.ServiceName = iDataReader["ServiceName"].ToString();
            oWorkStationToServiceModel.vahed1 = iDataReader["vahed1"].ToString();
            oWorkStationToServiceModel.Barcode = iDataReader["Barcode"].ToString();

            return oWorkStationToServiceModel;
        }

        /// <summary>
        /// کالا هایی که متریال های این دستگاه در خطوط تولید می باشد را ثبت می کند
        /// </summary>
        /// <returns></returns>
        static public System.Guid Insert(System.Guid GPrsonId, System.Guid GWorkStationId,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlcmd.CommandText = "usp_WorkStationToServiceInsert";
            sqlcmd.CommandType = CommandType.StoredProcedure;

            // The first argument is sent as @GServiceId, so callers pass the service's Guid here
            // despite the parameter name GPrsonId.
            sqlcmd.Parameters.AddWithValue("@GServiceId", GPrsonId);
            sqlcmd.Parameters.AddWithValue("@GWorkStationId", GWorkStationId);

            // The procedure must return the new link's Guid in its first column; null from
            // ExecuteScalar throws on ToString.
            System.Guid oGWorkStationToPersonsId = new System.Guid(sqlcmd.ExecuteScalar().ToString());

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return oGWorkStationToPersonsId;
        }

        /// <summary>
        /// با استفاده از شماره خط تولید کالا هایی که متریال های این دستگاه در خطوط تولید را باز می گرداند
        /// </summary>
        /// <returns></returns>
        static public System.Data.DataSet SelectByWorkStationId(System.Guid GworkStationId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlcmd.CommandText = "usp_WorkStationToServiceSelectByWorkStationId";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            // The parameter name keeps the lowercase spelling @GworkStationId; SQL Server matches
            // parameter names by the procedure's collation.
            sqlcmd.Parameters.AddWithValue("@GworkStationId", GworkStationId);

            // Returns the raw DataSet for the workstation, without mapping it into models.
            var odataSet = DorsanexConnectionManager.ExecuteDataset(sqlcmd);


            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return odataSet;
        }

        /// <summary>
        /// کالا هایی که متریال های این دستگاه در خطوط تولید را باز می گرداند
        /// </summary>
        /// <returns></returns>
        static public List<WorkStationToServiceModel> SelectAll(System.Guid GWorkStationId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlcmd.CommandText = "usp_WorkStationToServiceSelectAll";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@GWorkStationId", GWorkStationId);

            var iDataReader = sqlcmd.ExecuteReader();
            // Gives an empty list when the workstation has no linked services.
            var oWorkStationModels = new List<WorkStationToServiceModel>();

            using (iDataReader)
            {
                while (iDataReader.Read())
                    oWorkStationModels.Add(ConvertDataRowToObject(iDataReader));
            }

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return oWorkStationModels;
        }

        /// <summary>
        /// کالا هایی که متریال های این دستگاه در خطوط تولید را حذف می کند
        /// </summary>
        static public void Delete(System.Guid GworkStationToServiceId,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlcmd.CommandText = "usp_WorkStationToServiceDelete";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@GWorkStationToServiceId", GworkStationToServiceId);

            // The affected row count is discarded, so a missing id goes unreported.
            sqlcmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
        }

        /// <summary>
        /// با استفاده از شماره خط تولید کالا هایی که متریال های این دستگاه در خطوط تولید را حذف می کند
        /// </summary>
        static public void DeleteByWorkStationId(System.Guid GWorkStationId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_WorkStationToServiceDeleteByWorkStationId";
            sqlcmd.CommandType = CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@GWorkStationId", GWorkStationId);

            // Removes every service link of the workstation at once, so it can clear links before
            // the workstation row is deleted within one transaction.
            sqlcmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
        }
    }
}
