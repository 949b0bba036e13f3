/*
 * Stores, reads and deletes the transport rows of an order group in OrderGroupTransfers, keyed by
 * the group's GOrderGroupID, using inline SQL only. Insert writes fifteen columns from its
 * parameters. SelectByOrderGroupID maps the first matching row through ConvertDataRowToObject, and
 * DeleteByOrderGroup removes all of a group's rows. Each method builds its command through
 * DorsanexConnectionManager.ConfigureCommand and closes the command's connection with the given
 * transaction in a finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Data access for the transport details of an order group.
    /// </summary>
	public sealed class OrderGroupTransfersDAL
	{
        /// <summary>
        /// Reads columns by name from the SELECT * result, so the table must keep these column
        /// names. Text columns turn NULL into an empty string. A NULL in either ID column, in
        /// GOrderGroupID or in a decimal column gives empty text, which int.Parse, new Guid or
        /// decimal.Parse rejects with a FormatException.
        /// </summary>
        private static OrderGroupTransfersModel ConvertDataRowToObject(IDataReader iDataReader)
       {
           OrderGroupTransfersModel orderGroupTransfersModel = new OrderGroupTransfersModel();

           orderGroupTransfersModel.OrderGroupTransfersID = int.Parse(iDataReader["OrderGroupTransfersID"].ToString());
           orderGroupTransfersModel.GOrderGroupTransfersID = new Guid(iDataReader["GOrderGroupTransfersID"].ToString());
           orderGroupTransfersModel.CarName = iDataReader["CarName"].ToString();
           orderGroupTransfersModel.CarPelak = iDataReader["CarPelak"].ToString();
           orderGroupTransfersModel.GovahiNameNo = iDataReader["GovahiNameNo"].ToString();
           orderGroupTransfersModel.DriverName = iDataReader["DriverName"].ToString();
           orderGroupTransfersModel.CompanyCode = iDataReader["CompanyCode"].ToString();
           orderGroupTransfersModel.CompanyName = iDataReader["CompanyName"].ToString();
           orderGroupTransfersModel.BarnameNo = iDataReader["BarnameNo"].ToString();
           orderGroupTransfersModel.BarnameDate = iDataReader["BarnameDate"].ToString();
            // The decimal is first turned into text by ToString and then parsed back, both under
            // the current culture.
            orderGroupTransfersModel.Price = decimal.Parse(iDataReader["Price"].ToString());
           orderGroupTransfersModel.BeforBargeNo = iDataReader["BeforBargeNo"].ToString();
           orderGroupTransfersModel.AfterbargeNo = iDataReader["AfterbargeNo"].ToString();
            orderGroupTransfersModel.FreeScale = decimal.Parse(iDataReader["FreeScale"].ToString());
            orderGroupTransfersModel.PoorScale = decimal.Parse(iDataReader["PoorScale"].ToString());
           orderGroupTransfersModel.UnitName = iDataReader["UnitName"].ToString();
           orderGroupTransfersModel.GOrderGroupID = new Guid(iDataReader["GOrderGroupID"].ToString());
      
           return orderGroupTransfersModel;
       }
        /// <summary>
        /// Insert
        /// </summary>
        public static Guid Insert(string carName, string carPelak, string govahiNameNo, string driverName, string companyCode, string companyName, string barnameNo, string barnameDate, decimal price, string beforBargeNo, string afterbargeNo, decimal freeScale, decimal poorScale, string unitName, Guid GOrderGroupID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // The column list and the VALUES list are matched by position. Adding a column means
            // adding it at the same place in both lists and adding its parameter below. The
            // integer and Guid keys of the row are not written here.
            sqlCmd.CommandText = @"INSERT INTO [OrderGroupTransfers] (
	[CarName],
	[CarPelak],
	[GovahiNameNo],
	[DriverName],
	[CompanyCode],
	[CompanyName],
	[BarnameNo],
	[BarnameDate],
	[Price],
	[BeforBargeNo],
	[AfterbargeNo],
	[FreeScale],
	[PoorScale],
	[UnitName],
	[GOrderGroupID]
) VALUES (
	@CarName,
	@CarPelak,
	@GovahiNameNo,
	@DriverName,
	@CompanyCode,
	@CompanyName,
	@BarnameNo,
	@BarnameDate,
	@Price,
	@BeforBargeNo,
	@AfterbargeNo,
	@FreeScale,
	@PoorScale,
	@UnitName,
	@GOrderGroupID
)";

            sqlCmd.Parameters.AddWithValue("@CarName", carName);
            sqlCmd.Parameters.AddWithValue("@CarPelak", carPelak);
            sqlCmd.Parameters.AddWithValue("@GovahiNameNo", govahiNameNo);
            sqlCmd.Parameters.AddWithValue("@DriverName", driverName);
            sqlCmd.Parameters.AddWithValue("@CompanyCode", companyCode);
            sqlCmd.Parameters.AddWithValue("@CompanyName", companyName);
            sqlCmd.Parameters.AddWithValue("@BarnameNo", barnameNo);
            sqlCmd.Parameters.AddWithValue("@BarnameDate", barnameDate);
            // Price, FreeScale and PoorScale are passed as decimals, so AddWithValue infers their
            // SQL type from the value rather than from the column.
            sqlCmd.Parameters.AddWithValue("@Price", price);
            sqlCmd.Parameters.AddWithValue("@BeforBargeNo", beforBargeNo);
            sqlCmd.Parameters.AddWithValue("@AfterbargeNo", afterbargeNo);
            sqlCmd.Parameters.AddWithValue("@FreeScale", freeScale);
            sqlCmd.Parameters.AddWithValue("@PoorScale", poorScale);
            sqlCmd.Parameters.AddWithValue("@UnitName", unitName);
            sqlCmd.Parameters.AddWithValue("@GOrderGroupID", GOrderGroupID);

            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }

            // Returns Guid.Empty in every case, not a key of the new row.
            return Guid.Empty;
        }

        /// <summary>
        /// SelectByOrderGroupID
        /// </summary>
        public static OrderGroupTransfersModel SelectByOrderGroupID(Guid GOrderGroupID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "SELECT * FROM OrderGroupTransfers WHERE GOrderGroupID = @GOrderGroupID";


            sqlCmd.Parameters.AddWithValue("@GOrderGroupID", GOrderGroupID);

            IDataReader iDataReader = null;
            OrderGroupTransfersModel orderGroupTransfersModel = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();

                // Only the first row is mapped. With several rows for one group and no ORDER BY,
                // which row comes first is up to the server, and the rest are ignored. No match
                // returns null.
                if (iDataReader.Read())
                    orderGroupTransfersModel = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                // The reader is closed before the connection, also when mapping throws.
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return orderGroupTransfersModel;
        }
        /// <summary>
        /// DeleteByOrderGroup 
        /// </summary>
        public static void DeleteByOrderGroup(Guid GOrderGroup, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // Deletes all transport rows of the group. Note that the parameter is named
            // @GOrderGroup here, so the name added below must match it.
            sqlCmd.CommandText = "DELETE OrderGroupTransfers WHERE GOrderGroupID = @GOrderGroup";
           
            sqlCmd.Parameters.AddWithValue("@GOrderGroup", GOrderGroup);

            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }

        
    }
}
