/*
 * Stores and lists the account links of a NerkhJazb record, where each NerkhJazbDetail row ties a
 * NerkhJazbId to a GAccId. Both list methods join tblCoding to add the level-3 account's code and
 * name, plus the code and name of its parent account. They return the same column set, so one
 * ConvertDataRowToObject serves both. SelectAllByNerkhJazbId gives the accounts linked to one
 * record, and SelectAllCoding gives every level-3 account with empty link ids, so the full list
 * and a chosen subset share one model type. Connections come from
 * DorsanexConnectionManager.ConfigureCommand and go back through CloseConnection.
 */
namespace DORSANEX.IndustrialAccDAL {
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Collections.Generic;
    using DORSANEX.IndustrialAccModel;

    public sealed class NerkhJazbDetailDAL {
        private NerkhJazbDetailDAL() { }

        /// <summary>
        /// The Guid columns are checked for DBNull and left as Guid.Empty when null, which is what
        /// SelectAllCoding rows give for both ids. The four code and name columns are read with
        /// ToString alone, so a DBNull there becomes an empty string, not null.
        /// </summary>
        private static NerkhJazbDetailModel ConvertDataRowToObject(IDataReader iDataReader) {
            var model = new NerkhJazbDetailModel();
            if (iDataReader["NerkhJazbDetailId"] != DBNull.Value)
                model.NerkhJazbDetailId = new Guid(iDataReader["NerkhJazbDetailId"].ToString());
            if (iDataReader["NerkhJazbId"] != System.DBNull.Value)
                model.NerkhJazbId = new Guid(iDataReader["NerkhJazbId"].ToString());
            if (iDataReader["GAccId"] != System.DBNull.Value)
                model.GAccId = new Guid(iDataReader["GAccId"].ToString());
            model.AccCode = iDataReader["AccCode"].ToString();
            model.AccName = iDataReader["AccName"].ToString();
            model.KolAccCode = iDataReader["KolAccCode"].ToString();
            model.KolAccName = iDataReader["KolAccName"].ToString();
            return model;
        }

        /// <summary>
        /// Generates the detail key locally and returns it. Only GAccId and NerkhJazbId are read
        /// from the passed model, and this method does not set the model's NerkhJazbDetailId.
        /// </summary>
        public static Guid Insert(NerkhJazbDetailModel NerkhJazbDetail, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "") {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCom.CommandText = @"INSERT INTO [dbo].[NerkhJazbDetail] ([NerkhJazbDetailId], [NerkhJazbId],[GAccId])
     VALUES (@NerkhJazbDetailId, @NerkhJazbId, @GAccId)";
            Guid guid = Guid.NewGuid();
            sqlCom.Parameters.AddWithValue("@NerkhJazbDetailId", guid);
            sqlCom.Parameters.AddWithValue("@GAccId", NerkhJazbDetail.GAccId);
            sqlCom.Parameters.AddWithValue("@NerkhJazbId", NerkhJazbDetail.NerkhJazbId);

            sqlCom.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);

            return guid;
        }

        public static List<DORSANEX.IndustrialAccModel.NerkhJazbDetailModel> SelectAllByNerkhJazbId(Guid NerkhJazbId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "") {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Both INNER JOINs filter rows. A detail row appears only if its GAccId matches a
            // tblCoding row at AccLevel '3' whose GParentID finds a parent row. tblCoding_1 is
            // that parent and supplies KolAccCode and KolAccName.
            sqlCom.CommandText = @"SELECT dbo.NerkhJazbDetail.NerkhJazbDetailId, dbo.NerkhJazbDetail.NerkhJazbId, dbo.NerkhJazbDetail.GAccId, dbo.tblCoding.AccCode, dbo.tblCoding.AccName, 
      tblCoding_1.AccCode AS KolAccCode, tblCoding_1.AccName AS KolAccName
FROM  dbo.NerkhJazbDetail INNER JOIN dbo.tblCoding ON dbo.NerkhJazbDetail.GAccId = dbo.tblCoding.GAccID INNER JOIN
      dbo.tblCoding AS tblCoding_1 ON dbo.tblCoding.GParentID = tblCoding_1.GAccID
WHERE dbo.tblCoding.AccLevel = '3' AND dbo.NerkhJazbDetail.NerkhJazbId = @NerkhJazbId";

            sqlCom.Parameters.AddWithValue("@NerkhJazbId", NerkhJazbId);
            // The reader is disposed before CloseConnection, so a caller's connection is free
            // for its next command.
            List<DORSANEX.IndustrialAccModel.NerkhJazbDetailModel> list = new List<DORSANEX.IndustrialAccModel.NerkhJazbDetailModel>();
            using (IDataReader iDataReader = sqlCom.ExecuteReader()) {
                while (iDataReader.Read()) {
                    list.Add(ConvertDataRowToObject(iDataReader));
                }
            }

            DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            return list;
        }

        /// <summary>
        /// Takes no filter and returns every level-3 account that has a parent row, sorted by
        /// AccCode. The two id columns are selected as NULL so each row has the shape
        /// ConvertDataRowToObject reads, and both ids come back as Guid.Empty.
        /// </summary>
        public static List<DORSANEX.IndustrialAccModel.NerkhJazbDetailModel> SelectAllCoding(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "") {
            SqlCommand sqlCom = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCom.CommandText = @"SELECT NULL AS NerkhJazbDetailId, NULL AS NerkhJazbId, tblCoding.GAccId, dbo.tblCoding.AccCode, dbo.tblCoding.AccName, 
      tblCoding_1.AccCode AS KolAccCode, tblCoding_1.AccName AS KolAccName
FROM  dbo.tblCoding INNER JOIN dbo.tblCoding AS tblCoding_1 ON dbo.tblCoding.GParentID = tblCoding_1.GAccID
WHERE dbo.tblCoding.AccLevel = '3'
ORDER BY AccCode";

            List<DORSANEX.IndustrialAccModel.NerkhJazbDetailModel> list = new List<DORSANEX.IndustrialAccModel.NerkhJazbDetailModel>();
            try {
                // The reader is disposed first, and the finally block then closes the connection
                // even when the query or the row mapping throws.
                using (IDataReader iDataReader = sqlCom.ExecuteReader()) {
                    while (iDataReader.Read()) {
                        list.Add(ConvertDataRowToObject(iDataReader));
                    }
                }
            } finally {
                DorsanexConnectionManager.CloseConnection(sqlCom.Connection, sqlTran);
            }
            return list;
        }
    }
}
