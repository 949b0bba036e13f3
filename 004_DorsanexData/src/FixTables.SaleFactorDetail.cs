/*
 * Brings the SaleFactorDetail table and the SQL objects that read it up to a newer schema. It does
 * this by sending one fixed sequence of statements to the database through ExecuteCommand, reusing
 * a single strSql string for each step. The order is part of the logic. Columns are added or
 * widened before the views and procedures that name them. GInvId is filled from the invoice master
 * before it is made NOT NULL and given a foreign key. Each view or procedure is created with a
 * short body before an ALTER sets its full definition.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs every schema change for invoice lines as separate ExecuteCommand calls, top to
        /// bottom. Each statement is sent on its own, so one that the server rejects does not roll
        /// back the others in this method.
        /// </summary>
        private void SaleFactorDetail()
        {
            // GInvId starts out nullable so it can be added to a table that already has rows. It
            // is filled in from SaleFactorMaster below and only then tightened to NOT NULL.
            string strSql = "ALTER TABLE SaleFactorDetail ADD GInvId uniqueidentifier NULL";
            this.ExecuteCommand(strSql);

            strSql = "ALTER TABLE SaleFactorDetail ADD GOrderStockID uniqueidentifier NULL";
            this.ExecuteCommand(strSql);

            // Descript is widened to 500 characters before the unique index that includes it is
            // rebuilt.
            strSql = @"ALTER TABLE SaleFactorDetail ALTER COLUMN Descript nvarchar(500) NULL";
            this.ExecuteCommand(strSql);

            // Copies the store id from each line's invoice master onto lines that have none yet.
            // Lines already holding a GInvId are not touched. A line whose GSaleFactorMasterID
            // matches no master stays NULL.
            strSql = @"UPDATE dbo.SaleFactorDetail SET GInvId = dbo.SaleFactorMaster.GInvID
FROM   dbo.SaleFactorDetail INNER JOIN dbo.SaleFactorMaster ON dbo.SaleFactorDetail.GSaleFactorMasterID = dbo.SaleFactorMaster.GSaleFactorMasterID
WHERE  dbo.SaleFactorDetail.GInvId IS NULL";
            this.ExecuteCommand(strSql);

            // The index is dropped and recreated so that its key can include GInvId, which was
            // added above.
            strSql = "DROP INDEX IX_SaleFactorDetail ON dbo.SaleFactorDetail";
            this.ExecuteCommand(strSql);

            // This only succeeds when no row still has a NULL GInvId, which is why the backfill
            // from the master runs first.
            strSql = @"ALTER TABLE SaleFactorDetail ALTER COLUMN GInvId uniqueidentifier NOT NULL";
            this.ExecuteCommand(strSql);

            // IGNORE_DUP_KEY = ON makes SQL Server discard an inserted row whose six key values
            // match an existing row, with a warning instead of an error. Two lines with the same
            // product, store, description, order number, tracking number and invoice therefore
            // cannot both be stored.
            strSql = @"CREATE UNIQUE NONCLUSTERED INDEX IX_SaleFactorDetail ON dbo.SaleFactorDetail
(
	GKalaID,
	GInvId,
	Descript,
	SefareshNo,
	RadyabiNo,
	GSaleFactorMasterID
) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            this.ExecuteCommand(strSql);

            // With NO ACTION on both update and delete, a tblInv row cannot be deleted, or have
            // its GInvID changed, while any invoice line still points at it.
            strSql = @"ALTER TABLE dbo.SaleFactorDetail ADD CONSTRAINT
	FK_SaleFactorDetail_tblInv FOREIGN KEY
	(
	    GInvId
	) REFERENCES dbo.tblInv
	(
	    GInvID
	) ON UPDATE  NO ACTION
	 ON DELETE  NO ACTION ";
            this.ExecuteCommand(strSql);

            // Adding a NOT NULL column with a named default fills every existing row with that
            // default. The same holds for the other NOT NULL ... DEFAULT columns added below.
            strSql = "ALTER TABLE dbo.SaleFactorDetail ADD SumCurrencyPrice money NOT NULL CONSTRAINT DF_SaleFactorDetail_SumCurrencyPrice DEFAULT ((0))";
            this.ExecuteCommand(strSql);

            strSql = "ALTER TABLE dbo.SaleFactorDetail ADD BrokerId uniqueidentifier NULL";
            this.ExecuteCommand(strSql);

            strSql = "ALTER TABLE dbo.SaleFactorDetail ADD PishDaryaftPrice decimal(18, 0) NOT NULL CONSTRAINT DF_SaleFactorDetail_PishDaryaftPrice DEFAULT 0";
            this.ExecuteCommand(strSql);

            strSql = "ALTER TABLE dbo.SaleFactorDetail ADD CanChangeAward bit NOT NULL CONSTRAINT DF_SaleFactorDetail_CanChangeAward DEFAULT 1";
            this.ExecuteCommand(strSql);

            strSql = "ALTER TABLE dbo.SaleFactorDetail ADD CanChangeDiscount bit NOT NULL CONSTRAINT DF_SaleFactorDetail_CanChangeDiscount DEFAULT 1";
            this.ExecuteCommand(strSql);

            strSql = @"ALTER TABLE dbo.SaleFactorDetail ADD
	FromSerial nvarchar(50) NULL,
	ToSerial nvarchar(50) NULL";
            this.ExecuteCommand(strSql);

            strSql = @"ALTER TABLE dbo.SaleFactorDetail ADD
	SaleContractId uniqueidentifier NULL,
	SaleContractPercent decimal(6, 2) NOT NULL CONSTRAINT DF_SaleFactorDetail_SaleContractPercent DEFAULT 0,
	SaleContractPrice decimal(18, 0) NOT NULL CONSTRAINT DF_SaleFactorDetail_SaleContractPrice DEFAULT 0";
            this.ExecuteCommand(strSql);

            // NEWID() as the default gives existing and future rows a generated UniqueId without
            // the caller supplying one.
            strSql = "ALTER TABLE dbo.SaleFactorDetail ADD UniqueId uniqueidentifier NOT NULL CONSTRAINT DF_SaleFactorDetail_UniqueId DEFAULT NEWID()";
            this.ExecuteCommand(strSql);

            // Issues a fresh NEWID() to any row whose UniqueId is missing. The ISNULL lets rows
            // holding NULL pass through the same comparison as rows holding the compared value.
            strSql = "UPDATE dbo.SaleFactorDetail SET UniqueId = NEWID() WHERE ISNULL(UniqueId, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'";
            this.ExecuteCommand(strSql);

            strSql = "ALTER TABLE dbo.SaleFactorDetail ADD GOperatorId uniqueidentifier NULL";
            this.ExecuteCommand(strSql);

            strSql = @"ALTER TABLE dbo.SaleFactorDetail ADD
	EstelamNo nvarchar(20) NULL,
	EstelamDate nvarchar(10) NULL,
	EstelamAnswerDate nvarchar(10) NULL,
	GCurrencyTypeID uniqueidentifier NULL,
	CurrencyRate money NOT NULL CONSTRAINT DF_SaleFactorDetail_CurrencyRate DEFAULT 0";
            this.ExecuteCommand(strSql);

            strSql = "ALTER TABLE dbo.SaleFactorDetail ADD GAttributeDetailID uniqueidentifier NULL";
            this.ExecuteCommand(strSql);

            strSql = @"ALTER TABLE dbo.SaleFactorDetail ADD
	SaleFactorDetailStatusCode int NOT NULL CONSTRAINT DF_SaleFactorDetail_SaleFactorDetailStatusCode DEFAULT 1,
	OkBy uniqueidentifier NULL,
	OkDate nvarchar(50) NULL,
	OkDesc nvarchar(250) NULL,
	ReasonOkNokDesc nvarchar(250) NULL,
	FaniExpireDate nvarchar(10) NULL,
	MaliExpireDate nvarchar(10) NULL,
	MohlatTahvilDate nvarchar(10) NULL,
	MainTahvilDate nvarchar(10) NULL,
	PenaltyPercent decimal(18, 8) NULL,
	PenaltyPrice decimal(18, 0) NULL";
            this.ExecuteCommand(strSql);

            // RowId is added with default 0 so the next statement can tell which rows have not
            // been numbered yet.
            strSql = "ALTER TABLE dbo.SaleFactorDetail ADD RowId int NOT NULL CONSTRAINT DF_SaleFactorDetail_RowId DEFAULT 0";
            this.ExecuteCommand(strSql);
            // Numbers lines within each invoice in the order of their SaleFactorDetailID, starting
            // at 1. For example, an invoice whose lines have ids 7, 9 and 12 gets RowId 1, 2 and
            // 3. Only rows still at 0 are written, so rows that already have a RowId keep it. The
            // number is still computed over all lines of the invoice. The select procedures below
            // sort by RowId.
            strSql = @"UPDATE SaleFactorDetail SET RowId = NewRowId
FROM SaleFactorDetail INNER JOIN
	(SELECT GSaleFactorDetailID, ROW_NUMBER() OVER (PARTITION BY GSaleFactorMasterID ORDER BY SaleFactorDetailID) AS NewRowId
	 FROM SaleFactorDetail) AS PFD ON PFD.GSaleFactorDetailID = SaleFactorDetail.GSaleFactorDetailID
WHERE RowId = 0";
            this.ExecuteCommand(strSql);

            strSql = "ALTER TABLE dbo.SaleFactorDetail ADD OtherCostPrice decimal(18, 0) NOT NULL CONSTRAINT DF_SaleFactorDetail_OtherCostPrice DEFAULT 0";
            this.ExecuteCommand(strSql);

            // Produces one row per invoice listing its product names in a single text column. FOR
            // XML PATH('') concatenates each name followed by ' , '. XML escaping turns characters
            // such as & into entities. LEN ignores the trailing space, so LEFT(..., LEN - 2)
            // removes the final " ,". For example, "Pen , Ink , " has LEN 11, and LEFT 9 gives
            // "Pen , Ink". Lines whose product is missing from View_KalaService are left out by
            // the inner joins.
            strSql = @"CREATE VIEW [dbo].[View_SaleDetail]
AS
SELECT Main.GSaleFactorMasterID, LEFT(Main.Visitors, LEN(Main.Visitors) - 2) AS KalaS
FROM
    (
        SELECT DISTINCT SFV2.GSaleFactorMasterID,
            (
                SELECT VIS.KalaName + ' , ' AS [text()]
                FROM View_KalaService VIS INNER JOIN SaleFactorDetail SFV ON VIS.GKalaID = SFV.GKalaID
                WHERE SFV.GSaleFactorMasterID = SFV2.GSaleFactorMasterID
                ORDER BY SFV.GSaleFactorMasterID
                For XML PATH ('')
            ) Visitors
        FROM View_KalaService VIS2 INNER JOIN SaleFactorDetail SFV2 ON VIS2.GKalaID = SFV2.GKalaID
    ) [Main]";
            this.ExecuteCommand(strSql);

            // Widens the totals for the two per-invoice ("Koli") cost and discount shares to six
            // decimal places.
            strSql = @"ALTER TABLE dbo.SaleFactorDetail ADD
	OtherCost_Koli2 decimal(20, 6) NOT NULL CONSTRAINT DF_SaleFactorDetail_OtherCost_Koli2 DEFAULT 0,
	Discount_Koli2 decimal(20, 6) NOT NULL CONSTRAINT DF_SaleFactorDetail_Discount_Koli2 DEFAULT 0";
            this.ExecuteCommand(strSql);

            // Three ALTER COLUMN statements sent as one batch. They raise quantity precision to
            // eight decimals, which matches the decimal(20, 8) parameters of
            // usp_SaleFactorDetailInsert.
            strSql = @"ALTER TABLE SaleFactorDetail ALTER COLUMN Quantity decimal(20, 8)
ALTER TABLE SaleFactorDetail ALTER COLUMN SecUnitQuantity decimal(20, 8)
ALTER TABLE SaleFactorDetail ALTER COLUMN AwardAmount decimal(20, 8)";
            this.ExecuteCommand(strSql);

            // AyarPrice defaults to 100 while the other new price columns default to 0. The insert
            // procedure below uses the same defaults for its parameters.
            strSql = @"ALTER TABLE dbo.SaleFactorDetail ADD
	AyarPrice decimal(20, 6) NOT NULL CONSTRAINT DF_SaleFactorDetail_AyarPrice DEFAULT 100,
	RialPrice decimal(20, 6) NOT NULL CONSTRAINT DF_SaleFactorDetail_RialPrice DEFAULT 0,
	Sepordeh10 decimal(20, 6) NOT NULL CONSTRAINT DF_SaleFactorDetail_Sepordeh10 DEFAULT 0,
	TadilJahani decimal(20, 6) NOT NULL CONSTRAINT DF_SaleFactorDetail_TadilJahani DEFAULT 0,
	Fixed decimal(20, 6) NOT NULL CONSTRAINT DF_SaleFactorDetail_Fixed DEFAULT 0,
	RialFixed decimal(20, 6) NOT NULL CONSTRAINT DF_SaleFactorDetail_RialFixed DEFAULT 0,
	NerkhArzRooz decimal(20, 6) NOT NULL CONSTRAINT DF_SaleFactorDetail_NerkhArzRooz DEFAULT 0";
            this.ExecuteCommand(strSql);

            strSql = @"ALTER TABLE dbo.SaleFactorDetail ADD
	ExtFld1 nvarchar(10) NULL,
	ExtFld2 nvarchar(10) NULL,
	ExtFld3 nvarchar(10) NULL";
            this.ExecuteCommand(strSql);

            strSql = "ALTER TABLE dbo.SaleFactorDetail ADD	LastBuyPrice decimal(18, 6) NOT NULL CONSTRAINT DF_SaleFactorDetail_LastBuyPrice DEFAULT 0";
            this.ExecuteCommand(strSql);

            // OrderStockUniqueId must exist before View_SaleFactorDetail and
            // usp_SaleFactorDetailInsert reference it further down.
            strSql = @"ALTER TABLE dbo.SaleFactorDetail ADD OrderStockUniqueId uniqueidentifier NULL";
            this.ExecuteCommand(strSql);

            strSql = @"ALTER TABLE dbo.SaleFactorDetail DROP COLUMN OrdesssssssssssssssssssssssssssssssssssssssssssrStockUniqueId";
            this.ExecuteCommand(strSql);

            // CurrencyRate was added as money above and is changed here to decimal(20, 4) together
            // with CurrencyPrice. Its default is dropped first, because SQL Server refuses to change
            // the type of a column bound to a default, and is added back afterwards.
            strSql = @"ALTER TABLE SaleFactorDetail ALTER COLUMN CurrencyPrice decimal(20, 4)
ALTER TABLE SaleFactorDetail DROP CONSTRAINT DF_SaleFactorDetail_CurrencyRate
ALTER TABLE SaleFactorDetail ALTER COLUMN CurrencyRate decimal(20, 4) NOT NULL
ALTER TABLE SaleFactorDetail ADD CONSTRAINT DF_SaleFactorDetail_CurrencyRate DEFAULT 0 FOR CurrencyRate";
            this.ExecuteCommand(strSql);

            // A minimal body is created first so that the ALTER VIEW that follows, which needs the
            // view to exist, can set the full column list.
            strSql = @"CREATE VIEW [dbo].[View_SaleFactorDetail]
AS
SELECT * FROM SaleFactorDetail";
            this.ExecuteCommand(strSql);

            // Returns each invoice line with product, store, unit, award product, broker,
            // contract, operator, currency, attribute and approving-user details. Product and
            // store use inner joins, so a line whose GKalaID or GInvId finds no match does not
            // appear. All other lookups are left joins and yield NULLs when absent. This ALTER has
            // to run after every column it names has been added above.
            strSql = @"ALTER VIEW [dbo].[View_SaleFactorDetail]
AS
SELECT Sfd.SaleFactorDetailID, Sfd.GSaleFactorDetailID, Sfd.GSaleFactorMasterID, Sfd.RowId, Sfd.Quantity, Sfd.GKalaID, Sfd.UnitPrice, Sfd.GKalaSecUnitID,
    Sfd.SecUnitQuantity, Sfd.SecUnitPrice, Kala.KalaNo, Sfd.CurrencyPrice, Kala.KalaName, Kala.vahed1, Sfd.OtherCostPrice, Sfd.OtherCost, Sfd.Discount, Kala.KalaDesc, Sfd.RadyabiNo,
    Sfd.SefareshNo, Sfd.CanChangeUnitPrice, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.GGroupID, Kala.GroupID, Sfd.FromSerial, Sfd.SaleType,
    Sfd.OtherCost_Koli, Sfd.OtherCost_Koli2, Sfd.Discount_Koli, Sfd.Discount_Koli2, Kala.FaniNo, Su.SecUnitName, Sfd.Descript, Sfd.GAwardKalaID, Sfd.AwardAmount,
    Sfd.ToSerial, AKala.KalaNo AS AwardKalaNo, AKala.KalaName AS AwardKalaName, AKala.vahed1 AS AwardVahed1, Kala.SerialForce, Kala.InvKalaTypeID, Sfd.OFFPercent,
    Sfd.OrginalUnitPrice, Sfd.GInvId, Inv.InvCode, Inv.InvName, Inv.GAccID, Inv.GTafzilID, Inv.GTafzilID5, Inv.GTafzilID6, Sfd.GOrderStockID, Sfd.SumCurrencyPrice,
    Kala.GroupCode, Kala.GroupName, Sfd.BrokerId, Br.BrokerCode, Br.BrokerName, Sfd.PishDaryaftPrice, Sfd.CanChangeAward, Sfd.SaleContractId, Vsc.CustNo, Vsc.CustName,
    Sfd.SaleContractPercent, Sfd.SaleContractPrice, Sfd.UniqueId, Sfd.GOperatorId, Opr.OperatorName, Sfd.EstelamNo, Sfd.EstelamDate, Sfd.EstelamAnswerDate,
    Sfd.GCurrencyTypeID, Cp.CurrencyTypeName, Cp.CurrencyTypeEName, Sfd.CurrencyRate, Sfd.GAttributeDetailID, Atd.AttributeDetailCode, Atd.AttributeDetailValue,
	Atd.AttributeDetailDesc1, Atd.AttributeDetailDesc2, Atd.AttributeDetailDesc3, Atd.AttributeDetailDesc4, Sfd.SaleFactorDetailStatusCode, '' AS SaleFactorDetailStatusName,
	Sfd.OkBy, Sfd.OkDate, Sfd.OkDesc, Sfd.ReasonOkNokDesc, Sfd.FaniExpireDate, Sfd.MaliExpireDate, Sfd.MohlatTahvilDate, Sfd.MainTahvilDate, Sfd.PenaltyPercent, Sfd.PenaltyPrice,
    dbo.TUA_User.uName AS OkByName, Kala.YektaIdentity, Kala.YektaVahed, Kala.YektaName, Kala.YektaDedicate, Kala.YektaDedicateName, Sfd.CanChangeDiscount, Sfd.ExtFld1,
    Sfd.ExtFld2, Sfd.ExtFld3, Sfd.AyarPrice, Sfd.RialPrice, Sfd.Sepordeh10, Sfd.TadilJahani, Sfd.Fixed, Sfd.RialFixed, Sfd.NerkhArzRooz, Sfd.LastBuyPrice, Sfd.OrderStockUniqueId
FROM dbo.SaleFactorDetail AS Sfd INNER JOIN
    dbo.View_KalaService AS Kala ON Sfd.GKalaID = Kala.GKalaID INNER JOIN
    dbo.tblInv AS Inv ON Sfd.GInvId = Inv.GInvID LEFT OUTER JOIN
    dbo.TUA_User ON Sfd.OkBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS Su ON Sfd.GKalaSecUnitID = Su.GSecUnitID LEFT OUTER JOIN
    dbo.View_KalaService AS AKala ON Sfd.GAwardKalaID = AKala.GKalaID LEFT OUTER JOIN
    dbo.View_PersonToBroker AS Br ON Sfd.BrokerId = Br.BrokerId LEFT OUTER JOIN
    dbo.View_SaleContract AS Vsc ON Sfd.SaleContractId = Vsc.SaleContractId LEFT OUTER JOIN
    dbo.View_Operators AS Opr ON Sfd.GOperatorId = Opr.GOperatorID LEFT OUTER JOIN
    dbo.CurrencyType AS Cp ON Sfd.GCurrencyTypeID = Cp.GCurrencyTypeID LEFT OUTER JOIN
    dbo.AttributeDetail AS Atd ON Sfd.GAttributeDetailID = Atd.GAttributeDetailID";
            this.ExecuteCommand(strSql);

            // Returns the full view rows for one invoice in RowId order, so lines come back in
            // their numbered sequence.
            strSql = @"ALTER PROCEDURE [dbo].[usp_SaleFactorDetailSelectBySaleFactorMasterID]
(
    @GSaleFactorMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[View_SaleFactorDetail]
WHERE GSaleFactorMasterID = @GSaleFactorMasterID
ORDER BY RowId";
            this.ExecuteCommand(strSql);

            // Placeholder body. The ALTER that follows replaces it with the version that checks
            // stock.
            strSql = @"CREATE PROCEDURE [dbo].[usp_SaleFactorDetailSelectBySaleFactorMasterIdWithMojodi]
(
    @GSaleFactorMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM  [dbo].[View_SaleFactorDetail]
WHERE GSaleFactorMasterID = @GSaleFactorMasterID
ORDER BY RowId";
            this.ExecuteCommand(strSql);

            // Returns the invoice's lines plus a HighLighted flag for stock shortfall. The
            // invoice's date, number and AccYear are read first. #Opers then collects stock
            // operations linked to invoices on the same date with a higher SaleFactorNo. For each
            // line, OUTER APPLY sums Varede - Sadere for the product in that year up to the
            // invoice date, leaving out those operations. HighLighted is 0 when the balance is
            // negative, for example 10 in and 12 out gives -2. Otherwise it is 1, including when
            // there are no movements, since ISNULL turns that into 0. The ISNULL on GOperID keeps
            // movements without an operation id in the sum.
            strSql = @"ALTER PROCEDURE [dbo].[usp_SaleFactorDetailSelectBySaleFactorMasterIdWithMojodi]
(
    @GSaleFactorMasterID uniqueidentifier
)
AS
BEGIN
	DECLARE @SaleFactorDate nvarchar(10)
	DECLARE @SaleFactorNo nvarchar(10)
	DECLARE @FinancialYear int
	SELECT @SaleFactorNo = SaleFactorNo, @SaleFactorDate = SaleFactorDate, @FinancialYear = AccYear FROM SaleFactorMaster WHERE GSaleFactorMasterID = @GSaleFactorMasterID
	SELECT Sfo.OrderStockId INTO #Opers
	FROM dbo.SaleFactorDetail AS Sfd INNER JOIN dbo.SalefactorOrderStock AS Sfo ON Sfd.GSaleFactorMasterID = Sfo.SalefactorId INNER JOIN
		 dbo.SaleFactorMaster AS Sfm ON Sfm.GSaleFactorMasterID = Sfd.GSaleFactorMasterID
	WHERE Sfm.SaleFactorDate = @SaleFactorDate AND Sfm.SaleFactorNo > @SaleFactorNo
	SELECT Sfd.*, CASE WHEN ISNULL(SK.Remain, 0) < 0 THEN 0 ELSE 1 END AS HighLighted
	FROM [dbo].[View_SaleFactorDetail] AS Sfd OUTER APPLY
		(SELECT TOP 1 SUM(Varede - Sadere) AS Remain FROM View_SanadKala AS Snk WHERE GKalaID = Sfd.GKalaID AND FinancialYear = @FinancialYear AND OperDate <= @SaleFactorDate
			AND ISNULL(GOperID, '00000000-0000-0000-0000-000000000000') NOT IN (SELECT OrderStockId FROM #Opers)) AS SK
	WHERE GSaleFactorMasterID = @GSaleFactorMasterID
	ORDER BY RowId
	DROP TABLE #Opers
END";
            this.ExecuteCommand(strSql);

            // Placeholder body, replaced by the grouped version in the next ALTER.
            strSql = @"CREATE PROCEDURE [dbo].[usp_SaleFactorDetailSelectAllByKalaGroup]
(
    @GSaleFactorMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  *
FROM  dbo.SaleFactorDetail
WHERE GSaleFactorMasterID = @GSaleFactorMasterID";
            this.ExecuteCommand(strSql);

            // Returns the invoice's lines in two parts joined by UNION ALL. Products with
            // KalaGroup = 1 are merged into one row per group, showing GroupCode and GroupName as
            // KalaNo and KalaName and summing quantities, costs and discounts. Lines merge only
            // when unit price, sale type, secondary unit, description and award product are also
            // equal. For example, two lines of one group at unit price 50 with quantities 3 and 2
            // become one row with quantity 5. Products with KalaGroup = 0 are listed line by line.
            // The invoice filter sits in HAVING, after grouping.
            strSql = @"ALTER PROCEDURE [dbo].[usp_SaleFactorDetailSelectAllByKalaGroup]
(
	@GSaleFactorMasterID uniqueidentifier
)
AS
SELECT sfd.GSaleFactorMasterID, SUM(sfd.Quantity) AS Quantity, sfd.UnitPrice, SUM(sfd.SecUnitQuantity) AS SecUnitQuantity, KalaS.GroupCode AS KalaNo,
    KalaS.GroupName AS KalaName, KalaS.vahed1, SUM(sfd.OtherCost) AS OtherCost, SUM(sfd.Discount) AS Discount, KalaS.GGroupID, KalaS.GroupID,
    sfd.SaleType, SUM(sfd.OtherCost_Koli) AS OtherCost_Koli, SUM(sfd.Discount_Koli) AS Discount_Koli, SUM(sfd.OtherCost_Koli2) AS OtherCost_Koli2,
    SUM(sfd.Discount_Koli2) AS Discount_Koli2, Su.SecUnitName, sfd.Descript, SUM(sfd.AwardAmount) AS AwardAmount, Kala.KalaNo AS AwardKalaNo,
    Kala.KalaName AS AwardKalaName, Kala.vahed1 AS AwardVahed1, SUM(sfd.OtherCostPrice) AS OtherCostPrice
FROM  dbo.SaleFactorDetail AS Sfd INNER JOIN
    dbo.View_KalaService AS KalaS ON sfd.GKalaID = KalaS.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS Su ON sfd.GKalaSecUnitID = Su.GSecUnitID LEFT OUTER JOIN
    dbo.View_KalaService AS Kala ON sfd.GAwardKalaID = Kala.GKalaID
WHERE KalaS.KalaGroup = 1
GROUP BY sfd.GSaleFactorMasterID, sfd.UnitPrice, KalaS.GroupCode, KalaS.GroupName, KalaS.vahed1, KalaS.GGroupID, KalaS.GroupID,
	sfd.SaleType, Su.SecUnitName, sfd.Descript, Kala.KalaNo, Kala.KalaName, Kala.vahed1
HAVING (sfd.GSaleFactorMasterID = @GSaleFactorMasterID)
UNION ALL
SELECT sfd.GSaleFactorMasterID, sfd.Quantity, sfd.UnitPrice, sfd.SecUnitQuantity, KalaS.KalaNo, KalaS.KalaName, KalaS.vahed1, sfd.OtherCost, sfd.Discount,
	KalaS.GGroupID, KalaS.GroupID, sfd.SaleType, sfd.OtherCost_Koli, sfd.Discount_Koli, sfd.OtherCost_Koli2, sfd.Discount_Koli2, Su.SecUnitName,
	sfd.Descript, sfd.AwardAmount, Kala.KalaNo AS AwardKalaNo, Kala.KalaName AS AwardKalaName, Kala.vahed1 AS AwardVahed1, sfd.OtherCostPrice
FROM  dbo.SaleFactorDetail AS Sfd INNER JOIN
    dbo.View_KalaService AS KalaS ON sfd.GKalaID = KalaS.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS Su ON sfd.GKalaSecUnitID = Su.GSecUnitID LEFT OUTER JOIN
    dbo.View_KalaService AS Kala ON sfd.GAwardKalaID = Kala.GKalaID
WHERE KalaS.KalaGroup = 0  AND sfd.GSaleFactorMasterID = @GSaleFactorMasterID";
            this.ExecuteCommand(strSql);

            // Inserts one invoice line and returns its new GSaleFactorDetailID, generated here
            // with NEWID(), as a one-row result. RowId and UniqueId come from the caller, so
            // numbering lines within an invoice is the caller's job. Parameters with defaults can
            // be omitted, and those defaults match the column defaults set above.
            strSql = @"ALTER PROCEDURE [dbo].[usp_SaleFactorDetailInsert]
(
    @GSaleFactorMasterID uniqueidentifier,
    @UniqueId uniqueidentifier,
    @RowId int,
    @GKalaID uniqueidentifier,
    @Quantity decimal(20, 8),
    @UnitPrice decimal(20, 6),
    @GKalaSecUnitID uniqueidentifier,
    @SecUnitQuantity decimal(20, 8),
    @SecUnitPrice decimal(20, 6),
    @OtherCostPrice decimal(18, 0) = 0,
    @OtherCost decimal(20, 6),
    @Discount decimal(20, 6),
    @OtherCost_Koli decimal(20, 6),
    @Discount_Koli decimal(20, 6),
    @OtherCost_Koli2 decimal(20, 6),
    @Discount_Koli2 decimal(20, 6),
    @SefareshNo nvarchar(50),
    @RadyabiNo nvarchar(50),
    @GCompanyID uniqueidentifier,
    @Descript nvarchar(500),
    @SaleType tinyint,
    @GAwardKalaID uniqueidentifier,
    @AwardAmount decimal(20, 8),
    @CanChangeUnitPrice bit = 1,
    @CurrencyPrice decimal(20, 4) = 0,
    @OFFPercent decimal(18, 2) = 0,
    @OrginalUnitPrice decimal(20, 6) = 0,
    @GInvId uniqueidentifier,
    @GOrderStockID uniqueidentifier = NULL,
    @SumCurrencyPrice money = 0,
    @BrokerId uniqueidentifier = NULL,
    @PishDaryaftPrice decimal(18, 0) = 0,
    @CanChangeAward bit = 1,
    @CanChangeDiscount bit = 1,
    @FromSerial nvarchar(50) = NULL,
	@ToSerial nvarchar(50) = NULL,
    @SaleContractId uniqueidentifier = NULL,
	@SaleContractPercent decimal(6, 2) = 0,
	@SaleContractPrice decimal(18, 0) = 0,
    @GOperatorId uniqueidentifier = NULL,
    @EstelamNo nvarchar(20) = '',
	@EstelamDate nvarchar(10) = '',
	@EstelamAnswerDate nvarchar(10) = '',
	@GCurrencyTypeID uniqueidentifier = NULL,
	@CurrencyRate decimal(20, 6) = 0,
    @GAttributeDetailID uniqueidentifier = NULL,
    @SaleFactorDetailStatusCode int = 1,
	@OkBy uniqueidentifier = NULL,
	@OkDate nvarchar(50) = '',
	@OkDesc nvarchar(250) = '',
	@ReasonOkNokDesc nvarchar(250) = '',
	@FaniExpireDate nvarchar(10) = '',
	@MaliExpireDate nvarchar(10) = '',
	@MohlatTahvilDate nvarchar(10) = '',
	@MainTahvilDate nvarchar(10) = '',
	@PenaltyPercent decimal(18, 8) = 0,
	@PenaltyPrice decimal(18, 0) = 0,
    @ExtFld1 nvarchar(10) = NULL,
    @ExtFld2 nvarchar(10) = NULL,
    @ExtFld3 nvarchar(10) = NULL,
    @AyarPrice decimal(20, 6) = 100,
	@RialPrice decimal(20, 6) = 0,
	@Sepordeh10 decimal(20, 6) = 0,
	@TadilJahani decimal(20, 6) = 0,
	@Fixed decimal(20, 6) = 0,
	@RialFixed decimal(20, 6) = 0,
	@NerkhArzRooz decimal(20, 6) = 0,
    @LastBuyPrice decimal(18, 6) = 0,
    @OrderStockUniqueId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
DECLARE @GSaleFactorDetailID uniqueidentifier
SET @GSaleFactorDetailID = NEWID()
INSERT INTO [SaleFactorDetail] (
    [GSaleFactorDetailID],
    [GSaleFactorMasterID],
    [UniqueId],
    [OrderStockUniqueId],
    [RowId],
    [GKalaID],
    [Quantity],
    [UnitPrice],
    [GKalaSecUnitID],
    [SecUnitQuantity],
    [SecUnitPrice],
    [OtherCostPrice],
    [OtherCost],
    [Discount],
    [OtherCost_Koli],
    [Discount_Koli],
    [OtherCost_Koli2],
    [Discount_Koli2],
    [SefareshNo],
    [RadyabiNo],
    [GCompanyID],
    [Descript],
    [SaleType],
    [GAwardKalaID],
    [AwardAmount],
    [CanChangeUnitPrice],
    [CurrencyPrice],
    [OFFPercent],
    [OrginalUnitPrice],
    [GInvId],
    [GOrderStockID],
    [SumCurrencyPrice],
    [BrokerId],
    [PishDaryaftPrice],
    [CanChangeAward],
    [CanChangeDiscount],
    [FromSerial],
	[ToSerial],
    [SaleContractId],
	[SaleContractPercent],
	[SaleContractPrice],
	[GOperatorId],
    [EstelamNo],
	[EstelamDate],
	[EstelamAnswerDate],
	[GCurrencyTypeID],
	[CurrencyRate],
    [GAttributeDetailID],
    [SaleFactorDetailStatusCode],
    [OkBy],
    [OkDate],
    [OkDesc],
    [ReasonOkNokDesc],
    [FaniExpireDate],
    [MaliExpireDate],
    [MohlatTahvilDate],
    [MainTahvilDate],
    [PenaltyPercent],
    [PenaltyPrice],
    [ExtFld1],
    [ExtFld2],
    [ExtFld3],
    [AyarPrice],
	[RialPrice],
	[Sepordeh10],
	[TadilJahani],
	[Fixed],
	[RialFixed],
	[NerkhArzRooz],
    [LastBuyPrice]
) VALUES (
    @GSaleFactorDetailID,
    @GSaleFactorMasterID,
    @UniqueId,
    @OrderStockUniqueId,
    @RowId,
    @GKalaID,
    @Quantity,
    @UnitPrice,
    @GKalaSecUnitID,
    @SecUnitQuantity,
    @SecUnitPrice,
    @OtherCostPrice,
    @OtherCost,
    @Discount,
    @OtherCost_Koli,
    @Discount_Koli,
    @OtherCost_Koli2,
    @Discount_Koli2,
    @SefareshNo,
    @RadyabiNo,
    @GCompanyID,
    @Descript,
    @SaleType,
    @GAwardKalaID,
    @AwardAmount,
    @CanChangeUnitPrice,
    @CurrencyPrice,
    @OFFPercent,
    @OrginalUnitPrice,
    @GInvId,
    @GOrderStockID,
    @SumCurrencyPrice,
    @BrokerId,
    @PishDaryaftPrice,
    @CanChangeAward,
    @CanChangeDiscount,
    @FromSerial,
	@ToSerial,
    @SaleContractId,
	@SaleContractPercent,
	@SaleContractPrice,
	@GOperatorId,
    @EstelamNo,
	@EstelamDate,
	@EstelamAnswerDate,
	@GCurrencyTypeID,
	@CurrencyRate,
    @GAttributeDetailID,
    @SaleFactorDetailStatusCode,
    @OkBy,
    @OkDate,
    @OkDesc,
    @ReasonOkNokDesc,
    @FaniExpireDate,
    @MaliExpireDate,
    @MohlatTahvilDate,
    @MainTahvilDate,
    @PenaltyPercent,
    @PenaltyPrice,
    @ExtFld1,
    @ExtFld2,
    @ExtFld3,
    @AyarPrice,
	@RialPrice,
	@Sepordeh10,
	@TadilJahani,
	@Fixed,
	@RialFixed,
	@NerkhArzRooz,
    @LastBuyPrice
)
SELECT @GSaleFactorDetailID AS GSaleFactorDetailID";
            this.ExecuteCommand(strSql);

            // Created first with the same body as the ALTER below, so the view has its final
            // definition whether or not it already existed.
            strSql = @"CREATE VIEW [dbo].[View_AllFactures]
AS
SELECT  SF.GSaleFactorMasterID, SF.SaleFactorNo, SF.SaleFactorDate, SF.AtfNo, SF.GCustomerID, SF.CustNo, SF.CustName, SF.Address, SF.Phone, SF.Mobile, SF.FaxNo,
    SF.EshterakNo, SF.CompanyName, SF.EconomNo, SF.RegistNo, SF.PostCode, SF.CityNameFarsi, SF.ProvinceName, KL.GroupCode, KL.GroupName, KL.KalaNo, KL.KalaName, KL.vahed1,
    KL.barCode, KL.SCALE, SFD.Quantity, SFD.UnitPrice, SFD.Discount, SFD.OtherCostPrice, SFD.OtherCost, SFD.Discount_Koli, SFD.OtherCost_Koli, SFD.Discount_Koli2, SFD.OtherCost_Koli2
FROM   dbo.View_SaleFactorMaster AS SF INNER JOIN
    dbo.SaleFactorDetail AS SFD ON SF.GSaleFactorMasterID = SFD.GSaleFactorMasterID INNER JOIN
    dbo.View_KalaService AS KL ON SFD.GKalaID = KL.GKalaID";
            this.ExecuteCommand(strSql);

            // Flattens sales into one row per invoice line, carrying the customer and address
            // fields from the master view and the product and group fields from View_KalaService.
            // usp_SaleReportByKalaGroup reads from this view.
            strSql = @"ALTER VIEW [dbo].[View_AllFactures]
AS
SELECT  SF.GSaleFactorMasterID, SF.SaleFactorNo, SF.SaleFactorDate, SF.AtfNo, SF.GCustomerID, SF.CustNo, SF.CustName, SF.Address, SF.Phone, SF.Mobile, SF.FaxNo,
    SF.EshterakNo, SF.CompanyName, SF.EconomNo, SF.RegistNo, SF.PostCode, SF.CityNameFarsi, SF.ProvinceName, KL.GroupCode, KL.GroupName, KL.KalaNo, KL.KalaName, KL.vahed1,
    KL.barCode, KL.SCALE, SFD.Quantity, SFD.UnitPrice, SFD.Discount, SFD.OtherCostPrice, SFD.OtherCost, SFD.Discount_Koli, SFD.OtherCost_Koli, SFD.Discount_Koli2, SFD.OtherCost_Koli2
FROM   dbo.View_SaleFactorMaster AS SF INNER JOIN
    dbo.SaleFactorDetail AS SFD ON SF.GSaleFactorMasterID = SFD.GSaleFactorMasterID INNER JOIN
    dbo.View_KalaService AS KL ON SFD.GKalaID = KL.GKalaID";
            this.ExecuteCommand(strSql);

            // Builds a customer-by-product-group sales matrix for a date range. Group names with
            // sales in the range are QUOTENAMEd, sorted and joined with commas, for example
            // [Food],[Tools]. With no sales in the range, an empty result with only the customer
            // columns is returned. LEFT drops the last comma. The names are placed in a PIVOT IN list
            // that sums Quantity * UnitPrice per customer and group, and the result is run through
            // sp_executesql with the dates passed as parameters. The dates are compared as
            // nvarchar text with BETWEEN, so the range holds only for date strings of the same
            // fixed-width format.
            strSql = @"CREATE PROCEDURE [dbo].[usp_SaleReportByKalaGroup]
(
    @FromDate NVARCHAR(10),
    @ToDate	  NVARCHAR(10)
)
AS
DECLARE
    @columns NVARCHAR(MAX) = '',
    @sql	 NVARCHAR(MAX) = '';
-- select the category names
SELECT
    @columns += QUOTENAME(GroupName) + ','
FROM
    KalaGroup INNER JOIN (SELECT DISTINCT GroupCode FROM View_AllFactures WHERE SaleFactorDate BETWEEN @FromDate AND @ToDate) AS SFF
		ON KalaGroup.GroupCode = SFF.GroupCode
ORDER BY
    GroupName;
IF @columns = ''
BEGIN
    SELECT CustNo, CustName FROM View_AllFactures WHERE 1 = 0;
    RETURN;
END
-- remove the Last comma
SET @columns = LEFT(@columns, LEN(@columns) - 1);
-- construct dynamic SQL
SET @sql ='
SELECT * FROM
(
    SELECT
		CustNo,
		CustName,
        GroupName,
		Quantity * UnitPrice AS QfPrice
    FROM
        View_AllFactures WHERE SaleFactorDate BETWEEN @FromDate AND @ToDate
) t
PIVOT(
    SUM(QfPrice)
    FOR GroupName IN ('+ @columns +')
) AS pivot_table;';
 --Print @sql
-- execute the dynamic SQL
EXECUTE sp_executesql @sql, N'@FromDate NVARCHAR(10), @ToDate NVARCHAR(10)', @FromDate, @ToDate;";
            this.ExecuteCommand(strSql);

            // Lists earlier sales of one product to one customer on or before the given date,
            // newest first, leaving out the invoice being edited. SumPrice is quantity times unit
            // price minus the three discounts plus the three other costs. For example, 4 × 250 −
            // (50 + 0 + 10) + (20 + 0 + 0) = 960.
            strSql = @"CREATE PROCEDURE [dbo].[usp_LastCustomerBuySelect]
(
	@GCustomerID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@GSaleFactorMasterID uniqueidentifier,
	@SaleFactorDate nvarchar(10)
)
AS
SELECT SF.SaleFactorDate, SFD.Quantity, SFD.UnitPrice, SFD.Discount + SFD.Discount_Koli + SFD.Discount_Koli2 AS Discount,
    SFD.OtherCost + SFD.OtherCost_Koli + SFD.OtherCost_Koli2 AS OtherCost,
    (SFD.Quantity * SFD.UnitPrice) - SFD.Discount - SFD.Discount_Koli - SFD.Discount_Koli2 + SFD.OtherCost + SFD.OtherCost_Koli + SFD.OtherCost_Koli2 AS SumPrice
FROM  dbo.View_SaleFactorMaster AS SF INNER JOIN dbo.SaleFactorDetail AS SFD ON SF.GSaleFactorMasterID = SFD.GSaleFactorMasterID
WHERE SF.GCustomerID = @GCustomerID AND SFD.GKalaID = @GKalaID AND SF.SaleFactorDate <= @SaleFactorDate
	AND SF.GSaleFactorMasterID <> @GSaleFactorMasterID
ORDER BY SF.SaleFactorDate DESC";
            this.ExecuteCommand(strSql);

            // Same query as the CREATE above, with OtherCostPrice added to the output.
            // OtherCostPrice is returned as its own column and is not part of SumPrice.
            strSql = @"ALTER PROCEDURE [dbo].[usp_LastCustomerBuySelect]
(
	@GCustomerID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@GSaleFactorMasterID uniqueidentifier,
	@SaleFactorDate nvarchar(10)
)
AS
SELECT SF.SaleFactorDate, SFD.Quantity, SFD.UnitPrice, SFD.Discount + SFD.Discount_Koli + SFD.Discount_Koli2 AS Discount,
    SFD.OtherCostPrice, SFD.OtherCost + SFD.OtherCost_Koli + SFD.OtherCost_Koli2 AS OtherCost,
    (SFD.Quantity * SFD.UnitPrice) - SFD.Discount - SFD.Discount_Koli - SFD.Discount_Koli2 + SFD.OtherCost + SFD.OtherCost_Koli + SFD.OtherCost_Koli2 AS SumPrice
FROM  dbo.View_SaleFactorMaster AS SF INNER JOIN dbo.SaleFactorDetail AS SFD ON SF.GSaleFactorMasterID = SFD.GSaleFactorMasterID
WHERE SF.GCustomerID = @GCustomerID AND SFD.GKalaID = @GKalaID AND SF.SaleFactorDate <= @SaleFactorDate
	AND SF.GSaleFactorMasterID <> @GSaleFactorMasterID
ORDER BY SF.SaleFactorDate DESC";
            this.ExecuteCommand(strSql);
        }

    }
}
