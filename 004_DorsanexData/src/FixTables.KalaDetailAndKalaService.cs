/*
 * Applies one schema upgrade step through ExecuteCommand, sending one SQL batch per call in a
 * fixed order. KalaDetail creates a new table. View_KalaServiceWithGroup runs a chain of steps
 * where each later object reads what the earlier steps built. First the per-level group views and
 * the View_KalaGroup hierarchy. Then new ServiceInfo columns, then View_KalaService, which reads
 * those columns. Then the view and stored procedure that select the new columns from
 * View_KalaService.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Builds the KalaDetail table in two batches: the table first, then the key default, which
        /// can only be attached once the table exists.
        /// </summary>
        private void KalaDetail()
        {
            // The key is a clustered uniqueidentifier, and GKalaId plus all six detail columns are
            // NOT NULL, so every insert must supply those seven values.
            var sql = @"CREATE TABLE [dbo].[KalaDetail](
	[KalaDetailId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GKalaId] [uniqueidentifier] NOT NULL,
	[KalaDetail1] [nvarchar](50) NOT NULL,
	[KalaDetail2] [nvarchar](50) NOT NULL,
	[KalaDetail3] [nvarchar](50) NOT NULL,
	[KalaDetail4] [nvarchar](50) NOT NULL,
	[KalaDetail5] [nvarchar](50) NOT NULL,
	[KalaDetail6] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_KalaDetail] PRIMARY KEY CLUSTERED
(
	[KalaDetailId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);
            // With this default, inserts may omit KalaDetailId and SQL Server fills it with
            // newid().
            sql = @"ALTER TABLE [dbo].[KalaDetail] ADD  CONSTRAINT [DF_KalaDetail_KalaDetailId]  DEFAULT (newid()) FOR [KalaDetailId]";
            ExecuteCommand(sql);
        }


        /// <summary>
        /// Order matters here: View_KalaGroup reads View_KG1 to View_KG6, and View_KalaService
        /// reads the ServiceInfo columns added below, so those objects must exist before the
        /// statements that use them.
        /// </summary>
        private void View_KalaServiceWithGroup()
        {
            // A group belongs to level 1 when its GroupCode length equals GroupKala1 from the
            // first GroupKalaLenght row; an empty GroupKalaLenght makes the subquery NULL, so no
            // rows match.
            var sql = @"ALTER VIEW [dbo].[View_KG1]
AS
SELECT GroupID, GGroupID, GParentGroupID, GroupKind, GroupName, GroupCode
FROM   dbo.KalaGroup
WHERE  (LEN(GroupCode) = (SELECT  TOP 1 GroupKala1 FROM  dbo.GroupKalaLenght))";
            ExecuteCommand(sql);
            // Each level compares against a running total of lengths: with GroupKala1 = 2 and
            // GroupKala2 = 3, level 2 keeps codes of length 5.
            sql = @"ALTER VIEW [dbo].[View_KG2]
AS
SELECT     GroupID, GGroupID, GParentGroupID, GroupKind, GroupName, GroupCode
FROM         dbo.KalaGroup
WHERE     (LEN(GroupCode) = (SELECT  TOP 1 GroupKala1 + GroupKala2 FROM dbo.GroupKalaLenght))";
            ExecuteCommand(sql);
            sql = @"ALTER VIEW [dbo].[View_KG3]
AS
SELECT GroupID, GGroupID, GParentGroupID, GroupKind, GroupName, GroupCode
FROM  dbo.KalaGroup
WHERE (LEN(GroupCode) = (SELECT  TOP 1 GroupKala1 + GroupKala2 + GroupKala3 FROM dbo.GroupKalaLenght))";
            ExecuteCommand(sql);
            sql = @"ALTER VIEW [dbo].[View_KG4]
AS
SELECT GroupID, GGroupID, GParentGroupID, GroupKind, GroupName, GroupCode
FROM   dbo.KalaGroup
WHERE  (LEN(GroupCode) = (SELECT TOP 1 GroupKala1 + GroupKala2 + GroupKala3 + GroupKala4 FROM dbo.GroupKalaLenght))";
            ExecuteCommand(sql);
            // Levels 5 and 6 use CREATE rather than ALTER, so these two views must not already
            // exist when this runs.
            sql = @"CREATE VIEW [dbo].[View_KG5]
AS
SELECT GroupID, GGroupID, GParentGroupID, GroupKind, GroupName, GroupCode
FROM   dbo.KalaGroup
WHERE  (LEN(GroupCode) = (SELECT TOP 1 GroupKala1 + GroupKala2 + GroupKala3 + GroupKala4 + GroupKala5 FROM dbo.GroupKalaLenght))";
            ExecuteCommand(sql);
            sql = @"CREATE VIEW [dbo].[View_KG6]
AS
SELECT  GroupID, GGroupID, GParentGroupID, GroupKind, GroupName, GroupCode
FROM    dbo.KalaGroup
WHERE  (LEN(GroupCode) = (SELECT TOP 1 GroupKala1 + GroupKala2 + GroupKala3 + GroupKala4 + GroupKala5 + GroupKala6 FROM dbo.GroupKalaLenght))";
            ExecuteCommand(sql);
            // Walks the hierarchy by left-joining each level to its parent's GGroupID, so every
            // row is one path starting from a level-1 group. COALESCE picks the deepest non-null
            // id: a path with id1, id2 and id3 set but id4 to id6 null gets id = id3. A group with
            // children appears only as the end of its children's paths.
            sql = @"ALTER VIEW [dbo].[View_KalaGroup]
AS
SELECT  COALESCE(id6, id5, id4, id3, id2, id1) AS id, id1, code1, name1, id2, code2, name2, id3, code3, name3, id4, code4, name4, id5, code5, name5, id6, code6, name6
FROM  (SELECT  dbo.View_KG1.GGroupID AS id1, dbo.View_KG1.GroupCode AS code1, dbo.View_KG1.GroupName AS name1, dbo.View_KG2.GGroupID AS id2,
    dbo.View_KG2.GroupCode AS code2, dbo.View_KG2.GroupName AS name2, dbo.View_KG3.GGroupID AS id3, dbo.View_KG3.GroupCode AS code3,
    dbo.View_KG3.GroupName AS name3, dbo.View_KG4.GGroupID AS id4, dbo.View_KG4.GroupCode AS code4, dbo.View_KG4.GroupName AS name4,
    dbo.View_KG5.GGroupID AS id5, dbo.View_KG5.GroupCode AS code5, dbo.View_KG5.GroupName AS name5, dbo.View_KG6.GGroupID AS id6,
    dbo.View_KG6.GroupCode AS code6, dbo.View_KG6.GroupName AS name6
FROM  dbo.View_KG1 LEFT OUTER JOIN
    dbo.View_KG2 ON dbo.View_KG1.GGroupID = dbo.View_KG2.GParentGroupID LEFT OUTER JOIN
    dbo.View_KG3 ON dbo.View_KG2.GGroupID = dbo.View_KG3.GParentGroupID LEFT OUTER JOIN
    dbo.View_KG4 ON dbo.View_KG3.GGroupID = dbo.View_KG4.GParentGroupID LEFT OUTER JOIN
    dbo.View_KG5 ON dbo.View_KG4.GGroupID = dbo.View_KG5.GParentGroupID LEFT OUTER JOIN
    dbo.View_KG6 ON dbo.View_KG5.GGroupID = dbo.View_KG6.GParentGroupID) AS T1";
            ExecuteCommand(sql);
            // These column additions must run before View_KalaService below, which reads Barcode
            // and the Yekta columns from ServiceInfo.
            sql = @"ALTER TABLE [ServiceInfo] ADD Barcode [nvarchar](50) NULL";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE [ServiceInfo] ADD
    IsBuy [bit] NULL,
    IsSale [bit] NULL,
    IsTolid [bit] NULL,
    IsAfterSale [bit] NULL,
    YektaIdentity nvarchar(50) NULL";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE [ServiceInfo] ADD YektaVahed nvarchar(20) NULL";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE [ServiceInfo] ADD
    YektaName [nvarchar](400) NULL,
    YektaDedicate [nvarchar](50) NULL,
    YektaDedicateName [nvarchar](400) NULL";
            ExecuteCommand(sql);
            // UNION ALL matches columns by position, so the ServiceInfo branch must keep the same
            // count and order as the tblKala branch. GroupID marks the source: 1 for tblKala rows
            // and 0 for services.
            sql = @"ALTER VIEW [dbo].[View_KalaService]
AS
SELECT  1 AS GroupID, KG.GroupCode, KG.GroupName, Kl.KalaID, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.FaniNo, Kl.PeygiriNo, 0 AS Price,
    Kl.KalaDesc, Kl.KalaDesc2, Kl.KalaDesc3, Kl.KalaDesc4, Kl.MojodiCtrl, Kl.KalaGroup, Kl.Length, Kl.High, Kl.Width, Kl.Weight,
    Kl.KalaStatus, Kl.HEIGHT, Kl.SCALE, Kl.barCode, Kl.GKalaID, KG.GGroupID, KG.GGroupID AS SGroupID, Kl.IranCode, Kl.GCompanyID,
    Kl.GParentID, Kl.GKalaUnitID, Kl.InvKalaTypeID, Kl.HaveWarranty, Kl.HaveDaghi, Kl.WarrantyMonth, Kl.SerialForce, Kl.SerialPazir,
    Kl.SaleInternet, Kl.KalaBatch, Kl.Active, Kl.SaleInTablet, Kl.TabletOrder, Kl.ZaribTablet, Kl.Effective, Kl.Maliat, Kl.GVarietyId,
    Kl.GBrandId, VarietyName, BrandName, CountryName, ModelKalaName, Kl.GCountryId, Kl.GModelKalaId, Kl.KalaLabel, Kl.SelPrice,
    Kl.BuyPrice, ISNULL(Kl.Amount, 0) AS Amount, Kl.YektaIdentity, Kl.YektaVahed, Kl.YektaName, Kl.YektaDedicate, Kl.YektaDedicateName
FROM dbo.tblKala AS Kl LEFT OUTER JOIN dbo.KalaGroup AS KG ON Kl.GGroupID = KG.GGroupID LEFT OUTER JOIN
	dbo.Variety ON Kl.GVarietyId = Variety.GVarietyId LEFT OUTER JOIN
	dbo.Brand ON Kl.GBrandId = Brand.GBrandId LEFT OUTER JOIN
	Country ON Kl.GCountryId = Country.GCountryId LEFT OUTER JOIN
	ModelKala ON Kl.GModelKalaId = ModelKala.GModelKalaId
UNION ALL
SELECT   0 AS GroupID, ISNULL(Sg.SGroupCode, '999999') AS GroupCode, ISNULL(Sg.SGroupName, N'خدمات') AS GroupName, ServiceID AS KalaID, ServiceCode AS KalaNo,
	ServiceName AS KalaName, vahed1, '' AS FaniNo, '' AS PeygiriNo, Price, ServiceDesc AS KalaDesc, '' AS KalaDesc2, '' AS KalaDesc3, '' AS KalaDesc4,
	0 AS MojodiCtrl, CAST(0 AS bit) AS KalaGroup, '0' AS Length, '0' AS High, '0' AS Width, '0' AS Weight, 0 AS KalaStatus, '0' AS HEIGHT, '0' AS SCALE,
	Kl.Barcode, GServiceID AS GKalaID, Kl.SGroupID AS GGroupID, CAST('11111111-1111-1111-1111-111111111111' AS uniqueidentifier) AS SGroupID,
	NULL AS IranCode, NULL AS GCompanyID, NULL AS GParentID, NULL AS GKalaUnitID, 6 AS InvKalaTypeID, CAST(0 AS bit) AS HaveWarranty, CAST(0 AS bit) AS HaveDaghi,
	CAST(0 AS bit) AS WarrantyMonth, CAST(0 AS bit) AS SerialForce, CAST(0 AS bit) AS SerialPazir, CAST(1 AS bit) AS SaleInternet, 1 AS KalaBatch,
	CAST(1 AS bit) AS Active, CAST(1 AS bit) AS SaleInTablet, 99999 AS TabletOrder, 1 AS ZaribTablet, CAST(1 AS bit) AS Effective, CAST(1 AS bit) AS Maliat,
	NULL, NULL, '' AS VarietyName, '' AS BrandName, '' AS CountryName, '' AS ModelKalaName, NULL, NULL, N'', 0, 0, 0, Kl.YektaIdentity, Kl.YektaVahed,
    Kl.YektaName, Kl.YektaDedicate, Kl.YektaDedicateName
FROM  dbo.ServiceInfo AS Kl LEFT OUTER JOIN dbo.ServiceGroup AS Sg ON Kl.SGroupID = Sg.SGroupID";
            ExecuteCommand(sql);
            // Attaches the six hierarchy levels by matching KS.GGroupID to View_KalaGroup.id. Rows
            // whose group is not the end of a path find no match and keep null level columns. For
            // services, GGroupID holds ServiceInfo.SGroupID, so they match only where that value
            // occurs as a goods group id.
            sql = @"ALTER VIEW [dbo].[View_KalaServiceWithGroup]
AS
SELECT  KS.GroupName, KS.KalaID, KS.KalaNo, KS.KalaName, KS.vahed1, KS.InvKalaTypeID, KS.FaniNo, KS.IranCode, KS.PeygiriNo, KS.Price,
	KS.KalaDesc, KS.KalaDesc2, KS.KalaDesc3, KS.KalaDesc4, KS.MojodiCtrl, KS.[Length], KS.High, KS.Width, KS.[Weight], KS.KalaStatus,
	KS.HEIGHT, KS.SCALE, KS.KalaBatch, KS.barCode, KG.id1, KG.code1, KG.name1, KG.id2, KS.KalaGroup, KG.code2, KG.name2, KG.id3,
	KG.code3, KG.name3, KG.id4, KG.code4, KG.name4, KG.id5, KG.code5, KG.name5, KG.id6, KG.code6, KG.name6, KG.id, KS.GKalaID,
	KS.GGroupID, KS.GroupID, KS.HaveWarranty, KS.HaveDaghi, KS.WarrantyMonth, KS.SerialForce, KS.SerialPazir, KS.SaleInternet, KS.Active,
    KS.SaleInTablet, KS.TabletOrder, KS.ZaribTablet, KS.Effective, KS.GroupCode, KS.GCompanyID, KS.GParentID, KS.GKalaUnitID, KS.Maliat,
    KS.GVarietyId, KS.GBrandId, VarietyName, BrandName, CountryName, ModelKalaName, GCountryId, GModelKalaId, KS.KalaLabel,
    KS.SelPrice, KS.BuyPrice, KS.Amount, KS.YektaIdentity, KS.YektaVahed, KS.YektaName, KS.YektaDedicate, KS.YektaDedicateName
FROM  dbo.View_KalaService AS KS LEFT OUTER JOIN dbo.View_KalaGroup AS KG ON KS.GGroupID = KG.id";
            ExecuteCommand(sql);
            // The first branch returns one row per item and RadyabiNo/SefareshNo pair. Stock is
            // the sum of Varede minus the sum of Sadere for @FinancialYear: for example, 10 in and
            // 4 out gives 6. OUTER APPLY keeps items that have no documents, and ISNULL turns
            // their stock into 0.
            sql = @"ALTER PROCEDURE [dbo].[usp_KalaSelectByInvGroup]
(
    @FinancialYear int,
    @GInvID uniqueidentifier,
    @GGroupID uniqueidentifier
)
AS
SELECT DISTINCT * FROM
(
    SELECT Kala.GroupID, Kala.GroupCode, Kala.GroupName, Kala.KalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.FaniNo, Kala.PeygiriNo,
		Kala.KalaDesc, Kala.KalaDesc2, kala.KalaGroup, Kala.KalaDesc3, Kala.KalaDesc4, Kala.MojodiCtrl, Kala.Length, Kala.High, Kala.Width,
		Kala.Weight, Kala.KalaStatus, Kala.HEIGHT, Kala.SCALE, Kala.barCode, Kala.InvKalaTypeID, Kala.GKalaID, Kala.GGroupID, Kala.IranCode,
		Kala.GCompanyID, Kala.GParentID, Kala.GKalaUnitID, ISNULL(T1.Amount, 0) AS Amount, ISNULL(T1.RadyabiNo, '') AS RadyabiNo,
		ISNULL(T1.SefareshNo, '') AS SefareshNo, Kala.HaveWarranty, Kala.HaveDaghi, Kala.WarrantyMonth, Kala.SerialForce, Kala.SerialPazir,
		Kala.SaleInternet, Kala.KalaBatch, Kala.Active, Kala.SaleInTablet, Kala.TabletOrder, Kala.ZaribTablet, Kala.Effective, Kala.Maliat,
        Kala.GVarietyId, Kala.GBrandId, VarietyName, BrandName, CountryName, ModelKalaName, GCountryId, GModelKalaId, Kala.KalaLabel,
        Kala.SelPrice, Kala.BuyPrice, Kala.Amount AS KalaAmount, Kala.YektaIdentity, Kala.YektaVahed, Kala.YektaName, Kala.YektaDedicate, Kala.YektaDedicateName
    FROM dbo.View_KalaService AS Kala OUTER APPLY
        (SELECT SUM(dbo.View_SanadKala.Varede) - SUM(dbo.View_SanadKala.Sadere) AS Amount,
        ISNULL(dbo.View_SanadKala.RadyabiNo, '') AS RadyabiNo, ISNULL(dbo.View_SanadKala.SefareshNo, '') AS SefareshNo
        FROM dbo.View_SanadKala
        WHERE Kala.GKalaID = dbo.View_SanadKala.GKalaID
        AND   dbo.View_SanadKala.FinancialYear = @FinancialYear
        AND  (dbo.View_SanadKala.GInvID = @GInvID OR @GInvID IS NULL)
    GROUP BY ISNULL(dbo.View_SanadKala.RadyabiNo, ''), ISNULL(dbo.View_SanadKala.SefareshNo, '')) AS T1 LEFT JOIN KalaOrderPoint
        ON KalaOrderPoint.GKalaID = Kala.GkalaID
    WHERE Kala.GroupID = 1 AND (Kala.GGroupID = @GGroupID OR @GGroupID IS NULL) AND
            (KalaOrderPoint.GInvID = @GInvID OR @GInvID IS NULL)
    UNION ALL
    SELECT GroupID, GroupCode, GroupName, KalaID, KalaNo, KalaName, vahed1, FaniNo, PeygiriNo, KalaDesc, KalaDesc2, KalaGroup, KalaDesc3,
        KalaDesc4, MojodiCtrl, Length, High, Width, Weight, KalaStatus, HEIGHT, SCALE, barCode, 1 AS InvKalaTypeID, GKalaID, GGroupID,
        IranCode, GCompanyID, GParentID, GKalaUnitID, 0 AS Amount, '' AS RadyabiNo, '' AS SefareshNo, Kala.HaveWarranty, Kala.HaveDaghi,
        Kala.WarrantyMonth, Kala.SerialForce, Kala.SerialPazir, Kala.SaleInternet, Kala.KalaBatch, Kala.Active, Kala.SaleInTablet,
        Kala.TabletOrder, Kala.ZaribTablet, Kala.Effective, Kala.Maliat, Kala.GVarietyId, Kala.GBrandId, VarietyName, BrandName,
        CountryName, ModelKalaName, GCountryId, GModelKalaId, Kala.KalaLabel, Kala.SelPrice, Kala.BuyPrice, Kala.Amount, Kala.YektaIdentity,
        Kala.YektaVahed, Kala.YektaName, Kala.YektaDedicate, Kala.YektaDedicateName
    FROM dbo.View_KalaService AS Kala
    WHERE GroupID = 0
) AS KalahaService";
            // The first branch lists goods (GroupID = 1) only. The second adds every service row
            // (GroupID = 0) once, with no group or warehouse filter, zero stock and InvKalaTypeID 1.
            ExecuteCommand(sql);
        }
    }
}
