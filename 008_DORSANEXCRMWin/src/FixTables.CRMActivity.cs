using System;
using System.Data;
using System.Data.SqlClient;

namespace DORSANEX.CRM.Win
{
    /// <summary>
    /// Upgrades the schema for CRM activities. Every statement is sent as its own batch through
    /// ExecuteCommand, and failures do not stop later steps.
    /// </summary>
    public partial class FixTables
    {
#if false // built from FixTables.cs
        SqlConnection SqlCon;
#endif

        private void CRMActivity()
        {
            // The new columns are nullable, so existing rows get NULL and no default is needed. If
            // any column in a statement already exists, the whole statement fails, and so its
            // other columns are not added either.
            string CommandStr = "ALTER TABLE dbo.CRMActivity ADD "
                + "GCRMActivityResultID uniqueidentifier NULL, "
                + "CRMActivityResultDesc nvarchar(500) NULL, "
                + "CRMActivityResultDate nvarchar(10) NULL, "
                + "CRMActivityResultTime nvarchar(5) NULL";

            ExecuteCommand(CommandStr);

            CommandStr = "ALTER TABLE dbo.CRMActivity ADD "
                + "GEmployeeID uniqueidentifier NULL";

            ExecuteCommand(CommandStr);

            // Both Campain columns become nullable in a single batch. If the first statement
            // fails, the second one may not run.
            CommandStr = @"ALTER TABLE dbo.Campain ALTER COLUMN CampainTypeID int NULL
                ALTER TABLE dbo.Campain ALTER COLUMN CRMPriceListID int NULL";
            ExecuteCommand(CommandStr);

            CommandStr = "ALTER TABLE dbo.CRMActivity ADD "
                + "BMName uniqueidentifier NULL, "
                + "GFormId uniqueidentifier NULL, "
                + "WfInstanceId uniqueidentifier NULL, "
                + "GActivityID uniqueidentifier NULL";

            ExecuteCommand(CommandStr);

            CommandStr = "ALTER TABLE dbo.CRMActivity ADD "
                + "OperKind tinyint NULL, "
                + "GOperId uniqueidentifier NULL ";
            ExecuteCommand(CommandStr);

            // The old integer link columns are dropped after the uniqueidentifier columns are
            // added. Any index or constraint that still uses one of them makes this step fail, and
            // the failure is skipped.
            CommandStr = "ALTER TABLE dbo.CRMActivity DROP COLUMN CustomerID, CustomerProductID, EmployeeID, CampainID, ResponseTypeID";
            ExecuteCommand(CommandStr);

            // The key is dropped and then rebuilt as a clustered key on GCRMActivityID. If the
            // drop fails, the add that follows also fails because PK_CRMActivity still exists.
            CommandStr = "ALTER TABLE dbo.CRMActivity DROP CONSTRAINT PK_CRMActivity";
            ExecuteCommand(CommandStr);

            // IGNORE_DUP_KEY = OFF means that duplicate GCRMActivityID values already in the table
            // make the key creation fail, which leaves the table with no primary key.
            CommandStr = @"ALTER TABLE dbo.CRMActivity ADD  CONSTRAINT
	            PK_CRMActivity PRIMARY KEY CLUSTERED 
	            (
	            GCRMActivityID
	            ) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(CommandStr);
            CommandStr = "ALTER TABLE dbo.CRMActivity ADD " +
                "uIdSender nvarchar(50) NULL, " +
     "GCrmParentId uniqueidentifier NULL, " +
     "GirandeId uniqueidentifier NULL, " +
     "SenderId uniqueidentifier NULL, " +
     "MohlatDate nvarchar(10) NULL, " +
     "MohlatTime nvarchar(5) NULL ";

            ExecuteCommand(CommandStr);

            CommandStr = "ALTER TABLE CrmActivity ADD GTemplateID uniqueidentifier null";
            ExecuteCommand(CommandStr);

            CommandStr = @"ALTER TABLE CrmActivity ADD CommunicationReason int null";
            ExecuteCommand(CommandStr);

            CommandStr = @"ALTER TABLE CrmActivity ADD CommunicationType int null";
            ExecuteCommand(CommandStr);


            // ALTER PROCEDURE and ALTER VIEW must each be the only statement in their batch, which
            // is why every definition gets its own ExecuteCommand call. All columns named here are
            // added above, so this step only compiles after those ALTER TABLE steps have run.
            CommandStr = "ALTER PROCEDURE [dbo].[usp_CRMActivityInsert] " +
"( " +
"	@GCustomerID uniqueidentifier, " +
"	@GCustomerProductID uniqueidentifier, " +
"	@CRMActivityKindID int, " +
"	@CRMActivityTitle nvarchar(150), " +
"	@CRMActivityDesc nvarchar(4000), " +
"	@DueDate nchar(10), " +
"	@DueTime nchar(5), " +
"	@GEmployeeID uniqueidentifier, " +
"	@CRMActivityStatusCode tinyint, " +
"	@ActivityTime nchar(5), " +
"	@ActivityCost decimal, " +
"    @ActivityPriority tinyint, " +
"    @ActivityPlace tinyint, " +
"    @TempNo nvarchar(50), " +
"    @TempDate nchar(10), " +
"	@uId nvarchar(50), " +
"	@IsCampainResponseType bit = NULL, " +
"	@GCampainID uniqueidentifier = NULL, " +
"	@GResponseTypeID uniqueidentifier = NULL, " +
"	@NobatCount int = 1, " +
"    @GSaleFactorID uniqueidentifier = NULL, " +
"    @GKalaID uniqueidentifier = NULL, " +
"    @GEshterakTypeId uniqueidentifier = NULL, " +
"    @OperKind tinyint = NULL, " +
"    @GOperId uniqueidentifier = NULL, " +
"    @GCRMActivityResultID uniqueidentifier = NULL, " +
"    @CRMActivityResultDesc nvarchar(500) = NULL, " +
"    @CRMActivityResultDate nvarchar(10) = NULL, " +
"    @CRMActivityResultTime nvarchar(5) = NULL, " +
"    @uIdSender nvarchar(50) = NULL, " +
"	@GCrmParentId uniqueidentifier = NULL, " +
"	@GirandeId uniqueidentifier = NULL, " +
"	@SenderId uniqueidentifier = NULL, " +
"	@MohlatDate nvarchar(10) = NULL, " +
"	@MohlatTime nvarchar(5) = NULL, " +
"    @CommunicationType int = 0, " +
"    @CommunicationReason int = 0 " +
") " +
"AS " +

"SET NOCOUNT ON " +
"DECLARE @GCRMActivityID UNIQUEIDENTIFIER " +
"SET @GCRMActivityID =NEWID() " +
"INSERT INTO [CRMActivity] " +
"	([GCRMActivityID] " +
"	,[GCustomerID] " +
"	,[GCustomerProductID] " +
"	,[CRMActivityKindID] " +
"	,[CRMActivityTitle] " +
"	,[CRMActivityDesc] " +
"	,[DueDate] " +
"	,[DueTime] " +
"	,[GEmployeeID] " +
"	,[CRMActivityStatusCode] " +
"	,[ActivityTime] " +
"	,[ActivityCost] " +
"	,[ActivityPriority] " +
"	,[ActivityPlace] " +
"	,[TempNo] " +
"	,[TempDate] " +
"	,[uId] " +
"	,[IsCampainResponseType] " +
"	,[GCampainID] " +
"	,[GResponseTypeID] " +
"	,[NobatCount] " +
"	,[GSaleFactorID] " +
"	,[GKalaID] " +
"	,[GEshterakTypeId] " +
"	,[OperKind] " +
"	,[GOperId] " +
"	,[GCRMActivityResultID] " +
"	,[CRMActivityResultDesc] " +
"	,[CRMActivityResultDate] " +
"	,[CRMActivityResultTime] " +
"     ,[uIdSender] " +
"	,[GCrmParentId] " +
"	,[GirandeId] " +
"	,[SenderId] " +
"	,[MohlatDate] " +
"	,[MohlatTime] " +
"    ,[CommunicationType] " +
"    ,[CommunicationReason] " +


") " +
" VALUES ( " +
"	@GCRMActivityID, " +
"	@GCustomerID, " +
"	@GCustomerProductID, " +
"	@CRMActivityKindID, " +
"	@CRMActivityTitle, " +
"	@CRMActivityDesc, " +
"	@DueDate, " +
"	@DueTime, " +
"	@GEmployeeID, " +
"	@CRMActivityStatusCode, " +
"	@ActivityTime, " +
"	@ActivityCost, " +
"    @ActivityPriority, " +
"    @ActivityPlace, " +
"    @TempNo, " +
"    @TempDate, " +
"	@uId, " +
"    @IsCampainResponseType, " +
"	@GCampainID, " +
"	@GResponseTypeID, " +
"	@NobatCount, " +
"	@GSaleFactorID, " +
"	@GKalaID, " +
"	@GEshterakTypeId, " +
"    @OperKind, " +
"    @GOperId, " +
"    @GCRMActivityResultID, " +
"    @CRMActivityResultDesc, " +
"    @CRMActivityResultDate, " +
"    @CRMActivityResultTime, " +
"    @uIdSender, " +
"	@GCrmParentId, " +
"	@GirandeId, " +
"	@SenderId, " +
"	@MohlatDate, " +
"	@MohlatTime, " +
"    @CommunicationType, " +
"    @CommunicationReason " +

")" +
"SELECT @GCRMActivityID AS GCRMActivityID ";

            ExecuteCommand(CommandStr);


            // Updates the row by GCRMActivityID. Only the columns listed in SET change. OperKind,
            // GOperId, GSaleFactorID, GKalaID and GEshterakTypeId keep their stored values.
            CommandStr = "ALTER PROCEDURE [dbo].[usp_CRMActivityUpdate] " +
"( " +
"    @GCRMActivityID uniqueidentifier, " +
"	@GCustomerID uniqueidentifier, " +
"	@GCustomerProductID uniqueidentifier, " +
"	@CRMActivityKindID int, " +
"	@CRMActivityTitle nvarchar(150), " +
"	@CRMActivityDesc nvarchar(4000), " +
"	@DueDate nchar(10), " +
"	@DueTime nchar(5), " +
"	@GEmployeeID uniqueidentifier, " +
"	@CRMActivityStatusCode tinyint, " +
"	@ActivityTime nchar(5), " +
"	@ActivityCost decimal, " +
"    @ActivityPriority tinyint, " +
"    @ActivityPlace tinyint, " +
"    @TempNo nvarchar(50), " +
"    @TempDate nchar(10), " +
"	@uId nvarchar(50), " +
"	@IsCampainResponseType bit = NULL, " +
"	@GCampainID uniqueidentifier = NULL, " +
"	@GResponseTypeID uniqueidentifier = NULL, " +
"	@NobatCount int = 1, " +
"    @GCRMActivityResultID uniqueidentifier = NULL, " +
"    @CRMActivityResultDesc nvarchar(500) = NULL, " +
"    @CRMActivityResultDate nvarchar(10) = NULL, " +
"    @CRMActivityResultTime nvarchar(5) = NULL, " +
"    @uIdSender nvarchar(50) = NULL, " +
"	@GCrmParentId uniqueidentifier = NULL, " +
"	@GirandeId uniqueidentifier = NULL, " +
"	@SenderId uniqueidentifier = NULL, " +
"	@MohlatDate nvarchar(10) = NULL, " +
"	@MohlatTime nvarchar(5) = NULL, " +
"    @CommunicationType int = 0, " +
"    @CommunicationReason int = 0 " +
") " +
"AS " +

"SET NOCOUNT ON " +

"UPDATE " +
"	[CRMActivity] " +
"SET " +
"	[GCustomerID] = @GCustomerID, " +
"	[GCustomerProductID] = @GCustomerProductID, " +
"	[CRMActivityKindID] = @CRMActivityKindID, " +
"	[CRMActivityTitle] = @CRMActivityTitle, " +
"	[CRMActivityDesc] = @CRMActivityDesc, " +
"	[DueDate] = @DueDate, " +
"	[DueTime] = @DueTime, " +
"	[GEmployeeID] = @GEmployeeID, " +
"	[CRMActivityStatusCode] = @CRMActivityStatusCode, " +
"	[ActivityTime] = @ActivityTime, " +
"	[ActivityCost] = @ActivityCost, " +
"	[ActivityPriority] = @ActivityPriority, " +
"	[ActivityPlace] = @ActivityPlace, " +
"	[TempDate] = @TempDate, " +
"	[TempNo] = @TempNo, " +
"	[uId] = @uId, " +
"	[IsCampainResponseType] = @IsCampainResponseType, " +
"	[GCampainID] = @GCampainID, " +
"	[GResponseTypeID] = @GResponseTypeID, " +
"	[NobatCount] = @NobatCount, " +
"    [GCRMActivityResultID] = @GCRMActivityResultID, " +
"    [CRMActivityResultDesc] = @CRMActivityResultDesc, " +
"    [CRMActivityResultDate] = @CRMActivityResultDate, " +
"    [CRMActivityResultTime] = @CRMActivityResultTime, " +
"    [uIdSender] = @uIdSender, " +
"    [GCrmParentId] = @GCrmParentId, " +
"    [GirandeId] = @GirandeId, " +
"    [SenderId] = @SenderId, " +
"    [MohlatDate] = @MohlatDate, " +
"    [MohlatTime] = @MohlatTime, " +
"    [CommunicationType] = @CommunicationType, " +
"    [CommunicationReason] = @CommunicationReason " +

"WHERE [GCRMActivityID] = @GCRMActivityID ";
            ExecuteCommand(CommandStr);

            // CREATE fails if the view already exists, and that failure is skipped. Either way the
            // ALTER VIEW further down sets the real definition.
            CommandStr = @"CREATE VIEW [dbo].[View_CRMActivity]
AS
SELECT * FROM CRMActivity
";
            ExecuteCommand(CommandStr);

            // These back-fill steps run after the new columns exist and before the view is
            // redefined. An empty GirandeId is filled from the uId user and an empty SenderId from
            // the uIdSender user.
            CommandStr = @"Update CRMActivity Set GirandeId = Xpr.GuCode  From                             
	                        dbo.TUA_User AS Xpr Inner Join CRMActivity CRA
                                ON CRA.uId COLLATE Arabic_CI_AS = Xpr.uID  
                        Where GirandeId Is NULL Or GirandeId = '00000000-0000-0000-0000-000000000000' ";
            ExecuteCommand(CommandStr);

            CommandStr = @"Update CRMActivity Set SenderId = Xpr.GuCode  From                             
	                        dbo.TUA_User AS Xpr Inner Join CRMActivity CRA
                                ON CRA.uIdSender COLLATE Arabic_CI_AS = Xpr.uID  
                        Where SenderId Is NULL Or SenderId = '00000000-0000-0000-0000-000000000000' ";
            ExecuteCommand(CommandStr);

            // The inner joins to CRMActivityKind and CRMActivityStatus drop any activity whose
            // kind or status code has no matching row. This is why CRMActivityStatus seeds the
            // codes. All other lookups are left joins and give NULL columns when nothing matches.
            // Phone is built as "[" + CityTelCode + "]" + Phone + "-" + Mobile, with NULL parts
            // treated as empty. For example, '21', '1234' and '0912' give "[21]1234-0912", and all
            // NULL gives "[]-". The COLLATE clauses make the two sides of the uId comparison use
            // the same collation.
            CommandStr = @"ALTER VIEW [dbo].[View_CRMActivity]
AS
SELECT CRA.GCRMActivityID, CRA.CRMActivityID, CRA.GCustomerID, CRA.GCustomerProductID, CRA.CRMActivityKindID, Cust.Address, Cust.Mobile, CRA.CRMActivityTitle, 
	CRA.CRMActivityDesc, CRA.DueDate, CRA.DueTime, CRA.GEmployeeID, CRA.CRMActivityStatusCode, CRA.ActivityTime, CRA.ActivityCost, CRA.ActivityPriority, 
	CRA.ActivityPlace, Cak.CRMActivityKindName, Cas.CRMActivityStatusName, Cust.EshterakNo, CRA.TempNo, CRA.TempDate, Cust.CompanyName, Pr.KalaNo AS ProductNo, 
	Pr.KalaName AS ProductName, '' AS TypeSaleName, Pr.GroupName AS KalaGroupName, CRA.FileName, CRA.Attachment, CRA.DestinationAddress, CRA.uId, Xpr.uName, 
	'[' + ISNULL(Cust.CityTelCode, '') + ']' + ISNULL(Cust.Phone, '') + '-' + ISNULL(Cust.Mobile, '') AS Phone, CRA.GCampainID, CRA.GResponseTypeID, 
	CRA.IsCampainResponseType, CP.Name AS CampainName, RT.ResponseTypeName, Cust.CityNameFarsi, Cust.ProvinceName, Cust.FaxNo, Cust.EconomNo, Cust.RegistNo, 
	Cust.PostCode, Cust.Email, Cust.Semat, Cust.Name AS CustName, Cust.Code AS CustNo, Cust.WebSite, CRA.NobatCount, CRA.GCRMActivityResultID, CAr.CRMActivityResultTitle, 
	CRA.CRMActivityResultDesc, CRA.CRMActivityResultDate, CRA.CRMActivityResultTime, CRA.GEshterakTypeId, Est.EshterakTypeName, CRA.GKalaID, Kl.KalaNo, Kl.KalaName, 
	CRA.GOperId, CRA.GSaleFactorID, CRA.OperKind, Op.Title AS OperKindName, CRA.uIdSender, SUsr.uName AS uSenderName, CRA.GCrmParentId, Prnt.TempNo AS ParentTempNo, 
	Prnt.DueDate AS ParentDueDate, CRA.GirandeId, Grnd.SubDetailName AS GirandeName, CRA.SenderId, Sndr.SubDetailName AS SenderName, CRA.MohlatDate, CRA.MohlatTime,
    CRA.BMName, CRA.GFormId, CRA.WfInstanceId, CRA.GActivityID, CRA.CommunicationType, CRA.CommunicationReason 
FROM  dbo.CRMActivity AS CRA INNER JOIN
    dbo.CRMActivityKind AS Cak ON Cak.CRMActivityKindID = CRA.CRMActivityKindID INNER JOIN
    dbo.CRMActivityStatus AS Cas ON CRA.CRMActivityStatusCode = Cas.CRMActivityStatusCode LEFT OUTER JOIN
    dbo.View_Customer AS Cust ON CRA.GCustomerID = Cust.GCustomerID LEFT OUTER JOIN
	dbo.ResponseType AS RT ON RT.GResponseTypeID = CRA.GResponseTypeID LEFT OUTER JOIN
    dbo.Campain AS CP ON CRA.GCampainID = CP.GCampainID LEFT OUTER JOIN
    dbo.TUA_User AS Xpr ON CRA.uId COLLATE Arabic_CI_AS = Xpr.uID LEFT OUTER JOIN
    dbo.CRMActivityResult CAr ON CRA.GCRMActivityResultID = CAr.GCRMActivityResultID LEFT OUTER JOIN
    dbo.CustomerProduct AS CtP ON CRA.GCustomerProductID = CtP.GCustomerProductID LEFT OUTER JOIN
	dbo.View_KalaService AS Pr ON Pr.GKalaID = CtP.GProductID LEFT OUTER JOIN
	dbo.View_KalaService AS Kl ON Kl.GKalaID = CRA.GKalaID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sndr ON Sndr.GSubDetailID = CRA.SenderId LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Grnd ON Grnd.GSubDetailID = CRA.GirandeId LEFT OUTER JOIN
    dbo.TUA_User AS SUsr ON SUsr.uID = CRA.uIdSender COLLATE Arabic_CI_AS LEFT OUTER JOIN
    dbo.OperKind AS Op ON Op.Code = CRA.OperKind LEFT OUTER JOIN
	dbo.CRMActivity AS Prnt ON CRA.GCrmParentId = Prnt.GCRMActivityID LEFT OUTER JOIN
	dbo.EshterakType AS Est ON CRA.GEshterakTypeId = Est.GEshterakTypeId ";

            ExecuteCommand(CommandStr);

            // An empty @FromDate turns off the date filter, and a NULL @GCustomerId turns off the
            // customer filter. DueDate is compared as text, so the range only works when all dates
            // use the same fixed-width form. Rows whose KalaName equals the given literal are left
            // out. A NULL KalaName counts as empty and the row is kept.
            CommandStr = @"ALTER PROCEDURE [dbo].[usp_CRMActivitySelectAllByDate]
(
	@FromDate Nvarchar(10),
	@ToDate Nvarchar(10),
	@GCustomerId uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT * FROM View_CRMActivity
WHERE (DueDate BETWEEN @FromDate AND @ToDate OR @FromDate = '')
    AND ISNULL(KalaName, '') <> 'حذف شده' 
    AND (GCustomerID = @GCustomerId OR @GCustomerId is null)";

            ExecuteCommand(CommandStr);

            // Returns every view row for one customer. Passing NULL returns no rows, because NULL
            // never compares equal.
            CommandStr = @"ALTER PROCEDURE [dbo].[usp_CRMActivitySelectAllByCustomerID] 
(
	@GCustomerID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT * FROM View_CRMActivity WHERE [GCustomerID] = @GCustomerID";

            ExecuteCommand(CommandStr);

            CommandStr = @"ALTER PROCEDURE [dbo].[usp_CRMActivitySelectAll] AS

SET NOCOUNT ON

SELECT * FROM View_CRMActivity";

            ExecuteCommand(CommandStr);

            CommandStr = @"ALTER PROCEDURE [dbo].[usp_CRMActivitySelect] 
(
	@GCRMActivityID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT * FROM View_CRMActivity WHERE GCRMActivityID = @GCRMActivityID";

            ExecuteCommand(CommandStr);

        }

        /// <summary>
        /// Seeds status codes 1 to 6, which the view's inner join on CRMActivityStatus needs. On a
        /// rerun, an insert that hits an existing code fails if the table enforces unique codes,
        /// and that failure is skipped.
        /// </summary>
        private void CRMActivityStatus()
        {
            string CommandStr = "INSERT INTO CRMActivityStatus (CRMActivityStatusCode, CRMActivityStatusName) VALUES (1, 'شروع نشده')";
            ExecuteCommand(CommandStr);
            CommandStr = "INSERT INTO CRMActivityStatus (CRMActivityStatusCode, CRMActivityStatusName) VALUES (2, 'درحال انجام')";
            ExecuteCommand(CommandStr);
            CommandStr = "INSERT INTO CRMActivityStatus (CRMActivityStatusCode, CRMActivityStatusName) VALUES (3, 'تمام شده')";
            ExecuteCommand(CommandStr);
            CommandStr = "INSERT INTO CRMActivityStatus (CRMActivityStatusCode, CRMActivityStatusName) VALUES (4, 'مسدود شده')";
            ExecuteCommand(CommandStr);
            CommandStr = "INSERT INTO CRMActivityStatus (CRMActivityStatusCode, CRMActivityStatusName) VALUES (5, 'مشاهده شده')";
            ExecuteCommand(CommandStr);
            CommandStr = "INSERT INTO CRMActivityStatus (CRMActivityStatusCode, CRMActivityStatusName) VALUES (6, 'تائید شده')";
            ExecuteCommand(CommandStr);
        }
        #region ExecuteCommand
        /// <summary>
        /// Runs one batch on its own connection. It opens the connection if needed and always
        /// closes it afterwards. Any exception gives false and no error is raised, so a step that
        /// fails (for example a column that already exists) is simply skipped. Every caller here
        /// ignores the result, so the whole upgrade can be run again on a database that is partly
        /// upgraded.
        /// </summary>
        private bool ExecuteCommand(string Command)
        {
            bool Result = true;
            try
            {
                SqlCommand SqlCmd = new SqlCommand(Command, SqlCon);

                if (SqlCon.State != ConnectionState.Open)
                    SqlCon.Open();

                SqlCmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                Result = false;
            }
            finally
            {
                if (SqlCon.State != ConnectionState.Closed)
                    SqlCon.Close();
            }
            return Result;
        }
        #endregion
    }
}
