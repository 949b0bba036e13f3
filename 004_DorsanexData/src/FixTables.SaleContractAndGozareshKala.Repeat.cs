/*
 * Builds the schema objects for sale contracts and report product groups by running one T-SQL
 * batch at a time through ExecuteCommand. Each step is written into the shared query local and
 * executed before the next one is built. SaleContract lays down the table, its defaults and
 * credit-side columns, then its insert, update and delete procedures, a view that joins codes and
 * names onto each contract, and select procedures over that view. GozareshGroupKala and
 * GozareshKala build a group table and a table linking items to groups. GozareshGroupKalaForReport
 * adds a per-user working table and a procedure that totals netted sales by month. Several objects
 * are first created with a stub body and then altered into their real body, so each ALTER must run
 * after its CREATE.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs the sale contract steps in a fixed order: table, defaults, credit columns,
        /// procedures, view, then the select procedures that read the view. Each ALTER here needs
        /// the object made by an earlier step, so reordering the steps makes those ALTER statements
        /// fail.
        /// </summary>
        private void SaleContract()
        {
            string query;

            // Dates are stored as ten-character strings, not date types. Each of the three
            // sub-detail levels pairs an int SubDetial counter with a nullable guid, and the
            // clustered key is the guid SaleContractId.
            query = @"CREATE TABLE [dbo].[SaleContract](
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
            ExecuteCommand(query);

            // These defaults let a plain INSERT leave out SaleContractId and the three SubDetial
            // counters. The insert procedure below still makes its own NEWID, so the id default
            // only applies to inserts that do not go through it.
            query = @"ALTER TABLE [dbo].[SaleContract] ADD  CONSTRAINT [DF_SaleContract_SaleContractId]  DEFAULT (newid()) FOR [SaleContractId]
ALTER TABLE [dbo].[SaleContract] ADD  CONSTRAINT [DF_SaleContract_SubDetial4]  DEFAULT ((0)) FOR [SubDetial4]
ALTER TABLE [dbo].[SaleContract] ADD  CONSTRAINT [DF_SaleContract_SubDetial5]  DEFAULT ((0)) FOR [SubDetial5]
ALTER TABLE [dbo].[SaleContract] ADD  CONSTRAINT [DF_SaleContract_SubDetial6]  DEFAULT ((0)) FOR [SubDetial6]";
            ExecuteCommand(query);

            // Adds the credit-side account and sub-detail columns. Each new int is NOT NULL with a
            // default of 0, so SQL Server fills rows that already exist with 0, while the new guid
            // columns start as NULL.
            query = @"ALTER TABLE dbo.SaleContract ADD
	GCrAccId uniqueidentifier NULL,
	CrSubDetial4 int NOT NULL CONSTRAINT DF_SaleContract_SubDetial41 DEFAULT ((0)),
	GCrSubDetailId uniqueidentifier NULL,
	CrSubDetial5 int NOT NULL CONSTRAINT DF_SaleContract_SubDetial51 DEFAULT ((0)),
	GCrSubDetailId5 uniqueidentifier NULL,
	CrSubDetial6 int NOT NULL CONSTRAINT DF_SaleContract_SubDetial61 DEFAULT ((0)),
	GCrSubDetailId6 uniqueidentifier NULL ";
            ExecuteCommand(query);

            query = @"IF COL_LENGTH('dbo.SaleContract', 'FPercent') IS NULL ALTER TABLE [dbo].[SaleContract] ADD [FPercent] [decimal](6, 2) NOT NULL";
            ExecuteCommand(query);


            // The procedure is created with a stub body and then altered at once. The real
            // parameter list and logic live only in the ALTER that follows, so the two steps must
            // stay paired and in this order.
            query = @"CREATE PROCEDURE [dbo].[usp_SaleContractInsert]
AS
SELECT * FROM SaleContract";
            ExecuteCommand(query);

            // Makes the key with NEWID inside the procedure and returns it as the one-column
            // result SaleContractId, so the caller reads the new id from the result set. NOCOUNT
            // keeps row-count messages out of that result.
            query = @"ALTER PROCEDURE [dbo].[usp_SaleContractInsert]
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
            ExecuteCommand(query);

            // Same stub-then-alter pairing as the insert procedure.
            query = @"CREATE PROCEDURE [dbo].[usp_SaleContractUpdate]
AS
SELECT * FROM SaleContract";            
            ExecuteCommand(query);

            // Overwrites every column of the row matching SaleContractId, including GCreatedBy and
            // CreatedDate. A caller must therefore pass back the stored values for fields it does
            // not mean to change. An unknown id updates zero rows and raises no error.
            query = @"ALTER PROCEDURE [dbo].[usp_SaleContractUpdate]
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
            ExecuteCommand(query);

            // Deletes by key only; an id with no row deletes nothing and raises no error.
            query = @"CREATE PROCEDURE [dbo].[usp_SaleContractDelete]
(
	@SaleContractId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[SaleContract]
WHERE
	[SaleContractId] = @SaleContractId";
            ExecuteCommand(query);

            query = @"CREATE VIEW [dbo].[View_SaleContract]
AS
SELECT * FROM SaleContract";
            ExecuteCommand(query);

            // Joins account codes from tblCoding and names from tblSubDetailGroup onto each
            // contract. Every join is LEFT OUTER, so a contract whose guid is NULL or has no match
            // still appears, with NULL codes and names. tblSubDetailGroup is joined seven times
            // under separate aliases: once for the customer, three times for the debit sub-details
            // and three times for the credit ones. TUA_User is joined twice, for the creator and
            // the last updater.
            query = @"ALTER VIEW [dbo].[View_SaleContract]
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
            ExecuteCommand(query);

            // Reads through View_SaleContract rather than the table, so callers get the joined
            // codes and names. It returns no row when the id is unknown.
            query = @"CREATE PROCEDURE [dbo].[usp_SaleContractSelect]
(
	@SaleContractId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM [View_SaleContract]
WHERE [SaleContractId] = @SaleContractId";
            ExecuteCommand(query);

            query = @"CREATE PROCEDURE [dbo].[usp_SaleContractSelectAll] AS
SET NOCOUNT ON
SELECT * FROM [View_SaleContract]";
            ExecuteCommand(query);

            query = @"ALTER PROCEDURE [dbo].[usp_SaleContractSelectAll] AS
SET NOCOUNT ON
SELECT * FROM [View_SaleContract]";
            ExecuteCommand(query);

            // Filters the same view on IsActive: passing 1 lists active contracts and 0 lists
            // inactive ones.
            query = @"CREATE PROCEDURE [dbo].[usp_SaleContractSelectAllByActive]
(
	@IsActive bit
)
AS
SET NOCOUNT ON
SELECT * FROM [View_SaleContract]
WHERE [IsActive] = @IsActive";
            ExecuteCommand(query);
        }

        /// <summary>
        /// Creates the table that links items (GKalaID) to report groups (GGozareshGroupKalaID),
        /// along with its default key and its procedures.
        /// </summary>
        private void GozareshKala()
        {
            string query;
            query = @"CREATE TABLE [dbo].[GozareshKala](
	[GGozareshKalaID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GGozareshGroupKalaID] [uniqueidentifier] NULL,
    [GKalaID] [uniqueidentifier] NULL
 CONSTRAINT [PK_GozareshKala] PRIMARY KEY CLUSTERED
(
	[GGozareshKalaID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            // Both guids in a link row are nullable, and the table itself does not force a group
            // and item pair to be unique. The altered insert procedure below keeps that rule
            // instead.
            ExecuteCommand(query);
            query = @"ALTER TABLE [dbo].[GozareshKala] ADD  CONSTRAINT [DF_GozareshKala_GGozareshKala]  DEFAULT (newid()) FOR [GGozareshKalaID]";

            ExecuteCommand(query);

            query = @"CREATE PROCEDURE [dbo].[usp_GozareshKalaInsert] (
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

            ExecuteCommand(query);

            // Replaces the plain insert with one that keeps each group and item pair unique. If
            // the pair already exists, no row is written and the stored GGozareshKalaID is
            // returned instead. For example, calling it twice with the same two guids returns the
            // same id both times, so callers can use it as add-or-fetch.
            query = @"ALTER PROCEDURE [dbo].[usp_GozareshKalaInsert]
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

            ExecuteCommand(query);

            // Lists every link row's key and item guid; the group guid is not among the returned
            // columns.
            query = @"CREATE PROCEDURE [dbo].[usp_GozareshKalaSelectAll] AS
SET NOCOUNT ON
SELECT
	[GGozareshKalaID],
	[GKalaID]
FROM
	[GozareshKala]";

            ExecuteCommand(query);

            query = @"CREATE PROCEDURE [dbo].[usp_GozareshKalaDelete] (
	@GGozareshKalaID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[GozareshKala]
WHERE
	[GGozareshKalaID] = @GGozareshKalaID";

            ExecuteCommand(query);
        }

        /// <summary>
        /// Creates the report group table and its insert, select, update and delete procedures. The
        /// insert returns the new GGozareshGroupKalaID made by NEWID.
        /// </summary>
        private void GozareshGroupKala()
        {
            string query;

            // All four text columns are NOT NULL, so the insert and update procedures fail if a
            // caller passes NULL for any of them, even the description.
            query = @"CREATE TABLE [dbo].[GozareshGroupkala](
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
            ExecuteCommand(query);

            query = @"ALTER TABLE [dbo].[GozareshGroupkala] ADD  CONSTRAINT [DF_GozareshGroupkala_GGroupKalaID]  DEFAULT (newid()) FOR [GGozareshGroupKalaID]";
            ExecuteCommand(query);

            query = @"CREATE PROCEDURE [dbo].[usp_GozareshGroupkalaInsert] (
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

            ExecuteCommand(query);

            query = @"CREATE PROCEDURE [dbo].[usp_GozareshGroupkalaSelect] (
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

            ExecuteCommand(query);

            query = @"CREATE PROCEDURE [dbo].[usp_GozareshGroupkalaSelectAll] AS
SET NOCOUNT ON
SELECT
	[GGozareshGroupKalaID],
	[GozareshGroupKalaCode],
	[GozareshGroupKalaName],
	[GozareshStatus],
	[GozareshDescription]
FROM
	[GozareshGroupkala]";

            ExecuteCommand(query);

            // Rewrites all four text columns for one group key; an unknown key changes nothing.
            query = @"CREATE PROCEDURE [dbo].[usp_GozareshGroupkalaUpdate] (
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
            ExecuteCommand(query);

            // Removes only the group row. No foreign key is declared here, so GozareshKala rows
            // that point to the group are left in place.
            query = @"CREATE PROCEDURE [dbo].[usp_GozareshGroupkalaDelete] (
	@GGozareshGroupKalaID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[GozareshGroupkala]
WHERE
	[GGozareshGroupKalaID] = @GGozareshGroupKalaID";
            ExecuteCommand(query);
        }

        /// <summary>
        /// Builds the per-user working table that the report reads, and then the report procedure
        /// itself.
        /// </summary>
        private void GozareshGroupKalaForReport()
        {
            string query;

            // Has no key, and every column is nullable. Each row ties an item and its group to a
            // user GuCode. The report reads only rows whose GuCode equals its @GuCode argument, so
            // different users' selections can sit in the table side by side.
            query = @"CREATE TABLE [dbo].[GozareshGroupKalaForReport] (
    [GGozareshGroupKalaID] [uniqueidentifier] NULL,
	[GuCode] [uniqueidentifier] NULL,
	[GKalaID] [uniqueidentifier] NULL) ";

            ExecuteCommand(query);



            // Stub body, replaced by the ALTER below, which defines the report's parameters.
            query = @"CREATE PROCEDURE [dbo].[usp_GozareshGroupKalaResult]
AS
SELECT 1 AS ID";
            ExecuteCommand(query);

            // Builds the report text in @Query and runs it with sp_executesql. @IsCity picks the
            // grouping column: GozareshGroupKalaName by default and CityNameFarsi when it is 1,
            // each aliased to GroupKalaName. They are spliced in as text because a column name
            // cannot be passed as a parameter. MonthCode is characters 6 and 7 of the date string,
            // so a date whose sixth and seventh characters are 05 gives 5. Grouping by
            // GroupKalaName and MonthCode yields one row per group and month, where only that
            // month's quantity and amount columns hold sums and the others are 0.
            query = @"ALTER PROCEDURE [dbo].[usp_GozareshGroupKalaResult]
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
	EXEC sp_executesql @Query, N'@FinancialYear nvarchar(4), @FromDate nvarchar(10), @ToDate nvarchar(10), @GuCode nvarchar(36)', @FinancialYear, @FromDate, @ToDate, @GuCode;
END";
            // Return rows are negated so the outer SUM nets them against sales. Each amount is
            // Quantity times UnitPrice minus the line Discount and Discount_Koli. For example, 10
            // units at 100 with discounts 20 and 30 give 950, and a return of 2 units at 100 with
            // no discounts gives -200, so that month shows 8 units and 750. The year, date range
            // and user are passed as sp_executesql parameters. The string BETWEEN on dates sorts
            // correctly only when every date shares one zero-padded layout.
            ExecuteCommand(query);
        }
    }
}
