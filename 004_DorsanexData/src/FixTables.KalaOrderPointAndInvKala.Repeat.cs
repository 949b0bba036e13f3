/*
 * Brings an existing SQL Server schema forward by sending a fixed series of DDL and T-SQL scripts,
 * one at a time, through ExecuteCommand. Each private method covers one area: item order points,
 * item barcodes, order/tracking-number pairs, contractor and price-contract tables, a
 * per-operation stock report, and the opening-balance and year-transfer procedures for inventory
 * items. Within a method the scripts run in the written order, and later scripts depend on earlier
 * ones, such as a column existing before a view selects it. The class shares no state here apart
 * from ExecuteCommand.
 */
using System.Data.SqlClient;
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Extends KalaOrderPoint with description and purchase-deadline columns and moves
        /// uniqueness onto the G-prefixed keys. It then rewrites the view and the three procedures
        /// so they read and write the new BuyDeadLine column.
        /// </summary>
        private void KalaOrderPoint()
        {
            string Script = "ALTER TABLE dbo.KalaOrderPoint ADD DescDesc nvarchar(500) NULL ";
            ExecuteCommand(Script);
            Script = "ALTER TABLE dbo.KalaOrderPoint ADD DescDate nchar(10) NULL ";
            ExecuteCommand(Script);
            Script = "ALTER TABLE dbo.KalaOrderPoint ADD DescGuCode uniqueidentifier NULL ";
            ExecuteCommand(Script);
            // BuyDeadLine is NOT NULL, so the named DEFAULT of 10 is what fills it on rows that
            // already exist; without it the ALTER would fail on a non-empty table.
            Script = "ALTER TABLE dbo.KalaOrderPoint ADD BuyDeadLine int NOT NULL CONSTRAINT DF_KalaOrderPoint_BuyDeadLine DEFAULT 10";
            ExecuteCommand(Script);
            // Makes each (GInvID, GKalaID) pair unique. Building the index fails if the table
            // already holds a duplicate pair. Afterwards, IGNORE_DUP_KEY = ON makes a later
            // duplicate insert discard that row with a warning instead of raising an error.
            Script = @"CREATE UNIQUE NONCLUSTERED INDEX IX_KalaOrderPoint ON dbo.KalaOrderPoint
	(
	GInvID,
	GKalaID
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(Script);
            // Removes the older key columns. The view and procedures below are rewritten to refer
            // only to the G-prefixed keys, so this drop must come before they run.
            Script = "ALTER TABLE dbo.KalaOrderPoint DROP COLUMN InvId, KalaId, QualityCode, GQualityCode";
            ExecuteCommand(Script);
            // Adds BuyDeadLine to the view's column list. Both joins are inner, so an order point
            // whose item or inventory is absent from the joined views is left out.
            Script = @"ALTER VIEW [dbo].[View_KalaOrderPoint]
AS
SELECT Kop.KalaOrderPointId, Kop.OrderPoint, Kop.MaxInventory, Kop.AutoOrder, Kop.OrderAmountTypeCode, Kop.OrderAmountFixed, Kop.GKalaOrderPointId, Kop.GCompanyID,
    Kop.GInvID, Kop.GKalaID, Kop.GKalaUnitID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.FaniNo, Kala.PeygiriNo, Kala.IranCode, Kala.KalaDesc, Kala.KalaDesc2,
	Kala.KalaDesc3, Kala.KalaDesc4, Kala.barCode, Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4, Kala.code5,
	Kala.name5, Kala.code6, Kala.name6, Kala.GGroupID, Inv.InvCode, Inv.InvName, Inv.AccCode, Inv.AccName, Inv.TafzilCode, Inv.TafzilName, Inv.TafzilCode5,
	Inv.TafzilName5, Inv.TafzilCode6, Inv.TafzilName6, Inv.KasrAccCode, Inv.KasrAccName, Inv.KasrTafzilCode, Inv.KasrTafzilName, Inv.KasrTafzilCode5,
	Inv.KasrTafzilName5, Inv.KasrTafzilCode6, Inv.KasrTafzilName6, BuyDeadLine
FROM  dbo.KalaOrderPoint AS Kop INNER JOIN dbo.View_KalaServiceWithGroup AS Kala ON Kop.GKalaID = Kala.GKalaID INNER JOIN dbo.View_Inv AS Inv ON Kop.GInvID = Inv.GInvID";
            ExecuteCommand(Script);
            // Copies the order points and inventory row for @GInvID into temp tables, then joins
            // them with a full copy of the item view. The result has the same columns as
            // View_KalaOrderPoint, limited to a single inventory, and the temp tables are dropped
            // before returning.
            Script = @"ALTER PROCEDURE [dbo].[usp_KalaOrderPointSelectByGInvID]
(
	@GInvID uniqueidentifier
)
AS
SET NOCOUNT ON
BEGIN
	SELECT * INTO #KalaOrderPoint FROM dbo.KalaOrderPoint WHERE GInvID = @GInvID
	SELECT * INTO #KalaServiceWithGroup FROM dbo.View_KalaServiceWithGroup
	SELECT * INTO #Inv FROM dbo.View_Inv WHERE GInvID = @GInvID
	SELECT Kop.KalaOrderPointId, Kop.OrderPoint, Kop.MaxInventory, Kop.AutoOrder, Kop.OrderAmountTypeCode, Kop.OrderAmountFixed, Kop.GKalaOrderPointId, Kop.GCompanyID,
		Kop.GInvID, Kop.GKalaID, Kop.GKalaUnitID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.FaniNo, Kala.PeygiriNo, Kala.IranCode, Kala.KalaDesc, Kala.KalaDesc2,
		Kala.KalaDesc3, Kala.KalaDesc4, Kala.barCode, Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4, Kala.code5,
		Kala.name5, Kala.code6, Kala.name6, Kala.GGroupID, Inv.InvCode, Inv.InvName, Inv.AccCode, Inv.AccName, Inv.TafzilCode, Inv.TafzilName, Inv.TafzilCode5,
		Inv.TafzilName5, Inv.TafzilCode6, Inv.TafzilName6, Inv.KasrAccCode, Inv.KasrAccName, Inv.KasrTafzilCode, Inv.KasrTafzilName, Inv.KasrTafzilCode5,
		Inv.KasrTafzilName5, Inv.KasrTafzilCode6, Inv.KasrTafzilName6, BuyDeadLine
	FROM #KalaOrderPoint AS Kop INNER JOIN
		#KalaServiceWithGroup AS Kala ON Kop.GKalaID = Kala.GKalaID INNER JOIN
		#Inv AS Inv ON Kop.GInvID = Inv.GInvID
	DROP TABLE #KalaOrderPoint
	DROP TABLE #KalaServiceWithGroup
	DROP TABLE #Inv
END";
            ExecuteCommand(Script);
            // The new row's GKalaOrderPointId is generated here with NEWID() rather than supplied.
            // It is returned as a one-row, one-column result named GKalaOrderPointId so the caller
            // can read the key it must later pass to the update procedure.
            Script = @"ALTER PROCEDURE [dbo].[usp_KalaOrderPointInsert]
(
	@OrderPoint decimal(18, 2),
	@MaxInventory decimal(18, 2),
	@AutoOrder bit,
	@OrderAmountTypeCode tinyint,
	@OrderAmountFixed decimal(18, 2),
	@GCompanyID uniqueidentifier,
	@GInvID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@GKalaUnitID uniqueidentifier,
	@BuyDeadLine int
)
AS
SET NOCOUNT ON
DECLARE @GKalaOrderPointId uniqueidentifier
SET @GKalaOrderPointId = NEWID()
INSERT INTO [KalaOrderPoint] (
	[OrderPoint],
	[MaxInventory],
	[AutoOrder],
	[OrderAmountTypeCode],
	[OrderAmountFixed],
	[GKalaOrderPointId],
	[GCompanyID],
	[GInvID],
	[GKalaID],
	[GKalaUnitID],
	[BuyDeadLine]
) VALUES (
	@OrderPoint,
	@MaxInventory,
	@AutoOrder,
	@OrderAmountTypeCode,
	@OrderAmountFixed,
	@GKalaOrderPointId,
	@GCompanyID,
	@GInvID,
	@GKalaID,
	@GKalaUnitID,
	@BuyDeadLine
)
SELECT @GKalaOrderPointId AS GKalaOrderPointId";
            ExecuteCommand(Script);
            // Finds the row by GKalaOrderPointId and overwrites every other column, including both
            // keys. If no row matches, nothing is updated and no error is raised.
            Script = @"ALTER PROCEDURE [dbo].[usp_KalaOrderPointUpdate]
(
	@OrderPoint decimal(18, 2),
	@MaxInventory decimal(18, 2),
	@AutoOrder bit,
	@OrderAmountTypeCode tinyint,
	@OrderAmountFixed decimal(18, 2),
	@GKalaOrderPointId uniqueidentifier,
	@GCompanyID uniqueidentifier,
	@GInvID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@GKalaUnitID uniqueidentifier,
	@BuyDeadLine int
)
AS
SET NOCOUNT ON
UPDATE
	[KalaOrderPoint]
SET
	[OrderPoint] = @OrderPoint,
	[MaxInventory] = @MaxInventory,
	[AutoOrder] = @AutoOrder,
	[OrderAmountTypeCode] = @OrderAmountTypeCode,
	[OrderAmountFixed] = @OrderAmountFixed,
	[GCompanyID] = @GCompanyID,
	[GInvID] = @GInvID,
	[GKalaID] = @GKalaID,
	[GKalaUnitID] = @GKalaUnitID,
	[BuyDeadLine] = @BuyDeadLine
WHERE
	[GKalaOrderPointId] = @GKalaOrderPointId";
            ExecuteCommand(Script);
        }

        /// <summary>
        /// Creates the KalaBarcode table, which can hold several barcodes per item, and seeds it
        /// from the single barcode column in tblKala.
        /// </summary>
        private void KalaBarcode()
        {
            string Script = @"CREATE TABLE [dbo].[KalaBarcode](
	[KalaBarcodeId] [int] IDENTITY(1,1) NOT NULL,
	[GKalaId] [uniqueidentifier] NOT NULL,
	[Barcode] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_KalaBarcode] PRIMARY KEY CLUSTERED
(
	[KalaBarcodeId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(Script);
            // The default of 1 marks existing and seeded rows as user-created, following the value
            // meanings recorded by the next script.
            Script = "ALTER TABLE dbo.KalaBarcode ADD CreateType tinyint NOT NULL CONSTRAINT DF_KalaBarcode_CreateType DEFAULT 1";
            ExecuteCommand(Script);
            // Stores the meanings of the CreateType codes as an MS_Description extended property
            // on that column. It is schema metadata only and does not restrict which values are
            // allowed.
            Script = @"DECLARE @v sql_variant
SET @v = N'1 = User,  2 = System'
EXECUTE sp_addextendedproperty N'MS_Description', @v, N'SCHEMA', N'dbo', N'TABLE', N'KalaBarcode', N'COLUMN', N'CreateType'";
            ExecuteCommand(Script);
            // Copies each item's barcode with leading and trailing spaces removed, so ' 123 ' is
            // stored as '123'. Blank or all-space barcodes fail the LEN test and are skipped.
            // Source values that already appear verbatim in KalaBarcode are also skipped.
            Script = @"INSERT INTO [KalaBarcode] ([GKalaId], [Barcode], [CreateType])
SELECT GKalaID, LTRIM(RTRIM(barCode)), 1
FROM tblKala
WHERE LEN(LTRIM(RTRIM(barCode))) > 0 AND barCode NOT IN (SELECT [Barcode] FROM [KalaBarcode])";
            ExecuteCommand(Script);
            // OBJECT_ID with type 'F' checks whether this foreign key exists, so the DROP runs
            // only when it does.
            Script = "IF OBJECT_ID(N'dbo.FK_KalaBarcode_tblKala', N'F') IS NOT NULL ALTER TABLE dbo.KalaBarcode DROP CONSTRAINT FK_KalaBarcode_tblKala";
            ExecuteCommand(Script);
        }

        /// <summary>
        /// Creates KalaSefRad, which links an item to an order number and a tracking number, with
        /// one row per distinct triple.
        /// </summary>
        private void KalaSefrad()
        {
            // The clustered primary key is the GUID GKalaSefRadId. The int identity column is not
            // part of any key.
            string Script = @"CREATE TABLE [dbo].[KalaSefRad](
	[KalaSefRadId] [int] IDENTITY(1,1) NOT NULL,
	[GKalaSefRadId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyId] [uniqueidentifier] NULL,
	[GKalaId] [uniqueidentifier] NOT NULL,
	[SefareshNo] [nvarchar](50) NOT NULL,
	[RadyabiNo] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_KalaSefRad] PRIMARY KEY CLUSTERED
(
	[GKalaSefRadId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(Script);
            // This default is added after the table is created so inserts can omit GKalaSefRadId
            // and still get a new GUID.
            Script = "ALTER TABLE [dbo].[KalaSefRad] ADD  CONSTRAINT [DF_KalaSefRad_GKalaSefRadId]  DEFAULT (newid()) FOR [GKalaSefRadId]";
            ExecuteCommand(Script);
            // With IGNORE_DUP_KEY = ON, inserting an item/tracking/order triple that already
            // exists drops that row with a warning and keeps the statement running.
            Script = @"CREATE UNIQUE NONCLUSTERED INDEX IX_KalaSefRad ON dbo.KalaSefRad
	(
	GKalaId,
	RadyabiNo,
	SefareshNo
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(Script);
        }

        /// <summary>
        /// Creates the contractor, price-contract header and price-contract detail tables. None of
        /// their GUID keys has a default, so callers must supply every key value.
        /// </summary>
        private void BoronSepari()
        {
            // PerosnKindCode and StatusCode are plain ints. No constraint or lookup here limits
            // their values.
            string Script = @"CREATE TABLE [dbo].[BSPeymankar](
	                            [GPeymankar] [uniqueidentifier] NOT NULL,
	                            [GPersonID] [uniqueidentifier] NOT NULL,
	                            [PerosnKindCode] [int] NOT NULL,
	                            [StatusCode] [int] NOT NULL,
                             CONSTRAINT [PK_BSPeymankar] PRIMARY KEY CLUSTERED
                            (
	                            [GPeymankar] ASC
                            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                            ) ON [PRIMARY] ";
            ExecuteCommand(Script);
            // All date and audit-date columns are fixed 10-character text, not date types, so any
            // ordering or range check on them compares text.
            Script = @"CREATE TABLE [dbo].[BSPeymanNerkh](
	[GPeymanNerkhID] [uniqueidentifier] NOT NULL,
	[PeymanNerkhNo] [nvarchar](50) NOT NULL,
	[PNFromDate] [nchar](10) NOT NULL,
	[PNToDate] [nchar](10) NOT NULL,
	[CreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [nchar](10) NOT NULL,
	[LastUpdatedBy] [uniqueidentifier] NOT NULL,
	[LastUpdatedDate] [nchar](10) NOT NULL,
 CONSTRAINT [PK_BSPeymanNerkh] PRIMARY KEY CLUSTERED
(
	[GPeymanNerkhID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY] ";
            ExecuteCommand(Script);
            // Price is decimal(18, 0), so any fractional part is rounded away when a value is
            // stored.
            Script = @"CREATE TABLE [dbo].[BSPeymanNerkhDetail](
	                        [GPeymanNerkhDetailID] [uniqueidentifier] NOT NULL,
	                        [GPeymanNerkhID] [uniqueidentifier] NOT NULL,
	                        [GServiceID] [uniqueidentifier] NOT NULL,
	                        [Price] [decimal](18, 0) NOT NULL,
                         CONSTRAINT [PK_BSPeymanNerkhDetail] PRIMARY KEY CLUSTERED
                        (
	                        [GPeymanNerkhDetailID] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY] ";
            ExecuteCommand(Script);
            // The OBJECT_ID type 'U' test creates the table only when no user table by that name
            // exists. When the script above has already created it, this statement does nothing.
            Script = @"IF OBJECT_ID(N'dbo.BSPeymanNerkhDetail', N'U') IS NULL CREATE TABLE [dbo].[BSPeymanNerkhDetail](
	                        [GPeymanNerkhDetailID] [uniqueidentifier] NOT NULL,
	                        [GPeymanNerkhID] [uniqueidentifier] NOT NULL,
	                        [GServiceID] [uniqueidentifier] NOT NULL,
	                        [Price] [decimal](18, 0) NOT NULL,
                         CONSTRAINT [PK_BSPeymanNerkhDetail] PRIMARY KEY CLUSTERED
                        (
	                        [GPeymanNerkhDetailID] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY] ";
            ExecuteCommand(Script);
        }

        /// <summary>
        /// Redefines the stock report that gives each operation kind its own quantity and amount
        /// columns for one inventory and financial year.
        /// </summary>
        private void usp_GetKalaReportTafkikOperkind()
        {
            // Builds the SELECT as text. A cursor reads every distinct operation kind used in the
            // year, plus a fixed opening-balance entry (132, 1). For each kind it appends two CASE
            // columns: a net quantity (varede − sadere) and a net amount (varedePrice −
            // saderePrice). Each column takes its value only on rows whose OperKind and
            // StockOperKindCode match, and is 0 otherwise. The subquery unions the movements dated
            // before @FromDate, summed per item and labelled 132/1, with the movements between
            // @FromDate and @ToDate, grouped per item and kind. For example, an item with 10 in
            // and 3 out before @FromDate yields a row showing 7 in the opening-quantity column and
            // 0 in all others. The result holds one row per item and kind, not one per item. Year
            // and inventory are spliced in as literals, while the dates and the two optional
            // filters are passed to sp_executesql as parameters. The order and tracking filters
            // are appended only when their arguments are not NULL.
            string Script = @"ALTER Proc [dbo].[usp_GetKalaReportTafkikOperkind]
(
    @FromDate nchar(10),
    @ToDate nchar(10),
    @FinancialYear int,
    @GInvID uniqueidentifier,
    @SefareshNo nvarchar(50),
    @RadyabiNo nvarchar(50)
)
AS
declare @cmdText nvarchar(MAX)
Set @cmdText = 'SELECT InvKalaTypeName AS [نوع کالا], KalaNo AS [کد کالا], KalaName AS [نام کالا], vahed1 AS [واحد شمارش] '
Declare tmp Cursor For
SELECT DISTINCT OperKind, StockOperKindCode, OperKindName From View_SanadKala Where FinancialYear = @FinancialYear UNION SELECT 132, 1, N'موجودی اول دوره'
DECLARE @OperKind int , @StockOperKindCode int, @OperKindName nvarchar(50)
Open tmp
Fetch Next From tmp Into @OperKind, @StockOperKindCode, @OperKindName
While @@FETCH_STATUS = 0
Begin
Set @cmdText = @cmdText + ' , case when OperKind = ' + cast(@OperKind AS nvarchar(3)) + ' And StockOperKindCode = ' + cast(@StockOperKindCode AS nvarchar(2))
Set @cmdText = @cmdText + ' THEN varede + (-1 * sadere) else 0 End AS [مقدار' + @OperKindName + '] '
Set @cmdText = @cmdText + ' , case when OperKind = ' + cast(@OperKind AS nvarchar(3)) + ' And StockOperKindCode = ' + cast(@StockOperKindCode AS nvarchar(2))
Set @cmdText = @cmdText + ' THEN varedePrice + (-1 * saderePrice) else 0 End AS [مبلغ ' + @OperKindName + '] '
Fetch Next From tmp Into @OperKind, @StockOperKindCode, @OperKindName
End
Close tmp
deallocate tmp
Set @cmdText = @cmdText + ' From
(
Select 132 AS OperKind, 1 AS StockOperKindCode, kala.KalaNo, kala.KalaName, kala.vahed1, Sum(Varede) AS varede, Sum(Sadere) AS sadere,
	Sum(VaredePrice) AS varedePrice, Sum(SaderePrice) AS saderePrice, InvKalaTypeId
From View_SanadKala AS vsk Inner Join View_KalaServiceWithGroup kala
    On kala.GKalaID = vsk.GKalaID
Where FinancialYear = ' + cast(@FinancialYear AS nvarchar(10)) + ' And GInvID = ''' + cast(@GInvID AS nvarchar(50))
+ ''' And OperDate < @FromDate'
if (@SefareshNo is not null)
    Set @cmdText = @cmdText + ' And Sefaresh = @SefareshNo'
if (@RadyabiNo is not null)
    Set @cmdText = @cmdText + ' And Radyabi = @RadyabiNo'
Set @cmdText = @cmdText + ' Group By KalaNo, KalaName, vahed1, InvKalaTypeId'
Set @cmdText = @cmdText + '
Union All
Select OperKind, StockOperKindCode, kala.KalaNo, kala.KalaName, kala.vahed1, Sum(Varede) AS varede, Sum(Sadere) AS sadere,
	Sum(VaredePrice) AS varedePrice, Sum(SaderePrice) AS saderePrice, InvKalaTypeId
From View_SanadKala AS vsk Inner Join View_KalaServiceWithGroup kala
    On kala.GKalaID = vsk.GKalaID
Where FinancialYear = ' + cast(@FinancialYear AS nvarchar(10)) + ' And GInvID = ''' + cast(@GInvID AS nvarchar(50))
+ ''' And OperDate Between @FromDate And @ToDate'
if (@SefareshNo is not null)
    Set @cmdText = @cmdText + ' And Sefaresh = @SefareshNo'
if (@RadyabiNo is not null)
    Set @cmdText = @cmdText + ' And Radyabi = @RadyabiNo'
Set @cmdText = @cmdText + ' GROUP BY KalaNo, KalaName, vahed1, OperKind, StockOperKindCode, InvKalaTypeId
) subquery INNER JOIN InvKalaType ON subquery.InvKalaTypeID = InvKalaType.InvKalaTypeID
Order By KalaNo, sadere '
--print @cmdText
Exec sp_executesql @cmdText, N'@FromDate nchar(10), @ToDate nchar(10), @SefareshNo nvarchar(50), @RadyabiNo nvarchar(50)', @FromDate, @ToDate, @SefareshNo, @RadyabiNo";
            ExecuteCommand(Script);
        }

        /// <summary>
        /// Re-keys tblInvKala, widens its numeric columns, adds a sent-status column, and defines
        /// the procedures that turn its opening amounts into stock documents and carry balances
        /// into the next year.
        /// </summary>
        private void InvKala()
        {
            // A table can have only one primary key and the name is reused, so the old key has to
            // be dropped before the next script creates its replacement.
            string Script = @"ALTER TABLE dbo.tblInvKala DROP CONSTRAINT PK_tblInvKala_1";
            ExecuteCommand(Script);
            // The new clustered key is GInvKalaId alone. Creating it fails if that column holds
            // NULLs or duplicate values.
            Script = @"ALTER TABLE dbo.tblInvKala ADD CONSTRAINT
	PK_tblInvKala_1 PRIMARY KEY CLUSTERED
	(
	GInvKalaId
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(Script);
            Script = @"ALTER TABLE dbo.tblInvKala ALTER COLUMN InvKalaId BIGINT NOT NULL";
            ExecuteCommand(Script);
            // decimal(20, 8) allows 12 digits before the decimal point and 8 after.
            Script = @"ALTER TABLE tblInvKala ALTER COLUMN FirstAmount decimal(20, 8)
ALTER TABLE tblInvKala ALTER COLUMN Amount decimal(20, 8)
ALTER TABLE tblInvKala ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(Script);
            Script = "ALTER TABLE tblInvKala ALTER COLUMN UnitPrice decimal(20, 8)";
            ExecuteCommand(Script);
            // Rows keep a NULL SentStatusCode until something sets it.
            // usp_InvKalaSelectForTransfer below finds inventories by testing for this NULL.
            Script = "ALTER TABLE tblInvKala ADD SentStatusCode int null";
            ExecuteCommand(Script);
            // Each CREATE makes a placeholder body only so the ALTER that follows has an object to
            // change. SQL Server rejects the CREATE when the procedure already exists, and ALTER
            // needs an existing procedure.
            Script =
"CREATE PROCEDURE [dbo].[usp_SanadKalaInsertByInvKala]\r\n" +
"AS\r\n" +
"SELECT * FROM SanadKala";
            ExecuteCommand(Script);
            // Replaces every opening-balance document (OperKind 132) for one inventory and year
            // with one row per tblInvKala row. FirstAmount becomes Varede, FirstPrice becomes
            // TotalPrice and SecUnitQuantity becomes SecUnitVarede. Because it deletes before
            // inserting, running it twice leaves the same rows.
            Script =
"ALTER PROCEDURE [dbo].[usp_SanadKalaInsertByInvKala]\r\n" +
"(\r\n" +
"	@GInvId uniqueidentifier,\r\n" +
"	@FinancialYear int\r\n" +
")\r\n" +
"AS\r\n" +
"DELETE FROM SanadKala\r\n" +
"WHERE OperKind = 132 AND GInvID = @GInvId AND FinancialYear = @FinancialYear\r\n" +
"INSERT INTO [dbo].[SanadKala] ([OperDate], [TotalPrice], [OperKind], [Varede], [Sadere], [OtherCost], [FinancialYear], [OperNo], [RadyabiNo], [SefareshNo],\r\n" +
"	[GSanadKalaID], [GCompanyID], [GInvID], [GKalaID], [GOperID], [GOperKind], [GKalaSecUnitID], [SecUnitSadere], [SecUnitVarede], [IsAward], [Descript])\r\n" +
"SELECT '', [FirstPrice], 132, FirstAmount, 0, 0, [FinancialYear], '', [RadyabiNo], [SefareshNo], NEWID(), [GCompanyID], [GInvID],\r\n" +
"	[GKalaID], NULL, NULL, [GKalaSecUnitID], 0, SecUnitQuantity, 0, ''\r\n" +
"FROM tblInvKala\r\n" +
"WHERE GInvID = @GInvId AND FinancialYear = @FinancialYear";
            ExecuteCommand(Script);
            Script =
"CREATE PROCEDURE [dbo].[usp_SanadKalaTransferToNewYear]\r\n" +
"AS\r\n" +
"SELECT * FROM SanadKala";
            ExecuteCommand(Script);
            // Carries closing balances from @FinancialYear into @FinancialYear + 1. It first
            // clears that next year's opening documents and tblInvKala rows, then builds #SecUnit
            // with a single secondary-unit row per item using TOP 1. Next it inserts each nonzero
            // net balance (Varede − Sadere), grouped by order and tracking number, into tblInvKala
            // as the next year's FirstAmount, with GCompanyID set to NULL. The secondary quantity
            // is SecUnitAmt × balance ÷ MainUnitAmt, for example 12 × 5 ÷ 1 = 60, and becomes 0
            // when MainUnitAmt is NULL or 0. Finally it mirrors those rows into SanadKala as
            // OperKind 132 with UnitPrice 0.
            Script =
"ALTER PROCEDURE [dbo].[usp_SanadKalaTransferToNewYear]\r\n" +
"(\r\n" +
"	@GInvId uniqueidentifier,\r\n" +
"	@FinancialYear int\r\n" +
")\r\n" +
"AS\r\n" +
"BEGIN\r\n" +
"	DELETE FROM SanadKala\r\n" +
"	WHERE OperKind = 132 AND GInvID = @GInvId AND FinancialYear = @FinancialYear + 1\r\n" +
"	DELETE FROM tblInvKala\r\n" +
"	WHERE GInvID = @GInvId AND FinancialYear = @FinancialYear + 1\r\n" +

"	SELECT DISTINCT SU.GKalaID, SCU.GSecUnitID, SCU.SecUnitAmt, SCU.MainUnitAmt INTO #SecUnit\r\n" +
"	FROM tblSecondaryUnits AS SU OUTER APPLY (SELECT TOP 1 * FROM tblSecondaryUnits WHERE GKalaID = SU.GKalaID) AS SCU\r\n" +

"	INSERT INTO [dbo].[tblInvKala] ([FirstAmount], [FirstPrice], [Amount], [Price], [OrderPoint], [AveragePrice], [StockAmount], [FinancialYear],\r\n" +
"		[RadyabiNo], [SefareshNo], [GCompanyID], [UnitPrice], [GGroupID], [GInvID], [GKalaID], [GKalaSecUnitID], [SecUnitQuantity])\r\n" +
"	SELECT SUM(Varede - Sadere), SUM(VaredePrice - SaderePrice), 0, 0, 0, 0, 0, [FinancialYear] + 1, [RadyabiNo], [SefareshNo], NULL, 0,\r\n" +
"		[GGroupID], [GInvID], SK.[GKalaID], [GSecUnitID],\r\n" +
"		CASE ISNULL(#SecUnit.MainUnitAmt, 0) WHEN 0 THEN 0 ELSE #SecUnit.SecUnitAmt * SUM(Varede - Sadere) / ISNULL(#SecUnit.MainUnitAmt, 0) END\r\n" +
"	FROM dbo.View_SanadKala AS SK LEFT OUTER JOIN #SecUnit ON SK.GKalaID = #SecUnit.GKalaID\r\n" +
"	WHERE GInvID = @GInvID AND FinancialYear = @FinancialYear\r\n" +
"	GROUP BY [FinancialYear], [RadyabiNo], [SefareshNo], [GGroupID], [GInvID], SK.[GKalaID], [GSecUnitID], ISNULL(#SecUnit.MainUnitAmt, 0), #SecUnit.SecUnitAmt\r\n" +
"	HAVING SUM(Varede - Sadere) <> 0\r\n" +

"	INSERT INTO [dbo].[SanadKala] ([OperDate], [TotalPrice], [UnitPrice], [OperKind], [Varede], [Sadere], [OtherCost], [FinancialYear], [OperNo], [RadyabiNo], [SefareshNo],\r\n" +
"		[GSanadKalaID], [GCompanyID], [GInvID], [GKalaID], [GOperID], [GOperKind], [GKalaSecUnitID], [SecUnitSadere], [SecUnitVarede], [IsAward], [Descript])\r\n" +
"	SELECT '', [FirstPrice], 0, 132, FirstAmount, 0, 0, [FinancialYear], '', [RadyabiNo], [SefareshNo], NEWID(), [GCompanyID], [GInvID],\r\n" +
"		[GKalaID], NULL, NULL, [GKalaSecUnitID], 0, SecUnitQuantity, 0, ''\r\n" +
"	FROM tblInvKala\r\n" +
"	WHERE GInvID = @GInvId AND FinancialYear = @FinancialYear + 1 AND FirstAmount <> 0\r\n" +
"END";
            ExecuteCommand(Script);
            Script =
"CREATE PROCEDURE [dbo].[usp_SanadKalaTransferToNewYearPrice]\r\n" +
"AS\r\n" +
"SELECT * FROM SanadKala";
            ExecuteCommand(Script);
            // Fills in the unit prices the transfer leaves at 0, so it must run after
            // usp_SanadKalaTransferToNewYear for the same inventory and year. Rows whose divisor
            // is 0 are skipped rather than divided, and FirstPrice 1500 over FirstAmount 3 gives
            // 500.
            Script =
"ALTER PROCEDURE [dbo].[usp_SanadKalaTransferToNewYearPrice]\r\n" +
"(\r\n" +
"	@GInvId uniqueidentifier,\r\n" +
"	@FinancialYear int\r\n" +
")\r\n" +
"AS\r\n" +
"BEGIN\r\n" +
"	UPDATE [dbo].[tblInvKala] SET [UnitPrice] = FirstPrice / FirstAmount\r\n" +
"    WHERE GInvID = @GInvID AND FinancialYear = @FinancialYear + 1 AND FirstAmount <> 0\r\n" +
"	UPDATE [dbo].[SanadKala] SET [UnitPrice] = [TotalPrice] / (Varede + Sadere)\r\n" +
"	WHERE GInvID = @GInvId AND FinancialYear = @FinancialYear + 1 AND (Varede + Sadere) <> 0 AND OperKind = 132\r\n" +
"END";
            ExecuteCommand(Script);
            Script =
"CREATE PROCEDURE [dbo].[usp_InvKalaSelectForTransfer]\r\n" +
"AS\r\n" +
"SELECT * FROM SanadKala";
            ExecuteCommand(Script);
            // Chooses each inventory that has at least one tblInvKala row for the year with a NULL
            // SentStatusCode. It returns all of that inventory's rows for the year from the view,
            // including rows already marked as sent.
            Script =
"ALTER PROCEDURE [dbo].[usp_InvKalaSelectForTransfer]\r\n" +
"(\r\n" +
"	@FinancialYear int\r\n" +
")\r\n" +
"AS\r\n" +
"BEGIN\r\n" +
"	SELECT * FROM [View_TblInvKala]\r\n" +
"    WHERE FinancialYear = @FinancialYear AND\r\n" +
"	    GInvID IN (SELECT DISTINCT GInvID FROM tblInvKala WHERE SentStatusCode IS NULL AND FinancialYear = @FinancialYear)\r\n" +
"END";
            ExecuteCommand(Script);
        }
    }
}
