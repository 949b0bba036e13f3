/*
 * Upgrades the database for cheque transfers, a voucher credit-kind check, a report log, the chart
 * of accounts and a balance-sheet group table, sending each SQL statement through ExecuteCommand
 * one at a time. The methods share no state beyond the database. Within each method the order
 * matters: columns are added before the views and procedures that name them are altered, and
 * backfills run after the columns they fill exist. ExecuteCommand returns a bool, but only the
 * RowId step checks it; every other result is ignored.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Adds cash and source-cash columns to the master and detail transfer tables, points the
        /// master view and procedures at them, and then backfills the detail rows from their
        /// cheques in tblChkd.
        /// </summary>
        private void Alter_TransChkd()
        {
            // GCashID and GSrcCashId must be added to TransChkdMaster before the view and
            // procedures below are altered, because those objects name both columns.
            string cmd = "ALTER TABLE dbo.TransChkdMaster ADD GCashID uniqueidentifier NULL";
            ExecuteCommand(cmd);
            // The column is NOT NULL with a default of 0, so every existing row gets StPriority =
            // 0 when it is added.
            cmd = "ALTER TABLE dbo.tblTransChkd ADD StPriority int NOT NULL CONSTRAINT DF_tblTransChkd_StPriority DEFAULT 0";
            ExecuteCommand(cmd);
            cmd = "ALTER TABLE dbo.TransChkdMaster ADD GSrcCashId uniqueidentifier NULL";
            ExecuteCommand(cmd);
            // Every join is a LEFT OUTER JOIN, so a master row still appears when a cash, bank,
            // sanad, account or detail lookup has no match. Cash is joined twice: once for the
            // destination GCashId, giving CashName, and once as SrcCash for GSrcCashId, giving
            // SrcCashName. The sanad is matched on both the master key and OperKind.
            cmd = @"ALTER VIEW [dbo].[View_TransChkdMaster]
AS
SELECT Tcm.TransChkdMasterId, Tcm.GTransChkdMasterId, Tcm.TransChkdNo, Tcm.TransDate, Tcm.OperKind, Tcm.[Description],
	Tcm.GBankId, Tcm.GCashId, Tcm.FinancialYear, Snd.GSanadID, Snd.SanadNo, Tcm.GCompanyID, Tcm.GReturnToCustomerAccId,
	Tcm.GReturnToCustomerTafzilId5, Tcm.GReturnToCustomerTafzilId6, Tcm.GVakhastCustomerAccId, Tcm.GVakhastCustomerTafzilId5,
    Tcm.GVakhastCustomerTafzilId6, Cdr.AccCode AS ReturnToCustomerAccCode, Cdr.AccName AS ReturnToCustomerAccName,
    SdtlRtc5.SubDetailCode AS ReturnToCustomerTafzilCode5, SdtlRtc5.SubDetailName AS ReturnToCustomerTafzilName5,
    SdtlRtc6.SubDetailCode AS ReturnToCustomerTafzilCode6, SdtlRtc6.SubDetailName AS ReturnToCustomerTafzilName6,
    Cd.AccCode AS VakhastCustomerAccCode, Cd.AccName AS VakhastCustomerAccName, Tcm.GParID, Cash.CashName,
	SdtlVakh5.SubDetailCode AS VakhastCustomerTafzilCode5, SdtlVakh5.SubDetailName AS VakhastCustomerTafzilName5,
    SdtlVakh6.SubDetailCode AS VakhastCustomerTafzilCode6, SdtlVakh6.SubDetailName AS VakhastCustomerTafzilName6,
    Acn.AccountNo, Acn.AccountName, Tcm.SentStatusCode, Tcm.GSrcCashId, SrcCash.CashName AS SrcCashName
FROM dbo.TransChkdMaster AS Tcm LEFT OUTER JOIN
	dbo.Cash ON Tcm.GCashId = Cash.GCashId LEFT OUTER JOIN
	dbo.Cash AS SrcCash ON Tcm.GSrcCashId = SrcCash.GCashId LEFT OUTER JOIN
	dbo.tblSanad AS Snd ON Snd.GOperID = Tcm.GTransChkdMasterId AND Snd.OperKind = Tcm.OperKind LEFT OUTER JOIN
    dbo.tblAccountNo AS Acn ON Tcm.GBankId = Acn.GAccountId LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SdtlVakh5 ON Tcm.GVakhastCustomerTafzilId5 = SdtlVakh5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SdtlVakh6 ON Tcm.GVakhastCustomerTafzilId6 = SdtlVakh6.GSubDetailID LEFT OUTER JOIN
    dbo.tblCoding AS Cd ON Tcm.GVakhastCustomerAccId = Cd.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SdtlRtc6 ON Tcm.GReturnToCustomerTafzilId6 = SdtlRtc6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SdtlRtc5 ON Tcm.GReturnToCustomerTafzilId5 = SdtlRtc5.GSubDetailID LEFT OUTER JOIN
    dbo.tblCoding AS Cdr ON Tcm.GReturnToCustomerAccId = Cdr.GAccID";
            ExecuteCommand(cmd);
            // Every column is overwritten, and SentStatusCode is set to NULL, so any edit clears
            // the master's sent status. GCompanyID is not among the updated columns and keeps its
            // stored value.
            cmd = @"ALTER PROCEDURE [dbo].[usp_TransChkdMasterUpdate]
(
    @GTransChkdMasterId uniqueidentifier,
    @TransChkdNo nvarchar(50),
    @TransDate nvarchar(10),
    @OperKind tinyint,
    @Description nvarchar(500),
    @GBankId uniqueidentifier,
    @GCashId uniqueidentifier,
    @GSrcCashId uniqueidentifier,
    @FinancialYear int,
    @GReturnToCustomerAccId uniqueidentifier,
    @GReturnToCustomerTafzilId5 uniqueidentifier,
    @GReturnToCustomerTafzilId6 uniqueidentifier,
    @GVakhastCustomerAccId uniqueidentifier,
    @GVakhastCustomerTafzilId5 uniqueidentifier,
    @GVakhastCustomerTafzilId6 uniqueidentifier,
    @GParID uniqueidentifier
)
AS
SET NOCOUNT ON
UPDATE
    [TransChkdMaster]
SET
    [TransChkdNo] = @TransChkdNo,
    [TransDate] = @TransDate,
    [OperKind] = @OperKind,
    [Description] = @Description,
    [GBankId] = @GBankId,
    [GCashId] = @GCashId,
    [GSrcCashId] = @GSrcCashId,
    [FinancialYear] = @FinancialYear,
    [GReturnToCustomerAccId] = @GReturnToCustomerAccId,
    [GReturnToCustomerTafzilId5] = @GReturnToCustomerTafzilId5,
    [GReturnToCustomerTafzilId6] = @GReturnToCustomerTafzilId6,
    [GVakhastCustomerAccId]  = @GVakhastCustomerAccId,
    [GVakhastCustomerTafzilId5]  = @GVakhastCustomerTafzilId5,
    [GVakhastCustomerTafzilId6]  = @GVakhastCustomerTafzilId6,
    [GParID] = @GParID,
    [SentStatusCode] = NULL
WHERE
    [GTransChkdMasterId] = @GTransChkdMasterId";
            ExecuteCommand(cmd);
            // The key is generated inside the procedure with NEWID and returned as a one-row
            // result named GTransChkdMasterId. Columns that are not listed, such as
            // SentStatusCode, keep their table defaults.
            cmd = @"ALTER PROCEDURE [dbo].[usp_TransChkdMasterInsert]
(
    @TransChkdNo nvarchar(50),
    @TransDate nvarchar(10),
    @OperKind tinyint,
    @Description nvarchar(500),
    @GBankId uniqueidentifier,
    @GCashId uniqueidentifier,
    @GSrcCashId uniqueidentifier,
    @FinancialYear int,
    @GReturnToCustomerAccId uniqueidentifier,
    @GReturnToCustomerTafzilId5 uniqueidentifier,
    @GReturnToCustomerTafzilId6 uniqueidentifier,
    @GCompanyID uniqueidentifier,
    @GVakhastCustomerAccId uniqueidentifier,
    @GVakhastCustomerTafzilId5 uniqueidentifier,
    @GVakhastCustomerTafzilId6 uniqueidentifier,
    @GParID uniqueidentifier
)
AS
SET NOCOUNT ON
Declare @gid uniqueidentifier
set @gid = NEWID()
INSERT INTO [TransChkdMaster] (
    [GTransChkdMasterID],
    [TransChkdNo],
    [TransDate],
    [OperKind],
    [Description],
    [GBankId],
    [GCashId],
    [GSrcCashId],
    [FinancialYear],
    [GReturnToCustomerAccId],
    [GReturnToCustomerTafzilId5],
    [GReturnToCustomerTafzilId6],
    [GCompanyID],
    [GVakhastCustomerAccId],
    [GVakhastCustomerTafzilId5],
    [GVakhastCustomerTafzilId6],
    [GParID]
) VALUES (
    @gid,
    @TransChkdNo,
    @TransDate,
    @OperKind,
    @Description,
    @GBankId,
    @GCashId,
    @GSrcCashId,
    @FinancialYear,
    @GReturnToCustomerAccId,
    @GReturnToCustomerTafzilId5,
    @GReturnToCustomerTafzilId6,
    @GCompanyID,
    @GVakhastCustomerAccId,
    @GVakhastCustomerTafzilId5,
    @GVakhastCustomerTafzilId6,
    @GParID
)
SELECT @gid AS GTransChkdMasterId";
            ExecuteCommand(cmd);
            // The detail table gets its own GCashID and GSrcCashId columns, which stp_tblTransChkd
            // below writes on both insert and update.
            cmd = "ALTER TABLE dbo.tblTransChkd ADD GCashID uniqueidentifier NULL";
            ExecuteCommand(cmd);
            cmd = "ALTER TABLE dbo.tblTransChkd ADD GSrcCashId uniqueidentifier NULL";
            ExecuteCommand(cmd);
            // Only rows whose GCashID is still NULL are filled, from the cheque's GCashID, so a
            // later run does not overwrite values saved since the column was added.
            cmd = @"UPDATE tblTransChkd SET GCashID = dbo.tblChkd.GCashID
FROM dbo.tblTransChkd INNER JOIN dbo.tblChkd ON dbo.tblTransChkd.GChkdID = dbo.tblChkd.GChkdID
WHERE dbo.tblTransChkd.GCashID IS NULL";
            ExecuteCommand(cmd);
            // Widened to nvarchar(500) to match the @Description parameter of stp_tblTransChkd.
            cmd = "ALTER TABLE dbo.tblTransChkd ALTER COLUMN Description nvarchar(500)";
            ExecuteCommand(cmd);
            // The source cash is also taken from the cheque's GCashID. For an existing row whose
            // cheque has GCashID X, both GCashID and GSrcCashId end up as X after the first run.
            cmd = @"UPDATE tblTransChkd SET GSrcCashId = dbo.tblChkd.GCashID
FROM dbo.tblTransChkd INNER JOIN dbo.tblChkd ON dbo.tblTransChkd.GChkdID = dbo.tblChkd.GChkdID
WHERE GSrcCashId IS NULL";
            ExecuteCommand(cmd);
            // Runs on every upgrade, not only once. It copies the cheque's GSubDetailId_Par onto
            // transfer rows with OperKind 99 whose CheckStatus equals the status text in the WHERE
            // clause.
            cmd = @"UPDATE tblTransChkd SET GSubDetailID_Par = tblChkd.GSubDetailId_Par
FROM  tblTransChkd INNER JOIN tblChkd ON tblTransChkd.GChkdID = tblChkd.GChkdID
WHERE tblTransChkd.OperKind = 99 AND tblTransChkd.CheckStatus = N'خرج شده'";
            ExecuteCommand(cmd);
            // Because the default is GETDATE, rows that already exist get the time the column was
            // added, not their real registration time.
            cmd = "ALTER TABLE dbo.tblTransChkd ADD RegisterDate datetime NOT NULL CONSTRAINT DF_tblTransChkd_RegisterDate DEFAULT GETDATE()";
            ExecuteCommand(cmd);
            // RowId and GOperId are added in one statement, and the backfill inside the if runs
            // only when this ALTER succeeds. A later run, where the columns already exist,
            // therefore does not renumber RowId or overwrite GOperId.
            cmd = @"ALTER TABLE dbo.tblTransChkd ADD
	RowId int NOT NULL CONSTRAINT DF_tblTransChkd_RowId DEFAULT 0,
	GOperId uniqueidentifier NULL";
            if (ExecuteCommand(cmd))
            {
                // RowId numbers each cheque's transfers by TransDate. For example, three transfers
                // of one cheque get RowId 1, 2 and 3 from earliest to latest date, and another
                // cheque's transfers start again at 1. TransDate is nvarchar, so the order is by
                // the text.
                cmd = @"UPDATE tblTransChkd SET RowId = Trns.RowNo
FROM tblTransChkd INNER JOIN (
	SELECT GTransID, ROW_NUMBER() OVER (PARTITION BY GChkdId ORDER BY transdate) AS RowNo FROM [tblTransChkd]) AS Trns ON tblTransChkd.GTransID = Trns.GTransID";
                ExecuteCommand(cmd);
                // GOperId is taken from the sanad that the transfer's master points to through
                // GSanadId. Rows whose master has no matching sanad keep NULL.
                cmd = @"UPDATE tblTransChkd SET GOperId = tblSanad.GOperId
FROM tblTransChkd INNER JOIN
	TransChkdMaster ON tblTransChkd.GTransChkdMasterId = TransChkdMaster.GTransChkdMasterId INNER JOIN
	tblSanad ON TransChkdMaster.GSanadId = tblSanad.GSanadID";
                ExecuteCommand(cmd);
                // Runs after the sanad step, so a row whose master has OperKind 119 ends with the
                // master's GParID as its GOperId, even if the previous step had set it from a
                // sanad.
                cmd = @"UPDATE tblTransChkd SET GOperId = TransChkdMaster.GParID
FROM tblTransChkd INNER JOIN
	TransChkdMaster ON tblTransChkd.GTransChkdMasterId = TransChkdMaster.GTransChkdMasterId
WHERE TransChkdMaster.OperKind = 119";
                ExecuteCommand(cmd);
            }
            // Inserts or updates one transfer row inside a transaction. An existing GTransID is
            // updated, but RowId, GOperId, GCompanyID and TransNo are left unchanged. A new row
            // gets the next TransNo for its OperKind: a maximum of '0041' becomes 41 + 1 = 42,
            // then '0000' + '42' = '000042', and SUBSTRING from position 3 for 4 characters gives
            // '0042'. With no rows for that OperKind, the maximum is NULL and the result is
            // '0001'.
            cmd = @"ALTER PROCEDURE [dbo].[stp_tblTransChkd]
(
    @GTransID uniqueidentifier output,
    @TransNo nvarchar(4) output,
    @GTransChkdMasterId uniqueidentifier,
    @GChkdID uniqueidentifier,
    @TransDate nvarchar(10),
    @OperKind tinyint,
    @Description nvarchar(500),
    @GBankId uniqueidentifier,
    @GSrcCashId uniqueidentifier,
    @GCashId uniqueidentifier,
    @FinancialYear int,
    @CheckStatus NVARCHAR(50),
    @DarJarDate NVARCHAR(10),
    @VosolDate NVARCHAR(10),
    @GAccountId uniqueidentifier,
    @GCompanyID uniqueidentifier,
    @GSubDetailID_Par uniqueidentifier,
    @RowId int,
	@GOperId uniqueidentifier
)
AS
SET NOCOUNT OFF
DECLARE @Err int = 0
BEGIN TRAN
    IF EXISTS (SELECT 1 FROM tblTransChkd WHERE GTransID = @GTransID)
    BEGIN
        UPDATE tblTransChkd SET GChkdID = @GChkdID, TransDate = @TransDate, OperKind = @OperKind, Description = @Description, GBankId = @GBankId, GSrcCashId = @GSrcCashId, GCashId = @GCashId, GTransChkdMasterId = @GTransChkdMasterId, FinancialYear = @FinancialYear, CheckStatus = @CheckStatus, GSubDetailID_Par = @GSubDetailID_Par Where GTransID = @GTransID
        SET @Err = @Err + @@ERROR
    END
    ELSE
    BEGIN
        SELECT @TransNo = MAX(ISNULL(TransNo,'0000')) FROM tblTransChkd WHERE OperKind = @OperKind
        IF @TransNo IS NULL
        BEGIN
        	SET @TransNo = '0000'
        END
        SET @TransNo = CAST(CAST(@TransNo AS INT) + 1 AS char(4))
        SET @TransNo = SUBSTRING('0000' + LTRIM(RTRIM(@TransNo)),LEN(LTRIM(RTRIM(@TransNo))) + 1, 4)
        SET @GTransID = NEWID()
        INSERT INTO tblTransChkd (RowId, GTransID, TransNo, GChkdID, TransDate, OperKind, Description, GBankId, GTransChkdMasterId, FinancialYear, CheckStatus, GCompanyID, GSubDetailID_Par, GOperId, GSrcCashId, GCashId)
        VALUES (@RowId, @GTransID, @TransNo, @GChkdID, @TransDate, @OperKind, @Description, @GBankId, @GTransChkdMasterId, @FinancialYear, @CheckStatus, @GCompanyID, @GSubDetailID_Par, @GOperId, @GSrcCashId, @GCashId)
        SET @Err = @Err + @@ERROR
    END
	DECLARE @MaxRowId int
	SELECT @MaxRowId = ISNULL(MAX(RowId), 0) FROM tblTransChkd WHERE GChkdID = @GChkdID
    IF @OperKind = 120 AND @RowId >= @MaxRowId
    BEGIN
        Update tblChkd SET CheckStatus = '1', GDarJarID = @GBankId, GAccountId = @GAccountId, DarJarDate = @DarJarDate Where GChkdID = @GChkdID
        SET @Err = @Err + @@ERROR
    END
    IF @OperKind = 121 AND @RowId >= @MaxRowId
    BEGIN
        Update tblChkd SET CheckStatus = '2' Where GChkdID = @GChkdID
        SET @Err = @Err + @@ERROR
    END
    IF @OperKind = 122 AND @RowId >= @MaxRowId
    BEGIN
        Update tblChkd SET CheckStatus = '3', VosolDate = @VosolDate Where GChkdID = @GChkdID
        SET @Err = @Err + @@ERROR
    END
    IF @OperKind = 125 AND @RowId >= @MaxRowId
    BEGIN
        Update tblChkd SET CheckStatus = '4' Where GChkdID = @GChkdID
        SET @Err = @Err + @@ERROR
    END
    UPDATE TransChkdMaster SET SentStatusCode = NULL WHERE GTransChkdMasterId = @GTransChkdMasterId
SELECT @GTransID AS GTransID
IF @Err <> 0
    BEGIN
        ROLLBACK TRAN
    END
ELSE
    BEGIN
        COMMIT TRAN
    END";
            ExecuteCommand(cmd);
        }

        /// <summary>
        /// Creates the staging table and the settings flag, and then the procedure that reports
        /// where a credit-kind account's running balance crosses to the side its CredKind
        /// disallows.
        /// </summary>
        private void Sanad_CheckCredKind()
        {
            // Each staged row carries a GuCode, so lines from several callers can sit in the table
            // at once. The procedure reads only the rows whose GuCode equals @GuCode.
            string cmd = @"CREATE TABLE [dbo].[TmpSrad](
	[tmpId] [int] IDENTITY(1,1) NOT NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
	[SanadDate] [nvarchar](10) NOT NULL,
	[AccKind] [int] NOT NULL,
	[GAccId] [uniqueidentifier] NOT NULL,
	[GSubDetailID] [uniqueidentifier] NOT NULL,
	[GSubDetailID5] [uniqueidentifier] NOT NULL,
	[GSubDetailID6] [uniqueidentifier] NOT NULL,
	[Debit] [decimal](18, 0) NOT NULL,
	[Credit] [decimal](18, 0) NOT NULL,
 CONSTRAINT [PK_TmpSrad] PRIMARY KEY CLUSTERED
(
	[tmpId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmd);
            // Existing tblGlobalValue rows get CheckMahiat = 1 from the NOT NULL default.
            cmd = "ALTER TABLE dbo.tblGlobalValue ADD CheckMahiat bit NOT NULL CONSTRAINT DF_tblGlobalValue_CheckMahiat DEFAULT 1";
            ExecuteCommand(cmd);
            // A minimal body is created so that the ALTER below always finds the procedure. On a
            // database that already has it, this CREATE fails and the ALTER still replaces the
            // body.
            cmd = @"CREATE PROCEDURE [dbo].[usp_Sanad_CheckCredKind]
AS
SELECT TOP 1 * FROM tblSanad";
            ExecuteCommand(cmd);
            // First deletes staged rows of every GuCode whose GSubDetailID appears in Mahiat. It
            // then sums, per date, account and detail, the year's posted lines for the caller's
            // staged account/detail pairs, leaving out voucher @GSanadID (all vouchers when it is
            // NULL), plus the caller's staged AccKind 1 lines. Only accounts with CredKind 1 or 2
            // are kept.
            cmd = @"ALTER PROCEDURE [dbo].[usp_Sanad_CheckCredKind]
(
--DECLARE
	 @FinancialYear int --= 1399
	,@GSanadID uniqueidentifier --= 'c528f366-7b3a-4322-be95-dc8856ca586b'
	,@GuCode uniqueidentifier --= '18165822-B60A-45CD-B286-24B3F50FA6DE'
)
AS
BEGIN
	DELETE FROM TmpSrad WHERE GSubDetailID IN (SELECT GSubDetailID FROM Mahiat)
	SELECT ROW_NUMBER() OVER (ORDER BY AccCode, Sdtl4.SubDetailCode, SanadDate) AS RowNo,
		   SanadDate, AccCode, AccName, Sdtl4.SubDetailCode, Sdtl4.SubDetailName, N'' AS SubDetailCode5, N'' AS SubDetailCode6,
		   SUM(Debit) AS Debit, SUM(Snd.Credit) AS Credit, CredKind, dbo.CredKind.Title, CAST(0 AS decimal(18, 0)) AS Remain
	INTO #SanadRd
	FROM   (SELECT Snd.SanadDate, Srd.GAccID, Srd.GSubDetailID, Srd.Debit, Srd.Credit
			FROM dbo.tblSanad AS Snd INNER JOIN tblSanadrad AS Srd ON Snd.GSanadID = Srd.GSanadID INNER JOIN
				(SELECT DISTINCT GAccID, GSubDetailID FROM TmpSrad WHERE TmpSrad.GuCode = @GuCode) AS TmpSrad ON Srd.GAccID = TmpSrad.GAccId AND Srd.GSubDetailID = TmpSrad.GSubDetailID
			WHERE FinancialYear = @FinancialYear AND (Snd.GSanadID <> @GSanadID OR @GSanadID IS NULL)
			UNION ALL
			SELECT SanadDate, GAccID, GSubDetailID, Debit, Credit
			FROM TmpSrad WHERE GuCode = @GuCode AND AccKind = 1) AS Snd INNER JOIN
		   dbo.tblCoding ON Snd.GAccID = dbo.tblCoding.GAccID INNER JOIN
		   dbo.CredKind ON dbo.tblCoding.CredKind = dbo.CredKind.Code LEFT OUTER JOIN
		   dbo.tblSubDetailGroup AS Sdtl4 ON Snd.GSubDetailID = Sdtl4.GSubDetailID
	GROUP BY SanadDate, AccCode, AccName, dbo.tblCoding.CredKind, dbo.CredKind.Title, Sdtl4.SubDetailCode, Sdtl4.SubDetailName
	HAVING CredKind IN (1, 2)
	ORDER BY AccCode, SubDetailCode, SanadDate,
		CASE CredKind WHEN 1 THEN SUM(Snd.Credit) ELSE SUM(Snd.Debit) END
	DECLARE @RowNo int,
			@SanadDate nvarchar(10),
			@AccCode nvarchar(10),
			@AccCode1 nvarchar(10) = '',
			@AccName nvarchar(200),
			@SubDetailCode nvarchar(50),
			@SubDetailName nvarchar(250),
			@SubDetailCode1 nvarchar(50) = '',
			@Debit decimal(18, 0),
			@Credit decimal(18, 0),
			@CredKind int,
			@Title nvarchar(500),
			@Remain decimal(18, 0),
			@Remain1 decimal(18, 0) = 0
	DECLARE MY_CURSOR CURSOR
	  LOCAL STATIC READ_ONLY FORWARD_ONLY
	FOR
	SELECT RowNo, SanadDate, AccCode, AccName, SubDetailCode, SubDetailName, Debit, Credit, CredKind, Title, Remain
	FROM #SanadRd
	ORDER BY RowNo
	OPEN MY_CURSOR
	FETCH NEXT FROM MY_CURSOR INTO @RowNo, @SanadDate, @AccCode, @AccName, @SubDetailCode, @SubDetailName, @Debit, @Credit, @CredKind, @Title, @Remain
	WHILE @@FETCH_STATUS = 0
	BEGIN
		IF @AccCode = @AccCode1 AND @SubDetailCode = @SubDetailCode1
		BEGIN
			SET @Remain = @Remain1 + @Debit - @Credit
			UPDATE #SanadRd SET Remain = @Remain WHERE RowNo = @RowNo
			SET @Remain1 = @Remain
		END
		ELSE
		BEGIN
			SET @Remain = @Debit - @Credit
			UPDATE #SanadRd SET Remain = @Remain WHERE RowNo = @RowNo
			SET @Remain1 = @Remain
			SET @AccCode1 = @AccCode
			SET @SubDetailCode1 = @SubDetailCode
		END
		FETCH NEXT FROM MY_CURSOR INTO @RowNo, @SanadDate, @AccCode, @AccName, @SubDetailCode, @SubDetailName, @Debit, @Credit, @CredKind, @Title, @Remain
	END
	CLOSE MY_CURSOR
	DEALLOCATE MY_CURSOR
	SELECT *
	FROM #SanadRd
	WHERE (Remain > 0 AND CredKind = 2)
	   OR (Remain < 0 AND CredKind = 1)
	DROP TABLE #SanadRd
END";
            ExecuteCommand(cmd);
        }

        /// <summary>
        /// The EnterDate default is added as a separate statement after the table is created. If
        /// the table already exists, the CREATE fails, and the ALTER fails once the constraint is
        /// present.
        /// </summary>
        private void RptLog()
        {
            string cmd = @"CREATE TABLE [dbo].[RptLog](
	[RptLogId] [int] IDENTITY(1,1) NOT NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
	[UserCode] [nvarchar](50) NOT NULL,
	[EnterDate] [datetime] NOT NULL,
	[RptFileName] [nvarchar](150) NOT NULL,
 CONSTRAINT [PK_RptLog] PRIMARY KEY CLUSTERED
(
	[RptLogId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmd);
            cmd = "ALTER TABLE [dbo].[RptLog] ADD  CONSTRAINT [DF_RptLog_EnterDate]  DEFAULT (getdate()) FOR [EnterDate]";
            ExecuteCommand(cmd);
        }

        /// <summary>
        /// Links each account in tblCoding to a Tarazname group, adds two bit flags, and makes
        /// AccCode unique.
        /// </summary>
        private void tblCoding()
        {
            string cmd = "ALTER TABLE dbo.tblCoding ADD TaraznameId int NOT NULL CONSTRAINT DF_tblCoding_TaraznameId DEFAULT 1";
            ExecuteCommand(cmd);
            // Any TaraznameId outside 1 to 8 is reset to 1, so every account refers to one of the
            // eight rows that Tarazname() inserts.
            cmd = "UPDATE dbo.tblCoding SET TaraznameId = 1 WHERE TaraznameId < 1 OR TaraznameId > 8";
            ExecuteCommand(cmd);
            // Both flags are NOT NULL with a default of 0, so existing accounts start with both
            // turned off.
            cmd = @"ALTER TABLE dbo.tblCoding ADD
	UseBabat bit NOT NULL CONSTRAINT DF_tblCoding_UseBabat DEFAULT 0,
	UseMaliat bit NOT NULL CONSTRAINT DF_tblCoding_UseMaliat DEFAULT 0";
            ExecuteCommand(cmd);
            // Creating a unique index fails while duplicate AccCode values exist. Once the index
            // is built, IGNORE_DUP_KEY = ON makes an insert with a repeated AccCode discard that
            // row with a warning instead of raising an error.
            cmd = @"CREATE UNIQUE NONCLUSTERED INDEX IX_tblCoding ON dbo.tblCoding
	(
	AccCode
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON) ON [PRIMARY]";
            ExecuteCommand(cmd);
        }

        /// <summary>
        /// Creates the eight-row lookup that tblCoding.TaraznameId refers to, with TarazKind 1 for
        /// ids 1, 2 and 6 and 2 for the rest.
        /// </summary>
        private void Tarazname()
        {
            string cmd = @"CREATE TABLE [dbo].[Tarazname](
	[TaraznameId] [int] NOT NULL,
	[TaraznameTitle] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_Tarazname] PRIMARY KEY CLUSTERED
(
	[TaraznameId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmd);
            // TarazKind is added before the inserts because they name it. Rows that were already
            // present get the default 2.
            cmd = "ALTER TABLE dbo.Tarazname ADD TarazKind tinyint NOT NULL CONSTRAINT DF_Tarazname_TarazKind DEFAULT 2";
            ExecuteCommand(cmd);
            cmd = "INSERT INTO [dbo].[Tarazname] ([TaraznameId], [TaraznameTitle], [TarazKind]) VALUES (1, N'دارایی جاری', 1)";
            ExecuteCommand(cmd);
            cmd = "INSERT INTO [dbo].[Tarazname] ([TaraznameId], [TaraznameTitle], [TarazKind]) VALUES (2, N'دارایی بلند مدت', 1)";
            ExecuteCommand(cmd);
            cmd = "INSERT INTO [dbo].[Tarazname] ([TaraznameId], [TaraznameTitle], [TarazKind]) VALUES (3, N'بدهی جاری', 2)";
            ExecuteCommand(cmd);
            cmd = "INSERT INTO [dbo].[Tarazname] ([TaraznameId], [TaraznameTitle], [TarazKind]) VALUES (4, N'بدهی بلند مدت', 2)";
            ExecuteCommand(cmd);
            cmd = "INSERT INTO [dbo].[Tarazname] ([TaraznameId], [TaraznameTitle], [TarazKind]) VALUES (5, N'حقوق صاحبان سهام', 2)";
            ExecuteCommand(cmd);
            cmd = "INSERT INTO [dbo].[Tarazname] ([TaraznameId], [TaraznameTitle], [TarazKind]) VALUES (6, N'درآمد', 1)";
            ExecuteCommand(cmd);
            cmd = "INSERT INTO [dbo].[Tarazname] ([TaraznameId], [TaraznameTitle], [TarazKind]) VALUES (7, N'هزینه', 2)";
            ExecuteCommand(cmd);
            cmd = "INSERT INTO [dbo].[Tarazname] ([TaraznameId], [TaraznameTitle], [TarazKind]) VALUES (8, N'حساب انتظامی', 2)";
            ExecuteCommand(cmd);
            // On a later run the inserts fail on the primary key, so this update is what gives ids
            // 1, 2 and 6 TarazKind 1 when their rows took the default 2 as the column was added.
            cmd = "UPDATE [Tarazname] SET [TarazKind] = 1 WHERE [TaraznameId] IN (1, 2, 6)";
            ExecuteCommand(cmd);
        }
    }
}
