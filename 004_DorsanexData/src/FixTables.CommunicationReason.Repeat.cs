/*
 * Creates the contact-reason lookup table, gives its IsPermanent flag a default of 0, and fills it
 * with seven rows whose ids are fixed at 1 to 7. The three commands must run in this order,
 * because the default constraint and the seed rows both need the table to exist. View_CRMActivity
 * in CRMActivity joins this table, so the table must exist before that view is altered.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {

        private void CommunicationReason()
        {
            string sql = "CREATE TABLE [dbo].[CommunicationReason](\r\n" +
                "\t[CommunicationReasonId] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                "\t[CommunicationReasonTitle] [nvarchar](100) NOT NULL,\r\n" +
                "\t[IsPermanent] [bit] NOT NULL,\r\n" +
                " CONSTRAINT [PK_CommunicationReason] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "\t[CommunicationReasonId] ASC\r\n" +
                ") ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            ExecuteCommand(sql);

            sql = "ALTER TABLE [dbo].[CommunicationReason] ADD  CONSTRAINT [DF_CommunicationReason_IsPermanent]  DEFAULT 0 FOR [IsPermanent]";
            ExecuteCommand(sql);

            // IDENTITY_INSERT lets these rows take ids 1 to 7 instead of generated ones, so the
            // numbers stored in CRMActivity.CommunicationReason line up with them. Generated ids
            // then continue from 8. Every seed row sets IsPermanent to 1, unlike the default of 0.
            sql = "SET IDENTITY_INSERT dbo.CommunicationReason ON;\r\n" +
                "INSERT INTO [dbo].CommunicationReason (CommunicationReasonId, CommunicationReasonTitle, IsPermanent) VALUES (1, N'اطلاع از شرایط فروش و قیمت', 1)\r\n"
                + "INSERT INTO [dbo].CommunicationReason (CommunicationReasonId, CommunicationReasonTitle, IsPermanent) VALUES (2, N'خرید', 1)\r\n"
                + "INSERT INTO [dbo].CommunicationReason (CommunicationReasonId, CommunicationReasonTitle, IsPermanent) VALUES (3, N'خدمات سایت', 1)\r\n"
                + "INSERT INTO [dbo].CommunicationReason (CommunicationReasonId, CommunicationReasonTitle, IsPermanent) VALUES (4, N'خدمات پس از فروش و گارانتی', 1)\r\n"
                + "INSERT INTO [dbo].CommunicationReason (CommunicationReasonId, CommunicationReasonTitle, IsPermanent) VALUES (5, N'چک برگشتی', 1)\r\n"
                + "INSERT INTO [dbo].CommunicationReason (CommunicationReasonId, CommunicationReasonTitle, IsPermanent) VALUES (6, N'قرارداد همکاری', 1)\r\n"
                + "INSERT INTO [dbo].CommunicationReason (CommunicationReasonId, CommunicationReasonTitle, IsPermanent) VALUES (7, N'خرید برای شرکت', 1)\r\n"
                + "SET IDENTITY_INSERT dbo.CommunicationReason OFF;";
            ExecuteCommand(sql);

        }

    }
}
