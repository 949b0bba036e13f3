/*
 * Schema changes run against the database as raw SQL text, one statement per ExecuteCommand call,
 * inside the partial FixTables class. Three methods replace ID columns on the NetJobOrder tables
 * with G-prefixed uniqueidentifier columns, then rewrite the insert and update procedures to use
 * them, and one also builds a joined view. FileSetting creates a table and seeds seventeen guarded
 * rows. The two request methods each create a table, add a RegDate default and define a view
 * joining employee, user and status rows. Within each method the order matters: columns before
 * procedures, and tables before constraints and views.
 */
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Moves NetJobOrderDescriptionOfActivity from NetJobOrderID to a nullable uniqueidentifier
        /// GNetJobOrderID, then rewrites its insert and update procedures to use the new column.
        /// The column swap has to come first, because SQL Server checks the column names of an
        /// existing table when a procedure is altered.
        /// </summary>
        void usp_NetJobOrderDescriptionOfActivity()
        {
            // Dropping the column discards its values, and nothing copies them into
            // GNetJobOrderID, so after the next statement every existing row holds NULL there. On
            // a database where the column is already gone, SQL Server rejects this statement.
            string commandText = @"ALTER TABLE [dbo].[NetJobOrderDescriptionOfActivity] DROP COLUMN NetJobOrderID";
            this.ExecuteCommand(commandText);
            // The column is added with no default and no NOT NULL, so existing rows get NULL and
            // only the insert and update procedures below write it.
            commandText = @"ALTER TABLE [dbo].[NetJobOrderDescriptionOfActivity] ADD GNetJobOrderID uniqueidentifier";
            this.ExecuteCommand(commandText);
            // ALTER PROCEDURE works only if the procedure already exists. The new key comes from
            // newid() inside the procedure, not from the caller. It is returned as a one-row
            // result set with a single column named id, and SET NOCOUNT ON keeps row-count
            // messages from coming before that result.
            commandText = @"ALTER PROCEDURE [dbo].[usp_NetJobOrderDescriptionOfActivityInsert] (
	                            @GNetJobOrderID uniqueidentifier,
	                            @DescriptionOfActivity nvarchar(2000)
                            )
                            AS
                            SET NOCOUNT ON
                            Declare @GNetJobOrderDescriptionOfActivityID uniqueidentifier
                            Set @GNetJobOrderDescriptionOfActivityID = newid()
                            INSERT INTO [NetJobOrderDescriptionOfActivity] (
	                            GNetJobOrderDescriptionOfActivityID,
	                            [GNetJobOrderID],
	                            [DescriptionOfActivity]
                            ) VALUES (
	                            @GNetJobOrderDescriptionOfActivityID,
	                            @GNetJobOrderID,
	                            @DescriptionOfActivity
                            )
                            SELECT @GNetJobOrderDescriptionOfActivityID AS id ";
            this.ExecuteCommand(commandText);

            // Overwrites both the parent reference and the text of the row whose key matches. A
            // key with no matching row updates zero rows, raises no error, and the procedure
            // returns no result set.
            commandText = @"ALTER PROCEDURE [dbo].[usp_NetJobOrderDescriptionOfActivityUpdate] (
	                        @GNetJobOrderDescriptionOfActivityID uniqueidentifier,
	                        @GNetJobOrderID uniqueidentifier,
	                        @DescriptionOfActivity nvarchar(2000)
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [NetJobOrderDescriptionOfActivity]
                        SET
	                        [GNetJobOrderID] = @GNetJobOrderID,
	                        [DescriptionOfActivity] = @DescriptionOfActivity
                        WHERE
	                        [GNetJobOrderDescriptionOfActivityID] = @GNetJobOrderDescriptionOfActivityID ";
            this.ExecuteCommand(commandText);
        }

        /// <summary>
        /// Applies the same three steps as the description-of-activity method to
        /// NetJobOrderDescription: drop the old column, add GNetJobOrderID, then alter the insert
        /// and update procedures so they name it.
        /// </summary>
        void usp_NetJobOrderDescription()
        {
            // As above, old values are lost here and every existing row starts with NULL in the
            // added column.
            string commandText = @"ALTER TABLE [dbo].[NetJobOrderDescription] DROP COLUMN NetJobOrderID";
            this.ExecuteCommand(commandText);
            commandText = @"ALTER TABLE [dbo].[NetJobOrderDescription] ADD GNetJobOrderID uniqueidentifier";
            this.ExecuteCommand(commandText);

            // Returns the generated GNetJobOrderDescriptionID in a column named id, the same
            // result shape as the activity insert.
            commandText = @"ALTER PROCEDURE [dbo].[usp_NetJobOrderDescriptionInsert] (
	                        @GNetJobOrderID uniqueidentifier,
	                        @Description nvarchar(2000)
                        )
                        AS
                        SET NOCOUNT ON
                        Declare @GNetJobOrderDescriptionID uniqueidentifier
                        Set @GNetJobOrderDescriptionID = newid()
                        INSERT INTO [NetJobOrderDescription] (
	                        GNetJobOrderDescriptionID,
	                        [GNetJobOrderID],
	                        [Description]
                        ) VALUES (
	                        @GNetJobOrderDescriptionID,
	                        @GNetJobOrderID,
	                        @Description
                        )
                        SELECT @GNetJobOrderDescriptionID AS id ";
            this.ExecuteCommand(commandText);

            // Both non-key columns are written on every call, so a caller must pass the current
            // GNetJobOrderID even when only Description changes, or the reference becomes whatever
            // was passed.
            commandText = @"ALTER PROCEDURE [dbo].[usp_NetJobOrderDescriptionUpdate] (
	                            @GNetJobOrderDescriptionID uniqueidentifier,
	                            @GNetJobOrderID uniqueidentifier,
	                            @Description nvarchar(2000)
                            )
                            AS
                            SET NOCOUNT ON
                            UPDATE
	                            [NetJobOrderDescription]
                            SET
	                            [GNetJobOrderID] = @GNetJobOrderID,
	                            [Description] = @Description
                            WHERE
	                            [GNetJobOrderDescriptionID] = @GNetJobOrderDescriptionID ";
            this.ExecuteCommand(commandText);
        }

        /// <summary>
        /// Replaces five reference columns on NetJobOrder with G-prefixed uniqueidentifier columns,
        /// rewrites the insert and update procedures to take them, and builds View_NetJobOrder over
        /// them. The procedures and the view depend on all five ADD statements having run first.
        /// </summary>
        void usp_NetJobOrder()
        {
            // Each drop-then-add pair below has the same effect: old values are discarded and the
            // new column starts as NULL on every existing row.
            string commandText = @"ALTER TABLE [dbo].[NetJobOrder] DROP COLUMN ProgrammerID";
            this.ExecuteCommand(commandText);
            commandText = @"ALTER TABLE [dbo].[NetJobOrder] ADD GProgrammerID uniqueidentifier";
            this.ExecuteCommand(commandText);

            commandText = @"ALTER TABLE [dbo].[NetJobOrder] DROP COLUMN VerificationID";
            this.ExecuteCommand(commandText);
            // The view below joins both GVerificationID and GProgrammerID, as well as GempID,
            // against tblEmploy.GempID.
            commandText = @"ALTER TABLE [dbo].[NetJobOrder] ADD GVerificationID uniqueidentifier";
            this.ExecuteCommand(commandText);

            commandText = @"ALTER TABLE [dbo].[NetJobOrder] DROP COLUMN empID";
            this.ExecuteCommand(commandText);
            commandText = @"ALTER TABLE [dbo].[NetJobOrder] ADD GempID uniqueidentifier";
            this.ExecuteCommand(commandText);

            commandText = @"ALTER TABLE [dbo].[NetJobOrder] DROP COLUMN stID";
            this.ExecuteCommand(commandText);
            commandText = @"ALTER TABLE [dbo].[NetJobOrder] ADD GstID uniqueidentifier";
            this.ExecuteCommand(commandText);

            // GMachineID starts as NULL on existing orders, and the view's INNER JOIN on Machine
            // leaves those orders out until the column is filled.
            commandText = @"ALTER TABLE [dbo].[NetJobOrder] DROP COLUMN MachineID";
            this.ExecuteCommand(commandText);
            commandText = @"ALTER TABLE [dbo].[NetJobOrder] ADD GMachineID uniqueidentifier";
            this.ExecuteCommand(commandText);

            // The nine inserted columns are the eight parameters plus the key from newid(), which
            // comes back as column id.
            commandText = @"ALTER PROCEDURE [dbo].[usp_NetJobOrderInsert] (
	                        @NetJobOrderNo nvarchar(50),
	                        @RegisterDate datetime,
	                        @GProgrammerID uniqueidentifier,
	                        @GVerificationID uniqueidentifier,
	                        @GempID uniqueidentifier,
	                        @Topic nvarchar(200),
	                        @GstID uniqueidentifier,
	                        @GMachineID uniqueidentifier
                        )
                        AS
                        SET NOCOUNT ON
                        Declare @GNetJobOrderID uniqueidentifier
                        Set @GNetJobOrderID = newid()
                        INSERT INTO [NetJobOrder] (
	                        GNetJobOrderID,
	                        [NetJobOrderNo],
	                        [RegisterDate],
	                        [GProgrammerID],
	                        [GVerificationID],
	                        [GempID],
	                        [Topic],
	                        [GstID],
	                        [GMachineID]
                        ) VALUES (
	                        @GNetJobOrderID,
	                        @NetJobOrderNo,
	                        @RegisterDate,
	                        @GProgrammerID,
	                        @GVerificationID,
	                        @GempID,
	                        @Topic,
	                        @GstID,
	                        @GMachineID
                        )
                        SELECT @GNetJobOrderID AS id ";
            this.ExecuteCommand(commandText);

            // Writes all eight non-key columns on every call, so passing NULL for any G column
            // clears that reference.
            commandText = @"ALTER PROCEDURE [dbo].[usp_NetJobOrderUpdate] (
	                        @GNetJobOrderID uniqueidentifier,
	                        @NetJobOrderNo nvarchar(50),
	                        @RegisterDate datetime,
	                        @GProgrammerID uniqueidentifier,
	                        @GVerificationID uniqueidentifier,
	                        @GempID uniqueidentifier,
	                        @Topic nvarchar(200),
	                        @GstID uniqueidentifier,
	                        @GMachineID uniqueidentifier
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [NetJobOrder]
                        SET
	                        [NetJobOrderNo] = @NetJobOrderNo,
	                        [RegisterDate] = @RegisterDate,
	                        [GProgrammerID] = @GProgrammerID,
	                        [GVerificationID] = @GVerificationID,
	                        [GempID] = @GempID,
	                        [Topic] = @Topic,
	                        [GstID] = @GstID,
	                        [GMachineID] = @GMachineID
                        WHERE
	                        [GNetJobOrderID] = @GNetJobOrderID ";
            this.ExecuteCommand(commandText);

            // Creates a placeholder body so that the ALTER VIEW below always has a view to alter.
            // If the view already exists, this CREATE fails and the ALTER still replaces the body.
            // CREATE VIEW must be the only statement in its batch, which is why it is sent on its
            // own.
            commandText = @"CREATE VIEW [dbo].[View_NetJobOrder]
                        AS
                        Select 1 AS Id  ";
            this.ExecuteCommand(commandText);

            // Machine is an INNER JOIN, so an order whose GMachineID is NULL or has no Machine
            // match is left out. The three tblEmploy joins are LEFT OUTER, so a missing match
            // leaves those name columns NULL but keeps the order. Only the programmer and
            // verification copies are renamed; the tblEmploy_2 columns keep their plain names
            // empCode, empFamily and empName.
            commandText = @"ALTER VIEW [dbo].[View_NetJobOrder]
                                    AS
                                    SELECT        dbo.NetJobOrder.GNetJobOrderID, dbo.NetJobOrder.NetJobOrderNo, dbo.NetJobOrder.RegisterDate, dbo.NetJobOrder.Topic,
                                                             dbo.Machine.MachineCode, dbo.Machine.MachineName, dbo.tblEmploy.empCode AS ProgrammerCode, dbo.tblEmploy.empFamily AS ProgrammerFamily, dbo.tblEmploy.empName AS ProgrammerName,
                                                             tblEmploy_1.empCode AS VerificationCode, tblEmploy_1.empFamily AS VerificationFamily, tblEmploy_1.empName AS VerificationName, tblEmploy_2.empCode, tblEmploy_2.empFamily,
                                                             tblEmploy_2.empName
                                    FROM            dbo.NetJobOrder INNER JOIN
                                                             dbo.Machine ON dbo.NetJobOrder.GMachineID = dbo.Machine.GMachineId LEFT OUTER JOIN
                                                             dbo.tblEmploy AS tblEmploy_2 ON dbo.NetJobOrder.GempID = tblEmploy_2.GempID LEFT OUTER JOIN
                                                             dbo.tblEmploy AS tblEmploy_1 ON dbo.NetJobOrder.GVerificationID = tblEmploy_1.GempID LEFT OUTER JOIN
                                                             dbo.tblEmploy ON dbo.NetJobOrder.GProgrammerID = dbo.tblEmploy.GempID ";
            this.ExecuteCommand(commandText);
        }

        #region --- Work Dairy FileSetting
        /// <summary>
        /// Creates FileSetting and seeds seventeen rows, all with FileID 1 and FieldNo 1 through
        /// 17. In FieldNo order, each row's StartChar equals the previous StartChar plus the
        /// previous Tol: 0+6=6, 6+4=10, 10+2=12, and so on up to 62+2=64. The rows therefore span 0
        /// to 64 with no gap or overlap, and changing one Tol means shifting every later StartChar
        /// by the same amount.
        /// </summary>
        void FileSetting()
        {
            // The statement declares no key or unique constraint and has no existence check, so
            // running it a second time fails because the table already exists.
            string commandText = @"CREATE TABLE[dbo].[FileSetting] (
                                    [FileID][int] NOT NULL,
                                    [FileName] [nvarchar] (50) NOT NULL,
                                    [FieldName] [nvarchar] (50) NOT NULL,
                                    [FieldNo] [int] NOT NULL,
                                    [StartChar] [int] NOT NULL,
                                    [Tol] [int] NOT NULL
                                        ) ON[PRIMARY] ";
            this.ExecuteCommand(commandText);

            // The NOT EXISTS test on FileID and FieldNo is what prevents duplicate rows, since the
            // table has no key. Running the seeding again leaves existing rows untouched,
            // including any edited StartChar or Tol.
            commandText = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 1)
                        Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol)
                            Values (1 , 'کارکرد پرسنل', 'کد_پرسنلی', 1, 0, 6) ";
            this.ExecuteCommand(commandText);

            // StartChar 6 follows from the first row: its StartChar 0 plus its Tol 6.
            commandText = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 2)
                        Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol)
                            Values (1 , 'کارکرد پرسنل', 'سال', 2, 6, 4) ";
            this.ExecuteCommand(commandText);

            commandText = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 3)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'ماه', 3, 10, 2) ";
            this.ExecuteCommand(commandText);

            commandText = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 4)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'کارکرد_روز', 4, 12, 2) ";
            this.ExecuteCommand(commandText);

            // This Tol of 6 comes after two rows with Tol 2, so the next StartChar jumps from 14
            // to 20.
            commandText = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 5)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'مرخصی_بدون_حقوق', 5, 14, 6) ";
            this.ExecuteCommand(commandText);

            commandText = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 6)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'اضافه_کار', 6, 20, 6) ";
            this.ExecuteCommand(commandText);

            commandText = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 7)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'تعطیل_کاری', 7, 26, 6) ";
            this.ExecuteCommand(commandText);

            commandText = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 8)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'شیفت_10', 8, 32, 2) ";
            this.ExecuteCommand(commandText);

            commandText = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 9)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'شیفت_15', 9, 34, 2) ";
            this.ExecuteCommand(commandText);

            commandText = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 10)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'شیفت_225', 10, 36, 2) ";
            this.ExecuteCommand(commandText);

            commandText = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 11)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'شب_کاری', 11, 38, 2) ";
            this.ExecuteCommand(commandText);

            // StartChar 40 is 38 plus the previous Tol of 2, and this Tol of 6 moves the next
            // start to 46.
            commandText = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 12)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'کسر_کار', 12, 40, 6) ";
            this.ExecuteCommand(commandText);

            commandText = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 13)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'غیبت', 13, 46, 2) ";
            this.ExecuteCommand(commandText);

            commandText = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 14)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'مرخصی_روز', 14, 48, 2) ";
            this.ExecuteCommand(commandText);

            commandText = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 15)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'مرخصی_ساعتی', 15, 50, 6) ";
            this.ExecuteCommand(commandText);

            commandText = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 16)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'استعلاجی_ساعت', 16, 56, 6) ";
            this.ExecuteCommand(commandText);

            // This is the last field: StartChar 62 plus Tol 2 gives 64, the total width covered by
            // the seventeen rows.
            commandText = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 17)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'استعلاجی_روز', 17, 62, 2) ";
            this.ExecuteCommand(commandText);
        }
        #endregion

        #region --- Employ MissionRequest
        /// <summary>
        /// Creates tblEmployMissionRequest, gives RegDate a server-time default, and defines
        /// View_EmployMissionRequest, which joins each request to its employee, user and status
        /// rows. The three statements must run in this order, because each one names the object
        /// created before it.
        /// </summary>
        void EmployMissionRequest()
        {
            // MissionRequestID has no default, so the inserting code must supply the GUID. The MM,
            // MA and MK groups each hold a status code, a description and a date, all nullable, so
            // a request can be stored before any of them is set, while RequestStatusCode is
            // required. FromHour, ToHour and HourCount are nchar(5), so shorter values come back
            // right-padded with spaces.
            string commandText = @"CREATE TABLE [dbo].[tblEmployMissionRequest](
	[MissionRequestID] [uniqueidentifier] NOT NULL,
	[MissionTypeCode] [int] NOT NULL,
	[RegDate] [datetime] NOT NULL,
	[FromDate] [nvarchar](10) NOT NULL,
	[ToDate] [nvarchar](10) NOT NULL,
	[FromHour] [nchar](5) NOT NULL,
	[ToHour] [nchar](5) NOT NULL,
	[RozCount] [int] NOT NULL,
	[HourCount] [nchar](5) NOT NULL,
	[GEmpID] [uniqueidentifier] NOT NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
	[MissDesc] [nvarchar](500) NOT NULL,
	[RequestStatusCode] [int] NOT NULL,
	[MMStatusCode] [int] NULL,
	[MMDesc] [nvarchar](500) NULL,
	[MMStatusDate] [datetime] NULL,
	[MAStatusCode] [int] NULL,
	[MADesc] [nvarchar](500) NULL,
	[MAStatusDate] [datetime] NULL,
	[MKStatusCode] [int] NULL,
	[MKDesc] [nvarchar](500) NULL,
	[MKStatusDate] [datetime] NULL,
	[CRMActivityID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_HourMissRequest] PRIMARY KEY CLUSTERED
(
	[MissionRequestID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(commandText);

            // Because the default is added after the table exists, an insert that leaves out
            // RegDate gets getdate() at insert time. An explicit NULL is still rejected by the NOT
            // NULL column.
            commandText = @"ALTER TABLE [dbo].[tblEmployMissionRequest] ADD  CONSTRAINT [DF_tblEmployMissionRequest_RegDate]  DEFAULT (getdate()) FOR [RegDate]";
            this.ExecuteCommand(commandText);

            // All three joins are INNER, so a request whose GEmpID, GuCode or RequestStatusCode
            // has no match does not appear in the view. The tblEmployMissionRequest.* list is
            // fixed when the view is created, so columns added to the table later do not show up
            // until the view is refreshed or altered.
            commandText = @"CREATE VIEW [dbo].[View_EmployMissionRequest]
AS
SELECT dbo.tblEmployMissionRequest.*, dbo.tblEmploy.empCode, dbo.tblEmploy.empFamily, dbo.tblEmploy.empName, dbo.tblEmploy.empFather,
    dbo.TUA_User.uName, st.EmpReqStatusTitle
FROM  dbo.tblEmployMissionRequest INNER JOIN
    dbo.tblEmploy ON dbo.tblEmployMissionRequest.GEmpID = dbo.tblEmploy.GempID INNER JOIN
    dbo.TUA_User ON dbo.tblEmployMissionRequest.GuCode = dbo.TUA_User.GuCode Inner Join
	dbo.tblEmployRequestStatus st On  tblEmployMissionRequest.RequestStatusCode = st.EmpReqStatusCode";
            this.ExecuteCommand(commandText);
        }
        #endregion

        #region --- Employ VacationRequest
        /// <summary>
        /// Builds the vacation-request table, its RegDate default and View_EmployVacationRequest in
        /// the same order and with the same joins as the mission-request method.
        /// </summary>
        void EmployVacationRequest()
        {
            // VacationRequestID must be supplied by the caller. The nullable MM, MA and MK groups
            // let a request be stored before any of them is set, and the nchar(5) hour columns pad
            // shorter values with spaces.
            string commandText = @"CREATE TABLE [dbo].[tblEmployVacationRequest](
	[VacationRequestID] [uniqueidentifier] NOT NULL,
	[VacationTypeCode] [int] NOT NULL,
	[RegDate] [datetime] NOT NULL,
	[FromDate] [nvarchar](10) NOT NULL,
	[ToDate] [nvarchar](10) NOT NULL,
	[FromHour] [nchar](5) NOT NULL,
	[ToHour] [nchar](5) NOT NULL,
	[RozCount] [int] NOT NULL,
	[HourCount] [nchar](5) NOT NULL,
	[GEmpID] [uniqueidentifier] NOT NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
	[VacDesc] [nvarchar](500) NOT NULL,
	[RequestStatusCode] [int] NOT NULL,
	[MMStatusCode] [int] NULL,
	[MMDesc] [nvarchar](500) NULL,
	[MMStatusDate] [datetime] NULL,
	[MAStatusCode] [int] NULL,
	[MADesc] [nvarchar](500) NULL,
	[MAStatusDate] [datetime] NULL,
	[MKStatusCode] [int] NULL,
	[MKDesc] [nvarchar](500) NULL,
	[MKStatusDate] [datetime] NULL,
	[CRMActivityID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_HourVacRequest] PRIMARY KEY CLUSTERED
(
	[VacationRequestID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(commandText);

            // As on the mission table, RegDate is filled with the server time only when the insert
            // omits it.
            commandText = @"ALTER TABLE [dbo].[tblEmployVacationRequest] ADD  CONSTRAINT [DF_tblEmployVacationRequest_RegDate]  DEFAULT (getdate()) FOR [RegDate]";
            this.ExecuteCommand(commandText);

            // The inner joins leave out requests with no matching employee, user or status row,
            // and the * column list is bound when the view is created.
            commandText = @"CREATE VIEW [dbo].[View_EmployVacationRequest]
AS
SELECT dbo.tblEmployVacationRequest.*, dbo.tblEmploy.empCode, dbo.tblEmploy.empFamily, dbo.tblEmploy.empName, dbo.tblEmploy.empFather,
    dbo.TUA_User.uName, st.EmpReqStatusTitle
FROM  dbo.tblEmployVacationRequest INNER JOIN
    dbo.tblEmploy ON dbo.tblEmployVacationRequest.GEmpID = dbo.tblEmploy.GempID INNER JOIN
    dbo.TUA_User ON dbo.tblEmployVacationRequest.GuCode = dbo.TUA_User.GuCode Inner Join
	dbo.tblEmployRequestStatus st On  tblEmployVacationRequest.RequestStatusCode = st.EmpReqStatusCode";
            this.ExecuteCommand(commandText);
        }
        #endregion
    }
}
