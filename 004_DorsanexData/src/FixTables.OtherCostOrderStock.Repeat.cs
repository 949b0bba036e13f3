/*
 * Builds the OtherCostOrderStock table and its stored procedures by passing T-SQL batches to
 * ExecuteCommand in order. The table must exist before the defaults and procedures refer to it.
 * Each cost row links to an order through GOrderStockId and carries a debit (_D) and a credit (_C)
 * set of ledger account ids.
 */
using Dorsanex.Framework;
using Dorsanex.Framework.Data;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void OtherCostOrderStock()
        {
            // Price and VATPrice are decimal(18, 0), so fractional amounts are rounded when
            // stored, for example 12.6 becomes 13. Id is the clustered key, and GId is a separate
            // row guid.
            var sql = @"CREATE TABLE [dbo].[OtherCostOrderStock](
	[Id] [bigint] IDENTITY(1,1) NOT NULL,
	[Description] [nvarchar](50) NULL,
	[Price] [decimal](18, 0) NOT NULL,
	[OtherCostTypeCode] [int] NULL,
	[GId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GOrderStockId] [uniqueidentifier] NULL,
	[GMoinId_D] [uniqueidentifier] NULL,
	[GTafzilId_D] [uniqueidentifier] NULL,
	[GTafzil5Id_D] [uniqueidentifier] NULL,
	[GTafzil6Id_D] [uniqueidentifier] NULL,
	[GMoinId_C] [uniqueidentifier] NULL,
	[GTafzilId_C] [uniqueidentifier] NULL,
	[GTafzil5Id_C] [uniqueidentifier] NULL,
	[GTafzil6Id_C] [uniqueidentifier] NULL,
	[GOtherCostStockTypeID] [uniqueidentifier] NULL,
	[PardakhtTypeCode] [tinyint] NOT NULL,
	[VATPrice] [decimal](18, 0) NULL,
	[GAttachFileId] [uniqueidentifier] NULL,
	[TaxId] [nvarchar](50) NULL,
 CONSTRAINT [PK_OtherCostOrderStock] PRIMARY KEY CLUSTERED
(
	[Id] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);
            // These defaults apply only when an insert omits the column. The insert procedure
            // below always supplies both GId and PardakhtTypeCode.
            sql = @"ALTER TABLE [dbo].[OtherCostOrderStock] ADD  CONSTRAINT [DF_OtherCostOrderStock_GId]  DEFAULT (newid()) FOR [GId]
ALTER TABLE [dbo].[OtherCostOrderStock] ADD  CONSTRAINT [DF_OtherCostOrderStock_PardakhtTypeCode]  DEFAULT ((4)) FOR [PardakhtTypeCode]";
            ExecuteCommand(sql);
            // CREATE PROCEDURE must start its own batch, so each procedure gets its own
            // ExecuteCommand call. This procedure removes every cost row of one order, and an
            // order with no rows deletes nothing.
            sql = @"CREATE PROCEDURE [dbo].[usp_OtherCostOrderStockDelete]
(
	@GOrderStockId uniqueidentifier
)
AS
BEGIN
	DELETE FROM [dbo].[OtherCostOrderStock]
	WHERE GOrderStockId = @GOrderStockId
END";
            ExecuteCommand(sql);
            // The procedure generates GId itself and returns it as a one-row result, so callers
            // read the new row's guid there rather than Id. VATPrice defaults to 0 here, although
            // the column accepts NULL.
            sql = @"CREATE PROCEDURE [dbo].[usp_OtherCostOrderStockInsert]
(
    @Description nvarchar(50),
    @Price decimal(18, 0),
    @GCompanyID uniqueidentifier,
    @GOrderStockId uniqueidentifier,
    @OtherCostTypeCode int,
    @GMoinId_D uniqueidentifier,
    @GTafzilId_D uniqueidentifier,
    @GTafzil5Id_D uniqueidentifier,
    @GTafzil6Id_D uniqueidentifier,
	@GMoinId_C uniqueidentifier,
    @GTafzilId_C uniqueidentifier,
    @GTafzil5Id_C uniqueidentifier,
    @GTafzil6Id_C uniqueidentifier,
    @GOtherCostStockTypeID uniqueidentifier,
    @PardakhtTypeCode tinyint,
	@VATPrice decimal(18, 0) = 0,
    @GAttachFileId uniqueidentifier = NULL,
	@TaxId nvarchar(50) = NULL
)
AS
SET NOCOUNT ON
DECLARE @GId uniqueidentifier
SET @GId = NEWID()
INSERT INTO [OtherCostOrderStock] (
    [Description],
    [Price],
    [GId],
    [GCompanyID],
    [GOrderStockId],
    [OtherCostTypeCode],
    [GMoinId_D],
    [GTafzilId_D],
    [GTafzil5Id_D],
    [GTafzil6Id_D],
    [GMoinId_C],
    [GTafzilId_C],
    [GTafzil5Id_C],
    [GTafzil6Id_C],
    [GOtherCostStockTypeID],
    [PardakhtTypeCode],
    [VATPrice],
    [GAttachFileId],
	[TaxId]
) VALUES (
    @Description,
    @Price,
    @GId,
    @GCompanyID,
    @GOrderStockId,
    @OtherCostTypeCode,
    @GMoinId_D,
    @GTafzilId_D,
    @GTafzil5Id_D,
    @GTafzil6Id_D,
    @GMoinId_C,
    @GTafzilId_C,
    @GTafzil5Id_C,
    @GTafzil6Id_C,
    @GOtherCostStockTypeID,
    @PardakhtTypeCode,
    @VATPrice,
    @GAttachFileId,
	@TaxId
)
SELECT @GId AS GId";
            ExecuteCommand(sql);
        }
    }
}
