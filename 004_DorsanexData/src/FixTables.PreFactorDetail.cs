/*
 * Brings the PreFactorDetail table and the objects built on it to one schema by sending a fixed,
 * ordered series of T-SQL batches through ExecuteCommand. The order of the steps matters. Column
 * type changes, dropped columns and the rebuilt keys come first. Each data backfill runs after the
 * column it fills. The PreFactorDetailStatus table and its rows are made before
 * View_PreFactorDetail, which inner-joins to it. The view is defined before the procedures that
 * select from it, and the insert procedure comes last because it names nearly every added column.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Takes no input and returns nothing; its only effect is on the database reached through
        /// ExecuteCommand. Many steps ADD or CREATE objects with no existence check, and several
        /// ALTER an object created in the step just before. Reordering the calls can therefore make
        /// a step name a column, constraint or procedure that does not exist yet.
        /// </summary>
        private void PreFactorDetail()
        {
            // Three ALTER COLUMN statements in one batch widen the numeric columns and make all
            // three NULL-able. Quantity and SecUnitQuantity become decimal(20, 8), which holds 12
            // digits before the point and 8 after. UnitPrice becomes decimal(25, 8), which holds
            // 17 before and 8 after.
            string sql = @"ALTER TABLE PreFactorDetail ALTER COLUMN Quantity decimal(20, 8) NULL
                    ALTER TABLE PreFactorDetail ALTER COLUMN SecUnitQuantity decimal(20, 8) NULL
                    ALTER TABLE PreFactorDetail ALTER COLUMN UnitPrice decimal(25, 8) NULL";

            this.ExecuteCommand(sql);

            sql = @"ALTER TABLE PreFactorDetail ALTER COLUMN UnitPrice decimal(25, 8) NULL";

            this.ExecuteCommand(sql);

            // Descript is added at nvarchar(100), and the next step widens it to nvarchar(500).
            // That wider size matches the @Descript nvarchar(500) parameter of the insert
            // procedure at the end.
            sql = @"ALTER TABLE PreFactorDetail ADD Descript nvarchar(100) NULL";

            this.ExecuteCommand(sql);

            sql = @"ALTER TABLE PreFactorDetail ALTER COLUMN Descript nvarchar(500) NULL";

            this.ExecuteCommand(sql);

            // The foreign key to PreFactorMaster has to go before the next step drops
            // PreFactorMasterID, because SQL Server will not drop a column that a constraint still
            // references.
            sql = @"ALTER TABLE dbo.PreFactorDetail DROP CONSTRAINT FK_PreFactorDetail_PreFactorMaster";

            this.ExecuteCommand(sql);

            // From here on, rows link to their master, item and secondary unit only through
            // GPreFactorMasterID, GKalaID and GKalaSecUnitID. Those are the columns the view and
            // procedures below join on.
            sql = @"ALTER TABLE dbo.PreFactorDetail DROP COLUMN PreFactorMasterID, KalaID, KalaSecUnitID";

            this.ExecuteCommand(sql);

            // A table can have only one primary key, so PK_PreFactorDetail is dropped here and
            // rebuilt on GPreFactorDetailID in the next step.
            sql = @"ALTER TABLE dbo.PreFactorDetail DROP CONSTRAINT PK_PreFactorDetail";

            this.ExecuteCommand(sql);

            // Makes GPreFactorDetailID the clustered primary key; the insert procedure fills it
            // with NEWID(). Adding the key fails if that column still holds NULLs or duplicate
            // values.
            sql =
                @"ALTER TABLE dbo.PreFactorDetail ADD CONSTRAINT
	PK_PreFactorDetail PRIMARY KEY CLUSTERED 
	(
	GPreFactorDetailID
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";

            this.ExecuteCommand(sql);

            // Allows at most one row per master, item and Descript. A unique index in SQL Server
            // treats NULLs as equal, so two rows with the same master and item and a NULL Descript
            // also collide. With IGNORE_DUP_KEY OFF, an insert that breaks the rule fails instead
            // of being skipped.
            sql =
                @"CREATE UNIQUE NONCLUSTERED INDEX IX_PreFactorDetail ON dbo.PreFactorDetail
	(
	GPreFactorMasterID,
	GKalaID,
	Descript
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";

            this.ExecuteCommand(sql);

            sql =
                @"ALTER TABLE dbo.PreFactorDetail ADD
        	                         SefareshNo nvarchar(50) NULL,
        	                         RadyabiNo nvarchar(50) NULL";

            this.ExecuteCommand(sql);

            // GAwardKalaID points at a second item, which the view reads through its AwKl join.
            // AwardAmount uses the same decimal(20, 8) scale as Quantity, and the stock check in
            // usp_PreFactorDetailSelectByKasriMojodi subtracts it alongside Quantity.
            sql =
                @"ALTER TABLE dbo.PreFactorDetail ADD
        	                    GAwardKalaID uniqueidentifier NULL,
        	                    AwardAmount decimal(20, 8) NULL";

            this.ExecuteCommand(sql);

            // No NULL or NOT NULL is given here. SQL Server therefore takes the column's
            // nullability from the session's ANSI null default setting.
            sql = @"ALTER TABLE PreFactorDetail ALTER COLUMN AwardAmount decimal(20, 8)";

            this.ExecuteCommand(sql);

            // A NOT NULL column added to a table that already has rows needs a default. The named
            // default fills every existing row with 1, and inserts that omit the column also get
            // 1.
            sql =
                @"ALTER TABLE dbo.PreFactorDetail ADD CanChangeUnitPrice bit NOT NULL CONSTRAINT DF_PreFactorDetail_CanChangeUnitPrice DEFAULT 1";

            this.ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.PreFactorDetail ADD GInvId uniqueidentifier NULL";

            this.ExecuteCommand(sql);

            // decimal(18, 0) stores whole numbers only, so a value such as 12.5 is rounded on
            // store. Existing rows get 0 from the named default.
            sql =
                @"ALTER TABLE dbo.PreFactorDetail ADD PishDaryaftPrice decimal(18, 0) NOT NULL CONSTRAINT DF_PreFactorDetail_PishDaryaftPrice DEFAULT 0";

            this.ExecuteCommand(sql);

            // Copies GInvID from each row's master into rows that still have none. Because of the
            // INNER JOIN, a detail row with no matching master stays NULL. When the master's
            // GInvID is NULL, ISNULL writes the literal instead, so the row is no longer NULL and
            // the WHERE skips it on later runs.
            sql =
                @"UPDATE dbo.PreFactorDetail SET GInvID = ISNULL(dbo.PreFactorMaster.GInvID, '00000000-0000-0000-0000-000000000000')
FROM   dbo.PreFactorDetail INNER JOIN dbo.PreFactorMaster ON dbo.PreFactorDetail.GPreFactorMasterID = dbo.PreFactorMaster.GPreFactorMasterID
WHERE dbo.PreFactorDetail.GInvId IS NULL";

            this.ExecuteCommand(sql);

            // Makes each duplicate group unique so that the UPF constraint below can be created.
            // Every row in a group sharing master, item and Descript gets its own
            // PreFactorDetailID written into Descript, with the int converted implicitly to text.
            // The OR clause counts two NULL Descripts as equal. Example: two rows for one master
            // and item, both with Descript NULL and ids 41 and 42, end with Descript '41' and
            // '42'. The first row of a group is rewritten too.
            sql =
                @"UPDATE PrefactorDetail SET Descript = PreFactorDetailID
FROM PrefactorDetail INNER JOIN (
	SELECT GPreFactorMasterID, GKalaID, Descript
	FROM PrefactorDetail
	GROUP BY GPreFactorMasterID, GKalaID, Descript
	HAVING COUNT(*) > 1) AS PFD ON PrefactorDetail.GPreFactorMasterID = PFD.GPreFactorMasterID
	AND PrefactorDetail.GKalaID = PFD.GKalaID
	AND (PrefactorDetail.Descript = PFD.Descript OR (PrefactorDetail.Descript IS NULL AND PFD.Descript IS NULL))";

            this.ExecuteCommand(sql);

            // UPF covers the same three columns as IX_PreFactorDetail. The ALTER succeeds only if
            // the update above has left no duplicate triple.
            sql =
                @"ALTER TABLE PrefactorDetail ADD CONSTRAINT UPF UNIQUE(GPreFactorMasterID, GKalaID, Descript)";

            this.ExecuteCommand(sql);

            // These four NULL-able links are read by the view through LEFT OUTER JOINs to
            // View_SaleRequestMaster, to View_CenterProjects twice, and to MasrafUnit. A NULL here
            // keeps the row and only yields NULL codes and names.
            sql = @"ALTER TABLE dbo.PreFactorDetail ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
	CenterProjectId2 uniqueidentifier NULL,
	MasrafUnitId uniqueidentifier NULL";

            this.ExecuteCommand(sql);

            // The insert procedure defaults ManagerDesc to an empty string, not NULL. Rows added
            // through it therefore hold '' unless the caller passes a value.
            sql = @"ALTER TABLE dbo.PreFactorDetail ADD ManagerDesc nvarchar(300) NULL";

            this.ExecuteCommand(sql);

            sql =
                @"ALTER TABLE dbo.PreFactorDetail ADD CanChangeAward bit NOT NULL CONSTRAINT DF_PreFactorDetail_CanChangeAward DEFAULT 1";

            this.ExecuteCommand(sql);

            // PreFactorDetailStatusCode defaults to 1 for existing and new rows. The view and
            // usp_PreFactorDetailSelectAllWithKalaGroup INNER JOIN PreFactorDetailStatus on this
            // code, so a row whose code has no status row is missing from their results. OkDate is
            // plain nvarchar(50) text, not a date type.
            sql = @"ALTER TABLE dbo.PreFactorDetail ADD
	PreFactorDetailStatusCode int NOT NULL CONSTRAINT DF_PreFactorDetail_PreFactorDetailStatusCode DEFAULT 1,
	OkBy uniqueidentifier NULL,
	OkDate nvarchar(50) NULL,
	OkDesc nvarchar(250) NULL";

            this.ExecuteCommand(sql);

            // The lookup table is keyed by the int code and requires a name. It is created after
            // the column that refers to it, and no foreign key ties the two together.
            sql = @"CREATE TABLE [dbo].[PreFactorDetailStatus](
	[PreFactorDetailStatusCode] [int] NOT NULL,
	[PreFactorDetailStatusName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_PreFactorDetailStatus] PRIMARY KEY CLUSTERED 
(
	[PreFactorDetailStatusCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            this.ExecuteCommand(sql);

            // Seeds status codes 1 to 6 across four batches. The primary key rejects a second
            // insert of the same code, so each code can be stored only once.
            sql = @"INSERT INTO [dbo].[PreFactorDetailStatus]([PreFactorDetailStatusCode], [PreFactorDetailStatusName]) VALUES (1, N'ثبت شده')";
            this.ExecuteCommand(sql);

            sql = @"INSERT INTO [dbo].[PreFactorDetailStatus]([PreFactorDetailStatusCode], [PreFactorDetailStatusName]) VALUES (2, N'تائید شده')";
            this.ExecuteCommand(sql);

            // One batch holding three INSERT statements, for codes 3, 4 and 5.
            sql = @"INSERT INTO [dbo].[PreFactorDetailStatus]([PreFactorDetailStatusCode], [PreFactorDetailStatusName]) VALUES (3, N'درخواست فروش')
INSERT INTO [dbo].[PreFactorDetailStatus]([PreFactorDetailStatusCode], [PreFactorDetailStatusName]) VALUES (4, N'حواله انبار')
INSERT INTO [dbo].[PreFactorDetailStatus]([PreFactorDetailStatusCode], [PreFactorDetailStatusName]) VALUES (5, N'فاکتور فروش')";
            this.ExecuteCommand(sql);

            sql = @"INSERT INTO [dbo].[PreFactorDetailStatus]([PreFactorDetailStatusCode], [PreFactorDetailStatusName]) VALUES (6, N'لغو شده')";
            this.ExecuteCommand(sql);

            // NEWID() is evaluated per row when a NOT NULL column with this default is added, so
            // each existing row receives its own value.
            sql =
                @"ALTER TABLE dbo.PreFactorDetail ADD UniqueId uniqueidentifier NOT NULL CONSTRAINT DF_PreFactorDetail_UniqueId DEFAULT NEWID()";

            this.ExecuteCommand(sql);

            // Gives a fresh NEWID() to any row whose UniqueId is NULL or equals the literal in the
            // filter. ISNULL maps NULL onto that same literal, so one comparison catches both
            // cases.
            sql =
                @"UPDATE dbo.PreFactorDetail SET UniqueId = NEWID() WHERE ISNULL(UniqueId, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'";

            this.ExecuteCommand(sql);

            // CurrencyRate and CurrencyPrice are money, NOT NULL and default to 0. The three
            // Estelam fields are short nvarchar text, with dates held as 10-character strings.
            sql = @"ALTER TABLE dbo.PreFactorDetail ADD
	EstelamNo nvarchar(20) NULL,
	EstelamDate nvarchar(10) NULL,
	EstelamAnswerDate nvarchar(10) NULL,
	GCurrencyTypeID uniqueidentifier NULL,
	CurrencyRate money NOT NULL CONSTRAINT DF_PreFactorDetail_CurrencyRate DEFAULT 0,
	CurrencyPrice money NOT NULL CONSTRAINT DF_PreFactorDetail_CurrencyPrice DEFAULT 0";

            this.ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.PreFactorDetail ADD GAttributeDetailID uniqueidentifier NULL";

            this.ExecuteCommand(sql);

            // Has no WHERE, so it overwrites CurrencyPrice on every row with UnitPriceArz. It must
            // run before the two steps below, because once UnitPriceArz is dropped its values are
            // gone.
            sql = @"UPDATE dbo.PreFactorDetail SET CurrencyPrice = UnitPriceArz";

            this.ExecuteCommand(sql);

            // The default constraint on UnitPriceArz is dropped first, because SQL Server will not
            // drop a column that a constraint depends on.
            sql = @"ALTER TABLE dbo.PreFactorDetail DROP CONSTRAINT DF_PreFactorDetail_UnitPriceArz";

            this.ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.PreFactorDetail DROP COLUMN UnitPriceArz";
            this.ExecuteCommand(sql);

            // The four date fields are 10-character text. PenaltyPercent keeps 8 decimal places,
            // while PenaltyPrice, as decimal(18, 0), holds whole numbers only.
            sql = @"ALTER TABLE dbo.PreFactorDetail ADD
	ReasonOkNokDesc nvarchar(250) NULL,
	FaniExpireDate nvarchar(10) NULL,
	MaliExpireDate nvarchar(10) NULL,
	MohlatTahvilDate nvarchar(10) NULL,
	MainTahvilDate nvarchar(10) NULL,
	PenaltyPercent decimal(18, 8) NULL,
	PenaltyPrice decimal(18, 0) NULL";

            this.ExecuteCommand(sql);

            // Every existing row starts with RowId 0, which the next step replaces with its
            // position inside its master.
            sql = @"ALTER TABLE dbo.PreFactorDetail ADD RowId int NOT NULL CONSTRAINT DF_PreFactorDetail_RowId DEFAULT 0";
            this.ExecuteCommand(sql);

            // Numbers the rows of each master 1, 2, 3 and so on in PreFactorDetailID order,
            // writing the number only where RowId is still 0. Example: a master whose rows have
            // ids 7, 9 and 12 gets RowId 1, 2 and 3.
            sql = @"UPDATE PreFactorDetail SET RowId = NewRowId
FROM PreFactorDetail INNER JOIN
	(SELECT GPreFactorDetailID, ROW_NUMBER() OVER (PARTITION BY GPreFactorMasterID ORDER BY PreFactorDetailID) AS NewRowId
	 FROM PreFactorDetail) AS PFD ON PFD.GPreFactorDetailID = PreFactorDetail.GPreFactorDetailID
WHERE RowId = 0";

            this.ExecuteCommand(sql);
    
            // The view is first created as a plain SELECT * and then redefined by the ALTER VIEW
            // that follows. ALTER VIEW needs the view to exist already.
            sql = @"CREATE VIEW [dbo].[View_PreFactorDetail]
AS
SELECT * FROM PreFactorDetail";
            this.ExecuteCommand(sql);
    
            // Each detail row is widened with item data from View_KalaService, its status name and
            // optional lookups. Only the status and main-item joins are INNER, so a row whose
            // status code or GKalaID has no match is missing from the view. Every other join only
            // adds NULLs. The last derived table pairs the row with its master's inquiry lines by
            // RowId. If several inquiry lines share that RowId, the detail row appears once per
            // match.
            sql = @"ALTER VIEW [dbo].[View_PreFactorDetail]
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
            
            this.ExecuteCommand(sql);

            // Returns the view's rows for one master, ordered by the per-master RowId numbering
            // built above.
            sql = @"ALTER PROCEDURE [dbo].[usp_PreFactorDetailSelectByPreFactorMasterID]
(
    @GPreFactorMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[View_PreFactorDetail]
WHERE [GPreFactorMasterID] = @GPreFactorMasterID
ORDER BY RowId";

            this.ExecuteCommand(sql);

            // Adds TakmilDetail columns C0001 to C0026, renamed Takmili1 to Takmili26, by matching
            // GOperID to GPreFactorDetailID. A line with no TakmilDetail row gets NULL in all 26
            // columns.
            sql = @"CREATE PROCEDURE [dbo].[usp_PreFactorDetailSelectByPreFactorMasterIDPrint]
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

            this.ExecuteCommand(sql);

            // Restates the same body as the CREATE above; running it leaves the procedure's result
            // unchanged.
            sql = @"ALTER PROCEDURE [dbo].[usp_PreFactorDetailSelectByPreFactorMasterIDPrint]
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

            this.ExecuteCommand(sql);

            // Keeps only rows whose item has GroupID 0 and orders them by PreFactorDetailID, not
            // by RowId.
            sql = @"CREATE PROCEDURE [dbo].[usp_PreFactorDetailSelectServiceByPreFactorMasterID]
(
    @GPreFactorMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[View_PreFactorDetail]
WHERE GroupID = 0 AND [GPreFactorMasterID] = @GPreFactorMasterID
ORDER BY PreFactorDetailID";

            this.ExecuteCommand(sql);

            // Created with a short body and no parameters, then replaced by the ALTER below, which
            // adds the three parameters. ALTER PROCEDURE needs the procedure to exist first.
            sql = @"CREATE PROCEDURE [dbo].[usp_PreFactorDetailSelectByKasriMojodi]
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[View_PreFactorDetail]";

            this.ExecuteCommand(sql);

            // Mojodi is stock in minus stock out for the item in the financial year, up to the
            // pre-invoice date. A line is returned when that stock minus its quantity minus its
            // award amount is zero or less. For example, stock 10, quantity 8 and award 2 gives 0,
            // so the line is returned. Dates are compared as nvarchar text, so `<=` orders them
            // correctly only when every date uses one fixed-width, zero-padded format. An item
            // with no stock rows counts as 0 through ISNULL, and so does a NULL AwardAmount. A
            // NULL Quantity makes the whole test NULL, so that line is not returned.
            sql = @"ALTER PROCEDURE [dbo].[usp_PreFactorDetailSelectByKasriMojodi]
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

            // The stock totals go into #SndKala only for items that appear on this master's lines.
            // The temporary table is dropped at the end of the same procedure body.
            this.ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_PreFactorDetailSelectAllByKalaGroup]
(
    @GPreFactorMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT *
FROM  dbo.PreFactorDetail
WHERE [GPreFactorMasterID] = @GPreFactorMasterID";

            this.ExecuteCommand(sql);

            // Returns one master's lines in two parts joined by UNION ALL. Lines whose item has
            // KalaGroup 1 are merged per item group: Quantity, SecUnitQuantity, OtherCost,
            // Discount and AwardAmount are summed over rows that share the group, unit price,
            // secondary unit name, Descript and award item. The group's code and name are returned
            // as KalaNo and KalaName. Lines with KalaGroup 0 pass through one by one. Example: two
            // KalaGroup 1 lines of one group at price 100 with quantities 3 and 4 give one line
            // with Quantity 7.
            sql = @"ALTER PROCEDURE [dbo].[usp_PreFactorDetailSelectAllByKalaGroup]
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

            this.ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_PreFactorDetailSelectAllWithKalaGroup]
(
    @GPreFactorMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT *
FROM  dbo.PreFactorDetail
WHERE [GPreFactorMasterID] = @GPreFactorMasterID";

            this.ExecuteCommand(sql);

            // Builds a list grouped by item group code. DENSE_RANK gives each distinct GroupCode
            // one number in code order, and ROW_NUMBER counts lines inside a group by KalaNo. Only
            // the first line of a group, where Row2 is 1, keeps RowNumber, GroupCode and
            // GroupName; later lines show 0 and empty text. Example: lines with codes A, A, B get
            // RowNumber 1, 0, 2.
            sql = @"ALTER PROCEDURE [dbo].[usp_PreFactorDetailSelectAllWithKalaGroup]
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

            // TotalPrice is Quantity * UnitPrice + OtherCost - Discount, so 2 * 50 + 5 - 10 gives
            // 95, and a NULL term makes it NULL. DiscountPercent is 100 * Discount / (Quantity *
            // UnitPrice), so 100 * 10 / 100 gives 10. The CASE returns 0 when the product is 0, so
            // there is no division by zero. MTK is always an empty nvarchar(50) column. The
            // inquiry subquery is limited to this master.
            this.ExecuteCommand(sql);

            // Inserts one line and returns its new GPreFactorDetailID as a one-row result set. The
            // key is generated here with NEWID(), while UniqueId and RowId come from the caller.
            // Parameters up to @GInvId have no defaults and must be supplied. Text parameters
            // after that default to empty strings rather than NULL, and the status code defaults
            // to 1. A call that repeats an existing master, item and Descript fails on UPF and
            // IX_PreFactorDetail.
            sql =
                @"ALTER PROCEDURE [dbo].[usp_PreFactorDetailInsert]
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

            // Runs last because the procedure body names columns added above, such as
            // PenaltyPrice. It also needs usp_PreFactorDetailInsert to exist already, since it
            // uses ALTER rather than CREATE.
            this.ExecuteCommand(sql);
        }
    }
}
