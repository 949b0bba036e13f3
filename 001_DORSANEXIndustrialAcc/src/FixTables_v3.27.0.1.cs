/*
 * Builds the SQL Server schema for production quality-control records: a QC header table, a detail
 * table, and two lookup tables, each with stored procedures to insert, read, update and delete
 * rows. Each method puts T-SQL text into one local string and hands it to ExecuteCommand, one step
 * after another, so the statements run in the order written. Create_ProductionQCDetail adds a
 * default to ProductionQC and foreign keys to ProductionQC, QCIndex and TestMethod. So
 * Create_ProductionQC, Alter_QCIndex and Alter_TestMethod must have run before it, or that batch
 * fails on a missing table.
 */
namespace DORSANEX.IndustrialAcc {
    public partial class FixTables {
        
        /// <summary>
        /// Creates the QC header table and adds four nullable columns to it. It then creates the
        /// header procedures. The insert and update procedures are built in two steps: first a
        /// CREATE with a placeholder body, then an ALTER that puts in the real parameter list and
        /// body.
        /// </summary>
        private void Create_ProductionQC() {
            // Dates are stored as nvarchar(10) strings, not date types. LossPrice is decimal(18,
            // 0), so it keeps no fractional digits, while both amount columns keep eight. The key
            // has no default here; Create_ProductionQCDetail adds DF_ProductionQC_ProductionQCID
            // later.
            string sqlCommand = @"CREATE TABLE [dbo].[ProductionQC](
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
            this.ExecuteCommand(sqlCommand);
            // The four added columns are nullable, so rows that already exist take NULL without
            // needing a default. None of the header procedures below lists them in its columns.
            sqlCommand = @"ALTER TABLE dbo.ProductionQC ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            this.ExecuteCommand(sqlCommand);
            // Both columns keep the NOT NULL that the table was created with.
            sqlCommand = @"ALTER TABLE [dbo].[ProductionQC] ALTER COLUMN LossAmount decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[ProductionQC] ALTER COLUMN QCOKAmount decimal(20, 8) NOT NULL";
            // Both ALTER COLUMN statements go to the server as a single batch in one
            // ExecuteCommand call.
            this.ExecuteCommand(sqlCommand);
            // This placeholder exists only so that the ALTER PROCEDURE below has a procedure to
            // alter. If this call is removed, the next step fails because the procedure does not
            // exist.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_ProductionQCInsert]
AS
SELECT * FROM ProductionQC";
            this.ExecuteCommand(sqlCommand);
            // The caller does not pass the key. The procedure makes one with NEWID() and returns
            // it as a one-row result named ProductionQCID. SET NOCOUNT ON stops row-count
            // messages, so that SELECT is the only result the caller reads.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_ProductionQCInsert] (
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
            this.ExecuteCommand(sqlCommand);
            // The inner joins to Production, tblKala and tblInv mean a QC row returns nothing if
            // its production, product or inventory row is missing. The left joins keep the row and
            // give NULLs when GLossProductID, GStockInventoryBalancingID or a user id has no
            // match. tblKala is joined twice. The production's product comes back aliased as
            // ProductNo/ProductName/ProductVahed/ProductFaniNo. The loss product (tblKala_1) comes
            // back under the plain KalaNo/KalaName/vahed1/FaniNo names.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_ProductionQCSelect] (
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
            this.ExecuteCommand(sqlCommand);
            // Uses the same column list and joins as usp_ProductionQCSelect, so changes to one
            // likely belong in both. Rows are filtered by the FinancialYear of the joined
            // Production row, not by ProductionQCDate. QC rows whose production lacks a product or
            // inventory match are dropped by the inner joins.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_ProductionQCSelectAll] 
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
            this.ExecuteCommand(sqlCommand);
            // Placeholder body again, replaced by the ALTER below; the ALTER only works if this
            // CREATE ran first.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_ProductionQCUpdate]
AS
SELECT * FROM ProductionQC";
            this.ExecuteCommand(sqlCommand);
            // Every column is overwritten, including GCreatedBy and CreatedDate. The caller must
            // therefore pass the original creation values back. GCreatedBy is NOT NULL, so passing
            // NULL fails the update. An unknown ProductionQCID matches no row and changes nothing,
            // without raising an error.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_ProductionQCUpdate] (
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
            this.ExecuteCommand(sqlCommand);
            // Deletes only the header row. FK_ProductionQCDetail_ProductionQC has no ON DELETE
            // clause, so this delete fails while detail rows still reference the header. Run
            // usp_ProductionQCDetailDeleteByProductionQCID first.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_ProductionQCDelete] (
	@ProductionQCID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM [ProductionQC]
WHERE [ProductionQCID] = @ProductionQCID";
            this.ExecuteCommand(sqlCommand);
        }
        
        /// <summary>
        /// Creates the detail table and then, in one batch, the key defaults for both QC tables and
        /// the three foreign keys. It then adds the same four nullable columns as the header and
        /// creates the detail procedures. The foreign keys make ProductionQC, QCIndex and
        /// TestMethod prerequisites for this method.
        /// </summary>
        private void Create_ProductionQCDetail() {
            // Each detail row ties one header to one QC index and one test method. The three text
            // columns are NOT NULL, so callers must pass empty strings, not NULL, when they have
            // no text.
            string sqlCommand = @"CREATE TABLE [dbo].[ProductionQCDetail](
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
            this.ExecuteCommand(sqlCommand);
            // WITH CHECK checks any rows already present against each new foreign key when the key
            // is added. The CHECK CONSTRAINT lines keep each key enabled for later inserts and
            // updates. The NEWID() defaults only apply when an insert leaves out the key; the
            // insert procedures in this file always supply their own.
            sqlCommand = @"ALTER TABLE [dbo].[ProductionQC] ADD  CONSTRAINT [DF_ProductionQC_ProductionQCID]  DEFAULT (newid()) FOR [ProductionQCID]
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
            this.ExecuteCommand(sqlCommand);
            // Unlike the header's copies, these four columns are read by
            // usp_ProductionQCDetailSelectByProductionQCID, which looks each one up. The insert
            // procedure below does not set them, so rows it creates have NULL there.
            sqlCommand = @"ALTER TABLE dbo.ProductionQCDetail ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            this.ExecuteCommand(sqlCommand);
            // The new detail key is generated with NEWID() and returned as a one-row result.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_ProductionQCDetailInsert] (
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
            this.ExecuteCommand(sqlCommand);
            // Every join here is a LEFT OUTER JOIN, so a detail row is returned even when its sale
            // request, center project, expense unit or lookup row is missing; those fields come
            // back NULL. View_CenterProjects is joined twice under the aliases Vcp1 and Vcp2, one
            // for each of CenterProjectId1 and CenterProjectId2. The outputs are aliased
            // VcpCode1/VcpName1 and VcpCode2/VcpName2 so they stay apart.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_ProductionQCDetailSelectByProductionQCID] (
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
            this.ExecuteCommand(sqlCommand);
            // Returns one row holding the constant 1 if any detail row references the index, and
            // an empty result otherwise. A caller can use this to see that usp_QCIndexDelete would
            // break FK_ProductionQCDetail_QCIndex before calling it.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_ProductionQCDetailSelectByQCIndexIDTop] (
	@QCIndexID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT Top 1 1 
FROM
	[ProductionQCDetail]
WHERE
	[QCIndexID] = @QCIndexID";
            this.ExecuteCommand(sqlCommand);
            // Same existence check as the QC index one, for test methods; an empty result means
            // FK_ProductionQCDetail_TestMethod will not block usp_TestMethodDelete.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_ProductionQCDetailSelectByTestMethodIDTop] (
	@TestMethodID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT Top 1 1 
FROM
	[ProductionQCDetail]
WHERE
	[TestMethodID] = @TestMethodID";
            this.ExecuteCommand(sqlCommand);
            // Removes all detail rows of one header in a single statement; a header with no
            // details affects zero rows and still succeeds. This has to run before
            // usp_ProductionQCDelete for that header.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_ProductionQCDetailDeleteByProductionQCID] (
	@ProductionQCID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[ProductionQCDetail]
WHERE
	[ProductionQCID] = @ProductionQCID";
            this.ExecuteCommand(sqlCommand);
        }
        
        /// <summary>
        /// Creates the QCIndex lookup table, its key default and its procedures. This must run
        /// before Create_ProductionQCDetail, whose FK_ProductionQCDetail_QCIndex references this
        /// table.
        /// </summary>
        private void Alter_QCIndex() {
            string sqlCommand = @"CREATE TABLE [dbo].[QCIndex](
	[QCIndexID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[QCIndexCode] [nvarchar](10) NOT NULL,
	[QCIndexName] [nvarchar](100) NOT NULL,
	[QCIndexDesc] [nvarchar](500) NOT NULL,
 CONSTRAINT [PK_QCIndex] PRIMARY KEY CLUSTERED 
(
	[QCIndexID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(sqlCommand);
            // Lets inserts that leave out QCIndexID get a key from the server; usp_QCIndexInsert
            // sets its own key anyway.
            sqlCommand = @"ALTER TABLE [dbo].[QCIndex] ADD  CONSTRAINT [DF_QCIndex_QCIndexID]  DEFAULT (newid()) FOR [QCIndexID]";
            this.ExecuteCommand(sqlCommand);
            // Returns the generated key as a one-row result named QCIndexID, in the same way as
            // the other insert procedures here.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_QCIndexInsert] (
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
            this.ExecuteCommand(sqlCommand);
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_QCIndexSelect] (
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
            this.ExecuteCommand(sqlCommand);
            // No filter and no ORDER BY, so callers get every index in whatever order the server
            // chooses.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_QCIndexSelectAll] AS

SET NOCOUNT ON

SELECT
	[QCIndexID],
	[QCIndexCode],
	[QCIndexName],
	[QCIndexDesc]
FROM
	[QCIndex]";
            this.ExecuteCommand(sqlCommand);
            // Matches on QCIndexID only; an unknown id updates zero rows without error. The code,
            // name and description are all replaced.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_QCIndexUpdate] (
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
            this.ExecuteCommand(sqlCommand);
            // Fails with a foreign-key error while any ProductionQCDetail row still uses this
            // index; usp_ProductionQCDetailSelectByQCIndexIDTop reports whether that is the case.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_QCIndexDelete] (
	@QCIndexID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[QCIndex]
WHERE
	[QCIndexID] = @QCIndexID";
            this.ExecuteCommand(sqlCommand);
        }
        
        /// <summary>
        /// Builds the TestMethod lookup table the same way as QCIndex: table, key default, then
        /// insert, select, select-all, update and delete procedures.
        /// FK_ProductionQCDetail_TestMethod references it, so it must exist before
        /// Create_ProductionQCDetail runs.
        /// </summary>
        private void Alter_TestMethod() {
            string sqlCommand = @"CREATE TABLE [dbo].[TestMethod](
	[TestMethodID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[TestMethodCode] [nvarchar](10) NOT NULL,
	[TestMethodName] [nvarchar](100) NOT NULL,
	[TestMethodDesc] [nvarchar](500) NOT NULL,
 CONSTRAINT [PK_TestMethod] PRIMARY KEY CLUSTERED 
(
	[TestMethodID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(sqlCommand);
            // Default key for inserts that leave out TestMethodID; usp_TestMethodInsert supplies
            // its own NEWID() value.
            sqlCommand = @"ALTER TABLE [dbo].[TestMethod] ADD  CONSTRAINT [DF_TestMethod_TestMethodID]  DEFAULT (newid()) FOR [TestMethodID]";
            this.ExecuteCommand(sqlCommand);
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_TestMethodInsert] (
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
            // Each statement here is run alone, so a failure at any step leaves the steps before
            // it in place.
            this.ExecuteCommand(sqlCommand);
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_TestMethodSelect] (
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
            this.ExecuteCommand(sqlCommand);
            // Returns every test method with no filter and no guaranteed order.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_TestMethodSelectAll] AS

SET NOCOUNT ON

SELECT
	[TestMethodID],
	[TestMethodCode],
	[TestMethodName],
	[TestMethodDesc]
FROM
	[TestMethod]";
            this.ExecuteCommand(sqlCommand);
            // Replaces code, name and description for the matching id; an unknown id changes
            // nothing and raises no error.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_TestMethodUpdate] (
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
            this.ExecuteCommand(sqlCommand);
            // Blocked by FK_ProductionQCDetail_TestMethod while detail rows reference the method;
            // usp_ProductionQCDetailSelectByTestMethodIDTop tells a caller whether any do.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_TestMethodDelete] (
	@TestMethodID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[TestMethod]
WHERE
	[TestMethodID] = @TestMethodID";
            this.ExecuteCommand(sqlCommand);
        }
    }
}
