/*
 * Sets up database objects by running a fixed sequence of SQL statements, one per ExecuteCommand
 * call. BankTransDetail creates a detail table, adds a key default and two columns, then creates a
 * view and an insert procedure with placeholder bodies and alters them to their real definitions.
 * SitakService creates a second table with its own insert, select, select-all, update and delete
 * procedures. Order matters: each ALTER needs the object created before it, and the view's final
 * body reads columns added by earlier ALTER TABLE statements. Each CREATE VIEW or CREATE PROCEDURE
 * is sent as its own command, as SQL Server requires that statement to open its batch.
 */
using System.Runtime.CompilerServices;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
	public partial class FixTables
	{
		/// <summary>
		/// Runs its statements in a fixed order; moving the view or procedure ALTERs above their
		/// CREATEs, or the view above the column additions, makes those steps refer to objects or
		/// columns that do not yet exist.
		/// </summary>
		private void BankTransDetail()
		{
			// The clustered primary key is the GUID, while BankTransDetailID is a separate
			// identity counter starting at 1. The three sub-detail GUIDs are NOT NULL, so every
			// insert must supply all of them. Debit and Credit have scale 0 and keep no fractional
			// part.
			string sql = "CREATE TABLE [dbo].[BankTransDetail](" + "\r" + "\n" + "	[GBankTransDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL," + "\r" + "\n" + "	[BankTransDetailID] [bigint] IDENTITY(1,1) NOT NULL," + "\r" + "\n" + "	[GBankTransID] [uniqueidentifier] NOT NULL," + "\r" + "\n" + "	[GAccID] [uniqueidentifier] NOT NULL," + "\r" + "\n" + "	[GSubDetailID] [uniqueidentifier] NOT NULL," + "\r" + "\n" + "	[GSubDetailID5] [uniqueidentifier] NOT NULL," + "\r" + "\n" + "	[GSubDetailID6] [uniqueidentifier] NOT NULL," + "\r" + "\n" + "	[Debit] [decimal](18, 0) NOT NULL," + "\r" + "\n" + "	[Credit] [decimal](18, 0) NOT NULL," + "\r" + "\n" + "	[Description] [nvarchar](1000) NULL," + "\r" + "\n" + " CONSTRAINT [PK_BankTransDetail] PRIMARY KEY CLUSTERED" + "\r" + "\n" + "(" + "\r" + "\n" + "	[GBankTransDetailID] ASC" + "\r" + "\n" + ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]" + "\r" + "\n" + ") ON [PRIMARY]";

			ExecuteCommand(sql);
			// With this default, an insert that leaves out GBankTransDetailID still gets a key.
			// The insert procedure below sets its own key instead.
			sql = "ALTER TABLE [dbo].[BankTransDetail] ADD CONSTRAINT [DF_BankTransDetail_GBankTransDetailID]  DEFAULT (newid()) FOR [GBankTransDetailID]";

			ExecuteCommand(sql);
			// Added as a nullable column after the table exists. Existing rows get NULL, and
			// values longer than 10 characters do not fit.
			sql = "ALTER TABLE [dbo].[BankTransDetail] ADD BankTransDate nvarchar(10) ";

			ExecuteCommand(sql);
			sql = "ALTER TABLE [dbo].[BankTransDetail] ADD ArticleTypeCode tinyint";

			ExecuteCommand(sql);
			// Creates a minimal view only so that the ALTER VIEW below has an existing object to
			// replace.
			sql = "CREATE VIEW [dbo].[View_BankTransDetail]" + "\r" + "\n" + "AS" + "\r" + "\n" + "SELECT *" + "\r" + "\n" + "FROM  dbo.BankTransDetail";

			ExecuteCommand(sql);
			// LEFT OUTER JOINs keep a detail row even when its account or a sub-detail GUID has no
			// match; the names and codes from that lookup are then NULL. tblSubDetailGroup is
			// joined three times, once for each sub-detail column. The fifth and sixth copies are
			// aliased so their column names do not clash with the first.
			sql = "ALTER VIEW [dbo].[View_BankTransDetail]" + "\r" + "\n" + "AS" + "\r" + "\n" + "SELECT TKD.GBankTransDetailID, TKD.BankTransDetailID, TKD.GBankTransID, TKD.BankTransDate, TKD.GAccID, TKD.[Description], TKD.GSubDetailID, TKD.GSubDetailID5," + "\r" + "\n" + "    TKD.GSubDetailID6, TKD.Debit, TKD.Credit, Cdi.AccCode, Cdi.AccName, SDtl4.SubDetailName, SDtl4.SubDetailCode, SDtl5.SubDetailName AS SubDetailName5," + "\r" + "\n" + "    SDtl5.SubDetailCode AS SubDetailCode5, SDtl6.SubDetailName AS SubDetailName6, SDtl6.SubDetailCode AS SubDetailCode6, TKD.ArticleTypeCode" + "\r" + "\n" + "FROM  dbo.BankTransDetail AS TKD LEFT OUTER JOIN" + "\r" + "\n" + "    dbo.tblCoding AS Cdi ON TKD.GAccID = Cdi.GAccID LEFT OUTER JOIN" + "\r" + "\n" + "    dbo.tblSubDetailGroup AS SDtl4 ON TKD.GSubDetailID = SDtl4.GSubDetailID LEFT OUTER JOIN" + "\r" + "\n" + "    dbo.tblSubDetailGroup AS SDtl5 ON TKD.GSubDetailID5 = SDtl5.GSubDetailID LEFT OUTER JOIN" + "\r" + "\n" + "    dbo.tblSubDetailGroup AS SDtl6 ON TKD.GSubDetailID6 = SDtl6.GSubDetailID";

			ExecuteCommand(sql);
			// Placeholder body, replaced in full by the ALTER PROCEDURE that follows.
			sql = "CREATE PROCEDURE [dbo].[usp_BankTransDetailInsert]" + "\r" + "\n" + "AS" + "\r" + "\n" + "SELECT *" + "\r" + "\n" + "FROM  dbo.BankTransDetail";

			ExecuteCommand(sql);
			// @Description is nvarchar(1000) like the column. The new key is generated here and
			// returned as a one-row result, so callers read it with a scalar or reader call rather
			// than from an output parameter.
			sql = "ALTER PROCEDURE [dbo].[usp_BankTransDetailInsert]" + "\r" + "\n" + "(" + "\r" + "\n" + "    @GBankTransID uniqueidentifier," + "\r" + "\n" + "    @BankTransDate nvarchar(10)," + "\r" + "\n" + "    @GAccID uniqueidentifier," + "\r" + "\n" + "    @Description nvarchar(1000)," + "\r" + "\n" + "    @GSubDetailID uniqueidentifier," + "\r" + "\n" + "    @GSubDetailID5 uniqueidentifier," + "\r" + "\n" + "    @GSubDetailID6 uniqueidentifier," + "\r" + "\n" + "    @Debit decimal(18, 0)," + "\r" + "\n" + "    @Credit decimal(18, 0)," + "\r" + "\n" + "    @ArticleTypeCode tinyint" + "\r" + "\n" + ")" + "\r" + "\n" + "AS" + "\r" + "\n" + "SET NOCOUNT ON" + "\r" + "\n" + "Declare @GBankTransDetailID uniqueidentifier" + "\r" + "\n" + "Set @GBankTransDetailID = NEWID()" + "\r" + "\n" + "INSERT INTO [BankTransDetail] (" + "\r" + "\n" + "    [GBankTransDetailID]," + "\r" + "\n" + "    [GBankTransID]," + "\r" + "\n" + "    [BankTransDate]," + "\r" + "\n" + "    [GAccID]," + "\r" + "\n" + "    [Description]," + "\r" + "\n" + "    [GSubDetailID]," + "\r" + "\n" + "    [GSubDetailID5]," + "\r" + "\n" + "    [GSubDetailID6]," + "\r" + "\n" + "    [Debit]," + "\r" + "\n" + "    [Credit]," + "\r" + "\n" + "    [ArticleTypeCode]" + "\r" + "\n" + ") VALUES (" + "\r" + "\n" + "    @GBankTransDetailID," + "\r" + "\n" + "    @GBankTransID," + "\r" + "\n" + "    @BankTransDate," + "\r" + "\n" + "    @GAccID," + "\r" + "\n" + "    @Description," + "\r" + "\n" + "    @GSubDetailID," + "\r" + "\n" + "    @GSubDetailID5," + "\r" + "\n" + "    @GSubDetailID6," + "\r" + "\n" + "    @Debit," + "\r" + "\n" + "    @Credit," + "\r" + "\n" + "    @ArticleTypeCode" + "\r" + "\n" + ")" + "\r" + "\n" + "SELECT @GBankTransDetailID AS GBankTransDetailID";

			// The insert omits BankTransDetailID, which the identity column fills in.
			ExecuteCommand(sql);
		}
		/// <summary>
		/// The Id column defaults to NEWID() and date to GETDATE(). The insert procedure sets
		/// neither date nor status, so a new row gets the current server time in date and NULL in
		/// status.
		/// </summary>
		private void SitakService()
		{
			string sql = "CREATE TABLE [dbo].[SitakService]" + "\r" + "\n" + "(" + "\r" + "\n" + "	[Id] [uniqueidentifier] ROWGUIDCOL DEFAULT (NEWID()) NOT NULL," + "\r" + "\n" + "	[customernum] [nvarchar](50) NULL," + "\r" + "\n" + "	[ext] [nvarchar](50) NULL," + "\r" + "\n" + "	[kind] [nvarchar](50) NULL," + "\r" + "\n" + "	[uid] [nvarchar](50) NULL," + "\r" + "\n" + "	[line] [nvarchar](50) NULL," + "\r" + "\n" + "	[date] [datetime] DEFAULT (GETDATE()) NULL," + "\r" + "\n" + "	[status] [int] NULL" + "\r" + "\n" + ")";
			ExecuteCommand(sql);

			// Generates the Id before inserting and returns it as a one-row result, the same
			// pattern used for BankTransDetail.
			sql = "CREATE PROCEDURE [dbo].[usp_SitakServiceInsert] (" + "\r" + "\n" + "	@customernum nvarchar(50)," + "\r" + "\n" + "	@ext nvarchar(50)," + "\r" + "\n" + "	@kind nvarchar(50)," + "\r" + "\n" + "	@uid nvarchar(50)," + "\r" + "\n" + "	@line nvarchar(50)" + "\r" + "\n" + ")" + "\r" + "\n" + "AS" + "\r" + "\n" + "SET NOCOUNT ON" + "\r" + "\n" + "DECLARE @Id uniqueidentifier" + "\r" + "\n" + "SET @Id = NEWID()" + "\r" + "\n" + "INSERT INTO [SitakService] (" + "\r" + "\n" + "	[Id]," + "\r" + "\n" + "	[customernum]," + "\r" + "\n" + "	[ext]," + "\r" + "\n" + "	[kind]," + "\r" + "\n" + "	[uid]," + "\r" + "\n" + "	[line]" + "\r" + "\n" + ") VALUES (" + "\r" + "\n" + "	@Id," + "\r" + "\n" + "	@customernum," + "\r" + "\n" + "	@ext," + "\r" + "\n" + "	@kind," + "\r" + "\n" + "	@uid," + "\r" + "\n" + "	@line" + "\r" + "\n" + ")" + "\r" + "\n" + "SELECT @Id AS Id";
			ExecuteCommand(sql);

			// Returns rows whose Id equals @Id. An unknown Id yields an empty result set.
			sql = "CREATE PROCEDURE [dbo].[usp_SitakServiceSelect] (" + "\r" + "\n" + "	@Id uniqueidentifier" + "\r" + "\n" + ")" + "\r" + "\n" + "AS" + "\r" + "\n" + "SET NOCOUNT ON" + "\r" + "\n" + "SELECT" + "\r" + "\n" + "	[Id]," + "\r" + "\n" + "	[customernum]," + "\r" + "\n" + "	[ext]," + "\r" + "\n" + "	[kind]," + "\r" + "\n" + "	[uid]," + "\r" + "\n" + "	[line]," + "\r" + "\n" + "	[date]," + "\r" + "\n" + "	[status]" + "\r" + "\n" + "FROM" + "\r" + "\n" + "	[SitakService]" + "\r" + "\n" + "WHERE" + "\r" + "\n" + "	[Id] = @Id";
			ExecuteCommand(sql);

			sql = "CREATE PROCEDURE [dbo].[usp_SitakServiceSelectAll] AS" + "\r" + "\n" + "SET NOCOUNT ON" + "\r" + "\n" + "SELECT * FROM [SitakService]";
			ExecuteCommand(sql);

			// Overwrites every column except Id, including date and status. A caller that wants to
			// keep a value must pass the current one, because passing NULL clears it. An unmatched
			// @Id changes no rows.
			sql = "CREATE PROCEDURE [dbo].[usp_SitakServiceUpdate] (" + "\r" + "\n" + "	@Id uniqueidentifier," + "\r" + "\n" + "	@customernum nvarchar(50)," + "\r" + "\n" + "	@ext nvarchar(50)," + "\r" + "\n" + "	@kind nvarchar(50)," + "\r" + "\n" + "	@uid nvarchar(50)," + "\r" + "\n" + "	@line nvarchar(50)," + "\r" + "\n" + "	@date datetime," + "\r" + "\n" + "	@status int" + "\r" + "\n" + ")" + "\r" + "\n" + "AS" + "\r" + "\n" + "SET NOCOUNT ON" + "\r" + "\n" + "UPDATE" + "\r" + "\n" + "	[SitakService]" + "\r" + "\n" + "SET" + "\r" + "\n" + "	[customernum] = @customernum," + "\r" + "\n" + "	[ext] = @ext," + "\r" + "\n" + "	[kind] = @kind," + "\r" + "\n" + "	[uid] = @uid," + "\r" + "\n" + "	[line] = @line," + "\r" + "\n" + "	[date] = @date," + "\r" + "\n" + "	[status] = @status" + "\r" + "\n" + "WHERE" + "\r" + "\n" + "	[Id] = @Id";
			ExecuteCommand(sql);

			// Removes rows matching @Id. An unmatched value deletes nothing and raises no error.
			sql = "CREATE PROCEDURE [dbo].[usp_SitakServiceDelete] (" + "\r" + "\n" + "	@Id uniqueidentifier" + "\r" + "\n" + ")" + "\r" + "\n" + "AS" + "\r" + "\n" + "SET NOCOUNT ON" + "\r" + "\n" + "DELETE FROM" + "\r" + "\n" + "	[SitakService]" + "\r" + "\n" + "WHERE" + "\r" + "\n" + "	[Id] = @Id";
			ExecuteCommand(sql);
		}
	}
}
