/*
 * Upgrades the ChattelsInfo table and its dependent SQL objects through a fixed sequence of
 * ExecuteCommand calls, each sending one statement. It adds nullable uniqueidentifier columns,
 * renumbers ChattelsNo when duplicates exist, adds a unique index on ChattelsNo, then defines
 * View_ChattelsInfo and alters the procedures so they carry the new columns. The order matters:
 * renumbering must run before the index is created, and the columns must exist before the view and
 * procedures name them. Later steps run only if no earlier ExecuteCommand call throws.
 */
using System.ComponentModel;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs the schema changes in order and shares no state beyond the sql variable, which each
        /// step overwrites.
        /// </summary>
        private void ChattelsInfo()
        {
            // No NULL clause is given, so nullability follows the session default. No DEFAULT is
            // supplied either, so existing rows get NULL.
            string sql = "ALTER Table ChattelsInfo Add GMahalEsteghrarID uniqueidentifier";
            ExecuteCommand(sql);

            sql = "ALTER Table ChattelsInfo Add GReceiptAssetsID uniqueidentifier NULL";
            ExecuteCommand(sql);

            sql = "ALTER Table ChattelsInfo Add GBranchID uniqueidentifier NULL";
            ExecuteCommand(sql);

            // Both columns are added in one ALTER statement. Because they are nullable, existing
            // rows need no default value.
            sql = "ALTER TABLE dbo.ChattelsInfo ADD\r\n\tGSubDetailID5 uniqueidentifier NULL,\r\n\tGSubDetailID6 uniqueidentifier NULL";
            ExecuteCommand(sql);

            // If any ChattelsNo value occurs more than once, every row is renumbered, not just the
            // duplicates. ROW_NUMBER orders rows by ChattelsNo, then ChattelsID, and each number
            // is padded to 10 characters. For example, rows 'A'(ChattelsID 7), 'A'(3) and 'B'(1)
            // become '0000000001' for ID 3, '0000000002' for ID 7 and '0000000003' for B. NID 12
            // becomes '000000000012' before RIGHT trims it to '0000000012'. GROUP BY puts all NULL
            // values in one group, so two NULLs also trigger the renumbering.
            sql = "IF EXISTS (SELECT TOP 1 1 FROM [dbo].[ChattelsInfo] GROUP BY ChattelsNo HAVING COUNT(*) > 1)\r\nBEGIN\r\n\tUPDATE ChattelsInfo SET ChattelsNo = RIGHT('0000000000' + CAST(NID AS nvarchar(10)), 10)\r\n\tFROM ChattelsInfo INNER JOIN (\r\n\t\tSELECT GChattelsID, ROW_NUMBER() OVER (ORDER BY ChattelsNo, ChattelsID) AS NID\r\n\t\tFROM ChattelsInfo) AS PPT ON ChattelsInfo.GChattelsID = PPT.GChattelsID\r\nEND";
            ExecuteCommand(sql);

            // This step must follow the renumbering, or index creation fails on the duplicates.
            // With IGNORE_DUP_KEY OFF, a later insert or update that reuses a ChattelsNo raises an
            // error instead of being silently skipped. The index allows only one NULL ChattelsNo.
            sql = "CREATE UNIQUE NONCLUSTERED INDEX IX_ChattelsNo ON dbo.ChattelsInfo\r\n    (\r\n    ChattelsNo\r\n    ) WITH(STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            ExecuteCommand(sql);

            // Creates a placeholder view so the ALTER VIEW that follows has an object to alter. If
            // the view already exists, this statement fails.
            sql = "CREATE VIEW [dbo].[View_ChattelsInfo]\r\nAS\r\nSELECT *\r\nFROM  dbo.ChattelsInfo ";
            ExecuteCommand(sql);

            // Every join is LEFT OUTER, so each ChattelsInfo row appears even when a reference ID
            // is NULL or has no match; the looked-up names then come back NULL. tblSubDetailGroup
            // is joined twice, as Sdtl5 and Sdtl6, so sub-detail 5 and sub-detail 6 each get their
            // own code and name.
            sql = "ALTER VIEW [dbo].[View_ChattelsInfo]\r\nAS\r\nSELECT dbo.ChattelsKind.ChattelsKindName, dbo.DemolType.DemolTypeName, dbo.ChattelsCreatType.CreatTypeName, dbo.ChattelsTransferable.TransferableName, GReceiptAssetsID,\r\n    CI.ChattelsID, CI.GChattelsID, CI.ChattelsName, CI.PlaqueNo, CI.GChattelsKindID, CI.DemolTypeCode, CI.DemolTypeYear, CI.BuyDate, CI.BuyPrice, CI.FixDemolYear,\r\n\tCI.FixDemolPrice, CI.MaxPrice, CI.Bime, CI.Description, CI.GCreatTypeID, CI.GKalaID, GMahalEsteghrarID, CI.TransferableCode, CI.GarantyDate, CI.BarCode, CI.GDivisionID,\r\n\tCI.PayPrice, dbo.AssetsDivision.AssetsDivisionName AS DivisionName, dbo.tblKala.KalaName, CI.GcbID, CI.GstID, CI.ChattelsNo, View_CenterProjects.SubDetailName AS cbName,\r\n\tdbo.Structures.stName, CI.AssetsStatusCode, CI.ChattelsBuyDate, CI.ChattelsSaleDate, CI.GProjectId, CI.GBranchID, dbo.Branches.BranchCode, dbo.Branches.BranchName,\r\n\tProjectInfo.ProjectInfoName, CI.GSubDetailID5, CI.GSubDetailID6, Sdtl5.SubDetailCode AS SubDetailCode5, Sdtl5.SubDetailName AS SubDetailName5,\r\n\tSdtl6.SubDetailCode AS SubDetailCode6, Sdtl6.SubDetailName AS SubDetailName6\r\nFROM  dbo.ChattelsInfo AS CI LEFT OUTER JOIN\r\n    dbo.ChattelsTransferable ON CI.TransferableCode = dbo.ChattelsTransferable.TransferableCode LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS Sdtl5 ON CI.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS Sdtl6 ON CI.GSubDetailID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN\r\n    dbo.ChattelsCreatType ON CI.GCreatTypeID = dbo.ChattelsCreatType.GCreatTypeID LEFT OUTER JOIN\r\n    dbo.DemolType ON CI.DemolTypeCode = dbo.DemolType.DemolTypeCode LEFT OUTER JOIN\r\n    dbo.ChattelsKind ON CI.GChattelsKindID = dbo.ChattelsKind.GChattelsKindID LEFT OUTER JOIN\r\n    dbo.AssetsDivision ON CI.GDivisionID = dbo.AssetsDivision.GAssetsDivisionID LEFT OUTER JOIN\r\n    dbo.Structures ON CI.GstID = dbo.Structures.GstID LEFT OUTER JOIN\r\n    View_CenterProjects ON CI.GcbID = View_CenterProjects.GID LEFT OUTER JOIN\r\n    dbo.tblKala ON CI.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN\r\n    dbo.ProjectInfo ON CI.GProjectId = dbo.ProjectInfo.GProjectInfoID LEFT OUTER JOIN\r\n    dbo.Branches ON dbo.Branches.GBranchID = CI.GBranchID";
            ExecuteCommand(sql);

            // Deletes the single row whose GChattelsID matches. SET NOCOUNT ON suppresses the
            // rows-affected message.
            sql = "ALTER PROCEDURE [dbo].[usp_ChattelsInfoDelete]\r\n(\r\n\t@GChattelsID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[ChattelsInfo]\r\nWHERE\r\n\t[GChattelsID] = @GChattelsID";
            ExecuteCommand(sql);

            // The new key is generated on the server with NEWID and returned as a one-row result
            // set in column GId. Callers read the identifier from that result. The added
            // parameters have defaults, so callers that omit them still work; the dates default to
            // an empty string rather than NULL. A ChattelsNo that is already in use fails on the
            // unique index.
            sql = "ALTER PROCEDURE [dbo].[usp_ChattelsInfoInsert]\r\n    (@ChattelsName nvarchar(50),@PlaqueNo nvarchar(20),@GChattelsKindID uniqueidentifier,@DemolTypeCode tinyint,@DemolTypeYear tinyint,\r\n\t    @BuyDate datetime,@BuyPrice numeric(18, 0),@FixDemolYear char(4),@FixDemolPrice numeric(18, 0),@MaxPrice numeric(18, 0),\r\n\t    @Bime tinyint,@Description nvarchar(250),@GCreatTypeID uniqueidentifier,@GKalaID uniqueidentifier,@TransferableCode tinyint,\r\n\t    @GarantyDate char(10),@BarCode char(20),@GDivisionID uniqueidentifier,@PayPrice numeric(18, 0),@GcbID uniqueidentifier,\r\n\t    @GstID uniqueidentifier,@ChattelsNo nvarchar(10), @AssetsStatusCode tinyint, @GMahalEsteghrarID uniqueidentifier,\r\n\t    @ChattelsBuyDate nvarchar(10) = '',@ChattelsSaleDate nvarchar(10) = '', @GProjectId uniqueidentifier = NULL,\r\n        @GReceiptAssetsID uniqueidentifier = NULL, @GBranchID uniqueidentifier = NULL, @GSubDetailID5 uniqueidentifier = NULL, @GSubDetailID6 uniqueidentifier = NULL )\r\nAS\r\nDECLARE @GChattelsInfoID uniqueidentifier\r\nSET @GChattelsInfoID = NEWID()\r\nINSERT INTO [ChattelsInfo]\r\n(GChattelsID,ChattelsName,PlaqueNo,GChattelsKindID,DemolTypeCode,DemolTypeYear,BuyDate,BuyPrice,FixDemolYear, FixDemolPrice,MaxPrice,Bime,\r\n    [Description],GCreatTypeID,GKalaID,TransferableCode,GarantyDate, BarCode,GDivisionID, PayPrice,GcbID,GstID,ChattelsNo, AssetsStatusCode,\r\n    ChattelsBuyDate,ChattelsSaleDate,GProjectId,GMahalEsteghrarID,GReceiptAssetsID,GBranchID, GSubDetailID5, GSubDetailID6)\r\nVALUES(@GChattelsInfoID,@ChattelsName,@PlaqueNo,@GChattelsKindID,@DemolTypeCode,@DemolTypeYear,@BuyDate,@BuyPrice,\r\n\t@FixDemolYear,@FixDemolPrice,@MaxPrice,@Bime,@Description,@GCreatTypeID,@GKalaID,@TransferableCode,@GarantyDate,\r\n\t@BarCode,@GDivisionID,@PayPrice,@GcbID,@GstID,@ChattelsNo, @AssetsStatusCode,@ChattelsBuyDate,@ChattelsSaleDate,\r\n\t@GProjectId,@GMahalEsteghrarID, @GReceiptAssetsID, @GBranchID, @GSubDetailID5, @GSubDetailID6)\r\nSelect @GChattelsInfoID AS GId ";
            ExecuteCommand(sql);

            // Reads through the view, so the result includes the joined names as well as the
            // stored columns.
            sql = "ALTER PROCEDURE [dbo].[usp_ChattelsInfoSelect]\r\n(\r\n\t@GChattelsID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT * FROM [View_ChattelsInfo]\r\nWHERE [GChattelsID] = @GChattelsID";
            ExecuteCommand(sql);

            // Returns every row, sorted by BarCode.
            sql = "ALTER PROCEDURE [dbo].[usp_ChattelsInfoSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT * FROM [View_ChattelsInfo]\r\nORDER BY BarCode";
            ExecuteCommand(sql);

            // Returns only the rows for the given GcbID, sorted by BarCode.
            sql = "ALTER PROCEDURE [dbo].[usp_ChattelsInfoSelectAllBycbID] (\r\n\t@GcbID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT * FROM [View_ChattelsInfo]\r\nWHERE [GcbID] = @GcbID\r\nORDER BY BarCode";
            ExecuteCommand(sql);

            // Has no ORDER BY, so row order is not guaranteed.
            sql = "ALTER PROCEDURE [dbo].[usp_ChattelsInfoSelectByKind]\r\n(\r\n\t@GChattelsKindID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT * FROM [View_ChattelsInfo]\r\nWHERE GChattelsKindID = @GChattelsKindID";
            ExecuteCommand(sql);

            // Overwrites every listed column. Optional parameters left out by the caller replace
            // stored values with NULL or an empty string. AssetsStatusCode is not among the
            // parameters, so it keeps its stored value. Changing ChattelsNo to a number another
            // row already holds fails on the unique index.
            sql = "ALTER PROCEDURE [dbo].[usp_ChattelsInfoUpdate]\r\n(\r\n    @GChattelsId uniqueidentifier,@ChattelsName nvarchar(50),@PlaqueNo nvarchar(20),@GChattelsKindID uniqueidentifier,\r\n    @DemolTypeCode tinyint,@DemolTypeYear tinyint,@BuyDate datetime,@BuyPrice numeric(18, 0),@FixDemolYear char(4),\r\n    @FixDemolPrice numeric(18, 0),@MaxPrice numeric(18, 0),@Bime tinyint,@Description nvarchar(250),@GCreatTypeID uniqueidentifier,\r\n    @GKalaID uniqueidentifier,@TransferableCode tinyint,@GarantyDate char(10),@BarCode char(20),@GDivisionID uniqueidentifier,\r\n    @PayPrice numeric(18, 0),@GcbID uniqueidentifier,@GstID uniqueidentifier,@ChattelsNo nvarchar(10),@GMahalEsteghrarID uniqueidentifier,\r\n    @ChattelsBuyDate nvarchar(10) = '',@ChattelsSaleDate nvarchar(10) = '',@GProjectId uniqueidentifier = NULL, @GReceiptAssetsID uniqueidentifier = NULL,\r\n    @GBranchID uniqueidentifier = NULL, @GSubDetailID5 uniqueidentifier = NULL, @GSubDetailID6 uniqueidentifier = NULL\r\n)\r\nAS\r\nUPDATE [ChattelsInfo] SET\r\n\tChattelsName = @ChattelsName, PlaqueNo = @PlaqueNo,GChattelsKindID = @GChattelsKindID,DemolTypeCode = @DemolTypeCode,\r\n\tDemolTypeYear = @DemolTypeYear,BuyDate = @BuyDate,BuyPrice = @BuyPrice,FixDemolYear = @FixDemolYear,\r\n\tFixDemolPrice = @FixDemolPrice,MaxPrice = @MaxPrice,Bime = @Bime,Description = @Description,\r\n\tGCreatTypeID = @GCreatTypeID,GKalaID = @GKalaID,TransferableCode = @TransferableCode,GarantyDate = @GarantyDate,\r\n\tBarCode = @BarCode,GDivisionID = @GDivisionID,PayPrice = @PayPrice,GcbID = @GcbID,GstID = @GstID,\r\n\tChattelsNo = @ChattelsNo,ChattelsBuyDate = @ChattelsBuyDate,ChattelsSaleDate = @ChattelsSaleDate,\r\n\tGProjectId = @GProjectId,GMahalEsteghrarID = @GMahalEsteghrarID, GReceiptAssetsID = @GReceiptAssetsID,\r\n    GBranchID = @GBranchID, GSubDetailID5 = @GSubDetailID5, GSubDetailID6 = @GSubDetailID6\r\nWHERE GChattelsId = @GChattelsId ";
            ExecuteCommand(sql);
        }
    }
}
