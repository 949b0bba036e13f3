/*
 * Rebuilds the DisketWorker table from scratch. It drops the table, recreates it with its column
 * layout and a clustered primary key on a GUID column, then attaches a default that fills that key
 * with newid(). The three commands run in order through ExecuteCommand, so any rows held before
 * the call are discarded.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void DisketWorker()
        {
            // Dropping first lets the CREATE below build this exact layout, and every existing row
            // is lost.
            var Comm = "DROP TABLE [dbo].[DisketWorker]";
            ExecuteCommand(Comm);
            // DisketWorkerID is marked ROWGUIDCOL and is the only column declared NOT NULL; every
            // other column allows NULL.
            Comm = "CREATE TABLE [dbo].[DisketWorker](\r\n\t[DisketWorkerID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[dsw_id] [nvarchar](50) NULL,\r\n\t[dsw_yy] [nvarchar](50) NULL,\r\n\t[dsw_mm] [int] NULL,\r\n\t[dsw_listno] [int] NULL,\r\n\t[dsw_id1] [nvarchar](50) NULL,\r\n\t[dsw_fname] [nvarchar](50) NULL,\r\n\t[dsw_lname] [nvarchar](50) NULL,\r\n\t[dsw_dname] [nvarchar](50) NULL,\r\n\t[dsw_idno] [nvarchar](50) NULL,\r\n\t[dsw_idplc] [nvarchar](50) NULL,\r\n\t[dsw_idate] [int] NULL,\r\n\t[dsw_bdate] [int] NULL,\r\n\t[dsw_sex] [int] NULL,\r\n\t[dsw_nat] [int] NULL,\r\n\t[dsw_ocp] [nvarchar](50) NULL,\r\n\t[dsw_sdate] [nvarchar](50) NULL,\r\n\t[dsw_edate] [nvarchar](50) NULL,\r\n\t[dsw_dd] [int] NULL,\r\n\t[dsw_rooz] [decimal](18, 0) NULL,\r\n\t[dsw_mah] [decimal](18, 0) NULL,\r\n\t[dsw_maz] [decimal](18, 0) NULL,\r\n\t[dsw_mash] [decimal](18, 0) NULL,\r\n\t[dsw_totl] [decimal](18, 0) NULL,\r\n\t[dsw_bime] [decimal](18, 0) NULL,\r\n\t[dsw_prate] [int] NULL,\r\n\t[dsw_job] [nvarchar](50) NULL,\r\n\t[Per_natcod] [nvarchar](50) NULL,\r\n\t[dsw_inc] [decimal](18, 0) NULL,\r\n\t[dsw_spouse] [decimal](18, 0) NULL,\r\n CONSTRAINT [PK_DisketWorker] PRIMARY KEY CLUSTERED\r\n(\r\n\t[DisketWorkerID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(Comm);
            // This default can only be added once the table exists, so inserts that leave out
            // DisketWorkerID get a fresh GUID.
            Comm = "ALTER TABLE [dbo].[DisketWorker] ADD  CONSTRAINT [DF_DisketWorker_DisketWorkerID]  DEFAULT (newid()) FOR [DisketWorkerID]";
            ExecuteCommand(Comm);
        }

    }
}
