/*
 * Reads and writes production ingredient rows and builds cost and quantity reports over them, all
 * through static methods of one sealed class. Every public method gets a command from
 * DorsanexConnectionManager.ConfigureCommand, given the caller's optional connection, transaction
 * and database name. It then fills in a stored procedure name or inline SQL with parameters, runs
 * it, and hands the connection and transaction to CloseConnection before returning. Insert,
 * SelectAllByProductionId and DeleteByProductionId use stored procedures, and
 * SelectAllByProductionId maps rows through ConvertDataRowToObject. Every DataSet method reads
 * prices or issue values from View_SanadKala, and the two list methods at the end pass their
 * comma-separated ids through AddProductionIdParameters. The class keeps no state between calls;
 * the only shared state is whatever connection and transaction the caller passes in.
 */
#region

using System;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccModel;
using System.Collections.Generic;

#endregion

namespace DORSANEX.IndustrialAccDAL
{

    /// <summary>
    ///     Class ProductionIngredients Data Access Layer
    /// </summary>
    public sealed class ProductionIngredientsDAL
    {
        /// <summary>
        ///     ConvertDataRowToObject
        /// </summary>
        private static ProductionIngredientsModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            // Builds one model from the reader's current row, so the caller must already have
            // called Read and got true. Each nullable key or number is tested against DBNull
            // before it is parsed, so a NULL leaves that property at the model's initial value
            // instead of throwing. Every column named here must be in the result set, because the
            // reader's indexer throws for an unknown column name.
            var oModel = new ProductionIngredientsModel();
            if (iDataReader["GProductionIngredientsId"] != DBNull.Value)
                oModel.GProductionIngredientsId = new Guid(iDataReader["GProductionIngredientsId"].ToString());
            if (iDataReader["ProductionIngredientsId"] != DBNull.Value)
                oModel.ProductionIngredientsId = int.Parse(iDataReader["ProductionIngredientsId"].ToString());
            if (iDataReader["GProductionId"] != DBNull.Value)
                oModel.GProductionId = new Guid(iDataReader["GProductionId"].ToString());
            if (iDataReader["GKalaId"] != DBNull.Value)
                oModel.GKalaId = new Guid(iDataReader["GKalaId"].ToString());
            // Plain text columns are not tested first: ToString on DBNull gives an empty string,
            // so a NULL UsingUnit arrives as "".
            oModel.UsingUnit = iDataReader["UsingUnit"].ToString();
            // Decimals are printed with the current culture and parsed back with the same culture,
            // so the round trip keeps the value even where the decimal separator is a comma.
            if (iDataReader["Charge1"] != DBNull.Value)
                oModel.Charge1 = decimal.Parse(iDataReader["Charge1"].ToString());
            if (iDataReader["Charge2"] != DBNull.Value)
                oModel.Charge2 = decimal.Parse(iDataReader["Charge2"].ToString());
            if (iDataReader["Charge3"] != DBNull.Value)
                oModel.Charge3 = decimal.Parse(iDataReader["Charge3"].ToString());
            if (iDataReader["Amount"] != DBNull.Value)
                oModel.Amount = decimal.Parse(iDataReader["Amount"].ToString());
            if (iDataReader["UnitPrice"] != DBNull.Value)
                oModel.UnitPrice = decimal.Parse(iDataReader["UnitPrice"].ToString());
            if (iDataReader["GInvID"] != DBNull.Value)
                oModel.GInvID = new Guid(iDataReader["GInvId"].ToString());
            oModel.InvName = iDataReader["InvName"].ToString();
            oModel.KalaName = iDataReader["KalaName"].ToString();
            oModel.KalaNo = iDataReader["KalaNo"].ToString();
            // KalaUnitName is filled from the vahed1 column, which the report queries below also
            // select.
            oModel.KalaUnitName = iDataReader["vahed1"].ToString();
            oModel.FaniNo = iDataReader["FaniNo"].ToString();
            // Unlike the plain text columns around them, SefareshNo and RadyabiNo are set only
            // when not NULL, so a NULL leaves the model's initial value rather than an empty
            // string.
            if (iDataReader["SefareshNo"] != DBNull.Value)
                oModel.SefareshNo = iDataReader["SefareshNo"].ToString();
            if (iDataReader["RadyabiNo"] != DBNull.Value)
                oModel.RadyabiNo = iDataReader["RadyabiNo"].ToString();
            if (iDataReader["GKalaSecUnitID"] != DBNull.Value)
                oModel.GKalaSecUnitID = new Guid(iDataReader["GKalaSecUnitID"].ToString());
            oModel.SecUnitName = iDataReader["SecUnitName"].ToString();
            if (iDataReader["SecUnitQuantity"] != DBNull.Value)
                oModel.SecUnitQuantity = decimal.Parse(iDataReader["SecUnitQuantity"].ToString());
            if (iDataReader["MasrafUnitId"] != DBNull.Value)
                oModel.MasrafUnitId = new Guid(iDataReader["MasrafUnitId"].ToString());
            oModel.MasrafUnitCode = iDataReader["MasrafUnitCode"].ToString();
            oModel.MasrafUnitName = iDataReader["MasrafUnitName"].ToString();
            if (iDataReader["GSaleRequestID"] != DBNull.Value)
                oModel.GSaleRequestID = new Guid(iDataReader["GSaleRequestID"].ToString());
            oModel.SaleRequestNo = iDataReader["SaleRequestNo"].ToString();
            oModel.SaleReqCustName = iDataReader["SaleReqCustName"].ToString();
            // For each of the two center/project pairs only the id is guarded; its code and name
            // become empty strings when NULL.
            if (iDataReader["CenterProjectId1"] != DBNull.Value)
                oModel.CenterProjectId1 = new Guid(iDataReader["CenterProjectId1"].ToString());
            oModel.VcpCode1 = iDataReader["VcpCode1"].ToString();
            oModel.VcpName1 = iDataReader["VcpName1"].ToString();
            if (iDataReader["CenterProjectId2"] != DBNull.Value)
                oModel.CenterProjectId2 = new Guid(iDataReader["CenterProjectId2"].ToString());
            oModel.VcpCode2 = iDataReader["VcpCode2"].ToString();
            oModel.VcpName2 = iDataReader["VcpName2"].ToString();
            return oModel;
        }

        /// <summary>
        ///     Adds one parameter per production id found in the list and returns the parameter names for an IN clause
        /// </summary>
        private static string AddProductionIdParameters(SqlCommand command, string productionIds)
        {
            // Turns a comma-separated id string into one SqlParameter per id, so the ids reach SQL
            // Server as values and never as query text. For an input of two quoted Guids, the
            // second with an N prefix, it adds @ProductionId0 and @ProductionId1 to the command
            // and returns "@ProductionId0, @ProductionId1" for the caller to place inside IN
            // (...).
            var names = new List<string>();
            // A null list adds nothing and falls through to the NULL result below.
            if (productionIds != null)
            {
                // Each part is trimmed of whitespace, then of quotes, spaces and the letter N at
                // both ends, which strips SQL literal wrapping such as N'...'; N is not a hex
                // digit, so a bare Guid loses nothing.
                foreach (var part in productionIds.Split(','))
                {
                    Guid id;
                    // A part that still does not parse as a Guid, including an empty part left by
                    // a trailing comma, is skipped without an error.
                    if (!Guid.TryParse(part.Trim().Trim('\'', 'N', ' '), out id))
                        continue;
                    // Names are numbered from names.Count, so skipped parts leave no gaps and
                    // numbering starts at 0 on each command. A duplicate id gets its own
                    // parameter, but IN treats repeated values as one, so rows are not repeated.
                    var name = "@ProductionId" + names.Count;
                    command.Parameters.AddWithValue(name, id);
                    names.Add(name);
                }
            }
            // With no valid id the method returns the literal NULL, giving IN (NULL), which
            // matches no row; the caller gets an empty result instead of the syntax error an empty
            // IN () would raise.
            if (names.Count == 0)
                return "NULL";
            // SQL Server allows at most 2100 parameters in one request, so a very long id list
            // fails when the command is executed.
            return string.Join(", ", names);
        }

        /// <summary>
        /// Inserts one ingredient row through usp_ProductionIngredientsInsert and returns the
        /// scalar the procedure gives back, parsed as a Guid.
        /// </summary>
        public static Guid Insert(Guid GProductionId, Guid GKalaId, string UsingUnit, decimal Charge1, decimal Charge2, decimal Charge3, decimal Amount, Guid GInvID, Guid GKalaSecUnitID, decimal SecUnitQuantity, decimal UnitPrice, string sefareshNo, string radyabiNo, Guid GSaleRequestID, Guid CenterProjectId1, Guid CenterProjectId2, Guid MasrafUnitId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var cmdInsElement = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmdInsElement.CommandText = "usp_ProductionIngredientsInsert";
            cmdInsElement.CommandType = CommandType.StoredProcedure;
            // With CommandType.StoredProcedure the parameters are matched to the procedure's
            // parameters by name, so the order they are added in does not matter.
            cmdInsElement.Parameters.AddWithValue("@GProductionId", GProductionId);
            cmdInsElement.Parameters.AddWithValue("@GKalaId", GKalaId);
            cmdInsElement.Parameters.AddWithValue("@Charge1", Charge1);
            cmdInsElement.Parameters.AddWithValue("@Charge2", Charge2);
            cmdInsElement.Parameters.AddWithValue("@Charge3", Charge3);
            // UsingUnit gets no null handling: a null is added as a null value, which SqlClient
            // treats as not supplied, so the procedure falls back to its default or raises a
            // missing-parameter error.
            cmdInsElement.Parameters.AddWithValue("@UsingUnit", UsingUnit);
            cmdInsElement.Parameters.AddWithValue("@Amount", Amount);
            cmdInsElement.Parameters.AddWithValue("@GInvID", GInvID);
            cmdInsElement.Parameters.AddWithValue("@GKalaSecUnitID", GKalaSecUnitID);
            cmdInsElement.Parameters.AddWithValue("@SecUnitQuantity", SecUnitQuantity);
            cmdInsElement.Parameters.AddWithValue("@UnitPrice", UnitPrice);
            // A null sefareshNo or radyabiNo is sent as an empty string, never as DBNull. The
            // report queries match ingredients to View_SanadKala by plain equality on SefareshNo
            // and RadyabiNo, and a NULL never compares equal, so a row holding NULL there would
            // drop out of all of them.
            if (sefareshNo != null)
                cmdInsElement.Parameters.AddWithValue("@SefareshNo", sefareshNo);
            else
                cmdInsElement.Parameters.AddWithValue("@SefareshNo", "");
            if (radyabiNo != null)
                cmdInsElement.Parameters.AddWithValue("@RadyabiNo", radyabiNo);
            else
                cmdInsElement.Parameters.AddWithValue("@RadyabiNo", "");
            // GSaleRequestID, CenterProjectId1, CenterProjectId2 and MasrafUnitId are passed
            // unchanged; unlike the two text values they get no substitution when the caller has
            // none.
            cmdInsElement.Parameters.AddWithValue("@GSaleRequestID", GSaleRequestID); 
            cmdInsElement.Parameters.AddWithValue("@CenterProjectId1", CenterProjectId1);
            cmdInsElement.Parameters.AddWithValue("@CenterProjectId2", CenterProjectId2); 
            cmdInsElement.Parameters.AddWithValue("@MasrafUnitId", MasrafUnitId);
            // ExecuteScalar returns the first column of the first row, and its text must parse as
            // a Guid or the Guid constructor throws a FormatException.
            var data = new Guid(cmdInsElement.ExecuteScalar().ToString());

            DorsanexConnectionManager.CloseConnection(cmdInsElement.Connection, sqlTran);
            return data;
        }

        /// <summary>
        /// Returns every row the procedure yields for one production as models, in the procedure's
        /// order; a production with no ingredients gives an empty list, not null.
        /// </summary>
        public static List<ProductionIngredientsModel> SelectAllByProductionId(Guid GProductionId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The procedure's result set must contain every column ConvertDataRowToObject reads,
            // including joined names such as InvName, KalaName, SecUnitName and the center/project
            // codes.
            var cmdSelAll = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmdSelAll.CommandText = "usp_ProductionIngredientsSelectAllByProductionId";
            cmdSelAll.CommandType = CommandType.StoredProcedure;
            cmdSelAll.Parameters.AddWithValue("@GProductionId", GProductionId);
            // The reader stays open for the whole loop, and ConvertDataRowToObject reads its
            // current row each time Read returns true.
            var iDataReder = cmdSelAll.ExecuteReader();
            var oModel = new List<ProductionIngredientsModel>();
            while (iDataReder.Read())
            {
                oModel.Add(ConvertDataRowToObject(iDataReder));
            }
            // The reader is closed before CloseConnection; without multiple active result sets a
            // connection with an open reader can run no other command, which matters when the
            // caller passes a shared connection and transaction.
            iDataReder.Close();
            DorsanexConnectionManager.CloseConnection(cmdSelAll.Connection, sqlTran);

            return oModel;
        }

        /// <summary>
        /// Calls usp_ProductionIngredientsDeleteByProductionId for one production; the affected-row
        /// count from ExecuteNonQuery is discarded, so a production with nothing to delete is not
        /// an error.
        /// </summary>
        public static void DeleteByProductionId(Guid GProductionId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var cmdelete = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmdelete.CommandText = "usp_ProductionIngredientsDeleteByProductionId";
            cmdelete.CommandType = CommandType.StoredProcedure;
            cmdelete.Parameters.AddWithValue("@GProductionId", GProductionId);
            cmdelete.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(cmdelete.Connection, sqlTran);

        }

        /// <summary>
        /// Sums ingredient use per kala over productions in a date range, optionally for one group.
        /// FromDate and ToDate are strings compared with the value dbo.DateMDToSHD2 produces from
        /// each production date, so they must be in the form that function returns; BETWEEN
        /// includes both ends.
        /// </summary>
        public static DataSet SelectReport(string FromDate, string ToDate, Guid GGroupID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // CPID is NULL and the two text columns after GKalaID are empty here;
            // SelectReportByCenterBase and SelectReportByProduct fill the same leading columns
            // with a center or a product, so callers can read the three results alike.
            var cmdSelect = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Unit price is the total issue value divided by total quantity; for 40 units costing
            // 1000 in all it is 25. A group whose quantity sums to zero divides by 1 instead, as
            // the guarded divisions in the standard reports do.
            cmdSelect.CommandText = @"SELECT  NULL AS CPID, Kala.GKalaID, '' AS [کد], '' AS [مرکز/محصول], [InvKalaTypeName] AS [نوع کالا], Kala.KalaNo AS [کد کالا], Kala.KalaName AS [نام کالا], 
	Kala.vahed1 AS واحد, Kala.GroupName AS [نام گروه], Kala.FaniNo AS [شماره فنی], SUM(PId.Amount) AS مقدار, SUM(Sk.SaderePrice) / (CASE SUM(PId.Amount) WHEN 0 THEN 1 ELSE SUM(PId.Amount) END) AS [مبلغ واحد], SUM(PId.Amount * Kala.SCALE) AS وزن, 
	SUM(Sk.SaderePrice) AS [مبلغ کل], Kala.KalaDesc AS [شرح 1], Kala.KalaDesc2 AS [شرح 2], Kala.KalaDesc3 AS [شرح 3], Kala.KalaDesc4 AS [شرح 4], 
	Kala.barCode AS بارکد, Kala.code1 AS [کد کلاس], Kala.name1 AS [نام کلاس], Kala.code2 AS [کد سرگروه], Kala.name2 AS [نام سرگروه], Kala.code3 AS [کد گروه], 
	Kala.name3 AS [نام گروه1], Kala.code4 AS [کد زیرگروه], Kala.name4 AS [نام زیر گروه], Kala.code5 AS [کد دسته], Kala.name5 AS [نام دسته], 
	Kala.code6 AS [کد زیردسته], Kala.name6 AS [نام زیردسته]
FROM dbo.ProductionIngredients AS PId INNER JOIN
    dbo.View_KalaServiceWithGroup AS Kala ON PId.GKalaId = Kala.GKalaID INNER JOIN
    dbo.InvKalaType ON InvKalaType.InvKalaTypeID = Kala.InvKalaTypeID INNER JOIN
    dbo.Production ON PId.GProductionId = dbo.Production.GProductionId INNER JOIN
    dbo.View_SanadKala AS Sk ON PId.GKalaId = Sk.GKalaID AND PId.GInvID = Sk.GInvID AND 
    PId.GProductionId = Sk.GOperID AND PId.SefareshNo = Sk.SefareshNo AND PId.RadyabiNo = Sk.RadyabiNo 
WHERE  (dbo.DateMDToSHD2(dbo.Production.ProductionDate) BETWEEN @FromDate AND @ToDate) AND (Kala.GGroupID = @GGroupID OR @GGroupID IS NULL)
GROUP BY Kala.GKalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.GroupName, Kala.FaniNo, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.barCode, 
    Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4, Kala.code5, Kala.name5, Kala.code6, Kala.name6, Kala.SCALE, [InvKalaTypeName]";
            // Each ingredient is matched to View_SanadKala on kala, GInvID, production (GOperID),
            // SefareshNo and RadyabiNo; an ingredient with no matching row is left out of the sums
            // because the join is INNER, and the total value is the sum of SaderePrice over the
            // matched rows.
            cmdSelect.Parameters.AddWithValue("@FromDate", FromDate);
            cmdSelect.Parameters.AddWithValue("@ToDate", ToDate);
            // Guid.Empty stands for no group: it is sent as DBNull so the @GGroupID IS NULL branch
            // lets every group through, while any other value keeps only kala whose GGroupID
            // equals it.
            if (GGroupID != Guid.Empty)
                cmdSelect.Parameters.AddWithValue("@GGroupID", GGroupID);
            else
                cmdSelect.Parameters.AddWithValue("@GGroupID", DBNull.Value);
            var sqlDataSet = DorsanexConnectionManager.ExecuteDataset(cmdSelect);
            DorsanexConnectionManager.CloseConnection(cmdSelect.Connection, sqlTran);
            return sqlDataSet;

        }

        /// <summary>
        /// Sums, per ingredient kala, what went into productions of one product in one GInvID over
        /// a DateTime range; GKalaId is compared with Production.GProductId, so it selects the
        /// produced item, not an ingredient. Both ids are always compared with no IS NULL escape,
        /// so unlike SelectReportAllByData there is no way to ask for all products here.
        /// </summary>
        public static DataSet SelectReportByData(DateTime FromDate, DateTime ToDate, Guid GKalaId, Guid GInvId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var cmdSelect1 = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Unlike SelectReport, ProductionDate is compared directly with DateTime parameters,
            // and View_SanadKala is matched without GInvID, only on production, kala, SefareshNo
            // and RadyabiNo. ArzeshTaghribi sums SaderePrice and AmountScale sums Amount times
            // SCALE: three lines of 2 with SCALE 1.5 give 9. The LEFT join keeps ingredients that
            // have no secondary unit; their SecUnitName is NULL and they group together.
            cmdSelect1.CommandText = @"SELECT SUM(PIS.Amount) AS Amount, Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, SUM(dbo.View_SanadKala.SaderePrice) 
    AS ArzeshTaghribi, Kala.FaniNo, Kala.barCode, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.code1, Kala.name1, Kala.code2, Kala.name2, 
    Kala.code3, Kala.name3, Kala.code4, Kala.name4, dbo.tblSecondaryUnits.SecUnitName, SUM(PIS.SecUnitQuantity) AS SecUnitQuantity, SUM(PIS.Amount * Kala.SCALE) AS AmountScale
FROM dbo.Production INNER JOIN
    dbo.ProductionIngredients AS PIS ON dbo.Production.GProductionId = PIS.GProductionId INNER JOIN
    dbo.View_KalaServiceWithGroup AS Kala ON PIS.GKalaId = Kala.GKalaID INNER JOIN
    dbo.tblInv ON PIS.GInvID = dbo.tblInv.GInvID INNER JOIN
    dbo.View_SanadKala ON PIS.GProductionId = dbo.View_SanadKala.GOperID AND PIS.GKalaId = dbo.View_SanadKala.GKalaID AND 
	PIS.SefareshNo = dbo.View_SanadKala.SefareshNo AND PIS.RadyabiNo = dbo.View_SanadKala.RadyabiNo LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON PIS.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
WHERE (dbo.Production.ProductionDate BETWEEN @FromDate AND @ToDate) AND (dbo.Production.GProductId = @GKalaID) AND (dbo.Production.GInvID = @GInvId)
GROUP BY Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, Kala.FaniNo, Kala.barCode, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, 
    Kala.KalaDesc4, Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4, dbo.tblSecondaryUnits.SecUnitName, Kala.SCALE";
            // DateTime parameters carry their time part, so when ProductionDate holds a time, a
            // ToDate at midnight leaves out productions made later that day.
            cmdSelect1.Parameters.AddWithValue("@FromDate", FromDate);
            cmdSelect1.Parameters.AddWithValue("@ToDate", ToDate);
            cmdSelect1.Parameters.AddWithValue("@GKalaId", GKalaId);
            cmdSelect1.Parameters.AddWithValue("@GInvId", GInvId);
            var sqlDataSet = DorsanexConnectionManager.ExecuteDataset(cmdSelect1);
            DorsanexConnectionManager.CloseConnection(cmdSelect1.Connection, sqlTran);
            return sqlDataSet;
        }

        /// <summary>
        /// Gives the same sums as SelectReportByData, but either filter can be dropped, and every
        /// row also names the produced product and the production's GInvID, so results stay split
        /// per product and per that GInvID.
        /// </summary>
        public static DataSet SelectReportAllByData(DateTime FromDate, DateTime ToDate, Guid GKalaId, Guid GInvId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // tblInv is joined twice: once for the ingredient's GInvID and, as tblInv_1, for the
            // production's own GInvID. InvKalaMix joins tblInv_1.InvCode and the product's KalaNo
            // with an underscore, so codes 01 and K7 give 01_K7, and under the default
            // CONCAT_NULL_YIELDS_NULL setting a NULL in either part makes it NULL.
            string strSelect = @"SELECT     SUM(PIS.Amount) AS Amount, Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, SUM(dbo.View_SanadKala.SaderePrice) 
    AS ArzeshTaghribi, Kala.FaniNo, Kala.barCode, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.code1, Kala.name1, Kala.code2, Kala.name2, 
    Kala.code3, Kala.name3, Kala.code4, Kala.name4, dbo.tblSecondaryUnits.SecUnitName, SUM(PIS.SecUnitQuantity) AS SecUnitQuantity, 
    dbo.tblKala.KalaNo AS ProductNo, dbo.tblKala.KalaName AS ProductName, tblInv_1.InvCode AS ProductInvCode, tblInv_1.InvName AS ProductInvName, 
    dbo.Production.GInvID, dbo.Production.GProductId, tblInv_1.InvCode + '_' + tblKala.KalaNo AS InvKalaMix
FROM  dbo.Production INNER JOIN
    dbo.ProductionIngredients AS PIS ON dbo.Production.GProductionId = PIS.GProductionId INNER JOIN
    dbo.View_KalaServiceWithGroup AS Kala ON PIS.GKalaId = Kala.GKalaID INNER JOIN
    dbo.tblInv ON PIS.GInvID = dbo.tblInv.GInvID INNER JOIN
    dbo.View_SanadKala ON PIS.GProductionId = dbo.View_SanadKala.GOperID AND PIS.GKalaId = dbo.View_SanadKala.GKalaID AND 
	PIS.SefareshNo = dbo.View_SanadKala.SefareshNo AND PIS.RadyabiNo = dbo.View_SanadKala.RadyabiNo INNER JOIN
    dbo.tblKala ON dbo.Production.GProductId = dbo.tblKala.GKalaID INNER JOIN
    dbo.tblInv AS tblInv_1 ON dbo.Production.GInvID = tblInv_1.GInvID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON PIS.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
WHERE  (dbo.Production.ProductionDate BETWEEN @FromDate AND @ToDate) AND (dbo.Production.GProductId = @GKalaID OR @GKalaID IS NULL) AND (dbo.Production.GInvID = @GInvId OR @GInvId IS NULL)
GROUP BY Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, Kala.FaniNo, Kala.barCode, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, 
                Kala.KalaDesc4, Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4, dbo.tblSecondaryUnits.SecUnitName, 
                dbo.tblKala.KalaNo, dbo.tblKala.KalaName, tblInv_1.InvCode, tblInv_1.InvName, dbo.Production.GInvID, dbo.Production.GProductId";
            var cmdSelect1 = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmdSelect1.CommandText = strSelect;
            cmdSelect1.Parameters.AddWithValue("@FromDate", FromDate);
            cmdSelect1.Parameters.AddWithValue("@ToDate", ToDate);
            // Guid.Empty for either id becomes DBNull, which turns on the matching IS NULL branch
            // and removes that filter; with both empty every product and GInvID in the date range
            // is returned.
            if (GKalaId == Guid.Empty) cmdSelect1.Parameters.AddWithValue("@GKalaId", DBNull.Value);
            else cmdSelect1.Parameters.AddWithValue("@GKalaId", GKalaId);
            if (GInvId == Guid.Empty) cmdSelect1.Parameters.AddWithValue("@GInvId", DBNull.Value);
            else cmdSelect1.Parameters.AddWithValue("@GInvId", GInvId);

            var sqlDataSet = DorsanexConnectionManager.ExecuteDataset(cmdSelect1);
            DorsanexConnectionManager.CloseConnection(cmdSelect1.Connection, sqlTran);
            return sqlDataSet;
        }

        /// <summary>
        /// Gives the same ingredient sums as SelectReport, split by the center base each production
        /// is linked to through ProductionToCenterBase, with CPID and the first two text columns
        /// holding that center. Both joins are INNER, so a production linked to two centers is
        /// counted under each and one with no link is left out. It has no unit-price column and
        /// stops at code4/name4, so it returns fewer columns than SelectReport.
        /// </summary>
        public static DataSet SelectReportByCenterBase(string FromDate, string ToDate, Guid GGroupID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var cmdSelect = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmdSelect.CommandText = @"SELECT  tblCenterBase.GcbID AS CPID, Kala.GKalaID, tblCenterBase.cbCode AS [کد], tblCenterBase.cbName AS [مرکز/محصول], [InvKalaTypeName] AS [نوع کالا], Kala.KalaNo AS [کد کالا], 
	Kala.KalaName AS [نام کالا], Kala.vahed1 AS واحد, Kala.GroupName AS [نام گروه], Kala.FaniNo AS [شماره فنی], SUM(PId.Amount) AS مقدار, 
    SUM(PId.Amount * kala.Scale) AS وزن, SUM(Sk.SaderePrice) AS [مبلغ کل], Kala.KalaDesc AS [شرح 1], Kala.KalaDesc2 AS [شرح 2], 
    Kala.KalaDesc3 AS [شرح 3], Kala.KalaDesc4 AS [شرح 4], Kala.barCode AS بارکد, Kala.code1 AS [کد کلاس], Kala.name1 AS [نام کلاس], Kala.code2 AS [کد سرگروه], 
    Kala.name2 AS [نام سرگروه], Kala.code3 AS [کد گروه], Kala.name3 AS [نام گروه1], Kala.code4 AS [کد زیرگروه], Kala.name4 AS [نام زیر گروه]
FROM  dbo.ProductionIngredients AS PId INNER JOIN
    dbo.View_KalaServiceWithGroup AS Kala ON PId.GKalaId = Kala.GKalaID INNER JOIN
    dbo.InvKalaType ON InvKalaType.InvKalaTypeID = Kala.InvKalaTypeID INNER JOIN
    dbo.Production ON PId.GProductionId = dbo.Production.GProductionId INNER JOIN
    dbo.View_SanadKala AS Sk ON PId.GKalaId = Sk.GKalaID AND PId.GInvID = Sk.GInvID AND
    PId.GProductionId = Sk.GOperID AND PId.SefareshNo = Sk.SefareshNo AND PId.RadyabiNo = Sk.RadyabiNo INNER JOIN
    dbo.ProductionToCenterBase ON dbo.Production.GProductionId = dbo.ProductionToCenterBase.GProductionId INNER JOIN
    dbo.tblCenterBase ON dbo.ProductionToCenterBase.GCbId = dbo.tblCenterBase.GcbID
WHERE  (dbo.DateMDToSHD2(dbo.Production.ProductionDate) BETWEEN @FromDate AND @ToDate) AND (Kala.GGroupID = @GGroupID OR @GGroupID IS NULL)
GROUP BY tblCenterBase.GcbID, tblCenterBase.cbCode, Kala.GKalaID, KalaNo, KalaName, vahed1, GroupName, FaniNo, KalaDesc, KalaDesc2, KalaDesc3, [InvKalaTypeName],
	KalaDesc4, barCode, code1, name1, code2, name2, code3, name3, code4, name4, tblCenterBase.cbName, kala.Scale";
            cmdSelect.Parameters.AddWithValue("@FromDate", FromDate);
            cmdSelect.Parameters.AddWithValue("@ToDate", ToDate);
            if (GGroupID != Guid.Empty)
                cmdSelect.Parameters.AddWithValue("@GGroupID", GGroupID);
            else
                cmdSelect.Parameters.AddWithValue("@GGroupID", DBNull.Value);
            var sqlDataSet = DorsanexConnectionManager.ExecuteDataset(cmdSelect);
            DorsanexConnectionManager.CloseConnection(cmdSelect.Connection, sqlTran);
            return sqlDataSet;
        }

        /// <summary>
        /// Splits the sums by the product each production made: tblKala is joined on
        /// Production.GProductId, and CPID and the first two text columns hold that product's id,
        /// KalaNo and KalaName, while the Kala alias still describes the ingredient. A production
        /// whose product has no tblKala row drops out of the INNER join.
        /// </summary>
        public static DataSet SelectReportByProduct(string FromDate, string ToDate, Guid GGroupID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var cmdSelect = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmdSelect.CommandText =
                @"SELECT tblKala.GKalaID AS CPID, Kala.GKalaID, tblKala.KalaNo AS [کد], tblKala.KalaName AS [مرکز/محصول], [InvKalaTypeName] AS [نوع کالا], Kala.KalaNo AS [کد کالا], 
	Kala.KalaName AS [نام کالا], Kala.vahed1 AS واحد, Kala.GroupName AS [نام گروه], Kala.FaniNo AS [شماره فنی], SUM(PId.Amount) AS مقدار, 
	SUM(PId.Amount * kala.Scale) AS وزن, SUM(Sk.SaderePrice) AS [مبلغ کل], Kala.KalaDesc AS [شرح 1], 
	Kala.KalaDesc2 AS [شرح 2], Kala.KalaDesc3 AS [شرح 3], Kala.KalaDesc4 AS [شرح 4], Kala.barCode AS بارکد, Kala.code1 AS [کد کلاس], Kala.name1 AS [نام کلاس], 
	Kala.code2 AS [کد سرگروه], Kala.name2 AS [نام سرگروه], Kala.code3 AS [کد گروه], Kala.name3 AS [نام گروه1], Kala.code4 AS [کد زیرگروه], Kala.name4 AS [نام زیر گروه]
FROM  dbo.ProductionIngredients AS PId INNER JOIN
	dbo.View_KalaServiceWithGroup AS Kala ON PId.GKalaId = Kala.GKalaID INNER JOIN
	dbo.InvKalaType ON InvKalaType.InvKalaTypeID = Kala.InvKalaTypeID INNER JOIN
	dbo.Production ON PId.GProductionId = dbo.Production.GProductionId INNER JOIN
	dbo.View_SanadKala AS Sk ON PId.GKalaId = Sk.GKalaID AND PId.GInvID = Sk.GInvID AND
	PId.GProductionId = Sk.GOperID AND PId.SefareshNo = Sk.SefareshNo AND PId.RadyabiNo = Sk.RadyabiNo INNER JOIN
	dbo.tblKala ON dbo.Production.GProductId = dbo.tblKala.GKalaID
WHERE (dbo.DateMDToSHD2(dbo.Production.ProductionDate) BETWEEN @FromDate AND @ToDate) AND (Kala.GGroupID = @GGroupID OR @GGroupID IS NULL)
GROUP BY tblKala.KalaNo, tblKala.GKalaID, Kala.GKalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.GroupName, Kala.FaniNo, Kala.KalaDesc, Kala.KalaDesc2, 
	Kala.KalaDesc3, Kala.KalaDesc4, Kala.barCode, Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4, tblKala.KalaName, 
	kala.Scale, [InvKalaTypeName]";
            cmdSelect.Parameters.AddWithValue("@FromDate", FromDate);
            cmdSelect.Parameters.AddWithValue("@ToDate", ToDate);
            if (GGroupID != Guid.Empty)
                cmdSelect.Parameters.AddWithValue("@GGroupID", GGroupID);
            else
                cmdSelect.Parameters.AddWithValue("@GGroupID", DBNull.Value);
            var sqlDataSet = DorsanexConnectionManager.ExecuteDataset(cmdSelect);
            DorsanexConnectionManager.CloseConnection(cmdSelect.Connection, sqlTran);
            return sqlDataSet;
        }

        /// <summary>
        /// Compares, per ingredient kala, the quantity the production formulas call for with the
        /// quantity used, and the values of both. Nesbat is the production amount over the formula
        /// amount, with a zero formula amount treated as 1. Example: a formula for 50 units needs
        /// 10 of a kala and a production makes 200, so Nesbat is 4 and the formula quantity is 40;
        /// if 44 were used at a total of 880, the formula value is 40 * 880 / 44 = 800, and the
        /// deviations are 40 - 44 = -4 and 800 - 880 = -80.
        /// </summary>
        public static DataSet SelectStandardReport(DateTime FromDate, DateTime ToDate, Guid GGroupID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // T1 is joined with OUTER APPLY, so an ingredient that is not in its production's
            // formula still counts in the actual columns; its formula product is NULL, which SUM
            // ignores, and when no row of a group finds a formula line the formula columns and
            // both deviations come out NULL.
            var cmdSelect = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // The outer query only works out the two deviation columns from the inner sums; it
            // returns CPID as a NULL literal and does not pass GKalaID through.
            cmdSelect.CommandText = @"SELECT NULL AS CPID, [مرکز_محصول], [کد کالا], [نام کالا], واحد, [نام گروه], [شماره فنی], [مقدار طبق فرمول], [مقدار واقعی] , [مقدار طبق فرمول] - [مقدار واقعی] AS [انحراف مقدار], 
	[مبلغ کل طبق فرمول], [مبلغ کل واقعی], [مبلغ کل طبق فرمول] - [مبلغ کل واقعی] AS [انحراف مبلغ کل], [شرح 1], [شرح 2], [شرح 3], [شرح 4], بارکد, [کد کلاس], [نام کلاس], [کد سرگروه], 
	[نام سرگروه], [کد گروه], [نام گروه1], [کد زیرگروه], [نام زیر گروه]
FROM (SELECT NULL AS CPID, Kala.GKalaID, '' AS [مرکز_محصول], Kala.KalaNo AS [کد کالا], Kala.KalaName AS [نام کالا], Kala.vahed1 AS واحد, Kala.GroupName AS [نام گروه], 
    Kala.FaniNo AS [شماره فنی], SUM(FormulIngAmount * Nesbat) AS [مقدار طبق فرمول], SUM(PId.Amount) AS [مقدار واقعی], 
    SUM(FormulIngAmount * Nesbat) * SUM(dbo.View_SanadKala.SaderePrice) / (CASE SUM(PId.Amount) WHEN 0 THEN 1 ELSE SUM(PId.Amount) END) AS [مبلغ کل طبق فرمول], 
    SUM(dbo.View_SanadKala.SaderePrice) AS [مبلغ کل واقعی], Kala.KalaDesc AS [شرح 1], Kala.KalaDesc2 AS [شرح 2], Kala.KalaDesc3 AS [شرح 3], Kala.KalaDesc4 AS [شرح 4], 
    Kala.barCode AS بارکد, Kala.code1 AS [کد کلاس], Kala.name1 AS [نام کلاس], Kala.code2 AS [کد سرگروه], Kala.name2 AS [نام سرگروه], Kala.code3 AS [کد گروه], 
	Kala.name3 AS [نام گروه1], Kala.code4 AS [کد زیرگروه], Kala.name4 AS [نام زیر گروه]
FROM dbo.ProductionIngredients AS PId INNER JOIN
    dbo.View_KalaServiceWithGroup AS Kala ON PId.GKalaId = Kala.GKalaID INNER JOIN
    dbo.Production ON PId.GProductionId = dbo.Production.GProductionId INNER JOIN
    dbo.View_SanadKala ON PId.GKalaId = dbo.View_SanadKala.GKalaID AND PId.GInvID = dbo.View_SanadKala.GInvID AND PId.SefareshNo = dbo.View_SanadKala.SefareshNo AND
     PId.RadyabiNo = dbo.View_SanadKala.RadyabiNo AND PId.GProductionId = dbo.View_SanadKala.GOperID OUTER APPLY 
	(SELECT Ingredients.GKalaID, Ingredients.GFormulaId, dbo.Ingredients.Amount AS FormulIngAmount,dbo.Formula.Amount AS FormulaAmount, 
			dbo.Production.Amount / (CASE dbo.Formula.Amount WHEN 0 THEN 1 ELSE dbo.Formula.Amount END) AS Nesbat
	FROM dbo.Ingredients INNER JOIN dbo.Formula ON dbo.Ingredients.GFormulaId = dbo.Formula.GFormulaId
	WHERE dbo.Formula.GFormulaId = dbo.Production.GFormulaId AND Ingredients.GKalaID = Kala.GKalaID) AS T1
WHERE     (dbo.Production.ProductionDate BETWEEN @FromDate AND @ToDate) AND (Kala.GGroupID = @GGroupID OR @GGroupID IS NULL)
GROUP BY Kala.GKalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.GroupName, Kala.FaniNo, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, 
		Kala.KalaDesc4, Kala.barCode, Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4) AS KOLI";
            // These are DateTime parameters compared with ProductionDate directly, unlike the
            // string dates of SelectReport, and BETWEEN includes both ends.
            cmdSelect.Parameters.AddWithValue("@FromDate", FromDate);
            cmdSelect.Parameters.AddWithValue("@ToDate", ToDate);
            if (GGroupID != Guid.Empty)
                cmdSelect.Parameters.AddWithValue("@GGroupID", GGroupID);
            else
                cmdSelect.Parameters.AddWithValue("@GGroupID", DBNull.Value);
            var sqlDataSet = DorsanexConnectionManager.ExecuteDataset(cmdSelect);
            DorsanexConnectionManager.CloseConnection(cmdSelect.Connection, sqlTran);
            return sqlDataSet;
        }

        /// <summary>
        /// Runs the same comparison split by linked center base. T1 only takes formulas that
        /// FormulaToCenterBase ties to the same center as the production's ProductionToCenterBase
        /// link, so a production linked to a center its formula is not tied to gets NULL formula
        /// columns. The inner CPID holds the center id, but the outer query returns NULL in its
        /// place; the center name is in the first text column.
        /// </summary>
        public static DataSet SelectStandardReportByCenterBase(DateTime FromDate, DateTime ToDate, Guid GGroupID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var cmdSelect = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmdSelect.CommandText = @"SELECT    NULL AS CPID, [مرکز_محصول], [کد کالا], [نام کالا], واحد, [نام گروه], [شماره فنی], [مقدار طبق فرمول], [مقدار واقعی] , [مقدار طبق فرمول] - [مقدار واقعی] AS [انحراف مقدار], 
	[مبلغ کل طبق فرمول], [مبلغ کل واقعی], [مبلغ کل طبق فرمول] - [مبلغ کل واقعی] AS [انحراف مبلغ کل], [شرح 1], [شرح 2], [شرح 3], [شرح 4], بارکد, [کد کلاس], [نام کلاس], [کد سرگروه], 
	[نام سرگروه], [کد گروه], [نام گروه1], [کد زیرگروه], [نام زیر گروه]
FROM (SELECT  tblCenterBase.GcbID AS CPID, Kala.GKalaID, tblCenterBase.cbName AS [مرکز_محصول], Kala.KalaNo AS [کد کالا], Kala.KalaName AS [نام کالا], Kala.vahed1 AS واحد, 
		Kala.GroupName AS [نام گروه], Kala.FaniNo AS [شماره فنی], SUM(FormulIngAmount * Nesbat) AS [مقدار طبق فرمول], SUM(PId.Amount) AS [مقدار واقعی],  
        SUM(FormulIngAmount * Nesbat) * SUM(dbo.View_SanadKala.SaderePrice) / (CASE SUM(PId.Amount) WHEN 0 THEN 1 ELSE SUM(PId.Amount) END) AS [مبلغ کل طبق فرمول], 
        SUM(dbo.View_SanadKala.SaderePrice) AS [مبلغ کل واقعی], Kala.KalaDesc AS [شرح 1], Kala.KalaDesc2 AS [شرح 2], 
        Kala.KalaDesc3 AS [شرح 3], Kala.KalaDesc4 AS [شرح 4], Kala.barCode AS بارکد, Kala.code1 AS [کد کلاس], Kala.name1 AS [نام کلاس], Kala.code2 AS [کد سرگروه], 
        Kala.name2 AS [نام سرگروه], Kala.code3 AS [کد گروه], Kala.name3 AS [نام گروه1], Kala.code4 AS [کد زیرگروه], Kala.name4 AS [نام زیر گروه]
FROM dbo.ProductionIngredients AS PId INNER JOIN
	dbo.View_KalaServiceWithGroup AS Kala ON PId.GKalaId = Kala.GKalaID INNER JOIN
	dbo.Production ON PId.GProductionId = dbo.Production.GProductionId INNER JOIN
	dbo.View_SanadKala ON PId.GKalaId = dbo.View_SanadKala.GKalaID AND PId.GInvID = dbo.View_SanadKala.GInvID AND PId.SefareshNo = dbo.View_SanadKala.SefareshNo AND
	PId.RadyabiNo = dbo.View_SanadKala.RadyabiNo AND PId.GProductionId = dbo.View_SanadKala.GOperID INNER JOIN
	dbo.ProductionToCenterBase ON dbo.Production.GProductionId = dbo.ProductionToCenterBase.GProductionId INNER JOIN
	dbo.tblCenterBase ON dbo.ProductionToCenterBase.GCbId = dbo.tblCenterBase.GcbID OUTER APPLY 
	    (SELECT Ingredients.GKalaID, Ingredients.GFormulaId, dbo.Ingredients.Amount AS FormulIngAmount,
			    dbo.Formula.Amount AS FormulaAmount, dbo.Production.Amount / (CASE dbo.Formula.Amount WHEN 0 THEN 1 ELSE dbo.Formula.Amount END) AS Nesbat
	    FROM dbo.Ingredients INNER JOIN dbo.Formula ON dbo.Ingredients.GFormulaId = dbo.Formula.GFormulaId INNER JOIN 
			FormulaToCenterBase ON FormulaToCenterBase.GFormulaId = dbo.Formula.GFormulaId
	    WHERE dbo.Formula.GFormulaId = dbo.Production.GFormulaId AND Ingredients.GKalaID = Kala.GKalaID AND
			dbo.ProductionToCenterBase.GcbID = FormulaToCenterBase.GcbID) AS T1
WHERE     (dbo.Production.ProductionDate BETWEEN @FromDate AND @ToDate) AND (Kala.GGroupID = @GGroupID OR @GGroupID IS NULL)
GROUP BY tblCenterBase.GcbID, Kala.GKalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.GroupName, Kala.FaniNo, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.barCode, 
                        Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4, tblCenterBase.cbName) AS KOLI";
            cmdSelect.Parameters.AddWithValue("@FromDate", FromDate);
            cmdSelect.Parameters.AddWithValue("@ToDate", ToDate);
            if (GGroupID != Guid.Empty)
                cmdSelect.Parameters.AddWithValue("@GGroupID", GGroupID);
            else
                cmdSelect.Parameters.AddWithValue("@GGroupID", DBNull.Value);
            var sqlDataSet = DorsanexConnectionManager.ExecuteDataset(cmdSelect);
            DorsanexConnectionManager.CloseConnection(cmdSelect.Connection, sqlTran);
            return sqlDataSet;
        }

        /// <summary>
        /// Runs the same comparison split by the produced product. T1 also requires the formula's
        /// GProductId to equal the production's, so a formula that belongs to another product
        /// yields no formula quantity. The product's KalaName fills the first text column, and
        /// productions whose product has no tblKala row drop out of the INNER join.
        /// </summary>
        public static DataSet SelectStandardReportByProduct(DateTime FromDate, DateTime ToDate, Guid GGroupID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var cmdSelect = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmdSelect.CommandText = @"SELECT NULL AS CPID, [مرکز_محصول], [کد کالا], [نام کالا], واحد, [نام گروه], [شماره فنی], [مقدار طبق فرمول], [مقدار واقعی] , [مقدار طبق فرمول] - [مقدار واقعی] AS [انحراف مقدار], 
	[مبلغ کل طبق فرمول], [مبلغ کل واقعی], [مبلغ کل طبق فرمول] - [مبلغ کل واقعی] AS [انحراف مبلغ کل], [شرح 1], [شرح 2], [شرح 3], [شرح 4], بارکد, [کد کلاس], [نام کلاس], [کد سرگروه], 
	[نام سرگروه], [کد گروه], [نام گروه1], [کد زیرگروه], [نام زیر گروه]
FROM (SELECT tblKala.GKalaID AS CPID, Kala.GKalaID, tblKala.KalaName AS [مرکز_محصول], Kala.KalaNo AS [کد کالا], Kala.KalaName AS [نام کالا], Kala.vahed1 AS واحد, Kala.GroupName AS [نام گروه], 
	    Kala.FaniNo AS [شماره فنی], SUM(FormulIngAmount * Nesbat) AS [مقدار طبق فرمول], SUM(PId.Amount) AS [مقدار واقعی], 
        SUM(FormulIngAmount * Nesbat) * SUM(dbo.View_SanadKala.SaderePrice) / (CASE SUM(PId.Amount) WHEN 0 THEN 1 ELSE SUM(PId.Amount) END) AS [مبلغ کل طبق فرمول], 
        SUM(dbo.View_SanadKala.SaderePrice) AS [مبلغ کل واقعی], Kala.KalaDesc AS [شرح 1], Kala.KalaDesc2 AS [شرح 2], 
        Kala.KalaDesc3 AS [شرح 3], Kala.KalaDesc4 AS [شرح 4], Kala.barCode AS بارکد, Kala.code1 AS [کد کلاس], Kala.name1 AS [نام کلاس], Kala.code2 AS [کد سرگروه], 
        Kala.name2 AS [نام سرگروه], Kala.code3 AS [کد گروه], Kala.name3 AS [نام گروه1], Kala.code4 AS [کد زیرگروه], Kala.name4 AS [نام زیر گروه]
FROM  dbo.ProductionIngredients AS PId INNER JOIN
    dbo.View_KalaServiceWithGroup AS Kala ON PId.GKalaId = Kala.GKalaID INNER JOIN
    dbo.Production ON PId.GProductionId = dbo.Production.GProductionId INNER JOIN
    dbo.View_SanadKala ON PId.GKalaId = dbo.View_SanadKala.GKalaID AND PId.GInvID = dbo.View_SanadKala.GInvID AND PId.SefareshNo = dbo.View_SanadKala.SefareshNo AND
    PId.RadyabiNo = dbo.View_SanadKala.RadyabiNo AND PId.GProductionId = dbo.View_SanadKala.GOperID INNER JOIN
    dbo.tblKala ON dbo.Production.GProductId = dbo.tblKala.GKalaID OUTER APPLY 
	(SELECT Ingredients.GKalaID, Ingredients.GFormulaId, dbo.Ingredients.Amount AS FormulIngAmount,
			dbo.Formula.Amount AS FormulaAmount, dbo.Production.Amount / (CASE dbo.Formula.Amount WHEN 0 THEN 1 ELSE dbo.Formula.Amount END) AS Nesbat
	FROM dbo.Ingredients INNER JOIN dbo.Formula ON dbo.Ingredients.GFormulaId = dbo.Formula.GFormulaId
	WHERE dbo.Formula.GFormulaId = dbo.Production.GFormulaId AND Ingredients.GKalaID = Kala.GKalaID AND
		Formula.GProductId = dbo.Production.GProductId) AS T1
		WHERE     (dbo.Production.ProductionDate BETWEEN @FromDate AND @ToDate) AND (Kala.GGroupID = @GGroupID OR @GGroupID IS NULL)
GROUP BY tblKala.GKalaID, Kala.GKalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.GroupName, Kala.FaniNo, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.barCode, 
            Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4, tblKala.KalaName) AS KOLI";
            cmdSelect.Parameters.AddWithValue("@FromDate", FromDate);
            cmdSelect.Parameters.AddWithValue("@ToDate", ToDate);
            if (GGroupID != Guid.Empty)
                cmdSelect.Parameters.AddWithValue("@GGroupID", GGroupID);
            else
                cmdSelect.Parameters.AddWithValue("@GGroupID", DBNull.Value);
            var sqlDataSet = DorsanexConnectionManager.ExecuteDataset(cmdSelect);
            DorsanexConnectionManager.CloseConnection(cmdSelect.Connection, sqlTran);
            return sqlDataSet;
        }

        /// <summary>
        /// Lists each ingredient line of one production with a unit price found as of OperDate.
        /// IngPrice takes the latest View_SanadKala row on or before OperDate for the same kala,
        /// GInvID, SefareshNo and RadyabiNo with UnitPrice above 0 and a nonzero Varede + Sadere.
        /// It then divides the combined price by the combined quantity: Varede 0, Sadere 8,
        /// VaredePrice 0 and SaderePrice 160 give 20, and an Amount of 5 is then valued at 100.
        /// </summary>
        public static DataSet SelectByDataSet(Guid GProductionId, string OperDate, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var cmdSelect = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // When no row qualifies the OUTER APPLY gives NULL, ISNULL turns the price into 0, and
            // the ingredient is still listed with a value of 0. When several rows share the latest
            // OperDate, the ORDER BY does not fix which one TOP 1 takes.
            cmdSelect.CommandText = @"SELECT Iv.InvName AS انبار, Kl.KalaNo AS [کد کالا], Kl.KalaName AS [نام کالا], Kl.vahed1 AS [واحد شمارش], Kl.FaniNo AS [شماره فنی], 
    Su.SecUnitName AS [عنوان واحد دوم], PIg.SecUnitQuantity AS [مقدار واحد دوم], PIg.Charge1 AS [شارژ 1], PIg.Charge2 AS [شارژ 2], PIg.Charge3 AS [شارژ 3], 
	PIg.SefareshNo AS [شماره سفارش], PIg.RadyabiNo AS [شماره ردیابی], PIg.UsingUnit AS [مورد استفاده], ISNULL(IngPrice.UnitPrice, 0) AS [مبلغ واحد], 
	PIg.Amount AS مقدار, PIg.Amount * ISNULL(IngPrice.UnitPrice, 0) AS [مبلغ کالا]
FROM dbo.ProductionIngredients AS PIg INNER JOIN
    dbo.tblKala AS Kl ON PIg.GKalaId = Kl.GKalaID INNER JOIN
    dbo.tblInv AS Iv ON PIg.GInvID = Iv.GInvID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS Su ON PIg.GKalaSecUnitID = Su.GSecUnitID OUTER APPLY
    (SELECT TOP 1 (VaredePrice + SaderePrice) / (Varede + Sadere) AS UnitPrice FROM View_SanadKala 
	 WHERE OperDate <= @OperDate AND GKalaId = PIg.GKalaId AND GInvID = PIg.GInvID AND 
		SefareshNo = PIg.SefareshNo AND RadyabiNo = PIg.RadyabiNo AND UnitPrice > 0 AND (Varede + Sadere) <> 0
	 ORDER BY OperDate DESC) AS IngPrice
WHERE PIg.GProductionId = @GProductionId";
            // OperDate is passed as text, so AddWithValue types it as nvarchar and OperDate <=
            // @OperDate follows SQL Server's conversion rules for the view column's type.
            cmdSelect.Parameters.AddWithValue("@GProductionId", GProductionId);
            cmdSelect.Parameters.AddWithValue("@OperDate", OperDate);
            var sqlDataSet = DorsanexConnectionManager.ExecuteDataset(cmdSelect);
            DorsanexConnectionManager.CloseConnection(cmdSelect.Connection, sqlTran);
            return sqlDataSet;
        }

        /// <summary>
        /// Totals ingredients over several productions: the inner query prices each ingredient line
        /// as SelectByDataSet does, and the outer query sums per InvName, kala, secondary unit,
        /// SefareshNo and RadyabiNo. Each line is valued at its own unit price before summing, so
        /// lines of 3 at 10 and 2 at 15 total 60, not an average price times 5.
        /// </summary>
        public static DataSet SelectTajmiByDataSet(string ProductionIds, string OperDate, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var cmdSelect = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // The id parameters must be attached to this same command before it runs, and the
            // returned name list is spliced into the IN clause below; only the generated parameter
            // names enter the SQL text, never the caller's string.
            var productionIdList = AddProductionIdParameters(cmdSelect, ProductionIds);
            // Grouping uses names and codes rather than Guids, so lines that agree on every
            // grouped text column merge into one row even when their ids differ.
            cmdSelect.CommandText = @"SELECT InvName AS انبار, KalaNo AS [کد کالا], KalaName AS [نام کالا], vahed1 AS [واحد شمارش], FaniNo AS [شماره فنی], SUM(Amount) AS مقدار, 
	SecUnitName AS [عنوان واحد دوم], SUM(SecUnitQuantity) AS [مقدار واحد دوم], SUM(Charge1) AS [شارژ 1], SUM(Charge2) AS [شارژ 2], SUM(Charge3) AS [شارژ 3], 
	SefareshNo AS [شماره سفارش], RadyabiNo AS [شماره ردیابی], SUM(Amount * UnitPrice) AS [مبلغ کالا]
FROM (SELECT Iv.InvName, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.FaniNo, PIg.Amount, Su.SecUnitName, PIg.SecUnitQuantity, PIg.Charge1, PIg.Charge2, PIg.Charge3, 
			PIg.SefareshNo, PIg.RadyabiNo, PIg.UsingUnit, ISNULL(IngPrice.UnitPrice, 0) AS UnitPrice
		FROM  dbo.ProductionIngredients AS PIg INNER JOIN
			dbo.tblKala AS Kl ON PIg.GKalaId = Kl.GKalaID INNER JOIN
			dbo.tblInv AS Iv ON PIg.GInvID = Iv.GInvID LEFT OUTER JOIN
			dbo.tblSecondaryUnits AS Su ON PIg.GKalaSecUnitID = Su.GSecUnitID OUTER APPLY
			(SELECT TOP 1 (VaredePrice + SaderePrice) / (Varede + Sadere) AS UnitPrice FROM View_SanadKala 
			 WHERE OperDate <= @OperDate AND GKalaId = PIg.GKalaId AND GInvID = PIg.GInvID AND 
				SefareshNo = PIg.SefareshNo AND RadyabiNo = PIg.RadyabiNo AND UnitPrice > 0 AND (Varede + Sadere) <> 0
			 ORDER BY OperDate DESC) AS IngPrice
		WHERE PIg.GProductionId IN (" + productionIdList + ")) AS Pg " +
                                 "GROUP BY InvName, KalaNo, KalaName, vahed1, FaniNo, SecUnitName, SefareshNo, RadyabiNo";
            // @OperDate is the only fixed parameter; the id parameters are already on the command
            // from AddProductionIdParameters.
            cmdSelect.Parameters.AddWithValue("@OperDate", OperDate);
            var sqlDataSet = DorsanexConnectionManager.ExecuteDataset(cmdSelect);
            DorsanexConnectionManager.CloseConnection(cmdSelect.Connection, sqlTran);
            return sqlDataSet;
        }

        /// <summary>
        /// Lists every ingredient line of the given productions, priced as in SelectByDataSet,
        /// without grouping; the extra GProductionId column lets a caller split the rows back by
        /// production. Row order is not fixed, since the query has no ORDER BY.
        /// </summary>
        public static DataSet SelectAllByDataSet(string ProductionIds, string OperDate, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var cmdSelect = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Called before CommandText is set because the parameter names it returns become part
            // of that text; an empty or unparseable list gives IN (NULL) and an empty table.
            var productionIdList = AddProductionIdParameters(cmdSelect, ProductionIds);
            cmdSelect.CommandText = @"SELECT Iv.InvName AS انبار, Kl.KalaNo AS [کد کالا], Kl.KalaName AS [نام کالا], Kl.vahed1 AS [واحد شمارش], Kl.FaniNo AS [شماره فنی], 
    Su.SecUnitName AS [عنوان واحد دوم], PIg.SecUnitQuantity AS [مقدار واحد دوم], PIg.Charge1 AS [شارژ 1], PIg.Charge2 AS [شارژ 2], PIg.Charge3 AS [شارژ 3], 
	PIg.SefareshNo AS [شماره سفارش], PIg.RadyabiNo AS [شماره ردیابی], PIg.UsingUnit AS [مورد استفاده], ISNULL(IngPrice.UnitPrice, 0) AS [مبلغ واحد], 
	PIg.Amount AS مقدار, PIg.Amount * ISNULL(IngPrice.UnitPrice, 0) AS [مبلغ کالا], GProductionId
FROM dbo.ProductionIngredients AS PIg INNER JOIN
    dbo.tblKala AS Kl ON PIg.GKalaId = Kl.GKalaID INNER JOIN
    dbo.tblInv AS Iv ON PIg.GInvID = Iv.GInvID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS Su ON PIg.GKalaSecUnitID = Su.GSecUnitID OUTER APPLY
    (SELECT TOP 1 (VaredePrice + SaderePrice) / (Varede + Sadere) AS UnitPrice FROM View_SanadKala 
	 WHERE OperDate <= @OperDate AND GKalaId = PIg.GKalaId AND GInvID = PIg.GInvID AND 
		SefareshNo = PIg.SefareshNo AND RadyabiNo = PIg.RadyabiNo AND UnitPrice > 0 AND (Varede + Sadere) <> 0
	 ORDER BY OperDate DESC) AS IngPrice
WHERE PIg.GProductionId IN (" + productionIdList + ")";
            cmdSelect.Parameters.AddWithValue("@OperDate", OperDate);
            var sqlDataSet = DorsanexConnectionManager.ExecuteDataset(cmdSelect);
            DorsanexConnectionManager.CloseConnection(cmdSelect.Connection, sqlTran);
            return sqlDataSet;
        }
    }
}
