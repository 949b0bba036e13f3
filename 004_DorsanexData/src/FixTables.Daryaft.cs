/*
 * Upgrades the receipt table tblDaryaft and adds a payment-request status table by sending T-SQL
 * batches, one at a time, through ExecuteCommand. The bool that ExecuteCommand returns is checked
 * only once, to decide whether the audit columns get backfilled. In Daryaft the order matters. New
 * columns are added first, then existing rows are backfilled and normalised, and duplicate receipt
 * numbers are renumbered before the unique index is built. After that the view and stored
 * procedures that read the new columns are redefined. PardakhtReqStatus creates its lookup table,
 * seeds one row, and then adds flag columns whose defaults fill that row.
 */
using DORSANEX.CommonLibrary;
using System.Data.Sql;
using System.Data.SqlClient;
using Dorsanex.Core;

namespace Dorsanex.Data
{ 
    public partial class FixTables
    {
        /// <summary>
        /// Runs four steps in a fixed order. The deleted-by columns are added before any trigger
        /// step, the delete trigger is created before it is altered, and the insert/update trigger
        /// comes last.
        /// </summary>
        public void SetNewDataChange_TRIGGER()
        {
            Alter_Tables_For_ADD_DeletedBy();
            Create_Trigger_Delete();
            Alter_Trigger_Delete();
            Create_Trigger_IU();
        }
        
        /// <summary>
        /// Migrates tblDaryaft in place. Each batch runs on its own, so later steps assume that the
        /// columns added by earlier ones exist, such as CanChangePrice, IsOffline and
        /// GPreFactorMasterId in the view and procedures.
        /// </summary>
        private void Daryaft()
        {
            // Both other-currency columns are nullable, so existing receipts receive NULL rather
            // than needing a value.
            string strSql = @"ALTER TABLE dbo.tblDaryaft ADD
	GCurrencyTypeIDOther uniqueidentifier NULL,
	CurrencyRateOther money NULL";
            ExecuteCommand(strSql);
            // Adds the optional link to PreFactorMaster, which View_Daryaft and
            // usp_DaryaftSelectAll later join on to show PreFactorNo.
            strSql = @"ALTER TABLE dbo.tblDaryaft ADD GPreFactorMasterId uniqueidentifier NULL";
            ExecuteCommand(strSql);
            // Both currency amount columns become decimal(18, 8), allowing eight fractional
            // digits. This matches the @CurrencyPriceNaghd and @CurrencyPriceBank parameter types
            // in the insert and update procedures below.
            strSql = @"ALTER TABLE dbo.tblDaryaft ALTER COLUMN CurrencyPriceNaghd decimal(18, 8)
ALTER TABLE dbo.tblDaryaft ALTER COLUMN CurrencyPriceBank decimal(18, 8)";
            ExecuteCommand(strSql);
            // Audit columns store dates as nvarchar(10) strings, the same type the insert and
            // update procedures accept for @CreatedDate and @LastUpdatedDate.
            strSql = @"ALTER TABLE dbo.tblDaryaft ADD
	CreatedBy uniqueidentifier NULL,
	CreatedDate nvarchar(10) NULL,
	LastUpdatedBy uniqueidentifier NULL,
	LastUpdatedDate nvarchar(10) NULL";
            // The backfill runs only when ExecuteCommand returns true for the ADD, tying it to the
            // run that adds these columns.
            if(ExecuteCommand(strSql))
            {
                // Copies the creator, last updater and their dates from the linked tblSanad row
                // matched on GSanadID. Receipts with no matching tblSanad row keep NULL audit
                // values.
                strSql = @"UPDATE dbo.tblDaryaft SET
	CreatedBy = dbo.tblSanad.CreatedBy,
	LastUpdatedBy = dbo.tblSanad.LastUpdatedBy,
	CreatedDate = dbo.tblSanad.CreatedDate,
	LastUpdatedDate = dbo.tblSanad.LastUpdatedDate
FROM dbo.tblDaryaft INNER JOIN dbo.tblSanad ON dbo.tblDaryaft.GSanadID = dbo.tblSanad.GSanadID";
                ExecuteCommand(strSql);
                // Any receipt still without a creator, meaning NULL (which ISNULL maps to the
                // all-zero GUID) or that GUID itself, is assigned the GuCode of the TUA_User whose
                // uID is 'admin'. If no such user exists, the subquery yields NULL and the column
                // stays NULL.
                strSql = @"UPDATE tblDaryaft SET
	CreatedBy = (SELECT GuCode FROM TUA_User WHERE uID = 'admin')
WHERE ISNULL(CreatedBy, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'";
                ExecuteCommand(strSql);
            }
            // Trims DaryaftKind and right-pads it with '0' to exactly seven characters. For
            // example, ' 101 ' trims to '101', then '1010000000' is cut by LEFT to '1010000'.
            // Values whose trimmed length is already seven or more are left untouched.
            strSql = @"UPDATE  tblDaryaft SET
	DaryaftKind = LEFT(LTRIM(RTRIM(DaryaftKind)) + '0000000', 7)
WHERE LEN(LTRIM(RTRIM(DaryaftKind))) < 7";
            ExecuteCommand(strSql);
            // If any financial year holds a duplicate DaryaftNo, every receipt in every year is
            // renumbered, not only the duplicates. Numbering restarts at 1 per FinancialYear,
            // ordered by DaryaftDate, then the old DaryaftNo, then DaryaftID, and is zero-padded
            // to six characters. For example, row 12 of a year becomes '000012'. This must run
            // before the unique index below, whose creation would fail while duplicates remain.
            strSql = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[tblDaryaft] GROUP BY [FinancialYear], [DaryaftNo] HAVING COUNT(*) > 1)
BEGIN
	UPDATE tblDaryaft SET [DaryaftNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM tblDaryaft INNER JOIN (
		SELECT GDaryaftID, ROW_NUMBER() OVER (PARTITION BY FinancialYear ORDER BY DaryaftDate, DaryaftNo, DaryaftID) AS NID
		FROM tblDaryaft) AS PPT ON tblDaryaft.GDaryaftID = PPT.GDaryaftID
END";
            ExecuteCommand(strSql);
            // Enforces one DaryaftNo per FinancialYear. Because IGNORE_DUP_KEY is OFF, a duplicate
            // insert or update raises an error instead of being silently discarded.
            strSql = @"CREATE UNIQUE NONCLUSTERED INDEX IX_DaryaftNo ON dbo.tblDaryaft
	(
	DaryaftNo,
	FinancialYear
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(strSql);
            // Widens Description to 500 characters, matching the @Description nvarchar(500)
            // parameter of the insert and update procedures.
            strSql = @"ALTER TABLE dbo.tblDaryaft ALTER COLUMN [Description] nvarchar(500)";
            ExecuteCommand(strSql);
            // Because the column is NOT NULL with a default, existing rows are filled with 1.
            // Receipts therefore allow price changes unless they are later saved with 0.
            strSql = @"ALTER TABLE dbo.tblDaryaft ADD [CanChangePrice] bit NOT NULL CONSTRAINT DF_tblDaryaft_CanChangePrice DEFAULT 1";
            ExecuteCommand(strSql);
            // Existing rows get IsOffline = 0. The insert procedure also defaults @IsOffline to 0,
            // and the update procedure never changes it.
            strSql = @"ALTER TABLE dbo.tblDaryaft ADD [IsOffline] bit NOT NULL CONSTRAINT DF_tblDaryaft_IsOffline DEFAULT 0";
            ExecuteCommand(strSql);
            // View_Daryaft returns receipts with their names resolved. Every lookup is a LEFT
            // OUTER JOIN, so a missing tblSanad, cash, bank, currency, account or user row yields
            // NULL columns instead of dropping the receipt. The first OUTER APPLY takes TOP 1 with
            // no ORDER BY, so on a receipt with several detail lines any one line may supply
            // AccCode and the sub-detail names. TotalPrice is the SUM of DaryaftDetail.Price and
            // is NULL when the receipt has no detail rows. DaryaftKindName is fifty blanks.
            strSql = @"ALTER VIEW [dbo].[View_Daryaft]
AS
SELECT dry.DaryaftID, dry.GDaryaftID, dry.DaryaftNo, dry.AtfNo, dry.DaryaftDate, Snd.OperKind, Snd.SanadNo, Snd.GSanadID, dry.RegDate,
	Bnk.AccountNo + N' ' + AccountName AS Bankname, Csh.CashName, dry.TotPrice, dry.CashPrice, dry.[Description], dry.GCashID,
	dry.DaryaftKind, SPACE(50) AS DaryaftKindName, dry.FinancialYear, dry.GBankID, dry.FishPrice, dry.FishNo, dry.GCompanyID,
	dry.CurrencyPriceNaghd, dry.CurrencyRateNaghd, dry.CurrencyPriceBank, dry.CurrencyRateBank, dry.GCurrencyTypeIDNaghd, dry.IsOffline,
	dry.GCurrencyTypeIDBank, DDtl.TotalPrice, dry.SentStatusCode, TblAcc.AccCode, TblAcc.SubDetailCode, TblAcc.GTafzilID, TblAcc.SubDetailCode5,
	TblAcc.SubDetailCode6, TblAcc.AccName, TblAcc.SubDetailName, TblAcc.SubDetailName5, TblAcc.SubDetailName6, dry.OtherGAccID, dry.OtherGTafzilID,
	dry.OtherGTafzilID5, dry.OtherGTafzilID6, Cd.AccCode AS OtherAccCode, Cd.AccName AS OtherAccName, SbDtl5.SubDetailCode AS OtherTafzilCode5,
	SbDtl5.SubDetailName AS OtherTafzilName5, SbDtl4.SubDetailCode AS OtherTafzilCode, SbDtl4.SubDetailName AS OtherTafzilName,
	SbDtl6.SubDetailCode AS OtherTafzilCode6, SbDtl6.SubDetailName AS OtherTafzilName6, dry.GCurrencyTypeIDOther, OCR.CurrencyTypeName AS CurrencyTypeNameOther,
	dry.CurrencyRateOther, NCR.CurrencyTypeName AS CurrencyTypeNameNaghd, BCR.CurrencyTypeName AS CurrencyTypeNameBank, dry.GPreFactorMasterId,
	PreFactorNo, Cr.uName AS CreatedByName, dry.CreatedDate, dry.CreatedBy, Lu.uName AS LastUpdatedByName, dry.LastUpdatedDate, dry.LastUpdatedBy, CanChangePrice
FROM dbo.tblDaryaft AS dry LEFT OUTER JOIN dbo.tblSanad AS Snd ON dry.GDaryaftID = Snd.GOperID LEFT OUTER JOIN
    dbo.Cash AS Csh ON dry.GCashID = Csh.GCashID LEFT OUTER JOIN
    dbo.tblAccountNo AS Bnk ON dry.GBankID = Bnk.GBankID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SbDtl6 ON dry.OtherGTafzilID6 = SbDtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SbDtl4 ON dry.OtherGTafzilID = SbDtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SbDtl5 ON dry.OtherGTafzilID5 = SbDtl5.GSubDetailID LEFT OUTER JOIN
    dbo.CurrencyType AS OCR ON dry.GCurrencyTypeIDOther = OCR.GCurrencyTypeID LEFT OUTER JOIN
    dbo.CurrencyType AS NCR ON dry.GCurrencyTypeIDNaghd = NCR.GCurrencyTypeID LEFT OUTER JOIN
    dbo.CurrencyType AS BCR ON dry.GCurrencyTypeIDBank = BCR.GCurrencyTypeID LEFT OUTER JOIN
    dbo.tblCoding AS Cd ON dry.OtherGAccID = Cd.GAccID LEFT OUTER JOIN
    dbo.PreFactorMaster AS Pfm ON dry.GPreFactorMasterId = Pfm.GPreFactorMasterId OUTER APPLY
	(SELECT TOP 1 dbo.tblCoding.AccName, dbo.tblCoding.AccCode, dbo.DaryaftDetail.GTafzilID,
		   ISNULL(SbDtl4.SubDetailName, '') AS SubDetailName, ISNULL(SbDtl4.SubDetailCode, '') AS SubDetailCode,
           ISNULL(SbDtl5.SubDetailName, '') AS SubDetailName5, ISNULL(SbDtl5.SubDetailCode, '') AS SubDetailCode5,
           ISNULL(SbDtl6.SubDetailName, '') AS SubDetailName6, ISNULL(SbDtl6.SubDetailCode, '') AS SubDetailCode6
     FROM   dbo.DaryaftDetail INNER JOIN dbo.tblCoding ON dbo.DaryaftDetail.GAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN
        dbo.tblSubDetailGroup AS SbDtl6 ON SbDtl6.GSubDetailID = dbo.DaryaftDetail.GTafzilID6 LEFT OUTER JOIN
        dbo.tblSubDetailGroup AS SbDtl5 ON dbo.DaryaftDetail.GTafzilID5 = SbDtl5.GSubDetailID LEFT OUTER JOIN
        dbo.tblSubDetailGroup AS SbDtl4 ON dbo.DaryaftDetail.GTafzilID = SbDtl4.GSubDetailID
     WHERE  dbo.DaryaftDetail.GDaryaftID = dry.GDaryaftID) AS TblAcc OUTER APPLY
		(SELECT SUM(Price) AS TotalPrice FROM DaryaftDetail WHERE GDaryaftID = dry.GDaryaftID) AS DDtl LEFT OUTER JOIN
	TUA_User AS Cr ON dry.CreatedBy = Cr.GuCode LEFT OUTER JOIN
	TUA_User AS Lu ON dry.LastUpdatedBy = Lu.GuCode";
            ExecuteCommand(strSql);
            // Produces one row per receipt that has at least one check, because of the inner
            // joins. The row lists the check numbers joined by commas. FOR XML PATH('')
            // concatenates each 'CheckNo,' string, and LEFT with LEN minus 1 removes the trailing
            // comma, so checks 101 and 102 give '101,102,' and then '101,102'. DISTINCT collapses
            // the one-row-per-check output of the outer join to a single row per receipt.
            strSql = @"CREATE VIEW [dbo].[View_DaryaftCheck]
AS
SELECT Main.GDaryaftID,
       Left(Main.ChkNo,LEN(Main.ChkNo)-1) AS ""ChkdNumbers""
FROM
    (
        SELECT DISTINCT dry2.GDaryaftID,
            (
                SELECT Chk.CheckNo + ',' AS[text()]
                FROM tblChkd Chk INNER JOIN tblDaryaft dry ON Chk.GOperID = dry.GDaryaftID
                WHERE dry.GDaryaftID = dry2.GDaryaftID
                ORDER BY dry.GDaryaftID
                For XML PATH('')
            ) ChkNo
        FROM tblChkd Chk2 INNER JOIN tblDaryaft dry2 ON Chk2.GOperID = dry2.GDaryaftID
    ) [Main]";
            ExecuteCommand(strSql);
            // Creates a minimal procedure so that the ALTER PROCEDURE that follows has something
            // to alter whether or not usp_DaryaftSelectAll existed before.
            strSql = @"CREATE PROCEDURE [dbo].[usp_DaryaftSelectAll]
AS
SELECT * FROM tblDaryaft";
            ExecuteCommand(strSql);
            // Lists one financial year's receipts for a parent user. The first detail line's
            // account and sub-detail names are preloaded into #tmpDetail and picked with OUTER
            // APPLY TOP 1. Attachment counts per GOperID come from the DORSANEX_Attachment database
            // and stay NULL for receipts without files. Rows are visible only when their creator
            // is a child user of @ParentGuCode with CanView = 1, or when they have no creator.
            // TotalPrice here is the receipt's own TotPrice, not the detail sum that View_Daryaft
            // returns. ORDER BY DaryaftNo DESC compares strings, which matches numeric order for
            // the six-digit zero-padded numbers produced by the renumbering.
            strSql = @"ALTER PROCEDURE [dbo].[usp_DaryaftSelectAll]
(
	@ParentGuCode uniqueidentifier,
	@FinancialYear int
)
AS
SET NOCOUNT ON
BEGIN
	SELECT tblDaryaft.GDaryaftID, dbo.tblCoding.AccName, dbo.tblCoding.AccCode,
		ISNULL(SbDtl4.SubDetailName, '') AS SubDetailName, ISNULL(SbDtl4.SubDetailCode, '') AS SubDetailCode,
		ISNULL(SbDtl5.SubDetailName, '') AS SubDetailName5, ISNULL(SbDtl5.SubDetailCode, '') AS SubDetailCode5,
		ISNULL(SbDtl6.SubDetailName, '') AS SubDetailName6, ISNULL(SbDtl6.SubDetailCode, '') AS SubDetailCode6
	INTO #tmpDetail
	FROM tblDaryaft INNER JOIN dbo.DaryaftDetail ON tblDaryaft.GDaryaftID = dbo.DaryaftDetail.GDaryaftID INNER JOIN
		dbo.tblCoding ON dbo.DaryaftDetail.GAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS SbDtl6 ON SbDtl6.GSubDetailID = dbo.DaryaftDetail.GTafzilID6 LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS SbDtl5 ON dbo.DaryaftDetail.GTafzilID5 = SbDtl5.GSubDetailID LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS SbDtl4 ON dbo.DaryaftDetail.GTafzilID = SbDtl4.GSubDetailID
	WHERE FinancialYear = @FinancialYear
	SELECT COUNT(*) AS ZamimeCount, GOperID INTO #Attach FROM DORSANEX_Attachment..AttachedFiles GROUP BY GOperID
	SELECT dry.DaryaftID, dry.GDaryaftID, dry.DaryaftNo, dry.AtfNo, dry.DaryaftDate, Snd.OperKind, Snd.SanadNo, Snd.GSanadID, dry.RegDate, CanChangePrice,
		dry.TotPrice, dry.CashPrice, dry.[Description], dry.GCashID, dry.DaryaftKind, SPACE(50) AS DaryaftKindName, dry.FinancialYear,
		dry.GBankID, dry.FishPrice, dry.FishNo, dry.GCompanyID, dry.CurrencyPriceNaghd, dry.CurrencyRateNaghd, dry.CurrencyPriceBank, dry.IsOffline,
		dry.CurrencyRateBank, dry.GCurrencyTypeIDNaghd, dry.GCurrencyTypeIDBank, dry.TotPrice AS TotalPrice, dry.SentStatusCode, TblAcc.AccCode,
		TblAcc.SubDetailCode, TblAcc.SubDetailCode5, TblAcc.SubDetailCode6, TblAcc.AccName, TblAcc.SubDetailName, TblAcc.SubDetailName5,
		TblAcc.SubDetailName6, dry.OtherGAccID, dry.OtherGTafzilID, dry.OtherGTafzilID5, dry.OtherGTafzilID6, Cd.AccCode AS OtherAccCode,
		Cd.AccName AS OtherAccName, SbDtl5.SubDetailCode AS OtherTafzilCode5, SbDtl5.SubDetailName AS OtherTafzilName5, SbDtl4.SubDetailCode AS OtherTafzilCode,
		SbDtl4.SubDetailName AS OtherTafzilName, SbDtl6.SubDetailCode AS OtherTafzilCode6, SbDtl6.SubDetailName AS OtherTafzilName6, dry.GCurrencyTypeIDOther,
		OCR.CurrencyTypeName AS CurrencyTypeNameOther, dry.CurrencyRateOther, NCR.CurrencyTypeName AS CurrencyTypeNameNaghd, BCR.CurrencyTypeName AS CurrencyTypeNameBank,
		dry.GPreFactorMasterId, PreFactorNo, Cr.uName AS CreatedByName, dry.CreatedDate, dry.CreatedBy, Lu.uName AS LastUpdatedByName, dry.LastUpdatedDate, dry.LastUpdatedBy, Att.ZamimeCount
	FROM dbo.tblDaryaft AS dry LEFT OUTER JOIN dbo.tblSanad AS Snd ON dry.GDaryaftID = Snd.GOperID LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS SbDtl6 ON dry.OtherGTafzilID6 = SbDtl6.GSubDetailID LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS SbDtl4 ON dry.OtherGTafzilID = SbDtl4.GSubDetailID LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS SbDtl5 ON dry.OtherGTafzilID5 = SbDtl5.GSubDetailID LEFT OUTER JOIN
		dbo.CurrencyType AS OCR ON dry.GCurrencyTypeIDOther = OCR.GCurrencyTypeID LEFT OUTER JOIN
		dbo.CurrencyType AS NCR ON dry.GCurrencyTypeIDNaghd = NCR.GCurrencyTypeID LEFT OUTER JOIN
		dbo.CurrencyType AS BCR ON dry.GCurrencyTypeIDBank = BCR.GCurrencyTypeID LEFT OUTER JOIN
		dbo.tblCoding AS Cd ON dry.OtherGAccID = Cd.GAccID LEFT OUTER JOIN
		dbo.PreFactorMaster AS Pfm ON dry.GPreFactorMasterId = Pfm.GPreFactorMasterId OUTER APPLY
		(SELECT TOP 1 * FROM #tmpDetail WHERE #tmpDetail.GDaryaftID = dry.GDaryaftID) AS TblAcc LEFT OUTER JOIN
		TUA_User AS Cr ON dry.CreatedBy = Cr.GuCode LEFT OUTER JOIN
		TUA_User AS Lu ON dry.LastUpdatedBy = Lu.GuCode LEFT OUTER JOIN
		#Attach AS Att ON dry.GDaryaftID = Att.GOperID
	WHERE dry.FinancialYear = @FinancialYear
		AND (ISNULL(dry.CreatedBy, '00000000-0000-0000-0000-000000000000') IN (SELECT GuCode FROM  dbo.TUA_ChildUser WHERE ParentGuCode = @ParentGuCode AND CanView = 1)
			OR ISNULL(dry.CreatedBy, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000')
	ORDER BY DaryaftNo DESC
	DROP TABLE #tmpDetail
END";
            ExecuteCommand(strSql);
            // Widens FishNo to 100 characters, matching the @FishNo nvarchar(100) parameter of
            // both procedures below.
            strSql = @"ALTER TABLE tblDaryaft ALTER COLUMN FishNo nvarchar(100)";
            ExecuteCommand(strSql);
            // Inserts one receipt and returns its GDaryaftID as a single-row result set.
            // Parameters added for newer columns have defaults, so callers may omit them, but
            // @CreatedDate has none and must always be supplied. LastUpdatedBy and LastUpdatedDate
            // are not written on insert and stay NULL until the first update.
            strSql = @"ALTER PROCEDURE [dbo].[usp_tblDaryaftInsert]
(
    @GDaryaftID uniqueidentifier,
	@RegDate nvarchar(10),
	@DaryaftNo nvarchar(10),
	@DaryaftDate nvarchar(10),
	@TotPrice numeric(18, 0),
	@CashPrice numeric(18, 0),
	@GCashID uniqueidentifier,
	@Description nvarchar(500),
	@GBankID uniqueidentifier,
	@FishPrice numeric(18, 0),
	@FishNo nvarchar(100),
	@DaryaftKind nvarchar(10),
	@FinancialYear int,
	@GCurrencyTypeIDNaghd uniqueidentifier,
	@CurrencyPriceNaghd decimal(18, 8),
	@CurrencyRateNaghd money,
	@GCurrencyTypeIDBank uniqueidentifier,
	@CurrencyPriceBank decimal(18, 8),
	@CurrencyRateBank money,
	@AtfNo nvarchar(10),
	@GSanadID uniqueidentifier,
	@GCompanyID uniqueidentifier,
	@OtherGAccID uniqueidentifier,
	@OtherGTafzilID uniqueidentifier,
	@OtherGTafzilID5 uniqueidentifier,
	@OtherGTafzilID6 uniqueidentifier,
	@GCurrencyTypeIDOther uniqueidentifier = NULL,
	@CurrencyRateOther money = 0,
	@GPreFactorMasterId uniqueidentifier = NULL,
    @CreatedBy uniqueidentifier = NULL,
    @CreatedDate nvarchar(10),
    @CanChangePrice bit = 1,
    @IsOffline bit = 0
)
AS
SET NOCOUNT ON
INSERT INTO [tblDaryaft] (
	[GDaryaftID],
	[RegDate],
	[DaryaftNo],
	[DaryaftDate],
	[TotPrice],
	[CashPrice],
	[GCashID],
	[Description],
	[GBankID],
	[FishPrice],
	[FishNo],
	[DaryaftKind],
	[FinancialYear],
	[GCurrencyTypeIDNaghd],
	[CurrencyPriceNaghd],
	[CurrencyRateNaghd],
	[GCurrencyTypeIDBank],
	[CurrencyPriceBank],
	[CurrencyRateBank],
	[GCurrencyTypeIDOther],
	[CurrencyRateOther],
	[AtfNo],
	[GSanadID],
	[GCompanyID],
	[OtherGAccID],
	[OtherGTafzilID],
	[OtherGTafzilID5],
	[OtherGTafzilID6],
    [GPreFactorMasterId],
    [CreatedBy],
    [CreatedDate],
    [CanChangePrice],
    [IsOffline]
) VALUES (
	@GDaryaftID,
	@RegDate,
	@DaryaftNo,
	@DaryaftDate,
	@TotPrice,
	@CashPrice,
	@GCashID,
	@Description,
	@GBankID,
	@FishPrice,
	@FishNo,
	@DaryaftKind,
	@FinancialYear,
	@GCurrencyTypeIDNaghd,
	@CurrencyPriceNaghd,
	@CurrencyRateNaghd,
	@GCurrencyTypeIDBank,
	@CurrencyPriceBank,
	@CurrencyRateBank,
	@GCurrencyTypeIDOther,
	@CurrencyRateOther,
	@AtfNo,
	@GSanadID,
	@GCompanyID,
	@OtherGAccID,
	@OtherGTafzilID,
	@OtherGTafzilID5,
	@OtherGTafzilID6,
    @GPreFactorMasterId,
    @CreatedBy,
    @CreatedDate,
    @CanChangePrice,
    @IsOffline
)
SELECT @GDaryaftID AS GDaryaftID";
            ExecuteCommand(strSql);
            // Overwrites a receipt matched by GDaryaftID. GCompanyID, CreatedBy, CreatedDate and
            // IsOffline are never changed here and keep their inserted values. @LastUpdatedDate
            // has no default and must always be passed. Several text parameters are declared
            // char(10), so shorter values arrive padded with trailing spaces.
            strSql = @"ALTER PROCEDURE [dbo].[usp_tblDaryaftUpdate]
(
	@GDaryaftID uniqueidentifier,
	@RegDate char(10),
	@DaryaftNo char(10),
	@DaryaftDate char(10),
	@TotPrice numeric(18, 0),
	@CashPrice numeric(18, 0),
	@GCashID uniqueidentifier,
	@Description nvarchar(500),
	@GBankID uniqueidentifier,
	@FishPrice numeric(18, 0),
	@FishNo nvarchar(100),
	@DaryaftKind char(10),
	@FinancialYear int,
	@GCurrencyTypeIDNaghd uniqueidentifier,
	@CurrencyPriceNaghd decimal(18, 8),
	@CurrencyRateNaghd money,
	@GCurrencyTypeIDBank uniqueidentifier,
	@CurrencyPriceBank decimal(18, 8),
	@CurrencyRateBank money,
	@AtfNo nvarchar(10),
	@GSanadID uniqueidentifier,
	@OtherGAccID uniqueidentifier,
	@OtherGTafzilID uniqueidentifier,
	@OtherGTafzilID5 uniqueidentifier,
	@OtherGTafzilID6 uniqueidentifier,
	@GCurrencyTypeIDOther uniqueidentifier = NULL,
	@CurrencyRateOther money = 0,
	@GPreFactorMasterId uniqueidentifier = NULL,
    @LastUpdatedBy uniqueidentifier = NULL,
    @LastUpdatedDate nvarchar(10),
    @CanChangePrice bit = 1
)
AS
SET NOCOUNT ON
UPDATE
	[tblDaryaft]
SET
	[RegDate] = @RegDate,
	[DaryaftNo] = @DaryaftNo,
	[DaryaftDate] = @DaryaftDate,
	[TotPrice] = @TotPrice,
	[CashPrice] = @CashPrice,
	[GCashID] = @GCashID,
	[Description] = @Description,
	[GBankID] = @GBankID,
	[FishPrice] = @FishPrice,
	[FishNo] = @FishNo,
	[DaryaftKind] = @DaryaftKind,
	[FinancialYear] = @FinancialYear,
	[GCurrencyTypeIDNaghd] = @GCurrencyTypeIDNaghd,
	[CurrencyPriceNaghd] = @CurrencyPriceNaghd,
	[CurrencyRateNaghd] = @CurrencyRateNaghd,
	[GCurrencyTypeIDBank] = @GCurrencyTypeIDBank,
	[CurrencyPriceBank] = @CurrencyPriceBank,
	[CurrencyRateBank] = @CurrencyRateBank,
	[GCurrencyTypeIDOther] = @GCurrencyTypeIDOther,
	[CurrencyRateOther] = @CurrencyRateOther,
	[AtfNo] = @AtfNo,
	[GSanadID] = @GSanadID,
	[OtherGAccID] = @OtherGAccID,
	[OtherGTafzilID] = @OtherGTafzilID,
	[OtherGTafzilID5] = @OtherGTafzilID5,
	[OtherGTafzilID6] = @OtherGTafzilID6,
	[GPreFactorMasterId] = @GPreFactorMasterId,
    [LastUpdatedBy] = @LastUpdatedBy,
    [CanChangePrice] = @CanChangePrice,
    [LastUpdatedDate] = @LastUpdatedDate
WHERE
	[GDaryaftID] = @GDaryaftID";
            ExecuteCommand(strSql);
        }
        /// <summary>
        /// Creates the payment-request status lookup, keyed on an integer code, and seeds code 0.
        /// The flag columns are added after the seed row, so their defaults give that row
        /// PrExecutable, Printable and Payed values of 0 and a NULL PrintCode. Running the seed
        /// INSERT again would break the primary key, because code 0 already exists.
        /// </summary>
        private void PardakhtReqStatus()
        {
            string strSql = @"CREATE TABLE [dbo].[PardakhtReqStatus](
	[PardakhtReqStatusCode] [int] NOT NULL,
	[PardakhtReqStatusName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_PardakhtReqStatus] PRIMARY KEY CLUSTERED
(
	[PardakhtReqStatusCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(strSql);
            // Seeds the status with code 0, the only row this method inserts. Any other codes must
            // be added elsewhere.
            strSql = "INSERT INTO [dbo].[PardakhtReqStatus] ([PardakhtReqStatusCode], [PardakhtReqStatusName]) VALUES (0, N'پیش نویس')";
            ExecuteCommand(strSql);
            // PrExecutable is NOT NULL with default 0, so every existing status row starts with
            // the flag cleared.
            strSql = @"ALTER TABLE dbo.PardakhtReqStatus ADD PrExecutable bit NOT NULL CONSTRAINT DF_PardakhtReqStatus_PrExecutable DEFAULT 0";
            ExecuteCommand(strSql);
            // Printable defaults to 0 for existing rows, while PrintCode is nullable, holds at
            // most five characters and is left NULL.
            strSql = @"ALTER TABLE dbo.PardakhtReqStatus ADD
	Printable bit NOT NULL CONSTRAINT DF_PardakhtReqStatus_Printable DEFAULT 0,
	PrintCode nvarchar(5) NULL";
            ExecuteCommand(strSql);
            // Payed defaults to 0, so no existing status row is marked as paid when the column is
            // added.
            strSql = @"ALTER TABLE dbo.PardakhtReqStatus ADD Payed bit NOT NULL CONSTRAINT DF_PardakhtReqStatus_Payed DEFAULT 0";
            ExecuteCommand(strSql);
        }
    }
}
