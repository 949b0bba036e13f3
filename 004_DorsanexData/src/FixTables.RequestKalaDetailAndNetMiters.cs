/*
 * Updates a SQL Server schema by sending a fixed series of T-SQL strings through ExecuteCommand,
 * one object definition per call. RequestKalaDetail gets the most work. Its amount columns are
 * retyped, columns are added and dropped, and then its insert procedure and two views are
 * redefined to use the new columns. Each of the other methods redefines the insert and update
 * procedures for one table. Some of them also add a column or rebuild a view joined to
 * MeasurementUnit or CancelReasonsType. Within each method the order matters: SQL Server checks
 * column names in an existing table when a procedure or view is altered, so columns change before
 * the objects that read them.
 */
namespace Dorsanex.Data
{
	public partial class FixTables
	{
		/// <summary>
		/// Reshapes RequestKalaDetail in five table steps, then redefines
		/// usp_RequestKalaDetailInsert, View_RequestKalaDetail and View_RequestKala. The table
		/// steps come first because the procedure and views name columns added here, such as
		/// KalaDescript and GSaleRequestID, and would be rejected against a table that lacks them.
		/// </summary>
		private void RequestKalaDetail()
		{
			// decimal(18, 4) keeps 14 digits before the point and 4 after, so a stored 12.34567
			// becomes 12.3457. The NOT NULL part makes each statement fail if any row still holds
			// NULL in that column.
			string sql = @"ALTER TABLE RequestKalaDetail ALTER COLUMN RequestAmount decimal(18, 4) NOT NULL
ALTER TABLE RequestKalaDetail ALTER COLUMN ApprovedAmount decimal(18, 4) NOT NULL
ALTER TABLE RequestKalaDetail ALTER COLUMN OrderedAmount decimal(18, 4) NOT NULL";
			ExecuteCommand(sql);

			// GKalaSecUnitID is nullable and both views left-join on it, so a line without a
			// secondary unit still appears, with a NULL SecUnitName. The three SecUnit amounts use
			// the same decimal(18, 4) type as the primary amounts above.
			sql = @"ALTER TABLE RequestKalaDetail ADD
	GKalaSecUnitID uniqueidentifier null,
	SecUnitRequestAmount decimal(18, 4) NOT NULL DEFAULT 0,
	SecUnitApprovedAmount decimal(18, 4) NOT NULL DEFAULT 0,
	SecUnitOrderedAmount decimal(18, 4) NOT NULL DEFAULT 0";
			ExecuteCommand(sql);

			// The procedure and views below reach the parent and the item only through
			// GRequestKalaMasterID and GKalaID, so nothing later in this method reads any of the
			// five dropped columns.
			sql = @"ALTER TABLE dbo.RequestKalaDetail DROP COLUMN RequestKalaMasterID, KalaID, PlaceOfSupplyCode, UseStructureID, GUseStructureID";
			ExecuteCommand(sql);

			// These four nullable links are what View_RequestKalaDetail resolves later.
			// GSaleRequestID points to View_SaleRequestMaster, the two CenterProjectId columns to
			// View_CenterProjects, and MasrafUnitId to MasrafUnit.
			sql = @"ALTER TABLE RequestKalaDetail ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
	CenterProjectId2 uniqueidentifier NULL,
	MasrafUnitId uniqueidentifier NULL";
			ExecuteCommand(sql);

			// KalaDescript must exist before the insert procedure writes it and the altered detail
			// view reads it.
			sql = @"ALTER TABLE RequestKalaDetail ADD KalaDescript Nvarchar(500) NULL";
			ExecuteCommand(sql);

			// The procedure makes the row key itself with newid() and returns it as a one-row
			// result column named GRequestKalaDetailID, which is how a caller learns the key. The
			// first nine parameters are required. A call passing only those nine inserts a row
			// with the last five left NULL. SET NOCOUNT ON suppresses the insert's row-count
			// message, so the SELECT is the only output.
			sql = @"ALTER PROCEDURE [dbo].[usp_RequestKalaDetailInsert]
(
	@GRequestKalaMasterID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@RequestAmount decimal(18, 4),
	@ApprovedAmount decimal(18, 4),
	@OrderedAmount decimal(18, 4),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitRequestAmount decimal(18, 4),
	@SecUnitApprovedAmount decimal(18, 4),
	@SecUnitOrderedAmount decimal(18, 4),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL,
    @KalaDescript Nvarchar(500) = NULL
)
AS
SET NOCOUNT ON
DECLARE @GRequestKalaDetailID uniqueidentifier
SET @GRequestKalaDetailID = newid()
INSERT INTO [RequestKalaDetail] (
	[GRequestKalaDetailID],
	[GRequestKalaMasterID],
	[GKalaID],
	[RequestAmount],
	[ApprovedAmount],
	[OrderedAmount],
	[GKalaSecUnitID],
	[SecUnitRequestAmount],
	[SecUnitApprovedAmount],
	[SecUnitOrderedAmount],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId],
    [KalaDescript]
) VALUES (
	@GRequestKalaDetailID,
	@GRequestKalaMasterID,
	@GKalaID,
	@RequestAmount,
	@ApprovedAmount,
	@OrderedAmount,
	@GKalaSecUnitID,
	@SecUnitRequestAmount,
	@SecUnitApprovedAmount,
	@SecUnitOrderedAmount,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId,
    @KalaDescript
)
SELECT @GRequestKalaDetailID AS GRequestKalaDetailID";
			ExecuteCommand(sql);

			// Defines the detail view in a narrow form, and the ALTER VIEW right after replaces
			// it. When both run, the wider SELECT list is what the view returns. CREATE VIEW and
			// ALTER VIEW must each be the only statement in their batch, which is why each has its
			// own string and call.
			sql = @"CREATE VIEW [dbo].[View_RequestKalaDetail]
AS
SELECT rkd.GRequestKalaDetailID, rkd.RequestKalaDetailID, rkd.GRequestKalaMasterID, rkd.GKalaID, rkd.RequestAmount, rkd.ApprovedAmount,
    dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, rkd.OrderedAmount, rkd.GKalaSecUnitID, rkd.SecUnitRequestAmount,
    rkd.SecUnitApprovedAmount, rkd.SecUnitOrderedAmount, su.SecUnitName
FROM dbo.RequestKalaDetail AS rkd LEFT OUTER JOIN
    dbo.tblKala ON rkd.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS su ON rkd.GKalaSecUnitID = su.GSecUnitID";
			ExecuteCommand(sql);

			// Every join is LEFT OUTER, so no detail row is dropped for a missing item, unit, sale
			// request, center project or MasrafUnit; the missing side's columns come back NULL.
			// View_CenterProjects is joined twice, as Vcp1 and Vcp2, so each of the two project
			// ids gets its own code and name columns.
			sql = @"ALTER VIEW [dbo].[View_RequestKalaDetail]
AS
SELECT rkd.GRequestKalaDetailID, rkd.RequestKalaDetailID, rkd.GRequestKalaMasterID, rkd.GKalaID, rkd.RequestAmount, rkd.ApprovedAmount, Kl.KalaNo,
    Kl.KalaName, Kl.vahed1, Kl.FaniNo, rkd.KalaDescript, Kl.GroupCode, Kl.GroupName, rkd.OrderedAmount, rkd.GKalaSecUnitID, rkd.SecUnitRequestAmount,
    rkd.SecUnitApprovedAmount, rkd.SecUnitOrderedAmount, su.SecUnitName, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Vcp1.SubDetailCode AS VcpCode1,
    Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitCode, Mu.MasrafUnitName, rkd.GCompanyID,
	rkd.GSaleRequestID, rkd.CenterProjectId1, rkd.CenterProjectId2, rkd.MasrafUnitId
FROM dbo.RequestKalaDetail AS rkd LEFT OUTER JOIN
    dbo.View_KalaService AS Kl ON rkd.GKalaID = Kl.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS su ON rkd.GKalaSecUnitID = su.GSecUnitID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON rkd.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON rkd.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON rkd.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON rkd.MasrafUnitId = Mu.MasrafUnitId";
			ExecuteCommand(sql);

			// First form of View_RequestKala, over the base RequestKalaMaster table. The ALTER
			// below rebuilds it on View_RequestKalaMaster and adds the lookup names and progress
			// amounts.
			sql = @"CREATE VIEW [dbo].[View_RequestKala]
AS
SELECT rkm.RequestKalaMasterID, rkm.GRequestKalaMasterID, rkm.RequestNo, rkm.RequestDate, rkm.AtfNumber, rkm.RequestKindCode,
	rkm.RequestStatus, rkm.ReqDesc, rkm.GCompanyID, rkm.GInvID, rkm.GCbID,  rkm.RequestTime, rkd.GKalaID, rkd.RequestAmount,
	rkd.ApprovedAmount, rkd.OrderedAmount, rkd.GRequestKalaDetailID, rkd.GKalaSecUnitID,  rkd.SecUnitRequestAmount,
	rkd.SecUnitApprovedAmount, rkd.SecUnitOrderedAmount
FROM  dbo.RequestKalaMaster AS rkm INNER JOIN dbo.RequestKalaDetail AS rkd ON rkm.GRequestKalaMasterID = rkd.GRequestKalaMasterID";
			ExecuteCommand(sql);

			// Each OUTER APPLY sums one kind of follow-up row for the detail line. When no rows
			// match, SUM yields NULL, which ISNULL turns into 0. DeliveryAmount counts transfers
			// plus stock orders, while RemainAmount also subtracts buy requests: approved 10,
			// transferred 3, ordered 2 and bought 1 give DeliveryAmount 5 and RemainAmount 4. The
			// INNER JOINs drop any line whose status, kind or item has no match. StName takes
			// InvName and falls back to SubDetailName when it is NULL.
			sql = @"ALTER VIEW [dbo].[View_RequestKala]
AS
SELECT rkm.RequestKalaMasterID, rkm.GRequestKalaMasterID, rkm.RequestNo, rkm.RequestDate, rkm.AtfNumber, rkm.RequestKindCode, rkk.RequestKalaKindName,
    rkm.RequestStatus, rks.RequestKalaStatusName, rkm.ReqDesc, rkm.GCompanyID, rkm.GInvID, Inv.InvCode, Inv.InvName, rkm.GCbID, cb.cbCode, cb.cbName,
    rkm.RequestTime, rkd.GKalaID, KalaNo, KalaName, vahed1, FaniNo, rkd.RequestAmount, rkd.ApprovedAmount, KalaDesc, KalaDesc2, KalaDesc3, KalaDesc4,
    rkd.OrderedAmount, rkd.GRequestKalaDetailID, rkd.GKalaSecUnitID, dbo.tblSecondaryUnits.SecUnitName, rkd.SecUnitRequestAmount, rkd.SecUnitApprovedAmount,
    rkd.SecUnitOrderedAmount, ISNULL(tfd.TransferAmount, 0) AS TransferAmount, ISNULL(tos.OrderAmount, 0) AS OrderAmount,
	ISNULL(brd.BuyAmount, 0) AS BuyRequestAmount, ISNULL(tfd.TransferAmount, 0) + ISNULL(tos.OrderAmount, 0) AS DeliveryAmount,
	ApprovedAmount - ISNULL(tfd.TransferAmount, 0) - ISNULL(tos.OrderAmount, 0) - ISNULL(brd.BuyAmount, 0) AS RemainAmount,
	COALESCE(rkm.InvName, rkm.SubDetailName) AS StName
FROM  View_RequestKalaMaster AS rkm INNER JOIN
    dbo.RequestKalaDetail AS rkd ON rkm.GRequestKalaMasterID = rkd.GRequestKalaMasterID INNER JOIN
    dbo.RequestKalaStatus AS rks ON rkm.RequestStatus = rks.RequestKalaStatusCode INNER JOIN
    dbo.RequestKalaKind AS rkk ON rkm.RequestKindCode = rkk.RequestKalaKindCode INNER JOIN
    dbo.tblKala ON rkd.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON rkd.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
    dbo.tblCenterBase AS cb ON rkm.GCbID = cb.GcbID LEFT OUTER JOIN
    dbo.tblInv AS Inv ON rkm.GInvID = Inv.GInvID OUTER APPLY
	(SELECT SUM(Quantityv1) AS TransferAmount FROM tblTransferItems WHERE GRequestKalaDetailID = rkd.GRequestKalaDetailID) AS tfd OUTER APPLY
	(SELECT SUM(Quantityv1) AS OrderAmount FROM tblOrderStockItems WHERE GRequestKalaDetailID = rkd.GRequestKalaDetailID) AS tos OUTER APPLY
	(SELECT SUM(Amount) AS BuyAmount FROM BuyRequestDetail WHERE GRequestKalaDetailID = rkd.GRequestKalaDetailID) AS brd";
			ExecuteCommand(sql);
		}

		/// <summary>
		/// Redefines the MeasurementUnit pair. The insert returns the new key in a column named id,
		/// and the update rewrites only the title of the row whose GMeasurementUnitID matches.
		/// </summary>
		private void usp_MeasurementUnit()
		{
			// A title longer than 50 characters is cut to 50 when it is bound to the nvarchar(50)
			// parameter, before the insert sees it.
			string sql = @"ALTER PROCEDURE [dbo].[usp_MeasurementUnitInsert] (
	                            @MeasurementUnitTitle nvarchar(50)
                            )
                            AS
                            Declare @GMeasurementUnitID uniqueidentifier
                            set @GMeasurementUnitID = newid()
                            INSERT INTO [MeasurementUnit] (
	                            GMeasurementUnitID,
	                            [MeasurementUnitTitle]
                            ) VALUES (
	                            @GMeasurementUnitID,
	                            @MeasurementUnitTitle
                            )
                            SELECT @GMeasurementUnitID AS id";
			ExecuteCommand(sql);

			// A GMeasurementUnitID that matches no row makes the update affect zero rows without
			// raising an error.
			sql = @"ALTER PROCEDURE [dbo].[usp_MeasurementUnitUpdate] (
	                            @GMeasurementUnitID uniqueidentifier,
	                            @MeasurementUnitTitle nvarchar(50)
                            )
                            AS
                            UPDATE
	                            [MeasurementUnit]
                            SET
	                            [MeasurementUnitTitle] = @MeasurementUnitTitle
                            WHERE
	                            [GMeasurementUnitID] = @GMeasurementUnitID ";
			ExecuteCommand(sql);
		}

		/// <summary>
		/// The same insert and update pair for DevicesLevels, with SET NOCOUNT ON in both so the
		/// insert's only output is the id row.
		/// </summary>
		private void usp_DevicesLevels()
		{
			string sql = @"ALTER PROCEDURE [dbo].[usp_DevicesLevelsInsert] (
	                            @DevicesLevelsTitle nvarchar(50)
                            )
                            AS
                            SET NOCOUNT ON
                            Declare @GDevicesLevelsID uniqueidentifier
                            set @GDevicesLevelsID = newid()
                            INSERT INTO [DevicesLevels] (
	                            GDevicesLevelsID,
	                            [DevicesLevelsTitle]
                            ) VALUES (
	                            @GDevicesLevelsID,
	                            @DevicesLevelsTitle
                            )
                            SELECT @GDevicesLevelsID AS id";
			ExecuteCommand(sql);

			sql = @"ALTER PROCEDURE [dbo].[usp_DevicesLevelsUpdate] (
	                        @GDevicesLevelsID uniqueidentifier,
	                        @DevicesLevelsTitle nvarchar(50)
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [DevicesLevels]
                        SET
	                        [DevicesLevelsTitle] = @DevicesLevelsTitle
                        WHERE
	                        [GDevicesLevelsID] = @GDevicesLevelsID ";
			ExecuteCommand(sql);
		}

		/// <summary>
		/// HumanExpertise rows carry a code, a title and FeeAverage. FeeAverage is decimal(18, 0),
		/// so a passed 1500.6 is rounded to 1501 on the way in.
		/// </summary>
		private void usp_HumanExpertise()
		{
			string sql = @"ALTER PROCEDURE [dbo].[usp_HumanExpertiseInsert] (
	                            @HumanExpertiseCode nvarchar(50),
	                            @HumanExpertiseTitle nvarchar(50),
	                            @FeeAverage decimal(18, 0)
                            )
                            AS
                            SET NOCOUNT ON
                            Declare @GHumanExpertiseID uniqueidentifier
                            Set @GHumanExpertiseID = newid()
                            INSERT INTO [HumanExpertise] (
	                            GHumanExpertiseID,
	                            [HumanExpertiseCode],
	                            [HumanExpertiseTitle],
	                            [FeeAverage]
                            ) VALUES (
	                            @GHumanExpertiseID,
	                            @HumanExpertiseCode,
	                            @HumanExpertiseTitle,
	                            @FeeAverage
                            )
                            SELECT @GHumanExpertiseID AS id";
			ExecuteCommand(sql);

			// All three columns are written together, so a caller changing only FeeAverage must
			// resend the current code and title, or they are overwritten.
			sql = @"ALTER PROCEDURE [dbo].[usp_HumanExpertiseUpdate] (
	                        @GHumanExpertiseID uniqueidentifier,
	                        @HumanExpertiseCode nvarchar(50),
	                        @HumanExpertiseTitle nvarchar(50),
	                        @FeeAverage decimal(18, 0)
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [HumanExpertise]
                        SET
	                        [HumanExpertiseCode] = @HumanExpertiseCode,
	                        [HumanExpertiseTitle] = @HumanExpertiseTitle,
	                        [FeeAverage] = @FeeAverage
                        WHERE
	                        [GHumanExpertiseID] = @GHumanExpertiseID ";
			ExecuteCommand(sql);
		}

		/// <summary>
		/// The same code-and-title pair of procedures for OperationsGrouping. Neither procedure
		/// checks OperationsGroupingCode for duplicates, so any uniqueness rule has to come from
		/// the table itself.
		/// </summary>
		private void usp_OperationsGrouping()
		{
			string sql = @"ALTER PROCEDURE [dbo].[usp_OperationsGroupingInsert] (
	                            @OperationsGroupingCode nvarchar(50),
	                            @OperationsGroupingTitle nvarchar(50)
                            )
                            AS
                            SET NOCOUNT ON
                            Declare @GOperationsGroupingID uniqueidentifier
                            Set @GOperationsGroupingID = newid()
                            INSERT INTO [OperationsGrouping] (
	                            GOperationsGroupingID,
	                            [OperationsGroupingCode],
	                            [OperationsGroupingTitle]
                            ) VALUES (
	                            @GOperationsGroupingID,
	                            @OperationsGroupingCode,
	                            @OperationsGroupingTitle
                            )
                            SELECT @GOperationsGroupingID AS id";
			ExecuteCommand(sql);

			sql = @"ALTER PROCEDURE [dbo].[usp_OperationsGroupingUpdate] (
	                        @GOperationsGroupingID uniqueidentifier,
	                        @OperationsGroupingCode nvarchar(50),
	                        @OperationsGroupingTitle nvarchar(50)
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [OperationsGrouping]
                        SET
	                        [OperationsGroupingCode] = @OperationsGroupingCode,
	                        [OperationsGroupingTitle] = @OperationsGroupingTitle
                        WHERE
	                        [GOperationsGroupingID] = @GOperationsGroupingID ";
			ExecuteCommand(sql);
		}

		/// <summary>
		/// TechnicalCharacteristics rows point to MeasurementUnit through GMeasurementUnitID. The
		/// view built at the end of this method joins the two so readers get the unit title beside
		/// each characteristic.
		/// </summary>
		private void usp_TechnicalCharacteristics()
		{
			string sql = @"ALTER PROCEDURE [dbo].[usp_TechnicalCharacteristicsInsert] (
	                            @TechnicalCharacteristicsTitle nvarchar(50),
	                            @GMeasurementUnitID uniqueidentifier
                            )
                            AS
                            SET NOCOUNT ON
                            Declare @GTechnicalCharacteristicsID uniqueidentifier
                            Set @GTechnicalCharacteristicsID = newid()
                            INSERT INTO [TechnicalCharacteristics] (
	                            GTechnicalCharacteristicsID,
	                            [TechnicalCharacteristicsTitle],
	                            [GMeasurementUnitID]
                            ) VALUES (
	                            @GTechnicalCharacteristicsID,
	                            @TechnicalCharacteristicsTitle,
	                            @GMeasurementUnitID
                            )
                            SELECT @GTechnicalCharacteristicsID AS id";
			ExecuteCommand(sql);

			// Changing GMeasurementUnitID moves a characteristic to another unit. Setting it to
			// NULL takes the row out of View_TechnicalCharacteristics, because that view uses an
			// INNER JOIN.
			sql = @"ALTER PROCEDURE [dbo].[usp_TechnicalCharacteristicsUpdate] (
	                        @GTechnicalCharacteristicsID uniqueidentifier,
	                        @TechnicalCharacteristicsTitle nvarchar(50),
	                        @GMeasurementUnitID uniqueidentifier
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [TechnicalCharacteristics]
                        SET
	                        [TechnicalCharacteristicsTitle] = @TechnicalCharacteristicsTitle,
	                        [GMeasurementUnitID] = @GMeasurementUnitID
                        WHERE
	                        [GTechnicalCharacteristicsID] = @GTechnicalCharacteristicsID ";
			ExecuteCommand(sql);

			// Creates a placeholder view that returns one constant column, so the ALTER VIEW right
			// after has an existing view to redefine.
			sql = @"CREATE VIEW [dbo].[View_TechnicalCharacteristics]
                        AS
                        Select 1 AS Id  ";
			ExecuteCommand(sql);

			// Because of the INNER JOIN, a characteristic whose GMeasurementUnitID is NULL or
			// matches no MeasurementUnit row does not appear in the view.
			sql = @"ALTER VIEW [dbo].[View_TechnicalCharacteristics]
                            AS
                            SELECT        dbo.TechnicalCharacteristics.TechnicalCharacteristicsID, dbo.TechnicalCharacteristics.TechnicalCharacteristicsTitle, dbo.TechnicalCharacteristics.GTechnicalCharacteristicsID,
                                                     dbo.TechnicalCharacteristics.GMeasurementUnitID, dbo.TechnicalCharacteristics.GCompanyID, dbo.MeasurementUnit.MeasurementUnitTitle
                            FROM            dbo.TechnicalCharacteristics INNER JOIN
                                                     dbo.MeasurementUnit ON dbo.TechnicalCharacteristics.GMeasurementUnitID = dbo.MeasurementUnit.GMeasurementUnitID  ";
			ExecuteCommand(sql);
		}

		/// <summary>
		/// CancellationReasons procedures take the type id as tinyint, so only 0 to 255 can be
		/// passed. The view at the end resolves that id to CancelReasonsTypeTitle.
		/// </summary>
		private void usp_CancellationReasons()
		{
			string sql = @"ALTER PROCEDURE [dbo].[usp_CancellationReasonsInsert] (
	                            @CancellationReasonsCode nvarchar(50),
	                            @CancelReasonsTypeID tinyint,
	                            @Description nvarchar(50)
                            )
                            AS
                            SET NOCOUNT ON
                            Declare @GCancellationReasonsID AS uniqueidentifier
                            set @GCancellationReasonsID = newid()
                            INSERT INTO [CancellationReasons] (
	                            GCancellationReasonsID,
	                            [CancellationReasonsCode],
	                            [CancelReasonsTypeID],
	                            [Description]
                            ) VALUES (
	                            @GCancellationReasonsID,
	                            @CancellationReasonsCode,
	                            @CancelReasonsTypeID,
	                            @Description
                            )
                            SELECT @GCancellationReasonsID AS id";
			ExecuteCommand(sql);

			// The update rewrites the code, type and Description together, keyed on
			// GCancellationReasonsID. An id with no row changes nothing.
			sql = @"ALTER PROCEDURE [dbo].[usp_CancellationReasonsUpdate] (
	                        @GCancellationReasonsID uniqueidentifier,
	                        @CancellationReasonsCode nvarchar(50),
	                        @CancelReasonsTypeID tinyint,
	                        @Description nvarchar(50)
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [CancellationReasons]
                        SET
	                        [CancellationReasonsCode] = @CancellationReasonsCode,
	                        [CancelReasonsTypeID] = @CancelReasonsTypeID,
	                        [Description] = @Description
                        WHERE
	                        [GCancellationReasonsID] = @GCancellationReasonsID ";
			ExecuteCommand(sql);

			// This view is only altered, with no CREATE before it, so View_CancellationReasons
			// must already exist. Its INNER JOIN hides any reason whose CancelReasonsTypeID has no
			// CancelReasonsType row.
			sql = @"ALTER VIEW [dbo].[View_CancellationReasons]
                            AS
                            SELECT        dbo.CancellationReasons.CancellationReasonsID, dbo.CancellationReasons.CancellationReasonsCode, dbo.CancellationReasons.CancelReasonsTypeID, dbo.CancellationReasons.Description,
                                                     dbo.CancellationReasons.GCancellationReasonsID, dbo.CancellationReasons.GCompanyID, dbo.CancelReasonsType.CancelReasonsTypeTitle
                            FROM            dbo.CancellationReasons INNER JOIN
                                                     dbo.CancelReasonsType ON dbo.CancellationReasons.CancelReasonsTypeID = dbo.CancelReasonsType.CancelReasonsTypeID ";
			ExecuteCommand(sql);
		}

		/// <summary>
		/// NetServicesTypes rows are keyed on GServicesTypesID. The insert returns the new key as
		/// id, and the update finds the row by it and rewrites both ServicesTypesCode and
		/// Description.
		/// </summary>
		private void usp_NetServicesTypes()
		{
			string sql = @"ALTER PROCEDURE [dbo].[usp_NetServicesTypesInsert] (
	                                @ServicesTypesCode nvarchar(50),
	                                @Description nvarchar(50)
                                )
                                AS
                                SET NOCOUNT ON
                                Declare @GServicesTypesID AS uniqueidentifier
                                set @GServicesTypesID = newid()
                                INSERT INTO [NetServicesTypes] (
	                                GServicesTypesID,
	                                [ServicesTypesCode],
	                                [Description]
                                ) VALUES (
	                                @GServicesTypesID,
	                                @ServicesTypesCode,
	                                @Description
                                )
                                SELECT @GServicesTypesID AS id";
			ExecuteCommand(sql);

			sql = @"ALTER PROCEDURE [dbo].[usp_NetServicesTypesUpdate] (
	                            @GServicesTypesID uniqueidentifier,
	                            @ServicesTypesCode nvarchar(50),
	                            @Description nvarchar(50)
                            )
                            AS
                            SET NOCOUNT ON
                            UPDATE
	                            [NetServicesTypes]
                            SET
	                            [ServicesTypesCode] = @ServicesTypesCode,
	                            [Description] = @Description
                            WHERE
	                            [GServicesTypesID] = @GServicesTypesID ";
			ExecuteCommand(sql);
		}

		/// <summary>
		/// Adds Place to NetMiters, then rebuilds the meter procedures and view around it.
		/// </summary>
		private void usp_NetMiters()
		{
			// Place must be added first, because both procedures and the view below read or write
			// it and would be rejected against a table without it.
			string sql = @"ALTER TABLE [dbo].[NetMiters] ADD Place nvarchar(150)";
			ExecuteCommand(sql);

			// ErrorCorrectionCoefficient is decimal(3, 1), so it holds -99.9 to 99.9 and a passed
			// 1.25 arrives as 1.3. MaxDigit and CounterOnTheStart keep four decimal places, like
			// the request amounts.
			sql = @"ALTER PROCEDURE [dbo].[usp_NetMitersInsert] (
	                @MitersCode nvarchar(50),
	                @MitersDesc nvarchar(50),
	                @Place nvarchar(150),
	                @ErrorCorrectionCoefficient decimal(3, 1),
	                @MaxDigit decimal(18, 4),
	                @CounterOnTheStart decimal(18, 4),
	                @GMeasurementUnitID uniqueidentifier,
	                @ReadDate datetime,
	                @Description nvarchar(50)
                )
                AS
                SET NOCOUNT ON
                Declare @GMitersID uniqueidentifier
                set @GMitersID = newid()
                INSERT INTO [NetMiters] (
	                GMitersID,
	                [MitersCode],
	                [MitersDesc],
	                [Place],
	                [ErrorCorrectionCoefficient],
	                [MaxDigit],
	                [CounterOnTheStart],
	                [GMeasurementUnitID],
	                [ReadDate],
	                [Description]
                ) VALUES (
	                @GMitersID,
	                @MitersCode,
	                @MitersDesc,
	                @Place,
	                @ErrorCorrectionCoefficient,
	                @MaxDigit,
	                @CounterOnTheStart,
	                @GMeasurementUnitID,
	                @ReadDate,
	                @Description
                )
                SELECT @GMitersID AS id";
			ExecuteCommand(sql);

			// All nine fields are rewritten together, including ReadDate and CounterOnTheStart, so
			// editing one field means resending the rest unchanged.
			sql = @"ALTER PROCEDURE [dbo].[usp_NetMitersUpdate] (
	                        @GMitersID uniqueidentifier,
	                        @MitersCode nvarchar(50),
	                        @MitersDesc nvarchar(50),
	                        @Place nvarchar(150),
	                        @ErrorCorrectionCoefficient decimal(3, 1),
	                        @MaxDigit decimal(18, 4),
	                        @CounterOnTheStart decimal(18, 4),
	                        @GMeasurementUnitID uniqueidentifier,
	                        @ReadDate datetime,
	                        @Description nvarchar(50)
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [NetMiters]
                        SET
	                        [MitersCode] = @MitersCode,
	                        [MitersDesc] = @MitersDesc,
	                        [Place] = @Place,
	                        [ErrorCorrectionCoefficient] = @ErrorCorrectionCoefficient,
	                        [MaxDigit] = @MaxDigit,
	                        [CounterOnTheStart] = @CounterOnTheStart,
	                        [GMeasurementUnitID] = @GMeasurementUnitID,
	                        [ReadDate] = @ReadDate,
	                        [Description] = @Description
                        WHERE
	                        [GMitersID] = @GMitersID ";
			ExecuteCommand(sql);

			// Creates a placeholder view with one constant column, so the ALTER VIEW after it has
			// a view to redefine.
			sql = @"CREATE VIEW [dbo].[View_NetMiters]
                        AS
                        Select 1 AS Id  ";
			ExecuteCommand(sql);

			// Lists Place and MeasurementUnitTitle beside the meter columns. Because of the INNER
			// JOIN, a meter with no matching MeasurementUnit is left out.
			sql = @"ALTER VIEW [dbo].[View_NetMiters]
                            AS
                            SELECT        dbo.NetMiters.MitersID, dbo.NetMiters.MitersCode, dbo.NetMiters.MitersDesc, dbo.NetMiters.ErrorCorrectionCoefficient, dbo.NetMiters.MaxDigit, dbo.NetMiters.CounterOnTheStart, dbo.NetMiters.ReadDate,
                                                     dbo.NetMiters.Description, dbo.NetMiters.GMitersID, dbo.NetMiters.GCompanyID, dbo.NetMiters.Place, dbo.NetMiters.GMeasurementUnitID, dbo.MeasurementUnit.MeasurementUnitTitle
                            FROM            dbo.NetMiters INNER JOIN
                                                     dbo.MeasurementUnit ON dbo.NetMiters.GMeasurementUnitID = dbo.MeasurementUnit.GMeasurementUnitID   ";
			ExecuteCommand(sql);
		}
	}
}
