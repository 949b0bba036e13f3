/*
 * Reads and writes rows of the NerkhJazb table, each holding a FinancialYear, a GcbId, a CalcKind
 * byte, a NerkhJazbPrice and an UpdateCB flag under a Guid key. Every public method gets its
 * SqlCommand from DorsanexConnectionManager.ConfigureCommand, using the optional connection,
 * transaction and database name. It then adds named parameters, runs the statement and passes the
 * connection and transaction to CloseConnection. Insert creates the key on the client and stores
 * it in the model, SelectByCbYear maps a matching row back through ConvertDataRowToObject, and
 * Update rewrites the other columns by that key.
 */
namespace DORSANEX.IndustrialAccDAL {
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using DORSANEX.IndustrialAccModel;

    public sealed class NerkhJazbDAL {
        private NerkhJazbDAL() { }

        /// <summary>
        /// Maps the reader's current row to a new model. A column holding DBNull is skipped, so
        /// that property keeps the model's default: Guid.Empty, 0, false or 0m. Each value is
        /// turned into text with ToString and parsed back. A bit column therefore reaches
        /// bool.Parse as "True" or "False", and a uniqueidentifier reaches the Guid constructor in
        /// its text form.
        /// </summary>
        private static NerkhJazbModel ConvertDataRowToObject(IDataReader iDataReader) {
            NerkhJazbModel model = new NerkhJazbModel();
            if (iDataReader["NerkhJazbId"] != DBNull.Value)
                model.NerkhJazbId = new Guid(iDataReader["NerkhJazbId"].ToString());
            if (iDataReader["FinancialYear"] != System.DBNull.Value)
                model.FinancialYear = int.Parse(iDataReader["FinancialYear"].ToString());
            if (iDataReader["CalcKind"] != System.DBNull.Value)
                model.CalcKind = byte.Parse(iDataReader["CalcKind"].ToString());
            if (iDataReader["GcbId"] != System.DBNull.Value)
                model.GcbId = new Guid(iDataReader["GcbId"].ToString());
            if (iDataReader["UpdateCB"] != System.DBNull.Value)
                model.UpdateCB = bool.Parse(iDataReader["UpdateCB"].ToString());
            if (iDataReader["NerkhJazbPrice"] != System.DBNull.Value)
                model.NerkhJazbPrice = decimal.Parse(iDataReader["NerkhJazbPrice"].ToString());
            return model;
        }

        /// <summary>
        /// Returns the generated key. The key is written into the passed model before the command
        /// runs, so the model holds it even if ExecuteNonQuery throws and no row is stored. The
        /// finally block closes the connection in both cases.
        /// </summary>
        public static Guid Insert(NerkhJazbModel NerkhJazb, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "") {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCom.CommandText = @"INSERT INTO [dbo].[NerkhJazb] ([NerkhJazbId], [FinancialYear], [GcbId], [CalcKind], [NerkhJazbPrice], [UpdateCB])
     VALUES (@NerkhJazbId, @FinancialYear, @GcbId, @CalcKind, @NerkhJazbPrice, @UpdateCB)";
            // The key comes from the client, so the INSERT supplies NerkhJazbId itself and does
            // not rely on a database default.
            NerkhJazb.NerkhJazbId = Guid.NewGuid();
            sqlCom.Parameters.AddWithValue("@NerkhJazbId", NerkhJazb.NerkhJazbId);
            sqlCom.Parameters.AddWithValue("@CalcKind", NerkhJazb.CalcKind);
            sqlCom.Parameters.AddWithValue("@FinancialYear", NerkhJazb.FinancialYear);
            sqlCom.Parameters.AddWithValue("@GcbId", NerkhJazb.GcbId);
            sqlCom.Parameters.AddWithValue("@NerkhJazbPrice", NerkhJazb.NerkhJazbPrice);
            sqlCom.Parameters.AddWithValue("@UpdateCB", NerkhJazb.UpdateCB);

            try {
                sqlCom.ExecuteNonQuery();
            } finally {
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            return NerkhJazb.NerkhJazbId;
        }

        /// <summary>
        /// Filters on GcbId and FinancialYear together and returns null when no row matches. The
        /// query has no ORDER BY, so if several rows match, only the first one the reader yields is
        /// mapped and the rest are ignored.
        /// </summary>
        public static NerkhJazbModel SelectByCbYear(Guid GcbId, int FinancialYear,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "") {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCom.CommandText = @"SELECT * FROM NerkhJazb WHERE GcbId = @GcbId AND FinancialYear = @FinancialYear";

            sqlCom.Parameters.AddWithValue("@GcbId", GcbId);
            sqlCom.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            NerkhJazbModel model = null;
            try {
                // The reader is disposed inside the try, before the finally block hands the
                // connection to CloseConnection.
                using (IDataReader iDataReader = sqlCom.ExecuteReader()) {
                    if (iDataReader.Read()) {
                        model = ConvertDataRowToObject(iDataReader);
                    }
                }
            } finally {
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            return model;
        }

        /// <summary>
        /// Overwrites every column except the key for the row whose NerkhJazbId equals the model's.
        /// The affected-row count is ignored, so an id that matches no row changes nothing and
        /// raises no error. The model's id must already be set, for example by Insert or
        /// SelectByCbYear.
        /// </summary>
        public static void Update(NerkhJazbModel NerkhJazb, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "") {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCom.CommandText = @"UPDATE [dbo].[NerkhJazb]
   SET [FinancialYear] = @FinancialYear
      ,[GcbId] = @GcbId
      ,[CalcKind] = @CalcKind
      ,[NerkhJazbPrice] = @NerkhJazbPrice
      ,[UpdateCB] = @UpdateCB
 WHERE [NerkhJazbId] = @NerkhJazbId";
            sqlCom.Parameters.AddWithValue("@CalcKind", NerkhJazb.CalcKind);
            sqlCom.Parameters.AddWithValue("@FinancialYear", NerkhJazb.FinancialYear);
            sqlCom.Parameters.AddWithValue("@GcbId", NerkhJazb.GcbId);
            sqlCom.Parameters.AddWithValue("@NerkhJazbId", NerkhJazb.NerkhJazbId);
            sqlCom.Parameters.AddWithValue("@NerkhJazbPrice", NerkhJazb.NerkhJazbPrice);
            sqlCom.Parameters.AddWithValue("@UpdateCB", NerkhJazb.UpdateCB);

            sqlCom.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
        }
    }
}
