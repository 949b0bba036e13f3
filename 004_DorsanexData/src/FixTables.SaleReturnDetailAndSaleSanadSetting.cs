/*
 * Upgrades a SQL Server database schema for sale return invoice lines and sale voucher settings by
 * sending a fixed series of T-SQL statements, one per ExecuteCommand call. SaleReturnDetail adds
 * and back-fills columns on SaleReturnFactorDetail and links return lines to sale lines. It then
 * redefines the stored procedures and the report view that read or write those columns.
 * SaleSanadSetting adds one column to SaleSanadSetting and redefines its insert, select and update
 * procedures to carry it. Within each method the order matters: a column must exist before an
 * UPDATE or a procedure body names it.
 */
using System.Data.SqlClient;
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Applies the return-line changes in dependency order: each ADD comes before the UPDATE
        /// that fills it, and the new columns exist before the procedures and view that use them
        /// are altered. Several statements cannot be repeated as written, since ALTER TABLE ... ADD
        /// and CREATE raise errors when the column or object already exists.
        /// </summary>
        private void SaleReturnDetail()
        {
            // GInvID is added as nullable so existing rows can take it without a value; the next
            // statement fills it.
            string str = "ALTER TABLE dbo.SaleReturnFactorDetail ADD\r\n\tGInvID uniqueidentifier NULL";
            ExecuteCommand(str);

            // Copies each return line's GInvID from its master row, touching only lines still
            // NULL, so a value already set on a line is kept. A line whose master row is missing
            // finds no match in the inner join and stays NULL.
            str = "UPDATE dbo.SaleReturnFactorDetail SET GInvID = dbo.SaleReturnFactorMaster.GInvID\r\nFROM   dbo.SaleReturnFactorDetail INNER JOIN dbo.SaleReturnFactorMaster ON dbo.SaleReturnFactorDetail.GSaleReturnFactorMasterID = dbo.SaleReturnFactorMaster.GSaleReturnFactorMasterID\r\nWHERE  dbo.SaleReturnFactorDetail.GInvID IS NULL";
            ExecuteCommand(str);

            // Widens the three quantity columns to decimal(20, 8): 20 digits in all, 8 after the
            // point, so at most 12 before it, for example 123456789012.12345678. The insert
            // procedure below declares the same type for these parameters.
            str = "ALTER TABLE SaleReturnFactorDetail ALTER COLUMN Quantity decimal(20, 8)\r\nALTER TABLE SaleReturnFactorDetail ALTER COLUMN SecUnitQuantity decimal(20, 8)\r\nALTER TABLE SaleReturnFactorDetail ALTER COLUMN AwardAmount decimal(20, 8)";
            ExecuteCommand(str);

            // Because the column is NOT NULL with a default, SQL Server fills existing rows with
            // the default when it is added. NEWID() is evaluated per row, so each row gets its own
            // value.
            str = "ALTER TABLE dbo.SaleReturnFactorDetail ADD UniqueId uniqueidentifier NOT NULL CONSTRAINT DF_SaleReturnFactorDetail_UniqueId DEFAULT NEWID()";
            ExecuteCommand(str);

            // Gives a fresh NEWID() to any row whose UniqueId is NULL or the all-zero GUID, so
            // that each row ends up with a distinct id.
            str = "UPDATE dbo.SaleReturnFactorDetail SET UniqueId = NEWID() WHERE ISNULL(UniqueId, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'";
            ExecuteCommand(str);

            // Descript is added as nullable; the next statement replaces NULLs.
            str = "ALTER TABLE dbo.SaleReturnFactorDetail ADD Descript nvarchar(500)";
            ExecuteCommand(str);

            // Replacing NULL with '' matters for the link step below, which compares Descript with
            // '='. In SQL, NULL never equals NULL, so a return line left NULL here could never be
            // matched.
            str = "UPDATE dbo.SaleReturnFactorDetail SET Descript = '' WHERE Descript IS NULL";
            ExecuteCommand(str);

            str = "ALTER TABLE dbo.SaleReturnFactorDetail ADD SaleRetReasonName nvarchar(500)";
            ExecuteCommand(str);

            // Holds the UniqueId of the sale line that a return line came from. The link step
            // below fills it, and the OUTER APPLY in the select procedures reads it.
            str = "ALTER TABLE dbo.SaleReturnFactorDetail ADD SaleFactUniqueId uniqueidentifier";
            ExecuteCommand(str);

            // Copies the whole table into a new backup table before the bulk UPDATE. SELECT ...
            // INTO raises an error when the target table already exists, and the UPDATE is gated
            // on this call's result, so the link step is tied to the copy being made.
            str = "SELECT * INTO SaleReturnFactorDetail_14040231 FROM SaleReturnFactorDetail";
            if (ExecuteCommand(str))
            {
                // Links each return line to a sale line. The return master's GMabnaOperID must
                // equal the sale line's GSaleFactorMasterID, and GKalaID, SefareshNo, RadyabiNo
                // and Descript must all be equal. A NULL in any compared column means no match,
                // and that line's SaleFactUniqueId stays NULL. If two sale lines match one return
                // line, for example the same item entered twice with equal numbers and
                // description, UPDATE ... FROM takes one of them in no set order.
                str = "UPDATE dbo.SaleReturnFactorDetail SET SaleFactUniqueId  = dbo.SaleFactorDetail.UniqueId\r\nFROM   dbo.SaleFactorDetail INNER JOIN\r\n    dbo.SaleReturnFactorDetail INNER JOIN\r\n    dbo.SaleReturnFactorMaster ON dbo.SaleReturnFactorDetail.GSaleReturnFactorMasterID = dbo.SaleReturnFactorMaster.GSaleReturnFactorMasterID ON\r\n    dbo.SaleFactorDetail.GSaleFactorMasterID = dbo.SaleReturnFactorMaster.GMabnaOperID AND dbo.SaleFactorDetail.GKalaID = dbo.SaleReturnFactorDetail.GKalaID AND\r\n    dbo.SaleFactorDetail.SefareshNo = dbo.SaleReturnFactorDetail.SefareshNo AND dbo.SaleFactorDetail.RadyabiNo = dbo.SaleReturnFactorDetail.RadyabiNo AND\r\n    dbo.SaleFactorDetail.Descript = dbo.SaleReturnFactorDetail.Descript";
                ExecuteCommand(str);
            }

            // Inserts one return line under a server-made GSaleReturnFactorDetailID and returns
            // that id as a one-row result set; SET NOCOUNT ON keeps row-count messages out of that
            // result. @Descript and @SaleFactUniqueId have defaults, so a caller may omit them,
            // but every other parameter must be passed.
            str = "ALTER PROCEDURE [dbo].[usp_SaleReturnFactorDetailInsert]\r\n(\r\n\t@GSaleReturnFactorMasterID uniqueidentifier,\r\n\t@UniqueId uniqueidentifier,\r\n\t@GKalaID uniqueidentifier,\r\n\t@GInvID uniqueidentifier,\r\n\t@Quantity decimal(20, 8),\r\n\t@UnitPrice decimal(18, 2),\r\n\t@GKalaSecUnitID uniqueidentifier,\r\n\t@SecUnitQuantity decimal(20, 8),\r\n\t@SecUnitPrice decimal(18, 2),\r\n\t@OtherCost decimal(18, 2),\r\n\t@Discount decimal(18, 2),\r\n\t@OtherCost_Koli decimal(18, 0),\r\n\t@Discount_Koli decimal(18, 0),\r\n\t@SefareshNo nvarchar(50),\r\n\t@RadyabiNo nvarchar(50),\r\n\t@GCompanyID uniqueidentifier,\r\n    @GAwardKalaID uniqueidentifier,\r\n    @AwardAmount decimal(20, 8),\r\n    @Descript nvarchar(500) = '',\r\n    @SaleRetReasonName nvarchar(500),\r\n    @SaleFactUniqueId uniqueidentifier = NULL\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GSaleReturnFactorDetailID uniqueidentifier\r\nSET @GSaleReturnFactorDetailID = NEWID()\r\nINSERT INTO [SaleReturnFactorDetail] (\r\n\t[GSaleReturnFactorDetailID],\r\n\t[GSaleReturnFactorMasterID],\r\n\t[UniqueId],\r\n\t[GKalaID],\r\n\t[GInvID],\r\n\t[Quantity],\r\n\t[UnitPrice],\r\n\t[GKalaSecUnitID],\r\n\t[SecUnitQuantity],\r\n\t[SecUnitPrice],\r\n\t[OtherCost],\r\n\t[Discount],\r\n\t[OtherCost_Koli],\r\n\t[Discount_Koli],\r\n\t[SefareshNo],\r\n\t[RadyabiNo],\r\n\t[GCompanyID],\r\n    [GAwardKalaID],\r\n    [AwardAmount],\r\n    [Descript],\r\n    [SaleRetReasonName],\r\n    [SaleFactUniqueId]\r\n) VALUES (\r\n\t@GSaleReturnFactorDetailID,\r\n\t@GSaleReturnFactorMasterID,\r\n\t@UniqueId,\r\n\t@GKalaID,\r\n\t@GInvID,\r\n\t@Quantity,\r\n\t@UnitPrice,\r\n\t@GKalaSecUnitID,\r\n\t@SecUnitQuantity,\r\n\t@SecUnitPrice,\r\n\t@OtherCost,\r\n\t@Discount,\r\n\t@OtherCost_Koli,\r\n\t@Discount_Koli,\r\n\t@SefareshNo,\r\n\t@RadyabiNo,\r\n\t@GCompanyID,\r\n    @GAwardKalaID,\r\n    @AwardAmount,\r\n    @Descript,\r\n    @SaleRetReasonName,\r\n    @SaleFactUniqueId\r\n)\r\nSELECT @GSaleReturnFactorDetailID AS GSaleReturnFactorDetailID";
            ExecuteCommand(str);

            // Reads one return line with its item, award item and inventory names. The item join
            // is INNER, so a line whose GKalaID has no row in View_KalaService returns nothing.
            // The award and inventory joins are LEFT, leaving those columns NULL when there is no
            // match.
            str = "ALTER PROCEDURE [dbo].[usp_SaleReturnFactorDetailSelect]\r\n(\r\n\t@GSaleReturnFactorDetailID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT  SFD.SaleReturnFactorDetailID, SFD.GSaleReturnFactorDetailID, SFD.GSaleReturnFactorMasterID, SFD.Quantity, SFD.GKalaID,\r\n\tSFD.GInvID, dbo.tblInv.InvCode, dbo.tblInv.InvName, SFD.UniqueId, SFD.UnitPrice, SFD.GKalaSecUnitID, SFD.SecUnitQuantity,\r\n    SFD.SecUnitPrice, Kala.KalaNo, Kala.KalaName, Kala.vahed1, SFD.OtherCost, SFD.Discount, Kala.KalaDesc, SFD.RadyabiNo,\r\n    SFD.SefareshNo, Kala.GroupID, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.GGroupID, SFD.OtherCost_Koli, SFD.Discount_Koli,\r\n    AKala.KalaNo AS AwardKalaNo, AKala.KalaName AS AwardKalaName, AKala.vahed1 AS AwardVahed1, SFD.GAwardKalaID, SFD.AwardAmount,\r\n    Kala.InvKalaTypeID, Kala.SerialForce, SFD.Descript, SFD.SaleRetReasonName, SFD.SaleFactUniqueId\r\nFROM dbo.SaleReturnFactorDetail AS SFD INNER JOIN\r\n    dbo.View_KalaService AS Kala ON SFD.GKalaID = Kala.GKalaID LEFT OUTER JOIN\r\n    dbo.View_KalaService AS AKala ON SFD.GAwardKalaID = AKala.GKalaID LEFT OUTER JOIN\r\n    dbo.tblInv ON SFD.GInvID = tblInv.GInvID\r\nWHERE [GSaleReturnFactorDetailID] = @GSaleReturnFactorDetailID";
            ExecuteCommand(str);

            // Lists the lines of one return invoice in SaleReturnFactorDetailID order. The OUTER
            // APPLY fetches the number and date of the sale invoice whose line has a UniqueId
            // equal to this line's SaleFactUniqueId. An unlinked line keeps its row, with NULL
            // SaleFactorNo and SaleFactorDate. If several sale lines shared that UniqueId, the
            // return line would appear once per match.
            str = "ALTER PROCEDURE [dbo].[usp_SaleReturnFactorDetailSelectBySaleReturnFactorMasterID]\r\n(\r\n\t@GSaleReturnFactorMasterID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT SFD.SaleReturnFactorDetailID, SFD.GSaleReturnFactorDetailID, SFD.GSaleReturnFactorMasterID, SFD.Quantity, SFD.GKalaID, SFD.GInvID,\r\n\tInv.InvCode, Inv.InvName, SFD.UniqueId, SFD.UnitPrice, SFD.GKalaSecUnitID, SFD.SecUnitQuantity, SFD.SecUnitPrice, Kala.KalaNo, Kala.KalaName,\r\n\tKala.vahed1, SFD.OtherCost, SFD.Discount, Kala.KalaDesc, SFD.RadyabiNo, SFD.SefareshNo, Kala.GroupID, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4,\r\n\tKala.GGroupID, SFD.OtherCost_Koli, SFD.Discount_Koli, AKala.KalaNo AS AwardKalaNo, AKala.KalaName AS AwardKalaName, AKala.vahed1 AS AwardVahed1,\r\n\tSFD.GAwardKalaID, SFD.AwardAmount, Kala.InvKalaTypeID, Kala.SerialForce, SFD.Descript, Kala.GroupCode, Kala.GroupName, Kala.FaniNo, Kala.PeygiriNo, Kala.MojodiCtrl,\r\n\tKala.SCALE, Kala.barCode, Kala.IranCode, Kala.YektaIdentity, Kala.YektaVahed, Kala.YektaName, Kala.YektaDedicate, Kala.YektaDedicateName,\r\n    SFD.SaleRetReasonName, SFD.SaleFactUniqueId, SFM.SaleFactorNo, SFM.SaleFactorDate\r\nFROM dbo.SaleReturnFactorDetail AS SFD INNER JOIN\r\n    dbo.View_KalaService AS Kala ON SFD.GKalaID = Kala.GKalaID LEFT OUTER JOIN\r\n    dbo.View_KalaService AS AKala ON SFD.GAwardKalaID = AKala.GKalaID LEFT OUTER JOIN\r\n    dbo.tblInv AS Inv ON SFD.GInvID = Inv.GInvID OUTER APPLY\r\n\t(SELECT SFMM.SaleFactorNo, SFMM.SaleFactorDate FROM SaleFactorDetail AS SF INNER JOIN SaleFactorMaster AS SFMM ON SF.GSaleFactorMasterID = SFMM.GSaleFactorMasterID\r\n\t WHERE ISNULL(SF.UniqueId, '00000000-0000-0000-0000-000000000000') != '00000000-0000-0000-0000-000000000000' AND ISNULL(SFD.SaleFactUniqueId, '00000000-0000-0000-0000-000000000000') = SF.UniqueId) AS SFM\r\nWHERE [GSaleReturnFactorMasterID] = @GSaleReturnFactorMasterID\r\nORDER BY SFD.SaleReturnFactorDetailID";
            ExecuteCommand(str);

            // Creates a placeholder body so the ALTER below succeeds whether or not the procedure
            // existed before. On a database that already has the procedure, this CREATE fails and
            // only the ALTER takes effect.
            str = "CREATE PROCEDURE [dbo].[usp_SaleReturnFactorDetailSelectBySaleReturnFactorMasterIDForMoadian]\r\nAS\r\nSET NOCOUNT ON\r\nSELECT * FROM dbo.SaleReturnFactorDetail AS SFD";
            ExecuteCommand(str);

            // Lists sale lines of @GSaleFactorMasterID with the quantity still open for return.
            // For example, a sale line of 10 with 4 already on this return yields Quantity 6, and
            // a line fully returned (10 minus 10) is dropped by the > 0 filter. OtherCost and
            // Discount are reduced the same way. Only lines of @GSaleReturnFactorMasterID are
            // subtracted, so quantities on other return invoices stay counted as open here. If one
            // sale line is matched by several return lines, the OUTER APPLY sums them into one
            // row.
            str = "ALTER PROCEDURE [dbo].[usp_SaleReturnFactorDetailSelectBySaleReturnFactorMasterIDForMoadian]\r\n(\r\n\t@GSaleFactorMasterID uniqueidentifier,\r\n\t@GSaleReturnFactorMasterID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT SFD.SaleFactorDetailID AS SaleReturnFactorDetailID, SFD.GSaleFactorDetailID AS GSaleReturnFactorDetailID, SFD.GSaleFactorMasterID AS GSaleReturnFactorMasterID,\r\n\tSFD.GKalaID, SFD.GInvID, Inv.InvCode, Inv.InvName, SFD.UniqueId, SFD.UnitPrice, SFD.GKalaSecUnitID, SFD.SecUnitQuantity, SFD.SecUnitPrice, Kala.KalaNo, Kala.KalaName,\r\n\tKala.vahed1, Kala.KalaDesc, SFD.RadyabiNo, SFD.SefareshNo, Kala.GroupID, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.GGroupID, SFD.OtherCost_Koli,\r\n\tSFD.Discount_Koli, AKala.KalaNo AS AwardKalaNo, AKala.KalaName AS AwardKalaName, AKala.vahed1 AS AwardVahed1, SFD.GAwardKalaID, SFD.AwardAmount, Kala.InvKalaTypeID,\r\n\tKala.SerialForce, SFD.Descript, Kala.GroupCode, Kala.GroupName, Kala.FaniNo, Kala.PeygiriNo, Kala.MojodiCtrl, Kala.SCALE, Kala.barCode, Kala.IranCode,\r\n    Kala.YektaIdentity, Kala.YektaVahed, Kala.YektaName, Kala.YektaDedicate, Kala.YektaDedicateName, '' AS SaleRetReasonName, NULL AS SaleFactUniqueId,\r\n    SFM.SaleFactorNo, SFM.SaleFactorDate, UniqueId, SFD.Quantity - ISNULL(SFM.Quantity, 0) AS Quantity, SFD.OtherCost - ISNULL(SFM.OtherCost, 0) AS OtherCost,\r\n    SFD.Discount - ISNULL(SFM.Discount, 0) AS Discount\r\nFROM dbo.SaleFactorDetail AS SFD INNER JOIN\r\n    dbo.View_KalaService AS Kala ON SFD.GKalaID = Kala.GKalaID LEFT OUTER JOIN\r\n    dbo.View_KalaService AS AKala ON SFD.GAwardKalaID = AKala.GKalaID LEFT OUTER JOIN\r\n    dbo.tblInv AS Inv ON SFD.GInvID = Inv.GInvID OUTER APPLY\r\n\t(SELECT SFMM.SaleReturnFactorNo AS SaleFactorNo, SFMM.SaleReturnFactorDate AS SaleFactorDate, SUM(SF.Quantity) AS Quantity, MAX(SF.UnitPrice) AS UnitPrice, SUM(SF.OtherCost) AS OtherCost, SUM(SF.Discount) AS Discount\r\n\t FROM SaleReturnFactorDetail AS SF INNER JOIN SaleReturnFactorMaster AS SFMM ON SF.GSaleReturnFactorMasterID = SFMM.GSaleReturnFactorMasterID\r\n\t WHERE SF.GSaleReturnFactorMasterID = @GSaleReturnFactorMasterID\r\n\t AND ISNULL(SF.SaleFactUniqueId, '00000000-0000-0000-0000-000000000000') != '00000000-0000-0000-0000-000000000000' AND ISNULL(SFD.UniqueId, '00000000-0000-0000-0000-000000000000') = SF.SaleFactUniqueId\r\n\t GROUP BY SFMM.SaleReturnFactorNo, SFMM.SaleReturnFactorDate) AS SFM\r\nWHERE [GSaleFactorMasterID] = @GSaleFactorMasterID AND SFD.Quantity - ISNULL(SFM.Quantity, 0) > 0\r\nORDER BY SFD.SaleFactorDetailID";
            // Rows come from SaleFactorDetail, with sale ids renamed to the return column names,
            // SaleRetReasonName set to '' and SaleFactUniqueId set to NULL, so the result has the
            // same column names as the return-line procedures above.
            ExecuteCommand(str);

            // Uses the same create-then-alter pattern as the procedure above, here for the report
            // view.
            str = "CREATE VIEW [dbo].[View_SaleReturnReport]\r\nAS\r\nSELECT * FROM dbo.View_SaleReturnFactorMaster";
            ExecuteCommand(str);

            // Gives one row per return line together with its master's fields; the inner join
            // drops a master that has no lines. Master columns that have no counterpart in the
            // return tables are filled with constants. MiladiDate is GETDATE(), the time of the
            // query, not a stored date.
            str = "ALTER VIEW [dbo].[View_SaleReturnReport]\r\nAS\r\nSELECT Sfm.SaleReturnFactorMasterID, Sfm.SaleReturnFactorNo, Sfm.SaleReturnFactorDate, Sfm.ReceiptTypeCode, Sfm.SaleReturnFactorStatusCode, Sfm.TypeSaleReturnCode, Sfm.TransferLocationCode, Sfm.MabnaKind, Sfm.AccYear, Sfm.SaleReturnFactorDesc,\r\n    Sfm.CreditDuration, Sfm.Kosor, Sfm.DaryaftKindCode, Sfm.AtfNo, Sfm.IsPersonal, Sfm.GSaleReturnFactorMasterID, Sfm.GCompanyID, 0 AS DiscountMaster, 0 AS PercentDiscount, Sfm.GBranchID, Sfm.GCustomerID, Sfm.GInvID AS GInvIDMaster,\r\n\tSfm.GCreatedBy, Sfm.GLastUpdatedBy, Sfm.GOkBy, Sfm.GSubDetailID4, Sfm.GSubDetailID5, Sfm.GMabnaOperID, GRecieptStockId AS GOrderStockID, Sfm.GDaryaftID, Sfm.GSanadID, Sfm.GMDaryaftAccID, Sfm.GMPorsantAccID, Sfm.CreatedDate,\r\n\tSfm.LastUpdatedDate, Sfm.OkDate, NULL GEbtalSanadID, '' AS SaleFactorDescript1, '' AS SaleFactorDescript2, '' AS SaleFactorDescript3, '' AS SaleFactorDescript4, '' AS SaleFactorDescript5, 0 AS ShowCustomerDebit, NULL AS GReceiptTypeID,\r\n\tSfm.IsLegal, Sfm.LegalNo, 1 AS SendWaysCode, NULL AS GTahvilGirandeID, NULL AS GCurrencyTypeID, NULL AS CurrencyRate, 0 AS NeedToEdit, Sfm.SentStatusCode, Sfm.MashmolKindCode, Sfm.SaleReturnFactorTime, Sfm.GDistributorID,\r\n\tSfm.DebitTafzilID4, Sfm.CreditTafzilID4, Sfm.DebitTafzilID5, Sfm.DebitTafzilID6, Sfm.CreditTafzilID5, Sfm.CreditTafzilID6, '' AS DestinationCountry, '' AS MoameleCountry, '' AS NamayandeEzhar, 0 AS ErsalBarCount, 1 AS HamlType,\r\n\t'' AS GomrokIn, '' AS GomrokOut, '' AS TahvilSharayet, '' AS ArzType, GETDATE() AS MiladiDate, '' AS EzharnameSerial, Sfm.ForceVAT, Sfm.SaveSanad, Sfm.GMSaleAccCodeId, Sfd.Quantity, Sfd.UnitPrice, Sfd.SecUnitQuantity, Sfd.SecUnitPrice,\r\n\tSfd.OtherCost, Sfd.Discount, Sfd.OtherCost_Koli, Sfd.Discount_Koli, Sfd.GSaleReturnFactorDetailID, Sfd.SefareshNo, Sfd.RadyabiNo, Sfd.GKalaID, Sfd.GKalaSecUnitID, Sfd.Descript, Sfd.GAwardKalaID, Sfd.AwardAmount, Sfd.GInvId, Sfd.UniqueId,\r\n\tSfm.CustNo, Sfm.CustName, Sfm.NationalID, Sfm.Address, Sfm.Phone, Sfm.Mobile, Sfm.FaxNo, Sfm.EshterakNo, Sfm.CompanyName, Sfm.EconomNo, Sfm.RegistNo, Sfm.PostCode, Sfm.GProvinceID, Sfm.GCityID, Sfm.Credit, Sfm.CreditChkd, Sfm.Email,\r\n\tSfm.WebSite, Sfm.CustDesc, Sfm.CityTelCode, Sfm.Semat, Sfm.UserCount, Sfm.ProvinceName, Sfm.CityNameFarsi, Sfm.CrmIndustryTitle, Sfm.uName, Sfm.LastUpdatedByName, Sfm.DistributorName, Sfm.CreditTafzilCode4, Sfm.CreditTafzilName4,\r\n\tSfm.CreditTafzilCode5, Sfm.CreditTafzilName5, Sfm.CreditTafzilCode6, Sfm.CreditTafzilName6, Sfm.DebitTafzilCode4, Sfm.DebitTafzilName4, Sfm.DebitTafzilCode5, Sfm.DebitTafzilName5, Sfm.DebitTafzilCode6, Sfm.DebitTafzilName6,\r\n\tSfm.MSaleAccCode, Sfm.MSaleAccName, Sfm.Status, Sfm.GSubDetailID, Sfm.MoadianRefrenceId, Sfm.MoadianUID, Sfm.SendToMoadianDateTime, Sfm.SendToMoadian, Sfm.TaxId, Sfm.InvoiceTemplateCode, Sfm.TasvieMethodCode, Sfm.CashPrice, Sfm.CreditPrice,\r\n\tSfm.CustPersonTypeCode, Sfm.CustomerTaxType, Sfm.IsOffline, SFD.SaleRetReasonName, SFD.SaleFactUniqueId\r\nFROM  dbo.View_SaleReturnFactorMaster AS Sfm INNER JOIN dbo.SaleReturnFactorDetail AS Sfd ON Sfm.GSaleReturnFactorMasterID = Sfd.GSaleReturnFactorMasterID";
            ExecuteCommand(str);
        }
        
        /// <summary>
        /// Adds CreditSubDetail6 to SaleSanadSetting and updates its insert, select and update
        /// procedures to match. The ADD must run first, because each procedure body names the
        /// column.
        /// </summary>
        private void SaleSanadSetting()
        {
            // NOT NULL with DEFAULT 0 puts 0 into every existing settings row when the column is
            // added.
            string str = "ALTER TABLE dbo.SaleSanadSetting ADD CreditSubDetail6 tinyint NOT NULL CONSTRAINT DF_SaleSanadSetting_CreditSubDetail6 DEFAULT 0";
            ExecuteCommand(str);

            // @CreditSubDetail6 has no default, so every caller of this procedure must now pass
            // it. The new SaleSanadSettingID is made on the server and returned as a one-row
            // result.
            str = "ALTER PROCEDURE [dbo].[usp_SaleSanadSettingInsert]\r\n(\r\n    @FinancialYear int,\r\n    @DebitKindCode tinyint,\r\n    @DebitPersonalAccID uniqueidentifier,\r\n    @DebitCustomerAccID uniqueidentifier,\r\n    @DebitTafzilSort nvarchar(3),\r\n    @CreditKindCode tinyint,\r\n    @CreditAccID uniqueidentifier,\r\n    @CreditTafzilID uniqueidentifier,\r\n    @CreditTafzilID5 uniqueidentifier,\r\n    @CreditTafzilID6 uniqueidentifier,\r\n    @SanadDescript nvarchar(50),\r\n    @DebitDescript nvarchar(50),\r\n    @CreditDescript nvarchar(50),\r\n    @CreditSubDetail4 tinyint,\r\n    @CreditSubDetail5 tinyint,\r\n    @CreditSubDetail6 tinyint\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @SaleSanadSettingID uniqueidentifier\r\nSET @SaleSanadSettingID = NEWID()\r\nINSERT INTO [SaleSanadSetting] (\r\n    [SaleSanadSettingID],\r\n    [FinancialYear],\r\n    [DebitKindCode],\r\n    [DebitPersonalAccID],\r\n    [DebitCustomerAccID],\r\n    [DebitTafzilSort],\r\n    [CreditKindCode],\r\n    [CreditAccID],\r\n    [CreditTafzilID],\r\n    [CreditTafzilID5],\r\n    [CreditTafzilID6],\r\n    [SanadDescript],\r\n    [DebitDescript],\r\n    [CreditDescript],\r\n    [CreditSubDetail4],\r\n    [CreditSubDetail5],\r\n    [CreditSubDetail6]\r\n) VALUES (\r\n    @SaleSanadSettingID,\r\n    @FinancialYear,\r\n    @DebitKindCode,\r\n    @DebitPersonalAccID,\r\n    @DebitCustomerAccID,\r\n    @DebitTafzilSort,\r\n    @CreditKindCode,\r\n    @CreditAccID,\r\n    @CreditTafzilID,\r\n    @CreditTafzilID5,\r\n    @CreditTafzilID6,\r\n    @SanadDescript,\r\n    @DebitDescript,\r\n    @CreditDescript,\r\n    @CreditSubDetail4,\r\n    @CreditSubDetail5,\r\n    @CreditSubDetail6\r\n)\r\nSELECT @SaleSanadSettingID AS SaleSanadSettingID";
            ExecuteCommand(str);

            // Returns the settings of one financial year. All joins are LEFT, so an account or
            // sub-detail id with no matching row gives a NULL code and name instead of dropping
            // the row. CreditTafzilID pairs with Sdtl4, CreditTafzilID5 with Sdtl5 and
            // CreditTafzilID6 with Sdtl6.
            str = "ALTER PROCEDURE [dbo].[usp_SaleSanadSettingSelect]\r\n(\r\n    @FinancialYear int\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT  Sss.SaleSanadSettingID, Sss.FinancialYear, Sss.DebitKindCode, Sss.DebitPersonalAccID, Sss.DebitCustomerAccID,\r\n\tSss.DebitTafzilSort, Sss.CreditKindCode, Sss.CreditAccID, Sss.CreditTafzilID, Sss.CreditTafzilID5, Sss.CreditTafzilID6,\r\n\tSss.SanadDescript, Sss.DebitDescript, Sss.CreditDescript, dbo.tblCoding.AccCode AS DebitPersonalAccCode,\r\n\tdbo.tblCoding.AccName AS DebitPersonalAccName, tblCoding_1.AccCode AS DebitCustomerAccCode,\r\n\ttblCoding_1.AccName AS DebitCustomerAccName, tblCoding_2.AccCode AS CreditAccCode, tblCoding_2.AccName AS CreditAccName,\r\n\tSdtl4.SubDetailCode AS CreditTafzilCode, Sdtl4.SubDetailName AS CreditTafzilName, Sdtl5.SubDetailCode AS CreditTafzilCode5,\r\n    Sdtl5.SubDetailName AS CreditTafzilName5, Sdtl6.SubDetailCode AS CreditTafzilCode6, Sdtl6.SubDetailName AS CreditTafzilName6,\r\n\tCreditSubDetail4, CreditSubDetail5, CreditSubDetail6\r\nFROM  dbo.SaleSanadSetting AS Sss LEFT OUTER JOIN\r\n    dbo.tblCoding ON Sss.DebitPersonalAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN\r\n    dbo.tblCoding AS tblCoding_1 ON Sss.DebitCustomerAccID = tblCoding_1.GAccID LEFT OUTER JOIN\r\n    dbo.tblCoding AS tblCoding_2 ON Sss.CreditAccID = tblCoding_2.GAccID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS Sdtl4 ON Sss.CreditTafzilID  = Sdtl4.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS Sdtl5 ON Sss.CreditTafzilID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS Sdtl6 ON Sss.CreditTafzilID6 = Sdtl6.GSubDetailID\r\nWHERE [FinancialYear] = @FinancialYear";
            ExecuteCommand(str);

            // Overwrites every column of the row with the given SaleSanadSettingID, FinancialYear
            // included, so a caller must send all current values, not only the changed ones. An id
            // with no matching row changes nothing and raises no error.
            str = "ALTER PROCEDURE [dbo].[usp_SaleSanadSettingUpdate]\r\n(\r\n    @SaleSanadSettingID uniqueidentifier,\r\n    @FinancialYear int,\r\n    @DebitKindCode tinyint,\r\n    @DebitPersonalAccID uniqueidentifier,\r\n    @DebitCustomerAccID uniqueidentifier,\r\n    @DebitTafzilSort nvarchar(3),\r\n    @CreditKindCode tinyint,\r\n    @CreditAccID uniqueidentifier,\r\n    @CreditTafzilID uniqueidentifier,\r\n    @CreditTafzilID5 uniqueidentifier,\r\n    @CreditTafzilID6 uniqueidentifier,\r\n    @SanadDescript nvarchar(50),\r\n    @DebitDescript nvarchar(50),\r\n    @CreditDescript nvarchar(50),\r\n    @CreditSubDetail4 tinyint,\r\n    @CreditSubDetail5 tinyint,\r\n    @CreditSubDetail6 tinyint\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n    [SaleSanadSetting]\r\nSET\r\n    [FinancialYear] = @FinancialYear,\r\n    [DebitKindCode] = @DebitKindCode,\r\n    [DebitPersonalAccID] = @DebitPersonalAccID,\r\n    [DebitCustomerAccID] = @DebitCustomerAccID,\r\n    [DebitTafzilSort] = @DebitTafzilSort,\r\n    [CreditKindCode] = @CreditKindCode,\r\n    [CreditAccID] = @CreditAccID,\r\n    [CreditTafzilID] = @CreditTafzilID,\r\n    [CreditTafzilID5] = @CreditTafzilID5,\r\n    [CreditTafzilID6] = @CreditTafzilID6,\r\n    [SanadDescript] = @SanadDescript,\r\n    [DebitDescript] = @DebitDescript,\r\n    [CreditDescript] = @CreditDescript,\r\n    [CreditSubDetail4] = @CreditSubDetail4,\r\n    [CreditSubDetail5] = @CreditSubDetail5,\r\n    [CreditSubDetail6] = @CreditSubDetail6\r\nWHERE\r\n    [SaleSanadSettingID] = @SaleSanadSettingID";
            ExecuteCommand(str);
        }
    }
}
