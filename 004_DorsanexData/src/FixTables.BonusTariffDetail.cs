/*
 * Adds the bonus tariff schema to a SQL Server database through private steps on FixTables, each
 * sending raw T-SQL strings one at a time to ExecuteCommand. Every step creates a table, then its
 * defaults, keys, indexes or seed rows, then the stored procedures that insert, list and delete
 * its rows. The receipt type and sale type link tables have foreign keys to BonusTariff, so that
 * table must already exist. The customer step also builds an index on the sale type table, so
 * BonusTariffToTypeSale must run before BonusTariffToCustomer. No step checks whether its objects
 * already exist.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Links a tariff to the receipt types it applies to, one row per pair, keyed by the row's
        /// own GUID and holding a tinyint receipt type code (0 to 255).
        /// </summary>
        private void BonusTariffToReceiptType()
        {
            // ReceiptTypeCode is the only nullable code column among the link tables. A row with a
            // NULL code is stored, but the select procedure below never returns it because an
            // inner join cannot match NULL.
            string query = @"CREATE TABLE [dbo].[BonusTariffToReceiptType](
	[BonusTariffToReceiptTypeId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GBonusTariffId] [uniqueidentifier] NOT NULL,
	[ReceiptTypeCode] [tinyint] NULL,
 CONSTRAINT [PK_BonusTariffToReceiptType] PRIMARY KEY CLUSTERED
(
	[BonusTariffToReceiptTypeId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(query);

            // ALTER needs the table, so this runs after CREATE TABLE. The foreign key is added
            // WITH CHECK and enabled, so every GBonusTariffId must exist in BonusTariff. A
            // BonusTariff row cannot be deleted while links still point at it, so its links are
            // cleared with the DeleteBy procedure first.
            query = @"ALTER TABLE [dbo].[BonusTariffToReceiptType] ADD  CONSTRAINT [DF_BonusTariffToReceiptType_BonusTariffToReceiptTypeId]  DEFAULT (newid()) FOR [BonusTariffToReceiptTypeId]
ALTER TABLE [dbo].[BonusTariffToReceiptType]  WITH CHECK ADD  CONSTRAINT [FK_BonusTariffToReceiptType_BonusTariff] FOREIGN KEY([GBonusTariffId])
REFERENCES [dbo].[BonusTariff] ([GBonusTariffId])
ALTER TABLE [dbo].[BonusTariffToReceiptType] CHECK CONSTRAINT [FK_BonusTariffToReceiptType_BonusTariff]";
            this.ExecuteCommand(query);

            // Each CREATE PROCEDURE is sent in its own call because SQL Server requires it to be
            // the only statement in its batch. The procedure makes the key itself with NEWID and
            // returns it as a one-row result, so the table default only applies to inserts that
            // leave the key out. SET NOCOUNT ON keeps row-count messages away from that result.
            query = @"CREATE PROCEDURE [dbo].[usp_BonusTariffToReceiptTypeInsert]
(
	@GBonusTariffId uniqueidentifier,
	@ReceiptTypeCode tinyint
)
AS
SET NOCOUNT ON
DECLARE @BonusTariffToReceiptTypeId uniqueidentifier
SET @BonusTariffToReceiptTypeId = NEWID()
INSERT INTO [BonusTariffToReceiptType] (
	[BonusTariffToReceiptTypeId],
	[GBonusTariffId],
	[ReceiptTypeCode]
) VALUES (
	@BonusTariffToReceiptTypeId,
	@GBonusTariffId,
	@ReceiptTypeCode
)
SELECT @BonusTariffToReceiptTypeId AS BonusTariffToReceiptTypeId";
            this.ExecuteCommand(query);

            // The inner join to ReceiptType adds the type name, and links whose code has no
            // ReceiptType row are left out. An unknown tariff id gives an empty result, not an
            // error.
            query = @"CREATE PROCEDURE [dbo].[usp_BonusTariffToReceiptTypeSelectByGBonusTariffId]
(
	@GBonusTariffId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Bt.BonusTariffToReceiptTypeId, Bt.GBonusTariffId, Bt.ReceiptTypeCode, Rt.ReceiptTypeName
FROM   dbo.BonusTariffToReceiptType AS Bt INNER JOIN dbo.ReceiptType AS Rt ON Bt.ReceiptTypeCode = Rt.ReceiptTypeCode
WHERE [GBonusTariffId] = @GBonusTariffId";
            this.ExecuteCommand(query);

            // Removes all receipt type links of one tariff. A tariff with no links deletes zero
            // rows without error.
            query = @"CREATE PROCEDURE [dbo].[usp_BonusTariffToReceiptTypeDeleteByGBonusTariffId]
(
	@GBonusTariffId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM [BonusTariffToReceiptType]
WHERE [GBonusTariffId] = @GBonusTariffId";
            this.ExecuteCommand(query);
        }

        /// <summary>
        /// Same shape as the receipt type link, except that TypeSaleCode is NOT NULL. Its unique
        /// index on (GBonusTariffId, TypeSaleCode) is added later by BonusTariffToCustomer, not
        /// here.
        /// </summary>
        private void BonusTariffToTypeSale()
        {
            string query = @"CREATE TABLE [dbo].[BonusTariffToTypeSale](
	[BonusTariffToTypeSaleId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GBonusTariffId] [uniqueidentifier] NOT NULL,
	[TypeSaleCode] [tinyint] NOT NULL,
 CONSTRAINT [PK_BonusTariffToTypeSale] PRIMARY KEY CLUSTERED
(
	[BonusTariffToTypeSaleId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(query);

            // As with receipt types, the foreign key ties GBonusTariffId to BonusTariff, so sale
            // type links must be removed before their tariff.
            query = @"ALTER TABLE [dbo].[BonusTariffToTypeSale] ADD  CONSTRAINT [DF_BonusTariffToTypeSale_BonusTariffToTypeSaleId]  DEFAULT (newid()) FOR [BonusTariffToTypeSaleId]
ALTER TABLE [dbo].[BonusTariffToTypeSale]  WITH CHECK ADD  CONSTRAINT [FK_BonusTariffToTypeSale_BonusTariff] FOREIGN KEY([GBonusTariffId])
REFERENCES [dbo].[BonusTariff] ([GBonusTariffId])
ALTER TABLE [dbo].[BonusTariffToTypeSale] CHECK CONSTRAINT [FK_BonusTariffToTypeSale_BonusTariff]";
            this.ExecuteCommand(query);

            // Once the unique index exists, IGNORE_DUP_KEY discards an insert of a pair that is
            // already present, with a warning. The final SELECT still returns the fresh GUID,
            // which then matches no row.
            query = @"CREATE PROCEDURE [dbo].[usp_BonusTariffToTypeSaleInsert]
(
	@GBonusTariffId uniqueidentifier,
	@TypeSaleCode tinyint
)
AS
SET NOCOUNT ON
DECLARE @BonusTariffToTypeSaleId uniqueidentifier
SET @BonusTariffToTypeSaleId = NEWID()
INSERT INTO [BonusTariffToTypeSale] (
	[BonusTariffToTypeSaleId],
	[GBonusTariffId],
	[TypeSaleCode]
) VALUES (
	@BonusTariffToTypeSaleId,
	@GBonusTariffId,
	@TypeSaleCode
)
SELECT @BonusTariffToTypeSaleId AS BonusTariffToTypeSaleId";
            this.ExecuteCommand(query);

            // The sale type name comes from TypeSale through an inner join, so links to a code
            // missing from TypeSale are not returned.
            query = @"CREATE PROCEDURE [dbo].[usp_BonusTariffToTypeSaleSelectByGBonusTariffId]
(
	@GBonusTariffId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Bts.BonusTariffToTypeSaleId, Bts.GBonusTariffId, Bts.TypeSaleCode, Ts.TypeSaleName
FROM   dbo.BonusTariffToTypeSale AS Bts INNER JOIN dbo.TypeSale AS Ts ON Bts.TypeSaleCode = Ts.TypeSaleCode
WHERE [GBonusTariffId] = @GBonusTariffId";
            this.ExecuteCommand(query);

            // No procedure deletes a single sale type link; only all links of one tariff can be
            // removed.
            query = @"CREATE PROCEDURE [dbo].[usp_BonusTariffToTypeSaleDeleteByGBonusTariffId]
(
	@GBonusTariffId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM [BonusTariffToTypeSale] WHERE [GBonusTariffId] = @GBonusTariffId";
            this.ExecuteCommand(query);
        }

        /// <summary>
        /// A fixed lookup whose int codes are written explicitly rather than generated, so codes 1
        /// and 2 always refer to the two rows seeded below.
        /// </summary>
        private void TariffKalaType()
        {
            string query = @"CREATE TABLE [dbo].[TariffKalaType](
	[TariffKalaTypeCode] [int] NOT NULL,
	[TariffKalaTypeName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_TariffKalaType] PRIMARY KEY CLUSTERED
(
	[TariffKalaTypeCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(query);

            // The codes are the primary key, so running this insert a second time fails on a
            // duplicate key.
            query = @"INSERT INTO [dbo].[TariffKalaType] ([TariffKalaTypeCode], [TariffKalaTypeName]) VALUES (1, N'جمع کالا')
INSERT INTO [dbo].[TariffKalaType] ([TariffKalaTypeCode], [TariffKalaTypeName]) VALUES (2, N'جمع مبالغ')";
            this.ExecuteCommand(query);

            // There is no ORDER BY, so row order is not guaranteed.
            query = @"CREATE PROCEDURE [dbo].[usp_TariffKalaTypeSelectAll] AS
SET NOCOUNT ON
SELECT
	[TariffKalaTypeCode],
	[TariffKalaTypeName]
FROM
	[TariffKalaType]";
            this.ExecuteCommand(query);
        }

        /// <summary>
        /// A lookup of date condition codes 1 to 4, built the same way as TariffKalaType: explicit
        /// int keys, seeded names and a select-all procedure.
        /// </summary>
        private void TariffFactDateCondition()
        {
            string query = @"CREATE TABLE [dbo].[TariffFactDateCondition](
	[FactDateConditionCode] [int] NOT NULL,
	[FactDateConditionName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_TariffFactDateCondition] PRIMARY KEY CLUSTERED
(
	[FactDateConditionCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(query);

            query = @"INSERT INTO [dbo].[TariffFactDateCondition] ([FactDateConditionCode], [FactDateConditionName]) VALUES (1, N'به ازای هر فاکتور')
INSERT INTO [dbo].[TariffFactDateCondition] ([FactDateConditionCode], [FactDateConditionName]) VALUES (2, N'محدوده تاریخی')
INSERT INTO [dbo].[TariffFactDateCondition] ([FactDateConditionCode], [FactDateConditionName]) VALUES (3, N'به تعداد روز')
INSERT INTO [dbo].[TariffFactDateCondition] ([FactDateConditionCode], [FactDateConditionName]) VALUES (4, N'به تعداد ماه')";
            this.ExecuteCommand(query);

            query = @"CREATE PROCEDURE [dbo].[usp_TariffFactDateConditionSelectAll] AS
SET NOCOUNT ON
SELECT
	[FactDateConditionCode],
	[FactDateConditionName]
FROM
	[TariffFactDateCondition]";
            this.ExecuteCommand(query);
        }

        /// <summary>
        /// Holds the threshold tiers of a tariff. The clustered key is an ever-growing int
        /// IDENTITY, so new tiers append at the end of the index. GBonusTariffDetailId is the GUID
        /// the procedures use to find a single tier.
        /// </summary>
        private void BonusTariffDetail()
        {
            // decimal(25, 8) keeps 8 digits after the point and 17 before it, so quantities and
            // prices up to 99999999999999999.99999999 fit. BonusPercent is decimal(18, 8), which
            // allows only 10 integer digits: 150 or 0.5 fit, but 10000000000 overflows.
            string query = @"CREATE TABLE [dbo].[BonusTariffDetail](
	[BonusTariffDetailId] [int] IDENTITY(1,1) NOT NULL,
	[GBonusTariffDetailId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GBonusTariffId] [uniqueidentifier] NOT NULL,
	[KalaQuantity] [decimal](25, 8) NOT NULL,
	[KalaPrice] [decimal](25, 8) NOT NULL,
	[BonusPercent] [decimal](18, 8) NOT NULL,
	[BonusPrice] [decimal](25, 8) NOT NULL,
 CONSTRAINT [PK_BonusTariffDetail] PRIMARY KEY CLUSTERED
(
	[BonusTariffDetailId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(query);

            // The default fills GBonusTariffDetailId. Unlike the receipt and sale type links, this
            // table gets no foreign key to BonusTariff, so tiers are not checked against a tariff
            // and stay until a delete procedure removes them.
            query = @"ALTER TABLE [dbo].[BonusTariffDetail] ADD  CONSTRAINT [DF_BonusTariffDetail_GBonusTariffId]  DEFAULT (newid()) FOR [GBonusTariffDetailId]";
            this.ExecuteCommand(query);

            // Parameters have the same types as the columns, so a value beyond their precision
            // makes the call fail with an overflow instead of being cut. Only the new GUID is
            // returned, not the identity value.
            query = @"CREATE PROCEDURE [dbo].[usp_BonusTariffDetailInsert]
(
	@GBonusTariffId uniqueidentifier,
	@KalaQuantity decimal(25, 8),
	@KalaPrice decimal(25, 8),
	@BonusPercent decimal(18, 8),
	@BonusPrice decimal(25, 8)
)
AS
SET NOCOUNT ON
DECLARE @GBonusTariffDetailId uniqueidentifier
SET @GBonusTariffDetailId = NEWID()
INSERT INTO [BonusTariffDetail] (
	[GBonusTariffDetailId],
	[GBonusTariffId],
	[KalaQuantity],
	[KalaPrice],
	[BonusPercent],
	[BonusPrice]
) VALUES (
	@GBonusTariffDetailId,
	@GBonusTariffId,
	@KalaQuantity,
	@KalaPrice,
	@BonusPercent,
	@BonusPrice
)
SELECT @GBonusTariffDetailId AS GBonusTariffDetailId";
            this.ExecuteCommand(query);

            // Returns one tariff's tiers in no guaranteed order. A caller applying thresholds by
            // KalaQuantity or KalaPrice must sort them itself.
            query = @"CREATE PROCEDURE [dbo].[usp_BonusTariffDetailSelectAllByGBonusTariffId]
(
    @GBonusTariffId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT
	[BonusTariffDetailId],
	[GBonusTariffDetailId],
	[GBonusTariffId],
	[KalaQuantity],
	[KalaPrice],
	[BonusPercent],
	[BonusPrice]
FROM
	[BonusTariffDetail]
WHERE GBonusTariffId = @GBonusTariffId";
            this.ExecuteCommand(query);

            // Deletes one tier by its GUID, not by the identity column. An unknown id deletes
            // nothing.
            query = @"CREATE PROCEDURE [dbo].[usp_BonusTariffDetailDelete]
(
	@GBonusTariffDetailId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM [BonusTariffDetail] WHERE [GBonusTariffDetailId] = @GBonusTariffDetailId";
            this.ExecuteCommand(query);

            // With no foreign key in place, this is how a tariff's tiers are cleared along with
            // it.
            query = @"CREATE PROCEDURE [dbo].[usp_BonusTariffDetailDeleteByGBonusTariffId]
(
	@GBonusTariffId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM [BonusTariffDetail] WHERE [GBonusTariffId] = @GBonusTariffId";
            this.ExecuteCommand(query);
        }

        /// <summary>
        /// Links tariffs to customers by GUID. No foreign key is added to this table, so neither
        /// GUID is checked on insert.
        /// </summary>
        private void BonusTariffToCustomer()
        {
            string query = @"CREATE TABLE [dbo].[BonusTariffToCustomer](
	[GBonusTariffToCustomerId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GBonusTariffId] [uniqueidentifier] NOT NULL,
	[GCustomerId] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_BonusTariffToCustomer] PRIMARY KEY CLUSTERED
(
	[GBonusTariffToCustomerId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(query);

            query = @"ALTER TABLE [dbo].[BonusTariffToCustomer] ADD  CONSTRAINT [DF_BonusTariffToCustomer_GBonusTariffToCustomerId]  DEFAULT (newid()) FOR [GBonusTariffToCustomerId]";
            this.ExecuteCommand(query);

            // This index is built on BonusTariffToTypeSale, so that table must exist or this step
            // fails. Creation also fails if the table already holds a duplicate pair. Afterwards,
            // IGNORE_DUP_KEY = ON makes duplicate inserts drop the row with a warning instead of
            // raising an error.
            query = @"CREATE UNIQUE NONCLUSTERED INDEX IX_BonusTariffToTypeSale ON dbo.BonusTariffToTypeSale
	(
	GBonusTariffId,
	TypeSaleCode
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            this.ExecuteCommand(query);

            // Generates the link key with NEWID and returns it as a one-row result named
            // GBonusTariffToCustomerId.
            query = @"CREATE PROCEDURE [dbo].[usp_BonusTariffToCustomerInsert]
(
	@GBonusTariffId uniqueidentifier,
	@GCustomerId uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GBonusTariffToCustomerId uniqueidentifier
SET @GBonusTariffToCustomerId = NEWID()
INSERT INTO [BonusTariffToCustomer] (
	[GBonusTariffToCustomerId],
	[GBonusTariffId],
	[GCustomerId]
) VALUES (
	@GBonusTariffToCustomerId,
	@GBonusTariffId,
	@GCustomerId
)
SELECT @GBonusTariffToCustomerId AS GBonusTariffToCustomerId";
            this.ExecuteCommand(query);

            // Customer details come from View_Customer through an inner join on GCustomerID, so
            // links to customers missing from the view are skipped. Links of every tariff are
            // returned.
            query = @"CREATE PROCEDURE [dbo].[usp_BonusTariffToCustomerSelectAll]
AS
SET NOCOUNT ON
SELECT Bttc.GBonusTariffToCustomerId, Bttc.GBonusTariffId, Bttc.GCustomerId, Cst.Code, Cst.PreName, Cst.Name, Cst.Address, Cst.Phone, Cst.Mobile, Cst.FaxNo, Cst.EshterakNo, Cst.CompanyName, Cst.EconomNo, Cst.RegistNo,
	Cst.PostCode, Cst.Email, Cst.WebSite, Cst.CustDesc, Cst.CityTelCode, Cst.Semat, Cst.BirthDate, Cst.CityNameFarsi, Cst.ProvinceName, Cst.NationalID, Cst.CardNo, Cst.EshterakTypeName
FROM dbo.BonusTariffToCustomer AS Bttc INNER JOIN dbo.View_Customer AS Cst ON Bttc.GCustomerId = Cst.GCustomerID";
            this.ExecuteCommand(query);

            // Same columns and join as SelectAll, limited to one tariff.
            query = @"CREATE PROCEDURE [dbo].[usp_BonusTariffToCustomerSelectAllByGBonusTariffId]
(
	@GBonusTariffId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Bttc.GBonusTariffToCustomerId, Bttc.GBonusTariffId, Bttc.GCustomerId, Cst.Code, Cst.PreName, Cst.Name, Cst.Address, Cst.Phone, Cst.Mobile, Cst.FaxNo, Cst.EshterakNo, Cst.CompanyName, Cst.EconomNo, Cst.RegistNo,
	Cst.PostCode, Cst.Email, Cst.WebSite, Cst.CustDesc, Cst.CityTelCode, Cst.Semat, Cst.BirthDate, Cst.CityNameFarsi, Cst.ProvinceName, Cst.NationalID, Cst.CardNo, Cst.EshterakTypeName
FROM dbo.BonusTariffToCustomer AS Bttc INNER JOIN dbo.View_Customer AS Cst ON Bttc.GCustomerId = Cst.GCustomerID
WHERE Bttc.GBonusTariffId = @GBonusTariffId";
            this.ExecuteCommand(query);

            // Removes one customer link by its own GUID. Other links of the same tariff or
            // customer stay.
            query = @"CREATE PROCEDURE [dbo].[usp_BonusTariffToCustomerDelete]
(
	@GBonusTariffToCustomerId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM [BonusTariffToCustomer] WHERE [GBonusTariffToCustomerId] = @GBonusTariffToCustomerId";
            this.ExecuteCommand(query);

            query = @"CREATE PROCEDURE [dbo].[usp_BonusTariffToCustomerDeleteByGBonusTariffId]
(
	@GBonusTariffId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM [BonusTariffToCustomer] WHERE [GBonusTariffId] = @GBonusTariffId";
            this.ExecuteCommand(query);
        }

        /// <summary>
        /// Links tariffs to goods by GUID. Like the customer table it has no foreign keys, but a
        /// unique index keeps each good at most once per tariff.
        /// </summary>
        private void BonusTariffToKala()
        {
            string query = @"CREATE TABLE [dbo].[BonusTariffToKala](
	[GBonusTariffToKalaId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GBonusTariffId] [uniqueidentifier] NOT NULL,
	[GKalaId] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_BonusTariffToKala] PRIMARY KEY CLUSTERED
(
	[GBonusTariffToKalaId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(query);

            query = @"ALTER TABLE [dbo].[BonusTariffToKala] ADD  CONSTRAINT [DF_BonusTariffToKala_BonusTariffToKalaId]  DEFAULT (newid()) FOR [GBonusTariffToKalaId]";
            this.ExecuteCommand(query);

            // With IGNORE_DUP_KEY = ON, adding a good already linked to the tariff is dropped with
            // a warning rather than an error. A batch of inserts with overlapping selections
            // therefore keeps going.
            query = @"CREATE UNIQUE NONCLUSTERED INDEX IX_BonusTariffToKala ON dbo.BonusTariffToKala
	(
	GBonusTariffId,
	GKalaId
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            this.ExecuteCommand(query);

            // Returns the newly generated GBonusTariffToKalaId even when the unique index
            // discarded the row, so in that case the id matches nothing.
            query = @"CREATE PROCEDURE [dbo].[usp_BonusTariffToKalaInsert]
(
	@GBonusTariffId uniqueidentifier,
	@GKalaId uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GBonusTariffToKalaId uniqueidentifier
SET @GBonusTariffToKalaId = NEWID()
INSERT INTO [BonusTariffToKala] (
	[GBonusTariffToKalaId],
	[GBonusTariffId],
	[GKalaId]
) VALUES (
	@GBonusTariffToKalaId,
	@GBonusTariffId,
	@GKalaId
)
SELECT @GBonusTariffToKalaId AS GBonusTariffToKalaId";
            this.ExecuteCommand(query);

            // Joins View_KalaService on GKalaID. Goods missing from the view are left out, and
            // links of all tariffs are returned.
            query = @"CREATE PROCEDURE [dbo].[usp_BonusTariffToKalaSelectAll]
AS
SET NOCOUNT ON
SELECT Btt.GBonusTariffToKalaId, Btt.GBonusTariffId, Btt.GKalaId, Kl.GroupCode, Kl.GroupName, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.FaniNo, Kl.PeygiriNo, Kl.KalaDesc, Kl.KalaDesc2, Kl.KalaDesc3, Kl.KalaDesc4, Kl.barCode, Kl.IranCode
FROM dbo.BonusTariffToKala AS Btt INNER JOIN dbo.View_KalaService AS Kl ON Btt.GKalaId = Kl.GKalaID";
            this.ExecuteCommand(query);

            query = @"CREATE PROCEDURE [dbo].[usp_BonusTariffToKalaSelectAllByGBonusTariffId]
(
	@GBonusTariffId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Btt.GBonusTariffToKalaId, Btt.GBonusTariffId, Btt.GKalaId, Kl.GroupCode, Kl.GroupName, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.FaniNo, Kl.PeygiriNo, Kl.KalaDesc, Kl.KalaDesc2, Kl.KalaDesc3, Kl.KalaDesc4, Kl.barCode, Kl.IranCode
FROM dbo.BonusTariffToKala AS Btt INNER JOIN dbo.View_KalaService AS Kl ON Btt.GKalaId = Kl.GKalaID
WHERE Btt.GBonusTariffId = @GBonusTariffId";
            this.ExecuteCommand(query);

            query = @"CREATE PROCEDURE [dbo].[usp_BonusTariffToKalaDelete]
(
	@GBonusTariffToKalaId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM [BonusTariffToKala] WHERE [GBonusTariffToKalaId] = @GBonusTariffToKalaId";
            this.ExecuteCommand(query);

            // Removes all goods links of one tariff. Other tariffs' links to the same good stay.
            query = @"CREATE PROCEDURE [dbo].[usp_BonusTariffToKalaDeleteByGBonusTariffId]
(
	@GBonusTariffId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM [BonusTariffToKala] WHERE [GBonusTariffId] = @GBonusTariffId";
            this.ExecuteCommand(query);
        }
    }
}
