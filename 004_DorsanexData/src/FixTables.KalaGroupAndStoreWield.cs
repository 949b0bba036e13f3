/*
 * Applies further schema upgrade steps through ExecuteCommand, sending one SQL batch per call.
 * KalaGroup adds nullable posting-account columns to KalaGroup. It then rebuilds
 * View_KalaGroupWithAcc to show their account and sub-detail codes and names, and creates a
 * procedure that rewrites the codes of a group's descendants. StoreWield back-fills the year, adds
 * three columns, then redefines the view and the insert, update and select-all procedures that
 * name those columns. StoreWieldDetailInv drops two columns and redefines its insert and delete
 * procedures. In each method the table changes run first, because the views and procedures defined
 * after them refer to the new columns.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Sends 56 single-column ALTERs: eight roles (Recivable, Forosh, Discount, Ezafat, Tax,
        /// Vat, BForosh, BT), each with seven columns (one AccID plus three Kind and ID pairs). It
        /// then creates the placeholder view, redefines it, and creates the code-rewrite procedure.
        /// Each column has its own ExecuteCommand call, so one statement never depends on another
        /// in the same batch.
        /// </summary>
        private void KalaGroup()
        {
            // Each posting role gets an account ID and three sub-ledger slots, 4 to 6, each made
            // of a kind and an ID. All are nullable so existing rows stay valid when the columns
            // are added.
            string query = "ALTER TABLE [dbo].[KalaGroup] ADD [RecivableAccID] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [RecivableTafzil4Kind] [int] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [RecivableTafzilID4] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [RecivableTafzil5Kind] [int] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [RecivableTafzilID5] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [RecivableTafzil6Kind] [int] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [RecivableTafzilID6] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);

            // Same account-plus-three-slot layout as the Recivable block. The view below expects
            // these exact names.
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [ForoshAccID] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [ForoshTafzil4Kind] [int] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [ForoshTafzilID4] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [ForoshTafzil5Kind] [int] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [ForoshTafzilID5] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [ForoshTafzil6Kind] [int] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [ForoshTafzilID6] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            
            // Discount, Ezafat, Tax and Vat repeat the same seven-column block. Each prefix must
            // match the one the view joins on. For example, kg.DiscountAccID joins to alias CD and
            // kg.DiscountTafzilID4 joins to sdgD4, so renaming a column here means changing its
            // join and output aliases as well.
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [DiscountAccID] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [DiscountTafzil4Kind] [int] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [DiscountTafzilID4] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [DiscountTafzil5Kind] [int] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [DiscountTafzilID5] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [DiscountTafzil6Kind] [int] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [DiscountTafzilID6] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [EzafatAccID] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [EzafatTafzil4Kind] [int] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [EzafatTafzilID4] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [EzafatTafzil5Kind] [int] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [EzafatTafzilID5] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [EzafatTafzil6Kind] [int] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [EzafatTafzilID6] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [TaxAccID] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [TaxTafzil4Kind] [int] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [TaxTafzilID4] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [TaxTafzil5Kind] [int] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [TaxTafzilID5] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [TaxTafzil6Kind] [int] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [TaxTafzilID6] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [VatAccID] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [VatTafzil4Kind] [int] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [VatTafzilID4] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [VatTafzil5Kind] [int] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [VatTafzilID5] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [VatTafzil6Kind] [int] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [VatTafzilID6] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            
            // The BForosh and BT blocks follow the same layout. Their prefixes appear as BF and BT
            // aliases in the view.
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [BForoshAccID] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [BForoshTafzil4Kind] [int] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [BForoshTafzilID4] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [BForoshTafzil5Kind] [int] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [BForoshTafzilID5] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [BForoshTafzil6Kind] [int] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [BForoshTafzilID6] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [BTAccID] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [BTTafzil4Kind] [int] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [BTTafzilID4] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [BTTafzil5Kind] [int] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [BTTafzilID5] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [BTTafzil6Kind] [int] NULL";
            this.ExecuteCommand(query);
            query = "ALTER TABLE [dbo].[KalaGroup] ADD [BTTafzilID6] [uniqueidentifier] NULL";
            this.ExecuteCommand(query);
            
            // ALTER VIEW below only works on a view that already exists. This one-column CREATE
            // makes sure there is one, and the ALTER then replaces its whole definition.
            query = "Create View View_KalaGroupWithAcc AS Select 1 AS Id";
            this.ExecuteCommand(query);

            #region [View_KalaGroupWithAcc]
            // SQL Server expands kg.* when the view is defined. So this ALTER has to run after all
            // the new KalaGroup columns are added, or they will not show up in the view.
            query = @"ALTER VIEW View_KalaGroupWithAcc
As
SELECT  kg.* , CR.AccCode AS RecivableAccCode, CR.AccName AS RecivableAccName,
	CF.AccCode AS ForoshAccCode, CF.AccName AS ForoshAccName,
	CD.AccCode AS DiscountAccCode, CD.AccName AS DiscountAccName,
	CE.AccCode AS EzafatAccCode, CE.AccName AS EzafatAccName,
	TE.AccCode AS TaxAccCode, TE.AccName AS TaxAccName,
	VE.AccCode AS VatAccCode, VE.AccName AS VatAccName,
    BF.AccCode AS BForoshAccCode, BF.AccName AS BForoshAccName,
    BT.AccCode AS BTAccCode, BT.AccName AS BTAccName,
	sdgR4.SubDetailCode AS RecivableTafzilID4Code, sdgR4.SubDetailName AS RecivableTafzilID4Name,
	sdgR5.SubDetailCode AS RecivableTafzilID5Code, sdgR5.SubDetailName AS RecivableTafzilID5Name,
	sdgR6.SubDetailCode AS RecivableTafzilID6Code, sdgR6.SubDetailName AS RecivableTafzilID6Name,
	sdgF4.SubDetailCode AS ForoshTafzilID4Code, sdgF4.SubDetailName AS ForoshTafzilID4Name,
	sdgF5.SubDetailCode AS ForoshTafzilID5Code, sdgF5.SubDetailName AS ForoshTafzilID5Name,
	sdgF6.SubDetailCode AS ForoshTafzilID6Code, sdgF6.SubDetailName AS ForoshTafzilID6Name,
	sdgD4.SubDetailCode AS DiscountTafzilID4Code, sdgD4.SubDetailName AS DiscountTafzilID4Name,
	sdgD5.SubDetailCode AS DiscountTafzilID5Code, sdgD5.SubDetailName AS DiscountTafzilID5Name,
	sdgD6.SubDetailCode AS DiscountTafzilID6Code, sdgD6.SubDetailName AS DiscountTafzilID6Name,
	sdgE4.SubDetailCode AS EzafatTafzilID4Code, sdgE4.SubDetailName AS EzafatTafzilID4Name,
	sdgE5.SubDetailCode AS EzafatTafzilID5Code, sdgE5.SubDetailName AS EzafatTafzilID5Name,
	sdgE6.SubDetailCode AS EzafatTafzilID6Code, sdgE6.SubDetailName AS EzafatTafzilID6Name,
	sdgT4.SubDetailCode AS TaxTafzilID4Code, sdgT4.SubDetailName AS TaxTafzilID4Name,
	sdgT5.SubDetailCode AS TaxTafzilID5Code, sdgT5.SubDetailName AS TaxTafzilID5Name,
	sdgT6.SubDetailCode AS TaxTafzilID6Code, sdgT6.SubDetailName AS TaxTafzilID6Name,
	sdgV4.SubDetailCode AS VatTafzilID4Code, sdgV4.SubDetailName AS VatTafzilID4Name,
	sdgV5.SubDetailCode AS VatTafzilID5Code, sdgV5.SubDetailName AS VatTafzilID5Name,
	sdgV6.SubDetailCode AS VatTafzilID6Code, sdgV6.SubDetailName AS VatTafzilID6Name,
	sdgBF4.SubDetailCode AS BForoshTafzilID4Code, sdgBF4.SubDetailName AS BForoshTafzilID4Name,
	sdgBF5.SubDetailCode AS BForoshTafzilID5Code, sdgBF5.SubDetailName AS BForoshTafzilID5Name,
	sdgBF6.SubDetailCode AS BForoshTafzilID6Code, sdgBF6.SubDetailName AS BForoshTafzilID6Name,
	sdgBT4.SubDetailCode AS BTTafzilID4Code, sdgBT4.SubDetailName AS BTTafzilID4Name,
	sdgBT5.SubDetailCode AS BTTafzilID5Code, sdgBT5.SubDetailName AS BTTafzilID5Name,
	sdgBT6.SubDetailCode AS BTTafzilID6Code, sdgBT6.SubDetailName AS BTTafzilID6Name
FROM KalaGroup kg LEFT OUTER JOIN
    dbo.tblCoding AS CR ON kg.RecivableAccID = CR.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS CF ON kg.ForoshAccID = CF.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS CD ON kg.DiscountAccID = CD.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS CE ON kg.EzafatAccID = CE.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS TE ON kg.TaxAccID = TE.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS VE ON kg.VatAccID = VE.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS BF ON kg.BForoshAccID = BF.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS BT ON kg.BTAccID = BT.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgR4 ON kg.RecivableTafzilID4 = sdgR4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS sdgR5 ON kg.RecivableTafzilID5 = sdgR5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgR6 ON kg.RecivableTafzilID6 = sdgR6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgF4 ON kg.ForoshTafzilID4 = sdgF4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS sdgF5 ON kg.ForoshTafzilID5 = sdgF5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgF6 ON kg.ForoshTafzilID6 = sdgF6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgD4 ON kg.DiscountTafzilID4 = sdgD4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS sdgD5 ON kg.DiscountTafzilID5 = sdgD5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgD6 ON kg.DiscountTafzilID6 = sdgD6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgE4 ON kg.EzafatTafzilID4 = sdgE4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS sdgE5 ON kg.EzafatTafzilID5 = sdgE5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgE6 ON kg.EzafatTafzilID6 = sdgE6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgT4 ON kg.TaxTafzilID4 = sdgT4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS sdgT5 ON kg.TaxTafzilID5 = sdgT5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgT6 ON kg.TaxTafzilID6 = sdgT6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgV4 ON kg.VatTafzilID4 = sdgV4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS sdgV5 ON kg.VatTafzilID5 = sdgV5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgV6 ON kg.VatTafzilID6 = sdgV6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgBF4 ON kg.BForoshTafzilID4 = sdgBF4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS sdgBF5 ON kg.BForoshTafzilID5 = sdgBF5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgBF6 ON kg.BForoshTafzilID6 = sdgBF6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgBT4 ON kg.BTTafzilID4 = sdgBT4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS sdgBT5 ON kg.BTTafzilID5 = sdgBT5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgBT6 ON kg.BTTafzilID6 = sdgBT6.GSubDetailID ";
            // Each of the eight AccID columns joins its own tblCoding alias on GAccID. Each of the
            // 24 TafzilID columns joins its own tblSubDetailGroup alias on GSubDetailID. All 32
            // joins are LEFT OUTER, so a group with an unset or unmatched ID still appears, with
            // NULL code and name for that slot. The TafzilNKind columns are not joined and reach
            // the view only through kg.*.
            this.ExecuteCommand(query);
            #endregion

            #region [usp_KalaGroupUpdateNewCode]
            // Replaces exactly the first LEN(@GroupCode) characters of each descendant's code with
            // @GroupCode and keeps the rest. With @GroupCode = '105' and a child code '10102',
            // SUBSTRING(code, 4, 2) gives '02', so the new code is '10502'. The WHERE clause
            // reaches five levels below @GGroupID, from children down through nested IN
            // subqueries, and leaves the group @GGroupID itself unchanged. This uses CREATE, so
            // the procedure must not already exist.
            query = @"CREATE PROCEDURE [dbo].[usp_KalaGroupUpdateNewCode]
(
	@GroupCode nvarchar(50),
	@GGroupID uniqueidentifier
)
AS
SET NOCOUNT ON
UPDATE [KalaGroup]
	SET GroupCode = @GroupCode + SUBSTRING(GroupCode, LEN(@GroupCode) + 1, LEN(GroupCode) - LEN(@GroupCode))
WHERE [GParentGroupID] = @GGroupID
	OR [GParentGroupID] IN (SELECT GGroupID FROM [KalaGroup] WHERE [GParentGroupID] = @GGroupID)
	OR [GParentGroupID] IN (SELECT GGroupID FROM [KalaGroup] WHERE [GParentGroupID] IN (SELECT GGroupID FROM [KalaGroup] WHERE [GParentGroupID] = @GGroupID))
	OR [GParentGroupID] IN (SELECT GGroupID FROM [KalaGroup] WHERE [GParentGroupID] IN (SELECT GGroupID FROM KalaGroup WHERE [GParentGroupID] IN (SELECT GGroupID FROM [KalaGroup] WHERE [GParentGroupID] = @GGroupID)))
	OR [GParentGroupID] IN (SELECT GGroupID FROM [KalaGroup] WHERE [GParentGroupID] IN (SELECT GGroupID FROM KalaGroup WHERE [GParentGroupID] IN (SELECT GGroupID FROM [KalaGroup] WHERE [GParentGroupID] IN (SELECT GGroupID FROM [KalaGroup] WHERE [GParentGroupID] = @GGroupID))))";
            this.ExecuteCommand(query);
            #endregion
        }

        /// <summary>
        /// DateMDToSHD2 is a database function called in three places: the back-fill, the view and
        /// the select-all procedure. Each place takes the year as the first four characters of its
        /// result, so all three must agree on that string layout.
        /// </summary>
        private void StoreWield()
        {
            // Financialyear is filled from the first four characters of the converted DateRegister
            // string. This runs before the columns below are added and only touches the existing
            // year column.
            string query = "UPDATE dbo.StoreWield SET Financialyear = SUBSTRING(dbo.DateMDToSHD2(DateRegister), 1, 4)";
            this.ExecuteCommand(query);

            // NOT NULL with a named DEFAULT fills existing rows with 0 as the column is added.
            // Without the default the ALTER fails on a table that has rows.
            query = "ALTER TABLE dbo.StoreWield ADD SentStatusCode int NOT NULL CONSTRAINT DF_StoreWield_SentStatusCode DEFAULT 0";
            this.ExecuteCommand(query);

            // Existing counts get IsOffline = 0 through the default.
            query = "ALTER TABLE dbo.StoreWield ADD IsOffline bit NOT NULL CONSTRAINT DF_StoreWield_IsOffline DEFAULT 0";
            this.ExecuteCommand(query);

            // Nullable with no default, so existing rows get NULL here. The 200-character length
            // matches the @StoreWieldDesc parameters of the insert and update procedures below, so
            // a stored value is never cut short.
            query = "ALTER TABLE dbo.StoreWield ADD StoreWieldDesc nvarchar(200) NULL";
            this.ExecuteCommand(query);

            #region [View_StoreWield]
            // SentStatusCode and StoreWieldDesc are added to the view here, so this has to run
            // after the ALTER TABLE statements above.
            query = @"ALTER VIEW [dbo].[View_StoreWield]
AS
SELECT sw.Financialyear, dbo.DateMDToSHD2(Sw.DateRegister) AS ShamsiDateRegister, Sw.StoreWieldNo, Sw.DateRegister,
	Sw.StoreWieldNumber, Sw.GCompanyID, Sw.GStoreWieldID, Sw.GStoreWieldTypeCode, Sw.GSanadID, Sw.StoreWieldID,
	CT.CountingTypeTitle, Swt.StoreWieldTypeTitle, CT.CountingTypeCode, Swt.StoreWieldTypeCode, Sw.SentStatusCode, StoreWieldDesc
FROM dbo.StoreWield AS Sw LEFT OUTER JOIN
    dbo.StoreWieldType AS Swt ON Sw.GStoreWieldTypeCode = Swt.GStoreWieldTypeCode LEFT OUTER JOIN
    dbo.CountingType AS CT ON Sw.CountingTypeCode = CT.CountingTypeCode";
            // The view exposes SentStatusCode and StoreWieldDesc but not IsOffline.
            // ShamsiDateRegister is the same converted DateRegister string whose first four
            // characters filled Financialyear above. The LEFT OUTER JOINs keep a count whose type
            // code or counting-type code has no match, with NULL titles.
            this.ExecuteCommand(query);
            #endregion

            #region [usp_StoreWieldInsert]
            // The new trailing parameters have defaults, so callers that pass only the first nine
            // still work. SentStatusCode is always stored as 0 on insert. The new ID is returned
            // as a one-row result.
            query = @"ALTER PROCEDURE [dbo].[usp_StoreWieldInsert]
(
    @GStoreWieldID uniqueidentifier,
    @StoreWieldNo nvarchar(50),
    @DateRegister datetime,
    @StoreWieldNumber nvarchar(50),
    @GCompanyID uniqueidentifier,
    @GStoreWieldTypeCode uniqueidentifier,
    @GSanadID uniqueidentifier,
    @CountingTypeCode tinyint,
    @Financialyear int,
    @IsOffline bit = 0,
    @StoreWieldDesc nvarchar(200) = NULL
)
AS
SET NOCOUNT ON
INSERT INTO [StoreWield] (
    [GStoreWieldID],
    [StoreWieldNo],
    [DateRegister],
    [StoreWieldNumber],
    [GCompanyID],
    [GStoreWieldTypeCode],
    [GSanadID],
    [CountingTypeCode],
    [Financialyear],
    [SentStatusCode],
    [IsOffline],
    [StoreWieldDesc]
) VALUES (
    @GStoreWieldID,
    @StoreWieldNo,
    @DateRegister,
    @StoreWieldNumber,
    @GCompanyID,
    @GStoreWieldTypeCode,
    @GSanadID,
    @CountingTypeCode,
    @Financialyear,
    0,
    @IsOffline,
    @StoreWieldDesc
)
SELECT @GStoreWieldID AS GStoreWieldID";
            // Financialyear comes from the caller here, not from DateRegister as in the back-fill
            // above. Callers that pass arguments by position must put @IsOffline and
            // @StoreWieldDesc after @Financialyear, in that order.
            this.ExecuteCommand(query);
            #endregion

            #region [usp_StoreWieldUpdate]
            // Every update sets SentStatusCode back to 0. IsOffline and Financialyear are not
            // touched here and keep their inserted values. Omitting @StoreWieldDesc stores NULL
            // and clears any description.
            query = @"ALTER PROCEDURE [dbo].[usp_StoreWieldUpdate]
(
    @StoreWieldNo nvarchar(50),
    @DateRegister datetime,
    @StoreWieldNumber nvarchar(50),
    @GCompanyID uniqueidentifier,
    @GStoreWieldID uniqueidentifier,
    @GStoreWieldTypeCode uniqueidentifier,
    @GSanadID uniqueidentifier,
    @CountingTypeCode tinyint,
    @StoreWieldDesc nvarchar(200) = NULL
)
AS
SET NOCOUNT ON
UPDATE
    [StoreWield]
SET
    [StoreWieldNo] = @StoreWieldNo,
    [DateRegister] = @DateRegister,
    [StoreWieldNumber] = @StoreWieldNumber,
    [GCompanyID] = @GCompanyID,
    [GStoreWieldTypeCode] = @GStoreWieldTypeCode,
    [GSanadID] = @GSanadID,
    [CountingTypeCode] = @CountingTypeCode,
    [SentStatusCode] = 0,
    [StoreWieldDesc] = @StoreWieldDesc
WHERE
    [GStoreWieldID] = @GStoreWieldID";
            // The parameter order differs from the insert procedure: @GStoreWieldID is fifth here,
            // after @GCompanyID, so positional callers must follow this list. An unknown
            // @GStoreWieldID matches no row, so nothing changes and no error is raised.
            this.ExecuteCommand(query);
            #endregion

            #region [usp_StoreWieldSelectAll]
            // @FinancialYear = 0 returns all years. A row also matches when the year taken from
            // DateRegister equals the parameter, even if the stored Financialyear differs. The
            // inner joins return only counts with at least one detail row linked to an InvUser
            // row of @GuCode. DISTINCT removes the repeats when a count has several such rows.
            query = @"ALTER PROCEDURE [dbo].[usp_StoreWieldSelectAll]
(
    @GuCode uniqueidentifier,
    @FinancialYear int
)
AS
SET NOCOUNT ON
SELECT DISTINCT dbo.View_StoreWield.*
FROM dbo.View_StoreWield INNER JOIN dbo.StoreWieldDetailInv ON dbo.View_StoreWield.GStoreWieldID = dbo.StoreWieldDetailInv.GStoreWieldID INNER JOIN
     dbo.InvUser ON dbo.StoreWieldDetailInv.GInvID = dbo.InvUser.GInvID
WHERE (FinancialYear = @FinancialYear OR @FinancialYear = 0 OR SUBSTRING(dbo.DateMDToSHD2(DateRegister), 1, 4) = @FinancialYear)
    AND dbo.InvUser.GuCode = @GuCode
ORDER BY View_StoreWield.StoreWieldNumber DESC";
            // The year test compares a SUBSTRING result with an int parameter, so SQL Server
            // converts the string side to int before comparing. A row therefore matches when its
            // converted date starts with four digits equal to @FinancialYear. The result is
            // ordered by StoreWieldNumber, newest first by that column.
            this.ExecuteCommand(query);
            #endregion
        }

        /// <summary>
        /// Both old columns are dropped in one ALTER TABLE statement. If either column is absent,
        /// or is still referenced by a constraint or index, the statement fails and neither column
        /// is dropped.
        /// </summary>
        private void StoreWieldDetailInv()
        {
            // The detail table is linked only through the G-prefixed uniqueidentifier columns. The
            // procedures below reference GStoreWieldID and GInvID only.
            string query = "ALTER TABLE dbo.StoreWieldDetailInv DROP COLUMN InvID, StoreWieldID";
            this.ExecuteCommand(query);

            #region [usp_StoreWieldDetailInvInsert]
            // The caller supplies every value, including the key GStoreWieldDetailInvID. Unlike
            // usp_StoreWieldInsert, this procedure returns no result set. A count is linked to a
            // warehouse only through these GStoreWieldID and GInvID values, which
            // usp_StoreWieldSelectAll joins on.
            query = @"ALTER PROCEDURE [dbo].[usp_StoreWieldDetailInvInsert]
(
	@GStoreWieldDetailInvID uniqueidentifier,
	@GCompanyID uniqueidentifier,
	@GStoreWieldID uniqueidentifier,
	@GInvID uniqueidentifier
)
AS
SET NOCOUNT ON
INSERT INTO [StoreWieldDetailInv]
(
	[GStoreWieldDetailInvID],
	[GCompanyID],
	[GStoreWieldID],
	[GInvID]
) VALUES (
	@GStoreWieldDetailInvID,
	@GCompanyID,
	@GStoreWieldID,
	@GInvID
)";
            this.ExecuteCommand(query);
            #endregion

            #region [usp_StoreWieldDetailInvDeleteByGStoreWieldID]
            // Deletes all detail rows of one count. No rows match for an unknown ID, and nothing
            // fails.
            query = @"ALTER PROCEDURE [dbo].[usp_StoreWieldDetailInvDeleteByGStoreWieldID]
(
	@GStoreWieldID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM [StoreWieldDetailInv] WHERE [GStoreWieldID] = @GStoreWieldID";
            this.ExecuteCommand(query);
            #endregion
        }
    }
}
