/*
 * Creates the SQL Server schema for linking people to brokers, linking items to brokers, and
 * BrokerPoorsant headers with their per-item detail rows, along with the view and stored
 * procedures that read and write them. Each method puts one T-SQL batch at a time into q and
 * passes it to ExecuteCommand, so that a table exists before the constraints that point at it.
 * PersonToBroker() has to run before the other two methods, because both BrokerPoorsant and
 * KalaToBroker get foreign keys to the PersonToBroker table, and the BrokerPoorsant select
 * procedures join View_PersonToBroker. Each insert procedure makes its own id with NEWID() and
 * returns an id as a one-row result.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Builds the header table and detail table first, then their defaults and foreign keys,
        /// then the CRUD procedures. The foreign key to PersonToBroker needs that table to exist
        /// already, and the one to tblKala needs tblKala to exist already.
        /// </summary>
        private void BrokerPoorsant()
        {
            // Dates are kept as nvarchar(10) strings, so any comparison or sorting on StartDate or
            // CreatedDate is textual. LastUpdatedBy and LastUpdatedDate are the only nullable
            // columns, which leaves them empty until a row is first updated.
            string q = @"CREATE TABLE [dbo].[BrokerPoorsant](
	[BrokerPoorsantId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[BrokerPoorsantNo] [nvarchar](10) NOT NULL,
	[PersonToBrokerId] [uniqueidentifier] NOT NULL,
	[StartDate] [nvarchar](10) NOT NULL,
	[BrokerPoorsantDesc] [nvarchar](500) NOT NULL,
	[CreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [nvarchar](10) NOT NULL,
	[LastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_BrokerPoorsant] PRIMARY KEY CLUSTERED
(
	[BrokerPoorsantId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(q);

            // PoorsantPercent is decimal(10, 3): seven digits before the point and three after. A
            // value of 2.5 is stored as 2.500, and input with more than three decimals is rounded
            // to three.
            q = @"CREATE TABLE [dbo].[BrokerPoorsantDetail](
	[BrokerPoorsantDetailId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[BrokerPoorsantId] [uniqueidentifier] NOT NULL,
	[GKalaId] [uniqueidentifier] NOT NULL,
	[PoorsantPercent] [decimal](10, 3) NOT NULL,
 CONSTRAINT [PK_BrokerPoorsantDetail] PRIMARY KEY CLUSTERED
(
	[BrokerPoorsantDetailId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(q);

            // The newid() default only fills BrokerPoorsantId when an INSERT leaves the column
            // out, because usp_BrokerPoorsantInsert always supplies its own id. WITH CHECK
            // validates any existing rows, and the CHECK CONSTRAINT line keeps the key enabled.
            q = @"ALTER TABLE [dbo].[BrokerPoorsant] ADD  CONSTRAINT [DF_BrokerPoorsant_PersonToBrokerPoorsantId]  DEFAULT (newid()) FOR [BrokerPoorsantId]
ALTER TABLE [dbo].[BrokerPoorsant]  WITH CHECK ADD  CONSTRAINT [FK_BrokerPoorsant_PersonToBroker] FOREIGN KEY([PersonToBrokerId])
REFERENCES [dbo].[PersonToBroker] ([PersonToBrokerId])
ALTER TABLE [dbo].[BrokerPoorsant] CHECK CONSTRAINT [FK_BrokerPoorsant_PersonToBroker]";
            ExecuteCommand(q);

            // Detail rows point at both the header and tblKala. Neither key cascades, so a header
            // that still has detail rows cannot be deleted.
            q = @"ALTER TABLE [dbo].[BrokerPoorsantDetail] ADD  CONSTRAINT [DF_BrokerPoorsantDetail_BrokerPoorsantDetailId]  DEFAULT (newid()) FOR [BrokerPoorsantDetailId]
ALTER TABLE [dbo].[BrokerPoorsantDetail]  WITH CHECK ADD  CONSTRAINT [FK_BrokerPoorsantDetail_BrokerPoorsant] FOREIGN KEY([BrokerPoorsantId])
REFERENCES [dbo].[BrokerPoorsant] ([BrokerPoorsantId])
ALTER TABLE [dbo].[BrokerPoorsantDetail] CHECK CONSTRAINT [FK_BrokerPoorsantDetail_BrokerPoorsant]
ALTER TABLE [dbo].[BrokerPoorsantDetail]  WITH CHECK ADD  CONSTRAINT [FK_BrokerPoorsantDetail_tblKala] FOREIGN KEY([GKalaId])
REFERENCES [dbo].[tblKala] ([GKalaID])
ALTER TABLE [dbo].[BrokerPoorsantDetail] CHECK CONSTRAINT [FK_BrokerPoorsantDetail_tblKala]";
            ExecuteCommand(q);

            // The id is generated in the procedure rather than by the column default, so that the
            // same value can be returned in the closing SELECT. SET NOCOUNT ON suppresses
            // row-count messages, which leaves that SELECT as the result the caller reads.
            q = @"CREATE PROCEDURE [dbo].[usp_BrokerPoorsantInsert]
(
	@BrokerPoorsantNo nvarchar(10),
	@PersonToBrokerId uniqueidentifier,
	@StartDate nvarchar(10),
	@BrokerPoorsantDesc nvarchar(500),
	@CreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@LastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10)
)
AS
SET NOCOUNT ON
DECLARE @BrokerPoorsantId uniqueidentifier
SET @BrokerPoorsantId = NEWID()
INSERT INTO [BrokerPoorsant]
(
	[BrokerPoorsantId],
	[BrokerPoorsantNo],
	[PersonToBrokerId],
	[StartDate],
	[BrokerPoorsantDesc],
	[CreatedBy],
	[CreatedDate],
	[LastUpdatedBy],
	[LastUpdatedDate]
) VALUES (
	@BrokerPoorsantId,
	@BrokerPoorsantNo,
	@PersonToBrokerId,
	@StartDate,
	@BrokerPoorsantDesc,
	@CreatedBy,
	@CreatedDate,
	@LastUpdatedBy,
	@LastUpdatedDate
)
SELECT @BrokerPoorsantId AS BrokerPoorsantId";
            ExecuteCommand(q);

            // LEFT joins are used so that a header is still returned when its broker does not
            // appear in View_PersonToBroker or a user id matches no TUA_User row. In those cases
            // the broker and user-name columns come back NULL.
            q = @"CREATE PROCEDURE [dbo].[usp_BrokerPoorsantSelect]
(
	@BrokerPoorsantId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT BP.BrokerPoorsantId, BP.BrokerPoorsantNo, BP.PersonToBrokerId, BP.StartDate, BP.BrokerPoorsantDesc, BP.CreatedBy, Cr.uName AS CreatedByName,
	BP.CreatedDate, BP.LastUpdatedBy, Lu.uName AS LastUpdatedByName, BP.LastUpdatedDate, PersonToBrokerTypeName, BrokerId, BrokerCode, BrokerName
FROM   dbo.BrokerPoorsant AS BP LEFT OUTER JOIN dbo.View_PersonToBroker AS PTB ON BP.PersonToBrokerId = PTB.PersonToBrokerId LEFT OUTER JOIN
       dbo.TUA_User AS Cr ON BP.CreatedBy = Cr.GuCode LEFT OUTER JOIN dbo.TUA_User AS Lu ON BP.LastUpdatedBy = Lu.GuCode
WHERE [BrokerPoorsantId] = @BrokerPoorsantId";
            ExecuteCommand(q);

            // Same body as the CREATE above. When the procedure already exists, this ALTER is what
            // gives it this text.
            q = @"ALTER PROCEDURE [dbo].[usp_BrokerPoorsantSelect]
(
	@BrokerPoorsantId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT BP.BrokerPoorsantId, BP.BrokerPoorsantNo, BP.PersonToBrokerId, BP.StartDate, BP.BrokerPoorsantDesc, BP.CreatedBy, Cr.uName AS CreatedByName,
	BP.CreatedDate, BP.LastUpdatedBy, Lu.uName AS LastUpdatedByName, BP.LastUpdatedDate, PersonToBrokerTypeName, BrokerId, BrokerCode, BrokerName
FROM   dbo.BrokerPoorsant AS BP LEFT OUTER JOIN dbo.View_PersonToBroker AS PTB ON BP.PersonToBrokerId = PTB.PersonToBrokerId LEFT OUTER JOIN
       dbo.TUA_User AS Cr ON BP.CreatedBy = Cr.GuCode LEFT OUTER JOIN dbo.TUA_User AS Lu ON BP.LastUpdatedBy = Lu.GuCode
WHERE [BrokerPoorsantId] = @BrokerPoorsantId";
            ExecuteCommand(q);

            // Same column list and joins as usp_BrokerPoorsantSelect, but with no WHERE clause, so
            // every header is returned.
            q = @"CREATE PROCEDURE [dbo].[usp_BrokerPoorsantSelectAll] AS
SET NOCOUNT ON
SELECT BP.BrokerPoorsantId, BP.BrokerPoorsantNo, BP.PersonToBrokerId, BP.StartDate, BP.BrokerPoorsantDesc, BP.CreatedBy, Cr.uName AS CreatedByName,
	BP.CreatedDate, BP.LastUpdatedBy, Lu.uName AS LastUpdatedByName, BP.LastUpdatedDate, PersonToBrokerTypeName, BrokerId, BrokerCode, BrokerName
FROM   dbo.BrokerPoorsant AS BP LEFT OUTER JOIN dbo.View_PersonToBroker AS PTB ON BP.PersonToBrokerId = PTB.PersonToBrokerId LEFT OUTER JOIN
       dbo.TUA_User AS Cr ON BP.CreatedBy = Cr.GuCode LEFT OUTER JOIN dbo.TUA_User AS Lu ON BP.LastUpdatedBy = Lu.GuCode";
            ExecuteCommand(q);

            // Repeats the CREATE body, so that an existing usp_BrokerPoorsantSelectAll ends up
            // with this text.
            q = @"ALTER PROCEDURE [dbo].[usp_BrokerPoorsantSelectAll] AS
SET NOCOUNT ON
SELECT BP.BrokerPoorsantId, BP.BrokerPoorsantNo, BP.PersonToBrokerId, BP.StartDate, BP.BrokerPoorsantDesc, BP.CreatedBy, Cr.uName AS CreatedByName,
	BP.CreatedDate, BP.LastUpdatedBy, Lu.uName AS LastUpdatedByName, BP.LastUpdatedDate, PersonToBrokerTypeName, BrokerId, BrokerCode, BrokerName
FROM   dbo.BrokerPoorsant AS BP LEFT OUTER JOIN dbo.View_PersonToBroker AS PTB ON BP.PersonToBrokerId = PTB.PersonToBrokerId LEFT OUTER JOIN
       dbo.TUA_User AS Cr ON BP.CreatedBy = Cr.GuCode LEFT OUTER JOIN dbo.TUA_User AS Lu ON BP.LastUpdatedBy = Lu.GuCode";
            ExecuteCommand(q);

            // Every column except the id is overwritten, including CreatedBy and CreatedDate. The
            // caller must pass the stored creation values back, or they are replaced. An id that
            // matches no row updates nothing and raises no error.
            q = @"CREATE PROCEDURE [dbo].[usp_BrokerPoorsantUpdate]
(
	@BrokerPoorsantId uniqueidentifier,
	@BrokerPoorsantNo nvarchar(10),
	@PersonToBrokerId uniqueidentifier,
	@StartDate nvarchar(10),
	@BrokerPoorsantDesc nvarchar(500),
	@CreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@LastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10)
)
AS
SET NOCOUNT ON
UPDATE
	[BrokerPoorsant]
SET
	[BrokerPoorsantNo] = @BrokerPoorsantNo,
	[PersonToBrokerId] = @PersonToBrokerId,
	[StartDate] = @StartDate,
	[BrokerPoorsantDesc] = @BrokerPoorsantDesc,
	[CreatedBy] = @CreatedBy,
	[CreatedDate] = @CreatedDate,
	[LastUpdatedBy] = @LastUpdatedBy,
	[LastUpdatedDate] = @LastUpdatedDate
WHERE
	[BrokerPoorsantId] = @BrokerPoorsantId";
            ExecuteCommand(q);

            // Repeats the CREATE body, so that an existing usp_BrokerPoorsantUpdate ends up with
            // this text.
            q = @"ALTER PROCEDURE [dbo].[usp_BrokerPoorsantUpdate]
(
	@BrokerPoorsantId uniqueidentifier,
	@BrokerPoorsantNo nvarchar(10),
	@PersonToBrokerId uniqueidentifier,
	@StartDate nvarchar(10),
	@BrokerPoorsantDesc nvarchar(500),
	@CreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@LastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10)
)
AS
SET NOCOUNT ON
UPDATE
	[BrokerPoorsant]
SET
	[BrokerPoorsantNo] = @BrokerPoorsantNo,
	[PersonToBrokerId] = @PersonToBrokerId,
	[StartDate] = @StartDate,
	[BrokerPoorsantDesc] = @BrokerPoorsantDesc,
	[CreatedBy] = @CreatedBy,
	[CreatedDate] = @CreatedDate,
	[LastUpdatedBy] = @LastUpdatedBy,
	[LastUpdatedDate] = @LastUpdatedDate
WHERE
	[BrokerPoorsantId] = @BrokerPoorsantId";
            ExecuteCommand(q);


            // Because FK_BrokerPoorsantDetail_BrokerPoorsant has no cascade,
            // usp_BrokerPoorsantDetailDeleteByBrokerPoorsantId must be run for the same id first.
            // Otherwise this DELETE fails on the foreign key whenever detail rows exist.
            q = @"CREATE PROCEDURE [dbo].[usp_BrokerPoorsantDelete]
(
	@BrokerPoorsantId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[BrokerPoorsant]
WHERE
	[BrokerPoorsantId] = @BrokerPoorsantId";
            ExecuteCommand(q);

            // Nothing here stops the same GKalaId from being added twice under one header. Each
            // call creates a new row with a new id and returns that id.
            q = @"CREATE PROCEDURE [dbo].[usp_BrokerPoorsantDetailInsert]
(
	@BrokerPoorsantId uniqueidentifier,
	@GKalaId uniqueidentifier,
	@PoorsantPercent decimal(10, 3)
)
AS
SET NOCOUNT ON
DECLARE @BrokerPoorsantDetailId uniqueidentifier
SET @BrokerPoorsantDetailId = NEWID()
INSERT INTO [BrokerPoorsantDetail] (
	[BrokerPoorsantDetailId],
	[BrokerPoorsantId],
	[GKalaId],
	[PoorsantPercent]
) VALUES (
	@BrokerPoorsantDetailId,
	@BrokerPoorsantId,
	@GKalaId,
	@PoorsantPercent
)
SELECT @BrokerPoorsantDetailId AS BrokerPoorsantDetailId";
            ExecuteCommand(q);

            // The INNER JOIN to tblKala drops no detail rows, because the checked foreign key on
            // GKalaId guarantees a matching item. The item columns are added to each detail row.
            q = @"CREATE PROCEDURE [dbo].[usp_BrokerPoorsantDetailSelectByBrokerPoorsantId]
(
	@BrokerPoorsantId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Bpd.BrokerPoorsantDetailId, Bpd.BrokerPoorsantId, Bpd.GKalaId, Bpd.PoorsantPercent, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.FaniNo,
    Kl.PeygiriNo, Kl.SCALE, Kl.barCode, Kl.KalaDesc, Kl.KalaDesc2, Kl.KalaDesc3, Kl.KalaDesc4, Kl.IranCode
FROM  dbo.BrokerPoorsantDetail AS Bpd INNER JOIN dbo.tblKala AS Kl ON Bpd.GKalaId = Kl.GKalaID
WHERE [BrokerPoorsantId] = @BrokerPoorsantId";
            ExecuteCommand(q);

            // Removes all detail rows of a header in one statement. Callers can use it to clear
            // the details before deleting the header, or before re-inserting a full set.
            q = @"CREATE PROCEDURE [dbo].[usp_BrokerPoorsantDetailDeleteByBrokerPoorsantId]
(
	@BrokerPoorsantId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[BrokerPoorsantDetail]
WHERE
	[BrokerPoorsantId] = @BrokerPoorsantId";
            ExecuteCommand(q);
        }

        /// <summary>
        /// Creates the table of item-to-broker links, its keys, a unique index on the pair, and the
        /// procedures to add, list and remove links. Its foreign keys need PersonToBroker and
        /// tblKala to exist beforehand.
        /// </summary>
        private void KalaToBroker()
        {
            // Each row pairs one PersonToBroker link with one item. The clustered key is the GUID
            // id, while the uniqueness of the pair comes from IX_KalaToBroker, created below.
            string q = @"CREATE TABLE [dbo].[KalaToBroker](
	[KalaToBrokerId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[PersonToBrokerId] [uniqueidentifier] NOT NULL,
	[GKalaId] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_KalaToBroker] PRIMARY KEY CLUSTERED
(
	[KalaToBrokerId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(q);

            q = @"ALTER TABLE [dbo].[KalaToBroker] ADD  CONSTRAINT [DF_KalaToBroker_KalaToBrokerId]  DEFAULT (newid()) FOR [KalaToBrokerId]
ALTER TABLE [dbo].[KalaToBroker]  WITH CHECK ADD  CONSTRAINT [FK_KalaToBroker_PersonToBroker] FOREIGN KEY([PersonToBrokerId])
REFERENCES [dbo].[PersonToBroker] ([PersonToBrokerId])
ALTER TABLE [dbo].[KalaToBroker] CHECK CONSTRAINT [FK_KalaToBroker_PersonToBroker]
ALTER TABLE [dbo].[KalaToBroker]  WITH CHECK ADD  CONSTRAINT [FK_KalaToBroker_tblKala] FOREIGN KEY([GKalaId])
REFERENCES [dbo].[tblKala] ([GKalaID])
ALTER TABLE [dbo].[KalaToBroker] CHECK CONSTRAINT [FK_KalaToBroker_tblKala]";
            ExecuteCommand(q);

            // IGNORE_DUP_KEY = ON means a repeated (GKalaId, PersonToBrokerId) pair is dropped
            // with a warning instead of raising an error, so each item is linked to a given broker
            // at most once. usp_KalaToBrokerInsert then returns the id of the link already
            // stored for that pair.
            q = @"CREATE UNIQUE NONCLUSTERED INDEX IX_KalaToBroker ON dbo.KalaToBroker
	(
	GKalaId,
	PersonToBrokerId
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(q);

            // The final SELECT looks the row up by the pair rather than by @KalaToBrokerId. When
            // IGNORE_DUP_KEY drops a repeated pair, the freshly generated id was never stored, so
            // selecting by it would return no row.
            q = @"CREATE PROCEDURE [dbo].[usp_KalaToBrokerInsert]
(
	@PersonToBrokerId uniqueidentifier,
	@GKalaId uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @KalaToBrokerId uniqueidentifier
SET @KalaToBrokerId = NEWID()
INSERT INTO [KalaToBroker] (
	[KalaToBrokerId],
	[PersonToBrokerId],
	[GKalaId]
) VALUES (
	@KalaToBrokerId,
	@PersonToBrokerId,
	@GKalaId
)
SELECT [KalaToBrokerId] AS KalaToBrokerId FROM [KalaToBroker] WHERE [GKalaId] = @GKalaId AND [PersonToBrokerId] = @PersonToBrokerId";
            ExecuteCommand(q);

            // Lists the items linked to one broker link. The INNER JOIN drops no rows, because
            // FK_KalaToBroker_tblKala guarantees each GKalaId exists in tblKala.
            q = @"CREATE PROCEDURE [dbo].[usp_KalaToBrokerSelectByPersonToBrokerId]
(
	@PersonToBrokerId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Kt.KalaToBrokerId, Kt.PersonToBrokerId, Kt.GKalaId, Kl.KalaNo, Kl.KalaName, Kl.vahed1,
	Kl.FaniNo, Kl.barCode, Kl.KalaDesc, Kl.KalaDesc2, Kl.KalaDesc3, Kl.KalaDesc4, IranCode, PeygiriNo
FROM   dbo.KalaToBroker AS Kt INNER JOIN dbo.tblKala AS Kl ON Kt.GKalaId = Kl.GKalaID
WHERE [PersonToBrokerId] = @PersonToBrokerId";
            ExecuteCommand(q);

            // Removes a single link by its own id. The item and the broker link it pointed at are
            // left untouched.
            q = @"CREATE PROCEDURE [dbo].[usp_KalaToBrokerDelete]
(
	@KalaToBrokerId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[KalaToBroker]
WHERE
	[KalaToBrokerId] = @KalaToBrokerId";
            ExecuteCommand(q);

            // Removes every item link of one broker link in a single statement. The PersonToBroker
            // row itself is not deleted, so it can be relinked later.
            q = @"CREATE PROCEDURE [dbo].[usp_KalaToBrokerDeleteByPersonToBrokerId]
(
	@PersonToBrokerId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[KalaToBroker]
WHERE
	[PersonToBrokerId] = @PersonToBrokerId";
            ExecuteCommand(q);
        }

        /// <summary>
        /// Creates the broker link table and its lookup of type codes, seeds codes 1 to 3, adds
        /// keys and a unique index, then builds View_PersonToBroker and the insert and list
        /// procedures. The lookup is seeded before the foreign key is added, and both tables exist
        /// before the view that joins them.
        /// </summary>
        private void PersonToBroker()
        {
            // PersonId is not a foreign key. Which table it points into depends on
            // PersonToBrokerTypeCode, and View_PersonToBroker resolves that.
            string q = @"CREATE TABLE [dbo].[PersonToBroker](
	[PersonToBrokerId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[PersonId] [uniqueidentifier] NOT NULL,
	[PersonToBrokerTypeCode] [tinyint] NOT NULL,
 CONSTRAINT [PK_PersonToBroker] PRIMARY KEY CLUSTERED
(
	[PersonToBrokerId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(q);

            // tinyint codes range from 0 to 255, but the foreign key below limits PersonToBroker
            // to whatever codes are stored here.
            q = @"CREATE TABLE [dbo].[PersonToBrokerType](
	[PersonToBrokerTypeCode] [tinyint] NOT NULL,
	[PersonToBrokerTypeName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_PersonToBrokerType] PRIMARY KEY CLUSTERED
(
	[PersonToBrokerTypeCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(q);

            // These are the three codes that View_PersonToBroker filters on: 1 joins tblEmploy, 2
            // joins tblCustomer and 3 joins TanKhah. A code added later would be accepted by the
            // foreign key but would appear in no branch of the view.
            q = @"INSERT INTO [PersonToBrokerType] ([PersonToBrokerTypeCode], [PersonToBrokerTypeName]) VALUES (1, N'پرسنل')
INSERT INTO [PersonToBrokerType] ([PersonToBrokerTypeCode], [PersonToBrokerTypeName]) VALUES (2, N'مشتری')
INSERT INTO [PersonToBrokerType] ([PersonToBrokerTypeCode], [PersonToBrokerTypeName]) VALUES (3, N'تنخواه')";
            ExecuteCommand(q);

            // The foreign key makes inserting a link with type code 4 fail, since only codes 1 to
            // 3 exist in PersonToBrokerType.
            q = @"ALTER TABLE [dbo].[PersonToBroker] ADD  CONSTRAINT [DF_PersonToBroker_BrokerId]  DEFAULT (newid()) FOR [PersonToBrokerId]
ALTER TABLE [dbo].[PersonToBroker]  WITH CHECK ADD  CONSTRAINT [FK_PersonToBroker_PersonToBrokerType] FOREIGN KEY([PersonToBrokerTypeCode])
REFERENCES [dbo].[PersonToBrokerType] ([PersonToBrokerTypeCode])
ALTER TABLE [dbo].[PersonToBroker] CHECK CONSTRAINT [FK_PersonToBroker_PersonToBrokerType]";
            ExecuteCommand(q);

            // Unique on PersonId alone, so one employee, customer or petty-cash holder gets at
            // most one broker link whatever its type code. With IGNORE_DUP_KEY = ON a second
            // insert for the same person is discarded silently, and usp_PersonToBrokerInsert then
            // returns the id of the link already stored for that person.
            q = @"CREATE UNIQUE NONCLUSTERED INDEX IX_PersonToBroker ON dbo.PersonToBroker
	(
	PersonId
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(q);

            // Each UNION ALL branch INNER-joins the table for its own type code, so a link whose
            // PersonId has no row in that table does not appear. For type 1, BrokerName joins
            // empName and empFamily with a space between them, giving for example "A B".
            q = @"CREATE VIEW [dbo].[View_PersonToBroker]
AS
SELECT PTB.PersonToBrokerId, PTB.PersonId AS BrokerId, PTB.PersonToBrokerTypeCode, PersonToBrokerTypeName,
		Te.empCode AS BrokerCode, Te.empName + N' ' + Te.empFamily AS BrokerName
FROM   dbo.PersonToBroker AS PTB INNER JOIN dbo.tblEmploy AS Te ON PTB.PersonId = Te.GEmpId INNER JOIN
	dbo.PersonToBrokerType ON PTB.PersonToBrokerTypeCode = PersonToBrokerType.PersonToBrokerTypeCode
WHERE PTB.PersonToBrokerTypeCode = 1
UNION ALL
SELECT PTB.PersonToBrokerId, PTB.PersonId AS BrokerId, PTB.PersonToBrokerTypeCode, PersonToBrokerTypeName,
	Tc.CustNo AS BrokerCode, Tc.CustName AS BrokerName
FROM   dbo.PersonToBroker AS PTB INNER JOIN dbo.PersonToBrokerType AS PTT ON PTB.PersonToBrokerTypeCode = PTT.PersonToBrokerTypeCode INNER JOIN
       dbo.tblCustomer AS Tc ON PTB.PersonId = Tc.GCustomerID
WHERE PTB.PersonToBrokerTypeCode = 2
UNION ALL
SELECT PTB.PersonToBrokerId, PTB.PersonId AS BrokerId, PTB.PersonToBrokerTypeCode, PersonToBrokerTypeName,
	Tk.TankhahID AS BrokerCode, Tk.TankhahName AS BrokerName
FROM   dbo.PersonToBroker AS PTB INNER JOIN dbo.PersonToBrokerType AS PTT ON PTB.PersonToBrokerTypeCode = PTT.PersonToBrokerTypeCode INNER JOIN
       dbo.TanKhah AS Tk ON PTB.PersonId = Tk.GTankhahID
WHERE PTB.PersonToBrokerTypeCode = 3";
            ExecuteCommand(q);

            // Adds GSubDetailID to every branch. For type 3, BrokerCode becomes SubDetailCode when
            // the TanKhah row's GTafzilID matches a tblSubDetailGroup row. With no match, the LEFT
            // join yields NULL and ISNULL falls back to TankhahID.
            q = @"ALTER VIEW [dbo].[View_PersonToBroker]
AS
SELECT PTB.PersonToBrokerId, PTB.PersonId AS BrokerId, PTB.PersonToBrokerTypeCode, PersonToBrokerTypeName,
		Te.empCode AS BrokerCode, Te.empName + N' ' + Te.empFamily AS BrokerName, GSubDetailID
FROM   dbo.PersonToBroker AS PTB INNER JOIN dbo.tblEmploy AS Te ON PTB.PersonId = Te.GEmpId INNER JOIN
	dbo.PersonToBrokerType ON PTB.PersonToBrokerTypeCode = PersonToBrokerType.PersonToBrokerTypeCode
WHERE PTB.PersonToBrokerTypeCode = 1
UNION ALL
SELECT PTB.PersonToBrokerId, PTB.PersonId AS BrokerId, PTB.PersonToBrokerTypeCode, PersonToBrokerTypeName,
	Tc.CustNo AS BrokerCode, Tc.CustName AS BrokerName, GSubDetailID
FROM   dbo.PersonToBroker AS PTB INNER JOIN dbo.PersonToBrokerType AS PTT ON PTB.PersonToBrokerTypeCode = PTT.PersonToBrokerTypeCode INNER JOIN
       dbo.tblCustomer AS Tc ON PTB.PersonId = Tc.GCustomerID
WHERE PTB.PersonToBrokerTypeCode = 2
UNION ALL
SELECT PTB.PersonToBrokerId, PTB.PersonId AS BrokerId, PTB.PersonToBrokerTypeCode, PersonToBrokerTypeName,
	ISNULL(SubDetailCode, Tk.TankhahID) AS BrokerCode, Tk.TankhahName AS BrokerName, GSubDetailID
FROM   dbo.PersonToBroker AS PTB INNER JOIN dbo.PersonToBrokerType AS PTT ON PTB.PersonToBrokerTypeCode = PTT.PersonToBrokerTypeCode INNER JOIN
       dbo.TanKhah AS Tk ON PTB.PersonId = Tk.GTankhahID LEFT OUTER JOIN tblSubDetailGroup ON Tk.GTafzilID = tblSubDetailGroup.GSubDetailID
WHERE PTB.PersonToBrokerTypeCode = 3";
            ExecuteCommand(q);

            // The lookup is by PersonId alone. If the person already has a link with type code 1
            // and this call passes 2, the insert is dropped, and the id returned belongs to the
            // existing type-1 link, whose type code stays unchanged.
            q = @"CREATE PROCEDURE [dbo].[usp_PersonToBrokerInsert]
(
	@PersonId uniqueidentifier,
	@PersonToBrokerTypeCode tinyint
)
AS
SET NOCOUNT ON
DECLARE @PersonToBrokerId uniqueidentifier
SET @PersonToBrokerId = NEWID()
INSERT INTO [PersonToBroker] (
	[PersonToBrokerId],
	[PersonId],
	[PersonToBrokerTypeCode]
) VALUES (
	@PersonToBrokerId,
	@PersonId,
	@PersonToBrokerTypeCode
)
SELECT [PersonToBrokerId] AS PersonToBrokerId FROM [PersonToBroker] WHERE [PersonId] = @PersonId";
            ExecuteCommand(q);

            // Returns the view unchanged, so the rows listed are limited to links whose person is
            // found for their type code, with the same columns the view exposes.
            q = @"CREATE PROCEDURE [dbo].[usp_PersonToBrokerSelectAll] AS
SET NOCOUNT ON
SELECT * FROM [dbo].[View_PersonToBroker]";
            ExecuteCommand(q);
        }

    }
}
