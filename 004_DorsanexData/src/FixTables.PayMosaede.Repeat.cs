/*
 * Builds the SQL Server schema for salary advances by running a fixed sequence of DDL batches
 * through ExecuteCommand: a header table, a per-employee detail table linked to it by a cascading
 * foreign key, a reporting view over the header, and the stored procedures that read and write
 * both tables. The order matters. Tables exist before their constraints and added columns, and the
 * view and procedures come after the columns they reference. Most views and procedures are first
 * created with a placeholder body and then altered to their real definition. Header and detail
 * rows share the header's PayMosaedeId, which callers get back from the insert procedure.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs every statement unconditionally and checks for no existing objects, so each step
        /// depends on whatever ExecuteCommand does when an object is already present.
        /// </summary>
        private void PayMosaede()
        {
            // Dates are stored as nvarchar(10) text, so they sort and compare as strings, not as
            // date values. PayMosaedePrice has scale 0 and so holds no fractional part. The
            // reference columns GSanadId, GCashId, GAccountNoId and GCheckDetailId are all NOT
            // NULL even though PayPlace selects a single payment route, so every insert must
            // supply a value for each of them.
            string sql = @"CREATE TABLE [dbo].[PayMosaede](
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
            ExecuteCommand(sql);

            // Holds one amount per employee for a header. Nothing in the schema makes
            // (PayMosaedeId, GEmpId) unique, and nothing makes the detail amounts add up to the
            // header's PayMosaedePrice.
            sql = @"CREATE TABLE [dbo].[PayMosaedeDetail](
	[PayMosaedeDetailId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[PayMosaedeId] [uniqueidentifier] NOT NULL,
	[GEmpId] [uniqueidentifier] NOT NULL,
	[PayMosaedePrice] [decimal](18, 0) NOT NULL,
 CONSTRAINT [PK_PayMosaedeDetail] PRIMARY KEY CLUSTERED
(
	[PayMosaedeDetailId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            // These statements run together in one batch and must follow both CREATE TABLE calls,
            // because the foreign key names both tables. ON DELETE CASCADE means that deleting a
            // header row also removes all its detail rows. The extended property only records the
            // PayPlace codes (1 bank, 2 cash, 3 cheque) as column metadata; it does not constrain
            // the values.
            sql = @"ALTER TABLE [dbo].[PayMosaede] ADD  CONSTRAINT [DF_PayMosaede_PayMosaedeId]  DEFAULT (newid()) FOR [PayMosaedeId]
ALTER TABLE [dbo].[PayMosaedeDetail] ADD  CONSTRAINT [DF_PayMosaedeDetail_PayMosaedeDetailId]  DEFAULT (newid()) FOR [PayMosaedeDetailId]
ALTER TABLE [dbo].[PayMosaedeDetail]  WITH CHECK ADD  CONSTRAINT [FK_PayMosaedeDetail_PayMosaede] FOREIGN KEY([PayMosaedeId])
REFERENCES [dbo].[PayMosaede] ([PayMosaedeId])
ON DELETE CASCADE
ALTER TABLE [dbo].[PayMosaedeDetail] CHECK CONSTRAINT [FK_PayMosaedeDetail_PayMosaede]
EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'1= Bank, 2= Cash, 3= Cheque' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'PayMosaede', @level2type=N'COLUMN',@level2name=N'PayPlace'";
            ExecuteCommand(sql);

            // The added columns are nullable, so existing header rows stay valid. They are also
            // why the insert and update procedures below take these nine values as optional
            // parameters that default to NULL.
            sql = @"ALTER TABLE dbo.PayMosaede ADD
	GSubDetailId4   uniqueidentifier NULL,
	GSubDetailId5   uniqueidentifier NULL,
	GSubDetailId6   uniqueidentifier NULL,
	GCheckTafzilId5 uniqueidentifier NULL,
	GCheckTafzilId6 uniqueidentifier NULL,
	GSayerAccId     uniqueidentifier NULL,
	GSayerTafzilId4 uniqueidentifier NULL,
	GSayerTafzilId5 uniqueidentifier NULL,
	GSayerTafzilId6 uniqueidentifier NULL";
            ExecuteCommand(sql);

            #region View_PayMosaede

            // SQL Server requires CREATE VIEW and CREATE PROCEDURE to be the first statement in a
            // batch, so each definition is sent in its own ExecuteCommand call. The placeholder
            // CREATE gives the object a body so the following ALTER, which needs an existing
            // object, can set the real definition.
            sql = @"CREATE VIEW [dbo].[View_PayMosaede]
AS
SELECT * FROM  dbo.PayMosaede";
            ExecuteCommand(sql);
            // Every join is a LEFT OUTER JOIN, so a header row still appears when a referenced row
            // is missing or a nullable id is NULL, and the looked-up columns come back NULL. A
            // join that matches several rows repeats the header. For example, a KpCode that
            // matches two tblKasrParam rows yields two view rows for one advance. TUA_User is
            // joined twice, once for the creator and once for the last editor.
            sql = @"ALTER VIEW [dbo].[View_PayMosaede]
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
            ExecuteCommand(sql);

            #endregion

            #region usp_PayMosaedeInsert

            // The new id is generated with NEWID into a variable instead of relying on the column
            // default, so the final SELECT can return it as a one-row result set for the caller to
            // use when inserting detail rows. GLastUpdatedBy and LastUpdatedDate are not set and
            // stay NULL until an update.
            sql = @"CREATE PROCEDURE [dbo].[usp_PayMosaedeInsert]
AS
SET NOCOUNT ON
SELECT * FROM  dbo.PayMosaede";
            ExecuteCommand(sql);
            sql = @"ALTER PROCEDURE [dbo].[usp_PayMosaedeInsert]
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
            ExecuteCommand(sql);

            #endregion

            #region usp_PayMosaedeSelect

            sql = @"CREATE PROCEDURE [dbo].[usp_PayMosaedeInsert]
AS
SET NOCOUNT ON
SELECT * FROM  dbo.PayMosaede";
            ExecuteCommand(sql);
            // Reads from the view, not the base table, so the caller gets the looked-up names and
            // codes with the header. An unknown id returns an empty result set, and a header with
            // duplicate join matches returns more than one row.
            sql = @"CREATE PROCEDURE [dbo].[usp_PayMosaedeSelect]
AS
SET NOCOUNT ON
SELECT * FROM  dbo.PayMosaede";
            ExecuteCommand(sql);
            sql = @"ALTER PROCEDURE [dbo].[usp_PayMosaedeSelect]
(
	@PayMosaedeId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM dbo.View_PayMosaede
WHERE [PayMosaedeId] = @PayMosaedeId";
            ExecuteCommand(sql);

            #endregion

            #region usp_PayMosaedeSelectAll

            // Lists every advance whose PYear equals the argument, with the view's looked-up
            // columns. No ordering is applied.
            sql = @"CREATE PROCEDURE [dbo].[usp_PayMosaedeSelectAll]
AS
SET NOCOUNT ON
SELECT * FROM  dbo.PayMosaede";
            ExecuteCommand(sql);
            sql = @"ALTER PROCEDURE [dbo].[usp_PayMosaedeSelectAll]
(
	@PYear int
)
AS
SET NOCOUNT ON
SELECT * FROM dbo.View_PayMosaede
WHERE PYear = @PYear";
            ExecuteCommand(sql);

            #endregion

            #region usp_PayMosaedeUpdate

            sql = @"CREATE PROCEDURE [dbo].[usp_PayMosaedeUpdate]
AS
SET NOCOUNT ON
SELECT * FROM  dbo.PayMosaede";
            ExecuteCommand(sql);
            // Overwrites every editable column, including the optional ones. A call that leaves
            // out @GSayerAccId, for example, sets the stored GSayerAccId to NULL rather than
            // keeping its old value. GCreatedBy and CreatedDate are never touched. An id with no
            // matching row updates nothing and raises no error.
            sql = @"ALTER PROCEDURE [dbo].[usp_PayMosaedeUpdate]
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
            ExecuteCommand(sql);

            #endregion

            #region usp_PayMosaedeDelete

            // Removes a single header. The cascading foreign key deletes its detail rows in the
            // same statement, so no separate detail delete is needed beforehand.
            sql = @"CREATE PROCEDURE [dbo].[usp_PayMosaedeDelete]
(
	@PayMosaedeId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[PayMosaede]
WHERE
	[PayMosaedeId] = @PayMosaedeId";
            ExecuteCommand(sql);

            #endregion

            #region usp_PayMosaedeSelectByDataset

            sql = @"CREATE PROCEDURE [dbo].[usp_PayMosaedeSelectByDataset]
(
	@PayMosaedeId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM  dbo.PayMosaede
WHERE [PayMosaedeId] = @PayMosaedeId";
            ExecuteCommand(sql);
            // Returns the base header joins without the sub-detail and other-account columns that
            // the view carries. The Persian aliases become the result's column names, so code or
            // reports that read these columns by name must use the aliases. Only PayMosaedeId
            // keeps its raw name.
            sql = @"ALTER PROCEDURE [dbo].[usp_PayMosaedeSelectByDataset]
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
            ExecuteCommand(sql);

            #endregion

            #region usp_PayMosaedeDetailInsert

            // The foreign key rejects a PayMosaedeId that has no header row, so the header must be
            // inserted first. Like the header insert, it returns the generated detail id as a
            // one-row result set.
            sql = @"CREATE PROCEDURE [dbo].[usp_PayMosaedeDetailInsert]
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
            ExecuteCommand(sql);

            #endregion

            #region usp_PayMosaedeDetailSelectByPayMosaedeId

            // Starts from employees rather than detail rows. The detail table is filtered to this
            // header inside the derived table before the LEFT JOIN, so employees without an amount
            // are kept, with NULL detail columns.
            sql = @"CREATE PROCEDURE [dbo].[usp_PayMosaedeDetailSelectByPayMosaedeId]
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
            ExecuteCommand(sql);
            // Lists every employee whose empExitDate is blank after trimming, each with this
            // advance's amount if there is one. For example, with three such employees of whom one
            // has a detail row, it returns three rows, two of them with NULL PayMosaedeDetailId
            // and PayMosaedePrice. An employee whose empExitDate is NULL is excluded, because LEN
            // of NULL is NULL and not 0. An employee with two detail rows for the header appears
            // twice.
            sql = @"ALTER PROCEDURE [dbo].[usp_PayMosaedeDetailSelectByPayMosaedeId]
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
            ExecuteCommand(sql);

            #endregion

            #region usp_PayMosaedeDetailSelectAll

            // Uses an inner join, so only employees that have a detail row for the given header
            // are returned, with no check on exit date.
            sql = @"CREATE PROCEDURE [dbo].[usp_PayMosaedeDetailSelectAll]
(
	@PayMosaedeId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Pmd.PayMosaedeDetailId, Pmd.PayMosaedeId, Pmd.PayMosaedePrice, Emp.GEmpId, Emp.empCode, Emp.empFamily,
	Emp.empName, Emp.empFather, Emp.empIdNo, Emp.GSubDetailID
FROM   dbo.tblEmploy AS Emp INNER JOIN dbo.PayMosaedeDetail AS Pmd ON Pmd.GEmpId = Emp.GempID
WHERE [PayMosaedeId] = @PayMosaedeId";
            ExecuteCommand(sql);
            ExecuteCommand(sql);
            // The WHERE filter on the detail table's PayMosaedeId discards every employee row
            // whose LEFT JOIN found no detail. As a result, the procedure still returns only
            // employees with an amount in this advance, now with work place, employment parameter,
            // cost center and account columns added.
            sql = @"ALTER PROCEDURE [dbo].[usp_PayMosaedeDetailSelectAll]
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
            ExecuteCommand(sql);

            #endregion

            #region usp_PayMosaedeDetailSelectByDataSet

            sql = @"CREATE PROCEDURE [dbo].[usp_PayMosaedeDetailSelectByDataSet]
(
	@PayMosaedeId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Pmd.PayMosaedeDetailId, Pmd.PayMosaedeId, Pmd.GEmpId, Pmd.PayMosaedePrice, Emp.empCode, Emp.empFamily, Emp.empName, Emp.empFather, Emp.empIdNo
FROM   dbo.PayMosaedeDetail AS Pmd INNER JOIN dbo.tblEmploy AS Emp ON Pmd.GEmpId = Emp.GempID
WHERE [PayMosaedeId] = @PayMosaedeId";
            ExecuteCommand(sql);
            // Detail rows are the driving table and join employees with an INNER JOIN, so a detail
            // whose GEmpId matches no employee is dropped. The lookup joins stay outer, so a
            // missing work place or cost center still keeps the row. Columns are renamed to
            // Persian titles for display, except the two id columns.
            sql = @"ALTER PROCEDURE [dbo].[usp_PayMosaedeDetailSelectByDataSet]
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
            ExecuteCommand(sql);

            #endregion

            #region usp_PayMosaedeDetailDeleteByPayMosaedeId

            // Deletes all detail rows of one header and leaves the header itself in place. Running
            // it on a header with no details affects zero rows.
            sql = @"CREATE PROCEDURE [dbo].[usp_PayMosaedeDetailDeleteByPayMosaedeId]
(
	@PayMosaedeId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[PayMosaedeDetail]
WHERE
	[PayMosaedeId] = @PayMosaedeId";
            ExecuteCommand(sql);

            #endregion
        }
    }
}
