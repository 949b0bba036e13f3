/*
 * Builds and reshapes payroll tables, views and stored procedures on SQL Server by sending fixed
 * SQL text, one statement group per call, through ExecuteCommand. SpecialEmploy sets up a list of
 * selected employees, a view over them and a procedure that spreads an employer insurance amount
 * across their salary rows for one month. PayrolEidi and PayrolSanavat each create a header table
 * and a detail table linked by a foreign key, then widen them column by column. AlterCodingSalary
 * moves the salary-item table to a uniqueidentifier key and adds two parallel center-mapping
 * tables, each with insert, list and delete procedures. Within each method the order of calls
 * matters: a table must exist before constraints or columns are added to it, and each view or
 * procedure is created before it is altered.
 */
using System;
using System.Data.SqlClient;
using Dorsanex.Entity;
using Dorsanex.Entity.Common;
using DORSANEX.CommonLibrary;


namespace Dorsanex.Data
{
	public partial class FixTables
	{
		/// <summary>
		/// Sets up SpecialEmploy, which holds one row per selected employee (GEmpId), plus the view
		/// and procedure that read it.
		/// </summary>
		private void SpecialEmploy()
		{
			string sql = @"CREATE TABLE [dbo].[SpecialEmploy](
	[SpecialEmployId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GEmpId] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_SpecialEmploy] PRIMARY KEY CLUSTERED
(
	[SpecialEmployId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
			// Each statement goes in its own call because CREATE VIEW and CREATE PROCEDURE must be
			// the only statement in a SQL Server batch.
			this.ExecuteCommand(sql);

			// The newid() default gives inserts that omit SpecialEmployId a fresh key.
			sql = @"ALTER TABLE [dbo].[SpecialEmploy] ADD  CONSTRAINT [DF_SpecialEmploy_SpecialEmployId]  DEFAULT (newid()) FOR [SpecialEmployId]";
			this.ExecuteCommand(sql);

			// Placeholder body so that the object exists; the ALTER VIEW that follows holds the
			// real definition.
			sql = @"CREATE VIEW [dbo].[View_SpecialEmploy]
AS
SELECT * FROM tblEmploy";
			this.ExecuteCommand(sql);

			// The inner join keeps only employees listed in SpecialEmploy. The left join keeps
			// employees with no matching tblEmpParam row, and for them EmpParamName is NULL. SQL
			// Server fixes the columns that tblEmploy.* expands to when the view is altered, so
			// later columns added to tblEmploy do not appear until the view is altered again.
			sql = @"ALTER VIEW [dbo].[View_SpecialEmploy]
AS
SELECT tblEmploy.*, tblEmpParam.name AS EmpParamName, SpecialEmploy.SpecialEmployId
FROM  dbo.tblEmploy INNER JOIN SpecialEmploy ON tblEmploy.GempID = SpecialEmploy.GEmpId LEFT OUTER JOIN
      dbo.tblEmpParam ON tblEmploy.GEmpParamID = dbo.tblEmpParam.GEmpParamID";
			this.ExecuteCommand(sql);

			// Placeholder procedure so that the ALTER PROCEDURE below always finds an object to
			// change.
			sql = @"CREATE PROCEDURE [dbo].[usp_Calculate_SpecialInsurance]
(
	@sYear int,
	@sMonth int
)
AS
SET NOCOUNT ON;
SELECT TOP 1 * FROM tblSalary";
			this.ExecuteCommand(sql);

			// Copies the month's tblSalary rows of SpecialEmploy employees whose sIncludeInsurance
			// is above zero into #Salary. It then sets a pool equal to 30% of their summed
			// sIncludeInsurance, minus the average sIncludeInsurance per row, minus the
			// sKargarInsurance and sBikaryInsurance sums. A static cursor splits the pool across
			// the rows in proportion to sIncludeInsurance and writes each share to
			// sKarfarInsurance. The last row fetched takes whatever is left, so the shares add up
			// to the pool. Negative shares become 0, and when no rows qualify nothing is updated.
			sql = @"ALTER PROCEDURE [dbo].[usp_Calculate_SpecialInsurance]
(
	@sYear int,
	@sMonth int
)
AS
SET NOCOUNT ON;
SELECT Sl.GSalaryID, Sl.sIncludeInsurance, Sl.sKargarInsurance, Sl.sKarfarInsurance, Sl.sBikaryInsurance
INTO #Salary
FROM   dbo.tblSalary AS Sl INNER JOIN dbo.SpecialEmploy AS SP ON Sl.GEmpID = SP.GEmpId
WHERE  Sl.sIncludeInsurance > 0 AND Sl.sYear = @sYear AND Sl.sMonth = @sMonth
DECLARE @SumInclude decimal(18, 0)
DECLARE @SumKargar decimal(18, 0)
DECLARE @SumBikari decimal(18, 0)
DECLARE @CountPerson decimal(18, 0)
DECLARE @Haghe_Bime decimal(18, 0)
DECLARE @PersonInclude decimal(18, 0)
DECLARE @Haghe_Bime_New decimal(18, 0)
DECLARE @SumKarfarma_New decimal(18, 0)
SELECT @SumInclude = SUM(sIncludeInsurance),
	   @SumKargar  = SUM(sKargarInsurance),
	   @SumBikari  = SUM(sBikaryInsurance),
	   @CountPerson = COUNT(*)
FROM #Salary
IF (@CountPerson > 0 AND @SumInclude > 0)
BEGIN
	SET @Haghe_Bime = @SumInclude * 30 / 100
	SET @PersonInclude = @SumInclude / @CountPerson
	SET @Haghe_Bime_New = @Haghe_Bime - @PersonInclude
	SET @SumKarfarma_New = @Haghe_Bime_New - @SumKargar - @SumBikari
	DECLARE @GSalaryID uniqueidentifier
	DECLARE @sIncludeInsurance decimal(18, 0)
	DECLARE @SumNewKar decimal(18, 0)
	DECLARE @NewKar decimal(18, 0)
	DECLARE @Index int
	SET @Index = 0
	SET @SumNewKar = 0
	DECLARE MY_CURSOR CURSOR  LOCAL STATIC READ_ONLY FORWARD_ONLY
	FOR
	SELECT GSalaryID, sIncludeInsurance
	FROM #Salary
	OPEN MY_CURSOR
	FETCH NEXT FROM MY_CURSOR INTO @GSalaryID, @sIncludeInsurance
	WHILE @@FETCH_STATUS = 0
	BEGIN
		SET @Index = @Index + 1
		IF @Index < @CountPerson
			SET @NewKar = @SumKarfarma_New * @sIncludeInsurance / @SumInclude
		ELSE
			SET @NewKar = @SumKarfarma_New - @SumNewKar
		IF @NewKar < 0 SET @NewKar = 0
		UPDATE tblSalary SET sKarfarInsurance = @NewKar WHERE GSalaryID = @GSalaryID
		SET @SumNewKar = @SumNewKar + @NewKar
		FETCH NEXT FROM MY_CURSOR INTO @GSalaryID, @sIncludeInsurance
	END
	CLOSE MY_CURSOR
	DEALLOCATE MY_CURSOR
END";
			// Example: four rows of 1000, 1000, 1200 and 800 (sum 4000), with sKargarInsurance
			// summing to 70 and sBikaryInsurance to 30. Then 1200 minus the average of 1000 gives
			// 200, and 200 minus 100 leaves a pool of 100. The shares are 25, 25 and 30, and the
			// last row gets 100 - 80 = 20. With three rows or fewer, the average is larger than
			// 30% of the sum, so for non-negative sums every row gets 0. The cursor query has no
			// ORDER BY, so which row takes the remainder is not fixed. All amounts are
			// decimal(18,0) whole numbers.
			this.ExecuteCommand(sql);
		}

		/// <summary>
		/// Creates the PayrolEid header and PayrolEidDetail tables, links them, then adds columns
		/// to them.
		/// </summary>
		private void PayrolEidi()
		{
			string sql = @"CREATE TABLE [dbo].[PayrolEid](
        	[PayrolEidId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
        	[PayrolEidNo] [nvarchar](10) NOT NULL,
        	[PayrolEidDate] [nvarchar](10) NOT NULL,
        	[PayrolEidDesc] [nvarchar](250) NOT NULL,
        	[PayrolEidSaqf] [decimal](18, 0) NOT NULL,
        	[FinancialYear] [int] NOT NULL,
        	[GCreatedBy] [uniqueidentifier] NOT NULL,
        	[CreatedDate] [nvarchar](10) NOT NULL,
        	[GLastUpdatedBy] [uniqueidentifier] NOT NULL,
        	[LastUpdatedDate] [nvarchar](10) NOT NULL,
         CONSTRAINT [PK_PayrolEid] PRIMARY KEY CLUSTERED
        (
        	[PayrolEidId] ASC
        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ) ON [PRIMARY]";
			this.ExecuteCommand(sql);

			sql = @"CREATE TABLE [dbo].[PayrolEidDetail](
        	[PayrolEidDetailId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
        	[PayrolEidId] [uniqueidentifier] NOT NULL,
        	[GEmpId] [uniqueidentifier] NOT NULL,
        	[Karkard] [int] NOT NULL,
        	[EidiPrice] [decimal](18, 0) NOT NULL,
        	[MaliatPrice] [decimal](18, 0) NOT NULL,
         CONSTRAINT [PK_PayrolEidDetail] PRIMARY KEY CLUSTERED
        (
        	[PayrolEidDetailId] ASC
        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ) ON [PRIMARY]";
			this.ExecuteCommand(sql);

			// WITH CHECK tests existing detail rows against the new foreign key, and CHECK
			// CONSTRAINT leaves the key enabled. With no cascade, a header cannot be deleted while
			// detail rows still point to it.
			sql = @"ALTER TABLE [dbo].[PayrolEid] ADD  CONSTRAINT [DF_PeyrolEid_PeyrolEidId]  DEFAULT (newid()) FOR [PayrolEidId]
        ALTER TABLE [dbo].[PayrolEidDetail] ADD  CONSTRAINT [DF_Table_1_PeyrolEidDetailId]  DEFAULT (newid()) FOR [PayrolEidDetailId]
        ALTER TABLE [dbo].[PayrolEidDetail]  WITH CHECK ADD  CONSTRAINT [FK_PayrolEidDetail_PayrolEid] FOREIGN KEY([PayrolEidId])
        REFERENCES [dbo].[PayrolEid] ([PayrolEidId])
        ALTER TABLE [dbo].[PayrolEidDetail] CHECK CONSTRAINT [FK_PayrolEidDetail_PayrolEid]";
			this.ExecuteCommand(sql);

			// A NOT NULL column needs a default to be added to a table that already has rows;
			// existing rows get 0 here and 1 for CalculateTypeCode below.
			sql = @"ALTER TABLE dbo.PayrolEid ADD MoafiatEidiPrice decimal(18, 0) NOT NULL CONSTRAINT DF_PayrolEid_MoafiatEidiPrice DEFAULT 0";
			this.ExecuteCommand(sql);

			sql = @"ALTER TABLE dbo.PayrolEid ADD CalculateTypeCode int NOT NULL CONSTRAINT DF_PayrolEid_CalculateTypeCode DEFAULT 1";
			this.ExecuteCommand(sql);

			sql = @"ALTER TABLE dbo.PayrolEidDetail ADD MaliatPrice decimal(18, 0) NOT NULL CONSTRAINT DF_PayrolEidDetail_MaliatPrice DEFAULT 0";
			this.ExecuteCommand(sql);

			// RemainKarkard and EstelajiDays follow the same NOT NULL-with-default pattern, so
			// existing detail rows start at 0.
			sql = @"ALTER TABLE dbo.PayrolEidDetail ADD RemainKarkard int NOT NULL CONSTRAINT DF_PayrolEidDetail_RemainKarkard DEFAULT 0";
			this.ExecuteCommand(sql);

			sql = @"ALTER TABLE dbo.PayrolEidDetail ADD EstelajiDays int NOT NULL CONSTRAINT DF_PayrolEidDetail_EstelajiDays DEFAULT 0";
			this.ExecuteCommand(sql);
		}

		/// <summary>
		/// Creates the PayrolSanavat header and detail tables with the same foreign-key pattern,
		/// then adds columns and fills the new period columns.
		/// </summary>
		private void PayrolSanavat()
		{
			string sql = @"CREATE TABLE [dbo].[PayrolSanavat](
    [PayrolSanavatId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
    [PayrolSanavatNo] [nvarchar](10) NOT NULL,
    [PayrolSanavatDate] [nvarchar](10) NOT NULL,
    [PayrolSanavatDesc] [nvarchar](250) NOT NULL,
    [FinancialYear] [int] NOT NULL,
    [ThisYear] [bit] NOT NULL,
    [KasrMorkhasi] [int] NOT NULL,
    [GCreatedBy] [uniqueidentifier] NOT NULL,
    [CreatedDate] [nvarchar](10) NOT NULL,
    [GLastUpdatedBy] [uniqueidentifier] NOT NULL,
    [LastUpdatedDate] [nvarchar](10) NOT NULL,
    CONSTRAINT [PK_PayrolSanavat] PRIMARY KEY CLUSTERED
(
    [PayrolSanavatId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
			this.ExecuteCommand(sql);

			sql = @"CREATE TABLE [dbo].[PayrolSanavatDetail](
    [PayrolSanavatDetailId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
    [PayrolSanavatId] [uniqueidentifier] NOT NULL,
    [GEmpId] [uniqueidentifier] NOT NULL,
    [Karkard] [int] NOT NULL,
    [SanavatPrice] [decimal](18, 0) NOT NULL,
    [Morkhasi] decimal(18, 2) NOT NULL,
    [MorkhasiPrice] decimal(18, 0) NOT NULL,
    CONSTRAINT [PK_PayrolSanavatDetail] PRIMARY KEY CLUSTERED
(
    [PayrolSanavatDetailId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
			this.ExecuteCommand(sql);

			// Each detail row must name an existing PayrolSanavatId; deleting a header that still
			// has details is rejected.
			sql = @"ALTER TABLE [dbo].[PayrolSanavat] ADD  CONSTRAINT [DF_PayrolSanavat_PayrolSanavatId]  DEFAULT (newid()) FOR [PayrolSanavatId]
ALTER TABLE [dbo].[PayrolSanavatDetail] ADD  CONSTRAINT [DF_PayrolSanavatDetail_PayrolSanavatDetailId]  DEFAULT (newid()) FOR [PayrolSanavatDetailId]
ALTER TABLE [dbo].[PayrolSanavatDetail]  WITH CHECK ADD  CONSTRAINT [FK_PayrolSanavatDetail_PayrolSanavat] FOREIGN KEY([PayrolSanavatId])
REFERENCES [dbo].[PayrolSanavat] ([PayrolSanavatId])
ALTER TABLE [dbo].[PayrolSanavatDetail] CHECK CONSTRAINT [FK_PayrolSanavatDetail_PayrolSanavat]";
			this.ExecuteCommand(sql);

			// Existing header rows get MorSan 1 through the default.
			sql = @"ALTER TABLE dbo.PayrolSanavat ADD MorSan int NOT NULL CONSTRAINT DF_PayrolSanavat_MorSan DEFAULT (1)";
			this.ExecuteCommand(sql);

			// Morkhasi widens from decimal(18,2) to decimal(25,10), keeping ten fractional digits.
			// MorkhasiHH is nullable, so existing rows get NULL; only later inserts that omit the
			// column receive the default.
			sql = @"ALTER TABLE PayrolSanavatDetail ALTER COLUMN Morkhasi decimal(25, 10)
ALTER TABLE PayrolSanavatDetail ADD MorkhasiHH decimal(18, 5) DEFAULT 7.33332";
			this.ExecuteCommand(sql);

			// A value of 0 marks a detail row whose period has not been filled; the UPDATE below
			// relies on this.
			sql = @"ALTER TABLE dbo.PayrolSanavatDetail ADD
	tYear int NOT NULL CONSTRAINT DF_PayrolSanavatDetail_tYear DEFAULT 0,
	tMonth int NOT NULL CONSTRAINT DF_PayrolSanavatDetail_tMonth DEFAULT 0";
			this.ExecuteCommand(sql);

			// Takes characters 1–4 of the header's PayrolSanavatDate as the year and characters
			// 6–7 as the month, which needs a separator at position 5. Values that are not numeric
			// make the implicit int conversion fail. The tYear = 0 filter touches only rows not
			// yet filled.
			sql = @"UPDATE PayrolSanavatDetail SET
	tYear = SUBSTRING(PayrolSanavatDate, 1, 4),
	tMonth = SUBSTRING(PayrolSanavatDate, 6, 2)
FROM PayrolSanavatDetail INNER JOIN PayrolSanavat ON PayrolSanavatDetail.PayrolSanavatId = PayrolSanavat.PayrolSanavatId
WHERE tYear = 0";
			this.ExecuteCommand(sql);

			// All four columns are NOT NULL with a 0 default, so existing rows take 0. The
			// decimal(25,10) columns match the widened Morkhasi.
			sql = @"ALTER TABLE dbo.PayrolSanavatDetail ADD
	SanavatUnitPrice decimal(18, 5) NOT NULL CONSTRAINT DF_PayrolSanavatDetail_SanavatUnitPrice DEFAULT (0),
	MorkhasiUnitPrice decimal(18, 5) NOT NULL CONSTRAINT DF_PayrolSanavatDetail_MorkhasiUnitPrice DEFAULT (0),
	MorkhasiToNextMonth decimal(25, 10) NOT NULL CONSTRAINT DF_PayrolSanavatDetail_MorkhasiToNextMonth DEFAULT (0),
	KasrMorkhasi decimal(25, 10) NOT NULL CONSTRAINT DF_PayrolSanavatDetail_KasrMorkhasi1 DEFAULT (0)";
			this.ExecuteCommand(sql);

			// The two Save amounts are whole-number decimal(18,0) columns, starting at 0 on
			// existing rows.
			sql = @"ALTER TABLE dbo.PayrolSanavatDetail ADD
	SaveSanavatPrice decimal(18, 0) NOT NULL CONSTRAINT DF_PayrolSanavatDetail_SaveSanavatPrice DEFAULT (0),
	SaveMorkhasiPrice decimal(18, 0) NOT NULL CONSTRAINT DF_PayrolSanavatDetail_SaveMorkhasiPrice DEFAULT (0)";
			this.ExecuteCommand(sql);
		}

		/// <summary>
		/// Reshapes CodingSalary, the table of salary items with codes and names, and adds the
		/// tables and procedures that map each item to an account per center.
		/// </summary>
		public void AlterCodingSalary()
		{
			// The table starts with an int IDENTITY primary key; the steps below move the key to
			// GCodingSalaryID.
			string sql = @"CREATE TABLE [dbo].[CodingSalary](
        	[CodingSalaryID] [int] IDENTITY(1,1) NOT NULL,
        	[fCode] [nvarchar](50) NOT NULL,
        	[fName] [nvarchar](50) NOT NULL,
        	[AccID] [int] NULL,
        	[TafzilID] [int] NULL,
        	[Level4] [int] NULL,
        	[Level5] [int] NULL,
        	[GCodingSalaryID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
        	[GCompanyID] [uniqueidentifier] NULL,
        	[GAccID] [uniqueidentifier] NULL,
        	[GTafzilID] [uniqueidentifier] NULL,
         CONSTRAINT [PK_CodingSalary] PRIMARY KEY CLUSTERED
        (
        	[CodingSalaryID] ASC
        )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
        ) ON [PRIMARY]";
			this.ExecuteCommand(sql);

			// Removes the int columns AccID, TafzilID, Level4 and Level5, leaving the
			// uniqueidentifier columns as account references.
			sql = @"ALTER TABLE dbo.CodingSalary DROP COLUMN AccID, TafzilID, Level4, Level5";
			this.ExecuteCommand(sql);

			// This default constraint is unnamed, so SQL Server generates its name and a later
			// script cannot drop it by a fixed name.
			sql = @"ALTER TABLE [dbo].[CodingSalary] ADD DEFAULT (newid()) FOR [GCodingSalaryID]";
			this.ExecuteCommand(sql);

			sql = @"ALTER TABLE dbo.CodingSalary DROP COLUMN AccCode, AccName, SubDetailCode, SubDetailName";
			this.ExecuteCommand(sql);

			sql = @"ALTER TABLE dbo.CodingSalary ADD GAccID uniqueidentifier NULL";
			this.ExecuteCommand(sql);

			sql = @"ALTER TABLE dbo.CodingSalary ADD GTafzilID uniqueidentifier NULL";
			this.ExecuteCommand(sql);

			// All new columns are nullable, so existing rows receive NULL until the UPDATE below.
			sql = @"ALTER TABLE dbo.CodingSalary ADD
            AccLevelTypeCode nvarchar(2) NULL,
        	GEdariAccID uniqueidentifier NULL,
        	GKhadamatiAccID uniqueidentifier NULL,
        	GTolidiAccID uniqueidentifier NULL,
        	GProjectAccID uniqueidentifier NULL";
			this.ExecuteCommand(sql);

			// Only rows still NULL are set, so running this again leaves edited values alone. The
			// column is nvarchar, so 4 is stored as text.
			sql = @"UPDATE CodingSalary SET AccLevelTypeCode = 4 WHERE AccLevelTypeCode IS NULL";
			this.ExecuteCommand(sql);

			// These nullable level-type codes sit alongside AccLevelTypeCode; GTafzilID5 and
			// GTafzilID6 below pair with levels 5 and 6.
			sql = @"ALTER TABLE dbo.CodingSalary ADD
        	                    LevelTypeCode4 nvarchar(2) NULL,
        	                    LevelTypeCode5 nvarchar(2) NULL,
        	                    LevelTypeCode6 nvarchar(2) NULL";
			this.ExecuteCommand(sql);

			sql = @"ALTER TABLE dbo.CodingSalary ADD
        	                    GTafzilID5 uniqueidentifier NULL,
        	                    GTafzilID6 uniqueidentifier NULL";
			this.ExecuteCommand(sql);

			// A table can have only one primary key, so the old one is dropped first. The new key
			// on GCodingSalaryID is required because the foreign keys below reference that column.
			sql = @"ALTER TABLE dbo.CodingSalary DROP CONSTRAINT PK_CodingSalary";
			this.ExecuteCommand(sql);

			sql = @"ALTER TABLE dbo.CodingSalary ADD CONSTRAINT
        	PK_GCodingSalary PRIMARY KEY CLUSTERED
        	(
        	GCodingSalaryID
        	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
			this.ExecuteCommand(sql);

			// Each row ties one salary item to one center (GCbID) and the account (GAccID) to post
			// to there.
			sql = @"CREATE TABLE [dbo].[CodingSalaryToCenterBace](
        	[CodingSalaryToCenterBaceID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
        	[GCodingSalaryID] [uniqueidentifier] NOT NULL,
        	[GCbID] [uniqueidentifier] NOT NULL,
        	[GAccID] [uniqueidentifier] NOT NULL,
         CONSTRAINT [PK_CodingSalaryToCenterBace] PRIMARY KEY CLUSTERED
        (
        	[CodingSalaryToCenterBaceID] ASC
        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ) ON [PRIMARY]";
			this.ExecuteCommand(sql);

			// ON DELETE CASCADE removes an item's center mappings when its CodingSalary row is
			// deleted.
			sql = @"ALTER TABLE [dbo].[CodingSalaryToCenterBace] ADD  CONSTRAINT [DF_CodingSalaryToCenterBace_CodingSalaryToCenterBaceID]  DEFAULT (newid()) FOR [CodingSalaryToCenterBaceID]
        ALTER TABLE [dbo].[CodingSalaryToCenterBace]  WITH CHECK ADD  CONSTRAINT [FK_CodingSalaryToCenterBace_CodingSalary] FOREIGN KEY([GCodingSalaryID])
        REFERENCES [dbo].[CodingSalary] ([GCodingSalaryID])
        ON DELETE CASCADE
        ALTER TABLE [dbo].[CodingSalaryToCenterBace] CHECK CONSTRAINT [FK_CodingSalaryToCenterBace_CodingSalary]";
			this.ExecuteCommand(sql);

			// The procedure generates the key itself and returns it as a one-row result set, so
			// callers read the new id from the result, not from a parameter.
			sql = @"CREATE PROCEDURE [dbo].[usp_CodingSalaryToCenterBaceInsert] (
        	@GCodingSalaryID uniqueidentifier,
        	@GCbID uniqueidentifier,
        	@GAccID uniqueidentifier
        )
        AS
        SET NOCOUNT ON
        DECLARE @CodingSalaryToCenterBaceID uniqueidentifier
        SET @CodingSalaryToCenterBaceID = NEWID()
        INSERT INTO [CodingSalaryToCenterBace] (
        	[CodingSalaryToCenterBaceID],
        	[GCodingSalaryID],
        	[GCbID],
        	[GAccID]
        ) VALUES (
        	@CodingSalaryToCenterBaceID,
        	@GCodingSalaryID,
        	@GCbID,
        	@GAccID
        )
        SELECT @CodingSalaryToCenterBaceID AS CodingSalaryToCenterBaceID";
			this.ExecuteCommand(sql);

			// The item filter sits inside the subquery so that the RIGHT OUTER JOIN still returns
			// every row of View_CenterProjects. Centers with no mapping come back with the view's
			// gID as GCbID and NULL account fields. The inner join to tblCoding drops mappings
			// whose GAccID has no tblCoding row.
			sql = @"CREATE PROCEDURE [dbo].[usp_CodingSalaryToCenterBaceSelectAll]
        (
        	@GCodingSalaryID uniqueidentifier
        )
        AS
        SET NOCOUNT ON
        SELECT Coding.CodingSalaryToCenterBaceID, Coding.GCodingSalaryID, ISNULL(Coding.GCbID, VCP.gID) AS GCbID, Coding.GAccID, Coding.AccCode, Coding.AccName, VCP.SubDetailCode AS CbCode, VCP.SubDetailName AS cbName
        FROM (
        	SELECT  dbo.CodingSalaryToCenterBace.CodingSalaryToCenterBaceID, dbo.CodingSalaryToCenterBace.GCodingSalaryID, dbo.CodingSalaryToCenterBace.GCbID,
        			dbo.CodingSalaryToCenterBace.GAccID, dbo.tblCoding.AccCode, dbo.tblCoding.AccName
        	FROM    dbo.CodingSalaryToCenterBace INNER JOIN dbo.tblCoding ON dbo.CodingSalaryToCenterBace.GAccID = dbo.tblCoding.GAccID
        	WHERE   GCodingSalaryID = @GCodingSalaryID) AS Coding RIGHT OUTER JOIN View_CenterProjects AS VCP ON Coding.GCbID = VCP.gID
        ORDER BY cbCode";
			this.ExecuteCommand(sql);

			// Removes every center mapping of one salary item at once.
			sql = @"CREATE PROCEDURE [dbo].[usp_CodingSalaryToCenterBaceDelete] (
        	@GCodingSalaryID uniqueidentifier
        )
        AS
        SET NOCOUNT ON
        DELETE FROM
        	[CodingSalaryToCenterBace]
        WHERE
        	[GCodingSalaryID] = @GCodingSalaryID";
			this.ExecuteCommand(sql);

			// Adds a nullable Save counterpart for each account and level column above, one for
			// one; existing rows get NULL.
			sql = @"ALTER TABLE dbo.CodingSalary ADD
        	SaveGAccID uniqueidentifier NULL,
        	SaveGTafzilID uniqueidentifier NULL,
        	SaveLevelTypeCode4 nvarchar(2) NULL,
        	SaveLevelTypeCode5 nvarchar(2) NULL,
        	SaveLevelTypeCode6 nvarchar(2) NULL,
        	SaveGTafzilID5 uniqueidentifier NULL,
        	SaveGTafzilID6 uniqueidentifier NULL,
        	SaveAccLevelTypeCode nvarchar(2) NULL,
        	SaveGEdariAccID uniqueidentifier NULL,
        	SaveGKhadamatiAccID uniqueidentifier NULL,
        	SaveGTolidiAccID uniqueidentifier NULL,
        	SaveGProjectAccID uniqueidentifier NULL";
			this.ExecuteCommand(sql);

			// Same shape, key default and cascading foreign key as CodingSalaryToCenterBace, kept
			// as a separate set of mappings per item.
			sql = @"CREATE TABLE [dbo].[CodingSalarySaveToCenterBace](
        	[CodingSalarySaveToCenterBaceID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
        	[GCodingSalaryID] [uniqueidentifier] NOT NULL,
        	[GCbID] [uniqueidentifier] NOT NULL,
        	[GAccID] [uniqueidentifier] NOT NULL,
         CONSTRAINT [PK_CodingSalarySaveToCenterBace] PRIMARY KEY CLUSTERED
        (
        	[CodingSalarySaveToCenterBaceID] ASC
        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ) ON [PRIMARY]";
			this.ExecuteCommand(sql);

			sql = @"ALTER TABLE [dbo].[CodingSalarySaveToCenterBace] ADD  CONSTRAINT [DF_CodingSalarySaveToCenterBace_CodingSalarySaveToCenterBaceID]  DEFAULT (newid()) FOR [CodingSalarySaveToCenterBaceID]
        ALTER TABLE [dbo].[CodingSalarySaveToCenterBace]  WITH CHECK ADD  CONSTRAINT [FK_CodingSalarySaveToCenterBace_CodingSalary] FOREIGN KEY([GCodingSalaryID])
        REFERENCES [dbo].[CodingSalary] ([GCodingSalaryID])
        ON DELETE CASCADE
        ALTER TABLE [dbo].[CodingSalarySaveToCenterBace] CHECK CONSTRAINT [FK_CodingSalarySaveToCenterBace_CodingSalary]";
			this.ExecuteCommand(sql);

			// Insert, list and delete for the Save table behave like their
			// CodingSalaryToCenterBace counterparts, including returning the new key as a result
			// set.
			sql = @"CREATE PROCEDURE [dbo].[usp_CodingSalarySaveToCenterBaceInsert] (
        	@GCodingSalaryID uniqueidentifier,
        	@GCbID uniqueidentifier,
        	@GAccID uniqueidentifier
        )
        AS
        SET NOCOUNT ON
        DECLARE @CodingSalarySaveToCenterBaceID uniqueidentifier
        SET @CodingSalarySaveToCenterBaceID = NEWID()
        INSERT INTO [CodingSalarySaveToCenterBace] (
        	[CodingSalarySaveToCenterBaceID],
        	[GCodingSalaryID],
        	[GCbID],
        	[GAccID]
        ) VALUES (
        	@CodingSalarySaveToCenterBaceID,
        	@GCodingSalaryID,
        	@GCbID,
        	@GAccID
        )
        SELECT @CodingSalarySaveToCenterBaceID AS CodingSalarySaveToCenterBaceID";
			this.ExecuteCommand(sql);

			// Like the live list procedure, this returns one row per center in
			// View_CenterProjects, ordered by center code, with NULL account fields where no Save
			// mapping exists.
			sql = @"CREATE PROCEDURE [dbo].[usp_CodingSalarySaveToCenterBaceSelectAll]
        (
        	@GCodingSalaryID uniqueidentifier
        )
        AS
        SET NOCOUNT ON
        SELECT Coding.CodingSalarySaveToCenterBaceID, Coding.GCodingSalaryID, ISNULL(Coding.GCbID, VCP.gID) AS GCbID, Coding.GAccID, Coding.AccCode, Coding.AccName, VCP.SubDetailCode AS CbCode, VCP.SubDetailName AS cbName
        FROM (
        	SELECT  dbo.CodingSalarySaveToCenterBace.CodingSalarySaveToCenterBaceID, dbo.CodingSalarySaveToCenterBace.GCodingSalaryID, dbo.CodingSalarySaveToCenterBace.GCbID,
        			dbo.CodingSalarySaveToCenterBace.GAccID, dbo.tblCoding.AccCode, dbo.tblCoding.AccName
        	FROM    dbo.CodingSalarySaveToCenterBace INNER JOIN dbo.tblCoding ON dbo.CodingSalarySaveToCenterBace.GAccID = dbo.tblCoding.GAccID
        	WHERE   GCodingSalaryID = @GCodingSalaryID) AS Coding RIGHT OUTER JOIN View_CenterProjects AS VCP ON Coding.GCbID = VCP.gID
        ORDER BY cbCode";
			this.ExecuteCommand(sql);

			sql = @"CREATE PROCEDURE [dbo].[usp_CodingSalarySaveToCenterBaceDelete] (
        	@GCodingSalaryID uniqueidentifier
        )
        AS
        SET NOCOUNT ON
        DELETE FROM
        	[CodingSalarySaveToCenterBace]
        WHERE
        	[GCodingSalaryID] = @GCodingSalaryID";
			this.ExecuteCommand(sql);
		}
	}
}
