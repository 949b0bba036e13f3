/*
 * Maps rows of the ProductionQC table to and from ProductionQCModel objects, using stored
 * procedures and two inline SQL statements. Each public method takes an optional connection,
 * transaction and database name. It builds its command through
 * DorsanexConnectionManager.ConfigureCommand, runs it, and passes the command's connection and the
 * same transaction to CloseConnection before returning. The readers share ConvertDataRowToObject,
 * so any query feeding it must return every column that method reads by name. On the write side,
 * an empty Guid is sent as database NULL and a null string is sent as an empty string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
	/// <summary>
	/// This object represents the properties and methods of a ProductionQC.
	/// </summary>
	public sealed class ProductionQCDAL
	{
		/// <summary>
		/// The private constructor keeps the class from being instantiated, since every member is
		/// static.
		/// </summary>
		private ProductionQCDAL()
		{
		}

		/// <summary>
		/// Copies the current reader row into a new model. Guid and decimal columns are parsed from
		/// their string form only when they are not DBNull, so a NULL leaves the property at
		/// Guid.Empty or 0. Text columns always go through ToString, so a NULL becomes an empty
		/// string. A column missing from the result set makes the name indexer throw, which ties
		/// this method to the column lists of every query that feeds it.
		/// </summary>
		private static ProductionQCModel ConvertDataRowToObject(IDataReader iDataReader)
		{
			ProductionQCModel objProductionQCModel = new ProductionQCModel();

			// For example, a NULL ProductionQCID leaves the property at Guid.Empty, and Update
			// would then send that back as a NULL parameter.
			if (iDataReader["ProductionQCID"] != DBNull.Value) objProductionQCModel.ProductionQCID = new Guid(iDataReader["ProductionQCID"].ToString());
			if (iDataReader["GProductionID"] != DBNull.Value) objProductionQCModel.GProductionID = new Guid(iDataReader["GProductionID"].ToString());
			objProductionQCModel.ProductFaniNo = iDataReader["ProductFaniNo"].ToString();
			objProductionQCModel.ProductionDate = iDataReader["ProductionDate"].ToString();
			objProductionQCModel.ProductionNo = iDataReader["ProductionNo"].ToString();
			objProductionQCModel.ProductName = iDataReader["ProductName"].ToString();
			objProductionQCModel.ProductNo = iDataReader["ProductNo"].ToString();
			objProductionQCModel.ProductVahed = iDataReader["ProductVahed"].ToString();
			if (iDataReader["GInvID"] != DBNull.Value) objProductionQCModel.GInvID = new Guid(iDataReader["GInvID"].ToString());
			objProductionQCModel.InvName = iDataReader["InvName"].ToString();
			objProductionQCModel.ProductionQCDate = iDataReader["ProductionQCDate"].ToString();
			if (iDataReader["GLossProductID"] != DBNull.Value) objProductionQCModel.GLossProductID = new Guid(iDataReader["GLossProductID"].ToString());
			objProductionQCModel.KalaNo = iDataReader["KalaNo"].ToString();
			objProductionQCModel.KalaName = iDataReader["KalaName"].ToString();
			objProductionQCModel.vahed1 = iDataReader["vahed1"].ToString();
			objProductionQCModel.FaniNo = iDataReader["FaniNo"].ToString();
			if (iDataReader["GStockInventoryBalancingID"] != DBNull.Value) objProductionQCModel.GStockInventoryBalancingID = new Guid(iDataReader["GStockInventoryBalancingID"].ToString());
			objProductionQCModel.StockInventoryBalancingNo = iDataReader["StockInventoryBalancingNo"].ToString();
			// Decimal values round-trip through ToString and decimal.Parse, both under the current
			// culture, so a stored 12.5 arrives as 12.5m.
			if (iDataReader["LossAmount"] != DBNull.Value) objProductionQCModel.LossAmount = decimal.Parse(iDataReader["LossAmount"].ToString());
			if (iDataReader["LossPrice"] != DBNull.Value) objProductionQCModel.LossPrice = decimal.Parse(iDataReader["LossPrice"].ToString());
			if (iDataReader["QCOKAmount"] != DBNull.Value) objProductionQCModel.QCOKAmount = decimal.Parse(iDataReader["QCOKAmount"].ToString());
			if (iDataReader["GCreatedBy"] != DBNull.Value) objProductionQCModel.GCreatedBy = new Guid(iDataReader["GCreatedBy"].ToString());
			objProductionQCModel.CreatedByName = iDataReader["CreatedByName"].ToString();
			objProductionQCModel.CreatedDate = iDataReader["CreatedDate"].ToString();
			if (iDataReader["GLastUpdatedID"] != DBNull.Value) objProductionQCModel.GLastUpdatedID = new Guid(iDataReader["GLastUpdatedID"].ToString());
			objProductionQCModel.LastUpdatedByName = iDataReader["LastUpdatedByName"].ToString();
			objProductionQCModel.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();
			return objProductionQCModel;
		}

		/// <summary>
		/// Inserts a QC header through usp_ProductionQCInsert and returns the Guid that the
		/// procedure yields as the first column of its first row. ProductionQCID itself is not
		/// sent, so the new key comes only from that result.
		/// </summary>
		public static Guid Insert(ProductionQCModel ProductionQC, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
			SqlCommand objSqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

			objSqlCommand.CommandText = "usp_ProductionQCInsert";
			objSqlCommand.CommandType = CommandType.StoredProcedure;

			// Guid.Empty stands for an unset value and is sent as NULL, while any other Guid goes
			// through unchanged. Every Guid parameter below follows the same rule.
			if (ProductionQC.GProductionID == default(Guid)) objSqlCommand.Parameters.AddWithValue("@GProductionID", DBNull.Value); else objSqlCommand.Parameters.AddWithValue("@GProductionID", ProductionQC.GProductionID);
			// A null date string is sent as an empty string rather than NULL, so the procedure
			// receives '' when the model has no date. The other date strings below are handled the
			// same way.
			if (ProductionQC.ProductionQCDate == null) objSqlCommand.Parameters.AddWithValue("@ProductionQCDate", ""); else objSqlCommand.Parameters.AddWithValue("@ProductionQCDate", ProductionQC.ProductionQCDate);
			if (ProductionQC.GLossProductID == default(Guid)) objSqlCommand.Parameters.AddWithValue("@GLossProductID", DBNull.Value); else objSqlCommand.Parameters.AddWithValue("@GLossProductID", ProductionQC.GLossProductID);
			if (ProductionQC.GStockInventoryBalancingID == default(Guid)) objSqlCommand.Parameters.AddWithValue("@GStockInventoryBalancingID", DBNull.Value); else objSqlCommand.Parameters.AddWithValue("@GStockInventoryBalancingID", ProductionQC.GStockInventoryBalancingID);
			// The three decimals are always sent as they are, so an unset amount or price goes out
			// as 0, not NULL.
			objSqlCommand.Parameters.AddWithValue("@LossAmount", ProductionQC.LossAmount);
			objSqlCommand.Parameters.AddWithValue("@LossPrice", ProductionQC.LossPrice);
			objSqlCommand.Parameters.AddWithValue("@QCOKAmount", ProductionQC.QCOKAmount);
			if (ProductionQC.GCreatedBy == default(Guid)) objSqlCommand.Parameters.AddWithValue("@GCreatedBy", DBNull.Value); else objSqlCommand.Parameters.AddWithValue("@GCreatedBy", ProductionQC.GCreatedBy);
			if (ProductionQC.CreatedDate == null) objSqlCommand.Parameters.AddWithValue("@CreatedDate", ""); else objSqlCommand.Parameters.AddWithValue("@CreatedDate", ProductionQC.CreatedDate);
			if (ProductionQC.GLastUpdatedID == default(Guid)) objSqlCommand.Parameters.AddWithValue("@GLastUpdatedID", DBNull.Value); else objSqlCommand.Parameters.AddWithValue("@GLastUpdatedID", ProductionQC.GLastUpdatedID);
			if (ProductionQC.LastUpdatedDate == null) objSqlCommand.Parameters.AddWithValue("@LastUpdatedDate", ""); else objSqlCommand.Parameters.AddWithValue("@LastUpdatedDate", ProductionQC.LastUpdatedDate);

			// If the procedure returns no row or NULL, Convert.ToString yields an empty string and
			// the Guid constructor throws. CloseConnection still runs, as on the normal path.
			Guid id;
			try
			{
				id = new Guid(Convert.ToString(objSqlCommand.ExecuteScalar()));
			}
			finally
			{
				DorsanexConnectionManager.CloseConnection(objSqlCommand.Connection, sqlTran);
			}
			return id;
		}

		/// <summary>
		/// Reads one QC header by its key. Returns null when the procedure yields no row.
		/// </summary>
		public static ProductionQCModel Select(Guid productionQCID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
			SqlCommand objSqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

			objSqlCommand.CommandText = "usp_ProductionQCSelect";
			objSqlCommand.CommandType = CommandType.StoredProcedure;
			objSqlCommand.Parameters.AddWithValue("@ProductionQCID", productionQCID);

			IDataReader iDataReader = objSqlCommand.ExecuteReader();
			ProductionQCModel objProductionQCModel = null;
			// Read is called once, so any rows after the first are ignored.
			if (iDataReader.Read()) objProductionQCModel = ConvertDataRowToObject(iDataReader);

			// The reader is closed before the connection is handed back, because a connection
			// cannot run another command while a reader is still open on it.
			iDataReader.Close();
			DorsanexConnectionManager.CloseConnection(objSqlCommand.Connection, sqlTran);
			return objProductionQCModel;
		}

		/// <summary>
		/// Returns all QC headers for one financial year as a list, converting them row by row. An
		/// empty result gives an empty list, never null.
		/// </summary>
		public static List<ProductionQCModel> SelectAll(int FinancialYear, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
			SqlCommand objSqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

			objSqlCommand.CommandText = "usp_ProductionQCSelectAll";
			objSqlCommand.CommandType = CommandType.StoredProcedure;
			// The year is passed through unchanged, and the filtering happens inside the
			// procedure.
			objSqlCommand.Parameters.AddWithValue("@FinancialYear", FinancialYear);

			IDataReader iDataReader = objSqlCommand.ExecuteReader();
			List<ProductionQCModel> liProductionQCModel = new List<ProductionQCModel>();
			while (iDataReader.Read()) liProductionQCModel.Add(ConvertDataRowToObject(iDataReader));

			iDataReader.Close();
			DorsanexConnectionManager.CloseConnection(objSqlCommand.Connection, sqlTran);
			return liProductionQCModel;
		}

		/// <summary>
		/// Runs the same procedure as SelectAll but returns the raw result as a DataSet from
		/// ExecuteDataset, without mapping rows to models.
		/// </summary>
		public static DataSet SelectAllByDataSet(int FinancialYear, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
			SqlCommand objSqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

			objSqlCommand.CommandText = "usp_ProductionQCSelectAll";
			objSqlCommand.CommandType = CommandType.StoredProcedure;
			objSqlCommand.Parameters.AddWithValue("@FinancialYear", FinancialYear);

			DataSet dsProductionQC = DorsanexConnectionManager.ExecuteDataset(objSqlCommand);         
			DorsanexConnectionManager.CloseConnection(objSqlCommand.Connection, sqlTran);
			return dsProductionQC;
		}

		/// <summary>
		/// Rewrites a QC header through usp_ProductionQCUpdate, sending the same fields as Insert
		/// plus ProductionQCID. The key should come from Select or from Insert, because Guid.Empty
		/// is sent as NULL.
		/// </summary>
		public static void Update(ProductionQCModel ProductionQC, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
			SqlCommand objSqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

			objSqlCommand.CommandText = "usp_ProductionQCUpdate";
			objSqlCommand.CommandType = CommandType.StoredProcedure;

			if (ProductionQC.ProductionQCID == default(Guid)) objSqlCommand.Parameters.AddWithValue("@ProductionQCID", DBNull.Value); else objSqlCommand.Parameters.AddWithValue("@ProductionQCID", ProductionQC.ProductionQCID);
			if (ProductionQC.GProductionID == default(Guid)) objSqlCommand.Parameters.AddWithValue("@GProductionID", DBNull.Value); else objSqlCommand.Parameters.AddWithValue("@GProductionID", ProductionQC.GProductionID);
			if (ProductionQC.ProductionQCDate == null) objSqlCommand.Parameters.AddWithValue("@ProductionQCDate", ""); else objSqlCommand.Parameters.AddWithValue("@ProductionQCDate", ProductionQC.ProductionQCDate);
			if (ProductionQC.GLossProductID == default(Guid)) objSqlCommand.Parameters.AddWithValue("@GLossProductID", DBNull.Value); else objSqlCommand.Parameters.AddWithValue("@GLossProductID", ProductionQC.GLossProductID);
			if (ProductionQC.GStockInventoryBalancingID == default(Guid)) objSqlCommand.Parameters.AddWithValue("@GStockInventoryBalancingID", DBNull.Value); else objSqlCommand.Parameters.AddWithValue("@GStockInventoryBalancingID", ProductionQC.GStockInventoryBalancingID);
			objSqlCommand.Parameters.AddWithValue("@LossAmount", ProductionQC.LossAmount);
			objSqlCommand.Parameters.AddWithValue("@LossPrice", ProductionQC.LossPrice);
			objSqlCommand.Parameters.AddWithValue("@QCOKAmount", ProductionQC.QCOKAmount);
			if (ProductionQC.GCreatedBy == default(Guid)) objSqlCommand.Parameters.AddWithValue("@GCreatedBy", DBNull.Value); else objSqlCommand.Parameters.AddWithValue("@GCreatedBy", ProductionQC.GCreatedBy);
			if (ProductionQC.CreatedDate == null) objSqlCommand.Parameters.AddWithValue("@CreatedDate", ""); else objSqlCommand.Parameters.AddWithValue("@CreatedDate", ProductionQC.CreatedDate);
			if (ProductionQC.GLastUpdatedID == default(Guid)) objSqlCommand.Parameters.AddWithValue("@GLastUpdatedID", DBNull.Value); else objSqlCommand.Parameters.AddWithValue("@GLastUpdatedID", ProductionQC.GLastUpdatedID);
			if (ProductionQC.LastUpdatedDate == null) objSqlCommand.Parameters.AddWithValue("@LastUpdatedDate", ""); else objSqlCommand.Parameters.AddWithValue("@LastUpdatedDate", ProductionQC.LastUpdatedDate);

			// The affected row count is not checked, so an update that matches no row finishes
			// without an error here.
			objSqlCommand.ExecuteNonQuery();
			DorsanexConnectionManager.CloseConnection(objSqlCommand.Connection, sqlTran);
		}

		/// <summary>
		/// Deletes one header by key. The key is sent exactly as given, including Guid.Empty, with
		/// no mapping to NULL.
		/// </summary>
		public static void Delete(Guid productionQCID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
			SqlCommand objSqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);          
			
			objSqlCommand.CommandText = "usp_ProductionQCDelete";
			objSqlCommand.CommandType = CommandType.StoredProcedure;
			objSqlCommand.Parameters.AddWithValue("@ProductionQCID", productionQCID);
			objSqlCommand.ExecuteNonQuery();
			DorsanexConnectionManager.CloseConnection(objSqlCommand.Connection, sqlTran);
		}

		/// <summary>
		/// Sets only GStockInventoryBalancingID on one header, using a parameterized text command,
		/// and leaves every other column untouched. CommandType stays at its default, Text. Unlike
		/// the balancing id, ProductionQCID is sent as is, so Guid.Empty is matched literally
		/// rather than turned into NULL.
		/// </summary>
		public static void UpdateInventory(ProductionQCModel ProductionQC, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
			SqlCommand objSqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
			
			objSqlCommand.CommandText = "UPDATE ProductionQC SET GStockInventoryBalancingID = @GStockInventoryBalancingID WHERE ProductionQCID = @ProductionQCID";
			objSqlCommand.Parameters.AddWithValue("@ProductionQCID", ProductionQC.ProductionQCID);
			// Passing Guid.Empty clears the balancing link by writing NULL.
			if (ProductionQC.GStockInventoryBalancingID == default(Guid)) objSqlCommand.Parameters.AddWithValue("@GStockInventoryBalancingID", DBNull.Value); else objSqlCommand.Parameters.AddWithValue("@GStockInventoryBalancingID", ProductionQC.GStockInventoryBalancingID);

			objSqlCommand.ExecuteNonQuery();
			DorsanexConnectionManager.CloseConnection(objSqlCommand.Connection, sqlTran);
		}

		/// <summary>
		/// Loads the QC header for one production order with an inline join. The INNER JOINs to
		/// Production, tblKala and tblInv drop any QC row whose production, product or inventory is
		/// missing, and the method then returns null. The LEFT OUTER JOINs keep the row when the
		/// balancing record, loss product, users or other lookups are absent, and
		/// ConvertDataRowToObject turns those into empty strings and Guid.Empty. Only the first row
		/// is read and there is no ORDER BY, so if several QC rows share a production, which one is
		/// returned is not fixed.
		/// </summary>
		public static ProductionQCModel SelectByProduction(Guid GProductionId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
			SqlCommand objSqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

			// The produced product's columns are aliased as ProductNo, ProductName, ProductVahed
			// and ProductFaniNo. This keeps them apart from the loss product's KalaNo, KalaName,
			// vahed1 and FaniNo, which come from the tblKala_1 join, and ConvertDataRowToObject
			// reads both sets under these names.
			objSqlCommand.CommandText = @"SELECT dbo.ProductionQC.*, dbo.Production.GInvID,
        SIB.StockInventoryBalancingNo, tblKala_1.KalaNo, tblKala_1.KalaName, tblKala_1.vahed1, tblKala_1.FaniNo, dbo.Production.ProductionNo, 
        dbo.Production.ProductionDate, dbo.Production.Atf, dbo.Production.Amount, dbo.Production.FinancialYear, dbo.TUA_User.uName AS CreatedByName, 
        TUA_User_1.uName AS LastUpdatedByName, dbo.tblKala.KalaNo AS ProductNo, dbo.tblKala.KalaName AS ProductName, dbo.tblKala.vahed1 AS ProductVahed, 
        dbo.tblKala.FaniNo AS ProductFaniNo, dbo.tblInv.InvName, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, 
    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM  dbo.ProductionQC INNER JOIN
        dbo.Production ON dbo.ProductionQC.GProductionID = dbo.Production.GProductionId INNER JOIN
        dbo.tblKala ON dbo.Production.GProductId = dbo.tblKala.GKalaID INNER JOIN
        dbo.tblInv ON dbo.Production.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
        dbo.StockInventoryBalancing AS SIB ON dbo.ProductionQC.GStockInventoryBalancingID = SIB.GStockInventoryBalancingID LEFT OUTER JOIN
        dbo.tblKala AS tblKala_1 ON dbo.ProductionQC.GLossProductID = tblKala_1.GKalaID LEFT OUTER JOIN
        dbo.TUA_User ON dbo.TUA_User.GuCode = dbo.ProductionQC.GCreatedBy LEFT OUTER JOIN
        dbo.TUA_User AS TUA_User_1 ON dbo.ProductionQC.GLastUpdatedID = TUA_User_1.GuCode LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON ProductionQC.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON ProductionQC.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON ProductionQC.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON ProductionQC.MasrafUnitId = Mu.MasrafUnitId
WHERE ProductionQC.GProductionID = @GProductionID";
			// The parameter is sent as given, so Guid.Empty finds only rows stored with that exact
			// value.
			objSqlCommand.Parameters.AddWithValue("@GProductionID", GProductionId);

			IDataReader iDataReader = objSqlCommand.ExecuteReader();
			ProductionQCModel objProductionQCModel = null;
			if (iDataReader.Read()) objProductionQCModel = ConvertDataRowToObject(iDataReader);

			iDataReader.Close();
			DorsanexConnectionManager.CloseConnection(objSqlCommand.Connection, sqlTran);
			return objProductionQCModel;
		}
	}
}
