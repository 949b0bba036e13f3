/*
 * Copies accounting, customer, employee, goods, service and user master rows from a source
 * database into a destination database, using one SQL Server connection that the caller supplies.
 * Each public Send method escapes both database names once, then runs a fixed series of INSERT ...
 * SELECT statements in order. Parent tables are filled before the tables whose rows refer to them.
 * The Get...Query helpers only build SQL text and never touch the connection. No transaction wraps
 * a series, so if one statement fails, the rows inserted by earlier statements stay in the
 * destination.
 */
using System;
using System.Data.SqlClient;

namespace DORSANEX.Transfer
{
    /// <summary>
    /// Copies master data between two databases on the same SQL Server instance. Three-part names
    /// let one connection reach both. Each query inserts only rows whose key is absent from
    /// the target, so a repeat run adds only new rows.
    /// </summary>
    static public class TransferData
    {
        /// <summary>
        /// Doubles every closing bracket so that a database name can sit inside [ ] delimiters. For
        /// example, a]b becomes a]]b, and it is spliced into the SQL as [a]]b]. A null name is
        /// returned unchanged.
        /// </summary>
        private static string EscapeName(string name)
        {
            return name == null ? name : name.Replace("]", "]]");
        }

        #region SendTafsilToDst
        /// <summary>
        /// Runs five inserts in order: detail groups, sub-detail groups, user/sub-detail pairs,
        /// customers and employees. The connection is opened if needed and is left open on return,
        /// so the caller owns closing it. An exception from any step stops the later steps.
        /// </summary>
        public static void SendTafsilToDst(SqlConnection SqlCon_Src,string DBName_src,string DBName_dst)
        {
            // The names are escaped here, once, because every query builder concatenates them
            // straight into bracketed three-part names.
            DBName_src = EscapeName(DBName_src);
            DBName_dst = EscapeName(DBName_dst);

            //Step 1 - Insert on tblDetailGroup
            string QueryStr = GetDetailGroupQuery(DBName_src, DBName_dst);
            SqlCommand SqlCmd = new SqlCommand(QueryStr, SqlCon_Src);
            // After the first Open the connection normally stays open. This check before each step
            // only reopens it if something closed it between statements.
            if (SqlCon_Src.State != System.Data.ConnectionState.Open)
                SqlCon_Src.Open();
            // Detail groups are inserted before sub-detail groups because sub-detail rows carry a
            // DetailID and GDetailID taken from the detail groups.
            SqlCmd.ExecuteNonQuery();

            //Step 2 - Insert on tblSubDetailGroup
            QueryStr = GetDetailSubDetailGroupQuery(DBName_src, DBName_dst);
            SqlCmd = new SqlCommand(QueryStr, SqlCon_Src);
            if (SqlCon_Src.State != System.Data.ConnectionState.Open)
                SqlCon_Src.Open();
            // Step 3 reads the destination's tblSubDetailGroup, so it must run after step 2.
            // Otherwise the sub-details copied in this run would get no user pairs until a later
            // run.
            SqlCmd.ExecuteNonQuery();

            //Step 3 - Insert on SubDetailUser
            QueryStr = GetDetailSubDetailUserQuery(DBName_dst);
            SqlCmd = new SqlCommand(QueryStr, SqlCon_Src);
            if (SqlCon_Src.State != System.Data.ConnectionState.Open)
                SqlCon_Src.Open();
            SqlCmd.ExecuteNonQuery();

            //Step 4 - Insert on tblCustomer
            QueryStr = GetCustomerQuery(DBName_src, DBName_dst);
            SqlCmd = new SqlCommand(QueryStr, SqlCon_Src);
            if (SqlCon_Src.State != System.Data.ConnectionState.Open)
                SqlCon_Src.Open();
            // Customers and employees go last. Both carry GSubDetailID values that refer to the
            // sub-detail rows copied in step 2.
            SqlCmd.ExecuteNonQuery();

            //Step 5 - Insert on tblEmploy
            QueryStr = GetEmployQuery(DBName_src, DBName_dst);
            SqlCmd = new SqlCommand(QueryStr, SqlCon_Src);
            if (SqlCon_Src.State != System.Data.ConnectionState.Open)
                SqlCon_Src.Open();
            SqlCmd.ExecuteNonQuery();
        }
        /// <summary>
        /// A source group is copied only when its GDetailID is not yet present in the destination.
        /// No other column is checked for duplicates.
        /// </summary>
        private static string GetDetailGroupQuery(string DBName_src, string DBName_dst)
        {
            // INSERT ... SELECT matches columns by position, not by name. A column added to one
            // list must go at the same place in the other list.
            return @"INSERT INTO [" + DBName_dst + @"].[dbo].[tblDetailGroup]
(
	 [DetailName]
	,[MinSubDetailCode]
	,[MaxSubDetailCode]
	,[Description]
	,[GroupTypeCode]
	,[GDetailID]
	,[GCompanyID]
	,[GCode]
)
SELECT [DetailName]
	,[MinSubDetailCode]
	,[MaxSubDetailCode]
	,[Description]
	,[GroupTypeCode]
	,[GDetailID]
	,[GCompanyID]
	,[GCode]
FROM [" + DBName_src + @"].[dbo].[tblDetailGroup]
WHERE GDetailID NOT IN (SELECT GDetailID FROM [" + DBName_dst + @"].[dbo].[tblDetailGroup])";
        }
        /// <summary>
        /// A row is skipped if either its GSubDetailID or its SubDetailCode already exists in the
        /// destination. For example, a source row with a new GSubDetailID but SubDetailCode 1001,
        /// which the destination already uses, is not copied.
        /// </summary>
        private static string GetDetailSubDetailGroupQuery(string DBName_src, string DBName_dst)
        {
            // DetailID and CostKindID are copied as they are. They are not looked up again against
            // the destination's own rows.
            return @"INSERT INTO [" + DBName_dst + @"].[dbo].[tblSubDetailGroup]
	([DetailID]
	,[SubDetailName]
	,[Description]
	,[Status]
	,[SubDetailCode]
	,[CostKindID]
	,[GDetailID]
	,[GSubDetailID]
	,[GCompanyID]
	,[GCostKindID]
	,[GCode])
SELECT [DetailID]
	,[SubDetailName]
	,[Description]
	,[Status]
	,[SubDetailCode]
	,[CostKindID]
	,[GDetailID]
	,[GSubDetailID]
	,[GCompanyID]
	,[GCostKindID]
	,[GCode]
FROM [" + DBName_src + @"].[dbo].[tblSubDetailGroup]
WHERE GSubDetailID NOT IN (SELECT GSubDetailID FROM [" + DBName_dst + @"].[dbo].[tblSubDetailGroup])
  AND SubDetailCode NOT IN (SELECT SubDetailCode FROM [" + DBName_dst + @"].[dbo].[tblSubDetailGroup])";
        }
        /// <summary>
        /// GuCode must exist only in TUA_User and GSubDetailId only in tblSubDetailGroup, because
        /// the unqualified column names would otherwise be ambiguous. Only user and sub-detail
        /// pairs not yet present in SubDetailUser are inserted.
        /// </summary>
        private static string GetDetailSubDetailUserQuery(string DBName_dst)
        {
            // The FROM list with two tables is a cross join, so every destination user is paired
            // with every destination sub-detail. For example, 3 users and 4 sub-details give 12
            // candidate pairs, and the NOT EXISTS test drops the pairs already stored.
            return @"INSERT INTO [" + DBName_dst + @"].[dbo].[SubDetailUser] ([GuCode], [GSubDetailId])
SELECT [GuCode], [GSubDetailId]
FROM [" + DBName_dst + @"].[dbo].TUA_User u, [" + DBName_dst + @"].[dbo].[tblSubDetailGroup] g
WHERE NOT EXISTS (SELECT 1 FROM [" + DBName_dst + @"].[dbo].[SubDetailUser] s
                  WHERE s.[GuCode] = u.[GuCode] AND s.[GSubDetailId] = g.[GSubDetailId])";
        }
        /// <summary>
        /// Duplicates are rejected on two keys: a customer is skipped if either its GCustomerID or
        /// its CustNo is already in the destination.
        /// </summary>
        private static string GetCustomerQuery(string DBName_src, string DBName_dst)
        {
            // Every column comes from the source row except CustomerTypeCode and CustomerTaxType.
            // The SELECT replaces those two with the fixed constants 1 and 8 for every copied
            // customer, whatever the source holds.
            return @"INSERT INTO [" + DBName_dst + @"].[dbo].[tblCustomer]
           ([CustNo]
           ,[CustName]
           ,[Address]
           ,[Phone]
           ,[Mobile]
           ,[FaxNo]
           ,[Status]
           ,[SaleStatus]
           ,[EshterakNo]
           ,[Credit]
           ,[CompanyName]
           ,[EconomNo]
           ,[RegistNo]
           ,[PostCode]
           ,[Email]
           ,[WebSite]
           ,[CustDesc]
           ,[CityTelCode]
           ,[CreditChkd]
           ,[Semat]
           ,[UserCount]
           ,[CallStatus]
           ,[Ranking]
           ,[CallWithEmailSend]
           ,[CallWithTel]
           ,[CallWithFax]
           ,[CallWithLetter]
           ,[CustTypeCode]
           ,[CreatedBy]
           ,[CreatedDate]
           ,[LastUpdatedBy]
           ,[LastUpdatedDate]
           ,[uID]
           ,[GCampainID]
           ,[GKnowModeID]
           ,[GCrmIndustryID]
           ,[GProvinceID]
           ,[GCityID]
           ,[GSubDetailID]
           ,[GCustomerID]
           ,[GCompanyID]
           ,[NationalID]
           ,[GEshterakTypeID]
           ,[PreName]
           ,[GRouteID]
           ,[GAreaGeoghrafiID]
           ,[BirthDate]
           ,[SentStatusCode]
           ,[RegisterDate]
           ,[VisitPriod]
           ,[CardNo]
           ,[CustomerTypeCode]
           ,[CustomerTaxType]
           ,[Debit]
           ,[CustomerName]
           ,[Mobile2]
           ,[Mobile3]
           ,[Mobile4]
           ,[Phone2]
           ,[Phone3])
 SELECT [CustNo]
           ,[CustName]
           ,[Address]
           ,[Phone]
           ,[Mobile]
           ,[FaxNo]
           ,[Status]
           ,[SaleStatus]
           ,[EshterakNo]
           ,[Credit]
           ,[CompanyName]
           ,[EconomNo]
           ,[RegistNo]
           ,[PostCode]
           ,[Email]
           ,[WebSite]
           ,[CustDesc]
           ,[CityTelCode]
           ,[CreditChkd]
           ,[Semat]
           ,[UserCount]
           ,[CallStatus]
           ,[Ranking]
           ,[CallWithEmailSend]
           ,[CallWithTel]
           ,[CallWithFax]
           ,[CallWithLetter]
           ,[CustTypeCode]
           ,[CreatedBy]
           ,[CreatedDate]
           ,[LastUpdatedBy]
           ,[LastUpdatedDate]
           ,[uID]
           ,[GCampainID]
           ,[GKnowModeID]
           ,[GCrmIndustryID]
           ,[GProvinceID]
           ,[GCityID]
           ,[GSubDetailID]
           ,[GCustomerID]
           ,[GCompanyID]
           ,[NationalID]
           ,[GEshterakTypeID]
           ,[PreName]
           ,[GRouteID]
           ,[GAreaGeoghrafiID]
           ,[BirthDate]
           ,[SentStatusCode]
           ,[RegisterDate]
           ,[VisitPriod]
           ,[CardNo]
           ,1 AS [CustomerTypeCode]
           ,8 AS [CustomerTaxType]
           ,[Debit]
           ,[CustomerName]
           ,[Mobile2]
           ,[Mobile3]
           ,[Mobile4]
           ,[Phone2]
           ,[Phone3]
FROM [" + DBName_src + @"].[dbo].[tblCustomer]
WHERE GCustomerID NOT IN (SELECT GCustomerID FROM [" + DBName_dst + @"].[dbo].[tblCustomer])
  AND CustNo NOT IN (SELECT CustNo FROM [" + DBName_dst + @"].[dbo].[tblCustomer])";
        }
        /// <summary>
        /// An employee is copied only if neither its GempID nor its empCode is already in the
        /// destination. A matching code alone is enough to skip the row.
        /// </summary>
        private static string GetEmployQuery(string DBName_src, string DBName_dst)
        {
            // SubDetailID and empWorkPlaceID are copied as they are, next to their G-prefixed
            // counterparts. None of them is looked up again in the destination.
            return @"INSERT INTO [" + DBName_dst + @"].[dbo].[tblEmploy]
           ([empCode]
           ,[empFamily]
           ,[empName]
           ,[empFather]
           ,[empIdNo]
           ,[empBirthCity]
           ,[empBirthDate]
           ,[empSex]
           ,[empMariage]
           ,[empChildNo]
           ,[empParentNo]
           ,[empEduDeg]
           ,[empReshte]
           ,[empEduPlace]
           ,[empStatus]
           ,[empEnterDate]
           ,[empAccount]
           ,[empMilitStatus]
           ,[empMilitMah]
           ,[empBimeMah]
           ,[empBimeNo]
           ,[empSemat]
           ,[empAddress]
           ,[empExitDate]
           ,[empCntBase]
           ,[empTel]
           ,[empMeli]
           ,[SubDetailID]
           ,[GSubDetailID]
           ,[GempWorkPlaceID]
           ,[GempID]
           ,[GCompanyID]
           ,[GEmpParamID]
           ,[GcbID]
           ,[empWorkPlaceID]
           ,[JobCode]
           ,[Raste]
           ,[GCreatedBy]
           ,[CreatedDate]
           ,[GLastUpdatedBy]
           ,[LastUpdatedDate]
           ,[SendForTax]
           ,[AccountCardNo]
           ,[ClockCardNumber])
 SELECT [empCode]
           ,[empFamily]
           ,[empName]
           ,[empFather]
           ,[empIdNo]
           ,[empBirthCity]
           ,[empBirthDate]
           ,[empSex]
           ,[empMariage]
           ,[empChildNo]
           ,[empParentNo]
           ,[empEduDeg]
           ,[empReshte]
           ,[empEduPlace]
           ,[empStatus]
           ,[empEnterDate]
           ,[empAccount]
           ,[empMilitStatus]
           ,[empMilitMah]
           ,[empBimeMah]
           ,[empBimeNo]
           ,[empSemat]
           ,[empAddress]
           ,[empExitDate]
           ,[empCntBase]
           ,[empTel]
           ,[empMeli]
           ,[SubDetailID]
           ,[GSubDetailID]
           ,[GempWorkPlaceID]
           ,[GempID]
           ,[GCompanyID]
           ,[GEmpParamID]
           ,[GcbID]
           ,[empWorkPlaceID]
           ,[JobCode]
           ,[Raste]
           ,[GCreatedBy]
           ,[CreatedDate]
           ,[GLastUpdatedBy]
           ,[LastUpdatedDate]
           ,[SendForTax]
           ,[AccountCardNo]
           ,[ClockCardNumber]
FROM [" + DBName_src + @"].[dbo].[tblEmploy]
WHERE GempID NOT IN (SELECT GempID FROM [" + DBName_dst + @"].[dbo].[tblEmploy])
  AND empCode NOT IN (SELECT empCode FROM [" + DBName_dst + @"].[dbo].[tblEmploy])";
        }
        #endregion

        #region SendKalaServiceToDst
        /// <summary>
        /// Runs five inserts: service groups, service info, tblInv, goods groups and goods. The
        /// connection handling and the failure behaviour match SendTafsilToDst.
        /// </summary>
        public static void SendKalaServiceToDst(SqlConnection SqlCon_Src, string DBName_src, string DBName_dst)
        {
            DBName_src = EscapeName(DBName_src);
            DBName_dst = EscapeName(DBName_dst);

            //Step 1 - Insert on tblServiceGroup
            string QueryStr = GetServiceGroupQuery(DBName_src, DBName_dst);
            SqlCommand SqlCmd = new SqlCommand(QueryStr, SqlCon_Src);
            if (SqlCon_Src.State != System.Data.ConnectionState.Open)
                SqlCon_Src.Open();
            // Service groups are inserted before service info because each ServiceInfo row carries
            // an SGroupID.
            SqlCmd.ExecuteNonQuery();

            //Step 2 - Insert on tblServiceInfo
            QueryStr = GetServiceInfoQuery(DBName_src, DBName_dst);
            SqlCmd = new SqlCommand(QueryStr, SqlCon_Src);
            if (SqlCon_Src.State != System.Data.ConnectionState.Open)
                SqlCon_Src.Open();
            SqlCmd.ExecuteNonQuery();

            //Step 3 - Insert on tblInv
            QueryStr = GetInvQuery(DBName_src, DBName_dst);
            SqlCmd = new SqlCommand(QueryStr, SqlCon_Src);
            if (SqlCon_Src.State != System.Data.ConnectionState.Open)
                SqlCon_Src.Open();
            // Goods groups are inserted before goods because each tblKala row carries a GGroupID
            // that refers to KalaGroup.
            SqlCmd.ExecuteNonQuery();

            //Step 4 - Insert on KalaGroup
            QueryStr = GetKalaGroupQuery(DBName_src, DBName_dst);
            SqlCmd = new SqlCommand(QueryStr, SqlCon_Src);
            if (SqlCon_Src.State != System.Data.ConnectionState.Open)
                SqlCon_Src.Open();
            SqlCmd.ExecuteNonQuery();

            //Step 5 - Insert on tblKala
            QueryStr = GetKalaQuery(DBName_src, DBName_dst);
            SqlCmd = new SqlCommand(QueryStr, SqlCon_Src);
            if (SqlCon_Src.State != System.Data.ConnectionState.Open)
                SqlCon_Src.Open();
            SqlCmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Unlike the other queries, this one uses SGroupID, which has no G prefix, as its
        /// duplicate key.
        /// </summary>
        private static string GetServiceGroupQuery(string DBName_src, string DBName_dst)
        {
            // SGroupID is inserted from the source value, so the destination keeps the same group
            // IDs that ServiceInfo rows refer to.
            return @"INSERT INTO [" + DBName_dst + @"].[dbo].[ServiceGroup]
           ([SGroupName]
           ,[SGroupCode]
           ,[SGroupID]
           ,[GCompanyID]
           ,[GParentGroupID]
           ,[RecivableAccID]
           ,[RecivableTafzil4Kind]
           ,[RecivableTafzilID4]
           ,[RecivableTafzil5Kind]
           ,[RecivableTafzilID5]
           ,[RecivableTafzil6Kind]
           ,[RecivableTafzilID6]
           ,[ForoshAccID]
           ,[ForoshTafzil4Kind]
           ,[ForoshTafzilID4]
           ,[ForoshTafzil5Kind]
           ,[ForoshTafzilID5]
           ,[ForoshTafzil6Kind]
           ,[ForoshTafzilID6]
           ,[DiscountAccID]
           ,[DiscountTafzil4Kind]
           ,[DiscountTafzilID4]
           ,[DiscountTafzil5Kind]
           ,[DiscountTafzilID5]
           ,[DiscountTafzil6Kind]
           ,[DiscountTafzilID6]
           ,[EzafatAccID]
           ,[EzafatTafzil4Kind]
           ,[EzafatTafzilID4]
           ,[EzafatTafzil5Kind]
           ,[EzafatTafzilID5]
           ,[EzafatTafzil6Kind]
           ,[EzafatTafzilID6]
           ,[TaxAccID]
           ,[TaxTafzil4Kind]
           ,[TaxTafzilID4]
           ,[TaxTafzil5Kind]
           ,[TaxTafzilID5]
           ,[TaxTafzil6Kind]
           ,[TaxTafzilID6]
           ,[VatAccID]
           ,[VatTafzil4Kind]
           ,[VatTafzilID4]
           ,[VatTafzil5Kind]
           ,[VatTafzilID5]
           ,[VatTafzil6Kind]
           ,[VatTafzilID6]
           ,[BForoshAccID]
           ,[BForoshTafzil4Kind]
           ,[BForoshTafzilID4]
           ,[BForoshTafzil5Kind]
           ,[BForoshTafzilID5]
           ,[BForoshTafzil6Kind]
           ,[BForoshTafzilID6]
           ,[BTAccID]
           ,[BTTafzil4Kind]
           ,[BTTafzilID4]
           ,[BTTafzil5Kind]
           ,[BTTafzilID5]
           ,[BTTafzil6Kind]
           ,[BTTafzilID6])
SELECT [SGroupName]
           ,[SGroupCode]
           ,[SGroupID]
           ,[GCompanyID]
           ,[GParentGroupID]
           ,[RecivableAccID]
           ,[RecivableTafzil4Kind]
           ,[RecivableTafzilID4]
           ,[RecivableTafzil5Kind]
           ,[RecivableTafzilID5]
           ,[RecivableTafzil6Kind]
           ,[RecivableTafzilID6]
           ,[ForoshAccID]
           ,[ForoshTafzil4Kind]
           ,[ForoshTafzilID4]
           ,[ForoshTafzil5Kind]
           ,[ForoshTafzilID5]
           ,[ForoshTafzil6Kind]
           ,[ForoshTafzilID6]
           ,[DiscountAccID]
           ,[DiscountTafzil4Kind]
           ,[DiscountTafzilID4]
           ,[DiscountTafzil5Kind]
           ,[DiscountTafzilID5]
           ,[DiscountTafzil6Kind]
           ,[DiscountTafzilID6]
           ,[EzafatAccID]
           ,[EzafatTafzil4Kind]
           ,[EzafatTafzilID4]
           ,[EzafatTafzil5Kind]
           ,[EzafatTafzilID5]
           ,[EzafatTafzil6Kind]
           ,[EzafatTafzilID6]
           ,[TaxAccID]
           ,[TaxTafzil4Kind]
           ,[TaxTafzilID4]
           ,[TaxTafzil5Kind]
           ,[TaxTafzilID5]
           ,[TaxTafzil6Kind]
           ,[TaxTafzilID6]
           ,[VatAccID]
           ,[VatTafzil4Kind]
           ,[VatTafzilID4]
           ,[VatTafzil5Kind]
           ,[VatTafzilID5]
           ,[VatTafzil6Kind]
           ,[VatTafzilID6]
           ,[BForoshAccID]
           ,[BForoshTafzil4Kind]
           ,[BForoshTafzilID4]
           ,[BForoshTafzil5Kind]
           ,[BForoshTafzilID5]
           ,[BForoshTafzil6Kind]
           ,[BForoshTafzilID6]
           ,[BTAccID]
           ,[BTTafzil4Kind]
           ,[BTTafzilID4]
           ,[BTTafzil5Kind]
           ,[BTTafzilID5]
           ,[BTTafzil6Kind]
           ,[BTTafzilID6]
FROM [" + DBName_src + @"].[dbo].[ServiceGroup]
WHERE SGroupID NOT IN (SELECT SGroupID FROM [" + DBName_dst + @"].[dbo].[ServiceGroup])";
        }
        /// <summary>
        /// Rows are keyed only on GServiceID. A ServiceCode that is already in the destination does
        /// not stop a row from being copied.
        /// </summary>
        private static string GetServiceInfoQuery(string DBName_src, string DBName_dst)
        {
            return @"INSERT INTO [" + DBName_dst + @"].[dbo].[ServiceInfo]
    ([ServiceCode]
           ,[ServiceName]
           ,[vahed1]
           ,[Price]
           ,[ServiceDesc]
           ,[GServiceID]
           ,[GCompanyID]
           ,[GSubDetailID]
           ,[Barcode]
           ,[IsBuy]
           ,[IsSale]
           ,[IsTolid]
           ,[IsAfterSale]
           ,[YektaIdentity]
           ,[YektaVahed]
           ,[SGroupID]
           ,[YektaName]
           ,[YektaDedicate]
           ,[YektaDedicateName])
SELECT [ServiceCode]
           ,[ServiceName]
           ,[vahed1]
           ,[Price]
           ,[ServiceDesc]
           ,[GServiceID]
           ,[GCompanyID]
           ,[GSubDetailID]
           ,[Barcode]
           ,[IsBuy]
           ,[IsSale]
           ,[IsTolid]
           ,[IsAfterSale]
           ,[YektaIdentity]
           ,[YektaVahed]
           ,[SGroupID]
           ,[YektaName]
           ,[YektaDedicate]
           ,[YektaDedicateName]
FROM [" + DBName_src + @"].[dbo].[ServiceInfo]
WHERE GServiceID NOT IN (SELECT GServiceID FROM [" + DBName_dst + @"].[dbo].[ServiceInfo])";
        }
        /// <summary>
        /// Warehouse rows are keyed on GInvID alone. Their account and detail references (GAccID,
        /// GTafzilID and the others) are copied without being checked against the destination.
        /// </summary>
        private static string GetInvQuery(string DBName_src, string DBName_dst)
        {
            return @"INSERT INTO [" + DBName_dst + @"].[dbo].[tblInv]
	([InvCode]
	,[InvName]
	,[GInvID]
	,[GCompanyID]
	,[GAccID]
	,[GTafzilID]
	,[GTafzilID5]
	,[GTafzilID6]
	,[GKasrAccID]
	,[GKasrTafzilID]
	,[GKasrTafzilID5]
	,[GKasrTafzilID6]
	,[GInvGroupID]
	,[HavePeymankar]
	,[GCustomerID])
SELECT [InvCode]
	,[InvName]
	,[GInvID]
	,[GCompanyID]
	,[GAccID]
	,[GTafzilID]
	,[GTafzilID5]
	,[GTafzilID6]
	,[GKasrAccID]
	,[GKasrTafzilID]
	,[GKasrTafzilID5]
	,[GKasrTafzilID6]
	,[GInvGroupID]
	,[HavePeymankar]
	,[GCustomerID]
FROM [" + DBName_src + @"].[dbo].[tblInv]
WHERE GInvID NOT IN (SELECT GInvID FROM [" + DBName_dst + @"].[dbo].[tblInv])";
        }
        /// <summary>
        /// GGroupID alone decides whether a row is new. ParentGroupID and GParentGroupID are copied
        /// as they are, and they keep the group hierarchy only in the G-prefixed column when local
        /// IDs differ between the databases.
        /// </summary>
        private static string GetKalaGroupQuery(string DBName_src, string DBName_dst)
        {
            return @"INSERT INTO [" + DBName_dst + @"].[dbo].[KalaGroup]
    ([ParentGroupID]
    ,[GroupKind]
    ,[GroupName]
    ,[GroupCode]
    ,[GGroupID]
    ,[GCompanyID]
    ,[GParentGroupID])
SELECT [ParentGroupID]
    ,[GroupKind]
    ,[GroupName]
    ,[GroupCode]
    ,[GGroupID]
    ,[GCompanyID]
    ,[GParentGroupID]
FROM [" + DBName_src + @"].[dbo].[KalaGroup]
WHERE [GGroupID] NOT IN (SELECT [GGroupID] FROM [" + DBName_dst + @"].[dbo].[KalaGroup])";
        }
        /// <summary>
        /// Goods are keyed on GKalaID alone. A KalaNo or barcode that is already in the destination
        /// does not stop a row from being copied.
        /// </summary>
        private static string GetKalaQuery(string DBName_src, string DBName_dst)
        {
            // The kImage column is copied in the same statement, so large images go server to
            // server and never pass through this process.
            return @"INSERT INTO [" + DBName_dst + @"].[dbo].[tblKala]
    ([KalaNo]
    ,[KalaName]
    ,[vahed1]
    ,[MojodiCtrl]
    ,[FaniNo]
    ,[PeygiriNo]
    ,[Length]
    ,[High]
    ,[Width]
    ,[Weight]
    ,[KalaStatus]
    ,[kImage]
    ,[HEIGHT]
    ,[SCALE]
    ,[barCode]
    ,[KalaDesc]
    ,[KalaDesc2]
    ,[KalaDesc3]
    ,[KalaDesc4]
    ,[IranCode]
    ,[GKalaID]
    ,[GCompanyID]
    ,[GParentID]
    ,[GKalaUnitID]
    ,[GGroupID]
    ,[InvKalaTypeID]
    ,[KalaGroup]
    ,[HaveWarranty]
    ,[HaveDaghi]
    ,[WarrantyMonth]
    ,[SerialForce]
    ,[SerialPazir]
    ,[SaleInternet]
    ,[KalaBatch]
    ,[SaleInTablet]
    ,[TabletOrder]
    ,[Active]
    ,[ZaribTablet])
SELECT [KalaNo]
    ,[KalaName]
    ,[vahed1]
    ,[MojodiCtrl]
    ,[FaniNo]
    ,[PeygiriNo]
    ,[Length]
    ,[High]
    ,[Width]
    ,[Weight]
    ,[KalaStatus]
    ,[kImage]
    ,[HEIGHT]
    ,[SCALE]
    ,[barCode]
    ,[KalaDesc]
    ,[KalaDesc2]
    ,[KalaDesc3]
    ,[KalaDesc4]
    ,[IranCode]
    ,[GKalaID]
    ,[GCompanyID]
    ,[GParentID]
    ,[GKalaUnitID]
    ,[GGroupID]
    ,[InvKalaTypeID]
    ,[KalaGroup]
    ,[HaveWarranty]
    ,[HaveDaghi]
    ,[WarrantyMonth]
    ,[SerialForce]
    ,[SerialPazir]
    ,[SaleInternet]
    ,[KalaBatch]
    ,[SaleInTablet]
    ,[TabletOrder]
    ,[Active]
    ,[ZaribTablet]
FROM [" + DBName_src + @"].[dbo].[tblKala]
WHERE GKalaID NOT IN (SELECT GKalaID FROM [" + DBName_dst + @"].[dbo].[tblKala])";
        }
        #endregion

        #region SendUsersToDst
        /// <summary>
        /// Runs a single insert that copies users. The connection handling matches the other Send
        /// methods, and the connection is left open afterwards.
        /// </summary>
        public static void SendUsersToDst(SqlConnection SqlCon_Src, string DBName_src, string DBName_dst)
        {
            DBName_src = EscapeName(DBName_src);
            DBName_dst = EscapeName(DBName_dst);

            // A user whose uID is already in the destination is skipped, even when its GuCode
            // differs.
            string QueryStr = GetUserQuery(DBName_src, DBName_dst);
            SqlCommand SqlCmd = new SqlCommand(QueryStr, SqlCon_Src);
            if (SqlCon_Src.State != System.Data.ConnectionState.Open)
                SqlCon_Src.Open();
            // Any SubDetailUser pairs for the new users are created only by a later call of
            // SendTafsilToDst, because its step 3 reads TUA_User in the destination.
            SqlCmd.ExecuteNonQuery();
        }
        private static string GetUserQuery(string DBName_src, string DBName_dst)
        {
            // Every column is copied as stored in the source, including uPW, EmailPass and
            // CSPassword. The values are not changed on the way.
            return @"INSERT INTO [" + DBName_dst + @"].[dbo].[TUA_User]
    ([uID],
	[uPW],
	[uName],
	[uTitle],
	[uActive],
	[uDate],
	[isAdmin],
	[PerSheet],
	[HasMessage],
	[MessageKind],
	[AlarmTypeCode],
	[GuCode],
	[GCompanyID],
	[EmailAddress],
	[EmailPass],
	[HasLetter],
	[HaveNewVersion],
	[DailyAlarm],
	[LastAlarmSeenDate],
	[CSMobile],
	[CSPassword],
	[uAddress],
	[uBirthDate],
	[PwdTypeCode],
	[CanBackedUp])
SELECT [uID],
	[uPW],
	[uName],
	[uTitle],
	[uActive],
	[uDate],
	[isAdmin],
	[PerSheet],
	[HasMessage],
	[MessageKind],
	[AlarmTypeCode],
	[GuCode],
	[GCompanyID],
	[EmailAddress],
	[EmailPass],
	[HasLetter],
	[HaveNewVersion],
	[DailyAlarm],
	[LastAlarmSeenDate],
	[CSMobile],
	[CSPassword],
	[uAddress],
	[uBirthDate],
	[PwdTypeCode],
	[CanBackedUp]
FROM [" + DBName_src + @"].[dbo].[TUA_User]
WHERE uID NOT IN (SELECT uID FROM [" + DBName_dst + @"].[dbo].[TUA_User])";
        }
        #endregion
    }
}
