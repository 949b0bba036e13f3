/*
 * Creates the RequestPardakht table and the SQL Server objects around it by sending T-SQL batches,
 * one at a time, to ExecuteCommand in a fixed order. The table comes first, then its defaults and
 * three added columns, then insert, update and delete procedures, then View_ReqPardakht, which the
 * single-row and by-reference select procedures read from. Wherever a procedure or view gets its
 * body through ALTER, a stub CREATE is sent just before it. The list procedures and the status
 * updater first roll each request's RequestPardakhtDetail rows and their linked tblPardakht rows
 * into a #RpDetail temp table, then join it back to the header row.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// The batches depend on each other's order: every ALTER TABLE here needs the table from
        /// the first batch, and the insert and update procedures list the columns those ALTERs add.
        /// </summary>
        private void ReqPardakht()
        {
            // Dates and times are stored as fixed-width text (10 and 5 characters), not date
            // types. The list and status procedures compare the first four characters of
            // RequestPardakhtDate with @FinancialYear. Every link column is nullable except
            // GCreatedBy, which is required.
            string strCommand =
@"CREATE TABLE [dbo].[RequestPardakht](
	[RequestPardakhtId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[RequestPardakhtNo] [nvarchar](10) NOT NULL,
	[RequestPardakhtDate] [nvarchar](10) NOT NULL,
	[RequestPardakhtTime] [nvarchar](5) NOT NULL,
	[RequestPardakhtDesc] [nvarchar](2000) NOT NULL,
	[RequestPardakhtStatusCode] [tinyint] NOT NULL,
	[GBranchId] [uniqueidentifier] NULL,
	[OperKindCode] [tinyint] NOT NULL,
	[GRequestBuyId] [uniqueidentifier] NULL,
	[GPreFactorMasterId] [uniqueidentifier] NULL,
	[GTankhahCostId] [uniqueidentifier] NULL,
	[CenterProjectId1] [uniqueidentifier] NULL,
	[CenterProjectId2] [uniqueidentifier] NULL,
	[MasrafUnitId] [uniqueidentifier] NULL,
	[GCreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[OkDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_RequestPardakht] PRIMARY KEY CLUSTERED
(
	[RequestPardakhtId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(strCommand);
            // These defaults apply only when an INSERT leaves the column out.
            // usp_RequestPardakhtInsert makes its own NEWID() and passes an explicit status, so
            // neither default is used through that procedure.
            strCommand =
@"ALTER TABLE [dbo].[RequestPardakht] ADD  CONSTRAINT [DF_RequestPardakht_RequestPardakhtId]  DEFAULT (newid()) FOR [RequestPardakhtId]
ALTER TABLE [dbo].[RequestPardakht] ADD  CONSTRAINT [DF_RequestPardakht_RequestPardakhtStatusCode]  DEFAULT ((1)) FOR [RequestPardakhtStatusCode]";
            ExecuteCommand(strCommand);
            // Neither the insert nor the update procedure below lists GPardakhtId, so rows written
            // through them keep it NULL on insert and unchanged on update. The view and list
            // procedures still return it.
            strCommand = "ALTER TABLE [dbo].[RequestPardakht] ADD GPardakhtId uniqueidentifier NULL";
            ExecuteCommand(strCommand);
            strCommand = "ALTER TABLE [dbo].[RequestPardakht] ADD GSaleRequestId uniqueidentifier NULL";
            ExecuteCommand(strCommand);
            // Because the new column is NOT NULL with a default, SQL Server fills every existing
            // row with 1 when adding it. Only code 2 gets a label in the view and list procedures,
            // and usp_RequestPardakhtUpdateStatus is what moves rows from 1 to 2.
            strCommand = "ALTER TABLE dbo.RequestPardakht ADD PardakhtStatusCode tinyint NOT NULL CONSTRAINT DF_RequestPardakht_PardakhtStatusCode DEFAULT 1";
            ExecuteCommand(strCommand);
            // ALTER PROCEDURE needs the procedure to exist already, so this throwaway body is
            // created first and then replaced by the next batch. The same CREATE-then-ALTER pair
            // is used for the other procedures and for the view below.
            strCommand =
@"CREATE PROCEDURE [dbo].[usp_RequestPardakhtInsert]
AS
SELECT * FROM RequestPardakht";
            ExecuteCommand(strCommand);
            // The key is made here with NEWID() rather than taken from the caller. It is returned
            // as a one-row result with a single column named RequestPardakhtId. SET NOCOUNT ON
            // keeps the row-count message out, so that SELECT is the only result the caller
            // receives.
            strCommand =
@"ALTER PROCEDURE [dbo].[usp_RequestPardakhtInsert]
(
	@RequestPardakhtNo nvarchar(10),
	@RequestPardakhtDate nvarchar(10),
	@RequestPardakhtTime nvarchar(5),
	@RequestPardakhtDesc nvarchar(2000),
	@RequestPardakhtStatusCode tinyint,
	@GBranchId uniqueidentifier,
	@OperKindCode tinyint,
	@GRequestBuyId uniqueidentifier,
	@GPreFactorMasterId uniqueidentifier,
	@GTankhahCostId uniqueidentifier,
	@CenterProjectId1 uniqueidentifier,
	@CenterProjectId2 uniqueidentifier,
	@MasrafUnitId uniqueidentifier,
	@GCreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@GLastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10),
	@GOkBy uniqueidentifier,
	@OkDate nvarchar(10),
    @GSaleRequestId uniqueidentifier,
    @PardakhtStatusCode tinyint
)
AS
SET NOCOUNT ON
DECLARE @RequestPardakhtId uniqueidentifier
SET @RequestPardakhtId = NEWID()
INSERT INTO [RequestPardakht] (
	[RequestPardakhtId],
	[RequestPardakhtNo],
	[RequestPardakhtDate],
	[RequestPardakhtTime],
	[RequestPardakhtDesc],
	[RequestPardakhtStatusCode],
	[GBranchId],
	[OperKindCode],
	[GRequestBuyId],
	[GPreFactorMasterId],
	[GTankhahCostId],
	[CenterProjectId1],
	[CenterProjectId2],
	[MasrafUnitId],
	[GCreatedBy],
	[CreatedDate],
	[GLastUpdatedBy],
	[LastUpdatedDate],
	[GOkBy],
	[OkDate],
    [GSaleRequestId],
    [PardakhtStatusCode]
) VALUES (
	@RequestPardakhtId,
	@RequestPardakhtNo,
	@RequestPardakhtDate,
	@RequestPardakhtTime,
	@RequestPardakhtDesc,
	@RequestPardakhtStatusCode,
	@GBranchId,
	@OperKindCode,
	@GRequestBuyId,
	@GPreFactorMasterId,
	@GTankhahCostId,
	@CenterProjectId1,
	@CenterProjectId2,
	@MasrafUnitId,
	@GCreatedBy,
	@CreatedDate,
	@GLastUpdatedBy,
	@LastUpdatedDate,
	@GOkBy,
	@OkDate,
    @GSaleRequestId,
    @PardakhtStatusCode
)
SELECT @RequestPardakhtId AS RequestPardakhtId";
            ExecuteCommand(strCommand);
            strCommand =
@"CREATE PROCEDURE [dbo].[usp_RequestPardakhtUpdate]
AS
SELECT * FROM RequestPardakht";
            ExecuteCommand(strCommand);
            // Overwrites every listed column of the row with the given key, including GCreatedBy
            // and CreatedDate. Callers must therefore pass back the stored values for any fields
            // they do not mean to change. A key that matches no row updates nothing and raises no
            // error.
            strCommand =
@"ALTER PROCEDURE [dbo].[usp_RequestPardakhtUpdate]
(
	@RequestPardakhtId uniqueidentifier,
	@RequestPardakhtNo nvarchar(10),
	@RequestPardakhtDate nvarchar(10),
	@RequestPardakhtTime nvarchar(5),
	@RequestPardakhtDesc nvarchar(2000),
	@RequestPardakhtStatusCode tinyint,
	@GBranchId uniqueidentifier,
	@OperKindCode tinyint,
	@GRequestBuyId uniqueidentifier,
	@GPreFactorMasterId uniqueidentifier,
	@GTankhahCostId uniqueidentifier,
	@CenterProjectId1 uniqueidentifier,
	@CenterProjectId2 uniqueidentifier,
	@MasrafUnitId uniqueidentifier,
	@GCreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@GLastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10),
	@GOkBy uniqueidentifier,
	@OkDate nvarchar(10),
    @GSaleRequestId uniqueidentifier,
    @PardakhtStatusCode tinyint
)
AS
SET NOCOUNT ON
UPDATE
	[RequestPardakht]
SET
	[RequestPardakhtNo] = @RequestPardakhtNo,
	[RequestPardakhtDate] = @RequestPardakhtDate,
	[RequestPardakhtTime] = @RequestPardakhtTime,
	[RequestPardakhtDesc] = @RequestPardakhtDesc,
	[RequestPardakhtStatusCode] = @RequestPardakhtStatusCode,
	[GBranchId] = @GBranchId,
	[OperKindCode] = @OperKindCode,
	[GRequestBuyId] = @GRequestBuyId,
	[GPreFactorMasterId] = @GPreFactorMasterId,
	[GTankhahCostId] = @GTankhahCostId,
	[CenterProjectId1] = @CenterProjectId1,
	[CenterProjectId2] = @CenterProjectId2,
	[MasrafUnitId] = @MasrafUnitId,
	[GCreatedBy] = @GCreatedBy,
	[CreatedDate] = @CreatedDate,
	[GLastUpdatedBy] = @GLastUpdatedBy,
	[LastUpdatedDate] = @LastUpdatedDate,
	[GOkBy] = @GOkBy,
	[OkDate] = @OkDate,
	[GSaleRequestId] = @GSaleRequestId,
    [PardakhtStatusCode] = @PardakhtStatusCode
WHERE
	[RequestPardakhtId] = @RequestPardakhtId";
            ExecuteCommand(strCommand);
            // Deletes only the header row with this key. This statement does not touch any
            // RequestPardakhtDetail rows.
            strCommand =
@"CREATE PROCEDURE [dbo].[usp_RequestPardakhtDelete] (
	@RequestPardakhtId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[RequestPardakht]
WHERE
	[RequestPardakhtId] = @RequestPardakhtId";
            ExecuteCommand(strCommand);
            strCommand =
@"CREATE VIEW [dbo].[VIEW_ReqPardakht]
AS
SELECT * FROM dbo.RequestPardakht AS Rp";
            ExecuteCommand(strCommand);
            // The single INNER JOIN, to RequestPardakhtStatus, drops any request whose status code
            // has no row there. Every other join is a LEFT JOIN, so a missing branch, user,
            // project or linked record only yields NULL name columns. TUA_User is joined three
            // times (creator, last updater, GOkBy) and View_CenterProjects twice. TanKhah is
            // reached only through TankhahCost. The fixed '' and 0 columns sit in the same names
            // and positions as the values usp_RequestPardakhtSelectAll computes, so both return
            // the same column layout.
            strCommand =
@"ALTER VIEW [dbo].[View_ReqPardakht]
AS
SELECT Rp.RequestPardakhtId, Rp.RequestPardakhtNo, Rp.RequestPardakhtDate, Rp.RequestPardakhtTime, Rp.RequestPardakhtDesc, Rp.RequestPardakhtStatusCode,
	Rp.GBranchId, Rp.OperKindCode, Rp.GRequestBuyId, Rp.GPreFactorMasterId, Rp.GTankhahCostId, Rp.CenterProjectId1, Rp.CenterProjectId2, Rp.MasrafUnitId,
	Rp.GCreatedBy, Cr.uName AS CreatedByName, Rp.CreatedDate, Rp.GLastUpdatedBy, Lu.uName AS LastUpdatedByName, Rp.LastUpdatedDate, Rp.GOkBy, Rp.OkDate,
	Rps.RequestPardakhtStatusName, Pfm.PreFactorNo, Pfm.CustName AS PreFactorCustName, Tk.TankhahName, Tkc.TankhahCostNo, Tu.uName AS OkByName,
	Br.RequestNumber AS RequestBuyNo, SdtlBr.SubDetailName AS RequestBuyCustName, Mu.MasrafUnitCode, Mu.MasrafUnitName, Vcp1.SubDetailCode AS VcpCode1,
	Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Brc.BranchCode, Brc.BranchName, Opk.Title AS OperKindName,
	Rp.GPardakhtId, '' AS PardakhtNo, '' AS PardakhtDate, '' AS ReqPardakhtNo, '' AS ReqPardakhtDate, 0 AS SumPrice, 0 AS SumCashPrice, 0 AS SumChequePrice, 0 AS SumBankPrice,
	Rp.GSaleRequestId, Sr.SaleRequestNo, Sr.CustName AS SaleRequestName, PardakhtStatusCode, CASE PardakhtStatusCode WHEN 2 THEN N'پرداخت شده' ELSE N'' END AS PardakhtStatusName
FROM dbo.RequestPardakht AS Rp INNER JOIN
    dbo.RequestPardakhtStatus AS Rps ON Rp.RequestPardakhtStatusCode = Rps.RequestPardakhtStatusCode LEFT OUTER JOIN
    dbo.OperKind AS Opk ON Rp.OperKindCode = Opk.Code LEFT OUTER JOIN
    dbo.Branches AS Brc ON Rp.GBranchId = Brc.GBranchId LEFT OUTER JOIN
    dbo.View_PreFactorMaster AS Pfm ON Pfm.GPreFactorMasterID = Rp.GPreFactorMasterId LEFT OUTER JOIN
    dbo.TUA_User AS Cr ON Cr.GuCode = Rp.GCreatedBy LEFT OUTER JOIN
    dbo.TUA_User AS Lu ON Lu.GuCode = Rp.GLastUpdatedBy LEFT OUTER JOIN
    dbo.TUA_User AS Tu ON Tu.GuCode = Rp.GOkBy LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON Rp.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON Rp.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON Rp.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
    dbo.TankhahCost AS Tkc ON Rp.GTankhahCostId = Tkc.GTankhahCostID LEFT OUTER JOIN
    dbo.TanKhah AS Tk ON Tk.GTankhahID = Tkc.GTankhahID LEFT OUTER JOIN
    dbo.BuyRequest AS Br ON Rp.GRequestBuyId = Br.GBuyRequestId LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SdtlBr ON SdtlBr.GSubDetailID = Br.GSubDetailId LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON Rp.GSaleRequestId = Sr.GSaleRequestMasterID";
            ExecuteCommand(strCommand);

            strCommand =
@"CREATE PROCEDURE [dbo].[usp_RequestPardakhtSelect]
(
	@RequestPardakhtId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM dbo.RequestPardakht AS Rp";
            ExecuteCommand(strCommand);
            // Filters the view on the primary key. An unknown key gives an empty result, not an
            // error.
            strCommand =
@"ALTER PROCEDURE [dbo].[usp_RequestPardakhtSelect]
(
	@RequestPardakhtId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[View_ReqPardakht]
WHERE RequestPardakhtId = @RequestPardakhtId";
            ExecuteCommand(strCommand);
            strCommand =
@"CREATE PROCEDURE [dbo].[usp_RequestPardakhtSelectByGTankhahCostId]
(
	@RequestPardakhtId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM dbo.RequestPardakht AS Rp";
            ExecuteCommand(strCommand);
            // The ALTER replaces the stub's whole parameter list, so the stub's @RequestPardakhtId
            // does not carry over and callers pass @GTankhahCostId. A NULL argument matches no
            // rows, because '=' never matches NULL.
            strCommand =
@"ALTER PROCEDURE [dbo].[usp_RequestPardakhtSelectByGTankhahCostId]
(
	@GTankhahCostId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[View_ReqPardakht]
WHERE GTankhahCostId = @GTankhahCostId";
            ExecuteCommand(strCommand);
            strCommand =
@"CREATE PROCEDURE [dbo].[usp_RequestPardakhtSelectByGPreFactorMasterId]
(
	@RequestPardakhtId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM dbo.RequestPardakht AS Rp";
            ExecuteCommand(strCommand);
            // Uses the same pattern keyed on GPreFactorMasterId. Many requests can share one
            // value, so the result may hold several rows.
            strCommand =
@"ALTER PROCEDURE [dbo].[usp_RequestPardakhtSelectByGPreFactorMasterId]
(
	@GPreFactorMasterId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[View_ReqPardakht]
WHERE GPreFactorMasterId = @GPreFactorMasterId";
            ExecuteCommand(strCommand);
            strCommand =
@"CREATE PROCEDURE [dbo].[usp_RequestPardakhtSelectByGRequestBuyId]
(
	@RequestPardakhtId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM dbo.RequestPardakht AS Rp";
            ExecuteCommand(strCommand);
            // Keyed on GRequestBuyId. With no ORDER BY, matching rows come back in no set order.
            strCommand =
@"ALTER PROCEDURE [dbo].[usp_RequestPardakhtSelectByGRequestBuyId]
(
	@GRequestBuyId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[View_ReqPardakht]
WHERE GRequestBuyId = @GRequestBuyId";
            ExecuteCommand(strCommand);
            // The ALTER below adds @ParentGuCode and @FinancialYear. The #RpDetail rollup has no
            // year filter; only the final SELECT compares the first four characters of
            // RequestPardakhtDate with @FinancialYear, and it skips that test when the year is 0.
            // Requests with no detail rows are absent from #RpDetail, so their sums and payment
            // columns come back NULL.
            strCommand =
@"CREATE PROCEDURE [dbo].[usp_RequestPardakhtSelectAll] AS
SET NOCOUNT ON
SELECT * FROM dbo.RequestPardakht";
            ExecuteCommand(strCommand);
            // For each request created by a child user of @ParentGuCode, this sums the detail
            // prices and counts the detail rows (ReqCnt). It also counts the linked tblPardakht
            // rows with IsRequest = 0 (ParCnt) and IsRequest = 1 (ReqParCnt). COUNT inside OUTER
            // APPLY always gives one row, so an unpaid detail adds 0 rather than NULL. With a
            // single detail, PardakhtNo shows the payment number only when ParCnt is 1. Otherwise
            // the counts pick a label. For example, ReqCnt 3, ParCnt 2 and ReqParCnt 1 hit no zero
            // test, so both columns take the ELSE label. ParCnt 3 gives PardakhtNo the code-2
            // label and a blank ReqPardakhtNo.
            strCommand =
@"ALTER PROCEDURE [dbo].[usp_RequestPardakhtSelectAll]
(
    @ParentGuCode uniqueidentifier,
    @FinancialYear int
)
AS
SET NOCOUNT ON
BEGIN
	SELECT RequestPardakhtId, SumPrice, SumCashPrice, SumChequePrice, SumBankPrice, PardakhtDate, ReqPardakhtDate, ParCnt, ReqCnt,
	CASE ReqCnt WHEN 1 THEN (CASE ParCnt WHEN 1 THEN PardakhtNo ELSE N'' END)
	ELSE (CASE WHEN ParCnt + ReqParCnt = 0 THEN N'' WHEN ReqCnt - ParCnt = 0 THEN N'پرداخت شده' WHEN ReqCnt - ReqParCnt = 0 THEN '' ELSE N'در حال پیگیری' END) END AS PardakhtNo,
	CASE ReqCnt WHEN 1 THEN (CASE ReqParCnt WHEN 1 THEN ReqPardakhtNo ELSE N'' END)
	ELSE (CASE WHEN ParCnt + ReqParCnt = 0 THEN N'' WHEN ReqCnt - ParCnt = 0 THEN N'' WHEN ReqCnt - ReqParCnt = 0 THEN 'دستور پرداخت' ELSE N'در حال پیگیری' END) END AS ReqPardakhtNo
	INTO #RpDetail
	FROM (SELECT SUM(Rpd.Price) AS SumPrice, Rpd.RequestPardakhtId, SUM(Rpd.CashPrice) AS SumCashPrice, SUM(Rpd.ChequePrice) AS SumChequePrice,
		   SUM(Rpd.BankPrice) AS SumBankPrice, SUM(Pardakht.ParCnt) AS ParCnt, SUM(ReqPardakht.ReqParCnt) AS ReqParCnt, COUNT(Rpd.RequestPardakhtDetailId) AS ReqCnt,
		   MAX(Pardakht.PardakhtDate) AS PardakhtDate, MAX(ReqPardakht.ReqPardakhtDate) AS ReqPardakhtDate, MAX(Pardakht.PardakhtNo) AS PardakhtNo, MAX(ReqPardakht.ReqPardakhtNo) AS ReqPardakhtNo
	  FROM   dbo.RequestPardakht AS Rp INNER JOIN dbo.RequestPardakhtDetail AS Rpd ON Rp.RequestPardakhtId = Rpd.RequestPardakhtId OUTER APPLY
		(SELECT COUNT(*) AS ParCnt, MAX(Prd.PardakhtDate) AS PardakhtDate, MAX(Prd.PardakhtNo) AS PardakhtNo FROM tblPardakht AS Prd INNER JOIN dbo.RequestPardakhtDetail AS Rpdd ON Rpdd.GPardakhtId = Prd.GPardakhtID
			WHERE Rpd.RequestPardakhtDetailId = Rpdd.RequestPardakhtDetailId AND IsRequest = 0) AS Pardakht OUTER APPLY
		(SELECT COUNT(*) AS ReqParCnt, MAX(Prd.PardakhtDate) AS ReqPardakhtDate, MAX(Prd.PardakhtNo) AS ReqPardakhtNo FROM tblPardakht AS Prd INNER JOIN dbo.RequestPardakhtDetail AS Rpdd ON Rpdd.GPardakhtId = Prd.GPardakhtID
			WHERE Rpd.RequestPardakhtDetailId = Rpdd.RequestPardakhtDetailId AND IsRequest = 1) AS ReqPardakht
	  WHERE GCreatedBy IN (SELECT GuCode FROM TUA_ChildUser WHERE ParentGuCode = @ParentGuCode)
	  GROUP BY Rpd.RequestPardakhtId) AS VW_ReqPar
	SELECT Rp.RequestPardakhtId, Rp.RequestPardakhtNo, Rp.RequestPardakhtDate, Rp.RequestPardakhtTime, Rp.RequestPardakhtDesc, Rp.RequestPardakhtStatusCode,
		Rp.GBranchId, Rp.OperKindCode, Rp.GRequestBuyId, Rp.GPreFactorMasterId, Rp.GTankhahCostId, Rp.CenterProjectId1, Rp.CenterProjectId2, Rp.MasrafUnitId,
		Rp.GCreatedBy, Cr.uName AS CreatedByName, Rp.CreatedDate, Rp.GLastUpdatedBy, Lu.uName AS LastUpdatedByName, Rp.LastUpdatedDate, Rp.GOkBy, Rp.OkDate,
		Rps.RequestPardakhtStatusName, Pfm.PreFactorNo, Pfm.CustName AS PreFactorCustName, Tk.TankhahName, Tkc.TankhahCostNo, Tu.uName AS OkByName,
		Br.RequestNumber AS RequestBuyNo, SdtlBr.SubDetailName AS RequestBuyCustName, Mu.MasrafUnitCode, Mu.MasrafUnitName, Vcp1.SubDetailCode AS VcpCode1,
		Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Brc.BranchCode, Brc.BranchName, Opk.Title AS OperKindName,
	    Rp.GPardakhtId, PardakhtNo, PardakhtDate, ReqPardakhtNo, ReqPardakhtDate, SumPrice, SumCashPrice, SumChequePrice, SumBankPrice, Rp.GSaleRequestId,
        Sr.SaleRequestNo, Sr.CustName AS SaleRequestName, PardakhtStatusCode, CASE PardakhtStatusCode WHEN 2 THEN N'پرداخت شده' ELSE N'' END AS PardakhtStatusName
	FROM dbo.RequestPardakht AS Rp INNER JOIN
		dbo.RequestPardakhtStatus AS Rps ON Rp.RequestPardakhtStatusCode = Rps.RequestPardakhtStatusCode LEFT OUTER JOIN
		dbo.OperKind AS Opk ON Rp.OperKindCode = Opk.Code LEFT OUTER JOIN
		dbo.Branches AS Brc ON Rp.GBranchId = Brc.GBranchId LEFT OUTER JOIN
		dbo.View_PreFactorMaster AS Pfm ON Pfm.GPreFactorMasterID = Rp.GPreFactorMasterId LEFT OUTER JOIN
		dbo.TUA_User AS Cr ON Cr.GuCode = Rp.GCreatedBy LEFT OUTER JOIN
		dbo.TUA_User AS Lu ON Lu.GuCode = Rp.GLastUpdatedBy LEFT OUTER JOIN
		dbo.TUA_User AS Tu ON Tu.GuCode = Rp.GOkBy LEFT OUTER JOIN
		dbo.View_CenterProjects AS Vcp2 ON Rp.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
		dbo.View_CenterProjects AS Vcp1 ON Rp.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
		dbo.MasrafUnit AS Mu ON Rp.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
		dbo.TankhahCost AS Tkc ON Rp.GTankhahCostId = Tkc.GTankhahCostID LEFT OUTER JOIN
		dbo.TanKhah AS Tk ON Tk.GTankhahID = Tkc.GTankhahID LEFT OUTER JOIN
		dbo.BuyRequest AS Br ON Rp.GRequestBuyId = Br.GBuyRequestId LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS SdtlBr ON SdtlBr.GSubDetailID = Br.GSubDetailId LEFT OUTER JOIN
		#RpDetail ON Rp.RequestPardakhtId = #RpDetail.RequestPardakhtId LEFT OUTER JOIN
        dbo.View_SaleRequestMaster AS Sr ON Rp.GSaleRequestId = Sr.GSaleRequestMasterID
	WHERE Rp.GCreatedBy IN (SELECT GuCode FROM TUA_ChildUser WHERE ParentGuCode = @ParentGuCode)
		AND (SUBSTRING(Rp.RequestPardakhtDate, 1, 4) = @FinancialYear OR @FinancialYear = 0)
	ORDER BY Rp.RequestPardakhtNo DESC
END";
            ExecuteCommand(strCommand);

            strCommand =
@"CREATE PROCEDURE [dbo].[usp_RequestPardakhtUpdateStatus] AS
SET NOCOUNT ON
SELECT * FROM dbo.RequestPardakht";
            ExecuteCommand(strCommand);
            // Recomputes PardakhtStatusCode for requests dated in @FinancialYear whose code is
            // still below 2, so rows already at 2 are never revisited. Only payments with
            // IsRequest = 0 and a FinancialYear equal to the parameter are counted. A request with
            // one detail becomes 2 when ParCnt is 1; otherwise it becomes 2 when ParCnt equals
            // ReqCnt. For example, 2 details with 1 payment give 2 - 1 = 1, so the code stays 1.
            // Requests without detail rows are missing from #RpDetail, so the joined UPDATE leaves
            // them unchanged.
            strCommand =
@"ALTER PROCEDURE [dbo].[usp_RequestPardakhtUpdateStatus]
(
    @FinancialYear int
)
AS
SET NOCOUNT ON
BEGIN
	SELECT RequestPardakhtId, CASE ReqCnt WHEN 1 THEN (CASE ParCnt WHEN 1 THEN 2 ELSE 1 END)
	ELSE (CASE WHEN ReqCnt - ParCnt = 0 THEN 2 ELSE 1 END) END AS PardakhtStatusCode
	INTO #RpDetail
	FROM (SELECT Rpd.RequestPardakhtId, SUM(Pardakht.ParCnt) AS ParCnt, COUNT(Rpd.RequestPardakhtDetailId) AS ReqCnt
		  FROM dbo.RequestPardakht AS Rp INNER JOIN dbo.RequestPardakhtDetail AS Rpd ON Rp.RequestPardakhtId = Rpd.RequestPardakhtId OUTER APPLY
			(SELECT COUNT(*) AS ParCnt FROM tblPardakht AS Prd INNER JOIN dbo.RequestPardakhtDetail AS Rpdd ON Rpdd.GPardakhtId = Prd.GPardakhtID
			 WHERE Rpd.RequestPardakhtDetailId = Rpdd.RequestPardakhtDetailId AND IsRequest = 0 AND FinancialYear = @FinancialYear) AS Pardakht
		 WHERE SUBSTRING(Rp.RequestPardakhtDate, 1, 4) = @FinancialYear AND Rp.PardakhtStatusCode < 2
		 GROUP BY Rpd.RequestPardakhtId) AS VW_ReqPar
	UPDATE RequestPardakht
	SET PardakhtStatusCode = #RpDetail.PardakhtStatusCode
	FROM dbo.RequestPardakht AS Rp INNER JOIN #RpDetail ON Rp.RequestPardakhtId = #RpDetail.RequestPardakhtId
	WHERE SUBSTRING(Rp.RequestPardakhtDate, 1, 4) = @FinancialYear
END";
            ExecuteCommand(strCommand);

            strCommand =
@"CREATE PROCEDURE [dbo].[usp_RequestPardakhtSelectByRequestPardakhtStatusCode] AS
SET NOCOUNT ON
SELECT * FROM dbo.RequestPardakht";
            ExecuteCommand(strCommand);
            // This selects by RequestPardakhtStatusCode instead of by year. Its #RpDetail holds
            // only price sums, so payment numbers and dates come back as '' and no count-based
            // labels are built. The creator and status filters apply both when filling #RpDetail
            // and in the final SELECT. A request with no detail rows still appears, with NULL
            // sums. PardakhtStatusCode is the stored value, not a recomputed one.
            // RequestPardakhtNo is text, so rows are ordered as strings and '9' sorts above '10'.
            strCommand =
@"ALTER PROCEDURE [dbo].[usp_RequestPardakhtSelectByRequestPardakhtStatusCode]
(
    @ParentGuCode uniqueidentifier,
    @RequestPardakhtStatusCode tinyint
)
AS
SET NOCOUNT ON
BEGIN
	SELECT SUM(Rpd.Price) AS SumPrice, Rpd.RequestPardakhtId, SUM(Rpd.CashPrice) AS SumCashPrice,
		   SUM(Rpd.ChequePrice) AS SumChequePrice, SUM(Rpd.BankPrice) AS SumBankPrice
	INTO #RpDetail
	FROM   dbo.RequestPardakht AS Rp INNER JOIN dbo.RequestPardakhtDetail AS Rpd ON Rp.RequestPardakhtId = Rpd.RequestPardakhtId
	WHERE GCreatedBy IN (SELECT GuCode FROM TUA_ChildUser WHERE ParentGuCode = @ParentGuCode)
            AND Rp.RequestPardakhtStatusCode = @RequestPardakhtStatusCode
	GROUP BY Rpd.RequestPardakhtId
	SELECT Rp.RequestPardakhtId, Rp.RequestPardakhtNo, Rp.RequestPardakhtDate, Rp.RequestPardakhtTime, Rp.RequestPardakhtDesc, Rp.RequestPardakhtStatusCode,
		Rp.GBranchId, Rp.OperKindCode, Rp.GRequestBuyId, Rp.GPreFactorMasterId, Rp.GTankhahCostId, Rp.CenterProjectId1, Rp.CenterProjectId2, Rp.MasrafUnitId,
		Rp.GCreatedBy, Cr.uName AS CreatedByName, Rp.CreatedDate, Rp.GLastUpdatedBy, Lu.uName AS LastUpdatedByName, Rp.LastUpdatedDate, Rp.GOkBy, Rp.OkDate,
		Rps.RequestPardakhtStatusName, Pfm.PreFactorNo, Pfm.CustName AS PreFactorCustName, Tk.TankhahName, Tkc.TankhahCostNo, Tu.uName AS OkByName,
		Br.RequestNumber AS RequestBuyNo, SdtlBr.SubDetailName AS RequestBuyCustName, Mu.MasrafUnitCode, Mu.MasrafUnitName, Vcp1.SubDetailCode AS VcpCode1,
		Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Brc.BranchCode, Brc.BranchName, Opk.Title AS OperKindName,
	    Rp.GPardakhtId, '' AS PardakhtNo, '' AS PardakhtDate, '' AS ReqPardakhtNo, '' AS ReqPardakhtDate, SumPrice, SumCashPrice, SumChequePrice, SumBankPrice,
        Rp.GSaleRequestId, Sr.SaleRequestNo, Sr.CustName AS SaleRequestName, PardakhtStatusCode, CASE PardakhtStatusCode WHEN 2 THEN N'پرداخت شده' ELSE N'' END AS PardakhtStatusName
	FROM dbo.RequestPardakht AS Rp INNER JOIN
		dbo.RequestPardakhtStatus AS Rps ON Rp.RequestPardakhtStatusCode = Rps.RequestPardakhtStatusCode LEFT OUTER JOIN
		dbo.OperKind AS Opk ON Rp.OperKindCode = Opk.Code LEFT OUTER JOIN
		dbo.Branches AS Brc ON Rp.GBranchId = Brc.GBranchId LEFT OUTER JOIN
		dbo.View_PreFactorMaster AS Pfm ON Pfm.GPreFactorMasterID = Rp.GPreFactorMasterId LEFT OUTER JOIN
		dbo.TUA_User AS Cr ON Cr.GuCode = Rp.GCreatedBy LEFT OUTER JOIN
		dbo.TUA_User AS Lu ON Lu.GuCode = Rp.GLastUpdatedBy LEFT OUTER JOIN
		dbo.TUA_User AS Tu ON Tu.GuCode = Rp.GOkBy LEFT OUTER JOIN
		dbo.View_CenterProjects AS Vcp2 ON Rp.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
		dbo.View_CenterProjects AS Vcp1 ON Rp.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
		dbo.MasrafUnit AS Mu ON Rp.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
		dbo.TankhahCost AS Tkc ON Rp.GTankhahCostId = Tkc.GTankhahCostID LEFT OUTER JOIN
		dbo.TanKhah AS Tk ON Tk.GTankhahID = Tkc.GTankhahID LEFT OUTER JOIN
		dbo.BuyRequest AS Br ON Rp.GRequestBuyId = Br.GBuyRequestId LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS SdtlBr ON SdtlBr.GSubDetailID = Br.GSubDetailId LEFT OUTER JOIN
		#RpDetail ON Rp.RequestPardakhtId = #RpDetail.RequestPardakhtId LEFT OUTER JOIN
        dbo.View_SaleRequestMaster AS Sr ON Rp.GSaleRequestId = Sr.GSaleRequestMasterID
	WHERE Rp.GCreatedBy IN (SELECT GuCode FROM TUA_ChildUser WHERE ParentGuCode = @ParentGuCode)
        AND Rp.RequestPardakhtStatusCode = @RequestPardakhtStatusCode
	ORDER BY Rp.RequestPardakhtNo DESC
END";
            ExecuteCommand(strCommand);
        }
    }
}
