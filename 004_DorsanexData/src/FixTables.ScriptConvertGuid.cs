/*
 * Redefines the stored procedures behind the fixed-asset records (chattel kinds, division-to-item
 * links, organisation exits, creation types, transfers, revaluations, surpluses, basic repairs,
 * disposals, change facts, depreciation and change payments) so that each one keys, joins and
 * filters on uniqueidentifier columns. A new GUID key is generated inside every insert with
 * NEWID() and sent back as a one-row result set. Control runs straight down one method: each
 * script string is assigned to sScript and then handed to ExecuteCommand, and nothing is read
 * back. The few ALTER TABLE ... ADD steps come before the procedures that name the added columns,
 * so those procedures compile against columns that already exist. A last batch makes the old
 * integer key columns nullable, so rows written only through the GUID procedures can be stored.
 */
using System;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;
using Dorsanex.Data;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        //---------  For Upgrading to Version 4.1.0.8
        private void Script_Convert_Guid()
        {
            // Each step below is a separate batch sent through ExecuteCommand. ALTER PROCEDURE
            // must be the only statement in its batch, so every procedure is assigned and run on
            // its own.
            string sScript;

            // Deletes by the GUID key only. Child rows that point at this kind through
            // GChattelsKindParentID are not touched here.
            sScript=@"ALTER PROCEDURE [dbo].[usp_ChattelsKindDelete] (
	@GChattelsKindID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[ChattelsKind]
WHERE
	[GChattelsKindID] = @GChattelsKindID";
            // ALTER PROCEDURE replaces an existing definition and never creates one, so
            // usp_ChattelsKindDelete, and every other procedure altered below, must already exist
            // in the target database. Whatever ExecuteCommand returns is not used here.
            ExecuteCommand(sScript);
            #region Update Dll Och03 - 09 - 03 (sp 1387/12/12)
            // The key is generated here with NEWID() rather than by the caller. It is returned as
            // a one-row result set named GChattelsKindID, which callers read back as the new id.
            sScript=@"ALTER PROCEDURE [dbo].[usp_ChattelsKindInsert] (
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
            // With NOCOUNT ON the INSERT sends no rows-affected message, so the only output the
            // caller gets is the one-row SELECT carrying the new key. A NULL
            // @GChattelsKindParentID is stored as given, which yields a top-level kind.
            ExecuteCommand(sScript);
            #endregion
            // Returns zero or one row per GUID. Because of SELECT *, the column set follows
            // whatever columns ChattelsKind has at run time, including any added later.
            sScript=@"ALTER PROCEDURE [dbo].[usp_ChattelsKindSelect] (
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
            // A GUID that matches no row gives an empty result set rather than an error, so
            // callers must check for zero rows before reading columns.
            ExecuteCommand(sScript);
            // There is no WHERE and no ORDER BY, so every ChattelsKind row comes back in whatever
            // order the server picks. Any tree or sorted view has to be built by the caller from
            // GChattelsKindParentID.
            sScript=@"ALTER PROCEDURE [dbo].[usp_ChattelsKindSelectAll] AS
SET NOCOUNT ON
SELECT
	*
FROM
	[ChattelsKind]";
            // The list procedure takes no parameters, so its header goes straight from the name to
            // AS without a parameter list.
            ExecuteCommand(sScript);
            // Every column is overwritten, so callers must pass the current values of fields they
            // do not mean to change. A null @GChattelsKindParentID clears the parent.
            sScript=@"ALTER PROCEDURE [dbo].[usp_ChattelsKindUpdate] (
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
            // If @GChattelsKindID matches no row, the UPDATE changes nothing and raises no error.
            // Because NOCOUNT is ON, the caller also gets no row count that would show this.
            ExecuteCommand(sScript);
            // Removes one link row by its own GUID and leaves the division and the tblKala item as
            // they are. The ByAssetsDivisionID variant below clears all links of a division at
            // once instead.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsDivisionToKalaDelete] (
	@GAssetsDivisionToKalaID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsDivisionToKala]
WHERE
	[GAssetsDivisionToKalaID] = @GAssetsDivisionToKalaID";
            ExecuteCommand(sScript);
            // Removes every link row of one division in a single call. Use it before re-inserting
            // a division's item list so no stale links remain.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsDivisionToKalaDeleteByAssetsDivisionID] (
	@GAssetsDivisionID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsDivisionToKala]
WHERE
	[GAssetsDivisionID] = @GAssetsDivisionID";
            // A division with no links simply deletes zero rows. With ANSI_NULLS ON, a NULL
            // argument matches no row, because = NULL is never true, so nothing is deleted.
            ExecuteCommand(sScript);
            // Only the GUID columns are written. The old integer KalaID and AssetsDivisionID are
            // left null, which works only because the column changes further down make those
            // columns nullable.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsDivisionToKalaInsert] (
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
            // The procedure does not look for an existing pair before it inserts, so calling it
            // twice with the same item and division stores two link rows with different GUID keys.
            ExecuteCommand(sScript);
            // Returns the bare link row, including any legacy integer columns. Unlike the
            // ByAssetsDivisionID variants it does not join tblKala, so no item number or name
            // comes back.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsDivisionToKalaSelect] (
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
            ExecuteCommand(sScript);
            // Lists every link of every division with no join and no filter. Item details such as
            // KalaName are only available from the two ByAssetsDivisionID procedures.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsDivisionToKalaSelectAll] AS
SET NOCOUNT ON
SELECT *
FROM [AssetsDivisionToKala]";
            ExecuteCommand(sScript);

            // The INNER JOIN to tblKala drops any link whose GKalaID has no matching item, so the
            // row count can be lower than the number of stored links.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsDivisionToKalaSelectAllByAssetsDivisionID] (
	@GAssetsDivisionID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.AssetsDivisionToKala.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo
FROM   dbo.AssetsDivisionToKala INNER JOIN dbo.tblKala ON dbo.AssetsDivisionToKala.GKalaID = dbo.tblKala.GKalaID
WHERE [GAssetsDivisionID] = @GAssetsDivisionID";
            // Each row carries all link columns plus KalaNo, KalaName, vahed1 and FaniNo from the
            // matched tblKala row, so a grid can show the item without a second lookup.
            ExecuteCommand(sScript);
            // Same result as the SelectAll variant above. Both names are kept because callers use
            // either one.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsDivisionToKalaSelectByAssetsDivisionID] (
	@GAssetsDivisionID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.AssetsDivisionToKala.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo
FROM   dbo.AssetsDivisionToKala INNER JOIN dbo.tblKala ON dbo.AssetsDivisionToKala.GKalaID = dbo.tblKala.GKalaID
WHERE [GAssetsDivisionID] = @GAssetsDivisionID";
            // The two ByAssetsDivisionID bodies are separate copies. A change to the columns or
            // the join in one has to be repeated in the other to keep their results the same.
            ExecuteCommand(sScript);
            // This is an existence probe. It returns a single row holding 1 when the division has
            // at least one linked item, and no rows otherwise. Callers should test the row count,
            // not a value.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsDivisionToKalaSelectByAssetsDivisionIDTop] (
	@GAssetsDivisionID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Top 1 1
FROM
	[AssetsDivisionToKala]
WHERE
	[GAssetsDivisionID] = @GAssetsDivisionID";
            // TOP 1 without ORDER BY is enough here because only the presence of a row matters,
            // not which row is returned.
            ExecuteCommand(sScript);

            // Both foreign GUIDs are overwritten. To move a link to another item only, pass the
            // new @GKalaID together with the current @GAssetsDivisionID, and the reverse to move
            // it to another division.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsDivisionToKalaUpdate] (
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
            // As with the other updates in this method, a key that matches nothing leaves the
            // table unchanged and gives no error.
            ExecuteCommand(sScript);
            // Only the ExitOfOrganization row itself is deleted. If the delete goes through,
            // AssetsExitFromOrgan rows that still hold this GExitOfOrganizationID stay as they
            // are, and the disposal selects below then return a NULL ExitOfOrganizationName
            // through their LEFT join.
            sScript=@"ALTER PROCEDURE [dbo].[usp_ExitOfOrganizationDelete] (
	@GExitOfOrganizationID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[ExitOfOrganization]
WHERE
	[GExitOfOrganizationID] = @GExitOfOrganizationID";
            ExecuteCommand(sScript);
            // The new GUID comes back as column GExitOfOrganizationID. A name longer than 50
            // characters does not fit the nvarchar(50) parameter.
            sScript=@"ALTER PROCEDURE [dbo].[usp_ExitOfOrganizationInsert] (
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
            ExecuteCommand(sScript);
            // Zero or one row per key. SELECT * returns every column of ExitOfOrganization, so a
            // column added to the table later shows up here without changing the procedure.
            sScript=@"ALTER PROCEDURE [dbo].[usp_ExitOfOrganizationSelect] (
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
            ExecuteCommand(sScript);
            // An unfiltered, unordered list of every ExitOfOrganization row. This is the lookup
            // that the GExitOfOrganizationID values stored on disposals point at.
            sScript=@"ALTER PROCEDURE [dbo].[usp_ExitOfOrganizationSelectAll] AS
SET NOCOUNT ON
SELECT
	*
FROM
	[ExitOfOrganization]";
            ExecuteCommand(sScript);
            // Only the name is rewritten and the GUID key stays the same. Disposals that refer to
            // this entry keep their link and show the new name the next time they are selected.
            sScript=@"ALTER PROCEDURE [dbo].[usp_ExitOfOrganizationUpdate] (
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
            ExecuteCommand(sScript);
            // The key column and the parameter are both named GCreatTypeID, without the Chattels
            // prefix the table name has, and every ChattelsCreatType procedure below uses that
            // same name.
            sScript=@"ALTER PROCEDURE [dbo].[usp_ChattelsCreatTypeDelete] (
	@GCreatTypeID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[ChattelsCreatType]
WHERE
	[GCreatTypeID] = @GCreatTypeID";
            ExecuteCommand(sScript);
            // Same insert-then-return pattern. The new key is returned as GCreatTypeID.
            sScript=@"ALTER PROCEDURE [dbo].[usp_ChattelsCreatTypeInsert] (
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
            ExecuteCommand(sScript);

            // Returns zero or one ChattelsCreatType row, with all of its columns, for the given
            // GCreatTypeID.
            sScript=@"ALTER PROCEDURE [dbo].[usp_ChattelsCreatTypeSelect] (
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
            ExecuteCommand(sScript);
            // Lists every creation type with no filter or order, as the other SelectAll lookups in
            // this method do.
            sScript=@"ALTER PROCEDURE [dbo].[usp_ChattelsCreatTypeSelectAll] AS
SET NOCOUNT ON
SELECT
	*
FROM
	[ChattelsCreatType]";
            ExecuteCommand(sScript);
            // Rewrites CreatTypeName only. The GCreatTypeID key is used to find the row and is
            // never changed.
            sScript=@"ALTER PROCEDURE [dbo].[usp_ChattelsCreatTypeUpdate] (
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
                ExecuteCommand(sScript);
                // Deletes only the transfer header. Its detail rows are removed separately through
                // usp_AssetsTransferDetailDeleteByAssetsTransferID, so callers must run both.
                sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsTransferDelete] (
	@GAssetsTransferID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsTransfer]
WHERE
	[GAssetsTransferID] = @GAssetsTransferID";
            ExecuteCommand(sScript);
            // Deletes a single transfer line by the line's own GUID. The header and the other
            // lines of the same transfer are left in place.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsTransferDetailDelete] (
	@GAssetsTransferDetailID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsTransferDetail]
WHERE
	[GAssetsTransferDetailID] = @GAssetsTransferDetailID";
            ExecuteCommand(sScript);
            // Clears all lines of one transfer. It runs as a call separate from the header delete,
            // so nothing in these scripts wraps the two in one transaction.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsTransferDetailDeleteByAssetsTransferID] (
	@GAssetsTransferID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsTransferDetail]
WHERE
	[GAssetsTransferID] = @GAssetsTransferID";
            ExecuteCommand(sScript);
            // A transfer line stores the plaque number as given. Nothing here checks it against
            // the chattel's own PlaqueNo.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsTransferDetailInsert] (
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
            // The new line key comes back as GAssetsTransferDetailID. @PlaqueNo is nvarchar(50),
            // the same width as the other code and number fields in this method.
            ExecuteCommand(sScript);

            // The three INNER JOINs drop the line if its chattel, the chattel's kind or its item
            // is missing. In that case no row is returned even though the line exists.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsTransferDetailSelect] (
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
            // Both the GUID key and the integer AssetsTransferDetailID are selected, so the row
            // carries its old numeric id alongside the new key.
            ExecuteCommand(sScript);

            // This uses the same columns and INNER JOIN chain as usp_AssetsTransferDetailSelect
            // but with no filter. It lists lines of every transfer, and drops any line whose
            // chattel, kind or item is missing.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsTransferDetailSelectAll] AS
SET NOCOUNT ON
SELECT  dbo.AssetsTransferDetail.GAssetsTransferID, dbo.AssetsTransferDetail.GChattelsID, dbo.AssetsTransferDetail.PlaqueNo, dbo.AssetsTransferDetail.GAssetsTransferDetailID,
		dbo.ChattelsInfo.ChattelsName, dbo.ChattelsInfo.ChattelsNo, dbo.ChattelsKind.ChattelsKindName, dbo.tblKala.KalaName, dbo.AssetsTransferDetail.AssetsTransferDetailID
FROM    dbo.AssetsTransferDetail INNER JOIN
        dbo.ChattelsInfo ON dbo.AssetsTransferDetail.GChattelsID = dbo.ChattelsInfo.GChattelsID INNER JOIN
        dbo.ChattelsKind ON dbo.ChattelsInfo.GChattelsKindID = dbo.ChattelsKind.GChattelsKindID INNER JOIN
        dbo.tblKala ON dbo.ChattelsInfo.GKalaID = dbo.tblKala.GKalaID";
            ExecuteCommand(sScript);

            // The RIGHT OUTER JOIN toward AssetsTransferDetail keeps every line of the transfer,
            // even when the chattel, kind or item cannot be found. Missing lookups come back as
            // NULL names, so a list screen shows all lines.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsTransferDetailSelectAllByAssetsTransferID]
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
            // The column order differs from the two procedures above, with KalaName in fourth
            // place. Code that reads these results by position rather than by column name sees a
            // different layout for each procedure.
            ExecuteCommand(sScript);

            // All three fields are overwritten. Passing a different @GAssetsTransferID moves the
            // line under that transfer.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsTransferDetailUpdate] (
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
            ExecuteCommand(sScript);
            #region CR-951---------------------
            // Two optional sub-detail GUID columns are added before the procedures that read and
            // write them are altered, so those procedures find the columns in place.
            sScript=@"ALTER TABLE dbo.AssetsTransfer ADD
	GSubDetailID5 uniqueidentifier NULL,
	GSubDetailID6 uniqueidentifier NULL";
            // Both columns are added by one statement. If either one already exists, SQL Server
            // rejects the whole statement, so this step expects an AssetsTransfer table that has
            // neither.
            ExecuteCommand(sScript);
            // @GSubDetailID5 and @GSubDetailID6 default to NULL. Callers that pass only the
            // earlier nine parameters keep working and leave both columns empty.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsTransferInsert]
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
            // The two defaults sit at the end of the list. A positional call with nine arguments
            // fills the original parameters and leaves GSubDetailID5 and GSubDetailID6 NULL.
            ExecuteCommand(sScript);

            // GcbID and GTocbID are joined with INNER JOIN to View_CenterProjects, so a transfer
            // whose source or target centre is missing from that view is not returned. Sub-details
            // and structures are LEFT joins and may come back NULL.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsTransferSelect]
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
            // View_CenterProjects is joined twice, once without an alias for the source centre
            // (cbName) and once as CenterProjects for the target (TocbName). In the same way,
            // Structures and Structures_1 give stName and TostName.
            ExecuteCommand(sScript);

            // Same joins and columns as the single-row select but without a WHERE clause.
            // Transfers whose source or target centre is missing from View_CenterProjects are
            // therefore left out of the list as well.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsTransferSelectAll] AS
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
            ExecuteCommand(sScript);
            // Omitting @GSubDetailID5 or @GSubDetailID6 does not keep the stored value. The
            // default NULL is written over it.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsTransferUpdate] (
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
            // Every column apart from the key is rewritten, so a caller editing one field must
            // pass back the current values of all the others, including both sub-detail GUIDs.
            ExecuteCommand(sScript);

            #endregion
            // Deletes only the revaluation header. Its details are removed separately by
            // usp_AssetsRevaluationDetailDeleteByAssetsRevaluationID.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsRevaluationDelete] (
	@GAssetsRevaluationID Uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsRevaluation]
WHERE
	[GAssetsRevaluationID] = @GAssetsRevaluationID";
            ExecuteCommand(sScript);

            // Removes one revaluation line by its own GUID. The header and the chattel's stored
            // BuyPrice are not touched.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsRevaluationDetailDelete] (
	@GAssetsRevaluationDetailID Uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsRevaluationDetail]
WHERE
	[GAssetsRevaluationDetailID] = @GAssetsRevaluationDetailID";
            ExecuteCommand(sScript);

            // Clears every line of one revaluation. Run it together with
            // usp_AssetsRevaluationDelete to remove the whole revaluation.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsRevaluationDetailDeleteByAssetsRevaluationID] (
	@GAssetsRevaluationID Uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsRevaluationDetail]
WHERE
	[GAssetsRevaluationID] = @GAssetsRevaluationID";
            ExecuteCommand(sScript);

            // BuyPrice is numeric(18, 0), so fractions are rounded to whole units. For example,
            // 1250.6 is stored as 1251.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsRevaluationDetailInsert] (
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
            // The new line key comes back under its own name, GAssetsRevaluationDetailID, even
            // though the header insert further down returns its key under a different name.
            ExecuteCommand(sScript);

            // This selects GChattelsID together with the other GUID keys, as the SelectAll below does.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsRevaluationDetailSelect] (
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
            // Because of the three INNER JOINs, a line whose chattel, kind or item cannot be found
            // returns no row, although the line itself still exists.
            ExecuteCommand(sScript);

            // Unfiltered list of every revaluation line across all headers, with the same INNER
            // JOIN chain as the single-row select, so orphaned lines are dropped.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsRevaluationDetailSelectAll] AS
SET NOCOUNT ON
SELECT dbo.AssetsRevaluationDetail.GAssetsRevaluationDetailID, dbo.AssetsRevaluationDetail.GAssetsRevaluationID, dbo.AssetsRevaluationDetail.GChattelsID,
       dbo.AssetsRevaluationDetail.BuyPrice, dbo.ChattelsInfo.ChattelsName, dbo.ChattelsInfo.PlaqueNo, dbo.ChattelsKind.ChattelsKindName, dbo.tblKala.KalaName,
       dbo.AssetsRevaluationDetail.AssetsRevaluationDetailID, dbo.ChattelsInfo.ChattelsNo
FROM   dbo.AssetsRevaluationDetail INNER JOIN
       dbo.ChattelsInfo ON dbo.AssetsRevaluationDetail.GChattelsID = dbo.ChattelsInfo.GChattelsID INNER JOIN
       dbo.ChattelsKind ON dbo.ChattelsInfo.GChattelsKindID = dbo.ChattelsKind.GChattelsKindID INNER JOIN
       dbo.tblKala ON dbo.ChattelsInfo.GKalaID = dbo.tblKala.GKalaID";
            ExecuteCommand(sScript);

            // The RIGHT OUTER JOIN keeps every detail of the revaluation. BuyPriceBase is the
            // chattel's BuyPrice from ChattelsInfo, shown next to the detail's new BuyPrice so the
            // two can be compared. It is NULL when the chattel is missing.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsRevaluationDetailSelectAllByAssetsRevaluationID]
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
            // The WHERE tests a column of AssetsRevaluationDetail, which is the preserved side of
            // the last RIGHT join. Filtering there keeps the outer joins from acting as inner
            // joins, so lines with a missing chattel still appear.
            ExecuteCommand(sScript);

            // Rewrites the header link, the chattel and BuyPrice together. BuyPrice goes through
            // the same numeric(18, 0) rounding as in the insert.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsRevaluationDetailUpdate] (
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
            ExecuteCommand(sScript);

            // The new GUID is returned under the column name AssetsRevaluationID, not
            // GAssetsRevaluationID. Callers read it by that name.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsRevaluationInsert] (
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
            // The table and the insert parameters use DateRegister, not Date as the transfer
            // header does, so code shared between the two headers cannot use one field name for
            // both.
            ExecuteCommand(sScript);
            // The INNER JOIN on GcbID hides revaluations whose centre is not in
            // View_CenterProjects. The structure is optional and stName may be NULL.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsRevaluationSelect] (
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
            // At most one row comes back. It carries both the GUID key and the integer
            // AssetsRevaluationID column, which has a different value from the result column the
            // insert returns under the same name.
            ExecuteCommand(sScript);

            // Same columns and joins without a filter. A revaluation whose centre is not in
            // View_CenterProjects is missing from the full list as well.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsRevaluationSelectAll] AS
SET NOCOUNT ON
SELECT dbo.AssetsRevaluation.GAssetsRevaluationID, dbo.AssetsRevaluation.AssetsRevaluationNo, dbo.AssetsRevaluation.AssetsRevaluationLetterNo,
       dbo.AssetsRevaluation.DateRegister, dbo.AssetsRevaluation.DateLetter, dbo.AssetsRevaluation.GcbID, dbo.AssetsRevaluation.GstID, View_CenterProjects.SubDetailName AS cbName,
       dbo.AssetsRevaluation.AssetsRevaluationID, dbo.Structures.stName
FROM   dbo.AssetsRevaluation INNER JOIN
       View_CenterProjects ON dbo.AssetsRevaluation.GcbID = View_CenterProjects.GID LEFT OUTER JOIN
       dbo.Structures ON dbo.AssetsRevaluation.GstID = dbo.Structures.GstID";
            ExecuteCommand(sScript);
            // Rewrites all six fields. Passing NULL for @GstID clears the structure, and the
            // selects then return a NULL stName for it.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsRevaluationUpdate] (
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
            ExecuteCommand(sScript);
            // Deletes only the surplus header. Details go through
            // usp_AssetsSurPlusDetailDeleteByAssetsSurPlusID.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsSurPlusDelete] (
	@GAssetsSurPlusID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsSurPlus]
WHERE
	[GAssetsSurPlusID] = @GAssetsSurPlusID";
            ExecuteCommand(sScript);
            // Removes one surplus line by its own GUID and leaves the header and the other lines
            // in place.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsSurPlusDetailDelete] (
	@GAssetsSurPlusDetailID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsSurPlusDetail]
WHERE
	[GAssetsSurPlusDetailID] = @GAssetsSurPlusDetailID";
            ExecuteCommand(sScript);

            // Clears all lines of one surplus header. It is the companion to
            // usp_AssetsSurPlusDelete, which removes only the header.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsSurPlusDetailDeleteByAssetsSurPlusID] (
	@GAssetsSurPlusID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsSurPlusDetail]
WHERE
	[GAssetsSurPlusID] = @GAssetsSurPlusID";
            ExecuteCommand(sScript);

            // A surplus line holds only the chattel reference. No price is stored at this level.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsSurPlusDetailInsert] (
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
            ExecuteCommand(sScript);

            // Three INNER JOINs, so a surplus line shows up only when its chattel, the chattel's
            // kind and its tblKala item all exist.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsSurPlusDetailSelect] (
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
            ExecuteCommand(sScript);

            // Lists every surplus line with the same INNER joins, so the count can be lower than
            // the number of stored lines.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsSurPlusDetailSelectAll] AS
SET NOCOUNT ON
SELECT dbo.AssetsSurPlusDetail.GAssetsSurPlusDetailID, dbo.AssetsSurPlusDetail.GAssetsSurPlusID, dbo.AssetsSurPlusDetail.GChattelsID, dbo.ChattelsInfo.ChattelsName,
       dbo.AssetsSurPlusDetail.AssetsSurPlusDetailID, dbo.ChattelsInfo.PlaqueNo, dbo.ChattelsKind.ChattelsKindName, dbo.tblKala.KalaName, dbo.ChattelsInfo.ChattelsNo
FROM   dbo.AssetsSurPlusDetail INNER JOIN
      dbo.ChattelsInfo ON dbo.AssetsSurPlusDetail.GChattelsID = dbo.ChattelsInfo.GChattelsID INNER JOIN
      dbo.ChattelsKind ON dbo.ChattelsInfo.GChattelsKindID = dbo.ChattelsKind.GChattelsKindID INNER JOIN
      dbo.tblKala ON dbo.ChattelsInfo.GKalaID = dbo.tblKala.GKalaID";
            ExecuteCommand(sScript);

            // The outer join order keeps every surplus line of the header, even when its chattel,
            // kind or item is missing.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsSurPlusDetailSelectAllByAssetsSurPlusID] (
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
            // The WHERE tests AssetsSurPlusDetail, the preserved table of the final RIGHT join, so
            // missing lookups come back as NULL names instead of removing the line.
            ExecuteCommand(sScript);

            // Both GUIDs are overwritten. Passing another @GAssetsSurPlusID moves the line to that
            // header.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsSurPlusDetailUpdate] (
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
            ExecuteCommand(sScript);

            // Unlike usp_AssetsRevaluationInsert, this returns the new key under the column name
            // GAssetsSurPlusID.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsSurPlusInsert] (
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
            ExecuteCommand(sScript);
            // The INNER JOIN on GcbID means a surplus header whose centre is not in
            // View_CenterProjects is not returned. The structure join is LEFT, so stName may be
            // NULL.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsSurPlusSelect] (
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
            ExecuteCommand(sScript);

            // Same columns and joins as the single-row select, with no filter and no ordering.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsSurPlusSelectAll] AS
SET NOCOUNT ON
SELECT dbo.AssetsSurPlus.GAssetsSurPlusID, dbo.AssetsSurPlus.AssetsSurPlusNo, dbo.AssetsSurPlus.AssetsSurPlusLetterNo, dbo.AssetsSurPlus.DateRegister,
       dbo.AssetsSurPlus.AssetsSurPlusID, dbo.AssetsSurPlus.DateLetter, dbo.AssetsSurPlus.GcbID, dbo.AssetsSurPlus.GstID, View_CenterProjects.SubDetailName AS cbName, dbo.Structures.stName
FROM   dbo.AssetsSurPlus INNER JOIN
       View_CenterProjects ON dbo.AssetsSurPlus.GcbID = View_CenterProjects.GID LEFT OUTER JOIN
       dbo.Structures ON dbo.AssetsSurPlus.GstID = dbo.Structures.GstID";
            ExecuteCommand(sScript);
            // Rewrites every header field. As elsewhere, a key that matches no row makes the
            // UPDATE a silent no-op.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsSurPlusUpdate] (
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
            ExecuteCommand(sScript);
            // A repair has no detail table, so this one delete removes the whole record.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsBasicRepairDelete] (
	@GAssetsBasicRepairID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsBasicRepair]
WHERE
	[GAssetsBasicRepairID] = @GAssetsBasicRepairID";
            ExecuteCommand(sScript);
                // A basic repair is a single record tied to one chattel, with no detail table.
                // Cost is numeric(18, 0), so fractions are rounded to whole units. Description is
                // limited to 50 characters.
                sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsBasicRepairInsert] (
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
            ExecuteCommand(sScript);
            // All joins here are LEFT OUTER, so a repair is returned even when its centre,
            // structure or chattel cannot be found. This differs from the other headers, which
            // need a matching centre.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsBasicRepairSelect] (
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
            // Because the joins are LEFT, the repair row is always returned when the key exists,
            // and cbName, stName or ChattelsName come back NULL for any lookup that fails.
            ExecuteCommand(sScript);

            // Lists every repair, including those with a missing centre, structure or chattel,
            // because all three joins are LEFT OUTER.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsBasicRepairSelectAll] AS
SET NOCOUNT ON
SELECT dbo.AssetsBasicRepair.GAssetsBasicRepairID, dbo.AssetsBasicRepair.AssetsBasicRepairNo, dbo.AssetsBasicRepair.AssetsBasicRepairLetterNo,
       dbo.AssetsBasicRepair.DateRegister, dbo.AssetsBasicRepair.DateLetter, dbo.AssetsBasicRepair.GcbID, dbo.AssetsBasicRepair.GstID,
       dbo.AssetsBasicRepair.GChattelsID, dbo.AssetsBasicRepair.Description, dbo.AssetsBasicRepair.Cost, View_CenterProjects.SubDetailName AS cbName,
       dbo.Structures.stName, dbo.AssetsBasicRepair.AssetsBasicRepairID, dbo.ChattelsInfo.ChattelsName
FROM   dbo.AssetsBasicRepair LEFT OUTER JOIN
       View_CenterProjects ON dbo.AssetsBasicRepair.GcbID = View_CenterProjects.GID LEFT OUTER JOIN
       dbo.Structures ON dbo.AssetsBasicRepair.GstID = dbo.Structures.GstID LEFT OUTER JOIN
       dbo.ChattelsInfo ON dbo.AssetsBasicRepair.GChattelsID = dbo.ChattelsInfo.GChattelsID";
            ExecuteCommand(sScript);
            // Every field is rewritten, including GChattelsID, so a repair can be moved to another
            // chattel. Cost goes through the same numeric(18, 0) rounding as in the insert.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsBasicRepairUpdate] (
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
            ExecuteCommand(sScript);
              // Deletes only the disposal header. Details are removed by
              // usp_AssetsExitFromOrganDetailDeleteByAssetsExitFromOrganID.
              sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsExitFromOrganDelete] (
	@GAssetsExitFromOrganID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsExitFromOrgan]
WHERE
	[GAssetsExitFromOrganID] = @GAssetsExitFromOrganID";
            ExecuteCommand(sScript);

            // Removes one disposal line by its own GUID. The header and the chattel record are
            // left unchanged.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsExitFromOrganDetailDelete] (
	@GAssetsExitFromOrganDetailID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsExitFromOrganDetail]
WHERE
	[GAssetsExitFromOrganDetailID] = @GAssetsExitFromOrganDetailID";
            ExecuteCommand(sScript);

            // Clears every line of one disposal. The header delete above must be run as a separate
            // call.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsExitFromOrganDetailDeleteByAssetsExitFromOrganID] (
	@GAssetsExitFromOrganID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[AssetsExitFromOrganDetail]
WHERE
	[GAssetsExitFromOrganID] = @GAssetsExitFromOrganID";
            ExecuteCommand(sScript);

            // These columns hold the disposal's organisation, sale flag, financial year, both
            // accounting reference sets and the voucher link. The insert, update and select
            // procedures for AssetsExitFromOrgan read and write them.
            sScript=@"ALTER TABLE dbo.AssetsExitFromOrgan ADD  GExitOfOrganizationID uniqueidentifier NULL";
            // Each new disposal column is added by its own statement and batch, unlike the
            // two-column ADD for AssetsTransfer. Every ADD expects that column to be absent.
            ExecuteCommand(sScript);
            // With no default given, existing disposal rows get NULL in ForSale, so a bit NULL
            // column holds three states: 1, 0 and not set.
            sScript=@"ALTER TABLE dbo.AssetsExitFromOrgan ADD  ForSale bit NULL";
            ExecuteCommand(sScript);
            // FinancialYear is a plain int with no range check here. Existing rows start as NULL.
            sScript=@"ALTER TABLE dbo.AssetsExitFromOrgan ADD  FinancialYear int NULL";
            ExecuteCommand(sScript);
            // GTafzilId, GTafzil5Id, GTafzil6Id and GAccID form one accounting set. The disposal
            // selects join them to tblSubDetailGroup (three times) and to tblCoding.
            sScript=@"ALTER TABLE dbo.AssetsExitFromOrgan ADD  GTafzilId uniqueidentifier NULL";
            ExecuteCommand(sScript);
            sScript=@"ALTER TABLE dbo.AssetsExitFromOrgan ADD  GTafzil5Id uniqueidentifier NULL";
            ExecuteCommand(sScript);
            sScript=@"ALTER TABLE dbo.AssetsExitFromOrgan ADD  GTafzil6Id uniqueidentifier NULL";
            ExecuteCommand(sScript);
            sScript=@"ALTER TABLE dbo.AssetsExitFromOrgan ADD  GAccID uniqueidentifier NULL";
            ExecuteCommand(sScript);
            // The CB-suffixed columns mirror the first set one for one. The selects join them
            // through separate aliases, tsdgcb1 to tsdgcb3 and tbccb.
            sScript=@"ALTER TABLE dbo.AssetsExitFromOrgan ADD  GTafzilIdCB uniqueidentifier NULL";
            ExecuteCommand(sScript);
            sScript=@"ALTER TABLE dbo.AssetsExitFromOrgan ADD  GTafzil5IdCB uniqueidentifier NULL";
            ExecuteCommand(sScript);
            sScript=@"ALTER TABLE dbo.AssetsExitFromOrgan ADD  GTafzil6IdCB uniqueidentifier NULL";
            ExecuteCommand(sScript);
            sScript=@"ALTER TABLE dbo.AssetsExitFromOrgan ADD  GAccIDCB uniqueidentifier NULL";
            ExecuteCommand(sScript);
            // GSanadID is not joined by either disposal select. It is returned only as part of
            // AssetsExitFromOrgan.*.
            sScript=@"ALTER TABLE dbo.AssetsExitFromOrgan ADD  GSanadID uniqueidentifier NULL";
            ExecuteCommand(sScript);
            // AssetsExitPrice is added as decimal(18,2), which matches the parameter type of the
            // detail insert and update procedures.
            sScript=@"ALTER TABLE dbo.AssetsExitFromOrganDetail ADD AssetsExitPrice Decimal(18,2) NULL";
            // Existing detail rows get NULL in AssetsExitPrice, since the column has no default.
            ExecuteCommand(sScript);
            // AssetsExitPrice is decimal(18,2), unlike the whole-number prices elsewhere. For
            // example, 1250.678 is kept as 1250.68.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsExitFromOrganDetailInsert] (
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
            // The INSERT column list puts AssetsExitPrice before GChattelsID, and VALUES follows
            // that same order, so each value still lands in its own column.
            ExecuteCommand(sScript);

            // AssetsExitFromOrganDetail.* includes AssetsExitPrice, because the column was added
            // before this ALTER runs.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsExitFromOrganDetailSelect] (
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
            ExecuteCommand(sScript);

            // Unfiltered list of all disposal lines with INNER joins, so lines with a missing
            // chattel, kind or item are dropped.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsExitFromOrganDetailSelectAll] AS
SET NOCOUNT ON
SELECT dbo.AssetsExitFromOrganDetail.*, dbo.ChattelsInfo.ChattelsName, dbo.ChattelsInfo.PlaqueNo, dbo.ChattelsInfo.ChattelsNo, dbo.tblKala.KalaName, dbo.ChattelsKind.ChattelsKindName
FROM   dbo.AssetsExitFromOrganDetail INNER JOIN
       dbo.ChattelsInfo ON dbo.AssetsExitFromOrganDetail.GChattelsID = dbo.ChattelsInfo.GChattelsID INNER JOIN
       dbo.ChattelsKind ON dbo.ChattelsInfo.GChattelsKindID = dbo.ChattelsKind.GChattelsKindID INNER JOIN
       dbo.tblKala ON dbo.ChattelsInfo.GKalaID = dbo.tblKala.GKalaID";
            ExecuteCommand(sScript);

            // Besides the line fields, this returns the chattel's BuyPrice, BuyDate,
            // GReceiptAssetsID and GChattelsKindID, so callers can work out disposal values
            // without a second query. Those columns are NULL when the chattel row is missing.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsExitFromOrganDetailSelectAllByAssetsExitFromOrganID]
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
            // The WHERE filters on the detail table, the preserved side of the last RIGHT join, so
            // every line of the disposal is kept even when its chattel cannot be found.
            ExecuteCommand(sScript);

            // Rewrites the header link, the chattel and the decimal price. AssetsExitPrice keeps
            // two decimal places here too.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsExitFromOrganDetailUpdate] (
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
            ExecuteCommand(sScript);
            // Every parameter is required; none has a default. Callers must pass all 19, using
            // NULL for unused accounting fields.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsExitFromOrganInsert] (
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
            // ExitStatusCode is written here but is not among the columns this method adds, so the
            // AssetsExitFromOrgan table must already have it.
            ExecuteCommand(sScript);
            // Each tblCoding and tblSubDetailGroup reference is a LEFT join with its own alias, so
            // any of the eight accounting lookups may be NULL without dropping the disposal. Only
            // the centre join is INNER.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsExitFromOrganSelect] (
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
            // The select starts with AssetsExitFromOrgan.*, so every stored column, including
            // GSanadID and ExitStatusCode, comes back. The looked-up codes and names then follow
            // under aliases such as TafzilCode5CB.
            ExecuteCommand(sScript);

            // Same eight accounting lookups and INNER centre join as the single-row select,
            // without a filter. A disposal whose centre is not in View_CenterProjects is missing
            // from the list.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsExitFromOrganSelectAll] AS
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
            ExecuteCommand(sScript);

            // All accounting columns are overwritten, including GSanadID. Passing NULL clears an
            // existing link.
            sScript=@"ALTER PROCEDURE [dbo].[usp_AssetsExitFromOrganUpdate] (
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
            // ExitStatusCode and ForSale are rewritten together with the accounting fields, so an
            // update that should change only the status must still pass back every other value.
            ExecuteCommand(sScript);

            // Unlike the procedures above, the ChangeFact procedures do not set NOCOUNT ON, so
            // row-count messages are sent to the client.
            sScript=@"ALTER PROCEDURE [dbo].[usp_ChangeFactDelete]
(
	@GChangeFactID uniqueidentifier
)
AS
DELETE FROM [ChangeFact]
WHERE
	GChangeFactID = @GChangeFactID";
            // Without NOCOUNT ON, the DELETE sends a rows-affected message to the client. A key
            // that matches no row reports zero affected rows rather than raising an error.
            ExecuteCommand(sScript);

            // @SellPrice is declared numeric with no precision, which SQL Server treats as
            // numeric(18,0), so fractions are rounded.
            sScript=@"ALTER PROCEDURE [dbo].[usp_ChangeFactInsert]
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
            // The new key is returned under the generic column name GId, not GChangeFactID.
            // Without NOCOUNT, the INSERT's rows-affected message also reaches the client before
            // that result set.
            ExecuteCommand(sScript);
            // All four joins are INNER, so a change fact with a missing act, structure, approver
            // or cost centre is not returned. The old OkPers column is selected, while the
            // approver name comes through GOkPers.
            sScript=@"ALTER PROCEDURE [dbo].[usp_ChangeFactSelect]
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
            // Returns zero or one row. FactDate and OkDate come back as the char(10) text they
            // were stored as, not as dates.
            ExecuteCommand(sScript);

            // Despite the name, this filters by one chattel. @GChattelsInfoID is compared against
            // GChattelsID.
            sScript=@"ALTER PROCEDURE [dbo].[usp_ChangeFactSelectAll]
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
            // Because every join is INNER, a chattel's list leaves out any change fact whose act,
            // structure, approver or cost centre lookup fails.
            ExecuteCommand(sScript);
            // FactDate and OkDate are char(10) text, not datetime, so the procedure stores
            // whatever string the caller passes and does no date check.
            sScript=@"ALTER PROCEDURE [dbo].[usp_ChangeFactUpdate]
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
            // Every field apart from the key is rewritten. Like the insert, this procedure runs
            // without NOCOUNT and sends a rows-affected message.
            ExecuteCommand(sScript);

            // Deletes every depreciation row for one chattel in one year and month. DemolYear is
            // char(4) and DemolMonth is char(2), so the month must be passed in the same text form
            // it was stored in, for example '03' rather than '3'.
            sScript=@"ALTER PROCEDURE [dbo].[usp_DemolitionDeleteByData]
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
            // A year and month with no rows deletes nothing. DemolYear has to match the stored
            // char(4) text exactly.
            ExecuteCommand(sScript);
            // The key column is named GDemolition, without an ID suffix, and the result set uses
            // the same name. DemolPrice is a whole number because it is numeric(18, 0).
            sScript=@"ALTER PROCEDURE [dbo].[usp_DemolitionInsert] (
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
            // DemolYear and DemolMonth are stored as given text. The delete procedure above finds
            // these rows only when it is passed the very same strings.
            ExecuteCommand(sScript);
            // Only the ChangePay row is deleted. Demolition rows that hold this GChangePayID are
            // not touched by this procedure.
            sScript=@"ALTER PROCEDURE [dbo].[usp_ChangePayDelete] (
	@GChangePayID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[ChangePay]
WHERE
	[GChangePayID] = @GChangePayID";
            ExecuteCommand(sScript);
            // ChangePayPrice and FixDemolPrice are numeric(15, 0), which is narrower than the
            // 18-digit prices elsewhere. Values above 15 digits do not fit.
            sScript=@"ALTER PROCEDURE [dbo].[usp_ChangePayInsert] (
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
            // ChangePayDate and FixDemolYear are char text like the other date fields in this
            // method. The new key comes back as GChangePayID.
            ExecuteCommand(sScript);

            // The INNER JOINs to ChangePayType and Persons require a valid type code and approver.
            // Without them the record is not returned.
            sScript=@"ALTER PROCEDURE [dbo].[usp_ChangePaySelect] (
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
            // Returns at most one row. PersonName and ChangePayTypeName are looked up through
            // INNER joins on GOkPers and ChangePayTypeCode.
            ExecuteCommand(sScript);

            // Filters by chattel. @GChattelsInfoID is matched against GChattelsID.
            sScript=@"ALTER PROCEDURE [dbo].[usp_ChangePaySelectAll]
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
            // Unlike the single-row select, this procedure does not set NOCOUNT ON.
            ExecuteCommand(sScript);
            // Every field apart from the key is rewritten, including both numeric(15, 0) amounts,
            // which have the same 15-digit limit as in the insert.
            sScript=@"ALTER PROCEDURE [dbo].[usp_ChangePayUpdate] (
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
            ExecuteCommand(sScript);
            // Making the old integer keys nullable lets the GUID-only procedures above insert rows
            // without supplying them. The columns are kept rather than dropped, because some
            // selects above still return them.
            sScript=@"ALTER TABLE dbo.AssetsDivisionToKala ALTER COLUMN KalaID int NULL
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
            // ALTER TABLE, unlike ALTER PROCEDURE, may share a batch with other statements, so all
            // these column changes are sent together in one batch. The integer types are kept as
            // they are and only nullability is relaxed.
            ExecuteCommand(sScript);

        }
    }
}
