/*
 * Builds three tables of the database by sending fixed T-SQL strings, one at a time, to
 * ExecuteCommand, and also creates the stored procedures for the customer table. Each private
 * method handles one table and runs its steps in a set order: it creates the table, then adds its
 * column defaults, then creates procedures or seeds rows that need the table to exist. The methods
 * share no state beyond the ExecuteCommand call and a local string that each reuses for its next
 * statement. The activity result seed is written as insert-or-update, so it leaves the same two
 * rows however many times it runs.
 */
namespace Dorsanex.Data
{
    /// <summary>
    /// شناسنامه کردن فیلدها و جدول‌های موجود و همسان سازی با دیتابیس دمو 
    /// برای زمان تست
    /// </summary>
    public partial class FixTables
    {
        /// <summary>
        /// Creates the customer table, its defaults and five procedures. Each procedure gets its
        /// own ExecuteCommand call, because SQL Server accepts CREATE PROCEDURE only as the first
        /// statement of a batch.
        /// </summary>
        private void CustomerPhone()
        {
            // CustomerPhoneID is the clustered key filled by IDENTITY, while GCustomerPhoneID is
            // the GUID that every procedure below uses to find a row. CreatedDate, LastUpdatedDate
            // and BirthDate are plain strings of at most 10 characters with no date check, unlike
            // RegisterDate, which is a real datetime. Credit and CreditChkd have no fractional
            // digits, so 12.6 is stored as 13.
            string oldQuery = @"CREATE TABLE [dbo].[CustomerPhone](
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
            ExecuteCommand(oldQuery);

            // Runs after the CREATE TABLE because ALTER TABLE needs the table to exist.
            // RegisterDate and VisitPriod are NOT NULL, so these defaults let an insert that
            // leaves them out succeed, with RegisterDate set to the server's current time and
            // VisitPriod set to 0.
            oldQuery = @"ALTER TABLE [dbo].[CustomerPhone] ADD  CONSTRAINT [DF_CustomerPhone_GCustomerPhoneID]  DEFAULT (newid()) FOR [GCustomerPhoneID]
ALTER TABLE [dbo].[CustomerPhone] ADD  CONSTRAINT [DF_CustomerPhone_RegisterDate]  DEFAULT (getdate()) FOR [RegisterDate]
ALTER TABLE [dbo].[CustomerPhone] ADD  CONSTRAINT [DF_CustomerPhone_VisitPriod]  DEFAULT ((0)) FOR [VisitPriod]";
            ExecuteCommand(oldQuery);

            // The procedure makes the new GUID itself with NEWID instead of relying on the column
            // default, so it can return it in the final SELECT. SET NOCOUNT ON stops row-count
            // messages, so that one-column row is the caller's result. RegisterDate is left out
            // and takes its default. @VisitPriod, @Status and @Credit are written as given, so
            // passing NULL for any of them fails on the NOT NULL column instead of falling back to
            // a default.
            oldQuery = @"CREATE PROCEDURE [dbo].[usp_CustomerPhoneInsert] (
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
            ExecuteCommand(oldQuery);

            // Overwrites every column except CustomerPhoneID and RegisterDate for the rows whose
            // GCustomerPhoneID matches. A caller must therefore send the current value of each
            // field it does not mean to change, and a NULL for a nullable column clears it. An
            // unknown GUID updates no row and raises no error.
            oldQuery = @"CREATE PROCEDURE [dbo].[usp_CustomerPhoneUpdate] (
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
            ExecuteCommand(oldQuery);

            // Removes every row with the given GUID. A GUID that matches nothing deletes nothing
            // and raises no error.
            oldQuery = @"CREATE PROCEDURE [dbo].[usp_CustomerPhoneDelete] (
	@GCustomerPhoneID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[CustomerPhone]
WHERE
	[GCustomerPhoneID] = @GCustomerPhoneID";
            ExecuteCommand(oldQuery);

            // Read the nested joins from the innermost ON outward. Route, AreaGeography,
            // EshterakType, Cities and Province are each joined on the optional side, so every
            // customer row is kept. A missing or NULL lookup key yields NULL name columns instead
            // of dropping the customer. The lookup names come back under the aliases CityName,
            // AreaGeographyName and RouteName. A lookup key that matches two rows would return the
            // customer twice.
            oldQuery = @"CREATE PROCEDURE [dbo].[usp_CustomerPhoneSelect] (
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
            ExecuteCommand(oldQuery);

            // Uses the same column list and joins as usp_CustomerPhoneSelect but has no WHERE, so
            // it returns all customers in no guaranteed order. A change to one column list must be
            // made in both procedures to keep their result shapes alike.
            oldQuery = @"CREATE PROCEDURE [dbo].[usp_CustomerPhoneSelectAll] AS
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
            ExecuteCommand(oldQuery);
        }

        /// <summary>
        /// Creates the instalment table and then its defaults, in that order because ALTER TABLE
        /// needs the table to exist.
        /// </summary>
        private void CRMFactorGhest()
        {
            // GhestNo, GhestDate and GhestPrice are NOT NULL and have no defaults, so every insert
            // must supply them. PayDate may stay NULL. PayPrice, UserCreate and DaryaftTypeCode
            // are also NOT NULL and rely on the defaults added next.
            string oldQuery = @"CREATE TABLE [dbo].[CRMFactorGhest](
	[CRMFactorGhestID] [int] IDENTITY(1,1) NOT NULL,
	[GCRMFactorGhestID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GhestNo] [int] NOT NULL,
	[GhestDate] [datetime] NOT NULL,
	[GhestPrice] [decimal](18, 0) NOT NULL,
	[PayDate] [datetime] NULL,
	[PayPrice] [decimal](18, 0) NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GCRMFactorServiceID] [uniqueidentifier] NULL,
	[GDaryaftID] [uniqueidentifier] NULL,
	[UserCreate] [bit] NOT NULL,
	[DaryaftTypeCode] [tinyint] NOT NULL,
 CONSTRAINT [PK_CRMFactorGhest] PRIMARY KEY CLUSTERED
(
	[CRMFactorGhestID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(oldQuery);

            // With these defaults, an insert that names only GhestNo, GhestDate and GhestPrice
            // gets PayPrice 0, UserCreate 0 (false), DaryaftTypeCode 1 and a fresh GUID in
            // GCRMFactorGhestID.
            oldQuery = @"ALTER TABLE [dbo].[CRMFactorGhest] ADD  CONSTRAINT [DF_CRMFactorGhest_PayPrice]  DEFAULT ((0)) FOR [PayPrice]
ALTER TABLE [dbo].[CRMFactorGhest] ADD  CONSTRAINT [DF_CRMFactorGhest_GCRMFactorGhestID]  DEFAULT (newid()) FOR [GCRMFactorGhestID]
ALTER TABLE [dbo].[CRMFactorGhest] ADD  CONSTRAINT [DF_CRMFactorGhest_UserCreate]  DEFAULT ((0)) FOR [UserCreate]
ALTER TABLE [dbo].[CRMFactorGhest] ADD  CONSTRAINT [DF_CRMFactorGhest_DaryaftTypeCode]  DEFAULT ((1)) FOR [DaryaftTypeCode]";
            ExecuteCommand(oldQuery);

            oldQuery = @"";
            ExecuteCommand(oldQuery);
        }

        /// <summary>
        /// Creates the activity result table and seeds two rows with fixed GUIDs, so the same rows
        /// have the same keys on every database this runs against.
        /// </summary>
        private void CRMActivityResult()
        {
            // The GUID column is itself the clustered primary key, and the table has no IDENTITY
            // column. Each row's key must be unique and comes either from the insert or from the
            // default added below.
            string oldQuery = @"CREATE TABLE [dbo].[CRMActivityResult](
	[GCRMActivityResultID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[CRMActivityResultTitle] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_CRMActivityResult] PRIMARY KEY CLUSTERED
(
	[GCRMActivityResultID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(oldQuery);


            // Rows inserted without a key get a NEWID value. The seed statements that follow give
            // their keys explicitly, so this default does not apply to them.
            oldQuery = @"ALTER TABLE [dbo].[CRMActivityResult] ADD  CONSTRAINT [DF_CRMActivityResult_GCRMActivityResultID]  DEFAULT (newid()) FOR [GCRMActivityResultID]";
            ExecuteCommand(oldQuery);


            // Inserts or updates on a fixed key. The first run inserts the row; a later run finds
            // it and resets only its title, so an edited title is put back while the key stays the
            // same. Running this twice still leaves exactly one row with this key.
            oldQuery = @"IF NOT EXISTS (SELECT 1 FROM [CRMActivityResult] WHERE [GCRMActivityResultID] = '093b25c6-b8db-46da-88db-b57af1787352')
BEGIN
	INSERT INTO [CRMActivityResult] ([GCRMActivityResultID], [CRMActivityResultTitle])
	VALUES ('093b25c6-b8db-46da-88db-b57af1787352' , N'پیامک ارسال شد')
END
ELSE
BEGIN
	UPDATE [CRMActivityResult] SET [CRMActivityResultTitle] = N'پیامک ارسال شد'
	WHERE [GCRMActivityResultID] = '093b25c6-b8db-46da-88db-b57af1787352'
END";
            ExecuteCommand(oldQuery);

            // Follows the same pattern as the previous seed, for a second fixed key and title. The
            // two statements are independent, so this row is written even if the other one already
            // exists.
            oldQuery = @"IF NOT EXISTS (SELECT 1 FROM [CRMActivityResult] WHERE [GCRMActivityResultID] = '71bfcd81-b947-4c5b-97ef-9332c552e83c')
BEGIN
	INSERT INTO [CRMActivityResult] ([GCRMActivityResultID], [CRMActivityResultTitle])
	VALUES ('71bfcd81-b947-4c5b-97ef-9332c552e83c' , N'خطا در ارسال پیامک')
END
ELSE
BEGIN
	UPDATE [CRMActivityResult] SET [CRMActivityResultTitle] = N'خطا در ارسال پیامک'
	WHERE [GCRMActivityResultID] = '71bfcd81-b947-4c5b-97ef-9332c552e83c'
END";
            ExecuteCommand(oldQuery);


        }
    }
}
