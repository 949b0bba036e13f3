using System;
using Dorsanex.Core;
using System.Data.SqlClient;


namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates or replaces the two stock-balance report procedures. Each one uses a CREATE stub
        /// followed by an ALTER, so the final body is always the ALTER text.
        /// </summary>
        private void MojodiReport()
        {
            string cm;
            // Creating a one-line stub first and then ALTERing it lets the full definition go
            // through ALTER whether or not the procedure already existed. If it did exist, the
            // CREATE fails on its own and the ALTER that follows replaces the body.
            cm = "CREATE PROCEDURE usp_Mojodi_In_Inv_Not_On_Inv" + Environment.NewLine + "" +
                        "AS" + Environment.NewLine + "" +
                            "SELECT 1 AS Id";
            ExecuteCommand(cm);

            // Returns items with a positive balance in @InInvID for the year, leaving out any item
            // that also has a positive balance in @NotInInvID. An item whose balance in
            // @NotInInvID is zero or negative is not excluded. NaMojod is always 0 here.
            cm = "ALTER PROCEDURE [dbo].[usp_Mojodi_In_Inv_Not_On_Inv]" + Environment.NewLine + "" +
                    "(" + Environment.NewLine + "" +
                        "	@year int," + Environment.NewLine + "" +
                        "    @NotInInvID uniqueidentifier," + Environment.NewLine + "" +
                        "    @InInvID uniqueidentifier" + Environment.NewLine + "" +
                    ")" + Environment.NewLine + "" +
                    "AS" + Environment.NewLine + "" +
                    "BEGIN" + Environment.NewLine + "" +
                    "	SELECT GKalaID, GInvID, SUM(Varede - Sadere) AS Remain Into #TmpUnMojod" + Environment.NewLine + "" +
                    "	FROM View_SanadKala" + Environment.NewLine + "" +
                    "	WHERE FinancialYear = @year AND GInvID = @NotInInvID" + Environment.NewLine + "" +
                    "	GROUP BY GKalaID, GInvID" + Environment.NewLine + "" +
                    "	HAVING SUM(Varede - Sadere) > 0" + Environment.NewLine + "" +
                    "	SELECT GKalaID, GInvID, Sum(Varede - Sadere) AS Remain Into #TmpMojod" + Environment.NewLine + "" +
                    "	FROM View_SanadKala" + Environment.NewLine + "" +
                    "	WHERE FinancialYear = @year AND GInvID = @InInvID" + Environment.NewLine + "" +
                    "	GROUP BY GKalaID, GInvID" + Environment.NewLine + "" +
                    "	HAVING SUM(Varede - Sadere) > 0" + Environment.NewLine + "" +
                    "	SELECT k.GKalaID, k.GroupCode, k.GroupName, k.KalaNo, k.KalaName, k.vahed1, k.KalaDesc, k.KalaDesc2, k.KalaDesc3, k.KalaDesc4, k.FaniNo, k.barCode," + Environment.NewLine + "" +
                    "		code1, name1, code2, name2, code3, name3, code4, name4, code5, name5, code6, name6, #TmpMojod.Remain, 0 AS NaMojod" + Environment.NewLine + "" +
                    "	FROM View_KalaServiceWithGroup k INNER JOIN #TmpMojod ON K.GKalaID = #TmpMojod.GKalaID Where k.GKalaID NOT IN (SELECT GKalaID FROM #TmpUnMojod)" + Environment.NewLine + "" +
                    "	ORDER BY KalaNo" + Environment.NewLine + "" +
                    "	Drop Table #TmpMojod" + Environment.NewLine + "" +
                    "	Drop Table #TmpUnMojod" + Environment.NewLine + "" +
                    "END";
            ExecuteCommand(cm);

            // The stub is created first so the ALTER below works on a fresh database as well as an
            // existing one.
            cm = "CREATE PROCEDURE usp_MojodiKalaByReportGroup AS SELECT 1 AS Id";
            ExecuteCommand(cm);
            // The ID-list parameters are matched with CHARINDEX against each GUID wrapped in
            // single quotes (CHAR(39)). Callers must therefore pass each ID quoted, as in
            // '...','...'. A bare GUID without quotes matches nothing, and so does an empty
            // string.
            cm = "ALTER PROCEDURE [dbo].[usp_MojodiKalaByReportGroup]" + Environment.NewLine + "" +
                    "(" + Environment.NewLine + "" +
                        "--DECLARE" + Environment.NewLine + "" +
                        "    @FromDate nvarchar(10),-- = '1399/01/01'," + Environment.NewLine + "" +
                        "    @Todate nvarchar(10),-- = '1399/12/30'," + Environment.NewLine + "" +
                        "    @InvName nvarchar(MAX),-- = N'''همه انبارها'''," + Environment.NewLine + "" +
                        "    @FinancialYear nvarchar(4),-- = '1400'," + Environment.NewLine + "" +
                        "    @TafkikAnbar bit,-- = 1," + Environment.NewLine + "" +
                        "    @ReportGroupID nvarchar(MAX),-- = '''D723BBB7-243D-43FB-940E-B43245F63C09'''," + Environment.NewLine + "" +
                        "    @InvIDs nvarchar(MAX)-- = '''D723BBB7-243D-43FB-940E-B43245F63C09'''" + Environment.NewLine + "" +
                    ")" + Environment.NewLine + "" +
                    "AS" + Environment.NewLine + "" +
                    "BEGIN" + Environment.NewLine + "" +
                    "	DECLARE @GrpInv NVARCHAR(10) = ''" + Environment.NewLine + "" +
                    "	DECLARE @InvLabel NVARCHAR(MAX) = @InvName" + Environment.NewLine + "" +
                    "	IF @InvLabel LIKE 'N''%''' SET @InvLabel = SUBSTRING(@InvLabel, 2, LEN(@InvLabel))" + Environment.NewLine + "" +
                    "	IF @InvLabel LIKE '''%''' SET @InvLabel = REPLACE(SUBSTRING(@InvLabel, 2, DATALENGTH(@InvLabel) / 2 - 2), '''''', '''')" + Environment.NewLine + "" +
                    "	SET @InvName = '@InvLabel'" + Environment.NewLine + "" +
                    "	IF @TafkikAnbar = 1" + Environment.NewLine + "" +
                    "	BEGIN" + Environment.NewLine + "" +
                    "		SET @InvName = 'InvName'" + Environment.NewLine + "" +
                    "		SET @GrpInv = ', InvName'" + Environment.NewLine + "" +
                    "	END" + Environment.NewLine + "" +
                    "    DECLARE @cmd NVARCHAR(MAX)" + Environment.NewLine + "" +
                    "    SET @cmd = 'SELECT DISTINCT GGK.GozareshGroupKalaCode AS GroupCode, GGK.GozareshGroupKalaName AS GroupName, GK.GKalaID INTO #TmpKala" + Environment.NewLine + "" +
                    "FROM   dbo.GozareshGroupkala AS GGK INNER JOIN dbo.GozareshKala AS GK ON GGK.GGozareshGroupKalaID = GK.GGozareshGroupKalaID" + Environment.NewLine + "" +
                    "WHERE CHARINDEX(CHAR(39) + CAST(GGK.GGozareshGroupKalaID AS nvarchar(36)) + CHAR(39), @ReportGroupID) > 0" + Environment.NewLine + "" +
                    "SELECT GroupCode, GroupName,' + @InvName + ' AS InvName," + Environment.NewLine + "" +
                    "		SUM(FirstMojodi) AS FirstMojodi, SUM(FirstMojodi) AS FirstMojodi, SUM(FirstScale) AS FirstScale, SUM(FirstMojodiPrice) AS FirstMojodiPrice," + Environment.NewLine + "" +
                    "		SUM(IncomeMojodi) AS IncomeMojodi, SUM(IncomeScale) AS IncomeScale, SUM(IncomeMojodiPrice) AS IncomeMojodiPrice, SUM(OutcomeMojodi) AS OutcomeMojodi," + Environment.NewLine + "" +
                    "		SUM(OutcomeScale) AS OutcomeScale, SUM(OutcomeMojodiPrice) AS OutcomeMojodiPrice" + Environment.NewLine + "" +
                    "FROM (SELECT kala.GroupCode, kala.GroupName, Inv.InvCode, Inv.InvName, SK.Varede - SK.Sadere AS FirstMojodi, SK.VaredeScale - SK.SadereScale AS FirstScale," + Environment.NewLine + "" +
                    "		SK.VaredePrice - SK.SaderePrice AS FirstMojodiPrice, 0 AS IncomeMojodi, 0 AS IncomeScale, 0 AS IncomeMojodiPrice," + Environment.NewLine + "" +
                    "		0 AS OutcomeMojodi, 0 AS OutcomeScale, 0 AS OutcomeMojodiPrice, SK.OperName, SK.OperDate" + Environment.NewLine + "" +
                    "	FROM  #TmpKala AS kala INNER JOIN dbo.View_SanadKala AS SK ON kala.GKalaID = SK.GKalaID INNER JOIN dbo.tblInv AS Inv ON SK.GInvID = Inv.GInvID" + Environment.NewLine + "" +
                    "	WHERE (SK.OperDate < @FromDate) AND (CHARINDEX(CHAR(39) + CAST(Inv.GInvID AS nvarchar(36)) + CHAR(39), @InvIDs) > 0) AND (SK.FinancialYear = @FinancialYear)" + Environment.NewLine + "" +
                    "	UNION ALL" + Environment.NewLine + "" +
                    "	SELECT kala.GroupCode, kala.GroupName, Inv.InvCode, Inv.InvName, 0 AS FirstMojodi, 0 AS FirstScale, 0 AS FirstMojodiPrice, SK.Varede AS IncomeMojodi," + Environment.NewLine + "" +
                    "		SK.VaredeScale AS IncomeScale, SK.VaredePrice AS IncomeMojodiPrice, SK.Sadere AS OutcomeMojodi, SK.SadereScale AS OutcomeScale," + Environment.NewLine + "" +
                    "		SK.SaderePrice AS OutcomeMojodiPrice, SK.OperName, SK.OperDate" + Environment.NewLine + "" +
                    "	FROM  #TmpKala AS kala INNER JOIN dbo.View_SanadKala AS SK ON kala.GKalaID = SK.GKalaID INNER JOIN dbo.tblInv AS Inv ON SK.GInvID = Inv.GInvID" + Environment.NewLine + "" +
                    "	WHERE (SK.OperDate BETWEEN @FromDate AND @Todate) AND (CHARINDEX(CHAR(39) + CAST(SK.GInvID AS nvarchar(36)) + CHAR(39), @InvIDs) > 0) AND (SK.FinancialYear = @FinancialYear)) AS MMM" + Environment.NewLine + "" +
                    "GROUP BY GroupCode, GroupName' + @GrpInv + '" + Environment.NewLine + "" +
                    "DROP TABLE #TmpKala'" + Environment.NewLine + "" +
                   "   -- print (@cmd)" + Environment.NewLine + "" +
                    "    EXEC sp_executesql @cmd," + Environment.NewLine + "" +
                    "        N'@ReportGroupID nvarchar(MAX), @InvIDs nvarchar(MAX), @FromDate nvarchar(10), @Todate nvarchar(10), @FinancialYear nvarchar(4), @InvLabel nvarchar(MAX)'," + Environment.NewLine + "" +
                    "        @ReportGroupID, @InvIDs, @FromDate, @Todate, @FinancialYear, @InvLabel" + Environment.NewLine + "" +
                    "END";
            ExecuteCommand(cm);
        }

#if false // built from FixTables.KalaAssembly.cs
        /// <summary>
        /// These columns are added in a single ALTER statement, so if any one of them already
        /// exists the whole statement fails and none of them are added. The NOT NULL sub-detail
        /// columns need their DEFAULT of 1 so that rows already in the table can be filled in. The
        /// G... ID columns are left nullable because no value is supplied for them.
        /// </summary>
        private void InventoryGlobalValue()
        {
            string cm;
            cm = "ALTER TABLE dbo.tblGlobalValue ADD" + Environment.NewLine + "" +
                    "    VATSubDetail4 int NOT NULL CONSTRAINT DF_tblGlobalValue_VATSubDetail4 DEFAULT (1)," + Environment.NewLine + "" +
                    "    VATSubDetail5 int NOT NULL CONSTRAINT DF_tblGlobalValue_VATSubDetail5 DEFAULT (1)," + Environment.NewLine + "" +
                    "    VATSubDetail6 int NOT NULL CONSTRAINT DF_tblGlobalValue_VATSubDetail6 DEFAULT (1)," + Environment.NewLine + "" +
                    "    AvarezSubDetail4 int NOT NULL CONSTRAINT DF_tblGlobalValue_AvarezSubDetail4 DEFAULT (1)," + Environment.NewLine + "" +
                    "    AvarezSubDetail5 int NOT NULL CONSTRAINT DF_tblGlobalValue_AvarezSubDetail5 DEFAULT (1)," + Environment.NewLine + "" +
                    "    AvarezSubDetail6 int NOT NULL CONSTRAINT DF_tblGlobalValue_AvarezSubDetail6 DEFAULT (1)," + Environment.NewLine + "" +
                    "	FoVATSubDetail4 int NOT NULL CONSTRAINT DF_tblGlobalValue_FoVATSubDetail4 DEFAULT (1)," + Environment.NewLine + "" +
                    "    FoVATSubDetail5 int NOT NULL CONSTRAINT DF_tblGlobalValue_FoVATSubDetail5 DEFAULT (1)," + Environment.NewLine + "" +
                    "    FoVATSubDetail6 int NOT NULL CONSTRAINT DF_tblGlobalValue_FoVATSubDetail6 DEFAULT (1)," + Environment.NewLine + "" +
                    "    FoAvarezSubDetail4 int NOT NULL CONSTRAINT DF_tblGlobalValue_FoAvarezSubDetail4 DEFAULT (1)," + Environment.NewLine + "" +
                    "    FoAvarezSubDetail5 int NOT NULL CONSTRAINT DF_tblGlobalValue_FoAvarezSubDetail5 DEFAULT (1)," + Environment.NewLine + "" +
                    "    FoAvarezSubDetail6 int NOT NULL CONSTRAINT DF_tblGlobalValue_FoAvarezSubDetail6 DEFAULT (1)," + Environment.NewLine + "" +
                    "    GFoVATAccID uniqueidentifier NULL," + Environment.NewLine + "" +
                    "    GFoVATSubDetailId4 uniqueidentifier NULL," + Environment.NewLine + "" +
                    "    GFoVATSubDetailId5 uniqueidentifier NULL," + Environment.NewLine + "" +
                    "    GFoVATSubDetailId6 uniqueidentifier NULL," + Environment.NewLine + "" +
                    "    GFoAvarezAccID uniqueidentifier NULL," + Environment.NewLine + "" +
                    "    GFoAvarezSubDetailId4 uniqueidentifier NULL," + Environment.NewLine + "" +
                    "    GFoAvarezSubDetailId5 uniqueidentifier NULL," + Environment.NewLine + "" +
                    "    GFoAvarezSubDetailId6 uniqueidentifier NULL";
            ExecuteCommand(cm);
        }
#endif

#if false // built from FixTables.KalaAssembly.cs
        /// <summary>
        /// Creates the staging table for imported item rows. ID is an identity column and serves as
        /// the clustered key. GID defaults to newid(), so an insert can leave it out.
        /// </summary>
        private void tblKalaExcelTemp()
        {
            string cm;
            cm = "CREATE TABLE [dbo].[tblKalaExcelTemp](" + Environment.NewLine + "" +
                    "	[GID] [uniqueidentifier] NOT NULL," + Environment.NewLine + "" +
                    "	[InvCode] [nvarchar](50) NULL," + Environment.NewLine + "" +
                    "	[InvName] [nvarchar](150) NULL," + Environment.NewLine + "" +
                    "	[KalaNo] [nvarchar](50) NULL," + Environment.NewLine + "" +
                    "	[KalaName] [nvarchar](150) NULL," + Environment.NewLine + "" +
                    "	[Descript] [nvarchar](500) NULL," + Environment.NewLine + "" +
                    "	[Quantity] [decimal](18, 2) NULL," + Environment.NewLine + "" +
                    "	[UnitPrice] [decimal](18, 2) NULL," + Environment.NewLine + "" +
                    "	[vahed1] [nvarchar](50) NULL," + Environment.NewLine + "" +
                    "	[SecUnitName] [nvarchar](50) NULL," + Environment.NewLine + "" +
                    "	[SecUnitQuantity] [decimal](18, 2) NULL," + Environment.NewLine + "" +
                    "	[SecUnitPrice] [decimal](18, 2) NULL," + Environment.NewLine + "" +
                    "	[OtherCost] [decimal](18, 2) NULL," + Environment.NewLine + "" +
                    "	[Discount] [decimal](18, 2) NULL," + Environment.NewLine + "" +
                    "	[RadyabiNo] [nvarchar](50) NULL," + Environment.NewLine + "" +
                    "	[SefareshNo] [nvarchar](50) NULL," + Environment.NewLine + "" +
                    "	[ID] [bigint] IDENTITY(1,1) NOT NULL," + Environment.NewLine + "" +
                    " CONSTRAINT [PK_tblKalaExcelTemp] PRIMARY KEY CLUSTERED" + Environment.NewLine + "" +
                    "(" + Environment.NewLine + "" +
                    "	[ID] ASC" + Environment.NewLine + "" +
                    ") WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]" + Environment.NewLine + "" +
                    ") ON [PRIMARY]";
            ExecuteCommand(cm);

            // The default is added in a separate statement after CREATE TABLE. If the
            // table-creation step failed, this one fails too.
            cm = "ALTER TABLE [dbo].[tblKalaExcelTemp] ADD  CONSTRAINT [DF_tblKalaExcelTemp_GID]  DEFAULT (newid()) FOR [GID]";
            ExecuteCommand(cm);

            // SerialNo is appended after the table exists, which puts it after ID in the column
            // order.
            cm = "ALTER TABLE [dbo].[tblKalaExcelTemp] ADD SerialNo nvarchar(50) NULL ";
            ExecuteCommand(cm);
        }
#endif

#if false // built from FixTables.KalaAssembly.cs
        /// <summary>
        /// Renumbers duplicate assembly numbers, enforces uniqueness per year, adds IsHamgen and
        /// rewrites the CRUD procedures. The order matters: the column must exist before any
        /// procedure that references it is altered.
        /// </summary>
        private void KalaAssembly()
        {
            string cm = "";
            // Before the unique index on (KalaAssemblyNo, FinancialYear) can be built, any year
            // that holds duplicate numbers must be cleared of them, or the CREATE UNIQUE INDEX
            // step fails. When any duplicate exists, every assembly in every year is renumbered,
            // not just the clashing rows. Within each FinancialYear the rows are ordered by date,
            // then old number, then KalaAssemblyID. Each row gets its position, left-padded to six
            // digits, so the third row of a year becomes "000003". A year with more than 999999
            // rows would produce seven-digit ROW_NUMBER values, and RIGHT(..., 6) would cut those
            // down to six digits.
            cm = "IF EXISTS (SELECT TOP 1 1 FROM [dbo].[KalaAssembly] GROUP BY FinancialYear, KalaAssemblyNo HAVING COUNT(*) > 1)" + Environment.NewLine + "" +
                   "BEGIN" + Environment.NewLine + "" +
                   "	UPDATE KalaAssembly SET [KalaAssemblyNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)" + Environment.NewLine + "" +
                   "	FROM KalaAssembly INNER JOIN (" + Environment.NewLine + "" +
                   "		SELECT GKalaAssemblyID, ROW_NUMBER() OVER (PARTITION BY FinancialYear ORDER BY KalaAssemblyDate, KalaAssemblyNo, KalaAssemblyID) AS NID" + Environment.NewLine + "" +
                   "		FROM KalaAssembly) AS PPT ON KalaAssembly.GKalaAssemblyID = PPT.GKalaAssemblyID" + Environment.NewLine + "" +
                   "END";
            ExecuteCommand(cm);

            // This index relies on the renumbering above. Once it exists, inserts or updates that
            // repeat a number within the same year are rejected by SQL Server.
            cm = "CREATE UNIQUE NONCLUSTERED INDEX IX_KalaAssemblyNo ON dbo.KalaAssembly" + Environment.NewLine + "" +
                   "	(" + Environment.NewLine + "" +
                   "	KalaAssemblyNo," + Environment.NewLine + "" +
                   "	FinancialYear" + Environment.NewLine + "" +
                   "	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(cm);

            // DEFAULT 0 fills existing rows, which the NOT NULL column requires.
            cm = "ALTER TABLE dbo.KalaAssembly ADD IsHamgen bit NOT NULL CONSTRAINT DF_KalaAssembly_IsHamgen DEFAULT 0";
            ExecuteCommand(cm);



            // The procedures are ALTERed and not created, so they must already exist. They return
            // the full inserted row, which carries the identity KalaAssemblyID and any default
            // column values.
            cm = "ALTER PROCEDURE [dbo].[usp_KalaAssemblyInsert]" + Environment.NewLine + "" +
                    "(" + Environment.NewLine + "" +
                    "    @KalaAssemblyNo nvarchar(10)," + Environment.NewLine + "" +
                    "    @KalaAssemblyAtf nvarchar(10)," + Environment.NewLine + "" +
                    "    @KalaAssemblyDate nvarchar(10)," + Environment.NewLine + "" +
                    "    @KalaAssemblyDescription nvarchar(500)," + Environment.NewLine + "" +
                    "    @GSanadID uniqueidentifier," + Environment.NewLine + "" +
                    "    @OperKind tinyint," + Environment.NewLine + "" +
                    "    @FinancialYear int," + Environment.NewLine + "" +
                    "    @GOperID uniqueidentifier," + Environment.NewLine + "" +
                    "    @GCompanyID uniqueidentifier," + Environment.NewLine + "" +
                    "    @CreatedBy uniqueidentifier," + Environment.NewLine + "" +
                    "    @CreatedDate nvarchar(10)," + Environment.NewLine + "" +
                    "    @LastUpdatedBy uniqueidentifier," + Environment.NewLine + "" +
                    "    @LastUpdatedDate nvarchar(10)," + Environment.NewLine + "" +
                    "    @StatusCode tinyint," + Environment.NewLine + "" +
                    "    @IsMontaj bit," + Environment.NewLine + "" +
                    "    @IsHamgen bit" + Environment.NewLine + "" +
                    ")" + Environment.NewLine + "" +
                    "AS" + Environment.NewLine + "" +
                    "SET NOCOUNT ON" + Environment.NewLine + "" +
                    "DECLARE @GKalaAssemblyID uniqueidentifier" + Environment.NewLine + "" +
                    "SET @GKalaAssemblyID = NEWID()" + Environment.NewLine + "" +
                    "INSERT INTO [KalaAssembly] (" + Environment.NewLine + "" +
                    "    [GKalaAssemblyID]," + Environment.NewLine + "" +
                    "    [KalaAssemblyNo]," + Environment.NewLine + "" +
                    "    [KalaAssemblyAtf]," + Environment.NewLine + "" +
                    "    [KalaAssemblyDate]," + Environment.NewLine + "" +
                    "    [KalaAssemblyDescription]," + Environment.NewLine + "" +
                    "    [GSanadID]," + Environment.NewLine + "" +
                    "    [OperKind]," + Environment.NewLine + "" +
                    "    [GOperID]," + Environment.NewLine + "" +
                    "    [FinancialYear]," + Environment.NewLine + "" +
                    "    [GCompanyID]," + Environment.NewLine + "" +
                    "    [CreatedBy]," + Environment.NewLine + "" +
                    "    [CreatedDate]," + Environment.NewLine + "" +
                    "    [LastUpdatedBy]," + Environment.NewLine + "" +
                    "    [LastUpdatedDate]," + Environment.NewLine + "" +
                    "    [StatusCode]," + Environment.NewLine + "" +
                    "    [IsMontaj]," + Environment.NewLine + "" +
                    "    [IsHamgen]" + Environment.NewLine + "" +
                    ") VALUES (" + Environment.NewLine + "" +
                    "    @GKalaAssemblyID," + Environment.NewLine + "" +
                    "    @KalaAssemblyNo," + Environment.NewLine + "" +
                    "    @KalaAssemblyAtf," + Environment.NewLine + "" +
                    "    @KalaAssemblyDate," + Environment.NewLine + "" +
                    "    @KalaAssemblyDescription," + Environment.NewLine + "" +
                    "    @GSanadID," + Environment.NewLine + "" +
                    "    @OperKind," + Environment.NewLine + "" +
                    "    @GOperID," + Environment.NewLine + "" +
                    "    @FinancialYear," + Environment.NewLine + "" +
                    "    @GCompanyID," + Environment.NewLine + "" +
                    "    @CreatedBy," + Environment.NewLine + "" +
                    "    @CreatedDate," + Environment.NewLine + "" +
                    "    @LastUpdatedBy," + Environment.NewLine + "" +
                    "    @LastUpdatedDate," + Environment.NewLine + "" +
                    "    @StatusCode," + Environment.NewLine + "" +
                    "    @IsMontaj," + Environment.NewLine + "" +
                    "    @IsHamgen" + Environment.NewLine + "" +
                    ")" + Environment.NewLine + "" +
                    "SELECT * FROM KalaAssembly WHERE GKalaAssemblyID = @GKalaAssemblyID";
            ExecuteCommand(cm);



            cm = "ALTER PROCEDURE [dbo].[usp_KalaAssemblySelect]" + Environment.NewLine + "" +
                    "(" + Environment.NewLine + "" +
                    "    @GKalaAssemblyID uniqueidentifier" + Environment.NewLine + "" +
                    ")" + Environment.NewLine + "" +
                    "AS" + Environment.NewLine + "" +
                    "SET NOCOUNT ON" + Environment.NewLine + "" +
                    "SELECT KA.GKalaAssemblyID, KA.KalaAssemblyNo, KA.KalaAssemblyAtf, KA.KalaAssemblyDate, KA.KalaAssemblyDescription," + Environment.NewLine + "" +
                    "	KA.GSanadID, KA.OperKind, KA.GOperID, KA.GCompanyID, KA.CreatedBy, KA.CreatedDate, KA.LastUpdatedBy," + Environment.NewLine + "" +
                    "    KA.LastUpdatedDate, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, KA.KalaAssemblyID," + Environment.NewLine + "" +
                    "    KA.StatusCode, dbo.FinalStatus.Title StatusName, FinancialYear, IsMontaj, IsHamgen" + Environment.NewLine + "" +
                    "FROM  dbo.KalaAssembly AS KA LEFT OUTER JOIN" + Environment.NewLine + "" +
                    "    dbo.FinalStatus ON KA.StatusCode = dbo.FinalStatus.Code LEFT OUTER JOIN" + Environment.NewLine + "" +
                    "    dbo.TUA_User ON dbo.TUA_User.GuCode = KA.CreatedBy LEFT OUTER JOIN" + Environment.NewLine + "" +
                    "    dbo.TUA_User AS TUA_User_1 ON KA.LastUpdatedBy = TUA_User_1.GuCode" + Environment.NewLine + "" +
                    "WHERE [GKalaAssemblyID] = @GKalaAssemblyID";
            ExecuteCommand(cm);



            // Ordering by KalaAssemblyNo is a string sort. It only matches numeric order when
            // numbers have the same width, like the six-digit values produced above.
            cm = "ALTER PROCEDURE [dbo].[usp_KalaAssemblySelectAll]" + Environment.NewLine + "" +
                    "(" + Environment.NewLine + "" +
                    "    @FinancialYear int" + Environment.NewLine + "" +
                    ")" + Environment.NewLine + "" +
                    "AS" + Environment.NewLine + "" +
                    "SET NOCOUNT ON" + Environment.NewLine + "" +
                    "SELECT KA.GKalaAssemblyID, KA.KalaAssemblyNo, KA.KalaAssemblyAtf, KA.KalaAssemblyDate, KA.KalaAssemblyDescription," + Environment.NewLine + "" +
                    "	KA.GSanadID, KA.OperKind, KA.GOperID, KA.GCompanyID, KA.CreatedBy, KA.CreatedDate, KA.LastUpdatedBy," + Environment.NewLine + "" +
                    "    KA.LastUpdatedDate, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, KA.KalaAssemblyID," + Environment.NewLine + "" +
                    "    KA.StatusCode, dbo.FinalStatus.Title StatusName, FinancialYear, IsMontaj, IsHamgen" + Environment.NewLine + "" +
                    "FROM  dbo.KalaAssembly AS KA LEFT OUTER JOIN" + Environment.NewLine + "" +
                    "    dbo.FinalStatus ON KA.StatusCode = dbo.FinalStatus.Code LEFT OUTER JOIN" + Environment.NewLine + "" +
                    "    dbo.TUA_User ON dbo.TUA_User.GuCode = KA.CreatedBy LEFT OUTER JOIN" + Environment.NewLine + "" +
                    "    dbo.TUA_User AS TUA_User_1 ON KA.LastUpdatedBy = TUA_User_1.GuCode" + Environment.NewLine + "" +
                    "WHERE FinancialYear = @FinancialYear" + Environment.NewLine +
                    "ORDER BY KalaAssemblyNo DESC";
            ExecuteCommand(cm);



            // @KalaAssemblyDescription is declared here as nvarchar(500), the same as in the
            // insert procedure.
            cm = "ALTER PROCEDURE [dbo].[usp_KalaAssemblyUpdate]" + Environment.NewLine + "" +
                    "(" + Environment.NewLine + "" +
                    "    @GKalaAssemblyID uniqueidentifier," + Environment.NewLine + "" +
                    "    @KalaAssemblyNo nvarchar(10)," + Environment.NewLine + "" +
                    "    @KalaAssemblyAtf nvarchar(10)," + Environment.NewLine + "" +
                    "    @KalaAssemblyDate nvarchar(10)," + Environment.NewLine + "" +
                    "    @KalaAssemblyDescription nvarchar(500)," + Environment.NewLine + "" +
                    "    @GSanadID uniqueidentifier," + Environment.NewLine + "" +
                    "    @OperKind tinyint," + Environment.NewLine + "" +
                    "    @FinancialYear int," + Environment.NewLine + "" +
                    "    @GOperID uniqueidentifier," + Environment.NewLine + "" +
                    "    @GCompanyID uniqueidentifier," + Environment.NewLine + "" +
                    "    @CreatedBy uniqueidentifier," + Environment.NewLine + "" +
                    "    @CreatedDate nvarchar(10)," + Environment.NewLine + "" +
                    "    @LastUpdatedBy uniqueidentifier," + Environment.NewLine + "" +
                    "    @LastUpdatedDate nvarchar(10)," + Environment.NewLine + "" +
                    "    @StatusCode tinyint," + Environment.NewLine + "" +
                    "    @IsMontaj bit," + Environment.NewLine + "" +
                    "    @IsHamgen bit" + Environment.NewLine + "" +
                    ")" + Environment.NewLine + "" +
                    "AS" + Environment.NewLine + "" +
                    "SET NOCOUNT ON" + Environment.NewLine + "" +
                    "UPDATE" + Environment.NewLine + "" +
                    "    [KalaAssembly]" + Environment.NewLine + "" +
                    "SET" + Environment.NewLine + "" +
                    "    [KalaAssemblyNo] = @KalaAssemblyNo," + Environment.NewLine + "" +
                    "    [KalaAssemblyAtf] = @KalaAssemblyAtf," + Environment.NewLine + "" +
                    "    [KalaAssemblyDate] = @KalaAssemblyDate," + Environment.NewLine + "" +
                    "    [KalaAssemblyDescription] = @KalaAssemblyDescription," + Environment.NewLine + "" +
                    "    [GSanadID] = @GSanadID," + Environment.NewLine + "" +
                    "    [OperKind] = @OperKind," + Environment.NewLine + "" +
                    "    [GOperID] = @GOperID," + Environment.NewLine + "" +
                    "    [GCompanyID] = @GCompanyID," + Environment.NewLine + "" +
                    "    [CreatedBy] = @CreatedBy," + Environment.NewLine + "" +
                    "    [CreatedDate] = @CreatedDate," + Environment.NewLine + "" +
                    "    [LastUpdatedBy] = @LastUpdatedBy," + Environment.NewLine + "" +
                    "    [LastUpdatedDate] = @LastUpdatedDate," + Environment.NewLine + "" +
                    "    [FinancialYear] = @FinancialYear," + Environment.NewLine + "" +
                    "    [StatusCode] = @StatusCode," + Environment.NewLine + "" +
                    "    [IsMontaj] = @IsMontaj," + Environment.NewLine + "" +
                    "    [IsHamgen] = @IsHamgen" + Environment.NewLine +
                    "WHERE" + Environment.NewLine + "" +
                    "    [GKalaAssemblyID] = @GKalaAssemblyID";
            ExecuteCommand(cm);
        }
#endif

#if false // built from FixTables.KalaAssemblyProduct.cs
        /// <summary>
        /// Widens Quantity and UnitPrice to four decimal places, adds secondary-unit columns and
        /// TotalPrice, then rewrites the product procedures so they use them.
        /// </summary>
        private void KalaAssemblyProduct()
        {
            string cm;
            // The three statements run as one batch. GKalaSecUnitID stays nullable, so rows with
            // no secondary unit are still allowed. The select procedures below LEFT JOIN
            // tblSecondaryUnits on it so those rows still appear.
            cm = "ALTER TABLE dbo.KalaAssemblyProduct ALTER COLUMN Quantity decimal(18, 4) NULL" + Environment.NewLine + "" +
                   "        ALTER TABLE dbo.KalaAssemblyProduct ADD GKalaSecUnitID uniqueidentifier NULL" + Environment.NewLine + "" +
                   "        ALTER TABLE dbo.KalaAssemblyProduct ADD SecUnitQuantity decimal(18, 4) NULL";
            ExecuteCommand(cm);

            cm = "ALTER TABLE KalaAssemblyProduct ALTER COLUMN UnitPrice decimal(18, 4)";
            ExecuteCommand(cm);

            // TotalPrice has scale 0, so any fractional part is rounded when it is stored. DEFAULT
            // 0 fills existing rows.
            cm = "ALTER TABLE dbo.KalaAssemblyProduct ADD TotalPrice decimal(18, 0) NOT NULL CONSTRAINT DF_KalaAssemblyProduct_TotalPrice DEFAULT 0";
            ExecuteCommand(cm);



            // The procedure returns only the new GUID, not the whole row as the assembly insert
            // does.
            cm = "ALTER PROCEDURE [dbo].[usp_KalaAssemblyProductInsert]" + Environment.NewLine + "" +
                    "(" + Environment.NewLine + "" +
                    "    @GKalaAssemblyID uniqueidentifier," + Environment.NewLine + "" +
                    "    @GKalaID uniqueidentifier," + Environment.NewLine + "" +
                    "    @GInvID uniqueidentifier," + Environment.NewLine + "" +
                    "    @Quantity decimal(18, 4)," + Environment.NewLine + "" +
                    "    @CostPrice decimal(18, 0)," + Environment.NewLine + "" +
                    "    @GCompanyID uniqueidentifier," + Environment.NewLine + "" +
                    "    @UnitPrice decimal(18, 4)," + Environment.NewLine + "" +
                    "    @SefareshNo nvarchar(50)," + Environment.NewLine + "" +
                    "    @RadyabiNo nvarchar(50)," + Environment.NewLine + "" +
                    "    @GKalaSecUnitID uniqueidentifier," + Environment.NewLine + "" +
                    "    @SecUnitQuantity decimal(18, 4)," + Environment.NewLine + "" +
                    "    @TotalPrice decimal(18, 0)" + Environment.NewLine + "" +
                    ")" + Environment.NewLine + "" +
                    "AS" + Environment.NewLine + "" +
                    "SET NOCOUNT ON" + Environment.NewLine + "" +
                    "DECLARE @GKalaAssemblyProductID uniqueidentifier" + Environment.NewLine + "" +
                    "SET @GKalaAssemblyProductID = NEWID()" + Environment.NewLine + "" +
                    "INSERT INTO [KalaAssemblyProduct] (" + Environment.NewLine + "" +
                    "    [GKalaAssemblyProductID]," + Environment.NewLine + "" +
                    "    [GKalaAssemblyID]," + Environment.NewLine + "" +
                    "    [GKalaID]," + Environment.NewLine + "" +
                    "    [GInvID]," + Environment.NewLine + "" +
                    "    [Quantity]," + Environment.NewLine + "" +
                    "    [CostPrice]," + Environment.NewLine + "" +
                    "    [GCompanyID]," + Environment.NewLine + "" +
                    "    [UnitPrice]," + Environment.NewLine + "" +
                    "    [SefareshNo]," + Environment.NewLine + "" +
                    "    [RadyabiNo]," + Environment.NewLine + "" +
                    "    [GKalaSecUnitID]," + Environment.NewLine + "" +
                    "    [SecUnitQuantity]," + Environment.NewLine + "" +
                    "    [TotalPrice]" + Environment.NewLine + "" +
                    ") VALUES (" + Environment.NewLine + "" +
                    "    @GKalaAssemblyProductID," + Environment.NewLine + "" +
                    "    @GKalaAssemblyID," + Environment.NewLine + "" +
                    "    @GKalaID," + Environment.NewLine + "" +
                    "    @GInvID," + Environment.NewLine + "" +
                    "    @Quantity," + Environment.NewLine + "" +
                    "    @CostPrice," + Environment.NewLine + "" +
                    "    @GCompanyID," + Environment.NewLine + "" +
                    "    @UnitPrice," + Environment.NewLine + "" +
                    "    @SefareshNo," + Environment.NewLine + "" +
                    "    @RadyabiNo," + Environment.NewLine + "" +
                    "    @GKalaSecUnitID," + Environment.NewLine + "" +
                    "    @SecUnitQuantity," + Environment.NewLine + "" +
                    "    @TotalPrice" + Environment.NewLine + "" +
                    ")" + Environment.NewLine + "" +
                    "SELECT @GKalaAssemblyProductID AS GKalaAssemblyProductID";
            ExecuteCommand(cm);


            // tblKala and tblInv are INNER JOINed, so a product whose item or inventory row is
            // missing is left out of the result.
            cm = "ALTER PROCEDURE [dbo].[usp_KalaAssemblyProductSelect]" + Environment.NewLine + "" +
                    "(" + Environment.NewLine + "" +
                    "    @GKalaAssemblyProductID uniqueidentifier" + Environment.NewLine + "" +
                    ")" + Environment.NewLine + "" +
                    "AS" + Environment.NewLine + "" +
                    "SET NOCOUNT ON" + Environment.NewLine + "" +
                    "SELECT dbo.KalaAssemblyProduct.GKalaAssemblyProductID, dbo.KalaAssemblyProduct.GKalaAssemblyID, dbo.KalaAssemblyProduct.GKalaID," + Environment.NewLine + "" +
                    "    dbo.KalaAssemblyProduct.GInvID, dbo.KalaAssemblyProduct.Quantity, dbo.KalaAssemblyProduct.GCompanyID, dbo.tblInv.InvCode, dbo.tblInv.InvName," + Environment.NewLine + "" +
                    "    dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblKala.barCode, dbo.KalaAssemblyProduct.CostPrice," + Environment.NewLine + "" +
                    "    dbo.KalaAssemblyProduct.UnitPrice, dbo.KalaAssemblyProduct.SefareshNo, dbo.KalaAssemblyProduct.RadyabiNo, dbo.KalaAssemblyProduct.SecUnitQuantity," + Environment.NewLine + "" +
                    "    dbo.KalaAssemblyProduct.KalaAssemblyProductID, dbo.tblInv.InvID, dbo.tblKala.KalaID, dbo.KalaAssemblyProduct.GKalaSecUnitID," + Environment.NewLine + "" +
                    "    dbo.tblSecondaryUnits.SecUnitName, dbo.tblKala.SerialForce, dbo.KalaAssemblyProduct.TotalPrice" + Environment.NewLine + "" +
                    "FROM dbo.KalaAssemblyProduct INNER JOIN" + Environment.NewLine + "" +
                    "    dbo.tblKala ON dbo.KalaAssemblyProduct.GKalaID = dbo.tblKala.GKalaID INNER JOIN" + Environment.NewLine + "" +
                    "    dbo.tblInv ON dbo.KalaAssemblyProduct.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN" + Environment.NewLine + "" +
                    "    dbo.tblSecondaryUnits ON dbo.KalaAssemblyProduct.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID" + Environment.NewLine + "" +
                    "WHERE [GKalaAssemblyProductID] = @GKalaAssemblyProductID";
            ExecuteCommand(cm);



            cm = "ALTER PROCEDURE [dbo].[usp_KalaAssemblyProductSelectAll] AS" + Environment.NewLine + "" +
                    "SET NOCOUNT ON" + Environment.NewLine + "" +
                    "SELECT dbo.KalaAssemblyProduct.GKalaAssemblyProductID, dbo.KalaAssemblyProduct.GKalaAssemblyID, dbo.KalaAssemblyProduct.GKalaID," + Environment.NewLine + "" +
                    "    dbo.KalaAssemblyProduct.GInvID, dbo.KalaAssemblyProduct.Quantity, dbo.KalaAssemblyProduct.GCompanyID, dbo.tblInv.InvCode, dbo.tblInv.InvName," + Environment.NewLine + "" +
                    "    dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblKala.barCode, dbo.KalaAssemblyProduct.CostPrice," + Environment.NewLine + "" +
                    "    dbo.KalaAssemblyProduct.UnitPrice, dbo.KalaAssemblyProduct.SefareshNo, dbo.KalaAssemblyProduct.RadyabiNo, dbo.KalaAssemblyProduct.SecUnitQuantity," + Environment.NewLine + "" +
                    "    dbo.KalaAssemblyProduct.KalaAssemblyProductID, dbo.tblInv.InvID, dbo.tblKala.KalaID, dbo.KalaAssemblyProduct.GKalaSecUnitID," + Environment.NewLine + "" +
                    "    dbo.tblSecondaryUnits.SecUnitName, dbo.tblKala.SerialForce, dbo.KalaAssemblyProduct.TotalPrice" + Environment.NewLine + "" +
                    "FROM dbo.KalaAssemblyProduct INNER JOIN" + Environment.NewLine + "" +
                    "    dbo.tblKala ON dbo.KalaAssemblyProduct.GKalaID = dbo.tblKala.GKalaID INNER JOIN" + Environment.NewLine + "" +
                    "    dbo.tblInv ON dbo.KalaAssemblyProduct.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN" + Environment.NewLine + "" +
                    "    dbo.tblSecondaryUnits ON dbo.KalaAssemblyProduct.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID";
            ExecuteCommand(cm);



            cm = "ALTER PROCEDURE [dbo].[usp_KalaAssemblyProductSelectByGKalaAssemblyID]" + Environment.NewLine + "" +
                    "(" + Environment.NewLine + "" +
                    "@GKalaAssemblyID uniqueidentifier" + Environment.NewLine + "" +
                    ")" + Environment.NewLine + "" +
                    "AS" + Environment.NewLine + "" +
                    "SET NOCOUNT ON" + Environment.NewLine + "" +
                    "SELECT dbo.KalaAssemblyProduct.GKalaAssemblyProductID, dbo.KalaAssemblyProduct.GKalaAssemblyID, dbo.KalaAssemblyProduct.GKalaID," + Environment.NewLine + "" +
                    "    dbo.KalaAssemblyProduct.GInvID, dbo.KalaAssemblyProduct.Quantity, dbo.KalaAssemblyProduct.GCompanyID, dbo.tblInv.InvCode, dbo.tblInv.InvName," + Environment.NewLine + "" +
                    "    dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblKala.barCode, dbo.KalaAssemblyProduct.CostPrice," + Environment.NewLine + "" +
                    "    dbo.KalaAssemblyProduct.UnitPrice, dbo.KalaAssemblyProduct.SefareshNo, dbo.KalaAssemblyProduct.RadyabiNo, dbo.KalaAssemblyProduct.SecUnitQuantity," + Environment.NewLine + "" +
                    "    dbo.KalaAssemblyProduct.KalaAssemblyProductID, dbo.tblInv.InvID, dbo.tblKala.KalaID, dbo.KalaAssemblyProduct.GKalaSecUnitID," + Environment.NewLine + "" +
                    "    dbo.tblSecondaryUnits.SecUnitName, dbo.tblKala.SerialForce, dbo.KalaAssemblyProduct.TotalPrice" + Environment.NewLine + "" +
                    "FROM dbo.KalaAssemblyProduct INNER JOIN" + Environment.NewLine + "" +
                    "    dbo.tblKala ON dbo.KalaAssemblyProduct.GKalaID = dbo.tblKala.GKalaID INNER JOIN" + Environment.NewLine + "" +
                    "    dbo.tblInv ON dbo.KalaAssemblyProduct.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN" + Environment.NewLine + "" +
                    "    dbo.tblSecondaryUnits ON dbo.KalaAssemblyProduct.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID" + Environment.NewLine + "" +
                    "WHERE" + Environment.NewLine + "" +
                    "[GKalaAssemblyID] = @GKalaAssemblyID";
            ExecuteCommand(cm);


            cm = "ALTER PROCEDURE [dbo].[usp_KalaAssemblyProductUpdate]" + Environment.NewLine + "" +
                    "(" + Environment.NewLine + "" +
                    "    @GKalaAssemblyProductID uniqueidentifier," + Environment.NewLine + "" +
                    "    @GKalaAssemblyID uniqueidentifier," + Environment.NewLine + "" +
                    "    @GKalaID uniqueidentifier," + Environment.NewLine + "" +
                    "    @GInvID uniqueidentifier," + Environment.NewLine + "" +
                    "    @Quantity decimal(18, 4)," + Environment.NewLine + "" +
                    "    @CostPrice decimal(18, 0)," + Environment.NewLine + "" +
                    "    @GCompanyID uniqueidentifier," + Environment.NewLine + "" +
                    "    @UnitPrice decimal(18, 4)," + Environment.NewLine + "" +
                    "    @SefareshNo nvarchar(50)," + Environment.NewLine + "" +
                    "    @RadyabiNo nvarchar(50)," + Environment.NewLine + "" +
                    "    @GKalaSecUnitID uniqueidentifier," + Environment.NewLine + "" +
                    "    @SecUnitQuantity decimal(18, 4)," + Environment.NewLine + "" +
                    "    @TotalPrice decimal(18, 0)" + Environment.NewLine + "" +
                    ")" + Environment.NewLine + "" +
                    "AS" + Environment.NewLine + "" +
                    "SET NOCOUNT ON" + Environment.NewLine + "" +
                    "UPDATE" + Environment.NewLine + "" +
                    "    [KalaAssemblyProduct]" + Environment.NewLine + "" +
                    "SET" + Environment.NewLine + "" +
                    "    [GKalaAssemblyID] = @GKalaAssemblyID," + Environment.NewLine + "" +
                    "    [GKalaID] = @GKalaID," + Environment.NewLine + "" +
                    "    [GInvID] = @GInvID," + Environment.NewLine + "" +
                    "    [Quantity] = @Quantity," + Environment.NewLine + "" +
                    "    [CostPrice] = @CostPrice," + Environment.NewLine + "" +
                    "    [GCompanyID] = @GCompanyID," + Environment.NewLine + "" +
                    "    [UnitPrice] = @UnitPrice," + Environment.NewLine + "" +
                    "    [SefareshNo] = @SefareshNo," + Environment.NewLine + "" +
                    "    [RadyabiNo] = @RadyabiNo," + Environment.NewLine + "" +
                    "    [GKalaSecUnitID] = @GKalaSecUnitID," + Environment.NewLine + "" +
                    "    [SecUnitQuantity] = @SecUnitQuantity," + Environment.NewLine + "" +
                    "    [TotalPrice] = @TotalPrice" + Environment.NewLine + "" +
                    "WHERE" + Environment.NewLine + "" +
                    "    [GKalaAssemblyProductID] = @GKalaAssemblyProductID";
            ExecuteCommand(cm);
        }
#endif
    }
}
