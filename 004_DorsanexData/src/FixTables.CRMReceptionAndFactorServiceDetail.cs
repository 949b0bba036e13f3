/*
 * Upgrades an existing SQL Server schema for service reception and service invoice details by
 * sending a fixed sequence of DDL and stored-procedure scripts through ExecuteCommand, which is
 * defined elsewhere in the partial class. CRMReception adds estimate columns, renumbers duplicate
 * reception numbers, enforces their uniqueness per financial year and then rewrites the procedures
 * that read and write those columns. CRMFactorServiceDetail adds warranty columns and rewrites the
 * procedures for that table in the same way. Within each method the order matters: columns are
 * added before the procedures that name them, and duplicates are removed before the unique index
 * is built.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs seven scripts in order against the reception tables. Each later script depends on
        /// an earlier one: the procedures name the EstimatedDate and EstimatedPrice columns added
        /// first, and the unique index needs the renumbering step to have removed duplicates.
        /// </summary>
        private void CRMReception()
        {
            // EstimatedPrice is NOT NULL with a named default, so rows that already exist get 0
            // instead of blocking the ALTER. EstimatedDate is kept as a 10-character string like
            // the other date columns here, not as a date type.
            string SqlText = "ALTER TABLE dbo.CRMReceptionDetail ADD\r\n\tEstimatedDate nvarchar(10) NULL,\r\n\tEstimatedPrice decimal(18, 0) NOT NULL CONSTRAINT DF_CRMReceptionDetail_EstimatedPrice DEFAULT 0";
            ExecuteCommand(SqlText);

            // The IF only decides whether to renumber. When it does, the UPDATE has no WHERE, so
            // every reception in every financial year is renumbered, not just the duplicated ones.
            // Within each year, rows are ranked by date, then by old number, then by
            // CRMReceptionID as the tie-break. The rank is zero-padded to six digits. For example,
            // three receptions in one year become 000001, 000002 and 000003, and rank 42 gives
            // RIGHT('00000042', 6) = '000042'.
            SqlText = "IF EXISTS (SELECT TOP 1 1 FROM [dbo].[CRMReception] GROUP BY FinancialYear, CRMReceptionNo HAVING COUNT(*) > 1)\r\nBEGIN\r\n\tUPDATE CRMReception SET [CRMReceptionNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)\r\n\tFROM CRMReception INNER JOIN (\r\n\t\tSELECT GCRMReceptionID, ROW_NUMBER() OVER (PARTITION BY FinancialYear ORDER BY CRMReceptionDate, CRMReceptionNo, CRMReceptionID) AS NID\r\n\t\tFROM CRMReception) AS PPT ON CRMReception.GCRMReceptionID = PPT.GCRMReceptionID\r\nEND";
            ExecuteCommand(SqlText);

            // The index is unique on (CRMReceptionNo, FinancialYear), so the same number may
            // repeat across years but not within one. Creating it fails if duplicates remain,
            // which is why the renumbering runs first.
            SqlText = "CREATE UNIQUE NONCLUSTERED INDEX IX_CRMReceptionNo ON dbo.CRMReception\r\n\t(\r\n\tCRMReceptionNo,\r\n\tFinancialYear\r\n\t) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(SqlText);

            // The procedure makes the detail key itself with NEWID and returns it as a one-row
            // result set. Callers must read that result, since the key is not passed in. The
            // result column is named CRMReceptionDetailID even though it holds the GUID.
            SqlText = "ALTER PROCEDURE [dbo].[usp_CRMReceptionDetailInsert]\r\n(\r\n    @GCRMReceptionID uniqueidentifier,\r\n    @GDefectID uniqueidentifier,\r\n    @DefectDesc nvarchar(500),\r\n    @GSerialID uniqueidentifier,\r\n    @SerialNo nvarchar(50),\r\n    @GKalaID uniqueidentifier,\r\n    @HasWarranty bit,\r\n    @WarrantyCardNo nvarchar(50),\r\n    @WarrantyExpireDate nvarchar(10),\r\n    @GSaleFactorID uniqueidentifier,\r\n    @SaleFactorNo nvarchar(10),\r\n    @SaleFactorDate nvarchar(10),\r\n    @EstimatedDate nvarchar(10),\r\n    @EstimatedPrice decimal(18, 0)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GCRMReceptionDetailID uniqueidentifier\r\nSET @GCRMReceptionDetailID = NEWID()\r\nINSERT INTO [CRMReceptionDetail] (\r\n    [GCRMReceptionDetailID],\r\n    [GCRMReceptionID],\r\n    [GDefectID],\r\n    [DefectDesc],\r\n    [GSerialID],\r\n    [SerialNo],\r\n    [GKalaID],\r\n    [HasWarranty],\r\n    [WarrantyCardNo],\r\n    [WarrantyExpireDate],\r\n    [GSaleFactorID],\r\n    [SaleFactorNo],\r\n    [SaleFactorDate],\r\n    [EstimatedDate],\r\n    [EstimatedPrice]\r\n) VALUES (\r\n    @GCRMReceptionDetailID,\r\n    @GCRMReceptionID,\r\n    @GDefectID,\r\n    @DefectDesc,\r\n    @GSerialID,\r\n    @SerialNo,\r\n    @GKalaID,\r\n    @HasWarranty,\r\n    @WarrantyCardNo,\r\n    @WarrantyExpireDate,\r\n    @GSaleFactorID,\r\n    @SaleFactorNo,\r\n    @SaleFactorDate,\r\n    @EstimatedDate,\r\n    @EstimatedPrice\r\n)\r\nSELECT @GCRMReceptionDetailID AS CRMReceptionDetailID";
            ExecuteCommand(SqlText);

            // LEFT joins keep a detail row even when its product or defect is missing; KalaNo,
            // KalaName, vahed1, DefectCode and DefectTitle then come back NULL. The two estimate
            // columns are appended at the end of the column list.
            SqlText = "ALTER PROCEDURE [dbo].[usp_CRMReceptionDetailSelect] (\r\n    @GCRMReceptionDetailID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT  CrmRd.CRMReceptionDetailID, CrmRd.GCRMReceptionDetailID, CrmRd.GCRMReceptionID, CrmRd.GDefectID, CrmRd.DefectDesc, CrmRd.GSerialID, CrmRd.SerialNo,\r\n        CrmRd.GKalaID, CrmRd.HasWarranty, CrmRd.WarrantyCardNo, CrmRd.WarrantyExpireDate, CrmRd.GSaleFactorID, CrmRd.SaleFactorNo, CrmRd.SaleFactorDate,\r\n        dbo.CRMDefect.DefectCode, dbo.CRMDefect.DefectTitle, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, CrmRd.EstimatedDate, CrmRd.EstimatedPrice\r\nFROM  dbo.CRMReceptionDetail AS CrmRd LEFT OUTER JOIN\r\n        dbo.tblKala ON CrmRd.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN\r\n        dbo.CRMDefect ON CrmRd.GDefectID = dbo.CRMDefect.GDefectID\r\nWHERE [GCRMReceptionDetailID] = @GCRMReceptionDetailID";
            ExecuteCommand(SqlText);

            // Same column list and joins as the single-row select, filtered by the parent
            // reception instead. It returns zero rows when the reception has no details.
            SqlText = "ALTER PROCEDURE [dbo].[usp_CRMReceptionDetailSelectByGCRMReceptionID]\r\n(\r\n    @GCRMReceptionID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT  CrmRd.CRMReceptionDetailID, CrmRd.GCRMReceptionDetailID, CrmRd.GCRMReceptionID, CrmRd.GDefectID, CrmRd.DefectDesc, CrmRd.GSerialID, CrmRd.SerialNo,\r\n    CrmRd.GKalaID, CrmRd.HasWarranty, CrmRd.WarrantyCardNo, CrmRd.WarrantyExpireDate, CrmRd.GSaleFactorID, CrmRd.SaleFactorNo, CrmRd.SaleFactorDate,\r\n    dbo.CRMDefect.DefectCode, dbo.CRMDefect.DefectTitle, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, CrmRd.EstimatedDate, CrmRd.EstimatedPrice\r\nFROM  dbo.CRMReceptionDetail AS CrmRd LEFT OUTER JOIN\r\n    dbo.tblKala ON CrmRd.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN\r\n    dbo.CRMDefect ON CrmRd.GDefectID = dbo.CRMDefect.GDefectID\r\nWHERE [GCRMReceptionID] = @GCRMReceptionID";
            ExecuteCommand(SqlText);

            // Uses CREATE rather than ALTER because this procedure is new. Running it when the
            // procedure already exists makes the statement fail. It overwrites both the status and
            // ExitDate in one update, so a caller that only means to change the status must still
            // pass the exit date it wants kept.
            SqlText = "CREATE PROCEDURE [dbo].[usp_CRMReceptionUpdateStatus]\r\n(\r\n    @GCRMReceptionID uniqueidentifier,\r\n    @GCRMReceptionStatusID uniqueidentifier,\r\n    @ExitDate nvarchar(10)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n    [CRMReception]\r\nSET\r\n    [GCRMReceptionStatusID] = @GCRMReceptionStatusID,\r\n    [ExitDate] = @ExitDate\r\nWHERE\r\n    [GCRMReceptionID] = @GCRMReceptionID";
            ExecuteCommand(SqlText);

        }


        /// <summary>
        /// Adds warranty columns to the service invoice detail table, then rewrites its two select
        /// procedures and its insert procedure so they carry WarrantyCardNo, WarrantyExpireDate and
        /// HasWarranty.
        /// </summary>
        private void CRMFactorServiceDetail()
        {
            // HasWarranty is NOT NULL with a default of 0, so existing detail rows read as having
            // no warranty. The card number and expiry date stay NULL on those rows.
            string SqlText = "ALTER TABLE dbo.CRMFactorServiceDetail ADD\r\n\tWarrantyCardNo nvarchar(50) NULL,\r\n\tWarrantyExpireDate nvarchar(10) NULL,\r\n\tHasWarranty bit NOT NULL CONSTRAINT DF_CRMFactorServiceDetail_HasWarranty DEFAULT 0";
            ExecuteCommand(SqlText);

            // The service view and the operator view are INNER joins, so a detail row with no
            // matching service or operator is left out of the result. Inventory, customer product
            // and secondary unit are LEFT joins and yield NULLs when absent. The customer product
            // columns are aliased with a Customer prefix so they don't clash with the service's
            // own KalaNo, KalaName and vahed1.
            SqlText = "ALTER PROCEDURE [dbo].[usp_CRMFactorServiceDetailSelectByGCRMFactorServiceID] (\r\n\t@GCRMFactorServiceID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT Cfsd.CRMFactorServiceDetailID, Cfsd.GCRMFactorServiceDetailID, Cfsd.GCRMFactorServiceID, Cfsd.GOperatorID, Cfsd.GInvID, Cfsd.GServiceID, Cfsd.Quantity,\r\n    Cfsd.UnitPrice, Cfsd.GKalaSecUnitID, Cfsd.SecUnitQuantity, Cfsd.SecUnitPrice, Cfsd.OtherCost, Cfsd.Discount, Cfsd.OtherCost_Koli, Cfsd.Discount_Koli,\r\n    Cfsd.GCompanyID, Cfsd.SefareshNo, Cfsd.RadyabiNo, Cfsd.Descript, dbo.tblInv.InvCode, dbo.tblInv.InvName, Srv.GroupID, Srv.GroupCode, Srv.GroupName,\r\n    Srv.KalaNo, Srv.KalaName, Srv.vahed1, Srv.FaniNo, Srv.KalaDesc, Srv.KalaDesc2, Srv.KalaDesc3, Srv.KalaDesc4, Srv.MojodiCtrl, Opr.OperatorTypeName, Opr.OperatorCode,\r\n    Opr.OperatorName, SecU.SecUnitName, Cfsd.SerialNo, Cfsd.GKalaID, Kl.KalaNo AS CustomerKalaNo, Kl.KalaName AS CustomerKalaName, Kl.vahed1 AS CustomerKalaVahed1,\r\n    Cfsd.WarrantyCardNo, Cfsd.WarrantyExpireDate, Cfsd.HasWarranty\r\nFROM dbo.CRMFactorServiceDetail AS Cfsd LEFT OUTER JOIN\r\n    dbo.tblInv ON Cfsd.GInvID = dbo.tblInv.GInvID INNER JOIN\r\n    dbo.View_KalaService AS Srv ON Cfsd.GServiceID = Srv.GKalaID INNER JOIN\r\n    dbo.View_Operators AS Opr ON Cfsd.GOperatorID = Opr.GOperatorID LEFT OUTER JOIN\r\n    dbo.tblKala AS Kl ON Cfsd.GKalaID = Kl.GKalaID LEFT OUTER JOIN\r\n    dbo.tblSecondaryUnits AS SecU ON Cfsd.GKalaSecUnitID = SecU.GSecUnitID\r\nWHERE [GCRMFactorServiceID] = @GCRMFactorServiceID";
            ExecuteCommand(SqlText);

            // Creates an empty placeholder procedure only if none exists. The ALTER that follows
            // then succeeds whether or not the procedure existed before. EXEC is needed because
            // CREATE PROCEDURE must be the only statement in its batch.
            SqlText = "IF OBJECT_ID(N'[dbo].[usp_CRMFactorServiceDetailSelectAll]', N'P') IS NULL\r\nBEGIN\r\n    EXEC(N'CREATE PROCEDURE [dbo].[usp_CRMFactorServiceDetailSelectAll] AS BEGIN SET NOCOUNT ON; END')\r\nEND";
            ExecuteCommand(SqlText);

            // Same joins and columns as the per-invoice select, with no filter, so it returns
            // details for every service invoice.
            SqlText = "ALTER PROCEDURE [dbo].[usp_CRMFactorServiceDetailSelectAll]\r\nAS\r\n\r\nSET NOCOUNT ON\r\n\r\nSELECT Cfsd.CRMFactorServiceDetailID, Cfsd.GCRMFactorServiceDetailID, Cfsd.GCRMFactorServiceID, Cfsd.GOperatorID, Cfsd.GInvID, Cfsd.GServiceID, Cfsd.Quantity,\r\n    Cfsd.UnitPrice, Cfsd.GKalaSecUnitID, Cfsd.SecUnitQuantity, Cfsd.SecUnitPrice, Cfsd.OtherCost, Cfsd.Discount, Cfsd.OtherCost_Koli, Cfsd.Discount_Koli,\r\n    Cfsd.GCompanyID, Cfsd.SefareshNo, Cfsd.RadyabiNo, Cfsd.Descript, dbo.tblInv.InvCode, dbo.tblInv.InvName, Srv.GroupID, Srv.GroupCode, Srv.GroupName,\r\n    Srv.KalaNo, Srv.KalaName, Srv.vahed1, Srv.FaniNo, Srv.KalaDesc, Srv.KalaDesc2, Srv.KalaDesc3, Srv.KalaDesc4, Srv.MojodiCtrl, Opr.OperatorTypeName, Opr.OperatorCode,\r\n    Opr.OperatorName, SecU.SecUnitName, Cfsd.SerialNo, Cfsd.GKalaID, Kl.KalaNo AS CustomerKalaNo, Kl.KalaName AS CustomerKalaName, Kl.vahed1 AS CustomerKalaVahed1,\r\n    Cfsd.WarrantyCardNo, Cfsd.WarrantyExpireDate, Cfsd.HasWarranty\r\nFROM dbo.CRMFactorServiceDetail AS Cfsd LEFT OUTER JOIN\r\n    dbo.tblInv ON Cfsd.GInvID = dbo.tblInv.GInvID INNER JOIN\r\n    dbo.View_KalaService AS Srv ON Cfsd.GServiceID = Srv.GKalaID INNER JOIN\r\n    dbo.View_Operators AS Opr ON Cfsd.GOperatorID = Opr.GOperatorID LEFT OUTER JOIN\r\n    dbo.tblKala AS Kl ON Cfsd.GKalaID = Kl.GKalaID LEFT OUTER JOIN\r\n    dbo.tblSecondaryUnits AS SecU ON Cfsd.GKalaSecUnitID = SecU.GSecUnitID";
            ExecuteCommand(SqlText);

            // Like the reception detail insert, this procedure makes its own key with NEWID and
            // returns it as a single-row result. Here the result column is named
            // GCRMFactorServiceDetailID. Callers must now pass all three warranty parameters,
            // because none of them has a default value.
            SqlText = "ALTER PROCEDURE [dbo].[usp_CRMFactorServiceDetailInsert] (\r\n    @GCRMFactorServiceID uniqueidentifier,\r\n    @SerialNo NVarchar(50),\r\n    @GKalaID uniqueidentifier,\r\n    @GOperatorID uniqueidentifier,\r\n    @GInvID uniqueidentifier,\r\n    @GServiceID uniqueidentifier,\r\n    @Quantity decimal(18, 4),\r\n    @UnitPrice decimal(18, 0),\r\n    @GKalaSecUnitID uniqueidentifier,\r\n    @SecUnitQuantity decimal(18, 4),\r\n    @SecUnitPrice decimal(18, 0),\r\n    @OtherCost decimal(18, 0),\r\n    @Discount decimal(18, 0),\r\n    @OtherCost_Koli decimal(18, 0),\r\n    @Discount_Koli decimal(18, 0),\r\n    @GCompanyID uniqueidentifier,\r\n    @SefareshNo nvarchar(50),\r\n    @RadyabiNo nvarchar(50),\r\n    @Descript nvarchar(500),\r\n    @WarrantyCardNo nvarchar(50),\r\n\t@WarrantyExpireDate nvarchar(10),\r\n\t@HasWarranty bit\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GCRMFactorServiceDetailID uniqueidentifier\r\nSET @GCRMFactorServiceDetailID = NEWID()\r\nINSERT INTO [CRMFactorServiceDetail] (\r\n    [GCRMFactorServiceDetailID],\r\n    [GCRMFactorServiceID],\r\n    [SerialNo],\r\n    [GKalaID],\r\n    [GOperatorID],\r\n    [GInvID],\r\n    [GServiceID],\r\n    [Quantity],\r\n    [UnitPrice],\r\n    [GKalaSecUnitID],\r\n    [SecUnitQuantity],\r\n    [SecUnitPrice],\r\n    [OtherCost],\r\n    [Discount],\r\n    [OtherCost_Koli],\r\n    [Discount_Koli],\r\n    [GCompanyID],\r\n    [SefareshNo],\r\n    [RadyabiNo],\r\n    [Descript],\r\n    [WarrantyCardNo],\r\n\t[WarrantyExpireDate],\r\n\t[HasWarranty]\r\n) VALUES (\r\n    @GCRMFactorServiceDetailID,\r\n    @GCRMFactorServiceID,\r\n    @SerialNo,\r\n    @GKalaID,\r\n    @GOperatorID,\r\n    @GInvID,\r\n    @GServiceID,\r\n    @Quantity,\r\n    @UnitPrice,\r\n    @GKalaSecUnitID,\r\n    @SecUnitQuantity,\r\n    @SecUnitPrice,\r\n    @OtherCost,\r\n    @Discount,\r\n    @OtherCost_Koli,\r\n    @Discount_Koli,\r\n    @GCompanyID,\r\n    @SefareshNo,\r\n    @RadyabiNo,\r\n    @Descript,\r\n    @WarrantyCardNo,\r\n\t@WarrantyExpireDate,\r\n\t@HasWarranty\r\n)\r\nSELECT @GCRMFactorServiceDetailID AS GCRMFactorServiceDetailID";
            ExecuteCommand(SqlText);
        }
    }
}
