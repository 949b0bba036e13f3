/*
 * Brings the production-order header and line tables, a status lookup table and their stored
 * procedures to one target layout by sending a fixed sequence of T-SQL batches through
 * ExecuteCommand, reusing the local string s for each batch. A probe for the old layout decides
 * whether both tables are dropped and recreated with their keys and defaults, and whether every
 * related procedure is dropped. Everything after the probe runs on every call. The order of
 * batches matters: status rows must exist before the status foreign key, each procedure is created
 * before it is altered, and columns are added before the altered procedures name them.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {


        /// <summary>
        /// Only the probe's ExecuteCommand result is used. Every other result is discarded, so no
        /// step checks whether an earlier one took effect.
        /// </summary>
        private void ProductionOrder()
        {
            // The table created below has no kalaID column, so this select targets only the old
            // header layout.
            string s = @"SELECT kalaID FROM ProductionOrder";
            // The whole drop-and-rebuild block is taken only when ExecuteCommand returns true for
            // the probe. Any rows in the old tables are lost, because the tables are dropped and
            // not copied.
            if (ExecuteCommand(s))
            {
                // The named default is dropped so that it can be re-created under the same name
                // once the new header table exists.
                s = @"IF  EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[DF__Productio__GProd__5B657E47]') AND type = 'D')
BEGIN
ALTER TABLE [dbo].[ProductionOrder] DROP CONSTRAINT [DF__Productio__GProd__5B657E47]
END";
                ExecuteCommand(s);
                // The foreign key has to go before the header table is dropped, because SQL Server
                // refuses to drop a table that another table's foreign key still references.
                s = @"IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[dbo].[FK_ProductionOrderDetail_ProductionOrder]') AND parent_object_id = OBJECT_ID(N'[dbo].[ProductionOrderDetail]'))
ALTER TABLE [dbo].[ProductionOrderDetail] DROP CONSTRAINT [FK_ProductionOrderDetail_ProductionOrder]";
                ExecuteCommand(s);
                // This matches the header default above: the detail table's named GUID default is
                // removed so it can be re-added under the same name.
                s = @"IF  EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[DF_ProductionOrderDetail_GProductionOrderDetail]') AND type = 'D')
BEGIN
ALTER TABLE [dbo].[ProductionOrderDetail] DROP CONSTRAINT [DF_ProductionOrderDetail_GProductionOrderDetail]
END";
                ExecuteCommand(s);

                // The header is dropped before the detail table. This works only because the
                // foreign key that pointed at it was removed two steps earlier.
                s = @"IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[ProductionOrder]') AND type in (N'U'))
DROP TABLE [dbo].[ProductionOrder]";
                ExecuteCommand(s);
                s = @"IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[ProductionOrderDetail]') AND type in (N'U'))
DROP TABLE [dbo].[ProductionOrderDetail]";
                ExecuteCommand(s);

                // The clustered primary key is the GUID, not the identity integer. The foreign
                // key, the procedures and the joins all address an order by GProductionOrderId,
                // and ProductionOrderId serves only as a second, numeric lookup key.
                s = @"CREATE TABLE [dbo].[ProductionOrder](
	[ProductionOrderId] [int] IDENTITY(1,1) NOT NULL,
	[GProductionOrderId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[OrderNo] [nvarchar](10) NOT NULL,
	[OrderDate] [nvarchar](10) NOT NULL,
	[AtfNo] [nvarchar](10) NULL,
	[GSaleRequestID] [uniqueidentifier] NULL,
	[GCustomerID] [uniqueidentifier] NULL,
	[OrderDescription] [nvarchar](500) NULL,
	[GInvID] [uniqueidentifier] NULL,
	[OrderCreateTypeCode] [tinyint] NULL,
	[GFPCMasterID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_ProductionOrder_1] PRIMARY KEY CLUSTERED
(
	[GProductionOrderId] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
                ExecuteCommand(s);

                // Every line column is NOT NULL here, so each insert must supply all of them.
                // GProductionID and the cost-centre columns are added later as nullable.
                s = @"CREATE TABLE [dbo].[ProductionOrderDetail](
	[ProductionOrderDetailId] [int] IDENTITY(1,1) NOT NULL,
	[GProductionOrderDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GProductionOrderId] [uniqueidentifier] NOT NULL,
	[GKalaID] [uniqueidentifier] NOT NULL,
	[OrderAmount] [decimal](20, 8) NOT NULL,
	[OrderDetailDesc] [nvarchar](500) NOT NULL,
	[OrderTahvilDate] [nvarchar](10) NOT NULL,
	[ProductionOrderStatusCode] [tinyint] NOT NULL,
 CONSTRAINT [PK_ProductionOrderDetail] PRIMARY KEY CLUSTERED
(
	[GProductionOrderDetailID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
                ExecuteCommand(s);

                // With this default, an insert that leaves the key out still gets a fresh GUID.
                // The insert procedure supplies its own NEWID, so it does not rely on the default.
                s = @"ALTER TABLE [dbo].[ProductionOrder] ADD  CONSTRAINT [DF__Productio__GProd__5B657E47]  DEFAULT (newid()) FOR [GProductionOrderId]";
                ExecuteCommand(s);

                // ON DELETE CASCADE means deleting a header row also deletes all of its lines. For
                // example, usp_ProductionOrderDelete on an order with three lines leaves no orphan
                // lines behind.
                s = @"ALTER TABLE [dbo].[ProductionOrderDetail]  WITH CHECK ADD  CONSTRAINT [FK_ProductionOrderDetail_ProductionOrder] FOREIGN KEY([GProductionOrderId])
REFERENCES [dbo].[ProductionOrder] ([GProductionOrderId])
ON DELETE CASCADE";
                ExecuteCommand(s);

                // The first statement re-enables checking on the foreign key just added. The
                // second restores the line GUID default under its original name.
                s = @"ALTER TABLE [dbo].[ProductionOrderDetail] CHECK CONSTRAINT [FK_ProductionOrderDetail_ProductionOrder]
ALTER TABLE [dbo].[ProductionOrderDetail] ADD  CONSTRAINT [DF_ProductionOrderDetail_GProductionOrderDetail]  DEFAULT (newid()) FOR [GProductionOrderDetailID]";
                ExecuteCommand(s);

                // Each drop is guarded by an existence test, so a procedure that is already absent
                // does not make the batch fail. All of these are created again from scratch
                // further down.
                s = @"if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderInsert]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
	drop procedure [dbo].[usp_ProductionOrderInsert]
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderSelect]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
	drop procedure [dbo].[usp_ProductionOrderSelect]
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderSelectByProductionOrderId]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
	drop procedure [dbo].[usp_ProductionOrderSelectByProductionOrderId]
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderSelectAll]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
	drop procedure [dbo].[usp_ProductionOrderSelectAll]
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderUpdate]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
	drop procedure [dbo].[usp_ProductionOrderUpdate]
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderDelete]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
	drop procedure [dbo].[usp_ProductionOrderDelete]
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderDetailInsert]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
	drop procedure [dbo].[usp_ProductionOrderDetailInsert]
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderDetailSelect]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
	drop procedure [dbo].[usp_ProductionOrderDetailSelect]
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderDetailSelectByProductionOrderDetailId]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
	drop procedure [dbo].[usp_ProductionOrderDetailSelectByProductionOrderDetailId]
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderDetailSelectByGProductionOrderId]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
	drop procedure [dbo].[usp_ProductionOrderDetailSelectByGProductionOrderId]
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderDetailSelectByGProductionOrderIdTop]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
	drop procedure [dbo].[usp_ProductionOrderDetailSelectByGProductionOrderIdTop]
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderDetailSelectAll]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
	drop procedure [dbo].[usp_ProductionOrderDetailSelectAll]
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderDetailUpdate]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
	drop procedure [dbo].[usp_ProductionOrderDetailUpdate]
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderDetailDelete]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
	drop procedure [dbo].[usp_ProductionOrderDetailDelete]
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderDetailDeleteByGProductionOrderId]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
	drop procedure [dbo].[usp_ProductionOrderDetailDeleteByGProductionOrderId]";
                ExecuteCommand(s);
            }

            // From here on, no statement has an existence guard, unlike the drops above. Each one
            // runs on every call whether or not the rebuild branch ran.
            s = @"CREATE TABLE [dbo].[OrderStatus](
	[OrderStatusCode] [tinyint] NOT NULL,
	[OrderStatusName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_OrderStatus] PRIMARY KEY CLUSTERED
(
	[OrderStatusCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(s);

            // Codes 1 to 3 are the only status rows. No row has code 0, so
            // usp_ProductionOrderSelectAll can use 0 to mean all statuses. Code 1 is also the
            // column default added next.
            s = @"INSERT INTO [dbo].[OrderStatus] ([OrderStatusCode], [OrderStatusName]) VALUES (1 ,N'ثبت شده')";
            ExecuteCommand(s);
            s = @"INSERT INTO [dbo].[OrderStatus] ([OrderStatusCode], [OrderStatusName]) VALUES (2 ,N'تائید شده')";
            ExecuteCommand(s);
            s = @"INSERT INTO [dbo].[OrderStatus] ([OrderStatusCode], [OrderStatusName]) VALUES (3 ,N'ابطال شده')";
            ExecuteCommand(s);

            // Adding a NOT NULL column with a default fills every existing header row with status
            // 1, so the foreign key created next finds a matching OrderStatus row for each order.
            s = @"ALTER TABLE dbo.ProductionOrder ADD
	OrderStatusCode tinyint NOT NULL CONSTRAINT DF_ProductionOrder_OrderStatusCode DEFAULT 1,
	GirandeName nvarchar(100) NULL,
	GirandePhone nvarchar(100) NULL,
	GirandeAddress nvarchar(500) NULL";
            ExecuteCommand(s);

            // This must run after the status rows are inserted. Otherwise existing rows carrying
            // the default code 1 would have no parent, and the constraint would be rejected. NO
            // ACTION also blocks deleting a status that orders still use.
            s = @"ALTER TABLE dbo.ProductionOrder ADD CONSTRAINT
	FK_ProductionOrder_OrderStatus FOREIGN KEY
	(
	OrderStatusCode
	) REFERENCES dbo.OrderStatus
	(
	OrderStatusCode
	) ON UPDATE  NO ACTION
	 ON DELETE  NO ACTION ";
            ExecuteCommand(s);

            // These columns are nullable, so existing orders keep NULL until a caller sets them
            // through the update procedure.
            s = @"ALTER TABLE dbo.ProductionOrder ADD
	GEbtalBy uniqueidentifier NULL,
	EbtalDate nvarchar(10) NULL";
            ExecuteCommand(s);


            // The procedure generates the key itself rather than relying on the table default, and
            // returns it as a one-row result. That column is named ProductionOrderId but holds the
            // GUID, not the identity integer. The status parameter defaults to 1, so callers may
            // omit it.
            s = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderInsert] (
	@OrderNo nvarchar(10),
	@OrderDate nvarchar(10),
	@AtfNo nvarchar(10),
	@GSaleRequestID uniqueidentifier,
	@GCustomerID uniqueidentifier,
	@OrderDescription nvarchar(500),
	@GInvID uniqueidentifier,
	@OrderCreateTypeCode tinyint,
	@GFPCMasterID uniqueidentifier,
    @OrderStatusCode tinyint = 1
)
AS
SET NOCOUNT ON
DECLARE @GProductionOrderId uniqueidentifier
SET @GProductionOrderId = NEWID()
INSERT INTO [ProductionOrder] (
	[GProductionOrderId],
	[OrderNo],
	[OrderDate],
	[AtfNo],
	[GSaleRequestID],
	[GCustomerID],
	[OrderDescription],
	[GInvID],
	[OrderCreateTypeCode],
	[GFPCMasterID],
    [OrderStatusCode]
) VALUES (
	@GProductionOrderId,
	@OrderNo,
	@OrderDate,
	@AtfNo,
	@GSaleRequestID,
	@GCustomerID,
	@OrderDescription,
	@GInvID,
	@OrderCreateTypeCode,
	@GFPCMasterID,
    @OrderStatusCode
)
SELECT @GProductionOrderId AS ProductionOrderId";
            ExecuteCommand(s);

            // LEFT OUTER JOINs keep the order row even when a lookup GUID is NULL or has no match.
            // In that case the customer, drawing, sale-request, inventory and create-type columns
            // come back NULL.
            s = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderSelect] (
	@GProductionOrderId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.ProductionOrder.ProductionOrderId, dbo.ProductionOrder.GProductionOrderId, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate,
        dbo.ProductionOrder.AtfNo, dbo.ProductionOrder.GSaleRequestID, dbo.ProductionOrder.GCustomerID, dbo.ProductionOrder.OrderDescription,
        dbo.ProductionOrder.GInvID, dbo.ProductionOrder.OrderCreateTypeCode, dbo.ProductionOrder.GFPCMasterID, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName,
        dbo.FPCMaster.DiagramNo, dbo.FPCMaster.Title, dbo.SaleRequestMaster.SaleRequestNo, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.CreateType.CreateTypeTitle
FROM  dbo.ProductionOrder LEFT OUTER JOIN
        dbo.SaleRequestMaster ON dbo.ProductionOrder.GSaleRequestID = dbo.SaleRequestMaster.GSaleRequestMasterID LEFT OUTER JOIN
        dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
        dbo.tblInv ON dbo.ProductionOrder.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
        dbo.CreateType ON dbo.ProductionOrder.OrderCreateTypeCode = dbo.CreateType.CreateTypeCode LEFT OUTER JOIN
        dbo.FPCMaster ON dbo.ProductionOrder.GFPCMasterID = dbo.FPCMaster.GFPCMasterID
WHERE ProductionOrder.[GProductionOrderId] = @GProductionOrderId";
            ExecuteCommand(s);

            // This returns the same shape as usp_ProductionOrderSelect but is keyed by the
            // identity integer. A caller holding only the numeric id gets the same joined row.
            s = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderSelectByProductionOrderId] (
	@ProductionOrderId int
)
AS
SET NOCOUNT ON
SELECT     dbo.ProductionOrder.ProductionOrderId, dbo.ProductionOrder.GProductionOrderId, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate,
    dbo.ProductionOrder.AtfNo, dbo.ProductionOrder.GSaleRequestID, dbo.ProductionOrder.GCustomerID, dbo.ProductionOrder.OrderDescription,
    dbo.ProductionOrder.GInvID, dbo.ProductionOrder.OrderCreateTypeCode, dbo.ProductionOrder.GFPCMasterID, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName,
    dbo.FPCMaster.DiagramNo, dbo.FPCMaster.Title, dbo.SaleRequestMaster.SaleRequestNo, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.CreateType.CreateTypeTitle
FROM dbo.ProductionOrder LEFT OUTER JOIN
    dbo.SaleRequestMaster ON dbo.ProductionOrder.GSaleRequestID = dbo.SaleRequestMaster.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
    dbo.tblInv ON dbo.ProductionOrder.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.CreateType ON dbo.ProductionOrder.OrderCreateTypeCode = dbo.CreateType.CreateTypeCode LEFT OUTER JOIN
    dbo.FPCMaster ON dbo.ProductionOrder.GFPCMasterID = dbo.FPCMaster.GFPCMasterID
WHERE
	ProductionOrder.[ProductionOrderId] = @ProductionOrderId";
            ExecuteCommand(s);

            // This first version takes no parameter and returns every order. It is altered further
            // down to take a status filter, which changes its signature for callers.
            s = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderSelectAll] AS
SET NOCOUNT ON
SELECT dbo.ProductionOrder.ProductionOrderId, dbo.ProductionOrder.GProductionOrderId, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate,
    dbo.ProductionOrder.AtfNo, dbo.ProductionOrder.GSaleRequestID, dbo.ProductionOrder.GCustomerID, dbo.ProductionOrder.OrderDescription,
    dbo.ProductionOrder.GInvID, dbo.ProductionOrder.OrderCreateTypeCode, dbo.ProductionOrder.GFPCMasterID, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName,
    dbo.FPCMaster.DiagramNo, dbo.FPCMaster.Title, dbo.SaleRequestMaster.SaleRequestNo, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.CreateType.CreateTypeTitle
FROM  dbo.ProductionOrder LEFT OUTER JOIN
    dbo.SaleRequestMaster ON dbo.ProductionOrder.GSaleRequestID = dbo.SaleRequestMaster.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
    dbo.tblInv ON dbo.ProductionOrder.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.CreateType ON dbo.ProductionOrder.OrderCreateTypeCode = dbo.CreateType.CreateTypeCode LEFT OUTER JOIN
    dbo.FPCMaster ON dbo.ProductionOrder.GFPCMasterID = dbo.FPCMaster.GFPCMasterID";
            ExecuteCommand(s);

            // Every listed column is overwritten unconditionally, so a caller must pass current
            // values for fields it does not mean to change, or they are replaced.
            s = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderUpdate] (
	@GProductionOrderId uniqueidentifier,
	@OrderNo nvarchar(10),
	@OrderDate nvarchar(10),
	@AtfNo nvarchar(10),
	@GSaleRequestID uniqueidentifier,
	@GCustomerID uniqueidentifier,
	@OrderDescription nvarchar(500),
	@GInvID uniqueidentifier,
	@OrderCreateTypeCode tinyint,
	@GFPCMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
UPDATE
	[ProductionOrder]
SET
	[OrderNo] = @OrderNo,
	[OrderDate] = @OrderDate,
	[AtfNo] = @AtfNo,
	[GSaleRequestID] = @GSaleRequestID,
	[GCustomerID] = @GCustomerID,
	[OrderDescription] = @OrderDescription,
	[GInvID] = @GInvID,
	[OrderCreateTypeCode] = @OrderCreateTypeCode,
	[GFPCMasterID] = @GFPCMasterID
WHERE
	[GProductionOrderId] = @GProductionOrderId";
            ExecuteCommand(s);

            // Because of the cascading foreign key, this also removes the order's lines.
            // usp_ProductionOrderDetailDeleteByGProductionOrderId is therefore not needed before
            // it.
            s = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderDelete] (
	@GProductionOrderId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[ProductionOrder]
WHERE
	[GProductionOrderId] = @GProductionOrderId";
            ExecuteCommand(s);

            // The line procedures below name GProductionID, so the column must exist first.
            s = @"ALTER TABLE dbo.ProductionOrderDetail ADD GProductionID uniqueidentifier NULL";
            ExecuteCommand(s);

            // The new line's GUID is generated here and returned as the only result column. The
            // caller reads that value to address the line later through the select, update or
            // delete procedures.
            s = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderDetailInsert] (
	@GProductionOrderId uniqueidentifier,
	@GKalaID uniqueidentifier,
	@OrderAmount decimal(20, 8),
	@OrderDetailDesc nvarchar(500),
	@OrderTahvilDate nvarchar(10),
	@ProductionOrderStatusCode tinyint,
    @GProductionID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GProductionOrderDetailID uniqueidentifier
SET @GProductionOrderDetailID = NEWID()
INSERT INTO [ProductionOrderDetail] (
	[GProductionOrderDetailID],
	[GProductionOrderId],
    [GProductionID],
	[GKalaID],
	[OrderAmount],
	[OrderDetailDesc],
	[OrderTahvilDate],
	[ProductionOrderStatusCode]
) VALUES (
	@GProductionOrderDetailID,
	@GProductionOrderId,
    @GProductionID,
	@GKalaID,
	@OrderAmount,
	@OrderDetailDesc,
	@OrderTahvilDate,
	@ProductionOrderStatusCode
)
SELECT @GProductionOrderDetailID AS ProductionOrderDetailId";
            ExecuteCommand(s);

            // Line status names come from ProductionOrderStatus, a different table from the
            // OrderStatus table used for headers. The outer joins return NULL names when a
            // product, production record or status has no match.
            s = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderDetailSelect] (
	@GProductionOrderDetailID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  POD.ProductionOrderDetailId, POD.GProductionOrderDetailID, POD.GProductionOrderId, POD.GKalaID, POD.OrderAmount, POD.OrderDetailDesc,
        POD.OrderTahvilDate, POD.ProductionOrderStatusCode, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, PODS.ProductionOrderStatusName,
        POD.GProductionID, dbo.Production.ProductionNo, dbo.Production.ProductionDate
FROM  dbo.ProductionOrderDetail AS POD LEFT OUTER JOIN
        dbo.Production ON POD.GProductionID = dbo.Production.GProductionId LEFT OUTER JOIN
        dbo.tblKala ON POD.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
        dbo.ProductionOrderStatus AS PODS ON POD.ProductionOrderStatusCode = PODS.ProductionOrderStatusCode
WHERE [GProductionOrderDetailID] = @GProductionOrderDetailID";

            ExecuteCommand(s);

            // This returns every line of one order, with the same columns and joins as the
            // single-line select. An order with no lines yields an empty result.
            s = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderDetailSelectByGProductionOrderId] (
	@GProductionOrderId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  POD.ProductionOrderDetailId, POD.GProductionOrderDetailID, POD.GProductionOrderId, POD.GKalaID, POD.OrderAmount, POD.OrderDetailDesc,
        POD.OrderTahvilDate, POD.ProductionOrderStatusCode, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, PODS.ProductionOrderStatusName,
        POD.GProductionID, dbo.Production.ProductionNo, dbo.Production.ProductionDate
FROM  dbo.ProductionOrderDetail AS POD LEFT OUTER JOIN
        dbo.Production ON POD.GProductionID = dbo.Production.GProductionId LEFT OUTER JOIN
        dbo.tblKala ON POD.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
        dbo.ProductionOrderStatus AS PODS ON POD.ProductionOrderStatusCode = PODS.ProductionOrderStatusCode
WHERE POD.[GProductionOrderId] = @GProductionOrderId";

            ExecuteCommand(s);

            // This is an existence test: it returns one row holding the constant 1 if the order
            // has at least one line, and no rows otherwise. The row count is all a caller needs to
            // read.
            s = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderDetailSelectByGProductionOrderIdTop] (
	@GProductionOrderId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Top 1 1
FROM
	[ProductionOrderDetail]
WHERE
	[GProductionOrderId] = @GProductionOrderId";
            ExecuteCommand(s);

            // The same joined shape as the per-order select, with no filter, so every line of
            // every order is returned.
            s = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderDetailSelectAll] AS
SET NOCOUNT ON
SELECT  POD.ProductionOrderDetailId, POD.GProductionOrderDetailID, POD.GProductionOrderId, POD.GKalaID, POD.OrderAmount, POD.OrderDetailDesc,
        POD.OrderTahvilDate, POD.ProductionOrderStatusCode, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, PODS.ProductionOrderStatusName,
        POD.GProductionID, dbo.Production.ProductionNo, dbo.Production.ProductionDate
FROM  dbo.ProductionOrderDetail AS POD LEFT OUTER JOIN
        dbo.Production ON POD.GProductionID = dbo.Production.GProductionId LEFT OUTER JOIN
        dbo.tblKala ON POD.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
        dbo.ProductionOrderStatus AS PODS ON POD.ProductionOrderStatusCode = PODS.ProductionOrderStatusCode";
            ExecuteCommand(s);

            // This removes a single line by its GUID. The header and the order's other lines are
            // untouched.
            s = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderDetailDelete] (
	@GProductionOrderDetailID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[ProductionOrderDetail]
WHERE
	[GProductionOrderDetailID] = @GProductionOrderDetailID";
            ExecuteCommand(s);

            // This removes all lines of an order but keeps the header. It differs from
            // usp_ProductionOrderDelete, which removes the header and, through the cascade, its
            // lines too.
            s = @"CREATE PROCEDURE [dbo].[usp_ProductionOrderDetailDeleteByGProductionOrderId] (
	@GProductionOrderId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[ProductionOrderDetail]
WHERE
	[GProductionOrderId] = @GProductionOrderId";
            ExecuteCommand(s);
            
            // The user columns hold GUIDs that the altered select procedures resolve to user
            // names. Each date is stored as nvarchar(10) text, like OrderDate, so no date
            // arithmetic or validation happens in the database.
            s = @"ALTER TABLE dbo.ProductionOrder ADD
	GCreatedBy uniqueidentifier NULL,
	CreatedDate nvarchar(10) NULL,
	GLastUpdatedBy uniqueidentifier NULL,
	LastUpdateDate nvarchar(10) NULL,
	GOkBy uniqueidentifier NULL,
	OkDate nvarchar(10) NULL,
	GReturnOkBy uniqueidentifier NULL,
	ReturnOkDate nvarchar(10) NULL,
    OrderTypeCode tinyint NULL";
            ExecuteCommand(s);

            // These three GUIDs are joined to View_CenterProjects and MasrafUnit in the altered
            // selects to return codes and names.
            s = @"ALTER TABLE dbo.ProductionOrder ADD
	CenterProjectId1 uniqueidentifier NULL,
	CenterProjectId2 uniqueidentifier NULL,
	MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(s);

            // The widened insert now requires every audit and status argument, and the create-time
            // default of 1 for the status is removed. Only the three trailing cost-centre
            // parameters default to NULL, so callers that predate them still work.
            s = @"ALTER PROCEDURE [dbo].[usp_ProductionOrderInsert] (
	@OrderNo nvarchar(10),
	@OrderDate nvarchar(10),
	@AtfNo nvarchar(10),
	@GSaleRequestID uniqueidentifier,
	@GCustomerID uniqueidentifier,
	@OrderDescription nvarchar(500),
	@GInvID uniqueidentifier,
	@OrderCreateTypeCode tinyint,
	@GFPCMasterID uniqueidentifier,
    @OrderStatusCode tinyint,
    @OrderTypeCode tinyint,
    @GirandeName nvarchar(100),
    @GirandePhone nvarchar(100),
    @GirandeAddress nvarchar(500),
	@GCreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@GLastUpdatedBy uniqueidentifier,
	@LastUpdateDate nvarchar(10),
	@GOkBy uniqueidentifier,
	@OkDate nvarchar(10),
	@GReturnOkBy uniqueidentifier,
	@ReturnOkDate nvarchar(10),
	@GEbtalBy uniqueidentifier,
	@EbtalDate nvarchar(10),
	@CenterProjectId1 uniqueidentifier = NULL,
	@CenterProjectId2 uniqueidentifier = NULL,
	@MasrafUnitId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
DECLARE @GProductionOrderId uniqueidentifier
SET @GProductionOrderId = NEWID()
INSERT INTO [ProductionOrder] (
	[GProductionOrderId],
	[OrderNo],
	[OrderDate],
	[AtfNo],
	[GSaleRequestID],
	[GCustomerID],
	[OrderDescription],
	[GInvID],
	[OrderCreateTypeCode],
	[GFPCMasterID],
    [OrderStatusCode],
    [OrderTypeCode],
    [GirandeName],
    [GirandePhone],
    [GirandeAddress],
	[GCreatedBy],
	[CreatedDate],
	[GLastUpdatedBy],
	[LastUpdateDate],
	[GOkBy],
	[OkDate],
	[GReturnOkBy],
	[ReturnOkDate],
	[GEbtalBy],
	[EbtalDate],
	[CenterProjectId1],
	[CenterProjectId2],
	[MasrafUnitId]
) VALUES (
	@GProductionOrderId,
	@OrderNo,
	@OrderDate,
	@AtfNo,
	@GSaleRequestID,
	@GCustomerID,
	@OrderDescription,
	@GInvID,
	@OrderCreateTypeCode,
	@GFPCMasterID,
    @OrderStatusCode,
    @OrderTypeCode,
    @GirandeName,
    @GirandePhone,
    @GirandeAddress,
	@GCreatedBy,
	@CreatedDate,
	@GLastUpdatedBy,
	@LastUpdateDate,
	@GOkBy,
	@OkDate,
	@GReturnOkBy,
	@ReturnOkDate,
	@GEbtalBy,
	@EbtalDate,
	@CenterProjectId1,
	@CenterProjectId2,
	@MasrafUnitId
)
SELECT @GProductionOrderId AS ProductionOrderId";
            ExecuteCommand(s);

            // OrderStatus is now an INNER JOIN. No order is lost, because the foreign key
            // guarantees every status code has a row. TUA_User is joined five times under
            // different aliases, once per user GUID column, so each audit field gets its own
            // uName.
            s = @"ALTER PROCEDURE [dbo].[usp_ProductionOrderSelect] (
	@GProductionOrderId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.ProductionOrder.ProductionOrderId, dbo.ProductionOrder.GProductionOrderId, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate,
    dbo.ProductionOrder.AtfNo, dbo.ProductionOrder.GSaleRequestID, dbo.ProductionOrder.GCustomerID, dbo.ProductionOrder.OrderDescription,
    dbo.ProductionOrder.OrderTypeCode, dbo.ProductionOrder.GInvID, dbo.ProductionOrder.OrderCreateTypeCode, dbo.ProductionOrder.GFPCMasterID,
    dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.FPCMaster.DiagramNo, dbo.FPCMaster.Title, Sr.SaleRequestNo, dbo.tblInv.InvCode,
    dbo.tblInv.InvName, dbo.CreateType.CreateTypeTitle, dbo.ProductionOrder.OrderStatusCode, dbo.ProductionOrder.GirandeName, dbo.ProductionOrder.GirandePhone,
    dbo.ProductionOrder.GirandeAddress, dbo.OrderStatus.OrderStatusName, dbo.ProductionOrder.GCreatedBy, dbo.ProductionOrder.CreatedDate,
    dbo.ProductionOrder.GLastUpdatedBy, dbo.ProductionOrder.LastUpdateDate, dbo.ProductionOrder.GOkBy, dbo.ProductionOrder.OkDate, dbo.ProductionOrder.GReturnOkBy,
    dbo.ProductionOrder.ReturnOkDate, TUA_User_4.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, TUA_User_2.uName AS OkByName,
    TUA_User_3.uName AS ReturnOkByName, dbo.ProductionOrder.GEbtalBy, dbo.ProductionOrder.EbtalDate, dbo.TUA_User.uName AS EbtalByName, Sr.SaleRequestNo,
	Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2,
    Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, ProductionOrder.CenterProjectId1, ProductionOrder.CenterProjectId2, ProductionOrder.MasrafUnitId
FROM  dbo.ProductionOrder INNER JOIN
    dbo.OrderStatus ON dbo.ProductionOrder.OrderStatusCode = dbo.OrderStatus.OrderStatusCode LEFT OUTER JOIN
    dbo.TUA_User ON dbo.ProductionOrder.GEbtalBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
    dbo.FPCMaster ON dbo.FPCMaster.GFPCMasterID = dbo.ProductionOrder.GFPCMasterID LEFT OUTER JOIN
    dbo.tblInv ON dbo.tblInv.GInvID = dbo.ProductionOrder.GInvID LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_1 ON dbo.ProductionOrder.GLastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_3 ON dbo.ProductionOrder.GReturnOkBy = TUA_User_3.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_2 ON dbo.ProductionOrder.GOkBy = TUA_User_2.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_4 ON dbo.ProductionOrder.GCreatedBy = TUA_User_4.GuCode LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON dbo.ProductionOrder.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
    dbo.CreateType ON dbo.ProductionOrder.OrderCreateTypeCode = dbo.CreateType.CreateTypeCode LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON ProductionOrder.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON ProductionOrder.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON ProductionOrder.MasrafUnitId = Mu.MasrafUnitId
WHERE ProductionOrder.[GProductionOrderId] = @GProductionOrderId";
            ExecuteCommand(s);

            // The filter works as follows: @OrderStatusCode 2 returns only orders with status 2,
            // while 0 makes the second condition true for every row and returns all orders. The
            // parameter has no default, so every caller must now supply it.
            s = @"ALTER PROCEDURE [dbo].[usp_ProductionOrderSelectAll]
(
    @OrderStatusCode tinyint
)
AS
SET NOCOUNT ON
SELECT dbo.ProductionOrder.ProductionOrderId, dbo.ProductionOrder.GProductionOrderId, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate,
    dbo.ProductionOrder.AtfNo, dbo.ProductionOrder.GSaleRequestID, dbo.ProductionOrder.GCustomerID, dbo.ProductionOrder.OrderDescription,
    dbo.ProductionOrder.OrderTypeCode, dbo.ProductionOrder.GInvID, dbo.ProductionOrder.OrderCreateTypeCode, dbo.ProductionOrder.GFPCMasterID,
    dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.FPCMaster.DiagramNo, dbo.FPCMaster.Title, Sr.SaleRequestNo, dbo.tblInv.InvCode,
    dbo.tblInv.InvName, dbo.CreateType.CreateTypeTitle, dbo.ProductionOrder.OrderStatusCode, dbo.ProductionOrder.GirandeName, dbo.ProductionOrder.GirandePhone,
    dbo.ProductionOrder.GirandeAddress, dbo.OrderStatus.OrderStatusName, dbo.ProductionOrder.GCreatedBy, dbo.ProductionOrder.CreatedDate,
    dbo.ProductionOrder.GLastUpdatedBy, dbo.ProductionOrder.LastUpdateDate, dbo.ProductionOrder.GOkBy, dbo.ProductionOrder.OkDate, dbo.ProductionOrder.GReturnOkBy,
    dbo.ProductionOrder.ReturnOkDate, TUA_User_4.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, TUA_User_2.uName AS OkByName,
    TUA_User_3.uName AS ReturnOkByName, dbo.ProductionOrder.GEbtalBy, dbo.ProductionOrder.EbtalDate, dbo.TUA_User.uName AS EbtalByName, Sr.SaleRequestNo,
	Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2,
    Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, ProductionOrder.CenterProjectId1, ProductionOrder.CenterProjectId2, ProductionOrder.MasrafUnitId
FROM  dbo.ProductionOrder INNER JOIN
    dbo.OrderStatus ON dbo.ProductionOrder.OrderStatusCode = dbo.OrderStatus.OrderStatusCode LEFT OUTER JOIN
    dbo.TUA_User ON dbo.ProductionOrder.GEbtalBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
    dbo.FPCMaster ON dbo.FPCMaster.GFPCMasterID = dbo.ProductionOrder.GFPCMasterID LEFT OUTER JOIN
    dbo.tblInv ON dbo.tblInv.GInvID = dbo.ProductionOrder.GInvID LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_1 ON dbo.ProductionOrder.GLastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_3 ON dbo.ProductionOrder.GReturnOkBy = TUA_User_3.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_2 ON dbo.ProductionOrder.GOkBy = TUA_User_2.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_4 ON dbo.ProductionOrder.GCreatedBy = TUA_User_4.GuCode LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON dbo.ProductionOrder.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
    dbo.CreateType ON dbo.ProductionOrder.OrderCreateTypeCode = dbo.CreateType.CreateTypeCode LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON ProductionOrder.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON ProductionOrder.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON ProductionOrder.MasrafUnitId = Mu.MasrafUnitId
WHERE ProductionOrder.[OrderStatusCode] = @OrderStatusCode OR @OrderStatusCode = 0";
            ExecuteCommand(s);

            // All audit, status and cost-centre fields are overwritten on each call. The
            // cost-centre parameters default to NULL, so a caller that omits them clears any
            // stored values. A caller must pass existing values to keep them.
            s = @"ALTER PROCEDURE [dbo].[usp_ProductionOrderUpdate]
(
	@GProductionOrderId uniqueidentifier,
	@OrderNo nvarchar(10),
	@OrderDate nvarchar(10),
	@AtfNo nvarchar(10),
	@GSaleRequestID uniqueidentifier,
	@GCustomerID uniqueidentifier,
	@OrderDescription nvarchar(500),
	@GInvID uniqueidentifier,
	@OrderCreateTypeCode tinyint,
	@GFPCMasterID uniqueidentifier,
    @OrderStatusCode tinyint,
    @OrderTypeCode tinyint,
    @GirandeName nvarchar(100),
    @GirandePhone nvarchar(100),
    @GirandeAddress nvarchar(500),
	@GCreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@GLastUpdatedBy uniqueidentifier,
	@LastUpdateDate nvarchar(10),
	@GOkBy uniqueidentifier,
	@OkDate nvarchar(10),
	@GReturnOkBy uniqueidentifier,
	@ReturnOkDate nvarchar(10),
	@GEbtalBy uniqueidentifier,
	@EbtalDate nvarchar(10),
	@CenterProjectId1 uniqueidentifier = NULL,
	@CenterProjectId2 uniqueidentifier = NULL,
	@MasrafUnitId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
UPDATE
	[ProductionOrder]
SET
	[OrderNo] = @OrderNo,
	[OrderDate] = @OrderDate,
	[AtfNo] = @AtfNo,
	[GSaleRequestID] = @GSaleRequestID,
	[GCustomerID] = @GCustomerID,
	[OrderDescription] = @OrderDescription,
	[GInvID] = @GInvID,
	[OrderCreateTypeCode] = @OrderCreateTypeCode,
	[GFPCMasterID] = @GFPCMasterID,
    [OrderStatusCode] = @OrderStatusCode,
    [OrderTypeCode] = @OrderTypeCode,
    [GirandeName] = @GirandeName,
    [GirandePhone] = @GirandePhone,
    [GirandeAddress] = @GirandeAddress,
	[GCreatedBy] = @GCreatedBy,
	[CreatedDate] = @CreatedDate,
	[GLastUpdatedBy] = @GLastUpdatedBy,
	[LastUpdateDate] = @LastUpdateDate,
	[GOkBy] = @GOkBy,
	[OkDate] = @OkDate,
	[GReturnOkBy] = @GReturnOkBy,
	[ReturnOkDate] = @ReturnOkDate,
	[GEbtalBy] = @GEbtalBy,
	[EbtalDate] = @EbtalDate,
    [CenterProjectId1] = @CenterProjectId1,
	[CenterProjectId2] = @CenterProjectId2,
	[MasrafUnitId] = @MasrafUnitId
WHERE [GProductionOrderId] = @GProductionOrderId";
            ExecuteCommand(s);

            // Lines gain an optional link to a Production record. The line select procedures join
            // on this column and return ProductionNo and ProductionDate through it.
            s = @"ALTER TABLE dbo.ProductionOrderDetail ADD GProductionID uniqueidentifier NULL";
            ExecuteCommand(s);
            // These repeat the header's sale-request and cost-centre fields per line, all nullable
            // so existing lines stay valid.
            s = @"ALTER TABLE dbo.ProductionOrderDetail ADD
	[GSaleRequestID] uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
	CenterProjectId2 uniqueidentifier NULL,
	MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(s);

            // This keeps the amount at 20 digits with 8 after the point even on tables that were
            // not rebuilt by the branch above.
            s = @"ALTER TABLE ProductionOrderDetail ALTER COLUMN OrderAmount decimal(20, 8) NOT NULL ";
            ExecuteCommand(s);

            // The four new trailing parameters default to NULL, so a caller passing only the
            // original seven arguments still inserts a line. In that case the line's sale-request
            // and cost-centre columns stay NULL.
            s = @"ALTER PROCEDURE [dbo].[usp_ProductionOrderDetailInsert]
(
	@GProductionOrderId uniqueidentifier,
	@GKalaID uniqueidentifier,
	@OrderAmount decimal(20, 8),
	@OrderDetailDesc nvarchar(500),
	@OrderTahvilDate nvarchar(10),
	@ProductionOrderStatusCode tinyint,
    @GProductionID uniqueidentifier,
    @GSaleRequestID uniqueidentifier = NULL,
	@CenterProjectId1 uniqueidentifier = NULL,
	@CenterProjectId2 uniqueidentifier = NULL,
	@MasrafUnitId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
DECLARE @GProductionOrderDetailID uniqueidentifier
SET @GProductionOrderDetailID = NEWID()
INSERT INTO [ProductionOrderDetail] (
	[GProductionOrderDetailID],
	[GProductionOrderId],
    [GProductionID],
	[GKalaID],
	[OrderAmount],
	[OrderDetailDesc],
	[OrderTahvilDate],
	[ProductionOrderStatusCode],
    [GSaleRequestID],
	[CenterProjectId1],
	[CenterProjectId2],
	[MasrafUnitId]
) VALUES (
	@GProductionOrderDetailID,
	@GProductionOrderId,
    @GProductionID,
	@GKalaID,
	@OrderAmount,
	@OrderDetailDesc,
	@OrderTahvilDate,
	@ProductionOrderStatusCode,
    @GSaleRequestID,
	@CenterProjectId1,
	@CenterProjectId2,
	@MasrafUnitId
)
SELECT @GProductionOrderDetailID AS ProductionOrderDetailId";
            ExecuteCommand(s);

            // Each new lookup is a LEFT OUTER JOIN keyed on a nullable line column. A line without
            // a sale request or cost centre is still returned, with NULL codes and names.
            s = @"ALTER PROCEDURE [dbo].[usp_ProductionOrderDetailSelect]
(
	@GProductionOrderDetailID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  POD.ProductionOrderDetailId, POD.GProductionOrderDetailID, POD.GProductionOrderId, POD.GKalaID, POD.OrderAmount, POD.OrderDetailDesc,
    POD.OrderTahvilDate, POD.ProductionOrderStatusCode, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, PODS.ProductionOrderStatusName,
    POD.GProductionID, dbo.Production.ProductionNo, dbo.Production.ProductionDate, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode,
    Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName,
	POD.GSaleRequestID, POD.CenterProjectId1, POD.CenterProjectId2, POD.MasrafUnitId
FROM  dbo.ProductionOrderDetail AS POD LEFT OUTER JOIN
    dbo.Production ON POD.GProductionID = dbo.Production.GProductionId LEFT OUTER JOIN
    dbo.tblKala ON POD.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.ProductionOrderStatus AS PODS ON POD.ProductionOrderStatusCode = PODS.ProductionOrderStatusCode LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON POD.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON POD.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON POD.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON POD.MasrafUnitId = Mu.MasrafUnitId
WHERE [GProductionOrderDetailID] = @GProductionOrderDetailID";

            ExecuteCommand(s);

            // The OUTER APPLY sums Production.Amount for rows with the same order and the same
            // product as the line. For example, production rows of 3 and 4.5 give 7.5. With no
            // matching rows, SUM yields NULL and ISNULL turns it into 0.
            s = @"ALTER PROCEDURE [dbo].[usp_ProductionOrderDetailSelectByGProductionOrderId] (
	@GProductionOrderId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  POD.ProductionOrderDetailId, POD.GProductionOrderDetailID, POD.GProductionOrderId, POD.GKalaID, POD.OrderAmount, POD.OrderDetailDesc,
    POD.OrderTahvilDate, POD.ProductionOrderStatusCode, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, PODS.ProductionOrderStatusName,
    POD.GProductionID, dbo.Production.ProductionNo, dbo.Production.ProductionDate, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode,
    Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName,
	POD.GSaleRequestID, POD.CenterProjectId1, POD.CenterProjectId2, POD.MasrafUnitId, ISNULL(ProductedAmount, 0) AS ProductedAmount
FROM  dbo.ProductionOrderDetail AS POD LEFT OUTER JOIN
    dbo.Production ON POD.GProductionID = dbo.Production.GProductionId LEFT OUTER JOIN
    dbo.tblKala ON POD.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.ProductionOrderStatus AS PODS ON POD.ProductionOrderStatusCode = PODS.ProductionOrderStatusCode LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON POD.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON POD.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON POD.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON POD.MasrafUnitId = Mu.MasrafUnitId OUTER APPLY
	(SELECT SUM(Amount) AS ProductedAmount FROM Production WHERE GProductionOrderId = POD.GProductionOrderId AND GProductId = POD.GKalaID) AS Prd
WHERE POD.[GProductionOrderId] = @GProductionOrderId";

            ExecuteCommand(s);
        }
    }
}
