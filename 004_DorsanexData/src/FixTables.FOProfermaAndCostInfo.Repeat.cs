/*
 * Upgrades the foreign-purchase schema by building SQL text in private steps of the partial
 * FixTables class and passing each batch to ExecuteCommand. The pro-forma step reshapes Proferma,
 * renumbers duplicate numbers before a unique index is added, and then redefines the pro-forma
 * procedures and View_Proferma over the new columns. The cost steps create the FOCostKind lookup
 * first, because FOCostInfo and its view refer to those codes. The report procedure reads
 * View_Proferma, so it depends on the view defined in the pro-forma step. Several objects are made
 * as a placeholder CREATE followed by an ALTER, so the ALTER always has an object to redefine.
 */
using System.Data.SqlClient;
using Dorsanex.Core;
using DorsanexCommonLibrary;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Builds usp_Proferma_Mahmoleh_Recid. It lists every pro-forma item line and then fills
        /// in, in turn, that line's order, its shipment and the quantity received into the
        /// warehouse.
        /// </summary>
        private void FOReportSP()
        {
            // A one-line placeholder procedure is created first so the ALTER below has an object
            // to replace on a database that lacks it. Only the ALTER's body defines what the
            // procedure does.
            string sql = "Create Proc usp_Proferma_Mahmoleh_Recid As Select 1 as Id ";
            ExecuteCommand(sql);

            // First every pro-forma item is copied into #Result with TotalPrice = Amount *
            // UnitPrice + OtherPrice, for example 10 * 2.5 + 4 = 29. The order, shipment and
            // receipt columns start blank, with sizes fixed by the Casts. A cursor over
            // (GProfermaID, GKalaID) then groups matching FOKalaOrder lines per order, and only
            // the first group fetched is written back to every row with that pro-forma and item.
            // The passes must keep this order: the shipment pass is keyed by the GKalaOrderID the
            // order pass writes, and the receipt pass by the FOPayMahmolehID the shipment pass
            // writes.
            sql = @"Alter Proc usp_Proferma_Mahmoleh_Recid
As
Select p.[ProfermaNo] , dbo.MiladiTOShamsi(p.[RegisterDate]) as RegisterDate ,
		p.[AtfNo] , k.KalaNo , k.KalaName ,
		ct.CurrencyTypeName , ct.CurrencyTypeEName,
		kp.GKalaID, kp.Amount , kp.UnitPrice , kp.OtherPrice ,
		kp.Amount * kp.UnitPrice + kp.OtherPrice as TotalPrice,
		p.[CreatedBy] , p.[CreatedDate] , p.[LastUpdatedBy], p.[LastUpdatedDate],
       p.[GProfermaID], k.barCode, k.FaniNo,
	   k.GroupName, k.GroupCode, k.KalaDesc, k.KalaDesc2, k.KalaDesc3, k.KalaDesc4,
	   kp.GKalaToProfermaID ,
	   '00000000-0000-0000-0000-000000000000' as GKalaOrderID,
	   Cast('' as nvarchar(10)) as Ko_OrderNo, Cast('' as nvarchar(10)) as Ko_RegisterDate,
	   Cast('' as nvarchar(10)) as Ko_AtfNo, Cast(0 as float) as Ko_Amount,
	   Cast(0 as float) as Ko_CurrencyPrice, Cast(0 as float) as Ko_TotalPrice,
	   '00000000-0000-0000-0000-000000000000' as FOPayMahmolehID ,
	   Cast('' as nvarchar(50)) as MahmolehNo, Cast('' as nvarchar(200)) as MahmolehDescript,
	   Cast(0 as float) as mah_Amount, Cast(0 as float) as mah_CurrencyPrice , Cast(0 as float) as mah_TotalPrice  ,
	   Cast(0 as float) as rec_Amount
	   Into #Result
From View_Proferma p Inner Join
KalaToProferma kp On p.GProfermaID = kp.GProfermaID Inner Join
View_KalaServiceWithGroup k On kp.GKalaID = k.GKalaID Inner Join
CurrencyType ct On kp.GCurrencyTypeID = ct.GCurrencyTypeID
Declare @GProfermaID uniqueidentifier = '00000000-0000-0000-0000-000000000000'
Declare @GKalaID uniqueidentifier = '00000000-0000-0000-0000-000000000000'
Declare @GKalaOrderID uniqueidentifier = '00000000-0000-0000-0000-000000000000'
Declare @FOPayMahmolehID uniqueidentifier = '00000000-0000-0000-0000-000000000000'
Declare @OrderNo nvarchar(10) = '', @RegisterDate nvarchar(10) = '',
@AtfNo nvarchar(10) = '', @Ko_Amount float = 0,
@Ko_CurrencyPrice float = 0, @Ko_TotalPrice float = 0,
@MahmolehNo nvarchar(50) = '', @MahmolehDescript nvarchar(200) = '',
@mah_Amount float = 0, @mah_CurrencyPrice float = 0,
@mah_TotalPrice float = 0, @rec_Amount float = 0
--------------------------------------------------------------
--سفارش
--------------------------------------------------------------
Declare kp Cursor For
Select GProfermaID, GKalaID
From #Result
Open kP
Fetch Next From kP Into @GProfermaID, @GKalaID
While @@FETCH_STATUS = 0
Begin
	Declare Cko Cursor For
	Select ko.GKalaOrderID, ko.OrderNo, ko.RegisterDate, ko.AtfNo,
	   Sum(k2ko.Amount) as Ko_Amount, Sum(k2ko.CurrencyPrice) as Ko_CurrencyPrice,
	   Sum(k2ko.Amount * k2ko.CurrencyPrice) as Ko_TotalPrice
	   FROM [FOKalaOrder] ko Inner Join
	[FOKalaToKalaOrder] k2ko On ko.GKalaOrderID = k2ko.GKalaOrderID
	Where ko.GProfermaID = @GProfermaID And k2ko.GKalaID = @GKalaID
	Group By ko.OrderNo, ko.RegisterDate, ko.AtfNo, ko.GKalaOrderID
	Open Cko
	Fetch Next From Cko Into @GKalaOrderID, @OrderNo, @RegisterDate, @AtfNo,
		@Ko_Amount, @Ko_CurrencyPrice, @Ko_TotalPrice
	if @@FETCH_STATUS = 0
	Begin
		Update #Result Set GKalaOrderID = @GKalaOrderID,
			Ko_OrderNo = @OrderNo, Ko_RegisterDate = @RegisterDate, Ko_AtfNo = @AtfNo,
			Ko_Amount = @Ko_Amount, Ko_CurrencyPrice = @Ko_CurrencyPrice,
			Ko_TotalPrice = @Ko_TotalPrice
			Where GProfermaID = @GProfermaID And GKalaID = @GKalaID
	End
	Close Cko
	Deallocate Cko
Fetch Next From kP Into @GProfermaID, @GKalaID
End
Close kP
Deallocate kp
--------------------------------------------------------------
--محموله
--------------------------------------------------------------
Declare kmah Cursor For
Select GKalaOrderID, GKalaID
From #Result
Where GKalaOrderID is not null
Open  kmah
Fetch Next From kmah Into @GKalaOrderID, @GKalaID
While @@FETCH_STATUS = 0
Begin
	Declare Cmah Cursor For
	Select mah.MahmolehNo, mah.FOPayMahmolehID, mah.MahmolehDescript,
	   Sum(k2mah.Quantity) as mah_Amount, Sum(k2mah.CurrencyPrice) as mah_CurrencyPrice,
	   Sum(k2mah.Quantity * k2mah.CurrencyPrice) as mah_TotalPrice
	   FROM [FOPayMahmoleh] mah Inner Join
	[FOPayKala] k2mah On mah.FOPayMahmolehID = k2mah.GFOPayMahmolehID
	Where mah.GKalaOrderID = @GKalaOrderID And k2mah.GKalaID = @GKalaID
	Group By mah.MahmolehNo, mah.FOPayMahmolehID, mah.MahmolehDescript
	Open Cmah
	Fetch Next From Cmah Into @MahmolehNo, @FOPayMahmolehID, @MahmolehDescript,
		@mah_Amount, @mah_CurrencyPrice, @mah_TotalPrice
	if @@FETCH_STATUS = 0
	Begin
		Update #Result Set FOPayMahmolehID = @FOPayMahmolehID,
			MahmolehNo = @MahmolehNo, MahmolehDescript = @MahmolehDescript,
			mah_Amount = @mah_Amount, mah_CurrencyPrice = @mah_CurrencyPrice,
			mah_TotalPrice = @mah_TotalPrice
			Where GKalaOrderID = @GKalaOrderID And GKalaID = @GKalaID
	End
	Close Cmah
	Deallocate Cmah
Fetch Next From kmah Into @GKalaOrderID, @GKalaID
End
Close kmah
Deallocate kmah
--------------------------------------------------------------
--رسید انبار
--------------------------------------------------------------
Declare krec Cursor For
Select GKalaOrderID, FOPayMahmolehID, GKalaID
From #Result
Where GKalaOrderID is not null
Open  krec
Fetch Next From krec Into @GKalaOrderID, @FOPayMahmolehID, @GKalaID
While @@FETCH_STATUS = 0
Begin
	Declare Crec Cursor For
	Select Sum(recItem.Quantityv1) as rec_Amount
	From [tblReceiptStockItem] recItem
	Where recItem.GKalaOrderID = @GKalaOrderID And recItem.GKalaID = @GKalaID
	and recItem.GFOPayMahmolehID = @FOPayMahmolehID
	Open Crec
	Fetch Next From Crec Into @rec_Amount
	if @@FETCH_STATUS = 0
	Begin
		Update #Result Set rec_Amount = isnull(@rec_Amount , 0)
			Where GKalaOrderID = @GKalaOrderID And GKalaID = @GKalaID
			And FOPayMahmolehID = @FOPayMahmolehID
	End
	Close Crec
	Deallocate Crec
Fetch Next From krec Into @GKalaOrderID, @FOPayMahmolehID, @GKalaID
End
Close krec
Deallocate krec
Select [ProfermaNo] as [شماره], RegisterDate as [تاریخ],
		[AtfNo] as [عطف], KalaNo as [کد_کالا], KalaName as [نام_کالا],
		CurrencyTypeName as [نام_ارز], CurrencyTypeEName as [علامت_ارز],
		Amount as [مقدار], UnitPrice as [فی], OtherPrice as [سایر_هزینه],
		Amount * UnitPrice + OtherPrice as [مبلغ_کل],
		[CreatedBy] as [ثبت_کننده], [CreatedDate] as [تاریخ_ثبت],
        barCode as [بارکد], FaniNo as [شماره_فنی],
	    GroupName as [نام_گروه], GroupCode as [کد_گروه],
		KalaDesc as [شرح1_کالا], KalaDesc2 as [شرح2_کالا],
		KalaDesc3 as [شرح3_کالا], KalaDesc4 as [شرح4_کالا],
	    Ko_OrderNo as [شماره_سفارش], Ko_RegisterDate as [تاریخ_سفارش],
	    Ko_AtfNo as [عطف_سفارش], Ko_Amount as [مقدار_سفارش],
	    Ko_CurrencyPrice as [فی_سفارش], Ko_TotalPrice as [مبلغ_کل_سفارش],
	    MahmolehNo as [محموله], MahmolehDescript as [شرح_محموله],
	    mah_Amount as [مقدار_محموله], rec_Amount as [مقدار_رسید]
 From #Result
Order By cast(ProfermaNo as int)
Drop Table #Result ";

            // The shipment pass keeps only the first FOPayMahmoleh group per (order, item). The
            // receipt pass sums tblReceiptStockItem.Quantityv1 per (order, shipment, item). A SUM
            // without GROUP BY always returns one row, so the fetch succeeds even with no
            // receipts, and isnull turns its NULL into 0. The final SELECT recomputes the total,
            // gives the columns Persian captions, sorts by ProfermaNo cast to int so that '10'
            // comes after '9', and drops #Result.
            ExecuteCommand(sql);
        }
        /// <summary>
        /// Moves Proferma to its newer layout: it adds the sub-detail, sale-request, project and
        /// MasrafUnitId links, removes older link columns, makes ProfermaNo unique, and redefines
        /// the procedures and view over the new columns.
        /// </summary>
        private void FOProferma()
        {
            // View_Proferma below inner-joins tblSubDetailGroup on this column, so a pro-forma
            // whose GSubDetailID finds no match drops out of the view.
            string sql = "ALTER Table Proferma Add GSubDetailID uniqueidentifier ";
            ExecuteCommand(sql);

            sql = "ALTER TABLE Proferma DROP COLUMN GKalaOrderID ";
            ExecuteCommand(sql);

            // FK_Proferma_KalaOrder is dropped before KalaOrderID because SQL Server refuses to
            // drop a column that a constraint still references. KalaToProferma and
            // HamlKalaToProferma lose their older ID columns in the same batch.
            sql = @"ALTER TABLE dbo.Proferma DROP CONSTRAINT FK_Proferma_KalaOrder
ALTER TABLE dbo.Proferma DROP COLUMN KalaOrderID
ALTER TABLE dbo.KalaToProferma DROP COLUMN ProfermaID, KalaID, CurrencyTypeID
ALTER TABLE dbo.HamlKalaToProferma DROP COLUMN ProfermaID, MabdaID, MaghsadID, HamlTypeID, HamlKonandeID, BazresiID, CurrencyTypeID ";
            ExecuteCommand(sql);

            // The four new columns accept NULL, so existing rows stay valid. The view's left joins
            // keep rows that leave these columns empty.
            sql = @"ALTER TABLE dbo.Proferma ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(sql);

            // Renumbering runs only when some ProfermaNo appears more than once. It then renumbers
            // every row, not just the duplicates, ordered by RegisterDate, then the old
            // ProfermaNo, then ProfermaID. Each row's position is zero-padded to six characters,
            // so the seventh row becomes '000007'.
            sql = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[Proferma] GROUP BY ProfermaNo HAVING COUNT(*) > 1)
BEGIN
	UPDATE Proferma SET [ProfermaNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM Proferma INNER JOIN (
		SELECT GProfermaID, ROW_NUMBER() OVER (ORDER BY RegisterDate, ProfermaNo, ProfermaID) AS NID
		FROM Proferma) AS PPT ON Proferma.GProfermaID = PPT.GProfermaID
END";
            ExecuteCommand(sql);

            // This runs after the renumbering because CREATE UNIQUE INDEX fails while any two rows
            // share a ProfermaNo. From here on, an insert or update that repeats a number is
            // rejected.
            sql = @"CREATE UNIQUE NONCLUSTERED INDEX IX_Proferma ON dbo.Proferma
	(
	ProfermaNo
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sql);

            // The insert procedure makes the key with NEWID() and returns it through the final
            // SELECT, so callers read GProfermaID from the result set instead of supplying it. The
            // four trailing parameters default to NULL, so a caller that omits them stores NULL in
            // those columns.
            sql = @"ALTER PROCEDURE [dbo].[usp_ProfermaInsert]
(
	@ProfermaNo nvarchar(10),
	@RegisterDate datetime,
	@AtfNo nvarchar(50),
	@GSubDetailID uniqueidentifier,
	@BuyTypeForProfermaID tinyint,
	@NahvehPardakhtForProfermaID tinyint,
	@CreatedBy nvarchar(100),
	@CreatedDate nvarchar(10),
	@LastUpdatedBy nvarchar(100),
	@LastUpdatedDate nvarchar(10),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS
DECLARE @GProfermaID uniqueidentifier
SET  @GProfermaID = NEWID()
SET NOCOUNT ON
INSERT INTO [Proferma] (
	[GProfermaID],
	[ProfermaNo],
	[RegisterDate],
	[AtfNo],
	[GSubDetailID],
	[BuyTypeForProfermaID],
	[NahvehPardakhtForProfermaID],
	[CreatedBy],
	[CreatedDate],
	[LastUpdatedBy],
	[LastUpdatedDate],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId]
) VALUES (
	@GProfermaID,
	@ProfermaNo,
	@RegisterDate,
	@AtfNo,
	@GSubDetailID,
	@BuyTypeForProfermaID,
	@NahvehPardakhtForProfermaID,
	@CreatedBy,
	@CreatedDate,
	@LastUpdatedBy,
	@LastUpdatedDate,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId
)
SELECT @GProfermaID AS GProfermaID ";
            ExecuteCommand(sql);

            // The update procedure overwrites every column of the row found by GProfermaID,
            // including CreatedBy and CreatedDate. Callers must therefore pass the original
            // creation values back. An unknown GProfermaID updates no rows and raises no error.
            sql = @"ALTER PROCEDURE [dbo].[usp_ProfermaUpdate] (
	@GProfermaID uniqueidentifier,
	@ProfermaNo nvarchar(10),
	@RegisterDate datetime,
	@AtfNo nvarchar(50),
	@GSubDetailID uniqueidentifier,
	@BuyTypeForProfermaID tinyint,
	@NahvehPardakhtForProfermaID tinyint,
	@CreatedBy nvarchar(100),
	@CreatedDate nvarchar(10),
	@LastUpdatedBy nvarchar(100),
	@LastUpdatedDate nvarchar(10),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
UPDATE
	[Proferma]
SET
	[ProfermaNo] = @ProfermaNo,
	[RegisterDate] = @RegisterDate,
	[AtfNo] = @AtfNo,
	[GSubDetailID] = @GSubDetailID,
	[BuyTypeForProfermaID] = @BuyTypeForProfermaID,
	[NahvehPardakhtForProfermaID] = @NahvehPardakhtForProfermaID,
	[CreatedBy] = @CreatedBy,
	[CreatedDate] = @CreatedDate,
	[LastUpdatedBy] = @LastUpdatedBy,
	[LastUpdatedDate] = @LastUpdatedDate,
    [GSaleRequestID] = @GSaleRequestID,
    [CenterProjectId1] = @CenterProjectId1,
    [CenterProjectId2] = @CenterProjectId2,
    [MasrafUnitId] = @MasrafUnitId
WHERE
	[GProfermaID] = @GProfermaID";
            ExecuteCommand(sql);

            sql = "ALTER Table Proferma Add GSubDetailID uniqueidentifier ";
            ExecuteCommand(sql);

            sql = "CREATE VIEW [View_Proferma] AS Select 1 AS ID ";
            ExecuteCommand(sql);

            // Because the view is redefined after the new columns are added, Proferma.* includes
            // them. The three INNER JOINs hide any pro-forma with no matching sub-detail, buy type
            // or payment type, which also hides it from the report procedure. The sale request,
            // both project links and MasrafUnit are LEFT joins, so they give NULL columns when
            // unset.
            sql = @"ALTER VIEW [dbo].[View_Proferma]
AS
SELECT dbo.Proferma.*, dbo.tblSubDetailGroup.SubDetailName, dbo.BuyTypeForProferma.BuyTypeTitle, dbo.NahvehPardakhtForProferma.NahvehPardakhtTitle,
    Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,
    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM  dbo.Proferma INNER JOIN
    dbo.tblSubDetailGroup ON dbo.Proferma.GSubDetailID = dbo.tblSubDetailGroup.GSubDetailID INNER JOIN
    dbo.BuyTypeForProferma ON dbo.Proferma.BuyTypeForProfermaID = dbo.BuyTypeForProferma.BuyTypeForProfermaID INNER JOIN
    dbo.NahvehPardakhtForProferma ON dbo.Proferma.NahvehPardakhtForProfermaID = dbo.NahvehPardakhtForProferma.NahvehPardakhtForProfermaID LEFT OUTER JOIN
     dbo.View_SaleRequestMaster AS Sr ON Proferma.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp1 ON Proferma.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp2 ON Proferma.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
     dbo.MasrafUnit AS Mu ON Proferma.MasrafUnitId = Mu.MasrafUnitId";
            ExecuteCommand(sql);

            // Adds buy type 6, titled CFR, with a fixed GUID and company ID. BuyTypeForProfermaID
            // is the tinyint value that the pro-forma procedures store.
            sql = @"INSERT INTO [dbo].[BuyTypeForProferma] ([BuyTypeForProfermaID], [BuyTypeTitle], [GBuyTypeForProfermaID],[GCompanyID])
     VALUES (6, 'CFR', '198c8f2c-5fcd-4e6e-80c4-a825dc90bf43', 'f1651c33-3287-4166-911a-ab376c77a932')";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates the FOCostKind lookup, keyed by an int code, and seeds eleven kinds, all with
        /// FOCostKindSysType 1. They run from goods amount, order-registration permit, insurance
        /// and foreign freight through warehousing, customs percentage, clearance and domestic
        /// freight, to other goods, shipment and permit costs.
        /// </summary>
        private void FOCostKind()
        {
            string sql = @"CREATE TABLE [dbo].[FOCostKind](
	[FOCostKindCode] [int] NOT NULL,
	[FOCostKindName] [nvarchar](150) NOT NULL,
	[FOCostKindSysType] [bit] NOT NULL,
    CONSTRAINT [PK_FOCostKind] PRIMARY KEY CLUSTERED
(
	[FOCostKindCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);
            // The codes are the primary key, so each insert can succeed only once per database.
            // The inner join in View_FOCostInfo relies on these codes existing.
            sql = "INSERT INTO FOCostKind (FOCostKindCode, FOCostKindName, FOCostKindSysType) Values (1,  N'مبلغ کالا', 1) ";
            ExecuteCommand(sql);
            sql = "INSERT INTO FOCostKind (FOCostKindCode, FOCostKindName, FOCostKindSysType) Values (2,  N'مجوز ثبت سفارش', 1) ";
            ExecuteCommand(sql);
            sql = "INSERT INTO FOCostKind (FOCostKindCode, FOCostKindName, FOCostKindSysType) Values (3,  N'بیمه', 1) ";
            ExecuteCommand(sql);
            sql = "INSERT INTO FOCostKind (FOCostKindCode, FOCostKindName, FOCostKindSysType) Values (4,  N'حمل خارجی', 1) ";
            ExecuteCommand(sql);
            sql = "INSERT INTO FOCostKind (FOCostKindCode, FOCostKindName, FOCostKindSysType) Values (5,  N'انبارداری', 1) ";
            ExecuteCommand(sql);
            sql = "INSERT INTO FOCostKind (FOCostKindCode, FOCostKindName, FOCostKindSysType) Values (6,  N'درصد گمرکی', 1) ";
            ExecuteCommand(sql);
            sql = "INSERT INTO FOCostKind (FOCostKindCode, FOCostKindName, FOCostKindSysType) Values (7,  N'سایر هزینه های ترخیص', 1) ";
            ExecuteCommand(sql);
            sql = "INSERT INTO FOCostKind (FOCostKindCode, FOCostKindName, FOCostKindSysType) Values (8,  N'حمل داخلی', 1) ";
            ExecuteCommand(sql);
            sql = "INSERT INTO FOCostKind (FOCostKindCode, FOCostKindName, FOCostKindSysType) Values (9,  N'سایر هزینه های کالا', 1) ";
            ExecuteCommand(sql);
            sql = "INSERT INTO FOCostKind (FOCostKindCode, FOCostKindName, FOCostKindSysType) Values (10,  N'سایر هزینه های محموله', 1) ";
            ExecuteCommand(sql);
            sql = "INSERT INTO FOCostKind (FOCostKindCode, FOCostKindName, FOCostKindSysType) Values (11,  N'سایر مجوزها', 1) ";
            ExecuteCommand(sql);
        }
        /// <summary>
        /// Creates FOCostInfo, which ties each cost definition to an account, up to three
        /// sub-details and a cost kind. Its view and its insert and update procedures are created
        /// here too.
        /// </summary>
        private void FOCostInfo()
        {
            // Only the first sub-detail is required: GSubDetailID5 and GSubDetailID6 may be NULL
            // even though their kind codes are NOT NULL. No foreign keys are declared, so the
            // table itself does not check FOCostKindCode or GAccID.
            string sql = @"CREATE TABLE [dbo].[FOCostInfo](
	[GFOCostInfoID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[FOCostCode] [nvarchar](50) NOT NULL,
	[FOCostName] [nvarchar](150) NOT NULL,
	[GAccID] [uniqueidentifier] NOT NULL,
	[SubDetailKindCode] [tinyint] NOT NULL,
	[GSubDetailID] [uniqueidentifier] NOT NULL,
	[SubDetailKindCode5] [tinyint] NOT NULL,
	[GSubDetailID5] [uniqueidentifier] NULL,
	[SubDetailKindCode6] [tinyint] NOT NULL,
	[GSubDetailID6] [uniqueidentifier] NULL,
	[OnKala] [bit] NOT NULL,
	[OnMahmoleh] [bit] NOT NULL,
	[FOCostKindCode] [int] NOT NULL,
	[CreatedBy] [nvarchar](50) NULL,
	[CreatedDate] [nchar](10) NULL,
	[LastUpdatedBy] [nvarchar](50) NULL,
	[LastUpdatedDate] [nchar](10) NULL,
    CONSTRAINT [PK_FOCostInfo_1] PRIMARY KEY CLUSTERED
(
	[GFOCostInfoID] ASC
) ON [PRIMARY]
) ON [PRIMARY] ";
            ExecuteCommand(sql);
            // A placeholder view, so the ALTER below has an object to redefine.
            sql = "CREATE VIEW [dbo].[View_FOCostInfo] AS SELECT 1 AS ID ";
            ExecuteCommand(sql);
            // The inner joins to FOCostKind and tblCoding hide any cost row whose kind code or
            // GAccID has no match. Of the three left joins to tblSubDetailGroup, the unaliased one
            // is joined on GSubDetailID6 and gives SubDetailName6. Alias _2 gives SubDetailName5,
            // and alias _1 gives SubDetailName. A NULL link gives a NULL name.
            sql = @"ALTER VIEW [dbo].[View_FOCostInfo]
AS
SELECT  dbo.FOCostKind.FOCostKindName, dbo.FOCostInfo.GFOCostInfoID, dbo.FOCostInfo.FOCostCode, dbo.FOCostInfo.FOCostName, dbo.FOCostInfo.GAccID, dbo.FOCostInfo.SubDetailKindCode, dbo.FOCostInfo.GSubDetailID,
    dbo.FOCostInfo.SubDetailKindCode5, dbo.FOCostInfo.GSubDetailID5, dbo.FOCostInfo.SubDetailKindCode6, dbo.FOCostInfo.GSubDetailID6, dbo.FOCostInfo.OnKala, dbo.FOCostInfo.OnMahmoleh, dbo.FOCostInfo.FOCostKindCode,
    dbo.FOCostInfo.CreatedBy, dbo.FOCostInfo.CreatedDate, dbo.FOCostInfo.LastUpdatedBy, dbo.FOCostInfo.LastUpdatedDate, dbo.tblCoding.AccCode, dbo.tblCoding.AccName, tblSubDetailGroup_1.SubDetailName,
    dbo.tblSubDetailGroup.SubDetailName AS SubDetailName6, tblSubDetailGroup_2.SubDetailName AS SubDetailName5
FROM   dbo.FOCostInfo INNER JOIN
    dbo.FOCostKind ON dbo.FOCostInfo.FOCostKindCode = dbo.FOCostKind.FOCostKindCode INNER JOIN
    dbo.tblCoding ON dbo.FOCostInfo.GAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup ON dbo.FOCostInfo.GSubDetailID6 = dbo.tblSubDetailGroup.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS tblSubDetailGroup_2 ON dbo.FOCostInfo.GSubDetailID5 = tblSubDetailGroup_2.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS tblSubDetailGroup_1 ON dbo.FOCostInfo.GSubDetailID = tblSubDetailGroup_1.GSubDetailID ";
            ExecuteCommand(sql);
            // Generates the key with NEWID() and returns it through the final SELECT. The kind
            // codes arrive as int but the columns are tinyint, so a value outside 0 to 255 makes
            // the insert fail with an arithmetic overflow.
            sql = @"CREATE PROCEDURE dbo.usp_FOCostInfoInsert (
@FOCostCode nvarchar(50),
@FOCostName nvarchar(150),
@GAccID uniqueidentifier,
@SubDetailKindCode int,
@GSubDetailID uniqueidentifier,
@SubDetailKindCode5 int,
@GSubDetailID5 uniqueidentifier,
@SubDetailKindCode6 int,
@GSubDetailID6 uniqueidentifier,
@OnKala bit,
@OnMahmoleh bit,
@FOCostKindCode int,
@CreatedBy nvarchar(100),
@CreatedDate nvarchar(10),
@LastUpdatedBy nvarchar(100),
@LastUpdatedDate nvarchar(10)
)
AS
SET NOCOUNT ON
DECLARE @GFOCostInfoID uniqueidentifier
SET @GFOCostInfoID =NEWID()
INSERT INTO dbo.FOCostInfo
    (GFOCostInfoID
    ,FOCostCode
    ,FOCostName
    ,GAccID
    ,SubDetailKindCode
    ,GSubDetailID
    ,SubDetailKindCode5
    ,GSubDetailID5
    ,SubDetailKindCode6
    ,GSubDetailID6
    ,OnKala
    ,OnMahmoleh
    ,FOCostKindCode
    ,CreatedBy
    ,CreatedDate
    ,LastUpdatedBy
    ,LastUpdatedDate
) VALUES (
	@GFOCostInfoID
    ,@FOCostCode
    ,@FOCostName
    ,@GAccID
    ,@SubDetailKindCode
    ,@GSubDetailID
    ,@SubDetailKindCode5
    ,@GSubDetailID5
    ,@SubDetailKindCode6
    ,@GSubDetailID6
    ,@OnKala
    ,@OnMahmoleh
    ,@FOCostKindCode
    ,@CreatedBy
    ,@CreatedDate
    ,@LastUpdatedBy
    ,@LastUpdatedDate)
SELECT @GFOCostInfoID AS GFOCostInfoID ";
            ExecuteCommand(sql);
            // Overwrites every column of the row matched by GFOCostInfoID, creation fields
            // included. An unknown ID changes no rows.
            sql = @"CREATE PROCEDURE [dbo].[usp_FOCostInfoUpdate] (
    @GFOCostInfoID uniqueidentifier,
    @FOCostCode nvarchar(50),
    @FOCostName nvarchar(150),
    @GAccID uniqueidentifier,
    @SubDetailKindCode int,
    @GSubDetailID uniqueidentifier,
    @SubDetailKindCode5 int,
    @GSubDetailID5 uniqueidentifier,
    @SubDetailKindCode6 int,
    @GSubDetailID6 uniqueidentifier,
    @OnKala bit,
    @OnMahmoleh bit,
    @FOCostKindCode int,
    @CreatedBy nvarchar(100),
    @CreatedDate nvarchar(10),
    @LastUpdatedBy nvarchar(100),
    @LastUpdatedDate nvarchar(10)
)
AS
UPDATE [dbo].[FOCostInfo]
SET [FOCostCode] = @FOCostCode
    ,[FOCostName] = @FOCostName
    ,[GAccID] = @GAccID
    ,[SubDetailKindCode] = @SubDetailKindCode
    ,[GSubDetailID] = @GSubDetailID
    ,[SubDetailKindCode5] = @SubDetailKindCode5
    ,[GSubDetailID5] = @GSubDetailID5
    ,[SubDetailKindCode6] = @SubDetailKindCode6
    ,[GSubDetailID6] = @GSubDetailID6
    ,[OnKala] = @OnKala
    ,[OnMahmoleh] = @OnMahmoleh
    ,[FOCostKindCode] = @FOCostKindCode
    ,[CreatedBy] = @CreatedBy
    ,[CreatedDate] = @CreatedDate
    ,[LastUpdatedBy] = @LastUpdatedBy
    ,[LastUpdatedDate] = @LastUpdatedDate
WHERE GFOCostInfoID = @GFOCostInfoID ";
            ExecuteCommand(sql);
        }
    }
}
