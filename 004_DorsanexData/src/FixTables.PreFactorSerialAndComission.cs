/*
 * Sets up the pre-factor serial and commission tables, plus a stored procedure, a view and a
 * visitor-name function, by passing T-SQL strings one after another to ExecuteCommand. Within each
 * method the order matters: a table is created before its defaults and column changes, a stub
 * procedure or view is created before it is altered, and the serial backfill depends on the result
 * of the column add.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void PreFactorSerial()
        {
            // The int identity column is not the key: rows are clustered on GPreFactorSerialID,
            // which gets its newsequentialid() default in the next statement.
            string sql = @"CREATE TABLE [dbo].[PreFactorSerial](
	[PreFactorSerialID] [int] IDENTITY(1,1) NOT NULL,
	[GPreFactorSerialID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GKalaSerialID] [uniqueidentifier] NOT NULL,
	[GInvId] [uniqueidentifier] NOT NULL,
	[GKalaID] [uniqueidentifier] NOT NULL,
	[OperKind] [tinyint] NOT NULL,
	[OperationType] [tinyint] NOT NULL,
	[GOperID] [uniqueidentifier] NOT NULL,
	[SerialNo] [nvarchar](50) NOT NULL,
	[Quantity] [decimal](18, 4) NOT NULL,
	[GSecUnitID] [uniqueidentifier] NULL,
	[SecUnitQuantity] [decimal](18, 4) NOT NULL,
	[OperationDate] [nvarchar](10) NOT NULL,
	[Description] [nvarchar](250) NOT NULL,
    CONSTRAINT [PK_PreFactorSerial] PRIMARY KEY CLUSTERED
(
	[GPreFactorSerialID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE [dbo].[PreFactorSerial] ADD CONSTRAINT [DF_PreFactorSerial_GPreFactorSerialID]  DEFAULT (newsequentialid()) FOR [GPreFactorSerialID]";
            ExecuteCommand(sql);

            // Going from (18,4) to (20,8) cuts integer digits from 14 to 12, so a stored value
            // such as 12345678901234.5 no longer fits and would make this ALTER fail.
            sql = @"ALTER TABLE PreFactorSerial ALTER COLUMN Quantity decimal(20, 8) NOT NULL
ALTER TABLE PreFactorSerial ALTER COLUMN SecUnitQuantity decimal(20, 8) NOT NULL";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.PreFactorSerial ADD
	Descript nvarchar(500) NULL,
	SefareshNo nvarchar(50) NULL,
	RadyabiNo nvarchar(50) NULL";
            // The three columns are backfilled only when ExecuteCommand returns true for the ADD.
            if (ExecuteCommand(sql))
            {
                // Each serial row takes its text from the detail row with the same GKalaID whose
                // GPreFactorMasterID equals the serial's GOperID. If several detail rows match one
                // serial row, which one supplies the values is not determined.
                sql = @"UPDATE dbo.PreFactorSerial SET
	Descript = dbo.PreFactorDetail.Descript,
	SefareshNo = dbo.PreFactorDetail.SefareshNo,
	RadyabiNo = dbo.PreFactorDetail.RadyabiNo
FROM dbo.PreFactorDetail INNER JOIN dbo.PreFactorSerial ON dbo.PreFactorDetail.GKalaID = dbo.PreFactorSerial.GKalaID AND dbo.PreFactorDetail.GPreFactorMasterID = dbo.PreFactorSerial.GOperID";
                ExecuteCommand(sql);
            }

            // Deletes every serial row of one operation, so a caller can clear a pre-factor's
            // serials before inserting them again.
            sql = @"CREATE PROCEDURE [dbo].[usp_PreFactorSerialDeleteByOperation] (
	@GOperID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[PreFactorSerial]
WHERE
	[GOperID] = @GOperID";
            ExecuteCommand(sql);

            // The ALTER PROCEDURE below needs an existing procedure to modify, so this stub
            // creates one with a placeholder body.
            sql = @"CREATE PROCEDURE [dbo].[usp_PreFactorSerialInsert]
AS
SELECT * FROM [PreFactorSerial]";
            ExecuteCommand(sql);

            // The key is set with NEWID() here, so the newsequentialid() default only applies to
            // inserts made outside this procedure. The value returned is the new row key
            // GPreFactorSerialID.
            sql = @"ALTER PROCEDURE [dbo].[usp_PreFactorSerialInsert]
(
	@GKalaID uniqueidentifier,
	@GInvID uniqueidentifier,
	@GKalaSerialID uniqueidentifier,
	@OperKind tinyint,
	@GOperID uniqueidentifier,
	@SerialNo nvarchar(50),
	@Quantity decimal(20, 8),
	@GSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
	@OperationDate nvarchar(10),
	@Description nvarchar(250),
    @OperationType tinyint,
    @Descript nvarchar(500),
	@SefareshNo nvarchar(50),
	@RadyabiNo nvarchar(50)
)
AS
SET NOCOUNT ON
DECLARE @GPreFactorSerialID uniqueidentifier
SET @GPreFactorSerialID = NEWID()
INSERT INTO [PreFactorSerial]
(
	[GPreFactorSerialID],
	[GKalaID],
	[GInvID],
	[GKalaSerialID],
	[OperKind],
	[GOperID],
	[SerialNo],
	[Quantity],
	[GSecUnitID],
	[SecUnitQuantity],
	[OperationDate],
	[Description],
    [OperationType],
    [Descript],
	[SefareshNo],
	[RadyabiNo]
) VALUES (
	@GPreFactorSerialID,
	@GKalaID,
	@GInvID,
	@GKalaSerialID,
	@OperKind,
	@GOperID,
	@SerialNo,
	@Quantity,
	@GSecUnitID,
	@SecUnitQuantity,
	@OperationDate,
	@Description,
    @OperationType,
    @Descript,
	@SefareshNo,
	@RadyabiNo
)
SELECT @GPreFactorSerialID AS GPreFactorSerialID";
            ExecuteCommand(sql);
        }


        private void PreFactorComission()
        {
            // PrefactorPrice and ComissionPrice hold whole numbers (scale 0), while
            // ComissionPercent keeps two decimals, for example 2.50. The key gets a newid()
            // default in the next statement.
            string sql = @"CREATE TABLE [dbo].[PreFactorComission](
	[PreFactorComissionID] [uniqueidentifier] ROWGUIDCOL NOT NULL,
	[GPreFactorMasterID] [uniqueidentifier] NOT NULL,
	[GDaryaftID] [uniqueidentifier] NULL,
	[PrefactorPrice] [decimal](18, 0) NOT NULL,
	[ComissionPercent] [decimal](18, 2) NOT NULL,
	[ComissionPrice] [decimal](18, 0) NOT NULL,
	[GCreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [nvarchar](10) NOT NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_PreFactorComission] PRIMARY KEY CLUSTERED
(
	[PreFactorComissionID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE [dbo].[PreFactorComission] ADD  CONSTRAINT [DF_PreFactorComission_PreFactorComissionID]  DEFAULT (newid()) FOR [PreFactorComissionID]";
            ExecuteCommand(sql);

            // The view is created as a plain select and then replaced by the ALTER VIEW below.
            sql = @"CREATE VIEW[dbo].[View_PreFactorComission]
AS
SELECT * FROM PreFactorComission";
            ExecuteCommand(sql);

            // The inner joins drop any commission row whose pre-factor master or creating user has
            // no match. The left joins keep rows with no last updater or no receipt (GDaryaftID),
            // so for those rows LastUpdatedByName, DaryaftNo and DaryaftDate come back null.
            sql = @"ALTER VIEW [dbo].[View_PreFactorComission]
AS
SELECT Pfc.PreFactorComissionID, Pfc.GPreFactorMasterID, pfm.PreFactorNo, pfm.PreFactorDate, NationalID, pfm.AtfNo, GCustomerID, pfm.CustNo, pfm.CustName,
    pfm.Address, pfm.Phone, pfm.Mobile, pfm.CompanyName, Pfc.ComissionPercent, Pfc.ComissionPrice, Pfc.GDaryaftID, Dry.DaryaftNo, DaryaftDate, Pfc.PrefactorPrice,
	Pfc.GCreatedBy, Pfc.CreatedDate, Pfc.GLastUpdatedBy, Pfc.LastUpdatedDate, cr.uName AS CreatedByName, lu.uName AS LastUpdatedByName
FROM PreFactorComission AS Pfc INNER JOIN
	dbo.View_PreFactorMaster AS pfm ON Pfc.GPreFactorMasterID = pfm.GPreFactorMasterID INNER JOIN
	TUA_User AS Cr ON Pfc.GCreatedBy = Cr.GuCode LEFT OUTER JOIN
	TUA_User AS Lu ON Pfc.GLastUpdatedBy = Lu.GuCode LEFT OUTER JOIN
	tblDaryaft AS Dry ON Pfc.GDaryaftID = Dry.GDaryaftID";
            ExecuteCommand(sql);
        }

        private void GetVisitorName()
        {
            // COALESCE builds a comma-separated list. With visitors A and B, the first row gives
            // 'A' and the second gives 'A, B'. When a sale factor has no linked visitors, the
            // variable is never set and the function returns NULL.
            string sql = @"ALTER FUNCTION [dbo].[GetVisitorName]
(
   @GSaleFactorMasterID uniqueidentifier
)
RETURNS NVARCHAR(500)
AS
BEGIN
	DECLARE @VisitorName NVARCHAR(MAX)
	SELECT @VisitorName = COALESCE(@VisitorName + ', ', '') + VizitorName
	FROM View_AllVisitors VIS INNER JOIN SaleFactorToVisitor SFV ON VIS.GVisitorID = SFV.GVisitorID
	WHERE GSaleFactorId = @GSaleFactorMasterID
	return  @VisitorName
	RETURN @VisitorName
END";
            ExecuteCommand(sql);
        }
    }
}
