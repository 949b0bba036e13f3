/*
 * Adds a nullable DeletedBy and DeletedDate pair to seven dbo tables, then builds an ArgessBkp
 * schema of nineteen tables whose columns mirror those seven and their related detail tables. All
 * of it runs in one private method that hands each SQL string to ExecuteCommand in a fixed
 * sequence, reusing one local string for every statement. The order is required: the schema comes
 * first, each backup table is created before any ALTER that touches it, and the closing batch of
 * width changes runs only after all seven tables it names exist. None of the statements copy rows;
 * they only create or change structure.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Takes no input and returns nothing; every statement creates or adds without checking
        /// first. Precondition: none of these columns, the schema or the backup tables exist yet,
        /// because SQL Server rejects adding a column that already exists and creating an object
        /// whose name is already taken in that schema.
        /// </summary>
        private void Alter_Tables_For_ADD_DeletedBy()
        {
	        // SQL Server requires CREATE SCHEMA to be the first statement in its batch, so it is
	        // sent alone. It must also run before any CREATE TABLE [ArgessBkp]… below, or those
	        // statements refer to a schema that does not exist.
	        var sql = "CREATE SCHEMA ArgessBkp";
	        ExecuteCommand(sql);
			// Each of the seven dbo ALTERs adds the same pair: DeletedBy as a nullable
			// uniqueidentifier and DeletedDate as a nullable string of at most ten characters.
			// Neither column has a default, so every existing row gets NULL in both. Under default
			// ANSI_WARNINGS, a longer string written to DeletedDate fails with a truncation error
			// rather than being cut.
			sql = "ALTER TABLE dbo.tblCustomer ADD DeletedBy uniqueidentifier NULL, DeletedDate nvarchar(10) NULL";
	        ExecuteCommand(sql);
			sql = "ALTER TABLE dbo.tblSanad ADD DeletedBy uniqueidentifier NULL, DeletedDate nvarchar(10) NULL";
	        ExecuteCommand(sql);
			sql = "ALTER TABLE dbo.tblDaryaft ADD DeletedBy uniqueidentifier NULL, DeletedDate nvarchar(10) NULL";
	        ExecuteCommand(sql);
			sql = "ALTER TABLE dbo.tblPardakht ADD DeletedBy uniqueidentifier NULL, DeletedDate nvarchar(10) NULL";
	        ExecuteCommand(sql);
			sql = "ALTER TABLE dbo.tblReceiptStock ADD DeletedBy uniqueidentifier NULL, DeletedDate nvarchar(10) NULL";
	        ExecuteCommand(sql);
			sql = "ALTER TABLE dbo.tblOrderStock ADD DeletedBy uniqueidentifier NULL, DeletedDate nvarchar(10) NULL";
	        ExecuteCommand(sql);
			// SaleFactorMaster is the last of the seven dbo tables. The backup copies of these
			// same seven tables declare DeletedBy and DeletedDate inline with identical types, so
			// both schemas agree on these two columns.
			sql = "ALTER TABLE dbo.SaleFactorMaster ADD DeletedBy uniqueidentifier NULL, DeletedDate nvarchar(10) NULL";
	        ExecuteCommand(sql);
			// Every backup table follows the same pattern. Key columns are plain int or bigint
			// without IDENTITY, and the ROWGUIDCOL columns have no DEFAULT, so an insert must
			// supply every NOT NULL value itself, such as a key taken from a source row. There are
			// no foreign keys or CHECK constraints, so detail rows can be stored without their
			// master rows. Here the clustered key is GCustomerID rather than CustomerID: two rows
			// may share a CustomerID but never a GCustomerID. SaleStatus, Credit, RegisterDate and
			// VisitPriod are NOT NULL without defaults.
			sql = "CREATE TABLE [ArgessBkp].[tblCustomer](\r\n\t[CustomerID] [int] NOT NULL,\r\n\t[CustNo] [nvarchar](20) NOT NULL,\r\n\t[CustName] [nvarchar](100) NOT NULL,\r\n\t[Address] [nvarchar](250) NULL,\r\n\t[Phone] [nvarchar](100) NULL,\r\n\t[Mobile] [nvarchar](100) NULL,\r\n\t[FaxNo] [varchar](50) NULL,\r\n\t[SubDetailID] [int] NULL,\r\n\t[Status] [char](1) NULL,\r\n\t[SaleStatus] [tinyint] NOT NULL,\r\n\t[EshterakNo] [nvarchar](50) NULL,\r\n\t[Credit] [numeric](18, 0) NOT NULL,\r\n\t[CompanyName] [nvarchar](50) NULL,\r\n\t[EconomNo] [nvarchar](50) NULL,\r\n\t[RegistNo] [nvarchar](50) NULL,\r\n\t[PostCode] [nvarchar](50) NULL,\r\n\t[ProvinceID] [int] NULL,\r\n\t[CityID] [int] NULL,\r\n\t[Email] [nvarchar](50) NULL,\r\n\t[WebSite] [nvarchar](50) NULL,\r\n\t[CustDesc] [nvarchar](500) NULL,\r\n\t[CityTelCode] [nvarchar](10) NULL,\r\n\t[CreditChkd] [numeric](18, 0) NULL,\r\n\t[Semat] [nvarchar](50) NULL,\r\n\t[UserCount] [int] NULL,\r\n\t[CallStatus] [tinyint] NULL,\r\n\t[Ranking] [tinyint] NULL,\r\n\t[CallWithEmailSend] [bit] NULL,\r\n\t[CallWithTel] [bit] NULL,\r\n\t[CallWithFax] [bit] NULL,\r\n\t[CallWithLetter] [bit] NULL,\r\n\t[CrmIndustryID] [int] NULL,\r\n\t[CustTypeCode] [tinyint] NULL,\r\n\t[CreatedBy] [nvarchar](100) NULL,\r\n\t[CreatedDate] [nvarchar](10) NULL,\r\n\t[LastUpdatedBy] [nvarchar](100) NULL,\r\n\t[LastUpdatedDate] [nvarchar](10) NULL,\r\n\t[KnowModeID] [int] NULL,\r\n\t[CampainID] [int] NULL,\r\n\t[uID] [varchar](10) NULL,\r\n\t[GCampainID] [uniqueidentifier] NULL,\r\n\t[GKnowModeID] [uniqueidentifier] NULL,\r\n\t[GCrmIndustryID] [uniqueidentifier] NULL,\r\n\t[GProvinceID] [uniqueidentifier] NULL,\r\n\t[GCityID] [uniqueidentifier] NULL,\r\n\t[GSubDetailID] [uniqueidentifier] NULL,\r\n\t[GCustomerID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[NationalID] [nvarchar](50) NULL,\r\n\t[GEshterakTypeID] [uniqueidentifier] NULL,\r\n\t[PreName] [nvarchar](50) NULL,\r\n\t[GRouteID] [uniqueidentifier] NULL,\r\n\t[GAreaGeoghrafiID] [uniqueidentifier] NULL,\r\n\t[BirthDate] [nvarchar](10) NULL,\r\n\t[SentStatusCode] [int] NULL,\r\n\t[RegisterDate] [datetime] NOT NULL,\r\n\t[VisitPriod] [int] NOT NULL,\r\n\t[WebShopID] [int] NULL,\r\n\t[DeletedBy] [uniqueidentifier] NULL,\r\n\t[DeletedDate] [nvarchar](10) NULL,\r\n CONSTRAINT [PK_tblCustomer] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GCustomerID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
	        ExecuteCommand(sql);
			// Constraint names are unique per schema in SQL Server, so PK_DaryaftDetail and the
			// other primary key names here can match names in dbo without clashing. Price is
			// decimal(18,0) and keeps whole numbers only: 12.6 is stored as 13. CurrencyPrice and
			// CurrencyRate are money and keep four decimal places.
			sql = "CREATE TABLE [ArgessBkp].[DaryaftDetail](\r\n\t[DaryaftDetailID] [int] NOT NULL,\r\n\t[Price] [decimal](18, 0) NOT NULL,\r\n\t[CurrencyPrice] [money] NULL,\r\n\t[CurrencyRate] [money] NULL,\r\n\t[pDescription] [nvarchar](100) NULL,\r\n\t[GDaryaftDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[GDaryaftID] [uniqueidentifier] NULL,\r\n\t[GAccID] [uniqueidentifier] NULL,\r\n\t[GTafzilID] [uniqueidentifier] NULL,\r\n\t[GTafzilID5] [uniqueidentifier] NULL,\r\n\t[GTafzilID6] [uniqueidentifier] NULL,\r\n\t[GCurrencyTypeID] [uniqueidentifier] NULL,\r\n CONSTRAINT [PK_DaryaftDetail] PRIMARY KEY CLUSTERED\r\n(\r\n\t[DaryaftDetailID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
	        ExecuteCommand(sql);
			// Id is bigint, the only bigint key in the schema. CurrencyPrice and CurrencyRate are
			// decimal(18,2) here rather than money, so a rate of 1.2345 is stored as 1.23.
			// PardakhtTypeCode is a NOT NULL tinyint, which limits it to 0 through 255.
			sql = "CREATE TABLE [ArgessBkp].[OtherCostStock](\r\n\t[Id] [bigint]  NOT NULL,\r\n\t[RecieptStockId] [int] NULL,\r\n\t[MoinId] [int] NULL,\r\n\t[TafzilId] [int] NULL,\r\n\t[Tafzil5Id] [int] NULL,\r\n\t[Tafzil6Id] [int] NULL,\r\n\t[Description] [nvarchar](50) NULL,\r\n\t[Price] [decimal](18, 0) NOT NULL,\r\n\t[OtherCostTypeCode] [int] NULL,\r\n\t[GId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[GRecieptStockId] [uniqueidentifier] NULL,\r\n\t[GMoinId] [uniqueidentifier] NULL,\r\n\t[GTafzilId] [uniqueidentifier] NULL,\r\n\t[GTafzil5Id] [uniqueidentifier] NULL,\r\n\t[GTafzil6Id] [uniqueidentifier] NULL,\r\n\t[GOtherCostStockTypeID] [uniqueidentifier] NULL,\r\n\t[PardakhtTypeCode] [tinyint] NOT NULL,\r\n\t[GCurrencyTypeID] [uniqueidentifier] NULL,\r\n\t[CurrencyPrice] [decimal](18, 2) NULL,\r\n\t[CurrencyRate] [decimal](18, 2) NULL,\r\n CONSTRAINT [PK_OtherCostStock] PRIMARY KEY CLUSTERED\r\n(\r\n\t[Id] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
	        ExecuteCommand(sql);
			// Same shape as DaryaftDetail, keyed on the int PardakhtDetailID. pDescription starts
			// at 100 characters and is widened to 500 by the batch near the end.
			sql = "CREATE TABLE [ArgessBkp].[PardakhtDetail](\r\n\t[PardakhtDetailID] [int]  NOT NULL,\r\n\t[Price] [decimal](18, 0) NOT NULL,\r\n\t[CurrencyPrice] [money] NULL,\r\n\t[CurrencyRate] [money] NULL,\r\n\t[pDescription] [nvarchar](100) NULL,\r\n\t[GPardakhtDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[GPardakhtID] [uniqueidentifier] NULL,\r\n\t[GAccID] [uniqueidentifier] NULL,\r\n\t[GTafzilID] [uniqueidentifier] NULL,\r\n\t[GTafzilID5] [uniqueidentifier] NULL,\r\n\t[GTafzilID6] [uniqueidentifier] NULL,\r\n\t[GCurrencyTypeID] [uniqueidentifier] NULL,\r\n CONSTRAINT [PK_PardakhtDetail] PRIMARY KEY CLUSTERED\r\n(\r\n\t[PardakhtDetailID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
	        ExecuteCommand(sql);
			// The clustered key is the GUID GSaleFactorDetailID, not the int SaleFactorDetailID,
			// so ints may repeat. The price columns are decimal(20,6), with 14 integer and 6
			// fraction digits: 123.4567891 is stored as 123.456789. Many columns are NOT NULL with
			// no default, including UnitPrice, SecUnitPrice, OtherCost, Discount, SaleType,
			// CanChangeUnitPrice, CurrencyPrice, OFFPercent, OrginalUnitPrice and GInvId, so an
			// insert must give each of them.
			sql = "CREATE TABLE [ArgessBkp].[SaleFactorDetail](\r\n\t[GSaleFactorDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[SaleFactorDetailID] [int]  NOT NULL,\r\n\t[Quantity] [decimal](18, 4) NULL,\r\n\t[UnitPrice] [decimal](20, 6) NOT NULL,\r\n\t[SecUnitQuantity] [decimal](18, 4) NULL,\r\n\t[SecUnitPrice] [decimal](20, 6) NOT NULL,\r\n\t[OtherCost] [decimal](20, 6) NOT NULL,\r\n\t[Discount] [decimal](20, 6) NOT NULL,\r\n\t[DaryaftKindCode] [tinyint] NULL,\r\n\t[OtherCost_Koli] [decimal](20, 6) NOT NULL,\r\n\t[Discount_Koli] [decimal](20, 6) NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[SefareshNo] [nvarchar](50) NULL,\r\n\t[RadyabiNo] [nvarchar](50) NULL,\r\n\t[GSaleFactorMasterID] [uniqueidentifier] NULL,\r\n\t[GKalaID] [uniqueidentifier] NULL,\r\n\t[GKalaSecUnitID] [uniqueidentifier] NULL,\r\n\t[KalaNo] [nvarchar](50) NULL,\r\n\t[AutoAssembly] [bit] NULL,\r\n\t[Descript] [nvarchar](500) NULL,\r\n\t[SaleType] [tinyint] NOT NULL,\r\n\t[GAwardKalaID] [uniqueidentifier] NULL,\r\n\t[AwardAmount] [decimal](18, 4) NULL,\r\n\t[CanChangeUnitPrice] [bit] NOT NULL,\r\n\t[CurrencyPrice] [money] NOT NULL,\r\n\t[OFFPercent] [decimal](18, 2) NOT NULL,\r\n\t[OrginalUnitPrice] [decimal](20, 6) NOT NULL,\r\n\t[GInvId] [uniqueidentifier] NOT NULL,\r\n\t[GOrderStockID] [uniqueidentifier] NULL,\r\n CONSTRAINT [PK_TSaleFactorDetail] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GSaleFactorDetailID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
	        ExecuteCommand(sql);
			// OtherCostPrice is appended after the columns above, so a positional INSERT … SELECT
			// or SELECT * sees it last. It is nullable, and nothing needs to be supplied for it.
			sql = "ALTER TABLE [ArgessBkp].[SaleFactorDetail] ADD OtherCostPrice decimal(18, 0) NULL";
	        ExecuteCommand(sql);
			// ElementPercent is created here as decimal(5,2) NOT NULL and widened by the next
			// ALTER, so this CREATE must come first.
			sql = "CREATE TABLE [ArgessBkp].[SaleFactorDetailElement](\r\n\t[SaleFactorDetailElementID] [int]  NOT NULL,\r\n\t[SaleFactorDetailID] [int] NULL,\r\n\t[SaleFactorID] [int] NULL,\r\n\t[ElementID] [int] NULL,\r\n\t[CalcKindCode] [tinyint] NOT NULL,\r\n\t[ElementPercent] [decimal](5, 2) NOT NULL,\r\n\t[ElementPrice] [decimal](18, 0) NOT NULL,\r\n\t[GSaleFactorDetailElementID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[GSaleFactorDetailID] [uniqueidentifier] NULL,\r\n\t[GSaleFactorID] [uniqueidentifier] NULL,\r\n\t[GElementID] [uniqueidentifier] NULL,\r\n CONSTRAINT [PK_SaleFactorDetailElement] PRIMARY KEY CLUSTERED\r\n(\r\n\t[SaleFactorDetailElementID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
	        ExecuteCommand(sql);
			// decimal(5,2) caps at 999.99 with two fraction digits. decimal(18,8) keeps 10 integer
			// and 8 fraction digits, so 12.34567891 is stored exactly instead of rounding to
			// 12.35. NOT NULL is restated so the column stays non-nullable after the ALTER.
			sql = "ALTER TABLE [ArgessBkp].[SaleFactorDetailElement] ALTER COLUMN [ElementPercent] [decimal](18, 8) NOT NULL";
	        ExecuteCommand(sql);
			sql = "CREATE TABLE [ArgessBkp].[SaleFactorElement](\r\n\t[SaleFactorElementID] [int]  NOT NULL,\r\n\t[SaleFactorMasterID] [int] NULL,\r\n\t[SaleElementID] [int] NULL,\r\n\t[ElementPrice] [decimal](18, 0) NULL,\r\n\t[ElementPercent] [decimal](5, 2) NULL,\r\n\t[GSaleFactorElementID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[GSaleFactorMasterID] [uniqueidentifier] NULL,\r\n\t[GSaleElementID] [uniqueidentifier] NULL,\r\n CONSTRAINT [PK_SaleFactorElement] PRIMARY KEY CLUSTERED\r\n(\r\n\t[SaleFactorElementID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
	        ExecuteCommand(sql);
			// The scale stays at 2 while the integer part grows from 3 digits to 16: 1500.25 does
			// not fit decimal(5,2) but fits decimal(18,2). NULL is restated so the column stays
			// nullable.
			sql = "ALTER TABLE [ArgessBkp].[SaleFactorElement] ALTER COLUMN [ElementPercent] [decimal](18, 2) NULL";
	        ExecuteCommand(sql);
			// Keyed on GSaleFactorMasterID, and DeletedBy and DeletedDate are already included at
			// the end. SaleFactorNo, SaleFactorDate, IsLegal, SendWaysCode, NeedToEdit and
			// SaleFactorTime are NOT NULL without defaults. SaleFactorDate is char(10), so a
			// shorter value is padded with trailing spaces up to ten characters.
			sql = "CREATE TABLE [ArgessBkp].[SaleFactorMaster](\r\n\t[SaleFactorMasterID] [int]  NOT NULL,\r\n\t[SaleFactorNo] [nvarchar](50) NOT NULL,\r\n\t[SaleFactorDate] [char](10) NOT NULL,\r\n\t[ReceiptTypeCode] [tinyint] NULL,\r\n\t[SaleFactorStatusCode] [tinyint] NULL,\r\n\t[TypeSaleCode] [tinyint] NULL,\r\n\t[TransferLocationCode] [tinyint] NULL,\r\n\t[MabnaKind] [tinyint] NULL,\r\n\t[AccYear] [int] NULL,\r\n\t[SaleFactorDesc] [nvarchar](500) NULL,\r\n\t[CreditDuration] [int] NULL,\r\n\t[Kosor] [decimal](18, 0) NULL,\r\n\t[DaryaftKindCode] [tinyint] NULL,\r\n\t[AtfNo] [nvarchar](50) NULL,\r\n\t[IsPersonal] [bit] NULL,\r\n\t[GSaleFactorMasterID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[Discount] [decimal](18, 0) NULL,\r\n\t[PercentDiscount] [decimal](18, 0) NULL,\r\n\t[GBranchID] [uniqueidentifier] NULL,\r\n\t[GCustomerID] [uniqueidentifier] NULL,\r\n\t[GInvID] [uniqueidentifier] NULL,\r\n\t[GCreatedBy] [uniqueidentifier] NULL,\r\n\t[GLastUpdatedBy] [uniqueidentifier] NULL,\r\n\t[GOkBy] [uniqueidentifier] NULL,\r\n\t[GSubDetailID4] [uniqueidentifier] NULL,\r\n\t[GSubDetailID5] [uniqueidentifier] NULL,\r\n\t[GMabnaOperID] [uniqueidentifier] NULL,\r\n\t[GOrderStockID] [uniqueidentifier] NULL,\r\n\t[GDaryaftID] [uniqueidentifier] NULL,\r\n\t[GSanadID] [uniqueidentifier] NULL,\r\n\t[GMDaryaftAccID] [uniqueidentifier] NULL,\r\n\t[GMPorsantAccID] [uniqueidentifier] NULL,\r\n\t[CreatedDate] [nvarchar](10) NULL,\r\n\t[LastUpdatedDate] [nvarchar](10) NULL,\r\n\t[OkDate] [nvarchar](10) NULL,\r\n\t[GEbtalSanadID] [uniqueidentifier] NULL,\r\n\t[SaleFactorDescript1] [nvarchar](1000) NULL,\r\n\t[GVisitorID] [uniqueidentifier] NULL,\r\n\t[SaleFactorDescript2] [nvarchar](1000) NULL,\r\n\t[SaleFactorDescript3] [nvarchar](1000) NULL,\r\n\t[SaleFactorDescript4] [nvarchar](1000) NULL,\r\n\t[SaleFactorDescript5] [nvarchar](1000) NULL,\r\n\t[ShowCustomerDebit] [bit] NULL,\r\n\t[GReceiptTypeID] [uniqueidentifier] NULL,\r\n\t[IsLegal] [bit] NOT NULL,\r\n\t[LegalNo] [nvarchar](50) NULL,\r\n\t[SendWaysCode] [tinyint] NOT NULL,\r\n\t[GTahvilGirandeID] [uniqueidentifier] NULL,\r\n\t[GCurrencyTypeID] [uniqueidentifier] NULL,\r\n\t[CurrencyRate] [money] NULL,\r\n\t[NeedToEdit] [bit] NOT NULL,\r\n\t[SentStatusCode] [int] NULL,\r\n\t[MashmolKindCode] [int] NULL,\r\n\t[SaleFactorTime] [nvarchar](5) NOT NULL,\r\n\t[GDistributorID] [uniqueidentifier] NULL,\r\n\t[DebitTafzilID5] [uniqueidentifier] NULL,\r\n\t[DebitTafzilID6] [uniqueidentifier] NULL,\r\n\t[CreditTafzilID5] [uniqueidentifier] NULL,\r\n\t[CreditTafzilID6] [uniqueidentifier] NULL,\r\n\t[DeletedBy] [uniqueidentifier] NULL,\r\n\t[DeletedDate] [nvarchar](10) NULL,\r\n CONSTRAINT [PK_SaleFactorMaster] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GSaleFactorMasterID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
	        ExecuteCommand(sql);
			// Appends eleven nullable columns after DeletedDate. MiladiDate is the only datetime
			// among them; the rest are nvarchar of 150 or 50 characters.
			sql = "ALTER TABLE [ArgessBkp].[SaleFactorMaster] ADD\r\n\tDestinationCountry nvarchar(150) NULL,\r\n\tMoameleCountry nvarchar(150) NULL,\r\n\tNamayandeEzhar nvarchar(150) NULL,\r\n\tErsalBarCount nvarchar(50) NULL,\r\n\tHamlType nvarchar(150) NULL,\r\n\tGomrokIn nvarchar(150) NULL,\r\n\tGomrokOut nvarchar(150) NULL,\r\n\tTahvilSharayet nvarchar(150) NULL,\r\n\tArzType nvarchar(150) NULL,\r\n\tMiladiDate datetime NULL,\r\n\tEzharnameSerial nvarchar(50) NULL";
	        ExecuteCommand(sql);
			// Appends five more nullable columns after the eleven: one decimal(18,0) amount and
			// four GUIDs. The table's final column order is therefore the CREATE list, then the
			// previous ALTER, then this one.
			sql = "ALTER TABLE [ArgessBkp].[SaleFactorMaster] ADD\r\n\tPishDaryaftPrice decimal(18, 0) NULL,\r\n\tGPishDaryaftAccId uniqueidentifier NULL,\r\n\tGPishDaryaftTafzilId uniqueidentifier NULL,\r\n\tGPishDaryaftTafzilId5 uniqueidentifier NULL,\r\n\tGPishDaryaftTafzilId6 uniqueidentifier NULL";
	        ExecuteCommand(sql);
			// Holds only three columns, all NOT NULL GUIDs, keyed on SalefactorOrderStockId.
			// SalefactorId and OrderStockId carry no unique constraint, so one SalefactorId can
			// appear with many OrderStockId values.
			sql = "CREATE TABLE [ArgessBkp].[SalefactorOrderStock](\r\n\t[SalefactorOrderStockId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[SalefactorId] [uniqueidentifier] NOT NULL,\r\n\t[OrderStockId] [uniqueidentifier] NOT NULL,\r\n CONSTRAINT [PK_SalefactorOrderStock] PRIMARY KEY CLUSTERED\r\n(\r\n\t[SalefactorOrderStockId] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
	        ExecuteCommand(sql);
			// Keyed on the int SaleFactorToVisitorId. Porsant is decimal(18,2) and PorsantPrice is
			// decimal(18,0); both are NOT NULL with no default.
			sql = "CREATE TABLE [ArgessBkp].[SaleFactorToVisitor](\r\n\t[SaleFactorToVisitorId] [int]  NOT NULL,\r\n\t[VisitorID] [int] NULL,\r\n\t[SaleFactorId] [int] NULL,\r\n\t[Porsant] [decimal](18, 2) NOT NULL,\r\n\t[IsTafzil5] [bit] NULL,\r\n\t[SaleReturn] [tinyint] NULL,\r\n\t[GSaleFactorToVisitorId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[GVisitorID] [uniqueidentifier] NULL,\r\n\t[GSaleFactorId] [uniqueidentifier] NULL,\r\n\t[PorsantPrice] [decimal](18, 0) NOT NULL,\r\n CONSTRAINT [PK_SaleFactorToVisitor] PRIMARY KEY CLUSTERED\r\n(\r\n\t[SaleFactorToVisitorId] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
	        ExecuteCommand(sql);
			// The dbo version of tblChkd is not altered in this method, and this backup copy has
			// no DeletedBy or DeletedDate. It is keyed on the int ChkdID. CheckNo is non-Unicode
			// varchar(20), and ReturnToCustomerTasvie is a NOT NULL bit that an insert must
			// supply.
			sql = "CREATE TABLE [ArgessBkp].[tblChkd](\r\n\t[ChkdID] [int]  NOT NULL,\r\n\t[CheckNo] [varchar](20) NOT NULL,\r\n\t[SarDate] [char](10) NOT NULL,\r\n\t[CheckPrice] [numeric](18, 0) NOT NULL,\r\n\t[CheckFor] [nvarchar](100) NULL,\r\n\t[CheckSubject] [nvarchar](100) NULL,\r\n\t[DaryaftDate] [char](10) NOT NULL,\r\n\t[OperID] [int] NULL,\r\n\t[OperKind] [tinyint] NULL,\r\n\t[CheckStatus] [char](1) NULL,\r\n\t[HesabNo] [nvarchar](20) NULL,\r\n\t[BranchName] [nvarchar](50) NULL,\r\n\t[CashID] [int] NULL,\r\n\t[ParID] [int] NULL,\r\n\t[DarJarID] [int] NULL,\r\n\t[DarJarDate] [nvarchar](10) NULL,\r\n\t[BackNumber] [nvarchar](10) NULL,\r\n\t[VosolDate] [nvarchar](10) NULL,\r\n\t[AccountId] [int] NULL,\r\n\t[NaghdDate] [nvarchar](10) NULL,\r\n\t[VakhastFromBankDate] [nvarchar](10) NULL,\r\n\t[VakhastFromCustomerDate] [nvarchar](10) NULL,\r\n\t[ReturnToCustomerDate] [nvarchar](10) NULL,\r\n\t[SubDetailId_Dar] [int] NULL,\r\n\t[SubDetailId_Par] [int] NULL,\r\n\t[GChkdID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[GOperID] [uniqueidentifier] NULL,\r\n\t[GCashID] [uniqueidentifier] NULL,\r\n\t[GParID] [uniqueidentifier] NULL,\r\n\t[GDarJarID] [uniqueidentifier] NULL,\r\n\t[GAccountId] [uniqueidentifier] NULL,\r\n\t[GSubDetailId_Par] [uniqueidentifier] NULL,\r\n\t[GSubDetailId_Dar] [uniqueidentifier] NULL,\r\n\t[ReturnFromCustomerDate] [nvarchar](10) NULL,\r\n\t[ReturnToCustomerTasvie] [bit] NOT NULL,\r\n CONSTRAINT [PK_tblChkd] PRIMARY KEY CLUSTERED\r\n(\r\n\t[ChkdID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
	        ExecuteCommand(sql);
			// Keyed on GDaryaftID and already holds DeletedBy and DeletedDate. FishNo is created
			// as nvarchar(100), and Description as nvarchar(150) until the batch near the end.
			sql = "CREATE TABLE [ArgessBkp].[tblDaryaft](\r\n\t[DaryaftID] [int]  NOT NULL,\r\n\t[RegDate] [char](10) NULL,\r\n\t[DaryaftNo] [nvarchar](10) NULL,\r\n\t[DaryaftDate] [nvarchar](10) NULL,\r\n\t[TotPrice] [numeric](18, 0) NULL,\r\n\t[CashPrice] [numeric](18, 0) NULL,\r\n\t[Description] [nvarchar](150) NULL,\r\n\t[FishPrice] [numeric](18, 0) NULL,\r\n\t[FishNo] [nvarchar](100) NULL,\r\n\t[DaryaftKind] [nvarchar](10) NULL,\r\n\t[FinancialYear] [int] NULL,\r\n\t[CurrencyPriceNaghd] [money] NULL,\r\n\t[CurrencyRateNaghd] [money] NULL,\r\n\t[CurrencyPriceBank] [money] NULL,\r\n\t[CurrencyRateBank] [money] NULL,\r\n\t[AtfNo] [nvarchar](10) NULL,\r\n\t[GDaryaftID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[GCashID] [uniqueidentifier] NULL,\r\n\t[GBankID] [uniqueidentifier] NULL,\r\n\t[GCurrencyTypeIDNaghd] [uniqueidentifier] NULL,\r\n\t[GCurrencyTypeIDBank] [uniqueidentifier] NULL,\r\n\t[GSanadID] [uniqueidentifier] NULL,\r\n\t[OtherGAccID] [uniqueidentifier] NULL,\r\n\t[OtherGTafzilID] [uniqueidentifier] NULL,\r\n\t[OtherGTafzilID5] [uniqueidentifier] NULL,\r\n\t[OtherGTafzilID6] [uniqueidentifier] NULL,\r\n\t[SentStatusCode] [int] NULL,\r\n\t[DeletedBy] [uniqueidentifier] NULL,\r\n\t[DeletedDate] [nvarchar](10) NULL,\r\n CONSTRAINT [PK_tblDaryaft] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GDaryaftID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
	        ExecuteCommand(sql);
			// An ALTER COLUMN that states neither NULL nor NOT NULL gets its nullability from the
			// session's ANSI_NULL_DFLT settings. With ANSI_NULL_DFLT_ON, FishNo stays nullable as
			// created.
			sql = "ALTER TABLE [ArgessBkp].[tblDaryaft] ALTER COLUMN FishNo nvarchar(100)";
	        ExecuteCommand(sql);
			// Unlike the backup tblDaryaft and tblReceiptStock, this table is keyed on the int
			// OrderStockID, so GOrderStockID values may repeat. OrderStockDate and RegDate are
			// fixed-width nchar(10). CreatedDate, LastUpdatedDate, OkDate, FinancialYear and
			// CreateBySaleFactor are NOT NULL. CreatedBy, LastUpdatedBy and OkBy are int here,
			// while their G-prefixed partners are GUIDs.
			sql = "CREATE TABLE [ArgessBkp].[tblOrderStock](\r\n\t[OrderStockID] [int]  NOT NULL,\r\n\t[OrderStockNo] [nvarchar](10) NULL,\r\n\t[OrderStockDate] [nchar](10) NOT NULL,\r\n\t[OrderStockDesc] [nvarchar](150) NULL,\r\n\t[RegDate] [nchar](10) NOT NULL,\r\n\t[FinancialYear] [int] NOT NULL,\r\n\t[CreatedBy] [int] NULL,\r\n\t[CreatedDate] [char](10) NOT NULL,\r\n\t[LastUpdatedBy] [int] NULL,\r\n\t[LastUpdatedDate] [char](10) NOT NULL,\r\n\t[OkBy] [int] NULL,\r\n\t[OkDate] [char](10) NOT NULL,\r\n\t[FinalStatusCode] [int] NULL,\r\n\t[OrderKindCode] [int] NULL,\r\n\t[GOrderStockID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[GTafzilID5] [uniqueidentifier] NULL,\r\n\t[GTafzilID6] [uniqueidentifier] NULL,\r\n\t[GTafzilID] [uniqueidentifier] NULL,\r\n\t[GInvID] [uniqueidentifier] NULL,\r\n\t[GSanadID] [uniqueidentifier] NULL,\r\n\t[GBillStockId] [uniqueidentifier] NULL,\r\n\t[GInvAccId] [uniqueidentifier] NULL,\r\n\t[GInvTafzil4ID] [uniqueidentifier] NULL,\r\n\t[GInvTafzil5ID] [uniqueidentifier] NULL,\r\n\t[GInvTafzil6ID] [uniqueidentifier] NULL,\r\n\t[GCreatedBy] [uniqueidentifier] NULL,\r\n\t[GLastUpdatedBy] [uniqueidentifier] NULL,\r\n\t[GOkBy] [uniqueidentifier] NULL,\r\n\t[OrderStockDesc1] [nvarchar](500) NULL,\r\n\t[OrderStockDesc2] [nvarchar](500) NULL,\r\n\t[OrderStockDesc3] [nvarchar](500) NULL,\r\n\t[OrderStockDesc4] [nvarchar](500) NULL,\r\n\t[OrderStockDesc5] [nvarchar](500) NULL,\r\n\t[GReturnBuyAccID] [uniqueidentifier] NULL,\r\n\t[SendSMSCheck] [bit] NULL,\r\n\t[TahvilGirande] [nvarchar](200) NULL,\r\n\t[TahvilDahande] [nvarchar](200) NULL,\r\n\t[OrderStockTime] [nvarchar](5) NULL,\r\n\t[GOrderTransfersID] [uniqueidentifier] NULL,\r\n\t[GPreFactorID] [uniqueidentifier] NULL,\r\n\t[AtfNo] [nvarchar](10) NULL,\r\n\t[GSaleRequestID] [uniqueidentifier] NULL,\r\n\t[SentStatusCode] [int] NULL,\r\n\t[GSaleFactorMasterId] [uniqueidentifier] NULL,\r\n\t[CreateBySaleFactor] [bit] NOT NULL,\r\n\t[DeletedBy] [uniqueidentifier] NULL,\r\n\t[DeletedDate] [nvarchar](10) NULL,\r\n CONSTRAINT [PK_tblOrderStock] PRIMARY KEY CLUSTERED\r\n(\r\n\t[OrderStockID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
	        ExecuteCommand(sql);
			// Keyed on the int OrderStockItemsID. OrderStockID and GOrderStockID are both nullable
			// and not linked by any constraint to the backup tblOrderStock. IsAward is the only
			// NOT NULL column besides the keys.
			sql = "CREATE TABLE [ArgessBkp].[tblOrderStockItems](\r\n\t[OrderStockItemsID] [int]  NOT NULL,\r\n\t[OrderStockID] [int] NULL,\r\n\t[KalaID] [int] NULL,\r\n\t[Quantityv1] [decimal](18, 4) NULL,\r\n\t[UnitPrice] [decimal](18, 0) NULL,\r\n\t[AccID] [int] NULL,\r\n\t[SubDetailID5] [int] NULL,\r\n\t[SubDetailID6] [int] NULL,\r\n\t[QualityCode] [int] NULL,\r\n\t[RadyabiNo] [nvarchar](20) NULL,\r\n\t[SefareshNo] [nvarchar](20) NULL,\r\n\t[GOrderStockItemsID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[GOrderStockID] [uniqueidentifier] NULL,\r\n\t[GKalaID] [uniqueidentifier] NULL,\r\n\t[GQualityCode] [uniqueidentifier] NULL,\r\n\t[GSubDetailID5] [uniqueidentifier] NULL,\r\n\t[GSubDetailID6] [uniqueidentifier] NULL,\r\n\t[GAccID] [uniqueidentifier] NULL,\r\n\t[GKalaSecUnitID] [uniqueidentifier] NULL,\r\n\t[SecUnitQuantity] [decimal](18, 4) NULL,\r\n\t[GSubDetailID] [uniqueidentifier] NULL,\r\n\t[IsAward] [bit] NOT NULL,\r\n CONSTRAINT [PK_tblOrderStockItems] PRIMARY KEY CLUSTERED\r\n(\r\n\t[OrderStockItemsID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
	        ExecuteCommand(sql);
			// Keyed on the int PardakhtID. SentStatusCode is bit here, unlike int in the other
			// backup tables, so any nonzero value stored is kept as 1: inserting 2 reads back as
			// 1. pNO and PardakhtNo are char(10) and padded with trailing spaces.
			sql = "CREATE TABLE [ArgessBkp].[tblPardakht](\r\n\t[PardakhtID] [int]  NOT NULL,\r\n\t[RegDate] [char](10) NULL,\r\n\t[PardakhtNo] [char](10) NULL,\r\n\t[PardakhtDate] [char](10) NULL,\r\n\t[TotPrice] [numeric](18, 0) NULL,\r\n\t[CashPrice] [numeric](18, 0) NULL,\r\n\t[Description] [nvarchar](100) NULL,\r\n\t[PardakhtKind] [char](10) NULL,\r\n\t[BankPrice] [numeric](18, 0) NULL,\r\n\t[PeygiriNo] [nvarchar](100) NULL,\r\n\t[pNO] [char](10) NULL,\r\n\t[FinancialYear] [int] NULL,\r\n\t[CurrencyPriceNaghd] [money] NULL,\r\n\t[CurrencyRateNaghd] [money] NULL,\r\n\t[CurrencyPriceBank] [money] NULL,\r\n\t[CurrencyRateBank] [money] NULL,\r\n\t[AtfNo] [nvarchar](10) NULL,\r\n\t[GPardakhtID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[GCashID] [uniqueidentifier] NULL,\r\n\t[GBankID] [uniqueidentifier] NULL,\r\n\t[GCurrencyTypeIDNaghd] [uniqueidentifier] NULL,\r\n\t[GCurrencyTypeIDBank] [uniqueidentifier] NULL,\r\n\t[GSanadID] [uniqueidentifier] NULL,\r\n\t[OtherGAccID] [uniqueidentifier] NULL,\r\n\t[OtherGTafzilID] [uniqueidentifier] NULL,\r\n\t[OtherGTafzilID5] [uniqueidentifier] NULL,\r\n\t[OtherGTafzilID6] [uniqueidentifier] NULL,\r\n\t[SentStatusCode] [bit] NULL,\r\n\t[DeletedBy] [uniqueidentifier] NULL,\r\n\t[DeletedDate] [nvarchar](10) NULL,\r\n CONSTRAINT [PK_tblPardakht] PRIMARY KEY CLUSTERED\r\n(\r\n\t[PardakhtID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
	        ExecuteCommand(sql);
			// Keyed on GReceiptStockID. ReceiptStockNo and ReceiptStockDate are NOT NULL
			// nchar(10). ReceiptStockDesc starts at 150 characters and becomes 500 in the batch
			// near the end.
			sql = "CREATE TABLE [ArgessBkp].[tblReceiptStock](\r\n\t[ReceiptStockID] [int]  NOT NULL,\r\n\t[ReceiptStockNo] [nchar](10) NOT NULL,\r\n\t[ReceiptStockDate] [nchar](10) NOT NULL,\r\n\t[ReceiptStockDesc] [nvarchar](150) NULL,\r\n\t[RegDate] [nchar](10) NOT NULL,\r\n\t[FinancialYear] [int] NOT NULL,\r\n\t[CreatedDate] [char](10) NOT NULL,\r\n\t[LastUpdatedDate] [char](10) NOT NULL,\r\n\t[OkDate] [char](10) NOT NULL,\r\n\t[FinalStatusCode] [int] NULL,\r\n\t[AtfNo] [nvarchar](10) NULL,\r\n\t[OtherCost] [decimal](18, 0) NULL,\r\n\t[Discount] [decimal](18, 0) NULL,\r\n\t[ReciveKindCode] [int] NULL,\r\n\t[Tax] [decimal](18, 0) NULL,\r\n\t[GReceiptStockID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[GInvID] [uniqueidentifier] NULL,\r\n\t[GCustID] [uniqueidentifier] NULL,\r\n\t[GCreatedBy] [uniqueidentifier] NULL,\r\n\t[GLastUpdatedBy] [uniqueidentifier] NULL,\r\n\t[GOkBy] [uniqueidentifier] NULL,\r\n\t[GFinalStatusCode] [uniqueidentifier] NULL,\r\n\t[GTransferId] [uniqueidentifier] NULL,\r\n\t[GMoinId] [uniqueidentifier] NULL,\r\n\t[GTafzil5Id] [uniqueidentifier] NULL,\r\n\t[GTafzil6Id] [uniqueidentifier] NULL,\r\n\t[GAccId] [uniqueidentifier] NULL,\r\n\t[GInvTafzilId] [uniqueidentifier] NULL,\r\n\t[GInvTafzilId5] [uniqueidentifier] NULL,\r\n\t[GInvTafzilId6] [uniqueidentifier] NULL,\r\n\t[GBillStockID] [uniqueidentifier] NULL,\r\n\t[GReciveKindCode] [uniqueidentifier] NULL,\r\n\t[GSanadID] [uniqueidentifier] NULL,\r\n\t[ReceiptStockDesc1] [nvarchar](500) NULL,\r\n\t[ReceiptStockDesc2] [nvarchar](500) NULL,\r\n\t[ReceiptStockDesc3] [nvarchar](500) NULL,\r\n\t[ReceiptStockDesc4] [nvarchar](500) NULL,\r\n\t[ReceiptStockDesc5] [nvarchar](500) NULL,\r\n\t[TahvilGirande] [nvarchar](200) NULL,\r\n\t[TahvilDahande] [nvarchar](200) NULL,\r\n\t[ReceiptStockTime] [nvarchar](5) NULL,\r\n\t[GCurrencyTypeID] [uniqueidentifier] NULL,\r\n\t[CurrencyRate] [money] NULL,\r\n\t[GOrderStockID] [uniqueidentifier] NULL,\r\n\t[IsLegal] [bit] NULL,\r\n\t[MashmolKindCode] [int] NULL,\r\n\t[SentStatusCode] [int] NULL,\r\n\t[GPardakhtID] [uniqueidentifier] NULL,\r\n\t[DeletedBy] [uniqueidentifier] NULL,\r\n\t[DeletedDate] [nvarchar](10) NULL,\r\n CONSTRAINT [PK_tblReceiptStock] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GReceiptStockID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
	        ExecuteCommand(sql);
			// Appends five nullable columns with the same shape as the five added to the backup
			// SaleFactorMaster: one decimal(18,0) amount followed by four GUIDs.
			sql = "ALTER TABLE [ArgessBkp].[tblReceiptStock] ADD\r\n\tPishPardakhtPrice decimal(18, 0) NULL,\r\n\tGPishPardakhtAccId uniqueidentifier NULL,\r\n\tGPishPardakhtTafzilId uniqueidentifier NULL,\r\n\tGPishPardakhtTafzilId5 uniqueidentifier NULL,\r\n\tGPishPardakhtTafzilId6 uniqueidentifier NULL";
	        ExecuteCommand(sql);
			// Keyed on the int ReceiptStockItemID. UnitPrice is decimal(18,6), and DiscountPercent
			// is decimal(18,2). VATPrice, DiscountPrice, DiscountPercent, IsAward, CurrencyPrice,
			// QualityCode and GInvId are NOT NULL with no default.
			sql = "CREATE TABLE [ArgessBkp].[tblReceiptStockItem](\r\n\t[ReceiptStockItemID] [int]  NOT NULL,\r\n\t[QualityCode] [tinyint] NOT NULL,\r\n\t[Quantityv1] [decimal](18, 4) NULL,\r\n\t[UnitPrice] [decimal](18, 6) NULL,\r\n\t[OtherCost] [decimal](18, 0) NULL,\r\n\t[RadyabiNo] [nvarchar](20) NULL,\r\n\t[SefareshNo] [nvarchar](20) NULL,\r\n\t[GReceiptStockItemID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[GReceiptStockID] [uniqueidentifier] NULL,\r\n\t[GKalaID] [uniqueidentifier] NULL,\r\n\t[GKalaSecUnitID] [uniqueidentifier] NULL,\r\n\t[SecUnitQuantity] [decimal](18, 4) NULL,\r\n\t[VATPrice] [decimal](18, 0) NOT NULL,\r\n\t[Descript] [nvarchar](150) NULL,\r\n\t[DiscountPercent] [decimal](18, 2) NOT NULL,\r\n\t[DiscountPrice] [decimal](18, 0) NOT NULL,\r\n\t[GAccID] [uniqueidentifier] NULL,\r\n\t[GSubDetailID] [uniqueidentifier] NULL,\r\n\t[GSubDetailID5] [uniqueidentifier] NULL,\r\n\t[GSubDetailID6] [uniqueidentifier] NULL,\r\n\t[IsAward] [bit] NOT NULL,\r\n\t[CurrencyPrice] [money] NOT NULL,\r\n\t[GInvId] [uniqueidentifier] NOT NULL,\r\n CONSTRAINT [PK_tblReceiptStockItem] PRIMARY KEY CLUSTERED\r\n(\r\n\t[ReceiptStockItemID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
	        ExecuteCommand(sql);
			// Appends three nullable GUID columns after GInvId, so they are the last three columns
			// of the table.
			sql = "ALTER TABLE [ArgessBkp].[tblReceiptStockItem] ADD\r\n\tGKalaOrderID uniqueidentifier NULL,\r\n\tGFOPayKalaID uniqueidentifier NULL,\r\n\tGFOPayMahmolehID uniqueidentifier NULL";
	        ExecuteCommand(sql);
			// Keyed on GSanadID. SanadMosalsal and OperKind are NOT NULL. CreatedBy, LastUpdatedBy
			// and OkBy are GUIDs here, whereas the same names are int in the backup tblOrderStock.
			sql = "CREATE TABLE [ArgessBkp].[tblSanad](\r\n\t[SanadID] [int]  NOT NULL,\r\n\t[SanadNo] [char](10) NOT NULL,\r\n\t[SanadDate] [char](10) NOT NULL,\r\n\t[SanadDesc] [nvarchar](1000) NULL,\r\n\t[OperKind] [tinyint] NOT NULL,\r\n\t[OperID] [int] NULL,\r\n\t[Status] [char](1) NULL,\r\n\t[CreatedDate] [char](10) NULL,\r\n\t[LastUpdatedDate] [char](10) NULL,\r\n\t[OkDate] [char](10) NULL,\r\n\t[FinancialYear] [int] NULL,\r\n\t[CompanyYearID] [int] NULL,\r\n\t[ZamimeCount] [nvarchar](50) NULL,\r\n\t[GOperID] [uniqueidentifier] NULL,\r\n\t[GSanadID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[CreatedBy] [uniqueidentifier] NULL,\r\n\t[LastUpdatedBy] [uniqueidentifier] NULL,\r\n\t[OkBy] [uniqueidentifier] NULL,\r\n\t[SanadMosalsal] [int] NOT NULL,\r\n\t[DeletedBy] [uniqueidentifier] NULL,\r\n\t[DeletedDate] [nvarchar](10) NULL,\r\n CONSTRAINT [PK_tblSanad] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GSanadID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
	        ExecuteCommand(sql);
			// Keyed on GSanadradID. GGSanadradID is a separate NOT NULL uniqueidentifier with no
			// default, so an insert must supply it too. Debit, Credit and AccKind are NOT NULL,
			// and Debit and Credit hold whole numbers only. Description starts at 500 characters.
			sql = "CREATE TABLE [ArgessBkp].[tblSanadrad](\r\n\t[SanadradID] [int]  NOT NULL,\r\n\t[Debit] [numeric](18, 0) NOT NULL,\r\n\t[Credit] [numeric](18, 0) NOT NULL,\r\n\t[AccKind] [tinyint] NOT NULL,\r\n\t[SerialId] [int] NULL,\r\n\t[Description] [nvarchar](500) NULL,\r\n\t[CurrencyPrice] [money] NULL,\r\n\t[CurrencyRate] [money] NULL,\r\n\t[GSanadradID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[GGSanadradID] [uniqueidentifier] NOT NULL,\r\n\t[GAccID] [uniqueidentifier] NULL,\r\n\t[GSanadID] [uniqueidentifier] NULL,\r\n\t[GSubDetailID] [uniqueidentifier] NULL,\r\n\t[GSubDetailID5] [uniqueidentifier] NULL,\r\n\t[GSubDetailID6] [uniqueidentifier] NULL,\r\n\t[GCurrencyTypeID] [uniqueidentifier] NULL,\r\n\t[GSerialId] [uniqueidentifier] NULL,\r\n\t[GSubDetailIDVAT] [uniqueidentifier] NULL,\r\n\t[VATKind] [int] NULL,\r\n\t[MashmolKind] [int] NULL,\r\n CONSTRAINT [PK_tblSanadrad_1] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GSanadradID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
	        ExecuteCommand(sql);
			// CreatedDate here is datetime, while the other backup tables keep CreatedDate as a
			// ten-character string. A string inserted here must therefore convert to a valid
			// datetime, or the insert fails.
			sql = "ALTER TABLE [ArgessBkp].[tblSanadrad] ADD CreatedBy uniqueidentifier NULL, CreatedDate datetime NULL";
	        ExecuteCommand(sql);
			// Restates SanadDesc at the nvarchar(1000) width it was created with. As with FishNo,
			// its nullability comes from the session's default-nullability setting.
			sql = "ALTER TABLE [ArgessBkp].[tblSanad] ALTER COLUMN SanadDesc nvarchar(1000)";
	        ExecuteCommand(sql);
			// Widens the backup tblSanadrad Description from 500 to 1000 characters. This must
			// follow the CREATE of that table.
			sql = "ALTER TABLE [ArgessBkp].[tblSanadrad] ALTER COLUMN [Description] nvarchar(1000)";
	        ExecuteCommand(sql);
			// Seven ALTER COLUMN statements go to SQL Server as one batch in a single
			// ExecuteCommand call, separated only by line breaks, and run in the order written.
			// The resulting widths are: ReceiptStockDesc from 150 to 500, SaleFactorDesc unchanged
			// at 500, both pDescription columns from 100 to 500, Description on tblPardakht from
			// 100 to 500 and on tblDaryaft from 150 to 500, and OrderStockDesc from 150 to 500.
			// All seven tables are created above, so this batch must stay after them.
			sql = "ALTER TABLE ArgessBkp.tblReceiptStock ALTER COLUMN ReceiptStockDesc nvarchar(500)\r\nALTER TABLE ArgessBkp.SaleFactorMaster ALTER COLUMN SaleFactorDesc nvarchar(500)\r\nALTER TABLE ArgessBkp.PardakhtDetail ALTER COLUMN [pDescription] nvarchar(500)\r\nALTER TABLE ArgessBkp.tblPardakht ALTER COLUMN [Description] nvarchar(500)\r\nALTER TABLE ArgessBkp.DaryaftDetail ALTER COLUMN [pDescription] nvarchar(500)\r\nALTER TABLE ArgessBkp.tblOrderStock ALTER COLUMN [OrderStockDesc] nvarchar(500)\r\nALTER TABLE ArgessBkp.tblDaryaft ALTER COLUMN [Description] nvarchar(500)";
	        ExecuteCommand(sql);
			// Adding a NOT NULL column with a named DEFAULT of 0 gives any existing row 0, and any
			// later insert that leaves the column out also gets 0. Default constraint names share
			// the schema's name space, so DF_pd_ArticleTypeCode must differ from every other
			// object name in ArgessBkp.
			sql = "ALTER TABLE ArgessBkp.PardakhtDetail ADD ArticleTypeCode int NOT NULL CONSTRAINT DF_pd_ArticleTypeCode DEFAULT 0";
	        ExecuteCommand(sql);
			// Same rule as the previous step, with DF_Sr_ArticleTypeCode as the name. This is the
			// final step, so ArticleTypeCode becomes the last column of the backup tblSanadrad,
			// after CreatedBy and CreatedDate.
			sql = "ALTER TABLE [ArgessBkp].[tblSanadrad] ADD ArticleTypeCode int NOT NULL CONSTRAINT DF_Sr_ArticleTypeCode DEFAULT 0";
	        ExecuteCommand(sql);
		}
    }
}
