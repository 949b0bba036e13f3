/*
 * Moves ingredient lines between PinpProductIngModel objects and four stored procedures. Insert
 * turns the model's fields into parameters, sending empty Guids as NULL, and reads the new key
 * back as a scalar. SelectAllByPinpProductID and SelectAllByDataSet run the same select procedure
 * for one production entry: the first turns the rows into models through ConvertDataRowToObject,
 * and the second returns the raw DataSet. DeleteByPinpProductID removes the lines of one
 * production entry. Each method builds its command through ConfigureCommand and ends by passing
 * the command's connection and the caller's transaction to CloseConnection.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;
namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Static data access for the ingredient lines of a production entry; every call goes through a
    /// stored procedure and takes an optional connection, transaction and database name that are
    /// handed on to DorsanexConnectionManager.
    /// </summary>
    public sealed class PinpProductIngDAL
    {
        #region Constructor
        /// <summary>
        /// Private, so the type can't be instantiated; all of its members are static.
        /// </summary>
        private PinpProductIngDAL()
        {
        }
        #endregion
        #region Private Methods. . .
            /// <summary>
            /// Builds one model from the reader's current row, so the caller must have called Read
            /// and got true first. Every column named here must be in the procedure's result set,
            /// or the indexer throws. Guid and decimal columns are assigned only when they are not
            /// DBNull, so a NULL leaves the model's own initial value in place.
            /// </summary>
            private static PinpProductIngModel ConvertDataRowToObject(System.Data.IDataReader iDataReader)
            {
                PinpProductIngModel PinpProductIng = new PinpProductIngModel();
                            if (iDataReader["GPinpProductIngID"] != DBNull.Value) PinpProductIng.GPinpProductIngID = new Guid(iDataReader["GPinpProductIngID"].ToString());
            if (iDataReader["GPinpProductID"] != DBNull.Value) PinpProductIng.GPinpProductID = new Guid(iDataReader["GPinpProductID"].ToString());
            if (iDataReader["GPinpProductDetailID"] != DBNull.Value) PinpProductIng.GPinpProductDetailID = new Guid(iDataReader["GPinpProductDetailID"].ToString());
            if (iDataReader["GInvID"] != DBNull.Value) PinpProductIng.GInvID = new Guid(iDataReader["GInvID"].ToString());
            // String columns have no DBNull check: a NULL becomes an empty string through
            // DBNull.ToString, so callers see "" rather than null for a missing code or name.
            PinpProductIng.InvCode = (iDataReader["InvCode"].ToString());
            PinpProductIng.InvName = (iDataReader["InvName"].ToString());
            if (iDataReader["GKalaID"] != DBNull.Value) PinpProductIng.GKalaID = new Guid(iDataReader["GKalaID"].ToString());
            PinpProductIng.KalaNo = (iDataReader["KalaNo"].ToString());
            PinpProductIng.KalaName = (iDataReader["KalaName"].ToString());
            PinpProductIng.Vahed1 =  (iDataReader["Vahed1"].ToString());  
            PinpProductIng.FaniNo = (iDataReader["FaniNo"].ToString());

                            // Decimals go through ToString and decimal.Parse under the same
                            // current culture, so a value such as 12.5 reads back as 12.5. The
                            // NULL check comes first because an empty string would not parse.
                            if (iDataReader["IngAmount"] != DBNull.Value) PinpProductIng.IngAmount = decimal.Parse(iDataReader["IngAmount"].ToString());
            if (iDataReader["UnitPrice"] != DBNull.Value) PinpProductIng.UnitPrice = decimal.Parse(iDataReader["UnitPrice"].ToString());
            if (iDataReader["GSecUnitId"] != DBNull.Value) PinpProductIng.GSecUnitId = new Guid(iDataReader["GSecUnitId"].ToString());
            PinpProductIng.SecUnitName = (iDataReader["SecUnitName"].ToString());
            if (iDataReader["SecUnitQuantity"] != DBNull.Value) PinpProductIng.SecUnitQuantity = decimal.Parse(iDataReader["SecUnitQuantity"].ToString());
            return PinpProductIng;
            }
        #endregion
        #region Public Methods. . .

            /// <summary>
            /// Inserts the PinpProductIngModel into the database.
            /// </summary>
            public static Guid Insert(PinpProductIngModel PinpProductIng , SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
            {
                // sqlcon, sqlTran and DatabaseName are handed on unchanged, and the same sqlTran
                // goes to CloseConnection at the end, so both calls see the same transaction
                // context.
                SqlCommand myCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
                                    myCommand.CommandText = "usp_PinpProductIngInsert";
                    myCommand.CommandType = System.Data.CommandType.StoredProcedure;
                    
                    // Guid.Empty stands for an unset reference and is sent as SQL NULL. For
                    // example, a line with no GPinpProductDetailID is stored with NULL in that
                    // column instead of the value of Guid.Empty.
                    if (PinpProductIng.GPinpProductID == default(System.Guid)) myCommand.Parameters.AddWithValue("@GPinpProductID", DBNull.Value); else myCommand.Parameters.AddWithValue("@GPinpProductID", PinpProductIng.GPinpProductID);
        if (PinpProductIng.GPinpProductDetailID == default(System.Guid)) myCommand.Parameters.AddWithValue("@GPinpProductDetailID", DBNull.Value); else myCommand.Parameters.AddWithValue("@GPinpProductDetailID", PinpProductIng.GPinpProductDetailID);
        if (PinpProductIng.GInvID == default(System.Guid)) myCommand.Parameters.AddWithValue("@GInvID", DBNull.Value); else myCommand.Parameters.AddWithValue("@GInvID", PinpProductIng.GInvID);
        if (PinpProductIng.GKalaID == default(System.Guid)) myCommand.Parameters.AddWithValue("@GKalaID", DBNull.Value); else myCommand.Parameters.AddWithValue("@GKalaID", PinpProductIng.GKalaID);
        
                // The amounts and the price are sent as they are, with no NULL mapping, so 0 is
                // stored as 0. No @GPinpProductIngID is sent; the key is read back from the
                // procedure's result below.
                myCommand.Parameters.AddWithValue("@IngAmount" , PinpProductIng.IngAmount );
        myCommand.Parameters.AddWithValue("@UnitPrice" , PinpProductIng.UnitPrice );
        if (PinpProductIng.GSecUnitId == default(System.Guid)) myCommand.Parameters.AddWithValue("@GSecUnitId", DBNull.Value); else myCommand.Parameters.AddWithValue("@GSecUnitId", PinpProductIng.GSecUnitId);
        myCommand.Parameters.AddWithValue("@SecUnitQuantity" , PinpProductIng.SecUnitQuantity );
        
                
                // The procedure is expected to return the new key as its first column; a null or
                // non-Guid result makes the Guid constructor throw, and the close call below
                // still runs.
                Guid newID;
                try
                {
                    newID  = new Guid(Convert.ToString(myCommand.ExecuteScalar()));
                }
                finally
                {
                    //Clean up
                    DorsanexConnectionManager.CloseConnection(myCommand.Connection, sqlTran);
                }
                return newID;
            }

            /// <summary>
            /// Returns the PinpProductIngModel records of a PinpProduct.
            /// </summary>
            public static List<PinpProductIngModel> SelectAllByPinpProductID(Guid GPinpProductID , SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
            {
                // Unlike Insert, the id is sent as given, so Guid.Empty is passed as a value, not
                // as NULL.
                SqlCommand myCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);                
                myCommand.CommandText = "usp_PinpProductIngSelectAllByPinpProductID";
                myCommand.CommandType = System.Data.CommandType.StoredProcedure;
                myCommand.Parameters.AddWithValue("@GPinpProductID" , GPinpProductID );
        
                // The reader is closed before the connection cleanup; if a row fails to convert,
                // both steps still run.
                System.Data.IDataReader iDataReader = myCommand.ExecuteReader();            
                
                // With no matching rows the loop never runs, and an empty list, not null, is
                // returned.
                List<PinpProductIngModel> PinpProductIngCollection = new List<PinpProductIngModel>();
                try
                {
                    while (iDataReader.Read())
                        PinpProductIngCollection.Add(ConvertDataRowToObject(iDataReader));
                }
                finally
                {
                    iDataReader.Close();
                    //Clean up
                    DorsanexConnectionManager.CloseConnection(myCommand.Connection, sqlTran);
                }
                return PinpProductIngCollection;
            }
            /// <summary>
            /// Removes the ingredient lines of one production entry through a stored procedure. The
            /// affected-row count from ExecuteNonQuery is discarded, so the caller cannot tell
            /// whether any lines existed.
            /// </summary>
            public static void DeleteByPinpProductID(Guid GPinpProductID , SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
            {
                SqlCommand myCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);                
                myCommand.CommandText = "usp_PinpProductIngDeleteByPinpProductID";
                myCommand.CommandType = System.Data.CommandType.StoredProcedure;
                myCommand.Parameters.AddWithValue("@GPinpProductID" , GPinpProductID );
        
                myCommand.ExecuteNonQuery();
                //Clean up
                DorsanexConnectionManager.CloseConnection(myCommand.Connection, sqlTran);
            }


            /// <summary>
            /// Runs the same procedure as SelectAllByPinpProductID but returns the result sets as a
            /// DataSet through ExecuteDataset, with no conversion. The columns keep the names and
            /// types the procedure returns.
            /// </summary>
            public static System.Data.DataSet SelectAllByDataSet(Guid GPinpProductID , SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
            {
                SqlCommand myCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);   
                myCommand.CommandText = "usp_PinpProductIngSelectAllByPinpProductID";
                myCommand.CommandType = System.Data.CommandType.StoredProcedure;
        myCommand.Parameters.AddWithValue("@GPinpProductID" , GPinpProductID );
        
                System.Data.DataSet ds = DorsanexConnectionManager.ExecuteDataset(myCommand);

                //Clean up
                DorsanexConnectionManager.CloseConnection(myCommand.Connection, sqlTran);
                return ds;
             }

        #endregion

    }
}
