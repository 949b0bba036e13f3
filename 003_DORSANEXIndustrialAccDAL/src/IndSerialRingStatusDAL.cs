/*
 * Loads all industrial serial ring status rows by running a stored procedure and turning each
 * reader row into a model object. SelectAll gets a command from the shared connection manager,
 * possibly tied to a caller's connection and transaction, maps rows through the private converter
 * and hands the connection back to the manager even when reading throws.
 */
#region NameSpaces

using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

using DORSANEX.IndustrialAccModel;

#endregion

namespace DORSANEX.IndustrialAccDAL
{
    public sealed class IndSerialRingStatusDAL
    {
        #region Private Methods

        private static IndSerialRingStatusModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            IndSerialRingStatusModel result = new IndSerialRingStatusModel();

            if (iDataReader["SerialRingStatusCode"] != DBNull.Value)
                result.SerialRingStatusCode = byte.Parse(iDataReader["SerialRingStatusCode"].ToString());
            // The name has no NULL check, so a NULL name becomes an empty string.
            result.SerialRingStatusName = iDataReader["SerialRingStatusName"].ToString();

            return result;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Private so the class is used only through its static members.
        /// </summary>
        private IndSerialRingStatusDAL()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// مشاهده ليست نوع عضو حلقه سريال صنعتي
        /// </summary>
        /// <returns>مشاهده ليست نوع عضو حلقه سريال صنعتي</returns>
        public static List<IndSerialRingStatusModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);
            cmd.CommandText = "usp_IndSerialRingStatusSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;

            List<IndSerialRingStatusModel> IndSerialRingStatusModelCollection = new List<IndSerialRingStatusModel>();

            // The reader is closed once all rows are read, so a shared connection is free
            // for the caller's next command.
            try
            {
                using (IDataReader dataReader = cmd.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        IndSerialRingStatusModelCollection.Add(ConvertDataRowToObject(dataReader));
                    }
                }
            }
            finally
            {
                // Runs in finally so the connection is released even if executing or reading
                // fails.
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return IndSerialRingStatusModelCollection;
        }

        #endregion
    }
}
