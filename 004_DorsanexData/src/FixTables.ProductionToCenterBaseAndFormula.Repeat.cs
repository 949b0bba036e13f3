/*
 * Brings an existing SQL Server database up to the shape the data layer expects for four
 * production tables: cost centers, work stations, operators and build formulas. Each private
 * method of this FixTables part sends a fixed sequence of T-SQL batches through ExecuteCommand. It
 * first reshapes its table by widening, back-filling, dropping and adding columns, and then alters
 * the stored procedures that read and write that table so their parameters and result columns
 * match. Order inside each method matters: columns are widened before longer values are written,
 * default constraints are dropped before their columns, and columns exist before procedures that
 * name them are altered. Each method adds the same four nullable columns (GSaleRequestID,
 * CenterProjectId1, CenterProjectId2, MasrafUnitId), which the altered procedures take as optional
 * parameters and resolve through left joins.
 */
namespace Dorsanex.Data
{
    /// <summary>
    /// کلاس ایجاد تغییرات در جداول دیتابیس هنگام آپدیت شدن نسخه نرم افزار
    /// </summary>
	public partial class FixTables
	{
        #region Fix5
        /// <summary>
        /// ایجاد تغییر در جدول مراکز هزینه تولید
        /// </summary>
        private void Alter_ProductionToCenterBase()
        {
            // افزایش طول کد پرسنل و کد ماشین به 12 کاراکتر
            string sqlCmd = "ALTER TABLE ProductionToCenterBase ALTER COLUMN PersonelFunction NVARCHAR(12)\r\n" +
                "ALTER TABLE ProductionToCenterBase ALTER COLUMN MachineFunction NVARCHAR(12)";
            // Widens both code columns to 12 characters. This must run before the padding update
            // below, because a padded 12-character value would not fit the narrower columns; both
            // ALTER statements travel in one batch separated by a line break.
            ExecuteCommand(sqlCmd);

            // افزودن صفر به پشت کدهای قدیمی
            sqlCmd = "UPDATE [ProductionToCenterBase] SET MachineFunction = RIGHT('0000' + MachineFunction, 12) WHERE LEN(MachineFunction) = 10\r\n" +
                     "UPDATE [ProductionToCenterBase] SET PersonelFunction = RIGHT('0000' + PersonelFunction, 12) WHERE LEN(PersonelFunction) = 10";
            // Pads only codes that are exactly 10 characters long. For '0123456789', '0000' + code
            // is 14 characters and RIGHT(…, 12) keeps the last 12, giving '000123456789', so two
            // zeros are added. Codes of any other length are left untouched, and so are NULL
            // codes, because LEN of NULL is NULL and fails the test.
            ExecuteCommand(sqlCmd);

            // حذف Constrainte های فیلدهای سربار و دستمزد
            sqlCmd = "ALTER TABLE dbo.ProductionToCenterBase\r\n" + 
                "\tDROP CONSTRAINT DF_ProductionToCenterBase_SarbarPrice\r\n" + 
                "ALTER TABLE dbo.ProductionToCenterBase\r\n" + 
                "\tDROP CONSTRAINT DF_ProductionToCenterBase_DastmozdPrice";
            // The default constraints are dropped first because SQL Server refuses to drop a
            // column that a default constraint still references. The constraint names here must
            // match the ones in the database exactly.
            ExecuteCommand(sqlCmd);

            // حذف فیلدهای سربار و دستمزد
            sqlCmd = "ALTER TABLE dbo.ProductionToCenterBase DROP COLUMN SarbarPrice, DastmozdPrice";
            // Removes both price columns in one statement, and the values stored in them are
            // discarded.
            ExecuteCommand(sqlCmd);

            // افزودن فیلدهای یوزر دیمند به جدول
            sqlCmd = "ALTER TABLE dbo.ProductionToCenterBase ADD\r\n" + 
                "\tGSaleRequestID uniqueidentifier NULL,\r\n" + 
                "\tCenterProjectId1 uniqueidentifier NULL,\r\n" + 
                "    CenterProjectId2 uniqueidentifier NULL,\r\n" + 
                "    MasrafUnitId uniqueidentifier NULL";
            // The four added columns are nullable, so they can be added to a table that already
            // has rows without a default; existing rows get NULL in each.
            ExecuteCommand(sqlCmd);
            

            // ایجاد استور پروسیجر انتخاب مجموعه ای از اطلاعات مرکز هزینه تولید با شناسه تولید
            sqlCmd = "ALTER PROCEDURE [dbo].[usp_ProductionToCenterBaseSelectAllByProductionId]\r\n" +
                        "\t(@GProductionId uniqueidentifier)\r\nAS\r\n" + 
                        "SET NOCOUNT ON\r\n" + 
                        " SELECT ProductionToCenterBase.*, dbo.tblCenterBase.cbCode, dbo.tblCenterBase.cbName,\r\n" + 
                        "     Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,\r\n" + 
                        "    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" + 
                        "FROM   dbo.ProductionToCenterBase INNER JOIN dbo.tblCenterBase ON dbo.ProductionToCenterBase.GCbId = dbo.tblCenterBase.GCbId LEFT OUTER JOIN\r\n" + 
                        "    dbo.View_SaleRequestMaster AS Sr ON ProductionToCenterBase.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" + 
                        "    dbo.View_CenterProjects AS Vcp1 ON ProductionToCenterBase.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" + 
                        "    dbo.View_CenterProjects AS Vcp2 ON ProductionToCenterBase.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" + 
                        "    dbo.MasrafUnit AS Mu ON ProductionToCenterBase.MasrafUnitId = Mu.MasrafUnitId\r\n" + 
                        "    WHERE  GProductionId = @GProductionId";
            // ALTER PROCEDURE must be the only statement in its batch, so each procedure is sent
            // in its own call, and ALTER needs the procedure to exist already. The INNER JOIN to
            // tblCenterBase leaves out rows whose GCbId has no matching center. The four LEFT
            // OUTER JOINs keep rows whose new columns are NULL and return NULL codes and names for
            // them.
            ExecuteCommand(sqlCmd);

            // ایجاد استور پروسیجر افزودن یک رکورد به جدول مراکز هزینه تولید
            sqlCmd = "ALTER PROCEDURE [dbo].[usp_ProductionToCenterBaseInsert] (\r\n" + 
                "\t@GProductionId uniqueidentifier,\r\n" + 
                "\t@GCbId uniqueidentifier,\r\n" + 
                "\t@PersonelFunction nvarchar(12),\r\n" + 
                "\t@MachineFunction nvarchar(12),\r\n" + 
                "    @GSaleRequestID uniqueidentifier = null,\r\n" + 
                "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" + 
                "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" + 
                "    @MasrafUnitId uniqueidentifier = NULL\r\n)\r\n" + 
                "AS\r\n" + 
                "SET NOCOUNT ON\r\n" + 
                "DECLARE @GProductionToCenterBaseId uniqueidentifier\r\n" + 
                "SET @GProductionToCenterBaseId = NEWID()\r\n" + 
                "INSERT INTO [ProductionToCenterBase] (\r\n" + 
                "\t[GProductionToCenterBaseId],\r\n" + 
                "\t[GProductionId],\r\n" + 
                "\t[GCbId],\r\n" + 
                "\t[PersonelFunction],\r\n" + 
                "\t[MachineFunction],\r\n" + 
                "    [GSaleRequestID],\r\n" + 
                "    [CenterProjectId1],\r\n" + 
                "    [CenterProjectId2],\r\n" + 
                "    [MasrafUnitId]\r\n) VALUES (\r\n" + 
                "\t@GProductionToCenterBaseId,\r\n" + 
                "\t@GProductionId,\r\n" + 
                "\t@GCbId,\r\n" + 
                "\t@PersonelFunction,\r\n" + 
                "\t@MachineFunction,\r\n" + 
                "    @GSaleRequestID,\r\n" + 
                "    @CenterProjectId1,\r\n" + 
                "    @CenterProjectId2,\r\n" + 
                "    @MasrafUnitId\r\n" + 
                ")\r\n" + 
                "SELECT @GProductionToCenterBaseId AS GProductionToCenterBaseId";
            // The insert procedure makes the row GUID itself with NEWID() and returns it as a
            // one-row, one-column result named GProductionToCenterBaseId. The first four
            // parameters have no default and must be supplied. The four new ones default to NULL,
            // so callers that pass only the first four still work.
            ExecuteCommand(sqlCmd);

            // ایجاد استور پروسیجر به روز کردن یک رکورد در جدول مراکز هزینه تولید
            sqlCmd = "ALTER PROCEDURE [dbo].[usp_ProductionToCenterBaseUpdate] (\r\n" + 
                "\t@GProductionToCenterBaseId uniqueidentifier,\r\n" + 
                "\t@GProductionId uniqueidentifier,\r\n" + 
                "\t@GCbId uniqueidentifier,\r\n" + 
                "\t@PersonelFunction nvarchar(12),\r\n" + 
                "\t@MachineFunction nvarchar(12)\r\n)\r\n" + 
                "AS\r\n" + 
                "SET NOCOUNT ON\r\n" + 
                "UPDATE\r\n" + 
                "\t[ProductionToCenterBase]\r\n" + 
                "SET\r\n" + 
                "\t[GProductionId] = @GProductionId,\r\n" + 
                "\t[GCbId] = @GCbId,\r\n" + 
                "\t[PersonelFunction] = @PersonelFunction,\r\n" + 
                "\t[MachineFunction] = @MachineFunction\r\n" + 
                "WHERE [GProductionToCenterBaseId] = @GProductionToCenterBaseId";
            // The update matches on GProductionToCenterBaseId and sets only the production, the
            // center and the two 12-character codes. The four columns added above are not touched
            // here and keep whatever the insert stored.
            ExecuteCommand(sqlCmd);

            // حذف رکوردهای تولیدهایی که پیمانکار دارند
            sqlCmd = "DELETE FROM ProductionToCenterBase WHERE GProductionId IN (SELECT GProductionId FROM Production WHERE HavePeymankar = 1)";
            // Runs last, after the schema changes. It deletes each cost-center row whose
            // production has HavePeymankar equal to 1; rows of other productions, including those
            // where the flag is NULL, stay.
            ExecuteCommand(sqlCmd);
        }

        /// <summary>
        /// ایجاد تغییر در جدول ایستگاه کاری تولید
        /// </summary>
        private void Alter_ProductionToWorkStation()
        {
            // Follows the same pattern as the cost-center method: widen and pad codes, add
            // columns, swap old columns for new ones, then alter the procedures over the final
            // shape.
            string sqlCmd;

            // افزایش طول زمان، خدمت و زمان راه اندازی به 7 یا 8 کاراکتر
            sqlCmd = "ALTER TABLE ProductionToWorkStation ALTER COLUMN wFunction NVARCHAR(10)\r\n" +
                     "ALTER TABLE ProductionToWorkStation ALTER COLUMN SetupTime NVARCHAR(7)";
            // Widens wFunction to 10 and SetupTime to 7 characters. This must come before the
            // padding below so the longer values fit.
            ExecuteCommand(sqlCmd);
            
            // افزودن صفر به پشت کدهای قدیمی
            sqlCmd = "UPDATE [ProductionToWorkStation] SET [wFunction] = '00' + [wFunction] WHERE LEN([wFunction]) = 8\r\n" + 
                     "UPDATE [ProductionToWorkStation] SET [SetupTime] = '00' + [SetupTime] WHERE LEN([SetupTime]) = 5";
            // Prepends two zeros only to values of the old lengths. An 8-character wFunction
            // becomes 10 characters and a 5-character SetupTime becomes 7, matching the widths set
            // just above; values of any other length are left as they are.
            ExecuteCommand(sqlCmd);


            // افزودن فیلدهای یوزر دیمند به جدول
            sqlCmd = "ALTER TABLE dbo.ProductionToWorkStation ADD\r\n" + 
                "\tGSaleRequestID uniqueidentifier NULL,\r\n" + 
                "\tCenterProjectId1 uniqueidentifier NULL,\r\n" + 
                "    CenterProjectId2 uniqueidentifier NULL,\r\n" + 
                "    MasrafUnitId uniqueidentifier NULL";
            // Adds the four shared nullable columns, and existing rows get NULL in each.
            ExecuteCommand(sqlCmd);
            

            // حذف فیلدهای قدیمی تولید، ایستگاه کاری و ماشین
            sqlCmd = "ALTER TABLE dbo.ProductionToWorkStation DROP COLUMN ProductionId, WorkStationId, MachineId";
            // Drops the three older ID columns. The G-prefixed GUID columns (GProductionId,
            // GWorkStationId, GMachineId) are the ones the procedures below read and write. As a
            // single ALTER TABLE statement it fails as a whole if any of the three is missing.
            ExecuteCommand(sqlCmd);

            // افزودن فیلدهای جدید
            sqlCmd = "ALTER TABLE dbo.ProductionToWorkStation ADD\r\n" + 
                "\tGServiceID uniqueidentifier NULL,\r\n" + 
                "\tFromTime nvarchar(8) NULL,\r\n" + 
                "\tToTime nvarchar(8) NULL,\r\n" + 
                "\tStandardAmount decimal(18, 2) NULL,\r\n" + 
                "\tAmount decimal(18, 2) NULL";
            // Adds service, time-range and quantity columns, all nullable so existing rows take
            // NULL. FromTime and ToTime are stored as 8-character strings. The amounts are
            // decimal(18, 2), so a value such as 3.456 is stored as 3.46.
            ExecuteCommand(sqlCmd);

            // افزودن فیلد شناسه پرسنل
            sqlCmd = "ALTER TABLE dbo.ProductionToWorkStation ADD GEmpID uniqueidentifier NULL";
            // GEmpID must exist before the insert and select procedures below are altered, since
            // both name it.
            ExecuteCommand(sqlCmd);


            // ایجاد استور پروسیجر افزودن یک رکورد به جدول ایستگاه های کاری تولید
            sqlCmd = "ALTER PROCEDURE [dbo].[usp_ProductionToWorkStationInsert]\r\n(\r\n" + 
                "\t@GProductionId uniqueidentifier,\r\n" + 
                "\t@GWorkStationId uniqueidentifier,\r\n" + 
                "\t@GMachineId uniqueidentifier,\r\n" + 
                "\t@wFunction nvarchar(10),\r\n" + 
                "\t@SetupTime nvarchar(7),\r\n" + 
                "    @GSaleRequestID uniqueidentifier = null,\r\n" + 
                "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" + 
                "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" + 
                "    @MasrafUnitId uniqueidentifier = NULL,\r\n" + 
                "\t@GServiceID uniqueidentifier = NULL,\r\n" + 
                "\t@FromTime nvarchar(8) = NULL,\r\n" + 
                "\t@ToTime nvarchar(8) = NULL,\r\n" + 
                "\t@StandardAmount decimal(18, 2) = NULL,\r\n" + 
                "\t@Amount decimal(18, 2) = NULL,\r\n" + 
                "\t@GEmpID uniqueidentifier = NULL\r\n)\r\n" + 
                "AS\r\n" + 
                "SET NOCOUNT ON\r\n" + 
                "DECLARE @GProductionToWorkStationId uniqueidentifier\r\n" + 
                "SET @GProductionToWorkStationId = NEWID()\r\nINSERT INTO [ProductionToWorkStation]\r\n(\r\n" + 
                "\t[GProductionToWorkStationId],\r\n" + 
                "\t[GProductionId],\r\n" + 
                "\t[GWorkStationId],\r\n" + 
                "\t[GMachineId],\r\n" + 
                "\t[GEmpID],\r\n" + 
                "\t[wFunction],\r\n" + 
                "\t[SetupTime],\r\n" + 
                "    [GSaleRequestID],\r\n" + 
                "    [CenterProjectId1],\r\n" + 
                "    [CenterProjectId2],\r\n" + 
                "    [MasrafUnitId],\r\n" + 
                "\t[GServiceID],\r\n" + 
                "\t[FromTime],\r\n" + 
                "\t[ToTime],\r\n" + 
                "\t[StandardAmount],\r\n" + 
                "\t[Amount]\r\n) VALUES (\r\n" + 
                "\t@GProductionToWorkStationId,\r\n" + 
                "\t@GProductionId,\r\n" + 
                "\t@GWorkStationId,\r\n" + 
                "\t@GMachineId,\r\n" + 
                "\t@GEmpID,\r\n" + 
                "\t@wFunction,\r\n" + 
                "\t@SetupTime,\r\n" + 
                "    @GSaleRequestID,\r\n" + 
                "    @CenterProjectId1,\r\n" + 
                "    @CenterProjectId2,\r\n" + 
                "    @MasrafUnitId,\r\n" + 
                "\t@GServiceID,\r\n" + 
                "\t@FromTime,\r\n" + 
                "\t@ToTime,\r\n" + 
                "\t@StandardAmount,\r\n" + 
                "\t@Amount\r\n" + 
                ")\r\n" + 
                "SELECT @GProductionToWorkStationId AS GProductionToWorkStationId";
            // The insert procedure requires production, work station, machine, wFunction and
            // SetupTime; every later parameter defaults to NULL. The row GUID is made with NEWID()
            // inside the procedure and returned as a single column named
            // GProductionToWorkStationId, and parameter widths mirror the column widths set above.
            ExecuteCommand(sqlCmd);

            // ایجاد استور پروسیجر انتخاب مجموعه ای از اطلاعات ایستگاه کاری تولید با شناسه تولید
            sqlCmd = "ALTER PROCEDURE [dbo].[usp_ProductionToWorkStationSelectAllByProductionId]\r\n" + 
                        "(\r\n" + 
                        "\t@GProductionId uniqueidentifier\r\n)\r\nAS\r\n" + 
                        "SET NOCOUNT ON\r\nSELECT Pts.*, Mc.MachineCode, Mc.MachineName, Ws.WorkStationCode, Ws.WorkStationName, SI.ServiceCode, SI.ServiceName, SI.vahed1, SI.Barcode,\r\n" + 
                        "\tSr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,\r\n" + 
                        "    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, Emp.EmpCode, Emp.EmpName + N' ' + Emp.EmpFamily AS EmpFullName\r\n" + 
                        "FROM dbo.ProductionToWorkStation AS Pts LEFT OUTER JOIN\r\n" + 
                        "\tdbo.WorkStation AS Ws ON Pts.GWorkStationId = Ws.GWorkStationId LEFT OUTER JOIN\r\n" + 
                        "\tdbo.Machine AS Mc ON Pts.GMachineId = Mc.GMachineId LEFT OUTER JOIN\r\n" + 
                        "\tdbo.tblEmploy AS Emp ON Pts.GEmpId = Emp.GEmpId LEFT OUTER JOIN\r\n" + 
                        "\tdbo.ServiceInfo AS SI ON Pts.GServiceID = SI.GServiceID LEFT OUTER JOIN\r\n" + 
                        "\tdbo.View_SaleRequestMaster AS Sr ON Pts.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" + 
                        "\tdbo.View_CenterProjects AS Vcp1 ON Pts.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" + 
                        "\tdbo.View_CenterProjects AS Vcp2 ON Pts.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" + 
                        "\tdbo.MasrafUnit AS Mu ON Pts.MasrafUnitId = Mu.MasrafUnitId\r\n" + 
                        "WHERE  GProductionId = @GProductionId";
            // Every join here is LEFT OUTER, so a work-station row is returned even when its work
            // station, machine, employee or service cannot be found, with NULL in those lookup
            // columns. Under the default null-concatenation setting, EmpFullName is NULL when
            // either name part is NULL.
            ExecuteCommand(sqlCmd);

            // ایجاد استور پروسیجر حذف ایستگاه های کاری  با شناسه تولید
            sqlCmd = "CREATE PROCEDURE [dbo].[usp_ProductionToWorkStationDeleteByGProductionId]\r\n" + 
                "(\r\n" + 
                "\t@GProductionId uniqueidentifier\r\n" + 
                ")\r\n" + 
                "AS\r\n" + 
                "SET NOCOUNT ON\r\n" + 
                "DELETE FROM dbo.ProductionToWorkStation WHERE GProductionId = @GProductionId";
            // Uses CREATE rather than ALTER, so this step expects the procedure not to exist yet.
            // The procedure removes every work-station row of one production, matched on
            // GProductionId.
            ExecuteCommand(sqlCmd);
        }

        /// <summary>
        /// ایجاد جدول تعیین تولیدکنندگان مستقیم کالای تولیدی
        /// </summary>
        private void Create_ProductionToOperator()
        {
            // ایجاد جدول
            string sqlCmd = "CREATE TABLE [dbo].[ProductionToOperator](\r\n" + 
                "\t[ProductionToOperatorID] [int] IDENTITY(1,1) NOT NULL,\r\n" + 
                "\t[GProductionToOperatorID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" + 
                "\t[GProductionID] [uniqueidentifier] NOT NULL,\r\n" + 
                "\t[GEmployID] [uniqueidentifier] NOT NULL,\r\n" + 
                "\t[ProductQuantity] [decimal](20, 8) NOT NULL,\r\n" + 
                "\t[LossQuantity] [decimal](20, 8) NOT NULL,\r\n" + 
                " CONSTRAINT [PK_ProductionToOperator] PRIMARY KEY CLUSTERED\r\n(\r\n" + 
                "\t[GProductionToOperatorID] ASC\r\n" + 
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" + 
                ") ON [PRIMARY]";
            // Creates the operator table with an int IDENTITY counter and a clustered GUID primary
            // key. Both quantity columns are NOT NULL with no default, so inserts must supply
            // them.
            ExecuteCommand(sqlCmd);

            // افزودن مقدار پیش فرض شناسه
            sqlCmd = "ALTER TABLE [dbo].[ProductionToOperator] ADD  CONSTRAINT [DF_ProductionToOperator_GProductionToOperatorID]  DEFAULT (newid()) FOR [GProductionToOperatorID]";
            // Gives GProductionToOperatorID a newid() default, so an insert that omits the key
            // still gets a fresh GUID instead of breaking the NOT NULL rule.
            ExecuteCommand(sqlCmd);

            // تغییر فرمت مقادیر عددی
            sqlCmd = "ALTER TABLE [dbo].[ProductionToOperator] ALTER COLUMN ProductQuantity decimal(20, 8)\r\n" + 
                     "ALTER TABLE [dbo].[ProductionToOperator] ALTER COLUMN LossQuantity decimal(20, 8)";
            // Restates decimal(20, 8) for both quantities, the type the CREATE above gave them.
            // With eight decimal places, 1.123456789 is kept as 1.12345679.
            ExecuteCommand(sqlCmd);

            // حذف فیلد ضایعات
            sqlCmd = "ALTER TABLE dbo.ProductionToOperator DROP COLUMN LossQuantity";
            // Drops LossQuantity after the type change, so the finished table keeps
            // ProductQuantity as its only quantity column.
            ExecuteCommand(sqlCmd);

            // افزودن فیلدهای یوزر دیمند به جدول
            sqlCmd = "ALTER TABLE dbo.ProductionToOperator ADD\r\n" + 
                "\tGSaleRequestID uniqueidentifier NULL,\r\n" + 
                "\tCenterProjectId1 uniqueidentifier NULL,\r\n" + 
                "    CenterProjectId2 uniqueidentifier NULL,\r\n" + 
                "    MasrafUnitId uniqueidentifier NULL";
            // Adds the four shared nullable columns last; this method alters no procedures for
            // this table.
            ExecuteCommand(sqlCmd);
        }

        /// <summary>
        /// ایجاد تغییر در جدول فرمول ساخت (صفحه نمکی)
        /// </summary>
        private void Alter_Formula()
        {
            // افزودن فیلدهای محاسبه بهای تمام شده به جدول فرمول تولید
            string sqlCmd = "ALTER TABLE dbo.Formula ADD\r\n" +
                "\t                            GKalaSecUnitID uniqueidentifier NULL,\r\n" +
                "\t                            SecUnitQuantity decimal(20, 8) NULL";
            // Adds a secondary-unit reference and its quantity. Both are nullable, so existing
            // formulas get NULL in each.
            ExecuteCommand(sqlCmd);

            // افزودن فیلد نوع فرمول
            sqlCmd = "ALTER TABLE dbo.Formula ADD FormulaStatusCode tinyint NOT NULL CONSTRAINT DF_Formula_FormulaStatusCode DEFAULT 1";
            // A NOT NULL column can be added to a table with rows only when it carries a default,
            // and with DEFAULT 1 every existing formula receives FormulaStatusCode 1.
            ExecuteCommand(sqlCmd);

            // حذف فیلدهای انبار و کالای اصلی
            sqlCmd = "ALTER TABLE dbo.Formula DROP COLUMN InvID, ProductId";
            // Drops InvID and ProductId. The procedures below use the separate GInvID and
            // GProductId columns instead.
            ExecuteCommand(sqlCmd);

            // افزودن فیلدهای دستور تولید و مشتری
            sqlCmd = "ALTER TABLE dbo.Formula ADD\r\n" +
                "\tGProductionOrderId uniqueidentifier NULL,\r\n" +
                "\tGCustomerID uniqueidentifier NULL";
            // Both new references are nullable, and usp_FormulaSelect joins them with LEFT OUTER
            // JOIN, so a formula with no order or customer still appears.
            ExecuteCommand(sqlCmd);

            // حذف پرایمری کی
            sqlCmd = "ALTER TABLE dbo.Formula DROP CONSTRAINT PK_Formula";
            // The primary key is dropped here and rebuilt in the next call, so between the two
            // calls the table has no primary key. The rebuild succeeds only if GFormulaId holds no
            // duplicates or NULLs.
            ExecuteCommand(sqlCmd);

            // افزودن مجدد پرایمری کی
            sqlCmd = "ALTER TABLE dbo.Formula ADD CONSTRAINT\r\n" +
                "\tPK_Formula PRIMARY KEY CLUSTERED\r\n" +
                "\t(\r\n" +
                "\tGFormulaId\r\n" +
                "\t) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            // Rebuilds PK_Formula as a clustered key on GFormulaId alone. Reusing the constraint
            // name works only because the old constraint was dropped first.
            ExecuteCommand(sqlCmd);

            // افزودن فیلد برای بهای تمام شده تخمینی
            sqlCmd = "ALTER TABLE dbo.Formula ADD GLastProductId uniqueidentifier NULL";
            // GLastProductId is joined in usp_FormulaSelect to a second copy of tblKala aliased
            // LastProduct.
            ExecuteCommand(sqlCmd);
            // The three estimated-cost columns are NOT NULL with a default of 0, so every existing
            // formula starts at 0 for each.
            sqlCmd = "ALTER TABLE dbo.Formula ADD\r\n" +
                "\tEstMavadCost decimal(18, 0) NOT NULL CONSTRAINT DF_Formula_EstMavadCost DEFAULT 0,\r\n" +
                "\tEstDastmozd decimal(18, 0) NOT NULL CONSTRAINT DF_Formula_EstDastmozd DEFAULT 0,\r\n" +
                "\tEstSarbar decimal(18, 0) NOT NULL CONSTRAINT DF_Formula_EstSarbar DEFAULT 0";
            // decimal(18, 0) keeps no fractional part, so an estimate of 1250.6 is stored as 1251.
            ExecuteCommand(sqlCmd);

            // افزودن فیلدهای یوزر دیمند به جدول
            sqlCmd = "ALTER TABLE dbo.Formula ADD\r\n" +
                "\tGSaleRequestID uniqueidentifier NULL,\r\n" +
                "\tCenterProjectId1 uniqueidentifier NULL,\r\n" +
                "    CenterProjectId2 uniqueidentifier NULL,\r\n" +
                "    MasrafUnitId uniqueidentifier NULL";
            // Adds the four shared nullable columns, which the insert, update and select
            // procedures below take and resolve.
            ExecuteCommand(sqlCmd);

            // تغییر فرمت مقادیر عددی
            sqlCmd = "ALTER TABLE [dbo].[Formula] ALTER COLUMN Amount decimal(20, 8)\r\n" +
                     "ALTER TABLE [dbo].[Formula] ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            // Sets Amount and SecUnitQuantity to decimal(20, 8), the same type the insert and
            // update procedures declare for these parameters.
            ExecuteCommand(sqlCmd);

            // افزودن فیلدهای فرمول ساخت (شرح و تاریخ فرمول ساخت)
            sqlCmd = "ALTER TABLE dbo.Formula ADD FormulaDesc nvarchar(500) NULL";
            ExecuteCommand(sqlCmd);
            // FormulaDate is kept as a 10-character string rather than a date type.
            sqlCmd = "ALTER TABLE dbo.Formula ADD FormulaDate nvarchar(10) NULL";
            ExecuteCommand(sqlCmd);
            // Adding the column and filling it are separate calls because SQL Server compiles a
            // whole batch before running it, so an UPDATE in the same batch as the ADD would not
            // yet see FormulaDate. Every row still NULL gets one fixed ten-character date string.
            sqlCmd = "UPDATE dbo.Formula SET FormulaDate = '1386/01/01' WHERE FormulaDate IS NULL";
            // After this fill every existing formula has a date. New formulas take whatever
            // usp_FormulaInsert receives, since the column itself has no default.
            ExecuteCommand(sqlCmd);






            // ایجاد استور پروسیجر افزودن یک رکورد به جدول فرمول تولید
            sqlCmd = "ALTER PROCEDURE [dbo].[usp_FormulaInsert]\r\n" +
                "(\r\n" +
                "\t@FormulaCode nvarchar(20),\r\n" +
                "\t@FormulaName nvarchar(50),\r\n" +
                "\t@FormulaDesc nvarchar(500),\r\n" +
                "\t@FormulaDate nvarchar(10),\r\n" +
                "\t@GInvID uniqueidentifier,\r\n" +
                "\t@GProductId uniqueidentifier,\r\n" +
                "\t@Amount decimal(20, 8),\r\n" +
                "\t@GKalaSecUnitID uniqueidentifier,\r\n" +
                "\t@SecUnitQuantity decimal(20, 8),\r\n" +
                "    @FormulaStatusCode tinyint,\r\n" +
                "    @GProductionOrderId uniqueidentifier,\r\n" +
                "\t@GCustomerID uniqueidentifier,\r\n" +
                "    @GLastProductId uniqueidentifier,\r\n" +
                "    @GSaleRequestID uniqueidentifier = null,\r\n" +
                "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                "    @MasrafUnitId uniqueidentifier = NULL\r\n)\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @GFormulaId uniqueidentifier\r\n" +
                "SET @GFormulaId = NEWID()\r\n" +
                "INSERT INTO [Formula] (\r\n" +
                "\t[GFormulaId],\r\n" +
                "\t[FormulaCode],\r\n" +
                "\t[FormulaName],\r\n" +
                "\t[FormulaDesc],\r\n" +
                "\t[FormulaDate],\r\n" +
                "\t[GInvID],\r\n" +
                "\t[GProductId],\r\n" +
                "\t[Amount],\r\n" +
                "\t[GKalaSecUnitID],\r\n" +
                "\t[SecUnitQuantity],\r\n" +
                "    [FormulaStatusCode],\r\n" +
                "    [GProductionOrderId],\r\n" +
                "\t[GCustomerID],\r\n" +
                "    [GLastProductId],\r\n" +
                "    [GSaleRequestID],\r\n" +
                "    [CenterProjectId1],\r\n" +
                "    [CenterProjectId2],\r\n" +
                "    [MasrafUnitId]\r\n) VALUES (\r\n" +
                "\t@GFormulaId,\r\n" +
                "\t@FormulaCode,\r\n" +
                "\t@FormulaName,\r\n" +
                "\t@FormulaDesc,\r\n" +
                "\t@FormulaDate,\r\n" +
                "\t@GInvID,\r\n" +
                "\t@GProductId,\r\n" +
                "\t@Amount,\r\n" +
                "\t@GKalaSecUnitID,\r\n" +
                "\t@SecUnitQuantity,\r\n" +
                "    @FormulaStatusCode,\r\n" +
                "    @GProductionOrderId,\r\n" +
                "\t@GCustomerID,\r\n" +
                "    @GLastProductId,\r\n" +
                "    @GSaleRequestID,\r\n" +
                "    @CenterProjectId1,\r\n" +
                "    @CenterProjectId2,\r\n" +
                "    @MasrafUnitId\r\n" +
                ")\r\n" +
                "SELECT @GFormulaId AS FormulaId";
            // The first thirteen parameters have no default, so every caller must pass them, even
            // as NULL; only the four shared ones default to NULL. Passing NULL for
            // FormulaStatusCode fails, because the column is NOT NULL and an explicit NULL does
            // not fall back to DEFAULT 1. The new GUID comes back in a column named FormulaId, not
            // GFormulaId.
            ExecuteCommand(sqlCmd);

            // ایجاد استور پروسیجر به روز کردن یک رکورد در جدول فرمول تولید
            sqlCmd = "ALTER PROCEDURE [dbo].[usp_FormulaUpdate] (\r\n" + 
                "\t@GFormulaId uniqueidentifier,\r\n" + 
                "\t@FormulaCode nvarchar(20),\r\n" + 
                "\t@FormulaName nvarchar(50),\r\n" +
                "\t@FormulaDesc nvarchar(500),\r\n" +
                "\t@FormulaDate nvarchar(10),\r\n" +
                "\t@GInvID uniqueidentifier,\r\n" + 
                "\t@GProductId uniqueidentifier,\r\n" + 
                "\t@Amount decimal(20, 8),\r\n" + 
                "\t@GKalaSecUnitID uniqueidentifier,\r\n" + 
                "\t@SecUnitQuantity decimal(20, 8),\r\n" +
                "    @FormulaStatusCode tinyint,\r\n" +
                "    @GProductionOrderId uniqueidentifier,\r\n" + 
                "\t@GCustomerID uniqueidentifier,\r\n" + 
                "\t@GLastProductId uniqueidentifier,\r\n" + 
                "    @GSaleRequestID uniqueidentifier = null,\r\n" + 
                "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" + 
                "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" + 
                "    @MasrafUnitId uniqueidentifier = NULL\r\n)\r\n" + 
                "AS\r\n" + 
                "SET NOCOUNT ON\r\n" + 
                "UPDATE\r\n" + 
                "\t[Formula]\r\n" + 
                "SET\r\n" + 
                "\t[FormulaCode] = @FormulaCode,\r\n" + 
                "\t[FormulaName] = @FormulaName,\r\n" + 
                "\t[FormulaDesc] = @FormulaDesc,\r\n" + 
                "\t[FormulaDate] = @FormulaDate,\r\n" + 
                "\t[GInvID] = @GInvID,\r\n" + 
                "\t[GProductId] = @GProductId,\r\n" + 
                "\t[Amount] = @Amount,\r\n" + 
                "\t[GKalaSecUnitID] = @GKalaSecUnitID,\r\n" + 
                "\t[SecUnitQuantity] = @SecUnitQuantity,\r\n" + 
                "    [FormulaStatusCode] = @FormulaStatusCode,\r\n" + 
                "    [GProductionOrderId] = @GProductionOrderId,\r\n" + 
                "\t[GCustomerID] = @GCustomerID,\r\n" + 
                "\t[GLastProductId] = @GLastProductId,\r\n" + 
                "    [GSaleRequestID] = @GSaleRequestID,\r\n" + 
                "    [CenterProjectId1] = @CenterProjectId1,\r\n" + 
                "    [CenterProjectId2] = @CenterProjectId2,\r\n" + 
                "    [MasrafUnitId] = @MasrafUnitId\r\n" + 
                "WHERE\r\n" + 
                "\t[GFormulaId] = @GFormulaId";
            // The update matches on GFormulaId and rewrites every other column, including the four
            // shared ones. A caller that omits those four parameters therefore resets them to
            // NULL, and an unknown GFormulaId changes no row.
            ExecuteCommand(sqlCmd);

            // ایجاد استور پروسیجر انتخاب یک رکورد از جدول فرمول تولید
            sqlCmd = "ALTER PROCEDURE [dbo].[usp_FormulaSelect]\r\n" +
                "(\r\n" +
                "\t@GFormulaId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT  dbo.Formula.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.SCALE, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblInv.InvCode,\r\n" +
                "    dbo.tblInv.InvName, dbo.ProductionOrder.AtfNo, dbo.tblSecondaryUnits.SecUnitName, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName,\r\n" +
                "    dbo.tblCustomer.Address, dbo.tblCustomer.Phone, dbo.tblCustomer.Mobile, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate,\r\n" +
                "    LastProduct.KalaNo AS LastProductCode, LastProduct.KalaName AS LastProductName, LastProduct.vahed1 AS LastProductVahed,\r\n" +
                "    LastProduct.FaniNo AS LastProductFaniNo, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1,\r\n" +
                "    Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" +
                "FROM  dbo.Formula INNER JOIN\r\n" +
                "    dbo.tblInv ON dbo.Formula.GInvID = dbo.tblInv.GInvID INNER JOIN\r\n" +
                "    dbo.tblKala ON dbo.Formula.GProductId = dbo.tblKala.GKalaID LEFT OUTER JOIN\r\n" +
                "    dbo.tblKala AS LastProduct ON LastProduct.GKalaID = dbo.Formula.GLastProductId LEFT OUTER JOIN\r\n" +
                "    dbo.tblCustomer ON dbo.Formula.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN\r\n" +
                "    dbo.ProductionOrder ON dbo.Formula.GProductionOrderId = dbo.ProductionOrder.GProductionOrderId LEFT OUTER JOIN\r\n" +
                "    dbo.tblSecondaryUnits ON dbo.Formula.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN\r\n" +
                "    dbo.View_SaleRequestMaster AS Sr ON Formula.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                "    dbo.View_CenterProjects AS Vcp1 ON Formula.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                "    dbo.View_CenterProjects AS Vcp2 ON Formula.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                "    dbo.MasrafUnit AS Mu ON Formula.MasrafUnitId = Mu.MasrafUnitId\r\n" +
                "WHERE [GFormulaId] = @GFormulaId";
            // The INNER JOINs to tblInv and tblKala mean a formula whose GInvID or GProductId has
            // no match is not returned at all; the other joins are LEFT OUTER and give NULL
            // lookups. tblKala appears twice, once for the main product and once as LastProduct
            // for GLastProductId, with the second copy's columns renamed to avoid clashes.
            ExecuteCommand(sqlCmd);
        }


        #endregion
	}
}
