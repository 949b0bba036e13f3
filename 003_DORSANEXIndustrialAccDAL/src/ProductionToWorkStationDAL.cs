/*
 * Moves rows that link a production to its work station, employee, machine and service between the
 * database and ProductionToWorkStationModel objects. Each public method gets a command from
 * DorsanexConnectionManager.ConfigureCommand using the optional connection, transaction and
 * database name. It then runs one stored procedure or SQL text and hands the connection back
 * through CloseConnection with the same transaction. SelectAllByProductionId turns each reader row
 * into a model through ConvertDataRowToObject. The two DataSet methods return tables whose column
 * headers are Persian aliases. Insert writes one row at a time, and DeleteByGProductionId removes
 * rows by production id.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;



using DORSANEX.IndustrialAccModel;
using DORSANEX.CommonLibrary;

namespace DORSANEX.IndustrialAccDAL
{
    //********************************************************************************
    /// <summary>
    /// پروداکشن: ایستگاه و کارکنان و ماشین آلات
    /// </summary>
    public sealed class ProductionToWorkStationDAL
    {
        //********************************************************************************
        private static ProductionToWorkStationModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            // Reads only the reader's current row, so the caller must already have called Read.
            // Guid and number columns are checked for DBNull and are left unassigned when null.
            // Text columns go through ToString, which turns DBNull into an empty string.
            ProductionToWorkStationModel Pws = new ProductionToWorkStationModel();

            if (iDataReader["GProductionToWorkStationId"] != System.DBNull.Value)
                Pws.GProductionToWorkStationId = new Guid(iDataReader["GProductionToWorkStationId"].ToString());

            if (iDataReader["ProductionToWorkStationId"] != System.DBNull.Value)
                Pws.ProductionToWorkStationId = int.Parse(iDataReader["ProductionToWorkStationId"].ToString());

            // GProductionId is read without a DBNull check, so the procedure must always return
            // it. A null would reach new Guid as an empty string and throw FormatException.
            Pws.GProductionId = new Guid(iDataReader["GProductionId"].ToString());

            if (iDataReader["GWorkStationId"] != System.DBNull.Value)
                Pws.GWorkStationId = new Guid(iDataReader["GWorkStationId"].ToString());

            // Code and name columns from the joined tables are copied as text, and none of them is
            // required to be non-null.
            Pws.WorkStationCode = iDataReader["WorkStationCode"].ToString();
            Pws.WorkStationName = iDataReader["WorkStationName"].ToString();

            if (iDataReader["GEmpId"] != System.DBNull.Value)
                Pws.GEmpId = new Guid(iDataReader["GEmpId"].ToString());

            Pws.EmpCode = iDataReader["EmpCode"].ToString();
            Pws.EmpFullName = iDataReader["EmpFullName"].ToString();

            if (iDataReader["GMachineId"] != System.DBNull.Value)
                Pws.GMachineId = new Guid(iDataReader["GMachineId"].ToString());

            Pws.MachineCode = iDataReader["MachineCode"].ToString();
            Pws.MachineName = iDataReader["MachineName"].ToString();
            // wFunction, SetupTime, FromTime and ToTime stay as text in whatever form the reader's
            // value prints, with no parsing.
            Pws.wFunction = iDataReader["wFunction"].ToString();
            Pws.SetupTime = iDataReader["SetupTime"].ToString();

            if (iDataReader["GServiceID"] != System.DBNull.Value)
                Pws.GServiceID = new Guid(iDataReader["GServiceID"].ToString());

            Pws.ServiceCode = iDataReader["ServiceCode"].ToString();
            Pws.ServiceName = iDataReader["ServiceName"].ToString();
            Pws.vahed1 = iDataReader["vahed1"].ToString();
            Pws.FromTime = iDataReader["FromTime"].ToString();
            Pws.ToTime = iDataReader["ToTime"].ToString();

            // Numbers are printed to text and parsed back, so decimal.Parse throws if the column's
            // text form is not a number.
            if (iDataReader["Amount"] != System.DBNull.Value)
                Pws.Amount = decimal.Parse(iDataReader["Amount"].ToString());

            if (iDataReader["StandardAmount"] != System.DBNull.Value)
                Pws.StandardAmount = decimal.Parse(iDataReader["StandardAmount"].ToString());

            if (iDataReader["MasrafUnitId"] != System.DBNull.Value)
                Pws.MasrafUnitId = new Guid(iDataReader["MasrafUnitId"].ToString());

            Pws.MasrafUnitCode = iDataReader["MasrafUnitCode"].ToString();
            Pws.MasrafUnitName = iDataReader["MasrafUnitName"].ToString();

            if (iDataReader["GSaleRequestID"] != System.DBNull.Value)
                Pws.GSaleRequestID = new Guid(iDataReader["GSaleRequestID"].ToString());

            Pws.SaleRequestNo = iDataReader["SaleRequestNo"].ToString();
            Pws.SaleReqCustName = iDataReader["SaleReqCustName"].ToString();

            if (iDataReader["CenterProjectId1"] != System.DBNull.Value)
                Pws.CenterProjectId1 = new Guid(iDataReader["CenterProjectId1"].ToString());

            Pws.VcpCode1 = iDataReader["VcpCode1"].ToString();
            Pws.VcpName1 = iDataReader["VcpName1"].ToString();

            if (iDataReader["CenterProjectId2"] != System.DBNull.Value)
                Pws.CenterProjectId2 = new Guid(iDataReader["CenterProjectId2"].ToString());

            Pws.VcpCode2 = iDataReader["VcpCode2"].ToString();
            Pws.VcpName2 = iDataReader["VcpName2"].ToString();

            return Pws;
        }

        //********************************************************************************
        public static Guid Insert(ProductionToWorkStationModel Pws, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Builds the call to usp_ProductionToWorkStationInsert from the model's ids, times and
            // amounts, and from its GSaleRequestID, CenterProjectId1, CenterProjectId2 and
            // MasrafUnitId links.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_ProductionToWorkStationInsert";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@GProductionId", Pws.GProductionId);
            cmd.Parameters.AddWithValue("@GWorkStationId", Pws.GWorkStationId);
            cmd.Parameters.AddWithValue("@GEmpId", Pws.GEmpId);
            cmd.Parameters.AddWithValue("@GMachineId", Pws.GMachineId);
            cmd.Parameters.AddWithValue("@GServiceID", Pws.GServiceID);
            cmd.Parameters.AddWithValue("@wFunction", Pws.wFunction);
            cmd.Parameters.AddWithValue("@SetupTime", Pws.SetupTime);
            cmd.Parameters.AddWithValue("@FromTime", Pws.FromTime);
            cmd.Parameters.AddWithValue("@ToTime", Pws.ToTime);
            cmd.Parameters.AddWithValue("@Amount", Pws.Amount);
            cmd.Parameters.AddWithValue("@StandardAmount", Pws.StandardAmount);
            cmd.Parameters.AddWithValue("@GSaleRequestID", Pws.GSaleRequestID);
            cmd.Parameters.AddWithValue("@CenterProjectId1", Pws.CenterProjectId1);
            cmd.Parameters.AddWithValue("@CenterProjectId2", Pws.CenterProjectId2);
            cmd.Parameters.AddWithValue("@MasrafUnitId", Pws.MasrafUnitId);

            // The procedure must return the new row's Guid as a scalar. If it returns nothing,
            // ToString throws, and the connection is still closed.
            Guid result;
            try
            {
                result = new Guid( cmd.ExecuteScalar().ToString() );
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return result;
        }

        //********************************************************************************
        public static void DeleteByGProductionId(Guid GProductionId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Sends only the production id; the stored procedure decides which rows are removed.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_ProductionToWorkStationDeleteByGProductionId";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@GProductionId", GProductionId);

            cmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
        }
        //************************************************************************
        public static List<ProductionToWorkStationModel> SelectAllByProductionId(Guid GProductionId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = "usp_ProductionToWorkStationSelectAllByProductionId";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@GProductionId", GProductionId);

            // Rows are converted one by one while the reader is open. The reader is closed before
            // the connection is handed back. A production with no rows gives an empty list, not
            // null.
            IDataReader R = cmd.ExecuteReader();

            List<ProductionToWorkStationModel> result = new List<ProductionToWorkStationModel>(); 
            while (R.Read())
                result.Add(ConvertDataRowToObject(R));
            R.Close();

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);

            return result;

        }

        //********************************************************************************
        public static DataSet SelectByDataSet(Guid GProductionId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Uses inline SQL instead of a stored procedure. The left outer joins keep every row
            // of the production even when its service, work station or machine is missing, and
            // those columns are then null.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText =
@"SELECT Ws.WorkStationName AS [نام ایستگاه کاری], Mc.MachineName AS [نام ماشین], Pts.wFunction AS کارکرد, Pts.SetupTime AS [زمان Setup], 
	SI.ServiceCode AS [کد خدمت], SI.ServiceName AS [نام خدمت-فعالیت], SI.vahed1 AS واحد, SI.Barcode AS بارکد, Pts.FromTime AS [از ساعت], 
	Pts.ToTime AS [تا ساعت], Pts.StandardAmount AS [تعداد استاندارد], Pts.Amount AS تعداد
FROM dbo.ProductionToWorkStation AS Pts LEFT OUTER JOIN
    dbo.ServiceInfo AS SI ON Pts.GServiceID = SI.GServiceID LEFT OUTER JOIN
    dbo.WorkStation AS Ws ON Pts.GWorkStationId = Ws.GWorkStationId LEFT OUTER JOIN
    dbo.Machine AS Mc ON Pts.GMachineId = Mc.GMachineId
WHERE Pts.GProductionId = @GProductionId";

            cmd.Parameters.AddWithValue("@GProductionId", GProductionId);

            // ExecuteDataset fills a DataSet from the command, so the Persian aliases become the
            // column names of its table.
            DataSet ds = DorsanexConnectionManager.ExecuteDataset(cmd);

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);

            return ds;
        }

        //********************************
        public static DataSet SelectAllByDataSet(string ProductionIds, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Takes a comma-separated list of production ids. Each valid id becomes its own SQL
            // parameter, so the caller's text never becomes part of the query.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            List<string> idParams = new List<string>();
            if (!string.IsNullOrEmpty(ProductionIds))
            {
                foreach (string part in ProductionIds.Split(','))
                {
                    Guid id;
                    // Each part is trimmed of spaces, then single quotes, then spaces again, so
                    // both bare and quoted ids parse. Parts that are not Guids are skipped without
                    // error. For example, with x and y valid Guids, "'x', bad, 'y'" gives
                    // @ProductionId0 for x and @ProductionId1 for y, because each name uses the
                    // count of parameters added so far.
                    if (Guid.TryParse(part.Trim().Trim('\'').Trim(), out id))
                    {
                        string paramName = "@ProductionId" + idParams.Count;
                        cmd.Parameters.AddWithValue(paramName, id);
                        idParams.Add(paramName);
                    }
                }
            }
            // With no valid id the list becomes IN (NULL), which matches no row. The query still
            // runs and returns an empty table instead of failing on an empty IN ().
            if (idParams.Count == 0)
                idParams.Add("NULL");

            // Same columns as SelectByDataSet plus GProductionId, so rows of several productions
            // can be told apart in one table.
            cmd.CommandText =
@"SELECT Ws.WorkStationName AS [نام ایستگاه کاری], Mc.MachineName AS [نام ماشین], Pts.wFunction AS کارکرد, Pts.SetupTime AS [زمان Setup], 
	SI.ServiceCode AS [کد خدمت], SI.ServiceName AS [نام خدمت-فعالیت], SI.vahed1 AS واحد, SI.Barcode AS بارکد, Pts.FromTime AS [از ساعت], 
	Pts.ToTime AS [تا ساعت], Pts.StandardAmount AS [تعداد استاندارد], Pts.Amount AS تعداد, GProductionId
FROM dbo.ProductionToWorkStation AS Pts LEFT OUTER JOIN
    dbo.ServiceInfo AS SI ON Pts.GServiceID = SI.GServiceID LEFT OUTER JOIN
    dbo.WorkStation AS Ws ON Pts.GWorkStationId = Ws.GWorkStationId LEFT OUTER JOIN
    dbo.Machine AS Mc ON Pts.GMachineId = Mc.GMachineId
WHERE Pts.GProductionId IN (" + string.Join(", ", idParams) + ")";

            DataSet ds = DorsanexConnectionManager.ExecuteDataset(cmd);

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);

            return ds;
        }
    }
}
