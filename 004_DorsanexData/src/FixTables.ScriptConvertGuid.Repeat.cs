/*
 * Rewrites the fixed-asset stored procedures so that every lookup, insert, update and delete keys
 * on uniqueidentifier columns, then reshapes the tables those procedures use. The single method
 * sends one statement at a time to ExecuteCommand through the reused query variable, so the
 * database is the only state carried from one statement to the next. Each insert procedure creates
 * its key with NEWID() and returns it as a one-row result, which is how callers learn the
 * identifier of the row they added. New nullable columns for disposal accounting and export prices
 * are added before the procedures that use them, and after the procedures the old integer key
 * columns are made nullable. Every
 * procedure is changed with ALTER, so each one must already exist in the target database before
 * this runs.
 */
using System;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
 /// <summary>
 /// Runs the conversion in one fixed order, with no branches or checks of its own. The method
 /// catches nothing, so if an ExecuteCommand call throws, the statements after it are never sent
 /// while those before it have already run, which can leave the database partly converted.
 /// </summary>
 private void Script_Convert_Guid()
 {
  // Holds one batch at a time. ALTER PROCEDURE must be the only statement in its batch, which is
  // why each procedure is assigned and sent on its own instead of being joined into one script.
  string query;

// Deletes a single asset kind by its identifier. The procedure itself does nothing with other
// kinds whose GChattelsKindParentID points at the deleted one.
query = @"ALTER PROCEDURE [dbo].[usp_ChattelsKindDelete] (
	@GChattelsKindID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[ChattelsKind]
WHERE
	[GChattelsKindID] = @GChattelsKindID";
ExecuteCommand(query);
// The caller never supplies the key: NEWID() makes it inside the procedure, and the closing SELECT
// returns it as column GChattelsKindID. SET NOCOUNT ON stops the insert from sending a
// rows-affected message ahead of that result. The parent identifier is written as passed, NULL
// included.
query = @"ALTER PROCEDURE [dbo].[usp_ChattelsKindInsert] (
	@ChattelsKindCode nvarchar(50),
	@ChattelsKindName nvarchar(150),
	@GChattelsKindParentID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GChattelsKindID uniqueidentifier
SET @GChattelsKindID = NEWID()
INSERT INTO [ChattelsKind] (
	[GChattelsKindID],
	[ChattelsKindCode],
	[ChattelsKindName],
	[GChattelsKindParentID]
) VALUES (
	@GChattelsKindID,
	@ChattelsKindCode,
	@ChattelsKindName,
	@GChattelsKindParentID
)
SELECT @GChattelsKindID AS GChattelsKindID";
ExecuteCommand(query);
// Returns every column of the matching kind, or an empty result when the identifier matches
// nothing. Because of SELECT *, the columns follow whatever the table holds, integer and
// identifier keys alike.
query = @"ALTER PROCEDURE [dbo].[usp_ChattelsKindSelect] (
	@GChattelsKindID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT
	*
FROM
	[ChattelsKind]
WHERE
	[GChattelsKindID] = @GChattelsKindID";
ExecuteCommand(query);
// Has no filter and no ORDER BY, so the rows come back in whatever order the server chooses.
query = @"ALTER PROCEDURE [dbo].[usp_ChattelsKindSelectAll] AS
SET NOCOUNT ON
SELECT
	*
FROM
	[ChattelsKind]";
ExecuteCommand(query);
// Overwrites code, name and parent together. A caller that wants to keep the parent must pass its
// current value back, because passing NULL clears it. An identifier that matches nothing updates
// no rows and raises no error.
query = @"ALTER PROCEDURE [dbo].[usp_ChattelsKindUpdate] (
	@GChattelsKindID uniqueidentifier,
	@GChattelsKindParentID uniqueidentifier,
	@ChattelsKindCode nvarchar(50),
	@ChattelsKindName nvarchar(150)
)
AS
SET NOCOUNT ON
UPDATE
	[ChattelsKind]
SET
	[ChattelsKindCode] = @ChattelsKindCode,
	[ChattelsKindName] = @ChattelsKindName,
	[GChattelsKindParentID] = @GChattelsKindParentID
WHERE
	[GChattelsKindID] = @GChattelsKindID";
ExecuteCommand(query);
// Removes one link row between a division and a goods item, found by the link's own key rather
// than by either side of the link.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsDivisionToKalaDelete] (
	@GAssetsDivisionToKalaID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsDivisionToKala]
WHERE
	[GAssetsDivisionToKalaID] = @GAssetsDivisionToKalaID";
ExecuteCommand(query);
// Removes every link of one division in a single statement. For a division with no links it
// affects nothing. Together with the insert below, this lets a division's item list be replaced by
// deleting all links and inserting them again.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsDivisionToKalaDeleteByAssetsDivisionID] (
	@GAssetsDivisionID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsDivisionToKala]
WHERE
	[GAssetsDivisionID] = @GAssetsDivisionID";
ExecuteCommand(query);
// Nothing here stops the same GKalaID from being linked twice to one division; each call adds a
// row with a fresh key and returns it as GAssetsDivisionToKalaID.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsDivisionToKalaInsert] (
	@GKalaID Uniqueidentifier,
	@GAssetsDivisionID Uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GAssetsDivisionToKalaID Uniqueidentifier
SET @GAssetsDivisionToKalaID = NEWID()
INSERT INTO [AssetsDivisionToKala] (
	[GAssetsDivisionToKalaID],
	[GKalaID],
	[GAssetsDivisionID]
) VALUES (
	@GAssetsDivisionToKalaID,
	@GKalaID,
	@GAssetsDivisionID
)
SELECT @GAssetsDivisionToKalaID AS GAssetsDivisionToKalaID";
ExecuteCommand(query);
query = @"ALTER PROCEDURE [dbo].[usp_AssetsDivisionToKalaSelect] (
	@GAssetsDivisionToKalaID Uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT
	*
FROM
	[AssetsDivisionToKala]
WHERE
	[GAssetsDivisionToKalaID] = @GAssetsDivisionToKalaID";
ExecuteCommand(query);
query = @"ALTER PROCEDURE [dbo].[usp_AssetsDivisionToKalaSelectAll] AS
SET NOCOUNT ON
SELECT *
FROM [AssetsDivisionToKala]";
ExecuteCommand(query);
// The INNER JOIN with tblKala leaves out any link whose GKalaID has no goods row, so fewer rows
// can come back than are stored. KalaNo, KalaName, vahed1 and FaniNo from tblKala are returned
// next to every link column.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsDivisionToKalaSelectAllByAssetsDivisionID] (
	@GAssetsDivisionID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.AssetsDivisionToKala.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo
FROM   dbo.AssetsDivisionToKala INNER JOIN dbo.tblKala ON dbo.AssetsDivisionToKala.GKalaID = dbo.tblKala.GKalaID
WHERE [GAssetsDivisionID] = @GAssetsDivisionID";
ExecuteCommand(query);
// The body is the same as usp_AssetsDivisionToKalaSelectAllByAssetsDivisionID, so both names
// return the same rows for the same division.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsDivisionToKalaSelectByAssetsDivisionID] (
	@GAssetsDivisionID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.AssetsDivisionToKala.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo
FROM   dbo.AssetsDivisionToKala INNER JOIN dbo.tblKala ON dbo.AssetsDivisionToKala.GKalaID = dbo.tblKala.GKalaID
WHERE [GAssetsDivisionID] = @GAssetsDivisionID";
ExecuteCommand(query);
// Works as an existence check. It returns one row holding the constant 1 when the division has at
// least one link, and an empty result otherwise, so callers test for a row rather than read a
// value. TOP 1 lets the server stop at the first match.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsDivisionToKalaSelectByAssetsDivisionIDTop] (
	@GAssetsDivisionID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Top 1 1
FROM
	[AssetsDivisionToKala]
WHERE
	[GAssetsDivisionID] = @GAssetsDivisionID";
ExecuteCommand(query);
// Overwrites both sides of the link, so one call can move a link to another division or point it
// at another goods item.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsDivisionToKalaUpdate] (
	@GAssetsDivisionToKalaID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@GAssetsDivisionID uniqueidentifier
)
AS
SET NOCOUNT ON
UPDATE
	[AssetsDivisionToKala]
SET
	[GKalaID] = @GKalaID,
	[GAssetsDivisionID] = @GAssetsDivisionID
WHERE
	[GAssetsDivisionToKalaID] = @GAssetsDivisionToKalaID";
ExecuteCommand(query);
// Deletes one exit type. The procedure does not look at AssetsExitFromOrgan rows that still refer
// to it through GExitOfOrganizationID.
query = @"ALTER PROCEDURE [dbo].[usp_ExitOfOrganizationDelete] (
	@GExitOfOrganizationID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[ExitOfOrganization]
WHERE
	[GExitOfOrganizationID] = @GExitOfOrganizationID";
ExecuteCommand(query);
// A name longer than 50 characters is cut to its first 50 when it is passed into the nvarchar(50)
// parameter, so a 60-character name is stored shortened rather than rejected.
query = @"ALTER PROCEDURE [dbo].[usp_ExitOfOrganizationInsert] (
	@ExitOfOrganizationName nvarchar(50)
)
AS
SET NOCOUNT ON
DECLARE @GExitOfOrganizationID uniqueidentifier
SET @GExitOfOrganizationID = NEWID()
INSERT INTO [ExitOfOrganization] (
	[GExitOfOrganizationID],
	[ExitOfOrganizationName]
) VALUES (
	@GExitOfOrganizationID,
	@ExitOfOrganizationName
)
SELECT @GExitOfOrganizationID AS GExitOfOrganizationID";
ExecuteCommand(query);
query = @"ALTER PROCEDURE [dbo].[usp_ExitOfOrganizationSelect] (
	@GExitOfOrganizationID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT
	*
FROM
	[ExitOfOrganization]
WHERE
	[GExitOfOrganizationID] = @GExitOfOrganizationID";
ExecuteCommand(query);
query = @"ALTER PROCEDURE [dbo].[usp_ExitOfOrganizationSelectAll] AS
SET NOCOUNT ON
SELECT
	*
FROM
	[ExitOfOrganization]";
ExecuteCommand(query);
// Only the name can change; the key from NEWID() stays fixed for the life of the row.
query = @"ALTER PROCEDURE [dbo].[usp_ExitOfOrganizationUpdate] (
	@GExitOfOrganizationID uniqueidentifier,
	@ExitOfOrganizationName nvarchar(50)
)
AS
SET NOCOUNT ON
UPDATE
	[ExitOfOrganization]
SET
	[ExitOfOrganizationName] = @ExitOfOrganizationName
WHERE
	[GExitOfOrganizationID] = @GExitOfOrganizationID";
ExecuteCommand(query);
// The creation-type procedures follow the same pattern as the kind and exit-type ones: the insert
// takes its key from NEWID(), and the other procedures find rows by GCreatTypeID.
query = @"ALTER PROCEDURE [dbo].[usp_ChattelsCreatTypeDelete] (
	@GCreatTypeID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[ChattelsCreatType]
WHERE
	[GCreatTypeID] = @GCreatTypeID";
ExecuteCommand(query);
// Returns the new key as GCreatTypeID; a name over 50 characters is cut when it is passed into the
// parameter.
query = @"ALTER PROCEDURE [dbo].[usp_ChattelsCreatTypeInsert] (
	@CreatTypeName nvarchar(50)
)
AS
SET NOCOUNT ON
DECLARE @GCreatTypeID uniqueidentifier
SET @GCreatTypeID = NEWID()
INSERT INTO [ChattelsCreatType] (
	[GCreatTypeID],
	[CreatTypeName]
) VALUES (
	@GCreatTypeID,
	@CreatTypeName
)
SELECT @GCreatTypeID AS GCreatTypeID";
ExecuteCommand(query);
query = @"ALTER PROCEDURE [dbo].[usp_ChattelsCreatTypeSelect] (
	@GCreatTypeID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT
	*
FROM
	[ChattelsCreatType]
WHERE
	[GCreatTypeID] = @GCreatTypeID";
ExecuteCommand(query);
query = @"ALTER PROCEDURE [dbo].[usp_ChattelsCreatTypeSelectAll] AS
SET NOCOUNT ON
SELECT
	*
FROM
	[ChattelsCreatType]";
ExecuteCommand(query);
query = @"ALTER PROCEDURE [dbo].[usp_ChattelsCreatTypeUpdate] (
	@GCreatTypeID uniqueidentifier,
	@CreatTypeName nvarchar(50)
)
AS
SET NOCOUNT ON
UPDATE
	[ChattelsCreatType]
SET
	[CreatTypeName] = @CreatTypeName
WHERE
	[GCreatTypeID] = @GCreatTypeID";
ExecuteCommand(query);
// Deletes only the transfer header. Its AssetsTransferDetail rows are removed by
// usp_AssetsTransferDetailDeleteByAssetsTransferID, which this procedure does not call.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsTransferDelete] (
	@GAssetsTransferID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsTransfer]
WHERE
	[GAssetsTransferID] = @GAssetsTransferID";
ExecuteCommand(query);
query = @"ALTER PROCEDURE [dbo].[usp_AssetsTransferDetailDelete] (
	@GAssetsTransferDetailID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsTransferDetail]
WHERE
	[GAssetsTransferDetailID] = @GAssetsTransferDetailID";
ExecuteCommand(query);
// Clears all detail lines of one transfer at once. A transfer with no lines gives zero affected
// rows and no error.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsTransferDetailDeleteByAssetsTransferID] (
	@GAssetsTransferID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsTransferDetail]
WHERE
	[GAssetsTransferID] = @GAssetsTransferID";
ExecuteCommand(query);
// PlaqueNo is stored on the detail exactly as passed, apart from ChattelsInfo.PlaqueNo, and the
// procedure does not check that the two agree.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsTransferDetailInsert] (
	@GAssetsTransferID uniqueidentifier,
	@GChattelsID uniqueidentifier,
	@PlaqueNo nvarchar(50)
)
AS
SET NOCOUNT ON
DECLARE @GAssetsTransferDetailID uniqueidentifier
SET @GAssetsTransferDetailID = NEWID()
INSERT INTO [AssetsTransferDetail] (
	[GAssetsTransferDetailID],
	[GAssetsTransferID],
	[GChattelsID],
	[PlaqueNo]
) VALUES (
	@GAssetsTransferDetailID,
	@GAssetsTransferID,
	@GChattelsID,
	@PlaqueNo
)
SELECT @GAssetsTransferDetailID AS GAssetsTransferDetailID";
ExecuteCommand(query);
// Three INNER JOINs chain the detail to ChattelsInfo, then to ChattelsKind and tblKala through the
// asset's own keys. If the asset row, its kind or its goods row is missing, the detail is not
// returned at all. Both the new identifier and the integer AssetsTransferDetailID are returned.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsTransferDetailSelect] (
	@GAssetsTransferDetailID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  dbo.AssetsTransferDetail.GAssetsTransferID, dbo.AssetsTransferDetail.GChattelsID, dbo.AssetsTransferDetail.PlaqueNo, dbo.AssetsTransferDetail.GAssetsTransferDetailID,
		dbo.ChattelsInfo.ChattelsName, dbo.ChattelsInfo.ChattelsNo, dbo.ChattelsKind.ChattelsKindName, dbo.tblKala.KalaName, dbo.AssetsTransferDetail.AssetsTransferDetailID
FROM    dbo.AssetsTransferDetail INNER JOIN
        dbo.ChattelsInfo ON dbo.AssetsTransferDetail.GChattelsID = dbo.ChattelsInfo.GChattelsID INNER JOIN
        dbo.ChattelsKind ON dbo.ChattelsInfo.GChattelsKindID = dbo.ChattelsKind.GChattelsKindID INNER JOIN
        dbo.tblKala ON dbo.ChattelsInfo.GKalaID = dbo.tblKala.GKalaID
WHERE
	[GAssetsTransferDetailID] = @GAssetsTransferDetailID";
ExecuteCommand(query);
// Uses the same columns and inner joins as the single-row form, without the filter, so details
// whose asset lookup fails are left out here too.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsTransferDetailSelectAll] AS
SET NOCOUNT ON
SELECT  dbo.AssetsTransferDetail.GAssetsTransferID, dbo.AssetsTransferDetail.GChattelsID, dbo.AssetsTransferDetail.PlaqueNo, dbo.AssetsTransferDetail.GAssetsTransferDetailID,
		dbo.ChattelsInfo.ChattelsName, dbo.ChattelsInfo.ChattelsNo, dbo.ChattelsKind.ChattelsKindName, dbo.tblKala.KalaName, dbo.AssetsTransferDetail.AssetsTransferDetailID
FROM    dbo.AssetsTransferDetail INNER JOIN
        dbo.ChattelsInfo ON dbo.AssetsTransferDetail.GChattelsID = dbo.ChattelsInfo.GChattelsID INNER JOIN
        dbo.ChattelsKind ON dbo.ChattelsInfo.GChattelsKindID = dbo.ChattelsKind.GChattelsKindID INNER JOIN
        dbo.tblKala ON dbo.ChattelsInfo.GKalaID = dbo.tblKala.GKalaID";
ExecuteCommand(query);
// Unlike the single-row form, the joins are outer, and AssetsTransferDetail is the kept side of
// the last RIGHT OUTER JOIN. Every detail of the transfer therefore appears, with NULL names when
// its asset, kind or goods row is missing. Example: three details, one pointing at an asset that
// no longer exists, give three rows, one of them with NULL ChattelsName and KalaName.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsTransferDetailSelectAllByAssetsTransferID]
(
	@GAssetsTransferID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  dbo.AssetsTransferDetail.GAssetsTransferID, dbo.AssetsTransferDetail.GChattelsID, dbo.AssetsTransferDetail.PlaqueNo, dbo.tblKala.KalaName,
        dbo.AssetsTransferDetail.GAssetsTransferDetailID, dbo.AssetsTransferDetail.AssetsTransferDetailID, dbo.ChattelsInfo.ChattelsName, dbo.ChattelsInfo.ChattelsNo, dbo.ChattelsKind.ChattelsKindName
FROM    dbo.tblKala RIGHT OUTER JOIN
        dbo.ChattelsInfo ON dbo.tblKala.GKalaID = dbo.ChattelsInfo.GKalaID LEFT OUTER JOIN
        dbo.ChattelsKind ON dbo.ChattelsInfo.GChattelsKindID = dbo.ChattelsKind.GChattelsKindID RIGHT OUTER JOIN
        dbo.AssetsTransferDetail ON dbo.ChattelsInfo.GChattelsID = dbo.AssetsTransferDetail.GChattelsID
WHERE   (dbo.AssetsTransferDetail.GAssetsTransferID = @GAssetsTransferID)";
ExecuteCommand(query);
// Overwrites all columns, so changing GAssetsTransferID moves the line to another transfer.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsTransferDetailUpdate] (
	@GAssetsTransferDetailID uniqueidentifier,
	@GAssetsTransferID uniqueidentifier,
	@GChattelsID uniqueidentifier,
	@PlaqueNo nvarchar(50)
)
AS
SET NOCOUNT ON
UPDATE
	[AssetsTransferDetail]
SET
	[GAssetsTransferID] = @GAssetsTransferID,
	[GChattelsID] = @GChattelsID,
	[PlaqueNo] = @PlaqueNo
WHERE
	[GAssetsTransferDetailID] = @GAssetsTransferDetailID";
ExecuteCommand(query);
// Adds the two optional sub-detail columns before the transfer procedures below that read and
// write them; existing transfers get NULL in both. A plain ADD raises an error if a column of that
// name already exists.
query = @"ALTER TABLE dbo.AssetsTransfer ADD
	GSubDetailID5 uniqueidentifier NULL,
	GSubDetailID6 uniqueidentifier NULL";
ExecuteCommand(query);
// @GSubDetailID5 and @GSubDetailID6 default to NULL, so callers can leave them out. Every other
// parameter has no default and must be given, although NULL is accepted as a value.
// TransferStatusCode is tinyint, so only 0 to 255 can be held.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsTransferInsert]
(
	@AssetsTransferNo nvarchar(50),
	@AssetsTransferLetterNo nvarchar(50),
	@Date datetime,
	@DateLetter datetime,
	@GcbID uniqueidentifier,
	@GTocbID uniqueidentifier,
	@GstID uniqueidentifier,
	@GTostID uniqueidentifier,
	@TransferStatusCode tinyint,
    @GSubDetailID5 uniqueidentifier = NULL,
    @GSubDetailID6 uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
DECLARE @GAssetsTransferID uniqueidentifier
SET @GAssetsTransferID = NEWID()
INSERT INTO [AssetsTransfer] (
	[GAssetsTransferID],
	[AssetsTransferNo],
	[AssetsTransferLetterNo],
	[Date],
	[DateLetter],
	[GcbID],
	[GTocbID],
	[GstID],
	[GTostID],
	TransferStatusCode,
    [GSubDetailID5],
    [GSubDetailID6]
) VALUES (
	@GAssetsTransferID,
	@AssetsTransferNo,
	@AssetsTransferLetterNo,
	@Date,
	@DateLetter,
	@GcbID,
	@GTocbID,
	@GstID,
	@GTostID,
	@TransferStatusCode,
    @GSubDetailID5,
    @GSubDetailID6
)
SELECT @GAssetsTransferID AS GAssetsTransferID";
ExecuteCommand(query);
// View_CenterProjects is joined twice: once for the source GcbID as cbName, and once under the
// alias CenterProjects for the destination GTocbID as TocbName. Both are INNER JOINs, so a
// transfer with no view match on either side is not returned. Structures and the two
// tblSubDetailGroup lookups are LEFT joins, so a NULL GSubDetailID5 leaves SubDetailName5 and
// SubDetailCode5 NULL but keeps the row.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsTransferSelect]
(
	@GAssetsTransferID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Ast.AssetsTransferID, Ast.GAssetsTransferID, Ast.AssetsTransferNo, Ast.AssetsTransferLetterNo, Ast.Date,
	Ast.DateLetter, Ast.GcbID, Ast.GstID, Ast.GTostID, Ast.GTocbID, View_CenterProjects.SubDetailName AS cbName,
	CenterProjects.SubDetailName AS TocbName, dbo.Structures.stName, Structures_1.stName AS TostName, Ast.TransferStatusCode, Ast.GSubDetailID5, Sdtl5.SubDetailName AS SubDetailName5,
	Sdtl5.SubDetailCode AS SubDetailCode5, Ast.GSubDetailID6, Sdtl6.SubDetailName AS SubDetailName6, Sdtl6.SubDetailCode AS SubDetailCode6
FROM   dbo.AssetsTransfer AS Ast INNER JOIN
    View_CenterProjects ON Ast.GcbID = View_CenterProjects.GID INNER JOIN
    View_CenterProjects AS CenterProjects ON Ast.GTocbID = CenterProjects.GID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON Ast.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON Ast.GSubDetailID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.Structures AS Structures_1 ON Ast.GTostID = Structures_1.GstID LEFT OUTER JOIN
    dbo.Structures ON Ast.GstID = dbo.Structures.GstID
WHERE [GAssetsTransferID] = @GAssetsTransferID";
ExecuteCommand(query);
// Returns the same columns and follows the same join rules as usp_AssetsTransferSelect, without
// the filter, so callers that read columns by name can handle results from both in the same way.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsTransferSelectAll] AS
SET NOCOUNT ON
SELECT Ast.AssetsTransferID, Ast.GAssetsTransferID, Ast.AssetsTransferNo, Ast.AssetsTransferLetterNo, Ast.Date,
	Ast.DateLetter, Ast.GcbID, Ast.GstID, Ast.GTostID, Ast.GTocbID, View_CenterProjects.SubDetailName AS cbName,
	CenterProjects.SubDetailName AS TocbName, dbo.Structures.stName, Structures_1.stName AS TostName, Ast.TransferStatusCode, Ast.GSubDetailID5, Sdtl5.SubDetailName AS SubDetailName5,
	Sdtl5.SubDetailCode AS SubDetailCode5, Ast.GSubDetailID6, Sdtl6.SubDetailName AS SubDetailName6, Sdtl6.SubDetailCode AS SubDetailCode6
FROM   dbo.AssetsTransfer AS Ast INNER JOIN
    View_CenterProjects ON Ast.GcbID = View_CenterProjects.GID INNER JOIN
    View_CenterProjects AS CenterProjects ON Ast.GTocbID = CenterProjects.GID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON Ast.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON Ast.GSubDetailID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.Structures AS Structures_1 ON Ast.GTostID = Structures_1.GstID LEFT OUTER JOIN
    dbo.Structures ON Ast.GstID = dbo.Structures.GstID";
ExecuteCommand(query);
// Overwrites every column. Because the sub-detail parameters default to NULL, a caller that omits
// them clears any stored value instead of keeping it. Example: a transfer saved with GSubDetailID5
// set, then updated without @GSubDetailID5, ends with GSubDetailID5 NULL.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsTransferUpdate] (
	@GAssetsTransferID uniqueidentifier,
	@AssetsTransferNo nvarchar(50),
	@AssetsTransferLetterNo nvarchar(50),
	@Date datetime,
	@DateLetter datetime,
	@GcbID uniqueidentifier,
	@GTocbID uniqueidentifier,
	@GstID uniqueidentifier,
	@GTostID uniqueidentifier,
	@TransferStatusCode tinyint,
    @GSubDetailID5 uniqueidentifier = NULL,
    @GSubDetailID6 uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
UPDATE
	[AssetsTransfer]
SET
	[AssetsTransferNo] = @AssetsTransferNo,
	[AssetsTransferLetterNo] = @AssetsTransferLetterNo,
	[Date] = @Date,
	[DateLetter] = @DateLetter,
	[GcbID] = @GcbID,
	[GTocbID] = @GTocbID,
	[GstID] = @GstID,
	[GTostID] = @GTostID,
	TransferStatusCode = @TransferStatusCode,
	[GSubDetailID5] = @GSubDetailID5,
	[GSubDetailID6] = @GSubDetailID6
WHERE
	[GAssetsTransferID] = @GAssetsTransferID";
ExecuteCommand(query);
// Deletes only the revaluation header. Its lines go through
// usp_AssetsRevaluationDetailDeleteByAssetsRevaluationID.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsRevaluationDelete] (
	@GAssetsRevaluationID Uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsRevaluation]
WHERE
	[GAssetsRevaluationID] = @GAssetsRevaluationID";
ExecuteCommand(query);
query = @"ALTER PROCEDURE [dbo].[usp_AssetsRevaluationDetailDelete] (
	@GAssetsRevaluationDetailID Uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsRevaluationDetail]
WHERE
	[GAssetsRevaluationDetailID] = @GAssetsRevaluationDetailID";
ExecuteCommand(query);
query = @"ALTER PROCEDURE [dbo].[usp_AssetsRevaluationDetailDeleteByAssetsRevaluationID] (
	@GAssetsRevaluationID Uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsRevaluationDetail]
WHERE
	[GAssetsRevaluationID] = @GAssetsRevaluationID";
ExecuteCommand(query);
// BuyPrice is numeric(18, 0), so any fraction is rounded away when the value enters the parameter:
// 1234.5 is stored as 1235 and 1234.4 as 1234.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsRevaluationDetailInsert] (
	@GAssetsRevaluationID Uniqueidentifier,
	@GChattelsID Uniqueidentifier,
	@BuyPrice numeric(18, 0)
)
AS
SET NOCOUNT ON
DECLARE @GAssetsRevaluationDetailID Uniqueidentifier
SET @GAssetsRevaluationDetailID = NEWID()
INSERT INTO [AssetsRevaluationDetail] (
	[GAssetsRevaluationDetailID],
	[GAssetsRevaluationID],
	[GChattelsID],
	[BuyPrice]
) VALUES (
	@GAssetsRevaluationDetailID,
	@GAssetsRevaluationID,
	@GChattelsID,
	@BuyPrice
)
SELECT @GAssetsRevaluationDetailID AS GAssetsRevaluationDetailID";
ExecuteCommand(query);
// This form and the SelectAll below return GChattelsID, as the by-header form does. The inner
// joins drop details whose asset, kind or goods row is missing.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsRevaluationDetailSelect] (
	@GAssetsRevaluationDetailID Uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.AssetsRevaluationDetail.GAssetsRevaluationDetailID, dbo.AssetsRevaluationDetail.GAssetsRevaluationID, dbo.AssetsRevaluationDetail.GChattelsID,
       dbo.AssetsRevaluationDetail.BuyPrice, dbo.ChattelsInfo.ChattelsName, dbo.ChattelsInfo.PlaqueNo, dbo.ChattelsKind.ChattelsKindName, dbo.tblKala.KalaName,
       dbo.AssetsRevaluationDetail.AssetsRevaluationDetailID, dbo.ChattelsInfo.ChattelsNo
FROM   dbo.AssetsRevaluationDetail INNER JOIN
       dbo.ChattelsInfo ON dbo.AssetsRevaluationDetail.GChattelsID = dbo.ChattelsInfo.GChattelsID INNER JOIN
       dbo.ChattelsKind ON dbo.ChattelsInfo.GChattelsKindID = dbo.ChattelsKind.GChattelsKindID INNER JOIN
       dbo.tblKala ON dbo.ChattelsInfo.GKalaID = dbo.tblKala.GKalaID
WHERE
	[GAssetsRevaluationDetailID] = @GAssetsRevaluationDetailID";
ExecuteCommand(query);
query = @"ALTER PROCEDURE [dbo].[usp_AssetsRevaluationDetailSelectAll] AS
SET NOCOUNT ON
SELECT dbo.AssetsRevaluationDetail.GAssetsRevaluationDetailID, dbo.AssetsRevaluationDetail.GAssetsRevaluationID, dbo.AssetsRevaluationDetail.GChattelsID,
       dbo.AssetsRevaluationDetail.BuyPrice, dbo.ChattelsInfo.ChattelsName, dbo.ChattelsInfo.PlaqueNo, dbo.ChattelsKind.ChattelsKindName, dbo.tblKala.KalaName,
       dbo.AssetsRevaluationDetail.AssetsRevaluationDetailID, dbo.ChattelsInfo.ChattelsNo
FROM   dbo.AssetsRevaluationDetail INNER JOIN
       dbo.ChattelsInfo ON dbo.AssetsRevaluationDetail.GChattelsID = dbo.ChattelsInfo.GChattelsID INNER JOIN
       dbo.ChattelsKind ON dbo.ChattelsInfo.GChattelsKindID = dbo.ChattelsKind.GChattelsKindID INNER JOIN
       dbo.tblKala ON dbo.ChattelsInfo.GKalaID = dbo.tblKala.GKalaID";
ExecuteCommand(query);
// Returns the revalued price as BuyPrice from the detail next to the asset's recorded price as
// BuyPriceBase from ChattelsInfo, so a caller can compare them row by row, for example
// BuyPriceBase 1000 against BuyPrice 1200. Outer joins keep details whose asset lookup fails, with
// those asset columns NULL.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsRevaluationDetailSelectAllByAssetsRevaluationID]
(
	@GAssetsRevaluationID Uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.AssetsRevaluationDetail.GAssetsRevaluationDetailID, dbo.AssetsRevaluationDetail.GAssetsRevaluationID, dbo.AssetsRevaluationDetail.GChattelsID,
       dbo.AssetsRevaluationDetail.BuyPrice, dbo.ChattelsInfo.ChattelsName, dbo.ChattelsInfo.PlaqueNo, dbo.ChattelsKind.ChattelsKindName,
       dbo.AssetsRevaluationDetail.AssetsRevaluationDetailID, dbo.tblKala.KalaName, dbo.ChattelsInfo.ChattelsNo, dbo.ChattelsInfo.BuyPrice AS BuyPriceBase
FROM   dbo.ChattelsKind RIGHT OUTER JOIN
       dbo.ChattelsInfo ON dbo.ChattelsKind.GChattelsKindID = dbo.ChattelsInfo.GChattelsKindID LEFT OUTER JOIN
       dbo.tblKala ON dbo.ChattelsInfo.GKalaID = dbo.tblKala.GKalaID RIGHT OUTER JOIN
       dbo.AssetsRevaluationDetail ON dbo.ChattelsInfo.GChattelsID = dbo.AssetsRevaluationDetail.GChattelsID
WHERE (dbo.AssetsRevaluationDetail.GAssetsRevaluationID = @GAssetsRevaluationID)";
ExecuteCommand(query);
query = @"ALTER PROCEDURE [dbo].[usp_AssetsRevaluationDetailUpdate] (
	@GAssetsRevaluationDetailID Uniqueidentifier,
	@GAssetsRevaluationID Uniqueidentifier,
	@GChattelsID Uniqueidentifier,
	@BuyPrice numeric(18, 0)
)
AS
SET NOCOUNT ON
UPDATE
	[AssetsRevaluationDetail]
SET
	[GAssetsRevaluationID] = @GAssetsRevaluationID,
	[GChattelsID] = @GChattelsID,
	[BuyPrice] = @BuyPrice
WHERE
	[GAssetsRevaluationDetailID] = @GAssetsRevaluationDetailID";
ExecuteCommand(query);
// The new key is returned under the column name AssetsRevaluationID, not GAssetsRevaluationID as
// in the other inserts, although its value is the uniqueidentifier from NEWID(). A caller that
// reads the result by name must use AssetsRevaluationID.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsRevaluationInsert] (
	@AssetsRevaluationNo nvarchar(50),
	@AssetsRevaluationLetterNo nvarchar(50),
	@DateRegister datetime,
	@DateLetter datetime,
	@GcbID Uniqueidentifier,
	@GstID Uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GAssetsRevaluationID Uniqueidentifier
SET @GAssetsRevaluationID = NEWID()
INSERT INTO [AssetsRevaluation] (
	[GAssetsRevaluationID],
	[AssetsRevaluationNo],
	[AssetsRevaluationLetterNo],
	[DateRegister],
	[DateLetter],
	[GcbID],
	[GstID]
) VALUES (
	@GAssetsRevaluationID,
	@AssetsRevaluationNo,
	@AssetsRevaluationLetterNo,
	@DateRegister,
	@DateLetter,
	@GcbID,
	@GstID
)
SELECT @GAssetsRevaluationID AS AssetsRevaluationID";
ExecuteCommand(query);
// Joins View_CenterProjects with an INNER JOIN on GcbID and Structures with a LEFT JOIN on GstID.
// A missing structure leaves stName NULL, while a cost centre absent from the view removes the
// row.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsRevaluationSelect] (
	@GAssetsRevaluationID Uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.AssetsRevaluation.GAssetsRevaluationID, dbo.AssetsRevaluation.AssetsRevaluationNo, dbo.AssetsRevaluation.AssetsRevaluationLetterNo,
       dbo.AssetsRevaluation.DateRegister, dbo.AssetsRevaluation.DateLetter, dbo.AssetsRevaluation.GcbID, dbo.AssetsRevaluation.GstID, View_CenterProjects.SubDetailName AS cbName,
       dbo.AssetsRevaluation.AssetsRevaluationID, dbo.Structures.stName
FROM   dbo.AssetsRevaluation INNER JOIN
       View_CenterProjects ON dbo.AssetsRevaluation.GcbID = View_CenterProjects.GID LEFT OUTER JOIN
       dbo.Structures ON dbo.AssetsRevaluation.GstID = dbo.Structures.GstID
WHERE
	[GAssetsRevaluationID] = @GAssetsRevaluationID";
ExecuteCommand(query);
// Applies the same joins to every revaluation, so headers whose GcbID has no match in
// View_CenterProjects are absent from the list.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsRevaluationSelectAll] AS
SET NOCOUNT ON
SELECT dbo.AssetsRevaluation.GAssetsRevaluationID, dbo.AssetsRevaluation.AssetsRevaluationNo, dbo.AssetsRevaluation.AssetsRevaluationLetterNo,
       dbo.AssetsRevaluation.DateRegister, dbo.AssetsRevaluation.DateLetter, dbo.AssetsRevaluation.GcbID, dbo.AssetsRevaluation.GstID, View_CenterProjects.SubDetailName AS cbName,
       dbo.AssetsRevaluation.AssetsRevaluationID, dbo.Structures.stName
FROM   dbo.AssetsRevaluation INNER JOIN
       View_CenterProjects ON dbo.AssetsRevaluation.GcbID = View_CenterProjects.GID LEFT OUTER JOIN
       dbo.Structures ON dbo.AssetsRevaluation.GstID = dbo.Structures.GstID";
ExecuteCommand(query);
// Overwrites every header field; lines are changed separately through the detail procedures.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsRevaluationUpdate] (
	@GAssetsRevaluationID Uniqueidentifier,
	@AssetsRevaluationNo nvarchar(50),
	@AssetsRevaluationLetterNo nvarchar(50),
	@DateRegister datetime,
	@DateLetter datetime,
	@GcbID Uniqueidentifier,
	@GstID Uniqueidentifier
)
AS
SET NOCOUNT ON
UPDATE
	[AssetsRevaluation]
SET
	[AssetsRevaluationNo] = @AssetsRevaluationNo,
	[AssetsRevaluationLetterNo] = @AssetsRevaluationLetterNo,
	[DateRegister] = @DateRegister,
	[DateLetter] = @DateLetter,
	[GcbID] = @GcbID,
	[GstID] = @GstID
WHERE
	[GAssetsRevaluationID] = @GAssetsRevaluationID";
ExecuteCommand(query);
// Deletes only the surplus header. Its lines go through
// usp_AssetsSurPlusDetailDeleteByAssetsSurPlusID.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsSurPlusDelete] (
	@GAssetsSurPlusID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsSurPlus]
WHERE
	[GAssetsSurPlusID] = @GAssetsSurPlusID";
ExecuteCommand(query);
query = @"ALTER PROCEDURE [dbo].[usp_AssetsSurPlusDetailDelete] (
	@GAssetsSurPlusDetailID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsSurPlusDetail]
WHERE
	[GAssetsSurPlusDetailID] = @GAssetsSurPlusDetailID";
ExecuteCommand(query);
query = @"ALTER PROCEDURE [dbo].[usp_AssetsSurPlusDetailDeleteByAssetsSurPlusID] (
	@GAssetsSurPlusID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsSurPlusDetail]
WHERE
	[GAssetsSurPlusID] = @GAssetsSurPlusID";
ExecuteCommand(query);
// A surplus line only links an asset to the header and carries no amount. Nothing here stops the
// same GChattelsID from being added twice to one header.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsSurPlusDetailInsert] (
	@GAssetsSurPlusID uniqueidentifier,
	@GChattelsID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GAssetsSurPlusDetailID uniqueidentifier
SET @GAssetsSurPlusDetailID = NEWID()
INSERT INTO [AssetsSurPlusDetail] (
	[GAssetsSurPlusDetailID],
	[GAssetsSurPlusID],
	[GChattelsID]
) VALUES (
	@GAssetsSurPlusDetailID,
	@GAssetsSurPlusID,
	@GChattelsID
)
SELECT @GAssetsSurPlusDetailID AS GAssetsSurPlusDetailID";
ExecuteCommand(query);
// The inner joins return the line only when its asset, the asset's kind and its goods row all
// exist.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsSurPlusDetailSelect] (
	@GAssetsSurPlusDetailID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.AssetsSurPlusDetail.GAssetsSurPlusDetailID, dbo.AssetsSurPlusDetail.GAssetsSurPlusID, dbo.AssetsSurPlusDetail.GChattelsID, dbo.ChattelsInfo.ChattelsName,
       dbo.AssetsSurPlusDetail.AssetsSurPlusDetailID, dbo.ChattelsInfo.PlaqueNo, dbo.ChattelsKind.ChattelsKindName, dbo.tblKala.KalaName, dbo.ChattelsInfo.ChattelsNo
FROM   dbo.AssetsSurPlusDetail INNER JOIN
      dbo.ChattelsInfo ON dbo.AssetsSurPlusDetail.GChattelsID = dbo.ChattelsInfo.GChattelsID INNER JOIN
      dbo.ChattelsKind ON dbo.ChattelsInfo.GChattelsKindID = dbo.ChattelsKind.GChattelsKindID INNER JOIN
      dbo.tblKala ON dbo.ChattelsInfo.GKalaID = dbo.tblKala.GKalaID
WHERE
	[GAssetsSurPlusDetailID] = @GAssetsSurPlusDetailID";
ExecuteCommand(query);
query = @"ALTER PROCEDURE [dbo].[usp_AssetsSurPlusDetailSelectAll] AS
SET NOCOUNT ON
SELECT dbo.AssetsSurPlusDetail.GAssetsSurPlusDetailID, dbo.AssetsSurPlusDetail.GAssetsSurPlusID, dbo.AssetsSurPlusDetail.GChattelsID, dbo.ChattelsInfo.ChattelsName,
       dbo.AssetsSurPlusDetail.AssetsSurPlusDetailID, dbo.ChattelsInfo.PlaqueNo, dbo.ChattelsKind.ChattelsKindName, dbo.tblKala.KalaName, dbo.ChattelsInfo.ChattelsNo
FROM   dbo.AssetsSurPlusDetail INNER JOIN
      dbo.ChattelsInfo ON dbo.AssetsSurPlusDetail.GChattelsID = dbo.ChattelsInfo.GChattelsID INNER JOIN
      dbo.ChattelsKind ON dbo.ChattelsInfo.GChattelsKindID = dbo.ChattelsKind.GChattelsKindID INNER JOIN
      dbo.tblKala ON dbo.ChattelsInfo.GKalaID = dbo.tblKala.GKalaID";
ExecuteCommand(query);
// The outer joins end in a RIGHT OUTER JOIN on AssetsSurPlusDetail, so every line of the header is
// returned even when its asset lookup fails.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsSurPlusDetailSelectAllByAssetsSurPlusID] (
	@GAssetsSurPlusID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.AssetsSurPlusDetail.GAssetsSurPlusDetailID, dbo.AssetsSurPlusDetail.GAssetsSurPlusID, dbo.AssetsSurPlusDetail.GChattelsID,
       dbo.ChattelsInfo.ChattelsName, dbo.ChattelsInfo.PlaqueNo, dbo.ChattelsKind.ChattelsKindName, dbo.tblKala.KalaName,
       dbo.AssetsSurPlusDetail.AssetsSurPlusDetailID, dbo.ChattelsInfo.ChattelsNo
FROM   dbo.tblKala RIGHT OUTER JOIN
       dbo.ChattelsInfo ON dbo.tblKala.GKalaID = dbo.ChattelsInfo.GKalaID LEFT OUTER JOIN
       dbo.ChattelsKind ON dbo.ChattelsInfo.GChattelsKindID = dbo.ChattelsKind.GChattelsKindID RIGHT OUTER JOIN
       dbo.AssetsSurPlusDetail ON dbo.ChattelsInfo.GChattelsID = dbo.AssetsSurPlusDetail.GChattelsID
WHERE     (dbo.AssetsSurPlusDetail.GAssetsSurPlusID = @GAssetsSurPlusID)";
ExecuteCommand(query);
query = @"ALTER PROCEDURE [dbo].[usp_AssetsSurPlusDetailUpdate] (
	@GAssetsSurPlusDetailID uniqueidentifier,
	@GAssetsSurPlusID uniqueidentifier,
	@GChattelsID uniqueidentifier
)
AS
SET NOCOUNT ON
UPDATE
	[AssetsSurPlusDetail]
SET
	[GAssetsSurPlusID] = @GAssetsSurPlusID,
	[GChattelsID] = @GChattelsID
WHERE
	[GAssetsSurPlusDetailID] = @GAssetsSurPlusDetailID";
ExecuteCommand(query);
// The key is returned as GAssetsSurPlusID. The letter and register numbers are cut at 50
// characters when passed in.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsSurPlusInsert] (
	@AssetsSurPlusNo nvarchar(50),
	@AssetsSurPlusLetterNo nvarchar(50),
	@DateRegister datetime,
	@DateLetter datetime,
	@GcbID uniqueidentifier,
	@GstID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GAssetsSurPlusID uniqueidentifier
SET @GAssetsSurPlusID = NEWID()
INSERT INTO [AssetsSurPlus] (
	[GAssetsSurPlusID],
	[AssetsSurPlusNo],
	[AssetsSurPlusLetterNo],
	[DateRegister],
	[DateLetter],
	[GcbID],
	[GstID]
) VALUES (
	@GAssetsSurPlusID,
	@AssetsSurPlusNo,
	@AssetsSurPlusLetterNo,
	@DateRegister,
	@DateLetter,
	@GcbID,
	@GstID
)
SELECT @GAssetsSurPlusID AS GAssetsSurPlusID";
ExecuteCommand(query);
// Returns the header with cbName from View_CenterProjects through an INNER JOIN and stName through
// a LEFT JOIN, so an unmatched structure gives NULL while an unmatched cost centre gives no row.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsSurPlusSelect] (
	@GAssetsSurPlusID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.AssetsSurPlus.GAssetsSurPlusID, dbo.AssetsSurPlus.AssetsSurPlusNo, dbo.AssetsSurPlus.AssetsSurPlusLetterNo, dbo.AssetsSurPlus.DateRegister,
       dbo.AssetsSurPlus.AssetsSurPlusID, dbo.AssetsSurPlus.DateLetter, dbo.AssetsSurPlus.GcbID, dbo.AssetsSurPlus.GstID, View_CenterProjects.SubDetailName AS cbName, dbo.Structures.stName
FROM   dbo.AssetsSurPlus INNER JOIN
       View_CenterProjects ON dbo.AssetsSurPlus.GcbID = View_CenterProjects.GID LEFT OUTER JOIN
       dbo.Structures ON dbo.AssetsSurPlus.GstID = dbo.Structures.GstID
WHERE
	[GAssetsSurPlusID] = @GAssetsSurPlusID";
ExecuteCommand(query);
query = @"ALTER PROCEDURE [dbo].[usp_AssetsSurPlusSelectAll] AS
SET NOCOUNT ON
SELECT dbo.AssetsSurPlus.GAssetsSurPlusID, dbo.AssetsSurPlus.AssetsSurPlusNo, dbo.AssetsSurPlus.AssetsSurPlusLetterNo, dbo.AssetsSurPlus.DateRegister,
       dbo.AssetsSurPlus.AssetsSurPlusID, dbo.AssetsSurPlus.DateLetter, dbo.AssetsSurPlus.GcbID, dbo.AssetsSurPlus.GstID, View_CenterProjects.SubDetailName AS cbName, dbo.Structures.stName
FROM   dbo.AssetsSurPlus INNER JOIN
       View_CenterProjects ON dbo.AssetsSurPlus.GcbID = View_CenterProjects.GID LEFT OUTER JOIN
       dbo.Structures ON dbo.AssetsSurPlus.GstID = dbo.Structures.GstID";
ExecuteCommand(query);
// Overwrites every header field, including GcbID and GstID, with the values passed.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsSurPlusUpdate] (
	@GAssetsSurPlusID uniqueidentifier,
	@AssetsSurPlusNo nvarchar(50),
	@AssetsSurPlusLetterNo nvarchar(50),
	@DateRegister datetime,
	@DateLetter datetime,
	@GcbID uniqueidentifier,
	@GstID uniqueidentifier
)
AS
SET NOCOUNT ON
UPDATE
	[AssetsSurPlus]
SET
	[AssetsSurPlusNo] = @AssetsSurPlusNo,
	[AssetsSurPlusLetterNo] = @AssetsSurPlusLetterNo,
	[DateRegister] = @DateRegister,
	[DateLetter] = @DateLetter,
	[GcbID] = @GcbID,
	[GstID] = @GstID
WHERE
	[GAssetsSurPlusID] = @GAssetsSurPlusID";
ExecuteCommand(query);
// A basic repair has no detail procedures; the asset, description and cost sit on the same row
// this deletes.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsBasicRepairDelete] (
	@GAssetsBasicRepairID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsBasicRepair]
WHERE
	[GAssetsBasicRepairID] = @GAssetsBasicRepairID";
ExecuteCommand(query);
// Cost is numeric(18, 0), so 250.75 is stored as 251. Description is nvarchar(50), so longer text
// is cut at 50 characters when passed in. The key is returned as GAssetsBasicRepairID.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsBasicRepairInsert] (
	@AssetsBasicRepairNo nvarchar(50),
	@AssetsBasicRepairLetterNo nvarchar(50),
	@DateRegister datetime,
	@DateLetter datetime,
	@GcbID uniqueidentifier,
	@GstID uniqueidentifier,
	@GChattelsID uniqueidentifier,
	@Description nvarchar(50),
	@Cost numeric(18, 0)
)
AS
SET NOCOUNT ON
DECLARE @GAssetsBasicRepairID uniqueidentifier
SET @GAssetsBasicRepairID = NEWID()
INSERT INTO [AssetsBasicRepair] (
	[GAssetsBasicRepairID],
	[AssetsBasicRepairNo],
	[AssetsBasicRepairLetterNo],
	[DateRegister],
	[DateLetter],
	[GcbID],
	[GstID],
	[GChattelsID],
	[Description],
	[Cost]
) VALUES (
	@GAssetsBasicRepairID,
	@AssetsBasicRepairNo,
	@AssetsBasicRepairLetterNo,
	@DateRegister,
	@DateLetter,
	@GcbID,
	@GstID,
	@GChattelsID,
	@Description,
	@Cost
)
SELECT @GAssetsBasicRepairID AS GAssetsBasicRepairID";
ExecuteCommand(query);
// Every join is LEFT OUTER, View_CenterProjects included, so a repair is returned even when its
// cost centre, structure or asset cannot be found, with cbName, stName or ChattelsName NULL. The
// transfer, revaluation and surplus selects drop such rows instead.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsBasicRepairSelect] (
	@GAssetsBasicRepairID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.AssetsBasicRepair.GAssetsBasicRepairID, dbo.AssetsBasicRepair.AssetsBasicRepairNo, dbo.AssetsBasicRepair.AssetsBasicRepairLetterNo,
       dbo.AssetsBasicRepair.DateRegister, dbo.AssetsBasicRepair.DateLetter, dbo.AssetsBasicRepair.GcbID, dbo.AssetsBasicRepair.GstID,
       dbo.AssetsBasicRepair.GChattelsID, dbo.AssetsBasicRepair.Description, dbo.AssetsBasicRepair.Cost, View_CenterProjects.SubDetailName AS cbName,
       dbo.Structures.stName, dbo.AssetsBasicRepair.AssetsBasicRepairID, dbo.ChattelsInfo.ChattelsName
FROM   dbo.AssetsBasicRepair LEFT OUTER JOIN
       View_CenterProjects ON dbo.AssetsBasicRepair.GcbID = View_CenterProjects.GID LEFT OUTER JOIN
       dbo.Structures ON dbo.AssetsBasicRepair.GstID = dbo.Structures.GstID LEFT OUTER JOIN
       dbo.ChattelsInfo ON dbo.AssetsBasicRepair.GChattelsID = dbo.ChattelsInfo.GChattelsID
WHERE [GAssetsBasicRepairID] = @GAssetsBasicRepairID";
ExecuteCommand(query);
// Uses the same outer joins over all repairs, so the list count always equals the number of
// AssetsBasicRepair rows.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsBasicRepairSelectAll] AS
SET NOCOUNT ON
SELECT dbo.AssetsBasicRepair.GAssetsBasicRepairID, dbo.AssetsBasicRepair.AssetsBasicRepairNo, dbo.AssetsBasicRepair.AssetsBasicRepairLetterNo,
       dbo.AssetsBasicRepair.DateRegister, dbo.AssetsBasicRepair.DateLetter, dbo.AssetsBasicRepair.GcbID, dbo.AssetsBasicRepair.GstID,
       dbo.AssetsBasicRepair.GChattelsID, dbo.AssetsBasicRepair.Description, dbo.AssetsBasicRepair.Cost, View_CenterProjects.SubDetailName AS cbName,
       dbo.Structures.stName, dbo.AssetsBasicRepair.AssetsBasicRepairID, dbo.ChattelsInfo.ChattelsName
FROM   dbo.AssetsBasicRepair LEFT OUTER JOIN
       View_CenterProjects ON dbo.AssetsBasicRepair.GcbID = View_CenterProjects.GID LEFT OUTER JOIN
       dbo.Structures ON dbo.AssetsBasicRepair.GstID = dbo.Structures.GstID LEFT OUTER JOIN
       dbo.ChattelsInfo ON dbo.AssetsBasicRepair.GChattelsID = dbo.ChattelsInfo.GChattelsID";
ExecuteCommand(query);
query = @"ALTER PROCEDURE [dbo].[usp_AssetsBasicRepairUpdate] (
	@GAssetsBasicRepairID uniqueidentifier,
	@AssetsBasicRepairNo nvarchar(50),
	@AssetsBasicRepairLetterNo nvarchar(50),
	@DateRegister datetime,
	@DateLetter datetime,
	@GcbID uniqueidentifier,
	@GstID uniqueidentifier,
	@GChattelsID uniqueidentifier,
	@Description nvarchar(50),
	@Cost numeric(18, 0)
)
AS
SET NOCOUNT ON
UPDATE
	[AssetsBasicRepair]
SET
	[AssetsBasicRepairNo] = @AssetsBasicRepairNo,
	[AssetsBasicRepairLetterNo] = @AssetsBasicRepairLetterNo,
	[DateRegister] = @DateRegister,
	[DateLetter] = @DateLetter,
	[GcbID] = @GcbID,
	[GstID] = @GstID,
	[GChattelsID] = @GChattelsID,
	[Description] = @Description,
	[Cost] = @Cost
WHERE
	[GAssetsBasicRepairID] = @GAssetsBasicRepairID";
ExecuteCommand(query);
// Deletes only the exit header. Its lines go through
// usp_AssetsExitFromOrganDetailDeleteByAssetsExitFromOrganID.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsExitFromOrganDelete] (
	@GAssetsExitFromOrganID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsExitFromOrgan]
WHERE
	[GAssetsExitFromOrganID] = @GAssetsExitFromOrganID";
ExecuteCommand(query);
query = @"ALTER PROCEDURE [dbo].[usp_AssetsExitFromOrganDetailDelete] (
	@GAssetsExitFromOrganDetailID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsExitFromOrganDetail]
WHERE
	[GAssetsExitFromOrganDetailID] = @GAssetsExitFromOrganDetailID";
ExecuteCommand(query);
query = @"ALTER PROCEDURE [dbo].[usp_AssetsExitFromOrganDetailDeleteByAssetsExitFromOrganID] (
	@GAssetsExitFromOrganID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsExitFromOrganDetail]
WHERE
	[GAssetsExitFromOrganID] = @GAssetsExitFromOrganID";
ExecuteCommand(query);
// Adds the disposal columns one statement at a time, each nullable, so existing
// AssetsExitFromOrgan rows get NULL in every new column. Each ADD raises an error if its column is
// already present.
query = @"ALTER TABLE dbo.AssetsExitFromOrgan ADD  GExitOfOrganizationID uniqueidentifier NULL";
ExecuteCommand(query);
// ForSale is a nullable bit, so NULL, 0 and 1 are all possible. The exit insert and update write
// whatever @ForSale holds.
query = @"ALTER TABLE dbo.AssetsExitFromOrgan ADD  ForSale bit NULL";
ExecuteCommand(query);
// FinancialYear is a plain int written by the exit insert and update; nothing here limits its
// range.
query = @"ALTER TABLE dbo.AssetsExitFromOrgan ADD  FinancialYear int NULL";
ExecuteCommand(query);
// GTafzilId, GTafzil5Id and GTafzil6Id are the keys that the exit selects match against
// tblSubDetailGroup under the aliases tsdg1, tsdg2 and tsdg3.
query = @"ALTER TABLE dbo.AssetsExitFromOrgan ADD  GTafzilId uniqueidentifier NULL";
ExecuteCommand(query);
query = @"ALTER TABLE dbo.AssetsExitFromOrgan ADD  GTafzil5Id uniqueidentifier NULL";
ExecuteCommand(query);
query = @"ALTER TABLE dbo.AssetsExitFromOrgan ADD  GTafzil6Id uniqueidentifier NULL";
ExecuteCommand(query);
// GAccID is matched against tblCoding in the exit selects to return AccCode and AccName.
query = @"ALTER TABLE dbo.AssetsExitFromOrgan ADD  GAccID uniqueidentifier NULL";
ExecuteCommand(query);
// The CB columns form the second account set, resolved through the aliases tsdgcb1 to tsdgcb3 and
// tbccb into the columns suffixed CB.
query = @"ALTER TABLE dbo.AssetsExitFromOrgan ADD  GTafzilIdCB uniqueidentifier NULL";
ExecuteCommand(query);
query = @"ALTER TABLE dbo.AssetsExitFromOrgan ADD  GTafzil5IdCB uniqueidentifier NULL";
ExecuteCommand(query);
query = @"ALTER TABLE dbo.AssetsExitFromOrgan ADD  GTafzil6IdCB uniqueidentifier NULL";
ExecuteCommand(query);
query = @"ALTER TABLE dbo.AssetsExitFromOrgan ADD  GAccIDCB uniqueidentifier NULL";
ExecuteCommand(query);
// GSanadID is written by the exit insert and update but joined by neither select; callers see it
// only through AssetsExitFromOrgan.*.
query = @"ALTER TABLE dbo.AssetsExitFromOrgan ADD  GSanadID uniqueidentifier NULL";
ExecuteCommand(query);
// Declared decimal(18, 2) like the @AssetsExitPrice parameters of the detail procedures, so stored
// prices keep the two decimal places the parameters already round to.
query = @"ALTER TABLE dbo.AssetsExitFromOrganDetail ADD AssetsExitPrice Decimal(18,2) NULL";
ExecuteCommand(query);
// AssetsExitPrice is decimal(18, 2), so the value keeps two decimal places: 1250.456 passed in
// becomes 1250.46. The key comes back as GAssetsExitFromOrganDetailID.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsExitFromOrganDetailInsert] (
	@GAssetsExitFromOrganID uniqueidentifier,
	@GChattelsID uniqueidentifier,
	@AssetsExitPrice decimal(18,2)
)
AS
SET NOCOUNT ON
DECLARE @GAssetsExitFromOrganDetailID uniqueidentifier
SET @GAssetsExitFromOrganDetailID = NEWID()
INSERT INTO [AssetsExitFromOrganDetail] (
	[GAssetsExitFromOrganDetailID],
	[GAssetsExitFromOrganID],
	[AssetsExitPrice],
	[GChattelsID]
) VALUES (
	@GAssetsExitFromOrganDetailID,
	@GAssetsExitFromOrganID,
	@AssetsExitPrice,
	@GChattelsID
)
SELECT @GAssetsExitFromOrganDetailID AS GAssetsExitFromOrganDetailID";
ExecuteCommand(query);
// AssetsExitFromOrganDetail.* returns every line column, followed by asset, goods and kind names.
// The inner joins omit lines whose asset, kind or goods row is missing.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsExitFromOrganDetailSelect] (
	@GAssetsExitFromOrganDetailID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.AssetsExitFromOrganDetail.*, dbo.ChattelsInfo.ChattelsName, dbo.ChattelsInfo.PlaqueNo, dbo.ChattelsInfo.ChattelsNo, dbo.tblKala.KalaName, dbo.ChattelsKind.ChattelsKindName
FROM   dbo.AssetsExitFromOrganDetail INNER JOIN
       dbo.ChattelsInfo ON dbo.AssetsExitFromOrganDetail.GChattelsID = dbo.ChattelsInfo.GChattelsID INNER JOIN
       dbo.ChattelsKind ON dbo.ChattelsInfo.GChattelsKindID = dbo.ChattelsKind.GChattelsKindID INNER JOIN
       dbo.tblKala ON dbo.ChattelsInfo.GKalaID = dbo.tblKala.GKalaID
WHERE
	[GAssetsExitFromOrganDetailID] = @GAssetsExitFromOrganDetailID";
ExecuteCommand(query);
query = @"ALTER PROCEDURE [dbo].[usp_AssetsExitFromOrganDetailSelectAll] AS
SET NOCOUNT ON
SELECT dbo.AssetsExitFromOrganDetail.*, dbo.ChattelsInfo.ChattelsName, dbo.ChattelsInfo.PlaqueNo, dbo.ChattelsInfo.ChattelsNo, dbo.tblKala.KalaName, dbo.ChattelsKind.ChattelsKindName
FROM   dbo.AssetsExitFromOrganDetail INNER JOIN
       dbo.ChattelsInfo ON dbo.AssetsExitFromOrganDetail.GChattelsID = dbo.ChattelsInfo.GChattelsID INNER JOIN
       dbo.ChattelsKind ON dbo.ChattelsInfo.GChattelsKindID = dbo.ChattelsKind.GChattelsKindID INNER JOIN
       dbo.tblKala ON dbo.ChattelsInfo.GKalaID = dbo.tblKala.GKalaID";
ExecuteCommand(query);
// Along with the names, returns BuyPrice, BuyDate, GReceiptAssetsID and GChattelsKindID from
// ChattelsInfo, so each disposed asset's purchase data sits next to its exit price. The outer
// joins keep every line of the header.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsExitFromOrganDetailSelectAllByAssetsExitFromOrganID]
(
	@GAssetsExitFromOrganID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.AssetsExitFromOrganDetail.*, dbo.ChattelsInfo.ChattelsName, dbo.ChattelsInfo.PlaqueNo, dbo.ChattelsInfo.ChattelsNo,
       dbo.tblKala.KalaName, dbo.ChattelsKind.ChattelsKindName, ChattelsInfo.BuyPrice, dbo.ChattelsInfo.GReceiptAssetsID,
       dbo.ChattelsInfo.GChattelsKindID, ChattelsInfo.BuyDate
FROM   dbo.tblKala RIGHT OUTER JOIN
       dbo.ChattelsInfo ON dbo.tblKala.GKalaID = dbo.ChattelsInfo.GKalaID LEFT OUTER JOIN
       dbo.ChattelsKind ON dbo.ChattelsInfo.GChattelsKindID = dbo.ChattelsKind.GChattelsKindID RIGHT OUTER JOIN
       dbo.AssetsExitFromOrganDetail ON dbo.ChattelsInfo.GChattelsID = dbo.AssetsExitFromOrganDetail.GChattelsID
WHERE     (dbo.AssetsExitFromOrganDetail.GAssetsExitFromOrganID = @GAssetsExitFromOrganID)";
ExecuteCommand(query);
// Overwrites the header key, price and asset together; a price is rounded to two places as in the
// insert.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsExitFromOrganDetailUpdate] (
	@GAssetsExitFromOrganDetailID uniqueidentifier,
	@GAssetsExitFromOrganID uniqueidentifier,
	@GChattelsID uniqueidentifier,
	@AssetsExitPrice decimal(18,2)
)
AS
SET NOCOUNT ON
UPDATE
	[AssetsExitFromOrganDetail]
SET
	[GAssetsExitFromOrganID] = @GAssetsExitFromOrganID,
	[AssetsExitPrice] = @AssetsExitPrice,
	[GChattelsID] = @GChattelsID
WHERE
	[GAssetsExitFromOrganDetailID] = @GAssetsExitFromOrganDetailID";
ExecuteCommand(query);
// None of the parameters has a default, so every one must be passed, with NULL accepted as a
// value. Two sets of account keys are stored: GAccID with GTafzilId, GTafzil5Id and GTafzil6Id,
// and a second set with the CB suffix. The select procedures turn both sets into codes and names.
// The key comes back as GAssetsExitFromOrganID.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsExitFromOrganInsert] (
	@AssetsExitFromOrganNo nvarchar(50),
	@AssetsExitFromOrganLetterNo nvarchar(50),
	@DateRegister datetime,
	@DateLetter datetime,
	@GcbID uniqueidentifier,
	@GstID uniqueidentifier,
	@GExitOfOrganizationID uniqueidentifier,
    @GSanadID uniqueidentifier,
    @GAccID uniqueidentifier,
    @GTafzilId uniqueidentifier,
    @GTafzil5Id uniqueidentifier,
    @GTafzil6Id uniqueidentifier,
    @GAccIDCB uniqueidentifier,
    @GTafzilIdCB uniqueidentifier,
    @GTafzil5IdCB uniqueidentifier,
    @GTafzil6IdCB uniqueidentifier,
    @FinancialYear int,
	@ForSale bit,
	@ExitStatusCode tinyint
)
AS
SET NOCOUNT ON
DECLARE @GAssetsExitFromOrganID uniqueidentifier
SET @GAssetsExitFromOrganID = NEWID()
INSERT INTO [AssetsExitFromOrgan] (
	[GAssetsExitFromOrganID],
	[AssetsExitFromOrganNo],
	[AssetsExitFromOrganLetterNo],
	[DateRegister],
	[DateLetter],
	[GcbID],
	[GstID],
    [GExitOfOrganizationID],
	[ForSale],
    GSanadID ,
    GAccID ,
    GTafzilId ,
    GTafzil5Id ,
    GTafzil6Id ,
    GAccIDCB ,
    GTafzilIdCB ,
    GTafzil5IdCB ,
    GTafzil6IdCB ,
    FinancialYear,
	ExitStatusCode
) VALUES (
	@GAssetsExitFromOrganID,
	@AssetsExitFromOrganNo,
	@AssetsExitFromOrganLetterNo,
	@DateRegister,
	@DateLetter,
	@GcbID,
	@GstID,
    @GExitOfOrganizationID,
	@ForSale,
    @GSanadID ,
    @GAccID ,
    @GTafzilId ,
    @GTafzil5Id ,
    @GTafzil6Id ,
    @GAccIDCB ,
    @GTafzilIdCB ,
    @GTafzil5IdCB ,
    @GTafzil6IdCB ,
    @FinancialYear,
	@ExitStatusCode
)
SELECT @GAssetsExitFromOrganID AS GAssetsExitFromOrganID";
ExecuteCommand(query);
// tblSubDetailGroup is joined six times under separate aliases, one for each stored sub-detail
// key, and tblCoding twice, one for each account key. All of these are LEFT joins, so an unset key
// gives NULL code and name columns instead of dropping the row. Only View_CenterProjects is an
// INNER join, so the header's GcbID must match the view for the header to be returned.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsExitFromOrganSelect] (
	@GAssetsExitFromOrganID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.AssetsExitFromOrgan.*,eoo.ExitOfOrganizationName, View_CenterProjects.SubDetailName AS cbName, dbo.Structures.stName
,tsdg1.SubDetailCode As TafzilCode, tsdg1.SubDetailName As TafzilName
,tsdg2.SubDetailCode As TafzilCode5, tsdg2.SubDetailName As TafzilName5
,tsdg3.SubDetailCode As TafzilCode6, tsdg3.SubDetailName As TafzilName6
,tbc.AccCode, tbc.AccName
,tsdgcb1.SubDetailCode As TafzilCodeCB, tsdgcb1.SubDetailName As TafzilNameCB
,tsdgcb2.SubDetailCode As TafzilCode5CB, tsdgcb2.SubDetailName As TafzilName5CB
,tsdgcb3.SubDetailCode As TafzilCode6CB, tsdgcb3.SubDetailName As TafzilName6CB
,tbccb.AccCode as AccCodeCB, tbccb.AccName as AccNameCB
FROM  dbo.AssetsExitFromOrgan INNER JOIN
      View_CenterProjects ON dbo.AssetsExitFromOrgan.GcbID = View_CenterProjects.GID LEFT OUTER JOIN
      dbo.Structures ON dbo.AssetsExitFromOrgan.GstID = dbo.Structures.GstID LEFT OUTER JOIN
      dbo.ExitOfOrganization eoo On eoo.GExitOfOrganizationID = dbo.AssetsExitFromOrgan.GExitOfOrganizationID LEFT OUTER JOIN
	  tblCoding tbc ON tbc.GAccID = AssetsExitFromOrgan.GAccID LEFT OUTER JOIN
	  tblSubDetailGroup tsdg1 ON tsdg1.GSubDetailID = AssetsExitFromOrgan.GTafzilId  LEFT OUTER JOIN
	  tblSubDetailGroup tsdg2 ON tsdg2.GSubDetailID = AssetsExitFromOrgan.GTafzil5Id LEFT OUTER JOIN
	  tblSubDetailGroup tsdg3 ON tsdg3.GSubDetailID = AssetsExitFromOrgan.GTafzil6Id LEFT OUTER JOIN
      tblCoding tbccb ON tbccb.GAccID = AssetsExitFromOrgan.GAccIDcb LEFT OUTER JOIN
	  tblSubDetailGroup tsdgcb1 ON tsdgcb1.GSubDetailID = AssetsExitFromOrgan.GTafzilIdcb  LEFT OUTER JOIN
	  tblSubDetailGroup tsdgcb2 ON tsdgcb2.GSubDetailID = AssetsExitFromOrgan.GTafzil5Idcb  LEFT OUTER JOIN
	  tblSubDetailGroup tsdgcb3 ON tsdgcb3.GSubDetailID = AssetsExitFromOrgan.GTafzil6Idcb
WHERE
	[GAssetsExitFromOrganID] = @GAssetsExitFromOrganID";
ExecuteCommand(query);
// Returns the same columns and uses the same joins as usp_AssetsExitFromOrganSelect for all
// headers; a header whose GcbID is absent from View_CenterProjects is not listed.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsExitFromOrganSelectAll] AS
SET NOCOUNT ON
SELECT dbo.AssetsExitFromOrgan.*,eoo.ExitOfOrganizationName, View_CenterProjects.SubDetailName AS cbName, dbo.Structures.stName
,tsdg1.SubDetailCode As TafzilCode, tsdg1.SubDetailName As TafzilName
,tsdg2.SubDetailCode As TafzilCode5, tsdg2.SubDetailName As TafzilName5
,tsdg3.SubDetailCode As TafzilCode6, tsdg3.SubDetailName As TafzilName6
,tbc.AccCode, tbc.AccName
,tsdgcb1.SubDetailCode As TafzilCodeCB, tsdgcb1.SubDetailName As TafzilNameCB
,tsdgcb2.SubDetailCode As TafzilCode5CB, tsdgcb2.SubDetailName As TafzilName5CB
,tsdgcb3.SubDetailCode As TafzilCode6CB, tsdgcb3.SubDetailName As TafzilName6CB
,tbccb.AccCode as AccCodeCB, tbccb.AccName as AccNameCB
FROM  dbo.AssetsExitFromOrgan INNER JOIN
      View_CenterProjects ON dbo.AssetsExitFromOrgan.GcbID = View_CenterProjects.GID LEFT OUTER JOIN
      dbo.Structures ON dbo.AssetsExitFromOrgan.GstID = dbo.Structures.GstID LEFT OUTER JOIN
      dbo.ExitOfOrganization eoo On eoo.GExitOfOrganizationID = dbo.AssetsExitFromOrgan.GExitOfOrganizationID LEFT OUTER JOIN
	  tblCoding tbc ON tbc.GAccID = AssetsExitFromOrgan.GAccID LEFT OUTER JOIN
	  tblSubDetailGroup tsdg1 ON tsdg1.GSubDetailID = AssetsExitFromOrgan.GTafzilId  LEFT OUTER JOIN
	  tblSubDetailGroup tsdg2 ON tsdg2.GSubDetailID = AssetsExitFromOrgan.GTafzil5Id LEFT OUTER JOIN
	  tblSubDetailGroup tsdg3 ON tsdg3.GSubDetailID = AssetsExitFromOrgan.GTafzil6Id LEFT OUTER JOIN
      tblCoding tbccb ON tbccb.GAccID = AssetsExitFromOrgan.GAccIDcb LEFT OUTER JOIN
	  tblSubDetailGroup tsdgcb1 ON tsdgcb1.GSubDetailID = AssetsExitFromOrgan.GTafzilIdcb  LEFT OUTER JOIN
	  tblSubDetailGroup tsdgcb2 ON tsdgcb2.GSubDetailID = AssetsExitFromOrgan.GTafzil5Idcb  LEFT OUTER JOIN
	  tblSubDetailGroup tsdgcb3 ON tsdgcb3.GSubDetailID = AssetsExitFromOrgan.GTafzil6Idcb";
ExecuteCommand(query);
// Overwrites every stored column, the account and sub-detail keys included, so a caller must send
// back the current values of fields it is not changing. ExitStatusCode is tinyint, so only 0 to
// 255 can be held.
query = @"ALTER PROCEDURE [dbo].[usp_AssetsExitFromOrganUpdate] (
	@GAssetsExitFromOrganID uniqueidentifier,
	@AssetsExitFromOrganNo nvarchar(50),
	@AssetsExitFromOrganLetterNo nvarchar(50),
	@DateRegister datetime,
	@DateLetter datetime,
	@GcbID uniqueidentifier,
	@GstID uniqueidentifier,
    @GExitOfOrganizationID uniqueidentifier,
    @GSanadID uniqueidentifier,
    @GAccID uniqueidentifier,
    @GTafzilId uniqueidentifier,
    @GTafzil5Id uniqueidentifier,
    @GTafzil6Id uniqueidentifier,
    @GAccIDCB uniqueidentifier,
    @GTafzilIdCB uniqueidentifier,
    @GTafzil5IdCB uniqueidentifier,
    @GTafzil6IdCB uniqueidentifier,
    @FinancialYear int,
	@ForSale bit,
	@ExitStatusCode tinyint
)
AS
SET NOCOUNT ON
UPDATE
	[AssetsExitFromOrgan]
SET
	[AssetsExitFromOrganNo] = @AssetsExitFromOrganNo,
	[AssetsExitFromOrganLetterNo] = @AssetsExitFromOrganLetterNo,
	[DateRegister] = @DateRegister,
	[DateLetter] = @DateLetter,
	[GcbID] = @GcbID,
	[GstID] = @GstID,
    [ForSale] = @ForSale,
    GSanadID   = @GSanadID ,
    GAccID   = @GAccID ,
    GTafzilId   = @GTafzilId ,
    GTafzil5Id   = @GTafzil5Id ,
    GTafzil6Id   = @GTafzil6Id ,
    GAccIDCB   = @GAccIDCB ,
    GTafzilIdCB   = @GTafzilIdCB ,
    GTafzil5IdCB   = @GTafzil5IdCB ,
    GTafzil6IdCB   = @GTafzil6IdCB ,
    FinancialYear   = @FinancialYear ,
	[GExitOfOrganizationID] = @GExitOfOrganizationID,
	ExitStatusCode = @ExitStatusCode
WHERE
	[GAssetsExitFromOrganID] = @GAssetsExitFromOrganID";
ExecuteCommand(query);
// The ChangeFact procedures do not include SET NOCOUNT ON, so the server reports the row count of
// each statement to the caller.
query = @"ALTER PROCEDURE [dbo].[usp_ChangeFactDelete]
(
	@GChangeFactID uniqueidentifier
)
AS
DELETE FROM [ChangeFact]
WHERE
	GChangeFactID = @GChangeFactID";
ExecuteCommand(query);
// ChattelsActID stays an integer and is written as given. @SellPrice is numeric with no precision,
// which SQL Server treats as numeric(18, 0), so 99.6 is stored as 100. FactDate and OkDate are
// 10-character strings, not datetime. The new key is returned under the column name GId, after the
// insert's row count message.
query = @"ALTER PROCEDURE [dbo].[usp_ChangeFactInsert]
(
	@GChattelsID uniqueidentifier,
	@FactDate char(10),
	@GCostCenterID uniqueidentifier,
	@GStructureID uniqueidentifier,
	@ChattelsActID int,
	@OkNo char(10),
	@OkDate char(10),
	@GOkPers uniqueidentifier,
	@Description nvarchar(250),
	@SellPrice numeric
)
AS
DECLARE @GChangeFactID uniqueidentifier
SET @GChangeFactID = NEWID()
INSERT INTO [dbo].[ChangeFact]
(
	 [GChangeFactID],
	 [GChattelsID]
	,[FactDate]
	,[GCostCenterID]
	,[GStructureID]
	,[ChattelsActID]
	,[OkNo]
	,[OkDate]
	,[GOkPers]
	,[Description]
	,[SellPrice]
)
VALUES
(
	@GChangeFactID,
	@GChattelsID,
	@FactDate,
	@GCostCenterID,
	@GStructureID,
	@ChattelsActID,
	@OkNo,
	@OkDate,
	@GOkPers,
	@Description,
	@SellPrice
)
SELECT @GChangeFactID AS GId";
ExecuteCommand(query);
// Every join is INNER, so a fact whose act, structure, approving person or cost centre has no
// matching row is not returned. The person is matched through GOkPers, while the OkPers column in
// the output is the table's older column and plays no part in the join.
query = @"ALTER PROCEDURE [dbo].[usp_ChangeFactSelect]
(
	@GChangeFactID uniqueidentifier
)
AS
SELECT dbo.ChangeFact.GChangeFactID, dbo.ChangeFact.ChangeFactID, dbo.ChangeFact.GChattelsID, dbo.ChangeFact.FactDate, dbo.ChangeFact.GCostCenterID, dbo.ChangeFact.GStructureID,
       dbo.ChangeFact.ChattelsActID, dbo.ChangeFact.OkNo, dbo.ChangeFact.OkDate, dbo.ChangeFact.OkPers, dbo.ChangeFact.Description, dbo.ChangeFact.SellPrice,
       dbo.ChattelsAct.ChattelsActName, dbo.Structures.stName AS StructureName, View_CenterProjects.SubDetailName AS CostCenterName, dbo.Persons.PersonName AS OkPersName
FROM   dbo.ChangeFact INNER JOIN
       dbo.ChattelsAct ON dbo.ChangeFact.ChattelsActID = dbo.ChattelsAct.ChattelsActID INNER JOIN
       dbo.Structures ON dbo.ChangeFact.GStructureID = dbo.Structures.GstID INNER JOIN
       dbo.Persons ON dbo.ChangeFact.GOkPers = dbo.Persons.GPersonID INNER JOIN
       View_CenterProjects ON dbo.ChangeFact.GCostCenterID = View_CenterProjects.GID
WHERE
	GChangeFactID = @GChangeFactID";
ExecuteCommand(query);
// Takes @GChattelsInfoID and returns only the facts of that one asset, matched on GChattelsID,
// with the same joins as usp_ChangeFactSelect.
query = @"ALTER PROCEDURE [dbo].[usp_ChangeFactSelectAll]
(
	@GChattelsInfoID uniqueidentifier
)
AS
SELECT dbo.ChangeFact.GChangeFactID, dbo.ChangeFact.ChangeFactID, dbo.ChangeFact.GChattelsID, dbo.ChangeFact.FactDate, dbo.ChangeFact.GCostCenterID, dbo.ChangeFact.GStructureID,
       dbo.ChangeFact.ChattelsActID, dbo.ChangeFact.OkNo, dbo.ChangeFact.OkDate, dbo.ChangeFact.OkPers, dbo.ChangeFact.Description, dbo.ChangeFact.SellPrice,
       dbo.ChattelsAct.ChattelsActName, dbo.Structures.stName AS StructureName, View_CenterProjects.SubDetailName AS CostCenterName, dbo.Persons.PersonName AS OkPersName
FROM   dbo.ChangeFact INNER JOIN
       dbo.ChattelsAct ON dbo.ChangeFact.ChattelsActID = dbo.ChattelsAct.ChattelsActID INNER JOIN
       dbo.Structures ON dbo.ChangeFact.GStructureID = dbo.Structures.GstID INNER JOIN
       dbo.Persons ON dbo.ChangeFact.GOkPers = dbo.Persons.GPersonID INNER JOIN
       View_CenterProjects ON dbo.ChangeFact.GCostCenterID = View_CenterProjects.GID
WHERE
	[GChattelsID] = @GChattelsInfoID";
ExecuteCommand(query);
// Overwrites every column of the fact. Passing a GChattelsID different from the stored one moves
// the fact to another asset.
query = @"ALTER PROCEDURE [dbo].[usp_ChangeFactUpdate]
(
	@GChangeFactID uniqueidentifier,
	@GChattelsID uniqueidentifier,
	@FactDate char(10),
	@GCostCenterID uniqueidentifier,
	@GStructureID uniqueidentifier,
	@ChattelsActID int,
	@OkNo char(10),
	@OkDate char(10),
	@GOkPers uniqueidentifier,
	@Description nvarchar(250),
	@SellPrice numeric
)
AS
UPDATE [dbo].[ChangeFact] SET
	 [GChattelsID] = @GChattelsID
	,[FactDate] = @FactDate
	,[GCostCenterID] = @GCostCenterID
	,[GStructureID] = @GStructureID
	,[ChattelsActID] = @ChattelsActID
	,[OkNo] = @OkNo
	,[OkDate] = @OkDate
	,[GOkPers] = @GOkPers
	,[Description] = @Description
	,[SellPrice] = @SellPrice
WHERE
	GChangeFactID = @GChangeFactID";
ExecuteCommand(query);
// Deletes every Demolition row for one asset in one year and month, whatever GChangePayID they
// carry, so several rows can go at once. Year and month are compared as char(4) and char(2) text:
// a month stored as '05' does not match '5', so writing and deleting must use the same form.
query = @"ALTER PROCEDURE [dbo].[usp_DemolitionDeleteByData]
(
	@GChattelsID uniqueidentifier,
	@DemolYear char(4),
	@DemolMonth char(2)
)
AS
SET NOCOUNT ON
DELETE FROM [Demolition]
WHERE
	[GChattelsID] = @GChattelsID
	AND
	[DemolYear] = @DemolYear
	AND
	[DemolMonth] = @DemolMonth";
ExecuteCommand(query);
// Each row ties an asset, a year and month, and an amount to a ChangePay row through GChangePayID.
// DemolPrice is numeric(18, 0), so fractions are rounded. The key is returned as GDemolition.
query = @"ALTER PROCEDURE [dbo].[usp_DemolitionInsert] (
	@GChattelsID uniqueidentifier,
	@GChangePayID uniqueidentifier,
	@DemolYear char(4),
	@DemolMonth char(2),
	@DemolPrice numeric(18, 0)
)
AS
SET NOCOUNT ON
DECLARE @GDemolition uniqueidentifier
SET @GDemolition = NEWID()
INSERT INTO [Demolition] (
	[GDemolition],
	[GChattelsID],
	[GChangePayID],
	[DemolYear],
	[DemolMonth],
	[DemolPrice]
) VALUES (
	@GDemolition,
	@GChattelsID,
	@GChangePayID,
	@DemolYear,
	@DemolMonth,
	@DemolPrice
)
SELECT @GDemolition AS GDemolition";
ExecuteCommand(query);
// Deletes only the ChangePay row. Demolition rows that refer to it through GChangePayID are not
// touched here.
query = @"ALTER PROCEDURE [dbo].[usp_ChangePayDelete] (
	@GChangePayID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[ChangePay]
WHERE
	[GChangePayID] = @GChangePayID";
ExecuteCommand(query);
// ChangePayPrice and FixDemolPrice are numeric(15, 0): they hold at most 15 digits, so a 16-digit
// amount such as 1,000,000,000,000,000 raises an overflow error instead of being stored, and
// fractions are rounded. FixDemolYear is four characters of text.
query = @"ALTER PROCEDURE [dbo].[usp_ChangePayInsert] (
	@ChangePayName nvarchar(50),
	@GChattelsID uniqueidentifier,
	@ChangePayTypeCode tinyint,
	@ChangePayDate char(10),
	@ChangePayPrice numeric(15, 0),
	@FixDemolYear char(4),
	@FixDemolPrice numeric(15, 0),
	@OkNo char(10),
	@OkDate char(10),
	@GOkPers uniqueidentifier,
	@Description nvarchar(250)
)
AS
SET NOCOUNT ON
DECLARE @GChangePayID uniqueidentifier
SET @GChangePayID = NEWID()
INSERT INTO [ChangePay] (
	[GChangePayID],
	[ChangePayName],
	[GChattelsID],
	[ChangePayTypeCode],
	[ChangePayDate],
	[ChangePayPrice],
	[FixDemolYear],
	[FixDemolPrice],
	[OkNo],
	[OkDate],
	[GOkPers],
	[Description]
) VALUES (
	@GChangePayID,
	@ChangePayName,
	@GChattelsID,
	@ChangePayTypeCode,
	@ChangePayDate,
	@ChangePayPrice,
	@FixDemolYear,
	@FixDemolPrice,
	@OkNo,
	@OkDate,
	@GOkPers,
	@Description
)
SELECT @GChangePayID AS GChangePayID";
ExecuteCommand(query);
// INNER JOINs to ChangePayType on ChangePayTypeCode and to Persons on GOkPers mean that a row with
// an unknown type code or no matching approving person is not returned.
query = @"ALTER PROCEDURE [dbo].[usp_ChangePaySelect] (
	@GChangePayID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.ChangePay.GChangePayID, dbo.ChangePay.ChangePayName, dbo.ChangePay.GChattelsID, dbo.ChangePay.ChangePayTypeCode, dbo.ChangePay.ChangePayDate,
       dbo.ChangePay.ChangePayID, dbo.ChangePay.ChangePayPrice, dbo.ChangePay.FixDemolYear, dbo.ChangePay.FixDemolPrice, dbo.ChangePay.OkNo, dbo.ChangePay.OkDate,
       dbo.ChangePay.GOkPers, dbo.Persons.PersonName, dbo.ChangePayType.ChangePayTypeName, [Description]
FROM   dbo.ChangePay INNER JOIN
       dbo.ChangePayType ON dbo.ChangePay.ChangePayTypeCode = dbo.ChangePayType.ChangePayTypeCode INNER JOIN
       dbo.Persons ON dbo.ChangePay.GOkPers = dbo.Persons.GPersonID
WHERE
	[GChangePayID] = @GChangePayID";
ExecuteCommand(query);
// Returns all ChangePay rows of one asset, with the same joins as the single-row form. It has no
// SET NOCOUNT ON.
query = @"ALTER PROCEDURE [dbo].[usp_ChangePaySelectAll]
(
	@GChattelsInfoID uniqueidentifier
)
AS
SELECT dbo.ChangePay.GChangePayID, dbo.ChangePay.ChangePayName, dbo.ChangePay.GChattelsID, dbo.ChangePay.ChangePayTypeCode, dbo.ChangePay.ChangePayDate,
       dbo.ChangePay.ChangePayID, dbo.ChangePay.ChangePayPrice, dbo.ChangePay.FixDemolYear, dbo.ChangePay.FixDemolPrice, dbo.ChangePay.OkNo, dbo.ChangePay.OkDate,
       dbo.ChangePay.GOkPers, dbo.Persons.PersonName, dbo.ChangePayType.ChangePayTypeName, [Description]
FROM   dbo.ChangePay INNER JOIN
       dbo.ChangePayType ON dbo.ChangePay.ChangePayTypeCode = dbo.ChangePayType.ChangePayTypeCode INNER JOIN
       dbo.Persons ON dbo.ChangePay.GOkPers = dbo.Persons.GPersonID
WHERE
	GChattelsID = @GChattelsInfoID";
ExecuteCommand(query);
// Overwrites every column. GOkPers must still match a Persons row for the updated row to show up
// in the select procedures.
query = @"ALTER PROCEDURE [dbo].[usp_ChangePayUpdate] (
	@GChangePayID uniqueidentifier,
	@ChangePayName nvarchar(50),
	@GChattelsID uniqueidentifier,
	@ChangePayTypeCode tinyint,
	@ChangePayDate char(10),
	@ChangePayPrice numeric(15, 0),
	@FixDemolYear char(4),
	@FixDemolPrice numeric(15, 0),
	@OkNo char(10),
	@OkDate char(10),
	@GOkPers uniqueidentifier,
	@Description nvarchar(250)
)
AS
SET NOCOUNT ON
UPDATE
	[ChangePay]
SET
	[ChangePayName] = @ChangePayName,
	[GChattelsID] = @GChattelsID,
	[ChangePayTypeCode] = @ChangePayTypeCode,
	[ChangePayDate] = @ChangePayDate,
	[ChangePayPrice] = @ChangePayPrice,
	[FixDemolYear] = @FixDemolYear,
	[FixDemolPrice] = @FixDemolPrice,
	[OkNo] = @OkNo,
	[OkDate] = @OkDate,
	[GOkPers] = @GOkPers,
	[Description] = @Description
WHERE
	[GChangePayID] = @GChangePayID";
ExecuteCommand(query);
// Makes the old integer key columns nullable. The procedures above insert only the
// uniqueidentifier keys, so new rows leave these columns NULL, which a NOT NULL column would
// reject. ChangePay.OkPers becomes char(4) NULL rather than int, so both its type and its
// nullability change. All the statements are sent as one batch.
query = @"ALTER TABLE dbo.AssetsDivisionToKala ALTER COLUMN KalaID int NULL
ALTER TABLE dbo.AssetsDivisionToKala ALTER COLUMN AssetsDivisionID int NULL
ALTER TABLE dbo.ChattelsInfo ALTER COLUMN ChattelsKindID int NULL
ALTER TABLE dbo.ChattelsInfo ALTER COLUMN CreatTypeID int NULL
ALTER TABLE dbo.ChattelsInfo ALTER COLUMN KalaID int NULL
ALTER TABLE dbo.ChattelsInfo ALTER COLUMN cbID int NULL
ALTER TABLE dbo.ChattelsInfo ALTER COLUMN stID int NULL
ALTER TABLE dbo.ChattelsInfo ALTER COLUMN DivisionID int NULL
ALTER TABLE dbo.AssetsTransfer ALTER COLUMN cbID int NULL
ALTER TABLE dbo.AssetsTransfer ALTER COLUMN TocbID int NULL
ALTER TABLE dbo.AssetsTransfer ALTER COLUMN stID int NULL
ALTER TABLE dbo.AssetsTransfer ALTER COLUMN TostID int NULL
ALTER TABLE dbo.AssetsTransferDetail ALTER COLUMN AssetsTransferID int NULL
ALTER TABLE dbo.AssetsTransferDetail ALTER COLUMN ChattelsID int NULL
ALTER TABLE dbo.AssetsRevaluationDetail ALTER COLUMN AssetsRevaluationID int NULL
ALTER TABLE dbo.AssetsRevaluationDetail ALTER COLUMN ChattelsID int NULL
ALTER TABLE dbo.AssetsRevaluation ALTER COLUMN cbID int NULL
ALTER TABLE dbo.AssetsRevaluation ALTER COLUMN stID int NULL
ALTER TABLE dbo.AssetsSurPlus ALTER COLUMN cbID int NULL
ALTER TABLE dbo.AssetsSurPlus ALTER COLUMN stID int NULL
ALTER TABLE dbo.AssetsSurPlusDetail ALTER COLUMN AssetsSurPlusID int NULL
ALTER TABLE dbo.AssetsSurPlusDetail ALTER COLUMN ChattelsID int NULL
ALTER TABLE dbo.AssetsBasicRepair ALTER COLUMN cbID int NULL
ALTER TABLE dbo.AssetsBasicRepair ALTER COLUMN stID int NULL
ALTER TABLE dbo.AssetsBasicRepair ALTER COLUMN ChattelsID int NULL
ALTER TABLE dbo.AssetsExitFromOrganDetail ALTER COLUMN AssetsExitFromOrganID int NULL
ALTER TABLE dbo.AssetsExitFromOrganDetail ALTER COLUMN ChattelsID int NULL
ALTER TABLE dbo.AssetsExitFromOrgan ALTER COLUMN cbID int NULL
ALTER TABLE dbo.AssetsExitFromOrgan ALTER COLUMN stID int NULL
ALTER TABLE dbo.ChangeFact ALTER COLUMN ChattelsID int NULL
ALTER TABLE dbo.ChangeFact ALTER COLUMN CostCenterID int NULL
ALTER TABLE dbo.ChangeFact ALTER COLUMN StructureID int NULL
ALTER TABLE dbo.ChangeFact ALTER COLUMN OkPers int NULL
ALTER TABLE dbo.Demolition ALTER COLUMN ChattelsID int NULL
ALTER TABLE dbo.Demolition ALTER COLUMN ChangePayID int NULL
ALTER TABLE dbo.ChangePay ALTER COLUMN ChattelsID int NULL
ALTER TABLE dbo.ChangePay ALTER COLUMN OkPers char(4) NULL";
ExecuteCommand(query);
 }
    }
}
