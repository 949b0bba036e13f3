/*
 * Upgrades the cheque part of the database schema in place by running fixed SQL batches through
 * ExecuteCommand. Alter_DastehCheck, Alter_CheckDetail, Alter_ChkpPass and Alter_ChkdStatus each
 * cover one table. Each first adds or widens columns, then redefines the views that read them,
 * then rewrites the insert and update procedures to carry the new values. Inside each method the
 * order matters, because a view or procedure that names a column will not compile until that
 * column exists. The methods share no fields and do not call one another.
 */
using System;
using Dorsanex.Core;
using Dorsanex.Core.Cartable;
using Dorsanex.Core.Cheques;
using Dorsanex.Core.Common;
using Dorsanex.Core.FiscalYear;
using Dorsanex.Core.Invoices;
using Dorsanex.Core.OtherOps;
using Dorsanex.Core.Reserves;
using Dorsanex.Core.Salaries;
using Dorsanex.Core.SalesModel;
using Dorsanex.Data.EntityException;
using Dorsanex.Data.Invoices;
using Dorsanex.Data.Nontransactional.Common;
using Dorsanex.Data.Transactional.AccessGroups;
using Dorsanex.Data.Transactional.Common;
using Dorsanex.Data.Transactional.Employees;
using Exception = System.Exception;
using Dorsanex.CommonLibrary;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Adds the book type and a wider serial range to the cheque book table, then refreshes its
        /// view and insert procedure so both carry DasteCheckType.
        /// </summary>
        private void Alter_DastehCheck()
        {
            // The DEFAULT 1 constraint fills every existing book with type 1, which is what allows
            // a NOT NULL column on a populated table. View_CheckDetail later shows the first label
            // for value 1 and the second label for any other value.
            string Sql = @"ALTER TABLE dbo.tblDastehCheck ADD DasteCheckType int NOT NULL CONSTRAINT DF_tblDastehCheck_DasteCheckType DEFAULT 1";
            ExecuteCommand(Sql);

            // Widening to BIGINT lets serial ranges go past the int limit of 2,147,483,647. The
            // procedure below takes bigint parameters to match.
            Sql = @"ALTER TABLE tblDastehCheck ALTER COLUMN SerialFrom BIGINT
ALTER TABLE tblDastehCheck ALTER COLUMN [SerialTo] BIGINT";
            ExecuteCommand(Sql);

            // Runs after the ADD above, because the view names DasteCheckType. The inner join
            // drops books whose GAccountId has no row in tblAccountNo.
            Sql = @"ALTER VIEW [dbo].[View_DastehCheck]
AS
SELECT Dst.CheckId, Dst.GCheckId, Dst.DasteCheckType, Dst.GAccountId, Dst.CreateDate, Dst.CheckType,
    Dst.SerialFrom, Dst.SerialTo, Dst.Description, Acn.AccountNo, Acn.AccountName, Dst.GCompanyID
FROM dbo.tblDastehCheck AS Dst INNER JOIN dbo.tblAccountNo AS Acn ON Dst.GAccountId = Acn.GAccountId";
            ExecuteCommand(Sql);

            // The new GCheckId is generated with NEWID() inside the procedure and returned as a
            // one-row result, so callers read the key from the result set instead of passing one
            // in.
            Sql = @"ALTER PROCEDURE [dbo].[usp_tblDastehCheckInsert] (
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

            ExecuteCommand(Sql);
        }

        /// <summary>
        /// Backfills missing sub-detail links, adds the manual-creation flag, national ID and
        /// registry number, and widens CheckSerial. It then rebuilds both cheque views and the
        /// insert and update procedures.
        /// </summary>
        private void Alter_CheckDetail()
        {
            // Only rows with a null GSubDetailID are touched. Each takes GTafzilID from a
            // PardakhtDetail row whose GPardakhtID equals the cheque's GOperID and whose GTafzilID
            // is set. With no such row the OUTER APPLY yields NULL, so the column stays NULL.
            var Sql =
                @"UPDATE tblCheckDetail SET GSubDetailID = GTafzilID
FROM tblCheckDetail OUTER APPLY
(
    SELECT TOP 1 GTafzilID
    FROM   dbo.PardakhtDetail
    WHERE tblCheckDetail.GOperID = GPardakhtID AND GTafzilID IS NOT NULL
) AS PDD
WHERE GSubDetailID IS NULL";
            ExecuteCommand(Sql);

            // Existing cheques get 0 through the default constraint, which is what lets a NOT NULL
            // column be added.
            Sql = @"ALTER TABLE dbo.tblCheckDetail ADD CreateManualy bit NOT NULL CONSTRAINT DF_tblCheckDetail_CreateManualy DEFAULT 0";
            ExecuteCommand(Sql);

            Sql = @"ALTER TABLE dbo.tblCheckDetail ADD NationalId nvarchar(20) NULL";
            ExecuteCommand(Sql);

            Sql = @"ALTER TABLE dbo.tblCheckDetail ADD SayadNo nvarchar(50) NULL";
            ExecuteCommand(Sql);

            // Same widening as SerialFrom and SerialTo, so a serial inside a widened book range
            // still fits.
            Sql = @"ALTER TABLE tblCheckDetail ALTER COLUMN CheckSerial BIGINT";
            ExecuteCommand(Sql);

            // The Par_ columns prefer the linked payment's values and fall back to the cheque's
            // own. For example, a cheque with GSubDetailID A whose payment row has GTafzilID B
            // reports Par_GSubDetailID B; with no payment row it reports A. This view must be
            // altered before View_CheckDetail, which reads CreateManualy, NationalId and SayadNo
            // through it.
            Sql = @"ALTER VIEW dbo.View_ChkDtl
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
            ExecuteCommand(Sql);

            // Inner joins keep only cheques whose book exists and whose book's account exists; the
            // account comes from the book's GAccountID, not the cheque's. The sub-detail and
            // coding joins are left joins, so a null id only blanks its code and name instead of
            // dropping the row.
            Sql = @"ALTER VIEW [dbo].[View_CheckDetail]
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
            ExecuteCommand(Sql);

            // The three new parameters have defaults, so a call that omits them stores
            // CreateManualy 0 and a null NationalId and SayadNo. The new GSerialId is created here
            // and returned as the result set.
            Sql = @"ALTER PROCEDURE [dbo].[usp_tblCheckDetailInsert]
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
            ExecuteCommand(Sql);

            // Every listed column is overwritten. A caller that omits NationalId or SayadNo
            // therefore replaces stored values with NULL rather than keeping them. @Par_GAccID is
            // written into GAccID, and CreateManualy and GCompanyID are left unchanged.
            Sql = @"ALTER PROCEDURE [dbo].[usp_CheckDetailUpdate]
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
            ExecuteCommand(Sql);
        }

        /// <summary>
        /// Adds the guarantee fields and the Chkp56 flag to cheque clearings, then rebuilds the
        /// clearing view and its insert and update procedures to read and write them.
        /// </summary>
        private void Alter_ChkpPass()
        {
            // ChkpTamin defaults to 0 on existing clearings. The account and three sub-detail ids
            // are nullable, so existing rows need no values for them.
            string Sql = @"ALTER TABLE dbo.tblChkpPass ADD
	ChkpTamin int NOT NULL CONSTRAINT DF_tblChkpPass_ChkpTamin DEFAULT 0,
	GTaminAccId uniqueidentifier NULL,
	GTaminSubDetailId4 uniqueidentifier NULL,
	GTaminSubDetailId5 uniqueidentifier NULL,
	GTaminSubDetailId6 uniqueidentifier NULL";
            ExecuteCommand(Sql);

            // Kept as a statement separate from the one above; Chkp56 also gets 0 on existing rows
            // through its default.
            Sql = @"ALTER TABLE dbo.tblChkpPass ADD Chkp56 bit NOT NULL CONSTRAINT DF_tblChkpPass_Chkp56 DEFAULT 0";
            ExecuteCommand(Sql);

            // The inner join keeps only clearings that have a tblSanad row whose GOperID equals
            // their GPassID.
            Sql = @"ALTER VIEW [dbo].[View_ChkpPass]
AS
SELECT Chp.PassID, Chp.GPassID, Chp.PassDate, Chp.GSerialID, Snd.OperKind, Snd.GSanadID, Snd.SanadNo, Chp.Description, Chp.GCompanyID,
    Chp.ChkpTamin, Chp.Chkp56, Chp.GTaminAccId, Chp.GTaminSubDetailId4, Chp.GTaminSubDetailId5, Chp.GTaminSubDetailId6
FROM dbo.tblChkpPass AS Chp INNER JOIN dbo.tblSanad AS Snd ON Chp.GPassID = Snd.GOperID";
            ExecuteCommand(Sql);

            // The defaults let callers omit the guarantee fields, which inserts 0 flags and null
            // ids. The new GPassID is returned as the result set.
            Sql = @"ALTER PROCEDURE [dbo].[usp_tblChkpPassInsert]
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

            ExecuteCommand(Sql);

            // As with the cheque update, omitted optional values are written as their defaults. An
            // update sent without guarantee data therefore resets ChkpTamin and Chkp56 to 0 and
            // clears the four ids. GCompanyID is not changed.
            Sql = @"ALTER PROCEDURE [dbo].[usp_tblChkpPassUpdate]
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
            ExecuteCommand(Sql);
        }

        /// <summary>
        /// Creates the unique index before seeding so each status code can be stored only once,
        /// then adds the status rows and the per-user status table.
        /// </summary>
        private void Alter_ChkdStatus()
        {
            // In SQL Server a unique index admits a single NULL, so the NULL row below is allowed
            // once alongside the other codes. IGNORE_DUP_KEY OFF makes a repeated code fail rather
            // than be skipped silently.
            string Sql =
                @"CREATE UNIQUE NONCLUSTERED INDEX IX_ChkdStatus ON dbo.ChkdStatus
	(
	ChkdStatusCode
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(Sql);

            // NULL and the single space below get the same name, so a cheque whose status is unset
            // or blank resolves to the same label.
            Sql =
                @"INSERT INTO [ChkdStatus] ([ChkdStatusCode], [ChkdStatusName]) VALUES (NULL, N'نزد صندوق')";
            ExecuteCommand(Sql);

            Sql =
                @"INSERT INTO [ChkdStatus] ([ChkdStatusCode], [ChkdStatusName]) VALUES (' ',  N'نزد صندوق')";
            ExecuteCommand(Sql);

            // Codes '0' to '6' are single characters, which fit the char(1) code column of
            // ChkdStatusUser below.
            Sql =
                @"INSERT INTO [ChkdStatus] ([ChkdStatusCode], [ChkdStatusName]) VALUES ('0',  N'خرج شده')";
            ExecuteCommand(Sql);

            Sql =
                @"INSERT INTO [ChkdStatus] ([ChkdStatusCode], [ChkdStatusName]) VALUES ('1',  N'واگذاری')";
            ExecuteCommand(Sql);

            Sql =
                @"INSERT INTO [ChkdStatus] ([ChkdStatusCode], [ChkdStatusName]) VALUES ('2',  N'نقد شده')";
            ExecuteCommand(Sql);

            Sql =
                @"INSERT INTO [ChkdStatus] ([ChkdStatusCode], [ChkdStatusName]) VALUES ('3',  N'وصول')";
            ExecuteCommand(Sql);

            Sql =
                @"INSERT INTO [ChkdStatus] ([ChkdStatusCode], [ChkdStatusName]) VALUES ('4',  N'برگشت به مشتری')";
            ExecuteCommand(Sql);

            Sql =
                @"INSERT INTO [ChkdStatus] ([ChkdStatusCode], [ChkdStatusName]) VALUES ('5',  N'واخواست از مشتری')";
            ExecuteCommand(Sql);

            Sql =
                @"INSERT INTO [ChkdStatus] ([ChkdStatusCode], [ChkdStatusName]) VALUES ('6',  N'واخواست از بانک')";
            ExecuteCommand(Sql);

            // Each row links one status code to one GuCode. The code is NOT NULL, so the NULL
            // status seeded above cannot be listed here, while the space code can. Rows are keyed
            // only by the identity column.
            Sql = @"CREATE TABLE [dbo].[ChkdStatusUser](
	[ChkdStatusUserId] [int] IDENTITY(1,1) NOT NULL,
	[ChkdStatusCode] [char](1) NOT NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_ChkdStatusUser] PRIMARY KEY CLUSTERED
(
	[ChkdStatusUserId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(Sql);
        }
    }
}
