/*
 * Creates database objects by passing SQL text to ExecuteCommand: a MoadianSeting table, a
 * CustomertCredit table, and a TahlilSanad table with its insert, delete, fill and report
 * procedures. Within each method the statements run in a fixed order, because each ALTER needs the
 * table or procedure created just before it. The three TahlilSanad query procedures select
 * tblSanadrad rows with the same filter: account, financial year, status, optional sub-detail IDs,
 * date and number ranges, and exclusion of sanads listed in tblGlobalValue. usp_FillTalilHesab
 * stores the counterpart rows of each selected row in TahlilSanad, and usp_TahlilHesabSelectReport
 * reads them back.
 */
using Dorsanex.Core;
using System.Data.SqlClient;

namespace Dorsanex.Data
{ 
	public partial class FixTables
	{

		/// <summary>
		/// Creates MoadianSeting with a GUID key, then adds a default for that key and two more
		/// columns, in that order.
		/// </summary>
		private void MoadianSeting()
		{ 
			string sql = "CREATE TABLE [dbo].[MoadianSeting](\r\n	[MoadianSetingId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n	[SendMethod] [int] NOT NULL,\r\n	[MemoryId] [nvarchar](10) NOT NULL,\r\n	[PrivateKey] [nvarchar](4000) NOT NULL,\r\n	[MotamedUserName] [nvarchar](100) NOT NULL,\r\n	[MotamedPassword] [nvarchar](100) NOT NULL,\r\n	[MotamedKey] [nvarchar](100) NOT NULL,\r\n	[MotamedAPI] [nvarchar](100) NOT NULL,\r\n CONSTRAINT [PK_MoadianSeting] PRIMARY KEY CLUSTERED\r\n(\r\n	[MoadianSetingId] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
			ExecuteCommand(sql);
  
			// The key default lets inserts leave MoadianSetingId out and still get a value from
			// newid().
			sql = "ALTER TABLE [dbo].[MoadianSeting] ADD  CONSTRAINT [DF_MoadianSeting_MoadianSetingId]  DEFAULT (newid()) FOR [MoadianSetingId]";
			ExecuteCommand(sql); 
		
			// Both added columns are nullable, so rows that already exist need no value for them.
			sql = "ALTER TABLE [dbo].[MoadianSeting] ADD [SandBoxMemoryId] [nvarchar](10) NULL"; 
			ExecuteCommand(sql); 
			sql = "ALTER TABLE [dbo].[MoadianSeting] ADD [ExpireSendDays] [int] NULL";
			ExecuteCommand(sql);

		}
 
		/// <summary>
		/// Creates CustomertCredit and then gives its GUID key a newid() default. The ALTER only
		/// succeeds once the CREATE has made the table.
		/// </summary>
		private void CustomertCredit()
		{
			// CashCredit and ChkdCredit are decimal(18, 0), so they hold whole amounts only, with
			// no fractional digits.
			string sql = "CREATE TABLE [dbo].[CustomertCredit](\r\n	[GCCreditID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n	[GCustomerID] [uniqueidentifier] NOT NULL,\r\n	[CreditDate] [datetime] NOT NULL,\r\n	[CashCredit] [decimal](18, 0) NOT NULL,\r\n	[ChkdCredit] [decimal](18, 0) NOT NULL,\r\n	[CreditDesc] [nvarchar](50) NULL,\r\n	[CreatedBy] [uniqueidentifier] NOT NULL,\r\n	[CreatedDate] [datetime] NULL,\r\n CONSTRAINT [PK_CustomertCredit] PRIMARY KEY CLUSTERED\r\n(\r\n	[GCCreditID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
			ExecuteCommand(sql);
			sql = "ALTER TABLE [dbo].[CustomertCredit] ADD  CONSTRAINT [DF_CustomertCredit_GCCreditID]  DEFAULT (newid()) FOR [GCCreditID]";
			ExecuteCommand(sql);
		} 

		/// <summary>
		/// Builds TahlilSanad, its constraints and five procedures. It then replaces the foreign
		/// keys, so at the end only the key to tblSanad remains, and that key cascades deletes.
		/// </summary>
		private void TahlilSanad()
		{
			// TahlilSanadID is an identity counter, but the clustered primary key is
			// GTahlilSanadID. GMasterSanadradID holds the tblSanadrad row being analysed, and
			// GSanadradID holds one of its counterpart rows.
			string sql = "CREATE TABLE [dbo].[TahlilSanad](\r\n	[TahlilSanadID] [bigint] IDENTITY(1,1) NOT NULL,\r\n	[GTahlilSanadID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n	[GSanadID] [uniqueidentifier] NOT NULL,\r\n	[GMasterSanadradID] [uniqueidentifier] NOT NULL,\r\n	[GSanadradID] [uniqueidentifier] NOT NULL,\r\n	[Debit] [numeric](18, 0) NOT NULL,\r\n	[Credit] [numeric](18, 0) NOT NULL,\r\n	[AccKind] [tinyint] NOT NULL,\r\n	[Description] [nvarchar](1000) NULL,\r\n	[CurrencyPrice] [decimal](26, 8) NULL,\r\n	[CurrencyRate] [money] NOT NULL,\r\n	[GCompanyID] [uniqueidentifier] NULL,\r\n	[GAccID] [uniqueidentifier] NULL,\r\n	[GSubDetailID] [uniqueidentifier] NULL,\r\n	[GSubDetailID5] [uniqueidentifier] NULL,\r\n	[GSubDetailID6] [uniqueidentifier] NULL,\r\n	[GCurrencyTypeID] [uniqueidentifier] NULL,\r\n	[CreateByUser] [bit] NOT NULL,\r\n	[GuCode] [uniqueidentifier] NULL,\r\n CONSTRAINT [PK_TahlilSanad] PRIMARY KEY CLUSTERED\r\n(\r\n	[GTahlilSanadID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF) ON [PRIMARY]\r\n) ON [PRIMARY]";
			ExecuteCommand(sql);
  
			// One batch adds the defaults, and foreign keys to tblSanad and tblSanadrad. The
			// tblSanadrad key cascades deletes. Both parent tables must already exist with these
			// key columns.
			sql = "ALTER TABLE [dbo].[TahlilSanad] ADD  CONSTRAINT [DF_TahlilSanad_GTahlilSanadID]  DEFAULT (newid()) FOR [GTahlilSanadID]\r\nALTER TABLE [dbo].[TahlilSanad] ADD  CONSTRAINT [DF_TahlilSanad_CurrencyPrice]  DEFAULT ((0)) FOR [CurrencyPrice]\r\nALTER TABLE [dbo].[TahlilSanad] ADD  CONSTRAINT [DF_TahlilSanad_CurrencyRate]  DEFAULT ((0)) FOR [CurrencyRate]\r\nALTER TABLE [dbo].[TahlilSanad] ADD  CONSTRAINT [DF_TahlilSanad_CreateByUser]  DEFAULT ((0)) FOR [CreateByUser]\r\nALTER TABLE [dbo].[TahlilSanad]  WITH CHECK ADD  CONSTRAINT [FK_TahlilSanad_tblSanad] FOREIGN KEY([GSanadID])\r\nREFERENCES [dbo].[tblSanad] ([GSanadID])\r\nALTER TABLE [dbo].[TahlilSanad] CHECK CONSTRAINT [FK_TahlilSanad_tblSanad]\r\nALTER TABLE [dbo].[TahlilSanad]  WITH CHECK ADD  CONSTRAINT [FK_TahlilSanad_tblSanadrad] FOREIGN KEY([GSanadradID])\r\nREFERENCES [dbo].[tblSanadrad] ([GSanadradID])\r\nON DELETE CASCADE\r\nALTER TABLE [dbo].[TahlilSanad] CHECK CONSTRAINT [FK_TahlilSanad_tblSanadrad]";
			ExecuteCommand(sql);

			// Every column is listed, so the table defaults never apply here. A NULL passed for
			// GTahlilSanadID, CurrencyRate or CreateByUser is stored as given and is rejected by
			// their NOT NULL rule, so callers must supply them.
			sql = "CREATE PROCEDURE [dbo].[usp_TalilSanadInsert]\r\n(\r\n	@GTahlilSanadID uniqueidentifier,\r\n    @GSanadID uniqueidentifier,\r\n    @GMasterSanadradID uniqueidentifier,\r\n    @GSanadradID uniqueidentifier,\r\n    @Debit decimal(18, 0),\r\n    @Credit decimal(18, 0),\r\n    @AccKind tinyint,\r\n    @Description nvarchar(1000),\r\n    @CurrencyPrice decimal(26, 8),\r\n    @CurrencyRate money,\r\n    @GCompanyID uniqueidentifier,\r\n    @GAccID uniqueidentifier,\r\n    @GSubDetailID uniqueidentifier,\r\n    @GSubDetailID5 uniqueidentifier,\r\n    @GSubDetailID6 uniqueidentifier,\r\n    @GCurrencyTypeID uniqueidentifier,\r\n    @CreateByUser bit,\r\n    @GuCode uniqueidentifier\r\n)\r\nAS\r\nINSERT INTO [dbo].[TahlilSanad]\r\n(\r\n	[GTahlilSanadID],\r\n    [GSanadID],\r\n    [GMasterSanadradID],\r\n    [GSanadradID],\r\n    [Debit],\r\n    [Credit],\r\n    [AccKind],\r\n    [Description],\r\n    [CurrencyPrice],\r\n    [CurrencyRate],\r\n    [GCompanyID],\r\n    [GAccID],\r\n    [GSubDetailID],\r\n    [GSubDetailID5],\r\n    [GSubDetailID6],\r\n    [GCurrencyTypeID],\r\n    [CreateByUser],\r\n    [GuCode]\r\n) VALUES (\r\n	@GTahlilSanadID,\r\n    @GSanadID,\r\n    @GMasterSanadradID,\r\n    @GSanadradID,\r\n    @Debit,\r\n    @Credit,\r\n    @AccKind,\r\n    @Description,\r\n    @CurrencyPrice,\r\n    @CurrencyRate,\r\n    @GCompanyID,\r\n    @GAccID,\r\n    @GSubDetailID,\r\n    @GSubDetailID5,\r\n    @GSubDetailID6,\r\n    @GCurrencyTypeID,\r\n    @CreateByUser,\r\n    @GuCode\r\n)";
			ExecuteCommand(sql);

			// Removes every row under one master, including rows with CreateByUser = 1. The
			// automatic rebuild in usp_FillTalilHesab keeps those rows.
			sql = "CREATE PROCEDURE [dbo].[usp_TalilSanadDeleteByGMasterSanadradID]\r\n(\r\n    @GMasterSanadradID uniqueidentifier\r\n)\r\nAS\r\nDELETE FROM [dbo].[TahlilSanad] WHERE GMasterSanadradID = @GMasterSanadradID";
			ExecuteCommand(sql);

			// ALTER PROCEDURE works only on a procedure that exists, so this placeholder is
			// created first and the statement below replaces its body.
			sql = "CREATE PROCEDURE [dbo].[usp_FillTalilHesab] AS\r\nBEGIN\r\n	SELECT * FROM tblSanad\r\nEND";
			ExecuteCommand(sql);

			// Fills #Sndrad with the filtered rows and removes earlier automatic rows for them.
			// Then it inserts counterparts in two passes and removes unbalanced results. In pass
			// one, a sanad that has exactly one debit line or exactly one credit line gets all its
			// opposite-side lines, outside the selection, filed under each master. In pass two,
			// counterparts are matched by equal amount: candidates and same-valued masters are
			// each ranked by GSanadradID, and the n-th master takes the n-th candidate. Example:
			// two masters with debit 50 and two credit lines of 50 pair one to one. Last, a
			// master's automatic rows are deleted when the filed credits differ from its debit or
			// the filed debits differ from its credit. User-created rows count in these sums.
			sql = "ALTER PROCEDURE [dbo].[usp_FillTalilHesab]\r\n(\r\n	@GAccId uniqueidentifier,\r\n	@GSubDetailId uniqueidentifier,\r\n	@GSubDetailId5 uniqueidentifier,\r\n	@GSubDetailId6 uniqueidentifier,\r\n	@FromDate nvarchar(10),\r\n	@ToDate nvarchar(10),\r\n	@FromSanadNo nvarchar(10),\r\n	@ToSanadNo nvarchar(10),\r\n	@FinancialYear int\r\n)\r\nAS\r\nBEGIN\r\n	SELECT Snd.GSanadID, GSanadradID, Debit, Srd.Credit\r\n	INTO #Sndrad\r\n	FROM dbo.tblSanadrad AS Srd INNER JOIN dbo.tblSanad AS Snd ON Srd.GSanadID = Snd.GSanadID INNER JOIN\r\n		 dbo.tblCoding AS Cd ON Srd.GAccID = Cd.GAccID\r\n	WHERE (Srd.GAccID = @GAccId OR Cd.GParentID = @GAccId)\r\n		AND FinancialYear = @FinancialYear\r\n		AND Snd.[Status] < 9\r\n		AND (@GSubDetailId IS NULL OR Srd.GSubDetailID = @GSubDetailID)\r\n		AND (@GSubDetailId5 IS NULL OR Srd.GSubDetailID5 = @GSubDetailID5)\r\n		AND (@GSubDetailId6 IS NULL OR Srd.GSubDetailID6 = @GSubDetailID6)\r\n		AND (@FromDate = '' OR SanadDate BETWEEN @FromDate AND @ToDate)\r\n		AND (@FromSanadNo = '' OR SanadNo BETWEEN @FromSanadNo AND @ToSanadNo)\r\n		AND Snd.GSanadID NOT IN (\r\n			SELECT GFirstSanadID	 FROM tblGlobalValue WHERE GFirstSanadID IS NOT NULL\r\n			UNION ALL\r\n			SELECT GCloseTempSanadID FROM tblGlobalValue WHERE GCloseTempSanadID IS NOT NULL\r\n			UNION ALL\r\n			SELECT GCloseYearSanadID FROM tblGlobalValue WHERE GCloseYearSanadID IS NOT NULL)\r\n	DELETE FROM TahlilSanad\r\n	WHERE CreateByUser = 0 AND GMasterSanadradID IN (SELECT GSanadradID FROM #Sndrad)\r\n	INSERT INTO TahlilSanad\r\n		(GTahlilSanadID, GSanadID, GMasterSanadradID, GSanadradID, Debit, Credit, AccKind, [Description], CurrencyPrice,\r\n		 CurrencyRate, GCompanyID, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, GCurrencyTypeID, CreateByUser)\r\n	SELECT NEWID(), Srnd.GSanadID, #Sndrad.GSanadradID, Srnd.GSanadradID, Srnd.Debit, Srnd.Credit, Srnd.AccKind, Srnd.[Description], Srnd.CurrencyPrice,\r\n		 Srnd.CurrencyRate, Srnd.GCompanyID, Srnd.GAccID, Srnd.GSubDetailID, Srnd.GSubDetailID5, Srnd.GSubDetailID6, Srnd.GCurrencyTypeID, 0\r\n	FROM #Sndrad OUTER APPLY\r\n		(SELECT * FROM tblSanadrad AS Srad OUTER APPLY\r\n			(SELECT COUNT(Debit) AS DebitCnt FROM tblSanadrad WHERE Debit > 0 AND GSanadID = Srad.GSanadID) AS DbtCnt OUTER APPLY\r\n			(SELECT COUNT(Credit) AS CreditCnt FROM tblSanadrad WHERE Credit > 0 AND GSanadID = Srad.GSanadID) AS CrCnt OUTER APPLY\r\n			(SELECT TOP 1 GSanadradId AS GMasterSanadradID FROM #Sndrad WHERE GSanadID = Srad.GSanadID AND GSanadradID <> Srad.GSanadradID) AS Mster\r\n		WHERE GSanadID = #Sndrad.GSanadID\r\n			AND ((#Sndrad.Debit > 0 AND Srad.Debit = 0) OR (#Sndrad.Debit = 0 AND Srad.Debit > 0))\r\n			AND GSanadradID NOT IN (SELECT GSanadradID FROM #Sndrad)\r\n			AND GSanadradID NOT IN (SELECT GSanadradID FROM TahlilSanad)\r\n			AND (DebitCnt = 1 OR CreditCnt = 1)) AS Srnd\r\n	WHERE Srnd.GSanadID IS NOT NULL\r\n	INSERT INTO TahlilSanad\r\n		(GTahlilSanadID, GSanadID, GMasterSanadradID, GSanadradID, Debit, Credit, AccKind, [Description], CurrencyPrice,\r\n		 CurrencyRate, GCompanyID, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, GCurrencyTypeID, CreateByUser)\r\n	SELECT NEWID(), dtl.GSanadID, #Sndrad.GSanadradID, dtl.GSanadradID, dtl.Debit, dtl.Credit, dtl.AccKind, dtl.[Description], dtl.CurrencyPrice,\r\n		 dtl.CurrencyRate, dtl.GCompanyID, dtl.GAccID, dtl.GSubDetailID, dtl.GSubDetailID5, dtl.GSubDetailID6, dtl.GCurrencyTypeID, 0\r\n	FROM #Sndrad OUTER APPLY\r\n		(SELECT * FROM (SELECT *, ROW_NUMBER() OVER (ORDER BY GSanadradID) AS PairRn FROM tblSanadrad WHERE GSanadID = #Sndrad.GSanadID\r\n			AND ((#Sndrad.Credit > 0 AND Debit = #Sndrad.Credit) OR (#Sndrad.Debit > 0 AND Credit = #Sndrad.Debit))\r\n			AND GSanadradID NOT IN (SELECT GSanadradID FROM TahlilSanad)) AS Cnd\r\n		 WHERE PairRn = (SELECT COUNT(*) FROM #Sndrad AS Mst WHERE Mst.GSanadID = #Sndrad.GSanadID\r\n			AND Mst.Debit = #Sndrad.Debit AND Mst.Credit = #Sndrad.Credit AND Mst.GSanadradID <= #Sndrad.GSanadradID)) AS dtl\r\n	WHERE dtl.GSanadID IS NOT NULL\r\n	DELETE FROM TahlilSanad\r\n	WHERE CreateByUser = 0 AND GMasterSanadradID IN (\r\n			SELECT GSanadradID\r\n			FROM #Sndrad OUTER APPLY\r\n			(SELECT GMasterSanadradID, SUM(Debit) AS dbt, SUM(Credit) AS Cdt FROM TahlilSanad GROUP BY GSanadID, GMasterSanadradID HAVING GSanadID = #Sndrad.GSanadID AND GMasterSanadradID = #Sndrad.GSanadradID) AS th\r\n			GROUP BY GSanadID, GSanadradID, GMasterSanadradID, dbt, Cdt\r\n			HAvING SUM(Credit) <> dbt OR SUM(Debit) <> Cdt)\r\n	DROP TABLE #Sndrad\r\nEND";
			ExecuteCommand(sql);

			// Placeholder procedure, which the ALTER below needs to exist.
			sql = "CREATE PROCEDURE [dbo].[usp_SelectRahgiriHesab] AS\r\nBEGIN\r\n	SELECT * FROM tblSanad\r\nEND";
			ExecuteCommand(sql);

			// Returns the same tblSanadrad selection as usp_FillTalilHesab, with account code and
			// name and three sub-detail codes and names. The sub-detail joins are left joins, so a
			// missing sub-detail gives NULLs and the row is still returned. A NULL sub-detail
			// parameter disables that filter. An empty @FromDate or @FromSanadNo disables that
			// range. The ranges compare nvarchar text, so they order correctly only when values
			// share one fixed-width format.
			sql = "ALTER PROCEDURE [dbo].[usp_SelectRahgiriHesab]\r\n(\r\n	@GAccId uniqueidentifier,\r\n	@GSubDetailId uniqueidentifier,\r\n	@GSubDetailId5 uniqueidentifier,\r\n	@GSubDetailId6 uniqueidentifier,\r\n	@FromDate nvarchar(10),\r\n	@ToDate nvarchar(10),\r\n	@FromSanadNo nvarchar(10),\r\n	@ToSanadNo nvarchar(10),\r\n	@FinancialYear int\r\n)\r\nAS\r\nBEGIN\r\n	SELECT  Snd.SanadID, Snd.GSanadID, Srd.GSanadradID, Snd.SanadNo, Snd.SanadDate, Snd.OperKind, Snd.GOperID, Cd.GAccID, Cd.AccCode, Cd.AccName, Srd.GSubDetailID,\r\n			Sdtl4.SubDetailCode, Sdtl4.SubDetailName, Srd.GSubDetailID5, Sdtl5.SubDetailCode AS SubDetailCode5, Sdtl5.SubDetailName AS SubDetailName5, Srd.GSubDetailID6,\r\n			Sdtl6.SubDetailCode AS SubDetailCode6, Sdtl6.SubDetailName AS SubDetailName6, Srd.Debit, Srd.Credit, Srd.Description\r\n	FROM    dbo.tblSanadrad AS Srd INNER JOIN\r\n			dbo.tblSanad AS Snd ON Srd.GSanadID = Snd.GSanadID INNER JOIN\r\n			dbo.tblCoding AS Cd ON Srd.GAccID = Cd.GAccID LEFT OUTER JOIN\r\n			dbo.tblSubDetailGroup AS Sdtl4 ON Srd.GSubDetailID = Sdtl4.GSubDetailID LEFT OUTER JOIN\r\n			dbo.tblSubDetailGroup AS Sdtl5 ON Srd.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN\r\n			dbo.tblSubDetailGroup AS Sdtl6 ON Srd.GSubDetailID6 = Sdtl6.GSubDetailID\r\n	WHERE (Srd.GAccID = @GAccId OR Cd.GParentID = @GAccId)\r\n		AND FinancialYear = @FinancialYear\r\n		AND Snd.[Status] < 9\r\n		AND (@GSubDetailId IS NULL OR Srd.GSubDetailID = @GSubDetailID)\r\n		AND (@GSubDetailId5 IS NULL OR Srd.GSubDetailID5 = @GSubDetailID5)\r\n		AND (@GSubDetailId6 IS NULL OR Srd.GSubDetailID6 = @GSubDetailID6)\r\n		AND (@FromDate = '' OR SanadDate BETWEEN @FromDate AND @ToDate)\r\n		AND (@FromSanadNo = '' OR SanadNo BETWEEN @FromSanadNo AND @ToSanadNo)\r\n		AND Snd.GSanadID NOT IN (\r\n			SELECT GFirstSanadID	 FROM tblGlobalValue WHERE GFirstSanadID IS NOT NULL\r\n			UNION ALL\r\n			SELECT GCloseTempSanadID FROM tblGlobalValue WHERE GCloseTempSanadID IS NOT NULL\r\n			UNION ALL\r\n			SELECT GCloseYearSanadID FROM tblGlobalValue WHERE GCloseYearSanadID IS NOT NULL)\r\nEND";
			ExecuteCommand(sql);

			// Placeholder procedure, which the ALTER below needs to exist.
			sql = "CREATE PROCEDURE [dbo].[usp_TahlilHesabSelectReport] AS\r\nBEGIN\r\n	SELECT * FROM tblSanad\r\nEND";
			ExecuteCommand(sql);

			// Returns the TahlilSanad rows whose master is in the common selection, with sanad,
			// account, sub-detail and user details. The join to tblCoding is an inner join, so
			// rows with a NULL or unknown GAccID are left out. The user name comes from a left
			// join on GuCode, so it is NULL for automatic rows, which have no GuCode.
			sql = "ALTER PROCEDURE [dbo].[usp_TahlilHesabSelectReport]\r\n(\r\n	@GAccId uniqueidentifier,\r\n	@GSubDetailId uniqueidentifier,\r\n	@GSubDetailId5 uniqueidentifier,\r\n	@GSubDetailId6 uniqueidentifier,\r\n	@FromDate nvarchar(10),\r\n	@ToDate nvarchar(10),\r\n	@FromSanadNo nvarchar(10),\r\n	@ToSanadNo nvarchar(10),\r\n	@FinancialYear int\r\n)\r\nAS\r\nBEGIN\r\n	SELECT Srd.TahlilSanadID, Srd.GTahlilSanadID, Srd.GMasterSanadradID, Srd.GSanadradID, Srd.Debit, Srd.Credit, Snd.SanadID, Snd.GSanadID, Snd.SanadNo,\r\n		Snd.SanadDate, Snd.OperKind, Snd.GOperID, Cd.GAccID, Cd.AccCode, Cd.AccName, Srd.GSubDetailID, Sdtl4.SubDetailCode, Sdtl4.SubDetailName,\r\n		Srd.GSubDetailID5, Sdtl5.SubDetailCode AS SubDetailCode5, Sdtl5.SubDetailName AS SubDetailName5, Srd.GSubDetailID6,\r\n		Sdtl6.SubDetailCode AS SubDetailCode6, Sdtl6.SubDetailName AS SubDetailName6, Srd.AccKind, Srd.Description, Srd.CurrencyPrice, Srd.CurrencyRate,\r\n		Srd.GCompanyID, Srd.GCurrencyTypeID, Srd.CreateByUser, Srd.GuCode, dbo.TUA_User.uName\r\n	FROM dbo.TahlilSanad AS Srd INNER JOIN\r\n        dbo.tblSanad AS Snd ON Srd.GSanadID = Snd.GSanadID INNER JOIN\r\n        dbo.tblCoding AS Cd ON Srd.GAccID = Cd.GAccID LEFT OUTER JOIN\r\n        dbo.TUA_User ON Srd.GuCode = dbo.TUA_User.GuCode LEFT OUTER JOIN\r\n        dbo.tblSubDetailGroup AS Sdtl4 ON Srd.GSubDetailID = Sdtl4.GSubDetailID LEFT OUTER JOIN\r\n        dbo.tblSubDetailGroup AS Sdtl5 ON Srd.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN\r\n        dbo.tblSubDetailGroup AS Sdtl6 ON Srd.GSubDetailID6 = Sdtl6.GSubDetailID\r\n	WHERE Srd.GMasterSanadradID IN\r\n		(SELECT GSanadradID\r\n		 FROM   dbo.tblSanadrad AS Srd INNER JOIN\r\n			dbo.tblSanad AS Snd ON Srd.GSanadID = Snd.GSanadID INNER JOIN\r\n			dbo.tblCoding AS Cd ON Srd.GAccID = Cd.GAccID\r\n		 WHERE (Srd.GAccID = @GAccId OR Cd.GParentID = @GAccId)\r\n			AND FinancialYear = @FinancialYear\r\n			AND Snd.[Status] < 9\r\n			AND (@GSubDetailId IS NULL OR Srd.GSubDetailID = @GSubDetailID)\r\n			AND (@GSubDetailId5 IS NULL OR Srd.GSubDetailID5 = @GSubDetailID5)\r\n			AND (@GSubDetailId6 IS NULL OR Srd.GSubDetailID6 = @GSubDetailID6)\r\n			AND (@FromDate = '' OR SanadDate BETWEEN @FromDate AND @ToDate)\r\n			AND (@FromSanadNo = '' OR SanadNo BETWEEN @FromSanadNo AND @ToSanadNo)\r\n			AND Snd.GSanadID NOT IN (\r\n				SELECT GFirstSanadID	 FROM tblGlobalValue WHERE GFirstSanadID IS NOT NULL\r\n				UNION ALL\r\n				SELECT GCloseTempSanadID FROM tblGlobalValue WHERE GCloseTempSanadID IS NOT NULL\r\n				UNION ALL\r\n				SELECT GCloseYearSanadID FROM tblGlobalValue WHERE GCloseYearSanadID IS NOT NULL))\r\nEND";
			ExecuteCommand(sql);
  
			// Both foreign keys are dropped here. Only the tblSanad key is added back, so nothing
			// links GSanadradID to tblSanadrad any more.
			sql = "ALTER TABLE dbo.TahlilSanad DROP CONSTRAINT FK_TahlilSanad_tblSanadrad";
			ExecuteCommand(sql);

			sql = "ALTER TABLE dbo.TahlilSanad DROP CONSTRAINT FK_TahlilSanad_tblSanad";
			ExecuteCommand(sql);
 
			// With this cascade, deleting a tblSanad row also deletes its TahlilSanad rows.
			sql = "ALTER TABLE dbo.TahlilSanad ADD CONSTRAINT\r\n	FK_TahlilSanad_tblSanad FOREIGN KEY\r\n	(\r\n	GSanadID\r\n	) REFERENCES dbo.tblSanad\r\n	(\r\n	GSanadID\r\n	) ON UPDATE  NO ACTION\r\n	 ON DELETE  CASCADE";
			ExecuteCommand(sql);
		}

	}

}//--end 
