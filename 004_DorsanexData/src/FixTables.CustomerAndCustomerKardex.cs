/*
 * Changes the customer schema in place by sending a fixed series of T-SQL statements, one per
 * ExecuteCommand call. Alter_Customer first changes tblCustomer's columns and defaults, then
 * redefines View_Customer and the usp_tblCustomerInsert and usp_tblCustomerUpdate procedures.
 * Those definitions name the new columns, so they have to run after the column changes.
 * CustomerKardex creates a CustomerKardex table and View_CustomerKardex. The table's columns
 * follow the altered tblCustomer plus DeletedBy and DeletedDate, and the view copies
 * View_Customer's column names. Each statement assumes the schema state the earlier ones left, and
 * none tests whether its change is already present.
 */
using System;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    /// <summary>
    /// For Fix All Tables for version 4.2.0.5
    /// </summary>
    public partial class FixTables
    {
        /// <summary>
        /// Runs the tblCustomer changes in a fixed order: column additions and constraint changes,
        /// then the drop of SubDetailID, ProvinceID, CityID, CrmIndustryID, KnowModeID and
        /// CampainID, then the view and procedure rewrites. SQL Server checks column names when a
        /// view or procedure over an existing table is altered. Moving the ALTER VIEW or ALTER
        /// PROCEDURE blocks above the ADD statements would therefore fail on CardNo, Debit, Mobile2
        /// and the other new columns.
        /// </summary>
        private void Alter_Customer()
        {
            #region Tables
            #region Add CardNo
            // CardNo is nullable with no default, so existing customers get NULL here. The insert
            // procedure below does not list CardNo, so rows it creates also keep NULL.
            string Query = "ALTER TABLE tblCustomer ADD CardNo Nvarchar(50) NULL";
            ExecuteCommand(Query);
            #endregion

            #region Add CustomerTypeCode
            // Both columns are NOT NULL with named defaults, which SQL Server writes into every
            // existing row when the columns are added, so an existing customer ends up with
            // CustomerTypeCode 2 and CustomerTaxType 4. Because the defaults are named
            // constraints, they must be dropped before either column can later be dropped or
            // retyped.
            Query = "ALTER TABLE dbo.tblCustomer ADD\r\n" +
                    "	CustomerTypeCode tinyint NOT NULL CONSTRAINT DF_tblCustomer_CustomerTypeCode DEFAULT 2,\r\n" +
                    "	CustomerTaxType tinyint NOT NULL CONSTRAINT DF_tblCustomer_CustomerTaxType DEFAULT 4";
            ExecuteCommand(Query);
            #endregion

            #region Add [Status] Default Value
            // A default added to an existing column only fills Status on later inserts that omit
            // it. It does not change rows that already hold NULL.
            Query = "ALTER TABLE dbo.tblCustomer ADD CONSTRAINT DF_tblCustomer_Status DEFAULT 1 FOR Status";
            ExecuteCommand(Query);
            #endregion

            #region Alter [Status] Is Not NULL
            // Making Status NOT NULL fails if any existing row still has a NULL Status, because
            // the default added just above does not backfill. ALTER COLUMN always takes the full
            // type, so char(1) is restated here.
            Query = "ALTER TABLE dbo.tblCustomer ALTER COLUMN Status Char(1) NOT NULL";
            ExecuteCommand(Query);
            #endregion

            #region Add Debit
            // Debit is added NOT NULL with default 0, so every existing customer starts with Debit
            // 0. decimal(18, 0) stores whole numbers only and is the same type as the numeric(18,
            // 0) @Debit parameters below.
            Query = "ALTER TABLE dbo.tblCustomer ADD Debit decimal(18, 0) NOT NULL CONSTRAINT DF_tblCustomer_Debit DEFAULT 0";
            ExecuteCommand(Query);
            #endregion

            #region Alter CustomerID is not null
            // Like the Status change, this succeeds only if no existing row has a NULL CustomerID.
            // The type is restated as bigint, the same type CustomerKardex uses for its CustomerID
            // column.
            Query = "ALTER TABLE dbo.tblCustomer ALTER COLUMN CustomerID bigint NOT NULL";
            ExecuteCommand(Query); 
            #endregion

            #region Delete Colums "SubDetailID, ProvinceID, CityID, CrmIndustryID, KnowModeID, CampainID"
            // All six columns are dropped in one statement, which SQL Server applies as a whole.
            // If any one of them is missing or still bound to a constraint, index or view, none is
            // dropped. After this, the rewritten view and procedures reach province, city,
            // industry, know-mode and campaign data only through GProvinceID, GCityID,
            // GCrmIndustryID, GKnowModeID and GCampainID.
            Query = "ALTER TABLE dbo.tblCustomer DROP COLUMN SubDetailID, ProvinceID, CityID, CrmIndustryID, KnowModeID, CampainID";
            ExecuteCommand(Query); 
            #endregion
            #endregion

            #region Add CustomerName
            // CustomerName is a separate nvarchar(200) column next to the existing CustName.
            // View_Customer returns both, exposing CustName as [Name] and CustomerName under its
            // own name.
            Query = "ALTER TABLE tblCustomer ADD CustomerName Nvarchar(200) NULL";
            ExecuteCommand(Query); 
            #endregion
            
            #region New Mobile & Phone
            // After this block tblCustomer holds Mobile through Mobile4 and Phone through Phone3.
            // The numbered ones are nullable nvarchar(100) columns, so existing rows receive NULL
            // in each.
            Query = "ALTER TABLE tblCustomer ADD Mobile2 Nvarchar(100) NULL";
            ExecuteCommand(Query);

            Query = "ALTER TABLE tblCustomer ADD Mobile3 Nvarchar(100) NULL";
            ExecuteCommand(Query);

            Query = "ALTER TABLE tblCustomer ADD Mobile4 Nvarchar(100) NULL";
            ExecuteCommand(Query);

            Query = "ALTER TABLE tblCustomer ADD Phone2 Nvarchar(100) NULL";
            ExecuteCommand(Query);

            Query = "ALTER TABLE tblCustomer ADD Phone3 Nvarchar(100) NULL";
            ExecuteCommand(Query); 
            #endregion

            #region Views

            // Rewrites View_Customer over tblCustomer with left joins, so a customer with no
            // matching lookup row still appears, with NULL lookup columns. Code and [Name] fall
            // back to the sub-detail group: a row with CustNo NULL and SubDetailCode 'A1' shows
            // Code 'A1'. The first OUTER APPLY takes the customer's single CRMActivity row with
            // the latest DueDate. The second takes one CustomerGroup row through Customer2Group;
            // with no ORDER BY, the query does not fix which group shows for a customer in
            // several. Customers with no activity or group get NULL there.
            Query = "ALTER VIEW [dbo].[View_Customer]\r\n" +
                    "AS\r\n" +
                    "SELECT  ISNULL(Cust.CustomerID, 0) AS CustID, ISNULL(Cust.CustNo, SDtl.SubDetailCode) AS Code, Cust.PreName, ISNULL(Cust.CustName, SDtl.SubDetailName) AS [Name],\r\n" +
                    "	Cust.[Address], Cust.Phone, Cust.Mobile, Cust.FaxNo, SDtl.SubDetailID AS SDID, ISNULL(Cust.GSubDetailID, SDtl.GSubDetailID) AS GSDID,\r\n" +
                    "	Cust.[Status], Cust.SaleStatus, Cust.EshterakNo, Cust.Credit, Cust.CompanyName, Cust.EconomNo, Cust.RegistNo, Cust.PostCode, Cust.Email, Cust.WebSite, Cust.CustDesc,\r\n" +
                    "	Cust.CityTelCode, Cust.CreditChkd, Cust.Semat, Cust.UserCount, Cust.CallStatus, Cust.Ranking, Cust.CallWithEmailSend, Cust.CallWithTel, Cust.CallWithFax,\r\n" +
                    "	Cust.CallWithLetter, Cust.CustTypeCode, Cust.CreatedBy, Cust.CreatedDate, Cust.LastUpdatedBy, Cust.LastUpdatedDate, Cust.BirthDate,\r\n" +
                    "	SDtl.SubDetailCode, CT.CityNameFarsi, CT.CityNameLatin, PV.ProvinceName, PV.ProvinceNameLatin, CI.CrmIndustryTitle, Cust.GCustomerID,\r\n" +
                    "	Cust.GCompanyID, Cust.GCampainID, Cust.GKnowModeID, Cust.GCrmIndustryID, Cust.GProvinceID, Cust.GCityID, SDtl.GSubDetailID, SDtl.GDetailID, Cust.NationalID,\r\n" +
                    "	Cust.[uID], NM.KnowModeTitle, CP.[Name] AS CampainName, TU.uName, Cust.GEshterakTypeID, Cust.SentStatusCode, ET.EshterakTypeName,\r\n" +
                    "	Cust.GRouteID, Cust.GAreaGeoghrafiID, RT.Title AS RouteName, CT.CitiesCode, AG.[Name] AS AreaGeoghrafiName, PV.ProvinceCode, Cust.RegisterDate, Cust.VisitPriod,\r\n" +
                    "	Cust.CardNo, CustomerTypeCode, CustomerTaxType, CstE.CrmCustomerBudjectID, LastActivityName, LastActivityDate, CRMActivityResultTitle, CRMActivityResultDesc,\r\n" +
                    "	LastActivityKindName, LastActivityUser, Cust.Debit, Cust.CustomerName, Cust.Phone2, Cust.Phone3, Cust.Mobile2, Cust.Mobile3, Cust.Mobile4,\r\n" +
                    "	CstGrp.GCustomerGroupID, CstGrp.CustomerGroupName\r\n" +
                    "FROM  dbo.tblCustomer AS Cust LEFT OUTER JOIN\r\n" +
                    "    dbo.tblCustomerExt AS CstE ON Cust.GCustomerID = CstE.GCustomerID LEFT OUTER JOIN\r\n" +
                    "    dbo.AreaGeography AS AG ON Cust.GAreaGeoghrafiID = AG.GAreaGeographyID LEFT OUTER JOIN\r\n" +
                    "    dbo.[Route] AS RT ON Cust.GRouteID = RT.GRouteID LEFT OUTER JOIN\r\n" +
                    "    dbo.EshterakType AS ET ON Cust.GEshterakTypeID = ET.GEshterakTypeId LEFT OUTER JOIN\r\n" +
                    "    dbo.KnowMode AS NM ON Cust.GKnowModeID = NM.GKnowModeID LEFT OUTER JOIN\r\n" +
                    "    dbo.TUA_User AS TU ON Cust.uID = TU.uID LEFT OUTER JOIN\r\n" +
                    "    dbo.Campain AS CP ON Cust.GCampainID = CP.GCampainID LEFT OUTER JOIN\r\n" +
                    "    dbo.CrmIndustry AS CI ON Cust.GCrmIndustryID = CI.GCrmIndustryID LEFT OUTER JOIN\r\n" +
                    "    dbo.Cities AS CT ON Cust.GCityID = CT.GCitiesID LEFT OUTER JOIN\r\n" +
                    "    dbo.Province AS PV ON Cust.GProvinceID = PV.GProvinceID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblSubDetailGroup AS SDtl ON SDtl.GSubDetailID = Cust.GSubDetailID Outer Apply\r\n" +
                    "	(SELECT TOP 1 CRMActivityKindName AS LastActivityName, DueDate AS LastActivityDate, CRMActivityResultDesc, CR.CRMActivityResultTitle,\r\n" +
                    "			CAK.CRMActivityKindName AS LastActivityKindName, Tus.uName AS LastActivityUser\r\n" +
                    "	 FROM dbo.CRMActivity AS CA INNER JOIN dbo.CRMActivityKind AS CAK ON CA.CRMActivityKindID = CAK.CRMActivityKindID LEFT OUTER JOIN\r\n" +
                    "		  dbo.CRMActivityResult AS CR ON CA.GCRMActivityResultID = CR.GCRMActivityResultID LEFT OUTER JOIN\r\n" +
                    "		  dbo.TUA_User AS Tus ON CA.uId = Tus.[uID] Collate Arabic_CI_AS\r\n" +
                    "	 WHERE  CA.GCustomerID = Cust.GCustomerID ORDER BY LastActivityDate DESC) AS Activity Outer Apply\r\n" +
                    "	(SELECT TOP 1 CG.GCustomerGroupID , GroupName AS CustomerGroupName FROM dbo.CustomerGroup AS CG INNER JOIN dbo.Customer2Group AS C2G ON CG.GCustomerGroupID = C2G.GCustomerGroupID\r\n" +
                    "	 WHERE  GCustomerID = Cust.GCustomerID) AS CstGrp";
            // In the view sent here, the activity lookup joins TUA_User on uID under the
            // Arabic_CI_AS collation. That comparison ignores letter case whatever the two
            // columns' own collations are.
            ExecuteCommand(Query);
            #endregion

            #region Store Procedures

            // usp_tblCustomerInsert makes GCustomerID with NEWID() and returns it as a one-row
            // result column named GCustomerID. SET NOCOUNT ON keeps row-count messages out, so
            // that result is the only output. CustomerName, Phone2, Phone3 and Mobile2 to Mobile4
            // default to NULL, so calls that omit them still match the signature. CardNo,
            // CustomerTypeCode and CustomerTaxType are not in the column list, so new rows get
            // NULL, 2 and 4 from the table definitions. @Debit has no default and must be passed.
            Query = "ALTER PROCEDURE [dbo].[usp_tblCustomerInsert]\r\n" +
                    "(\r\n" +
                    "	@CustNo nvarchar(20),\r\n" +
                    "	@CustName nvarchar(100),\r\n" +
                    "	@CustomerName nvarchar(200) = NULL,\r\n" +
                    "	@Address nvarchar(250),\r\n" +
                    "	@Phone varchar(100),\r\n" +
                    "	@Phone2 varchar(100) = NULL,\r\n" +
                    "	@Phone3 varchar(100) = NULL,\r\n" +
                    "	@Mobile varchar(100),\r\n" +
                    "	@Mobile2 varchar(100) = NULL,\r\n" +
                    "	@Mobile3 varchar(100) = NULL,\r\n" +
                    "	@Mobile4 varchar(100) = NULL,\r\n" +
                    "	@FaxNo varchar(50),\r\n" +
                    "	@GSubDetailID uniqueidentifier,\r\n" +
                    "	@Status char(1),\r\n" +
                    "	@SaleStatus tinyint,\r\n" +
                    "	@EshterakNo nvarchar(50),\r\n" +
                    "	@Credit numeric(18, 0),\r\n" +
                    "	@Debit numeric(18, 0),\r\n" +
                    "	@CompanyName nvarchar(50),\r\n" +
                    "	@EconomNo nvarchar(50),\r\n" +
                    "	@RegistNo nvarchar(50),\r\n" +
                    "	@PostCode nvarchar(50),\r\n" +
                    "	@GProvinceID uniqueidentifier,\r\n" +
                    "	@GCityID uniqueidentifier,\r\n" +
                    "	@Email nvarchar(50),\r\n" +
                    "	@WebSite nvarchar(50),\r\n" +
                    "	@CustDesc nvarchar(500),\r\n" +
                    "	@CityTelCode nvarchar(10),\r\n" +
                    "	@CreditChkd numeric(18, 0),\r\n" +
                    "	@Semat nvarchar(50),\r\n" +
                    "	@UserCount int,\r\n" +
                    "	@CallStatus tinyint,\r\n" +
                    "	@Ranking tinyint,\r\n" +
                    "	@CallWithEmailSend bit,\r\n" +
                    "	@CallWithTel bit,\r\n" +
                    "	@CallWithFax bit,\r\n" +
                    "	@CallWithLetter bit,\r\n" +
                    "	@GCrmIndustryID uniqueidentifier,\r\n" +
                    "	@CustTypeCode tinyint,\r\n" +
                    "	@CreatedBy nvarchar(100),\r\n" +
                    "	@CreatedDate nvarchar(10),\r\n" +
                    "	@LastUpdatedBy nvarchar(100),\r\n" +
                    "	@LastUpdatedDate nvarchar(10),\r\n" +
                    "	@GKnowModeID uniqueidentifier,\r\n" +
                    "	@GCampainID uniqueidentifier,\r\n" +
                    "	@uID varchar(10),\r\n" +
                    "	@GRouteID uniqueidentifier,\r\n" +
                    "	@GAreaGeoghrafiID uniqueidentifier\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "DECLARE @GCustomerID UNIQUEIDENTIFIER\r\n" +
                    "SET @GCustomerID = NEWID()\r\n" +
                    "INSERT INTO [tblCustomer]\r\n" +
                    "(\r\n" +
                    "	[GCustomerID],\r\n" +
                    "	[CustNo],\r\n" +
                    "	[CustName],\r\n" +
                    "    [CustomerName],\r\n" +
                    "	[Address],\r\n" +
                    "	[Phone],\r\n" +
                    "	[Phone2],\r\n" +
                    "	[Phone3],\r\n" +
                    "	[Mobile],\r\n" +
                    "	[Mobile2],\r\n" +
                    "	[Mobile3],\r\n" +
                    "	[Mobile4],\r\n" +
                    "	[FaxNo],\r\n" +
                    "	[GSubDetailID],\r\n" +
                    "	[Status],\r\n" +
                    "	[SaleStatus],\r\n" +
                    "	[EshterakNo],\r\n" +
                    "	[Credit],\r\n" +
                    "    [Debit],\r\n" +
                    "	[CompanyName],\r\n" +
                    "	[EconomNo],\r\n" +
                    "	[RegistNo],\r\n" +
                    "	[PostCode],\r\n" +
                    "	[GProvinceID],\r\n" +
                    "	[GCityID],\r\n" +
                    "	[Email],\r\n" +
                    "	[WebSite],\r\n" +
                    "	[CustDesc],\r\n" +
                    "	[CityTelCode],\r\n" +
                    "	[CreditChkd],\r\n" +
                    "	[Semat],\r\n" +
                    "	[UserCount],\r\n" +
                    "	[CallStatus],\r\n" +
                    "	[Ranking],\r\n" +
                    "	[CallWithEmailSend],\r\n" +
                    "	[CallWithTel],\r\n" +
                    "	[CallWithFax],\r\n" +
                    "	[CallWithLetter],\r\n" +
                    "	[GCrmIndustryID],\r\n" +
                    "	[CustTypeCode],\r\n" +
                    "	[CreatedBy],\r\n" +
                    "	[CreatedDate],\r\n" +
                    "	[LastUpdatedBy],\r\n" +
                    "	[LastUpdatedDate],\r\n" +
                    "	[GKnowModeID],\r\n" +
                    "	[GCampainID],\r\n" +
                    "	[uID],\r\n" +
                    "	[GRouteID],\r\n" +
                    "	[GAreaGeoghrafiID]\r\n" +
                    ") VALUES (\r\n" +
                    "	@GCustomerID,\r\n" +
                    "	@CustNo,\r\n" +
                    "	@CustName,\r\n" +
                    "    @CustomerName,\r\n" +
                    "	@Address,\r\n" +
                    "	@Phone,\r\n" +
                    "	@Phone2,\r\n" +
                    "	@Phone3,\r\n" +
                    "	@Mobile,\r\n" +
                    "	@Mobile2,\r\n" +
                    "	@Mobile3,\r\n" +
                    "	@Mobile4,\r\n" +
                    "	@FaxNo,\r\n" +
                    "	@GSubDetailID,\r\n" +
                    "	@Status,\r\n" +
                    "	@SaleStatus,\r\n" +
                    "	@EshterakNo,\r\n" +
                    "	@Credit,\r\n" +
                    "    @Debit,\r\n" +
                    "	@CompanyName,\r\n" +
                    "	@EconomNo,\r\n" +
                    "	@RegistNo,\r\n" +
                    "	@PostCode,\r\n" +
                    "	@GProvinceID,\r\n" +
                    "	@GCityID,\r\n" +
                    "	@Email,\r\n" +
                    "	@WebSite,\r\n" +
                    "	@CustDesc,\r\n" +
                    "	@CityTelCode,\r\n" +
                    "	@CreditChkd,\r\n" +
                    "	@Semat,\r\n" +
                    "	@UserCount,\r\n" +
                    "	@CallStatus,\r\n" +
                    "	@Ranking,\r\n" +
                    "	@CallWithEmailSend,\r\n" +
                    "	@CallWithTel,\r\n" +
                    "	@CallWithFax,\r\n" +
                    "	@CallWithLetter,\r\n" +
                    "	@GCrmIndustryID,\r\n" +
                    "	@CustTypeCode,\r\n" +
                    "	@CreatedBy,\r\n" +
                    "	@CreatedDate,\r\n" +
                    "	@LastUpdatedBy,\r\n" +
                    "	@LastUpdatedDate,\r\n" +
                    "	@GKnowModeID,\r\n" +
                    "	@GCampainID,\r\n" +
                    "	@uID,\r\n" +
                    "	@GRouteID,\r\n" +
                    "	@GAreaGeoghrafiID\r\n" +
                    ")\r\n" +
                    "SELECT @GCustomerID AS GCustomerID ";
            // ALTER PROCEDURE keeps the permissions already granted on the procedure, which
            // dropping and recreating it would lose.
            ExecuteCommand(Query);

            // usp_tblCustomerUpdate overwrites every listed column of the row with the matching
            // GCustomerID, including CreatedBy and CreatedDate, so callers must send current
            // values for anything they mean to keep. An omitted optional parameter does not leave
            // the column unchanged: omitting @CustomerTypeCode sets 2, omitting @CardNo writes an
            // empty string, and omitting @GRouteID sets NULL. Unlike the insert procedure, this
            // one writes CardNo, CustomerTypeCode and CustomerTaxType. If no row has that
            // GCustomerID, nothing changes and no error is raised.
            Query = "ALTER PROCEDURE [dbo].[usp_tblCustomerUpdate]\r\n" +
                    "(\r\n" +
                    "	@GCustomerID uniqueidentifier,\r\n" +
                    "	@CustNo nvarchar(20),\r\n" +
                    "	@CustName nvarchar(100),\r\n" +
                    "	@CustomerName nvarchar(200) = NULL,\r\n" +
                    "	@Address nvarchar(250),\r\n" +
                    "	@Phone varchar(100),\r\n" +
                    "	@Phone2 varchar(100) = NULL,\r\n" +
                    "	@Phone3 varchar(100) = NULL,\r\n" +
                    "	@Mobile varchar(100),\r\n" +
                    "	@Mobile2 varchar(100) = NULL,\r\n" +
                    "	@Mobile3 varchar(100) = NULL,\r\n" +
                    "	@Mobile4 varchar(100) = NULL,\r\n" +
                    "	@FaxNo nvarchar(50),\r\n" +
                    "	@GSubDetailID uniqueidentifier,\r\n" +
                    "	@Status char(1),\r\n" +
                    "	@SaleStatus tinyint,\r\n" +
                    "	@EshterakNo nvarchar(50),\r\n" +
                    "	@Credit numeric(18, 0),\r\n" +
                    "	@Debit numeric(18, 0),\r\n" +
                    "	@CompanyName nvarchar(50),\r\n" +
                    "	@EconomNo nvarchar(50),\r\n" +
                    "	@RegistNo nvarchar(50),\r\n" +
                    "	@PostCode nvarchar(50),\r\n" +
                    "	@GProvinceID uniqueidentifier,\r\n" +
                    "	@GCityID uniqueidentifier,\r\n" +
                    "	@Email nvarchar(50),\r\n" +
                    "	@WebSite nvarchar(50),\r\n" +
                    "	@CustDesc nvarchar(500),\r\n" +
                    "	@CityTelCode nvarchar(10),\r\n" +
                    "	@CreditChkd numeric(18, 0),\r\n" +
                    "	@Semat nvarchar(50),\r\n" +
                    "	@UserCount int,\r\n" +
                    "	@CallStatus tinyint,\r\n" +
                    "	@Ranking tinyint,\r\n" +
                    "	@CallWithEmailSend bit,\r\n" +
                    "	@CallWithTel bit,\r\n" +
                    "	@CallWithFax bit,\r\n" +
                    "	@CallWithLetter bit,\r\n" +
                    "	@GCrmIndustryID uniqueidentifier,\r\n" +
                    "	@CustTypeCode tinyint,\r\n" +
                    "	@CreatedBy nvarchar(100),\r\n" +
                    "	@CreatedDate nvarchar(10),\r\n" +
                    "	@LastUpdatedBy nvarchar(100),\r\n" +
                    "	@LastUpdatedDate nvarchar(10),\r\n" +
                    "	@GKnowModeID uniqueidentifier = null,\r\n" +
                    "	@GCampainID uniqueidentifier = null,\r\n" +
                    "	@uID nvarchar(10) = null,\r\n" +
                    "	@CardNo nvarchar(50) = '',\r\n" +
                    "    @CustomerTypeCode tinyint = 2,\r\n" +
                    "    @CustomerTaxType tinyint = 4,\r\n" +
                    "    @GRouteID uniqueidentifier = null,\r\n" +
                    "    @GAreaGeoghrafiID uniqueidentifier = null\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "UPDATE\r\n" +
                    "	[tblCustomer]\r\n" +
                    "SET\r\n" +
                    "	[CustNo] = @CustNo,\r\n" +
                    "	[CustName] = @CustName,\r\n" +
                    "	[CustomerName] = @CustomerName,\r\n" +
                    "	[Address] = @Address,\r\n" +
                    "	[Phone] = @Phone,\r\n" +
                    "	[Phone2] = @Phone2,\r\n" +
                    "	[Phone3] = @Phone3,\r\n" +
                    "	[Mobile] = @Mobile,\r\n" +
                    "	[Mobile2] = @Mobile2,\r\n" +
                    "	[Mobile3] = @Mobile3,\r\n" +
                    "	[Mobile4] = @Mobile4,\r\n" +
                    "	[FaxNo] = @FaxNo,\r\n" +
                    "	[GSubDetailID] = @GSubDetailID,\r\n" +
                    "	[Status] = @Status,\r\n" +
                    "	[SaleStatus] = @SaleStatus,\r\n" +
                    "	[EshterakNo] = @EshterakNo,\r\n" +
                    "	[Credit] = @Credit,\r\n" +
                    "	[Debit] = @Debit,\r\n" +
                    "	[CompanyName] = @CompanyName,\r\n" +
                    "	[EconomNo] = @EconomNo,\r\n" +
                    "	[RegistNo] = @RegistNo,\r\n" +
                    "	[PostCode] = @PostCode,\r\n" +
                    "	[GProvinceID] = @GProvinceID,\r\n" +
                    "	[GCityID] = @GCityID,\r\n" +
                    "	[Email] = @Email,\r\n" +
                    "	[WebSite] = @WebSite,\r\n" +
                    "	[CustDesc] = @CustDesc,\r\n" +
                    "	[CityTelCode] = @CityTelCode,\r\n" +
                    "	[CreditChkd] = @CreditChkd,\r\n" +
                    "	[Semat] = @Semat,\r\n" +
                    "	[UserCount] = @UserCount,\r\n" +
                    "	[CallStatus] = @CallStatus,\r\n" +
                    "	[Ranking] = @Ranking,\r\n" +
                    "	[CallWithEmailSend] = @CallWithEmailSend,\r\n" +
                    "	[CallWithTel] = @CallWithTel,\r\n" +
                    "	[CallWithFax] = @CallWithFax,\r\n" +
                    "	[CallWithLetter] = @CallWithLetter,\r\n" +
                    "	[GCrmIndustryID] = @GCrmIndustryID,\r\n" +
                    "	[CustTypeCode] = @CustTypeCode,\r\n" +
                    "	[CreatedBy] = @CreatedBy,\r\n" +
                    "	[CreatedDate] = @CreatedDate,\r\n" +
                    "	[LastUpdatedBy] = @LastUpdatedBy,\r\n" +
                    "	[LastUpdatedDate] = @LastUpdatedDate,\r\n" +
                    "	[GKnowModeID] = @GKnowModeID,\r\n" +
                    "	[GCampainID] = @GCampainID,\r\n" +
                    "	[uID] = @uID,\r\n" +
                    "	[CardNo] = @CardNo,\r\n" +
                    "    [CustomerTypeCode] = @CustomerTypeCode,\r\n" +
                    "    [CustomerTaxType] = @CustomerTaxType,\r\n" +
                    "    [GRouteID] = @GRouteID,\r\n" +
                    "    [GAreaGeoghrafiID] = @GAreaGeoghrafiID\r\n" +
                    "WHERE\r\n" +
                    "	[GCustomerID] = @GCustomerID";
            // Each view and procedure definition goes in its own ExecuteCommand call because SQL
            // Server requires CREATE or ALTER VIEW and PROCEDURE to begin their own batch.
            ExecuteCommand(Query);
            #endregion
        }

        #region CustomerKardex

        /// <summary>
        /// Creates the CustomerKardex table, which holds the customer columns of the altered
        /// tblCustomer plus DeletedBy and DeletedDate, and its view. CREATE TABLE and CREATE VIEW
        /// raise an error if the object already exists. This method therefore succeeds only against
        /// a database that has neither object yet.
        /// </summary>
        private void CustomerKardex()
        {

            // Each row has two ids: CustomerKardexID, an identity counting up from 1, and
            // GCustomerKardexID, the clustered primary key. GCustomerKardexID is marked ROWGUIDCOL
            // but has no default, so every insert must supply it. With IGNORE_DUP_KEY OFF, a
            // repeated value fails the insert. CustomerID and GCustomerID carry no unique or
            // foreign key, so many rows may name one customer. RegisterDate, VisitPriod,
            // CustomerTypeCode, CustomerTaxType and Debit are NOT NULL with no defaults, so
            // writers must supply them too.
            string Query = "CREATE TABLE [dbo].[CustomerKardex](\r\n" +
                            "	[CustomerKardexID] [bigint] IDENTITY(1,1) NOT NULL,\r\n" +
                            "	[GCustomerKardexID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                            "	[CustomerID] [bigint] NOT NULL,\r\n" +
                            "	[GCustomerID] [uniqueidentifier] NOT NULL,\r\n" +
                            "	[CustNo] [nvarchar](50) NOT NULL,\r\n" +
                            "	[CustName] [nvarchar](100) NOT NULL,\r\n" +
                            "	[Address] [nvarchar](250) NULL,\r\n" +
                            "	[Phone] [nvarchar](100) NULL,\r\n" +
                            "	[Mobile] [nvarchar](100) NULL,\r\n" +
                            "	[FaxNo] [varchar](50) NULL,\r\n" +
                            "	[Status] [char](1) NOT NULL,\r\n" +
                            "	[SaleStatus] [tinyint] NOT NULL,\r\n" +
                            "	[EshterakNo] [nvarchar](50) NULL,\r\n" +
                            "	[Credit] [numeric](18, 0) NOT NULL,\r\n" +
                            "	[CompanyName] [nvarchar](50) NULL,\r\n" +
                            "	[EconomNo] [nvarchar](50) NULL,\r\n" +
                            "	[RegistNo] [nvarchar](50) NULL,\r\n" +
                            "	[PostCode] [nvarchar](50) NULL,\r\n" +
                            "	[Email] [nvarchar](50) NULL,\r\n" +
                            "	[WebSite] [nvarchar](50) NULL,\r\n" +
                            "	[CustDesc] [nvarchar](500) NULL,\r\n" +
                            "	[CityTelCode] [nvarchar](10) NULL,\r\n" +
                            "	[CreditChkd] [numeric](18, 0) NULL,\r\n" +
                            "	[Semat] [nvarchar](50) NULL,\r\n" +
                            "	[UserCount] [int] NULL,\r\n" +
                            "	[CallStatus] [tinyint] NULL,\r\n" +
                            "	[Ranking] [tinyint] NULL,\r\n" +
                            "	[CallWithEmailSend] [bit] NULL,\r\n" +
                            "	[CallWithTel] [bit] NULL,\r\n" +
                            "	[CallWithFax] [bit] NULL,\r\n" +
                            "	[CallWithLetter] [bit] NULL,\r\n" +
                            "	[CustTypeCode] [tinyint] NULL,\r\n" +
                            "	[CreatedBy] [nvarchar](100) NULL,\r\n" +
                            "	[CreatedDate] [nvarchar](10) NULL,\r\n" +
                            "	[LastUpdatedBy] [nvarchar](100) NULL,\r\n" +
                            "	[LastUpdatedDate] [nvarchar](10) NULL,\r\n" +
                            "	[uID] [varchar](10) NULL,\r\n" +
                            "	[GCampainID] [uniqueidentifier] NULL,\r\n" +
                            "	[GKnowModeID] [uniqueidentifier] NULL,\r\n" +
                            "	[GCrmIndustryID] [uniqueidentifier] NULL,\r\n" +
                            "	[GProvinceID] [uniqueidentifier] NULL,\r\n" +
                            "	[GCityID] [uniqueidentifier] NULL,\r\n" +
                            "	[GSubDetailID] [uniqueidentifier] NULL,\r\n" +
                            "	[GCompanyID] [uniqueidentifier] NULL,\r\n" +
                            "	[NationalID] [nvarchar](50) NULL,\r\n" +
                            "	[GEshterakTypeID] [uniqueidentifier] NULL,\r\n" +
                            "	[PreName] [nvarchar](50) NULL,\r\n" +
                            "	[GRouteID] [uniqueidentifier] NULL,\r\n" +
                            "	[GAreaGeoghrafiID] [uniqueidentifier] NULL,\r\n" +
                            "	[BirthDate] [nvarchar](10) NULL,\r\n" +
                            "	[SentStatusCode] [int] NULL,\r\n" +
                            "	[RegisterDate] [datetime] NOT NULL,\r\n" +
                            "	[VisitPriod] [int] NOT NULL,\r\n" +
                            "	[CardNo] [nvarchar](50) NULL,\r\n" +
                            "	[CustomerTypeCode] [tinyint] NOT NULL,\r\n" +
                            "	[CustomerTaxType] [tinyint] NOT NULL,\r\n" +
                            "	[Debit] [decimal](18, 0) NOT NULL,\r\n" +
                            "	[DeletedBy] [uniqueidentifier] NULL,\r\n" +
                            "	[DeletedDate] [nvarchar](10) NULL,\r\n" +
                            "	[CustomerName] [nvarchar](200) NULL,\r\n" +
                            "	[Mobile2] [nvarchar](100) NULL,\r\n" +
                            "	[Mobile3] [nvarchar](100) NULL,\r\n" +
                            "	[Mobile4] [nvarchar](100) NULL,\r\n" +
                            "	[Phone2] [nvarchar](100) NULL,\r\n" +
                            "	[Phone3] [nvarchar](100) NULL,\r\n" +
                            " CONSTRAINT [PK_CustomerKardex] PRIMARY KEY CLUSTERED\r\n" +
                            "(\r\n" +
                            "	[GCustomerKardexID] ASC\r\n" +
                            ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                            ") ON [PRIMARY]";
            ExecuteCommand(Query);          
            // The view is first created as a plain SELECT * and then replaced by the ALTER just
            // below. CREATE VIEW must begin its own batch, so the two steps are separate commands.
            Query = "CREATE VIEW [dbo].[View_CustomerKardex]\r\n" +
                    "AS\r\n" +
                    "SELECT * FROM CustomerKardex";
            ExecuteCommand(Query);

            // The replacement gives View_CustomerKardex the column names of View_Customer plus
            // CustomerKardexID and GCustomerKardexID, so rows from either view share column names.
            // Columns with no source in CustomerKardex are constants: SDID 0, SubDetailCode and
            // the six activity columns '', and GDetailID NULL. Code and [Name] come straight from
            // CustNo and CustName with no fallback, and CustID turns a NULL CustomerID into 0. The
            // left joins keep every CustomerKardex row even when a lookup is missing.
            // GCustomerGroupID and CustomerGroupName are not included.
            Query = "ALTER VIEW [dbo].[View_CustomerKardex]\r\n" +
                    "AS\r\n" +
                    "SELECT CustomerKardexID, GCustomerKardexID, ISNULL(Cust.CustomerID, 0) AS CustID, Cust.CustNo AS Code, Cust.PreName, Cust.CustName AS [Name],\r\n" +
                    "	Cust.Address, Cust.Phone, Cust.Mobile, Cust.FaxNo, 0 AS SDID, Cust.GSubDetailID AS GSDID, Cust.Status, Cust.SaleStatus, Cust.EshterakNo,\r\n" +
                    "    Cust.Credit, Cust.CompanyName, Cust.EconomNo, Cust.RegistNo, Cust.PostCode, Cust.Email, Cust.WebSite, Cust.CustDesc, Cust.CityTelCode,\r\n" +
                    "    Cust.CreditChkd, Cust.Semat, Cust.UserCount, Cust.CallStatus, Cust.Ranking, Cust.CallWithEmailSend, Cust.CallWithTel, Cust.CallWithFax,\r\n" +
                    "	Cust.CallWithLetter, Cust.CustTypeCode, Cust.CreatedBy, Cust.CreatedDate, Cust.LastUpdatedBy, Cust.LastUpdatedDate, Cust.BirthDate,\r\n" +
                    "	'' AS SubDetailCode, CT.CityNameFarsi, CT.CityNameLatin, PV.ProvinceName, PV.ProvinceNameLatin, CI.CrmIndustryTitle, Cust.GCustomerID,\r\n" +
                    "	Cust.GCompanyID, Cust.GCampainID, Cust.GKnowModeID, Cust.GCrmIndustryID, Cust.GProvinceID, Cust.GCityID, GSubDetailID, NULL AS GDetailID,\r\n" +
                    "    Cust.NationalID, Cust.uID, NM.KnowModeTitle, CP.Name AS CampainName, TU.uName, Cust.GEshterakTypeID, Cust.SentStatusCode, ET.EshterakTypeName,\r\n" +
                    "	Cust.GRouteID, Cust.GAreaGeoghrafiID, RT.Title AS RouteName, CT.CitiesCode, AG.Name AS AreaGeoghrafiName, PV.ProvinceCode, Cust.RegisterDate,\r\n" +
                    "    Cust.VisitPriod, Cust.CardNo, CustomerTypeCode, CustomerTaxType, CstE.CrmCustomerBudjectID, '' AS LastActivityName, '' AS LastActivityDate,\r\n" +
                    "    '' AS CRMActivityResultTitle, '' AS CRMActivityResultDesc, '' AS LastActivityKindName, '' AS LastActivityUser, Cust.Debit, Cust.CustomerName,\r\n" +
                    "    Cust.Phone2, Cust.Phone3, Cust.Mobile2, Cust.Mobile3, Cust.Mobile4\r\n" +
                    "FROM  dbo.CustomerKardex AS Cust LEFT OUTER JOIN\r\n" +
                    "    dbo.tblCustomerExt AS CstE ON Cust.GCustomerID = CstE.GCustomerID LEFT OUTER JOIN\r\n" +
                    "    dbo.AreaGeography AS AG ON Cust.GAreaGeoghrafiID = AG.GAreaGeographyID LEFT OUTER JOIN\r\n" +
                    "    dbo.Route AS RT ON Cust.GRouteID = RT.GRouteID LEFT OUTER JOIN\r\n" +
                    "    dbo.EshterakType AS ET ON Cust.GEshterakTypeID = ET.GEshterakTypeId LEFT OUTER JOIN\r\n" +
                    "    dbo.KnowMode AS NM ON Cust.GKnowModeID = NM.GKnowModeID LEFT OUTER JOIN\r\n" +
                    "    dbo.TUA_User AS TU ON Cust.uID = TU.uID LEFT OUTER JOIN\r\n" +
                    "    dbo.Campain AS CP ON Cust.GCampainID = CP.GCampainID LEFT OUTER JOIN\r\n" +
                    "    dbo.CrmIndustry AS CI ON Cust.GCrmIndustryID = CI.GCrmIndustryID LEFT OUTER JOIN\r\n" +
                    "    dbo.Cities AS CT ON Cust.GCityID = CT.GCitiesID LEFT OUTER JOIN\r\n" +
                    "    dbo.Province AS PV ON Cust.GProvinceID = PV.GProvinceID";
            // The TUA_User join in this view has no COLLATE clause, unlike the activity lookup in
            // View_Customer. It therefore compares uID under the columns' own collations.
            ExecuteCommand(Query);
        }
        #endregion
    }
}
