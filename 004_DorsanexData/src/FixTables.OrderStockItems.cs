/*
 * Brings tblOrderStockItems, the View_OrderStockItems view and the stored procedures built on it
 * up to the schema the rest of the data layer reads and writes, by sending a fixed sequence of
 * T-SQL batches through ExecuteCommand. Columns are added first, then filled from related rows
 * (the order stock header, sale request, sale factor and pre-factor details), then the view is
 * redefined over the full column set, and last the insert, print, factor and stock-summary
 * procedures are created or replaced. Only two results are checked, each gating a one-time
 * backfill; otherwise the method moves to the next batch whatever ExecuteCommand returns. Every
 * other backfill filters on NULL or zero, so a repeat run touches only rows still lacking a value.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// The order of batches matters: each column is added before any UPDATE, view or procedure
        /// that names it, and the view is altered before the procedures that select from it.
        /// </summary>
        private void OrderStockItems()
        {
            // Because RequestKalaRemain is NOT NULL, SQL Server fills it with the constraint
            // default 0 for every existing row when the column is added.
            string commandText = "ALTER TABLE dbo.tblOrderStockItems ADD\r\n\tGRequestKalaDetailID uniqueidentifier NULL,\r\n\tRequestKalaRemain decimal(20, 8) NOT NULL CONSTRAINT DF_tblOrderStockItems_RequestKalaRemain DEFAULT 0";

            // The seeding UPDATE runs only when ExecuteCommand reports the ALTER as successful. On
            // that run each row's remaining quantity starts equal to its full Quantityv1, e.g. 12
            // ordered gives a remain of 12. When it returns false, remains already adjusted since
            // are left untouched.
            if (ExecuteCommand(commandText))
            {
                commandText = "UPDATE tblOrderStockItems SET RequestKalaRemain = Quantityv1";
                ExecuteCommand(commandText);
            }

            commandText = "ALTER TABLE dbo.tblOrderStockItems ADD VATPrice decimal(18, 0) NOT NULL CONSTRAINT DF_tblOrderStockItems_VATPrice DEFAULT 0";
            ExecuteCommand(commandText);

            // All six columns go in one DROP COLUMN statement, which SQL Server applies as a unit:
            // if any listed column or a dependent object blocks it, none of them are dropped.
            commandText = "ALTER TABLE dbo.tblOrderStockItems DROP COLUMN OrderStockID, KalaID, AccID, SubDetailID5, SubDetailID6, GQualityCode";
            ExecuteCommand(commandText);

            commandText = "ALTER TABLE dbo.tblOrderStockItems ADD\r\n\tGSaleRequestMasterId uniqueidentifier NULL,\r\n\tGInvId uniqueidentifier NULL";
            // As at the first gated step, the warehouse copy below runs only when this ALTER is
            // reported successful.
            if (ExecuteCommand(commandText))
            {
                // Each item takes its warehouse from its header row in tblOrderStock, joined on
                // GOrderStockID; items already carrying a GInvId are skipped.
                commandText = "UPDATE dbo.tblOrderStockItems SET GInvId = dbo.tblOrderStock.GInvID\r\nFROM   dbo.tblOrderStockItems INNER JOIN dbo.tblOrderStock ON dbo.tblOrderStockItems.GOrderStockID = dbo.tblOrderStock.GOrderStockID\r\nWHERE tblOrderStockItems.GInvID IS NULL";
                ExecuteCommand(commandText);
            }

            commandText = "ALTER TABLE dbo.tblOrderStockItems ADD\r\n\tCenterProjectId1 uniqueidentifier NULL,\r\n\tCenterProjectId2 uniqueidentifier NULL,\r\n\tMasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(commandText);

            commandText = "ALTER TABLE dbo.tblOrderStockItems ADD KalaDescript nvarchar(500) NULL";
            ExecuteCommand(commandText);

            // NOT NULL is restated for RequestKalaRemain because ALTER COLUMN sets nullability
            // from what it is given, or from the session default, rather than keeping the column's
            // current setting.
            commandText = "ALTER TABLE tblOrderStockItems ALTER COLUMN Quantityv1 decimal(20, 8)\r\nALTER TABLE tblOrderStockItems ALTER COLUMN SecUnitQuantity decimal(20, 8)\r\nALTER TABLE tblOrderStockItems ALTER COLUMN RequestKalaRemain decimal(20, 8) NOT NULL";
            ExecuteCommand(commandText);

            commandText = "ALTER TABLE dbo.tblOrderStockItems ADD\r\n\tFromSerial nvarchar(50) NULL,\r\n\tToSerial nvarchar(50) NULL";
            ExecuteCommand(commandText);

            // SaleUniqueId and RequestUniqueId point at the UniqueId of sale factor and sale
            // request detail rows; the UPDATEs below fill them, and the ForFactor procedure joins
            // on RequestUniqueId.
            commandText = "ALTER TABLE dbo.tblOrderStockItems ADD\r\n    SaleUniqueId uniqueidentifier NULL,\r\n    RequestUniqueId uniqueidentifier NULL,\r\n    UniqueId uniqueidentifier NULL";
            ExecuteCommand(commandText);

            // اختصاص شناسه یکتا برای رکوردهای قبلی
            commandText = "UPDATE dbo.tblOrderStockItems SET UniqueId = NEWID() WHERE ISNULL(UniqueId, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'";
            // ISNULL folds NULL into the all-zero GUID, so rows holding either value each receive
            // their own NEWID(), which SQL Server evaluates per row.
            ExecuteCommand(commandText);

            // UniqueId در پیش فاکتور
            commandText = "ALTER TABLE dbo.tblOrderStockItems ADD PreFactorUniqueId uniqueidentifier NULL";
            ExecuteCommand(commandText);

            // A request line is matched by both the item's sale request master and its kala, so an
            // item whose GSaleRequestMasterId is NULL finds no match and stays NULL.
            commandText = "UPDATE tblOrderStockItems SET RequestUniqueId = Srd.UniqueId\r\nFROM  dbo.tblOrderStockItems AS Osi INNER JOIN dbo.SaleRequestDetail AS Srd ON Osi.GSaleRequestMasterId = Srd.GSaleRequestMasterID AND Osi.GKalaID = Srd.GKalaID\r\nWHERE RequestUniqueId IS NULL";
            ExecuteCommand(commandText);

            // تغذیه SaleUniqueId
            commandText = "UPDATE tblOrderStockItems SET SaleUniqueId = Sale.UniqueId\r\nFROM  dbo.tblOrderStockItems AS Osi INNER JOIN\r\n      (SELECT Sfd.UniqueId, Sfo.OrderStockId, Sfd.GKalaID\r\n       FROM dbo.SalefactorOrderStock AS Sfo INNER JOIN\r\n            dbo.SaleFactorDetail AS Sfd ON Sfo.SalefactorId = Sfd.GSaleFactorMasterID) AS Sale ON Osi.GOrderStockID = Sale.OrderStockId AND Osi.GKalaID = Sale.GKalaID\r\nWHERE SaleUniqueId IS NULL";
            // The derived table pairs each sale factor detail with the order stocks linked to its
            // factor through SalefactorOrderStock; an item takes the UniqueId of the detail with
            // the same order stock and kala.
            ExecuteCommand(commandText);

            commandText = "UPDATE tblOrderStockItems SET PreFactorUniqueId = Pfd.UniqueId\r\nFROM  dbo.tblOrderStockItems AS Osi INNER JOIN dbo.tblOrderStock AS Os ON Osi.GOrderStockID = Os.GOrderStockID INNER JOIN\r\n      dbo.PreFactorDetail AS Pfd ON Osi.GKalaID = Pfd.GKalaID AND Os.GPreFactorID = Pfd.GPreFactorMasterID\r\nWHERE PreFactorUniqueId IS NULL";
            // The pre-factor is reached through the header: tblOrderStock.GPreFactorID names the
            // pre-factor master, and the detail row is the one on it with the item's kala.
            ExecuteCommand(commandText);

            // GAttributeDetailID
            commandText = "ALTER TABLE dbo.tblOrderStockItems ADD GAttributeDetailID uniqueidentifier NULL";
            ExecuteCommand(commandText);
        
        
            // Existing rows get RowId 0 from the default, which is what the numbering UPDATE below
            // selects on.
            commandText = "ALTER TABLE dbo.tblOrderStockItems ADD RowId int NOT NULL CONSTRAINT DF_OrderStockItems_RowId DEFAULT 0";
            ExecuteCommand(commandText);

            // ROW_NUMBER restarts for each GOrderStockId and counts in OrderStockItemsID order.
            // For one order whose items have OrderStockItemsID 7, 3 and 12 the RowIds become 2, 1
            // and 3. Only rows still at 0 are written, yet numbers are computed over all rows, so
            // a later unnumbered item gets its position by ID within its order.
            commandText = "UPDATE tblOrderStockItems SET RowId = NewRowId\r\nFROM tblOrderStockItems INNER JOIN\r\n\t(SELECT GOrderStockItemsID, ROW_NUMBER() OVER (PARTITION BY GOrderStockId ORDER BY OrderStockItemsID) AS NewRowId\r\n\t FROM tblOrderStockItems) AS PFD ON PFD.GOrderStockItemsID = tblOrderStockItems.GOrderStockItemsID\r\nWHERE RowId = 0";
            ExecuteCommand(commandText);

            // رفع ارتباط با کالاهای حذف شده
            commandText = "ALTER TABLE dbo.tblOrderStockItems DROP CONSTRAINT FK_tblOrderStockItems_tblKala";
            // With the constraint gone, GKalaID may name a kala no longer present; the view joins
            // kala data with LEFT OUTER JOIN, so such items still appear, with NULL kala columns.
            ExecuteCommand(commandText);
        
            commandText = "ALTER TABLE dbo.tblOrderStockItems ADD DiscountPrice decimal(18, 0) NOT NULL CONSTRAINT DF_OrderStockItems_DiscountPrice DEFAULT 0";
            ExecuteCommand(commandText);

            // With scale 0 both discount columns hold whole numbers only, e.g. 12.5 is stored
            // rounded to 13.
            commandText = "ALTER TABLE dbo.tblOrderStockItems ADD DiscountPercent decimal(18, 0) NOT NULL CONSTRAINT DF_OrderStockItems_DiscountPercent DEFAULT 0";
            ExecuteCommand(commandText);
        
            // Every lookup is a LEFT OUTER JOIN, so an item row is kept even when its kala,
            // account, warehouse, project, unit or attribute is missing. The columns added above
            // must exist before this batch, since the view names them all.
            commandText = "ALTER VIEW [dbo].[View_OrderStockItems]\r\nAS\r\nSELECT OSI.RowId, OSI.OrderStockItemsID, OSI.GOrderStockItemsID, OSI.GOrderStockID, OSI.GKalaID, OSI.Quantityv1, OSI.UnitPrice, OSI.QualityCode, OSI.RadyabiNo, OSI.SefareshNo,\r\n\tOSI.GSubDetailID5, OSI.GSubDetailID6, Kl.barCode, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.GroupID, Kl.GGroupID, Sdtl5.SubDetailCode AS SubDetailCode5, OSI.VATPrice,\r\n\tSdtl5.SubDetailName AS SubDetailName5, Sdtl6.SubDetailCode AS SubDetailCode6, OSI.GAccID, Sdtl6.SubDetailName AS SubDetailName6, dbo.tblCoding.AccCode, dbo.tblCoding.AccName,\r\n\tOSI.IsAward, OSI.GKalaSecUnitID, SU.SecUnitName, OSI.SecUnitQuantity, Kl.FaniNo, OSI.GSubDetailID, Sdtl4.SubDetailCode, Sdtl4.SubDetailName, Kl.SerialForce, Kl.SerialPazir,\r\n\tQCR.QualityResultTitle AS QualityDesc, OSI.GRequestKalaDetailID, OSI.RequestKalaRemain, OSI.GInvId, Iv.InvCode, Iv.InvName, OSI.GSaleRequestMasterId, Sr.SaleRequestNo,\r\n    Sr.CustName AS SaleRequestCustName, OSI.CenterProjectId1, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, OSI.CenterProjectId2, Vcp2.SubDetailCode AS VcpCode2,\r\n    Vcp2.SubDetailName AS VcpName2, OSI.MasrafUnitId, Mu.MasrafUnitCode, Mu.MasrafUnitName, OSI.KalaDescript, OSI.FromSerial, OSI.ToSerial, OSI.SaleUniqueId, OSI.RequestUniqueId,\r\n\tOSI.PreFactorUniqueId, OSI.UniqueId, OSI.GAttributeDetailID, Atd.AttributeDetailCode, Atd.AttributeDetailValue, Atd.AttributeDetailDesc1, Atd.AttributeDetailDesc2,\r\n\tAtd.AttributeDetailDesc3, Atd.AttributeDetailDesc4, Kl.PeygiriNo, Kl.SCALE, Kl.KalaDesc, Kl.KalaDesc2, Kl.KalaDesc3, Kl.KalaDesc4, Kl.IranCode, Kl.GroupName, Kl.code1,\r\n\tKl.name1, Kl.code2, Kl.name2, Kl.code3, Kl.name3, Kl.code4, Kl.name4, Kl.code5, Kl.name5, Kl.code6, Kl.name6, OSI.GCompanyID, OSI.DiscountPrice, OSI.DiscountPercent\r\nFROM  dbo.tblOrderStockItems AS OSI LEFT OUTER JOIN\r\n    dbo.QualityResultType AS QCR ON OSI.QualityCode = QCR.QualityResultCode LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS Sdtl4 ON OSI.GSubDetailID = Sdtl4.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblSecondaryUnits AS SU ON OSI.GKalaSecUnitID = SU.GSecUnitID LEFT OUTER JOIN\r\n    dbo.tblCoding ON OSI.GAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS Sdtl5 ON OSI.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN\r\n    dbo.View_KalaServiceWithGroup AS Kl ON OSI.GKalaID = Kl.GKalaID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS Sdtl6 ON OSI.GSubDetailID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblInv AS Iv ON OSI.GInvId = Iv.GInvID LEFT OUTER JOIN\r\n    dbo.View_CenterProjects AS Vcp1 ON OSI.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n    dbo.View_CenterProjects AS Vcp2 ON OSI.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n    dbo.MasrafUnit AS Mu ON OSI.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN\r\n    dbo.View_SaleRequestMaster AS Sr ON OSI.GSaleRequestMasterId = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n    dbo.AttributeDetail AS Atd ON OSI.GAttributeDetailID = Atd.GAttributeDetailID";
            ExecuteCommand(commandText);
        
            // The CREATE ensures the procedure exists so the ALTER below can replace it; the
            // CREATE's result is not checked.
            commandText = "CREATE PROCEDURE [dbo].[usp_tblOrderStockItemsSelectForPrint]\r\nAS\r\nBEGIN\r\n\tSELECT * FROM tblOrderStockItems\r\nEND";
            ExecuteCommand(commandText);

            // @IsCoding multiplies every money column, so 1 prints amounts as stored and 0 prints
            // them as 0, e.g. UnitPrice 2500 becomes 0. Net weight is full minus empty scale
            // weight, e.g. 12000 − 4000 = 8000, and is NULL if either is NULL. An item with
            // several OrderTransfersDetail rows prints once per row, sorted by OrderStockItemsID.
            // The Persian aliases are the printed column headers.
            commandText = "ALTER PROCEDURE [dbo].[usp_tblOrderStockItemsSelectForPrint]\r\n(\r\n\t@GOrderStockID uniqueidentifier,\r\n    @IsCoding int\r\n)\r\nAS\r\nBEGIN\r\n\tSELECT Ord.GOrderStockID, Ord.OrderStockItemsID, Ord.RowId, Ord.barCode AS بارکد, Ord.KalaNo AS [کد کالا], Ord.KalaName AS [نام کالا], Ord.vahed1 AS [واحد شمارش], Ord.Quantityv1 AS مقدار, Ord.SecUnitName AS [واحد 2],\r\n        Ord.SecUnitQuantity AS [مقدار واحد 2], @IsCoding * Ord.UnitPrice AS [مبلغ واحد], Ord.RadyabiNo AS [شماره ردیابی], Ord.SefareshNo AS [شماره سفارش], Ord.GOrderStockItemsID, Ord.SubDetailCode5 AS [کد سطح 5],\r\n        Ord.SubDetailName5 AS [عنوان سطح 5], Ord.InvCode AS [کد انبار], Ord.SubDetailCode6 AS [کد سطح 6], Ord.SubDetailName6 AS [عنوان سطح 6], Ord.AccCode AS [کد حساب], Ord.AccName AS [نام حساب], Ord.InvName AS [نام انبار],\r\n        Ord.IsAward AS جایزه, Ord.FaniNo AS [شماره فنی], Ord.SubDetailCode AS [کد تفصیل], Ord.SubDetailName AS [نام تفصیل], TD.C0001 AS [تکمیلی 1], TD.C0002 AS [تکمیلی 2], TD.C0003 AS [تکمیلی 3], TD.C0004 AS [تکمیلی 4],\r\n        TD.C0005 AS [تکمیلی 5], TD.C0006 AS [تکمیلی 6], TD.C0007 AS [تکمیلی 7], TD.C0008 AS [تکمیلی 8], TD.C0009 AS [تکمیلی 9], TD.C0010 AS [تکمیلی 10], TD.C0011 AS [تکمیلی 11], TD.C0012 AS [تکمیلی 12],\r\n        TD.C0013 AS [تکمیلی 13], TD.C0014 AS [تکمیلی 14], TD.C0015 AS [تکمیلی 15], TD.C0016 AS [تکمیلی 16], TD.C0017 AS [تکمیلی 17], TD.C0018 AS [تکمیلی 18], TD.C0019 AS [تکمیلی 19], TD.C0020 AS [تکمیلی 20],\r\n        TD.C0021 AS [تکمیلی 21], TD.C0022 AS [تکمیلی 22], TD.C0023 AS [تکمیلی 23], TD.C0024 AS [تکمیلی 24], TD.C0025 AS [تکمیلی 25], TD.C0026 AS [تکمیلی 26], Otfd.RowNo AS ردیف, Otfd.FreeScaleNo AS [شماره باسکول خالی],\r\n        Otfd.FreeScaleWeith AS [وزن خالی], Otfd.FullScaleNo AS [شماره باسکول با بار], Otfd.FullScaleWeith AS [وزن باسکول با بار], Otfd.FullScaleWeith - Otfd.FreeScaleWeith AS [وزن خالص], Otfd.OwnCompanyScale AS [باسکول شرکت],\r\n        Ord.VcpCode1 AS [کد مرکز هزینه پروژه 1], Ord.VcpName1 AS [نام مرکز هزینه پروژه 1], Ord.VcpCode2 AS [کد مرکز هزینه پروژه 2], Ord.VcpName2 AS [نام مرکز هزینه پروژه 2], Ord.SaleRequestNo AS [شماره درخواست فروش],\r\n        Ord.SaleRequestCustName AS [نام مشتری درخواست فروش], Ord.MasrafUnitCode AS [کد واحد مصرف], Ord.MasrafUnitName AS [نام واحد مصرف], Ord.KalaDescript AS [شرح آرتیکل], Ord.FromSerial AS [از سریال], Ord.ToSerial AS [تا سریال],\r\n        @IsCoding * Ord.VATPrice AS [مبلغ VAT], Ord.QualityDesc AS [کیفیت کالا], Ord.AttributeDetailCode AS [کد برچسب], Ord.AttributeDetailValue AS [نام برچسب], Ord.AttributeDetailDesc1 AS [شرح برچسب1],\r\n        Ord.AttributeDetailDesc2 AS [شرح برچسب2], Ord.AttributeDetailDesc3 AS [شرح برچسب3], Ord.AttributeDetailDesc4 AS [شرح برچسب4], Ord.PeygiriNo AS [شماره پیگیری], Ord.SCALE AS [وزن کالا], Ord.KalaDesc AS [شرح کالا],\r\n        Ord.KalaDesc2 AS [شرح کالا2], Ord.KalaDesc3 AS [شرح کالا3], Ord.KalaDesc4 AS [شرح کالا4], Ord.IranCode AS [ایران کد], Ord.GroupName AS [عنوان گروه کالا], Ord.code1 AS [کد کلاس], Ord.name1 AS [نام کلاس], Ord.code2 AS [کد سرگروه],\r\n        Ord.name2 AS [نام سرگروه], Ord.code3 AS [کد گروه], Ord.name3 AS [نام گروه], Ord.code4 AS [کد زیرگروه], Ord.name4 AS [نام زیرگروه], Ord.code5 AS [کد دسته], Ord.name5 AS [نام دسته], Ord.code6 AS [کد زیردسته],\r\n        Ord.name6 AS [نام زیردسته], @IsCoding * Ord.DiscountPrice AS [مبلغ تخفیف], @IsCoding * Ord.DiscountPercent AS [درصد تخفیف]\r\n    FROM dbo.View_OrderStockItems AS Ord LEFT OUTER JOIN\r\n        dbo.TakmilDetail AS TD ON Ord.GOrderStockItemsID = TD.GOperID LEFT OUTER JOIN\r\n        dbo.OrderTransfersDetail AS Otfd ON Ord.GOrderStockItemsID = Otfd.GOrderStockItemsID\r\n\tWHERE Ord.GOrderStockID = @GOrderStockID\r\n\tORDER BY Ord.OrderStockItemsID\r\nEND";
            ExecuteCommand(commandText);

            // The item key is generated here with NEWID() and returned as the only result set; SET
            // NOCOUNT ON keeps row-count messages from preceding it. Callers supply UniqueId and
            // RowId themselves. Trailing parameters default to NULL or 0, so calls that omit them
            // still succeed.
            commandText = "ALTER PROCEDURE [dbo].[usp_tblOrderStockItemsInsert]\r\n(\r\n    @GOrderStockID uniqueidentifier,\r\n    @UniqueId uniqueidentifier,\r\n    @RowId int,\r\n    @Quantityv1 decimal(20, 8),\r\n    @UnitPrice decimal(18, 0),\r\n    @QualityCode tinyint,\r\n    @RadyabiNo nvarchar(20),\r\n    @SefareshNo nvarchar(20),\r\n    @GCompanyID uniqueidentifier,\r\n    @GKalaID uniqueidentifier,\r\n    @GSubDetailID uniqueidentifier,\r\n    @GSubDetailID5 uniqueidentifier,\r\n    @GSubDetailID6 uniqueidentifier,\r\n    @GAccID uniqueidentifier,\r\n    @GKalaSecUnitID uniqueidentifier,\r\n    @SecUnitQuantity decimal(20, 8),\r\n    @IsAward bit,\r\n    @GRequestKalaDetailID uniqueidentifier = NULL,\r\n    @SaleUniqueId uniqueidentifier = NULL,\r\n    @RequestUniqueId uniqueidentifier = NULL,\r\n    @PreFactorUniqueId uniqueidentifier = NULL,\r\n    @RequestKalaRemain decimal(20, 8) = 0,\r\n    @VATPrice decimal(18, 0) = 0,\r\n    @DiscountPrice decimal(18, 0) = 0,\r\n    @DiscountPercent decimal(18, 0) = 0,\r\n    @GInvId uniqueidentifier = NULL,\r\n    @GSaleRequestMasterId uniqueidentifier = NULL,\r\n    @CenterProjectId1 uniqueidentifier = NULL,\r\n    @CenterProjectId2 uniqueidentifier = NULL,\r\n    @MasrafUnitId uniqueidentifier = NULL,\r\n    @KalaDescript nvarchar(500) = NULL,\r\n    @FromSerial nvarchar(50) = NULL,\r\n    @ToSerial nvarchar(50) = NULL,\r\n    @GAttributeDetailID uniqueidentifier = NULL\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GOrderStockItemsID uniqueidentifier\r\nSET @GOrderStockItemsID = NEWID()\r\nINSERT INTO [tblOrderStockItems]\r\n(\r\n    [GOrderStockItemsID],\r\n    [GOrderStockID],\r\n    [UniqueId],\r\n    [RowId],\r\n    [Quantityv1],\r\n    [UnitPrice],\r\n    [VATPrice],\r\n    [DiscountPrice],\r\n    [DiscountPercent],\r\n    [QualityCode],\r\n    [RadyabiNo],\r\n    [SefareshNo],\r\n    [GCompanyID],\r\n    [GKalaID],\r\n    [GSubDetailID],\r\n    [GSubDetailID5],\r\n    [GSubDetailID6],\r\n    [GAccID],\r\n    [GKalaSecUnitID],\r\n    [SecUnitQuantity],\r\n    [IsAward],\r\n    [GRequestKalaDetailID],\r\n    [SaleUniqueId],\r\n    [RequestUniqueId],\r\n    [PreFactorUniqueId],\r\n    [RequestKalaRemain],\r\n    [GInvId],\r\n    [GSaleRequestMasterId],\r\n    [CenterProjectId1],\r\n    [CenterProjectId2],\r\n    [MasrafUnitId],\r\n    [KalaDescript],\r\n    [FromSerial],\r\n    [ToSerial],\r\n    [GAttributeDetailID]\r\n) VALUES (\r\n    @GOrderStockItemsID,\r\n    @GOrderStockID,\r\n    @UniqueId,\r\n    @RowId,\r\n    @Quantityv1,\r\n    @UnitPrice,\r\n    @VATPrice,\r\n    @DiscountPrice,\r\n    @DiscountPercent,\r\n    @QualityCode,\r\n    @RadyabiNo,\r\n    @SefareshNo,\r\n    @GCompanyID,\r\n    @GKalaID,\r\n    @GSubDetailID,\r\n    @GSubDetailID5,\r\n    @GSubDetailID6,\r\n    @GAccID,\r\n    @GKalaSecUnitID,\r\n    @SecUnitQuantity,\r\n    @IsAward,\r\n    @GRequestKalaDetailID,\r\n    @SaleUniqueId,\r\n    @RequestUniqueId,\r\n    @PreFactorUniqueId,\r\n    @RequestKalaRemain,\r\n    @GInvId,\r\n    @GSaleRequestMasterId,\r\n    @CenterProjectId1,\r\n    @CenterProjectId2,\r\n    @MasrafUnitId,\r\n    @KalaDescript,\r\n    @FromSerial,\r\n    @ToSerial,\r\n    @GAttributeDetailID\r\n)\r\nSELECT @GOrderStockItemsID AS GOrderStockItemsID";
            ExecuteCommand(commandText);

            // CREATE ensures the procedure exists so the following ALTER can replace it; its
            // result is not checked.
            commandText = "CREATE PROCEDURE [dbo].[usp_tblOrderStockItemsSelectByGOrderStockID_ForFactor]\r\n(\r\n\t@GOrderStockID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t*\r\nFROM\r\n\tView_OrderStockItems\r\nWHERE\r\n\t[GOrderStockID] = @GOrderStockID";
            ExecuteCommand(commandText);

            // UnitPrice2 takes the sale request line's price first, then the pre-factor line's,
            // else 0: with no request match and a pre-factor price of 1800 it is 1800. The joins
            // use the UniqueId links filled above.
            commandText = "ALTER PROCEDURE [dbo].[usp_tblOrderStockItemsSelectByGOrderStockID_ForFactor]\r\n(\r\n\t@GOrderStockID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT Vosk.*, COALESCE(Srd.UnitPrice, Prd.UnitPrice, 0) AS UnitPrice2, Srd.GSaleRequestMasterID, Prd.GPreFactorMasterID\r\nFROM View_OrderStockItems Vosk LEFT OUTER JOIN SaleRequestDetail AS Srd ON Vosk.RequestUniqueId = Srd.UniqueId LEFT OUTER JOIN\r\n\tPreFactorDetail AS Prd ON Vosk.PreFactorUniqueId = Prd.UniqueId\r\nWHERE [GOrderStockID] = @GOrderStockID";
            ExecuteCommand(commandText);

            // CREATE ensures the procedure exists so the following ALTER can replace it; its
            // result is not checked.
            commandText = "CREATE PROCEDURE [dbo].[OrderStockSelectAllApproved]\r\nAS\r\nSELECT TOP 1 1 AS bbbb FROM tblSanad";
            ExecuteCommand(commandText);

            // Three temp tables are built per warehouse and kala: ledger stock (Varede minus
            // Sadere) up to @ToDate, quantities on orders with FinalStatusCode 1 or 3 up to
            // @ToDate, and quantities on other orders whose OkDate falls in the range. Physical
            // stock adds the first two, e.g. 40 + 10 = 50. Only kalas with ledger rows appear,
            // because that table is inner-joined. A NULL @GInvID keeps all warehouses. Dates are
            // nvarchar, so they compare as text.
            commandText = "ALTER PROCEDURE [dbo].[OrderStockSelectAllApproved]\r\n(\r\n\t@FinancialYear int,\r\n\t@ToDate nvarchar(10),\r\n\t@FromDate nvarchar(10),\r\n\t@GInvID Uniqueidentifier\r\n)\r\nAS\r\nBEGIN\r\n\tSELECT SUM(Varede) - SUM(Sadere) AS RealMojodi, GInvID, GKalaID\r\n\tINTO #tmp_SanadKala\r\n\tFROM View_SanadKala\r\n\tWHERE FinancialYear = @FinancialYear\r\n\t\tAND OperDate <= @ToDate\r\n\tGROUP BY GInvID, GKalaID\r\n\tHAVING GInvID = @GInvID OR @GInvID IS NULL\r\n\tSELECT SUM(OSI.Quantityv1) AS NotApprove, OSI.GInvID, OSI.GKalaID\r\n\tINTO #tmp_OrderNotApprove\r\n\tFROM  dbo.tblOrderStock AS OS INNER JOIN dbo.tblOrderStockItems AS OSI ON OS.GOrderStockID = OSI.GOrderStockID\r\n\tWHERE OS.OrderStockDate <= @ToDate AND OS.FinancialYear = @FinancialYear AND OS.FinalStatusCode IN (1, 3)\r\n\tGROUP BY OSI.GInvID, OSI.GKalaID\r\n\tHAVING   OSI.GInvID = @GInvID OR @GInvID IS NULL\r\n\tSELECT  SUM(OSI.Quantityv1) AS Approved, OSI.GInvID, OSI.GKalaID\r\n\tINTO #tmp_OrderApprove\r\n\tFROM  dbo.tblOrderStock AS OS INNER JOIN dbo.tblOrderStockItems AS OSI ON OS.GOrderStockID = OSI.GOrderStockID\r\n\tWHERE OS.OkDate BETWEEN @FromDate AND @ToDate AND OS.FinancialYear = @FinancialYear AND OS.FinalStatusCode NOT IN (1, 3)\r\n\tGROUP BY OSI.GInvID, OSI.GKalaID\r\n\tHAVING   OSI.GInvID = @GInvID OR @GInvID IS NULL\r\n\tSELECT SndKala.GInvID, SndKala.GKalaID, Kala.KalaNo, Inv.InvName, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.GroupCode,\r\n\t\t\tKala.GroupName, SUM(ISNULL(SndKala.RealMojodi, 0)) AS RealMojodi, SUM(ISNULL(Ona.NotApprove, 0)) AS NotApprove,\r\n\t\t\tSUM(ISNULL(SndKala.RealMojodi, 0)) + SUM(ISNULL(Ona.NotApprove, 0)) AS PhisicalMojodi, SUM(ISNULL(Oa.Approved, 0)) AS Approved\r\n\tFROM #tmp_SanadKala AS SndKala INNER JOIN View_KalaService AS Kala ON SndKala.GKalaID = Kala.GKalaID INNER JOIN\r\n\t\t\ttblInv AS Inv ON SndKala.GInvID = Inv.GInvID LEFT OUTER JOIN #tmp_OrderNotApprove AS Ona\r\n\t\t ON SndKala.GInvID = Ona.GInvID AND SndKala.GKalaID = Ona.GKalaID LEFT OUTER JOIN #tmp_OrderApprove AS Oa\r\n\t\t ON SndKala.GInvID = Oa.GInvID AND SndKala.GKalaID = Oa.GKalaID\r\n\tGROUP BY SndKala.GInvID, SndKala.GKalaID, Kala.KalaNo, Inv.InvName, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.GroupCode, Kala.GroupName\r\n\tDROP TABLE #tmp_SanadKala\r\n\tDROP TABLE #tmp_OrderNotApprove\r\n\tDROP TABLE #tmp_OrderApprove\r\nEND";
            ExecuteCommand(commandText);

            // CREATE ensures the procedure exists so the following ALTER can replace it; its
            // result is not checked.
            commandText = "CREATE PROCEDURE [dbo].[usp_OrderStockSelectSaleRequestRemain]\r\nAS\r\nSELECT TOP 1 1 AS bbbb FROM tblSanad";
            ExecuteCommand(commandText);

            // Requested amounts (normal quantity plus award quantity under GAwardKalaID) are
            // summed against quantities already on other order stocks. The current @GOrderStockID
            // is excluded, so editing an order does not count its own lines. Grouping is by kala
            // and description, and order lines carry KalaDescript in that column: request 100 and
            // ordered 30 with the same description leave 70, while an ordered line with a
            // different description forms its own group of −30.
            commandText = "ALTER PROCEDURE [dbo].[usp_OrderStockSelectSaleRequestRemain]\r\n(\r\n\t@GSaleRequestMasterID uniqueidentifier,\r\n\t@GOrderStockID uniqueidentifier\r\n)\r\nAS\r\nBEGIN\r\n\tSELECT GKalaID, SUM(ReqAmt - OrdAmt) AS KalaRemain, Descript AS KalaDescript\r\n\tFROM  ( SELECT GKalaID, Quantity AS ReqAmt, 0 AS OrdAmt, Descript\r\n\t\t\tFROM   dbo.SaleRequestDetail\r\n\t\t\tWHERE GSaleRequestMasterID = @GSaleRequestMasterID AND Quantity > 0\r\n\t\t\tUNION ALL\r\n\t\t\tSELECT GAwardKalaID, AwardAmount AS ReqAmt, 0 AS OrdAmt, Descript\r\n\t\t\tFROM  dbo.SaleRequestDetail\r\n\t\t\tWHERE GSaleRequestMasterID = @GSaleRequestMasterID AND AwardAmount > 0\r\n\t\t\tUNION ALL\r\n\t\t\tSELECT GKalaID, 0 AS ReqAmt, Quantityv1 AS OrdAmt, KalaDescript\r\n\t\t\tFROM   dbo.tblOrderStockItems\r\n\t\t\tWHERE  GSaleRequestMasterId = @GSaleRequestMasterID AND Quantityv1 > 0 AND GOrderStockID <> @GOrderStockID) AS OrdReq\r\n\tGROUP BY GKalaID, Descript\r\nEND";
            ExecuteCommand(commandText);
        }
    }
}
