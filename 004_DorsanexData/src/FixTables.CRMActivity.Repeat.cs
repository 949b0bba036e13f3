/*
 * Upgrades the activity table and everything that reads or writes it. New columns are added, a few
 * old link columns are dropped, and the clustered key is rebuilt on GCRMActivityID. The insert,
 * update and select procedures and View_CRMActivity are then redefined to carry the new fields.
 * Each statement goes through ExecuteCommand on its own, and the order matters: columns must exist
 * before the procedures and the view name them, the view must be created before it is altered, and
 * every select procedure reads from the view. The view also joins CommunicationReason and
 * CRMActivityStatus, so those tables must exist when it is altered.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {

        private void CRMActivity()
        {
            // Result fields for an activity. Date and time are kept as text of at most 10 and 5
            // characters, the same widths the procedures below declare for their parameters.
            string sql = "ALTER TABLE dbo.CRMActivity ADD\r\n" +
                "\tGCRMActivityResultID uniqueidentifier NULL,\r\n" +
                "\tCRMActivityResultDesc nvarchar(500) NULL,\r\n" +
                "\tCRMActivityResultDate nvarchar(10) NULL,\r\n" +
                "\tCRMActivityResultTime nvarchar(5) NULL";
            ExecuteCommand(sql);

            // Lets a campaign row be stored without a type or a price list; both columns become
            // nullable in one batch.
            sql = "ALTER TABLE dbo.Campain ALTER COLUMN CampainTypeID int NULL\r\n" +
                "ALTER TABLE dbo.Campain ALTER COLUMN CRMPriceListID int NULL";
            ExecuteCommand(sql);

            // The insert procedure below does not list these columns, so rows it creates get NULL
            // here. The view returns them unchanged.
            sql = "ALTER TABLE dbo.CRMActivity ADD\r\n" +
                "\tBMName uniqueidentifier NULL,\r\n" +
                "\tGFormId uniqueidentifier NULL,\r\n" +
                "\tWfInstanceId uniqueidentifier NULL,\r\n" +
                "\tGActivityID uniqueidentifier NULL";
            ExecuteCommand(sql);

            // OperKind is matched in the view against OperKind.Code to produce OperKindName;
            // GOperId is only passed through.
            sql = "ALTER TABLE dbo.CRMActivity ADD\r\n" +
                "\tOperKind tinyint NULL,\r\n" +
                "    GOperId uniqueidentifier NULL";
            ExecuteCommand(sql);

            // Removes the integer link columns. From here on, the procedures and the view reach
            // customer, product, employee, campaign and response type only through the G-prefixed
            // uniqueidentifier columns.
            sql = "ALTER TABLE dbo.CRMActivity DROP COLUMN CustomerID, CustomerProductID, EmployeeID, CampainID, ResponseTypeID";
            ExecuteCommand(sql);

            // The key is dropped and then added again under the same name, because a constraint
            // name cannot exist twice. Between these two commands the table has no primary key.
            sql = "ALTER TABLE dbo.CRMActivity DROP CONSTRAINT PK_CRMActivity";
            ExecuteCommand(sql);

            // GCRMActivityID becomes the clustered primary key, so every existing row must hold a
            // non-null, unique value in it or this statement fails. The insert procedure fills it
            // with NEWID().
            sql = "ALTER TABLE dbo.CRMActivity ADD CONSTRAINT\r\n" +
                "\tPK_CRMActivity PRIMARY KEY CLUSTERED\r\n" +
                "\t(\r\n" +
                "\tGCRMActivityID\r\n" +
                "\t) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sql);

            // Routing columns. In the view, GirandeId and SenderId are matched against
            // tblSubDetailGroup, and uIdSender against TUA_User. GCrmParentId is matched against
            // another activity row to show that parent's TempNo and DueDate.
            sql = "ALTER TABLE dbo.CRMActivity ADD\r\n" +
                "\tuIdSender nvarchar(50) NULL,\r\n" +
                "\tGCrmParentId uniqueidentifier NULL,\r\n" +
                "\tGirandeId uniqueidentifier NULL,\r\n" +
                "\tSenderId uniqueidentifier NULL,\r\n" +
                "\tMohlatDate nvarchar(10) NULL,\r\n" +
                "\tMohlatTime nvarchar(5) NULL";
            ExecuteCommand(sql);

            // Neither the procedures nor the view below name GTemplateID.
            sql = "ALTER TABLE CrmActivity ADD GTemplateID uniqueidentifier null";
            ExecuteCommand(sql);

            // Holds a CommunicationReasonId as a plain int with no foreign key. The value 0, which
            // both procedures use as their default, can therefore be stored even though no lookup
            // row has that id.
            sql = "ALTER TABLE CrmActivity ADD CommunicationReason int null";
            ExecuteCommand(sql);

            // Runevesht is passed through by the view only. Neither procedure sets it, so rows
            // created by the insert procedure hold NULL.
            sql = "ALTER TABLE CrmActivity ADD Runevesht bit null";
            ExecuteCommand(sql);

            // No lookup table is joined for this value, so the view returns only the number.
            sql = "ALTER TABLE CrmActivity ADD CommunicationType int null";
            ExecuteCommand(sql);

            // ALTER PROCEDURE replaces the whole parameter list and body of an existing procedure.
            // The key is generated here with NEWID() and returned as a one-row result named
            // GCRMActivityID. With NOCOUNT on, that row is the only output, so a caller reads the
            // new id from it. Parameters from @IsCampainResponseType onward may be omitted: the
            // uniqueidentifier and text ones then store NULL, @NobatCount stores 1, and
            // @CommunicationType and @CommunicationReason store 0.
            sql = "ALTER PROCEDURE [dbo].[usp_CRMActivityInsert]\r\n" +
                "(\r\n" +
                "\t@GCustomerID uniqueidentifier,\r\n" +
                "\t@GCustomerProductID uniqueidentifier,\r\n" +
                "\t@CRMActivityKindID int,\r\n" +
                "\t@CRMActivityTitle nvarchar(150),\r\n" +
                "\t@CRMActivityDesc nvarchar(4000),\r\n" +
                "\t@DueDate nchar(10),\r\n" +
                "\t@DueTime nchar(5),\r\n" +
                "\t@GEmployeeID uniqueidentifier,\r\n" +
                "\t@CRMActivityStatusCode tinyint,\r\n" +
                "\t@ActivityTime nchar(5),\r\n" +
                "\t@ActivityCost decimal,\r\n" +
                "    @ActivityPriority tinyint,\r\n" +
                "    @ActivityPlace tinyint,\r\n" +
                "    @TempNo nvarchar(50),\r\n" +
                "    @TempDate nchar(10),\r\n" +
                "\t@uId nvarchar(50),\r\n" +
                "\t@IsCampainResponseType bit = NULL,\r\n" +
                "\t@GCampainID uniqueidentifier = NULL,\r\n" +
                "\t@GResponseTypeID uniqueidentifier = NULL,\r\n" +
                "\t@NobatCount int = 1,\r\n" +
                "    @GSaleFactorID uniqueidentifier = NULL,\r\n" +
                "    @GKalaID uniqueidentifier = NULL,\r\n" +
                "    @GEshterakTypeId uniqueidentifier = NULL,\r\n" +
                "    @OperKind tinyint = NULL,\r\n" +
                "    @GOperId uniqueidentifier = NULL,\r\n" +
                "    @GCRMActivityResultID uniqueidentifier = NULL,\r\n" +
                "    @CRMActivityResultDesc nvarchar(500) = NULL,\r\n" +
                "    @CRMActivityResultDate nvarchar(10) = NULL,\r\n" +
                "    @CRMActivityResultTime nvarchar(5) = NULL,\r\n" +
                "    @uIdSender nvarchar(50) = NULL,\r\n" +
                "\t@GCrmParentId uniqueidentifier = NULL,\r\n" +
                "\t@GirandeId uniqueidentifier = NULL,\r\n" +
                "\t@SenderId uniqueidentifier = NULL,\r\n" +
                "\t@MohlatDate nvarchar(10) = NULL,\r\n" +
                "\t@MohlatTime nvarchar(5) = NULL,\r\n" +
                "    @CommunicationType int = 0,\r\n" +
                "    @CommunicationReason int = 0\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @GCRMActivityID UNIQUEIDENTIFIER\r\n" +
                "SET @GCRMActivityID =NEWID()\r\n" +
                "INSERT INTO [CRMActivity]\r\n" +
                "\t([GCRMActivityID]\r\n" +
                "\t,[GCustomerID]\r\n" +
                "\t,[GCustomerProductID]\r\n" +
                "\t,[CRMActivityKindID]\r\n" +
                "\t,[CRMActivityTitle]\r\n" +
                "\t,[CRMActivityDesc]\r\n" +
                "\t,[DueDate]\r\n" +
                "\t,[DueTime]\r\n" +
                "\t,[GEmployeeID]\r\n" +
                "\t,[CRMActivityStatusCode]\r\n" +
                "\t,[ActivityTime]\r\n" +
                "\t,[ActivityCost]\r\n" +
                "\t,[ActivityPriority]\r\n" +
                "\t,[ActivityPlace]\r\n" +
                "\t,[TempNo]\r\n" +
                "\t,[TempDate]\r\n" +
                "\t,[uId]\r\n" +
                "\t,[IsCampainResponseType]\r\n" +
                "\t,[GCampainID]\r\n" +
                "\t,[GResponseTypeID]\r\n" +
                "\t,[NobatCount]\r\n" +
                "\t,[GSaleFactorID]\r\n" +
                "\t,[GKalaID]\r\n" +
                "\t,[GEshterakTypeId]\r\n" +
                "\t,[OperKind]\r\n" +
                "\t,[GOperId]\r\n" +
                "\t,[GCRMActivityResultID]\r\n" +
                "\t,[CRMActivityResultDesc]\r\n" +
                "\t,[CRMActivityResultDate]\r\n" +
                "\t,[CRMActivityResultTime]\r\n" +
                "    ,[uIdSender]\r\n" +
                "\t,[GCrmParentId]\r\n" +
                "\t,[GirandeId]\r\n" +
                "\t,[SenderId]\r\n" +
                "\t,[MohlatDate]\r\n" +
                "\t,[MohlatTime]\r\n" +
                "    ,[CommunicationType]\r\n" +
                "    ,[CommunicationReason]\r\n" +
                ")\r\n" +
                " VALUES (\r\n" +
                "\t@GCRMActivityID,\r\n" +
                "\t@GCustomerID,\r\n" +
                "\t@GCustomerProductID,\r\n" +
                "\t@CRMActivityKindID,\r\n" +
                "\t@CRMActivityTitle,\r\n" +
                "\t@CRMActivityDesc,\r\n" +
                "\t@DueDate,\r\n" +
                "\t@DueTime,\r\n" +
                "\t@GEmployeeID,\r\n" +
                "\t@CRMActivityStatusCode,\r\n" +
                "\t@ActivityTime,\r\n" +
                "\t@ActivityCost,\r\n" +
                "    @ActivityPriority,\r\n" +
                "    @ActivityPlace,\r\n" +
                "    @TempNo,\r\n" +
                "    @TempDate,\r\n" +
                "\t@uId,\r\n" +
                "    @IsCampainResponseType,\r\n" +
                "\t@GCampainID,\r\n" +
                "\t@GResponseTypeID,\r\n" +
                "\t@NobatCount,\r\n" +
                "\t@GSaleFactorID,\r\n" +
                "\t@GKalaID,\r\n" +
                "\t@GEshterakTypeId,\r\n" +
                "    @OperKind,\r\n" +
                "    @GOperId,\r\n" +
                "    @GCRMActivityResultID,\r\n" +
                "    @CRMActivityResultDesc,\r\n" +
                "    @CRMActivityResultDate,\r\n" +
                "    @CRMActivityResultTime,\r\n" +
                "    @uIdSender,\r\n" +
                "\t@GCrmParentId,\r\n" +
                "\t@GirandeId,\r\n" +
                "\t@SenderId,\r\n" +
                "\t@MohlatDate,\r\n" +
                "\t@MohlatTime,\r\n" +
                "    @CommunicationType,\r\n" +
                "    @CommunicationReason\r\n" +
                ")\r\n" +
                "SELECT @GCRMActivityID AS GCRMActivityID";
            ExecuteCommand(sql);

            // Every column in the SET list is overwritten, so an optional parameter the caller
            // leaves out resets its column to the default. For example, a call without
            // @CommunicationReason sets that column to 0 and sets MohlatDate to NULL. OperKind,
            // GOperId, GSaleFactorID, GKalaID and GEshterakTypeId are not in the SET list, so they
            // keep their stored values. If @GCRMActivityID matches no row, nothing changes.
            sql = "ALTER PROCEDURE [dbo].[usp_CRMActivityUpdate]\r\n" +
                "(\r\n" +
                "    @GCRMActivityID uniqueidentifier,\r\n" +
                "\t@GCustomerID uniqueidentifier,\r\n" +
                "\t@GCustomerProductID uniqueidentifier,\r\n" +
                "\t@CRMActivityKindID int,\r\n" +
                "\t@CRMActivityTitle nvarchar(150),\r\n" +
                "\t@CRMActivityDesc nvarchar(4000),\r\n" +
                "\t@DueDate nchar(10),\r\n" +
                "\t@DueTime nchar(5),\r\n" +
                "\t@GEmployeeID uniqueidentifier,\r\n" +
                "\t@CRMActivityStatusCode tinyint,\r\n" +
                "\t@ActivityTime nchar(5),\r\n" +
                "\t@ActivityCost decimal,\r\n" +
                "    @ActivityPriority tinyint,\r\n" +
                "    @ActivityPlace tinyint,\r\n" +
                "    @TempNo nvarchar(50),\r\n" +
                "    @TempDate nchar(10),\r\n" +
                "\t@uId nvarchar(50),\r\n" +
                "\t@IsCampainResponseType bit = NULL,\r\n" +
                "\t@GCampainID uniqueidentifier = NULL,\r\n" +
                "\t@GResponseTypeID uniqueidentifier = NULL,\r\n" +
                "\t@NobatCount int = 1,\r\n" +
                "    @GCRMActivityResultID uniqueidentifier = NULL,\r\n" +
                "    @CRMActivityResultDesc nvarchar(500) = NULL,\r\n" +
                "    @CRMActivityResultDate nvarchar(10) = NULL,\r\n" +
                "    @CRMActivityResultTime nvarchar(5) = NULL,\r\n" +
                "    @uIdSender nvarchar(50) = NULL,\r\n" +
                "\t@GCrmParentId uniqueidentifier = NULL,\r\n" +
                "\t@GirandeId uniqueidentifier = NULL,\r\n" +
                "\t@SenderId uniqueidentifier = NULL,\r\n" +
                "\t@MohlatDate nvarchar(10) = NULL,\r\n" +
                "\t@MohlatTime nvarchar(5) = NULL,\r\n" +
                "    @CommunicationType int = 0,\r\n" +
                "    @CommunicationReason int = 0\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "UPDATE\r\n" +
                "\t[CRMActivity]\r\n" +
                "SET\r\n" +
                "\t[GCustomerID] = @GCustomerID,\r\n" +
                "\t[GCustomerProductID] = @GCustomerProductID,\r\n" +
                "\t[CRMActivityKindID] = @CRMActivityKindID,\r\n" +
                "\t[CRMActivityTitle] = @CRMActivityTitle,\r\n" +
                "\t[CRMActivityDesc] = @CRMActivityDesc,\r\n" +
                "\t[DueDate] = @DueDate,\r\n" +
                "\t[DueTime] = @DueTime,\r\n" +
                "\t[GEmployeeID] = @GEmployeeID,\r\n" +
                "\t[CRMActivityStatusCode] = @CRMActivityStatusCode,\r\n" +
                "\t[ActivityTime] = @ActivityTime,\r\n" +
                "\t[ActivityCost] = @ActivityCost,\r\n" +
                "\t[ActivityPriority] = @ActivityPriority,\r\n" +
                "\t[ActivityPlace] = @ActivityPlace,\r\n" +
                "\t[TempDate] = @TempDate,\r\n" +
                "\t[TempNo] = @TempNo,\r\n" +
                "\t[uId] = @uId,\r\n" +
                "\t[IsCampainResponseType] = @IsCampainResponseType,\r\n" +
                "\t[GCampainID] = @GCampainID,\r\n" +
                "\t[GResponseTypeID] = @GResponseTypeID,\r\n" +
                "\t[NobatCount] = @NobatCount,\r\n" +
                "    [GCRMActivityResultID] = @GCRMActivityResultID,\r\n" +
                "    [CRMActivityResultDesc] = @CRMActivityResultDesc,\r\n" +
                "    [CRMActivityResultDate] = @CRMActivityResultDate,\r\n" +
                "    [CRMActivityResultTime] = @CRMActivityResultTime,\r\n" +
                "    [uIdSender] = @uIdSender,\r\n" +
                "    [GCrmParentId] = @GCrmParentId,\r\n" +
                "    [GirandeId] = @GirandeId,\r\n" +
                "    [SenderId] = @SenderId,\r\n" +
                "    [MohlatDate] = @MohlatDate,\r\n" +
                "    [MohlatTime] = @MohlatTime,\r\n" +
                "    [CommunicationType] = @CommunicationType,\r\n" +
                "    [CommunicationReason] = @CommunicationReason\r\n" +
                "WHERE [GCRMActivityID] = @GCRMActivityID";
            ExecuteCommand(sql);

            // A minimal view is created first so that the ALTER VIEW further down has an object to
            // change. CREATE VIEW fails if a view with this name already exists.
            sql = "CREATE VIEW [dbo].[View_CRMActivity]\r\n" +
                "                            AS\r\n" +
                "                            SELECT * FROM CRMActivity";
            ExecuteCommand(sql);

            sql = "Update CRA Set GirandeId = Xpr.GuCode From\r\n" +
                "                            dbo.TUA_User AS Xpr Inner Join CRMActivity CRA\r\n" +
                "                                ON CRA.uId COLLATE Arabic_CI_AS = Xpr.uID\r\n" +
                "                        Where CRA.GirandeId Is NULL Or CRA.GirandeId = '00000000-0000-0000-0000-000000000000' ";
            ExecuteCommand(sql);

            sql = "Update CRA Set SenderId = Xpr.GuCode From\r\n" +
                "                            dbo.TUA_User AS Xpr Inner Join CRMActivity CRA\r\n" +
                "                                ON CRA.uIdSender COLLATE Arabic_CI_AS = Xpr.uID\r\n" +
                "                        Where CRA.SenderId Is NULL Or CRA.SenderId = '00000000-0000-0000-0000-000000000000' ";
            ExecuteCommand(sql);

            // Flattens an activity together with its lookups. Kind and status use INNER JOIN, so
            // an activity whose kind or status code has no matching row is missing from every
            // select procedure. All other joins are LEFT, so a name is NULL when nothing matches;
            // for example, CommunicationReasonName is NULL for reason 0. Phone wraps each part in
            // ISNULL: city code 21, phone 123 and no mobile give '[21]123-'. TUA_User is joined
            // twice, for the activity's user and for its sender. View_KalaService is also joined
            // twice, once for the customer product's item and once for the activity's own GKalaID.
            sql = "ALTER VIEW [dbo].[View_CRMActivity]\r\n" +
                "AS\r\n" +
                "SELECT CRA.GCRMActivityID, CRA.CRMActivityID, CRA.GCustomerID, CRA.GCustomerProductID, CRA.CRMActivityKindID, Cust.Address, Cust.Mobile, CRA.CRMActivityTitle, CRA.CRMActivityDesc, CRA.DueDate, CRA.DueTime,\r\n" +
                "    CRA.GEmployeeID, CRA.CRMActivityStatusCode, CRA.ActivityTime, CRA.ActivityCost, CRA.ActivityPriority, CRA.ActivityPlace, Cak.CRMActivityKindName, Cas.CRMActivityStatusName, Cust.EshterakNo, CRA.TempNo,\r\n" +
                "    CRA.TempDate, Cust.CompanyName, Pr.KalaNo AS ProductNo, Pr.KalaName AS ProductName, '' AS TypeSaleName, Pr.GroupName AS KalaGroupName, CRA.FileName, CRA.Attachment, CRA.DestinationAddress, CRA.uId,\r\n" +
                "    Xpr.uName, '[' + ISNULL(Cust.CityTelCode, '') + ']' + ISNULL(Cust.Phone, '') + '-' + ISNULL(Cust.Mobile, '') AS Phone, CRA.GCampainID, CRA.GResponseTypeID, CRA.IsCampainResponseType, CP.Name AS CampainName,\r\n" +
                "    RT.ResponseTypeName, Cust.CityNameFarsi, Cust.ProvinceName, Cust.FaxNo, Cust.EconomNo, Cust.RegistNo, Cust.PostCode, Cust.Email, Cust.Semat, Cust.Name AS CustName, Cust.Code AS CustNo, Cust.WebSite,\r\n" +
                "    CRA.NobatCount, CRA.GCRMActivityResultID, CAr.CRMActivityResultTitle, CRA.CRMActivityResultDesc, CRA.CRMActivityResultDate, CRA.CRMActivityResultTime, CRA.GEshterakTypeId, Est.EshterakTypeName, CRA.GKalaID,\r\n" +
                "    Kl.KalaNo, Kl.KalaName, CRA.GOperId, CRA.GSaleFactorID, CRA.OperKind, Op.Title AS OperKindName, CRA.uIdSender, SUsr.uName AS uSenderName, CRA.GCrmParentId, Prnt.TempNo AS ParentTempNo,\r\n" +
                "    Prnt.DueDate AS ParentDueDate, CRA.GirandeId, Grnd.SubDetailName AS GirandeName, CRA.SenderId, Sndr.SubDetailName AS SenderName, CRA.MohlatDate, CRA.MohlatTime, CRA.BMName, CRA.GFormId, CRA.WfInstanceId,\r\n" +
                "    CRA.GActivityID, CRA.CommunicationType, CRA.CommunicationReason, CRA.Runevesht, Cmr.CommunicationReasonTitle AS CommunicationReasonName\r\n" +
                "FROM dbo.CRMActivity AS CRA INNER JOIN\r\n" +
                "    dbo.CRMActivityKind AS Cak ON Cak.CRMActivityKindID = CRA.CRMActivityKindID INNER JOIN\r\n" +
                "    dbo.CRMActivityStatus AS Cas ON CRA.CRMActivityStatusCode = Cas.CRMActivityStatusCode LEFT OUTER JOIN\r\n" +
                "    dbo.View_Customer AS Cust ON CRA.GCustomerID = Cust.GCustomerID LEFT OUTER JOIN\r\n" +
                "    dbo.ResponseType AS RT ON RT.GResponseTypeID = CRA.GResponseTypeID LEFT OUTER JOIN\r\n" +
                "    dbo.Campain AS CP ON CRA.GCampainID = CP.GCampainID LEFT OUTER JOIN\r\n" +
                "    dbo.TUA_User AS Xpr ON CRA.uId = Xpr.uID LEFT OUTER JOIN\r\n" +
                "    dbo.CRMActivityResult AS CAr ON CRA.GCRMActivityResultID = CAr.GCRMActivityResultID LEFT OUTER JOIN\r\n" +
                "    dbo.CustomerProduct AS CtP ON CRA.GCustomerProductID = CtP.GCustomerProductID LEFT OUTER JOIN\r\n" +
                "    dbo.View_KalaService AS Pr ON Pr.GKalaID = CtP.GProductID LEFT OUTER JOIN\r\n" +
                "    dbo.View_KalaService AS Kl ON Kl.GKalaID = CRA.GKalaID LEFT OUTER JOIN\r\n" +
                "    dbo.tblSubDetailGroup AS Sndr ON Sndr.GSubDetailID = CRA.SenderId LEFT OUTER JOIN\r\n" +
                "    dbo.tblSubDetailGroup AS Grnd ON Grnd.GSubDetailID = CRA.GirandeId LEFT OUTER JOIN\r\n" +
                "    dbo.TUA_User AS SUsr ON SUsr.uID = CRA.uIdSender LEFT OUTER JOIN\r\n" +
                "    dbo.OperKind AS Op ON Op.Code = CRA.OperKind LEFT OUTER JOIN\r\n" +
                "    dbo.CRMActivity AS Prnt ON CRA.GCrmParentId = Prnt.GCRMActivityID LEFT OUTER JOIN\r\n" +
                "    dbo.EshterakType AS Est ON CRA.GEshterakTypeId = Est.GEshterakTypeId LEFT OUTER JOIN\r\n" +
                "    dbo.CommunicationReason AS Cmr ON CRA.CommunicationReason = Cmr.CommunicationReasonId";
            ExecuteCommand(sql);

            // Each filter switches itself off through a sentinel value. An empty @FromDate drops
            // the date range, a NULL @GCustomerId drops the customer test, and an
            // @CommunicationReasonId of 0 drops the reason test. DueDate is compared as text, so
            // BETWEEN follows date order only while all dates share one zero-padded, year-first
            // layout. Rows whose KalaName equals the fixed text are excluded, while a NULL
            // KalaName becomes '' and the row is kept.
            sql = "ALTER PROCEDURE [dbo].[usp_CRMActivitySelectAllByDate]\r\n" +
                "(\r\n" +
                "\t@FromDate Nvarchar(10),\r\n" +
                "\t@ToDate Nvarchar(10),\r\n" +
                "\t@GCustomerId uniqueidentifier,\r\n" +
                "\t@CommunicationReasonId int\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT * FROM View_CRMActivity\r\n" +
                "WHERE (DueDate BETWEEN @FromDate AND @ToDate OR @FromDate = '')\r\n" +
                "    AND ISNULL(KalaName, '') <> N'حذف شده'\r\n" +
                "    AND (GCustomerID = @GCustomerId OR @GCustomerId IS NULL)\r\n" +
                "    AND (CommunicationReason = @CommunicationReasonId OR @CommunicationReasonId = 0)";
            ExecuteCommand(sql);

            // Returns only that customer's activities. A NULL @GCustomerID matches no row, because
            // = never matches NULL.
            sql = "ALTER PROCEDURE [dbo].[usp_CRMActivitySelectAllByCustomerID]\r\n" +
                "(\r\n" +
                "\t@GCustomerID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT * FROM View_CRMActivity WHERE [GCustomerID] = @GCustomerID";
            ExecuteCommand(sql);

            // Returns every activity the view yields, with no filter. Rows that the view's inner
            // joins leave out are missing here too.
            sql = "ALTER PROCEDURE [dbo].[usp_CRMActivitySelectAll] AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT * FROM View_CRMActivity";
            ExecuteCommand(sql);

            // Looks up an activity by GCRMActivityID, the column made the clustered primary key
            // above.
            sql = "ALTER PROCEDURE [dbo].[usp_CRMActivitySelect]\r\n" +
                "(\r\n" +
                "\t@GCRMActivityID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT * FROM View_CRMActivity WHERE GCRMActivityID = @GCRMActivityID";
            ExecuteCommand(sql);

        }

    }
}
