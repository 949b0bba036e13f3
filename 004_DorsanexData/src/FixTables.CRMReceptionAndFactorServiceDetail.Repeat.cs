/*
 * Upgrades the repair-intake and service-invoice schema by sending a fixed sequence of SQL batches
 * to ExecuteCommand, one at a time. CRMReception first adds estimated date and price to intake
 * lines. It then renumbers intake numbers when duplicates exist, adds a unique index on number
 * plus fiscal year, and rewrites the intake detail procedures. CRMFactorServiceDetail adds
 * warranty fields to service invoice lines and rewrites their select and insert procedures to
 * carry them. Within each method the order matters: columns must exist before the procedures that
 * name them are altered, and duplicates must be gone before the unique index is built.
 */
using Dorsanex.Data;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs once per upgrade: the ALTER TABLE ADD and CREATE PROCEDURE batches fail if their
        /// column or procedure already exists, and the ALTER PROCEDURE batches need their procedure
        /// to exist.
        /// </summary>
        private void CRMReception()
        {
            // Because EstimatedPrice is NOT NULL with a named default, existing rows are filled
            // with 0. EstimatedDate stays NULL. The price has scale 0, so it holds whole amounts
            // only.
            string qry = @"ALTER TABLE dbo.CRMReceptionDetail ADD
	EstimatedDate nvarchar(10) NULL,
	EstimatedPrice decimal(18, 0) NOT NULL CONSTRAINT DF_CRMReceptionDetail_EstimatedPrice DEFAULT 0";
            ExecuteCommand(qry);

            // Renumbering runs only if some fiscal year already has a repeated number, but it then
            // rewrites every row in every year. Rows in each year are ranked by date, then old
            // number, then ID, and the rank is left-padded to six characters. For example, the
            // twelfth intake of a year gets RIGHT('000000' + '12', 6) = '000012'.
            qry = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[CRMReception] GROUP BY FinancialYear, CRMReceptionNo HAVING COUNT(*) > 1)
BEGIN
	UPDATE CRMReception SET [CRMReceptionNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM CRMReception INNER JOIN (
		SELECT GCRMReceptionID, ROW_NUMBER() OVER (PARTITION BY FinancialYear ORDER BY CRMReceptionDate, CRMReceptionNo, CRMReceptionID) AS NID
		FROM CRMReception) AS PPT ON CRMReception.GCRMReceptionID = PPT.GCRMReceptionID
END";
            ExecuteCommand(qry);

            // Must follow the renumbering, since building a unique index fails while duplicates
            // remain. The key pairs number with fiscal year, so the same number may recur in
            // different years. With IGNORE_DUP_KEY OFF, a duplicate insert raises an error instead
            // of being silently dropped.
            qry = @"CREATE UNIQUE NONCLUSTERED INDEX IX_CRMReceptionNo ON dbo.CRMReception
	(
	CRMReceptionNo,
	FinancialYear
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(qry);

            // The new detail key is generated with NEWID inside the procedure and returned as a
            // one-row result. The column is named CRMReceptionDetailID even though it carries the
            // GUID value.
            qry = @"ALTER PROCEDURE [dbo].[usp_CRMReceptionDetailInsert]
(
    @GCRMReceptionID uniqueidentifier,
    @GDefectID uniqueidentifier,
    @DefectDesc nvarchar(500),
    @GSerialID uniqueidentifier,
    @SerialNo nvarchar(50),
    @GKalaID uniqueidentifier,
    @HasWarranty bit,
    @WarrantyCardNo nvarchar(50),
    @WarrantyExpireDate nvarchar(10),
    @GSaleFactorID uniqueidentifier,
    @SaleFactorNo nvarchar(10),
    @SaleFactorDate nvarchar(10),
    @EstimatedDate nvarchar(10),
    @EstimatedPrice decimal(18, 0)
)
AS
SET NOCOUNT ON
DECLARE @GCRMReceptionDetailID uniqueidentifier
SET @GCRMReceptionDetailID = NEWID()
INSERT INTO [CRMReceptionDetail] (
    [GCRMReceptionDetailID],
    [GCRMReceptionID],
    [GDefectID],
    [DefectDesc],
    [GSerialID],
    [SerialNo],
    [GKalaID],
    [HasWarranty],
    [WarrantyCardNo],
    [WarrantyExpireDate],
    [GSaleFactorID],
    [SaleFactorNo],
    [SaleFactorDate],
    [EstimatedDate],
    [EstimatedPrice]
) VALUES (
    @GCRMReceptionDetailID,
    @GCRMReceptionID,
    @GDefectID,
    @DefectDesc,
    @GSerialID,
    @SerialNo,
    @GKalaID,
    @HasWarranty,
    @WarrantyCardNo,
    @WarrantyExpireDate,
    @GSaleFactorID,
    @SaleFactorNo,
    @SaleFactorDate,
    @EstimatedDate,
    @EstimatedPrice
)
SELECT @GCRMReceptionDetailID AS CRMReceptionDetailID";
            ExecuteCommand(qry);

            // The LEFT OUTER joins keep a detail row even when its item or defect has no match;
            // the DefectCode, KalaNo and related columns then come back NULL. The two new columns
            // are appended last, so earlier column positions are unchanged.
            qry = @"ALTER PROCEDURE [dbo].[usp_CRMReceptionDetailSelect] (
    @GCRMReceptionDetailID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  CrmRd.CRMReceptionDetailID, CrmRd.GCRMReceptionDetailID, CrmRd.GCRMReceptionID, CrmRd.GDefectID, CrmRd.DefectDesc, CrmRd.GSerialID, CrmRd.SerialNo,
        CrmRd.GKalaID, CrmRd.HasWarranty, CrmRd.WarrantyCardNo, CrmRd.WarrantyExpireDate, CrmRd.GSaleFactorID, CrmRd.SaleFactorNo, CrmRd.SaleFactorDate,
        dbo.CRMDefect.DefectCode, dbo.CRMDefect.DefectTitle, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, CrmRd.EstimatedDate, CrmRd.EstimatedPrice
FROM  dbo.CRMReceptionDetail AS CrmRd LEFT OUTER JOIN
        dbo.tblKala ON CrmRd.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
        dbo.CRMDefect ON CrmRd.GDefectID = dbo.CRMDefect.GDefectID
WHERE [GCRMReceptionDetailID] = @GCRMReceptionDetailID";
            ExecuteCommand(qry);

            // Same column list and joins as the single-row select, filtered by the parent intake
            // instead. It returns every detail line of one intake, or an empty set if there are
            // none.
            qry = @"ALTER PROCEDURE [dbo].[usp_CRMReceptionDetailSelectByGCRMReceptionID]
(
    @GCRMReceptionID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  CrmRd.CRMReceptionDetailID, CrmRd.GCRMReceptionDetailID, CrmRd.GCRMReceptionID, CrmRd.GDefectID, CrmRd.DefectDesc, CrmRd.GSerialID, CrmRd.SerialNo,
    CrmRd.GKalaID, CrmRd.HasWarranty, CrmRd.WarrantyCardNo, CrmRd.WarrantyExpireDate, CrmRd.GSaleFactorID, CrmRd.SaleFactorNo, CrmRd.SaleFactorDate,
    dbo.CRMDefect.DefectCode, dbo.CRMDefect.DefectTitle, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, CrmRd.EstimatedDate, CrmRd.EstimatedPrice
FROM  dbo.CRMReceptionDetail AS CrmRd LEFT OUTER JOIN
    dbo.tblKala ON CrmRd.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.CRMDefect ON CrmRd.GDefectID = dbo.CRMDefect.GDefectID
WHERE [GCRMReceptionID] = @GCRMReceptionID";
            ExecuteCommand(qry);

            // Created rather than altered, so this batch fails if the procedure already exists. It
            // sets status and exit date together in one statement. An unmatched GCRMReceptionID
            // changes no rows and raises no error.
            qry = @"CREATE PROCEDURE [dbo].[usp_CRMReceptionUpdateStatus]
(
    @GCRMReceptionID uniqueidentifier,
    @GCRMReceptionStatusID uniqueidentifier,
    @ExitDate nvarchar(10)
)
AS
SET NOCOUNT ON
UPDATE
    [CRMReception]
SET
    [GCRMReceptionStatusID] = @GCRMReceptionStatusID,
    [ExitDate] = @ExitDate
WHERE
    [GCRMReceptionID] = @GCRMReceptionID";
            ExecuteCommand(qry);
        }


        private void CRMFactorServiceDetail()
        {
            // HasWarranty is NOT NULL with a default, so existing invoice lines get 0. The card
            // number and expiry date stay NULL.
            string qry = @"ALTER TABLE dbo.CRMFactorServiceDetail ADD
	WarrantyCardNo nvarchar(50) NULL,
	WarrantyExpireDate nvarchar(10) NULL,
	HasWarranty bit NOT NULL CONSTRAINT DF_CRMFactorServiceDetail_HasWarranty DEFAULT 0";
            ExecuteCommand(qry);

            // The joins to View_KalaService and View_Operators are INNER, so a line whose service
            // or operator has no match in those views is left out. The warehouse, customer item
            // and secondary-unit joins are LEFT OUTER and yield NULLs instead.
            qry = @"ALTER PROCEDURE [dbo].[usp_CRMFactorServiceDetailSelectByGCRMFactorServiceID] (
	@GCRMFactorServiceID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Cfsd.CRMFactorServiceDetailID, Cfsd.GCRMFactorServiceDetailID, Cfsd.GCRMFactorServiceID, Cfsd.GOperatorID, Cfsd.GInvID, Cfsd.GServiceID, Cfsd.Quantity,
    Cfsd.UnitPrice, Cfsd.GKalaSecUnitID, Cfsd.SecUnitQuantity, Cfsd.SecUnitPrice, Cfsd.OtherCost, Cfsd.Discount, Cfsd.OtherCost_Koli, Cfsd.Discount_Koli,
    Cfsd.GCompanyID, Cfsd.SefareshNo, Cfsd.RadyabiNo, Cfsd.Descript, dbo.tblInv.InvCode, dbo.tblInv.InvName, Srv.GroupID, Srv.GroupCode, Srv.GroupName,
    Srv.KalaNo, Srv.KalaName, Srv.vahed1, Srv.FaniNo, Srv.KalaDesc, Srv.KalaDesc2, Srv.KalaDesc3, Srv.KalaDesc4, Srv.MojodiCtrl, Opr.OperatorTypeName, Opr.OperatorCode,
    Opr.OperatorName, SecU.SecUnitName, Cfsd.SerialNo, Cfsd.GKalaID, Kl.KalaNo AS CustomerKalaNo, Kl.KalaName AS CustomerKalaName, Kl.vahed1 AS CustomerKalaVahed1,
    Cfsd.WarrantyCardNo, Cfsd.WarrantyExpireDate, Cfsd.HasWarranty
FROM dbo.CRMFactorServiceDetail AS Cfsd LEFT OUTER JOIN
    dbo.tblInv ON Cfsd.GInvID = dbo.tblInv.GInvID INNER JOIN
    dbo.View_KalaService AS Srv ON Cfsd.GServiceID = Srv.GKalaID INNER JOIN
    dbo.View_Operators AS Opr ON Cfsd.GOperatorID = Opr.GOperatorID LEFT OUTER JOIN
    dbo.tblKala AS Kl ON Cfsd.GKalaID = Kl.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS SecU ON Cfsd.GKalaSecUnitID = SecU.GSecUnitID
WHERE [GCRMFactorServiceID] = @GCRMFactorServiceID";
            ExecuteCommand(qry);

            // Creates an empty placeholder only when the procedure is absent, so the ALTER that
            // follows always has a target. The CREATE is wrapped in EXEC because CREATE PROCEDURE
            // must be the only statement in its batch.
            qry = @"IF OBJECT_ID(N'[dbo].[usp_CRMFactorServiceDetailSelectAll]', N'P') IS NULL
BEGIN
    EXEC(N'CREATE PROCEDURE [dbo].[usp_CRMFactorServiceDetailSelectAll] AS BEGIN SET NOCOUNT ON; END')
END";
            ExecuteCommand(qry);

            // Same column list and joins as the per-invoice select, with no filter. It returns
            // lines from all service invoices.
            qry = @"ALTER PROCEDURE [dbo].[usp_CRMFactorServiceDetailSelectAll]
AS

SET NOCOUNT ON

SELECT Cfsd.CRMFactorServiceDetailID, Cfsd.GCRMFactorServiceDetailID, Cfsd.GCRMFactorServiceID, Cfsd.GOperatorID, Cfsd.GInvID, Cfsd.GServiceID, Cfsd.Quantity,
    Cfsd.UnitPrice, Cfsd.GKalaSecUnitID, Cfsd.SecUnitQuantity, Cfsd.SecUnitPrice, Cfsd.OtherCost, Cfsd.Discount, Cfsd.OtherCost_Koli, Cfsd.Discount_Koli,
    Cfsd.GCompanyID, Cfsd.SefareshNo, Cfsd.RadyabiNo, Cfsd.Descript, dbo.tblInv.InvCode, dbo.tblInv.InvName, Srv.GroupID, Srv.GroupCode, Srv.GroupName,
    Srv.KalaNo, Srv.KalaName, Srv.vahed1, Srv.FaniNo, Srv.KalaDesc, Srv.KalaDesc2, Srv.KalaDesc3, Srv.KalaDesc4, Srv.MojodiCtrl, Opr.OperatorTypeName, Opr.OperatorCode,
    Opr.OperatorName, SecU.SecUnitName, Cfsd.SerialNo, Cfsd.GKalaID, Kl.KalaNo AS CustomerKalaNo, Kl.KalaName AS CustomerKalaName, Kl.vahed1 AS CustomerKalaVahed1,
    Cfsd.WarrantyCardNo, Cfsd.WarrantyExpireDate, Cfsd.HasWarranty
FROM dbo.CRMFactorServiceDetail AS Cfsd LEFT OUTER JOIN
    dbo.tblInv ON Cfsd.GInvID = dbo.tblInv.GInvID INNER JOIN
    dbo.View_KalaService AS Srv ON Cfsd.GServiceID = Srv.GKalaID INNER JOIN
    dbo.View_Operators AS Opr ON Cfsd.GOperatorID = Opr.GOperatorID LEFT OUTER JOIN
    dbo.tblKala AS Kl ON Cfsd.GKalaID = Kl.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS SecU ON Cfsd.GKalaSecUnitID = SecU.GSecUnitID";
            ExecuteCommand(qry);

            // The three warranty parameters have no defaults, so every caller must now pass them.
            // The generated key is returned under the column name GCRMFactorServiceDetailID.
            qry = @"ALTER PROCEDURE [dbo].[usp_CRMFactorServiceDetailInsert] (
    @GCRMFactorServiceID uniqueidentifier,
    @SerialNo NVarchar(50),
    @GKalaID uniqueidentifier,
    @GOperatorID uniqueidentifier,
    @GInvID uniqueidentifier,
    @GServiceID uniqueidentifier,
    @Quantity decimal(18, 4),
    @UnitPrice decimal(18, 0),
    @GKalaSecUnitID uniqueidentifier,
    @SecUnitQuantity decimal(18, 4),
    @SecUnitPrice decimal(18, 0),
    @OtherCost decimal(18, 0),
    @Discount decimal(18, 0),
    @OtherCost_Koli decimal(18, 0),
    @Discount_Koli decimal(18, 0),
    @GCompanyID uniqueidentifier,
    @SefareshNo nvarchar(50),
    @RadyabiNo nvarchar(50),
    @Descript nvarchar(500),
    @WarrantyCardNo nvarchar(50),
	@WarrantyExpireDate nvarchar(10),
	@HasWarranty bit
)
AS
SET NOCOUNT ON
DECLARE @GCRMFactorServiceDetailID uniqueidentifier
SET @GCRMFactorServiceDetailID = NEWID()
INSERT INTO [CRMFactorServiceDetail] (
    [GCRMFactorServiceDetailID],
    [GCRMFactorServiceID],
    [SerialNo],
    [GKalaID],
    [GOperatorID],
    [GInvID],
    [GServiceID],
    [Quantity],
    [UnitPrice],
    [GKalaSecUnitID],
    [SecUnitQuantity],
    [SecUnitPrice],
    [OtherCost],
    [Discount],
    [OtherCost_Koli],
    [Discount_Koli],
    [GCompanyID],
    [SefareshNo],
    [RadyabiNo],
    [Descript],
    [WarrantyCardNo],
	[WarrantyExpireDate],
	[HasWarranty]
) VALUES (
    @GCRMFactorServiceDetailID,
    @GCRMFactorServiceID,
    @SerialNo,
    @GKalaID,
    @GOperatorID,
    @GInvID,
    @GServiceID,
    @Quantity,
    @UnitPrice,
    @GKalaSecUnitID,
    @SecUnitQuantity,
    @SecUnitPrice,
    @OtherCost,
    @Discount,
    @OtherCost_Koli,
    @Discount_Koli,
    @GCompanyID,
    @SefareshNo,
    @RadyabiNo,
    @Descript,
    @WarrantyCardNo,
	@WarrantyExpireDate,
	@HasWarranty
)
SELECT @GCRMFactorServiceDetailID AS GCRMFactorServiceDetailID";
            ExecuteCommand(qry);
        }
    }
}
