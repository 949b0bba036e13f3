/*
 * Two T-SQL scripts run in sequence through ExecuteCommand on this partial FixTables class: the
 * first changes the accounts table, the second redefines the accounts view on top of it. The view
 * selects AccNo.IsActive, so it only compiles once the first script has added that column; the two
 * calls cannot be swapped.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region AccountNo
        /// <summary>
        /// Because the first statement adds a column, SQL Server rejects it on a table that already
        /// has IsActive.
        /// </summary>
        void Alter_AccountNo()
        {
            // A NOT NULL column with a DEFAULT is filled with 1 for every existing row, so all
            // current accounts become active; naming the constraint lets later scripts drop it by
            // that name.
            string script = @"ALTER TABLE dbo.tblAccountNo ADD IsActive bit NOT NULL CONSTRAINT DF_tblAccountNo_IsActive DEFAULT 1";
            ExecuteCommand(script);

            // Every join is LEFT OUTER, so an account with a null or unmatched id still appears.
            // For example, GBankID null gives BankCode and BankName null. tblCoding is joined
            // three times and tblSubDetailGroup nine times, once per role and level 4–6.
            script = @"ALTER VIEW [dbo].[View_AccountNo]
AS
SELECT AccNo.AccountId, AccNo.GAccountId, AccNo.YearMonth, AccNo.AccountNo, AccNo.AccountName, AccNo.AccFirstPrice, AccNo.AccPrice,
	AccNo.GBankID, AccNo.GDarjID, AccNo.[Description], AccNo.GAccID, AccNo.GAccSubDetailID4, AccNo.GAccSubDetailID5, AccNo.GAccSubDetailID6,
    AccNo.GBankSubDetailID4, AccNo.GBankSubDetailID5, AccNo.GBankSubDetailID6, AccNo.GDarjSubDetailID4, AccNo.GDarjSubDetailID5,
	AccNo.GDarjSubDetailID6, AccNo.BankTypeId, cdndrj.AccCode AS DarjCode, cdndrj.AccName AS DarjName, cdnacc.AccCode, cdnacc.AccName,
	Sdtl4Acc.SubDetailCode AS AccSubDetailCode4, Sdtl5Acc.SubDetailCode AS AccSubDetailCode5, Sdtl6Acc.SubDetailCode AS AccSubDetailCode6,
	Sdtl4Acc.SubDetailName AS AccSubDetailName4, Sdtl5Acc.SubDetailName AS AccSubDetailName5, Sdtl6Acc.SubDetailName AS AccSubDetailName6,
    Sdtl4Bn.SubDetailCode AS BankSubDetailCode4, Sdtl5Bn.SubDetailCode AS BankSubDetailCode5, Sdtl6Bn.SubDetailCode AS BankSubDetailCode6,
    Sdtl4Bn.SubDetailName AS BankSubDetailName4, Sdtl5Bn.SubDetailName AS BankSubDetailName5, Sdtl6Bn.SubDetailName AS BankSubDetailName6,
	Sdtl4Drj.SubDetailCode AS DarjSubDetailCode4, Sdtl5Drj.SubDetailCode AS DarjSubDetailCode5, Sdtl6Drj.SubDetailCode AS DarjSubDetailCode6,
	Sdtl4Drj.SubDetailName AS DarjSubDetailName4, Sdtl5Drj.SubDetailName AS DarjSubDetailName5, Sdtl6Drj.SubDetailName AS DarjSubDetailName6,
	cdnBnk.AccCode AS BankCode, cdnBnk.AccName AS BankName, AccNo.GCompanyID, AccNo.Ask56, AccNo.IsActive
FROM   dbo.tblAccountNo AS AccNo LEFT OUTER JOIN
    dbo.tblCoding AS cdndrj ON cdndrj.GAccID = AccNo.GDarjID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl4Acc ON Sdtl4Acc.GSubDetailID = AccNo.GAccSubDetailID4 LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl4Bn ON Sdtl4Bn.GSubDetailID = AccNo.GBankSubDetailID4 LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5Bn ON Sdtl5Bn.GSubDetailID = AccNo.GBankSubDetailID5 LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6Bn ON Sdtl6Bn.GSubDetailID = AccNo.GBankSubDetailID6 LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5Drj ON Sdtl5Drj.GSubDetailID = AccNo.GDarjSubDetailID5 LEFT OUTER JOIN
    dbo.tblCoding AS cdnBnk ON AccNo.GBankID = cdnBnk.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6Drj ON AccNo.GDarjSubDetailID6 = Sdtl6Drj.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5Acc ON AccNo.GAccSubDetailID5 = Sdtl5Acc.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6Acc ON AccNo.GAccSubDetailID6 = Sdtl6Acc.GSubDetailID LEFT OUTER JOIN
    dbo.tblCoding AS cdnacc ON AccNo.GAccID = cdnacc.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl4Drj ON AccNo.GDarjSubDetailID4 = Sdtl4Drj.GSubDetailID";
            // ALTER VIEW keeps the view's existing permissions, which dropping and re-creating it
            // would not.
            ExecuteCommand(script);
        }
        #endregion AccountNo

    }
}
