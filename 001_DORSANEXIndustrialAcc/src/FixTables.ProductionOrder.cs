/*
 * Brings the production-order schema up to date by sending a fixed series of SQL batches through
 * ExecuteCommand, one batch per call. It first probes ProductionOrder. When the probe succeeds, it
 * drops and recreates the header and line tables, their defaults and the foreign key, and removes
 * all order procedures. After that, and whatever the probe returned, it adds the OrderStatus list
 * and several columns, creates the insert, select, update and delete procedures, and then
 * redefines most of them with ALTER PROCEDURE. Each ALTER comes after the ADD statements for the
 * columns it names, because SQL Server rejects a procedure that names a missing column of an
 * existing table.
 */
namespace DORSANEX.IndustrialAcc
{
    public partial class FixTables
    {
        /// <summary>
        /// This rebuilds or upgrades the production-order schema: the header and line tables, the
        /// OrderStatus list, the added columns, and the insert, select, update and delete
        /// procedures. Each step is a separate ExecuteCommand call, and the return value is checked
        /// only for the first probe. A failing step therefore does not stop the steps after it.
        /// </summary>
        private void ProductionOrder()
        {
            // Holds one batch at a time, and each assignment replaces the previous text. The probe
            // below selects a kalaID column. The ProductionOrder table created in this method has
            // no column of that name, so the probe cannot succeed against a table this method has
            // rebuilt.
            string sqlCommand;
            //------ پاک کردن فیلد و جدول سفارش تولید اگر وجود داشته باشند
            sqlCommand = "SELECT kalaID FROM ProductionOrder";
            // Everything up to the end of this block (dropping and recreating both tables, their
            // constraints and all order procedures) runs only when ExecuteCommand returns true for
            // this probe query against ProductionOrder. When it returns false, the whole rebuild
            // is skipped and execution goes straight to the status table below.
            if (ExecuteCommand(sqlCommand))
            {
                // The type 'D' test against sysobjects makes this drop run only when a default
                // constraint with exactly this name exists. On a database without it the batch
                // does nothing. The same constraint name is added again once the table has been
                // recreated, so the two names must stay identical.
                sqlCommand = "IF  EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[DF__Productio__GProd__5B657E47]') AND type = 'D')\r\n" +
                    "BEGIN\r\n" +
                    "ALTER TABLE [dbo].[ProductionOrder] DROP CONSTRAINT [DF__Productio__GProd__5B657E47]\r\n" +
                    "END";
                // This runs before the foreign key and the tables are removed. A default
                // constraint belongs to its table, so it is dropped together with the table
                // anyway. The explicit drop only needs the constraint name to exist.
                ExecuteCommand(sqlCommand);

                // The foreign key from ProductionOrderDetail must be removed before
                // ProductionOrder is dropped. SQL Server refuses to drop a table that is still
                // referenced by a foreign key, so moving this step below the table drop would make
                // that drop fail.
                sqlCommand = "IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[dbo].[FK_ProductionOrderDetail_ProductionOrder]') AND parent_object_id = OBJECT_ID(N'[dbo].[ProductionOrderDetail]'))\r\n" +
                    "ALTER TABLE [dbo].[ProductionOrderDetail] DROP CONSTRAINT [FK_ProductionOrderDetail_ProductionOrder]";
                // The IF EXISTS test checks the key name together with its parent table, so this
                // batch does nothing when ProductionOrderDetail has no such key.
                ExecuteCommand(sqlCommand);

                // Removes the newid() default on the line GUID column. This name is also recreated
                // after the tables are rebuilt, in the same batch that re-enables the foreign key.
                sqlCommand = "IF  EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[DF_ProductionOrderDetail_GProductionOrderDetail]') AND type = 'D')\r\n" +
                    "BEGIN\r\n" +
                    "ALTER TABLE [dbo].[ProductionOrderDetail] DROP CONSTRAINT [DF_ProductionOrderDetail_GProductionOrderDetail]\r\n" +
                    "END";
                // The drops run in the order default, foreign key, default, header table, line
                // table.
                ExecuteCommand(sqlCommand);

                // Dropping the table discards every stored order. Everything inside this block is
                // a rebuild from scratch, not an in-place upgrade, so any existing rows are lost
                // each time the probe succeeds.
                sqlCommand = "IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[ProductionOrder]') AND type in (N'U'))\r\n" +
                    "DROP TABLE [dbo].[ProductionOrder]";
                // The header table is dropped before the line table. This works only because the
                // foreign key between them was already removed above.
                ExecuteCommand(sqlCommand);

                // The type N'U' filter limits the drop to a user table, so a view or other object
                // with this name is not touched. Any stored order lines go with the table.
                sqlCommand = "IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[ProductionOrderDetail]') AND type in (N'U'))\r\n" +
                    "DROP TABLE [dbo].[ProductionOrderDetail]";
                // After this call neither order table exists, so the two CREATE TABLE batches
                // below start from an empty schema for orders.
                ExecuteCommand(sqlCommand);
            //------

            //------ ساختن جدول سفارش تولید
                sqlCommand = "CREATE TABLE [dbo].[ProductionOrder](\r\n" +
                    "	[ProductionOrderId] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                    "	[GProductionOrderId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                    "	[OrderNo] [nvarchar](10) NOT NULL,\r\n" +
                    "	[OrderDate] [nvarchar](10) NOT NULL,\r\n" +
                    "	[AtfNo] [nvarchar](10) NULL,\r\n" +
                    "	[GSaleRequestID] [uniqueidentifier] NULL,\r\n" +
                    "	[GCustomerID] [uniqueidentifier] NULL,\r\n" +
                    "	[OrderDescription] [nvarchar](500) NULL,\r\n" +
                    "	[GInvID] [uniqueidentifier] NULL,\r\n" +
                    "	[OrderCreateTypeCode] [tinyint] NULL,\r\n" +
                    "	[GFPCMasterID] [uniqueidentifier] NULL,\r\n" +
                    " CONSTRAINT [PK_ProductionOrder_1] PRIMARY KEY CLUSTERED \r\n" +
                    "(\r\n" +
                    "	[GProductionOrderId] ASC\r\n" +
                    ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                    ") ON [PRIMARY]";
                // The clustered primary key is the GUID GProductionOrderId, not the identity
                // ProductionOrderId. The integer column still numbers rows in insert order, and
                // one select procedure looks orders up by it. OrderNo, OrderDate and AtfNo are at
                // most 10 characters, and dates are stored as text.
                ExecuteCommand(sqlCommand);

                // ProductionOrderStatusCode is NOT NULL and has no default. Every insert into this
                // table must supply it, which the detail insert procedures do through a required
                // parameter. OrderAmount is decimal(20, 8), and OrderDetailDesc and
                // OrderTahvilDate are also NOT NULL.
                sqlCommand = "CREATE TABLE [dbo].[ProductionOrderDetail](\r\n" +
                    "	[ProductionOrderDetailId] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                    "	[GProductionOrderDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                    "	[GProductionOrderId] [uniqueidentifier] NOT NULL,\r\n" +
                    "	[GKalaID] [uniqueidentifier] NOT NULL,\r\n" +
                    "	[OrderAmount] [decimal](20, 8) NOT NULL,\r\n" +
                    "	[OrderDetailDesc] [nvarchar](500) NOT NULL,\r\n" +
                    "	[OrderTahvilDate] [nvarchar](10) NOT NULL,\r\n" +
                    "	[ProductionOrderStatusCode] [tinyint] NOT NULL,\r\n" +
                    " CONSTRAINT [PK_ProductionOrderDetail] PRIMARY KEY CLUSTERED \r\n" +
                    "(\r\n" +
                    "	[GProductionOrderDetailID] ASC\r\n" +
                    ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                    ") ON [PRIMARY]";
                // The line table needs its header table to exist first. The foreign key added
                // below references ProductionOrder.GProductionOrderId.
                ExecuteCommand(sqlCommand);

                // ROWGUIDCOL does not generate values on its own. This newid() default fills
                // GProductionOrderId for any insert that leaves it out. The insert procedures
                // below supply their own NEWID() value, so they do not rely on the default.
                sqlCommand = "ALTER TABLE [dbo].[ProductionOrder] ADD  CONSTRAINT [DF__Productio__GProd__5B657E47]  DEFAULT (newid()) FOR [GProductionOrderId]";
                // This constraint name matches the one checked and dropped at the start of the
                // rebuild, so a later rebuild can find and remove it.
                ExecuteCommand(sqlCommand);

                // ON DELETE CASCADE means that deleting a ProductionOrder row also deletes all of
                // its ProductionOrderDetail lines. So usp_ProductionOrderDelete removes the lines
                // as well, even though it only names the header table.
                sqlCommand = "ALTER TABLE [dbo].[ProductionOrderDetail]  WITH CHECK ADD  CONSTRAINT [FK_ProductionOrderDetail_ProductionOrder] FOREIGN KEY([GProductionOrderId])\r\n" +
                    "REFERENCES [dbo].[ProductionOrder] ([GProductionOrderId])\r\n" +
                    "ON DELETE CASCADE";
                // WITH CHECK validates existing rows when the key is added. Both tables were just
                // created empty, so nothing can be rejected here.
                ExecuteCommand(sqlCommand);

                // The first statement re-enables the foreign key just added. The second gives the
                // line GUID a newid() default under the name the rebuild drops. Neither statement
                // has to start its batch, so they can share one.
                sqlCommand = "ALTER TABLE [dbo].[ProductionOrderDetail] CHECK CONSTRAINT [FK_ProductionOrderDetail_ProductionOrder]\r\n" +
                    "ALTER TABLE [dbo].[ProductionOrderDetail] ADD  CONSTRAINT [DF_ProductionOrderDetail_GProductionOrderDetail]  DEFAULT (newid()) FOR [GProductionOrderDetailID]";
                // Once this runs, both tables, their defaults and the cascade key exist. The
                // procedure drops below are the last step that depends on the probe.
                ExecuteCommand(sqlCommand);

                // All procedures are dropped here because the CREATE PROCEDURE statements below
                // fail if a procedure with the same name already exists. Each CREATE or ALTER
                // PROCEDURE is sent in its own ExecuteCommand call because SQL Server requires it
                // to be the first statement in its batch.
                sqlCommand = "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderInsert]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)\r\n" +
                    "	drop procedure [dbo].[usp_ProductionOrderInsert]\r\n" +
                    "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderSelect]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)\r\n" +
                    "	drop procedure [dbo].[usp_ProductionOrderSelect]\r\n" +
                    "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderSelectByProductionOrderId]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)\r\n" +
                    "	drop procedure [dbo].[usp_ProductionOrderSelectByProductionOrderId]\r\n" +
                    "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderSelectAll]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)\r\n" +
                    "	drop procedure [dbo].[usp_ProductionOrderSelectAll]\r\n" +
                    "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderUpdate]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)\r\n" +
                    "	drop procedure [dbo].[usp_ProductionOrderUpdate]\r\n" +
                    "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderDelete]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)\r\n" +
                    "	drop procedure [dbo].[usp_ProductionOrderDelete]\r\n" +
                    "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderDetailInsert]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)\r\n" +
                    "	drop procedure [dbo].[usp_ProductionOrderDetailInsert]\r\n" +
                    "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderDetailSelect]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)\r\n" +
                    "	drop procedure [dbo].[usp_ProductionOrderDetailSelect]\r\n" +
                    "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderDetailSelectByProductionOrderDetailId]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)\r\n" +
                    "	drop procedure [dbo].[usp_ProductionOrderDetailSelectByProductionOrderDetailId]\r\n" +
                    "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderDetailSelectByGProductionOrderId]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)\r\n" +
                    "	drop procedure [dbo].[usp_ProductionOrderDetailSelectByGProductionOrderId]\r\n" +
                    "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderDetailSelectByGProductionOrderIdTop]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)\r\n" +
                    "	drop procedure [dbo].[usp_ProductionOrderDetailSelectByGProductionOrderIdTop]\r\n" +
                    "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderDetailSelectAll]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)\r\n" +
                    "	drop procedure [dbo].[usp_ProductionOrderDetailSelectAll]\r\n" +
                    "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderDetailUpdate]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)\r\n" +
                    "	drop procedure [dbo].[usp_ProductionOrderDetailUpdate]\r\n" +
                    "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderDetailDelete]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)\r\n" +
                    "	drop procedure [dbo].[usp_ProductionOrderDetailDelete]\r\n" +
                    "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[usp_ProductionOrderDetailDeleteByGProductionOrderId]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)\r\n" +
                    "	drop procedure [dbo].[usp_ProductionOrderDetailDeleteByGProductionOrderId]";
                // Each drop is guarded by an IsProcedure check, so a name that is absent is
                // skipped without error. This list covers every procedure this method creates
                // later, plus a few names that it does not create again.
                ExecuteCommand(sqlCommand);
            }
            //------- جدول وضعیت سفارش
            sqlCommand = "CREATE TABLE [dbo].[OrderStatus](\r\n" +
                "	[OrderStatusCode] [tinyint] NOT NULL,\r\n" +
                "	[OrderStatusName] [nvarchar](50) NOT NULL,\r\n" +
                " CONSTRAINT [PK_OrderStatus] PRIMARY KEY CLUSTERED \r\n" +
                "(\r\n" +
                "	[OrderStatusCode] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            // This and the steps after it run on every call of the method, not only after a
            // rebuild. On a database that already has OrderStatus, SQL Server rejects the CREATE
            // TABLE, and each insert below repeats an existing primary key value and is rejected
            // too.
            ExecuteCommand(sqlCommand);

            // The status codes are 1, 2 and 3. Code 1 is the value that the OrderStatusCode column
            // defaults to, so that row must exist before the foreign key to OrderStatus is added.
            sqlCommand = "INSERT INTO [dbo].[OrderStatus] ([OrderStatusCode], [OrderStatusName]) VALUES (1 ,N'ثبت شده')";
            // The N prefix makes the status name an nvarchar literal, so its non-Latin text is
            // stored as written. OrderStatusName allows 50 characters.
            ExecuteCommand(sqlCommand);

            // Code 2 is a separate row. The select-all procedure redefined below uses a filter
            // value of 0 to mean every status, so 0 must never be given to a real status.
            sqlCommand = "INSERT INTO [dbo].[OrderStatus] ([OrderStatusCode], [OrderStatusName]) VALUES (2 ,N'تائید شده')";
            // This must also run before the foreign key is added. The key itself needs only code
            // 1, but orders updated to code 2 later need this row.
            ExecuteCommand(sqlCommand);

            // Code 3 completes the list that FK_ProductionOrder_OrderStatus checks against. An
            // order can carry only a code that has a row here.
            sqlCommand = "INSERT INTO [dbo].[OrderStatus] ([OrderStatusCode], [OrderStatusName]) VALUES (3 ,N'ابطال شده')";
            // With all three rows in place, this table is the full set of allowed
            // ProductionOrder.OrderStatusCode values.
            ExecuteCommand(sqlCommand);
            //------
            //------- اضافه کردن فیلدهای وضعیت و گیرنده در جدول سفارش تولید
            sqlCommand = "ALTER TABLE dbo.ProductionOrder ADD\r\n" +
                "	OrderStatusCode tinyint NOT NULL CONSTRAINT DF_ProductionOrder_OrderStatusCode DEFAULT 1,\r\n" +
                "	GirandeName nvarchar(100) NULL,\r\n" +
                "	GirandePhone nvarchar(100) NULL,\r\n" +
                "	GirandeAddress nvarchar(500) NULL";
            // Adding OrderStatusCode as NOT NULL works on a table that already has rows because
            // the DEFAULT of 1 fills them. The Girande columns are nullable, so existing orders
            // simply hold NULL there.
            ExecuteCommand(sqlCommand);
            //------
            //------- ایجاد کلید رابطه بین جدول سفارش تولید و و وضعیت سفارش
            sqlCommand = "ALTER TABLE dbo.ProductionOrder ADD CONSTRAINT\r\n" +
                "	FK_ProductionOrder_OrderStatus FOREIGN KEY\r\n" +
                "	(\r\n" +
                "	OrderStatusCode\r\n" +
                "	) REFERENCES dbo.OrderStatus\r\n" +
                "	(\r\n" +
                "	OrderStatusCode\r\n" +
                "	) ON UPDATE  NO ACTION \r\n" +
                "	 ON DELETE  NO ACTION ";
            // With NO ACTION, SQL Server rejects deleting or renumbering an OrderStatus row that
            // any order still uses. Adding the key checks existing orders too, and they pass
            // because the column default gave them code 1, which exists.
            ExecuteCommand(sqlCommand);
            //------
            //----- اضافه کردن فیلدهای ابطال در جدول سفارش
            sqlCommand = "ALTER TABLE dbo.ProductionOrder ADD\r\n" +
                "	GEbtalBy uniqueidentifier NULL,\r\n" +
                "	EbtalDate nvarchar(10) NULL";
            // Both columns are nullable, so an order carries values here only when a caller sets
            // them. EbtalDate uses the same 10-character text form as the other dates.
            ExecuteCommand(sqlCommand);
            //-------
            //------ ایجاد پروسه افزودن آیتم سفارش تولید
            sqlCommand = "CREATE PROCEDURE [dbo].[usp_ProductionOrderInsert] (\r\n" +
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
                "AS\r\n\r\n" +

                "SET NOCOUNT ON\r\n\r\n" +

                "DECLARE @GProductionOrderId uniqueidentifier\r\n" +
                "SET @GProductionOrderId = NEWID()\r\n\r\n" +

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
                ")\r\n\r\n" +

                "SELECT @GProductionOrderId AS ProductionOrderId";
            // OrderStatusCode defaults to 1 in this first definition, so callers may leave it out.
            // The value selected back is the new GUID, under the column name ProductionOrderId,
            // and not the identity integer. NEWID() is assigned before the INSERT so the procedure
            // knows the key without reading it back.
            ExecuteCommand(sqlCommand);
            //------
            //------ ایجاد پروسه مشاهده آیتم سفارش تولید با دریافت شناسه آن
            sqlCommand = "CREATE PROCEDURE [dbo].[usp_ProductionOrderSelect] (\r\n" +
                "	@GProductionOrderId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n\r\n" +

                "SET NOCOUNT ON\r\n\r\n" +

                "SELECT dbo.ProductionOrder.ProductionOrderId, dbo.ProductionOrder.GProductionOrderId, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, \r\n" +
                "        dbo.ProductionOrder.AtfNo, dbo.ProductionOrder.GSaleRequestID, dbo.ProductionOrder.GCustomerID, dbo.ProductionOrder.OrderDescription, \r\n" +
                "        dbo.ProductionOrder.GInvID, dbo.ProductionOrder.OrderCreateTypeCode, dbo.ProductionOrder.GFPCMasterID, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, \r\n" +
                "        dbo.FPCMaster.DiagramNo, dbo.FPCMaster.Title, dbo.SaleRequestMaster.SaleRequestNo, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.CreateType.CreateTypeTitle\r\n" +
                "FROM  dbo.ProductionOrder LEFT OUTER JOIN\r\n" +
                "        dbo.SaleRequestMaster ON dbo.ProductionOrder.GSaleRequestID = dbo.SaleRequestMaster.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                "        dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN\r\n" +
                "        dbo.tblInv ON dbo.ProductionOrder.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN\r\n" +
                "        dbo.CreateType ON dbo.ProductionOrder.OrderCreateTypeCode = dbo.CreateType.CreateTypeCode LEFT OUTER JOIN\r\n" +
                "        dbo.FPCMaster ON dbo.ProductionOrder.GFPCMasterID = dbo.FPCMaster.GFPCMasterID\r\n" +
                "WHERE ProductionOrder.[GProductionOrderId] = @GProductionOrderId";

            // Every join here is LEFT OUTER, so an order still comes back when its sale request,
            // customer, warehouse, create type or FPCMaster row is missing, with NULL in those
            // name columns. The GUID key means at most one row is returned.
            ExecuteCommand(sqlCommand);
            //------
            //------ ایجاد پروسه مشاهده آیتم سفارش تولید با دریافت شماره آن
            sqlCommand = "CREATE PROCEDURE [dbo].[usp_ProductionOrderSelectByProductionOrderId] (\r\n" +
                    "	@ProductionOrderId int\r\n" +
                    ")\r\n" +
                    "AS\r\n\r\n" +

                    "SET NOCOUNT ON\r\n\r\n" +

                    "SELECT     dbo.ProductionOrder.ProductionOrderId, dbo.ProductionOrder.GProductionOrderId, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, \r\n" +
                    "    dbo.ProductionOrder.AtfNo, dbo.ProductionOrder.GSaleRequestID, dbo.ProductionOrder.GCustomerID, dbo.ProductionOrder.OrderDescription, \r\n" +
                    "    dbo.ProductionOrder.GInvID, dbo.ProductionOrder.OrderCreateTypeCode, dbo.ProductionOrder.GFPCMasterID, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, \r\n" +
                    "    dbo.FPCMaster.DiagramNo, dbo.FPCMaster.Title, dbo.SaleRequestMaster.SaleRequestNo, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.CreateType.CreateTypeTitle\r\n" +
                    "FROM dbo.ProductionOrder LEFT OUTER JOIN\r\n" +
                    "    dbo.SaleRequestMaster ON dbo.ProductionOrder.GSaleRequestID = dbo.SaleRequestMaster.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblInv ON dbo.ProductionOrder.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN\r\n" +
                    "    dbo.CreateType ON dbo.ProductionOrder.OrderCreateTypeCode = dbo.CreateType.CreateTypeCode LEFT OUTER JOIN\r\n" +
                    "    dbo.FPCMaster ON dbo.ProductionOrder.GFPCMasterID = dbo.FPCMaster.GFPCMasterID\r\n" +
                    "WHERE\r\n" +
                    "	ProductionOrder.[ProductionOrderId] = @ProductionOrderId";

            // This returns the same columns as the GUID lookup but filters on the identity
            // integer. A caller holding only the displayed number can fetch the order this way.
            ExecuteCommand(sqlCommand);
            //------
            //------ ایجاد پروسه مشاهده تمام سفارشات تولید
            sqlCommand = "CREATE PROCEDURE [dbo].[usp_ProductionOrderSelectAll] AS\r\n\r\n" +

                "SET NOCOUNT ON\r\n\r\n" +

                "SELECT dbo.ProductionOrder.ProductionOrderId, dbo.ProductionOrder.GProductionOrderId, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, \r\n" +
                "    dbo.ProductionOrder.AtfNo, dbo.ProductionOrder.GSaleRequestID, dbo.ProductionOrder.GCustomerID, dbo.ProductionOrder.OrderDescription, \r\n" +
                "    dbo.ProductionOrder.GInvID, dbo.ProductionOrder.OrderCreateTypeCode, dbo.ProductionOrder.GFPCMasterID, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, \r\n" +
                "    dbo.FPCMaster.DiagramNo, dbo.FPCMaster.Title, dbo.SaleRequestMaster.SaleRequestNo, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.CreateType.CreateTypeTitle\r\n" +
                "FROM  dbo.ProductionOrder LEFT OUTER JOIN\r\n" +
                "    dbo.SaleRequestMaster ON dbo.ProductionOrder.GSaleRequestID = dbo.SaleRequestMaster.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                "    dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN\r\n" +
                "    dbo.tblInv ON dbo.ProductionOrder.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN\r\n" +
                "    dbo.CreateType ON dbo.ProductionOrder.OrderCreateTypeCode = dbo.CreateType.CreateTypeCode LEFT OUTER JOIN\r\n" +
                "    dbo.FPCMaster ON dbo.ProductionOrder.GFPCMasterID = dbo.FPCMaster.GFPCMasterID";

            // This first version has no parameter and returns every order. The ALTER further down
            // adds a required status filter and changes that contract.
            ExecuteCommand(sqlCommand);
            //------
            //------ ایجاد پروسه ویرایش سفارش تولید
            sqlCommand = "CREATE PROCEDURE [dbo].[usp_ProductionOrderUpdate] (\r\n" +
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
                "AS\r\n\r\n" +

                "SET NOCOUNT ON\r\n\r\n" +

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
            // This first version leaves OrderStatusCode unchanged. An unknown GUID matches no row,
            // and the procedure returns without an error.
            ExecuteCommand(sqlCommand);
            //------
            //------ ایجاد پروسه حذف سفارش تولید
            sqlCommand =    "CREATE PROCEDURE [dbo].[usp_ProductionOrderDelete] (\r\n" +
                    "	@GProductionOrderId uniqueidentifier\r\n" +
                    ")\r\n" +
                    "AS\r\n\r\n" +

                    "SET NOCOUNT ON\r\n\r\n" +

                    "DELETE FROM\r\n" +
                    "	[ProductionOrder]\r\n" +
                    "WHERE\r\n" +
                    "	[GProductionOrderId] = @GProductionOrderId";
            // Nothing here touches ProductionOrderDetail directly, so removing the lines depends
            // entirely on the cascade foreign key. That key exists only when the rebuild block has
            // run or the key was already there.
            ExecuteCommand(sqlCommand);
            //------
            //------&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&
            //------ قسمت جزئیات سفارش تولید
            //------ ایجاد پروسه افزودن سفارش تولید
           
                sqlCommand = "ALTER TABLE dbo.ProductionOrderDetail ADD GProductionID uniqueidentifier NULL";
                // GProductionID must exist before the detail insert below is created, because that
                // procedure names the column and the table already exists. The same ADD is sent
                // again further down, and there it is rejected because the column is already
                // present.
                ExecuteCommand(sqlCommand);

                // All seven parameters are required in this first version. The new line GUID is
                // generated inside the procedure and returned under the name
                // ProductionOrderDetailId.
                sqlCommand = "CREATE PROCEDURE [dbo].[usp_ProductionOrderDetailInsert] (\r\n" +
                    "	@GProductionOrderId uniqueidentifier,\r\n" +
                    "	@GKalaID uniqueidentifier,\r\n" +
                    "	@OrderAmount decimal(20, 8),\r\n" +
                    "	@OrderDetailDesc nvarchar(500),\r\n" +
                    "	@OrderTahvilDate nvarchar(10),\r\n" +
                    "	@ProductionOrderStatusCode tinyint,\r\n" +
                    "    @GProductionID uniqueidentifier\r\n" +
                    ")\r\n" +
                    "AS\r\n\r\n" +

                    "SET NOCOUNT ON\r\n\r\n" +

                    "DECLARE @GProductionOrderDetailID uniqueidentifier\r\n" +
                    "SET @GProductionOrderDetailID = NEWID()\r\n\r\n" +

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
                    ")\r\n\r\n" +

                    "SELECT @GProductionOrderDetailID AS ProductionOrderDetailId";

                // From here on the detail procedures are created in the same order as their drops
                // in the rebuild list.
                ExecuteCommand(sqlCommand);
                //------
                //------ ایجاد پروسه مشاهده سفارش تولید با دریافت  شناسه آن
                sqlCommand = "CREATE PROCEDURE [dbo].[usp_ProductionOrderDetailSelect] (\r\n" +
                    "	@GProductionOrderDetailID uniqueidentifier\r\n" +
                    ")\r\n" +
                    "AS\r\n\r\n" +

                    "SET NOCOUNT ON\r\n\r\n" +

                    "SELECT  POD.ProductionOrderDetailId, POD.GProductionOrderDetailID, POD.GProductionOrderId, POD.GKalaID, POD.OrderAmount, POD.OrderDetailDesc, \r\n" +
                    "        POD.OrderTahvilDate, POD.ProductionOrderStatusCode, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, PODS.ProductionOrderStatusName, \r\n" +
                    "        POD.GProductionID, dbo.Production.ProductionNo, dbo.Production.ProductionDate\r\n" +
                    "FROM  dbo.ProductionOrderDetail AS POD LEFT OUTER JOIN\r\n" +
                    "        dbo.Production ON POD.GProductionID = dbo.Production.GProductionId LEFT OUTER JOIN\r\n" +
                    "        dbo.tblKala ON POD.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN\r\n" +
                    "        dbo.ProductionOrderStatus AS PODS ON POD.ProductionOrderStatusCode = PODS.ProductionOrderStatusCode\r\n" +
                    "WHERE [GProductionOrderDetailID] = @GProductionOrderDetailID";

                // The status name comes from ProductionOrderStatus, which is a different table
                // from the OrderStatus table created above for order headers. LEFT joins keep a
                // line whose goods, production or status row is missing.
                ExecuteCommand(sqlCommand);
                //------
                //------ ایجاد پروسه مشاهده سفارش تولید با دریافت شناسه سفارش تولید
                sqlCommand = "CREATE PROCEDURE [dbo].[usp_ProductionOrderDetailSelectByGProductionOrderId] (\r\n" +
                    "	@GProductionOrderId uniqueidentifier\r\n" +
                    ")\r\n" +
                    "AS\r\n\r\n" +

                    "SET NOCOUNT ON\r\n\r\n" +

                    "SELECT  POD.ProductionOrderDetailId, POD.GProductionOrderDetailID, POD.GProductionOrderId, POD.GKalaID, POD.OrderAmount, POD.OrderDetailDesc, \r\n" +
                    "        POD.OrderTahvilDate, POD.ProductionOrderStatusCode, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, PODS.ProductionOrderStatusName, \r\n" +
                    "        POD.GProductionID, dbo.Production.ProductionNo, dbo.Production.ProductionDate\r\n" +
                    "FROM  dbo.ProductionOrderDetail AS POD LEFT OUTER JOIN\r\n" +
                    "        dbo.Production ON POD.GProductionID = dbo.Production.GProductionId LEFT OUTER JOIN\r\n" +
                    "        dbo.tblKala ON POD.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN\r\n" +
                    "        dbo.ProductionOrderStatus AS PODS ON POD.ProductionOrderStatusCode = PODS.ProductionOrderStatusCode\r\n" +
                    "WHERE POD.[GProductionOrderId] = @GProductionOrderId";

                // This returns every line of one order, or an empty result when the order has no
                // lines. The columns are the same as the single-line lookup, so both can fill the
                // same shape of result.
                ExecuteCommand(sqlCommand);
                //------
                //------ ایجاد پروسه مشاهده یک سطر از سفارش تولید با دریافت شناسه سفارش تولید
                sqlCommand = "CREATE PROCEDURE [dbo].[usp_ProductionOrderDetailSelectByGProductionOrderIdTop] (\r\n" +
                    "	@GProductionOrderId uniqueidentifier\r\n" +
                    ")\r\n" +
                    "AS\r\n\r\n" +

                    "SET NOCOUNT ON\r\n\r\n" +

                    "SELECT Top 1 1 \r\n" +
                    "FROM\r\n" +
                    "	[ProductionOrderDetail]\r\n" +
                    "WHERE\r\n" +
                    "	[GProductionOrderId] = @GProductionOrderId";

                // SELECT TOP 1 1 returns a single row holding the constant 1 when the order has at
                // least one line, and no rows otherwise. Callers test whether a result row exists,
                // not what it holds.
                ExecuteCommand(sqlCommand);
                //------
                //------ ایجاد پروسه مشاهده جزئیات تمام سفارشات تولید
                sqlCommand = "CREATE PROCEDURE [dbo].[usp_ProductionOrderDetailSelectAll] AS\r\n\r\n" +

                    "SET NOCOUNT ON\r\n\r\n" +

                    "SELECT  POD.ProductionOrderDetailId, POD.GProductionOrderDetailID, POD.GProductionOrderId, POD.GKalaID, POD.OrderAmount, POD.OrderDetailDesc, \r\n" +
                    "        POD.OrderTahvilDate, POD.ProductionOrderStatusCode, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, PODS.ProductionOrderStatusName, \r\n" +
                    "        POD.GProductionID, dbo.Production.ProductionNo, dbo.Production.ProductionDate\r\n" +
                    "FROM  dbo.ProductionOrderDetail AS POD LEFT OUTER JOIN\r\n" +
                    "        dbo.Production ON POD.GProductionID = dbo.Production.GProductionId LEFT OUTER JOIN\r\n" +
                    "        dbo.tblKala ON POD.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN\r\n" +
                    "        dbo.ProductionOrderStatus AS PODS ON POD.ProductionOrderStatusCode = PODS.ProductionOrderStatusCode";

                // This has no filter, so it returns every line of every order together with the
                // same joined names as the per-order query.
                ExecuteCommand(sqlCommand);
            //------
            //------ ایجاد پروسه حذف سفارش تولید
                sqlCommand = "CREATE PROCEDURE [dbo].[usp_ProductionOrderDetailDelete] (\r\n" +
                    "	@GProductionOrderDetailID uniqueidentifier\r\n" +
                    ")\r\n" +
                    "AS\r\n\r\n" +

                    "SET NOCOUNT ON\r\n\r\n" +

                    "DELETE FROM\r\n" +
                    "	[ProductionOrderDetail]\r\n" +
                    "WHERE\r\n" +
                    "	[GProductionOrderDetailID] = @GProductionOrderDetailID";

                // This deletes one line by its GUID and leaves the header and the other lines of
                // that order in place.
                ExecuteCommand(sqlCommand);
                //------
                //------ ایجاد پروسه حذف سفارشات تولید با دریافت شناسه سفارش تولید
                sqlCommand = "CREATE PROCEDURE [dbo].[usp_ProductionOrderDetailDeleteByGProductionOrderId] (\r\n" +
                    "	@GProductionOrderId uniqueidentifier\r\n" +
                    ")\r\n" +
                    "AS\r\n\r\n" +

                    "SET NOCOUNT ON\r\n\r\n" +

                    "DELETE FROM\r\n" +
                    "	[ProductionOrderDetail]\r\n" +
                    "WHERE\r\n" +
                    "	[GProductionOrderId] = @GProductionOrderId";

                // This removes every line of an order but keeps the header. Deleting the header
                // instead removes the lines through the cascade key.
                ExecuteCommand(sqlCommand);
            //------
            //------- فیلدهای ایجاد کننده سفارش
            sqlCommand = "ALTER TABLE dbo.ProductionOrder ADD\r\n" +
                "	GCreatedBy uniqueidentifier NULL,\r\n" +
                "	CreatedDate nvarchar(10) NULL,\r\n" +
                "	GLastUpdatedBy uniqueidentifier NULL,\r\n" +
                "	LastUpdateDate nvarchar(10) NULL,\r\n" +
                "	GOkBy uniqueidentifier NULL,\r\n" +
                "	OkDate nvarchar(10) NULL,\r\n" +
                "	GReturnOkBy uniqueidentifier NULL,\r\n" +
                "	ReturnOkDate nvarchar(10) NULL,\r\n" +
                "    OrderTypeCode tinyint NULL";
            // All these columns are nullable, so the ADD works on a table that already holds
            // orders. The user columns hold GUIDs that the redefined select procedures match
            // against TUA_User.GuCode, and the dates are 10-character text.
            ExecuteCommand(sqlCommand);
            //------
            //------- فیلدهای مرکز هزینه و واحد عملیاتی سفارش
            sqlCommand = "ALTER TABLE dbo.ProductionOrder ADD\r\n" +
                "	CenterProjectId1 uniqueidentifier NULL,\r\n" +
                "	CenterProjectId2 uniqueidentifier NULL,\r\n" +
                "	MasrafUnitId uniqueidentifier NULL";
            // These columns must exist before the ALTER PROCEDURE batches below, which read and
            // write them.
            ExecuteCommand(sqlCommand);
            //------
            //------ ایجاد پروسه افزودن آیتم سفارش تولید
            sqlCommand = "ALTER PROCEDURE [dbo].[usp_ProductionOrderInsert] (\r\n" +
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
                "AS\r\n\r\n" +

                "SET NOCOUNT ON\r\n\r\n" +

                "DECLARE @GProductionOrderId uniqueidentifier\r\n" +
                "SET @GProductionOrderId = NEWID()\r\n\r\n" +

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
                "	[MasrafUnitId] \r\n" +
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
                ")\r\n\r\n" +

                "SELECT @GProductionOrderId AS ProductionOrderId";
            // OrderStatusCode loses its default of 1 here. Callers must now pass it along with the
            // other 23 parameters that have no default, and only the last three may be left out.
            // An explicit NULL for OrderStatusCode is rejected by the NOT NULL column, because a
            // supplied NULL overrides the column default.
            ExecuteCommand(sqlCommand);
            //------
            //------ ایجاد پروسه مشاهده آیتم سفارش تولید با دریافت شناسه آن
            sqlCommand = "ALTER PROCEDURE [dbo].[usp_ProductionOrderSelect] (\r\n" +
                "	@GProductionOrderId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n\r\n" +

                "SET NOCOUNT ON\r\n\r\n" +

                "SELECT dbo.ProductionOrder.ProductionOrderId, dbo.ProductionOrder.GProductionOrderId, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, \r\n" +
                "    dbo.ProductionOrder.AtfNo, dbo.ProductionOrder.GSaleRequestID, dbo.ProductionOrder.GCustomerID, dbo.ProductionOrder.OrderDescription, \r\n" +
                "    dbo.ProductionOrder.OrderTypeCode, dbo.ProductionOrder.GInvID, dbo.ProductionOrder.OrderCreateTypeCode, dbo.ProductionOrder.GFPCMasterID, \r\n" +
                "    dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.FPCMaster.DiagramNo, dbo.FPCMaster.Title, Sr.SaleRequestNo, dbo.tblInv.InvCode, \r\n" +
                "    dbo.tblInv.InvName, dbo.CreateType.CreateTypeTitle, dbo.ProductionOrder.OrderStatusCode, dbo.ProductionOrder.GirandeName, dbo.ProductionOrder.GirandePhone,\r\n" +
                "    dbo.ProductionOrder.GirandeAddress, dbo.OrderStatus.OrderStatusName, dbo.ProductionOrder.GCreatedBy, dbo.ProductionOrder.CreatedDate, \r\n" +
                "    dbo.ProductionOrder.GLastUpdatedBy, dbo.ProductionOrder.LastUpdateDate, dbo.ProductionOrder.GOkBy, dbo.ProductionOrder.OkDate, dbo.ProductionOrder.GReturnOkBy, \r\n" +
                "    dbo.ProductionOrder.ReturnOkDate, TUA_User_4.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, TUA_User_2.uName AS OkByName, \r\n" +
                "    TUA_User_3.uName AS ReturnOkByName, dbo.ProductionOrder.GEbtalBy, dbo.ProductionOrder.EbtalDate, dbo.TUA_User.uName AS EbtalByName, Sr.SaleRequestNo, \r\n" +
                "	Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, \r\n" +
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

            // OrderStatus is joined with INNER JOIN while every other table is LEFT. An order
            // appears only if its status code has an OrderStatus row, which the foreign key
            // ensures. TUA_User is joined five times under different aliases, one for each user
            // column, to return each user's uName.
            ExecuteCommand(sqlCommand);
            //------
            //------ ایجاد پروسه مشاهده تمام سفارشات تولید
            sqlCommand = "ALTER PROCEDURE [dbo].[usp_ProductionOrderSelectAll] \r\n" +
                "(\r\n" +
                "    @OrderStatusCode tinyint\r\n" +
                ")\r\n" +
                "AS\r\n\r\n" +

                "SET NOCOUNT ON\r\n\r\n" +

                "SELECT dbo.ProductionOrder.ProductionOrderId, dbo.ProductionOrder.GProductionOrderId, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, \r\n" +
                "    dbo.ProductionOrder.AtfNo, dbo.ProductionOrder.GSaleRequestID, dbo.ProductionOrder.GCustomerID, dbo.ProductionOrder.OrderDescription, \r\n" +
                "    dbo.ProductionOrder.OrderTypeCode, dbo.ProductionOrder.GInvID, dbo.ProductionOrder.OrderCreateTypeCode, dbo.ProductionOrder.GFPCMasterID, \r\n" +
                "    dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.FPCMaster.DiagramNo, dbo.FPCMaster.Title, Sr.SaleRequestNo, dbo.tblInv.InvCode, \r\n" +
                "    dbo.tblInv.InvName, dbo.CreateType.CreateTypeTitle, dbo.ProductionOrder.OrderStatusCode, dbo.ProductionOrder.GirandeName, dbo.ProductionOrder.GirandePhone,\r\n" +
                "    dbo.ProductionOrder.GirandeAddress, dbo.OrderStatus.OrderStatusName, dbo.ProductionOrder.GCreatedBy, dbo.ProductionOrder.CreatedDate, \r\n" +
                "    dbo.ProductionOrder.GLastUpdatedBy, dbo.ProductionOrder.LastUpdateDate, dbo.ProductionOrder.GOkBy, dbo.ProductionOrder.OkDate, dbo.ProductionOrder.GReturnOkBy, \r\n" +
                "    dbo.ProductionOrder.ReturnOkDate, TUA_User_4.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, TUA_User_2.uName AS OkByName, \r\n" +
                "    TUA_User_3.uName AS ReturnOkByName, dbo.ProductionOrder.GEbtalBy, dbo.ProductionOrder.EbtalDate, dbo.TUA_User.uName AS EbtalByName, Sr.SaleRequestNo, \r\n" +
                "	Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, \r\n" +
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

            // @OrderStatusCode is now required. A value of 0 returns every order, because no
            // status row uses 0 and the OR makes the filter true for every row. Any other value
            // returns only orders with that code. For example, 3 returns only orders whose
            // OrderStatusCode is 3.
            ExecuteCommand(sqlCommand);
            //------
            //------ ایجاد پروسه ویرایش سفارش تولید
            sqlCommand = "ALTER PROCEDURE [dbo].[usp_ProductionOrderUpdate] \r\n" +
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
                "AS\r\n\r\n" +

                "SET NOCOUNT ON\r\n\r\n" +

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
            // Every column is overwritten, including the creation and approval fields. A caller
            // must pass the stored values for anything it does not mean to change. For example,
            // passing NULL for GCreatedBy clears it. Leaving out the three trailing parameters
            // also sets those columns to NULL.
            ExecuteCommand(sqlCommand);
            //------
            //------- فیلد خروجی تولید
            sqlCommand = "ALTER TABLE dbo.ProductionOrderDetail ADD GProductionID uniqueidentifier NULL";
            // The first ADD of this column in this method already ran before the detail insert was
            // created. When it succeeded, this repeat is rejected because the column exists, and
            // the steps below still run.
            ExecuteCommand(sqlCommand);
            //------
            //------- فیلدهای درخواست فروش و واحد عملیاتی
            sqlCommand = "ALTER TABLE dbo.ProductionOrderDetail ADD\r\n" +
                "	[GSaleRequestID] uniqueidentifier NULL,\r\n" +
                "	CenterProjectId1 uniqueidentifier NULL,\r\n" +
                "	CenterProjectId2 uniqueidentifier NULL,\r\n" +
                "	MasrafUnitId uniqueidentifier NULL";
            // All four link columns are nullable, so existing lines keep NULL until a caller sets
            // them. They must exist before the detail procedures are redefined below.
            ExecuteCommand(sqlCommand);
            // This sets OrderAmount to decimal(20, 8), the same type the create statement used.
            // Values keep up to 8 decimal places and up to 12 digits before the point.
            sqlCommand = "ALTER TABLE ProductionOrderDetail ALTER COLUMN OrderAmount decimal(20, 8) NOT NULL";
            ExecuteCommand(sqlCommand);
            //------ ایجاد پروسه افزودن سفارش تولید
            sqlCommand = "ALTER PROCEDURE [dbo].[usp_ProductionOrderDetailInsert] \r\n" +
                "(\r\n" +
                "	@GProductionOrderId uniqueidentifier,\r\n" +
                "	@GKalaID uniqueidentifier,\r\n" +
                "	@OrderAmount decimal(20, 8),\r\n" +
                "	@OrderDetailDesc nvarchar(500),\r\n" +
                "	@OrderTahvilDate nvarchar(10),\r\n" +
                "	@ProductionOrderStatusCode tinyint,\r\n" +
                "    @GProductionID uniqueidentifier,\r\n" +
                "    @GSaleRequestID uniqueidentifier = NULL,\r\n" +
                "	@CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                "	@CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                "	@MasrafUnitId uniqueidentifier = NULL\r\n" +
                ")\r\n" +
                "AS\r\n\r\n" +

                "SET NOCOUNT ON\r\n\r\n" +

                "DECLARE @GProductionOrderDetailID uniqueidentifier\r\n" +
                "SET @GProductionOrderDetailID = NEWID()\r\n\r\n" +

                "INSERT INTO [ProductionOrderDetail] (\r\n" +
                "	[GProductionOrderDetailID],\r\n" +
                "	[GProductionOrderId],\r\n" +
                "    [GProductionID],\r\n" +
                "	[GKalaID],\r\n" +
                "	[OrderAmount],\r\n" +
                "	[OrderDetailDesc],\r\n" +
                "	[OrderTahvilDate],\r\n" +
                "	[ProductionOrderStatusCode],\r\n" +
                "    [GSaleRequestID],\r\n" +
                "	[CenterProjectId1],\r\n" +
                "	[CenterProjectId2],\r\n" +
                "	[MasrafUnitId]\r\n" +
                ") VALUES (\r\n" +
                "	@GProductionOrderDetailID,\r\n" +
                "	@GProductionOrderId,\r\n" +
                "    @GProductionID,\r\n" +
                "	@GKalaID,\r\n" +
                "	@OrderAmount,\r\n" +
                "	@OrderDetailDesc,\r\n" +
                "	@OrderTahvilDate,\r\n" +
                "	@ProductionOrderStatusCode,\r\n" +
                "    @GSaleRequestID,\r\n" +
                "	@CenterProjectId1,\r\n" +
                "	@CenterProjectId2,\r\n" +
                "	@MasrafUnitId\r\n" +
                ")\r\n\r\n" +

                "SELECT @GProductionOrderDetailID AS ProductionOrderDetailId";
            // The four new parameters default to NULL, so a caller that passes only the seven
            // earlier arguments still inserts a line, with no links. The returned value is still
            // the new line GUID under the name ProductionOrderDetailId.
            ExecuteCommand(sqlCommand);
            //------
            //------ ایجاد پروسه مشاهده سفارش تولید با دریافت  شناسه آن
            sqlCommand = "ALTER PROCEDURE [dbo].[usp_ProductionOrderDetailSelect] \r\n" +
                "(\r\n" +
                "	@GProductionOrderDetailID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n\r\n" +

                "SET NOCOUNT ON\r\n\r\n" +

                "SELECT  POD.ProductionOrderDetailId, POD.GProductionOrderDetailID, POD.GProductionOrderId, POD.GKalaID, POD.OrderAmount, POD.OrderDetailDesc, \r\n" +
                "    POD.OrderTahvilDate, POD.ProductionOrderStatusCode, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, PODS.ProductionOrderStatusName, \r\n" +
                "    POD.GProductionID, dbo.Production.ProductionNo, dbo.Production.ProductionDate, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, \r\n" +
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
            // This adds the sale-request, cost-centre and consumption-unit names through LEFT
            // joins, so a line without those links still returns with NULL names. The raw link
            // GUIDs are returned too, so a caller can write them back unchanged.
            ExecuteCommand(sqlCommand);
            //------
            //------ ایجاد پروسه مشاهده سفارش تولید با دریافت شناسه سفارش تولید
            sqlCommand = "ALTER PROCEDURE [dbo].[usp_ProductionOrderDetailSelectByGProductionOrderId] (\r\n" +
                "	@GProductionOrderId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n\r\n" +

                "SET NOCOUNT ON\r\n\r\n" +

                "SELECT  POD.ProductionOrderDetailId, POD.GProductionOrderDetailID, POD.GProductionOrderId, POD.GKalaID, POD.OrderAmount, POD.OrderDetailDesc, \r\n" +
                "    POD.OrderTahvilDate, POD.ProductionOrderStatusCode, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, PODS.ProductionOrderStatusName, \r\n" +
                "    POD.GProductionID, dbo.Production.ProductionNo, dbo.Production.ProductionDate, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, \r\n" +
                "    Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName,\r\n" +
                "	POD.GSaleRequestID, POD.CenterProjectId1, POD.CenterProjectId2, POD.MasrafUnitId, ISNULL(ProductedAmount, 0) AS ProductedAmount\r\n" +
                "FROM  dbo.ProductionOrderDetail AS POD LEFT OUTER JOIN\r\n" +
                "    dbo.Production ON POD.GProductionID = dbo.Production.GProductionId LEFT OUTER JOIN\r\n" +
                "    dbo.tblKala ON POD.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN\r\n" +
                "    dbo.ProductionOrderStatus AS PODS ON POD.ProductionOrderStatusCode = PODS.ProductionOrderStatusCode LEFT OUTER JOIN\r\n" +
                "    dbo.View_SaleRequestMaster AS Sr ON POD.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                "    dbo.View_CenterProjects AS Vcp1 ON POD.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                "    dbo.View_CenterProjects AS Vcp2 ON POD.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                "    dbo.MasrafUnit AS Mu ON POD.MasrafUnitId = Mu.MasrafUnitId OUTER APPLY \r\n"+
                "	(SELECT SUM(Amount) AS ProductedAmount FROM Production WHERE GProductionOrderId = POD.GProductionOrderId AND GProductId = POD.GKalaID) AS Prd\r\n" +
                "WHERE POD.[GProductionOrderId] = @GProductionOrderId";

            // OUTER APPLY sums Production.Amount over productions that share the line's order and
            // whose GProductId equals the line's GKalaID. For example, productions of 30 and 45
            // give a ProductedAmount of 75. SUM over no rows gives NULL, which ISNULL turns into
            // 0. Two lines of one order with the same goods each show the same full total.
            ExecuteCommand(sqlCommand);
            //------
        }
    }
}
