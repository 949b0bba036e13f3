/*
 * Adds nullable DeletedBy (uniqueidentifier) and DeletedDate (nvarchar(10)) columns to seven dbo
 * tables. It then creates an ArgessBkp schema and builds tables in it with names that match those
 * tables and their related detail tables. Every statement is a literal string passed to
 * ExecuteCommand one after another, with no parameters and nothing read back. Order is what holds
 * it together: the schema must exist before any [ArgessBkp] table is created, and each ALTER on a
 * backup table must follow that table's CREATE. None of the backup tables has an IDENTITY column
 * or a NEWID default, so every key value, int or GUID, has to be supplied by whatever inserts
 * rows.
 */
using System.Data.SqlTypes;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs the whole script top to bottom with no branching, existence checks, try/catch or
        /// transaction of its own, so what happens after a failing statement depends entirely on
        /// ExecuteCommand. Each statement can succeed only once per database. On a second run SQL
        /// Server rejects the CREATE SCHEMA, every CREATE TABLE and every ADD of a column that
        /// already exists, so the method is meant to run against a database that has none of these
        /// objects yet.
        /// </summary>
        private void Alter_Tables_For_ADD_DeletedBy()
        {
            // SQL Server requires CREATE SCHEMA to be the only statement in its batch, which is
            // why it is sent alone rather than joined to the ALTERs that follow. It must succeed
            // before any [ArgessBkp].[...] CREATE TABLE below, or every one of those fails with an
            // unknown schema.
            var str = "CREATE SCHEMA ArgessBkp";
            ExecuteCommand(str);

            // Both added columns are nullable, so SQL Server can add them to a table that already
            // holds rows without a default, and existing rows get NULL in both. DeletedDate uses
            // the same nvarchar(10) string type these tables use for other date columns, for
            // example a ten-character value like the one in CreatedDate. A longer string does not
            // fit.
            str =
                "ALTER TABLE dbo.tblCustomer ADD DeletedBy uniqueidentifier NULL, DeletedDate nvarchar(10) NULL";
            ExecuteCommand(str);

            // Each table gets its own ALTER statement. SQL Server adds both columns of one
            // statement together or neither, so a table that already has DeletedBy makes only its
            // own statement fail, and the other tables are unaffected by it.
            str =
                "ALTER TABLE dbo.tblSanad ADD DeletedBy uniqueidentifier NULL, DeletedDate nvarchar(10) NULL";
            ExecuteCommand(str);

            str =
                "ALTER TABLE dbo.tblDaryaft ADD DeletedBy uniqueidentifier NULL, DeletedDate nvarchar(10) NULL";
            ExecuteCommand(str);

            str =
                "ALTER TABLE dbo.tblPardakht ADD DeletedBy uniqueidentifier NULL, DeletedDate nvarchar(10) NULL";
            ExecuteCommand(str);

            str =
                "ALTER TABLE dbo.tblReceiptStock ADD DeletedBy uniqueidentifier NULL, DeletedDate nvarchar(10) NULL";
            ExecuteCommand(str);

            str =
                "ALTER TABLE dbo.tblOrderStock ADD DeletedBy uniqueidentifier NULL, DeletedDate nvarchar(10) NULL";
            ExecuteCommand(str);

            // The [ArgessBkp] definitions of all seven tables altered here also end in DeletedBy
            // and DeletedDate. A row carrying these two values therefore has matching columns on
            // the backup side. The detail tables created below have no such pair.
            str =
                "ALTER TABLE dbo.SaleFactorMaster ADD DeletedBy uniqueidentifier NULL, DeletedDate nvarchar(10) NULL";
            ExecuteCommand(str);


            // The clustered primary key is on GCustomerID, not the int CustomerID. CustomerID has
            // no IDENTITY, so both ids must come from the insert. ROWGUIDCOL only marks the GUID
            // column and adds no default value. Constraint names such as PK_tblCustomer only need
            // to be unique within the ArgessBkp schema, so they can repeat names used in another
            // schema.
            str =
                @"CREATE TABLE [ArgessBkp].[tblCustomer](
	[CustomerID] [int] NOT NULL,
	[CustNo] [nvarchar](20) NOT NULL,
	[CustName] [nvarchar](100) NOT NULL,
	[Address] [nvarchar](250) NULL,
	[Phone] [nvarchar](100) NULL,
	[Mobile] [nvarchar](100) NULL,
	[FaxNo] [varchar](50) NULL,
	[SubDetailID] [int] NULL,
	[Status] [char](1) NULL,
	[SaleStatus] [tinyint] NOT NULL,
	[EshterakNo] [nvarchar](50) NULL,
	[Credit] [numeric](18, 0) NOT NULL,
	[CompanyName] [nvarchar](50) NULL,
	[EconomNo] [nvarchar](50) NULL,
	[RegistNo] [nvarchar](50) NULL,
	[PostCode] [nvarchar](50) NULL,
	[ProvinceID] [int] NULL,
	[CityID] [int] NULL,
	[Email] [nvarchar](50) NULL,
	[WebSite] [nvarchar](50) NULL,
	[CustDesc] [nvarchar](500) NULL,
	[CityTelCode] [nvarchar](10) NULL,
	[CreditChkd] [numeric](18, 0) NULL,
	[Semat] [nvarchar](50) NULL,
	[UserCount] [int] NULL,
	[CallStatus] [tinyint] NULL,
	[Ranking] [tinyint] NULL,
	[CallWithEmailSend] [bit] NULL,
	[CallWithTel] [bit] NULL,
	[CallWithFax] [bit] NULL,
	[CallWithLetter] [bit] NULL,
	[CrmIndustryID] [int] NULL,
	[CustTypeCode] [tinyint] NULL,
	[CreatedBy] [nvarchar](100) NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[LastUpdatedBy] [nvarchar](100) NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[KnowModeID] [int] NULL,
	[CampainID] [int] NULL,
	[uID] [varchar](10) NULL,
	[GCampainID] [uniqueidentifier] NULL,
	[GKnowModeID] [uniqueidentifier] NULL,
	[GCrmIndustryID] [uniqueidentifier] NULL,
	[GProvinceID] [uniqueidentifier] NULL,
	[GCityID] [uniqueidentifier] NULL,
	[GSubDetailID] [uniqueidentifier] NULL,
	[GCustomerID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[NationalID] [nvarchar](50) NULL,
	[GEshterakTypeID] [uniqueidentifier] NULL,
	[PreName] [nvarchar](50) NULL,
	[GRouteID] [uniqueidentifier] NULL,
	[GAreaGeoghrafiID] [uniqueidentifier] NULL,
	[BirthDate] [nvarchar](10) NULL,
	[SentStatusCode] [int] NULL,
	[RegisterDate] [datetime] NOT NULL,
	[VisitPriod] [int] NOT NULL,
	[WebShopID] [int] NULL,
	[DeletedBy] [uniqueidentifier] NULL,
	[DeletedDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_tblCustomer] PRIMARY KEY CLUSTERED
(
	[GCustomerID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(str);

            // The key here is the int DaryaftDetailID, not the GUID. With IGNORE_DUP_KEY = OFF, an
            // insert repeating an existing DaryaftDetailID fails even when its GDaryaftDetailID
            // differs. Price is decimal(18,0), so it holds whole numbers only.
            str =
                @"CREATE TABLE [ArgessBkp].[DaryaftDetail](
	[DaryaftDetailID] [int] NOT NULL,
	[Price] [decimal](18, 0) NOT NULL,
	[CurrencyPrice] [money] NULL,
	[CurrencyRate] [money] NULL,
	[pDescription] [nvarchar](100) NULL,
	[GDaryaftDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GDaryaftID] [uniqueidentifier] NULL,
	[GAccID] [uniqueidentifier] NULL,
	[GTafzilID] [uniqueidentifier] NULL,
	[GTafzilID5] [uniqueidentifier] NULL,
	[GTafzilID6] [uniqueidentifier] NULL,
	[GCurrencyTypeID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_DaryaftDetail] PRIMARY KEY CLUSTERED
(
	[DaryaftDetailID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(str);

            // Id is bigint, unlike the int keys elsewhere. Price is decimal(18,0) while
            // CurrencyPrice and CurrencyRate keep two decimals. For example, a currency amount of
            // 1234.56 stored into Price is rounded by SQL Server to 1235. PardakhtTypeCode is NOT
            // NULL with no default, so every insert must give it.
            str =
                @"CREATE TABLE [ArgessBkp].[OtherCostStock](
	[Id] [bigint]  NOT NULL,
	[RecieptStockId] [int] NULL,
	[MoinId] [int] NULL,
	[TafzilId] [int] NULL,
	[Tafzil5Id] [int] NULL,
	[Tafzil6Id] [int] NULL,
	[Description] [nvarchar](50) NULL,
	[Price] [decimal](18, 0) NOT NULL,
	[OtherCostTypeCode] [int] NULL,
	[GId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GRecieptStockId] [uniqueidentifier] NULL,
	[GMoinId] [uniqueidentifier] NULL,
	[GTafzilId] [uniqueidentifier] NULL,
	[GTafzil5Id] [uniqueidentifier] NULL,
	[GTafzil6Id] [uniqueidentifier] NULL,
	[GOtherCostStockTypeID] [uniqueidentifier] NULL,
	[PardakhtTypeCode] [tinyint] NOT NULL,
	[GCurrencyTypeID] [uniqueidentifier] NULL,
	[CurrencyPrice] [decimal](18, 2) NULL,
	[CurrencyRate] [decimal](18, 2) NULL,
 CONSTRAINT [PK_OtherCostStock] PRIMARY KEY CLUSTERED
(
	[Id] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(str);

            // Same column layout as DaryaftDetail, with Pardakht in the names. Both tables later
            // get pDescription widened to 500 in the combined statement further down. Only
            // PardakhtDetail also gets ArticleTypeCode.
            str =
                @"CREATE TABLE [ArgessBkp].[PardakhtDetail](
	[PardakhtDetailID] [int]  NOT NULL,
	[Price] [decimal](18, 0) NOT NULL,
	[CurrencyPrice] [money] NULL,
	[CurrencyRate] [money] NULL,
	[pDescription] [nvarchar](100) NULL,
	[GPardakhtDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GPardakhtID] [uniqueidentifier] NULL,
	[GAccID] [uniqueidentifier] NULL,
	[GTafzilID] [uniqueidentifier] NULL,
	[GTafzilID5] [uniqueidentifier] NULL,
	[GTafzilID6] [uniqueidentifier] NULL,
	[GCurrencyTypeID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_PardakhtDetail] PRIMARY KEY CLUSTERED
(
	[PardakhtDetailID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(str);

            // Clustered on GSaleFactorDetailID. SaleFactorDetailID is an ordinary NOT NULL int,
            // not a key. The NOT NULL money and decimal columns (UnitPrice, SecUnitPrice,
            // OtherCost, Discount, the _Koli pair, CurrencyPrice, OFFPercent, OrginalUnitPrice),
            // along with SaleType, CanChangeUnitPrice and GInvId, have no defaults, so inserts
            // must supply all of them. Quantity keeps four decimals and prices keep six, for
            // example 2.5000 units at 1000.123456.
            str =
                @"CREATE TABLE [ArgessBkp].[SaleFactorDetail](
	[GSaleFactorDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[SaleFactorDetailID] [int]  NOT NULL,
	[Quantity] [decimal](18, 4) NULL,
	[UnitPrice] [decimal](20, 6) NOT NULL,
	[SecUnitQuantity] [decimal](18, 4) NULL,
	[SecUnitPrice] [decimal](20, 6) NOT NULL,
	[OtherCost] [decimal](20, 6) NOT NULL,
	[Discount] [decimal](20, 6) NOT NULL,
	[DaryaftKindCode] [tinyint] NULL,
	[OtherCost_Koli] [decimal](20, 6) NOT NULL,
	[Discount_Koli] [decimal](20, 6) NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[SefareshNo] [nvarchar](50) NULL,
	[RadyabiNo] [nvarchar](50) NULL,
	[GSaleFactorMasterID] [uniqueidentifier] NULL,
	[GKalaID] [uniqueidentifier] NULL,
	[GKalaSecUnitID] [uniqueidentifier] NULL,
	[KalaNo] [nvarchar](50) NULL,
	[AutoAssembly] [bit] NULL,
	[Descript] [nvarchar](500) NULL,
	[SaleType] [tinyint] NOT NULL,
	[GAwardKalaID] [uniqueidentifier] NULL,
	[AwardAmount] [decimal](18, 4) NULL,
	[CanChangeUnitPrice] [bit] NOT NULL,
	[CurrencyPrice] [money] NOT NULL,
	[OFFPercent] [decimal](18, 2) NOT NULL,
	[OrginalUnitPrice] [decimal](20, 6) NOT NULL,
	[GInvId] [uniqueidentifier] NOT NULL,
	[GOrderStockID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_TSaleFactorDetail] PRIMARY KEY CLUSTERED
(
	[GSaleFactorDetailID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(str);


            // Adding OtherCostPrice after the CREATE rather than inside it places the column last
            // in the table, after GOrderStockID. It is nullable, so no default is needed. As
            // decimal(18,0), it holds whole amounts only.
            str =
                @"ALTER TABLE [ArgessBkp].[SaleFactorDetail] ADD OtherCostPrice decimal(18, 0) NULL";
            ExecuteCommand(str);


            // ElementPercent starts as decimal(5,2), whose largest value is 999.99. The ALTER two
            // statements down widens it, so the table never receives rows at the narrower type.
            str =
                @"CREATE TABLE [ArgessBkp].[SaleFactorDetailElement](
	[SaleFactorDetailElementID] [int]  NOT NULL,
	[SaleFactorDetailID] [int] NULL,
	[SaleFactorID] [int] NULL,
	[ElementID] [int] NULL,
	[CalcKindCode] [tinyint] NOT NULL,
	[ElementPercent] [decimal](5, 2) NOT NULL,
	[ElementPrice] [decimal](18, 0) NOT NULL,
	[GSaleFactorDetailElementID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GSaleFactorDetailID] [uniqueidentifier] NULL,
	[GSaleFactorID] [uniqueidentifier] NULL,
	[GElementID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_SaleFactorDetailElement] PRIMARY KEY CLUSTERED
(
	[SaleFactorDetailElementID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(str);


            // decimal(18,8) leaves 10 digits before the point and 8 after it. A percent such as
            // 9.12345678 now fits exactly, where decimal(5,2) would have rounded it to 9.12. NOT
            // NULL is restated because ALTER COLUMN replaces the full column definition. Widening
            // a column cannot truncate stored values.
            str =
                @"ALTER TABLE [ArgessBkp].[SaleFactorDetailElement] ALTER COLUMN [ElementPercent] [decimal](18, 8) NOT NULL";
            ExecuteCommand(str);


            // Follows the same pattern as SaleFactorDetailElement, but here ElementPrice and
            // ElementPercent are nullable. Only SaleFactorElementID and GSaleFactorElementID must
            // be supplied on insert.
            str =
                @"CREATE TABLE [ArgessBkp].[SaleFactorElement](
	[SaleFactorElementID] [int]  NOT NULL,
	[SaleFactorMasterID] [int] NULL,
	[SaleElementID] [int] NULL,
	[ElementPrice] [decimal](18, 0) NULL,
	[ElementPercent] [decimal](5, 2) NULL,
	[GSaleFactorElementID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GSaleFactorMasterID] [uniqueidentifier] NULL,
	[GSaleElementID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_SaleFactorElement] PRIMARY KEY CLUSTERED
(
	[SaleFactorElementID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(str);


            // Keeps two decimals but raises the integer part from 3 digits to 16. A value of
            // 1500.00, too large for decimal(5,2), now fits. NULL is restated so the column stays
            // nullable after ALTER COLUMN.
            str =
                @"ALTER TABLE [ArgessBkp].[SaleFactorElement] ALTER COLUMN [ElementPercent] [decimal](18, 2) NULL";
            ExecuteCommand(str);

            // Clustered on GSaleFactorMasterID. SaleFactorDate is char(10), so SQL Server pads a
            // shorter value with trailing spaces up to ten characters. SaleFactorTime is
            // nvarchar(5) and NOT NULL, which fits a value such as "14:30". IsLegal, SendWaysCode
            // and NeedToEdit are also NOT NULL without defaults.
            str =
                @"CREATE TABLE [ArgessBkp].[SaleFactorMaster](
	[SaleFactorMasterID] [int]  NOT NULL,
	[SaleFactorNo] [nvarchar](50) NOT NULL,
	[SaleFactorDate] [char](10) NOT NULL,
	[ReceiptTypeCode] [tinyint] NULL,
	[SaleFactorStatusCode] [tinyint] NULL,
	[TypeSaleCode] [tinyint] NULL,
	[TransferLocationCode] [tinyint] NULL,
	[MabnaKind] [tinyint] NULL,
	[AccYear] [int] NULL,
	[SaleFactorDesc] [nvarchar](500) NULL,
	[CreditDuration] [int] NULL,
	[Kosor] [decimal](18, 0) NULL,
	[DaryaftKindCode] [tinyint] NULL,
	[AtfNo] [nvarchar](50) NULL,
	[IsPersonal] [bit] NULL,
	[GSaleFactorMasterID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[Discount] [decimal](18, 0) NULL,
	[PercentDiscount] [decimal](18, 0) NULL,
	[GBranchID] [uniqueidentifier] NULL,
	[GCustomerID] [uniqueidentifier] NULL,
	[GInvID] [uniqueidentifier] NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[GSubDetailID4] [uniqueidentifier] NULL,
	[GSubDetailID5] [uniqueidentifier] NULL,
	[GMabnaOperID] [uniqueidentifier] NULL,
	[GOrderStockID] [uniqueidentifier] NULL,
	[GDaryaftID] [uniqueidentifier] NULL,
	[GSanadID] [uniqueidentifier] NULL,
	[GMDaryaftAccID] [uniqueidentifier] NULL,
	[GMPorsantAccID] [uniqueidentifier] NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[OkDate] [nvarchar](10) NULL,
	[GEbtalSanadID] [uniqueidentifier] NULL,
	[SaleFactorDescript1] [nvarchar](1000) NULL,
	[GVisitorID] [uniqueidentifier] NULL,
	[SaleFactorDescript2] [nvarchar](1000) NULL,
	[SaleFactorDescript3] [nvarchar](1000) NULL,
	[SaleFactorDescript4] [nvarchar](1000) NULL,
	[SaleFactorDescript5] [nvarchar](1000) NULL,
	[ShowCustomerDebit] [bit] NULL,
	[GReceiptTypeID] [uniqueidentifier] NULL,
	[IsLegal] [bit] NOT NULL,
	[LegalNo] [nvarchar](50) NULL,
	[SendWaysCode] [tinyint] NOT NULL,
	[GTahvilGirandeID] [uniqueidentifier] NULL,
	[GCurrencyTypeID] [uniqueidentifier] NULL,
	[CurrencyRate] [money] NULL,
	[NeedToEdit] [bit] NOT NULL,
	[SentStatusCode] [int] NULL,
	[MashmolKindCode] [int] NULL,
	[SaleFactorTime] [nvarchar](5) NOT NULL,
	[GDistributorID] [uniqueidentifier] NULL,
	[DebitTafzilID5] [uniqueidentifier] NULL,
	[DebitTafzilID6] [uniqueidentifier] NULL,
	[CreditTafzilID5] [uniqueidentifier] NULL,
	[CreditTafzilID6] [uniqueidentifier] NULL,
	[DeletedBy] [uniqueidentifier] NULL,
	[DeletedDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_SaleFactorMaster] PRIMARY KEY CLUSTERED
(
	[GSaleFactorMasterID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(str);


            // One ALTER adds eleven nullable columns, after DeletedDate. SQL Server applies them
            // all or none, so a single existing name blocks the whole group. MiladiDate is
            // datetime, unlike the char(10) SaleFactorDate of the same row.
            str =
                @"ALTER TABLE [ArgessBkp].[SaleFactorMaster] ADD
	DestinationCountry nvarchar(150) NULL,
	MoameleCountry nvarchar(150) NULL,
	NamayandeEzhar nvarchar(150) NULL,
	ErsalBarCount nvarchar(50) NULL,
	HamlType nvarchar(150) NULL,
	GomrokIn nvarchar(150) NULL,
	GomrokOut nvarchar(150) NULL,
	TahvilSharayet nvarchar(150) NULL,
	ArzType nvarchar(150) NULL,
	MiladiDate datetime NULL,
	EzharnameSerial nvarchar(50) NULL";
            ExecuteCommand(str);


            // A price plus one account GUID and three tafzil GUIDs, all nullable. The same
            // five-column shape is added to tblReceiptStock under PishPardakht names further down.
            str =
                @"ALTER TABLE [ArgessBkp].[SaleFactorMaster] ADD
	PishDaryaftPrice decimal(18, 0) NULL,
	GPishDaryaftAccId uniqueidentifier NULL,
	GPishDaryaftTafzilId uniqueidentifier NULL,
	GPishDaryaftTafzilId5 uniqueidentifier NULL,
	GPishDaryaftTafzilId6 uniqueidentifier NULL";
            ExecuteCommand(str);

            // A link table made only of GUIDs. SalefactorId and OrderStockId are both NOT NULL,
            // and uniqueness is enforced only on SalefactorOrderStockId.
            str =
                @"CREATE TABLE [ArgessBkp].[SalefactorOrderStock](
	[SalefactorOrderStockId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[SalefactorId] [uniqueidentifier] NOT NULL,
	[OrderStockId] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_SalefactorOrderStock] PRIMARY KEY CLUSTERED
(
	[SalefactorOrderStockId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(str);

            // Porsant keeps two decimals, for example 2.50, while PorsantPrice is decimal(18,0)
            // and holds whole amounts, for example 12500. Both are NOT NULL with no default.
            str =
                @"CREATE TABLE [ArgessBkp].[SaleFactorToVisitor](
	[SaleFactorToVisitorId] [int]  NOT NULL,
	[VisitorID] [int] NULL,
	[SaleFactorId] [int] NULL,
	[Porsant] [decimal](18, 2) NOT NULL,
	[IsTafzil5] [bit] NULL,
	[SaleReturn] [tinyint] NULL,
	[GSaleFactorToVisitorId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GVisitorID] [uniqueidentifier] NULL,
	[GSaleFactorId] [uniqueidentifier] NULL,
	[PorsantPrice] [decimal](18, 0) NOT NULL,
 CONSTRAINT [PK_SaleFactorToVisitor] PRIMARY KEY CLUSTERED
(
	[SaleFactorToVisitorId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(str);

            // Clustered on the int ChkdID. CheckNo, SarDate, CheckPrice and DaryaftDate are
            // required, and SarDate and DaryaftDate are fixed char(10) while the other dates are
            // nvarchar(10). ReturnToCustomerTasvie is a NOT NULL bit with no default. This table
            // has no DeletedBy or DeletedDate columns.
            str =
                @"CREATE TABLE [ArgessBkp].[tblChkd](
	[ChkdID] [int]  NOT NULL,
	[CheckNo] [varchar](20) NOT NULL,
	[SarDate] [char](10) NOT NULL,
	[CheckPrice] [numeric](18, 0) NOT NULL,
	[CheckFor] [nvarchar](100) NULL,
	[CheckSubject] [nvarchar](100) NULL,
	[DaryaftDate] [char](10) NOT NULL,
	[OperID] [int] NULL,
	[OperKind] [tinyint] NULL,
	[CheckStatus] [char](1) NULL,
	[HesabNo] [nvarchar](20) NULL,
	[BranchName] [nvarchar](50) NULL,
	[CashID] [int] NULL,
	[ParID] [int] NULL,
	[DarJarID] [int] NULL,
	[DarJarDate] [nvarchar](10) NULL,
	[BackNumber] [nvarchar](10) NULL,
	[VosolDate] [nvarchar](10) NULL,
	[AccountId] [int] NULL,
	[NaghdDate] [nvarchar](10) NULL,
	[VakhastFromBankDate] [nvarchar](10) NULL,
	[VakhastFromCustomerDate] [nvarchar](10) NULL,
	[ReturnToCustomerDate] [nvarchar](10) NULL,
	[SubDetailId_Dar] [int] NULL,
	[SubDetailId_Par] [int] NULL,
	[GChkdID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GOperID] [uniqueidentifier] NULL,
	[GCashID] [uniqueidentifier] NULL,
	[GParID] [uniqueidentifier] NULL,
	[GDarJarID] [uniqueidentifier] NULL,
	[GAccountId] [uniqueidentifier] NULL,
	[GSubDetailId_Par] [uniqueidentifier] NULL,
	[GSubDetailId_Dar] [uniqueidentifier] NULL,
	[ReturnFromCustomerDate] [nvarchar](10) NULL,
	[ReturnToCustomerTasvie] [bit] NOT NULL,
 CONSTRAINT [PK_tblChkd] PRIMARY KEY CLUSTERED
(
	[ChkdID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(str);

            // The key is GDaryaftID, matching the DeletedBy and DeletedDate pair carried by this
            // master table. Description starts at nvarchar(150) and is widened to 500 later.
            str =
                @"CREATE TABLE [ArgessBkp].[tblDaryaft](
	[DaryaftID] [int]  NOT NULL,
	[RegDate] [char](10) NULL,
	[DaryaftNo] [nvarchar](10) NULL,
	[DaryaftDate] [nvarchar](10) NULL,
	[TotPrice] [numeric](18, 0) NULL,
	[CashPrice] [numeric](18, 0) NULL,
	[Description] [nvarchar](150) NULL,
	[FishPrice] [numeric](18, 0) NULL,
	[FishNo] [nvarchar](100) NULL,
	[DaryaftKind] [nvarchar](10) NULL,
	[FinancialYear] [int] NULL,
	[CurrencyPriceNaghd] [money] NULL,
	[CurrencyRateNaghd] [money] NULL,
	[CurrencyPriceBank] [money] NULL,
	[CurrencyRateBank] [money] NULL,
	[AtfNo] [nvarchar](10) NULL,
	[GDaryaftID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GCashID] [uniqueidentifier] NULL,
	[GBankID] [uniqueidentifier] NULL,
	[GCurrencyTypeIDNaghd] [uniqueidentifier] NULL,
	[GCurrencyTypeIDBank] [uniqueidentifier] NULL,
	[GSanadID] [uniqueidentifier] NULL,
	[OtherGAccID] [uniqueidentifier] NULL,
	[OtherGTafzilID] [uniqueidentifier] NULL,
	[OtherGTafzilID5] [uniqueidentifier] NULL,
	[OtherGTafzilID6] [uniqueidentifier] NULL,
	[SentStatusCode] [int] NULL,
	[DeletedBy] [uniqueidentifier] NULL,
	[DeletedDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_tblDaryaft] PRIMARY KEY CLUSTERED
(
	[GDaryaftID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(str);

            // FishNo is already created as nvarchar(100), so its length does not change. This
            // statement still has to run after the CREATE above, because the table must exist
            // first.
            str =
                @"ALTER TABLE [ArgessBkp].[tblDaryaft] ALTER COLUMN FishNo nvarchar(100)";
            ExecuteCommand(str);

            // Clustered on the int OrderStockID rather than GOrderStockID. Both int and GUID forms
            // exist for CreatedBy, LastUpdatedBy and OkBy. CreatedDate, LastUpdatedDate and OkDate
            // are char(10) NOT NULL, so every insert must give all three. CreateBySaleFactor is a
            // NOT NULL bit with no default.
            str =
                @"CREATE TABLE [ArgessBkp].[tblOrderStock](
	[OrderStockID] [int]  NOT NULL,
	[OrderStockNo] [nvarchar](10) NULL,
	[OrderStockDate] [nchar](10) NOT NULL,
	[OrderStockDesc] [nvarchar](150) NULL,
	[RegDate] [nchar](10) NOT NULL,
	[FinancialYear] [int] NOT NULL,
	[CreatedBy] [int] NULL,
	[CreatedDate] [char](10) NOT NULL,
	[LastUpdatedBy] [int] NULL,
	[LastUpdatedDate] [char](10) NOT NULL,
	[OkBy] [int] NULL,
	[OkDate] [char](10) NOT NULL,
	[FinalStatusCode] [int] NULL,
	[OrderKindCode] [int] NULL,
	[GOrderStockID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GTafzilID5] [uniqueidentifier] NULL,
	[GTafzilID6] [uniqueidentifier] NULL,
	[GTafzilID] [uniqueidentifier] NULL,
	[GInvID] [uniqueidentifier] NULL,
	[GSanadID] [uniqueidentifier] NULL,
	[GBillStockId] [uniqueidentifier] NULL,
	[GInvAccId] [uniqueidentifier] NULL,
	[GInvTafzil4ID] [uniqueidentifier] NULL,
	[GInvTafzil5ID] [uniqueidentifier] NULL,
	[GInvTafzil6ID] [uniqueidentifier] NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[OrderStockDesc1] [nvarchar](500) NULL,
	[OrderStockDesc2] [nvarchar](500) NULL,
	[OrderStockDesc3] [nvarchar](500) NULL,
	[OrderStockDesc4] [nvarchar](500) NULL,
	[OrderStockDesc5] [nvarchar](500) NULL,
	[GReturnBuyAccID] [uniqueidentifier] NULL,
	[SendSMSCheck] [bit] NULL,
	[TahvilGirande] [nvarchar](200) NULL,
	[TahvilDahande] [nvarchar](200) NULL,
	[OrderStockTime] [nvarchar](5) NULL,
	[GOrderTransfersID] [uniqueidentifier] NULL,
	[GPreFactorID] [uniqueidentifier] NULL,
	[AtfNo] [nvarchar](10) NULL,
	[GSaleRequestID] [uniqueidentifier] NULL,
	[SentStatusCode] [int] NULL,
	[GSaleFactorMasterId] [uniqueidentifier] NULL,
	[CreateBySaleFactor] [bit] NOT NULL,
	[DeletedBy] [uniqueidentifier] NULL,
	[DeletedDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_tblOrderStock] PRIMARY KEY CLUSTERED
(
	[OrderStockID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(str);

            // IsAward is the only NOT NULL column besides the key columns. Quantityv1 keeps four
            // decimals while UnitPrice is decimal(18,0).
            str =
                @"CREATE TABLE [ArgessBkp].[tblOrderStockItems](
	[OrderStockItemsID] [int]  NOT NULL,
	[OrderStockID] [int] NULL,
	[KalaID] [int] NULL,
	[Quantityv1] [decimal](18, 4) NULL,
	[UnitPrice] [decimal](18, 0) NULL,
	[AccID] [int] NULL,
	[SubDetailID5] [int] NULL,
	[SubDetailID6] [int] NULL,
	[QualityCode] [int] NULL,
	[RadyabiNo] [nvarchar](20) NULL,
	[SefareshNo] [nvarchar](20) NULL,
	[GOrderStockItemsID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GOrderStockID] [uniqueidentifier] NULL,
	[GKalaID] [uniqueidentifier] NULL,
	[GQualityCode] [uniqueidentifier] NULL,
	[GSubDetailID5] [uniqueidentifier] NULL,
	[GSubDetailID6] [uniqueidentifier] NULL,
	[GAccID] [uniqueidentifier] NULL,
	[GKalaSecUnitID] [uniqueidentifier] NULL,
	[SecUnitQuantity] [decimal](18, 4) NULL,
	[GSubDetailID] [uniqueidentifier] NULL,
	[IsAward] [bit] NOT NULL,
 CONSTRAINT [PK_tblOrderStockItems] PRIMARY KEY CLUSTERED
(
	[OrderStockItemsID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(str);

            // Clustered on the int PardakhtID. SentStatusCode is bit here but int in tblDaryaft
            // and tblOrderStock. SQL Server stores any nonzero value converted to bit as 1, so a
            // code of 2 would read back as 1.
            str =
                @"CREATE TABLE [ArgessBkp].[tblPardakht](
	[PardakhtID] [int]  NOT NULL,
	[RegDate] [char](10) NULL,
	[PardakhtNo] [char](10) NULL,
	[PardakhtDate] [char](10) NULL,
	[TotPrice] [numeric](18, 0) NULL,
	[CashPrice] [numeric](18, 0) NULL,
	[Description] [nvarchar](100) NULL,
	[PardakhtKind] [char](10) NULL,
	[BankPrice] [numeric](18, 0) NULL,
	[PeygiriNo] [nvarchar](100) NULL,
	[pNO] [char](10) NULL,
	[FinancialYear] [int] NULL,
	[CurrencyPriceNaghd] [money] NULL,
	[CurrencyRateNaghd] [money] NULL,
	[CurrencyPriceBank] [money] NULL,
	[CurrencyRateBank] [money] NULL,
	[AtfNo] [nvarchar](10) NULL,
	[GPardakhtID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GCashID] [uniqueidentifier] NULL,
	[GBankID] [uniqueidentifier] NULL,
	[GCurrencyTypeIDNaghd] [uniqueidentifier] NULL,
	[GCurrencyTypeIDBank] [uniqueidentifier] NULL,
	[GSanadID] [uniqueidentifier] NULL,
	[OtherGAccID] [uniqueidentifier] NULL,
	[OtherGTafzilID] [uniqueidentifier] NULL,
	[OtherGTafzilID5] [uniqueidentifier] NULL,
	[OtherGTafzilID6] [uniqueidentifier] NULL,
	[SentStatusCode] [bit] NULL,
	[DeletedBy] [uniqueidentifier] NULL,
	[DeletedDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_tblPardakht] PRIMARY KEY CLUSTERED
(
	[PardakhtID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(str);

            // Clustered on GReceiptStockID. ReceiptStockNo and ReceiptStockDate are nchar(10) NOT
            // NULL and padded to ten characters. ReceiptStockDesc starts at 150 and is widened to
            // 500 in the combined statement further down.
            str =
                @"CREATE TABLE [ArgessBkp].[tblReceiptStock](
	[ReceiptStockID] [int]  NOT NULL,
	[ReceiptStockNo] [nchar](10) NOT NULL,
	[ReceiptStockDate] [nchar](10) NOT NULL,
	[ReceiptStockDesc] [nvarchar](150) NULL,
	[RegDate] [nchar](10) NOT NULL,
	[FinancialYear] [int] NOT NULL,
	[CreatedDate] [char](10) NOT NULL,
	[LastUpdatedDate] [char](10) NOT NULL,
	[OkDate] [char](10) NOT NULL,
	[FinalStatusCode] [int] NULL,
	[AtfNo] [nvarchar](10) NULL,
	[OtherCost] [decimal](18, 0) NULL,
	[Discount] [decimal](18, 0) NULL,
	[ReciveKindCode] [int] NULL,
	[Tax] [decimal](18, 0) NULL,
	[GReceiptStockID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GInvID] [uniqueidentifier] NULL,
	[GCustID] [uniqueidentifier] NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[GFinalStatusCode] [uniqueidentifier] NULL,
	[GTransferId] [uniqueidentifier] NULL,
	[GMoinId] [uniqueidentifier] NULL,
	[GTafzil5Id] [uniqueidentifier] NULL,
	[GTafzil6Id] [uniqueidentifier] NULL,
	[GAccId] [uniqueidentifier] NULL,
	[GInvTafzilId] [uniqueidentifier] NULL,
	[GInvTafzilId5] [uniqueidentifier] NULL,
	[GInvTafzilId6] [uniqueidentifier] NULL,
	[GBillStockID] [uniqueidentifier] NULL,
	[GReciveKindCode] [uniqueidentifier] NULL,
	[GSanadID] [uniqueidentifier] NULL,
	[ReceiptStockDesc1] [nvarchar](500) NULL,
	[ReceiptStockDesc2] [nvarchar](500) NULL,
	[ReceiptStockDesc3] [nvarchar](500) NULL,
	[ReceiptStockDesc4] [nvarchar](500) NULL,
	[ReceiptStockDesc5] [nvarchar](500) NULL,
	[TahvilGirande] [nvarchar](200) NULL,
	[TahvilDahande] [nvarchar](200) NULL,
	[ReceiptStockTime] [nvarchar](5) NULL,
	[GCurrencyTypeID] [uniqueidentifier] NULL,
	[CurrencyRate] [money] NULL,
	[GOrderStockID] [uniqueidentifier] NULL,
	[IsLegal] [bit] NULL,
	[MashmolKindCode] [int] NULL,
	[SentStatusCode] [int] NULL,
	[GPardakhtID] [uniqueidentifier] NULL,
	[DeletedBy] [uniqueidentifier] NULL,
	[DeletedDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_tblReceiptStock] PRIMARY KEY CLUSTERED
(
	[GReceiptStockID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(str);

            // The same five nullable columns as the PishDaryaft group on SaleFactorMaster. They
            // are added in one statement, so they are added together or not at all.
            str =
                @"ALTER TABLE [ArgessBkp].[tblReceiptStock] ADD
	PishPardakhtPrice decimal(18, 0) NULL,
	GPishPardakhtAccId uniqueidentifier NULL,
	GPishPardakhtTafzilId uniqueidentifier NULL,
	GPishPardakhtTafzilId5 uniqueidentifier NULL,
	GPishPardakhtTafzilId6 uniqueidentifier NULL";
            ExecuteCommand(str);

            // Besides the keys, VATPrice, DiscountPercent, DiscountPrice, IsAward, CurrencyPrice
            // and GInvId are NOT NULL with no default. DiscountPercent keeps two decimals, for
            // example 12.50, while DiscountPrice is a whole amount.
            str =
                @"CREATE TABLE [ArgessBkp].[tblReceiptStockItem](
	[ReceiptStockItemID] [int]  NOT NULL,
	[QualityCode] [tinyint] NOT NULL,
	[Quantityv1] [decimal](18, 4) NULL,
	[UnitPrice] [decimal](18, 6) NULL,
	[OtherCost] [decimal](18, 0) NULL,
	[RadyabiNo] [nvarchar](20) NULL,
	[SefareshNo] [nvarchar](20) NULL,
	[GReceiptStockItemID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GReceiptStockID] [uniqueidentifier] NULL,
	[GKalaID] [uniqueidentifier] NULL,
	[GKalaSecUnitID] [uniqueidentifier] NULL,
	[SecUnitQuantity] [decimal](18, 4) NULL,
	[VATPrice] [decimal](18, 0) NOT NULL,
	[Descript] [nvarchar](150) NULL,
	[DiscountPercent] [decimal](18, 2) NOT NULL,
	[DiscountPrice] [decimal](18, 0) NOT NULL,
	[GAccID] [uniqueidentifier] NULL,
	[GSubDetailID] [uniqueidentifier] NULL,
	[GSubDetailID5] [uniqueidentifier] NULL,
	[GSubDetailID6] [uniqueidentifier] NULL,
	[IsAward] [bit] NOT NULL,
	[CurrencyPrice] [money] NOT NULL,
	[GInvId] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_tblReceiptStockItem] PRIMARY KEY CLUSTERED
(
	[ReceiptStockItemID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(str);

            // Appends three nullable GUID columns after GInvId. Because they are nullable, no
            // default is needed.
            str =
                @"ALTER TABLE [ArgessBkp].[tblReceiptStockItem] ADD
	GKalaOrderID uniqueidentifier NULL,
	GFOPayKalaID uniqueidentifier NULL,
	GFOPayMahmolehID uniqueidentifier NULL";
            ExecuteCommand(str);

            // Clustered on GSanadID. Here CreatedBy, LastUpdatedBy and OkBy are uniqueidentifier,
            // whereas tblCustomer stores CreatedBy as nvarchar(100). SanadMosalsal is NOT NULL
            // with no default.
            str =
                @"CREATE TABLE [ArgessBkp].[tblSanad](
	[SanadID] [int]  NOT NULL,
	[SanadNo] [char](10) NOT NULL,
	[SanadDate] [char](10) NOT NULL,
	[SanadDesc] [nvarchar](1000) NULL,
	[OperKind] [tinyint] NOT NULL,
	[OperID] [int] NULL,
	[Status] [char](1) NULL,
	[CreatedDate] [char](10) NULL,
	[LastUpdatedDate] [char](10) NULL,
	[OkDate] [char](10) NULL,
	[FinancialYear] [int] NULL,
	[CompanyYearID] [int] NULL,
	[ZamimeCount] [nvarchar](50) NULL,
	[GOperID] [uniqueidentifier] NULL,
	[GSanadID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[CreatedBy] [uniqueidentifier] NULL,
	[LastUpdatedBy] [uniqueidentifier] NULL,
	[OkBy] [uniqueidentifier] NULL,
	[SanadMosalsal] [int] NOT NULL,
	[DeletedBy] [uniqueidentifier] NULL,
	[DeletedDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_tblSanad] PRIMARY KEY CLUSTERED
(
	[GSanadID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(str);

            // The primary key constraint is named PK_tblSanadrad_1 and clusters on GSanadradID.
            // GGSanadradID is a separate NOT NULL GUID that must also be supplied. Debit and
            // Credit are whole-number numeric(18,0) and both are required.
            str =
                @"CREATE TABLE [ArgessBkp].[tblSanadrad](
	[SanadradID] [int]  NOT NULL,
	[Debit] [numeric](18, 0) NOT NULL,
	[Credit] [numeric](18, 0) NOT NULL,
	[AccKind] [tinyint] NOT NULL,
	[SerialId] [int] NULL,
	[Description] [nvarchar](500) NULL,
	[CurrencyPrice] [money] NULL,
	[CurrencyRate] [money] NULL,
	[GSanadradID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GGSanadradID] [uniqueidentifier] NOT NULL,
	[GAccID] [uniqueidentifier] NULL,
	[GSanadID] [uniqueidentifier] NULL,
	[GSubDetailID] [uniqueidentifier] NULL,
	[GSubDetailID5] [uniqueidentifier] NULL,
	[GSubDetailID6] [uniqueidentifier] NULL,
	[GCurrencyTypeID] [uniqueidentifier] NULL,
	[GSerialId] [uniqueidentifier] NULL,
	[GSubDetailIDVAT] [uniqueidentifier] NULL,
	[VATKind] [int] NULL,
	[MashmolKind] [int] NULL,
 CONSTRAINT [PK_tblSanadrad_1] PRIMARY KEY CLUSTERED
(
	[GSanadradID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(str);

            // CreatedDate here is datetime, not the nvarchar(10) string used for dates elsewhere
            // in this method. Both columns are nullable and go at the end of the table.
            str =
                @"ALTER TABLE [ArgessBkp].[tblSanadrad] ADD CreatedBy uniqueidentifier NULL, CreatedDate datetime NULL";
            ExecuteCommand(str);

            // SanadDesc was created as nvarchar(1000), so this leaves its length unchanged.
            str =
                @"ALTER TABLE [ArgessBkp].[tblSanad] ALTER COLUMN SanadDesc nvarchar(1000)";
            ExecuteCommand(str);

            // Widens Description from nvarchar(500) to nvarchar(1000). Widening cannot cut off
            // stored text.
            str =
                @"ALTER TABLE [ArgessBkp].[tblSanadrad] ALTER COLUMN [Description] nvarchar(1000)";
            ExecuteCommand(str);



            // Seven ALTER COLUMN statements separated only by newlines, which T-SQL accepts, sent
            // as one batch. The targets become nvarchar(500): ReceiptStockDesc and OrderStockDesc
            // grow from 150, Description in tblPardakht from 100 and in tblDaryaft from 150, both
            // pDescription columns from 100, and SaleFactorDesc already has that length. Every
            // table named must already exist, so this has to follow all of their CREATEs.
            str =
                @"ALTER TABLE ArgessBkp.tblReceiptStock ALTER COLUMN ReceiptStockDesc nvarchar(500)
ALTER TABLE ArgessBkp.SaleFactorMaster ALTER COLUMN SaleFactorDesc nvarchar(500)
ALTER TABLE ArgessBkp.PardakhtDetail ALTER COLUMN [pDescription] nvarchar(500)
ALTER TABLE ArgessBkp.tblPardakht ALTER COLUMN [Description] nvarchar(500)
ALTER TABLE ArgessBkp.DaryaftDetail ALTER COLUMN [pDescription] nvarchar(500)
ALTER TABLE ArgessBkp.tblOrderStock ALTER COLUMN [OrderStockDesc] nvarchar(500)
ALTER TABLE ArgessBkp.tblDaryaft ALTER COLUMN [Description] nvarchar(500)";
            ExecuteCommand(str);


            // Adding a NOT NULL column requires a default so that any existing rows can be filled,
            // and rows inserted without ArticleTypeCode get 0. Naming the constraint gives it a
            // known name, which SQL Server needs before the column can be dropped.
            str =
                @"ALTER TABLE ArgessBkp.PardakhtDetail ADD ArticleTypeCode int NOT NULL CONSTRAINT DF_pd_ArticleTypeCode DEFAULT 0";
            ExecuteCommand(str);


            // Uses the same default of 0 as on PardakhtDetail. The constraint name differs because
            // both constraints live in the ArgessBkp schema, where constraint names must be
            // unique, so reusing DF_pd_ArticleTypeCode would fail.
            str =
                @"ALTER TABLE [ArgessBkp].[tblSanadrad] ADD ArticleTypeCode int NOT NULL CONSTRAINT DF_Sr_ArticleTypeCode DEFAULT 0";
            ExecuteCommand(str);

        }
    }
}
