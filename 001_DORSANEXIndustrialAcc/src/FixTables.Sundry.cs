/*
 * Builds the Sundry table and its stored procedures by passing each T-SQL script to ExecuteCommand
 * in turn. The table has two keys: the identity SundryId as its clustered primary key, and the
 * GSundryId GUID that the delete, select and update procedures match on.
 */
using System.Data.SqlClient;
using JalnovoAccData;

namespace DORSANEX.IndustrialAcc
{
    public partial class FixTables
    {
        private void Create_Sundry()
        {
            string Command = "CREATE TABLE [dbo].[Sundry](\r\n\t[SundryId] [int] IDENTITY(1,1) NOT NULL,\r\n\t[SundryCode] [nvarchar](10) NOT NULL,\r\n\t[SundryTitle] [nvarchar](50) NOT NULL,\r\n\t[GSundryId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n CONSTRAINT [PK_Sundry] PRIMARY KEY CLUSTERED \r\n(\r\n\t[SundryId] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(Command);

            // This runs after CREATE TABLE because the default constraint needs the table to
            // exist; it fills GSundryId for any insert that leaves it out.
            Command = "ALTER TABLE [dbo].[Sundry] ADD  CONSTRAINT [DF_Sundry_GSundryId]  DEFAULT (newid()) FOR [GSundryId]";
            ExecuteCommand(Command);

            Command = "CREATE PROCEDURE [dbo].[usp_SundryDelete] (\r\n\t@GSundryId uniqueidentifier\r\n)\r\nAS\r\n\r\nSET NOCOUNT ON\r\n\r\nDELETE FROM [Sundry]\r\nWHERE [GSundryId] = @GSundryId";
            ExecuteCommand(Command);

            // The procedure makes its own GUID with NEWID and returns it as a one-row result;
            // GCompanyID is never set, so it stays NULL.
            Command = "CREATE PROCEDURE [dbo].[usp_SundryInsert] (\r\n\t@SundryCode nvarchar(10),\r\n\t@SundryTitle nvarchar(50)\r\n)\r\nAS\r\n\r\nSET NOCOUNT ON\r\n\r\nDECLARE @GSundryId uniqueidentifier\r\nSET @GSundryId = NEWID()\r\n\r\nINSERT INTO [Sundry] (\r\n\t[GSundryId],\r\n\t[SundryCode],\r\n\t[SundryTitle]\r\n) VALUES (\r\n\t@GSundryId,\r\n\t@SundryCode,\r\n\t@SundryTitle\r\n)\r\n\r\nSELECT @GSundryId AS GSundryId";
            ExecuteCommand(Command);

            Command = "CREATE PROCEDURE [dbo].[usp_SundrySelect] (\r\n\t@GSundryId uniqueidentifier\r\n)\r\nAS\r\n\r\nSET NOCOUNT ON\r\n\r\nSELECT * FROM   dbo.Sundry\r\nWHERE [GSundryId] = @GSundryId";
            ExecuteCommand(Command);

            Command = "CREATE PROCEDURE [dbo].[usp_SundrySelectAll] AS\r\n\r\nSET NOCOUNT ON\r\n\r\nSELECT *\r\nFROM   dbo.Sundry";
            ExecuteCommand(Command);

            // Only the code and title change; the GUID, identity and GCompanyID keep their values,
            // and an unknown GSundryId updates no row.
            Command = "CREATE PROCEDURE [dbo].[usp_SundryUpdate] (\r\n\t@GSundryId uniqueidentifier,\r\n\t@SundryCode nvarchar(10),\r\n\t@SundryTitle nvarchar(50)\r\n)\r\nAS\r\n\r\nSET NOCOUNT ON\r\n\r\nUPDATE\r\n\t[Sundry]\r\nSET\r\n\t[SundryCode] = @SundryCode,\r\n\t[SundryTitle] = @SundryTitle\r\nWHERE\r\n\t[GSundryId] = @GSundryId";
            ExecuteCommand(Command);
        }
    }
}
