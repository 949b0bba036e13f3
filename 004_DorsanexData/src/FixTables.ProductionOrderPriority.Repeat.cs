/*
 * Builds the production-planning schema by sending a fixed series of T-SQL strings, one per call,
 * to ExecuteCommand. It first creates the priority tables and the plan header and line tables. It
 * then wires their keys, defaults and cascades and adds optional reference columns. For each
 * stored procedure it runs a CREATE followed by an ALTER that gives the final definition. The
 * order of calls is fixed: tables before constraints, columns before any procedure that names
 * them, and every CREATE before its ALTER. The last three procedures read a plan's lines and
 * warehouse allocations and write documents tagged with the plan's id.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Takes no input and returns nothing; every effect lands on the database through
        /// ExecuteCommand. Every statement is a literal, so no caller value reaches the SQL text.
        /// No statement checks whether its table, column, constraint or procedure already exists.
        /// Each one assumes the steps before it have taken effect, so a statement can move only if
        /// every object it names still exists before it runs.
        /// </summary>
        private void ProductionOrderPriority()
        {
            #region ProductionOrderPriority

            // Priority header: a clustered GUID primary key plus a separate IDENTITY integer that
            // SQL Server numbers from 1 upward. Number and date are plain nvarchar(10) text, so
            // the database does no calendar checking or ordering. All data columns are NOT NULL,
            // so callers must pass an empty string rather than null for an absent description. The
            // WITH options and ON [PRIMARY] place the table and its index in the primary filegroup
            // with row and page locks allowed.
            string str = "CREATE TABLE [dbo].[ProductionOrderPriority](\r\n" +
                        "	[GProductionOrderPriorityID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                        "	[ProductionOrderPriorityID] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                        "	[ProductionOrderPriorityNo] [nvarchar](10) NOT NULL,\r\n" +
                        "	[ProductionOrderPriorityDate] [nvarchar](10) NOT NULL,\r\n" +
                        "	[PriorityDesc] [nvarchar](200) NOT NULL,\r\n" +
                        " CONSTRAINT [PK_ProductionOrderPriority_1] PRIMARY KEY CLUSTERED\r\n" +
                        "(\r\n" +
                        "	[GProductionOrderPriorityID] ASC\r\n" +
                        ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                        ") ON [PRIMARY]";
            // Runs first because the plan header and the priority lines both get foreign keys that
            // point at this table.
            ExecuteCommand(str);

            // Priority lines: each row places one production order, by GProductionOrderId, at
            // position PriorityNo under a header. No key or unique constraint covers PriorityNo or
            // the order id here. The schema therefore accepts two lines with the same position, or
            // the same order twice, under one header.
            str = "CREATE TABLE [dbo].[ProductionOrderPriorityDetail](\r\n" +
                  "	[GProductionOrderPriorityDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                  "	[ProductionOrderPriorityDetailID] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                  "	[GProductionOrderPriorityID] [uniqueidentifier] NOT NULL,\r\n" +
                  "	[PriorityNo] [int] NOT NULL,\r\n" +
                  "	[GProductionOrderId] [uniqueidentifier] NOT NULL,\r\n" +
                  "	[PriorityDetailDesc] [nvarchar](200) NOT NULL,\r\n" +
                  " CONSTRAINT [PK_ProductionOrderPriorityDetail] PRIMARY KEY CLUSTERED\r\n" +
                  "(\r\n" +
                  "	[GProductionOrderPriorityDetailID] ASC\r\n" +
                  ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                  ") ON [PRIMARY]";
            // After this call both priority tables exist. The foreign key between them is added
            // later, together with the other constraints.
            ExecuteCommand(str);

            // Plan lines: one item (GKalaID) needed at one warehouse (GInvID), with its
            // quantities. Amount and AmountInWay hold up to 12 digits before the point and 8
            // after. The table can be created before its parent header because its foreign key is
            // added only once both tables exist.
            str = "CREATE TABLE [dbo].[IndEstimatePlanningDetail](\r\n" +
                  "	[GEstimatePlanningDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                  "	[EstimatePlanningDetailID] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                  "	[GEstimatePlanningID] [uniqueidentifier] NOT NULL,\r\n" +
                  "	[GKalaID] [uniqueidentifier] NOT NULL,\r\n" +
                  "	[GInvID] [uniqueidentifier] NOT NULL,\r\n" +
                  "	[Amount] [decimal](20, 8) NOT NULL,\r\n" +
                  "	[AmountInWay] [decimal](20, 8) NOT NULL,\r\n" +
                  " CONSTRAINT [PK_EstimatePlanningDetail] PRIMARY KEY CLUSTERED\r\n" +
                  "(\r\n" +
                  "	[GEstimatePlanningDetailID] ASC\r\n" +
                  ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                  ") ON [PRIMARY]";
            ExecuteCommand(str);

            // Plan header: each plan must point at one priority header through
            // GProductionOrderPriorityID. That column is NOT NULL and gets a foreign key below, so
            // a priority header must exist before any plan that uses it.
            str = "CREATE TABLE [dbo].[IndEstimatePlanning]\r\n" +
                  "(\r\n" +
                  "	[GEstimatePlanningID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                  "	[EstimatePlanningID] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                  "	[EstimatePlanningNo] [nvarchar](10) NOT NULL,\r\n" +
                  "	[EstimatePlanningDate] [nvarchar](10) NOT NULL,\r\n" +
                  "	[GProductionOrderPriorityID] [uniqueidentifier] NOT NULL,\r\n" +
                  "	[EstimatePlanningDesc] [nvarchar](200) NOT NULL,\r\n" +
                  " CONSTRAINT [PK_IndEstimatePlanning] PRIMARY KEY CLUSTERED\r\n" +
                  "(\r\n" +
                  "	[GEstimatePlanningID] ASC\r\n" +
                  ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                  ") ON [PRIMARY]";
            // All four base tables exist after this call, which the constraint batch below
            // requires.
            ExecuteCommand(str);

            // Because the new column is NOT NULL with a default, SQL Server fills existing plans
            // with 1. Later inserts that leave the column out also get 1, and none of the insert
            // procedures below name it.
            str = "ALTER TABLE dbo.IndEstimatePlanning ADD EpStatusCode int NOT NULL CONSTRAINT DF_IndEstimatePlanning_EpStatusCode DEFAULT 1";
            ExecuteCommand(str);

            // One batch of constraints, valid only once all four tables exist. WITH CHECK makes
            // SQL Server validate existing rows against each new foreign key, and CHECK CONSTRAINT
            // leaves the key enabled. Deleting a plan cascades to its lines, and deleting a
            // priority header cascades to its priority lines. The key from plan to priority has no
            // cascade, so deleting a priority that any plan still uses is refused. The newid()
            // defaults give a GUID to rows inserted without naming their key column.
            str = "ALTER TABLE [dbo].[IndEstimatePlanningDetail]  WITH CHECK ADD  CONSTRAINT [FK_IndEstimatePlanningDetail_IndEstimatePlanning] FOREIGN KEY([GEstimatePlanningID])\r\n" +
                  "REFERENCES [dbo].[IndEstimatePlanning] ([GEstimatePlanningID])\r\n" +
                  "ON DELETE CASCADE\r\n" +
                  "ALTER TABLE [dbo].[IndEstimatePlanningDetail] CHECK CONSTRAINT [FK_IndEstimatePlanningDetail_IndEstimatePlanning]\r\n" +
                  "ALTER TABLE [dbo].[IndEstimatePlanningDetail] ADD  CONSTRAINT [DF_EstimatePlanningDetail_GEstimatePlanningDetailID]  DEFAULT (newid()) FOR [GEstimatePlanningDetailID]\r\n" +
                  "ALTER TABLE [dbo].[IndEstimatePlanning]  WITH CHECK ADD  CONSTRAINT [FK_IndEstimatePlanning_ProductionOrderPriority] FOREIGN KEY([GProductionOrderPriorityID])\r\n" +
                  "REFERENCES [dbo].[ProductionOrderPriority] ([GProductionOrderPriorityID])\r\n" +
                  "ALTER TABLE [dbo].[IndEstimatePlanning] CHECK CONSTRAINT [FK_IndEstimatePlanning_ProductionOrderPriority]\r\n" +
                  "ALTER TABLE [dbo].[IndEstimatePlanning] ADD  CONSTRAINT [DF_IndEstimatePlanning_GEstimatePlanningID]  DEFAULT (newid()) FOR [GEstimatePlanningID]\r\n" +
                  "ALTER TABLE [dbo].[ProductionOrderPriority] ADD  CONSTRAINT [DF_ProductionOrderPriority_GProductionOrderPriorityID]  DEFAULT (newid()) FOR [GProductionOrderPriorityID]\r\n" +
                  "ALTER TABLE [dbo].[ProductionOrderPriorityDetail]  WITH CHECK ADD  CONSTRAINT [FK_ProductionOrderPriorityDetail_ProductionOrderPriority] FOREIGN KEY([GProductionOrderPriorityID])\r\n" +
                  "REFERENCES [dbo].[ProductionOrderPriority] ([GProductionOrderPriorityID])\r\n" +
                  "ON DELETE CASCADE\r\n" +
                  "ALTER TABLE [dbo].[ProductionOrderPriorityDetail] CHECK CONSTRAINT [FK_ProductionOrderPriorityDetail_ProductionOrderPriority]\r\n" +
                  "ALTER TABLE [dbo].[ProductionOrderPriorityDetail] ADD  CONSTRAINT [DF_ProductionOrderPriorityDetail_GProductionOrderPriorityDetailID]  DEFAULT (newid()) FOR [GProductionOrderPriorityDetailID]";
            // The ten statements travel as one string. ALTER TABLE statements may share a batch,
            // unlike CREATE PROCEDURE, which must start its own.
            ExecuteCommand(str);

            // GCbId is nullable, so existing lines keep NULL. The generator procedures group by it
            // and copy it into CenterProjectId1 of the documents they create. The select
            // procedures join it to View_CenterProjects.gID to return CbCode and CbName.
            str = "ALTER TABLE dbo.IndEstimatePlanningDetail ADD GCbId uniqueidentifier NULL";
            ExecuteCommand(str);

            // Four nullable references added to the priority header. The selects join
            // GSaleRequestID to View_SaleRequestMaster, both CenterProjectId columns to
            // View_CenterProjects, and MasrafUnitId to MasrafUnit. All of these are LEFT OUTER
            // JOINs, so a NULL here only blanks the looked-up names.
            str = "ALTER TABLE dbo.ProductionOrderPriority ADD\r\n" +
                  "	GSaleRequestID uniqueidentifier NULL,\r\n" +
                  "	CenterProjectId1 uniqueidentifier NULL,\r\n" +
                  "    CenterProjectId2 uniqueidentifier NULL,\r\n" +
                  "    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(str);

            // The same four nullable references go on the priority lines. Each line stores its own
            // values, and nothing here copies them from the header.
            str = "ALTER TABLE dbo.ProductionOrderPriorityDetail ADD\r\n" +
                  "	GSaleRequestID uniqueidentifier NULL,\r\n" +
                  "	CenterProjectId1 uniqueidentifier NULL,\r\n" +
                  "    CenterProjectId2 uniqueidentifier NULL,\r\n" +
                  "    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(str);

            // The same four nullable references go on the plan lines, where the line and
            // allocation selects read them. The transfer request procedure writes NULL for three
            // of them in its output and passes on only GCbId, as CenterProjectId1.
            str = "ALTER TABLE dbo.IndEstimatePlanningDetail ADD\r\n" +
                  "	GSaleRequestID uniqueidentifier NULL,\r\n" +
                  "	CenterProjectId1 uniqueidentifier NULL,\r\n" +
                  "    CenterProjectId2 uniqueidentifier NULL,\r\n" +
                  "    MasrafUnitId uniqueidentifier NULL";
            // The priority header, priority lines and plan lines now carry the four columns that
            // the ALTER PROCEDURE statements below name in their inserts, updates and joins.
            ExecuteCommand(str);

            #endregion

            #region usp_IndEstimatePlanningDetailInsert

            // The procedure makes the line's GUID with NEWID() itself rather than leaving it to
            // the column default, so it knows the value and can return it. SET NOCOUNT ON
            // suppresses the INSERT's row-count message. The final SELECT then gives the caller a
            // one-row, one-column result holding the new GEstimatePlanningDetailID. CREATE
            // PROCEDURE must open its own batch, which is why each procedure text is sent alone.
            str = "CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningDetailInsert]\r\n" +
                        "(\r\n" +
                        "	@GEstimatePlanningID uniqueidentifier,\r\n" +
                        "	@GKalaID uniqueidentifier,\r\n" +
                        "	@GInvID uniqueidentifier,\r\n" +
                        "	@Amount decimal(20, 8),\r\n" +
                        "	@AmountInWay decimal(20, 8)\r\n" +
                        ")\r\n" +
                        "AS\r\n" +
                        "SET NOCOUNT ON\r\n" +
                        "DECLARE @GEstimatePlanningDetailID uniqueidentifier\r\n" +
                        "SET @GEstimatePlanningDetailID = NEWID()\r\n" +
                        "INSERT INTO [IndEstimatePlanningDetail] (\r\n" +
                        "	[GEstimatePlanningDetailID],\r\n" +
                        "	[GEstimatePlanningID],\r\n" +
                        "	[GKalaID],\r\n" +
                        "	[GInvID],\r\n" +
                        "	[Amount],\r\n" +
                        "	[AmountInWay]\r\n" +
                        ") VALUES (\r\n" +
                        "	@GEstimatePlanningDetailID,\r\n" +
                        "	@GEstimatePlanningID,\r\n" +
                        "	@GKalaID,\r\n" +
                        "	@GInvID,\r\n" +
                        "	@Amount,\r\n" +
                        "	@AmountInWay\r\n" +
                        ")\r\n" +
                        "SELECT @GEstimatePlanningDetailID AS GEstimatePlanningDetailID";
            // The CREATE has to run first, because the ALTER PROCEDURE that follows fails when the
            // procedure does not exist.
            ExecuteCommand(str);

            // Sets both quantity columns to decimal(20, 8), the same type as the procedure
            // parameters, so stored values match what callers pass.
            str = "ALTER TABLE [dbo].[IndEstimatePlanningDetail] ALTER COLUMN Amount decimal(20, 8)\r\n" +
                  "ALTER TABLE [dbo].[IndEstimatePlanningDetail] ALTER COLUMN AmountInWay decimal(20, 8)";
            ExecuteCommand(str);

            // Replaces the body with one that also stores GCbId and the four references. All five
            // new parameters default to NULL. A caller passing only the first five arguments still
            // succeeds and gets NULL in those columns. The single-row GEstimatePlanningDetailID
            // result is unchanged.
            str = "ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningDetailInsert]\r\n" +
                  "(\r\n" +
                  "	@GEstimatePlanningID uniqueidentifier,\r\n" +
                  "	@GKalaID uniqueidentifier,\r\n" +
                  "	@GInvID uniqueidentifier,\r\n" +
                  "	@Amount decimal(20, 8),\r\n" +
                  "	@AmountInWay decimal(20, 8),\r\n" +
                  "    @GCbId uniqueidentifier = NULL,\r\n" +
                  "    @GSaleRequestID uniqueidentifier = null,\r\n" +
                  "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                  "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                  "    @MasrafUnitId uniqueidentifier = NULL\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "DECLARE @GEstimatePlanningDetailID uniqueidentifier\r\n" +
                  "SET @GEstimatePlanningDetailID = NEWID()\r\n" +
                  "INSERT INTO [IndEstimatePlanningDetail] (\r\n" +
                  "	[GEstimatePlanningDetailID],\r\n" +
                  "	[GEstimatePlanningID],\r\n" +
                  "	[GKalaID],\r\n" +
                  "	[GInvID],\r\n" +
                  "	[GCbId],\r\n" +
                  "	[Amount],\r\n" +
                  "	[AmountInWay],\r\n" +
                  "    [GSaleRequestID],\r\n" +
                  "    [CenterProjectId1],\r\n" +
                  "    [CenterProjectId2],\r\n" +
                  "    [MasrafUnitId]\r\n" +
                  ") VALUES (\r\n" +
                  "	@GEstimatePlanningDetailID,\r\n" +
                  "	@GEstimatePlanningID,\r\n" +
                  "	@GKalaID,\r\n" +
                  "	@GInvID,\r\n" +
                  "	@GCbId,\r\n" +
                  "	@Amount,\r\n" +
                  "	@AmountInWay,\r\n" +
                  "    @GSaleRequestID,\r\n" +
                  "    @CenterProjectId1,\r\n" +
                  "    @CenterProjectId2,\r\n" +
                  "    @MasrafUnitId\r\n" +
                  ")\r\n" +
                  "SELECT @GEstimatePlanningDetailID AS GEstimatePlanningDetailID";
            ExecuteCommand(str);

            #endregion

            #region usp_IndEstimatePlanningDetailSelectByGEstimatePlanningID

            // Returns the lines of one plan with item number, name and vahed1 from tblKala, and
            // warehouse code and name from tblInv. Both are INNER JOINs, so a line whose item or
            // warehouse row is absent is left out rather than returned with NULLs.
            str = "CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningDetailSelectByGEstimatePlanningID]\r\n" +
                        "(\r\n" +
                        "	@GEstimatePlanningID uniqueidentifier\r\n" +
                        ")\r\n" +
                        "AS\r\n" +
                        "SET NOCOUNT ON\r\n" +
                        "SELECT dbo.IndEstimatePlanningDetail.GEstimatePlanningDetailID, dbo.IndEstimatePlanningDetail.EstimatePlanningDetailID,\r\n" +
                        "    dbo.IndEstimatePlanningDetail.GEstimatePlanningID, dbo.IndEstimatePlanningDetail.GKalaID, dbo.IndEstimatePlanningDetail.GInvID,\r\n" +
                        "    dbo.IndEstimatePlanningDetail.Amount, dbo.IndEstimatePlanningDetail.AmountInWay, dbo.tblInv.InvCode, dbo.tblInv.InvName,\r\n" +
                        "    dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1\r\n" +
                        "FROM  dbo.IndEstimatePlanningDetail INNER JOIN dbo.tblKala ON dbo.IndEstimatePlanningDetail.GKalaID = dbo.tblKala.GKalaID INNER JOIN\r\n" +
                        "      dbo.tblInv ON dbo.IndEstimatePlanningDetail.GInvID = dbo.tblInv.GInvID\r\n" +
                        "WHERE [GEstimatePlanningID] = @GEstimatePlanningID";
            ExecuteCommand(str);

            // Final form. Iepd.* returns every line column, including those added by ALTER TABLE.
            // The extra INNER JOIN to InvKalaType also drops lines whose item has no type row.
            // View_CenterProjects is joined three times under separate aliases, once each for
            // GCbId, CenterProjectId1 and CenterProjectId2, and each yields NULL code and name
            // when its id is NULL or unmatched. Example: a line with only GCbId set returns CbCode
            // and CbName filled, and VcpCode1 through VcpName2 as NULL.
            str = "ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningDetailSelectByGEstimatePlanningID]\r\n" +
                  "(\r\n" +
                  "	@GEstimatePlanningID uniqueidentifier\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "SELECT Iepd.*, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName,\r\n" +
                  "    dbo.tblKala.vahed1, dbo.tblKala.InvKalaTypeID, InvKalaTypeName, VCP.SubDetailCode AS CbCode, VCP.SubDetailName AS CbName,\r\n" +
                  "    Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,\r\n" +
                  "    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" +
                  "FROM  dbo.IndEstimatePlanningDetail Iepd INNER JOIN dbo.tblInv ON Iepd.GInvID = dbo.tblInv.GInvID INNER JOIN\r\n" +
                  "    dbo.tblKala ON Iepd.GKalaID = dbo.tblKala.GKalaID INNER JOIN\r\n" +
                  "	InvKalaType ON InvKalaType.InvKalaTypeID = dbo.tblKala.InvKalaTypeID LEFT OUTER JOIN\r\n" +
                  "	View_CenterProjects AS VCP ON VCp.gID = Iepd.GCbId LEFT OUTER JOIN\r\n" +
                  "    dbo.View_SaleRequestMaster AS Sr ON Iepd.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                  "    dbo.View_CenterProjects AS Vcp1 ON Iepd.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                  "    dbo.View_CenterProjects AS Vcp2 ON Iepd.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                  "    dbo.MasrafUnit AS Mu ON Iepd.MasrafUnitId = Mu.MasrafUnitId\r\n" +
                  "WHERE [GEstimatePlanningID] = @GEstimatePlanningID";
            ExecuteCommand(str);

            #endregion

            #region usp_IndEstimatePlanningDetailSelectAll

            str = "CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningDetailSelectAll] AS\r\n" +
                        "SET NOCOUNT ON\r\n" +
                        "SELECT Iepd.GEstimatePlanningDetailID, Iepd.EstimatePlanningDetailID, Iepd.GEstimatePlanningID, Iepd.GKalaID, Iepd.GInvID,\r\n" +
                        "    Iepd.Amount, Iepd.AmountInWay, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName,\r\n" +
                        "	dbo.tblKala.vahed1, dbo.tblKala.InvKalaTypeID, InvKalaTypeName, Iepd.GCbId, VCP.SubDetailCode AS CbCode, VCP.SubDetailName AS CbName\r\n" +
                        "FROM  dbo.IndEstimatePlanningDetail Iepd INNER JOIN dbo.tblInv ON Iepd.GInvID = dbo.tblInv.GInvID INNER JOIN\r\n" +
                        "      dbo.tblKala ON Iepd.GKalaID = dbo.tblKala.GKalaID INNER JOIN\r\n" +
                        "	  InvKalaType ON InvKalaType.InvKalaTypeID = dbo.tblKala.InvKalaTypeID LEFT OUTER JOIN\r\n" +
                        "	  View_CenterProjects AS VCP ON VCp.gID = Iepd.GCbId";
            ExecuteCommand(str);

            // Returns the same columns, in the same order, as the per-plan line select. It uses
            // the same INNER JOINs to tblInv, tblKala and InvKalaType and LEFT OUTER JOINs for the
            // other lookups.
            str = "ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningDetailSelectAll] AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "SELECT Iepd.*, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName,\r\n" +
                  "	dbo.tblKala.vahed1, dbo.tblKala.InvKalaTypeID, InvKalaTypeName, VCP.SubDetailCode AS CbCode, VCP.SubDetailName AS CbName,\r\n" +
                  "Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,\r\n" +
                  "    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" +
                  "FROM  dbo.IndEstimatePlanningDetail Iepd INNER JOIN dbo.tblInv ON Iepd.GInvID = dbo.tblInv.GInvID INNER JOIN\r\n" +
                  "    dbo.tblKala ON Iepd.GKalaID = dbo.tblKala.GKalaID INNER JOIN\r\n" +
                  "	InvKalaType ON InvKalaType.InvKalaTypeID = dbo.tblKala.InvKalaTypeID LEFT OUTER JOIN\r\n" +
                  "	View_CenterProjects AS VCP ON VCp.gID = Iepd.GCbId  LEFT OUTER JOIN\r\n" +
                  "    dbo.View_SaleRequestMaster AS Sr ON Iepd.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                  "    dbo.View_CenterProjects AS Vcp1 ON Iepd.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                  "    dbo.View_CenterProjects AS Vcp2 ON Iepd.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                  "    dbo.MasrafUnit AS Mu ON Iepd.MasrafUnitId = Mu.MasrafUnitId";
            ExecuteCommand(str);

            #endregion

            #region usp_IndEstimatePlanningDetailDeleteByGEstimatePlanningID

            // Removes every line of one plan and keeps the header. The lines' allocation rows go
            // too, through the cascade on IndEstimatePlanningDetailInv's key to the line. A plan
            // with no lines deletes nothing and raises no error.
            str = "CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningDetailDeleteByGEstimatePlanningID] (\r\n" +
                "	@GEstimatePlanningID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM\r\n" +
                "	[IndEstimatePlanningDetail]\r\n" +
                "WHERE\r\n" +
                "	[GEstimatePlanningID] = @GEstimatePlanningID";
            ExecuteCommand(str);

            #endregion usp_IndEstimatePlanningDetailDeleteByGEstimatePlanningID

            #region usp_IndEstimatePlanningDetailSelectByGEstimatePlanningIDTop

            // Existence check. It returns one row holding the constant 1 when the plan has at
            // least one line, and an empty result otherwise. Callers therefore test for a row
            // rather than read a count, and TOP 1 keeps the result to one row however many lines
            // match.
            str = "CREATE PROCEDURE dbo.usp_IndEstimatePlanningDetailSelectByGEstimatePlanningIDTop\r\n" +
                "(\r\n" +
                "	@GEstimatePlanningID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SELECT TOP 1 1 FROM IndEstimatePlanningDetail WHERE GEstimatePlanningID = @GEstimatePlanningID";
            ExecuteCommand(str);

            #endregion

            #region usp_IndEstimatePlanningInsert

            // These four references are added to the plan header before any procedure body names
            // them. SQL Server defers resolving missing tables in a procedure, but not missing
            // columns of a table that exists. The ALTER of the insert procedure below would
            // therefore fail without these columns.
            str = "ALTER TABLE dbo.IndEstimatePlanning ADD\r\n" +
                        "	GSaleRequestID uniqueidentifier NULL,\r\n" +
                        "	CenterProjectId1 uniqueidentifier NULL,\r\n" +
                        "    CenterProjectId2 uniqueidentifier NULL,\r\n" +
                        "    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(str);

            // Inserts a plan header and returns its new GEstimatePlanningID as a one-row result.
            // EpStatusCode is not named, so every new plan starts at the default of 1. The foreign
            // key rejects a @GProductionOrderPriorityID that matches no priority header.
            str = "CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningInsert]\r\n" +
                  "(\r\n" +
                  "	@EstimatePlanningNo nvarchar(10),\r\n" +
                  "	@EstimatePlanningDate nvarchar(10),\r\n" +
                  "	@GProductionOrderPriorityID uniqueidentifier,\r\n" +
                  "	@EstimatePlanningDesc nvarchar(200)\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "DECLARE @GEstimatePlanningID uniqueidentifier\r\n" +
                  "SET @GEstimatePlanningID = NEWID()\r\n" +
                  "INSERT INTO [IndEstimatePlanning] (\r\n" +
                  "	[GEstimatePlanningID],\r\n" +
                  "	[EstimatePlanningNo],\r\n" +
                  "	[EstimatePlanningDate],\r\n" +
                  "	[GProductionOrderPriorityID],\r\n" +
                  "	[EstimatePlanningDesc]\r\n" +
                  ") VALUES (\r\n" +
                  "	@GEstimatePlanningID,\r\n" +
                  "	@EstimatePlanningNo,\r\n" +
                  "	@EstimatePlanningDate,\r\n" +
                  "	@GProductionOrderPriorityID,\r\n" +
                  "	@EstimatePlanningDesc\r\n" +
                  ")\r\n" +
                  "SELECT @GEstimatePlanningID AS GEstimatePlanningID";
            ExecuteCommand(str);

            // Adds the four optional references, each defaulting to NULL, so callers that pass
            // only the four original arguments still insert successfully.
            str = "ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningInsert]\r\n" +
                  "(\r\n" +
                  "	@EstimatePlanningNo nvarchar(10),\r\n" +
                  "	@EstimatePlanningDate nvarchar(10),\r\n" +
                  "	@GProductionOrderPriorityID uniqueidentifier,\r\n" +
                  "	@EstimatePlanningDesc nvarchar(200),\r\n" +
                  "    @GSaleRequestID uniqueidentifier = null,\r\n" +
                  "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                  "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                  "    @MasrafUnitId uniqueidentifier = NULL\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "DECLARE @GEstimatePlanningID uniqueidentifier\r\n" +
                  "SET @GEstimatePlanningID = NEWID()\r\n" +
                  "INSERT INTO [IndEstimatePlanning] (\r\n" +
                  "	[GEstimatePlanningID],\r\n" +
                  "	[EstimatePlanningNo],\r\n" +
                  "	[EstimatePlanningDate],\r\n" +
                  "	[GProductionOrderPriorityID],\r\n" +
                  "	[EstimatePlanningDesc],\r\n" +
                  "    [GSaleRequestID],\r\n" +
                  "    [CenterProjectId1],\r\n" +
                  "    [CenterProjectId2],\r\n" +
                  "    [MasrafUnitId]\r\n" +
                  ") VALUES (\r\n" +
                  "	@GEstimatePlanningID,\r\n" +
                  "	@EstimatePlanningNo,\r\n" +
                  "	@EstimatePlanningDate,\r\n" +
                  "	@GProductionOrderPriorityID,\r\n" +
                  "	@EstimatePlanningDesc,\r\n" +
                  "    @GSaleRequestID,\r\n" +
                  "    @CenterProjectId1,\r\n" +
                  "    @CenterProjectId2,\r\n" +
                  "    @MasrafUnitId\r\n" +
                  ")\r\n" +
                  "SELECT @GEstimatePlanningID AS GEstimatePlanningID";
            ExecuteCommand(str);

            #endregion

            // Returns one plan with its priority header's number, date and description. The INNER
            // JOIN cannot lose a plan while the foreign key is in force, since every plan must
            // reference an existing header.
            str = "CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningSelect] (\r\n" +
                        "	@GEstimatePlanningID uniqueidentifier\r\n" +
                        ")\r\n" +
                        "AS\r\n" +
                        "SET NOCOUNT ON\r\n" +
                        "SELECT     dbo.IndEstimatePlanning.GEstimatePlanningID, dbo.IndEstimatePlanning.EstimatePlanningID, dbo.IndEstimatePlanning.EstimatePlanningNo,\r\n" +
                        "                      dbo.IndEstimatePlanning.EstimatePlanningDate, dbo.IndEstimatePlanning.GProductionOrderPriorityID, dbo.IndEstimatePlanning.EstimatePlanningDesc,\r\n" +
                        "                      dbo.ProductionOrderPriority.ProductionOrderPriorityNo, dbo.ProductionOrderPriority.ProductionOrderPriorityDate, dbo.ProductionOrderPriority.PriorityDesc\r\n" +
                        "FROM         dbo.IndEstimatePlanning INNER JOIN dbo.ProductionOrderPriority ON dbo.IndEstimatePlanning.GProductionOrderPriorityID = dbo.ProductionOrderPriority.GProductionOrderPriorityID\r\n" +
                        "WHERE\r\n" +
                        "	[GEstimatePlanningID] = @GEstimatePlanningID";
            ExecuteCommand(str);

            // Final form: IEP.* carries every header column, and the four references are resolved
            // through LEFT OUTER JOINs. A plan with none of them set is still returned, with NULL
            // codes and names.
            str = "ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningSelect] (\r\n" +
                  "	@GEstimatePlanningID uniqueidentifier\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "SELECT IEP.*, Pop.ProductionOrderPriorityNo,\r\n" +
                  "	Pop.ProductionOrderPriorityDate, Pop.PriorityDesc, IEP.EpStatusCode, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,\r\n" +
                  "    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" +
                  "FROM  dbo.IndEstimatePlanning AS IEP INNER JOIN  dbo.ProductionOrderPriority AS Pop ON IEP.GProductionOrderPriorityID = Pop.GProductionOrderPriorityID LEFT OUTER JOIN\r\n" +
                  "     dbo.View_SaleRequestMaster AS Sr ON IEP.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                  "     dbo.View_CenterProjects AS Vcp1 ON IEP.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                  "     dbo.View_CenterProjects AS Vcp2 ON IEP.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                  "     dbo.MasrafUnit AS Mu ON IEP.MasrafUnitId = Mu.MasrafUnitId\r\n" +
                  "WHERE [GEstimatePlanningID] = @GEstimatePlanningID";
            ExecuteCommand(str);

            #region usp_IndEstimatePlanningSelectAll

            // Initial unfiltered list of plans joined to their priority header. The ALTER below
            // replaces its column list.
            str = "CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningSelectAll] AS\r\n" +
                            "SET NOCOUNT ON\r\n" +
                            "SELECT     dbo.IndEstimatePlanning.GEstimatePlanningID, dbo.IndEstimatePlanning.EstimatePlanningID, dbo.IndEstimatePlanning.EstimatePlanningNo,\r\n" +
                            "                      dbo.IndEstimatePlanning.EstimatePlanningDate, dbo.IndEstimatePlanning.GProductionOrderPriorityID, dbo.IndEstimatePlanning.EstimatePlanningDesc,\r\n" +
                            "                      dbo.ProductionOrderPriority.ProductionOrderPriorityNo, dbo.ProductionOrderPriority.ProductionOrderPriorityDate, dbo.ProductionOrderPriority.PriorityDesc\r\n" +
                            "FROM         dbo.IndEstimatePlanning INNER JOIN dbo.ProductionOrderPriority ON dbo.IndEstimatePlanning.GProductionOrderPriorityID = dbo.ProductionOrderPriority.GProductionOrderPriorityID";
            ExecuteCommand(str);

            // Lists every plan with the same columns as the single-plan select. There is no WHERE
            // and no ORDER BY, so rows come back in whatever order SQL Server chooses, and callers
            // that need an order must sort.
            str = "ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningSelectAll] AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "SELECT IEP.*, Pop.ProductionOrderPriorityNo, Pop.ProductionOrderPriorityDate, Pop.PriorityDesc, IEP.EpStatusCode,\r\n" +
                  "    Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,\r\n" +
                  "    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" +
                  "FROM  dbo.IndEstimatePlanning AS IEP INNER JOIN  dbo.ProductionOrderPriority AS Pop ON IEP.GProductionOrderPriorityID = Pop.GProductionOrderPriorityID LEFT OUTER JOIN\r\n" +
                  "     dbo.View_SaleRequestMaster AS Sr ON IEP.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                  "     dbo.View_CenterProjects AS Vcp1 ON IEP.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                  "     dbo.View_CenterProjects AS Vcp2 ON IEP.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                  "     dbo.MasrafUnit AS Mu ON IEP.MasrafUnitId = Mu.MasrafUnitId";
            ExecuteCommand(str);

            #endregion

            #region usp_IndEstimatePlanningUpdate

            // Rewrites the editable header fields of the plan matched by GEstimatePlanningID. The
            // GUID, the identity number and EpStatusCode are never changed here. If no plan has
            // that GUID, the UPDATE touches no rows and raises no error.
            str = "CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningUpdate]\r\n" +
                        "(\r\n" +
                        "	@GEstimatePlanningID uniqueidentifier,\r\n" +
                        "	@EstimatePlanningID int,\r\n" +
                        "	@EstimatePlanningNo nvarchar(10),\r\n" +
                        "	@EstimatePlanningDate nvarchar(10),\r\n" +
                        "	@GProductionOrderPriorityID uniqueidentifier,\r\n" +
                        "	@EstimatePlanningDesc nvarchar(200)\r\n" +
                        ")\r\n" +
                        "AS\r\n" +
                        "SET NOCOUNT ON\r\n" +
                        "UPDATE\r\n" +
                        "	[IndEstimatePlanning]\r\n" +
                        "SET\r\n" +
                        "	[EstimatePlanningNo] = @EstimatePlanningNo,\r\n" +
                        "	[EstimatePlanningDate] = @EstimatePlanningDate,\r\n" +
                        "	[GProductionOrderPriorityID] = @GProductionOrderPriorityID,\r\n" +
                        "	[EstimatePlanningDesc] = @EstimatePlanningDesc\r\n" +
                        "WHERE\r\n" +
                        "	[GEstimatePlanningID] = @GEstimatePlanningID";
            ExecuteCommand(str);

            // The four references are always assigned. A caller that omits them sets all four
            // stored columns to NULL rather than keeping their old values.
            str = "ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningUpdate]\r\n" +
                  "(\r\n" +
                  "	@GEstimatePlanningID uniqueidentifier,\r\n" +
                  "	@EstimatePlanningID int,\r\n" +
                  "	@EstimatePlanningNo nvarchar(10),\r\n" +
                  "	@EstimatePlanningDate nvarchar(10),\r\n" +
                  "	@GProductionOrderPriorityID uniqueidentifier,\r\n" +
                  "	@EstimatePlanningDesc nvarchar(200),\r\n" +
                  "    @GSaleRequestID uniqueidentifier = null,\r\n" +
                  "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                  "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                  "    @MasrafUnitId uniqueidentifier = NULL\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "UPDATE\r\n" +
                  "	[IndEstimatePlanning]\r\n" +
                  "SET\r\n" +
                  "	[EstimatePlanningNo] = @EstimatePlanningNo,\r\n" +
                  "	[EstimatePlanningDate] = @EstimatePlanningDate,\r\n" +
                  "	[GProductionOrderPriorityID] = @GProductionOrderPriorityID,\r\n" +
                  "	[EstimatePlanningDesc] = @EstimatePlanningDesc,\r\n" +
                  "    [GSaleRequestID] =  @GSaleRequestID,\r\n" +
                  "    [CenterProjectId1] = @CenterProjectId1,\r\n" +
                  "    [CenterProjectId2] = @CenterProjectId2,\r\n" +
                  "    [MasrafUnitId] = @MasrafUnitId\r\n" +
                  "WHERE\r\n" +
                  "	[GEstimatePlanningID] = @GEstimatePlanningID";
            ExecuteCommand(str);

            #endregion

            #region usp_IndEstimatePlanningDelete

            // Deletes one plan header, and its lines go with it by cascade. Transfer requests,
            // material requests and production orders that carry the plan's id are not touched by
            // this procedure.
            str = "CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningDelete] (\r\n" +
                "	@GEstimatePlanningID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM\r\n" +
                "	[IndEstimatePlanning]\r\n" +
                "WHERE\r\n" +
                "	[GEstimatePlanningID] = @GEstimatePlanningID";
            ExecuteCommand(str);

            #endregion

            #region usp_ProductionOrderPriorityInsert

            // Inserts a priority header with a GUID made by NEWID() and returns that GUID as a
            // one-row result.
            str = "CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityInsert] (\r\n" +
                "	@ProductionOrderPriorityNo nvarchar(10),\r\n" +
                "	@ProductionOrderPriorityDate nvarchar(10),\r\n" +
                "	@PriorityDesc nvarchar(200)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @GProductionOrderPriorityID uniqueidentifier\r\n" +
                "SET @GProductionOrderPriorityID = NEWID()\r\n" +
                "INSERT INTO [ProductionOrderPriority] (\r\n" +
                "	[GProductionOrderPriorityID],\r\n" +
                "	[ProductionOrderPriorityNo],\r\n" +
                "	[ProductionOrderPriorityDate],\r\n" +
                "	[PriorityDesc]\r\n" +
                ") VALUES (\r\n" +
                "	@GProductionOrderPriorityID,\r\n" +
                "	@ProductionOrderPriorityNo,\r\n" +
                "	@ProductionOrderPriorityDate,\r\n" +
                "	@PriorityDesc\r\n" +
                ")\r\n" +
                "SELECT @GProductionOrderPriorityID AS GProductionOrderPriorityID";
            ExecuteCommand(str);

            // Adds the four optional references, each defaulting to NULL, so the three-argument
            // call still works.
            str = "ALTER PROCEDURE [dbo].[usp_ProductionOrderPriorityInsert] (\r\n" +
                  "	@ProductionOrderPriorityNo nvarchar(10),\r\n" +
                  "	@ProductionOrderPriorityDate nvarchar(10),\r\n" +
                  "	@PriorityDesc nvarchar(200),\r\n" +
                  "    @GSaleRequestID uniqueidentifier = NULL,\r\n" +
                  "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                  "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                  "    @MasrafUnitId uniqueidentifier = NULL\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "DECLARE @GProductionOrderPriorityID uniqueidentifier\r\n" +
                  "SET @GProductionOrderPriorityID = NEWID()\r\n" +
                  "INSERT INTO [ProductionOrderPriority] (\r\n" +
                  "	[GProductionOrderPriorityID],\r\n" +
                  "	[ProductionOrderPriorityNo],\r\n" +
                  "	[ProductionOrderPriorityDate],\r\n" +
                  "	[PriorityDesc],\r\n" +
                  "    [GSaleRequestID],\r\n" +
                  "    [CenterProjectId1],\r\n" +
                  "    [CenterProjectId2],\r\n" +
                  "    [MasrafUnitId]\r\n" +
                  ") VALUES (\r\n" +
                  "	@GProductionOrderPriorityID,\r\n" +
                  "	@ProductionOrderPriorityNo,\r\n" +
                  "	@ProductionOrderPriorityDate,\r\n" +
                  "	@PriorityDesc,\r\n" +
                  "    @GSaleRequestID,\r\n" +
                  "    @CenterProjectId1,\r\n" +
                  "    @CenterProjectId2,\r\n" +
                  "    @MasrafUnitId\r\n" +
                  ")\r\n" +
                  "SELECT @GProductionOrderPriorityID AS GProductionOrderPriorityID";
            ExecuteCommand(str);

            #endregion

            #region usp_ProductionOrderPrioritySelect

            str = "CREATE PROCEDURE [dbo].[usp_ProductionOrderPrioritySelect] (\r\n" +
                        "	@GProductionOrderPriorityID uniqueidentifier\r\n" +
                        ")\r\n" +
                        "AS\r\n" +
                        "SET NOCOUNT ON\r\n" +
                        "SELECT\r\n" +
                        "	[GProductionOrderPriorityID],\r\n" +
                        "	[ProductionOrderPriorityID],\r\n" +
                        "	[ProductionOrderPriorityNo],\r\n" +
                        "	[ProductionOrderPriorityDate],\r\n" +
                        "	[PriorityDesc]\r\n" +
                        "FROM\r\n" +
                        "	[ProductionOrderPriority]\r\n" +
                        "WHERE\r\n" +
                        "	[GProductionOrderPriorityID] = @GProductionOrderPriorityID";
            ExecuteCommand(str);

            // Final form: the header's own columns plus the sale request number and customer name,
            // MasrafUnit code and name, and two center-project codes and names. All lookups are
            // LEFT OUTER JOINs, so the header is returned even when every reference is NULL.
            str = "ALTER PROCEDURE [dbo].[usp_ProductionOrderPrioritySelect] (\r\n" +
                  "	@GProductionOrderPriorityID uniqueidentifier\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "SELECT ProductionOrderPriority.*, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1,\r\n" +
                  "    Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" +
                  "FROM [ProductionOrderPriority] LEFT OUTER JOIN\r\n" +
                  "    dbo.View_SaleRequestMaster AS Sr ON ProductionOrderPriority.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                  "    dbo.View_CenterProjects AS Vcp1 ON ProductionOrderPriority.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                  "    dbo.View_CenterProjects AS Vcp2 ON ProductionOrderPriority.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                  "    dbo.MasrafUnit AS Mu ON ProductionOrderPriority.MasrafUnitId = Mu.MasrafUnitId\r\n" +
                  "WHERE [GProductionOrderPriorityID] = @GProductionOrderPriorityID";
            ExecuteCommand(str);

            #endregion

            #region usp_ProductionOrderPrioritySelectAll

            str = "CREATE PROCEDURE [dbo].[usp_ProductionOrderPrioritySelectAll] AS\r\n" +
                        "SET NOCOUNT ON\r\n" +
                        "SELECT\r\n" +
                        "	[GProductionOrderPriorityID],\r\n" +
                        "	[ProductionOrderPriorityID],\r\n" +
                        "	[ProductionOrderPriorityNo],\r\n" +
                        "	[ProductionOrderPriorityDate],\r\n" +
                        "	[PriorityDesc]\r\n" +
                        "FROM\r\n" +
                        "	[ProductionOrderPriority]";
            ExecuteCommand(str);

            // Returns the same columns as the single-header select for every priority header,
            // unfiltered and unsorted.
            str = "ALTER PROCEDURE [dbo].[usp_ProductionOrderPrioritySelectAll] AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "SELECT ProductionOrderPriority.*, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1,\r\n" +
                  "    Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" +
                  "FROM [ProductionOrderPriority] LEFT OUTER JOIN\r\n" +
                  "    dbo.View_SaleRequestMaster AS Sr ON ProductionOrderPriority.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                  "    dbo.View_CenterProjects AS Vcp1 ON ProductionOrderPriority.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                  "    dbo.View_CenterProjects AS Vcp2 ON ProductionOrderPriority.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                  "    dbo.MasrafUnit AS Mu ON ProductionOrderPriority.MasrafUnitId = Mu.MasrafUnitId";
            ExecuteCommand(str);

            #endregion

            #region usp_ProductionOrderPriorityUpdate

            // Rewrites number, date and description of the header matched by GUID. If no header
            // has that GUID, no rows change and no error is raised.
            str = "CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityUpdate] (\r\n" +
                        "	@GProductionOrderPriorityID uniqueidentifier,\r\n" +
                        "	@ProductionOrderPriorityID int,\r\n" +
                        "	@ProductionOrderPriorityNo nvarchar(10),\r\n" +
                        "	@ProductionOrderPriorityDate nvarchar(10),\r\n" +
                        "	@PriorityDesc nvarchar(200)\r\n" +
                        ")\r\n" +
                        "AS\r\n" +
                        "SET NOCOUNT ON\r\n" +
                        "UPDATE\r\n" +
                        "	[ProductionOrderPriority]\r\n" +
                        "SET\r\n" +
                        "	[ProductionOrderPriorityNo] = @ProductionOrderPriorityNo,\r\n" +
                        "	[ProductionOrderPriorityDate] = @ProductionOrderPriorityDate,\r\n" +
                        "	[PriorityDesc] = @PriorityDesc\r\n" +
                        "WHERE\r\n" +
                        "	[GProductionOrderPriorityID] = @GProductionOrderPriorityID";
            ExecuteCommand(str);

            // As in the plan update, omitted references are written as NULL over any stored
            // values.
            str = "ALTER PROCEDURE [dbo].[usp_ProductionOrderPriorityUpdate] (\r\n" +
                  "	@GProductionOrderPriorityID uniqueidentifier,\r\n" +
                  "	@ProductionOrderPriorityID int,\r\n" +
                  "	@ProductionOrderPriorityNo nvarchar(10),\r\n" +
                  "	@ProductionOrderPriorityDate nvarchar(10),\r\n" +
                  "	@PriorityDesc nvarchar(200),\r\n" +
                  "    @GSaleRequestID uniqueidentifier = null,\r\n" +
                  "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                  "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                  "    @MasrafUnitId uniqueidentifier = NULL\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "UPDATE\r\n" +
                  "	[ProductionOrderPriority]\r\n" +
                  "SET\r\n" +
                  "	[ProductionOrderPriorityNo] = @ProductionOrderPriorityNo,\r\n" +
                  "	[ProductionOrderPriorityDate] = @ProductionOrderPriorityDate,\r\n" +
                  "	[PriorityDesc] = @PriorityDesc,\r\n" +
                  "    [GSaleRequestID] =  @GSaleRequestID,\r\n" +
                  "    [CenterProjectId1] = @CenterProjectId1,\r\n" +
                  "    [CenterProjectId2] = @CenterProjectId2,\r\n" +
                  "    [MasrafUnitId] = @MasrafUnitId\r\n" +
                  "WHERE\r\n" +
                  "	[GProductionOrderPriorityID] = @GProductionOrderPriorityID";
            ExecuteCommand(str);

            #endregion

            #region usp_ProductionOrderPriorityDelete

            // Deleting a header removes its priority lines by cascade. While any plan still
            // references the header, the delete is refused with a foreign key error, and nothing
            // is deleted.
            str = "CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityDelete] (\r\n" +
                "	@GProductionOrderPriorityID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM\r\n" +
                "	[ProductionOrderPriority]\r\n" +
                "WHERE\r\n" +
                "	[GProductionOrderPriorityID] = @GProductionOrderPriorityID";
            ExecuteCommand(str);

            #endregion

            #region usp_ProductionOrderPriorityDetailInsert

            // Inserts one priority line under an existing header, which the foreign key enforces,
            // and returns its new GUID. GProductionOrderId has no declared key here, so the value
            // is stored as given.
            str = "CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailInsert] (\r\n" +
                        "	@GProductionOrderPriorityID uniqueidentifier,\r\n" +
                        "	@PriorityNo int,\r\n" +
                        "	@GProductionOrderId uniqueidentifier,\r\n" +
                        "	@PriorityDetailDesc nvarchar(200)\r\n" +
                        ")\r\n" +
                        "AS\r\n" +
                        "SET NOCOUNT ON\r\n" +
                        "DECLARE @GProductionOrderPriorityDetailID uniqueidentifier\r\n" +
                        "SET @GProductionOrderPriorityDetailID = NEWID()\r\n" +
                        "INSERT INTO [ProductionOrderPriorityDetail] (\r\n" +
                        "	[GProductionOrderPriorityDetailID],\r\n" +
                        "	[GProductionOrderPriorityID],\r\n" +
                        "	[PriorityNo],\r\n" +
                        "	[GProductionOrderId],\r\n" +
                        "	[PriorityDetailDesc]\r\n" +
                        ") VALUES (\r\n" +
                        "	@GProductionOrderPriorityDetailID,\r\n" +
                        "	@GProductionOrderPriorityID,\r\n" +
                        "	@PriorityNo,\r\n" +
                        "	@GProductionOrderId,\r\n" +
                        "	@PriorityDetailDesc\r\n" +
                        ")\r\n" +
                        "SELECT @GProductionOrderPriorityDetailID AS GProductionOrderPriorityDetailID";
            ExecuteCommand(str);

            // Adds the four optional references, each defaulting to NULL, after the original four
            // arguments.
            str = "ALTER PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailInsert] (\r\n" +
                  "	@GProductionOrderPriorityID uniqueidentifier,\r\n" +
                  "	@PriorityNo int,\r\n" +
                  "	@GProductionOrderId uniqueidentifier,\r\n" +
                  "	@PriorityDetailDesc nvarchar(200),\r\n" +
                  "    @GSaleRequestID uniqueidentifier = null,\r\n" +
                  "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                  "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                  "    @MasrafUnitId uniqueidentifier = NULL\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "DECLARE @GProductionOrderPriorityDetailID uniqueidentifier\r\n" +
                  "SET @GProductionOrderPriorityDetailID = NEWID()\r\n" +
                  "INSERT INTO [ProductionOrderPriorityDetail] (\r\n" +
                  "	[GProductionOrderPriorityDetailID],\r\n" +
                  "	[GProductionOrderPriorityID],\r\n" +
                  "	[PriorityNo],\r\n" +
                  "	[GProductionOrderId],\r\n" +
                  "	[PriorityDetailDesc],\r\n" +
                  "    [GSaleRequestID],\r\n" +
                  "    [CenterProjectId1],\r\n" +
                  "    [CenterProjectId2],\r\n" +
                  "    [MasrafUnitId]\r\n" +
                  ") VALUES (\r\n" +
                  "	@GProductionOrderPriorityDetailID,\r\n" +
                  "	@GProductionOrderPriorityID,\r\n" +
                  "	@PriorityNo,\r\n" +
                  "	@GProductionOrderId,\r\n" +
                  "	@PriorityDetailDesc,\r\n" +
                  "    @GSaleRequestID,\r\n" +
                  "    @CenterProjectId1,\r\n" +
                  "    @CenterProjectId2,\r\n" +
                  "    @MasrafUnitId\r\n" +
                  ")\r\n" +
                  "SELECT @GProductionOrderPriorityDetailID AS GProductionOrderPriorityDetailID";
            ExecuteCommand(str);

            #endregion

            #region usp_ProductionOrderPriorityDetailSelect

            // The initial body joins the line to its production order and that order's customer.
            // The ALTER keeps these joins and adds the reference lookups.
            str = "CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailSelect] (\r\n" +
                        "	@GProductionOrderPriorityDetailID uniqueidentifier\r\n" +
                        ")\r\n" +
                        "AS\r\n" +
                        "SET NOCOUNT ON\r\n" +
                        "SELECT     dbo.ProductionOrderPriorityDetail.GProductionOrderPriorityDetailID, dbo.ProductionOrderPriorityDetail.ProductionOrderPriorityDetailID,\r\n" +
                        "                      dbo.ProductionOrderPriorityDetail.GProductionOrderPriorityID, dbo.ProductionOrderPriorityDetail.PriorityNo, dbo.ProductionOrderPriorityDetail.GProductionOrderId,\r\n" +
                        "                      dbo.ProductionOrderPriorityDetail.PriorityDetailDesc, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, dbo.ProductionOrder.AtfNo,\r\n" +
                        "                      dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName\r\n" +
                        "FROM         dbo.ProductionOrder INNER JOIN\r\n" +
                        "                      dbo.ProductionOrderPriorityDetail ON dbo.ProductionOrder.GProductionOrderId = dbo.ProductionOrderPriorityDetail.GProductionOrderId INNER JOIN\r\n" +
                        "                      dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID\r\n" +
                        "WHERE\r\n" +
                        "	[GProductionOrderPriorityDetailID] = @GProductionOrderPriorityDetailID";
            ExecuteCommand(str);

            // Returns one priority line with its production order's OrderNo, OrderDate and AtfNo
            // and the order's customer number and name. ProductionOrder and tblCustomer are INNER
            // JOINs. A line whose production order is absent, or whose order's customer is absent,
            // therefore gives an empty result. The four references use LEFT OUTER JOINs and only
            // blank their names.
            str = "ALTER PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailSelect] (\r\n" +
                  "	@GProductionOrderPriorityDetailID uniqueidentifier\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "SELECT     dbo.ProductionOrderPriorityDetail.*, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, dbo.ProductionOrder.AtfNo,\r\n" +
                  "                      dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName,Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,\r\n" +
                  "    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" +
                  "FROM         dbo.ProductionOrder INNER JOIN\r\n" +
                  "                      dbo.ProductionOrderPriorityDetail ON dbo.ProductionOrder.GProductionOrderId = dbo.ProductionOrderPriorityDetail.GProductionOrderId INNER JOIN\r\n" +
                  "                      dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN\r\n" +
                  "     dbo.View_SaleRequestMaster AS Sr ON ProductionOrderPriorityDetail.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                  "     dbo.View_CenterProjects AS Vcp1 ON ProductionOrderPriorityDetail.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                  "     dbo.View_CenterProjects AS Vcp2 ON ProductionOrderPriorityDetail.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                  "     dbo.MasrafUnit AS Mu ON ProductionOrderPriorityDetail.MasrafUnitId = Mu.MasrafUnitId\r\n" +
                  "WHERE\r\n" +
                  "	[GProductionOrderPriorityDetailID] = @GProductionOrderPriorityDetailID";
            ExecuteCommand(str);

            #endregion

            #region usp_ProductionOrderPriorityDetailSelectByGProductionOrderPriorityID

            str = "CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailSelectByGProductionOrderPriorityID]\r\n" +
                        "(\r\n" +
                        "	@GProductionOrderPriorityID uniqueidentifier\r\n" +
                        ")\r\n" +
                        "AS\r\n" +
                        "SET NOCOUNT ON\r\n" +
                        "SELECT dbo.ProductionOrderPriorityDetail.*, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, dbo.ProductionOrder.AtfNo,\r\n" +
                        "    dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName\r\n" +
                        "FROM dbo.ProductionOrder INNER JOIN\r\n" +
                        "    dbo.ProductionOrderPriorityDetail ON dbo.ProductionOrder.GProductionOrderId = dbo.ProductionOrderPriorityDetail.GProductionOrderId LEFT OUTER JOIN\r\n" +
                        "    dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID\r\n" +
                        "WHERE [GProductionOrderPriorityID] = @GProductionOrderPriorityID";
            ExecuteCommand(str);

            // Returns all lines of one header. Unlike the single-line and all-lines selects,
            // tblCustomer is a LEFT OUTER JOIN here. A line whose production order has no matching
            // customer still appears, with CustNo and CustName NULL. Lines whose production order
            // is absent are still dropped by the INNER JOIN to ProductionOrder.
            str = "ALTER PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailSelectByGProductionOrderPriorityID]\r\n" +
                  "(\r\n" +
                  "	@GProductionOrderPriorityID uniqueidentifier\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "SELECT   dbo.ProductionOrderPriorityDetail.*, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, dbo.ProductionOrder.AtfNo,\r\n" +
                  "    dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName,Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,\r\n" +
                  "    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" +
                  "FROM dbo.ProductionOrder INNER JOIN\r\n" +
                  "    dbo.ProductionOrderPriorityDetail ON dbo.ProductionOrder.GProductionOrderId = dbo.ProductionOrderPriorityDetail.GProductionOrderId LEFT OUTER JOIN\r\n" +
                  "    dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN\r\n" +
                  "    dbo.View_SaleRequestMaster AS Sr ON ProductionOrderPriorityDetail.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                  "    dbo.View_CenterProjects AS Vcp1 ON ProductionOrderPriorityDetail.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                  "    dbo.View_CenterProjects AS Vcp2 ON ProductionOrderPriorityDetail.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                  "    dbo.MasrafUnit AS Mu ON ProductionOrderPriorityDetail.MasrafUnitId = Mu.MasrafUnitId\r\n" +
                  "WHERE\r\n" +
                  "	[GProductionOrderPriorityID] = @GProductionOrderPriorityID";
            ExecuteCommand(str);

            #endregion

            #region usp_ProductionOrderPriorityDetailSelectAll

            str = "CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailSelectAll] AS\r\n" +
                        "SET NOCOUNT ON\r\n" +
                        "SELECT     dbo.ProductionOrderPriorityDetail.GProductionOrderPriorityDetailID, dbo.ProductionOrderPriorityDetail.ProductionOrderPriorityDetailID,\r\n" +
                        "                      dbo.ProductionOrderPriorityDetail.GProductionOrderPriorityID, dbo.ProductionOrderPriorityDetail.PriorityNo, dbo.ProductionOrderPriorityDetail.GProductionOrderId,\r\n" +
                        "                      dbo.ProductionOrderPriorityDetail.PriorityDetailDesc, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, dbo.ProductionOrder.AtfNo,\r\n" +
                        "                      dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName\r\n" +
                        "FROM         dbo.ProductionOrder INNER JOIN\r\n" +
                        "                      dbo.ProductionOrderPriorityDetail ON dbo.ProductionOrder.GProductionOrderId = dbo.ProductionOrderPriorityDetail.GProductionOrderId INNER JOIN\r\n" +
                        "                      dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID";
            ExecuteCommand(str);

            // Returns every priority line across all headers, with the same INNER JOIN to
            // tblCustomer as the single-line select. It can therefore return fewer rows than the
            // per-header select summed over all headers when some order has no matching customer.
            str = "ALTER PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailSelectAll] AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "SELECT     dbo.ProductionOrderPriorityDetail.*, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, dbo.ProductionOrder.AtfNo,\r\n" +
                  "                      dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName,Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,\r\n" +
                  "    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" +
                  "FROM         dbo.ProductionOrder INNER JOIN\r\n" +
                  "                      dbo.ProductionOrderPriorityDetail ON dbo.ProductionOrder.GProductionOrderId = dbo.ProductionOrderPriorityDetail.GProductionOrderId INNER JOIN\r\n" +
                  "                      dbo.tblCustomer ON dbo.ProductionOrder.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN\r\n" +
                  "     dbo.View_SaleRequestMaster AS Sr ON ProductionOrderPriorityDetail.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                  "     dbo.View_CenterProjects AS Vcp1 ON ProductionOrderPriorityDetail.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                  "     dbo.View_CenterProjects AS Vcp2 ON ProductionOrderPriorityDetail.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                  "     dbo.MasrafUnit AS Mu ON ProductionOrderPriorityDetail.MasrafUnitId = Mu.MasrafUnitId";
            ExecuteCommand(str);

            #endregion

            #region usp_ProductionOrderPriorityDetailDelete

            // Deletes one priority line by its GUID. The header and the other lines stay, and the
            // remaining PriorityNo values are not renumbered.
            str = "CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailDelete] (\r\n" +
                "	@GProductionOrderPriorityDetailID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM\r\n" +
                "	[ProductionOrderPriorityDetail]\r\n" +
                "WHERE\r\n" +
                "	[GProductionOrderPriorityDetailID] = @GProductionOrderPriorityDetailID";
            ExecuteCommand(str);

            #endregion

            #region usp_ProductionOrderPriorityDetailDeleteByGProductionOrderPriorityID

            // Deletes every line of one header and keeps the header itself.
            str = "CREATE PROCEDURE [dbo].[usp_ProductionOrderPriorityDetailDeleteByGProductionOrderPriorityID] (\r\n" +
                "	@GProductionOrderPriorityID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM\r\n" +
                "	[ProductionOrderPriorityDetail]\r\n" +
                "WHERE\r\n" +
                "	[GProductionOrderPriorityID] = @GProductionOrderPriorityID";
            ExecuteCommand(str);

            #endregion

            #region IndEstimatePlanningDetailInv

            // Allocation rows for plan lines: each row ties one line and its plan to a warehouse
            // GInvId with two quantities. The generator procedures sum Amount per line and compare
            // it with the line's Amount to find the shortfall. A positive TransferAmount from a
            // warehouse other than the line's own becomes a transfer request item.
            // GEstimatePlanningId repeats the line's plan, so allocations can be found or deleted
            // by plan without joining through the lines.
            str = "CREATE TABLE [dbo].[IndEstimatePlanningDetailInv](\r\n" +
                        "	[GEstimatePlanningDetailInvId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                        "	[GEstimatePlanningDetailId] [uniqueidentifier] NOT NULL,\r\n" +
                        "	[GEstimatePlanningId] [uniqueidentifier] NOT NULL,\r\n" +
                        "	[GInvId] [uniqueidentifier] NOT NULL,\r\n" +
                        "	[Amount] [decimal](20, 8) NOT NULL,\r\n" +
                        "	[TransferAmount] [numeric](20, 8) NOT NULL,\r\n" +
                        " CONSTRAINT [PK_EstimatePlanningDetailInv] PRIMARY KEY CLUSTERED\r\n" +
                        "(\r\n" +
                        "	[GEstimatePlanningDetailInvId] ASC\r\n" +
                        ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                        ") ON [PRIMARY]";
            // The table must exist before the constraints below, and the line table it references
            // was created earlier in this method.
            ExecuteCommand(str);

            // TransferAmount defaults to 0, and the transfer generator reads only rows where it is
            // above 0. The key to the line cascades, so deleting a line removes its allocations.
            // The key to the plan has no cascade clause.
            str = "ALTER TABLE [dbo].[IndEstimatePlanningDetailInv] ADD  CONSTRAINT [DF_EstimatePlanningDetailInv_GEstimatePlanningDetailInvId]  DEFAULT (newid()) FOR [GEstimatePlanningDetailInvId]\r\n" +
                  "ALTER TABLE [dbo].[IndEstimatePlanningDetailInv] ADD  CONSTRAINT [DF_EstimatePlanningDetailInv_TransferAmount]  DEFAULT ((0)) FOR [TransferAmount]\r\n" +
                  "ALTER TABLE [dbo].[IndEstimatePlanningDetailInv]  WITH CHECK ADD  CONSTRAINT [FK_IndEstimatePlanningDetailInv_IndEstimatePlanning] FOREIGN KEY([GEstimatePlanningId])\r\n" +
                  "REFERENCES [dbo].[IndEstimatePlanning] ([GEstimatePlanningID])\r\n" +
                  "ALTER TABLE [dbo].[IndEstimatePlanningDetailInv] CHECK CONSTRAINT [FK_IndEstimatePlanningDetailInv_IndEstimatePlanning]\r\n" +
                  "ALTER TABLE [dbo].[IndEstimatePlanningDetailInv]  WITH CHECK ADD  CONSTRAINT [FK_IndEstimatePlanningDetailInv_IndEstimatePlanningDetail] FOREIGN KEY([GEstimatePlanningDetailId])\r\n" +
                  "REFERENCES [dbo].[IndEstimatePlanningDetail] ([GEstimatePlanningDetailID])\r\n" +
                  "ON DELETE CASCADE\r\n" +
                  "ALTER TABLE [dbo].[IndEstimatePlanningDetailInv] CHECK CONSTRAINT [FK_IndEstimatePlanningDetailInv_IndEstimatePlanningDetail]";
            ExecuteCommand(str);

            // Clears every allocation row of one plan, matched by the plan id stored on the row
            // itself, without touching the lines.
            str = "CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningDetailInvDeleteByGEstimatePlanningID]\r\n" +
                  "(\r\n" +
                  "	@GEstimatePlanningId uniqueidentifier\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "DELETE FROM\r\n" +
                  "	[IndEstimatePlanningDetailInv]\r\n" +
                  "WHERE\r\n" +
                  "	[GEstimatePlanningId] = @GEstimatePlanningId";
            ExecuteCommand(str);

            // Inserts one allocation with a GUID made by NEWID() and returns it as a one-row
            // result. The foreign keys reject a line or plan id that does not exist.
            str = "CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningDetailInvInsert]\r\n" +
                  "(\r\n" +
                  "	@GEstimatePlanningId uniqueidentifier,\r\n" +
                  "	@GEstimatePlanningDetailId uniqueidentifier,\r\n" +
                  "	@GInvId uniqueidentifier,\r\n" +
                  "	@Amount decimal(20, 8),\r\n" +
                  "	@TransferAmount decimal(20, 8)\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "DECLARE @GEstimatePlanningDetailInvId uniqueidentifier\r\n" +
                  "SET @GEstimatePlanningDetailInvId = NEWID()\r\n" +
                  "INSERT INTO [IndEstimatePlanningDetailInv] (\r\n" +
                  "	[GEstimatePlanningDetailInvId],\r\n" +
                  "	[GEstimatePlanningDetailId],\r\n" +
                  "	[GEstimatePlanningId],\r\n" +
                  "	[GInvId],\r\n" +
                  "	[Amount],\r\n" +
                  "	[TransferAmount]\r\n" +
                  ") VALUES (\r\n" +
                  "	@GEstimatePlanningDetailInvId,\r\n" +
                  "	@GEstimatePlanningDetailId,\r\n" +
                  "	@GEstimatePlanningId,\r\n" +
                  "	@GInvID,\r\n" +
                  "	@Amount,\r\n" +
                  "	@TransferAmount\r\n" +
                  ")\r\n" +
                  "SELECT @GEstimatePlanningDetailInvId AS GEstimatePlanningDetailInvId";
            ExecuteCommand(str);

            // Puts both quantity columns on decimal(20, 8), matching the line table's Amount and
            // the procedure parameters.
            str = "ALTER TABLE [dbo].[IndEstimatePlanningDetailInv] ALTER COLUMN Amount decimal(20, 8)\r\n" +
                  "ALTER TABLE [dbo].[IndEstimatePlanningDetailInv] ALTER COLUMN TransferAmount decimal(20, 8)\r\n" +
                  "ALTER TABLE dbo.IndEstimatePlanningDetailInv ADD\r\n" +
                  "	GSaleRequestID uniqueidentifier NULL,\r\n" +
                  "	CenterProjectId1 uniqueidentifier NULL,\r\n" +
                  "    CenterProjectId2 uniqueidentifier NULL,\r\n" +
                  "    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(str);

            // Adds the four optional references after the five original arguments, each defaulting
            // to NULL, so existing five-argument calls keep their meaning.
            str = "ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningDetailInvInsert]\r\n" +
                  "(\r\n" +
                  "	@GEstimatePlanningId uniqueidentifier,\r\n" +
                  "	@GEstimatePlanningDetailId uniqueidentifier,\r\n" +
                  "	@GInvId uniqueidentifier,\r\n" +
                  "	@Amount decimal(20, 8),\r\n" +
                  "	@TransferAmount decimal(20, 8),\r\n" +
                  "    @GSaleRequestID uniqueidentifier = null,\r\n" +
                  "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                  "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                  "    @MasrafUnitId uniqueidentifier = NULL\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "DECLARE @GEstimatePlanningDetailInvId uniqueidentifier\r\n" +
                  "SET @GEstimatePlanningDetailInvId = NEWID()\r\n" +
                  "INSERT INTO [IndEstimatePlanningDetailInv] (\r\n" +
                  "	[GEstimatePlanningDetailInvId],\r\n" +
                  "	[GEstimatePlanningDetailId],\r\n" +
                  "	[GEstimatePlanningId],\r\n" +
                  "	[GInvId],\r\n" +
                  "	[Amount],\r\n" +
                  "	[TransferAmount],\r\n" +
                  "    [GSaleRequestID],\r\n" +
                  "    [CenterProjectId1],\r\n" +
                  "    [CenterProjectId2],\r\n" +
                  "    [MasrafUnitId]\r\n" +
                  ") VALUES (\r\n" +
                  "	@GEstimatePlanningDetailInvId,\r\n" +
                  "	@GEstimatePlanningDetailId,\r\n" +
                  "	@GEstimatePlanningId,\r\n" +
                  "	@GInvID,\r\n" +
                  "	@Amount,\r\n" +
                  "	@TransferAmount,\r\n" +
                  "    @GSaleRequestID,\r\n" +
                  "    @CenterProjectId1,\r\n" +
                  "    @CenterProjectId2,\r\n" +
                  "    @MasrafUnitId\r\n" +
                  ")\r\n" +
                  "SELECT @GEstimatePlanningDetailInvId AS GEstimatePlanningDetailInvId";
            ExecuteCommand(str);

            // The initial body returns only the allocation's own columns with warehouse code and
            // name. The ALTER below adds the line's item and references.
            str = "CREATE PROCEDURE [dbo].[usp_IndEstimatePlanningDetailInvSelectByGEstimatePlanningID]\r\n" +
                  "(\r\n" +
                  "	@GEstimatePlanningId uniqueidentifier\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "SELECT IEP.GEstimatePlanningDetailInvId, IEP.GEstimatePlanningDetailId, IEP.GEstimatePlanningId, IEP.GInvId,\r\n" +
                  "    IEP.Amount, IEP.TransferAmount, dbo.tblInv.InvCode, dbo.tblInv.InvName\r\n" +
                  "FROM   dbo.IndEstimatePlanningDetailInv AS IEP INNER JOIN dbo.tblInv ON IEP.GInvId = dbo.tblInv.GInvID\r\n" +
                  "WHERE [GEstimatePlanningId] = @GEstimatePlanningId";
            ExecuteCommand(str);

            // Final form: each allocation of one plan, joined to its line for the item (GKalaID,
            // KalaNo, KalaName, vahed1, FaniNo), the line's GCbId with code and name, and the
            // line's four references. The references come from the line IED, not from the
            // allocation row. INNER JOINs to tblInv, the line and tblKala drop allocations whose
            // warehouse, line or item row is absent. The WHERE qualifies the plan id with IEP
            // because the joined line table has a plan id column too.
            str = "ALTER PROCEDURE [dbo].[usp_IndEstimatePlanningDetailInvSelectByGEstimatePlanningID]\r\n" +
                  "(\r\n" +
                  "	@GEstimatePlanningId uniqueidentifier\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "SET NOCOUNT ON\r\n" +
                  "SELECT IEP.*, Inv.InvCode, Inv.InvName, IED.GKalaID, KalaNo, KalaName, vahed1, FaniNo, IED.GCbId, VCP.SubDetailCode AS CbCode, VCP.SubDetailName AS CbName,\r\n" +
                  "	Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,\r\n" +
                  "	Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" +
                  "FROM  dbo.IndEstimatePlanningDetailInv AS IEP INNER JOIN dbo.tblInv AS Inv ON IEP.GInvId = Inv.GInvID INNER JOIN\r\n" +
                  "	dbo.IndEstimatePlanningDetail AS IED ON IEP.GEstimatePlanningDetailId = IED.GEstimatePlanningDetailID INNER JOIN\r\n" +
                  "	dbo.tblKala AS Kala ON IED.GKalaID = Kala.GKalaID LEFT OUTER JOIN\r\n" +
                  "	View_CenterProjects AS VCP ON VCp.gID = IED.GCbId LEFT OUTER JOIN\r\n" +
                  "     dbo.View_SaleRequestMaster AS Sr ON IED.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                  "     dbo.View_CenterProjects AS Vcp1 ON IED.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                  "     dbo.View_CenterProjects AS Vcp2 ON IED.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                  "     dbo.MasrafUnit AS Mu ON IED.MasrafUnitId = Mu.MasrafUnitId\r\n" +
                  "WHERE IEP.[GEstimatePlanningId] = @GEstimatePlanningId";
            ExecuteCommand(str);

            #endregion

            #region usp_IndEstimatePlanning_TransferRequest

            // Adds a nullable GEstimatePlanningID to the three document tables the generators
            // write. Each generator stamps its rows with the plan id. On its next run for the same
            // plan, it finds and deletes those rows by this column before writing new ones. Rows
            // created elsewhere keep NULL and are never matched.
            str = "ALTER TABLE dbo.TransferRequest ADD GEstimatePlanningID uniqueidentifier NULL\r\n" +
                        "ALTER TABLE dbo.RequestKalaMaster ADD GEstimatePlanningID uniqueidentifier NULL\r\n" +
                        "ALTER TABLE dbo.ProductionOrder ADD GEstimatePlanningID uniqueidentifier NULL";
            // The three ALTER TABLE statements share one string, and each table must already
            // exist, since this step only adds a column to it.
            ExecuteCommand(str);

            // Creates the procedure with a one-line SELECT body so that it exists. The ALTER that
            // follows gives it its parameters and final body.
            str = "CREATE PROCEDURE [dbo].[usp_IndEstimatePlanning_TransferRequest]\r\n" +
                  "AS\r\n" +
                  "SELECT * FROM IndEstimatePlanningDetail";
            ExecuteCommand(str);

            // Rebuilds one plan's transfer requests. It deletes the plan's earlier request items
            // and then their headers, so each run replaces rather than adds; items go first so
            // none point at a removed header. Numbering starts from the highest TransferRequestNo
            // cast to int, or 0 on an empty table, and a stored number that will not convert
            // raises an error. One header is written per distinct allocation warehouse, line
            // warehouse and GCbId. Only allocations with TransferAmount above 0, from a warehouse
            // other than the line's, count. FinancialYear takes the first four characters of
            // @CreatedDate.
            str = "ALTER PROCEDURE [dbo].[usp_IndEstimatePlanning_TransferRequest]\r\n" +
                  "(\r\n" +
                  "	@GEstimatePlanningId uniqueidentifier,\r\n" +
                  "	@CreatedDate nvarchar(10),\r\n" +
                  "	@GuCode uniqueidentifier\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "BEGIN\r\n" +
                  "	DELETE FROM TransferRequestItems WHERE GTransferRequestID IN (SELECT GTransferRequestID FROM TransferRequest WHERE GEstimatePlanningId = @GEstimatePlanningId)\r\n" +
                  "	DELETE FROM TransferRequest WHERE GEstimatePlanningId = @GEstimatePlanningId\r\n" +
                  "	DECLARE @RequestNo int\r\n" +
                  "	SELECT @RequestNo = ISNULL(MAX(CAST([TransferRequestNo] AS int)), 0) FROM [TransferRequest]\r\n" +
                  "	INSERT INTO [dbo].[TransferRequest] ([TransferRequestNo], [TransferRequestDate], [Description], [RegDate], [CreatedDate],\r\n" +
                  "		[LastUpdatedDate], [OkBy], [OkDate], [FinalStatusCode], [FinancialYear], [AtfNo], [GFromInvID], [GToInvID], [GCreatedBy],\r\n" +
                  "		[GSaleRequestId], [CenterProjectId1], [CenterProjectId2], [MasrafUnitId], [GEstimatePlanningID])\r\n" +
                  "	SELECT RIGHT('00000' + CAST(@RequestNo + ROW_NUMBER() OVER (ORDER BY GFromInvID) AS nvarchar(10)), 6), @CreatedDate AS [TransferRequestDate],\r\n" +
                  "		N'درخواست انتقال بین انبار به واسطه برنامه ریزی و تولید شماره ' + EstimatePlanningNo AS [Description],\r\n" +
                  "		@CreatedDate AS [RegDate], @CreatedDate AS [CreatedDate], '' [LastUpdatedDate], '' [OkBy], '' [OkDate], 1 AS [FinalStatusCode],\r\n" +
                  "		SUBSTRING(@CreatedDate, 1, 4) AS [FinancialYear], EstimatePlanningNo AS [AtfNo], [GFromInvID], [GToInvID], @GuCode AS [GCreatedBy],\r\n" +
                  "		NULL [GSaleRequestId], [CenterProjectId1], NULL [CenterProjectId2], NULL [MasrafUnitId], GEstimatePlanningID\r\n" +
                  "	FROM (SELECT DISTINCT Iep.GEstimatePlanningID, Iep.EstimatePlanningNo, Iev.GInvId AS [GFromInvID], Ied.GInvID AS [GToInvID], GCbId AS [CenterProjectId1]\r\n" +
                  "			FROM IndEstimatePlanning AS Iep INNER JOIN\r\n" +
                  "				 IndEstimatePlanningDetail AS Ied ON Ied.GEstimatePlanningID = Iep.GEstimatePlanningId INNER JOIN\r\n" +
                  "				IndEstimatePlanningDetailInv Iev ON Ied.GEstimatePlanningDetailID = Iev.GEstimatePlanningDetailId\r\n" +
                  "			WHERE TransferAmount > 0 AND Iev.GInvId <> Ied.GInvID AND Iep.GEstimatePlanningID = @GEstimatePlanningId) AS Trt\r\n" +
                  "	INSERT INTO [dbo].[TransferRequestItems] ([Quantityv1], [QualityCode], [RadyabiNo], [SefareshNo], [GTransferRequestID], [GKalaID],\r\n" +
                  "		[GSaleRequestId], [CenterProjectId1], [CenterProjectId2], [MasrafUnitId], [TransferItemsDesc])\r\n" +
                  "	SELECT [Quantityv1], 1 AS [QualityCode], '' AS [RadyabiNo], '' AS [SefareshNo], [GTransferRequestID], [GKalaID],\r\n" +
                  "				 NULL [GSaleRequestId], prt.[CenterProjectId1], NULL [CenterProjectId2], NULL [MasrafUnitId], '' [TransferItemsDesc]\r\n" +
                  "	FROM (SELECT Ied.GEstimatePlanningID, SUM(TransferAmount) AS [Quantityv1], [GKalaID], GCbId AS [CenterProjectId1],\r\n" +
                  "					Iev.GInvId AS [GFromInvID], Ied.GInvID AS [GToInvID]\r\n" +
                  "		   FROM IndEstimatePlanningDetail AS Ied INNER JOIN\r\n" +
                  "				IndEstimatePlanningDetailInv Iev ON Ied.GEstimatePlanningDetailID = Iev.GEstimatePlanningDetailId\r\n" +
                  "			WHERE TransferAmount > 0 AND Iev.GInvId <> Ied.GInvID AND Ied.GEstimatePlanningID = @GEstimatePlanningID\r\n" +
                  "			GROUP BY Ied.GEstimatePlanningID, [GKalaID], GCbId, Iev.GInvId, Ied.GInvID) AS prt INNER JOIN\r\n" +
                  "		TransferRequest AS Tr ON prt.GEstimatePlanningID = Tr.GEstimatePlanningId AND prt.GFromInvID = Tr.GFromInvID AND prt.GToInvID = Tr.GToInvID\r\n" +
                  "			AND (prt.CenterProjectId1 = Tr.CenterProjectId1 OR (prt.CenterProjectId1 IS NULL AND Tr.CenterProjectId1 IS NULL))\r\n" +
                  "	WHERE prt.GEstimatePlanningID = @GEstimatePlanningId\r\n" +
                  "	SELECT COUNT(*) AS TCount FROM TransferRequest WHERE GEstimatePlanningId = @GEstimatePlanningId\r\n" +
                  "END";
            // ROW_NUMBER over GFromInvID adds 1, 2, 3 and so on to the stored maximum, and
            // RIGHT('00000' + n, 6) pads the result to six characters. With a maximum of 41 and
            // two new headers, the numbers become 000042 and 000043, and a seven-digit number
            // keeps only its last six digits. Each item sums TransferAmount per item, GCbId and
            // warehouse pair, and attaches to the header with the same plan, warehouse pair and GCbId.
            // Example: item X needed at B, with allocation A at TransferAmount 4, yields one
            // A-to-B header carrying 4. The procedure returns the plan's header count as TCount.
            ExecuteCommand(str);

            #endregion

            #region usp_IndEstimatePlanning_RequestKala

            // Creates the procedure with a one-line SELECT body so that the ALTER below can
            // replace it.
            str = "CREATE PROCEDURE [dbo].[usp_IndEstimatePlanning_RequestKala]\r\n" +
                        "AS\r\n" +
                        "SELECT * FROM IndEstimatePlanningDetail";
            // The ALTER below needs the procedure to exist, so this call must come first.
            ExecuteCommand(str);

            // Rebuilds one plan's material requests, deleting the plan's earlier detail rows and
            // then headers first. For each line, Mojodi is the sum of Amount over its allocation
            // rows, taken through OUTER APPLY. Only lines whose item has InvKalaTypeID 2 or 6 and
            // whose Amount exceeds Mojodi are used. A line with no allocation rows has Mojodi
            // 0, so its whole Amount is requested. One header is written
            // per distinct line warehouse and GCbId, numbered like transfer requests, with
            // RequestKindCode 2, RequestStatus 1 and RequestTime '10:10'.
            str = "ALTER PROCEDURE [dbo].[usp_IndEstimatePlanning_RequestKala]\r\n" +
                  "(\r\n" +
                  "	@GEstimatePlanningId uniqueidentifier,\r\n" +
                  "	@CreatedDate nvarchar(10),\r\n" +
                  "	@GuCode uniqueidentifier\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "BEGIN\r\n" +
                  "	DELETE FROM [RequestKalaDetail] WHERE GRequestKalaMasterID IN (SELECT GRequestKalaMasterID FROM [RequestKalaMaster] WHERE GEstimatePlanningId = @GEstimatePlanningId)\r\n" +
                  "	DELETE FROM [RequestKalaMaster] WHERE GEstimatePlanningId = @GEstimatePlanningId\r\n" +
                  "	DECLARE @RequestNo int\r\n" +
                  "	SELECT @RequestNo = ISNULL(MAX(CAST([RequestNo] AS int)), 0) FROM [RequestKalaMaster]\r\n" +
                  "	INSERT INTO [RequestKalaMaster] ([RequestNo], [RequestDate], [AtfNumber], [RequestKindCode], [RequestStatus], [ReqDesc], [GInvID],\r\n" +
                  "									 [GCbID], [RequestTime], [GCreatedBy], [CreatedDate], [CenterProjectId1], [GEstimatePlanningID])\r\n" +
                  "	SELECT RIGHT('00000' + CAST(@RequestNo + ROW_NUMBER() OVER (ORDER BY GInvID) AS nvarchar(10)), 6), @CreatedDate AS [RequestDate],\r\n" +
                  "		EstimatePlanningNo AS [AtfNumber], 2, 1, N'درخواست کالا به واسطه برنامه ریزی و تولید شماره ' + EstimatePlanningNo AS [ReqDesc],\r\n" +
                  "		GInvID, GCbId, '10:10', @GuCode AS [GCreatedBy], @CreatedDate AS [CreatedDate], GCbId AS [CenterProjectId1], Iep.GEstimatePlanningID\r\n" +
                  "	FROM IndEstimatePlanning AS Iep INNER JOIN\r\n" +
                  "		(SELECT DISTINCT GInvID, GCbId, GEstimatePlanningID\r\n" +
                  "		 FROM IndEstimatePlanningDetail AS Ied INNER JOIN tblKala AS Kala ON Ied.GKalaID = Kala.GKalaID OUTER APPLY (\r\n" +
                  "				SELECT ISNULL(SUM(Amount), 0) AS Mojodi FROM IndEstimatePlanningDetailInv AS Iev WHERE Ied.GEstimatePlanningDetailID = Iev.GEstimatePlanningDetailId) AS MM\r\n" +
                  "		 WHERE Kala.InvKalaTypeID IN (2, 6) AND Ied.Amount > Mojodi AND Ied.GEstimatePlanningID = @GEstimatePlanningId) AS Ieed ON Ieed.GEstimatePlanningID = Iep.GEstimatePlanningId\r\n" +
                  "	WHERE Iep.GEstimatePlanningID = @GEstimatePlanningId\r\n" +
                  "	INSERT INTO [RequestKalaDetail] ([GRequestKalaMasterID], [GKalaID], [RequestAmount], [ApprovedAmount], [OrderedAmount], [CenterProjectId1], [KalaDescript],\r\n" +
                  "									 [SecUnitRequestAmount], [SecUnitApprovedAmount], [SecUnitOrderedAmount])\r\n" +
                  "	SELECT [GRequestKalaMasterID], Ied.GKalaID, Ied.Amount - Mojodi AS [RequestAmount], 0, 0, Ied.GCbID, '', 0, 0, 0\r\n" +
                  "	FROM IndEstimatePlanningDetail AS Ied INNER JOIN tblKala AS Kala ON Ied.GKalaID = Kala.GKalaID  INNER JOIN\r\n" +
                  "		[RequestKalaMaster] AS Tr ON Ied.GEstimatePlanningID = Tr.GEstimatePlanningId AND Ied.GInvID = Tr.GInvID\r\n" +
                  "			AND (Ied.GCbId = Tr.GCbID OR (Ied.GCbId IS NULL AND Tr.GCbID IS NULL)) OUTER APPLY (\r\n" +
                  "			SELECT ISNULL(SUM(Amount), 0) AS Mojodi FROM IndEstimatePlanningDetailInv AS Iev WHERE Ied.GEstimatePlanningDetailID = Iev.GEstimatePlanningDetailId) AS MM\r\n" +
                  "	WHERE Kala.InvKalaTypeID IN (2, 6) AND Ied.Amount > Mojodi AND Ied.GEstimatePlanningID = @GEstimatePlanningId\r\n" +
                  "	SELECT COUNT(*) AS TCount FROM [RequestKalaMaster] WHERE GEstimatePlanningId = @GEstimatePlanningId\r\n" +
                  "END";
            // Each qualifying line becomes a detail row under the header with the same plan,
            // warehouse and GCbId, and requests the shortfall. Example: a line with Amount 10 and
            // allocations of 4 and 3 has Mojodi 7 and requests 3. Approved, ordered and
            // second-unit amounts start at 0. The procedure returns the plan's header count as
            // TCount, which is 0 when no line qualifies.
            ExecuteCommand(str);

            #endregion

            #region usp_IndEstimatePlanning_ProductionOrder

            // Creates the procedure with a one-line SELECT body so that the ALTER below can
            // replace it.
            str = "CREATE PROCEDURE [dbo].[usp_IndEstimatePlanning_ProductionOrder]\r\n" +
                        "AS\r\n" +
                        "SELECT * FROM IndEstimatePlanningDetail";
            ExecuteCommand(str);

            // Rebuilds one plan's production orders the same way the material request procedure
            // builds requests, but for items with InvKalaTypeID 1 or 3. Earlier
            // ProductionOrderDetail rows are deleted before their ProductionOrder headers. One
            // order is written per distinct line warehouse and GCbId, numbered after the highest
            // OrderNo cast to int and padded to six characters. Each order gets
            // OrderCreateTypeCode 4, OrderStatusCode 1 and OrderTypeCode 1, with GCbId copied to
            // CenterProjectId1.
            str = "ALTER PROCEDURE [dbo].[usp_IndEstimatePlanning_ProductionOrder]\r\n" +
                  "(\r\n" +
                  "	@GEstimatePlanningId uniqueidentifier,\r\n" +
                  "	@CreatedDate nvarchar(10),\r\n" +
                  "	@GuCode uniqueidentifier\r\n" +
                  ")\r\n" +
                  "AS\r\n" +
                  "BEGIN\r\n" +
                  "	DELETE FROM [ProductionOrderDetail] WHERE GProductionOrderId IN (SELECT GProductionOrderId FROM [ProductionOrder] WHERE GEstimatePlanningId = @GEstimatePlanningId)\r\n" +
                  "	DELETE FROM [ProductionOrder] WHERE GEstimatePlanningId = @GEstimatePlanningId\r\n" +
                  "	DECLARE @OrderNo int\r\n" +
                  "	SELECT @OrderNo = ISNULL(MAX(CAST([OrderNo] AS int)), 0) FROM [ProductionOrder]\r\n" +
                  "	INSERT INTO [ProductionOrder] ([OrderNo], [OrderDate], [AtfNo], [OrderDescription], [GInvID], [OrderCreateTypeCode], [OrderStatusCode],\r\n" +
                  "									[GCreatedBy], [CreatedDate], [OrderTypeCode], [CenterProjectId1], [GEstimatePlanningID])\r\n" +
                  "	SELECT RIGHT('00000' + CAST(@OrderNo + ROW_NUMBER() OVER (ORDER BY GInvID) AS nvarchar(10)), 6), @CreatedDate AS [OrderDate],\r\n" +
                  "		EstimatePlanningNo AS [AtfNo], N'سفارش تولید به واسطه برنامه ریزی و تولید شماره ' + EstimatePlanningNo AS [OrderDescription],\r\n" +
                  "		GInvID, 4, 1, @GuCode AS [GCreatedBy], @CreatedDate AS [CreatedDate], 1, GCbId AS [CenterProjectId1], Iep.GEstimatePlanningID\r\n" +
                  "	FROM IndEstimatePlanning AS Iep INNER JOIN\r\n" +
                  "		(SELECT DISTINCT GInvID, GCbId, GEstimatePlanningID\r\n" +
                  "		 FROM IndEstimatePlanningDetail AS Ied INNER JOIN tblKala AS Kala ON Ied.GKalaID = Kala.GKalaID OUTER APPLY (\r\n" +
                  "				SELECT ISNULL(SUM(Amount), 0) AS Mojodi FROM IndEstimatePlanningDetailInv AS Iev WHERE Ied.GEstimatePlanningDetailID = Iev.GEstimatePlanningDetailId) AS MM\r\n" +
                  "		 WHERE Kala.InvKalaTypeID IN (1, 3) AND Ied.Amount > Mojodi AND Ied.GEstimatePlanningID = @GEstimatePlanningId) AS Ieed ON Ieed.GEstimatePlanningID = Iep.GEstimatePlanningId\r\n" +
                  "	WHERE Iep.GEstimatePlanningID = @GEstimatePlanningId\r\n" +
                  "	INSERT INTO [ProductionOrderDetail] ([GProductionOrderId], [GKalaID], [OrderAmount], [OrderDetailDesc], [ProductionOrderStatusCode], [CenterProjectId1], [OrderTahvilDate])\r\n" +
                  "	SELECT [GProductionOrderId], Ied.GKalaID, Ied.Amount - Mojodi AS [OrderAmount], '', 1, Ied.GCbID, ''\r\n" +
                  "	FROM IndEstimatePlanningDetail AS Ied INNER JOIN tblKala AS Kala ON Ied.GKalaID = Kala.GKalaID  INNER JOIN\r\n" +
                  "		[ProductionOrder] AS Tr ON Ied.GEstimatePlanningID = Tr.GEstimatePlanningId AND Ied.GInvID = Tr.GInvID\r\n" +
                  "			AND (Ied.GCbId = Tr.CenterProjectId1 OR (Ied.GCbId IS NULL AND Tr.CenterProjectId1 IS NULL)) OUTER APPLY (\r\n" +
                  "			SELECT ISNULL(SUM(Amount), 0) AS Mojodi FROM IndEstimatePlanningDetailInv AS Iev WHERE Ied.GEstimatePlanningDetailID = Iev.GEstimatePlanningDetailId) AS MM\r\n" +
                  "	WHERE Kala.InvKalaTypeID IN (1, 3) AND Ied.Amount > Mojodi AND Ied.GEstimatePlanningID = @GEstimatePlanningId\r\n" +
                  "	SELECT COUNT(*) AS TCount FROM [ProductionOrder] WHERE GEstimatePlanningId = @GEstimatePlanningId\r\n" +
                  "END";
            // Each qualifying line adds a detail row under the order for the same plan,
            // warehouse and GCbId. Its OrderAmount is the line's Amount minus the summed allocation Amount;
            // for example, 12 minus 5 gives 7. Each row gets status 1 and an empty
            // OrderTahvilDate. Lines without allocation rows are skipped, as in the material
            // request procedure. The result is the plan's order count, returned as TCount.
            ExecuteCommand(str);

            #endregion
        }
    }
}
