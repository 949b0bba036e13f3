/*
 * Upgrades an existing SQL Server schema in place by sending fixed T-SQL text, one statement per
 * call, through ExecuteCommand. KalaGroupLenght widens the GroupKalaLenght rule table with
 * barcode, serial and naming columns, then redefines its insert, select and update procedures to
 * carry them. KalaGroup gives each KalaGroup row eight nullable account slots with three
 * sub-ledger pairs each, builds View_KalaGroupWithAcc to turn those IDs into codes and names, and
 * adds usp_KalaGroupUpdateNewCode to rewrite descendant group codes. Within each method, the
 * column changes must run before the procedures or view that name the new columns.
 */
namespace Dorsanex.Data
{
	public partial class FixTables
	{
		/// <summary>
		/// Adds the new GroupKalaLenght columns first and only then alters the procedures, because
		/// SQL Server checks column names against an existing table when a procedure is altered, so
		/// reversing the order would make each ALTER PROCEDURE fail on the missing columns.
		/// </summary>
		private void KalaGroupLenght()
		{
            // Each new column is NOT NULL, so SQL Server needs the DEFAULT to fill rows that
            // already exist; every current rule row gets BarcodeType 0 and BarcodeLenght 0.
            string str = "" +
                @"ALTER TABLE dbo.GroupKalaLenght ADD
                	BarcodeType int NOT NULL CONSTRAINT DF_GroupKalaLenght_BarcodeType DEFAULT 0,
                	BarcodeLenght int NOT NULL CONSTRAINT DF_GroupKalaLenght_BarcodeLenght DEFAULT 0";
            this.ExecuteCommand(str);

            // Existing rows get SerialStandard 0 and KalaSerialCount 7, so rules stored before
            // this upgrade read KalaSerialCount as 7, not 0.
            str = "" +
                @"ALTER TABLE dbo.GroupKalaLenght ADD
                	SerialStandard int NOT NULL CONSTRAINT DF_GroupKalaLenght_SerialStandard DEFAULT 0,
                	KalaSerialCount int NOT NULL CONSTRAINT DF_GroupKalaLenght_KalaSerialCount DEFAULT 7";
            this.ExecuteCommand(str);

            // KalaName is a bit flag, and it, KalaNameGroup and KalaName1 to KalaName5 all default
            // to 0, so existing rows start with the flag off and every slot at zero.
            str = "" +
                @"ALTER TABLE dbo.GroupKalaLenght ADD
	KalaName bit NOT NULL CONSTRAINT DF_GroupKalaLenght_KalaName DEFAULT 0,
	KalaNameGroup int NOT NULL CONSTRAINT DF_GroupKalaLenght_KalaNameGroup DEFAULT 0,
	KalaName1 int NOT NULL CONSTRAINT DF_GroupKalaLenght_KalaName1 DEFAULT 0,
	KalaName2 int NOT NULL CONSTRAINT DF_GroupKalaLenght_KalaName2 DEFAULT 0,
	KalaName3 int NOT NULL CONSTRAINT DF_GroupKalaLenght_KalaName3 DEFAULT 0,
	KalaName4 int NOT NULL CONSTRAINT DF_GroupKalaLenght_KalaName4 DEFAULT 0,
	KalaName5 int NOT NULL CONSTRAINT DF_GroupKalaLenght_KalaName5 DEFAULT 0";
            this.ExecuteCommand(str);
            // LeftKalaSerial is added in a statement of its own and defaults to 5 for existing
            // rows; the procedures below list it right after KalaSerialCount by name, whatever its
            // position in the table.
            str = "ALTER TABLE dbo.GroupKalaLenght ADD LeftKalaSerial int NOT NULL CONSTRAINT DF_GroupKalaLenght_LeftKalaSerial DEFAULT 5";
            this.ExecuteCommand(str);

            // The insert now needs all nineteen values, twelve of them new, and since no parameter
            // has a default, every caller must pass each one. The column list and the VALUES list
            // pair up by position, so a new field belongs at the same place in both. SET NOCOUNT
            // ON keeps the INSERT's row-count message out of the results, so the caller reads the
            // single row from SCOPE_IDENTITY(), the identity created in this scope, as the new Id.
            str = @"ALTER PROCEDURE [dbo].[usp_GroupKalaLenghtInsert]
(
	@GroupKala1 tinyint,
	@GroupKala2 tinyint,
	@GroupKala3 tinyint,
	@GroupKala4 tinyint,
	@GroupKala5 tinyint,
	@GroupKala6 tinyint,
	@SerialLength tinyint,
	@BarcodeType int,
	@BarcodeLenght int,
	@SerialStandard int,
	@KalaSerialCount int,
	@LeftKalaSerial int,
	@KalaName bit,
	@KalaNameGroup int,
	@KalaName1 int,
	@KalaName2 int,
	@KalaName3 int,
	@KalaName4 int,
	@KalaName5 int
)
AS
SET NOCOUNT ON
INSERT INTO [GroupKalaLenght] (
	[GroupKala1],
	[GroupKala2],
	[GroupKala3],
	[GroupKala4],
	[GroupKala5],
	[GroupKala6],
	[SerialLength],
	[BarcodeType],
	[BarcodeLenght],
	[SerialStandard],
	[KalaSerialCount],
	[LeftKalaSerial],
	[KalaName],
	[KalaNameGroup],
	[KalaName1],
	[KalaName2],
	[KalaName3],
	[KalaName4],
	[KalaName5]
) VALUES (
	@GroupKala1,
	@GroupKala2,
	@GroupKala3,
	@GroupKala4,
	@GroupKala5,
	@GroupKala6,
	@SerialLength,
	@BarcodeType,
	@BarcodeLenght,
	@SerialStandard,
	@KalaSerialCount,
	@LeftKalaSerial,
	@KalaName,
	@KalaNameGroup,
	@KalaName1,
	@KalaName2,
	@KalaName3,
	@KalaName4,
	@KalaName5
)
SELECT SCOPE_IDENTITY() AS Id";
            this.ExecuteCommand(str);

            // SELECT * returns the twelve new columns without further changes here, but a reader
            // that maps columns by ordinal finds them after the older ones, in the order the ALTER
            // TABLE statements above appended them.
            str = @"ALTER PROCEDURE [dbo].[usp_GroupKalaLenghtSelect]
(
	@Id int
)
AS
SET NOCOUNT ON
SELECT * FROM [GroupKalaLenght]
WHERE [Id] = @Id";
            this.ExecuteCommand(str);

            // Like the single-row select, this returns every column of every rule row, so the new
            // settings come back without a column list to keep in step.
            str = @"ALTER PROCEDURE [dbo].[usp_GroupKalaLenghtSelectAll] AS
SET NOCOUNT ON
SELECT * FROM [GroupKalaLenght]";
            this.ExecuteCommand(str);

            // Overwrites every column of the row with the given Id, so a caller changing one
            // setting must still pass the current values of all the others. Since no parameter has
            // a default, leaving one out makes SQL Server reject the call rather than keep the
            // stored value. An Id that matches no row updates nothing and raises no error.
            str = @"ALTER PROCEDURE [dbo].[usp_GroupKalaLenghtUpdate]
(
	@Id int,
	@GroupKala1 tinyint,
	@GroupKala2 tinyint,
	@GroupKala3 tinyint,
	@GroupKala4 tinyint,
	@GroupKala5 tinyint,
	@GroupKala6 tinyint,
	@SerialLength tinyint,
	@BarcodeType int,
	@BarcodeLenght int,
	@SerialStandard int,
	@KalaSerialCount int,
	@LeftKalaSerial int,
	@KalaName bit,
	@KalaNameGroup int,
	@KalaName1 int,
	@KalaName2 int,
	@KalaName3 int,
	@KalaName4 int,
	@KalaName5 int
)
AS
SET NOCOUNT ON
UPDATE
	[GroupKalaLenght]
SET
	[GroupKala1] = @GroupKala1,
	[GroupKala2] = @GroupKala2,
	[GroupKala3] = @GroupKala3,
	[GroupKala4] = @GroupKala4,
	[GroupKala5] = @GroupKala5,
	[GroupKala6] = @GroupKala6,
	[SerialLength] = @SerialLength,
	[BarcodeType] = @BarcodeType,
	[BarcodeLenght] = @BarcodeLenght,
	[SerialStandard] = @SerialStandard,
	[KalaSerialCount] = @KalaSerialCount,
	[LeftKalaSerial] = @LeftKalaSerial,
	[KalaName] = @KalaName,
	[KalaNameGroup] = @KalaNameGroup,
	[KalaName1] = @KalaName1,
	[KalaName2] = @KalaName2,
	[KalaName3] = @KalaName3,
	[KalaName4] = @KalaName4,
	[KalaName5] = @KalaName5
WHERE
	[Id] = @Id";
            this.ExecuteCommand(str);
        }

        /// <summary>
        /// Adds the account-link columns to KalaGroup, then builds the lookup view over them, then
        /// creates the recoding procedure; the view has to come after the columns because it names
        /// every one of them.
        /// </summary>
        private void KalaGroup()
		{
			#region KalaGroup
			// Eight account slots follow. Each is added as an AccID plus three sub-ledger pairs at
			// levels 4, 5 and 6, each pair made of a TafzilNKind int and a TafzilIDN
			// uniqueidentifier, for 56 columns in all. Every column is nullable, so existing
			// groups need no default and simply start unlinked.
			string sql1 = "" +
				"ALTER TABLE [dbo].[KalaGroup] ADD [RecivableAccID] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			// The Kind columns take no part in the view's joins; they reach its output only
			// through kg.*.
			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [RecivableTafzil4Kind] [int] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [RecivableTafzilID4] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [RecivableTafzil5Kind] [int] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [RecivableTafzilID5] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [RecivableTafzil6Kind] [int] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [RecivableTafzilID6] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [ForoshAccID] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [ForoshTafzil4Kind] [int] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [ForoshTafzilID4] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [ForoshTafzil5Kind] [int] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [ForoshTafzilID5] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [ForoshTafzil6Kind] [int] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [ForoshTafzilID6] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [DiscountAccID] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [DiscountTafzil4Kind] [int] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [DiscountTafzilID4] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [DiscountTafzil5Kind] [int] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [DiscountTafzilID5] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [DiscountTafzil6Kind] [int] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [DiscountTafzilID6] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [EzafatAccID] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [EzafatTafzil4Kind] [int] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [EzafatTafzilID4] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [EzafatTafzil5Kind] [int] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [EzafatTafzilID5] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [EzafatTafzil6Kind] [int] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [EzafatTafzilID6] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [TaxAccID] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [TaxTafzil4Kind] [int] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [TaxTafzilID4] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [TaxTafzil5Kind] [int] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [TaxTafzilID5] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [TaxTafzil6Kind] [int] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [TaxTafzilID6] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [VatAccID] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [VatTafzil4Kind] [int] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [VatTafzilID4] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [VatTafzil5Kind] [int] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [VatTafzilID5] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [VatTafzil6Kind] [int] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [VatTafzilID6] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			// The BForosh and BT slots follow the same seven-column pattern as the six slots
			// before them and are resolved by the view in the same way.
			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [BForoshAccID] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [BForoshTafzil4Kind] [int] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [BForoshTafzilID4] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [BForoshTafzil5Kind] [int] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [BForoshTafzilID5] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [BForoshTafzil6Kind] [int] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [BForoshTafzilID6] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [BTAccID] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [BTTafzil4Kind] [int] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [BTTafzilID4] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [BTTafzil5Kind] [int] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [BTTafzilID5] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [BTTafzil6Kind] [int] NULL";
			ExecuteCommand(sql1);

			sql1 = "ALTER TABLE [dbo].[KalaGroup] ADD [BTTafzilID6] [uniqueidentifier] NULL";
			ExecuteCommand(sql1);


            // The placeholder CREATE makes sure an object named View_KalaGroupWithAcc exists for
            // the ALTER below to replace; the real definition lives only in that ALTER.
            sql1 = "Create View View_KalaGroupWithAcc AS Select 1 AS Id";
            ExecuteCommand(sql1);
            // Each AccID is joined to tblCoding on GAccID and each TafzilID to tblSubDetailGroup
            // on GSubDetailID, all as LEFT OUTER JOINs, so a group with a null or unmatched ID
            // still appears, with null code and name for that slot. Because kg.* is expanded when
            // the view is altered, columns added to KalaGroup later do not appear in the view
            // until it is altered or refreshed again.
            sql1 = "" +
            @"ALTER VIEW View_KalaGroupWithAcc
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
            ExecuteCommand(sql1);
            // Rewrites the codes of the descendants of @GGroupID, not of the group itself. Each
            // code keeps the part after its first LEN(@GroupCode) characters, and @GroupCode is
            // put in front. For example, @GroupCode '12' and a child code '1105' give '12' +
            // SUBSTRING('1105', 3, 2) = '1205'. This relies on the old parent code having the same
            // length as the new one, and each descendant code must be at least as long as
            // @GroupCode; otherwise SUBSTRING gets a negative length and the update fails.
            sql1 = "" +
            "CREATE PROCEDURE [dbo].[usp_KalaGroupUpdateNewCode]\r\n" +
            "(\r\n" +
	        "	@GroupCode nvarchar(50),\r\n" +
	        "	@GGroupID uniqueidentifier\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "UPDATE [KalaGroup]\r\n" +
	        "	SET GroupCode = @GroupCode + SUBSTRING(GroupCode, LEN(@GroupCode) + 1, LEN(GroupCode) - LEN(@GroupCode))\r\n" +
            "WHERE [GParentGroupID] = @GGroupID\r\n" +
	        "	OR [GParentGroupID] IN (SELECT GGroupID FROM [KalaGroup] WHERE [GParentGroupID] = @GGroupID)\r\n" +
	        "	OR [GParentGroupID] IN (SELECT GGroupID FROM [KalaGroup] WHERE [GParentGroupID] IN (SELECT GGroupID FROM [KalaGroup] WHERE [GParentGroupID] = @GGroupID))\r\n" +
	        "	OR [GParentGroupID] IN (SELECT GGroupID FROM [KalaGroup] WHERE [GParentGroupID] IN (SELECT GGroupID FROM KalaGroup WHERE [GParentGroupID] IN (SELECT GGroupID FROM [KalaGroup] WHERE [GParentGroupID] = @GGroupID)))\r\n" +
	        "	OR [GParentGroupID] IN (SELECT GGroupID FROM [KalaGroup] WHERE [GParentGroupID] IN (SELECT GGroupID FROM KalaGroup WHERE [GParentGroupID] IN (SELECT GGroupID FROM [KalaGroup] WHERE [GParentGroupID] IN (SELECT GGroupID FROM [KalaGroup] WHERE [GParentGroupID] = @GGroupID))))";

            // The first WHERE test matches direct children, and each nested IN reaches one more
            // generation, so only descendants up to five levels below @GGroupID are recoded while
            // deeper ones keep their codes. The caller must change the parent group's own
            // GroupCode separately.
            ExecuteCommand(sql1);
			#endregion
		}
	}
}
