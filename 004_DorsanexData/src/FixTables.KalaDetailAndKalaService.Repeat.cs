/*
 * Brings database objects up to a newer schema by sending fixed T-SQL text, one statement at a
 * time, to the shared ExecuteCommand helper of this partial class. KalaDetail creates a table of
 * six text detail columns keyed by a generated GUID. View_KalaServiceWithGroup rebuilds the
 * group-level views and the combined goods-and-services views, adds columns to ServiceInfo, and
 * redefines a stock listing procedure. The statements within each method run in a fixed order
 * because later views and the procedure read objects and columns that earlier statements create or
 * add.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region Methods

        /// <summary>
        /// Creates KalaDetail with a clustered primary key on KalaDetailId, linked to a good
        /// through GKalaId, and six required nvarchar(50) fields. The key default is attached with
        /// a second statement after the table exists, so inserts that omit KalaDetailId get a value
        /// from newid().
        /// </summary>
        private void KalaDetail()
        {
            // The table has no default in this statement, so running only this batch would leave
            // KalaDetailId without an automatic value.
            var command = "CREATE TABLE [dbo].[KalaDetail](\r\n" +
                        "\t[KalaDetailId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                        "\t[GKalaId] [uniqueidentifier] NOT NULL,\r\n" +
                        "\t[KalaDetail1] [nvarchar](50) NOT NULL,\r\n" +
                        "\t[KalaDetail2] [nvarchar](50) NOT NULL,\r\n" +
                        "\t[KalaDetail3] [nvarchar](50) NOT NULL,\r\n" +
                        "\t[KalaDetail4] [nvarchar](50) NOT NULL,\r\n" +
                        "\t[KalaDetail5] [nvarchar](50) NOT NULL,\r\n" +
                        "\t[KalaDetail6] [nvarchar](50) NOT NULL,\r\n" +
                        " CONSTRAINT [PK_KalaDetail] PRIMARY KEY CLUSTERED\r\n" +
                        "(\r\n" +
                        "\t[KalaDetailId] ASC\r\n" +
                        ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                        ") ON [PRIMARY]";
            ExecuteCommand(command);

            // A named constraint lets the default be found and dropped later by the name
            // DF_KalaDetail_KalaDetailId.
            command = "ALTER TABLE [dbo].[KalaDetail] ADD  CONSTRAINT [DF_KalaDetail_KalaDetailId]  DEFAULT (newid()) FOR [KalaDetailId]";
            ExecuteCommand(command);
        }
        
        /// <summary>
        /// Runs a chain of dependent statements: six level views, the tree view built on them, new
        /// ServiceInfo columns, View_KalaService, View_KalaServiceWithGroup and finally
        /// usp_KalaSelectByInvGroup. Each step reads objects or columns that an earlier step sets
        /// up, so moving a statement earlier can make the server reject it.
        /// </summary>
        private void View_KalaServiceWithGroup()
        {
            // Level N keeps the groups whose code length equals the sum of the first N segment
            // lengths in the top row of GroupKalaLenght. With segment lengths 2, 3 and 2, View_KG1
            // keeps codes of length 2, View_KG2 length 5 and View_KG3 length 7. If GroupKalaLenght
            // is empty the subquery gives NULL and the view returns no rows.
            var command =
"ALTER VIEW [dbo].[View_KG1]\r\n" +
"AS\r\n" +
"SELECT GroupID, GGroupID, GParentGroupID, GroupKind, GroupName, GroupCode\r\n" +
"FROM   dbo.KalaGroup\r\n" +
"WHERE  (LEN(GroupCode) = (SELECT  TOP 1 GroupKala1 FROM  dbo.GroupKalaLenght))";
            ExecuteCommand(command);


            command =
"ALTER VIEW [dbo].[View_KG2]\r\n" +
"AS\r\n" +
"SELECT     GroupID, GGroupID, GParentGroupID, GroupKind, GroupName, GroupCode\r\n" +
"FROM         dbo.KalaGroup\r\n" +
"WHERE     (LEN(GroupCode) = (SELECT  TOP 1 GroupKala1 + GroupKala2 FROM dbo.GroupKalaLenght))";
            ExecuteCommand(command);


            command =
"ALTER VIEW [dbo].[View_KG3]\r\n" +
"AS\r\n" +
"SELECT GroupID, GGroupID, GParentGroupID, GroupKind, GroupName, GroupCode\r\n" +
"FROM  dbo.KalaGroup\r\n" +
"WHERE (LEN(GroupCode) = (SELECT  TOP 1 GroupKala1 + GroupKala2 + GroupKala3 FROM dbo.GroupKalaLenght))";
            ExecuteCommand(command);


            command =
"ALTER VIEW [dbo].[View_KG4]\r\n" +
"AS\r\n" +
"SELECT GroupID, GGroupID, GParentGroupID, GroupKind, GroupName, GroupCode\r\n" +
"FROM   dbo.KalaGroup\r\n" +
"WHERE  (LEN(GroupCode) = (SELECT TOP 1 GroupKala1 + GroupKala2 + GroupKala3 + GroupKala4 FROM dbo.GroupKalaLenght))";
            ExecuteCommand(command);
            
            
            // View_KG5 and View_KG6 are created here rather than altered, so this statement
            // expects the view not to exist yet.
            command =
"CREATE VIEW [dbo].[View_KG5]\r\n" +
"AS\r\n" +
"SELECT GroupID, GGroupID, GParentGroupID, GroupKind, GroupName, GroupCode\r\n" +
"FROM   dbo.KalaGroup\r\n" +
"WHERE  (LEN(GroupCode) = (SELECT TOP 1 GroupKala1 + GroupKala2 + GroupKala3 + GroupKala4 + GroupKala5 FROM dbo.GroupKalaLenght))";
            ExecuteCommand(command);


            command =
"CREATE VIEW [dbo].[View_KG6]\r\n" +
"AS\r\n" +
"SELECT  GroupID, GGroupID, GParentGroupID, GroupKind, GroupName, GroupCode\r\n" +
"FROM    dbo.KalaGroup\r\n" +
"WHERE  (LEN(GroupCode) = (SELECT TOP 1 GroupKala1 + GroupKala2 + GroupKala3 + GroupKala4 + GroupKala5 + GroupKala6 FROM dbo.GroupKalaLenght))";
            ExecuteCommand(command);


            // Walks the group tree from level 1 down by joining each level's GParentGroupID to the
            // GGroupID of the level above, giving one row per path. COALESCE picks the deepest id
            // present, so for a path that stops at level 3 the id is id3 and the id4 to id6
            // columns are NULL. A group that has children appears only inside longer paths and
            // never as id, and a group whose parent is missing from the level above does not
            // appear at all.
            command =
"ALTER VIEW [dbo].[View_KalaGroup]\r\n" +
"AS\r\n" +
"SELECT  COALESCE(id6, id5, id4, id3, id2, id1) AS id, id1, code1, name1, id2, code2, name2, id3, code3, name3, id4, code4, name4, id5, code5, name5, id6, code6, name6\r\n" +
"FROM  (SELECT  dbo.View_KG1.GGroupID AS id1, dbo.View_KG1.GroupCode AS code1, dbo.View_KG1.GroupName AS name1, dbo.View_KG2.GGroupID AS id2,\r\n" +
"    dbo.View_KG2.GroupCode AS code2, dbo.View_KG2.GroupName AS name2, dbo.View_KG3.GGroupID AS id3, dbo.View_KG3.GroupCode AS code3,\r\n" +
"    dbo.View_KG3.GroupName AS name3, dbo.View_KG4.GGroupID AS id4, dbo.View_KG4.GroupCode AS code4, dbo.View_KG4.GroupName AS name4,\r\n" +
"    dbo.View_KG5.GGroupID AS id5, dbo.View_KG5.GroupCode AS code5, dbo.View_KG5.GroupName AS name5, dbo.View_KG6.GGroupID AS id6,\r\n" +
"    dbo.View_KG6.GroupCode AS code6, dbo.View_KG6.GroupName AS name6\r\n" +
"FROM  dbo.View_KG1 LEFT OUTER JOIN\r\n" +
"    dbo.View_KG2 ON dbo.View_KG1.GGroupID = dbo.View_KG2.GParentGroupID LEFT OUTER JOIN\r\n" +
"    dbo.View_KG3 ON dbo.View_KG2.GGroupID = dbo.View_KG3.GParentGroupID LEFT OUTER JOIN\r\n" +
"    dbo.View_KG4 ON dbo.View_KG3.GGroupID = dbo.View_KG4.GParentGroupID LEFT OUTER JOIN\r\n" +
"    dbo.View_KG5 ON dbo.View_KG4.GGroupID = dbo.View_KG5.GParentGroupID LEFT OUTER JOIN\r\n" +
"    dbo.View_KG6 ON dbo.View_KG5.GGroupID = dbo.View_KG6.GParentGroupID) AS T1";
            ExecuteCommand(command);



            // Each new ServiceInfo column is nullable, so existing rows receive NULL and the ALTER
            // succeeds without a default. View_KalaService below reads all of these columns, which
            // is why they are added first.
            command = "ALTER TABLE [ServiceInfo] ADD Barcode [nvarchar](50) NULL";
            ExecuteCommand(command);
            
            command =
                "ALTER TABLE [ServiceInfo] ADD\r\n" +
                    "    IsBuy [bit] NULL,\r\n" +
                    "    IsSale [bit] NULL,\r\n" +
                    "    IsTolid [bit] NULL,\r\n" +
                    "    IsAfterSale [bit] NULL,\r\n" +
                    "    YektaIdentity nvarchar(50) NULL";
            ExecuteCommand(command);


            command = "ALTER TABLE [ServiceInfo] ADD YektaVahed nvarchar(20) NULL";
            ExecuteCommand(command);


            command =
                "ALTER TABLE [ServiceInfo] ADD\r\n" +
                    "    YektaName [nvarchar](400) NULL,\r\n" +
                    "    YektaDedicate [nvarchar](50) NULL,\r\n" +
                    "    YektaDedicateName [nvarchar](400) NULL";
            ExecuteCommand(command);


            // Combines goods from tblKala (GroupID 1) and services from ServiceInfo (GroupID 0)
            // with UNION ALL, so column names come from the goods branch and the service branch
            // must match it by position. The unnamed NULL, NULL pairs fill GVarietyId, GBrandId
            // and then GCountryId, GModelKalaId, and N'', 0, 0, 0 fill KalaLabel, SelPrice,
            // BuyPrice and Amount. A service without a matching ServiceGroup gets GroupCode
            // '999999' and a fixed fallback name, and every service carries the same constant
            // SGroupID.
            command = 
"ALTER VIEW [dbo].[View_KalaService]\r\n" +
"AS\r\n" +
"SELECT  1 AS GroupID, KG.GroupCode, KG.GroupName, Kl.KalaID, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.FaniNo, Kl.PeygiriNo, 0 AS Price,\r\n" +
"    Kl.KalaDesc, Kl.KalaDesc2, Kl.KalaDesc3, Kl.KalaDesc4, Kl.MojodiCtrl, Kl.KalaGroup, Kl.Length, Kl.High, Kl.Width, Kl.Weight,\r\n" +
"    Kl.KalaStatus, Kl.HEIGHT, Kl.SCALE, Kl.barCode, Kl.GKalaID, KG.GGroupID, KG.GGroupID AS SGroupID, Kl.IranCode, Kl.GCompanyID,\r\n" +
"    Kl.GParentID, Kl.GKalaUnitID, Kl.InvKalaTypeID, Kl.HaveWarranty, Kl.HaveDaghi, Kl.WarrantyMonth, Kl.SerialForce, Kl.SerialPazir,\r\n" +
"    Kl.SaleInternet, Kl.KalaBatch, Kl.Active, Kl.SaleInTablet, Kl.TabletOrder, Kl.ZaribTablet, Kl.Effective, Kl.Maliat, Kl.GVarietyId,\r\n" +
"    Kl.GBrandId, VarietyName, BrandName, CountryName, ModelKalaName, Kl.GCountryId, Kl.GModelKalaId, Kl.KalaLabel, Kl.SelPrice,\r\n" +
"    Kl.BuyPrice, ISNULL(Kl.Amount, 0) AS Amount, Kl.YektaIdentity, Kl.YektaVahed, Kl.YektaName, Kl.YektaDedicate, Kl.YektaDedicateName\r\n" +
"FROM dbo.tblKala AS Kl LEFT OUTER JOIN dbo.KalaGroup AS KG ON Kl.GGroupID = KG.GGroupID LEFT OUTER JOIN\r\n" +
"\tdbo.Variety ON Kl.GVarietyId = Variety.GVarietyId LEFT OUTER JOIN\r\n" +
"\tdbo.Brand ON Kl.GBrandId = Brand.GBrandId LEFT OUTER JOIN\r\n" +
"\tCountry ON Kl.GCountryId = Country.GCountryId LEFT OUTER JOIN\r\n" +
"\tModelKala ON Kl.GModelKalaId = ModelKala.GModelKalaId\r\n" +
"UNION ALL\r\n" +
"SELECT   0 AS GroupID, ISNULL(Sg.SGroupCode, '999999') AS GroupCode, ISNULL(Sg.SGroupName, N'خدمات') AS GroupName, ServiceID AS KalaID, ServiceCode AS KalaNo,\r\n" +
"\tServiceName AS KalaName, vahed1, '' AS FaniNo, '' AS PeygiriNo, Price, ServiceDesc AS KalaDesc, '' AS KalaDesc2, '' AS KalaDesc3, '' AS KalaDesc4,\r\n" +
"\t0 AS MojodiCtrl, CAST(0 AS bit) AS KalaGroup, '0' AS Length, '0' AS High, '0' AS Width, '0' AS Weight, 0 AS KalaStatus, '0' AS HEIGHT, '0' AS SCALE,\r\n" +
"\tKl.Barcode, GServiceID AS GKalaID, Kl.SGroupID AS GGroupID, CAST('11111111-1111-1111-1111-111111111111' AS uniqueidentifier) AS SGroupID,\r\n" +
"\tNULL AS IranCode, NULL AS GCompanyID, NULL AS GParentID, NULL AS GKalaUnitID, 6 AS InvKalaTypeID, CAST(0 AS bit) AS HaveWarranty, CAST(0 AS bit) AS HaveDaghi,\r\n" +
"\tCAST(0 AS bit) AS WarrantyMonth, CAST(0 AS bit) AS SerialForce, CAST(0 AS bit) AS SerialPazir, CAST(1 AS bit) AS SaleInternet, 1 AS KalaBatch,\r\n" +
"\tCAST(1 AS bit) AS Active, CAST(1 AS bit) AS SaleInTablet, 99999 AS TabletOrder, 1 AS ZaribTablet, CAST(1 AS bit) AS Effective, CAST(1 AS bit) AS Maliat,\r\n" +
"\tNULL, NULL, '' AS VarietyName, '' AS BrandName, '' AS CountryName, '' AS ModelKalaName, NULL, NULL, N'', 0, 0, 0, Kl.YektaIdentity, Kl.YektaVahed,\r\n" +
"    Kl.YektaName, Kl.YektaDedicate, Kl.YektaDedicateName\r\n" +
"FROM  dbo.ServiceInfo AS Kl LEFT OUTER JOIN dbo.ServiceGroup AS Sg ON Kl.SGroupID = Sg.SGroupID";
            ExecuteCommand(command);


            // Joins each good or service to its group path by matching GGroupID to the deepest id
            // from View_KalaGroup. Because only the deepest group in a path becomes id, an item
            // whose group has child groups gets NULL in all level columns, and service rows match
            // only if their service group id happens to be an id in the tree.
            command =
"ALTER VIEW [dbo].[View_KalaServiceWithGroup]\r\n" +
"AS\r\n" +
"SELECT  KS.GroupName, KS.KalaID, KS.KalaNo, KS.KalaName, KS.vahed1, KS.InvKalaTypeID, KS.FaniNo, KS.IranCode, KS.PeygiriNo, KS.Price,\r\n" +
"\tKS.KalaDesc, KS.KalaDesc2, KS.KalaDesc3, KS.KalaDesc4, KS.MojodiCtrl, KS.[Length], KS.High, KS.Width, KS.[Weight], KS.KalaStatus,\r\n" +
"\tKS.HEIGHT, KS.SCALE, KS.KalaBatch, KS.barCode, KG.id1, KG.code1, KG.name1, KG.id2, KS.KalaGroup, KG.code2, KG.name2, KG.id3,\r\n" +
"\tKG.code3, KG.name3, KG.id4, KG.code4, KG.name4, KG.id5, KG.code5, KG.name5, KG.id6, KG.code6, KG.name6, KG.id, KS.GKalaID,\r\n" +
"\tKS.GGroupID, KS.GroupID, KS.HaveWarranty, KS.HaveDaghi, KS.WarrantyMonth, KS.SerialForce, KS.SerialPazir, KS.SaleInternet, KS.Active,\r\n" +
"    KS.SaleInTablet, KS.TabletOrder, KS.ZaribTablet, KS.Effective, KS.GroupCode, KS.GCompanyID, KS.GParentID, KS.GKalaUnitID, KS.Maliat,\r\n" +
"    KS.GVarietyId, KS.GBrandId, VarietyName, BrandName, CountryName, ModelKalaName, GCountryId, GModelKalaId, KS.KalaLabel,\r\n" +
"    KS.SelPrice, KS.BuyPrice, KS.Amount, KS.YektaIdentity, KS.YektaVahed, KS.YektaName, KS.YektaDedicate, KS.YektaDedicateName\r\n" +
"FROM  dbo.View_KalaService AS KS LEFT OUTER JOIN dbo.View_KalaGroup AS KG ON KS.GGroupID = KG.id";
            ExecuteCommand(command);


            // Lists goods and services for one financial year. A null @GInvID means all warehouses
            // and a null @GGroupID means all groups. The first branch computes stock of goods
            // only, and the second adds every service row once, with a fixed Amount of 0 and
            // InvKalaTypeID 1. DISTINCT over the union removes rows that come out identical.
            command =
            "ALTER PROCEDURE [dbo].[usp_KalaSelectByInvGroup]\r\n" +
            "(\r\n" +
            "    @FinancialYear int,\r\n" +
            "    @GInvID uniqueidentifier,\r\n" +
            "    @GGroupID uniqueidentifier\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SELECT DISTINCT * FROM\r\n" +
            "(\r\n" +
            "    SELECT Kala.GroupID, Kala.GroupCode, Kala.GroupName, Kala.KalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.FaniNo, Kala.PeygiriNo,\r\n" +
            "\t\tKala.KalaDesc, Kala.KalaDesc2, kala.KalaGroup, Kala.KalaDesc3, Kala.KalaDesc4, Kala.MojodiCtrl, Kala.Length, Kala.High, Kala.Width,\r\n" +
            "\t\tKala.Weight, Kala.KalaStatus, Kala.HEIGHT, Kala.SCALE, Kala.barCode, Kala.InvKalaTypeID, Kala.GKalaID, Kala.GGroupID, Kala.IranCode,\r\n" +
            "\t\tKala.GCompanyID, Kala.GParentID, Kala.GKalaUnitID, ISNULL(T1.Amount, 0) AS Amount, ISNULL(T1.RadyabiNo, '') AS RadyabiNo,\r\n" +
            "\t\tISNULL(T1.SefareshNo, '') AS SefareshNo, Kala.HaveWarranty, Kala.HaveDaghi, Kala.WarrantyMonth, Kala.SerialForce, Kala.SerialPazir,\r\n" +
            "\t\tKala.SaleInternet, Kala.KalaBatch, Kala.Active, Kala.SaleInTablet, Kala.TabletOrder, Kala.ZaribTablet, Kala.Effective, Kala.Maliat,\r\n" +
            "        Kala.GVarietyId, Kala.GBrandId, VarietyName, BrandName, CountryName, ModelKalaName, GCountryId, GModelKalaId, Kala.KalaLabel,\r\n" +
            "        Kala.SelPrice, Kala.BuyPrice, Kala.Amount AS KalaAmount, Kala.YektaIdentity, Kala.YektaVahed, Kala.YektaName, Kala.YektaDedicate, Kala.YektaDedicateName\r\n" +
            "    FROM dbo.View_KalaService AS Kala OUTER APPLY\r\n" +
            "        (SELECT SUM(dbo.View_SanadKala.Varede) - SUM(dbo.View_SanadKala.Sadere) AS Amount,\r\n" +
            "        ISNULL(dbo.View_SanadKala.RadyabiNo, '') AS RadyabiNo, ISNULL(dbo.View_SanadKala.SefareshNo, '') AS SefareshNo\r\n" +
            "        FROM dbo.View_SanadKala\r\n" +
            "        WHERE Kala.GKalaID = dbo.View_SanadKala.GKalaID\r\n" +
            "        AND   dbo.View_SanadKala.FinancialYear = @FinancialYear\r\n" +
            "        AND  (dbo.View_SanadKala.GInvID = @GInvID OR @GInvID IS NULL)\r\n" +
            "    GROUP BY ISNULL(dbo.View_SanadKala.RadyabiNo, ''), ISNULL(dbo.View_SanadKala.SefareshNo, '')) AS T1 LEFT JOIN KalaOrderPoint\r\n" +
            "        ON KalaOrderPoint.GKalaID = Kala.GkalaID\r\n" +
            "    WHERE Kala.GroupID = 1 AND (Kala.GGroupID = @GGroupID OR @GGroupID IS NULL) AND\r\n" +
            "            (KalaOrderPoint.GInvID = @GInvID OR @GInvID IS NULL)\r\n" +
            "    UNION ALL\r\n" +
            "    SELECT GroupID, GroupCode, GroupName, KalaID, KalaNo, KalaName, vahed1, FaniNo, PeygiriNo, KalaDesc, KalaDesc2, KalaGroup, KalaDesc3,\r\n" +
            "        KalaDesc4, MojodiCtrl, Length, High, Width, Weight, KalaStatus, HEIGHT, SCALE, barCode, 1 AS InvKalaTypeID, GKalaID, GGroupID,\r\n" +
            "        IranCode, GCompanyID, GParentID, GKalaUnitID, 0 AS Amount, '' AS RadyabiNo, '' AS SefareshNo, Kala.HaveWarranty, Kala.HaveDaghi,\r\n" +
            "        Kala.WarrantyMonth, Kala.SerialForce, Kala.SerialPazir, Kala.SaleInternet, Kala.KalaBatch, Kala.Active, Kala.SaleInTablet,\r\n" +
            "        Kala.TabletOrder, Kala.ZaribTablet, Kala.Effective, Kala.Maliat, Kala.GVarietyId, Kala.GBrandId, VarietyName, BrandName,\r\n" +
            "        CountryName, ModelKalaName, GCountryId, GModelKalaId, Kala.KalaLabel, Kala.SelPrice, Kala.BuyPrice, Kala.Amount, Kala.YektaIdentity,\r\n" +
            "        Kala.YektaVahed, Kala.YektaName, Kala.YektaDedicate, Kala.YektaDedicateName\r\n" +
            "    FROM dbo.View_KalaService AS Kala\r\n" +
            "    WHERE GroupID = 0\r\n" +
            ") AS KalahaService";
            // In the goods branch OUTER APPLY groups movement rows by RadyabiNo and SefareshNo, so
            // a good appears once per pair with incoming minus outgoing as Amount. A good with no
            // movement rows still appears, with Amount 0 and empty strings. When @GInvID is given,
            // the WHERE test on KalaOrderPoint drops goods that have no order point row for that
            // warehouse. When @GInvID is null, each matching order point row repeats the good, and
            // DISTINCT then merges the copies.
            ExecuteCommand(command);
        }
        
        #endregion
    }
}
