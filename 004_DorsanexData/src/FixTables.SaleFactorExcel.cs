/*
 * Rebuilds the spreadsheet sale-invoice import by sending four SQL statements through
 * ExecuteCommand one after another, reusing one query string for each. The export view is altered
 * first, then the staging table is dropped and created again, and the import procedure is
 * redefined last. The view, the staging table and the procedure are tied together only by their
 * shared column names, and nothing in this method checks that those names still agree.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Rebuilds the three database objects used by the spreadsheet sale-invoice import: the
        /// export view, the staging table and the import procedure. The view and the procedure are
        /// changed with ALTER, so both must already exist before this runs.
        /// </summary>
        private void SaleFactor_Excel()
        {
            // The Persian column aliases in this view match the column names of the
            // SaleFactorExcel staging table. This lets exported invoices be edited and loaded back
            // through the same layout. Inner joins drop any invoice line whose customer,
            // warehouse, branch, item or line warehouse cannot be found. The award item, secondary
            // unit, accounts, level-5 detail and contract are outer joins, so they may come back
            // null.
            string query = @"ALTER VIEW [dbo].[View_SaleFactorExcel]
AS
SELECT SaleFact.GSaleFactorMasterID, SaleFact.SaleFactorNo AS [شماره فاکتور], SaleFact.AtfNo AS عطف, SaleFact.SaleFactorDate AS تاریخ, SaleFact.SaleFactorStatusCode AS [کد وضعیت],
	SaleFact.TypeSaleCode AS [کد نحوه فروش], SaleFact.TransferLocationCode AS [کد محل تحویل], SaleFact.SaleFactorDesc AS [شرح فاکتور], SaleFact.CreditDuration AS [ماه های اشتراک],
	SaleFact.Kosor AS [کسور ب م ح], SaleFact.GBranchID, dbo.Branches.BranchCode AS [کد مرکز فروش], dbo.Branches.BranchName AS [نام مرکز فروش], SaleFact.GInvID, dbo.tblInv.InvCode AS [کد انبار],
	dbo.tblInv.InvName AS [نام انبار], SaleFact.GCustomerID, dbo.tblCustomer.CustNo AS [کد مشتری], dbo.tblCustomer.CustName AS [نام مشتری], SaleFact.GSubDetailID5, Sdtl.SubDetailCode AS [کد سطح 5],
	Sdtl.SubDetailName AS [نام سطح 5], SaleFact.GOrderStockID, SaleFact.GSanadID, SaleFact.GMDaryaftAccID, dbo.tblCoding.AccCode AS [کد حساب دریافت از مشتری],
	dbo.tblCoding.AccName AS [عنوان حساب دریافت از مشتری], SaleFact.GMPorsantAccID, Cd.AccCode AS [کد حساب پورسانت بازاریاب], Cd.AccName AS [عنوان حساب پورسانت بازاریاب],
	SaleFact.SaleFactorDescript1 AS [شرح فاکتور 1], SaleFact.SaleFactorDescript2 AS [شرح فاکتور 2], SaleFact.SaleFactorDescript3 AS [شرح فاکتور 3], SaleFact.SaleFactorDescript4 AS [شرح فاکتور 4],
	SaleFact.SaleFactorDescript5 AS [شرح فاکتور 5], SaleFact.LegalNo AS [شماره رسمی], SaleFact.MashmolKindCode AS [نوع مشمول], SaleFact.ForceVAT AS [محاسبه ارزش افزوده],
	SaleFact.RequestMan AS [درخواست کننده], Sfd.RowId AS ردیف, Kala.GGroupID, Kala.GroupCode AS [کد گروه کالا], Kala.GroupName AS [نام گروه کالا], Kala.GroupID, Sfd.GKalaID, Kala.KalaNo AS [کد کالا],
	Kala.KalaName AS [نام کالا], Kala.vahed1 AS واحد, Sfd.GKalaSecUnitID, Su.SecUnitName AS واحد2, Sfd.Quantity AS [مقدار فروش], Sfd.UnitPrice AS [مبلغ واحد], Sfd.SecUnitQuantity AS [مقدار واحد2],
	Sfd.SefareshNo AS [شماره سفارش], Sfd.RadyabiNo AS [شماره ردیابی], Sfd.Descript AS [شرح اقلام], AKala.GGroupID AS AwardGGroupID, AKala.GroupCode AS [کد گروه جایزه], AKala.GroupName AS [نام گروه جایزه],
	AKala.GroupID AS AwardGroupID, Sfd.GAwardKalaID, AKala.KalaNo AS [کد جایزه], AKala.KalaName AS [نام جایزه], AKala.vahed1 AS [واحد جایزه], Sfd.AwardAmount AS [مقدار جایزه], SaleFact.AccYear,
	Sfd.GInvId AS GInvIdDetail, Inv.InvCode AS [کد انبار کالا], Inv.InvName AS [نام انبار کالا], Sc.SaleContractNo AS [شماره قرارداد], Sfd.FromSerial AS [از سریال], Sfd.ToSerial AS [تا سریال],
	Sfd.SaleContractPercent AS [درصد قرارداد], Sfd.CurrencyPrice AS [فی ارز], Sfd.CurrencyRate AS [نرخ ارز]
FROM dbo.SaleFactorMaster AS SaleFact INNER JOIN
    dbo.SaleFactorDetail AS Sfd ON SaleFact.GSaleFactorMasterID = Sfd.GSaleFactorMasterID INNER JOIN
    dbo.tblCustomer ON SaleFact.GCustomerID = dbo.tblCustomer.GCustomerID INNER JOIN
    dbo.tblInv ON SaleFact.GInvID = dbo.tblInv.GInvID INNER JOIN
    dbo.Branches ON SaleFact.GBranchID = dbo.Branches.GBranchId INNER JOIN
    dbo.View_KalaService AS Kala ON Sfd.GKalaID = Kala.GKalaID INNER JOIN
    dbo.tblInv AS Inv ON Sfd.GInvId = Inv.GInvID LEFT OUTER JOIN
    dbo.View_KalaService AS AKala ON Sfd.GAwardKalaID = AKala.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS Su ON Sfd.GKalaSecUnitID = Su.GSecUnitID LEFT OUTER JOIN
    dbo.tblCoding AS Cd ON SaleFact.GMPorsantAccID = Cd.GAccID LEFT OUTER JOIN
    dbo.tblCoding ON SaleFact.GMDaryaftAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl ON SaleFact.GSubDetailID5 = Sdtl.GSubDetailID LEFT OUTER JOIN
    dbo.SaleContract AS Sc ON Sfd.SaleContractId = Sc.SaleContractId";

            // The view is altered first. It does not read the staging table, so its order relative
            // to the drop below does not matter.
            ExecuteCommand(query);

            // The staging table is dropped and recreated so that its columns match the current
            // layout. Any rows staged but not yet imported are lost. DROP TABLE without IF EXISTS
            // raises an error when the table is absent, so the table must already exist at this
            // point.
            query = @"DROP TABLE [dbo].[SaleFactorExcel]";
            // This must run before the CREATE TABLE below, because a table named SaleFactorExcel
            // cannot be created while the old one still exists; the new table also restarts its
            // identity numbering at 1.
            ExecuteCommand(query);

            // Every business column is nvarchar, so spreadsheet cells load without conversion
            // errors. Numbers are converted only inside usp_SaleFactorExcel. The ردیف column stays
            // text here, because the procedure assigns RowId itself. GSaleFactorMasterID starts
            // null for new invoices and is filled in by the procedure after the master insert.
            query = @"CREATE TABLE [dbo].[SaleFactorExcel](
    [SaleFactorExcelID] [int] IDENTITY(1,1) NOT NULL,
    [GSaleFactorMasterID] [uniqueidentifier] NULL,
    [شماره فاکتور] [nvarchar](10) NULL,
    [عطف] [nvarchar](10) NULL,
    [تاریخ] [nvarchar](10) NULL,
    [کد وضعیت] [nvarchar](10) NULL,
    [کد نحوه فروش] [nvarchar](10) NULL,
    [کد محل تحویل] [nvarchar](10) NULL,
    [شرح فاکتور] [nvarchar](500) NULL,
    [ماه های اشتراک] [nvarchar](10) NULL,
    [کسور ب م ح] [nvarchar](50) NULL,
    [GBranchID] [uniqueidentifier] NULL,
    [کد مرکز فروش] [nvarchar](10) NULL,
    [نام مرکز فروش] [nvarchar](50) NULL,
    [GInvID] [uniqueidentifier] NULL,
    [کد انبار] [nvarchar](10) NULL,
    [نام انبار] [nvarchar](50) NULL,
    [GCustomerID] [uniqueidentifier] NULL,
    [کد مشتری] [nvarchar](10) NULL,
    [نام مشتری] [nvarchar](50) NULL,
    [GSubDetailID5] [uniqueidentifier] NULL,
    [کد سطح 5] [nvarchar](10) NULL,
    [نام سطح 5] [nvarchar](50) NULL,
    [GOrderStockID] [uniqueidentifier] NULL,
    [GSanadID] [uniqueidentifier] NULL,
    [GMDaryaftAccID] [uniqueidentifier] NULL,
    [کد حساب دریافت از مشتری] [nvarchar](10) NULL,
    [عنوان حساب دریافت از مشتری] [nvarchar](50) NULL,
    [GMPorsantAccID] [uniqueidentifier] NULL,
    [کد حساب پورسانت بازاریاب] [nvarchar](10) NULL,
    [عنوان حساب پورسانت بازاریاب] [nvarchar](50) NULL,
    [شرح فاکتور 1] [nvarchar](150) NULL,
    [شرح فاکتور 2] [nvarchar](150) NULL,
    [شرح فاکتور 3] [nvarchar](150) NULL,
    [شرح فاکتور 4] [nvarchar](150) NULL,
    [شرح فاکتور 5] [nvarchar](150) NULL,
    [شماره رسمی] [nvarchar](10) NULL,
    [نوع مشمول] [nvarchar](10) NULL,
    [محاسبه ارزش افزوده] [nvarchar](10) NULL,
    [درخواست کننده] [nvarchar](50) NULL,
    [ردیف] [nvarchar](10) NULL,
    [GInvIDDetail] [uniqueidentifier] NULL,
    [کد انبار کالا] [nvarchar](10) NULL,
    [نام انبار کالا] [nvarchar](50) NULL,
    [GGroupID] [uniqueidentifier] NULL,
    [کد گروه کالا] [nvarchar](10) NULL,
    [نام گروه کالا] [nvarchar](50) NULL,
    [GroupID] [nvarchar](10) NULL,
    [GKalaID] [uniqueidentifier] NULL,
    [کد کالا] [nvarchar](50) NULL,
    [نام کالا] [nvarchar](100) NULL,
    [واحد] [nvarchar](50) NULL,
    [GKalaSecUnitID] [uniqueidentifier] NULL,
    [واحد2] [nvarchar](50) NULL,
    [مقدار فروش] [nvarchar](50) NULL,
    [مبلغ واحد] [nvarchar](50) NULL,
    [مقدار واحد2] [nvarchar](50) NULL,
    [شماره سفارش] [nvarchar](50) NULL,
    [شماره ردیابی] [nvarchar](50) NULL,
    [شرح اقلام] [nvarchar](100) NULL,
    [AwardGGroupID] [uniqueidentifier] NULL,
    [کد گروه جایزه] [nvarchar](50) NULL,
    [نام گروه جایزه] [nvarchar](50) NULL,
    [AwardGroupID] [nvarchar](50) NULL,
    [GAwardKalaID] [uniqueidentifier] NULL,
    [کد جایزه] [nvarchar](50) NULL,
    [نام جایزه] [nvarchar](100) NULL,
    [واحد جایزه] [nvarchar](50) NULL,
    [مقدار جایزه] [nvarchar](50) NULL,
    [شماره قرارداد] [nvarchar](10) NULL,
    [از سریال] [nvarchar](50) NULL,
    [تا سریال] [nvarchar](50) NULL,
    [درصد قرارداد] [nvarchar](10) NULL,
    [فی ارز] [nvarchar](18) NULL,
    [نرخ ارز] [nvarchar](18) NULL
    CONSTRAINT [PK_SaleFactorExcel] PRIMARY KEY CLUSTERED
(
    [SaleFactorExcelID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            // The procedure below reads this table by the same Persian column names, so a column
            // renamed here must also be renamed in the procedure text.
            ExecuteCommand(query);

            // The import runs in a fixed order. Staged rows with no known master ID create new
            // masters, and those IDs are written back by matching invoice number and date within
            // @FinancialYear and @GuCode. Each master of a staged row then takes every non-null
            // staged value. All detail, element and visitor rows of staged masters are deleted and
            // rebuilt, which depends on that write-back. Numeric cells lose their commas before
            // conversion. SaleContractPrice is percent × quantity × price / 100, so 5, 10 and
            // 2,000 give 1000. Lines still at RowId 0 are numbered per invoice, and the staged row
            // count is returned.
            query = @"ALTER PROCEDURE [dbo].[usp_SaleFactorExcel]
(
    @FinancialYear int,
    @GuCode uniqueidentifier
)
AS
BEGIN
	INSERT INTO [SaleFactorMaster] ([SaleFactorNo], [SaleFactorDate], [ReceiptTypeCode], [SaleFactorStatusCode], [TypeSaleCode], [TransferLocationCode], [MabnaKind],
		[AccYear], [SaleFactorDesc], [CreditDuration], [Kosor], [DaryaftKindCode], [AtfNo], [IsPersonal], [Discount], [PercentDiscount], [GBranchID], [GCustomerID],
		[GInvID], [GCreatedBy], [GSubDetailID4], [GSubDetailID5], [GOrderStockID], [GDaryaftID], [GSanadID], [GMDaryaftAccID], [GMPorsantAccID], [CreatedDate],
		[SaleFactorDescript1], [SaleFactorDescript2], [SaleFactorDescript3], [SaleFactorDescript4], [SaleFactorDescript5], [ShowCustomerDebit], [GReceiptTypeID],
		[IsLegal], [LegalNo], [SendWaysCode], [GTahvilGirandeID], [GCurrencyTypeID], [CurrencyRate], [NeedToEdit])
	SELECT DISTINCT [شماره فاکتور], [تاریخ], 1, [کد وضعیت], [کد نحوه فروش], [کد محل تحویل], 1, @FinancialYear, [شرح فاکتور], [ماه های اشتراک], [کسور ب م ح], 1,
		[عطف], CAST(0 AS BIT), 0, 0, Branches.GBranchID, tblCustomer.GCustomerID, tblInv.GInvID, @GuCode, tblCustomer.GSubDetailID, tblSubDetailGroup.GSubDetailID,
		NULL, NULL, NULL, ISNULL(dbo.SaleFactorExcel.[GMDaryaftAccID], DaryaftAcc.GAccID), ISNULL(dbo.SaleFactorExcel.[GMPorsantAccID], PorsantAcc.GAccID), [تاریخ], [شرح فاکتور 1], [شرح فاکتور 2], [شرح فاکتور 3], [شرح فاکتور 4],
		[شرح فاکتور 5], CAST(1 AS BIT), NULL, CAST(1 AS BIT), [شماره رسمی], 1, NULL, NULL, 0, CAST(1 AS BIT)
	FROM dbo.SaleFactorExcel INNER JOIN
		dbo.Branches ON dbo.SaleFactorExcel.[کد مرکز فروش] = dbo.Branches.BranchCode INNER JOIN
		dbo.tblInv ON dbo.SaleFactorExcel.[کد انبار] = dbo.tblInv.InvCode INNER JOIN
		dbo.tblCustomer ON dbo.SaleFactorExcel.[کد مشتری] = dbo.tblCustomer.CustNo LEFT OUTER JOIN
		dbo.tblCoding AS DaryaftAcc ON dbo.SaleFactorExcel.[کد حساب دریافت از مشتری] = DaryaftAcc.AccCode LEFT OUTER JOIN
		dbo.tblCoding AS PorsantAcc ON dbo.SaleFactorExcel.[کد حساب پورسانت بازاریاب] = PorsantAcc.AccCode LEFT OUTER JOIN
		dbo.tblSubDetailGroup ON dbo.SaleFactorExcel.[کد سطح 5] = dbo.tblSubDetailGroup.SubDetailCode
	WHERE ISNULL(GSaleFactorMasterID, '00000000-0000-0000-0000-000000000000') NOT IN (SELECT GSaleFactorMasterID FROM SaleFactorMaster)
	UPDATE dbo.SaleFactorExcel SET GSaleFactorMasterID = dbo.SaleFactorMaster.GSaleFactorMasterID
	FROM   dbo.SaleFactorExcel INNER JOIN
			dbo.SaleFactorMaster ON dbo.SaleFactorExcel.[شماره فاکتور] = dbo.SaleFactorMaster.SaleFactorNo AND
			dbo.SaleFactorExcel.تاریخ = dbo.SaleFactorMaster.SaleFactorDate
	WHERE  dbo.SaleFactorMaster.AccYear = @FinancialYear AND dbo.SaleFactorMaster.GCreatedBy = @GuCode
	UPDATE SaleFactorMaster SET
		SaleFactorDate = ISNULL(SE.تاریخ, SaleFactorMaster.SaleFactorDate),
		TypeSaleCode = ISNULL(SE.[کد نحوه فروش], SaleFactorMaster.TypeSaleCode),
		SaleFactorDesc = ISNULL(SE.[شرح فاکتور], SaleFactorMaster.SaleFactorDesc),
		CreditDuration = ISNULL(SE.[ماه های اشتراک], SaleFactorMaster.CreditDuration),
		Kosor = ISNULL(SE.[کسور ب م ح], SaleFactorMaster.Kosor),
		AtfNo = ISNULL(SE.عطف, SaleFactorMaster.AtfNo),
		GBranchID = ISNULL(SE.GBranchId, SaleFactorMaster.GBranchID),
		GCustomerID = ISNULL(SE.GCustomerID, SaleFactorMaster.GCustomerID),
		GInvID = ISNULL(SE.GInvID, SaleFactorMaster.GInvID),
		GLastUpdatedBy = @GuCode,
		LastUpdatedDate = ISNULL(SE.تاریخ, SaleFactorMaster.LastUpdatedDate),
		GSubDetailID4 = ISNULL(SE.GSubDetailID4, SaleFactorMaster.GSubDetailID4),
		GSubDetailID5 = ISNULL(SE.GSubDetailID5, SaleFactorMaster.GSubDetailID5),
		GMDaryaftAccID = ISNULL(SE.GMDaryaftAccID, SaleFactorMaster.GMDaryaftAccID),
		GMPorsantAccID = ISNULL(SE.GMPorsantAccID, SaleFactorMaster.GMPorsantAccID),
		SaleFactorDescript1 = ISNULL(SE.[شرح فاکتور 1], SaleFactorMaster.SaleFactorDescript1),
		SaleFactorDescript2 = ISNULL(SE.[شرح فاکتور 2], SaleFactorMaster.SaleFactorDescript2),
		SaleFactorDescript3 = ISNULL(SE.[شرح فاکتور 3], SaleFactorMaster.SaleFactorDescript3),
		SaleFactorDescript4 = ISNULL(SE.[شرح فاکتور 4], SaleFactorMaster.SaleFactorDescript4),
		SaleFactorDescript5 = ISNULL(SE.[شرح فاکتور 5], SaleFactorMaster.SaleFactorDescript5),
		LegalNo = ISNULL(SE.[شماره رسمی], SaleFactorMaster.LegalNo),
		NeedToEdit = CAST(1 AS BIT)
	FROM  SaleFactorMaster INNER JOIN
		(SELECT DISTINCT dbo.SaleFactorExcel.GSaleFactorMasterID, dbo.SaleFactorExcel.عطف, dbo.SaleFactorExcel.تاریخ, dbo.SaleFactorExcel.[کد نحوه فروش],
				dbo.SaleFactorExcel.[کد محل تحویل], dbo.SaleFactorExcel.[شرح فاکتور], dbo.SaleFactorExcel.[ماه های اشتراک], dbo.SaleFactorExcel.[کسور ب م ح],
				dbo.Branches.GBranchId, dbo.tblInv.GInvID, dbo.tblCustomer.GCustomerID, dbo.tblCustomer.GSubDetailID AS GSubDetailID4,
				dbo.tblSubDetailGroup.GSubDetailID AS GSubDetailID5, DaryaftAcc.GAccID AS GMDaryaftAccID, PorsantAcc.GAccID AS GMPorsantAccID,
				dbo.SaleFactorExcel.[شرح فاکتور 1], dbo.SaleFactorExcel.[شرح فاکتور 2], dbo.SaleFactorExcel.[شرح فاکتور 3], dbo.SaleFactorExcel.[شرح فاکتور 4],
				dbo.SaleFactorExcel.[شرح فاکتور 5], dbo.SaleFactorExcel.[شماره رسمی]
		FROM    dbo.SaleFactorExcel INNER JOIN
				dbo.Branches ON dbo.SaleFactorExcel.[کد مرکز فروش] = dbo.Branches.BranchCode INNER JOIN
				dbo.tblInv ON dbo.SaleFactorExcel.[کد انبار] = dbo.tblInv.InvCode INNER JOIN
				dbo.tblCustomer ON dbo.SaleFactorExcel.[کد مشتری] = dbo.tblCustomer.CustNo LEFT OUTER JOIN
				dbo.tblCoding AS DaryaftAcc ON dbo.SaleFactorExcel.[کد حساب دریافت از مشتری] = DaryaftAcc.AccCode LEFT OUTER JOIN
				dbo.tblCoding AS PorsantAcc ON dbo.SaleFactorExcel.[کد حساب پورسانت بازاریاب] = PorsantAcc.AccCode LEFT OUTER JOIN
				dbo.tblSubDetailGroup ON dbo.SaleFactorExcel.[کد سطح 5] = dbo.tblSubDetailGroup.SubDetailCode) AS SE ON SaleFactorMaster.GSaleFactorMasterID = SE.GSaleFactorMasterID
	DELETE FROM SaleFactorDetail WHERE GSaleFactorMasterID IN (SELECT GSaleFactorMasterID FROM dbo.SaleFactorExcel)
	DELETE FROM SaleFactorDetailElement WHERE GSaleFactorID IN (SELECT GSaleFactorMasterID FROM dbo.SaleFactorExcel)
	DELETE FROM SaleFactorElement WHERE GSaleFactorMasterID IN (SELECT GSaleFactorMasterID FROM dbo.SaleFactorExcel)
	DELETE FROM SaleFactorToVisitor WHERE GSaleFactorId IN (SELECT GSaleFactorMasterID FROM dbo.SaleFactorExcel)
	SELECT * INTO #KalaService FROM View_KalaService WHERE LEN(KalaNo) > 0 OR GKalaID <> '11111111-1111-1111-1111-111111111111'
	INSERT INTO [SaleFactorDetail] ([Quantity], [UnitPrice], [SecUnitQuantity], [SecUnitPrice], [OtherCost], [Discount],[OtherCost_Koli],
		[Discount_Koli],[SefareshNo], [RadyabiNo], [GSaleFactorMasterID], [GKalaID], [GKalaSecUnitID], [AutoASsembly], [Descript], [GAwardKalaID],
		[AwardAmount], [CanChangeUnitPrice], [CurrencyPrice], [GInvID], [SaleContractId], [SaleContractPercent], [SaleContractPrice])
	SELECT REPLACE([مقدار فروش], ',', ''), REPLACE([مبلغ واحد], ',', ''), REPLACE([مقدار واحد2], ',', ''), 0, 0, 0, 0, 0, [شماره سفارش], [شماره ردیابی], [GSaleFactorMasterID], Kala.[GKalaID],
		[GKalaSecUnitID], CAST(0 AS BIT), [شرح اقلام], Award.[GKalaID] , REPLACE([مقدار جایزه], ',', ''), CAST(1 AS BIT), 0, ISNULL(DtlInv.GInvID, tblInv.GInvID),
		[SaleContractId], ISNULL(Sc.FPercent, 0) AS [SaleContractPercent], ISNULL(Sc.FPercent, 0) * CAST(REPLACE([مقدار فروش], ',', '') AS decimal(20, 8)) * CAST(REPLACE([مبلغ واحد], ',', '') AS decimal(20, 6)) / 100 AS [SaleContractPrice]
	FROM dbo.SaleFactorExcel INNER JOIN
		#KalaService AS Kala ON dbo.SaleFactorExcel.[کد کالا] = Kala.KalaNo INNER JOIN
		dbo.tblInv ON dbo.SaleFactorExcel.[کد انبار] = dbo.tblInv.InvCode LEFT OUTER JOIN
		dbo.tblInv AS DtlInv ON dbo.SaleFactorExcel.[کد انبار کالا] = DtlInv.InvCode LEFT OUTER JOIN
		#KalaService AS Award ON dbo.SaleFactorExcel.[کد جایزه] = Award.KalaNo LEFT OUTER JOIN
		dbo.SaleContract AS Sc ON dbo.SaleFactorExcel.[شماره قرارداد] = Sc.SaleContractNo
	INSERT INTO [SaleFactorElement] ([ElementPrice],[ElementPercent],[GSaleFactorMasterID],[GSaleElementID])
	SELECT DISTINCT [مبلغ],[درصد],SaleFactorExcel.GSaleFactorMasterID, SaleElement.GSaleElementsID
	FROM dbo.SaleFactorExcelElement INNER JOIN
        		dbo.SaleElement ON dbo.SaleFactorExcelElement.[کد عامل] = dbo.SaleElement.ElementCode INNER JOIN
        		dbo.SaleFactorExcel ON dbo.SaleFactorExcelElement.[شماره فاکتور] = dbo.SaleFactorExcel.[شماره فاکتور]
	INSERT INTO [SaleFactorDetailElement] ([CalcKindCode],[ElementPercent],[ElementPrice],[GSaleFactorDetailID],[GSaleFactorID],[GElementID])
	SELECT [CalcKindCode],[درصد],[مبلغ],SaleFact.GSaleFactorDetailID, SaleFact.GSaleFactorMasterID,SaleElement.GSaleElementsID
	FROM dbo.SaleFactorExcelDetailElement INNER JOIN
		dbo.SaleElement ON dbo.SaleFactorExcelDetailElement.[کد عامل] = dbo.SaleElement.ElementCode INNER JOIN
			(SELECT DISTINCT dbo.SaleFactorExcel.GSaleFactorMasterID, dbo.SaleFactorExcel.[شماره فاکتور], Kala.KalaNo,
					dbo.SaleFactorDetail.GSaleFactorDetailID, dbo.SaleFactorExcel.[مقدار فروش], dbo.SaleFactorExcel.[مبلغ واحد]
			FROM    dbo.SaleFactorExcel INNER JOIN
					dbo.SaleFactorDetail ON dbo.SaleFactorExcel.GSaleFactorMasterID = dbo.SaleFactorDetail.GSaleFactorMasterID INNER JOIN
					#KalaService AS Kala ON dbo.SaleFactorDetail.GKalaID = Kala.GKalaID) AS SaleFact ON
		dbo.SaleFactorExcelDetailElement.[شماره فاکتور] = SaleFact.[شماره فاکتور] AND dbo.SaleFactorExcelDetailElement.[کد کالا] = SaleFact.KalaNo AND
		dbo.SaleFactorExcelDetailElement.مقدار = SaleFact.[مقدار فروش] AND dbo.SaleFactorExcelDetailElement.[مبلغ واحد] = SaleFact.[مبلغ واحد]
	INSERT INTO [SaleFactorToVisitor] ([Porsant],[IsTafzil5],[SaleReturn],[GVisitorID],[GSaleFactorId])
	SELECT DISTINCT [درصد پورسانت],CAST(CASE WHEN [کد سطح 5] IS NULL THEN 0 ELSE 1 END AS BIT),1,View_AllVisitors.GVisitorID,SaleFactorExcel.GSaleFactorMasterID
	FROM dbo.SaleFactorExcelVisitor INNER JOIN
		dbo.SaleFactorExcel ON dbo.SaleFactorExcelVisitor.[شماره فاکتور] = dbo.SaleFactorExcel.[شماره فاکتور] INNER JOIN
		dbo.View_AllVisitors ON dbo.SaleFactorExcelVisitor.[کد ویزیتور] = dbo.View_AllVisitors.VizitorCode
	UPDATE SaleFactorDetail SET RowId = NewRowId
	FROM SaleFactorDetail INNER JOIN
		(SELECT GSaleFactorDetailID, ROW_NUMBER() OVER (PARTITION BY GSaleFactorMasterID ORDER BY SaleFactorDetailID) AS NewRowId
		 FROM SaleFactorDetail) AS PFD ON PFD.GSaleFactorDetailID = SaleFactorDetail.GSaleFactorDetailID
	WHERE RowId = 0
	DROP TABLE #KalaService
	SELECT COUNT(*) FROM SaleFactorExcel
END";

            // The procedure is only redefined here and is not executed. It reads
            // SaleFactorExcelElement, SaleFactorExcelDetailElement and SaleFactorExcelVisitor,
            // which this method does not create.
            ExecuteCommand(query);
        }

    }
}
