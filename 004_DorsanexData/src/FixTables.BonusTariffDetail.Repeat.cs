/*
 * Builds part of the bonus tariff schema by sending fixed T-SQL text through ExecuteCommand. Each
 * private method creates one table, adds its defaults, keys or seed rows, and then creates the
 * stored procedures that insert, list and delete its rows. The methods share no fields, but their
 * order matters in the database. The receipt-type and sale-type link tables need BonusTariff to
 * exist for their foreign keys, and BonusTariffToCustomer builds an index on
 * BonusTariffToTypeSale, so BonusTariffToTypeSale must run before it. Each procedure goes in its
 * own call because CREATE PROCEDURE must be the first statement of its batch.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Sets up the link between a bonus tariff and receipt type codes: one table, its default
        /// and foreign key, then the insert, select and delete procedures, in that order.
        /// </summary>
        private void BonusTariffToReceiptType()
        {
            // The clustered key is a GUID per link row. No unique constraint covers the tariff and
            // code pair, so the same pair can be stored twice. ReceiptTypeCode is a nullable
            // tinyint, so it holds 0 to 255 or NULL.
            string zCmd = "CREATE TABLE [dbo].[BonusTariffToReceiptType](\r\n"
                + "\t[BonusTariffToReceiptTypeId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n"
                + "\t[GBonusTariffId] [uniqueidentifier] NOT NULL,\r\n"
                + "\t[ReceiptTypeCode] [tinyint] NULL,\r\n"
                + " CONSTRAINT [PK_BonusTariffToReceiptType] PRIMARY KEY CLUSTERED\r\n"
                + "(\r\n"
                + "\t[BonusTariffToReceiptTypeId] ASC\r\n"
                + ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n"
                + ") ON [PRIMARY]";
            this.ExecuteCommand(zCmd);
            // Three ALTER statements share one batch. The default fills the key only for inserts
            // that omit it. WITH CHECK validates existing rows, which are none on a new table, and
            // the constraint is then trusted. The foreign key has no ON DELETE action, so a
            // BonusTariff row cannot be deleted while link rows still point at it.
            zCmd = "ALTER TABLE [dbo].[BonusTariffToReceiptType] ADD  CONSTRAINT [DF_BonusTariffToReceiptType_BonusTariffToReceiptTypeId]  DEFAULT (newid()) FOR [BonusTariffToReceiptTypeId]\r\n"
                + "ALTER TABLE [dbo].[BonusTariffToReceiptType]  WITH CHECK ADD  CONSTRAINT [FK_BonusTariffToReceiptType_BonusTariff] FOREIGN KEY([GBonusTariffId])\r\n"
                + "REFERENCES [dbo].[BonusTariff] ([GBonusTariffId])\r\n"
                + "ALTER TABLE [dbo].[BonusTariffToReceiptType] CHECK CONSTRAINT [FK_BonusTariffToReceiptType_BonusTariff]";
            this.ExecuteCommand(zCmd);

            // The procedure generates the GUID itself rather than relying on the column default,
            // so it can hand the new key back in its final SELECT. SET NOCOUNT ON suppresses the
            // rows-affected message, which leaves that one-row result as the output.
            zCmd = "CREATE PROCEDURE [dbo].[usp_BonusTariffToReceiptTypeInsert]\r\n"
                + "(\r\n"
                + "\t@GBonusTariffId uniqueidentifier,\r\n"
                + "\t@ReceiptTypeCode tinyint\r\n"
                + ")\r\n"
                + "AS\r\n"
                + "SET NOCOUNT ON\r\n"
                + "DECLARE @BonusTariffToReceiptTypeId uniqueidentifier\r\n"
                + "SET @BonusTariffToReceiptTypeId = NEWID()\r\n"
                + "INSERT INTO [BonusTariffToReceiptType] (\r\n"
                + "\t[BonusTariffToReceiptTypeId],\r\n"
                + "\t[GBonusTariffId],\r\n"
                + "\t[ReceiptTypeCode]\r\n"
                + ") VALUES (\r\n"
                + "\t@BonusTariffToReceiptTypeId,\r\n"
                + "\t@GBonusTariffId,\r\n"
                + "\t@ReceiptTypeCode\r\n"
                + ")\r\n"
                + "SELECT @BonusTariffToReceiptTypeId AS BonusTariffToReceiptTypeId";
            this.ExecuteCommand(zCmd);

            // Because of the INNER JOIN, a link row appears only when its code matches a
            // ReceiptType row. For example, a row stored with ReceiptTypeCode NULL, or with a code
            // of 7 that has no ReceiptType entry, is left out of the result. Name resolution for
            // ReceiptType happens when the procedure runs.
            zCmd = "CREATE PROCEDURE [dbo].[usp_BonusTariffToReceiptTypeSelectByGBonusTariffId]\r\n"
                + "(\r\n"
                + "\t@GBonusTariffId uniqueidentifier\r\n"
                + ")\r\n"
                + "AS\r\n"
                + "SET NOCOUNT ON\r\n"
                + "SELECT Bt.BonusTariffToReceiptTypeId, Bt.GBonusTariffId, Bt.ReceiptTypeCode, Rt.ReceiptTypeName\r\n"
                + "FROM   dbo.BonusTariffToReceiptType AS Bt INNER JOIN dbo.ReceiptType AS Rt ON Bt.ReceiptTypeCode = Rt.ReceiptTypeCode\r\n"
                + "WHERE [GBonusTariffId] = @GBonusTariffId";
            this.ExecuteCommand(zCmd);

            // Removes every receipt-type link of one tariff. Because of the foreign key above,
            // this has to run before the parent BonusTariff row is deleted.
            zCmd = "CREATE PROCEDURE [dbo].[usp_BonusTariffToReceiptTypeDeleteByGBonusTariffId]\r\n"
                + "(\r\n"
                + "\t@GBonusTariffId uniqueidentifier\r\n"
                + ")\r\n"
                + "AS\r\n"
                + "SET NOCOUNT ON\r\n"
                + "DELETE FROM [BonusTariffToReceiptType]\r\n"
                + "WHERE [GBonusTariffId] = @GBonusTariffId";
            this.ExecuteCommand(zCmd);
        }

        /// <summary>
        /// Same pattern as the receipt-type link. Here TypeSaleCode is NOT NULL, so every row
        /// carries a code from 0 to 255.
        /// </summary>
        private void BonusTariffToTypeSale()
        {

            string zCmd = "CREATE TABLE [dbo].[BonusTariffToTypeSale](\r\n"
                + "\t[BonusTariffToTypeSaleId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n"
                + "\t[GBonusTariffId] [uniqueidentifier] NOT NULL,\r\n"
                + "\t[TypeSaleCode] [tinyint] NOT NULL,\r\n"
                + " CONSTRAINT [PK_BonusTariffToTypeSale] PRIMARY KEY CLUSTERED\r\n"
                + "(\r\n"
                + "\t[BonusTariffToTypeSaleId] ASC\r\n"
                + ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n"
                + ") ON [PRIMARY]";
            this.ExecuteCommand(zCmd);
            // Adds the GUID default and a checked foreign key to BonusTariff with no delete
            // action. Removing a tariff therefore first needs
            // usp_BonusTariffToTypeSaleDeleteByGBonusTariffId.
            zCmd = "ALTER TABLE [dbo].[BonusTariffToTypeSale] ADD  CONSTRAINT [DF_BonusTariffToTypeSale_BonusTariffToTypeSaleId]  DEFAULT (newid()) FOR [BonusTariffToTypeSaleId]\r\n"
                + "ALTER TABLE [dbo].[BonusTariffToTypeSale]  WITH CHECK ADD  CONSTRAINT [FK_BonusTariffToTypeSale_BonusTariff] FOREIGN KEY([GBonusTariffId])\r\n"
                + "REFERENCES [dbo].[BonusTariff] ([GBonusTariffId])\r\n"
                + "ALTER TABLE [dbo].[BonusTariffToTypeSale] CHECK CONSTRAINT [FK_BonusTariffToTypeSale_BonusTariff]";
            this.ExecuteCommand(zCmd);

            // Returns the GUID it generated. Once BonusTariffToCustomer has added the unique index
            // with IGNORE_DUP_KEY on this table, inserting an existing tariff and code pair stores
            // nothing, yet the call still returns a fresh GUID.
            zCmd = "CREATE PROCEDURE [dbo].[usp_BonusTariffToTypeSaleInsert]\r\n"
                + "(\r\n"
                + "\t@GBonusTariffId uniqueidentifier,\r\n"
                + "\t@TypeSaleCode tinyint\r\n"
                + ")\r\n"
                + "AS\r\n"
                + "SET NOCOUNT ON\r\n"
                + "DECLARE @BonusTariffToTypeSaleId uniqueidentifier\r\n"
                + "SET @BonusTariffToTypeSaleId = NEWID()\r\n"
                + "INSERT INTO [BonusTariffToTypeSale] (\r\n"
                + "\t[BonusTariffToTypeSaleId],\r\n"
                + "\t[GBonusTariffId],\r\n"
                + "\t[TypeSaleCode]\r\n"
                + ") VALUES (\r\n"
                + "\t@BonusTariffToTypeSaleId,\r\n"
                + "\t@GBonusTariffId,\r\n"
                + "\t@TypeSaleCode\r\n"
                + ")\r\n"
                + "SELECT @BonusTariffToTypeSaleId AS BonusTariffToTypeSaleId";
            this.ExecuteCommand(zCmd);

            // Because of the INNER JOIN, a link whose TypeSaleCode has no TypeSale row is left
            // out, so the row count can be lower than the number of stored links.
            zCmd = "CREATE PROCEDURE [dbo].[usp_BonusTariffToTypeSaleSelectByGBonusTariffId]\r\n"
                + "(\r\n"
                + "\t@GBonusTariffId uniqueidentifier\r\n"
                + ")\r\n"
                + "AS\r\n"
                + "SET NOCOUNT ON\r\n"
                + "SELECT Bts.BonusTariffToTypeSaleId, Bts.GBonusTariffId, Bts.TypeSaleCode, Ts.TypeSaleName\r\n"
                + "FROM   dbo.BonusTariffToTypeSale AS Bts INNER JOIN dbo.TypeSale AS Ts ON Bts.TypeSaleCode = Ts.TypeSaleCode\r\n"
                + "WHERE [GBonusTariffId] = @GBonusTariffId";
            this.ExecuteCommand(zCmd);

            // Deletes all sale-type links of a tariff in one statement. A tariff with no links
            // deletes zero rows without error.
            zCmd = "CREATE PROCEDURE [dbo].[usp_BonusTariffToTypeSaleDeleteByGBonusTariffId]\r\n"
                + "(\r\n"
                + "\t@GBonusTariffId uniqueidentifier\r\n"
                + ")\r\n"
                + "AS\r\n"
                + "SET NOCOUNT ON\r\n"
                + "DELETE FROM [BonusTariffToTypeSale] WHERE [GBonusTariffId] = @GBonusTariffId";
            this.ExecuteCommand(zCmd);

        }

        /// <summary>
        /// Creates a small lookup table whose int codes are given explicitly rather than by
        /// IDENTITY, so code 1 and code 2 keep fixed values that other code can compare against.
        /// </summary>
        private void TariffKalaType()
        {

            string zCmd = "CREATE TABLE [dbo].[TariffKalaType](\r\n"
                + "\t[TariffKalaTypeCode] [int] NOT NULL,\r\n"
                + "\t[TariffKalaTypeName] [nvarchar](50) NOT NULL,\r\n"
                + " CONSTRAINT [PK_TariffKalaType] PRIMARY KEY CLUSTERED\r\n"
                + "(\r\n"
                + "\t[TariffKalaTypeCode] ASC\r\n"
                + ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n"
                + ") ON [PRIMARY]";
            this.ExecuteCommand(zCmd);

            // Both seed rows go in one batch. Running this a second time on the same table fails
            // on the primary key, because codes 1 and 2 already exist.
            zCmd = "INSERT INTO [dbo].[TariffKalaType] ([TariffKalaTypeCode], [TariffKalaTypeName]) VALUES (1, N'جمع کالا')\r\n"
                + "INSERT INTO [dbo].[TariffKalaType] ([TariffKalaTypeCode], [TariffKalaTypeName]) VALUES (2, N'جمع مبالغ')";
            this.ExecuteCommand(zCmd);

            // Returns the whole lookup. With no ORDER BY, SQL Server does not guarantee the row
            // order, though the clustered key often yields code order.
            zCmd = "CREATE PROCEDURE [dbo].[usp_TariffKalaTypeSelectAll] AS\r\n"
                + "SET NOCOUNT ON\r\n"
                + "SELECT\r\n"
                + "\t[TariffKalaTypeCode],\r\n"
                + "\t[TariffKalaTypeName]\r\n"
                + "FROM\r\n"
                + "\t[TariffKalaType]";
            this.ExecuteCommand(zCmd);
        }

        /// <summary>
        /// Same lookup pattern as TariffKalaType, with four fixed condition codes, 1 to 4.
        /// </summary>
        private void TariffFactDateCondition()
        {

            string zCmd = "CREATE TABLE [dbo].[TariffFactDateCondition](\r\n"
                + "\t[FactDateConditionCode] [int] NOT NULL,\r\n"
                + "\t[FactDateConditionName] [nvarchar](50) NOT NULL,\r\n"
                + " CONSTRAINT [PK_TariffFactDateCondition] PRIMARY KEY CLUSTERED\r\n"
                + "(\r\n"
                + "\t[FactDateConditionCode] ASC\r\n"
                + ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n"
                + ") ON [PRIMARY]";
            this.ExecuteCommand(zCmd);

            // The codes are given explicitly, so the values 1 to 4 are stable across databases
            // built by this method. The names are stored as Unicode literals because of the N
            // prefix and the nvarchar(50) column.
            zCmd = "INSERT INTO [dbo].[TariffFactDateCondition] ([FactDateConditionCode], [FactDateConditionName]) VALUES (1, N'به ازای هر فاکتور')\r\n"
                + "INSERT INTO [dbo].[TariffFactDateCondition] ([FactDateConditionCode], [FactDateConditionName]) VALUES (2, N'محدوده تاریخی')\r\n"
                + "INSERT INTO [dbo].[TariffFactDateCondition] ([FactDateConditionCode], [FactDateConditionName]) VALUES (3, N'به تعداد روز')\r\n"
                + "INSERT INTO [dbo].[TariffFactDateCondition] ([FactDateConditionCode], [FactDateConditionName]) VALUES (4, N'به تعداد ماه')";
            this.ExecuteCommand(zCmd);

            // Lists every condition. Callers that need a stable order must sort the rows
            // themselves.
            zCmd = "CREATE PROCEDURE [dbo].[usp_TariffFactDateConditionSelectAll] AS\r\n"
                + "SET NOCOUNT ON\r\n"
                + "SELECT\r\n"
                + "\t[FactDateConditionCode],\r\n"
                + "\t[FactDateConditionName]\r\n"
                + "FROM\r\n"
                + "\t[TariffFactDateCondition]";
            this.ExecuteCommand(zCmd);
        }

        /// <summary>
        /// Builds the per-tariff detail rows and their procedures. The int IDENTITY column is the
        /// clustered key, while the GUID column is what the procedures take and return.
        /// </summary>
        private void BonusTariffDetail()
        {

            // decimal(25, 8) keeps 8 fraction digits and up to 17 integer digits, so the largest
            // value is 99999999999999999.99999999. BonusPercent, at decimal(18, 8), tops out at 10
            // integer digits, that is 9999999999.99999999. IDENTITY(1,1) numbers rows 1, 2, 3 and
            // so on, and does not reuse numbers after deletes.
            string zCmd = "CREATE TABLE [dbo].[BonusTariffDetail](\r\n"
                + "\t[BonusTariffDetailId] [int] IDENTITY(1,1) NOT NULL,\r\n"
                + "\t[GBonusTariffDetailId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n"
                + "\t[GBonusTariffId] [uniqueidentifier] NOT NULL,\r\n"
                + "\t[KalaQuantity] [decimal](25, 8) NOT NULL,\r\n"
                + "\t[KalaPrice] [decimal](25, 8) NOT NULL,\r\n"
                + "\t[BonusPercent] [decimal](18, 8) NOT NULL,\r\n"
                + "\t[BonusPrice] [decimal](25, 8) NOT NULL,\r\n"
                + " CONSTRAINT [PK_BonusTariffDetail] PRIMARY KEY CLUSTERED\r\n"
                + "(\r\n"
                + "\t[BonusTariffDetailId] ASC\r\n"
                + ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n"
                + ") ON [PRIMARY]";
            this.ExecuteCommand(zCmd);

            // The default applies to GBonusTariffDetailId, despite the constraint name. It fills
            // the GUID only for inserts that leave that column out.
            zCmd = "ALTER TABLE [dbo].[BonusTariffDetail] ADD  CONSTRAINT [DF_BonusTariffDetail_GBonusTariffId]  DEFAULT (newid()) FOR [GBonusTariffDetailId]";
            this.ExecuteCommand(zCmd);

            // The identity value is assigned by the table, but the procedure returns only the GUID
            // it generated. Callers therefore address a detail row by GUID for later deletes.
            zCmd = "CREATE PROCEDURE [dbo].[usp_BonusTariffDetailInsert]\r\n"
                + "(\r\n"
                + "\t@GBonusTariffId uniqueidentifier,\r\n"
                + "\t@KalaQuantity decimal(25, 8),\r\n"
                + "\t@KalaPrice decimal(25, 8),\r\n"
                + "\t@BonusPercent decimal(18, 8),\r\n"
                + "\t@BonusPrice decimal(25, 8)\r\n"
                + ")\r\n"
                + "AS\r\n"
                + "SET NOCOUNT ON\r\n"
                + "DECLARE @GBonusTariffDetailId uniqueidentifier\r\n"
                + "SET @GBonusTariffDetailId = NEWID()\r\n"
                + "INSERT INTO [BonusTariffDetail] (\r\n"
                + "\t[GBonusTariffDetailId],\r\n"
                + "\t[GBonusTariffId],\r\n"
                + "\t[KalaQuantity],\r\n"
                + "\t[KalaPrice],\r\n"
                + "\t[BonusPercent],\r\n"
                + "\t[BonusPrice]\r\n"
                + ") VALUES (\r\n"
                + "\t@GBonusTariffDetailId,\r\n"
                + "\t@GBonusTariffId,\r\n"
                + "\t@KalaQuantity,\r\n"
                + "\t@KalaPrice,\r\n"
                + "\t@BonusPercent,\r\n"
                + "\t@BonusPrice\r\n"
                + ")\r\n"
                + "SELECT @GBonusTariffDetailId AS GBonusTariffDetailId";
            this.ExecuteCommand(zCmd);

            // Returns both keys along with the amounts for one tariff. The rows come straight from
            // the table with no join, so every stored detail of that tariff is included.
            zCmd = "CREATE PROCEDURE [dbo].[usp_BonusTariffDetailSelectAllByGBonusTariffId]\r\n"
                + "(\r\n"
                + "    @GBonusTariffId uniqueidentifier\r\n"
                + ")\r\n"
                + "AS\r\n"
                + "SET NOCOUNT ON\r\n"
                + "SELECT\r\n"
                + "\t[BonusTariffDetailId],\r\n"
                + "\t[GBonusTariffDetailId],\r\n"
                + "\t[GBonusTariffId],\r\n"
                + "\t[KalaQuantity],\r\n"
                + "\t[KalaPrice],\r\n"
                + "\t[BonusPercent],\r\n"
                + "\t[BonusPrice]\r\n"
                + "FROM\r\n"
                + "\t[BonusTariffDetail]\r\n"
                + "WHERE GBonusTariffId = @GBonusTariffId";
            this.ExecuteCommand(zCmd);

            // Deletes a single detail by its GUID. An unknown GUID deletes zero rows without
            // error.
            zCmd = "CREATE PROCEDURE [dbo].[usp_BonusTariffDetailDelete]\r\n"
                + "(\r\n"
                + "\t@GBonusTariffDetailId uniqueidentifier\r\n"
                + ")\r\n"
                + "AS\r\n"
                + "SET NOCOUNT ON\r\n"
                + "DELETE FROM [BonusTariffDetail] WHERE [GBonusTariffDetailId] = @GBonusTariffDetailId";
            this.ExecuteCommand(zCmd);

            // Clears all details of a tariff, which lets a caller rewrite a tariff's detail list
            // by deleting and then inserting again.
            zCmd = "CREATE PROCEDURE [dbo].[usp_BonusTariffDetailDeleteByGBonusTariffId]\r\n"
                + "(\r\n"
                + "\t@GBonusTariffId uniqueidentifier\r\n"
                + ")\r\n"
                + "AS\r\n"
                + "SET NOCOUNT ON\r\n"
                + "DELETE FROM [BonusTariffDetail] WHERE [GBonusTariffId] = @GBonusTariffId";
            this.ExecuteCommand(zCmd);
        }

        /// <summary>
        /// Sets up the customer link table and its procedures. It also builds the unique index on
        /// BonusTariffToTypeSale, so that table must already exist when this method runs.
        /// </summary>
        private void BonusTariffToCustomer()
        {

            // Only a GUID primary key is declared. Nothing shown here makes the tariff and
            // customer pair unique, so the same customer can be linked to a tariff more than once.
            string zCmd = "CREATE TABLE [dbo].[BonusTariffToCustomer](\r\n"
                + "\t[GBonusTariffToCustomerId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n"
                + "\t[GBonusTariffId] [uniqueidentifier] NOT NULL,\r\n"
                + "\t[GCustomerId] [uniqueidentifier] NOT NULL,\r\n"
                + " CONSTRAINT [PK_BonusTariffToCustomer] PRIMARY KEY CLUSTERED\r\n"
                + "(\r\n"
                + "\t[GBonusTariffToCustomerId] ASC\r\n"
                + ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n"
                + ") ON [PRIMARY]";
            this.ExecuteCommand(zCmd);

            zCmd = "ALTER TABLE [dbo].[BonusTariffToCustomer] ADD  CONSTRAINT [DF_BonusTariffToCustomer_GBonusTariffToCustomerId]  DEFAULT (newid()) FOR [GBonusTariffToCustomerId]";
            this.ExecuteCommand(zCmd);

            // The unique index is placed on BonusTariffToTypeSale over GBonusTariffId and
            // TypeSaleCode. If that table already holds a duplicate pair, creating the index
            // fails. With IGNORE_DUP_KEY = ON, a later insert of an existing pair is dropped with
            // a warning instead of an error, so the rest of that insert still succeeds.
            zCmd = "CREATE UNIQUE NONCLUSTERED INDEX IX_BonusTariffToTypeSale ON dbo.BonusTariffToTypeSale\r\n"
                + "\t(\r\n"
                + "\tGBonusTariffId,\r\n"
                + "\tTypeSaleCode\r\n"
                + "\t) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            this.ExecuteCommand(zCmd);

            // Generates and returns the new link GUID, following the same pattern as the other
            // insert procedures.
            zCmd = "CREATE PROCEDURE [dbo].[usp_BonusTariffToCustomerInsert]\r\n"
                + "(\r\n"
                + "\t@GBonusTariffId uniqueidentifier,\r\n"
                + "\t@GCustomerId uniqueidentifier\r\n"
                + ")\r\n"
                + "AS\r\n"
                + "SET NOCOUNT ON\r\n"
                + "DECLARE @GBonusTariffToCustomerId uniqueidentifier\r\n"
                + "SET @GBonusTariffToCustomerId = NEWID()\r\n"
                + "INSERT INTO [BonusTariffToCustomer] (\r\n"
                + "\t[GBonusTariffToCustomerId],\r\n"
                + "\t[GBonusTariffId],\r\n"
                + "\t[GCustomerId]\r\n"
                + ") VALUES (\r\n"
                + "\t@GBonusTariffToCustomerId,\r\n"
                + "\t@GBonusTariffId,\r\n"
                + "\t@GCustomerId\r\n"
                + ")\r\n"
                + "SELECT @GBonusTariffToCustomerId AS GBonusTariffToCustomerId";
            this.ExecuteCommand(zCmd);

            // Joins every link to View_Customer by customer GUID. A link whose customer is missing
            // from the view is left out of the result.
            zCmd = "CREATE PROCEDURE [dbo].[usp_BonusTariffToCustomerSelectAll]\r\n"
                    + "AS\r\n"
                    + "SET NOCOUNT ON\r\n"
                    + "SELECT Bttc.GBonusTariffToCustomerId, Bttc.GBonusTariffId, Bttc.GCustomerId, Cst.Code, Cst.PreName, Cst.Name, Cst.Address, Cst.Phone, Cst.Mobile, Cst.FaxNo, Cst.EshterakNo, Cst.CompanyName, Cst.EconomNo, Cst.RegistNo,\r\n"
                    + "\tCst.PostCode, Cst.Email, Cst.WebSite, Cst.CustDesc, Cst.CityTelCode, Cst.Semat, Cst.BirthDate, Cst.CityNameFarsi, Cst.ProvinceName, Cst.NationalID, Cst.CardNo, Cst.EshterakTypeName\r\n"
                    + "FROM dbo.BonusTariffToCustomer AS Bttc INNER JOIN dbo.View_Customer AS Cst ON Bttc.GCustomerId = Cst.GCustomerID";
            this.ExecuteCommand(zCmd);

            // Same column list and join as the select-all procedure, filtered to one tariff. Edits
            // to one column list should be mirrored in the other.
            zCmd = "CREATE PROCEDURE [dbo].[usp_BonusTariffToCustomerSelectAllByGBonusTariffId]\r\n"
                    + "(\r\n"
                    + "\t@GBonusTariffId uniqueidentifier\r\n"
                    + ")\r\n"
                    + "AS\r\n"
                    + "SET NOCOUNT ON\r\n"
                    + "SELECT Bttc.GBonusTariffToCustomerId, Bttc.GBonusTariffId, Bttc.GCustomerId, Cst.Code, Cst.PreName, Cst.Name, Cst.Address, Cst.Phone, Cst.Mobile, Cst.FaxNo, Cst.EshterakNo, Cst.CompanyName, Cst.EconomNo, Cst.RegistNo,\r\n"
                    + "\tCst.PostCode, Cst.Email, Cst.WebSite, Cst.CustDesc, Cst.CityTelCode, Cst.Semat, Cst.BirthDate, Cst.CityNameFarsi, Cst.ProvinceName, Cst.NationalID, Cst.CardNo, Cst.EshterakTypeName\r\n"
                    + "FROM dbo.BonusTariffToCustomer AS Bttc INNER JOIN dbo.View_Customer AS Cst ON Bttc.GCustomerId = Cst.GCustomerID\r\n"
                    + "WHERE Bttc.GBonusTariffId = @GBonusTariffId";
            this.ExecuteCommand(zCmd);

            // Removes one customer link by its own GUID, not by customer id. An unknown GUID
            // deletes nothing.
            zCmd = "CREATE PROCEDURE [dbo].[usp_BonusTariffToCustomerDelete]\r\n"
                + "(\r\n"
                + "\t@GBonusTariffToCustomerId uniqueidentifier\r\n"
                + ")\r\n"
                + "AS\r\n"
                + "SET NOCOUNT ON\r\n"
                + "DELETE FROM [BonusTariffToCustomer] WHERE [GBonusTariffToCustomerId] = @GBonusTariffToCustomerId";
            this.ExecuteCommand(zCmd);

            // Removes all customer links of a tariff at once.
            zCmd = "CREATE PROCEDURE [dbo].[usp_BonusTariffToCustomerDeleteByGBonusTariffId]\r\n"
                + "(\r\n"
                + "\t@GBonusTariffId uniqueidentifier\r\n"
                + ")\r\n"
                + "AS\r\n"
                + "SET NOCOUNT ON\r\n"
                + "DELETE FROM [BonusTariffToCustomer] WHERE [GBonusTariffId] = @GBonusTariffId";
            this.ExecuteCommand(zCmd);
        }

        /// <summary>
        /// Sets up the item link table for a tariff with a unique tariff and item pair, then
        /// creates its insert, select and delete procedures.
        /// </summary>
        private void BonusTariffToKala()
        {

            string zCmd = "CREATE TABLE [dbo].[BonusTariffToKala](\r\n"
                + "\t[GBonusTariffToKalaId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n"
                + "\t[GBonusTariffId] [uniqueidentifier] NOT NULL,\r\n"
                + "\t[GKalaId] [uniqueidentifier] NOT NULL,\r\n"
                + " CONSTRAINT [PK_BonusTariffToKala] PRIMARY KEY CLUSTERED\r\n"
                + "(\r\n"
                + "\t[GBonusTariffToKalaId] ASC\r\n"
                + ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n"
                + ") ON [PRIMARY]";
            this.ExecuteCommand(zCmd);

            zCmd = "ALTER TABLE [dbo].[BonusTariffToKala] ADD  CONSTRAINT [DF_BonusTariffToKala_BonusTariffToKalaId]  DEFAULT (newid()) FOR [GBonusTariffToKalaId]";
            this.ExecuteCommand(zCmd);

            // With IGNORE_DUP_KEY = ON, a duplicate pair is dropped with a warning instead of an
            // error. For example, inserting tariff T with item K twice leaves one row, and only
            // the first call's GUID identifies a stored row.
            zCmd = "CREATE UNIQUE NONCLUSTERED INDEX IX_BonusTariffToKala ON dbo.BonusTariffToKala\r\n"
                + "\t(\r\n"
                + "\tGBonusTariffId,\r\n"
                + "\tGKalaId\r\n"
                + "\t) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            this.ExecuteCommand(zCmd);

            // The GUID is generated before the insert, so the final SELECT returns it even when
            // the unique index discards the row as a duplicate. Deleting by such a GUID then
            // removes nothing.
            zCmd = "CREATE PROCEDURE [dbo].[usp_BonusTariffToKalaInsert]\r\n"
                + "(\r\n"
                + "\t@GBonusTariffId uniqueidentifier,\r\n"
                + "\t@GKalaId uniqueidentifier\r\n"
                + ")\r\n"
                + "AS\r\n"
                + "SET NOCOUNT ON\r\n"
                + "DECLARE @GBonusTariffToKalaId uniqueidentifier\r\n"
                + "SET @GBonusTariffToKalaId = NEWID()\r\n"
                + "INSERT INTO [BonusTariffToKala] (\r\n"
                + "\t[GBonusTariffToKalaId],\r\n"
                + "\t[GBonusTariffId],\r\n"
                + "\t[GKalaId]\r\n"
                + ") VALUES (\r\n"
                + "\t@GBonusTariffToKalaId,\r\n"
                + "\t@GBonusTariffId,\r\n"
                + "\t@GKalaId\r\n"
                + ")\r\n"
                + "SELECT @GBonusTariffToKalaId AS GBonusTariffToKalaId";
            this.ExecuteCommand(zCmd);

            // Joins every link to View_KalaService by item GUID. A link whose item is missing from
            // the view is left out of the result.
            zCmd = "CREATE PROCEDURE [dbo].[usp_BonusTariffToKalaSelectAll]\r\n"
                + "AS\r\n"
                + "SET NOCOUNT ON\r\n"
                + "SELECT Btt.GBonusTariffToKalaId, Btt.GBonusTariffId, Btt.GKalaId, Kl.GroupCode, Kl.GroupName, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.FaniNo, Kl.PeygiriNo, Kl.KalaDesc, Kl.KalaDesc2, Kl.KalaDesc3, Kl.KalaDesc4, Kl.barCode, Kl.IranCode\r\n"
                + "FROM dbo.BonusTariffToKala AS Btt INNER JOIN dbo.View_KalaService AS Kl ON Btt.GKalaId = Kl.GKalaID";
            this.ExecuteCommand(zCmd);

            // Same column list and join as the select-all procedure, restricted to one tariff.
            // Keep the two column lists aligned when changing either.
            zCmd = "CREATE PROCEDURE [dbo].[usp_BonusTariffToKalaSelectAllByGBonusTariffId]\r\n"
                + "(\r\n"
                + "\t@GBonusTariffId uniqueidentifier\r\n"
                + ")\r\n"
                + "AS\r\n"
                + "SET NOCOUNT ON\r\n"
                + "SELECT Btt.GBonusTariffToKalaId, Btt.GBonusTariffId, Btt.GKalaId, Kl.GroupCode, Kl.GroupName, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.FaniNo, Kl.PeygiriNo, Kl.KalaDesc, Kl.KalaDesc2, Kl.KalaDesc3, Kl.KalaDesc4, Kl.barCode, Kl.IranCode\r\n"
                + "FROM dbo.BonusTariffToKala AS Btt INNER JOIN dbo.View_KalaService AS Kl ON Btt.GKalaId = Kl.GKalaID\r\n"
                + "WHERE Btt.GBonusTariffId = @GBonusTariffId";
            this.ExecuteCommand(zCmd);

            // Deletes one item link by its link GUID. An unknown GUID deletes zero rows without
            // error.
            zCmd = "CREATE PROCEDURE [dbo].[usp_BonusTariffToKalaDelete]\r\n"
                + "(\r\n"
                + "\t@GBonusTariffToKalaId uniqueidentifier\r\n"
                + ")\r\n"
                + "AS\r\n"
                + "SET NOCOUNT ON\r\n"
                + "DELETE FROM [BonusTariffToKala] WHERE [GBonusTariffToKalaId] = @GBonusTariffToKalaId";
            this.ExecuteCommand(zCmd);

            // Deletes all item links of a tariff. Together with the other delete-by-tariff
            // procedures, this clears the tariff's child rows.
            zCmd = "CREATE PROCEDURE [dbo].[usp_BonusTariffToKalaDeleteByGBonusTariffId]\r\n"
                + "(\r\n"
                + "\t@GBonusTariffId uniqueidentifier\r\n"
                + ")\r\n"
                + "AS\r\n"
                + "SET NOCOUNT ON\r\n"
                + "DELETE FROM [BonusTariffToKala] WHERE [GBonusTariffId] = @GBonusTariffId";
            this.ExecuteCommand(zCmd);
        }
    }
}
