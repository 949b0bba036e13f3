/*
 * Reads and writes FPC master rows through stored procedures, building each command with
 * DorsanexConnectionManager.ConfigureCommand from the optional connection, transaction and
 * database name, then handing the same connection and transaction to CloseConnection afterwards.
 * Insert and Update send the diagram number, title and five Guid links as parameters. Select and
 * SelectAll turn reader rows into FPCMasterModel objects through ConvertDataRowToObject, which
 * relies on the procedures returning the named columns. The private constructor means the class is
 * used only through its static members.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    public sealed class FPCMasterDAL
    {
        private FPCMasterDAL() { }


        #region Private Method

        /// <summary>
        /// Maps the current reader row to a new model, so the caller must already have called Read
        /// and positioned the reader on a row; every column name below must be present in the
        /// result set, or the lookup fails.
        /// </summary>
        private static FPCMasterModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            FPCMasterModel fPCMasterModel = new FPCMasterModel();


            // GFPCMasterID and GKalaId are parsed without a DBNull check, so both columns must
            // always hold a value; DBNull.ToString gives an empty string, which new Guid rejects
            // with a FormatException.
            fPCMasterModel.GFPCMasterID = new Guid(iDataReader["GFPCMasterID"].ToString());
            // Text columns go through ToString, so a DBNull there becomes an empty string rather
            // than null.
            fPCMasterModel.DiagramNo = iDataReader["DiagramNo"].ToString();
            fPCMasterModel.Title = iDataReader["Title"].ToString();
            fPCMasterModel.GKalaID = new Guid(iDataReader["GKalaId"].ToString());
            fPCMasterModel.KalaName = iDataReader["KalaName"].ToString();
            fPCMasterModel.KalaNo = iDataReader["KalaNo"].ToString();
            fPCMasterModel.vahed1 = iDataReader["vahed1"].ToString();
            // Optional Guid links are set only when the column is not DBNull, leaving the property
            // at the model's initial value otherwise; SaleRequestNo and SaleReqCustName below are
            // copied either way.
            if (!(iDataReader["GSaleRequestID"] == DBNull.Value))
                fPCMasterModel.GSaleRequestID = new Guid(iDataReader["GSaleRequestID"].ToString());
            fPCMasterModel.SaleRequestNo = iDataReader["SaleRequestNo"].ToString();
            fPCMasterModel.SaleReqCustName = iDataReader["SaleReqCustName"].ToString();



            // The CenterProjectId1, CenterProjectId2 and MasrafUnitId groups follow the same
            // pattern: the Guid is guarded against DBNull, while its code and name are copied as
            // text.
            if (!(iDataReader["CenterProjectId1"] == DBNull.Value))
                fPCMasterModel.CenterProjectId1 = new Guid(iDataReader["CenterProjectId1"].ToString());
            fPCMasterModel.VcpCode1 = iDataReader["VcpCode1"].ToString();
            fPCMasterModel.VcpName1 = iDataReader["VcpName1"].ToString();
            if (!(iDataReader["CenterProjectId2"] == DBNull.Value))
                fPCMasterModel.CenterProjectId2 = new Guid(iDataReader["CenterProjectId2"].ToString());
            fPCMasterModel.VcpCode2 = iDataReader["VcpCode2"].ToString();
            fPCMasterModel.VcpName2 = iDataReader["VcpName2"].ToString();
            if (!(iDataReader["MasrafUnitId"] == DBNull.Value))
                fPCMasterModel.MasrafUnitId = new Guid(iDataReader["MasrafUnitId"].ToString());
            fPCMasterModel.MasrafUnitCode = iDataReader["MasrafUnitCode"].ToString();
            fPCMasterModel.MasrafUnitName = iDataReader["MasrafUnitName"].ToString();


            return fPCMasterModel;
        }

        #endregion




        #region Insert
        /// <summary>
        /// Unlike IndProductionLineDAL, no Guid here is mapped to DBNull; each value is sent
        /// exactly as given.
        /// </summary>
        public static Guid Insert(string diagramNo, string title, Guid GKalaID, Guid GSaleRequestID, Guid CenterProjectId1, Guid CenterProjectId2, Guid MasrafUnitId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_FPCMasterInsert";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.AddWithValue("@DiagramNo", diagramNo);
            sqlCommand.Parameters.AddWithValue("@Title", title);
            sqlCommand.Parameters.AddWithValue("@GKalaID", GKalaID);
            sqlCommand.Parameters.AddWithValue("@GSaleRequestID", GSaleRequestID);
            sqlCommand.Parameters.AddWithValue("@CenterProjectId1", CenterProjectId1);
            sqlCommand.Parameters.AddWithValue("@CenterProjectId2", CenterProjectId2);
            sqlCommand.Parameters.AddWithValue("@MasrafUnitId", MasrafUnitId);


            // ExecuteScalar returns the first column of the first row, so usp_FPCMasterInsert must
            // select the new key there; its text is parsed back into a Guid before the connection
            // is released.
            Guid gFPCMasterID = new Guid(sqlCommand.ExecuteScalar().ToString());
            DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            return gFPCMasterID;
        }
        #endregion

        #region Select
        /// <summary>
        /// Returns the model for the given key, or null when the procedure yields no row; only the
        /// first row is mapped.
        /// </summary>
        public static FPCMasterModel Select(Guid GfPCMasterID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            FPCMasterModel fPCMasterModel = null;
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_FPCMasterSelect";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.AddWithValue("@GFPCMasterID", GfPCMasterID);

            IDataReader iDataReader = sqlCommand.ExecuteReader();

            if (iDataReader.Read())
            {
                fPCMasterModel = ConvertDataRowToObject(iDataReader);
            }
            // The connection is released only after mapping, because ConvertDataRowToObject reads
            // from the reader while it is still open.
            DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            return fPCMasterModel;
        }
        #endregion

        #region SelectAll
        /// <summary>
        /// Returns every row usp_FPCMasterSelectAll yields, in the order it yields them; an empty
        /// result gives an empty list, never null.
        /// </summary>
        public static List<FPCMasterModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_FPCMasterSelectAll";
            sqlCommand.CommandType = CommandType.StoredProcedure;

            IDataReader iDataReader = null;
            List<FPCMasterModel> listFPCMaster = new List<FPCMasterModel>();
            // The finally block closes the reader before releasing the connection, and it runs
            // even when reading or mapping a row throws.
            try
            {
                iDataReader = sqlCommand.ExecuteReader();
                while (iDataReader.Read())
                {
                    listFPCMaster.Add(ConvertDataRowToObject(iDataReader));
                }
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }
            return listFPCMaster;
        }
        #endregion

        #region Update
        /// <summary>
        /// Sends the key plus the same seven fields Insert takes, under the same parameter names,
        /// to usp_FPCMasterUpdate; nothing is returned.
        /// </summary>
        public static void Update(System.Guid GFPCMasterID, string diagramNo, string title, Guid GKalaID, Guid GSaleRequestID, Guid CenterProjectId1, Guid CenterProjectId2, Guid MasrafUnitId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_FPCMasterUpdate";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.AddWithValue("@GFPCMasterID", GFPCMasterID);
            sqlCommand.Parameters.AddWithValue("@DiagramNo", diagramNo);
            sqlCommand.Parameters.AddWithValue("@Title", title);
            sqlCommand.Parameters.AddWithValue("@GKalaID", GKalaID);
            sqlCommand.Parameters.AddWithValue("@GSaleRequestID", GSaleRequestID);
            sqlCommand.Parameters.AddWithValue("@CenterProjectId1", CenterProjectId1);
            sqlCommand.Parameters.AddWithValue("@CenterProjectId2", CenterProjectId2);
            sqlCommand.Parameters.AddWithValue("@MasrafUnitId", MasrafUnitId);

            sqlCommand.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
        }
        #endregion

        #region Delete
        /// <summary>
        /// Sends only the key to usp_FPCMasterDelete; the number of rows removed is not returned.
        /// </summary>
        public static void Delete(Guid GfPCMasterID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_FPCMasterDelete";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.AddWithValue("@GFPCMasterID", GfPCMasterID);
            sqlCommand.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
        }
        #endregion
    }
}
