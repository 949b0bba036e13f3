/*
 * Stores the links between a formula and a GCbId record as FormulaToCenterBaseModel objects. Each
 * link carries its two function texts, optional sale request, center project and MasrafUnit ids,
 * and four price columns that are only read back. Insert and all reads use
 * usp_FormulaToCenterBase* stored procedures, and every row read is converted by
 * ConvertDataRowToObject. Removing all links of a formula uses an inline parameterized DELETE
 * statement instead of a procedure. On insert, each of the four optional ids is sent as NULL when
 * it equals Guid.Empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;
namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Static data access for FormulaToCenterBase rows. Every method runs on the connection and
    /// transaction passed in, or on one that DorsanexConnectionManager sets up when they are null,
    /// and hands it back through CloseConnection with the same transaction.
    /// </summary>
    public sealed class FormulaToCenterBaseDAL
    {
        private FormulaToCenterBaseDAL()
        {
        }
        /// <summary>
        /// Builds a model from the reader's current row, so the caller must have advanced the
        /// reader with Read. GFormulaToCenterBaseId, FormulaToCenterBaseId, GFormulaId, GCbId and
        /// all four price columns are parsed with no DBNull check. The select procedures must
        /// return non-NULL values there, or the parse throws a FormatException. NULL text columns
        /// come through as empty strings.
        /// </summary>
        private static FormulaToCenterBaseModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            FormulaToCenterBaseModel _model = new FormulaToCenterBaseModel();
            _model.GFormulaToCenterBaseId = new Guid(iDataReader["GFormulaToCenterBaseId"].ToString());
            _model.FormulaToCenterBaseId = int.Parse(iDataReader["FormulaToCenterBaseId"].ToString());
            _model.GFormulaId = new Guid(iDataReader["GFormulaId"].ToString());
            _model.GCbId = new Guid(iDataReader["GCbId"].ToString());
            _model.PersonelFunction = iDataReader["PersonelFunction"].ToString();
            _model.MachineFunction = iDataReader["MachineFunction"].ToString();
            _model.FormulaCode = iDataReader["FormulaCode"].ToString();
            _model.FormulaName = iDataReader["FormulaName"].ToString();
            _model.CbCode = iDataReader["CbCode"].ToString();
            _model.CbName = iDataReader["CbName"].ToString();
            // Only these four ids are treated as optional; a NULL leaves the property as the model
            // was initialised.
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
            _model.Avgprice = decimal.Parse(iDataReader["Avgprice"].ToString());
            _model.Standardprice = decimal.Parse(iDataReader["Standardprice"].ToString());
            _model.SarbarAvgPrice = decimal.Parse(iDataReader["SarbarAvgPrice"].ToString());
            _model.SarbarStandardPrice = decimal.Parse(iDataReader["SarbarStandardPrice"].ToString());
            return _model;
        }
        /// <summary>
        /// Inserts a link built from the model and returns the new key from ExecuteScalar's first
        /// column. The price fields are not sent, and the model's own id fields are neither sent
        /// nor filled in with the returned key.
        /// </summary>
        public static Guid Insert(FormulaToCenterBaseModel FormulaToCenterBase, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand _SqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            _SqlCommand.CommandText = "usp_FormulaToCenterBaseInsert";
            _SqlCommand.CommandType = CommandType.StoredProcedure;
            _SqlCommand.Parameters.AddWithValue("@GFormulaId", FormulaToCenterBase.GFormulaId);
            _SqlCommand.Parameters.AddWithValue("@GCbId", FormulaToCenterBase.GCbId);
            _SqlCommand.Parameters.AddWithValue("@PersonelFunction", FormulaToCenterBase.PersonelFunction);
            _SqlCommand.Parameters.AddWithValue("@MachineFunction", FormulaToCenterBase.MachineFunction);
            // Guid.Empty means not set for each of the four optional links and becomes NULL. For
            // example, a link with no sale request but a real MasrafUnitId sends NULL for
            // @GSaleRequestID and the actual id for @MasrafUnitId.
            if (FormulaToCenterBase.GSaleRequestID == new Guid())
                _SqlCommand.Parameters.AddWithValue("@GSaleRequestID", DBNull.Value);
            else
                _SqlCommand.Parameters.AddWithValue("@GSaleRequestID", FormulaToCenterBase.GSaleRequestID);
            if (FormulaToCenterBase.CenterProjectId1 == new Guid())
                _SqlCommand.Parameters.AddWithValue("@CenterProjectId1", DBNull.Value);
            else
                _SqlCommand.Parameters.AddWithValue("@CenterProjectId1", FormulaToCenterBase.CenterProjectId1);
            if (FormulaToCenterBase.CenterProjectId2 == new Guid())
                _SqlCommand.Parameters.AddWithValue("@CenterProjectId2", DBNull.Value);
            else
                _SqlCommand.Parameters.AddWithValue("@CenterProjectId2", FormulaToCenterBase.CenterProjectId2);
            if (FormulaToCenterBase.MasrafUnitId == new Guid())
                _SqlCommand.Parameters.AddWithValue("@MasrafUnitId", DBNull.Value);
            else
                _SqlCommand.Parameters.AddWithValue("@MasrafUnitId", FormulaToCenterBase.MasrafUnitId);
            // CloseConnection is reached whether or not the call succeeds.
            Guid NewGuid;
            try
            {
                // If the procedure returns no row, ExecuteScalar yields null and ToString throws
                // before any Guid is built.
                NewGuid = new Guid(_SqlCommand.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(_SqlCommand.Connection, sqlTran);
            }
            return NewGuid;
        }
        /// <summary>
        /// Returns the matching link, or null when the procedure returns no row.
        /// </summary>
        public static FormulaToCenterBaseModel Select(Guid GformulaToCenterBaseId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            FormulaToCenterBaseModel _result = null;
            SqlCommand _SqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            _SqlCommand.CommandText = "usp_FormulaToCenterBaseSelect";
            _SqlCommand.CommandType = CommandType.StoredProcedure;
            _SqlCommand.Parameters.AddWithValue("@GFormulaToCenterBaseId", GformulaToCenterBaseId);
            // The reader is closed before CloseConnection, so a connection shared by the
            // caller is free for further commands.
            IDataReader _IDataReader = _SqlCommand.ExecuteReader();
            // Only the first row is mapped, even if the procedure returns more.
            if (_IDataReader.Read())
                _result = ConvertDataRowToObject(_IDataReader);
            _IDataReader.Close();
            DorsanexConnectionManager.CloseConnection(_SqlCommand.Connection, sqlTran);
            return _result;
        }
        /// <summary>
        /// Maps each returned row in turn; an empty result gives an empty list rather than null.
        /// </summary>
        public static List<FormulaToCenterBaseModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand _SqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            _SqlCommand.CommandText = "usp_FormulaToCenterBaseSelectAll";
            _SqlCommand.CommandType = CommandType.StoredProcedure;
            List<FormulaToCenterBaseModel> _result = new List<FormulaToCenterBaseModel>();
            IDataReader _IDataReader = _SqlCommand.ExecuteReader();
            while (_IDataReader.Read())
                _result.Add(ConvertDataRowToObject(_IDataReader));
            _IDataReader.Close();
            DorsanexConnectionManager.CloseConnection(_SqlCommand.Connection, sqlTran);
            return _result;
        }
        /// <summary>
        /// Lists all links of one formula in the order the reader yields them; no rows gives an
        /// empty list.
        /// </summary>
        public static List<FormulaToCenterBaseModel> SelectAllByFormulaId(Guid GFormulaId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand _SqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            _SqlCommand.CommandText = "usp_FormulaToCenterBaseSelectAllByFormulaId";
            _SqlCommand.CommandType = CommandType.StoredProcedure;
            _SqlCommand.Parameters.AddWithValue("@GFormulaId", GFormulaId);
            IDataReader _IDataReader = _SqlCommand.ExecuteReader();
            List<FormulaToCenterBaseModel> _result = new List<FormulaToCenterBaseModel>();
            while (_IDataReader.Read())
                _result.Add(ConvertDataRowToObject(_IDataReader));
            _IDataReader.Close();
            DorsanexConnectionManager.CloseConnection(_SqlCommand.Connection, sqlTran);
            return _result;
        }
        /// <summary>
        /// Removes every link of the formula with an inline parameterized DELETE rather than a
        /// procedure. A formula with no links simply affects zero rows.
        /// </summary>
        public static void DeleteByGFormulaId(Guid GFormulaId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand _SqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            _SqlCommand.CommandText = "DELETE FROM FormulaToCenterBase WHERE GFormulaId = @GFormulaId";
            _SqlCommand.Parameters.AddWithValue("@GFormulaId", GFormulaId);
            _SqlCommand.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(_SqlCommand.Connection, sqlTran);
        }
    }
}
