/*
 * Brings a SQL Server catalog up to the schema the industrial accounting code expects by sending
 * fixed T-SQL texts: new columns, tables with GUID keys and default constraints, a foreign key,
 * CRUD stored procedures and a production cost report procedure. SetNewDataChange is the single
 * public entry and runs every step in a set order. Most steps are methods of this class, while
 * some are delegated to the Later object, which is built from the same connection string. Each
 * step builds its statement strings and hands them one at a time to ExecuteCommand. Of the steps
 * shown, only CenterBaseSharingMaster looks at the boolean that ExecuteCommand returns.
 */
using System.Data.SqlClient;

namespace DORSANEX.IndustrialAcc
{
    public partial class FixTables
    {
        private SqlConnection SqlCon;
        // 004's update on the same catalog, whose later texts of the GetKalaFromPymankar, Alter_Formula and
        // Alter_FormulaIngredients steps SetNewDataChange runs (their procedures take the GKalaId, FormulaDate and
        // SefareshNo that 003's data classes send), and its fax and mail tables for the report preview.
        private readonly Dorsanex.Data.FixTables Later;
        /// <summary>
        /// This class and Later get the same connection string, so every step that SetNewDataChange
        /// runs targets the same database, whichever object carries it out.
        /// </summary>
        public FixTables(string SqlConnectionString)
        {
            // This line only constructs the connection object; nothing here opens it.
            SqlCon = new SqlConnection(SqlConnectionString);
            Later = new Dorsanex.Data.FixTables(SqlConnectionString, System.Guid.Empty);
        }

        /// <summary>
        /// Runs the whole upgrade as one fixed list. The steps share nothing but the database, so
        /// their order is the only coordination between them. No result is checked here, so a step
        /// whose commands fail does not stop the steps after it unless ExecuteCommand throws.
        /// </summary>
        public void SetNewDataChange()
        {
            CenterBaseSharingMaster();
            PersonToPymankar();
            PymankarStatement();
            PymankarStatmentDetail();
            PymankarToPymankarStatement();
            SendKalaToPymankar();
            SendKalaToPymankarDetail();
            Later.GetKalaFromPymankar();
            GetKalaFromPymankarService();
            PeymankarSanadSetting();
            AlterTable_IndustrySanad();
            Create_ProductionLossKind();
            Alter_WorkStation();
            // Comes after Alter_WorkStation because the foreign key this step adds names the
            // WorkStation table, which must exist when the constraint is created.
            WorkStationToService();
            ServiceStandard();
            Alter_FPC();
            ProductionOrder();
            ProductionOrderPriority();
            CreateType();
            Alter_TestMethod();
            Alter_QCIndex();
            Later.Alter_Formula();
            Later.Alter_FormulaIngredients();
            Alter_FormulaCapsule();
            Alter_FormulaLossProduct();
            Alter_FormulaToCenterBase();
            Alter_FormulaToWorkStation();
            Alter_FormulaQualityControl();
            Alter_Production();
            Create_ProductionKardex();
            Alter_ProductionToCenterBase();
            Alter_ProductionToWorkStation();
            Alter_ProductionIngredients();
            Alter_ProductionLossProduct();
            Create_ProductionOtherCost();
            Create_ProductionService();
            Create_ProductionQC();
            Create_ProductionQCDetail();
            Create_ProductionToOperator();
            Create_LossToOperator();
            Alter_AggregateProduction();
            Create_IndProductionLine();
            Alter_IndustrySanadSetting();
            Create_PinpFormula();
            Create_PinpFormulaIng();
            Create_PinpProduct();
            Create_PinpProductIng();
            Create_Sundry();
            Create_KartSefaresh();
            NerkhJazb();
            CenterBaseHourRate();
            Create_PreProduction();
            Alter_Reports();
            // Placed after the steps named GetKalaFromPymankar, GetKalaFromPymankarService,
            // Create_ProductionService and CenterBaseHourRate, because the report body reads
            // tables of those names.
            ProductionCostReport();
            Later.FaxStatus();
            Later.SendFax();
            Later.MailStatus();
            Later.SendMail();
        }

        /// <summary>
        /// Creates the ServiceStandard table, which ties an hourly amount to a GServiceId, together
        /// with six procedures: delete, insert, select by key, select by service, select all and
        /// update.
        /// </summary>
        private void ServiceStandard()
        {
            var strSql = "CREATE TABLE [dbo].[ServiceStandard](\r\n" +
                         "\t[GServiceStandardId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                         "\t[GServiceId] [uniqueidentifier] NULL,\r\n" +
                         "\t[AmountPerHour] [decimal](18, 2) NOT NULL,\r\n" +
                         " CONSTRAINT [PK_ServiceStandard] PRIMARY KEY CLUSTERED \r\n(\r\n\t[GServiceStandardId] ASC\r\n)WITH" +
                         " (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON," +
                         " ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" + ") ON [PRIMARY]";
            // The clustered primary key is a uniqueidentifier. GServiceId may be NULL, while
            // AmountPerHour is required and kept to two decimal places.
            ExecuteCommand(strSql);

            // The NEWID default gives a key to any insert that omits GServiceStandardId;
            // usp_ServiceStandardInsert below sets its own key instead.
            strSql = "ALTER TABLE [dbo].[ServiceStandard] ADD CONSTRAINT [DF_ServiceStandard_GServiceStandardId]" +
                     "  DEFAULT (newid()) FOR [GServiceStandardId]";
            ExecuteCommand(strSql);


            // Deletes by key only; an unknown key affects no rows and raises no error.
            strSql = "CREATE PROCEDURE [dbo].[usp_ServiceStandardDelete] \r\n" +
                     "(\r\n\t@GServiceStandardId uniqueidentifier\r\n)\r\nAS\r\n\r\nSET NOCOUNT ON\r\n\r\n" +
                     "DELETE FROM [ServiceStandard]\r\nWHERE [GServiceStandardId] = @GServiceStandardId";
            ExecuteCommand(strSql);

            // Generates the key itself with NEWID and selects it back as a one-row result, so
            // callers read the new GServiceStandardId from the result set rather than from an
            // output parameter.
            strSql = "CREATE PROCEDURE [dbo].[usp_ServiceStandardInsert]\r\n(\r\n\t@GServiceId uniqueidentifier,\r\n" +
                     "\t@AmountPerHour decimal(18, 2)\r\n)\r\nAS\r\n\r\nSET NOCOUNT ON\r\nDECLARE @GServiceStandardId uniqueidentifier\r\n" +
                     "SET @GServiceStandardId = NEWID()\r\n\r\nINSERT INTO [ServiceStandard] \r\n(\r\n" +
                     "\t[GServiceStandardId],\r\n\t[GServiceId],\r\n\t[AmountPerHour]\r\n) VALUES (\r\n" +
                     "\t@GServiceStandardId,\r\n\t@GServiceId,\r\n\t@AmountPerHour\r\n)\r\n\r\n" +
                     "SELECT @GServiceStandardId AS GServiceStandardId";
            ExecuteCommand(strSql);

            // Because of the INNER JOIN to ServiceInfo, a row whose GServiceId is NULL or has no
            // matching ServiceInfo row is not returned by this procedure or by the other two
            // select procedures, even though the row still exists.
            strSql = "CREATE PROCEDURE [dbo].[usp_ServiceStandardSelect] (\r\n\t@GServiceStandardId uniqueidentifier\r\n)\r\nAS" +
                     "\r\n\r\nSET NOCOUNT ON\r\n\r\n" +
                     "SELECT GServiceStandardId, ServiceStandard.GServiceId, AmountPerHour, ServiceCode, ServiceName, Barcode, vahed1\r\n" +
                     "FROM  dbo.ServiceStandard INNER JOIN dbo.ServiceInfo ON dbo.ServiceStandard.GServiceId = ServiceInfo.GServiceId\r\n" +
                     "WHERE [GServiceStandardId] = @GServiceStandardId";
            ExecuteCommand(strSql);

            // Can return several rows, since nothing in the table makes GServiceId unique.
            strSql = "CREATE PROCEDURE [dbo].[usp_ServiceStandardSelectByGServiceId] \r\n(\r\n" +
                     "\t@GServiceId uniqueidentifier\r\n)\r\nAS\r\n\r\nSET NOCOUNT ON\r\n\r\n" +
                     "SELECT GServiceStandardId, ServiceStandard.GServiceId, AmountPerHour, ServiceCode, ServiceName, Barcode, vahed1\r\n" +
                     "FROM  dbo.ServiceStandard INNER JOIN dbo.ServiceInfo ON dbo.ServiceStandard.GServiceId = ServiceInfo.GServiceId\r\n" +
                     "WHERE ServiceStandard.[GServiceId] = @GServiceId";
            ExecuteCommand(strSql);

            strSql = "CREATE PROCEDURE [dbo].[usp_ServiceStandardSelectAll] AS\r\n\r\nSET NOCOUNT ON\r\n\r\n" +
                     "SELECT GServiceStandardId, ServiceStandard.GServiceId, AmountPerHour, ServiceCode, ServiceName, Barcode, vahed1\r\n" +
                     "FROM  dbo.ServiceStandard INNER JOIN dbo.ServiceInfo ON dbo.ServiceStandard.GServiceId = ServiceInfo.GServiceId";
            ExecuteCommand(strSql);

            // Overwrites both GServiceId and AmountPerHour on every call, so callers must pass the
            // current value of any field they do not mean to change.
            strSql = "CREATE PROCEDURE [dbo].[usp_ServiceStandardUpdate] \r\n(\r\n\t@GServiceStandardId uniqueidentifier,\r\n" +
                     "\t@GServiceId uniqueidentifier,\r\n\t@AmountPerHour decimal(18, 2)\r\n)\r\nAS\r\n\r\nSET NOCOUNT ON\r\n\r\n" +
                     "UPDATE [ServiceStandard]\r\nSET [GServiceId] = @GServiceId,\r\n\t[AmountPerHour] = @AmountPerHour\r\n" +
                     "WHERE [GServiceStandardId] = @GServiceStandardId";
            ExecuteCommand(strSql);
        }

        /// <summary>
        /// Creates the link table between work stations and services, its default and foreign key,
        /// and procedures to insert a link, delete by row, by service or by work station, and
        /// select links with the joined codes and names.
        /// </summary>
        private void WorkStationToService()
        {
            // Rows are clustered on an IDENTITY integer, while GWorkStationToServiceId is the GUID
            // that the procedures use to address a single row.
            var strSql = "CREATE TABLE [dbo].[WorkStationToService](\r\n"+
                        "\t[WorkStationToServiceId] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                        "\t[GWorkStationToServiceId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                        "\t[GCompanyID] [uniqueidentifier] NULL,\r\n" +
                        "\t[GServiceId] [uniqueidentifier] NULL,\r\n" +
                        "\t[GWorkStationId] [uniqueidentifier] NULL,\r\n"  + 
                        " CONSTRAINT [PK_WorkStationToService] PRIMARY KEY CLUSTERED \r\n(\r\n\t[WorkStationToServiceId] ASC\r\n)" +
                        "WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON," +
                        " ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n"+
                        ") ON [PRIMARY]";
            ExecuteCommand(strSql);
            // One batch holding three statements: the NEWID default, the foreign key added WITH
            // CHECK so that any existing rows must already point at a WorkStation, and CHECK
            // CONSTRAINT, which enables it. GServiceId gets no foreign key, so only the joins in
            // the select procedures tie it to ServiceInfo.
            strSql = "ALTER TABLE [dbo].[WorkStationToService] ADD  CONSTRAINT [DF_WorkStationToService_GWorkStationToServiceId]  DEFAULT (newid()) FOR [GWorkStationToServiceId]\r\n"+
                    "ALTER TABLE [dbo].[WorkStationToService]  WITH CHECK ADD  CONSTRAINT [FK_WorkStationToService_WorkStation] FOREIGN KEY([GWorkStationId])\r\n"+
                    "REFERENCES [dbo].[WorkStation] ([GWorkStationId])\r\n"+
                    "ALTER TABLE [dbo].[WorkStationToService] CHECK CONSTRAINT [FK_WorkStationToService_WorkStation]";
            ExecuteCommand(strSql);

            strSql = "CREATE PROCEDURE [dbo].[usp_WorkStationToServiceDelete] \r\n(\r\n\t@GWorkStationToServiceId uniqueidentifier\r\n)\r\n" +
                        "AS\r\n\r\nSET NOCOUNT ON\r\n\r\nDELETE FROM [WorkStationToService]\r\nWHERE [GWorkStationToServiceId] = @GWorkStationToServiceId";
            ExecuteCommand(strSql);

            // Removes every link of one service in a single statement, and the work-station
            // variant below does the same for one station. Either can delete many rows or none.
            strSql = "CREATE PROCEDURE [dbo].[usp_WorkStationToServiceDeleteByServiceId] \r\n(\r\n\t@GServiceId uniqueidentifier\r\n)\r\n" +
                        "AS\r\n\r\nSET NOCOUNT ON\r\n\r\nDELETE FROM [WorkStationToService]\r\nWHERE [GServiceId] = @GServiceId";
            ExecuteCommand(strSql);

            strSql = "CREATE PROCEDURE [dbo].[usp_WorkStationToServiceDeleteByWorkStationId] \r\n(\r\n\t@GWorkStationId uniqueidentifier\r\n)" +
                        "\r\nAS\r\n\r\nSET NOCOUNT ON\r\n\r\nDELETE FROM [WorkStationToService]\r\nWHERE [GWorkStationId] = @GWorkStationId";
            ExecuteCommand(strSql);

            // Fills only the GUID, GServiceId and GWorkStationId, so GCompanyID stays NULL for
            // rows made through this procedure. The new GUID comes back as a one-row result.
            strSql = "CREATE PROCEDURE [dbo].[usp_WorkStationToServiceInsert] \r\n(\r\n\t@GServiceId uniqueidentifier,\r\n" +
                        "\t@GWorkStationId uniqueidentifier\r\n)\r\nAS\r\n\r\nSET NOCOUNT ON\r\nDECLARE @GWorkStationToServiceId uniqueidentifier\r\n" +
                        "SET @GWorkStationToServiceId = NEWID()\r\n\r\nINSERT INTO [WorkStationToService] (\r\n" +
                        "\t[GWorkStationToServiceId],\r\n\t[GServiceId],\r\n\t[GWorkStationId]\r\n) VALUES (\r\n\t@GWorkStationToServiceId,\r\n" +
                        "\t@GServiceId,\r\n\t@GWorkStationId\r\n)\r\n\r\nSELECT @GWorkStationToServiceId AS GWorkStationToServiceId";
            ExecuteCommand(strSql);

            // Joins WorkStation and ServiceInfo with INNER JOIN, so a link whose station or
            // service has no matching row yields no result.
            strSql = "CREATE PROCEDURE [dbo].[usp_WorkStationToServiceSelect] \r\n(\r\n\t@GWorkStationToServiceId uniqueidentifier\r\n)\r\n" +
                        "AS\r\n\r\nSET NOCOUNT ON\r\n\r\n" + 
                        "SELECT Wts.GWorkStationToServiceId, Wts.WorkStationToServiceId, Wts.GServiceId, ServiceCode, ServiceName, vahed1, Barcode, WorkStationCode, WorkStationName\r\n" + 
                        "FROM  dbo.WorkStationToService AS Wts INNER JOIN\r\n"+
                        "    dbo.WorkStation ON Wts.GWorkStationId = dbo.WorkStation.GWorkStationId INNER JOIN\r\n" +
                        "    dbo.ServiceInfo ON Wts.GServiceId = ServiceInfo.GServiceId\r\n" +
                        "WHERE  [GWorkStationToServiceId] = @GWorkStationToServiceId";
            ExecuteCommand(strSql);

            // Although it returns many rows, it still requires @GWorkStationId and lists only that
            // station's links, with the same columns as the by-work-station select below.
            strSql = "CREATE PROCEDURE [dbo].[usp_WorkStationToServiceSelectAll] \r\n" +
                        "(\r\n\t@GWorkStationId uniqueidentifier\r\n)\r\nAS\r\n\r\nSET NOCOUNT ON\r\n\r\n" +
                        "SELECT Wts.WorkStationToServiceId, Wts.GWorkStationToServiceId, Wts.GCompanyID, Wts.GServiceId, SI.ServiceCode, SI.ServiceName, \r\n\tSI.vahed1, SI.Barcode, Wts.GWorkStationId, ws.WorkStationCode, ws.WorkStationName\r\n" +
                        "FROM   dbo.WorkStationToService AS Wts INNER JOIN\r\n"+
                        "    dbo.WorkStation AS ws ON Wts.GWorkStationId = ws.GWorkStationId INNER JOIN\r\n" +
                        "    dbo.ServiceInfo AS SI ON Wts.GServiceId = SI.GServiceID\r\n" +
                        "WHERE Wts.GWorkStationId = @GWorkStationId";
            ExecuteCommand(strSql);

            strSql = "CREATE PROCEDURE [dbo].[usp_WorkStationToServiceSelectByWorkStationId] \r\n" +
                        "(\r\n\t@GWorkStationId uniqueidentifier\r\n)\r\nAS\r\n\r\nSET NOCOUNT ON\r\n\r\n" + 
                        "SELECT Wts.WorkStationToServiceId, Wts.GWorkStationToServiceId, Wts.GCompanyID, Wts.GServiceId, SI.ServiceCode, SI.ServiceName, \r\n\tSI.vahed1, SI.Barcode, Wts.GWorkStationId, ws.WorkStationCode, ws.WorkStationName\r\n" + 
                        "FROM   dbo.WorkStationToService AS Wts INNER JOIN\r\n" +
                        "    dbo.WorkStation AS ws ON Wts.GWorkStationId = ws.GWorkStationId INNER JOIN\r\n" +
                        "    dbo.ServiceInfo AS SI ON Wts.GServiceId = SI.GServiceID\r\n" +
                        "WHERE Wts.[GWorkStationId] = @GWorkStationId";
            ExecuteCommand(strSql);
        }

        /// <summary>
        /// Adds the nullable Kind column and, tied to that ALTER, shifts every stored Month value
        /// up by one.
        /// </summary>
        private void CenterBaseSharingMaster()
        {
            var strSql = "ALTER TABLE dbo.CenterBaseSharingMaster ADD Kind int NULL";
            // The UPDATE text replaces strSql only when ExecuteCommand reports true for the ALTER.
            // When it reports false, the call below sends the ALTER text again and Month is left
            // unchanged. With Month 3 stored, a run where the ALTER succeeds leaves 4.
            if (ExecuteCommand(strSql))
                strSql = "UPDATE CenterBaseSharingMaster SET Month = Month + 1";  
           ExecuteCommand(strSql);
        }


        private void ProductionCostReport()
        {
            // A minimal CREATE puts a procedure of this name in place on a database that lacks
            // one, so the ALTER below always has something to replace, and its body is the one
            // that stays.
            var strSql = "CREATE PROCEDURE [dbo].[usp_ProductionCostReport]\r\nAS\r\nSELECT * FROM Production";
            ExecuteCommand(strSql);

            // Work times are read from PersonelFunction and MachineFunction with characters 1 to 6
            // as hours, 8 to 9 as minutes and 11 to 12 as seconds, summed into seconds and divided
            // by 3600; 000002:30:00 gives 2.5 hours. Rates come from CenterBaseHourRate, matched
            // on center, on characters 6 and 7 of DateMDToSHD2(ProductionDate) as the month, and
            // on financial year. Overhead is OverheadRate times personnel hours (SharingBaseCode
            // 1) or machine hours (2). Only when that sum is 0 does it fall back to hours times
            // WageRate times OverheadPercent / 100, for example 2.5 × 100 × 20 / 100 = 50.
            strSql = "ALTER PROCEDURE [dbo].[usp_ProductionCostReport]\r\n(\r\n\t@GKalaGroupID uniqueidentifier,\r\n\t@GInvID uniqueidentifier,\r\n\t" +
                     "@FromDate nvarchar(10),\r\n\t@ToDate nvarchar(10)\r\n)\r\nAS\r\nSELECT Prd.KalaNo AS [کد کالا], Prd.KalaName AS [نام کالا]," +
                     " Prd.vahed1 AS واحد, Prd.InvCode AS [کد انبار], Prd.InvName AS [انبار], \r\n    Prd.SumAmount AS [مقدار تولید], " +
                     "Prd.IngAmount AS [مقدار مواد اولیه], Prd.IngPrice AS [مبلغ مواد اولیه], \r\n\tPrd.IngAmount_Pert AS [مقدار مواد اولیه پرت]," +
                     " Prd.IngPrice_pert AS [مبلغ مواد اولیه پرت], Prd.LosAmount AS [مقدار ضایعات برگشتی], \r\n\t" +
                     "Prd.LossPrice AS [مبلغ ضایعات برگشتی], Prd.PersonelJobPrice AS دستمزد, " +
                     "ISNULL(SarbarPrice, 0) AS سربار, PaymankarCost AS [دستمزد پیمانکار], \r\n" +
                     "\tPrd.PersonelJob AS [کارکرد پرسنل], Prd.MachineJob AS [کارکرد ماشین], Prd.VaredeBs AS [مقدار تولید برون سپاری]," +
                     " Prd.VaredePriceBs AS [مبلغ تولید برون سپاری],\r\n\t" +
                     "Prd.SadereBs AS [مواد مصرفی برون سپاری], Prd.SaderePriceBs AS [مبلغ مواد مصرفی برون سپاری]," +
                     " Prd.ServicePriceBs AS [دستمزد برون سپاری],\r\n" +
                     "    PaymankarCost + Prd.IngPrice + Prd.IngPrice_Pert + PersonelJobPrice + SaderePriceBs + " +
                     "ServicePriceBs + ISNULL(SarbarPrice, 0) - LossPrice AS [قیمت تمام شده], \r\n" +
                     "    (PaymankarCost + Prd.IngPrice + Prd.IngPrice_Pert + PersonelJobPrice + SaderePriceBs + " +
                     "ServicePriceBs + ISNULL(SarbarPrice, 0) - LossPrice) / \r\n" +
                     "\t\t(CASE Prd.VaredeBs + Prd.SumAmount WHEN 0 THEN 1 ELSE Prd.VaredeBs + Prd.SumAmount END) AS [قیمت واحد]\r\n" +
                     "FROM (SELECT Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, SUM(Vpd.Amount)" +
                     " AS SumAmount, \r\n\t\tSUM(IngAmount) AS IngAmount, SUM(IngAmount_Pert) AS IngAmount_Pert," +
                     " SUM(LosAmount) AS LosAmount, SUM(IngPrice) AS IngPrice, \r\n" +
                     "\t\tSUM(IngPrice_Pert) AS IngPrice_Pert,  SUM(LossPrice) AS LossPrice, SUM(SarbarPrice)" +
                     " AS SarbarPrice, SUM(VaredeBs) AS VaredeBs, \r\n" +
                     "\t\tSUM(VaredePriceBs) AS VaredePriceBs, SUM(SadereBs) AS SadereBs, SUM(SaderePriceBs) AS SaderePriceBs," +
                     " SUM(ServicePriceBs) AS ServicePriceBs,\r\n" +
                     "\t\tSUM(PersonelJobPrice) AS PersonelJobPrice, SUM(PersonelJob) AS PersonelJob, SUM(MachineJob)" +
                     " AS MachineJob, SUM(PaymankarCost) AS PaymankarCost, Vpd.FinancialYear\r\n" +
                     "\t  FROM  (SELECT GProductId, GInvID, HavePeymankar, Vpd.Amount, IngPrices.IngAmount * TPrcnt AS IngAmount," +
                     " IngPrices.IngAmount_Pert * TPrcnt AS IngAmount_Pert,  \r\n" +
                     "\t\t\t\tISNULL(LossP.LosAmount, 0) * TPrcnt AS LosAmount, IngPrices.IngPrice * TPrcnt AS IngPrice, \r\n" +
                     "\t\t\t\tIngPrices.IngPrice_Pert * TPrcnt AS IngPrice_Pert, ISNULL(LossP.LosPrice, 0) * TPrcnt AS LossPrice,\r\n" +
                     "\t\t\t\tISNULL(SarbarPrice, 0) * TPrcnt AS SarbarPrice, 0 AS VaredeBs, 0 AS VaredePriceBs, 0 AS SadereBs," +
                     " 0 AS SaderePriceBs, 0 AS ServicePriceBs,\r\n" +
                     "\t\t\t\tCASE Vpd.HavePeymankar WHEN 1 THEN 0 ELSE ISNULL(PTCB.PersonalFuncPrice, 0) * TPrcnt END " +
                     "AS PersonelJobPrice, \r\n" +
                     "\t\t\t\tCASE Vpd.HavePeymankar WHEN 1 THEN 0 ELSE ISNULL(PTCB.PersonalFunc, 0) * TPrcnt END " +
                     "AS PersonelJob, \r\n" +
                     "\t\t\t\tCASE Vpd.HavePeymankar WHEN 1 THEN 0 ELSE ISNULL(PTCB.MachineFunc , 0) * TPrcnt END AS MachineJob," +
                     "\r\n\t\t\t\tCASE Vpd.HavePeymankar WHEN 0 THEN 0 ELSE ISNULL(OthCost.SumOther , 0) * TPrcnt END AS PaymankarCost, Vpd.FinancialYear\r\n" +
                     "\t\t\t FROM dbo.VW_Production AS Vpd OUTER APPLY\r\n" +
                     "\t\t\t\t\t(SELECT SUM(PersonalFunc) AS PersonalFunc, SUM(MachineFunc) AS MachineFunc, " +
                     "SUM(PersonalFunc * ISNULL(CnbR.WageRate, 0)) AS PersonalFuncPrice,\r\n" +
                     "\t\t\t\t\t\t   CASE SUM(ISNULL(CnbR.OverheadRate, 0) * (CASE Cnb.SharingBaseCode WHEN 1 THEN " +
                     "PersonalFunc WHEN 2 THEN MachineFunc ELSE 0 END)) WHEN 0 THEN  \r\n" +
                     "\t\t\t\t\t\t\t\tSUM(PersonalFunc * ISNULL(CnbR.WageRate, 0) * CnbR.OverheadPercent / 100) \r\n" +
                     "\t\t\t\t\t\t\t\tELSE SUM(ISNULL(CnbR.OverheadRate, 0) * (CASE Cnb.SharingBaseCode WHEN 1 THEN " +
                     "PersonalFunc WHEN 2 THEN MachineFunc ELSE 0 END)) END AS SarbarPrice\r\n" +
                     "\t\t\t\t\t FROM (SELECT (SUM(CAST(SUBSTRING(PersonelFunction, 1, 6) AS DECIMAL)) * 3600 " +
                     "+ SUM(CAST(SUBSTRING(PersonelFunction, 8, 2) AS DECIMAL)) * 60 + \r\n" +
                     "\t\t\t\t\t\t\tSUM(CAST(SUBSTRING(PersonelFunction, 11, 2) AS DECIMAL))) / 3600 AS PersonalFunc,\r\n" +
                     "\t\t\t\t\t\t\t(SUM(CAST(SUBSTRING(MachineFunction, 1, 6) AS DECIMAL)) * 3600 + " +
                     "SUM(CAST(SUBSTRING(MachineFunction, 8, 2) AS DECIMAL)) * 60 + \r\n" +
                     "\t\t\t\t\t\t\tSUM(CAST(SUBSTRING(MachineFunction, 11, 2) AS DECIMAL))) / 3600 AS MachineFunc, Prdd.GProductionId, GCbId, \r\n" +
                     "\t\t\t\t\t\t\tSUBSTRING(dbo.DateMDToSHD2(ProductionDate), 6, 2) AS PrMonth\r\n" +
                     "\t\t\t\t\t\t  FROM dbo.ProductionToCenterBase AS Ptc INNER JOIN Production AS Prdd ON Ptc.GProductionId = Prdd.GProductionId\r\n" +
                     "\t\t\t\t\t\t  GROUP BY Prdd.GProductionId, GCbId, SUBSTRING(dbo.DateMDToSHD2(ProductionDate), 6, 2)) AS PrToCb INNER JOIN\r\n" +
                     "\t\t\t\t\t\t dbo.tblCenterBase AS Cnb ON PrToCb.GCbId = Cnb.GcbID LEFT OUTER JOIN\r\n" +
                     "\t\t\t\t\t\t dbo.CenterBaseHourRate AS CnbR ON PrToCb.GCbId = CnbR.GCbID AND PrToCb.PrMonth = CnbR.[Month] AND\r\n" +
                     "\t\t\t\t\t\t\tVpd.FinancialYear = CnbR.yYear\r\n" +
                     "\t\t\t\t\t  WHERE PrToCb.GProductionId = Vpd.GProductionId) AS PTCB OUTER APPLY\r\n" +
                     "\t\t\t\t\t(SELECT SUM(SaderePrice * KalaStandard / (Case When FIng.Amount = 0 Then 1 Else FIng.Amount End)) AS IngPrice, " +
                     "SUM(SaderePrice * KalaLoss / (CASE WHEN FIng.Amount = 0 Then 1 Else FIng.Amount End)) AS IngPrice_Pert,\r\n" +
                     "\t\t\t\t\t\t\tSUM(Sadere * KalaStandard / (Case When FIng.Amount = 0 Then 1 Else FIng.Amount End)) AS IngAmount," +
                     " SUM(Sadere * KalaLoss / (CASE WHEN FIng.Amount = 0 Then 1 Else FIng.Amount End)) AS IngAmount_Pert \r\n" +
                     "\t\t\t\t\tFROM    (SELECT PPP.GProductionId, ISNULL(IG.KalaStandard, PIG.Amount) AS KalaStandard," +
                     " ISNULL(IG.KalaLoss, 0) AS KalaLoss, PIG.SefareshNo, PIG.RadyabiNo,\r\n" +
                     "\t\t\t\t\t\tISNULL(IG.Amount, PIG.Amount) AS Amount, ISNULL(IG.GKalaId, PIG.GKalaId) AS GKalaId, " +
                     "ISNULL(IG.GInvID, PIG.GInvID) AS GInvID\r\n" +
                     "\t\t\t\t\tFROM dbo.Production AS PPP INNER JOIN ProductionIngredients AS PIG ON PPP.GProductionId = PIG.GProductionId OUTER APPLY\r\n" +
                     "\t\t\t\t\t\t(SELECT TOP 1 KalaStandard, KalaLoss, Amount, GKalaId, GInvID FROM dbo.Ingredients \r\n" +
                     "\t\t\t\t\t\t\tWHERE GFormulaId = PPP.GFormulaId AND GKalaId = PIG.GKalaId AND GInvID = PIG.GInvID) AS IG) AS FIng INNER JOIN\r\n" +
                     "\t\t\t\t\t\tdbo.View_SanadKala AS SK ON FIng.GInvID = SK.GInvID AND FIng.GKalaId = SK.GKalaID AND \r\n" +
                     "\t\t\t\t\t\tFIng.GProductionId = SK.GOperID AND FIng.SefareshNo = SK.SefareshNo AND FIng.RadyabiNo = SK.RadyabiNo\r\n" +
                     "\t\t\t\t\t WHERE FIng.GProductionId = Vpd.GProductionId) AS IngPrices OUTER APPLY\r\n" +
                     "\t\t\t\t\t(SELECT SUM(Quantity * UnitPrice) AS SumOther FROM ProductionService " +
                     "WHERE ProductionService.GProductionId = Vpd.GProductionId) AS OthCost OUTER APPLY\r\n" +
                     "\t\t\t\t\t(SELECT SUM(ISNULL(VaredePrice, 0)) AS LosPrice, SUM(ISNULL(Varede, 0)) AS LosAmount\r\n" +
                     "\t\t\t\t\t\tFROM (SELECT PLP.GProductionId, PLP.GKalaId, PLP.GInvID\r\n" +
                     "\t\t\t\t\t\t\t  FROM dbo.Production AS PPP INNER JOIN dbo.ProductionLossProduct AS PLP ON PPP.GProductionId = PLP.GProductionId\r\n" +
                     "\t\t\t\t\t\t\t  WHERE PLP.ProductionLossKindId = 1) AS FLP INNER JOIN\r\n" +
                     "\t\t\t\t\t\t\t\tdbo.View_SanadKala ON FLP.GInvID = dbo.View_SanadKala.GInvID AND FLP.GKalaId = dbo.View_SanadKala.GKalaID AND \r\n" +
                     "\t\t\t\t\t\t\t\tFLP.GProductionId = dbo.View_SanadKala.GOperID\r\n" +
                     "\t\t\t\t\t\tWHERE GOperID = Vpd.GProductionId) AS LossP\r\n" +
                     "\t\t\tWHERE (GProductId = @GKalaGroupID OR @GKalaGroupID IS NULL) AND (Vpd.GInvID = @GInvID OR @GInvID IS NULL) AND \r\n" +
                     "\t\t\t\t\t  dbo.DateMDToSHD2(Vpd.ProductionDate) BETWEEN @FromDate AND @ToDate\r\n" +
                     "\t\t\tUNION ALL\r\n" +
                     "\t\t\tSELECT Skp.GKalaID, Gkp.GInvID, CAST(0 AS bit) AS HavePeymankar, 0 AS Amount, 0 AS IngAmount, 0 AS IngAmount_Pert," +
                     "  \r\n" +
                     "\t\t\t\t0 AS LosAmount, 0 AS IngPrice, 0 AS IngPrice_Pert, 0 AS LossPrice, 0 AS SarbarPrice, \r\n" +
                     "\t\t\t\tVarede AS VaredeBs, VaredePrice AS VaredePriceBs, 0 AS SadereBs, 0 AS SaderePriceBs, 0 AS ServicePriceBs," +
                     "\r\n" +
                     "\t\t\t\t0 AS PersonelJobPrice, 0 AS PersonelJob, 0 AS MachineJob, 0 AS PaymankarCost, FinancialYear\r\n" +
                     "\t\t\tFROM GetKalaFromPymankar AS Gkp INNER JOIN \r\n" +
                     "\t\t\t\tSendKalaToPymankar AS Skp ON Gkp.GSendKalaToPymankarID = Skp.GSendKalaToPymankarID INNER JOIN\r\n" +
                     "\t\t\t\tView_SanadKala AS Vsk ON Gkp.GGetKalaFromPymankarID = Vsk.GOperID AND Skp.GKalaId = Vsk.GKalaID AND Gkp.Quantity = Vsk.Varede\r\n" +
                     "\t\t\tWHERE (Skp.GKalaID = @GKalaGroupID OR @GKalaGroupID IS NULL) AND (Gkp.GInvID = @GInvID OR @GInvID IS NULL) AND \r\n" +
                     "\t\t\t\tVsk.OperDate BETWEEN @FromDate AND @ToDate\r\n" +
                     "\t\t\tUNION ALL\r\n" +
                     "\t\t\tSELECT Skp.GKalaID, Gkp.GInvID, CAST(0 AS bit) AS HavePeymankar, 0 AS Amount, 0 AS IngAmount, 0 AS IngAmount_Pert,  \r\n" +
                     "\t\t\t\t0 AS LosAmount, 0 AS IngPrice, 0 AS IngPrice_Pert, 0 AS LossPrice, 0 AS SarbarPrice, \r\n" +
                     "\t\t\t\t0 AS VaredeBs, 0 AS VaredePriceBs, Sadere AS SadereBs, SaderePrice AS SaderePriceBs, 0 AS ServicePriceBs,\r\n" +
                     "\t\t\t\t0 AS PersonelJobPrice, 0 AS PersonelJob, 0 AS MachineJob, 0 AS PaymankarCost, FinancialYear\r\n" +
                     "\t\t\tFROM GetKalaFromPymankarIng AS Gkpi INNER JOIN\r\n" +
                     "\t\t\t\tGetKalaFromPymankar AS Gkp ON Gkpi.GGetKalaFromPymankarID = Gkp.GGetKalaFromPymankarID INNER JOIN \r\n" +
                     "\t\t\t\tSendKalaToPymankar AS Skp ON Gkp.GSendKalaToPymankarID = Skp.GSendKalaToPymankarID INNER JOIN\r\n" +
                     "\t\t\t\tView_SanadKala AS Vsk ON Gkpi.GGetKalaFromPymankarID = Vsk.GOperID AND Gkpi.GKalaId = Vsk.GKalaID AND Gkpi.Quantity = Vsk.Sadere\r\n" +
                     "\t\t\tWHERE (Skp.GKalaID = @GKalaGroupID OR @GKalaGroupID IS NULL) AND (Gkp.GInvID = @GInvID OR @GInvID IS NULL) AND \r\n" +
                     "\t\t\t\tVsk.OperDate BETWEEN @FromDate AND @ToDate\r\n" +
                     "\t\t\tUNION ALL\r\n" +
                     "\t\t\tSELECT Skp.GKalaID, Gkp.GInvID, CAST(0 AS bit) AS HavePeymankar, 0 AS Amount, 0 AS IngAmount, 0 AS IngAmount_Pert,  \r\n" +
                     "\t\t\t\t0 AS LosAmount, 0 AS IngPrice, 0 AS IngPrice_Pert, 0 AS LossPrice, 0 AS SarbarPrice, \r\n" +
                     "\t\t\t\t0 AS VaredeBs, 0 AS VaredePriceBs, 0 AS SadereBs, 0 AS SaderePriceBs, SUM(Gkps.UnitPrice * Gkps.Quantity) AS ServicePriceBs,\r\n" +
                     "\t\t\t\t0 AS PersonelJobPrice, 0 AS PersonelJob, 0 AS MachineJob, 0 AS PaymankarCost, SUBSTRING(Gkp.GetKalaFromPymankarDate, 1, 4) FinancialYear\r\n" +
                     "\t\t\tFROM GetKalaFromPymankar AS Gkp INNER JOIN \r\n" +
                     "\t\t\t\tSendKalaToPymankar AS Skp ON Gkp.GSendKalaToPymankarID = Skp.GSendKalaToPymankarID INNER JOIN\r\n" +
                     "\t\t\t\tGetKalaFromPymankarService AS Gkps ON Gkp.GGetKalaFromPymankarID = Gkps.GGetKalaFromPymankarID\r\n" +
                     "\t\t\tWHERE (Skp.GKalaID = @GKalaGroupID OR @GKalaGroupID IS NULL) AND (Gkp.GInvID = @GInvID OR @GInvID IS NULL) AND \r\n" +
                     "\t\t\t\tGkp.GetKalaFromPymankarDate BETWEEN @FromDate AND @ToDate\r\n" +
                     "\t\t\tGROUP BY Skp.GKalaID, Gkp.GInvID, Gkp.GetKalaFromPymankarDate ) AS Vpd INNER JOIN\r\n" +
                     "\tdbo.tblInv ON Vpd.GInvID = dbo.tblInv.GInvID INNER JOIN\r\n" +
                     "\tdbo.View_KalaServiceWithGroup AS Kala ON Vpd.GProductId = Kala.GKalaID\r\n" +
                     "GROUP BY Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, Vpd.HavePeymankar, " +
                     "Vpd.FinancialYear) AS Prd";
            // Each issued ingredient line costs SaderePrice times KalaStandard, and its loss share
            // SaderePrice times KalaLoss, both divided by the formula Amount (0 counted as 1).
            // When no formula line matches, KalaStandard falls back to the production ingredient's
            // Amount. With 1000, 8, 2 and 10 these give 800 and 200, each then scaled by TPrcnt.
            // Loss products of ProductionLossKindId 1 are subtracted at their VaredePrice. When
            // HavePeymankar is 1, personnel and machine figures are zeroed and ProductionService
            // charges count instead. The unit price divides total cost by produced plus
            // contractor-received quantity (0 counted as 1): 1200 over 40 + 20 gives 20.
            ExecuteCommand(strSql);
        }
    }
}
