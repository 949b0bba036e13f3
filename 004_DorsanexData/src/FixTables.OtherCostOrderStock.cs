/*
 * Builds the OtherCostOrderStock table and its stored procedures by running four SQL scripts in
 * order through ExecuteCommand. The table is created first, its column defaults are attached next,
 * and the delete and insert procedures come last. Each procedure gets its own call because SQL
 * Server requires CREATE PROCEDURE to start its own batch.
 */
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void OtherCostOrderStock()
        {
            // Price and VATPrice are decimal(18, 0), so any fractional amount is rounded to a
            // whole number when stored. Id is the clustered key, while GId is the row GUID that
            // the insert procedure hands back.
            string sqlCommand = @"CREATE TABLE [dbo].[OtherCostOrderStock](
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
            ExecuteCommand(sqlCommand);

            // Both defaults run in one batch and apply only when an insert omits the column. The
            // insert procedure below passes GId and PardakhtTypeCode explicitly, so it never
            // relies on them.
            sqlCommand = @"ALTER TABLE [dbo].[OtherCostOrderStock] ADD  CONSTRAINT [DF_OtherCostOrderStock_GId]  DEFAULT (newid()) FOR [GId]
ALTER TABLE [dbo].[OtherCostOrderStock] ADD  CONSTRAINT [DF_OtherCostOrderStock_PardakhtTypeCode]  DEFAULT ((4)) FOR [PardakhtTypeCode]";
            ExecuteCommand(sqlCommand);

            // Removes every cost row of one order stock at once, not a single row. With ANSI_NULLS
            // on, a NULL argument matches no rows.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_OtherCostOrderStockDelete]
(
	@GOrderStockId uniqueidentifier
)
AS
BEGIN
	DELETE FROM [dbo].[OtherCostOrderStock]
	WHERE GOrderStockId = @GOrderStockId
END";
            ExecuteCommand(sqlCommand);

            // The procedure makes the GId itself with NEWID and returns it as a one-row result, so
            // callers read the new key from that result set rather than from Id. When omitted,
            // VATPrice falls back to 0, and GAttachFileId and TaxId fall back to NULL.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_OtherCostOrderStockInsert]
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
            ExecuteCommand(sqlCommand);
        }
    }
}
