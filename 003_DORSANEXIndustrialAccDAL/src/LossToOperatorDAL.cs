/*
 * Stores and reads how much production loss is charged to each operator. Insert and
 * DeleteByGProductionId write to the LossToOperator table directly. Two list queries join
 * operator, sale-request, project and cost-unit data and map the rows through
 * ConvertDataRowToObject, and SelectByDataSet returns a small DataSet for display. Each method
 * gets its command from DorsanexConnectionManager.ConfigureCommand and then passes the connection
 * and transaction to CloseConnection.
 */
namespace DORSANEX.IndustrialAccDAL
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using DORSANEX.IndustrialAccModel;

    public sealed class LossToOperatorDAL
    {
        /// <summary>
        /// Fills only the id, quantity and operator fields. The other joined columns the queries
        /// return, such as sale request, project and cost unit, are not read. The GUID and decimal
        /// fields stay at their defaults when the column holds DBNull.
        /// </summary>
        private static LossToOperatorEntity ConvertDataRowToObject(IDataReader iDataReader)
        {
            var retModel = new LossToOperatorEntity();

            if (iDataReader["GLossToOperatorId"] != DBNull.Value) retModel.GLossToOperatorId = new Guid(iDataReader["GLossToOperatorID"].ToString());
            if (iDataReader["GProductionLossProductId"] != DBNull.Value) retModel.GProductionLossProductId = new Guid(iDataReader["GProductionLossProductId"].ToString());
            if (iDataReader["GProductionId"] != DBNull.Value) retModel.GProductionId = new Guid(iDataReader["GProductionId"].ToString());
            if (iDataReader["GEmployId"] != DBNull.Value) retModel.GEmployId = new Guid(iDataReader["GEmployId"].ToString());
            if (iDataReader["LossQuantity"] != DBNull.Value) retModel.LossQuantity = decimal.Parse(iDataReader["LossQuantity"].ToString());
            retModel.EmpCode = iDataReader["EmpCode"].ToString();
            retModel.EmpName = iDataReader["EmpName"].ToString();
            return retModel;
        }

        /// <summary>
        /// Returns nothing. The new row's id is whatever the table assigns, because
        /// GLossToOperatorId is not in the column list.
        /// </summary>
        public static void Insert(LossToOperatorEntity LossToOperator, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string strSql = @"INSERT INTO LossToOperator (GProductionLossProductId, GProductionId, GEmployId, LossQuantity)
                	VALUES (@GProductionLossProductId, @GProductionId, @GEmployId, @LossQuantity)";
            SqlCommand sqlComm = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlComm.CommandText = strSql;
            sqlComm.Parameters.AddWithValue("@GProductionId", LossToOperator.GProductionId);
            sqlComm.Parameters.AddWithValue("@GProductionLossProductId", LossToOperator.GProductionLossProductId);
            sqlComm.Parameters.AddWithValue("@GEmployId", LossToOperator.GEmployId);
            sqlComm.Parameters.AddWithValue("@LossQuantity", LossToOperator.LossQuantity);
            try
            {
                sqlComm.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Deletes every operator loss row of one production. The connection is released only if
        /// ExecuteNonQuery returns normally.
        /// </summary>
        public static void DeleteByGProductionId(Guid GProductionId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            String sqlDeleteCommand = @"DELETE FROM LossToOperator WHERE GProductionId = @GProductionId";
            SqlCommand sqlComm = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlComm.CommandText = sqlDeleteCommand;
            sqlComm.Parameters.AddWithValue("@GProductionId", GProductionId);
            sqlComm.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);
        }

        /// <summary>
        /// Returns the operator rows of one production loss line. The INNER JOIN on tblEmploy drops
        /// any row whose GEmployId matches no employee. The lookups are LEFT OUTER JOINs, so a row
        /// with no sale request, project or cost unit is still returned. lto.* supplies the id and
        /// quantity columns the mapper reads.
        /// </summary>
        public static List<LossToOperatorEntity> SelectAllByLossId(Guid GProductionLossProductId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string strSql = @"SELECT Emp.empCode, Emp.empName + ' ' + Emp.empFamily AS empName, lto.*, 
        Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, 
        Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
 FROM dbo.LossToOperator AS lto INNER JOIN dbo.TblEmploy AS Emp ON lto.GEmployId = Emp.GempID  LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON lto.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON lto.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON lto.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON lto.MasrafUnitId = Mu.MasrafUnitId
  WHERE GProductionLossProductId = @GProductionLossProductId";
            SqlCommand sqlComm = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlComm.CommandText = strSql;
            sqlComm.Parameters.AddWithValue("@GProductionLossProductId", GProductionLossProductId);
            List<LossToOperatorEntity> retList = new List<LossToOperatorEntity>();
            // The reader and the connection are released only after every row has been read
            // without an error.
            IDataReader iDataReader = sqlComm.ExecuteReader();
            while (iDataReader.Read()) retList.Add(ConvertDataRowToObject(iDataReader));
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);

            return retList;
        }

        /// <summary>
        /// Uses the same joins and mapping as SelectAllByLossId, but filters by production instead
        /// of loss line.
        /// </summary>
        public static List<LossToOperatorEntity> SelectAllByGProductionId(Guid GProductionId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string strSql = @"SELECT Emp.empCode, Emp.empName + ' ' + Emp.empFamily AS empName, lto.*,  
Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, 
    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM dbo.LossToOperator AS lto INNER JOIN dbo.TblEmploy AS Emp ON lto.GEmployId = Emp.GempID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON lto.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON lto.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON lto.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON lto.MasrafUnitId = Mu.MasrafUnitId
WHERE GProductionId = @GProductionId";
            SqlCommand sqlComm = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlComm.CommandText = strSql;
            sqlComm.Parameters.AddWithValue("@GProductionId", GProductionId);
            List<LossToOperatorEntity> retList = new List<LossToOperatorEntity>();
            IDataReader iDataReader = sqlComm.ExecuteReader();
            while (iDataReader.Read()) retList.Add(ConvertDataRowToObject(iDataReader));
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);

            return retList;
        }

        /// <summary>
        /// Returns operator code, full name and loss quantity for one loss line. The columns carry
        /// display captions as aliases, so callers can bind the DataSet directly to a grid.
        /// </summary>
        public static DataSet SelectByDataSet(Guid GProductionLossProductId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string strSql = @"SELECT  Emp.empCode AS [کد اپراتور], Emp.empName + N' ' + Emp.empFamily AS [نام اپراتور], lto.LossQuantity AS [مقدار ضایعات]
FROM   LossToOperator AS lto INNER JOIN dbo.tblEmploy AS Emp ON lto.GEmployId = Emp.GempID
WHERE  lto.GProductionLossProductId = @GProductionLossProductId";
            SqlCommand sqlComm = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlComm.CommandText = strSql;
            sqlComm.Parameters.AddWithValue("@GProductionLossProductId", GProductionLossProductId);
            // DorsanexConnectionManager.ExecuteDataset fills the DataSet before the connection is
            // handed to CloseConnection.
            DataSet dataSet = DorsanexConnectionManager.ExecuteDataset(sqlComm);
            DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);
            return dataSet;
        }
    }
}
