/*
 * Upgrades the database schema by sending T-SQL batches one at a time, in a fixed order, through
 * ExecuteCommand, whose bool result is read only once. One method builds the PreFactorSerial
 * table, widens its quantity columns, adds three text columns, backfills them from PreFactorDetail
 * and defines its delete and insert procedures. A second builds the PreFactorComission table and
 * the View_PreFactorComission reporting view over it. A third redefines GetVisitorName. Procedures
 * and views are first created with a placeholder body and then altered, so the ALTER always has an
 * object to change.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
public partial class FixTables
{
        /// <summary>
        /// جدول برای ذخیره سازی اطلاعات سریال های پیش فاکتور
        /// </summary>
        void PreFactorSerial()
        {
            // Rows are keyed by the GUID column; the int IDENTITY column fills itself and is not
            // the primary key.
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
            // newsequentialid() is allowed only as a column default, so it is added as a
            // constraint after the table exists.
            sql = "ALTER TABLE [dbo].[PreFactorSerial] ADD CONSTRAINT [DF_PreFactorSerial_GPreFactorSerialID]  DEFAULT (newsequentialid()) FOR [GPreFactorSerialID]";
            ExecuteCommand(sql);

            // Going from decimal(18,4) to decimal(20,8) allows 8 decimal places instead of 4, but
            // leaves 12 digits before the point instead of 14.
            sql = @"ALTER TABLE PreFactorSerial ALTER COLUMN Quantity decimal(20, 8) NOT NULL
ALTER TABLE PreFactorSerial ALTER COLUMN SecUnitQuantity decimal(20, 8) NOT NULL";
            ExecuteCommand(sql);

            // Adds Descript, SefareshNo and RadyabiNo as nullable, so rows already in the table
            // need no value for them.
            sql = @"ALTER TABLE dbo.PreFactorSerial ADD
	Descript nvarchar(500) NULL,
	SefareshNo nvarchar(50) NULL,
	RadyabiNo nvarchar(50) NULL";
            if (ExecuteCommand(sql))
            {
                // Runs only when ExecuteCommand returns true for the ADD. Each serial row takes
                // its values from the detail line with the same GKalaID whose GPreFactorMasterID
                // equals the row's GOperID.
                sql = @"UPDATE dbo.PreFactorSerial SET
	Descript = dbo.PreFactorDetail.Descript,
	SefareshNo = dbo.PreFactorDetail.SefareshNo,
	RadyabiNo = dbo.PreFactorDetail.RadyabiNo
FROM dbo.PreFactorDetail INNER JOIN dbo.PreFactorSerial ON dbo.PreFactorDetail.GKalaID = dbo.PreFactorSerial.GKalaID AND dbo.PreFactorDetail.GPreFactorMasterID = dbo.PreFactorSerial.GOperID";
                ExecuteCommand(sql);
            }

            // Removes every serial row of one operation in a single call, matched by GOperID.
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

            sql = @"CREATE PROCEDURE [dbo].[usp_PreFactorSerialInsert]
AS
SELECT * FROM [PreFactorSerial]";
            ExecuteCommand(sql);
            
            // The parameters use decimal(20,8), the widened column type. The key is set here with
            // NEWID(), so inserts through this procedure do not use the sequential default. It
            // returns the new row key GPreFactorSerialID.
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
        
        /// <summary>
        /// ذخیره سازی کمیشون های هر قیمت
        /// </summary>
        void PreFactorComission()
        {
            // PrefactorPrice and ComissionPrice have scale 0 and so hold whole amounts.
            // ComissionPercent keeps two decimal places, for example 2.50.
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

            sql = "ALTER TABLE [dbo].[PreFactorComission] ADD  CONSTRAINT [DF_PreFactorComission_PreFactorComissionID]  DEFAULT (newid()) FOR [PreFactorComissionID]";
            ExecuteCommand(sql);

            sql = @"CREATE VIEW[dbo].[View_PreFactorComission]
AS
SELECT * FROM PreFactorComission";
            ExecuteCommand(sql);

            // Inner joins drop commission rows that have no matching master row or no creating
            // user. The last updater and tblDaryaft are left-joined, so LastUpdatedByName,
            // DaryaftNo and DaryaftDate are NULL when they are not set.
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
        
        /// <summary>
        /// اصلاح تابع برای گرفتن نام بازاریاب
        /// </summary>
        void GetVisitorName()
        {
            // COALESCE joins the names into one comma-separated string. On the first row
            // @VisitorName is NULL, so no separator is added, and visitors A and B give "A, B".
            // When an invoice has no visitors, the function returns NULL.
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
