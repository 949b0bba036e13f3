/*
 * Applies a fixed series of schema and data changes for stock checks, one private method per
 * table, each sending its SQL statements in order through ExecuteCommand. A stock check header in
 * StoreWield owns warehouse rows (StoreWieldDetailInv), which own item rows
 * (StoreWieldDetailKala), which in turn own counts and serials. The new GStoreWieldID columns are
 * copied down that chain with UPDATE ... FROM joins, so StoreWieldDetailKala must be filled before
 * StoreWieldCounting and StoreWieldSerial copy from it. Procedures that may not exist yet are
 * first created with a trivial body and then altered, so the full body is always applied by ALTER.
 */
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Adds the sent-status, offline and description columns to stock check headers and fills
        /// Financialyear. It then redefines the view and the insert, update and list procedures so
        /// they carry the new columns.
        /// </summary>
        private void StoreWield()
        {
            // Financialyear becomes the first four characters of what dbo.DateMDToSHD2 returns for
            // DateRegister. The list procedure below compares the same expression, so a row
            // matches a year filter whether its stored value or its date is used.
            string xSql = @"UPDATE dbo.StoreWield SET Financialyear = SUBSTRING(dbo.DateMDToSHD2(DateRegister), 1, 4)";
            ExecuteCommand(xSql);

            // NOT NULL with a DEFAULT lets the column be added to a table that already has rows,
            // and every existing row gets 0.
            xSql = @"ALTER TABLE dbo.StoreWield ADD SentStatusCode int NOT NULL CONSTRAINT DF_StoreWield_SentStatusCode DEFAULT 0";
            ExecuteCommand(xSql);

            xSql = @"ALTER TABLE dbo.StoreWield ADD IsOffline bit NOT NULL CONSTRAINT DF_StoreWield_IsOffline DEFAULT 0";
            ExecuteCommand(xSql);

            xSql = @"ALTER TABLE dbo.StoreWield ADD StoreWieldDesc nvarchar(200) NULL";
            ExecuteCommand(xSql);

            // LEFT joins keep stock checks whose type or counting type has no matching row; those
            // checks still appear in the view, with NULL titles.
            xSql = @"ALTER VIEW [dbo].[View_StoreWield]
AS
SELECT sw.Financialyear, dbo.DateMDToSHD2(Sw.DateRegister) AS ShamsiDateRegister, Sw.StoreWieldNo, Sw.DateRegister,
	Sw.StoreWieldNumber, Sw.GCompanyID, Sw.GStoreWieldID, Sw.GStoreWieldTypeCode, Sw.GSanadID, Sw.StoreWieldID,
	CT.CountingTypeTitle, Swt.StoreWieldTypeTitle, CT.CountingTypeCode, Swt.StoreWieldTypeCode, Sw.SentStatusCode, StoreWieldDesc
FROM dbo.StoreWield AS Sw LEFT OUTER JOIN
    dbo.StoreWieldType AS Swt ON Sw.GStoreWieldTypeCode = Swt.GStoreWieldTypeCode LEFT OUTER JOIN
    dbo.CountingType AS CT ON Sw.CountingTypeCode = CT.CountingTypeCode";
            ExecuteCommand(xSql);

            // SentStatusCode is not a parameter, so every new row starts at 0. IsOffline and
            // StoreWieldDesc have defaults, so callers that pass only the older parameters still
            // work. The caller supplies the key and gets it back as a one-row result.
            xSql = @"ALTER PROCEDURE [dbo].[usp_StoreWieldInsert]
(
    @GStoreWieldID uniqueidentifier,
    @StoreWieldNo nvarchar(50),
    @DateRegister datetime,
    @StoreWieldNumber nvarchar(50),
    @GCompanyID uniqueidentifier,
    @GStoreWieldTypeCode uniqueidentifier,
    @GSanadID uniqueidentifier,
    @CountingTypeCode tinyint,
    @Financialyear int,
    @IsOffline bit = 0,
    @StoreWieldDesc nvarchar(200) = NULL
)
AS
SET NOCOUNT ON
INSERT INTO [StoreWield] (
    [GStoreWieldID],
    [StoreWieldNo],
    [DateRegister],
    [StoreWieldNumber],
    [GCompanyID],
    [GStoreWieldTypeCode],
    [GSanadID],
    [CountingTypeCode],
    [Financialyear],
    [SentStatusCode],
    [IsOffline],
    [StoreWieldDesc]
) VALUES (
    @GStoreWieldID,
    @StoreWieldNo,
    @DateRegister,
    @StoreWieldNumber,
    @GCompanyID,
    @GStoreWieldTypeCode,
    @GSanadID,
    @CountingTypeCode,
    @Financialyear,
    0,
    @IsOffline,
    @StoreWieldDesc
)
SELECT @GStoreWieldID AS GStoreWieldID";
            ExecuteCommand(xSql);

            // Every update writes SentStatusCode back to 0, the same value a new row gets.
            // IsOffline and Financialyear are left as they are.
            xSql = @"ALTER PROCEDURE [dbo].[usp_StoreWieldUpdate]
(
    @StoreWieldNo nvarchar(50),
    @DateRegister datetime,
    @StoreWieldNumber nvarchar(50),
    @GCompanyID uniqueidentifier,
    @GStoreWieldID uniqueidentifier,
    @GStoreWieldTypeCode uniqueidentifier,
    @GSanadID uniqueidentifier,
    @CountingTypeCode tinyint,
    @StoreWieldDesc nvarchar(200) = NULL
)
AS
SET NOCOUNT ON
UPDATE
    [StoreWield]
SET
    [StoreWieldNo] = @StoreWieldNo,
    [DateRegister] = @DateRegister,
    [StoreWieldNumber] = @StoreWieldNumber,
    [GCompanyID] = @GCompanyID,
    [GStoreWieldTypeCode] = @GStoreWieldTypeCode,
    [GSanadID] = @GSanadID,
    [CountingTypeCode] = @CountingTypeCode,
    [SentStatusCode] = 0,
    [StoreWieldDesc] = @StoreWieldDesc
WHERE
    [GStoreWieldID] = @GStoreWieldID";
            ExecuteCommand(xSql);

            // The inner joins to StoreWieldDetailInv and InvUser return only stock checks that
            // have at least one warehouse row whose GInvID appears in InvUser for @GuCode. DISTINCT folds the
            // repeated headers those joins produce when a check has several such rows. A
            // @FinancialYear of 0 returns every year, and the highest StoreWieldNumber comes
            // first, ordered by its nvarchar value.
            xSql = @"ALTER PROCEDURE [dbo].[usp_StoreWieldSelectAll]
(
    @GuCode uniqueidentifier,
    @FinancialYear int
)
AS
SET NOCOUNT ON
SELECT DISTINCT dbo.View_StoreWield.*
FROM dbo.View_StoreWield INNER JOIN dbo.StoreWieldDetailInv ON dbo.View_StoreWield.GStoreWieldID = dbo.StoreWieldDetailInv.GStoreWieldID INNER JOIN
     dbo.InvUser ON dbo.StoreWieldDetailInv.GInvID = dbo.InvUser.GInvID
WHERE dbo.InvUser.GuCode = @GuCode AND (FinancialYear = @FinancialYear OR @FinancialYear = 0 OR SUBSTRING(dbo.DateMDToSHD2(DateRegister), 1, 4) = @FinancialYear)
ORDER BY View_StoreWield.StoreWieldNumber DESC";
            ExecuteCommand(xSql);
        }

        /// <summary>
        /// Removes the integer link columns from warehouse rows, leaving them tied to their check
        /// and warehouse only by GStoreWieldID and GInvID. It then redefines the insert and delete
        /// procedures on those keys.
        /// </summary>
        private void StoreWieldDetailInv()
        {
            string xSql = @"ALTER TABLE dbo.StoreWieldDetailInv DROP COLUMN InvID, StoreWieldID";
            ExecuteCommand(xSql);

            // The caller supplies all four keys; unlike the item insert, no result set is
            // returned.
            xSql = @"ALTER PROCEDURE [dbo].[usp_StoreWieldDetailInvInsert]
(
	@GStoreWieldDetailInvID uniqueidentifier,
	@GCompanyID uniqueidentifier,
	@GStoreWieldID uniqueidentifier,
	@GInvID uniqueidentifier
)
AS
SET NOCOUNT ON
INSERT INTO [StoreWieldDetailInv]
(
	[GStoreWieldDetailInvID],
	[GCompanyID],
	[GStoreWieldID],
	[GInvID]
) VALUES (
	@GStoreWieldDetailInvID,
	@GCompanyID,
	@GStoreWieldID,
	@GInvID
)";
            ExecuteCommand(xSql);

            // Deletes every warehouse row of one stock check; item, count and serial rows are not
            // touched here.
            xSql = @"ALTER PROCEDURE [dbo].[usp_StoreWieldDetailInvDeleteByGStoreWieldID]
(
	@GStoreWieldID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM [StoreWieldDetailInv] WHERE [GStoreWieldID] = @GStoreWieldID";
            ExecuteCommand(xSql);
        }

        /// <summary>
        /// Reshapes item rows in order: it drops the foreign key, then the old columns, adds the
        /// check link and the order and tracking numbers, adds a unique index over them, and
        /// backfills the new columns.
        /// </summary>
        private void StoreWieldDetailKala()
        {
            // The constraint is removed before the column drop below, since SQL Server refuses to
            // drop a column that a constraint still references.
            string xSql = @"ALTER TABLE dbo.StoreWieldDetailKala DROP CONSTRAINT FK_StoreWieldDetailKala_StoreWieldDetailInv";
            ExecuteCommand(xSql);

            xSql = @"ALTER TABLE dbo.StoreWieldDetailKala DROP COLUMN KalaID, StoreWieldDetailInvID";
            ExecuteCommand(xSql);

            xSql = @"ALTER TABLE dbo.StoreWieldDetailKala ADD GStoreWieldID uniqueidentifier NULL";
            ExecuteCommand(xSql);

            xSql = @"ALTER TABLE dbo.StoreWieldDetailKala ADD
	SefareshNo nvarchar(20) NULL,
	RadyabiNo nvarchar(20) NULL";
            ExecuteCommand(xSql);

            // IGNORE_DUP_KEY = ON makes an insert of an existing item, warehouse row, tracking
            // number and order number combination discard that row with a warning instead of
            // failing the statement. Repeated inserts through usp_StoreWieldDetailKalaInsert
            // therefore keep one row per key.
            xSql = @"CREATE UNIQUE NONCLUSTERED INDEX IX_StoreWieldDetailKala ON dbo.StoreWieldDetailKala
	(
	GKalaID,
	GStoreWieldDetailInvID,
	RadyabiNo,
	SefareshNo
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(xSql);

            // Rows that existed before the columns were added hold NULL in both columns, so both
            // become empty strings. The count query joins on SefareshNo and RadyabiNo with =,
            // which never matches NULL; without this step, these rows would get no price and no
            // stock amount.
            xSql = @"UPDATE dbo.StoreWieldDetailKala SET RadyabiNo = '', SefareshNo = '' WHERE RadyabiNo IS NULL";
            ExecuteCommand(xSql);

            // Copies the check id from the parent warehouse row. Item rows whose
            // GStoreWieldDetailInvID matches no warehouse row keep NULL, and only NULL rows are
            // touched, so a second run leaves filled rows alone.
            xSql = @"UPDATE dbo.StoreWieldDetailKala SET GStoreWieldID = dbo.StoreWieldDetailInv.GStoreWieldID
FROM   dbo.StoreWieldDetailKala INNER JOIN dbo.StoreWieldDetailInv ON dbo.StoreWieldDetailKala.GStoreWieldDetailInvID = dbo.StoreWieldDetailInv.GStoreWieldDetailInvID
WHERE StoreWieldDetailKala.GStoreWieldID IS NULL";
            ExecuteCommand(xSql);

            // Order and tracking numbers default to empty strings rather than NULL, matching the
            // backfill above and the equality joins that read them.
            xSql = @"ALTER PROCEDURE [dbo].[usp_StoreWieldDetailKalaInsert]
(
    @GStoreWieldDetailKalaID uniqueidentifier,
    @GCompanyID uniqueidentifier,
    @GStoreWieldID uniqueidentifier,
    @GStoreWieldDetailInvID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @GInvID uniqueidentifier,
    @GKalaSecUnitID uniqueidentifier,
    @SefareshNo nvarchar(20) = '',
	@RadyabiNo nvarchar(20) = ''
)
AS
SET NOCOUNT ON
INSERT INTO [StoreWieldDetailKala]
(
    [GStoreWieldDetailKalaID],
    [GCompanyID],
    [GStoreWieldDetailInvID],
    [GStoreWieldID],
    [GKalaID],
    [GInvID],
    [GKalaSecUnitID],
    [SefareshNo],
	[RadyabiNo]
) VALUES (
    @GStoreWieldDetailKalaID,
    @GCompanyID,
    @GStoreWieldDetailInvID,
    @GStoreWieldID,
    @GKalaID,
    @GInvID,
    @GKalaSecUnitID,
    @SefareshNo,
	@RadyabiNo
)
SELECT @GStoreWieldDetailKalaID AS GStoreWieldDetailKalaID";
            ExecuteCommand(xSql);

            // OUTER APPLY with TOP 1 attaches at most one barcode per item. An item with several
            // barcodes still yields one row, and an item without barcodes yields NULL. With no
            // ORDER BY, which barcode comes back is not fixed. The inner join to tblKala leaves
            // out rows whose item is missing.
            xSql = @"ALTER PROCEDURE [dbo].[usp_StoreWieldDetailKalaSelectByGStoreWieldDetailInvID]
(
	@GStoreWieldDetailInvID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Swdk.StoreWieldDetailKalaID, Swdk.GStoreWieldDetailKalaID, Swdk.GKalaID, Swdk.GStoreWieldDetailInvID, Kl.KalaNo, Kl.KalaName, Kl.vahed1,
    Swdi.GInvID, Kl.FaniNo, Kl.PeygiriNo, Kl.KalaStatus, Kl.SCALE, Kl.KalaDesc, Kl.KalaDesc2, Kl.KalaDesc3, Kl.KalaDesc4, Kl.IranCode, Klb.Barcode,
    Swdk.GCompanyID, Swdk.GKalaSecUnitID, Su.SecUnitName, Su.SecUnitAmt, Su.MainUnitAmt, Swdk.GStoreWieldID, Swdk.SefareshNo, Swdk.RadyabiNo
FROM  dbo.StoreWieldDetailKala AS Swdk INNER JOIN dbo.tblKala AS Kl ON Swdk.GKalaID = Kl.GKalaID INNER JOIN
      dbo.StoreWieldDetailInv AS Swdi ON Swdk.GStoreWieldDetailInvID = Swdi.GStoreWieldDetailInvID LEFT OUTER JOIN
      dbo.tblSecondaryUnits AS Su ON Swdk.GKalaSecUnitID = Su.GSecUnitID OUTER APPLY
	  (SELECT TOP 1 Barcode FROM dbo.KalaBarcode WHERE GKalaID = Kl.GKalaId) AS Klb
WHERE Swdi.[GStoreWieldDetailInvID] = @GStoreWieldDetailInvID";
            ExecuteCommand(xSql);

            // Created with a trivial body so that the ALTER below always has a procedure to
            // replace.
            xSql = @"CREATE PROCEDURE [dbo].[usp_StoreWieldDetailKalaSelectByGStoreWieldID]
(
	@GStoreWieldID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM  dbo.StoreWieldDetailKala";
            ExecuteCommand(xSql);

            // Returns the same columns as the query by warehouse row, but filters on the parent
            // warehouse row's GStoreWieldID. An item row is therefore found even while its own
            // GStoreWieldID is still NULL.
            xSql = @"ALTER PROCEDURE [dbo].[usp_StoreWieldDetailKalaSelectByGStoreWieldID]
(
	@GStoreWieldID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Swdk.StoreWieldDetailKalaID, Swdk.GStoreWieldDetailKalaID, Swdk.GKalaID, Swdk.GStoreWieldDetailInvID, Kl.KalaNo, Kl.KalaName, Kl.vahed1,
    Swdi.GInvID, Kl.FaniNo, Kl.PeygiriNo, Kl.KalaStatus, Kl.SCALE, Kl.KalaDesc, Kl.KalaDesc2, Kl.KalaDesc3, Kl.KalaDesc4, Kl.IranCode, Klb.Barcode,
    Swdk.GCompanyID, Swdk.GKalaSecUnitID, Su.SecUnitName, Su.SecUnitAmt, Su.MainUnitAmt, Swdk.GStoreWieldID, Swdk.SefareshNo, Swdk.RadyabiNo
FROM  dbo.StoreWieldDetailKala AS Swdk INNER JOIN dbo.tblKala AS Kl ON Swdk.GKalaID = Kl.GKalaID INNER JOIN
      dbo.StoreWieldDetailInv AS Swdi ON Swdk.GStoreWieldDetailInvID = Swdi.GStoreWieldDetailInvID LEFT OUTER JOIN
      dbo.tblSecondaryUnits AS Su ON Swdk.GKalaSecUnitID = Su.GSecUnitID OUTER APPLY
	  (SELECT TOP 1 Barcode FROM dbo.KalaBarcode WHERE GKalaID = Kl.GKalaId) AS Klb
WHERE Swdi.[GStoreWieldID] = @GStoreWieldID";
            ExecuteCommand(xSql);
        }

        /// <summary>
        /// Adds order and tracking numbers and the check link to counts, widens the quantity
        /// columns, drops the old integer links and backfills the check id. It then redefines the
        /// insert, spreadsheet import and listing procedures.
        /// </summary>
        private void StoreWieldCounting()
        {
            string xSql = @"ALTER TABLE dbo.StoreWieldCounting ADD
	SefareshNo nvarchar(20) NULL,
	RadyabiNo nvarchar(20) NULL";
            ExecuteCommand(xSql);

            // decimal(20, 8) holds 12 digits before the point and 8 after, for example
            // 123456789012.12345678. The insert procedure declares its quantities with the same
            // type, so values reach the table unrounded.
            xSql = @"ALTER TABLE StoreWieldCounting ALTER COLUMN Counting1 decimal(20, 8)
ALTER TABLE StoreWieldCounting ALTER COLUMN Counting2 decimal(20, 8)
ALTER TABLE StoreWieldCounting ALTER COLUMN Counting3 decimal(20, 8)
ALTER TABLE StoreWieldCounting ALTER COLUMN AmountDisparity decimal(20, 8)
ALTER TABLE StoreWieldCounting ALTER COLUMN SecUnitQuantity1 decimal(20, 8)
ALTER TABLE StoreWieldCounting ALTER COLUMN SecUnitQuantity2 decimal(20, 8)
ALTER TABLE StoreWieldCounting ALTER COLUMN SecUnitQuantity3 decimal(20, 8)";
            ExecuteCommand(xSql);

            // From here on, counts reach their item row only through GStoreWieldDetailKalaID.
            xSql = @"ALTER TABLE dbo.StoreWieldCounting DROP COLUMN StoreWieldDetailKalaID, StockInventoryBalancingID";
            ExecuteCommand(xSql);

            xSql = @"ALTER TABLE dbo.StoreWieldCounting ADD GStoreWieldID uniqueidentifier NULL";
            ExecuteCommand(xSql);

            // Reads the GStoreWieldID that StoreWieldDetailKala filled; if that step has not run,
            // counts receive NULL. Every count with a matching item row is overwritten, not only
            // NULL ones.
            xSql = @"UPDATE dbo.StoreWieldCounting SET GStoreWieldID = dbo.StoreWieldDetailKala.GStoreWieldID
FROM   dbo.StoreWieldCounting INNER JOIN dbo.StoreWieldDetailKala ON dbo.StoreWieldCounting.GStoreWieldDetailKalaID = dbo.StoreWieldDetailKala.GStoreWieldDetailKalaID";
            ExecuteCommand(xSql);

            // Unlike the other insert procedures, this one makes the key itself with NEWID() and
            // returns it as a one-row result, so callers must read it from that result.
            xSql = @"ALTER PROCEDURE [dbo].[usp_StoreWieldCountingInsert]
(
    @Counting1 decimal(20, 8),
    @Counting2 decimal(20, 8),
    @Counting3 decimal(20, 8),
    @AmountDisparity decimal(20, 8),
    @GCompanyID uniqueidentifier,
    @GStoreWieldDetailKalaID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @GInvID uniqueidentifier,
    @GKalaSecUnitID uniqueidentifier,
    @SecUnitQuantity1 decimal(20, 8),
    @SecUnitQuantity2 decimal(20, 8),
    @SecUnitQuantity3 decimal(20, 8),
    @SefareshNo nvarchar(20),
    @RadyabiNo nvarchar(20),
    @GStoreWieldID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GStoreWieldCountingID uniqueidentifier
SET @GStoreWieldCountingID = NEWID()
INSERT INTO [StoreWieldCounting] (
    [Counting1],
    [Counting2],
    [Counting3],
    [AmountDisparity],
    [GStoreWieldCountingID],
    [GCompanyID],
    [GStoreWieldDetailKalaID],
    [GKalaID],
    [GInvID],
    [GKalaSecUnitID],
    [SecUnitQuantity1],
    [SecUnitQuantity2],
    [SecUnitQuantity3],
    [SefareshNo],
    [RadyabiNo],
    [GStoreWieldID]
) VALUES (
    @Counting1,
    @Counting2,
    @Counting3,
    @AmountDisparity,
    @GStoreWieldCountingID,
    @GCompanyID,
    @GStoreWieldDetailKalaID,
    @GKalaID,
    @GInvID,
    @GKalaSecUnitID,
    @SecUnitQuantity1,
    @SecUnitQuantity2,
    @SecUnitQuantity3,
    @SefareshNo,
    @RadyabiNo,
    @GStoreWieldID
)
SELECT @GStoreWieldCountingID AS GStoreWieldCountingID";
            ExecuteCommand(xSql);

            // Created with a trivial body so that the ALTER below always has a procedure to
            // replace.
            xSql = @"CREATE PROCEDURE dbo.usp_StoreWieldCountingExcel
AS
SELECT TOP 1 1 FROM StoreWieldCounting";
            ExecuteCommand(xSql);

            // Replaces counts with imported sheet rows. It first deletes every existing count for
            // an item row present in StoreWieldCountingExcel, then inserts one row per item row,
            // item and warehouse with the three sheet columns summed. For example, sheet rows with
            // first counts 3 and 5 for one item row give Counting1 = 8, and SUM skips NULL cells.
            // Disparity and secondary quantities start at 0, with a NULL secondary unit. The
            // closing UPDATE gives the new rows, inserted without a check id, the GStoreWieldID of
            // their item row.
            xSql = @"ALTER PROCEDURE [dbo].[usp_StoreWieldCountingExcel]
AS
BEGIN
	DELETE FROM StoreWieldCounting
	WHERE GStoreWieldDetailKalaID IN (SELECT GStoreWieldDetailKalaID FROM StoreWieldCountingExcel)
	INSERT INTO [dbo].[StoreWieldCounting]
		([Counting1]
		,[Counting2]
		,[Counting3]
		,[AmountDisparity]
		,[GStoreWieldDetailKalaID]
		,[GKalaID]
		,[GInvID]
		,[GKalaSecUnitID]
		,[SecUnitQuantity1]
		,[SecUnitQuantity2]
		,[SecUnitQuantity3])
	SELECT SUM([شمارش اول]) AS [Counting1]
		,SUM([شمارش دوم]) AS [Counting2]
		,SUM([شمارش سوم]) AS [Counting3]
		,0 AS [AmountDisparity]
		,[GStoreWieldDetailKalaID]
		,[GKalaID]
		,[GInvID]
		,NULL AS [GKalaSecUnitID]
		,0 [SecUnitQuantity1]
		,0 [SecUnitQuantity2]
		,0 [SecUnitQuantity3]
	FROM [StoreWieldCountingExcel]
	GROUP BY [GStoreWieldDetailKalaID], [GKalaID], [GInvID]
    UPDATE dbo.StoreWieldCounting SET GStoreWieldID = dbo.StoreWieldDetailKala.GStoreWieldID
    FROM   dbo.StoreWieldCounting INNER JOIN dbo.StoreWieldDetailKala ON dbo.StoreWieldCounting.GStoreWieldDetailKalaID = dbo.StoreWieldDetailKala.GStoreWieldDetailKalaID
    WHERE StoreWieldCounting.GStoreWieldID IS NULL
END";
            ExecuteCommand(xSql);

            // Created with a trivial body so that the ALTER below always has a procedure to
            // replace.
            xSql = @"CREATE PROCEDURE dbo.usp_StoreWieldCountingSelectByGStoreWieldDetailInvID
AS
SELECT TOP 1 1 FROM StoreWieldCounting";
            ExecuteCommand(xSql);

            // Lists one warehouse row's items with their counts and book stock. #SanadKala sums
            // Varede minus Sadere per warehouse, item, order and tracking number up to @OperDate
            // within @FinancialYear. Movements of OperKind 139 count only when they belong to an
            // operation other than @GOperID. For example, 10 in and 3 out from ordinary operations
            // plus 2 in from another kind-139 operation give Amount 9. Uncounted items keep NULL
            // counts. TotalPrice is 0 when no SanadKala row of this check matches, and Amount is
            // NULL when the item has no movements.
            xSql = @"ALTER PROCEDURE [dbo].[usp_StoreWieldCountingSelectByGStoreWieldDetailInvID]
(
	@GStoreWieldDetailInvID uniqueidentifier,
	@GOperID uniqueidentifier,
	@GInvID uniqueidentifier,
	@OperDate nvarchar(10),
	@FinancialYear int
)
AS
BEGIN
	SELECT GInvID, GKalaID, SefareshNo, RadyabiNo, SUM(Amount) AS Amount INTO #SanadKala FROM
	(
		SELECT GInvID, GKalaID, SefareshNo, RadyabiNo, SUM(Varede) - SUM(Sadere) AS Amount
		FROM   dbo.View_SanadKala
		WHERE  GInvID = @GInvID AND OperKind <> 139 AND OperDate <= @OperDate AND FinancialYear = @FinancialYear
		GROUP BY GInvID, GKalaID, SefareshNo, RadyabiNo
		UNION ALL
		SELECT GInvID, GKalaID, SefareshNo, RadyabiNo, SUM(Varede) - SUM(Sadere) AS Amount
		FROM   dbo.View_SanadKala
		WHERE  GInvID = @GInvID AND OperKind = 139 AND GOperID <> @GOperID AND OperDate <= @OperDate AND FinancialYear = @FinancialYear
		GROUP BY GInvID, GKalaID, SefareshNo, RadyabiNo
	) AS Mojodi
	GROUP BY GInvID, GKalaID, SefareshNo, RadyabiNo
	SELECT * INTO #SWCounting FROM StoreWieldCounting
	SELECT Kl.KalaNo, Kl.KalaName, Kl.vahed1, InvKala.GKalaID, InvKala.GStoreWieldDetailInvID, InvKala.GStoreWieldDetailKalaID, InvKala.AmountDisparity,
		SumSefRad, InvKala.SefareshNo, InvKala.RadyabiNo, InvKala.Counting3, InvKala.Counting2, InvKala.Counting1, InvKala.GStoreWieldCountingID, InvKala.GInvID, TotalPrice,
		GStoreWieldID, InvKala.SecUnitName, InvKala.SecUnitQuantity1, InvKala.SecUnitQuantity2, InvKala.SecUnitQuantity3, InvKala.SecUnitAmt, InvKala.MainUnitAmt,
		InvKala.GKalaSecUnitID, Kl.barCode, #SanadKala.Amount, InvKala.InvCode, InvKala.InvName, Kl.GCompanyID, Kl.FaniNo, Kl.SerialForce
	FROM  dbo.tblKala AS Kl INNER JOIN
			(SELECT DISTINCT swi.GInvID, Sk.GKalaID, Sk.GStoreWieldDetailInvID, ISNULL(T1.TotalPrice, 0) AS TotalPrice, swc.GStoreWieldCountingID, swc.Counting1, swc.Counting2, swc.Counting3,
					0 AS SumSefRad, Sk.SefareshNo, Sk.RadyabiNo, swc.AmountDisparity, swc.SecUnitQuantity1, swc.SecUnitQuantity2, swc.SecUnitQuantity3, Sk.GKalaSecUnitID,
					Sk.GStoreWieldDetailKalaID, dbo.tblInv.InvCode, dbo.tblInv.InvName, su.SecUnitName, su.SecUnitAmt, su.MainUnitAmt, swi.GStoreWieldID
			FROM  dbo.StoreWieldDetailInv AS swi INNER JOIN
					dbo.StoreWieldDetailKala AS Sk ON swi.GStoreWieldDetailInvID = Sk.GStoreWieldDetailInvID INNER JOIN
					dbo.tblInv ON swi.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
					dbo.tblSecondaryUnits AS su ON Sk.GKalaSecUnitID = su.GSecUnitID LEFT OUTER JOIN
				    #SWCounting AS swc ON Sk.GStoreWieldDetailKalaID = swc.GStoreWieldDetailKalaID OUTER APPLY
					(SELECT TOP 1 TotalPrice FROM SanadKala
						WHERE GOperID = swi.GStoreWieldID AND GKalaID = Sk.GKalaID AND GInvID = swi.GInvID
								AND RadyabiNo = Sk.RadyabiNo AND SefareshNo = Sk.SefareshNo) AS T1
	WHERE  swi.GStoreWieldDetailInvID = @GStoreWieldDetailInvID) AS InvKala ON Kl.GKalaID = InvKala.GKalaID LEFT OUTER JOIN
		   #SanadKala ON InvKala.GInvID = #SanadKala.GInvID AND InvKala.GKalaID = #SanadKala.GKalaID
		AND InvKala.SefareshNo = #SanadKala.SefareshNo AND InvKala.RadyabiNo = #SanadKala.RadyabiNo
END";
            ExecuteCommand(xSql);
        }

        /// <summary>
        /// Moves the serial link from the count row to the item row and adds the check id.
        /// </summary>
        private void StoreWieldSerial()
        {
            string xSql = @"ALTER TABLE dbo.StoreWieldSerial DROP CONSTRAINT FK_StoreWieldSerial_StoreWieldCounting";
            ExecuteCommand(xSql);

            xSql = @"ALTER TABLE dbo.StoreWieldSerial DROP COLUMN GStoreWieldCountingID";
            // Existing serials are deleted only when ExecuteCommand reports that the old column
            // was dropped. That empties the table on the run that reshapes it, which lets the NOT
            // NULL column below be added.
            if (ExecuteCommand(xSql))
            {
                xSql = @"DELETE FROM StoreWieldSerial";
                ExecuteCommand(xSql);
            }

            // The column has no DEFAULT, so SQL Server can add it only when the table is empty,
            // which the delete above provides.
            xSql = @"ALTER TABLE dbo.StoreWieldSerial ADD GStoreWieldDetailKalaID uniqueidentifier NOT NULL";
            ExecuteCommand(xSql);

            xSql = @"ALTER TABLE dbo.StoreWieldSerial ADD GStoreWieldID uniqueidentifier NULL";
            ExecuteCommand(xSql);

            // Depends on StoreWieldDetailKala having filled its GStoreWieldID; serials whose item
            // row is missing keep NULL.
            xSql = @"UPDATE dbo.StoreWieldSerial SET GStoreWieldID = dbo.StoreWieldDetailKala.GStoreWieldID
FROM   dbo.StoreWieldSerial INNER JOIN dbo.StoreWieldDetailKala ON dbo.StoreWieldSerial.GStoreWieldDetailKalaID = dbo.StoreWieldDetailKala.GStoreWieldDetailKalaID";
            ExecuteCommand(xSql);
        }

        /// <summary>
        /// Creates StoreWieldOnlineFactor, whose rows carry a check number, warehouse, date, item,
        /// order and tracking numbers as nvarchar(50), and an integer count. It then adds a
        /// nullable check link.
        /// </summary>
        private void StoreWieldOnlineFactor()
        {
            string xSql = @"CREATE TABLE StoreWieldOnlineFactor
(
	GStoreWieldOnlineFactorID UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
	SWNo NVARCHAR(50) NOT NULL,
	GInvID UNIQUEIDENTIFIER NOT NULL,
	[Date] DATETIME NOT NULL,
	GKalaID UNIQUEIDENTIFIER NOT NULL,
	SefareshNo NVARCHAR(50) NOT NULL,
	RadyabiNo NVARCHAR(50) NOT NULL,
	[Count] INT NOT NULL
)";
            ExecuteCommand(xSql);

            // As a separate statement, the column is also added to a StoreWieldOnlineFactor table
            // created before it existed.
            xSql = @"ALTER TABLE dbo.StoreWieldOnlineFactor ADD GStoreWieldID uniqueidentifier NULL";
            ExecuteCommand(xSql);
        }
    }
}
