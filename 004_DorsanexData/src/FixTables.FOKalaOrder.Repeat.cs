/*
 * Builds and extends SQL Server schema objects for foreign orders, their goods lines and
 * pay-to-goods pricing, and seeds two lookup tables, by sending DDL and DML text through
 * ExecuteCommand one batch at a time. Each method creates tables, adds or widens columns, then
 * defines stored procedures and views, in the order each statement's dependencies require.
 * Procedures and views are first created as one-line stubs and then replaced with ALTER, so the
 * ALTER always has an existing object to change. LovKalaOrder's stub reads FOKalaOrder, so
 * FOKalaOrder() has to run before it.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates FOPayToKala, a table linking a pay record to a pay-goods row with a unit price.
        /// It then adds KalaPrice and widens both price columns, so the statements must run in the
        /// order written.
        /// </summary>
        private void FOPayToKala()
        {
            // The primary key is a GUID, clustered and marked ROWGUIDCOL; there is no identity
            // column in this table.
            string sSql = " CREATE TABLE [dbo].[FOPayToKala](\r\n" +
                " [GFOPayToKalaId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                " [GFOPayID] [uniqueidentifier] NOT NULL,\r\n" +
                " [GFOPayKalaID] [uniqueidentifier] NOT NULL,\r\n" +
                " [UnitPrice] [decimal](18, 4) NOT NULL,\r\n" +
                " CONSTRAINT [PK_FOPayToKala] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                " [GFOPayToKalaId] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            ExecuteCommand(sSql);

            // The newid() default lets an INSERT leave out GFOPayToKalaId and still get a unique
            // key.
            sSql = "ALTER TABLE [dbo].[FOPayToKala] ADD  CONSTRAINT [DF_FOPayToKala_GFOPayToKalaId] DEFAULT (newid()) FOR [GFOPayToKalaId]";
            ExecuteCommand(sSql);

            // A NOT NULL column added to a table that may already hold rows needs a default;
            // existing rows get 0 here.
            sSql = "ALTER TABLE dbo.FOPayToKala ADD KalaPrice decimal(18, 4) NOT NULL CONSTRAINT DF_FOPayToKala_KalaPrice DEFAULT 0";
            ExecuteCommand(sSql);

            // decimal(25, 10) keeps 10 fractional and 15 integer digits, against 4 and 14 before.
            // For example, 1234.56789 was rounded to 1234.5679 under (18, 4) and is now stored
            // exactly.
            sSql = "ALTER TABLE dbo.FOPayToKala ALTER COLUMN UnitPrice decimal(25, 10) NOT NULL";
            ExecuteCommand(sSql);
            
            // KalaPrice only exists after the ADD above, so this widening has to come after it.
            sSql = "ALTER TABLE dbo.FOPayToKala ALTER COLUMN KalaPrice decimal(25, 10) NOT NULL";
            ExecuteCommand(sSql);
        }
        /// <summary>
        /// Defines View_LovKalaOrder. The stub selects from FOKalaOrder, so that table must already
        /// exist when this runs.
        /// </summary>
        private void LovKalaOrder()
        {
            string sSql = "CREATE VIEW [dbo].[View_LovKalaOrder] AS\r\n" +
                "SELECT TOP 1 * FROM  dbo.FOKalaOrder";
            ExecuteCommand(sSql);
            
            // Every join is INNER, so an order shows up only if it has a FOPayMahmoleh row, goods
            // rows under it, a proforma, that proforma's sub-detail and a matching tblKala row.
            // The result has one row per FOPayKala line, and the order columns repeat on each
            // line.
            sSql = "ALTER VIEW [dbo].[View_LovKalaOrder]\r\n" +
                "AS\r\n" +
                "SELECT dbo.FOKalaOrder.GKalaOrderID, dbo.FOKalaOrder.GProfermaID, dbo.FOKalaOrder.OrderNo, dbo.FOKalaOrder.RegisterDate AS KalaOrderDate,\r\n" +
                        " dbo.FOKalaOrder.AtfNo, dbo.FOKalaOrder.Description AS KalaOrderDesc, dbo.Proferma.ProfermaNo, dbo.Proferma.RegisterDate AS ProfermaDate,\r\n" +
	                    " dbo.Proferma.GSubDetailID, dbo.tblSubDetailGroup.SubDetailCode, dbo.tblSubDetailGroup.SubDetailName, dbo.FOPayMahmoleh.MahmolehNo,\r\n" +
	                    " dbo.FOPayMahmoleh.MahmolehSendDate, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblKala.barCode,\r\n" +
	                    " dbo.FOPayKala.GKalaID, dbo.FOPayKala.QuantityV1, dbo.FOPayKala.GFOPayKalaID, dbo.FOPayKala.GFOPayMahmolehID\r\n" +
                "FROM  dbo.FOKalaOrder INNER JOIN\r\n" +
	                    " dbo.FOPayMahmoleh ON dbo.FOKalaOrder.GKalaOrderID = dbo.FOPayMahmoleh.GKalaOrderID INNER JOIN\r\n" +
	                    " dbo.FOPayKala ON dbo.FOPayMahmoleh.FOPayMahmolehID = dbo.FOPayKala.GFOPayMahmolehID INNER JOIN\r\n" +
	                    " dbo.Proferma ON dbo.FOKalaOrder.GProfermaID = dbo.Proferma.GProfermaID INNER JOIN\r\n" +
	                    " dbo.tblSubDetailGroup ON dbo.Proferma.GSubDetailID = dbo.tblSubDetailGroup.GSubDetailID INNER JOIN\r\n" +
	                    " dbo.tblKala ON dbo.FOPayKala.GKalaID = dbo.tblKala.GKalaID";
            ExecuteCommand(sSql);
        }
        /// <summary>
        /// Seeds NahvehPardakhtForProferma with five rows. The IDs 1 to 5 are given explicitly
        /// rather than generated.
        /// </summary>
        private void NahvePardakht()
        {
            // The N prefix makes each title an nvarchar literal, so its non-Latin characters are
            // not converted through the database code page. All five INSERTs go to the server as a
            // single batch.
            string sSql = "INSERT INTO [NahvehPardakhtForProferma]([NahvehPardakhtForProfermaID],[NahvehPardakhtTitle]) VALUES (1, N'تجارت براساس حساب باز')\r\n" +
                            "INSERT INTO [NahvehPardakhtForProferma]([NahvehPardakhtForProfermaID],[NahvehPardakhtTitle]) VALUES (2, N'بروات وصولي ساده')\r\n" +
                            "INSERT INTO [NahvehPardakhtForProferma]([NahvehPardakhtForProfermaID],[NahvehPardakhtTitle]) VALUES (3, N'بروات وصولي اسنادي')\r\n" +
                            "INSERT INTO [NahvehPardakhtForProferma]([NahvehPardakhtForProfermaID],[NahvehPardakhtTitle]) VALUES (4, N'اعتبار اسنادي')\r\n" +
                            "INSERT INTO [NahvehPardakhtForProferma]([NahvehPardakhtForProfermaID],[NahvehPardakhtTitle]) VALUES (5, N'صد در صد پيش پرداخت')";
            ExecuteCommand(sSql);
        }
        
        /// <summary>
        /// Replaces the old KalaOrder table with FOKalaOrder. It seeds an operation kind, adds
        /// optional link columns, and then defines the insert and update procedures and the display
        /// view.
        /// </summary>
        private void FOKalaOrder()
        {
            // There is no existence check, so this statement assumes KalaOrder is present.
            string sSql = "DROP TABLE KalaOrder ";
            ExecuteCommand(sSql);

            // The IF NOT EXISTS guard means running this again does not add a second OperKind row
            // with code 112.
            sSql = "IF NOT EXISTS(SELECT TOP 1 1 FROM OperKind WHERE Code = 112)\r\n" +
                            "INSERT INTO OperKind (Code, Title) VALUES (112, N'پرداخت سفارشات خارجی')";
            ExecuteCommand(sSql);

            // The clustered key is the int identity KalaOrderID, but the procedures and views
            // below find rows by the GUID GKalaOrderID. Dates are kept as text of at most 10
            // characters, not as a date type, so comparing them compares strings.
            sSql = "CREATE TABLE [dbo].[FOKalaOrder](\r\n" +
                    "[KalaOrderID] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                    "[GKalaOrderID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                    "[GProfermaID] [uniqueidentifier] NULL,\r\n" +
                    "[GSubDetailID] [uniqueidentifier] NULL,\r\n" +
                    "[OrderNo] [nvarchar](10) NOT NULL,\r\n" +
                    "[RegisterDate] [nchar](10) NOT NULL,\r\n" +
                    "[AtfNo] [nvarchar](50) NOT NULL,\r\n" +
                    "[Description] [nvarchar](500) NOT NULL,\r\n" +
                    "[CreatedBy] [nvarchar](100) NOT NULL,\r\n" +
                    "[CreatedDate] [nvarchar](10) NOT NULL,\r\n" +
                    "[LastUpdatedBy] [nvarchar](100) NOT NULL,\r\n" +
                    "[LastUpdatedDate] [nvarchar](10) NOT NULL,\r\n" +
                    "[GCompanyID] [uniqueidentifier] NULL,\r\n" +
                    "CONSTRAINT [PK_FOKalaOrder] PRIMARY KEY CLUSTERED\r\n(\r\n\t[KalaOrderID] ASC\r\n)" +
                    "WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                    ") ON [PRIMARY] ";
            ExecuteCommand(sSql);

            // The default fills GKalaOrderID for inserts that skip it. usp_FOKalaOrderInsert
            // supplies its own GUID anyway.
            sSql = "ALTER TABLE [dbo].[FOKalaOrder] ADD  CONSTRAINT [DF_KalaOrder_GKalaOrderID]  DEFAULT (newid()) FOR [GKalaOrderID]";
            ExecuteCommand(sSql);

            // All four columns are nullable, so rows already in the table simply get NULL and no
            // default is needed.
            sSql = "ALTER TABLE dbo.FOKalaOrder ADD\r\n" +
                "	GSaleRequestID uniqueidentifier NULL,\r\n" +
                "	CenterProjectId1 uniqueidentifier NULL,\r\n" +
                "	CenterProjectId2 uniqueidentifier NULL,\r\n" +
                "	MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(sSql);

            // CREATE PROCEDURE must be the only statement in its batch, which is why the stub and
            // the ALTER are sent as separate calls.
            sSql = "CREATE PROCEDURE [dbo].[usp_FOKalaOrderInsert] AS Select 1 AS ID ";
            ExecuteCommand(sSql);
            // The procedure makes the new key with NEWID() itself so it can return that key in the
            // final SELECT. SET NOCOUNT ON suppresses row-count messages, which leaves that SELECT
            // as the result the caller reads. GCompanyID is not a parameter, so rows inserted here
            // keep it NULL. The last four parameters default to NULL so older callers still work.
            sSql = "ALTER PROCEDURE [dbo].[usp_FOKalaOrderInsert] (\r\n" +
                    "\t@OrderNo nvarchar(10),\r\n" +
                    "\t@RegisterDate nvarchar(10),\r\n" +
                    "\t@AtfNo nvarchar(50),\r\n" +
                    "\t@GProfermaID uniqueidentifier,\r\n" +
                    "\t@GSubDetailID uniqueidentifier,\r\n" +
                    "\t@Description nvarchar(500),\r\n" +
                    "\t@CreatedBy nvarchar(100),\r\n" +
                    "\t@CreatedDate nvarchar(10),\r\n" +
                    "\t@LastUpdatedBy nvarchar(100),\r\n" +
                    "\t@LastUpdatedDate nvarchar(10),\r\n" +
                    "    @GSaleRequestID uniqueidentifier = null,\r\n" +
                    "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                    "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                    "    @MasrafUnitId uniqueidentifier = NULL\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "DECLARE @GKalaOrderId uniqueidentifier\r\n" +
                    "SET @GKalaOrderId = NEWID()\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "INSERT INTO [FOKalaOrder] (\r\n" +
                    "	[GKalaOrderId],\r\n" +
                    "	[OrderNo],\r\n" +
                    "	[RegisterDate],\r\n" +
                    "	[AtfNo],\r\n" +
                    "	[GProfermaID],\r\n" +
                    "	[GSubDetailID],\r\n" +
                    "	[Description],\r\n" +
                    "	[CreatedBy],\r\n" +
                    "	[CreatedDate],\r\n" +
                    "	[LastUpdatedBy],\r\n" +
                    "	[LastUpdatedDate],\r\n" +
                    "    [GSaleRequestID],\r\n" +
                    "    [CenterProjectId1],\r\n" +
                    "    [CenterProjectId2],\r\n" +
                    "    [MasrafUnitId]\r\n" +
                    ") VALUES (\r\n" +
                    "	@GKalaOrderId,\r\n" +
                    "	@OrderNo,\r\n" +
                    "	@RegisterDate,\r\n" +
                    "	@AtfNo,\r\n" +
                    "	@GProfermaID,\r\n" +
                    "	@GSubDetailID,\r\n" +
                    "	@Description,\r\n" +
                    "	@CreatedBy,\r\n" +
                    "	@CreatedDate,\r\n" +
                    "	@LastUpdatedBy,\r\n" +
                    "	@LastUpdatedDate,\r\n" +
                    "    @GSaleRequestID,\r\n" +
                    "    @CenterProjectId1,\r\n" +
                    "    @CenterProjectId2,\r\n" +
                    "    @MasrafUnitId\r\n" +
                    ")\r\n" +
                    "SELECT @GKalaOrderId AS GKalaOrderID";
            ExecuteCommand(sSql);

            // This stub gives the ALTER below an existing procedure to replace.
            sSql = "CREATE PROCEDURE [dbo].[usp_FOKalaOrderUpdate] AS Select 1 AS ID ";
            ExecuteCommand(sSql);
            // Every column is overwritten, CreatedBy and CreatedDate included, with whatever the
            // caller passes. The four optional parameters default to NULL, so a caller that leaves
            // them out clears those columns on the row. If no row has the given GKalaOrderID,
            // nothing is updated and no error is raised.
            sSql = "ALTER PROCEDURE [dbo].[usp_FOKalaOrderUpdate] (\r\n" +
                    "	@GKalaOrderID uniqueidentifier,\r\n" +
                    "	@OrderNo nvarchar(10),\r\n" +
                    "	@RegisterDate nvarchar(10),\r\n" +
                    "	@AtfNo nvarchar(50),\r\n" +
                    "	@GProfermaID uniqueidentifier,\r\n" +
                    "	@GSubDetailID uniqueidentifier,\r\n" +
                    "	@Description nvarchar(500),\r\n" +
                    "	@CreatedBy nvarchar(100),\r\n" +
                    "	@CreatedDate nvarchar(10),\r\n" +
                    "	@LastUpdatedBy nvarchar(100),\r\n" +
                    "	@LastUpdatedDate nvarchar(10),\r\n" +
                    "    @GSaleRequestID uniqueidentifier = null,\r\n" +
                    "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                    "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                    "    @MasrafUnitId uniqueidentifier = NULL\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "UPDATE\r\n" +
                    "	[FOKalaOrder]\r\n" +
                    "SET\r\n" +
                    "	[OrderNo] = @OrderNo,\r\n" +
                    "	[RegisterDate] = @RegisterDate,\r\n" +
                    "	[AtfNo] = @AtfNo,\r\n" +
                    "	[GProfermaID] = @GProfermaID,\r\n" +
                    "	[GSubDetailID] = @GSubDetailID,\r\n" +
                    "	[Description] = @Description,\r\n" +
                    "	[CreatedBy] = @CreatedBy,\r\n" +
                    "	[CreatedDate] = @CreatedDate,\r\n" +
                    "	[LastUpdatedBy] = @LastUpdatedBy,\r\n" +
                    "	[LastUpdatedDate] = @LastUpdatedDate,\r\n" +
                    "    [GSaleRequestID] = @GSaleRequestID,\r\n" +
                    "    [CenterProjectId1] = @CenterProjectId1,\r\n" +
                    "    [CenterProjectId2] = @CenterProjectId2,\r\n" +
                    "    [MasrafUnitId] = @MasrafUnitId\r\n" +
                    "WHERE\r\n" +
                    "	[GKalaOrderID] = @GKalaOrderID";
            ExecuteCommand(sSql);

            // The view is defined in two steps, because CREATE VIEW must also stand alone in its
            // batch.
            sSql = "CREATE VIEW [dbo].[View_FOKalaOrder] AS Select 1 AS ID ";
            ExecuteCommand(sSql);
            // The INNER JOIN to Proferma drops orders whose GProfermaID is NULL or has no
            // proforma, since NULL never matches. The other joins are LEFT, so missing lookups
            // give NULL columns rather than losing the row. tblSubDetailGroup is joined twice:
            // Vendor through the proforma's sub-detail and SbDtal through the order's own.
            // View_CenterProjects is joined once per project column. View_SaleRequestMaster,
            // View_CenterProjects and MasrafUnit must exist when this ALTER runs.
            sSql = "ALTER VIEW [dbo].[View_FOKalaOrder]\r\n" +
                "AS\r\n" +
                "SELECT dbo.FOKalaOrder.*, SbDtal.SubDetailCode, SbDtal.SubDetailName, dbo.Proferma.ProfermaNo,\r\n" +
                    "Vendor.SubDetailCode AS VendorCode, Vendor.SubDetailName AS VendorName, dbo.Proferma.RegisterDate AS ProfermaDate, Sr.SaleRequestNo,\r\n" +
                    "Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,\r\n" +
                    "Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" +
                "FROM  dbo.FOKalaOrder INNER JOIN\r\n" +
                    "dbo.Proferma ON dbo.FOKalaOrder.GProfermaID = dbo.Proferma.GProfermaID LEFT OUTER JOIN\r\n" +
                    "dbo.tblSubDetailGroup AS Vendor ON dbo.Proferma.GSubDetailID = Vendor.GSubDetailID LEFT OUTER JOIN\r\n" +    
                    "dbo.tblSubDetailGroup AS SbDtal ON dbo.FOKalaOrder.GSubDetailID = SbDtal.GSubDetailID LEFT OUTER JOIN\r\n" +
                    "dbo.View_SaleRequestMaster AS Sr ON FOKalaOrder.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                    "dbo.View_CenterProjects AS Vcp1 ON FOKalaOrder.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                    "dbo.View_CenterProjects AS Vcp2 ON FOKalaOrder.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                    "dbo.MasrafUnit AS Mu ON FOKalaOrder.MasrafUnitId = Mu.MasrafUnitId";
            ExecuteCommand(sSql);
        }
        /// <summary>
        /// Replaces KalaToKalaOrder with FOKalaToKalaOrder, the goods lines of an order linked
        /// through GKalaOrderID. It then adds the same optional link columns and a check flag, and
        /// defines the line procedures and view.
        /// </summary>
        private void FOKalaToKalaOrder()
        {
            // Like the KalaOrder drop, this assumes the old table is present.
            string sSql = "DROP TABLE KalaToKalaOrder ";
            ExecuteCommand(sSql);

            // Amount keeps 2 decimals and CurrencyPrice is money with 4. The rate and cost columns
            // are decimal(18, 0) and hold whole numbers only, so a value such as 1500.5 is rounded
            // to 1501 when stored. GKalaOrderID is nullable, so a line can exist without an order.
            sSql = "CREATE TABLE [dbo].[FOKalaToKalaOrder](\r\n" +
                    "[KalaToKalaOrderID] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                    "[GKalaToKalaOrderID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                    "[GKalaOrderID] [uniqueidentifier] NULL,\r\n" +
                    "[GKalaID] [uniqueidentifier] NOT NULL,\r\n" +
                    "[Amount] [decimal](18, 2) NOT NULL,\r\n" +
                    "[GCurrencyTypeID] [uniqueidentifier] NOT NULL,\r\n" +
                    "[CurrencyPrice] [money] NOT NULL,\r\n" +
                    "[AvgCurrencyRate] [decimal](18, 0) NOT NULL,\r\n" +
                    "[TotalPrice] [decimal](18, 0) NOT NULL,\r\n" +
                    "[OtherCostKala] [decimal](18, 0) NOT NULL,\r\n" +
                    "[OtherCostMahmoleh] [decimal](18, 0) NOT NULL,\r\n" +
                    "[GCompanyID] [uniqueidentifier] NULL,\r\n" +
                    "CONSTRAINT [PK_FOKalaToKalaOrder] PRIMARY KEY CLUSTERED\r\n(\r\n" +
                    "   [KalaToKalaOrderID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                    ") ON [PRIMARY] ";
            ExecuteCommand(sSql);

            // These are the same four nullable link columns that FOKalaOrder received, so a line
            // can carry its own values.
            sSql = "ALTER TABLE dbo.FOKalaToKalaOrder ADD\r\n" +
                "	GSaleRequestID uniqueidentifier NULL,\r\n" +
                "	CenterProjectId1 uniqueidentifier NULL,\r\n" +
                "	CenterProjectId2 uniqueidentifier NULL,\r\n" +
                "	MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(sSql);
            // DEFAULT 0 fills the new NOT NULL flag on existing rows and on inserts that leave it
            // out.
            sSql = "ALTER TABLE dbo.FOKalaToKalaOrder ADD Chked bit NOT NULL CONSTRAINT DF_FOKalaToKalaOrder_Chked DEFAULT 0";
            ExecuteCommand(sSql);
            // This stub gives the ALTER that follows an existing procedure to replace.
            sSql = "CREATE PROC usp_FOKalaToKalaOrderInsert AS SELECT 1 AS ID ";
            ExecuteCommand(sSql);
            // Here GCompanyID is a required parameter, unlike the order insert procedure. Chked
            // defaults to 0 and the four link columns default to NULL. The procedure generates the
            // key with NEWID() and returns it from the final SELECT. The decimal(18, 0) parameters
            // round fractional input before it reaches the table.
            sSql = "ALTER PROCEDURE [dbo].[usp_FOKalaToKalaOrderInsert]\r\n" +
                "(\r\n" +
                "   @GKalaOrderID uniqueidentifier,\r\n" +
                "   @GKalaID uniqueidentifier,\r\n" +
                "   @Amount decimal(18, 2),\r\n" +
                "   @GCurrencyTypeID uniqueidentifier,\r\n" +
                "   @CurrencyPrice money,\r\n" +
                "   @AvgCurrencyRate decimal(18, 0),\r\n" +
                "   @TotalPrice	decimal(18, 0),\r\n" +
                "   @OtherCostKala	decimal(18, 0),\r\n" +
                "   @OtherCostMahmoleh	decimal(18, 0),\r\n" +
                "   @GCompanyID uniqueidentifier,\r\n" +
                "   @GSaleRequestID uniqueidentifier = null,\r\n" +
                "   @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                "   @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                "   @MasrafUnitId uniqueidentifier = NULL,\r\n" +
                "	  @Chked bit = 0\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @GKalaToKalaOrderID uniqueidentifier\r\n" +
                "SET @GKalaToKalaOrderID = NEWID()\r\n" +
                "INSERT INTO [dbo].[FOKalaToKalaOrder]\r\n" +
                "(\r\n" +
                "	[GKalaToKalaOrderID],\r\n" +
                "   [GKalaOrderID],\r\n" +
                "   [GKalaID],\r\n" +
                "   [Amount],\r\n" +
                "   [GCurrencyTypeID],\r\n" +
                "   [CurrencyPrice],\r\n" +
                "   [AvgCurrencyRate],\r\n" +
                "   [TotalPrice],\r\n" +
                "   [OtherCostKala],\r\n" +
                "   [OtherCostMahmoleh],\r\n" +
                "   [GCompanyID],\r\n" +
                "   [GSaleRequestID],\r\n" +
                "   [CenterProjectId1],\r\n" +
                "   [CenterProjectId2],\r\n" +
                "   [MasrafUnitId],\r\n" +
                "	  [Chked]\r\n" +
                ")\r\n" +
                "VALUES\r\n" +
                "(\r\n" +
                "   @GKalaToKalaOrderID,\r\n" +
                "   @GKalaOrderID,\r\n" +
                "   @GKalaID,\r\n" +
                "   @Amount,\r\n" +
                "   @GCurrencyTypeID,\r\n" +
                "   @CurrencyPrice,\r\n" +
                "   @AvgCurrencyRate,\r\n" +
                "   @TotalPrice,\r\n" +
                "   @OtherCostKala,\r\n" +
                "   @OtherCostMahmoleh,\r\n" +
                "   @GCompanyID,\r\n" +
                "   @GSaleRequestID,\r\n" +
                "   @CenterProjectId1,\r\n" +
                "   @CenterProjectId2,\r\n" +
                "   @MasrafUnitId,\r\n" +
                "	  @Chked\r\n" +
                ")\r\n" +
                "SELECT @GKalaToKalaOrderID AS GKalaToKalaOrderID ";
            ExecuteCommand(sSql);
            // This stub exists so that the ALTER below can define the update procedure.
            sSql = "CREATE PROC usp_FOKalaToKalaOrderUpdate AS Select 1 AS ID ";
            ExecuteCommand(sSql);
            // Every column except the key is overwritten. A caller that leaves out @Chked resets
            // the flag to 0, and one that leaves out the link parameters sets those columns to
            // NULL. There is no SET NOCOUNT ON here, so the affected-row count is reported to the
            // caller.
            sSql = "ALTER PROCEDURE [dbo].[usp_FOKalaToKalaOrderUpdate]\r\n" +
                "(\r\n" +
                "   @GKalaToKalaOrderID uniqueidentifier,\r\n" +
                "	@GKalaOrderID uniqueidentifier,\r\n" +
                "	@GKalaID uniqueidentifier,\r\n" +
                "	@Amount decimal(18, 2),\r\n" +
                "	@GCurrencyTypeID uniqueidentifier,\r\n" +
                "	@CurrencyPrice money,\r\n" +
                "	@AvgCurrencyRate decimal(18, 0),\r\n" +
                "	@TotalPrice	decimal(18, 0),\r\n" +
                "	@OtherCostKala decimal(18, 0),\r\n" +
                "	@OtherCostMahmoleh	decimal(18, 0),\r\n" +
                "	@GCompanyID uniqueidentifier,\r\n" +
                "   @GSaleRequestID uniqueidentifier = null,\r\n" +
                "   @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                "   @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                "   @MasrafUnitId uniqueidentifier = NULL,\r\n" +
                "	  @Chked bit = 0\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "UPDATE [dbo].[FOKalaToKalaOrder]\r\n" +
                "SET [GKalaOrderID] = @GKalaOrderID,\r\n" +
                "   [GKalaID] = @GKalaID,\r\n" +
                "   [Amount] = @Amount,\r\n" +
                "   [GCurrencyTypeID] = @GCurrencyTypeID,\r\n" +
                "   [CurrencyPrice] = @CurrencyPrice,\r\n" +
                "   [AvgCurrencyRate] = @AvgCurrencyRate,\r\n" +
                "   [TotalPrice] = @TotalPrice,\r\n" +
                "   [OtherCostKala] = @OtherCostKala,\r\n" +
                "   [OtherCostMahmoleh] = @OtherCostMahmoleh,\r\n" +
                "   [GCompanyID] = @GCompanyID,\r\n" +
                "   [GSaleRequestID] = @GSaleRequestID,\r\n" +
                "   [CenterProjectId1] = @CenterProjectId1,\r\n" +
                "   [CenterProjectId2] = @CenterProjectId2,\r\n" +
                "   [MasrafUnitId] = @MasrafUnitId,\r\n" +
                "	  [Chked] = @Chked\r\n" +
                "WHERE [GKalaToKalaOrderID] = @GKalaToKalaOrderID ";
            ExecuteCommand(sSql);
            // As with the other objects, the view is created as a stub so the ALTER has something
            // to change.
            sSql = "CREATE VIEW View_FOKalaToKalaOrder AS Select 1 AS ID ";
            ExecuteCommand(sSql);
            // The INNER JOIN to View_KalaServiceWithGroup keeps only lines whose GKalaID appears
            // there. Currency, sale request, the two project lookups and MasrafUnit are LEFT
            // joins, so lines without them still appear with NULL names. The result has one row
            // per line, plus one extra row for each repeated match in a joined view.
            sSql = "ALTER VIEW [dbo].[View_FOKalaToKalaOrder]\r\n" +
                "AS\r\n" +
                "SELECT dbo.FOKalaToKalaOrder.*, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.barCode, Kala.IranCode, Kala.FaniNo, Kala.GroupCode, Kala.GroupName,\r\n" +
                    "	dbo.CurrencyType.CurrencyTypeName, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1,\r\n" +
                    "	Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" +
                    "FROM dbo.FOKalaToKalaOrder INNER JOIN\r\n" +
                    "	dbo.View_KalaServiceWithGroup AS Kala ON dbo.FOKalaToKalaOrder.GKalaID = Kala.GKalaID LEFT OUTER JOIN\r\n" +
                    "	dbo.CurrencyType ON dbo.FOKalaToKalaOrder.GCurrencyTypeID = dbo.CurrencyType.GCurrencyTypeID LEFT OUTER JOIN\r\n" +
                    "	dbo.View_SaleRequestMaster AS Sr ON FOKalaToKalaOrder.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                    "	dbo.View_CenterProjects AS Vcp1 ON FOKalaToKalaOrder.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                    "	dbo.View_CenterProjects AS Vcp2 ON FOKalaToKalaOrder.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                    "	dbo.MasrafUnit AS Mu ON FOKalaToKalaOrder.MasrafUnitId = Mu.MasrafUnitId";
            ExecuteCommand(sSql);
        }
    }
}
