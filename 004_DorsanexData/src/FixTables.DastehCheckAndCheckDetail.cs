/*
 * Upgrades an existing SQL Server schema for check books, check details, check pass records and
 * check statuses by passing a fixed series of command batches to ExecuteCommand. Each method
 * covers one area. It adds or changes columns first, then rewrites the views and stored procedures
 * that read or write those columns, so the table changes must run before the ALTER VIEW and ALTER
 * PROCEDURE batches that name the new columns. View_CheckDetail selects from View_ChkDtl, so
 * Alter_CheckDetail rewrites View_ChkDtl first. No state is kept between calls: each method only
 * builds command text and hands it over in order.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Adds a book type column to tblDastehCheck and widens the serial range to bigint, then
        /// rewrites the view and the insert procedure so both changes are carried through.
        /// </summary>
        private void Alter_DastehCheck()
        {
            // NOT NULL needs the named default so the column can be added to a table that already
            // has rows; existing rows and inserts that omit the column get 1.
            string sqlCommand = "ALTER TABLE dbo.tblDastehCheck ADD DasteCheckType int NOT NULL CONSTRAINT DF_tblDastehCheck_DasteCheckType DEFAULT 1";
            ExecuteCommand(sqlCommand);

            // Two ALTER COLUMN statements run in one batch, so SerialFrom and SerialTo match the
            // bigint parameters of usp_tblDastehCheckInsert below.
            sqlCommand = @"ALTER TABLE tblDastehCheck ALTER COLUMN SerialFrom BIGINT
ALTER TABLE tblDastehCheck ALTER COLUMN [SerialTo] BIGINT";
            ExecuteCommand(sqlCommand);

            // The view lists its columns explicitly, so DasteCheckType only appears once it is
            // named here. The INNER JOIN leaves out books whose GAccountId has no tblAccountNo
            // row.
            sqlCommand = @"ALTER VIEW [dbo].[View_DastehCheck]
AS
SELECT Dst.CheckId, Dst.GCheckId, Dst.DasteCheckType, Dst.GAccountId, Dst.CreateDate, Dst.CheckType,
    Dst.SerialFrom, Dst.SerialTo, Dst.Description, Acn.AccountNo, Acn.AccountName, Dst.GCompanyID
FROM dbo.tblDastehCheck AS Dst INNER JOIN dbo.tblAccountNo AS Acn ON Dst.GAccountId = Acn.GAccountId";
            ExecuteCommand(sqlCommand);

            // The key is made with NEWID inside the procedure and returned as a one-row result set
            // named GCheckId, so callers read it from the result. @DasteCheckType has no default,
            // so every call must now pass it.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_tblDastehCheckInsert] (
	@GAccountId uniqueidentifier,
	@DasteCheckType int,
	@CreateDate char(10),
	@CheckType tinyint,
	@SerialFrom bigint,
	@SerialTo bigint,
	@Description nvarchar(250),
	@GCompanyID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GCheckId uniqueidentifier
set @GCheckId = NEWID()
INSERT INTO [tblDastehCheck] (
	[GCheckId],
	[DasteCheckType],
	[GAccountId],
	[CreateDate],
	[CheckType],
	[SerialFrom],
	[SerialTo],
	[Description],
	[GCompanyID]
) VALUES (
	@GCheckId,
	@DasteCheckType,
	@GAccountId,
	@CreateDate,
	@CheckType,
	@SerialFrom,
	@SerialTo,
	@Description,
	@GCompanyID
)
SELECT @GCheckId AS GCheckId";
            ExecuteCommand(sqlCommand);
        }

        /// <summary>
        /// Backfills GSubDetailID from payment rows and adds the manual flag, national id and Sayad
        /// number columns. It widens CheckSerial, then rewrites both detail views and the insert
        /// and update procedures in dependency order.
        /// </summary>
        private void Alter_CheckDetail()
        {
            // Fills GSubDetailID only where it is NULL, using GTafzilID from one PardakhtDetail
            // row whose GPardakhtID equals the row's GOperID. OUTER APPLY keeps rows with no such
            // payment row; those get NULL and stay NULL.
            string sqlCommand = @"UPDATE tblCheckDetail SET GSubDetailID = GTafzilID
FROM tblCheckDetail OUTER APPLY
(
    SELECT TOP 1 GTafzilID
    FROM   dbo.PardakhtDetail
    WHERE tblCheckDetail.GOperID = GPardakhtID AND GTafzilID IS NOT NULL
) AS PDD
WHERE GSubDetailID IS NULL";
            ExecuteCommand(sqlCommand);

            // The default of 0 makes every existing detail row read as not created manually.
            sqlCommand = @"ALTER TABLE dbo.tblCheckDetail ADD CreateManualy bit NOT NULL CONSTRAINT DF_tblCheckDetail_CreateManualy DEFAULT 0";
            ExecuteCommand(sqlCommand);

            // Nullable with no default, so existing rows hold NULL here and in SayadNo below.
            sqlCommand = @"ALTER TABLE dbo.tblCheckDetail ADD NationalId nvarchar(20) NULL";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE dbo.tblCheckDetail ADD SayadNo nvarchar(50) NULL";
            ExecuteCommand(sqlCommand);

            // Matches the bigint @CheckSerial of the insert and update procedures.
            sqlCommand = "ALTER TABLE tblCheckDetail ALTER COLUMN CheckSerial BIGINT";
            ExecuteCommand(sqlCommand);

            // Each Par_ column takes the payment-row value first and falls back to the detail
            // row's own value. Example: if the matched PardakhtDetail row has GTafzilID = X,
            // Par_GSubDetailID is X; if no row matches GOperID, or its GTafzilID is NULL,
            // Par_GSubDetailID is Chd.GSubDetailID. Unlike the backfill, this apply does not skip
            // rows with a NULL GTafzilID.
            sqlCommand = @"ALTER VIEW dbo.View_ChkDtl
AS
SELECT Chd.SerialId, Chd.GSerialId, Chd.GCheckId, Chd.CheckSerial, Chd.GAccountId, Chd.CheckDate, Chd.CheckPrice, Chd.CheckFor, Chd.CheckSubject,
	Chd.CheckStatus, Chd.GSanadradID, Chd.GOperID, Chd.OperKind, Chd.GPassID, Chd.GEbtalID, Chd.GCurrencyTypeID, Chd.CurrencyPrice, Chd.CurrencyRate,
	Chd.GCompanyID, Chd.PardakhtTypeCode, Chd.GSubDetailID, Chd.GSubDetailID5, Chd.GSubDetailID6, COALESCE(PDD.GAccID, Chd.GAccID) AS Par_GAccID,
	COALESCE(PDD.GTafzilID, Chd.GSubDetailID) AS Par_GSubDetailID, COALESCE(PDD.GTafzilID5, Chd.GSubDetailID5) AS Par_GSubDetailID5,
	COALESCE(PDD.GTafzilID6, Chd.GSubDetailID6) AS Par_GSubDetailID6, Chd.GPassSubDetailID5, Chd.GPassSubDetailID6, Chd.CreateManualy, Chd.NationalId, Chd.SayadNo
FROM  dbo.tblCheckDetail AS Chd OUTER APPLY
    (
        SELECT TOP 1 GPardakhtID, GAccID, GTafzilID, GTafzilID5, GTafzilID6
        FROM   dbo.PardakhtDetail
        WHERE Chd.GOperID = GPardakhtID
    ) AS PDD";
            ExecuteCommand(sqlCommand);

            // Builds on View_ChkDtl, so that view must already have the new columns. The INNER
            // JOINs drop details with no book row, or whose book's account has no tblAccountNo
            // row; the account comes from the book, not from the detail. Every code and name
            // lookup is a LEFT OUTER JOIN, so a missing lookup row gives NULL names without
            // dropping the detail. The CASE gives one label for type 1 and the other label for any
            // other value.
            sqlCommand = @"ALTER VIEW [dbo].[View_CheckDetail]
AS
SELECT Chd.SerialId, Chd.GSerialId, Chd.GCheckId, Chd.CheckSerial, Chd.GAccountId, Chd.CheckDate, Chd.CheckPrice, Chd.CheckFor, Chd.CheckSubject,
	Chd.CheckStatus, Chd.GSanadradID, Chd.GOperID, Chd.OperKind, Chd.GPassID, Chd.GEbtalID, Chd.GCurrencyTypeID, Chd.CurrencyPrice, Chd.CurrencyRate,
	Chd.GCompanyID, Acn.GAccID, Chd.PardakhtTypeCode, Acn.AccountNo, Acn.AccountName, Chd.GSubDetailID, Sdtl4.SubDetailCode AS SubDetailCode4,
	Sdtl4.SubDetailName AS SubDetailName4, Chd.GSubDetailID5, Sdtl5.SubDetailCode AS SubDetailCode5, Sdtl5.SubDetailName AS SubDetailName5, Chd.GSubDetailID6,
	Sdtl6.SubDetailCode AS SubDetailCode6, Sdtl6.SubDetailName AS SubDetailName6, Chd.Par_GAccID, Cd.AccCode AS Par_AccCode, Cd.AccName AS Par_AccName, Chd.Par_GSubDetailID,
	Par_Sdtl4.SubDetailCode AS Par_SubDetailCode, Par_Sdtl4.SubDetailName AS Par_SubDetailName, Chd.Par_GSubDetailID5, Par_Sdtl5.SubDetailCode AS Par_SubDetailCode5,
	Par_Sdtl5.SubDetailName AS Par_SubDetailName5, Chd.Par_GSubDetailID6, Par_Sdtl6.SubDetailCode AS Par_SubDetailCode6, Par_Sdtl6.SubDetailName AS Par_SubDetailName6,
	Chd.GPassSubDetailID5, PassSdtl5.SubDetailCode AS PassSubDetailCode5, PassSdtl5.SubDetailName AS PassSubDetailName5, Chd.GPassSubDetailID6,
	PassSdtl6.SubDetailCode AS PassSubDetailCode6, PassSdtl6.SubDetailName AS PassSubDetailName6, Chd.CreateManualy, Chd.NationalId, Chd.SayadNo,
    dtc.DasteCheckType, CASE dtc.DasteCheckType WHEN 1 THEN N'دسته چک فیزیکی' ELSE N'دسته چک دیجیتال' END AS DasteCheckTypeName
FROM dbo.tblDastehCheck AS dtc INNER JOIN
    dbo.View_ChkDtl AS Chd ON dtc.GCheckId = Chd.GCheckId INNER JOIN
    dbo.tblAccountNo AS Acn ON dtc.GAccountID = Acn.GAccountId LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS PassSdtl6 ON Chd.GPassSubDetailID6 = PassSdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS PassSdtl5 ON Chd.GPassSubDetailID5 = PassSdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl4 ON Chd.GSubDetailID = Sdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON Chd.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON Chd.GSubDetailID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblCoding AS Cd ON Chd.Par_GAccID = Cd.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Par_Sdtl4 ON Chd.Par_GSubDetailID = Par_Sdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Par_Sdtl5 ON Chd.Par_GSubDetailID5 = Par_Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Par_Sdtl6 ON Chd.Par_GSubDetailID6 = Par_Sdtl6.GSubDetailID";
            ExecuteCommand(sqlCommand);

            // The three new parameters have defaults, so callers that omit them still work.
            // PardakhtTypeCode, GAccID and the subdetail columns are not in the insert list; among
            // these procedures only usp_CheckDetailUpdate writes them. The new key comes back as a
            // one-row result set.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_tblCheckDetailInsert]
(
	@GCheckId uniqueidentifier,
	@CheckSerial bigint,
	@GAccountId uniqueidentifier,
	@CheckDate char(10),
	@CheckPrice float(53),
	@CheckFor nvarchar(100),
	@CheckSubject nvarchar(140),
	@CheckStatus char(1),
	@GSanadradID uniqueidentifier,
	@GOperID uniqueidentifier,
	@OperKind tinyint,
	@GPassID uniqueidentifier,
	@GEbtalID uniqueidentifier,
	@GCurrencyTypeID uniqueidentifier,
	@CurrencyPrice money,
	@CurrencyRate money,
	@GCompanyID uniqueidentifier,
	@CreateManualy bit = 0,
    @NationalId nvarchar(20) = NULL,
    @SayadNo nvarchar(50) = NULL
)
AS
SET NOCOUNT ON
declare @GSerialId uniqueidentifier
set @GSerialId = NEWID()
INSERT INTO [tblCheckDetail]
(
	[GSerialId],
	[GCheckId],
	[CheckSerial],
	[GAccountId],
	[CheckDate],
	[CheckPrice],
	[CheckFor],
	[CheckSubject],
	[CheckStatus],
	[GSanadradID],
	[GOperID],
	[OperKind],
	[GPassID],
	[GEbtalID],
	[GCurrencyTypeID],
	[CurrencyPrice],
	[CurrencyRate],
	[GCompanyID],
	[CreateManualy],
    [NationalId],
    [SayadNo]
) VALUES (
	@GSerialId,
	@GCheckId,
	@CheckSerial,
	@GAccountId,
	@CheckDate,
	@CheckPrice,
	@CheckFor,
	@CheckSubject,
	@CheckStatus,
	@GSanadradID,
	@GOperID,
	@OperKind,
	@GPassID,
	@GEbtalID,
	@GCurrencyTypeID,
	@CurrencyPrice,
	@CurrencyRate,
	@GCompanyID,
	@CreateManualy,
    @NationalId,
    @SayadNo
)
SELECT @GSerialId AS GSerialId";
            ExecuteCommand(sqlCommand);

            // Overwrites every listed column, so an omitted optional parameter sets its column to
            // NULL instead of keeping the stored value. @Par_GAccID is written to GAccID, which
            // View_ChkDtl uses as the fallback for Par_GAccID. CreateManualy and GCompanyID are
            // not set here, so they keep their inserted values. An unknown GSerialId updates no
            // rows.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_CheckDetailUpdate]
(
    @GSerialId uniqueidentifier,
    @GCheckId uniqueidentifier,
    @CheckSerial bigint,
    @GAccountId uniqueidentifier,
    @CheckDate nvarchar(10),
    @CheckPrice float(53),
    @CheckFor nvarchar(100),
    @CheckSubject nvarchar(140),
    @CheckStatus nvarchar(2),
    @GSanadradID uniqueidentifier,
    @GOperID uniqueidentifier,
    @OperKind tinyint,
    @GPassID uniqueidentifier,
    @GEbtalID uniqueidentifier,
    @GCurrencyTypeID uniqueidentifier,
    @CurrencyPrice money,
    @CurrencyRate money,
    @PardakhtTypeCode tinyint,
    @Par_GAccID uniqueidentifier = NULL,
    @GSubDetailID uniqueidentifier = NULL,
    @GSubDetailID5 uniqueidentifier = NULL,
    @GSubDetailID6 uniqueidentifier = NULL,
    @GPassSubDetailID5 uniqueidentifier = NULL,
    @GPassSubDetailID6 uniqueidentifier = NULL,
    @NationalId nvarchar(20) = NULL,
    @SayadNo nvarchar(50) = NULL
)
AS
SET NOCOUNT ON
UPDATE
    [tblCheckDetail]
SET
    [GCheckId] = @GCheckId,
    [CheckSerial] = @CheckSerial,
    [GAccountId] = @GAccountId,
    [CheckDate] = @CheckDate,
    [CheckPrice] = @CheckPrice,
    [CheckFor] = @CheckFor,
    [CheckSubject] = @CheckSubject,
    [CheckStatus] = @CheckStatus,
    [GSanadradID] = @GSanadradID,
    [GOperID] = @GOperID,
    [OperKind] = @OperKind,
    [GPassID] = @GPassID,
    [GEbtalID] = @GEbtalID,
    [GCurrencyTypeID] = @GCurrencyTypeID,
    [CurrencyPrice] = @CurrencyPrice,
    [CurrencyRate] = @CurrencyRate,
    [PardakhtTypeCode] = @PardakhtTypeCode,
    [GAccID] = @Par_GAccID,
    [GSubDetailID] = @GSubDetailID,
    [GSubDetailID5] = @GSubDetailID5,
    [GSubDetailID6] = @GSubDetailID6,
    [GPassSubDetailID5] = @GPassSubDetailID5,
    [GPassSubDetailID6] = @GPassSubDetailID6,
    [NationalId] = @NationalId,
    [SayadNo] = @SayadNo
WHERE
    [GSerialId] = @GSerialId";
            ExecuteCommand(sqlCommand);
        }

        /// <summary>
        /// Adds the ChkpTamin and Chkp56 flags and four optional account and subdetail ids to pass
        /// records, then rewrites the view and the insert and update procedures to carry them.
        /// </summary>
        private void Alter_ChkpPass()
        {
            // A single ALTER TABLE adds all five columns; the NOT NULL ChkpTamin needs its default
            // of 0 for existing rows.
            string sqlCommand = @"ALTER TABLE dbo.tblChkpPass ADD
	ChkpTamin int NOT NULL CONSTRAINT DF_tblChkpPass_ChkpTamin DEFAULT 0,
	GTaminAccId uniqueidentifier NULL,
	GTaminSubDetailId4 uniqueidentifier NULL,
	GTaminSubDetailId5 uniqueidentifier NULL,
	GTaminSubDetailId6 uniqueidentifier NULL";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE dbo.tblChkpPass ADD Chkp56 bit NOT NULL CONSTRAINT DF_tblChkpPass_Chkp56 DEFAULT 0";
            ExecuteCommand(sqlCommand);

            // The INNER JOIN lists a pass row only when tblSanad has a row whose GOperID equals
            // its GPassID, and once for each such row.
            sqlCommand = @"ALTER VIEW [dbo].[View_ChkpPass]
AS
SELECT Chp.PassID, Chp.GPassID, Chp.PassDate, Chp.GSerialID, Snd.OperKind, Snd.GSanadID, Snd.SanadNo, Chp.Description, Chp.GCompanyID,
    Chp.ChkpTamin, Chp.Chkp56, Chp.GTaminAccId, Chp.GTaminSubDetailId4, Chp.GTaminSubDetailId5, Chp.GTaminSubDetailId6
FROM dbo.tblChkpPass AS Chp INNER JOIN dbo.tblSanad AS Snd ON Chp.GPassID = Snd.GOperID";
            ExecuteCommand(sqlCommand);

            // Every new parameter has a default, so older calls with only the first four arguments
            // still insert, storing 0, 0 and NULLs. The generated GPassID is returned as a result
            // set.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_tblChkpPassInsert]
(
	@PassDate char(10),
	@GSerialID uniqueidentifier,
	@Description nvarchar(200),
	@GCompanyID uniqueidentifier,
    @ChkpTamin int = 0,
    @Chkp56 bit = 0,
	@GTaminAccId uniqueidentifier = NULL,
	@GTaminSubDetailId4 uniqueidentifier = NULL,
	@GTaminSubDetailId5 uniqueidentifier = NULL,
	@GTaminSubDetailId6 uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
declare @Gid uniqueidentifier
set @Gid = NEWID()
INSERT INTO [tblChkpPass] (
	[GPassID],
	[PassDate],
	[GSerialID],
	[Description],
	[GCompanyID],
    [ChkpTamin],
    [Chkp56],
	[GTaminAccId],
	[GTaminSubDetailId4],
	[GTaminSubDetailId5],
	[GTaminSubDetailId6]
) VALUES (
	@Gid,
	@PassDate,
	@GSerialID,
	@Description,
	@GCompanyID,
    @ChkpTamin,
    @Chkp56,
	@GTaminAccId,
	@GTaminSubDetailId4,
	@GTaminSubDetailId5,
	@GTaminSubDetailId6
)
SELECT @Gid AS GPassID";
            ExecuteCommand(sqlCommand);

            // There is no @GCompanyID, so the company never changes on update. An omitted new
            // parameter resets its column to 0 or NULL.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_tblChkpPassUpdate]
(
	@GPassID uniqueidentifier,
	@PassDate char(10),
	@GSerialID uniqueidentifier,
	@Description nvarchar(200),
    @ChkpTamin int = 0,
    @Chkp56 bit = 0,
	@GTaminAccId uniqueidentifier = NULL,
	@GTaminSubDetailId4 uniqueidentifier = NULL,
	@GTaminSubDetailId5 uniqueidentifier = NULL,
	@GTaminSubDetailId6 uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
UPDATE
	[tblChkpPass]
SET
	[PassDate] = @PassDate,
	[GSerialID] = @GSerialID,
	[Description] = @Description,
    [ChkpTamin] = @ChkpTamin,
    [Chkp56] = @Chkp56,
	[GTaminAccId] = @GTaminAccId,
	[GTaminSubDetailId4] = @GTaminSubDetailId4,
	[GTaminSubDetailId5] = @GTaminSubDetailId5,
	[GTaminSubDetailId6] = @GTaminSubDetailId6
WHERE
	[GPassID] = @GPassID";
            ExecuteCommand(sqlCommand);
        }

        /// <summary>
        /// Makes ChkdStatusCode unique, seeds the status lookup rows and then creates the
        /// ChkdStatusUser table.
        /// </summary>
        private void Alter_ChkdStatus()
        {
            // The index is built before the seed inserts, so each insert is checked against it,
            // and a repeat of any insert is rejected as a duplicate key. In SQL Server a unique
            // index allows only one NULL key.
            string sqlCommand = @"CREATE UNIQUE NONCLUSTERED INDEX IX_ChkdStatus ON dbo.ChkdStatus
	(
	ChkdStatusCode
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sqlCommand);

            // The single NULL-code row; the blank-code row below has the same name, so a missing
            // code and a blank code both have that name.
            sqlCommand = @"INSERT INTO [ChkdStatus] ([ChkdStatusCode], [ChkdStatusName]) VALUES (NULL, N'نزد صندوق')";
            ExecuteCommand(sqlCommand);

            // A one-space string is a key separate from NULL, so this row and the NULL row can
            // both exist under the unique index.
            sqlCommand = @"INSERT INTO [ChkdStatus] ([ChkdStatusCode], [ChkdStatusName]) VALUES (' ',  N'نزد صندوق')";
            ExecuteCommand(sqlCommand);

            // Codes '0' to '6' are single characters, matching the char(1) @CheckStatus of
            // usp_tblCheckDetailInsert and ChkdStatusUser.ChkdStatusCode.
            sqlCommand = @"INSERT INTO [ChkdStatus] ([ChkdStatusCode], [ChkdStatusName]) VALUES ('0',  N'خرج شده')";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"INSERT INTO [ChkdStatus] ([ChkdStatusCode], [ChkdStatusName]) VALUES ('1',  N'واگذاری')";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"INSERT INTO [ChkdStatus] ([ChkdStatusCode], [ChkdStatusName]) VALUES ('2',  N'نقد شده')";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"INSERT INTO [ChkdStatus] ([ChkdStatusCode], [ChkdStatusName]) VALUES ('3',  N'وصول')";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"INSERT INTO [ChkdStatus] ([ChkdStatusCode], [ChkdStatusName]) VALUES ('4',  N'برگشت به مشتری')";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"INSERT INTO [ChkdStatus] ([ChkdStatusCode], [ChkdStatusName]) VALUES ('5',  N'واخواست از مشتری')";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"INSERT INTO [ChkdStatus] ([ChkdStatusCode], [ChkdStatusName]) VALUES ('6',  N'واخواست از بانک')";
            ExecuteCommand(sqlCommand);

            // Each row pairs one status code with one GuCode under an identity key starting at 1.
            // This statement sets no foreign key to ChkdStatus and no uniqueness on the pair.
            sqlCommand = @"CREATE TABLE [dbo].[ChkdStatusUser](
	[ChkdStatusUserId] [int] IDENTITY(1,1) NOT NULL,
	[ChkdStatusCode] [char](1) NOT NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_ChkdStatusUser] PRIMARY KEY CLUSTERED
(
	[ChkdStatusUserId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sqlCommand);
        }
    }
}
