/*
 * Each private method sends a fixed sequence of T-SQL batches to the database through
 * ExecuteCommand, one string per call, reusing one local variable for the text. Header rows live
 * in ProductionQC and their lines in ProductionQCDetail, and each line points to one QCIndex row
 * and one TestMethod row. Alter_QCIndex, Alter_TestMethod and Create_ProductionQC must all run
 * before Create_ProductionQCDetail, because its constraint batch adds foreign keys to all three
 * tables and a key default on ProductionQC. Within each method a batch depends on the ones before
 * it, so the order of statements cannot change. Every CREATE names a fixed object, so running a
 * method a second time meets objects that already exist.
 */
using System.Data.SqlClient;
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// The ALTER TABLE batches need the table from the first batch, and each ALTER PROCEDURE
        /// needs the stub procedure created just before it.
        /// </summary>
        private void Create_ProductionQC()
        {
            string strSql;

            // Each header row links to a production run through GProductionID. The loss product
            // and stock balancing links allow NULL, so the select procedures reach them with outer
            // joins. LossPrice is decimal(18, 0) and keeps whole numbers only, so a value of 12.6
            // is stored as 13. The date columns are text of at most 10 characters, not a date
            // type, so any comparison on them is a string comparison.
            strSql = @"CREATE TABLE [dbo].[ProductionQC](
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
            this.ExecuteCommand(strSql);
            // These four link columns are added after creation. They allow NULL, so existing rows
            // stay valid. The insert and update procedures below never mention them, so inserts
            // leave them NULL and updates leave them unchanged.
            strSql = @"ALTER TABLE dbo.ProductionQC ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            this.ExecuteCommand(strSql);
            // Both statements restate the type given at creation, decimal(20, 8): up to 12 digits
            // before the point and 8 after. Neither gives NULL or NOT NULL, so SQL Server applies
            // the session's nullability default to both columns.
            strSql = @"ALTER TABLE [dbo].[ProductionQC] ALTER COLUMN LossAmount decimal(20, 8)
ALTER TABLE [dbo].[ProductionQC] ALTER COLUMN QCOKAmount decimal(20, 8)";
            this.ExecuteCommand(strSql);
            // A stub with no parameters, so that the next batch can use ALTER PROCEDURE, which
            // needs an existing procedure of that name.
            strSql = @"CREATE PROCEDURE [dbo].[usp_ProductionQCInsert]
AS
SELECT * FROM ProductionQC";
            this.ExecuteCommand(strSql);
            // The key is made with NEWID() inside the procedure, not passed in. It comes back as a
            // one-row result set with the column ProductionQCID, so the caller must read that
            // result to learn the new key. SET NOCOUNT ON keeps row-count messages out of what the
            // caller receives.
            strSql = @"ALTER PROCEDURE [dbo].[usp_ProductionQCInsert] (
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
            this.ExecuteCommand(strSql);
            // Inner joins to Production, tblKala and tblInv mean that a QC row whose production
            // run, produced item or inventory row is missing returns nothing. tblKala is joined
            // twice. The produced item's fields come back as ProductNo, ProductName, ProductVahed
            // and ProductFaniNo. The loss item's fields, from alias tblKala_1, keep their plain
            // names and are NULL when GLossProductID is NULL. TUA_User is also joined twice, to
            // get the creator and last-updater names.
            strSql = @"CREATE PROCEDURE [dbo].[usp_ProductionQCSelect] (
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
            this.ExecuteCommand(strSql);
            // Uses the same columns and joins as usp_ProductionQCSelect, but filters on the
            // production run's FinancialYear. Rows are therefore grouped by the year of their
            // production, not by ProductionQCDate.
            strSql = @"CREATE PROCEDURE [dbo].[usp_ProductionQCSelectAll]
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
            this.ExecuteCommand(strSql);
            // A stub, so the following ALTER PROCEDURE has an existing procedure to change.
            strSql = @"CREATE PROCEDURE [dbo].[usp_ProductionQCUpdate]
AS
SELECT * FROM ProductionQC";
            this.ExecuteCommand(strSql);
            // Overwrites every stored column, including GCreatedBy and CreatedDate, so a caller
            // must pass back the original creation values to keep them. A key that matches no row
            // updates nothing and raises no error.
            strSql = @"ALTER PROCEDURE [dbo].[usp_ProductionQCUpdate] (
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
            this.ExecuteCommand(strSql);
            // Deletes only the header row. The foreign key from ProductionQCDetail has no cascade
            // option, so this delete fails while lines still reference the header.
            // usp_ProductionQCDetailDeleteByProductionQCID must run first for the same key.
            strSql = @"CREATE PROCEDURE [dbo].[usp_ProductionQCDelete] (
	@ProductionQCID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM [ProductionQC]
WHERE [ProductionQCID] = @ProductionQCID";
            this.ExecuteCommand(strSql);

        }


        /// <summary>
        /// The constraint batch here needs ProductionQC, QCIndex and TestMethod to exist already.
        /// </summary>
        private void Create_ProductionQCDetail()
        {
            string strSql;

            // Each line belongs to one header and names one quality index and one test method. All
            // three text columns are NOT NULL, so a caller must pass an empty string rather than
            // NULL when there is nothing to record.
            strSql = @"CREATE TABLE [dbo].[ProductionQCDetail](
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
            this.ExecuteCommand(strSql);
            // One batch of several statements. It gives both tables a NEWID() key default, so
            // direct inserts that omit the key still get one, and it adds three foreign keys. WITH
            // CHECK validates existing rows when each key is added, and the CHECK CONSTRAINT lines
            // leave each key enabled.
            strSql = @"ALTER TABLE [dbo].[ProductionQC] ADD  CONSTRAINT [DF_ProductionQC_ProductionQCID]  DEFAULT (newid()) FOR [ProductionQCID]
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
            this.ExecuteCommand(strSql);
            // These are the same four nullable link columns as on the header.
            // usp_ProductionQCDetailSelectByProductionQCID joins them to fetch sale request,
            // project and MasrafUnit display fields.
            strSql = @"ALTER TABLE dbo.ProductionQCDetail ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            this.ExecuteCommand(strSql);
            // The line key is generated with NEWID() inside the procedure. The four link columns
            // are not parameters, so inserts made through this procedure leave them NULL.
            strSql = @"CREATE PROCEDURE [dbo].[usp_ProductionQCDetailInsert] (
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
            this.ExecuteCommand(strSql);
            // Every join is an outer join, so a line is still returned when a link is NULL or its
            // target row is absent; the joined fields are then NULL. View_CenterProjects is joined
            // twice, once for each project column, with code and name aliased VcpCode1/VcpName1
            // and VcpCode2/VcpName2.
            strSql = @"CREATE PROCEDURE [dbo].[usp_ProductionQCDetailSelectByProductionQCID] (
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
            this.ExecuteCommand(strSql);
            // Returns a single row holding 1 when any line uses the given index, and an empty
            // result otherwise. FK_ProductionQCDetail_QCIndex blocks usp_QCIndexDelete while such
            // a line exists, so this check shows in advance whether that delete can succeed.
            strSql = @"CREATE PROCEDURE [dbo].[usp_ProductionQCDetailSelectByQCIndexIDTop] (
	@QCIndexID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Top 1 1
FROM
	[ProductionQCDetail]
WHERE
	[QCIndexID] = @QCIndexID";
            this.ExecuteCommand(strSql);
            // The same existence check for a test method, matching
            // FK_ProductionQCDetail_TestMethod, which blocks usp_TestMethodDelete while any line
            // uses the method.
            strSql = @"CREATE PROCEDURE [dbo].[usp_ProductionQCDetailSelectByTestMethodIDTop] (
	@TestMethodID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Top 1 1
FROM
	[ProductionQCDetail]
WHERE
	[TestMethodID] = @TestMethodID";
            this.ExecuteCommand(strSql);
            // Removes all lines of one header at once; a header with no lines deletes nothing. It
            // must run before usp_ProductionQCDelete for the same key.
            strSql = @"CREATE PROCEDURE [dbo].[usp_ProductionQCDetailDeleteByProductionQCID] (
	@ProductionQCID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[ProductionQCDetail]
WHERE
	[ProductionQCID] = @ProductionQCID";
            this.ExecuteCommand(strSql);

        }

        /// <summary>
        /// This method depends on none of the others, but it must run before
        /// Create_ProductionQCDetail adds its foreign key to QCIndex.
        /// </summary>
        private void Alter_QCIndex()
        {
            string strSql;

            // QCIndexCode is limited to 10 characters and has no unique constraint, so duplicate
            // codes are accepted.
            strSql = @"CREATE TABLE [dbo].[QCIndex](
	[QCIndexID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[QCIndexCode] [nvarchar](10) NOT NULL,
	[QCIndexName] [nvarchar](100) NOT NULL,
	[QCIndexDesc] [nvarchar](500) NOT NULL,
 CONSTRAINT [PK_QCIndex] PRIMARY KEY CLUSTERED
(
	[QCIndexID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(strSql);
            // Gives direct inserts a key; the insert procedure below supplies its own key anyway.
            strSql = @"ALTER TABLE [dbo].[QCIndex] ADD  CONSTRAINT [DF_QCIndex_QCIndexID]  DEFAULT (newid()) FOR [QCIndexID]";
            this.ExecuteCommand(strSql);
            // Returns the generated key as a one-row result set with the column QCIndexID.
            strSql = @"CREATE PROCEDURE [dbo].[usp_QCIndexInsert] (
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
            this.ExecuteCommand(strSql);
            // Returns zero or one row, because QCIndexID is the primary key.
            strSql = @"CREATE PROCEDURE [dbo].[usp_QCIndexSelect] (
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
            this.ExecuteCommand(strSql);
            // Has no filter and no ORDER BY, so row order is not guaranteed.
            strSql = @"CREATE PROCEDURE [dbo].[usp_QCIndexSelectAll] AS
SET NOCOUNT ON
SELECT
	[QCIndexID],
	[QCIndexCode],
	[QCIndexName],
	[QCIndexDesc]
FROM
	[QCIndex]";
            this.ExecuteCommand(strSql);
            // Replaces all three text fields; a key that matches nothing changes no row.
            strSql = @"CREATE PROCEDURE [dbo].[usp_QCIndexUpdate] (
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
            this.ExecuteCommand(strSql);
            // Fails while any ProductionQCDetail line references the index.
            strSql = @"CREATE PROCEDURE [dbo].[usp_QCIndexDelete] (
	@QCIndexID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[QCIndex]
WHERE
	[QCIndexID] = @QCIndexID";
            this.ExecuteCommand(strSql);

        }

        /// <summary>
        /// Follows the same pattern as Alter_QCIndex. It must run before Create_ProductionQCDetail
        /// adds FK_ProductionQCDetail_TestMethod.
        /// </summary>
        private void Alter_TestMethod()
        {
            string strSql;

            // TestMethodCode holds at most 10 characters and has no unique constraint, so
            // duplicate codes are accepted.
            strSql = @"CREATE TABLE [dbo].[TestMethod](
	[TestMethodID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[TestMethodCode] [nvarchar](10) NOT NULL,
	[TestMethodName] [nvarchar](100) NOT NULL,
	[TestMethodDesc] [nvarchar](500) NOT NULL,
 CONSTRAINT [PK_TestMethod] PRIMARY KEY CLUSTERED
(
	[TestMethodID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(strSql);
            // Gives inserts that omit TestMethodID a generated key.
            strSql = @"ALTER TABLE [dbo].[TestMethod] ADD  CONSTRAINT [DF_TestMethod_TestMethodID]  DEFAULT (newid()) FOR [TestMethodID]";
            this.ExecuteCommand(strSql);
            // The caller reads the new key from the one-row result set with the column
            // TestMethodID.
            strSql = @"CREATE PROCEDURE [dbo].[usp_TestMethodInsert] (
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
            this.ExecuteCommand(strSql);
            // Returns zero or one row, because TestMethodID is the primary key.
            strSql = @"CREATE PROCEDURE [dbo].[usp_TestMethodSelect] (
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
            this.ExecuteCommand(strSql);
            // Has no ORDER BY, so callers must sort the rows themselves if order matters.
            strSql = @"CREATE PROCEDURE [dbo].[usp_TestMethodSelectAll] AS
SET NOCOUNT ON
SELECT
	[TestMethodID],
	[TestMethodCode],
	[TestMethodName],
	[TestMethodDesc]
FROM
	[TestMethod]";
            this.ExecuteCommand(strSql);
            // Replaces code, name and description together, so a caller changing one field must
            // pass the current values of the other two.
            strSql = @"CREATE PROCEDURE [dbo].[usp_TestMethodUpdate] (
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
            this.ExecuteCommand(strSql);
            // Fails while any detail line still references the method;
            // usp_ProductionQCDetailSelectByTestMethodIDTop can check for such lines first.
            strSql = @"CREATE PROCEDURE [dbo].[usp_TestMethodDelete] (
	@TestMethodID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[TestMethod]
WHERE
	[TestMethodID] = @TestMethodID";
            this.ExecuteCommand(strSql);

        }
    }
}
