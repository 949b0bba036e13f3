/*
 * Brings the ChattelsInfo table and its dependent SQL objects up to the current schema by sending
 * a fixed sequence of T-SQL batches through ExecuteCommand. It adds the newer columns, renumbers
 * ChattelsNo when duplicates exist so a unique index can be built, and redefines
 * View_ChattelsInfo. It then redefines the insert, update, delete and select procedures so they
 * read and write the new columns. The order matters: the columns must exist before the view and
 * procedures refer to them, and ChattelsNo must be unique before the index is created.
 */
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region ChattelsInfo
        /// <summary>
        /// Runs every ChattelsInfo schema step in order, one ExecuteCommand call per batch, and
        /// returns nothing; each step's outcome is left to ExecuteCommand.
        /// </summary>
        private void ChattelsInfo()
        {
            string sqlCommand;
            
            // ALTER TABLE ADD only succeeds while the column is absent. With no NULL or NOT NULL
            // given, the column's nullability follows the session's ANSI null default settings.
            sqlCommand = "ALTER Table ChattelsInfo Add GMahalEsteghrarID uniqueidentifier";
            ExecuteCommand(sqlCommand);

            sqlCommand = "ALTER Table ChattelsInfo Add GReceiptAssetsID uniqueidentifier NULL";
            ExecuteCommand(sqlCommand);

            sqlCommand = "ALTER Table ChattelsInfo Add GBranchID uniqueidentifier NULL";
            ExecuteCommand(sqlCommand);

            // Both columns are added in one statement, so if either already exists the statement
            // fails and neither is added.
            sqlCommand = "ALTER TABLE dbo.ChattelsInfo ADD\r\n\tGSubDetailID5 uniqueidentifier NULL,\r\n\tGSubDetailID6 uniqueidentifier NULL";
            ExecuteCommand(sqlCommand);

            // GROUP BY treats all NULL ChattelsNo values as one group, so two NULLs also count as
            // a duplicate, which the unique index below would reject. When any duplicate exists,
            // every row is renumbered, not just the duplicates. ROW_NUMBER over (ChattelsNo,
            // ChattelsID) gives 1..n in the current order, and each number is left-padded to 10
            // characters. For example, row 7 becomes '0000000007' and row 12345 becomes
            // '0000012345'.
            sqlCommand = "IF EXISTS (SELECT TOP 1 1 FROM [dbo].[ChattelsInfo] GROUP BY ChattelsNo HAVING COUNT(*) > 1)\r\n" +
                        "BEGIN\r\n" +
                        "\tUPDATE ChattelsInfo SET ChattelsNo = RIGHT('0000000000' + CAST(NID AS nvarchar(10)), 10)\r\n" +
                        "\tFROM ChattelsInfo INNER JOIN (\r\n" +
                        "\t\tSELECT GChattelsID, ROW_NUMBER() OVER (ORDER BY ChattelsNo, ChattelsID) AS NID\r\n" +
                        "\t\tFROM ChattelsInfo) AS PPT ON ChattelsInfo.GChattelsID = PPT.GChattelsID\r\n" +
                        "END";
            // Must run before the index creation, because CREATE UNIQUE INDEX fails while
            // duplicate keys remain in ChattelsNo.
            ExecuteCommand(sqlCommand);

            // With IGNORE_DUP_KEY = OFF, a later insert or update that repeats a ChattelsNo raises
            // an error instead of silently dropping the row. Only one NULL ChattelsNo is allowed.
            sqlCommand = "CREATE UNIQUE NONCLUSTERED INDEX IX_ChattelsNo ON dbo.ChattelsInfo\r\n"+
                            "    (\r\n"+
                            "    ChattelsNo\r\n"+
                            "    ) WITH(STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            ExecuteCommand(sqlCommand);


            #region Creating View
            // ALTER VIEW requires the view to exist, so a minimal SELECT * definition is created
            // first to give the ALTER below something to redefine.
            sqlCommand="CREATE VIEW [dbo].[View_ChattelsInfo]\r\n"+
                        "AS\r\n"+
                        "SELECT *\r\n"+
                        "FROM  dbo.ChattelsInfo " ;
            ExecuteCommand(sqlCommand);
            // Every join is LEFT OUTER, so a chattel with a NULL or unmatched foreign key still
            // appears, with NULL lookup names. tblSubDetailGroup is joined twice, as Sdtl5 and
            // Sdtl6, to resolve GSubDetailID5 and GSubDetailID6 separately into code and name
            // pairs. The GcbID lookup goes through View_CenterProjects and is exposed as cbName.
            sqlCommand="ALTER VIEW [dbo].[View_ChattelsInfo]\r\n"+
                        "AS\r\n"+
                        "SELECT dbo.ChattelsKind.ChattelsKindName, dbo.DemolType.DemolTypeName, dbo.ChattelsCreatType.CreatTypeName, dbo.ChattelsTransferable.TransferableName, GReceiptAssetsID,\r\n" +
                        "    CI.ChattelsID, CI.GChattelsID, CI.ChattelsName, CI.PlaqueNo, CI.GChattelsKindID, CI.DemolTypeCode, CI.DemolTypeYear, CI.BuyDate, CI.BuyPrice, CI.FixDemolYear,\r\n" +
                        "\tCI.FixDemolPrice, CI.MaxPrice, CI.Bime, CI.Description, CI.GCreatTypeID, CI.GKalaID, GMahalEsteghrarID, CI.TransferableCode, CI.GarantyDate, CI.BarCode, CI.GDivisionID,\r\n" +
                        "\tCI.PayPrice, dbo.AssetsDivision.AssetsDivisionName AS DivisionName, dbo.tblKala.KalaName, CI.GcbID, CI.GstID, CI.ChattelsNo, View_CenterProjects.SubDetailName AS cbName,\r\n" +
                        "\tdbo.Structures.stName, CI.AssetsStatusCode, CI.ChattelsBuyDate, CI.ChattelsSaleDate, CI.GProjectId, CI.GBranchID, dbo.Branches.BranchCode, dbo.Branches.BranchName,\r\n" +
                        "\tProjectInfo.ProjectInfoName, CI.GSubDetailID5, CI.GSubDetailID6, Sdtl5.SubDetailCode AS SubDetailCode5, Sdtl5.SubDetailName AS SubDetailName5,\r\n" +
                        "\tSdtl6.SubDetailCode AS SubDetailCode6, Sdtl6.SubDetailName AS SubDetailName6\r\n" +
                        "FROM  dbo.ChattelsInfo AS CI LEFT OUTER JOIN\r\n" +
                        "    dbo.ChattelsTransferable ON CI.TransferableCode = dbo.ChattelsTransferable.TransferableCode LEFT OUTER JOIN\r\n" +
                        "    dbo.tblSubDetailGroup AS Sdtl5 ON CI.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN\r\n" +
                        "    dbo.tblSubDetailGroup AS Sdtl6 ON CI.GSubDetailID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN\r\n" +
                        "    dbo.ChattelsCreatType ON CI.GCreatTypeID = dbo.ChattelsCreatType.GCreatTypeID LEFT OUTER JOIN\r\n" +
                        "    dbo.DemolType ON CI.DemolTypeCode = dbo.DemolType.DemolTypeCode LEFT OUTER JOIN\r\n" +
                        "    dbo.ChattelsKind ON CI.GChattelsKindID = dbo.ChattelsKind.GChattelsKindID LEFT OUTER JOIN\r\n" +
                        "    dbo.AssetsDivision ON CI.GDivisionID = dbo.AssetsDivision.GAssetsDivisionID LEFT OUTER JOIN\r\n" +
                        "    dbo.Structures ON CI.GstID = dbo.Structures.GstID LEFT OUTER JOIN\r\n" +
                        "    View_CenterProjects ON CI.GcbID = View_CenterProjects.GID LEFT OUTER JOIN\r\n" +
                        "    dbo.tblKala ON CI.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN\r\n" +
                        "    dbo.ProjectInfo ON CI.GProjectId = dbo.ProjectInfo.GProjectInfoID LEFT OUTER JOIN\r\n" +
                        "    dbo.Branches ON dbo.Branches.GBranchID = CI.GBranchID";
            // Runs after the column additions, because the view names GBranchID, GSubDetailID5 and
            // GSubDetailID6 on ChattelsInfo.
            ExecuteCommand(sqlCommand);
            #endregion Creating View

            #region Creating Procedure
            // Deletes the single row keyed by GChattelsID; an unknown id deletes nothing and
            // raises no error.
            sqlCommand="ALTER PROCEDURE [dbo].[usp_ChattelsInfoDelete]\r\n"+
                        "(\r\n"+
                        "\t@GChattelsID uniqueidentifier\r\n"+
                        ")\r\n"+
                        "AS\r\n"+
                        "SET NOCOUNT ON\r\n"+
                        "DELETE FROM\r\n"+
                        "\t[ChattelsInfo]\r\n"+
                        "WHERE\r\n"+
                        "\t[GChattelsID] = @GChattelsID";
            ExecuteCommand(sqlCommand);

            // The procedure generates the row key itself with NEWID and returns it as a one-row
            // result column GId, so callers must read that result to learn the new id. The
            // trailing parameters have defaults ('' for the two date strings, NULL for the ids),
            // so older callers that omit them still work.
            sqlCommand = "ALTER PROCEDURE [dbo].[usp_ChattelsInfoInsert]\r\n"+
                        "    (@ChattelsName nvarchar(50),@PlaqueNo nvarchar(20),@GChattelsKindID uniqueidentifier,@DemolTypeCode tinyint,@DemolTypeYear tinyint,\r\n"+
                        "\t    @BuyDate datetime,@BuyPrice numeric(18, 0),@FixDemolYear char(4),@FixDemolPrice numeric(18, 0),@MaxPrice numeric(18, 0),\r\n"+
                        "\t    @Bime tinyint,@Description nvarchar(250),@GCreatTypeID uniqueidentifier,@GKalaID uniqueidentifier,@TransferableCode tinyint,\r\n"+
                        "\t    @GarantyDate char(10),@BarCode char(20),@GDivisionID uniqueidentifier,@PayPrice numeric(18, 0),@GcbID uniqueidentifier,\r\n"+
                        "\t    @GstID uniqueidentifier,@ChattelsNo nvarchar(10), @AssetsStatusCode tinyint, @GMahalEsteghrarID uniqueidentifier,\r\n"+
                        "\t    @ChattelsBuyDate nvarchar(10) = '',@ChattelsSaleDate nvarchar(10) = '', @GProjectId uniqueidentifier = NULL,\r\n"+
                        "        @GReceiptAssetsID uniqueidentifier = NULL, @GBranchID uniqueidentifier = NULL, @GSubDetailID5 uniqueidentifier = NULL, @GSubDetailID6 uniqueidentifier = NULL )\r\n"+
                        "AS\r\n"+
                        "DECLARE @GChattelsInfoID uniqueidentifier\r\n"+
                        "SET @GChattelsInfoID = NEWID()\r\n"+
                        "INSERT INTO [ChattelsInfo]\r\n"+
                        "(GChattelsID,ChattelsName,PlaqueNo,GChattelsKindID,DemolTypeCode,DemolTypeYear,BuyDate,BuyPrice,FixDemolYear, FixDemolPrice,MaxPrice,Bime,\r\n"+
                        "    [Description],GCreatTypeID,GKalaID,TransferableCode,GarantyDate, BarCode,GDivisionID, PayPrice,GcbID,GstID,ChattelsNo, AssetsStatusCode,\r\n"+
                        "    ChattelsBuyDate,ChattelsSaleDate,GProjectId,GMahalEsteghrarID,GReceiptAssetsID,GBranchID, GSubDetailID5, GSubDetailID6)\r\n"+
                        "VALUES(@GChattelsInfoID,@ChattelsName,@PlaqueNo,@GChattelsKindID,@DemolTypeCode,@DemolTypeYear,@BuyDate,@BuyPrice,\r\n" +
                        "\t@FixDemolYear,@FixDemolPrice,@MaxPrice,@Bime,@Description,@GCreatTypeID,@GKalaID,@TransferableCode,@GarantyDate,\r\n" +
                        "\t@BarCode,@GDivisionID,@PayPrice,@GcbID,@GstID,@ChattelsNo, @AssetsStatusCode,@ChattelsBuyDate,@ChattelsSaleDate,\r\n" +
            "\t@GProjectId,@GMahalEsteghrarID, @GReceiptAssetsID, @GBranchID, @GSubDetailID5, @GSubDetailID6)\r\n"+
                        "Select @GChattelsInfoID AS GId ";
            // Inserting into GMahalEsteghrarID, GReceiptAssetsID, GBranchID and the two sub-detail
            // columns only compiles once the ALTER TABLE steps above have added them.
            ExecuteCommand(sqlCommand);


            // Reads from View_ChattelsInfo rather than the table, so the result carries the joined
            // lookup names; it returns zero rows for an unknown id.
            sqlCommand="ALTER PROCEDURE [dbo].[usp_ChattelsInfoSelect]\r\n"+
                        "(\r\n"+
                        "\t@GChattelsID uniqueidentifier\r\n"+
                        ")\r\n"+
                        "AS\r\n"+
                        "SET NOCOUNT ON\r\n"+
                        "SELECT * FROM [View_ChattelsInfo]\r\n"+
                        "WHERE [GChattelsID] = @GChattelsID";
            ExecuteCommand(sqlCommand);


            // Returns every chattel with its lookup names, ordered by BarCode.
            sqlCommand = "ALTER PROCEDURE [dbo].[usp_ChattelsInfoSelectAll] AS\r\n" +
                        "SET NOCOUNT ON\r\n"+
                        "SELECT * FROM [View_ChattelsInfo]\r\n"+
                        "ORDER BY BarCode";
            ExecuteCommand(sqlCommand);

            // Filters on GcbID, which the view joins to View_CenterProjects; rows come back
            // ordered by BarCode.
            sqlCommand="ALTER PROCEDURE [dbo].[usp_ChattelsInfoSelectAllBycbID] (\r\n"+
                        "\t@GcbID uniqueidentifier\r\n"+
                        ")\r\n"+
                        "AS\r\n"+
                        "SET NOCOUNT ON\r\n"+
                        "SELECT * FROM [View_ChattelsInfo]\r\n"+
                        "WHERE [GcbID] = @GcbID\r\n"+
                        "ORDER BY BarCode";
            ExecuteCommand(sqlCommand);

            // With no ORDER BY here, the order of the returned rows is not fixed.
            sqlCommand="ALTER PROCEDURE [dbo].[usp_ChattelsInfoSelectByKind]\r\n" +
                        "(\r\n" +
                        "\t@GChattelsKindID uniqueidentifier\r\n" +
                        ")\r\n" +
                        "AS\r\n" +
                        "SET NOCOUNT ON\r\n" +
                        "SELECT * FROM [View_ChattelsInfo]\r\n" +
                        "WHERE GChattelsKindID = @GChattelsKindID";
            ExecuteCommand(sqlCommand);

            // Overwrites the listed columns of the row matched by GChattelsId. Optional parameters
            // left out by the caller are written as '' or NULL, which replaces any stored value.
            // AssetsStatusCode is not in the SET list, so this procedure leaves it as it was.
            sqlCommand="ALTER PROCEDURE [dbo].[usp_ChattelsInfoUpdate]\r\n"+
                        "(\r\n" +
                        "    @GChattelsId uniqueidentifier,@ChattelsName nvarchar(50),@PlaqueNo nvarchar(20),@GChattelsKindID uniqueidentifier,\r\n"+
                        "    @DemolTypeCode tinyint,@DemolTypeYear tinyint,@BuyDate datetime,@BuyPrice numeric(18, 0),@FixDemolYear char(4),\r\n"+
                        "    @FixDemolPrice numeric(18, 0),@MaxPrice numeric(18, 0),@Bime tinyint,@Description nvarchar(250),@GCreatTypeID uniqueidentifier,\r\n"+
                        "    @GKalaID uniqueidentifier,@TransferableCode tinyint,@GarantyDate char(10),@BarCode char(20),@GDivisionID uniqueidentifier,\r\n" +
                        "    @PayPrice numeric(18, 0),@GcbID uniqueidentifier,@GstID uniqueidentifier,@ChattelsNo nvarchar(10),@GMahalEsteghrarID uniqueidentifier,\r\n" +
                        "    @ChattelsBuyDate nvarchar(10) = '',@ChattelsSaleDate nvarchar(10) = '',@GProjectId uniqueidentifier = NULL, @GReceiptAssetsID uniqueidentifier = NULL,\r\n" +
            "    @GBranchID uniqueidentifier = NULL, @GSubDetailID5 uniqueidentifier = NULL, @GSubDetailID6 uniqueidentifier = NULL\r\n" +
                        ")\r\n" +
                        "AS\r\n" +
                        "UPDATE [ChattelsInfo] SET\r\n" +
                        "\tChattelsName = @ChattelsName, PlaqueNo = @PlaqueNo,GChattelsKindID = @GChattelsKindID,DemolTypeCode = @DemolTypeCode,\r\n" +
                        "\tDemolTypeYear = @DemolTypeYear,BuyDate = @BuyDate,BuyPrice = @BuyPrice,FixDemolYear = @FixDemolYear,\r\n" +
                        "\tFixDemolPrice = @FixDemolPrice,MaxPrice = @MaxPrice,Bime = @Bime,Description = @Description,\r\n" +
            "\tGCreatTypeID = @GCreatTypeID,GKalaID = @GKalaID,TransferableCode = @TransferableCode,GarantyDate = @GarantyDate,\r\n"+
                        "\tBarCode = @BarCode,GDivisionID = @GDivisionID,PayPrice = @PayPrice,GcbID = @GcbID,GstID = @GstID,\r\n" +
                        "\tChattelsNo = @ChattelsNo,ChattelsBuyDate = @ChattelsBuyDate,ChattelsSaleDate = @ChattelsSaleDate,\r\n" +
            "\tGProjectId = @GProjectId,GMahalEsteghrarID = @GMahalEsteghrarID, GReceiptAssetsID = @GReceiptAssetsID,\r\n" +
            "    GBranchID = @GBranchID, GSubDetailID5 = @GSubDetailID5, GSubDetailID6 = @GSubDetailID6\r\n" +
                        "WHERE GChattelsId = @GChattelsId ";
            // Last step of the method; it comes after the column additions because the SET list
            // references the new columns by name.
            ExecuteCommand(sqlCommand);
           #endregion Creating Procedure
        }
        #endregion ChattelsInfo
    }
}
