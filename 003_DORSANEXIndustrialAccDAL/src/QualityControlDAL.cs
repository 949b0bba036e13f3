/*
 * Reads and writes quality-control rows for a formula by calling stored procedures, turning each
 * reader row into a QualityControlModel and turning model fields back into parameters. Insert and
 * the readers share one convention for missing references: Guid.Empty is sent as SQL NULL, and a
 * DBNull Guid column is read back as Guid.Empty, so unset references round-trip as empty. Every
 * method asks DorsanexConnectionManager for a configured command, sets the procedure name and
 * parameters, executes it, and hands the connection back to CloseConnection together with sqlTran.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Static data access for quality-control rows. Each method builds its own command through
    /// DorsanexConnectionManager and closes it afterwards, passing sqlTran so that a caller's
    /// transaction is not torn down.
    /// </summary>
    public sealed class QualityControlDAL
    {
        #region Constructors
        private QualityControlDAL()
        {
        }
        #endregion

        #region Utility Methods
        /// <summary>
        /// Copies the reader's current row into a new model by column name, so every column named
        /// here must be in the procedure's result set or the indexer throws. Guid columns are
        /// parsed from their text only when not DBNull and otherwise stay Guid.Empty. String
        /// columns are read with ToString, which turns DBNull into an empty string, so a NULL text
        /// column arrives as "" and never as null.
        /// </summary>
        private static QualityControlModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var  qualityControl = new QualityControlModel();
            if (iDataReader["QualityControlID"] != System.DBNull.Value) qualityControl.QualityControlID = new Guid(iDataReader["QualityControlID"].ToString());
            if (iDataReader["GFormulaID"] != System.DBNull.Value) qualityControl.GFormulaID = new Guid(iDataReader["GFormulaID"].ToString());
                      if (iDataReader["QCIndexID"] != System.DBNull.Value) qualityControl.QCIndexID = new Guid(iDataReader["QCIndexID"].ToString());
                      // The code and name columns from here on are only read. Insert sends just
                      // the IDs and the three free-text fields, so these values come from the
                      // procedure's result.
                      qualityControl.QCIndexCode =  iDataReader["QCIndexCode"].ToString();
                      qualityControl.QCIndexName =  iDataReader["QCIndexName"].ToString();
                      if (iDataReader["TestMethodID"] != System.DBNull.Value) qualityControl.TestMethodID = new Guid(iDataReader["TestMethodID"].ToString());
                      qualityControl.TestMethodCode =  iDataReader["TestMethodCode"].ToString();
                      qualityControl.TestMethodName =  iDataReader["TestMethodName"].ToString();
                      qualityControl.StandardRange =  iDataReader["StandardRange"].ToString();
                      qualityControl.TestResources =  iDataReader["TestResources"].ToString();
                      qualityControl.QualityControlDesc =  iDataReader["QualityControlDesc"].ToString();
                      if (iDataReader["GSaleRequestID"] != System.DBNull.Value) qualityControl.GSaleRequestID = new Guid(iDataReader["GSaleRequestID"].ToString());
                      qualityControl.SaleRequestNo =  iDataReader["SaleRequestNo"].ToString();
                      qualityControl.SaleReqCustName =  iDataReader["SaleReqCustName"].ToString();
                      if (iDataReader["CenterProjectId1"] != System.DBNull.Value) qualityControl.CenterProjectId1 = new Guid(iDataReader["CenterProjectId1"].ToString());
                      qualityControl.VcpCode1 =  iDataReader["VcpCode1"].ToString();
                      qualityControl.VcpName1 =  iDataReader["VcpName1"].ToString();
                      if (iDataReader["CenterProjectId2"] != System.DBNull.Value) qualityControl.CenterProjectId2 = new Guid(iDataReader["CenterProjectId2"].ToString());
                      qualityControl.VcpCode2 =  iDataReader["VcpCode2"].ToString();
                      qualityControl.VcpName2 =  iDataReader["VcpName2"].ToString();
                      if (iDataReader["MasrafUnitId"] != System.DBNull.Value) qualityControl.MasrafUnitId = new Guid(iDataReader["MasrafUnitId"].ToString());
                      qualityControl.MasrafUnitCode =  iDataReader["MasrafUnitCode"].ToString();
                      qualityControl.MasrafUnitName =  iDataReader["MasrafUnitName"].ToString();
                      return qualityControl;
            
        }
        #endregion

        /// <summary>
        /// Sends the IDs and the three free-text fields to usp_QualityControlInsert and returns the
        /// Guid that the procedure yields as its scalar result. The caller's model is not updated
        /// with that Guid.
        /// </summary>
        public static Guid Insert(QualityControlModel QualityControl, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_QualityControlInsert";

            cmd.CommandType = CommandType.StoredProcedure;

            // Guid.Empty stands for an unset reference and goes out as SQL NULL; for example, a
            // model with no sale request sends @GSaleRequestID as NULL. Null strings below go out
            // as empty strings instead, so the text columns never receive NULL from this method.
            if (QualityControl.GFormulaID == default(System.Guid))cmd.Parameters.AddWithValue("@GFormulaID", DBNull.Value); else cmd.Parameters.AddWithValue("@GFormulaID", QualityControl.GFormulaID);
                              if (QualityControl.QCIndexID == default(System.Guid))cmd.Parameters.AddWithValue("@QCIndexID", DBNull.Value); else cmd.Parameters.AddWithValue("@QCIndexID", QualityControl.QCIndexID);
                              if (QualityControl.TestMethodID == default(System.Guid))cmd.Parameters.AddWithValue("@TestMethodID", DBNull.Value); else cmd.Parameters.AddWithValue("@TestMethodID", QualityControl.TestMethodID);
                              if (QualityControl.StandardRange == null)cmd.Parameters.AddWithValue("@StandardRange", ""); else cmd.Parameters.AddWithValue("@StandardRange", QualityControl.StandardRange);
                              if (QualityControl.TestResources == null)cmd.Parameters.AddWithValue("@TestResources", ""); else cmd.Parameters.AddWithValue("@TestResources", QualityControl.TestResources);
                              if (QualityControl.QualityControlDesc == null)cmd.Parameters.AddWithValue("@QualityControlDesc", ""); else cmd.Parameters.AddWithValue("@QualityControlDesc", QualityControl.QualityControlDesc);
                              if (QualityControl.GSaleRequestID == default(System.Guid))cmd.Parameters.AddWithValue("@GSaleRequestID", DBNull.Value); else cmd.Parameters.AddWithValue("@GSaleRequestID", QualityControl.GSaleRequestID);
                              if (QualityControl.CenterProjectId1 == default(System.Guid))cmd.Parameters.AddWithValue("@CenterProjectId1", DBNull.Value); else cmd.Parameters.AddWithValue("@CenterProjectId1", QualityControl.CenterProjectId1);
                              if (QualityControl.CenterProjectId2 == default(System.Guid))cmd.Parameters.AddWithValue("@CenterProjectId2", DBNull.Value); else cmd.Parameters.AddWithValue("@CenterProjectId2", QualityControl.CenterProjectId2);
                              if (QualityControl.MasrafUnitId == default(System.Guid))cmd.Parameters.AddWithValue("@MasrafUnitId", DBNull.Value); else cmd.Parameters.AddWithValue("@MasrafUnitId", QualityControl.MasrafUnitId);
            
            Guid retOut;
            try
            {
                // Convert.ToString turns a null or DBNull scalar into an empty string, and new
                // Guid then throws FormatException. A procedure that returns no id therefore makes
                // Insert throw rather than return Guid.Empty.
                retOut= new Guid( Convert.ToString(cmd.ExecuteScalar()));
            }
            finally
            {
                              // Because this runs in finally, the connection is handed back even
                              // when execution or the Guid parse throws.
                              DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return retOut;
        }

        /// <summary>
        /// Returns every row the procedure yields for the formula, in the order the procedure
        /// yields them. When nothing matches, the result is an empty list, not null.
        /// </summary>
        public static List<QualityControlModel> SelectByGFormulaID(Guid gFormulaID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_QualityControlSelectByGFormulaID";

            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@GFormulaID", gFormulaID);
            
            var paramOut = new List<QualityControlModel>();

            IDataReader iDataReader = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read())
                    paramOut.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                // The reader is closed before CloseConnection, so a connection that stays open for
                // the caller's transaction is free for its next command. The null check covers the
                // case where ExecuteReader itself threw.
                if (iDataReader != null) iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return paramOut;
        }

        /// <summary>
        /// Uses the same procedure and parameter as SelectByGFormulaID, but the rows come back as a
        /// DataSet from ExecuteDataset instead of as models. NULL columns therefore stay DBNull
        /// rather than becoming Guid.Empty or empty strings.
        /// </summary>
        public static DataSet SelectAllByDataSet(Guid gFormulaID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_QualityControlSelectByGFormulaID";

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GFormulaID", gFormulaID);
            var dsOut = DorsanexConnectionManager.ExecuteDataset(cmd);
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return dsOut;
        }

        /// <summary>
        /// Returns the raw ExecuteScalar value: the first column of the first row, null when the
        /// procedure yields no rows, or DBNull when that cell is NULL. Callers must handle all
        /// three cases.
        /// </summary>
        public static object SelectByQCIndexIDTop(Guid qCIndexID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_QualityControlSelectByQCIndexID";

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@QCIndexID", qCIndexID);
            
            object countOutput = cmd.ExecuteScalar();

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return countOutput;
        }

        /// <summary>
        /// Works the same way as SelectByQCIndexIDTop, keyed on the test method instead.
        /// </summary>
        public static object SelectByTestMethodIDTop(Guid testMethodID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_QualityControlSelectByTestMethodID";

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@TestMethodID", testMethodID);
            
            object countOutput = cmd.ExecuteScalar();

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            return countOutput;
        }

        
        /// <summary>
        /// Removes the rows the procedure deletes for the given formula. The affected-row count
        /// from ExecuteNonQuery is discarded.
        /// </summary>
        public static void DeleteByGFormulaID(Guid gFormulaID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_QualityControlDeleteByGFormulaID";

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GFormulaID", gFormulaID);
            

            cmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
        }

   }
}
