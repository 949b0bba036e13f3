/*
 * Brings a SQL Server database up to the schema that sale-order exit permits and an item
 * purchase/sale report need, by sending one SQL batch after another through ExecuteCommand.
 * SaleOrderPermission works strictly in order: it creates five tables, then adds defaults and a
 * foreign key, then seeds lookup rows parents first, and finally creates or alters the stored
 * procedures that read and write permits and their status history. KardexBuySale installs one
 * report procedure by creating a stub and then altering it. The two methods share no state; each
 * builds its SQL in a local string and reuses that string for every batch.
 */
using System;
using System.Linq;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
 
        /// <summary>
        /// Creates the permit schema and its procedures in a fixed order. The foreign key needs
        /// both tables it joins. Status rows need their StatusPermission parents. The ALTER
        /// statements need the procedures they replace. Each step is a separate ExecuteCommand
        /// call, so each statement runs as its own batch, and CREATE PROCEDURE must be the first
        /// statement in its batch.
        /// </summary>
        private void SaleOrderPermission()
        {
            // Holds the status history, one row per status change of a permit.
            // SaleOrderPermissionId links each row to its permit header only by value; no foreign
            // key is declared. CreatedDate is stored as text of up to 10 characters, not as a date
            // type.
            String query = @"CREATE TABLE [dbo].[SaleOrderPermissionDetail](
	[SaleOrderPermissionDetailId] [int] IDENTITY(1,1) NOT NULL,
	[SaleOrderPermissionId] [uniqueidentifier] NOT NULL,
	[SaleOrderPermissionStatusCode] [int] NOT NULL,
	[CreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [nvarchar](10) NOT NULL,
 CONSTRAINT [PK_SaleOrderPermissionDetail] PRIMARY KEY CLUSTERED 
(
	[SaleOrderPermissionDetailId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(query);
            // Lookup of permit status codes. Each code points to a StatusPermission row through
            // StatusPermissionId; the foreign key for that link is added in a later batch.
            query = @"CREATE TABLE [dbo].[SaleOrderPermissionStatus](
	[SaleOrderPermissionStatusCode] [int] NOT NULL,
	[SaleOrderPermissionStatusName] [nvarchar](50) NOT NULL,
	[StatusPermissionId] [int] NOT NULL,
 CONSTRAINT [PK_SaleOrderPermissionStatus] PRIMARY KEY CLUSTERED 
(
	[SaleOrderPermissionStatusCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(query);
            // Parent lookup for SaleOrderPermissionStatus.StatusPermissionId. Its keys are set
            // explicitly and are not IDENTITY values, so the seed rows below choose them.
            query = @"CREATE TABLE [dbo].[StatusPermission](
	[StatusPermissionId] [int] NOT NULL,
	[StatusPermissionTitle] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_StatusPermission] PRIMARY KEY CLUSTERED 
(
	[StatusPermissionId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(query);
            // Permit header. Dates and time are fixed-width text (10 and 5 characters). Both links
            // to a sale factor and to a sale request may be NULL. LastStatusCode holds the current
            // status; the dated trail of status changes lives in SaleOrderPermissionDetail.
            query = @"CREATE TABLE [dbo].[SaleOrderPermission](
	[SaleOrderPermissionId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[SaleOrderPermissionNo] [nvarchar](10) NOT NULL,
	[AtfNo] [nvarchar](10) NOT NULL,
	[RegisterDate] [nvarchar](10) NOT NULL,
	[PermissionDate] [nvarchar](10) NOT NULL,
	[PermissionTime] [nvarchar](5) NOT NULL,
	[GSaleFactorMasterId] [uniqueidentifier] NULL,
	[GSaleRequestMasterId] [uniqueidentifier] NULL,
	[ItemDesc1] [nvarchar](500) NULL,
	[ItemDesc2] [nvarchar](500) NULL,
	[ItemDesc3] [nvarchar](500) NULL,
	[ItemDesc4] [nvarchar](500) NULL,
	[ItemDesc5] [nvarchar](500) NULL,
	[LastStatusCode] [int] NOT NULL,
	[CreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [nvarchar](10) NOT NULL,
	[LastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_SaleOrderPermission] PRIMARY KEY CLUSTERED 
(
	[SaleOrderPermissionId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(query);

            // Holds five optional titles in one row. The seed step below fills that row.
            query = @"CREATE TABLE [dbo].[SaleOrderPermissionItem](
	[SaleOrderPermissionItemId] [int] IDENTITY(1,1) NOT NULL,
	[ItemTitle1] [nvarchar](50) NULL,
	[ItemTitle2] [nvarchar](50) NULL,
	[ItemTitle3] [nvarchar](50) NULL,
	[ItemTitle4] [nvarchar](50) NULL,
	[ItemTitle5] [nvarchar](50) NULL,
 CONSTRAINT [PK_SaleOrderPermissionItem] PRIMARY KEY CLUSTERED 
(
	[SaleOrderPermissionItemId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(query);
            // Adds the defaults and the foreign key after all tables exist, so the order of the
            // CREATE TABLE steps does not matter. The default StatusPermissionId 0 and the default
            // LastStatusCode 1 match rows seeded below. WITH CHECK validates the rows already
            // present, which is none at this point, and CHECK CONSTRAINT keeps the key enforced.
            query = @"ALTER TABLE [dbo].[SaleOrderPermissionStatus] ADD  CONSTRAINT [DF_SaleOrderPermissionStatus_StatusPermissionId]  DEFAULT ((0)) FOR [StatusPermissionId]
ALTER TABLE [dbo].[SaleOrderPermission] ADD  CONSTRAINT [DF_SaleOrderPermission_SaleOrderPermissionId]  DEFAULT (newid()) FOR [SaleOrderPermissionId]
ALTER TABLE [dbo].[SaleOrderPermission] ADD  CONSTRAINT [DF_SaleOrderPermission_LastStatusCode]  DEFAULT ((1)) FOR [LastStatusCode]
ALTER TABLE [dbo].[SaleOrderPermissionStatus]  WITH CHECK ADD  CONSTRAINT [FK_SaleOrderPermissionStatus_StatusPermission] FOREIGN KEY([StatusPermissionId])
REFERENCES [dbo].[StatusPermission] ([StatusPermissionId])
ALTER TABLE [dbo].[SaleOrderPermissionStatus] CHECK CONSTRAINT [FK_SaleOrderPermissionStatus_StatusPermission]";
            this.ExecuteCommand(query);

            // The IF NOT EXISTS guard inserts the single title row only when the table is empty,
            // so running this step again leaves one row, not two.
            query = @"IF NOT EXISTS (SELECT TOP 1 1 FROM SaleOrderPermissionItem)
BEGIN
    INSERT INTO [SaleOrderPermissionItem] ([ItemTitle1], [ItemTitle2], [ItemTitle3], [ItemTitle4], [ItemTitle5])
    VALUES (N'مدل ماشین', N'نام ماشین', N'نام مالک', N'پلاک ماشین', N'توضیحات خروج')
END";
            this.ExecuteCommand(query);

            // Seeds StatusPermission rows 0, 4, 5, 6 and 8. The text values such as N'4' convert
            // implicitly to the int key. These rows must exist before the status inserts below,
            // because each status row's StatusPermissionId must match one of them.
            query = @"INSERT INTO [StatusPermission] ([StatusPermissionId], [StatusPermissionTitle]) VALUES (N'0', N'ثبت اولیه')
INSERT INTO [StatusPermission] ([StatusPermissionId], [StatusPermissionTitle]) VALUES (N'4', N'تائید')
INSERT INTO [StatusPermission] ([StatusPermissionId], [StatusPermissionTitle]) VALUES (N'5', N'ابطال')
INSERT INTO [StatusPermission] ([StatusPermissionId], [StatusPermissionTitle]) VALUES (N'6', N'حذف ابطال شده')
INSERT INTO [StatusPermission] ([StatusPermissionId], [StatusPermissionTitle]) VALUES (N'8', N'تصویب سند')";
            this.ExecuteCommand(query);

            // Seeds status codes 1 to 5 once, guarded by an emptiness check. Each row references a
            // StatusPermission id seeded just above. For example, code 2 uses id 4, and code 5
            // uses id 8; a value outside {0, 4, 5, 6, 8} would fail the foreign key.
            query = @"IF NOT EXISTS (SELECT TOP 1 1 FROM SaleOrderPermissionStatus)
BEGIN
	INSERT INTO SaleOrderPermissionStatus (SaleOrderPermissionStatusCode, SaleOrderPermissionStatusName, StatusPermissionId) VALUES (1, N'ثبت شده', 0)
	INSERT INTO SaleOrderPermissionStatus (SaleOrderPermissionStatusCode, SaleOrderPermissionStatusName, StatusPermissionId) VALUES (2, N'تائید', 4)
	INSERT INTO SaleOrderPermissionStatus (SaleOrderPermissionStatusCode, SaleOrderPermissionStatusName, StatusPermissionId) VALUES (3, N'تائید مدیر', 5)
	INSERT INTO SaleOrderPermissionStatus (SaleOrderPermissionStatusCode, SaleOrderPermissionStatusName, StatusPermissionId) VALUES (4, N'تائید انباردار', 6)
	INSERT INTO SaleOrderPermissionStatus (SaleOrderPermissionStatusCode, SaleOrderPermissionStatusName, StatusPermissionId) VALUES (5, N'خروج نگهبانی', 8)
END";
            this.ExecuteCommand(query);

            // Appends one history row and returns its new key from SCOPE_IDENTITY().
            // SCOPE_IDENTITY() comes back as numeric(38,0), so a caller reading the value gets a
            // decimal. SET NOCOUNT ON stops the row-count message, so the SELECT is the only
            // result the caller reads.
            query = @"CREATE PROCEDURE [dbo].[usp_SaleOrderPermissionDetailInsert]
(
	@SaleOrderPermissionId uniqueidentifier,
	@SaleOrderPermissionStatusCode int,
	@CreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10)
)
AS
SET NOCOUNT ON
INSERT INTO [SaleOrderPermissionDetail] (
	[SaleOrderPermissionId],
	[SaleOrderPermissionStatusCode],
	[CreatedBy],
	[CreatedDate]
) VALUES (
	@SaleOrderPermissionId,
	@SaleOrderPermissionStatusCode,
	@CreatedBy,
	@CreatedDate
)
SELECT SCOPE_IDENTITY() AS SaleOrderPermissionDetailId"; 
            this.ExecuteCommand(query);

            // Returns one permit's history with the status name and the creator's user name. The
            // INNER JOIN on status drops any row whose code has no status row. The LEFT JOIN on
            // TUA_User keeps a row whose creator is missing and returns a NULL CreatedByName for
            // it. Rows are ordered by status code, not by insertion order or date.
            query = @"CREATE PROCEDURE [dbo].[usp_SaleOrderPermissionDetailSelectAll]
(
	@SaleOrderPermissionId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.SaleOrderPermissionDetail.SaleOrderPermissionDetailId, dbo.SaleOrderPermissionDetail.SaleOrderPermissionId, dbo.SaleOrderPermissionDetail.SaleOrderPermissionStatusCode,
       dbo.SaleOrderPermissionStatus.SaleOrderPermissionStatusName, dbo.SaleOrderPermissionDetail.CreatedBy, dbo.TUA_User.uName AS CreatedByName, dbo.SaleOrderPermissionDetail.CreatedDate
FROM   dbo.SaleOrderPermissionDetail INNER JOIN dbo.SaleOrderPermissionStatus ON dbo.SaleOrderPermissionDetail.SaleOrderPermissionStatusCode = dbo.SaleOrderPermissionStatus.SaleOrderPermissionStatusCode LEFT OUTER JOIN
       dbo.TUA_User ON dbo.SaleOrderPermissionDetail.CreatedBy = dbo.TUA_User.GuCode
WHERE  dbo.SaleOrderPermissionDetail.SaleOrderPermissionId = @SaleOrderPermissionId
ORDER BY dbo.SaleOrderPermissionDetail.SaleOrderPermissionStatusCode";            

            this.ExecuteCommand(query);
            // ALTER replaces whatever body the procedure has, so this text is the definition in
            // force after this step. It repeats the CREATE body above.
            query = @"ALTER PROCEDURE [dbo].[usp_SaleOrderPermissionDetailSelectAll]
(
	@SaleOrderPermissionId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.SaleOrderPermissionDetail.SaleOrderPermissionDetailId, dbo.SaleOrderPermissionDetail.SaleOrderPermissionId, dbo.SaleOrderPermissionDetail.SaleOrderPermissionStatusCode,
       dbo.SaleOrderPermissionStatus.SaleOrderPermissionStatusName, dbo.SaleOrderPermissionDetail.CreatedBy, dbo.TUA_User.uName AS CreatedByName, dbo.SaleOrderPermissionDetail.CreatedDate
FROM   dbo.SaleOrderPermissionDetail INNER JOIN dbo.SaleOrderPermissionStatus ON dbo.SaleOrderPermissionDetail.SaleOrderPermissionStatusCode = dbo.SaleOrderPermissionStatus.SaleOrderPermissionStatusCode LEFT OUTER JOIN
       dbo.TUA_User ON dbo.SaleOrderPermissionDetail.CreatedBy = dbo.TUA_User.GuCode
WHERE  dbo.SaleOrderPermissionDetail.SaleOrderPermissionId = @SaleOrderPermissionId
ORDER BY dbo.SaleOrderPermissionDetail.SaleOrderPermissionStatusCode";

            this.ExecuteCommand(query);
            // Removes a single history row by its identity key. The permit header and any other
            // history rows stay in place.
            query = @"CREATE PROCEDURE [dbo].[usp_SaleOrderPermissionDetailDelete]
(
	@SaleOrderPermissionDetailId int
)
AS
SET NOCOUNT ON
DELETE FROM
	[SaleOrderPermissionDetail]
WHERE
	[SaleOrderPermissionDetailId] = @SaleOrderPermissionDetailId";
            this.ExecuteCommand(query);

            // Generates the new key with NEWID() itself instead of relying on the column default,
            // so it can return that key in the final SELECT. Every column is taken from a
            // parameter, so LastStatusCode gets its default of 1 only if a caller leaves the
            // column out of an INSERT of its own, never through this procedure.
            query = @"CREATE PROCEDURE [dbo].[usp_SaleOrderPermissionInsert]
(
	@SaleOrderPermissionNo nvarchar(10),
	@AtfNo nvarchar(10),
	@RegisterDate nvarchar(10),
	@PermissionDate nvarchar(10),
	@PermissionTime nvarchar(5),
	@GSaleFactorMasterId uniqueidentifier,
	@GSaleRequestMasterId uniqueidentifier,
	@ItemDesc1 nvarchar(500),
	@ItemDesc2 nvarchar(500),
	@ItemDesc3 nvarchar(500),
	@ItemDesc4 nvarchar(500),
	@ItemDesc5 nvarchar(500),
	@LastStatusCode int,
	@CreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@LastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10)
)
AS
SET NOCOUNT ON
DECLARE @SaleOrderPermissionId uniqueidentifier
SET @SaleOrderPermissionId = NEWID()
INSERT INTO [SaleOrderPermission] (
	[SaleOrderPermissionId],
	[SaleOrderPermissionNo],
	[AtfNo],
	[RegisterDate],
	[PermissionDate],
	[PermissionTime],
	[GSaleFactorMasterId],
	[GSaleRequestMasterId],
	[ItemDesc1],
	[ItemDesc2],
	[ItemDesc3],
	[ItemDesc4],
	[ItemDesc5],
	[LastStatusCode],
	[CreatedBy],
	[CreatedDate],
	[LastUpdatedBy],
	[LastUpdatedDate]
) VALUES (
	@SaleOrderPermissionId,
	@SaleOrderPermissionNo,
	@AtfNo,
	@RegisterDate,
	@PermissionDate,
	@PermissionTime,
	@GSaleFactorMasterId,
	@GSaleRequestMasterId,
	@ItemDesc1,
	@ItemDesc2,
	@ItemDesc3,
	@ItemDesc4,
	@ItemDesc5,
	@LastStatusCode,
	@CreatedBy,
	@CreatedDate,
	@LastUpdatedBy,
	@LastUpdatedDate
)
SELECT @SaleOrderPermissionId AS SaleOrderPermissionId";
            this.ExecuteCommand(query);

            // Overwrites every column of the matching header, CreatedBy and CreatedDate included.
            // A caller must therefore pass the current values of any fields it does not mean to
            // change, because a NULL parameter clears a nullable column. An unknown id updates
            // zero rows and raises no error.
            query = @"CREATE PROCEDURE [dbo].[usp_SaleOrderPermissionUpdate]
(
	@SaleOrderPermissionId uniqueidentifier,
	@SaleOrderPermissionNo nvarchar(10),
	@AtfNo nvarchar(10),
	@RegisterDate nvarchar(10),
	@PermissionDate nvarchar(10),
	@PermissionTime nvarchar(5),
	@GSaleFactorMasterId uniqueidentifier,
	@GSaleRequestMasterId uniqueidentifier,
	@ItemDesc1 nvarchar(500),
	@ItemDesc2 nvarchar(500),
	@ItemDesc3 nvarchar(500),
	@ItemDesc4 nvarchar(500),
	@ItemDesc5 nvarchar(500),
	@LastStatusCode int,
	@CreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@LastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10)
)
AS
SET NOCOUNT ON
UPDATE
	[SaleOrderPermission]
SET
	[SaleOrderPermissionNo] = @SaleOrderPermissionNo,
	[AtfNo] = @AtfNo,
	[RegisterDate] = @RegisterDate,
	[PermissionDate] = @PermissionDate,
	[PermissionTime] = @PermissionTime,
	[GSaleFactorMasterId] = @GSaleFactorMasterId,
	[GSaleRequestMasterId] = @GSaleRequestMasterId,
	[ItemDesc1] = @ItemDesc1,
	[ItemDesc2] = @ItemDesc2,
	[ItemDesc3] = @ItemDesc3,
	[ItemDesc4] = @ItemDesc4,
	[ItemDesc5] = @ItemDesc5,
	[LastStatusCode] = @LastStatusCode,
	[CreatedBy] = @CreatedBy,
	[CreatedDate] = @CreatedDate,
	[LastUpdatedBy] = @LastUpdatedBy,
	[LastUpdatedDate] = @LastUpdatedDate
WHERE
	[SaleOrderPermissionId] = @SaleOrderPermissionId";
            this.ExecuteCommand(query);

            // Deletes only the header row. The procedure itself does not touch the
            // SaleOrderPermissionDetail rows that carry the same id.
            query = @"CREATE PROCEDURE [dbo].[usp_SaleOrderPermissionDelete]
(
	@SaleOrderPermissionId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[SaleOrderPermission]
WHERE
	[SaleOrderPermissionId] = @SaleOrderPermissionId";
            this.ExecuteCommand(query);

            // Reads one permit with display fields added: the sale factor number, the sale request
            // number, the status name, and the creator and updater names. Every join is LEFT
            // OUTER, so the permit is returned even when a link is NULL or points nowhere; the
            // matching display column is then NULL.
            query = @"CREATE PROCEDURE [dbo].[usp_SaleOrderPermissionSelect]
(
	@SaleOrderPermissionId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  Sop.SaleOrderPermissionId, Sop.SaleOrderPermissionNo, Sop.AtfNo, Sop.RegisterDate, Sop.PermissionDate, Sop.PermissionTime, Sop.GSaleFactorMasterId, Sop.GSaleRequestMasterId, Sop.ItemDesc1, Sop.ItemDesc2,
    Sop.ItemDesc3, Sop.ItemDesc4, Sop.ItemDesc5, Sop.LastStatusCode, Sop.CreatedBy, Sop.CreatedDate, Sop.LastUpdatedBy, Sop.LastUpdatedDate, Sfm.SaleFactorNo, srm.SaleRequestNo,
    Sops.SaleOrderPermissionStatusName AS LastStatusName, Cr.uName AS CreatedByName, Lu.uName AS LastUpdatedByName
FROM    dbo.SaleOrderPermission AS Sop LEFT OUTER JOIN
    dbo.SaleFactorMaster AS Sfm ON Sop.GSaleFactorMasterId = Sfm.GSaleFactorMasterID LEFT OUTER JOIN
    dbo.SaleRequestMaster AS srm ON Sop.GSaleRequestMasterId = srm.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.SaleOrderPermissionStatus AS Sops ON Sop.LastStatusCode = Sops.SaleOrderPermissionStatusCode LEFT OUTER JOIN
    dbo.TUA_User AS Cr ON Sop.CreatedBy = Cr.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Lu ON Sop.LastUpdatedBy = Lu.GuCode
WHERE Sop.SaleOrderPermissionId = @SaleOrderPermissionId";
            this.ExecuteCommand(query);

            // Replaces the single-permit read with the same joins plus two branch names.
            // SaleFactorBranchName comes from the factor's branch and SaleRequestBranchName from
            // the request's branch. Each is NULL when its parent link or branch row is absent.
            query = @"ALTER PROCEDURE [dbo].[usp_SaleOrderPermissionSelect]
(
	@SaleOrderPermissionId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  Sop.SaleOrderPermissionId, Sop.SaleOrderPermissionNo, Sop.AtfNo, Sop.RegisterDate, Sop.PermissionDate, Sop.PermissionTime, Sop.GSaleFactorMasterId,
	Sop.GSaleRequestMasterId, Sop.ItemDesc1, Sop.ItemDesc2, Sop.ItemDesc3, Sop.ItemDesc4, Sop.ItemDesc5, Sop.LastStatusCode, Sop.CreatedBy, Sop.CreatedDate,
	Sop.LastUpdatedBy, Sop.LastUpdatedDate, Sfm.SaleFactorNo, srm.SaleRequestNo, Sops.SaleOrderPermissionStatusName AS LastStatusName, Cr.uName AS CreatedByName,
	Lu.uName AS LastUpdatedByName, SBr.BranchName AS SaleFactorBranchName, Rbr.BranchName AS SaleRequestBranchName
FROM    dbo.SaleOrderPermission AS Sop LEFT OUTER JOIN
    dbo.SaleFactorMaster AS Sfm ON Sop.GSaleFactorMasterId = Sfm.GSaleFactorMasterID LEFT OUTER JOIN
    dbo.Branches AS SBr ON SBr.GBranchId = Sfm.GBranchID LEFT OUTER JOIN
    dbo.SaleRequestMaster AS srm ON Sop.GSaleRequestMasterId = srm.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.Branches AS Rbr ON Rbr.GBranchId = srm.GBranchId LEFT OUTER JOIN
    dbo.SaleOrderPermissionStatus AS Sops ON Sop.LastStatusCode = Sops.SaleOrderPermissionStatusCode LEFT OUTER JOIN
    dbo.TUA_User AS Cr ON Sop.CreatedBy = Cr.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Lu ON Sop.LastUpdatedBy = Lu.GuCode
WHERE Sop.SaleOrderPermissionId = @SaleOrderPermissionId";
            this.ExecuteCommand(query);

            // First version takes no parameter and lists every permit. The ALTER below adds a
            // parameter, so a caller must match the definition that is current.
            query = @"CREATE PROCEDURE [dbo].[usp_SaleOrderPermissionSelectAll]
AS
SET NOCOUNT ON
SELECT  Sop.SaleOrderPermissionId, Sop.SaleOrderPermissionNo, Sop.AtfNo, Sop.RegisterDate, Sop.PermissionDate, Sop.PermissionTime, Sop.GSaleFactorMasterId, Sop.GSaleRequestMasterId, Sop.ItemDesc1, Sop.ItemDesc2,
    Sop.ItemDesc3, Sop.ItemDesc4, Sop.ItemDesc5, Sop.LastStatusCode, Sop.CreatedBy, Sop.CreatedDate, Sop.LastUpdatedBy, Sop.LastUpdatedDate, Sfm.SaleFactorNo, srm.SaleRequestNo,
    Sops.SaleOrderPermissionStatusName AS LastStatusName, Cr.uName AS CreatedByName, Lu.uName AS LastUpdatedByName
FROM    dbo.SaleOrderPermission AS Sop LEFT OUTER JOIN
    dbo.SaleFactorMaster AS Sfm ON Sop.GSaleFactorMasterId = Sfm.GSaleFactorMasterID LEFT OUTER JOIN
    dbo.SaleRequestMaster AS srm ON Sop.GSaleRequestMasterId = srm.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.SaleOrderPermissionStatus AS Sops ON Sop.LastStatusCode = Sops.SaleOrderPermissionStatusCode LEFT OUTER JOIN
    dbo.TUA_User AS Cr ON Sop.CreatedBy = Cr.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Lu ON Sop.LastUpdatedBy = Lu.GuCode";
            this.ExecuteCommand(query);

            // Lists only permits whose CreatedBy appears in TUA_ChildUser under ParentGuCode =
            // @GuCode with CanView = 1. For example, if user P has child rows for A (CanView 1)
            // and B (CanView 0), only A's permits are returned. P's own permits appear only if a
            // row links P to itself.
            query = @"ALTER PROCEDURE [dbo].[usp_SaleOrderPermissionSelectAll]
(
    @GuCode uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  Sop.SaleOrderPermissionId, Sop.SaleOrderPermissionNo, Sop.AtfNo, Sop.RegisterDate, Sop.PermissionDate, Sop.PermissionTime, Sop.GSaleFactorMasterId,
	Sop.GSaleRequestMasterId, Sop.ItemDesc1, Sop.ItemDesc2, Sop.ItemDesc3, Sop.ItemDesc4, Sop.ItemDesc5, Sop.LastStatusCode, Sop.CreatedBy, Sop.CreatedDate,
	Sop.LastUpdatedBy, Sop.LastUpdatedDate, Sfm.SaleFactorNo, srm.SaleRequestNo, Sops.SaleOrderPermissionStatusName AS LastStatusName, Cr.uName AS CreatedByName,
	Lu.uName AS LastUpdatedByName, SBr.BranchName AS SaleFactorBranchName, Rbr.BranchName AS SaleRequestBranchName
FROM    dbo.SaleOrderPermission AS Sop LEFT OUTER JOIN
    dbo.SaleFactorMaster AS Sfm ON Sop.GSaleFactorMasterId = Sfm.GSaleFactorMasterID LEFT OUTER JOIN
    dbo.Branches AS SBr ON SBr.GBranchId = Sfm.GBranchID LEFT OUTER JOIN
    dbo.SaleRequestMaster AS srm ON Sop.GSaleRequestMasterId = srm.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.Branches AS Rbr ON Rbr.GBranchId = srm.GBranchId LEFT OUTER JOIN
    dbo.SaleOrderPermissionStatus AS Sops ON Sop.LastStatusCode = Sops.SaleOrderPermissionStatusCode LEFT OUTER JOIN
    dbo.TUA_User AS Cr ON Sop.CreatedBy = Cr.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Lu ON Sop.LastUpdatedBy = Lu.GuCode
WHERE Sop.CreatedBy IN (SELECT GuCode FROM dbo.TUA_ChildUser WHERE ParentGuCode = @GuCode AND CanView = 1)";
            this.ExecuteCommand(query);
        }

        /// <summary>
        /// Installs the usp_KardexBuySale report procedure in two steps: a stub, then the real
        /// body.
        /// </summary>
        private void KardexBuySale()
        {
            // ALTER PROCEDURE fails when the procedure does not exist, so this stub gives the
            // ALTER below an object to replace.
            String query = @"CREATE PROC usp_KardexBuySale
                                AS
                                SELECT 1 AS ID";
            this.ExecuteCommand(query);
            // Merges purchase receipts (OperKind 1) and sale factors (OperKind 2) for one item
            // within a date range, then computes the amount columns. Dates are compared as text
            // with BETWEEN, so the range is correct only when every stored date uses the same
            // fixed-width, year-first layout as @FromDate and @ToDate. Amount is Quantityv1 *
            // UnitPrice, and the total subtracts Discount and adds OtherCost. For example, 3 × 100
            // = 300 and 300 − 20 + 5 = 285. A NULL in any operand makes the total NULL. On the
            // sale side, Discount is the line discount plus Discount_Koli. Sorting by OperDate and
            // then OperKind puts a day's purchases before that day's sales.
            query = @"ALTER PROCEDURE usp_KardexBuySale
	                            @GKalaID uniqueidentifier,
	                            @FromDate char(10),
	                            @ToDate char(10)
                            AS
                            BEGIN
	                            -- SET NOCOUNT ON added to prevent extra result sets from
	                            -- interfering with SELECT statements.
	                            SET NOCOUNT ON;
                            Select Case When OperKind = 1 Then N'خرید' else N'فروش' End AS [عملیات], OperKind,
                            GOperID, OperNo AS [شماره] , AtfNo AS [عطف], OperDate AS [تاریخ], Quantityv1 AS [مقدار], UnitPrice AS [فی],
                            Quantityv1 * UnitPrice AS [مبلغ] , Discount AS [تخفیف], OtherCost AS [سایر اضافات] , Quantityv1 * UnitPrice - Discount + OtherCost AS [مبلغ کل]
                            From (
                            Select 1 AS OperKind, r.GReceiptStockID AS GOperID, r.ReceiptStockNo AS OperNo, r.AtfNo AS AtfNo,
                            r.ReceiptStockDate AS OperDate, ritem.Quantityv1 AS Quantityv1, ritem.UnitPrice AS UnitPrice, ritem.OtherCost, ritem.DiscountPrice AS Discount,
                            ritem.GKalaID, ritem.KalaNo, ritem.KalaName
                            From View_ReceiptStockItem ritem Inner Join tblReceiptStock r On ritem.GReceiptStockID = r.GReceiptStockID
                            Where GKalaID = @GKalaID And ReceiptStockDate Between @FromDate And @ToDate
                            Union All
                            Select 2 AS OperKind , s.GSaleFactorMasterID AS GOperID, s.SaleFactorNo AS OperNo, s.AtfNo AS AtfNo,
                            s.SaleFactorDate AS OperDate, sitem.Quantity AS Quantityv1, sitem.UnitPrice AS UnitPrice, sitem.OtherCost, sitem.Discount + sitem.Discount_Koli AS Discount ,
                            sitem.GKalaID, Kala.KalaNo, Kala.KalaName
                            From SaleFactorDetail sitem Inner Join SaleFactorMaster s On sitem.GSaleFactorMasterID = s.GSaleFactorMasterID
                            INNER JOIN dbo.View_KalaService AS Kala ON sitem.GKalaID = Kala.GKalaID
                            Where sitem.GKalaID = @GKalaID And SaleFactorDate Between @FromDate And @ToDate) t1 Order By OperDate, OperKind, OperNo
                            END ";
            // Runs the ALTER; after it, the stub body has been replaced by the report query.
            this.ExecuteCommand(query);
        }
    }
}
