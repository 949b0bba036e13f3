/*
 * Moves operator-production rows between ProductionToOperatorEntity and the database using inline
 * SQL rather than stored procedures. Entity lists come from two queries: one for a single
 * production run, and one that turns every employee into an empty row ready to be filled in. Both
 * queries shape their columns to fit the single converter, ConvertDataRowToObject. The two DataSet
 * methods return only operator code, full name and quantity, either for one production or for a
 * comma-separated list of production IDs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccModel;
using System.Linq;


namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Static data access for the ProductionToOperator table, which records which operator worked
    /// on a production run and how much each produced. Every method takes an optional connection
    /// and transaction and passes them to DorsanexConnectionManager, which configures the command
    /// and closes the connection afterwards.
    /// </summary>
    public sealed class ProductionToOperatorDAL
    {
        
        #region Internal
        
        #region DAL Access Tools
        private ProductionToOperatorDAL() { }
        
        #region Convert Data Row To Object
        /// <summary>
        /// Reads the current row into an entity. Most column names come from nameof on the entity's
        /// properties, so renaming a property also renames the column looked up here, and the
        /// queries must change to match. A SqlDataReader name lookup falls back to a
        /// case-insensitive match, which is why empCode and empName in the SQL still match EmpCode
        /// and EmpName.
        /// </summary>
        static ProductionToOperatorEntity ConvertDataRowToObject(IDataReader iDataReader)
        {
            ProductionToOperatorEntity p2oModel = new ProductionToOperatorEntity();
            
// NULL ID and quantity columns are skipped, leaving the entity's defaults: 0, the default Guid, or
// 0m.
if (iDataReader[nameof(p2oModel.ProductionToOperatorID)] != DBNull.Value)
    p2oModel.ProductionToOperatorID = Int32.Parse(iDataReader[nameof(p2oModel.ProductionToOperatorID)].ToString());
if (iDataReader[nameof(p2oModel.GProductionToOperatorID)] != DBNull.Value)
    p2oModel.GProductionToOperatorID = new Guid(iDataReader[nameof(p2oModel.GProductionToOperatorID)].ToString());
if (iDataReader[nameof(p2oModel.GProductionID)] != DBNull.Value)
    p2oModel.GProductionID = new Guid(iDataReader[nameof(p2oModel.GProductionID)].ToString());
if (iDataReader[nameof(p2oModel.GEmployID)] != DBNull.Value)
    p2oModel.GEmployID = new Guid(iDataReader[nameof(p2oModel.GEmployID)].ToString());
if (iDataReader[nameof(p2oModel.ProductQuantity)] != DBNull.Value)
    p2oModel.ProductQuantity = decimal.Parse(iDataReader[nameof(p2oModel.ProductQuantity)].ToString());
if (iDataReader[nameof(p2oModel.MasrafUnitId)] != DBNull.Value)
    p2oModel.MasrafUnitId = new Guid(iDataReader[nameof(p2oModel.MasrafUnitId)].ToString());
// Code and name columns get no null check, so NULL arrives as an empty string through
// DBNull.ToString().
p2oModel.MasrafUnitCode = iDataReader["MasrafUnitCode"].ToString();
p2oModel.MasrafUnitName = iDataReader["MasrafUnitName"].ToString();
if (iDataReader[nameof(p2oModel.GSaleRequestID)] != DBNull.Value)
    p2oModel.GSaleRequestID = new Guid(iDataReader[nameof(p2oModel.GSaleRequestID)].ToString());
p2oModel.SaleRequestNo = iDataReader[nameof(p2oModel.SaleRequestNo)].ToString();
p2oModel.SaleReqCustName = iDataReader["SaleReqCustName"].ToString();
if (iDataReader[nameof(p2oModel.CenterProjectId1)] != DBNull.Value)
    p2oModel.CenterProjectId1 = new Guid(iDataReader[nameof(p2oModel.CenterProjectId1)].ToString());
p2oModel.VcpCode1 = iDataReader["VcpCode1"].ToString();
p2oModel.VcpName1 = iDataReader["VcpName1"].ToString();
if (iDataReader[nameof(p2oModel.CenterProjectId2)] != DBNull.Value)
    p2oModel.CenterProjectId2 = new Guid(iDataReader[nameof(p2oModel.CenterProjectId2)].ToString());
p2oModel.VcpCode2 = iDataReader["VcpCode2"].ToString();
p2oModel.VcpName2 = iDataReader["VcpName2"].ToString();
p2oModel.EmpCode = iDataReader[nameof(p2oModel.EmpCode)].ToString();
p2oModel.EmpName = iDataReader[nameof(p2oModel.EmpName)].ToString();
            
            return p2oModel;
        }
        #endregion
        
        #endregion DAL Access Tools
        #endregion  Internal
        
        #region Builtin
        /// <summary>
        /// Inserts one operator row. ProductionToOperatorID and GProductionToOperatorID are not
        /// sent, so the table itself must produce them. Unlike EstimatePlanningDAL, there is no
        /// mapping to DBNull here, so an unset Guid is written as default(Guid) rather than NULL.
        /// </summary>
        public static void Insert(ProductionToOperatorEntity ProductionToOperator, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string selectCommand = @"INSERT INTO ProductionToOperator (GProductionID, GEmployID, ProductQuantity, GSaleRequestID, CenterProjectId1, CenterProjectId2, MasrafUnitId)
                	VALUES (@GProductionID, @GEmployID, @ProductQuantity, @GSaleRequestID, @CenterProjectId1, @CenterProjectId2, @MasrafUnitId)";
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = selectCommand;
                        command.Parameters.AddWithValue("@GProductionID", ProductionToOperator.GProductionID);
            command.Parameters.AddWithValue("@GEmployID", ProductionToOperator.GEmployID);
            command.Parameters.AddWithValue("@ProductQuantity", ProductionToOperator.ProductQuantity);
            command.Parameters.AddWithValue("@GSaleRequestID", ProductionToOperator.GSaleRequestID);
            command.Parameters.AddWithValue("@CenterProjectId1", ProductionToOperator.CenterProjectId1);
            command.Parameters.AddWithValue("@CenterProjectId2", ProductionToOperator.CenterProjectId2);
            command.Parameters.AddWithValue("@MasrafUnitId", ProductionToOperator.MasrafUnitId);
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                // Because this is in finally, CloseConnection is still reached when the insert
                // throws.
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
        }
        
        /// <summary>
        /// Removes every operator row of one production run; when no row matches, it affects
        /// nothing and reports nothing.
        /// </summary>
        public static void DeleteByProductionId(Guid GProductionId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            string selectCommand = @"DELETE FROM ProductionToOperator WHERE GProductionID = @GProductionID";
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = selectCommand;
            command.Parameters.AddWithValue("@GProductionID", GProductionId);
            command.ExecuteNonQuery();
            
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }

        /// <summary>
        /// Loads the operator rows of one production run with display names joined in. The inner
        /// join on TblEmploy drops any row whose employee is missing. The left joins keep rows
        /// whose sale request, centers or cost unit are missing; their joined text comes back NULL
        /// and reaches the entity as empty strings.
        /// </summary>
        public static List<ProductionToOperatorEntity> SelectAllByProductionId(Guid GProductionId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            #region  Refactored Code
            
			// Ptp.* supplies the key, quantity and ID columns that the converter reads by name,
			// and the aliases supply the remaining columns.
			command.CommandText = @"SELECT dbo.TblEmploy.empCode, dbo.TblEmploy.empName + ' ' + dbo.TblEmploy.empFamily AS empName, Ptp.*, 
    Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, 
    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM  dbo.ProductionToOperator AS ptp INNER JOIN dbo.TblEmploy ON Ptp.GEmployID = dbo.TblEmploy.GempID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON ptp.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON ptp.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON ptp.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON ptp.MasrafUnitId = Mu.MasrafUnitId
WHERE GProductionID = @GProductionID";
			command.Parameters.AddWithValue("@GProductionId", GProductionId);
            IDataReader iDataReader = command.ExecuteReader();
			List<ProductionToOperatorEntity> ProductionToOperatorList = new List<ProductionToOperatorEntity>();
			while (iDataReader.Read()) ProductionToOperatorList.Add(ConvertDataRowToObject(iDataReader));
			
			iDataReader.Close();
			DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return ProductionToOperatorList;
            #endregion
        }

        /// <summary>
        /// Returns the code, full name and quantity of each operator for one production as a
        /// DataSet rather than as entities, with the columns renamed to the aliases in the query.
        /// </summary>
        public static DataSet SelectByDataSet(Guid GProductionId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = @"SELECT Emp.empCode AS [کد اپراتور], Emp.empName + N' ' + Emp.empFamily AS [نام اپراتور], ptp.ProductQuantity AS [مقدار محصول]
FROM   dbo.ProductionToOperator AS ptp INNER JOIN dbo.tblEmploy AS Emp ON ptp.GEmployID = Emp.GempID
WHERE ptp.GProductionID = @GProductionID";
            command.Parameters.AddWithValue("@GProductionId", GProductionId);
            DataSet ds = DorsanexConnectionManager.ExecuteDataset(command);

            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return ds;
        }

        /// <summary>
        /// Lists every employee as a ready-to-fill entity. The constant 0, N'' and NULL columns
        /// fill each slot the converter expects, so these rows pass through the same conversion
        /// path. NULL IDs leave default Guids and the quantity stays 0. The list is returned typed
        /// as object, so callers must cast it back to List&lt;ProductionToOperatorEntity&gt;.
        /// </summary>
        public static object SelectAllOperator(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            #region  Refactored Code
            
			command.CommandText = @"SELECT empCode, empName + ' ' + empFamily AS empName, 0 AS ProductionToOperatorID, NULL AS GProductionToOperatorID, 
    NULL AS GProductionID, GempID AS GEmployID, 0 AS ProductQuantity, N'' AS SaleRequestNo, N'' AS SaleReqCustName, N'' AS MasrafUnitCode, N'' AS VcpCode1, 
    N'' AS VcpName1, N'' AS VcpCode2, N'' AS VcpName2, N'' AS MasrafUnitName, NULL AS MasrafUnitId, NULL AS GSaleRequestID, NULL AS CenterProjectId1, NULL AS CenterProjectId2
FROM  dbo.TblEmploy";
			IDataReader iDataReader = command.ExecuteReader();
			List<ProductionToOperatorEntity> ProductionToOperatorList = new List<ProductionToOperatorEntity>();
			while (iDataReader.Read()) ProductionToOperatorList.Add(ConvertDataRowToObject(iDataReader));
			
			iDataReader.Close();
			DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
			return ProductionToOperatorList;
            #endregion
        }

        public static DataSet SelectAllByDataSet(string ProductionIds, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            List<string> parameterNames = new List<string>();
            if (!string.IsNullOrEmpty(ProductionIds))
            {
                foreach (string productionId in ProductionIds.Split(','))
                {
                    Guid gProductionId;
                    if (Guid.TryParse(productionId.Trim().Trim('\'', '"').Trim(), out gProductionId))
                    {
                        // Suffixes come from parameterNames.Count, so they stay consecutive even
                        // when items are skipped. A repeated Guid gets its own parameter, but IN
                        // still returns each matching row only once.
                        string parameterName = "@GProductionId" + parameterNames.Count;
                        command.Parameters.AddWithValue(parameterName, gProductionId);
                        parameterNames.Add(parameterName);
                    }
                }
            }
            // Only the generated parameter names are concatenated into the SQL, never the input
            // text. With no valid IDs the clause becomes IN (NULL), which matches no row, so the
            // DataSet holds an empty table instead of the query failing on IN ().
            command.CommandText = @"SELECT Emp.empCode AS [کد اپراتور], Emp.empName + N' ' + Emp.empFamily AS [نام اپراتور], ptp.ProductQuantity AS [مقدار محصول], GProductionId
FROM   dbo.ProductionToOperator AS ptp INNER JOIN dbo.tblEmploy AS Emp ON ptp.GEmployID = Emp.GempID
WHERE ptp.GProductionID IN (" + (parameterNames.Count == 0 ? "NULL" : string.Join(", ", parameterNames)) + ")";
            DataSet ds = DorsanexConnectionManager.ExecuteDataset(command);

            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return ds;
        }
        
        #endregion
    }
}
