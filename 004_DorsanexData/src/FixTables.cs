/*
 * Keeps a SQL Server connection, its connection string and a company identifier, all fixed at
 * construction; the one-argument SetNewDataChange calls the two-argument overload with null.
 */
using System;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        SqlConnection SqlCon;
        string ConStr;
        Guid m_GCompanyID;
        public FixTables(string SqlConnectionString,Guid GCompanyID)
        {
            // Creating the connection does not open it.
            SqlCon = new SqlConnection(SqlConnectionString);
            this.m_GCompanyID = GCompanyID;
            this.ConStr = SqlConnectionString;
        }
        public void SetNewDataChange(string DBPath)
        {
            SetNewDataChange(DBPath, null);
        }
    }
}
