/*
 * Builds the SQL Server schema for payment requests: a table of request lines, a table linking
 * payments in tblPardakht to those lines, and a lookup table of status codes, plus stored
 * procedures that insert, select and delete their rows. Every method sends a fixed sequence of
 * batches through ExecuteCommand, and later batches depend on earlier ones. Columns are added
 * before the procedures that name them, and most procedures are first created as a placeholder and
 * then altered to their real body. The line table points at RequestPardakht, and the link table
 * points at both the line table and tblPardakht, so those tables must already exist.
 */
#region

using Dorsanex.Core;
using System.Data.SqlClient;

#endregion

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region RequestPardakhtDetail
        /// <summary>
        /// Creates the request-line table, grows it column by column, and then defines its insert,
        /// select and delete procedures. The order matters: SQL Server checks column names of
        /// existing tables when a procedure is created or altered, so each ALTER TABLE must run
        /// before any procedure that lists its columns.
        /// </summary>
        private void ReqPardakhtDetail()
        {
            // Price, CurrencyRate and the three split amounts are decimal(18, 0), so they hold
            // whole numbers only; a value like 12.5 is rounded on the way in. CurrencyPrice is
            // money, which keeps four decimal places.
            var query = @"CREATE TABLE [dbo].[RequestPardakhtDetail]
(
	[RequestPardakhtDetailId] [uniqueidentifier] ROWGUIDCOL NOT NULL,
	[RequestPardakhtId] [uniqueidentifier] NOT NULL,
	[RpdDate] [nvarchar](10) NOT NULL,
	[Babat] [nvarchar](500) NOT NULL,
	[Price] [decimal](18, 0) NOT NULL,
	[CurrencyPrice] [money] NOT NULL,
	[GCurrencyTypeId] [uniqueidentifier] NULL,
	[CurrencyRate] [decimal](18, 0) NOT NULL,
	[GSubDetailId] [uniqueidentifier] NULL,
	[GRequestBuyId] [uniqueidentifier] NULL,
	[GPreFactorMasterId] [uniqueidentifier] NULL,
	[GTankhahCostId] [uniqueidentifier] NULL,
	[CenterProjectId1] [uniqueidentifier] NULL,
	[CenterProjectId2] [uniqueidentifier] NULL,
	[MasrafUnitId] [uniqueidentifier] NULL,
	[RequestPardakhtDetailDesc] [nvarchar](1000) NOT NULL,
	[RequestPardakhtStatusCode] [tinyint] NOT NULL,
	[PardakhtDate] [nvarchar](10) NULL,
	[CashPrice] [decimal](18, 0) NOT NULL,
	[ChequePrice] [decimal](18, 0) NOT NULL,
	[BankPrice] [decimal](18, 0) NOT NULL,
 CONSTRAINT [PK_RequestPardakhtDetail] PRIMARY KEY CLUSTERED
(
	[RequestPardakhtDetailId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]"; ;
            // Creates the table with its clustered primary key before any constraint or column is
            // added to it.
            this.ExecuteCommand(query);

            // Defaults apply only when an INSERT leaves the column out. The insert procedure below
            // supplies every one of these columns explicitly, so they affect only direct inserts;
            // status code 1 is the first code seeded in RequestPardakhtStatus.
            query = @"ALTER TABLE [dbo].[RequestPardakhtDetail] ADD  CONSTRAINT [DF_RequestPardakhtDetail_RequestPardakhtDetailId]  DEFAULT (newid()) FOR [RequestPardakhtDetailId]
ALTER TABLE [dbo].[RequestPardakhtDetail] ADD  CONSTRAINT [DF_RequestPardakhtDetail_Price]  DEFAULT ((0)) FOR [Price]
ALTER TABLE [dbo].[RequestPardakhtDetail] ADD  CONSTRAINT [DF_RequestPardakhtDetail_CurrencyPrice]  DEFAULT ((0)) FOR [CurrencyPrice]
ALTER TABLE [dbo].[RequestPardakhtDetail] ADD  CONSTRAINT [DF_RequestPardakhtDetail_CurrencyRate]  DEFAULT ((0)) FOR [CurrencyRate]
ALTER TABLE [dbo].[RequestPardakhtDetail] ADD  CONSTRAINT [DF_RequestPardakhtDetail_RequestPardakhtStatusCode]  DEFAULT ((1)) FOR [RequestPardakhtStatusCode]
ALTER TABLE [dbo].[RequestPardakhtDetail] ADD  CONSTRAINT [DF_RequestPardakhtDetail_CashPrice]  DEFAULT ((0)) FOR [CashPrice]
ALTER TABLE [dbo].[RequestPardakhtDetail] ADD  CONSTRAINT [DF_RequestPardakhtDetail_ChequePrice]  DEFAULT ((0)) FOR [ChequePrice]
ALTER TABLE [dbo].[RequestPardakhtDetail] ADD  CONSTRAINT [DF_RequestPardakhtDetail_BankPrice]  DEFAULT ((0)) FOR [BankPrice]";
            // Runs the default constraints as one batch.
            this.ExecuteCommand(query);

            // ON DELETE CASCADE removes a header's lines when the RequestPardakht row is deleted.
            // WITH CHECK validates existing rows when the key is added, and CHECK CONSTRAINT
            // leaves the key enabled.
            query = @"ALTER TABLE [dbo].[RequestPardakhtDetail]  WITH CHECK ADD  CONSTRAINT [FK_RequestPardakhtDetail_RequestPardakht] FOREIGN KEY([RequestPardakhtId])
REFERENCES [dbo].[RequestPardakht] ([RequestPardakhtId])
ON DELETE CASCADE
ALTER TABLE [dbo].[RequestPardakhtDetail] CHECK CONSTRAINT [FK_RequestPardakhtDetail_RequestPardakht]";
            // Needs dbo.RequestPardakht to exist, because the foreign key references it.
            this.ExecuteCommand(query);

            // GPardakhtId is the column both select procedures join to tblPardakht; the insert
            // procedure never sets it, so new lines start with NULL.
            query = @"ALTER TABLE dbo.RequestPardakhtDetail ADD GPardakhtId uniqueidentifier NULL ";
            // Must run before the select procedures are altered, because they reference this
            // column.
            this.ExecuteCommand(query);

            // OkMgrDesc and ApproveMgrDesc are nullable because no length-only ADD gives them NOT
            // NULL; the insert procedure does not set them.
            query = @"ALTER TABLE dbo.RequestPardakhtDetail ADD OkMgrDesc nvarchar(300)";
            this.ExecuteCommand(query);

            query = @"ALTER TABLE dbo.RequestPardakhtDetail ADD ApproveMgrDesc nvarchar(300)";
            // Must run before the select procedures are altered, because they read ApproveMgrDesc.
            this.ExecuteCommand(query);

            // Bank details are added in one ALTER, all nullable, so rows inserted before this step
            // stay valid.
            query = @"ALTER TABLE dbo.RequestPardakhtDetail ADD
	ShebaNo nvarchar(50) NULL,
	AccountNo nvarchar(50) NULL,
	CardNo nvarchar(50) NULL";
            // These three columns must exist before the insert procedure is altered, because it
            // writes them.
            this.ExecuteCommand(query);

            query = @"ALTER TABLE dbo.RequestPardakhtDetail ADD OwnerName nvarchar(250) NULL";
            // OwnerName must exist before the insert procedure is altered, because it writes it.
            this.ExecuteCommand(query);

            // GSaleRequestId is joined to View_SaleRequestMaster by both select procedures.
            query = @"ALTER TABLE [dbo].[RequestPardakhtDetail] ADD GSaleRequestId uniqueidentifier NULL";
            this.ExecuteCommand(query);

            // Placeholder body; the ALTER that follows replaces it with the real parameter list
            // and insert.
            query = @"CREATE PROCEDURE [dbo].[usp_RequestPardakhtDetailInsert]
AS
SET NOCOUNT ON
SELECT * FROM RequestPardakhtDetail";
            this.ExecuteCommand(query);

            // The procedure generates the key with NEWID() itself and returns it through the final
            // SELECT. SET NOCOUNT ON suppresses row-count messages, so that SELECT is the only
            // result the caller reads. GPardakhtId, the manager notes and the approval columns are
            // not parameters, so they start NULL.
            query = @"ALTER PROCEDURE [dbo].[usp_RequestPardakhtDetailInsert]
(
	@RequestPardakhtId uniqueidentifier,
	@RpdDate nvarchar(10),
	@Babat nvarchar(500),
	@Price decimal(18, 0),
	@CurrencyPrice money,
	@GCurrencyTypeId uniqueidentifier,
	@CurrencyRate decimal(18, 0),
	@GSubDetailId uniqueidentifier,
	@GRequestBuyId uniqueidentifier,
	@GPreFactorMasterId uniqueidentifier,
	@GTankhahCostId uniqueidentifier,
	@CenterProjectId1 uniqueidentifier,
	@CenterProjectId2 uniqueidentifier,
	@MasrafUnitId uniqueidentifier,
	@RequestPardakhtDetailDesc nvarchar(1000),
	@RequestPardakhtStatusCode tinyint,
	@PardakhtDate nvarchar(10),
	@CashPrice decimal(18, 0),
	@ChequePrice decimal(18, 0),
	@BankPrice decimal(18, 0),
    @ShebaNo nvarchar(50),
    @OwnerName nvarchar(250),
	@AccountNo nvarchar(50),
	@CardNo nvarchar(50),
    @GSaleRequestId uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @RequestPardakhtDetailId uniqueidentifier
SET @RequestPardakhtDetailId = NEWID()
INSERT INTO [RequestPardakhtDetail] (
	[RequestPardakhtDetailId],
	[RequestPardakhtId],
	[RpdDate],
	[Babat],
	[Price],
	[CurrencyPrice],
	[GCurrencyTypeId],
	[CurrencyRate],
	[GSubDetailId],
	[GRequestBuyId],
	[GPreFactorMasterId],
	[GTankhahCostId],
	[CenterProjectId1],
	[CenterProjectId2],
	[MasrafUnitId],
	[RequestPardakhtDetailDesc],
	[RequestPardakhtStatusCode],
	[PardakhtDate],
	[CashPrice],
	[ChequePrice],
	[BankPrice],
    [ShebaNo],
    [OwnerName],
	[AccountNo],
	[CardNo],
    [GSaleRequestId]
) VALUES (
	@RequestPardakhtDetailId,
	@RequestPardakhtId,
	@RpdDate,
	@Babat,
	@Price,
	@CurrencyPrice,
	@GCurrencyTypeId,
	@CurrencyRate,
	@GSubDetailId,
	@GRequestBuyId,
	@GPreFactorMasterId,
	@GTankhahCostId,
	@CenterProjectId1,
	@CenterProjectId2,
	@MasrafUnitId,
	@RequestPardakhtDetailDesc,
	@RequestPardakhtStatusCode,
	@PardakhtDate,
	@CashPrice,
	@ChequePrice,
	@BankPrice,
    @ShebaNo,
    @OwnerName,
	@AccountNo,
	@CardNo,
    @GSaleRequestId
)
SELECT @RequestPardakhtDetailId AS RequestPardakhtDetailId";
            // Requires every column named in the INSERT list to exist already, including those
            // added just above.
            this.ExecuteCommand(query);

            // Tracks who confirmed, approved or voided a line and when; dates are stored as
            // 10-character text, the same as RpdDate.
            query = @"ALTER TABLE dbo.RequestPardakhtDetail ADD
	GOkBy uniqueidentifier NULL,
	OkDate nvarchar(10) NULL,
	GApproveBy uniqueidentifier NULL,
	ApproveDate nvarchar(10) NULL,
	GEbtalBy uniqueidentifier NULL,
	EbtalDate nvarchar(10) NULL";
            // Must run before the select procedures are altered, because both join TUA_User on
            // these columns.
            this.ExecuteCommand(query);

            // Placeholder replaced by the ALTER that follows.
            query = @"CREATE PROCEDURE [dbo].[usp_RequestPardakhtDetailSelectByRequestPardakhtId]
AS
SET NOCOUNT ON
SELECT * FROM RequestPardakhtDetail";
            this.ExecuteCommand(query);

            // INNER JOIN to RequestPardakht keeps only lines whose header exists, which the
            // foreign key already ensures. Every other join is LEFT OUTER, so a NULL or unmatched
            // reference yields NULL columns rather than dropping the line. Unqualified names such
            // as RequestPardakhtDate rely on being unique across the joined tables; adding a
            // same-named column to any of them makes this ALTER fail as ambiguous.
            query = @"ALTER PROCEDURE [dbo].[usp_RequestPardakhtDetailSelectByRequestPardakhtId]
(
	@RequestPardakhtId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Rpd.RequestPardakhtDetailId, Rpd.RequestPardakhtId, Rpd.RpdDate, Rpd.Babat, Rpd.Price, Rpd.CurrencyPrice, Rpd.GCurrencyTypeId, Rpd.CurrencyRate,
	Rpd.GSubDetailId, Rpd.GRequestBuyId, Rpd.GPreFactorMasterId, Rpd.GTankhahCostId, Rpd.CenterProjectId1, Rpd.CenterProjectId2, Rpd.MasrafUnitId,
	Rpd.RequestPardakhtDetailDesc, Rpd.RequestPardakhtStatusCode, Rpd.CashPrice, Rpd.ChequePrice, Rpd.BankPrice, Rps.RequestPardakhtStatusName,
	Ct.CurrencyTypeName, Pfm.PreFactorNo, Pfm.CustName AS PreFactorCustName, Tk.TankhahName, Tkc.TankhahCostNo, Br.RequestNumber AS RequestBuyNo,
	Pr.PardakhtNo, SdtlBr.SubDetailName AS RequestBuyCustName, Mu.MasrafUnitCode, Mu.MasrafUnitName, Sdtl.SubDetailCode, Sdtl.SubDetailName,
    Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Rp.RequestPardakhtNo,
    RequestPardakhtDate, RequestPardakhtTime, RequestPardakhtDesc, Bc.BranchName, Pr.GPardakhtId, OkMgrDesc, ApproveMgrDesc, OwnerName, ShebaNo, AccountNo,
	CardNo, Rpd.GSaleRequestId, Sr.SaleRequestNo, Sr.CustName AS SaleRequestName, CASE Pr.IsRequest WHEN CAST(1 AS bit) THEN '' ELSE Pr.PardakhtDate END AS PardakhtDate,
	Rpd.GOkBy, Okb.uName AS OkByName, Rpd.OkDate, Rpd.GApproveBy, Apb.uName AS ApproveByName, Rpd.ApproveDate, Rpd.GEbtalBy, Etb.uName AS EbtalByName, Rpd.EbtalDate
FROM dbo.RequestPardakhtDetail AS Rpd INNER JOIN
    dbo.RequestPardakht AS Rp ON Rpd.RequestPardakhtId = Rp.RequestPardakhtId LEFT OUTER JOIN
    dbo.Branches AS Bc ON Rp.GBranchId = Bc.GBranchId LEFT OUTER JOIN
    dbo.RequestPardakhtStatus AS Rps ON Rpd.RequestPardakhtStatusCode = Rps.RequestPardakhtStatusCode LEFT OUTER JOIN
    dbo.View_PreFactorMaster AS Pfm ON Pfm.GPreFactorMasterID = Rpd.GPreFactorMasterId LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON Rpd.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON Rpd.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON Rpd.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
    dbo.TankhahCost AS Tkc ON Rpd.GTankhahCostId = Tkc.GTankhahCostID LEFT OUTER JOIN
    dbo.TanKhah AS Tk ON Tk.GTankhahID = Tkc.GTankhahID LEFT OUTER JOIN
    dbo.BuyRequest AS Br ON Rpd.GRequestBuyId = Br.GBuyRequestId LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SdtlBr ON SdtlBr.GSubDetailID = Br.GSubDetailId LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl ON Rpd.GSubDetailId = Sdtl.GSubDetailID LEFT OUTER JOIN
    dbo.CurrencyType AS Ct ON Rpd.GCurrencyTypeId = Ct.GCurrencyTypeID LEFT OUTER JOIN
    dbo.tblPardakht AS Pr ON Rpd.GPardakhtId = Pr.GPardakhtID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON Rpd.GSaleRequestId = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.TUA_User AS Okb ON Rpd.GOkBy = Okb.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Apb ON Rpd.GApproveBy = Apb.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Etb ON Rpd.GEbtalBy = Etb.GuCode
WHERE Rpd.RequestPardakhtId = @RequestPardakhtId";
            // PardakhtDate here comes from tblPardakht, not the line. When IsRequest is 1 it is an
            // empty string. Otherwise it is Pr.PardakhtDate, which is NULL when no payment row
            // matches.
            this.ExecuteCommand(query);

            // Created directly with its real body, with no placeholder step. A line still
            // referenced by PardakhtToRequest blocks this delete, because that foreign key has no
            // cascade.
            query = @"CREATE PROCEDURE [dbo].[usp_RequestPardakhtDetailDeleteByRequestPardakhtId] (
	@RequestPardakhtId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[RequestPardakhtDetail]
WHERE
	[RequestPardakhtId] = @RequestPardakhtId";
            this.ExecuteCommand(query);

            // Placeholder replaced by the ALTER that follows.
            query = @"CREATE PROCEDURE [dbo].[usp_RequestPardakhtDetailSelectByRequestPardakhtStatusCode]
AS
SET NOCOUNT ON
SELECT * FROM RequestPardakhtDetail";
            this.ExecuteCommand(query);

            // A line is returned only when its status matches @RequestPardakhtStatusCode. It must
            // also have no matching payment row, or be linked to the payment @GPardakhtID. Its
            // header must have been created by a user listed as a child of @ParentGuCode in
            // TUA_ChildUser. Unlike the previous select, PardakhtDate here is the line's own
            // column.
            query = @"ALTER PROCEDURE [dbo].[usp_RequestPardakhtDetailSelectByRequestPardakhtStatusCode]
(
    @GPardakhtID uniqueidentifier,
    @ParentGuCode uniqueidentifier,
    @RequestPardakhtStatusCode tinyint
)
AS
SET NOCOUNT ON
SELECT Rpd.RequestPardakhtDetailId, Rpd.RequestPardakhtId, Rpd.RpdDate, Rpd.Babat, Rpd.Price, Rpd.CurrencyPrice, Rpd.GCurrencyTypeId, Rpd.CurrencyRate,
	Rpd.GSubDetailId, Rpd.GRequestBuyId, Rpd.GPreFactorMasterId, Rpd.GTankhahCostId, Rpd.CenterProjectId1, Rpd.CenterProjectId2, Rpd.MasrafUnitId,
	Rpd.RequestPardakhtDetailDesc, Rpd.RequestPardakhtStatusCode, Rpd.PardakhtDate, Rpd.CashPrice, Rpd.ChequePrice, Rpd.BankPrice, Rps.RequestPardakhtStatusName,
	Ct.CurrencyTypeName, Pfm.PreFactorNo, Pfm.CustName AS PreFactorCustName, Tk.TankhahName, Tkc.TankhahCostNo, Br.RequestNumber AS RequestBuyNo,
	Pr.PardakhtNo, SdtlBr.SubDetailName AS RequestBuyCustName, Mu.MasrafUnitCode, Mu.MasrafUnitName, Sdtl.SubDetailCode, Sdtl.SubDetailName,
    Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Rp.RequestPardakhtNo,
    RequestPardakhtDate, RequestPardakhtTime, RequestPardakhtDesc, Bc.BranchName, Pr.GPardakhtId, OkMgrDesc, ApproveMgrDesc, OwnerName, ShebaNo,
	AccountNo, CardNo, Rpd.GSaleRequestId, Sr.SaleRequestNo, Sr.CustName AS SaleRequestName, Rpd.GOkBy, Okb.uName AS OkByName, Rpd.OkDate, Rpd.GApproveBy,
    Apb.uName AS ApproveByName, Rpd.ApproveDate, Rpd.GEbtalBy, Etb.uName AS EbtalByName, Rpd.EbtalDate
FROM dbo.RequestPardakhtDetail AS Rpd INNER JOIN
    dbo.RequestPardakht AS Rp ON Rpd.RequestPardakhtId = Rp.RequestPardakhtId LEFT OUTER JOIN
    dbo.Branches AS Bc ON Rp.GBranchId = Bc.GBranchId LEFT OUTER JOIN
    dbo.RequestPardakhtStatus AS Rps ON Rpd.RequestPardakhtStatusCode = Rps.RequestPardakhtStatusCode LEFT OUTER JOIN
    dbo.View_PreFactorMaster AS Pfm ON Pfm.GPreFactorMasterID = Rpd.GPreFactorMasterId LEFT OUTER JOIN
    dbo.tblPardakht AS Pr ON Rpd.GPardakhtId = Pr.GPardakhtID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON Rpd.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON Rpd.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON Rpd.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
    dbo.TankhahCost AS Tkc ON Rpd.GTankhahCostId = Tkc.GTankhahCostID LEFT OUTER JOIN
    dbo.TanKhah AS Tk ON Tk.GTankhahID = Tkc.GTankhahID LEFT OUTER JOIN
    dbo.BuyRequest AS Br ON Rpd.GRequestBuyId = Br.GBuyRequestId LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SdtlBr ON SdtlBr.GSubDetailID = Br.GSubDetailId LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl ON Rpd.GSubDetailId = Sdtl.GSubDetailID LEFT OUTER JOIN
    dbo.CurrencyType AS Ct ON Rpd.GCurrencyTypeId = Ct.GCurrencyTypeID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON Rpd.GSaleRequestId = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.TUA_User AS Okb ON Rpd.GOkBy = Okb.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Apb ON Rpd.GApproveBy = Apb.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Etb ON Rpd.GEbtalBy = Etb.GuCode
WHERE Rpd.RequestPardakhtStatusCode = @RequestPardakhtStatusCode
	AND (Pr.GPardakhtID IS NULL OR Pr.GPardakhtID = @GPardakhtId)
	AND Rp.GCreatedBy IN (SELECT GuCode FROM TUA_ChildUser WHERE ParentGuCode = @ParentGuCode)
ORDER BY Rp.RequestPardakhtNo DESC";
            // Results come newest request number first, because of ORDER BY Rp.RequestPardakhtNo
            // DESC.
            this.ExecuteCommand(query);
        }
        #endregion

        #region PardakhtToRequest
        /// <summary>
        /// Creates the table that links a payment to the request lines it covers, along with its
        /// insert, select and delete procedures. Its foreign keys need RequestPardakhtDetail and
        /// tblPardakht to exist first.
        /// </summary>
        private void PardakhtToRequest()
        {
            // No unique constraint covers the (GPardakhtID, RequestPardakhtDetailId) pair, so
            // inserting the same link twice stores two rows.
            var query = @"CREATE TABLE [dbo].[PardakhtToRequest](
	[PardakhtToRequestId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GPardakhtID] [uniqueidentifier] NOT NULL,
	[RequestPardakhtDetailId] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_PardakhtToRequest] PRIMARY KEY CLUSTERED
(
	[PardakhtToRequestId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(query);

            // Default key for inserts that omit it; the insert procedure supplies its own NEWID()
            // instead.
            query = "ALTER TABLE [dbo].[PardakhtToRequest] ADD  CONSTRAINT [DF_PardakhtToRequest_PardakhtReqId]  DEFAULT (newid()) FOR [PardakhtToRequestId]";
            this.ExecuteCommand(query);

            // Neither foreign key cascades. A line or payment cannot be deleted while a link row
            // still references it, until usp_PardakhtToRequestDeleteByGPardakhtId clears the
            // links.
            query = @"ALTER TABLE [dbo].[PardakhtToRequest]  WITH CHECK ADD  CONSTRAINT [FK_PardakhtToRequest_RequestPardakhtDetail] FOREIGN KEY([RequestPardakhtDetailId])
REFERENCES [dbo].[RequestPardakhtDetail] ([RequestPardakhtDetailId])
ALTER TABLE [dbo].[PardakhtToRequest] CHECK CONSTRAINT [FK_PardakhtToRequest_RequestPardakhtDetail]";
            this.ExecuteCommand(query);

            // Links each row to tblPardakht by GPardakhtID; that table must already exist.
            query = @"ALTER TABLE [dbo].[PardakhtToRequest]  WITH CHECK ADD  CONSTRAINT [FK_PardakhtToRequest_tblPardakht] FOREIGN KEY([GPardakhtID])
REFERENCES [dbo].[tblPardakht] ([GPardakhtID])
ALTER TABLE [dbo].[PardakhtToRequest] CHECK CONSTRAINT [FK_PardakhtToRequest_tblPardakht]";
            this.ExecuteCommand(query);

            // Placeholder replaced by the ALTER that follows.
            query = @"CREATE PROCEDURE [dbo].[usp_PardakhtToRequestInsert]
AS
SET NOCOUNT ON
SELECT * FROM PardakhtToRequest";
            this.ExecuteCommand(query);

            // Returns the generated key as PardakhtToRequestId. This procedure does not update
            // RequestPardakhtDetail.GPardakhtId, so that column and this table are written
            // separately.
            query = @"ALTER PROCEDURE [dbo].[usp_PardakhtToRequestInsert]
(
	@RequestPardakhtDetailId uniqueidentifier,
	@GPardakhtID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @PardakhtToRequestId uniqueidentifier
SET @PardakhtToRequestId = NEWID()
INSERT INTO [dbo].[PardakhtToRequest]
(
    [PardakhtToRequestId],
    [GPardakhtID],
    [RequestPardakhtDetailId]
) VALUES (
	@PardakhtToRequestId,
	@GPardakhtID,
	@RequestPardakhtDetailId
)
SELECT @PardakhtToRequestId AS PardakhtToRequestId";
            this.ExecuteCommand(query);

            // Placeholder replaced by the ALTER that follows.
            query = @"CREATE PROCEDURE [dbo].[usp_PardakhtToRequestSelectByGPardakhtId]
AS
SET NOCOUNT ON
SELECT * FROM PardakhtToRequest";
            this.ExecuteCommand(query);

            // The joins from the link to its line, header and payment are INNER, so every returned
            // row has all three. SubDetail and branch are LEFT joins and may come back NULL.
            // PardakhtNo is read from tblPardakht, and BranchName from Branches.
            query = @"ALTER PROCEDURE [dbo].[usp_PardakhtToRequestSelectByGPardakhtId]
(
	@GPardakhtId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Rpd.RequestPardakhtId, Rpd.RpdDate, Rpd.Babat, Rpd.Price, Rpd.CurrencyPrice, Rpd.GCurrencyTypeId, Rpd.CurrencyRate, Rpd.GSubDetailId,
	Rp.RequestPardakhtDate, Sdtl.SubDetailName, Sdtl.SubDetailCode, Rp.RequestPardakhtTime, RequestPardakhtDesc, Rp.RequestPardakhtNo, PardakhtNo,
	Ptr.PardakhtToRequestId, Ptr.GPardakhtID, BranchName, Ptr.RequestPardakhtDetailId, Rpd.CashPrice, Rpd.ChequePrice, Rpd.BankPrice, Rpd.PardakhtDate
FROM  dbo.PardakhtToRequest AS Ptr INNER JOIN dbo.RequestPardakhtDetail AS Rpd ON Ptr.RequestPardakhtDetailId = Rpd.RequestPardakhtDetailId INNER JOIN
    dbo.RequestPardakht Rp ON Rpd.RequestPardakhtId = Rp.RequestPardakhtId INNER JOIN
    dbo.tblPardakht Prd ON Ptr.GPardakhtID = Prd.GPardakhtID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl ON Sdtl.GSubDetailID = Rpd.GSubDetailId LEFT OUTER JOIN
    dbo.Branches AS br ON Rp.GBranchId = br.GBranchId
WHERE Ptr.GPardakhtID = @GPardakhtId";
            this.ExecuteCommand(query);

            // Removes only the link rows for one payment; the request lines themselves stay.
            query = @"CREATE PROCEDURE [dbo].[usp_PardakhtToRequestDeleteByGPardakhtId]
(
	@GPardakhtId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[PardakhtToRequest]
WHERE
	[GPardakhtId] = @GPardakhtId";
            this.ExecuteCommand(query);
        }
        #endregion

        #region RequestPardakhtStatus
        /// <summary>
        /// Creates and seeds the lookup table that names the tinyint status codes stored in
        /// RequestPardakhtDetail, and adds a procedure that lists them.
        /// </summary>
        private void RequestPardakhtStatus()
        {
            // The code is the primary key, so it cannot be repeated, and it ranges over tinyint
            // values 0 to 255.
            var query = @"CREATE TABLE [dbo].[RequestPardakhtStatus](
	[RequestPardakhtStatusCode] [tinyint] NOT NULL,
	[RequestPardakhtStatusName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_RequestPardakhtStatus] PRIMARY KEY CLUSTERED
(
	[RequestPardakhtStatusCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(query);

            // Seeds codes 1 to 6 in one batch; code 1 matches the column default on
            // RequestPardakhtDetail.
            query = @"INSERT INTO RequestPardakhtStatus (RequestPardakhtStatusCode, RequestPardakhtStatusName) VALUES (1, N'ثبت')
INSERT INTO RequestPardakhtStatus (RequestPardakhtStatusCode, RequestPardakhtStatusName) VALUES (2, N'تائید')
INSERT INTO RequestPardakhtStatus (RequestPardakhtStatusCode, RequestPardakhtStatusName) VALUES (3, N'تصویب')
INSERT INTO RequestPardakhtStatus (RequestPardakhtStatusCode, RequestPardakhtStatusName) VALUES (4, N'پرداخت')
INSERT INTO RequestPardakhtStatus (RequestPardakhtStatusCode, RequestPardakhtStatusName) VALUES (5, N'منقضی')
INSERT INTO RequestPardakhtStatus (RequestPardakhtStatusCode, RequestPardakhtStatusName) VALUES (6, N'ابطال')";
            this.ExecuteCommand(query);

            // Code 7 is inserted in its own batch after the first six.
            query = @"INSERT INTO RequestPardakhtStatus (RequestPardakhtStatusCode, RequestPardakhtStatusName) VALUES (7, N'پیگیری')";
            this.ExecuteCommand(query);

            // Rewrites the names of codes 2 and 3 in place, keyed by code, so rows that reference
            // those codes keep working.
            query = @"UPDATE RequestPardakhtStatus SET RequestPardakhtStatusName = N'تائید' WHERE RequestPardakhtStatusCode = 2
UPDATE RequestPardakhtStatus SET RequestPardakhtStatusName = N'تصویب' WHERE RequestPardakhtStatusCode = 3";
            this.ExecuteCommand(query);

            // Returns all codes and names with no filter and no ORDER BY, so row order is not
            // guaranteed.
            query = @"CREATE PROCEDURE [dbo].[usp_RequestPardakhtStatusSelectAll] AS
SET NOCOUNT ON
SELECT
	[RequestPardakhtStatusCode],
	[RequestPardakhtStatusName]
FROM
	[RequestPardakhtStatus]";
            this.ExecuteCommand(query);
        }
        #endregion
    }
}
