/*
 * Reads and writes the waste items recorded against a production run, and builds summary reports
 * over them. Each public method gets a command from DorsanexConnectionManager.ConfigureCommand,
 * runs either a stored procedure or an inline SQL query, and releases the connection through
 * CloseConnection with the caller's transaction. Reads that return single rows go through
 * ConvertDataRowToObject into ProductionLossProductModel, while the reports return untyped
 * DataSets with display column aliases. Several report methods treat Guid.Empty as "no filter":
 * they send it as SQL NULL so that the matching "OR ... IS NULL" clause lets every row through.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DORSANEX.IndustrialAccModel;
using System.Data.SqlClient;
using System.Data;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Data access for waste items recorded against a production run. Every method builds its
    /// command through DorsanexConnectionManager.ConfigureCommand and hands it back to
    /// CloseConnection with the same transaction, so callers can put several calls in one
    /// transaction.
    /// </summary>
    public sealed class ProductionLossProductDAL
    {
        #region Private Methods
        /// <summary>
        /// Maps the reader's current row onto a new model. The reader must expose every column
        /// named here, including the joined name and code columns; if any is missing, the indexer
        /// throws. Id, number and Guid columns are copied only when they are not DBNull, so a NULL
        /// leaves the model's default value in place.
        /// </summary>
        private static ProductionLossProductModel ConvertDataRowToObject(System.Data.IDataReader iDataReader)
        {
            ProductionLossProductModel m = new ProductionLossProductModel();

            // Each value is read as text and then parsed, so the column's text must be a form that
            // int.Parse, decimal.Parse or the Guid constructor accepts. Both the ToString and the
            // Parse step use the current culture.
            if (iDataReader["ProductionLossProductId"] != System.DBNull.Value)
                m.ProductionLossProductId = int.Parse(iDataReader["ProductionLossProductId"].ToString());

            if (iDataReader["GProductionLossProductId"] != System.DBNull.Value)
                m.GProductionLossProductId = new Guid(iDataReader["GProductionLossProductId"].ToString());

            if (iDataReader["GProductionId"] != System.DBNull.Value)
                m.GProductionId = new Guid(iDataReader["GProductionId"].ToString());

            if (iDataReader["GKalaId"] != System.DBNull.Value)
                m.GKalaId = new Guid(iDataReader["GKalaId"].ToString());

            if (iDataReader["Amount"] != System.DBNull.Value)
                m.Amount = decimal.Parse(iDataReader["Amount"].ToString());

            if (iDataReader["GInvID"] != System.DBNull.Value)
                m.GInvID = new Guid(iDataReader["GInvId"].ToString());

            if (iDataReader["Cost"] != System.DBNull.Value)
                m.Cost = decimal.Parse(iDataReader["Cost"].ToString());

            // Text columns are read without a DBNull check; DBNull.ToString gives an empty string,
            // so these fields come back as "" rather than null when the column is NULL.
            m.InvName = iDataReader["InvName"].ToString();
            m.KalaName = iDataReader["KalaName"].ToString();
            m.KalaNo = iDataReader["KalaNo"].ToString();
            // KalaUnitName is filled from the Vahed1 column, not from a column with its own name.
            m.KalaUnitName = iDataReader["Vahed1"].ToString();
            m.FaniNo = iDataReader["FaniNo"].ToString();

            m.SefareshNo = iDataReader["SefareshNo"].ToString();
            m.RadyabiNo = iDataReader["RadyabiNo"].ToString();

            // The secondary unit id and quantity follow the same NULL rule as above, while the
            // unit's name is always set, possibly to "".
            if (iDataReader["GKalaSecUnitID"] != System.DBNull.Value) 
                m.GKalaSecUnitID = new Guid(iDataReader["GKalaSecUnitID"].ToString());     
            m.SecUnitName = iDataReader["SecUnitName"].ToString(); 
            if (iDataReader["SecUnitQuantity"] != System.DBNull.Value)
                m.SecUnitQuantity = decimal.Parse(iDataReader["SecUnitQuantity"].ToString());


            // The loss kind id is parsed only when present; the kind's name on the next lines is
            // always read as text.
            if (iDataReader["ProductionLossKindId"] != System.DBNull.Value)
                m.ProductionLossKindId = int.Parse(iDataReader["ProductionLossKindId"].ToString());



            m.ProductionLossKindName = iDataReader["ProductionLossKindName"].ToString();


            // The consumption unit, the sale request and the two cost centers each come as an
            // optional Guid plus code or name text, and each follows the same NULL handling.
            if (iDataReader["MasrafUnitId"] != System.DBNull.Value)
                m.MasrafUnitId = new Guid(iDataReader["MasrafUnitId"].ToString());
            m.MasrafUnitCode = iDataReader["MasrafUnitCode"].ToString();
            m.MasrafUnitName = iDataReader["MasrafUnitName"].ToString();

            if (iDataReader["GSaleRequestID"] != System.DBNull.Value)
                m.GSaleRequestID = new Guid(iDataReader["GSaleRequestID"].ToString());
            m.SaleRequestNo = iDataReader["SaleRequestNo"].ToString(); 
            m.SaleReqCustName = iDataReader["SaleReqCustName"].ToString();

            if (iDataReader["CenterProjectId1"] != System.DBNull.Value)
                m.CenterProjectId1 = new Guid(iDataReader["CenterProjectId1"].ToString());
            m.VcpCode1 = iDataReader["VcpCode1"].ToString();
            m.VcpName1 = iDataReader["VcpName1"].ToString();

            if (iDataReader["CenterProjectId2"] != System.DBNull.Value)
                m.CenterProjectId2 = new Guid(iDataReader["CenterProjectId2"].ToString());
            m.VcpCode2 = iDataReader["VcpCode2"].ToString();
            m.VcpName2 = iDataReader["VcpName2"].ToString();
            return m;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Inserts one waste row through usp_ProductionLossProductInsert and returns the Guid that
        /// the procedure gives back as its scalar result. Guid and numeric arguments are passed
        /// exactly as given, so a Guid.Empty for an optional link such as the sale request or a
        /// cost center reaches the procedure as that value, not as NULL.
        /// </summary>
        public static Guid Insert(Guid GProductionLossProductId, Guid GProductionId, Guid GKalaId, decimal amount, Guid GInvID, decimal cost, Guid GKalaSecUnitID, decimal SecUnitQuantity, string sefareshNo,
                                    string radyabiNo, int ProductionLossKindId, Guid GSaleRequestID, Guid CenterProjectId1, Guid CenterProjectId2, Guid MasrafUnitId,
                                    SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_ProductionLossProductInsert";
            sqlcmd.CommandType = System.Data.CommandType.StoredProcedure;

            sqlcmd.Parameters.AddWithValue("@GProductionLossProductId", GProductionLossProductId);
            sqlcmd.Parameters.AddWithValue("@GProductionId", GProductionId);
            sqlcmd.Parameters.AddWithValue("@ProductionLossKindId", ProductionLossKindId);
                       
            sqlcmd.Parameters.AddWithValue("@GKalaId", GKalaId);
            sqlcmd.Parameters.AddWithValue("@Amount", amount);
            sqlcmd.Parameters.AddWithValue("@GInvID", GInvID);
            sqlcmd.Parameters.AddWithValue("@Cost", cost);
            sqlcmd.Parameters.AddWithValue("@GKalaSecUnitID", GKalaSecUnitID);
            sqlcmd.Parameters.AddWithValue("@SecUnitQuantity", SecUnitQuantity);
            sqlcmd.Parameters.AddWithValue("@GSaleRequestID", GSaleRequestID);
            sqlcmd.Parameters.AddWithValue("@CenterProjectId1", CenterProjectId1);
            sqlcmd.Parameters.AddWithValue("@CenterProjectId2", CenterProjectId2);
            sqlcmd.Parameters.AddWithValue("@MasrafUnitId", MasrafUnitId);

            // A null order or tracking number is replaced by an empty string. A parameter whose
            // value is a C# null would be left out of the procedure call, so this keeps both
            // parameters always present.
            if (sefareshNo != null)
                sqlcmd.Parameters.AddWithValue("@SefareshNo", sefareshNo);
            else
                sqlcmd.Parameters.AddWithValue("@SefareshNo", "");

            if (radyabiNo != null)
                sqlcmd.Parameters.AddWithValue("@RadyabiNo", radyabiNo);
            else
                sqlcmd.Parameters.AddWithValue("@RadyabiNo", "");

            // The procedure's first result column must be non-null text that parses as a Guid. A
            // null result makes ToString throw, and text that does not parse makes the Guid
            // constructor throw.
            Guid result = new Guid(sqlcmd.ExecuteScalar().ToString());

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);

            return result;
        }

        /// <summary>
        /// Asks usp_ProductionLossProductDeleteByProductionId to delete by production run. The row
        /// count from ExecuteNonQuery is discarded, so the caller cannot tell from this method
        /// whether anything was deleted.
        /// </summary>
        public static void DeleteByProductionId(Guid GProductionId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_ProductionLossProductDeleteByProductionId";
            sqlcmd.CommandType = System.Data.CommandType.StoredProcedure;            
            sqlcmd.Parameters.AddWithValue("@GProductionId", GProductionId);

            sqlcmd.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
        }

        /// <summary>
        /// Loads the waste rows of one production run as models. Every row the procedure returns
        /// goes through ConvertDataRowToObject, so the procedure's columns must match what that
        /// mapper reads. An id that matches nothing yields an empty list, not null.
        /// </summary>
        public static List<ProductionLossProductModel> SelectAllByProductionId(Guid GProductionId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "usp_ProductionLossProductSelectAllByProductionId";
            sqlcmd.CommandType = System.Data.CommandType.StoredProcedure;
            sqlcmd.Parameters.AddWithValue("@GProductionId", GProductionId);


            List<ProductionLossProductModel> list = new List<ProductionLossProductModel>();
            // The using block closes the reader before CloseConnection is called, so the
            // connection is handed back with no open reader on it.
            using (IDataReader dataReader = sqlcmd.ExecuteReader())
            {
                while (dataReader.Read())
                    list.Add(ConvertDataRowToObject(dataReader));
            }
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return list; 
        }

        /// <summary>
        /// Totals waste per item across the production runs dated in the range. CPID is NULL and
        /// the center/product label column is an empty string, which gives the same columns as
        /// SelectReportByCenterBase and SelectReportByProduct.
        /// </summary>
        public static DataSet SelectReport(DateTime FromDate, DateTime ToDate, Guid GGroupID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            // Weight is Amount times the item's Scale, summed; for example, loss rows of 3 and 5
            // on an item with Scale 2 give an amount of 8 and a weight of 16. The total value
            // comes from VaredePrice in View_SanadKala, matched on item, warehouse and the
            // production id as GOperID. Because that is an inner join, losses without such a row
            // are left out. BETWEEN includes both the from and the to value.
            string query = @"SELECT NULL AS CPID, Kala.GKalaID, '' AS [مرکز/محصول], Kala.KalaNo AS [کد کالا], Kala.KalaName AS [نام کالا], Kala.vahed1 AS واحد, Kala.GroupName AS [نام گروه], 
        Kala.FaniNo AS [شماره فنی], SUM(Loss.Amount) AS مقدار, SUM(Loss.Amount * Kala.Scale) AS وزن, SUM(dbo.View_SanadKala.VaredePrice) AS [مبلغ کل], Kala.KalaDesc AS [شرح 1], Kala.KalaDesc2 AS [شرح 2], 
        Kala.KalaDesc3 AS [شرح 3], Kala.KalaDesc4 AS [شرح 4], Kala.barCode AS بارکد, Kala.code1 AS [کد کلاس], Kala.name1 AS [نام کلاس], Kala.code2 AS [کد سرگروه], 
        Kala.name2 AS [نام سرگروه], Kala.code3 AS [کد گروه], Kala.name3 AS [نام گروه1], Kala.code4 AS [کد زیرگروه], Kala.name4 AS [نام زیر گروه]
FROM  dbo.ProductionLossProduct AS Loss INNER JOIN
        dbo.View_KalaServiceWithGroup AS Kala ON Loss.GKalaId = Kala.GKalaID INNER JOIN
        dbo.Production ON Loss.GProductionId = dbo.Production.GProductionId INNER JOIN
        dbo.View_SanadKala ON Loss.GKalaId = dbo.View_SanadKala.GKalaID AND Loss.GInvID = dbo.View_SanadKala.GInvID AND 
        Loss.GProductionId = dbo.View_SanadKala.GOperID
WHERE (dbo.Production.ProductionDate BETWEEN @FromDate AND @ToDate) AND (Kala.GGroupID = @GGroupID OR @GGroupID IS NULL)
GROUP BY Kala.GKalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.GroupName, Kala.FaniNo, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, 
        Kala.barCode, Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4, Kala.Scale";

            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = query;
           
                sqlcmd.Parameters.AddWithValue("@FromDate", FromDate);               
          
                sqlcmd.Parameters.AddWithValue("@ToDate", ToDate);

                // An empty Guid is sent as DBNull, which makes "@GGroupID IS NULL" true, so items
                // of every group are included. Any other value limits the report to items whose
                // GGroupID equals it.
                if (GGroupID != new Guid())
                    sqlcmd.Parameters.AddWithValue("@GGroupID", GGroupID);
                else
                    sqlcmd.Parameters.AddWithValue("@GGroupID", System.DBNull.Value);
            

            // ExecuteDataset fills the whole DataSet here, so the result no longer needs the
            // connection released below.
            DataSet result = DorsanexConnectionManager.ExecuteDataset(sqlcmd);

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return result;
        }


        /// <summary>
        /// Gives the same sums as SelectReport, split by the production center each run is linked
        /// to through ProductionToCenterBase; CPID and the label carry that center's id and cbName.
        /// A run with no center link is left out by the inner joins, and a run linked to two
        /// centers is counted under each.
        /// </summary>
        public static DataSet SelectReportByCenterBase(DateTime FromDate, DateTime ToDate, Guid GGroupID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            string query = @"SELECT  dbo.tblCenterBase.GcbID AS CPID, Kala.GKalaID, dbo.tblCenterBase.cbName AS [مرکز/محصول], Kala.KalaNo AS [کد کالا], Kala.KalaName AS [نام کالا], Kala.vahed1 AS واحد,
        Kala.GroupName AS [نام گروه], Kala.FaniNo AS [شماره فنی], SUM(LOSS.Amount) AS مقدار, SUM(Loss.Amount * Kala.Scale) AS وزن, SUM(dbo.View_SanadKala.VaredePrice) AS [مبلغ کل], Kala.KalaDesc AS [شرح 1], 
        Kala.KalaDesc2 AS [شرح 2], Kala.KalaDesc3 AS [شرح 3], Kala.KalaDesc4 AS [شرح 4], Kala.barCode AS بارکد, Kala.code1 AS [کد کلاس], Kala.name1 AS [نام کلاس], 
        Kala.code2 AS [کد سرگروه], Kala.name2 AS [نام سرگروه], Kala.code3 AS [کد گروه], Kala.name3 AS [نام گروه1], Kala.code4 AS [کد زیرگروه], Kala.name4 AS [نام زیر گروه]
FROM  dbo.ProductionLossProduct AS LOSS INNER JOIN
        dbo.View_KalaServiceWithGroup AS Kala ON LOSS.GKalaId = Kala.GKalaID INNER JOIN
        dbo.Production ON LOSS.GProductionId = dbo.Production.GProductionId INNER JOIN
        dbo.View_SanadKala ON LOSS.GKalaId = dbo.View_SanadKala.GKalaID AND LOSS.GInvID = dbo.View_SanadKala.GInvID AND 
        LOSS.GProductionId = dbo.View_SanadKala.GOperID INNER JOIN
        dbo.ProductionToCenterBase ON dbo.Production.GProductionId = dbo.ProductionToCenterBase.GProductionId INNER JOIN
        dbo.tblCenterBase ON dbo.ProductionToCenterBase.GCbId = dbo.tblCenterBase.GcbID
WHERE    (dbo.Production.ProductionDate BETWEEN @FromDate AND @ToDate) AND (Kala.GGroupID = @GGroupID OR @GGroupID IS NULL)
GROUP BY tblCenterBase.GcbID, Kala.GKalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.GroupName, Kala.FaniNo, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.barCode, 
        Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4, tblCenterBase.cbName, Kala.Scale";

            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = query;

            sqlcmd.Parameters.AddWithValue("@FromDate", FromDate);

            sqlcmd.Parameters.AddWithValue("@ToDate", ToDate);

            // Uses the same group filter rule as SelectReport: an empty Guid means all groups.
            if (GGroupID != new Guid())
                sqlcmd.Parameters.AddWithValue("@GGroupID", GGroupID);
            else
                sqlcmd.Parameters.AddWithValue("@GGroupID", System.DBNull.Value);



            DataSet result = DorsanexConnectionManager.ExecuteDataset(sqlcmd);

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return result;
        }


        /// <summary>
        /// Gives the same sums, split by the finished product of each run (Production.GProductId
        /// joined to tblKala). CPID and the label carry that product's id and name, while GKalaID
        /// and the other item columns still describe the waste item.
        /// </summary>
        public static DataSet SelectReportByProduct(DateTime FromDate, DateTime ToDate, Guid GGroupID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            string query = @"SELECT     dbo.tblKala.GKalaID AS CPID, Kala.GKalaID, dbo.tblKala.KalaName AS [مرکز/محصول], Kala.KalaNo AS [کد کالا], Kala.KalaName AS [نام کالا], Kala.vahed1 AS واحد, 
        Kala.GroupName AS [نام گروه], Kala.FaniNo AS [شماره فنی], SUM(LOSS.Amount) AS مقدار, SUM(Loss.Amount * Kala.Scale) AS وزن, SUM(dbo.View_SanadKala.VaredePrice) AS [مبلغ کل], Kala.KalaDesc AS [شرح 1], 
        Kala.KalaDesc2 AS [شرح 2], Kala.KalaDesc3 AS [شرح 3], Kala.KalaDesc4 AS [شرح 4], Kala.barCode AS بارکد, Kala.code1 AS [کد کلاس], Kala.name1 AS [نام کلاس], 
        Kala.code2 AS [کد سرگروه], Kala.name2 AS [نام سرگروه], Kala.code3 AS [کد گروه], Kala.name3 AS [نام گروه1], Kala.code4 AS [کد زیرگروه], Kala.name4 AS [نام زیر گروه]
FROM         dbo.ProductionLossProduct AS LOSS INNER JOIN
        dbo.View_KalaServiceWithGroup AS Kala ON LOSS.GKalaId = Kala.GKalaID INNER JOIN
        dbo.Production ON LOSS.GProductionId = dbo.Production.GProductionId INNER JOIN
        dbo.View_SanadKala ON LOSS.GKalaId = dbo.View_SanadKala.GKalaID AND LOSS.GInvID = dbo.View_SanadKala.GInvID AND 
        LOSS.GProductionId = dbo.View_SanadKala.GOperID INNER JOIN
        dbo.tblKala ON dbo.Production.GProductId = dbo.tblKala.GKalaID
WHERE (dbo.Production.ProductionDate BETWEEN @FromDate AND @ToDate) AND (Kala.GGroupID = @GGroupID OR @GGroupID IS NULL)
GROUP BY tblKala.GKalaID, Kala.GKalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.GroupName, Kala.FaniNo, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.barCode, 
        Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4, tblKala.KalaName, Kala.Scale";

            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = query;

            sqlcmd.Parameters.AddWithValue("@FromDate", FromDate);

            sqlcmd.Parameters.AddWithValue("@ToDate", ToDate);

            // Uses the same group filter rule: an empty Guid is sent as NULL, so items of all
            // groups are included.
            if (GGroupID != new Guid())
                sqlcmd.Parameters.AddWithValue("@GGroupID", GGroupID);
            else
                sqlcmd.Parameters.AddWithValue("@GGroupID", System.DBNull.Value);



            DataSet result = DorsanexConnectionManager.ExecuteDataset(sqlcmd);

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return result;
        }


        /// <summary>
        /// Totals the waste of runs in the date range that made one given product in one given
        /// warehouse, with one row per waste item, item warehouse and secondary unit name. Both ids
        /// are sent exactly as passed, with no mapping to NULL, so both filters always apply.
        /// </summary>
        public static DataSet SelectReportByData(DateTime FromDate, DateTime ToDate, Guid GKalaId, Guid GInvId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // InvCode and InvName describe the warehouse on the waste row (PIS.GInvID), while the
            // filter uses the run's own warehouse (Production.GInvID). The left join keeps rows
            // without a secondary unit, with SecUnitName as NULL. AmountScale is Amount times
            // Scale, summed.
            string query = @"SELECT SUM(PIS.Amount) AS Amount, Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, SUM(PIS.Cost) AS Cost, Kala.FaniNo, Kala.barCode,
        Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, 
        Kala.name4, dbo.tblSecondaryUnits.SecUnitName, SUM(PIS.SecUnitQuantity) AS SecUnitQuantity, SUM(PIS.Amount * Kala.SCALE) AS AmountScale
FROM  dbo.Production INNER JOIN
        dbo.ProductionLossProduct AS PIS ON dbo.Production.GProductionId = PIS.GProductionId INNER JOIN
        dbo.View_KalaServiceWithGroup AS Kala ON PIS.GKalaId = Kala.GKalaID INNER JOIN
        dbo.tblInv ON PIS.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
        dbo.tblSecondaryUnits ON PIS.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
WHERE (dbo.Production.ProductionDate BETWEEN @FromDate AND @ToDate) AND (dbo.Production.GProductId = @GKalaID) AND (dbo.Production.GInvID = @GInvId)
GROUP BY Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, Kala.FaniNo, Kala.barCode, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, 
        Kala.KalaDesc4, Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4, dbo.tblSecondaryUnits.SecUnitName, Kala.SCALE";

            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = query;

            sqlcmd.Parameters.AddWithValue("@FromDate", FromDate);

            sqlcmd.Parameters.AddWithValue("@ToDate", ToDate);

            sqlcmd.Parameters.AddWithValue("@GKalaId", GKalaId);
            sqlcmd.Parameters.AddWithValue("@GInvId", GInvId);
            DataSet result = DorsanexConnectionManager.ExecuteDataset(sqlcmd);

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return result;
        }

        /// <summary>
        /// Works like SelectReportByData, but either filter can be dropped, and each row also names
        /// the finished product and the run's warehouse. Grouping by Production.GInvID and
        /// GProductId keeps the sums of each product and warehouse pair apart when several are
        /// included.
        /// </summary>
        public static DataSet SelectReportAllByData(DateTime FromDate, DateTime ToDate, Guid GKalaId, Guid GInvId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // InvKalaMix joins the run's warehouse code and the product number with an underscore,
            // so codes W1 and P9 give W1_P9, a single text key per pair. tblInv_1 is the run's
            // warehouse, and the plain tblInv is the waste row's warehouse.
            string query = @"SELECT SUM(PIS.Amount) AS Amount, Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, SUM(PIS.Cost) AS Cost, Kala.FaniNo, Kala.barCode,
    Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, 
    Kala.name4, dbo.tblSecondaryUnits.SecUnitName, SUM(PIS.SecUnitQuantity) AS SecUnitQuantity, dbo.tblKala.KalaNo AS ProductNo, tblInv_1.InvCode + '_' + tblKala.KalaNo AS InvKalaMix, 
    dbo.tblKala.KalaName AS ProductName, tblInv_1.InvCode AS ProductInvCode, tblInv_1.InvName AS ProductInvName, dbo.Production.GInvID, dbo.Production.GProductId
FROM dbo.Production INNER JOIN
    dbo.ProductionLossProduct AS PIS ON dbo.Production.GProductionId = PIS.GProductionId INNER JOIN
    dbo.View_KalaServiceWithGroup AS Kala ON PIS.GKalaId = Kala.GKalaID INNER JOIN
    dbo.tblInv ON PIS.GInvID = dbo.tblInv.GInvID INNER JOIN
    dbo.tblKala ON dbo.Production.GProductId = dbo.tblKala.GKalaID INNER JOIN
    dbo.tblInv AS tblInv_1 ON dbo.Production.GInvID = tblInv_1.GInvID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON PIS.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
WHERE   (dbo.Production.ProductionDate BETWEEN @FromDate AND @ToDate) AND (dbo.Production.GProductId = @GKalaID OR @GKalaID IS NULL) AND (dbo.Production.GInvID = @GInvId OR @GInvId IS NULL)
GROUP BY Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, Kala.FaniNo, Kala.barCode, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, 
    Kala.KalaDesc4, Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4, dbo.tblSecondaryUnits.SecUnitName, 
    dbo.tblKala.KalaNo, dbo.tblKala.KalaName, tblInv_1.InvCode, tblInv_1.InvName, dbo.Production.GInvID, dbo.Production.GProductId";

            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = query;

            sqlcmd.Parameters.AddWithValue("@FromDate", FromDate);

            sqlcmd.Parameters.AddWithValue("@ToDate", ToDate);

            // An empty product Guid becomes DBNull, so "@GKalaID IS NULL" holds and runs of every
            // product are included.
            if (GKalaId == new Guid())
                sqlcmd.Parameters.AddWithValue("@GKalaId", System.DBNull.Value);
            else
                sqlcmd.Parameters.AddWithValue("@GKalaId", GKalaId);

            // An empty warehouse Guid likewise becomes DBNull, so runs in every warehouse are
            // included.
            if (GInvId == new Guid())
                sqlcmd.Parameters.AddWithValue("@GInvId", System.DBNull.Value);
            else
                sqlcmd.Parameters.AddWithValue("@GInvId", GInvId);

            DataSet result = DorsanexConnectionManager.ExecuteDataset(sqlcmd);

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return result;
        }

        /// <summary>
        /// Lists the waste rows of one production run under display aliases, one result row per
        /// stored row, with no sums. Item and warehouse come through inner joins on tblKala and
        /// tblInv. The secondary unit's SecUnitAmt comes through a left join, so it is NULL when
        /// the row has no secondary unit. ProductionLossKindId keeps its raw column name.
        /// </summary>
        public static DataSet SelectByDataSet(Guid GProductionId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = @"SELECT dbo.tblInv.InvName AS [نام انبار], dbo.tblKala.KalaNo AS [کد کالا], dbo.tblKala.KalaName AS [نام کالا], 
    dbo.tblKala.vahed1 AS [واحد شمارش], dbo.tblKala.FaniNo AS [شماره فنی], PL.Amount AS [مقدار ضایعات], PL.Cost AS [ارزش تقریبی], 
    dbo.tblSecondaryUnits.SecUnitAmt AS [عنوان واحد دوم], PL.SecUnitQuantity AS [مقدار واحد دوم], PL.SefareshNo AS [شماره سفارش], 
    PL.RadyabiNo AS [شماره ردیابی], PL.ProductionLossKindId
FROM dbo.ProductionLossProduct AS PL INNER JOIN
    dbo.tblKala ON PL.GKalaId = dbo.tblKala.GKalaID INNER JOIN
    dbo.tblInv ON PL.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON PL.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
WHERE PL.GProductionId = @GProductionId";

            sqlcmd.Parameters.AddWithValue("@GProductionId", GProductionId);
            
            DataSet result = DorsanexConnectionManager.ExecuteDataset(sqlcmd);

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return result;
        }


        /// <summary>
        /// Gives the same listing as SelectByDataSet for several runs at once, adding GProductionId
        /// so each row can be traced to its run. ProductionIds is comma-separated text of ids, and
        /// each id may be wrapped in spaces or single quotes.
        /// </summary>
        public static DataSet SelectAllByDataSet(string ProductionIds, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // Holds the names of the SQL parameters created, in order. Only these names are
            // spliced into the IN list, never the input text, so only parts that parsed as Guids
            // reach the query.
            List<string> idParameters = new List<string>();
            // A null input is treated as an empty string; splitting that gives one empty part,
            // which fails to parse and adds nothing.
            foreach (string part in (ProductionIds ?? "").Split(','))
            {
                Guid id;
                // Trims spaces, then single quotes, then spaces again, so both " 'id' " and "' id
                // '" reduce to the bare id. Parts that still fail to parse are skipped without
                // error. A repeated id gets its own parameter, but IN still matches each stored
                // row once.
                if (Guid.TryParse(part.Trim().Trim('\'').Trim(), out id))
                {
                    // Names are numbered from the list count, so skipped parts leave no gaps; for
                    // example, "a, x, b" with x invalid gives @ProductionId0 and @ProductionId1.
                    string parameterName = "@ProductionId" + idParameters.Count;
                    sqlcmd.Parameters.AddWithValue(parameterName, id);
                    idParameters.Add(parameterName);
                }
            }

            // With no valid id the clause becomes IN (NULL), which matches no row. The DataSet
            // then holds an empty table instead of the query failing on an empty IN list.
            sqlcmd.CommandText = @"SELECT dbo.tblInv.InvName AS [نام انبار], dbo.tblKala.KalaNo AS [کد کالا], dbo.tblKala.KalaName AS [نام کالا], 
    dbo.tblKala.vahed1 AS [واحد شمارش], dbo.tblKala.FaniNo AS [شماره فنی], PL.Amount AS [مقدار ضایعات], PL.Cost AS [ارزش تقریبی], 
    dbo.tblSecondaryUnits.SecUnitAmt AS [عنوان واحد دوم], PL.SecUnitQuantity AS [مقدار واحد دوم], PL.SefareshNo AS [شماره سفارش], 
    PL.RadyabiNo AS [شماره ردیابی], PL.ProductionLossKindId, GProductionId
FROM dbo.ProductionLossProduct AS PL INNER JOIN
    dbo.tblKala ON PL.GKalaId = dbo.tblKala.GKalaID INNER JOIN
    dbo.tblInv ON PL.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON PL.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
WHERE PL.GProductionId IN (" + (idParameters.Count > 0 ? string.Join(", ", idParameters) : "NULL") + ")";

            DataSet result = DorsanexConnectionManager.ExecuteDataset(sqlcmd);

            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            return result;
        }

        #endregion
    }
}
