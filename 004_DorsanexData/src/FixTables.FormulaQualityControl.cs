/*
 * Creates the QualityControl table in SQL Server, with its keys and stored procedures, by passing
 * a fixed series of T-SQL batches to ExecuteCommand. One string variable is reused for every
 * batch. The order matters: the table comes before its constraints, the new columns come before
 * the procedures that name them, and each procedure is created before it is altered.
 */
using Dorsanex.Core;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region QualityControlTable
        /// <summary>
        /// Runs every batch in sequence. Each later statement depends on objects that earlier
        /// batches create.
        /// </summary>
        private void Alter_FormulaQualityControl()
        {
            #region CreateTable
            // The key column is a GUID, so the clustered primary key orders rows by GUID value.
            string SQLCODE = @"CREATE TABLE [dbo].[QualityControl](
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
            ExecuteCommand(SQLCODE);

            // The foreign keys need the Formula, QCIndex and TestMethod tables to exist already.
            // ON DELETE CASCADE means that deleting a Formula row also removes its QualityControl
            // rows. The QCIndex and TestMethod keys have no cascade, so a QCIndex or TestMethod
            // row that a QualityControl row still uses cannot be deleted.
            SQLCODE = @"ALTER TABLE [dbo].[QualityControl] ADD  CONSTRAINT [DF_QualityControl_QualityControlID]  DEFAULT (newid()) FOR [QualityControlID]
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
            ExecuteCommand(SQLCODE);

            // The procedure generates the key with NEWID itself instead of relying on the column
            // default. It then returns that key as a one-row result, so the caller gets the new
            // ID.
            SQLCODE = @"CREATE PROCEDURE [dbo].[usp_QualityControlInsert] (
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
            ExecuteCommand(SQLCODE);

            #endregion

            #region New Columns In QualityControl
            // These four columns allow NULL, so adding them to a table that already holds rows
            // succeeds. The altered insert and select procedures below name these columns, so this
            // batch must run before them.
            SQLCODE = @"ALTER TABLE dbo.QualityControl ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            // The replacement insert procedure gives each new parameter a default of NULL. A call
            // that passes only the original six parameters therefore still works and stores NULL
            // in the new columns.
            ExecuteCommand(SQLCODE);

            //Insert
            SQLCODE = @"ALTER PROCEDURE [dbo].[usp_QualityControlInsert]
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
            ExecuteCommand(SQLCODE);

            // This placeholder exists only so that the following ALTER PROCEDURE has a procedure
            // to replace. Its parameterless body is overwritten straight away.
            SQLCODE = @"CREATE PROCEDURE [dbo].[usp_QualityControlSelectByGFormulaID]
AS
SELECT * FROM  dbo.QualityControl";
            ExecuteCommand(SQLCODE);

            //SelectByGFormulaID
            SQLCODE = @"ALTER PROCEDURE [dbo].[usp_QualityControlSelectByGFormulaID]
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
            // The inner joins keep a row only when its QCIndex and TestMethod rows exist. The
            // outer joins keep rows whose optional IDs are NULL and return NULL names for them.
            // View_CenterProjects is joined twice, under two aliases, because each centre project
            // column needs its own lookup.
            ExecuteCommand(SQLCODE);

            // Returns a single row holding 1 if any QualityControl row uses the given test method,
            // or no rows otherwise. A caller can therefore check for use without reading any data.
            SQLCODE = @"CREATE PROCEDURE [dbo].[usp_QualityControlSelectByTestMethodIDTop] (
	@TestMethodID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Top 1 1
FROM
	[QualityControl]
WHERE
	[TestMethodID] = @TestMethodID";
            ExecuteCommand(SQLCODE);

            // This is the same existence check as the one above, keyed on the QC index instead.
            SQLCODE = @"CREATE PROCEDURE [dbo].[usp_QualityControlSelectByQCIndexIDTop] (
	@QCIndexID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Top 1 1
FROM
	[QualityControl]
WHERE
	[QCIndexID] = @QCIndexID";
            ExecuteCommand(SQLCODE);

            // Removes every QualityControl row for one formula, without deleting the formula
            // itself.
            SQLCODE = @"CREATE PROCEDURE [dbo].[usp_QualityControlDeleteByGFormulaID] (
	@GFormulaID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[QualityControl]
WHERE
	[GFormulaID] = @GFormulaID";
            ExecuteCommand(SQLCODE);
            #endregion
        }
        #endregion
    }
}
