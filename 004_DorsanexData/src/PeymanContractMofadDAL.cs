/*
 * Maps rows of the PeymanContractMofad table to and from PeymanContractMofadModel objects. Besides
 * the creation and update fields, each row holds a contract ID, an optional operation ID, a
 * description and three decimal amounts. Insert runs one SQL batch that creates the new ID on the
 * server and returns it. Select, Update and Delete work by that ID, and SelectAll works by
 * contract. Each method gets its command from ConfigureCommand with the caller's optional
 * connection, transaction and database name, and hands the connection back to CloseConnection in a
 * finally block; rows become models only through ConvertDataRowToObject.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Dorsanex.Data;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    /// <summary>
    /// The class has no instance state. Calls are independent apart from the connection and
    /// transaction the caller passes, so several calls can share one transaction by passing the
    /// same pair.
    /// </summary>
    public sealed class PeymanContractMofadDAL
    {
        #region private Methods.
        /// <summary>
        /// Builds a model from the row the reader was already advanced to with Read. Guid and
        /// decimal columns are converted only when they are not DBNull, so a NULL leaves that
        /// property as the new model holds it. Text columns go through ToString, which turns a NULL
        /// into "".
        /// </summary>
        private static DORSANEX.Model.PeymanContractMofadModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            DORSANEX.Model.PeymanContractMofadModel peymanContractMofad = new DORSANEX.Model.PeymanContractMofadModel();

            if (iDataReader["GPeymanContractMofadID"] != DBNull.Value)
                peymanContractMofad.GPeymanContractMofadID = new Guid(iDataReader["GPeymanContractMofadID"].ToString());
            if (iDataReader["GPeymanContractID"] != DBNull.Value)
                peymanContractMofad.GPeymanContractID = new Guid(iDataReader["GPeymanContractID"].ToString());
            if (iDataReader["GPeymanContractOperID"] != DBNull.Value)
                peymanContractMofad.GPeymanContractOperID = new Guid(iDataReader["GPeymanContractOperID"].ToString());
            peymanContractMofad.MofadOperDesc = iDataReader["MofadOperDesc"].ToString();
            if (iDataReader["MofadAmount"] != DBNull.Value)
                peymanContractMofad.MofadAmount = decimal.Parse(iDataReader["MofadAmount"].ToString());
            if (iDataReader["MofadUnitPrice"] != DBNull.Value)
                peymanContractMofad.MofadUnitPrice = decimal.Parse(iDataReader["MofadUnitPrice"].ToString());
            // MofadTotalPrice is read as stored. It is not derived here from MofadAmount and
            // MofadUnitPrice.
            if (iDataReader["MofadTotalPrice"] != DBNull.Value)
                peymanContractMofad.MofadTotalPrice = decimal.Parse(iDataReader["MofadTotalPrice"].ToString());
            if (iDataReader["GCreatedBy"] != DBNull.Value)
                peymanContractMofad.GCreatedBy = new Guid(iDataReader["GCreatedBy"].ToString());
            peymanContractMofad.CreatedDate = iDataReader["CreatedDate"].ToString();
            if (iDataReader["GLastUpdatedBy"] != DBNull.Value)
                peymanContractMofad.GLastUpdatedBy = new Guid(iDataReader["GLastUpdatedBy"].ToString());
            peymanContractMofad.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();

            return peymanContractMofad;
        }

        #endregion

        #region public Methodss
        /// <summary>
        /// Adds one row and returns the ID the server generated for it. The batch declares a
        /// variable, fills it with newid(), inserts with it and then selects it as ID. The
        /// assignment SELECT and the INSERT produce no result set, so that last SELECT is the first
        /// result and ExecuteScalar picks it up.
        /// </summary>
        public static Guid Insert(DORSANEX.Model.PeymanContractMofadModel PeymanContractMofad, SqlConnection sqlcon = null, 
                                SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = @"Declare @GPeymanContractMofadID uniqueidentifier
								select @GPeymanContractMofadID = newid()
								INSERT INTO [dbo].[PeymanContractMofad]
								   ([GPeymanContractMofadID],[GPeymanContractID],[GPeymanContractOperID],[MofadOperDesc]
								   ,[MofadAmount],[MofadUnitPrice],[MofadTotalPrice],[GCreatedBy]
								   ,[CreatedDate],[GLastUpdatedBy],[LastUpdatedDate]) 
								Values (@GPeymanContractMofadID,@GPeymanContractID,@GPeymanContractOperID,@MofadOperDesc
								   ,@MofadAmount,@MofadUnitPrice,@MofadTotalPrice,@GCreatedBy
								   ,@CreatedDate,@GLastUpdatedBy,@LastUpdatedDate)
								select @GPeymanContractMofadID as ID ";

            if (PeymanContractMofad.GPeymanContractID == new Guid())
                cmd.Parameters.AddWithValue("@GPeymanContractID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GPeymanContractID", PeymanContractMofad.GPeymanContractID);
            if (PeymanContractMofad.GPeymanContractOperID == new Guid())
                cmd.Parameters.AddWithValue("@GPeymanContractOperID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GPeymanContractOperID", PeymanContractMofad.GPeymanContractOperID);
            if (PeymanContractMofad.MofadOperDesc == null)
                cmd.Parameters.AddWithValue("@MofadOperDesc", "");
            else cmd.Parameters.AddWithValue("@MofadOperDesc", PeymanContractMofad.MofadOperDesc);
            // The three decimals are passed as they are, with no mapping to NULL. The total is not
            // computed here: an amount of 3 and a unit price of 10 are stored with whatever total
            // the model carries, not necessarily 30.
            cmd.Parameters.AddWithValue("@MofadAmount", PeymanContractMofad.MofadAmount);
            cmd.Parameters.AddWithValue("@MofadUnitPrice", PeymanContractMofad.MofadUnitPrice);
            cmd.Parameters.AddWithValue("@MofadTotalPrice", PeymanContractMofad.MofadTotalPrice);
            // As with the other Guids, Guid.Empty means unset and is written as NULL. For example,
            // a model whose GCreatedBy is Guid.Empty stores NULL there.
            if (PeymanContractMofad.GCreatedBy == new Guid())
                cmd.Parameters.AddWithValue("@GCreatedBy", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GCreatedBy", PeymanContractMofad.GCreatedBy);
            // A null string is written as "". Reading the row back yields "" rather than null.
            if (PeymanContractMofad.CreatedDate == null)
                cmd.Parameters.AddWithValue("@CreatedDate", "");
            else cmd.Parameters.AddWithValue("@CreatedDate", PeymanContractMofad.CreatedDate);
            if (PeymanContractMofad.GLastUpdatedBy == new Guid())
                cmd.Parameters.AddWithValue("@GLastUpdatedBy", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GLastUpdatedBy", PeymanContractMofad.GLastUpdatedBy);
            if (PeymanContractMofad.LastUpdatedDate == null)
                cmd.Parameters.AddWithValue("@LastUpdatedDate", "");
            else cmd.Parameters.AddWithValue("@LastUpdatedDate", PeymanContractMofad.LastUpdatedDate);

            // Declared outside the try so the value can be returned after the finally block has
            // handed the connection back.
            Guid GPeymanContractMofadID;
            try
            {
                // The scalar result is converted to text and parsed as a Guid. If the statement
                // throws, the finally block still runs and the exception reaches the caller with
                // no ID returned.
                GPeymanContractMofadID = new Guid(Convert.ToString(cmd.ExecuteScalar()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return GPeymanContractMofadID;
        }

        /// <summary>
        /// Returns the row with the given ID, or null when none matches. Only the first row read is
        /// mapped.
        /// </summary>
        public static DORSANEX.Model.PeymanContractMofadModel Select(Guid gPeymanContractMofadID, SqlConnection sqlcon = null,
                                                                SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "Select * From PeymanContractMofad Where GPeymanContractMofadID = @GPeymanContractMofadID";
            cmd.Parameters.AddWithValue("@GPeymanContractMofadID", gPeymanContractMofadID);

            IDataReader iDataReader = null;
            DORSANEX.Model.PeymanContractMofadModel ContractMofadItem = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                if (iDataReader.Read()) ContractMofadItem = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                // iDataReader is still null if ExecuteReader threw. The reader is closed before
                // the connection is handed back.
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return ContractMofadItem;
        }

        /// <summary>
        /// Returns all rows of one contract, in server order since there is no ORDER BY. With no
        /// matching rows the result is an empty list, never null.
        /// </summary>
        public static List<DORSANEX.Model.PeymanContractMofadModel> SelectAll(Guid GPeymanContractID,
                                                                SqlConnection sqlcon = null,
                                                                SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "Select * From PeymanContractMofad Where GPeymanContractID = @GPeymanContractID ";
            cmd.Parameters.AddWithValue("@GPeymanContractID", GPeymanContractID);

            IDataReader iDataReader = null;
            List<DORSANEX.Model.PeymanContractMofadModel> ContractMofadItems = 
                        new List<DORSANEX.Model.PeymanContractMofadModel>();
            try
            {
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read()) ContractMofadItems.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return ContractMofadItems;
        }

        /// <summary>
        /// Rewrites the operation link, the description, the three amounts and the last-update
        /// fields. GPeymanContractID, GCreatedBy and CreatedDate keep their stored values.
        /// </summary>
        public static void Update(DORSANEX.Model.PeymanContractMofadModel PeymanContractMofad, SqlConnection sqlcon = null, 
                                SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = @"UPDATE [dbo].[PeymanContractMofad]
								   SET [GPeymanContractOperID] = @GPeymanContractOperID
									  ,[MofadOperDesc] = @MofadOperDesc
									  ,[MofadAmount] = @MofadAmount
									  ,[MofadUnitPrice] = @MofadUnitPrice
									  ,[MofadTotalPrice] = @MofadTotalPrice
									  ,[GLastUpdatedBy] = @GLastUpdatedBy
									  ,[LastUpdatedDate] = @LastUpdatedDate 
								Where GPeymanContractMofadID = @GPeymanContractMofadID";

            // The row ID is passed as it stands, without the Guid.Empty-to-NULL mapping used for
            // the other Guids.
            cmd.Parameters.AddWithValue("@GPeymanContractMofadID", PeymanContractMofad.GPeymanContractMofadID);
            // A model whose GPeymanContractOperID is Guid.Empty clears the stored operation link
            // to NULL.
            if (PeymanContractMofad.GPeymanContractOperID == new Guid())
                cmd.Parameters.AddWithValue("@GPeymanContractOperID", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GPeymanContractOperID", PeymanContractMofad.GPeymanContractOperID);
            if (PeymanContractMofad.MofadOperDesc == null)
                cmd.Parameters.AddWithValue("@MofadOperDesc", "");
            else cmd.Parameters.AddWithValue("@MofadOperDesc", PeymanContractMofad.MofadOperDesc);
            cmd.Parameters.AddWithValue("@MofadAmount", PeymanContractMofad.MofadAmount);
            cmd.Parameters.AddWithValue("@MofadUnitPrice", PeymanContractMofad.MofadUnitPrice);
            cmd.Parameters.AddWithValue("@MofadTotalPrice", PeymanContractMofad.MofadTotalPrice);
            if (PeymanContractMofad.GLastUpdatedBy == new Guid())
                cmd.Parameters.AddWithValue("@GLastUpdatedBy", DBNull.Value);
            else cmd.Parameters.AddWithValue("@GLastUpdatedBy", PeymanContractMofad.GLastUpdatedBy);
            if (PeymanContractMofad.LastUpdatedDate == null)
                cmd.Parameters.AddWithValue("@LastUpdatedDate", "");
            else cmd.Parameters.AddWithValue("@LastUpdatedDate", PeymanContractMofad.LastUpdatedDate);

            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Removes the row with the given ID. An ID that matches nothing deletes nothing and raises
        /// no error from this method.
        /// </summary>
        public static void Delete(Guid gPeymanContractMofadID, SqlConnection sqlcon = null, 
                                SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "Delete From PeymanContractMofad Where GPeymanContractMofadID = @GPeymanContractMofadID";
            cmd.Parameters.AddWithValue("@GPeymanContractMofadID", gPeymanContractMofadID);

            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }

        #endregion
    }
}
