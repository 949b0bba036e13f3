/*
 * Keeps a SQL Server connection and a company GUID, both set at construction, and SetNewDataChange
 * hands control directly to CreateTableSoratMaliNew.
 */
using System;
using System.Data.SqlClient;
using Dorsanex.Core;
namespace Dorsanex.Data
{
    public partial class FixTables_SoratMali
    {
        SqlConnection SqlCon;
        SqlTransaction m_FinancialReportingTransaction = null;
        Guid m_GCompanyID;
        public FixTables_SoratMali(string SqlConnectionString, Guid GCompanyID)
        {
            // The connection is only created here, not opened, so code that uses SqlCon has to
            // open it first.
            SqlCon = new SqlConnection(SqlConnectionString);
            m_GCompanyID = GCompanyID;
        }
        public void SetNewDataChange(string DBPath)
        {
            CreateTableSoratMaliNew();
        }
    }
}
