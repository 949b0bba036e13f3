/*
 * Two private steps of the partial FixTables class send a fixed series of SQL batches through
 * ExecuteCommand, one string at a time, reusing a single qry variable. SaleReturnDetail first
 * changes the SaleReturnFactorDetail table and backfills the new columns. It then snapshots the
 * table, links return lines to sale lines, and redefines the procedures and the report view that
 * read or write those columns. SaleSanadSetting adds one column and rewrites the insert, select
 * and update procedures to carry it. Within each method the table changes must run before the
 * procedures that name the new columns, and only the link backfill checks ExecuteCommand's result.
 */
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;

namespace Dorsanex.Data
{
    #region Class FixTables
    public partial class FixTables
    {
        /// <summary>
        /// Brings SaleReturnFactorDetail up to the column set that the procedures later in this
        /// method read and write. The steps run top to bottom, and every batch after the first
        /// relies on a column added by an earlier one.
        /// </summary>
        private void SaleReturnDetail()
        {
            string qry = "";
            // The column is added as nullable so the ALTER succeeds on a table that already holds
            // rows; the next UPDATE fills it.
            qry = @"ALTER TABLE dbo.SaleReturnFactorDetail ADD
	GInvID uniqueidentifier NULL";
            ExecuteCommand(qry);

            // Copies the header's GInvID onto each line that has none, joining line to header on
            // GSaleReturnFactorMasterID. Lines that already carry a GInvID keep it, so a line can
            // differ from its header.
            qry = @"UPDATE dbo.SaleReturnFactorDetail SET GInvID = dbo.SaleReturnFactorMaster.GInvID
FROM   dbo.SaleReturnFactorDetail INNER JOIN dbo.SaleReturnFactorMaster ON dbo.SaleReturnFactorDetail.GSaleReturnFactorMasterID = dbo.SaleReturnFactorMaster.GSaleReturnFactorMasterID
WHERE  dbo.SaleReturnFactorDetail.GInvID IS NULL";
            ExecuteCommand(qry);

            // Widens the three quantity columns to decimal(20, 8), the same type the insert
            // procedure below declares for @Quantity, @SecUnitQuantity and @AwardAmount. UnitPrice
            // and the other money columns stay at the two-decimal scale of their parameters.
            qry = @"ALTER TABLE SaleReturnFactorDetail ALTER COLUMN Quantity decimal(20, 8)
ALTER TABLE SaleReturnFactorDetail ALTER COLUMN SecUnitQuantity decimal(20, 8)
ALTER TABLE SaleReturnFactorDetail ALTER COLUMN AwardAmount decimal(20, 8)";
            ExecuteCommand(qry);

            #region Add UniqueId To SaleReturnFactorDetail
            // Because the column is NOT NULL with a DEFAULT, SQL Server fills every existing row
            // with its own NEWID() while adding it. The named constraint keeps supplying a value
            // for inserts that omit UniqueId.
            qry = @"ALTER TABLE dbo.SaleReturnFactorDetail ADD UniqueId uniqueidentifier NOT NULL CONSTRAINT DF_SaleReturnFactorDetail_UniqueId DEFAULT NEWID()";
            ExecuteCommand(qry);

            // Gives a fresh NEWID() to any row the ISNULL test still treats as lacking an
            // identifier, so each line has a usable UniqueId for SaleFactUniqueId links to point
            // at. Rows with a real value are left alone.
            qry = @"UPDATE dbo.SaleReturnFactorDetail SET UniqueId = NEWID() WHERE ISNULL(UniqueId, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'";
            ExecuteCommand(qry);
            #endregion

            // Added without a default, so existing rows start with NULL until the next statement
            // fills them.
            qry = @"ALTER TABLE dbo.SaleReturnFactorDetail ADD Descript nvarchar(500)";
            ExecuteCommand(qry);
            // Turns NULL descriptions into empty strings so the Descript equality in the link
            // backfill below compares '' rather than NULL, which never equals anything in SQL.
            // Sale lines whose Descript is NULL still cannot match.
            qry = @"UPDATE dbo.SaleReturnFactorDetail SET Descript = '' WHERE Descript IS NULL";
            ExecuteCommand(qry);

            // SaleRetReasonName stays nullable with no backfill: older rows keep NULL, while the
            // insert procedure below requires the parameter.
            qry = @"ALTER TABLE dbo.SaleReturnFactorDetail ADD SaleRetReasonName nvarchar(500)";
            ExecuteCommand(qry);

            // Will hold the UniqueId of the SaleFactorDetail line a return line came from. It is
            // nullable because a return line may have no matching sale line.
            qry = @"ALTER TABLE dbo.SaleReturnFactorDetail ADD SaleFactUniqueId uniqueidentifier";
            ExecuteCommand(qry);

            // SELECT INTO creates the copy table and fails if a table with that name already
            // exists, so the snapshot is taken before the link backfill changes any row.
            qry = @"SELECT * INTO SaleReturnFactorDetail_14040231 FROM SaleReturnFactorDetail"; // Backup
            // The link backfill runs only when ExecuteCommand reports that the snapshot succeeded.
            if (ExecuteCommand(qry))
            {
                // Matches each return line to a sale line whose GSaleFactorMasterID equals the
                // return header's GMabnaOperID and whose GKalaID, SefareshNo, RadyabiNo and
                // Descript are equal, then stores that sale line's UniqueId. Example: a return of
                // item K with SefareshNo 'A1', RadyabiNo 'R7' and Descript '', under a header
                // whose GMabnaOperID is sale M, links to the line of M with those same four
                // values. Lines with no match keep NULL. If several sale lines match, UPDATE ...
                // FROM writes one of them, and which one is unspecified.
                qry = @"UPDATE dbo.SaleReturnFactorDetail SET SaleFactUniqueId  = dbo.SaleFactorDetail.UniqueId
FROM   dbo.SaleFactorDetail INNER JOIN
    dbo.SaleReturnFactorDetail INNER JOIN
    dbo.SaleReturnFactorMaster ON dbo.SaleReturnFactorDetail.GSaleReturnFactorMasterID = dbo.SaleReturnFactorMaster.GSaleReturnFactorMasterID ON
    dbo.SaleFactorDetail.GSaleFactorMasterID = dbo.SaleReturnFactorMaster.GMabnaOperID AND dbo.SaleFactorDetail.GKalaID = dbo.SaleReturnFactorDetail.GKalaID AND
    dbo.SaleFactorDetail.SefareshNo = dbo.SaleReturnFactorDetail.SefareshNo AND dbo.SaleFactorDetail.RadyabiNo = dbo.SaleReturnFactorDetail.RadyabiNo AND
    dbo.SaleFactorDetail.Descript = dbo.SaleReturnFactorDetail.Descript";
                ExecuteCommand(qry);
            }

            // Creates a new GSaleReturnFactorDetailID with NEWID() and returns it as a one-row
            // result set, while the caller supplies UniqueId. @Descript defaults to '' and
            // @SaleFactUniqueId to NULL, so callers that omit them still insert.
            // @SaleRetReasonName has no default and must be passed.
            qry = @"ALTER PROCEDURE [dbo].[usp_SaleReturnFactorDetailInsert]
(
	@GSaleReturnFactorMasterID uniqueidentifier,
	@UniqueId uniqueidentifier,
	@GKalaID uniqueidentifier,
	@GInvID uniqueidentifier,
	@Quantity decimal(20, 8),
	@UnitPrice decimal(18, 2),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
	@SecUnitPrice decimal(18, 2),
	@OtherCost decimal(18, 2),
	@Discount decimal(18, 2),
	@OtherCost_Koli decimal(18, 0),
	@Discount_Koli decimal(18, 0),
	@SefareshNo nvarchar(50),
	@RadyabiNo nvarchar(50),
	@GCompanyID uniqueidentifier,
    @GAwardKalaID uniqueidentifier,
    @AwardAmount decimal(20, 8),
    @Descript nvarchar(500) = '',
    @SaleRetReasonName nvarchar(500),
    @SaleFactUniqueId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
DECLARE @GSaleReturnFactorDetailID uniqueidentifier
SET @GSaleReturnFactorDetailID = NEWID()
INSERT INTO [SaleReturnFactorDetail] (
	[GSaleReturnFactorDetailID],
	[GSaleReturnFactorMasterID],
	[UniqueId],
	[GKalaID],
	[GInvID],
	[Quantity],
	[UnitPrice],
	[GKalaSecUnitID],
	[SecUnitQuantity],
	[SecUnitPrice],
	[OtherCost],
	[Discount],
	[OtherCost_Koli],
	[Discount_Koli],
	[SefareshNo],
	[RadyabiNo],
	[GCompanyID],
    [GAwardKalaID],
    [AwardAmount],
    [Descript],
    [SaleRetReasonName],
    [SaleFactUniqueId]
) VALUES (
	@GSaleReturnFactorDetailID,
	@GSaleReturnFactorMasterID,
	@UniqueId,
	@GKalaID,
	@GInvID,
	@Quantity,
	@UnitPrice,
	@GKalaSecUnitID,
	@SecUnitQuantity,
	@SecUnitPrice,
	@OtherCost,
	@Discount,
	@OtherCost_Koli,
	@Discount_Koli,
	@SefareshNo,
	@RadyabiNo,
	@GCompanyID,
    @GAwardKalaID,
    @AwardAmount,
    @Descript,
    @SaleRetReasonName,
    @SaleFactUniqueId
)
SELECT @GSaleReturnFactorDetailID AS GSaleReturnFactorDetailID";
            ExecuteCommand(qry);
            // Returns one line by GSaleReturnFactorDetailID with its item, award item and
            // inventory details. The INNER JOIN to View_KalaService drops a line whose GKalaID has
            // no row there. The LEFT joins keep lines with no award item or inventory, giving
            // NULLs for those columns.
            qry = @"ALTER PROCEDURE [dbo].[usp_SaleReturnFactorDetailSelect]
(
	@GSaleReturnFactorDetailID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  SFD.SaleReturnFactorDetailID, SFD.GSaleReturnFactorDetailID, SFD.GSaleReturnFactorMasterID, SFD.Quantity, SFD.GKalaID,
	SFD.GInvID, dbo.tblInv.InvCode, dbo.tblInv.InvName, SFD.UniqueId, SFD.UnitPrice, SFD.GKalaSecUnitID, SFD.SecUnitQuantity,
    SFD.SecUnitPrice, Kala.KalaNo, Kala.KalaName, Kala.vahed1, SFD.OtherCost, SFD.Discount, Kala.KalaDesc, SFD.RadyabiNo,
    SFD.SefareshNo, Kala.GroupID, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.GGroupID, SFD.OtherCost_Koli, SFD.Discount_Koli,
    AKala.KalaNo AS AwardKalaNo, AKala.KalaName AS AwardKalaName, AKala.vahed1 AS AwardVahed1, SFD.GAwardKalaID, SFD.AwardAmount,
    Kala.InvKalaTypeID, Kala.SerialForce, SFD.Descript, SFD.SaleRetReasonName, SFD.SaleFactUniqueId
FROM dbo.SaleReturnFactorDetail AS SFD INNER JOIN
    dbo.View_KalaService AS Kala ON SFD.GKalaID = Kala.GKalaID LEFT OUTER JOIN
    dbo.View_KalaService AS AKala ON SFD.GAwardKalaID = AKala.GKalaID LEFT OUTER JOIN
    dbo.tblInv ON SFD.GInvID = tblInv.GInvID
WHERE [GSaleReturnFactorDetailID] = @GSaleReturnFactorDetailID";
            ExecuteCommand(qry);
            // Lists all lines of one return header in SaleReturnFactorDetailID order. The OUTER
            // APPLY finds the sale line whose UniqueId equals the return line's SaleFactUniqueId
            // and adds that sale's SaleFactorNo and SaleFactorDate. An unlinked line still
            // appears, with both columns NULL.
            qry = @"ALTER PROCEDURE [dbo].[usp_SaleReturnFactorDetailSelectBySaleReturnFactorMasterID]
(
	@GSaleReturnFactorMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT SFD.SaleReturnFactorDetailID, SFD.GSaleReturnFactorDetailID, SFD.GSaleReturnFactorMasterID, SFD.Quantity, SFD.GKalaID, SFD.GInvID,
	Inv.InvCode, Inv.InvName, SFD.UniqueId, SFD.UnitPrice, SFD.GKalaSecUnitID, SFD.SecUnitQuantity, SFD.SecUnitPrice, Kala.KalaNo, Kala.KalaName,
	Kala.vahed1, SFD.OtherCost, SFD.Discount, Kala.KalaDesc, SFD.RadyabiNo, SFD.SefareshNo, Kala.GroupID, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4,
	Kala.GGroupID, SFD.OtherCost_Koli, SFD.Discount_Koli, AKala.KalaNo AS AwardKalaNo, AKala.KalaName AS AwardKalaName, AKala.vahed1 AS AwardVahed1,
	SFD.GAwardKalaID, SFD.AwardAmount, Kala.InvKalaTypeID, Kala.SerialForce, SFD.Descript, Kala.GroupCode, Kala.GroupName, Kala.FaniNo, Kala.PeygiriNo, Kala.MojodiCtrl,
	Kala.SCALE, Kala.barCode, Kala.IranCode, Kala.YektaIdentity, Kala.YektaVahed, Kala.YektaName, Kala.YektaDedicate, Kala.YektaDedicateName,
    SFD.SaleRetReasonName, SFD.SaleFactUniqueId, SFM.SaleFactorNo, SFM.SaleFactorDate
FROM dbo.SaleReturnFactorDetail AS SFD INNER JOIN
    dbo.View_KalaService AS Kala ON SFD.GKalaID = Kala.GKalaID LEFT OUTER JOIN
    dbo.View_KalaService AS AKala ON SFD.GAwardKalaID = AKala.GKalaID LEFT OUTER JOIN
    dbo.tblInv AS Inv ON SFD.GInvID = Inv.GInvID OUTER APPLY
	(SELECT SFMM.SaleFactorNo, SFMM.SaleFactorDate FROM SaleFactorDetail AS SF INNER JOIN SaleFactorMaster AS SFMM ON SF.GSaleFactorMasterID = SFMM.GSaleFactorMasterID
	 WHERE ISNULL(SF.UniqueId, '00000000-0000-0000-0000-000000000000') != '00000000-0000-0000-0000-000000000000' AND ISNULL(SFD.SaleFactUniqueId, '00000000-0000-0000-0000-000000000000') = SF.UniqueId) AS SFM
WHERE [GSaleReturnFactorMasterID] = @GSaleReturnFactorMasterID
ORDER BY SFD.SaleReturnFactorDetailID";
            ExecuteCommand(qry);

            // The ALTER below needs the procedure to exist, so this batch creates it with a
            // throwaway body that the ALTER then replaces.
            qry = @"CREATE PROCEDURE [dbo].[usp_SaleReturnFactorDetailSelectBySaleReturnFactorMasterIDForMoadian]
AS
SET NOCOUNT ON
SELECT * FROM dbo.SaleReturnFactorDetail AS SFD";
            ExecuteCommand(qry);

            // Works from the original sale rather than the return: it lists each line of sale
            // @GSaleFactorMasterID under return-detail column names and subtracts what return
            // @GSaleReturnFactorMasterID already holds for that line, matched through
            // SaleFactUniqueId. Example: a sale line of 10 units with a linked return line of 4
            // comes out with Quantity 6, with OtherCost and Discount reduced the same way. A
            // return of all 10 leaves 0, and the WHERE drops the row. An unlinked sale line keeps
            // its full amounts through ISNULL(..., 0). Here SaleFactorNo and SaleFactorDate carry
            // the return header's number and date.
            qry = @"ALTER PROCEDURE [dbo].[usp_SaleReturnFactorDetailSelectBySaleReturnFactorMasterIDForMoadian]
(
	@GSaleFactorMasterID uniqueidentifier,
	@GSaleReturnFactorMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT SFD.SaleFactorDetailID AS SaleReturnFactorDetailID, SFD.GSaleFactorDetailID AS GSaleReturnFactorDetailID, SFD.GSaleFactorMasterID AS GSaleReturnFactorMasterID,
	SFD.GKalaID, SFD.GInvID, Inv.InvCode, Inv.InvName, SFD.UniqueId, SFD.UnitPrice, SFD.GKalaSecUnitID, SFD.SecUnitQuantity, SFD.SecUnitPrice, Kala.KalaNo, Kala.KalaName,
	Kala.vahed1, Kala.KalaDesc, SFD.RadyabiNo, SFD.SefareshNo, Kala.GroupID, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.GGroupID, SFD.OtherCost_Koli,
	SFD.Discount_Koli, AKala.KalaNo AS AwardKalaNo, AKala.KalaName AS AwardKalaName, AKala.vahed1 AS AwardVahed1, SFD.GAwardKalaID, SFD.AwardAmount, Kala.InvKalaTypeID,
	Kala.SerialForce, SFD.Descript, Kala.GroupCode, Kala.GroupName, Kala.FaniNo, Kala.PeygiriNo, Kala.MojodiCtrl, Kala.SCALE, Kala.barCode, Kala.IranCode,
    Kala.YektaIdentity, Kala.YektaVahed, Kala.YektaName, Kala.YektaDedicate, Kala.YektaDedicateName, '' AS SaleRetReasonName, NULL AS SaleFactUniqueId,
    SFM.SaleFactorNo, SFM.SaleFactorDate, UniqueId, SFD.Quantity - ISNULL(SFM.Quantity, 0) AS Quantity, SFD.OtherCost - ISNULL(SFM.OtherCost, 0) AS OtherCost,
    SFD.Discount - ISNULL(SFM.Discount, 0) AS Discount
FROM dbo.SaleFactorDetail AS SFD INNER JOIN
    dbo.View_KalaService AS Kala ON SFD.GKalaID = Kala.GKalaID LEFT OUTER JOIN
    dbo.View_KalaService AS AKala ON SFD.GAwardKalaID = AKala.GKalaID LEFT OUTER JOIN
    dbo.tblInv AS Inv ON SFD.GInvID = Inv.GInvID OUTER APPLY
	(SELECT SFMM.SaleReturnFactorNo AS SaleFactorNo, SFMM.SaleReturnFactorDate AS SaleFactorDate, SUM(SF.Quantity) AS Quantity, MAX(SF.UnitPrice) AS UnitPrice, SUM(SF.OtherCost) AS OtherCost, SUM(SF.Discount) AS Discount
	 FROM SaleReturnFactorDetail AS SF INNER JOIN SaleReturnFactorMaster AS SFMM ON SF.GSaleReturnFactorMasterID = SFMM.GSaleReturnFactorMasterID
	 WHERE SF.GSaleReturnFactorMasterID = @GSaleReturnFactorMasterID
	 AND ISNULL(SF.SaleFactUniqueId, '00000000-0000-0000-0000-000000000000') != '00000000-0000-0000-0000-000000000000' AND ISNULL(SFD.UniqueId, '00000000-0000-0000-0000-000000000000') = SF.SaleFactUniqueId
	 GROUP BY SFMM.SaleReturnFactorNo, SFMM.SaleReturnFactorDate) AS SFM
WHERE [GSaleFactorMasterID] = @GSaleFactorMasterID AND SFD.Quantity - ISNULL(SFM.Quantity, 0) > 0
ORDER BY SFD.SaleFactorDetailID";
            ExecuteCommand(qry);

            // Same create-then-alter pattern: the view must exist before ALTER VIEW can give it
            // its real definition.
            qry = @"CREATE VIEW [dbo].[View_SaleReturnReport]
AS
SELECT * FROM dbo.View_SaleReturnFactorMaster";
            ExecuteCommand(qry);

            // Joins each return line to its header from View_SaleReturnFactorMaster, giving one
            // row per line with the header columns repeated. Columns a return header does not
            // carry are filled with fixed values (0, '', NULL, 1), and GRecieptStockId is exposed
            // as GOrderStockID. MiladiDate is GETDATE(), evaluated each time the view is queried
            // rather than stored.
            qry = @"ALTER VIEW [dbo].[View_SaleReturnReport]
AS
SELECT Sfm.SaleReturnFactorMasterID, Sfm.SaleReturnFactorNo, Sfm.SaleReturnFactorDate, Sfm.ReceiptTypeCode, Sfm.SaleReturnFactorStatusCode, Sfm.TypeSaleReturnCode, Sfm.TransferLocationCode, Sfm.MabnaKind, Sfm.AccYear, Sfm.SaleReturnFactorDesc,
    Sfm.CreditDuration, Sfm.Kosor, Sfm.DaryaftKindCode, Sfm.AtfNo, Sfm.IsPersonal, Sfm.GSaleReturnFactorMasterID, Sfm.GCompanyID, 0 AS DiscountMaster, 0 AS PercentDiscount, Sfm.GBranchID, Sfm.GCustomerID, Sfm.GInvID AS GInvIDMaster,
	Sfm.GCreatedBy, Sfm.GLastUpdatedBy, Sfm.GOkBy, Sfm.GSubDetailID4, Sfm.GSubDetailID5, Sfm.GMabnaOperID, GRecieptStockId AS GOrderStockID, Sfm.GDaryaftID, Sfm.GSanadID, Sfm.GMDaryaftAccID, Sfm.GMPorsantAccID, Sfm.CreatedDate,
	Sfm.LastUpdatedDate, Sfm.OkDate, NULL GEbtalSanadID, '' AS SaleFactorDescript1, '' AS SaleFactorDescript2, '' AS SaleFactorDescript3, '' AS SaleFactorDescript4, '' AS SaleFactorDescript5, 0 AS ShowCustomerDebit, NULL AS GReceiptTypeID,
	Sfm.IsLegal, Sfm.LegalNo, 1 AS SendWaysCode, NULL AS GTahvilGirandeID, NULL AS GCurrencyTypeID, NULL AS CurrencyRate, 0 AS NeedToEdit, Sfm.SentStatusCode, Sfm.MashmolKindCode, Sfm.SaleReturnFactorTime, Sfm.GDistributorID,
	Sfm.DebitTafzilID4, Sfm.CreditTafzilID4, Sfm.DebitTafzilID5, Sfm.DebitTafzilID6, Sfm.CreditTafzilID5, Sfm.CreditTafzilID6, '' AS DestinationCountry, '' AS MoameleCountry, '' AS NamayandeEzhar, 0 AS ErsalBarCount, 1 AS HamlType,
	'' AS GomrokIn, '' AS GomrokOut, '' AS TahvilSharayet, '' AS ArzType, GETDATE() AS MiladiDate, '' AS EzharnameSerial, Sfm.ForceVAT, Sfm.SaveSanad, Sfm.GMSaleAccCodeId, Sfd.Quantity, Sfd.UnitPrice, Sfd.SecUnitQuantity, Sfd.SecUnitPrice,
	Sfd.OtherCost, Sfd.Discount, Sfd.OtherCost_Koli, Sfd.Discount_Koli, Sfd.GSaleReturnFactorDetailID, Sfd.SefareshNo, Sfd.RadyabiNo, Sfd.GKalaID, Sfd.GKalaSecUnitID, Sfd.Descript, Sfd.GAwardKalaID, Sfd.AwardAmount, Sfd.GInvId, Sfd.UniqueId,
	Sfm.CustNo, Sfm.CustName, Sfm.NationalID, Sfm.Address, Sfm.Phone, Sfm.Mobile, Sfm.FaxNo, Sfm.EshterakNo, Sfm.CompanyName, Sfm.EconomNo, Sfm.RegistNo, Sfm.PostCode, Sfm.GProvinceID, Sfm.GCityID, Sfm.Credit, Sfm.CreditChkd, Sfm.Email,
	Sfm.WebSite, Sfm.CustDesc, Sfm.CityTelCode, Sfm.Semat, Sfm.UserCount, Sfm.ProvinceName, Sfm.CityNameFarsi, Sfm.CrmIndustryTitle, Sfm.uName, Sfm.LastUpdatedByName, Sfm.DistributorName, Sfm.CreditTafzilCode4, Sfm.CreditTafzilName4,
	Sfm.CreditTafzilCode5, Sfm.CreditTafzilName5, Sfm.CreditTafzilCode6, Sfm.CreditTafzilName6, Sfm.DebitTafzilCode4, Sfm.DebitTafzilName4, Sfm.DebitTafzilCode5, Sfm.DebitTafzilName5, Sfm.DebitTafzilCode6, Sfm.DebitTafzilName6,
	Sfm.MSaleAccCode, Sfm.MSaleAccName, Sfm.Status, Sfm.GSubDetailID, Sfm.MoadianRefrenceId, Sfm.MoadianUID, Sfm.SendToMoadianDateTime, Sfm.SendToMoadian, Sfm.TaxId, Sfm.InvoiceTemplateCode, Sfm.TasvieMethodCode, Sfm.CashPrice, Sfm.CreditPrice,
	Sfm.CustPersonTypeCode, Sfm.CustomerTaxType, Sfm.IsOffline, SFD.SaleRetReasonName, SFD.SaleFactUniqueId
FROM  dbo.View_SaleReturnFactorMaster AS Sfm INNER JOIN dbo.SaleReturnFactorDetail AS Sfd ON Sfm.GSaleReturnFactorMasterID = Sfd.GSaleReturnFactorMasterID";
            ExecuteCommand(qry);
        }

        /// <summary>
        /// Adds a third credit sub-detail flag to SaleSanadSetting and rewrites the three
        /// procedures that read and write the table so they carry it. The column must exist before
        /// the procedures that name it are altered.
        /// </summary>
        private void SaleSanadSetting()
        {
            // NOT NULL with a named DEFAULT 0 lets the column be added to a table that has rows:
            // every existing setting gets 0.
            string qry = @"ALTER TABLE dbo.SaleSanadSetting ADD CreditSubDetail6 tinyint NOT NULL CONSTRAINT DF_SaleSanadSetting_CreditSubDetail6 DEFAULT 0";
            ExecuteCommand(qry);

            // Inserts one setting row under a NEWID() key and returns that key as a one-row
            // result. @CreditSubDetail6 has no default, so every caller must now pass it.
            qry = @"ALTER PROCEDURE [dbo].[usp_SaleSanadSettingInsert]
(
    @FinancialYear int,
    @DebitKindCode tinyint,
    @DebitPersonalAccID uniqueidentifier,
    @DebitCustomerAccID uniqueidentifier,
    @DebitTafzilSort nvarchar(3),
    @CreditKindCode tinyint,
    @CreditAccID uniqueidentifier,
    @CreditTafzilID uniqueidentifier,
    @CreditTafzilID5 uniqueidentifier,
    @CreditTafzilID6 uniqueidentifier,
    @SanadDescript nvarchar(50),
    @DebitDescript nvarchar(50),
    @CreditDescript nvarchar(50),
    @CreditSubDetail4 tinyint,
    @CreditSubDetail5 tinyint,
    @CreditSubDetail6 tinyint
)
AS
SET NOCOUNT ON
DECLARE @SaleSanadSettingID uniqueidentifier
SET @SaleSanadSettingID = NEWID()
INSERT INTO [SaleSanadSetting] (
    [SaleSanadSettingID],
    [FinancialYear],
    [DebitKindCode],
    [DebitPersonalAccID],
    [DebitCustomerAccID],
    [DebitTafzilSort],
    [CreditKindCode],
    [CreditAccID],
    [CreditTafzilID],
    [CreditTafzilID5],
    [CreditTafzilID6],
    [SanadDescript],
    [DebitDescript],
    [CreditDescript],
    [CreditSubDetail4],
    [CreditSubDetail5],
    [CreditSubDetail6]
) VALUES (
    @SaleSanadSettingID,
    @FinancialYear,
    @DebitKindCode,
    @DebitPersonalAccID,
    @DebitCustomerAccID,
    @DebitTafzilSort,
    @CreditKindCode,
    @CreditAccID,
    @CreditTafzilID,
    @CreditTafzilID5,
    @CreditTafzilID6,
    @SanadDescript,
    @DebitDescript,
    @CreditDescript,
    @CreditSubDetail4,
    @CreditSubDetail5,
    @CreditSubDetail6
)
SELECT @SaleSanadSettingID AS SaleSanadSettingID";
            ExecuteCommand(qry);

            // Reads the settings of one FinancialYear and resolves codes and names for the three
            // account IDs from tblCoding and for the three credit sub-detail IDs from
            // tblSubDetailGroup. Every join is LEFT OUTER, so a setting with an unset account or
            // sub-detail still comes back, with NULL code and name for it.
            qry = @"ALTER PROCEDURE [dbo].[usp_SaleSanadSettingSelect]
(
    @FinancialYear int
)
AS
SET NOCOUNT ON
SELECT  Sss.SaleSanadSettingID, Sss.FinancialYear, Sss.DebitKindCode, Sss.DebitPersonalAccID, Sss.DebitCustomerAccID,
	Sss.DebitTafzilSort, Sss.CreditKindCode, Sss.CreditAccID, Sss.CreditTafzilID, Sss.CreditTafzilID5, Sss.CreditTafzilID6,
	Sss.SanadDescript, Sss.DebitDescript, Sss.CreditDescript, dbo.tblCoding.AccCode AS DebitPersonalAccCode,
	dbo.tblCoding.AccName AS DebitPersonalAccName, tblCoding_1.AccCode AS DebitCustomerAccCode,
	tblCoding_1.AccName AS DebitCustomerAccName, tblCoding_2.AccCode AS CreditAccCode, tblCoding_2.AccName AS CreditAccName,
	Sdtl4.SubDetailCode AS CreditTafzilCode, Sdtl4.SubDetailName AS CreditTafzilName, Sdtl5.SubDetailCode AS CreditTafzilCode5,
    Sdtl5.SubDetailName AS CreditTafzilName5, Sdtl6.SubDetailCode AS CreditTafzilCode6, Sdtl6.SubDetailName AS CreditTafzilName6,
	CreditSubDetail4, CreditSubDetail5, CreditSubDetail6
FROM  dbo.SaleSanadSetting AS Sss LEFT OUTER JOIN
    dbo.tblCoding ON Sss.DebitPersonalAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS tblCoding_1 ON Sss.DebitCustomerAccID = tblCoding_1.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS tblCoding_2 ON Sss.CreditAccID = tblCoding_2.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl4 ON Sss.CreditTafzilID  = Sdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON Sss.CreditTafzilID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON Sss.CreditTafzilID6 = Sdtl6.GSubDetailID
WHERE [FinancialYear] = @FinancialYear";
            ExecuteCommand(qry);

            // Overwrites every column of the row keyed by @SaleSanadSettingID, FinancialYear
            // included, so callers must send the full current values. A key with no row changes
            // nothing.
            qry = @"ALTER PROCEDURE [dbo].[usp_SaleSanadSettingUpdate]
(
    @SaleSanadSettingID uniqueidentifier,
    @FinancialYear int,
    @DebitKindCode tinyint,
    @DebitPersonalAccID uniqueidentifier,
    @DebitCustomerAccID uniqueidentifier,
    @DebitTafzilSort nvarchar(3),
    @CreditKindCode tinyint,
    @CreditAccID uniqueidentifier,
    @CreditTafzilID uniqueidentifier,
    @CreditTafzilID5 uniqueidentifier,
    @CreditTafzilID6 uniqueidentifier,
    @SanadDescript nvarchar(50),
    @DebitDescript nvarchar(50),
    @CreditDescript nvarchar(50),
    @CreditSubDetail4 tinyint,
    @CreditSubDetail5 tinyint,
    @CreditSubDetail6 tinyint
)
AS
SET NOCOUNT ON
UPDATE
    [SaleSanadSetting]
SET
    [FinancialYear] = @FinancialYear,
    [DebitKindCode] = @DebitKindCode,
    [DebitPersonalAccID] = @DebitPersonalAccID,
    [DebitCustomerAccID] = @DebitCustomerAccID,
    [DebitTafzilSort] = @DebitTafzilSort,
    [CreditKindCode] = @CreditKindCode,
    [CreditAccID] = @CreditAccID,
    [CreditTafzilID] = @CreditTafzilID,
    [CreditTafzilID5] = @CreditTafzilID5,
    [CreditTafzilID6] = @CreditTafzilID6,
    [SanadDescript] = @SanadDescript,
    [DebitDescript] = @DebitDescript,
    [CreditDescript] = @CreditDescript,
    [CreditSubDetail4] = @CreditSubDetail4,
    [CreditSubDetail5] = @CreditSubDetail5,
    [CreditSubDetail6] = @CreditSubDetail6
WHERE
    [SaleSanadSettingID] = @SaleSanadSettingID";
            ExecuteCommand(qry);
        }
    }
    #endregion

}
