/*
 * Creates and reshapes SQL Server tables, views and stored procedures for service lines of goods
 * received from a contractor, workstation lookups, production loss kinds, pre-production records,
 * contractor and formula ingredient lines, and per-center hour rates. Each private method holds
 * one reused cmd string and passes a fixed series of T-SQL statements to ExecuteCommand in order.
 * Later statements depend on earlier ones: a table must exist before its default constraint, and a
 * stub procedure or view must exist before the ALTER that gives it its real body.
 * CenterBaseHourRate is the only method here that uses ExecuteCommand's bool result, to decide
 * whether a follow-up copy runs.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        // ایجاد جدول گیرنده کالا از پیمانکار خدماتی
        private void GetKalaFromPymankarService()
        {
            // جدول
            string cmd = @"CREATE TABLE [dbo].[GetKalaFromPymankarService](
	[GGetKalaFromPymankarServiceId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GGetKalaFromPymankarID] [uniqueidentifier] NOT NULL,
	[GServiceId] [uniqueidentifier] NOT NULL,
	[Quantity] [decimal](20, 8) NOT NULL,
	[UnitPrice] [decimal](18, 0) NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_GetKalaFromPymankarService] PRIMARY KEY CLUSTERED
(
	[GGetKalaFromPymankarServiceId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // The clustered primary key is on the GUID column; the insert procedure below
            // generates that key itself with NEWID(), and the default added next covers inserts
            // that omit it.
            ExecuteCommand(cmd);
            // کلید پیشفرض
            cmd = @"ALTER TABLE [dbo].[GetKalaFromPymankarService] ADD  CONSTRAINT [DF_GetKalaFromPymankarService_GGetKalaFromPymankarServiceId]  DEFAULT (newid()) FOR [GGetKalaFromPymankarServiceId]";
            // This has to run after the CREATE TABLE, because ADD CONSTRAINT needs the table to
            // exist.
            ExecuteCommand(cmd);

            // ویو جزییات گیرنده کالا از پیمانکار خدماتی
            cmd = @"CREATE VIEW [dbo].[View_GetKalaFromPymankarService]
AS
SELECT * FROM dbo.GetKalaFromPymankarService";
            // The SELECT * body is only a stub; the ALTER VIEW that follows replaces it, so the
            // final column list is the one given there.
            ExecuteCommand(cmd);

            // The INNER JOIN hides any service line whose GServiceId has no matching
            // ServiceInfo.GServiceID, and ServiceCode, ServiceName and vahed1 come from
            // ServiceInfo.
            cmd = @"ALTER VIEW [dbo].[View_GetKalaFromPymankarService]
AS
SELECT kps.GGetKalaFromPymankarServiceId, kps.GGetKalaFromPymankarID, kps.GServiceId, Si.ServiceCode, Si.ServiceName, Si.vahed1, kps.Quantity, kps.UnitPrice, kps.GCompanyID
FROM   dbo.GetKalaFromPymankarService AS kps INNER JOIN dbo.ServiceInfo AS Si ON kps.GServiceId = Si.GServiceID";
            ExecuteCommand(cmd);

            // حذف جزییات گیرنده کالا از پیمانکار خدماتی بر اساس شناسه گیرنده کالا
            cmd = @"CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarServiceDeleteByGGetKalaFromPymankarID]
(
	@GGetKalaFromPymankarID uniqueidentifier
)
AS
DELETE FROM [GetKalaFromPymankarService] WHERE GGetKalaFromPymankarID = @GGetKalaFromPymankarID";
            // Removes every service line that carries the given header id at once; an id with no
            // lines deletes nothing and raises no error.
            ExecuteCommand(cmd);

            // ثبت جزییات گیرنده کالا از پیمانکار خدماتی
            cmd = @"CREATE PROCEDURE [dbo].[usp_GetKalaFromPymankarServiceInsert]
(
	@GGetKalaFromPymankarID uniqueidentifier,
	@GServiceId uniqueidentifier,
	@Quantity decimal(20, 8),
	@UnitPrice decimal(18, 0),
	@GCompanyID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GGetKalaFromPymankarServiceID uniqueidentifier
SET @GGetKalaFromPymankarServiceID = NEWID()
INSERT INTO [GetKalaFromPymankarService]
(
	[GGetKalaFromPymankarServiceID],
	[GGetKalaFromPymankarID],
	[GServiceId],
	[Quantity],
	[UnitPrice],
	[GCompanyID]
) VALUES (
	@GGetKalaFromPymankarServiceID,
	@GGetKalaFromPymankarID,
    @GServiceId,
	@Quantity,
	@UnitPrice,
	@GCompanyID
)
SELECT @GGetKalaFromPymankarServiceID AS GGetKalaFromPymankarServiceID";
            // The procedure makes the key itself and returns it as a one-row result column, so the
            // caller reads the new id from that result. UnitPrice is decimal(18,0), so a passed
            // 1250.6 is stored as 1251, while Quantity keeps 8 decimal places and up to 12 integer
            // digits.
            ExecuteCommand(cmd);
        }

        // ویرایش روال‌های دریافت مشخصات ایستگاه کاری همراه با واحد تولید
        private void Alter_WorkStation()
        {
            // ویرایش روال ذخیره شده دریافت مشخصات ایستگاه کاری
            string cmd = @"ALTER PROCEDURE [dbo].[usp_WorkStationSelect] (
	@GWorkStationId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.WorkStation.WorkStationId, dbo.WorkStation.GWorkStationId, dbo.WorkStation.WorkStationTypeCode, dbo.WorkStation.WorkStationCode, dbo.WorkStation.WorkStationName,
    dbo.WorkStation.GMachineId, dbo.WorkStation.PersonCount, dbo.WorkStationType.WorkStationTypeTitle, dbo.Machine.MachineCode, dbo.Machine.MachineName,
    dbo.WorkStation.GProductionUnitID, dbo.ProductionUnit.ProductionUnitTitle
FROM  dbo.WorkStation LEFT OUTER JOIN
    dbo.WorkStationType ON dbo.WorkStation.WorkStationTypeCode = dbo.WorkStationType.WorkStationTypeCode LEFT OUTER JOIN
    dbo.Machine ON dbo.WorkStation.GMachineId = dbo.Machine.GMachineId LEFT OUTER JOIN
    dbo.ProductionUnit ON dbo.WorkStation.GProductionUnitID = dbo.ProductionUnit.GProductionUnitID
WHERE
	[GWorkStationId] = @GWorkStationId";
            // Every join is LEFT OUTER, so a workstation with no type code, machine or production
            // unit is still returned, and the joined columns come back as NULL.
            ExecuteCommand(cmd);

            // ویرایش روال ذخیره شده دریافت مشخصات همه ایستگاه‌های کاری
            cmd = @"ALTER PROCEDURE [dbo].[usp_WorkStationSelectAll] AS
SET NOCOUNT ON
SELECT dbo.WorkStation.WorkStationId, dbo.WorkStation.GWorkStationId, dbo.WorkStation.WorkStationTypeCode, dbo.WorkStation.WorkStationCode, dbo.WorkStation.WorkStationName,
    dbo.WorkStation.GMachineId, dbo.WorkStation.PersonCount, dbo.WorkStationType.WorkStationTypeTitle, dbo.Machine.MachineCode, dbo.Machine.MachineName,
    dbo.WorkStation.GProductionUnitID, dbo.ProductionUnit.ProductionUnitTitle
FROM  dbo.WorkStation LEFT OUTER JOIN
    dbo.WorkStationType ON dbo.WorkStation.WorkStationTypeCode = dbo.WorkStationType.WorkStationTypeCode LEFT OUTER JOIN
    dbo.Machine ON dbo.WorkStation.GMachineId = dbo.Machine.GMachineId LEFT OUTER JOIN
    dbo.ProductionUnit ON dbo.WorkStation.GProductionUnitID = dbo.ProductionUnit.GProductionUnitID";
            // This uses the same column list and joins as usp_WorkStationSelect, only without the
            // filter, so a column added to one should be added to the other.
            ExecuteCommand(cmd);
        }

        // ایجاد جدول نوع ضایعات تولید
        private void Create_ProductionLossKind()
        {
            // جدول
            string cmd = @"CREATE TABLE [dbo].[ProductionLossKind](
                                	[ProductionLossKindId] [int]  NOT NULL,
                                	[ProductionLossKindName] [nvarchar](50) NOT NULL)";
            // ProductionLossKindId is a plain int with no identity, so every row must supply its
            // own id, as the seed rows do.
            ExecuteCommand(cmd);

            // داده‌های پیش فرض
            cmd = @"IF NOT EXISTS (SELECT TOP  1 1 FROM [dbo].[ProductionLossKind])
								BEGIN
									INSERT INTO   [dbo].[ProductionLossKind] ([ProductionLossKindId], [ProductionLossKindName]) VALUES (1, N'ضایعات عادی')
									INSERT INTO   [dbo].[ProductionLossKind] ([ProductionLossKindId], [ProductionLossKindName]) VALUES (2, N'محصول فرعی')
								END";
            // The two rows with ids 1 and 2 are inserted only when the table is completely empty;
            // if any row already exists, nothing is seeded, even if id 1 or 2 is missing.
            ExecuteCommand(cmd);
        }

        // ایجاد جداول تولیدات پیش اولیه
        private void Create_PreProduction()
        {
            // جدول اصلی
            string cmd = @"CREATE TABLE [dbo].[PreProduction](
    [GPreProductionId] [uniqueidentifier] NOT NULL DEFAULT (newid()) PRIMARY KEY,
    [PreProductionDate] [datetime] NOT NULL DEFAULT (getdate()),
    [StartTime] [nvarchar](5) NULL,
    [EndTime] [nvarchar](5) NULL,
    [GFormulaID] [uniqueidentifier] NULL,
    [GPreProductionToCenterBaseId] [uniqueidentifier] NULL,
    [GWorkShiftID] [uniqueidentifier] NULL,
    [GInvID] [uniqueidentifier] NULL,
    [GLastProductID] [uniqueidentifier] NULL,
    [Amount] [decimal](20, 8) NULL,
    [RealAmount] [decimal](20, 8) NULL,
    [Description] [nvarchar](500) NULL,
    [GCreateByID] [uniqueidentifier] NULL,
    [CreateByDate] [datetime] NULL,
    [GLastUpdateByID] [uniqueidentifier] NULL,
    [LastUpdateByDate] [datetime] NULL,
    [GOkByID] [uniqueidentifier] NULL,
    [OkByDate] [datetime] NULL)";
            // Inline defaults give GPreProductionId a new GUID and PreProductionDate the current
            // server time when an insert omits them. Every other column is nullable.
            ExecuteCommand(cmd);

            // اضافه کردن فیلد وضعیت
            cmd = @"ALTER TABLE PreProduction ADD Status tinyint NOT Null DEFAULT 1";
            // Because the column is NOT NULL with a default, SQL Server fills it with 1 for rows
            // that already exist when it is added.
            ExecuteCommand(cmd);

            // اضافه کردن فیلد فانکشن
            cmd = @"ALTER TABLE PreProduction ADD MachineFunction [nvarchar](5) Null";
            ExecuteCommand(cmd);

            // اضافه کردن فیلد فانکشن
            cmd = @"ALTER TABLE PreProduction ADD MachineFunction [nvarchar](5) Null";
            ExecuteCommand(cmd);

            // اضافه کردن فیلد محصول
            cmd = @"ALTER TABLE PreProduction ADD GProductID [uniqueidentifier] Null";
            // The column is nullable, so existing rows get NULL for GProductID.
            ExecuteCommand(cmd);

            // تغییر مقدار و مقدار واقعی
            cmd = @"ALTER TABLE PreProduction ALTER COLUMN Amount decimal(20, 8) NULL
ALTER TABLE PreProduction ALTER COLUMN RealAmount decimal(20, 8) NULL";
            // This restates Amount and RealAmount as decimal(20,8) NULL in one batch. On a table
            // just created above it changes nothing, and on an existing table with other types it
            // converts them.
            ExecuteCommand(cmd);



            // جدول مواد اولیه
            cmd = @"CREATE TABLE [dbo].[PreProductionIngredients](
    [GPreProductionIngredientsId] [uniqueidentifier] ROWGUIDCOL default newid()  NOT NULL,
    [GInvID] [uniqueidentifier] NULL,
    [GKalaId] [uniqueidentifier] NULL,
    [GPreProductionId] [uniqueidentifier] NULL,
    [UnitPrice] [decimal](18, 0) DEFAULT ((0)) NOT NULL,
    [Charge1] [decimal](20, 8) DEFAULT ((0)) NOT NULL,
    [Charge2] [decimal](20, 8) DEFAULT ((0)) NOT NULL,
    [Charge3] [decimal](20, 8) DEFAULT ((0)) NOT NULL)";
            // UnitPrice and Charge1 to Charge3 default to 0 and are NOT NULL, so inserts may leave
            // them out. Rows point at PreProduction through GPreProductionId, but no foreign key
            // is declared.
            ExecuteCommand(cmd);

            // تغییر مقادیر شارژ
            cmd = @"ALTER TABLE PreProductionIngredients ALTER COLUMN Charge1 decimal(20, 8)
ALTER TABLE PreProductionIngredients ALTER COLUMN Charge2 decimal(20, 8)
ALTER TABLE PreProductionIngredients ALTER COLUMN Charge3 decimal(20, 8)";
            // This puts Charge1 to Charge3 at decimal(20,8) in one batch, mirroring the Amount
            // change made on PreProduction.
            ExecuteCommand(cmd);

            // جدول ضایعات
            cmd = @"CREATE TABLE [dbo].[PreProductionLoss](
    [GPreProductionLossId] [uniqueidentifier] ROWGUIDCOL default newid()  NOT NULL,
    [GInvID] [uniqueidentifier] NULL,
    [GKalaId] [uniqueidentifier] NULL,
    [GPreProductionId] [uniqueidentifier] NULL,
    [ProductionLossKindId] [int] NULL,
    [UnitPrice] [decimal](18, 0) DEFAULT ((0)) NOT NULL,
    [Amount] [decimal](20, 8) DEFAULT ((0)) NOT NULL)";
            // ProductionLossKindId holds an id from ProductionLossKind, such as the seeded 1 or 2;
            // no foreign key enforces this. Amount and UnitPrice default to 0.
            ExecuteCommand(cmd);

            // تغییر مقدار
            cmd = @"ALTER TABLE PreProductionLoss ALTER COLUMN Amount decimal(20, 8)";
            ExecuteCommand(cmd);
        }
        
        // ایجاد جدول مواد اولیه پیمانکار فاکتور تولید اصلی
        private void Create_PinpProductIng()
        {
            string cmd;

            // جدول
            cmd = @"CREATE TABLE [dbo].[PinpProductIng](
	[GPinpProductIngID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GPinpProductID] [uniqueidentifier] NOT NULL,
	[GPinpProductDetailID] [uniqueidentifier] NOT NULL,
	[GInvID] [uniqueidentifier] NOT NULL,
	[GKalaID] [uniqueidentifier] NOT NULL,
	[IngAmount] [decimal](20, 8) NOT NULL,
	[UnitPrice] [decimal](18, 0) NOT NULL,
	[GSecUnitId] [uniqueidentifier] NULL,
	[SecUnitQuantity] [decimal](20, 8) NULL,
 CONSTRAINT [PK_PinpProductIng] PRIMARY KEY CLUSTERED
(
	[GPinpProductIngID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // GSecUnitId and SecUnitQuantity are nullable, so a line can have no secondary unit;
            // the other columns are required.
            ExecuteCommand(cmd);

            // The GUID default must follow the CREATE TABLE, as in the other tables here.
            cmd = @"ALTER TABLE [dbo].[PinpProductIng] ADD CONSTRAINT [DF_PinpProductIng_GPinpProductIngID]  DEFAULT (newid()) FOR [GPinpProductIngID]";
            ExecuteCommand(cmd);

            // This restates UnitPrice as a whole-number decimal(18,0), NOT NULL.
            cmd = @"ALTER TABLE [dbo].[PinpProductIng] ALTER COLUMN UnitPrice decimal(18, 0) NOT NULL";
            ExecuteCommand(cmd);

            cmd = @"ALTER TABLE [dbo].[PinpProductIng] ALTER COLUMN IngAmount decimal(20, 8)
ALTER TABLE [dbo].[PinpProductIng] ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(cmd);
            
            // This stub exists only so the ALTER below has a procedure to replace.
            cmd = @"CREATE PROCEDURE [dbo].[usp_PinpProductIngInsert]
AS
SELECT * FROM PinpProductIng";
            ExecuteCommand(cmd);

            // This version declares @UnitPrice as decimal(20,8). The value is still stored in the
            // decimal(18,0) column, so 12.5 becomes 13. Create_PinpFormulaIng alters this same
            // procedure again with decimal(18,0), and whichever ALTER runs last defines it.
            cmd = @"ALTER PROCEDURE [dbo].[usp_PinpProductIngInsert] (
	@GPinpProductID uniqueidentifier,
	@GPinpProductDetailID uniqueidentifier,
	@GInvID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@IngAmount decimal(20, 8),
	@UnitPrice decimal(20, 8),
	@GSecUnitId uniqueidentifier,
	@SecUnitQuantity decimal(20, 8)
)
AS
SET NOCOUNT ON
DECLARE @GPinpProductIngID uniqueidentifier
SET @GPinpProductIngID = NEWID()
INSERT INTO [PinpProductIng] (
	[GPinpProductIngID],
	[GPinpProductID],
	[GPinpProductDetailID],
	[GInvID],
	[GKalaID],
	[IngAmount],
	[UnitPrice],
	[GSecUnitId],
	[SecUnitQuantity]
) VALUES (
	@GPinpProductIngID,
	@GPinpProductID,
	@GPinpProductDetailID,
	@GInvID,
	@GKalaID,
	@IngAmount,
	@UnitPrice,
	@GSecUnitId,
	@SecUnitQuantity
)
SELECT @GPinpProductIngID AS GPinpProductIngID";
            ExecuteCommand(cmd);

            // The INNER JOINs on tblInv and tblKala drop lines whose store or item row is missing.
            // The LEFT JOIN on tblSecondaryUnits keeps lines with a null GSecUnitId and returns
            // SecUnitName as NULL.
            cmd = @"CREATE PROCEDURE [dbo].[usp_PinpProductIngSelectAllByPinpProductID]
(
	@GPinpProductID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  dbo.PinpProductIng.GPinpProductIngID, dbo.PinpProductIng.GPinpProductID, dbo.PinpProductIng.GPinpProductDetailID, dbo.PinpProductIng.GInvID,
    dbo.PinpProductIng.GKalaID, dbo.PinpProductIng.IngAmount, dbo.PinpProductIng.UnitPrice, dbo.PinpProductIng.GSecUnitId, dbo.PinpProductIng.SecUnitQuantity,
    dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblSecondaryUnits.SecUnitName
FROM    dbo.PinpProductIng INNER JOIN
    dbo.tblInv ON dbo.PinpProductIng.GInvID = dbo.tblInv.GInvID INNER JOIN
    dbo.tblKala ON dbo.PinpProductIng.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.PinpProductIng.GSecUnitId = dbo.tblSecondaryUnits.GSecUnitID
WHERE [GPinpProductID] = @GPinpProductID";
            ExecuteCommand(cmd);

            // Deletes every ingredient line of one product header; a header with no lines is a
            // silent no-op.
            cmd = @"CREATE PROCEDURE [dbo].[usp_PinpProductIngDeleteByPinpProductID]
(
	@GPinpProductID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[PinpProductIng]
WHERE
	[GPinpProductID] = @GPinpProductID";
            ExecuteCommand(cmd);
        }

        // ایجاد جدول مواد اولیه فاکتور درخواست تولید
        private void Create_PinpFormulaIng()
        {
            string cmd;

            // جدول
            cmd = @"CREATE TABLE [dbo].[PinpFormulaIng](
	[GPinpFormulaIngID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GPinpFormulaID] [uniqueidentifier] NOT NULL,
	[GPinpFormulaDetailID] [uniqueidentifier] NOT NULL,
	[GInvID] [uniqueidentifier] NOT NULL,
	[GKalaID] [uniqueidentifier] NOT NULL,
	[IngAmount] [decimal](20, 8) NOT NULL,
	[UnitPrice] [decimal](18, 0) NOT NULL,
	[GSecUnitId] [uniqueidentifier] NULL,
	[SecUnitQuantity] [decimal](20, 8) NULL,
 CONSTRAINT [PK_PinpFormulaIng] PRIMARY KEY CLUSTERED
(
	[GPinpFormulaIngID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // This is the same layout as PinpProductIng, keyed by formula header and formula
            // detail ids instead of product ones.
            ExecuteCommand(cmd);

            // The GUID default can only be added after the table exists.
            cmd = @"ALTER TABLE [dbo].[PinpFormulaIng] ADD  CONSTRAINT [DF_PinpFormulaIng_GPinpFormulaIngID]  DEFAULT (newid()) FOR [GPinpFormulaIngID]";
            ExecuteCommand(cmd);

            cmd = @"ALTER TABLE [dbo].[PinpFormulaIng] ALTER COLUMN IngAmount decimal(20, 8)
ALTER TABLE [dbo].[PinpFormulaIng] ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(cmd);

            // This stub is replaced by the ALTER that follows.
            cmd = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaIngInsert]
AS
SELECT * FROM PinpFormulaIng";
            ExecuteCommand(cmd);

            // Here @UnitPrice already matches the column's decimal(18,0), so no rounding happens
            // between the parameter and the column. The new key is returned as GPinpFormulaIngID.
            cmd = @"ALTER PROCEDURE [dbo].[usp_PinpFormulaIngInsert] (
	@GPinpFormulaID uniqueidentifier,
	@GPinpFormulaDetailID uniqueidentifier,
	@GInvID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@IngAmount decimal(20, 8),
	@UnitPrice decimal(18, 0),
	@GSecUnitId uniqueidentifier,
	@SecUnitQuantity decimal(20, 8)
)
AS
SET NOCOUNT ON
DECLARE @GPinpFormulaIngID uniqueidentifier
SET @GPinpFormulaIngID = NEWID()
INSERT INTO [PinpFormulaIng] (
	[GPinpFormulaIngID],
	[GPinpFormulaID],
	[GPinpFormulaDetailID],
	[GInvID],
	[GKalaID],
	[IngAmount],
	[UnitPrice],
	[GSecUnitId],
	[SecUnitQuantity]
) VALUES (
	@GPinpFormulaIngID,
	@GPinpFormulaID,
	@GPinpFormulaDetailID,
	@GInvID,
	@GKalaID,
	@IngAmount,
	@UnitPrice,
	@GSecUnitId,
	@SecUnitQuantity
)
SELECT @GPinpFormulaIngID AS GPinpFormulaIngID";
            ExecuteCommand(cmd);

            // This uses the same joins as usp_PinpProductIngSelectAllByPinpProductID, so lines
            // whose store or item is missing are left out, and a missing secondary unit gives a
            // NULL SecUnitName.
            cmd = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaIngSelectAllByPinpFormulaID]
(
	@GPinpFormulaID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  dbo.PinpFormulaIng.GPinpFormulaIngID, dbo.PinpFormulaIng.GPinpFormulaID, dbo.PinpFormulaIng.GPinpFormulaDetailID, dbo.PinpFormulaIng.GInvID,
    dbo.PinpFormulaIng.GKalaID, dbo.PinpFormulaIng.IngAmount, dbo.PinpFormulaIng.UnitPrice, dbo.PinpFormulaIng.GSecUnitId, dbo.PinpFormulaIng.SecUnitQuantity,
    dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblSecondaryUnits.SecUnitName
FROM  dbo.PinpFormulaIng INNER JOIN
    dbo.tblInv ON dbo.PinpFormulaIng.GInvID = dbo.tblInv.GInvID INNER JOIN
    dbo.tblKala ON dbo.PinpFormulaIng.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.PinpFormulaIng.GSecUnitId = dbo.tblSecondaryUnits.GSecUnitID
WHERE [GPinpFormulaID] = @GPinpFormulaID";
            ExecuteCommand(cmd);

            // Deletes all ingredient lines of one formula header.
            cmd = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaIngDeleteByPinpFormulaID]
(
	@GPinpFormulaID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[PinpFormulaIng]
WHERE
	[GPinpFormulaID] = @GPinpFormulaID";
            ExecuteCommand(cmd);

            // This redefines usp_PinpProductIngInsert with the same body as in
            // Create_PinpProductIng, except that @UnitPrice is decimal(18,0), matching the column.
            cmd = @"ALTER PROCEDURE [dbo].[usp_PinpProductIngInsert]
(
	@GPinpProductID uniqueidentifier,
	@GPinpProductDetailID uniqueidentifier,
	@GInvID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@IngAmount decimal(20, 8),
	@UnitPrice decimal(18, 0),
	@GSecUnitId uniqueidentifier,
	@SecUnitQuantity decimal(20, 8)
)
AS
SET NOCOUNT ON
DECLARE @GPinpProductIngID uniqueidentifier
SET @GPinpProductIngID = NEWID()
INSERT INTO [PinpProductIng] (
	[GPinpProductIngID],
	[GPinpProductID],
	[GPinpProductDetailID],
	[GInvID],
	[GKalaID],
	[IngAmount],
	[UnitPrice],
	[GSecUnitId],
	[SecUnitQuantity]
) VALUES (
	@GPinpProductIngID,
	@GPinpProductID,
	@GPinpProductDetailID,
	@GInvID,
	@GKalaID,
	@IngAmount,
	@UnitPrice,
	@GSecUnitId,
	@SecUnitQuantity
)
SELECT @GPinpProductIngID AS GPinpProductIngID";
            ExecuteCommand(cmd);
        }

        // تغییرات مربوط به رابطه مزد محلی و میانگین مزد
        private void CenterBaseHourRate()
        {
            string cmd;

            // عریض سازی فیلد
            cmd = @"ALTER TABLE CenterBaseHourRate ALTER COLUMN WageRate decimal(18, 8)";
            // decimal(18,8) leaves 10 integer digits and 8 decimal places for WageRate.
            ExecuteCommand(cmd);

            // اضافه کردن فیلد مزد کارکرد
            cmd = @"ALTER TABLE CenterBaseHourRate ADD Karkard decimal(18, 0) NULL
ALTER TABLE CenterBaseHourRate ADD Price decimal(18, 0) NULL";
            // Both columns are nullable, so existing rows get NULL for Karkard and Price.
            ExecuteCommand(cmd);

            // اضافه کردن فیلد هزینه سربار
            cmd = @"ALTER TABLE dbo.CenterBaseHourRate ADD
	OverheadRate decimal(18, 8) NOT NULL CONSTRAINT DF_CenterBaseHourRate_OverheadRate DEFAULT 0,
	OverheadPercent decimal(6, 2) NOT NULL CONSTRAINT DF_CenterBaseHourRate_OverheadPercent DEFAULT 0";
            // The NOT NULL columns with defaults give existing rows 0. The copy below runs only in
            // a call where ExecuteCommand returns true for this ALTER. OverheadPercent as
            // decimal(6,2) can hold up to 9999.99.
            if (ExecuteCommand(cmd))
            {
                // This copies each center's OverheadRate and OverheadPercent into all of that
                // center's hour-rate rows through the join on GCbID. Rows with no matching
                // tblCenterBase row keep 0.
                cmd = @"UPDATE dbo.CenterBaseHourRate SET
	OverheadRate = dbo.tblCenterBase.OverheadRate,
	OverheadPercent = dbo.tblCenterBase.OverheadPercent
FROM dbo.CenterBaseHourRate INNER JOIN dbo.tblCenterBase ON dbo.CenterBaseHourRate.GCbID = dbo.tblCenterBase.GcbID";
                ExecuteCommand(cmd);
            }

            // ویرایش روال ذخیره شده ثبت میانگین مزد محلی
            cmd = @"ALTER PROCEDURE [dbo].[usp_CenterBaseHourRateInsert]
(
	@yYear int,
	@Month tinyint,
	@GcbID uniqueidentifier,
	@Price decimal(18, 0) = 0,
	@Karkard decimal(18, 0) = 0,
	@WageRate decimal(18, 8) = 0,
	@OverheadRate decimal(18, 8) = 0,
	@OverheadPercent decimal(6, 2) = 0
)
AS
SET NOCOUNT ON
DECLARE @GCenterBaseHourRateId uniqueidentifier
SET @GCenterBaseHourRateId = NEWID()
INSERT INTO [CenterBaseHourRate] (
	[GCenterBaseHourRateId],
	[yYear],
	[Month],
	[GCbID],
	[Karkard],
	[Price],
	[WageRate],
	[OverheadRate],
	[OverheadPercent]
) VALUES (
	@GCenterBaseHourRateId,
	@yYear,
	@Month,
	@GCbID,
	@Karkard,
	@Price,
	@WageRate,
	@OverheadRate,
	@OverheadPercent
)
SELECT @GCenterBaseHourRateId AS GCenterBaseHourRateId";
            // Every amount parameter defaults to 0, so callers may omit them. The procedure
            // creates the key itself and returns it as GCenterBaseHourRateId.
            ExecuteCommand(cmd);

            // ویرایش روال ذخیره شده به روز رسانی میانگین مزد محلی
            cmd = @"ALTER PROCEDURE [dbo].[usp_CenterBaseHourRateUpdate]
(
	@GCenterBaseHourRateId uniqueidentifier,
	@yYear int,
	@Month tinyint,
	@GcbID uniqueidentifier,
	@Price decimal(18, 0) = 0,
	@Karkard decimal(18, 0) = 0,
	@WageRate decimal(18, 8) = 0,
	@OverheadRate decimal(18, 8) = 0,
	@OverheadPercent decimal(6, 2) = 0
)
AS
SET NOCOUNT ON
UPDATE
	[CenterBaseHourRate]
SET
	[yYear] = @yYear,
	[Month] = @Month,
	[GCbID] = @GCbID,
	[Price] = @Price,
	[Karkard] = @Karkard,
	[WageRate] = @WageRate,
	[OverheadRate] = @OverheadRate,
	[OverheadPercent] = @OverheadPercent
WHERE
	[GCenterBaseHourRateId] = @GCenterBaseHourRateId";
            // This overwrites all the listed columns, so a parameter left at its default of 0
            // writes 0, unlike the insert-or-update procedure below.
            ExecuteCommand(cmd);

            // به روز رسانی و ثبت میانگین مزد محلی
            cmd = @"CREATE PROCEDURE [dbo].[usp_CenterBaseHourRateInsertUpdate]
AS
SELECT * FROM [CenterBaseHourRate]";
            // This stub is only there so the ALTER below has something to replace.
            ExecuteCommand(cmd);

            // The row is matched by center, year and month. If a row exists, any parameter passed
            // as 0 keeps the stored value. For example, with a stored Price of 500, a call with
            // Price 0 and Karkard 20 leaves Price at 500 and sets Karkard to 20, so this path
            // cannot set a stored value back to 0. If no row exists, one is inserted with a new
            // GUID, and no id is returned.
            cmd = @"ALTER PROCEDURE [dbo].[usp_CenterBaseHourRateInsertUpdate]
(
	@yYear int,
	@Month tinyint,
	@GcbID uniqueidentifier,
	@Price decimal(18, 0) = 0,
	@Karkard decimal(18, 0) = 0,
	@WageRate decimal(18, 8) = 0,
	@OverheadRate decimal(18, 8) = 0,
	@OverheadPercent decimal(6, 2) = 0
)
AS
IF EXISTS (SELECT TOP 1 1 FROM [CenterBaseHourRate] WHERE GCbID = @GcbID AND yYear = @yYear AND [Month] = @Month)
    BEGIN
	    UPDATE [CenterBaseHourRate] SET
		    [Karkard] = (CASE @Karkard WHEN 0 THEN [Karkard] ELSE @Karkard END),
		    [Price] = (CASE @Price WHEN 0 THEN [Price] ELSE @Price END),
		    [WageRate] = (CASE @WageRate WHEN 0 THEN [WageRate] ELSE @WageRate END),
		    [OverheadRate] = (CASE @OverheadRate WHEN 0 THEN [OverheadRate] ELSE @OverheadRate END),
		    [OverheadPercent] = (CASE @OverheadPercent WHEN 0 THEN [OverheadPercent] ELSE @OverheadPercent END)
	    WHERE GCbID = @GcbID AND yYear = @yYear AND [Month] = @Month
    END
ELSE
    BEGIN
	    INSERT INTO [CenterBaseHourRate] (
		    [GCenterBaseHourRateId],
		    [yYear],
		    [Month],
		    [GCbID],
		    [Karkard],
		    [Price],
		    [WageRate],
		    [OverheadRate],
		    [OverheadPercent]
	    ) VALUES (
		    NEWID(),
		    @yYear,
		    @Month,
		    @GCbID,
		    @Karkard,
		    @Price,
		    @WageRate,
		    @OverheadRate,
		    @OverheadPercent
	    )
    END";
            ExecuteCommand(cmd);
        }
    }
}
