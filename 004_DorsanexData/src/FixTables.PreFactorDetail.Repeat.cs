/*
 * Upgrades the PreFactorDetail table and the database objects built on it by sending one SQL
 * command text at a time to ExecuteCommand. The work runs in a fixed order: column sizes, then the
 * key and index rework, then new columns with their defaults, then the PreFactorDetailStatus
 * lookup rows, then backfills of GInvId, UniqueId, CurrencyPrice and RowId, and last the
 * View_PreFactorDetail view and the procedures that read the lines or insert them. Later steps
 * depend on earlier ones. For example, the view inner-joins PreFactorDetailStatus and several
 * procedures sort by RowId, so keep this order when adding steps.
 */
using System;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Reads and writes no fields; all of its effect is in the database. Several objects are
        /// first created with a minimal body and then altered, so the ALTER has an object to change
        /// on a database that lacked it. Where the object already exists, the CREATE is the step
        /// that fails.
        /// </summary>
        private void PreFactorDetail()
        {
            // Reused for every command text; it only ever holds the statement about to be sent.
            string Str;
            #region Change PreFactorDetail Field Size
            // decimal(20, 8) allows 12 digits before the point and 8 after, so
            // 123456789012.12345678 fits. UnitPrice at (25, 8) allows 17 integer digits. These
            // sizes match the @Quantity, @AwardAmount and @UnitPrice parameters of
            // usp_PreFactorDetailInsert.
            Str = @"ALTER TABLE PreFactorDetail ALTER COLUMN Quantity decimal(20, 8) NULL
                    ALTER TABLE PreFactorDetail ALTER COLUMN SecUnitQuantity decimal(20, 8) NULL
                    ALTER TABLE PreFactorDetail ALTER COLUMN UnitPrice decimal(25, 8) NULL";
            ExecuteCommand(Str);
            Str = "ALTER TABLE PreFactorDetail ALTER COLUMN UnitPrice decimal(25, 8) NULL";
            ExecuteCommand(Str);
            // The ADD and the widening ALTER are separate commands. A table that already has
            // Descript still gets it widened to nvarchar(500), the size of the @Descript insert
            // parameter.
            Str = "ALTER TABLE PreFactorDetail ADD Descript nvarchar(100) NULL";
            ExecuteCommand(Str);
            Str = "ALTER TABLE PreFactorDetail ALTER COLUMN Descript nvarchar(500) NULL";
            ExecuteCommand(Str);
            #endregion

            #region  Change Index & Primary Key
            // SQL Server refuses to drop a column that a constraint still references, so the
            // foreign key has to go before the column drop below.
            Str = "ALTER TABLE dbo.PreFactorDetail DROP CONSTRAINT FK_PreFactorDetail_PreFactorMaster";
            ExecuteCommand(Str);
            // After this, the G-prefixed columns GPreFactorMasterID, GKalaID and GKalaSecUnitID
            // are the ones that every statement below joins and filters on.
            Str = "ALTER TABLE dbo.PreFactorDetail DROP COLUMN PreFactorMasterID, KalaID, KalaSecUnitID";
            ExecuteCommand(Str);
            // A table can have only one primary key, so the old one is dropped before the
            // clustered key is rebuilt on GPreFactorDetailID. The rebuild fails if any
            // GPreFactorDetailID is null or repeated.
            Str = "ALTER TABLE dbo.PreFactorDetail DROP CONSTRAINT PK_PreFactorDetail";
            ExecuteCommand(Str);
            Str = @"ALTER TABLE dbo.PreFactorDetail ADD CONSTRAINT
	PK_PreFactorDetail PRIMARY KEY CLUSTERED 
	(
	GPreFactorDetailID
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(Str);
            // One master cannot hold two lines with the same GKalaID and the same Descript. Two
            // lines for one item must differ in Descript. A unique index treats NULLs as equal, so
            // two NULL descriptions also clash. Creating the index fails while such rows exist.
            Str = @"CREATE UNIQUE NONCLUSTERED INDEX IX_PreFactorDetail ON dbo.PreFactorDetail
	(
	GPreFactorMasterID,
	GKalaID,
	Descript
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(Str);
            #endregion

            // Both columns are nullable, so existing rows simply get NULL and no default
            // constraint is needed.
            Str = @"ALTER TABLE dbo.PreFactorDetail ADD
        	                         SefareshNo nvarchar(50) NULL,
        	                         RadyabiNo nvarchar(50) NULL";
            ExecuteCommand(Str);

            // The view joins GAwardKalaID to View_KalaService a second time, as AwKl, to show the
            // award item's number, name and unit.
            Str = @"ALTER TABLE dbo.PreFactorDetail ADD
        	                    GAwardKalaID uniqueidentifier NULL,
        	                    AwardAmount decimal(20, 8) NULL";
            ExecuteCommand(Str);

            // Restated as its own command so that a table where AwardAmount already existed is
            // also brought to decimal(20, 8).
            Str = "ALTER TABLE PreFactorDetail ALTER COLUMN AwardAmount decimal(20, 8)";
            ExecuteCommand(Str);

            // Adding a NOT NULL column with a default fills every existing row with that default,
            // so all current lines get CanChangeUnitPrice = 1.
            Str = "ALTER TABLE dbo.PreFactorDetail ADD CanChangeUnitPrice bit NOT NULL CONSTRAINT DF_PreFactorDetail_CanChangeUnitPrice DEFAULT 1";
            ExecuteCommand(Str);

            // Left nullable here and filled from the master row by the UPDATE below.
            Str = "ALTER TABLE dbo.PreFactorDetail ADD GInvId uniqueidentifier NULL";
            ExecuteCommand(Str);

            // decimal(18, 0) keeps no fraction, so stored values are whole numbers. Existing rows
            // get 0.
            Str = "ALTER TABLE dbo.PreFactorDetail ADD PishDaryaftPrice decimal(18, 0) NOT NULL CONSTRAINT DF_PreFactorDetail_PishDaryaftPrice DEFAULT 0";
            ExecuteCommand(Str);

            // Copies the master's GInvID into lines that have none. A null on the master becomes
            // the GUID written in the ISNULL, so the WHERE clause will not pick that line up again
            // on a later run. Lines with no matching master row are left untouched by the inner
            // join.
            Str = @"UPDATE dbo.PreFactorDetail SET GInvID = ISNULL(dbo.PreFactorMaster.GInvID, '00000000-0000-0000-0000-000000000000')
FROM   dbo.PreFactorDetail INNER JOIN dbo.PreFactorMaster ON dbo.PreFactorDetail.GPreFactorMasterID = dbo.PreFactorMaster.GPreFactorMasterID
WHERE dbo.PreFactorDetail.GInvId IS NULL";
            ExecuteCommand(Str);

            Str = @"UPDATE PrefactorDetail SET Descript = PreFactorDetailID
FROM PrefactorDetail INNER JOIN (
	SELECT GPreFactorMasterID, GKalaID, Descript
	FROM PrefactorDetail
	GROUP BY GPreFactorMasterID, GKalaID, Descript
	HAVING COUNT(*) > 1) AS PFD ON PrefactorDetail.GPreFactorMasterID = PFD.GPreFactorMasterID
		AND PrefactorDetail.GKalaID = PFD.GKalaID
		AND (PrefactorDetail.Descript = PFD.Descript OR (PrefactorDetail.Descript IS NULL AND PFD.Descript IS NULL))";
            ExecuteCommand(Str);

            // Same column set as IX_PreFactorDetail. Adding the constraint fails while duplicates
            // remain, which is why the rewrite above must run first.
            Str = @"ALTER TABLE PrefactorDetail ADD CONSTRAINT UPF UNIQUE(GPreFactorMasterID, GKalaID, Descript)";
            ExecuteCommand(Str);
            #region New Columns

            // All four are nullable references. The view joins them with LEFT OUTER JOIN, so a
            // NULL only leaves the looked-up code and name columns empty and never drops the line.
            Str = @"ALTER TABLE dbo.PreFactorDetail ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
	CenterProjectId2 uniqueidentifier NULL,
	MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(Str);

            // Nullable in the table, while usp_PreFactorDetailInsert defaults the parameter to an
            // empty string.
            Str = "ALTER TABLE dbo.PreFactorDetail ADD ManagerDesc nvarchar(300) NULL";
            ExecuteCommand(Str);

            // Works like CanChangeUnitPrice: existing rows receive 1 through the default.
            Str = "ALTER TABLE dbo.PreFactorDetail ADD CanChangeAward bit NOT NULL CONSTRAINT DF_PreFactorDetail_CanChangeAward DEFAULT 1";
            ExecuteCommand(Str);

            // Every existing line starts at status code 1. The view and
            // usp_PreFactorDetailSelectAllWithKalaGroup inner-join PreFactorDetailStatus on this
            // code. A line whose code has no row in that table disappears from both.
            Str = @"ALTER TABLE dbo.PreFactorDetail ADD
	PreFactorDetailStatusCode int NOT NULL CONSTRAINT DF_PreFactorDetail_PreFactorDetailStatusCode DEFAULT 1,
	OkBy uniqueidentifier NULL,
	OkDate nvarchar(50) NULL,
	OkDesc nvarchar(250) NULL";
            ExecuteCommand(Str);

            // The code is the primary key, so inserting the same code twice fails.
            Str = @"CREATE TABLE [dbo].[PreFactorDetailStatus](
	[PreFactorDetailStatusCode] [int] NOT NULL,
	[PreFactorDetailStatusName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_PreFactorDetailStatus] PRIMARY KEY CLUSTERED 
(
	[PreFactorDetailStatusCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(Str);

            // Code 1 is the value that the column default and the @PreFactorDetailStatusCode
            // parameter default both use.
            Str = @"INSERT INTO [dbo].[PreFactorDetailStatus]([PreFactorDetailStatusCode], [PreFactorDetailStatusName]) VALUES (1, N'ثبت شده')";
            ExecuteCommand(Str);

            Str = @"INSERT INTO [dbo].[PreFactorDetailStatus]([PreFactorDetailStatusCode], [PreFactorDetailStatusName]) VALUES (2, N'تائید شده')";
            ExecuteCommand(Str);

            // Three inserts sent as one batch, for codes 3, 4 and 5.
            Str = @"INSERT INTO [dbo].[PreFactorDetailStatus]([PreFactorDetailStatusCode], [PreFactorDetailStatusName]) VALUES (3, N'درخواست فروش')
INSERT INTO [dbo].[PreFactorDetailStatus]([PreFactorDetailStatusCode], [PreFactorDetailStatusName]) VALUES (4, N'حواله انبار')
INSERT INTO [dbo].[PreFactorDetailStatus]([PreFactorDetailStatusCode], [PreFactorDetailStatusName]) VALUES (5, N'فاکتور فروش')";
            ExecuteCommand(Str);

            // Code 6 completes the set 1 to 6 that the status column can join to.
            Str = @"INSERT INTO [dbo].[PreFactorDetailStatus]([PreFactorDetailStatusCode], [PreFactorDetailStatusName]) VALUES (6, N'لغو شده')";
            ExecuteCommand(Str);

            // NOT NULL with a NEWID() default. Rows inserted without a value get a fresh GUID.
            Str = "ALTER TABLE dbo.PreFactorDetail ADD UniqueId uniqueidentifier NOT NULL CONSTRAINT DF_PreFactorDetail_UniqueId DEFAULT NEWID()";
            ExecuteCommand(Str);

            // NEWID() in an UPDATE is evaluated per row, so each line whose UniqueId is null or
            // equal to the compared literal gets its own new value.
            Str = "UPDATE dbo.PreFactorDetail SET UniqueId = NEWID() WHERE ISNULL(UniqueId, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'";
            ExecuteCommand(Str);

            // The two money columns are NOT NULL with default 0, so existing lines read 0 rate and
            // 0 price. The three Estelam fields are plain text columns.
            Str = @"ALTER TABLE dbo.PreFactorDetail ADD
	EstelamNo nvarchar(20) NULL,
	EstelamDate nvarchar(10) NULL,
	EstelamAnswerDate nvarchar(10) NULL,
	GCurrencyTypeID uniqueidentifier NULL,
	CurrencyRate money NOT NULL CONSTRAINT DF_PreFactorDetail_CurrencyRate DEFAULT 0,
	CurrencyPrice money NOT NULL CONSTRAINT DF_PreFactorDetail_CurrencyPrice DEFAULT 0";
            ExecuteCommand(Str);

            // Joined in the view to AttributeDetail to expose its code, value and four description
            // fields.
            Str = "ALTER TABLE dbo.PreFactorDetail ADD GAttributeDetailID uniqueidentifier NULL";
            ExecuteCommand(Str);

            // Must run before UnitPriceArz is dropped below, or the old per-line values would be
            // lost. It overwrites CurrencyPrice on every row.
            Str = "UPDATE dbo.PreFactorDetail SET CurrencyPrice = UnitPriceArz";
            ExecuteCommand(Str);

            // SQL Server refuses to drop a column that still has a default constraint bound to it,
            // so the constraint goes first.
            Str = "ALTER TABLE dbo.PreFactorDetail DROP CONSTRAINT DF_PreFactorDetail_UnitPriceArz";
            ExecuteCommand(Str);

            Str = "ALTER TABLE dbo.PreFactorDetail DROP COLUMN UnitPriceArz";
            ExecuteCommand(Str);

            // Date fields are stored as 10-character text, not a date type. PenaltyPrice has scale
            // 0, as has the insert parameter, so a passed fraction is rounded to a whole number.
            Str = @"ALTER TABLE dbo.PreFactorDetail ADD
	ReasonOkNokDesc nvarchar(250) NULL,
	FaniExpireDate nvarchar(10) NULL,
	MaliExpireDate nvarchar(10) NULL,
	MohlatTahvilDate nvarchar(10) NULL,
	MainTahvilDate nvarchar(10) NULL,
	PenaltyPercent decimal(18, 8) NULL,
	PenaltyPrice decimal(18, 0) NULL";
            ExecuteCommand(Str);

            // RowId 0 marks lines that have not been numbered. The UPDATE below only touches those
            // lines.
            Str = "ALTER TABLE dbo.PreFactorDetail ADD RowId int NOT NULL CONSTRAINT DF_PreFactorDetail_RowId DEFAULT 0";
            ExecuteCommand(Str);

            Str = @"UPDATE PreFactorDetail SET RowId = NewRowId
FROM PreFactorDetail INNER JOIN
	(SELECT GPreFactorDetailID, ROW_NUMBER() OVER (PARTITION BY GPreFactorMasterID ORDER BY PreFactorDetailID) AS NewRowId
	 FROM PreFactorDetail) AS PFD ON PFD.GPreFactorDetailID = PreFactorDetail.GPreFactorDetailID
WHERE RowId = 0";
            ExecuteCommand(Str);
            #endregion

            #region VIEW

            // A minimal body that exists only so the ALTER VIEW below has an object to change.
            Str = @"CREATE VIEW [dbo].[View_PreFactorDetail]
AS
SELECT * FROM PreFactorDetail";
            ExecuteCommand(Str);

            // Inner joins to the status table and View_KalaService mean a line whose item or
            // status code has no match is left out. All other joins are outer, so a missing
            // reference only yields NULL columns. The Inq subquery pairs each line with a sale
            // inquiry row by position: it follows the master's GSaleRequestMasterID to
            // View_SaleInQueryDetail and then matches RowId. A line with RowId 3 takes the names
            // of inquiry row 3. If several inquiry rows share that RowId, the line appears once
            // per match.
            Str = @"ALTER VIEW [dbo].[View_PreFactorDetail]
AS
SELECT Pfd.PreFactorDetailID, Pfd.GPreFactorDetailID, Pfd.GPreFactorMasterID, Kl.GroupID, Kl.GGroupID, Kl.SGroupID, Kl.Length, Kl.High, Kl.Width,
	Kl.Weight, Kl.HEIGHT, Pfd.Quantity, Pfd.GKalaID, Pfd.UnitPrice, Pfd.GKalaSecUnitID, Pfd.SecUnitQuantity, Pfd.CanChangeUnitPrice, Pfd.RowId,
	Pfd.SecUnitPrice, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.KalaDesc, Pfd.Descript, Pfd.SefareshNo, Kl.KalaDesc2, Kl.KalaDesc3, Kl.KalaDesc4, Kl.SCALE,
	Kl.FaniNo, Pfd.OtherCost, Pfd.RadyabiNo, Pfd.Discount, Su.SecUnitName, Su.SecUnitAmt, Su.MainUnitAmt, Pfd.GAwardKalaID, Pfd.AwardAmount,
	AwKl.KalaNo AS AwardKalaNo, AwKl.KalaName AS AwardKalaName, AwKl.vahed1 AS AwardVahed1, Kl.IranCode, Kl.KalaBatch, Kl.GroupCode, Kl.GroupName,
	Kl.PeygiriNo, Kl.MojodiCtrl, Kl.barCode, Kl.InvKalaTypeID, Kl.SerialForce, Kl.SerialPazir, Pfd.GInvId, Inv.INvCode, Inv.InvName, Sr.SaleRequestNo,
	Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, ManagerDesc, Vcp2.SubDetailCode AS VcpCode2,
	Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, Pfd.GSaleRequestID, Pfd.CenterProjectId1, Pfd.CenterProjectId2, Pfd.MasrafUnitId, Pfd.PishDaryaftPrice,
	Pfd.CanChangeAward, Pfd.PreFactorDetailStatusCode, Pfds.PreFactorDetailStatusName, Pfd.UniqueId, Pfd.EstelamNo, Pfd.EstelamDate, Pfd.EstelamAnswerDate,
    Pfd.GCurrencyTypeID, Cp.CurrencyTypeName, Pfd.CurrencyRate, Pfd.CurrencyPrice, Pfd.GAttributeDetailID, Atd.AttributeDetailCode, Atd.AttributeDetailValue,
    Atd.AttributeDetailDesc1, Atd.AttributeDetailDesc2, Atd.AttributeDetailDesc3, Atd.AttributeDetailDesc4, Pfd.OkBy, Pfd.OkDate, Pfd.OkDesc, Pfd.ReasonOkNokDesc,
	Pfd.FaniExpireDate, Pfd.MaliExpireDate, Pfd.MohlatTahvilDate, Pfd.MainTahvilDate, Pfd.PenaltyPercent, Pfd.PenaltyPrice, dbo.TUA_User.uName AS OkByName,
	Inqu_FaniNo, Inqu_KalaName, Inqu_KalaNo, Inqu_RowId, Inqu_vahed1, Inqu_PeygiriNo, Inqu_IranCode, Inqu_BarCode, Kl.BrandName, Kl.CountryName, Kl.VarietyName,
	Kl.ModelKalaName, Kl.GroupName AS KalaGroupName
FROM dbo.PreFactorDetail AS Pfd INNER JOIN
    dbo.PreFactorDetailStatus AS Pfds ON Pfd.PreFactorDetailStatusCode = Pfds.PreFactorDetailStatusCode INNER JOIN
    dbo.View_KalaService AS Kl ON Pfd.GKalaID = Kl.GKalaID LEFT OUTER JOIN
    dbo.View_KalaService AS AwKl ON Pfd.GAwardKalaID = AwKl.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS Su ON Pfd.GKalaSecUnitID = Su.GSecUnitID LEFT OUTER JOIN
	dbo.tblInv AS Inv ON Pfd.GInvId = Inv.GInvID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON Pfd.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON Pfd.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON Pfd.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON Pfd.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
    dbo.CurrencyType AS Cp ON Pfd.GCurrencyTypeID = Cp.GCurrencyTypeID LEFT OUTER JOIN
    dbo.AttributeDetail AS Atd ON Pfd.GAttributeDetailID = Atd.GAttributeDetailID LEFT OUTER JOIN
    dbo.TUA_User ON Pfd.OkBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
	(SELECT GPreFactorMasterID, Sqd.KalaNo AS Inqu_KalaNo, Sqd.KalaName AS Inqu_KalaName, Sqd.vahed1 AS Inqu_vahed1, Sqd.RowId AS Inqu_RowId,
        Sqd.FaniNo AS Inqu_FaniNo, Sqd.PeygiriNo AS Inqu_PeygiriNo, Sqd.IranCode AS Inqu_IranCode, Sqd.barCode AS Inqu_BarCode
	 FROM   dbo.PreFactorMaster AS pfm INNER JOIN dbo.View_SaleInQueryDetail AS Sqd
	 ON pfm.GSaleRequestMasterID = Sqd.GSaleInQueryMasterID) AS Inq ON pfd.GPreFactorMasterID = Inq.GPreFactorMasterID AND Pfd.RowId = Inq.Inqu_RowId";
            ExecuteCommand(Str);
            #endregion

            #region usp_PreFactorDetailSelectByPreFactorMasterID
            // Returns one master's lines from the view in RowId order, so it carries the view's
            // join rules, including the exclusion of lines with an unmatched item or status.
            Str = @"ALTER PROCEDURE [dbo].[usp_PreFactorDetailSelectByPreFactorMasterID]
(
    @GPreFactorMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[View_PreFactorDetail]
WHERE [GPreFactorMasterID] = @GPreFactorMasterID
ORDER BY RowId";
            ExecuteCommand(Str);

            // Adds the 26 TakmilDetail columns, renamed Takmili1 to Takmili26, by joining GOperID
            // to the line's GPreFactorDetailID. Lines without a TakmilDetail row still appear,
            // with those columns NULL.
            Str = @"CREATE PROCEDURE [dbo].[usp_PreFactorDetailSelectByPreFactorMasterIDPrint]
(
    @GPreFactorMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT PFD.*, TD.C0001 AS [Takmili1], TD.C0002 AS [Takmili2], TD.C0003 AS [Takmili3], TD.C0004 AS [Takmili4], TD.C0005 AS [Takmili5], TD.C0006 AS [Takmili6], TD.C0007 AS [Takmili7],
	TD.C0008 AS [Takmili8], TD.C0009 AS [Takmili9], TD.C0010 AS [Takmili10], TD.C0011 AS [Takmili11], TD.C0012 AS [Takmili12], TD.C0013 AS [Takmili13], TD.C0014 AS [Takmili14], TD.C0015 AS [Takmili15], TD.C0016 AS [Takmili16],
	TD.C0017 AS [Takmili17], TD.C0018 AS [Takmili18], TD.C0019 AS [Takmili19], TD.C0020 AS [Takmili20], TD.C0021 AS [Takmili21], TD.C0022 AS [Takmili22], TD.C0023 AS [Takmili23], TD.C0024 AS [Takmili24], TD.C0025 AS [Takmili25],
	TD.C0026 AS [Takmili26]
FROM [dbo].[View_PreFactorDetail] AS PFD LEFT OUTER JOIN
    dbo.TakmilDetail AS TD ON PFD.GPreFactorDetailID = TD.GOperID
WHERE [GPreFactorMasterID] = @GPreFactorMasterID
ORDER BY RowId";
            ExecuteCommand(Str);

            // Same body as the CREATE above. A database that already had this procedure is still
            // brought to the current definition.
            Str = @"ALTER PROCEDURE [dbo].[usp_PreFactorDetailSelectByPreFactorMasterIDPrint]
(
    @GPreFactorMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT PFD.*, TD.C0001 AS [Takmili1], TD.C0002 AS [Takmili2], TD.C0003 AS [Takmili3], TD.C0004 AS [Takmili4], TD.C0005 AS [Takmili5], TD.C0006 AS [Takmili6], TD.C0007 AS [Takmili7],
	TD.C0008 AS [Takmili8], TD.C0009 AS [Takmili9], TD.C0010 AS [Takmili10], TD.C0011 AS [Takmili11], TD.C0012 AS [Takmili12], TD.C0013 AS [Takmili13], TD.C0014 AS [Takmili14], TD.C0015 AS [Takmili15], TD.C0016 AS [Takmili16],
	TD.C0017 AS [Takmili17], TD.C0018 AS [Takmili18], TD.C0019 AS [Takmili19], TD.C0020 AS [Takmili20], TD.C0021 AS [Takmili21], TD.C0022 AS [Takmili22], TD.C0023 AS [Takmili23], TD.C0024 AS [Takmili24], TD.C0025 AS [Takmili25],
	TD.C0026 AS [Takmili26]
FROM [dbo].[View_PreFactorDetail] AS PFD LEFT OUTER JOIN
    dbo.TakmilDetail AS TD ON PFD.GPreFactorDetailID = TD.GOperID
WHERE [GPreFactorMasterID] = @GPreFactorMasterID
ORDER BY RowId";
            ExecuteCommand(Str);
            #endregion

            #region usp_PreFactorDetailSelectServiceByPreFactorMasterID
            // Filters the view to lines whose item has GroupID 0. Unlike the other selects, it
            // orders by PreFactorDetailID rather than RowId.
            Str = @"CREATE PROCEDURE [dbo].[usp_PreFactorDetailSelectServiceByPreFactorMasterID]
(
    @GPreFactorMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[View_PreFactorDetail]
WHERE GroupID = 0 AND [GPreFactorMasterID] = @GPreFactorMasterID
ORDER BY PreFactorDetailID";
            ExecuteCommand(Str);
            #endregion

            #region usp_PreFactorDetailSelectByKasriMojodi
            // Placeholder body so the ALTER below has a procedure to change.
            Str = @"CREATE PROCEDURE [dbo].[usp_PreFactorDetailSelectByKasriMojodi]
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[View_PreFactorDetail]";
            ExecuteCommand(Str);

            // First totals Varede minus Sadere per item in #SndKala, only for the master's items,
            // the given FinancialYear and OperDate up to @PreFactorDate. The date values are
            // compared as text, so they order correctly only in one fixed-width format. A line is
            // returned when balance minus Quantity minus AwardAmount is at most 0, and an item
            // with no movement counts as balance 0. Example: balance 10, quantity 8, award 2 gives
            // 0 and is returned; quantity 5 gives 3 and is not. A NULL AwardAmount counts as 0.
            Str = @"ALTER PROCEDURE [dbo].[usp_PreFactorDetailSelectByKasriMojodi]
(
	@GPreFactorMasterID uniqueidentifier,
    @PreFactorDate nvarchar(10),
    @FinancialYear int
)
AS
SET NOCOUNT ON
BEGIN
	SELECT GKalaId, SUM(Varede) - SUM(Sadere) AS Mojodi
	INTO #SndKala
	FROM View_SanadKala
	WHERE FinancialYear = @FinancialYear AND OperDate <= @PreFactorDate
		AND GKalaID IN (SELECT GKalaID FROM PreFactorDetail WHERE GPreFactorMasterID = @GPreFactorMasterID)
	GROUP BY GKalaId
	SELECT Pfd.*
	FROM [dbo].[View_PreFactorDetail] AS Pfd LEFT OUTER JOIN #SndKala ON Pfd.GKalaID = #SndKala.GKalaID
	WHERE [GPreFactorMasterID] = @GPreFactorMasterID
		AND (ISNULL(#SndKala.Mojodi, 0) - Pfd.Quantity - ISNULL(Pfd.AwardAmount, 0) <= 0)
	ORDER BY PreFactorDetailID
	DROP TABLE #SndKala
END";
            ExecuteCommand(Str);
            #endregion

            #region usp_PreFactorDetailSelectAllByKalaGroup
            // Placeholder body so the ALTER below has a procedure to change.
            Str = @"CREATE PROCEDURE [dbo].[usp_PreFactorDetailSelectAllByKalaGroup]
(
    @GPreFactorMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT *
FROM  dbo.PreFactorDetail
WHERE [GPreFactorMasterID] = @GPreFactorMasterID";
            ExecuteCommand(Str);

            // The first half collapses lines of items with KalaGroup 1 into one row per group,
            // showing GroupCode and GroupName as KalaNo and KalaName. Rows merge only when
            // UnitPrice, unit, Descript and award item also agree. Example: two lines in one group
            // at UnitPrice 100 with quantities 2 and 3 become one row with Quantity 5. The second
            // half lists KalaGroup 0 lines one by one. Items with any other KalaGroup value, or
            // NULL, appear in neither half.
            Str = @"ALTER PROCEDURE [dbo].[usp_PreFactorDetailSelectAllByKalaGroup]
(
    @GPreFactorMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT pfd.GPreFactorMasterID, SUM(pfd.Quantity) AS Quantity, pfd.UnitPrice, SUM(pfd.SecUnitQuantity) AS SecUnitQuantity,
	KalaS.GroupCode AS KalaNo, KalaS.GroupName AS KalaName, KalaS.vahed1, SUM(pfd.OtherCost) AS OtherCost, SUM(pfd.Discount) AS Discount,
	KalaS.GGroupID, KalaS.GroupID, SecUnitName, pfd.Descript, SUM(pfd.AwardAmount) AS AwardAmount, Kala.KalaNo AS AwardKalaNo,
	Kala.KalaName AS AwardKalaName, Kala.vahed1 AS AwardVahed1
FROM  dbo.PreFactorDetail AS Pfd INNER JOIN
    dbo.View_KalaService AS KalaS ON pfd.GKalaID = KalaS.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON pfd.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
    dbo.View_KalaService AS Kala ON pfd.GAwardKalaID = Kala.GKalaID
WHERE KalaS.KalaGroup = 1
GROUP BY pfd.GPreFactorMasterID, pfd.UnitPrice, KalaS.GroupCode, KalaS.GroupName, KalaS.vahed1,
	KalaS.GGroupID, KalaS.GroupID, SecUnitName, pfd.Descript, Kala.KalaNo, Kala.KalaName, Kala.vahed1
HAVING pfd.GPreFactorMasterID = @GPreFactorMasterID
UNION ALL
SELECT pfd.GPreFactorMasterID, pfd.Quantity, pfd.UnitPrice, pfd.SecUnitQuantity, KalaS.KalaNo, KalaS.KalaName, KalaS.vahed1,
	pfd.OtherCost, pfd.Discount, KalaS.GGroupID, KalaS.GroupID, SecUnitName, pfd.Descript, pfd.AwardAmount, Kala.KalaNo AS AwardKalaNo,
	Kala.KalaName AS AwardKalaName, Kala.vahed1 AS AwardVahed1
FROM  dbo.PreFactorDetail AS Pfd INNER JOIN
    dbo.View_KalaService AS KalaS ON pfd.GKalaID = KalaS.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON pfd.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
    dbo.View_KalaService AS Kala ON pfd.GAwardKalaID = Kala.GKalaID
WHERE KalaS.KalaGroup = 0 AND pfd.GPreFactorMasterID = @GPreFactorMasterID";
            ExecuteCommand(Str);
            #endregion

            #region usp_PreFactorDetailSelectAllWithKalaGroup
            // Placeholder body so the ALTER below has a procedure to change.
            Str = @"CREATE PROCEDURE [dbo].[usp_PreFactorDetailSelectAllWithKalaGroup]
(
    @GPreFactorMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT *
FROM  dbo.PreFactorDetail
WHERE [GPreFactorMasterID] = @GPreFactorMasterID";
            ExecuteCommand(Str);

            // Inside the subquery, RowNumber is DENSE_RANK over GroupCode and Row2 numbers lines
            // within a group by KalaNo, both computed only over this master's lines. Only a
            // group's first row keeps RowNumber, GroupCode and GroupName. Example: group A with
            // two lines and group B with one give RowNumber 1, 0, 2. QFPrice is Quantity times
            // UnitPrice, and TotalPrice adds OtherCost and subtracts Discount. DiscountPercent
            // returns 0 when that product is 0 to avoid dividing by zero. For instance, 4 × 250 =
            // 1000 with Discount 50 gives 5. TakmilDetail columns C0001 to C0026 are joined by
            // GOperID under their own names.
            Str = @"ALTER PROCEDURE [dbo].[usp_PreFactorDetailSelectAllWithKalaGroup]
(
    @GPreFactorMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT RowId, CASE Row2 WHEN 1 THEN RowNumber ELSE 0 END AS RowNumber, Row2, CASE Row2 WHEN 1 THEN GroupCode ELSE N'' END AS GroupCode,
	CASE Row2 WHEN 1 THEN GroupName ELSE N'' END AS GroupName, PreFactorDetailID, GPreFactorDetailID, GPreFactorMasterID, Quantity,
	GKalaID, UnitPrice, Quantity * UnitPrice AS QFPrice, GKalaSecUnitID, SecUnitQuantity, CanChangeUnitPrice, RadyabiNo, SefareshNo,
	Quantity * UnitPrice + OtherCost - Discount AS TotalPrice,SecUnitPrice, KalaNo, KalaName, vahed1, KalaDesc, Descript, KalaDesc2,
	KalaDesc3, KalaDesc4, SCALE, FaniNo, OtherCost, Discount, SecUnitName, SecUnitAmt, MainUnitAmt, GAwardKalaID, AwardAmount, AwardKalaNo,
	AwardKalaName, AwardVahed1, IranCode, KalaBatch, PeygiriNo, MojodiCtrl, barCode, InvKalaTypeID, SerialForce, SerialPazir, GInvId,
	INvCode, InvName, SaleRequestNo, SaleReqCustName, MasrafUnitCode, VcpCode1, VcpName1, VcpCode2, VcpName2, MasrafUnitName,
	CenterProjectId1, CenterProjectId2, MasrafUnitId, GSaleRequestID, PishDaryaftPrice, CanChangeAward, Inq_FaniNo, Inq_KalaName, Inq_KalaNo,
	Inq_RowId, Inq_vahed1, GroupID, GGroupID, SGroupID, Length, High, Width, Weight, HEIGHT, ManagerDesc, PreFactorDetailStatusCode,
	PreFactorDetailStatusName, UniqueId, EstelamNo, EstelamDate, EstelamAnswerDate, GCurrencyTypeID, CurrencyTypeName, CurrencyRate,
	CurrencyPrice, GAttributeDetailID, AttributeDetailCode, AttributeDetailValue, AttributeDetailDesc1, AttributeDetailDesc2, AttributeDetailDesc3,
	AttributeDetailDesc4, OkBy, OkDate, OkDesc, ReasonOkNokDesc, FaniExpireDate, MaliExpireDate, MohlatTahvilDate, MainTahvilDate, PenaltyPercent,
	PenaltyPrice, OkByName, CASE (Quantity * UnitPrice) WHEN 0 THEN 0 ELSE 100 * Discount / (Quantity * UnitPrice) END AS DiscountPercent,
	CAST(N'' AS nvarchar(50)) AS MTK, [C0001], [C0002], [C0003], [C0004], [C0005], [C0006], [C0007], [C0008], [C0009], [C0010], [C0011], [C0012],
	[C0013], [C0014], [C0015], [C0016], [C0017], [C0018], [C0019], [C0020], [C0021], [C0022], [C0023], [C0024], [C0025], [C0026]
FROM (SELECT DENSE_RANK() OVER (ORDER BY Kl.GroupCode) AS RowNumber, ROW_NUMBER() OVER (PARTITION BY Kl.GroupCode ORDER BY Kl.KalaNo) AS Row2,
		Pfd.PreFactorDetailID, Pfd.GPreFactorDetailID, Pfd.GPreFactorMasterID, Kl.GroupID, Kl.GGroupID, Kl.SGroupID, Kl.Length, Kl.High, Kl.Width,
		Kl.Weight, Kl.HEIGHT, Pfd.Quantity, Pfd.GKalaID, Pfd.UnitPrice, Pfd.GKalaSecUnitID, Pfd.SecUnitQuantity, Pfd.CanChangeUnitPrice, Pfd.RowId,
		Pfd.SecUnitPrice, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.KalaDesc, Pfd.Descript, Pfd.SefareshNo, Kl.KalaDesc2, Kl.KalaDesc3, Kl.KalaDesc4, Kl.SCALE,
		Kl.FaniNo, Pfd.OtherCost, Pfd.RadyabiNo, Pfd.Discount, Su.SecUnitName, Su.SecUnitAmt, Su.MainUnitAmt, Pfd.GAwardKalaID, Pfd.AwardAmount,
		AwKl.KalaNo AS AwardKalaNo, AwKl.KalaName AS AwardKalaName, AwKl.vahed1 AS AwardVahed1, Kl.IranCode, Kl.KalaBatch, Kl.GroupCode, Kl.GroupName,
		Kl.PeygiriNo, Kl.MojodiCtrl, Kl.barCode, Kl.InvKalaTypeID, Kl.SerialForce, Kl.SerialPazir, Pfd.GInvId, Inv.INvCode, Inv.InvName, Sr.SaleRequestNo,
		Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, ManagerDesc, Vcp2.SubDetailCode AS VcpCode2,
		Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, Pfd.GSaleRequestID, Pfd.CenterProjectId1, Pfd.CenterProjectId2, Pfd.MasrafUnitId, Pfd.PishDaryaftPrice,
		Pfd.CanChangeAward, Pfd.PreFactorDetailStatusCode, Pfds.PreFactorDetailStatusName, Pfd.UniqueId, Pfd.EstelamNo, Pfd.EstelamDate, Pfd.EstelamAnswerDate,
		Pfd.GCurrencyTypeID, Cp.CurrencyTypeName, Pfd.CurrencyRate, Pfd.CurrencyPrice, Pfd.GAttributeDetailID, Atd.AttributeDetailCode, Atd.AttributeDetailValue,
		Atd.AttributeDetailDesc1, Atd.AttributeDetailDesc2, Atd.AttributeDetailDesc3, Atd.AttributeDetailDesc4, Pfd.OkBy, Pfd.OkDate, Pfd.OkDesc, Pfd.ReasonOkNokDesc,
		Pfd.FaniExpireDate, Pfd.MaliExpireDate, Pfd.MohlatTahvilDate, Pfd.MainTahvilDate, Pfd.PenaltyPercent, Pfd.PenaltyPrice, dbo.TUA_User.uName AS OkByName,
		Inq_FaniNo, Inq_KalaName, Inq_KalaNo, Inq_RowId, Inq_vahed1
	FROM dbo.PreFactorDetail AS Pfd INNER JOIN
    dbo.PreFactorDetailStatus AS Pfds ON Pfd.PreFactorDetailStatusCode = Pfds.PreFactorDetailStatusCode INNER JOIN
    dbo.View_KalaService AS Kl ON Pfd.GKalaID = Kl.GKalaID LEFT OUTER JOIN
    dbo.View_KalaService AS AwKl ON Pfd.GAwardKalaID = AwKl.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS Su ON Pfd.GKalaSecUnitID = Su.GSecUnitID LEFT OUTER JOIN
	dbo.tblInv AS Inv ON Pfd.GInvId = Inv.GInvID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON Pfd.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON Pfd.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON Pfd.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON Pfd.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
    dbo.CurrencyType AS Cp ON Pfd.GCurrencyTypeID = Cp.GCurrencyTypeID LEFT OUTER JOIN
    dbo.AttributeDetail AS Atd ON Pfd.GAttributeDetailID = Atd.GAttributeDetailID LEFT OUTER JOIN
    dbo.TUA_User ON Pfd.OkBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
		(SELECT GPreFactorMasterID, Sqd.KalaNo AS Inq_KalaNo, Sqd.KalaName AS Inq_KalaName, Sqd.vahed1 AS Inq_vahed1, Sqd.RowId AS Inq_RowId, Sqd.FaniNo AS Inq_FaniNo
		 FROM   dbo.PreFactorMaster AS pfm INNER JOIN dbo.View_SaleInQueryDetail AS Sqd ON pfm.GSaleRequestMasterID = Sqd.GSaleInQueryMasterID
		 WHERE [GPreFactorMasterID] = @GPreFactorMasterID) AS Inqu ON pfd.GPreFactorMasterID = Inqu.GPreFactorMasterID AND Pfd.RowId = Inqu.Inq_RowId
	WHERE Pfd.[GPreFactorMasterID] = @GPreFactorMasterID) AS bdd LEFT OUTER JOIN
	TakmilDetail AS TD ON bdd.GPreFactorDetailID = TD.GOperID";
            ExecuteCommand(Str);
            #endregion

            #region usp_PreFactorDetailInsert
            // The caller supplies RowId and UniqueId; the procedure creates GPreFactorDetailID
            // with NEWID() and returns it as a one-row result set named GPreFactorDetailID.
            // Parameters after @GInvId have defaults, so callers may omit them; the status
            // defaults to 1. A second line with the same master, item and Descript is rejected by
            // the unique index and the UPF constraint.
            Str = @"ALTER PROCEDURE [dbo].[usp_PreFactorDetailInsert]
(
    @GPreFactorMasterID uniqueidentifier,
    @UniqueId uniqueidentifier,
    @RowId int,
    @GKalaID uniqueidentifier,
    @Quantity decimal(20, 8),
    @UnitPrice decimal(25, 8),
    @GKalaSecUnitID uniqueidentifier,
    @SecUnitQuantity decimal(20, 8),
    @SecUnitPrice decimal(18, 0),
    @OtherCost decimal(18, 0),
    @Discount decimal(18, 0),
    @GCompanyID uniqueidentifier,
    @Descript nvarchar(500),
    @SefareshNo nvarchar(50),
    @RadyabiNo nvarchar(50),
    @GAwardKalaID uniqueidentifier,
    @AwardAmount decimal(20, 8),
    @CanChangeUnitPrice bit,
    @GInvId uniqueidentifier,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL,
    @ManagerDesc nvarchar(300) = '',
    @PishDaryaftPrice decimal(18, 0) = 0,
    @CanChangeAward bit = 1,
    @PreFactorDetailStatusCode int = 1,
    @EstelamNo nvarchar(20) = '',
	@EstelamDate nvarchar(10) = '',
	@EstelamAnswerDate nvarchar(10) = '',
	@GCurrencyTypeID uniqueidentifier = NULL,
	@CurrencyRate money = 0,
	@CurrencyPrice money = 0,
    @GAttributeDetailID uniqueidentifier = NULL,
	@OkBy uniqueidentifier = NULL,
	@OkDate nvarchar(50) = '',
	@OkDesc nvarchar(250) = '',
	@ReasonOkNokDesc nvarchar(250) = '',
	@FaniExpireDate nvarchar(10) = '',
	@MaliExpireDate nvarchar(10) = '',
	@MohlatTahvilDate nvarchar(10) = '',
	@MainTahvilDate nvarchar(10) = '',
	@PenaltyPercent decimal(18, 8) = 0,
	@PenaltyPrice decimal(18, 0) = 0
)
AS
SET NOCOUNT ON
DECLARE @GPreFactorDetailID uniqueidentifier
SET @GPreFactorDetailID = NEWID()
INSERT INTO [PreFactorDetail] (
    [GPreFactorDetailID],
    [GPreFactorMasterID],
    [UniqueId],
    [RowId],
    [GKalaID],
    [Quantity],
    [UnitPrice],
    [GKalaSecUnitID],
    [SecUnitQuantity],
    [SecUnitPrice],
    [OtherCost],
    [Discount],
    [GCompanyID],
    [Descript] ,
    [SefareshNo],
    [RadyabiNo],
    [GAwardKalaID],
    [AwardAmount],
    [CanChangeUnitPrice],
    [GInvId],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId],
    [ManagerDesc],
    [PishDaryaftPrice],
    [CanChangeAward],
    [PreFactorDetailStatusCode],
    [EstelamNo],
	[EstelamDate],
	[EstelamAnswerDate],
	[GCurrencyTypeID],
	[CurrencyRate],
	[CurrencyPrice],
    [GAttributeDetailID],
    [OkBy],
    [OkDate],
    [OkDesc],
    [ReasonOkNokDesc],
    [FaniExpireDate],
    [MaliExpireDate],
    [MohlatTahvilDate],
    [MainTahvilDate],
    [PenaltyPercent],
    [PenaltyPrice]
) VALUES (
    @GPreFactorDetailID,
    @GPreFactorMasterID,
    @UniqueId,
    @RowId,
    @GKalaID,
    @Quantity,
    @UnitPrice,
    @GKalaSecUnitID,
    @SecUnitQuantity,
    @SecUnitPrice,
    @OtherCost,
    @Discount,
    @GCompanyID,
    @Descript,
    @SefareshNo,
    @RadyabiNo,
    @GAwardKalaID,
    @AwardAmount,
    @CanChangeUnitPrice,
    @GInvId,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId,
    @ManagerDesc,
    @PishDaryaftPrice,
    @CanChangeAward,
    @PreFactorDetailStatusCode,
    @EstelamNo,
	@EstelamDate,
	@EstelamAnswerDate,
	@GCurrencyTypeID,
	@CurrencyRate,
	@CurrencyPrice,
    @GAttributeDetailID,
    @OkBy,
    @OkDate,
    @OkDesc,
    @ReasonOkNokDesc,
    @FaniExpireDate,
    @MaliExpireDate,
    @MohlatTahvilDate,
    @MainTahvilDate,
    @PenaltyPercent,
    @PenaltyPrice
)
SELECT @GPreFactorDetailID AS GPreFactorDetailID";
            ExecuteCommand(Str);
            #endregion
        }
    }
}
