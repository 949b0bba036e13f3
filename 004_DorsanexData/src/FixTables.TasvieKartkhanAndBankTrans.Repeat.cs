/*
 * Builds the SQL Server schema for card-terminal settlements, bank transactions and a call-log
 * table by sending one SQL batch at a time through ExecuteCommand. Each method creates a table and
 * adds its defaults, then defines the views and procedures that read and write it. A header table
 * is paired with a detail table whose rows carry the header's GUID. Procedures and views are
 * created first as one-line stubs and then redefined with ALTER, each in its own call, because SQL
 * Server requires CREATE or ALTER of a procedure or view to be the only statement in its batch.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Sets up the settlement header, its upsert and its display view. No foreign keys are
        /// declared, so the links to terminal, voucher and users exist only in the view's joins.
        /// </summary>
        private void TasvieKartkhan()
        {
            // Dates are stored as nvarchar(10) strings, not date types, so ordering and comparison
            // follow text order. GSanadID is the only nullable link, and the upsert below never
            // takes or writes it.
            string query = @"CREATE TABLE [dbo].[TasvKartkhan](
	[GTasvID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[TasvNo] [nvarchar](10) NOT NULL,
	[AtfNo] [nvarchar](10) NOT NULL,
	[FinancialYear] [int] NOT NULL,
	[TasvDate] [nvarchar](10) NOT NULL,
	[GKartkhanID] [uniqueidentifier] NOT NULL,
	[TasvPrice] [decimal](18, 0) NOT NULL,
	[TasvDescription] [nvarchar](150) NOT NULL,
	[GSanadID] [uniqueidentifier] NULL,
	[TasvCreatedBy] [uniqueidentifier] NOT NULL,
	[TasvCreatedDate] [nvarchar](10) NOT NULL,
	[TasvUpdatedBy] [uniqueidentifier] NULL,
	[TasvUpdatedDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_TasvKartkhan] PRIMARY KEY CLUSTERED
(
	[GTasvID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            ExecuteCommand(query);

            // The GUID default applies only when an insert omits GTasvID; the upsert always
            // supplies its own NEWID.
            query = @"ALTER TABLE [dbo].[TasvKartkhan] ADD  CONSTRAINT [DF_TasvKartkhan_GTasvID]  DEFAULT (newid()) FOR [GTasvID]
ALTER TABLE [dbo].[TasvKartkhan] ADD  CONSTRAINT [DF_TasvKartkhan_TasvPrice]  DEFAULT ((0)) FOR [TasvPrice]";

            ExecuteCommand(query);

            // This stub exists only so the next batch can use ALTER; the ALTER body is the
            // definition that stays, so change that one.
            query = @"CREATE PROCEDURE [dbo].[usp_TasvKartkhanUpsert]
AS
SELECT 1 AS ID";
            ExecuteCommand(query);
            // When @GTasvID equals the sentinel GUID tested below, a new row is inserted with a
            // fresh ID and a new TasvNo, and the caller's @TasvNo is ignored. Any other ID updates
            // that row but leaves TasvNo, FinancialYear and the created fields unchanged.
            // Numbering is table-wide, not per FinancialYear: with a highest TasvNo of 41, '00000'
            // + '42' gives '0000042', and RIGHT(..., 6) yields '000042'. An empty table gives
            // '000001'. Every stored TasvNo must cast to BIGINT or the insert fails. The final
            // SELECT returns the ID as a one-row result for the caller to read.
            query = @"ALTER PROCEDURE [dbo].[usp_TasvKartkhanUpsert]
(
	@GTasvID uniqueidentifier,
	@TasvNo nvarchar(10),
	@AtfNo nvarchar(10),
	@FinancialYear int,
	@TasvDate nvarchar(10),
	@GKartkhanID uniqueidentifier,
	@TasvPrice decimal(18, 0),
	@TasvDescription nvarchar(150),
	@TasvCreatedBy uniqueidentifier,
	@TasvCreatedDate nvarchar(10),
	@TasvUpdatedBy uniqueidentifier,
	@TasvUpdatedDate nvarchar(10)
)
AS
BEGIN
	IF @GTasvID = '00000000-0000-0000-0000-000000000000'
	BEGIN
		SET @GTasvID = NEWID()
		SET @TasvNo = (SELECT RIGHT('00000' + CAST(ISNULL(MAX(CAST(TasvNo AS BIGINT)), 0) + 1 AS NVARCHAR(10)), 6) FROM dbo.TasvKartkhan)
		INSERT INTO dbo.TasvKartkhan
			   (GTasvID, TasvNo, AtfNo, FinancialYear, TasvDate, GKartkhanID, TasvPrice, TasvDescription, TasvCreatedBy, TasvCreatedDate)
		VALUES (@GTasvID, @TasvNo, @AtfNo, @FinancialYear, @TasvDate, @GKartkhanID, @TasvPrice, @TasvDescription, @TasvCreatedBy, @TasvCreatedDate)
	END
	ELSE
	BEGIN
		UPDATE dbo.TasvKartkhan SET
			AtfNo = @AtfNo,
			TasvDate = @TasvDate,
			GKartkhanID = @GKartkhanID,
			TasvPrice = @TasvPrice,
			TasvDescription = @TasvDescription,
			TasvUpdatedBy = @TasvUpdatedBy,
			TasvUpdatedDate = @TasvUpdatedDate
		WHERE GTasvID = @GTasvID
	END
	SELECT @GTasvID AS GTasvID
END";
            ExecuteCommand(query);

            query = @"CREATE VIEW [dbo].[View_TasvKartkhan] AS SELECT 1 AS ID";
            ExecuteCommand(query);

            // Terminal and creator are INNER joins, so a settlement appears only when both match.
            // The voucher and the updater are LEFT joins because the upsert never sets GSanadID
            // and TasvUpdatedBy is NULL until the first update.
            query = @"ALTER VIEW [dbo].[View_TasvKartkhan]
AS
SELECT TKK.GTasvID, TKK.TasvNo, TKK.AtfNo, TKK.FinancialYear, TKK.TasvDate, TKK.GKartkhanID, DKK.TerminalNo, DKK.KartKhanName, TKK.TasvPrice, TKK.TasvDescription, TKK.GSanadID,
	Snd.SanadNo, TKK.TasvCreatedBy, Cr.uName AS TasvCreatedByName, TKK.TasvCreatedDate, TKK.TasvUpdatedBy, Lu.uName AS TasvUpdatedByName, TKK.TasvUpdatedDate
FROM   dbo.TasvKartkhan AS TKK INNER JOIN
    dbo.DefineKartKhan AS DKK ON TKK.GKartkhanID = DKK.GKartKhanID LEFT OUTER JOIN
    dbo.tblSanad AS Snd ON TKK.GSanadID = Snd.GSanadID INNER JOIN
    dbo.TUA_User AS Cr ON TKK.TasvCreatedBy = Cr.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Lu ON TKK.TasvUpdatedBy = Lu.GuCode";
            ExecuteCommand(query);
        }

        /// <summary>
        /// Creates the settlement line table, its view and its insert procedure. Lines link to a
        /// header through TasvKartkhanID, which holds the header's GTasvID.
        /// </summary>
        private void TasvieKartkhanDetail()
        {
            // The GUID is the clustered key. The IDENTITY column gives each line an increasing
            // number that records insertion order. The three sub-ledger IDs are NOT NULL, so
            // callers must pass a value for each, even when a level is unused.
            string query = @"CREATE TABLE [dbo].[TasvKartkhanDetail](
	[GTasvKartkhanDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[TasvKartkhanDetailID] [bigint] IDENTITY(1,1) NOT NULL,
	[TasvKartkhanID] [uniqueidentifier] NOT NULL,
	[GAccID] [uniqueidentifier] NOT NULL,
	[GSubDetailID] [uniqueidentifier] NOT NULL,
	[GSubDetailID5] [uniqueidentifier] NOT NULL,
	[GSubDetailID6] [uniqueidentifier] NOT NULL,
	[Price] [decimal](18, 0) NOT NULL,
	[Description] [nvarchar](1000) NULL,
 CONSTRAINT [PK_TasvKartkhanDetail] PRIMARY KEY CLUSTERED
(
	[GTasvKartkhanDetailID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            ExecuteCommand(query);

            query = @"ALTER TABLE [dbo].[TasvKartkhanDetail] ADD CONSTRAINT [DF_TasvKartkhanDetail_GTasvKartkhanDetailID]  DEFAULT (newid()) FOR [GTasvKartkhanDetailID]";
            ExecuteCommand(query);

            // The SELECT * body is replaced right after by the ALTER below, which lists columns
            // explicitly.
            query = @"CREATE VIEW [dbo].[View_TasvKartkhanDetail]
AS
SELECT *
FROM  dbo.TasvKartkhanDetail";
            ExecuteCommand(query);

            // All lookups are LEFT joins, so a line still appears when its account or a sub-ledger
            // ID has no match, with NULL names and codes. The same tblSubDetailGroup is joined
            // three times, once for each sub-ledger level, and each copy's columns get suffixes 5
            // and 6.
            query = @"ALTER VIEW [dbo].[View_TasvKartkhanDetail]
AS
SELECT TKD.GTasvKartkhanDetailID, TKD.TasvKartkhanDetailID, TKD.TasvKartkhanID, TKD.GAccID, TKD.[Description], TKD.GSubDetailID, TKD.GSubDetailID5, TKD.GSubDetailID6,
    TKD.Price, Cdi.AccCode, Cdi.AccName, SDtl4.SubDetailName, SDtl4.SubDetailCode, SDtl5.SubDetailName AS SubDetailName5, SDtl5.SubDetailCode AS SubDetailCode5,
    SDtl6.SubDetailName AS SubDetailName6, SDtl6.SubDetailCode AS SubDetailCode6
FROM  dbo.TasvKartkhanDetail AS TKD LEFT OUTER JOIN
    dbo.tblCoding AS Cdi ON TKD.GAccID = Cdi.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl4 ON TKD.GSubDetailID = SDtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl5 ON TKD.GSubDetailID5 = SDtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl6 ON TKD.GSubDetailID6 = SDtl6.GSubDetailID";
            ExecuteCommand(query);

            query = @"CREATE PROCEDURE [dbo].[usp_TasvKartkhanDetailInsert]
AS
SELECT *
FROM  dbo.TasvKartkhanDetail";
            ExecuteCommand(query);

            // The procedure generates the line's GUID itself instead of relying on the column
            // default, so it can return it. TasvKartkhanDetailID is filled by IDENTITY.
            query = @"ALTER PROCEDURE [dbo].[usp_TasvKartkhanDetailInsert]
(
    @TasvKartkhanID uniqueidentifier,
    @GAccID uniqueidentifier,
    @Description nvarchar(100),
    @GSubDetailID uniqueidentifier,
    @GSubDetailID5 uniqueidentifier,
    @GSubDetailID6 uniqueidentifier,
    @Price decimal(18, 0)
)
AS
SET NOCOUNT ON
Declare @GTasvKartkhanDetailID uniqueidentifier
Set @GTasvKartkhanDetailID = NEWID()
INSERT INTO [TasvKartkhanDetail] (
    [GTasvKartkhanDetailID],
    [TasvKartkhanID],
    [GAccID],
    [Description],
    [GSubDetailID],
    [GSubDetailID5],
    [GSubDetailID6],
    [Price]
) VALUES (
    @GTasvKartkhanDetailID,
    @TasvKartkhanID,
    @GAccID,
    @Description,
    @GSubDetailID,
    @GSubDetailID5,
    @GSubDetailID6,
    @Price
)
SELECT @GTasvKartkhanDetailID AS GTasvKartkhanDetailID";
            ExecuteCommand(query);
        }

        /// <summary>
        /// Bank transaction header, built the same way as the settlement header: table, defaults,
        /// create-then-alter upsert and view. It has no amount column; amounts live in the detail
        /// lines.
        /// </summary>
        private void BankTrans()
        {
            string query = @"CREATE TABLE [dbo].[BankTrans](
	[GBankTransID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[BankTransNo] [nvarchar](10) NOT NULL,
	[AtfNo] [nvarchar](10) NOT NULL,
	[FinancialYear] [int] NOT NULL,
	[BankTransDate] [nvarchar](10) NOT NULL,
	[GAccountID] [uniqueidentifier] NOT NULL,
	[BankTransDesc] [nvarchar](150) NOT NULL,
	[BankTransCreatedBy] [uniqueidentifier] NOT NULL,
	[BankTransCreatedDate] [nvarchar](10) NOT NULL,
	[BankTransUpdatedBy] [uniqueidentifier] NULL,
	[BankTransUpdatedDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_BankTrans] PRIMARY KEY CLUSTERED
(
	[GBankTransID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            ExecuteCommand(query);

            query = @"ALTER TABLE [dbo].[BankTrans] ADD  CONSTRAINT [DF_BankTrans_GBankTransID]  DEFAULT (newid()) FOR [GBankTransID]
IF COL_LENGTH('dbo.BankTrans', 'BankTransPrice') IS NOT NULL
ALTER TABLE [dbo].[BankTrans] ADD  CONSTRAINT [DF_BankTrans_BankTransPrice]  DEFAULT ((0)) FOR [BankTransPrice]";

            ExecuteCommand(query);

            query = @"CREATE PROCEDURE [dbo].[usp_BankTransUpsert]
AS
SELECT 1 AS ID";
            ExecuteCommand(query);
            // Same insert-or-update rule as the settlement upsert. The sentinel GUID inserts a row
            // with a new six-digit BankTransNo, numbered across all years. For example, a highest
            // number of 999 gives '001000'. Any other ID updates date, account, description and
            // updater fields but keeps the number, year and creator. Parameter names differ from
            // the columns only in case (GAccountId), which SQL Server accepts under its usual
            // case-insensitive collation.
            query = @"ALTER PROCEDURE [dbo].[usp_BankTransUpsert]
(
	@GBankTransID uniqueidentifier,
	@BankTransNo nvarchar(10),
	@AtfNo nvarchar(10),
	@FinancialYear int,
	@BankTransDate nvarchar(10),
	@GAccountID uniqueidentifier,
	@BankTransDesc nvarchar(150),
	@BankTransCreatedBy uniqueidentifier,
	@BankTransCreatedDate nvarchar(10),
	@BankTransUpdatedBy uniqueidentifier,
	@BankTransUpdatedDate nvarchar(10)
)
AS
BEGIN
	IF @GBankTransID = '00000000-0000-0000-0000-000000000000'
	BEGIN
		SET @GBankTransID = NEWID()
		SET @BankTransNo = (SELECT RIGHT('00000' + CAST(ISNULL(MAX(CAST(BankTransNo AS BIGINT)), 0) + 1 AS NVARCHAR(10)), 6) FROM dbo.BankTrans)
		INSERT INTO dbo.BankTrans
			   (GBankTransID, BankTransNo, AtfNo, FinancialYear, BankTransDate, GAccountId, BankTransDesc, BankTransCreatedBy, BankTransCreatedDate)
		VALUES (@GBankTransID, @BankTransNo, @AtfNo, @FinancialYear, @BankTransDate, @GAccountId, @BankTransDesc, @BankTransCreatedBy, @BankTransCreatedDate)
	END
	ELSE
	BEGIN
		UPDATE dbo.BankTrans SET
			AtfNo = @AtfNo,
			BankTransDate = @BankTransDate,
			GAccountId = @GAccountId,
			BankTransDesc = @BankTransDesc,
			BankTransUpdatedBy = @BankTransUpdatedBy,
			BankTransUpdatedDate = @BankTransUpdatedDate
		WHERE GBankTransID = @GBankTransID
	END
	SELECT @GBankTransID AS GBankTransID
END";
            ExecuteCommand(query);

            query = @"CREATE VIEW [dbo].[View_BankTrans] AS SELECT 1 AS ID";
            ExecuteCommand(query);

            // Only transactions whose GAccountID matches a tblAccountNo row and whose creator
            // exists in TUA_User are listed. The updater is optional.
            query = @"ALTER VIEW [dbo].[View_BankTrans]
AS
SELECT TKK.GBankTransID, TKK.BankTransNo, TKK.AtfNo, TKK.FinancialYear, TKK.BankTransDate, TKK.GAccountID, DKK.AccountNo, DKK.AccountName, TKK.BankTransDesc,
	TKK.BankTransCreatedBy, Cr.uName AS BankTransCreatedByName, TKK.BankTransCreatedDate, TKK.BankTransUpdatedBy, Lu.uName AS BankTransUpdatedByName, TKK.BankTransUpdatedDate
FROM dbo.BankTrans AS TKK INNER JOIN
    dbo.tblAccountNo AS DKK ON TKK.GAccountId = DKK.GAccountId INNER JOIN
    dbo.TUA_User AS Cr ON TKK.BankTransCreatedBy = Cr.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Lu ON TKK.BankTransUpdatedBy = Lu.GuCode";
            ExecuteCommand(query);
        }

        /// <summary>
        /// Creates bank transaction lines with separate Debit and Credit columns. Two columns are
        /// added after the table is created, and the view and insert procedure below depend on
        /// them.
        /// </summary>
        private void BankTransDetail()
        {
            string query = @"CREATE TABLE [dbo].[BankTransDetail](
	[GBankTransDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[BankTransDetailID] [bigint] IDENTITY(1,1) NOT NULL,
	[GBankTransID] [uniqueidentifier] NOT NULL,
	[GAccID] [uniqueidentifier] NOT NULL,
	[GSubDetailID] [uniqueidentifier] NOT NULL,
	[GSubDetailID5] [uniqueidentifier] NOT NULL,
	[GSubDetailID6] [uniqueidentifier] NOT NULL,
	[Debit] [decimal](18, 0) NOT NULL,
	[Credit] [decimal](18, 0) NOT NULL,
	[Description] [nvarchar](1000) NULL,
 CONSTRAINT [PK_BankTransDetail] PRIMARY KEY CLUSTERED
(
	[GBankTransDetailID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            ExecuteCommand(query);

            query = @"ALTER TABLE [dbo].[BankTransDetail] ADD CONSTRAINT [DF_BankTransDetail_GBankTransDetailID]  DEFAULT (newid()) FOR [GBankTransDetailID]";
            ExecuteCommand(query);

            // BankTransDate and ArticleTypeCode are added as nullable columns. They must exist
            // before the ALTER VIEW and the ALTER PROCEDURE below run, because both reference them
            // by name.
            query = @"ALTER TABLE [dbo].[BankTransDetail] ADD BankTransDate nvarchar(10) ";
            ExecuteCommand(query);

            query = @"ALTER TABLE [dbo].[BankTransDetail] ADD ArticleTypeCode tinyint";
            ExecuteCommand(query);

            query = @"CREATE VIEW [dbo].[View_BankTransDetail]
AS
SELECT *
FROM  dbo.BankTransDetail";
            ExecuteCommand(query);

            // Uses the same LEFT-join lookup of account and three sub-ledger levels as the
            // settlement line view, and also exposes the added date and ArticleTypeCode.
            query = @"ALTER VIEW [dbo].[View_BankTransDetail]
AS
SELECT TKD.GBankTransDetailID, TKD.BankTransDetailID, TKD.GBankTransID, TKD.BankTransDate, TKD.GAccID, TKD.[Description], TKD.GSubDetailID, TKD.GSubDetailID5,
    TKD.GSubDetailID6, TKD.Debit, TKD.Credit, Cdi.AccCode, Cdi.AccName, SDtl4.SubDetailName, SDtl4.SubDetailCode, SDtl5.SubDetailName AS SubDetailName5,
    SDtl5.SubDetailCode AS SubDetailCode5, SDtl6.SubDetailName AS SubDetailName6, SDtl6.SubDetailCode AS SubDetailCode6, TKD.ArticleTypeCode
FROM  dbo.BankTransDetail AS TKD LEFT OUTER JOIN
    dbo.tblCoding AS Cdi ON TKD.GAccID = Cdi.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl4 ON TKD.GSubDetailID = SDtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl5 ON TKD.GSubDetailID5 = SDtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl6 ON TKD.GSubDetailID6 = SDtl6.GSubDetailID";
            ExecuteCommand(query);

            query = @"CREATE PROCEDURE [dbo].[usp_BankTransDetailInsert]
AS
SELECT *
FROM  dbo.BankTransDetail";
            ExecuteCommand(query);

            // Each call inserts one line, so both Debit and Credit must be supplied, because both
            // columns are NOT NULL. Any balancing of debits against credits for a transaction is
            // not checked here. The returned GUID identifies the new line.
            query = @"ALTER PROCEDURE [dbo].[usp_BankTransDetailInsert]
(
    @GBankTransID uniqueidentifier,
    @BankTransDate nvarchar(10),
    @GAccID uniqueidentifier,
    @Description nvarchar(1000),
    @GSubDetailID uniqueidentifier,
    @GSubDetailID5 uniqueidentifier,
    @GSubDetailID6 uniqueidentifier,
    @Debit decimal(18, 0),
    @Credit decimal(18, 0),
    @ArticleTypeCode tinyint
)
AS
SET NOCOUNT ON
Declare @GBankTransDetailID uniqueidentifier
Set @GBankTransDetailID = NEWID()
INSERT INTO [BankTransDetail] (
    [GBankTransDetailID],
    [GBankTransID],
    [BankTransDate],
    [GAccID],
    [Description],
    [GSubDetailID],
    [GSubDetailID5],
    [GSubDetailID6],
    [Debit],
    [Credit],
    [ArticleTypeCode]
) VALUES (
    @GBankTransDetailID,
    @GBankTransID,
    @BankTransDate,
    @GAccID,
    @Description,
    @GSubDetailID,
    @GSubDetailID5,
    @GSubDetailID6,
    @Debit,
    @Credit,
    @ArticleTypeCode
)
SELECT @GBankTransDetailID AS GBankTransDetailID";
            ExecuteCommand(query);
        }

        /// <summary>
        /// Creates a call-log table and plain create, read, update and delete procedures. Unlike
        /// the methods above, it uses CREATE directly with no stub and ALTER step.
        /// </summary>
        private void SitakService()
        {
            // No primary key or index is declared, so lookups by Id scan the table. Id and date
            // have defaults, so a row needs no values at all to be inserted.
            string query = @"CREATE TABLE [dbo].[SitakService]
(
	[Id] [uniqueidentifier] ROWGUIDCOL DEFAULT (NEWID()) NOT NULL,
	[customernum] [nvarchar](50) NULL,
	[ext] [nvarchar](50) NULL,
	[kind] [nvarchar](50) NULL,
	[uid] [nvarchar](50) NULL,
	[line] [nvarchar](50) NULL,
	[date] [datetime] DEFAULT (GETDATE()) NULL,
	[status] [int] NULL
)";
            ExecuteCommand(query);

            // Supplies its own Id so it can return it. It leaves out date and status, so date
            // takes GETDATE() at insert time and status starts NULL.
            query = @"CREATE PROCEDURE [dbo].[usp_SitakServiceInsert] (
	@customernum nvarchar(50),
	@ext nvarchar(50),
	@kind nvarchar(50),
	@uid nvarchar(50),
	@line nvarchar(50)
)
AS
SET NOCOUNT ON
DECLARE @Id uniqueidentifier
SET @Id = NEWID()
INSERT INTO [SitakService] (
	[Id],
	[customernum],
	[ext],
	[kind],
	[uid],
	[line]
) VALUES (
	@Id,
	@customernum,
	@ext,
	@kind,
	@uid,
	@line
)
SELECT @Id AS Id";
            ExecuteCommand(query);

            query = @"CREATE PROCEDURE [dbo].[usp_SitakServiceSelect] (
	@Id uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT
	[Id],
	[customernum],
	[ext],
	[kind],
	[uid],
	[line],
	[date],
	[status]
FROM
	[SitakService]
WHERE
	[Id] = @Id";
            ExecuteCommand(query);

            // Returns every column of every row, with no filter or ordering.
            query = @"CREATE PROCEDURE [dbo].[usp_SitakServiceSelectAll] AS
SET NOCOUNT ON
SELECT * FROM [SitakService]";
            ExecuteCommand(query);

            // Overwrites every column, including date and status, so a caller that passes NULL
            // clears that value. Nothing falls back to the old value. An Id that matches no row
            // changes nothing and raises no error.
            query = @"CREATE PROCEDURE [dbo].[usp_SitakServiceUpdate] (
	@Id uniqueidentifier,
	@customernum nvarchar(50),
	@ext nvarchar(50),
	@kind nvarchar(50),
	@uid nvarchar(50),
	@line nvarchar(50),
	@date datetime,
	@status int
)
AS
SET NOCOUNT ON
UPDATE
	[SitakService]
SET
	[customernum] = @customernum,
	[ext] = @ext,
	[kind] = @kind,
	[uid] = @uid,
	[line] = @line,
	[date] = @date,
	[status] = @status
WHERE
	[Id] = @Id";
            ExecuteCommand(query);

            // Deletes the row with that Id. Because the table has no key, any duplicate Id rows
            // would all be removed.
            query = @"CREATE PROCEDURE [dbo].[usp_SitakServiceDelete] (
	@Id uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[SitakService]
WHERE
	[Id] = @Id";
            ExecuteCommand(query);
        }
    }
}
