/*
 * Sets up database structures for three payroll features and the salary coding setup by sending
 * fixed SQL Server scripts, in order, through the class's ExecuteCommand. One group builds a list
 * of specially insured employees, a view over it and a procedure that recalculates the employer
 * insurance share. Two groups create header/detail table pairs for Eid bonus and years-of-service
 * payments and then widen them with extra columns. The public method reshapes CodingSalary, moves
 * its primary key to the Guid column, and adds two mapping tables with their procedures. No C#
 * state is shared; each step relies only on objects that earlier steps created in the database.
 */
using System.Data.SqlClient;
namespace Dorsanex.Data
{
	/// <summary>
	/// کلاسی که کلیه ساختارهای جدید به دیتابیس در آن نوشته می شود
	/// </summary>
	public partial class FixTables
	{
		#region Private و بیمه تکمیلی  SpecialInsurance
		/// <summary>
		/// Creates the list of employees who get the special insurance treatment, a view over it
		/// and the procedure that recalculates their employer insurance share. Each step assumes
		/// the objects made by the steps before it.
		/// </summary>
		private void  SpecialEmploy()
		{
			// One row per employee in the special group, keyed by a Guid; GEmpId links to
			// tblEmploy.GempID through the view and the procedure.
			string Query = @"CREATE TABLE [dbo].[SpecialEmploy](
	[SpecialEmployId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GEmpId] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_SpecialEmploy] PRIMARY KEY CLUSTERED
(
	[SpecialEmployId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

			ExecuteCommand(Query);

			// Lets inserts leave SpecialEmployId out, since NEWID() fills it.
			Query = @"ALTER TABLE [dbo].[SpecialEmploy] ADD  CONSTRAINT [DF_SpecialEmploy_SpecialEmployId]  DEFAULT (newid()) FOR [SpecialEmployId]";
			ExecuteCommand(Query);

			// The CREATE only brings the view into existence with a throwaway body. The ALTER
			// below sets the definition actually used, so changes to the view belong in that text.
			Query = @"CREATE VIEW [dbo].[View_SpecialEmploy]
AS
SELECT * FROM tblEmploy";
			ExecuteCommand(Query);

			// The INNER JOIN keeps only employees listed in SpecialEmploy. The LEFT JOIN to
			// tblEmpParam keeps employees with no matching parameter row, giving them a NULL
			// EmpParamName.
			Query = @"ALTER VIEW [dbo].[View_SpecialEmploy]
AS
SELECT tblEmploy.*, tblEmpParam.name AS EmpParamName, SpecialEmploy.SpecialEmployId
FROM  dbo.tblEmploy INNER JOIN SpecialEmploy ON tblEmploy.GempID = SpecialEmploy.GEmpId LEFT OUTER JOIN
      dbo.tblEmpParam ON tblEmploy.GEmpParamID = dbo.tblEmpParam.GEmpParamID";
			ExecuteCommand(Query);


			// Same create-then-alter pattern as the view: this stub body is replaced by the ALTER
			// PROCEDURE that follows.
			Query = @"CREATE PROCEDURE [dbo].[usp_Calculate_SpecialInsurance]
(
	@sYear int,
	@sMonth int
)
AS
SET NOCOUNT ON;
SELECT TOP 1 * FROM tblSalary";

			ExecuteCommand(Query);

			// For one year and month, copies the salary rows of listed employees that have a
			// positive insurance base into #Salary and totals them. The employer pool is 30% of
			// the total base, minus the average base per person, minus the summed worker and
			// unemployment shares. Each row's sKarfarInsurance is overwritten with a share of that
			// pool in proportion to its base. The last row fetched gets whatever remains, so the
			// parts add up to the pool. When no rows qualify or the total base is zero, nothing is
			// updated.
			Query = @"ALTER PROCEDURE [dbo].[usp_Calculate_SpecialInsurance]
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
			// Traced example: five rows with bases 4M, 2M, 2M, 1M, 1M give SumInclude 10M,
			// Haghe_Bime 3M and PersonInclude 2M, so Haghe_Bime_New is 1M. With worker shares of
			// 500,000 and no unemployment share, the pool is 500,000. Rows get 200,000, 100,000,
			// 100,000, 50,000, and the last one gets 500,000 − 450,000 = 50,000. The cursor has no
			// ORDER BY, so which row takes the remainder is not fixed. A negative pool makes every
			// share clamp to 0.
			ExecuteCommand(Query);
		}
		#endregion

		#region Private  PayrolEid

		/// <summary>
		/// Builds the Eid bonus header and detail tables, links them, then adds later columns. The
		/// ALTERs that add columns must run after the tables exist.
		/// </summary>
		void PayrolEidi()
		{
			// Header per bonus run. Dates are stored as 10-character strings rather than date
			// types, and PayrolEidSaqf holds a whole-number amount.
			string Query = @"CREATE TABLE [dbo].[PayrolEid](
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

			ExecuteCommand(Query);


			// One line per employee in a run; PayrolEidId points to the header through the foreign
			// key added below.
			Query = @"CREATE TABLE [dbo].[PayrolEidDetail](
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

			ExecuteCommand(Query);

			// One batch sets the Guid defaults for both keys and adds the detail-to-header foreign
			// key. It must come after both CREATE TABLE statements, because the constraint names
			// both tables.
			Query = @"ALTER TABLE [dbo].[PayrolEid] ADD  CONSTRAINT [DF_PeyrolEid_PeyrolEidId]  DEFAULT (newid()) FOR [PayrolEidId]
        ALTER TABLE [dbo].[PayrolEidDetail] ADD  CONSTRAINT [DF_Table_1_PeyrolEidDetailId]  DEFAULT (newid()) FOR [PayrolEidDetailId]
        ALTER TABLE [dbo].[PayrolEidDetail]  WITH CHECK ADD  CONSTRAINT [FK_PayrolEidDetail_PayrolEid] FOREIGN KEY([PayrolEidId])
        REFERENCES [dbo].[PayrolEid] ([PayrolEidId])
        ALTER TABLE [dbo].[PayrolEidDetail] CHECK CONSTRAINT [FK_PayrolEidDetail_PayrolEid]";

			ExecuteCommand(Query);

			// Adding a NOT NULL column with a DEFAULT fills rows that already exist with that
			// value, here 0, so older runs stay valid.
			Query = @"ALTER TABLE dbo.PayrolEid ADD MoafiatEidiPrice decimal(18, 0) NOT NULL CONSTRAINT DF_PayrolEid_MoafiatEidiPrice DEFAULT 0";
			ExecuteCommand(Query);

			// Existing and new headers get CalculateTypeCode 1 unless a value is supplied.
			Query = @"ALTER TABLE dbo.PayrolEid ADD CalculateTypeCode int NOT NULL CONSTRAINT DF_PayrolEid_CalculateTypeCode DEFAULT 1";
			ExecuteCommand(Query);

			Query = @"ALTER TABLE dbo.PayrolEidDetail ADD MaliatPrice decimal(18, 0) NOT NULL CONSTRAINT DF_PayrolEidDetail_MaliatPrice DEFAULT 0";
			ExecuteCommand(Query);

			// RemainKarkard and EstelajiDays follow the same pattern: NOT NULL with a default of
			// 0, so earlier detail rows read as zero.
			Query = @"ALTER TABLE dbo.PayrolEidDetail ADD RemainKarkard int NOT NULL CONSTRAINT DF_PayrolEidDetail_RemainKarkard DEFAULT 0";
			ExecuteCommand(Query);

			Query = @"ALTER TABLE dbo.PayrolEidDetail ADD EstelajiDays int NOT NULL CONSTRAINT DF_PayrolEidDetail_EstelajiDays DEFAULT 0";
			ExecuteCommand(Query);
		}

		#endregion

		#region Private  PayrolSanavat

		/// <summary>
		/// Builds the years-of-service header and detail tables, then widens the detail table. It
		/// also fills tYear and tMonth from the header date for rows that predate those columns.
		/// </summary>
		private void PayrolSanavat()
		{
			// ThisYear is a bit flag and KasrMorkhasi an integer on the header. The detail table
			// later gets its own decimal KasrMorkhasi column.
			string Query = @"CREATE TABLE [dbo].[PayrolSanavat](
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

			ExecuteCommand(Query);


			// Morkhasi starts as decimal(18,2) and is widened further down. The price columns are
			// whole-number amounts.
			Query = @"CREATE TABLE [dbo].[PayrolSanavatDetail](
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

			ExecuteCommand(Query);

			// Defaults for both Guid keys and the detail-to-header foreign key, in one batch after
			// both tables exist.
			Query = @"ALTER TABLE [dbo].[PayrolSanavat] ADD  CONSTRAINT [DF_PayrolSanavat_PayrolSanavatId]  DEFAULT (newid()) FOR [PayrolSanavatId]
ALTER TABLE [dbo].[PayrolSanavatDetail] ADD  CONSTRAINT [DF_PayrolSanavatDetail_PayrolSanavatDetailId]  DEFAULT (newid()) FOR [PayrolSanavatDetailId]
ALTER TABLE [dbo].[PayrolSanavatDetail]  WITH CHECK ADD  CONSTRAINT [FK_PayrolSanavatDetail_PayrolSanavat] FOREIGN KEY([PayrolSanavatId])
REFERENCES [dbo].[PayrolSanavat] ([PayrolSanavatId])
ALTER TABLE [dbo].[PayrolSanavatDetail] CHECK CONSTRAINT [FK_PayrolSanavatDetail_PayrolSanavat]";

			ExecuteCommand(Query);

			// Every header gets MorSan 1 unless a value is given.
			Query = @"ALTER TABLE dbo.PayrolSanavat ADD MorSan int NOT NULL CONSTRAINT DF_PayrolSanavat_MorSan DEFAULT (1)";
			ExecuteCommand(Query);

			// Morkhasi moves to decimal(25,10) to hold ten decimal places. MorkhasiHH is added
			// without NOT NULL, so it can be NULL when a NULL is written explicitly.
			Query = @"ALTER TABLE PayrolSanavatDetail ALTER COLUMN Morkhasi decimal(25, 10) NOT NULL
ALTER TABLE PayrolSanavatDetail ADD MorkhasiHH decimal(18, 5) DEFAULT 7.33332";

			ExecuteCommand(Query);

			// The default 0 marks rows whose period is not yet filled in. The UPDATE that follows
			// relies on it.
			Query = @"ALTER TABLE dbo.PayrolSanavatDetail ADD
	tYear int NOT NULL CONSTRAINT DF_PayrolSanavatDetail_tYear DEFAULT 0,
	tMonth int NOT NULL CONSTRAINT DF_PayrolSanavatDetail_tMonth DEFAULT 0";

			ExecuteCommand(Query);

			// Reads the header's date string positionally, taking characters 1–4 as the year and
			// 6–7 as the month. A "YYYY/MM/DD" value gives tYear = YYYY and tMonth = MM through
			// implicit string-to-int conversion. The tYear = 0 filter touches only rows not yet
			// filled, so running it again leaves earlier results alone.
			Query = @"UPDATE PayrolSanavatDetail SET
	tYear = SUBSTRING(PayrolSanavatDate, 1, 4),
	tMonth = SUBSTRING(PayrolSanavatDate, 6, 2)
FROM PayrolSanavatDetail INNER JOIN PayrolSanavat ON PayrolSanavatDetail.PayrolSanavatId = PayrolSanavat.PayrolSanavatId
WHERE tYear = 0";

			ExecuteCommand(Query);

			// Unit prices keep five decimal places. MorkhasiToNextMonth and KasrMorkhasi use the
			// same decimal(25,10) precision as Morkhasi, and all four default to 0 for existing
			// rows.
			Query = @"ALTER TABLE dbo.PayrolSanavatDetail ADD
	SanavatUnitPrice decimal(18, 5) NOT NULL CONSTRAINT DF_PayrolSanavatDetail_SanavatUnitPrice DEFAULT (0),
	MorkhasiUnitPrice decimal(18, 5) NOT NULL CONSTRAINT DF_PayrolSanavatDetail_MorkhasiUnitPrice DEFAULT (0),
	MorkhasiToNextMonth decimal(25, 10) NOT NULL CONSTRAINT DF_PayrolSanavatDetail_MorkhasiToNextMonth DEFAULT (0),
	KasrMorkhasi decimal(25, 10) NOT NULL CONSTRAINT DF_PayrolSanavatDetail_KasrMorkhasi1 DEFAULT (0)";

			ExecuteCommand(Query);

			// SaveSanavatPrice and SaveMorkhasiPrice sit beside SanavatPrice and MorkhasiPrice as
			// separate whole-number amounts, defaulting to 0.
			Query = @"ALTER TABLE dbo.PayrolSanavatDetail ADD
	SaveSanavatPrice decimal(18, 0) NOT NULL CONSTRAINT DF_PayrolSanavatDetail_SaveSanavatPrice DEFAULT (0),
	SaveMorkhasiPrice decimal(18, 0) NOT NULL CONSTRAINT DF_PayrolSanavatDetail_SaveMorkhasiPrice DEFAULT (0)";

			ExecuteCommand(Query);
		}
		#endregion

		#region public CodingSalary
		/// <summary>
		/// Creates and reshapes CodingSalary, switches its primary key from the identity column to
		/// GCodingSalaryID, and then adds two mapping tables. Both mapping tables have insert,
		/// select and delete procedures. The key switch must come before the mapping tables,
		/// because their foreign keys reference GCodingSalaryID.
		/// </summary>
		public void AlterCodingSalary()
		{
			string Query = @"CREATE TABLE [dbo].[CodingSalary](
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

			ExecuteCommand(Query);


			// Removes the integer account and level columns, leaving the Guid columns as the
			// account links.
			Query = @"ALTER TABLE dbo.CodingSalary DROP COLUMN AccID, TafzilID, Level4, Level5";
			ExecuteCommand(Query);

			// This default constraint has no name, so SQL Server generates one. Dropping it later
			// means looking up that generated name.
			Query = @"ALTER TABLE [dbo].[CodingSalary] ADD DEFAULT (newid()) FOR [GCodingSalaryID]";

			ExecuteCommand(Query);

			Query = @"ALTER TABLE dbo.CodingSalary DROP COLUMN AccCode, AccName, SubDetailCode, SubDetailName";
			ExecuteCommand(Query);


			Query = @"ALTER TABLE dbo.CodingSalary ADD GAccID uniqueidentifier NULL";
			ExecuteCommand(Query);

			Query = @"ALTER TABLE dbo.CodingSalary ADD GTafzilID uniqueidentifier NULL";
			ExecuteCommand(Query);

			// AccLevelTypeCode is stored as a two-character string. The four account Guid columns
			// are nullable, so existing rows get NULL.
			Query = @"ALTER TABLE dbo.CodingSalary ADD
            AccLevelTypeCode nvarchar(2) NULL,
        	GEdariAccID uniqueidentifier NULL,
        	GKhadamatiAccID uniqueidentifier NULL,
        	GTolidiAccID uniqueidentifier NULL,
        	GProjectAccID uniqueidentifier NULL";

			ExecuteCommand(Query);

			// The numeric 4 is stored as the string '4'. Only rows still NULL are set, so values
			// already chosen are kept.
			Query = @"UPDATE CodingSalary SET AccLevelTypeCode = 4 WHERE AccLevelTypeCode IS NULL";
			ExecuteCommand(Query);

			Query = @"ALTER TABLE dbo.CodingSalary ADD
        	                    LevelTypeCode4 nvarchar(2) NULL,
        	                    LevelTypeCode5 nvarchar(2) NULL,
        	                    LevelTypeCode6 nvarchar(2) NULL";
			ExecuteCommand(Query);

			Query = @"ALTER TABLE dbo.CodingSalary ADD
        	                    GTafzilID5 uniqueidentifier NULL,
        	                    GTafzilID6 uniqueidentifier NULL";

			ExecuteCommand(Query);

			// The old clustered key on the identity column is dropped so GCodingSalaryID can
			// become the clustered primary key. A foreign key can only reference a key or unique
			// column, and the mapping tables below reference GCodingSalaryID.
			Query = @"ALTER TABLE dbo.CodingSalary DROP CONSTRAINT PK_CodingSalary";
			ExecuteCommand(Query);

						Query = @"ALTER TABLE dbo.CodingSalary ADD CONSTRAINT
        	PK_GCodingSalary PRIMARY KEY CLUSTERED
        	(
        	GCodingSalaryID
        	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";

			ExecuteCommand(Query);

			// Maps one salary coding to an account per center (GCbID). All three references are
			// required.
			Query = @"CREATE TABLE [dbo].[CodingSalaryToCenterBace](
        	[CodingSalaryToCenterBaceID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
        	[GCodingSalaryID] [uniqueidentifier] NOT NULL,
        	[GCbID] [uniqueidentifier] NOT NULL,
        	[GAccID] [uniqueidentifier] NOT NULL,
         CONSTRAINT [PK_CodingSalaryToCenterBace] PRIMARY KEY CLUSTERED
        (
        	[CodingSalaryToCenterBaceID] ASC
        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ) ON [PRIMARY]";

			ExecuteCommand(Query);

			// ON DELETE CASCADE removes a coding's mappings when its CodingSalary row is deleted.
			Query = @"ALTER TABLE [dbo].[CodingSalaryToCenterBace] ADD  CONSTRAINT [DF_CodingSalaryToCenterBace_CodingSalaryToCenterBaceID]  DEFAULT (newid()) FOR [CodingSalaryToCenterBaceID]
        ALTER TABLE [dbo].[CodingSalaryToCenterBace]  WITH CHECK ADD  CONSTRAINT [FK_CodingSalaryToCenterBace_CodingSalary] FOREIGN KEY([GCodingSalaryID])
        REFERENCES [dbo].[CodingSalary] ([GCodingSalaryID])
        ON DELETE CASCADE
        ALTER TABLE [dbo].[CodingSalaryToCenterBace] CHECK CONSTRAINT [FK_CodingSalaryToCenterBace_CodingSalary]";

			ExecuteCommand(Query);

			// The procedure generates the new key itself and returns it as a one-row result, so
			// callers read the id from that result.
			Query = @"CREATE PROCEDURE [dbo].[usp_CodingSalaryToCenterBaceInsert] (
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

			ExecuteCommand(Query);

			// The RIGHT JOIN returns every row of View_CenterProjects, with the mapping fields
			// NULL where this coding has no mapping. GCbID falls back to the center's own gID so
			// every row has one. The inner join to tblCoding means a mapping whose account has no
			// tblCoding row shows up as unmapped.
			Query = @"CREATE PROCEDURE [dbo].[usp_CodingSalaryToCenterBaceSelectAll]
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
			ExecuteCommand(Query);

			// Deletes every mapping of the given coding in one call, not a single mapping row.
			Query = @"CREATE PROCEDURE [dbo].[usp_CodingSalaryToCenterBaceDelete] (
        	@GCodingSalaryID uniqueidentifier
        )
        AS
        SET NOCOUNT ON
        DELETE FROM
        	[CodingSalaryToCenterBace]
        WHERE
        	[GCodingSalaryID] = @GCodingSalaryID";

			ExecuteCommand(Query);



			// Adds a Save-prefixed nullable copy of each live account and level column, with the
			// same types, so a second set of values can be stored on each coding row.
			Query = @"ALTER TABLE dbo.CodingSalary ADD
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

			ExecuteCommand(Query);

			// Same shape as CodingSalaryToCenterBace, holding the mappings that go with the
			// Save-prefixed columns.
			Query = @"CREATE TABLE [dbo].[CodingSalarySaveToCenterBace](
        	[CodingSalarySaveToCenterBaceID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
        	[GCodingSalaryID] [uniqueidentifier] NOT NULL,
        	[GCbID] [uniqueidentifier] NOT NULL,
        	[GAccID] [uniqueidentifier] NOT NULL,
         CONSTRAINT [PK_CodingSalarySaveToCenterBace] PRIMARY KEY CLUSTERED
        (
        	[CodingSalarySaveToCenterBaceID] ASC
        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ) ON [PRIMARY]";

			ExecuteCommand(Query);

			// Key default and cascading foreign key, exactly as for the live mapping table. This
			// also depends on the earlier primary key switch.
			Query = @"ALTER TABLE [dbo].[CodingSalarySaveToCenterBace] ADD  CONSTRAINT [DF_CodingSalarySaveToCenterBace_CodingSalarySaveToCenterBaceID]  DEFAULT (newid()) FOR [CodingSalarySaveToCenterBaceID]
        ALTER TABLE [dbo].[CodingSalarySaveToCenterBace]  WITH CHECK ADD  CONSTRAINT [FK_CodingSalarySaveToCenterBace_CodingSalary] FOREIGN KEY([GCodingSalaryID])
        REFERENCES [dbo].[CodingSalary] ([GCodingSalaryID])
        ON DELETE CASCADE
        ALTER TABLE [dbo].[CodingSalarySaveToCenterBace] CHECK CONSTRAINT [FK_CodingSalarySaveToCenterBace_CodingSalary]";

			ExecuteCommand(Query);

			// Mirrors usp_CodingSalaryToCenterBaceInsert for the Save table, returning the
			// generated key.
			Query = @"CREATE PROCEDURE [dbo].[usp_CodingSalarySaveToCenterBaceInsert] (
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

			ExecuteCommand(Query);

			// Mirrors the live select: every center is listed, with this coding's saved mapping
			// where one exists, ordered by center code.
			Query = @"CREATE PROCEDURE [dbo].[usp_CodingSalarySaveToCenterBaceSelectAll]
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
			ExecuteCommand(Query);

			// Removes all saved mappings of the given coding.
			Query = @"CREATE PROCEDURE [dbo].[usp_CodingSalarySaveToCenterBaceDelete] (
        	@GCodingSalaryID uniqueidentifier
        )
        AS
        SET NOCOUNT ON
        DELETE FROM
        	[CodingSalarySaveToCenterBace]
        WHERE
        	[GCodingSalaryID] = @GCodingSalaryID";

			ExecuteCommand(Query);
		}
		#endregion
	}
}
