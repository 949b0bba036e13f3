/*
 * Builds the SQL text for several schema upgrade steps and hands each statement to ExecuteCommand.
 * Each private method reuses one queryString variable and executes it before setting the next
 * statement, so statements in a method run strictly in the order written. Later statements rely on
 * earlier ones: a default constraint needs its table, and an ALTER PROCEDURE needs the procedure
 * its CREATE made. The methods expect the objects they create to be absent and the objects they
 * alter to exist. Four methods build the same GUID-keyed lookup table with insert, select, update
 * and delete procedures.
 */
using Dorsanex.Core;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {

        #region variety
        /// <summary>
        /// Creates the Variety lookup table and its five procedures. None of them may exist yet,
        /// because CREATE TABLE and CREATE PROCEDURE fail in SQL Server when the object is already
        /// there.
        /// </summary>
        private void Variety()
        {
            // Each row has two keys. VarietyId is an identity int numbered 1, 2, 3 and so on.
            // GVarietyId is a GUID that forms the clustered primary key, and every procedure below
            // matches rows on it.
            string queryString = "CREATE TABLE [dbo].[Variety](\r\n" +
                "	[VarietyId] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                "	[GVarietyId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "	[VarietyCode] [nvarchar](10) NOT NULL,\r\n" +
                "	[VarietyName] [nvarchar](100) NOT NULL,\r\n" +
                " CONSTRAINT [PK_Variety] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "	[GVarietyId] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            // Each procedure goes through its own ExecuteCommand call because SQL Server requires
            // CREATE PROCEDURE to be the only statement in its batch.
            ExecuteCommand(queryString);
            // The default must follow the CREATE TABLE because it names the table. It fills
            // GVarietyId only for inserts that omit the column; usp_VarietyInsert supplies its own
            // value.
            queryString = "ALTER TABLE [dbo].[Variety] ADD  CONSTRAINT [DF_Variety_GVarietyId]  DEFAULT (newid()) FOR [GVarietyId]";
            ExecuteCommand(queryString);
            // The GUID is generated before the insert so it can be returned: the final SELECT
            // hands it back as a one-row result named GVarietyId. A code longer than 10 characters
            // is cut to 10 when it binds to the nvarchar(10) parameter, and no error is raised.
            queryString = "CREATE PROCEDURE [dbo].[usp_VarietyInsert]\r\n" +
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
            ExecuteCommand(queryString);
            // Returns at most one row because GVarietyId is the primary key. An unknown GUID gives
            // an empty result, not an error.
            queryString = "CREATE PROCEDURE [dbo].[usp_VarietySelect]\r\n" +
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
            ExecuteCommand(queryString);
            // SELECT * ties the returned columns to the table's current layout, so columns added
            // later appear here without any change to the procedure.
            queryString = "CREATE PROCEDURE [dbo].[usp_VarietySelectAll] AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT * FROM [Variety]";
            ExecuteCommand(queryString);
            // Overwrites both code and name for the matching GUID and leaves VarietyId and
            // GVarietyId unchanged. A GUID with no row updates nothing and raises no error; the
            // delete below behaves the same way.
            queryString = "CREATE PROCEDURE [dbo].[usp_VarietyUpdate]\r\n" +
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
            ExecuteCommand(queryString);
            queryString = "CREATE PROCEDURE [dbo].[usp_VarietyDelete]\r\n" +
                "(\r\n" +
                "	@GVarietyId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM [Variety]\r\n" +
                "WHERE [GVarietyId] = @GVarietyId";
            ExecuteCommand(queryString);
        }

        #endregion


        #region Brand
        /// <summary>
        /// Repeats the Variety layout for Brand, keyed by GBrandId. Here the select procedure uses
        /// SELECT *, and the update procedure is created and then redefined.
        /// </summary>
        private void Brand()
        {
            string queryString = "CREATE TABLE [dbo].[Brand](\r\n" +
                "	[BrandId] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                "	[GBrandId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "	[BrandCode] [nvarchar](10) NOT NULL,\r\n" +
                "	[BrandName] [nvarchar](100) NOT NULL,\r\n" +
                " CONSTRAINT [PK_Brand] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "	[GBrandId] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            ExecuteCommand(queryString);
            queryString = "ALTER TABLE [dbo].[Brand] ADD  CONSTRAINT [DF_Brand_GBrandId]  DEFAULT (newid()) FOR [GBrandId]";
            ExecuteCommand(queryString);
            queryString = "CREATE PROCEDURE [dbo].[usp_BrandInsert]\r\n" +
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
            ExecuteCommand(queryString);
            queryString = "CREATE PROCEDURE [dbo].[usp_BrandSelect]\r\n" +
                "(\r\n" +
                "	@GBrandId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT * FROM [Brand]\r\n" +
                "WHERE [GBrandId] = @GBrandId";
            ExecuteCommand(queryString);
            queryString = "CREATE PROCEDURE [dbo].[usp_BrandSelectAll] AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT * FROM [Brand]";
            ExecuteCommand(queryString);
            queryString = "CREATE PROCEDURE [dbo].[usp_BrandDelete]\r\n" +
                "(\r\n" +
                "	@GBrandId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM [Brand]\r\n" +
                "WHERE [GBrandId] = @GBrandId";
            ExecuteCommand(queryString);
            queryString = "CREATE PROCEDURE [dbo].[usp_BrandUpdate]\r\n" +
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
            ExecuteCommand(queryString);
            #region Update usp
            // Redefines usp_BrandUpdate with an extra @BrandId int that defaults to 0, so callers
            // may pass it or leave it out. The body still matches rows on GBrandId alone. This
            // ALTER only succeeds after the CREATE just above has run.
            queryString = "ALTER PROCEDURE [dbo].[usp_BrandUpdate]\r\n" +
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
            ExecuteCommand(queryString);
            #endregion
        }
        #endregion


        #region ModelKala
        /// <summary>
        /// Repeats the same pattern for ModelKala: a GModelKalaId primary key with a NEWID()
        /// default, plus insert, select, select-all, delete and update procedures.
        /// </summary>
        private void ModelKala()
        {
            string queryString = "CREATE TABLE [dbo].[ModelKala](\r\n" +
                "	[ModelKalaId] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                "	[GModelKalaId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "	[ModelKalaCode] [nvarchar](10) NOT NULL,\r\n" +
                "	[ModelKalaName] [nvarchar](100) NOT NULL,\r\n" +
                " CONSTRAINT [PK_ModelKala] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "	[GModelKalaId] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            ExecuteCommand(queryString);
            queryString = "ALTER TABLE [dbo].[ModelKala] ADD  CONSTRAINT [DF_ModelKala_GModelKalaId]  DEFAULT (newid()) FOR [GModelKalaId]";
            ExecuteCommand(queryString);
            // Callers read the new GModelKalaId from the single-row result set, not from an output
            // parameter.
            queryString = "CREATE PROCEDURE [dbo].[usp_ModelKalaInsert]\r\n" +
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
            ExecuteCommand(queryString);
            queryString = "CREATE PROCEDURE [dbo].[usp_ModelKalaSelect]\r\n" +
                "(\r\n" +
                "	@GModelKalaId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT * FROM [ModelKala]\r\n" +
                "WHERE [GModelKalaId] = @GModelKalaId";
            ExecuteCommand(queryString);
            queryString = "CREATE PROCEDURE [dbo].[usp_ModelKalaSelectAll] AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT * FROM [ModelKala]";
            ExecuteCommand(queryString);
            queryString = "CREATE PROCEDURE [dbo].[usp_ModelKalaDelete]\r\n" +
                "(\r\n" +
                "	@GModelKalaId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM [ModelKala]\r\n" +
                "WHERE [GModelKalaId] = @GModelKalaId";
            ExecuteCommand(queryString);
            queryString = "CREATE PROCEDURE [dbo].[usp_ModelKalaUpdate]\r\n" +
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
            ExecuteCommand(queryString);
        }
        #endregion


        #region Country
        /// <summary>
        /// Repeats the same pattern for Country, keyed by GCountryId. The update and delete
        /// procedures are independent, so their order here has no effect.
        /// </summary>
        private void Country()
        {
            string queryString = "CREATE TABLE [dbo].[Country](\r\n" +
                "	[CountryId] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                "	[GCountryId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "	[CountryCode] [nvarchar](10) NOT NULL,\r\n" +
                "	[CountryName] [nvarchar](100) NOT NULL,\r\n" +
                " CONSTRAINT [PK_Country] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "	[GCountryId] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            ExecuteCommand(queryString);
            queryString = "ALTER TABLE [dbo].[Country] ADD  CONSTRAINT [DF_Country_GCountryId]  DEFAULT (newid()) FOR [GCountryId]";
            ExecuteCommand(queryString);
            queryString = "CREATE PROCEDURE [dbo].[usp_CountryInsert]\r\n" +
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
            ExecuteCommand(queryString);
            queryString = "CREATE PROCEDURE [dbo].[usp_CountrySelect]\r\n" +
                "(\r\n" +
                "	@GCountryId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT * FROM [Country]\r\n" +
                "WHERE [GCountryId] = @GCountryId";
            ExecuteCommand(queryString);
            queryString = "CREATE PROCEDURE [dbo].[usp_CountrySelectAll] AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT * FROM [Country]";
            ExecuteCommand(queryString);
            queryString = "CREATE PROCEDURE [dbo].[usp_CountryUpdate]\r\n" +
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
            ExecuteCommand(queryString);
            queryString = "CREATE PROCEDURE [dbo].[usp_CountryDelete]\r\n" +
                "(\r\n" +
                "	@GCountryId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM [Country]\r\n" +
                "WHERE [GCountryId] = @GCountryId";
            ExecuteCommand(queryString);
        }
        #endregion


        #region UpdateReportFiles
        /// <summary>
        /// Renames two stored report file names in ReportFile by adding _1 before the extension;
        /// for example, 'ListMojodiNew.frx' becomes 'ListMojodiNew_1.frx'. Both UPDATEs travel in
        /// one batch, separated by a line break. Each matches only the old name, so a second run
        /// changes no rows and other names are never touched.
        /// </summary>
        private void UpdateReportFiles()
        {
            string queryString = "UPDATE [ReportFile] SET ReportFileName = 'ListMojodiNew_1.frx' WHERE ReportFileName = 'ListMojodiNew.frx'" + "\r\n" +
                "UPDATE [ReportFile] SET ReportFileName = 'ListMojodiNewAccounting_1.frx' WHERE ReportFileName = 'ListMojodiNewAccounting.frx'";
            ExecuteCommand(queryString);
        }
        #endregion


        #region AutoInvPriceLog
        /// <summary>
        /// Creates AutoInvPriceLog with no key, identity or defaults. Every insert must therefore
        /// supply GID, GuCode, CreatedDate, AutoPriceDate, RecordCount, PriceStatus and
        /// SanadStatus; only PriceStartDate and PriceEndDate may be NULL.
        /// </summary>
        private void AutoInvPriceLog()
        {
            // AutoPriceDate is fixed-width nchar(10), so a shorter value is stored padded with
            // trailing spaces. CreatedDate and the two price dates are datetime values.
            string queryString = @"CREATE TABLE [dbo].[AutoInvPriceLog]
(
	[GID] [uniqueidentifier] NOT NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
	[CreatedDate] [datetime] NOT NULL,
	[AutoPriceDate] [nchar](10) NOT NULL,
	[RecordCount] [int] NOT NULL,
	[PriceStartDate] [datetime] NULL,
	[PriceEndDate] [datetime] NULL,
	[PriceStatus] [int] NOT NULL,
	[SanadStatus] [int] NOT NULL
) ON [PRIMARY]";
            ExecuteCommand(queryString);
        }
        #endregion

        #region KalaRaked
        private void KalaRaked()
        {
            // This first body only selects from View_SanadKala. It makes the procedure exist so
            // the ALTER below can replace it entirely.
            string queryString = @"CREATE PROCEDURE [dbo].[usp_KalaRakedReport]
AS
SELECT * FROM View_SanadKala";
            ExecuteCommand(queryString);
            // The new body builds one batch in @Query and runs it with sp_executesql, passing the
            // eight filters as parameters; only the optional conditions change the text. A
            // non-empty @GInvIDs adds a list test: spaces and single quotes are removed, the list
            // is upper-cased to match the upper-case text of a cast uniqueidentifier, and it is
            // wrapped in commas. For example, "a, 'b'" becomes ",A,B,", which matches GInvID A or
            // B. @OperKinds works the same way without upper-casing, and rows whose OperKind is
            // NULL are also kept.
            queryString = @"ALTER PROCEDURE [dbo].[usp_KalaRakedReport]
(
	@FromInDate nvarchar(10),
	@ToInDate nvarchar(10),
	@FinancialYear nvarchar(4),
	@FromOutDate nvarchar(10),
	@ToOutDate nvarchar(10),
	@ToQty nvarchar(20),
	@GInvIDs nvarchar(MAX),
	@OperKinds nvarchar(MAX),
	@KalaWithoutInv bit = 0
)
AS
BEGIN
	DECLARE @InvCond nvarchar(MAX) = ''
    if (@GInvIDs != '') SET @InvCond = ' AND CHARINDEX('','' + CAST(GInvID AS nvarchar(36)) + '','', '','' + UPPER(REPLACE(REPLACE(@GInvIDs, '' '', ''''), '''''''', '''')) + '','') > 0';
	DECLARE @OperCond nvarchar(MAX) = ''
    if (@OperKinds != '') SET @OperCond = ' AND (CHARINDEX('','' + CAST(OperKind AS nvarchar(50)) + '','', '','' + REPLACE(REPLACE(@OperKinds, '' '', ''''), '''''''', '''') + '','') > 0 OR OperKind IS NULL)';
	DECLARE @Query nvarchar(MAX) = 'BEGIN
	SELECT GKalaID, GInvID INTO #KalaRaked
	FROM (	SELECT GKalaID, GInvID, SUM(Varede) AS Varede, 0 AS Sadere
			FROM View_SanadKala
			WHERE OperDate BETWEEN @FromInDate AND @ToInDate AND FinancialYear = @FinancialYear
                ' + @InvCond + '
                ' + @OperCond + '
			GROUP BY GKalaID, GInvID
			HAVING SUM(Sadere + Varede) < CAST(@ToQty AS decimal(38, 10))
			UNION ALL
			SELECT GKalaID, GInvID, 0, SUM(Sadere) AS Sadere
			FROM View_SanadKala
			WHERE OperDate BETWEEN @FromOutDate AND @ToOutDate AND FinancialYear = @FinancialYear
                ' + @InvCond + '
                ' + @OperCond + '
			GROUP BY GKalaID, GInvID
			HAVING SUM(Sadere + Varede) < CAST(@ToQty AS decimal(38, 10))) AS Mtpt
	GROUP BY GKalaID, GInvID
	SELECT GKalaID, GInvID, SUM(Varede) AS Varede, SUM(Sadere) AS Sadere, SUM(Varede - Sadere) AS Remain INTO #Kala
	FROM View_SanadKala
	WHERE (OperDate <= @ToInDate OR OperDate <= @ToOutDate)
		 AND FinancialYear = @FinancialYear
        ' + @InvCond + '
        ' + @OperCond + '
	GROUP BY GKalaID, GInvID
	--HAVING SUM(Varede - Sadere) > 0
	SELECT Iv.GInvID, Iv.InvName, Ka.KalaNo, Ka.KalaName, Kg.GroupCode, Kg.GroupName, Ka.vahed1, Ka.FaniNo,
		Ka.PeygiriNo, Ka.barCode, Ka.KalaDesc, Ka.KalaDesc2, Ka.KalaDesc3, Ka.KalaDesc4, Ka.IranCode, Ka.GKalaID,
		Ka.GGroupID, Ka.InvKalaTypeID, Iy.InvKalaTypeName, ISNULL(Varede, 0) AS SumVarede, ISNULL(Sadere, 0) AS SumSadere,
		0 AS OperKind, N'''' AS OperKindName, ISNULL(Remain, 0) AS Remain
	FROM tblKala AS Ka INNER JOIN KalaGroup AS KG ON Ka.GGroupID = KG.GGroupID INNER JOIN
		KalaOrderPoint AS KP ON Ka.GKalaID = KP.GKalaID INNER JOIN
		tblInv AS Iv ON KP.GInvID = IV.GInvID INNER JOIN
		InvKalaType AS Iy ON Ka.InvKalaTypeID = Iy.InvKalaTypeID INNER JOIN
		#KalaRaked AS Kr ON Kr.GKalaID = Ka.GKalaID AND Kr.GInvID = Iv.GInvID LEFT OUTER JOIN
		#Kala AS Kl ON Ka.GKalaID = Kl.GKalaID AND Kl.GInvID = Iv.GInvID'
    if @KalaWithoutInv = 1
    SET @Query = @Query + '
	UNION ALL
	SELECT NULL AS GInvID, '''' AS InvName, Kala.KalaNo, Kala.KalaName, KalaGroup.GroupCode, KalaGroup.GroupName, Kala.vahed1, Kala.FaniNo, Kala.PeygiriNo, Kala.barCode,
			Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.IranCode, Kala.GKalaID, Kala.GGroupID, Kala.InvKalaTypeID, InvKalaTypeName,
			0 AS SumVarede, 0 AS SumSadere, 0 AS OperKind, '''' AS OperKindName, 0 AS Remain
	FROM tblKala AS Kala INNER JOIN KalaGroup ON Kala.GGroupID = KalaGroup.GGroupID INNER JOIN
			InvKalaType ON Kala.InvKalaTypeID = InvKalaType.InvKalaTypeID
	WHERE Kala.GKalaID NOT IN (SELECT GKalaID FROM KalaOrderPoint)'
   SET @Query = @Query + '
	DROP TABLE #Kala
	DROP TABLE #KalaRaked
END'
	EXEC sp_executesql @Query,
		N'@FromInDate nvarchar(10), @ToInDate nvarchar(10), @FinancialYear nvarchar(4), @FromOutDate nvarchar(10), @ToOutDate nvarchar(10), @ToQty nvarchar(20), @GInvIDs nvarchar(MAX), @OperKinds nvarchar(MAX)',
		@FromInDate, @ToInDate, @FinancialYear, @FromOutDate, @ToOutDate, @ToQty, @GInvIDs, @OperKinds;
END";
            // The batch runs in three stages. #KalaRaked keeps each GKalaID and GInvID pair once
            // when its Sadere plus Varede total, in the In date range or in the Out date range, is
            // below @ToQty; with @ToQty "5", a total of 3 qualifies. #Kala sums Varede, Sadere and
            // Remain (Varede minus Sadere) up to the later of @ToInDate and @ToOutDate. The result
            // lists only items that have a KalaOrderPoint row and appear in #KalaRaked; pairs
            // missing from #Kala show zeros.
            ExecuteCommand(queryString);
        }
        #endregion

        #region Attribute2KalaGroup
        /// <summary>
        /// Adds a Priority column to Attribute2KalaGroup and redefines its insert and update
        /// procedures to write it. Both procedures must already exist, because they are altered,
        /// not created.
        /// </summary>
        private void Attribute2KalaGroup()
        {
            // A new NOT NULL column needs this default: SQL Server fills existing rows with it, so
            // every current row starts at Priority 0.
            string queryString = @"ALTER TABLE Attribute2KalaGroup ADD [Priority] INT NOT NULL CONSTRAINT DF_A2K_Priority DEFAULT (0)";
            ExecuteCommand(queryString);
            // @Priority has no default, so any call to usp_Attribute2KalaGroupInsert that omits it
            // fails after this step. The new GAttribute2KalaGroupID is generated here and returned
            // as a one-row result.
            queryString = @"ALTER PROCEDURE [dbo].[usp_Attribute2KalaGroupInsert]
(
	@Value nvarchar(50),
	@GCompanyID uniqueidentifier,
	@GAttributeID uniqueidentifier,
	@GGroupID uniqueidentifier,
	@GAttributeTypeCode uniqueidentifier,
	@Priority int
)
AS
SET NOCOUNT ON
DECLARE @GAttribute2KalaGroupID uniqueidentifier
SET @GAttribute2KalaGroupID = NEWID()
INSERT INTO [Attribute2KalaGroup] (
	[Value],
	[GAttribute2KalaGroupID],
	[GCompanyID],
	[GAttributeID],
	[GGroupID],
	[GAttributeTypeCode],
	[Priority]
) VALUES (
	@Value,
	@GAttribute2KalaGroupID,
	@GCompanyID,
	@GAttributeID,
	@GGroupID,
	@GAttributeTypeCode,
	@Priority
)
SELECT @GAttribute2KalaGroupID AS GAttribute2KalaGroupID";
            ExecuteCommand(queryString);
            // Replaces every column of the row matched by GAttribute2KalaGroupID, Priority
            // included. @Priority is again required, and an unknown ID changes nothing.
            queryString = @"ALTER PROCEDURE [dbo].[usp_Attribute2KalaGroupUpdate]
(
	@Value nvarchar(50),
	@GAttribute2KalaGroupID uniqueidentifier,
	@GCompanyID uniqueidentifier,
	@GAttributeID uniqueidentifier,
	@GGroupID uniqueidentifier,
	@GAttributeTypeCode uniqueidentifier,
	@Priority int
)
AS
SET NOCOUNT ON
UPDATE
	[Attribute2KalaGroup]
SET
	[Value] = @Value,
	[GCompanyID] = @GCompanyID,
	[GAttributeID] = @GAttributeID,
	[GGroupID] = @GGroupID,
	[GAttributeTypeCode] = @GAttributeTypeCode,
	[Priority] = @Priority
WHERE
	[GAttribute2KalaGroupID] = @GAttribute2KalaGroupID
";
            ExecuteCommand(queryString);
        }

        #endregion

        #region Attribute2TblKala
        /// <summary>
        /// Removes three columns from Attribute2TblKala, rewrites its insert procedure without
        /// them, then creates and redefines an insert-or-update procedure.
        /// </summary>
        private void Attribute2TblKala() {
            // One ALTER TABLE drops all three columns together. If an index, constraint or
            // schema-bound object still depends on any of them, SQL Server rejects the statement
            // and none of the columns is dropped.
            string queryString = "ALTER TABLE dbo.Attribute2TblKala	DROP COLUMN KalaID, AttributeDetailID, KalaGroupID";
            ExecuteCommand(queryString);
            // The dropped columns are no longer listed, but AttributeID remains. The row key is
            // generated here and returned as a one-row result named GAttribute2TblKalaID.
            queryString = @"ALTER PROCEDURE [dbo].[usp_Attribute2TblKalaInsert]
(
	@AttributeID int,
	@GCompanyID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@GKalaGroupID uniqueidentifier,
	@GAttributeID uniqueidentifier,
	@GAttributeDetailID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GAttribute2TblKalaID uniqueidentifier
SET @GAttribute2TblKalaID = NEWID()
INSERT INTO [Attribute2TblKala] (
	[GAttribute2TblKalaID],
	[AttributeID],
	[GCompanyID],
	[GKalaID],
	[GKalaGroupID],
	[GAttributeID],
	[GAttributeDetailID]
) VALUES (
	@GAttribute2TblKalaID,
	@AttributeID,
	@GCompanyID,
	@GKalaID,
	@GKalaGroupID,
	@GAttributeID,
	@GAttributeDetailID
)
SELECT @GAttribute2TblKalaID AS GAttribute2TblKalaID";
            ExecuteCommand(queryString);
            #region InsertUpdate usp
            // Unlike the insert procedure, this one takes the row key from the caller. If no row
            // has that GAttribute2TblKalaID, it inserts one; otherwise it overwrites the other
            // columns. AttributeID is written only on insert, and the update branch keeps the
            // stored value.
            queryString = @"CREATE PROCEDURE [dbo].[usp_Attribute2TblKalaInsertUpdate]
(
	@AttributeID int,
	@GAttribute2TblKalaID uniqueidentifier,
	@GCompanyID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@GKalaGroupID uniqueidentifier,
	@GAttributeID uniqueidentifier,
	@GAttributeDetailID uniqueidentifier
)
AS
SET NOCOUNT ON
IF NOT EXISTS (SELECT TOP 1 1 FROM [Attribute2TblKala] WHERE GAttribute2TblKalaID = @GAttribute2TblKalaID)
	INSERT INTO [Attribute2TblKala] (
		[GAttribute2TblKalaID],
		[AttributeID],
		[GCompanyID],
		[GKalaID],
		[GKalaGroupID],
		[GAttributeID],
		[GAttributeDetailID]
	) VALUES (
		@GAttribute2TblKalaID,
		@AttributeID,
		@GCompanyID,
		@GKalaID,
		@GKalaGroupID,
		@GAttributeID,
		@GAttributeDetailID
	)
ELSE
	UPDATE [Attribute2TblKala]
	SET [GCompanyID] = @GCompanyID,
		[GKalaID] = @GKalaID,
		[GKalaGroupID] = @GKalaGroupID,
		[GAttributeID] = @GAttributeID,
		[GAttributeDetailID] = @GAttributeDetailID
	WHERE [GAttribute2TblKalaID] = @GAttribute2TblKalaID";
            ExecuteCommand(queryString);
            #endregion
            #region Update usp
            // Redefines the procedure created just above, so it only succeeds after that CREATE
            // has run. It keeps the same parameters and the same insert-or-update rule.
            queryString = @"ALTER PROCEDURE [dbo].[usp_Attribute2TblKalaInsertUpdate]
(
	@AttributeID int,
	@GAttribute2TblKalaID uniqueidentifier,
	@GCompanyID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@GKalaGroupID uniqueidentifier,
	@GAttributeID uniqueidentifier,
	@GAttributeDetailID uniqueidentifier
)
AS
SET NOCOUNT ON
IF NOT EXISTS (SELECT TOP 1 1 FROM [Attribute2TblKala] WHERE GAttribute2TblKalaID = @GAttribute2TblKalaID)
	INSERT INTO [Attribute2TblKala] (
		[GAttribute2TblKalaID],
		[AttributeID],
		[GCompanyID],
		[GKalaID],
		[GKalaGroupID],
		[GAttributeID],
		[GAttributeDetailID]
	) VALUES (
		@GAttribute2TblKalaID,
		@AttributeID,
		@GCompanyID,
		@GKalaID,
		@GKalaGroupID,
		@GAttributeID,
		@GAttributeDetailID
	)
ELSE
	UPDATE [Attribute2TblKala]
	SET [GCompanyID] = @GCompanyID,
		[GKalaID] = @GKalaID,
		[GKalaGroupID] = @GKalaGroupID,
		[GAttributeID] = @GAttributeID,
		[GAttributeDetailID] = @GAttributeDetailID
	WHERE [GAttribute2TblKalaID] = @GAttribute2TblKalaID";
            ExecuteCommand(queryString);
            #endregion
        }

        #endregion
    }
}
