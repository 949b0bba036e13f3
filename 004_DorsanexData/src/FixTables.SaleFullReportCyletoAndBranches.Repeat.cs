/*
 * Applies schema and stored-procedure changes to a SQL Server database by building T-SQL text and
 * passing each statement to ExecuteCommand, one call per statement. Each method covers one area:
 * the detailed sales report procedure, branch closing dates, a shipping method row, branch-bound
 * multi-item discounts, and customer-to-branch links. The methods share no state beyond the reused
 * command string and the ExecuteCommand helper of the partial class. Order inside each method
 * matters: a table must gain its new columns before the procedures and views that name them are
 * altered, and a procedure or view must exist before ALTER can redefine it.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Builds usp_SaleFullReportCyleto in three steps: a stub, the empty-guid lookup rows,
        /// then the full body. A sale line is kept only when its product passes every product
        /// filter at once, because the group, brand, variety, country and model sets are
        /// intersected by inner joins into #kalaend. A caller who wants no limit on brand, for
        /// example, must still pass every brand id, including the empty guid for products that have
        /// no brand.
        /// </summary>
        private void CreateAndAlterSaleFullReportCyleto()
        {
            #region Create Procedure
            // The trivial body only makes the procedure exist, because the ALTER below fails on a
            // procedure that is not there; the ALTER then replaces this body with the real
            // definition.
            string cmd = @"CREATE Procedure [dbo].[usp_SaleFullReportCyleto]
                                AS
                                SELECT 1 AS kalaID";
            ExecuteCommand(cmd);
            #endregion

            #region Insert Empty Records
            // Each lookup table gets one row keyed by the empty guid with code '0000'. The report
            // body rewrites null or dangling brand, variety, model and country ids in tblKala to
            // the empty guid, and these rows give such products a match in the lookup tables. The
            // Not Exists guards make a rerun add nothing.
            cmd = @"DECLARE @EmptyGuid uniqueidentifier = '00000000-0000-0000-0000-000000000000'
if Not Exists (Select Top 1 * From Brand Where GBrandId = @EmptyGuid)
	INSERT INTO [dbo].[Brand] ([GBrandId],[BrandCode],[BrandName]) Values (@EmptyGuid, '0000', N'نامشخص')
if Not Exists (Select Top 1 * From [ModelKala] Where GModelKalaId = @EmptyGuid)
	INSERT INTO [dbo].[ModelKala] ([GModelKalaId],[ModelKalaCode],[ModelKalaName]) Values (@EmptyGuid, '0000', N'نامشخص')
if Not Exists (Select Top 1 * From [Country] Where GCountryId = @EmptyGuid)
	INSERT INTO [dbo].[Country] ([GCountryId],[CountryCode],[CountryName]) Values (@EmptyGuid, '0000', N'نامشخص')
if Not Exists (Select Top 1 * From [Variety] Where GVarietyId = @EmptyGuid)
	INSERT INTO [dbo].[Variety] ([GVarietyId],[VarietyCode],[VarietyName]) Values (@EmptyGuid, '0000', N'نامشخص')";
            ExecuteCommand(cmd);
            #endregion

            #region Alter Procedure
            // Every list parameter is a comma-separated string split through an XML cast: 'a, b'
            // becomes <X>a</X><X> b</X>, and each node is trimmed to 'a' or 'b' before the join.
            // An empty string yields one empty node. A null yields no rows, so that filter drops
            // every sale line. Customers come from the listed groups, plus every employee with
            // blank contact fields when @isPersonel = 1. A factor passes the visitor filter when
            // it is linked to a listed visitor, or when the empty guid is listed and the factor
            // has no visitor link.
            cmd = 
@"ALTER Procedure [dbo].[usp_SaleFullReportCyleto]
(
	@datekind    nvarchar(10),
	@custkind    nvarchar(10),
	@kalakind    nvarchar(10),
	@branchkind  nvarchar(10),
	@invkind     nvarchar(10),
	@vizitorkind nvarchar(10),
	@fromdate    nvarchar(10),
	@todate      nvarchar(10),
	@kalagroupcode nvarchar(max),
	@branchcode nvarchar(max),
	@customergroupid nvarchar(max),
	@vizitorcode nvarchar(max),
	@invcode nvarchar(max),
	@saletypecode nvarchar(max),
	@gCountryId nvarchar(max),
	@gVarietyId nvarchar(max),
	@gBrandId nvarchar(max),
	@gModelKalaId nvarchar(max),
	@isPersonel bit
)
AS
BEGIN
	DECLARE @EmptyGuid uniqueidentifier = '00000000-0000-0000-0000-000000000000'
	Update tblKala Set GBrandId = '00000000-0000-0000-0000-000000000000' Where GBrandId Is Null
	Update tblKala Set GVarietyId = '00000000-0000-0000-0000-000000000000' Where GVarietyId is null
	Update tblKala Set GModelKalaId = '00000000-0000-0000-0000-000000000000' Where GModelKalaId is null
	Update tblKala Set GCountryId = '00000000-0000-0000-0000-000000000000' Where GCountryId is null
	Update tblKala Set GBrandId = '00000000-0000-0000-0000-000000000000' Where GBrandId Not In (Select GBrandId From Brand)
	Update tblKala Set GVarietyId = '00000000-0000-0000-0000-000000000000' Where GVarietyId Not In (Select GVarietyId From Variety)
	Update tblKala Set GModelKalaId = '00000000-0000-0000-0000-000000000000' Where GModelKalaId Not In (Select GModelKalaId From ModelKala)
	Update tblKala Set GCountryId = '00000000-0000-0000-0000-000000000000' Where GCountryId Not In (Select GCountryId From Country)
	SELECT DISTINCT GKalaID Into #kalagc
	FROM View_KalaServiceWithGroup v
	INNER JOIN (
		SELECT LTRIM(RTRIM(Split.a.value('.', 'NVARCHAR(100)'))) AS GroupCodePart
		FROM (
			SELECT CAST('<X>' + REPLACE(@kalagroupcode, ',', '</X><X>') + '</X>' AS XML) AS Data
		) AS A
		CROSS APPLY Data.nodes('X') AS Split(a)
	) s ON v.GroupCode = s.GroupCodePart
	SELECT DISTINCT GKalaID Into #kalabrand
	FROM View_KalaServiceWithGroup v
	INNER JOIN (
		SELECT LTRIM(RTRIM(Split.a.value('.', 'NVARCHAR(100)'))) AS BrandIdPart
		FROM (
			SELECT CAST('<X>' + REPLACE(@gBrandId, ',', '</X><X>') + '</X>' AS XML) AS Data
		) AS A
		CROSS APPLY Data.nodes('X') AS Split(a)
	) s ON v.GBrandId = s.BrandIdPart
	SELECT DISTINCT GKalaID Into #kalaVariety
	FROM View_KalaServiceWithGroup v
	INNER JOIN (
		SELECT LTRIM(RTRIM(Split.a.value('.', 'NVARCHAR(100)'))) AS VarietyIdPart
		FROM (
			SELECT CAST('<X>' + REPLACE(@gVarietyId, ',', '</X><X>') + '</X>' AS XML) AS Data
		) AS A
		CROSS APPLY Data.nodes('X') AS Split(a)
	) s ON v.GVarietyId = s.VarietyIdPart
	SELECT DISTINCT GKalaID Into #kalaCountry
	FROM View_KalaServiceWithGroup v
	INNER JOIN (
		SELECT LTRIM(RTRIM(Split.a.value('.', 'NVARCHAR(100)'))) AS CountryIdPart
		FROM (
			SELECT CAST('<X>' + REPLACE(@gCountryId, ',', '</X><X>') + '</X>' AS XML) AS Data
		) AS A
		CROSS APPLY Data.nodes('X') AS Split(a)
	) s ON v.GCountryId = s.CountryIdPart
	SELECT DISTINCT GKalaID Into #kalaModel
	FROM View_KalaServiceWithGroup v
	INNER JOIN (
		SELECT LTRIM(RTRIM(Split.a.value('.', 'NVARCHAR(100)'))) AS ModelIdPart
		FROM (
			SELECT CAST('<X>' + REPLACE(@gModelKalaId, ',', '</X><X>') + '</X>' AS XML) AS Data
		) AS A
		CROSS APPLY Data.nodes('X') AS Split(a)
	) s ON v.GModelKalaId = s.ModelIdPart
	-- کامنت شود و باید حتما باشد --- حذف نشود
	--IF OBJECT_ID('dbo.tblKalaNotInGroup', 'U') IS NOT NULL
	--    DROP TABLE dbo.tblKalaNotInGroup;
	--IF OBJECT_ID('dbo.tblKalaNotInBrand', 'U') IS NOT NULL
	--    DROP TABLE dbo.tblKalaNotInBrand;
	--IF OBJECT_ID('dbo.tblKalaNotInModel', 'U') IS NOT NULL
	--    DROP TABLE dbo.tblKalaNotInModel;
	--IF OBJECT_ID('dbo.tblKalaNotInCountry', 'U') IS NOT NULL
	--    DROP TABLE dbo.tblKalaNotInCountry;
	--IF OBJECT_ID('dbo.tblKalaNotInVariaty', 'U') IS NOT NULL
	--    DROP TABLE dbo.tblKalaNotInVariaty;
	--Select * Into tblKalaNotInGroup
	--From tblKala Where GKalaID Not In (Select GKalaID From #kalagc)
	--Select * Into tblKalaNotInBrand
	--From tblKala Where GKalaID Not In (Select GKalaID From #kalabrand)
	--Select * Into tblKalaNotInModel
	--From tblKala Where GKalaID Not In (Select GKalaID From #kalaModel)
	--Select * Into tblKalaNotInCountry
	--From tblKala Where GKalaID Not In (Select GKalaID From #kalaCountry)
	--Select * Into tblKalaNotInVariaty
	--From tblKala Where GKalaID Not In (Select GKalaID From #kalaVariety)
	SELECT DISTINCT #kalagc.GKalaID Into #kalaend
	From #kalagc INNER JOIN
	#kalabrand On #kalagc.GKalaID = #kalabrand.GKalaID INNER JOIN
	#kalaModel On #kalagc.GKalaID = #kalaModel.GKalaID INNER JOIN
	#kalaCountry On #kalagc.GKalaID = #kalaCountry.GKalaID INNER JOIN
	#kalaVariety On #kalagc.GKalaID = #kalaVariety.GKalaID
	Select v.* Into #kala
	From View_KalaServiceWithGroup v
	INNER JOIN
	#kalaend k On v.GKalaID = k.GKalaID
	--Select * Into tblKalaNotInkala
	--From tblKala Where GKalaID Not In (Select GKalaID From #kala)
	SELECT * Into #branch
	FROM Branches b
	INNER JOIN (
		SELECT LTRIM(RTRIM(Split.a.value('.', 'NVARCHAR(100)'))) AS BranchIdPart
		FROM (
			SELECT CAST('<X>' + REPLACE(@branchcode, ',', '</X><X>') + '</X>' AS XML) AS Data
		) AS A
		CROSS APPLY Data.nodes('X') AS Split(a)
	) s ON b.GBranchId = s.BranchIdPart
	Select GCustomerID , v.Code , v.[Name] , v.ProvinceName , v.CityNameFarsi, v.Mobile ,
	v.CompanyName , v.CrmIndustryTitle , v.CustDesc , v.CustomerGroupName , v.Semat into #customer
	FROM View_Customer v
	INNER JOIN (
		SELECT LTRIM(RTRIM(Split.a.value('.', 'NVARCHAR(100)'))) AS CustomerIdPart
		FROM (
			SELECT CAST('<X>' + REPLACE(@customergroupid, ',', '</X><X>') + '</X>' AS XML) AS Data
		) AS A
		CROSS APPLY Data.nodes('X') AS Split(a)
	) s ON v.GCustomerGroupID = s.CustomerIdPart
	Union All
	Select GempID as GCustomerID , v.Code , v.[Name] , '' as ProvinceName , '' as CityNameFarsi, '' as Mobile ,
	'' as CompanyName , '' as CrmIndustryTitle , '' as CustDesc , N'پرسنل' as CustomerGroupName , '' as Semat
	FROM View_Employ v
	Where @isPersonel = 1
	SELECT * INTO #vizitor
	FROM View_AllVisitors v
	INNER JOIN (
		SELECT LTRIM(RTRIM(Split.a.value('.', 'NVARCHAR(100)'))) AS VizitorIdPart
		FROM (
			SELECT CAST('<X>' + REPLACE(@vizitorcode, ',', '</X><X>') + '</X>' AS XML) AS Data
		) AS A
		CROSS APPLY Data.nodes('X') AS Split(a)
	) s ON v.VizitorCode = s.VizitorIdPart
	Select * Into #FactorVizitor
	From
	(Select Distinct [GSaleFactorId]
	From [SaleFactorToVisitor] f
	Inner Join #vizitor v On f.GVisitorID = v.GVisitorID
	Union All
	Select [GSaleFactorMasterID] From [SaleFactorMaster]
	Where @EmptyGuid In (Select GVisitorID From #vizitor) And
	[GSaleFactorMasterID] Not In (Select [GSaleFactorId] From [SaleFactorToVisitor])) t1
	SELECT * INTO #inv
	FROM tblInv v
	INNER JOIN (
		SELECT LTRIM(RTRIM(Split.a.value('.', 'NVARCHAR(100)'))) AS InvIdPart
		FROM (
			SELECT CAST('<X>' + REPLACE(@invcode, ',', '</X><X>') + '</X>' AS XML) AS Data
		) AS A
		CROSS APPLY Data.nodes('X') AS Split(a)
	) s ON v.InvCode = s.InvIdPart
	Select m.*, d.[Quantity], d.[UnitPrice], d.[SecUnitQuantity], d.[SecUnitPrice]
		  ,d.[OtherCost],d.[Discount] as [DDiscount], d.[DaryaftKindCode] as DDaryaftKindCode
		  ,[OtherCost_Koli],[Discount_Koli],[GSaleFactorDetailID],[SefareshNo],[RadyabiNo]
		  ,[GKalaID],[GKalaSecUnitID],[KalaNo],[AutoAssembly],[Descript],[SaleType]
		  ,[GAwardKalaID],[AwardAmount],[CanChangeUnitPrice],[CurrencyPrice],[OFFPercent]
		  ,[OrginalUnitPrice],d.[GInvId] as DGinvId,d.[GOrderStockID] as DGOrderStockID
		  ,[SumCurrencyPrice],[BrokerId],d.[PishDaryaftPrice] as DPishDaryaftPrice
		  ,[CanChangeAward],[FromSerial],[ToSerial],[SaleContractId],[SaleContractPercent]
		  ,[SaleContractPrice],[UniqueId],[GOperatorId],d.[EstelamNo] as DEstelamNo
		  ,d.[EstelamDate] as DEstelamDate,[EstelamAnswerDate],d.[GCurrencyTypeID] as DGCurrencyTypeID
		  ,d.[CurrencyRate] as DCurrencyRate,[GAttributeDetailID],[SaleFactorDetailStatusCode]
		  ,[ReasonOkNokDesc],d.[FaniExpireDate] as DFaniExpireDate,d.[MaliExpireDate] as DMaliExpireDate
		  ,d.[MohlatTahvilDate] as DMohlatTahvilDate,d.[MainTahvilDate] as DMainTahvilDate
		  ,d.[PenaltyPercent] as DPenaltyPercent,d.[PenaltyPrice] as DPenaltyPrice
		  ,[RowId],[OtherCost_Koli2],[Discount_Koli2],[OtherCostPrice],[CanChangeDiscount]
		  ,[AyarPrice],[RialPrice],[Sepordeh10],[TadilJahani],[Fixed],[RialFixed],[NerkhArzRooz]
		  ,[ExtFld1],[ExtFld2],[ExtFld3]
		  Into #salefactor
	From SaleFactorMaster m INNER JOIN
		SaleFactorDetail d On m.GSaleFactorMasterID = d.GSaleFactorMasterID
	Where m.SaleFactorDate Between @fromdate And @todate
	Select #salefactor.SaleFactorNo as [شماره], #salefactor.SaleFactorDate as [تاریخ],
		#customer.Code as [کد_مشتری], #customer.[Name] as [نام_مشتری], #customer.CustomerGroupName as [گروه_مشتری],
		#kala.KalaNo as [کد_کالا], #kala.KalaName as [نام_کالا], #kala.vahed1 as [واحد],
		[Quantity] as [مقدار], [UnitPrice] as [فی], Quantity * UnitPrice as [مبلغ_کالا],
		[DDiscount] as [تخفیف_سطری], Quantity * UnitPrice - DDiscount as [مبلغ_پس_از_تخفیف], [OtherCost] as [ارزش_افزوده],
		[Discount_Koli] as [تخفیف_کلی],
		[OtherCost_Koli] as [سایر_اضافات], [SefareshNo] as [سفارش] ,[RadyabiNo] as [ردیابی],
		[SecUnitQuantity] as [مقدارواحد2], [SecUnitPrice] as [فی_واحد2],
		[Descript] as [شرح_فاکتور] ,[AwardAmount] as [مقدار_جایزه], [CurrencyPrice] as [نرخ_ارز],
		[OFFPercent] as [درصد_تخفیف], [SumCurrencyPrice] as [مبلغ_ارز], [ReasonOkNokDesc] as [دلیل_رد_قبول],
		[OtherCost_Koli2] as [سایر_هزینه_ها2], [Discount_Koli2] as [تخفیف_کلی2], [OtherCostPrice] as [سایر_اضافات],
		#customer.ProvinceName as [استان], #customer.CityNameFarsi as [شهر], #customer.Mobile as [موبایل],
		#customer.Semat as [سمت], #customer.CrmIndustryTitle as [صنعت], #customer.CustDesc as [توضیحات],
		#kala.barCode as [بارکد], #kala.FaniNo as [شماره_فنی],
		#kala.GroupName as [گروه_کالا], #kala.KalaDesc as [شرح1_کالا],
		#kala.KalaDesc2 as [شرح2_کالا], #kala.KalaDesc3 as [شرح3_کالا], #kala.KalaDesc4 as [شرح4_کالا],
		#kala.PeygiriNo as [پیگیری], #inv.InvCode as [کد_انبار], #inv.InvName as [نام_انبار],
		#branch.BranchCode as [کد_شعبه], #branch.BranchName as [نام_شعبه]
	From #salefactor INNER JOIN
		#kala on #kala.GKalaID = #salefactor.GKalaID INNER JOIN
		#inv on #inv.GInvID = #salefactor.DGinvId INNER JOIN
		#branch on #branch.GBranchId = #salefactor.GBranchID INNER JOIN
		#customer on #customer.GCustomerID = #salefactor.GCustomerID INNER JOIN
		#FactorVizitor on #salefactor.GSaleFactorMasterID = #FactorVizitor.GSaleFactorId
	--Select * From #salefactor
	Drop Table #kala
	Drop Table #branch
	Drop Table #customer
	Drop Table #vizitor
	Drop Table #inv
	Drop Table #kalabrand
	Drop Table #kalaVariety
	Drop Table #kalaModel
	Drop Table #kalaCountry
	Drop Table #kalagc
	Drop Table #kalaend
	Drop Table #salefactor
	Drop Table #FactorVizitor
END";
            // Dates are compared as nvarchar text, so the inclusive Between range orders correctly
            // only when all dates share one fixed-width, zero-padded form. Each output row is one
            // factor detail line that matched every filtered set, and a line missing from any set
            // is dropped. The warehouse comes from the detail's own GInvId and the branch from the
            // master. With Quantity 3, UnitPrice 1000 and DDiscount 200, the two derived amount
            // columns show 3000 and 2800.
            ExecuteCommand(cmd);
            #endregion
        }

        /// <summary>
        /// Adds operation-closing and factor-closing dates to Branches, rebuilds its primary key,
        /// and redefines the insert and update procedures so they carry both dates.
        /// </summary>
        private void Branches()
        {
            #region Alter Table - Add Column

            // The column is nullable, so existing branch rows need no value; it holds date text of
            // the same nvarchar(10) width as the other dates in these procedures.
            string cmd = @"ALTER TABLE dbo.Branches ADD CloseOperationDate nvarchar(10) NULL";
            ExecuteCommand(cmd);
            #endregion

            #region Alter Table - Primary Key
            // A table holds only one primary key, so the old constraint must be dropped before the
            // next statement can add it again.
            cmd = @"ALTER TABLE dbo.Branches DROP CONSTRAINT PK_Branches";
            ExecuteCommand(cmd);

            // The key is rebuilt as a clustered index on GBranchId. The add fails if any GBranchId
            // is null or repeated.
            cmd = @"ALTER TABLE dbo.Branches ADD CONSTRAINT
        	PK_Branches PRIMARY KEY CLUSTERED
        	(
        	GBranchId
        	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(cmd);
            #endregion

            // The result of ExecuteCommand gates the copy below. Only when this ALTER succeeds do
            // existing branches start with a factor-closing date equal to their operation-closing
            // date. When it does not succeed, stored values are left as they are.
            cmd = @"ALTER TABLE dbo.Branches ADD CloseFactorDate nvarchar(10) NULL";
            if (ExecuteCommand(cmd))
            {
                cmd = @"UPDATE dbo.Branches SET CloseFactorDate = CloseOperationDate";
                ExecuteCommand(cmd);
            }

            #region Alter Procedure
            // The branch id is generated with NEWID inside the procedure and returned as a one-row
            // result set named GBranchId, since callers do not supply it. SET NOCOUNT ON keeps the
            // insert's row-count message out of the results.
            cmd = @"ALTER PROCEDURE [dbo].[usp_BranchesInsert]
(
    @BranchCode nvarchar(5),
    @BranchName nvarchar(50),
    @CloseOperationDate nvarchar(10),
    @CloseFactorDate nvarchar(10),
    @GSubDetailID uniqueidentifier,
    @GCompanyID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GBranchID uniqueidentifier
SET @GBranchID = NEWID()
INSERT INTO [Branches] (
    [GBranchID],
    [BranchCode],
    [BranchName],
    [CloseOperationDate],
    [CloseFactorDate],
    [GSubDetailID],
    [GCompanyID]
) VALUES (
    @GBranchID,
    @BranchCode,
    @BranchName,
    @CloseOperationDate,
    @CloseFactorDate,
    @GSubDetailID,
    @GCompanyID
)
SELECT @GBranchID AS GBranchId";
            ExecuteCommand(cmd);


            // Overwrites every listed column of the matching branch, so callers must pass current
            // values for fields they are not changing, and a null date clears that date. An
            // unknown @GBranchId updates no row.
            cmd = @"ALTER PROCEDURE [dbo].[usp_BranchesUpdate]
(
    @GBranchId uniqueidentifier,
    @BranchCode nvarchar(5),
    @BranchName nvarchar(50),
    @CloseOperationDate nvarchar(10),
    @CloseFactorDate nvarchar(10),
    @GSubDetailID uniqueidentifier,
    @GCompanyID uniqueidentifier
)
AS
SET NOCOUNT ON
UPDATE
    [Branches]
SET
    [BranchCode] = @BranchCode,
    [BranchName] = @BranchName,
    [CloseOperationDate] = @CloseOperationDate,
    [CloseFactorDate] = @CloseFactorDate,
    [GSubDetailID] = @GSubDetailID,
    [GCompanyID] = @GCompanyID
WHERE
    [GBranchId] = @GBranchId";
            ExecuteCommand(cmd);
            #endregion
        }

        private void FactorSendWays()
        {
            // Adds a freight method with SendWaysCode 4 and price 0. Unlike the report's lookup
            // inserts, this statement has no Not Exists guard.
            string cmd =
                @"INSERT INTO FactorSendWays ([SendWaysCode], [SendWaysName], [SendWaysPrice]) VALUES (4, N'باربری', 0)";
            ExecuteCommand(cmd);
        }

        /// <summary>
        /// Lets a multi-item discount be tied to one branch, or to none when GBranchId is null.
        /// </summary>
        private void DiscountMultiKala()
        {
            #region Alter Table
            // The column is nullable, so existing discount rows stay valid without a branch.
            string cmd = @"ALTER TABLE DiscountMultiKala ADD GBranchId uniqueidentifier NULL";
            ExecuteCommand(cmd);
            #endregion
            #region Alter Procedure
            // @GBranchId defaults to NULL, so callers that omit it still work and create a
            // discount with no branch. The new id comes from NEWID and is returned as a one-row
            // result set.
            cmd = @"ALTER PROCEDURE [dbo].[usp_DiscountMultiKalaInsert] (
	@DiscountMultiKalaNo nvarchar(10),
	@DiscountMultiKalaDesc nvarchar(500),
	@FromDate nvarchar(10),
	@ToDate nvarchar(10),
	@KalaQuantity decimal(18, 4),
	@DiscountPercent decimal(6, 2),
	@GCreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@GLastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10),
	@GBranchId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
DECLARE @DiscountMultiKalaId uniqueidentifier
SET @DiscountMultiKalaId = NEWID()
INSERT INTO [DiscountMultiKala] (
	[DiscountMultiKalaId],
	[GBranchId],
	[DiscountMultiKalaNo],
	[DiscountMultiKalaDesc],
	[FromDate],
	[ToDate],
	[KalaQuantity],
	[DiscountPercent],
	[GCreatedBy],
	[CreatedDate],
	[GLastUpdatedBy],
	[LastUpdatedDate]
) VALUES (
	@DiscountMultiKalaId,
	@GBranchId,
	@DiscountMultiKalaNo,
	@DiscountMultiKalaDesc,
	@FromDate,
	@ToDate,
	@KalaQuantity,
	@DiscountPercent,
	@GCreatedBy,
	@CreatedDate,
	@GLastUpdatedBy,
	@LastUpdatedDate
)
SELECT @DiscountMultiKalaId AS DiscountMultiKalaId";
            ExecuteCommand(cmd);

            // Here @GBranchId has no default, so every caller must pass it, and passing NULL
            // detaches the discount from its branch. All other fields are overwritten as well,
            // including the creator fields.
            cmd = @"ALTER PROCEDURE [dbo].[usp_DiscountMultiKalaUpdate] (
	@DiscountMultiKalaId uniqueidentifier,
	@GBranchId uniqueidentifier,
	@DiscountMultiKalaNo nvarchar(10),
	@DiscountMultiKalaDesc nvarchar(500),
	@FromDate nvarchar(10),
	@ToDate nvarchar(10),
	@KalaQuantity decimal(18, 4),
	@DiscountPercent decimal(6, 2),
	@GCreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@GLastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10)
)
AS
SET NOCOUNT ON
UPDATE [DiscountMultiKala] SET
	[GBranchId] = @GBranchId,
	[DiscountMultiKalaNo] = @DiscountMultiKalaNo,
	[DiscountMultiKalaDesc] = @DiscountMultiKalaDesc,
	[FromDate] = @FromDate,
	[ToDate] = @ToDate,
	[KalaQuantity] = @KalaQuantity,
	[DiscountPercent] = @DiscountPercent,
	[GCreatedBy] = @GCreatedBy,
	[CreatedDate] = @CreatedDate,
	[GLastUpdatedBy] = @GLastUpdatedBy,
	[LastUpdatedDate] = @LastUpdatedDate
WHERE
	[DiscountMultiKalaId] = @DiscountMultiKalaId";
            ExecuteCommand(cmd);
            #endregion
        }

        /// <summary>
        /// Creates the table that links customers to branches, and a view that joins each link to
        /// its customer and branch details.
        /// </summary>
        private void Customer2Branch()
        {
            #region Create Table
            // The customer, branch and company ids are nullable and carry no foreign keys. Only
            // GCustomer2BranchID is required; its newid() default fills it when an insert omits
            // it, and it is the clustered primary key.
            string cmd = @"CREATE TABLE [dbo].[Customer2Branch]
(
    [GCustomerID] [uniqueidentifier] NULL,
    [GBranchID] [uniqueidentifier] NULL,
    [GCustomer2BranchID] [uniqueidentifier] ROWGUIDCOL  NOT NULL CONSTRAINT [DF_Customer2Branch_GCustomer2BranchID]  DEFAULT (newid()),
    [GCompanyID] [uniqueidentifier] NULL,
    CONSTRAINT [PK_GCustomer2Branch] PRIMARY KEY CLUSTERED
(
    [GCustomer2BranchID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmd);

            // The view is first created with c2b.* so that it exists; the ALTER below then gives
            // it an explicit column list.
            cmd = @"CREATE VIEW [dbo].[View_Customer2Branch]
AS
SELECT  c2b.*
FROM    dbo.Customer2Branch AS c2b INNER JOIN
        dbo.View_Customer AS c ON c2b.GCustomerID = c.GCustomerID INNER JOIN
        dbo.Branches AS b ON b.GBranchId = c2b.GBranchID";
            ExecuteCommand(cmd);

            // Inner joins hide any link whose customer is absent from View_Customer or whose
            // branch is absent from Branches. The link columns come first, followed by customer
            // details, then BranchCode, BranchName, RegisterDate and Credit.
            cmd = @"ALTER VIEW [dbo].[View_Customer2Branch]
AS
SELECT c2b.GCustomer2BranchID, c2b.GCustomerID, c2b.GBranchID, c2b.GCompanyID, c.Code, c.PreName, c.Name, c.Address, c.Phone, c.Mobile, c.FaxNo, c.EshterakNo,
    c.CompanyName, c.EconomNo, c.RegistNo, c.PostCode, c.Email, c.WebSite, c.CustDesc, c.CityTelCode, c.CreditChkd, c.Semat, c.UserCount, c.BirthDate,
    c.SubDetailCode, c.CityNameFarsi, c.CityNameLatin, c.ProvinceName, c.ProvinceNameLatin, c.CrmIndustryTitle, c.NationalID, c.KnowModeTitle, c.CampainName,
    c.uName, c.EshterakTypeName, c.RouteName, c.AreaGeoghrafiName, c.CitiesCode, c.ProvinceCode, b.BranchCode, b.BranchName, C.RegisterDate, c.Credit
FROM   dbo.Customer2Branch AS c2b INNER JOIN dbo.View_Customer AS c ON c2b.GCustomerID = c.GCustomerID INNER JOIN
    dbo.Branches AS b ON b.GBranchId = c2b.GBranchID";
            ExecuteCommand(cmd);
            #endregion
        }
    }
}
