/*
 * Maps KartSefareshIngredients rows between the database and KartSefareshIngredientsModel objects,
 * and builds several aggregated reports over the same rows as DataSets. Every public method
 * follows the same shape: it asks DorsanexConnectionManager.ConfigureCommand for a command bound
 * to the optional connection, transaction and database name, sets either a stored procedure name
 * or an inline SQL text, adds parameters, executes, and then hands the connection and transaction
 * to CloseConnection. The readers in Select, SelectAll and SelectAllByKartSefareshId turn each row
 * into a model through ConvertDataRowToObject. The report methods return raw DataSets from
 * ExecuteDataset, several with Persian column aliases, and a default Guid argument turns its
 * filter off.
 */
using DORSANEX.IndustrialAccModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Static-only data access class for ingredient rows attached to a KartSefaresh record; it
    /// holds no state, so calls sharing one connection and transaction only share what the caller
    /// passes in.
    /// </summary>
    public sealed class KartSefareshIngredientsDAL
    {
        /// <summary>
        /// The private constructor blocks instantiation, so every member is reached through the
        /// class name.
        /// </summary>
        private KartSefareshIngredientsDAL() { }

        /// <summary>
        /// Builds one model from the row the reader is currently positioned on, so callers must
        /// call Read() and get true first. Every column named here must exist in the result set, so
        /// each stored procedure feeding this method has to return all of them, including InvName,
        /// KalaName, KalaNo, vahed1 and SecUnitName.
        /// </summary>
        private static KartSefareshIngredientsModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            var KartSefareshIngredients = new KartSefareshIngredientsModel();
            // Guid and decimal columns are copied only when not DBNull, so a NULL column leaves
            // the model property at whatever the model's constructor set.
            if (iDataReader["GKartSefareshIngredientsId"] != System.DBNull.Value)
                KartSefareshIngredients.GKartSefareshIngredientsId = new Guid(iDataReader["GKartSefareshIngredientsId"].ToString());
            if (iDataReader["KartSefareshIngredientsId"] != System.DBNull.Value)
                KartSefareshIngredients.KartSefareshIngredientsId = int.Parse(iDataReader["KartSefareshIngredientsId"].ToString());
            if (iDataReader["GKartSefareshId"] != System.DBNull.Value)
                KartSefareshIngredients.GKartSefareshId = new Guid(iDataReader["GKartSefareshId"].ToString());
            if (iDataReader["GKalaId"] != System.DBNull.Value)
                KartSefareshIngredients.GKalaId = new Guid(iDataReader["GKalaId"].ToString());
            // The decimals go through ToString and decimal.Parse, both using the current culture,
            // so a value such as 12.5 formats and parses back under the same settings.
            if (iDataReader["Charge1"] != System.DBNull.Value)
                KartSefareshIngredients.Charge1 = decimal.Parse(iDataReader["Charge1"].ToString());
            if (iDataReader["Charge2"] != System.DBNull.Value)
                KartSefareshIngredients.Charge2 = decimal.Parse(iDataReader["Charge2"].ToString());
            if (iDataReader["Charge3"] != System.DBNull.Value)
                KartSefareshIngredients.Charge3 = decimal.Parse(iDataReader["Charge3"].ToString());
            if (iDataReader["Amount"] != System.DBNull.Value)
                KartSefareshIngredients.Amount = decimal.Parse(iDataReader["Amount"].ToString());
            if (iDataReader["UnitPrice"] != System.DBNull.Value)
                KartSefareshIngredients.UnitPrice = decimal.Parse(iDataReader["UnitPrice"].ToString());
            if (iDataReader["GInvID"] != System.DBNull.Value)
                KartSefareshIngredients.GInvID = new Guid(iDataReader["GInvId"].ToString());
            // These text columns are read without a DBNull check; DBNull.Value.ToString() yields
            // an empty string, so a NULL name becomes "" rather than null.
            KartSefareshIngredients.InvName = iDataReader["InvName"].ToString();
            KartSefareshIngredients.KalaName = iDataReader["KalaName"].ToString();
            KartSefareshIngredients.KalaNo = iDataReader["KalaNo"].ToString();
            // The unit name is read from the column vahed1 and stored in KalaUnitName.
            KartSefareshIngredients.KalaUnitName = iDataReader["vahed1"].ToString();

            // The secondary unit id and its quantity are optional and follow the same DBNull rule
            // as the other Guid and decimal columns.
            if (iDataReader["GKalaSecUnitID"] != System.DBNull.Value)
                KartSefareshIngredients.GKalaSecUnitID = new Guid(iDataReader["GKalaSecUnitID"].ToString());
            KartSefareshIngredients.SecUnitName = iDataReader["SecUnitName"].ToString();
            if (iDataReader["SecUnitQuantity"] != System.DBNull.Value)
                KartSefareshIngredients.SecUnitQuantity = decimal.Parse(iDataReader["SecUnitQuantity"].ToString());
            return KartSefareshIngredients;
        }

        /// <summary>
        /// Inserts one ingredient row through usp_KartSefareshIngredientsInsert and returns the
        /// Guid the procedure reports as its first result column. The model's own ids and the
        /// display-only fields (InvName, KalaName and the rest) are not sent; only the foreign
        /// keys, charges, amounts, unit price and secondary unit values are.
        /// </summary>
        public static Guid Insert(KartSefareshIngredientsModel KartSefareshIngredients, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            objCommand.CommandText = "usp_KartSefareshIngredientsInsert";
            objCommand.CommandType = CommandType.StoredProcedure;

            // Values go through AddWithValue, so each SQL parameter type is inferred from the .NET
            // type of the model property.
            objCommand.Parameters.AddWithValue("@GKartSefareshId", KartSefareshIngredients.GKartSefareshId);
            objCommand.Parameters.AddWithValue("@GKalaId", KartSefareshIngredients.GKalaId);
            objCommand.Parameters.AddWithValue("@Charge1", KartSefareshIngredients.Charge1);
            objCommand.Parameters.AddWithValue("@Charge2", KartSefareshIngredients.Charge2);
            objCommand.Parameters.AddWithValue("@Charge3", KartSefareshIngredients.Charge3);
            objCommand.Parameters.AddWithValue("@Amount", KartSefareshIngredients.Amount);
            objCommand.Parameters.AddWithValue("@GInvID", KartSefareshIngredients.GInvID);
            objCommand.Parameters.AddWithValue("@GKalaSecUnitID", KartSefareshIngredients.GKalaSecUnitID);
            objCommand.Parameters.AddWithValue("@SecUnitQuantity", KartSefareshIngredients.SecUnitQuantity);
            objCommand.Parameters.AddWithValue("@UnitPrice", KartSefareshIngredients.UnitPrice);
            Guid GKartSefareshIngredientsId;
            // The finally block makes CloseConnection run even when execution or Guid parsing
            // throws, so the connection cleanup is never skipped on the error path.
            try
            {
                // ExecuteScalar reads the first column of the first row; if the procedure returns
                // no row, the result is null and ToString throws before any Guid is built.
                GKartSefareshIngredientsId = new Guid(objCommand.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
            }
            return GKartSefareshIngredientsId;
        }

        /// <summary>
        /// Looks up one ingredient by its Guid through usp_KartSefareshIngredientsSelect and
        /// returns null when no row comes back.
        /// </summary>
        public static KartSefareshIngredientsModel Select(Guid GKartSefareshIngredientsId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            objCommand.CommandText = "usp_KartSefareshIngredientsSelect";
            objCommand.CommandType = CommandType.StoredProcedure;
            objCommand.Parameters.AddWithValue("@GKartSefareshIngredientsId", GKartSefareshIngredientsId);
            var iDataReader = objCommand.ExecuteReader();
            KartSefareshIngredientsModel KartSefareshIngredients = null;
            // Only the first row is mapped; any further rows the procedure might return are
            // ignored.
            if (iDataReader.Read())
                KartSefareshIngredients = ConvertDataRowToObject(iDataReader);
            iDataReader.Close();
            // The reader is closed before the connection is handed to CloseConnection.
            DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
            return KartSefareshIngredients;
        }

        /// <summary>
        /// Returns every row from usp_KartSefareshIngredientsSelectAll mapped to models, in the
        /// order the procedure returns them.
        /// </summary>
        public static List<KartSefareshIngredientsModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            objCommand.CommandText = "usp_KartSefareshIngredientsSelectAll";
            objCommand.CommandType = CommandType.StoredProcedure;
            var iDataReader = objCommand.ExecuteReader();
            // The list is created before reading, so an empty result gives an empty list, never
            // null.
            List<KartSefareshIngredientsModel> KartSefareshIngredientss = new List<KartSefareshIngredientsModel>();
            while (iDataReader.Read())
                KartSefareshIngredientss.Add(ConvertDataRowToObject(iDataReader));
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
            return KartSefareshIngredientss;
        }

        /// <summary>
        /// Same reading loop as SelectAll, but passes the parent GKartSefareshId to
        /// usp_KartSefareshIngredientsSelectAllByKartSefareshId; an id with no rows gives an empty
        /// list.
        /// </summary>
        public static List<KartSefareshIngredientsModel> SelectAllByKartSefareshId(Guid GKartSefareshId,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            objCommand.CommandText = "usp_KartSefareshIngredientsSelectAllByKartSefareshId";
            objCommand.CommandType = CommandType.StoredProcedure;
            objCommand.Parameters.AddWithValue("@GKartSefareshId", GKartSefareshId);
            var iDataReader = objCommand.ExecuteReader();
            List<KartSefareshIngredientsModel> KartSefareshIngredientss = new List<KartSefareshIngredientsModel>();
            while (iDataReader.Read())
                KartSefareshIngredientss.Add(ConvertDataRowToObject(iDataReader));
            iDataReader.Close();
            DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
            return KartSefareshIngredientss;
        }

        /// <summary>
        /// Runs usp_KartSefareshIngredientsDeleteByKartSefareshId with the parent id and discards
        /// the affected-row count, so deleting for an id with no rows raises no error here.
        /// </summary>
        public static void DeleteByKartSefareshId(Guid GKartSefareshId,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null,
            string DatabaseName = "")
        {
            SqlCommand objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            objCommand.CommandText = "usp_KartSefareshIngredientsDeleteByKartSefareshId";
            objCommand.CommandType = CommandType.StoredProcedure;
            objCommand.Parameters.AddWithValue("@GKartSefareshId", GKartSefareshId);
            objCommand.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
        }

        /// <summary>
        /// Totals ingredient amounts and issued prices per item for KartSefaresh records dated in
        /// the range, optionally restricted to one item group. CPID is NULL and the center/product
        /// column is an empty string, so the rows share the column layout of
        /// SelectReportByCenterBase and SelectReportByProduct.
        /// </summary>
        public static DataSet SelectReport(DateTime FromDate, DateTime ToDate,
          Guid GGroupID,
          SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // An ingredient row is kept only when View_SanadKala has a row with the same item, the
            // same GInvID and GOperID equal to the KartSefaresh id. Each ingredient row appears
            // once per matching View_SanadKala row, and both SUMs run over these joined rows.
            // Grouping is by item id together with all its descriptive and classification columns,
            // so the output has one row per item.
            string strselect =
                @"SELECT  NULL AS CPID, Kala.GKalaID, '' AS [مرکز/محصول], Kala.KalaNo AS [کد کالا], Kala.KalaName AS [نام کالا], Kala.vahed1 AS واحد, Kala.GroupName AS [نام گروه], Kala.FaniNo AS [شماره فنی], 
            SUM(dbo.KartSefareshIngredients.Amount) AS مقدار, SUM(dbo.View_SanadKala.SaderePrice) AS [مبلغ کل], Kala.KalaDesc AS [شرح 1], Kala.KalaDesc2 AS [شرح 2], 
            Kala.KalaDesc3 AS [شرح 3], Kala.KalaDesc4 AS [شرح 4], Kala.barCode AS بارکد, Kala.code1 AS [کد کلاس], Kala.name1 AS [نام کلاس], Kala.code2 AS [کد سرگروه], 
            Kala.name2 AS [نام سرگروه], Kala.code3 AS [کد گروه], Kala.name3 AS [نام گروه1], Kala.code4 AS [کد زیرگروه], Kala.name4 AS [نام زیر گروه]
FROM  dbo.KartSefareshIngredients INNER JOIN
            dbo.View_KalaServiceWithGroup AS Kala ON dbo.KartSefareshIngredients.GKalaId = Kala.GKalaID INNER JOIN
            dbo.KartSefaresh ON dbo.KartSefareshIngredients.GKartSefareshId = dbo.KartSefaresh.GKartSefareshId INNER JOIN
            dbo.View_SanadKala ON dbo.KartSefareshIngredients.GKalaId = dbo.View_SanadKala.GKalaID AND dbo.KartSefareshIngredients.GInvID = dbo.View_SanadKala.GInvID AND
            dbo.KartSefareshIngredients.GKartSefareshId = dbo.View_SanadKala.GOperID
WHERE     (dbo.KartSefaresh.KartSefareshDate BETWEEN @FromDate AND @ToDate) AND (Kala.GGroupID = @GGroupID OR @GGroupID IS NULL)
GROUP BY Kala.GKalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.GroupName, Kala.FaniNo, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.barCode, 
            Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4";

            var objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            objCommand.CommandText = strselect;

            // BETWEEN includes both ends, so a record dated exactly at FromDate or ToDate is
            // counted; any time part on the DateTime values takes part in the comparison.
            objCommand.Parameters.AddWithValue("@FromDate", FromDate);
            objCommand.Parameters.AddWithValue("@ToDate", ToDate);
            // A default Guid is sent as DBNull, which makes "@GGroupID IS NULL" true in the WHERE
            // clause and includes every group; any other Guid keeps only items of that group.
            if (GGroupID != default(Guid))
                objCommand.Parameters.AddWithValue("@GGroupID", GGroupID);
            else
                objCommand.Parameters.AddWithValue("@GGroupID", System.DBNull.Value);
            // The query runs through ExecuteDataset, and the DataSet it builds is what the method
            // returns.
            DataSet dstGetData = DorsanexConnectionManager.ExecuteDataset(objCommand);
            DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
            return dstGetData;
        }

        /// <summary>
        /// Per item and ingredient store, totals the ingredients used by KartSefaresh records dated
        /// in the range whose GProductId equals GKalaId and whose GInvID equals GInvId.
        /// </summary>
        public static DataSet SelectReportByData(DateTime FromDate, DateTime ToDate,
          Guid GKalaId, Guid GInvId,
          SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Unlike SelectReport, View_SanadKala is matched only on GOperID and item, not on
            // store. tblSecondaryUnits is LEFT joined, so ingredients without a secondary unit
            // still appear with a NULL SecUnitName. ArzeshTaghribi is the summed SaderePrice of
            // the joined rows.
            string strselect =
    @"SELECT     SUM(PIS.Amount) AS Amount, Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, SUM(dbo.View_SanadKala.SaderePrice) 
                                          AS ArzeshTaghribi, Kala.FaniNo, Kala.barCode, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.code1, Kala.name1, Kala.code2, Kala.name2, 
                                          Kala.code3, Kala.name3, Kala.code4, Kala.name4, dbo.tblSecondaryUnits.SecUnitName, SUM(PIS.SecUnitQuantity) AS SecUnitQuantity
                    FROM         dbo.KartSefaresh INNER JOIN
                                          dbo.KartSefareshIngredients AS PIS ON dbo.KartSefaresh.GKartSefareshId = PIS.GKartSefareshId INNER JOIN
                                          dbo.View_KalaServiceWithGroup AS Kala ON PIS.GKalaId = Kala.GKalaID INNER JOIN
                                          dbo.tblInv ON PIS.GInvID = dbo.tblInv.GInvID INNER JOIN
                                          dbo.View_SanadKala ON PIS.GKartSefareshId = dbo.View_SanadKala.GOperID AND PIS.GKalaId = dbo.View_SanadKala.GKalaID LEFT OUTER JOIN
                                          dbo.tblSecondaryUnits ON PIS.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
                    WHERE     (dbo.KartSefaresh.KartSefareshDate BETWEEN @FromDate AND @ToDate) AND (dbo.KartSefaresh.GProductId = @GKalaID) AND (dbo.KartSefaresh.GInvID = @GInvId)
                    GROUP BY Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, Kala.FaniNo, Kala.barCode, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, 
                                          Kala.KalaDesc4, Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4, dbo.tblSecondaryUnits.SecUnitName";

            var objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            objCommand.CommandText = strselect;

            objCommand.Parameters.AddWithValue("@FromDate", FromDate);
            objCommand.Parameters.AddWithValue("@ToDate", ToDate);
            // Both ids are bound as they are, with no DBNull case, so both filters always apply; a
            // default Guid matches only records whose stored id is the empty Guid.
            objCommand.Parameters.AddWithValue("@GKalaId", GKalaId);
            objCommand.Parameters.AddWithValue("@GInvId", GInvId);
            DataSet dstGetData = DorsanexConnectionManager.ExecuteDataset(objCommand);
            DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
            return dstGetData;
        }

        /// <summary>
        /// Works like SelectReportByData but also returns the product and its store for each group,
        /// so one call can cover many products and stores; a default GKalaId or GInvId switches off
        /// that filter.
        /// </summary>
        public static DataSet SelectReportAllByData(DateTime FromDate, DateTime ToDate,
          Guid GKalaId, Guid GInvId,
          SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // tblInv appears twice: tblInv matches the ingredient's store and tblInv_1 matches the
            // KartSefaresh store. InvKalaMix joins the product store code and product number with
            // '_', for example store code 01 and product 100 give 01_100. Product and store
            // columns are in the GROUP BY, so the same ingredient yields one row per product and
            // store pair.
            string strselect =
@"SELECT     SUM(PIS.Amount) AS Amount, Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, SUM(dbo.View_SanadKala.SaderePrice) 
                                          AS ArzeshTaghribi, Kala.FaniNo, Kala.barCode, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.code1, Kala.name1, Kala.code2, Kala.name2, 
                                          Kala.code3, Kala.name3, Kala.code4, Kala.name4, dbo.tblSecondaryUnits.SecUnitName, SUM(PIS.SecUnitQuantity) AS SecUnitQuantity, 
                                          dbo.tblKala.KalaNo AS ProductNo, dbo.tblKala.KalaName AS ProductName, tblInv_1.InvCode AS ProductInvCode, tblInv_1.InvName AS ProductInvName, 
                                          dbo.KartSefaresh.GInvID, dbo.KartSefaresh.GProductId, tblInv_1.InvCode + '_' + tblKala.KalaNo AS InvKalaMix
                    FROM         dbo.KartSefaresh INNER JOIN
                                          dbo.KartSefareshIngredients AS PIS ON dbo.KartSefaresh.GKartSefareshId = PIS.GKartSefareshId INNER JOIN
                                          dbo.View_KalaServiceWithGroup AS Kala ON PIS.GKalaId = Kala.GKalaID INNER JOIN
                                          dbo.tblInv ON PIS.GInvID = dbo.tblInv.GInvID INNER JOIN
                                          dbo.View_SanadKala ON PIS.GKartSefareshId = dbo.View_SanadKala.GOperID AND PIS.GKalaId = dbo.View_SanadKala.GKalaID INNER JOIN
                                          dbo.tblKala ON dbo.KartSefaresh.GProductId = dbo.tblKala.GKalaID INNER JOIN
                                          dbo.tblInv AS tblInv_1 ON dbo.KartSefaresh.GInvID = tblInv_1.GInvID LEFT OUTER JOIN
                                          dbo.tblSecondaryUnits ON PIS.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
                    WHERE  (dbo.KartSefaresh.KartSefareshDate BETWEEN @FromDate AND @ToDate) AND (dbo.KartSefaresh.GProductId = @GKalaID OR @GKalaID IS NULL) AND (dbo.KartSefaresh.GInvID = @GInvId OR @GInvId IS NULL)
                    GROUP BY Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, Kala.FaniNo, Kala.barCode, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, 
                                          Kala.KalaDesc4, Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4, dbo.tblSecondaryUnits.SecUnitName, 
                                          dbo.tblKala.KalaNo, dbo.tblKala.KalaName, tblInv_1.InvCode, tblInv_1.InvName, dbo.KartSefaresh.GInvID, dbo.KartSefaresh.GProductId";

            var objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            objCommand.CommandText = strselect;

            objCommand.Parameters.AddWithValue("@FromDate", FromDate);
            objCommand.Parameters.AddWithValue("@ToDate", ToDate);
            // Each default Guid becomes DBNull so its "IS NULL" branch in the WHERE clause passes
            // every row; the two filters are chosen independently.
            if (GKalaId == default(Guid))
                objCommand.Parameters.AddWithValue("@GKalaId", System.DBNull.Value);
            else
                objCommand.Parameters.AddWithValue("@GKalaId", GKalaId);
            if (GInvId == default(Guid))
                objCommand.Parameters.AddWithValue("@GInvId", System.DBNull.Value);
            else
                objCommand.Parameters.AddWithValue("@GInvId", GInvId);
            DataSet dstGetData = DorsanexConnectionManager.ExecuteDataset(objCommand);
            DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
            return dstGetData;
        }

        /// <summary>
        /// Same totals as SelectReport, split per center base: CPID holds GcbID and the
        /// center/product column holds cbName. The inner joins drop KartSefaresh records with no
        /// KartSefareshToCenterBase link. A record linked to several center bases contributes its
        /// full amounts to each of them.
        /// </summary>
        public static DataSet SelectReportByCenterBase(DateTime FromDate, DateTime ToDate,
          Guid GGroupID,
          SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Apart from the two extra joins to KartSefareshToCenterBase and tblCenterBase, and
            // the center columns in SELECT and GROUP BY, this query repeats the joins and filters
            // of SelectReport.
            string strselect =
    @"SELECT  tblCenterBase.GcbID AS CPID, Kala.GKalaID, tblCenterBase.cbName AS [مرکز/محصول], Kala.KalaNo AS [کد کالا], Kala.KalaName AS [نام کالا], Kala.vahed1 AS واحد, Kala.GroupName AS [نام گروه], Kala.FaniNo AS [شماره فنی], 
                                          SUM(dbo.KartSefareshIngredients.Amount) AS مقدار, SUM(dbo.View_SanadKala.SaderePrice) AS [مبلغ کل], Kala.KalaDesc AS [شرح 1], Kala.KalaDesc2 AS [شرح 2], 
                                          Kala.KalaDesc3 AS [شرح 3], Kala.KalaDesc4 AS [شرح 4], Kala.barCode AS بارکد, Kala.code1 AS [کد کلاس], Kala.name1 AS [نام کلاس], Kala.code2 AS [کد سرگروه], 
                                          Kala.name2 AS [نام سرگروه], Kala.code3 AS [کد گروه], Kala.name3 AS [نام گروه1], Kala.code4 AS [کد زیرگروه], Kala.name4 AS [نام زیر گروه]
                    FROM         dbo.KartSefareshIngredients INNER JOIN
                                          dbo.View_KalaServiceWithGroup AS Kala ON dbo.KartSefareshIngredients.GKalaId = Kala.GKalaID INNER JOIN
                                          dbo.KartSefaresh ON dbo.KartSefareshIngredients.GKartSefareshId = dbo.KartSefaresh.GKartSefareshId INNER JOIN
                                          dbo.View_SanadKala ON dbo.KartSefareshIngredients.GKalaId = dbo.View_SanadKala.GKalaID AND dbo.KartSefareshIngredients.GInvID = dbo.View_SanadKala.GInvID AND
                                           dbo.KartSefareshIngredients.GKartSefareshId = dbo.View_SanadKala.GOperID INNER JOIN
                                          dbo.KartSefareshToCenterBase ON dbo.KartSefaresh.GKartSefareshId = dbo.KartSefareshToCenterBase.GKartSefareshId INNER JOIN
                                          dbo.tblCenterBase ON dbo.KartSefareshToCenterBase.GCbId = dbo.tblCenterBase.GcbID
                    WHERE     (dbo.KartSefaresh.KartSefareshDate BETWEEN @FromDate AND @ToDate) AND (Kala.GGroupID = @GGroupID OR @GGroupID IS NULL)
                    GROUP BY tblCenterBase.GcbID, Kala.GKalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.GroupName, Kala.FaniNo, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.barCode, 
                                          Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4, tblCenterBase.cbName";

            var objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            objCommand.CommandText = strselect;

            objCommand.Parameters.AddWithValue("@FromDate", FromDate);
            objCommand.Parameters.AddWithValue("@ToDate", ToDate);
            // The group filter follows the same default-Guid-to-DBNull rule as SelectReport.
            if (GGroupID != default(Guid))
                objCommand.Parameters.AddWithValue("@GGroupID", GGroupID);
            else
                objCommand.Parameters.AddWithValue("@GGroupID", System.DBNull.Value);
            DataSet dstGetData = DorsanexConnectionManager.ExecuteDataset(objCommand);
            DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
            return dstGetData;
        }

        /// <summary>
        /// Same totals as SelectReport, split per produced product: CPID holds the product's
        /// GKalaID and the center/product column holds its KalaName, both taken from tblKala
        /// through KartSefaresh.GProductId.
        /// </summary>
        public static DataSet SelectReportByProduct(DateTime FromDate, DateTime ToDate,
          Guid GGroupID,
          SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The inner join to tblKala drops any KartSefaresh whose GProductId has no tblKala
            // row; the ingredient side still comes from View_KalaServiceWithGroup.
            string strselect =
@"SELECT tblKala.GKalaID AS CPID, Kala.GKalaID, tblKala.KalaName AS [مرکز/محصول], Kala.KalaNo AS [کد کالا], Kala.KalaName AS [نام کالا], Kala.vahed1 AS واحد, Kala.GroupName AS [نام گروه], Kala.FaniNo AS [شماره فنی], 
                                              SUM(dbo.KartSefareshIngredients.Amount) AS مقدار, SUM(dbo.View_SanadKala.SaderePrice) AS [مبلغ کل], Kala.KalaDesc AS [شرح 1], Kala.KalaDesc2 AS [شرح 2], 
                                              Kala.KalaDesc3 AS [شرح 3], Kala.KalaDesc4 AS [شرح 4], Kala.barCode AS بارکد, Kala.code1 AS [کد کلاس], Kala.name1 AS [نام کلاس], Kala.code2 AS [کد سرگروه], 
                                              Kala.name2 AS [نام سرگروه], Kala.code3 AS [کد گروه], Kala.name3 AS [نام گروه1], Kala.code4 AS [کد زیرگروه], Kala.name4 AS [نام زیر گروه]
                        FROM         dbo.KartSefareshIngredients INNER JOIN
                                              dbo.View_KalaServiceWithGroup AS Kala ON dbo.KartSefareshIngredients.GKalaId = Kala.GKalaID INNER JOIN
                                              dbo.KartSefaresh ON dbo.KartSefareshIngredients.GKartSefareshId = dbo.KartSefaresh.GKartSefareshId INNER JOIN
                                              dbo.View_SanadKala ON dbo.KartSefareshIngredients.GKalaId = dbo.View_SanadKala.GKalaID AND dbo.KartSefareshIngredients.GInvID = dbo.View_SanadKala.GInvID AND
                                               dbo.KartSefareshIngredients.GKartSefareshId = dbo.View_SanadKala.GOperID INNER JOIN
                                              dbo.tblKala ON dbo.KartSefaresh.GProductId = dbo.tblKala.GKalaID
                        WHERE     (dbo.KartSefaresh.KartSefareshDate BETWEEN @FromDate AND @ToDate) AND (Kala.GGroupID = @GGroupID OR @GGroupID IS NULL)
                        GROUP BY tblKala.GKalaID, Kala.GKalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.GroupName, Kala.FaniNo, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.barCode, 
                                              Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4, tblKala.KalaName";

            var objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            objCommand.CommandText = strselect;

            objCommand.Parameters.AddWithValue("@FromDate", FromDate);
            objCommand.Parameters.AddWithValue("@ToDate", ToDate);
            // The group filter follows the same default-Guid-to-DBNull rule as SelectReport.
            if (GGroupID != default(Guid))
                objCommand.Parameters.AddWithValue("@GGroupID", GGroupID);
            else
                objCommand.Parameters.AddWithValue("@GGroupID", System.DBNull.Value);
            DataSet dstGetData = DorsanexConnectionManager.ExecuteDataset(objCommand);
            DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
            return dstGetData;
        }

        /// <summary>
        /// Compares formula quantities and prices with what was actually consumed, per item, for
        /// KartSefaresh records in the range, with the same optional group filter. The inner query
        /// KOLI aggregates, and the outer query adds the two deviation columns.
        /// </summary>
        public static DataSet SelectStandardReport(DateTime FromDate, DateTime ToDate,
            Guid GGroupID,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // For each joined row, OUTER APPLY looks up the ingredient's amount in the record's
            // formula and Nesbat = KartSefaresh.Amount / Formula.Amount, with a zero formula
            // amount replaced by 1. Formula quantity is SUM(FormulIngAmount * Nesbat). Formula
            // price scales the actual price by formula quantity over actual quantity, with a zero
            // actual quantity replaced by 1. For example, KartSefaresh amount 200 against formula
            // amount 100 gives Nesbat 2; with ingredient formula amount 5 that is 10; actual
            // amount 12 and price 600 give 10 * 600 / 12 = 500; the deviations are 10 - 12 = -2
            // and 500 - 600 = -100.
            string strselect =
@"SELECT    NULL AS CPID, [مرکز/محصول], [کد کالا], [نام کالا], واحد, [نام گروه], [شماره فنی], [مقدار طبق فرمول], [مقدار واقعی] , [مقدار طبق فرمول] - [مقدار واقعی] AS [انحراف مقدار], 
	                      [مبلغ کل طبق فرمول], [مبلغ کل واقعی], [مبلغ کل طبق فرمول] - [مبلغ کل واقعی] AS [انحراف مبلغ کل], [شرح 1], [شرح 2], [شرح 3], [شرح 4], بارکد, [کد کلاس], [نام کلاس], [کد سرگروه], 
	                      [نام سرگروه], [کد گروه], [نام گروه1], [کد زیرگروه], [نام زیر گروه]
                    FROM (SELECT     NULL AS CPID, Kala.GKalaID, '' AS [مرکز/محصول], Kala.KalaNo AS [کد کالا], Kala.KalaName AS [نام کالا], Kala.vahed1 AS واحد, Kala.GroupName AS [نام گروه], 
                          Kala.FaniNo AS [شماره فنی], SUM(FormulIngAmount * Nesbat) AS [مقدار طبق فرمول], SUM(dbo.KartSefareshIngredients.Amount) AS [مقدار واقعی], 
                          SUM(FormulIngAmount * Nesbat) * SUM(dbo.View_SanadKala.SaderePrice) / (CASE SUM(dbo.KartSefareshIngredients.Amount) WHEN 0 THEN 1 ELSE SUM(dbo.KartSefareshIngredients.Amount) END) AS [مبلغ کل طبق فرمول], 
                          SUM(dbo.View_SanadKala.SaderePrice) AS [مبلغ کل واقعی], Kala.KalaDesc AS [شرح 1], Kala.KalaDesc2 AS [شرح 2], Kala.KalaDesc3 AS [شرح 3], Kala.KalaDesc4 AS [شرح 4], 
                          Kala.barCode AS بارکد, Kala.code1 AS [کد کلاس], Kala.name1 AS [نام کلاس], Kala.code2 AS [کد سرگروه], Kala.name2 AS [نام سرگروه], Kala.code3 AS [کد گروه], Kala.name3 AS [نام گروه1], Kala.code4 AS [کد زیرگروه], Kala.name4 AS [نام زیر گروه]
                    FROM dbo.KartSefareshIngredients INNER JOIN
                          dbo.View_KalaServiceWithGroup AS Kala ON dbo.KartSefareshIngredients.GKalaId = Kala.GKalaID INNER JOIN
                          dbo.KartSefaresh ON dbo.KartSefareshIngredients.GKartSefareshId = dbo.KartSefaresh.GKartSefareshId INNER JOIN
                          dbo.View_SanadKala ON dbo.KartSefareshIngredients.GKalaId = dbo.View_SanadKala.GKalaID AND dbo.KartSefareshIngredients.GInvID = dbo.View_SanadKala.GInvID AND
                          dbo.KartSefareshIngredients.GKartSefareshId = dbo.View_SanadKala.GOperID OUTER APPLY 
	                     (SELECT Ingredients.GKalaID, Ingredients.GFormulaId, dbo.Ingredients.Amount AS FormulIngAmount,
		                     dbo.Formula.Amount AS FormulaAmount, dbo.KartSefaresh.Amount / (CASE dbo.Formula.Amount WHEN 0 THEN 1 ELSE dbo.Formula.Amount END) AS Nesbat
	                      FROM dbo.Ingredients INNER JOIN dbo.Formula ON dbo.Ingredients.GFormulaId = dbo.Formula.GFormulaId
	                      WHERE dbo.Formula.GFormulaId = dbo.KartSefaresh.GFormulaId AND Ingredients.GKalaID = Kala.GKalaID) AS T1
                    WHERE     (dbo.KartSefaresh.KartSefareshDate BETWEEN @FromDate AND @ToDate) AND (Kala.GGroupID = @GGroupID OR @GGroupID IS NULL)
                    GROUP BY Kala.GKalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.GroupName, Kala.FaniNo, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, 
		                     Kala.KalaDesc4, Kala.barCode, Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4) AS KOLI";

            var objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            objCommand.CommandText = strselect;

            objCommand.Parameters.AddWithValue("@FromDate", FromDate);
            objCommand.Parameters.AddWithValue("@ToDate", ToDate);
            // A default Guid is sent as DBNull to drop the group filter, as in the other reports.
            if (GGroupID != default(Guid))
                objCommand.Parameters.AddWithValue("@GGroupID", GGroupID);
            else
                objCommand.Parameters.AddWithValue("@GGroupID", System.DBNull.Value);
            DataSet dstGetData = DorsanexConnectionManager.ExecuteDataset(objCommand);
            DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
            return dstGetData;
        }

        /// <summary>
        /// Formula-versus-actual comparison split per center base. It adds the center base joins of
        /// SelectReportByCenterBase, and its OUTER APPLY counts a formula ingredient only when the
        /// formula is linked through FormulaToCenterBase to the same center base as the
        /// KartSefaresh row.
        /// </summary>
        public static DataSet SelectStandardReportByCenterBase(DateTime FromDate, DateTime ToDate,
            Guid GGroupID,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Because of OUTER APPLY, a consumed item with no matching formula ingredient in that
            // center base stays in the result with NULL formula values; SUM ignores NULLs, so if
            // no row matches, the formula columns and both deviations come out NULL.
            string strselect =
@"SELECT    NULL AS CPID, [مرکز/محصول], [کد کالا], [نام کالا], واحد, [نام گروه], [شماره فنی], [مقدار طبق فرمول], [مقدار واقعی] , [مقدار طبق فرمول] - [مقدار واقعی] AS [انحراف مقدار], 
	                          [مبلغ کل طبق فرمول], [مبلغ کل واقعی], [مبلغ کل طبق فرمول] - [مبلغ کل واقعی] AS [انحراف مبلغ کل], [شرح 1], [شرح 2], [شرح 3], [شرح 4], بارکد, [کد کلاس], [نام کلاس], [کد سرگروه], 
	                          [نام سرگروه], [کد گروه], [نام گروه1], [کد زیرگروه], [نام زیر گروه]
                        FROM (SELECT  tblCenterBase.GcbID AS CPID, Kala.GKalaID, tblCenterBase.cbName AS [مرکز/محصول], Kala.KalaNo AS [کد کالا], Kala.KalaName AS [نام کالا], Kala.vahed1 AS واحد, 
		                        Kala.GroupName AS [نام گروه], Kala.FaniNo AS [شماره فنی], SUM(FormulIngAmount * Nesbat) AS [مقدار طبق فرمول], SUM(dbo.KartSefareshIngredients.Amount) AS [مقدار واقعی],  
                              SUM(FormulIngAmount * Nesbat) * SUM(dbo.View_SanadKala.SaderePrice) / (CASE SUM(dbo.KartSefareshIngredients.Amount) WHEN 0 THEN 1 ELSE SUM(dbo.KartSefareshIngredients.Amount) END) AS [مبلغ کل طبق فرمول], 
                              SUM(dbo.View_SanadKala.SaderePrice) AS [مبلغ کل واقعی], Kala.KalaDesc AS [شرح 1], Kala.KalaDesc2 AS [شرح 2], 
                                Kala.KalaDesc3 AS [شرح 3], Kala.KalaDesc4 AS [شرح 4], Kala.barCode AS بارکد, Kala.code1 AS [کد کلاس], Kala.name1 AS [نام کلاس], Kala.code2 AS [کد سرگروه], 
                                Kala.name2 AS [نام سرگروه], Kala.code3 AS [کد گروه], Kala.name3 AS [نام گروه1], Kala.code4 AS [کد زیرگروه], Kala.name4 AS [نام زیر گروه]
                        FROM dbo.KartSefareshIngredients INNER JOIN
		                        dbo.View_KalaServiceWithGroup AS Kala ON dbo.KartSefareshIngredients.GKalaId = Kala.GKalaID INNER JOIN
		                        dbo.KartSefaresh ON dbo.KartSefareshIngredients.GKartSefareshId = dbo.KartSefaresh.GKartSefareshId INNER JOIN
		                        dbo.View_SanadKala ON dbo.KartSefareshIngredients.GKalaId = dbo.View_SanadKala.GKalaID AND dbo.KartSefareshIngredients.GInvID = dbo.View_SanadKala.GInvID AND
		                        dbo.KartSefareshIngredients.GKartSefareshId = dbo.View_SanadKala.GOperID INNER JOIN
		                        dbo.KartSefareshToCenterBase ON dbo.KartSefaresh.GKartSefareshId = dbo.KartSefareshToCenterBase.GKartSefareshId INNER JOIN
		                        dbo.tblCenterBase ON dbo.KartSefareshToCenterBase.GCbId = dbo.tblCenterBase.GcbID OUTER APPLY 
	                         (SELECT Ingredients.GKalaID, Ingredients.GFormulaId, dbo.Ingredients.Amount AS FormulIngAmount,
		                         dbo.Formula.Amount AS FormulaAmount, dbo.KartSefaresh.Amount / (CASE dbo.Formula.Amount WHEN 0 THEN 1 ELSE dbo.Formula.Amount END) AS Nesbat
	                          FROM dbo.Ingredients INNER JOIN dbo.Formula ON dbo.Ingredients.GFormulaId = dbo.Formula.GFormulaId INNER JOIN 
		                        FormulaToCenterBase ON FormulaToCenterBase.GFormulaId = dbo.Formula.GFormulaId
	                          WHERE dbo.Formula.GFormulaId = dbo.KartSefaresh.GFormulaId AND Ingredients.GKalaID = Kala.GKalaID AND
		                        dbo.KartSefareshToCenterBase.GcbID = FormulaToCenterBase.GcbID) AS T1
                        WHERE     (dbo.KartSefaresh.KartSefareshDate BETWEEN @FromDate AND @ToDate) AND (Kala.GGroupID = @GGroupID OR @GGroupID IS NULL)
                        GROUP BY tblCenterBase.GcbID, Kala.GKalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.GroupName, Kala.FaniNo, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.barCode, 
                                              Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4, tblCenterBase.cbName) AS KOLI";

            var objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            objCommand.CommandText = strselect;

            objCommand.Parameters.AddWithValue("@FromDate", FromDate);
            objCommand.Parameters.AddWithValue("@ToDate", ToDate);
            // The group filter follows the same default-Guid-to-DBNull rule as the other reports.
            if (GGroupID != default(Guid))
                objCommand.Parameters.AddWithValue("@GGroupID", GGroupID);
            else
                objCommand.Parameters.AddWithValue("@GGroupID", System.DBNull.Value);
            DataSet dstGetData = DorsanexConnectionManager.ExecuteDataset(objCommand);
            DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
            return dstGetData;
        }

        /// <summary>
        /// Formula-versus-actual comparison split per produced product. Its OUTER APPLY also
        /// requires Formula.GProductId to equal the KartSefaresh product, so a formula for another
        /// product adds nothing to the formula columns.
        /// </summary>
        public static DataSet SelectStandardReportByProduct(DateTime FromDate, DateTime ToDate,
            Guid GGroupID,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The arithmetic matches SelectStandardReport: Nesbat, formula quantity and formula
            // price use the same divide-by-zero guards, and the outer query subtracts actual from
            // formula for both deviations.
            string strselect =
@"SELECT    NULL AS CPID, [مرکز/محصول], [کد کالا], [نام کالا], واحد, [نام گروه], [شماره فنی], [مقدار طبق فرمول], [مقدار واقعی] , [مقدار طبق فرمول] - [مقدار واقعی] AS [انحراف مقدار], 
	                      [مبلغ کل طبق فرمول], [مبلغ کل واقعی], [مبلغ کل طبق فرمول] - [مبلغ کل واقعی] AS [انحراف مبلغ کل], [شرح 1], [شرح 2], [شرح 3], [شرح 4], بارکد, [کد کلاس], [نام کلاس], [کد سرگروه], 
	                      [نام سرگروه], [کد گروه], [نام گروه1], [کد زیرگروه], [نام زیر گروه]
                    FROM (SELECT tblKala.GKalaID AS CPID, Kala.GKalaID, tblKala.KalaName AS [مرکز/محصول], Kala.KalaNo AS [کد کالا], Kala.KalaName AS [نام کالا], Kala.vahed1 AS واحد, Kala.GroupName AS [نام گروه], 
	                      Kala.FaniNo AS [شماره فنی], SUM(FormulIngAmount * Nesbat) AS [مقدار طبق فرمول], SUM(dbo.KartSefareshIngredients.Amount) AS [مقدار واقعی], 
                          SUM(FormulIngAmount * Nesbat) * SUM(dbo.View_SanadKala.SaderePrice) / (CASE SUM(dbo.KartSefareshIngredients.Amount) WHEN 0 THEN 1 ELSE SUM(dbo.KartSefareshIngredients.Amount) END) AS [مبلغ کل طبق فرمول], 
                          SUM(dbo.View_SanadKala.SaderePrice) AS [مبلغ کل واقعی], Kala.KalaDesc AS [شرح 1], Kala.KalaDesc2 AS [شرح 2], 
                          Kala.KalaDesc3 AS [شرح 3], Kala.KalaDesc4 AS [شرح 4], Kala.barCode AS بارکد, Kala.code1 AS [کد کلاس], Kala.name1 AS [نام کلاس], Kala.code2 AS [کد سرگروه], 
                          Kala.name2 AS [نام سرگروه], Kala.code3 AS [کد گروه], Kala.name3 AS [نام گروه1], Kala.code4 AS [کد زیرگروه], Kala.name4 AS [نام زیر گروه]
                    FROM  dbo.KartSefareshIngredients INNER JOIN
                          dbo.View_KalaServiceWithGroup AS Kala ON dbo.KartSefareshIngredients.GKalaId = Kala.GKalaID INNER JOIN
                          dbo.KartSefaresh ON dbo.KartSefareshIngredients.GKartSefareshId = dbo.KartSefaresh.GKartSefareshId INNER JOIN
                          dbo.View_SanadKala ON dbo.KartSefareshIngredients.GKalaId = dbo.View_SanadKala.GKalaID AND dbo.KartSefareshIngredients.GInvID = dbo.View_SanadKala.GInvID AND
                           dbo.KartSefareshIngredients.GKartSefareshId = dbo.View_SanadKala.GOperID INNER JOIN
                          dbo.tblKala ON dbo.KartSefaresh.GProductId = dbo.tblKala.GKalaID OUTER APPLY 
	                     (SELECT Ingredients.GKalaID, Ingredients.GFormulaId, dbo.Ingredients.Amount AS FormulIngAmount,
		                     dbo.Formula.Amount AS FormulaAmount, dbo.KartSefaresh.Amount / (CASE dbo.Formula.Amount WHEN 0 THEN 1 ELSE dbo.Formula.Amount END) AS Nesbat
	                      FROM dbo.Ingredients INNER JOIN dbo.Formula ON dbo.Ingredients.GFormulaId = dbo.Formula.GFormulaId
	                      WHERE dbo.Formula.GFormulaId = dbo.KartSefaresh.GFormulaId AND Ingredients.GKalaID = Kala.GKalaID AND
		                    Formula.GProductId = dbo.KartSefaresh.GProductId) AS T1
		                    WHERE     (dbo.KartSefaresh.KartSefareshDate BETWEEN @FromDate AND @ToDate) AND (Kala.GGroupID = @GGroupID OR @GGroupID IS NULL)
                    GROUP BY tblKala.GKalaID, Kala.GKalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.GroupName, Kala.FaniNo, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.barCode, 
                             Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4, tblKala.KalaName) AS KOLI";

            var objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            objCommand.CommandText = strselect;

            objCommand.Parameters.AddWithValue("@FromDate", FromDate);
            objCommand.Parameters.AddWithValue("@ToDate", ToDate);
            // The group filter follows the same default-Guid-to-DBNull rule as the other reports.
            if (GGroupID != default(Guid))
                objCommand.Parameters.AddWithValue("@GGroupID", GGroupID);
            else
                objCommand.Parameters.AddWithValue("@GGroupID", System.DBNull.Value);
            DataSet dstGetData = DorsanexConnectionManager.ExecuteDataset(objCommand);
            DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
            return dstGetData;
        }
        
        /// <summary>
        /// Deletes one ingredient by its own Guid with inline SQL instead of a stored procedure; an
        /// id that matches nothing deletes nothing and raises no error here.
        /// </summary>
        public static void Delete(Guid GKartSefareshIngredientsId,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")

        {
            SqlCommand objCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // The id is bound as a parameter, not concatenated into the SQL text, so the statement
            // stays fixed whatever Guid is passed.
            objCommand.CommandText = "DELETE FROM KartSefareshIngredients WHERE GKartSefareshIngredientsId = @GKartSefareshIngredientsId";
            objCommand.Parameters.AddWithValue("@GKartSefareshIngredientsId", GKartSefareshIngredientsId);
            objCommand.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(objCommand.Connection, sqlTran);
        }
    }
}
