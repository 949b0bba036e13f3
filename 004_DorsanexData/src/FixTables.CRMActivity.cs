/*
 * Brings the CRMActivity table, its stored procedures and its view up to the current shape by
 * sending a fixed sequence of SQL batches through ExecuteCommand. Columns are added first, the old
 * int reference columns are dropped and the primary key is rebuilt on GCRMActivityID. The insert
 * and update procedures are then redefined to write the new columns. A placeholder view is created
 * so it can be altered, GirandeId and SenderId are backfilled from TUA_User, and the full
 * View_CRMActivity is defined, which the select procedures read from. Later steps use objects
 * created by earlier ones, so the order must be kept.
 */
namespace Dorsanex.Data {
    public partial class FixTables {
        /// <summary>
        /// The final ALTER VIEW joins dbo.CommunicationReason, so CommunicationReason() must have
        /// created that table before this method runs, or that step fails.
        /// </summary>
        public void CRMActivity() {
            // The result columns are nullable so existing rows stay valid. The result date and
            // time are stored as 10- and 5-character strings rather than date types, and the
            // procedures below pass them through unchanged.
            string commandText = @"ALTER TABLE dbo.CRMActivity ADD
	GCRMActivityResultID uniqueidentifier NULL,
	CRMActivityResultDesc nvarchar(500) NULL,
	CRMActivityResultDate nvarchar(10) NULL,
	CRMActivityResultTime nvarchar(5) NULL";
            ExecuteCommand(commandText);

            // Makes both Campain columns nullable; the two ALTER statements go out as one batch.
            commandText = @"ALTER TABLE dbo.Campain ALTER COLUMN CampainTypeID int NULL
ALTER TABLE dbo.Campain ALTER COLUMN CRMPriceListID int NULL";
            ExecuteCommand(commandText);

            commandText = @"ALTER TABLE dbo.CRMActivity ADD
	BMName uniqueidentifier NULL,
	GFormId uniqueidentifier NULL,
	WfInstanceId uniqueidentifier NULL,
	GActivityID uniqueidentifier NULL";
            ExecuteCommand(commandText);

            commandText = @"ALTER TABLE dbo.CRMActivity ADD
	OperKind tinyint NULL,
    GOperId uniqueidentifier NULL";
            ExecuteCommand(commandText);

            // Drops the older int customer, product, employee, campaign and response columns; the
            // procedures below write GCustomerID, GCustomerProductID, GEmployeeID, GCampainID and
            // GResponseTypeID instead.
            commandText = @"ALTER TABLE dbo.CRMActivity DROP COLUMN CustomerID, CustomerProductID, EmployeeID, CampainID, ResponseTypeID";
            ExecuteCommand(commandText);

            // The old key constraint must be dropped first because the new one reuses the name
            // PK_CRMActivity; adding it before the drop would fail on the duplicate name.
            commandText = @"ALTER TABLE dbo.CRMActivity DROP CONSTRAINT PK_CRMActivity";
            ExecuteCommand(commandText);

            // Rebuilds the clustered primary key on GCRMActivityID, which the insert procedure
            // generates with NEWID() and the update and single-row select filter on.
            commandText = @"ALTER TABLE dbo.CRMActivity ADD CONSTRAINT
	PK_CRMActivity PRIMARY KEY CLUSTERED
	(
	GCRMActivityID
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(commandText);

            // GirandeId and SenderId are added here and must exist before the backfill updates
            // further down fill them from TUA_User.
            commandText = @"ALTER TABLE dbo.CRMActivity ADD
	uIdSender nvarchar(50) NULL,
	GCrmParentId uniqueidentifier NULL,
	GirandeId uniqueidentifier NULL,
	SenderId uniqueidentifier NULL,
	MohlatDate nvarchar(10) NULL,
	MohlatTime nvarchar(5) NULL";
            ExecuteCommand(commandText);

            commandText = @"ALTER TABLE CrmActivity ADD GTemplateID uniqueidentifier null";
            ExecuteCommand(commandText);

            commandText = @"ALTER TABLE CrmActivity ADD CommunicationReason int null";
            ExecuteCommand(commandText);

            // Runevesht is only added as a column; neither procedure below writes it, though
            // View_CRMActivity exposes it.
            commandText = @"ALTER TABLE CrmActivity ADD Runevesht bit null";
            ExecuteCommand(commandText);

            commandText = @"ALTER TABLE CrmActivity ADD CommunicationType int null";
            ExecuteCommand(commandText);

            // The insert procedure creates the key itself with NEWID() and returns it as a one-row
            // result named GCRMActivityID; NOCOUNT ON keeps the row-count message from coming
            // before that result. Callers may omit any parameter that has a default: NobatCount
            // then becomes 1, CommunicationType and CommunicationReason become 0, and the rest
            // become NULL.
            commandText = @"ALTER PROCEDURE [dbo].[usp_CRMActivityInsert]
(
	@GCustomerID uniqueidentifier,
	@GCustomerProductID uniqueidentifier,
	@CRMActivityKindID int,
	@CRMActivityTitle nvarchar(150),
	@CRMActivityDesc nvarchar(4000),
	@DueDate nchar(10),
	@DueTime nchar(5),
	@GEmployeeID uniqueidentifier,
	@CRMActivityStatusCode tinyint,
	@ActivityTime nchar(5),
	@ActivityCost decimal,
    @ActivityPriority tinyint,
    @ActivityPlace tinyint,
    @TempNo nvarchar(50),
    @TempDate nchar(10),
	@uId nvarchar(50),
	@IsCampainResponseType bit = NULL,
	@GCampainID uniqueidentifier = NULL,
	@GResponseTypeID uniqueidentifier = NULL,
	@NobatCount int = 1,
    @GSaleFactorID uniqueidentifier = NULL,
    @GKalaID uniqueidentifier = NULL,
    @GEshterakTypeId uniqueidentifier = NULL,
    @OperKind tinyint = NULL,
    @GOperId uniqueidentifier = NULL,
    @GCRMActivityResultID uniqueidentifier = NULL,
    @CRMActivityResultDesc nvarchar(500) = NULL,
    @CRMActivityResultDate nvarchar(10) = NULL,
    @CRMActivityResultTime nvarchar(5) = NULL,
    @uIdSender nvarchar(50) = NULL,
	@GCrmParentId uniqueidentifier = NULL,
	@GirandeId uniqueidentifier = NULL,
	@SenderId uniqueidentifier = NULL,
	@MohlatDate nvarchar(10) = NULL,
	@MohlatTime nvarchar(5) = NULL,
    @CommunicationType int = 0,
    @CommunicationReason int = 0
)
AS
SET NOCOUNT ON
DECLARE @GCRMActivityID UNIQUEIDENTIFIER
SET @GCRMActivityID =NEWID()
INSERT INTO [CRMActivity]
	([GCRMActivityID]
	,[GCustomerID]
	,[GCustomerProductID]
	,[CRMActivityKindID]
	,[CRMActivityTitle]
	,[CRMActivityDesc]
	,[DueDate]
	,[DueTime]
	,[GEmployeeID]
	,[CRMActivityStatusCode]
	,[ActivityTime]
	,[ActivityCost]
	,[ActivityPriority]
	,[ActivityPlace]
	,[TempNo]
	,[TempDate]
	,[uId]
	,[IsCampainResponseType]
	,[GCampainID]
	,[GResponseTypeID]
	,[NobatCount]
	,[GSaleFactorID]
	,[GKalaID]
	,[GEshterakTypeId]
	,[OperKind]
	,[GOperId]
	,[GCRMActivityResultID]
	,[CRMActivityResultDesc]
	,[CRMActivityResultDate]
	,[CRMActivityResultTime]
    ,[uIdSender]
	,[GCrmParentId]
	,[GirandeId]
	,[SenderId]
	,[MohlatDate]
	,[MohlatTime]
    ,[CommunicationType]
    ,[CommunicationReason]
)
 VALUES (
	@GCRMActivityID,
	@GCustomerID,
	@GCustomerProductID,
	@CRMActivityKindID,
	@CRMActivityTitle,
	@CRMActivityDesc,
	@DueDate,
	@DueTime,
	@GEmployeeID,
	@CRMActivityStatusCode,
	@ActivityTime,
	@ActivityCost,
    @ActivityPriority,
    @ActivityPlace,
    @TempNo,
    @TempDate,
	@uId,
    @IsCampainResponseType,
	@GCampainID,
	@GResponseTypeID,
	@NobatCount,
	@GSaleFactorID,
	@GKalaID,
	@GEshterakTypeId,
    @OperKind,
    @GOperId,
    @GCRMActivityResultID,
    @CRMActivityResultDesc,
    @CRMActivityResultDate,
    @CRMActivityResultTime,
    @uIdSender,
	@GCrmParentId,
	@GirandeId,
	@SenderId,
	@MohlatDate,
	@MohlatTime,
    @CommunicationType,
    @CommunicationReason
)
SELECT @GCRMActivityID AS GCRMActivityID";
            ExecuteCommand(commandText);

            // The update overwrites every listed column from its parameter, so an omitted optional
            // parameter writes its default (NULL, 1 or 0) over the stored value. GSaleFactorID,
            // GKalaID, GEshterakTypeId, OperKind and GOperId are not parameters and keep the
            // values set on insert. A GCRMActivityID with no match updates no rows and raises no
            // error.
            commandText = @"ALTER PROCEDURE [dbo].[usp_CRMActivityUpdate]
(
    @GCRMActivityID uniqueidentifier,
	@GCustomerID uniqueidentifier,
	@GCustomerProductID uniqueidentifier,
	@CRMActivityKindID int,
	@CRMActivityTitle nvarchar(150),
	@CRMActivityDesc nvarchar(4000),
	@DueDate nchar(10),
	@DueTime nchar(5),
	@GEmployeeID uniqueidentifier,
	@CRMActivityStatusCode tinyint,
	@ActivityTime nchar(5),
	@ActivityCost decimal,
    @ActivityPriority tinyint,
    @ActivityPlace tinyint,
    @TempNo nvarchar(50),
    @TempDate nchar(10),
	@uId nvarchar(50),
	@IsCampainResponseType bit = NULL,
	@GCampainID uniqueidentifier = NULL,
	@GResponseTypeID uniqueidentifier = NULL,
	@NobatCount int = 1,
    @GCRMActivityResultID uniqueidentifier = NULL,
    @CRMActivityResultDesc nvarchar(500) = NULL,
    @CRMActivityResultDate nvarchar(10) = NULL,
    @CRMActivityResultTime nvarchar(5) = NULL,
    @uIdSender nvarchar(50) = NULL,
	@GCrmParentId uniqueidentifier = NULL,
	@GirandeId uniqueidentifier = NULL,
	@SenderId uniqueidentifier = NULL,
	@MohlatDate nvarchar(10) = NULL,
	@MohlatTime nvarchar(5) = NULL,
    @CommunicationType int = 0,
    @CommunicationReason int = 0
)
AS
SET NOCOUNT ON
UPDATE
	[CRMActivity]
SET
	[GCustomerID] = @GCustomerID,
	[GCustomerProductID] = @GCustomerProductID,
	[CRMActivityKindID] = @CRMActivityKindID,
	[CRMActivityTitle] = @CRMActivityTitle,
	[CRMActivityDesc] = @CRMActivityDesc,
	[DueDate] = @DueDate,
	[DueTime] = @DueTime,
	[GEmployeeID] = @GEmployeeID,
	[CRMActivityStatusCode] = @CRMActivityStatusCode,
	[ActivityTime] = @ActivityTime,
	[ActivityCost] = @ActivityCost,
	[ActivityPriority] = @ActivityPriority,
	[ActivityPlace] = @ActivityPlace,
	[TempDate] = @TempDate,
	[TempNo] = @TempNo,
	[uId] = @uId,
	[IsCampainResponseType] = @IsCampainResponseType,
	[GCampainID] = @GCampainID,
	[GResponseTypeID] = @GResponseTypeID,
	[NobatCount] = @NobatCount,
    [GCRMActivityResultID] = @GCRMActivityResultID,
    [CRMActivityResultDesc] = @CRMActivityResultDesc,
    [CRMActivityResultDate] = @CRMActivityResultDate,
    [CRMActivityResultTime] = @CRMActivityResultTime,
    [uIdSender] = @uIdSender,
    [GCrmParentId] = @GCrmParentId,
    [GirandeId] = @GirandeId,
    [SenderId] = @SenderId,
    [MohlatDate] = @MohlatDate,
    [MohlatTime] = @MohlatTime,
    [CommunicationType] = @CommunicationType,
    [CommunicationReason] = @CommunicationReason
WHERE [GCRMActivityID] = @GCRMActivityID";
            ExecuteCommand(commandText);

            // A bare view is created only so that the ALTER VIEW below has an object to alter;
            // ALTER VIEW fails when the view does not exist.
            commandText = @"CREATE VIEW [dbo].[View_CRMActivity]
                            AS
                            SELECT * FROM CRMActivity";
            ExecuteCommand(commandText);

            // Fills GirandeId with the GuCode of the TUA_User row whose uID matches the activity's
            // uId. It touches only rows whose GirandeId is NULL or equal to the literal in the
            // WHERE clause. COLLATE Arabic_CI_AS makes the match case-insensitive, so uId values
            // that differ only in letter case still join.
            commandText = @"Update CRMActivity Set GirandeId = Xpr.GuCode From
                            dbo.TUA_User AS Xpr Inner Join CRMActivity CRA
                                ON CRA.uId COLLATE Arabic_CI_AS = Xpr.uID
                        Where GirandeId Is NULL Or GirandeId = '00000000-0000-0000-0000-000000000000' ";
            ExecuteCommand(commandText);
            // Same backfill for SenderId, matched on uIdSender instead of uId.
            commandText = @"Update CRMActivity Set SenderId = Xpr.GuCode From
                            dbo.TUA_User AS Xpr Inner Join CRMActivity CRA
                                ON CRA.uIdSender COLLATE Arabic_CI_AS = Xpr.uID
                        Where SenderId Is NULL Or SenderId = '00000000-0000-0000-0000-000000000000' ";
            ExecuteCommand(commandText);

            // The two INNER JOINs to CRMActivityKind and CRMActivityStatus drop any activity whose
            // kind or status code has no row there, so such activities are hidden from every
            // select procedure. All other lookups are LEFT joins and give NULL when the row is
            // missing. Phone wraps each part in ISNULL: CityTelCode 21, Phone 1234 and a NULL
            // Mobile give [21]1234-. The self-join Prnt supplies the parent's TempNo and DueDate
            // through GCrmParentId.
            commandText = @"ALTER VIEW [dbo].[View_CRMActivity]
AS
SELECT CRA.GCRMActivityID, CRA.CRMActivityID, CRA.GCustomerID, CRA.GCustomerProductID, CRA.CRMActivityKindID, Cust.Address, Cust.Mobile, CRA.CRMActivityTitle, CRA.CRMActivityDesc, CRA.DueDate, CRA.DueTime,
    CRA.GEmployeeID, CRA.CRMActivityStatusCode, CRA.ActivityTime, CRA.ActivityCost, CRA.ActivityPriority, CRA.ActivityPlace, Cak.CRMActivityKindName, Cas.CRMActivityStatusName, Cust.EshterakNo, CRA.TempNo,
    CRA.TempDate, Cust.CompanyName, Pr.KalaNo AS ProductNo, Pr.KalaName AS ProductName, '' AS TypeSaleName, Pr.GroupName AS KalaGroupName, CRA.FileName, CRA.Attachment, CRA.DestinationAddress, CRA.uId,
    Xpr.uName, '[' + ISNULL(Cust.CityTelCode, '') + ']' + ISNULL(Cust.Phone, '') + '-' + ISNULL(Cust.Mobile, '') AS Phone, CRA.GCampainID, CRA.GResponseTypeID, CRA.IsCampainResponseType, CP.Name AS CampainName,
    RT.ResponseTypeName, Cust.CityNameFarsi, Cust.ProvinceName, Cust.FaxNo, Cust.EconomNo, Cust.RegistNo, Cust.PostCode, Cust.Email, Cust.Semat, Cust.Name AS CustName, Cust.Code AS CustNo, Cust.WebSite,
    CRA.NobatCount, CRA.GCRMActivityResultID, CAr.CRMActivityResultTitle, CRA.CRMActivityResultDesc, CRA.CRMActivityResultDate, CRA.CRMActivityResultTime, CRA.GEshterakTypeId, Est.EshterakTypeName, CRA.GKalaID,
    Kl.KalaNo, Kl.KalaName, CRA.GOperId, CRA.GSaleFactorID, CRA.OperKind, Op.Title AS OperKindName, CRA.uIdSender, SUsr.uName AS uSenderName, CRA.GCrmParentId, Prnt.TempNo AS ParentTempNo,
    Prnt.DueDate AS ParentDueDate, CRA.GirandeId, Grnd.SubDetailName AS GirandeName, CRA.SenderId, Sndr.SubDetailName AS SenderName, CRA.MohlatDate, CRA.MohlatTime, CRA.BMName, CRA.GFormId, CRA.WfInstanceId,
    CRA.GActivityID, CRA.CommunicationType, CRA.CommunicationReason, CRA.Runevesht, Cmr.CommunicationReasonTitle AS CommunicationReasonName
FROM dbo.CRMActivity AS CRA INNER JOIN
    dbo.CRMActivityKind AS Cak ON Cak.CRMActivityKindID = CRA.CRMActivityKindID INNER JOIN
    dbo.CRMActivityStatus AS Cas ON CRA.CRMActivityStatusCode = Cas.CRMActivityStatusCode LEFT OUTER JOIN
    dbo.View_Customer AS Cust ON CRA.GCustomerID = Cust.GCustomerID LEFT OUTER JOIN
    dbo.ResponseType AS RT ON RT.GResponseTypeID = CRA.GResponseTypeID LEFT OUTER JOIN
    dbo.Campain AS CP ON CRA.GCampainID = CP.GCampainID LEFT OUTER JOIN
    dbo.TUA_User AS Xpr ON CRA.uId = Xpr.uID LEFT OUTER JOIN
    dbo.CRMActivityResult AS CAr ON CRA.GCRMActivityResultID = CAr.GCRMActivityResultID LEFT OUTER JOIN
    dbo.CustomerProduct AS CtP ON CRA.GCustomerProductID = CtP.GCustomerProductID LEFT OUTER JOIN
    dbo.View_KalaService AS Pr ON Pr.GKalaID = CtP.GProductID LEFT OUTER JOIN
    dbo.View_KalaService AS Kl ON Kl.GKalaID = CRA.GKalaID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sndr ON Sndr.GSubDetailID = CRA.SenderId LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Grnd ON Grnd.GSubDetailID = CRA.GirandeId LEFT OUTER JOIN
    dbo.TUA_User AS SUsr ON SUsr.uID = CRA.uIdSender LEFT OUTER JOIN
    dbo.OperKind AS Op ON Op.Code = CRA.OperKind LEFT OUTER JOIN
    dbo.CRMActivity AS Prnt ON CRA.GCrmParentId = Prnt.GCRMActivityID LEFT OUTER JOIN
    dbo.EshterakType AS Est ON CRA.GEshterakTypeId = Est.GEshterakTypeId LEFT OUTER JOIN
    dbo.CommunicationReason AS Cmr ON CRA.CommunicationReason = Cmr.CommunicationReasonId";
            ExecuteCommand(commandText);

            // Each filter turns off on a sentinel value: an empty @FromDate skips the date range,
            // a NULL @GCustomerId skips the customer and 0 skips the communication reason. DueDate
            // is compared as a string, so the range is lexical. ISNULL on KalaName keeps
            // activities that have no Kala: without it, NULL <> literal is unknown and those rows
            // would drop out.
            commandText = @"ALTER PROCEDURE [dbo].[usp_CRMActivitySelectAllByDate]
(
	@FromDate Nvarchar(10),
	@ToDate Nvarchar(10),
	@GCustomerId uniqueidentifier,
	@CommunicationReasonId int
)
AS
SET NOCOUNT ON
SELECT * FROM View_CRMActivity
WHERE (DueDate BETWEEN @FromDate AND @ToDate OR @FromDate = '')
    AND ISNULL(KalaName, '') <> N'حذف شده'
    AND (GCustomerID = @GCustomerId OR @GCustomerId IS NULL)
    AND (CommunicationReason = @CommunicationReasonId OR @CommunicationReasonId = 0)";
            ExecuteCommand(commandText);

            // Reads through the view, so the kind and status inner joins filter these results too.
            commandText = @"ALTER PROCEDURE [dbo].[usp_CRMActivitySelectAllByCustomerID]
(
	@GCustomerID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM View_CRMActivity WHERE [GCustomerID] = @GCustomerID";
            ExecuteCommand(commandText);

            // Returns every row of the view with no filter.
            commandText = @"ALTER PROCEDURE [dbo].[usp_CRMActivitySelectAll] AS
SET NOCOUNT ON
SELECT * FROM View_CRMActivity";
            ExecuteCommand(commandText);

            // An unknown id returns an empty result rather than an error.
            commandText = @"ALTER PROCEDURE [dbo].[usp_CRMActivitySelect]
(
	@GCRMActivityID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM View_CRMActivity WHERE GCRMActivityID = @GCRMActivityID";
            ExecuteCommand(commandText);

        }
    }
}
