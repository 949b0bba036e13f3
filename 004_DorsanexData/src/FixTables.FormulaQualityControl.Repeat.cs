/*
 * Builds the quality-control schema for formulas by sending a fixed sequence of SQL statements
 * through ExecuteCommand, one statement string at a time. The order matters because each step
 * relies on an earlier one. The table comes first, then its default and foreign keys, then the
 * insert procedure. The four optional columns are added before the insert procedure is altered to
 * write them. Each procedure is created before it is altered. Every statement is a plain CREATE or
 * ALTER with no existence check.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region QualityControl

        /// <summary>
        /// ایجاد جدول آزمایشات کنترل کیفیت فرمول
        /// </summary>
        private void Alter_FormulaQualityControl()
        {
            // The QualityControlID key is clustered, and all six data columns are NOT NULL, so
            // each test row must name a formula, an index and a method.
            string sqlCommand = @"CREATE TABLE [dbo].[QualityControl](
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
            ExecuteCommand(sqlCommand);

            // One batch adds the key default and three foreign keys. Only the formula key
            // cascades, so deleting a formula removes its tests. The QCIndex and TestMethod keys
            // do not cascade, so SQL Server rejects deleting an index or method that a test still
            // references.
            sqlCommand = @"ALTER TABLE [dbo].[QualityControl] ADD  CONSTRAINT [DF_QualityControl_QualityControlID]  DEFAULT (newid()) FOR [QualityControlID]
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
            ExecuteCommand(sqlCommand);

            // The procedure makes the key itself with NEWID() rather than using the column
            // default. It returns the key as a one-row result so the caller can read the new ID.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_QualityControlInsert] (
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
            ExecuteCommand(sqlCommand);

            // All four added columns are nullable, so rows inserted before this step stay valid
            // and the constraints above stay unchanged.
            sqlCommand = @"ALTER TABLE dbo.QualityControl ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(sqlCommand);

            // The four new parameters default to NULL, so a caller that passes only the original
            // six values still succeeds and leaves the new columns empty.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_QualityControlInsert]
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
            ExecuteCommand(sqlCommand);

            // This is a parameterless placeholder; the ALTER below can only run once a procedure
            // of this name exists.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_QualityControlSelectByGFormulaID]
AS
SELECT * FROM  dbo.QualityControl";
            ExecuteCommand(sqlCommand);

            // The inner joins to QCIndex and TestMethod always match, because the foreign keys
            // require both. The left joins keep rows whose optional IDs are NULL, giving NULL
            // names. View_CenterProjects is joined twice under separate aliases, once for each
            // project column.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_QualityControlSelectByGFormulaID]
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
            ExecuteCommand(sqlCommand);

            // The procedure returns one row holding 1 if any test uses the method, and no rows
            // otherwise. TOP 1 stops at the first match.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_QualityControlSelectByTestMethodIDTop] (
	@TestMethodID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Top 1 1
FROM
	[QualityControl]
WHERE
	[TestMethodID] = @TestMethodID";
            ExecuteCommand(sqlCommand);

            // This works the same way for an index: one row if any test references it, and an
            // empty result if none does.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_QualityControlSelectByQCIndexIDTop] (
	@QCIndexID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Top 1 1
FROM
	[QualityControl]
WHERE
	[QCIndexID] = @QCIndexID";
            ExecuteCommand(sqlCommand);

            // The delete removes every test of the given formula. A formula with no tests deletes
            // nothing and raises no error.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_QualityControlDeleteByGFormulaID] (
	@GFormulaID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[QualityControl]
WHERE
	[GFormulaID] = @GFormulaID";
            ExecuteCommand(sqlCommand);
        }

        #endregion
    }
}
