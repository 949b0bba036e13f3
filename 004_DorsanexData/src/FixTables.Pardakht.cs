/*
 * Brings tblPardakht and the views and procedures built on it to one schema by sending a fixed
 * sequence of T-SQL batches through ExecuteCommand, one after another, reusing a single query
 * string. Column additions and type changes come first, so the views and procedures redefined
 * later can name GBranchId, IsOffline, the audit columns and the other new fields. Duplicate
 * payment numbers are renumbered before the unique index on PardakhtNo and FinancialYear is built.
 * Only the audit-column step looks at ExecuteCommand's bool result; every other batch runs
 * whatever the earlier ones returned.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region Pardakht
        /// <summary>
        /// Runs every step in source order. Nothing in this method groups the statements into one
        /// transaction, and apart from the audit block no step checks the result of the one before
        /// it.
        /// </summary>
        private void Alter_Pardakht()
        {
            // Both currency columns are nullable, so existing rows take NULL and the ALTER works
            // on a populated table; the views and procedures below read them as
            // GCurrencyTypeIDOther and CurrencyRateOther.
            string query = @"ALTER TABLE dbo.tblPardakht ADD
	GCurrencyTypeIDOther uniqueidentifier NULL,
	CurrencyRateOther money NULL";
            ExecuteCommand(query);

            // A NOT NULL column can be added to a table that already has rows only with a default,
            // and the named constraint fills 0 into each existing row. The views below split rows
            // on this flag: View_Pardakht keeps 0 and View_RequestPardakht keeps 1.
            query = @"ALTER TABLE dbo.tblPardakht ADD IsRequest bit NOT NULL CONSTRAINT DF_tblPardakht_IsRequest DEFAULT 0";
            ExecuteCommand(query);

            // Same NOT NULL-with-default pattern. The insert procedure below never lists this
            // column, so new rows start at 0 from this constraint, and the update procedure leaves
            // it untouched.
            query = @"ALTER TABLE dbo.tblPardakht ADD PardakhtReqStatusCode int NOT NULL CONSTRAINT DF_tblPardakht_PardakhtReqStatusCode DEFAULT 0";
            ExecuteCommand(query);

            // A table holds one primary key, so PK_tblPardakht must be dropped before the
            // clustered key under the new name can be added on the next call.
            query = "ALTER TABLE dbo.tblPardakht DROP CONSTRAINT PK_tblPardakht";
            ExecuteCommand(query);
            // Rebuilds the primary key as clustered on GPardakhtID, the GUID that the joins and
            // the update procedure's WHERE clause below use to find a payment row.
            query = @"ALTER TABLE dbo.tblPardakht ADD CONSTRAINT
	PK_tblPardakht_GPardakhtID PRIMARY KEY CLUSTERED
	(
	GPardakhtID
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(query);

            // Removes the column outright; nothing later in this method reads it, and any data it
            // held is lost.
            query = "ALTER TABLE dbo.tblPardakht DROP COLUMN RequestPardakhtDetailId";
            ExecuteCommand(query);

            query = "ALTER TABLE dbo.tblPardakht ADD GBranchId uniqueidentifier NULL";
            ExecuteCommand(query);

            // decimal(18, 8) keeps eight digits after the point and ten before it, so an amount
            // such as 1234567890.12345678 fits; the insert and update procedures declare their
            // currency-price parameters with this same type.
            query = @"ALTER TABLE dbo.tblPardakht ALTER COLUMN CurrencyPriceNaghd decimal(18, 8)
ALTER TABLE dbo.tblPardakht ALTER COLUMN CurrencyPriceBank decimal(18, 8)";
            ExecuteCommand(query);

            // The four audit columns are nullable, and the dates are stored as nvarchar(10) text,
            // the same type the procedures below use for RegDate and PardakhtDate.
            query = @"ALTER TABLE dbo.tblPardakht ADD
	CreatedBy uniqueidentifier NULL,
	CreatedDate nvarchar(10) NULL,
	LastUpdatedBy uniqueidentifier NULL,
	LastUpdatedDate nvarchar(10) NULL";
            // The backfill below runs only when ExecuteCommand returns true for this ALTER, so
            // copying from tblSanad and defaulting to the admin user are tied to the call that
            // adds the audit columns.
            if(ExecuteCommand(query))
            {
                // Copies creator and updater IDs and dates from the tblSanad row matched on
                // GSanadID. A payment with no matching tblSanad row keeps NULL in all four
                // columns; the next statement then fills CreatedBy only.
                query = @"UPDATE dbo.tblPardakht SET
	CreatedBy = dbo.tblSanad.CreatedBy,
	LastUpdatedBy = dbo.tblSanad.LastUpdatedBy,
	CreatedDate = dbo.tblSanad.CreatedDate,
	LastUpdatedDate = dbo.tblSanad.LastUpdatedDate
FROM dbo.tblPardakht INNER JOIN dbo.tblSanad ON dbo.tblPardakht.GSanadID = dbo.tblSanad.GSanadID";
                ExecuteCommand(query);

                // Gives each payment whose CreatedBy is NULL or the all-zero GUID the GuCode of
                // the user whose uID is 'admin'. If no such user exists the subquery yields NULL
                // and CreatedBy becomes NULL; more than one match makes the UPDATE fail.
                // LastUpdatedBy and the dates are not filled here.
                query = @"UPDATE tblPardakht SET
	CreatedBy = (SELECT GuCode FROM TUA_User WHERE uID = 'admin')
WHERE ISNULL(CreatedBy, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'";
                ExecuteCommand(query);
            }

            // Nullable link column; the insert and update procedures accept it as an optional
            // parameter defaulting to NULL, and both views expose it.
            query = "ALTER TABLE dbo.tblPardakht ADD GSaleReturnFactorMasterID uniqueidentifier NULL";
            ExecuteCommand(query);

            // Set to 500 characters to match the @Description nvarchar(500) parameter of the
            // insert and update procedures.
            query = "ALTER TABLE dbo.tblPardakht ALTER COLUMN Description nvarchar(500)";
            ExecuteCommand(query);

            // Runs only when some FinancialYear holds the same PardakhtNo more than once, and then
            // rewrites PardakhtNo for every row in every year, not only the duplicates. ROW_NUMBER
            // restarts at 1 per FinancialYear, ordered by PardakhtDate, then the old PardakhtNo,
            // then PardakhtID, and the result is left-padded to six characters: row 7 becomes
            // '000007'. A year with more than 999999 rows keeps only the last six digits, so row
            // 1234567 becomes '234567'.
            query = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[tblPardakht] GROUP BY [FinancialYear], [PardakhtNo] HAVING COUNT(*) > 1)
BEGIN
	UPDATE tblPardakht SET [PardakhtNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM tblPardakht INNER JOIN (
		SELECT GPardakhtID, ROW_NUMBER() OVER (PARTITION BY FinancialYear ORDER BY PardakhtDate, PardakhtNo, PardakhtID) AS NID
		FROM tblPardakht) AS PPT ON tblPardakht.GPardakhtID = PPT.GPardakhtID
END";
            ExecuteCommand(query);

            // Built after the renumbering above so that no (PardakhtNo, FinancialYear) pair
            // repeats; with duplicates still present this CREATE would fail. Once it exists, an
            // insert or update that reuses a number within the same year is rejected.
            query = @"CREATE UNIQUE NONCLUSTERED INDEX IX_PardakhtNo ON dbo.tblPardakht
	(
	PardakhtNo,
	FinancialYear
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(query);

            // Set to 100 characters to match the @PeygiriNo nvarchar(100) parameter in the insert
            // and update procedures.
            query = "ALTER TABLE dbo.tblPardakht ALTER COLUMN PeygiriNo nvarchar(100)";
            ExecuteCommand(query);

            // Same NOT NULL-with-default pattern as IsRequest. The insert procedure sets it
            // through @IsOffline, which defaults to 0, and the update procedure never changes it.
            query = "ALTER TABLE dbo.tblPardakht ADD IsOffline bit NOT NULL CONSTRAINT DF_tblPardakht_IsOffline DEFAULT 0";
            ExecuteCommand(query);

            // Lists only rows with IsRequest = 0. The first OUTER APPLY takes a single detail line
            // (TOP 1) to supply the account and sub-detail codes and names, with empty strings
            // where sub-detail values are missing. The second OUTER APPLY sums Price over all
            // detail lines into TotalPrice, which is NULL for a payment with no details.
            // PardakhtKindName is 50 spaces rather than a looked-up name. LEFT joins keep a
            // payment even when its currency, branch, account or user rows are missing.
            query = @"ALTER VIEW [dbo].[View_Pardakht]
AS
SELECT Prd.GPardakhtID, Prd.RegDate, Prd.PardakhtNo, Prd.PardakhtDate, Prd.TotPrice, Snd.OperKind, Snd.GSanadID, Snd.SanadNo, Prd.Description, Prd.AtfNo,
    Prd.PardakhtKind, SPACE(50)AS PardakhtKindName, Prd.FinancialYear, Prd.CashPrice, Prd.BankPrice, Prd.PeygiriNo, Prd.CurrencyPriceNaghd, Prd.CurrencyRateNaghd,
	Prd.CurrencyPriceBank, Prd.CurrencyRateBank, Prd.GCompanyID, Prd.GCashID, Prd.GBankID, Prd.GCurrencyTypeIDNaghd, Prd.GCurrencyTypeIDBank, Prd.PardakhtID,
	TblAcc.AccCode, TblAcc.SubDetailCode, TblAcc.SubDetailCode5, TblAcc.SubDetailCode6, TblAcc.AccName, TblAcc.SubDetailName, TblAcc.SubDetailName5,
	TblAcc.SubDetailName6, Prd.OtherGAccID, Prd.OtherGTafzilID, Prd.OtherGTafzilID5, Prd.OtherGTafzilID6, cod.AccCode AS OtherAccCode, cod.AccName AS OtherAccName,
    SDtl5.SubDetailCode AS OtherTafzilCode5, SDtl5.SubDetailName AS OtherTafzilName5, SDtl4.SubDetailCode AS OtherTafzilCode, SDtl4.SubDetailName AS OtherTafzilName,
	SDtl6.SubDetailCode AS OtherTafzilCode6, SDtl6.SubDetailName AS OtherTafzilName6, Prd.GCurrencyTypeIDOther, OCR.CurrencyTypeName AS CurrencyTypeNameOther,
	Prd.CurrencyRateOther, Cr.uName AS CreatedByName, Prd.CreatedDate, Prd.CreatedBy, Lu.uName AS LastUpdatedByName, Prd.LastUpdatedDate, Prd.LastUpdatedBy,
	NCR.CurrencyTypeName AS CurrencyTypeNameNaghd, BCR.CurrencyTypeName AS CurrencyTypeNameBank, PDtl.TotalPrice, Prd.SentStatusCode, IsRequest, Prd.IsOffline,
	Prd.PardakhtReqStatusCode, PardakhtReqStatusName, Prd.GBranchId, BR.BranchName, Prd.GSaleReturnFactorMasterID, ISNULL(TblAcc.ArticleTypeCode, 0) AS ArticleTypeCode
FROM dbo.tblPardakht AS Prd LEFT OUTER JOIN dbo.tblSanad AS Snd ON Prd.GPardakhtID = Snd.GOperID LEFT OUTER JOIN
    dbo.PardakhtReqStatus AS Prs ON Prd.PardakhtReqStatusCode = Prs.PardakhtReqStatusCode LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl6 ON Prd.OtherGTafzilID6 = SDtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl4 ON Prd.OtherGTafzilID = SDtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl5 ON Prd.OtherGTafzilID5 = SDtl5.GSubDetailID LEFT OUTER JOIN
    dbo.CurrencyType AS OCR ON Prd.GCurrencyTypeIDOther = OCR.GCurrencyTypeID LEFT OUTER JOIN
    dbo.CurrencyType AS NCR ON Prd.GCurrencyTypeIDNaghd = NCR.GCurrencyTypeID LEFT OUTER JOIN
    dbo.CurrencyType AS BCR ON Prd.GCurrencyTypeIDBank = BCR.GCurrencyTypeID LEFT OUTER JOIN
    dbo.Branches AS BR ON Prd.GBranchId = BR.GBranchId LEFT OUTER JOIN
    dbo.tblCoding AS cod ON Prd.OtherGAccID = cod.GAccID OUTER APPLY
    (SELECT  TOP 1 dbo.tblCoding.AccName, ISNULL(SDtl4.SubDetailName, '') AS SubDetailName, ISNULL(SDtl5.SubDetailName, '') AS SubDetailName5,
        	ISNULL(SDtl6.SubDetailName, '') AS SubDetailName6, dbo.tblCoding.AccCode, ISNULL(SDtl4.SubDetailCode, '') AS SubDetailCode,
        	ISNULL(SDtl5.SubDetailCode, '') AS SubDetailCode5, ISNULL(SDtl6.SubDetailCode, '') AS SubDetailCode6, ArticleTypeCode
     FROM   dbo.PardakhtDetail LEFT OUTER JOIN dbo.tblCoding ON dbo.PardakhtDetail.GAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN
        dbo.tblSubDetailGroup AS SDtl4 ON dbo.PardakhtDetail.GTafzilID = SDtl4.GSubDetailID LEFT OUTER JOIN
        dbo.tblSubDetailGroup AS SDtl5 ON dbo.PardakhtDetail.GTafzilID5 = SDtl5.GSubDetailID LEFT OUTER JOIN
        dbo.tblSubDetailGroup AS SDtl6 ON SDtl6.GSubDetailID = dbo.PardakhtDetail.GTafzilID6
     WHERE  dbo.PardakhtDetail.GPardakhtID = Prd.GPardakhtID) AS TblAcc OUTER APPLY
    (SELECT SUM(Price) AS TotalPrice FROM PardakhtDetail WHERE GPardakhtID = Prd.GPardakhtID) AS PDtl LEFT OUTER JOIN
	TUA_User AS Cr ON Prd.CreatedBy = Cr.GuCode LEFT OUTER JOIN
	TUA_User AS Lu ON Prd.LastUpdatedBy = Lu.GuCode
WHERE IsRequest = 0";
            ExecuteCommand(query);

            // The placeholder CREATE makes sure the procedure exists, so the ALTER on the next
            // call can replace its body. When the procedure already exists this CREATE is the call
            // that fails, and its result is ignored.
            query = @"CREATE PROCEDURE [dbo].[usp_PardakhtSelectAll]
AS
SELECT * FROM dbo.tblPardakht";
            ExecuteCommand(query);
            // Stages the year's detail lines in #tmpDetail, and attachment counts per GOperID from
            // the AttachedFiles table of the DORSANEX_Attachment database in #Attach. It then
            // joins both to payments much as View_Pardakht does, adding cash and bank account
            // names and the card, Sheba, account and owner fields. Rows are limited to
            // @FinancialYear, IsRequest = 0, and a creator that is empty or listed in
            // TUA_ChildUser under @ParentGuCode with CanView = 1. PardakhtNo is text, so the
            // descending sort compares characters; with six-digit padding this matches numeric
            // order.
            query = @"ALTER PROCEDURE [dbo].[usp_PardakhtSelectAll]
(
	@ParentGuCode uniqueidentifier,
	@FinancialYear int
)
AS
SET NOCOUNT ON
BEGIN
	SELECT tblPardakht.GPardakhtID, dbo.tblCoding.AccName, ISNULL(SDtl4.SubDetailName, '') AS SubDetailName, ISNULL(SDtl5.SubDetailName, '') AS SubDetailName5,
        ISNULL(SDtl6.SubDetailName, '') AS SubDetailName6, dbo.tblCoding.AccCode, ISNULL(SDtl4.SubDetailCode, '') AS SubDetailCode,
        ISNULL(SDtl5.SubDetailCode, '') AS SubDetailCode5, ISNULL(SDtl6.SubDetailCode, '') AS SubDetailCode6, ArticleTypeCode,
		CardNo, ShebaNo, AccountNo, OwnerName
	INTO #tmpDetail
	FROM tblPardakht INNER JOIN dbo.PardakhtDetail ON tblPardakht.GPardakhtID = dbo.PardakhtDetail.GPardakhtID LEFT OUTER JOIN
		dbo.tblCoding ON dbo.PardakhtDetail.GAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN
        dbo.tblSubDetailGroup AS SDtl4 ON dbo.PardakhtDetail.GTafzilID = SDtl4.GSubDetailID LEFT OUTER JOIN
        dbo.tblSubDetailGroup AS SDtl5 ON dbo.PardakhtDetail.GTafzilID5 = SDtl5.GSubDetailID LEFT OUTER JOIN
        dbo.tblSubDetailGroup AS SDtl6 ON SDtl6.GSubDetailID = dbo.PardakhtDetail.GTafzilID6
    WHERE FinancialYear = @FinancialYear
	SELECT COUNT(*) AS ZamimeCount, GOperID INTO #Attach FROM DORSANEX_Attachment..AttachedFiles GROUP BY GOperID
	SELECT Prd.GPardakhtID, Prd.RegDate, Prd.PardakhtNo, Prd.PardakhtDate, Prd.TotPrice, Snd.OperKind, Snd.GSanadID, Snd.SanadNo, Prd.Description, Prd.AtfNo,
		Prd.PardakhtKind, SPACE(50)AS PardakhtKindName, Prd.FinancialYear, Prd.CashPrice, Prd.BankPrice, Prd.PeygiriNo, Prd.CurrencyPriceNaghd, Prd.CurrencyRateNaghd,
		Prd.CurrencyPriceBank, Prd.CurrencyRateBank, Prd.GCompanyID, Prd.GCashID, Prd.GBankID, Prd.GCurrencyTypeIDNaghd, Prd.GCurrencyTypeIDBank, Prd.PardakhtID,
		TblAcc.AccCode, TblAcc.SubDetailCode, TblAcc.SubDetailCode5, TblAcc.SubDetailCode6, TblAcc.AccName, TblAcc.SubDetailName, TblAcc.SubDetailName5,
		TblAcc.SubDetailName6, Prd.OtherGAccID, Prd.OtherGTafzilID, Prd.OtherGTafzilID5, Prd.OtherGTafzilID6, cod.AccCode AS OtherAccCode, cod.AccName AS OtherAccName,
		SDtl5.SubDetailCode AS OtherTafzilCode5, SDtl5.SubDetailName AS OtherTafzilName5, SDtl4.SubDetailCode AS OtherTafzilCode, SDtl4.SubDetailName AS OtherTafzilName,
		SDtl6.SubDetailCode AS OtherTafzilCode6, SDtl6.SubDetailName AS OtherTafzilName6, Prd.GCurrencyTypeIDOther, OCR.CurrencyTypeName AS CurrencyTypeNameOther,
		Prd.CurrencyRateOther, Cr.uName AS CreatedByName, Prd.CreatedDate, Prd.CreatedBy, Lu.uName AS LastUpdatedByName, Prd.LastUpdatedDate, Prd.LastUpdatedBy,
		NCR.CurrencyTypeName AS CurrencyTypeNameNaghd, BCR.CurrencyTypeName AS CurrencyTypeNameBank, PDtl.TotalPrice, Prd.SentStatusCode, IsRequest, Prd.IsOffline,
		Prd.PardakhtReqStatusCode, PardakhtReqStatusName, Prd.GBranchId, BR.BranchName, Prd.GSaleReturnFactorMasterID, ISNULL(TblAcc.ArticleTypeCode, 0) AS ArticleTypeCode,
		Att.ZamimeCount, TblAcc.CardNo, TblAcc.ShebaNo, TblAcc.AccountNo, TblAcc.OwnerName, Csh.CashName, AccNo.AccountNo + ' ' + AccNo.AccountName AS BankName
	FROM dbo.tblPardakht AS Prd LEFT OUTER JOIN dbo.tblSanad AS Snd ON Prd.GPardakhtID = Snd.GOperID LEFT OUTER JOIN
		dbo.PardakhtReqStatus AS Prs ON Prd.PardakhtReqStatusCode = Prs.PardakhtReqStatusCode LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS SDtl6 ON Prd.OtherGTafzilID6 = SDtl6.GSubDetailID LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS SDtl4 ON Prd.OtherGTafzilID = SDtl4.GSubDetailID LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS SDtl5 ON Prd.OtherGTafzilID5 = SDtl5.GSubDetailID LEFT OUTER JOIN
		dbo.CurrencyType AS OCR ON Prd.GCurrencyTypeIDOther = OCR.GCurrencyTypeID LEFT OUTER JOIN
		dbo.CurrencyType AS NCR ON Prd.GCurrencyTypeIDNaghd = NCR.GCurrencyTypeID LEFT OUTER JOIN
		dbo.CurrencyType AS BCR ON Prd.GCurrencyTypeIDBank = BCR.GCurrencyTypeID LEFT OUTER JOIN
		dbo.Branches AS BR ON Prd.GBranchId = BR.GBranchId LEFT OUTER JOIN
		dbo.Cash AS Csh ON Prd.GCashId = Csh.GCashId LEFT OUTER JOIN
		dbo.tblAccountNo AS AccNo ON Prd.GBankID = AccNo.GAccountId LEFT OUTER JOIN
		dbo.tblCoding AS cod ON Prd.OtherGAccID = cod.GAccID OUTER APPLY
		(SELECT TOP 1 * FROM #tmpDetail WHERE #tmpDetail.GPardakhtID = Prd.GPardakhtID) AS TblAcc OUTER APPLY
		(SELECT SUM(Price) AS TotalPrice FROM PardakhtDetail WHERE GPardakhtID = Prd.GPardakhtID) AS PDtl LEFT OUTER JOIN
			TUA_User AS Cr ON Prd.CreatedBy = Cr.GuCode LEFT OUTER JOIN
			TUA_User AS Lu ON Prd.LastUpdatedBy = Lu.GuCode LEFT OUTER JOIN
			#Attach AS Att ON Prd.GPardakhtID = Att.GOperID
	WHERE IsRequest = 0 AND Prd.FinancialYear = @FinancialYear
		AND (ISNULL(Prd.CreatedBy, '00000000-0000-0000-0000-000000000000') IN (SELECT GuCode FROM  dbo.TUA_ChildUser WHERE ParentGuCode = @ParentGuCode AND CanView = 1)
			OR ISNULL(Prd.CreatedBy, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000')
	ORDER BY Prd.PardakhtNo DESC
	DROP TABLE #tmpDetail
	DROP TABLE #Attach
END";
            ExecuteCommand(query);

            // Same create-then-alter pattern as usp_PardakhtSelectAll: the TOP 1 body only makes
            // the view exist so the next ALTER VIEW can run.
            query = @"CREATE VIEW [dbo].[View_RequestPardakht]
AS
SELECT TOP 1 * FROM tblPardakht";
            ExecuteCommand(query);

            // Uses the same joins and columns as View_Pardakht, with IsOffline placed earlier in
            // the column list, but keeps only rows with IsRequest = 1. Because the flag is NOT
            // NULL, a payment shows in only one of the two views.
            query = @"ALTER VIEW [dbo].[View_RequestPardakht]
AS
SELECT Prd.GPardakhtID, Prd.RegDate, Prd.PardakhtNo, Prd.PardakhtDate, Prd.TotPrice, Snd.OperKind, Snd.GSanadID, Snd.SanadNo, Prd.Description, Prd.AtfNo,
    Prd.PardakhtKind, SPACE(50)AS PardakhtKindName, Prd.FinancialYear, Prd.CashPrice, Prd.BankPrice, Prd.PeygiriNo, Prd.CurrencyPriceNaghd, Prd.CurrencyRateNaghd,
	Prd.CurrencyPriceBank, Prd.CurrencyRateBank, Prd.GCompanyID, Prd.GCashID, Prd.GBankID, Prd.GCurrencyTypeIDNaghd, Prd.GCurrencyTypeIDBank, Prd.PardakhtID,
	TblAcc.AccCode, TblAcc.SubDetailCode, TblAcc.SubDetailCode5, TblAcc.SubDetailCode6, TblAcc.AccName, TblAcc.SubDetailName, TblAcc.SubDetailName5, Prd.IsOffline,
	TblAcc.SubDetailName6, Prd.OtherGAccID, Prd.OtherGTafzilID, Prd.OtherGTafzilID5, Prd.OtherGTafzilID6, cod.AccCode AS OtherAccCode, cod.AccName AS OtherAccName,
    SDtl5.SubDetailCode AS OtherTafzilCode5, SDtl5.SubDetailName AS OtherTafzilName5, SDtl4.SubDetailCode AS OtherTafzilCode, SDtl4.SubDetailName AS OtherTafzilName,
	SDtl6.SubDetailCode AS OtherTafzilCode6, SDtl6.SubDetailName AS OtherTafzilName6, Prd.GCurrencyTypeIDOther, OCR.CurrencyTypeName AS CurrencyTypeNameOther,
	Prd.CurrencyRateOther, Cr.uName AS CreatedByName, Prd.CreatedDate, Prd.CreatedBy, Lu.uName AS LastUpdatedByName, Prd.LastUpdatedDate, Prd.LastUpdatedBy,
	NCR.CurrencyTypeName AS CurrencyTypeNameNaghd, BCR.CurrencyTypeName AS CurrencyTypeNameBank, PDtl.TotalPrice, Prd.SentStatusCode, IsRequest,
	Prd.PardakhtReqStatusCode, PardakhtReqStatusName, Prd.GBranchId, BR.BranchName, Prd.GSaleReturnFactorMasterID, ISNULL(TblAcc.ArticleTypeCode, 0) AS ArticleTypeCode
FROM dbo.tblPardakht AS Prd LEFT OUTER JOIN dbo.tblSanad AS Snd ON Prd.GPardakhtID = Snd.GOperID LEFT OUTER JOIN
    dbo.PardakhtReqStatus AS Prs ON Prd.PardakhtReqStatusCode = Prs.PardakhtReqStatusCode LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl6 ON Prd.OtherGTafzilID6 = SDtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl4 ON Prd.OtherGTafzilID = SDtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl5 ON Prd.OtherGTafzilID5 = SDtl5.GSubDetailID LEFT OUTER JOIN
    dbo.CurrencyType AS OCR ON Prd.GCurrencyTypeIDOther = OCR.GCurrencyTypeID LEFT OUTER JOIN
    dbo.CurrencyType AS NCR ON Prd.GCurrencyTypeIDNaghd = NCR.GCurrencyTypeID LEFT OUTER JOIN
    dbo.CurrencyType AS BCR ON Prd.GCurrencyTypeIDBank = BCR.GCurrencyTypeID LEFT OUTER JOIN
    dbo.Branches AS BR ON Prd.GBranchId = BR.GBranchId LEFT OUTER JOIN
    dbo.tblCoding AS cod ON Prd.OtherGAccID = cod.GAccID OUTER APPLY
    (SELECT  TOP 1 dbo.tblCoding.AccName, ISNULL(SDtl4.SubDetailName, '') AS SubDetailName, ISNULL(SDtl5.SubDetailName, '') AS SubDetailName5,
        	ISNULL(SDtl6.SubDetailName, '') AS SubDetailName6, dbo.tblCoding.AccCode, ISNULL(SDtl4.SubDetailCode, '') AS SubDetailCode,
        	ISNULL(SDtl5.SubDetailCode, '') AS SubDetailCode5, ISNULL(SDtl6.SubDetailCode, '') AS SubDetailCode6, ArticleTypeCode
     FROM   dbo.PardakhtDetail LEFT OUTER JOIN dbo.tblCoding ON dbo.PardakhtDetail.GAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN
        dbo.tblSubDetailGroup AS SDtl4 ON dbo.PardakhtDetail.GTafzilID = SDtl4.GSubDetailID LEFT OUTER JOIN
        dbo.tblSubDetailGroup AS SDtl5 ON dbo.PardakhtDetail.GTafzilID5 = SDtl5.GSubDetailID LEFT OUTER JOIN
        dbo.tblSubDetailGroup AS SDtl6 ON SDtl6.GSubDetailID = dbo.PardakhtDetail.GTafzilID6
     WHERE  dbo.PardakhtDetail.GPardakhtID = Prd.GPardakhtID) AS TblAcc OUTER APPLY
    (SELECT SUM(Price) AS TotalPrice FROM PardakhtDetail WHERE GPardakhtID = Prd.GPardakhtID) AS PDtl LEFT OUTER JOIN
	TUA_User AS Cr ON Prd.CreatedBy = Cr.GuCode LEFT OUTER JOIN
	TUA_User AS Lu ON Prd.LastUpdatedBy = Lu.GuCode
WHERE IsRequest = 1";
            ExecuteCommand(query);

            // Writes all supplied fields and returns the GPardakhtID it was given as a one-row
            // result set; the key is not generated here. LastUpdatedBy, LastUpdatedDate,
            // SentStatusCode and PardakhtReqStatusCode are not set, so they take NULL or their
            // column defaults. Callers may omit the trailing parameters: IsRequest and IsOffline
            // default to 0 and the GUIDs to NULL. TotPrice, CashPrice and BankPrice are
            // numeric(18, 0), so 12.6 is stored as 13.
            query = @"ALTER PROCEDURE [dbo].[usp_tblPardakhtInsert]
(
    @GPardakhtID uniqueidentifier,
    @RegDate nvarchar(10),
    @PardakhtNo nvarchar(10),
    @PardakhtDate nvarchar(10),
    @TotPrice numeric(18, 0),
    @CashPrice numeric(18, 0),
    @GCashID uniqueidentifier,
    @Description nvarchar(500),
    @PardakhtKind nvarchar(10),
    @GBankID uniqueidentifier,
    @BankPrice numeric(18, 0),
    @PeygiriNo nvarchar(100),
    @FinancialYear int,
    @GCurrencyTypeIDNaghd uniqueidentifier,
    @CurrencyPriceNaghd decimal(18, 8),
    @CurrencyRateNaghd money,
    @GCurrencyTypeIDBank uniqueidentifier,
    @CurrencyPriceBank decimal(18, 8),
    @CurrencyRateBank money,
    @AtfNo nvarchar(10),
    @GCompanyID uniqueidentifier,
    @OtherGAccID uniqueidentifier,
    @OtherGTafzilID uniqueidentifier,
    @OtherGTafzilID5 uniqueidentifier,
    @OtherGTafzilID6 uniqueidentifier,
    @GCurrencyTypeIDOther uniqueidentifier,
    @CurrencyRateOther money,
    @CreatedDate nvarchar(10),
    @IsRequest bit = 0,
    @GBranchId uniqueidentifier = null,
    @CreatedBy uniqueidentifier = NULL,
    @GSaleReturnFactorMasterID uniqueidentifier = NULL,
    @IsOffline bit = 0
)
AS
SET NOCOUNT ON
INSERT INTO [tblPardakht]
(
    [GPardakhtID],
    [RegDate],
    [PardakhtNo],
    [PardakhtDate],
    [TotPrice],
    [CashPrice],
    [GBranchId],
    [GCashID],
    [Description],
    [PardakhtKind],
    [GBankID],
    [BankPrice],
    [PeygiriNo],
    [FinancialYear],
    [GCurrencyTypeIDNaghd],
    [CurrencyPriceNaghd],
    [CurrencyRateNaghd],
    [GCurrencyTypeIDBank],
    [CurrencyPriceBank],
    [CurrencyRateBank],
    [AtfNo],
    [GCompanyID],
    [OtherGAccID],
    [OtherGTafzilID],
    [OtherGTafzilID5],
    [OtherGTafzilID6],
    [GCurrencyTypeIDOther],
    [CurrencyRateOther],
    [IsRequest],
    [CreatedBy],
    [CreatedDate],
    [GSaleReturnFactorMasterID],
    [IsOffline]
) VALUES (
    @GPardakhtID,
    @RegDate,
    @PardakhtNo,
    @PardakhtDate,
    @TotPrice,
    @CashPrice,
    @GBranchId,
    @GCashID,
    @Description,
    @PardakhtKind,
    @GBankID,
    @BankPrice,
    @PeygiriNo,
    @FinancialYear,
    @GCurrencyTypeIDNaghd,
    @CurrencyPriceNaghd,
    @CurrencyRateNaghd,
    @GCurrencyTypeIDBank,
    @CurrencyPriceBank,
    @CurrencyRateBank,
    @AtfNo,
    @GCompanyID,
    @OtherGAccID,
    @OtherGTafzilID,
    @OtherGTafzilID5,
    @OtherGTafzilID6,
    @GCurrencyTypeIDOther,
    @CurrencyRateOther,
    @IsRequest,
    @CreatedBy,
    @CreatedDate,
    @GSaleReturnFactorMasterID,
    @IsOffline
)
SELECT @GPardakhtID AS GPardakhtID";
            ExecuteCommand(query);

            // Overwrites each listed column, including CreatedBy and CreatedDate, so a caller must
            // pass the stored creator values back or they are replaced; omitting @CreatedBy sets
            // it to NULL. SentStatusCode is cleared to NULL on every update, while GCompanyID,
            // IsOffline and PardakhtReqStatusCode are left untouched. An unknown @GPardakhtID
            // updates no rows and raises no error.
            query = @"ALTER PROCEDURE [dbo].[usp_tblPardakhtUpdate]
(
    @GPardakhtID uniqueidentifier,
    @RegDate nvarchar(10),
    @PardakhtNo nvarchar(10),
    @PardakhtDate nvarchar(10),
    @TotPrice numeric(18, 0),
    @CashPrice numeric(18, 0),
    @GCashID uniqueidentifier,
    @Description nvarchar(500),
    @PardakhtKind nvarchar(10),
    @GBankID uniqueidentifier,
    @BankPrice numeric(18, 0),
    @PeygiriNo nvarchar(100),
    @FinancialYear int,
    @GCurrencyTypeIDNaghd uniqueidentifier,
    @CurrencyPriceNaghd decimal(18, 8),
    @CurrencyRateNaghd money,
    @GCurrencyTypeIDBank uniqueidentifier,
    @CurrencyPriceBank decimal(18, 8),
    @CurrencyRateBank money,
    @AtfNo nvarchar(10),
    @OtherGAccID uniqueidentifier,
    @OtherGTafzilID uniqueidentifier,
    @OtherGTafzilID5 uniqueidentifier,
    @OtherGTafzilID6 uniqueidentifier,
    @GCurrencyTypeIDOther uniqueidentifier,
    @CurrencyRateOther money,
    @CreatedDate nvarchar(10),
    @LastUpdatedDate nvarchar(10),
    @IsRequest bit = 0,
    @GBranchId uniqueidentifier = null,
    @CreatedBy uniqueidentifier = NULL,
    @LastUpdatedBy uniqueidentifier = NULL,
    @GSaleReturnFactorMasterID uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
UPDATE
    [tblPardakht]
SET
    [RegDate] = @RegDate,
    [PardakhtNo] = @PardakhtNo,
    [PardakhtDate] = @PardakhtDate,
    [TotPrice] = @TotPrice,
    [CashPrice] = @CashPrice,
    [GBranchId] = @GBranchId,
    [GCashID] = @GCashID,
    [Description] = @Description,
    [PardakhtKind] = @PardakhtKind,
    [GBankID] = @GBankID,
    [BankPrice] = @BankPrice,
    [PeygiriNo] = @PeygiriNo,
    [FinancialYear] = @FinancialYear,
    [GCurrencyTypeIDNaghd] = @GCurrencyTypeIDNaghd,
    [CurrencyPriceNaghd] = @CurrencyPriceNaghd,
    [CurrencyRateNaghd] = @CurrencyRateNaghd,
    [GCurrencyTypeIDBank] = @GCurrencyTypeIDBank,
    [CurrencyPriceBank] = @CurrencyPriceBank,
    [CurrencyRateBank] = @CurrencyRateBank,
    [AtfNo] = @AtfNo,
    [OtherGAccID] = @OtherGAccID,
    [OtherGTafzilID] = @OtherGTafzilID,
    [OtherGTafzilID5] = @OtherGTafzilID5,
    [OtherGTafzilID6] = @OtherGTafzilID6,
    [GCurrencyTypeIDOther] = @GCurrencyTypeIDOther,
    [CurrencyRateOther] = @CurrencyRateOther,
    [SentStatusCode] = NULL,
    [IsRequest] = @IsRequest,
    [CreatedBy] = @CreatedBy,
    [CreatedDate] = @CreatedDate,
    [LastUpdatedBy] = @LastUpdatedBy,
    [LastUpdatedDate] = @LastUpdatedDate,
    [GSaleReturnFactorMasterID] = @GSaleReturnFactorMasterID
WHERE
    [GPardakhtID] = @GPardakhtID";
            ExecuteCommand(query);

            // Search report over payment headers, detail lines and sub-detail names. The first
            // SELECT LEFT-joins tblCheckDetail, so payments without a check are included with a
            // blank CheckKind. The second INNER-joins tblChkd on GParID and returns only payments
            // tied to a row there, under its own fixed label. UNION ALL keeps every row, so a
            // payment can appear once per detail line and check, in both halves. A NULL @GTafzilID
            // turns off the sub-detail filter.
            query = @"ALTER PROCEDURE [dbo].[rptRadyabiPardakht]
(
    @FromNo nvarchar(10),
    @ToNo nvarchar(10),
    @FromDate nvarchar(10),
    @ToDate nvarchar(10),
    @FromPrice decimal(18,0),
    @ToPrice decimal(18,0),
    @CheckNo nvarchar(20),
    @GTafzilID uniqueidentifier
)
AS
SELECT tblPardakht.PardakhtID, tblPardakht.GPardakhtID, tblPardakht.PardakhtNo,
    tblPardakht.PardakhtDate, tblPardakht.TotPrice, tblPardakht.CashPrice,
    tblPardakht.BankPrice, tblPardakht.PeygiriNo, PardakhtDetail.Price,
    tblCheckDetail.CheckSerial, tblCheckDetail.CheckDate, tblCheckDetail.CheckPrice,
    tblCheckDetail.CheckFor, tblCheckDetail.CheckSubject, tblSubDetailGroup.SubDetailName,
    CASE WHEN tblCheckDetail.CheckSerial IS NULL THEN '' ELSE N'چک پرداختی' END AS CheckKind
FROM PardakhtDetail INNER JOIN
    tblPardakht ON PardakhtDetail.GPardakhtID = tblPardakht.GPardakhtID INNER JOIN
    tblSubDetailGroup ON PardakhtDetail.GTafzilID = tblSubDetailGroup.GSubDetailID LEFT OUTER JOIN
    tblCheckDetail ON tblPardakht.GPardakhtID = tblCheckDetail.GOperID
WHERE  tblPardakht.PardakhtNo BETWEEN @FromNo AND @ToNo AND
    tblPardakht.PardakhtDate BETWEEN @FromDate AND @ToDate AND
    ISNULL(tblCheckDetail.CheckSerial,'') Like '%' + @CheckNo + '%' AND
    (PardakhtDetail.GTafzilID = @GTafzilID Or @GTafzilID IS NULL) AND
    (PardakhtDetail.Price BETWEEN @FromPrice AND @ToPrice
    OR tblPardakht.TotPrice BETWEEN @FromPrice AND @ToPrice
    OR tblPardakht.CashPrice BETWEEN @FromPrice AND @ToPrice
    OR tblPardakht.BankPrice BETWEEN @FromPrice AND @ToPrice
    OR ISNULL(tblCheckDetail.CheckPrice,0) BETWEEN @FromPrice AND @ToPrice)
UNION ALL
SELECT dbo.tblPardakht.PardakhtID, dbo.tblPardakht.GPardakhtID, dbo.tblPardakht.PardakhtNo,
    dbo.tblPardakht.PardakhtDate, dbo.tblPardakht.TotPrice, dbo.tblPardakht.CashPrice,
    dbo.tblPardakht.BankPrice, dbo.tblPardakht.PeygiriNo, dbo.PardakhtDetail.Price, dbo.tblChkd.CheckNo AS CheckSerial,
    dbo.tblChkd.SarDate AS CheckDate, dbo.tblChkd.CheckPrice, dbo.tblChkd.CheckFor,
    dbo.tblChkd.CheckSubject, dbo.tblSubDetailGroup.SubDetailName, N'چک دریافتی' AS CheckKind
FROM dbo.PardakhtDetail INNER JOIN
    dbo.tblPardakht ON dbo.PardakhtDetail.GPardakhtID = dbo.tblPardakht.GPardakhtID INNER JOIN
    dbo.tblSubDetailGroup ON dbo.PardakhtDetail.GTafzilID = dbo.tblSubDetailGroup.GSubDetailID INNER JOIN
    dbo.tblChkd ON dbo.tblPardakht.GPardakhtID = dbo.tblChkd.GParID
WHERE tblPardakht.PardakhtNo BETWEEN @FromNo AND @ToNo AND
    tblPardakht.PardakhtDate BETWEEN @FromDate AND @ToDate AND
    tblchkd.CheckNo Like '%' + @CheckNo + '%' AND
    (PardakhtDetail.GTafzilID = @GTafzilID Or @GTafzilID IS NULL) AND
    (PardakhtDetail.Price BETWEEN @FromPrice AND @ToPrice
    OR tblPardakht.TotPrice BETWEEN @FromPrice AND @ToPrice
    OR tblPardakht.CashPrice BETWEEN @FromPrice AND @ToPrice
    OR tblPardakht.BankPrice BETWEEN @FromPrice AND @ToPrice
    OR ISNULL(tblchkd.CheckPrice, 0) BETWEEN @FromPrice AND @ToPrice)";
            // The number and date ranges compare nvarchar text, so they follow numeric or calendar
            // order only when values share a fixed width: '000010' lies between '000001' and
            // '000020'. A row passes the price filter if any one of five amounts is in range. With
            // @FromPrice 100 and @ToPrice 200, a payment totalling 500 with a detail line of 150
            // is returned. A missing check counts as price 0.
            ExecuteCommand(query);
        }

        #endregion
    }
}
