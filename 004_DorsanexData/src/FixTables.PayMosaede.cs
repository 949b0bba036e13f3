/*
 * Creates the database objects for a payment record made of a header and its lines. These are the
 * PayMosaede header table, a PayMosaedeDetail line table tied to it by a cascading foreign key, a
 * lookup view, and the stored procedures that insert, read, update and delete those rows. Each
 * statement goes to ExecuteCommand as its own batch, and the order matters: both tables come
 * before the key that links them, and the extra header columns come before the view and procedures
 * that name them. Several views and procedures are created first and then redefined by an ALTER,
 * so the ALTER text is the definition that takes effect.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// The CREATE statements carry no IF EXISTS guard, so the sequence assumes none of these
        /// objects exist yet. Each batch relies on objects made by the batches before it.
        /// </summary>
        private void PayMosaede()
        {
            // Header row of one payment. PayMosaedeId is the clustered primary key, and dates are
            // kept as 10-character text. PayMosaedePrice is decimal(18, 0), so amounts hold no
            // fractional part. GLastUpdatedBy and LastUpdatedDate are the only nullable columns,
            // so a row can exist before any update has been recorded.
            string sqlCommand = @"
CREATE TABLE [dbo].[PayMosaede](
	[PayMosaedeId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[PayMosaedeNo] [nvarchar](10) NOT NULL,
	[PayMosaedeDate] [nvarchar](10) NOT NULL,
	[PayMosaedeAtfNo] [nvarchar](10) NOT NULL,
	[PDesc] [nvarchar](500) NOT NULL,
	[GSanadId] [uniqueidentifier] NOT NULL,
	[PYear] [int] NOT NULL,
	[pMonth] [int] NOT NULL,
	[GAccId] [uniqueidentifier] NOT NULL,
	[KpCode] [nvarchar](15) NOT NULL,
	[PayPlace] [int] NOT NULL,
	[GCashId] [uniqueidentifier] NOT NULL,
	[GAccountNoId] [uniqueidentifier] NOT NULL,
	[PeygiriNo] [nvarchar](20) NOT NULL,
	[GCheckDetailId] [uniqueidentifier] NOT NULL,
	[SarDate] [nvarchar](10) NOT NULL,
	[PayMosaedePrice] [decimal](18, 0) NOT NULL,
	[GCreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [nvarchar](10) NOT NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_PayMosaede] PRIMARY KEY CLUSTERED
(
	[PayMosaedeId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sqlCommand);

            // Holds one line per employee per payment: PayMosaedeId points back to the header,
            // GEmpId names the employee and PayMosaedePrice holds that employee's amount. No
            // constraint here ties the lines' sum to the header's PayMosaedePrice, and nothing
            // stops the same employee appearing twice under one header.
            sqlCommand = @"
CREATE TABLE [dbo].[PayMosaedeDetail](
	[PayMosaedeDetailId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[PayMosaedeId] [uniqueidentifier] NOT NULL,
	[GEmpId] [uniqueidentifier] NOT NULL,
	[PayMosaedePrice] [decimal](18, 0) NOT NULL,
 CONSTRAINT [PK_PayMosaedeDetail] PRIMARY KEY CLUSTERED
(
	[PayMosaedeDetailId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sqlCommand);

            // This batch runs after both CREATE TABLE batches because the foreign key names both
            // tables. The newid() defaults fill a key only when an insert omits it; the procedures
            // below supply their own NEWID(). ON DELETE CASCADE means deleting a header row also
            // deletes all of its PayMosaedeDetail lines. The extended property records PayPlace as
            // 1 = Bank, 2 = Cash, 3 = Cheque; it is metadata only and does not limit the stored
            // values.
            sqlCommand = @"
ALTER TABLE [dbo].[PayMosaede] ADD  CONSTRAINT [DF_PayMosaede_PayMosaedeId]  DEFAULT (newid()) FOR [PayMosaedeId]
ALTER TABLE [dbo].[PayMosaedeDetail] ADD  CONSTRAINT [DF_PayMosaedeDetail_PayMosaedeDetailId]  DEFAULT (newid()) FOR [PayMosaedeDetailId]
ALTER TABLE [dbo].[PayMosaedeDetail]  WITH CHECK ADD  CONSTRAINT [FK_PayMosaedeDetail_PayMosaede] FOREIGN KEY([PayMosaedeId])
REFERENCES [dbo].[PayMosaede] ([PayMosaedeId])
ON DELETE CASCADE
ALTER TABLE [dbo].[PayMosaedeDetail] CHECK CONSTRAINT [FK_PayMosaedeDetail_PayMosaede]
EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'1= Bank, 2= Cash, 3= Cheque' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'PayMosaede', @level2type=N'COLUMN',@level2name=N'PayPlace'";
            ExecuteCommand(sqlCommand);

            // Adds nine nullable reference columns to the header. Because they allow NULL, they
            // need no default for rows already present. These columns must exist before the ALTER
            // VIEW and the insert and update procedures below, which name them.
            sqlCommand = @"
ALTER TABLE dbo.PayMosaede ADD
	GSubDetailId4   uniqueidentifier NULL,
	GSubDetailId5   uniqueidentifier NULL,
	GSubDetailId6   uniqueidentifier NULL,
	GCheckTafzilId5 uniqueidentifier NULL,
	GCheckTafzilId6 uniqueidentifier NULL,
	GSayerAccId     uniqueidentifier NULL,
	GSayerTafzilId4 uniqueidentifier NULL,
	GSayerTafzilId5 uniqueidentifier NULL,
	GSayerTafzilId6 uniqueidentifier NULL";
            ExecuteCommand(sqlCommand);

            // Placeholder body; the ALTER that follows replaces it with the joined definition.
            sqlCommand = @"
CREATE VIEW [dbo].[View_PayMosaede]
AS
SELECT * FROM  dbo.PayMosaede";
            ExecuteCommand(sqlCommand);

            // Returns each header row plus display fields from lookup tables. Every join is LEFT
            // OUTER, so a header still appears when its key is NULL or matches nothing, with that
            // lookup's columns NULL. tblSubDetailGroup is joined eight times, and tblCoding and
            // TUA_User twice each, under separate aliases, one per referencing column. The
            // repeated columns are renamed, such as SubDetailCode4, CheckTafzilName5 and
            // SayerAccCode, so the names stay unique. KpCode joins on its text code, not on a
            // uniqueidentifier.
            sqlCommand = @"
ALTER VIEW [dbo].[View_PayMosaede]
AS
SELECT  PM.PayMosaedeId, PM.PayMosaedeNo, PM.PayMosaedeDate, PM.PayMosaedeAtfNo, PM.PDesc, PM.GSanadId, PM.PYear, PM.pMonth, PM.GAccId, PM.KpCode, PM.PayPlace, PM.GCashId,
	PM.GAccountNoId, PM.PeygiriNo, PM.GCheckDetailId, PM.SarDate, PM.PayMosaedePrice, PM.GCreatedBy, PM.CreatedDate, PM.GLastUpdatedBy, PM.LastUpdatedDate, Snd.SanadNo,
	Chk.CheckSerial, Kp.kpName, Csh.CashName, Cdn.AccCode, Cdn.AccName, Acn.AccountNo, Acn.AccountName, Cr.uName AS CreatedByName, Lu.uName AS LastUpdatedByName, PM.GSubDetailId4,
	PM.GSubDetailId5, PM.GSubDetailId6, PM.GCheckTafzilId5, PM.GCheckTafzilId6, PM.GSayerAccId, PM.GSayerTafzilId4, PM.GSayerTafzilId5, PM.GSayerTafzilId6,
	Sdtl4.SubDetailCode AS SubDetailCode4, Sdtl4.SubDetailName AS SubDetailName4, Sdtl5.SubDetailCode AS SubDetailCode5, Sdtl5.SubDetailName AS SubDetailName5,
	Sdtl6.SubDetailCode AS SubDetailCode6, Sdtl6.SubDetailName AS SubDetailName6, CkSdtl5.SubDetailCode AS CheckTafzilCode5, CkSdtl5.SubDetailName AS CheckTafzilName5,
    CkSdtl6.SubDetailCode AS CheckTafzilCode6, CkSdtl6.SubDetailName AS CheckTafzilName6, SyCd.AccCode AS SayerAccCode, SyCd.AccName AS SayerAccName,
	SySdtl4.SubDetailCode AS SayerTafzilCode4, SySdtl4.SubDetailName AS SayerTafzilName4, SySdtl5.SubDetailCode AS SayerTafzilCode5, SySdtl5.SubDetailName AS SayerTafzilName5,
	SySdtl6.SubDetailCode AS SayerTafzilCode6, SySdtl6.SubDetailName AS SayerTafzilName6
FROM dbo.PayMosaede AS PM LEFT OUTER JOIN
    dbo.tblSanad AS Snd ON PM.GSanadId = Snd.GSanadID LEFT OUTER JOIN
    dbo.tblCoding AS Cdn ON PM.GAccId = Cdn.GAccID LEFT OUTER JOIN
    dbo.tblKasrParam AS Kp ON PM.KpCode = Kp.kpCode LEFT OUTER JOIN
    dbo.Cash AS Csh ON PM.GCashId = Csh.GCashID LEFT OUTER JOIN
    dbo.tblAccountNo AS Acn ON PM.GAccountNoId = Acn.GAccountId LEFT OUTER JOIN
    dbo.tblCheckDetail AS Chk ON PM.GCheckDetailId = Chk.GSerialId LEFT OUTER JOIN
    dbo.TUA_User AS Cr ON PM.GCreatedBy = Cr.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Lu ON PM.GLastUpdatedBy = Lu.GuCode LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl4 ON PM.GSubDetailId4 = Sdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON PM.GSubDetailId5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON PM.GSubDetailId6 = Sdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS CkSdtl5 ON PM.GCheckTafzilId5 = CkSdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS CkSdtl6 ON PM.GCheckTafzilId6 = CkSdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblCoding AS SyCd ON PM.GSayerAccId = SyCd.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SySdtl4 ON PM.GSayerTafzilId4 = SySdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SySdtl5 ON PM.GSayerTafzilId5 = SySdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SySdtl6 ON PM.GSayerTafzilId6 = SySdtl6.GSubDetailID";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"
CREATE PROCEDURE [dbo].[usp_PayMosaedeInsert]
AS
SET NOCOUNT ON
SELECT * FROM  dbo.PayMosaede";
            ExecuteCommand(sqlCommand);

            // Generates the key with NEWID() itself, so callers pass no id, and returns it as a
            // one-row result set with the column PayMosaedeId. SET NOCOUNT ON keeps row-count
            // messages out of the output. The nine reference parameters default to NULL, so a
            // caller that omits them stores NULL. GLastUpdatedBy and LastUpdatedDate are not set
            // and stay NULL until usp_PayMosaedeUpdate runs.
            sqlCommand = @"
ALTER PROCEDURE [dbo].[usp_PayMosaedeInsert]
(
	@PayMosaedeNo nvarchar(10),
	@PayMosaedeDate nvarchar(10),
	@PayMosaedeAtfNo nvarchar(10),
	@PDesc nvarchar(500),
	@GSanadId uniqueidentifier,
	@PYear int,
	@pMonth int,
	@GAccId uniqueidentifier,
	@KpCode nvarchar(15),
	@PayPlace int,
	@GCashId uniqueidentifier,
	@GAccountNoId uniqueidentifier,
	@PeygiriNo nvarchar(20),
	@GCheckDetailId uniqueidentifier,
	@SarDate nvarchar(10),
	@PayMosaedePrice decimal(18, 0),
	@GCreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
    @GSubDetailId4 uniqueidentifier = NULL,
	@GSubDetailId5 uniqueidentifier = NULL,
	@GSubDetailId6 uniqueidentifier = NULL,
	@GCheckTafzilId5 uniqueidentifier = NULL,
	@GCheckTafzilId6 uniqueidentifier = NULL,
	@GSayerAccId uniqueidentifier = NULL,
	@GSayerTafzilId4 uniqueidentifier = NULL,
	@GSayerTafzilId5 uniqueidentifier = NULL,
	@GSayerTafzilId6 uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
DECLARE @PayMosaedeId uniqueidentifier
SET @PayMosaedeId = NEWID()
INSERT INTO [PayMosaede] (
	[PayMosaedeId],
	[PayMosaedeNo],
	[PayMosaedeDate],
	[PayMosaedeAtfNo],
	[PDesc],
	[GSanadId],
	[PYear],
	[pMonth],
	[GAccId],
	[KpCode],
	[PayPlace],
	[GCashId],
	[GAccountNoId],
	[PeygiriNo],
	[GCheckDetailId],
	[SarDate],
	[PayMosaedePrice],
	[GCreatedBy],
	[CreatedDate],
    [GSubDetailId4],
    [GSubDetailId5],
    [GSubDetailId6],
    [GCheckTafzilId5],
    [GCheckTafzilId6],
    [GSayerAccId],
    [GSayerTafzilId4],
    [GSayerTafzilId5],
    [GSayerTafzilId6]
) VALUES (
	@PayMosaedeId,
	@PayMosaedeNo,
	@PayMosaedeDate,
	@PayMosaedeAtfNo,
	@PDesc,
	@GSanadId,
	@PYear,
	@pMonth,
	@GAccId,
	@KpCode,
	@PayPlace,
	@GCashId,
	@GAccountNoId,
	@PeygiriNo,
	@GCheckDetailId,
	@SarDate,
	@PayMosaedePrice,
	@GCreatedBy,
	@CreatedDate,
    @GSubDetailId4,
    @GSubDetailId5,
    @GSubDetailId6,
    @GCheckTafzilId5,
    @GCheckTafzilId6,
    @GSayerAccId,
    @GSayerTafzilId4,
    @GSayerTafzilId5,
    @GSayerTafzilId6
)
SELECT @PayMosaedeId AS PayMosaedeId";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"
CREATE PROCEDURE [dbo].[usp_PayMosaedeInsert]
AS
SET NOCOUNT ON
SELECT * FROM  dbo.PayMosaede";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"
CREATE PROCEDURE [dbo].[usp_PayMosaedeSelect]
AS
SET NOCOUNT ON
SELECT * FROM  dbo.PayMosaede";
            ExecuteCommand(sqlCommand);

            // Reads one header by id through View_PayMosaede, so the lookup columns come back too.
            // An id with no matching row yields an empty result set.
            sqlCommand = @"
ALTER PROCEDURE [dbo].[usp_PayMosaedeSelect]
(
	@PayMosaedeId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM dbo.View_PayMosaede
WHERE [PayMosaedeId] = @PayMosaedeId";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"
CREATE PROCEDURE [dbo].[usp_PayMosaedeSelectAll]
AS
SET NOCOUNT ON
SELECT * FROM  dbo.PayMosaede";
            ExecuteCommand(sqlCommand);

            // Lists every header whose PYear equals the argument, again through the view. There is
            // no month filter, so all months of that year are returned.
            sqlCommand = @"
ALTER PROCEDURE [dbo].[usp_PayMosaedeSelectAll]
(
	@PYear int
)
AS
SET NOCOUNT ON
SELECT * FROM dbo.View_PayMosaede
WHERE PYear = @PYear";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"
CREATE PROCEDURE [dbo].[usp_PayMosaedeUpdate]
AS
SET NOCOUNT ON
SELECT * FROM  dbo.PayMosaede";
            ExecuteCommand(sqlCommand);

            // Overwrites every column except PayMosaedeId, GCreatedBy and CreatedDate, which keep
            // their insert-time values. The nine reference parameters default to NULL and are
            // assigned unconditionally, so a call that omits them clears those columns; callers
            // must pass the current values to keep them. An id that matches no row updates nothing
            // and raises no error.
            sqlCommand = @"
ALTER PROCEDURE [dbo].[usp_PayMosaedeUpdate]
(
	@PayMosaedeId uniqueidentifier,
	@PayMosaedeNo nvarchar(10),
	@PayMosaedeDate nvarchar(10),
	@PayMosaedeAtfNo nvarchar(10),
	@PDesc nvarchar(500),
	@GSanadId uniqueidentifier,
	@PYear int,
	@pMonth int,
	@GAccId uniqueidentifier,
	@KpCode nvarchar(15),
	@PayPlace int,
	@GCashId uniqueidentifier,
	@GAccountNoId uniqueidentifier,
	@PeygiriNo nvarchar(20),
	@GCheckDetailId uniqueidentifier,
	@SarDate nvarchar(10),
	@PayMosaedePrice decimal(18, 0),
	@GLastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10),
    @GSubDetailId4 uniqueidentifier = NULL,
	@GSubDetailId5 uniqueidentifier = NULL,
	@GSubDetailId6 uniqueidentifier = NULL,
	@GCheckTafzilId5 uniqueidentifier = NULL,
	@GCheckTafzilId6 uniqueidentifier = NULL,
	@GSayerAccId uniqueidentifier = NULL,
	@GSayerTafzilId4 uniqueidentifier = NULL,
	@GSayerTafzilId5 uniqueidentifier = NULL,
	@GSayerTafzilId6 uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
UPDATE
	[PayMosaede]
SET
	[PayMosaedeNo] = @PayMosaedeNo,
	[PayMosaedeDate] = @PayMosaedeDate,
	[PayMosaedeAtfNo] = @PayMosaedeAtfNo,
	[PDesc] = @PDesc,
	[GSanadId] = @GSanadId,
	[PYear] = @PYear,
	[pMonth] = @pMonth,
	[GAccId] = @GAccId,
	[KpCode] = @KpCode,
	[PayPlace] = @PayPlace,
	[GCashId] = @GCashId,
	[GAccountNoId] = @GAccountNoId,
	[PeygiriNo] = @PeygiriNo,
	[GCheckDetailId] = @GCheckDetailId,
	[SarDate] = @SarDate,
	[PayMosaedePrice] = @PayMosaedePrice,
	[GLastUpdatedBy] = @GLastUpdatedBy,
	[LastUpdatedDate] = @LastUpdatedDate,
    [GSubDetailId4] = @GSubDetailId4,
    [GSubDetailId5] = @GSubDetailId5,
    [GSubDetailId6] = @GSubDetailId6,
    [GCheckTafzilId5] = @GCheckTafzilId5,
    [GCheckTafzilId6] = @GCheckTafzilId6,
    [GSayerAccId] = @GSayerAccId,
    [GSayerTafzilId4] = @GSayerTafzilId4,
    [GSayerTafzilId5] = @GSayerTafzilId5,
    [GSayerTafzilId6] = @GSayerTafzilId6
WHERE
	[PayMosaedeId] = @PayMosaedeId";
            ExecuteCommand(sqlCommand);

            // Deletes one header. The cascading foreign key removes its detail lines in the same
            // statement, so no separate detail delete is needed beforehand.
            sqlCommand = @"
CREATE PROCEDURE [dbo].[usp_PayMosaedeDelete]
(
	@PayMosaedeId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[PayMosaede]
WHERE
	[PayMosaedeId] = @PayMosaedeId";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"
CREATE PROCEDURE [dbo].[usp_PayMosaedeSelectByDataset]
(
	@PayMosaedeId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM  dbo.PayMosaede
WHERE [PayMosaedeId] = @PayMosaedeId";
            ExecuteCommand(sqlCommand);

            // Report-style read of one header. It uses the same lookup joins as the view, but
            // leaves out the nine added reference columns. Every column except PayMosaedeId is
            // aliased with a non-English display caption.
            sqlCommand = @"
ALTER PROCEDURE [dbo].[usp_PayMosaedeSelectByDataset]
(
	@PayMosaedeId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT PM.PayMosaedeId, PM.PayMosaedeNo AS شماره, PM.PayMosaedeDate AS تاریخ, PM.PayMosaedeAtfNo AS عطف, PM.PDesc AS شرح, PM.PYear AS سال, PM.pMonth AS ماه, PM.KpCode AS [کد مساعده در کارکرد],
    PM.PeygiriNo AS [شماره پیگیری], PM.SarDate AS [تاریخ سررسید], PM.PayMosaedePrice AS [جمع مساعده], PM.CreatedDate AS [تاریخ ثبت], PM.LastUpdatedDate AS [تاریخ تغییر], Snd.SanadNo AS [شماره سند],
    Chk.CheckSerial AS [سریال چک], Kp.kpName AS [عنوان مساعده در کارکرد], Csh.CashName AS صندوق, Cdn.AccCode AS [کد حساب], Cdn.AccName AS [نام حساب], Acn.AccountNo AS [کد بانک], Acn.AccountName AS [نام بانک],
    Cr.uName AS [ثبت کننده], Lu.uName AS [تغییر دهنده]
FROM   dbo.PayMosaede AS PM LEFT OUTER JOIN
    dbo.tblSanad AS Snd ON PM.GSanadId = Snd.GSanadID LEFT OUTER JOIN
    dbo.tblCoding AS Cdn ON PM.GAccId = Cdn.GAccID LEFT OUTER JOIN
    dbo.tblKasrParam AS Kp ON PM.KpCode = Kp.kpCode LEFT OUTER JOIN
    dbo.Cash AS Csh ON PM.GCashId = Csh.GCashID LEFT OUTER JOIN
    dbo.tblAccountNo AS Acn ON PM.GAccountNoId = Acn.GAccountId LEFT OUTER JOIN
    dbo.tblCheckDetail AS Chk ON PM.GCheckDetailId = Chk.GSerialId LEFT OUTER JOIN
    dbo.TUA_User AS Cr ON PM.GCreatedBy = Cr.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Lu ON PM.GLastUpdatedBy = Lu.GuCode
WHERE [PayMosaedeId] = @PayMosaedeId";
            ExecuteCommand(sqlCommand);

            // Adds one line under an existing header; the foreign key rejects a PayMosaedeId that
            // has no header row. Like the header insert, it creates its own key and returns it as
            // PayMosaedeDetailId.
            sqlCommand = @"
CREATE PROCEDURE [dbo].[usp_PayMosaedeDetailInsert]
(
	@PayMosaedeId uniqueidentifier,
	@GEmpId uniqueidentifier,
	@PayMosaedePrice decimal(18, 0)
)
AS
SET NOCOUNT ON
DECLARE @PayMosaedeDetailId uniqueidentifier
SET @PayMosaedeDetailId = NEWID()
INSERT INTO [PayMosaedeDetail]
(
	[PayMosaedeDetailId],
	[PayMosaedeId],
	[GEmpId],
	[PayMosaedePrice]
) VALUES (
	@PayMosaedeDetailId,
	@PayMosaedeId,
	@GEmpId,
	@PayMosaedePrice
)
SELECT @PayMosaedeDetailId AS PayMosaedeDetailId";
            ExecuteCommand(sqlCommand);

            // First employee-centred version of this read; the ALTER below replaces it with one
            // that adds more employee columns.
            sqlCommand = @"
CREATE PROCEDURE [dbo].[usp_PayMosaedeDetailSelectByPayMosaedeId]
(
	@PayMosaedeId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Pmd.PayMosaedeDetailId, Pmd.PayMosaedeId, Pmd.PayMosaedePrice, Emp.GEmpId, Emp.empCode, Emp.empFamily,
	Emp.empName, Emp.empFather, Emp.empIdNo, Emp.GSubDetailID
FROM   dbo.tblEmploy AS Emp LEFT OUTER JOIN (
			SELECT * FROM dbo.PayMosaedeDetail WHERE [PayMosaedeId] = @PayMosaedeId) AS Pmd ON Pmd.GEmpId = Emp.GempID
WHERE LEN(LTRIM(RTRIM(Emp.empExitDate))) = 0";
            ExecuteCommand(sqlCommand);

            // Lists current employees rather than only stored lines. It starts from tblEmploy and
            // keeps employees whose empExitDate is empty or all spaces; a NULL empExitDate gives a
            // NULL length and is dropped. It then left-joins only this header's lines. For
            // example, with three such employees and one line for this header, three rows come
            // back, two with NULL PayMosaedeDetailId and PayMosaedePrice. The other left joins add
            // names from tblConstant, tblEmpParam and View_CenterProjects without dropping
            // employees.
            sqlCommand = @"
ALTER PROCEDURE [dbo].[usp_PayMosaedeDetailSelectByPayMosaedeId]
(
	@PayMosaedeId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Pmd.PayMosaedeDetailId, Pmd.PayMosaedeId, Pmd.PayMosaedePrice, Emp.GEmpId, Emp.empCode, Emp.empFamily, Emp.empName,
	Emp.empFather, Emp.empIdNo, Emp.GSubDetailID, workname AS EmpWorkName, EP.[name] AS EmpParamName, SubDetailName AS CenterBaseName,
	Emp.empAccount, Emp.empAccount2, Emp.AccountCardNo
FROM dbo.tblEmploy AS Emp LEFT OUTER JOIN tblConstant AS Ct ON Emp.GempWorkPlaceID = Ct.GcID LEFT OUTER JOIN
	tblEmpParam AS Ep ON Emp.GEmpParamID = Ep.GEmpParamID LEFT OUTER JOIN
	View_CenterProjects AS VCP ON Emp.GcbID = VCP.gID LEFT OUTER JOIN (
			SELECT * FROM dbo.PayMosaedeDetail WHERE [PayMosaedeId] = @PayMosaedeId) AS Pmd ON Pmd.GEmpId = Emp.GempID
WHERE LEN(LTRIM(RTRIM(Emp.empExitDate))) = 0";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"
CREATE PROCEDURE [dbo].[usp_PayMosaedeDetailSelectAll]
(
	@PayMosaedeId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Pmd.PayMosaedeDetailId, Pmd.PayMosaedeId, Pmd.PayMosaedePrice, Emp.GEmpId, Emp.empCode, Emp.empFamily,
	Emp.empName, Emp.empFather, Emp.empIdNo, Emp.GSubDetailID
FROM   dbo.tblEmploy AS Emp INNER JOIN dbo.PayMosaedeDetail AS Pmd ON Pmd.GEmpId = Emp.GempID
WHERE [PayMosaedeId] = @PayMosaedeId";
            ExecuteCommand(sqlCommand);

            ExecuteCommand(sqlCommand);

            // Returns only employees that have a line under this header. PayMosaedeDetail is
            // left-joined, but the WHERE on PayMosaedeId discards the rows where no line matched,
            // because their PayMosaedeId is NULL. Employees with an exit date are not filtered out
            // here, unlike in usp_PayMosaedeDetailSelectByPayMosaedeId.
            sqlCommand = @"
ALTER PROCEDURE [dbo].[usp_PayMosaedeDetailSelectAll]
(
	@PayMosaedeId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Pmd.PayMosaedeDetailId, Pmd.PayMosaedeId, Pmd.PayMosaedePrice, Emp.GEmpId, Emp.empCode, Emp.empFamily, Emp.empName,
	Emp.empFather, Emp.empIdNo, Emp.GSubDetailID, workname AS EmpWorkName, EP.[name] AS EmpParamName, SubDetailName AS CenterBaseName,
	Emp.empAccount, Emp.empAccount2, Emp.AccountCardNo
FROM dbo.tblEmploy AS Emp LEFT OUTER JOIN tblConstant AS Ct ON Emp.GempWorkPlaceID = Ct.GcID LEFT OUTER JOIN
	tblEmpParam AS Ep ON Emp.GEmpParamID = Ep.GEmpParamID LEFT OUTER JOIN
	View_CenterProjects AS VCP ON Emp.GcbID = VCP.gID LEFT OUTER JOIN
    dbo.PayMosaedeDetail AS Pmd ON Pmd.GEmpId = Emp.GempID
WHERE [PayMosaedeId] = @PayMosaedeId";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"
CREATE PROCEDURE [dbo].[usp_PayMosaedeDetailSelectByDataSet]
(
	@PayMosaedeId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Pmd.PayMosaedeDetailId, Pmd.PayMosaedeId, Pmd.GEmpId, Pmd.PayMosaedePrice, Emp.empCode, Emp.empFamily, Emp.empName, Emp.empFather, Emp.empIdNo
FROM   dbo.PayMosaedeDetail AS Pmd INNER JOIN dbo.tblEmploy AS Emp ON Pmd.GEmpId = Emp.GempID
WHERE [PayMosaedeId] = @PayMosaedeId";
            ExecuteCommand(sqlCommand);

            // Yields the same rows as usp_PayMosaedeDetailSelectAll, starting from the line table
            // with an INNER JOIN to tblEmploy. Every column other than the two ids carries a
            // non-English display caption, in the same style as usp_PayMosaedeSelectByDataset.
            sqlCommand = @"
ALTER PROCEDURE [dbo].[usp_PayMosaedeDetailSelectByDataSet]
(
	@PayMosaedeId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Pmd.PayMosaedeDetailId, Pmd.PayMosaedeId, Emp.empCode AS [کد پرسنل], Emp.empName AS [نام پرسنل], Emp.empFamily AS [نام خانوادگی], Emp.empFather AS [نام پدر],
    Emp.empIdNo AS [شماره شناسنامه], Pmd.PayMosaedePrice AS [مبلغ مساعده], workname AS [محل خدمت], EP.[name] AS [وضعیت استخدام], SubDetailName AS [مرکز هزینه],
	Emp.empAccount AS [شماره حساب], Emp.empAccount2 AS [شماره حساب 2], Emp.AccountCardNo AS [شماره کارت]
FROM  dbo.PayMosaedeDetail AS Pmd INNER JOIN 
	dbo.tblEmploy AS Emp ON Pmd.GEmpId = Emp.GempID LEFT OUTER JOIN 
	tblConstant AS Ct ON Emp.GempWorkPlaceID = Ct.GcID LEFT OUTER JOIN
	tblEmpParam AS Ep ON Emp.GEmpParamID = Ep.GEmpParamID LEFT OUTER JOIN
	View_CenterProjects AS VCP ON Emp.GcbID = VCP.gID
WHERE [PayMosaedeId] = @PayMosaedeId";
            ExecuteCommand(sqlCommand);

            // Removes every line of one header but leaves the header row itself. The lines can
            // then be rewritten with usp_PayMosaedeDetailInsert while the header keeps its id. For
            // a header with no lines, the delete affects nothing.
            sqlCommand = @"
CREATE PROCEDURE [dbo].[usp_PayMosaedeDetailDeleteByPayMosaedeId]
(
	@PayMosaedeId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[PayMosaedeDetail]
WHERE
	[PayMosaedeId] = @PayMosaedeId";
            ExecuteCommand(sqlCommand);
        }
    }
}
