/*
 * Brings the serial-number tables of an inventory database to a new layout by sending a fixed
 * series of SQL batches through ExecuteCommand. The boolean it returns is used only to decide
 * whether a data copy follows a schema change; every other result is ignored, so later steps run
 * regardless. KalaSerial builds and fills the KalaSerial table from Serial joined to SanadKala.
 * Serial then links each Serial row to KalaSerial by serial number and only afterwards drops the
 * columns that link used, so KalaSerial needs to run first. Procedures and views are written as
 * CREATE followed by ALTER, so the final body is applied whether or not the object already
 * existed.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Reshapes the Serial table and rewrites the procedures and the View_Serial view that read
        /// and write it. Each step depends on the ones before it: columns are added, then filled,
        /// then the old source columns are dropped.
        /// </summary>
        private void Serial()
        {
            // The NOT NULL DEFAULT 0 constraints fill Varede and Sadere with 0 on existing rows,
            // so the ADD succeeds on a table that already holds data.
            string sql = @"ALTER TABLE dbo.[Serial] ADD
	Varede decimal(20, 8) NOT NULL CONSTRAINT DF_Serial_Varede DEFAULT 0,
	Sadere decimal(20, 8) NOT NULL CONSTRAINT DF_Serial_Sadere DEFAULT 0,
	GKalaSerialId uniqueidentifier NULL,
    GInvID uniqueidentifier NULL";
            bool result = ExecuteCommand(sql);

            // The copy runs only when the ADD succeeded, which keeps a second run from overwriting
            // quantities after the columns already exist.
            if (result)
            {
                // Takes GKalaSerialId from the KalaSerial row with the same SerialNo, and the
                // quantities from the SanadKala row the serial points to. Because both joins are
                // inner, a row with no match in either table keeps Varede and Sadere at 0 and
                // GKalaSerialId NULL.
                sql = @"UPDATE dbo.[Serial] SET
	GKalaSerialId = dbo.KalaSerial.GKalaSerialID,
	Varede = SanadKala.Varede,
	Sadere = SanadKala.Sadere
FROM  dbo.[Serial] INNER JOIN dbo.KalaSerial ON dbo.[Serial].SerialNo = dbo.KalaSerial.SerialNo INNER JOIN
	SanadKala ON dbo.[Serial].GSanadKalaID = SanadKala.GSanadKalaID";
                ExecuteCommand(sql);
            }
            // Runs whether or not the ADD above succeeded, so a database that already had these
            // columns also gets the decimal(20, 8) precision.
            sql = @"ALTER TABLE [Serial] ALTER COLUMN Varede decimal(20, 8) NOT NULL
ALTER TABLE [Serial] ALTER COLUMN Sadere decimal(20, 8) NOT NULL";
            ExecuteCommand(sql);

            // The default gives existing rows a value so the NOT NULL column can be added; the
            // UPDATE below then replaces it.
            sql = @"ALTER TABLE dbo.[Serial] ADD FinancialYear int NOT NULL CONSTRAINT DF_Serial_FinancialYear DEFAULT 1398";
            result = ExecuteCommand(sql);

            if (result)
            {
                // Takes the first four characters of SerialDate as the year, and SQL Server
                // converts them to int. A SerialDate whose first four characters are not digits
                // makes the conversion, and so the whole UPDATE, fail.
                sql = @"UPDATE dbo.[Serial] SET FinancialYear = SUBSTRING(SerialDate, 1, 4)";
                ExecuteCommand(sql);
            }


            // Must come after the UPDATE above, which joins on GSanadKalaID, and after
            // KalaSerial's backfill, which reads GSanadKalaID and Description. Dropping these
            // columns earlier would break both copies.
            sql = @"ALTER TABLE dbo.[Serial] DROP COLUMN GKalaID, GSanadKalaID, OperationType, Description";
            ExecuteCommand(sql);

            // usp_SerialInsert below never supplies Quantity, so rows it inserts take this default
            // of 0.
            sql = @"ALTER TABLE dbo.[Serial] ADD CONSTRAINT DF_Serial_Quantity DEFAULT 0 FOR Quantity";
            ExecuteCommand(sql);

            #region Procedures

            // Deletes every serial row of one operation, matched on GOperID and OperKind together.
            sql = @"ALTER PROCEDURE [dbo].[usp_SerialDeleteByOperation]
(
    @GOperID uniqueidentifier,
    @OperKind tinyint
)
AS
SET NOCOUNT ON
DELETE FROM
    [Serial]
WHERE
    ISNULL([GOperID], '00000000-0000-0000-0000-000000000000') = @GOperID AND
	[OperKind] = @OperKind";
            ExecuteCommand(sql);

            // Gives the procedure a body so that the ALTER below works whether or not it existed
            // before. The ALTER replaces these parameters entirely.
            sql = @"CREATE PROCEDURE [dbo].[usp_SerialDeleteByFirstOperation]
(
    @GOperID uniqueidentifier,
    @OperKind tinyint
)
AS
SET NOCOUNT ON
DELETE FROM
    [Serial]
WHERE
    ISNULL([GOperID], '00000000-0000-0000-0000-000000000000') = @GOperID AND
	[OperKind] = @OperKind";
            ExecuteCommand(sql);

            // The final form deletes by inventory (GInvId), operation kind and financial year, so
            // rows with the same inventory and kind in another year are kept.
            sql = @"ALTER PROCEDURE [dbo].[usp_SerialDeleteByFirstOperation]
(
    @GInvId uniqueidentifier,
    @OperKind tinyint,
    @FinancialYear int
)
AS
SET NOCOUNT ON
DELETE FROM
    [Serial]
WHERE
    ISNULL([GInvId], '00000000-0000-0000-0000-000000000000') = @GInvId AND
	[OperKind] = @OperKind AND FinancialYear = @FinancialYear";
            ExecuteCommand(sql);

            // Creates the procedure, or fails harmlessly if it already exists; the identical ALTER
            // below then applies the body in either case.
            sql = @"CREATE PROCEDURE [dbo].[usp_SerialDeleteByKalaInvOperKind]
(
    @GInvId uniqueidentifier,
    @GKalaId uniqueidentifier,
    @OperKind tinyint,
    @FinancialYear int
)
AS
SET NOCOUNT ON
DELETE FROM [Serial]
WHERE [GInvId] = @GInvId
	AND	[OperKind] = @OperKind
	AND FinancialYear = @FinancialYear
	AND	[GKalaSerialId] IN (SELECT GKalaSerialId FROM KalaSerial WHERE GKalaID = @GKalaId AND OperKind = @OperKind)";
            ExecuteCommand(sql);

            // Removes only the serials of one good: the subquery keeps GKalaSerialId values whose
            // KalaSerial row has the given GKalaId and the same OperKind. A NULL GKalaSerialId
            // never matches IN, so such rows are kept.
            sql = @"ALTER PROCEDURE [dbo].[usp_SerialDeleteByKalaInvOperKind]
(
    @GInvId uniqueidentifier,
    @GKalaId uniqueidentifier,
    @OperKind tinyint,
    @FinancialYear int
)
AS
SET NOCOUNT ON
DELETE FROM [Serial]
WHERE [GInvId] = @GInvId
	AND	[OperKind] = @OperKind
	AND FinancialYear = @FinancialYear
	AND	[GKalaSerialId] IN (SELECT GKalaSerialId FROM KalaSerial WHERE GKalaID = @GKalaId AND OperKind = @OperKind)";
            ExecuteCommand(sql);

            #endregion

            // Clears the name so that the CREATE VIEW below can use it.
            sql = @"DROP TABLE [dbo].[View_Serial]";
            ExecuteCommand(sql);

            // Moves the amount from Varede to Sadere for kind 134 rows. The right-hand sides of
            // SET use the pre-update values, so Varede 5, Sadere 0 becomes Sadere 5, Varede 0. The
            // view below likewise places kind 134 secondary-unit quantities on the Sadere side.
            sql = @"UPDATE Serial SET Sadere = Varede, Varede = 0
WHERE OperKind = 134 AND Varede > 0";
            ExecuteCommand(sql);

            // A minimal body so that the ALTER VIEW below succeeds on both new and existing
            // databases.
            sql = @"CREATE VIEW [dbo].[View_Serial]
AS
SELECT Top 1 1 AS ID FROM tblSanad";
            ExecuteCommand(sql);

            // One SELECT per OperKind, joined through GOperID to that kind's own operation table
            // and stacked with UNION ALL. Each branch adds a fixed label and that operation's
            // number, date and description. Every branch must return the same columns in the same
            // order for the union to compile. The inner joins to tblInv and to the operation table
            // hide serial rows whose inventory or operation is missing, while secondary units are
            // a left join and may come back NULL. SecUnitQuantity is split into SecUnitVarede or
            // SecUnitSadere. Kinds 100, 132 and 133 always use the Varede side and 134 always the
            // Sadere side. Kind 136 chooses by InventoryBalancingTypeCode (2 goes to Varede, 1 to
            // Sadere). The rest choose by which quantity is positive, so Varede 3, Sadere 0 and
            // SecUnitQuantity 6 give SecUnitVarede 6 and SecUnitSadere 0. The COLLATE clause fixes
            // the collation of that branch's OperNo so the union column has a single collation.
            sql = @"ALTER VIEW [dbo].[View_Serial]
AS
SELECT OperKind AS OperKind, N'سریال اول دوره' AS OperName, NULL AS GCreatedBy, '' CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo,
	sr.Varede, sr.Sadere, '' AS OperNo, sr.GInvID, sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, '' AS AtfNo,
	sr.GSecUnitID, SU.SecUnitName, sr.SecUnitQuantity AS SecUnitVarede, 0 AS SecUnitSadere, '' AS OperDesc
FROM  dbo.[Serial] AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID LEFT OUTER JOIN
      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID
WHERE OperKind = 100
UNION ALL
SELECT  OperKind, N'موجودی اول دوره' AS OperName, NULL AS GCreatedBy, '' CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo,
	sr.Varede, sr.Sadere, '' AS OperNo, sr.GInvID, sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, '' AS AtfNo,
	sr.GSecUnitID, SU.SecUnitName, sr.SecUnitQuantity AS SecUnitVarede, 0 AS SecUnitSadere, '' AS OperDesc
FROM  dbo.[Serial] AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID LEFT OUTER JOIN
      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID
WHERE OperKind = 132
UNION ALL
SELECT  OperKind, N'رسید انبار' AS OperName, GCreatedBy, CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo,
	sr.Varede, sr.Sadere, ReceiptStockNo AS OperNo, sr.GInvID, sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, AtfNo,
	sr.GSecUnitID, SU.SecUnitName, sr.SecUnitQuantity AS SecUnitVarede, 0 AS SecUnitSadere, ReceiptStockDate AS OperDesc
FROM  dbo.[Serial] AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID INNER JOIN
      dbo.tblReceiptStock AS RS ON sr.GOperID = RS.GReceiptStockID LEFT OUTER JOIN
      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID
WHERE OperKind = 133
UNION ALL
SELECT  OperKind, N'حواله انبار' AS OperName, GCreatedBy, CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo,
	sr.Varede, sr.Sadere, OrderStockNo AS OperNo, sr.GInvID, sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, AtfNo,
	sr.GSecUnitID, SU.SecUnitName, 0 AS SecUnitVarede, sr.SecUnitQuantity AS SecUnitSadere, OrderStockDate AS OperDesc
FROM  dbo.[Serial] AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID INNER JOIN
      dbo.tblOrderStock AS RS ON sr.GOperID = RS.GOrderStockID LEFT OUTER JOIN
      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID
WHERE OperKind = 134
UNION ALL
SELECT  OperKind, N'تعدیل موجودی' AS OperName, NULL AS GCreatedBy, dbo.DateMDToSHD(RS.DateRegister) AS CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo, sr.Varede, sr.Sadere,
	StockInventoryBalancingNo COLLATE Arabic_CI_AS AS OperNo, sr.GInvID, sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, '' AS AtfNo, sr.GSecUnitID, SU.SecUnitName,
	CASE InventoryBalancingTypeCode WHEN 2 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitVarede, CASE InventoryBalancingTypeCode WHEN 1 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitSadere, rs.[Description] AS OperDesc
FROM  dbo.[Serial] AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID INNER JOIN
      dbo.StockInventoryBalancing AS RS ON sr.GOperID = RS.GStockInventoryBalancingID LEFT OUTER JOIN
      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID
WHERE OperKind = 136
UNION ALL
SELECT  OperKind, N'انبارگردانی' AS OperName, NULL AS GCreatedBy, dbo.DateMDToSHD(RS.DateRegister) AS CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo, sr.Varede, sr.Sadere,
	StoreWieldNo AS OperNo, sr.GInvID, sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, StoreWieldNumber AS AtfNo, sr.GSecUnitID, SU.SecUnitName,
	CASE WHEN sr.Varede > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitVarede, CASE WHEN sr.Sadere > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitSadere, '' AS OperDesc
FROM  dbo.[Serial] AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID INNER JOIN
      dbo.StoreWield AS RS ON sr.GOperID = RS.GStoreWieldID LEFT OUTER JOIN
      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID
WHERE OperKind = 139
UNION ALL
SELECT  OperKind, N'انتقال بین انبارها' AS OperName, GCreatedBy, CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo, sr.Varede, sr.Sadere,
	TransferNo AS OperNo, sr.GInvID, sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, AtfNo, sr.GSecUnitID, SU.SecUnitName,
	CASE WHEN sr.Varede > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitVarede, CASE WHEN sr.Sadere > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitSadere, RS.[Description] AS OperDesc
FROM  dbo.[Serial] AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID INNER JOIN
      dbo.tblTransfer AS RS ON sr.GOperID = RS.GTransferID LEFT OUTER JOIN
      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID
WHERE OperKind = 135
UNION ALL
SELECT  sr.OperKind, N'مونتاژ و برش' AS OperName, CreatedBy, CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo, sr.Varede, sr.Sadere,
	KalaAssemblyNo AS OperNo, sr.GInvID, sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, '' AS AtfNo, sr.GSecUnitID, SU.SecUnitName,
	CASE WHEN sr.Varede > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitVarede, CASE WHEN sr.Sadere > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitSadere, [KalaAssemblyDescription] AS OperDesc
FROM  dbo.[Serial] AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID INNER JOIN
      dbo.KalaAssembly AS RS ON sr.GOperID = RS.GKalaAssemblyID LEFT OUTER JOIN
      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID
WHERE sr.OperKind = 140
UNION ALL
SELECT  sr.OperKind, N'مونتاژ و دمونتاژ' AS OperName, CreatedBy, CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo, sr.Varede, sr.Sadere, MontajNo AS OperNo, sr.GInvID,
    sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, '' AS AtfNo, sr.GSecUnitID, SU.SecUnitName, CASE WHEN sr.Varede > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitVarede,
    CASE WHEN sr.Sadere > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitSadere, [MontajDescription] AS OperDesc
FROM  dbo.[Serial] AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID INNER JOIN
      dbo.Montaj AS RS ON sr.GOperID = RS.GMontajID LEFT OUTER JOIN
      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID
WHERE sr.OperKind = 141
UNION ALL
SELECT  OperKind, N'ارسال به پیمانکار' AS OperName, NULL AS GCreatedBy, ShpMc.ShippingToMCDate AS CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo, sr.Varede, sr.Sadere,
	ShippingToMCNo AS OperNo, sr.GInvID, sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, '' AS AtfNo, sr.GSecUnitID, SU.SecUnitName,
	CASE WHEN sr.Varede > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitVarede, CASE WHEN sr.Sadere > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitSadere, SDescription AS OperDesc
FROM  dbo.[Serial] AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID INNER JOIN
      dbo.View_ShippingToMC AS ShpMc ON sr.GOperID = ShpMc.GShippingToMCID LEFT OUTER JOIN
      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID
WHERE OperKind = 142
UNION ALL
SELECT  OperKind, N'دریافت از پیمانکار' AS OperName, NULL AS GCreatedBy, ShpMc.ReceiveFromMCDate AS CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo, sr.Varede, sr.Sadere,
	ReceiveFromMCNo AS OperNo, sr.GInvID, sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, '' AS AtfNo, sr.GSecUnitID, SU.SecUnitName,
	CASE WHEN sr.Varede > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitVarede, CASE WHEN sr.Sadere > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitSadere, SDescription AS OperDesc
FROM  dbo.[Serial] AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID INNER JOIN
      dbo.View_ReceiveFromMC AS ShpMc ON sr.GOperID = ShpMc.GReceiveFromMCID LEFT OUTER JOIN
      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID
WHERE OperKind = 143
UNION ALL
SELECT  OperKind, N'تولید' AS OperName, NULL AS GCreatedBy, dbo.DateMDToSHD(Pr.ProductionDate) AS CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo, sr.Varede, sr.Sadere,
	ProductionNo AS OperNo, sr.GInvID, sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, '' AS AtfNo, sr.GSecUnitID, SU.SecUnitName,
	CASE WHEN sr.Varede > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitVarede, CASE WHEN sr.Sadere > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitSadere, pDesc AS OperDesc
FROM  dbo.[Serial] AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID INNER JOIN
      dbo.Production AS pr ON sr.GOperID = Pr.GProductionId LEFT OUTER JOIN
      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID
WHERE OperKind = 150
UNION ALL
SELECT  OperKind, N'تکمیل محصول' AS OperName, NULL AS GCreatedBy, dbo.DateMDToSHD(Pr.PinpProductDate) AS CreatedDate, InvCode, InvName, sr.FinancialYear, sr.OperationDate, sr.SerialNo, sr.Varede, sr.Sadere,
	PinpProductNo AS OperNo, sr.GInvID, sr.GKalaSerialId, sr.GOperID, sr.SerialID, sr.GSerialID, '' AS AtfNo, sr.GSecUnitID, SU.SecUnitName,
	CASE WHEN sr.Varede > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitVarede, CASE WHEN sr.Sadere > 0 THEN sr.SecUnitQuantity ELSE 0 END AS SecUnitSadere, pDesc AS OperDesc
FROM  dbo.[Serial] AS sr INNER JOIN dbo.tblInv AS Inv ON sr.GInvID = Inv.GInvID INNER JOIN
      dbo.PinpProduct AS pr ON sr.GOperID = Pr.GPinpProductID LEFT OUTER JOIN
      dbo.tblSecondaryUnits AS SU ON sr.GSecUnitID = SU.GSecUnitID
WHERE OperKind = 151";
            ExecuteCommand(sql);

            // Adds one serial row with a GSerialID generated by NEWID and returns that id as a
            // one-row, one-column result set named GSerialID. With SET NOCOUNT ON no row-count
            // messages precede it. Quantity is not in the column list, so it takes its default.
            sql = @"ALTER PROCEDURE [dbo].[usp_SerialInsert] (
	@OperKind tinyint,
	@GOperID uniqueidentifier,
	@SerialNo nvarchar(50),
	@OperationDate nvarchar(10),
	@Varede decimal(20, 8),
	@Sadere decimal(20, 8),
	@GKalaSerialId uniqueidentifier,
	@GSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
	@GInvID uniqueidentifier,
    @FinancialYear int
)
AS
SET NOCOUNT ON
DECLARE @GSerialID uniqueidentifier
SET @GSerialID = NEWID()
INSERT INTO [Serial] (
	[GSerialID],
	[OperKind],
	[GOperID],
	[SerialNo],
	[GSecUnitID],
	[SecUnitQuantity],
	[OperationDate],
	[Varede],
	[Sadere],
	[GKalaSerialId],
	[GInvID],
    [FinancialYear]
) VALUES (
	@GSerialID,
	@OperKind,
	@GOperID,
	@SerialNo,
	@GSecUnitID,
	@SecUnitQuantity,
	@OperationDate,
	@Varede,
	@Sadere,
	@GKalaSerialId,
	@GInvID,
    @FinancialYear
)
SELECT @GSerialID AS GSerialID";
            ExecuteCommand(sql);

        }

        /// <summary>
        /// Creates KalaSerial, the register of serial numbers per good, and fills it from existing
        /// Serial data. It then enforces unique serial numbers and builds View_KalaSerial over the
        /// table. The backfill reads Serial columns that the Serial method later drops.
        /// </summary>
        private void KalaSerial()
        {
            // GKalaSerialID is the clustered primary key; KalaSerialID is only an identity
            // counter. Every text column except SerialNo's length is fixed NOT NULL, so inserts
            // must supply a value for each.
            var sql = @"CREATE TABLE [dbo].[KalaSerial](
	[KalaSerialID] [int] IDENTITY(1,1) NOT NULL,
	[GKalaSerialID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GKalaID] [uniqueidentifier] NOT NULL,
	[OperKind] [tinyint] NOT NULL,
	[GOperID] [uniqueidentifier] NULL,
	[SerialNo] [nvarchar](50) NOT NULL,
	[Quantity] [decimal](18, 4) NOT NULL,
	[GSecUnitID] [uniqueidentifier] NULL,
	[SecUnitQuantity] [decimal](18, 4) NOT NULL,
	[SerialDate] [nvarchar](10) NOT NULL,
	[Description] [nvarchar](250) NOT NULL,
	[ExpDate] [nvarchar](10) NOT NULL,
	[WarrantyDate] [nvarchar](10) NOT NULL,
	[GCreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [nvarchar](10) NOT NULL,
 CONSTRAINT [PK_KalaSerial] PRIMARY KEY CLUSTERED
(
	[GKalaSerialID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";


            // A successful CREATE means the table is new, so it gets its default and its data.
            // When the table already exists, only GCreatedBy is set to NOT NULL.
            if (ExecuteCommand(sql))
            {
                // Added before the INSERT below because that INSERT omits GKalaSerialID and relies
                // on this NEWID default.
                sql = @"ALTER TABLE [dbo].[KalaSerial] ADD  CONSTRAINT [DF_KalaSerial_GKalaSerialID]  DEFAULT (NEWID()) FOR [GKalaSerialID]";

                ExecuteCommand(sql);

                // Copies only rows whose SanadKala entry has Varede > 0, and uses OperDate for
                // both SerialDate and CreatedDate. GCreatedBy comes from the user with uID
                // 'admin'. If no such user exists, the value is NULL and the NOT NULL column
                // rejects the whole INSERT. If more than one exists, the subquery itself raises an
                // error.
                sql = @"INSERT INTO KalaSerial (GKalaID, OperKind, GOperID, SerialNo, Quantity, GSecUnitID, SecUnitQuantity,
						SerialDate, Description, ExpDate, WarrantyDate, GCreatedBy, CreatedDate)
SELECT  sk.GKalaID, sk.OperKind, sk.GOperID, SerialNo, Quantity, GSecUnitID, SecUnitQuantity,
		sk.OperDate, [Description], '' AS ExpDate, '' AS WarrantyDate, (SELECT GuCode FROM TUA_User WHERE uID = 'admin'), sk.OperDate
FROM Serial INNER JOIN SanadKala AS sk ON Serial.GSanadKalaID = sk.GSanadKalaID
WHERE sk.Varede > 0";
                ExecuteCommand(sql);
            }
            else
            {
                sql = @"ALTER TABLE [dbo].[KalaSerial] ALTER COLUMN [GCreatedBy] [uniqueidentifier] NOT NULL";
                ExecuteCommand(sql);
            }

            // Makes a serial number unique across all goods, not per good. If the table already
            // holds a repeated SerialNo, for example from the backfill above, the index is not
            // created. Once it exists, later duplicate inserts raise an error because
            // IGNORE_DUP_KEY is OFF.
            sql = @"CREATE UNIQUE NONCLUSTERED INDEX IX_KalaSerial ON dbo.KalaSerial
	(
	SerialNo
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sql);

            // Creates the view with an early body so that the ALTER below applies the final one
            // whether or not the view already existed.
            sql = @"CREATE VIEW [dbo].[View_KalaSerial]
AS
SELECT  ks.KalaSerialID, ks.GKalaSerialID, ks.GKalaID, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.FaniNo,
    Kl.PeygiriNo, ks.OperKind, Op.Title AS OperName, ks.GOperID,  ks.SerialNo, ks.Quantity,
    ks.GSecUnitID, dbo.tblSecondaryUnits.SecUnitName, ks.SecUnitQuantity, ks.[Description]
FROM dbo.KalaSerial AS ks INNER JOIN dbo.tblKala AS Kl ON Kl.GKalaID = ks.GKalaID INNER JOIN
	OperKind AS Op ON ks.OperKind = Op.Code LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON ks.GSecUnitID = dbo.tblSecondaryUnits.GSecUnitID";
            ExecuteCommand(sql);

            // Adds the dates and the creator's name. The inner join to TUA_User hides serials
            // whose GCreatedBy has no user row. Because OperKind is now a left join, serials with
            // an unknown kind still appear, with OperName NULL.
            sql = @"ALTER VIEW [dbo].[View_KalaSerial]
AS
SELECT ks.KalaSerialID, ks.GKalaSerialID, ks.GKalaID, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.FaniNo, Kl.PeygiriNo, ks.OperKind, Op.Title AS OperName,
    ks.GOperID, ks.SerialNo, ks.Quantity, ks.GSecUnitID, dbo.tblSecondaryUnits.SecUnitName, ks.SecUnitQuantity, ks.Description, ks.SerialDate,
    ks.ExpDate, ks.WarrantyDate, ks.GCreatedBy, ks.CreatedDate, dbo.TUA_User.uName AS CreatedByName
FROM  dbo.KalaSerial AS ks INNER JOIN
    dbo.tblKala AS Kl ON Kl.GKalaID = ks.GKalaID INNER JOIN
    dbo.TUA_User ON ks.GCreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
    dbo.OperKind AS Op ON ks.OperKind = Op.Code LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON ks.GSecUnitID = dbo.tblSecondaryUnits.GSecUnitID";
            ExecuteCommand(sql);
        }
    }
}
