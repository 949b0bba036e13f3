/*
 * Reads and writes production formula records and their estimate prices in SQL Server. It maps
 * result rows to FormulaModel and maps model fields to command parameters. Each public method gets
 * a command from DorsanexConnectionManager.ConfigureCommand, using the optional connection,
 * transaction and database name. It then runs one stored procedure or inline SQL text, or a short
 * series of statements in UpdateEstimate, and hands the connection back through CloseConnection
 * with the same transaction. Most read methods pass rows through ConvertDataRowToObject, so their
 * queries must return every column it reads, while the write methods send unset optional Guids as
 * database NULL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DORSANEX.CommonLibrary;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Static data-access methods for the Formula table and its cost-estimate columns; the class
    /// holds no state, so calls share nothing except the connection and transaction the caller
    /// passes in.
    /// </summary>
    public sealed class FormulaDAL
    {
        #region " Private Methods "

        /// <summary>
        /// Maps the reader's current row to a new FormulaModel; the caller must have called Read
        /// and got true, and the result set must contain every column named below, or the reader's
        /// indexer throws IndexOutOfRangeException.
        /// </summary>
        private static FormulaModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var m_Formula = new FormulaModel();

            // Id and numeric columns that can be NULL are checked against DBNull first; when a
            // value is NULL the field is left at FormulaModel's own default.
            if (iDataReader["FormulaId"] != DBNull.Value)
                m_Formula.FormulaId = int.Parse(iDataReader["FormulaId"].ToString());
            if (iDataReader["GFormulaId"] != DBNull.Value)
                m_Formula.GFormulaId = new Guid(iDataReader["GFormulaId"].ToString());
            // Text columns need no guard because DBNull.ToString() returns an empty string, so a
            // NULL code, name, date or description becomes "" in the model.
            m_Formula.FormulaCode = iDataReader["FormulaCode"].ToString();
            m_Formula.FormulaName = iDataReader["FormulaName"].ToString();
            m_Formula.FormulaDate = iDataReader["FormulaDate"].ToString();
            m_Formula.FormulaDesc = iDataReader["FormulaDesc"].ToString();
            m_Formula.FaniNo = iDataReader["FaniNo"].ToString();
            if (iDataReader["GInvID"] != DBNull.Value) m_Formula.GInvID = new Guid(iDataReader["GInvId"].ToString());
            if (iDataReader["GProductId"] != DBNull.Value)
                m_Formula.GProductId = new Guid(iDataReader["GProductId"].ToString());
            if (iDataReader["GProductionOrderId"] != DBNull.Value)
                m_Formula.GProductionOrderId = new Guid(iDataReader["GProductionOrderId"].ToString());
            m_Formula.OrderNo = iDataReader["OrderNo"].ToString();
            if (iDataReader["GCustomerID"] != DBNull.Value)
                m_Formula.GCustomerID = new Guid(iDataReader["GCustomerID"].ToString());
            m_Formula.CustNo = iDataReader["CustNo"].ToString();
            m_Formula.CustName = iDataReader["CustName"].ToString();
            if (iDataReader["Amount"] != DBNull.Value)
                m_Formula.Amount = decimal.Parse(iDataReader["Amount"].ToString());
            // FormulaStatusCode has no DBNull guard: a NULL status becomes "" and byte.Parse
            // throws FormatException, so the column must be non-null, and values outside 0 to 255
            // also throw.
            m_Formula.FormulaStatusCode = byte.Parse(iDataReader["FormulaStatusCode"].ToString());
            m_Formula.InvCode = iDataReader["InvCode"].ToString();
            m_Formula.InvName = iDataReader["InvName"].ToString();
            // Product columns arrive under tblKala's names (Vahed1, KalaNo, KalaName, Scale) and
            // are stored under the model's Product* names.
            m_Formula.ProductUnit = iDataReader["Vahed1"].ToString();
            m_Formula.ProductCode = iDataReader["KalaNo"].ToString();
            m_Formula.ProductName = iDataReader["KalaName"].ToString();
            // The queries select SCALE in upper case; the reader's name lookup falls back to a
            // case-insensitive match, so "Scale" still finds it.
            if (iDataReader["Scale"] != DBNull.Value)
                m_Formula.ProductScale = int.Parse(iDataReader["Scale"].ToString());
            if (iDataReader["GKalaSecUnitID"] != DBNull.Value)
                m_Formula.GKalaSecUnitID = new Guid(iDataReader["GKalaSecUnitID"].ToString());
            m_Formula.SecUnitName = iDataReader["SecUnitName"].ToString();
            if (iDataReader["SecUnitQuantity"] != DBNull.Value)
                m_Formula.SecUnitQuantity = decimal.Parse(iDataReader["SecUnitQuantity"].ToString());
            // GLastProductId is optional; it drives the second tblKala join whose LastProduct*
            // columns are read further down.
            if (iDataReader["GLastProductId"] != DBNull.Value)
                m_Formula.GLastProductId = new Guid(iDataReader["GLastProductId"].ToString());
            if (iDataReader["MasrafUnitId"] != DBNull.Value)
                m_Formula.MasrafUnitId = new Guid(iDataReader["MasrafUnitId"].ToString());
            m_Formula.MasrafUnitCode = iDataReader["MasrafUnitCode"].ToString();
            m_Formula.MasrafUnitName = iDataReader["MasrafUnitName"].ToString();
            if (iDataReader["GSaleRequestID"] != DBNull.Value)
                m_Formula.GSaleRequestID = new Guid(iDataReader["GSaleRequestID"].ToString());
            m_Formula.SaleRequestNo = iDataReader["SaleRequestNo"].ToString();
            m_Formula.SaleReqCustName = iDataReader["SaleReqCustName"].ToString();
            // The two center-project ids and their code and name pairs come from two separate
            // joins to View_CenterProjects, so each pair is filled or empty independently of the
            // other.
            if (iDataReader["CenterProjectId1"] != DBNull.Value)
                m_Formula.CenterProjectId1 = new Guid(iDataReader["CenterProjectId1"].ToString());
            m_Formula.VcpCode1 = iDataReader["VcpCode1"].ToString();
            m_Formula.VcpName1 = iDataReader["VcpName1"].ToString();
            if (iDataReader["CenterProjectId2"] != DBNull.Value)
                m_Formula.CenterProjectId2 = new Guid(iDataReader["CenterProjectId2"].ToString());
            m_Formula.VcpCode2 = iDataReader["VcpCode2"].ToString();
            m_Formula.VcpName2 = iDataReader["VcpName2"].ToString();

            // LastProduct* columns come from the left-joined LastProduct alias; when
            // GLastProductId is NULL they are NULL too and end up as empty strings.
            m_Formula.LastProductCode = iDataReader["LastProductCode"].ToString();
            m_Formula.LastProductFaniNo = iDataReader["LastProductFaniNo"].ToString();
            m_Formula.LastProductName = iDataReader["LastProductName"].ToString();
            m_Formula.LastProductVahed = iDataReader["LastProductVahed"].ToString();

            return m_Formula;
        }

        #endregion

        #region " Public Methods "

        /// <summary>
        /// Insert Formula To Database
        /// </summary>
        /// <param name="Formula"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>
        /// <param name="DatabaseName"></param>
        /// <returns></returns>
        public static Guid Insert(FormulaModel Formula, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            // ConfigureCommand supplies the command. Everything after it only sets the text,
            // command type and parameters on that command.
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_FormulaInsert";
            command.CommandType = CommandType.StoredProcedure;
            // Parameters are bound by name to the stored procedure, so their order here need not
            // match the procedure's declared order.
            command.Parameters.AddWithValue("@FormulaCode", Formula.FormulaCode);
            command.Parameters.AddWithValue("@FormulaName", Formula.FormulaName);
            command.Parameters.AddWithValue("@FormulaDesc", Formula.FormulaDesc);
            command.Parameters.AddWithValue("@FormulaDate", Formula.FormulaDate);
            // GInvID and GProductId are always sent as values; an unset Guid.Empty here is passed
            // as a value, not as NULL.
            command.Parameters.AddWithValue("@GInvID", Formula.GInvID);
            command.Parameters.AddWithValue("@GProductId", Formula.GProductId);
            // Optional links use Guid.Empty to mean "not set" and are sent as DBNull.Value, so the
            // stored column is NULL. On read, the DBNull checks in ConvertDataRowToObject leave
            // the field at Guid.Empty again, so the two sides agree.
            if (Formula.GProductionOrderId == default(Guid))
                command.Parameters.AddWithValue("@GProductionOrderId", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GProductionOrderId", Formula.GProductionOrderId);
            if (Formula.GCustomerID == default(Guid))
                command.Parameters.AddWithValue("@GCustomerID", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GCustomerID", Formula.GCustomerID);
            if (Formula.GLastProductId == default(Guid))
                command.Parameters.AddWithValue("@GLastProductId", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GLastProductId", Formula.GLastProductId);
            if (Formula.GSaleRequestID == default(Guid))
                command.Parameters.AddWithValue("@GSaleRequestID", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GSaleRequestID", Formula.GSaleRequestID);
            if (Formula.CenterProjectId1 == default(Guid))
                command.Parameters.AddWithValue("@CenterProjectId1", DBNull.Value);
            else
                command.Parameters.AddWithValue("@CenterProjectId1", Formula.CenterProjectId1);
            if (Formula.CenterProjectId2 == default(Guid))
                command.Parameters.AddWithValue("@CenterProjectId2", DBNull.Value);
            else
                command.Parameters.AddWithValue("@CenterProjectId2", Formula.CenterProjectId2);
            if (Formula.MasrafUnitId == default(Guid))
                command.Parameters.AddWithValue("@MasrafUnitId", DBNull.Value);
            else
                command.Parameters.AddWithValue("@MasrafUnitId", Formula.MasrafUnitId);
            // Amount, GKalaSecUnitID, SecUnitQuantity and FormulaStatusCode go through unchanged;
            // unlike the links above, an unset secondary unit is sent as Guid.Empty rather than
            // NULL.
            command.Parameters.AddWithValue("@Amount", Formula.Amount);
            command.Parameters.AddWithValue("@GKalaSecUnitID", Formula.GKalaSecUnitID);
            command.Parameters.AddWithValue("@SecUnitQuantity", Formula.SecUnitQuantity);
            command.Parameters.AddWithValue("@FormulaStatusCode", Formula.FormulaStatusCode);

            // The procedure is expected to return the new GFormulaId as its first column. A null
            // result makes ToString throw, and the connection is still closed.
            Guid GFormulaId;
            try
            {
                GFormulaId = new Guid(command.ExecuteScalar().ToString());
            }
            finally
            {
                // The finally block runs whether or not the scalar call or the Guid parse throws,
                // so the connection is always handed back.
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return GFormulaId;
        }

        /// <summary>
        /// Selecet Formula From Database
        /// </summary>
        /// <param name="GformulaId"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>
        /// <param name="DbName"></param>
        /// <returns></returns>
        public static FormulaModel Select(Guid GformulaId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
            string DbName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DbName);
            // usp_FormulaSelect must return the same column set ConvertDataRowToObject reads,
            // including the joined product, inventory and lookup columns.
            command.CommandText = "usp_FormulaSelect";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GFormulaId", GformulaId);
            var iDataReader = command.ExecuteReader();

            FormulaModel Formula = null;
            // Only the first row is mapped; when the id matches nothing, Read returns false and
            // the method returns null.
            if (iDataReader.Read())
                Formula = ConvertDataRowToObject(iDataReader);
            // The connection is handed back with the caller's transaction after the single row has
            // been mapped.
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return Formula;
        }

        /// <summary>
        /// Selecet All Formulaes
        /// </summary>
        /// <param name="GuCode"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>
        /// <param name="DbName"></param>
        /// <returns></returns>
        public static List<FormulaModel> SelectAll(Guid GuCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
            string DbName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DbName);
            // The inventory and product joins are inner joins, so a formula whose GInvID or
            // GProductId has no match is left out. Every other lookup is a left join whose columns
            // come back NULL when the link is empty. The InvUser inner join plus the GuCode filter
            // keeps only formulas in inventories linked to that user. The OUTER APPLY with TOP 1
            // adds at most one center-base code and name per formula, so it never multiplies rows.
            command.CommandText =
                    @"SELECT dbo.Formula.*, dbo.tblKala.KalaNo, dbo.tblKala.SCALE, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblInv.InvCode, 
    dbo.tblInv.InvName, dbo.tblSecondaryUnits.SecUnitName, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.tblCustomer.Address, dbo.tblCustomer.Phone, dbo.tblCustomer.Mobile, 
    dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, dbo.ProductionOrder.AtfNo, LastProduct.KalaNo AS LastProductCode, LastProduct.KalaName AS LastProductName, 
    LastProduct.vahed1 AS LastProductVahed, LastProduct.FaniNo AS LastProductFaniNo, cbCode, cbName, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, 
    Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM  dbo.Formula INNER JOIN
    dbo.tblInv ON dbo.Formula.GInvID = dbo.tblInv.GInvID INNER JOIN
    dbo.tblKala ON dbo.Formula.GProductId = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.tblKala AS LastProduct ON LastProduct.GKalaID = dbo.Formula.GLastProductId LEFT OUTER JOIN
    dbo.tblCustomer ON dbo.Formula.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
    dbo.ProductionOrder ON dbo.Formula.GProductionOrderId = dbo.ProductionOrder.GProductionOrderId LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.Formula.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID INNER JOIN
    dbo.InvUser ON dbo.Formula.GInvID = dbo.InvUser.GInvID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON Formula.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON Formula.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON Formula.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON Formula.MasrafUnitId = Mu.MasrafUnitId OUTER APPLY (
        SELECT TOP 1 cbCode, cbName FROM dbo.tblCenterBase INNER JOIN dbo.FormulaToCenterBase ON dbo.tblCenterBase.GcbID = dbo.FormulaToCenterBase.GCbId 
            WHERE GFormulaId = dbo.Formula.GFormulaId) AS T1
WHERE InvUser.GuCode = @GuCode";

            // GuCode is the only parameter. A user with no InvUser rows gets an empty list rather
            // than an error.
            command.Parameters.AddWithValue("@GuCode", GuCode);
            var iDataReader = command.ExecuteReader();

            var Formules = new List<FormulaModel>();
            while (iDataReader.Read())
            {
                var m_Formula = ConvertDataRowToObject(iDataReader);
                // cbCode and cbName exist only in this query's select list, so they are read here
                // rather than in the shared mapper; a formula with no center base gets empty
                // strings.
                m_Formula.CbCode = iDataReader["cbCode"].ToString();
                m_Formula.CbName = iDataReader["cbName"].ToString();
                Formules.Add(m_Formula);
            }

            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return Formules;
        }

        /// <summary>
        /// Update Formula To Database
        /// </summary>
        /// <param name="Formula"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>
        /// <param name="DatabaseName"></param>
        public static void Update(FormulaModel Formula, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = "usp_FormulaUpdate";
            command.CommandType = CommandType.StoredProcedure;
            // The row is located by GFormulaId, which Insert does not send, so the model must
            // carry the id returned by Insert or read back by a Select method.
            command.Parameters.AddWithValue("@GFormulaId", Formula.GFormulaId);
            command.Parameters.AddWithValue("@FormulaCode", Formula.FormulaCode);
            command.Parameters.AddWithValue("@FormulaName", Formula.FormulaName);
            command.Parameters.AddWithValue("@FormulaDate", Formula.FormulaDate);
            command.Parameters.AddWithValue("@FormulaDesc", Formula.FormulaDesc);
            command.Parameters.AddWithValue("@GInvID", Formula.GInvID);
            command.Parameters.AddWithValue("@GProductId", Formula.GProductId);
            // Same rule as Insert: a Guid.Empty optional link is written as NULL and clears any
            // link the row had before.
            if (Formula.GProductionOrderId == default(Guid))
                command.Parameters.AddWithValue("@GProductionOrderId", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GProductionOrderId", Formula.GProductionOrderId);
            if (Formula.GLastProductId == default(Guid))
                command.Parameters.AddWithValue("@GLastProductId", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GLastProductId", Formula.GLastProductId);
            if (Formula.GCustomerID == default(Guid))
                command.Parameters.AddWithValue("@GCustomerID", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GCustomerID", Formula.GCustomerID);
            // Amount, secondary unit, quantity and status are always sent, so the model must hold
            // their current values, not just changed ones.
            command.Parameters.AddWithValue("@Amount", Formula.Amount);
            command.Parameters.AddWithValue("@GKalaSecUnitID", Formula.GKalaSecUnitID);
            command.Parameters.AddWithValue("@SecUnitQuantity", Formula.SecUnitQuantity);
            command.Parameters.AddWithValue("@FormulaStatusCode", Formula.FormulaStatusCode);

            // The remaining optional links follow the same NULL rule. Their position after the
            // status parameter does not matter because binding is by name.
            if (Formula.GSaleRequestID == default(Guid))
                command.Parameters.AddWithValue("@GSaleRequestID", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GSaleRequestID", Formula.GSaleRequestID);
            if (Formula.CenterProjectId1 == default(Guid))
                command.Parameters.AddWithValue("@CenterProjectId1", DBNull.Value);
            else
                command.Parameters.AddWithValue("@CenterProjectId1", Formula.CenterProjectId1);
            if (Formula.CenterProjectId2 == default(Guid))
                command.Parameters.AddWithValue("@CenterProjectId2", DBNull.Value);
            else
                command.Parameters.AddWithValue("@CenterProjectId2", Formula.CenterProjectId2);
            if (Formula.MasrafUnitId == default(Guid))
                command.Parameters.AddWithValue("@MasrafUnitId", DBNull.Value);
            else
                command.Parameters.AddWithValue("@MasrafUnitId", Formula.MasrafUnitId);
            // The affected-row count is discarded, so an unmatched GFormulaId completes without an
            // exception.
            command.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }

        /// <summary>
        /// Delete Formula From Database
        /// </summary>
        /// <param name="GformulaId"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>
        /// <param name="DatabaseName"></param>
        public static void Delete(Guid GformulaId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Removes the formula by id through usp_FormulaDelete; no count or result is returned
            // to the caller.
            command.CommandText = "usp_FormulaDelete";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GFormulaId", GformulaId);
            command.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }

        /// <summary>
        /// Select Formula By Code From Database
        /// </summary>
        /// <param name="FormulaCode"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>
        /// <param name="DatabaseName"></param>
        /// <returns></returns>
        public static FormulaModel SelectByFormulaCode(string FormulaCode, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Uses the same joins as SelectAll but has no InvUser filter and no center-base OUTER
            // APPLY. The code is therefore looked up across every inventory, and CbCode and CbName
            // stay unset.
            command.CommandText =
                @"SELECT  dbo.Formula.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.SCALE, dbo.tblKala.vahed1, dbo.tblInv.InvCode, 
    dbo.tblKala.FaniNo, dbo.tblInv.InvName, dbo.ProductionOrder.AtfNo, dbo.tblSecondaryUnits.SecUnitName, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, 
    dbo.tblCustomer.Address, dbo.tblCustomer.Phone, dbo.tblCustomer.Mobile, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, 
    LastProduct.KalaNo AS LastProductCode, LastProduct.KalaName AS LastProductName, LastProduct.vahed1 AS LastProductVahed, 
    LastProduct.FaniNo AS LastProductFaniNo, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, 
    Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM  dbo.Formula INNER JOIN
    dbo.tblInv ON dbo.Formula.GInvID = dbo.tblInv.GInvID INNER JOIN
    dbo.tblKala ON dbo.Formula.GProductId = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.tblKala AS LastProduct ON LastProduct.GKalaID = dbo.Formula.GLastProductId LEFT OUTER JOIN
    dbo.tblCustomer ON dbo.Formula.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
    dbo.ProductionOrder ON dbo.Formula.GProductionOrderId = dbo.ProductionOrder.GProductionOrderId LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.Formula.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON Formula.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON Formula.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON Formula.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON Formula.MasrafUnitId = Mu.MasrafUnitId
WHERE [FormulaCode] = @FormulaCode";

            // FormulaCode is matched exactly as passed; the comparison rules come from the
            // column's collation on the server.
            command.Parameters.AddWithValue("@FormulaCode", FormulaCode);
            var iDataReader = command.ExecuteReader();

            FormulaModel formula = null;
            // Only the first returned row is mapped; the method returns null when no formula has
            // this code.
            if (iDataReader.Read())
                formula = ConvertDataRowToObject(iDataReader);
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return formula;
        }

        /// <summary>
        /// Select All MainProduct From Database
        /// </summary>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>
        /// <param name="DatabaseName"></param>
        /// <returns></returns>
        public static List<FormulaModel> SelectAllMainProduct(SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Returns every formula whose product row has InvKalaTypeID = 1. There is no user or
            // inventory filter and no parameters, and there is no center-base data.
            command.CommandText =
                    @"SELECT  dbo.Formula.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.SCALE, dbo.tblKala.vahed1, 
    dbo.tblKala.FaniNo, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.ProductionOrder.AtfNo, dbo.tblSecondaryUnits.SecUnitName, 
    dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.tblCustomer.Address, dbo.tblCustomer.Phone, dbo.tblCustomer.Mobile, 
    dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, LastProduct.KalaNo AS LastProductCode, LastProduct.KalaName AS LastProductName, 
    LastProduct.vahed1 AS LastProductVahed, LastProduct.FaniNo AS LastProductFaniNo, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, 
    Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM  dbo.Formula INNER JOIN
    dbo.tblInv ON dbo.Formula.GInvID = dbo.tblInv.GInvID INNER JOIN
    dbo.tblKala ON dbo.Formula.GProductId = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.tblKala AS LastProduct ON LastProduct.GKalaID = dbo.Formula.GLastProductId LEFT OUTER JOIN
    dbo.tblCustomer ON dbo.Formula.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
    dbo.ProductionOrder ON dbo.Formula.GProductionOrderId = dbo.ProductionOrder.GProductionOrderId LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.Formula.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON Formula.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON Formula.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON Formula.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON Formula.MasrafUnitId = Mu.MasrafUnitId
WHERE tblKala.InvKalaTypeID = 1";

            // The command carries no parameters, so the reader is opened on the fixed text as is.
            var iDataReader = command.ExecuteReader();

            var Formules = new List<FormulaModel>();
            while (iDataReader.Read())
                Formules.Add(ConvertDataRowToObject(iDataReader));
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return Formules;
        }

        /// <summary>
        /// Select New Code From Database
        /// </summary>
        /// <param name="GKalaID"></param>
        /// <param name="KalaNo"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>
        /// <param name="DatabaseName"></param>
        /// <returns></returns>
        public static string SelectNewCode(Guid GKalaID, string KalaNo, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // The code is one more than the largest FormulaCode already stored for this product,
            // cast to bigint. A code that is not all digits makes the cast fail inside the query.
            command.CommandText = @"SELECT ISNULL(MAX(CAST(FormulaCode AS bigint)) + 1, 0) AS NewCode
FROM  dbo.Formula 
WHERE GProductId = @GProductId";
            command.Parameters.AddWithValue("@GProductId", GKalaID);
            // "0" is also the value returned when the query or its cast throws, because the empty
            // catch leaves NewCode unchanged.
            string NewCode = "0";
            try
            {
                NewCode = command.ExecuteScalar().ToString();
                // For a product with no formulas the code becomes the product code plus "01", so
                // KalaNo "45" gives "4501". If codes 4501 and 4502 are already stored, MAX gives
                // 4502 and the result is "4503".
                if (NewCode == "0") NewCode = KalaNo + "01";
            }
            catch
            {
            }
            // The connection is handed back after the try/catch, whether the query succeeded or
            // not.
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return NewCode;
        }

        /// <summary>
        /// Select All Formula In MainProduct From Database
        /// </summary>
        /// <param name="GKalaID"></param>
        /// <param name="GFormulaId"></param>
        /// <param name="GuCode"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>
        /// <param name="DatabaseName"></param>
        /// <returns></returns>
        public static List<FormulaModel> SelectAllMainProduct(Guid GKalaID, Guid GFormulaId, Guid GuCode,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Unlike SelectAll, this query also selects InvKalaTypeID, InvKalaTypeName and GcbID,
            // and aliases tblInv as Inv. The rows are limited to one product and to inventories
            // linked to the user. An optional single-formula filter narrows them further.
            command.CommandText =
                    @"SELECT dbo.Formula.*, dbo.tblKala.KalaNo, dbo.tblKala.SCALE, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, Inv.InvCode, Inv.InvName, 
	dbo.tblSecondaryUnits.SecUnitName, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.tblCustomer.Address, dbo.tblCustomer.Phone, dbo.tblCustomer.Mobile, 
    dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, dbo.ProductionOrder.AtfNo, LastProduct.KalaNo AS LastProductCode, LastProduct.KalaName AS LastProductName, 
    LastProduct.vahed1 AS LastProductVahed, LastProduct.FaniNo AS LastProductFaniNo, cbCode, cbName, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, 
    Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, tblKala.InvKalaTypeID, 
	InvKalaTypeName, GcbID
FROM  dbo.Formula INNER JOIN
    dbo.tblInv AS Inv ON dbo.Formula.GInvID = Inv.GInvID INNER JOIN
    dbo.tblKala ON dbo.Formula.GProductId = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.InvKalaType ON dbo.InvKalaType.InvKalaTypeID = dbo.tblKala.InvKalaTypeID LEFT OUTER JOIN
    dbo.tblKala AS LastProduct ON LastProduct.GKalaID = dbo.Formula.GLastProductId LEFT OUTER JOIN
    dbo.tblCustomer ON dbo.Formula.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
    dbo.ProductionOrder ON dbo.Formula.GProductionOrderId = dbo.ProductionOrder.GProductionOrderId LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.Formula.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID INNER JOIN
    dbo.InvUser ON dbo.Formula.GInvID = dbo.InvUser.GInvID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON Formula.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON Formula.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON Formula.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON Formula.MasrafUnitId = Mu.MasrafUnitId OUTER APPLY (
        SELECT TOP 1 cbCode, cbName, tblCenterBase.GcbID FROM dbo.tblCenterBase INNER JOIN dbo.FormulaToCenterBase ON dbo.tblCenterBase.GcbID = dbo.FormulaToCenterBase.GCbId 
            WHERE GFormulaId = dbo.Formula.GFormulaId) AS T1
WHERE tblKala.GKalaID = @GKalaID AND GuCode = @GuCode
    AND (Formula.GFormulaId = @GFormulaId OR @GFormulaId IS NULL)";
            command.Parameters.AddWithValue("@GuCode", GuCode);
            command.Parameters.AddWithValue("@GKalaID", GKalaID);
            // Guid.Empty is sent as NULL, which makes "@GFormulaId IS NULL" true, so every formula
            // for that product and user is returned. A real id narrows the list to that one
            // formula.
            if (GFormulaId == default(Guid))
                command.Parameters.AddWithValue("@GFormulaId", DBNull.Value);
            else
                command.Parameters.AddWithValue("@GFormulaId", GFormulaId);
            var iDataReader = command.ExecuteReader();

            var Formules = new List<FormulaModel>();
            while (iDataReader.Read())
            {
                var formula = ConvertDataRowToObject(iDataReader);
                // AmountScale multiplies the product's scale by the formula amount; for example
                // Scale 1000 and Amount 2.5 give 2500. A NULL Scale leaves ProductScale at the
                // model default before the multiplication.
                formula.AmountScale = formula.ProductScale * formula.Amount;
                // InvKalaTypeID is parsed without a DBNull guard, so a product with a NULL type
                // makes int.Parse throw FormatException.
                formula.InvKalaTypeId = int.Parse(iDataReader["InvKalaTypeID"].ToString());
                formula.InvKalaTypeName = iDataReader["InvKalaTypeName"].ToString();
                // GCbId comes from the OUTER APPLY and is NULL when the formula has no center-base
                // link, which is why it is checked before building the Guid.
                if (iDataReader["GCbId"] != DBNull.Value) formula.GCbId = new Guid(iDataReader["GCbId"].ToString());
                // CbCode and CbName are read by name here; the case-insensitive lookup matches the
                // lower-case cbCode and cbName in the select list.
                formula.CbCode = iDataReader["CbCode"].ToString();
                formula.CbName = iDataReader["CbName"].ToString();
                Formules.Add(formula);
            }

            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return Formules;
        }

        /// <summary>
        /// Selecet Formula From Database
        /// </summary>
        /// <param name="m_GKalaID"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>
        /// <param name="DatabaseName"></param>
        /// <returns></returns>
        public static FormulaModel SelectByProduct(Guid m_GKalaID, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText =
                @"SELECT  dbo.Formula.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.SCALE, dbo.tblKala.vahed1, 
    dbo.tblKala.FaniNo, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.ProductionOrder.AtfNo, dbo.tblSecondaryUnits.SecUnitName, 
    dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.tblCustomer.Address, dbo.tblCustomer.Phone, dbo.tblCustomer.Mobile, 
    dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, LastProduct.KalaNo AS LastProductCode, LastProduct.KalaName AS LastProductName, 
    LastProduct.vahed1 AS LastProductVahed, LastProduct.FaniNo AS LastProductFaniNo, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, 
    Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM  dbo.Formula INNER JOIN
    dbo.tblInv ON dbo.Formula.GInvID = dbo.tblInv.GInvID INNER JOIN
    dbo.tblKala ON dbo.Formula.GProductId = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.tblKala AS LastProduct ON LastProduct.GKalaID = dbo.Formula.GLastProductId LEFT OUTER JOIN
    dbo.tblCustomer ON dbo.Formula.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
    dbo.ProductionOrder ON dbo.Formula.GProductionOrderId = dbo.ProductionOrder.GProductionOrderId LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.Formula.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON Formula.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON Formula.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON Formula.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON Formula.MasrafUnitId = Mu.MasrafUnitId
WHERE tblKala.GKalaID = @GKalaID";

            command.Parameters.AddWithValue("@GKalaID", m_GKalaID);
            var iDataReader = command.ExecuteReader();

            FormulaModel formula = null;
            // The loop reads every row and overwrites formula each time. The method therefore
            // returns the last row sent for this product, or null when there is none.
            while (iDataReader.Read())
                formula = ConvertDataRowToObject(iDataReader);
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return formula;
        }

        /// <summary>
        /// Select All Formula From Database
        /// </summary>
        /// <param name="GuCode"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>
        /// <param name="DatabaseName"></param>
        /// <returns></returns>
        public static List<FormulaModel> SelectAllReport(Guid GuCode, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Selects a reduced column set from View_KalaServiceWithGroup, limited to GroupID = 1
            // and to inventories linked to the user. Many columns the shared mapper needs are
            // absent, so rows are mapped inline here.
            command.CommandText =
                @"SELECT dbo.Formula.FormulaId, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.Formula.FormulaDesc, dbo.Formula.Amount, dbo.Formula.GFormulaId, 
    dbo.Formula.GCompanyID, dbo.Formula.GInvID, dbo.Formula.GProductId, Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, 
    Kala.FaniNo, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.barCode, Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, 
    Kala.name3, Kala.code4, Kala.name4, dbo.tblSecondaryUnits.SecUnitName, Formula.GKalaSecUnitID, Formula.SecUnitQuantity, Formula.FormulaStatusCode, Formula.FormulaDate
FROM  dbo.Formula INNER JOIN
    dbo.tblInv ON dbo.Formula.GInvID = dbo.tblInv.GInvID INNER JOIN
    dbo.View_KalaServiceWithGroup AS Kala ON dbo.Formula.GProductId = Kala.GKalaID INNER JOIN
    dbo.InvUser ON dbo.Formula.GInvID = dbo.InvUser.GInvID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.Formula.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
WHERE GroupID = 1 AND dbo.InvUser.GuCode = @GuCode";
            command.Parameters.AddWithValue("@GuCode", GuCode);
            var iDataReader = command.ExecuteReader();

            var Formules = new List<FormulaModel>();
            while (iDataReader.Read())
            {
                // FormulaId, GFormulaId, GInvId, GProductId, Amount and FormulaStatusCode are
                // parsed without DBNull checks, so each must be non-null in every row. The text
                // and product description columns become empty strings when NULL.
                var m_Formula = new FormulaModel()
                {
                    FormulaId = int.Parse(iDataReader["FormulaId"].ToString()),
                    GFormulaId = new Guid(iDataReader["GFormulaId"].ToString()),
                    FormulaCode = iDataReader["FormulaCode"].ToString(),
                    FormulaName = iDataReader["FormulaName"].ToString(),
                    FormulaDate = iDataReader["FormulaDate"].ToString(),
                    FormulaDesc = iDataReader["FormulaDesc"].ToString(),
                    GInvID = new Guid(iDataReader["GInvId"].ToString()),
                    GProductId = new Guid(iDataReader["GProductId"].ToString()),
                    Amount = decimal.Parse(iDataReader["Amount"].ToString()),
                    FormulaStatusCode = byte.Parse(iDataReader["FormulaStatusCode"].ToString()),
                    InvName = iDataReader["InvName"].ToString(),
                    ProductUnit = iDataReader["Vahed1"].ToString(),
                    ProductCode = iDataReader["KalaNo"].ToString(),
                    ProductName = iDataReader["KalaName"].ToString(),
                    FaniNo = iDataReader["FaniNo"].ToString(),
                    KalaDesc = iDataReader["KalaDesc"].ToString(),
                    KalaDesc2 = iDataReader["KalaDesc2"].ToString(),
                    KalaDesc3 = iDataReader["KalaDesc3"].ToString(),
                    KalaDesc4 = iDataReader["KalaDesc4"].ToString(),
                    barCode = iDataReader["barCode"].ToString(),
                    code1 = iDataReader["code1"].ToString(),
                    name1 = iDataReader["Name1"].ToString(),
                    code2 = iDataReader["code2"].ToString(),
                    name2 = iDataReader["Name2"].ToString(),
                    code3 = iDataReader["code3"].ToString(),
                    name3 = iDataReader["Name3"].ToString(),
                    code4 = iDataReader["code4"].ToString(),
                    name4 = iDataReader["Name4"].ToString()
                };
                // The secondary unit comes from a left join and may be NULL, so its id and
                // quantity keep the same guards the shared mapper uses.
                if (iDataReader["GKalaSecUnitID"] != DBNull.Value)
                    m_Formula.GKalaSecUnitID = new Guid(iDataReader["GKalaSecUnitID"].ToString());
                m_Formula.SecUnitName = iDataReader["SecUnitName"].ToString();
                if (iDataReader["SecUnitQuantity"] != DBNull.Value)
                    m_Formula.SecUnitQuantity = decimal.Parse(iDataReader["SecUnitQuantity"].ToString());
                Formules.Add(m_Formula);
            }
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return Formules;
        }

        /// <summary>
        /// Query If Formule Is Duplicate
        /// </summary>
        /// <param name="FormulaCode"></param>
        /// <param name="GFormulaId"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>
        /// <param name="DatabaseName"></param>
        /// <returns></returns>
        public static bool IsDuplicate(string FormulaCode, Guid GFormulaId, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // SELECT TOP 1 1 yields the constant 1 when some other formula, with a different
            // GFormulaId, already uses this code, and no row otherwise.
            command.CommandText = @"SELECT TOP 1 1 FROM [Formula] WHERE [FormulaCode] = @FormulaCode AND [GFormulaId] <> @GFormulaId";

            command.Parameters.AddWithValue("@FormulaCode", FormulaCode);
            // Passing the formula's own id excludes its own row. If formula A holds code 1001,
            // IsDuplicate("1001", A's id) is false, while the same call with any other id is true.
            command.Parameters.AddWithValue("@GFormulaId", GFormulaId);
            var dur = command.ExecuteScalar();
            var Result = false;
            // ExecuteScalar returns null when no row matches, so the null test must come before
            // ToString.
            if (dur != null && dur.ToString() == "1")
                Result = true;
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return Result;
        }

        /// <summary>
        /// Select All Formula In MainProduct From Database
        /// </summary>
        /// <param name="GuCode"></param>
        /// <param name="FormulaStatusCode"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>
        /// <param name="DbName"></param>
        /// <returns></returns>
        public static List<FormulaModel> SelectAllByStatus(Guid GuCode, byte FormulaStatusCode, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DbName = "")
        {
            // Same query text as SelectAll with an extra filter on FormulaStatusCode. The byte
            // parameter is compared directly to the stored status.
            var cm_sqlText = @"SELECT dbo.Formula.*, dbo.tblKala.KalaNo, dbo.tblKala.SCALE, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblInv.InvCode, 
    dbo.tblInv.InvName, dbo.tblSecondaryUnits.SecUnitName, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.tblCustomer.Address, dbo.tblCustomer.Phone, dbo.tblCustomer.Mobile, 
    dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, dbo.ProductionOrder.AtfNo, LastProduct.KalaNo AS LastProductCode, LastProduct.KalaName AS LastProductName, 
    LastProduct.vahed1 AS LastProductVahed, LastProduct.FaniNo AS LastProductFaniNo, cbCode, cbName, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, 
    Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM  dbo.Formula INNER JOIN
    dbo.tblInv ON dbo.Formula.GInvID = dbo.tblInv.GInvID INNER JOIN
    dbo.tblKala ON dbo.Formula.GProductId = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.tblKala AS LastProduct ON LastProduct.GKalaID = dbo.Formula.GLastProductId LEFT OUTER JOIN
    dbo.tblCustomer ON dbo.Formula.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
    dbo.ProductionOrder ON dbo.Formula.GProductionOrderId = dbo.ProductionOrder.GProductionOrderId LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.Formula.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID INNER JOIN
    dbo.InvUser ON dbo.Formula.GInvID = dbo.InvUser.GInvID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON Formula.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON Formula.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON Formula.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON Formula.MasrafUnitId = Mu.MasrafUnitId OUTER APPLY (
        SELECT TOP 1 cbCode, cbName FROM dbo.tblCenterBase INNER JOIN dbo.FormulaToCenterBase ON dbo.tblCenterBase.GcbID = dbo.FormulaToCenterBase.GCbId 
            WHERE GFormulaId = dbo.Formula.GFormulaId) AS T1
WHERE InvUser.GuCode = @GuCode AND Formula.FormulaStatusCode = @FormulaStatusCode";
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DbName);
            command.CommandText = cm_sqlText;

            command.Parameters.AddWithValue("@GuCode", GuCode);
            command.Parameters.AddWithValue("@FormulaStatusCode", FormulaStatusCode);

            var iDataReader = command.ExecuteReader();

            var Formules = new List<FormulaModel>();
            while (iDataReader.Read())
            {
                var m_Formula = ConvertDataRowToObject(iDataReader);
                // As in SelectAll, the center-base code and name come from the OUTER APPLY columns
                // and are empty strings for a formula with no link.
                m_Formula.CbCode = iDataReader["cbCode"].ToString();
                m_Formula.CbName = iDataReader["cbName"].ToString();
                Formules.Add(m_Formula);
            }

            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return Formules;
        }

        /// <summary>
        /// Update Formula Status To Database
        /// </summary>
        /// <param name="GFormulaId"></param>
        /// <param name="FormulaStatusCode"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>
        /// <param name="DatabaseName"></param>
        public static void UpdateStatus(Guid GFormulaId, byte FormulaStatusCode, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Changes only FormulaStatusCode for the given id and leaves every other column
            // untouched.
            var cm_sqlText = "UPDATE Formula SET FormulaStatusCode = @FormulaStatusCode WHERE GFormulaId = @GFormulaId";
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            command.CommandText = cm_sqlText;
            command.Parameters.AddWithValue("@GFormulaId", GFormulaId);
            command.Parameters.AddWithValue("@FormulaStatusCode", FormulaStatusCode);
            // As with Update, the affected-row count is discarded, so an unknown id completes
            // silently.
            command.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }

        /// <summary>
        /// Selecet Formula From Database
        /// </summary>
        /// <param name="FormulaID"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>
        /// <param name="DatabaseName"></param>
        /// <returns></returns>
        public static DataSet SelectReports(string FormulaID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // Each id in the comma-separated FormulaID becomes its own parameter, and only the
            // generated parameter names are placed in the IN list.
            var idNames = new List<string>();
            foreach (var idPart in (FormulaID ?? string.Empty).Split(','))
            {
                // Surrounding spaces and single quotes are stripped, so "'a', 'b'" and "a,b" give
                // the same ids. Empty pieces, as from "a,,b" or a trailing comma, are skipped.
                var idText = idPart.Trim().Trim('\'').Trim();
                if (idText.Length == 0) continue;
                // Names are numbered by how many ids have been kept so far, so three ids give
                // @FormulaId0, @FormulaId1 and @FormulaId2 even if blank pieces sat between them.
                var paramName = "@FormulaId" + idNames.Count;
                Guid idValue;
                // Text that parses as a Guid is sent typed. Anything else is sent as a string and
                // left to SQL Server's conversion against GFormulaId, and the query fails if it
                // cannot convert.
                if (Guid.TryParse(idText, out idValue))
                    command.Parameters.AddWithValue(paramName, idValue);
                else
                    command.Parameters.AddWithValue(paramName, idText);
                idNames.Add(paramName);
            }
            // With no usable ids the list becomes NULL. IN (NULL) matches no row, so the DataSet
            // comes back with an empty table instead of a syntax error from "IN ()".
            var idList = idNames.Count > 0 ? string.Join(", ", idNames) : "NULL";

            // The result has one row per ingredient: the left join to Ingredients repeats the
            // formula columns for each one, and a formula with no ingredients still appears once
            // with NULL ingredient columns. Headers are aliased for display. The OUTER APPLY adds
            // at most one center-base row with its personnel and machine hours.
            command.CommandText = @"SELECT  FF.GFormulaId, FF.FormulaId, FF.FormulaCode AS [کد فرمول], FF.FormulaName AS [عنوان فرمول], FF.FormulaDesc AS [شرح فرمول], Inv.InvName AS انبار, KL.KalaNo AS [کد محصول], 
    KL.KalaName AS [نام محصول], KL.vahed1 AS واحد, KL.FaniNo AS [شماره فنی], FF.Amount AS [مقدار تولید], SU.SecUnitName AS [واحد 2], FF.SecUnitQuantity AS [مقدار واحد2], 
    POr.OrderNo AS [شماره سفارش], POr.AtfNo AS [عطف سفارش], POr.OrderDate AS [تاریخ سفارش], Cus.CustNo AS [کد مشتری], Cus.CustName AS [نام مشتری], 
    Cus.Address AS آدرس, Cus.Phone AS تلفن, Cus.Mobile AS موبایل, LP.KalaNo AS [کد محصول نهایی], LP.KalaName AS [عنوان محصول نهایی], LP.vahed1 AS [واحد محصول نهایی], 
    LP.FaniNo AS [شماره فنی محصول نهایی], IInv.InvCode AS [کد انبار مواد مصرفی], IInv.InvName AS [نام انبار مواد مصرفی], IngKL.KalaNo AS [کد کالا مواد مصرفی], 
    IngKL.KalaName AS [نام کالا مواد مصرفی], IngKL.vahed1 AS [واحد مواد مصرفی], Ing.Amount AS [مقدار مواد مصرفی], IngKL.FaniNo AS [شماره فنی مواد مصرفی], 
    IngSU.SecUnitName AS [واحد2 مواد مصرفی], Ing.SecUnitQuantity AS [مقدار2 مواد مصرفی], Ing.KalaPercent AS [درصد کالا مواد مصرفی], Ing.KalaStandard AS [استاندارد مواد مصرفی], 
    Ing.KalaLoss AS [پرت مواد مصرفی], Ing.KalaAmount AS [موجودی کالا مواد مصرفی], Ing.IngDesc AS [شرح مواد مصرفی], cbCode AS [کد مرکز هزینه], cbName AS [نام مرکز هزینه], 
    PersonelFunction AS [ساعت کار پرسنل], MachineFunction AS [ساعت کار ماشین], Sr.SaleRequestNo AS [شمااره درخواست], Sr.CustName AS [مشتری درخواست], Mu.MasrafUnitCode  AS [کد واحد مصرف], 
    Vcp1.SubDetailCode AS [کد مرکز هزینه پروژه 1], Vcp1.SubDetailName  AS [نام مرکز هزینه پروژه 1], Vcp2.SubDetailCode  AS [کد مرکز هزینه پروژه 2], 
	Vcp2.SubDetailName  AS [نام مرکز هزینه پروژه 2], Mu.MasrafUnitName AS [نام واحد مصرف], FF.FormulaStatusCode
FROM  dbo.Formula AS FF LEFT OUTER JOIN
    dbo.tblInv AS Inv ON FF.GInvID = Inv.GInvID LEFT OUTER JOIN
    dbo.tblKala AS KL ON FF.GProductId = KL.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS SU ON FF.GKalaSecUnitID = SU.GSecUnitID LEFT OUTER JOIN
    dbo.tblKala AS LP ON LP.GKalaID = FF.GLastProductId LEFT OUTER JOIN
    dbo.Ingredients AS Ing ON FF.GFormulaId = Ing.GFormulaId LEFT OUTER JOIN
    dbo.tblInv AS IInv ON Ing.GInvID = IInv.GInvID LEFT OUTER JOIN
    dbo.tblKala AS IngKL ON IngKL.GKalaID = Ing.GKalaId LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS IngSU ON IngSU.GSecUnitID = Ing.GKalaSecUnitID LEFT OUTER JOIN
    dbo.tblCustomer AS Cus ON FF.GCustomerID = Cus.GCustomerID LEFT OUTER JOIN
    dbo.ProductionOrder AS POr ON FF.GProductionOrderId = POr.GProductionOrderId LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON FF.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON FF.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON FF.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON FF.MasrafUnitId = Mu.MasrafUnitId OUTER APPLY 
	(SELECT TOP 1 PersonelFunction, MachineFunction, cbCode, cbName FROM dbo.FormulaToCenterBase AS FTC INNER JOIN dbo.tblCenterBase AS CB ON CB.GcbID = FTC.GCbId
		WHERE FF.GFormulaId = FTC.GFormulaId) AS CBC
WHERE FF.[GFormulaId] IN (" + idList + ")";

            // The command, including its generated parameters, is filled into a DataSet by the
            // connection helper before the connection is handed back.
            var Dataset = DorsanexConnectionManager.ExecuteDataset(command);
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return Dataset;
        }

        /// <summary>
        /// Writes estimated costs in three stages on one command: first the formula's three totals,
        /// then each ingredient's average and standard unit price, then each center-base link's
        /// four prices. Both lists must be non-null, because foreach over null throws.
        /// </summary>
        public static void UpdateEstimate(FormulaModel formula, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // The first statement writes the formula-level totals; the command text is replaced
            // twice later while the same command object is reused.
            command.CommandText =
                "UPDATE Formula SET EstMavadCost = @EstMavadCost, EstDastmozd = @EstDastmozd, " +
                "EstSarbar = @EstSarbar WHERE GFormulaId = @GFormulaId";
            command.Parameters.AddWithValue("@GFormulaId", formula.GFormulaId);
            command.Parameters.AddWithValue("@EstMavadCost", formula.EstMavadCost);
            command.Parameters.AddWithValue("@EstDastmozd", formula.EstDastmozd);
            command.Parameters.AddWithValue("@EstSarbar", formula.EstSarbar);
            // The formula row is updated before any ingredient, so a failure inside the loops
            // leaves the formula totals written.
            command.ExecuteNonQuery();

            command.CommandText =
                "UPDATE Ingredients SET AvgUnitPrice = @AvgUnitPrice, StdUnitPrice = @StdUnitPrice " +
                "WHERE GIngredientsId = @GIngredientsId";
            foreach (var m_Ingradiant in formula.LstIngredients)
            {
                // Clear removes the previous statement's parameters, so each execution carries
                // only this row's id and prices. On the first pass it drops the formula
                // parameters.
                command.Parameters.Clear();
                command.Parameters.AddWithValue("@GIngredientsId", m_Ingradiant.GIngredientsId);
                command.Parameters.AddWithValue("@AvgUnitPrice", m_Ingradiant.AvgUnitPrice);
                command.Parameters.AddWithValue("@StdUnitPrice", m_Ingradiant.StdUnitPrice);
                command.ExecuteNonQuery();
            }

            // New text for the center-base stage; the first Clear inside this loop removes the
            // last ingredient's parameters before the new names are added.
            command.CommandText =
                "UPDATE FormulaToCenterBase SET Avgprice = @Avgprice, Standardprice = @Standardprice, " +
                "SarbarAvgPrice = @SarbarAvgPrice, SarbarStandardPrice = @SarbarStandardPrice " +
                "WHERE FormulaToCenterBaseId = @FormulaToCenterBaseId";
            foreach (var m_CenterBase in formula.LstFormulaToCenterBase)
            {
                command.Parameters.Clear();
                // FormulaToCenterBaseId identifies the link row, so each iteration touches exactly
                // the rows whose ids the model holds.
                command.Parameters.AddWithValue("@FormulaToCenterBaseId", m_CenterBase.FormulaToCenterBaseId);
                command.Parameters.AddWithValue("@Avgprice", m_CenterBase.Avgprice);
                command.Parameters.AddWithValue("@Standardprice", m_CenterBase.Standardprice);
                command.Parameters.AddWithValue("@SarbarAvgPrice", m_CenterBase.SarbarAvgPrice);
                command.Parameters.AddWithValue("@SarbarStandardPrice", m_CenterBase.SarbarStandardPrice);
                command.ExecuteNonQuery();
            }

            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
        }

        /// <summary>
        /// Reads only the ids and unit prices of a formula's ingredients, in the same shape
        /// UpdateEstimate writes back for each ingredient.
        /// </summary>
        public static List<IngredientsModel> SelectEstimateIngradiant(Guid GFormulaId, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            command.CommandText =
                "Select GIngredientsId, AvgUnitPrice, StdUnitPrice From Ingredients WHERE GFormulaId = @GFormulaId";
            command.Parameters.AddWithValue("@GFormulaId", GFormulaId);
            var iDataReader = command.ExecuteReader();

            var LstEstims = new List<IngredientsModel>();
            while (iDataReader.Read())
            {
                var m_Estim = new IngredientsModel();
                m_Estim.GIngredientsId = new Guid(iDataReader["GIngredientsId"].ToString());
                // Both prices are parsed without DBNull checks, so a NULL price makes
                // decimal.Parse throw FormatException.
                m_Estim.AvgUnitPrice = decimal.Parse(iDataReader["AvgUnitPrice"].ToString());
                m_Estim.StdUnitPrice = decimal.Parse(iDataReader["StdUnitPrice"].ToString());
                LstEstims.Add(m_Estim);
            }

            // The reader is closed before the connection is handed back to the helper.
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return LstEstims;
        }

        /// <summary>
        /// Returns the three estimate totals that UpdateEstimate writes. A missing formula still
        /// yields a new, empty FormulaModel, so a null check cannot tell "no row" from "no
        /// estimates".
        /// </summary>
        public static FormulaModel SelectStdPrice(Guid GFormulaId, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            command.CommandText = "SELECT TOP 1 EstMavadCost, EstDastmozd, EstSarbar From Formula WHERE GFormulaId = @GFormulaId";

            command.Parameters.AddWithValue("@GFormulaId", GFormulaId);
            var iDataReader = command.ExecuteReader();

            var m_Formula = new FormulaModel();
            if (iDataReader.Read())
            {
                // Each total is guarded separately, so a formula with only some estimates filled
                // gets only those fields set.
                if (iDataReader["EstMavadCost"] != DBNull.Value)
                    m_Formula.EstMavadCost = decimal.Parse(iDataReader["EstMavadCost"].ToString());
                if (iDataReader["EstDastmozd"] != DBNull.Value)
                    m_Formula.EstDastmozd = decimal.Parse(iDataReader["EstDastmozd"].ToString());
                if (iDataReader["EstSarbar"] != DBNull.Value)
                    m_Formula.EstSarbar = decimal.Parse(iDataReader["EstSarbar"].ToString());
            }

            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return m_Formula;
        }

        /// <summary>
        /// Looks up a formula by product and inventory and returns only its amount and estimate
        /// totals. It returns null when nothing matches, unlike SelectStdPrice, which returns an
        /// empty model.
        /// </summary>
        public static FormulaModel SelectByProductAndInv(Guid GKalaID, Guid GInvId, SqlConnection sqlcon = null,
            SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var command = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // TOP 1 keeps a single row even if several formulas share the same product and
            // inventory pair.
            command.CommandText = @"SELECT TOP 1 Amount, EstMavadCost, EstDastmozd, EstSarbar From Formula 
WHERE GProductId = @GKalaID AND GInvID = @GInvID";

            command.Parameters.AddWithValue("@GKalaID", GKalaID);
            command.Parameters.AddWithValue("@GInvId", GInvId);
            var iDataReader = command.ExecuteReader();

            FormulaModel m_Formula = null;
            if (iDataReader.Read())
            {
                // The model is created only after a row is found, which is what lets the method
                // return null on no match.
                m_Formula = new FormulaModel();
                if (iDataReader["Amount"] != DBNull.Value)
                    m_Formula.Amount = decimal.Parse(iDataReader["Amount"].ToString());
                if (iDataReader["EstMavadCost"] != DBNull.Value)
                    m_Formula.EstMavadCost = decimal.Parse(iDataReader["EstMavadCost"].ToString());
                if (iDataReader["EstDastmozd"] != DBNull.Value)
                    m_Formula.EstDastmozd = decimal.Parse(iDataReader["EstDastmozd"].ToString());
                if (iDataReader["EstSarbar"] != DBNull.Value)
                    m_Formula.EstSarbar = decimal.Parse(iDataReader["EstSarbar"].ToString());
            }

            // The reader is closed before CloseConnection, matching the other estimate readers.
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            return m_Formula;
        }

        #endregion
    }
}
