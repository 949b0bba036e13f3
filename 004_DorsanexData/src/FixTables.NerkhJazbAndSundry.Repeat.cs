/*
 * Creates database tables and stored procedures by building T-SQL text line by line and passing
 * each finished piece to ExecuteCommand. NerkhJazb creates a header table and a detail table, then
 * adds their GUID defaults and foreign keys in a third command. That third command needs both new
 * tables, and the referenced tblCenterBase and tblCoding tables, to exist already. Create_Sundry
 * creates the Sundry table, its GUID default, and five stored procedures that insert, select,
 * update and delete rows keyed by GSundryId. Each CREATE statement goes out as its own command,
 * because SQL Server requires CREATE PROCEDURE to be the first statement in a batch.
 */
using System;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Three commands run in a fixed order: the header table, then the detail table, then the
        /// constraints that link them. Moving the constraint batch earlier would make it refer to
        /// tables that do not exist yet.
        /// </summary>
        private void NerkhJazb()
        {
            string sql;
            sql = "";
            // Each fragment ends with Environment.NewLine, so the parts stay separate tokens.
            // Without it, a closing parenthesis would run straight into the following keyword, as
            // at the REFERENCES lines below.
            sql = sql + "CREATE TABLE [dbo].[NerkhJazb](" + Environment.NewLine;
            sql = sql + "	[NerkhJazbId] [uniqueidentifier] ROWGUIDCOL  NOT NULL," + Environment.NewLine;
            sql = sql + "	[FinancialYear] [int] NOT NULL," + Environment.NewLine;
            sql = sql + "	[GcbId] [uniqueidentifier] NOT NULL," + Environment.NewLine;
            sql = sql + "	[CalcKind] [tinyint] NOT NULL," + Environment.NewLine;
            // decimal(18, 0) keeps no fractional digits, so a price of 12.5 is rounded to 13 when
            // it is stored.
            sql = sql + "	[NerkhJazbPrice] [decimal](18, 0) NOT NULL," + Environment.NewLine;
            sql = sql + "	[UpdateCB] [bit] NOT NULL," + Environment.NewLine;
            sql = sql + " CONSTRAINT [PK_NerkhJazb] PRIMARY KEY CLUSTERED" + Environment.NewLine;
            sql = sql + "(" + Environment.NewLine;
            sql = sql + "	[NerkhJazbId] ASC" + Environment.NewLine;
            sql = sql + ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]" + Environment.NewLine;
            sql = sql + ") ON [PRIMARY]";
            // CREATE TABLE fails if NerkhJazb already exists, so the statement only succeeds
            // against a database that lacks the table.
            ExecuteCommand(sql);


            sql = "";
            sql = sql + "CREATE TABLE [dbo].[NerkhJazbDetail](" + Environment.NewLine;
            sql = sql + "	[NerkhJazbDetailId] [uniqueidentifier] ROWGUIDCOL  NOT NULL," + Environment.NewLine;
            // Links each detail row to its NerkhJazb header. The foreign key added below enforces
            // this link.
            sql = sql + "	[NerkhJazbId] [uniqueidentifier] NOT NULL," + Environment.NewLine;
            sql = sql + "	[GAccId] [uniqueidentifier] NOT NULL," + Environment.NewLine;
            sql = sql + " CONSTRAINT [PK_NerkhJazbDetail] PRIMARY KEY CLUSTERED" + Environment.NewLine;
            sql = sql + "(" + Environment.NewLine;
            sql = sql + "	[NerkhJazbDetailId] ASC" + Environment.NewLine;
            sql = sql + ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]" + Environment.NewLine;
            sql = sql + ") ON [PRIMARY]";
            ExecuteCommand(sql);

            // Defaults and foreign keys run together as one multi-statement command. Unlike CREATE
            // PROCEDURE, ALTER TABLE may share a batch with other statements.
            sql = "";
            sql = sql + "ALTER TABLE [dbo].[NerkhJazb] ADD  CONSTRAINT [DF_NerkhJazb_NerkhJazbId]  DEFAULT (newid()) FOR [NerkhJazbId]" + Environment.NewLine;
            sql = sql + "ALTER TABLE [dbo].[NerkhJazbDetail] ADD  CONSTRAINT [DF_NerkhJazbDetail_NerkhJazbDetailId]  DEFAULT (newid()) FOR [NerkhJazbDetailId]" + Environment.NewLine;
            // WITH CHECK validates existing rows when the constraint is added. Both tables were
            // just created, so there is nothing to validate yet.
            sql = sql + "ALTER TABLE [dbo].[NerkhJazb]  WITH CHECK ADD  CONSTRAINT [FK_NerkhJazb_tblCenterBase] FOREIGN KEY([GcbId])" + Environment.NewLine;
            sql = sql + "REFERENCES [dbo].[tblCenterBase] ([GcbID])" + Environment.NewLine;
            sql = sql + "ALTER TABLE [dbo].[NerkhJazb] CHECK CONSTRAINT [FK_NerkhJazb_tblCenterBase]" + Environment.NewLine;
            sql = sql + "ALTER TABLE [dbo].[NerkhJazbDetail]  WITH CHECK ADD  CONSTRAINT [FK_NerkhJazbDetail_NerkhJazb] FOREIGN KEY([NerkhJazbId])" + Environment.NewLine;
            sql = sql + "REFERENCES [dbo].[NerkhJazb] ([NerkhJazbId])" + Environment.NewLine;
            // Deleting a NerkhJazb header removes all of its detail rows automatically.
            sql = sql + "ON DELETE CASCADE" + Environment.NewLine;
            sql = sql + "ALTER TABLE [dbo].[NerkhJazbDetail] CHECK CONSTRAINT [FK_NerkhJazbDetail_NerkhJazb]" + Environment.NewLine;
            sql = sql + "ALTER TABLE [dbo].[NerkhJazbDetail]  WITH CHECK ADD  CONSTRAINT [FK_NerkhJazbDetail_tblCoding] FOREIGN KEY([GAccId])" + Environment.NewLine;
            sql = sql + "REFERENCES [dbo].[tblCoding] ([GAccID])" + Environment.NewLine;
            // Deleting a tblCoding row also removes every NerkhJazbDetail row that points to it
            // through GAccId.
            sql = sql + "ON DELETE CASCADE" + Environment.NewLine;
            sql = sql + "ALTER TABLE [dbo].[NerkhJazbDetail] CHECK CONSTRAINT [FK_NerkhJazbDetail_tblCoding]";
            ExecuteCommand(sql);
        }
        /// <summary>
        /// Creates the Sundry table and its GUID default first, then the five procedures that read
        /// and write that table.
        /// </summary>
        private void Create_Sundry()
        {
            string sql;
            sql = "";
            sql = sql + "CREATE TABLE [dbo].[Sundry](" + Environment.NewLine;
            // SundryId is the clustered primary key and is numbered by the server from 1 upward.
            // None of the procedures below take it as a parameter.
            sql = sql + "	[SundryId] [int] IDENTITY(1,1) NOT NULL," + Environment.NewLine;
            sql = sql + "	[SundryCode] [nvarchar](10) NOT NULL," + Environment.NewLine;
            sql = sql + "	[SundryTitle] [nvarchar](50) NOT NULL," + Environment.NewLine;
            sql = sql + "	[GSundryId] [uniqueidentifier] ROWGUIDCOL  NOT NULL," + Environment.NewLine;
            // GCompanyID is nullable and absent from the insert and update procedures. Rows
            // inserted through usp_SundryInsert therefore get NULL here, and updates leave it
            // unchanged.
            sql = sql + "	[GCompanyID] [uniqueidentifier] NULL," + Environment.NewLine;
            sql = sql + " CONSTRAINT [PK_Sundry] PRIMARY KEY CLUSTERED" + Environment.NewLine;
            sql = sql + "(" + Environment.NewLine;
            sql = sql + "	[SundryId] ASC" + Environment.NewLine;
            sql = sql + ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]" + Environment.NewLine;
            sql = sql + ") ON [PRIMARY]";
            ExecuteCommand(sql);

            sql = "";
            // Gives GSundryId a NEWID() default for inserts that do not supply one.
            sql = sql + "ALTER TABLE [dbo].[Sundry] ADD  CONSTRAINT [DF_Sundry_GSundryId]  DEFAULT (newid()) FOR [GSundryId]";
            ExecuteCommand(sql);

            // Each procedure is sent as a separate command because CREATE PROCEDURE must begin its
            // own batch.
            sql = "";
            sql = sql + "CREATE PROCEDURE [dbo].[usp_SundryDelete] (" + Environment.NewLine;
            sql = sql + "	@GSundryId uniqueidentifier" + Environment.NewLine;
            sql = sql + ")" + Environment.NewLine;
            sql = sql + "AS" + Environment.NewLine;
            sql = sql + "SET NOCOUNT ON" + Environment.NewLine;
            sql = sql + "DELETE FROM [Sundry]" + Environment.NewLine;
            sql = sql + "WHERE [GSundryId] = @GSundryId";
            ExecuteCommand(sql);

            sql = "";
            sql = sql + "CREATE PROCEDURE [dbo].[usp_SundryInsert] (" + Environment.NewLine;
            sql = sql + "	@SundryCode nvarchar(10)," + Environment.NewLine;
            sql = sql + "	@SundryTitle nvarchar(50)" + Environment.NewLine;
            sql = sql + ")" + Environment.NewLine;
            sql = sql + "AS" + Environment.NewLine;
            sql = sql + "SET NOCOUNT ON" + Environment.NewLine;
            // The GUID is generated into a variable rather than left to the column default. This
            // lets the procedure return it to the caller after the insert.
            sql = sql + "DECLARE @GSundryId uniqueidentifier" + Environment.NewLine;
            sql = sql + "SET @GSundryId = NEWID()" + Environment.NewLine;
            sql = sql + "INSERT INTO [Sundry] (" + Environment.NewLine;
            sql = sql + "	[GSundryId]," + Environment.NewLine;
            sql = sql + "	[SundryCode]," + Environment.NewLine;
            sql = sql + "	[SundryTitle]" + Environment.NewLine;
            sql = sql + ") VALUES (" + Environment.NewLine;
            sql = sql + "	@GSundryId," + Environment.NewLine;
            sql = sql + "	@SundryCode," + Environment.NewLine;
            sql = sql + "	@SundryTitle" + Environment.NewLine;
            sql = sql + ")" + Environment.NewLine;
            // Returns the new GSundryId as a one-row, one-column result set named GSundryId.
            sql = sql + "SELECT @GSundryId AS GSundryId";
            ExecuteCommand(sql);

            sql = "";
            sql = sql + "CREATE PROCEDURE [dbo].[usp_SundrySelect] (" + Environment.NewLine;
            sql = sql + "	@GSundryId uniqueidentifier" + Environment.NewLine;
            sql = sql + ")" + Environment.NewLine;
            sql = sql + "AS" + Environment.NewLine;
            sql = sql + "SET NOCOUNT ON" + Environment.NewLine;
            // SELECT * returns every column, including SundryId and GCompanyID. If no row matches
            // the GUID, the result set is empty.
            sql = sql + "SELECT * FROM   dbo.Sundry" + Environment.NewLine;
            sql = sql + "WHERE [GSundryId] = @GSundryId";
            ExecuteCommand(sql);

            sql = "";
            sql = sql + "CREATE PROCEDURE [dbo].[usp_SundrySelectAll] AS" + Environment.NewLine;
            sql = sql + "SET NOCOUNT ON" + Environment.NewLine;
            sql = sql + "SELECT *" + Environment.NewLine;
            sql = sql + "FROM   dbo.Sundry";
            ExecuteCommand(sql);

            // Overwrites only SundryCode and SundryTitle on rows matching the GUID. If no row
            // matches, nothing changes and no error is raised.
            sql = "";
            sql = sql + "CREATE PROCEDURE [dbo].[usp_SundryUpdate] (" + Environment.NewLine;
            sql = sql + "	@GSundryId uniqueidentifier," + Environment.NewLine;
            sql = sql + "	@SundryCode nvarchar(10)," + Environment.NewLine;
            sql = sql + "	@SundryTitle nvarchar(50)" + Environment.NewLine;
            sql = sql + ")" + Environment.NewLine;
            sql = sql + "AS" + Environment.NewLine;
            sql = sql + "SET NOCOUNT ON" + Environment.NewLine;
            sql = sql + "UPDATE" + Environment.NewLine;
            sql = sql + "	[Sundry]" + Environment.NewLine;
            sql = sql + "SET" + Environment.NewLine;
            sql = sql + "	[SundryCode] = @SundryCode," + Environment.NewLine;
            sql = sql + "	[SundryTitle] = @SundryTitle" + Environment.NewLine;
            sql = sql + "WHERE" + Environment.NewLine;
            sql = sql + "	[GSundryId] = @GSundryId";
            ExecuteCommand(sql);
        }
    }
}
