/*
 * Two checks on stock documents for a financial year. Each looks for a receipt with ReciveKindCode
 * 1, or an order with OrderKindCode 2, whose FinalStatusCode is below 5 and whose date falls
 * before the first day of the given month. Each runs a TOP 1 query on its own SqlConnection opened
 * from conStr and closes it in finally.
 */
using System.Data.SqlClient;

namespace DORSANEX.IndustrialAccDAL
{
    public sealed class CalcIndDAL
    {
        /// <summary>
        /// The private constructor keeps the class from being instantiated; both methods are
        /// static.
        /// </summary>
        private CalcIndDAL()
        {

        }

        /// <summary>
        /// Builds the cutoff as year/MM/01, with the month left-padded to two digits, so year Y and
        /// month 3 give Y/03/01. Returns true only when a matching receipt is dated before that
        /// string. The query runs on a new connection opened from conStr, whatever sqlcon holds.
        /// </summary>
        public static bool StockReciveNoPrice(int year, int month, string conStr, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var Is = false;

            sqlcon = new SqlConnection(conStr);
            object scalar;
            try
            {
                sqlcon.Open();
                var sqlcom = sqlcon.CreateCommand();
                sqlcom.CommandText = "Select Top 1 1 From tblReceiptStock Where ReciveKindCode = 1 And FinalStatusCode < 5 AND FinancialYear = @FinancialYear AND ReceiptStockDate < @ReceiptStockDate";
                sqlcom.Parameters.AddWithValue("FinancialYear", year);
                sqlcom.Parameters.AddWithValue("ReceiptStockDate", year + "/" + (month++).ToString().PadLeft(2, '0') + @"/01");
                scalar = sqlcom.ExecuteScalar();
            }
            finally
            {
                // Closing in finally releases the connection even when Open or the query throws.
                // The exception still propagates, and scalar is never read in that case.
                sqlcon.Close();
            }

            if (scalar != null && scalar.ToString() == "1")
            {
                Is = true;
            }

            return Is;
        }

        /// <summary>
        /// Same check as StockReciveNoPrice, run against tblOrderStock with OrderKindCode 2 and an
        /// OrderStockDate cutoff built the same way.
        /// </summary>
        public static bool StockOrderNoPrice(int year, int month, string conStr, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            var Is = false;

            sqlcon = new SqlConnection(conStr);
            object scalar;
            try
            {
                sqlcon.Open();
                var sqlcom = sqlcon.CreateCommand();
                sqlcom.CommandText = "SELECT TOP 1 1 From tblOrderStock Where OrderKindCode = 2 And FinalStatusCode < 5  AND FinancialYear = @FinancialYear AND OrderStockDate < @OrderStockDate";
                sqlcom.Parameters.AddWithValue("FinancialYear", year);
                sqlcom.Parameters.AddWithValue("OrderStockDate", year + "/" + (month++).ToString().PadLeft(2, '0') + @"/01");
                scalar = sqlcom.ExecuteScalar();
            }
            finally
            {
                sqlcon.Close();
            }

            if (scalar != null && scalar.ToString() == "1")
            {
                Is = true;
            }

            return Is;
        }
    }
}
