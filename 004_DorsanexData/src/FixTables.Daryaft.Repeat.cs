/*
 * Brings the database schema and stored SQL objects for receipts up to the shape the data layer
 * expects, by sending one SQL statement or batch at a time through ExecuteCommand. The receipt
 * steps run in dependency order: columns are added or widened first, existing rows are backfilled
 * and renumbered, then the unique index, the listing view, the check-number view and the select,
 * insert and update procedures are written against those columns. The only branch on a result is
 * the audit backfill, which runs only when ExecuteCommand returns true for the statement that adds
 * the audit columns. A second step creates and seeds a payment-request status lookup table and
 * then adds flag columns to it.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs four trigger-related steps in a fixed order. The DeletedBy column change comes
        /// first, ahead of the trigger steps. The delete trigger is created before it is altered,
        /// because SQL Server's ALTER TRIGGER needs an existing trigger to change. The
        /// insert/update trigger is created last.
        /// </summary>
        public void SetNewDataChange_TRIGGER()
        {
            Alter_Tables_For_ADD_DeletedBy();
            Create_Trigger_Delete();
            Alter_Trigger_Delete();
            Create_Trigger_IU();
        }

        /// <summary>
        /// Receipt migration, applied as separate statements so each can be run and judged on its
        /// own. Column additions and type changes come before the view and procedures that name
        /// those columns. The duplicate-number cleanup comes before the unique index that would
        /// otherwise refuse to build.
        /// </summary>
        private void Daryaft()
        {
            // Both new columns are nullable, so existing rows get NULL and need no backfill; the
            // view and procedures later read them as the "other" currency and rate.
            var S = "ALTER TABLE dbo.tblDaryaft ADD" +
                    "\r\n\tGCurrencyTypeIDOther uniqueidentifier NULL," +
                    "\r\n\tCurrencyRateOther money NULL";

            ExecuteCommand(S);

            // Nullable link column; View_Daryaft and usp_DaryaftSelectAll LEFT JOIN it to
            // PreFactorMaster, so receipts without a link still appear with a NULL PreFactorNo.
            S = "ALTER TABLE dbo.tblDaryaft ADD GPreFactorMasterId uniqueidentifier NULL";

            ExecuteCommand(S);

            // Both ALTER COLUMN statements travel in one batch. The new decimal(18, 8) type
            // matches the @CurrencyPriceNaghd and @CurrencyPriceBank parameters of the insert and
            // update procedures further down.
            S = "ALTER TABLE dbo.tblDaryaft ALTER COLUMN CurrencyPriceNaghd decimal(18, 8)" +
                "\r\nALTER TABLE dbo.tblDaryaft ALTER COLUMN CurrencyPriceBank decimal(18, 8)";

            ExecuteCommand(S);

            // Audit columns. The dates are stored as 10-character strings, matching the
            // nvarchar(10) @CreatedDate and @LastUpdatedDate procedure parameters.
            S = "ALTER TABLE dbo.tblDaryaft ADD" +
                "\r\n\tCreatedBy uniqueidentifier NULL," +
                "\r\n\tCreatedDate nvarchar(10) NULL," +
                "\r\n\tLastUpdatedBy uniqueidentifier NULL," +
                "\r\n\tLastUpdatedDate nvarchar(10) NULL";

            // The backfill below runs only when ExecuteCommand returns true for the ADD, so it is
            // tied to the same call that added the columns.
            if (ExecuteCommand(S))
            {
                // Copies the four audit values from the accounting document linked by GSanadID.
                // Because this is an INNER JOIN, receipts with no matching tblSanad row keep NULL
                // and are handled by the next statement.
                S = "UPDATE dbo.tblDaryaft SET" +
                    "\r\n\tCreatedBy = dbo.tblSanad.CreatedBy," +
                    "\r\n\tLastUpdatedBy = dbo.tblSanad.LastUpdatedBy," +
                    "\r\n\tCreatedDate = dbo.tblSanad.CreatedDate," +
                    "\r\n\tLastUpdatedDate = dbo.tblSanad.LastUpdatedDate" +
                    "\r\nFROM dbo.tblDaryaft INNER JOIN dbo.tblSanad ON dbo.tblDaryaft.GSanadID = dbo.tblSanad.GSanadID";

                ExecuteCommand(S);

                // Any receipt still without a creator, whether NULL or the all-zero id, gets the
                // GuCode of the TUA_User row whose uID is 'admin'. If no such user exists, the
                // subquery yields NULL and the rows stay without a creator.
                S = "UPDATE tblDaryaft SET" +
                    "\r\n\tCreatedBy = (SELECT GuCode FROM TUA_User WHERE uID = 'admin')" +
                    "\r\nWHERE ISNULL(CreatedBy, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'";

                ExecuteCommand(S);
            }



            // Trims DaryaftKind and right-pads it with '0' to exactly 7 characters. For example,
            // '101' becomes LEFT('101' + '0000000', 7) = '1010000', and an empty value becomes
            // '0000000'. Values already 7 or more characters long fail the WHERE and are left as
            // they are. A NULL also fails it, because LEN(NULL) is NULL.
            S = "UPDATE  tblDaryaft SET" +
                "\r\n\tDaryaftKind = LEFT(LTRIM(RTRIM(DaryaftKind)) + '0000000', 7)" +
                "\r\nWHERE LEN(LTRIM(RTRIM(DaryaftKind))) < 7";

            ExecuteCommand(S);

            // Runs only if some (FinancialYear, DaryaftNo) pair occurs more than once, but it then
            // renumbers every receipt, not just the duplicates. Within each year, rows are
            // numbered by date, old number and DaryaftID, then zero-padded to six digits: the 7th
            // row becomes RIGHT('000000' + '7', 6) = '000007'. A row number of 1234567 would keep
            // only its last six digits, '234567'. This step must come before the unique index
            // below.
            S = "IF EXISTS (SELECT TOP 1 1 FROM [dbo].[tblDaryaft] GROUP BY [FinancialYear], [DaryaftNo] HAVING COUNT(*) > 1)" +
                "\r\nBEGIN" +
                "\r\n\tUPDATE tblDaryaft SET [DaryaftNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)" +
                "\r\n\tFROM tblDaryaft INNER JOIN (" +
                "\r\n\t\tSELECT GDaryaftID, ROW_NUMBER() OVER (PARTITION BY FinancialYear ORDER BY DaryaftDate, DaryaftNo, DaryaftID) AS NID" +
                "\r\n\t\tFROM tblDaryaft) AS PPT ON tblDaryaft.GDaryaftID = PPT.GDaryaftID" +
                "\r\nEND";

            ExecuteCommand(S);

            // Enforces one DaryaftNo per FinancialYear. Creating the index fails if duplicates
            // remain, and once it exists the insert and update procedures get an error for a
            // repeated number in the same year.
            S = "CREATE UNIQUE NONCLUSTERED INDEX IX_DaryaftNo ON dbo.tblDaryaft" +
                "\r\n\t(" +
                "\r\n\tDaryaftNo," +
                "\r\n\tFinancialYear" +
                "\r\n\t) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";

            ExecuteCommand(S);

            // The width matches the nvarchar(500) @Description parameter of both procedures.
            S = "ALTER TABLE dbo.tblDaryaft ALTER COLUMN [Description] nvarchar(500)";

            ExecuteCommand(S);

            // Because the column is NOT NULL with a named default, existing rows receive 1 when it
            // is added. IsOffline below works the same way with 0.
            S = "ALTER TABLE dbo.tblDaryaft ADD [CanChangePrice] bit NOT NULL CONSTRAINT DF_tblDaryaft_CanChangePrice DEFAULT 1";

            ExecuteCommand(S);

            S = "ALTER TABLE dbo.tblDaryaft ADD [IsOffline] bit NOT NULL CONSTRAINT DF_tblDaryaft_IsOffline DEFAULT 0";

            ExecuteCommand(S);

            // Listing view with one output row per receipt and matching tblSanad row, since
            // tblSanad is joined on GOperID. The first OUTER APPLY takes a single detail line (TOP
            // 1, no ORDER BY) for the account and sub-detail codes and names; a receipt with no
            // detail lines gets NULLs there. TotalPrice is the SUM of detail Price, so it is NULL
            // when there are no details. DaryaftKindName is 50 spaces and is not computed in SQL.
            // Creator and last-updater names come from TUA_User.
            S = "ALTER VIEW [dbo].[View_Daryaft]" +
                "\r\nAS" +
                "\r\nSELECT dry.DaryaftID, dry.GDaryaftID, dry.DaryaftNo, dry.AtfNo, dry.DaryaftDate, Snd.OperKind, Snd.SanadNo, Snd.GSanadID, dry.RegDate," +
                "\r\n\tBnk.AccountNo + N' ' + AccountName AS Bankname, Csh.CashName, dry.TotPrice, dry.CashPrice, dry.[Description], dry.GCashID," +
                "\r\n\tdry.DaryaftKind, SPACE(50) AS DaryaftKindName, dry.FinancialYear, dry.GBankID, dry.FishPrice, dry.FishNo, dry.GCompanyID," +
                "\r\n\tdry.CurrencyPriceNaghd, dry.CurrencyRateNaghd, dry.CurrencyPriceBank, dry.CurrencyRateBank, dry.GCurrencyTypeIDNaghd, dry.IsOffline," +
                "\r\n\tdry.GCurrencyTypeIDBank, DDtl.TotalPrice, dry.SentStatusCode, TblAcc.AccCode, TblAcc.SubDetailCode, TblAcc.GTafzilID, TblAcc.SubDetailCode5," +
                "\r\n\tTblAcc.SubDetailCode6, TblAcc.AccName, TblAcc.SubDetailName, TblAcc.SubDetailName5, TblAcc.SubDetailName6, dry.OtherGAccID, dry.OtherGTafzilID," +
                "\r\n\tdry.OtherGTafzilID5, dry.OtherGTafzilID6, Cd.AccCode AS OtherAccCode, Cd.AccName AS OtherAccName, SbDtl5.SubDetailCode AS OtherTafzilCode5," +
                "\r\n\tSbDtl5.SubDetailName AS OtherTafzilName5, SbDtl4.SubDetailCode AS OtherTafzilCode, SbDtl4.SubDetailName AS OtherTafzilName," +
                "\r\n\tSbDtl6.SubDetailCode AS OtherTafzilCode6, SbDtl6.SubDetailName AS OtherTafzilName6, dry.GCurrencyTypeIDOther, OCR.CurrencyTypeName AS CurrencyTypeNameOther," +
                "\r\n\tdry.CurrencyRateOther, NCR.CurrencyTypeName AS CurrencyTypeNameNaghd, BCR.CurrencyTypeName AS CurrencyTypeNameBank, dry.GPreFactorMasterId," +
                "\r\n\tPreFactorNo, Cr.uName AS CreatedByName, dry.CreatedDate, dry.CreatedBy, Lu.uName AS LastUpdatedByName, dry.LastUpdatedDate, dry.LastUpdatedBy, CanChangePrice" +
                "\r\nFROM dbo.tblDaryaft AS dry LEFT OUTER JOIN dbo.tblSanad AS Snd ON dry.GDaryaftID = Snd.GOperID LEFT OUTER JOIN" +
                "\r\n    dbo.Cash AS Csh ON dry.GCashID = Csh.GCashID LEFT OUTER JOIN" +
                "\r\n    dbo.tblAccountNo AS Bnk ON dry.GBankID = Bnk.GBankID LEFT OUTER JOIN" +
                "\r\n    dbo.tblSubDetailGroup AS SbDtl6 ON dry.OtherGTafzilID6 = SbDtl6.GSubDetailID LEFT OUTER JOIN" +
                "\r\n    dbo.tblSubDetailGroup AS SbDtl4 ON dry.OtherGTafzilID = SbDtl4.GSubDetailID LEFT OUTER JOIN" +
                "\r\n    dbo.tblSubDetailGroup AS SbDtl5 ON dry.OtherGTafzilID5 = SbDtl5.GSubDetailID LEFT OUTER JOIN" +
                "\r\n    dbo.CurrencyType AS OCR ON dry.GCurrencyTypeIDOther = OCR.GCurrencyTypeID LEFT OUTER JOIN" +
                "\r\n    dbo.CurrencyType AS NCR ON dry.GCurrencyTypeIDNaghd = NCR.GCurrencyTypeID LEFT OUTER JOIN" +
                "\r\n    dbo.CurrencyType AS BCR ON dry.GCurrencyTypeIDBank = BCR.GCurrencyTypeID LEFT OUTER JOIN" +
                "\r\n    dbo.tblCoding AS Cd ON dry.OtherGAccID = Cd.GAccID LEFT OUTER JOIN" +
                "\r\n    dbo.PreFactorMaster AS Pfm ON dry.GPreFactorMasterId = Pfm.GPreFactorMasterId OUTER APPLY" +
                "\r\n\t(SELECT TOP 1 dbo.tblCoding.AccName, dbo.tblCoding.AccCode, dbo.DaryaftDetail.GTafzilID," +
                "\r\n\t\t   ISNULL(SbDtl4.SubDetailName, '') AS SubDetailName, ISNULL(SbDtl4.SubDetailCode, '') AS SubDetailCode," +
                "\r\n           ISNULL(SbDtl5.SubDetailName, '') AS SubDetailName5, ISNULL(SbDtl5.SubDetailCode, '') AS SubDetailCode5," +
                "\r\n           ISNULL(SbDtl6.SubDetailName, '') AS SubDetailName6, ISNULL(SbDtl6.SubDetailCode, '') AS SubDetailCode6" +
                "\r\n     FROM   dbo.DaryaftDetail INNER JOIN dbo.tblCoding ON dbo.DaryaftDetail.GAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN" +
                "\r\n        dbo.tblSubDetailGroup AS SbDtl6 ON SbDtl6.GSubDetailID = dbo.DaryaftDetail.GTafzilID6 LEFT OUTER JOIN" +
                "\r\n        dbo.tblSubDetailGroup AS SbDtl5 ON dbo.DaryaftDetail.GTafzilID5 = SbDtl5.GSubDetailID LEFT OUTER JOIN" +
                "\r\n        dbo.tblSubDetailGroup AS SbDtl4 ON dbo.DaryaftDetail.GTafzilID = SbDtl4.GSubDetailID" +
                "\r\n     WHERE  dbo.DaryaftDetail.GDaryaftID = dry.GDaryaftID) AS TblAcc OUTER APPLY" +
                "\r\n\t\t(SELECT SUM(Price) AS TotalPrice FROM DaryaftDetail WHERE GDaryaftID = dry.GDaryaftID) AS DDtl LEFT OUTER JOIN" +
                "\r\n\tTUA_User AS Cr ON dry.CreatedBy = Cr.GuCode LEFT OUTER JOIN" +
                "\r\n\tTUA_User AS Lu ON dry.LastUpdatedBy = Lu.GuCode";

            ExecuteCommand(S);

            // Gives one row per receipt that has at least one tblChkd row, listing its check
            // numbers joined by commas. FOR XML PATH('') concatenates 'CheckNo,' items, and
            // LEFT(..., LEN - 1) drops the final comma: checks 12 and 34 give '12,34,' and then
            // '12,34'. DISTINCT collapses the outer join, which yields one row per check, to one
            // row per receipt.
            S = "CREATE VIEW [dbo].[View_DaryaftCheck]" +
                "\r\nAS" +
                "\r\nSELECT Main.GDaryaftID," +
                "\r\n       Left(Main.ChkNo,LEN(Main.ChkNo)-1) AS \"ChkdNumbers\"" +
                "\r\nFROM" +
                "\r\n    (" +
                "\r\n        SELECT DISTINCT dry2.GDaryaftID," +
                "\r\n            (" +
                "\r\n                SELECT Chk.CheckNo + ',' AS[text()]" +
                "\r\n                FROM tblChkd Chk INNER JOIN tblDaryaft dry ON Chk.GOperID = dry.GDaryaftID" +
                "\r\n                WHERE dry.GDaryaftID = dry2.GDaryaftID" +
                "\r\n                ORDER BY dry.GDaryaftID" +
                "\r\n                For XML PATH('')" +
                "\r\n            ) ChkNo" +
                "\r\n        FROM tblChkd Chk2 INNER JOIN tblDaryaft dry2 ON Chk2.GOperID = dry2.GDaryaftID" +
                "\r\n    ) [Main]";

            ExecuteCommand(S);

            // Creates a parameterless procedure so the object exists. The ALTER that follows can
            // then replace its body and parameters, because ALTER PROCEDURE cannot create a
            // missing procedure.
            S = "CREATE PROCEDURE [dbo].[usp_DaryaftSelectAll]" +
                "\r\nAS" +
                "\r\nSELECT * FROM tblDaryaft";

            ExecuteCommand(S);

            // Rows are limited to the year and to receipts whose creator is a viewable child of
            // @ParentGuCode. Rows with no creator, whether NULL or the all-zero id, are returned
            // to everyone. Attachment counts come from a separate DORSANEX_Attachment database,
            // which must be reachable on the same server for the procedure to run. TotalPrice here
            // is the header TotPrice, not the sum of detail lines used by the view.
            S = "ALTER PROCEDURE [dbo].[usp_DaryaftSelectAll]" +
                "\r\n(" +
                "\r\n\t@ParentGuCode uniqueidentifier," +
                "\r\n\t@FinancialYear int" +
                "\r\n)" +
                "\r\nAS" +
                "\r\nSET NOCOUNT ON" +
                "\r\nBEGIN" +
                "\r\n\tSELECT tblDaryaft.GDaryaftID, dbo.tblCoding.AccName, dbo.tblCoding.AccCode," +
                "\r\n\t\tISNULL(SbDtl4.SubDetailName, '') AS SubDetailName, ISNULL(SbDtl4.SubDetailCode, '') AS SubDetailCode," +
                "\r\n\t\tISNULL(SbDtl5.SubDetailName, '') AS SubDetailName5, ISNULL(SbDtl5.SubDetailCode, '') AS SubDetailCode5," +
                "\r\n\t\tISNULL(SbDtl6.SubDetailName, '') AS SubDetailName6, ISNULL(SbDtl6.SubDetailCode, '') AS SubDetailCode6" +
                "\r\n\tINTO #tmpDetail" +
                "\r\n\tFROM tblDaryaft INNER JOIN dbo.DaryaftDetail ON tblDaryaft.GDaryaftID = dbo.DaryaftDetail.GDaryaftID INNER JOIN" +
                "\r\n\t\tdbo.tblCoding ON dbo.DaryaftDetail.GAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN" +
                "\r\n\t\tdbo.tblSubDetailGroup AS SbDtl6 ON SbDtl6.GSubDetailID = dbo.DaryaftDetail.GTafzilID6 LEFT OUTER JOIN" +
                "\r\n\t\tdbo.tblSubDetailGroup AS SbDtl5 ON dbo.DaryaftDetail.GTafzilID5 = SbDtl5.GSubDetailID LEFT OUTER JOIN" +
                "\r\n\t\tdbo.tblSubDetailGroup AS SbDtl4 ON dbo.DaryaftDetail.GTafzilID = SbDtl4.GSubDetailID" +
                "\r\n\tWHERE FinancialYear = @FinancialYear" +
                "\r\n\tSELECT COUNT(*) AS ZamimeCount, GOperID INTO #Attach FROM DORSANEX_Attachment..AttachedFiles GROUP BY GOperID" +
                "\r\n\tSELECT dry.DaryaftID, dry.GDaryaftID, dry.DaryaftNo, dry.AtfNo, dry.DaryaftDate, Snd.OperKind, Snd.SanadNo, Snd.GSanadID, dry.RegDate, CanChangePrice," +
                "\r\n\t\tdry.TotPrice, dry.CashPrice, dry.[Description], dry.GCashID, dry.DaryaftKind, SPACE(50) AS DaryaftKindName, dry.FinancialYear," +
                "\r\n\t\tdry.GBankID, dry.FishPrice, dry.FishNo, dry.GCompanyID, dry.CurrencyPriceNaghd, dry.CurrencyRateNaghd, dry.CurrencyPriceBank, dry.IsOffline," +
                "\r\n\t\tdry.CurrencyRateBank, dry.GCurrencyTypeIDNaghd, dry.GCurrencyTypeIDBank, dry.TotPrice AS TotalPrice, dry.SentStatusCode, TblAcc.AccCode," +
                "\r\n\t\tTblAcc.SubDetailCode, TblAcc.SubDetailCode5, TblAcc.SubDetailCode6, TblAcc.AccName, TblAcc.SubDetailName, TblAcc.SubDetailName5," +
                "\r\n\t\tTblAcc.SubDetailName6, dry.OtherGAccID, dry.OtherGTafzilID, dry.OtherGTafzilID5, dry.OtherGTafzilID6, Cd.AccCode AS OtherAccCode," +
                "\r\n\t\tCd.AccName AS OtherAccName, SbDtl5.SubDetailCode AS OtherTafzilCode5, SbDtl5.SubDetailName AS OtherTafzilName5, SbDtl4.SubDetailCode AS OtherTafzilCode," +
                "\r\n\t\tSbDtl4.SubDetailName AS OtherTafzilName, SbDtl6.SubDetailCode AS OtherTafzilCode6, SbDtl6.SubDetailName AS OtherTafzilName6, dry.GCurrencyTypeIDOther," +
                "\r\n\t\tOCR.CurrencyTypeName AS CurrencyTypeNameOther, dry.CurrencyRateOther, NCR.CurrencyTypeName AS CurrencyTypeNameNaghd, BCR.CurrencyTypeName AS CurrencyTypeNameBank," +
                "\r\n\t\tdry.GPreFactorMasterId, PreFactorNo, Cr.uName AS CreatedByName, dry.CreatedDate, dry.CreatedBy, Lu.uName AS LastUpdatedByName, dry.LastUpdatedDate, dry.LastUpdatedBy, Att.ZamimeCount" +
                "\r\n\tFROM dbo.tblDaryaft AS dry LEFT OUTER JOIN dbo.tblSanad AS Snd ON dry.GDaryaftID = Snd.GOperID LEFT OUTER JOIN" +
                "\r\n\t\tdbo.tblSubDetailGroup AS SbDtl6 ON dry.OtherGTafzilID6 = SbDtl6.GSubDetailID LEFT OUTER JOIN" +
                "\r\n\t\tdbo.tblSubDetailGroup AS SbDtl4 ON dry.OtherGTafzilID = SbDtl4.GSubDetailID LEFT OUTER JOIN" +
                "\r\n\t\tdbo.tblSubDetailGroup AS SbDtl5 ON dry.OtherGTafzilID5 = SbDtl5.GSubDetailID LEFT OUTER JOIN" +
                "\r\n\t\tdbo.CurrencyType AS OCR ON dry.GCurrencyTypeIDOther = OCR.GCurrencyTypeID LEFT OUTER JOIN" +
                "\r\n\t\tdbo.CurrencyType AS NCR ON dry.GCurrencyTypeIDNaghd = NCR.GCurrencyTypeID LEFT OUTER JOIN" +
                "\r\n\t\tdbo.CurrencyType AS BCR ON dry.GCurrencyTypeIDBank = BCR.GCurrencyTypeID LEFT OUTER JOIN" +
                "\r\n\t\tdbo.tblCoding AS Cd ON dry.OtherGAccID = Cd.GAccID LEFT OUTER JOIN" +
                "\r\n\t\tdbo.PreFactorMaster AS Pfm ON dry.GPreFactorMasterId = Pfm.GPreFactorMasterId OUTER APPLY" +
                "\r\n\t\t(SELECT TOP 1 * FROM #tmpDetail WHERE #tmpDetail.GDaryaftID = dry.GDaryaftID) AS TblAcc LEFT OUTER JOIN" +
                "\r\n\t\tTUA_User AS Cr ON dry.CreatedBy = Cr.GuCode LEFT OUTER JOIN" +
                "\r\n\t\tTUA_User AS Lu ON dry.LastUpdatedBy = Lu.GuCode LEFT OUTER JOIN" +
                "\r\n\t\t#Attach AS Att ON dry.GDaryaftID = Att.GOperID" +
                "\r\n\tWHERE dry.FinancialYear = @FinancialYear" +
                "\r\n\t\tAND (ISNULL(dry.CreatedBy, '00000000-0000-0000-0000-000000000000') IN (SELECT GuCode FROM  dbo.TUA_ChildUser WHERE ParentGuCode = @ParentGuCode AND CanView = 1)" +
                "\r\n\t\t\tOR ISNULL(dry.CreatedBy, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000')" +
                "\r\n\tORDER BY DaryaftNo DESC" +
                "\r\n\tDROP TABLE #tmpDetail" +
                "\r\nEND";

            // The #tmpDetail step collects detail-line account data for all receipts of the year
            // before the creator filter is applied. ZamimeCount is NULL for receipts with no
            // attachment rows. Sorting by DaryaftNo DESC compares text, which matches numeric
            // order only for equal-width numbers such as the six-digit values produced by the
            // renumbering above: unpadded, '99' would sort above '100'.
            ExecuteCommand(S);

            // The width matches the nvarchar(100) @FishNo parameter of the insert and update
            // procedures.
            S = "ALTER TABLE tblDaryaft ALTER COLUMN FishNo nvarchar(100)";

            ExecuteCommand(S);

            // Insert procedure. It returns the caller-supplied @GDaryaftID as a one-row result set
            // instead of generating an id. Parameters with defaults can be omitted; @CreatedDate
            // has none and must be passed. The numeric(18, 0) amount parameters hold no fraction,
            // so a passed 12.6 arrives as 13. An already used DaryaftNo in the same FinancialYear
            // is rejected by IX_DaryaftNo.
            S = "ALTER PROCEDURE [dbo].[usp_tblDaryaftInsert]" +
                "\r\n(" +
                "\r\n    @GDaryaftID uniqueidentifier," +
                "\r\n\t@RegDate nvarchar(10)," +
                "\r\n\t@DaryaftNo nvarchar(10)," +
                "\r\n\t@DaryaftDate nvarchar(10)," +
                "\r\n\t@TotPrice numeric(18, 0)," +
                "\r\n\t@CashPrice numeric(18, 0)," +
                "\r\n\t@GCashID uniqueidentifier," +
                "\r\n\t@Description nvarchar(500)," +
                "\r\n\t@GBankID uniqueidentifier," +
                "\r\n\t@FishPrice numeric(18, 0)," +
                "\r\n\t@FishNo nvarchar(100)," +
                "\r\n\t@DaryaftKind nvarchar(10)," +
                "\r\n\t@FinancialYear int," +
                "\r\n\t@GCurrencyTypeIDNaghd uniqueidentifier," +
                "\r\n\t@CurrencyPriceNaghd decimal(18, 8)," +
                "\r\n\t@CurrencyRateNaghd money," +
                "\r\n\t@GCurrencyTypeIDBank uniqueidentifier," +
                "\r\n\t@CurrencyPriceBank decimal(18, 8)," +
                "\r\n\t@CurrencyRateBank money," +
                "\r\n\t@AtfNo nvarchar(10)," +
                "\r\n\t@GSanadID uniqueidentifier," +
                "\r\n\t@GCompanyID uniqueidentifier," +
                "\r\n\t@OtherGAccID uniqueidentifier," +
                "\r\n\t@OtherGTafzilID uniqueidentifier," +
                "\r\n\t@OtherGTafzilID5 uniqueidentifier," +
                "\r\n\t@OtherGTafzilID6 uniqueidentifier," +
                "\r\n\t@GCurrencyTypeIDOther uniqueidentifier = NULL," +
                "\r\n\t@CurrencyRateOther money = 0," +
                "\r\n\t@GPreFactorMasterId uniqueidentifier = NULL," +
                "\r\n    @CreatedBy uniqueidentifier = NULL," +
                "\r\n    @CreatedDate nvarchar(10)," +
                "\r\n    @CanChangePrice bit = 1," +
                "\r\n    @IsOffline bit = 0" +
                "\r\n)" +
                "\r\nAS" +
                "\r\nSET NOCOUNT ON" +
                "\r\nINSERT INTO [tblDaryaft] (" +
                "\r\n\t[GDaryaftID]," +
                "\r\n\t[RegDate]," +
                "\r\n\t[DaryaftNo]," +
                "\r\n\t[DaryaftDate]," +
                "\r\n\t[TotPrice]," +
                "\r\n\t[CashPrice]," +
                "\r\n\t[GCashID]," +
                "\r\n\t[Description]," +
                "\r\n\t[GBankID]," +
                "\r\n\t[FishPrice]," +
                "\r\n\t[FishNo]," +
                "\r\n\t[DaryaftKind]," +
                "\r\n\t[FinancialYear]," +
                "\r\n\t[GCurrencyTypeIDNaghd]," +
                "\r\n\t[CurrencyPriceNaghd]," +
                "\r\n\t[CurrencyRateNaghd]," +
                "\r\n\t[GCurrencyTypeIDBank]," +
                "\r\n\t[CurrencyPriceBank]," +
                "\r\n\t[CurrencyRateBank]," +
                "\r\n\t[GCurrencyTypeIDOther]," +
                "\r\n\t[CurrencyRateOther]," +
                "\r\n\t[AtfNo]," +
                "\r\n\t[GSanadID]," +
                "\r\n\t[GCompanyID]," +
                "\r\n\t[OtherGAccID]," +
                "\r\n\t[OtherGTafzilID]," +
                "\r\n\t[OtherGTafzilID5]," +
                "\r\n\t[OtherGTafzilID6]," +
                "\r\n    [GPreFactorMasterId]," +
                "\r\n    [CreatedBy]," +
                "\r\n    [CreatedDate]," +
                "\r\n    [CanChangePrice]," +
                "\r\n    [IsOffline]" +
                "\r\n) VALUES (" +
                "\r\n\t@GDaryaftID," +
                "\r\n\t@RegDate," +
                "\r\n\t@DaryaftNo," +
                "\r\n\t@DaryaftDate," +
                "\r\n\t@TotPrice," +
                "\r\n\t@CashPrice," +
                "\r\n\t@GCashID," +
                "\r\n\t@Description," +
                "\r\n\t@GBankID," +
                "\r\n\t@FishPrice," +
                "\r\n\t@FishNo," +
                "\r\n\t@DaryaftKind," +
                "\r\n\t@FinancialYear," +
                "\r\n\t@GCurrencyTypeIDNaghd," +
                "\r\n\t@CurrencyPriceNaghd," +
                "\r\n\t@CurrencyRateNaghd," +
                "\r\n\t@GCurrencyTypeIDBank," +
                "\r\n\t@CurrencyPriceBank," +
                "\r\n\t@CurrencyRateBank," +
                "\r\n\t@GCurrencyTypeIDOther," +
                "\r\n\t@CurrencyRateOther," +
                "\r\n\t@AtfNo," +
                "\r\n\t@GSanadID," +
                "\r\n\t@GCompanyID," +
                "\r\n\t@OtherGAccID," +
                "\r\n\t@OtherGTafzilID," +
                "\r\n\t@OtherGTafzilID5," +
                "\r\n\t@OtherGTafzilID6," +
                "\r\n    @GPreFactorMasterId," +
                "\r\n    @CreatedBy," +
                "\r\n    @CreatedDate," +
                "\r\n    @CanChangePrice," +
                "\r\n    @IsOffline" +
                "\r\n)" +
                "\r\nSELECT @GDaryaftID AS GDaryaftID";

            ExecuteCommand(S);

            // Update procedure keyed by GDaryaftID. It leaves GCompanyID, CreatedBy, CreatedDate
            // and IsOffline untouched and sets only the LastUpdated pair of audit columns.
            // RegDate, DaryaftNo, DaryaftDate and DaryaftKind are char(10) here, so shorter values
            // arrive padded with trailing spaces, unlike the nvarchar parameters of the insert
            // procedure. @LastUpdatedDate has no default and must be supplied.
            S = "ALTER PROCEDURE [dbo].[usp_tblDaryaftUpdate]" +
                "\r\n(" +
                "\r\n\t@GDaryaftID uniqueidentifier," +
                "\r\n\t@RegDate char(10)," +
                "\r\n\t@DaryaftNo char(10)," +
                "\r\n\t@DaryaftDate char(10)," +
                "\r\n\t@TotPrice numeric(18, 0)," +
                "\r\n\t@CashPrice numeric(18, 0)," +
                "\r\n\t@GCashID uniqueidentifier," +
                "\r\n\t@Description nvarchar(500)," +
                "\r\n\t@GBankID uniqueidentifier," +
                "\r\n\t@FishPrice numeric(18, 0)," +
                "\r\n\t@FishNo nvarchar(100)," +
                "\r\n\t@DaryaftKind char(10)," +
                "\r\n\t@FinancialYear int," +
                "\r\n\t@GCurrencyTypeIDNaghd uniqueidentifier," +
                "\r\n\t@CurrencyPriceNaghd decimal(18, 8)," +
                "\r\n\t@CurrencyRateNaghd money," +
                "\r\n\t@GCurrencyTypeIDBank uniqueidentifier," +
                "\r\n\t@CurrencyPriceBank decimal(18, 8)," +
                "\r\n\t@CurrencyRateBank money," +
                "\r\n\t@AtfNo nvarchar(10)," +
                "\r\n\t@GSanadID uniqueidentifier," +
                "\r\n\t@OtherGAccID uniqueidentifier," +
                "\r\n\t@OtherGTafzilID uniqueidentifier," +
                "\r\n\t@OtherGTafzilID5 uniqueidentifier," +
                "\r\n\t@OtherGTafzilID6 uniqueidentifier," +
                "\r\n\t@GCurrencyTypeIDOther uniqueidentifier = NULL," +
                "\r\n\t@CurrencyRateOther money = 0," +
                "\r\n\t@GPreFactorMasterId uniqueidentifier = NULL," +
                "\r\n    @LastUpdatedBy uniqueidentifier = NULL," +
                "\r\n    @LastUpdatedDate nvarchar(10)," +
                "\r\n    @CanChangePrice bit = 1" +
                "\r\n)" +
                "\r\nAS" +
                "\r\nSET NOCOUNT ON" +
                "\r\nUPDATE" +
                "\r\n\t[tblDaryaft]" +
                "\r\nSET" +
                "\r\n\t[RegDate] = @RegDate," +
                "\r\n\t[DaryaftNo] = @DaryaftNo," +
                "\r\n\t[DaryaftDate] = @DaryaftDate," +
                "\r\n\t[TotPrice] = @TotPrice," +
                "\r\n\t[CashPrice] = @CashPrice," +
                "\r\n\t[GCashID] = @GCashID," +
                "\r\n\t[Description] = @Description," +
                "\r\n\t[GBankID] = @GBankID," +
                "\r\n\t[FishPrice] = @FishPrice," +
                "\r\n\t[FishNo] = @FishNo," +
                "\r\n\t[DaryaftKind] = @DaryaftKind," +
                "\r\n\t[FinancialYear] = @FinancialYear," +
                "\r\n\t[GCurrencyTypeIDNaghd] = @GCurrencyTypeIDNaghd," +
                "\r\n\t[CurrencyPriceNaghd] = @CurrencyPriceNaghd," +
                "\r\n\t[CurrencyRateNaghd] = @CurrencyRateNaghd," +
                "\r\n\t[GCurrencyTypeIDBank] = @GCurrencyTypeIDBank," +
                "\r\n\t[CurrencyPriceBank] = @CurrencyPriceBank," +
                "\r\n\t[CurrencyRateBank] = @CurrencyRateBank," +
                "\r\n\t[GCurrencyTypeIDOther] = @GCurrencyTypeIDOther," +
                "\r\n\t[CurrencyRateOther] = @CurrencyRateOther," +
                "\r\n\t[AtfNo] = @AtfNo," +
                "\r\n\t[GSanadID] = @GSanadID," +
                "\r\n\t[OtherGAccID] = @OtherGAccID," +
                "\r\n\t[OtherGTafzilID] = @OtherGTafzilID," +
                "\r\n\t[OtherGTafzilID5] = @OtherGTafzilID5," +
                "\r\n\t[OtherGTafzilID6] = @OtherGTafzilID6," +
                "\r\n\t[GPreFactorMasterId] = @GPreFactorMasterId," +
                "\r\n    [LastUpdatedBy] = @LastUpdatedBy," +
                "\r\n    [CanChangePrice] = @CanChangePrice," +
                "\r\n    [LastUpdatedDate] = @LastUpdatedDate" +
                "\r\nWHERE" +
                "\r\n\t[GDaryaftID] = @GDaryaftID";

            ExecuteCommand(S);
        }

        /// <summary>
        /// Builds the payment-request status lookup keyed by an int code and seeds code 0 before
        /// adding flag columns. Because the flags are NOT NULL with named defaults, the seeded row
        /// gets 0 for each of them when the columns are added.
        /// </summary>
        private void PardakhtReqStatus()
        {
            var S = "CREATE TABLE [dbo].[PardakhtReqStatus](" +
                    "\r\n\t[PardakhtReqStatusCode] [int] NOT NULL," +
                    "\r\n\t[PardakhtReqStatusName] [nvarchar](50) NOT NULL," +
                    "\r\n CONSTRAINT [PK_PardakhtReqStatus] PRIMARY KEY CLUSTERED" +
                    "\r\n(" +
                    "\r\n\t[PardakhtReqStatusCode] ASC" +
                    "\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]" +
                    "\r\n) ON [PRIMARY]";

            ExecuteCommand(S);

            // The text is inserted as a Unicode literal (N prefix) so it is stored unchanged in
            // the nvarchar column. Because the code is the primary key, running this insert a
            // second time fails instead of adding a duplicate.
            S = "INSERT INTO [dbo].[PardakhtReqStatus] ([PardakhtReqStatusCode], [PardakhtReqStatusName]) VALUES (0, N'پیش نویس')";

            ExecuteCommand(S);

            S = "ALTER TABLE dbo.PardakhtReqStatus ADD PrExecutable bit NOT NULL CONSTRAINT DF_PardakhtReqStatus_PrExecutable DEFAULT 0";

            ExecuteCommand(S);

            // Both columns are added in one statement. Printable gets a default of 0 on existing
            // rows, while PrintCode is nullable and starts as NULL.
            S = "ALTER TABLE dbo.PardakhtReqStatus ADD" +
                "\r\n\tPrintable bit NOT NULL CONSTRAINT DF_PardakhtReqStatus_Printable DEFAULT 0," +
                "\r\n\tPrintCode nvarchar(5) NULL";

            ExecuteCommand(S);

            S = "ALTER TABLE dbo.PardakhtReqStatus ADD Payed bit NOT NULL CONSTRAINT DF_PardakhtReqStatus_Payed DEFAULT 0";

            ExecuteCommand(S);
        }

    }
}
