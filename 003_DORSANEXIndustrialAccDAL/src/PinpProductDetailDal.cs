using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Provides data access methods for managing PinpProductDetail records.
    /// </summary>
    /// <remarks>The PinpProductDetailDAL class serves as a data access layer for PinpProductDetail entities. It
    /// encapsulates database operations and abstracts low-level data access details from the application's business
    /// logic. This class contains static methods for retrieving, inserting and deleting PinpProductDetail
    /// records.</remarks>
    public sealed class PinpProductDetailDAL
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PinpProductDetailDAL"/> class.
        /// </summary>
        private PinpProductDetailDAL()
        {

        }

        /// <summary>
        /// Converts the current row of the specified data reader to a <see cref="PinpProductDetailModel"/> instance.
        /// </summary>
        /// <remarks>Only non-null values are assigned to the corresponding value-type properties. Ensure that the
        /// data reader is positioned on a valid row before calling this method.</remarks>
        /// <param name="iDataReader">The data reader from which to read values for the product detail. Must not be null and must be positioned on a
        /// valid row.</param>
        /// <returns>A <see cref="PinpProductDetailModel"/> object populated with the values from the current row of the data
        /// reader.</returns>
        private static PinpProductDetailModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            // Each nullable value-type column is read only when it is not DBNull, so a null column
            // leaves the model property at its default (zero, false or an empty Guid). Every
            // stored procedure whose rows reach this method must return all the columns named
            // below. A missing column makes the reader indexer throw rather than yield a default.
            PinpProductDetailModel PinpProductDetail = new PinpProductDetailModel();

            // Values are converted through their string form and then parsed. A column whose text
            // does not parse as the target type throws here, which stops the whole read.
            if (iDataReader["PinpProductDetailID"] != DBNull.Value)
                PinpProductDetail.PinpProductDetailID = int.Parse(iDataReader["PinpProductDetailID"].ToString());

            if (iDataReader["GPinpProductDetailID"] != DBNull.Value)
                PinpProductDetail.GPinpProductDetailID = new Guid(iDataReader["GPinpProductDetailID"].ToString());
           
            if (iDataReader["GPinpProductID"] != DBNull.Value)
                PinpProductDetail.GPinpProductID = new Guid(iDataReader["GPinpProductID"].ToString());

            if (iDataReader["GInvID"] != DBNull.Value)
                PinpProductDetail.GInvID = new Guid(iDataReader["GInvID"].ToString());
            // String columns are not null-checked. DBNull.ToString() returns an empty string, so a
            // null name arrives as "" and never as null.
            PinpProductDetail.InvName = iDataReader["InvName"].ToString();
            
            if (iDataReader["GKalaID"] != DBNull.Value)
                PinpProductDetail.GKalaID = new Guid(iDataReader["GKalaID"].ToString());
            PinpProductDetail.KalaNo = iDataReader["KalaNo"].ToString();
            PinpProductDetail.KalaName = iDataReader["KalaName"].ToString();
            PinpProductDetail.Vahed1 = iDataReader["Vahed1"].ToString();

            // bool.Parse accepts only the text "True" or "False", which is how a SQL bit column
            // renders through ToString().
            if (iDataReader["KalaSerialForce"] != DBNull.Value)
                PinpProductDetail.KalaSerialForce = bool.Parse(iDataReader["KalaSerialForce"].ToString());
            
            // The decimal columns share the same rule. A null column leaves the property at 0, so
            // the caller cannot tell a stored zero from a missing value.
            if (iDataReader["Amount"] != DBNull.Value)
                PinpProductDetail.Amount = decimal.Parse(iDataReader["Amount"].ToString());

            if (iDataReader["GKalaSecUnitID"] != DBNull.Value)
                PinpProductDetail.GKalaSecUnitID = new Guid(iDataReader["GKalaSecUnitID"].ToString());
            PinpProductDetail.SecUnitName = iDataReader["SecUnitName"].ToString();
           
            if (iDataReader["SecUnitQuantity"] != DBNull.Value)
                PinpProductDetail.SecUnitQuantity = decimal.Parse(iDataReader["SecUnitQuantity"].ToString());

            if (iDataReader["IngredientsPrice"] != DBNull.Value)
                PinpProductDetail.IngredientsPrice = decimal.Parse(iDataReader["IngredientsPrice"].ToString());

            if (iDataReader["PinpProductAmount"] != DBNull.Value)
                PinpProductDetail.PinpProductAmount = decimal.Parse(iDataReader["PinpProductAmount"].ToString());

            if (iDataReader["PaymentPrice"] != DBNull.Value)
                PinpProductDetail.PaymentPrice = decimal.Parse(iDataReader["PaymentPrice"].ToString());

            if (iDataReader["OverheadPrice"] != DBNull.Value) 
                PinpProductDetail.OverheadPrice = decimal.Parse(iDataReader["OverheadPrice"].ToString());

            return PinpProductDetail;
        }

        /// <summary>
        /// Inserts a new PinpProductDetail record into the database using the specified PinpProductDetailModel instance.
        /// </summary>
        /// <remarks>Empty Guid properties of the provided <paramref name="PinpProductDetail"/> object are passed
        /// to the stored procedure as database null values.</remarks>
        /// <param name="PinpProductDetail">The PinpProductDetailModel object containing the data to insert into the database.</param>
        /// <param name="sqlcon">An optional SqlConnection to use for the database operation.</param>
        /// <param name="sqlTran">An optional SqlTransaction to associate with the database operation.</param>
        /// <param name="DatabaseName">The name of the database to which the record will be added.</param>
        /// <returns>A Guid that uniquely identifies the newly inserted PinpProductDetail record.</returns>
        public static Guid Insert(PinpProductDetailModel PinpProductDetail, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The command comes from the shared helper with the given connection, transaction and
            // database name. Callers that pass a transaction can enlist this insert in the same
            // unit of work as the parent PinpProduct row.
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_PinpProductDetailInsert";
            sqlCmd.CommandType = CommandType.StoredProcedure;
           
            // An empty Guid means "not set" in the model and is sent as SQL NULL. A real all-zero
            // identifier therefore cannot be stored through this method.
            if (PinpProductDetail.GPinpProductID == new Guid())
                sqlCmd.Parameters.AddWithValue("@GPinpProductID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GPinpProductID", PinpProductDetail.GPinpProductID);

            if (PinpProductDetail.GInvID == new Guid())
                sqlCmd.Parameters.AddWithValue("@GInvID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GInvID", PinpProductDetail.GInvID);
            
            if (PinpProductDetail.GKalaID == new Guid())
                sqlCmd.Parameters.AddWithValue("@GKalaID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GKalaID", PinpProductDetail.GKalaID);
            
            // Amount and the price fields are value types with no unset state and are always sent
            // as they are, including 0.
            sqlCmd.Parameters.AddWithValue("@Amount", PinpProductDetail.Amount);

            if (PinpProductDetail.GKalaSecUnitID == new Guid())
                sqlCmd.Parameters.AddWithValue("@GKalaSecUnitID", DBNull.Value);
            else
                sqlCmd.Parameters.AddWithValue("@GKalaSecUnitID", PinpProductDetail.GKalaSecUnitID);
            
            sqlCmd.Parameters.AddWithValue("@SecUnitQuantity", PinpProductDetail.SecUnitQuantity);
            sqlCmd.Parameters.AddWithValue("@IngredientsPrice", PinpProductDetail.IngredientsPrice);
            sqlCmd.Parameters.AddWithValue("@PinpProductAmount", PinpProductDetail.PinpProductAmount);
            sqlCmd.Parameters.AddWithValue("@PaymentPrice", PinpProductDetail.PaymentPrice);
            sqlCmd.Parameters.AddWithValue("@OverheadPrice", PinpProductDetail.OverheadPrice);

            // The procedure must return the new row's Guid as its first column. If it returns
            // nothing, Convert.ToString yields an empty string and the Guid constructor throws
            // FormatException, and the connection is still closed.
            Guid Result;
            try
            {
                Result = new Guid(Convert.ToString(sqlCmd.ExecuteScalar()));
            }
            finally
            {
                // The connection is closed after the scalar has been read or has failed. The transaction is
                // passed along so the helper sees whether the command was part of one.
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return Result;
        }

        /// <summary>
        /// Retrieves a list of product details associated with the specified PinpProduct ID.
        /// </summary>
        /// <param name="gPinpProductID">The unique identifier of the PinpProduct for which to retrieve details.</param>
        /// <param name="sqlcon">An optional SqlConnection to use for the database operation.</param>
        /// <param name="sqlTran">An optional SqlTransaction to associate with the operation.</param>
        /// <param name="DatabaseName">The name of the database to query.</param>
        /// <returns>A list of PinpProductDetailModel objects representing the details of the specified PinpProduct. The list is
        /// empty if no records are found.</returns>
        public static List<PinpProductDetailModel> SelectByGPinpProductID(Guid gPinpProductID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_PinpProductDetailSelectByGPinpProductID";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            // The Guid is sent as is. An empty Guid is not mapped to NULL here, unlike in Insert,
            // so it matches only rows that actually hold that value.
            sqlCmd.Parameters.AddWithValue("@GPinpProductID", gPinpProductID);

            // The reader must be closed before the connection is handed back. A connection with an
            // open reader cannot run another command, which matters when a shared transaction
            // connection is reused.
            IDataReader idr = null;

            List<PinpProductDetailModel> Result = new List<PinpProductDetailModel>();
            try
            {
                idr = sqlCmd.ExecuteReader();
                // Each row becomes one model. No rows leaves the list empty, and the method never
                // returns null.
                while (idr.Read())
                    Result.Add(ConvertDataRowToObject(idr));
            }
            finally
            {
                if (idr != null)
                    idr.Close();

                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return Result;
        }

        /// <summary>
        /// Retrieves all detail records associated with the specified PinpProduct ID and returns them as a
        /// DataSet.
        /// </summary>
        /// <param name="GPinpProductID">The unique identifier of the PinpProduct for which to retrieve records.</param>
        /// <param name="sqlcon">The SqlConnection object to use for the database operation.</param>
        /// <param name="sqlTran">The SqlTransaction object to associate with the operation.</param>
        /// <param name="DatabaseName">The name of the database to query.</param>
        /// <returns>A DataSet containing the results of the query for the specified PinpProduct ID.</returns>
        public static DataSet SelectAllByDataSet(Guid GPinpProductID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_PinpProductDetailSelectAll";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GPinpProductID", GPinpProductID);
            // This uses a different procedure from SelectByGPinpProductID. The DataSet carries
            // whatever columns that procedure returns, without the DBNull handling of
            // ConvertDataRowToObject.
            DataSet Result = DorsanexConnectionManager.ExecuteDataset(sqlCmd);
            DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            return Result;
        }

        /// <summary>
        /// Deletes all PinpProductDetail records associated with the specified PinpProduct identifier.
        /// </summary>
        /// <param name="gPinpProductID">The unique identifier of the PinpProduct whose details will be deleted.</param>
        /// <param name="sqlcon">An optional SqlConnection to use for the database operation.</param>
        /// <param name="sqlTran">An optional SqlTransaction to associate with the database operation.</param>
        /// <param name="DatabaseName">The name of the database in which to perform the deletion.</param>
        public static void DeleteByGPinpProductID(Guid gPinpProductID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCmd.CommandText = "usp_PinpProductDetailDeleteByGPinpProductID";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@GPinpProductID", gPinpProductID);
            // Removes every detail of the given PinpProduct in one call. When zero rows match, it
            // completes without error.
            sqlCmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
        }
    }
}
