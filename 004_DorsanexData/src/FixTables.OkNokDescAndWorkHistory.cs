/*
 * Builds SQL Server schema objects by sending one DDL string after another to ExecuteCommand. The
 * objects are a profit-and-loss procedure over sanad rows, the OkNokDesc table and its view, extra
 * cheque columns on tblChkd, a WorkHistory table with an audit trigger and view, and two views
 * over the ArgessBkp copies of the sanad tables. Inside each method the statements depend on their
 * order: an ALTER needs the object created before it, and the trigger needs its backup table. The
 * methods share no state apart from ExecuteCommand.
 */
using System;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void usp_Sanad()
        {
            // String.Format with no arguments returns the text unchanged; this is only a stub body
            // with no parameters.
            string Qry = String.Format(@"CREATE PROCEDURE [dbo].[usp_ProfitSanadSelectAll]
AS
SELECT TOP 1 * FROM tblSanad");

            // The procedure is created first so that the ALTER below has an object to change; the
            // real body and parameters always come from that ALTER.
            ExecuteCommand(Qry);


            // #TempAccount collects the sales accounts (kind 1), the returns and discount accounts
            // (kind 2) and the net-amount account (kind 4), and that kind becomes RowId. Every
            // temporary account (TempKind '2') missing from that list is grouped under RowId 6.
            // Rows are taken only for the given year and date range, skipping Status 9 and the
            // closing sanads. A NULL @GSubDetailID means no sub-detail filter. Dates are nvarchar,
            // so BETWEEN compares them as text and needs one fixed format.
            Qry = String.Format(@"ALTER PROCEDURE [dbo].[usp_ProfitSanadSelectAll]
(
	@FinancialYear int,
	@FromDate nvarchar(10),
	@ToDate nvarchar(10),
	@LenKol int,
	@GSubDetailID uniqueidentifier
)
AS
BEGIN
	CREATE TABLE #TempAccount
	(
		GAccId uniqueidentifier,
		AccKind int,
		OrderNo int
	)
	INSERT INTO #TempAccount (GAccId, AccKind, OrderNo)
	SELECT GMSaleAccCodeID, 1, 1 FROM tblGlobalValue WHERE FinancialYear = @FinancialYear AND GMSaleAccCodeID IS NOT NULL
	UNION ALL
	SELECT GMSaleServiceAccID, 1, 1 FROM tblGlobalValue WHERE FinancialYear = @FinancialYear AND GMSaleServiceAccID IS NOT NULL
	UNION ALL
	SELECT GAccID, 1, 1 FROM SaleSanadSettingDetail AS SSSD INNER JOIN SaleSanadSetting AS SSS ON SSSD.SaleSanadSettingID = SSS.SaleSanadSettingID WHERE FinancialYear = @FinancialYear AND GAccID IS NOT NULL
	UNION ALL
	SELECT CreditAccID, 1, 1 FROM SaleSanadSettingDetail AS SSSD INNER JOIN SaleSanadSetting AS SSS ON SSSD.SaleSanadSettingID = SSS.SaleSanadSettingID WHERE FinancialYear = @FinancialYear AND CreditAccID IS NOT NULL
	UNION ALL
	SELECT DISTINCT ForoshAccID, 1, 1 FROM KalaGroup WHERE ForoshAccID IS NOT NULL
	UNION ALL
	SELECT DISTINCT ForoshAccID, 1, 1 FROM ServiceGroup WHERE ForoshAccID IS NOT NULL
	UNION ALL
	SELECT GMReSaleAccCodeID, 2, 2 FROM tblGlobalValue WHERE FinancialYear = @FinancialYear AND GMReSaleAccCodeID IS NOT NULL
	UNION ALL
	SELECT DISTINCT BForoshAccID, 2, 2 FROM KalaGroup WHERE BForoshAccID IS NOT NULL
	UNION ALL
	SELECT DISTINCT BForoshAccID, 2, 2 FROM ServiceGroup WHERE BForoshAccID IS NOT NULL
	UNION ALL
	SELECT DISTINCT DiscountAccID, 2, 2 FROM KalaGroup WHERE DiscountAccID IS NOT NULL
	UNION ALL
	SELECT DISTINCT DiscountAccID, 2, 2 FROM ServiceGroup WHERE DiscountAccID IS NOT NULL
	UNION ALL
	SELECT GMNetAmountAccCodeID, 4, 4 FROM tblGlobalValue WHERE FinancialYear = @FinancialYear AND GMNetAmountAccCodeID IS NOT NULL
	SELECT RowId, GAccID, AccCode, AccName, AccKind, Debit, Credit, CAST(0 AS decimal(25, 0)) AS Remain
	INTO #tmp FROM
		(SELECT TAcc.AccKind AS RowId, Srad.GAccID, Cd.AccCode, Cd.AccName, Cd.AccKind, ISNULL(SUM(Srad.Debit), 0) AS Debit, ISNULL(SUM(Srad.Credit), 0) AS Credit
		 FROM dbo.tblCoding AS Cd INNER JOIN
			(SELECT DISTINCT GAccId, AccKind FROM #TempAccount) AS TAcc ON Cd.GAccID = TAcc.GAccID INNER JOIN
			dbo.tblSanadrad AS Srad ON Cd.GAccID = Srad.GAccID INNER JOIN
			dbo.tblSanad AS Snd ON Snd.GSanadID = Srad.GSanadID
		 WHERE Snd.FinancialYear = @FinancialYear AND Snd.SanadDate BETWEEN @FromDate AND @ToDate AND Cd.TempKind = '2' AND Snd.Status <> 9
			AND Snd.GSanadID NOT IN (SELECT GCloseTempSanadID FROM [tblGlobalValue] WHERE GCloseTempSanadID IS NOT NULL)
			AND (@GSubDetailID IS NULL OR GSubDetailID = @GSubDetailID OR GSubDetailID5 = @GSubDetailID OR GSubDetailID6 = @GSubDetailID)
		 GROUP BY TAcc.AccKind, Srad.GAccID, Cd.AccCode, Cd.AccName, Cd.AccKind
		 UNION ALL
		 SELECT TOP 1 3 AS RowId, NULL AS GAccID, '0000000000' AS AccCode, N'فروش خالص' AS AccName, 0 AS AccKind, 0 AS Debit, 0 AS Credit FROM tblSanad
		 UNION ALL
		 SELECT TOP 1 5 AS RowId, NULL AS GAccID, '0000000000' AS AccCode, N'سود(زیان) حاصل از فروش کالا و خدمات' AS AccName, 0 AS AccKind, 0 AS Debit, 0 AS Credit FROM tblSanad
		 UNION ALL
		 SELECT 6 AS RowId, Srad.GAccID, Cd.AccCode, Cd.AccName, Cd.AccKind, ISNULL(SUM(Srad.Debit), 0) AS Debit, ISNULL(SUM(Srad.Credit), 0) AS Credit
		 FROM dbo.tblCoding AS Cd INNER JOIN
			dbo.tblSanadrad AS Srad ON Cd.GAccID = Srad.GAccID INNER JOIN
			dbo.tblSanad AS Snd ON Snd.GSanadID = Srad.GSanadID
		 WHERE Snd.FinancialYear = @FinancialYear AND Snd.SanadDate BETWEEN @FromDate AND @ToDate AND Cd.TempKind = '2' AND Snd.Status <> 9
			AND Snd.GSanadID NOT IN (SELECT GCloseTempSanadID FROM [tblGlobalValue] WHERE GCloseTempSanadID IS NOT NULL)
			AND (@GSubDetailID IS NULL OR GSubDetailID = @GSubDetailID OR GSubDetailID5 = @GSubDetailID OR GSubDetailID6 = @GSubDetailID)
			AND Srad.GAccID NOT IN (SELECT GAccID FROM #TempAccount)
		 GROUP BY Srad.GAccID, Cd.AccCode, Cd.AccName, Cd.AccKind) AS Snrd
	UPDATE #tmp SET Debit = (CASE WHEN Smd.Debit - Smd.Credit > 0 THEN Smd.Debit - Smd.Credit ELSE 0 END),
				   Credit = (CASE WHEN Smd.Credit - Smd.Debit > 0 THEN Smd.Credit - Smd.Debit ELSE 0 END)
	FROM #tmp OUTER APPLY (SELECT SUM(Debit) AS Debit, SUM(Credit) AS Credit FROM #tmp WHERE RowId < 3) AS Smd
	WHERE RowId = 3
	UPDATE #tmp SET Debit = (CASE WHEN Smd.Debit - Smd.Credit > 0 THEN Smd.Debit - Smd.Credit ELSE 0 END),
				   Credit = (CASE WHEN Smd.Credit - Smd.Debit > 0 THEN Smd.Credit - Smd.Debit ELSE 0 END)
	FROM #tmp OUTER APPLY (SELECT SUM(Debit) AS Debit, SUM(Credit) AS Credit FROM #tmp WHERE RowId < 5 AND RowId <> 3) AS Smd
	WHERE RowId = 5
	SELECT RowId, c.AccKind, c.GAccID, SUM(#tmp.Debit) AS Debit, SUM(#tmp.Credit) AS Credit, SUM(Remain) AS Remain,
		SUBSTRING(#tmp.AccCode, 1, @LenKol) AS AccCode, ISNULL(c.AccName, #tmp.AccName) AS [Description]
	FROM #tmp LEFT OUTER JOIN tblCoding c On SUBSTRING(#tmp.AccCode,1, @LenKol) = c.AccCode
	GROUP BY RowId, SUBSTRING(#tmp.AccCode, 1, @LenKol), ISNULL(c.AccName, #tmp.AccName), c.GAccID, c.AccKind
	ORDER BY RowId
END");

            // RowId 3 and RowId 5 are placeholder rows, and they exist only if tblSanad has at
            // least one row. Row 3 nets rows 1 and 2. For example, credit 1000 and debit 150 give
            // Credit 850 and Debit 0. Row 5 nets rows 1, 2 and 4, so row 3 is not counted twice.
            // The final select cuts AccCode to @LenKol characters and names each group after the
            // tblCoding account with that code. It falls back to the row's own name when no such
            // account exists.
            ExecuteCommand(Qry);
        }

        /// <summary>
        /// Creates the OkNokDesc lookup table and a view over it that adds user names for the
        /// creator and the last updater.
        /// </summary>
        private void OkNokDesc()
        {
            string Qry = string.Format(
                                @"CREATE TABLE [dbo].[OkNokDesc](
	                                [OkNokDescID] [uniqueidentifier] NOT NULL,
	                                [OkNokDescCode] [nvarchar](50) NOT NULL,
	                                [OkNokDescTitle] [nvarchar](50) NOT NULL,
	                                [OperKindCodes] [nvarchar](250) NOT NULL,
	                                [GCreatedBy] [uniqueidentifier] NOT NULL,
	                                [CreatedDate] [nchar](10) NOT NULL,
	                                [LastUpdatedBy] [uniqueidentifier] NULL,
	                                [LastUpdatedDate] [nchar](10) NULL,
                                 CONSTRAINT [PK_OkNokDesc] PRIMARY KEY CLUSTERED
                                (
	                                [OkNokDescID] ASC
                                ) ON [PRIMARY]
                                ) ON [PRIMARY]");
            ExecuteCommand(Qry);

            // Widens OkNokDescTitle from 50 to 250 characters, so a freshly created table ends
            // with the wider column.
            Qry = "ALTER TABLE [dbo].[OkNokDesc] ALTER COLUMN [OkNokDescTitle] [nvarchar](250) NOT NULL";
            ExecuteCommand(Qry);

            // Both joins are outer joins, so every OkNokDesc row appears. CreatedByName or
            // LastUpdatedByName is NULL when no TUA_User has the matching GuCode, for example when
            // LastUpdatedBy is still NULL.
            Qry = string.Format(
                                @"CREATE VIEW [dbo].[View_OkNokDesc]
                        AS
                        SELECT        dbo.OkNokDesc.*, dbo.TUA_User.uID AS CreatedByName, TUA_User_1.uID AS LastUpdatedByName
                        FROM            dbo.TUA_User AS TUA_User_1 RIGHT OUTER JOIN
                         dbo.OkNokDesc ON TUA_User_1.GuCode = dbo.OkNokDesc.LastUpdatedBy LEFT OUTER JOIN
                         dbo.TUA_User ON dbo.OkNokDesc.GCreatedBy = dbo.TUA_User.GuCode"
                );
            ExecuteCommand(Qry);
        }

        /// <summary>
        /// Adds four columns to tblChkd. They have no NOT NULL and no default, so existing cheque
        /// rows stay valid and read NULL in the new columns.
        /// </summary>
        private void AltertblChkdSayd()
        {
            string Qry = "ALTER TABLE tblChkd Add IsRegSayad bit ";
            ExecuteCommand(Qry);

            // The date is kept as nchar(10) text, the same width as the other date columns in this
            // file.
            Qry = "ALTER TABLE tblChkd Add SayadDate nchar(10) ";
            ExecuteCommand(Qry);

            Qry = "ALTER TABLE tblChkd Add SayadPeygiriNo nvarchar(100) ";
            ExecuteCommand(Qry);

            Qry = "ALTER TABLE tblChkd Add SayadDesc nvarchar(250) ";
            ExecuteCommand(Qry);
        }

        /// <summary>
        /// Creates the WorkHistory log and its audit setup. The backup table must exist before the
        /// trigger that writes to it, and the view reads the log joined to menu and user names.
        /// </summary>
        private void WorkHistory()
        {
            string Qry = @"CREATE TABLE [dbo].[WorkHistory](
	[WorkId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[FormTag] [nvarchar](10) NOT NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
	[WorkDate] [datetime] NOT NULL,
	[WorkDesc] [nvarchar](max) NOT NULL,
 CONSTRAINT [PK_WorkHistory] PRIMARY KEY CLUSTERED 
(
	[WorkId] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";
            ExecuteCommand(Qry);

            // With these defaults an insert can leave out WorkId and WorkDate. The server then
            // supplies a sequential GUID and the current time. NEWSEQUENTIALID can only be used
            // inside a DEFAULT constraint like this one.
            Qry = @"ALTER TABLE [dbo].[WorkHistory] ADD  CONSTRAINT [DF_WorkHistory_WorkId]  DEFAULT (newsequentialid()) FOR [WorkId]
ALTER TABLE [dbo].[WorkHistory] ADD  CONSTRAINT [DF_WorkHistory_ActionDate]  DEFAULT (getdate()) FOR [WorkDate]";
            ExecuteCommand(Qry);

            // The backup rows use their own identity key, because one WorkId can be copied many
            // times, once for each change. HAction records the kind of change.
            Qry = @"CREATE TABLE [ArgessBkp].[WH]
(
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[WorkId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[FormTag] [nvarchar](10) NOT NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
	[WorkDate] [datetime] NOT NULL,
	[WorkDesc] [nvarchar](max) NOT NULL,
	[HAction] [nvarchar](10) NOT NULL,
 CONSTRAINT [PK_WH] PRIMARY KEY CLUSTERED 
(
	[Id] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";
            ExecuteCommand(Qry);

            // On an UPDATE both INSERTED and DELETED hold rows, so the new values are saved as
            // 'UPDATE' and the old values as 'DELETE'. Updating one row therefore adds two backup
            // rows. A DELETE fills only DELETED and adds one 'DELETE' row per removed row.
            Qry = @"CREATE TRIGGER [dbo].[WorkHistory_UD]
   ON  [dbo].[WorkHistory]
   AFTER DELETE, UPDATE
AS 
BEGIN
	INSERT INTO [ArgessBkp].[WH] ([WorkId], [FormTag], [GuCode], [WorkDate], [WorkDesc], [HAction])
	SELECT [WorkId], [FormTag], [GuCode], [WorkDate], [WorkDesc], 'UPDATE' FROM INSERTED

	INSERT INTO [ArgessBkp].[WH] ([WorkId], [FormTag], [GuCode], [WorkDate], [WorkDesc], [HAction])
	SELECT [WorkId], [FormTag], [GuCode], [WorkDate], [WorkDesc], 'DELETE' FROM DELETED
END";
            ExecuteCommand(Qry);

            // Both joins are inner joins, so a log row is left out of the view when its FormTag
            // matches no TUA_Menu mCode or its GuCode matches no user.
            Qry = @"CREATE VIEW [dbo].[View_WorkHistory]
AS
SELECT WH.WorkId, WH.FormTag, Frm.mTitle AS FormTitle, WH.GuCode, Usr.uName AS UserName, WH.WorkDate, WH.WorkDesc
FROM   dbo.WorkHistory AS WH INNER JOIN
    dbo.TUA_Menu AS Frm ON WH.FormTag = Frm.mCode INNER JOIN
    dbo.TUA_User AS Usr ON WH.GuCode = Usr.GuCode";
            ExecuteCommand(Qry);
        }

        /// <summary>
        /// Creates read-only views over the ArgessBkp copies of tblSanad and tblSanadrad, looking
        /// up names in the live dbo tables.
        /// </summary>
        private void CreateViewSanadradDeleteAndSanadDelete()
        {
            // TOP 100 PERCENT is allowed in a view but gives no row order. EdghamSanadNo, the
            // three note columns and SanadTime are always empty strings. OperNo falls back to
            // SanadNo when View_OperNo has no match. Title falls back to a fixed label when
            // OperKind matches no OperKind code. Every user join is a LEFT join, so a missing user
            // gives a NULL name, not a missing row.
            string Qry = @"CREATE VIEW [dbo].[View_Sanad_Deleted]
AS
SELECT TOP 100 PERCENT ArgessBkp.tblSanad.SanadID, ArgessBkp.tblSanad.SanadMosalsal, ArgessBkp.tblSanad.GSanadID, ArgessBkp.tblSanad.SanadNo, ArgessBkp.tblSanad.SanadDate, ArgessBkp.tblSanad.SanadDesc,
    ArgessBkp.tblSanad.OperKind, ArgessBkp.tblSanad.GOperID, ArgessBkp.tblSanad.Status, ArgessBkp.tblSanad.CreatedBy, ArgessBkp.tblSanad.CreatedDate, ArgessBkp.tblSanad.LastUpdatedBy,
    ArgessBkp.tblSanad.LastUpdatedDate, ArgessBkp.tblSanad.OkBy, ArgessBkp.tblSanad.OkDate, ArgessBkp.tblSanad.FinancialYear, dbo.TUA_User.uName AS CreatedByName, '' AS EdghamSanadNo,
    TUA_User_1.uName AS UpdatedByName, TUA_User_2.uName AS OkByName, ISNULL(View_OperNo.OperNo, ArgessBkp.tblSanad.SanadNo) AS OperNo, IsLegal,
    ISNULL(dbo.OperKind.Title, 'سند دستی') AS Title, ArgessBkp.tblSanad.GCompanyID, ArgessBkp.tblSanad.ZamimeCount,'' AS SanadNote1,'' AS SanadNote2,'' AS SanadNote3,'' AS SanadTime
FROM ArgessBkp.tblSanad LEFT OUTER JOIN
    dbo.View_OperNo ON View_OperNo.GOperID = tblSanad.GOperID LEFT OUTER JOIN
    dbo.OperKind ON ArgessBkp.tblSanad.OperKind = dbo.OperKind.Code LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_2 ON ArgessBkp.tblSanad.OkBy = TUA_User_2.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_1 ON ArgessBkp.tblSanad.LastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN
    dbo.TUA_User ON ArgessBkp.tblSanad.CreatedBy = dbo.TUA_User.GuCode ";
            ExecuteCommand(Qry);

            // The inner joins to tblCoding drop any backup row whose account, or that account's
            // parent, is not in tblCoding. The three sub-detail levels and their detail groups are
            // LEFT joined and may be NULL. PriceKind is 0 only when Debit is positive, so debit 0
            // with credit 500 gives 1, and so does a row of all zeros. For OperKind 110, GOperID
            // is taken from the sanad's own GSanadID and not from GOperID.
            Qry = @"CREATE VIEW [dbo].[View_Sanadrad_Deleted]
AS
SELECT Kol.GAccID AS GKolAccID, Kol.AccCode AS KolCode, Kol.AccName AS KolName, Srad.GSanadID, Srad.GSanadradID,
    Srad.SanadradID, Srad.GAccID, Srad.Debit, Srad.Credit, Srad.AccKind, Srad.SerialId, Moin.AccCode, Moin.AccName,
    Srad.Description, Srad.GSubDetailID, Sdtl4.SubDetailName, Sdtl4.SubDetailCode, Srad.GSubDetailID5, Srad.GSubDetailID6,
    Sdtl5.SubDetailName AS SubDetailName5, Sdtl6.SubDetailName AS SubDetailName6, Sdtl6.SubDetailCode AS SubDetailCode6,
    Sdtl5.SubDetailCode AS SubDetailCode5, Sdtl4.GDetailID, Sdtl6.GDetailID AS GDetailID6, Sdtl5.GDetailID AS GDetailID5,
    CASE WHEN Srad.Debit > 0 THEN 0 ELSE 1 END AS PriceKind, Srad.GCurrencyTypeID, Srad.CurrencyPrice, Srad.CurrencyRate,
	Ct.CurrencyTypeName, Snd.SanadNo, Snd.SanadDate, Srad.GCompanyID, Snd.FinancialYear, Snd.OperKind, Srad.GSubDetailIDVAT,
    CASE Snd.OperKind WHEN 110 THEN Srad.GSanadID ELSE Snd.GOperID END AS GOperID, Snd.Status, Srad.VATKind, Srad.MashmolKind,
	Srad.CreatedBy, Srad.CreatedDate, dtl4.DetailName AS DetailName, dtl5.DetailName AS DetailName5, dtl6.DetailName AS DetailName6
FROM ArgessBkp.tblSanad AS Snd INNER JOIN
    ArgessBkp.tblSanadrad AS Srad ON Srad.GSanadID = Snd.GSanadID INNER JOIN
    dbo.tblCoding AS Moin ON Srad.GAccID = Moin.GAccID INNER JOIN
    dbo.tblCoding AS Kol ON Moin.GParentID = Kol.GAccID LEFT OUTER JOIN
    dbo.CurrencyType AS Ct ON Srad.GCurrencyTypeID = Ct.GCurrencyTypeID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl4 ON Srad.GSubDetailID = Sdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblDetailGroup AS dtl4 ON dtl4.GDetailID = Sdtl4.GDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON Srad.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblDetailGroup AS dtl5 ON dtl5.GDetailID = Sdtl5.GDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON Srad.GSubDetailID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblDetailGroup AS dtl6 ON dtl6.GDetailID = Sdtl6.GDetailID ";
            ExecuteCommand(Qry);
        }
    }
}
