/*
 * Creates TashimCostSanadrad, a table of debit and credit line items, each tied to a GDoreMaliID
 * and clustered on a GUID key that defaults to NEWID(). The table is made in one batch, and the
 * default is attached in a second batch that needs the table to exist.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void TashimCostSanadrad()
        {
            var strSql = "";

            // SanadradID is an identity but not the key. Debit, Credit, AccKind, CurrencyRate,
            // GDoreMaliID, GSanadradID, TikStatus, ArticleTypeCode and HasDuplicate are NOT NULL
            // with no default, so every insert must supply them. Debit and Credit hold whole
            // numbers in numeric(18, 0), while CurrencyPrice keeps eight decimal places.
            strSql += "CREATE TABLE [dbo].[TashimCostSanadrad](" + "\r\n";
            strSql += "	[GTashimCostSanadradID] [uniqueidentifier] ROWGUIDCOL  NOT NULL," + "\r\n";
            strSql += "	[SanadradID] [int] IDENTITY(1,1) NOT NULL," + "\r\n";
            strSql += "	[Debit] [numeric](18, 0) NOT NULL," + "\r\n";
            strSql += "	[Credit] [numeric](18, 0) NOT NULL," + "\r\n";
            strSql += "	[AccKind] [tinyint] NOT NULL," + "\r\n";
            strSql += "	[SerialId] [int] NULL," + "\r\n";
            strSql += "	[Description] [nvarchar](1000) NULL," + "\r\n";
            strSql += "	[CurrencyPrice] [decimal](26, 8) NULL," + "\r\n";
            strSql += "	[CurrencyRate] [money] NOT NULL," + "\r\n";
            strSql += "	[GDoreMaliID] [uniqueidentifier] NOT NULL," + "\r\n";
            strSql += "	[GSanadradID] [uniqueidentifier] NOT NULL," + "\r\n";
            strSql += "	[GCompanyID] [uniqueidentifier] NULL," + "\r\n";
            strSql += "	[GGSanadradID] [uniqueidentifier] NULL," + "\r\n";
            strSql += "	[GAccID] [uniqueidentifier] NULL," + "\r\n";
            strSql += "	[GSanadID] [uniqueidentifier] NULL," + "\r\n";
            strSql += "	[GSubDetailID] [uniqueidentifier] NULL," + "\r\n";
            strSql += "	[GSubDetailID5] [uniqueidentifier] NULL," + "\r\n";
            strSql += "	[GSubDetailID6] [uniqueidentifier] NULL," + "\r\n";
            strSql += "	[GCurrencyTypeID] [uniqueidentifier] NULL," + "\r\n";
            strSql += "	[GSerialId] [uniqueidentifier] NULL," + "\r\n";
            strSql += "	[GSubDetailIDVAT] [uniqueidentifier] NULL," + "\r\n";
            strSql += "	[MashmolKind] [int] NULL," + "\r\n";
            strSql += "	[VATKind] [int] NULL," + "\r\n";
            strSql += "	[CreatedBy] [uniqueidentifier] NULL," + "\r\n";
            strSql += "	[CreatedDate] [datetime] NULL," + "\r\n";
            strSql += "	[TikStatus] [int] NOT NULL," + "\r\n";
            strSql += "	[TikDate] [datetime] NULL," + "\r\n";
            strSql += "	[TikRahgiri] [nvarchar](10) NULL," + "\r\n";
            strSql += "	[ArticleTypeCode] [int] NOT NULL," + "\r\n";
            strSql += "	[HasDuplicate] [bit] NOT NULL," + "\r\n";
            strSql += "	[TaxId] [nvarchar](50) NULL," + "\r\n";
            strSql += "	[TaxIdDateTime] [datetime] NULL," + "\r\n";
            strSql += "	[TaxIdUserId] [uniqueidentifier] NULL," + "\r\n";
            strSql += "	[SanadNo] [int] NULL," + "\r\n";
            strSql += "	[SanadDate] [char](10) NULL," + "\r\n";
            strSql += " CONSTRAINT [PK_TashimCostSanadrad] PRIMARY KEY CLUSTERED " + "\r\n";
            strSql += "(" + "\r\n";
            strSql += "	[GTashimCostSanadradID] ASC" + "\r\n";
            strSql += ")) ON [PRIMARY]";

            ExecuteCommand(strSql);

            strSql = "";
            // Only the key receives a default, so CreatedDate and the other nullable columns stay
            // NULL unless an insert sets them.
            strSql += "ALTER TABLE [dbo].[TashimCostSanadrad] ADD  CONSTRAINT [DF_TashimCostSanadrad_GTashimCostSanadradID]  DEFAULT (newid()) FOR [GTashimCostSanadradID]";

            ExecuteCommand(strSql);
        }

    }
}
