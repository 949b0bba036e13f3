/*
 * Reads and writes the material lines of a formula through SQL Server: each line names a formula,
 * an item, an amount, an inventory, and optional links such as a sale request, two cost centres
 * and a consumption unit. Every public method follows the same steps: get a command from
 * DorsanexConnectionManager.ConfigureCommand, fill in the parameters, execute, then pass the
 * connection and the caller's transaction to CloseConnection. Two methods read rows through
 * ConvertDataRowToObject. SelectAllByGProductID uses its own inline query and its own field
 * mapping, because its result set has a different shape.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;
using System.Data;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Static data access for formula material lines. Every method takes an optional connection,
    /// transaction and database name and hands them to DorsanexConnectionManager, so a caller can
    /// run several calls inside one transaction.
    /// </summary>
    public sealed class CapsuleDAL
    {
        #region constructors and destructors
        /// <summary>
        /// The private constructor blocks instances, since every member is static.
        /// </summary>
        private CapsuleDAL() { }
        #endregion

        #region private section

        /// <summary>
        /// Builds one model from the reader's current row, so the caller must have already called
        /// Read and got true. Any column name it asks for that is not in the result set makes the
        /// reader throw, so it only fits procedures that return all of these columns.
        /// </summary>
        private static CapsuleModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var Capsule = new CapsuleModel();

            // Numbers are read by turning the value into a string and parsing it. A DBNull value
            // skips the assignment, so the model keeps its default, such as 0 or an empty Guid.
            if (iDataReader["CapsuleId"] != System.DBNull.Value) Capsule.CapsuleId = int.Parse(iDataReader["CapsuleId"].ToString());
            if (iDataReader["GCapsuleId"] != System.DBNull.Value) Capsule.GCapsuleId = new Guid(iDataReader["GCapsuleId"].ToString());
            if (iDataReader["GFormulaId"] != System.DBNull.Value) Capsule.GFormulaId = new Guid(iDataReader["GFormulaId"].ToString());           
            if (iDataReader["GKalaId"] != System.DBNull.Value) Capsule.GKalaId = new Guid(iDataReader["GKalaId"].ToString());
            // decimal.Parse reads back a string that ToString made under the same current culture,
            // so the decimal separator matches.
            if (iDataReader["Amount"] != System.DBNull.Value) Capsule.Amount = decimal.Parse(iDataReader["Amount"].ToString());
            if (iDataReader["GInvID"] != System.DBNull.Value) Capsule.GInvID = new Guid(iDataReader["GInvId"].ToString());
            // Text columns have no DBNull check, and DBNull.ToString() gives an empty string, so a
            // missing name ends up as "" and not null.
            Capsule.InvName = iDataReader["InvName"].ToString();
            Capsule.KalaName = iDataReader["KalaName"].ToString();
            Capsule.KalaNo = iDataReader["KalaNo"].ToString();
            // The item's main unit name comes from the vahed1 column.
            Capsule.KalaUnitName = iDataReader["vahed1"].ToString();

            // Each optional link is read as a pair of steps: its Guid is set only when the column
            // is not null, and its code and name text follow it.
            if (iDataReader["MasrafUnitId"] != System.DBNull.Value) Capsule.MasrafUnitId = new Guid(iDataReader["MasrafUnitId"].ToString());
            Capsule.MasrafUnitCode = iDataReader["MasrafUnitCode"].ToString();
            Capsule.MasrafUnitName = iDataReader["MasrafUnitName"].ToString();

            if (iDataReader["GSaleRequestID"] != System.DBNull.Value) Capsule.GSaleRequestID = new Guid(iDataReader["GSaleRequestID"].ToString());
            Capsule.SaleRequestNo = iDataReader["SaleRequestNo"].ToString();
            Capsule.SaleReqCustName = iDataReader["SaleReqCustName"].ToString();

            if (iDataReader["CenterProjectId1"] != System.DBNull.Value) Capsule.CenterProjectId1 = new Guid(iDataReader["CenterProjectId1"].ToString());
            Capsule.VcpCode1 = iDataReader["VcpCode1"].ToString();
            Capsule.VcpName1 = iDataReader["VcpName1"].ToString();

            if (iDataReader["CenterProjectId2"] != System.DBNull.Value) Capsule.CenterProjectId2 = new Guid(iDataReader["CenterProjectId2"].ToString());
            Capsule.VcpCode2 = iDataReader["VcpCode2"].ToString();
            Capsule.VcpName2 = iDataReader["VcpName2"].ToString();

            if (iDataReader["GKalaSecUnitID"] != System.DBNull.Value) Capsule.GKalaSecUnitID = new Guid(iDataReader["GKalaSecUnitID"].ToString());
            Capsule.SecUnitName = iDataReader["SecUnitName"].ToString();
            if (iDataReader["SecUnitQuantity"] != System.DBNull.Value) Capsule.SecUnitQuantity = decimal.Parse(iDataReader["SecUnitQuantity"].ToString());

            Capsule.CapsuleDesc = iDataReader["CapsuleDesc"].ToString();

            return Capsule;
            
        }

        #endregion

        #region public Section

        /// <summary>
        /// Adds one material line through usp_CapsuleInsert and returns the Guid that the procedure
        /// sends back as its scalar result.
        /// </summary>
        public static Guid Insert(CapsuleModel Capsule, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // ConfigureCommand takes the optional connection, transaction and database name, so
            // this insert can join a transaction that the caller has opened.
            var sqlComm = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlComm.CommandText = "usp_CapsuleInsert";
            sqlComm.CommandType = CommandType.StoredProcedure;

            // The formula, item, amount, inventory and secondary unit values are sent as they are,
            // with no null mapping.
            sqlComm.Parameters.AddWithValue("@GFormulaId", Capsule.GFormulaId);
            sqlComm.Parameters.AddWithValue("@GKalaId", Capsule.GKalaId);
            sqlComm.Parameters.AddWithValue("@Amount", Capsule.Amount);
            sqlComm.Parameters.AddWithValue("@GInvID", Capsule.GInvID);
            sqlComm.Parameters.AddWithValue("@GKalaSecUnitID", Capsule.GKalaSecUnitID);
            sqlComm.Parameters.AddWithValue("@SecUnitQuantity", Capsule.SecUnitQuantity);
            // A null description is sent as DBNull, because ADO.NET needs DBNull.Value to send a
            // SQL NULL.
            if (Capsule.CapsuleDesc == null) sqlComm.Parameters.AddWithValue("@CapsuleDesc", System.DBNull.Value);
            else sqlComm.Parameters.AddWithValue("@CapsuleDesc", Capsule.CapsuleDesc);

            // An unset (default) Guid stands for "no link" and is stored as NULL. For example, a
            // line with no sale request sends DBNull for @GSaleRequestID, and a set Guid is sent
            // unchanged.
            if (Capsule.GSaleRequestID == new Guid()) sqlComm.Parameters.AddWithValue("@GSaleRequestID", System.DBNull.Value);
            else sqlComm.Parameters.AddWithValue("@GSaleRequestID", Capsule.GSaleRequestID);

            if (Capsule.CenterProjectId1 == new Guid()) sqlComm.Parameters.AddWithValue("@CenterProjectId1", System.DBNull.Value);
            else sqlComm.Parameters.AddWithValue("@CenterProjectId1", Capsule.CenterProjectId1);

            if (Capsule.CenterProjectId2 == new Guid()) sqlComm.Parameters.AddWithValue("@CenterProjectId2", System.DBNull.Value);
            else sqlComm.Parameters.AddWithValue("@CenterProjectId2", Capsule.CenterProjectId2);

            if (Capsule.MasrafUnitId == new Guid()) sqlComm.Parameters.AddWithValue("@MasrafUnitId", System.DBNull.Value);
            else sqlComm.Parameters.AddWithValue("@MasrafUnitId", Capsule.MasrafUnitId);
                        
            // If ExecuteScalar returns null, this line throws; the close step still runs.
            Guid id;
            try
            {
                // The procedure's first column of the first row must be text that parses as a
                // Guid, or the Guid constructor throws.
                id = new Guid(sqlComm.ExecuteScalar().ToString());
            }
            finally
            {
                // The finally block makes the connection step run even when the procedure or the
                // Guid parse fails.
                DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);
            }
            return (id);
        }

        /// <summary>
        /// Returns every material line of one formula, in the order the procedure gives them. If
        /// the formula has no lines, the list is empty and not null.
        /// </summary>
        public static List<CapsuleModel> SelectAllByFormulaId(Guid GFormulaId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlComm = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlComm.CommandText = "usp_CapsuleSelectAllByFormulaId";
            sqlComm.CommandType = CommandType.StoredProcedure;

            sqlComm.Parameters.AddWithValue("@GFormulaId", GFormulaId);

            var list = new List<CapsuleModel>();
            // The reader is closed before CloseConnection, so a shared transaction can run the
            // next command on that connection.
            var iDataReader = sqlComm.ExecuteReader();
            // Every row is mapped by ConvertDataRowToObject, so usp_CapsuleSelectAllByFormulaId
            // must return every column that method reads.
            try
            {
                while (iDataReader.Read()) list.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);
            }
            return (list);
        }

        /// <summary>
        /// Removes all material lines of the given formula through usp_CapsuleDeleteByFormulaId and
        /// returns nothing. The number of affected rows is thrown away.
        /// </summary>
        public static void DeleteByFormulaId(Guid GFormulaId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlComm = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            sqlComm.CommandText = "usp_CapsuleDeleteByFormulaId";
            sqlComm.CommandType = CommandType.StoredProcedure;

            sqlComm.Parameters.AddWithValue("@GFormulaId", GFormulaId);
            sqlComm.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);

        }

        /// <summary>
        /// Lists the material lines of every formula that belongs to one product. It uses inline
        /// SQL with the default Text command type, and it maps fields by hand.
        /// </summary>
        public static List<CapsuleModel> SelectAllByGProductID(Guid GProductID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var sqlComm = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // The Amount column is the line amount divided by the formula's amount, which gives
            // the amount per unit of formula. For example, a line of 50 in a formula of 200 gives
            // 0.25. A formula amount of 0 is replaced by 1, so the same line then gives 50 and the
            // query avoids dividing by zero. The inner joins drop any line whose formula, item or
            // inventory row is missing, while the left join keeps lines with no secondary unit.
            sqlComm.CommandText = "SELECT  dbo.Capsule.CapsuleId, dbo.Capsule.GCapsuleId, dbo.Capsule.CapsuleDesc, \r\n        " +
                "dbo.Capsule.Amount / CASE dbo.Formula.Amount WHEN 0 THEN 1 ELSE dbo.Formula.Amount END AS Amount, dbo.Capsule.GCompanyID, \r\n        " +
                "dbo.Capsule.GFormulaId, dbo.Capsule.GKalaId, dbo.Capsule.GInvID, dbo.Capsule.GKalaSecUnitID, dbo.Capsule.SecUnitQuantity, dbo.tblInv.InvName,\r\n        " +
                "dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.tblKala.vahed1, dbo.tblSecondaryUnits.SecUnitName\r\n" +
                "FROM   dbo.Capsule INNER JOIN\r\n        dbo.Formula ON dbo.Capsule.GFormulaId = dbo.Formula.GFormulaId INNER JOIN\r\n        dbo.tblKala " +
                "ON dbo.Capsule.GKalaId = dbo.tblKala.GKalaID INNER JOIN\r\n        dbo.tblInv ON dbo.Capsule.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN\r\n" +
                "        dbo.tblSecondaryUnits ON dbo.Capsule.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID\r\n" +
                "WHERE dbo.Formula.GProductID = @GProductID";

            // The product id is bound as a parameter and not joined into the SQL text.
            sqlComm.Parameters.AddWithValue("@GProductID", GProductID);

            // The reader is not wrapped in try/finally here, so the close steps below run only if
            // every row maps without an error.
            IDataReader iDataReader = sqlComm.ExecuteReader();
            var list = new List<CapsuleModel>();

            while (iDataReader.Read())
            {
                var Capsule = new CapsuleModel();

                // The mapping is written out here and does not call ConvertDataRowToObject,
                // because this query returns none of the consumption-unit, sale-request or
                // cost-centre columns that method reads.
                if (iDataReader["CapsuleId"] != System.DBNull.Value) Capsule.CapsuleId = int.Parse(iDataReader["CapsuleId"].ToString());
                if (iDataReader["GCapsuleId"] != System.DBNull.Value) Capsule.GCapsuleId = new Guid(iDataReader["GCapsuleId"].ToString());
                if (iDataReader["GFormulaId"] != System.DBNull.Value) Capsule.GFormulaId = new Guid(iDataReader["GFormulaId"].ToString());
                if (iDataReader["GKalaId"] != System.DBNull.Value) Capsule.GKalaId = new Guid(iDataReader["GKalaId"].ToString());
                // Amount already holds the per-unit value that the query worked out, not the
                // stored line amount.
                if (iDataReader["Amount"] != System.DBNull.Value) Capsule.Amount = decimal.Parse(iDataReader["Amount"].ToString());
                if (iDataReader["GInvID"] != System.DBNull.Value) Capsule.GInvID = new Guid(iDataReader["GInvId"].ToString());

                Capsule.InvName = iDataReader["InvName"].ToString();
                Capsule.KalaName = iDataReader["KalaName"].ToString();
                Capsule.KalaNo = iDataReader["KalaNo"].ToString();
                Capsule.KalaUnitName = iDataReader["vahed1"].ToString();

                // Because of the left join, a line with no secondary unit gets a default Guid and
                // an empty SecUnitName.
                if (iDataReader["GKalaSecUnitID"] != System.DBNull.Value) Capsule.GKalaSecUnitID = new Guid(iDataReader["GKalaSecUnitID"].ToString());
                Capsule.SecUnitName = iDataReader["SecUnitName"].ToString();
                if (iDataReader["SecUnitQuantity"] != System.DBNull.Value) Capsule.SecUnitQuantity = decimal.Parse(iDataReader["SecUnitQuantity"].ToString());

                Capsule.CapsuleDesc = iDataReader["CapsuleDesc"].ToString();

                list.Add(Capsule);
            }

            // The reader is closed before CloseConnection, in the same order that
            // SelectAllByFormulaId uses.
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(sqlComm.Connection, sqlTran);
            return list;
        }

        #endregion
    }
}
