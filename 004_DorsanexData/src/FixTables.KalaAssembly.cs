namespace Dorsanex.Data
{
    public partial class FixTables
    {
#if false // built from FixTablesClass.cs
        private void MojodiReport()
        {
            string cmd = @"CREATE PROCEDURE usp_Mojodi_In_Inv_Not_On_Inv
AS
SELECT 1 AS Id";
            ExecuteCommand(cmd);
            
            cmd = @"ALTER PROCEDURE [dbo].[usp_Mojodi_In_Inv_Not_On_Inv]
(
	@year int,
    @NotInInvID uniqueidentifier,
    @InInvID uniqueidentifier
)
AS
BEGIN
	SELECT GKalaID, GInvID, SUM(Varede - Sadere) AS Remain Into #TmpUnMojod
	FROM View_SanadKala
	WHERE FinancialYear = @year AND GInvID = @NotInInvID
	GROUP BY GKalaID, GInvID
	HAVING SUM(Varede - Sadere) > 0
	SELECT GKalaID, GInvID, Sum(Varede - Sadere) AS Remain Into #TmpMojod
	FROM View_SanadKala
	WHERE FinancialYear = @year AND GInvID = @InInvID
	GROUP BY GKalaID, GInvID
	HAVING SUM(Varede - Sadere) > 0
	SELECT k.GKalaID, k.GroupCode, k.GroupName, k.KalaNo, k.KalaName, k.vahed1, k.KalaDesc, k.KalaDesc2, k.KalaDesc3, k.KalaDesc4, k.FaniNo, k.barCode,
		code1, name1, code2, name2, code3, name3, code4, name4, code5, name5, code6, name6, #TmpMojod.Remain, 0 AS NaMojod
	FROM View_KalaServiceWithGroup k INNER JOIN #TmpMojod ON K.GKalaID = #TmpMojod.GKalaID Where k.GKalaID NOT IN (SELECT GKalaID FROM #TmpUnMojod)
	ORDER BY KalaNo
	Drop Table #TmpMojod
	Drop Table #TmpUnMojod
END";
            ExecuteCommand(cmd);


            cmd = @"CREATE PROCEDURE usp_MojodiKalaByReportGroup AS SELECT 1 AS Id";
            ExecuteCommand(cmd);

            cmd = @"ALTER PROCEDURE [dbo].[usp_MojodiKalaByReportGroup]
(
--DECLARE
    @FromDate nvarchar(10),-- = '1399/01/01',
    @Todate nvarchar(10),-- = '1399/12/30',
    @InvName nvarchar(MAX),-- = N'''همه انبارها''',
    @FinancialYear nvarchar(4),-- = '1400',
    @TafkikAnbar bit,-- = 1,
    @ReportGroupID nvarchar(MAX),-- = '''D723BBB7-243D-43FB-940E-B43245F63C09''',
    @InvIDs nvarchar(MAX)-- = '''D723BBB7-243D-43FB-940E-B43245F63C09'''
)
AS
BEGIN
	DECLARE @GrpInv NVARCHAR(10) = ''
	IF @TafkikAnbar = 1
	BEGIN
		SET @InvName = 'InvName'
		SET @GrpInv = ', InvName'
	END
    DECLARE @cmd NVARCHAR(MAX)
    SET @cmd = 'SELECT DISTINCT GGK.GozareshGroupKalaCode AS GroupCode, GGK.GozareshGroupKalaName AS GroupName, GK.GKalaID INTO #TmpKala
FROM   dbo.GozareshGroupkala AS GGK INNER JOIN dbo.GozareshKala AS GK ON GGK.GGozareshGroupKalaID = GK.GGozareshGroupKalaID
WHERE GGK.GGozareshGroupKalaID IN ('+ @ReportGroupId + ')
SELECT GroupCode, GroupName,' + @InvName + ' AS InvName,
		SUM(FirstMojodi) AS FirstMojodi, SUM(FirstMojodi) AS FirstMojodi, SUM(FirstScale) AS FirstScale, SUM(FirstMojodiPrice) AS FirstMojodiPrice,
		SUM(IncomeMojodi) AS IncomeMojodi, SUM(IncomeScale) AS IncomeScale, SUM(IncomeMojodiPrice) AS IncomeMojodiPrice, SUM(OutcomeMojodi) AS OutcomeMojodi,
		SUM(OutcomeScale) AS OutcomeScale, SUM(OutcomeMojodiPrice) AS OutcomeMojodiPrice
FROM (SELECT kala.GroupCode, kala.GroupName, Inv.InvCode, Inv.InvName, SK.Varede - SK.Sadere AS FirstMojodi, SK.VaredeScale - SK.SadereScale AS FirstScale,
		SK.VaredePrice - SK.SaderePrice AS FirstMojodiPrice, 0 AS IncomeMojodi, 0 AS IncomeScale, 0 AS IncomeMojodiPrice,
		0 AS OutcomeMojodi, 0 AS OutcomeScale, 0 AS OutcomeMojodiPrice, SK.OperName, SK.OperDate
	FROM  #TmpKala AS kala INNER JOIN dbo.View_SanadKala AS SK ON kala.GKalaID = SK.GKalaID INNER JOIN dbo.tblInv AS Inv ON SK.GInvID = Inv.GInvID
	WHERE (SK.OperDate < + ''' + @FromDate + ''') AND (Inv.GInvID IN ('+ @InvIDs + ')) AND (SK.FinancialYear = '+ @FinancialYear + ')
	UNION ALL
	SELECT kala.GroupCode, kala.GroupName, Inv.InvCode, Inv.InvName, 0 AS FirstMojodi, 0 AS FirstScale, 0 AS FirstMojodiPrice, SK.Varede AS IncomeMojodi,
		SK.VaredeScale AS IncomeScale, SK.VaredePrice AS IncomeMojodiPrice, SK.Sadere AS OutcomeMojodi, SK.SadereScale AS OutcomeScale,
		SK.SaderePrice AS OutcomeMojodiPrice, SK.OperName, SK.OperDate
	FROM  #TmpKala AS kala INNER JOIN dbo.View_SanadKala AS SK ON kala.GKalaID = SK.GKalaID INNER JOIN dbo.tblInv AS Inv ON SK.GInvID = Inv.GInvID
	WHERE (SK.OperDate BETWEEN ''' + @FromDate + ''' AND ''' + @Todate + ''') AND (SK.GInvID IN ('+ @InvIDs + ')) AND (SK.FinancialYear = '+ @FinancialYear + ')) AS MMM
GROUP BY GroupCode, GroupName' + @GrpInv + '
DROP TABLE #TmpKala'
   -- print (@cmd)
    EXEC (@cmd)
END";
            ExecuteCommand(cmd);
        }
#endif

        private void InventoryGlobalValue()
        {
            string cmd = @"ALTER TABLE dbo.tblGlobalValue ADD
    VATSubDetail4 int NOT NULL CONSTRAINT DF_tblGlobalValue_VATSubDetail4 DEFAULT (1),
    VATSubDetail5 int NOT NULL CONSTRAINT DF_tblGlobalValue_VATSubDetail5 DEFAULT (1),
    VATSubDetail6 int NOT NULL CONSTRAINT DF_tblGlobalValue_VATSubDetail6 DEFAULT (1),
    AvarezSubDetail4 int NOT NULL CONSTRAINT DF_tblGlobalValue_AvarezSubDetail4 DEFAULT (1),
    AvarezSubDetail5 int NOT NULL CONSTRAINT DF_tblGlobalValue_AvarezSubDetail5 DEFAULT (1),
    AvarezSubDetail6 int NOT NULL CONSTRAINT DF_tblGlobalValue_AvarezSubDetail6 DEFAULT (1),
	FoVATSubDetail4 int NOT NULL CONSTRAINT DF_tblGlobalValue_FoVATSubDetail4 DEFAULT (1),
    FoVATSubDetail5 int NOT NULL CONSTRAINT DF_tblGlobalValue_FoVATSubDetail5 DEFAULT (1),
    FoVATSubDetail6 int NOT NULL CONSTRAINT DF_tblGlobalValue_FoVATSubDetail6 DEFAULT (1),
    FoAvarezSubDetail4 int NOT NULL CONSTRAINT DF_tblGlobalValue_FoAvarezSubDetail4 DEFAULT (1),
    FoAvarezSubDetail5 int NOT NULL CONSTRAINT DF_tblGlobalValue_FoAvarezSubDetail5 DEFAULT (1),
    FoAvarezSubDetail6 int NOT NULL CONSTRAINT DF_tblGlobalValue_FoAvarezSubDetail6 DEFAULT (1),
    GFoVATAccID uniqueidentifier NULL,
    GFoVATSubDetailId4 uniqueidentifier NULL,
    GFoVATSubDetailId5 uniqueidentifier NULL,
    GFoVATSubDetailId6 uniqueidentifier NULL,
    GFoAvarezAccID uniqueidentifier NULL,
    GFoAvarezSubDetailId4 uniqueidentifier NULL,
    GFoAvarezSubDetailId5 uniqueidentifier NULL,
    GFoAvarezSubDetailId6 uniqueidentifier NULL";
            ExecuteCommand(cmd);
        }

        private void tblKalaExcelTemp()
        {
            string cmd = @"CREATE TABLE [dbo].[tblKalaExcelTemp](
	[GID] [uniqueidentifier] NOT NULL,
	[InvCode] [nvarchar](50) NULL,
	[InvName] [nvarchar](150) NULL,
	[KalaNo] [nvarchar](50) NULL,
	[KalaName] [nvarchar](150) NULL,
	[Descript] [nvarchar](500) NULL,
	[Quantity] [decimal](18, 2) NULL,
	[UnitPrice] [decimal](18, 2) NULL,
	[vahed1] [nvarchar](50) NULL,
	[SecUnitName] [nvarchar](50) NULL,
	[SecUnitQuantity] [decimal](18, 2) NULL,
	[SecUnitPrice] [decimal](18, 2) NULL,
	[OtherCost] [decimal](18, 2) NULL,
	[Discount] [decimal](18, 2) NULL,
	[RadyabiNo] [nvarchar](50) NULL,
	[SefareshNo] [nvarchar](50) NULL,
	[ID] [bigint] IDENTITY(1,1) NOT NULL,
 CONSTRAINT [PK_tblKalaExcelTemp] PRIMARY KEY CLUSTERED
(
	[ID] ASC
) WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmd);

            cmd = @"ALTER TABLE [dbo].[tblKalaExcelTemp] ADD  CONSTRAINT [DF_tblKalaExcelTemp_GID]  DEFAULT (newid()) FOR [GID]";
            ExecuteCommand(cmd);

            cmd = @"ALTER TABLE [dbo].[tblKalaExcelTemp] ADD SerialNo nvarchar(50) NULL ";
            ExecuteCommand(cmd);
        }

        private void KalaAssembly()
        {
            string cmd = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[KalaAssembly] GROUP BY FinancialYear, KalaAssemblyNo HAVING COUNT(*) > 1)
BEGIN
	UPDATE KalaAssembly SET [KalaAssemblyNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM KalaAssembly INNER JOIN (
		SELECT GKalaAssemblyID, ROW_NUMBER() OVER (PARTITION BY FinancialYear ORDER BY KalaAssemblyDate, KalaAssemblyNo, KalaAssemblyID) AS NID
		FROM KalaAssembly) AS PPT ON KalaAssembly.GKalaAssemblyID = PPT.GKalaAssemblyID
END";
            ExecuteCommand(cmd);

            cmd = @"CREATE UNIQUE NONCLUSTERED INDEX IX_KalaAssemblyNo ON dbo.KalaAssembly
	(
	KalaAssemblyNo,
	FinancialYear
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(cmd);

            cmd = @"ALTER TABLE dbo.KalaAssembly ADD IsHamgen bit NOT NULL CONSTRAINT DF_KalaAssembly_IsHamgen DEFAULT 0";
            ExecuteCommand(cmd);

            cmd = @"ALTER TABLE dbo.KalaAssembly ADD GPreFactorMasterID uniqueidentifier NULL";
            ExecuteCommand(cmd);

            cmd = @"ALTER PROCEDURE [dbo].[usp_KalaAssemblyInsert]
(
    @KalaAssemblyNo nvarchar(10),
    @KalaAssemblyAtf nvarchar(10),
    @KalaAssemblyDate nvarchar(10),
    @KalaAssemblyDescription nvarchar(500),
    @GSanadID uniqueidentifier,
    @OperKind tinyint,
    @FinancialYear int,
    @GOperID uniqueidentifier,
    @GCompanyID uniqueidentifier,
    @CreatedBy uniqueidentifier,
    @CreatedDate nvarchar(10),
    @LastUpdatedBy uniqueidentifier,
    @LastUpdatedDate nvarchar(10),
    @StatusCode tinyint,
    @IsMontaj bit,
    @IsHamgen bit,
    @GPreFactorMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GKalaAssemblyID uniqueidentifier
SET @GKalaAssemblyID = NEWID()
INSERT INTO [KalaAssembly] (
    [GKalaAssemblyID],
    [KalaAssemblyNo],
    [KalaAssemblyAtf],
    [KalaAssemblyDate],
    [KalaAssemblyDescription],
    [GSanadID],
    [OperKind],
    [GOperID],
    [FinancialYear],
    [GCompanyID],
    [CreatedBy],
    [CreatedDate],
    [LastUpdatedBy],
    [LastUpdatedDate],
    [StatusCode],
    [IsMontaj],
    [IsHamgen],
    [GPreFactorMasterID]
) VALUES (
    @GKalaAssemblyID,
    @KalaAssemblyNo,
    @KalaAssemblyAtf,
    @KalaAssemblyDate,
    @KalaAssemblyDescription,
    @GSanadID,
    @OperKind,
    @GOperID,
    @FinancialYear,
    @GCompanyID,
    @CreatedBy,
    @CreatedDate,
    @LastUpdatedBy,
    @LastUpdatedDate,
    @StatusCode,
    @IsMontaj,
    @IsHamgen,
    @GPreFactorMasterID
)
SELECT * FROM KalaAssembly WHERE GKalaAssemblyID = @GKalaAssemblyID";
            ExecuteCommand(cmd);

            cmd = @"ALTER PROCEDURE [dbo].[usp_KalaAssemblySelect]
(
    @GKalaAssemblyID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT KA.GKalaAssemblyID, KA.KalaAssemblyNo, KA.KalaAssemblyAtf, KA.KalaAssemblyDate, KA.KalaAssemblyDescription,
	KA.GSanadID, KA.OperKind, KA.GOperID, KA.GCompanyID, KA.CreatedBy, KA.CreatedDate, KA.LastUpdatedBy,
    KA.LastUpdatedDate, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, KA.KalaAssemblyID,
    KA.StatusCode, dbo.FinalStatus.Title StatusName, FinancialYear, IsMontaj, IsHamgen, PF.GPreFactorMasterID,
	PreFactorDate, PreFactorNo, CustName, CustNo
FROM  dbo.KalaAssembly AS KA LEFT OUTER JOIN
    dbo.FinalStatus ON KA.StatusCode = dbo.FinalStatus.Code LEFT OUTER JOIN
    dbo.View_PreFactorMaster AS PF ON KA.GPreFactorMasterID = PF.GPreFactorMasterID LEFT OUTER JOIN
    dbo.TUA_User ON dbo.TUA_User.GuCode = KA.CreatedBy LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_1 ON KA.LastUpdatedBy = TUA_User_1.GuCode
WHERE [GKalaAssemblyID] = @GKalaAssemblyID";
            ExecuteCommand(cmd);

            cmd = @"ALTER PROCEDURE [dbo].[usp_KalaAssemblySelectAll]
(
    @FinancialYear int
)
AS
SET NOCOUNT ON
SELECT KA.GKalaAssemblyID, KA.KalaAssemblyNo, KA.KalaAssemblyAtf, KA.KalaAssemblyDate, KA.KalaAssemblyDescription,
	KA.GSanadID, KA.OperKind, KA.GOperID, KA.GCompanyID, KA.CreatedBy, KA.CreatedDate, KA.LastUpdatedBy,
    KA.LastUpdatedDate, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, KA.KalaAssemblyID,
    KA.StatusCode, dbo.FinalStatus.Title StatusName, FinancialYear, IsMontaj, IsHamgen, PF.GPreFactorMasterID,
	PreFactorDate, PreFactorNo, CustName, CustNo
FROM  dbo.KalaAssembly AS KA LEFT OUTER JOIN
    dbo.FinalStatus ON KA.StatusCode = dbo.FinalStatus.Code LEFT OUTER JOIN
    dbo.View_PreFactorMaster AS PF ON KA.GPreFactorMasterID = PF.GPreFactorMasterID LEFT OUTER JOIN
    dbo.TUA_User ON dbo.TUA_User.GuCode = KA.CreatedBy LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_1 ON KA.LastUpdatedBy = TUA_User_1.GuCode
WHERE FinancialYear = @FinancialYear
ORDER BY KalaAssemblyNo DESC";
            ExecuteCommand(cmd);

            cmd = @"ALTER PROCEDURE [dbo].[usp_KalaAssemblyUpdate]
(
    @GKalaAssemblyID uniqueidentifier,
    @KalaAssemblyNo nvarchar(10),
    @KalaAssemblyAtf nvarchar(10),
    @KalaAssemblyDate nvarchar(10),
    @KalaAssemblyDescription nvarchar(500),
    @GSanadID uniqueidentifier,
    @OperKind tinyint,
    @FinancialYear int,
    @GOperID uniqueidentifier,
    @GCompanyID uniqueidentifier,
    @CreatedBy uniqueidentifier,
    @CreatedDate nvarchar(10),
    @LastUpdatedBy uniqueidentifier,
    @LastUpdatedDate nvarchar(10),
    @StatusCode tinyint,
    @IsMontaj bit,
    @IsHamgen bit,
    @GPreFactorMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
UPDATE
    [KalaAssembly]
SET
    [KalaAssemblyNo] = @KalaAssemblyNo,
    [KalaAssemblyAtf] = @KalaAssemblyAtf,
    [KalaAssemblyDate] = @KalaAssemblyDate,
    [KalaAssemblyDescription] = @KalaAssemblyDescription,
    [GSanadID] = @GSanadID,
    [OperKind] = @OperKind,
    [GOperID] = @GOperID,
    [GCompanyID] = @GCompanyID,
    [CreatedBy] = @CreatedBy,
    [CreatedDate] = @CreatedDate,
    [LastUpdatedBy] = @LastUpdatedBy,
    [LastUpdatedDate] = @LastUpdatedDate,
    [FinancialYear] = @FinancialYear,
    [StatusCode] = @StatusCode,
    [IsMontaj] = @IsMontaj,
    [IsHamgen] = @IsHamgen,
    [GPreFactorMasterID] = @GPreFactorMasterID
WHERE
    [GKalaAssemblyID] = @GKalaAssemblyID";
            ExecuteCommand(cmd);
        }
    }
}
