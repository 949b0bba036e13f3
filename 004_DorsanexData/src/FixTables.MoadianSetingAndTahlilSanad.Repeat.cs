/*
 * Creates two record tables and a voucher-line analysis table with its stored procedures, sending
 * each statement or batch through ExecuteCommand. Within each method the order matters: a table
 * must exist before its defaults and extra columns are added, and each filtered procedure is
 * created with a plain SELECT body and then altered to its real body. The fill procedure and the
 * report procedure use the same voucher-line filter. The fill procedure writes line pairings into
 * TahlilSanad, and the report procedure reads them back.
 */
using Dorsanex.Data;
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates MoadianSeting with a GUID key and seven required columns. It then gives the key
        /// a newid() default and adds SandBoxMemoryId and ExpireSendDays. Each ALTER needs the
        /// CREATE to have run, so the four commands must stay in this order.
        /// </summary>
        private void MoadianSeting()
        {

            string sqlQuery = @"CREATE TABLE [dbo].[MoadianSeting](
	[MoadianSetingId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[SendMethod] [int] NOT NULL,
	[MemoryId] [nvarchar](10) NOT NULL,
	[PrivateKey] [nvarchar](4000) NOT NULL,
	[MotamedUserName] [nvarchar](100) NOT NULL,
	[MotamedPassword] [nvarchar](100) NOT NULL,
	[MotamedKey] [nvarchar](100) NOT NULL,
	[MotamedAPI] [nvarchar](100) NOT NULL,
 CONSTRAINT [PK_MoadianSeting] PRIMARY KEY CLUSTERED
(
	[MoadianSetingId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sqlQuery);
            // With the newid() default, inserts can leave out the key column, though an explicit
            // value still takes precedence.
            sqlQuery = @"ALTER TABLE [dbo].[MoadianSeting] ADD  CONSTRAINT [DF_MoadianSeting_MoadianSetingId]  DEFAULT (newid()) FOR [MoadianSetingId]";
            ExecuteCommand(sqlQuery);
            // Both later columns are added as NULL, so the ALTER succeeds even when the table
            // already holds rows. Code that reads them must allow for NULL.
            sqlQuery = @"ALTER TABLE [dbo].[MoadianSeting] ADD [SandBoxMemoryId] [nvarchar](10) NULL";
            ExecuteCommand(sqlQuery);
            sqlQuery = @"ALTER TABLE [dbo].[MoadianSeting] ADD [ExpireSendDays] [int] NULL";
            ExecuteCommand(sqlQuery);
        }


        /// <summary>
        /// Creates CustomertCredit keyed by GCCreditID. Each row carries a customer GUID, a date
        /// and the required amounts CashCredit and ChkdCredit. decimal(18, 0) keeps no fraction
        /// digits, so a value such as 12.5 is stored as 13.
        /// </summary>
        private void CustomertCredit()
        {

            string sqlQuery = @"CREATE TABLE [dbo].[CustomertCredit](
	[GCCreditID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCustomerID] [uniqueidentifier] NOT NULL,
	[CreditDate] [datetime] NOT NULL,
	[CashCredit] [decimal](18, 0) NOT NULL,
	[ChkdCredit] [decimal](18, 0) NOT NULL,
	[CreditDesc] [nvarchar](50) NULL,
	[CreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [datetime] NULL,
 CONSTRAINT [PK_CustomertCredit] PRIMARY KEY CLUSTERED
(
	[GCCreditID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sqlQuery);
            // As with MoadianSeting, the newid() default lets inserts omit GCCreditID.
            sqlQuery = @"ALTER TABLE [dbo].[CustomertCredit] ADD  CONSTRAINT [DF_CustomertCredit_GCCreditID]  DEFAULT (newid()) FOR [GCCreditID]";
            ExecuteCommand(sqlQuery);
        }

        /// <summary>
        /// Builds the voucher analysis feature. It creates the TahlilSanad table with its defaults
        /// and foreign keys, then an insert procedure, a delete procedure and three filtered
        /// procedures, and finally changes the foreign keys. Each step relies on the earlier ones,
        /// so the sequence must be kept.
        /// </summary>
        private void TahlilSanad()
        {

            // TahlilSanadID is an identity counter, but the clustered primary key is the GUID
            // GTahlilSanadID. GMasterSanadradID holds the selected line a row was paired with, and
            // GSanadradID holds the paired line itself. Rows written by the fill procedure always
            // carry CreateByUser 0, and that procedure only deletes those rows.
            string sqlQuery = @"CREATE TABLE [dbo].[TahlilSanad](
	[TahlilSanadID] [bigint] IDENTITY(1,1) NOT NULL,
	[GTahlilSanadID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GSanadID] [uniqueidentifier] NOT NULL,
	[GMasterSanadradID] [uniqueidentifier] NOT NULL,
	[GSanadradID] [uniqueidentifier] NOT NULL,
	[Debit] [numeric](18, 0) NOT NULL,
	[Credit] [numeric](18, 0) NOT NULL,
	[AccKind] [tinyint] NOT NULL,
	[Description] [nvarchar](1000) NULL,
	[CurrencyPrice] [decimal](26, 8) NULL,
	[CurrencyRate] [money] NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GAccID] [uniqueidentifier] NULL,
	[GSubDetailID] [uniqueidentifier] NULL,
	[GSubDetailID5] [uniqueidentifier] NULL,
	[GSubDetailID6] [uniqueidentifier] NULL,
	[GCurrencyTypeID] [uniqueidentifier] NULL,
	[CreateByUser] [bit] NOT NULL,
	[GuCode] [uniqueidentifier] NULL,
 CONSTRAINT [PK_TahlilSanad] PRIMARY KEY CLUSTERED
(
	[GTahlilSanadID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sqlQuery);
            // One batch adds zero defaults and foreign keys to tblSanad and tblSanadrad, so both
            // tables must already exist. WITH CHECK validates existing rows. The tblSanadrad key
            // cascades deletes, so removing a voucher line removes the rows that point to it
            // through GSanadradID, until this key is dropped at the end of the method.
            sqlQuery = @"ALTER TABLE [dbo].[TahlilSanad] ADD  CONSTRAINT [DF_TahlilSanad_GTahlilSanadID]  DEFAULT (newid()) FOR [GTahlilSanadID]
ALTER TABLE [dbo].[TahlilSanad] ADD  CONSTRAINT [DF_TahlilSanad_CurrencyPrice]  DEFAULT ((0)) FOR [CurrencyPrice]
ALTER TABLE [dbo].[TahlilSanad] ADD  CONSTRAINT [DF_TahlilSanad_CurrencyRate]  DEFAULT ((0)) FOR [CurrencyRate]
ALTER TABLE [dbo].[TahlilSanad] ADD  CONSTRAINT [DF_TahlilSanad_CreateByUser]  DEFAULT ((0)) FOR [CreateByUser]
ALTER TABLE [dbo].[TahlilSanad]  WITH CHECK ADD  CONSTRAINT [FK_TahlilSanad_tblSanad] FOREIGN KEY([GSanadID])
REFERENCES [dbo].[tblSanad] ([GSanadID])
ALTER TABLE [dbo].[TahlilSanad] CHECK CONSTRAINT [FK_TahlilSanad_tblSanad]
ALTER TABLE [dbo].[TahlilSanad]  WITH CHECK ADD  CONSTRAINT [FK_TahlilSanad_tblSanadrad] FOREIGN KEY([GSanadradID])
REFERENCES [dbo].[tblSanadrad] ([GSanadradID])
ON DELETE CASCADE
ALTER TABLE [dbo].[TahlilSanad] CHECK CONSTRAINT [FK_TahlilSanad_tblSanadrad]";
            ExecuteCommand(sqlQuery);
            // Every column is supplied, including GTahlilSanadID and CreateByUser, so the table
            // defaults never apply through this procedure. A NULL GTahlilSanadID fails the NOT
            // NULL key.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_TalilSanadInsert]
(
	@GTahlilSanadID uniqueidentifier,
    @GSanadID uniqueidentifier,
    @GMasterSanadradID uniqueidentifier,
    @GSanadradID uniqueidentifier,
    @Debit decimal(18, 0),
    @Credit decimal(18, 0),
    @AccKind tinyint,
    @Description nvarchar(1000),
    @CurrencyPrice decimal(26, 8),
    @CurrencyRate money,
    @GCompanyID uniqueidentifier,
    @GAccID uniqueidentifier,
    @GSubDetailID uniqueidentifier,
    @GSubDetailID5 uniqueidentifier,
    @GSubDetailID6 uniqueidentifier,
    @GCurrencyTypeID uniqueidentifier,
    @CreateByUser bit,
    @GuCode uniqueidentifier
)
AS
INSERT INTO [dbo].[TahlilSanad]
(
	[GTahlilSanadID],
    [GSanadID],
    [GMasterSanadradID],
    [GSanadradID],
    [Debit],
    [Credit],
    [AccKind],
    [Description],
    [CurrencyPrice],
    [CurrencyRate],
    [GCompanyID],
    [GAccID],
    [GSubDetailID],
    [GSubDetailID5],
    [GSubDetailID6],
    [GCurrencyTypeID],
    [CreateByUser],
    [GuCode]
) VALUES (
	@GTahlilSanadID,
    @GSanadID,
    @GMasterSanadradID,
    @GSanadradID,
    @Debit,
    @Credit,
    @AccKind,
    @Description,
    @CurrencyPrice,
    @CurrencyRate,
    @GCompanyID,
    @GAccID,
    @GSubDetailID,
    @GSubDetailID5,
    @GSubDetailID6,
    @GCurrencyTypeID,
    @CreateByUser,
    @GuCode
)";
            ExecuteCommand(sqlQuery);
            // Removes every row paired with one master line, whatever its CreateByUser value. The
            // fill procedure, by contrast, only removes rows where CreateByUser is 0.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_TalilSanadDeleteByGMasterSanadradID]
(
    @GMasterSanadradID uniqueidentifier
)
AS
DELETE FROM [dbo].[TahlilSanad] WHERE GMasterSanadradID = @GMasterSanadradID";
            ExecuteCommand(sqlQuery);

            // The ALTER below replaces this body and would fail if this CREATE had not run first.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_FillTalilHesab] AS
BEGIN
	SELECT * FROM tblSanad
END";
            ExecuteCommand(sqlQuery);

            // First collects into #Sndrad the lines of @GAccId or its direct children (GParentID)
            // for one financial year with Status below 9. It skips vouchers named in
            // tblGlobalValue's GFirstSanadID, GCloseTempSanadID and GCloseYearSanadID columns. A
            // NULL sub-detail parameter disables that filter. An empty @FromDate or @FromSanadNo
            // disables its whole range, and the matching upper bound is then ignored. It then
            // deletes the CreateByUser = 0 rows already paired with these lines, so a rerun
            // rebuilds them instead of duplicating them.
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_FillTalilHesab]
(
	@GAccId uniqueidentifier,
	@GSubDetailId uniqueidentifier,
	@GSubDetailId5 uniqueidentifier,
	@GSubDetailId6 uniqueidentifier,
	@FromDate nvarchar(10),
	@ToDate nvarchar(10),
	@FromSanadNo nvarchar(10),
	@ToSanadNo nvarchar(10),
	@FinancialYear int
)
AS
BEGIN
	SELECT Snd.GSanadID, GSanadradID, Debit, Srd.Credit
	INTO #Sndrad
	FROM dbo.tblSanadrad AS Srd INNER JOIN dbo.tblSanad AS Snd ON Srd.GSanadID = Snd.GSanadID INNER JOIN
		 dbo.tblCoding AS Cd ON Srd.GAccID = Cd.GAccID
	WHERE (Srd.GAccID = @GAccId OR Cd.GParentID = @GAccId)
		AND FinancialYear = @FinancialYear
		AND Snd.[Status] < 9
		AND (@GSubDetailId IS NULL OR Srd.GSubDetailID = @GSubDetailID)
		AND (@GSubDetailId5 IS NULL OR Srd.GSubDetailID5 = @GSubDetailID5)
		AND (@GSubDetailId6 IS NULL OR Srd.GSubDetailID6 = @GSubDetailID6)
		AND (@FromDate = '' OR SanadDate BETWEEN @FromDate AND @ToDate)
		AND (@FromSanadNo = '' OR SanadNo BETWEEN @FromSanadNo AND @ToSanadNo)
		AND Snd.GSanadID NOT IN (
			SELECT GFirstSanadID	 FROM tblGlobalValue WHERE GFirstSanadID IS NOT NULL
			UNION ALL
			SELECT GCloseTempSanadID FROM tblGlobalValue WHERE GCloseTempSanadID IS NOT NULL
			UNION ALL
			SELECT GCloseYearSanadID FROM tblGlobalValue WHERE GCloseYearSanadID IS NOT NULL)
	DELETE FROM TahlilSanad
	WHERE CreateByUser = 0 AND GMasterSanadradID IN (SELECT GSanadradID FROM #Sndrad)
	INSERT INTO TahlilSanad
		(GTahlilSanadID, GSanadID, GMasterSanadradID, GSanadradID, Debit, Credit, AccKind, [Description], CurrencyPrice,
		 CurrencyRate, GCompanyID, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, GCurrencyTypeID, CreateByUser)
	SELECT NEWID(), Srnd.GSanadID, #Sndrad.GSanadradID, Srnd.GSanadradID, Srnd.Debit, Srnd.Credit, Srnd.AccKind, Srnd.[Description], Srnd.CurrencyPrice,
		 Srnd.CurrencyRate, Srnd.GCompanyID, Srnd.GAccID, Srnd.GSubDetailID, Srnd.GSubDetailID5, Srnd.GSubDetailID6, Srnd.GCurrencyTypeID, 0
	FROM #Sndrad OUTER APPLY
		(SELECT * FROM tblSanadrad AS Srad OUTER APPLY
			(SELECT COUNT(Debit) AS DebitCnt FROM tblSanadrad WHERE Debit > 0 AND GSanadID = Srad.GSanadID) AS DbtCnt OUTER APPLY
			(SELECT COUNT(Credit) AS CreditCnt FROM tblSanadrad WHERE Credit > 0 AND GSanadID = Srad.GSanadID) AS CrCnt OUTER APPLY
			(SELECT TOP 1 GSanadradId AS GMasterSanadradID FROM #Sndrad WHERE GSanadID = Srad.GSanadID AND GSanadradID <> Srad.GSanadradID) AS Mster
		WHERE GSanadID = #Sndrad.GSanadID
			AND ((#Sndrad.Debit > 0 AND Srad.Debit = 0) OR (#Sndrad.Debit = 0 AND Srad.Debit > 0))
			AND GSanadradID NOT IN (SELECT GSanadradID FROM #Sndrad)
			AND GSanadradID NOT IN (SELECT GSanadradID FROM TahlilSanad)
			AND (DebitCnt = 1 OR CreditCnt = 1)) AS Srnd
	WHERE Srnd.GSanadID IS NOT NULL
	INSERT INTO TahlilSanad
		(GTahlilSanadID, GSanadID, GMasterSanadradID, GSanadradID, Debit, Credit, AccKind, [Description], CurrencyPrice,
		 CurrencyRate, GCompanyID, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, GCurrencyTypeID, CreateByUser)
	SELECT NEWID(), dtl.GSanadID, #Sndrad.GSanadradID, dtl.GSanadradID, dtl.Debit, dtl.Credit, dtl.AccKind, dtl.[Description], dtl.CurrencyPrice,
		 dtl.CurrencyRate, dtl.GCompanyID, dtl.GAccID, dtl.GSubDetailID, dtl.GSubDetailID5, dtl.GSubDetailID6, dtl.GCurrencyTypeID, 0
	FROM #Sndrad OUTER APPLY
		(SELECT * FROM (SELECT *, ROW_NUMBER() OVER (ORDER BY GSanadradID) AS PairRn FROM tblSanadrad WHERE GSanadID = #Sndrad.GSanadID
			AND ((#Sndrad.Credit > 0 AND Debit = #Sndrad.Credit) OR (#Sndrad.Debit > 0 AND Credit = #Sndrad.Debit))
			AND GSanadradID NOT IN (SELECT GSanadradID FROM TahlilSanad)) AS Cnd
		 WHERE PairRn = (SELECT COUNT(*) FROM #Sndrad AS Mst WHERE Mst.GSanadID = #Sndrad.GSanadID
			AND Mst.Debit = #Sndrad.Debit AND Mst.Credit = #Sndrad.Credit AND Mst.GSanadradID <= #Sndrad.GSanadradID)) AS dtl
	WHERE dtl.GSanadID IS NOT NULL
	DELETE FROM TahlilSanad
	WHERE CreateByUser = 0 AND GMasterSanadradID IN (
			SELECT GSanadradID
			FROM #Sndrad OUTER APPLY
			(SELECT GMasterSanadradID, SUM(Debit) AS dbt, SUM(Credit) AS Cdt FROM TahlilSanad GROUP BY GSanadID, GMasterSanadradID HAVING GSanadID = #Sndrad.GSanadID AND GMasterSanadradID = #Sndrad.GSanadradID) AS th
			GROUP BY GSanadID, GSanadradID, GMasterSanadradID, dbt, Cdt
			HAvING SUM(Credit) <> dbt OR SUM(Debit) <> Cdt)
	DROP TABLE #Sndrad
END";
            // Pairs each selected line with unused, unselected lines of its own voucher. Step one
            // takes every opposite-side line when the voucher has exactly one debit or exactly one
            // credit line, so debit 100 against credits 60 and 40 pairs both credits. Step two
            // adds, per master, one unused line whose Debit equals the master's nonzero Credit or
            // whose Credit equals its nonzero Debit; masters of one voucher with equal amounts take
            // different lines, in GSanadradID order. Finally, a master's rows are deleted when
            // their debit sum differs from its credit or their credit sum differs from its debit.
            // Credits 60 and 40 balance 100 and stay, while a lone 60 is removed.
            ExecuteCommand(sqlQuery);
            // Created with a plain SELECT body so that the ALTER below has a procedure to replace.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_SelectRahgiriHesab] AS
BEGIN
	SELECT * FROM tblSanad
END";
            ExecuteCommand(sqlQuery);
            // Returns the raw lines the fill procedure selects for the same parameters, together
            // with account and sub-detail codes and names. The sub-detail joins are LEFT OUTER, so
            // a line without a sub-detail still appears with NULL names. The inner join drops a
            // line whose GAccID is missing from tblCoding.
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_SelectRahgiriHesab]
(
	@GAccId uniqueidentifier,
	@GSubDetailId uniqueidentifier,
	@GSubDetailId5 uniqueidentifier,
	@GSubDetailId6 uniqueidentifier,
	@FromDate nvarchar(10),
	@ToDate nvarchar(10),
	@FromSanadNo nvarchar(10),
	@ToSanadNo nvarchar(10),
	@FinancialYear int
)
AS
BEGIN
	SELECT  Snd.SanadID, Snd.GSanadID, Srd.GSanadradID, Snd.SanadNo, Snd.SanadDate, Snd.OperKind, Snd.GOperID, Cd.GAccID, Cd.AccCode, Cd.AccName, Srd.GSubDetailID,
			Sdtl4.SubDetailCode, Sdtl4.SubDetailName, Srd.GSubDetailID5, Sdtl5.SubDetailCode AS SubDetailCode5, Sdtl5.SubDetailName AS SubDetailName5, Srd.GSubDetailID6,
			Sdtl6.SubDetailCode AS SubDetailCode6, Sdtl6.SubDetailName AS SubDetailName6, Srd.Debit, Srd.Credit, Srd.Description
	FROM    dbo.tblSanadrad AS Srd INNER JOIN
			dbo.tblSanad AS Snd ON Srd.GSanadID = Snd.GSanadID INNER JOIN
			dbo.tblCoding AS Cd ON Srd.GAccID = Cd.GAccID LEFT OUTER JOIN
			dbo.tblSubDetailGroup AS Sdtl4 ON Srd.GSubDetailID = Sdtl4.GSubDetailID LEFT OUTER JOIN
			dbo.tblSubDetailGroup AS Sdtl5 ON Srd.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
			dbo.tblSubDetailGroup AS Sdtl6 ON Srd.GSubDetailID6 = Sdtl6.GSubDetailID
	WHERE (Srd.GAccID = @GAccId OR Cd.GParentID = @GAccId)
		AND FinancialYear = @FinancialYear
		AND Snd.[Status] < 9
		AND (@GSubDetailId IS NULL OR Srd.GSubDetailID = @GSubDetailID)
		AND (@GSubDetailId5 IS NULL OR Srd.GSubDetailID5 = @GSubDetailID5)
		AND (@GSubDetailId6 IS NULL OR Srd.GSubDetailID6 = @GSubDetailID6)
		AND (@FromDate = '' OR SanadDate BETWEEN @FromDate AND @ToDate)
		AND (@FromSanadNo = '' OR SanadNo BETWEEN @FromSanadNo AND @ToSanadNo)
		AND Snd.GSanadID NOT IN (
			SELECT GFirstSanadID	 FROM tblGlobalValue WHERE GFirstSanadID IS NOT NULL
			UNION ALL
			SELECT GCloseTempSanadID FROM tblGlobalValue WHERE GCloseTempSanadID IS NOT NULL
			UNION ALL
			SELECT GCloseYearSanadID FROM tblGlobalValue WHERE GCloseYearSanadID IS NOT NULL)
END";
            ExecuteCommand(sqlQuery);
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_TahlilHesabSelectReport] AS
BEGIN
	SELECT * FROM tblSanad
END";
            ExecuteCommand(sqlQuery);
            // Reads back the TahlilSanad rows whose master line passes the fill filter, so it
            // shows what the last fill run stored for those parameters. The user name comes
            // through a LEFT OUTER join on GuCode. The fill procedure never sets GuCode, so its
            // rows show no user name.
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_TahlilHesabSelectReport]
(
	@GAccId uniqueidentifier,
	@GSubDetailId uniqueidentifier,
	@GSubDetailId5 uniqueidentifier,
	@GSubDetailId6 uniqueidentifier,
	@FromDate nvarchar(10),
	@ToDate nvarchar(10),
	@FromSanadNo nvarchar(10),
	@ToSanadNo nvarchar(10),
	@FinancialYear int
)
AS
BEGIN
	SELECT Srd.TahlilSanadID, Srd.GTahlilSanadID, Srd.GMasterSanadradID, Srd.GSanadradID, Srd.Debit, Srd.Credit, Snd.SanadID, Snd.GSanadID, Snd.SanadNo,
		Snd.SanadDate, Snd.OperKind, Snd.GOperID, Cd.GAccID, Cd.AccCode, Cd.AccName, Srd.GSubDetailID, Sdtl4.SubDetailCode, Sdtl4.SubDetailName,
		Srd.GSubDetailID5, Sdtl5.SubDetailCode AS SubDetailCode5, Sdtl5.SubDetailName AS SubDetailName5, Srd.GSubDetailID6,
		Sdtl6.SubDetailCode AS SubDetailCode6, Sdtl6.SubDetailName AS SubDetailName6, Srd.AccKind, Srd.Description, Srd.CurrencyPrice, Srd.CurrencyRate,
		Srd.GCompanyID, Srd.GCurrencyTypeID, Srd.CreateByUser, Srd.GuCode, dbo.TUA_User.uName
	FROM dbo.TahlilSanad AS Srd INNER JOIN
        dbo.tblSanad AS Snd ON Srd.GSanadID = Snd.GSanadID INNER JOIN
        dbo.tblCoding AS Cd ON Srd.GAccID = Cd.GAccID LEFT OUTER JOIN
        dbo.TUA_User ON Srd.GuCode = dbo.TUA_User.GuCode LEFT OUTER JOIN
        dbo.tblSubDetailGroup AS Sdtl4 ON Srd.GSubDetailID = Sdtl4.GSubDetailID LEFT OUTER JOIN
        dbo.tblSubDetailGroup AS Sdtl5 ON Srd.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
        dbo.tblSubDetailGroup AS Sdtl6 ON Srd.GSubDetailID6 = Sdtl6.GSubDetailID
	WHERE Srd.GMasterSanadradID IN
		(SELECT GSanadradID
		 FROM   dbo.tblSanadrad AS Srd INNER JOIN
			dbo.tblSanad AS Snd ON Srd.GSanadID = Snd.GSanadID INNER JOIN
			dbo.tblCoding AS Cd ON Srd.GAccID = Cd.GAccID
		 WHERE (Srd.GAccID = @GAccId OR Cd.GParentID = @GAccId)
			AND FinancialYear = @FinancialYear
			AND Snd.[Status] < 9
			AND (@GSubDetailId IS NULL OR Srd.GSubDetailID = @GSubDetailID)
			AND (@GSubDetailId5 IS NULL OR Srd.GSubDetailID5 = @GSubDetailID5)
			AND (@GSubDetailId6 IS NULL OR Srd.GSubDetailID6 = @GSubDetailID6)
			AND (@FromDate = '' OR SanadDate BETWEEN @FromDate AND @ToDate)
			AND (@FromSanadNo = '' OR SanadNo BETWEEN @FromSanadNo AND @ToSanadNo)
			AND Snd.GSanadID NOT IN (
				SELECT GFirstSanadID	 FROM tblGlobalValue WHERE GFirstSanadID IS NOT NULL
				UNION ALL
				SELECT GCloseTempSanadID FROM tblGlobalValue WHERE GCloseTempSanadID IS NOT NULL
				UNION ALL
				SELECT GCloseYearSanadID FROM tblGlobalValue WHERE GCloseYearSanadID IS NOT NULL))
END";
            ExecuteCommand(sqlQuery);
            // Both foreign keys are dropped, but only the tblSanad key is added back. Afterwards
            // GSanadradID has no foreign key, and deleting a voucher line leaves its TahlilSanad
            // rows in place.
            sqlQuery = @"ALTER TABLE dbo.TahlilSanad DROP CONSTRAINT FK_TahlilSanad_tblSanadrad";
            ExecuteCommand(sqlQuery);
            sqlQuery = @"ALTER TABLE dbo.TahlilSanad DROP CONSTRAINT FK_TahlilSanad_tblSanad";
            ExecuteCommand(sqlQuery);
            // With ON DELETE CASCADE, deleting a voucher deletes all of its TahlilSanad rows,
            // including those with CreateByUser 1. NO ACTION on update refuses a GSanadID change
            // while rows still reference it.
            sqlQuery = @"ALTER TABLE dbo.TahlilSanad ADD CONSTRAINT
	FK_TahlilSanad_tblSanad FOREIGN KEY
	(
	GSanadID
	) REFERENCES dbo.tblSanad
	(
	GSanadID
	) ON UPDATE  NO ACTION
	 ON DELETE  CASCADE";
            ExecuteCommand(sqlQuery);
        }

    }
}
