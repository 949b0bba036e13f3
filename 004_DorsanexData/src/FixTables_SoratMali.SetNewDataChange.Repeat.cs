/*
 * Part of FixTables_SoratMali that keeps a SQL Server connection and company ID from construction
 * and offers an entry point that runs CreateTableSoratMaliNew.
 */
using System.Data.SqlClient;
using System.Data.Linq;
using System.Data.OleDb;

using Dorsanex.CommonLibrary.DtBase;

using Dorsanex.CommonLibrary;
using System;
using Dorsanex.CommonLibrary.Utility;

namespace Dorsanex.Data
{
    public partial class FixTables_SoratMali
    {
        SqlConnection SqlCon;
        System.Guid m_GCompanyID;
        public FixTables_SoratMali(string SqlConnectionString, System.Guid GCompanyID)
        {
            // Building the SqlConnection here does not open it.
            SqlCon = new SqlConnection(SqlConnectionString);
            m_GCompanyID = GCompanyID;
        }

        public void SetNewDataChange(string DBPath)
        {
            CreateTableSoratMaliNew();
        }
    }
}
