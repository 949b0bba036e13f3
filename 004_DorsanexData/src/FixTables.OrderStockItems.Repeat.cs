/*
 * Applies a fixed sequence of schema and data changes to tblOrderStockItems, sending each
 * statement through ExecuteCommand with the SQL text held in one reused string. Columns are added
 * first and then backfilled from the related order header, sale request, sale factor and prefactor
 * tables, so each backfill must stay after the ALTER that creates its column. The item view is
 * then redefined to expose the new columns, and the insert, print, factor lookup and stock and
 * remain reporting procedures are rebuilt on top of that table and view. Most backfills touch only
 * rows whose target is still null or zero, so running the sequence again leaves values already set
 * alone.
 */
namespace Dorsanex.Data
{
	public partial class FixTables
	{




		/// <summary>
		/// Runs every statement top to bottom and returns nothing. Only two backfills look at
		/// ExecuteCommand's boolean result. Every other result is ignored, and control moves on to
		/// the next statement whether the previous one succeeded or not.
		/// </summary>
		private void OrderStockItems()
		{
			string SQL;

			#region update 4.2.1.28

			// Both columns are added in one ALTER. RequestKalaRemain is NOT NULL, so it carries a
			// DEFAULT 0 constraint, and rows that already exist receive 0 when the column appears.
			SQL = "ALTER TABLE dbo.tblOrderStockItems ADD\r\n\tGRequestKalaDetailID uniqueidentifier NULL,\r\n\tRequestKalaRemain decimal(20, 8) NOT NULL CONSTRAINT DF_tblOrderStockItems_RequestKalaRemain DEFAULT 0";
			// The seeding update runs only when ExecuteCommand returns true for this ALTER.
			// RequestKalaRemain is therefore copied from Quantityv1 just when the column is new,
			// and remaining amounts changed later are not overwritten. For example, a row with
			// Quantityv1 12.5 starts with RequestKalaRemain 12.5.
			if (this.ExecuteCommand(SQL))
			{
				SQL = "UPDATE tblOrderStockItems SET RequestKalaRemain = Quantityv1";
				this.ExecuteCommand(SQL);
			}

			// VATPrice gets the same NOT NULL plus DEFAULT 0 treatment, so existing rows read 0
			// rather than null. The view and the print procedure below read this column.
			SQL = "ALTER TABLE dbo.tblOrderStockItems ADD VATPrice decimal(18, 0) NOT NULL CONSTRAINT DF_tblOrderStockItems_VATPrice DEFAULT 0";
			this.ExecuteCommand(SQL);


			#endregion

			#region update 4.2.1.29

			SQL = "ALTER TABLE dbo.tblOrderStockItems DROP COLUMN OrderStockID, KalaID, AccID, SubDetailID5, SubDetailID6, GQualityCode";
			this.ExecuteCommand(SQL);

			// GSaleRequestMasterId is read by the view join, the sale request backfill and the
			// remain procedure. GInvId is filled just below and is grouped on by the stock report.
			SQL = "ALTER TABLE dbo.tblOrderStockItems ADD\r\n\tGSaleRequestMasterId uniqueidentifier NULL,\r\n\tGInvId uniqueidentifier NULL";
			if (this.ExecuteCommand(SQL))
			{
				// Copies GInvID from each item's header row in tblOrderStock, matched on
				// GOrderStockID. Items that already hold a GInvId are skipped. Because of the
				// inner join, items with no matching header stay null.
				SQL = "UPDATE dbo.tblOrderStockItems SET GInvId = dbo.tblOrderStock.GInvID\r\nFROM   dbo.tblOrderStockItems INNER JOIN dbo.tblOrderStock ON dbo.tblOrderStockItems.GOrderStockID = dbo.tblOrderStock.GOrderStockID\r\nWHERE tblOrderStockItems.GInvID IS NULL";
				this.ExecuteCommand(SQL);
			}

			SQL = "ALTER TABLE dbo.tblOrderStockItems ADD\r\n\tCenterProjectId1 uniqueidentifier NULL,\r\n\tCenterProjectId2 uniqueidentifier NULL,\r\n\tMasrafUnitId uniqueidentifier NULL";
			this.ExecuteCommand(SQL);

			SQL = "ALTER TABLE dbo.tblOrderStockItems ADD KalaDescript nvarchar(500) NULL";
			this.ExecuteCommand(SQL);

			// Sets all three quantity columns to decimal(20, 8) in one batch. This must come after
			// RequestKalaRemain has been added. The same precision is used by the @Quantityv1,
			// @SecUnitQuantity and @RequestKalaRemain parameters of the insert procedure.
			SQL = "ALTER TABLE tblOrderStockItems ALTER COLUMN Quantityv1 decimal(20, 8)\r\nALTER TABLE tblOrderStockItems ALTER COLUMN SecUnitQuantity decimal(20, 8)\r\nALTER TABLE tblOrderStockItems ALTER COLUMN RequestKalaRemain decimal(20, 8) NOT NULL";
			this.ExecuteCommand(SQL);

			SQL = "ALTER TABLE dbo.tblOrderStockItems ADD\r\n\tFromSerial nvarchar(50) NULL,\r\n\tToSerial nvarchar(50) NULL";
			this.ExecuteCommand(SQL);

			// These three link columns are filled by the updates below. SaleUniqueId points at a
			// sale factor detail row, RequestUniqueId at a sale request detail row, and UniqueId
			// is the item's own key.
			SQL = "ALTER TABLE dbo.tblOrderStockItems ADD\r\n    SaleUniqueId uniqueidentifier NULL,\r\n    RequestUniqueId uniqueidentifier NULL,\r\n    UniqueId uniqueidentifier NULL";
			this.ExecuteCommand(SQL);

			// Gives a fresh NEWID() to every row whose UniqueId is null or the empty GUID. Rows
			// that already hold an identifier keep it, so a rerun changes nothing.
			SQL = "UPDATE dbo.tblOrderStockItems SET UniqueId = NEWID() WHERE ISNULL(UniqueId, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'";
			this.ExecuteCommand(SQL);

			SQL = "ALTER TABLE dbo.tblOrderStockItems ADD PreFactorUniqueId uniqueidentifier NULL";
			this.ExecuteCommand(SQL);

			// Matches each unlinked item to a SaleRequestDetail row that has the same sale request
			// master id and the same GKalaID. The match relies on GSaleRequestMasterId, so items
			// added before that column existed stay null.
			SQL = "UPDATE tblOrderStockItems SET RequestUniqueId = Srd.UniqueId\r\nFROM  dbo.tblOrderStockItems AS Osi INNER JOIN dbo.SaleRequestDetail AS Srd ON Osi.GSaleRequestMasterId = Srd.GSaleRequestMasterID AND Osi.GKalaID = Srd.GKalaID\r\nWHERE RequestUniqueId IS NULL";
			this.ExecuteCommand(SQL);

			// Goes through SalefactorOrderStock, which ties a sale factor to an order, to reach
			// SaleFactorDetail. An item is then linked to the detail row of a factor tied to its
			// own order that has the same GKalaID.
			SQL = "UPDATE tblOrderStockItems SET SaleUniqueId = Sale.UniqueId\r\nFROM  dbo.tblOrderStockItems AS Osi INNER JOIN\r\n      (SELECT Sfd.UniqueId, Sfo.OrderStockId, Sfd.GKalaID\r\n       FROM dbo.SalefactorOrderStock AS Sfo INNER JOIN\r\n            dbo.SaleFactorDetail AS Sfd ON Sfo.SalefactorId = Sfd.GSaleFactorMasterID) AS Sale ON Osi.GOrderStockID = Sale.OrderStockId AND Osi.GKalaID = Sale.GKalaID\r\nWHERE SaleUniqueId IS NULL";
			this.ExecuteCommand(SQL);

			// Uses the header's GPreFactorID to choose the prefactor, then GKalaID to choose the
			// detail line. Items whose header has no prefactor match nothing and keep null.
			SQL = "UPDATE tblOrderStockItems SET PreFactorUniqueId = Pfd.UniqueId\r\nFROM  dbo.tblOrderStockItems AS Osi INNER JOIN dbo.tblOrderStock AS Os ON Osi.GOrderStockID = Os.GOrderStockID INNER JOIN\r\n      dbo.PreFactorDetail AS Pfd ON Osi.GKalaID = Pfd.GKalaID AND Os.GPreFactorID = Pfd.GPreFactorMasterID\r\nWHERE PreFactorUniqueId IS NULL";
			this.ExecuteCommand(SQL);

			SQL = "ALTER TABLE dbo.tblOrderStockItems ADD GAttributeDetailID uniqueidentifier NULL";
			this.ExecuteCommand(SQL);

			// The default of 0 doubles as the "not yet numbered" marker that the following update
			// looks for.
			SQL = "ALTER TABLE dbo.tblOrderStockItems ADD RowId int NOT NULL CONSTRAINT DF_OrderStockItems_RowId DEFAULT 0";
			this.ExecuteCommand(SQL);
			// Numbers the items of each order 1, 2, 3 in OrderStockItemsID order, and writes the
			// number only where RowId is still 0. For example, items 7, 9 and 12 of one order get
			// RowId 1, 2 and 3. The numbers are computed over every row of the order, including
			// rows that already have a RowId.
			SQL = "UPDATE tblOrderStockItems SET RowId = NewRowId\r\nFROM tblOrderStockItems INNER JOIN\r\n\t(SELECT GOrderStockItemsID, ROW_NUMBER() OVER (PARTITION BY GOrderStockId ORDER BY OrderStockItemsID) AS NewRowId\r\n\t FROM tblOrderStockItems) AS PFD ON PFD.GOrderStockItemsID = tblOrderStockItems.GOrderStockItemsID\r\nWHERE RowId = 0";
			this.ExecuteCommand(SQL);

			#endregion

			#region update 4.2.1.30
			SQL = "ALTER TABLE dbo.tblOrderStockItems DROP CONSTRAINT FK_tblOrderStockItems_tblKala";
			this.ExecuteCommand(SQL);
			#endregion

			#region update 4.2.1.37
			// DiscountPrice and DiscountPercent default to 0 for existing rows. The print
			// procedure scales both by @IsCoding.
			SQL = "ALTER TABLE dbo.tblOrderStockItems ADD DiscountPrice decimal(18, 0) NOT NULL CONSTRAINT DF_OrderStockItems_DiscountPrice DEFAULT 0";
			this.ExecuteCommand(SQL);

			SQL = "ALTER TABLE dbo.tblOrderStockItems ADD DiscountPercent decimal(18, 0) NOT NULL CONSTRAINT DF_OrderStockItems_DiscountPercent DEFAULT 0";
			this.ExecuteCommand(SQL);
			#endregion

			#region update 4.2.1.38
			// Rebuilds the item view so it exposes every column added above, joined to item,
			// account, subdetail, quality, unit, GInvId, project, MasrafUnit, sale request and
			// attribute lookups. Every join is LEFT OUTER, so an item still appears when a lookup
			// key is null or unmatched. The print and factor procedures select from this view, so
			// any column they name has to stay in it.
			SQL = "ALTER VIEW [dbo].[View_OrderStockItems]\r\nAS\r\nSELECT OSI.RowId, OSI.OrderStockItemsID, OSI.GOrderStockItemsID, OSI.GOrderStockID, OSI.GKalaID, OSI.Quantityv1, OSI.UnitPrice, OSI.QualityCode, OSI.RadyabiNo, OSI.SefareshNo,\r\n\tOSI.GSubDetailID5, OSI.GSubDetailID6, Kl.barCode, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.GroupID, Kl.GGroupID, Sdtl5.SubDetailCode AS SubDetailCode5, OSI.VATPrice,\r\n\tSdtl5.SubDetailName AS SubDetailName5, Sdtl6.SubDetailCode AS SubDetailCode6, OSI.GAccID, Sdtl6.SubDetailName AS SubDetailName6, dbo.tblCoding.AccCode, dbo.tblCoding.AccName,\r\n\tOSI.IsAward, OSI.GKalaSecUnitID, SU.SecUnitName, OSI.SecUnitQuantity, Kl.FaniNo, OSI.GSubDetailID, Sdtl4.SubDetailCode, Sdtl4.SubDetailName, Kl.SerialForce, Kl.SerialPazir,\r\n\tQCR.QualityResultTitle AS QualityDesc, OSI.GRequestKalaDetailID, OSI.RequestKalaRemain, OSI.GInvId, Iv.InvCode, Iv.InvName, OSI.GSaleRequestMasterId, Sr.SaleRequestNo,\r\n    Sr.CustName AS SaleRequestCustName, OSI.CenterProjectId1, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, OSI.CenterProjectId2, Vcp2.SubDetailCode AS VcpCode2,\r\n    Vcp2.SubDetailName AS VcpName2, OSI.MasrafUnitId, Mu.MasrafUnitCode, Mu.MasrafUnitName, OSI.KalaDescript, OSI.FromSerial, OSI.ToSerial, OSI.SaleUniqueId, OSI.RequestUniqueId,\r\n\tOSI.PreFactorUniqueId, OSI.UniqueId, OSI.GAttributeDetailID, Atd.AttributeDetailCode, Atd.AttributeDetailValue, Atd.AttributeDetailDesc1, Atd.AttributeDetailDesc2,\r\n\tAtd.AttributeDetailDesc3, Atd.AttributeDetailDesc4, Kl.PeygiriNo, Kl.SCALE, Kl.KalaDesc, Kl.KalaDesc2, Kl.KalaDesc3, Kl.KalaDesc4, Kl.IranCode, Kl.GroupName, Kl.code1,\r\n\tKl.name1, Kl.code2, Kl.name2, Kl.code3, Kl.name3, Kl.code4, Kl.name4, Kl.code5, Kl.name5, Kl.code6, Kl.name6, OSI.GCompanyID, OSI.DiscountPrice, OSI.DiscountPercent\r\nFROM  dbo.tblOrderStockItems AS OSI LEFT OUTER JOIN\r\n    dbo.QualityResultType AS QCR ON OSI.QualityCode = QCR.QualityResultCode LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS Sdtl4 ON OSI.GSubDetailID = Sdtl4.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblSecondaryUnits AS SU ON OSI.GKalaSecUnitID = SU.GSecUnitID LEFT OUTER JOIN\r\n    dbo.tblCoding ON OSI.GAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS Sdtl5 ON OSI.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN\r\n    dbo.View_KalaServiceWithGroup AS Kl ON OSI.GKalaID = Kl.GKalaID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS Sdtl6 ON OSI.GSubDetailID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblInv AS Iv ON OSI.GInvId = Iv.GInvID LEFT OUTER JOIN\r\n    dbo.View_CenterProjects AS Vcp1 ON OSI.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n    dbo.View_CenterProjects AS Vcp2 ON OSI.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n    dbo.MasrafUnit AS Mu ON OSI.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN\r\n    dbo.View_SaleRequestMaster AS Sr ON OSI.GSaleRequestMasterId = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n    dbo.AttributeDetail AS Atd ON OSI.GAttributeDetailID = Atd.GAttributeDetailID";
			this.ExecuteCommand(SQL);

			// A CREATE with a stub body ensures the procedure exists before the ALTER gives it its
			// real body. This works both when the procedure was just made and when it was already
			// there.
			SQL = "CREATE PROCEDURE [dbo].[usp_tblOrderStockItemsSelectForPrint]\r\nAS\r\nBEGIN\r\n\tSELECT * FROM tblOrderStockItems\r\nEND";
			this.ExecuteCommand(SQL);

			// Returns one order's items with captioned columns, adding the TakmilDetail and
			// OrderTransfersDetail rows matched by GOrderStockItemsID. UnitPrice, VATPrice,
			// DiscountPrice and DiscountPercent are multiplied by @IsCoding, so passing 0 prints
			// them as 0 and passing 1 prints them unchanged. The net weight column is
			// FullScaleWeith minus FreeScaleWeith, for example 18000 − 6000 = 12000.
			SQL = "ALTER PROCEDURE [dbo].[usp_tblOrderStockItemsSelectForPrint]\r\n(\r\n\t@GOrderStockID uniqueidentifier,\r\n    @IsCoding int\r\n)\r\nAS\r\nBEGIN\r\n\tSELECT Ord.GOrderStockID, Ord.OrderStockItemsID, Ord.RowId, Ord.barCode AS بارکد, Ord.KalaNo AS [کد کالا], Ord.KalaName AS [نام کالا], Ord.vahed1 AS [واحد شمارش], Ord.Quantityv1 AS مقدار, Ord.SecUnitName AS [واحد 2],\r\n        Ord.SecUnitQuantity AS [مقدار واحد 2], @IsCoding * Ord.UnitPrice AS [مبلغ واحد], Ord.RadyabiNo AS [شماره ردیابی], Ord.SefareshNo AS [شماره سفارش], Ord.GOrderStockItemsID, Ord.SubDetailCode5 AS [کد سطح 5],\r\n        Ord.SubDetailName5 AS [عنوان سطح 5], Ord.InvCode AS [کد انبار], Ord.SubDetailCode6 AS [کد سطح 6], Ord.SubDetailName6 AS [عنوان سطح 6], Ord.AccCode AS [کد حساب], Ord.AccName AS [نام حساب], Ord.InvName AS [نام انبار],\r\n        Ord.IsAward AS جایزه, Ord.FaniNo AS [شماره فنی], Ord.SubDetailCode AS [کد تفصیل], Ord.SubDetailName AS [نام تفصیل], TD.C0001 AS [تکمیلی 1], TD.C0002 AS [تکمیلی 2], TD.C0003 AS [تکمیلی 3], TD.C0004 AS [تکمیلی 4],\r\n        TD.C0005 AS [تکمیلی 5], TD.C0006 AS [تکمیلی 6], TD.C0007 AS [تکمیلی 7], TD.C0008 AS [تکمیلی 8], TD.C0009 AS [تکمیلی 9], TD.C0010 AS [تکمیلی 10], TD.C0011 AS [تکمیلی 11], TD.C0012 AS [تکمیلی 12],\r\n        TD.C0013 AS [تکمیلی 13], TD.C0014 AS [تکمیلی 14], TD.C0015 AS [تکمیلی 15], TD.C0016 AS [تکمیلی 16], TD.C0017 AS [تکمیلی 17], TD.C0018 AS [تکمیلی 18], TD.C0019 AS [تکمیلی 19], TD.C0020 AS [تکمیلی 20],\r\n        TD.C0021 AS [تکمیلی 21], TD.C0022 AS [تکمیلی 22], TD.C0023 AS [تکمیلی 23], TD.C0024 AS [تکمیلی 24], TD.C0025 AS [تکمیلی 25], TD.C0026 AS [تکمیلی 26], Otfd.RowNo AS ردیف, Otfd.FreeScaleNo AS [شماره باسکول خالی],\r\n        Otfd.FreeScaleWeith AS [وزن خالی], Otfd.FullScaleNo AS [شماره باسکول با بار], Otfd.FullScaleWeith AS [وزن باسکول با بار], Otfd.FullScaleWeith - Otfd.FreeScaleWeith AS [وزن خالص], Otfd.OwnCompanyScale AS [باسکول شرکت],\r\n        Ord.VcpCode1 AS [کد مرکز هزینه پروژه 1], Ord.VcpName1 AS [نام مرکز هزینه پروژه 1], Ord.VcpCode2 AS [کد مرکز هزینه پروژه 2], Ord.VcpName2 AS [نام مرکز هزینه پروژه 2], Ord.SaleRequestNo AS [شماره درخواست فروش],\r\n        Ord.SaleRequestCustName AS [نام مشتری درخواست فروش], Ord.MasrafUnitCode AS [کد واحد مصرف], Ord.MasrafUnitName AS [نام واحد مصرف], Ord.KalaDescript AS [شرح آرتیکل], Ord.FromSerial AS [از سریال], Ord.ToSerial AS [تا سریال],\r\n        @IsCoding * Ord.VATPrice AS [مبلغ VAT], Ord.QualityDesc AS [کیفیت کالا], Ord.AttributeDetailCode AS [کد برچسب], Ord.AttributeDetailValue AS [نام برچسب], Ord.AttributeDetailDesc1 AS [شرح برچسب1],\r\n        Ord.AttributeDetailDesc2 AS [شرح برچسب2], Ord.AttributeDetailDesc3 AS [شرح برچسب3], Ord.AttributeDetailDesc4 AS [شرح برچسب4], Ord.PeygiriNo AS [شماره پیگیری], Ord.SCALE AS [وزن کالا], Ord.KalaDesc AS [شرح کالا],\r\n        Ord.KalaDesc2 AS [شرح کالا2], Ord.KalaDesc3 AS [شرح کالا3], Ord.KalaDesc4 AS [شرح کالا4], Ord.IranCode AS [ایران کد], Ord.GroupName AS [عنوان گروه کالا], Ord.code1 AS [کد کلاس], Ord.name1 AS [نام کلاس], Ord.code2 AS [کد سرگروه],\r\n        Ord.name2 AS [نام سرگروه], Ord.code3 AS [کد گروه], Ord.name3 AS [نام گروه], Ord.code4 AS [کد زیرگروه], Ord.name4 AS [نام زیرگروه], Ord.code5 AS [کد دسته], Ord.name5 AS [نام دسته], Ord.code6 AS [کد زیردسته],\r\n        Ord.name6 AS [نام زیردسته], @IsCoding * Ord.DiscountPrice AS [مبلغ تخفیف], @IsCoding * Ord.DiscountPercent AS [درصد تخفیف]\r\n    FROM dbo.View_OrderStockItems AS Ord LEFT OUTER JOIN\r\n        dbo.TakmilDetail AS TD ON Ord.GOrderStockItemsID = TD.GOperID LEFT OUTER JOIN\r\n        dbo.OrderTransfersDetail AS Otfd ON Ord.GOrderStockItemsID = Otfd.GOrderStockItemsID\r\n\tWHERE Ord.GOrderStockID = @GOrderStockID\r\n\tORDER BY Ord.OrderStockItemsID\r\nEND";
			this.ExecuteCommand(SQL);
			#endregion

			#region update 4.2.1.40
			// Redefines the insert procedure. It creates the row's GOrderStockItemsID with NEWID()
			// and returns it as a single-row result set, so callers read the new key from that
			// result. The trailing parameters default to NULL or 0, which lets callers leave out
			// the request, sale, prefactor, price, project and serial values. The caller supplies
			// RowId and UniqueId, because the procedure does not derive them.
			SQL = "ALTER PROCEDURE [dbo].[usp_tblOrderStockItemsInsert]\r\n(\r\n    @GOrderStockID uniqueidentifier,\r\n    @UniqueId uniqueidentifier,\r\n    @RowId int,\r\n    @Quantityv1 decimal(20, 8),\r\n    @UnitPrice decimal(18, 0),\r\n    @QualityCode tinyint,\r\n    @RadyabiNo nvarchar(20),\r\n    @SefareshNo nvarchar(20),\r\n    @GCompanyID uniqueidentifier,\r\n    @GKalaID uniqueidentifier,\r\n    @GSubDetailID uniqueidentifier,\r\n    @GSubDetailID5 uniqueidentifier,\r\n    @GSubDetailID6 uniqueidentifier,\r\n    @GAccID uniqueidentifier,\r\n    @GKalaSecUnitID uniqueidentifier,\r\n    @SecUnitQuantity decimal(20, 8),\r\n    @IsAward bit,\r\n    @GRequestKalaDetailID uniqueidentifier = NULL,\r\n    @SaleUniqueId uniqueidentifier = NULL,\r\n    @RequestUniqueId uniqueidentifier = NULL,\r\n    @PreFactorUniqueId uniqueidentifier = NULL,\r\n    @RequestKalaRemain decimal(20, 8) = 0,\r\n    @VATPrice decimal(18, 0) = 0,\r\n    @DiscountPrice decimal(18, 0) = 0,\r\n    @DiscountPercent decimal(18, 0) = 0,\r\n    @GInvId uniqueidentifier = NULL,\r\n    @GSaleRequestMasterId uniqueidentifier = NULL,\r\n    @CenterProjectId1 uniqueidentifier = NULL,\r\n    @CenterProjectId2 uniqueidentifier = NULL,\r\n    @MasrafUnitId uniqueidentifier = NULL,\r\n    @KalaDescript nvarchar(500) = NULL,\r\n    @FromSerial nvarchar(50) = NULL,\r\n    @ToSerial nvarchar(50) = NULL,\r\n    @GAttributeDetailID uniqueidentifier = NULL\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GOrderStockItemsID uniqueidentifier\r\nSET @GOrderStockItemsID = NEWID()\r\nINSERT INTO [tblOrderStockItems]\r\n(\r\n    [GOrderStockItemsID],\r\n    [GOrderStockID],\r\n    [UniqueId],\r\n    [RowId],\r\n    [Quantityv1],\r\n    [UnitPrice],\r\n    [VATPrice],\r\n    [DiscountPrice],\r\n    [DiscountPercent],\r\n    [QualityCode],\r\n    [RadyabiNo],\r\n    [SefareshNo],\r\n    [GCompanyID],\r\n    [GKalaID],\r\n    [GSubDetailID],\r\n    [GSubDetailID5],\r\n    [GSubDetailID6],\r\n    [GAccID],\r\n    [GKalaSecUnitID],\r\n    [SecUnitQuantity],\r\n    [IsAward],\r\n    [GRequestKalaDetailID],\r\n    [SaleUniqueId],\r\n    [RequestUniqueId],\r\n    [PreFactorUniqueId],\r\n    [RequestKalaRemain],\r\n    [GInvId],\r\n    [GSaleRequestMasterId],\r\n    [CenterProjectId1],\r\n    [CenterProjectId2],\r\n    [MasrafUnitId],\r\n    [KalaDescript],\r\n    [FromSerial],\r\n    [ToSerial],\r\n    [GAttributeDetailID]\r\n) VALUES (\r\n    @GOrderStockItemsID,\r\n    @GOrderStockID,\r\n    @UniqueId,\r\n    @RowId,\r\n    @Quantityv1,\r\n    @UnitPrice,\r\n    @VATPrice,\r\n    @DiscountPrice,\r\n    @DiscountPercent,\r\n    @QualityCode,\r\n    @RadyabiNo,\r\n    @SefareshNo,\r\n    @GCompanyID,\r\n    @GKalaID,\r\n    @GSubDetailID,\r\n    @GSubDetailID5,\r\n    @GSubDetailID6,\r\n    @GAccID,\r\n    @GKalaSecUnitID,\r\n    @SecUnitQuantity,\r\n    @IsAward,\r\n    @GRequestKalaDetailID,\r\n    @SaleUniqueId,\r\n    @RequestUniqueId,\r\n    @PreFactorUniqueId,\r\n    @RequestKalaRemain,\r\n    @GInvId,\r\n    @GSaleRequestMasterId,\r\n    @CenterProjectId1,\r\n    @CenterProjectId2,\r\n    @MasrafUnitId,\r\n    @KalaDescript,\r\n    @FromSerial,\r\n    @ToSerial,\r\n    @GAttributeDetailID\r\n)\r\nSELECT @GOrderStockItemsID AS GOrderStockItemsID";
			this.ExecuteCommand(SQL);
			#endregion

			#region update 4.2.1.41
			// Same pattern as above: a stub CREATE followed by an ALTER that supplies the real
			// body.
			SQL = "CREATE PROCEDURE [dbo].[usp_tblOrderStockItemsSelectByGOrderStockID_ForFactor]\r\n(\r\n\t@GOrderStockID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t*\r\nFROM\r\n\tView_OrderStockItems\r\nWHERE\r\n\t[GOrderStockID] = @GOrderStockID";
			this.ExecuteCommand(SQL);

			// Adds UnitPrice2 to each view row. It takes the sale request price when
			// RequestUniqueId matches, otherwise the prefactor price, otherwise 0. For example, no
			// request row and a prefactor price of 5000 gives 5000. The matched master ids are
			// returned alongside it.
			SQL = "ALTER PROCEDURE [dbo].[usp_tblOrderStockItemsSelectByGOrderStockID_ForFactor]\r\n(\r\n\t@GOrderStockID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT Vosk.*, COALESCE(Srd.UnitPrice, Prd.UnitPrice, 0) AS UnitPrice2, Srd.GSaleRequestMasterID, Prd.GPreFactorMasterID\r\nFROM View_OrderStockItems Vosk LEFT OUTER JOIN SaleRequestDetail AS Srd ON Vosk.RequestUniqueId = Srd.UniqueId LEFT OUTER JOIN\r\n\tPreFactorDetail AS Prd ON Vosk.PreFactorUniqueId = Prd.UniqueId\r\nWHERE [GOrderStockID] = @GOrderStockID";
			this.ExecuteCommand(SQL);
			#endregion

			#region update 4.2.1.50
			// This placeholder body exists only so that the ALTER below has a procedure to modify.
			SQL = "CREATE PROCEDURE [dbo].[OrderStockSelectAllApproved]\r\nAS\r\nSELECT TOP 1 1 AS bbbb FROM tblSanad";
			this.ExecuteCommand(SQL);
			// Builds three temporary tables for the financial year, each grouped by GInvID and
			// GKalaID, with a null @GInvID meaning every GInvID. The first holds book stock up to
			// @ToDate as SUM(Varede) − SUM(Sadere). The second holds quantities on orders with
			// status 1 or 3. The third holds quantities on orders with other statuses whose OkDate
			// falls in the range. PhisicalMojodi is book stock plus the status 1 or 3 amount: for
			// example, 100 − 30 = 70, and 70 + 20 = 90. Pairs that appear only in the order tables
			// are left out, because the book stock table drives the joins. The temporary tables
			// are dropped at the end.
			SQL = "ALTER PROCEDURE [dbo].[OrderStockSelectAllApproved]\r\n(\r\n\t@FinancialYear int,\r\n\t@ToDate nvarchar(10),\r\n\t@FromDate nvarchar(10),\r\n\t@GInvID Uniqueidentifier\r\n)\r\nAS\r\nBEGIN\r\n\tSELECT SUM(Varede) - SUM(Sadere) AS RealMojodi, GInvID, GKalaID\r\n\tINTO #tmp_SanadKala\r\n\tFROM View_SanadKala\r\n\tWHERE FinancialYear = @FinancialYear\r\n\t\tAND OperDate <= @ToDate\r\n\tGROUP BY GInvID, GKalaID\r\n\tHAVING GInvID = @GInvID OR @GInvID IS NULL\r\n\tSELECT SUM(OSI.Quantityv1) AS NotApprove, OSI.GInvID, OSI.GKalaID\r\n\tINTO #tmp_OrderNotApprove\r\n\tFROM  dbo.tblOrderStock AS OS INNER JOIN dbo.tblOrderStockItems AS OSI ON OS.GOrderStockID = OSI.GOrderStockID\r\n\tWHERE OS.OrderStockDate <= @ToDate AND OS.FinancialYear = @FinancialYear AND OS.FinalStatusCode IN (1, 3)\r\n\tGROUP BY OSI.GInvID, OSI.GKalaID\r\n\tHAVING   OSI.GInvID = @GInvID OR @GInvID IS NULL\r\n\tSELECT  SUM(OSI.Quantityv1) AS Approved, OSI.GInvID, OSI.GKalaID\r\n\tINTO #tmp_OrderApprove\r\n\tFROM  dbo.tblOrderStock AS OS INNER JOIN dbo.tblOrderStockItems AS OSI ON OS.GOrderStockID = OSI.GOrderStockID\r\n\tWHERE OS.OkDate BETWEEN @FromDate AND @ToDate AND OS.FinancialYear = @FinancialYear AND OS.FinalStatusCode NOT IN (1, 3)\r\n\tGROUP BY OSI.GInvID, OSI.GKalaID\r\n\tHAVING   OSI.GInvID = @GInvID OR @GInvID IS NULL\r\n\tSELECT SndKala.GInvID, SndKala.GKalaID, Kala.KalaNo, Inv.InvName, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.GroupCode,\r\n\t\t\tKala.GroupName, SUM(ISNULL(SndKala.RealMojodi, 0)) AS RealMojodi, SUM(ISNULL(Ona.NotApprove, 0)) AS NotApprove,\r\n\t\t\tSUM(ISNULL(SndKala.RealMojodi, 0)) + SUM(ISNULL(Ona.NotApprove, 0)) AS PhisicalMojodi, SUM(ISNULL(Oa.Approved, 0)) AS Approved\r\n\tFROM #tmp_SanadKala AS SndKala INNER JOIN View_KalaService AS Kala ON SndKala.GKalaID = Kala.GKalaID INNER JOIN\r\n\t\t\ttblInv AS Inv ON SndKala.GInvID = Inv.GInvID LEFT OUTER JOIN #tmp_OrderNotApprove AS Ona\r\n\t\t ON SndKala.GInvID = Ona.GInvID AND SndKala.GKalaID = Ona.GKalaID LEFT OUTER JOIN #tmp_OrderApprove AS Oa\r\n\t\t ON SndKala.GInvID = Oa.GInvID AND SndKala.GKalaID = Oa.GKalaID\r\n\tGROUP BY SndKala.GInvID, SndKala.GKalaID, Kala.KalaNo, Inv.InvName, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.GroupCode, Kala.GroupName\r\n\tDROP TABLE #tmp_SanadKala\r\n\tDROP TABLE #tmp_OrderNotApprove\r\n\tDROP TABLE #tmp_OrderApprove\r\nEND";
			this.ExecuteCommand(SQL);

			// Stub again, so that the following ALTER always finds an existing procedure.
			SQL = "CREATE PROCEDURE [dbo].[usp_OrderStockSelectSaleRequestRemain]\r\nAS\r\nSELECT TOP 1 1 AS bbbb FROM tblSanad";
			this.ExecuteCommand(SQL);

			// Remain per item equals requested quantity plus award quantity, minus quantities
			// already ordered against the same sale request on other orders. Excluding
			// @GOrderStockID means an order being edited does not count its own lines. For
			// example, a request of 10 plus an award of 2 for the same item, with 4 already
			// ordered elsewhere, gives 8. Rows are also grouped by description, so the same item
			// under different descriptions yields separate rows.
			SQL = "ALTER PROCEDURE [dbo].[usp_OrderStockSelectSaleRequestRemain]\r\n(\r\n\t@GSaleRequestMasterID uniqueidentifier,\r\n\t@GOrderStockID uniqueidentifier\r\n)\r\nAS\r\nBEGIN\r\n\tSELECT GKalaID, SUM(ReqAmt - OrdAmt) AS KalaRemain, Descript AS KalaDescript\r\n\tFROM  ( SELECT GKalaID, Quantity AS ReqAmt, 0 AS OrdAmt, Descript\r\n\t\t\tFROM   dbo.SaleRequestDetail\r\n\t\t\tWHERE GSaleRequestMasterID = @GSaleRequestMasterID AND Quantity > 0\r\n\t\t\tUNION ALL\r\n\t\t\tSELECT GAwardKalaID, AwardAmount AS ReqAmt, 0 AS OrdAmt, Descript\r\n\t\t\tFROM  dbo.SaleRequestDetail\r\n\t\t\tWHERE GSaleRequestMasterID = @GSaleRequestMasterID AND AwardAmount > 0\r\n\t\t\tUNION ALL\r\n\t\t\tSELECT GKalaID, 0 AS ReqAmt, Quantityv1 AS OrdAmt, KalaDescript\r\n\t\t\tFROM   dbo.tblOrderStockItems\r\n\t\t\tWHERE  GSaleRequestMasterId = @GSaleRequestMasterID AND Quantityv1 > 0 AND GOrderStockID <> @GOrderStockID) AS OrdReq\r\n\tGROUP BY GKalaID, Descript\r\nEND";
			this.ExecuteCommand(SQL);
			#endregion
		}
	}
}
