/*
 * Brings tblPardakht and the database objects that read or write it up to the current schema by
 * sending a fixed series of T-SQL statements from one private method, one ExecuteCommand call
 * each. The order matters. Columns are added before the views and procedures that name them.
 * Duplicate numbers are renumbered before the unique index that forbids them. A view or procedure
 * that may be new is first created with a trivial body, so the following ALTER has an object to
 * replace. The database and the reused cmdText string are the only state the steps share.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Each ExecuteCommand call sends one batch, which CREATE or ALTER VIEW and PROCEDURE need,
        /// since each must be the first statement of its batch. The returned bool is ignored
        /// everywhere except for the audit columns, so the method branches on a step's outcome only
        /// there.
        /// </summary>
        private void Alter_Pardakht()
        {
            // Nullable with no default, so existing rows get NULL. The views join
            // GCurrencyTypeIDOther to CurrencyType to get CurrencyTypeNameOther, and the insert
            // and update procedures below write both columns.
            var cmdText = "ALTER TABLE dbo.tblPardakht ADD\r\n" +
                        "\tGCurrencyTypeIDOther uniqueidentifier NULL,\r\n" +
                        "\tCurrencyRateOther money NULL";
            ExecuteCommand(cmdText);

            // Adding a NOT NULL column with a DEFAULT constraint makes SQL Server fill every
            // existing row with 0. All rows already in the table therefore count as non-request
            // rows and stay in View_Pardakht and usp_PardakhtSelectAll, which filter on IsRequest
            // = 0. View_RequestPardakht shows only rows later saved with 1.
            cmdText = "ALTER TABLE dbo.tblPardakht ADD IsRequest bit NOT NULL CONSTRAINT " +
                    "DF_tblPardakht_IsRequest DEFAULT 0";
            ExecuteCommand(cmdText);

            // Existing rows get status code 0. The views look up PardakhtReqStatusName in
            // PardakhtReqStatus by this code with a LEFT JOIN, so a code with no matching row
            // gives a NULL name and the payment is still listed.
            cmdText = "ALTER TABLE dbo.tblPardakht ADD PardakhtReqStatusCode int NOT NULL CONSTRAINT " +
                    "DF_tblPardakht_PardakhtReqStatusCode DEFAULT 0";
            ExecuteCommand(cmdText);

            // A table can hold only one primary key, so the old one must be dropped before the
            // next step adds PK_tblPardakht_GPardakhtID. The replacement clusters the table on
            // GPardakhtID, the key every join and procedure here uses.
            cmdText = "ALTER TABLE dbo.tblPardakht DROP CONSTRAINT PK_tblPardakht";
            ExecuteCommand(cmdText);

            cmdText = "ALTER TABLE dbo.tblPardakht ADD CONSTRAINT\r\n" +
                    "\tPK_tblPardakht_GPardakhtID PRIMARY KEY CLUSTERED\r\n" +
                    "\t(\r\n" +
                    "\tGPardakhtID\r\n" +
                    "\t) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(cmdText);

            // None of the views or procedures altered below name this column, so they still
            // compile after it is dropped.
            cmdText = "ALTER TABLE dbo.tblPardakht DROP COLUMN RequestPardakhtDetailId";
            ExecuteCommand(cmdText);

            // GBranchId stays NULL for existing rows. The views LEFT JOIN Branches on it, so
            // BranchName is NULL until a branch is set through the insert or update procedure.
            cmdText = "ALTER TABLE dbo.tblPardakht ADD GBranchId uniqueidentifier NULL";
            ExecuteCommand(cmdText);

            // Two ALTER COLUMN statements go in one batch. decimal(18, 8) keeps eight digits after
            // the point and ten before it, the same type the insert and update procedures declare
            // for @CurrencyPriceNaghd and @CurrencyPriceBank.
            cmdText = "ALTER TABLE dbo.tblPardakht ALTER COLUMN CurrencyPriceNaghd decimal(18, 8)\r\n" +
                      "ALTER TABLE dbo.tblPardakht ALTER COLUMN CurrencyPriceBank decimal(18, 8)";
            ExecuteCommand(cmdText);

            // The audit columns hold a user GuCode and a date kept as a 10-character string, the
            // same nvarchar(10) form the procedures use for every date.
            cmdText = "ALTER TABLE dbo.tblPardakht ADD\r\n" +
                    "\tCreatedBy uniqueidentifier NULL,\r\n" +
                    "\tCreatedDate nvarchar(10) NULL,\r\n" +
                    "\tLastUpdatedBy uniqueidentifier NULL,\r\n" +
                    "\tLastUpdatedDate nvarchar(10) NULL";
            // The backfill runs only when ExecuteCommand reports that this ADD succeeded, so the
            // audit values are copied in only on a run where the columns are created.
            if (ExecuteCommand(cmdText))
            {
                // Copies the four audit values from the tblSanad row that shares the payment's
                // GSanadID. Payments with a NULL GSanadID or no matching tblSanad row are not
                // reached by the inner join and keep NULL audit columns for the next step.
                cmdText = "UPDATE dbo.tblPardakht SET\r\n" +
                        "\tCreatedBy = dbo.tblSanad.CreatedBy,\r\n" +
                        "\tLastUpdatedBy = dbo.tblSanad.LastUpdatedBy,\r\n" +
                        "\tCreatedDate = dbo.tblSanad.CreatedDate,\r\n" +
                        "\tLastUpdatedDate = dbo.tblSanad.LastUpdatedDate\r\n" +
                        "FROM dbo.tblPardakht INNER JOIN dbo.tblSanad ON dbo.tblPardakht.GSanadID = dbo.tblSanad.GSanadID";
                ExecuteCommand(cmdText);
                // Gives every payment still without a creator the GuCode of the TUA_User whose uID
                // is 'admin'; ISNULL makes a NULL CreatedBy and the zero GUID match alike. If no
                // such user exists, the subquery yields NULL and CreatedBy stays NULL; if several
                // users match, SQL Server rejects the statement. Rows given a creator here stop
                // counting as creator-less in usp_PardakhtSelectAll, so only users whose
                // TUA_ChildUser list includes that creator see them.
                cmdText = @"UPDATE tblPardakht SET
	CreatedBy = (SELECT GuCode FROM TUA_User WHERE uID = 'admin')
WHERE ISNULL(CreatedBy, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'";
                ExecuteCommand(cmdText);
            }


            // Nullable link that only the insert and update procedures write; the views pass it
            // through unchanged as GSaleReturnFactorMasterID.
            cmdText = "ALTER TABLE dbo.tblPardakht ADD GSaleReturnFactorMasterID uniqueidentifier NULL";
            ExecuteCommand(cmdText);

            // Widened to match the nvarchar(500) @Description parameter of the insert and update
            // procedures.
            cmdText = "ALTER TABLE dbo.tblPardakht ALTER COLUMN Description nvarchar(500)";
            ExecuteCommand(cmdText);

            // Runs only when some FinancialYear holds the same PardakhtNo more than once, and then
            // renumbers every payment in every year, not just the duplicates. ROW_NUMBER restarts
            // at 1 in each FinancialYear, ordering by PardakhtDate, then the old PardakhtNo (both
            // compared as text), then PardakhtID. RIGHT('000000' + n, 6) pads n to six digits: in
            // a year with two payments on one date and one later, the first two get '000001' and
            // '000002', split by old number and PardakhtID, and the later one '000003'. Past
            // 999999 only the last six digits remain.
            cmdText = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[tblPardakht] GROUP BY [FinancialYear], [PardakhtNo] HAVING COUNT(*) > 1)
BEGIN
	UPDATE tblPardakht SET [PardakhtNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM tblPardakht INNER JOIN (
		SELECT GPardakhtID, ROW_NUMBER() OVER (PARTITION BY FinancialYear ORDER BY PardakhtDate, PardakhtNo, PardakhtID) AS NID
		FROM tblPardakht) AS PPT ON tblPardakht.GPardakhtID = PPT.GPardakhtID
END";
            ExecuteCommand(cmdText);

            // Must come after the renumbering, because CREATE UNIQUE INDEX fails while any
            // (PardakhtNo, FinancialYear) pair is repeated. From here on, an insert or update that
            // would repeat a number within one year is rejected, while the same number in two
            // different years is allowed.
            cmdText = @"CREATE UNIQUE NONCLUSTERED INDEX IX_PardakhtNo ON dbo.tblPardakht
	(
	PardakhtNo,
	FinancialYear
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(cmdText);

            // Widened to the nvarchar(100) that the insert and update procedures declare for
            // @PeygiriNo.
            cmdText = "ALTER TABLE dbo.tblPardakht ALTER COLUMN PeygiriNo nvarchar(100)";
            ExecuteCommand(cmdText);

            // Existing rows get 0. The insert procedure sets IsOffline from a parameter defaulting
            // to 0, and the update procedure never writes it, so the value chosen at insert is
            // kept.
            cmdText = "ALTER TABLE dbo.tblPardakht ADD IsOffline bit NOT NULL CONSTRAINT DF_tblPardakht_IsOffline DEFAULT 0";
            ExecuteCommand(cmdText);

            // Lists non-request payments with their tblSanad fields (matched through GOperID),
            // status name, Other account and its three tafzil levels, currency names, branch, and
            // creator and last-updater names. Every lookup is a LEFT JOIN, so a missing match
            // gives NULL columns and the payment is still listed. TblAcc takes the codes of one
            // PardakhtDetail line by TOP 1 with no ORDER BY, so with several lines which line is
            // used is not fixed. PDtl sums every line's Price and is NULL for a payment with no
            // lines. ALTER VIEW needs the view to exist already.
            cmdText = @"ALTER VIEW [dbo].[View_Pardakht]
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
            ExecuteCommand(cmdText);

            // A trivial body whose only job is to make the procedure exist, so the ALTER that
            // follows can always replace it. When the procedure already exists, this CREATE fails
            // and only the ALTER takes effect.
            cmdText = @"CREATE PROCEDURE [dbo].[usp_PardakhtSelectAll]
AS
SELECT * FROM dbo.tblPardakht";
            ExecuteCommand(cmdText);

            // Returns the visible non-request payments of @FinancialYear. It first copies every
            // detail line of that year into #tmpDetail, with its account and tafzil names and its
            // CardNo, ShebaNo, AccountNo and OwnerName. It also counts attachments per GOperID
            // from AttachedFiles in the attachment database into #Attach. Each payment is then
            // joined to one #tmpDetail line, its detail total and its attachment count, which is
            // NULL when it has none. A payment is shown when its creator is listed in
            // TUA_ChildUser under @ParentGuCode with CanView = 1, or when it has no creator. Since
            // renumbered PardakhtNo values are zero-padded, the text sort DESC matches numeric
            // order: '000010' comes before '000009'.
            cmdText = @"ALTER PROCEDURE [dbo].[usp_PardakhtSelectAll]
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
            ExecuteCommand(cmdText);

            // Same stub pattern as usp_PardakhtSelectAll: it gives the following ALTER VIEW an
            // object to replace on a database that lacks the view.
            cmdText = @"CREATE VIEW [dbo].[View_RequestPardakht]
AS
SELECT TOP 1 * FROM tblPardakht";
            ExecuteCommand(cmdText);

            // Mirrors View_Pardakht column for column, except that IsOffline sits earlier in the
            // select list, and filters on IsRequest = 1. A row therefore moves between the two
            // views when the update procedure changes its IsRequest flag.
            cmdText = @"ALTER VIEW [dbo].[View_RequestPardakht]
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
            ExecuteCommand(cmdText);

            // Inserts one row and returns its GPardakhtID as a one-row result set, which a caller
            // can read as a scalar. The trailing parameters have defaults, so a caller that omits
            // them stores IsRequest 0, IsOffline 0, and a NULL branch, creator and sale-return
            // link. LastUpdatedBy, LastUpdatedDate, SentStatusCode and PardakhtReqStatusCode are
            // not in the column list, so they get whatever the table supplies; for
            // PardakhtReqStatusCode that is 0 from its constraint.
            cmdText = @"ALTER PROCEDURE [dbo].[usp_tblPardakhtInsert]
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
            ExecuteCommand(cmdText);

            // Overwrites every listed column from its parameter, including CreatedBy and
            // CreatedDate, so a caller must pass the original creator and date back in. Leaving
            // @CreatedBy at its NULL default clears the creator, and the row then becomes visible
            // to every user of usp_PardakhtSelectAll. SentStatusCode is reset to NULL on each
            // update. GCompanyID, IsOffline and PardakhtReqStatusCode are not written and keep
            // their stored values.
            cmdText = @"ALTER PROCEDURE [dbo].[usp_tblPardakhtUpdate]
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
            ExecuteCommand(cmdText);

            // Search report in two parts joined by UNION ALL. The first part takes each detail
            // line together with any tblCheckDetail row matched by GOperID, or with none. The
            // second takes only lines whose payment has a tblChkd row matched by GParID. A fixed
            // label in CheckKind tells the two kinds of check apart. Number and date ranges
            // compare nvarchar values as text, so they behave numerically only for equal-length
            // zero-padded values, as in '000005' BETWEEN '000001' AND '000020'. A NULL @GTafzilID
            // turns off the tafzil filter. A NULL @CheckNo makes the LIKE pattern NULL, so no row
            // matches.
            cmdText = @"ALTER PROCEDURE [dbo].[rptRadyabiPardakht]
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
            // In this report a row passes the price test when any one of the detail Price,
            // TotPrice, CashPrice, BankPrice or check amount falls in the range. With @FromPrice
            // 1000 and @ToPrice 5000, a payment whose TotPrice is 8000 is still returned through a
            // detail line of 3000. A payment appears once for each pairing of a detail line with a
            // matching check.
            ExecuteCommand(cmdText);
        }
    }
}
