/*
 * Applies a series of schema changes to a SQL Server database by building T-SQL batches and
 * passing each one in turn to ExecuteCommand. CRMReception adds estimate columns to reception
 * detail rows, makes reception numbers unique per financial year, and alters or creates the
 * procedures that read and write those rows. CRMFactorServiceDetail adds warranty columns to
 * service invoice detail rows and alters its select and insert procedures to match. CustomerPhone
 * creates a new table, its defaults, and its insert, update, delete and select procedures. Within
 * each method the order matters: a table or column has to exist before a procedure that names it
 * is altered or created.
 */
namespace DORSANEX.CRM.Win
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs six batches in a fixed order: new columns, renumbering, unique index, two altered
        /// select procedures plus an altered insert procedure, and a new status procedure.
        /// </summary>
        private void CRMReception()
        {
            // EstimatedPrice is NOT NULL, so it carries a named default of 0; SQL Server fills
            // that default into every existing row when the column is added. EstimatedDate is a
            // nullable 10-character string, the same shape as the other date columns here.
            string sql = @"ALTER TABLE dbo.CRMReceptionDetail ADD
	EstimatedDate nvarchar(10) NULL,
	EstimatedPrice decimal(18, 0) NOT NULL CONSTRAINT DF_CRMReceptionDetail_EstimatedPrice DEFAULT 0";
            ExecuteCommand(sql);

            // Renumbers reception numbers only when some (FinancialYear, CRMReceptionNo) pair
            // occurs more than once. When that happens, every row in every year gets a new number,
            // not just the duplicates. ROW_NUMBER restarts at 1 for each FinancialYear and follows
            // CRMReceptionDate, then the old number, then CRMReceptionID. The result is
            // left-padded to six digits: NID 7 gives '000000'+'7' = '0000007', and RIGHT(…, 6)
            // turns that into '000007'. Above 999999, the leading digits are cut off.
            sql = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[CRMReception] GROUP BY FinancialYear, CRMReceptionNo HAVING COUNT(*) > 1)
BEGIN
	UPDATE CRMReception SET [CRMReceptionNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM CRMReception INNER JOIN (
		SELECT GCRMReceptionID, ROW_NUMBER() OVER (PARTITION BY FinancialYear ORDER BY CRMReceptionDate, CRMReceptionNo, CRMReceptionID) AS NID
		FROM CRMReception) AS PPT ON CRMReception.GCRMReceptionID = PPT.GCRMReceptionID
END";
            ExecuteCommand(sql);

            // This unique index on (CRMReceptionNo, FinancialYear) can only be built once no
            // duplicate pairs remain, so it has to run after the renumbering batch. With
            // IGNORE_DUP_KEY = OFF, any later insert or update that repeats a pair fails instead
            // of being skipped.
            sql = @"CREATE UNIQUE NONCLUSTERED INDEX IX_CRMReceptionNo ON dbo.CRMReception
	(
	CRMReceptionNo,
	FinancialYear
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sql);

            // Adds @EstimatedDate and @EstimatedPrice to the insert procedure, so every caller
            // must now supply both. The row's GUID is generated here with NEWID rather than passed
            // in. It is returned as a one-row result under the column name CRMReceptionDetailID,
            // even though it holds the GUID, not the identity value.
            sql = @"ALTER PROCEDURE [dbo].[usp_CRMReceptionDetailInsert] 
(
    @GCRMReceptionID uniqueidentifier,
    @GDefectID uniqueidentifier,
    @DefectDesc nvarchar(500),
    @GSerialID uniqueidentifier,
    @SerialNo nvarchar(50),
    @GKalaID uniqueidentifier,
    @HasWarranty bit,
    @WarrantyCardNo nvarchar(50),
    @WarrantyExpireDate nvarchar(10),
    @GSaleFactorID uniqueidentifier,
    @SaleFactorNo nvarchar(10),
    @SaleFactorDate nvarchar(10),
    @EstimatedDate nvarchar(10),
    @EstimatedPrice decimal(18, 0)
)
AS
        
SET NOCOUNT ON
        
DECLARE @GCRMReceptionDetailID uniqueidentifier
SET @GCRMReceptionDetailID = NEWID()
        
INSERT INTO [CRMReceptionDetail] (
    [GCRMReceptionDetailID],
    [GCRMReceptionID],
    [GDefectID],
    [DefectDesc],
    [GSerialID],
    [SerialNo],
    [GKalaID],
    [HasWarranty],
    [WarrantyCardNo],
    [WarrantyExpireDate],
    [GSaleFactorID],
    [SaleFactorNo],
    [SaleFactorDate],
    [EstimatedDate],
    [EstimatedPrice]
) VALUES (
    @GCRMReceptionDetailID,
    @GCRMReceptionID,
    @GDefectID,
    @DefectDesc,
    @GSerialID,
    @SerialNo,
    @GKalaID,
    @HasWarranty,
    @WarrantyCardNo,
    @WarrantyExpireDate,
    @GSaleFactorID,
    @SaleFactorNo,
    @SaleFactorDate,
    @EstimatedDate,
    @EstimatedPrice
)
        
SELECT @GCRMReceptionDetailID AS CRMReceptionDetailID";
            ExecuteCommand(sql);

            // Returns one detail row by its GUID, now including the two estimate columns. The LEFT
            // OUTER JOINs keep the row when its GKalaID or GDefectID has no match, and the item
            // and defect columns then come back NULL.
            sql = @"ALTER PROCEDURE [dbo].[usp_CRMReceptionDetailSelect] (
    @GCRMReceptionDetailID uniqueidentifier
)
AS
        
SET NOCOUNT ON
        
SELECT  CrmRd.CRMReceptionDetailID, CrmRd.GCRMReceptionDetailID, CrmRd.GCRMReceptionID, CrmRd.GDefectID, CrmRd.DefectDesc, CrmRd.GSerialID, CrmRd.SerialNo, 
        CrmRd.GKalaID, CrmRd.HasWarranty, CrmRd.WarrantyCardNo, CrmRd.WarrantyExpireDate, CrmRd.GSaleFactorID, CrmRd.SaleFactorNo, CrmRd.SaleFactorDate, 
        dbo.CRMDefect.DefectCode, dbo.CRMDefect.DefectTitle, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, CrmRd.EstimatedDate, CrmRd.EstimatedPrice
FROM  dbo.CRMReceptionDetail AS CrmRd LEFT OUTER JOIN
        dbo.tblKala ON CrmRd.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
        dbo.CRMDefect ON CrmRd.GDefectID = dbo.CRMDefect.GDefectID
WHERE [GCRMReceptionDetailID] = @GCRMReceptionDetailID";
            ExecuteCommand(sql);

            // Has the same column list and joins as the single-row select, but filters on the
            // parent reception GUID, so it returns all detail rows of one reception, or none.
            sql = @"ALTER PROCEDURE [dbo].[usp_CRMReceptionDetailSelectByGCRMReceptionID] 
(
    @GCRMReceptionID uniqueidentifier
)
AS
        
SET NOCOUNT ON
        
SELECT  CrmRd.CRMReceptionDetailID, CrmRd.GCRMReceptionDetailID, CrmRd.GCRMReceptionID, CrmRd.GDefectID, CrmRd.DefectDesc, CrmRd.GSerialID, CrmRd.SerialNo, 
    CrmRd.GKalaID, CrmRd.HasWarranty, CrmRd.WarrantyCardNo, CrmRd.WarrantyExpireDate, CrmRd.GSaleFactorID, CrmRd.SaleFactorNo, CrmRd.SaleFactorDate, 
    dbo.CRMDefect.DefectCode, dbo.CRMDefect.DefectTitle, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, CrmRd.EstimatedDate, CrmRd.EstimatedPrice
FROM  dbo.CRMReceptionDetail AS CrmRd LEFT OUTER JOIN
    dbo.tblKala ON CrmRd.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.CRMDefect ON CrmRd.GDefectID = dbo.CRMDefect.GDefectID
WHERE [GCRMReceptionID] = @GCRMReceptionID";
            ExecuteCommand(sql);

            // New procedure that sets the status GUID and ExitDate together in a single UPDATE. A
            // GUID that matches no reception changes nothing and raises no error. Because this is
            // CREATE rather than ALTER, SQL Server rejects the batch if the procedure already
            // exists.
            sql = @"CREATE PROCEDURE [dbo].[usp_CRMReceptionUpdateStatus] 
(
    @GCRMReceptionID uniqueidentifier,
    @GCRMReceptionStatusID uniqueidentifier,
    @ExitDate nvarchar(10)
)
AS
            
SET NOCOUNT ON
            
UPDATE
    [CRMReception]
SET
    [GCRMReceptionStatusID] = @GCRMReceptionStatusID,
    [ExitDate] = @ExitDate
WHERE
    [GCRMReceptionID] = @GCRMReceptionID";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Adds warranty data to service invoice detail rows, then alters the two procedures that
        /// read and write those rows.
        /// </summary>
        private void CRMFactorServiceDetail()
        {
            // HasWarranty is NOT NULL with a named default of 0, so existing rows read as having
            // no warranty. The card number and expiry date columns stay NULL.
            string sql = @"ALTER TABLE dbo.CRMFactorServiceDetail ADD
	WarrantyCardNo nvarchar(50) NULL,
	WarrantyExpireDate nvarchar(10) NULL,
	HasWarranty bit NOT NULL CONSTRAINT DF_CRMFactorServiceDetail_HasWarranty DEFAULT 0";
            ExecuteCommand(sql);

            // The three warranty columns are added at the end of the select list. The INNER JOINs
            // to View_KalaService and View_Operators drop any detail row whose service or operator
            // has no match in those views. The other joins are LEFT, so a missing warehouse,
            // customer item or secondary unit only yields NULLs. tblKala is joined under the alias
            // Kl for the customer's own item (Cfsd.GKalaID), and its columns are renamed
            // CustomerKalaNo, CustomerKalaName and CustomerKalaVahed1 so they don't clash with the
            // service item columns from Srv.
            sql = @"ALTER PROCEDURE [dbo].[usp_CRMFactorServiceDetailSelectByGCRMFactorServiceID] (
	@GCRMFactorServiceID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT Cfsd.CRMFactorServiceDetailID, Cfsd.GCRMFactorServiceDetailID, Cfsd.GCRMFactorServiceID, Cfsd.GOperatorID, Cfsd.GInvID, Cfsd.GServiceID, Cfsd.Quantity, 
    Cfsd.UnitPrice, Cfsd.GKalaSecUnitID, Cfsd.SecUnitQuantity, Cfsd.SecUnitPrice, Cfsd.OtherCost, Cfsd.Discount, Cfsd.OtherCost_Koli, Cfsd.Discount_Koli, 
    Cfsd.GCompanyID, Cfsd.SefareshNo, Cfsd.RadyabiNo, Cfsd.Descript, dbo.tblInv.InvCode, dbo.tblInv.InvName, Srv.GroupID, Srv.GroupCode, Srv.GroupName, 
    Srv.KalaNo, Srv.KalaName, Srv.vahed1, Srv.FaniNo, Srv.KalaDesc, Srv.KalaDesc2, Srv.KalaDesc3, Srv.KalaDesc4, Srv.MojodiCtrl, Opr.OperatorTypeName, Opr.OperatorCode, 
    Opr.OperatorName, SecU.SecUnitName, Cfsd.SerialNo, Cfsd.GKalaID, Kl.KalaNo AS CustomerKalaNo, Kl.KalaName AS CustomerKalaName, Kl.vahed1 AS CustomerKalaVahed1,
    Cfsd.WarrantyCardNo, Cfsd.WarrantyExpireDate, Cfsd.HasWarranty
FROM dbo.CRMFactorServiceDetail AS Cfsd LEFT OUTER JOIN
    dbo.tblInv ON Cfsd.GInvID = dbo.tblInv.GInvID INNER JOIN
    dbo.View_KalaService AS Srv ON Cfsd.GServiceID = Srv.GKalaID INNER JOIN
    dbo.View_Operators AS Opr ON Cfsd.GOperatorID = Opr.GOperatorID LEFT OUTER JOIN
    dbo.tblKala AS Kl ON Cfsd.GKalaID = Kl.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS SecU ON Cfsd.GKalaSecUnitID = SecU.GSecUnitID
WHERE [GCRMFactorServiceID] = @GCRMFactorServiceID";
            ExecuteCommand(sql);

            // Adds the three warranty parameters after @Descript, so callers must pass them in
            // that position. As with the reception insert, the GUID is made here with NEWID and
            // returned as a one-row result, this time named GCRMFactorServiceDetailID.
            sql = @"ALTER PROCEDURE [dbo].[usp_CRMFactorServiceDetailInsert] (
    @GCRMFactorServiceID uniqueidentifier,
    @SerialNo NVarchar(50),
    @GKalaID uniqueidentifier,
    @GOperatorID uniqueidentifier,
    @GInvID uniqueidentifier,
    @GServiceID uniqueidentifier,
    @Quantity decimal(18, 4),
    @UnitPrice decimal(18, 0),
    @GKalaSecUnitID uniqueidentifier,
    @SecUnitQuantity decimal(18, 4),
    @SecUnitPrice decimal(18, 0),
    @OtherCost decimal(18, 0),
    @Discount decimal(18, 0),
    @OtherCost_Koli decimal(18, 0),
    @Discount_Koli decimal(18, 0),
    @GCompanyID uniqueidentifier,
    @SefareshNo nvarchar(50),
    @RadyabiNo nvarchar(50),
    @Descript nvarchar(500),
    @WarrantyCardNo nvarchar(50),
	@WarrantyExpireDate nvarchar(10),
	@HasWarranty bit
)
AS
            
SET NOCOUNT ON
            
DECLARE @GCRMFactorServiceDetailID uniqueidentifier
SET @GCRMFactorServiceDetailID = NEWID()
            
INSERT INTO [CRMFactorServiceDetail] (
    [GCRMFactorServiceDetailID],
    [GCRMFactorServiceID],
    [SerialNo],
    [GKalaID],
    [GOperatorID],
    [GInvID],
    [GServiceID],
    [Quantity],
    [UnitPrice],
    [GKalaSecUnitID],
    [SecUnitQuantity],
    [SecUnitPrice],
    [OtherCost],
    [Discount],
    [OtherCost_Koli],
    [Discount_Koli],
    [GCompanyID],
    [SefareshNo],
    [RadyabiNo],
    [Descript],
    [WarrantyCardNo],
	[WarrantyExpireDate],
	[HasWarranty]
) VALUES (
    @GCRMFactorServiceDetailID,
    @GCRMFactorServiceID,
    @SerialNo,
    @GKalaID,
    @GOperatorID,
    @GInvID,
    @GServiceID,
    @Quantity,
    @UnitPrice,
    @GKalaSecUnitID,
    @SecUnitQuantity,
    @SecUnitPrice,
    @OtherCost,
    @Discount,
    @OtherCost_Koli,
    @Discount_Koli,
    @GCompanyID,
    @SefareshNo,
    @RadyabiNo,
    @Descript,
    @WarrantyCardNo,
	@WarrantyExpireDate,
	@HasWarranty
)
            
SELECT @GCRMFactorServiceDetailID AS GCRMFactorServiceDetailID";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates the CustomerPhone table, then its defaults, then four procedures in order. The
        /// defaults must exist before the insert procedure can rely on them for RegisterDate.
        /// </summary>
        private void CustomerPhone()
        {
            // CustomerPhoneID is an IDENTITY(1,1) column and the clustered primary key.
            // GCustomerPhoneID is marked ROWGUIDCOL, but none of the procedures below filter on
            // CustomerPhoneID; they all locate rows by this GUID. CustomerPhoneNo, CustomerName,
            // Status, Credit, RegisterDate and VisitPriod are NOT NULL.
            string sql = @"CREATE TABLE [dbo].[CustomerPhone](
	[CustomerPhoneID] [int] IDENTITY(1,1) NOT NULL,
	[GCustomerPhoneID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[CustomerPhoneNo] [nvarchar](20) NOT NULL,
	[PreName] [nvarchar](50) NULL,
	[CustomerName] [nvarchar](100) NOT NULL,
	[Address] [nvarchar](250) NULL,
	[CityTelCode] [nvarchar](10) NULL,
	[MainPhone] [nvarchar](100) NULL,
	[Mobile] [nvarchar](100) NULL,
	[FaxNo] [varchar](50) NULL,
	[Status] [bit] NOT NULL,
	[EshterakNo] [nvarchar](50) NULL,
	[PersonName] [nvarchar](50) NULL,
	[EconomNo] [nvarchar](50) NULL,
	[RegistNo] [nvarchar](50) NULL,
	[PostCode] [nvarchar](50) NULL,
	[Email] [nvarchar](50) NULL,
	[WebSite] [nvarchar](50) NULL,
	[CustDesc] [nvarchar](500) NULL,
	[Credit] [decimal](18, 0) NOT NULL,
	[CreditChkd] [decimal](18, 0) NULL,
	[Semat] [nvarchar](50) NULL,
	[CustTypeCode] [tinyint] NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[GProvinceID] [uniqueidentifier] NULL,
	[GCityID] [uniqueidentifier] NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[NationalID] [nvarchar](50) NULL,
	[GEshterakTypeID] [uniqueidentifier] NULL,
	[GRouteID] [uniqueidentifier] NULL,
	[GAreaGeoghrafiID] [uniqueidentifier] NULL,
	[BirthDate] [nvarchar](10) NULL,
	[RegisterDate] [datetime] NOT NULL,
	[VisitPriod] [int] NOT NULL,
 CONSTRAINT [PK_CustomerPhone] PRIMARY KEY CLUSTERED 
(
	[CustomerPhoneID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            // Three defaults in one batch. A new GUID fills GCustomerPhoneID, the current server
            // time fills RegisterDate, and 0 fills VisitPriod. Any insert that leaves these
            // columns out still satisfies their NOT NULL rules.
            sql = @"ALTER TABLE [dbo].[CustomerPhone] ADD  CONSTRAINT [DF_CustomerPhone_GCustomerPhoneID]  DEFAULT (newid()) FOR [GCustomerPhoneID]
ALTER TABLE [dbo].[CustomerPhone] ADD  CONSTRAINT [DF_CustomerPhone_RegisterDate]  DEFAULT (getdate()) FOR [RegisterDate]
ALTER TABLE [dbo].[CustomerPhone] ADD  CONSTRAINT [DF_CustomerPhone_VisitPriod]  DEFAULT ((0)) FOR [VisitPriod]";
            ExecuteCommand(sql);

            // The insert procedure does not take @RegisterDate, so the getdate() default always
            // fills it. It sets the GUID itself with NEWID, so the column default is not used on
            // this path. The new GUID is returned as a one-row result named GCustomerPhoneID.
            sql = @"CREATE PROCEDURE [dbo].[usp_CustomerPhoneInsert] (
	@CustomerPhoneNo nvarchar(20),
	@PreName nvarchar(50),
	@CustomerName nvarchar(100),
	@Address nvarchar(250),
	@CityTelCode nvarchar(10),
	@MainPhone nvarchar(100),
	@Mobile nvarchar(100),
	@FaxNo varchar(50),
	@Status bit,
	@EshterakNo nvarchar(50),
	@PersonName nvarchar(50),
	@EconomNo nvarchar(50),
	@RegistNo nvarchar(50),
	@PostCode nvarchar(50),
	@Email nvarchar(50),
	@WebSite nvarchar(50),
	@CustDesc nvarchar(500),
	@Credit decimal(18, 0),
	@CreditChkd decimal(18, 0),
	@Semat nvarchar(50),
	@CustTypeCode tinyint,
	@CreatedDate nvarchar(10),
	@LastUpdatedDate nvarchar(10),
	@GProvinceID uniqueidentifier,
	@GCityID uniqueidentifier,
	@GCompanyID uniqueidentifier,
	@NationalID nvarchar(50),
	@GEshterakTypeID uniqueidentifier,
	@GRouteID uniqueidentifier,
	@GAreaGeoghrafiID uniqueidentifier,
	@BirthDate nvarchar(10),
	@VisitPriod int
)
AS

SET NOCOUNT ON

DECLARE @GCustomerPhoneID uniqueidentifier
SET @GCustomerPhoneID = NEWID()

INSERT INTO [CustomerPhone] (
	[GCustomerPhoneID],
	[CustomerPhoneNo],
	[PreName],
	[CustomerName],
	[Address],
	[CityTelCode],
	[MainPhone],
	[Mobile],
	[FaxNo],
	[Status],
	[EshterakNo],
	[PersonName],
	[EconomNo],
	[RegistNo],
	[PostCode],
	[Email],
	[WebSite],
	[CustDesc],
	[Credit],
	[CreditChkd],
	[Semat],
	[CustTypeCode],
	[CreatedDate],
	[LastUpdatedDate],
	[GProvinceID],
	[GCityID],
	[GCompanyID],
	[NationalID],
	[GEshterakTypeID],
	[GRouteID],
	[GAreaGeoghrafiID],
	[BirthDate],
	[VisitPriod]
) VALUES (
	@GCustomerPhoneID,
	@CustomerPhoneNo,
	@PreName,
	@CustomerName,
	@Address,
	@CityTelCode,
	@MainPhone,
	@Mobile,
	@FaxNo,
	@Status,
	@EshterakNo,
	@PersonName,
	@EconomNo,
	@RegistNo,
	@PostCode,
	@Email,
	@WebSite,
	@CustDesc,
	@Credit,
	@CreditChkd,
	@Semat,
	@CustTypeCode,
	@CreatedDate,
	@LastUpdatedDate,
	@GProvinceID,
	@GCityID,
	@GCompanyID,
	@NationalID,
	@GEshterakTypeID,
	@GRouteID,
	@GAreaGeoghrafiID,
	@BirthDate,
	@VisitPriod
)

SELECT @GCustomerPhoneID AS GCustomerPhoneID";
            ExecuteCommand(sql);

            // Overwrites every column except the GUID, the identity and RegisterDate, so callers
            // must pass the current value of each field. A NULL parameter clears a nullable
            // column, and NULL for a NOT NULL column makes the update fail. A GUID with no
            // matching row changes nothing.
            sql = @"CREATE PROCEDURE [dbo].[usp_CustomerPhoneUpdate] (
	@GCustomerPhoneID uniqueidentifier,
	@CustomerPhoneNo nvarchar(20),
	@PreName nvarchar(50),
	@CustomerName nvarchar(100),
	@Address nvarchar(250),
	@CityTelCode nvarchar(10),
	@MainPhone nvarchar(100),
	@Mobile nvarchar(100),
	@FaxNo varchar(50),
	@Status bit,
	@EshterakNo nvarchar(50),
	@PersonName nvarchar(50),
	@EconomNo nvarchar(50),
	@RegistNo nvarchar(50),
	@PostCode nvarchar(50),
	@Email nvarchar(50),
	@WebSite nvarchar(50),
	@CustDesc nvarchar(500),
	@Credit decimal(18, 0),
	@CreditChkd decimal(18, 0),
	@Semat nvarchar(50),
	@CustTypeCode tinyint,
	@CreatedDate nvarchar(10),
	@LastUpdatedDate nvarchar(10),
	@GProvinceID uniqueidentifier,
	@GCityID uniqueidentifier,
	@GCompanyID uniqueidentifier,
	@NationalID nvarchar(50),
	@GEshterakTypeID uniqueidentifier,
	@GRouteID uniqueidentifier,
	@GAreaGeoghrafiID uniqueidentifier,
	@BirthDate nvarchar(10),
	@VisitPriod int
)
AS

SET NOCOUNT ON

UPDATE
	[CustomerPhone]
SET
	[CustomerPhoneNo] = @CustomerPhoneNo,
	[PreName] = @PreName,
	[CustomerName] = @CustomerName,
	[Address] = @Address,
	[CityTelCode] = @CityTelCode,
	[MainPhone] = @MainPhone,
	[Mobile] = @Mobile,
	[FaxNo] = @FaxNo,
	[Status] = @Status,
	[EshterakNo] = @EshterakNo,
	[PersonName] = @PersonName,
	[EconomNo] = @EconomNo,
	[RegistNo] = @RegistNo,
	[PostCode] = @PostCode,
	[Email] = @Email,
	[WebSite] = @WebSite,
	[CustDesc] = @CustDesc,
	[Credit] = @Credit,
	[CreditChkd] = @CreditChkd,
	[Semat] = @Semat,
	[CustTypeCode] = @CustTypeCode,
	[CreatedDate] = @CreatedDate,
	[LastUpdatedDate] = @LastUpdatedDate,
	[GProvinceID] = @GProvinceID,
	[GCityID] = @GCityID,
	[GCompanyID] = @GCompanyID,
	[NationalID] = @NationalID,
	[GEshterakTypeID] = @GEshterakTypeID,
	[GRouteID] = @GRouteID,
	[GAreaGeoghrafiID] = @GAreaGeoghrafiID,
	[BirthDate] = @BirthDate,
	[VisitPriod] = @VisitPriod
WHERE
	[GCustomerPhoneID] = @GCustomerPhoneID";
            ExecuteCommand(sql);

            // Deletes the row with the given GUID. A GUID with no match deletes nothing.
            sql = @"CREATE PROCEDURE [dbo].[usp_CustomerPhoneDelete] (
	@GCustomerPhoneID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[CustomerPhone]
WHERE
	[GCustomerPhoneID] = @GCustomerPhoneID";
            ExecuteCommand(sql);

            // The nested join syntax keeps CustomerPhone as the preserved side. Each RIGHT OUTER
            // JOIN from Province, EshterakType and AreaGeography, and each LEFT OUTER JOIN to
            // Route and Cities, returns the customer row even when that lookup is missing, with
            // NULL for the lookup's columns. Cities.CityNameFarsi, AreaGeography.Name and
            // Route.Title are renamed CityName, AreaGeographyName and RouteName. The stored column
            // GAreaGeoghrafiID is matched to AreaGeography.GAreaGeographyID.
            sql = @"CREATE PROCEDURE [dbo].[usp_CustomerPhoneSelect] (
	@GCustomerPhoneID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT dbo.CustomerPhone.GCustomerPhoneID, dbo.CustomerPhone.CustomerPhoneNo, dbo.CustomerPhone.PreName, dbo.CustomerPhone.CustomerName, 
    dbo.CustomerPhone.Address, dbo.CustomerPhone.CityTelCode, dbo.CustomerPhone.MainPhone, dbo.CustomerPhone.Mobile, dbo.CustomerPhone.FaxNo, 
    dbo.CustomerPhone.Status, dbo.CustomerPhone.EshterakNo, dbo.CustomerPhone.PersonName, dbo.CustomerPhone.EconomNo, dbo.CustomerPhone.RegistNo, 
    dbo.CustomerPhone.PostCode, dbo.CustomerPhone.Email, dbo.CustomerPhone.WebSite, dbo.CustomerPhone.CustDesc, dbo.CustomerPhone.Credit, 
    dbo.CustomerPhone.CreditChkd, dbo.CustomerPhone.Semat, dbo.CustomerPhone.CustTypeCode, dbo.CustomerPhone.CreatedDate, 
    dbo.CustomerPhone.LastUpdatedDate, dbo.CustomerPhone.GProvinceID, dbo.CustomerPhone.GCityID, dbo.CustomerPhone.GCompanyID, 
    dbo.CustomerPhone.NationalID, dbo.CustomerPhone.GEshterakTypeID, dbo.CustomerPhone.GRouteID, dbo.CustomerPhone.GAreaGeoghrafiID, 
    dbo.CustomerPhone.BirthDate, dbo.CustomerPhone.VisitPriod, dbo.CustomerPhone.CustomerPhoneID, dbo.CustomerPhone.RegisterDate, 
    dbo.Province.ProvinceName, dbo.Cities.CityNameFarsi AS CityName, dbo.EshterakType.EshterakTypeCode, dbo.EshterakType.EshterakTypeName, 
    dbo.AreaGeography.Name AS AreaGeographyName, dbo.Route.Title AS RouteName
FROM  dbo.Province RIGHT OUTER JOIN
    dbo.EshterakType RIGHT OUTER JOIN
    dbo.AreaGeography RIGHT OUTER JOIN
    dbo.CustomerPhone LEFT OUTER JOIN
    dbo.Route ON dbo.CustomerPhone.GRouteID = dbo.Route.GRouteID ON dbo.AreaGeography.GAreaGeographyID = dbo.CustomerPhone.GAreaGeoghrafiID ON 
    dbo.EshterakType.GEshterakTypeId = dbo.CustomerPhone.GEshterakTypeID LEFT OUTER JOIN
    dbo.Cities ON dbo.CustomerPhone.GCityID = dbo.Cities.GCitiesID ON dbo.Province.GProvinceID = dbo.CustomerPhone.GProvinceID
WHERE
	[GCustomerPhoneID] = @GCustomerPhoneID";
            ExecuteCommand(sql);

            // Uses the same columns and joins as usp_CustomerPhoneSelect but has no WHERE clause,
            // so it returns every CustomerPhone row with its lookups, in no guaranteed order.
            sql = @"CREATE PROCEDURE [dbo].[usp_CustomerPhoneSelectAll] AS

SET NOCOUNT ON

SELECT dbo.CustomerPhone.GCustomerPhoneID, dbo.CustomerPhone.CustomerPhoneNo, dbo.CustomerPhone.PreName, dbo.CustomerPhone.CustomerName, 
    dbo.CustomerPhone.Address, dbo.CustomerPhone.CityTelCode, dbo.CustomerPhone.MainPhone, dbo.CustomerPhone.Mobile, dbo.CustomerPhone.FaxNo, 
    dbo.CustomerPhone.Status, dbo.CustomerPhone.EshterakNo, dbo.CustomerPhone.PersonName, dbo.CustomerPhone.EconomNo, dbo.CustomerPhone.RegistNo, 
    dbo.CustomerPhone.PostCode, dbo.CustomerPhone.Email, dbo.CustomerPhone.WebSite, dbo.CustomerPhone.CustDesc, dbo.CustomerPhone.Credit, 
    dbo.CustomerPhone.CreditChkd, dbo.CustomerPhone.Semat, dbo.CustomerPhone.CustTypeCode, dbo.CustomerPhone.CreatedDate, 
    dbo.CustomerPhone.LastUpdatedDate, dbo.CustomerPhone.GProvinceID, dbo.CustomerPhone.GCityID, dbo.CustomerPhone.GCompanyID, 
    dbo.CustomerPhone.NationalID, dbo.CustomerPhone.GEshterakTypeID, dbo.CustomerPhone.GRouteID, dbo.CustomerPhone.GAreaGeoghrafiID, 
    dbo.CustomerPhone.BirthDate, dbo.CustomerPhone.VisitPriod, dbo.CustomerPhone.CustomerPhoneID, dbo.CustomerPhone.RegisterDate, 
    dbo.Province.ProvinceName, dbo.Cities.CityNameFarsi AS CityName, dbo.EshterakType.EshterakTypeCode, dbo.EshterakType.EshterakTypeName, 
    dbo.AreaGeography.Name AS AreaGeographyName, dbo.Route.Title AS RouteName
FROM  dbo.Province RIGHT OUTER JOIN
    dbo.EshterakType RIGHT OUTER JOIN
    dbo.AreaGeography RIGHT OUTER JOIN
    dbo.CustomerPhone LEFT OUTER JOIN
    dbo.Route ON dbo.CustomerPhone.GRouteID = dbo.Route.GRouteID ON dbo.AreaGeography.GAreaGeographyID = dbo.CustomerPhone.GAreaGeoghrafiID ON 
    dbo.EshterakType.GEshterakTypeId = dbo.CustomerPhone.GEshterakTypeID LEFT OUTER JOIN
    dbo.Cities ON dbo.CustomerPhone.GCityID = dbo.Cities.GCitiesID ON dbo.Province.GProvinceID = dbo.CustomerPhone.GProvinceID";
            ExecuteCommand(sql);
        }
    }
}
