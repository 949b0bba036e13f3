/*
 * Maps ProductionQCDetail rows, which hang off a QC header through ProductionQCID, to and from
 * ProductionQCDetailModel objects. Every method builds and closes its command through
 * DorsanexConnectionManager, using the caller's optional connection, transaction and database
 * name. Detail rows are found either by their ProductionQCID or, through inline joins, by their
 * header's GProductionID. Two further lookups return a raw scalar keyed by QC index or by test
 * method. The list readers share ConvertDataRowToObject, while the DataSet methods return their
 * result sets without mapping.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
	/// <summary>
	/// This object represents the properties and methods of a ProductionQCDetail.
	/// </summary>
	public sealed class ProductionQCDetailDAL
	{
		/// <summary>
		/// The private constructor keeps the class from being instantiated, since every member is
		/// static.
		/// </summary>
		private ProductionQCDetailDAL()
		{
		}

		/// <summary>
		/// Builds one detail model from the current reader row. Guid columns are set only when they
		/// are not DBNull, leaving Guid.Empty otherwise, and text columns use ToString, so a NULL
		/// becomes an empty string. The reader must expose all eleven columns read here, including
		/// the joined QCIndex and TestMethod code and name columns, or the name indexer throws.
		/// </summary>
		private static ProductionQCDetailModel ConvertDataRowToObject(IDataReader iDataReader)
		{
			ProductionQCDetailModel objProductionQCDetailModel = new ProductionQCDetailModel();

			if (iDataReader["ProductionQCDetailID"] != DBNull.Value) objProductionQCDetailModel.ProductionQCDetailID = new Guid(iDataReader["ProductionQCDetailID"].ToString());
			if (iDataReader["ProductionQCID"] != DBNull.Value) objProductionQCDetailModel.ProductionQCID = new Guid(iDataReader["ProductionQCID"].ToString());
			if (iDataReader["QCIndexID"] != DBNull.Value) objProductionQCDetailModel.QCIndexID = new Guid(iDataReader["QCIndexID"].ToString());
			objProductionQCDetailModel.QCIndexCode = iDataReader["QCIndexCode"].ToString();
			objProductionQCDetailModel.QCIndexName = iDataReader["QCIndexName"].ToString();
			if (iDataReader["TestMethodID"] != DBNull.Value) objProductionQCDetailModel.TestMethodID = new Guid(iDataReader["TestMethodID"].ToString());
			objProductionQCDetailModel.TestMethodCode = iDataReader["TestMethodCode"].ToString();
			objProductionQCDetailModel.TestMethodName = iDataReader["TestMethodName"].ToString();
			objProductionQCDetailModel.StandardRange = iDataReader["StandardRange"].ToString();
			objProductionQCDetailModel.TestResources = iDataReader["TestResources"].ToString();
			objProductionQCDetailModel.QualityControlDesc = iDataReader["QualityControlDesc"].ToString();
			return objProductionQCDetailModel;
		}

		/// <summary>
		/// Inserts one detail row and returns the Guid that the procedure yields in the first
		/// column of its first row. An unset ProductionQCID, QCIndexID or TestMethodID is sent as
		/// NULL, and null text fields go out as empty strings.
		/// </summary>
		public static Guid Insert(ProductionQCDetailModel ProductionQCDetail, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
			SqlCommand objSqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

			objSqlCommand.CommandText = "usp_ProductionQCDetailInsert";
			objSqlCommand.CommandType = CommandType.StoredProcedure;

			if (ProductionQCDetail.ProductionQCID == default(Guid)) objSqlCommand.Parameters.AddWithValue("@ProductionQCID", DBNull.Value); else objSqlCommand.Parameters.AddWithValue("@ProductionQCID", ProductionQCDetail.ProductionQCID);
			if (ProductionQCDetail.QCIndexID == default(Guid)) objSqlCommand.Parameters.AddWithValue("@QCIndexID", DBNull.Value); else objSqlCommand.Parameters.AddWithValue("@QCIndexID", ProductionQCDetail.QCIndexID);
			if (ProductionQCDetail.TestMethodID == default(Guid)) objSqlCommand.Parameters.AddWithValue("@TestMethodID", DBNull.Value); else objSqlCommand.Parameters.AddWithValue("@TestMethodID", ProductionQCDetail.TestMethodID);
			if (ProductionQCDetail.StandardRange == null) objSqlCommand.Parameters.AddWithValue("@StandardRange", ""); else objSqlCommand.Parameters.AddWithValue("@StandardRange", ProductionQCDetail.StandardRange);
			if (ProductionQCDetail.TestResources == null) objSqlCommand.Parameters.AddWithValue("@TestResources", ""); else objSqlCommand.Parameters.AddWithValue("@TestResources", ProductionQCDetail.TestResources);
			if (ProductionQCDetail.QualityControlDesc == null) objSqlCommand.Parameters.AddWithValue("@QualityControlDesc", ""); else objSqlCommand.Parameters.AddWithValue("@QualityControlDesc", ProductionQCDetail.QualityControlDesc);

			Guid id;
			// If the procedure returns no row or a NULL, Convert.ToString gives an empty string
			// and the Guid constructor throws a FormatException. The finally block still closes
			// the connection before that exception leaves the method.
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
		/// Lists the details of one QC header in whatever order the procedure returns them. No
		/// match gives an empty list.
		/// </summary>
		public static List<ProductionQCDetailModel> SelectByProductionQCID(Guid productionQCID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
			SqlCommand objSqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

			objSqlCommand.CommandText = "usp_ProductionQCDetailSelectByProductionQCID";
			objSqlCommand.CommandType = CommandType.StoredProcedure;
			objSqlCommand.Parameters.AddWithValue("@ProductionQCID", productionQCID);

			List<ProductionQCDetailModel> liProductionQCDetailModel = new List<ProductionQCDetailModel>();
			IDataReader iDataReader = objSqlCommand.ExecuteReader();
			while (iDataReader.Read()) liProductionQCDetailModel.Add(ConvertDataRowToObject(iDataReader));

			iDataReader.Close();
			DorsanexConnectionManager.CloseConnection(objSqlCommand.Connection, sqlTran);
			return liProductionQCDetailModel;
		}

		/// <summary>
		/// Returns the first column of the first row from usp_ProductionQCDetailSelectByQCIndexID
		/// without any conversion. The value is null when there is no row and DBNull.Value when
		/// that column is NULL, so callers have to test for both.
		/// </summary>
		public static object SelectByQCIndexIDTop(Guid qCIndexID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
			SqlCommand objSqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

			objSqlCommand.CommandText = "usp_ProductionQCDetailSelectByQCIndexID";
			objSqlCommand.CommandType = CommandType.StoredProcedure;
			objSqlCommand.Parameters.AddWithValue("@QCIndexID", qCIndexID);

			object value = objSqlCommand.ExecuteScalar();            
			DorsanexConnectionManager.CloseConnection(objSqlCommand.Connection, sqlTran);
			return value;
		}

		/// <summary>
		/// Works like SelectByQCIndexIDTop, but is keyed by test method and reads
		/// usp_ProductionQCDetailSelectByTestMethodID.
		/// </summary>
		public static object SelectByTestMethodIDTop(Guid testMethodID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
			SqlCommand objSqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

			objSqlCommand.CommandText = "usp_ProductionQCDetailSelectByTestMethodID";
			objSqlCommand.CommandType = CommandType.StoredProcedure;
			objSqlCommand.Parameters.AddWithValue("@TestMethodID", testMethodID);

			object value = objSqlCommand.ExecuteScalar();         
			DorsanexConnectionManager.CloseConnection(objSqlCommand.Connection, sqlTran);
			return value;
		}

		/// <summary>
		/// Runs the same procedure as SelectByProductionQCID but returns the result as a DataSet
		/// instead of mapped models.
		/// </summary>
		public static DataSet SelectAllByDataSet(Guid productionQCID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
			SqlCommand objSqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

			objSqlCommand.CommandText = "usp_ProductionQCDetailSelectByProductionQCID";
			objSqlCommand.CommandType = CommandType.StoredProcedure;
			objSqlCommand.Parameters.AddWithValue("@ProductionQCID", productionQCID);

			DataSet dsProductionQCDetail = DorsanexConnectionManager.ExecuteDataset(objSqlCommand);            
			DorsanexConnectionManager.CloseConnection(objSqlCommand.Connection, sqlTran);
			return dsProductionQCDetail;
		}

		/// <summary>
		/// Removes every detail row of one header in a single procedure call.
		/// </summary>
		public static void DeleteByProductionQCID(Guid productionQCID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
			SqlCommand objSqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
			objSqlCommand.CommandText = "usp_ProductionQCDetailDeleteByProductionQCID";
			objSqlCommand.CommandType = CommandType.StoredProcedure;
			objSqlCommand.Parameters.AddWithValue("@ProductionQCID", productionQCID);
			objSqlCommand.ExecuteNonQuery();
			DorsanexConnectionManager.CloseConnection(objSqlCommand.Connection, sqlTran);
		}

		/// <summary>
		/// Collects the details of every QC header that belongs to one production order. The INNER
		/// JOIN to ProductionQC serves only to filter by GProductionID. The LEFT OUTER JOINs keep
		/// detail rows whose QC index or test method is missing, and those rows come back with
		/// empty code and name strings. The select list names exactly the columns that
		/// ConvertDataRowToObject reads.
		/// </summary>
		public static List<ProductionQCDetailModel> SelectByProductionID(Guid GProductionId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
			SqlCommand objSqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

			objSqlCommand.CommandText = @"SELECT dbo.ProductionQCDetail.ProductionQCDetailID, dbo.ProductionQCDetail.ProductionQCID, dbo.ProductionQCDetail.QCIndexID, dbo.ProductionQCDetail.TestMethodID, 
        dbo.ProductionQCDetail.StandardRange, dbo.ProductionQCDetail.TestResources, dbo.ProductionQCDetail.QualityControlDesc, dbo.QCIndex.QCIndexCode, 
        dbo.QCIndex.QCIndexName, dbo.TestMethod.TestMethodCode, dbo.TestMethod.TestMethodName
FROM   dbo.ProductionQCDetail INNER JOIN
        dbo.ProductionQC ON dbo.ProductionQCDetail.ProductionQCID = dbo.ProductionQC.ProductionQCID LEFT OUTER JOIN
        dbo.TestMethod ON dbo.ProductionQCDetail.TestMethodID = dbo.TestMethod.TestMethodID LEFT OUTER JOIN
        dbo.QCIndex ON dbo.ProductionQCDetail.QCIndexID = dbo.QCIndex.QCIndexID
WHERE  (dbo.ProductionQC.GProductionID = @GProductionId)";
			objSqlCommand.Parameters.AddWithValue("@GProductionId", GProductionId);
			
			List<ProductionQCDetailModel> liProductionQCDetailModel = new List<ProductionQCDetailModel>();
			IDataReader iDataReader = objSqlCommand.ExecuteReader();
			while (iDataReader.Read()) liProductionQCDetailModel.Add(ConvertDataRowToObject(iDataReader));

			iDataReader.Close();
			DorsanexConnectionManager.CloseConnection(objSqlCommand.Connection, sqlTran);
			return liProductionQCDetailModel;
		}

        /// <summary>
        /// Returns a flat DataSet for one production order, with columns aliased by Persian
        /// captions. Each row repeats the header's QC date, loss amount, loss price and accepted
        /// amount next to one detail's index name, test method, range, results and description. The
        /// INNER JOINs drop headers that have no details, and unlike SelectByProductionID they also
        /// drop any detail whose QC index or test method is missing.
        /// </summary>
        public static DataSet SelectByDataSet(Guid GProductionId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand objSqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            objSqlCommand.CommandText = @"SELECT  dbo.ProductionQC.ProductionQCDate AS [تاریخ کنترل کیفی], dbo.ProductionQC.LossAmount AS [مقدار ضایعات], dbo.ProductionQC.LossPrice AS [مبلغ ضایعات], 
        dbo.ProductionQC.QCOKAmount AS [مقدار قابل قبول], dbo.QCIndex.QCIndexName AS [شاخص QC], dbo.TestMethod.TestMethodName AS [روش آزمون], 
        dbo.ProductionQCDetail.StandardRange AS [محدوده استاندارد], dbo.ProductionQCDetail.TestResources AS [نتایج آزمون], dbo.ProductionQCDetail.QualityControlDesc AS شرح
FROM  dbo.ProductionQC INNER JOIN
        dbo.ProductionQCDetail ON dbo.ProductionQC.ProductionQCID = dbo.ProductionQCDetail.ProductionQCID INNER JOIN
        dbo.QCIndex ON dbo.ProductionQCDetail.QCIndexID = dbo.QCIndex.QCIndexID INNER JOIN
        dbo.TestMethod ON dbo.ProductionQCDetail.TestMethodID = dbo.TestMethod.TestMethodID
WHERE (dbo.ProductionQC.GProductionID = @GProductionID)";
            objSqlCommand.Parameters.AddWithValue("@GProductionId", GProductionId);

            // The DataSet is filled before the connection is handed to CloseConnection, so the
            // returned data does not depend on the connection staying open.
            DataSet dsProductionQCDetailModel = DorsanexConnectionManager.ExecuteDataset(objSqlCommand);
            DorsanexConnectionManager.CloseConnection(objSqlCommand.Connection, sqlTran);
            return dsProductionQCDetailModel;
        }
	}
}
