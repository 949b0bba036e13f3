/*
 * Upgrades the database schema by sending fixed T-SQL batches through ExecuteCommand, one after
 * another in a set order. Alter_SubDetailGroup rekeys TUA_User on GuCode so that a new
 * SubDetailUser link table can reference it. It then seeds and deduplicates that table, builds a
 * per-user lookup function over it and deduplicates User2DetailGroup. Alter_Cash adds two
 * detail-account columns to Cash, rewrites View_Cash to resolve every detail id to a code and
 * name, and redefines the insert and update procedures. Each step relies on the ones before it, so
 * the order of statements matters.
 */
using System.Data.SqlClient;
using Dorsanex.Core;
using DORSANEX.CommonLibrary;
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void Alter_SubDetailGroup()
        {
            // Widening to nvarchar(50) matches the SubDetailCode column of the table that the
            // SubDetailGroup function returns further down.
            string comText = "ALTER TABLE tblSubDetailGroup ALTER COLUMN SubDetailCode nvarchar(50)";
            ExecuteCommand(comText);
            // The old key is dropped so GuCode can become the primary key, because
            // FK_SubDetailUser_TUA_User can only reference a primary key or unique constraint.
            comText = @"ALTER TABLE dbo.TUA_User DROP CONSTRAINT PK_TUA_User_1";
            ExecuteCommand(comText);
            comText = @"ALTER TABLE dbo.TUA_User ADD CONSTRAINT
	TUA_User_GuCode PRIMARY KEY CLUSTERED 
	(
	GuCode
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(comText);
            comText = @"ALTER TABLE dbo.tblSubDetailGroup ADD LastTicDate datetime NULL";
            ExecuteCommand(comText);
            comText = @"CREATE TABLE [dbo].[SubDetailUser](
	[SubDetailUserId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
	[GSubDetailId] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_SubDetailUser] PRIMARY KEY CLUSTERED 
(
	[SubDetailUserId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(comText);
            // The newid() default lets the seeding insert below leave out SubDetailUserId.
            // Deleting a tblSubDetailGroup row cascades to its user links. The user foreign key
            // has no cascade, so deleting a TUA_User row that still has links fails.
            comText = @"ALTER TABLE [dbo].[SubDetailUser] ADD  CONSTRAINT [DF_SubDetailUser_SubDetailUserId]  DEFAULT (newid()) FOR [SubDetailUserId]
ALTER TABLE [dbo].[SubDetailUser]  WITH CHECK ADD  CONSTRAINT [FK_SubDetailUser_tblSubDetailGroup] FOREIGN KEY([GSubDetailId])
REFERENCES [dbo].[tblSubDetailGroup] ([GSubDetailID])
ON DELETE CASCADE
ALTER TABLE [dbo].[SubDetailUser] CHECK CONSTRAINT [FK_SubDetailUser_tblSubDetailGroup]
ALTER TABLE [dbo].[SubDetailUser]  WITH CHECK ADD  CONSTRAINT [FK_SubDetailUser_TUA_User] FOREIGN KEY([GuCode])
REFERENCES [dbo].[TUA_User] ([GuCode])
ALTER TABLE [dbo].[SubDetailUser] CHECK CONSTRAINT [FK_SubDetailUser_TUA_User]";
            ExecuteCommand(comText);
            // When any (GSubDetailId, GuCode) pair repeats, the distinct pairs are copied to a
            // temp table, the table is emptied and the pairs are reloaded with fresh ids. For
            // example, three rows for one pair become one row. This must happen before the unique
            // index is built.
            comText = @"IF EXISTS (SELECT TOP 1 1 FROM SubDetailUser GROUP BY GSubDetailId, GuCode HAVING COUNT(*) > 1)
BEGIN
	SELECT DISTINCT GSubDetailId, GuCode INTO #tmpSubDetailUser FROM SubDetailUser
	DELETE FROM SubDetailUser
	INSERT INTO SubDetailUser (SubDetailUserId, GSubDetailId, GuCode) SELECT NEWID(), GSubDetailId, GuCode FROM #tmpSubDetailUser
END";
            ExecuteCommand(comText);
            // With IGNORE_DUP_KEY = ON, a later insert of a pair that already exists is dropped
            // with a warning instead of failing the whole statement.
            comText = @"CREATE UNIQUE NONCLUSTERED INDEX IX_SubDetailUser ON dbo.SubDetailUser
(
	GSubDetailId,
	GuCode
) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(comText);
            // Copies each user's detail-group access down to every sub-detail in that group. A
            // user granted one GDetailID that holds four tblSubDetailGroup rows gets four links.
            // Hotel systems skip this copy.
            if (AHelper.SystemType != Aplus.Hotel)
            {
                comText = @"INSERT INTO [dbo].[SubDetailUser] ([GuCode], [GSubDetailId])
SELECT [GuCode], [GSubDetailId] FROM User2DetailGroup U2D INNER JOIN tblSubDetailGroup AS SD ON U2D.GDetailID = SD.GDetailID";
                ExecuteCommand(comText);
            }
            // Returns only the sub-detail rows linked to the given user. GSubDetailID is the key
            // of the returned table, so two identical result rows would make the insert fail.
            comText = @"CREATE FUNCTION [dbo].[SubDetailGroup]
(
	@GuCode uniqueidentifier
)
RETURNS @Sdtl TABLE
(
	DetailId int NULL,
	SubDetailID INT,
	SubDetailName nvarchar(100),
	Description nvarchar(1000) NULL,
	Status char(1) NULL,
	SubDetailCode nvarchar(50) NULL,
	CostKindID int NULL,
	GDetailID uniqueidentifier NULL,
	GSubDetailID UNIQUEIDENTIFIER PRIMARY KEY
)
AS
BEGIN
	INSERT INTO @Sdtl (DetailId, SubDetailID, SubDetailName, Description, Status, SubDetailCode, CostKindID, GDetailID, GSubDetailID)
	SELECT DetailId, SubDetailID, SubDetailName, Description, Status, SubDetailCode, CostKindID, GDetailID, sdg.GSubDetailID
	From tblSubDetailGroup sdg INNER JOIN SubDetailUser udg
	ON sdg.GSubDetailID = udg.GSubDetailId
	WHERE udg.GuCode = @GuCode
RETURN;
END";
            ExecuteCommand(comText);
            // The new body adds DISTINCT. Duplicate link rows for the same user and sub-detail
            // produce identical joined rows, and DISTINCT collapses them into one before they
            // reach the keyed return table.
            comText = @"ALTER FUNCTION [dbo].[SubDetailGroup]
(
	@GuCode uniqueidentifier
)
RETURNS @Sdtl TABLE
(
	DetailId int NULL,
	SubDetailID INT,
	SubDetailName nvarchar(100),
	Description nvarchar(1000) NULL,
	Status char(1) NULL,
	SubDetailCode nvarchar(50) NULL,
	CostKindID int NULL,
	GDetailID uniqueidentifier NULL,
	GSubDetailID UNIQUEIDENTIFIER PRIMARY KEY
)
AS
BEGIN
	INSERT INTO @Sdtl (DetailId, SubDetailID, SubDetailName, Description, Status, SubDetailCode, CostKindID, GDetailID, GSubDetailID)
	SELECT DISTINCT DetailId, SubDetailID, SubDetailName, Description, Status, SubDetailCode, CostKindID, GDetailID, sdg.GSubDetailID
	From tblSubDetailGroup sdg INNER JOIN SubDetailUser udg
	ON sdg.GSubDetailID = udg.GSubDetailId
	WHERE udg.GuCode = @GuCode
RETURN;
END";
            ExecuteCommand(comText);
            // ROW_NUMBER restarts for each (GuCode, GDetailID) and is ordered by GID, so the row
            // with the lowest GID keeps RN 1 and stays. For example, three rows with the same pair
            // get RN 1, 2 and 3, and the rows numbered 2 and 3 are deleted. The unique index that
            // follows would fail to build if duplicates were left.
            comText = @";WITH CTE AS
(
    SELECT
        GID,
        ROW_NUMBER() OVER
        (
            PARTITION BY GuCode, GDetailID
            ORDER BY GID
        ) AS RN
    FROM dbo.User2DetailGroup
)
DELETE FROM CTE
WHERE RN > 1;";
            ExecuteCommand(comText);
            // After this index exists, a repeated (GuCode, GDetailID) insert is skipped rather
            // than raising an error.
            comText = @"CREATE UNIQUE NONCLUSTERED INDEX UX_User2DetailGroup_GuCode_GDetailID
ON dbo.User2DetailGroup (GuCode, GDetailID)
WITH (IGNORE_DUP_KEY = ON);";
            ExecuteCommand(comText);
            // Does the same cleanup on SubDetailUser and keeps the smallest SubDetailUserId in
            // uniqueidentifier sort order. Because duplicates are gone, the next unique index can
            // be created.
            comText = @";WITH CTE AS
(
    SELECT
        SubDetailUserId,
        ROW_NUMBER() OVER
        (
            PARTITION BY GuCode, GSubDetailId
            ORDER BY SubDetailUserId
        ) AS RN
    FROM dbo.SubDetailUser
)
DELETE FROM CTE
WHERE RN > 1;";
            ExecuteCommand(comText);
            comText = @"CREATE UNIQUE NONCLUSTERED INDEX UX_SubDetailUser_GuCode_GSubDetailId
ON dbo.SubDetailUser (GuCode, GSubDetailId)
WITH (IGNORE_DUP_KEY = ON);";
            ExecuteCommand(comText);
        }

        private void Alter_Cash()
        {
            // The columns must exist before the view rewrite, which selects and joins
            // GVakhTafzilId5 and GVakhTafzilId6.
            string comText = @"ALTER TABLE dbo.Cash ADD
	GVakhTafzilId5 uniqueidentifier NULL,
	GVakhTafzilId6 uniqueidentifier NULL";
            ExecuteCommand(comText);
            // Each detail id joins its own alias of tblSubDetailGroup through LEFT OUTER JOIN. A
            // null or unmatched id therefore gives null code and name columns instead of dropping
            // the cash row. The 4, 5 and 6 suffixes on the aliases follow the base, 5 and 6 id
            // columns.
            comText = @"ALTER VIEW [dbo].[View_Cash]
AS
SELECT Csh.CashID, Csh.GCashID, Csh.CashName, Csh.FirstPrice, Csh.CurrentPrice, Csh.GAccID, Cdcs.AccCode, CdDar.AccCode AS AccDarCode,
	Csh.GTafzilID, Csh.GTafzilID5, Csh.GTafzilID6, Csh.GCompanyID, Csh.GAccDarID, Csh.GDarTafzilID, Csh.GDarTafzilID5, Csh.GDarTafzilID6,
	Sdtl5.SubDetailCode AS TafzilCode5, Sdtl5.SubDetailName AS TafzilName5, Sdtl6.SubDetailCode AS TafzilCode6, Sdtl6.SubDetailName AS TafzilName6,
	SdtlDar4.SubDetailCode AS DarTafzilCode, SdtlDar4.SubDetailName AS DarTafzilName, SdtlDar5.SubDetailCode AS DarTafzilCode5,
	SdtlDar5.SubDetailName AS DarTafzilName5, SdtlDar6.SubDetailCode AS DarTafzilCode6, SdtlDar6.SubDetailName AS DarTafzilName6,
	CdDar.AccName AS AccDarName, Cdcs.AccName, Sdtl.SubDetailCode AS TafzilCode, Sdtl.SubDetailName AS TafzilName, Csh.GAccVakhId, Csh.GVakhTafzilId,
	Csh.GVakhTafzilId5, Csh.GVakhTafzilId6, dbo.tblCoding.AccCode AS AccVakhCode, dbo.tblCoding.AccName AS AccVakhName, VkhSdtl4.SubDetailCode AS VakhTafzilCode,
    VkhSdtl4.SubDetailName AS VakhTafzilName, VkhSdtl5.SubDetailCode AS VakhTafzilCode5, VkhSdtl5.SubDetailName AS VakhTafzilName5,
	VkhSdtl6.SubDetailCode AS VakhTafzilCode6, VkhSdtl6.SubDetailName AS VakhTafzilName6
FROM dbo.Cash AS Csh LEFT OUTER JOIN
    dbo.tblCoding ON Csh.GAccVakhId = dbo.tblCoding.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS VkhSdtl4 ON Csh.GVakhTafzilId = VkhSdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS VkhSdtl5 ON Csh.GVakhTafzilId5 = VkhSdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS VkhSdtl6 ON Csh.GVakhTafzilId6 = VkhSdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblCoding AS CdDar ON Csh.GAccDarID = CdDar.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl ON Csh.GTafzilID = Sdtl.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SdtlDar6 ON Csh.GDarTafzilID6 = SdtlDar6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON Csh.GTafzilID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SdtlDar4 ON Csh.GDarTafzilID = SdtlDar4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SdtlDar5 ON Csh.GDarTafzilID5 = SdtlDar5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON Csh.GTafzilID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblCoding AS Cdcs ON Csh.GAccID = Cdcs.GAccID ";
            ExecuteCommand(comText);
            // Creates GCashID with NEWID() and returns it as a single-row result set named
            // GCashID. SET NOCOUNT ON keeps row-count messages away from the caller reading that
            // result.
            comText = @"ALTER PROCEDURE [dbo].[usp_CashInsert]
(
	@CashName nvarchar(50),
	@FirstPrice decimal(18, 0),
	@CurrentPrice decimal(18, 0),
	@GAccID uniqueidentifier,
	@GTafzilID uniqueidentifier,
	@GTafzilID5 uniqueidentifier,
	@GTafzilID6 uniqueidentifier,
	@GAccDarID uniqueidentifier,
	@GDarTafzilID uniqueidentifier,
	@GDarTafzilID5 uniqueidentifier,
	@GDarTafzilID6 uniqueidentifier,
    @GAccVakhId uniqueidentifier,
    @GVakhTafzilId uniqueidentifier,
    @GVakhTafzilId6 uniqueidentifier,
    @GCompanyID uniqueidentifier,
    @GVakhTafzilId5 uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
Declare @GCashID uniqueidentifier
Set @GCashID = NEWID()
INSERT INTO [Cash] (
	[GCashID],
	[CashName],
	[FirstPrice],
	[CurrentPrice],
	[GAccID],
	[GTafzilID],
	[GTafzilID5],
	[GTafzilID6],
	[GAccDarID],
	[GDarTafzilID],
	[GDarTafzilID5],
	[GDarTafzilID6],
    [GAccVakhId],
    [GVakhTafzilId],
    [GVakhTafzilId6],
    [GCompanyID],
    [GVakhTafzilId5]
) VALUES (
	@GCashID,
	@CashName,
	@FirstPrice,
	@CurrentPrice,
	@GAccID,
	@GTafzilID,
	@GTafzilID5,
	@GTafzilID6,
	@GAccDarID,
	@GDarTafzilID,
	@GDarTafzilID5,
	@GDarTafzilID6,
    @GAccVakhId,
    @GVakhTafzilId,
    @GVakhTafzilId6,
    @GCompanyID,
    @GVakhTafzilId5
)
SELECT @GCashID AS GCashID";
            ExecuteCommand(comText);
            // Overwrites every listed column of the row that matches GCashID. If no row matches,
            // nothing changes and no error is raised. GCompanyID is not in the SET list, so it
            // keeps the value stored at insert.
            comText = @"ALTER PROCEDURE [dbo].[usp_CashUpdate]
(
	@GCashID uniqueidentifier,
	@CashName nvarchar(50),
	@FirstPrice decimal(18, 0),
	@CurrentPrice decimal(18, 0),
	@GAccID uniqueidentifier,
	@GTafzilID uniqueidentifier,
	@GTafzilID5 uniqueidentifier,
	@GTafzilID6 uniqueidentifier,
	@GAccDarID uniqueidentifier,
	@GDarTafzilID uniqueidentifier,
	@GDarTafzilID5 uniqueidentifier,
	@GDarTafzilID6 uniqueidentifier,
    @GAccVakhId uniqueidentifier,
    @GVakhTafzilId uniqueidentifier,
    @GVakhTafzilId6 uniqueidentifier,
    @GVakhTafzilId5 uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
UPDATE
	[Cash]
SET
	[CashName] = @CashName,
	[FirstPrice] = @FirstPrice,
	[CurrentPrice] = @CurrentPrice,
	[GAccID] = @GAccID,
	[GTafzilID] = @GTafzilID,
	[GTafzilID5] = @GTafzilID5,
	[GTafzilID6] = @GTafzilID6,
	[GAccDarID] = @GAccDarID,
	[GDarTafzilID] = @GDarTafzilID,
	[GDarTafzilID5] = @GDarTafzilID5,
	[GDarTafzilID6] = @GDarTafzilID6,
    [GAccVakhId] = @GAccVakhId,
    [GVakhTafzilId] = @GVakhTafzilId,
    [GVakhTafzilId6] = @GVakhTafzilId6,
    [GVakhTafzilId5] = @GVakhTafzilId5
WHERE
	[GCashID] = @GCashID";
            ExecuteCommand(comText);
        }

    }
}
