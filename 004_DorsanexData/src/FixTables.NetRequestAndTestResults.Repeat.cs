/*
 * Converts several SQL Server tables from integer reference columns to uniqueidentifier columns,
 * then redefines each table's insert procedure, update procedure and read view to use the new
 * columns. Each method handles one table and sends a fixed sequence of T-SQL statements through
 * ExecuteCommand; nothing is parameterised or returned. Within a method the order matters: drop
 * the old column, add the GUID column, alter the procedures that name it, then create a
 * placeholder view and replace it with the real join. Old integer values are dropped without being
 * copied, so existing rows have empty references until something else fills them.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Migrates NetJobOrderBOM. Three integer references become GUID columns, the insert and
        /// update procedures switch to GUID parameters, and View_NetJobOrderBOM is rebuilt to join
        /// item, service type and job order by those GUIDs. It expects the old columns to exist and
        /// the G columns to be absent. On a second run SQL Server rejects each DROP because the
        /// column is gone, and each ADD because the column already exists.
        /// </summary>
        void usp_NetJobOrderBOM()
        {
          // Dropping before adding discards the integer values instead of translating them. SQL
          // Server refuses the drop while an index, constraint or schema-bound object still
          // depends on NetJobOrderID.
          string cmnd = @"ALTER TABLE [dbo].[NetJobOrderBOM] DROP COLUMN NetJobOrderID";
            // Each statement goes through its own ExecuteCommand call. ALTER PROCEDURE, CREATE
            // VIEW and ALTER VIEW must each start their own batch, so they could not share one
            // string with the table changes.
            ExecuteCommand(cmnd);

            // The column is added without a default, so every existing row holds NULL here. The
            // ALTER PROCEDURE and ALTER VIEW below name this column and would fail to compile if
            // they ran before this ADD.
            cmnd = @"ALTER TABLE [dbo].[NetJobOrderBOM] ADD GNetJobOrderID uniqueidentifier";
            ExecuteCommand(cmnd);

            cmnd = @"ALTER TABLE [dbo].[NetJobOrderBOM] DROP COLUMN KalaID";
            ExecuteCommand(cmnd);

            // This repeats the drop-then-add pattern for the item reference. The view later
            // matches GKalaID against tblKala.GKalaID.
            cmnd = @"ALTER TABLE [dbo].[NetJobOrderBOM] ADD GKalaID uniqueidentifier";
            ExecuteCommand(cmnd);

            cmnd = @"ALTER TABLE [dbo].[NetJobOrderBOM] DROP COLUMN ServicesTypesID";
            ExecuteCommand(cmnd);

            // This is the last of the three swaps. From here on the table refers to job order,
            // item and service type only through GUIDs.
            cmnd = @"ALTER TABLE [dbo].[NetJobOrderBOM] ADD GServicesTypesID uniqueidentifier";
            ExecuteCommand(cmnd);

            // The insert procedure creates the row key itself with newid(), so callers never
            // supply GNetJobOrderBOMID. It returns the key as a one-row result with a single
            // column named id, and SET NOCOUNT ON keeps a row-count message from coming before it.
            // Amount is decimal(18, 2), so 3.456 is stored as 3.46.
            cmnd = @"ALTER PROCEDURE [dbo].[usp_NetJobOrderBOMInsert] (
	                            @GNetJobOrderID uniqueidentifier,
	                            @GKalaID uniqueidentifier,
	                            @Amount decimal(18, 2),
	                            @Description nvarchar(200),
	                            @GServicesTypesID uniqueidentifier
                            )
                            AS
                            SET NOCOUNT ON
                            Declare @GNetJobOrderBOMID uniqueidentifier
                            Set @GNetJobOrderBOMID = newid()
                            INSERT INTO [NetJobOrderBOM] (
	                            GNetJobOrderBOMID,
	                            [GNetJobOrderID],
	                            [GKalaID],
	                            [Amount],
	                            [Description],
	                            [GServicesTypesID]
                            ) VALUES (
	                            @GNetJobOrderBOMID,
	                            @GNetJobOrderID,
	                            @GKalaID,
	                            @Amount,
	                            @Description,
	                            @GServicesTypesID
                            )
                            SELECT @GNetJobOrderBOMID AS id ";
            // ALTER PROCEDURE only redefines an existing procedure; this method never creates
            // usp_NetJobOrderBOMInsert.
            ExecuteCommand(cmnd);

            // The update rewrites every column of the row matched by GNetJobOrderBOMID. Callers
            // must therefore pass current values for fields they do not mean to change, and a NULL
            // argument clears that column. A key that matches no row updates nothing and raises no
            // error.
            cmnd = @"ALTER PROCEDURE [dbo].[usp_NetJobOrderBOMUpdate] (
	                        @GNetJobOrderBOMID uniqueidentifier,
	                        @GNetJobOrderID uniqueidentifier,
	                        @GKalaID uniqueidentifier,
	                        @Amount decimal(18, 2),
	                        @Description nvarchar(200),
	                        @GServicesTypesID uniqueidentifier
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [NetJobOrderBOM]
                        SET
	                        [GNetJobOrderID] = @GNetJobOrderID,
	                        [GKalaID] = @GKalaID,
	                        [Amount] = @Amount,
	                        [Description] = @Description,
	                        [GServicesTypesID] = @GServicesTypesID
                        WHERE
	                        [GNetJobOrderBOMID] = @GNetJobOrderBOMID ";
            ExecuteCommand(cmnd);

            // The one-column placeholder gives the following ALTER VIEW an object to redefine on a
            // database that lacks the view. Where the view already exists, SQL Server rejects this
            // CREATE, so the sequence relies on ExecuteCommand letting the next statement run
            // after that rejection.
            cmnd = @"CREATE VIEW [dbo].[View_NetJobOrderBOM]
                        AS
                        Select 1 AS Id  ";
            ExecuteCommand(cmnd);

            // All three joins are INNER, so a BOM row appears only when GKalaID, GServicesTypesID
            // and GNetJobOrderID each match a row in tblKala, NetServicesTypes and NetJobOrder.
            // Right after the swap those columns are NULL, so the view returns no rows until they
            // are filled. The service-type Description is aliased Expr1 because a view cannot
            // expose two columns named Description. NetJobOrderBOMID and GCompanyID are not added
            // here, so the table must already have them.
            cmnd = @"ALTER VIEW [dbo].[View_NetJobOrderBOM]
                            AS
                            SELECT        dbo.NetJobOrderBOM.NetJobOrderBOMID, dbo.NetJobOrderBOM.Amount, dbo.NetJobOrderBOM.Description, dbo.NetJobOrderBOM.GNetJobOrderBOMID, dbo.NetJobOrderBOM.GCompanyID,
                                                     dbo.NetJobOrderBOM.GNetJobOrderID, dbo.NetJobOrderBOM.GKalaID, dbo.NetJobOrderBOM.GServicesTypesID, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1,
                                                     dbo.NetServicesTypes.ServicesTypesCode, dbo.NetServicesTypes.Description AS Expr1, dbo.NetJobOrder.NetJobOrderNo, dbo.NetJobOrder.RegisterDate
                            FROM            dbo.NetJobOrderBOM INNER JOIN
                                                     dbo.tblKala ON dbo.NetJobOrderBOM.GKalaID = dbo.tblKala.GKalaID INNER JOIN
                                                     dbo.NetServicesTypes ON dbo.NetJobOrderBOM.GServicesTypesID = dbo.NetServicesTypes.GServicesTypesID INNER JOIN
                                                     dbo.NetJobOrder ON dbo.NetJobOrderBOM.GNetJobOrderID = dbo.NetJobOrder.GNetJobOrderID ";
            // Once this runs, every object for NetJobOrderBOM refers to the GUID columns. Callers
            // that still send integer IDs to these procedures fail on the parameter list.
            ExecuteCommand(cmnd);
        }

        /// <summary>
        /// Migrates NetRequest the same way for eight references, redefines its insert and update
        /// procedures with GUID parameters, and rebuilds View_NetRequest to show work-shift and
        /// machine codes.
        /// </summary>
        void usp_NetRequest()
        {
            // Each drop comes before its add, so the table never holds both forms of a reference.
            // The integer applicator values are lost at this point.
            string cmnd = @"ALTER TABLE [dbo].[NetRequest] DROP COLUMN ApplicatorID";
            ExecuteCommand(cmnd);

            cmnd = @"ALTER TABLE [dbo].[NetRequest] ADD GApplicatorID uniqueidentifier";
            ExecuteCommand(cmnd);

            cmnd = @"ALTER TABLE [dbo].[NetRequest] DROP COLUMN ExecutiveID";
            ExecuteCommand(cmnd);

            // Like every added column here, GExecutiveID gets no default, so it starts NULL on
            // every existing request.
            cmnd = @"ALTER TABLE [dbo].[NetRequest] ADD GExecutiveID uniqueidentifier";
            ExecuteCommand(cmnd);

            cmnd = @"ALTER TABLE [dbo].[NetRequest] DROP COLUMN ServicesTypesID";
            ExecuteCommand(cmnd);

            cmnd = @"ALTER TABLE [dbo].[NetRequest] ADD GServicesTypesID uniqueidentifier";
            ExecuteCommand(cmnd);

            cmnd = @"ALTER TABLE [dbo].[NetRequest] DROP COLUMN ProgrammerID";
            ExecuteCommand(cmnd);

            cmnd = @"ALTER TABLE [dbo].[NetRequest] ADD GProgrammerID uniqueidentifier";
            ExecuteCommand(cmnd);

            cmnd = @"ALTER TABLE [dbo].[NetRequest] DROP COLUMN VerificationID";
            ExecuteCommand(cmnd);

            cmnd = @"ALTER TABLE [dbo].[NetRequest] ADD GVerificationID uniqueidentifier";
            ExecuteCommand(cmnd);

            cmnd = @"ALTER TABLE [dbo].[NetRequest] DROP COLUMN WorkShiftID";
            ExecuteCommand(cmnd);

            // The work-shift reference becomes a GUID; View_NetRequest matches it against
            // WorkShift.GWorkShiftId.
            cmnd = @"ALTER TABLE [dbo].[NetRequest] ADD GWorkShiftID uniqueidentifier";
            ExecuteCommand(cmnd);

            cmnd = @"ALTER TABLE [dbo].[NetRequest] DROP COLUMN MachineID";
            ExecuteCommand(cmnd);

            // The machine reference becomes a GUID. Together with the work shift, it decides
            // whether a request is visible in the view.
            cmnd = @"ALTER TABLE [dbo].[NetRequest] ADD GMachineID uniqueidentifier";
            ExecuteCommand(cmnd);

            cmnd = @"ALTER TABLE [dbo].[NetRequest] DROP COLUMN NetRegisterTestResultID";
            ExecuteCommand(cmnd);

            // The link to a test-result record also becomes a GUID, which the procedures accept as
            // @GNetRegisterTestResultID.
            cmnd = @"ALTER TABLE [dbo].[NetRequest] ADD GNetRegisterTestResultID uniqueidentifier";
            ExecuteCommand(cmnd);

            // The insert takes every field except the key, which newid() generates and the final
            // SELECT returns as id. NetRequestNo and NetRequestHour are nvarchar(5), and SQL
            // Server silently shortens a longer argument to fit a procedure parameter, so 123456
            // arrives as 12345. The two tinyint codes hold only 0 to 255; a larger value fails on
            // conversion.
            cmnd = @"ALTER PROCEDURE [dbo].[usp_NetRequestInsert] (
	                            @NetRequestNo nvarchar(5),
	                            @NetRequestHour nvarchar(5),
	                            @NetRequestDate datetime,
	                            @GApplicatorID uniqueidentifier,
	                            @GExecutiveID uniqueidentifier,
	                            @GApplicatorNameID uniqueidentifier,
	                            @GProgrammerID uniqueidentifier,
	                            @GVerificationID uniqueidentifier,
	                            @Topic nvarchar(200),
	                            @AccessToServicesCode tinyint,
	                            @PrioritiesCode tinyint,
	                            @GWorkShiftID uniqueidentifier,
	                            @NetRequestStatusCode int,
	                            @GMachineID uniqueidentifier,
	                            @GNetRegisterTestResultID uniqueidentifier,
	                            @Description nvarchar(500),
	                            @GServicesTypesID uniqueidentifier,
	                            @Considerations nvarchar(500)
                            )
                            AS
                            SET NOCOUNT ON
                            Declare @GNetRequestID uniqueidentifier
                            Set @GNetRequestID = newid()
                            INSERT INTO [NetRequest] (
	                            GNetRequestID,
	                            [NetRequestNo],
	                            [NetRequestHour],
	                            [NetRequestDate],
	                            [GApplicatorID],
	                            [GExecutiveID],
	                            [GApplicatorNameID],
	                            [GProgrammerID],
	                            [GVerificationID],
	                            [Topic],
	                            [AccessToServicesCode],
	                            [PrioritiesCode],
	                            [GWorkShiftID],
	                            [NetRequestStatusCode],
	                            [GMachineID],
	                            [GNetRegisterTestResultID],
	                            [Description],
	                            [GServicesTypesID],
	                            [Considerations]
                            ) VALUES (
	                            @GNetRequestID,
	                            @NetRequestNo,
	                            @NetRequestHour,
	                            @NetRequestDate,
	                            @GApplicatorID,
	                            @GExecutiveID,
	                            @GApplicatorNameID,
	                            @GProgrammerID,
	                            @GVerificationID,
	                            @Topic,
	                            @AccessToServicesCode,
	                            @PrioritiesCode,
	                            @GWorkShiftID,
	                            @NetRequestStatusCode,
	                            @GMachineID,
	                            @GNetRegisterTestResultID,
	                            @Description,
	                            @GServicesTypesID,
	                            @Considerations
                            )
                            SELECT @GNetRequestID AS id";
            // The ALTER only succeeds if every column named in the INSERT list exists on
            // NetRequest when this statement runs.
            ExecuteCommand(cmnd);

            // This overwrites all eighteen data columns of the request keyed by GNetRequestID. A
            // caller that fills only some parameters writes NULL or stale values over the rest.
            cmnd = @"ALTER PROCEDURE [dbo].[usp_NetRequestUpdate] (
	                        @GNetRequestID uniqueidentifier,
	                        @NetRequestNo nvarchar(5),
	                        @NetRequestHour nvarchar(5),
	                        @NetRequestDate datetime,
	                        @GApplicatorID uniqueidentifier,
	                        @GExecutiveID uniqueidentifier,
	                        @GApplicatorNameID uniqueidentifier,
	                        @GProgrammerID uniqueidentifier,
	                        @GVerificationID uniqueidentifier,
	                        @Topic nvarchar(200),
	                        @AccessToServicesCode tinyint,
	                        @PrioritiesCode tinyint,
	                        @GWorkShiftID uniqueidentifier,
	                        @NetRequestStatusCode int,
	                        @GMachineID uniqueidentifier,
	                        @GNetRegisterTestResultID uniqueidentifier,
	                        @Description nvarchar(500),
	                        @GServicesTypesID uniqueidentifier,
	                        @Considerations nvarchar(500)
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [NetRequest]
                        SET
	                        [NetRequestNo] = @NetRequestNo,
	                        [NetRequestHour] = @NetRequestHour,
	                        [NetRequestDate] = @NetRequestDate,
	                        [GApplicatorID] = @GApplicatorID,
	                        [GExecutiveID] = @GExecutiveID,
	                        [GApplicatorNameID] = @GApplicatorNameID,
	                        [GProgrammerID] = @GProgrammerID,
	                        [GVerificationID] = @GVerificationID,
	                        [Topic] = @Topic,
	                        [AccessToServicesCode] = @AccessToServicesCode,
	                        [PrioritiesCode] = @PrioritiesCode,
	                        [GWorkShiftID] = @GWorkShiftID,
	                        [NetRequestStatusCode] = @NetRequestStatusCode,
	                        [GMachineID] = @GMachineID,
	                        [GNetRegisterTestResultID] = @GNetRegisterTestResultID,
	                        [Description] = @Description,
	                        [GServicesTypesID] = @GServicesTypesID,
	                        [Considerations] = @Considerations
                        WHERE
	                        [GNetRequestID] = @GNetRequestID";
            ExecuteCommand(cmnd);

            // This placeholder gives the ALTER VIEW below a view to change, in the same way as the
            // other methods.
            cmnd = @"CREATE VIEW [dbo].[View_NetRequest]
                        AS
                        Select 1 AS Id  ";
            ExecuteCommand(cmnd);

            // Only WorkShift and Machine are joined, both INNER, so a request without matching
            // GWorkShiftID and GMachineID values is hidden. For example, a request logged with a
            // shift but no machine does not appear. The other GUID references are returned raw,
            // without their names. The join keys GWorkShiftId and GMachineId on those tables are
            // not created by this method.
            cmnd = @"ALTER VIEW [dbo].[View_NetRequest]
                            AS
                            SELECT        dbo.NetRequest.NetRequestID, dbo.NetRequest.NetRequestNo, dbo.NetRequest.NetRequestHour, dbo.NetRequest.NetRequestDate, dbo.NetRequest.Topic, dbo.NetRequest.AccessToServicesCode,
                                                     dbo.NetRequest.PrioritiesCode, dbo.NetRequest.NetRequestStatusCode, dbo.NetRequest.Description, dbo.NetRequest.Considerations, dbo.NetRequest.GNetRequestID, dbo.NetRequest.GCompanyID,
                                                     dbo.NetRequest.GApplicatorID, dbo.NetRequest.GExecutiveID, dbo.NetRequest.GApplicatorNameID, dbo.NetRequest.GProgrammerID, dbo.NetRequest.GVerificationID, dbo.NetRequest.GWorkShiftID,
                                                     dbo.NetRequest.GMachineID, dbo.NetRequest.GNetRegisterTestResultID, dbo.NetRequest.GServicesTypesID, dbo.WorkShift.WorkShiftCode, dbo.WorkShift.WorkShiftTitle, dbo.Machine.MachineCode,
                                                     dbo.Machine.MachineName
                            FROM            dbo.NetRequest INNER JOIN
                                                     dbo.WorkShift ON dbo.NetRequest.GWorkShiftID = dbo.WorkShift.GWorkShiftId INNER JOIN
                                                     dbo.Machine ON dbo.NetRequest.GMachineID = dbo.Machine.GMachineId ";
            ExecuteCommand(cmnd);
        }

        /// <summary>
        /// Migrates NetRegisterTestResultsDetail, whose rows each carry a test-result reference, a
        /// technical characteristic and a standard. It rebuilds the insert and update procedures,
        /// and a view that adds the characteristic title and the standard's code and title.
        /// </summary>
        void usp_NetRegisterTestResultsDetail()
        {
            string cmnd = @"ALTER TABLE [dbo].[NetRegisterTestResultsDetail] DROP COLUMN NetRegisterTestResultsID";
            ExecuteCommand(cmnd);

            cmnd = @"ALTER TABLE [dbo].[NetRegisterTestResultsDetail] ADD GNetRegisterTestResultsID uniqueidentifier";
            ExecuteCommand(cmnd);


            // The technical-characteristic reference is swapped here. The view's inner join on it
            // hides any detail row left without a value.
            cmnd = @"ALTER TABLE [dbo].[NetRegisterTestResultsDetail] DROP COLUMN TechnicalCharacteristicsID";
            ExecuteCommand(cmnd);

            cmnd = @"ALTER TABLE [dbo].[NetRegisterTestResultsDetail] ADD GTechnicalCharacteristicsID uniqueidentifier";
            ExecuteCommand(cmnd);

            // The standard reference is swapped last. After this, both lookup joins in the view
            // depend on GUID columns filled after the migration.
            cmnd = @"ALTER TABLE [dbo].[NetRegisterTestResultsDetail] DROP COLUMN NetStandardsIntroductionID";
            ExecuteCommand(cmnd);

            cmnd = @"ALTER TABLE [dbo].[NetRegisterTestResultsDetail] ADD GNetStandardsIntroductionID uniqueidentifier";
            ExecuteCommand(cmnd);

            // The three measured quantities keep two decimal places, so 2.346 is stored as 2.35.
            // TestPoints is limited to 50 characters. The new detail key is generated here and
            // returned as id for the caller to keep.
            cmnd = @"ALTER PROCEDURE [dbo].[usp_NetRegisterTestResultsDetailInsert] (
	                            @GNetRegisterTestResultsID uniqueidentifier,
	                            @GTechnicalCharacteristicsID uniqueidentifier,
	                            @TestPoints nvarchar(50),
	                            @GNetStandardsIntroductionID uniqueidentifier,
	                            @QuantityResult1 decimal(18, 2),
	                            @QuantityResult2 decimal(18, 2),
	                            @QuantityResult3 decimal(18, 2)
                            )
                            AS
                            SET NOCOUNT ON
                            Declare @GNetRegisterTestResultsDetailID uniqueidentifier
                            Set @GNetRegisterTestResultsDetailID = newid()
                            INSERT INTO [NetRegisterTestResultsDetail] (
	                            GNetRegisterTestResultsDetailID,
	                            [GNetRegisterTestResultsID],
	                            [GTechnicalCharacteristicsID],
	                            [TestPoints],
	                            [GNetStandardsIntroductionID],
	                            [QuantityResult1],
	                            [QuantityResult2],
	                            [QuantityResult3]
                            ) VALUES (
	                            @GNetRegisterTestResultsDetailID,
	                            @GNetRegisterTestResultsID,
	                            @GTechnicalCharacteristicsID,
	                            @TestPoints,
	                            @GNetStandardsIntroductionID,
	                            @QuantityResult1,
	                            @QuantityResult2,
	                            @QuantityResult3
                            )
                            SELECT @GNetRegisterTestResultsDetailID AS id ";
            ExecuteCommand(cmnd);

            // The test-result reference is in the SET list, so an update can move a detail row to
            // a different parent result as well as change its measurements.
            cmnd = @"ALTER PROCEDURE [dbo].[usp_NetRegisterTestResultsDetailUpdate] (
	                        @GNetRegisterTestResultsDetailID uniqueidentifier,
	                        @GNetRegisterTestResultsID uniqueidentifier,
	                        @GTechnicalCharacteristicsID uniqueidentifier,
	                        @TestPoints nvarchar(50),
	                        @GNetStandardsIntroductionID uniqueidentifier,
	                        @QuantityResult1 decimal(18, 2),
	                        @QuantityResult2 decimal(18, 2),
	                        @QuantityResult3 decimal(18, 2)
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [NetRegisterTestResultsDetail]
                        SET
	                        [GNetRegisterTestResultsID] = @GNetRegisterTestResultsID,
	                        [GTechnicalCharacteristicsID] = @GTechnicalCharacteristicsID,
	                        [TestPoints] = @TestPoints,
	                        [GNetStandardsIntroductionID] = @GNetStandardsIntroductionID,
	                        [QuantityResult1] = @QuantityResult1,
	                        [QuantityResult2] = @QuantityResult2,
	                        [QuantityResult3] = @QuantityResult3
                        WHERE
	                        [GNetRegisterTestResultsDetailID] = @GNetRegisterTestResultsDetailID ";
            ExecuteCommand(cmnd);

            cmnd = @"CREATE VIEW [dbo].[View_NetRegisterTestResultsDetail]
                        AS
                        Select 1 AS Id  ";
            // This gives View_NetRegisterTestResultsDetail a definition so the ALTER VIEW that
            // follows has an object to replace.
            ExecuteCommand(cmnd);

            // INNER joins to TechnicalCharacteristics and NetStandardsIntroduction drop any detail
            // row with either reference unset. The parent test result is not joined; only its GUID
            // passes through.
            cmnd = @"ALTER VIEW [dbo].[View_NetRegisterTestResultsDetail]
                            AS
                            SELECT        dbo.NetRegisterTestResultsDetail.NetRegisterTestResultsDetailID, dbo.NetRegisterTestResultsDetail.TestPoints, dbo.NetRegisterTestResultsDetail.QuantityResult1,
                                                     dbo.NetRegisterTestResultsDetail.QuantityResult2, dbo.NetRegisterTestResultsDetail.QuantityResult3, dbo.NetRegisterTestResultsDetail.GNetRegisterTestResultsDetailID,
                                                     dbo.NetRegisterTestResultsDetail.GCompanyID, dbo.NetRegisterTestResultsDetail.GNetRegisterTestResultsID, dbo.NetRegisterTestResultsDetail.GTechnicalCharacteristicsID,
                                                     dbo.NetRegisterTestResultsDetail.GNetStandardsIntroductionID, dbo.TechnicalCharacteristics.TechnicalCharacteristicsTitle, dbo.NetStandardsIntroduction.NetStandardsIntroductionCode,
                                                     dbo.NetStandardsIntroduction.NetStandardsIntroductionTitle
                            FROM            dbo.NetRegisterTestResultsDetail INNER JOIN
                                                     dbo.TechnicalCharacteristics ON dbo.NetRegisterTestResultsDetail.GTechnicalCharacteristicsID = dbo.TechnicalCharacteristics.GTechnicalCharacteristicsID INNER JOIN
                                                     dbo.NetStandardsIntroduction ON dbo.NetRegisterTestResultsDetail.GNetStandardsIntroductionID = dbo.NetStandardsIntroduction.GNetStandardsIntroductionID ";
            ExecuteCommand(cmnd);
        }

        /// <summary>
        /// Migrates NetRegisterTestResults. The machine, quality-result and employee references
        /// become GUIDs, while NetTestTypeID stays an int in both the table and the procedures.
        /// </summary>
        void usp_NetRegisterTestResults()
        {
            string cmnd = @"ALTER TABLE [dbo].[NetRegisterTestResults] DROP COLUMN MachineID";
            ExecuteCommand(cmnd);

            cmnd = @"ALTER TABLE [dbo].[NetRegisterTestResults] ADD GMachineID uniqueidentifier";
            ExecuteCommand(cmnd);

            cmnd = @"ALTER TABLE [dbo].[NetRegisterTestResults] DROP COLUMN NetQualityResultsID";
            ExecuteCommand(cmnd);

            cmnd = @"ALTER TABLE [dbo].[NetRegisterTestResults] ADD GNetQualityResultsID uniqueidentifier";
            ExecuteCommand(cmnd);

            // The employee reference is swapped like the others. The view below uses GempID only
            // to filter through tblEmploy.
            cmnd = @"ALTER TABLE [dbo].[NetRegisterTestResults] DROP COLUMN empID";
            ExecuteCommand(cmnd);

            cmnd = @"ALTER TABLE [dbo].[NetRegisterTestResults] ADD GempID uniqueidentifier";
            ExecuteCommand(cmnd);

            // NetRegisterTestResultsNo is char(5), so a shorter number is padded with trailing
            // spaces: 42 is stored as '42   '. This matters to code that compares the value in
            // .NET without trimming. The key comes from newid() and is returned as id.
            cmnd = @"ALTER PROCEDURE [dbo].[usp_NetRegisterTestResultsInsert] (
	                            @NetRegisterTestResultsNo char(5),
	                            @RegisterDate datetime,
	                            @AtfNo nvarchar(50),
	                            @NetTestTypeID int,
	                            @GMachineID uniqueidentifier,
	                            @GNetQualityResultsID uniqueidentifier,
	                            @GempID uniqueidentifier
                            )
                            AS
                            SET NOCOUNT ON
                            Declare @GNetRegisterTestResultsID uniqueidentifier
                            Set @GNetRegisterTestResultsID = newid()
                            INSERT INTO [NetRegisterTestResults] (
	                            GNetRegisterTestResultsID,
	                            [NetRegisterTestResultsNo],
	                            [RegisterDate],
	                            [AtfNo],
	                            [NetTestTypeID],
	                            [GMachineID],
	                            [GNetQualityResultsID],
	                            [GempID]
                            ) VALUES (
	                            @GNetRegisterTestResultsID,
	                            @NetRegisterTestResultsNo,
	                            @RegisterDate,
	                            @AtfNo,
	                            @NetTestTypeID,
	                            @GMachineID,
	                            @GNetQualityResultsID,
	                            @GempID
                            )
                            SELECT @GNetRegisterTestResultsID AS id ";
            ExecuteCommand(cmnd);

            // Every field, including NetTestTypeID, is overwritten for the row keyed by
            // GNetRegisterTestResultsID. A missing key changes nothing and reports no error.
            cmnd = @"ALTER PROCEDURE [dbo].[usp_NetRegisterTestResultsUpdate] (
	                        @GNetRegisterTestResultsID uniqueidentifier,
	                        @NetRegisterTestResultsNo char(5),
	                        @RegisterDate datetime,
	                        @AtfNo nvarchar(50),
	                        @NetTestTypeID int,
	                        @GMachineID uniqueidentifier,
	                        @GNetQualityResultsID uniqueidentifier,
	                        @GempID uniqueidentifier
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [NetRegisterTestResults]
                        SET
	                        [NetRegisterTestResultsNo] = @NetRegisterTestResultsNo,
	                        [RegisterDate] = @RegisterDate,
	                        [AtfNo] = @AtfNo,
	                        [NetTestTypeID] = @NetTestTypeID,
	                        [GMachineID] = @GMachineID,
	                        [GNetQualityResultsID] = @GNetQualityResultsID,
	                        [GempID] = @GempID
                        WHERE
	                        [GNetRegisterTestResultsID] = @GNetRegisterTestResultsID ";
            ExecuteCommand(cmnd);

            cmnd = @"CREATE VIEW [dbo].[View_NetRegisterTestResults]
                        AS
                        Select 1 AS Id  ";
            ExecuteCommand(cmnd);

            // The join to tblEmploy contributes no columns. It only filters, so a result whose
            // GempID matches no employee is left out even though no employee data is shown.
            // Machine and NetQualityResults are joined the same INNER way and supply the machine
            // code and name and the quality-result code and title.
            cmnd = @"ALTER VIEW [dbo].[View_NetRegisterTestResults]
                            AS
                            SELECT        dbo.NetRegisterTestResults.NetRegisterTestResultsID, dbo.NetRegisterTestResults.NetRegisterTestResultsNo, dbo.NetRegisterTestResults.RegisterDate, dbo.NetRegisterTestResults.AtfNo,
                                                     dbo.NetRegisterTestResults.NetTestTypeID, dbo.NetRegisterTestResults.GNetRegisterTestResultsID, dbo.NetRegisterTestResults.GCompanyID, dbo.NetRegisterTestResults.GMachineID,
                                                     dbo.NetRegisterTestResults.GNetQualityResultsID, dbo.NetRegisterTestResults.GempID, dbo.Machine.MachineCode, dbo.Machine.MachineName, dbo.NetQualityResults.NetQualityResultsCode,
                                                     dbo.NetQualityResults.NetQualityResultsTitle
                            FROM            dbo.NetRegisterTestResults INNER JOIN
                                                     dbo.tblEmploy ON dbo.NetRegisterTestResults.GempID = dbo.tblEmploy.GempID INNER JOIN
                                                     dbo.Machine ON dbo.NetRegisterTestResults.GMachineID = dbo.Machine.GMachineId INNER JOIN
                                                     dbo.NetQualityResults ON dbo.NetRegisterTestResults.GNetQualityResultsID = dbo.NetQualityResults.GNetQualityResultsID ";
            ExecuteCommand(cmnd);
        }

        /// <summary>
        /// Migrates NetRegisterMitersInformation, which has a single reference, GMitersID, and
        /// rebuilds its two procedures and its view around that column.
        /// </summary>
        void usp_NetRegisterMitersInformation()
        {
            string cmnd = @"ALTER TABLE [dbo].[NetRegisterMitersInformation] DROP COLUMN MitersID";
            ExecuteCommand(cmnd);

            // After the add, every stored reading has a NULL GMitersID, because the integer value
            // was dropped in the statement before.
            cmnd = @"ALTER TABLE [dbo].[NetRegisterMitersInformation] ADD GMitersID uniqueidentifier";
            ExecuteCommand(cmnd);

            // The key is generated by newid() and returned as id, as in the other insert
            // procedures; the AS in its declaration changes nothing. RegisterHour is char(5), so
            // 9:30 is padded to five characters. ShowDigit and CorrectiveDigit keep two decimals.
            cmnd = @"ALTER PROCEDURE [dbo].[usp_NetRegisterMitersInformationInsert] (
	                        @RegisterDate datetime,
	                        @RegisterHour char(5),
	                        @GMitersID uniqueidentifier,
	                        @ShowDigit decimal(18, 2),
	                        @CorrectiveDigit decimal(18, 2),
	                        @Description nvarchar(50)
                        )
                        AS
                        SET NOCOUNT ON
                        Declare @GNetRegisterMitersInformationID AS uniqueidentifier
                        Set @GNetRegisterMitersInformationID = newid()
                        INSERT INTO [NetRegisterMitersInformation] (
	                        GNetRegisterMitersInformationID,
	                        [RegisterDate],
	                        [RegisterHour],
	                        [GMitersID],
	                        [ShowDigit],
	                        [CorrectiveDigit],
	                        [Description]
                        ) VALUES (
	                        @GNetRegisterMitersInformationID,
	                        @RegisterDate,
	                        @RegisterHour,
	                        @GMitersID,
	                        @ShowDigit,
	                        @CorrectiveDigit,
	                        @Description
                        )
                        SELECT @GNetRegisterMitersInformationID AS id ";
            ExecuteCommand(cmnd);

            // All six data columns are replaced for the row keyed by
            // GNetRegisterMitersInformationID. Passing NULL for CorrectiveDigit clears it instead
            // of keeping the old value.
            cmnd = @"ALTER PROCEDURE [dbo].[usp_NetRegisterMitersInformationUpdate] (
	                        @GNetRegisterMitersInformationID uniqueidentifier,
	                        @RegisterDate datetime,
	                        @RegisterHour char(5),
	                        @GMitersID uniqueidentifier,
	                        @ShowDigit decimal(18, 2),
	                        @CorrectiveDigit decimal(18, 2),
	                        @Description nvarchar(50)
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [NetRegisterMitersInformation]
                        SET
	                        [RegisterDate] = @RegisterDate,
	                        [RegisterHour] = @RegisterHour,
	                        [GMitersID] = @GMitersID,
	                        [ShowDigit] = @ShowDigit,
	                        [CorrectiveDigit] = @CorrectiveDigit,
	                        [Description] = @Description
                        WHERE
	                        [GNetRegisterMitersInformationID] = @GNetRegisterMitersInformationID ";
            ExecuteCommand(cmnd);

            cmnd = @"CREATE VIEW [dbo].[View_NetRegisterMitersInformation]
                        AS
                        Select 1 AS Id  ";
            ExecuteCommand(cmnd);

            // A single INNER join to NetMiters supplies MitersCode and MitersDesc. Any reading
            // whose GMitersID is NULL is excluded, which includes every existing row directly
            // after the column swap.
            cmnd = @"ALTER VIEW [dbo].[View_NetRegisterMitersInformation]
                            AS
                            SELECT        dbo.NetRegisterMitersInformation.NetRegisterMitersInformationID, dbo.NetRegisterMitersInformation.RegisterDate, dbo.NetRegisterMitersInformation.RegisterHour, dbo.NetRegisterMitersInformation.ShowDigit,
                                                     dbo.NetRegisterMitersInformation.CorrectiveDigit, dbo.NetRegisterMitersInformation.Description, dbo.NetRegisterMitersInformation.GNetRegisterMitersInformationID,
                                                     dbo.NetRegisterMitersInformation.GCompanyID, dbo.NetRegisterMitersInformation.GMitersID, dbo.NetMiters.MitersCode, dbo.NetMiters.MitersDesc
                            FROM            dbo.NetRegisterMitersInformation INNER JOIN
                                                     dbo.NetMiters ON dbo.NetRegisterMitersInformation.GMitersID = dbo.NetMiters.GMitersID ";
            ExecuteCommand(cmnd);
        }
    }
}
