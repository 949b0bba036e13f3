/*
 * Builds SQL Server schema objects for three tables by passing T-SQL text, one batch at a time, to
 * ExecuteCommand on the same partial class. Each method creates its table first, then attaches
 * default constraints, then adds stored procedures or seed rows that depend on the table already
 * existing. CustomerPhone also gets insert, update, delete and two select procedures, where the
 * selects join the customer row to its province, city, subscription type, area and route lookups.
 * CRMActivityResult is seeded with two fixed rows through existence checks, so rerunning those two
 * statements updates the rows instead of adding copies.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
	public partial class FixTables
	{
		/// <summary>
		/// Runs seven batches in a fixed order: table, defaults, then five procedures. Each CREATE
		/// PROCEDURE goes in its own ExecuteCommand call because SQL Server requires it to be the
		/// first statement in its batch. The CREATE TABLE has no existence check, so this method
		/// expects the table to be absent when it runs.
		/// </summary>
		private void CustomerPhone()
		{
			// CustomerPhoneID is the identity clustered key, but every procedure below looks rows
			// up by the GUID column GCustomerPhoneID instead. Date-like fields such as
			// CreatedDate, LastUpdatedDate and BirthDate are nvarchar(10), so they hold text of up
			// to 10 characters rather than datetime values; only RegisterDate is a real datetime.
			string CommandText = "CREATE TABLE [dbo].[CustomerPhone](\r\n\t[CustomerPhoneID] [int] IDENTITY(1,1) NOT NULL,\r\n\t[GCustomerPhoneID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[CustomerPhoneNo] [nvarchar](20) NOT NULL,\r\n\t[PreName] [nvarchar](50) NULL,\r\n\t[CustomerName] [nvarchar](100) NOT NULL,\r\n\t[Address] [nvarchar](250) NULL,\r\n\t[CityTelCode] [nvarchar](10) NULL,\r\n\t[MainPhone] [nvarchar](100) NULL,\r\n\t[Mobile] [nvarchar](100) NULL,\r\n\t[FaxNo] [varchar](50) NULL,\r\n\t[Status] [bit] NOT NULL,\r\n\t[EshterakNo] [nvarchar](50) NULL,\r\n\t[PersonName] [nvarchar](50) NULL,\r\n\t[EconomNo] [nvarchar](50) NULL,\r\n\t[RegistNo] [nvarchar](50) NULL,\r\n\t[PostCode] [nvarchar](50) NULL,\r\n\t[Email] [nvarchar](50) NULL,\r\n\t[WebSite] [nvarchar](50) NULL,\r\n\t[CustDesc] [nvarchar](500) NULL,\r\n\t[Credit] [decimal](18, 0) NOT NULL,\r\n\t[CreditChkd] [decimal](18, 0) NULL,\r\n\t[Semat] [nvarchar](50) NULL,\r\n\t[CustTypeCode] [tinyint] NULL,\r\n\t[CreatedDate] [nvarchar](10) NULL,\r\n\t[LastUpdatedDate] [nvarchar](10) NULL,\r\n\t[GProvinceID] [uniqueidentifier] NULL,\r\n\t[GCityID] [uniqueidentifier] NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[NationalID] [nvarchar](50) NULL,\r\n\t[GEshterakTypeID] [uniqueidentifier] NULL,\r\n\t[GRouteID] [uniqueidentifier] NULL,\r\n\t[GAreaGeoghrafiID] [uniqueidentifier] NULL,\r\n\t[BirthDate] [nvarchar](10) NULL,\r\n\t[RegisterDate] [datetime] NOT NULL,\r\n\t[VisitPriod] [int] NOT NULL,\r\n CONSTRAINT [PK_CustomerPhone] PRIMARY KEY CLUSTERED\r\n(\r\n\t[CustomerPhoneID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
			ExecuteCommand(CommandText);
			// Three ALTER statements share one batch, which SQL Server allows for ALTER TABLE.
			// RegisterDate is NOT NULL yet gets no procedure parameter, so the getdate() default
			// is what fills it on insert; VisitPriod defaults to 0 only when an insert omits it.
			CommandText = "ALTER TABLE [dbo].[CustomerPhone] ADD  CONSTRAINT [DF_CustomerPhone_GCustomerPhoneID]  DEFAULT (newid()) FOR [GCustomerPhoneID]\r\nALTER TABLE [dbo].[CustomerPhone] ADD  CONSTRAINT [DF_CustomerPhone_RegisterDate]  DEFAULT (getdate()) FOR [RegisterDate]\r\nALTER TABLE [dbo].[CustomerPhone] ADD  CONSTRAINT [DF_CustomerPhone_VisitPriod]  DEFAULT ((0)) FOR [VisitPriod]";
			ExecuteCommand(CommandText);
			// Generates the row GUID with NEWID() itself, inserts it explicitly alongside the 31
			// parameters, and returns it through the final SELECT so the caller gets the new key
			// as a one-row result. SET NOCOUNT ON stops the insert's row count message, leaving
			// that SELECT as the only result. Parameters have no defaults, so every one must be
			// passed; a NULL for Status, CustomerName, CustomerPhoneNo, Credit or VisitPriod fails
			// against the NOT NULL columns.
			CommandText = "CREATE PROCEDURE [dbo].[usp_CustomerPhoneInsert] (\r\n\t@CustomerPhoneNo nvarchar(20),\r\n\t@PreName nvarchar(50),\r\n\t@CustomerName nvarchar(100),\r\n\t@Address nvarchar(250),\r\n\t@CityTelCode nvarchar(10),\r\n\t@MainPhone nvarchar(100),\r\n\t@Mobile nvarchar(100),\r\n\t@FaxNo varchar(50),\r\n\t@Status bit,\r\n\t@EshterakNo nvarchar(50),\r\n\t@PersonName nvarchar(50),\r\n\t@EconomNo nvarchar(50),\r\n\t@RegistNo nvarchar(50),\r\n\t@PostCode nvarchar(50),\r\n\t@Email nvarchar(50),\r\n\t@WebSite nvarchar(50),\r\n\t@CustDesc nvarchar(500),\r\n\t@Credit decimal(18, 0),\r\n\t@CreditChkd decimal(18, 0),\r\n\t@Semat nvarchar(50),\r\n\t@CustTypeCode tinyint,\r\n\t@CreatedDate nvarchar(10),\r\n\t@LastUpdatedDate nvarchar(10),\r\n\t@GProvinceID uniqueidentifier,\r\n\t@GCityID uniqueidentifier,\r\n\t@GCompanyID uniqueidentifier,\r\n\t@NationalID nvarchar(50),\r\n\t@GEshterakTypeID uniqueidentifier,\r\n\t@GRouteID uniqueidentifier,\r\n\t@GAreaGeoghrafiID uniqueidentifier,\r\n\t@BirthDate nvarchar(10),\r\n\t@VisitPriod int\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GCustomerPhoneID uniqueidentifier\r\nSET @GCustomerPhoneID = NEWID()\r\nINSERT INTO [CustomerPhone] (\r\n\t[GCustomerPhoneID],\r\n\t[CustomerPhoneNo],\r\n\t[PreName],\r\n\t[CustomerName],\r\n\t[Address],\r\n\t[CityTelCode],\r\n\t[MainPhone],\r\n\t[Mobile],\r\n\t[FaxNo],\r\n\t[Status],\r\n\t[EshterakNo],\r\n\t[PersonName],\r\n\t[EconomNo],\r\n\t[RegistNo],\r\n\t[PostCode],\r\n\t[Email],\r\n\t[WebSite],\r\n\t[CustDesc],\r\n\t[Credit],\r\n\t[CreditChkd],\r\n\t[Semat],\r\n\t[CustTypeCode],\r\n\t[CreatedDate],\r\n\t[LastUpdatedDate],\r\n\t[GProvinceID],\r\n\t[GCityID],\r\n\t[GCompanyID],\r\n\t[NationalID],\r\n\t[GEshterakTypeID],\r\n\t[GRouteID],\r\n\t[GAreaGeoghrafiID],\r\n\t[BirthDate],\r\n\t[VisitPriod]\r\n) VALUES (\r\n\t@GCustomerPhoneID,\r\n\t@CustomerPhoneNo,\r\n\t@PreName,\r\n\t@CustomerName,\r\n\t@Address,\r\n\t@CityTelCode,\r\n\t@MainPhone,\r\n\t@Mobile,\r\n\t@FaxNo,\r\n\t@Status,\r\n\t@EshterakNo,\r\n\t@PersonName,\r\n\t@EconomNo,\r\n\t@RegistNo,\r\n\t@PostCode,\r\n\t@Email,\r\n\t@WebSite,\r\n\t@CustDesc,\r\n\t@Credit,\r\n\t@CreditChkd,\r\n\t@Semat,\r\n\t@CustTypeCode,\r\n\t@CreatedDate,\r\n\t@LastUpdatedDate,\r\n\t@GProvinceID,\r\n\t@GCityID,\r\n\t@GCompanyID,\r\n\t@NationalID,\r\n\t@GEshterakTypeID,\r\n\t@GRouteID,\r\n\t@GAreaGeoghrafiID,\r\n\t@BirthDate,\r\n\t@VisitPriod\r\n)\r\nSELECT @GCustomerPhoneID AS GCustomerPhoneID";
			ExecuteCommand(CommandText);
			// Overwrites every editable column of the row whose GCustomerPhoneID matches, so a
			// caller must pass the full current record; a NULL parameter clears that column.
			// CustomerPhoneID, GCustomerPhoneID and RegisterDate are not touched. An unknown GUID
			// updates zero rows without raising an error.
			CommandText = "CREATE PROCEDURE [dbo].[usp_CustomerPhoneUpdate] (\r\n\t@GCustomerPhoneID uniqueidentifier,\r\n\t@CustomerPhoneNo nvarchar(20),\r\n\t@PreName nvarchar(50),\r\n\t@CustomerName nvarchar(100),\r\n\t@Address nvarchar(250),\r\n\t@CityTelCode nvarchar(10),\r\n\t@MainPhone nvarchar(100),\r\n\t@Mobile nvarchar(100),\r\n\t@FaxNo varchar(50),\r\n\t@Status bit,\r\n\t@EshterakNo nvarchar(50),\r\n\t@PersonName nvarchar(50),\r\n\t@EconomNo nvarchar(50),\r\n\t@RegistNo nvarchar(50),\r\n\t@PostCode nvarchar(50),\r\n\t@Email nvarchar(50),\r\n\t@WebSite nvarchar(50),\r\n\t@CustDesc nvarchar(500),\r\n\t@Credit decimal(18, 0),\r\n\t@CreditChkd decimal(18, 0),\r\n\t@Semat nvarchar(50),\r\n\t@CustTypeCode tinyint,\r\n\t@CreatedDate nvarchar(10),\r\n\t@LastUpdatedDate nvarchar(10),\r\n\t@GProvinceID uniqueidentifier,\r\n\t@GCityID uniqueidentifier,\r\n\t@GCompanyID uniqueidentifier,\r\n\t@NationalID nvarchar(50),\r\n\t@GEshterakTypeID uniqueidentifier,\r\n\t@GRouteID uniqueidentifier,\r\n\t@GAreaGeoghrafiID uniqueidentifier,\r\n\t@BirthDate nvarchar(10),\r\n\t@VisitPriod int\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[CustomerPhone]\r\nSET\r\n\t[CustomerPhoneNo] = @CustomerPhoneNo,\r\n\t[PreName] = @PreName,\r\n\t[CustomerName] = @CustomerName,\r\n\t[Address] = @Address,\r\n\t[CityTelCode] = @CityTelCode,\r\n\t[MainPhone] = @MainPhone,\r\n\t[Mobile] = @Mobile,\r\n\t[FaxNo] = @FaxNo,\r\n\t[Status] = @Status,\r\n\t[EshterakNo] = @EshterakNo,\r\n\t[PersonName] = @PersonName,\r\n\t[EconomNo] = @EconomNo,\r\n\t[RegistNo] = @RegistNo,\r\n\t[PostCode] = @PostCode,\r\n\t[Email] = @Email,\r\n\t[WebSite] = @WebSite,\r\n\t[CustDesc] = @CustDesc,\r\n\t[Credit] = @Credit,\r\n\t[CreditChkd] = @CreditChkd,\r\n\t[Semat] = @Semat,\r\n\t[CustTypeCode] = @CustTypeCode,\r\n\t[CreatedDate] = @CreatedDate,\r\n\t[LastUpdatedDate] = @LastUpdatedDate,\r\n\t[GProvinceID] = @GProvinceID,\r\n\t[GCityID] = @GCityID,\r\n\t[GCompanyID] = @GCompanyID,\r\n\t[NationalID] = @NationalID,\r\n\t[GEshterakTypeID] = @GEshterakTypeID,\r\n\t[GRouteID] = @GRouteID,\r\n\t[GAreaGeoghrafiID] = @GAreaGeoghrafiID,\r\n\t[BirthDate] = @BirthDate,\r\n\t[VisitPriod] = @VisitPriod\r\nWHERE\r\n\t[GCustomerPhoneID] = @GCustomerPhoneID";
			ExecuteCommand(CommandText);
			// Deletes by GUID; a GUID that matches no row simply deletes nothing.
			CommandText = "CREATE PROCEDURE [dbo].[usp_CustomerPhoneDelete] (\r\n\t@GCustomerPhoneID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[CustomerPhone]\r\nWHERE\r\n\t[GCustomerPhoneID] = @GCustomerPhoneID";
			ExecuteCommand(CommandText);
			// The nested joins start from CustomerPhone, which is LEFT joined to Route.
			// AreaGeography, EshterakType and Province are then RIGHT joined onto that result, and
			// Cities is LEFT joined. Because of that chain every CustomerPhone row survives even
			// when a lookup GUID is NULL or has no match, and the lookup columns then come back
			// NULL. A customer yields one row as long as each lookup key matches at most one row
			// in its table. City and area names are aliased to CityName and AreaGeographyName for
			// the reader of the result.
			CommandText = "CREATE PROCEDURE [dbo].[usp_CustomerPhoneSelect] (\r\n\t@GCustomerPhoneID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT dbo.CustomerPhone.GCustomerPhoneID, dbo.CustomerPhone.CustomerPhoneNo, dbo.CustomerPhone.PreName, dbo.CustomerPhone.CustomerName,\r\n    dbo.CustomerPhone.Address, dbo.CustomerPhone.CityTelCode, dbo.CustomerPhone.MainPhone, dbo.CustomerPhone.Mobile, dbo.CustomerPhone.FaxNo,\r\n    dbo.CustomerPhone.Status, dbo.CustomerPhone.EshterakNo, dbo.CustomerPhone.PersonName, dbo.CustomerPhone.EconomNo, dbo.CustomerPhone.RegistNo,\r\n    dbo.CustomerPhone.PostCode, dbo.CustomerPhone.Email, dbo.CustomerPhone.WebSite, dbo.CustomerPhone.CustDesc, dbo.CustomerPhone.Credit,\r\n    dbo.CustomerPhone.CreditChkd, dbo.CustomerPhone.Semat, dbo.CustomerPhone.CustTypeCode, dbo.CustomerPhone.CreatedDate,\r\n    dbo.CustomerPhone.LastUpdatedDate, dbo.CustomerPhone.GProvinceID, dbo.CustomerPhone.GCityID, dbo.CustomerPhone.GCompanyID,\r\n    dbo.CustomerPhone.NationalID, dbo.CustomerPhone.GEshterakTypeID, dbo.CustomerPhone.GRouteID, dbo.CustomerPhone.GAreaGeoghrafiID,\r\n    dbo.CustomerPhone.BirthDate, dbo.CustomerPhone.VisitPriod, dbo.CustomerPhone.CustomerPhoneID, dbo.CustomerPhone.RegisterDate,\r\n    dbo.Province.ProvinceName, dbo.Cities.CityNameFarsi AS CityName, dbo.EshterakType.EshterakTypeCode, dbo.EshterakType.EshterakTypeName,\r\n    dbo.AreaGeography.Name AS AreaGeographyName, dbo.Route.Title AS RouteName\r\nFROM  dbo.Province RIGHT OUTER JOIN\r\n    dbo.EshterakType RIGHT OUTER JOIN\r\n    dbo.AreaGeography RIGHT OUTER JOIN\r\n    dbo.CustomerPhone LEFT OUTER JOIN\r\n    dbo.Route ON dbo.CustomerPhone.GRouteID = dbo.Route.GRouteID ON dbo.AreaGeography.GAreaGeographyID = dbo.CustomerPhone.GAreaGeoghrafiID ON\r\n    dbo.EshterakType.GEshterakTypeId = dbo.CustomerPhone.GEshterakTypeID LEFT OUTER JOIN\r\n    dbo.Cities ON dbo.CustomerPhone.GCityID = dbo.Cities.GCitiesID ON dbo.Province.GProvinceID = dbo.CustomerPhone.GProvinceID\r\nWHERE\r\n\t[GCustomerPhoneID] = @GCustomerPhoneID";
			ExecuteCommand(CommandText);
			// Uses the same column list and join chain as the single-row select but has no WHERE,
			// so it returns every customer. It has no ORDER BY either, so row order is not
			// defined.
			CommandText = "CREATE PROCEDURE [dbo].[usp_CustomerPhoneSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT dbo.CustomerPhone.GCustomerPhoneID, dbo.CustomerPhone.CustomerPhoneNo, dbo.CustomerPhone.PreName, dbo.CustomerPhone.CustomerName,\r\n    dbo.CustomerPhone.Address, dbo.CustomerPhone.CityTelCode, dbo.CustomerPhone.MainPhone, dbo.CustomerPhone.Mobile, dbo.CustomerPhone.FaxNo,\r\n    dbo.CustomerPhone.Status, dbo.CustomerPhone.EshterakNo, dbo.CustomerPhone.PersonName, dbo.CustomerPhone.EconomNo, dbo.CustomerPhone.RegistNo,\r\n    dbo.CustomerPhone.PostCode, dbo.CustomerPhone.Email, dbo.CustomerPhone.WebSite, dbo.CustomerPhone.CustDesc, dbo.CustomerPhone.Credit,\r\n    dbo.CustomerPhone.CreditChkd, dbo.CustomerPhone.Semat, dbo.CustomerPhone.CustTypeCode, dbo.CustomerPhone.CreatedDate,\r\n    dbo.CustomerPhone.LastUpdatedDate, dbo.CustomerPhone.GProvinceID, dbo.CustomerPhone.GCityID, dbo.CustomerPhone.GCompanyID,\r\n    dbo.CustomerPhone.NationalID, dbo.CustomerPhone.GEshterakTypeID, dbo.CustomerPhone.GRouteID, dbo.CustomerPhone.GAreaGeoghrafiID,\r\n    dbo.CustomerPhone.BirthDate, dbo.CustomerPhone.VisitPriod, dbo.CustomerPhone.CustomerPhoneID, dbo.CustomerPhone.RegisterDate,\r\n    dbo.Province.ProvinceName, dbo.Cities.CityNameFarsi AS CityName, dbo.EshterakType.EshterakTypeCode, dbo.EshterakType.EshterakTypeName,\r\n    dbo.AreaGeography.Name AS AreaGeographyName, dbo.Route.Title AS RouteName\r\nFROM  dbo.Province RIGHT OUTER JOIN\r\n    dbo.EshterakType RIGHT OUTER JOIN\r\n    dbo.AreaGeography RIGHT OUTER JOIN\r\n    dbo.CustomerPhone LEFT OUTER JOIN\r\n    dbo.Route ON dbo.CustomerPhone.GRouteID = dbo.Route.GRouteID ON dbo.AreaGeography.GAreaGeographyID = dbo.CustomerPhone.GAreaGeoghrafiID ON\r\n    dbo.EshterakType.GEshterakTypeId = dbo.CustomerPhone.GEshterakTypeID LEFT OUTER JOIN\r\n    dbo.Cities ON dbo.CustomerPhone.GCityID = dbo.Cities.GCitiesID ON dbo.Province.GProvinceID = dbo.CustomerPhone.GProvinceID";
			ExecuteCommand(CommandText);
		}

		/// <summary>
		/// Creates the installment table and its defaults in two batches; the defaults batch must
		/// follow the table batch because each ALTER names the table.
		/// </summary>
		private void CRMFactorGhest()
		{
			// GCompanyID, GCRMFactorServiceID and GDaryaftID are nullable GUID links, while
			// GhestNo, GhestDate and GhestPrice must always be supplied. PayDate may be NULL but
			// PayPrice may not, so an unpaid installment is stored with a NULL PayDate and a
			// PayPrice of 0.
			string CommandText = "CREATE TABLE [dbo].[CRMFactorGhest](\r\n\t[CRMFactorGhestID] [int] IDENTITY(1,1) NOT NULL,\r\n\t[GCRMFactorGhestID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GhestNo] [int] NOT NULL,\r\n\t[GhestDate] [datetime] NOT NULL,\r\n\t[GhestPrice] [decimal](18, 0) NOT NULL,\r\n\t[PayDate] [datetime] NULL,\r\n\t[PayPrice] [decimal](18, 0) NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[GCRMFactorServiceID] [uniqueidentifier] NULL,\r\n\t[GDaryaftID] [uniqueidentifier] NULL,\r\n\t[UserCreate] [bit] NOT NULL,\r\n\t[DaryaftTypeCode] [tinyint] NOT NULL,\r\n CONSTRAINT [PK_CRMFactorGhest] PRIMARY KEY CLUSTERED\r\n(\r\n\t[CRMFactorGhestID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
			ExecuteCommand(CommandText);
			// Four defaults in one batch: PayPrice 0, a new GUID for GCRMFactorGhestID, UserCreate
			// 0 (false) and DaryaftTypeCode 1. These apply only when an insert leaves the column
			// out.
			CommandText = "ALTER TABLE [dbo].[CRMFactorGhest] ADD  CONSTRAINT [DF_CRMFactorGhest_PayPrice]  DEFAULT ((0)) FOR [PayPrice]\r\nALTER TABLE [dbo].[CRMFactorGhest] ADD  CONSTRAINT [DF_CRMFactorGhest_GCRMFactorGhestID]  DEFAULT (newid()) FOR [GCRMFactorGhestID]\r\nALTER TABLE [dbo].[CRMFactorGhest] ADD  CONSTRAINT [DF_CRMFactorGhest_UserCreate]  DEFAULT ((0)) FOR [UserCreate]\r\nALTER TABLE [dbo].[CRMFactorGhest] ADD  CONSTRAINT [DF_CRMFactorGhest_DaryaftTypeCode]  DEFAULT ((1)) FOR [DaryaftTypeCode]";
			ExecuteCommand(CommandText);
			CommandText = "";
			ExecuteCommand(CommandText);
		}

		/// <summary>
		/// Creates a small lookup table keyed directly by GUID, with no identity column, and then
		/// upserts two fixed rows. The table creation is not guarded, but the two seed batches
		/// check for existing rows.
		/// </summary>
		private void CRMActivityResult()
		{
			// The GUID is both the clustered primary key and the only identifier, so the seed rows
			// below can refer to fixed GUID values.
			string CommandText = "CREATE TABLE [dbo].[CRMActivityResult](\r\n\t[GCRMActivityResultID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[CRMActivityResultTitle] [nvarchar](50) NOT NULL,\r\n CONSTRAINT [PK_CRMActivityResult] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GCRMActivityResultID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
			ExecuteCommand(CommandText);
			// The newid() default covers inserts that omit the key; the seed statements below
			// always supply their own fixed GUID, so it does not apply to them.
			CommandText = "ALTER TABLE [dbo].[CRMActivityResult] ADD  CONSTRAINT [DF_CRMActivityResult_GCRMActivityResultID]  DEFAULT (newid()) FOR [GCRMActivityResultID]";
			ExecuteCommand(CommandText);
			// Inserts the row when its fixed GUID is missing, otherwise rewrites only its title,
			// so running the batch again leaves exactly one row with this GUID. The N prefix keeps
			// the title as Unicode text for the nvarchar column.
			CommandText = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityResult] WHERE [GCRMActivityResultID] = '093b25c6-b8db-46da-88db-b57af1787352')\r\nBEGIN\r\n\tINSERT INTO [CRMActivityResult] ([GCRMActivityResultID], [CRMActivityResultTitle])\r\n\tVALUES ('093b25c6-b8db-46da-88db-b57af1787352' , N'پیامک ارسال شد')\r\nEND\r\nELSE\r\nBEGIN\r\n\tUPDATE [CRMActivityResult] SET [CRMActivityResultTitle] = N'پیامک ارسال شد'\r\n\tWHERE [GCRMActivityResultID] = '093b25c6-b8db-46da-88db-b57af1787352'\r\nEND";
			ExecuteCommand(CommandText);
			// Same insert-or-update pattern for the second fixed row, with its own GUID and title,
			// so the two seed rows never collide.
			CommandText = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityResult] WHERE [GCRMActivityResultID] = '71bfcd81-b947-4c5b-97ef-9332c552e83c')\r\nBEGIN\r\n\tINSERT INTO [CRMActivityResult] ([GCRMActivityResultID], [CRMActivityResultTitle])\r\n\tVALUES ('71bfcd81-b947-4c5b-97ef-9332c552e83c' , N'خطا در ارسال پیامک')\r\nEND\r\nELSE\r\nBEGIN\r\n\tUPDATE [CRMActivityResult] SET [CRMActivityResultTitle] = N'خطا در ارسال پیامک'\r\n\tWHERE [GCRMActivityResultID] = '71bfcd81-b947-4c5b-97ef-9332c552e83c'\r\nEND";
			ExecuteCommand(CommandText);
		}

	}
}
