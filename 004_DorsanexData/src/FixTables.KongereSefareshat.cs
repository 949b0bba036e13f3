/*
 * Creates the payment-to-item link table and later widens its price columns, defines a lookup view
 * that joins foreign orders to their shipments, items and proformas, and seeds the fixed list of
 * proforma payment methods. Each method sends its statements one at a time through ExecuteCommand,
 * and every ALTER expects an object or column made by an earlier statement.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void FOPayToKala()
        {
            string sql = @"CREATE TABLE [dbo].[FOPayToKala](
	[GFOPayToKalaId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GFOPayID] [uniqueidentifier] NOT NULL,
	[GFOPayKalaID] [uniqueidentifier] NOT NULL,
	[UnitPrice] [decimal](18, 4) NOT NULL,
 CONSTRAINT [PK_FOPayToKala] PRIMARY KEY CLUSTERED
(
	[GFOPayToKalaId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(sql);
            // The key column is NOT NULL but has no value source of its own, so this default gives
            // inserts that omit it a fresh GUID.
            sql = "ALTER TABLE [dbo].[FOPayToKala] ADD  CONSTRAINT [DF_FOPayToKala_GFOPayToKalaId] DEFAULT (newid()) FOR [GFOPayToKalaId]";
            this.ExecuteCommand(sql);
            // The default of 0 is what lets a NOT NULL column be added to a table that already has
            // rows, since SQL Server fills them with 0.
            sql = "ALTER TABLE dbo.FOPayToKala ADD KalaPrice decimal(18, 4) NOT NULL CONSTRAINT DF_FOPayToKala_KalaPrice DEFAULT 0";
            this.ExecuteCommand(sql);
            // Going from (18, 4) to (25, 10) raises integer digits from 14 to 15 and decimals from
            // 4 to 10, so every stored value still fits; KalaPrice is widened only after the ADD
            // above creates it.
            sql = "ALTER TABLE dbo.FOPayToKala ALTER COLUMN UnitPrice decimal(25, 10) NOT NULL";
            this.ExecuteCommand(sql);
            sql = "ALTER TABLE dbo.FOPayToKala ALTER COLUMN KalaPrice decimal(25, 10) NOT NULL";
            this.ExecuteCommand(sql);
        }
        private void LovKalaOrder()
        {
            // The placeholder body only has to make the CREATE valid, and the ALTER below supplies
            // the real definition, so the two must run in this order.
            string sql = @"CREATE VIEW [dbo].[View_LovKalaOrder] AS
SELECT TOP 1 * FROM  dbo.FOKalaOrder";
            this.ExecuteCommand(sql);
            // All joins are INNER, so a row appears only for a FOPayKala item whose shipment,
            // order, proforma, vendor record and product all match.
            sql = @"ALTER VIEW [dbo].[View_LovKalaOrder]
AS
SELECT dbo.FOKalaOrder.GKalaOrderID, dbo.FOKalaOrder.GProfermaID, dbo.FOKalaOrder.OrderNo, dbo.FOKalaOrder.RegisterDate AS KalaOrderDate,
        dbo.FOKalaOrder.AtfNo, dbo.FOKalaOrder.Description AS KalaOrderDesc, dbo.Proferma.ProfermaNo, dbo.Proferma.RegisterDate AS ProfermaDate,
        dbo.Proferma.GSubDetailID, dbo.tblSubDetailGroup.SubDetailCode, dbo.tblSubDetailGroup.SubDetailName, dbo.FOPayMahmoleh.MahmolehNo,
        dbo.FOPayMahmoleh.MahmolehSendDate, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblKala.barCode,
        dbo.FOPayKala.GKalaID, dbo.FOPayKala.QuantityV1, dbo.FOPayKala.GFOPayKalaID, dbo.FOPayKala.GFOPayMahmolehID
FROM  dbo.FOKalaOrder INNER JOIN
        dbo.FOPayMahmoleh ON dbo.FOKalaOrder.GKalaOrderID = dbo.FOPayMahmoleh.GKalaOrderID INNER JOIN
        dbo.FOPayKala ON dbo.FOPayMahmoleh.FOPayMahmolehID = dbo.FOPayKala.GFOPayMahmolehID INNER JOIN
        dbo.Proferma ON dbo.FOKalaOrder.GProfermaID = dbo.Proferma.GProfermaID INNER JOIN
        dbo.tblSubDetailGroup ON dbo.Proferma.GSubDetailID = dbo.tblSubDetailGroup.GSubDetailID INNER JOIN
        dbo.tblKala ON dbo.FOPayKala.GKalaID = dbo.tblKala.GKalaID";
            this.ExecuteCommand(sql);
        }
        private void NahvePardakht()
        {
            string sql = @"INSERT INTO [NahvehPardakhtForProferma]([NahvehPardakhtForProfermaID],[NahvehPardakhtTitle]) VALUES (1, N'تجارت براساس حساب باز')
INSERT INTO [NahvehPardakhtForProferma]([NahvehPardakhtForProfermaID],[NahvehPardakhtTitle]) VALUES (2, N'بروات وصولي ساده')
INSERT INTO [NahvehPardakhtForProferma]([NahvehPardakhtForProfermaID],[NahvehPardakhtTitle]) VALUES (3, N'بروات وصولي اسنادي')
INSERT INTO [NahvehPardakhtForProferma]([NahvehPardakhtForProfermaID],[NahvehPardakhtTitle]) VALUES (4, N'اعتبار اسنادي')
INSERT INTO [NahvehPardakhtForProferma]([NahvehPardakhtForProfermaID],[NahvehPardakhtTitle]) VALUES (5, N'صد در صد پيش پرداخت')";
            this.ExecuteCommand(sql);
        }
    }
}
