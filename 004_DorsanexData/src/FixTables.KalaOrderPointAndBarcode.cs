/*
 * Upgrades the warehouse database's schema by sending fixed DDL and data statements, one per
 * ExecuteCommand call, in the order written. Each private method covers one area: warehouses,
 * reorder points, product barcodes, order/tracking numbers, contractor rate tables, or the
 * per-operation stock report. Within a method, later statements rely on earlier ones: views and
 * procedures are re-declared only after the columns they name have been added or dropped. The
 * methods share no state apart from ExecuteCommand.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data;

public partial class FixTables
{
#if false // built from FixTables.StoreWieldCountingAndInv.cs
    /// <summary>
    /// Adds the NoCalc and CloseInvDate columns to tblInv and drops its old account columns. It
    /// then re-declares the view, function and insert/update procedures so they match the new
    /// column set.
    /// </summary>
    private void Inv()
    {
        // A NOT NULL column with a default fills every existing row with 0. The constraint is
        // named so it can later be dropped by that name.
        string sql = "ALTER TABLE tblInv ADD NoCalc bit NOT NULL CONSTRAINT DF_tblInv_NoCalc DEFAULT 0";
        ExecuteCommand(sql);

        // Only the G-prefixed account and sub-detail keys remain after this. The view below joins
        // on those keys.
        sql = "ALTER TABLE dbo.tblInv DROP COLUMN AccID, TafzilID, TafzilID5, TafzilID6, KasrAccID, KasrTafzilID, KasrTafzilID5, KasrTafzilID6";
        ExecuteCommand(sql);

        // Nullable, so existing warehouses start with no close date.
        sql = "ALTER TABLE dbo.tblInv ADD CloseInvDate nvarchar(10) NULL";
        ExecuteCommand(sql);

        // ALTER VIEW must be the only statement in its batch, which is why it gets its own
        // ExecuteCommand call. Every join is a LEFT join, so a warehouse with an unset or
        // unmatched key still appears, with that lookup's code and name columns null.
        sql = @"ALTER VIEW [dbo].[View_Inv]
AS
SELECT Inv.InvID, Inv.GInvID, Inv.InvCode, Inv.InvName, Inv.GAccID, Inv.GTafzilID, Inv.GTafzilID5, Inv.GTafzilID6, Inv.GKasrAccID, Inv.GKasrTafzilID,
    Inv.GKasrTafzilID5, Inv.GKasrTafzilID6, JCd.AccCode, JCd.AccName, Sdtl4.SubDetailCode AS TafzilCode, Sdtl4.SubDetailName AS TafzilName,
	Sdtl5.SubDetailCode AS TafzilCode5, Sdtl5.SubDetailName AS TafzilName5, Sdtl6.SubDetailCode AS TafzilCode6, Sdtl6.SubDetailName AS TafzilName6,
    Kcd.AccCode AS KasrAccCode, Kcd.AccName AS KasrAccName, Kdtl4.SubDetailCode AS KasrTafzilCode, Kdtl4.SubDetailName AS KasrTafzilName,
	Kdtl5.SubDetailCode AS KasrTafzilCode5, Kdtl5.SubDetailName AS KasrTafzilName5, Kdtl6.SubDetailCode AS KasrTafzilCode6, Inv.GInvGroupID,
    Kdtl6.SubDetailName AS KasrTafzilName6, Inv.GCompanyID, dbo.InvGroup.InvGroupCode, dbo.InvGroup.InvGroupName, Inv.HavePeymankar, Inv.GCustomerID,
	Cst.CustNo, Cst.CustName, Inv.NoCalc, Inv.CloseInvDate
FROM dbo.tblInv AS Inv LEFT OUTER JOIN dbo.InvGroup ON Inv.GInvGroupID = dbo.InvGroup.GInvGroupID LEFT OUTER JOIN
    dbo.tblCustomer AS Cst ON Cst.GCustomerID = Inv.GCustomerID LEFT OUTER JOIN
    dbo.tblCoding AS Kcd ON Inv.GKasrAccID = Kcd.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Kdtl4 ON Inv.GKasrTafzilID = Kdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Kdtl5 ON Inv.GKasrTafzilID5 = Kdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Kdtl6 ON Inv.GKasrTafzilID6 = Kdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblCoding AS JCd ON Inv.GAccID = JCd.GAccID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl4 ON Inv.GTafzilID  = Sdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON Inv.GTafzilID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON Inv.GTafzilID6 = Sdtl6.GSubDetailID";
        ExecuteCommand(sql);
        // An inline function that selects tblInv.* keeps the column list it had when it was last
        // compiled. Re-declaring it after the column changes makes it return NoCalc and
        // CloseInvDate. DISTINCT collapses repeated InvUser rows for the same user and warehouse
        // into one.
        sql = @"ALTER FUNCTION [dbo].[fun_Inv]
(
	@GuCode uniqueidentifier
)
RETURNS TABLE
AS
RETURN
(
	SELECT DISTINCT tblInv.*
	FROM   tblInv INNER JOIN dbo.InvUser ON dbo.tblInv.GInvID = dbo.InvUser.GInvID
	WHERE  InvUser.GuCode = @GuCode
)";
        ExecuteCommand(sql);
        // The procedure makes the new GInvID with NEWID() and returns it as a one-row result named
        // GInvID. SET NOCOUNT ON keeps that SELECT as the only output the caller reads.
        sql = @"ALTER PROCEDURE [dbo].[usp_tblInvInsert]
(
	@InvCode nvarchar(10),
	@InvName nvarchar(50),
	@GCompanyID uniqueidentifier,
	@GAccID uniqueidentifier,
	@GTafzilID uniqueidentifier,
	@GTafzilID5 uniqueidentifier,
	@GTafzilID6 uniqueidentifier,
	@GKasrAccID uniqueidentifier,
	@GKasrTafzilID uniqueidentifier,
	@GKasrTafzilID5 uniqueidentifier,
	@GKasrTafzilID6 uniqueidentifier,
	@GInvGroupID uniqueidentifier,
    @NoCalc bit,
    @HavePeymankar bit,
    @GCustomerID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GInvID uniqueidentifier
SET @GInvID = NEWID()
INSERT INTO [tblInv] (
	[InvCode],
	[InvName],
	[GInvID],
	[GCompanyID],
	[GAccID],
	[GTafzilID],
	[GTafzilID5],
	[GTafzilID6],
	[GKasrAccID],
	[GKasrTafzilID],
	[GKasrTafzilID5],
	[GKasrTafzilID6],
	[GInvGroupID],
    [NoCalc],
    [HavePeymankar],
    [GCustomerID]
) VALUES (
	@InvCode,
	@InvName,
	@GInvID,
	@GCompanyID,
	@GAccID,
	@GTafzilID,
	@GTafzilID5,
	@GTafzilID6,
	@GKasrAccID,
	@GKasrTafzilID,
	@GKasrTafzilID5,
	@GKasrTafzilID6,
	@GInvGroupID,
    @NoCalc,
    @HavePeymankar,
    @GCustomerID
)
SELECT @GInvID AS GInvID";
        ExecuteCommand(sql);
        // Every column is overwritten, so callers must pass current values even for fields they
        // leave unchanged. An unknown GInvID matches no row and changes nothing.
        sql = @"ALTER PROCEDURE [dbo].[usp_tblInvUpdate]
(
	@InvCode nvarchar(10),
	@InvName nvarchar(50),
	@GInvID uniqueidentifier,
	@GCompanyID uniqueidentifier,
	@GAccID uniqueidentifier,
	@GTafzilID uniqueidentifier,
	@GTafzilID5 uniqueidentifier,
	@GTafzilID6 uniqueidentifier,
	@GKasrAccID uniqueidentifier,
	@GKasrTafzilID uniqueidentifier,
	@GKasrTafzilID5 uniqueidentifier,
	@GKasrTafzilID6 uniqueidentifier,
	@GInvGroupID uniqueidentifier,
    @NoCalc bit,
    @HavePeymankar bit,
    @GCustomerID uniqueidentifier
)
AS
SET NOCOUNT ON
UPDATE
	[tblInv]
SET
	[InvCode] = @InvCode,
	[InvName] = @InvName,
	[GCompanyID] = @GCompanyID,
	[GAccID] = @GAccID,
	[GTafzilID] = @GTafzilID,
	[GTafzilID5] = @GTafzilID5,
	[GTafzilID6] = @GTafzilID6,
	[GKasrAccID] = @GKasrAccID,
	[GKasrTafzilID] = @GKasrTafzilID,
	[GKasrTafzilID5] = @GKasrTafzilID5,
	[GKasrTafzilID6] = @GKasrTafzilID6,
	[GInvGroupID] = @GInvGroupID,
    [NoCalc] = @NoCalc,
    [HavePeymankar] = @HavePeymankar,
    [GCustomerID] = @GCustomerID
WHERE
	[GInvID] = @GInvID";
        ExecuteCommand(sql);

    }
#endif
    /// <summary>
    /// Adds description and buy-deadline columns to KalaOrderPoint and enforces one row per
    /// warehouse and product. It then drops the old key columns and re-declares the view and
    /// procedures with BuyDeadLine.
    /// </summary>
    private void KalaOrderPoint()
    {
        string sql = "ALTER TABLE dbo.KalaOrderPoint ADD DescDesc nvarchar(500) NULL ";
        ExecuteCommand(sql);
        sql = "ALTER TABLE dbo.KalaOrderPoint ADD DescDate nchar(10) NULL ";
        ExecuteCommand(sql);
        sql = "ALTER TABLE dbo.KalaOrderPoint ADD DescGuCode uniqueidentifier NULL ";
        ExecuteCommand(sql);
        // Existing order points receive 10 through the default. New rows get it only when an
        // insert omits the column, and the procedures below always supply it.
        sql = "ALTER TABLE dbo.KalaOrderPoint ADD BuyDeadLine int NOT NULL CONSTRAINT DF_KalaOrderPoint_BuyDeadLine DEFAULT 10";
        ExecuteCommand(sql);
        // Building a unique index fails if existing rows already share a (GInvID, GKalaID) pair.
        // Once it exists, IGNORE_DUP_KEY = ON makes a duplicate insert be discarded with a warning
        // instead of raising an error.
        sql = @"CREATE UNIQUE NONCLUSTERED INDEX IX_KalaOrderPoint ON dbo.KalaOrderPoint
	(
	GInvID,
	GKalaID
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
        ExecuteCommand(sql);
        sql = "ALTER TABLE dbo.KalaOrderPoint DROP COLUMN InvId, KalaId, QualityCode, GQualityCode";
        ExecuteCommand(sql);
        // Both joins are INNER, so an order point whose product is missing from
        // View_KalaServiceWithGroup, or whose warehouse is missing from View_Inv, is left out.
        sql= @"ALTER VIEW [dbo].[View_KalaOrderPoint]
AS
SELECT Kop.KalaOrderPointId, Kop.OrderPoint, Kop.MaxInventory, Kop.AutoOrder, Kop.OrderAmountTypeCode, Kop.OrderAmountFixed, Kop.GKalaOrderPointId, Kop.GCompanyID,
    Kop.GInvID, Kop.GKalaID, Kop.GKalaUnitID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.FaniNo, Kala.PeygiriNo, Kala.IranCode, Kala.KalaDesc, Kala.KalaDesc2,
	Kala.KalaDesc3, Kala.KalaDesc4, Kala.barCode, Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4, Kala.code5,
	Kala.name5, Kala.code6, Kala.name6, Kala.GGroupID, Inv.InvCode, Inv.InvName, Inv.AccCode, Inv.AccName, Inv.TafzilCode, Inv.TafzilName, Inv.TafzilCode5,
	Inv.TafzilName5, Inv.TafzilCode6, Inv.TafzilName6, Inv.KasrAccCode, Inv.KasrAccName, Inv.KasrTafzilCode, Inv.KasrTafzilName, Inv.KasrTafzilCode5,
	Inv.KasrTafzilName5, Inv.KasrTafzilCode6, Inv.KasrTafzilName6, BuyDeadLine
FROM  dbo.KalaOrderPoint AS Kop INNER JOIN dbo.View_KalaServiceWithGroup AS Kala ON Kop.GKalaID = Kala.GKalaID INNER JOIN dbo.View_Inv AS Inv ON Kop.GInvID = Inv.GInvID";
        ExecuteCommand(sql);
        // Copies only the requested warehouse's order points and View_Inv row, plus the whole
        // product view, into temp tables. It then joins them with the same inner joins and columns
        // as View_KalaOrderPoint and drops the temp tables at the end.
        sql = @"ALTER PROCEDURE [dbo].[usp_KalaOrderPointSelectByGInvID]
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
        ExecuteCommand(sql);
        // Returns the generated GKalaOrderPointId as a one-row result. A second point for the same
        // warehouse and product is silently dropped by IX_KalaOrderPoint, yet the new id is still
        // returned.
        sql = @"ALTER PROCEDURE [dbo].[usp_KalaOrderPointInsert]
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
        ExecuteCommand(sql);
        // Keyed on GKalaOrderPointId. Changing GInvID or GKalaID to a pair that another row
        // already holds runs into the unique index.
        sql = @"ALTER PROCEDURE [dbo].[usp_KalaOrderPointUpdate]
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
        ExecuteCommand(sql);
    }
    /// <summary>
    /// Creates the KalaBarcode table, which can hold several barcodes per product, and seeds it
    /// from the single barCode column of tblKala.
    /// </summary>
    private void KalaBarcode()
    {
        string sql ="CREATE TABLE [dbo].[KalaBarcode](\r\n\t[KalaBarcodeId] [int] IDENTITY(1,1) NOT NULL,\r\n\t[GKalaId] [uniqueidentifier] NOT NULL,\r\n\t[Barcode] [nvarchar](50) NOT NULL,\r\n CONSTRAINT [PK_KalaBarcode] PRIMARY KEY CLUSTERED\r\n(\r\n\t[KalaBarcodeId] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
        ExecuteCommand(sql);
        // Existing and default rows are marked 1. The extended property on the next statement
        // records the meaning of each code.
        sql = "ALTER TABLE dbo.KalaBarcode ADD CreateType tinyint NOT NULL CONSTRAINT DF_KalaBarcode_CreateType DEFAULT 1";
        ExecuteCommand(sql);
        sql = "DECLARE @v sql_variant\r\nSET @v = N'1 = User,  2 = System'\r\nEXECUTE sp_addextendedproperty N'MS_Description', @v, N'SCHEMA', N'dbo', N'TABLE', N'KalaBarcode', N'COLUMN', N'CreateType'";
        ExecuteCommand(sql);
        // Trims leading and trailing spaces, so '  4001 ' is stored as '4001'. Products whose
        // barcode is empty or only spaces are skipped, and every seeded row gets CreateType 1.
        sql = "INSERT INTO [KalaBarcode] ([GKalaId], [Barcode], [CreateType])\r\nSELECT GKalaID, LTRIM(RTRIM(barCode)), 1\r\nFROM tblKala\r\nWHERE LEN(LTRIM(RTRIM(barCode))) > 0 AND barCode NOT IN (SELECT [Barcode] FROM [KalaBarcode])";
        ExecuteCommand(sql);
        sql = "ALTER TABLE dbo.KalaBarcode DROP CONSTRAINT FK_KalaBarcode_tblKala";
        ExecuteCommand(sql);
    }

    /// <summary>
    /// Creates KalaSefRad, which links a product to an order number (SefareshNo) and a tracking
    /// number (RadyabiNo).
    /// </summary>
    private void KalaSefrad()
    {
        string sql = "CREATE TABLE [dbo].[KalaSefRad](\r\n\t[KalaSefRadId] [int] IDENTITY(1,1) NOT NULL,\r\n\t[GKalaSefRadId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GCompanyId] [uniqueidentifier] NULL,\r\n\t[GKalaId] [uniqueidentifier] NOT NULL,\r\n\t[SefareshNo] [nvarchar](50) NOT NULL,\r\n\t[RadyabiNo] [nvarchar](50) NOT NULL,\r\n CONSTRAINT [PK_KalaSefRad] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GKalaSefRadId] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
        ExecuteCommand(sql);
        // NEWID() fills the key when an insert omits it, so callers need not generate
        // GKalaSefRadId themselves.
        sql = "ALTER TABLE [dbo].[KalaSefRad] ADD  CONSTRAINT [DF_KalaSefRad_GKalaSefRadId]  DEFAULT (newid()) FOR [GKalaSefRadId]";
        ExecuteCommand(sql);
        // Each product may hold a given order/tracking pair once. Because IGNORE_DUP_KEY = ON, a
        // repeated insert is discarded with a warning rather than failing.
        sql = @"CREATE UNIQUE NONCLUSTERED INDEX IX_KalaSefRad ON dbo.KalaSefRad
	(
	GKalaId,
	RadyabiNo,
	SefareshNo
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
        ExecuteCommand(sql);
    }
    /// <summary>
    /// Creates the contractor table and the rate-agreement header and detail tables.
    /// </summary>
    private void BoronSepari()
    {
        string sql =
            "CREATE TABLE [dbo].[BSPeymankar](\r\n\t                            [GPeymankar] [uniqueidentifier] NOT NULL,\r\n\t                            [GPersonID] [uniqueidentifier] NOT NULL,\r\n\t                            [PerosnKindCode] [int] NOT NULL,\r\n\t                            [StatusCode] [int] NOT NULL,\r\n                             CONSTRAINT [PK_BSPeymankar] PRIMARY KEY CLUSTERED\r\n                            (\r\n\t                            [GPeymankar] ASC\r\n                            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n                            ) ON [PRIMARY] ";
        ExecuteCommand(sql);
        // Each rate agreement has a number, a validity range in PNFromDate and PNToDate, and
        // creator and last-editor stamps. Dates are stored as 10-character text.
        sql =
            "CREATE TABLE [dbo].[BSPeymanNerkh](\r\n\t[GPeymanNerkhID] [uniqueidentifier] NOT NULL,\r\n\t[PeymanNerkhNo] [nvarchar](50) NOT NULL,\r\n\t[PNFromDate] [nchar](10) NOT NULL,\r\n\t[PNToDate] [nchar](10) NOT NULL,\r\n\t[CreatedBy] [uniqueidentifier] NOT NULL,\r\n\t[CreatedDate] [nchar](10) NOT NULL,\r\n\t[LastUpdatedBy] [uniqueidentifier] NOT NULL,\r\n\t[LastUpdatedDate] [nchar](10) NOT NULL,\r\n CONSTRAINT [PK_BSPeymanNerkh] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GPeymanNerkhID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY] ";
        ExecuteCommand(sql);
        // Holds one price per service within an agreement, linked to its header through
        // GPeymanNerkhID. decimal(18, 0) stores whole amounts only.
        sql =
            "CREATE TABLE [dbo].[BSPeymanNerkhDetail](\r\n\t                        [GPeymanNerkhDetailID] [uniqueidentifier] NOT NULL,\r\n\t                        [GPeymanNerkhID] [uniqueidentifier] NOT NULL,\r\n\t                        [GServiceID] [uniqueidentifier] NOT NULL,\r\n\t                        [Price] [decimal](18, 0) NOT NULL,\r\n                         CONSTRAINT [PK_BSPeymanNerkhDetail] PRIMARY KEY CLUSTERED\r\n                        (\r\n\t                        [GPeymanNerkhDetailID] ASC\r\n                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n                        ) ON [PRIMARY] ";
        ExecuteCommand(sql);
        sql =
            "IF OBJECT_ID(N'dbo.BSPeymanNerkhDetail', N'U') IS NULL CREATE TABLE [dbo].[BSPeymanNerkhDetail](\r\n\t                        [GPeymanNerkhDetailID] [uniqueidentifier] NOT NULL,\r\n\t                        [GPeymanNerkhID] [uniqueidentifier] NOT NULL,\r\n\t                        [GServiceID] [uniqueidentifier] NOT NULL,\r\n\t                        [Price] [decimal](18, 0) NOT NULL,\r\n                         CONSTRAINT [PK_BSPeymanNerkhDetail] PRIMARY KEY CLUSTERED\r\n                        (\r\n\t                        [GPeymanNerkhDetailID] ASC\r\n                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n                        ) ON [PRIMARY] ";
        ExecuteCommand(sql);
    }
    /// <summary>
    /// Re-declares the stock report that produces, per product, a quantity column and an amount
    /// column for each operation kind. The report can be filtered by warehouse, year, date range
    /// and, optionally, order and tracking number.
    /// </summary>
    private void usp_GetKalaReportTafkikOperkind()
    {
        // A cursor over the year's distinct (OperKind, StockOperKindCode, OperKindName) triples
        // appends two CASE columns per triple, with localized captions built from OperKindName.
        // Each CASE yields net quantity (varede minus sadere) or net amount only when the row's
        // pair matches, else 0. Example: varede 10 and sadere 4 give 6 in that pair's column. The
        // first subquery branch totals everything before @FromDate under the fixed pair (132, 1),
        // which the cursor always adds as the opening balance. Dates are compared as
        // text, so their text order must match date order. Quotes in text parameters are doubled
        // so they stay inside the literals.
        string sql = @"ALTER Proc [dbo].[usp_GetKalaReportTafkikOperkind]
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
+ ''' And OperDate < ''' + REPLACE(@FromDate, '''', '''''') + ''''
if (@SefareshNo is not null)
    Set @cmdText = @cmdText + ' And Sefaresh = ''' + REPLACE(@SefareshNo, '''', '''''') + ''''
if (@RadyabiNo is not null)
    Set @cmdText = @cmdText + ' And Radyabi = ''' + REPLACE(@RadyabiNo, '''', '''''') + ''''
Set @cmdText = @cmdText + ' Group By KalaNo, KalaName, vahed1, InvKalaTypeId'
Set @cmdText = @cmdText + '
Union All
Select OperKind, StockOperKindCode, kala.KalaNo, kala.KalaName, kala.vahed1, Sum(Varede) AS varede, Sum(Sadere) AS sadere,
	Sum(VaredePrice) AS varedePrice, Sum(SaderePrice) AS saderePrice, InvKalaTypeId
From View_SanadKala AS vsk Inner Join View_KalaServiceWithGroup kala
    On kala.GKalaID = vsk.GKalaID
Where FinancialYear = ' + cast(@FinancialYear AS nvarchar(10)) + ' And GInvID = ''' + cast(@GInvID AS nvarchar(50))
+ ''' And OperDate Between ''' + REPLACE(@FromDate, '''', '''''') + ''' And ''' + REPLACE(@ToDate, '''', '''''') + ''''
if (@SefareshNo is not null)
    Set @cmdText = @cmdText + ' And Sefaresh = ''' + REPLACE(@SefareshNo, '''', '''''') + ''''
if (@RadyabiNo is not null)
    Set @cmdText = @cmdText + ' And Radyabi = ''' + REPLACE(@RadyabiNo, '''', '''''') + ''''
Set @cmdText = @cmdText + ' GROUP BY KalaNo, KalaName, vahed1, OperKind, StockOperKindCode, InvKalaTypeId
) subquery INNER JOIN InvKalaType ON subquery.InvKalaTypeID = InvKalaType.InvKalaTypeID
Order By KalaNo, sadere '
--print @cmdText
Exec (@cmdText)";
        // The outer query does not regroup, so each product yields one row per operation pair,
        // with non-zero values only in that pair's columns. Rows are sorted by product number,
        // then by total issued quantity.
        ExecuteCommand(sql);
    }
}
