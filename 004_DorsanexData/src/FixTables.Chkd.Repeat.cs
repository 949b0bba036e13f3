/*
 * Alter_Chkd brings tblChkd, and the views and stored procedures built on it, to one schema by
 * sending a fixed sequence of SQL Server statements through ExecuteCommand, one at a time. It
 * first adds columns and fills them from existing data, then drops the foreign key and columns
 * being replaced, and only then redefines the views and procedures that name the new columns. The
 * order carries the logic: each UPDATE needs the column added before it, and later view and
 * procedure texts select from views altered earlier in the same run.
 */
using Dorsanex.Entity;

using System.Data.SqlClient;
using ss = System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Each statement is a separate ExecuteCommand call, so there is no shared transaction in
        /// this method. Whether a failing statement, such as adding a column that already exists,
        /// stops the rest depends on ExecuteCommand, not on this code.
        /// </summary>
        private void Alter_Chkd()
        {
            // Both date columns are added as nullable with no default, so existing rows start with
            // NULL. The UPDATEs below fill only rows still NULL, which leaves values that are
            // already set untouched.
            string s = "ALTER TABLE dbo.tblChkd ADD CashDate nvarchar(10) NULL";
            this.ExecuteCommand(s); s = "ALTER TABLE dbo.tblChkd ADD LockDate nvarchar(10) NULL";
            this.ExecuteCommand(s);
            // CashDate starts as a copy of DaryaftDate for every row that has no value yet.
            s = "UPDATE dbo.tblChkd SET CashDate = DaryaftDate WHERE CashDate IS NULL";
            this.ExecuteCommand(s);
            // OUTER APPLY gives each row the greatest TransDate among its tblTransChkd rows, or
            // NULL when it has none. This pass sets LockDate to DaryaftDate only where that latest
            // TransDate sorts before DaryaftDate. With no transactions, ISNULL turns the
            // comparison into DaryaftDate < DaryaftDate, which is false, so those rows wait for
            // the next statement.
            s = "UPDATE dbo.tblChkd SET LockDate = DaryaftDate\r\nFROM dbo.tblChkd OUTER APPLY (SELECT MAX(TransDate) AS LDate FROM tblTransChkd WHERE GChkdID = tblChkd.GChkdID) AS Tr\r\nWHERE ISNULL(Tr.LDate, DaryaftDate) < DaryaftDate AND LockDate IS NULL";
            this.ExecuteCommand(s);
            // Every row still NULL gets the latest TransDate, or DaryaftDate when there is none.
            // Together with the previous pass, LockDate ends as the later of the two values,
            // compared as stored. For example, a row whose latest TransDate sorts after
            // DaryaftDate was skipped above and receives that TransDate here.
            s = "UPDATE dbo.tblChkd SET LockDate = ISNULL(Tr.LDate, DaryaftDate)\r\nFROM dbo.tblChkd OUTER APPLY (SELECT MAX(TransDate) AS LDate FROM tblTransChkd WHERE GChkdID = tblChkd.GChkdID) AS Tr\r\nWHERE LockDate IS NULL";
            this.ExecuteCommand(s);
            // Because the new column is NOT NULL with a named default, SQL Server fills every
            // existing row with 1. The procedures below also default @DaryaftTypeCode to 1, which
            // keeps new rows consistent with migrated ones.
            s = "ALTER TABLE dbo.tblChkd ADD DaryaftTypeCode tinyint NOT NULL CONSTRAINT DF_tblChkd_DaryaftTypeCode DEFAULT 1";
            this.ExecuteCommand(s);
            s = "ALTER TABLE dbo.tblChkd ADD GSubDetailId5_Dar uniqueidentifier NULL, GSubDetailId6_Dar uniqueidentifier NULL";
            this.ExecuteCommand(s);
            // SQL Server will not drop a column that a constraint still references. This foreign
            // key must therefore go before the DROP COLUMN below removes CashID.
            s = "ALTER TABLE dbo.tblChkd DROP CONSTRAINT FK_tblChkd_Cash";
            this.ExecuteCommand(s);
            // The views and procedures rewritten after this point refer only to the G-prefixed
            // identifier columns, so none of them still reads the columns removed here.
            s = "ALTER TABLE dbo.tblChkd DROP COLUMN OperID, CashID, ParID, DarJarID, AccountId, SubDetailId_Dar, SubDetailId_Par";
            this.ExecuteCommand(s);
            // These Sayad columns are added without an explicit NULL or NOT NULL and without a
            // default. Existing rows read as NULL until stp_tblChkdInsert writes them.
            s = "ALTER TABLE tblChkd Add IsRegSayad bit ";
            this.ExecuteCommand(s);
            s = "ALTER TABLE tblChkd Add SayadDate nchar(10) ";
            this.ExecuteCommand(s);
            s = "ALTER TABLE tblChkd Add SayadPeygiriNo nvarchar(100) ";
            this.ExecuteCommand(s);
            s = "ALTER TABLE tblChkd Add SayadDesc nvarchar(250) ";
            this.ExecuteCommand(s);
            // These six nullable columns are read by both views below. GCashID2 and GCashID3 are
            // joined there to Cash to produce Cash2Name and Cash3Name.
            s = "ALTER TABLE dbo.tblChkd ADD\r\n\tOwnerNationalId nvarchar(20) NULL,\r\n\tOwnerChkdType nvarchar(50) NULL,\r\n\tChkdBabat nvarchar(50) NULL,\r\n\tOwnerMantaghe nvarchar(50) NULL,\r\n\tGCashID2 uniqueidentifier NULL,\r\n\tGCashID3 uniqueidentifier NULL";
            this.ExecuteCommand(s);
            s = "ALTER TABLE tblChkd Add OrginalSarDate nvarchar(10) ";
            this.ExecuteCommand(s);
            // ISNULL maps NULL to an empty string, so both NULL values (length 0) and values whose
            // length is not 10 are overwritten with SarDate. Rows already holding a 10-character
            // value keep it.
            s = "UPDATE tblChkd SET OrginalSarDate = SarDate WHERE LEN(ISNULL(OrginalSarDate, '')) <> 10";
            this.ExecuteCommand(s);
            // Every join here is LEFT OUTER, so a tblChkd row stays in the view even without a
            // matching Cash, account or sub-detail row; those columns then read NULL. The three
            // tblSubDetailGroup aliases resolve GSubDetailId_Dar, GSubDetailId5_Dar and
            // GSubDetailId6_Dar separately into code and name pairs.
            s =
            @"ALTER VIEW [dbo].[View_Chkd]
AS
SELECT Ckd.ChkdID, Ckd.GChkdID, Ckd.CheckNo, Ckd.OrginalSarDate, Ckd.SarDate, Ckd.CheckPrice, Ckd.CheckFor, Ckd.CheckSubject, Ckd.DaryaftDate, Ckd.GOperID,
	Ckd.OperKind, Ckd.CheckStatus, Ckd.HesabNo, Ckd.BranchName, Ckd.GCashID, Ckd.GParID, Ckd.GDarJarID, Ckd.DarJarDate, Ckd.BackNumber,
	dbo.Cash.GAccID, dbo.Cash.GTafzilID, dbo.Cash.GTafzilID5, dbo.Cash.GTafzilID6, dbo.Cash.GAccDarID, dbo.Cash.GDarTafzilID,
	dbo.Cash.GDarTafzilID6, dbo.Cash.GDarTafzilID5, dbo.Cash.CashName, Ckd.VosolDate, Acn.AccountNo, Acn.AccountName, Acn.GBankID,
    Acn.GAccID AS GAccountNoAccId, Acn.GDarjID, Acn.GAccSubDetailID4, Acn.GAccSubDetailID5, Acn.GAccSubDetailID6, Acn.GBankSubDetailID4,
	Acn.GBankSubDetailID5, Acn.GBankSubDetailID6, Acn.GDarjSubDetailID4, Acn.GDarjSubDetailID5, Ckd.GAccountId, Acn.GDarjSubDetailID6,
	Ckd.NaghdDate, Ckd.VakhastFromBankDate, Ckd.VakhastFromCustomerDate, Ckd.ReturnToCustomerDate, Ckd.GSubDetailId_Dar, Ckd.GSubDetailId_Par,
    SdtlD.SubDetailCode AS SubDetailCode_Dar, SdtlD.SubDetailName AS SubDetailName_Dar, Ckd.ReturnToCustomerTasvie, dbo.Cash.GAccVakhId,
	SdtlP.SubDetailCode AS SubDetailCode_Par, SdtlP.SubDetailName AS SubDetailName_Par, dbo.Cash.GVakhTafzilId, dbo.Cash.GVakhTafzilId5,
	dbo.Cash.GVakhTafzilId6, Ckd.GCompanyID, Acn.BankTypeId, Ckd.ReturnFromCustomerDate, Ckd.CashDate, Ckd.LockDate, Ckd.DaryaftTypeCode,
	Ckd.GSubDetailId5_Dar, SdtlD5.SubDetailCode AS SubDetailCode5_Dar, SdtlD5.SubDetailName AS SubDetailName5_Dar, Ckd.GSubDetailId6_Dar,
	SdtlD6.SubDetailCode AS SubDetailCode6_Dar, SdtlD6.SubDetailName AS SubDetailName6_Dar, Ckd.IsRegSayad, Ckd.SayadDate, Ckd.SayadPeygiriNo,
	Ckd.SayadDesc, OwnerNationalId, OwnerChkdType, ChkdBabat, OwnerMantaghe, GCashID2, GCashID3, Cash2.CashName AS Cash2Name, Cash3.CashName AS Cash3Name
FROM dbo.tblChkd AS Ckd LEFT OUTER JOIN dbo.Cash ON Ckd.GCashID = dbo.Cash.GCashID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SdtlD ON SdtlD.GSubDetailID = Ckd.GSubDetailId_Dar LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SdtlD5 ON SdtlD5.GSubDetailID = Ckd.GSubDetailId5_Dar LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SdtlD6 ON SdtlD6.GSubDetailID = Ckd.GSubDetailId6_Dar LEFT OUTER JOIN
    dbo.tblAccountNo AS Acn ON Acn.GAccountId = Ckd.GAccountId LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SdtlP ON Ckd.GSubDetailId_Par = SdtlP.GSubDetailID LEFT OUTER JOIN
	dbo.Cash AS Cash2 ON Ckd.GCashID2 = Cash2.GCashID LEFT OUTER JOIN
	dbo.Cash AS Cash3 ON Ckd.GCashID3 = Cash3.GCashID ";
            this.ExecuteCommand(s);
            // Unlike View_Chkd, this view INNER JOINs Cash, so rows whose GCashID has no Cash
            // match drop out. It also LEFT JOINs tblTransChkd, which yields one output row per
            // transaction of each tblChkd row, or a single row with NULL transaction columns when
            // there are none. OperKind and RowId here come from tblTransChkd, not from tblChkd.
            s =
                "ALTER VIEW [dbo].[View_Chkd2]\r\nAS\r\nSELECT Chkd.ChkdID, Chkd.GChkdID, Chkd.CheckNo, Chkd.OrginalSarDate, Chkd.SarDate, Chkd.CheckPrice, Chkd.CheckFor, Chkd.CheckSubject, Chkd.DaryaftDate, Chkd.GOperID,\r\n    Chkd.CheckStatus, Chkd.HesabNo, Chkd.BranchName, Chkd.GCashID, Chkd.GParID, Chkd.GDarJarID, Chkd.DarJarDate, Chkd.BackNumber, Csh.GAccID,\r\n\tCsh.GTafzilID, Csh.GTafzilID5, Csh.GTafzilID6, Csh.GAccDarID, Csh.GDarTafzilID, Csh.GDarTafzilID6, Csh.GDarTafzilID5, Csh.CashName, Chkd.VosolDate,\r\n    TAc.AccountNo, TAc.AccountName, TAc.GAccID AS GAccountNoAccId, TAc.GBankID, TAc.GDarjID, TAc.GAccSubDetailID4, TAc.GAccSubDetailID5,\r\n\tTAc.GAccSubDetailID6, TAc.GBankSubDetailID4, TAc.GBankSubDetailID5, TAc.GBankSubDetailID6, TAc.GDarjSubDetailID4, TAc.GDarjSubDetailID5,\r\n    Chkd.GAccountId, TAc.GDarjSubDetailID6, TAc.BankTypeId, Chkd.NaghdDate, Chkd.VakhastFromBankDate, Chkd.VakhastFromCustomerDate, Chkd.ReturnToCustomerDate,\r\n\tChkd.GSubDetailId_Dar, Chkd.GSubDetailId_Par, Chkd.ReturnToCustomerTasvie, SdtlD.SubDetailCode AS SubDetailCode_Dar, SdtlD.SubDetailName AS SubDetailName_Dar,\r\n\tChkd.GCompanyID, SdtlP.SubDetailCode AS SubDetailCode_Par, SdtlP.SubDetailName AS SubDetailName_Par, Csh.GAccVakhId, Csh.GVakhTafzilId, Csh.GVakhTafzilId5,\r\n    Csh.GVakhTafzilId6, Trns.GTransChkdMasterId, Trns.OperKind, Trns.RowId, Chkd.ReturnFromCustomerDate, CashDate, LockDate, Chkd.DaryaftTypeCode, Chkd.GSubDetailId5_Dar,\r\n\tSdtlD5.SubDetailCode AS SubDetailCode5_Dar, SdtlD5.SubDetailName AS SubDetailName5_Dar, Chkd.GSubDetailId6_Dar, SdtlD6.SubDetailCode AS SubDetailCode6_Dar,\r\n\tSdtlD6.SubDetailName AS SubDetailName6_Dar, Chkd.IsRegSayad, Chkd.SayadDate, Chkd.SayadPeygiriNo, Chkd.SayadDesc, OwnerNationalId, OwnerChkdType, ChkdBabat,\r\n\tOwnerMantaghe, GCashID2, GCashID3, Cash2.CashName AS Cash2Name, Cash3.CashName AS Cash3Name\r\nFROM dbo.tblChkd AS Chkd INNER JOIN dbo.Cash AS Csh ON Chkd.GCashID = Csh.GCashID LEFT OUTER JOIN\r\n\tdbo.tblSubDetailGroup AS SdtlD ON SdtlD.GSubDetailID = Chkd.GSubDetailId_Dar LEFT OUTER JOIN\r\n\tdbo.tblSubDetailGroup AS SdtlD5 ON SdtlD5.GSubDetailID = Chkd.GSubDetailId5_Dar LEFT OUTER JOIN\r\n\tdbo.tblSubDetailGroup AS SdtlD6 ON SdtlD6.GSubDetailID = Chkd.GSubDetailId6_Dar LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS SdtlP ON Chkd.GSubDetailId_Par = SdtlP.GSubDetailID LEFT OUTER JOIN\r\n\tdbo.tblAccountNo AS TAc ON TAc.GAccountId = Chkd.GAccountId LEFT OUTER JOIN\r\n    dbo.tblTransChkd AS Trns ON Chkd.GChkdID = Trns.GChkdID LEFT OUTER JOIN\r\n\tdbo.Cash AS Cash2 ON Chkd.GCashID2 = Cash2.GCashID LEFT OUTER JOIN\r\n\tdbo.Cash AS Cash3 ON Chkd.GCashID3 = Cash3.GCashID";
            this.ExecuteCommand(s);
            // A new GChkdID is generated inside the procedure and returned by the final SELECT, so
            // callers read the id from the result set. @SarDate is written to both SarDate and
            // OrginalSarDate. CashDate, LockDate and the Sayad columns are not in the column list.
            s =
                "ALTER PROCEDURE [dbo].[usp_tblChkdInsert]\r\n(\r\n\t@CheckNo nvarchar(20),\r\n\t@SarDate nvarchar(10),\r\n\t@CheckPrice numeric(18, 0),\r\n\t@CheckFor nvarchar(100),\r\n\t@CheckSubject nvarchar(100),\r\n\t@DaryaftDate nvarchar(10),\r\n\t@GOperID uniqueidentifier,\r\n\t@OperKind tinyint,\r\n\t@CheckStatus char(1),\r\n\t@HesabNo nvarchar(20),\r\n\t@BranchName nvarchar(50),\r\n\t@GCashID uniqueidentifier,\r\n\t@GParID uniqueidentifier,\r\n\t@GDarJarID uniqueidentifier,\r\n\t@BackNumber nvarchar(50),\r\n\t@DarJarDate nvarchar(10),\r\n    @GAccountId uniqueidentifier,\r\n    @VosolDate nvarchar(10),\r\n    @GSubDetailId_Dar uniqueidentifier,\r\n    @GSubDetailId_Par uniqueidentifier,\r\n    @GCompanyID uniqueidentifier,\r\n    @DaryaftTypeCode tinyint = 1,\r\n    @GSubDetailId5_Dar uniqueidentifier = NULL,\r\n    @GSubDetailId6_Dar uniqueidentifier = NULL,\r\n    @OwnerNationalId nvarchar(20) = '',\r\n    @OwnerChkdType nvarchar(50) = '',\r\n    @ChkdBabat nvarchar(50) = '',\r\n\t@OwnerMantaghe nvarchar(50) = ''\r\n)\r\nAS\r\nSET NOCOUNT ON\r\ndeclare @GChkdID uniqueidentifier\r\nset @GChkdID = NEWID()\r\nINSERT INTO [tblChkd] (\r\n\t[GChkdID],\r\n\t[CheckNo],\r\n\t[SarDate],\r\n\t[OrginalSarDate],\r\n\t[CheckPrice],\r\n\t[CheckFor],\r\n\t[CheckSubject],\r\n\t[DaryaftDate],\r\n\t[GOperID],\r\n\t[OperKind],\r\n\t[CheckStatus],\r\n\t[HesabNo],\r\n\t[BranchName],\r\n\t[GCashID],\r\n\t[GParID],\r\n\t[GDarJarID],\r\n\t[BackNumber],\r\n\t[DarJarDate],\r\n    [GAccountId],\r\n    [VosolDate],\r\n    [GSubDetailId_Dar],\r\n    [GSubDetailId5_Dar],\r\n    [GSubDetailId6_Dar],\r\n    [GSubDetailId_Par],\r\n    [GCompanyID],\r\n\t[DaryaftTypeCode],\r\n    [OwnerNationalId],\r\n    [OwnerChkdType],\r\n    [ChkdBabat],\r\n\t[OwnerMantaghe]\r\n) VALUES (\r\n\t@GChkdID,\r\n\t@CheckNo,\r\n\t@SarDate,\r\n\t@SarDate,\r\n\t@CheckPrice,\r\n\t@CheckFor,\r\n\t@CheckSubject,\r\n\t@DaryaftDate,\r\n\t@GOperID,\r\n\t@OperKind,\r\n\t@CheckStatus,\r\n\t@HesabNo,\r\n\t@BranchName,\r\n\t@GCashID,\r\n\t@GParID,\r\n\t@GDarJarID,\r\n\t@BackNumber,\r\n\t@DarJarDate,\r\n    @GAccountId,\r\n    @VosolDate,\r\n    @GSubDetailId_Dar,\r\n    @GSubDetailId5_Dar,\r\n    @GSubDetailId6_Dar,\r\n    @GSubDetailId_Par,\r\n    @GCompanyID,\r\n\t@DaryaftTypeCode,\r\n    @OwnerNationalId,\r\n    @OwnerChkdType,\r\n    @ChkdBabat,\r\n\t@OwnerMantaghe\r\n)\r\nSELECT @GChkdID AS GChkdID";
            this.ExecuteCommand(s);
            // Rows are matched on GChkdID, and OrginalSarDate is reset to @SarDate on every
            // update. GCompanyID, CashDate, LockDate and the Sayad columns are not assigned, so
            // they keep their stored values.
            s =
                "ALTER PROCEDURE [dbo].[usp_tblChkdUpdate]\r\n(\r\n\t@GChkdID uniqueidentifier,\r\n\t@CheckNo nvarchar(20),\r\n\t@SarDate nvarchar(10),\r\n\t@CheckPrice numeric(18, 0),\r\n\t@CheckFor nvarchar(100),\r\n\t@CheckSubject nvarchar(100),\r\n\t@DaryaftDate nvarchar(10),\r\n\t@GOperID uniqueidentifier,\r\n\t@OperKind tinyint,\r\n\t@CheckStatus char(1),\r\n\t@HesabNo nvarchar(20),\r\n\t@BranchName nvarchar(50),\r\n\t@GCashID uniqueidentifier,\r\n\t@GParID uniqueidentifier,\r\n\t@GDarJarID uniqueidentifier,\r\n\t@BackNumber nvarchar(50),\r\n\t@DarJarDate nvarchar(10),\r\n    @GAccountId uniqueidentifier,\r\n    @VosolDate nvarchar(10),\r\n    @GSubDetailId_Dar uniqueidentifier,\r\n    @GSubDetailId_Par uniqueidentifier,\r\n    @DaryaftTypeCode tinyint = 1,\r\n    @GSubDetailId5_Dar uniqueidentifier = NULL,\r\n    @GSubDetailId6_Dar uniqueidentifier = NULL,\r\n    @OwnerNationalId nvarchar(20) = '',\r\n    @OwnerChkdType nvarchar(50) = '',\r\n    @ChkdBabat nvarchar(50) = '',\r\n\t@OwnerMantaghe nvarchar(50) = ''\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE [tblChkd] SET\r\n\t[CheckNo] = @CheckNo,\r\n\t[SarDate] = @SarDate,\r\n\t[OrginalSarDate] = @SarDate,\r\n\t[CheckPrice] = @CheckPrice,\r\n\t[CheckFor] = @CheckFor,\r\n\t[CheckSubject] = @CheckSubject,\r\n\t[DaryaftDate] = @DaryaftDate,\r\n\t[GOperID] = @GOperID,\r\n\t[OperKind] = @OperKind,\r\n\t[CheckStatus] = @CheckStatus,\r\n\t[HesabNo] = @HesabNo,\r\n\t[BranchName] = @BranchName,\r\n\t[GCashID] = @GCashID,\r\n\t[GParID] = @GParID,\r\n\t[GDarJarID] = @GDarJarID,\r\n\t[BackNumber] = @BackNumber,\r\n\t[DarJarDate] = @DarJarDate,\r\n    [GAccountId] = @GAccountId,\r\n    [VosolDate] = @VosolDate,\r\n    [GSubDetailId_Dar] = @GSubDetailId_Dar,\r\n    [GSubDetailId5_Dar] = @GSubDetailId5_Dar,\r\n    [GSubDetailId6_Dar] = @GSubDetailId6_Dar,\r\n    [GSubDetailId_Par] = @GSubDetailId_Par,\r\n    [DaryaftTypeCode] = @DaryaftTypeCode,\r\n    [OwnerNationalId] = @OwnerNationalId,\r\n    [OwnerChkdType] = @OwnerChkdType,\r\n    [ChkdBabat] = @ChkdBabat,\r\n\t[OwnerMantaghe] = @OwnerMantaghe\r\nWHERE [GChkdID] = @GChkdID";
            this.ExecuteCommand(s);
            // This procedure updates the row when GChkdID already exists and inserts it otherwise,
            // so the caller must supply the id; @GChkdID is declared output but never assigned in
            // the body. ReturnToCustomerTasvie is set to 0 only on the insert path and is left
            // alone on update. Unlike the procedures above, it writes CashDate, LockDate and the
            // four Sayad fields. SET NOCOUNT OFF lets row-count messages reach the caller.
            s =
            @"ALTER PROCEDURE [dbo].[stp_tblChkdInsert]
(
    @GChkdID uniqueidentifier output,
    @CheckNo nvarchar(20),
    @SarDate nvarchar(10),
    @CheckPrice numeric(18, 0),
    @CheckFor nvarchar(100),
    @CheckSubject nvarchar(100),
    @DaryaftDate nvarchar(10),
    @CashDate nvarchar(10),
    @LockDate nvarchar(10),
    @GOperID uniqueidentifier,
    @OperKind tinyint,
    @CheckStatus char(1),
    @HesabNo nvarchar(20),
    @BranchName nvarchar(50),
    @GCashID uniqueidentifier,
    @GParID uniqueidentifier,
    @GDarJarID uniqueidentifier,
    @BackNumber nvarchar(50),
    @DarJarDate nvarchar(10),
    @GAccountId uniqueidentifier,
    @VosolDate nvarchar(10),
    @GSubDetailId_Dar uniqueidentifier,
    @GSubDetailId_Par uniqueidentifier,
    @GCompanyID uniqueidentifier,
    @DaryaftTypeCode tinyint = 1,
    @GSubDetailId5_Dar uniqueidentifier = NULL,
    @GSubDetailId6_Dar uniqueidentifier = NULL,
    @OwnerNationalId nvarchar(20) = '',
    @OwnerChkdType nvarchar(50) = '',
    @ChkdBabat nvarchar(50) = '',
	@OwnerMantaghe nvarchar(50) = '',
	@IsRegSayad bit = 0,
	@SayadDate nvarchar(10) = '',
	@SayadPeygiriNo nvarchar(50) = '',
	@SayadDesc nvarchar(250) = ''
)
AS
    SET NOCOUNT OFF
IF EXISTS (SELECT 1 FROM tblChkd WHERE GChkdID = @GChkdID)
BEGIN
    UPDATE tblChkd SET [CheckNo] = @CheckNo,
        [SarDate] = @SarDate,
	    [OrginalSarDate] = @SarDate,
        [CheckPrice] = @CheckPrice,
        [CheckFor] = @CheckFor,
        [CheckSubject] = @CheckSubject,
        [DaryaftDate] = @DaryaftDate,
        [CashDate] = @CashDate,
        [LockDate] = @LockDate,
        [GOperID] = @GOperID,
        [OperKind] = @OperKind,
        [CheckStatus] = @CheckStatus,
        [HesabNo] = @HesabNo,
        [BranchName] = @BranchName,
        [GCashID] = @GCashID,
        [GParID] = @GParID,
        [GDarJarID] = @GDarJarID,
        [BackNumber] = @BackNumber,
        [DarJarDate] = @DarJarDate,
        [GAccountId] = @GAccountId,
        [VosolDate] = @VosolDate,
        [GSubDetailId_Dar] = @GSubDetailId_Dar,
        [GSubDetailId5_Dar] = @GSubDetailId5_Dar,
        [GSubDetailId6_Dar] = @GSubDetailId6_Dar,
        [GSubDetailId_Par] = @GSubDetailId_Par,
        [DaryaftTypeCode] = @DaryaftTypeCode,
        [OwnerNationalId] = @OwnerNationalId,
        [OwnerChkdType] = @OwnerChkdType,
        [ChkdBabat] = @ChkdBabat,
	    [OwnerMantaghe] = @OwnerMantaghe,
	    [IsRegSayad] = @IsRegSayad,
	    [SayadDate] = @SayadDate,
	    [SayadPeygiriNo] = @SayadPeygiriNo,
	    [SayadDesc] = @SayadDesc
    WHERE GChkdID = @GChkdID
END
ELSE
BEGIN
    INSERT INTO tblChkd(
        [GChkdID],
        [CheckNo],
        [SarDate],
        [OrginalSarDate],
        [CheckPrice],
        [CheckFor],
        [CheckSubject],
        [DaryaftDate],
        [CashDate],
        [LockDate],
        [GOperID],
        [OperKind],
        [CheckStatus],
        [HesabNo],
        [BranchName],
        [GCashID],
        [GParID],
        [GDarJarID],
        [BackNumber],
        [DarJarDate],
        [GAccountId],
        [VosolDate],
        [GSubDetailId_Dar],
        [GSubDetailId5_Dar],
        [GSubDetailId6_Dar],
        [GSubDetailId_Par],
        [ReturnToCustomerTasvie],
        [DaryaftTypeCode],
        [OwnerNationalId],
        [OwnerChkdType],
        [ChkdBabat],
	    [OwnerMantaghe],
		[IsRegSayad],
	    [SayadDate],
	    [SayadPeygiriNo],
	    [SayadDesc]
    ) VALUES (
        @GChkdID,
        @CheckNo,
        @SarDate,
        @SarDate,
        @CheckPrice,
        @CheckFor,
        @CheckSubject,
        @DaryaftDate,
        @CashDate,
        @LockDate,
        @GOperID,
        @OperKind,
        @CheckStatus,
        @HesabNo,
        @BranchName,
        @GCashID,
        @GParID,
        @GDarJarID,
        @BackNumber,
        @DarJarDate,
        @GAccountId,
        @VosolDate,
        @GSubDetailId_Dar,
        @GSubDetailId5_Dar,
        @GSubDetailId6_Dar,
        @GSubDetailId_Par,
        CAST(0 AS bit),
        @DaryaftTypeCode,
        @OwnerNationalId,
        @OwnerChkdType,
        @ChkdBabat,
	    @OwnerMantaghe,
		@IsRegSayad,
	    @SayadDate,
	    @SayadPeygiriNo,
	    @SayadDesc
    )
END";
            this.ExecuteCommand(s);
            // Both this CREATE and the ALTER that follows carry the same text. Whichever of the
            // two the database accepts, the procedure ends with this definition, provided a
            // failing statement does not halt the sequence.
            s =
"CREATE PROCEDURE [dbo].[usp_tblChkdSelectAll_Kharj]\r\n(\r\n    @GParID uniqueidentifier,\r\n    @OperKind tinyint\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT View_Chkd.*, ISNULL(MaxRowId, 0) AS MaxRowId, ISNULL(RowId, 0) AS RowId\r\nFROM View_Chkd INNER JOIN tblTransChkd ON View_Chkd.GChkdID = tblTransChkd.GChkdID OUTER APPLY\r\n\t(SELECT MAX(RowId) AS MaxRowId FROM tblTransChkd WHERE GChkdID = View_Chkd.GChkdID) AS Trns\r\nWHERE ISNULL(tblTransChkd.[GOperId], '00000000-0000-0000-0000-000000000000') = @GParID\r\n    AND tblTransChkd.[OperKind] = @OperKind";
            this.ExecuteCommand(s);
            // The INNER JOIN returns one row for each tblTransChkd row that matches the filter.
            // The OUTER APPLY adds the highest RowId over all transactions of that same GChkdID.
            // For instance, if a row has transactions with RowId 1, 2 and 3 and only RowId 2
            // matches, the result shows RowId 2 and MaxRowId 3. A matched transaction is the
            // latest by RowId exactly when the two are equal.
            s =
                "ALTER PROCEDURE [dbo].[usp_tblChkdSelectAll_Kharj]\r\n(\r\n    @GParID uniqueidentifier,\r\n    @OperKind tinyint\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT View_Chkd.*, ISNULL(MaxRowId, 0) AS MaxRowId, ISNULL(RowId, 0) AS RowId\r\nFROM View_Chkd INNER JOIN tblTransChkd ON View_Chkd.GChkdID = tblTransChkd.GChkdID OUTER APPLY\r\n\t(SELECT MAX(RowId) AS MaxRowId FROM tblTransChkd WHERE GChkdID = View_Chkd.GChkdID) AS Trns\r\nWHERE ISNULL(tblTransChkd.[GOperId], '00000000-0000-0000-0000-000000000000') = @GParID\r\n    AND tblTransChkd.[OperKind] = @OperKind";
            this.ExecuteCommand(s);
            // Filters on GOperID and OperKind as stored on the tblChkd row itself. View_Chkd.*
            // picks up the columns added to the view above.
            s =
            @"ALTER PROCEDURE [dbo].[usp_tblChkdSelectAll]
(
    @GOperID uniqueidentifier,
    @OperKind tinyint
)
AS
SET NOCOUNT ON
SELECT * FROM View_Chkd
WHERE
    [GOperID] = @GOperID
    AND
    [OperKind] = @OperKind";
            this.ExecuteCommand(s);
            // The three UNION ALL branches turn GTafzilID, GTafzilID5 and GTafzilID6 of each
            // DaryaftDetail row into separate rows, skipping NULL and all-zero values. DISTINCT
            // then removes repeats. For example, a row with GTafzilID = A, GTafzilID5 = NULL and
            // GTafzilID6 = A yields a single (A, GDaryaftID, GAccID) row.
            s = "ALTER VIEW [dbo].[View_DaryaftDetail]\r\nAS\r\nSELECT DISTINCT GTafzilID, GDaryaftID, GAccID\r\nFROM  (SELECT     GAccID, GTafzilID, GDaryaftID\r\n        FROM         dbo.DaryaftDetail\r\n        WHERE     (NOT (GTafzilID IS NULL OR GTafzilID = '00000000-0000-0000-0000-000000000000'))\r\n        UNION ALL\r\n        SELECT     GAccID, GTafzilID5, GDaryaftID\r\n        FROM         dbo.DaryaftDetail AS DaryaftDetail_2\r\n        WHERE     (NOT (GTafzilID5 IS NULL OR GTafzilID5 = '00000000-0000-0000-0000-000000000000'))\r\n        UNION ALL\r\n        SELECT     GAccID, GTafzilID6, GDaryaftID\r\n        FROM         dbo.DaryaftDetail AS DaryaftDetail_1\r\n        WHERE     (NOT (GTafzilID6 IS NULL OR GTafzilID6 = '00000000-0000-0000-0000-000000000000'))) AS DDD";
            this.ExecuteCommand(s);
            // CheckStatus places each amount in exactly one bucket: '0' goes to KharjPrice, '2',
            // '3' or '4' to VosolPrice, and anything else, including NULL, to VosolNashodePrice,
            // so the three sums add up to ChkdPrice. For example, amounts 500 with status '0', 300
            // with '3' and 200 with NULL give a ChkdCount of 3, a ChkdPrice of 1000, and bucket
            // sums of 500, 300 and 200. The inner DISTINCT on the tafzil and daryaft pair stops a
            // row from being counted twice when View_DaryaftDetail lists the same pair under
            // several GAccID values. Only rows with OperKind 100 are counted.
            s = "ALTER VIEW [dbo].[View_ChkdBySubDetailGroup]\r\nAS\r\nSELECT     COUNT(Chkd.ChkdID) AS ChkdCount, SUM(Chkd.CheckPrice) AS ChkdPrice, Ddt.GTafzilID, SUM(Chkd.KharjPrice) AS KharjPrice,\r\n                        SUM(Chkd.VosolPrice) AS VosolPrice, SUM(Chkd.VosolNashodePrice) AS VosolNashodePrice\r\nFROM         (SELECT     ChkdID, CheckNo, SarDate, CheckPrice, DaryaftDate, OperKind, CASE WHEN ISNULL(CheckStatus, '') = '0' THEN 2 WHEN ISNULL(CheckStatus, '') IN ('2',\r\n                    '3', '4') THEN 3 ELSE 1 END AS ChkdStatus, BackNumber, VosolDate, NaghdDate, VakhastFromBankDate, VakhastFromCustomerDate, ReturnFromCustomerDate,\r\n                    ReturnToCustomerDate, GChkdID, GCashID, GParID, GDarJarID, GAccountId, GSubDetailId_Par, GSubDetailId_Dar, GSubDetailId5_Dar, GSubDetailId6_Dar, GOperID,\r\n                    CASE WHEN ISNULL(CheckStatus, '') = '0' THEN CheckPrice ELSE 0 END AS KharjPrice, CASE WHEN ISNULL(CheckStatus, '') IN ('2', '3', '4')\r\n                    THEN CheckPrice ELSE 0 END AS VosolPrice, CASE WHEN ISNULL(CheckStatus, '') NOT IN ('0', '2', '3', '4')\r\n                    THEN CheckPrice ELSE 0 END AS VosolNashodePrice\r\n                        FROM         dbo.tblChkd) AS Chkd INNER JOIN\r\n                        (SELECT DISTINCT GTafzilID, GDaryaftID FROM dbo.View_DaryaftDetail) AS Ddt ON Chkd.GOperID = Ddt.GDaryaftID AND Chkd.GSubDetailId_Dar = Ddt.GTafzilID\r\nWHERE     (Chkd.OperKind = 100)\r\nGROUP BY Ddt.GTafzilID";
            this.ExecuteCommand(s);
            // The INNER JOIN to tblDetailGroup drops customers whose GDetailID has no detail
            // group. The LEFT JOIN to the totals keeps customers that have no matching rows, and
            // ISNULL reports their counts and sums as 0 instead of NULL. This view depends on
            // View_ChkdBySubDetailGroup, which is why it is altered last.
            s =
                "ALTER VIEW [dbo].[View_UniqueCustomerBySubDetailID]\r\nAS\r\nSELECT Cust.CustID, Cust.Code, Cust.Name, Cust.Address, Cust.Phone, Cust.Mobile, Cust.FaxNo, Cust.SDID, Cust.GSDID, Cust.Status, Cust.SaleStatus,\r\n    Cust.EshterakNo, Cust.Credit, Cust.CompanyName, Cust.EconomNo, Cust.RegistNo, Cust.PostCode, Cust.Email, Cust.WebSite, Cust.CustDesc,\r\n    Cust.CityTelCode, Cust.CreditChkd, Cust.Semat, Cust.UserCount, Cust.CallStatus, Cust.Ranking, Cust.CallWithEmailSend, Cust.CallWithTel, Cust.CallWithFax,\r\n    Cust.CallWithLetter, Cust.CustTypeCode, Cust.CreatedBy, Cust.CreatedDate, Cust.LastUpdatedBy, Cust.LastUpdatedDate, Cust.SubDetailCode,\r\n    Cust.CityNameFarsi, Cust.CityNameLatin, Cust.ProvinceName, Cust.ProvinceNameLatin, Cust.CrmIndustryTitle, Cust.GCustomerID,\r\n    Cust.GCompanyID, Cust.GCampainID, Cust.GKnowModeID, Cust.GCrmIndustryID, Cust.GProvinceID, Cust.GCityID, Cust.GSubDetailID, Cust.uID, Cust.GDetailID,\r\n    Cust.NationalID, ISNULL(VwChkd.ChkdCount, 0) AS ChkdCount, ISNULL(VwChkd.ChkdPrice, 0) AS ChkdPrice, ISNULL(VwChkd.KharjPrice, 0) AS KharjPrice,\r\n    ISNULL(VwChkd.VosolPrice, 0) AS VosolPrice, ISNULL(VwChkd.VosolNashodePrice, 0) AS VosolNashodePrice, dbo.tblDetailGroup.DetailName\r\nFROM   dbo.View_Customer AS Cust INNER JOIN dbo.tblDetailGroup ON Cust.GDetailID = dbo.tblDetailGroup.GDetailID LEFT OUTER JOIN\r\n    dbo.View_ChkdBySubDetailGroup AS VwChkd ON Cust.GSubDetailID = VwChkd.GTafzilID";
            this.ExecuteCommand(s);
        }
    }
}
