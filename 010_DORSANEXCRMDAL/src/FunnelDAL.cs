/*
 * Builds a sales-funnel snapshot by running five SQL queries one after another on a single
 * command, then derives three percentage rates from their counts. Lead figures use the lead date
 * range and deal figures use the sale range; the model's FromDateShamsi and ToDateShamsi echo the
 * sale range. Before each query the command's text and type are reset and its parameters cleared,
 * because the same command object carries every query. Each data reader sits in a using block, so
 * it is closed before the next query runs on the same connection.
 */
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    public sealed class FunnelDAL
    {
        /// <summary>
        /// All four dates are passed as strings and compared by SQL Server against the stored date
        /// columns. Every range filter uses BETWEEN, so both ends are inclusive.
        /// </summary>
        public static FunnelModel GetFunnelData(string FromDateLead, string ToDateLead , 
                                              string FromDateSale, string ToDateSale,
                                              SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            FunnelModel result = new FunnelModel { FromDateShamsi = FromDateSale, ToDateShamsi = ToDateSale };
            
            // دریافت تعداد لیدها
            string sql = @"SELECT ISNULL(COUNT(*),0) as TotalLeads 
                                FROM tblCustomer Where Status = 1 
                                AND CreatedDate <= @ToDateLead";
                    
            // The first query has no lower bound, so TotalLeads counts every customer with Status
            // 1 created up to ToDateLead. NewLeadsThisMonth below counts only those inside the
            // lead range.
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            try
            {
                sqlCmd.CommandText = sql;
                sqlCmd.CommandType = CommandType.Text;
                sqlCmd.Parameters.Clear();
                sqlCmd.Parameters.AddWithValue("@ToDateLead", ToDateLead);
                object totalLeadsResult = sqlCmd.ExecuteScalar();
                // An aggregate with no GROUP BY always returns one row, so ExecuteScalar gives a
                // count here; the null branch covers only a null return from the call.
                if (totalLeadsResult != null)
                    result.TotalLeads = int.Parse(totalLeadsResult.ToString());
                else
                    result.TotalLeads = 0;

                // دریافت لیدهای جدید این ماه                
                sql = @"SELECT ISNULL(COUNT(*),0) as TotalLeads 
                                    FROM tblCustomer 
                                    Where Status = 1 
                                    And CreatedDate Between @FromDateLead And @ToDateLead";
                    
                sqlCmd.CommandText = sql;
                sqlCmd.CommandType = CommandType.Text;
                sqlCmd.Parameters.Clear();
                sqlCmd.Parameters.AddWithValue("@FromDateLead", FromDateLead);
                sqlCmd.Parameters.AddWithValue("@ToDateLead", ToDateLead);
                object newLeadsResult = sqlCmd.ExecuteScalar();
                if (newLeadsResult != null)
                    result.NewLeadsThisMonth = int.Parse(newLeadsResult.ToString());
                else
                    result.NewLeadsThisMonth = 0;

                // تعداد فرصت‌های فعال و ارزش آنها (از PreFactor)
                sql = @"SELECT 
                                            ISNULL(COUNT(DISTINCT m.GPreFactorMasterID),0) as Tedad,
                                            ISNULL(SUM(d.Quantity * d.UnitPrice),0) as QFPrice
                                        FROM PreFactorMaster m 
                                        INNER JOIN PreFactorDetail d ON m.GPreFactorMasterID = d.GPreFactorMasterID
                                        WHERE m.PreFactorDate Between @FromDate And @ToDate 
                                        AND m.PreFactorStatusCode <> 3 ";

                // The join with PreFactorDetail repeats a master once per detail line.
                // COUNT(DISTINCT) therefore counts each prefactor once, while SUM adds Quantity
                // times UnitPrice over every line. A prefactor with no detail lines is dropped by
                // the INNER JOIN. With no matching rows SUM is NULL, and ISNULL turns it into 0 so
                // decimal.Parse receives 0.
                sqlCmd.CommandText = sql;
                sqlCmd.CommandType = CommandType.Text;
                sqlCmd.Parameters.Clear();
                sqlCmd.Parameters.AddWithValue("@FromDate", FromDateSale);
                sqlCmd.Parameters.AddWithValue("@ToDate", ToDateSale);           

                using (IDataReader dr = sqlCmd.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        result.ActiveOpportunities = int.Parse(dr["Tedad"].ToString());
                        result.TotalOpportunityValue = decimal.Parse(dr["QFPrice"].ToString());
                    }
                    else
                    {
                        result.ActiveOpportunities = 0;
                        result.TotalOpportunityValue = 0;
                    }
                }

                // تعداد معاملات موفق و ارزش آنها (از SaleFactor)
                sql = @"SELECT 
                                    ISNULL(COUNT(DISTINCT m.GSaleFactorMasterID),0) as Tedad,
                                    ISNULL(SUM(d.Quantity * d.UnitPrice),0) as QFPrice
                                FROM SaleFactorMaster m 
                                INNER JOIN SaleFactorDetail d ON m.GSaleFactorMasterID = d.GSaleFactorMasterID
                                WHERE m.SaleFactorDate Between @FromDate And @ToDate 
                                AND m.SaleFactorStatusCode = 1";

                // This query has the same shape as the prefactor query but runs over sale factors
                // with status code 1, filling WonDeals and TotalWonValue.
                sqlCmd.CommandText = sql;
                sqlCmd.CommandType = CommandType.Text;
                sqlCmd.Parameters.Clear();
                sqlCmd.Parameters.AddWithValue("@FromDate", FromDateSale);
                sqlCmd.Parameters.AddWithValue("@ToDate", ToDateSale);

                using (IDataReader dr = sqlCmd.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        result.WonDeals = int.Parse(dr["Tedad"].ToString());
                        result.TotalWonValue = decimal.Parse(dr["QFPrice"].ToString());
                    }
                    else
                    {
                        result.WonDeals = 0;
                        result.TotalWonValue = 0;
                    }
                }

                // تعداد معاملات ناموفق و ارزش آنها (از PreFactor)
                sql = @"SELECT 
                                    ISNULL(COUNT(DISTINCT m.GPreFactorMasterID),0) as Tedad,
                                    ISNULL(SUM(d.Quantity * d.UnitPrice),0) as QFPrice
                                FROM PreFactorMaster m 
                                INNER JOIN PreFactorDetail d ON m.GPreFactorMasterID = d.GPreFactorMasterID
                                WHERE m.PreFactorDate Between @FromDate And @ToDate 
                                AND m.PreFactorStatusCode = 3";

                // This is the same prefactor query with the status filter changed to equal 3. A
                // prefactor in the range with a non-NULL status therefore lands in exactly one of
                // ActiveOpportunities or LostDeals.
                sqlCmd.CommandText = sql;
                sqlCmd.CommandType = CommandType.Text;
                sqlCmd.Parameters.Clear();
                sqlCmd.Parameters.AddWithValue("@FromDate", FromDateSale);
                sqlCmd.Parameters.AddWithValue("@ToDate", ToDateSale);

                using (IDataReader dr = sqlCmd.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        result.LostDeals = int.Parse(dr["Tedad"].ToString());
                        result.TotalLostValue = decimal.Parse(dr["QFPrice"].ToString());
                    }
                    else
                    {
                        result.LostDeals = 0;
                        result.TotalLostValue = 0;
                    }
                }

                // دریافت تعداد لیدها و خریدها برای محاسبه نرخ تبدیل کلی
                sql = @"
                        -- تعداد لیدهای ایجاد شده در دوره مشخص
                        WITH PeriodLeads AS (
                            SELECT GCustomerID, CreatedDate
                            FROM tblCustomer 
                            WHERE Status = 1 
                            AND CreatedDate BETWEEN @FromDateLead AND @ToDateLead
                        ),
    
                        -- لیدهایی که خرید کردند (تا امروز)
                        ConvertedLeads AS (
                            SELECT DISTINCT pl.GCustomerID
                            FROM PeriodLeads pl
                            INNER JOIN SaleFactorMaster sf ON sf.GCustomerID = pl.GCustomerID
                            WHERE sf.SaleFactorDate >= pl.CreatedDate
                            AND sf.SaleFactorDate <= @ToDateSale
                            AND sf.SaleFactorStatusCode IN (1 , 2)
                        )
    
                        SELECT 
                            (SELECT COUNT(*) FROM PeriodLeads) as TotalPeriodLeads,
                            (SELECT COUNT(*) FROM ConvertedLeads) as ConvertedLeadsCount";

                // PeriodLeads takes the customers created in the lead range. ConvertedLeads keeps
                // those with at least one sale factor of status 1 or 2, dated no earlier than the
                // customer's CreatedDate and no later than ToDateSale. DISTINCT makes a customer
                // with several such sales count once, so ConvertedLeadsCount never exceeds
                // TotalPeriodLeads.
                sqlCmd.CommandText = sql;
                sqlCmd.CommandType = CommandType.Text;
                sqlCmd.Parameters.Clear();
                sqlCmd.Parameters.AddWithValue("@FromDateLead", FromDateLead);
                sqlCmd.Parameters.AddWithValue("@ToDateLead", ToDateLead);
                sqlCmd.Parameters.AddWithValue("@ToDateSale", ToDateSale);

                // Both values stay 0 if the reader yields no row, which then sets
                // OverallConversionRate to 0 below.
                int totalPeriodLeads = 0;
                int convertedLeadsCount = 0;

                using (IDataReader dr = sqlCmd.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        totalPeriodLeads = int.Parse(dr["TotalPeriodLeads"].ToString());
                        convertedLeadsCount = int.Parse(dr["ConvertedLeadsCount"].ToString());
                    }
                }

                // محاسبه نرخ تبدیل فرصت به برد
                if (result.WonDeals + result.LostDeals > 0)
                {
                    // The cast to decimal keeps the fraction: with 3 won and 1 lost, 3/4 × 100
                    // gives 75, where integer division would give 0. The guard above avoids a
                    // division by zero when there are neither won nor lost deals.
                    result.OpportunityToWinRate = ((decimal)result.WonDeals / (result.WonDeals + result.LostDeals)) * 100;
                }
                else
                {
                    result.OpportunityToWinRate = 0;
                }

                // محاسبه نرخ تبدیل کلی
                if (totalPeriodLeads > 0)
                {
                    // For example, 5 converted leads out of 20 period leads gives 25.
                    result.OverallConversionRate = ((decimal)convertedLeadsCount / totalPeriodLeads) * 100;
                }
                else
                {
                    result.OverallConversionRate = 0;
                }

                // محاسبه نرخ رسوخ لید به فرصت
                if (result.NewLeadsThisMonth > 0)
                {
                    // Opportunities come from the sale range and leads from the lead range, so the
                    // ratio can pass 100: 12 opportunities against 8 new leads gives 150, which
                    // the next line caps at 100.
                    result.LeadToOpportunityRate = ((decimal)result.ActiveOpportunities / result.NewLeadsThisMonth) * 100;
                    if (result.LeadToOpportunityRate > 100)
                        result.LeadToOpportunityRate = 100;
                }
                else
                {
                    result.LeadToOpportunityRate = 0;
                }           
                        
            }
            finally
            {
                // Also runs when a query throws, so the connection is not left open.
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            
            // All counts, values and rates are filled by this point; any query that throws skips
            // the return and leaves only the finally block to run.
            return result;
        }        
    }
}
