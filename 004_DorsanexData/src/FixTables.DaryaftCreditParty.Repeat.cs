/*
 * Creates the DaryaftCreditParty table in two steps: the table and its clustered primary key
 * first, then the default and foreign keys that need the table to exist. The foreign keys also
 * need CreditParty and tblDaryaft to exist.
 */
using Dorsanex.Common;
using Dorsanex.Core;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void DaryaftCreditParty()
        {
            // CreditPartyPrice is decimal(18, 0), so it stores whole numbers only.
            var createTable =
               @"CREATE TABLE [dbo].[DaryaftCreditParty](
	[DaryaftCreditPartyId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GDaryaftId] [uniqueidentifier] NOT NULL,
	[GCreditPartyID] [uniqueidentifier] NOT NULL,
	[CreditPartyPrice] [decimal](18, 0) NOT NULL,
 CONSTRAINT [PK_DaryaftCreditParty] PRIMARY KEY CLUSTERED
(
	[DaryaftCreditPartyId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(createTable);

            // One batch of statements: new rows get a newid() key when none is given. Deleting a
            // tblDaryaft row cascades to its rows here.
            createTable =
                @"ALTER TABLE [dbo].[DaryaftCreditParty] ADD  CONSTRAINT [DF_DaryaftCreditParty_DaryaftCreditPartyId]  DEFAULT (newid()) FOR [DaryaftCreditPartyId]
ALTER TABLE [dbo].[DaryaftCreditParty]  WITH CHECK ADD  CONSTRAINT [FK_DaryaftCreditParty_CreditParty] FOREIGN KEY([GCreditPartyID])
REFERENCES [dbo].[CreditParty] ([GCreditPartyID])
ALTER TABLE [dbo].[DaryaftCreditParty] CHECK CONSTRAINT [FK_DaryaftCreditParty_CreditParty]
ALTER TABLE [dbo].[DaryaftCreditParty]  WITH CHECK ADD  CONSTRAINT [FK_DaryaftCreditParty_tblDaryaft] FOREIGN KEY([GDaryaftId])
REFERENCES [dbo].[tblDaryaft] ([GDaryaftID])
ON DELETE CASCADE
ALTER TABLE [dbo].[DaryaftCreditParty] CHECK CONSTRAINT [FK_DaryaftCreditParty_tblDaryaft]";
            ExecuteCommand(createTable);
        }
    }
}
