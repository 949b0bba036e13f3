/*
 * Converts five tables from integer foreign-key columns to uniqueidentifier ones, then rebuilds
 * each table's insert and update procedures and its joined view to match. Each method follows the
 * same order against one table: drop an old ID column, add its G-prefixed uniqueidentifier column,
 * repeat for every reference, then ALTER the procedures, then create a stub view and ALTER it to
 * the real join. The columns must come first, because SQL Server checks column names on an
 * existing table when a procedure or view is compiled. Every statement goes through ExecuteCommand
 * one at a time, with no transaction around them in this code.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {


        /// <summary>
        /// Moves NetJobOrderBOM from integer references to GUID references for the job order, the
        /// tblKala item and the service type, then rebuilds its insert and update procedures and
        /// its view around the new columns.
        /// </summary>
        private void usp_NetJobOrderBOM()
        {
            // Holds one SQL batch at a time; each value is handed to ExecuteCommand before it is
            // overwritten.
            string myQuery;
            // Dropping the integer column discards its values; nothing here copies them into the
            // GUID column added next. SQL Server refuses the drop while an index or constraint
            // still refers to the column.
            myQuery = " ALTER TABLE [dbo].[NetJobOrderBOM] DROP COLUMN NetJobOrderID ";
            ExecuteCommand(myQuery);

            // The new column has no default, so rows already in the table get no value carried
            // over from NetJobOrderID.
            myQuery = " ALTER TABLE [dbo].[NetJobOrderBOM] ADD GNetJobOrderID uniqueidentifier ";
            ExecuteCommand(myQuery);


            // Same drop-then-add step for the item reference; the later view joins tblKala on
            // GKalaID, not on this column.
            myQuery = " ALTER TABLE [dbo].[NetJobOrderBOM] DROP COLUMN KalaID ";
            ExecuteCommand(myQuery);

            // GKalaID is what the insert and update procedures below write, so it has to exist
            // before those ALTER statements compile.
            myQuery = " ALTER TABLE [dbo].[NetJobOrderBOM] ADD GKalaID uniqueidentifier ";
            ExecuteCommand(myQuery);


            // Same drop-then-add step for the service type reference.
            myQuery = " ALTER TABLE [dbo].[NetJobOrderBOM] DROP COLUMN ServicesTypesID ";
            ExecuteCommand(myQuery);

            // GServicesTypesID is joined to NetServicesTypes in the view below.
            myQuery = " ALTER TABLE [dbo].[NetJobOrderBOM] ADD GServicesTypesID uniqueidentifier ";
            ExecuteCommand(myQuery);



            #region usp_NetJobOrderBOMInsert
            // The procedure makes the row key itself with newid() rather than taking it as a
            // parameter, inserts the row, and returns the key as a one-row result in a column
            // named id. SET NOCOUNT ON keeps row-count messages out of the reply, so that row is
            // the caller's only data. Amount is decimal(18, 2), so an input of 12.345 is stored as
            // 12.35.
            myQuery = @" ALTER PROCEDURE [dbo].[usp_NetJobOrderBOMInsert] (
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
            // ALTER PROCEDURE needs the procedure to exist already; this method never creates it.
            ExecuteCommand(myQuery);
            #endregion

            #region usp_NetJobOrderBOMUpdate
            // Overwrites every data column of the row whose GNetJobOrderBOMID matches. A key that
            // matches no row updates nothing and raises no error; a null argument writes null into
            // its column.
            myQuery = @" ALTER PROCEDURE [dbo].[usp_NetJobOrderBOMUpdate] (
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
            // Compiles against the GUID columns added at the start of this method, so it would
            // fail if those steps had not run.
            ExecuteCommand(myQuery);
            #endregion

            #region View_NetJobOrderBOM
            // Creates a one-column stub so that the ALTER VIEW that follows has an object to
            // change on a database without the view. Where the view already exists SQL Server
            // rejects this CREATE, and the definition still comes from the ALTER.
            myQuery = @" CREATE VIEW [dbo].[View_NetJobOrderBOM]
                        AS
                        Select 1 AS Id  ";
            // CREATE VIEW has to be the only statement in its batch, which is why the stub and the
            // real definition are sent separately.
            ExecuteCommand(myQuery);
            // Inner joins mean a BOM row appears only when its GKalaID, GServicesTypesID and
            // GNetJobOrderID all match rows in tblKala, NetServicesTypes and NetJobOrder. Rows
            // whose new GUID columns are still null, as they are right after the add steps above,
            // drop out. NetServicesTypes.Description is renamed Expr1 so it does not clash with
            // the BOM's own Description.
            myQuery = @"ALTER VIEW [dbo].[View_NetJobOrderBOM]
                            AS
                            SELECT        dbo.NetJobOrderBOM.NetJobOrderBOMID, dbo.NetJobOrderBOM.Amount, dbo.NetJobOrderBOM.Description, dbo.NetJobOrderBOM.GNetJobOrderBOMID, dbo.NetJobOrderBOM.GCompanyID,
                                                     dbo.NetJobOrderBOM.GNetJobOrderID, dbo.NetJobOrderBOM.GKalaID, dbo.NetJobOrderBOM.GServicesTypesID, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1,
                                                     dbo.NetServicesTypes.ServicesTypesCode, dbo.NetServicesTypes.Description AS Expr1, dbo.NetJobOrder.NetJobOrderNo, dbo.NetJobOrder.RegisterDate
                            FROM            dbo.NetJobOrderBOM INNER JOIN
                                                     dbo.tblKala ON dbo.NetJobOrderBOM.GKalaID = dbo.tblKala.GKalaID INNER JOIN
                                                     dbo.NetServicesTypes ON dbo.NetJobOrderBOM.GServicesTypesID = dbo.NetServicesTypes.GServicesTypesID INNER JOIN
                                                     dbo.NetJobOrder ON dbo.NetJobOrderBOM.GNetJobOrderID = dbo.NetJobOrder.GNetJobOrderID ";
            // SQL Server checks every column named here when the view is altered, so
            // NetJobOrderBOMID, GNetJobOrderBOMID and GCompanyID must already be on the table.
            ExecuteCommand(myQuery);
            #endregion

        }

        /// <summary>
        /// Moves NetRequest from integer references to GUID references for applicator, executive,
        /// service type, programmer, verification, work shift, machine and test result, then
        /// rebuilds its insert and update procedures and its view.
        /// </summary>
        private void usp_NetRequest()
        {
            string myQuery;
            // Each drop is followed by its add before the next reference is touched; the old
            // values are not copied into the new column.
            myQuery = " ALTER TABLE [dbo].[NetRequest] DROP COLUMN ApplicatorID ";
            ExecuteCommand(myQuery);

            // Added with no default, so existing requests start without a GApplicatorID value.
            myQuery = " ALTER TABLE [dbo].[NetRequest] ADD GApplicatorID uniqueidentifier ";
            ExecuteCommand(myQuery);


            myQuery = " ALTER TABLE [dbo].[NetRequest] DROP COLUMN ExecutiveID ";
            ExecuteCommand(myQuery);

            myQuery = " ALTER TABLE [dbo].[NetRequest] ADD GExecutiveID uniqueidentifier ";
            ExecuteCommand(myQuery);


            myQuery = " ALTER TABLE [dbo].[NetRequest] DROP COLUMN ServicesTypesID ";
            ExecuteCommand(myQuery);

            myQuery = " ALTER TABLE [dbo].[NetRequest] ADD GServicesTypesID uniqueidentifier ";
            ExecuteCommand(myQuery);


            // Same drop-then-add step for the programmer reference.
            myQuery = " ALTER TABLE [dbo].[NetRequest] DROP COLUMN ProgrammerID ";
            ExecuteCommand(myQuery);

            myQuery = " ALTER TABLE [dbo].[NetRequest] ADD GProgrammerID uniqueidentifier ";
            ExecuteCommand(myQuery);


            myQuery = " ALTER TABLE [dbo].[NetRequest] DROP COLUMN VerificationID ";
            ExecuteCommand(myQuery);

            myQuery = " ALTER TABLE [dbo].[NetRequest] ADD GVerificationID uniqueidentifier ";
            ExecuteCommand(myQuery);


            // The work shift reference is one of the two that the view below joins on.
            myQuery = " ALTER TABLE [dbo].[NetRequest] DROP COLUMN WorkShiftID ";
            ExecuteCommand(myQuery);

            myQuery = " ALTER TABLE [dbo].[NetRequest] ADD GWorkShiftID uniqueidentifier ";
            ExecuteCommand(myQuery);

            // The machine reference is the other column the view joins on, so requests without a
            // GMachineID value are left out of that view.
            myQuery = " ALTER TABLE [dbo].[NetRequest] DROP COLUMN MachineID ";
            ExecuteCommand(myQuery);


            myQuery = " ALTER TABLE [dbo].[NetRequest] ADD GMachineID uniqueidentifier ";
            ExecuteCommand(myQuery);

            // Links a request to a NetRegisterTestResult row by GUID once the add below has run.
            myQuery = " ALTER TABLE [dbo].[NetRequest] DROP COLUMN NetRegisterTestResultID ";
            ExecuteCommand(myQuery);

            // This is the last column change; the procedures below depend on all eight new columns
            // as well as on GApplicatorNameID, which this method does not add and so must already
            // be present.
            myQuery = " ALTER TABLE [dbo].[NetRequest] ADD GNetRegisterTestResultID uniqueidentifier ";
            ExecuteCommand(myQuery);


            #region usp_NetRequestInsert
            // Makes the new key with newid(), stores all eighteen arguments, and returns the key
            // as a single row named id. NetRequestNo and NetRequestHour are nvarchar(5), so a
            // five-character value such as 08:30 fits exactly and a longer argument is cut to five
            // characters when it is bound to the parameter. AccessToServicesCode and
            // PrioritiesCode are tinyint, which limits them to 0 through 255.
            myQuery = @" ALTER PROCEDURE [dbo].[usp_NetRequestInsert] (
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
            // Replaces an existing procedure; the parameter list must match what callers pass by
            // name.
            ExecuteCommand(myQuery);
            #endregion

            #region usp_NetRequestUpdate
            // Rewrites every column of the request whose GNetRequestID matches, including the ones
            // a caller may not mean to change. An unknown key updates no rows and raises no error.
            myQuery = @" ALTER PROCEDURE [dbo].[usp_NetRequestUpdate] (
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
            // Like the insert, this compiles only after all the G-prefixed columns above exist on
            // NetRequest.
            ExecuteCommand(myQuery);
            #endregion

            #region View_NetRequest
            // Same stub-then-alter pattern as the other views, so the ALTER below finds an object
            // whether or not the view was there before.
            myQuery = @" CREATE VIEW [dbo].[View_NetRequest]
                        AS
                        Select 1 AS Id  ";
            ExecuteCommand(myQuery);
            // Only WorkShift and Machine are joined, both as inner joins, so a request needs
            // matching GWorkShiftID and GMachineID values to appear. The other GUID references are
            // returned as raw columns and may be null without hiding the row. The join compares
            // against GWorkShiftId and GMachineId on the lookup tables.
            myQuery = @"ALTER VIEW [dbo].[View_NetRequest]
                            AS
                            SELECT        dbo.NetRequest.NetRequestID, dbo.NetRequest.NetRequestNo, dbo.NetRequest.NetRequestHour, dbo.NetRequest.NetRequestDate, dbo.NetRequest.Topic, dbo.NetRequest.AccessToServicesCode,
                                                     dbo.NetRequest.PrioritiesCode, dbo.NetRequest.NetRequestStatusCode, dbo.NetRequest.Description, dbo.NetRequest.Considerations, dbo.NetRequest.GNetRequestID, dbo.NetRequest.GCompanyID,
                                                     dbo.NetRequest.GApplicatorID, dbo.NetRequest.GExecutiveID, dbo.NetRequest.GApplicatorNameID, dbo.NetRequest.GProgrammerID, dbo.NetRequest.GVerificationID, dbo.NetRequest.GWorkShiftID,
                                                     dbo.NetRequest.GMachineID, dbo.NetRequest.GNetRegisterTestResultID, dbo.NetRequest.GServicesTypesID, dbo.WorkShift.WorkShiftCode, dbo.WorkShift.WorkShiftTitle, dbo.Machine.MachineCode,
                                                     dbo.Machine.MachineName
                            FROM            dbo.NetRequest INNER JOIN
                                                     dbo.WorkShift ON dbo.NetRequest.GWorkShiftID = dbo.WorkShift.GWorkShiftId INNER JOIN
                                                     dbo.Machine ON dbo.NetRequest.GMachineID = dbo.Machine.GMachineId ";
            // NetRequestID and GCompanyID are listed in the view, so they must already be columns
            // of NetRequest or this ALTER fails.
            ExecuteCommand(myQuery);
            #endregion

        }

        /// <summary>
        /// Moves NetRegisterTestResultsDetail to GUID references for its parent result, technical
        /// characteristic and standard, then rebuilds its procedures and view.
        /// </summary>
        private void usp_NetRegisterTestResultsDetail()
        {
            string myQuery;
            // The parent link is replaced like the others; existing detail rows lose their link to
            // the parent until GNetRegisterTestResultsID is filled.
            myQuery = " ALTER TABLE [dbo].[NetRegisterTestResultsDetail] DROP COLUMN NetRegisterTestResultsID ";
            ExecuteCommand(myQuery);

            myQuery = " ALTER TABLE [dbo].[NetRegisterTestResultsDetail] ADD GNetRegisterTestResultsID uniqueidentifier ";
            ExecuteCommand(myQuery);


            // Same drop-then-add step for the technical characteristic reference, which the view
            // joins to TechnicalCharacteristics.
            myQuery = " ALTER TABLE [dbo].[NetRegisterTestResultsDetail] DROP COLUMN TechnicalCharacteristicsID ";
            ExecuteCommand(myQuery);

            myQuery = " ALTER TABLE [dbo].[NetRegisterTestResultsDetail] ADD GTechnicalCharacteristicsID uniqueidentifier ";
            ExecuteCommand(myQuery);


            // Same drop-then-add step for the standard reference, which the view joins to
            // NetStandardsIntroduction.
            myQuery = " ALTER TABLE [dbo].[NetRegisterTestResultsDetail] DROP COLUMN NetStandardsIntroductionID ";
            ExecuteCommand(myQuery);

            myQuery = " ALTER TABLE [dbo].[NetRegisterTestResultsDetail] ADD GNetStandardsIntroductionID uniqueidentifier ";
            ExecuteCommand(myQuery);


            #region usp_NetRegisterTestResultsDetailInsert
            // Inserts one detail row under a new newid() key and returns that key as id. The three
            // QuantityResult values are decimal(18, 2), so 7.005 is stored as 7.01. TestPoints is
            // nvarchar(50).
            myQuery = @" ALTER PROCEDURE [dbo].[usp_NetRegisterTestResultsDetailInsert] (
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
            ExecuteCommand(myQuery);
            #endregion

            #region usp_NetRegisterTestResultsDetailUpdate
            // Overwrites every column of the detail row whose GNetRegisterTestResultsDetailID
            // matches, including its parent link, so the same call can move a detail row to
            // another parent.
            myQuery = @" ALTER PROCEDURE [dbo].[usp_NetRegisterTestResultsDetailUpdate] (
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
            ExecuteCommand(myQuery);
            #endregion

            #region View_NetRegisterTestResultsDetail
            // Stub so the ALTER VIEW below has something to change.
            myQuery = @" CREATE VIEW [dbo].[View_NetRegisterTestResultsDetail]
                        AS
                        Select 1 AS Id  ";
            ExecuteCommand(myQuery);
            // A detail row appears only when both its technical characteristic and its standard
            // resolve through the inner joins. The parent NetRegisterTestResults table is not
            // joined, so the parent key is returned as a bare column.
            myQuery = @"ALTER VIEW [dbo].[View_NetRegisterTestResultsDetail]
                            AS
                            SELECT        dbo.NetRegisterTestResultsDetail.NetRegisterTestResultsDetailID, dbo.NetRegisterTestResultsDetail.TestPoints, dbo.NetRegisterTestResultsDetail.QuantityResult1,
                                                     dbo.NetRegisterTestResultsDetail.QuantityResult2, dbo.NetRegisterTestResultsDetail.QuantityResult3, dbo.NetRegisterTestResultsDetail.GNetRegisterTestResultsDetailID,
                                                     dbo.NetRegisterTestResultsDetail.GCompanyID, dbo.NetRegisterTestResultsDetail.GNetRegisterTestResultsID, dbo.NetRegisterTestResultsDetail.GTechnicalCharacteristicsID,
                                                     dbo.NetRegisterTestResultsDetail.GNetStandardsIntroductionID, dbo.TechnicalCharacteristics.TechnicalCharacteristicsTitle, dbo.NetStandardsIntroduction.NetStandardsIntroductionCode,
                                                     dbo.NetStandardsIntroduction.NetStandardsIntroductionTitle
                            FROM            dbo.NetRegisterTestResultsDetail INNER JOIN
                                                     dbo.TechnicalCharacteristics ON dbo.NetRegisterTestResultsDetail.GTechnicalCharacteristicsID = dbo.TechnicalCharacteristics.GTechnicalCharacteristicsID INNER JOIN
                                                     dbo.NetStandardsIntroduction ON dbo.NetRegisterTestResultsDetail.GNetStandardsIntroductionID = dbo.NetStandardsIntroduction.GNetStandardsIntroductionID ";
            // Needs NetRegisterTestResultsDetailID and GCompanyID to exist on the detail table for
            // the view to compile.
            ExecuteCommand(myQuery);
            #endregion

        }

        /// <summary>
        /// Moves NetRegisterTestResults to GUID references for machine, quality result and
        /// employee, then rebuilds its procedures and view.
        /// </summary>
        private void usp_NetRegisterTestResults()
        {
            string myQuery;
            // The machine reference is dropped and replaced, as in NetRequest.
            myQuery = " ALTER TABLE [dbo].[NetRegisterTestResults] DROP COLUMN MachineID ";
            ExecuteCommand(myQuery);

            myQuery = " ALTER TABLE [dbo].[NetRegisterTestResults] ADD GMachineID uniqueidentifier ";
            ExecuteCommand(myQuery);


            myQuery = " ALTER TABLE [dbo].[NetRegisterTestResults] DROP COLUMN NetQualityResultsID ";
            ExecuteCommand(myQuery);

            myQuery = " ALTER TABLE [dbo].[NetRegisterTestResults] ADD GNetQualityResultsID uniqueidentifier ";
            ExecuteCommand(myQuery);


            // The employee reference follows the column's existing lowercase spelling, becoming
            // GempID, which is the name tblEmploy is joined on in the view.
            myQuery = " ALTER TABLE [dbo].[NetRegisterTestResults] DROP COLUMN empID ";
            ExecuteCommand(myQuery);

            myQuery = " ALTER TABLE [dbo].[NetRegisterTestResults] ADD GempID uniqueidentifier ";
            ExecuteCommand(myQuery);

            #region usp_NetRegisterTestResultsInsert
            // Inserts a result header under a new newid() key and returns it as id. NetTestTypeID
            // stays an int because it is not among the columns converted above.
            // NetRegisterTestResultsNo is char(5), so a shorter value such as 42 is padded with
            // spaces to five characters.
            myQuery = @" ALTER PROCEDURE [dbo].[usp_NetRegisterTestResultsInsert] (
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
            ExecuteCommand(myQuery);
            #endregion

            #region usp_NetRegisterTestResultsUpdate
            // Overwrites every column of the header whose GNetRegisterTestResultsID matches; an
            // unknown key changes nothing.
            myQuery = @" ALTER PROCEDURE [dbo].[usp_NetRegisterTestResultsUpdate] (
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
            ExecuteCommand(myQuery);
            #endregion

            #region View_NetRegisterTestResults
            // Same stub-then-alter pattern for the results view.
            myQuery = @" CREATE VIEW [dbo].[View_NetRegisterTestResults]
                        AS
                        Select 1 AS Id  ";
            ExecuteCommand(myQuery);
            // tblEmploy adds no columns to the output, but as an inner join it still drops any
            // result whose GempID has no match there. A row must also match Machine and
            // NetQualityResults to appear.
            myQuery = @"ALTER VIEW [dbo].[View_NetRegisterTestResults]
                            AS
                            SELECT        dbo.NetRegisterTestResults.NetRegisterTestResultsID, dbo.NetRegisterTestResults.NetRegisterTestResultsNo, dbo.NetRegisterTestResults.RegisterDate, dbo.NetRegisterTestResults.AtfNo,
                                                     dbo.NetRegisterTestResults.NetTestTypeID, dbo.NetRegisterTestResults.GNetRegisterTestResultsID, dbo.NetRegisterTestResults.GCompanyID, dbo.NetRegisterTestResults.GMachineID,
                                                     dbo.NetRegisterTestResults.GNetQualityResultsID, dbo.NetRegisterTestResults.GempID, dbo.Machine.MachineCode, dbo.Machine.MachineName, dbo.NetQualityResults.NetQualityResultsCode,
                                                     dbo.NetQualityResults.NetQualityResultsTitle
                            FROM            dbo.NetRegisterTestResults INNER JOIN
                                                     dbo.tblEmploy ON dbo.NetRegisterTestResults.GempID = dbo.tblEmploy.GempID INNER JOIN
                                                     dbo.Machine ON dbo.NetRegisterTestResults.GMachineID = dbo.Machine.GMachineId INNER JOIN
                                                     dbo.NetQualityResults ON dbo.NetRegisterTestResults.GNetQualityResultsID = dbo.NetQualityResults.GNetQualityResultsID ";
            // Compiles only once GMachineID, GNetQualityResultsID and GempID have been added
            // above.
            ExecuteCommand(myQuery);
            #endregion

        }

        /// <summary>
        /// Moves NetRegisterMitersInformation to a GUID reference into NetMiters, then rebuilds its
        /// procedures and view.
        /// </summary>
        private void usp_NetRegisterMitersInformation()
        {
            string myQuery;
            // The only reference converted on this table.
            myQuery = " ALTER TABLE [dbo].[NetRegisterMitersInformation] DROP COLUMN MitersID ";
            ExecuteCommand(myQuery);

            myQuery = " ALTER TABLE [dbo].[NetRegisterMitersInformation] ADD GMitersID uniqueidentifier ";
            ExecuteCommand(myQuery);


            #region usp_NetRegisterMitersInformationInsert
            // Inserts a reading under a new newid() key and returns it as id. RegisterHour is
            // char(5), so a value such as 14:05 fills it exactly. ShowDigit and CorrectiveDigit
            // keep two decimal places, so 100.456 becomes 100.46. Description is only nvarchar(50)
            // here, unlike the wider descriptions on NetRequest.
            myQuery = @" ALTER PROCEDURE [dbo].[usp_NetRegisterMitersInformationInsert] (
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
            ExecuteCommand(myQuery);
            #endregion

            #region usp_NetRegisterMitersInformationUpdate
            // Rewrites every column of the reading whose GNetRegisterMitersInformationID matches;
            // a key with no row updates nothing.
            myQuery = @" ALTER PROCEDURE [dbo].[usp_NetRegisterMitersInformationUpdate] (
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
            ExecuteCommand(myQuery);
            #endregion

            #region View_NetRegisterMitersInformation
            // Stub so the ALTER VIEW below has something to change.
            myQuery = @" CREATE VIEW [dbo].[View_NetRegisterMitersInformation]
                        AS
                        Select 1 AS Id  ";
            ExecuteCommand(myQuery);
            // Inner join to NetMiters on GMitersID, so readings with a null or unmatched
            // GMitersID, including every row left over from before the column swap, are absent
            // from the view.
            myQuery = @"ALTER VIEW [dbo].[View_NetRegisterMitersInformation]
                            AS
                            SELECT        dbo.NetRegisterMitersInformation.NetRegisterMitersInformationID, dbo.NetRegisterMitersInformation.RegisterDate, dbo.NetRegisterMitersInformation.RegisterHour, dbo.NetRegisterMitersInformation.ShowDigit,
                                                     dbo.NetRegisterMitersInformation.CorrectiveDigit, dbo.NetRegisterMitersInformation.Description, dbo.NetRegisterMitersInformation.GNetRegisterMitersInformationID,
                                                     dbo.NetRegisterMitersInformation.GCompanyID, dbo.NetRegisterMitersInformation.GMitersID, dbo.NetMiters.MitersCode, dbo.NetMiters.MitersDesc
                            FROM            dbo.NetRegisterMitersInformation INNER JOIN
                                                     dbo.NetMiters ON dbo.NetRegisterMitersInformation.GMitersID = dbo.NetMiters.GMitersID ";
            // This is the final statement of the method; nothing is checked after it runs.
            ExecuteCommand(myQuery);
            #endregion
        }
    }
}
