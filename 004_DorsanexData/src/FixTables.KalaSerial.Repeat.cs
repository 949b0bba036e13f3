/*
 * Updates the Serial and KalaSerial tables, their stored procedures and their two views by sending
 * fixed T-SQL batches through ExecuteCommand. Each method runs its batches in order. Where a
 * result is checked, a successful CREATE TABLE or ADD COLUMN is taken as the first run, and it
 * gates a one-time data backfill. Procedures and views are made with a CREATE followed by an
 * ALTER, so the ALTER sets the final definition whether or not the object already existed.
 * Serial's backfill joins KalaSerial on SerialNo, and both methods read Serial.GSanadKalaID, which
 * Serial later drops, so the order of these steps matters.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Only two of the ExecuteCommand results in this method are checked; every other batch
        /// runs whatever the earlier ones returned.
        /// </summary>
        private void Serial()
        {
            //Serial
            string x = "ALTER TABLE dbo.Serial ADD\r\n\tVarede decimal(20, 8) NOT NULL CONSTRAINT DF_Serial_Varede DEFAULT 0,\r\n\tSadere decimal(20, 8) NOT NULL CONSTRAINT DF_Serial_Sadere DEFAULT 0,\r\n\tGKalaSerialId uniqueidentifier NULL,\r\n    GInvID uniqueidentifier NULL";

            // The backfill runs only when the ADD reports success. Adding a column that already
            // exists is an error in SQL Server, so on a rerun the ADD fails and the copy below is
            // not repeated, as long as ExecuteCommand reports that error as false.
            if (ExecuteCommand(x))
            {
                // Copies the KalaSerial key and the Varede and Sadere amounts onto each Serial row
                // by matching SerialNo and GSanadKalaID. Because both are inner joins, rows
                // lacking either match keep the defaults 0 and NULL. This must run before the DROP
                // COLUMN below removes GSanadKalaID.
                x = "UPDATE dbo.Serial SET\r\n\tGKalaSerialId = dbo.KalaSerial.GKalaSerialID,\r\n\tVarede = SanadKala.Varede,\r\n\tSadere = SanadKala.Sadere\r\nFROM  dbo.Serial INNER JOIN dbo.KalaSerial ON dbo.Serial.SerialNo = dbo.KalaSerial.SerialNo INNER JOIN\r\n\tSanadKala ON dbo.Serial.GSanadKalaID = SanadKala.GSanadKalaID";

                ExecuteCommand(x);
            }
            // Runs unconditionally, so Varede and Sadere are set to decimal(20, 8) even when the
            // ADD above failed because they already existed. Both ALTERs go as one batch.
            x = "ALTER TABLE Serial ALTER COLUMN Varede decimal(20, 8)\r\nALTER TABLE Serial ALTER COLUMN Sadere decimal(20, 8)";
            ExecuteCommand(x);
            x = "ALTER TABLE dbo.Serial ADD FinancialYear int NOT NULL CONSTRAINT DF_Serial_FinancialYear DEFAULT 1398";

            // Same first-run gate: existing rows first get the constant default, and only a
            // successful ADD leads to the recompute below.
            if (ExecuteCommand(x))
            {
                // Takes the first four characters of SerialDate and converts them implicitly to
                // int. If any row's first four characters are not digits, the conversion raises an
                // error and the single UPDATE statement changes no rows, leaving the default in
                // place.
                x = "UPDATE dbo.Serial SET FinancialYear = SUBSTRING(SerialDate, 1, 4)";
                ExecuteCommand(x);
            }

            // Drops all four columns in one statement, which fails as a whole if any of them is
            // missing, so after the first success a rerun changes nothing. Both backfills that
            // read GSanadKalaID have to run before this.
            x = "ALTER TABLE dbo.Serial DROP COLUMN GKalaID, GSanadKalaID, OperationType, Description";
            ExecuteCommand(x);
            // Adds a default of 0 for Quantity. Once the constraint exists, repeating this is an
            // error and nothing changes.
            x = "ALTER TABLE dbo.Serial ADD CONSTRAINT DF_Serial_Quantity DEFAULT 0 FOR Quantity";
            ExecuteCommand(x);

            // ISNULL makes rows with a NULL GOperID compare as the all-zero GUID, so those rows
            // are deleted only when that GUID is passed; a plain equality would never match NULL.
            x = "ALTER PROCEDURE [dbo].[usp_SerialDeleteByOperation]\r\n(\r\n    @GOperID uniqueidentifier,\r\n    @OperKind tinyint\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n    [Serial]\r\nWHERE\r\n    ISNULL([GOperID], '00000000-0000-0000-0000-000000000000') = @GOperID AND\r\n\t[OperKind] = @OperKind";
            ExecuteCommand(x);
            // CREATE fails once the procedure exists. Either way the ALTER below replaces its
            // body, so only the ALTER's definition stays in effect.
            x = "CREATE PROCEDURE [dbo].[usp_SerialDeleteByFirstOperation]\r\n(\r\n    @GOperID uniqueidentifier,\r\n    @OperKind tinyint\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n    [Serial]\r\nWHERE\r\n    ISNULL([GOperID], '00000000-0000-0000-0000-000000000000') = @GOperID AND\r\n\t[OperKind] = @OperKind";
            ExecuteCommand(x);

            // Final definition: deletes by GInvId, OperKind and FinancialYear instead of GOperID,
            // with the same ISNULL handling of NULL keys. Callers must pass these three
            // parameters.
            x = "ALTER PROCEDURE [dbo].[usp_SerialDeleteByFirstOperation]\r\n(\r\n    @GInvId uniqueidentifier,\r\n    @OperKind tinyint,\r\n    @FinancialYear int\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n    [Serial]\r\nWHERE\r\n    ISNULL([GInvId], '00000000-0000-0000-0000-000000000000') = @GInvId AND\r\n\t[OperKind] = @OperKind AND FinancialYear = @FinancialYear";
            ExecuteCommand(x);
            // Same CREATE-then-ALTER pair, and both bodies are identical, so whichever statement
            // succeeds leaves this definition. It deletes a product's serial rows for one GInvId,
            // OperKind and year, picking them through KalaSerial by GKalaID and the same OperKind.
            // Rows with a NULL GInvId never match.
            x = "CREATE PROCEDURE [dbo].[usp_SerialDeleteByKalaInvOperKind]\r\n(\r\n    @GInvId uniqueidentifier,\r\n    @GKalaId uniqueidentifier,\r\n    @OperKind tinyint,\r\n    @FinancialYear int\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM [Serial]\r\nWHERE [GInvId] = @GInvId\r\n\tAND\t[OperKind] = @OperKind\r\n\tAND FinancialYear = @FinancialYear\r\n\tAND\t[GKalaSerialId] IN (SELECT GKalaSerialId FROM KalaSerial WHERE GKalaID = @GKalaId AND OperKind = @OperKind)";
            ExecuteCommand(x);

            x = "ALTER PROCEDURE [dbo].[usp_SerialDeleteByKalaInvOperKind]\r\n(\r\n    @GInvId uniqueidentifier,\r\n    @GKalaId uniqueidentifier,\r\n    @OperKind tinyint,\r\n    @FinancialYear int\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM [Serial]\r\nWHERE [GInvId] = @GInvId\r\n\tAND\t[OperKind] = @OperKind\r\n\tAND FinancialYear = @FinancialYear\r\n\tAND\t[GKalaSerialId] IN (SELECT GKalaSerialId FROM KalaSerial WHERE GKalaID = @GKalaId AND OperKind = @OperKind)";
            ExecuteCommand(x);

            // Removes a table named View_Serial, since a table and a view cannot share a name in
            // the same schema and the CREATE VIEW below needs that name. When no such table exists
            // this fails and nothing changes.
            x = "DROP TABLE [dbo].[View_Serial]";
            ExecuteCommand(x);

            // For OperKind 134 rows, moves the amount from Varede to Sadere. Right-hand values are
            // read before the update, so Varede 5, Sadere 2 becomes Sadere 5, Varede 0. Swapped
            // rows no longer have Varede > 0, so a rerun touches nothing new.
            x = "UPDATE Serial SET Sadere = Varede, Varede = 0\r\nWHERE OperKind = 134 AND Varede > 0";
            ExecuteCommand(x);

            // Only has to make the view exist; the ALTER below sets the columns the view ends up
            // with.
            x = "CREATE VIEW [dbo].[View_Serial]\r\nAS\r\nSELECT Top 1 1 AS ID FROM tblSanad";
            ExecuteCommand(x);

            // Stacks one SELECT per OperKind with UNION ALL, so every branch must keep the same
            // column order. Each branch inner-joins tblInv, and all kinds except 100 and 132 also
            // inner-join their operation row by GOperID, so Serial rows lacking those matches, or
            // of unlisted kinds, are left out. SecUnitQuantity goes to SecUnitVarede for 100, 132
            // and 133, and to SecUnitSadere for 134. For 136 it follows InventoryBalancingTypeCode
            // 2 or 1, and other codes give 0 to both. All remaining kinds go by sign: Varede 3,
            // Sadere 0 fills SecUnitVarede only.
            x = "ALTER VIEW [dbo].[View_Serial]\r\nAS\r\nSELECT OperKind AS OperKind, N'سریال اول دوره' AS OperName, NULL AS GCreatedBy, '' CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo,\r\n\tsr.Varede, sr.Sadere, '' AS OperNo, sr.GInvID, sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, '' AS AtfNo,\r\n\tsr.GSecUnitID, SU.SecUnitName, sr.SecUnitQuantity AS SecUnitVarede, 0 AS SecUnitSadere, '' AS OperDesc\r\nFROM  dbo.Serial AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID LEFT OUTER JOIN\r\n      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID\r\nWHERE OperKind = 100\r\nUNION ALL\r\nSELECT  OperKind, N'موجودی اول دوره' AS OperName, NULL AS GCreatedBy, '' CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo,\r\n\tsr.Varede, sr.Sadere, '' AS OperNo, sr.GInvID, sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, '' AS AtfNo,\r\n\tsr.GSecUnitID, SU.SecUnitName, sr.SecUnitQuantity AS SecUnitVarede, 0 AS SecUnitSadere, '' AS OperDesc\r\nFROM  dbo.Serial AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID LEFT OUTER JOIN\r\n      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID\r\nWHERE OperKind = 132\r\nUNION ALL\r\nSELECT  OperKind, N'رسید انبار' AS OperName, GCreatedBy, CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo,\r\n\tsr.Varede, sr.Sadere, ReceiptStockNo AS OperNo, sr.GInvID, sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, AtfNo,\r\n\tsr.GSecUnitID, SU.SecUnitName, sr.SecUnitQuantity AS SecUnitVarede, 0 AS SecUnitSadere, ReceiptStockDate AS OperDesc\r\nFROM  dbo.Serial AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID INNER JOIN\r\n      dbo.tblReceiptStock AS RS ON sr.GOperID = RS.GReceiptStockID LEFT OUTER JOIN\r\n      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID\r\nWHERE OperKind = 133\r\nUNION ALL\r\nSELECT  OperKind, N'حواله انبار' AS OperName, GCreatedBy, CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo,\r\n\tsr.Varede, sr.Sadere, OrderStockNo AS OperNo, sr.GInvID, sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, AtfNo,\r\n\tsr.GSecUnitID, SU.SecUnitName, 0 AS SecUnitVarede, sr.SecUnitQuantity AS SecUnitSadere, OrderStockDate AS OperDesc\r\nFROM  dbo.Serial AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID INNER JOIN\r\n      dbo.tblOrderStock AS RS ON sr.GOperID = RS.GOrderStockID LEFT OUTER JOIN\r\n      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID\r\nWHERE OperKind = 134\r\nUNION ALL\r\nSELECT  OperKind, N'تعدیل موجودی' AS OperName, NULL AS GCreatedBy, dbo.DateMDToSHD(RS.DateRegister) AS CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo, sr.Varede, sr.Sadere,\r\n\tStockInventoryBalancingNo COLLATE Arabic_CI_AS AS OperNo, sr.GInvID, sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, '' AS AtfNo, sr.GSecUnitID, SU.SecUnitName,\r\n\tCASE InventoryBalancingTypeCode WHEN 2 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitVarede, CASE InventoryBalancingTypeCode WHEN 1 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitSadere, rs.[Description] AS OperDesc\r\nFROM  dbo.Serial AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID INNER JOIN\r\n      dbo.StockInventoryBalancing AS RS ON sr.GOperID = RS.GStockInventoryBalancingID LEFT OUTER JOIN\r\n      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID\r\nWHERE OperKind = 136\r\nUNION ALL\r\nSELECT  OperKind, N'انبارگردانی' AS OperName, NULL AS GCreatedBy, dbo.DateMDToSHD(RS.DateRegister) AS CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo, sr.Varede, sr.Sadere,\r\n\tStoreWieldNo AS OperNo, sr.GInvID, sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, StoreWieldNumber AS AtfNo, sr.GSecUnitID, SU.SecUnitName,\r\n\tCASE WHEN sr.Varede > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitVarede, CASE WHEN sr.Sadere > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitSadere, '' AS OperDesc\r\nFROM  dbo.Serial AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID INNER JOIN\r\n      dbo.StoreWield AS RS ON sr.GOperID = RS.GStoreWieldID LEFT OUTER JOIN\r\n      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID\r\nWHERE OperKind = 139\r\nUNION ALL\r\nSELECT  OperKind, N'انتقال بین انبارها' AS OperName, GCreatedBy, CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo, sr.Varede, sr.Sadere,\r\n\tTransferNo AS OperNo, sr.GInvID, sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, AtfNo, sr.GSecUnitID, SU.SecUnitName,\r\n\tCASE WHEN sr.Varede > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitVarede, CASE WHEN sr.Sadere > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitSadere, RS.[Description] AS OperDesc\r\nFROM  dbo.Serial AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID INNER JOIN\r\n      dbo.tblTransfer AS RS ON sr.GOperID = RS.GTransferID LEFT OUTER JOIN\r\n      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID\r\nWHERE OperKind = 135\r\nUNION ALL\r\nSELECT  sr.OperKind, N'مونتاژ و برش' AS OperName, CreatedBy, CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo, sr.Varede, sr.Sadere,\r\n\tKalaAssemblyNo AS OperNo, sr.GInvID, sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, '' AS AtfNo, sr.GSecUnitID, SU.SecUnitName,\r\n\tCASE WHEN sr.Varede > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitVarede, CASE WHEN sr.Sadere > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitSadere, [KalaAssemblyDescription] AS OperDesc\r\nFROM  dbo.Serial AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID INNER JOIN\r\n      dbo.KalaAssembly AS RS ON sr.GOperID = RS.GKalaAssemblyID LEFT OUTER JOIN\r\n      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID\r\nWHERE sr.OperKind = 140\r\nUNION ALL\r\nSELECT  sr.OperKind, N'مونتاژ و دمونتاژ' AS OperName, CreatedBy, CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo, sr.Varede, sr.Sadere, MontajNo AS OperNo, sr.GInvID,\r\n    sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, '' AS AtfNo, sr.GSecUnitID, SU.SecUnitName, CASE WHEN sr.Varede > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitVarede,\r\n    CASE WHEN sr.Sadere > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitSadere, [MontajDescription] AS OperDesc\r\nFROM  dbo.Serial AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID INNER JOIN\r\n      dbo.Montaj AS RS ON sr.GOperID = RS.GMontajID LEFT OUTER JOIN\r\n      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID\r\nWHERE sr.OperKind = 141\r\nUNION ALL\r\nSELECT  OperKind, N'ارسال به پیمانکار' AS OperName, NULL AS GCreatedBy, ShpMc.ShippingToMCDate AS CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo, sr.Varede, sr.Sadere,\r\n\tShippingToMCNo AS OperNo, sr.GInvID, sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, '' AS AtfNo, sr.GSecUnitID, SU.SecUnitName,\r\n\tCASE WHEN sr.Varede > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitVarede, CASE WHEN sr.Sadere > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitSadere, SDescription AS OperDesc\r\nFROM  dbo.Serial AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID INNER JOIN\r\n      dbo.View_ShippingToMC AS ShpMc ON sr.GOperID = ShpMc.GShippingToMCID LEFT OUTER JOIN\r\n      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID\r\nWHERE OperKind = 142\r\nUNION ALL\r\nSELECT  OperKind, N'دریافت از پیمانکار' AS OperName, NULL AS GCreatedBy, ShpMc.ReceiveFromMCDate AS CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo, sr.Varede, sr.Sadere,\r\n\tReceiveFromMCNo AS OperNo, sr.GInvID, sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, '' AS AtfNo, sr.GSecUnitID, SU.SecUnitName,\r\n\tCASE WHEN sr.Varede > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitVarede, CASE WHEN sr.Sadere > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitSadere, SDescription AS OperDesc\r\nFROM  dbo.Serial AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID INNER JOIN\r\n      dbo.View_ReceiveFromMC AS ShpMc ON sr.GOperID = ShpMc.GReceiveFromMCID LEFT OUTER JOIN\r\n      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID\r\nWHERE OperKind = 143\r\nUNION ALL\r\nSELECT  OperKind, N'تولید' AS OperName, NULL AS GCreatedBy, dbo.DateMDToSHD(Pr.ProductionDate) AS CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo, sr.Varede, sr.Sadere,\r\n\tProductionNo AS OperNo, sr.GInvID, sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, '' AS AtfNo, sr.GSecUnitID, SU.SecUnitName,\r\n\tCASE WHEN sr.Varede > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitVarede, CASE WHEN sr.Sadere > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitSadere, pDesc AS OperDesc\r\nFROM  dbo.Serial AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID INNER JOIN\r\n      dbo.Production AS pr ON sr.GOperID = Pr.GProductionId LEFT OUTER JOIN\r\n      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID\r\nWHERE OperKind = 150\r\nUNION ALL\r\nSELECT  OperKind, N'تکمیل محصول' AS OperName, NULL AS GCreatedBy, dbo.DateMDToSHD(Pr.PinpProductDate) AS CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo, sr.Varede, sr.Sadere,\r\n\tPinpProductNo AS OperNo, sr.GInvID, sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, '' AS AtfNo, sr.GSecUnitID, SU.SecUnitName,\r\n\tCASE WHEN sr.Varede > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitVarede, CASE WHEN sr.Sadere > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitSadere, pDesc AS OperDesc\r\nFROM  dbo.Serial AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID INNER JOIN\r\n      dbo.PinpProduct AS pr ON sr.GOperID = Pr.GPinpProductID LEFT OUTER JOIN\r\n      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID\r\nWHERE OperKind = 151";
            ExecuteCommand(x);

            // Generates the row key with NEWID, inserts it with the given values, and returns it
            // as a one-row result set named GSerialID for the caller to read. SET NOCOUNT ON keeps
            // the insert's row-count message out. The amount parameters are decimal(20, 8),
            // matching the widened Varede and Sadere columns.
            x = "ALTER PROCEDURE [dbo].[usp_SerialInsert] (\r\n\t@OperKind tinyint,\r\n\t@GOperID uniqueidentifier,\r\n\t@SerialNo nvarchar(50),\r\n\t@OperationDate nvarchar(10),\r\n\t@Varede decimal(20, 8),\r\n\t@Sadere decimal(20, 8),\r\n\t@GKalaSerialId uniqueidentifier,\r\n\t@GSecUnitID uniqueidentifier,\r\n\t@SecUnitQuantity decimal(20, 8),\r\n\t@GInvID uniqueidentifier,\r\n    @FinancialYear int\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GSerialID uniqueidentifier\r\nSET @GSerialID = NEWID()\r\nINSERT INTO [Serial] (\r\n\t[GSerialID],\r\n\t[OperKind],\r\n\t[GOperID],\r\n\t[SerialNo],\r\n\t[GSecUnitID],\r\n\t[SecUnitQuantity],\r\n\t[OperationDate],\r\n\t[Varede],\r\n\t[Sadere],\r\n\t[GKalaSerialId],\r\n\t[GInvID],\r\n    [FinancialYear]\r\n) VALUES (\r\n\t@GSerialID,\r\n\t@OperKind,\r\n\t@GOperID,\r\n\t@SerialNo,\r\n\t@GSecUnitID,\r\n\t@SecUnitQuantity,\r\n\t@OperationDate,\r\n\t@Varede,\r\n\t@Sadere,\r\n\t@GKalaSerialId,\r\n\t@GInvID,\r\n    @FinancialYear\r\n)\r\nSELECT @GSerialID AS GSerialID";
            ExecuteCommand(x);
        }

        /// <summary>
        /// Creates KalaSerial and fills it from existing Serial data on the first run, then adds
        /// its unique index and its view. Apart from the one checked CREATE, each batch runs
        /// regardless of earlier results.
        /// </summary>
        private void KalaSerial()
        {
            //KalaSerial
            string x = "CREATE TABLE [dbo].[KalaSerial](\r\n\t[KalaSerialID] [int] IDENTITY(1,1) NOT NULL,\r\n\t[GKalaSerialID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GKalaID] [uniqueidentifier] NOT NULL,\r\n\t[OperKind] [tinyint] NOT NULL,\r\n\t[GOperID] [uniqueidentifier] NULL,\r\n\t[SerialNo] [nvarchar](50) NOT NULL,\r\n\t[Quantity] [decimal](18, 4) NOT NULL,\r\n\t[GSecUnitID] [uniqueidentifier] NULL,\r\n\t[SecUnitQuantity] [decimal](18, 4) NOT NULL,\r\n\t[SerialDate] [nvarchar](10) NOT NULL,\r\n\t[Description] [nvarchar](250) NOT NULL,\r\n\t[ExpDate] [nvarchar](10) NOT NULL,\r\n\t[WarrantyDate] [nvarchar](10) NOT NULL,\r\n\t[GCreatedBy] [uniqueidentifier] NOT NULL,\r\n\t[CreatedDate] [nvarchar](10) NOT NULL,\r\n CONSTRAINT [PK_KalaSerial] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GKalaSerialID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";

            // A successful CREATE TABLE marks the first run; an existing table makes it fail and
            // sends control to the else branch instead.
            if (ExecuteCommand(x))
            {
                // New rows get a NEWID key by default, which the INSERT below relies on because it
                // omits GKalaSerialID.
                x = "ALTER TABLE [dbo].[KalaSerial] ADD  CONSTRAINT [DF_KalaSerial_GKalaSerialID]  DEFAULT (NEWID()) FOR [GKalaSerialID]";
                ExecuteCommand(x);

                // Creates one KalaSerial row for each Serial row whose SanadKala line has Varede >
                // 0. OperDate is used as both SerialDate and CreatedDate, and the expiry and
                // warranty dates are left empty. GCreatedBy comes from the 'admin' user. If no
                // such user exists, the subquery yields NULL and the NOT NULL column makes the
                // whole INSERT fail; more than one match is also an error.
                x = "INSERT INTO KalaSerial (GKalaID, OperKind, GOperID, SerialNo, Quantity, GSecUnitID, SecUnitQuantity,\r\n\t\t\t\t\t\tSerialDate, Description, ExpDate, WarrantyDate, GCreatedBy, CreatedDate)\r\nSELECT  sk.GKalaID, sk.OperKind, sk.GOperID, SerialNo, Quantity, GSecUnitID, SecUnitQuantity,\r\n\t\tsk.OperDate, [Description], '' AS ExpDate, '' AS WarrantyDate, (SELECT GuCode FROM TUA_User WHERE uID = 'admin'), sk.OperDate\r\nFROM Serial INNER JOIN SanadKala AS sk ON Serial.GSanadKalaID = sk.GSanadKalaID\r\nWHERE sk.Varede > 0";
                ExecuteCommand(x);
            }
            else
            {
                // On an existing table, tightens GCreatedBy to NOT NULL; this fails if any row
                // still holds NULL there.
                x = "ALTER TABLE [dbo].[KalaSerial] ALTER COLUMN [GCreatedBy] [uniqueidentifier] NOT NULL";
                ExecuteCommand(x);
            }

            // Makes SerialNo unique across KalaSerial, so the Serial backfill's join on SerialNo
            // finds at most one KalaSerial row per serial. Creation fails if the index already
            // exists or if duplicates are present, for example two backfilled rows with the same
            // SerialNo. Afterwards, inserts of an existing SerialNo are rejected.
            x = "CREATE UNIQUE NONCLUSTERED INDEX IX_KalaSerial ON dbo.KalaSerial\r\n\t(\r\n\tSerialNo\r\n\t) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(x);

            // Only needs to create the view; the ALTER below replaces this definition whether or
            // not the CREATE succeeded.
            x = "CREATE VIEW [dbo].[View_KalaSerial]\r\nAS\r\nSELECT  ks.KalaSerialID, ks.GKalaSerialID, ks.GKalaID, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.FaniNo,\r\n    Kl.PeygiriNo, ks.OperKind, Op.Title AS OperName, ks.GOperID,  ks.SerialNo, ks.Quantity,\r\n    ks.GSecUnitID, dbo.tblSecondaryUnits.SecUnitName, ks.SecUnitQuantity, ks.[Description]\r\nFROM dbo.KalaSerial AS ks INNER JOIN dbo.tblKala AS Kl ON Kl.GKalaID = ks.GKalaID INNER JOIN\r\n\tOperKind AS Op ON ks.OperKind = Op.Code LEFT OUTER JOIN\r\n    dbo.tblSecondaryUnits ON ks.GSecUnitID = dbo.tblSecondaryUnits.GSecUnitID";
            ExecuteCommand(x);

            // Final view: KalaSerial rows are kept only when both their tblKala product and their
            // TUA_User creator exist, because those are inner joins. OperKind and
            // tblSecondaryUnits are left-joined, so an unknown code or a missing unit gives a NULL
            // OperName or SecUnitName.
            x = "ALTER VIEW [dbo].[View_KalaSerial]\r\nAS\r\nSELECT ks.KalaSerialID, ks.GKalaSerialID, ks.GKalaID, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.FaniNo, Kl.PeygiriNo, ks.OperKind, Op.Title AS OperName,\r\n    ks.GOperID, ks.SerialNo, ks.Quantity, ks.GSecUnitID, dbo.tblSecondaryUnits.SecUnitName, ks.SecUnitQuantity, ks.Description, ks.SerialDate,\r\n    ks.ExpDate, ks.WarrantyDate, ks.GCreatedBy, ks.CreatedDate, dbo.TUA_User.uName AS CreatedByName\r\nFROM  dbo.KalaSerial AS ks INNER JOIN\r\n    dbo.tblKala AS Kl ON Kl.GKalaID = ks.GKalaID INNER JOIN\r\n    dbo.TUA_User ON ks.GCreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN\r\n    dbo.OperKind AS Op ON ks.OperKind = Op.Code LEFT OUTER JOIN\r\n    dbo.tblSecondaryUnits ON ks.GSecUnitID = dbo.tblSecondaryUnits.GSecUnitID";
            ExecuteCommand(x);
        }
    }
}
