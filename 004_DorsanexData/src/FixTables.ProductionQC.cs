/*
 * Builds the SQL Server schema for production quality control: a header table of QC results per
 * production run, a detail table of individual checks under each header, and two lookup tables for
 * QC indexes and test methods, with stored procedures over each. Every step is a T-SQL string
 * handed to ExecuteCommand, in the order written. The detail table's foreign keys reference
 * ProductionQC, QCIndex and TestMethod, so Create_ProductionQCDetail can only succeed once those
 * three tables exist. The insert procedures generate the GUID key themselves and return it as a
 * one-row result.
 */
using System.Data.SqlClient;
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates the ProductionQC header table, adds four nullable link columns to it, and
        /// defines its insert, select, select-all, update and delete procedures. Columns ending in
        /// Date are nvarchar(10) text, so they compare and sort as strings, not as dates.
        /// </summary>
        private void Create_ProductionQC()
        {
            string strProcedure;
            // LossPrice is decimal(18, 0), so it holds whole numbers only, while LossAmount and
            // QCOKAmount keep eight decimal places; a loss of 1.25 is stored as 1.25000000.
            strProcedure =
                @"CREATE TABLE [dbo].[ProductionQC](
	[ProductionQCID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GProductionID] [uniqueidentifier] NOT NULL,
	[ProductionQCDate] [nvarchar](10) NOT NULL,
	[GLossProductID] [uniqueidentifier] NULL,
	[GStockInventoryBalancingID] [uniqueidentifier] NULL,
	[LossAmount] [decimal](20, 8) NOT NULL,
	[LossPrice] [decimal](18, 0) NOT NULL,
	[QCOKAmount] [decimal](20, 8) NOT NULL,
	[GCreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [nvarchar](10) NOT NULL,
	[GLastUpdatedID] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NOT NULL,
 CONSTRAINT [PK_ProductionQC] PRIMARY KEY CLUSTERED
(
	[ProductionQCID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(strProcedure);

            // The four added columns are nullable, which lets ALTER TABLE add them to a table that
            // already holds rows without supplying values.
            strProcedure = @"ALTER TABLE dbo.ProductionQC ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(strProcedure);

            // Re-declares both quantity columns as decimal(20, 8) NOT NULL, the same type the
            // insert and update procedures take for @LossAmount and @QCOKAmount; the two
            // statements go in one batch.
            strProcedure = @"ALTER TABLE [dbo].[ProductionQC] ALTER COLUMN LossAmount decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[ProductionQC] ALTER COLUMN QCOKAmount decimal(20, 8) NOT NULL";
            ExecuteCommand(strProcedure);

            // The ALTER PROCEDURE below needs a procedure of this name to exist, so one is created
            // first with a placeholder body and then replaced.
            strProcedure = @"CREATE PROCEDURE [dbo].[usp_ProductionQCInsert]
AS
SELECT * FROM ProductionQC";
            // CREATE and ALTER PROCEDURE must each be the first statement of a batch, which is why
            // every procedure is sent through its own ExecuteCommand call.
            ExecuteCommand(strProcedure);

            // The key comes from NEWID() inside the procedure rather than from the caller, and the
            // final SELECT returns it as a single-row column ProductionQCID that the caller reads
            // to learn the new row's ID. SET NOCOUNT ON keeps the row-count message from arriving
            // ahead of that result.
            strProcedure = @"ALTER PROCEDURE [dbo].[usp_ProductionQCInsert] (
	@GProductionID uniqueidentifier,
	@ProductionQCDate nvarchar(10),
	@GLossProductID uniqueidentifier,
	@GStockInventoryBalancingID uniqueidentifier,
	@LossAmount decimal(20, 8),
	@LossPrice decimal(18, 0),
	@QCOKAmount decimal(20, 8),
	@GCreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@GLastUpdatedID uniqueidentifier,
	@LastUpdatedDate nvarchar(10)
)
AS
SET NOCOUNT ON
DECLARE @ProductionQCID uniqueidentifier
SET @ProductionQCID = NEWID()
INSERT INTO [ProductionQC] (
	[ProductionQCID],
	[GProductionID],
	[ProductionQCDate],
	[GLossProductID],
	[GStockInventoryBalancingID],
	[LossAmount],
	[LossPrice],
	[QCOKAmount],
	[GCreatedBy],
	[CreatedDate],
	[GLastUpdatedID],
	[LastUpdatedDate]
) VALUES (
	@ProductionQCID,
	@GProductionID,
	@ProductionQCDate,
	@GLossProductID,
	@GStockInventoryBalancingID,
	@LossAmount,
	@LossPrice,
	@QCOKAmount,
	@GCreatedBy,
	@CreatedDate,
	@GLastUpdatedID,
	@LastUpdatedDate
)
SELECT @ProductionQCID AS ProductionQCID";
            ExecuteCommand(strProcedure);

            // Inner joins to Production, tblKala and tblInv mean a QC row whose production run,
            // product or inventory row is missing returns nothing. The loss product, stock
            // balancing record and both users are outer-joined, leaving their columns null when
            // the link is null or unmatched. tblKala appears twice: unaliased for the produced
            // item, whose columns are renamed Product*, and as tblKala_1 for the loss item.
            strProcedure = @"CREATE PROCEDURE [dbo].[usp_ProductionQCSelect] (
	@ProductionQCID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.ProductionQC.ProductionQCID, dbo.ProductionQC.GProductionID, dbo.ProductionQC.ProductionQCDate, dbo.ProductionQC.GLossProductID,
        dbo.ProductionQC.GStockInventoryBalancingID, dbo.ProductionQC.LossAmount, dbo.ProductionQC.LossPrice, dbo.ProductionQC.QCOKAmount,
        dbo.ProductionQC.GCreatedBy, dbo.ProductionQC.CreatedDate, dbo.ProductionQC.GLastUpdatedID, dbo.ProductionQC.LastUpdatedDate, dbo.Production.GInvID,
        SIB.StockInventoryBalancingNo, tblKala_1.KalaNo, tblKala_1.KalaName, tblKala_1.vahed1, tblKala_1.FaniNo, dbo.Production.ProductionNo,
        dbo.Production.ProductionDate, dbo.Production.Atf, dbo.Production.Amount, dbo.Production.FinancialYear, dbo.TUA_User.uName AS CreatedByName,
        TUA_User_1.uName AS LastUpdatedByName, dbo.tblKala.KalaNo AS ProductNo, dbo.tblKala.KalaName AS ProductName, dbo.tblKala.vahed1 AS ProductVahed,
        dbo.tblKala.FaniNo AS ProductFaniNo, dbo.tblInv.InvName
FROM  dbo.ProductionQC INNER JOIN
        dbo.Production ON dbo.ProductionQC.GProductionID = dbo.Production.GProductionId INNER JOIN
        dbo.tblKala ON dbo.Production.GProductId = dbo.tblKala.GKalaID INNER JOIN
        dbo.tblInv ON dbo.Production.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
        dbo.StockInventoryBalancing AS SIB ON dbo.ProductionQC.GStockInventoryBalancingID = SIB.GStockInventoryBalancingID LEFT OUTER JOIN
        dbo.tblKala AS tblKala_1 ON dbo.ProductionQC.GLossProductID = tblKala_1.GKalaID LEFT OUTER JOIN
        dbo.TUA_User ON dbo.TUA_User.GuCode = dbo.ProductionQC.GCreatedBy LEFT OUTER JOIN
        dbo.TUA_User AS TUA_User_1 ON dbo.ProductionQC.GLastUpdatedID = TUA_User_1.GuCode
WHERE [ProductionQCID] = @ProductionQCID";
            ExecuteCommand(strProcedure);

            // Same column list and joins as usp_ProductionQCSelect, filtered by the production
            // run's FinancialYear instead of the QC ID; a QC row belongs to a year through its
            // Production row, not through its own date.
            strProcedure = @"CREATE PROCEDURE [dbo].[usp_ProductionQCSelectAll]
(
	@FinancialYear int
)
AS
SET NOCOUNT ON
SELECT dbo.ProductionQC.ProductionQCID, dbo.ProductionQC.GProductionID, dbo.ProductionQC.ProductionQCDate, dbo.ProductionQC.GLossProductID,
        dbo.ProductionQC.GStockInventoryBalancingID, dbo.ProductionQC.LossAmount, dbo.ProductionQC.LossPrice, dbo.ProductionQC.QCOKAmount,
        dbo.ProductionQC.GCreatedBy, dbo.ProductionQC.CreatedDate, dbo.ProductionQC.GLastUpdatedID, dbo.ProductionQC.LastUpdatedDate, dbo.Production.GInvID,
        SIB.StockInventoryBalancingNo, tblKala_1.KalaNo, tblKala_1.KalaName, tblKala_1.vahed1, tblKala_1.FaniNo, dbo.Production.ProductionNo,
        dbo.Production.ProductionDate, dbo.Production.Atf, dbo.Production.Amount, dbo.Production.FinancialYear, dbo.TUA_User.uName AS CreatedByName,
        TUA_User_1.uName AS LastUpdatedByName, dbo.tblKala.KalaNo AS ProductNo, dbo.tblKala.KalaName AS ProductName, dbo.tblKala.vahed1 AS ProductVahed,
        dbo.tblKala.FaniNo AS ProductFaniNo, dbo.tblInv.InvName
FROM  dbo.ProductionQC INNER JOIN
        dbo.Production ON dbo.ProductionQC.GProductionID = dbo.Production.GProductionId INNER JOIN
        dbo.tblKala ON dbo.Production.GProductId = dbo.tblKala.GKalaID INNER JOIN
        dbo.tblInv ON dbo.Production.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
        dbo.StockInventoryBalancing AS SIB ON dbo.ProductionQC.GStockInventoryBalancingID = SIB.GStockInventoryBalancingID LEFT OUTER JOIN
        dbo.tblKala AS tblKala_1 ON dbo.ProductionQC.GLossProductID = tblKala_1.GKalaID LEFT OUTER JOIN
        dbo.TUA_User ON dbo.TUA_User.GuCode = dbo.ProductionQC.GCreatedBy LEFT OUTER JOIN
        dbo.TUA_User AS TUA_User_1 ON dbo.ProductionQC.GLastUpdatedID = TUA_User_1.GuCode
WHERE Production.FinancialYear = @FinancialYear";
            ExecuteCommand(strProcedure);

            // Placeholder so the following ALTER has a procedure to replace.
            strProcedure = @"CREATE PROCEDURE [dbo].[usp_ProductionQCUpdate]
AS
SELECT * FROM ProductionQC";
            ExecuteCommand(strProcedure);

            // Overwrites every column, including GCreatedBy and CreatedDate, so callers must pass
            // back the original creation values or they are replaced. An ID that matches no row
            // updates nothing and raises no error.
            strProcedure = @"ALTER PROCEDURE [dbo].[usp_ProductionQCUpdate] (
	@ProductionQCID uniqueidentifier,
	@GProductionID uniqueidentifier,
	@ProductionQCDate nvarchar(10),
	@GLossProductID uniqueidentifier,
	@GStockInventoryBalancingID uniqueidentifier,
	@LossAmount decimal(20, 8),
	@LossPrice decimal(18, 0),
	@QCOKAmount decimal(20, 8),
	@GCreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@GLastUpdatedID uniqueidentifier,
	@LastUpdatedDate nvarchar(10)
)
AS
SET NOCOUNT ON
UPDATE
	[ProductionQC]
SET
	[GProductionID] = @GProductionID,
	[ProductionQCDate] = @ProductionQCDate,
	[GLossProductID] = @GLossProductID,
	[GStockInventoryBalancingID] = @GStockInventoryBalancingID,
	[LossAmount] = @LossAmount,
	[LossPrice] = @LossPrice,
	[QCOKAmount] = @QCOKAmount,
	[GCreatedBy] = @GCreatedBy,
	[CreatedDate] = @CreatedDate,
	[GLastUpdatedID] = @GLastUpdatedID,
	[LastUpdatedDate] = @LastUpdatedDate
WHERE
	[ProductionQCID] = @ProductionQCID";
            ExecuteCommand(strProcedure);

            // Fails while ProductionQCDetail rows still reference this ID through
            // FK_ProductionQCDetail_ProductionQC; run usp_ProductionQCDetailDeleteByProductionQCID
            // for the same ID first.
            strProcedure = @"CREATE PROCEDURE [dbo].[usp_ProductionQCDelete] (
	@ProductionQCID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM [ProductionQC]
WHERE [ProductionQCID] = @ProductionQCID";
            ExecuteCommand(strProcedure);
        }

        /// <summary>
        /// Creates the detail table, its ID defaults and foreign keys, then its procedures. It must
        /// run after Create_ProductionQC, Alter_QCIndex and Alter_TestMethod, because the foreign
        /// keys reference their tables.
        /// </summary>
        private void Create_ProductionQCDetail()
        {
            string strProcedure;
            strProcedure =
                @"CREATE TABLE [dbo].[ProductionQCDetail](
	[ProductionQCDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[ProductionQCID] [uniqueidentifier] NOT NULL,
	[QCIndexID] [uniqueidentifier] NOT NULL,
	[TestMethodID] [uniqueidentifier] NOT NULL,
	[StandardRange] [nvarchar](200) NOT NULL,
	[TestResources] [nvarchar](200) NOT NULL,
	[QualityControlDesc] [nvarchar](500) NOT NULL,
 CONSTRAINT [PK_ProductionQCDetail] PRIMARY KEY CLUSTERED
(
	[ProductionQCDetailID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(strProcedure);
            // Besides the detail table's own constraints, this batch also gives
            // ProductionQC.ProductionQCID its newid() default. WITH CHECK makes each foreign key
            // validate existing rows as it is added, and CHECK CONSTRAINT leaves it enabled, so
            // later inserts with a ProductionQCID, QCIndexID or TestMethodID that has no parent
            // row are rejected.
            strProcedure = @"ALTER TABLE [dbo].[ProductionQC] ADD  CONSTRAINT [DF_ProductionQC_ProductionQCID]  DEFAULT (newid()) FOR [ProductionQCID]
ALTER TABLE [dbo].[ProductionQCDetail] ADD  CONSTRAINT [DF_ProductionQCDetail_ProductionQCDetailID]  DEFAULT (newid()) FOR [ProductionQCDetailID]
ALTER TABLE [dbo].[ProductionQCDetail]  WITH CHECK ADD  CONSTRAINT [FK_ProductionQCDetail_ProductionQC] FOREIGN KEY([ProductionQCID])
REFERENCES [dbo].[ProductionQC] ([ProductionQCID])
ALTER TABLE [dbo].[ProductionQCDetail] CHECK CONSTRAINT [FK_ProductionQCDetail_ProductionQC]
ALTER TABLE [dbo].[ProductionQCDetail]  WITH CHECK ADD  CONSTRAINT [FK_ProductionQCDetail_QCIndex] FOREIGN KEY([QCIndexID])
REFERENCES [dbo].[QCIndex] ([QCIndexID])
ALTER TABLE [dbo].[ProductionQCDetail] CHECK CONSTRAINT [FK_ProductionQCDetail_QCIndex]
ALTER TABLE [dbo].[ProductionQCDetail]  WITH CHECK ADD  CONSTRAINT [FK_ProductionQCDetail_TestMethod] FOREIGN KEY([TestMethodID])
REFERENCES [dbo].[TestMethod] ([TestMethodID])
ALTER TABLE [dbo].[ProductionQCDetail] CHECK CONSTRAINT [FK_ProductionQCDetail_TestMethod]";
            ExecuteCommand(strProcedure);

            // Same four nullable link columns as on ProductionQC; the detail select resolves them
            // through View_SaleRequestMaster, View_CenterProjects and MasrafUnit.
            strProcedure = @"ALTER TABLE dbo.ProductionQCDetail ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(strProcedure);

            // The new detail ID is generated here and returned as a one-row result.
            strProcedure = @"CREATE PROCEDURE [dbo].[usp_ProductionQCDetailInsert] (
	@ProductionQCID uniqueidentifier,
	@QCIndexID uniqueidentifier,
	@TestMethodID uniqueidentifier,
	@StandardRange nvarchar(200),
	@TestResources nvarchar(200),
	@QualityControlDesc nvarchar(500)
)
AS
SET NOCOUNT ON
DECLARE @ProductionQCDetailID uniqueidentifier
SET @ProductionQCDetailID = NEWID()
INSERT INTO [ProductionQCDetail] (
	[ProductionQCDetailID],
	[ProductionQCID],
	[QCIndexID],
	[TestMethodID],
	[StandardRange],
	[TestResources],
	[QualityControlDesc]
) VALUES (
	@ProductionQCDetailID,
	@ProductionQCID,
	@QCIndexID,
	@TestMethodID,
	@StandardRange,
	@TestResources,
	@QualityControlDesc
)
SELECT @ProductionQCDetailID AS ProductionQCDetailID";
            ExecuteCommand(strProcedure);

            // Every join here is an outer join, so each detail row of the header is returned even
            // when its index, method, sale request, project or MasrafUnit lookup finds no match;
            // those columns then come back null. View_CenterProjects is joined twice, as Vcp1 and
            // Vcp2, once per project column.
            strProcedure = @"CREATE PROCEDURE [dbo].[usp_ProductionQCDetailSelectByProductionQCID] (
	@ProductionQCID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.ProductionQCDetail.*, dbo.QCIndex.QCIndexCode,
       dbo.QCIndex.QCIndexName, dbo.TestMethod.TestMethodCode, dbo.TestMethod.TestMethodName,Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,
    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM   dbo.ProductionQCDetail LEFT OUTER JOIN
       dbo.TestMethod ON dbo.ProductionQCDetail.TestMethodID = dbo.TestMethod.TestMethodID LEFT OUTER JOIN
       dbo.QCIndex ON dbo.ProductionQCDetail.QCIndexID = dbo.QCIndex.QCIndexID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON ProductionQCDetail.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON ProductionQCDetail.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON ProductionQCDetail.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON ProductionQCDetail.MasrafUnitId = Mu.MasrafUnitId
WHERE [ProductionQCID] = @ProductionQCID";
            ExecuteCommand(strProcedure);

            // Returns one row holding 1 when at least one detail uses the given QC index and an
            // empty result otherwise, so a caller can test for use without reading detail rows.
            strProcedure = @"CREATE PROCEDURE [dbo].[usp_ProductionQCDetailSelectByQCIndexIDTop] (
	@QCIndexID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Top 1 1
FROM
	[ProductionQCDetail]
WHERE
	[QCIndexID] = @QCIndexID";
            ExecuteCommand(strProcedure);

            // Same existence test as the QCIndex version, keyed on TestMethodID.
            strProcedure = @"CREATE PROCEDURE [dbo].[usp_ProductionQCDetailSelectByTestMethodIDTop] (
	@TestMethodID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Top 1 1
FROM
	[ProductionQCDetail]
WHERE
	[TestMethodID] = @TestMethodID";
            ExecuteCommand(strProcedure);

            // Removes all checks of one header in one statement; a header with zero details
            // deletes nothing and raises no error.
            strProcedure = @"CREATE PROCEDURE [dbo].[usp_ProductionQCDetailDeleteByProductionQCID] (
	@ProductionQCID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[ProductionQCDetail]
WHERE
	[ProductionQCID] = @ProductionQCID";
            ExecuteCommand(strProcedure);
        }

        /// <summary>
        /// Creates the QCIndex lookup table, a newid() default for its key, and its five
        /// procedures. The table must exist before Create_ProductionQCDetail adds
        /// FK_ProductionQCDetail_QCIndex.
        /// </summary>
        private void Alter_QCIndex()
        {
            string strProcedure;
            strProcedure =
                @"CREATE TABLE [dbo].[QCIndex](
	[QCIndexID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[QCIndexCode] [nvarchar](10) NOT NULL,
	[QCIndexName] [nvarchar](100) NOT NULL,
	[QCIndexDesc] [nvarchar](500) NOT NULL,
 CONSTRAINT [PK_QCIndex] PRIMARY KEY CLUSTERED
(
	[QCIndexID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(strProcedure);
            strProcedure =
                @"ALTER TABLE [dbo].[QCIndex] ADD  CONSTRAINT [DF_QCIndex_QCIndexID]  DEFAULT (newid()) FOR [QCIndexID]";
            ExecuteCommand(strProcedure);

            // Like the other inserts, generates the ID with NEWID() and returns it as a one-row
            // result named QCIndexID.
            strProcedure =
                @"CREATE PROCEDURE [dbo].[usp_QCIndexInsert] (
	@QCIndexCode nvarchar(10),
	@QCIndexName nvarchar(100),
	@QCIndexDesc nvarchar(500)
)
AS
SET NOCOUNT ON
DECLARE @QCIndexID uniqueidentifier
SET @QCIndexID = NEWID()
INSERT INTO [QCIndex] (
	[QCIndexID],
	[QCIndexCode],
	[QCIndexName],
	[QCIndexDesc]
) VALUES (
	@QCIndexID,
	@QCIndexCode,
	@QCIndexName,
	@QCIndexDesc
)
SELECT @QCIndexID AS QCIndexID";
            ExecuteCommand(strProcedure);

            strProcedure = @"CREATE PROCEDURE [dbo].[usp_QCIndexSelect] (
	@QCIndexID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT
	[QCIndexID],
	[QCIndexCode],
	[QCIndexName],
	[QCIndexDesc]
FROM
	[QCIndex]
WHERE
	[QCIndexID] = @QCIndexID";
            ExecuteCommand(strProcedure);

            // Takes no parameters and has no WHERE, so it returns every index row.
            strProcedure = @"CREATE PROCEDURE [dbo].[usp_QCIndexSelectAll] AS
SET NOCOUNT ON
SELECT
	[QCIndexID],
	[QCIndexCode],
	[QCIndexName],
	[QCIndexDesc]
FROM
	[QCIndex]";
            ExecuteCommand(strProcedure);

            // An ID that matches no row updates nothing and raises no error.
            strProcedure = @"CREATE PROCEDURE [dbo].[usp_QCIndexUpdate] (
	@QCIndexID uniqueidentifier,
	@QCIndexCode nvarchar(10),
	@QCIndexName nvarchar(100),
	@QCIndexDesc nvarchar(500)
)
AS
SET NOCOUNT ON
UPDATE
	[QCIndex]
SET
	[QCIndexCode] = @QCIndexCode,
	[QCIndexName] = @QCIndexName,
	[QCIndexDesc] = @QCIndexDesc
WHERE
	[QCIndexID] = @QCIndexID";
            ExecuteCommand(strProcedure);

            // Fails while ProductionQCDetail rows reference this index;
            // usp_ProductionQCDetailSelectByQCIndexIDTop can tell beforehand.
            strProcedure = @"CREATE PROCEDURE [dbo].[usp_QCIndexDelete] (
	@QCIndexID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[QCIndex]
WHERE
	[QCIndexID] = @QCIndexID";
            ExecuteCommand(strProcedure);
        }

        /// <summary>
        /// Creates the TestMethod lookup table with the same column shape as QCIndex, its key
        /// default and five procedures; it must exist before Create_ProductionQCDetail adds
        /// FK_ProductionQCDetail_TestMethod.
        /// </summary>
        private void Alter_TestMethod()
        {
            string strProcedure;
            strProcedure =
                @"CREATE TABLE [dbo].[TestMethod](
	[TestMethodID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[TestMethodCode] [nvarchar](10) NOT NULL,
	[TestMethodName] [nvarchar](100) NOT NULL,
	[TestMethodDesc] [nvarchar](500) NOT NULL,
 CONSTRAINT [PK_TestMethod] PRIMARY KEY CLUSTERED
(
	[TestMethodID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(strProcedure);
            strProcedure =
                @"ALTER TABLE [dbo].[TestMethod] ADD  CONSTRAINT [DF_TestMethod_TestMethodID]  DEFAULT (newid()) FOR [TestMethodID]";
            ExecuteCommand(strProcedure);

            // Generates the ID with NEWID() and returns it as a one-row result named TestMethodID.
            strProcedure =
                @"CREATE PROCEDURE [dbo].[usp_TestMethodInsert] (
	@TestMethodCode nvarchar(10),
	@TestMethodName nvarchar(100),
	@TestMethodDesc nvarchar(500)
)
AS
SET NOCOUNT ON
DECLARE @TestMethodID uniqueidentifier
SET @TestMethodID = NEWID()
INSERT INTO [TestMethod] (
	[TestMethodID],
	[TestMethodCode],
	[TestMethodName],
	[TestMethodDesc]
) VALUES (
	@TestMethodID,
	@TestMethodCode,
	@TestMethodName,
	@TestMethodDesc
)
SELECT @TestMethodID AS TestMethodID";
            ExecuteCommand(strProcedure);

            strProcedure = @"CREATE PROCEDURE [dbo].[usp_TestMethodSelect] (
	@TestMethodID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT
	[TestMethodID],
	[TestMethodCode],
	[TestMethodName],
	[TestMethodDesc]
FROM
	[TestMethod]
WHERE
	[TestMethodID] = @TestMethodID";
            ExecuteCommand(strProcedure);

            strProcedure = @"CREATE PROCEDURE [dbo].[usp_TestMethodSelectAll] AS
SET NOCOUNT ON
SELECT
	[TestMethodID],
	[TestMethodCode],
	[TestMethodName],
	[TestMethodDesc]
FROM
	[TestMethod]";
            ExecuteCommand(strProcedure);

            // An ID that matches no row updates nothing and raises no error.
            strProcedure = @"CREATE PROCEDURE [dbo].[usp_TestMethodUpdate] (
	@TestMethodID uniqueidentifier,
	@TestMethodCode nvarchar(10),
	@TestMethodName nvarchar(100),
	@TestMethodDesc nvarchar(500)
)
AS
SET NOCOUNT ON
UPDATE
	[TestMethod]
SET
	[TestMethodCode] = @TestMethodCode,
	[TestMethodName] = @TestMethodName,
	[TestMethodDesc] = @TestMethodDesc
WHERE
	[TestMethodID] = @TestMethodID";
            ExecuteCommand(strProcedure);

            // Fails while ProductionQCDetail rows reference this method;
            // usp_ProductionQCDetailSelectByTestMethodIDTop can tell beforehand.
            strProcedure = @"CREATE PROCEDURE [dbo].[usp_TestMethodDelete] (
	@TestMethodID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[TestMethod]
WHERE
	[TestMethodID] = @TestMethodID";
            ExecuteCommand(strProcedure);
        }
    }
}
