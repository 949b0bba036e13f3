/*
 * Creates part of the database schema by sending fixed T-SQL text to ExecuteCommand, one batch per
 * call. MonthlyReport installs two reporting procedures that share the same pipeline. Invoice
 * lines for one year are totalled per customer and month into #SaleByMonth. Those rows are then
 * spread into twelve sets of month columns in #FinalQuery and joined to the customer-group tables,
 * summed either per group or per customer. The other three methods each create a small lookup
 * table keyed by an int code and then fill it, so each CREATE TABLE batch must run before its
 * INSERT batch. The methods share no state beyond the database they write to.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void MonthlyReport()
        {
            // CREATE PROCEDURE must be the first statement in its batch, and ALTER PROCEDURE only
            // works on a procedure that already exists. So a one-line placeholder body is created
            // first and replaced whole by the next command.
            string strCommand = @"CREATE PROC [dbo].[usp_MonthlySaleReportByCustomerGroup]
                                    AS	
                                        Select 1 AS Id ";
            ExecuteCommand(strCommand);
            // The first query groups invoice lines by customer and by characters 6 and 7 of
            // SaleFactorDate, which the code treats as the two-digit month. In a yyyy/mm/dd layout
            // those positions hold the month, so month five gives '05'. QFP multiplies Quantity by
            // UnitPrice per line before summing, so lines of 3 at 50 and 2 at 10 give 170. Only
            // rows whose AccYear equals the parameter are counted. SET NOCOUNT ON keeps row-count
            // messages out of the caller's results.
            strCommand = @" ALTER PROCEDURE [dbo].[usp_MonthlySaleReportByCustomerGroup]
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
	                            Select 	cg.GroupName,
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

            // Inside this body, #FinalQuery turns month rows into columns. Each Sum(case Dte when
            // 'nn' ...) keeps that month's value and counts every other month as 0. A customer
            // with QFP 100 in '01' and 40 in '03' gets QFP01 = 100, QFP03 = 40 and zero elsewhere.
            // A Dte that is not exactly '01' to '12' matches no case, so its amounts appear in no
            // column. The final SELECT reaches CustomerGroup through Customer2Group and sums by
            // GroupName. A customer linked to two groups adds to both totals, and a customer with
            // no link is left out.
            ExecuteCommand(strCommand);
            // Same placeholder step as for the group report: the procedure must exist before the
            // following ALTER can give it its real body.
            strCommand = @"CREATE PROC [dbo].[usp_MonthlySaleReportByCustomer]
                                    AS	
                                        Select 1 AS Id ";

            ExecuteCommand(strCommand);
            // This body repeats the group report's first two steps unchanged, so #SaleByMonth and
            // #FinalQuery hold the same per-customer, per-month columns. Only the final SELECT
            // differs. It returns one row per customer and group, carrying cst, GroupName, CustNo
            // and CustName in front of the sixty month columns. Any change to the month pivot has
            // to be made in both procedure texts, or the two reports will stop agreeing.
            strCommand = @"ALTER PROCEDURE [dbo].[usp_MonthlySaleReportByCustomer]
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

            // In the customer report, #FinalQuery already has one row per cst, so the outer Sum
            // mostly passes each value through. A customer in two groups yields two rows, each
            // with the full totals. A customer linked twice to the same group has its amounts
            // doubled. Customers missing from tblCustomer or from Customer2Group are dropped by
            // the inner joins. #FinalQuery is not dropped explicitly; a local temp table created
            // inside a procedure is removed when the procedure finishes.
            ExecuteCommand(strCommand);
        }
        /// <summary>
        /// Creates InvoiceTemplate and then fills it with ten fixed rows, in that order, because
        /// the inserts need the table.
        /// </summary>
        private void InvoiceTemplate()
        {
            // InvoiceTemplateCode is the clustered primary key with IGNORE_DUP_KEY = OFF.
            // Inserting a code that is already present raises an error instead of being skipped
            // silently. Names are limited to 50 characters.
            string strCommand = @"CREATE TABLE [dbo].[InvoiceTemplate](
	[InvoiceTemplateCode] [int] NOT NULL,
	[InvoiceTemplateName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_InvoiceTemplate] PRIMARY KEY CLUSTERED 
(
	[InvoiceTemplateCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            ExecuteCommand(strCommand);
            // The codes come in runs 11 to 17, 21 to 22 and 31, where the tens digit matches the
            // group word shared by the names in each run. Every name is an N'' literal, so the
            // non-Latin text is stored as Unicode in the nvarchar column rather than passing
            // through a code page. All ten inserts go as one batch. Under SQL Server's default
            // settings, a key clash stops only the failing statement, and the others still run.
            strCommand = @"INSERT INTO InvoiceTemplate (InvoiceTemplateCode, InvoiceTemplateName) VALUES (11, N'الکترونیکی نوع اول-فروش')
INSERT INTO InvoiceTemplate (InvoiceTemplateCode, InvoiceTemplateName) VALUES (12, N'الکترونیکی نوع اول-ارزی')
INSERT INTO InvoiceTemplate (InvoiceTemplateCode, InvoiceTemplateName) VALUES (13, N'الکترونیکی نوع اول-طلا و جواهر')
INSERT INTO InvoiceTemplate (InvoiceTemplateCode, InvoiceTemplateName) VALUES (14, N'الکترونیکی نوع اول-پیمانکاری')
INSERT INTO InvoiceTemplate (InvoiceTemplateCode, InvoiceTemplateName) VALUES (15, N'الکترونیکی نوع اول-قبوض خدماتی')
INSERT INTO InvoiceTemplate (InvoiceTemplateCode, InvoiceTemplateName) VALUES (16, N'الکترونیکی نوع اول-بلیط هواپیما')
INSERT INTO InvoiceTemplate (InvoiceTemplateCode, InvoiceTemplateName) VALUES (17, N'الکترونیکی نوع اول-صادرات')
INSERT INTO InvoiceTemplate (InvoiceTemplateCode, InvoiceTemplateName) VALUES (21, N'الکترونیکی نوع دوم-فروش')
INSERT INTO InvoiceTemplate (InvoiceTemplateCode, InvoiceTemplateName) VALUES (22, N'الکترونیکی نوع دوم-طلا و جواهر')
INSERT INTO InvoiceTemplate (InvoiceTemplateCode, InvoiceTemplateName) VALUES (31, N'الکترونیکی نوع سوم-کارتخوان')";

            // Sends the insert batch; if the table already holds any of these codes, those rows
            // are rejected by the primary key.
            ExecuteCommand(strCommand);
        }
        /// <summary>
        /// Builds the payment-method lookup in the same two steps as InvoiceTemplate: create the
        /// keyed table, then insert its rows.
        /// </summary>
        private void TasvieMethod()
        {
            // TasvieMethodCode is the primary key, so each code can appear once. TasvieMethodName
            // must fit in 50 characters and cannot be null.
            string strCommand = @"CREATE TABLE [dbo].[TasvieMethod](
	[TasvieMethodCode] [int] NOT NULL,
	[TasvieMethodName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_TasvieMethod] PRIMARY KEY CLUSTERED 
(
	[TasvieMethodCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            ExecuteCommand(strCommand);
            // Three rows with codes 1, 2 and 3, sent as a single batch. Code 3 carries the
            // combined name of codes 1 and 2, so it is a separate code of its own and not a flag
            // made from the other two.
            strCommand = @"INSERT INTO [dbo].[TasvieMethod] ([TasvieMethodCode], [TasvieMethodName]) VALUES (1, N'نقدی')
INSERT INTO [dbo].[TasvieMethod] ([TasvieMethodCode], [TasvieMethodName]) VALUES (2, N'نسیه')
INSERT INTO [dbo].[TasvieMethod] ([TasvieMethodCode], [TasvieMethodName]) VALUES (3, N'نقد/نسیه')";
            // Must follow the CREATE TABLE batch above, or the inserts fail because the table does
            // not exist.
            ExecuteCommand(strCommand);
        }
        /// <summary>
        /// Builds the customer person-type lookup, again by creating the keyed table first and
        /// inserting its two rows afterwards.
        /// </summary>
        private void CustPersonType()
        {
            // CustPersonTypeCode is the clustered primary key, and both columns are NOT NULL.
            // Every row needs a code and a name of at most 50 characters.
            string strCommand = @"CREATE TABLE [dbo].[CustPersonType](
	[CustPersonTypeCode] [int] NOT NULL,
	[CustPersonTypeName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_CustPersonType] PRIMARY KEY CLUSTERED 
(
	[CustPersonTypeCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            ExecuteCommand(strCommand);
            // Inserts codes 1 and 2 as Unicode names. Re-running this batch against a filled table
            // hits the primary key on both rows.
            strCommand = @"INSERT INTO [dbo].[CustPersonType] ([CustPersonTypeCode], [CustPersonTypeName]) VALUES (1, N'حقیقی')
INSERT INTO [dbo].[CustPersonType] ([CustPersonTypeCode], [CustPersonTypeName]) VALUES (2, N'حقوقی')";
            // Sends the insert batch; with the table created just before, both rows go into an
            // empty table.
            ExecuteCommand(strCommand);
        }
    }
}
