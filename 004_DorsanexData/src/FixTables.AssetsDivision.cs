/*
 * Extends AssetsDivision with optional links to a chattels kind and a sub-detail, and rewrites its
 * stored procedures to read and write them. The two nullable columns are added first, since every
 * procedure after that refers to them. The delete, insert, select, select-all and update
 * procedures are then altered in place. A procedure that filters by chattels kind is created as a
 * placeholder and then altered. Each procedure body goes to ExecuteCommand as its own batch.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void AssetDivission()
        {
            var strSql = "";
            // Both columns are nullable, so existing rows remain valid and simply hold NULL in
            // them.
            strSql += "ALTER TABLE dbo.AssetsDivision ADD" + "\r\n";
            strSql += "	GChattelsKindID uniqueidentifier NULL," + "\r\n";
            strSql += "	GSubDetailId uniqueidentifier NULL";
            ExecuteCommand(strSql);

            //delete

            strSql = "";
            // Removes one division by its GUID; SET NOCOUNT ON keeps the row-count message from
            // being returned to the caller.
            strSql += "ALTER PROCEDURE [dbo].[usp_AssetsDivisionDelete]" + "\r\n";
            strSql += "(" + "\r\n";
            strSql += "	@GAssetsDivisionID uniqueidentifier" + "\r\n";
            strSql += ")" + "\r\n";
            strSql += "AS" + "\r\n";
            strSql += "SET NOCOUNT ON" + "\r\n";
            strSql += "DELETE FROM" + "\r\n";
            strSql += "	[AssetsDivision]" + "\r\n";
            strSql += "WHERE" + "\r\n";
            strSql += "	[GAssetsDivisionID] = @GAssetsDivisionID";
            ExecuteCommand(strSql);
            //insert
            strSql = "";
            // The key is generated here with NEWID() instead of being passed in. The closing
            // SELECT returns it as a one-row result named GAssetsDivisionID, and that is how the
            // caller learns the new ID.
            strSql += "ALTER PROCEDURE [dbo].[usp_AssetsDivisionInsert]" + "\r\n";
            strSql += "(" + "\r\n";
            strSql += "	@AssetsDivisionName nvarchar(50)," + "\r\n";
            strSql += "    @GChattelsKindID uniqueidentifier," + "\r\n";
            strSql += "	@GSubDetailId uniqueidentifier" + "\r\n";
            strSql += ")" + "\r\n";
            strSql += "AS" + "\r\n";
            strSql += "SET NOCOUNT ON" + "\r\n";
            strSql += "DECLARE @GAssetsDivisionID uniqueidentifier" + "\r\n";
            strSql += "SET @GAssetsDivisionID = NEWID()" + "\r\n";
            strSql += "INSERT INTO [AssetsDivision] (" + "\r\n";
            strSql += "	[GAssetsDivisionID]," + "\r\n";
            strSql += "	[AssetsDivisionName]," + "\r\n";
            strSql += "	[GChattelsKindID]," + "\r\n";
            strSql += "	[GSubDetailId]" + "\r\n";
            strSql += ") VALUES (" + "\r\n";
            strSql += "	@GAssetsDivisionID," + "\r\n";
            strSql += "	@AssetsDivisionName," + "\r\n";
            strSql += "	@GChattelsKindID," + "\r\n";
            strSql += "	@GSubDetailId" + "\r\n";
            strSql += ")" + "\r\n";
            strSql += "SELECT @GAssetsDivisionID AS GAssetsDivisionID";
            ExecuteCommand(strSql);
            //Select by Id
            strSql = "";
            // The left outer joins keep a division that has no kind or sub-detail, with NULL for
            // ChattelsKindName, SubDetailCode and SubDetailName; the select-all and by-kind
            // procedures below return the same column list.
            strSql += "ALTER PROCEDURE [dbo].[usp_AssetsDivisionSelect] (" + "\r\n";
            strSql += "	@GAssetsDivisionID uniqueidentifier" + "\r\n";
            strSql += ")" + "\r\n";
            strSql += "AS" + "\r\n";
            strSql += "SET NOCOUNT ON" + "\r\n";
            strSql += "SELECT Adc.AssetsDivisionID, Adc.AssetsDivisionName, Adc.GAssetsDivisionID, Adc.GCompanyID, Adc.GChattelsKindID, Adc.GSubDetailId, Ck.ChattelsKindName, Sdtl.SubDetailCode, Sdtl.SubDetailName" + "\r\n";
            strSql += "FROM   dbo.AssetsDivision AS Adc LEFT OUTER JOIN" + "\r\n";
            strSql += "       dbo.tblSubDetailGroup AS Sdtl ON Adc.GSubDetailId = Sdtl.GSubDetailID LEFT OUTER JOIN" + "\r\n";
            strSql += "       dbo.ChattelsKind AS Ck ON Adc.GChattelsKindID = Ck.GChattelsKindID" + "\r\n";
            strSql += "WHERE [GAssetsDivisionID] = @GAssetsDivisionID";
            ExecuteCommand(strSql);
            //SelectAll
            strSql = "";
            strSql += "ALTER PROCEDURE [dbo].[usp_AssetsDivisionSelectAll] AS" + "\r\n";
            strSql += "SET NOCOUNT ON" + "\r\n";
            strSql += "SELECT Adc.AssetsDivisionID, Adc.AssetsDivisionName, Adc.GAssetsDivisionID, Adc.GCompanyID, Adc.GChattelsKindID, Adc.GSubDetailId, Ck.ChattelsKindName, Sdtl.SubDetailCode, Sdtl.SubDetailName" + "\r\n";
            strSql += "FROM   dbo.AssetsDivision AS Adc LEFT OUTER JOIN" + "\r\n";
            strSql += "       dbo.tblSubDetailGroup AS Sdtl ON Adc.GSubDetailId = Sdtl.GSubDetailID LEFT OUTER JOIN" + "\r\n";
            strSql += "       dbo.ChattelsKind AS Ck ON Adc.GChattelsKindID = Ck.GChattelsKindID";
            ExecuteCommand(strSql);
            //SelectByKindId
            strSql = "";
            // Placeholder that gives the following ALTER an existing procedure; its body is
            // replaced there.
            strSql += "CREATE PROCEDURE [dbo].[usp_AssetsDivisionSelectByKindId] AS" + "\r\n";
            strSql += "SET NOCOUNT ON" + "\r\n";
            strSql += "SELECT * FROM dbo.AssetsDivision";
            ExecuteCommand(strSql);

            strSql = "";
            // Returns only divisions linked to the given kind; for a non-null kind, divisions
            // whose kind is NULL fail the equality test and are left out.
            strSql += "ALTER PROCEDURE [dbo].[usp_AssetsDivisionSelectByKindId]" + "\r\n";
            strSql += "(" + "\r\n";
            strSql += "    @GChattelsKindID uniqueidentifier" + "\r\n";
            strSql += ")" + "\r\n";
            strSql += "AS" + "\r\n";
            strSql += "SET NOCOUNT ON" + "\r\n";
            strSql += "SELECT Adc.AssetsDivisionID, Adc.AssetsDivisionName, Adc.GAssetsDivisionID, Adc.GCompanyID, Adc.GChattelsKindID, Adc.GSubDetailId, Ck.ChattelsKindName, Sdtl.SubDetailCode, Sdtl.SubDetailName" + "\r\n";
            strSql += "FROM   dbo.AssetsDivision AS Adc LEFT OUTER JOIN" + "\r\n";
            strSql += "       dbo.tblSubDetailGroup AS Sdtl ON Adc.GSubDetailId = Sdtl.GSubDetailID LEFT OUTER JOIN" + "\r\n";
            strSql += "       dbo.ChattelsKind AS Ck ON Adc.GChattelsKindID = Ck.GChattelsKindID" + "\r\n";
            strSql += "WHERE Adc.GChattelsKindID = @GChattelsKindID";
            ExecuteCommand(strSql);

            //Update
            strSql = "";
            // Overwrites name, kind and sub-detail together, so a caller must pass the current
            // values of fields it does not mean to change. A NULL for kind or sub-detail clears
            // that link.
            strSql += "ALTER PROCEDURE [dbo].[usp_AssetsDivisionUpdate]" + "\r\n";
            strSql += "(" + "\r\n";
            strSql += "	@GAssetsDivisionID uniqueidentifier," + "\r\n";
            strSql += "	@AssetsDivisionName nvarchar(50)," + "\r\n";
            strSql += "    @GChattelsKindID uniqueidentifier," + "\r\n";
            strSql += "	@GSubDetailId uniqueidentifier" + "\r\n";
            strSql += ")" + "\r\n";
            strSql += "AS" + "\r\n";
            strSql += "SET NOCOUNT ON" + "\r\n";
            strSql += "UPDATE" + "\r\n";
            strSql += "	[AssetsDivision]" + "\r\n";
            strSql += "SET" + "\r\n";
            strSql += "	[AssetsDivisionName] = @AssetsDivisionName," + "\r\n";
            strSql += "	[GChattelsKindID] = @GChattelsKindID," + "\r\n";
            strSql += "	[GSubDetailId] = @GSubDetailId" + "\r\n";
            strSql += "WHERE" + "\r\n";
            strSql += "	[GAssetsDivisionID] = @GAssetsDivisionID";

            ExecuteCommand(strSql);

        }
    }
}
