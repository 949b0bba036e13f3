/*
 * Builds the broker commission schema by sending fixed T-SQL text through the inherited
 * ExecuteCommand, one statement group per call. PersonToBroker creates the broker registry and its
 * type lookup. It also creates a view that resolves each broker's code and name from the employee,
 * customer or petty-cash table picked by type code, plus insert and list procedures. KalaToBroker
 * then links brokers to products, and BrokerPoorsant adds commission sheet headers with
 * per-product percentage lines and their procedures. The later two methods declare foreign keys to
 * PersonToBroker, and usp_BrokerPoorsantSelect reads View_PersonToBroker, so PersonToBroker must
 * run first.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
	public partial class FixTables : SqlHelpTool
	{
		#region PersonToBroker
		/// <summary>
		/// Each view and procedure is sent in its own ExecuteCommand call because CREATE VIEW and
		/// CREATE PROCEDURE must be the first statement of a batch.
		/// </summary>
		private void PersonToBroker()
		{
			// PersonToBrokerId is the key that KalaToBroker and BrokerPoorsant point to. PersonId
			// holds the id of a row in tblEmploy, tblCustomer or TanKhah, depending on the type
			// code. No foreign key is declared on PersonId, since it can refer to any of the three
			// tables.
			string txtQ = @"CREATE TABLE [dbo].[PersonToBroker](
	[PersonToBrokerId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[PersonId] [uniqueidentifier] NOT NULL,
	[PersonToBrokerTypeCode] [tinyint] NOT NULL,
 CONSTRAINT [PK_PersonToBroker] PRIMARY KEY CLUSTERED 
(
	[PersonToBrokerId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
			ExecuteCommand(txtQ);

			// Lookup of the allowed type codes. tinyint limits codes to 0–255.
			txtQ = @"CREATE TABLE [dbo].[PersonToBrokerType](
	[PersonToBrokerTypeCode] [tinyint] NOT NULL,
	[PersonToBrokerTypeName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_PersonToBrokerType] PRIMARY KEY CLUSTERED 
(
	[PersonToBrokerTypeCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
			ExecuteCommand(txtQ);

			// Seeds codes 1, 2 and 3, which match the WHERE filters of the three view branches. A
			// new code needs both a row here and a new branch in View_PersonToBroker, otherwise
			// its brokers never show up in the view.
			txtQ = @"INSERT INTO [PersonToBrokerType] ([PersonToBrokerTypeCode], [PersonToBrokerTypeName]) VALUES (1, N'پرسنل')
INSERT INTO [PersonToBrokerType] ([PersonToBrokerTypeCode], [PersonToBrokerTypeName]) VALUES (2, N'مشتری')
INSERT INTO [PersonToBrokerType] ([PersonToBrokerTypeCode], [PersonToBrokerTypeName]) VALUES (3, N'تنخواه')";
			ExecuteCommand(txtQ);

			// The newid() default applies only when an insert omits the id; the procedures below
			// always supply one. The foreign key requires PersonToBrokerType to exist, so it is
			// created and seeded before this step. From then on, an insert with an unseeded type
			// code fails.
			txtQ = @"ALTER TABLE [dbo].[PersonToBroker] ADD  CONSTRAINT [DF_PersonToBroker_BrokerId]  DEFAULT (newid()) FOR [PersonToBrokerId]
ALTER TABLE [dbo].[PersonToBroker]  WITH CHECK ADD  CONSTRAINT [FK_PersonToBroker_PersonToBrokerType] FOREIGN KEY([PersonToBrokerTypeCode])
REFERENCES [dbo].[PersonToBrokerType] ([PersonToBrokerTypeCode])
ALTER TABLE [dbo].[PersonToBroker] CHECK CONSTRAINT [FK_PersonToBroker_PersonToBrokerType]";
			ExecuteCommand(txtQ);

			// The index is unique on PersonId alone, so a person can be a broker only once and
			// under one type. With IGNORE_DUP_KEY ON, a duplicate insert is discarded with a
			// warning instead of an error. For example, calling usp_PersonToBrokerInsert twice for
			// one PersonId keeps one row, and the second call returns the id of the row already
			// held for that PersonId.
			txtQ = @"CREATE UNIQUE NONCLUSTERED INDEX IX_PersonToBroker ON dbo.PersonToBroker
	(
	PersonId
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
			ExecuteCommand(txtQ);

			// Each of the three UNION ALL branches is filtered on one type code, so a broker row
			// appears at most once. The INNER JOINs drop a broker whose PersonId is not found in
			// the table for its type. The first branch builds BrokerName as first name, a space
			// and family name.
			txtQ = @"CREATE VIEW [dbo].[View_PersonToBroker]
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
			ExecuteCommand(txtQ);

			// ALTER requires the view created just above. It adds GSubDetailID to every branch,
			// because UNION ALL needs the same column count in all three. For code 3, BrokerCode
			// takes SubDetailCode from the tblSubDetailGroup row matched through Tk.GTafzilID, and
			// falls back to TankhahID when the LEFT OUTER JOIN finds no match and SubDetailCode is
			// null.
			txtQ = @"ALTER VIEW [dbo].[View_PersonToBroker]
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
			ExecuteCommand(txtQ);

			// Generates the key itself and returns it as a one-row result set, so the caller reads
			// the new id from the SELECT. SET NOCOUNT ON keeps the rows-affected message out of
			// the result.
			txtQ = @"CREATE PROCEDURE [dbo].[usp_PersonToBrokerInsert]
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
IF @@ROWCOUNT = 0
	SELECT @PersonToBrokerId = [PersonToBrokerId] FROM [PersonToBroker] WHERE [PersonId] = @PersonId
SELECT @PersonToBrokerId AS PersonToBrokerId";
			ExecuteCommand(txtQ);

			// Lists brokers only through the view, so brokers the view's joins drop never appear
			// here.
			txtQ = @"CREATE PROCEDURE [dbo].[usp_PersonToBrokerSelectAll] AS
SET NOCOUNT ON
SELECT * FROM [dbo].[View_PersonToBroker]";
			ExecuteCommand(txtQ);
		}
		#endregion
		#region KalaToBroker
		/// <summary>
		/// Both foreign keys require their parent rows: a PersonToBroker broker and a tblKala
		/// product.
		/// </summary>
		private void KalaToBroker()
		{
			string txtQ = @"CREATE TABLE [dbo].[KalaToBroker](
	[KalaToBrokerId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[PersonToBrokerId] [uniqueidentifier] NOT NULL,
	[GKalaId] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_KalaToBroker] PRIMARY KEY CLUSTERED 
(
	[KalaToBrokerId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
			ExecuteCommand(txtQ);

			txtQ = @"ALTER TABLE [dbo].[KalaToBroker] ADD  CONSTRAINT [DF_KalaToBroker_KalaToBrokerId]  DEFAULT (newid()) FOR [KalaToBrokerId]
ALTER TABLE [dbo].[KalaToBroker]  WITH CHECK ADD  CONSTRAINT [FK_KalaToBroker_PersonToBroker] FOREIGN KEY([PersonToBrokerId])
REFERENCES [dbo].[PersonToBroker] ([PersonToBrokerId])
ALTER TABLE [dbo].[KalaToBroker] CHECK CONSTRAINT [FK_KalaToBroker_PersonToBroker]
ALTER TABLE [dbo].[KalaToBroker]  WITH CHECK ADD  CONSTRAINT [FK_KalaToBroker_tblKala] FOREIGN KEY([GKalaId])
REFERENCES [dbo].[tblKala] ([GKalaID])
ALTER TABLE [dbo].[KalaToBroker] CHECK CONSTRAINT [FK_KalaToBroker_tblKala]";
			ExecuteCommand(txtQ);

			// The unique pair lets one product belong to many brokers, but each product–broker
			// pair only once. A repeated pair is discarded by IGNORE_DUP_KEY, and
			// usp_KalaToBrokerInsert then returns the id of the row already held for that pair.
			txtQ = @"CREATE UNIQUE NONCLUSTERED INDEX IX_KalaToBroker ON dbo.KalaToBroker
	(
	GKalaId,
	PersonToBrokerId
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
			ExecuteCommand(txtQ);

			txtQ = @"CREATE PROCEDURE [dbo].[usp_KalaToBrokerInsert]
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
IF @@ROWCOUNT = 0
	SELECT @KalaToBrokerId = [KalaToBrokerId] FROM [KalaToBroker] WHERE [GKalaId] = @GKalaId AND [PersonToBrokerId] = @PersonToBrokerId
SELECT @KalaToBrokerId AS KalaToBrokerId";
			ExecuteCommand(txtQ);

			// The foreign key to tblKala guarantees the INNER JOIN finds a product for every link,
			// so all links of the broker are returned. An unknown id, or a broker with no links,
			// returns an empty set.
			txtQ = @"CREATE PROCEDURE [dbo].[usp_KalaToBrokerSelectByPersonToBrokerId]
(
	@PersonToBrokerId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Kt.KalaToBrokerId, Kt.PersonToBrokerId, Kt.GKalaId, Kl.KalaNo, Kl.KalaName, Kl.vahed1,
	Kl.FaniNo, Kl.barCode, Kl.KalaDesc, Kl.KalaDesc2, Kl.KalaDesc3, Kl.KalaDesc4, IranCode, PeygiriNo
FROM   dbo.KalaToBroker AS Kt INNER JOIN dbo.tblKala AS Kl ON Kt.GKalaId = Kl.GKalaID
WHERE [PersonToBrokerId] = @PersonToBrokerId";
			ExecuteCommand(txtQ);

			// Removes a single link by its own id. No table references KalaToBroker, so no foreign
			// key blocks this delete.
			txtQ = @"CREATE PROCEDURE [dbo].[usp_KalaToBrokerDelete]
(
	@KalaToBrokerId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[KalaToBroker]
WHERE
	[KalaToBrokerId] = @KalaToBrokerId";
			ExecuteCommand(txtQ);

			// FK_KalaToBroker_PersonToBroker blocks deleting a broker while links remain; this
			// removes all of one broker's links in one statement.
			txtQ = @"CREATE PROCEDURE [dbo].[usp_KalaToBrokerDeleteByPersonToBrokerId]
(
	@PersonToBrokerId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[KalaToBroker]
WHERE
	[PersonToBrokerId] = @PersonToBrokerId";
			ExecuteCommand(txtQ);
		}
		#endregion
		#region BrokerPoorsant
		/// <summary>
		/// A commission sheet is a BrokerPoorsant header per broker with a start date, plus
		/// BrokerPoorsantDetail lines that each give one product's percentage.
		/// </summary>
		private void BrokerPoorsant()
		{
			// Dates are stored as nvarchar(10) text, so any ordering or comparison on them is a
			// string comparison. The LastUpdated columns are nullable, for sheets that have never
			// been edited.
			string txtQ = @"CREATE TABLE [dbo].[BrokerPoorsant](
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
			ExecuteCommand(txtQ);

			// decimal(10, 3) holds up to seven digits before the point and three after. No unique
			// index is declared here, so nothing at this level stops the same product from
			// appearing twice in one sheet.
			txtQ = @"CREATE TABLE [dbo].[BrokerPoorsantDetail](
	[BrokerPoorsantDetailId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[BrokerPoorsantId] [uniqueidentifier] NOT NULL,
	[GKalaId] [uniqueidentifier] NOT NULL,
	[PoorsantPercent] [decimal](10, 3) NOT NULL,
 CONSTRAINT [PK_BrokerPoorsantDetail] PRIMARY KEY CLUSTERED 
(
	[BrokerPoorsantDetailId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
			ExecuteCommand(txtQ);

			// No ON DELETE action is declared, so a broker that still has sheets cannot be deleted
			// from PersonToBroker.
			txtQ = @"ALTER TABLE [dbo].[BrokerPoorsant] ADD  CONSTRAINT [DF_BrokerPoorsant_PersonToBrokerPoorsantId]  DEFAULT (newid()) FOR [BrokerPoorsantId]
ALTER TABLE [dbo].[BrokerPoorsant]  WITH CHECK ADD  CONSTRAINT [FK_BrokerPoorsant_PersonToBroker] FOREIGN KEY([PersonToBrokerId])
REFERENCES [dbo].[PersonToBroker] ([PersonToBrokerId])
ALTER TABLE [dbo].[BrokerPoorsant] CHECK CONSTRAINT [FK_BrokerPoorsant_PersonToBroker]";
			ExecuteCommand(txtQ);

			// With no cascade on FK_BrokerPoorsantDetail_BrokerPoorsant, usp_BrokerPoorsantDelete
			// fails while detail lines exist. usp_BrokerPoorsantDetailDeleteByBrokerPoorsantId has
			// to run first.
			txtQ = @"ALTER TABLE [dbo].[BrokerPoorsantDetail] ADD  CONSTRAINT [DF_BrokerPoorsantDetail_BrokerPoorsantDetailId]  DEFAULT (newid()) FOR [BrokerPoorsantDetailId]
ALTER TABLE [dbo].[BrokerPoorsantDetail]  WITH CHECK ADD  CONSTRAINT [FK_BrokerPoorsantDetail_BrokerPoorsant] FOREIGN KEY([BrokerPoorsantId])
REFERENCES [dbo].[BrokerPoorsant] ([BrokerPoorsantId])
ALTER TABLE [dbo].[BrokerPoorsantDetail] CHECK CONSTRAINT [FK_BrokerPoorsantDetail_BrokerPoorsant]
ALTER TABLE [dbo].[BrokerPoorsantDetail]  WITH CHECK ADD  CONSTRAINT [FK_BrokerPoorsantDetail_tblKala] FOREIGN KEY([GKalaId])
REFERENCES [dbo].[tblKala] ([GKalaID])
ALTER TABLE [dbo].[BrokerPoorsantDetail] CHECK CONSTRAINT [FK_BrokerPoorsantDetail_tblKala]";
			ExecuteCommand(txtQ);

			// All eight parameters have no default and must be supplied. The LastUpdated pair may
			// be passed as null, since those columns allow it. The new header id is returned as a
			// one-row result.
			txtQ = @"CREATE PROCEDURE [dbo].[usp_BrokerPoorsantInsert]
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
			ExecuteCommand(txtQ);

			// The LEFT OUTER JOINs keep the sheet even when its broker is missing from the view or
			// a user id has no TUA_User row; the matching name columns then come back null.
			// TUA_User is joined twice under two aliases, once for the creator and once for the
			// last editor.
			txtQ = @"CREATE PROCEDURE [dbo].[usp_BrokerPoorsantSelect]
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
			ExecuteCommand(txtQ);

			// ALTER needs the procedure created by the previous call, and the definition it sets
			// is the one left in place.
			txtQ = @"ALTER PROCEDURE [dbo].[usp_BrokerPoorsantSelect]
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
			ExecuteCommand(txtQ);

			// Same columns and joins as usp_BrokerPoorsantSelect, without the id filter.
			txtQ = @"CREATE PROCEDURE [dbo].[usp_BrokerPoorsantSelectAll] AS
SET NOCOUNT ON
SELECT BP.BrokerPoorsantId, BP.BrokerPoorsantNo, BP.PersonToBrokerId, BP.StartDate, BP.BrokerPoorsantDesc, BP.CreatedBy, Cr.uName AS CreatedByName,
	BP.CreatedDate, BP.LastUpdatedBy, Lu.uName AS LastUpdatedByName, BP.LastUpdatedDate, PersonToBrokerTypeName, BrokerId, BrokerCode, BrokerName
FROM   dbo.BrokerPoorsant AS BP LEFT OUTER JOIN dbo.View_PersonToBroker AS PTB ON BP.PersonToBrokerId = PTB.PersonToBrokerId LEFT OUTER JOIN
       dbo.TUA_User AS Cr ON BP.CreatedBy = Cr.GuCode LEFT OUTER JOIN dbo.TUA_User AS Lu ON BP.LastUpdatedBy = Lu.GuCode";
			ExecuteCommand(txtQ);

			txtQ = @"ALTER PROCEDURE [dbo].[usp_BrokerPoorsantSelectAll] AS
SET NOCOUNT ON
SELECT BP.BrokerPoorsantId, BP.BrokerPoorsantNo, BP.PersonToBrokerId, BP.StartDate, BP.BrokerPoorsantDesc, BP.CreatedBy, Cr.uName AS CreatedByName,
	BP.CreatedDate, BP.LastUpdatedBy, Lu.uName AS LastUpdatedByName, BP.LastUpdatedDate, PersonToBrokerTypeName, BrokerId, BrokerCode, BrokerName
FROM   dbo.BrokerPoorsant AS BP LEFT OUTER JOIN dbo.View_PersonToBroker AS PTB ON BP.PersonToBrokerId = PTB.PersonToBrokerId LEFT OUTER JOIN
       dbo.TUA_User AS Cr ON BP.CreatedBy = Cr.GuCode LEFT OUTER JOIN dbo.TUA_User AS Lu ON BP.LastUpdatedBy = Lu.GuCode";
			ExecuteCommand(txtQ);

			// Every column is overwritten, including CreatedBy and CreatedDate, so the caller must
			// pass the original creation values back or they are replaced. An unknown id updates
			// zero rows without an error.
			txtQ = @"CREATE PROCEDURE [dbo].[usp_BrokerPoorsantUpdate]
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
			ExecuteCommand(txtQ);

			txtQ = @"ALTER PROCEDURE [dbo].[usp_BrokerPoorsantUpdate]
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
			ExecuteCommand(txtQ);

			// Deletes only the header row. Detail lines must be removed first, or the foreign key
			// rejects the delete.
			txtQ = @"CREATE PROCEDURE [dbo].[usp_BrokerPoorsantDelete]
(
	@BrokerPoorsantId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[BrokerPoorsant]
WHERE
	[BrokerPoorsantId] = @BrokerPoorsantId";
			ExecuteCommand(txtQ);

			// The percentage goes through a decimal(10, 3) parameter, so extra decimals are
			// rounded before storage. For example, 2.4567 is stored as 2.457. The new line id is
			// returned as a one-row result.
			txtQ = @"CREATE PROCEDURE [dbo].[usp_BrokerPoorsantDetailInsert]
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
			ExecuteCommand(txtQ);

			// The foreign key to tblKala ensures every line finds its product in the INNER JOIN.
			// Each row carries both the percentage and the product's descriptive columns.
			txtQ = @"CREATE PROCEDURE [dbo].[usp_BrokerPoorsantDetailSelectByBrokerPoorsantId]
(
	@BrokerPoorsantId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Bpd.BrokerPoorsantDetailId, Bpd.BrokerPoorsantId, Bpd.GKalaId, Bpd.PoorsantPercent, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.FaniNo,
    Kl.PeygiriNo, Kl.SCALE, Kl.barCode, Kl.KalaDesc, Kl.KalaDesc2, Kl.KalaDesc3, Kl.KalaDesc4, Kl.IranCode
FROM  dbo.BrokerPoorsantDetail AS Bpd INNER JOIN dbo.tblKala AS Kl ON Bpd.GKalaId = Kl.GKalaID
WHERE [BrokerPoorsantId] = @BrokerPoorsantId";
			ExecuteCommand(txtQ);

			// Removes every percentage line of a sheet. It has to run before
			// usp_BrokerPoorsantDelete, and it can be followed by new
			// usp_BrokerPoorsantDetailInsert calls to rewrite the lines of a sheet.
			txtQ = @"CREATE PROCEDURE [dbo].[usp_BrokerPoorsantDetailDeleteByBrokerPoorsantId]
(
	@BrokerPoorsantId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[BrokerPoorsantDetail]
WHERE
	[BrokerPoorsantId] = @BrokerPoorsantId";
			ExecuteCommand(txtQ);
		}
		#endregion
	}
}
