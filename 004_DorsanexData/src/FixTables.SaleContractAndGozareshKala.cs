/*
 * Builds the SQL Server tables, procedures and views for sale contracts and for grouping goods in
 * a sales report, by sending DDL text to ExecuteCommand one batch at a time. Each private method
 * creates a table, adds its default constraints, and then creates the stored procedures and views
 * that read and write that table. A procedure that is changed later is first created with a
 * placeholder body and then replaced by ALTER, because ALTER PROCEDURE and ALTER VIEW need the
 * object to exist already. usp_GozareshGroupKalaResult joins a per-user goods selection, the
 * groups in GozareshGroupkala, and sale and sale-return lines to produce monthly totals.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates SaleContract and its access objects in a fixed order: the table, its defaults,
        /// the added credit-side columns, and then the procedures and views. View_SaleContract
        /// selects the Cr-prefixed columns, so the ALTER TABLE that adds them has to run before the
        /// view is altered.
        /// </summary>
        private void SaleContract()
        {
            // Dates are stored as 10-character strings rather than date types. Each SubDetial int
            // column is NOT NULL, but the GSubDetailId column paired with it is nullable, so a row
            // can leave the linked id empty.
            var createTableQuery = @"CREATE TABLE [dbo].[SaleContract](
	[SaleContractId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[SaleContractNo] [nvarchar](10) NOT NULL,
	[SaleContractDate] [nvarchar](10) NOT NULL,
	[GCustId] [uniqueidentifier] NOT NULL,
	[IsActive] [bit] NOT NULL,
	[FPercent] [decimal](6, 2) NOT NULL,
	[GAccId] [uniqueidentifier] NOT NULL,
	[SubDetial4] [int] NOT NULL,
	[GSubDetailId] [uniqueidentifier] NULL,
	[SubDetial5] [int] NOT NULL,
	[GSubDetailId5] [uniqueidentifier] NULL,
	[SubDetial6] [int] NOT NULL,
	[GSubDetailId6] [uniqueidentifier] NULL,
	[GCreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [nvarchar](10) NOT NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_SaleContract] PRIMARY KEY CLUSTERED
(
	[SaleContractId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // Each statement goes to ExecuteCommand as its own batch, so the table exists before
            // the ALTER statements below refer to it.
            ExecuteCommand(createTableQuery);

            // The defaults give newid() to the key and 0 to the SubDetial counters when an insert
            // leaves them out. usp_SaleContractInsert supplies every one of these values itself,
            // so the defaults matter only for inserts made some other way.
            var defaultValuesSetQuery = @"ALTER TABLE [dbo].[SaleContract] ADD  CONSTRAINT [DF_SaleContract_SaleContractId]  DEFAULT (newid()) FOR [SaleContractId]
ALTER TABLE [dbo].[SaleContract] ADD  CONSTRAINT [DF_SaleContract_SubDetial4]  DEFAULT ((0)) FOR [SubDetial4]
ALTER TABLE [dbo].[SaleContract] ADD  CONSTRAINT [DF_SaleContract_SubDetial5]  DEFAULT ((0)) FOR [SubDetial5]
ALTER TABLE [dbo].[SaleContract] ADD  CONSTRAINT [DF_SaleContract_SubDetial6]  DEFAULT ((0)) FOR [SubDetial6]";

            ExecuteCommand(defaultValuesSetQuery);

            // Adds a second, Cr-prefixed set of account and sub-detail columns that mirrors GAccId
            // and SubDetial4..6. The NOT NULL int columns can be added to a table that already
            // holds rows because each has a DEFAULT of 0, which fills the existing rows. The
            // constraint names end in 1 so they stay distinct from the defaults above.
            var generalRANDOMUpdateQuery =
                @"ALTER TABLE dbo.SaleContract ADD
	GCrAccId uniqueidentifier NULL,
	CrSubDetial4 int NOT NULL CONSTRAINT DF_SaleContract_SubDetial41 DEFAULT ((0)),
	GCrSubDetailId uniqueidentifier NULL,
	CrSubDetial5 int NOT NULL CONSTRAINT DF_SaleContract_SubDetial51 DEFAULT ((0)),
	GCrSubDetailId5 uniqueidentifier NULL,
	CrSubDetial6 int NOT NULL CONSTRAINT DF_SaleContract_SubDetial61 DEFAULT ((0)),
	GCrSubDetailId6 uniqueidentifier NULL ";

            ExecuteCommand(generalRANDOMUpdateQuery);

            var generalUpdateQuery = @"ALTER TABLE [dbo].[SaleContract] ADD [FPercent] [decimal](6, 2) NOT NULL";
            ExecuteCommand(generalUpdateQuery);

            // ALTER PROCEDURE fails when the procedure does not exist, so a stub that only selects
            // from the table is created first and then replaced by the ALTER below.
            var procedureQuery = @"CREATE PROCEDURE [dbo].[usp_SaleContractInsert]
AS
SELECT * FROM SaleContract";

            ExecuteCommand(procedureQuery);

            // The key is generated with NEWID() inside the procedure and returned as a one-row
            // result set, so callers read SaleContractId from the result rather than from an
            // output parameter. Every column is written, and nullable ones take whatever is
            // passed, including NULL.
            var alterQuery = @"ALTER PROCEDURE [dbo].[usp_SaleContractInsert]
(
	@SaleContractNo nvarchar(10),
	@SaleContractDate nvarchar(10),
	@GCustId uniqueidentifier,
	@IsActive bit,
	@FPercent decimal(6, 2),
	@GAccId uniqueidentifier,
	@SubDetial4 int,
	@GSubDetailId uniqueidentifier,
	@SubDetial5 int,
	@GSubDetailId5 uniqueidentifier,
	@SubDetial6 int,
	@GSubDetailId6 uniqueidentifier,
	@GCreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@GLastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10),
    @GCrAccId uniqueidentifier,
	@CrSubDetial4 int,
	@GCrSubDetailId uniqueidentifier,
	@CrSubDetial5 int,
	@GCrSubDetailId5 uniqueidentifier,
	@CrSubDetial6 int,
	@GCrSubDetailId6 uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @SaleContractId uniqueidentifier
SET @SaleContractId = NEWID()
INSERT INTO [SaleContract] (
	[SaleContractId],
	[SaleContractNo],
	[SaleContractDate],
	[GCustId],
	[IsActive],
    [FPercent],
	[GAccId],
	[SubDetial4],
	[GSubDetailId],
	[SubDetial5],
	[GSubDetailId5],
	[SubDetial6],
	[GSubDetailId6],
	[GCreatedBy],
	[CreatedDate],
	[GLastUpdatedBy],
	[LastUpdatedDate],
    [GCrAccId],
	[CrSubDetial4],
	[GCrSubDetailId],
	[CrSubDetial5],
	[GCrSubDetailId5],
	[CrSubDetial6],
	[GCrSubDetailId6]
) VALUES (
	@SaleContractId,
	@SaleContractNo,
	@SaleContractDate,
	@GCustId,
	@IsActive,
    @FPercent,
	@GAccId,
	@SubDetial4,
	@GSubDetailId,
	@SubDetial5,
	@GSubDetailId5,
	@SubDetial6,
	@GSubDetailId6,
	@GCreatedBy,
	@CreatedDate,
	@GLastUpdatedBy,
	@LastUpdatedDate,
    @GCrAccId,
	@CrSubDetial4,
	@GCrSubDetailId,
	@CrSubDetial5,
	@GCrSubDetailId5,
	@CrSubDetial6,
	@GCrSubDetailId6
)
SELECT @SaleContractId AS SaleContractId";
            ExecuteCommand(alterQuery);

            procedureQuery = @"CREATE PROCEDURE [dbo].[usp_SaleContractUpdate]
AS
SELECT * FROM SaleContract";

            ExecuteCommand(procedureQuery);

            // Overwrites every column of the matching row, including GCreatedBy and CreatedDate,
            // so the caller must send the existing creation values back or they are replaced. An
            // unknown SaleContractId updates no rows and raises no error.
            alterQuery = @"ALTER PROCEDURE [dbo].[usp_SaleContractUpdate]
(
	@SaleContractId uniqueidentifier,
	@SaleContractNo nvarchar(10),
	@SaleContractDate nvarchar(10),
	@GCustId uniqueidentifier,
	@IsActive bit,
	@FPercent decimal(6, 2),
	@GAccId uniqueidentifier,
	@SubDetial4 int,
	@GSubDetailId uniqueidentifier,
	@SubDetial5 int,
	@GSubDetailId5 uniqueidentifier,
	@SubDetial6 int,
	@GSubDetailId6 uniqueidentifier,
	@GCreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@GLastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10),
    @GCrAccId uniqueidentifier,
	@CrSubDetial4 int,
	@GCrSubDetailId uniqueidentifier,
	@CrSubDetial5 int,
	@GCrSubDetailId5 uniqueidentifier,
	@CrSubDetial6 int,
	@GCrSubDetailId6 uniqueidentifier
)
AS
SET NOCOUNT ON
UPDATE
	[SaleContract]
SET
	[SaleContractNo] = @SaleContractNo,
	[SaleContractDate] = @SaleContractDate,
	[GCustId] = @GCustId,
	[IsActive] = @IsActive,
	[FPercent] = @FPercent,
	[GAccId] = @GAccId,
	[SubDetial4] = @SubDetial4,
	[GSubDetailId] = @GSubDetailId,
	[SubDetial5] = @SubDetial5,
	[GSubDetailId5] = @GSubDetailId5,
	[SubDetial6] = @SubDetial6,
	[GSubDetailId6] = @GSubDetailId6,
	[GCreatedBy] = @GCreatedBy,
	[CreatedDate] = @CreatedDate,
	[GLastUpdatedBy] = @GLastUpdatedBy,
	[LastUpdatedDate] = @LastUpdatedDate,
    [GCrAccId] = @GCrAccId,
	[CrSubDetial4] = @CrSubDetial4,
	[GCrSubDetailId] = @GCrSubDetailId,
	[CrSubDetial5] = @CrSubDetial5,
	[GCrSubDetailId5] = @GCrSubDetailId5,
	[CrSubDetial6] = @CrSubDetial6,
	[GCrSubDetailId6] = @GCrSubDetailId6
WHERE
	[SaleContractId] = @SaleContractId";
            ExecuteCommand(alterQuery);

            // Deletes by primary key. This procedure is created with its final body, so it needs
            // no stub-and-ALTER step.
            procedureQuery = @"CREATE PROCEDURE [dbo].[usp_SaleContractDelete]
(
	@SaleContractId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[SaleContract]
WHERE
	[SaleContractId] = @SaleContractId";

            ExecuteCommand(procedureQuery);

            // Placeholder view, created so that the ALTER VIEW below has an existing object to
            // replace.
            var viewQuery = @"CREATE VIEW [dbo].[View_SaleContract]
AS
SELECT * FROM SaleContract";

            ExecuteCommand(viewQuery);

            // Adds display codes and names to each contract. Every join is LEFT OUTER, so a
            // contract still appears when an account, sub-detail or user id is NULL or has no
            // match; the looked-up columns are then NULL. tblSubDetailGroup is joined seven times
            // under different aliases: once for the customer and once for each debit and credit
            // sub-detail slot, with the aliases keeping the output column names apart.
            viewQuery = @"ALTER VIEW [dbo].[View_SaleContract]
AS
SELECT SC.SaleContractId, SC.SaleContractNo, SC.SaleContractDate, SC.GCustId, SC.IsActive, SC.FPercent, SC.GAccId, SC.SubDetial4, SC.GSubDetailId, SC.SubDetial5,
    SC.GSubDetailId5, SC.SubDetial6, SC.GSubDetailId6, SC.GCreatedBy, SC.CreatedDate, SC.GLastUpdatedBy, SC.LastUpdatedDate, Cust.SubDetailCode AS CustNo,
    Cust.SubDetailName AS CustName, Cd.AccCode, Cd.AccName, Sdtl4.SubDetailCode, Sdtl4.SubDetailName, Sdtl5.SubDetailCode AS SubDetailCode5,
    Sdtl5.SubDetailName AS SubDetailName5, Sdtl6.SubDetailCode AS SubDetailCode6, Sdtl6.SubDetailName AS SubDetailName6, Cr.uName AS CreatedByName,
	Lu.uName AS LastUpdatedByName, SC.GCrAccId, SC.CrSubDetial4, SC.GCrSubDetailId, SC.CrSubDetial5, SC.GCrSubDetailId5, SC.CrSubDetial6, SC.GCrSubDetailId6,
	CrCd.AccCode AS CrAccCode, CrCd.AccName AS CrAccName, CrSdtl4.SubDetailCode AS CrSubDetailCode, CrSdtl4.SubDetailName AS CrSubDetailName,
    CrSdtl5.SubDetailCode AS CrSubDetailCode5, CrSdtl5.SubDetailName AS CrSubDetailName5, CrSdtl6.SubDetailCode AS CrSubDetailCode6, CrSdtl6.SubDetailName AS CrSubDetailName6
FROM dbo.SaleContract AS SC LEFT OUTER JOIN
    dbo.tblCoding AS Cd ON SC.GAccId = Cd.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Cust ON SC.GCustId = Cust.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl4 ON SC.GSubDetailId = Sdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON SC.GSubDetailId5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON SC.GSubDetailId6 = Sdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.TUA_User AS Cr ON SC.GCreatedBy = Cr.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Lu ON SC.GLastUpdatedBy = Lu.GuCode LEFT OUTER JOIN
    dbo.tblCoding AS CrCd ON SC.GCrAccId = CrCd.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS CrSdtl4 ON SC.GCrSubDetailId = CrSdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS CrSdtl5 ON SC.GCrSubDetailId5 = CrSdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS CrSdtl6 ON SC.GCrSubDetailId6 = CrSdtl6.GSubDetailID";
            ExecuteCommand(viewQuery);

            // Reads through View_SaleContract, so the result includes the joined names. An id with
            // no matching row returns an empty result set.
            procedureQuery = @"CREATE PROCEDURE [dbo].[usp_SaleContractSelect]
(
	@SaleContractId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM [View_SaleContract]
WHERE [SaleContractId] = @SaleContractId";

            ExecuteCommand(procedureQuery);

            procedureQuery = @"CREATE PROCEDURE [dbo].[usp_SaleContractSelectAll] AS
SET NOCOUNT ON
SELECT * FROM [View_SaleContract]";

            ExecuteCommand(procedureQuery);

            // Sets the procedure to the same text as its CREATE, which returns every contract
            // through the view without a filter.
            alterQuery = @"ALTER PROCEDURE [dbo].[usp_SaleContractSelectAll] AS
SET NOCOUNT ON
SELECT * FROM [View_SaleContract]";

            ExecuteCommand(alterQuery);

            // Returns only the rows whose IsActive equals the argument. Passing 0 returns the
            // inactive contracts, not all of them.
            procedureQuery = @"CREATE PROCEDURE [dbo].[usp_SaleContractSelectAllByActive]
(
	@IsActive bit
)
AS
SET NOCOUNT ON
SELECT * FROM [View_SaleContract]
WHERE [IsActive] = @IsActive";

            ExecuteCommand(procedureQuery);
        }

        /// <summary>
        /// GozareshKala holds pairs of a group id and a goods id. Both columns are nullable, and no
        /// foreign key or unique constraint is declared here, so repeated pairs are kept out by the
        /// check in usp_GozareshKalaInsert rather than by the table.
        /// </summary>
        private void GozareshKala()
        {
            var createTableQuery = @"CREATE TABLE [dbo].[GozareshKala](
	[GGozareshKalaID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GGozareshGroupKalaID] [uniqueidentifier] NULL,
    [GKalaID] [uniqueidentifier] NULL
 CONSTRAINT [PK_GozareshKala] PRIMARY KEY CLUSTERED
(
	[GGozareshKalaID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(createTableQuery);

            var defaultValuesSetQuery = @"ALTER TABLE [dbo].[GozareshKala] ADD  CONSTRAINT [DF_GozareshKala_GGozareshKala]  DEFAULT (newid()) FOR [GGozareshKalaID]";

            ExecuteCommand(defaultValuesSetQuery);

            // Created with a plain insert body and then immediately altered into the check-first
            // version below.
            var alterQuery = @"CREATE PROCEDURE [dbo].[usp_GozareshKalaInsert] (
    @GGozareshGroupKalaID uniqueidentifier,
	@GKalaID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GGozareshKalaID uniqueidentifier
SET @GGozareshKalaID = NEWID()
INSERT INTO [GozareshKala] (
    [GGozareshGroupKalaID],
	[GGozareshKalaID],
	[GKalaID]
) VALUES (
    @GGozareshGroupKalaID,
	@GGozareshKalaID,
	@GKalaID
)
SELECT @GGozareshKalaID AS GGozareshKalaID";
            ExecuteCommand(alterQuery);

            // Inserts or returns an existing row. If the group and goods pair already exists, the
            // existing GGozareshKalaID is returned instead of a new row being added, so calling it
            // twice with the same pair leaves one row and gives the same id both times. Either
            // branch returns the id as a result set, so callers read it the same way in both
            // cases.
            alterQuery = @"ALTER PROCEDURE [dbo].[usp_GozareshKalaInsert]
(
    @GGozareshGroupKalaID uniqueidentifier,
	@GKalaID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GGozareshKalaID uniqueidentifier
SET @GGozareshKalaID = NEWID()
IF NOT EXISTS (SELECT TOP 1 1 FROM [GozareshKala] WHERE GGozareshGroupKalaID = @GGozareshGroupKalaID AND GKalaID = @GKalaID)
BEGIN
    INSERT INTO [GozareshKala] (
        [GGozareshGroupKalaID],
	    [GGozareshKalaID],
	    [GKalaID]
    ) VALUES (
        @GGozareshGroupKalaID,
	    @GGozareshKalaID,
	    @GKalaID
    )
    SELECT @GGozareshKalaID AS GGozareshKalaID
END
ELSE
BEGIN
    SELECT GGozareshKalaID FROM [GozareshKala] WHERE GGozareshGroupKalaID = @GGozareshGroupKalaID AND GKalaID = @GKalaID
END";
            ExecuteCommand(alterQuery);

            // Returns the row id and goods id of every pairing, without the group id.
            var procedureQuery = @"CREATE PROCEDURE [dbo].[usp_GozareshKalaSelectAll] AS
SET NOCOUNT ON
SELECT
	[GGozareshKalaID],
	[GKalaID]
FROM
	[GozareshKala]";

            ExecuteCommand(procedureQuery);

            // Removes one pairing by its row id and leaves the group and the goods untouched.
            procedureQuery = @"CREATE PROCEDURE [dbo].[usp_GozareshKalaDelete] (
	@GGozareshKalaID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[GozareshKala]
WHERE
	[GGozareshKalaID] = @GGozareshKalaID";
            ExecuteCommand(procedureQuery);
        }

        /// <summary>
        /// GozareshGroupkala holds the named report groups. All four descriptive columns are NOT
        /// NULL, so the insert and update procedures fail if any of them is passed as NULL. These
        /// procedures are created once with their final bodies.
        /// </summary>
        private void GozareshGroupKala()
        {
            var createTableQuery = @"CREATE TABLE [dbo].[GozareshGroupkala](
	                    [GGozareshGroupKalaID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	                    [GozareshGroupKalaCode] [nvarchar](50) NOT NULL,
	                    [GozareshGroupKalaName] [nvarchar](100) NOT NULL,
	                    [GozareshStatus] [nvarchar](50) NOT NULL,
	                    [GozareshDescription] [nvarchar](250) NOT NULL,
                     CONSTRAINT [PK_GozareshGroupkala] PRIMARY KEY CLUSTERED
                    (
	                    [GGozareshGroupKalaID] ASC
                    )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                    ) ON [PRIMARY] ";
            ExecuteCommand(createTableQuery);

            var defaultValuesSetQuery = @"ALTER TABLE [dbo].[GozareshGroupkala] ADD  CONSTRAINT [DF_GozareshGroupkala_GGroupKalaID]  DEFAULT (newid()) FOR [GGozareshGroupKalaID]";

            ExecuteCommand(defaultValuesSetQuery);

            // Generates the group key inside the procedure and returns it as a one-row result set.
            var procedureQuery = @"CREATE PROCEDURE [dbo].[usp_GozareshGroupkalaInsert] (
	@GozareshGroupKalaCode nvarchar(50),
	@GozareshGroupKalaName nvarchar(100),
	@GozareshStatus nvarchar(50),
	@GozareshDescription nvarchar(250)
)
AS
SET NOCOUNT ON
DECLARE @GGozareshGroupKalaID uniqueidentifier
SET @GGozareshGroupKalaID = NEWID()
INSERT INTO [GozareshGroupkala] (
	[GGozareshGroupKalaID],
	[GozareshGroupKalaCode],
	[GozareshGroupKalaName],
	[GozareshStatus],
	[GozareshDescription]
) VALUES (
	@GGozareshGroupKalaID,
	@GozareshGroupKalaCode,
	@GozareshGroupKalaName,
	@GozareshStatus,
	@GozareshDescription
)
SELECT @GGozareshGroupKalaID AS GGozareshGroupKalaID";
            ExecuteCommand(procedureQuery);

            // Returns the single matching group, or an empty result when the id is unknown.
            procedureQuery = @"CREATE PROCEDURE [dbo].[usp_GozareshGroupkalaSelect] (
	@GGozareshGroupKalaID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT
	[GGozareshGroupKalaID],
	[GozareshGroupKalaCode],
	[GozareshGroupKalaName],
	[GozareshStatus],
	[GozareshDescription]
FROM
	[GozareshGroupkala]
WHERE
	[GGozareshGroupKalaID] = @GGozareshGroupKalaID";
            ExecuteCommand(procedureQuery);

            procedureQuery = @"CREATE PROCEDURE [dbo].[usp_GozareshGroupkalaSelectAll] AS
SET NOCOUNT ON
SELECT
	[GGozareshGroupKalaID],
	[GozareshGroupKalaCode],
	[GozareshGroupKalaName],
	[GozareshStatus],
	[GozareshDescription]
FROM
	[GozareshGroupkala]";
            ExecuteCommand(procedureQuery);

            // Overwrites all four descriptive fields and keeps the key. An unknown id changes
            // nothing.
            procedureQuery = @"CREATE PROCEDURE [dbo].[usp_GozareshGroupkalaUpdate] (
	@GGozareshGroupKalaID uniqueidentifier,
	@GozareshGroupKalaCode nvarchar(50),
	@GozareshGroupKalaName nvarchar(100),
	@GozareshStatus nvarchar(50),
	@GozareshDescription nvarchar(250)
)
AS
SET NOCOUNT ON
UPDATE
	[GozareshGroupkala]
SET
	[GozareshGroupKalaCode] = @GozareshGroupKalaCode,
	[GozareshGroupKalaName] = @GozareshGroupKalaName,
	[GozareshStatus] = @GozareshStatus,
	[GozareshDescription] = @GozareshDescription
WHERE
	[GGozareshGroupKalaID] = @GGozareshGroupKalaID";
            ExecuteCommand(procedureQuery);

            // Deletes only the group row. GozareshKala and GozareshGroupKalaForReport rows that
            // hold this group id are not touched by this procedure.
            procedureQuery = @"CREATE PROCEDURE [dbo].[usp_GozareshGroupkalaDelete] (
	@GGozareshGroupKalaID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[GozareshGroupkala]
WHERE
	[GGozareshGroupKalaID] = @GGozareshGroupKalaID";
            ExecuteCommand(procedureQuery);
        }

        private void GozareshGroupKalaForReport()
        {
            // Has no key and allows NULL in every column. It stores, per user GuCode, which goods
            // belong to which group, and the report reads only the rows whose GuCode matches its
            // argument, so one user's selection does not affect another user's report.
            var createTableQuery = @"CREATE TABLE [dbo].[GozareshGroupKalaForReport] (
    [GGozareshGroupKalaID] [uniqueidentifier] NULL,
	[GuCode] [uniqueidentifier] NULL,
	[GKalaID] [uniqueidentifier] NULL) ";
            ExecuteCommand(createTableQuery);

            // Stub so that the ALTER PROCEDURE below has an existing procedure to replace.
            var procedureQuery = @"CREATE PROCEDURE [dbo].[usp_GozareshGroupKalaResult]
AS
SELECT 1 AS ID";
            ExecuteCommand(procedureQuery);

            // Totals quantity and net amount per group and month. MonthCode is characters 6-7 of
            // the date text, so for a yyyy/MM/dd value the month part 05 casts to 5 and feeds the
            // fifth pair of columns. Net amount is Quantity * UnitPrice minus the line Discount
            // minus Discount_Koli: 3 * 100 - 10 - 5 = 285. Return lines come in through UNION ALL
            // with quantity and amount negated, so a matching return adds -285 and cancels the
            // sale. Rows are grouped by name and by month, so each output row holds values only in
            // its own month's columns and zero in the rest.
            var alterQuery = @"ALTER PROCEDURE [dbo].[usp_GozareshGroupKalaResult]
(
	@GuCode nvarchar(36),
	@FinancialYear nvarchar(4),
	@FromDate nvarchar(10),
	@ToDate nvarchar(10),
    @IsCity bit
)
AS
BEGIN
	DECLARE @NewGuid uniqueidentifier = '00000000-0000-0000-0000-000000000000'
	DECLARE @GroupNameFarsi nvarchar(25)
	DECLARE @GroupName nvarchar(25)
	SET @GroupNameFarsi = N'[گروه کالایی]'
	SET @GroupName = N'GozareshGroupKalaName AS'
	IF @IsCity = 1
	BEGIN
		SET @GroupNameFarsi = N'[نام شهر]'
		SET @GroupName = N'CityNameFarsi AS'
	END
	DECLARE @Query nvarchar(MAX)
	SET @Query = N'SELECT GroupKalaName AS '+ @GroupNameFarsi + N',
	CASE MonthCode WHEN 1 THEN SUM(Quantity) ELSE 0 END AS [فروش فروردین], CASE MonthCode WHEN 1 THEN SUM(TPrice) ELSE 0 END AS [مبلغ کل فروش فروردین],
	CASE MonthCode WHEN 2 THEN SUM(Quantity) ELSE 0 END AS [فروش اردیبهشت], CASE MonthCode WHEN 2 THEN SUM(TPrice) ELSE 0 END AS [مبلغ کل فروش اردیبهشت],
	CASE MonthCode WHEN 3 THEN SUM(Quantity) ELSE 0 END AS [فروش خرداد], CASE MonthCode WHEN 3 THEN SUM(TPrice) ELSE 0 END AS [مبلغ کل فروش خرداد],
	CASE MonthCode WHEN 4 THEN SUM(Quantity) ELSE 0 END AS [فروش تیر], CASE MonthCode WHEN 4 THEN SUM(TPrice) ELSE 0 END AS [مبلغ کل فروش تیر],
	CASE MonthCode WHEN 5 THEN SUM(Quantity) ELSE 0 END AS [فروش مرداد], CASE MonthCode WHEN 5 THEN SUM(TPrice) ELSE 0 END AS [مبلغ کل فروش مرداد],
	CASE MonthCode WHEN 6 THEN SUM(Quantity) ELSE 0 END AS [فروش شهریور], CASE MonthCode WHEN 6 THEN SUM(TPrice) ELSE 0 END AS [مبلغ کل فروش شهریور],
	CASE MonthCode WHEN 7 THEN SUM(Quantity) ELSE 0 END AS [فروش مهر], CASE MonthCode WHEN 7 THEN SUM(TPrice) ELSE 0 END AS [مبلغ کل فروش مهر],
	CASE MonthCode WHEN 8 THEN SUM(Quantity) ELSE 0 END AS [فروش آبان], CASE MonthCode WHEN 8 THEN SUM(TPrice) ELSE 0 END AS [مبلغ کل فروش آبان],
	CASE MonthCode WHEN 9 THEN SUM(Quantity) ELSE 0 END AS [فروش آذر], CASE MonthCode WHEN 9 THEN SUM(TPrice) ELSE 0 END AS [مبلغ کل فروش آذر],
	CASE MonthCode WHEN 10 THEN SUM(Quantity) ELSE 0 END AS [فروش دی], CASE MonthCode WHEN 10 THEN SUM(TPrice) ELSE 0 END AS [مبلغ کل فروش دی],
	CASE MonthCode WHEN 11 THEN SUM(Quantity) ELSE 0 END AS [فروش بهمن], CASE MonthCode WHEN 11 THEN SUM(TPrice) ELSE 0 END AS [مبلغ کل فروش بهمن],
	CASE MonthCode WHEN 12 THEN SUM(Quantity) ELSE 0 END AS [فروش اسفند], CASE MonthCode WHEN 12 THEN SUM(TPrice) ELSE 0 END AS [مبلغ کل فروش اسفند]
FROM (SELECT ' + @GroupName + ' GroupKalaName, CAST(SUBSTRING(SaleFactorDate, 6, 2) AS int) AS MonthCode, Rgdf.GKalaId, Quantity, Quantity * UnitPrice - Sfd.Discount - Discount_Koli AS TPrice
		FROM dbo.GozareshGroupKalaForReport AS Rgdf INNER JOIN
			GozareshGroupkala AS Rg ON Rgdf.GGozareshGroupKalaID = Rg.GGozareshGroupKalaID INNER JOIN
			SaleFactorDetail AS Sfd ON Rgdf.GKalaID = Sfd.GKalaID INNER JOIN
			View_SaleFactorMaster AS Sfm ON Sfd.GSaleFactorMasterID = Sfm.GSaleFactorMasterID
		WHERE AccYear = @FinancialYear AND SaleFactorDate BETWEEN @FromDate AND @ToDate AND Rgdf.GuCode = @GuCode
		UNION ALL
		SELECT ' + @GroupName + ' GroupKalaName, CAST(SUBSTRING(SaleReturnFactorDate, 6, 2) AS int) AS MonthCode, Rgdf.GKalaId, Quantity * -1 AS Quantity, (Quantity * UnitPrice - Sfd.Discount - Discount_Koli) * -1 AS TPrice
		FROM dbo.GozareshGroupKalaForReport AS Rgdf INNER JOIN
			GozareshGroupkala AS Rg ON Rgdf.GGozareshGroupKalaID = Rg.GGozareshGroupKalaID INNER JOIN
			SaleReturnFactorDetail AS Sfd ON Rgdf.GKalaID = Sfd.GKalaID INNER JOIN
			View_SaleReturnFactorMaster AS Sfm ON Sfd.GSaleReturnFactorMasterID = Sfm.GSaleReturnFactorMasterID
		WHERE AccYear = @FinancialYear AND SaleReturnFactorDate BETWEEN @FromDate AND @ToDate AND Rgdf.GuCode = @GuCode) AS Gardesh
GROUP BY GroupKalaName, MonthCode
ORDER BY GroupKalaName'
	EXEC sp_executesql @Query,
		N'@GuCode nvarchar(36), @FinancialYear nvarchar(4), @FromDate nvarchar(10), @ToDate nvarchar(10)',
		@GuCode, @FinancialYear, @FromDate, @ToDate;
END";
            // Only the group column and its header are spliced into the query text, because a
            // column name cannot be passed as a parameter. @IsCity = 1 swaps GozareshGroupKalaName
            // for CityNameFarsi and changes the header. The user, year and date values go to
            // sp_executesql as typed parameters. @GuCode arrives as 36-character text and is
            // compared with the uniqueidentifier column. The dates are compared as text with
            // BETWEEN, which includes both ends, so the range is correct only when all dates share
            // one fixed-width format.
            ExecuteCommand(alterQuery);
        }
    }
}
