/*
 * Creates or alters SQL Server tables and stored procedures. Each private method builds T-SQL text
 * and passes it to ExecuteCommand one batch per call, in the order written. Four methods each
 * create a lookup table with an int identity, a GUID clustered key with a NEWID() default, and
 * code and name columns, plus insert, select, select-all, update and delete procedures keyed by
 * that GUID. The other methods rename report file rows, add a log table, install a dynamic-SQL
 * report procedure, and extend two attribute tables and their procedures. Within a method the
 * table must exist before its constraint and procedures, and each CREATE PROCEDURE must run before
 * any ALTER of it.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Builds the Variety table and its five procedures. Each CREATE PROCEDURE goes out as a
        /// separate ExecuteCommand call because T-SQL requires CREATE PROCEDURE to be the first
        /// statement in its batch.
        /// </summary>
        private void Variety()
        {
            // VarietyId is an identity but not the key. Rows are found by GVarietyId, the
            // clustered primary key, so every procedure below filters on the GUID.
            string sql = "CREATE TABLE [dbo].[Variety](\r\n" +
"	[VarietyId] [int] IDENTITY(1,1) NOT NULL,\r\n" +
"	[GVarietyId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
"	[VarietyCode] [nvarchar](10) NOT NULL,\r\n" +
"	[VarietyName] [nvarchar](100) NOT NULL,\r\n" +
" CONSTRAINT [PK_Variety] PRIMARY KEY CLUSTERED\r\n" +
"(\r\n" +
"	[GVarietyId] ASC\r\n" +
")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
") ON [PRIMARY]";
            ExecuteCommand(sql);

            // Added once the table exists. It fills GVarietyId for inserts that do not go through
            // usp_VarietyInsert, since the column is NOT NULL.
            sql = "ALTER TABLE [dbo].[Variety] ADD  CONSTRAINT [DF_Variety_GVarietyId]  DEFAULT (newid()) FOR [GVarietyId]";
            ExecuteCommand(sql);

            // Makes its own GUID with NEWID() instead of relying on the default so that it can
            // hand it back. The caller gets a one-row, one-column result named GVarietyId. SET
            // NOCOUNT ON keeps the row-count message out of that result stream.
            sql = "CREATE PROCEDURE [dbo].[usp_VarietyInsert]\r\n" +
"(\r\n" +
"	@VarietyCode nvarchar(10),\r\n" +
"	@VarietyName nvarchar(100)\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"DECLARE @GVarietyId uniqueidentifier\r\n" +
"SET @GVarietyId = NEWID()\r\n" +
"INSERT INTO [Variety] (\r\n" +
"	[GVarietyId],\r\n" +
"	[VarietyCode],\r\n" +
"	[VarietyName]\r\n" +
") VALUES (\r\n" +
"	@GVarietyId,\r\n" +
"	@VarietyCode,\r\n" +
"	@VarietyName\r\n" +
")\r\n" +
"SELECT @GVarietyId AS GVarietyId";
            ExecuteCommand(sql);

            // Lists its columns explicitly, where the single-row select procedures of the other
            // tables use SELECT *. An unknown GUID returns an empty result, not an error.
            sql = "CREATE PROCEDURE [dbo].[usp_VarietySelect]\r\n" +
"(\r\n" +
"	@GVarietyId uniqueidentifier\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"SELECT\r\n" +
"	[VarietyId],\r\n" +
"	[GVarietyId],\r\n" +
"	[VarietyCode],\r\n" +
"	[VarietyName]\r\n" +
"FROM\r\n" +
"	[Variety]\r\n" +
"WHERE\r\n" +
"	[GVarietyId] = @GVarietyId";
            ExecuteCommand(sql);

            // Returns every row, with no filter and no ORDER BY, so row order is not fixed.
            sql = "CREATE PROCEDURE [dbo].[usp_VarietySelectAll] AS\r\n" +
"SET NOCOUNT ON\r\n" +
"SELECT * FROM [Variety]";
            ExecuteCommand(sql);

            // Only code and name change; the GUID and identity stay as they are. A GUID that
            // matches no row updates nothing and raises no error.
            sql = "CREATE PROCEDURE [dbo].[usp_VarietyUpdate]\r\n" +
"(\r\n" +
"	@GVarietyId uniqueidentifier,\r\n" +
"	@VarietyCode nvarchar(10),\r\n" +
"	@VarietyName nvarchar(100)\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"UPDATE\r\n" +
"	[Variety]\r\n" +
"SET\r\n" +
"	[VarietyCode] = @VarietyCode,\r\n" +
"	[VarietyName] = @VarietyName\r\n" +
"WHERE\r\n" +
"	[GVarietyId] = @GVarietyId";
            ExecuteCommand(sql);

            // Removes at most one row, because GVarietyId is the primary key.
            sql = "CREATE PROCEDURE [dbo].[usp_VarietyDelete]\r\n" +
"(\r\n" +
"	@GVarietyId uniqueidentifier\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"DELETE FROM [Variety]\r\n" +
"WHERE [GVarietyId] = @GVarietyId";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Same shape as Variety for the Brand table, except that usp_BrandUpdate is created and
        /// then redefined by an ALTER further down.
        /// </summary>
        private void Brand()
        {
            string sql = "CREATE TABLE [dbo].[Brand](\r\n" +
"	[BrandId] [int] IDENTITY(1,1) NOT NULL,\r\n" +
"	[GBrandId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
"	[BrandCode] [nvarchar](10) NOT NULL,\r\n" +
"	[BrandName] [nvarchar](100) NOT NULL,\r\n" +
" CONSTRAINT [PK_Brand] PRIMARY KEY CLUSTERED\r\n" +
"(\r\n" +
"	[GBrandId] ASC\r\n" +
")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
") ON [PRIMARY]";
            ExecuteCommand(sql);

            sql = "ALTER TABLE [dbo].[Brand] ADD  CONSTRAINT [DF_Brand_GBrandId]  DEFAULT (newid()) FOR [GBrandId]";
            ExecuteCommand(sql);

            sql = "CREATE PROCEDURE [dbo].[usp_BrandInsert]\r\n" +
"(\r\n" +
"	@BrandCode nvarchar(10),\r\n" +
"	@BrandName nvarchar(100)\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"DECLARE @GBrandId uniqueidentifier\r\n" +
"SET @GBrandId = NEWID()\r\n" +
"INSERT INTO [Brand] (\r\n" +
"	[GBrandId],\r\n" +
"	[BrandCode],\r\n" +
"	[BrandName]\r\n" +
") VALUES (\r\n" +
"	@GBrandId,\r\n" +
"	@BrandCode,\r\n" +
"	@BrandName\r\n" +
")\r\n" +
"SELECT @GBrandId AS GBrandId";
            ExecuteCommand(sql);

            // SELECT * makes the result columns follow whatever columns Brand has at call time.
            sql = "CREATE PROCEDURE [dbo].[usp_BrandSelect]\r\n" +
"(\r\n" +
"	@GBrandId uniqueidentifier\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"SELECT * FROM [Brand]\r\n" +
"WHERE [GBrandId] = @GBrandId";
            ExecuteCommand(sql);

            sql = "CREATE PROCEDURE [dbo].[usp_BrandSelectAll] AS\r\n" +
"SET NOCOUNT ON\r\n" +
"SELECT * FROM [Brand]";
            ExecuteCommand(sql);

            sql = "CREATE PROCEDURE [dbo].[usp_BrandDelete]\r\n" +
"(\r\n" +
"	@GBrandId uniqueidentifier\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"DELETE FROM [Brand]\r\n" +
"WHERE [GBrandId] = @GBrandId";
            ExecuteCommand(sql);

            // Has to run before the ALTER below, which fails if the procedure does not yet exist.
            sql = "CREATE PROCEDURE [dbo].[usp_BrandUpdate]\r\n" +
"(\r\n" +
"	@GBrandId uniqueidentifier,\r\n" +
"	@BrandCode nvarchar(10),\r\n" +
"	@BrandName nvarchar(100)\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"Update [Brand] SET\r\n" +
"    [BrandCode] = @BrandCode,\r\n" +
"    [BrandName] = @BrandName\r\n" +
"Where [GBrandId] = @GBrandId";
            ExecuteCommand(sql);

            // Replaces the update procedure with one that also takes @BrandId, defaulting to 0.
            // Calls that pass @BrandId and calls that omit it both bind. The WHERE clause still
            // matches on GBrandId only.
            sql = "ALTER PROCEDURE [dbo].[usp_BrandUpdate]\r\n" +
"(\r\n" +
"	@BrandId int = 0,\r\n" +
"	@GBrandId uniqueidentifier,\r\n" +
"	@BrandCode nvarchar(10),\r\n" +
"	@BrandName nvarchar(100)\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"Update [Brand] SET\r\n" +
"    [BrandCode] = @BrandCode,\r\n" +
"    [BrandName] = @BrandName\r\n" +
"Where [GBrandId] = @GBrandId";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Same table and procedure layout as Variety, for ModelKala. A value longer than 10
        /// characters passed to the nvarchar(10) code parameter is cut to 10 when bound, so the
        /// stored code can differ from what the caller sent.
        /// </summary>
        private void ModelKala()
        {
            string sql = "CREATE TABLE [dbo].[ModelKala](\r\n" +
"	[ModelKalaId] [int] IDENTITY(1,1) NOT NULL,\r\n" +
"	[GModelKalaId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
"	[ModelKalaCode] [nvarchar](10) NOT NULL,\r\n" +
"	[ModelKalaName] [nvarchar](100) NOT NULL,\r\n" +
" CONSTRAINT [PK_ModelKala] PRIMARY KEY CLUSTERED\r\n" +
"(\r\n" +
"	[GModelKalaId] ASC\r\n" +
")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
") ON [PRIMARY]";
            ExecuteCommand(sql);

            sql = "ALTER TABLE [dbo].[ModelKala] ADD  CONSTRAINT [DF_ModelKala_GModelKalaId]  DEFAULT (newid()) FOR [GModelKalaId]";
            ExecuteCommand(sql);

            sql = "CREATE PROCEDURE [dbo].[usp_ModelKalaInsert]\r\n" +
"(\r\n" +
"	@ModelKalaCode nvarchar(10),\r\n" +
"	@ModelKalaName nvarchar(100)\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"DECLARE @GModelKalaId uniqueidentifier\r\n" +
"SET @GModelKalaId = NEWID()\r\n" +
"INSERT INTO [ModelKala] (\r\n" +
"	[GModelKalaId],\r\n" +
"	[ModelKalaCode],\r\n" +
"	[ModelKalaName]\r\n" +
") VALUES (\r\n" +
"	@GModelKalaId,\r\n" +
"	@ModelKalaCode,\r\n" +
"	@ModelKalaName\r\n" +
")\r\n" +
"SELECT @GModelKalaId AS GModelKalaId";
            ExecuteCommand(sql);

            sql = "CREATE PROCEDURE [dbo].[usp_ModelKalaSelect]\r\n" +
"(\r\n" +
"	@GModelKalaId uniqueidentifier\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"SELECT * FROM [ModelKala]\r\n" +
"WHERE [GModelKalaId] = @GModelKalaId";
            ExecuteCommand(sql);

            sql = "CREATE PROCEDURE [dbo].[usp_ModelKalaSelectAll] AS\r\n" +
"SET NOCOUNT ON\r\n" +
"SELECT * FROM [ModelKala]";
            ExecuteCommand(sql);

            sql = "CREATE PROCEDURE [dbo].[usp_ModelKalaDelete]\r\n" +
"(\r\n" +
"	@GModelKalaId uniqueidentifier\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"DELETE FROM [ModelKala]\r\n" +
"WHERE [GModelKalaId] = @GModelKalaId";
            ExecuteCommand(sql);

            sql = "CREATE PROCEDURE [dbo].[usp_ModelKalaUpdate]\r\n" +
"(\r\n" +
"	@GModelKalaId uniqueidentifier,\r\n" +
"	@ModelKalaCode nvarchar(10),\r\n" +
"	@ModelKalaName nvarchar(100)\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"UPDATE [ModelKala] SET\r\n" +
"	[ModelKalaCode] = @ModelKalaCode,\r\n" +
"	[ModelKalaName] = @ModelKalaName\r\n" +
"WHERE [GModelKalaId] = @GModelKalaId";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Same pattern again for Country. Here update is created before delete, and neither
        /// procedure depends on the other.
        /// </summary>
        private void Country()
        {
            string sql = "CREATE TABLE [dbo].[Country](\r\n" +
"	[CountryId] [int] IDENTITY(1,1) NOT NULL,\r\n" +
"	[GCountryId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
"	[CountryCode] [nvarchar](10) NOT NULL,\r\n" +
"	[CountryName] [nvarchar](100) NOT NULL,\r\n" +
" CONSTRAINT [PK_Country] PRIMARY KEY CLUSTERED\r\n" +
"(\r\n" +
"	[GCountryId] ASC\r\n" +
")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
") ON [PRIMARY]";
            ExecuteCommand(sql);

            sql = "ALTER TABLE [dbo].[Country] ADD  CONSTRAINT [DF_Country_GCountryId]  DEFAULT (newid()) FOR [GCountryId]";
            ExecuteCommand(sql);

            sql = "CREATE PROCEDURE [dbo].[usp_CountryInsert]\r\n" +
"(\r\n" +
"	@CountryCode nvarchar(10),\r\n" +
"	@CountryName nvarchar(100)\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"DECLARE @GCountryId uniqueidentifier\r\n" +
"SET @GCountryId = NEWID()\r\n" +
"INSERT INTO [Country] (\r\n" +
"	[GCountryId],\r\n" +
"	[CountryCode],\r\n" +
"	[CountryName]\r\n" +
") VALUES (\r\n" +
"	@GCountryId,\r\n" +
"	@CountryCode,\r\n" +
"	@CountryName\r\n" +
")\r\n" +
"SELECT @GCountryId AS GCountryId";
            ExecuteCommand(sql);

            sql = "CREATE PROCEDURE [dbo].[usp_CountrySelect]\r\n" +
"(\r\n" +
"	@GCountryId uniqueidentifier\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"SELECT * FROM [Country]\r\n" +
"WHERE [GCountryId] = @GCountryId";
            ExecuteCommand(sql);

            sql = "CREATE PROCEDURE [dbo].[usp_CountrySelectAll] AS\r\n" +
"SET NOCOUNT ON\r\n" +
"SELECT * FROM [Country]";
            ExecuteCommand(sql);

            sql = "CREATE PROCEDURE [dbo].[usp_CountryUpdate]\r\n" +
"(\r\n" +
"	@GCountryId uniqueidentifier,\r\n" +
"	@CountryCode nvarchar(10),\r\n" +
"	@CountryName nvarchar(100)\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"UPDATE [Country] SET\r\n" +
"	[CountryCode] = @CountryCode,\r\n" +
"	[CountryName] = @CountryName\r\n" +
"WHERE [GCountryId] = @GCountryId";
            ExecuteCommand(sql);

            sql = "CREATE PROCEDURE [dbo].[usp_CountryDelete]\r\n" +
"(\r\n" +
"	@GCountryId uniqueidentifier\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"DELETE FROM [Country]\r\n" +
"WHERE [GCountryId] = @GCountryId";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Renames two report file entries in place. Each UPDATE matches only the old name, so a
        /// second run finds no rows and changes nothing. Both statements share one batch because
        /// neither is a CREATE PROCEDURE.
        /// </summary>
        private void UpdateReportFiles()
        {
            string sql =
"UPDATE [ReportFile] SET ReportFileName = 'ListMojodiNew_1.frx' WHERE ReportFileName = 'ListMojodiNew.frx'\r\n" +
"UPDATE [ReportFile] SET ReportFileName = 'ListMojodiNewAccounting_1.frx' WHERE ReportFileName = 'ListMojodiNewAccounting.frx'";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates AutoInvPriceLog with no primary key, identity or default. Inserts must therefore
        /// supply GID, GuCode, CreatedDate, AutoPriceDate, RecordCount and both status columns;
        /// only PriceStartDate and PriceEndDate may be null.
        /// </summary>
        private void AutoInvPriceLog()
        {
            // AutoPriceDate is nchar(10), which is fixed length, so a shorter value comes back
            // right-padded with spaces to 10 characters.
            string sql = "CREATE TABLE [dbo].[AutoInvPriceLog]\r\n" +
"(\r\n" +
"	[GID] [uniqueidentifier] NOT NULL,\r\n" +
"	[GuCode] [uniqueidentifier] NOT NULL,\r\n" +
"	[CreatedDate] [datetime] NOT NULL,\r\n" +
"	[AutoPriceDate] [nchar](10) NOT NULL,\r\n" +
"	[RecordCount] [int] NOT NULL,\r\n" +
"	[PriceStartDate] [datetime] NULL,\r\n" +
"	[PriceEndDate] [datetime] NULL,\r\n" +
"	[PriceStatus] [int] NOT NULL,\r\n" +
"	[SanadStatus] [int] NOT NULL\r\n" +
") ON [PRIMARY]";
            ExecuteCommand(sql);
        }

        private void KalaRaked()
        {
            string sql = "CREATE PROCEDURE [dbo].[usp_KalaRakedReport]\r\n" +
"AS\r\n" +
"SELECT * FROM View_SanadKala";
            ExecuteCommand(sql);

            // Validates the two list parameters, turns non-empty ones into IN filters, builds one
            // dynamic query and runs it through sp_executesql. Dates, year and quantity pass as
            // real parameters, while the lists are pasted into the text. The LIKE check raises a
            // severity 16 error if a list holds any character other than hex digits, comma, single
            // quote, space, braces or hyphen; a list containing G or ; stops before any query
            // runs. An empty list adds no filter. @ToQty arrives as nvarchar(20) and is converted
            // to float at the sp_executesql call.
            sql = "ALTER PROCEDURE [dbo].[usp_KalaRakedReport]\r\n" +
"(\r\n" +
"	@FromInDate nvarchar(10),\r\n" +
"	@ToInDate nvarchar(10),\r\n" +
"	@FinancialYear nvarchar(4),\r\n" +
"	@FromOutDate nvarchar(10),\r\n" +
"	@ToOutDate nvarchar(10),\r\n" +
"	@ToQty nvarchar(20),\r\n" +
"	@GInvIDs nvarchar(MAX),\r\n" +
"	@OperKinds nvarchar(MAX),\r\n" +
"	@KalaWithoutInv bit = 0\r\n" +
")\r\n" +
"AS\r\n" +
"BEGIN\r\n" +
"	IF @GInvIDs LIKE '%[^0-9A-Fa-f,'' {}-]%' OR @OperKinds LIKE '%[^0-9A-Fa-f,'' {}-]%'\r\n" +
"	BEGIN\r\n" +
"		RAISERROR('Invalid list parameter', 16, 1);\r\n" +
"		RETURN;\r\n" +
"	END\r\n" +
"	DECLARE @InvCond nvarchar(MAX) = ''\r\n" +
"    if (@GInvIDs != '') SET @InvCond = ' AND GInvID IN (' + @GInvIDs + ')';\r\n" +
"	DECLARE @OperCond nvarchar(MAX) = ''\r\n" +
"    if (@OperKinds != '') SET @OperCond = ' AND (OperKind IN (' + @OperKinds + ') OR OperKind IS NULL)';\r\n" +
"	DECLARE @Query nvarchar(MAX) = 'BEGIN\r\n" +
"	SELECT GKalaID, GInvID INTO #KalaRaked\r\n" +
"	FROM (	SELECT GKalaID, GInvID, SUM(Varede) AS Varede, 0 AS Sadere\r\n" +
"			FROM View_SanadKala\r\n" +
"			WHERE OperDate BETWEEN @FromInDate AND @ToInDate AND FinancialYear = @FinancialYear\r\n" +
"                ' + @InvCond + '\r\n" +
"                ' + @OperCond + '\r\n" +
"			GROUP BY GKalaID, GInvID\r\n" +
"			HAVING SUM(Sadere + Varede) < @ToQty\r\n" +
"			UNION ALL\r\n" +
"			SELECT GKalaID, GInvID, 0, SUM(Sadere) AS Sadere\r\n" +
"			FROM View_SanadKala\r\n" +
"			WHERE OperDate BETWEEN @FromOutDate AND @ToOutDate AND FinancialYear = @FinancialYear\r\n" +
"                ' + @InvCond + '\r\n" +
"                ' + @OperCond + '\r\n" +
"			GROUP BY GKalaID, GInvID\r\n" +
"			HAVING SUM(Sadere + Varede) < @ToQty) AS Mtpt\r\n" +
"	GROUP BY GKalaID, GInvID\r\n" +
"	SELECT GKalaID, GInvID, SUM(Varede) AS Varede, SUM(Sadere) AS Sadere, SUM(Varede - Sadere) AS Remain INTO #Kala\r\n" +
"	FROM View_SanadKala\r\n" +
"	WHERE (OperDate <= @ToInDate OR OperDate <= @ToOutDate)\r\n" +
"		 AND FinancialYear = @FinancialYear\r\n" +
"        ' + @InvCond + '\r\n" +
"        ' + @OperCond + '\r\n" +
"	GROUP BY GKalaID, GInvID\r\n" +
"	--HAVING SUM(Varede - Sadere) > 0\r\n" +
"	SELECT Iv.GInvID, Iv.InvName, Ka.KalaNo, Ka.KalaName, Kg.GroupCode, Kg.GroupName, Ka.vahed1, Ka.FaniNo,\r\n" +
"		Ka.PeygiriNo, Ka.barCode, Ka.KalaDesc, Ka.KalaDesc2, Ka.KalaDesc3, Ka.KalaDesc4, Ka.IranCode, Ka.GKalaID,\r\n" +
"		Ka.GGroupID, Ka.InvKalaTypeID, Iy.InvKalaTypeName, ISNULL(Varede, 0) AS SumVarede, ISNULL(Sadere, 0) AS SumSadere,\r\n" +
"		0 AS OperKind, N'''' AS OperKindName, ISNULL(Remain, 0) AS Remain\r\n" +
"	FROM tblKala AS Ka INNER JOIN KalaGroup AS KG ON Ka.GGroupID = KG.GGroupID INNER JOIN\r\n" +
"		KalaOrderPoint AS KP ON Ka.GKalaID = KP.GKalaID INNER JOIN\r\n" +
"		tblInv AS Iv ON KP.GInvID = IV.GInvID INNER JOIN\r\n" +
"		InvKalaType AS Iy ON Ka.InvKalaTypeID = Iy.InvKalaTypeID INNER JOIN\r\n" +
"		#KalaRaked AS Kr ON Kr.GKalaID = Ka.GKalaID AND Kr.GInvID = Iv.GInvID LEFT OUTER JOIN\r\n" +
"		#Kala AS Kl ON Ka.GKalaID = Kl.GKalaID AND Kl.GInvID = Iv.GInvID'\r\n" +
"    if @KalaWithoutInv = 1\r\n" +
"    SET @Query = @Query + '\r\n" +
"	UNION ALL\r\n" +
"	SELECT NULL AS GInvID, '''' AS InvName, Kala.KalaNo, Kala.KalaName, KalaGroup.GroupCode, KalaGroup.GroupName, Kala.vahed1, Kala.FaniNo, Kala.PeygiriNo, Kala.barCode,\r\n" +
"			Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.IranCode, Kala.GKalaID, Kala.GGroupID, Kala.InvKalaTypeID, InvKalaTypeName,\r\n" +
"			0 AS SumVarede, 0 AS SumSadere, 0 AS OperKind, '''' AS OperKindName, 0 AS Remain\r\n" +
"	FROM tblKala AS Kala INNER JOIN KalaGroup ON Kala.GGroupID = KalaGroup.GGroupID INNER JOIN\r\n" +
"			InvKalaType ON Kala.InvKalaTypeID = InvKalaType.InvKalaTypeID\r\n" +
"	WHERE Kala.GKalaID NOT IN (SELECT GKalaID FROM KalaOrderPoint)'\r\n" +
"   SET @Query = @Query + '\r\n" +
"	DROP TABLE #Kala\r\n" +
"	DROP TABLE #KalaRaked\r\n" +
"END'\r\n" +
"	EXEC sp_executesql @Query,\r\n" +
"		N'@FromInDate nvarchar(10), @ToInDate nvarchar(10), @FinancialYear nvarchar(4), @FromOutDate nvarchar(10), @ToOutDate nvarchar(10), @ToQty float',\r\n" +
"		@FromInDate, @ToInDate, @FinancialYear, @FromOutDate, @ToOutDate, @ToQty;\r\n" +
"END";
            // The dynamic query fills #KalaRaked with each GKalaID and GInvID pair whose Sadere
            // plus Varede total is below @ToQty in the in-window or the out-window. The outer
            // GROUP BY merges a pair found in both halves. Example: Varede 3 and Sadere 2 in the
            // in-window with @ToQty 10 gives 5 < 10, so the pair is kept. #Kala then totals
            // movements up to the later of @ToInDate and @ToOutDate. The final select joins
            // tblKala to KalaGroup, KalaOrderPoint, tblInv and InvKalaType, keeps only pairs in
            // #KalaRaked, and shows 0 where #Kala has no row.
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Adds a Priority column and rewrites the insert and update procedures to write it.
        /// Because the ALTER declares NOT NULL with DEFAULT (0), rows already in the table are
        /// filled with 0, so the column can be added to a populated table.
        /// </summary>
        private void Attribute2KalaGroup()
        {
            string sql = "ALTER TABLE Attribute2KalaGroup ADD [Priority] INT NOT NULL CONSTRAINT DF_A2K_Priority DEFAULT (0)";
            ExecuteCommand(sql);

            // @Priority has no default, so after this ALTER every call to the insert procedure
            // must pass it. The procedure still creates the row GUID itself and returns it as
            // GAttribute2KalaGroupID.
            sql = "ALTER PROCEDURE [dbo].[usp_Attribute2KalaGroupInsert]\r\n" +
"(\r\n" +
"	@Value nvarchar(50),\r\n" +
"	@GCompanyID uniqueidentifier,\r\n" +
"	@GAttributeID uniqueidentifier,\r\n" +
"	@GGroupID uniqueidentifier,\r\n" +
"	@GAttributeTypeCode uniqueidentifier,\r\n" +
"	@Priority int\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"DECLARE @GAttribute2KalaGroupID uniqueidentifier\r\n" +
"SET @GAttribute2KalaGroupID = NEWID()\r\n" +
"INSERT INTO [Attribute2KalaGroup] (\r\n" +
"	[Value],\r\n" +
"	[GAttribute2KalaGroupID],\r\n" +
"	[GCompanyID],\r\n" +
"	[GAttributeID],\r\n" +
"	[GGroupID],\r\n" +
"	[GAttributeTypeCode],\r\n" +
"	[Priority]\r\n" +
") VALUES (\r\n" +
"	@Value,\r\n" +
"	@GAttribute2KalaGroupID,\r\n" +
"	@GCompanyID,\r\n" +
"	@GAttributeID,\r\n" +
"	@GGroupID,\r\n" +
"	@GAttributeTypeCode,\r\n" +
"	@Priority\r\n" +
")\r\n" +
"SELECT @GAttribute2KalaGroupID AS GAttribute2KalaGroupID";
            ExecuteCommand(sql);

            // Overwrites every column, Priority included, on the row matched by
            // GAttribute2KalaGroupID. A caller that wants to keep the old Priority has to pass it
            // back.
            sql = "ALTER PROCEDURE [dbo].[usp_Attribute2KalaGroupUpdate]\r\n" +
"(\r\n" +
"	@Value nvarchar(50),\r\n" +
"	@GAttribute2KalaGroupID uniqueidentifier,\r\n" +
"	@GCompanyID uniqueidentifier,\r\n" +
"	@GAttributeID uniqueidentifier,\r\n" +
"	@GGroupID uniqueidentifier,\r\n" +
"	@GAttributeTypeCode uniqueidentifier,\r\n" +
"	@Priority int\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"UPDATE\r\n" +
"	[Attribute2KalaGroup]\r\n" +
"SET\r\n" +
"	[Value] = @Value,\r\n" +
"	[GCompanyID] = @GCompanyID,\r\n" +
"	[GAttributeID] = @GAttributeID,\r\n" +
"	[GGroupID] = @GGroupID,\r\n" +
"	[GAttributeTypeCode] = @GAttributeTypeCode,\r\n" +
"	[Priority] = @Priority\r\n" +
"WHERE\r\n" +
"	[GAttribute2KalaGroupID] = @GAttribute2KalaGroupID\r\n";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Removes the KalaID, AttributeDetailID and KalaGroupID columns. It then rewrites the
        /// insert procedure and adds an insert-or-update procedure that use only AttributeID and
        /// the GUID columns.
        /// </summary>
        private void Attribute2TblKala()
        {
            string sql = "ALTER TABLE dbo.Attribute2TblKala	DROP COLUMN KalaID, AttributeDetailID, KalaGroupID";
            ExecuteCommand(sql);

            // The caller supplies no key; the procedure generates the row GUID and returns it as a
            // one-row result.
            sql = "ALTER PROCEDURE [dbo].[usp_Attribute2TblKalaInsert]\r\n" +
"(\r\n" +
"	@AttributeID int,\r\n" +
"	@GCompanyID uniqueidentifier,\r\n" +
"	@GKalaID uniqueidentifier,\r\n" +
"	@GKalaGroupID uniqueidentifier,\r\n" +
"	@GAttributeID uniqueidentifier,\r\n" +
"	@GAttributeDetailID uniqueidentifier\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"DECLARE @GAttribute2TblKalaID uniqueidentifier\r\n" +
"SET @GAttribute2TblKalaID = NEWID()\r\n" +
"INSERT INTO [Attribute2TblKala] (\r\n" +
"	[GAttribute2TblKalaID],\r\n" +
"	[AttributeID],\r\n" +
"	[GCompanyID],\r\n" +
"	[GKalaID],\r\n" +
"	[GKalaGroupID],\r\n" +
"	[GAttributeID],\r\n" +
"	[GAttributeDetailID]\r\n" +
") VALUES (\r\n" +
"	@GAttribute2TblKalaID,\r\n" +
"	@AttributeID,\r\n" +
"	@GCompanyID,\r\n" +
"	@GKalaID,\r\n" +
"	@GKalaGroupID,\r\n" +
"	@GAttributeID,\r\n" +
"	@GAttributeDetailID\r\n" +
")\r\n" +
"SELECT @GAttribute2TblKalaID AS GAttribute2TblKalaID";
            ExecuteCommand(sql);

            // Upserts by a caller-supplied GAttribute2TblKalaID. A missing key inserts a row with
            // all values; an existing key updates every column except AttributeID, which keeps its
            // inserted value. The existence check and the write run as separate statements.
            sql = "CREATE PROCEDURE [dbo].[usp_Attribute2TblKalaInsertUpdate]\r\n" +
"(\r\n" +
"	@AttributeID int,\r\n" +
"	@GAttribute2TblKalaID uniqueidentifier,\r\n" +
"	@GCompanyID uniqueidentifier,\r\n" +
"	@GKalaID uniqueidentifier,\r\n" +
"	@GKalaGroupID uniqueidentifier,\r\n" +
"	@GAttributeID uniqueidentifier,\r\n" +
"	@GAttributeDetailID uniqueidentifier\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"IF NOT EXISTS (SELECT TOP 1 1 FROM [Attribute2TblKala] WHERE GAttribute2TblKalaID = @GAttribute2TblKalaID)\r\n" +
"	INSERT INTO [Attribute2TblKala] (\r\n" +
"		[GAttribute2TblKalaID],\r\n" +
"		[AttributeID],\r\n" +
"		[GCompanyID],\r\n" +
"		[GKalaID],\r\n" +
"		[GKalaGroupID],\r\n" +
"		[GAttributeID],\r\n" +
"		[GAttributeDetailID]\r\n" +
"	) VALUES (\r\n" +
"		@GAttribute2TblKalaID,\r\n" +
"		@AttributeID,\r\n" +
"		@GCompanyID,\r\n" +
"		@GKalaID,\r\n" +
"		@GKalaGroupID,\r\n" +
"		@GAttributeID,\r\n" +
"		@GAttributeDetailID\r\n" +
"	)\r\n" +
"ELSE\r\n" +
"	UPDATE [Attribute2TblKala]\r\n" +
"	SET [GCompanyID] = @GCompanyID,\r\n" +
"		[GKalaID] = @GKalaID,\r\n" +
"		[GKalaGroupID] = @GKalaGroupID,\r\n" +
"		[GAttributeID] = @GAttributeID,\r\n" +
"		[GAttributeDetailID] = @GAttributeDetailID\r\n" +
"	WHERE [GAttribute2TblKalaID] = @GAttribute2TblKalaID";
            ExecuteCommand(sql);

            // Re-issues the same definition through ALTER, which needs the CREATE above to have
            // succeeded first.
            sql = "ALTER PROCEDURE [dbo].[usp_Attribute2TblKalaInsertUpdate]\r\n" +
"(\r\n" +
"	@AttributeID int,\r\n" +
"	@GAttribute2TblKalaID uniqueidentifier,\r\n" +
"	@GCompanyID uniqueidentifier,\r\n" +
"	@GKalaID uniqueidentifier,\r\n" +
"	@GKalaGroupID uniqueidentifier,\r\n" +
"	@GAttributeID uniqueidentifier,\r\n" +
"	@GAttributeDetailID uniqueidentifier\r\n" +
")\r\n" +
"AS\r\n" +
"SET NOCOUNT ON\r\n" +
"IF NOT EXISTS (SELECT TOP 1 1 FROM [Attribute2TblKala] WHERE GAttribute2TblKalaID = @GAttribute2TblKalaID)\r\n" +
"	INSERT INTO [Attribute2TblKala] (\r\n" +
"		[GAttribute2TblKalaID],\r\n" +
"		[AttributeID],\r\n" +
"		[GCompanyID],\r\n" +
"		[GKalaID],\r\n" +
"		[GKalaGroupID],\r\n" +
"		[GAttributeID],\r\n" +
"		[GAttributeDetailID]\r\n" +
"	) VALUES (\r\n" +
"		@GAttribute2TblKalaID,\r\n" +
"		@AttributeID,\r\n" +
"		@GCompanyID,\r\n" +
"		@GKalaID,\r\n" +
"		@GKalaGroupID,\r\n" +
"		@GAttributeID,\r\n" +
"		@GAttributeDetailID\r\n" +
"	)\r\n" +
"ELSE\r\n" +
"	UPDATE [Attribute2TblKala]\r\n" +
"	SET [GCompanyID] = @GCompanyID,\r\n" +
"		[GKalaID] = @GKalaID,\r\n" +
"		[GKalaGroupID] = @GKalaGroupID,\r\n" +
"		[GAttributeID] = @GAttributeID,\r\n" +
"		[GAttributeDetailID] = @GAttributeDetailID\r\n" +
"	WHERE [GAttribute2TblKalaID] = @GAttribute2TblKalaID";
            ExecuteCommand(sql);
        }
    }
}
