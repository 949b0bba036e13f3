/*
 * Creates the TransferService table, which holds service lines attached to a transfer through
 * GTransferId, and View_TransferService over it. The default on GTransferServiceId is added by a
 * separate statement once the table exists, and the view comes last because it selects from the
 * table. Each line records a service, its quantity and unit price, and a credit side and a debit
 * side, each with an account and sub-detail links.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs three statements in order: the table, then the key default, then the view.
        /// </summary>
        private void TransferService()
        {
            // The clustered primary key is the GUID column. TransferServiceId is a separate bigint
            // identity that starts at 1 and grows by 1. Apart from the key, GServiceId, Quantity
            // and UnitPrice are the only required values.
            string query = "CREATE TABLE [dbo].[TransferService](\r\n" +
                            "\t[TransferServiceId] [bigint] IDENTITY(1,1) NOT NULL,\r\n" +
                            "\t[GTransferServiceId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                            "\t[GServiceId] [uniqueidentifier] NOT NULL,\r\n" +
                            "\t[Quantity] [decimal](25, 8) NOT NULL,\r\n" +
                            "\t[UnitPrice] [decimal](18, 0) NOT NULL,\r\n" +
                            "\t[GCompanyID] [uniqueidentifier] NULL,\r\n" +
                            "\t[GTransferId] [uniqueidentifier] NULL,\r\n" +
                            "\t[Description] [nvarchar](100) NULL,\r\n" +
                            "\t[GCreditAccID] [uniqueidentifier] NULL,\r\n" +
                            "\t[GPeymankarID] [uniqueidentifier] NULL,\r\n" +
                            "\t[GCreditSubDetailID5] [uniqueidentifier] NULL,\r\n" +
                            "\t[GCreditSubDetailID6] [uniqueidentifier] NULL,\r\n" +
                            "\t[GDebitAccID] [uniqueidentifier] NULL,\r\n" +
                            "\t[GDebitSubDetailID] [uniqueidentifier] NULL,\r\n" +
                            "\t[GDebitSubDetailID5] [uniqueidentifier] NULL,\r\n" +
                            "\t[GDebitSubDetailID6] [uniqueidentifier] NULL,\r\n" +
                            " CONSTRAINT [PK_TransferService] PRIMARY KEY CLUSTERED \r\n" +
                            "(\r\n" +
                            "\t[GTransferServiceId] ASC\r\n" +
                            ") ON [PRIMARY]\r\n" +
                            ") ON [PRIMARY]";
            this.ExecuteCommand(query);

            // With this default, an insert may leave out GTransferServiceId and get a new NEWID
            // value. Without it, every insert would have to supply the NOT NULL key.
            query = "ALTER TABLE [dbo].[TransferService] ADD  CONSTRAINT [DF_TransferService_GTransferServiceId]  DEFAULT (newid()) FOR [GTransferServiceId]";
            this.ExecuteCommand(query);

            // The join to ServiceInfo is INNER, so a line whose GServiceId has no ServiceInfo row
            // does not appear in the view. All other joins are LEFT OUTER and give NULL names when
            // an account or sub-detail is missing. SQL Server expands Pds.* when the view is
            // created, so columns added to TransferService later do not appear until the view is
            // refreshed.
            query = "CREATE VIEW [dbo].[View_TransferService]\r\n" +
                    "AS\r\n" +
                    "SELECT Pds.*, SI.ServiceCode, SI.ServiceName, Cd.AccCode AS CreditAccCode, Cd.AccName AS CreditAccName, Sdtl.SubDetailCode AS PeymankarNo, Sdtl.SubDetailName AS PeymankarName, \r\n" +
	                "\tCSdtl5.SubDetailCode AS CreditSubDetailCode5, CSdtl5.SubDetailName AS CreditSubDetailName5, CSdtl6.SubDetailCode AS CreditSubDetailCode6, CSdtl6.SubDetailName AS CreditSubDetailName6,\r\n" +
	                "\tDd.AccCode AS DebitAccCode, Dd.AccName AS DebitAccName, Sdtl4.SubDetailCode AS DebitSubDetailCode, Sdtl4.SubDetailName AS DebitSubDetailName, \r\n" +
	                "\tSdtl5.SubDetailCode AS DebitSubDetailCode5, Sdtl5.SubDetailName AS DebitSubDetailName5,\tSdtl6.SubDetailCode AS DebitSubDetailCode6, Sdtl6.SubDetailName AS DebitSubDetailName6\r\n" +
                    "FROM  dbo.TransferService AS Pds INNER JOIN\r\n" +
	                "\tdbo.ServiceInfo AS SI ON Pds.GServiceId = SI.GServiceID LEFT OUTER JOIN\r\n" +
	                "\tdbo.tblCoding AS Cd ON Pds.GCreditAccID = Cd.GAccID LEFT OUTER JOIN\r\n" +
	                "\tdbo.tblSubDetailGroup AS Sdtl ON Pds.GPeymankarID = Sdtl.GSubDetailID LEFT OUTER JOIN\r\n" +
	                "\tdbo.tblSubDetailGroup AS CSdtl5 ON Pds.GCreditSubDetailID5 = CSdtl5.GSubDetailID LEFT OUTER JOIN\r\n" +
	                "\tdbo.tblSubDetailGroup AS CSdtl6 ON Pds.GCreditSubDetailID6 = CSdtl6.GSubDetailID LEFT OUTER JOIN\r\n" +
	                "\tdbo.tblCoding AS Dd ON Pds.GDebitAccID = Dd.GAccID LEFT OUTER JOIN\r\n" +
	                "\tdbo.tblSubDetailGroup AS Sdtl4 ON Pds.GDebitSubDetailID = Sdtl4.GSubDetailID LEFT OUTER JOIN\r\n" +
	                "\tdbo.tblSubDetailGroup AS Sdtl5 ON Pds.GDebitSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN\r\n" +
	                "\tdbo.tblSubDetailGroup AS Sdtl6 ON Pds.GDebitSubDetailID6 = Sdtl6.GSubDetailID";
            this.ExecuteCommand(query);
        }
    }
}
