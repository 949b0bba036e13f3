/*
 * Reads and writes FPC detail rows through stored procedures named usp_FPCDetail*. Each public
 * method gets a command from DorsanexConnectionManager.ConfigureCommand, using the optional
 * connection, transaction and database name it was given. It fills in the parameters, runs the
 * procedure, then hands the command's connection and the same transaction to CloseConnection.
 * Reads turn each result row into an FPCDetailModel through ConvertDataRowToObject, so every
 * select procedure must return all the columns that method reads. Insert and Update send an
 * all-zero GFormulaID and an empty executeTime as database NULLs.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;
using System.Collections.Generic;
namespace DORSANEX.IndustrialAccDAL
{
    public sealed class FPCDetailDAL
    {
        /// <summary>
        /// Private, so the type is only used through its static methods.
        /// </summary>
        private FPCDetailDAL()
        {
        }
        /// <summary>
        /// Builds one model from the reader's current row, so the caller must already have called
        /// Read and got true. Columns are looked up by name, and a column missing from the result
        /// makes the indexer throw. GFPCDetailID, FPCDetailID and GFPCMasterID are parsed with no
        /// NULL check. A NULL there reaches Guid or int parsing as an empty string and throws a
        /// FormatException. Text columns go through ToString, so a NULL text value becomes an empty
        /// string.
        /// </summary>
        private static FPCDetailModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            FPCDetailModel _model = new FPCDetailModel();
            _model.GFPCDetailID = new Guid(iDataReader["GFPCDetailID"].ToString());
            _model.FPCDetailID = int.Parse(iDataReader["FPCDetailID"].ToString());
            _model.GFPCMasterID = new Guid(iDataReader["GFPCMasterID"].ToString());
            _model.OperationNo = iDataReader["OperationNo"].ToString();
            // Nullable columns are tested against DBNull first. When one is NULL the property
            // keeps whatever value the FPCDetailModel constructor gave it, so a NULL cannot be
            // told apart from that default.
            if (iDataReader["OperationTypeCode"] != DBNull.Value)
                _model.OperationTypeCode = byte.Parse(iDataReader["OperationTypeCode"].ToString());
            _model.OperationTypeName = iDataReader["OperationTypeName"].ToString();
            _model.Description = iDataReader["Description"].ToString();
            if (iDataReader["GFormulaID"] != DBNull.Value)
                _model.GFormulaID = new Guid(iDataReader["GFormulaID"].ToString());
            _model.ExecuteTime = iDataReader["ExecuteTime"].ToString();
            if (iDataReader["DisplacmentAmount"] != DBNull.Value)
                _model.DisplacmentAmount = decimal.Parse(iDataReader["DisplacmentAmount"].ToString());
            if (iDataReader["DisplacmentType"] != DBNull.Value)
                _model.DisplacmentType = byte.Parse(iDataReader["DisplacmentType"].ToString());
            _model.FormulaCode = iDataReader["FormulaCode"].ToString();
            _model.FormulaName = iDataReader["FormulaName"].ToString();
            if (iDataReader["Amount"] != DBNull.Value)
                _model.Amount = decimal.Parse(iDataReader["Amount"].ToString());
            if (iDataReader["GSaleRequestID"] != DBNull.Value)
                _model.GSaleRequestID = new Guid(iDataReader["GSaleRequestID"].ToString());
            _model.SaleRequestNo = iDataReader["SaleRequestNo"].ToString();
            _model.SaleReqCustName = iDataReader["SaleReqCustName"].ToString();
            if (iDataReader["CenterProjectId1"] != DBNull.Value)
                _model.CenterProjectId1 = new Guid(iDataReader["CenterProjectId1"].ToString());
            _model.VcpCode1 = iDataReader["VcpCode1"].ToString();
            _model.VcpName1 = iDataReader["VcpName1"].ToString();
            if (iDataReader["CenterProjectId2"] != DBNull.Value)
                _model.CenterProjectId2 = new Guid(iDataReader["CenterProjectId2"].ToString());
            _model.VcpCode2 = iDataReader["VcpCode2"].ToString();
            _model.VcpName2 = iDataReader["VcpName2"].ToString();
            if (iDataReader["MasrafUnitId"] != DBNull.Value)
                _model.MasrafUnitId = new Guid(iDataReader["MasrafUnitId"].ToString());
            _model.MasrafUnitCode = iDataReader["MasrafUnitCode"].ToString();
            _model.MasrafUnitName = iDataReader["MasrafUnitName"].ToString();
            return _model;
        }
        /// <summary>
        /// Adds a detail row under GFPCMasterID and returns its key. The key is the first column of
        /// the first row the procedure returns, read with ExecuteScalar and parsed into a Guid from
        /// its string form. If no row comes back, ExecuteScalar gives null and the ToString call
        /// throws, but the finally block still releases the connection.
        /// </summary>
        public static Guid Insert(Guid GFPCMasterID, string operationNo, byte operationTypeCode, string description, Guid GFormulaID, string executeTime, decimal displacmentAmount, byte displacmentType, Guid GSaleRequestID, Guid CenterProjectId1, Guid CenterProjectId2, Guid MasrafUnitId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand _SqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            _SqlCommand.CommandText = "usp_FPCDetailInsert";
            _SqlCommand.CommandType = CommandType.StoredProcedure;
            _SqlCommand.Parameters.AddWithValue("@GFPCMasterID", GFPCMasterID);
            _SqlCommand.Parameters.AddWithValue("@OperationNo", operationNo);
            _SqlCommand.Parameters.AddWithValue("@OperationTypeCode", operationTypeCode);
            _SqlCommand.Parameters.AddWithValue("@Description", description);
            // Guid.Empty (new Guid()) means no formula and is sent as NULL. For example, an
            // operation with no linked formula passes Guid.Empty and the row gets a NULL
            // GFormulaID.
            if (GFormulaID == new Guid())
                _SqlCommand.Parameters.AddWithValue("@GFormulaID", DBNull.Value);
            else
                _SqlCommand.Parameters.AddWithValue("@GFormulaID", GFormulaID);
            // Only the exact empty string maps to NULL; any other text, including whitespace, is
            // sent as given.
            if (executeTime == "")
                _SqlCommand.Parameters.AddWithValue("@ExecuteTime", DBNull.Value);
            else
                _SqlCommand.Parameters.AddWithValue("@ExecuteTime", executeTime);
            _SqlCommand.Parameters.AddWithValue("@DisplacmentAmount", displacmentAmount);
            _SqlCommand.Parameters.AddWithValue("@DisplacmentType", displacmentType);
            // Unlike GFormulaID, these four ids are sent as given, so Guid.Empty reaches the
            // procedure as a real value rather than as NULL.
            _SqlCommand.Parameters.AddWithValue("@GSaleRequestID", GSaleRequestID);
            _SqlCommand.Parameters.AddWithValue("@CenterProjectId1", CenterProjectId1);
            _SqlCommand.Parameters.AddWithValue("@CenterProjectId2", CenterProjectId2);
            _SqlCommand.Parameters.AddWithValue("@MasrafUnitId", MasrafUnitId);
            Guid NewGuid;
            try
            {
                NewGuid = new Guid(_SqlCommand.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(_SqlCommand.Connection, sqlTran);
            }
            return NewGuid;
        }
        /// <summary>
        /// Returns the row with the given GFPCDetailID, or null when the procedure returns no row.
        /// If it returns several, only the first is mapped.
        /// </summary>
        public static FPCDetailModel Select(Guid GFPCDetailID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            FPCDetailModel _result = null;
            SqlCommand _SqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            _SqlCommand.CommandText = "usp_FPCDetailSelect";
            _SqlCommand.CommandType = CommandType.StoredProcedure;
            _SqlCommand.Parameters.AddWithValue("@GFPCDetailID", GFPCDetailID);
            // The reader is closed before the connection is released.
            IDataReader _IDataReader = _SqlCommand.ExecuteReader();
            if (_IDataReader.Read())
                _result = ConvertDataRowToObject(_IDataReader);
            _IDataReader.Close();
            DorsanexConnectionManager.CloseConnection(_SqlCommand.Connection, sqlTran);
            return _result;
        }
        /// <summary>
        /// Maps every row usp_FPCDetailSelectAll returns, one at a time while the reader is open.
        /// An empty result gives an empty list, not null.
        /// </summary>
        public static List<FPCDetailModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand _SqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            _SqlCommand.CommandText = "usp_FPCDetailSelectAll";
            _SqlCommand.CommandType = CommandType.StoredProcedure;
            List<FPCDetailModel> _result = new List<FPCDetailModel>();
            IDataReader _IDataReader = _SqlCommand.ExecuteReader();
            while (_IDataReader.Read())
            {
                _result.Add(ConvertDataRowToObject(_IDataReader));
            }
            _IDataReader.Close();
            DorsanexConnectionManager.CloseConnection(_SqlCommand.Connection, sqlTran);
            return _result;
        }
        /// <summary>
        /// Same pattern as SelectAll, limited to the detail rows of one master record, kept in the
        /// order the reader yields them.
        /// </summary>
        public static List<FPCDetailModel> SelectAllByFPCMasterID(Guid GFPCMasterID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand _SqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            _SqlCommand.CommandText = "usp_FPCDetailSelectAllByFPCMasterID";
            _SqlCommand.CommandType = CommandType.StoredProcedure;
            _SqlCommand.Parameters.AddWithValue("@GFPCMasterID", GFPCMasterID);
            List<FPCDetailModel> _result = new List<FPCDetailModel>();
            IDataReader _IDataReader = _SqlCommand.ExecuteReader();
            while (_IDataReader.Read())
            {
                _result.Add(ConvertDataRowToObject(_IDataReader));
            }
            _IDataReader.Close();
            DorsanexConnectionManager.CloseConnection(_SqlCommand.Connection, sqlTran);
            return _result;
        }
        /// <summary>
        /// Rewrites the detail row identified by GFPCDetailID, using the same NULL rules as Insert
        /// for GFormulaID and executeTime. It has no parameters for the sale request, the two
        /// center project ids or MasrafUnitId, so this call sends no values for those columns.
        /// </summary>
        public static void Update(Guid GFPCDetailID, Guid GFPCMasterID, string operationNo, byte operationTypeCode, string description, Guid GFormulaID, string executeTime, decimal displacmentAmount, byte displacmentType, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand _SqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            _SqlCommand.CommandText = "usp_FPCDetailUpdate";
            _SqlCommand.CommandType = CommandType.StoredProcedure;
            _SqlCommand.Parameters.AddWithValue("@GFPCDetailID", GFPCDetailID);
            _SqlCommand.Parameters.AddWithValue("@GFPCMasterID", GFPCMasterID);
            _SqlCommand.Parameters.AddWithValue("@OperationNo", operationNo);
            _SqlCommand.Parameters.AddWithValue("@OperationTypeCode", operationTypeCode);
            _SqlCommand.Parameters.AddWithValue("@Description", description);
            if (GFormulaID == new Guid())
                _SqlCommand.Parameters.AddWithValue("@GFormulaID", DBNull.Value);
            else
                _SqlCommand.Parameters.AddWithValue("@GFormulaID", GFormulaID);
            if (executeTime == "")
                _SqlCommand.Parameters.AddWithValue("@ExecuteTime", DBNull.Value);
            else
                _SqlCommand.Parameters.AddWithValue("@ExecuteTime", executeTime);
            _SqlCommand.Parameters.AddWithValue("@DisplacmentAmount", displacmentAmount);
            _SqlCommand.Parameters.AddWithValue("@DisplacmentType", displacmentType);
            try
            {
                _SqlCommand.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(_SqlCommand.Connection, sqlTran);
            }
        }
        /// <summary>
        /// Removes the single row with the given GFPCDetailID through usp_FPCDetailDelete.
        /// </summary>
        public static void Delete(Guid GFPCDetailID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand _SqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            _SqlCommand.CommandText = "usp_FPCDetailDelete";
            _SqlCommand.CommandType = CommandType.StoredProcedure;
            _SqlCommand.Parameters.AddWithValue("@GFPCDetailID", GFPCDetailID);
            _SqlCommand.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(_SqlCommand.Connection, sqlTran);
        }
        /// <summary>
        /// Removes every detail row that belongs to the given master record in one procedure call.
        /// </summary>
        public static void DeleteByMasterID(Guid GFPcMasterID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand _SqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            _SqlCommand.CommandText = "usp_FPCDetailDeleteByMasterID";
            _SqlCommand.CommandType = CommandType.StoredProcedure;
            _SqlCommand.Parameters.AddWithValue("@GFPcMasterID", GFPcMasterID);
            _SqlCommand.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(_SqlCommand.Connection, sqlTran);
        }
    }
}
