/*
 * Builds the database objects for sale order permissions and for a product buy/sale kardex report
 * by sending SQL text, one batch at a time, to ExecuteCommand. SaleOrderPermission lays down the
 * tables, then their defaults and foreign key, then seed rows, then the stored procedures that
 * insert, update, delete and read permissions and their status history. KardexBuySale creates a
 * placeholder procedure and then replaces it with the real report query. Order matters throughout:
 * tables must exist before constraints and seed rows, referenced rows before referencing ones, and
 * each CREATE before the ALTER that redefines it.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates five tables, adds their constraints, seeds the lookup data and defines the
        /// permission procedures. Each ExecuteCommand call takes one batch because CREATE PROCEDURE
        /// must be the first statement of its batch, so the procedures cannot be merged into one
        /// string.
        /// </summary>
        private void SaleOrderPermission()
        {
            // One row per status step of a permission: SaleOrderPermissionId points at the
            // permission and SaleOrderPermissionStatusCode at the step reached. The identity key
            // starts at 1 and rises by 1, and usp_SaleOrderPermissionDetailInsert hands that
            // generated value back to the caller.
            var cmd = @"CREATE TABLE [dbo].[SaleOrderPermissionDetail](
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

            ExecuteCommand(cmd);

            // Lookup of the permission workflow steps. Each code is tied to one StatusPermission
            // row through StatusPermissionId, which the foreign key added later enforces.
            cmd = @"CREATE TABLE [dbo].[SaleOrderPermissionStatus](
	[SaleOrderPermissionStatusCode] [int] NOT NULL,
	[SaleOrderPermissionStatusName] [nvarchar](50) NOT NULL,
	[StatusPermissionId] [int] NOT NULL,
 CONSTRAINT [PK_SaleOrderPermissionStatus] PRIMARY KEY CLUSTERED
(
	[SaleOrderPermissionStatusCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            ExecuteCommand(cmd);

            // Parent lookup for SaleOrderPermissionStatus.StatusPermissionId. It must be created
            // before the foreign key batch below can reference it.
            cmd = @"CREATE TABLE [dbo].[StatusPermission](
	[StatusPermissionId] [int] NOT NULL,
	[StatusPermissionTitle] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_StatusPermission] PRIMARY KEY CLUSTERED
(
	[StatusPermissionId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            ExecuteCommand(cmd);

            // Header row of a permission, keyed by a uniqueidentifier marked ROWGUIDCOL.
            // GSaleFactorMasterId and GSaleRequestMasterId are both nullable, so a permission may
            // link to a sale factor, a sale request, both or neither. The select procedures cope
            // with this through outer joins.
            cmd = @"CREATE TABLE [dbo].[SaleOrderPermission](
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

            ExecuteCommand(cmd);

            // Holds captions in five title columns. The seed batch below gives it one row only
            // when the table is empty.
            cmd = @"CREATE TABLE [dbo].[SaleOrderPermissionItem](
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

            ExecuteCommand(cmd);

            // Adds column defaults and the status foreign key in one batch once all tables exist.
            // The LastStatusCode default of 1 matches the first status code seeded below. It only
            // applies to inserts that omit the column, because usp_SaleOrderPermissionInsert
            // always passes @LastStatusCode. WITH CHECK makes SQL Server validate existing rows
            // when the key is added, and the CHECK CONSTRAINT line keeps it enforced.
            cmd = @"ALTER TABLE [dbo].[SaleOrderPermissionStatus] ADD  CONSTRAINT [DF_SaleOrderPermissionStatus_StatusPermissionId]  DEFAULT ((0)) FOR [StatusPermissionId]
ALTER TABLE [dbo].[SaleOrderPermission] ADD  CONSTRAINT [DF_SaleOrderPermission_SaleOrderPermissionId]  DEFAULT (newid()) FOR [SaleOrderPermissionId]
ALTER TABLE [dbo].[SaleOrderPermission] ADD  CONSTRAINT [DF_SaleOrderPermission_LastStatusCode]  DEFAULT ((1)) FOR [LastStatusCode]
ALTER TABLE [dbo].[SaleOrderPermissionStatus]  WITH CHECK ADD  CONSTRAINT [FK_SaleOrderPermissionStatus_StatusPermission] FOREIGN KEY([StatusPermissionId])
REFERENCES [dbo].[StatusPermission] ([StatusPermissionId])
ALTER TABLE [dbo].[SaleOrderPermissionStatus] CHECK CONSTRAINT [FK_SaleOrderPermissionStatus_StatusPermission]";

            ExecuteCommand(cmd);

            // Seeds the single row of Persian captions. The IF NOT EXISTS guard means a table that
            // already holds any row is left as it is.
            cmd = @"IF NOT EXISTS (SELECT TOP 1 1 FROM SaleOrderPermissionItem)
BEGIN
    INSERT INTO [SaleOrderPermissionItem] ([ItemTitle1], [ItemTitle2], [ItemTitle3], [ItemTitle4], [ItemTitle5])
    VALUES (N'مدل ماشین', N'نام ماشین', N'نام مالک', N'پلاک ماشین', N'توضیحات خروج')
END";

            ExecuteCommand(cmd);

            // Inserts the StatusPermission ids 0, 4, 5, 6 and 8 with Persian titles. It must run
            // before the next batch: the foreign key now in place rejects any
            // SaleOrderPermissionStatus row whose StatusPermissionId has no match here. These
            // inserts carry no existence guard, so they depend on the table not already holding
            // these ids.
            cmd = @"INSERT INTO [StatusPermission] ([StatusPermissionId], [StatusPermissionTitle]) VALUES (N'0', N'ثبت اولیه')
INSERT INTO [StatusPermission] ([StatusPermissionId], [StatusPermissionTitle]) VALUES (N'4', N'تائید')
INSERT INTO [StatusPermission] ([StatusPermissionId], [StatusPermissionTitle]) VALUES (N'5', N'ابطال')
INSERT INTO [StatusPermission] ([StatusPermissionId], [StatusPermissionTitle]) VALUES (N'6', N'حذف ابطال شده')
INSERT INTO [StatusPermission] ([StatusPermissionId], [StatusPermissionTitle]) VALUES (N'8', N'تصویب سند')";

            ExecuteCommand(cmd);

            // Seeds status codes 1 to 5 with Persian names, each mapped to a StatusPermission id.
            // For example, code 1 maps to 0, code 2 to 4 and code 5 to 8. The guard skips the
            // whole set if any status row already exists, so a partly filled table is not
            // completed.
            cmd = @"IF NOT EXISTS (SELECT TOP 1 1 FROM SaleOrderPermissionStatus)
BEGIN
	INSERT INTO SaleOrderPermissionStatus (SaleOrderPermissionStatusCode, SaleOrderPermissionStatusName, StatusPermissionId) VALUES (1, N'ثبت شده', 0)
	INSERT INTO SaleOrderPermissionStatus (SaleOrderPermissionStatusCode, SaleOrderPermissionStatusName, StatusPermissionId) VALUES (2, N'تائید', 4)
	INSERT INTO SaleOrderPermissionStatus (SaleOrderPermissionStatusCode, SaleOrderPermissionStatusName, StatusPermissionId) VALUES (3, N'تائید مدیر', 5)
	INSERT INTO SaleOrderPermissionStatus (SaleOrderPermissionStatusCode, SaleOrderPermissionStatusName, StatusPermissionId) VALUES (4, N'تائید انباردار', 6)
	INSERT INTO SaleOrderPermissionStatus (SaleOrderPermissionStatusCode, SaleOrderPermissionStatusName, StatusPermissionId) VALUES (5, N'خروج نگهبانی', 8)
END";

            ExecuteCommand(cmd);

            // Appends one status step for a permission. SCOPE_IDENTITY returns the identity
            // generated in this scope, so the caller gets the new SaleOrderPermissionDetailId even
            // if other sessions insert at the same time.
            cmd = @"CREATE PROCEDURE [dbo].[usp_SaleOrderPermissionDetailInsert]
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

            ExecuteCommand(cmd);

            // Returns the status history of one permission, ordered by status code rather than by
            // insertion. The inner join drops detail rows whose code is missing from
            // SaleOrderPermissionStatus. The left join on TUA_User keeps a row whose CreatedBy
            // matches no user, with CreatedByName null.
            cmd = @"CREATE PROCEDURE [dbo].[usp_SaleOrderPermissionDetailSelectAll]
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

            ExecuteCommand(cmd);

            // This ALTER carries the same body as the CREATE above, so the procedure ends with
            // that definition whichever batch takes effect.
            cmd = @"ALTER PROCEDURE [dbo].[usp_SaleOrderPermissionDetailSelectAll]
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

            ExecuteCommand(cmd);

            // Removes one status step by its identity id and leaves the permission header and
            // other steps untouched.
            cmd = @"CREATE PROCEDURE [dbo].[usp_SaleOrderPermissionDetailDelete]
(
	@SaleOrderPermissionDetailId int
)
AS
SET NOCOUNT ON
DELETE FROM
	[SaleOrderPermissionDetail]
WHERE
	[SaleOrderPermissionDetailId] = @SaleOrderPermissionDetailId";

            ExecuteCommand(cmd);

            // Generates the new key with NEWID() in the procedure rather than relying on the
            // column default, so the same value can be inserted and then returned by the final
            // SELECT. Every column is taken from a parameter, including LastStatusCode and the
            // audit columns, so callers must supply them all.
            cmd = @"CREATE PROCEDURE [dbo].[usp_SaleOrderPermissionInsert]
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

            ExecuteCommand(cmd);

            // Overwrites every column of the matching row, CreatedBy and CreatedDate included. A
            // caller that wants to keep the creation audit must send the stored values back
            // unchanged. An id that matches no row updates nothing and raises no error.
            cmd = @"CREATE PROCEDURE [dbo].[usp_SaleOrderPermissionUpdate]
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

            ExecuteCommand(cmd);

            // No key in this script links SaleOrderPermissionDetail to SaleOrderPermission, so
            // deleting a header here does not touch its detail rows.
            cmd = @"CREATE PROCEDURE [dbo].[usp_SaleOrderPermissionDelete]
(
	@SaleOrderPermissionId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[SaleOrderPermission]
WHERE
	[SaleOrderPermissionId] = @SaleOrderPermissionId";

            ExecuteCommand(cmd);

            // Reads one permission with display columns: factor and request numbers, the name of
            // the last status, and the creator and last updater names. Every join is a LEFT OUTER
            // JOIN, so the header row is returned even when a linked row is absent, with those
            // columns null.
            cmd = @"CREATE PROCEDURE [dbo].[usp_SaleOrderPermissionSelect]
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

            ExecuteCommand(cmd);

            // Final definition of the single-row select. It adds SaleFactorBranchName and
            // SaleRequestBranchName through Branches joins hung off the factor and request joins.
            // When a permission has no factor, Sfm.GBranchID is null and SaleFactorBranchName is
            // null too.
            cmd = @"ALTER PROCEDURE [dbo].[usp_SaleOrderPermissionSelect]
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

            ExecuteCommand(cmd);

            // First form of the list query, with no parameter and no filter. The ALTER below
            // replaces it.
            cmd = @"CREATE PROCEDURE [dbo].[usp_SaleOrderPermissionSelectAll]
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

            ExecuteCommand(cmd);

            // Final list definition. It returns only permissions whose creator appears in
            // TUA_ChildUser under ParentGuCode = @GuCode with CanView = 1. A user's own
            // permissions are listed only if TUA_ChildUser holds such a row for that user under
            // their own code. Adding the @GuCode parameter here changes the signature, so callers
            // of the earlier parameterless form must now pass it.
            cmd = @"ALTER PROCEDURE [dbo].[usp_SaleOrderPermissionSelectAll]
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

            ExecuteCommand(cmd);
        }
        /// <summary>
        /// Sets up usp_KardexBuySale in two batches. First a stub is created so the name exists,
        /// then ALTER installs the real body with its parameters.
        /// </summary>
        private void KardexBuySale()
        {
            // The stub body only needs to be a valid procedure. The ALTER that follows replaces it
            // completely.
            string cmd = @"CREATE PROC usp_KardexBuySale
                                AS
                                SELECT 1 AS ID";
            ExecuteCommand(cmd);

            // Unions receipt rows (OperKind 1, from View_ReceiptStockItem and tblReceiptStock)
            // with sale factor rows (OperKind 2, from SaleFactorDetail and SaleFactorMaster) for
            // one product in a date range, giving them Persian column headers. The line amount is
            // Quantityv1 * UnitPrice - Discount + OtherCost; for example 3 × 100 - 20 + 5 = 285.
            // On sale rows, Discount is Discount + Discount_Koli, such as 10 + 5 = 15. The dates
            // are char(10) text, so BETWEEN compares strings and keeps date order only for a
            // fixed-width, year-first format. Rows are sorted by date, then OperKind, so on the
            // same date receipts come before sales.
            cmd = @"ALTER PROCEDURE usp_KardexBuySale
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
            ExecuteCommand(cmd);
        }
    }
}
