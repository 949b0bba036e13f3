/*
 * Two private schema-upgrade steps of the partial FixTables class each send a fixed sequence of
 * T-SQL batches through ExecuteCommand. Alter_SubDetailGroup widens sub-detail codes, rekeys
 * TUA_User on GuCode, builds a SubDetailUser link table, and seeds it from User2DetailGroup except
 * on Hotel systems. It then exposes the links through a per-user table function and removes
 * duplicate user links before adding unique indexes. Alter_Cash adds two nullable Cash columns and
 * redefines View_Cash and the insert and update procedures to carry them. Batch order matters,
 * because later statements reference keys, tables and rows created by earlier ones.
 */
using DORSANEX.CommonLibrary;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region تغییرات در جدول tblSubDetailGroup
        /// <summary>
        /// Builds the per-user sub-detail access structure and then enforces one row per user and
        /// group pair in both link tables.
        /// </summary>
        private void Alter_SubDetailGroup()
        {
            // The width of 50 matches the SubDetailCode nvarchar(50) column in the return table of
            // the SubDetailGroup function created below.
            var query = "ALTER TABLE tblSubDetailGroup ALTER COLUMN SubDetailCode nvarchar(50)";
            ExecuteCommand(query);
            #region Add User Column To Sub Detail
            // The old primary key is dropped so the clustered key can move to GuCode. The foreign
            // key FK_SubDetailUser_TUA_User references TUA_User(GuCode), and SQL Server requires a
            // primary or unique key there, so these two batches must run before it.
            query = "ALTER TABLE dbo.TUA_User DROP CONSTRAINT PK_TUA_User_1";
            ExecuteCommand(query);
            query = "ALTER TABLE dbo.TUA_User ADD CONSTRAINT\r\n	TUA_User_GuCode PRIMARY KEY CLUSTERED\r\n	(\r\n	GuCode\r\n	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(query);
            // The column is nullable, so existing rows accept it without a default value.
            query = "ALTER TABLE dbo.tblSubDetailGroup ADD LastTicDate datetime NULL";
            ExecuteCommand(query);
            // Holds one row per user (GuCode) and sub-detail group (GSubDetailId), with a GUID
            // surrogate key.
            query = "CREATE TABLE [dbo].[SubDetailUser](\r\n	[SubDetailUserId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n	[GuCode] [uniqueidentifier] NOT NULL,\r\n	[GSubDetailId] [uniqueidentifier] NOT NULL,\r\n CONSTRAINT [PK_SubDetailUser] PRIMARY KEY CLUSTERED\r\n(\r\n	[SubDetailUserId] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(query);
            // The newid() default lets inserts omit SubDetailUserId, as the seed insert below
            // does. Deleting a sub-detail group cascades to its links. The user foreign key has no
            // cascade, so deleting a user who still has links is rejected.
            query = "ALTER TABLE [dbo].[SubDetailUser] ADD  CONSTRAINT [DF_SubDetailUser_SubDetailUserId]  DEFAULT (newid()) FOR [SubDetailUserId]\r\nALTER TABLE [dbo].[SubDetailUser]  WITH CHECK ADD  CONSTRAINT [FK_SubDetailUser_tblSubDetailGroup] FOREIGN KEY([GSubDetailId])\r\nREFERENCES [dbo].[tblSubDetailGroup] ([GSubDetailID])\r\nON DELETE CASCADE\r\nALTER TABLE [dbo].[SubDetailUser] CHECK CONSTRAINT [FK_SubDetailUser_tblSubDetailGroup]\r\nALTER TABLE [dbo].[SubDetailUser]  WITH CHECK ADD  CONSTRAINT [FK_SubDetailUser_TUA_User] FOREIGN KEY([GuCode])\r\nREFERENCES [dbo].[TUA_User] ([GuCode])\r\nALTER TABLE [dbo].[SubDetailUser] CHECK CONSTRAINT [FK_SubDetailUser_TUA_User]";
            ExecuteCommand(query);
            // Collapses repeated pairs by copying the distinct pairs to a temp table, emptying the
            // table and reinserting them with fresh ids, so three rows for one pair become one.
            // CREATE UNIQUE INDEX fails while duplicates exist, so this runs first.
            query = "IF EXISTS (SELECT TOP 1 1 FROM SubDetailUser GROUP BY GSubDetailId, GuCode HAVING COUNT(*) > 1)\r\nBEGIN\r\n	SELECT DISTINCT GSubDetailId, GuCode INTO #tmpSubDetailUser FROM SubDetailUser\r\n	DELETE FROM SubDetailUser\r\n	INSERT INTO SubDetailUser (SubDetailUserId, GSubDetailId, GuCode) SELECT NEWID(), GSubDetailId, GuCode FROM #tmpSubDetailUser\r\nEND";
            ExecuteCommand(query);
            // IGNORE_DUP_KEY = ON makes a later insert of an existing pair be dropped with a
            // warning instead of failing the whole statement.
            query = "CREATE UNIQUE NONCLUSTERED INDEX IX_SubDetailUser ON dbo.SubDetailUser\r\n(\r\n	GSubDetailId,\r\n	GuCode\r\n) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(query);
            // Hotel systems get the table and the function but no seeded links.
            if (AHelper.SystemType != DbSystemType.Hotel)
            {
                // Each user's detail-group grant expands to every sub-detail group under that
                // detail. A user granted one detail that has four sub-detail groups gets four
                // rows, and pairs already present are skipped by the unique index.
                query = "INSERT INTO [dbo].[SubDetailUser] ([GuCode], [GSubDetailId])\r\nSELECT [GuCode], [GSubDetailId] FROM User2DetailGroup U2D INNER JOIN tblSubDetailGroup AS SD ON U2D.GDetailID = SD.GDetailID";
                ExecuteCommand(query);
            }
            // Returns the tblSubDetailGroup rows linked to the given user. GSubDetailID is the
            // primary key of the returned table, so the same group appearing twice for one user
            // would break the insert.
            query = "CREATE FUNCTION [dbo].[SubDetailGroup]\r\n(\r\n	@GuCode uniqueidentifier\r\n)\r\nRETURNS @Sdtl TABLE\r\n(\r\n	DetailId int NULL,\r\n	SubDetailID INT,\r\n	SubDetailName nvarchar(100),\r\n	Description nvarchar(1000) NULL,\r\n	Status char(1) NULL,\r\n	SubDetailCode nvarchar(50) NULL,\r\n	CostKindID int NULL,\r\n	GDetailID uniqueidentifier NULL,\r\n	GSubDetailID UNIQUEIDENTIFIER PRIMARY KEY\r\n)\r\nAS\r\nBEGIN\r\n	INSERT INTO @Sdtl (DetailId, SubDetailID, SubDetailName, Description, Status, SubDetailCode, CostKindID, GDetailID, GSubDetailID)\r\n	SELECT DetailId, SubDetailID, SubDetailName, Description, Status, SubDetailCode, CostKindID, GDetailID, sdg.GSubDetailID\r\n	From tblSubDetailGroup sdg INNER JOIN SubDetailUser udg\r\n	ON sdg.GSubDetailID = udg.GSubDetailId\r\n	WHERE udg.GuCode = @GuCode\r\nRETURN;\r\nEND";
            ExecuteCommand(query);
            // Replaces the body just created with one that adds DISTINCT. Identical rows produced
            // by duplicate links collapse to one, keeping the GSubDetailID primary key of the
            // result table satisfied.
            query = "ALTER FUNCTION [dbo].[SubDetailGroup]\r\n(\r\n	@GuCode uniqueidentifier\r\n)\r\nRETURNS @Sdtl TABLE\r\n(\r\n	DetailId int NULL,\r\n	SubDetailID INT,\r\n	SubDetailName nvarchar(100),\r\n	Description nvarchar(1000) NULL,\r\n	Status char(1) NULL,\r\n	SubDetailCode nvarchar(50) NULL,\r\n	CostKindID int NULL,\r\n	GDetailID uniqueidentifier NULL,\r\n	GSubDetailID UNIQUEIDENTIFIER PRIMARY KEY\r\n)\r\nAS\r\nBEGIN\r\n	INSERT INTO @Sdtl (DetailId, SubDetailID, SubDetailName, Description, Status, SubDetailCode, CostKindID, GDetailID, GSubDetailID)\r\n	SELECT DISTINCT DetailId, SubDetailID, SubDetailName, Description, Status, SubDetailCode, CostKindID, GDetailID, sdg.GSubDetailID\r\n	From tblSubDetailGroup sdg INNER JOIN SubDetailUser udg\r\n	ON sdg.GSubDetailID = udg.GSubDetailId\r\n	WHERE udg.GuCode = @GuCode\r\nRETURN;\r\nEND";
            ExecuteCommand(query);
            #endregion

            #region کدهای مربوط به حذف تکرار و ایجاد جلوگیری از تکرار رکورد با یک شرایط جدیق
            // ROW_NUMBER numbers rows within each (GuCode, GDetailID) pair by ascending GID, and
            // deleting through the CTE removes the underlying table rows. For one pair with GIDs A
            // < B < C, RN is 1, 2, 3, so B and C are deleted and A stays.
            query = ";WITH CTE AS\r\n(\r\n    SELECT\r\n        GID,\r\n        ROW_NUMBER() OVER\r\n        (\r\n            PARTITION BY GuCode, GDetailID\r\n            ORDER BY GID\r\n        ) AS RN\r\n    FROM dbo.User2DetailGroup\r\n)\r\nDELETE FROM CTE\r\nWHERE RN > 1;";
            ExecuteCommand(query);
            // Created only after the cleanup, because a unique index cannot be built over
            // duplicates. IGNORE_DUP_KEY then silently drops any later duplicate inserts.
            query = "CREATE UNIQUE NONCLUSTERED INDEX UX_User2DetailGroup_GuCode_GDetailID\r\nON dbo.User2DetailGroup (GuCode, GDetailID)\r\nWITH (IGNORE_DUP_KEY = ON);";
            ExecuteCommand(query);
            // Applies the same keep-the-lowest-id rule to SubDetailUser, ordering by
            // SubDetailUserId within each (GuCode, GSubDetailId) pair.
            query = ";WITH CTE AS\r\n(\r\n    SELECT\r\n        SubDetailUserId,\r\n        ROW_NUMBER() OVER\r\n        (\r\n            PARTITION BY GuCode, GSubDetailId\r\n            ORDER BY SubDetailUserId\r\n        ) AS RN\r\n    FROM dbo.SubDetailUser\r\n)\r\nDELETE FROM CTE\r\nWHERE RN > 1;";
            ExecuteCommand(query);
            // Its key lists GuCode first, the reverse of IX_SubDetailUser's (GSubDetailId, GuCode)
            // order.
            query = "CREATE UNIQUE NONCLUSTERED INDEX UX_SubDetailUser_GuCode_GSubDetailId\r\nON dbo.SubDetailUser (GuCode, GSubDetailId)\r\nWITH (IGNORE_DUP_KEY = ON);";
            ExecuteCommand(query);
            #endregion
            
        }
        #endregion

        #region تغییرات در جدول Cash
        /// <summary>
        /// Extends cash records with sub-detail ids 5 and 6 for the Vakh account, then updates the
        /// view and procedures that read and write Cash so they carry the new columns.
        /// </summary>
        private void Alter_Cash()
        {
            // Both columns are nullable, so existing cash rows stay valid without values.
            var query = "ALTER TABLE dbo.Cash ADD\r\n	GVakhTafzilId5 uniqueidentifier NULL,\r\n	GVakhTafzilId6 uniqueidentifier NULL";
            ExecuteCommand(query);
            // Every join is LEFT OUTER, so a cash row with a null or unmatched account or
            // sub-detail id still appears, with null codes and names. tblSubDetailGroup is joined
            // nine times and tblCoding three times, once per id column, each under its own alias.
            query = "ALTER VIEW [dbo].[View_Cash]\r\nAS\r\nSELECT Csh.CashID, Csh.GCashID, Csh.CashName, Csh.FirstPrice, Csh.CurrentPrice, Csh.GAccID, Cdcs.AccCode, CdDar.AccCode AS AccDarCode,\r\n	Csh.GTafzilID, Csh.GTafzilID5, Csh.GTafzilID6, Csh.GCompanyID, Csh.GAccDarID, Csh.GDarTafzilID, Csh.GDarTafzilID5, Csh.GDarTafzilID6,\r\n	Sdtl5.SubDetailCode AS TafzilCode5, Sdtl5.SubDetailName AS TafzilName5, Sdtl6.SubDetailCode AS TafzilCode6, Sdtl6.SubDetailName AS TafzilName6,\r\n	SdtlDar4.SubDetailCode AS DarTafzilCode, SdtlDar4.SubDetailName AS DarTafzilName, SdtlDar5.SubDetailCode AS DarTafzilCode5,\r\n	SdtlDar5.SubDetailName AS DarTafzilName5, SdtlDar6.SubDetailCode AS DarTafzilCode6, SdtlDar6.SubDetailName AS DarTafzilName6,\r\n	CdDar.AccName AS AccDarName, Cdcs.AccName, Sdtl.SubDetailCode AS TafzilCode, Sdtl.SubDetailName AS TafzilName, Csh.GAccVakhId, Csh.GVakhTafzilId,\r\n	Csh.GVakhTafzilId5, Csh.GVakhTafzilId6, dbo.tblCoding.AccCode AS AccVakhCode, dbo.tblCoding.AccName AS AccVakhName, VkhSdtl4.SubDetailCode AS VakhTafzilCode,\r\n    VkhSdtl4.SubDetailName AS VakhTafzilName, VkhSdtl5.SubDetailCode AS VakhTafzilCode5, VkhSdtl5.SubDetailName AS VakhTafzilName5,\r\n	VkhSdtl6.SubDetailCode AS VakhTafzilCode6, VkhSdtl6.SubDetailName AS VakhTafzilName6\r\nFROM dbo.Cash AS Csh LEFT OUTER JOIN\r\n    dbo.tblCoding ON Csh.GAccVakhId = dbo.tblCoding.GAccID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS VkhSdtl4 ON Csh.GVakhTafzilId = VkhSdtl4.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS VkhSdtl5 ON Csh.GVakhTafzilId5 = VkhSdtl5.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS VkhSdtl6 ON Csh.GVakhTafzilId6 = VkhSdtl6.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblCoding AS CdDar ON Csh.GAccDarID = CdDar.GAccID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS Sdtl ON Csh.GTafzilID = Sdtl.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS SdtlDar6 ON Csh.GDarTafzilID6 = SdtlDar6.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS Sdtl6 ON Csh.GTafzilID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS SdtlDar4 ON Csh.GDarTafzilID = SdtlDar4.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS SdtlDar5 ON Csh.GDarTafzilID5 = SdtlDar5.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS Sdtl5 ON Csh.GTafzilID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblCoding AS Cdcs ON Csh.GAccID = Cdcs.GAccID ";
            ExecuteCommand(query);
            #region Stored Procedures
            // @GVakhTafzilId5 comes last with a NULL default, so existing callers that omit it
            // still work and store NULL. The procedure creates GCashID with NEWID() and returns it
            // as a one-row result set. SET NOCOUNT ON suppresses the row-count message.
            query = "ALTER PROCEDURE [dbo].[usp_CashInsert]\r\n(\r\n	@CashName nvarchar(50),\r\n	@FirstPrice decimal(18, 0),\r\n	@CurrentPrice decimal(18, 0),\r\n	@GAccID uniqueidentifier,\r\n	@GTafzilID uniqueidentifier,\r\n	@GTafzilID5 uniqueidentifier,\r\n	@GTafzilID6 uniqueidentifier,\r\n	@GAccDarID uniqueidentifier,\r\n	@GDarTafzilID uniqueidentifier,\r\n	@GDarTafzilID5 uniqueidentifier,\r\n	@GDarTafzilID6 uniqueidentifier,\r\n    @GAccVakhId uniqueidentifier,\r\n    @GVakhTafzilId uniqueidentifier,\r\n    @GVakhTafzilId6 uniqueidentifier,\r\n    @GCompanyID uniqueidentifier,\r\n    @GVakhTafzilId5 uniqueidentifier = NULL\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDeclare @GCashID uniqueidentifier\r\nSet @GCashID = NEWID()\r\nINSERT INTO [Cash] (\r\n	[GCashID],\r\n	[CashName],\r\n	[FirstPrice],\r\n	[CurrentPrice],\r\n	[GAccID],\r\n	[GTafzilID],\r\n	[GTafzilID5],\r\n	[GTafzilID6],\r\n	[GAccDarID],\r\n	[GDarTafzilID],\r\n	[GDarTafzilID5],\r\n	[GDarTafzilID6],\r\n    [GAccVakhId],\r\n    [GVakhTafzilId],\r\n    [GVakhTafzilId6],\r\n    [GCompanyID],\r\n    [GVakhTafzilId5]\r\n) VALUES (\r\n	@GCashID,\r\n	@CashName,\r\n	@FirstPrice,\r\n	@CurrentPrice,\r\n	@GAccID,\r\n	@GTafzilID,\r\n	@GTafzilID5,\r\n	@GTafzilID6,\r\n	@GAccDarID,\r\n	@GDarTafzilID,\r\n	@GDarTafzilID5,\r\n	@GDarTafzilID6,\r\n    @GAccVakhId,\r\n    @GVakhTafzilId,\r\n    @GVakhTafzilId6,\r\n    @GCompanyID,\r\n    @GVakhTafzilId5\r\n)\r\nSELECT @GCashID AS GCashID";
            ExecuteCommand(query);
            // When a caller omits @GVakhTafzilId5, its default of NULL overwrites any stored value
            // rather than keeping it. GCompanyID is not among the updated columns, and a GCashID
            // that matches no row changes nothing.
            query = "ALTER PROCEDURE [dbo].[usp_CashUpdate]\r\n(\r\n	@GCashID uniqueidentifier,\r\n	@CashName nvarchar(50),\r\n	@FirstPrice decimal(18, 0),\r\n	@CurrentPrice decimal(18, 0),\r\n	@GAccID uniqueidentifier,\r\n	@GTafzilID uniqueidentifier,\r\n	@GTafzilID5 uniqueidentifier,\r\n	@GTafzilID6 uniqueidentifier,\r\n	@GAccDarID uniqueidentifier,\r\n	@GDarTafzilID uniqueidentifier,\r\n	@GDarTafzilID5 uniqueidentifier,\r\n	@GDarTafzilID6 uniqueidentifier,\r\n    @GAccVakhId uniqueidentifier,\r\n    @GVakhTafzilId uniqueidentifier,\r\n    @GVakhTafzilId6 uniqueidentifier,\r\n    @GVakhTafzilId5 uniqueidentifier = NULL\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n	[Cash]\r\nSET\r\n	[CashName] = @CashName,\r\n	[FirstPrice] = @FirstPrice,\r\n	[CurrentPrice] = @CurrentPrice,\r\n	[GAccID] = @GAccID,\r\n	[GTafzilID] = @GTafzilID,\r\n	[GTafzilID5] = @GTafzilID5,\r\n	[GTafzilID6] = @GTafzilID6,\r\n	[GAccDarID] = @GAccDarID,\r\n	[GDarTafzilID] = @GDarTafzilID,\r\n	[GDarTafzilID5] = @GDarTafzilID5,\r\n	[GDarTafzilID6] = @GDarTafzilID6,\r\n    [GAccVakhId] = @GAccVakhId,\r\n    [GVakhTafzilId] = @GVakhTafzilId,\r\n    [GVakhTafzilId6] = @GVakhTafzilId6,\r\n    [GVakhTafzilId5] = @GVakhTafzilId5\r\nWHERE\r\n	[GCashID] = @GCashID";
            ExecuteCommand(query);
            #endregion
        }
        #endregion
    }
}
