/*
 * Creates the CommunicationReason lookup table and seeds it with seven reasons under fixed ids;
 * View_CRMActivity joins CRMActivity.CommunicationReason to CommunicationReasonId.
 */
namespace Dorsanex.Data {
    public partial class FixTables {
        private void CommunicationReason() {
            string commandText = @"CREATE TABLE [dbo].[CommunicationReason](
	[CommunicationReasonId] [int] IDENTITY(1,1) NOT NULL,
	[CommunicationReasonTitle] [nvarchar](100) NOT NULL,
	[IsPermanent] [bit] NOT NULL,
 CONSTRAINT [PK_CommunicationReason] PRIMARY KEY CLUSTERED
(
	[CommunicationReasonId] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(commandText);

            // Rows inserted without IsPermanent get 0; the seeded rows set it to 1 explicitly.
            commandText = @"ALTER TABLE [dbo].[CommunicationReason] ADD  CONSTRAINT [DF_CommunicationReason_IsPermanent]  DEFAULT 0 FOR [IsPermanent]";
            ExecuteCommand(commandText);

            // IDENTITY_INSERT lets the ids be fixed at 1 to 7 so that stored CommunicationReason
            // values match them, and the identity then continues above the highest inserted id.
            // Because ids start at 1, the value 0 never names a reason, and
            // usp_CRMActivitySelectAllByDate uses 0 to mean no filter.
            commandText = @"SET IDENTITY_INSERT dbo.CommunicationReason ON;
INSERT INTO [dbo].CommunicationReason (CommunicationReasonId, CommunicationReasonTitle, IsPermanent) VALUES (1, N'اطلاع از شرایط فروش و قیمت', 1)
INSERT INTO [dbo].CommunicationReason (CommunicationReasonId, CommunicationReasonTitle, IsPermanent) VALUES (2, N'خرید', 1)
INSERT INTO [dbo].CommunicationReason (CommunicationReasonId, CommunicationReasonTitle, IsPermanent) VALUES (3, N'خدمات سایت', 1)
INSERT INTO [dbo].CommunicationReason (CommunicationReasonId, CommunicationReasonTitle, IsPermanent) VALUES (4, N'خدمات پس از فروش و گارانتی', 1)
INSERT INTO [dbo].CommunicationReason (CommunicationReasonId, CommunicationReasonTitle, IsPermanent) VALUES (5, N'چک برگشتی', 1)
INSERT INTO [dbo].CommunicationReason (CommunicationReasonId, CommunicationReasonTitle, IsPermanent) VALUES (6, N'قرارداد همکاری', 1)
INSERT INTO [dbo].CommunicationReason (CommunicationReasonId, CommunicationReasonTitle, IsPermanent) VALUES (7, N'خرید برای شرکت', 1)
SET IDENTITY_INSERT dbo.CommunicationReason OFF;";
            ExecuteCommand(commandText);
        }
    }
}
