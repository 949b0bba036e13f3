/*
 * Installs monthly sales report procedures and three small lookup tables in a SQL Server database
 * by passing fixed T-SQL text to ExecuteCommand. MonthlyReport builds two procedures that pivot
 * one accounting year of sale lines into twelve month columns, one summed per customer group and
 * one per customer. Each procedure is first created as a stub and then replaced by ALTER.
 * InvoiceTemplate, TasvieMethod and CustPersonType each create a table keyed by an int code and
 * then insert its fixed rows, so inside each method the table step must come first. None of these
 * methods checks for existing objects, so their CREATE steps fail on a database that already has
 * them.
 */
using System.Data.SqlClient;


namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region Reports

        /// <summary>
        /// Creates the two monthly sales procedures for one accounting year. Each procedure body is
        /// installed in two steps: first a stub is created, then it is replaced with ALTER.
        /// </summary>
        private void MonthlyReport()
        {
            // This stub only makes the name exist, so the next command can be an ALTER. CREATE
            // PROC has to be the first statement of its batch, so it runs as a command of its own.
            string query = @"CREATE PROC [dbo].[usp_MonthlySaleReportByCustomerGroup]
                                    AS Select 1 AS Id ";
            // The stub takes no parameters and returns one constant row. If the ALTER below does
            // not run, any caller that passes @AccYear gets a too-many-arguments error rather than
            // report data. Running this CREATE on a database that already has the procedure fails
            // at this step, before the ALTER is reached.
            ExecuteCommand(query);


            // Step 1 sums sale lines per customer and month into #SaleByMonth. QFP is Quantity *
            // UnitPrice before any discount or cost. For example, 3 units at 200 give 600.
            // Discounts and other costs are summed into their own columns and are not netted
            // against QFP.
            query = @"ALTER PROCEDURE [dbo].[usp_MonthlySaleReportByCustomerGroup]
	                            @AccYear int
                            AS
                            BEGIN
	                            SET NOCOUNT ON;
                            --گزارش فروش ماهانه
                            Select m.GCustomerID AS cst , Substring(m.SaleFactorDate,6,2) AS  Dte,
                            Sum(d.Quantity* d.UnitPrice) AS QFP, Sum(d.Discount) AS Dis,
                            Sum(d.OtherCost) AS OCst, Sum(d.Discount_Koli) AS Dis_K,
                            Sum(d.OtherCost_Koli) AS OCst_K Into #SaleByMonth
                            From SaleFactorMaster m Inner Join
                            SaleFactorDetail d On m.GSaleFactorMasterID = d.GSaleFactorMasterID
                            Where AccYear = @AccYear
                            Group By Substring(m.SaleFactorDate,6,2) ,
                            m.GCustomerID
                            declare @cmdtext nvarchar(max);
                            Select cst ,
                            Sum(case Dte when '01' then QFP else 0 end) AS QFP01,
                            Sum(case Dte when '01' then Dis else 0 end) AS Dis01,
                            Sum(case Dte when '01' then OCst else 0 end) AS OCst01,
                            Sum(case Dte when '01' then Dis_K else 0 end) AS Dis_K01,
                            Sum(case Dte when '01' then OCst_K else 0 end) AS OCst_K01,
                            Sum(case Dte when '02' then QFP else 0 end) AS QFP02,
                            Sum(case Dte when '02' then Dis else 0 end) AS Dis02,
                            Sum(case Dte when '02' then OCst else 0 end) AS OCst02,
                            Sum(case Dte when '02' then Dis_K else 0 end) AS Dis_K02,
                            Sum(case Dte when '02' then OCst_K else 0 end) AS OCst_K02,
                            Sum(case Dte when '03' then QFP else 0 end) AS QFP03,
                            Sum(case Dte when '03' then Dis else 0 end) AS Dis03,
                            Sum(case Dte when '03' then OCst else 0 end) AS OCst03,
                            Sum(case Dte when '03' then Dis_K else 0 end) AS Dis_K03,
                            Sum(case Dte when '03' then OCst_K else 0 end) AS OCst_K03,
                            Sum(case Dte when '04' then QFP else 0 end) AS QFP04,
                            Sum(case Dte when '04' then Dis else 0 end) AS Dis04,
                            Sum(case Dte when '04' then OCst else 0 end) AS OCst04,
                            Sum(case Dte when '04' then Dis_K else 0 end) AS Dis_K04,
                            Sum(case Dte when '04' then OCst_K else 0 end) AS OCst_K04,
                            Sum(case Dte when '05' then QFP else 0 end) AS QFP05,
                            Sum(case Dte when '05' then Dis else 0 end) AS Dis05,
                            Sum(case Dte when '05' then OCst else 0 end) AS OCst05,
                            Sum(case Dte when '05' then Dis_K else 0 end) AS Dis_K05,
                            Sum(case Dte when '05' then OCst_K else 0 end) AS OCst_K05,
                            Sum(case Dte when '06' then QFP else 0 end) AS QFP06,
                            Sum(case Dte when '06' then Dis else 0 end) AS Dis06,
                            Sum(case Dte when '06' then OCst else 0 end) AS OCst06,
                            Sum(case Dte when '06' then Dis_K else 0 end) AS Dis_K06,
                            Sum(case Dte when '06' then OCst_K else 0 end) AS OCst_K06,
                            Sum(case Dte when '07' then QFP else 0 end) AS QFP07,
                            Sum(case Dte when '07' then Dis else 0 end) AS Dis07,
                            Sum(case Dte when '07' then OCst else 0 end) AS OCst07,
                            Sum(case Dte when '07' then Dis_K else 0 end) AS Dis_K07,
                            Sum(case Dte when '07' then OCst_K else 0 end) AS OCst_K07,
                            Sum(case Dte when '08' then QFP else 0 end) AS QFP08,
                            Sum(case Dte when '08' then Dis else 0 end) AS Dis08,
                            Sum(case Dte when '08' then OCst else 0 end) AS OCst08,
                            Sum(case Dte when '08' then Dis_K else 0 end) AS Dis_K08,
                            Sum(case Dte when '08' then OCst_K else 0 end) AS OCst_K08,
                            Sum(case Dte when '09' then QFP else 0 end) AS QFP09,
                            Sum(case Dte when '09' then Dis else 0 end) AS Dis09,
                            Sum(case Dte when '09' then OCst else 0 end) AS OCst09,
                            Sum(case Dte when '09' then Dis_K else 0 end) AS Dis_K09,
                            Sum(case Dte when '09' then OCst_K else 0 end) AS OCst_K09,
                            Sum(case Dte when '10' then QFP else 0 end) AS QFP10,
                            Sum(case Dte when '10' then Dis else 0 end) AS Dis10,
                            Sum(case Dte when '10' then OCst else 0 end) AS OCst10,
                            Sum(case Dte when '10' then Dis_K else 0 end) AS Dis_K10,
                            Sum(case Dte when '10' then OCst_K else 0 end) AS OCst_K10,
                            Sum(case Dte when '11' then QFP else 0 end) AS QFP11,
                            Sum(case Dte when '11' then Dis else 0 end) AS Dis11,
                            Sum(case Dte when '11' then OCst else 0 end) AS OCst11,
                            Sum(case Dte when '11' then Dis_K else 0 end) AS Dis_K11,
                            Sum(case Dte when '11' then OCst_K else 0 end) AS OCst_K11,
                            Sum(case Dte when '12' then QFP else 0 end) AS QFP12,
                            Sum(case Dte when '12' then Dis else 0 end) AS Dis12,
                            Sum(case Dte when '12' then OCst else 0 end) AS OCst12,
                            Sum(case Dte when '12' then Dis_K else 0 end) AS Dis_K12,
                            Sum(case Dte when '12' then OCst_K else 0 end) AS OCst_K12
                            Into #FinalQuery
                            From #SaleByMonth
                            Group By cst
                            Drop Table #SaleByMonth
                            --Select * From #FinalQuery
                            --Drop Table #FinalQuery
	                            Select  cg.GroupName,
	                            Sum(QFP01) AS QFP01, Sum(Dis01) AS Dis01, Sum(Ocst01) AS Ocst01, Sum(Dis_K01) AS Dis_K01, Sum(OCst_K01) AS OCst_K01,
	                            Sum(QFP02) AS QFP02, Sum(Dis02) AS Dis02, Sum(Ocst02) AS Ocst02, Sum(Dis_K02) AS Dis_K02, Sum(OCst_K02) AS OCst_K02,
	                            Sum(QFP03) AS QFP03, Sum(Dis03) AS Dis03, Sum(Ocst03) AS Ocst03, Sum(Dis_K03) AS Dis_K03, Sum(OCst_K03) AS OCst_K03,
	                            Sum(QFP04) AS QFP04, Sum(Dis04) AS Dis04, Sum(Ocst04) AS Ocst04, Sum(Dis_K04) AS Dis_K04, Sum(OCst_K04) AS OCst_K04,
	                            Sum(QFP05) AS QFP05, Sum(Dis05) AS Dis05, Sum(Ocst05) AS Ocst05, Sum(Dis_K05) AS Dis_K05, Sum(OCst_K05) AS OCst_K05,
	                            Sum(QFP06) AS QFP06, Sum(Dis06) AS Dis06, Sum(Ocst06) AS Ocst06, Sum(Dis_K06) AS Dis_K06, Sum(OCst_K06) AS OCst_K06,
	                            Sum(QFP07) AS QFP07, Sum(Dis07) AS Dis07, Sum(Ocst07) AS Ocst07, Sum(Dis_K07) AS Dis_K07, Sum(OCst_K07) AS OCst_K07,
	                            Sum(QFP08) AS QFP08, Sum(Dis08) AS Dis08, Sum(Ocst08) AS Ocst08, Sum(Dis_K08) AS Dis_K08, Sum(OCst_K08) AS OCst_K08,
	                            Sum(QFP09) AS QFP09, Sum(Dis09) AS Dis09, Sum(Ocst09) AS Ocst09, Sum(Dis_K09) AS Dis_K09, Sum(OCst_K09) AS OCst_K09,
	                            Sum(QFP10) AS QFP10, Sum(Dis10) AS Dis10, Sum(Ocst10) AS Ocst10, Sum(Dis_K10) AS Dis_K10, Sum(OCst_K10) AS OCst_K10,
	                            Sum(QFP11) AS QFP11, Sum(Dis11) AS Dis11, Sum(Ocst11) AS Ocst11, Sum(Dis_K11) AS Dis_K11, Sum(OCst_K11) AS OCst_K11,
	                            Sum(QFP12) AS QFP12, Sum(Dis12) AS Dis12, Sum(Ocst12) AS Ocst12, Sum(Dis_K12) AS Dis_K12, Sum(OCst_K12) AS OCst_K12
	                            From #FinalQuery f Inner Join
                                    Customer2Group b On f.cst = b.GCustomerID Inner Join
                                    CustomerGroup cg On b.GCustomerGroupID = cg.GCustomerGroupID
	                            Group By cg.GroupName
                            end ";
            // The second step turns #SaleByMonth into one row per customer with sixty columns:
            // five measures for each month code from '01' to '12'. A month code outside that range
            // falls into no column. For example, a customer with QFP 600 in month '03' and no
            // other sales gets QFP03 = 600 and 0 in the other eleven QFP columns. The final select
            // adds these rows up per GroupName through Customer2Group. A customer linked to two
            // groups is counted in both, a customer with no group link drops out, and groups that
            // share one GroupName are merged into one row.
            ExecuteCommand(query);


            // Same stub-then-ALTER pattern as the group report.
            query = @"CREATE PROC [dbo].[usp_MonthlySaleReportByCustomer]
                                    AS Select 1 AS Id ";
            // This procedure shares no objects with the group report, so the two could be
            // installed in either order. Each ALTER only has to follow its own stub.
            ExecuteCommand(query);


            // Same month pivot as usp_MonthlySaleReportByCustomerGroup. The two bodies must be
            // kept in step by hand.
            query = @"ALTER PROCEDURE [dbo].[usp_MonthlySaleReportByCustomer]
	                            @AccYear int
                            AS
                            BEGIN
	                            SET NOCOUNT ON;
                            --گزارش فروش ماهانه
                            Select m.GCustomerID AS cst , Substring(m.SaleFactorDate,6,2) AS  Dte,
                            Sum(d.Quantity* d.UnitPrice) AS QFP, Sum(d.Discount) AS Dis,
                            Sum(d.OtherCost) AS OCst, Sum(d.Discount_Koli) AS Dis_K,
                            Sum(d.OtherCost_Koli) AS OCst_K Into #SaleByMonth
                            From SaleFactorMaster m Inner Join
                            SaleFactorDetail d On m.GSaleFactorMasterID = d.GSaleFactorMasterID
                            Where AccYear = @AccYear
                            Group By Substring(m.SaleFactorDate,6,2) ,
                            m.GCustomerID
                            declare @cmdtext nvarchar(max);
                            Select cst ,
                            Sum(case Dte when '01' then QFP else 0 end) AS QFP01,
                            Sum(case Dte when '01' then Dis else 0 end) AS Dis01,
                            Sum(case Dte when '01' then OCst else 0 end) AS OCst01,
                            Sum(case Dte when '01' then Dis_K else 0 end) AS Dis_K01,
                            Sum(case Dte when '01' then OCst_K else 0 end) AS OCst_K01,
                            Sum(case Dte when '02' then QFP else 0 end) AS QFP02,
                            Sum(case Dte when '02' then Dis else 0 end) AS Dis02,
                            Sum(case Dte when '02' then OCst else 0 end) AS OCst02,
                            Sum(case Dte when '02' then Dis_K else 0 end) AS Dis_K02,
                            Sum(case Dte when '02' then OCst_K else 0 end) AS OCst_K02,
                            Sum(case Dte when '03' then QFP else 0 end) AS QFP03,
                            Sum(case Dte when '03' then Dis else 0 end) AS Dis03,
                            Sum(case Dte when '03' then OCst else 0 end) AS OCst03,
                            Sum(case Dte when '03' then Dis_K else 0 end) AS Dis_K03,
                            Sum(case Dte when '03' then OCst_K else 0 end) AS OCst_K03,
                            Sum(case Dte when '04' then QFP else 0 end) AS QFP04,
                            Sum(case Dte when '04' then Dis else 0 end) AS Dis04,
                            Sum(case Dte when '04' then OCst else 0 end) AS OCst04,
                            Sum(case Dte when '04' then Dis_K else 0 end) AS Dis_K04,
                            Sum(case Dte when '04' then OCst_K else 0 end) AS OCst_K04,
                            Sum(case Dte when '05' then QFP else 0 end) AS QFP05,
                            Sum(case Dte when '05' then Dis else 0 end) AS Dis05,
                            Sum(case Dte when '05' then OCst else 0 end) AS OCst05,
                            Sum(case Dte when '05' then Dis_K else 0 end) AS Dis_K05,
                            Sum(case Dte when '05' then OCst_K else 0 end) AS OCst_K05,
                            Sum(case Dte when '06' then QFP else 0 end) AS QFP06,
                            Sum(case Dte when '06' then Dis else 0 end) AS Dis06,
                            Sum(case Dte when '06' then OCst else 0 end) AS OCst06,
                            Sum(case Dte when '06' then Dis_K else 0 end) AS Dis_K06,
                            Sum(case Dte when '06' then OCst_K else 0 end) AS OCst_K06,
                            Sum(case Dte when '07' then QFP else 0 end) AS QFP07,
                            Sum(case Dte when '07' then Dis else 0 end) AS Dis07,
                            Sum(case Dte when '07' then OCst else 0 end) AS OCst07,
                            Sum(case Dte when '07' then Dis_K else 0 end) AS Dis_K07,
                            Sum(case Dte when '07' then OCst_K else 0 end) AS OCst_K07,
                            Sum(case Dte when '08' then QFP else 0 end) AS QFP08,
                            Sum(case Dte when '08' then Dis else 0 end) AS Dis08,
                            Sum(case Dte when '08' then OCst else 0 end) AS OCst08,
                            Sum(case Dte when '08' then Dis_K else 0 end) AS Dis_K08,
                            Sum(case Dte when '08' then OCst_K else 0 end) AS OCst_K08,
                            Sum(case Dte when '09' then QFP else 0 end) AS QFP09,
                            Sum(case Dte when '09' then Dis else 0 end) AS Dis09,
                            Sum(case Dte when '09' then OCst else 0 end) AS OCst09,
                            Sum(case Dte when '09' then Dis_K else 0 end) AS Dis_K09,
                            Sum(case Dte when '09' then OCst_K else 0 end) AS OCst_K09,
                            Sum(case Dte when '10' then QFP else 0 end) AS QFP10,
                            Sum(case Dte when '10' then Dis else 0 end) AS Dis10,
                            Sum(case Dte when '10' then OCst else 0 end) AS OCst10,
                            Sum(case Dte when '10' then Dis_K else 0 end) AS Dis_K10,
                            Sum(case Dte when '10' then OCst_K else 0 end) AS OCst_K10,
                            Sum(case Dte when '11' then QFP else 0 end) AS QFP11,
                            Sum(case Dte when '11' then Dis else 0 end) AS Dis11,
                            Sum(case Dte when '11' then OCst else 0 end) AS OCst11,
                            Sum(case Dte when '11' then Dis_K else 0 end) AS Dis_K11,
                            Sum(case Dte when '11' then OCst_K else 0 end) AS OCst_K11,
                            Sum(case Dte when '12' then QFP else 0 end) AS QFP12,
                            Sum(case Dte when '12' then Dis else 0 end) AS Dis12,
                            Sum(case Dte when '12' then OCst else 0 end) AS OCst12,
                            Sum(case Dte when '12' then Dis_K else 0 end) AS Dis_K12,
                            Sum(case Dte when '12' then OCst_K else 0 end) AS OCst_K12
                            Into #FinalQuery
                            From #SaleByMonth
                            Group By cst
                            Drop Table #SaleByMonth
                            --Select * From #FinalQuery
                            --Drop Table #FinalQuery
	                            Select cst, cg.GroupName, c.CustNo, c.CustName,
	                            Sum(QFP01) AS QFP01, Sum(Dis01) AS Dis01, Sum(Ocst01) AS Ocst01, Sum(Dis_K01) AS Dis_K01, Sum(OCst_K01) AS OCst_K01,
	                            Sum(QFP02) AS QFP02, Sum(Dis02) AS Dis02, Sum(Ocst02) AS Ocst02, Sum(Dis_K02) AS Dis_K02, Sum(OCst_K02) AS OCst_K02,
	                            Sum(QFP03) AS QFP03, Sum(Dis03) AS Dis03, Sum(Ocst03) AS Ocst03, Sum(Dis_K03) AS Dis_K03, Sum(OCst_K03) AS OCst_K03,
	                            Sum(QFP04) AS QFP04, Sum(Dis04) AS Dis04, Sum(Ocst04) AS Ocst04, Sum(Dis_K04) AS Dis_K04, Sum(OCst_K04) AS OCst_K04,
	                            Sum(QFP05) AS QFP05, Sum(Dis05) AS Dis05, Sum(Ocst05) AS Ocst05, Sum(Dis_K05) AS Dis_K05, Sum(OCst_K05) AS OCst_K05,
	                            Sum(QFP06) AS QFP06, Sum(Dis06) AS Dis06, Sum(Ocst06) AS Ocst06, Sum(Dis_K06) AS Dis_K06, Sum(OCst_K06) AS OCst_K06,
	                            Sum(QFP07) AS QFP07, Sum(Dis07) AS Dis07, Sum(Ocst07) AS Ocst07, Sum(Dis_K07) AS Dis_K07, Sum(OCst_K07) AS OCst_K07,
	                            Sum(QFP08) AS QFP08, Sum(Dis08) AS Dis08, Sum(Ocst08) AS Ocst08, Sum(Dis_K08) AS Dis_K08, Sum(OCst_K08) AS OCst_K08,
	                            Sum(QFP09) AS QFP09, Sum(Dis09) AS Dis09, Sum(Ocst09) AS Ocst09, Sum(Dis_K09) AS Dis_K09, Sum(OCst_K09) AS OCst_K09,
	                            Sum(QFP10) AS QFP10, Sum(Dis10) AS Dis10, Sum(Ocst10) AS Ocst10, Sum(Dis_K10) AS Dis_K10, Sum(OCst_K10) AS OCst_K10,
	                            Sum(QFP11) AS QFP11, Sum(Dis11) AS Dis11, Sum(Ocst11) AS Ocst11, Sum(Dis_K11) AS Dis_K11, Sum(OCst_K11) AS OCst_K11,
	                            Sum(QFP12) AS QFP12, Sum(Dis12) AS Dis12, Sum(Ocst12) AS Ocst12, Sum(Dis_K12) AS Dis_K12, Sum(OCst_K12) AS OCst_K12
	                            From #FinalQuery f Inner Join
                                    tblCustomer c On f.cst = c.GCustomerID Inner Join
                                    Customer2Group b On f.cst = b.GCustomerID Inner Join
                                    CustomerGroup cg On b.GCustomerGroupID = cg.GCustomerGroupID
	                            Group By cst, cg.GroupName, c.CustNo, c.CustName
                            end ";
            // Both bodies take the month with Substring(SaleFactorDate, 6, 2), so they expect a
            // date string shaped like yyyy/MM/dd, where characters 6 and 7 hold the month. AccYear
            // is not qualified, so it has to belong to only one of the two joined sale tables, or
            // the procedure fails. This final select also joins tblCustomer and groups by customer
            // and group. A customer in two groups therefore gives two rows, and each row carries
            // that customer's full totals, so adding the rows across groups counts that customer
            // twice. A customer missing from tblCustomer or Customer2Group is left out.
            ExecuteCommand(query);
        }

        #endregion


        #region Add InvoiceTemplate

        /// <summary>
        /// Creates and fills the electronic invoice template lookup. The table has no existence
        /// check. On a database where it already exists, CREATE TABLE is rejected by SQL Server.
        /// </summary>
        private void InvoiceTemplate()
        {
            // The code is the clustered primary key with IGNORE_DUP_KEY = OFF. Inserting an
            // existing code raises an error instead of being skipped.
            string query = @"CREATE TABLE [dbo].[InvoiceTemplate](
	[InvoiceTemplateCode] [int] NOT NULL,
	[InvoiceTemplateName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_InvoiceTemplate] PRIMARY KEY CLUSTERED
(
	[InvoiceTemplateCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // The code column has no IDENTITY, so every row must supply its code explicitly. Each
            // name inserted below has to fit in nvarchar(50). The N prefix on the literals keeps
            // the text as Unicode. The inserts need this table, so this command must run before
            // them.
            ExecuteCommand(query);

            // In the codes, the tens digit follows the template type in the names: 1x for type
            // one, 2x for type two, 3x for type three. The units digit numbers the variants within
            // a type. Codes must stay unique, and rows elsewhere that store them depend on these
            // exact values.
            query = @"INSERT INTO InvoiceTemplate (InvoiceTemplateCode, InvoiceTemplateName) VALUES (11, N'الکترونیکی نوع اول-فروش')
INSERT INTO InvoiceTemplate (InvoiceTemplateCode, InvoiceTemplateName) VALUES (12, N'الکترونیکی نوع اول-ارزی')
INSERT INTO InvoiceTemplate (InvoiceTemplateCode, InvoiceTemplateName) VALUES (13, N'الکترونیکی نوع اول-طلا و جواهر')
INSERT INTO InvoiceTemplate (InvoiceTemplateCode, InvoiceTemplateName) VALUES (14, N'الکترونیکی نوع اول-پیمانکاری')
INSERT INTO InvoiceTemplate (InvoiceTemplateCode, InvoiceTemplateName) VALUES (15, N'الکترونیکی نوع اول-قبوض خدماتی')
INSERT INTO InvoiceTemplate (InvoiceTemplateCode, InvoiceTemplateName) VALUES (16, N'الکترونیکی نوع اول-بلیط هواپیما')
INSERT INTO InvoiceTemplate (InvoiceTemplateCode, InvoiceTemplateName) VALUES (17, N'الکترونیکی نوع اول-صادرات')
INSERT INTO InvoiceTemplate (InvoiceTemplateCode, InvoiceTemplateName) VALUES (21, N'الکترونیکی نوع دوم-فروش')
INSERT INTO InvoiceTemplate (InvoiceTemplateCode, InvoiceTemplateName) VALUES (22, N'الکترونیکی نوع دوم-طلا و جواهر')
INSERT INTO InvoiceTemplate (InvoiceTemplateCode, InvoiceTemplateName) VALUES (31, N'الکترونیکی نوع سوم-کارتخوان')";

            // The ten inserts are sent as one batch. The codes are not contiguous: type one uses
            // 11 to 17, type two uses 21 and 22, and type three uses only 31. Code that reads this
            // table cannot assume a dense range, and cannot work out how many templates exist from
            // the highest code. If a code is already present, its INSERT fails with a primary key
            // violation.
            ExecuteCommand(query);

        }
        #endregion


        #region Add TasvieMethod

        /// <summary>
        /// Creates and fills the settlement method lookup: 1 cash, 2 credit, 3 mixed. Like the
        /// other lookups, it is not guarded against an existing table.
        /// </summary>
        private void TasvieMethod()
        {
            // This table has the same shape as InvoiceTemplate: an int code with no IDENTITY as
            // the clustered primary key, and a fifty-character Unicode name. Lookups and joins by
            // code can use that key directly.
            string query = @"CREATE TABLE [dbo].[TasvieMethod](
	[TasvieMethodCode] [int] NOT NULL,
	[TasvieMethodName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_TasvieMethod] PRIMARY KEY CLUSTERED
(
	[TasvieMethodCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // The insert batch below writes into this table, so this command has to run first.
            ExecuteCommand(query);

            // These codes are fixed values that other data can store. Renumbering them changes the
            // meaning of existing rows.
            query = @"INSERT INTO [dbo].[TasvieMethod] ([TasvieMethodCode], [TasvieMethodName]) VALUES (1, N'نقدی')
INSERT INTO [dbo].[TasvieMethod] ([TasvieMethodCode], [TasvieMethodName]) VALUES (2, N'نسیه')
INSERT INTO [dbo].[TasvieMethod] ([TasvieMethodCode], [TasvieMethodName]) VALUES (3, N'نقد/نسیه')";
            // After these inserts the table holds exactly the codes 1, 2 and 3. If other data
            // stores a value outside that range, it has no matching name here, and an inner join
            // against this table leaves that row out.
            ExecuteCommand(query);

        }
        #endregion


        #region Add CustPersonType

        /// <summary>
        /// Creates and fills the customer person type lookup: 1 individual, 2 legal entity. It is
        /// not guarded against an existing table.
        /// </summary>
        private void CustPersonType()
        {
            // This is the third lookup with the same code-and-name layout. The primary key accepts
            // any int, but after this method only the two codes inserted below exist.
            string query = @"CREATE TABLE [dbo].[CustPersonType](
	[CustPersonTypeCode] [int] NOT NULL,
	[CustPersonTypeName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_CustPersonType] PRIMARY KEY CLUSTERED
(
	[CustPersonTypeCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // The insert batch that follows targets this table, so this command has to come before
            // it.
            ExecuteCommand(query);

            // A repeated code is rejected by the primary key, so this batch can only succeed once
            // on a given database.
            query = @"INSERT INTO [dbo].[CustPersonType] ([CustPersonTypeCode], [CustPersonTypeName]) VALUES (1, N'حقیقی')
INSERT INTO [dbo].[CustPersonType] ([CustPersonTypeCode], [CustPersonTypeName]) VALUES (2, N'حقوقی')";
            // These are the only two rows the method adds, so any other code stored with customer
            // data finds no name in this table.
            ExecuteCommand(query);

        }
        #endregion


    }
}
