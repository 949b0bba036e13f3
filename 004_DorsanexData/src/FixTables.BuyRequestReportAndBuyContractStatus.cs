/*
 * Sets up purchase-contract statuses and the purchase-request report. BuyRequestReport creates the
 * BuyContractStatus lookup and seeds codes 1 to 3. BuyContractStatus creates
 * usp_BuyRequestSelectReport by creating it and then altering it.
 */
using System.ComponentModel;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void BuyRequestReport()
        {
            string quer = @"CREATE TABLE [dbo].[BuyContractStatus](
	[BuyContractStatusCode] [int] NOT NULL,
	[BuyContractStatusName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_BuyContractStatus] PRIMARY KEY CLUSTERED
(
	[BuyContractStatusCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            ExecuteCommand(quer);

            // All three rows go in one batch. Because the codes are the primary key, running this
            // again fails on duplicates.
            quer = @"INSERT INTO [dbo].[BuyContractStatus]([BuyContractStatusCode], [BuyContractStatusName]) VALUES (1, N'ثبت شده')
INSERT INTO [dbo].[BuyContractStatus]([BuyContractStatusCode], [BuyContractStatusName]) VALUES (2, N'تائید شده')
INSERT INTO [dbo].[BuyContractStatus]([BuyContractStatusCode], [BuyContractStatusName]) VALUES (3, N'ابطال یافته')";

            ExecuteCommand(quer);
        }

        private void BuyContractStatus()
        {
            string quer = @"CREATE PROCEDURE [dbo].[usp_BuyRequestSelectReport]
AS
SELECT * FROM BuyRequest";

            ExecuteCommand(quer);

            // Each request line shows the requested amount, the QuantityV1 total of receipt items
            // for the same request and item, and the difference. So 10 requested and 4 received
            // gives RemainAmount 6, and with no receipts it gives 0 received and 10 remaining.
            // Through COALESCE, a header cancellation takes precedence over a line cancellation.
            // Dates are compared as text, inclusive at both ends. Requests with no detail lines
            // are left out by the INNER JOIN.
            quer = @"ALTER PROCEDURE [dbo].[usp_BuyRequestSelectReport]
(
	@FromDate nvarchar(10),
	@ToDate nvarchar(10)
)
AS
SELECT br.GBuyRequestId, br.RequestNumber, br.Atf, br.RequestDate, br.SubDetailCode, br.SubDetailName, br.[Description],
	brd.Amount AS RequestAmount, ISNULL(Amt, 0) AS RecieptAmount, brd.Amount - ISNULL(Amt, 0) AS RemainAmount, kl.KalaNo, kl.KalaName,
	kl.vahed1, kl.FaniNo, brd.StName, brd.KalaDescript, brd.GkalaId, kl.KalaDesc, kl.KalaDesc2, kl.KalaDesc3, kl.KalaDesc4,
	br.BuyRequestStatusCode, brd.BuyRequestDetailStatusCode, COALESCE(br.CancelBy, brd.CancelBy) AS CancelBy,
	COALESCE(br.CancelDate, brd.CancelDate) AS CancelDate, COALESCE(cb.uName, cu.uName) AS CancelByName
FROM dbo.View_BuyRequest AS br INNER JOIN
	dbo.BuyRequestDetail AS brd ON br.GBuyRequestId = brd.GBuyRequestId LEFT OUTER JOIN
    dbo.TUA_User AS cb ON cb.GuCode = br.CancelBy LEFT OUTER JOIN
    dbo.TUA_User AS cu ON cu.GuCode = brd.CancelBy LEFT OUTER JOIN
	dbo.tblKala AS kl ON brd.GKalaId = kl.GKalaID OUTER APPLY
	(SELECT SUM(QuantityV1) AS Amt
		FROM tblReceiptStock AS Rcs INNER JOIN tblReceiptStockItem AS Rci ON Rcs.GReceiptStockID = Rci.GReceiptStockID
		WHERE Rcs.GBuyRequestId = brd.GBuyRequestId AND Rci.GKalaID = brd.GKalaId) AS Buyy
WHERE br.RequestDate BETWEEN @FromDate AND @ToDate";
            ExecuteCommand(quer);
        }
    }
}
