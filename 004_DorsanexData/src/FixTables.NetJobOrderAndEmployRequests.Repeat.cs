/*
 * Applies schema changes to the company database by sending T-SQL strings, one statement per call,
 * through ExecuteCommand. The job-order methods replace integer reference columns with
 * uniqueidentifier columns and then re-alter the insert and update procedures and the view that
 * read those columns, so each method's steps must run in the order written. FileSetting creates
 * and seeds the column layout of a fixed-width attendance record. The two request methods each
 * create a request table, a RegDate default and a joined view. The methods share no state apart
 * from the database they change.
 */
using System.Data.SqlClient;
using System.Data.Linq.SqlClient;
using Dorsanex.Core;

namespace Dorsanex.Data
{
	public partial class FixTables
	{
        #region usp fix
        /// <summary>
        /// Moves the activity-description table from an integer job-order reference to a
        /// uniqueidentifier reference, then redefines its insert and update procedures to take the
        /// new column.
        /// </summary>
        private void usp_NetJobOrderDescriptionOfActivity()
        {          
            //1
            string sqlStr = @"ALTER TABLE [dbo].[NetJobOrderDescriptionOfActivity] DROP COLUMN NetJobOrderID";
            // Dropping the column discards every stored integer job-order reference; nothing
            // copies those values into the new column before they are removed.
            ExecuteCommand(sqlStr);
            //2
            sqlStr = @"ALTER TABLE [dbo].[NetJobOrderDescriptionOfActivity] ADD GNetJobOrderID uniqueidentifier";
            // The new column is added without a default, so every existing row gets NULL here and
            // stays unlinked until it is updated.
            ExecuteCommand(sqlStr);
            //3
            sqlStr = @"ALTER PROCEDURE [dbo].[usp_NetJobOrderDescriptionOfActivityInsert] (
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
            // The procedures name GNetJobOrderID, which only exists after the previous step, so
            // they must be altered after the column is added. The insert makes its own key with
            // newid() and returns it as a one-row, one-column result named id. SET NOCOUNT ON
            // suppresses row-count messages, so that SELECT is the only result a caller reads.
            ExecuteCommand(sqlStr);
            //4
            sqlStr = @"ALTER PROCEDURE [dbo].[usp_NetJobOrderDescriptionOfActivityUpdate] (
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
            // The update overwrites both data columns for the row whose key matches. An unknown
            // key matches no row, and the procedure completes without changing anything.
            ExecuteCommand(sqlStr);    
        }

        /// <summary>
        /// Applies the same drop, add and re-alter sequence to the job-order description table and
        /// its insert and update procedures.
        /// </summary>
        private void usp_NetJobOrderDescription()
        {            
            //1
            string sqlStr = @"ALTER TABLE [dbo].[NetJobOrderDescription] DROP COLUMN NetJobOrderID";
            // Existing integer references are lost here, and the column added next starts as NULL
            // for every current row.
            ExecuteCommand(sqlStr);
            //2
            sqlStr = @"ALTER TABLE [dbo].[NetJobOrderDescription] ADD GNetJobOrderID uniqueidentifier";
            ExecuteCommand(sqlStr);
            //3
            sqlStr = @"ALTER PROCEDURE [dbo].[usp_NetJobOrderDescriptionInsert] (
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
            // Like the activity insert, this returns the newly generated GNetJobOrderDescriptionID
            // in a result column named id, so the caller gets the key without querying for it
            // again.
            ExecuteCommand(sqlStr);
            //4
            sqlStr = @"ALTER PROCEDURE [dbo].[usp_NetJobOrderDescriptionUpdate] (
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
            // Rows are matched only on GNetJobOrderDescriptionID, and the procedure rewrites
            // GNetJobOrderID as well as Description, so callers must pass the current job-order
            // key even when only the text changes.
            ExecuteCommand(sqlStr);
        }

        /// <summary>
        /// Converts five reference columns on the main job-order table to uniqueidentifier columns,
        /// redefines the insert and update procedures around them, and finally builds the view that
        /// resolves those references to machine and employee details.
        /// </summary>
        private void usp_NetJobOrder()
        {            
            //1
            string sqlStr = @"ALTER TABLE [dbo].[NetJobOrder] DROP COLUMN ProgrammerID";
            // Each integer column is dropped before its uniqueidentifier replacement is added.
            // Values are not carried across, so every existing job order has NULL in all five new
            // columns afterwards.
            ExecuteCommand(sqlStr);
            //2
            sqlStr = @"ALTER TABLE [dbo].[NetJobOrder] ADD GProgrammerID uniqueidentifier";
            ExecuteCommand(sqlStr);
            //3
            sqlStr = @"ALTER TABLE [dbo].[NetJobOrder] DROP COLUMN VerificationID";
            ExecuteCommand(sqlStr);
            //4
            sqlStr = @"ALTER TABLE [dbo].[NetJobOrder] ADD GVerificationID uniqueidentifier";
            ExecuteCommand(sqlStr);
            //5
            sqlStr = @"ALTER TABLE [dbo].[NetJobOrder] DROP COLUMN empID";
            ExecuteCommand(sqlStr);
            //6
            sqlStr = @"ALTER TABLE [dbo].[NetJobOrder] ADD GempID uniqueidentifier";
            ExecuteCommand(sqlStr);
            //7
            sqlStr = @"ALTER TABLE [dbo].[NetJobOrder] DROP COLUMN stID";
            ExecuteCommand(sqlStr);
            //8
            sqlStr = @"ALTER TABLE [dbo].[NetJobOrder] ADD GstID uniqueidentifier";
            ExecuteCommand(sqlStr);
            //9
            sqlStr = @"ALTER TABLE [dbo].[NetJobOrder] DROP COLUMN MachineID";
            ExecuteCommand(sqlStr);
            //10
            sqlStr = @"ALTER TABLE [dbo].[NetJobOrder] ADD GMachineID uniqueidentifier";
            // All five G-prefixed columns must exist before the procedures below are altered,
            // because those procedures name them.
            ExecuteCommand(sqlStr);
            //11
            sqlStr = @"ALTER PROCEDURE [dbo].[usp_NetJobOrderInsert] (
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
            // The insert takes every reference as a uniqueidentifier and generates GNetJobOrderID
            // with newid(). The new key is returned as the single result column id.
            ExecuteCommand(sqlStr);
            //12
            sqlStr = @"ALTER PROCEDURE [dbo].[usp_NetJobOrderUpdate] (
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
            // The update rewrites every column of the matched job order, including the number,
            // date and topic, so callers must supply all current values, not just the ones that
            // changed.
            ExecuteCommand(sqlStr);

            // CREATE VIEW must be the only statement in its batch, so it is sent on its own. The
            // one-column body only makes sure the view object exists, and the ALTER that follows
            // gives it its real definition.
            sqlStr = @"CREATE VIEW [dbo].[View_NetJobOrder]
                        AS
                        Select 1 AS Id  ";
            ExecuteCommand(sqlStr);

            // The inner join to Machine drops any job order whose GMachineID has no matching
            // machine, including rows where it is NULL. The three left joins reuse tblEmploy under
            // different aliases for the programmer, the verifier and the employee. A missing match
            // there only leaves that person's code, family and name columns NULL. The view outputs
            // the job order's key, number, date and topic followed by these joined columns.
            sqlStr = @"ALTER VIEW [dbo].[View_NetJobOrder]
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
            ExecuteCommand(sqlStr);
        }
        #endregion

        /// <summary>
        /// Creates the layout table for fixed-width import files and seeds the seventeen fields of
        /// file 1. Each field is stored as a start offset and a width.
        /// </summary>
        private void FileSetting()
        {
            #region FileSetting
            // The table has no key or unique constraint, so the guards on the inserts below are
            // the only thing that keeps a (FileID, FieldNo) pair from appearing twice.
            string sqlStr = @"CREATE TABLE[dbo].[FileSetting] (
                                    [FileID][int] NOT NULL,
                                    [FileName] [nvarchar] (50) NOT NULL,
                                    [FieldName] [nvarchar] (50) NOT NULL,
                                    [FieldNo] [int] NOT NULL,
                                    [StartChar] [int] NOT NULL,
                                    [Tol] [int] NOT NULL
                                        ) ON[PRIMARY] ";
            ExecuteCommand(sqlStr);

            // Each insert runs only when its (FileID, FieldNo) row is missing, so repeating this
            // step does not duplicate rows. The first field starts at offset 0, which shows that
            // StartChar is counted from zero.
            sqlStr = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 1)
                        Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol)
                            Values (1 , 'کارکرد پرسنل', 'کد_پرسنلی', 1, 0, 6) ";
            ExecuteCommand(sqlStr);

            // Every field starts where the previous one ends, at the previous StartChar plus its
            // Tol. For example, the first field covers 0 to 5 with width 6, so this one starts at
            // 6 and takes 4 characters.
            sqlStr = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 2)
                        Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol)
                            Values (1 , 'کارکرد پرسنل', 'سال', 2, 6, 4) ";
            ExecuteCommand(sqlStr);

            // The previous field starts at 6 with width 4, so this one starts at 10 and is 2 wide.
            // Changing one width means shifting the StartChar of every later row.
            sqlStr = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 3)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'ماه', 3, 10, 2) ";
            ExecuteCommand(sqlStr);

            sqlStr = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 4)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'کارکرد_روز', 4, 12, 2) ";
            ExecuteCommand(sqlStr);

            // The previous field starts at 12 with width 2, so this one starts at 14 and, at width
            // 6, runs to offset 19.
            sqlStr = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 5)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'مرخصی_بدون_حقوق', 5, 14, 6) ";
            ExecuteCommand(sqlStr);

            sqlStr = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 6)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'اضافه_کار', 6, 20, 6) ";
            ExecuteCommand(sqlStr);

            sqlStr = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 7)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'تعطیل_کاری', 7, 26, 6) ";
            ExecuteCommand(sqlStr);

            // The previous field starts at 26 with width 6, so this one begins at 32. Fields 8
            // through 11 are each 2 wide, at 32, 34, 36 and 38.
            sqlStr = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 8)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'شیفت_10', 8, 32, 2) ";
            ExecuteCommand(sqlStr);

            sqlStr = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 9)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'شیفت_15', 9, 34, 2) ";
            ExecuteCommand(sqlStr);

            sqlStr = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 10)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'شیفت_225', 10, 36, 2) ";
            ExecuteCommand(sqlStr);

            sqlStr = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 11)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'شب_کاری', 11, 38, 2) ";
            ExecuteCommand(sqlStr);

            // After field 11 ends at offset 39, this 6-wide field takes offsets 40 to 45, and the
            // next field therefore starts at 46.
            sqlStr = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 12)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'کسر_کار', 12, 40, 6) ";
            ExecuteCommand(sqlStr);

            sqlStr = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 13)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'غیبت', 13, 46, 2) ";
            ExecuteCommand(sqlStr);

            sqlStr = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 14)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'مرخصی_روز', 14, 48, 2) ";
            ExecuteCommand(sqlStr);

            sqlStr = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 15)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'مرخصی_ساعتی', 15, 50, 6) ";
            ExecuteCommand(sqlStr);

            sqlStr = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 16)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'استعلاجی_ساعت', 16, 56, 6) ";
            ExecuteCommand(sqlStr);

            // This is the last field, at offset 62 with width 2, so a complete record of file 1 is
            // 64 characters long (offsets 0 to 63).
            sqlStr = @"if Not Exists (Select Top 1 1 From FileSetting Where FileID = 1 And FieldNo = 17)
                            Insert Into FileSetting (FileID, FileName, FieldName, FieldNo, StartChar, Tol
                                ) Values (1 , 'کارکرد پرسنل', 'استعلاجی_روز', 17, 62, 2) ";
            ExecuteCommand(sqlStr);
            #endregion FileSetting
        }

        /// <summary>
        /// Creates the mission-request table, a default for its registration date, and a view that
        /// joins each request to the employee, the registering user and the status title.
        /// </summary>
        private void EmployMissionRequest()
        {
            #region
            // The key column has no default, so callers must supply MissionRequestID. Dates are
            // stored as text of up to 10 characters, and the hours and HourCount as 5-character
            // text. Each of the MM, MA and MK status groups is nullable and can stay empty until
            // that stage records a code, a description and a date.
            string sqlStr = @"CREATE TABLE [dbo].[tblEmployMissionRequest](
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
            ExecuteCommand(sqlStr);
            // The default is added as its own statement after the table exists. It fills RegDate
            // with the server time whenever an insert leaves that column out.
            sqlStr = @"ALTER TABLE [dbo].[tblEmployMissionRequest] ADD  CONSTRAINT [DF_tblEmployMissionRequest_RegDate]  DEFAULT (getdate()) FOR [RegDate]";
            ExecuteCommand(sqlStr);

            // All three joins are inner joins, so a request whose employee, user or status code
            // has no matching row does not appear in the view. The columns behind
            // tblEmployMissionRequest.* are fixed when the view is created, so columns added to
            // the table later will not show up until the view is refreshed.
            sqlStr = @"CREATE VIEW [dbo].[View_EmployMissionRequest]
AS
SELECT dbo.tblEmployMissionRequest.*, dbo.tblEmploy.empCode, dbo.tblEmploy.empFamily, dbo.tblEmploy.empName, dbo.tblEmploy.empFather,
    dbo.TUA_User.uName, st.EmpReqStatusTitle
FROM  dbo.tblEmployMissionRequest INNER JOIN
    dbo.tblEmploy ON dbo.tblEmployMissionRequest.GEmpID = dbo.tblEmploy.GempID INNER JOIN
    dbo.TUA_User ON dbo.tblEmployMissionRequest.GuCode = dbo.TUA_User.GuCode Inner Join
	dbo.tblEmployRequestStatus st On  tblEmployMissionRequest.RequestStatusCode = st.EmpReqStatusCode";
            ExecuteCommand(sqlStr);
            #endregion
        }

        /// <summary>
        /// Mirrors the mission-request setup for leave requests, with the same column layout, the
        /// same RegDate default and the same three-way joined view.
        /// </summary>
        private void EmployVacationRequest()
        {
            #region
            // As with missions, VacationRequestID must be supplied by the caller, dates and hours
            // are stored as fixed-length text, and the three status groups stay NULL until they
            // are filled in.
            string sqlStr = @"CREATE TABLE [dbo].[tblEmployVacationRequest](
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
            ExecuteCommand(sqlStr);
            // Inserts that omit RegDate get the server's current time from this default.
            sqlStr = @"ALTER TABLE [dbo].[tblEmployVacationRequest] ADD  CONSTRAINT [DF_tblEmployVacationRequest_RegDate]  DEFAULT (getdate()) FOR [RegDate]";
            ExecuteCommand(sqlStr);

            // A leave request only appears in this view when its GEmpID, GuCode and
            // RequestStatusCode all match rows in the employee, user and status tables. The *
            // column list is fixed when the view is created.
            sqlStr = @"CREATE VIEW [dbo].[View_EmployVacationRequest]
AS
SELECT dbo.tblEmployVacationRequest.*, dbo.tblEmploy.empCode, dbo.tblEmploy.empFamily, dbo.tblEmploy.empName, dbo.tblEmploy.empFather,
    dbo.TUA_User.uName, st.EmpReqStatusTitle
FROM  dbo.tblEmployVacationRequest INNER JOIN
    dbo.tblEmploy ON dbo.tblEmployVacationRequest.GEmpID = dbo.tblEmploy.GempID INNER JOIN
    dbo.TUA_User ON dbo.tblEmployVacationRequest.GuCode = dbo.TUA_User.GuCode Inner Join
	dbo.tblEmployRequestStatus st On  tblEmployVacationRequest.RequestStatusCode = st.EmpReqStatusCode";
            ExecuteCommand(sqlStr);
            #endregion
        }

    }
}
