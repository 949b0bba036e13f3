/*
 * Builds the SQL Server schema for payment request lines, the rows that link payments to those
 * lines, and the lookup table of line status codes. Each T-SQL batch goes to ExecuteCommand
 * separately. Each method runs in the same order: create the table, add defaults and foreign keys,
 * add later columns, then create the procedures whose bodies name those columns. ReqPardakhtDetail
 * has to run before PardakhtToRequest, because the link table's foreign key points at
 * RequestPardakhtDetail. RequestPardakht and tblPardakht must already exist for the other keys.
 * StrQuery is overwritten before every call, so each string has to be a complete batch by itself.
 */
using System;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Column additions come before the procedures that name them. For a table that already
        /// exists, SQL Server checks column names when a procedure is compiled. Moving the insert
        /// procedure above the ShebaNo, OwnerName or GSaleRequestId additions, or the select
        /// procedures above the GOkBy batch, would make those statements fail.
        /// </summary>
        private void ReqPardakhtDetail()
        {
            // Price, CurrencyRate, CashPrice, ChequePrice and BankPrice are decimal(18, 0), so
            // they store whole numbers only. CurrencyPrice is money and keeps four decimal places.
            // RpdDate and PardakhtDate are text of at most 10 characters, not date types. The
            // reference ids are nullable, so a line may point at any subset of them.
            String StrQuery = "CREATE TABLE [dbo].[RequestPardakhtDetail]\r\n" +
                "(\r\n" +
                "\t[RequestPardakhtDetailId] [uniqueidentifier] ROWGUIDCOL NOT NULL,\r\n" +
                "\t[RequestPardakhtId] [uniqueidentifier] NOT NULL,\r\n" +
                "\t[RpdDate] [nvarchar](10) NOT NULL,\r\n" +
                "\t[Babat] [nvarchar](500) NOT NULL,\r\n" +
                "\t[Price] [decimal](18, 0) NOT NULL,\r\n" +
                "\t[CurrencyPrice] [money] NOT NULL,\r\n" +
                "\t[GCurrencyTypeId] [uniqueidentifier] NULL,\r\n" +
                "\t[CurrencyRate] [decimal](18, 0) NOT NULL,\r\n" +
                "\t[GSubDetailId] [uniqueidentifier] NULL,\r\n" +
                "\t[GRequestBuyId] [uniqueidentifier] NULL,\r\n" +
                "\t[GPreFactorMasterId] [uniqueidentifier] NULL,\r\n" +
                "\t[GTankhahCostId] [uniqueidentifier] NULL,\r\n" +
                "\t[CenterProjectId1] [uniqueidentifier] NULL,\r\n" +
                "\t[CenterProjectId2] [uniqueidentifier] NULL,\r\n" +
                "\t[MasrafUnitId] [uniqueidentifier] NULL,\r\n" +
                "\t[RequestPardakhtDetailDesc] [nvarchar](1000) NOT NULL,\r\n" +
                "\t[RequestPardakhtStatusCode] [tinyint] NOT NULL,\r\n" +
                "\t[PardakhtDate] [nvarchar](10) NULL,\r\n" +
                "\t[CashPrice] [decimal](18, 0) NOT NULL,\r\n" +
                "\t[ChequePrice] [decimal](18, 0) NOT NULL,\r\n" +
                "\t[BankPrice] [decimal](18, 0) NOT NULL,\r\n" +
                " CONSTRAINT [PK_RequestPardakhtDetail] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "\t[RequestPardakhtDetailId] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            // The table has to exist before the next batch can attach defaults to its columns.
            ExecuteCommand(StrQuery);
            // These ALTER statements share one batch and run in order without separators. A
            // default applies only when an INSERT leaves its column out. The insert procedure
            // below lists every one of these columns, so a NULL passed for a NOT NULL column fails
            // instead of falling back to 0 or 1. The status default of 1 matches the first code
            // seeded in RequestPardakhtStatus.
            StrQuery = "ALTER TABLE [dbo].[RequestPardakhtDetail] ADD  CONSTRAINT [DF_RequestPardakhtDetail_RequestPardakhtDetailId]  DEFAULT (newid()) FOR [RequestPardakhtDetailId]\r\n" +
            "ALTER TABLE [dbo].[RequestPardakhtDetail] ADD  CONSTRAINT [DF_RequestPardakhtDetail_Price]  DEFAULT ((0)) FOR [Price]\r\n" +
            "ALTER TABLE [dbo].[RequestPardakhtDetail] ADD  CONSTRAINT [DF_RequestPardakhtDetail_CurrencyPrice]  DEFAULT ((0)) FOR [CurrencyPrice]\r\n" +
            "ALTER TABLE [dbo].[RequestPardakhtDetail] ADD  CONSTRAINT [DF_RequestPardakhtDetail_CurrencyRate]  DEFAULT ((0)) FOR [CurrencyRate]\r\n" +
            "ALTER TABLE [dbo].[RequestPardakhtDetail] ADD  CONSTRAINT [DF_RequestPardakhtDetail_RequestPardakhtStatusCode]  DEFAULT ((1)) FOR [RequestPardakhtStatusCode]\r\n" +
            "ALTER TABLE [dbo].[RequestPardakhtDetail] ADD  CONSTRAINT [DF_RequestPardakhtDetail_CashPrice]  DEFAULT ((0)) FOR [CashPrice]\r\n" +
            "ALTER TABLE [dbo].[RequestPardakhtDetail] ADD  CONSTRAINT [DF_RequestPardakhtDetail_ChequePrice]  DEFAULT ((0)) FOR [ChequePrice]\r\n" +
            "ALTER TABLE [dbo].[RequestPardakhtDetail] ADD  CONSTRAINT [DF_RequestPardakhtDetail_BankPrice]  DEFAULT ((0)) FOR [BankPrice]";
            ExecuteCommand(StrQuery);
            // ON DELETE CASCADE means that deleting a RequestPardakht row also deletes all of its
            // lines. WITH CHECK validates existing rows, and the table is still empty here. The
            // second statement keeps the constraint enforced for later inserts.
            StrQuery = "ALTER TABLE [dbo].[RequestPardakhtDetail]  WITH CHECK ADD  CONSTRAINT [FK_RequestPardakhtDetail_RequestPardakht] FOREIGN KEY([RequestPardakhtId])\r\n" +
                "REFERENCES [dbo].[RequestPardakht] ([RequestPardakhtId])\r\n" +
                "ON DELETE CASCADE\r\n" +
                "ALTER TABLE [dbo].[RequestPardakhtDetail] CHECK CONSTRAINT [FK_RequestPardakhtDetail_RequestPardakht]";
            ExecuteCommand(StrQuery);
            // GPardakhtId is nullable, so a line can exist before any payment is tied to it. The
            // select procedures left-join tblPardakht on it, so such a line still appears, with
            // NULL payment columns.
            StrQuery = "ALTER TABLE dbo.RequestPardakhtDetail ADD GPardakhtId uniqueidentifier NULL ";
            ExecuteCommand(StrQuery);
            StrQuery = "ALTER TABLE dbo.RequestPardakhtDetail ADD OkMgrDesc nvarchar(300)";
            ExecuteCommand(StrQuery);
            StrQuery = "ALTER TABLE dbo.RequestPardakhtDetail ADD ApproveMgrDesc nvarchar(300)";
            ExecuteCommand(StrQuery);
            // These three text columns and the next two additions must exist before
            // usp_RequestPardakhtDetailInsert is altered, because its INSERT list names them.
            StrQuery = "ALTER TABLE dbo.RequestPardakhtDetail ADD\r\n" +
                "\tShebaNo nvarchar(50) NULL,\r\n" +
                "\tAccountNo nvarchar(50) NULL,\r\n" +
                "\tCardNo nvarchar(50) NULL";
            ExecuteCommand(StrQuery);
            StrQuery = "ALTER TABLE dbo.RequestPardakhtDetail ADD OwnerName nvarchar(250) NULL";
            ExecuteCommand(StrQuery);
            StrQuery = "ALTER TABLE [dbo].[RequestPardakhtDetail] ADD GSaleRequestId uniqueidentifier NULL";
            ExecuteCommand(StrQuery);
            // CREATE PROCEDURE must be the first statement in its batch, which is why it gets its
            // own call. ALTER PROCEDURE fails on a procedure that does not exist. This stub body
            // only makes the procedure exist, so that the next batch can set the real parameters
            // and body.
            StrQuery = "CREATE PROCEDURE [dbo].[usp_RequestPardakhtDetailInsert]\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT * FROM RequestPardakhtDetail";
            ExecuteCommand(StrQuery);
            // The key is made with NEWID() inside the procedure, not by the column default, so
            // that the procedure can return it. The last SELECT yields a single row with a single
            // RequestPardakhtDetailId column. None of the 25 parameters has a default, so a caller
            // must pass every one, using DBNull for unused ids. GPardakhtId, the manager notes and
            // the GOkBy group are not in the list, so new rows get NULL there. SET NOCOUNT ON
            // keeps the INSERT row-count message out of the results.
            StrQuery = "ALTER PROCEDURE [dbo].[usp_RequestPardakhtDetailInsert]\r\n" +
                "(\r\n" +
                "\t@RequestPardakhtId uniqueidentifier,\r\n" +
                "\t@RpdDate nvarchar(10),\r\n" +
                "\t@Babat nvarchar(500),\r\n" +
                "\t@Price decimal(18, 0),\r\n" +
                "\t@CurrencyPrice money,\r\n" +
                "\t@GCurrencyTypeId uniqueidentifier,\r\n" +
                "\t@CurrencyRate decimal(18, 0),\r\n" +
                "\t@GSubDetailId uniqueidentifier,\r\n" +
                "\t@GRequestBuyId uniqueidentifier,\r\n" +
                "\t@GPreFactorMasterId uniqueidentifier,\r\n" +
                "\t@GTankhahCostId uniqueidentifier,\r\n" +
                "\t@CenterProjectId1 uniqueidentifier,\r\n" +
                "\t@CenterProjectId2 uniqueidentifier,\r\n" +
                "\t@MasrafUnitId uniqueidentifier,\r\n" +
                "\t@RequestPardakhtDetailDesc nvarchar(1000),\r\n" +
                "\t@RequestPardakhtStatusCode tinyint,\r\n" +
                "\t@PardakhtDate nvarchar(10),\r\n" +
                "\t@CashPrice decimal(18, 0),\r\n" +
                "\t@ChequePrice decimal(18, 0),\r\n" +
                "\t@BankPrice decimal(18, 0),\r\n" +
                "    @ShebaNo nvarchar(50),\r\n" +
                "    @OwnerName nvarchar(250),\r\n" +
                "\t@AccountNo nvarchar(50),\r\n" +
                "\t@CardNo nvarchar(50),\r\n" +
                "    @GSaleRequestId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @RequestPardakhtDetailId uniqueidentifier\r\n" +
                "SET @RequestPardakhtDetailId = NEWID()\r\n" +
                "INSERT INTO [RequestPardakhtDetail] (\r\n" +
                "\t[RequestPardakhtDetailId],\r\n" +
                "\t[RequestPardakhtId],\r\n" +
                "\t[RpdDate],\r\n" +
                "\t[Babat],\r\n" +
                "\t[Price],\r\n" +
                "\t[CurrencyPrice],\r\n" +
                "\t[GCurrencyTypeId],\r\n" +
                "\t[CurrencyRate],\r\n" +
                "\t[GSubDetailId],\r\n" +
                "\t[GRequestBuyId],\r\n" +
                "\t[GPreFactorMasterId],\r\n" +
                "\t[GTankhahCostId],\r\n" +
                "\t[CenterProjectId1],\r\n" +
                "\t[CenterProjectId2],\r\n" +
                "\t[MasrafUnitId],\r\n" +
                "\t[RequestPardakhtDetailDesc],\r\n" +
                "\t[RequestPardakhtStatusCode],\r\n" +
                "\t[PardakhtDate],\r\n" +
                "\t[CashPrice],\r\n" +
                "\t[ChequePrice],\r\n" +
                "\t[BankPrice],\r\n" +
                "    [ShebaNo],\r\n" +
                "    [OwnerName],\r\n" +
                "\t[AccountNo],\r\n" +
                "\t[CardNo],\r\n" +
                "    [GSaleRequestId]\r\n" +
                ") VALUES (\r\n" +
                "\t@RequestPardakhtDetailId,\r\n" +
                "\t@RequestPardakhtId,\r\n" +
                "\t@RpdDate,\r\n" +
                "\t@Babat,\r\n" +
                "\t@Price,\r\n" +
                "\t@CurrencyPrice,\r\n" +
                "\t@GCurrencyTypeId,\r\n" +
                "\t@CurrencyRate,\r\n" +
                "\t@GSubDetailId,\r\n" +
                "\t@GRequestBuyId,\r\n" +
                "\t@GPreFactorMasterId,\r\n" +
                "\t@GTankhahCostId,\r\n" +
                "\t@CenterProjectId1,\r\n" +
                "\t@CenterProjectId2,\r\n" +
                "\t@MasrafUnitId,\r\n" +
                "\t@RequestPardakhtDetailDesc,\r\n" +
                "\t@RequestPardakhtStatusCode,\r\n" +
                "\t@PardakhtDate,\r\n" +
                "\t@CashPrice,\r\n" +
                "\t@ChequePrice,\r\n" +
                "\t@BankPrice,\r\n" +
                "    @ShebaNo,\r\n" +
                "    @OwnerName,\r\n" +
                "\t@AccountNo,\r\n" +
                "\t@CardNo,\r\n" +
                "    @GSaleRequestId\r\n" +
                ")\r\n" +
                "SELECT @RequestPardakhtDetailId AS RequestPardakhtDetailId";
            ExecuteCommand(StrQuery);
            // These are three pairs, each a user id plus a text date. Rows from the insert
            // procedure get NULL in all six columns. The select procedures join each id to
            // TUA_User.GuCode to get a user name, so this batch must run before they are altered.
            StrQuery = "ALTER TABLE dbo.RequestPardakhtDetail ADD\r\n" +
                "\tGOkBy uniqueidentifier NULL,\r\n" +
                "\tOkDate nvarchar(10) NULL,\r\n" +
                "\tGApproveBy uniqueidentifier NULL,\r\n" +
                "\tApproveDate nvarchar(10) NULL,\r\n" +
                "\tGEbtalBy uniqueidentifier NULL,\r\n" +
                "\tEbtalDate nvarchar(10) NULL";
            ExecuteCommand(StrQuery);
            // This is the same stub-then-alter pattern: the stub only makes the procedure exist
            // for the ALTER that follows.
            StrQuery = "CREATE PROCEDURE [dbo].[usp_RequestPardakhtDetailSelectByRequestPardakhtId]\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT * FROM RequestPardakhtDetail";
            ExecuteCommand(StrQuery);
            // Returns every line of one request. The header join is INNER, and the cascading
            // foreign key guarantees that the header row exists. Every other join is LEFT OUTER,
            // so a missing reference gives NULL columns instead of dropping the line. TankhahName
            // comes through TankhahCost, so it is NULL whenever GTankhahCostId is NULL.
            // RequestBuyCustName comes from the BuyRequest's own GSubDetailId, not from the
            // line's. Columns left unqualified, such as OkMgrDesc or RequestPardakhtDate, resolve
            // only while no other joined table has a column of the same name.
            StrQuery = "ALTER PROCEDURE [dbo].[usp_RequestPardakhtDetailSelectByRequestPardakhtId]\r\n" +
                "(\r\n" +
                "\t@RequestPardakhtId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT Rpd.RequestPardakhtDetailId, Rpd.RequestPardakhtId, Rpd.RpdDate, Rpd.Babat, Rpd.Price, Rpd.CurrencyPrice, Rpd.GCurrencyTypeId, Rpd.CurrencyRate,\r\n" +
                "\tRpd.GSubDetailId, Rpd.GRequestBuyId, Rpd.GPreFactorMasterId, Rpd.GTankhahCostId, Rpd.CenterProjectId1, Rpd.CenterProjectId2, Rpd.MasrafUnitId,\r\n" +
                "\tRpd.RequestPardakhtDetailDesc, Rpd.RequestPardakhtStatusCode, Rpd.CashPrice, Rpd.ChequePrice, Rpd.BankPrice, Rps.RequestPardakhtStatusName,\r\n" +
                "\tCt.CurrencyTypeName, Pfm.PreFactorNo, Pfm.CustName AS PreFactorCustName, Tk.TankhahName, Tkc.TankhahCostNo, Br.RequestNumber AS RequestBuyNo,\r\n" +
                "\tPr.PardakhtNo, SdtlBr.SubDetailName AS RequestBuyCustName, Mu.MasrafUnitCode, Mu.MasrafUnitName, Sdtl.SubDetailCode, Sdtl.SubDetailName,\r\n" +
                "    Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Rp.RequestPardakhtNo,\r\n" +
                "    RequestPardakhtDate, RequestPardakhtTime, RequestPardakhtDesc, Bc.BranchName, Pr.GPardakhtId, OkMgrDesc, ApproveMgrDesc, OwnerName, ShebaNo, AccountNo,\r\n" +
                "\tCardNo, Rpd.GSaleRequestId, Sr.SaleRequestNo, Sr.CustName AS SaleRequestName, CASE Pr.IsRequest WHEN CAST(1 AS bit) THEN '' ELSE Pr.PardakhtDate END AS PardakhtDate,\r\n" +
                "\tRpd.GOkBy, Okb.uName AS OkByName, Rpd.OkDate, Rpd.GApproveBy, Apb.uName AS ApproveByName, Rpd.ApproveDate, Rpd.GEbtalBy, Etb.uName AS EbtalByName, Rpd.EbtalDate\r\n" +
                "FROM dbo.RequestPardakhtDetail AS Rpd INNER JOIN\r\n" +
                "    dbo.RequestPardakht AS Rp ON Rpd.RequestPardakhtId = Rp.RequestPardakhtId LEFT OUTER JOIN\r\n" +
                "    dbo.Branches AS Bc ON Rp.GBranchId = Bc.GBranchId LEFT OUTER JOIN\r\n" +
                "    dbo.RequestPardakhtStatus AS Rps ON Rpd.RequestPardakhtStatusCode = Rps.RequestPardakhtStatusCode LEFT OUTER JOIN\r\n" +
                "    dbo.View_PreFactorMaster AS Pfm ON Pfm.GPreFactorMasterID = Rpd.GPreFactorMasterId LEFT OUTER JOIN\r\n" +
                "    dbo.View_CenterProjects AS Vcp2 ON Rpd.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                "    dbo.View_CenterProjects AS Vcp1 ON Rpd.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                "    dbo.MasrafUnit AS Mu ON Rpd.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN\r\n" +
                "    dbo.TankhahCost AS Tkc ON Rpd.GTankhahCostId = Tkc.GTankhahCostID LEFT OUTER JOIN\r\n" +
                "    dbo.TanKhah AS Tk ON Tk.GTankhahID = Tkc.GTankhahID LEFT OUTER JOIN\r\n" +
                "    dbo.BuyRequest AS Br ON Rpd.GRequestBuyId = Br.GBuyRequestId LEFT OUTER JOIN\r\n" +
                "    dbo.tblSubDetailGroup AS SdtlBr ON SdtlBr.GSubDetailID = Br.GSubDetailId LEFT OUTER JOIN\r\n" +
                "    dbo.tblSubDetailGroup AS Sdtl ON Rpd.GSubDetailId = Sdtl.GSubDetailID LEFT OUTER JOIN\r\n" +
                "    dbo.CurrencyType AS Ct ON Rpd.GCurrencyTypeId = Ct.GCurrencyTypeID LEFT OUTER JOIN\r\n" +
                "    dbo.tblPardakht AS Pr ON Rpd.GPardakhtId = Pr.GPardakhtID LEFT OUTER JOIN\r\n" +
                "    dbo.View_SaleRequestMaster AS Sr ON Rpd.GSaleRequestId = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                "    dbo.TUA_User AS Okb ON Rpd.GOkBy = Okb.GuCode LEFT OUTER JOIN\r\n" +
                "    dbo.TUA_User AS Apb ON Rpd.GApproveBy = Apb.GuCode LEFT OUTER JOIN\r\n" +
                "    dbo.TUA_User AS Etb ON Rpd.GEbtalBy = Etb.GuCode\r\n" +
                "WHERE Rpd.RequestPardakhtId = @RequestPardakhtId";
            // PardakhtDate in that result is not the line's own column. The CASE gives '' when the
            // linked tblPardakht row has IsRequest = 1 and that row's PardakhtDate otherwise. With
            // no linked payment, Pr.IsRequest is NULL, matches no WHEN, and the ELSE yields NULL.
            ExecuteCommand(StrQuery);
            // No stub is needed here, because CREATE carries the final body directly.
            // PardakhtToRequest's foreign key to this table has no cascade. Deleting a line that
            // still has link rows is therefore refused, and
            // usp_PardakhtToRequestDeleteByGPardakhtId must clear those rows first.
            StrQuery = "CREATE PROCEDURE [dbo].[usp_RequestPardakhtDetailDeleteByRequestPardakhtId] (\r\n" +
                "\t@RequestPardakhtId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM\r\n" +
                "\t[RequestPardakhtDetail]\r\n" +
                "WHERE\r\n" +
                "\t[RequestPardakhtId] = @RequestPardakhtId";
            ExecuteCommand(StrQuery);
            // This is again a stub whose only job is to let the ALTER below succeed.
            StrQuery = "CREATE PROCEDURE [dbo].[usp_RequestPardakhtDetailSelectByRequestPardakhtStatusCode]\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT * FROM RequestPardakhtDetail";
            ExecuteCommand(StrQuery);
            // Lists lines in one status that are free or tied to a given payment, limited to
            // requests created by the children of @ParentGuCode in TUA_ChildUser. The payment test
            // runs on the joined row, so it depends on tblPardakht. For example, take status 3
            // with @GPardakhtID = X. A status-3 line with GPardakhtId NULL passes. A line with
            // GPardakhtId X passes. A line whose GPardakhtId is Y, with Y present in tblPardakht,
            // is excluded. If Y has no tblPardakht row, the join yields NULL and the line passes.
            // Rows come back newest request number first. Unlike the previous select, PardakhtDate
            // here is the line's own column.
            StrQuery = "ALTER PROCEDURE [dbo].[usp_RequestPardakhtDetailSelectByRequestPardakhtStatusCode]\r\n" +
                "(\r\n" +
                "    @GPardakhtID uniqueidentifier,\r\n" +
                "    @ParentGuCode uniqueidentifier,\r\n" +
                "    @RequestPardakhtStatusCode tinyint\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT Rpd.RequestPardakhtDetailId, Rpd.RequestPardakhtId, Rpd.RpdDate, Rpd.Babat, Rpd.Price, Rpd.CurrencyPrice, Rpd.GCurrencyTypeId, Rpd.CurrencyRate,\r\n" +
                "\tRpd.GSubDetailId, Rpd.GRequestBuyId, Rpd.GPreFactorMasterId, Rpd.GTankhahCostId, Rpd.CenterProjectId1, Rpd.CenterProjectId2, Rpd.MasrafUnitId,\r\n" +
                "\tRpd.RequestPardakhtDetailDesc, Rpd.RequestPardakhtStatusCode, Rpd.PardakhtDate, Rpd.CashPrice, Rpd.ChequePrice, Rpd.BankPrice, Rps.RequestPardakhtStatusName,\r\n" +
                "\tCt.CurrencyTypeName, Pfm.PreFactorNo, Pfm.CustName AS PreFactorCustName, Tk.TankhahName, Tkc.TankhahCostNo, Br.RequestNumber AS RequestBuyNo,\r\n" +
                "\tPr.PardakhtNo, SdtlBr.SubDetailName AS RequestBuyCustName, Mu.MasrafUnitCode, Mu.MasrafUnitName, Sdtl.SubDetailCode, Sdtl.SubDetailName,\r\n" +
                "    Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Rp.RequestPardakhtNo,\r\n" +
                "    RequestPardakhtDate, RequestPardakhtTime, RequestPardakhtDesc, Bc.BranchName, Pr.GPardakhtId, OkMgrDesc, ApproveMgrDesc, OwnerName, ShebaNo,\r\n" +
                "\tAccountNo, CardNo, Rpd.GSaleRequestId, Sr.SaleRequestNo, Sr.CustName AS SaleRequestName, Rpd.GOkBy, Okb.uName AS OkByName, Rpd.OkDate, Rpd.GApproveBy,\r\n" +
                "    Apb.uName AS ApproveByName, Rpd.ApproveDate, Rpd.GEbtalBy, Etb.uName AS EbtalByName, Rpd.EbtalDate\r\n" +
                "FROM dbo.RequestPardakhtDetail AS Rpd INNER JOIN\r\n" +
                "    dbo.RequestPardakht AS Rp ON Rpd.RequestPardakhtId = Rp.RequestPardakhtId LEFT OUTER JOIN\r\n" +
                "    dbo.Branches AS Bc ON Rp.GBranchId = Bc.GBranchId LEFT OUTER JOIN\r\n" +
                "    dbo.RequestPardakhtStatus AS Rps ON Rpd.RequestPardakhtStatusCode = Rps.RequestPardakhtStatusCode LEFT OUTER JOIN\r\n" +
                "    dbo.View_PreFactorMaster AS Pfm ON Pfm.GPreFactorMasterID = Rpd.GPreFactorMasterId LEFT OUTER JOIN\r\n" +
                "    dbo.tblPardakht AS Pr ON Rpd.GPardakhtId = Pr.GPardakhtID LEFT OUTER JOIN\r\n" +
                "    dbo.View_CenterProjects AS Vcp2 ON Rpd.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                "    dbo.View_CenterProjects AS Vcp1 ON Rpd.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                "    dbo.MasrafUnit AS Mu ON Rpd.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN\r\n" +
                "    dbo.TankhahCost AS Tkc ON Rpd.GTankhahCostId = Tkc.GTankhahCostID LEFT OUTER JOIN\r\n" +
                "    dbo.TanKhah AS Tk ON Tk.GTankhahID = Tkc.GTankhahID LEFT OUTER JOIN\r\n" +
                "    dbo.BuyRequest AS Br ON Rpd.GRequestBuyId = Br.GBuyRequestId LEFT OUTER JOIN\r\n" +
                "    dbo.tblSubDetailGroup AS SdtlBr ON SdtlBr.GSubDetailID = Br.GSubDetailId LEFT OUTER JOIN\r\n" +
                "    dbo.tblSubDetailGroup AS Sdtl ON Rpd.GSubDetailId = Sdtl.GSubDetailID LEFT OUTER JOIN\r\n" +
                "    dbo.CurrencyType AS Ct ON Rpd.GCurrencyTypeId = Ct.GCurrencyTypeID LEFT OUTER JOIN\r\n" +
                "    dbo.View_SaleRequestMaster AS Sr ON Rpd.GSaleRequestId = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                "    dbo.TUA_User AS Okb ON Rpd.GOkBy = Okb.GuCode LEFT OUTER JOIN\r\n" +
                "    dbo.TUA_User AS Apb ON Rpd.GApproveBy = Apb.GuCode LEFT OUTER JOIN\r\n" +
                "    dbo.TUA_User AS Etb ON Rpd.GEbtalBy = Etb.GuCode\r\n" +
                "WHERE Rpd.RequestPardakhtStatusCode = @RequestPardakhtStatusCode\r\n" +
                "\tAND (Pr.GPardakhtID IS NULL OR Pr.GPardakhtID = @GPardakhtId)\r\n" +
                "\tAND Rp.GCreatedBy IN (SELECT GuCode FROM TUA_ChildUser WHERE ParentGuCode = @ParentGuCode)\r\n" +
                "ORDER BY Rp.RequestPardakhtNo DESC";
            ExecuteCommand(StrQuery);
        }

        /// <summary>
        /// Links payments in tblPardakht to request lines, many to many. No unique constraint
        /// covers the pair, so inserting the same payment and line twice stores two rows.
        /// </summary>
        private void PardakhtToRequest()
        {
            String StrQuery = "CREATE TABLE [dbo].[PardakhtToRequest](\r\n" +
                "\t[PardakhtToRequestId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "\t[GPardakhtID] [uniqueidentifier] NOT NULL,\r\n" +
                "\t[RequestPardakhtDetailId] [uniqueidentifier] NOT NULL,\r\n" +
                " CONSTRAINT [PK_PardakhtToRequest] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "\t[PardakhtToRequestId] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            ExecuteCommand(StrQuery);
            // The default fills the key only when an INSERT leaves it out. The insert procedure
            // supplies its own NEWID() value instead.
            StrQuery = "ALTER TABLE [dbo].[PardakhtToRequest] ADD  CONSTRAINT [DF_PardakhtToRequest_PardakhtReqId]  DEFAULT (newid()) FOR [PardakhtToRequestId]";
            ExecuteCommand(StrQuery);
            // Neither foreign key has an ON DELETE clause. A referenced line or payment therefore
            // cannot be deleted while link rows still point at it.
            StrQuery = "ALTER TABLE [dbo].[PardakhtToRequest]  WITH CHECK ADD  CONSTRAINT [FK_PardakhtToRequest_RequestPardakhtDetail] FOREIGN KEY([RequestPardakhtDetailId])\r\n" +
            "REFERENCES [dbo].[RequestPardakhtDetail] ([RequestPardakhtDetailId])\r\n" +
            "ALTER TABLE [dbo].[PardakhtToRequest] CHECK CONSTRAINT [FK_PardakhtToRequest_RequestPardakhtDetail]";
            ExecuteCommand(StrQuery);
            StrQuery = "ALTER TABLE [dbo].[PardakhtToRequest]  WITH CHECK ADD  CONSTRAINT [FK_PardakhtToRequest_tblPardakht] FOREIGN KEY([GPardakhtID])\r\n" +
                "REFERENCES [dbo].[tblPardakht] ([GPardakhtID])\r\n" +
                "ALTER TABLE [dbo].[PardakhtToRequest] CHECK CONSTRAINT [FK_PardakhtToRequest_tblPardakht]";
            ExecuteCommand(StrQuery);
            StrQuery = "CREATE PROCEDURE [dbo].[usp_PardakhtToRequestInsert]\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT * FROM PardakhtToRequest";
            ExecuteCommand(StrQuery);
            // Returns the new link id as a single-row result, in the same way as the line insert
            // procedure. The order of the two parameters differs from the column order, so callers
            // should bind them by name.
            StrQuery = "ALTER PROCEDURE [dbo].[usp_PardakhtToRequestInsert]\r\n" +
                "(\r\n" +
                "\t@RequestPardakhtDetailId uniqueidentifier,\r\n" +
                "\t@GPardakhtID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @PardakhtToRequestId uniqueidentifier\r\n" +
                "SET @PardakhtToRequestId = NEWID()\r\n" +
                "INSERT INTO [dbo].[PardakhtToRequest]\r\n" +
                "(\r\n" +
                "    [PardakhtToRequestId],\r\n" +
                "    [GPardakhtID],\r\n" +
                "    [RequestPardakhtDetailId]\r\n" +
                ") VALUES (\r\n" +
                "\t@PardakhtToRequestId,\r\n" +
                "\t@GPardakhtID,\r\n" +
                "\t@RequestPardakhtDetailId\r\n" +
                ")\r\n" +
                "SELECT @PardakhtToRequestId AS PardakhtToRequestId";
            ExecuteCommand(StrQuery);
            StrQuery = "CREATE PROCEDURE [dbo].[usp_PardakhtToRequestSelectByGPardakhtId]\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT * FROM PardakhtToRequest";
            ExecuteCommand(StrQuery);
            // Lists the lines tied to one payment through the link table. The joins to the line,
            // its request header and tblPardakht are all INNER, so only links whose three targets
            // exist are returned. Subdetail and branch are LEFT OUTER and may be NULL. PardakhtNo,
            // BranchName and RequestPardakhtDesc are unqualified and rely on being unique among
            // the joined tables.
            StrQuery = "ALTER PROCEDURE [dbo].[usp_PardakhtToRequestSelectByGPardakhtId]\r\n" +
                "(\r\n" +
                "\t@GPardakhtId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT Rpd.RequestPardakhtId, Rpd.RpdDate, Rpd.Babat, Rpd.Price, Rpd.CurrencyPrice, Rpd.GCurrencyTypeId, Rpd.CurrencyRate, Rpd.GSubDetailId,\r\n" +
                "\tRp.RequestPardakhtDate, Sdtl.SubDetailName, Sdtl.SubDetailCode, Rp.RequestPardakhtTime, RequestPardakhtDesc, Rp.RequestPardakhtNo, PardakhtNo,\r\n" +
                "\tPtr.PardakhtToRequestId, Ptr.GPardakhtID, BranchName, Ptr.RequestPardakhtDetailId, Rpd.CashPrice, Rpd.ChequePrice, Rpd.BankPrice, Rpd.PardakhtDate\r\n" +
                "FROM  dbo.PardakhtToRequest AS Ptr INNER JOIN dbo.RequestPardakhtDetail AS Rpd ON Ptr.RequestPardakhtDetailId = Rpd.RequestPardakhtDetailId INNER JOIN\r\n" +
                "    dbo.RequestPardakht Rp ON Rpd.RequestPardakhtId = Rp.RequestPardakhtId INNER JOIN\r\n" +
                "    dbo.tblPardakht Prd ON Ptr.GPardakhtID = Prd.GPardakhtID LEFT OUTER JOIN\r\n" +
                "    dbo.tblSubDetailGroup AS Sdtl ON Sdtl.GSubDetailID = Rpd.GSubDetailId LEFT OUTER JOIN\r\n" +
                "    dbo.Branches AS br ON Rp.GBranchId = br.GBranchId\r\n" +
                "WHERE Ptr.GPardakhtID = @GPardakhtId";
            ExecuteCommand(StrQuery);
            // Removes only the link rows of the payment. The lines and the payment itself stay,
            // and once their links are gone they can be deleted.
            StrQuery = "CREATE PROCEDURE [dbo].[usp_PardakhtToRequestDeleteByGPardakhtId]\r\n" +
                "(\r\n" +
                "\t@GPardakhtId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM\r\n" +
                "\t[PardakhtToRequest]\r\n" +
                "WHERE\r\n" +
                "\t[GPardakhtId] = @GPardakhtId";
            ExecuteCommand(StrQuery);
        }

        /// <summary>
        /// Creates the status lookup that the line select procedures join on
        /// RequestPardakhtStatusCode to get a display name.
        /// </summary>
        private void RequestPardakhtStatus()
        {
            // The code is tinyint, the same type as
            // RequestPardakhtDetail.RequestPardakhtStatusCode, so the join compares without
            // conversion and codes range from 0 to 255.
            String StrQuery = "CREATE TABLE [dbo].[RequestPardakhtStatus](\r\n" +
                "\t[RequestPardakhtStatusCode] [tinyint] NOT NULL,\r\n" +
                "\t[RequestPardakhtStatusName] [nvarchar](50) NOT NULL,\r\n" +
                " CONSTRAINT [PK_RequestPardakhtStatus] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "\t[RequestPardakhtStatusCode] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            ExecuteCommand(StrQuery);
            // Seeds codes 1 to 6 in one batch. Code 1 is the default status of new lines. Because
            // the code is the primary key, inserting an existing code again is rejected with a
            // duplicate key error.
            StrQuery = "INSERT INTO RequestPardakhtStatus (RequestPardakhtStatusCode, RequestPardakhtStatusName) VALUES (1, N'ثبت')\r\n" +
                "INSERT INTO RequestPardakhtStatus (RequestPardakhtStatusCode, RequestPardakhtStatusName) VALUES (2, N'تائید')\r\n" +
                "INSERT INTO RequestPardakhtStatus (RequestPardakhtStatusCode, RequestPardakhtStatusName) VALUES (3, N'تصویب')\r\n" +
                "INSERT INTO RequestPardakhtStatus (RequestPardakhtStatusCode, RequestPardakhtStatusName) VALUES (4, N'پرداخت')\r\n" +
                "INSERT INTO RequestPardakhtStatus (RequestPardakhtStatusCode, RequestPardakhtStatusName) VALUES (5, N'منقضی')\r\n" +
                "INSERT INTO RequestPardakhtStatus (RequestPardakhtStatusCode, RequestPardakhtStatusName) VALUES (6, N'ابطال')";
            ExecuteCommand(StrQuery);
            // Code 7 is added in its own batch, and the same key rule applies if it already
            // exists.
            StrQuery = "INSERT INTO RequestPardakhtStatus (RequestPardakhtStatusCode, RequestPardakhtStatusName) VALUES (7, N'پیگیری')";
            ExecuteCommand(StrQuery);
            // Rewrites the names of codes 2 and 3 in place. An UPDATE that matches no row changes
            // nothing and raises no error.
            StrQuery = "UPDATE RequestPardakhtStatus SET RequestPardakhtStatusName = N'تائید' WHERE RequestPardakhtStatusCode = 2\r\n" +
            "UPDATE RequestPardakhtStatus SET RequestPardakhtStatusName = N'تصویب' WHERE RequestPardakhtStatusCode = 3";
            ExecuteCommand(StrQuery);
            // There is no ORDER BY, so SQL Server does not guarantee the row order. Callers that
            // need the statuses in code order must sort the rows themselves.
            StrQuery = "CREATE PROCEDURE [dbo].[usp_RequestPardakhtStatusSelectAll] AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT\r\n" +
                "\t[RequestPardakhtStatusCode],\r\n" +
                "\t[RequestPardakhtStatusName]\r\n" +
                "FROM\r\n" +
                "\t[RequestPardakhtStatus]";
            ExecuteCommand(StrQuery);
        }
    }
}
