/*
 * Creates the DaryaftCreditParty link table in two batches: first the table with its clustered
 * primary key, then the key default and both foreign keys, which require the table to exist.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// The CreditParty and tblDaryaft tables must already exist, or the foreign-key batch
        /// fails.
        /// </summary>
        private void DaryaftCreditParty()
        {
            // CreditPartyPrice is decimal(18, 0), so amounts are stored as whole numbers; a value
            // like 12.5 loses its fraction.
            string sql = @"CREATE TABLE [dbo].[DaryaftCreditParty](
	[DaryaftCreditPartyId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GDaryaftId] [uniqueidentifier] NOT NULL,
	[GCreditPartyID] [uniqueidentifier] NOT NULL,
	[CreditPartyPrice] [decimal](18, 0) NOT NULL,
 CONSTRAINT [PK_DaryaftCreditParty] PRIMARY KEY CLUSTERED
(
	[DaryaftCreditPartyId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            // Only the tblDaryaft key cascades, so deleting a CreditParty that still has links is
            // rejected.
            sql = @"ALTER TABLE [dbo].[DaryaftCreditParty] ADD  CONSTRAINT [DF_DaryaftCreditParty_DaryaftCreditPartyId]  DEFAULT (newid()) FOR [DaryaftCreditPartyId]
ALTER TABLE [dbo].[DaryaftCreditParty]  WITH CHECK ADD  CONSTRAINT [FK_DaryaftCreditParty_CreditParty] FOREIGN KEY([GCreditPartyID])
REFERENCES [dbo].[CreditParty] ([GCreditPartyID])
ALTER TABLE [dbo].[DaryaftCreditParty] CHECK CONSTRAINT [FK_DaryaftCreditParty_CreditParty]
ALTER TABLE [dbo].[DaryaftCreditParty]  WITH CHECK ADD  CONSTRAINT [FK_DaryaftCreditParty_tblDaryaft] FOREIGN KEY([GDaryaftId])
REFERENCES [dbo].[tblDaryaft] ([GDaryaftID])
ON DELETE CASCADE
ALTER TABLE [dbo].[DaryaftCreditParty] CHECK CONSTRAINT [FK_DaryaftCreditParty_tblDaryaft]";
            ExecuteCommand(sql);
        }
    }
}
