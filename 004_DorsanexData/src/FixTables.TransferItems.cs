/*
 * Reshapes dbo.tblTransferItems and then redefines the insert procedure, View_TransferItems and
 * the select-by-transfer procedure, passing each statement to ExecuteCommand in turn. Column
 * changes come first because the procedure and view name the new columns. Only one step reads the
 * result of ExecuteCommand: the backfill of RequestKalaRemain runs only when adding that column
 * returns true. Each line is tied to its transfer through GTransferID, which the final procedure
 * filters on.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs the tblTransferItems changes in order. Every step except the RequestKalaRemain
        /// backfill runs whatever ExecuteCommand returns.
        /// </summary>
        private void TransferItems()
        {
            // The three Basis columns are nullable. When a caller omits them, the insert procedure
            // below stores NULL for GBasisTransferID and BasisTransferCode and 0 for
            // BasisTransferType.
            string query = "ALTER TABLE dbo.tblTransferItems ADD GBasisTransferID uniqueidentifier NULL";
            this.ExecuteCommand(query);

            query = "ALTER TABLE dbo.tblTransferItems ADD BasisTransferType int NULL";
            this.ExecuteCommand(query);

            query = "ALTER TABLE dbo.tblTransferItems ADD BasisTransferCode nvarchar(50) NULL";
            this.ExecuteCommand(query);

            query = "ALTER TABLE dbo.tblTransferItems ADD ProductionOrderNo nvarchar(50) NULL";
            this.ExecuteCommand(query);

            // The constraint is dropped before the column drop below, because SQL Server refuses
            // to drop a column that a constraint still uses.
            query = "ALTER TABLE dbo.tblTransferItems DROP CONSTRAINT FK_tblTransferItems_tblTransfer";
            this.ExecuteCommand(query);

            // After this drop, a line links to its transfer and its item only through GTransferID
            // and GKalaID. View_TransferItems therefore takes KalaID from
            // View_KalaServiceWithGroup.
            query = "ALTER TABLE dbo.tblTransferItems DROP COLUMN TransferID, KalaID";
            this.ExecuteCommand(query);

            query = "ALTER TABLE dbo.tblTransferItems ADD GRequestKalaDetailID uniqueidentifier NULL";
            this.ExecuteCommand(query);

            // Adding the column gives existing rows the default 0, and the backfill then copies
            // each line's quantity: a line with Quantityv1 = 5 starts with RequestKalaRemain = 5.
            // The backfill runs only when ExecuteCommand returns true for the add, so a run where
            // the add returns false leaves the stored remainders unchanged.
            query = "ALTER TABLE dbo.tblTransferItems ADD RequestKalaRemain decimal(20, 8) NOT NULL CONSTRAINT DF_tblTransferItems_RequestKalaRemain DEFAULT 0";
            if (this.ExecuteCommand(query))
            {
                query = "UPDATE tblTransferItems SET RequestKalaRemain = Quantityv1";
                this.ExecuteCommand(query);
            }

            query = "ALTER TABLE dbo.tblTransferItems ADD GRequestKalaDetailID uniqueidentifier NULL";
            this.ExecuteCommand(query);

            // This sizes the column to match the nvarchar(500) @TransferItemsDesc parameter of the
            // insert procedure.
            query = "ALTER TABLE dbo.tblTransferItems ALTER COLUMN TransferItemsDesc nvarchar(500) NULL";
            this.ExecuteCommand(query);

            // Existing rows start at 0. decimal(18, 0) holds whole amounts only, the same scale as
            // UnitPrice.
            query = "ALTER TABLE dbo.tblTransferItems ADD OtherCost decimal(18, 0) NOT NULL CONSTRAINT DF_tblTransferItems_OtherCost DEFAULT 0";
            this.ExecuteCommand(query);

            // These are the same four nullable links as on tblTransfer, so a single line can point
            // at its own sale request, center projects and masraf unit.
            query = "ALTER TABLE tblTransferItems ADD\r\n" +
                    "\tGSaleRequestID uniqueidentifier NULL,\r\n" +
                    "\tCenterProjectId1 uniqueidentifier NULL,\r\n" +
                    "\tCenterProjectId2 uniqueidentifier NULL,\r\n" +
                    "\tMasrafUnitId uniqueidentifier NULL";
            this.ExecuteCommand(query);

            // These four statements are sent as one batch. Each column becomes decimal(20, 8),
            // which holds up to 12 digits before the point and 8 after, so 3.125 is stored as
            // 3.12500000.
            query = "ALTER TABLE tblTransferItems ALTER COLUMN Quantityv1 decimal(20, 8)\r\n" +
                    "ALTER TABLE tblTransferItems ALTER COLUMN SecUnitQuantity decimal(20, 8)\r\n" +
                    "ALTER TABLE tblTransferItems ALTER COLUMN KalaMojodi decimal(20, 8)\r\n" +
                    "ALTER TABLE tblTransferItems ALTER COLUMN RequestKalaRemain decimal(20, 8) NOT NULL";
            this.ExecuteCommand(query);

            // The procedure creates GTransferItemID with NEWID and returns it as a one-row result.
            // Optional parameters default to NULL, except @RequestKalaRemain and @OtherCost, which
            // default to 0. @BasisTransferType also defaults to 0, even though its column allows
            // NULL.
            query = "ALTER PROCEDURE [dbo].[usp_tblTransferItemsInsert]\r\n" +
                    "(\r\n" +
                    "\t@Quantityv1 decimal(20, 8),\r\n" +
                    "\t@UnitPrice decimal(18, 0),\r\n" +
                    "\t@QualityCode tinyint,\r\n" +
                    "\t@RadyabiNo nvarchar(20),\r\n" +
                    "\t@SefareshNo nvarchar(20),\r\n" +
                    "\t@GCompanyID uniqueidentifier,\r\n" +
                    "\t@GTransferID uniqueidentifier,\r\n" +
                    "\t@GKalaID uniqueidentifier,\r\n" +
                    "\t@GKalaSecUnitID uniqueidentifier,\r\n" +
                    "\t@SecUnitQuantity decimal(20, 8),\r\n" +
                    "    @TransferItemsDesc nvarchar(500),\r\n" +
                    "    @KalaMojodi decimal(20, 8),\r\n" +
                    "    @ProductionOrderNo nvarchar(50) = NULL,\r\n" +
                    "    @GRequestKalaDetailID uniqueidentifier = NULL,\r\n" +
                    "    @RequestKalaRemain decimal(20, 8) = 0,\r\n" +
                    "    @GSaleRequestID uniqueidentifier = null,\r\n" +
                    "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                    "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                    "    @MasrafUnitId uniqueidentifier = NULL,\r\n" +
                    "    @GBasisTransferID uniqueidentifier = NULL,\r\n" +
                    "    @BasisTransferCode nvarchar(50) = NULL,\r\n" +
                    "    @BasisTransferType int = 0,\r\n" +
                    "    @OtherCost decimal(18, 0) = 0\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "DECLARE @GTransferItemID uniqueidentifier\r\n" +
                    "SET @GTransferItemID = NEWID()\r\n" +
                    "INSERT INTO [tblTransferItems] (\r\n" +
                    "\t[Quantityv1],\r\n" +
                    "\t[UnitPrice],\r\n" +
                    "\t[QualityCode],\r\n" +
                    "\t[RadyabiNo],\r\n" +
                    "\t[SefareshNo],\r\n" +
                    "\t[GTransferItemID],\r\n" +
                    "\t[GCompanyID],\r\n" +
                    "\t[GTransferID],\r\n" +
                    "\t[GKalaID],\r\n" +
                    "\t[GKalaSecUnitID],\r\n" +
                    "\t[SecUnitQuantity],\r\n" +
                    "\t[TransferItemsDesc],\r\n" +
                    "\t[KalaMojodi],\r\n" +
                    "    [ProductionOrderNo],\r\n" +
                    "    [GRequestKalaDetailID],\r\n" +
                    "    [RequestKalaRemain],\r\n" +
                    "    [GSaleRequestID],\r\n" +
                    "    [CenterProjectId1],\r\n" +
                    "    [CenterProjectId2],\r\n" +
                    "    [MasrafUnitId],\r\n" +
                    "    [GBasisTransferID],\r\n" +
                    "    [BasisTransferType],\r\n" +
                    "    [BasisTransferCode],\r\n" +
                    "    [OtherCost]\r\n" +
                    ") VALUES (\r\n" +
                    "\t@Quantityv1,\r\n" +
                    "\t@UnitPrice,\r\n" +
                    "\t@QualityCode,\r\n" +
                    "\t@RadyabiNo,\r\n" +
                    "\t@SefareshNo,\r\n" +
                    "\t@GTransferItemID,\r\n" +
                    "\t@GCompanyID,\r\n" +
                    "\t@GTransferID,\r\n" +
                    "\t@GKalaID,\r\n" +
                    "\t@GKalaSecUnitID,\r\n" +
                    "\t@SecUnitQuantity,\r\n" +
                    "\t@TransferItemsDesc,\r\n" +
                    "\t@KalaMojodi,\r\n" +
                    "    @ProductionOrderNo,\r\n" +
                    "    @GRequestKalaDetailID,\r\n" +
                    "    @RequestKalaRemain,\r\n" +
                    "    @GSaleRequestID,\r\n" +
                    "    @CenterProjectId1,\r\n" +
                    "    @CenterProjectId2,\r\n" +
                    "    @MasrafUnitId,\r\n" +
                    "    @GBasisTransferID,\r\n" +
                    "    @BasisTransferType,\r\n" +
                    "    @BasisTransferCode,\r\n" +
                    "    @OtherCost\r\n" +
                    ")\r\n" +
                    "SELECT @GTransferItemID AS GTransferItemID";
            this.ExecuteCommand(query);

            // All joins are LEFT OUTER, so a line still appears when its secondary unit, item,
            // sale request, center projects, masraf unit or quality type has no match; those
            // columns are then NULL. QualityDesc comes from QualityResultType by QualityCode, and
            // SecUnitName comes from tblSecondaryUnits by GKalaSecUnitID.
            query = "ALTER VIEW [dbo].[View_TransferItems]\r\n" +
                    "AS\r\n" +
                    "SELECT tfi.TransferItemID, tfi.Quantityv1, tfi.UnitPrice, tfi.QualityCode, tfi.RadyabiNo, tfi.SefareshNo, tfi.GTransferItemID, tfi.GCompanyID, TransferItemsDesc,\r\n" +
                    "    tfi.GTransferID, tfi.GKalaID, ksw.GroupName, ksw.KalaID, KalaMojodi, ksw.KalaNo, ksw.KalaName, ksw.vahed1, ksw.SerialForce, ksw.FaniNo, ksw.PeygiriNo,\r\n" +
                    "    ksw.KalaDesc, ksw.InvKalaTypeID, ksw.KalaDesc2, ksw.KalaDesc3, ksw.KalaDesc4, ksw.code1, ksw.name1, ksw.code2, ksw.name2, ksw.code3, ksw.name3, ksw.code4,\r\n" +
                    "    ksw.name4, ksw.code5, ksw.name5, ksw.code6, ksw.name6, tfi.GKalaSecUnitID, tfi.SecUnitQuantity, tsu.SecUnitName, tfi.ProductionOrderNo, GRequestKalaDetailID,\r\n" +
                    "    RequestKalaRemain, tfi.GSaleRequestID, tfi.CenterProjectId1, tfi.CenterProjectId2, tfi.MasrafUnitId, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Barcode,\r\n" +
                    "\tMu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2,\r\n" +
                    "    Mu.MasrafUnitName, Qrt.QualityResultTitle AS QualityDesc, tfi.GBasisTransferID, tfi.BasisTransferType, tfi.BasisTransferCode, tfi.OtherCost\r\n" +
                    "FROM  dbo.tblTransferItems AS tfi LEFT OUTER JOIN\r\n" +
                    "    dbo.tblSecondaryUnits AS tsu ON tfi.GKalaSecUnitID = tsu.GSecUnitID LEFT OUTER JOIN\r\n" +
                    "    dbo.View_KalaServiceWithGroup AS ksw ON tfi.GKalaID = ksw.GKalaID LEFT OUTER JOIN\r\n" +
                    "    dbo.View_SaleRequestMaster AS Sr ON tfi.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                    "    dbo.View_CenterProjects AS Vcp1 ON tfi.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                    "    dbo.View_CenterProjects AS Vcp2 ON tfi.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                    "    dbo.MasrafUnit AS Mu ON tfi.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN\r\n" +
                    "    dbo.QualityResultType AS Qrt ON tfi.QualityCode = Qrt.QualityResultCode";
            this.ExecuteCommand(query);

            // The procedure reads through View_TransferItems, so callers get the joined names
            // along with the stored columns. An unknown @GTransferID gives an empty result, and
            // ORDER BY TransferItemID returns the lines in a fixed order.
            query = "ALTER PROCEDURE [dbo].[usp_tblTransferItemsSelectByGTransferID]\r\n" +
                    "(\r\n" +
                    "\t@GTransferID uniqueidentifier\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "SELECT *\r\n" +
                    "FROM View_TransferItems\r\n" +
                    "WHERE [GTransferID] = @GTransferID\r\n" +
                    "ORDER BY TransferItemID";
            this.ExecuteCommand(query);
        }
    }
}
