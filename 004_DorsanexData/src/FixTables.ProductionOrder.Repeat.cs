/*
 * Sends a fixed series of T-SQL batches through ExecuteCommand to build the production-order
 * tables, a status lookup and their stored procedures, and then to extend them. The one local
 * cmdText holds each statement in turn, and every assignment is followed by a call that sends it,
 * so the order of the assignments is the order in which the database sees the statements. Several
 * procedures are first created in a narrow form and later redefined with ALTER PROCEDURE, once the
 * columns they name have been added. Only the first call's result steers control; the result of
 * every other call is discarded.
 */
using System.Data.SqlClient;
using System.Linq;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Brings the production order schema up to date. When the probe below succeeds, both
        /// tables are dropped and recreated. After that, the status lookup, the added columns and
        /// every stored procedure are applied. The steps after the probe block run whether or not
        /// the rebuild ran.
        /// </summary>
        private void ProductionOrder()
        {
            // cmdText is reused for every statement in the method. Each new assignment overwrites
            // the previous text, so every assignment needs its own ExecuteCommand call right after
            // it, or that statement is never sent.
            string cmdText = "SELECT kalaID FROM ProductionOrder";
            // The rebuild runs only when ExecuteCommand reports true for a query on a kalaID
            // column of ProductionOrder. Everything inside this block drops and recreates both
            // tables, so all existing order and order-line rows are lost.
            if (ExecuteCommand(cmdText))
            {
                // This default constraint has a generated-style name. It is recreated under
                // exactly the same name further down, so this existence check finds it again on a
                // later rebuild.
                cmdText = @"IF  EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[DF__Productio__GProd__5B657E47]') AND type = 'D')
BEGIN
ALTER TABLE [dbo].[ProductionOrder] DROP CONSTRAINT [DF__Productio__GProd__5B657E47]
END";
                // The IF EXISTS guard means a missing constraint is simply passed over and the
                // ALTER never runs. Every drop in this block uses the same guard, so the block can
                // run against a database where some of these objects are already gone.
                ExecuteCommand(cmdText);

                // The foreign key from the detail table must go before either table is dropped.
                // SQL Server refuses to drop a table that is still referenced by a foreign key.
                cmdText = @"IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[dbo].[FK_ProductionOrderDetail_ProductionOrder]') AND parent_object_id = OBJECT_ID(N'[dbo].[ProductionOrderDetail]'))
ALTER TABLE [dbo].[ProductionOrderDetail] DROP CONSTRAINT [FK_ProductionOrderDetail_ProductionOrder]";
                // The check looks in sys.foreign_keys and also compares parent_object_id. It
                // matches only when the key sits on ProductionOrderDetail, so a key with the same
                // name on another table is left alone.
                ExecuteCommand(cmdText);

                // A default constraint belongs to its table, so dropping the table would remove it
                // as well. This explicit drop is guarded the same way and does nothing when the
                // constraint is absent.
                cmdText = @"IF  EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[DF_ProductionOrderDetail_GProductionOrderDetail]') AND type = 'D')
BEGIN
ALTER TABLE [dbo].[ProductionOrderDetail] DROP CONSTRAINT [DF_ProductionOrderDetail_GProductionOrderDetail]
END";
                // In dbo.sysobjects, type 'D' marks default constraints, so an object of another
                // kind with this name does not trigger the ALTER.
                ExecuteCommand(cmdText);

                // ProductionOrder can be dropped ahead of ProductionOrderDetail only because the
                // referencing key was removed above.
                cmdText = @"IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[ProductionOrder]') AND type in (N'U'))
DROP TABLE [dbo].[ProductionOrder]";
                // type in (N'U') limits the check to user tables. A view or other object sharing
                // the name does not trigger the DROP.
                ExecuteCommand(cmdText);

                cmdText = @"IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[ProductionOrderDetail]') AND type in (N'U'))
DROP TABLE [dbo].[ProductionOrderDetail]";
                // After this call neither table exists, so the CREATE TABLE statements that follow
                // cannot clash with old definitions. Any rows the tables held are gone at this
                // point.
                ExecuteCommand(cmdText);

                // GProductionOrderId is the clustered primary key, and the integer identity is
                // just an extra column. Every procedure below finds an order by the GUID, except
                // SelectByProductionOrderId.
                cmdText = @"CREATE TABLE [dbo].[ProductionOrder](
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
                // OrderNo and OrderDate are nvarchar(10) text, not date types, so sorting or
                // comparing on OrderDate is a string comparison. GProductionOrderId has no default
                // yet. DEFAULT newid() is attached by a separate ALTER once both tables exist.
                ExecuteCommand(cmdText);

                // Each order line belongs to exactly one order through GProductionOrderId, which
                // is NOT NULL. OrderAmount is created here as decimal(20, 8) already.
                cmdText = @"CREATE TABLE [dbo].[ProductionOrderDetail](
	[ProductionOrderDetailId] [int] IDENTITY(1,1) NOT NULL,
	[GProductionOrderDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GProductionOrderId] [uniqueidentifier] NOT NULL,
	[GKalaID] [uniqueidentifier] NOT NULL,
	[OrderAmount] [decimal](20, 8) NOT NULL,
	[OrderDetailDesc] [nvarchar](500) NOT NULL,
	[OrderTahvilDate] [nvarchar](10) NOT NULL,
	[ProductionOrderStatusCode] [tinyint] NOT NULL,
	[GProductionID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_ProductionOrderDetail] PRIMARY KEY CLUSTERED
(
	[GProductionOrderDetailID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
                // OrderDetailDesc and OrderTahvilDate are NOT NULL with no default, so every
                // insert must give them a value. A NULL passed through a procedure parameter makes
                // the INSERT fail. ProductionOrderStatusCode has no foreign key anywhere in this
                // method.
                ExecuteCommand(cmdText);

                // The defaults and the foreign key are added only after both tables exist. The
                // foreign key needs ProductionOrder's primary key to be in place.
                cmdText = @"ALTER TABLE [dbo].[ProductionOrder] ADD  CONSTRAINT [DF__Productio__GProd__5B657E47]  DEFAULT (newid()) FOR [GProductionOrderId]";
                // The constraint name matches the one dropped at the top of the rebuild block.
                // newid() only fills the column when an INSERT leaves it out. The insert
                // procedures pass their own NEWID() value, so they never rely on this default.
                ExecuteCommand(cmdText);

                // ON DELETE CASCADE means deleting an order also removes all of its lines. So
                // usp_ProductionOrderDelete clears the lines without a separate call.
                cmdText = @"ALTER TABLE [dbo].[ProductionOrderDetail]  WITH CHECK ADD  CONSTRAINT [FK_ProductionOrderDetail_ProductionOrder] FOREIGN KEY([GProductionOrderId])
REFERENCES [dbo].[ProductionOrder] ([GProductionOrderId])
ON DELETE CASCADE";
                // WITH CHECK validates existing rows when the key is added. Both tables were just
                // created and are empty, so no row can fail the check here. Later inserts of a
                // line whose GProductionOrderId matches no order are rejected.
                ExecuteCommand(cmdText);

                // Two statements run as one batch: the key is switched on for checking, then the
                // GUID default is added to the detail table.
                cmdText = @"ALTER TABLE [dbo].[ProductionOrderDetail] CHECK CONSTRAINT [FK_ProductionOrderDetail_ProductionOrder]
ALTER TABLE [dbo].[ProductionOrderDetail] ADD  CONSTRAINT [DF_ProductionOrderDetail_GProductionOrderDetail]  DEFAULT (newid()) FOR [GProductionOrderDetailID]";
                // CHECK CONSTRAINT turns the key on for checking new inserts and updates. The
                // detail table's GUID default works like the order's: the line insert procedure
                // sets the value itself, so the default only serves inserts that leave the column
                // out.
                ExecuteCommand(cmdText);

                // Every procedure is dropped so that the CREATE PROCEDURE statements further down
                // do not collide with existing ones. This happens only in the rebuild branch.
                cmdText = @"if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderInsert]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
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
                // Fifteen procedures are dropped in one batch, each behind its own IF EXISTS test.
                // A procedure that does not exist is skipped, and the remaining drops in the same
                // batch still run. OBJECTPROPERTY IsProcedure makes sure only a stored procedure
                // with that name is dropped, never another object that shares it.
                ExecuteCommand(cmdText);
            }

            // The status lookup has to exist and hold its rows before ProductionOrder gets a
            // foreign key to it.
            cmdText = "CREATE TABLE [dbo].[OrderStatus](" +
                         "[OrderStatusCode] [tinyint] NOT NULL," +
                         "[OrderStatusName] [nvarchar](50) NOT NULL," +
                         "CONSTRAINT [PK_OrderStatus] PRIMARY KEY CLUSTERED" +
                         "(" +
                         "[OrderStatusCode] ASC" +
                         ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]" +
                         ") ON [PRIMARY]";

            // OrderStatusCode is a tinyint primary key, so codes lie between 0 and 255 and each
            // appears only once. The clustered key keeps the lookup ordered by code. The FK added
            // further down depends on this primary key.
            ExecuteCommand(cmdText);

            // Codes 1 to 3 must be present before the foreign key below is added. Code 1 in
            // particular must exist, because it is the column default and the insert procedure's
            // default.
            cmdText = "INSERT INTO [dbo].[OrderStatus] ([OrderStatusCode], [OrderStatusName]) VALUES (1 ,N'ثبت شده')";
            // Each status row is inserted as its own statement. The names are N-prefixed Unicode
            // literals, so the non-Latin text is stored as written in the nvarchar column and is
            // not converted through a code page.
            ExecuteCommand(cmdText);

            cmdText = "INSERT INTO [dbo].[OrderStatus] ([OrderStatusCode], [OrderStatusName]) VALUES (2 ,N'تائید شده')";
            // Code 2 goes in the same way. The primary key rejects a second row with a code
            // already present, so this statement cannot add a duplicate.
            ExecuteCommand(cmdText);

            cmdText = "INSERT INTO [dbo].[OrderStatus] ([OrderStatusCode], [OrderStatusName]) VALUES (3 ,N'ابطال شده')";
            // Code 3 is the last lookup row. Code 0 is never inserted, and this is what lets
            // usp_ProductionOrderSelectAll use 0 as its value for returning every status.
            ExecuteCommand(cmdText);

            // The column is NOT NULL with DEFAULT 1, so existing orders are filled with 1 when it
            // is added. Without the default, the ALTER would fail on a table that already has
            // rows.
            cmdText = "ALTER TABLE dbo.ProductionOrder ADD" +
                      "	OrderStatusCode tinyint NOT NULL CONSTRAINT DF_ProductionOrder_OrderStatusCode DEFAULT 1," +
                      "	GirandeName nvarchar(100) NULL," +
                      "	GirandePhone nvarchar(100) NULL," +
                      "	GirandeAddress nvarchar(500) NULL";

            // All four columns are added in one ALTER. The Girande columns are nullable with no
            // default, so existing orders hold NULL in them. The named default stays on
            // OrderStatusCode, so any later INSERT that leaves the column out also gets 1.
            ExecuteCommand(cmdText);

            // From here on, every OrderStatusCode on an order must match a row in OrderStatus.
            // Deleting or changing a status that is in use is rejected, because of NO ACTION.
            cmdText = "ALTER TABLE dbo.ProductionOrder ADD CONSTRAINT" +
                      "	FK_ProductionOrder_OrderStatus FOREIGN KEY" +
                      "	(" +
                      "	OrderStatusCode" +
                      "	) REFERENCES dbo.OrderStatus" +
                      "	(" +
                      "	OrderStatusCode" +
                      "	) ON UPDATE  NO ACTION " +
                      "	 ON DELETE  NO ACTION ";

            // A new foreign key is created WITH CHECK by default, so every OrderStatusCode already
            // stored must be 1, 2 or 3 when this runs. Rows filled by the default above hold 1 and
            // pass the check.
            ExecuteCommand(cmdText);

            // GEbtalBy and EbtalDate are nullable. Orders that were never given them keep NULL.
            cmdText = "ALTER TABLE dbo.ProductionOrder ADD" +
                      "	GEbtalBy uniqueidentifier NULL," +
                      "	EbtalDate nvarchar(10) NULL";

            // EbtalDate uses the same nvarchar(10) text form as the other date columns. GEbtalBy
            // is matched on TUA_User.GuCode by the later select procedures to produce a user name.
            ExecuteCommand(cmdText);

            #region usp_ProductionOrderInsert
            // First definition of the insert procedure. It is replaced further down by an ALTER
            // that takes the added columns. The new GUID is made here rather than left to the
            // column default, so that it can be returned in the final SELECT.
            cmdText = "CREATE PROCEDURE [dbo].[usp_ProductionOrderInsert] (\r\n" +
                          "	@OrderNo nvarchar(10),\r\n" +
                          "	@OrderDate nvarchar(10),\r\n" +
                          "	@AtfNo nvarchar(10),\r\n" +
                          "	@GSaleRequestID uniqueidentifier,\r\n" +
                          "	@GCustomerID uniqueidentifier,\r\n" +
                          "	@OrderDescription nvarchar(500),\r\n" +
                          "	@GInvID uniqueidentifier,\r\n" +
                          "	@OrderCreateTypeCode tinyint,\r\n" +
                          "	@GFPCMasterID uniqueidentifier,\r\n" +
                          "    @OrderStatusCode tinyint = 1\r\n" +
                          ")\r\n" +
                          "AS\r\n" +
                          "SET NOCOUNT ON\r\n" +
                          "DECLARE @GProductionOrderId uniqueidentifier\r\n" +
                          "SET @GProductionOrderId = NEWID()\r\n" +
                          "INSERT INTO [ProductionOrder] (\r\n" +
                          "	[GProductionOrderId],\r\n" +
                          "	[OrderNo],\r\n" +
                          "	[OrderDate],\r\n" +
                          "	[AtfNo],\r\n" +
                          "	[GSaleRequestID],\r\n" +
                          "	[GCustomerID],\r\n" +
                          "	[OrderDescription],\r\n" +
                          "	[GInvID],\r\n" +
                          "	[OrderCreateTypeCode],\r\n" +
                          "	[GFPCMasterID],\r\n" +
                          "    [OrderStatusCode]\r\n" +
                          ") VALUES (\r\n" +
                          "	@GProductionOrderId,\r\n" +
                          "	@OrderNo,\r\n" +
                          "	@OrderDate,\r\n" +
                          "	@AtfNo,\r\n" +
                          "	@GSaleRequestID,\r\n" +
                          "	@GCustomerID,\r\n" +
                          "	@OrderDescription,\r\n" +
                          "	@GInvID,\r\n" +
                          "	@OrderCreateTypeCode,\r\n" +
                          "	@GFPCMasterID,\r\n" +
                          "    @OrderStatusCode\r\n" +
                          ")\r\n" +
                          "SELECT @GProductionOrderId AS ProductionOrderId";

            // The result column is named ProductionOrderId but holds the new GUID, not the
            // identity integer. SET NOCOUNT ON suppresses the row-count message, so the caller
            // gets the one-row result without that message in front. CREATE PROCEDURE must be the
            // only statement in its batch, which is why each procedure is sent through its own
            // ExecuteCommand call.
            ExecuteCommand(cmdText);
            #endregion

            #region usp_ProductionOrderSelect
            // All the joins are LEFT OUTER, so an order still comes back when a referenced
            // customer, item or request row is missing. The joined columns are then NULL.
            cmdText = "CREATE PROCEDURE [dbo].[usp_ProductionOrderSelect] (\r\n" +
                          "	@GProductionOrderId uniqueidentifier\r\n" +
                          ")\r\n" +
                          "AS\r\n" +
                          "SET NOCOUNT ON\r\n" +
                          "SELECT dbo.ProductionOrder.ProductionOrderId, dbo.ProductionOrder.GProductionOrderId, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate,\r\n" +
                          "        dbo.ProductionOrder.AtfNo, dbo.ProductionOrder.GSaleRequestID, dbo.ProductionOrder.GCustomerID, dbo.ProductionOrder.OrderDescription,\r\n" +
                          "        dbo.ProductionOrder.GInvID, dbo.ProductionOrder.OrderCreateTypeCode, dbo.ProductionOrder.GFPCMasterID, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName,\r\n" +
                          "        dbo.FPCMaster.DiagramNo, dbo.FPCMaster.Title, dbo.SaleRequestMaster.SaleRequestNo, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.CreateType.CreateTypeTitle\r\n" +
                          "FROM  dbo.ProductionOrder LEFT OUTER JOIN\r\n" +
                          "        dbo.SaleRequestMaster ON dbo.ProductionOrder.GSaleRequestID = dbo.SaleRequestMaster.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                          "        dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN\r\n" +
                          "        dbo.tblInv ON dbo.ProductionOrder.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN\r\n" +
                          "        dbo.CreateType ON dbo.ProductionOrder.OrderCreateTypeCode = dbo.CreateType.CreateTypeCode LEFT OUTER JOIN\r\n" +
                          "        dbo.FPCMaster ON dbo.ProductionOrder.GFPCMasterID = dbo.FPCMaster.GFPCMasterID\r\n" +
                          "WHERE ProductionOrder.[GProductionOrderId] = @GProductionOrderId";

            // The join to SaleRequestMaster matches on GSaleRequestMasterID, so an order's
            // GSaleRequestID holds a master row's GUID. The WHERE compares against the primary
            // key, so the result has at most one order, unless a joined table holds several rows
            // for the same key. Then the order is repeated once per match, because no DISTINCT is
            // applied.
            ExecuteCommand(cmdText);
            #endregion

            #region usp_ProductionOrderSelectByProductionOrderId
            // The same row shape as usp_ProductionOrderSelect, but looked up by the identity
            // integer instead of the GUID.
            cmdText = "CREATE PROCEDURE [dbo].[usp_ProductionOrderSelectByProductionOrderId] (\r\n" +
                          "	@ProductionOrderId int\r\n" +
                          ")\r\n" +
                          "AS\r\n" +
                          "SET NOCOUNT ON\r\n" +
                          "SELECT     dbo.ProductionOrder.ProductionOrderId, dbo.ProductionOrder.GProductionOrderId, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate,\r\n" +
                          "    dbo.ProductionOrder.AtfNo, dbo.ProductionOrder.GSaleRequestID, dbo.ProductionOrder.GCustomerID, dbo.ProductionOrder.OrderDescription,\r\n" +
                          "    dbo.ProductionOrder.GInvID, dbo.ProductionOrder.OrderCreateTypeCode, dbo.ProductionOrder.GFPCMasterID, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName,\r\n" +
                          "    dbo.FPCMaster.DiagramNo, dbo.FPCMaster.Title, dbo.SaleRequestMaster.SaleRequestNo, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.CreateType.CreateTypeTitle\r\n" +
                          "FROM dbo.ProductionOrder LEFT OUTER JOIN\r\n" +
                          "    dbo.SaleRequestMaster ON dbo.ProductionOrder.GSaleRequestID = dbo.SaleRequestMaster.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                          "    dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN\r\n" +
                          "    dbo.tblInv ON dbo.ProductionOrder.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN\r\n" +
                          "    dbo.CreateType ON dbo.ProductionOrder.OrderCreateTypeCode = dbo.CreateType.CreateTypeCode LEFT OUTER JOIN\r\n" +
                          "    dbo.FPCMaster ON dbo.ProductionOrder.GFPCMasterID = dbo.FPCMaster.GFPCMasterID\r\n" +
                          "WHERE\r\n" +
                          "	ProductionOrder.[ProductionOrderId] = @ProductionOrderId";

            // This procedure is not redefined anywhere in this method. Its result keeps the
            // original nineteen columns and does not include the status, recipient, audit or cost
            // columns that the later usp_ProductionOrderSelect returns.
            ExecuteCommand(cmdText);
            #endregion

            #region usp_ProductionOrderSelectAll
            // This version takes no parameter. It is later altered to take @OrderStatusCode, so
            // callers of the final schema must pass one.
            cmdText = "CREATE PROCEDURE [dbo].[usp_ProductionOrderSelectAll] AS\r\n" +
                          "SET NOCOUNT ON\r\n" +
                          "SELECT dbo.ProductionOrder.ProductionOrderId, dbo.ProductionOrder.GProductionOrderId, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate,\r\n" +
                          "    dbo.ProductionOrder.AtfNo, dbo.ProductionOrder.GSaleRequestID, dbo.ProductionOrder.GCustomerID, dbo.ProductionOrder.OrderDescription,\r\n" +
                          "    dbo.ProductionOrder.GInvID, dbo.ProductionOrder.OrderCreateTypeCode, dbo.ProductionOrder.GFPCMasterID, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName,\r\n" +
                          "    dbo.FPCMaster.DiagramNo, dbo.FPCMaster.Title, dbo.SaleRequestMaster.SaleRequestNo, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.CreateType.CreateTypeTitle\r\n" +
                          "FROM  dbo.ProductionOrder LEFT OUTER JOIN\r\n" +
                          "    dbo.SaleRequestMaster ON dbo.ProductionOrder.GSaleRequestID = dbo.SaleRequestMaster.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                          "    dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN\r\n" +
                          "    dbo.tblInv ON dbo.ProductionOrder.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN\r\n" +
                          "    dbo.CreateType ON dbo.ProductionOrder.OrderCreateTypeCode = dbo.CreateType.CreateTypeCode LEFT OUTER JOIN\r\n" +
                          "    dbo.FPCMaster ON dbo.ProductionOrder.GFPCMasterID = dbo.FPCMaster.GFPCMasterID";

            // There is no WHERE clause, so every order is returned. There is no ORDER BY either,
            // so the row order is whatever the query plan yields.
            ExecuteCommand(cmdText);
            #endregion

            #region usp_ProductionOrderUpdate
            // Replaced further down by an ALTER that also writes the status, recipient, audit and
            // cost fields.
            cmdText = "CREATE PROCEDURE [dbo].[usp_ProductionOrderUpdate] (\r\n" +
                          "	@GProductionOrderId uniqueidentifier,\r\n" +
                          "	@OrderNo nvarchar(10),\r\n" +
                          "	@OrderDate nvarchar(10),\r\n" +
                          "	@AtfNo nvarchar(10),\r\n" +
                          "	@GSaleRequestID uniqueidentifier,\r\n" +
                          "	@GCustomerID uniqueidentifier,\r\n" +
                          "	@OrderDescription nvarchar(500),\r\n" +
                          "	@GInvID uniqueidentifier,\r\n" +
                          "	@OrderCreateTypeCode tinyint,\r\n" +
                          "	@GFPCMasterID uniqueidentifier\r\n" +
                          ")\r\n" +
                          "AS\r\n" +
                          "SET NOCOUNT ON\r\n" +
                          "UPDATE\r\n" +
                          "	[ProductionOrder]\r\n" +
                          "SET\r\n" +
                          "	[OrderNo] = @OrderNo,\r\n" +
                          "	[OrderDate] = @OrderDate,\r\n" +
                          "	[AtfNo] = @AtfNo,\r\n" +
                          "	[GSaleRequestID] = @GSaleRequestID,\r\n" +
                          "	[GCustomerID] = @GCustomerID,\r\n" +
                          "	[OrderDescription] = @OrderDescription,\r\n" +
                          "	[GInvID] = @GInvID,\r\n" +
                          "	[OrderCreateTypeCode] = @OrderCreateTypeCode,\r\n" +
                          "	[GFPCMasterID] = @GFPCMasterID\r\n" +
                          "WHERE\r\n" +
                          "	[GProductionOrderId] = @GProductionOrderId";

            // Only the ten original columns are written. The WHERE compares against the primary
            // key, so at most one row changes. An unknown GUID changes nothing and raises no
            // error.
            ExecuteCommand(cmdText);
            #endregion

            #region usp_ProductionOrderDelete
            // Relies on the cascading foreign key to remove the order's lines.
            cmdText = "CREATE PROCEDURE [dbo].[usp_ProductionOrderDelete] (\r\n" +
                          "	@GProductionOrderId uniqueidentifier\r\n" +
                          ")\r\n" +
                          "AS\r\n" +
                          "SET NOCOUNT ON\r\n" +
                          "DELETE FROM\r\n" +
                          "	[ProductionOrder]\r\n" +
                          "WHERE\r\n" +
                          "	[GProductionOrderId] = @GProductionOrderId";

            // An unknown GUID deletes nothing and raises no error. The cascade to the lines comes
            // from FK_ProductionOrderDetail_ProductionOrder, which this method creates only inside
            // the rebuild branch.
            ExecuteCommand(cmdText);
            #endregion

            // The line procedures below name GProductionID, so the column must exist first.
            cmdText = "ALTER TABLE dbo.ProductionOrderDetail ADD GProductionID uniqueidentifier NULL";
            ExecuteCommand(cmdText);

            #region usp_ProductionOrderDetailInsert
            // Returns the new line GUID as a one-row result, the same way the order insert does.
            cmdText = "CREATE PROCEDURE [dbo].[usp_ProductionOrderDetailInsert] (\r\n" +
                          "	@GProductionOrderId uniqueidentifier,\r\n" +
                          "	@GKalaID uniqueidentifier,\r\n" +
                          "	@OrderAmount decimal(20, 8),\r\n" +
                          "	@OrderDetailDesc nvarchar(500),\r\n" +
                          "	@OrderTahvilDate nvarchar(10),\r\n" +
                          "	@ProductionOrderStatusCode tinyint,\r\n" +
                          "    @GProductionID uniqueidentifier\r\n" +
                          ")\r\n" +
                          "AS\r\n" +
                          "SET NOCOUNT ON\r\n" +
                          "DECLARE @GProductionOrderDetailID uniqueidentifier\r\n" +
                          "SET @GProductionOrderDetailID = NEWID()\r\n" +
                          "INSERT INTO [ProductionOrderDetail] (\r\n" +
                          "	[GProductionOrderDetailID],\r\n" +
                          "	[GProductionOrderId],\r\n" +
                          "    [GProductionID],\r\n" +
                          "	[GKalaID],\r\n" +
                          "	[OrderAmount],\r\n" +
                          "	[OrderDetailDesc],\r\n" +
                          "	[OrderTahvilDate],\r\n" +
                          "	[ProductionOrderStatusCode]\r\n" +
                          ") VALUES (\r\n" +
                          "	@GProductionOrderDetailID,\r\n" +
                          "	@GProductionOrderId,\r\n" +
                          "    @GProductionID,\r\n" +
                          "	@GKalaID,\r\n" +
                          "	@OrderAmount,\r\n" +
                          "	@OrderDetailDesc,\r\n" +
                          "	@OrderTahvilDate,\r\n" +
                          "	@ProductionOrderStatusCode\r\n" +
                          ")\r\n" +
                          "SELECT @GProductionOrderDetailID AS ProductionOrderDetailId";

            // The new GUID is returned under the name ProductionOrderDetailId, the identity
            // column's name, though the value is the GUID. Where the foreign key is in place,
            // @GProductionOrderId must name an existing order, or the INSERT fails.
            ExecuteCommand(cmdText);
            #endregion

            #region usp_ProductionOrderDetailSelect
            // The status name comes from ProductionOrderStatus, aliased PODS, which is a different
            // table from OrderStatus and is neither created nor filled here. Because that join is
            // LEFT OUTER, a line whose code has no row there still comes back, with a NULL status
            // name.
            cmdText = "CREATE PROCEDURE [dbo].[usp_ProductionOrderDetailSelect] (\r\n" +
                          "	@GProductionOrderDetailID uniqueidentifier\r\n" +
                          ")\r\n" +
                          "AS\r\n" +
                          "SET NOCOUNT ON\r\n" +
                          "SELECT  POD.ProductionOrderDetailId, POD.GProductionOrderDetailID, POD.GProductionOrderId, POD.GKalaID, POD.OrderAmount, POD.OrderDetailDesc,\r\n" +
                          "        POD.OrderTahvilDate, POD.ProductionOrderStatusCode, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, PODS.ProductionOrderStatusName,\r\n" +
                          "        POD.GProductionID, dbo.Production.ProductionNo, dbo.Production.ProductionDate\r\n" +
                          "FROM  dbo.ProductionOrderDetail AS POD LEFT OUTER JOIN\r\n" +
                          "        dbo.Production ON POD.GProductionID = dbo.Production.GProductionId LEFT OUTER JOIN\r\n" +
                          "        dbo.tblKala ON POD.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN\r\n" +
                          "        dbo.ProductionOrderStatus AS PODS ON POD.ProductionOrderStatusCode = PODS.ProductionOrderStatusCode\r\n" +
                          "WHERE [GProductionOrderDetailID] = @GProductionOrderDetailID";

            // The WHERE filters on the line's primary key, so the result has zero or one row, as
            // long as each joined table is unique on the column it is joined by.
            ExecuteCommand(cmdText);
            #endregion

            #region usp_ProductionOrderDetailSelectByGProductionOrderId
            cmdText = "CREATE PROCEDURE [dbo].[usp_ProductionOrderDetailSelectByGProductionOrderId] (\r\n" +
                          "	@GProductionOrderId uniqueidentifier\r\n" +
                          ")\r\n" +
                          "AS\r\n" +
                          "SET NOCOUNT ON\r\n" +
                          "SELECT  POD.ProductionOrderDetailId, POD.GProductionOrderDetailID, POD.GProductionOrderId, POD.GKalaID, POD.OrderAmount, POD.OrderDetailDesc,\r\n" +
                          "        POD.OrderTahvilDate, POD.ProductionOrderStatusCode, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, PODS.ProductionOrderStatusName,\r\n" +
                          "        POD.GProductionID, dbo.Production.ProductionNo, dbo.Production.ProductionDate\r\n" +
                          "FROM  dbo.ProductionOrderDetail AS POD LEFT OUTER JOIN\r\n" +
                          "        dbo.Production ON POD.GProductionID = dbo.Production.GProductionId LEFT OUTER JOIN\r\n" +
                          "        dbo.tblKala ON POD.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN\r\n" +
                          "        dbo.ProductionOrderStatus AS PODS ON POD.ProductionOrderStatusCode = PODS.ProductionOrderStatusCode\r\n" +
                          "WHERE POD.[GProductionOrderId] = @GProductionOrderId";

            // Returns every line of one order with the same columns as
            // usp_ProductionOrderDetailSelect. There is no ORDER BY, so the lines come back in no
            // set order. An order with no lines gives an empty result, not an error.
            ExecuteCommand(cmdText);
            #endregion

            #region usp_ProductionOrderDetailSelectByGProductionOrderIdTop
            // Returns a single row holding 1 when the order has at least one line, and no rows
            // when it has none. Callers can test for lines without reading them.
            cmdText = "CREATE PROCEDURE [dbo].[usp_ProductionOrderDetailSelectByGProductionOrderIdTop] (\r\n" +
                          "	@GProductionOrderId uniqueidentifier\r\n" +
                          ")\r\n" +
                          "AS\r\n" +
                          "SET NOCOUNT ON\r\n" +
                          "SELECT Top 1 1\r\n" +
                          "FROM\r\n" +
                          "	[ProductionOrderDetail]\r\n" +
                          "WHERE\r\n" +
                          "	[GProductionOrderId] = @GProductionOrderId";

            // The constant 1 has no column name. A caller reading it must go by position, or just
            // check whether any row came back.
            ExecuteCommand(cmdText);
            #endregion

            #region usp_ProductionOrderDetailSelectAll
            cmdText = "CREATE PROCEDURE [dbo].[usp_ProductionOrderDetailSelectAll] AS\r\n" +
                          "SET NOCOUNT ON\r\n" +
                          "SELECT  POD.ProductionOrderDetailId, POD.GProductionOrderDetailID, POD.GProductionOrderId, POD.GKalaID, POD.OrderAmount, POD.OrderDetailDesc,\r\n" +
                          "        POD.OrderTahvilDate, POD.ProductionOrderStatusCode, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, PODS.ProductionOrderStatusName,\r\n" +
                          "        POD.GProductionID, dbo.Production.ProductionNo, dbo.Production.ProductionDate\r\n" +
                          "FROM  dbo.ProductionOrderDetail AS POD LEFT OUTER JOIN\r\n" +
                          "        dbo.Production ON POD.GProductionID = dbo.Production.GProductionId LEFT OUTER JOIN\r\n" +
                          "        dbo.tblKala ON POD.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN\r\n" +
                          "        dbo.ProductionOrderStatus AS PODS ON POD.ProductionOrderStatusCode = PODS.ProductionOrderStatusCode";

            // Every line of every order, with the same column list and joins as the single-line
            // select and no filter at all.
            ExecuteCommand(cmdText);
            #endregion

            #region usp_ProductionOrderDetailDelete
            // Removes one line by its GUID. The parent order is left untouched.
            cmdText = "CREATE PROCEDURE [dbo].[usp_ProductionOrderDetailDelete] (\r\n" +
                          "	@GProductionOrderDetailID uniqueidentifier\r\n" +
                          ")\r\n" +
                          "AS\r\n" +
                          "SET NOCOUNT ON\r\n" +
                          "DELETE FROM\r\n" +
                          "	[ProductionOrderDetail]\r\n" +
                          "WHERE\r\n" +
                          "	[GProductionOrderDetailID] = @GProductionOrderDetailID";

            // At most one line matches, because GProductionOrderDetailID is the primary key. An
            // unknown GUID removes nothing and raises no error.
            ExecuteCommand(cmdText);
            #endregion

            #region usp_ProductionOrderDetailDeleteByGProductionOrderId
            // Removes every line of an order but keeps the order itself.
            cmdText = "CREATE PROCEDURE [dbo].[usp_ProductionOrderDetailDeleteByGProductionOrderId] (\r\n" +
                          "	@GProductionOrderId uniqueidentifier\r\n" +
                          ")\r\n" +
                          "AS\r\n" +
                          "SET NOCOUNT ON\r\n" +
                          "DELETE FROM\r\n" +
                          "	[ProductionOrderDetail]\r\n" +
                          "WHERE\r\n" +
                          "	[GProductionOrderId] = @GProductionOrderId";

            // Removes the same lines that deleting the order would remove through the cascade. The
            // ProductionOrder row stays in place, so the order can be given a fresh set of lines
            // afterwards.
            ExecuteCommand(cmdText);
            #endregion

            // All audit, approval and order-type columns are nullable, so rows that already exist
            // stay valid with NULLs.
            cmdText = "ALTER TABLE dbo.ProductionOrder ADD" +
                      "	GCreatedBy uniqueidentifier NULL," +
                      "	CreatedDate nvarchar(10) NULL," +
                      "	GLastUpdatedBy uniqueidentifier NULL," +
                      "	LastUpdateDate nvarchar(10) NULL," +
                      "	GOkBy uniqueidentifier NULL," +
                      "	OkDate nvarchar(10) NULL," +
                      "	GReturnOkBy uniqueidentifier NULL," +
                      "	ReturnOkDate nvarchar(10) NULL," +
                      "    OrderTypeCode tinyint NULL";
            // Nine columns are added in one statement. The four date columns use the same
            // nvarchar(10) text form as OrderDate. Each user column pairs with a date column and
            // is later turned into a user name by a join on TUA_User.GuCode.
            ExecuteCommand(cmdText);

            // These cost centre, project and expense-unit columns are nullable as well. The
            // procedures below give them NULL defaults.
            cmdText = "ALTER TABLE dbo.ProductionOrder ADD" +
                      "	CenterProjectId1 uniqueidentifier NULL," +
                      "	CenterProjectId2 uniqueidentifier NULL," +
                      "	MasrafUnitId uniqueidentifier NULL";
            // These three columns must exist before the ALTER PROCEDURE statements below, which
            // name them in their INSERT and UPDATE lists. When a table exists but lacks a named
            // column, SQL Server rejects the procedure definition.
            ExecuteCommand(cmdText);

            #region usp_ProductionOrderInsert
            // Every parameter up to @EbtalDate has no default and must be supplied. Only the last
            // three can be left out, and then they store NULL. @OrderStatusCode no longer defaults
            // to 1 here, so the caller must send a code that exists in OrderStatus.
            cmdText = "ALTER PROCEDURE [dbo].[usp_ProductionOrderInsert] (\r\n" +
                          "	@OrderNo nvarchar(10),\r\n" +
                          "	@OrderDate nvarchar(10),\r\n" +
                          "	@AtfNo nvarchar(10),\r\n" +
                          "	@GSaleRequestID uniqueidentifier,\r\n" +
                          "	@GCustomerID uniqueidentifier,\r\n" +
                          "	@OrderDescription nvarchar(500),\r\n" +
                          "	@GInvID uniqueidentifier,\r\n" +
                          "	@OrderCreateTypeCode tinyint,\r\n" +
                          "	@GFPCMasterID uniqueidentifier,\r\n" +
                          "    @OrderStatusCode tinyint,\r\n" +
                          "    @OrderTypeCode tinyint,\r\n" +
                          "    @GirandeName nvarchar(100),\r\n" +
                          "    @GirandePhone nvarchar(100),\r\n" +
                          "    @GirandeAddress nvarchar(500),\r\n" +
                          "	@GCreatedBy uniqueidentifier,\r\n" +
                          "	@CreatedDate nvarchar(10),\r\n" +
                          "	@GLastUpdatedBy uniqueidentifier,\r\n" +
                          "	@LastUpdateDate nvarchar(10),\r\n" +
                          "	@GOkBy uniqueidentifier,\r\n" +
                          "	@OkDate nvarchar(10),\r\n" +
                          "	@GReturnOkBy uniqueidentifier,\r\n" +
                          "	@ReturnOkDate nvarchar(10),\r\n" +
                          "	@GEbtalBy uniqueidentifier,\r\n" +
                          "	@EbtalDate nvarchar(10),\r\n" +
                          "	@CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                          "	@CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                          "	@MasrafUnitId uniqueidentifier = NULL\r\n" +
                          ")\r\n" +
                          "AS\r\n" +
                          "SET NOCOUNT ON\r\n" +
                          "DECLARE @GProductionOrderId uniqueidentifier\r\n" +
                          "SET @GProductionOrderId = NEWID()\r\n" +
                          "INSERT INTO [ProductionOrder] (\r\n" +
                          "	[GProductionOrderId],\r\n" +
                          "	[OrderNo],\r\n" +
                          "	[OrderDate],\r\n" +
                          "	[AtfNo],\r\n" +
                          "	[GSaleRequestID],\r\n" +
                          "	[GCustomerID],\r\n" +
                          "	[OrderDescription],\r\n" +
                          "	[GInvID],\r\n" +
                          "	[OrderCreateTypeCode],\r\n" +
                          "	[GFPCMasterID],\r\n" +
                          "    [OrderStatusCode],\r\n" +
                          "    [OrderTypeCode],\r\n" +
                          "    [GirandeName],\r\n" +
                          "    [GirandePhone],\r\n" +
                          "    [GirandeAddress],\r\n" +
                          "	[GCreatedBy],\r\n" +
                          "	[CreatedDate],\r\n" +
                          "	[GLastUpdatedBy],\r\n" +
                          "	[LastUpdateDate],\r\n" +
                          "	[GOkBy],\r\n" +
                          "	[OkDate],\r\n" +
                          "	[GReturnOkBy],\r\n" +
                          "	[ReturnOkDate],\r\n" +
                          "	[GEbtalBy],\r\n" +
                          "	[EbtalDate],\r\n" +
                          "	[CenterProjectId1],\r\n" +
                          "	[CenterProjectId2],\r\n" +
                          "	[MasrafUnitId]\r\n" +
                          ") VALUES (\r\n" +
                          "	@GProductionOrderId,\r\n" +
                          "	@OrderNo,\r\n" +
                          "	@OrderDate,\r\n" +
                          "	@AtfNo,\r\n" +
                          "	@GSaleRequestID,\r\n" +
                          "	@GCustomerID,\r\n" +
                          "	@OrderDescription,\r\n" +
                          "	@GInvID,\r\n" +
                          "	@OrderCreateTypeCode,\r\n" +
                          "	@GFPCMasterID,\r\n" +
                          "    @OrderStatusCode,\r\n" +
                          "    @OrderTypeCode,\r\n" +
                          "    @GirandeName,\r\n" +
                          "    @GirandePhone,\r\n" +
                          "    @GirandeAddress,\r\n" +
                          "	@GCreatedBy,\r\n" +
                          "	@CreatedDate,\r\n" +
                          "	@GLastUpdatedBy,\r\n" +
                          "	@LastUpdateDate,\r\n" +
                          "	@GOkBy,\r\n" +
                          "	@OkDate,\r\n" +
                          "	@GReturnOkBy,\r\n" +
                          "	@ReturnOkDate,\r\n" +
                          "	@GEbtalBy,\r\n" +
                          "	@EbtalDate,\r\n" +
                          "	@CenterProjectId1,\r\n" +
                          "	@CenterProjectId2,\r\n" +
                          "	@MasrafUnitId\r\n" +
                          ")\r\n" +
                          "SELECT @GProductionOrderId AS ProductionOrderId";

            // Parameters, the column list and the VALUES list are in the same order, and the last
            // two are matched by position. Adding a column means adding it in all three places and
            // keeping the column and VALUES lists aligned, or values land in the wrong columns.
            // The result is again the new GUID, returned under the name ProductionOrderId.
            ExecuteCommand(cmdText);
            #endregion

            #region usp_ProductionOrderSelect
            // OrderStatus is the only INNER JOIN, so an order appears only if its status code has
            // a lookup row, which the foreign key guarantees. The other joins are LEFT OUTER, so
            // each user name is NULL when its GUID column is NULL. Sr.SaleRequestNo is selected
            // twice.
            cmdText = "ALTER PROCEDURE [dbo].[usp_ProductionOrderSelect] (\r\n" +
                          "	@GProductionOrderId uniqueidentifier\r\n" +
                          ")\r\n" +
                          "AS\r\n" +
                          "SET NOCOUNT ON\r\n" +
                          "SELECT dbo.ProductionOrder.ProductionOrderId, dbo.ProductionOrder.GProductionOrderId, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate,\r\n" +
                          "    dbo.ProductionOrder.AtfNo, dbo.ProductionOrder.GSaleRequestID, dbo.ProductionOrder.GCustomerID, dbo.ProductionOrder.OrderDescription,\r\n" +
                          "    dbo.ProductionOrder.OrderTypeCode, dbo.ProductionOrder.GInvID, dbo.ProductionOrder.OrderCreateTypeCode, dbo.ProductionOrder.GFPCMasterID,\r\n" +
                          "    dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.FPCMaster.DiagramNo, dbo.FPCMaster.Title, Sr.SaleRequestNo, dbo.tblInv.InvCode,\r\n" +
                          "    dbo.tblInv.InvName, dbo.CreateType.CreateTypeTitle, dbo.ProductionOrder.OrderStatusCode, dbo.ProductionOrder.GirandeName, dbo.ProductionOrder.GirandePhone,\r\n" +
                          "    dbo.ProductionOrder.GirandeAddress, dbo.OrderStatus.OrderStatusName, dbo.ProductionOrder.GCreatedBy, dbo.ProductionOrder.CreatedDate,\r\n" +
                          "    dbo.ProductionOrder.GLastUpdatedBy, dbo.ProductionOrder.LastUpdateDate, dbo.ProductionOrder.GOkBy, dbo.ProductionOrder.OkDate, dbo.ProductionOrder.GReturnOkBy,\r\n" +
                          "    dbo.ProductionOrder.ReturnOkDate, TUA_User_4.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, TUA_User_2.uName AS OkByName,\r\n" +
                          "    TUA_User_3.uName AS ReturnOkByName, dbo.ProductionOrder.GEbtalBy, dbo.ProductionOrder.EbtalDate, dbo.TUA_User.uName AS EbtalByName, Sr.SaleRequestNo,\r\n" +
                          "	Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2,\r\n" +
                          "    Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, ProductionOrder.CenterProjectId1, ProductionOrder.CenterProjectId2, ProductionOrder.MasrafUnitId\r\n" +
                          "FROM  dbo.ProductionOrder INNER JOIN\r\n" +
                          "    dbo.OrderStatus ON dbo.ProductionOrder.OrderStatusCode = dbo.OrderStatus.OrderStatusCode LEFT OUTER JOIN\r\n" +
                          "    dbo.TUA_User ON dbo.ProductionOrder.GEbtalBy = dbo.TUA_User.GuCode LEFT OUTER JOIN\r\n" +
                          "    dbo.FPCMaster ON dbo.FPCMaster.GFPCMasterID = dbo.ProductionOrder.GFPCMasterID LEFT OUTER JOIN\r\n" +
                          "    dbo.tblInv ON dbo.tblInv.GInvID = dbo.ProductionOrder.GInvID LEFT OUTER JOIN\r\n" +
                          "    dbo.TUA_User AS TUA_User_1 ON dbo.ProductionOrder.GLastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN\r\n" +
                          "    dbo.TUA_User AS TUA_User_3 ON dbo.ProductionOrder.GReturnOkBy = TUA_User_3.GuCode LEFT OUTER JOIN\r\n" +
                          "    dbo.TUA_User AS TUA_User_2 ON dbo.ProductionOrder.GOkBy = TUA_User_2.GuCode LEFT OUTER JOIN\r\n" +
                          "    dbo.TUA_User AS TUA_User_4 ON dbo.ProductionOrder.GCreatedBy = TUA_User_4.GuCode LEFT OUTER JOIN\r\n" +
                          "    dbo.View_SaleRequestMaster AS Sr ON dbo.ProductionOrder.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                          "    dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN\r\n" +
                          "    dbo.CreateType ON dbo.ProductionOrder.OrderCreateTypeCode = dbo.CreateType.CreateTypeCode LEFT OUTER JOIN\r\n" +
                          "    dbo.View_CenterProjects AS Vcp1 ON ProductionOrder.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                          "    dbo.View_CenterProjects AS Vcp2 ON ProductionOrder.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                          "    dbo.MasrafUnit AS Mu ON ProductionOrder.MasrafUnitId = Mu.MasrafUnitId\r\n" +
                          "WHERE ProductionOrder.[GProductionOrderId] = @GProductionOrderId";

            // TUA_User is joined five times under different aliases, one for each user GUID
            // column, always matched on GuCode. The aliases keep the five uName values apart: the
            // base name gives EbtalByName, _1 gives LastUpdatedByName, _2 gives OkByName, _3 gives
            // ReturnOkByName and _4 gives CreatedByName. The sale request number and customer name
            // now come from View_SaleRequestMaster, not from SaleRequestMaster.
            ExecuteCommand(cmdText);
            #endregion

            #region usp_ProductionOrderSelectAll
            // Passing 0 returns orders of every status, since 0 is not one of the status codes.
            // Any other value returns only orders with that code, and an unknown code gives an
            // empty result.
            cmdText = "ALTER PROCEDURE [dbo].[usp_ProductionOrderSelectAll]\r\n" +
                          "(\r\n" +
                          "    @OrderStatusCode tinyint\r\n" +
                          ")\r\n" +
                          "AS\r\n" +
                          "SET NOCOUNT ON\r\n" +
                          "SELECT dbo.ProductionOrder.ProductionOrderId, dbo.ProductionOrder.GProductionOrderId, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate,\r\n" +
                          "    dbo.ProductionOrder.AtfNo, dbo.ProductionOrder.GSaleRequestID, dbo.ProductionOrder.GCustomerID, dbo.ProductionOrder.OrderDescription,\r\n" +
                          "    dbo.ProductionOrder.OrderTypeCode, dbo.ProductionOrder.GInvID, dbo.ProductionOrder.OrderCreateTypeCode, dbo.ProductionOrder.GFPCMasterID,\r\n" +
                          "    dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.FPCMaster.DiagramNo, dbo.FPCMaster.Title, Sr.SaleRequestNo, dbo.tblInv.InvCode,\r\n" +
                          "    dbo.tblInv.InvName, dbo.CreateType.CreateTypeTitle, dbo.ProductionOrder.OrderStatusCode, dbo.ProductionOrder.GirandeName, dbo.ProductionOrder.GirandePhone,\r\n" +
                          "    dbo.ProductionOrder.GirandeAddress, dbo.OrderStatus.OrderStatusName, dbo.ProductionOrder.GCreatedBy, dbo.ProductionOrder.CreatedDate,\r\n" +
                          "    dbo.ProductionOrder.GLastUpdatedBy, dbo.ProductionOrder.LastUpdateDate, dbo.ProductionOrder.GOkBy, dbo.ProductionOrder.OkDate, dbo.ProductionOrder.GReturnOkBy,\r\n" +
                          "    dbo.ProductionOrder.ReturnOkDate, TUA_User_4.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, TUA_User_2.uName AS OkByName,\r\n" +
                          "    TUA_User_3.uName AS ReturnOkByName, dbo.ProductionOrder.GEbtalBy, dbo.ProductionOrder.EbtalDate, dbo.TUA_User.uName AS EbtalByName, Sr.SaleRequestNo,\r\n" +
                          "	Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2,\r\n" +
                          "    Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, ProductionOrder.CenterProjectId1, ProductionOrder.CenterProjectId2, ProductionOrder.MasrafUnitId\r\n" +
                          "FROM  dbo.ProductionOrder INNER JOIN\r\n" +
                          "    dbo.OrderStatus ON dbo.ProductionOrder.OrderStatusCode = dbo.OrderStatus.OrderStatusCode LEFT OUTER JOIN\r\n" +
                          "    dbo.TUA_User ON dbo.ProductionOrder.GEbtalBy = dbo.TUA_User.GuCode LEFT OUTER JOIN\r\n" +
                          "    dbo.FPCMaster ON dbo.FPCMaster.GFPCMasterID = dbo.ProductionOrder.GFPCMasterID LEFT OUTER JOIN\r\n" +
                          "    dbo.tblInv ON dbo.tblInv.GInvID = dbo.ProductionOrder.GInvID LEFT OUTER JOIN\r\n" +
                          "    dbo.TUA_User AS TUA_User_1 ON dbo.ProductionOrder.GLastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN\r\n" +
                          "    dbo.TUA_User AS TUA_User_3 ON dbo.ProductionOrder.GReturnOkBy = TUA_User_3.GuCode LEFT OUTER JOIN\r\n" +
                          "    dbo.TUA_User AS TUA_User_2 ON dbo.ProductionOrder.GOkBy = TUA_User_2.GuCode LEFT OUTER JOIN\r\n" +
                          "    dbo.TUA_User AS TUA_User_4 ON dbo.ProductionOrder.GCreatedBy = TUA_User_4.GuCode LEFT OUTER JOIN\r\n" +
                          "    dbo.View_SaleRequestMaster AS Sr ON dbo.ProductionOrder.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                          "    dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN\r\n" +
                          "    dbo.CreateType ON dbo.ProductionOrder.OrderCreateTypeCode = dbo.CreateType.CreateTypeCode LEFT OUTER JOIN\r\n" +
                          "    dbo.View_CenterProjects AS Vcp1 ON ProductionOrder.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                          "    dbo.View_CenterProjects AS Vcp2 ON ProductionOrder.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                          "    dbo.MasrafUnit AS Mu ON ProductionOrder.MasrafUnitId = Mu.MasrafUnitId\r\n" +
                          "WHERE ProductionOrder.[OrderStatusCode] = @OrderStatusCode OR @OrderStatusCode = 0";

            // The select list and the joins are identical to usp_ProductionOrderSelect, so both
            // return rows of the same shape. A column added to one list should be added to the
            // other as well, so that callers reading either result see the same layout.
            ExecuteCommand(cmdText);
            #endregion

            #region usp_ProductionOrderUpdate
            // Every column is overwritten, including GCreatedBy and CreatedDate. A caller that
            // wants to keep a value must pass the current one back in. The last three parameters
            // default to NULL, so leaving them out clears those columns.
            cmdText = "ALTER PROCEDURE [dbo].[usp_ProductionOrderUpdate]\r\n" +
                          "(\r\n" +
                          "	@GProductionOrderId uniqueidentifier,\r\n" +
                          "	@OrderNo nvarchar(10),\r\n" +
                          "	@OrderDate nvarchar(10),\r\n" +
                          "	@AtfNo nvarchar(10),\r\n" +
                          "	@GSaleRequestID uniqueidentifier,\r\n" +
                          "	@GCustomerID uniqueidentifier,\r\n" +
                          "	@OrderDescription nvarchar(500),\r\n" +
                          "	@GInvID uniqueidentifier,\r\n" +
                          "	@OrderCreateTypeCode tinyint,\r\n" +
                          "	@GFPCMasterID uniqueidentifier,\r\n" +
                          "    @OrderStatusCode tinyint,\r\n" +
                          "    @OrderTypeCode tinyint,\r\n" +
                          "    @GirandeName nvarchar(100),\r\n" +
                          "    @GirandePhone nvarchar(100),\r\n" +
                          "    @GirandeAddress nvarchar(500),\r\n" +
                          "	@GCreatedBy uniqueidentifier,\r\n" +
                          "	@CreatedDate nvarchar(10),\r\n" +
                          "	@GLastUpdatedBy uniqueidentifier,\r\n" +
                          "	@LastUpdateDate nvarchar(10),\r\n" +
                          "	@GOkBy uniqueidentifier,\r\n" +
                          "	@OkDate nvarchar(10),\r\n" +
                          "	@GReturnOkBy uniqueidentifier,\r\n" +
                          "	@ReturnOkDate nvarchar(10),\r\n" +
                          "	@GEbtalBy uniqueidentifier,\r\n" +
                          "	@EbtalDate nvarchar(10),\r\n" +
                          "	@CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                          "	@CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                          "	@MasrafUnitId uniqueidentifier = NULL\r\n" +
                          ")\r\n" +
                          "AS\r\n" +
                          "SET NOCOUNT ON\r\n" +
                          "UPDATE\r\n" +
                          "	[ProductionOrder]\r\n" +
                          "SET\r\n" +
                          "	[OrderNo] = @OrderNo,\r\n" +
                          "	[OrderDate] = @OrderDate,\r\n" +
                          "	[AtfNo] = @AtfNo,\r\n" +
                          "	[GSaleRequestID] = @GSaleRequestID,\r\n" +
                          "	[GCustomerID] = @GCustomerID,\r\n" +
                          "	[OrderDescription] = @OrderDescription,\r\n" +
                          "	[GInvID] = @GInvID,\r\n" +
                          "	[OrderCreateTypeCode] = @OrderCreateTypeCode,\r\n" +
                          "	[GFPCMasterID] = @GFPCMasterID,\r\n" +
                          "    [OrderStatusCode] = @OrderStatusCode,\r\n" +
                          "    [OrderTypeCode] = @OrderTypeCode,\r\n" +
                          "    [GirandeName] = @GirandeName,\r\n" +
                          "    [GirandePhone] = @GirandePhone,\r\n" +
                          "    [GirandeAddress] = @GirandeAddress,\r\n" +
                          "	[GCreatedBy] = @GCreatedBy,\r\n" +
                          "	[CreatedDate] = @CreatedDate,\r\n" +
                          "	[GLastUpdatedBy] = @GLastUpdatedBy,\r\n" +
                          "	[LastUpdateDate] = @LastUpdateDate,\r\n" +
                          "	[GOkBy] = @GOkBy,\r\n" +
                          "	[OkDate] = @OkDate,\r\n" +
                          "	[GReturnOkBy] = @GReturnOkBy,\r\n" +
                          "	[ReturnOkDate] = @ReturnOkDate,\r\n" +
                          "	[GEbtalBy] = @GEbtalBy,\r\n" +
                          "	[EbtalDate] = @EbtalDate,\r\n" +
                          "    [CenterProjectId1] = @CenterProjectId1,\r\n" +
                          "	[CenterProjectId2] = @CenterProjectId2,\r\n" +
                          "	[MasrafUnitId] = @MasrafUnitId\r\n" +
                          "WHERE [GProductionOrderId] = @GProductionOrderId";

            // If no row has @GProductionOrderId, the UPDATE changes nothing and raises no error. A
            // code missing from OrderStatus is rejected by FK_ProductionOrder_OrderStatus. In that
            // case no column of the row changes, because a single UPDATE statement takes effect
            // whole or not at all.
            ExecuteCommand(cmdText);
            #endregion

            // GProductionID is nullable, so lines that already exist keep NULL and the LEFT OUTER
            // JOIN to Production gives NULL columns for them.
            cmdText = "ALTER TABLE dbo.ProductionOrderDetail ADD GProductionID uniqueidentifier NULL";

            ExecuteCommand(cmdText);

            cmdText = "ALTER TABLE dbo.ProductionOrderDetail ADD" +
                                  "	[GSaleRequestID] uniqueidentifier NULL," +
                                  "	CenterProjectId1 uniqueidentifier NULL," +
                                  "	CenterProjectId2 uniqueidentifier NULL," +
                                  "	MasrafUnitId uniqueidentifier NULL";
            // Each line gets its own sale request, project and expense-unit columns, separate from
            // those on the order, so a line can point at different values than its order. All four
            // are nullable, so existing lines keep NULL and the later joins return NULL codes and
            // names for them.
            ExecuteCommand(cmdText);

            // For databases that skipped the rebuild, this widens OrderAmount to decimal(20, 8).
            // That allows up to 12 digits before the decimal point and 8 after it.
            cmdText = "ALTER TABLE ProductionOrderDetail ALTER COLUMN OrderAmount decimal(20, 8) ";
            // A value with more than eight decimal places is rounded to eight when converted. For
            // example, 1.123456789 is stored as 1.12345679.
            ExecuteCommand(cmdText);

            #region usp_ProductionOrderDetailInsert
            // The last four parameters default to NULL, so callers written against the earlier
            // signature still work. Callers must still supply @GProductionID.
            cmdText = @"ALTER PROCEDURE [dbo].[usp_ProductionOrderDetailInsert]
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

            // The column list and the VALUES list line up by position, the same as in the order
            // insert. A caller that wants to set the line-level sale request or cost fields passes
            // them after @GProductionID, or by name.
            ExecuteCommand(cmdText);
            #endregion

            #region usp_ProductionOrderDetailSelect
            // The line-level sale request, project and expense-unit columns are returned next to
            // their looked-up codes and names. Each one is NULL when its id is NULL or has no
            // match.
            cmdText = "ALTER PROCEDURE [dbo].[usp_ProductionOrderDetailSelect]\r\n" +
                          "(\r\n" +
                          "	@GProductionOrderDetailID uniqueidentifier\r\n" +
                          ")\r\n" +
                          "AS\r\n" +
                          "SET NOCOUNT ON\r\n" +
                          "SELECT  POD.ProductionOrderDetailId, POD.GProductionOrderDetailID, POD.GProductionOrderId, POD.GKalaID, POD.OrderAmount, POD.OrderDetailDesc,\r\n" +
                          "    POD.OrderTahvilDate, POD.ProductionOrderStatusCode, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, PODS.ProductionOrderStatusName,\r\n" +
                          "    POD.GProductionID, dbo.Production.ProductionNo, dbo.Production.ProductionDate, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode,\r\n" +
                          "    Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName,\r\n" +
                          "	POD.GSaleRequestID, POD.CenterProjectId1, POD.CenterProjectId2, POD.MasrafUnitId\r\n" +
                          "FROM  dbo.ProductionOrderDetail AS POD LEFT OUTER JOIN\r\n" +
                          "    dbo.Production ON POD.GProductionID = dbo.Production.GProductionId LEFT OUTER JOIN\r\n" +
                          "    dbo.tblKala ON POD.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN\r\n" +
                          "    dbo.ProductionOrderStatus AS PODS ON POD.ProductionOrderStatusCode = PODS.ProductionOrderStatusCode LEFT OUTER JOIN\r\n" +
                          "    dbo.View_SaleRequestMaster AS Sr ON POD.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                          "    dbo.View_CenterProjects AS Vcp1 ON POD.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                          "    dbo.View_CenterProjects AS Vcp2 ON POD.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                          "    dbo.MasrafUnit AS Mu ON POD.MasrafUnitId = Mu.MasrafUnitId\r\n" +
                          "WHERE [GProductionOrderDetailID] = @GProductionOrderDetailID";

            // Four LEFT OUTER joins are added compared with the first definition. Each matches on
            // a single id column of the line: the sale request view on GSaleRequestMasterID, each
            // project view on gID, and MasrafUnit on MasrafUnitId.
            ExecuteCommand(cmdText);
            #endregion

            #region usp_ProductionOrderDetailSelectByGProductionOrderId
            // ProductedAmount is the total Production.Amount for the same order and product, and 0
            // when there is none. For example, production rows of 3 and 4.5 for one order and item
            // give 7.5. A line with no production rows gives 0, not NULL. If an order holds two
            // lines for the same item, both lines show the same total.
            cmdText = "ALTER PROCEDURE [dbo].[usp_ProductionOrderDetailSelectByGProductionOrderId] (\r\n" +
                          "	@GProductionOrderId uniqueidentifier\r\n" +
                          ")\r\n" +
                          "AS\r\n" +
                          "SET NOCOUNT ON\r\n" +
                          "SELECT  POD.ProductionOrderDetailId, POD.GProductionOrderDetailID, POD.GProductionOrderId, POD.GKalaID, POD.OrderAmount, POD.OrderDetailDesc,\r\n" +
                          "    POD.OrderTahvilDate, POD.ProductionOrderStatusCode, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, PODS.ProductionOrderStatusName,\r\n" +
                          "    POD.GProductionID, dbo.Production.ProductionNo, dbo.Production.ProductionDate, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode,\r\n" +
                          "    Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName,\r\n" +
                          "	POD.GSaleRequestID, POD.CenterProjectId1, POD.CenterProjectId2, POD.MasrafUnitId, ISNULL(ProductedAmount, 0) AS ProductedAmount\r\n" +
                          "FROM  dbo.ProductionOrderDetail AS POD LEFT OUTER JOIN\r\n" +
                          "    dbo.Production ON POD.GProductionID = dbo.Production.GProductionId LEFT OUTER JOIN\r\n" +
                          "    dbo.tblKala ON POD.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN\r\n" +
                          "    dbo.ProductionOrderStatus AS PODS ON POD.ProductionOrderStatusCode = PODS.ProductionOrderStatusCode LEFT OUTER JOIN\r\n" +
                          "    dbo.View_SaleRequestMaster AS Sr ON POD.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                          "    dbo.View_CenterProjects AS Vcp1 ON POD.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                          "    dbo.View_CenterProjects AS Vcp2 ON POD.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                          "    dbo.MasrafUnit AS Mu ON POD.MasrafUnitId = Mu.MasrafUnitId OUTER APPLY\r\n" +
                          "	(SELECT SUM(Amount) AS ProductedAmount FROM Production WHERE GProductionOrderId = POD.GProductionOrderId AND GProductId = POD.GKalaID) AS Prd\r\n" +
                          "WHERE POD.[GProductionOrderId] = @GProductionOrderId";

            // OUTER APPLY runs the SUM subquery once for each line and keeps the line even when
            // the subquery finds nothing. A SUM over no rows is NULL, which ISNULL then turns into
            // 0. The total is matched by order and product, comparing GProductId with GKalaID, not
            // by the line's GProductionID. It therefore counts every production of that item under
            // the order.
            ExecuteCommand(cmdText);
            #endregion
        }

    }
}
