/*
 * Runs three SQL statements in a fixed order through ExecuteCommand: drop the table, create it,
 * then add a default for the key. Dropping first means every existing row is lost on each run.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Private member of the partial FixTables class, so the caller decides when a rebuild
        /// happens.
        /// </summary>
        private void DisketWorker()
        {
            string sql = "DROP TABLE [dbo].[DisketWorker]";
            ExecuteCommand(sql);

            // Amount columns are decimal(18, 0) and keep no fractional part, so 1234.56 is stored
            // as 1235. Some date-like columns are int and others nvarchar, so writers must match
            // each column's type.
            sql = "CREATE TABLE [dbo].[DisketWorker](\r\n\t[DisketWorkerID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[dsw_id] [nvarchar](50) NULL,\r\n\t[dsw_yy] [nvarchar](50) NULL,\r\n\t[dsw_mm] [int] NULL,\r\n\t[dsw_listno] [int] NULL,\r\n\t[dsw_id1] [nvarchar](50) NULL,\r\n\t[dsw_fname] [nvarchar](50) NULL,\r\n\t[dsw_lname] [nvarchar](50) NULL,\r\n\t[dsw_dname] [nvarchar](50) NULL,\r\n\t[dsw_idno] [nvarchar](50) NULL,\r\n\t[dsw_idplc] [nvarchar](50) NULL,\r\n\t[dsw_idate] [int] NULL,\r\n\t[dsw_bdate] [int] NULL,\r\n\t[dsw_sex] [int] NULL,\r\n\t[dsw_nat] [int] NULL,\r\n\t[dsw_ocp] [nvarchar](50) NULL,\r\n\t[dsw_sdate] [nvarchar](50) NULL,\r\n\t[dsw_edate] [nvarchar](50) NULL,\r\n\t[dsw_dd] [int] NULL,\r\n\t[dsw_rooz] [decimal](18, 0) NULL,\r\n\t[dsw_mah] [decimal](18, 0) NULL,\r\n\t[dsw_maz] [decimal](18, 0) NULL,\r\n\t[dsw_mash] [decimal](18, 0) NULL,\r\n\t[dsw_totl] [decimal](18, 0) NULL,\r\n\t[dsw_bime] [decimal](18, 0) NULL,\r\n\t[dsw_prate] [int] NULL,\r\n\t[dsw_job] [nvarchar](50) NULL,\r\n\t[Per_natcod] [nvarchar](50) NULL,\r\n\t[dsw_inc] [decimal](18, 0) NULL,\r\n\t[dsw_spouse] [decimal](18, 0) NULL,\r\n CONSTRAINT [PK_DisketWorker] PRIMARY KEY CLUSTERED\r\n(\r\n\t[DisketWorkerID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(sql);
            // Must run after CREATE because the constraint needs the column. After that, inserts
            // that omit DisketWorkerID get a new GUID.
            sql = "ALTER TABLE [dbo].[DisketWorker] ADD  CONSTRAINT [DF_DisketWorker_DisketWorkerID]  DEFAULT (newid()) FOR [DisketWorkerID]";
            ExecuteCommand(sql);
        }
}
} 
