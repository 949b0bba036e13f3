/*
 * Creates the QualityControl table, which ties a formula to a QC index and a test method. Each SQL
 * string is passed in turn to ExecuteCommand, and the order is required. The table must exist
 * before its constraints and procedures are defined. Each ALTER PROCEDURE needs the matching
 * CREATE to have run first. The later ALTER TABLE adds four nullable link columns, and the insert
 * and select procedures are redefined to use them.
 */
namespace DORSANEX.IndustrialAcc
{
    public partial class FixTables
    {
        private void Alter_FormulaQualityControl()
        {
            string cmd = @"CREATE TABLE [dbo].[QualityControl](
	[QualityControlID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GFormulaID] [uniqueidentifier] NOT NULL,
	[QCIndexID] [uniqueidentifier] NOT NULL,
	[TestMethodID] [uniqueidentifier] NOT NULL,
	[StandardRange] [nvarchar](200) NOT NULL,
	[TestResources] [nvarchar](200) NOT NULL,
	[QualityControlDesc] [nvarchar](500) NOT NULL,
 CONSTRAINT [PK_QualityControl] PRIMARY KEY CLUSTERED 
(
	[QualityControlID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmd);
            // Because of ON DELETE CASCADE, deleting a Formula row also removes its QualityControl
            // rows. The index and test-method keys have no cascade, so those parent rows cannot be
            // deleted while they are still referenced. The NEWID default fills QualityControlID
            // for inserts that leave it out.
            cmd = @"ALTER TABLE [dbo].[QualityControl] ADD  CONSTRAINT [DF_QualityControl_QualityControlID]  DEFAULT (newid()) FOR [QualityControlID]
ALTER TABLE [dbo].[QualityControl]  WITH CHECK ADD  CONSTRAINT [FK_QualityControl_Formula] FOREIGN KEY([GFormulaID])
REFERENCES [dbo].[Formula] ([GFormulaId])
ON DELETE CASCADE
ALTER TABLE [dbo].[QualityControl] CHECK CONSTRAINT [FK_QualityControl_Formula]
ALTER TABLE [dbo].[QualityControl]  WITH CHECK ADD  CONSTRAINT [FK_QualityControl_QCIndex] FOREIGN KEY([QCIndexID])
REFERENCES [dbo].[QCIndex] ([QCIndexID])
ALTER TABLE [dbo].[QualityControl] CHECK CONSTRAINT [FK_QualityControl_QCIndex]
ALTER TABLE [dbo].[QualityControl]  WITH CHECK ADD  CONSTRAINT [FK_QualityControl_TestMethod] FOREIGN KEY([TestMethodID])
REFERENCES [dbo].[TestMethod] ([TestMethodID])
ALTER TABLE [dbo].[QualityControl] CHECK CONSTRAINT [FK_QualityControl_TestMethod]";
            ExecuteCommand(cmd);
            // The procedure makes its own key with NEWID and returns it as a one-column result.
            // With SET NOCOUNT ON, that SELECT is the only output a caller reads.
            cmd = @"CREATE PROCEDURE [dbo].[usp_QualityControlInsert] (
	@GFormulaID uniqueidentifier,
	@QCIndexID uniqueidentifier,
	@TestMethodID uniqueidentifier,
	@StandardRange nvarchar(200),
	@TestResources nvarchar(200),
	@QualityControlDesc nvarchar(500)
)
AS

SET NOCOUNT ON

DECLARE @QualityControlID uniqueidentifier
SET @QualityControlID = NEWID()

INSERT INTO [QualityControl] (
	[QualityControlID],
	[GFormulaID],
	[QCIndexID],
	[TestMethodID],
	[StandardRange],
	[TestResources],
	[QualityControlDesc]
) VALUES (
	@QualityControlID,
	@GFormulaID,
	@QCIndexID,
	@TestMethodID,
	@StandardRange,
	@TestResources,
	@QualityControlDesc
)

SELECT @QualityControlID AS QualityControlID";
            ExecuteCommand(cmd);
            // The new columns are NULL-able, so rows that already exist stay valid without a
            // default value.
            cmd = @"ALTER TABLE dbo.QualityControl ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(cmd);
            // The four new parameters default to NULL, so a call that passes only the first six
            // values still works and leaves the links empty.
            cmd = @"ALTER PROCEDURE [dbo].[usp_QualityControlInsert] 
(
	@GFormulaID uniqueidentifier,
	@QCIndexID uniqueidentifier,
	@TestMethodID uniqueidentifier,
	@StandardRange nvarchar(200),
	@TestResources nvarchar(200),
	@QualityControlDesc nvarchar(500),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS

SET NOCOUNT ON

DECLARE @QualityControlID uniqueidentifier
SET @QualityControlID = NEWID()

INSERT INTO [QualityControl] (
	[QualityControlID],
	[GFormulaID],
	[QCIndexID],
	[TestMethodID],
	[StandardRange],
	[TestResources],
	[QualityControlDesc],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId]
) VALUES (
	@QualityControlID,
	@GFormulaID,
	@QCIndexID,
	@TestMethodID,
	@StandardRange,
	@TestResources,
	@QualityControlDesc,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId
)

SELECT @QualityControlID AS QualityControlID";
            ExecuteCommand(cmd);
            // The first version takes no parameter and returns every row. It is replaced at once
            // by the ALTER below, which needs the procedure to exist.
            cmd = @"CREATE PROCEDURE [dbo].[usp_QualityControlSelectByGFormulaID] 
AS

SELECT * FROM  dbo.QualityControl";
            ExecuteCommand(cmd);
            // The inner joins to QCIndex and TestMethod drop no rows, because the foreign keys
            // require both matches. The left joins keep rows whose optional links are NULL and
            // return NULL for those names. View_CenterProjects is joined twice, once for each
            // project column.
            cmd = @"ALTER PROCEDURE [dbo].[usp_QualityControlSelectByGFormulaID] 
(
	@GFormulaID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT dbo.QualityControl.*, dbo.QCIndex.QCIndexCode, dbo.QCIndex.QCIndexName, dbo.TestMethod.TestMethodCode, dbo.TestMethod.TestMethodName,
    Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, 
    Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM  dbo.QualityControl INNER JOIN dbo.QCIndex ON dbo.QualityControl.QCIndexID = dbo.QCIndex.QCIndexID INNER JOIN
    dbo.TestMethod ON dbo.QualityControl.TestMethodID = dbo.TestMethod.TestMethodID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON QualityControl.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON QualityControl.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON QualityControl.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON QualityControl.MasrafUnitId = Mu.MasrafUnitId
WHERE dbo.QualityControl.GFormulaID = @GFormulaID";
            ExecuteCommand(cmd);
            // Returns a single row holding 1 when any QualityControl row uses the test method, and
            // an empty result otherwise. TOP 1 stops the search at the first match.
            cmd = @"CREATE PROCEDURE [dbo].[usp_QualityControlSelectByTestMethodIDTop] (
	@TestMethodID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT Top 1 1 
FROM
	[QualityControl]
WHERE
	[TestMethodID] = @TestMethodID";
            ExecuteCommand(cmd);
            // Uses the same one-row-or-empty check as above, for QC indexes.
            cmd = @"CREATE PROCEDURE [dbo].[usp_QualityControlSelectByQCIndexIDTop] (
	@QCIndexID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT Top 1 1 
FROM
	[QualityControl]
WHERE
	[QCIndexID] = @QCIndexID";
            ExecuteCommand(cmd);
            // Removes every QualityControl row for a formula. If no rows match, nothing is
            // deleted.
            cmd = @"CREATE PROCEDURE [dbo].[usp_QualityControlDeleteByGFormulaID] (
	@GFormulaID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[QualityControl]
WHERE
	[GFormulaID] = @GFormulaID";
            ExecuteCommand(cmd);
        }
    }
}
