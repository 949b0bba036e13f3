/*
 * Adds schema objects to the database one step at a time: each private method builds SQL text and
 * hands it to ExecuteCommand, one statement batch per call, so a step's later statements run only
 * after its earlier ones have been sent. usp_Sanad defines a stored procedure that sums document
 * lines into grouped rows with computed subtotal rows. OkNokDesc adds a table and a view over it.
 * AltertblChkdSayd widens tblChkd with new columns. WorkHistory adds an activity table, a copy
 * table in the ArgessBkp schema filled by a trigger, and a view. The last step adds views that
 * read the ArgessBkp copies of tblSanad and tblSanadrad.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates usp_ProfitSanadSelectAll as a one-line stub, then replaces its body with ALTER;
        /// the ALTER only succeeds once the procedure exists.
        /// </summary>
        private void usp_Sanad()
        {
            string q = @"CREATE PROCEDURE [dbo].[usp_ProfitSanadSelectAll]
AS
SELECT TOP 1 * FROM tblSanad";
            ExecuteCommand(q);
            q = @"ALTER PROCEDURE [dbo].[usp_ProfitSanadSelectAll]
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
END";
            // The procedure is only defined here; it is not run.
            ExecuteCommand(q);
        }

        /// <summary>
        /// Creates OkNokDesc with CreatedDate and LastUpdatedDate stored as nchar(10) text, not as
        /// datetime.
        /// </summary>
        private void OkNokDesc()
        {
            string q = @"CREATE TABLE [dbo].[OkNokDesc](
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
                                ) ON [PRIMARY]";
            ExecuteCommand(q);
            // Widens OkNokDescTitle from the 50 characters set at creation to 250. Existing values
            // stay and NOT NULL is kept.
            q = @"ALTER TABLE [dbo].[OkNokDesc] ALTER COLUMN [OkNokDescTitle] [nvarchar](250) NOT NULL";
            ExecuteCommand(q);
            // The RIGHT OUTER and LEFT OUTER joins keep every OkNokDesc row. CreatedByName or
            // LastUpdatedByName is NULL when GCreatedBy or LastUpdatedBy matches no TUA_User
            // GuCode, for example a row that was never updated.
            q = @"CREATE VIEW [dbo].[View_OkNokDesc]
                        AS
                        SELECT        dbo.OkNokDesc.*, dbo.TUA_User.uID AS CreatedByName, TUA_User_1.uID AS LastUpdatedByName
                        FROM            dbo.TUA_User AS TUA_User_1 RIGHT OUTER JOIN
                         dbo.OkNokDesc ON TUA_User_1.GuCode = dbo.OkNokDesc.LastUpdatedBy LEFT OUTER JOIN
                         dbo.TUA_User ON dbo.OkNokDesc.GCreatedBy = dbo.TUA_User.GuCode";
            ExecuteCommand(q);
        }

        /// <summary>
        /// Each column is added in its own ALTER. All four are nullable and have no default, so
        /// existing tblChkd rows get NULL in them.
        /// </summary>
        private void AltertblChkdSayd()
        {
            string q = @"ALTER TABLE tblChkd Add IsRegSayad bit ";
            ExecuteCommand(q);
            q = @"ALTER TABLE tblChkd Add SayadDate nchar(10) ";
            ExecuteCommand(q);
            q = @"ALTER TABLE tblChkd Add SayadPeygiriNo nvarchar(100) ";
            ExecuteCommand(q);
            q = @"ALTER TABLE tblChkd Add SayadDesc nvarchar(250) ";
            ExecuteCommand(q);
        }

        private void WorkHistory()
        {
            // A WorkHistory row stores a FormTag, the user's GuCode, a timestamp and free text,
            // keyed by a GUID.
            string q = @"CREATE TABLE [dbo].[WorkHistory](
	[WorkId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[FormTag] [nvarchar](10) NOT NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
	[WorkDate] [datetime] NOT NULL,
	[WorkDesc] [nvarchar](max) NOT NULL,
 CONSTRAINT [PK_WorkHistory] PRIMARY KEY CLUSTERED
(
	[WorkId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";
            ExecuteCommand(q);
            // Inserts that leave out WorkId and WorkDate get newsequentialid() and getdate(); both
            // columns are NOT NULL, so these defaults are what make such inserts succeed.
            q = @"ALTER TABLE [dbo].[WorkHistory] ADD  CONSTRAINT [DF_WorkHistory_WorkId]  DEFAULT (newsequentialid()) FOR [WorkId]
ALTER TABLE [dbo].[WorkHistory] ADD  CONSTRAINT [DF_WorkHistory_ActionDate]  DEFAULT (getdate()) FOR [WorkDate]";
            ExecuteCommand(q);
            // The copy table has its own identity Id, because one WorkId can be copied many times.
            // HAction records which trigger branch wrote the row.
            q = @"CREATE TABLE [ArgessBkp].[WH]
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
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";
            ExecuteCommand(q);
            // On DELETE, INSERTED is empty, so only 'DELETE' rows holding the removed values are
            // written. On UPDATE, both pseudo-tables are filled, so each changed row writes two
            // rows: 'UPDATE' with the new values and 'DELETE' with the old values. Inserts do not
            // fire the trigger.
            q = @"CREATE TRIGGER [dbo].[WorkHistory_UD]
   ON  [dbo].[WorkHistory]
   AFTER DELETE, UPDATE
AS
BEGIN
	INSERT INTO [ArgessBkp].[WH] ([WorkId], [FormTag], [GuCode], [WorkDate], [WorkDesc], [HAction])
	SELECT [WorkId], [FormTag], [GuCode], [WorkDate], [WorkDesc], 'UPDATE' FROM INSERTED
	INSERT INTO [ArgessBkp].[WH] ([WorkId], [FormTag], [GuCode], [WorkDate], [WorkDesc], [HAction])
	SELECT [WorkId], [FormTag], [GuCode], [WorkDate], [WorkDesc], 'DELETE' FROM DELETED
END";
            ExecuteCommand(q);
            // Both joins are INNER, so the view drops a WorkHistory row whose FormTag matches no
            // TUA_Menu mCode or whose GuCode matches no TUA_User.
            q = @"CREATE VIEW [dbo].[View_WorkHistory]
AS
SELECT WH.WorkId, WH.FormTag, Frm.mTitle AS FormTitle, WH.GuCode, Usr.uName AS UserName, WH.WorkDate, WH.WorkDesc
FROM   dbo.WorkHistory AS WH INNER JOIN
    dbo.TUA_Menu AS Frm ON WH.FormTag = Frm.mCode INNER JOIN
    dbo.TUA_User AS Usr ON WH.GuCode = Usr.GuCode";
            ExecuteCommand(q);
        }

        /// <summary>
        /// Both views read the ArgessBkp copies of tblSanad and tblSanadrad, not the dbo tables,
        /// and look up names in current dbo tables.
        /// </summary>
        private void CreateViewSanadradDeleteAndSanadDelete()
        {
            // Every lookup is a LEFT OUTER JOIN, so each copied document appears even when its
            // user, operation or OperKind is gone. Title then falls back to a fixed label, and
            // OperNo falls back to SanadNo. EdghamSanadNo, the SanadNote columns and SanadTime are
            // always empty strings. TOP 100 PERCENT does not fix any row order.
            string q = @"CREATE VIEW [dbo].[View_Sanad_Deleted]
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
            ExecuteCommand(q);
            // The line and its document are INNER joined, and so are the line's account (Moin) and
            // that account's GParentID parent (Kol). A copied line is left out when its document
            // copy, its account or the parent is missing. Currency and sub-detail lookups are LEFT
            // joins and give NULLs. PriceKind is 0 for a positive Debit and 1 otherwise, so a line
            // with zero debit and zero credit counts as 1. GOperID is the line's GSanadID when
            // OperKind is 110, and the document's GOperID otherwise.
            q = @"CREATE VIEW [dbo].[View_Sanadrad_Deleted]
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
            // Like the procedure step, these CREATE VIEW statements have no existence check before
            // them.
            ExecuteCommand(q);
        }

    }
}
