/*
 * Builds the BitSetting settings table and its four stored procedures by sending a fixed series of
 * SQL Server statements, one at a time, through ExecuteCommand. The table is created first with
 * its key and account-link columns. It is then widened by ALTER TABLE statements, so the later
 * procedure bodies can name every column. Each procedure is first created as a minimal stub and
 * later replaced with ALTER PROCEDURE, which needs an existing procedure to target. The finished
 * procedures insert a row with a server-made key, read rows with account and sub-detail names
 * joined in, and overwrite every column of one row.
 */
using System.Data.SqlClient;
using Dorsanex.CommonLibrary;
using Dorsanex.Core;

namespace Dorsanex.Data
{
	public partial class FixTables
	{
		
		/// <summary>
		/// Runs the statements strictly in sequence with no branching in C#. Apart from the IF
		/// OBJECT_ID guard inside one SQL string, no statement checks whether its table, column or
		/// procedure already exists, so a repeat run depends on how ExecuteCommand handles a
		/// failing statement.
		/// </summary>
		private void BitSetting()
		{
			// create BitSetting table
			string SQL = "CREATE TABLE [dbo].[BitSetting](\r\n	[BitSettingId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n	[CashGAccID] [uniqueidentifier] NULL,\r\n	[CashGAccDarID] [uniqueidentifier] NULL,\r\n	[CashGAccVakhId] [uniqueidentifier] NULL,\r\n	[BankGAccID] [uniqueidentifier] NULL,\r\n	[BankGBankID] [uniqueidentifier] NULL,\r\n	[BankGDarjID] [uniqueidentifier] NULL,\r\n	[InvGAccID] [uniqueidentifier] NULL,\r\n	[InvGKasrAccID] [uniqueidentifier] NULL,\r\n	[InvGroupID] [uniqueidentifier] NULL,\r\n	[TankhahGAccID] [uniqueidentifier] NULL,\r\n	[DaryaftGAccID] [uniqueidentifier] NULL,\r\n	[PardakhtGAccID] [uniqueidentifier] NULL,\r\n CONSTRAINT [PK_BitSetting] PRIMARY KEY CLUSTERED \r\n(\r\n	[BitSettingId] ASC\r\n)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
			// The key is a ROWGUIDCOL uniqueidentifier under a clustered primary key, while every
			// other column here is nullable, so a settings row can exist before any account or
			// group is linked.
			ExecuteCommand(SQL);
			
			// Set Default Value
			SQL = "ALTER TABLE [dbo].[BitSetting] ADD  CONSTRAINT [DF_BitSetting_BitSettingId]  DEFAULT (newid()) FOR [BitSettingId]";
			// The default lets an INSERT that omits BitSettingId still get a key from newid();
			// usp_BitSettingInsert does not rely on it, since it makes its own key.
			ExecuteCommand(SQL);
			
			// Create SaveFactorWithoutClub field
			SQL = "ALTER TABLE dbo.BitSetting ADD SaveFactorWithoutClub int NOT NULL CONSTRAINT DF_BitSetting_SaveFactorWithoutClub DEFAULT 0";
			// Added as NOT NULL with a named default, so SQL Server fills that default into any
			// rows already present and the ALTER succeeds even on a non-empty table; the following
			// column additions use the same pattern.
			ExecuteCommand(SQL);
			
			// Create SaveCustomerWithoutClub field
			SQL = "ALTER TABLE dbo.BitSetting ADD SaveCustomerWithoutClub int NOT NULL CONSTRAINT DF_BitSetting_SaveCustomerWithoutClub DEFAULT 0";
			// Defaults to 0 like SaveFactorWithoutClub; the insert and update procedures always
			// pass an explicit value, so the default only matters for rows written some other way.
			ExecuteCommand(SQL);
			
			// Create SaveFactorOnly field
			SQL = "ALTER TABLE dbo.BitSetting ADD SaveFactorOnly int NOT NULL CONSTRAINT DF_BitSetting_SaveFactorOnly DEFAULT 1";
			// Unlike the two preceding flags, this one defaults to 1.
			ExecuteCommand(SQL);
			
			// Create SubDetail4
			SQL = @"ALTER TABLE dbo.BitSetting ADD
	SubDetail4 int NOT NULL CONSTRAINT DF_BitSetting_SubDetail4_1 DEFAULT 0,
	GSubDetailID4 uniqueidentifier NULL,
	SubDetail5 int NOT NULL CONSTRAINT DF_BitSetting_SubDetail5 DEFAULT 0,
	GSubDetailID5 uniqueidentifier NULL";
			// Adds both sub-detail pairs in one statement: each int flag is NOT NULL with default
			// 0, while its GSubDetailID link stays nullable and is later joined to
			// tblSubDetailGroup by the select procedures.
			ExecuteCommand(SQL);
			
			// Create IsOffline
			SQL = "ALTER TABLE dbo.BitSetting ADD IsOffline bit NOT NULL CONSTRAINT DF_BitSetting_IsOffline DEFAULT 0";
			// IsOffline and the next column are bit rather than int, and the procedures declare
			// their matching parameters as bit as well.
			ExecuteCommand(SQL);
			
			// Create IsConnectWinCoin
			SQL = "ALTER TABLE dbo.BitSetting ADD IsConnectWinCoin bit NOT NULL CONSTRAINT DF_BitSetting_IsConnectWinCoin DEFAULT 0";
			// This is the last column added; every column the procedures below reference must
			// exist before they are altered, because SQL Server checks column names against an
			// existing table when a procedure body is compiled.
			ExecuteCommand(SQL);
			
			// Create Ex. BitSetting Insert Store Procedure
			SQL = "CREATE PROCEDURE [dbo].[usp_BitSettingInsert]\r\nAS\r\nSELECT * FROM BitSetting";
			// A placeholder body; the procedure has to exist before the ALTER PROCEDURE further
			// down, which fails against a procedure that is not there.
			ExecuteCommand(SQL);
			
			// Create Ex. BitSettingSelect Store Procedure
			SQL = @"CREATE PROCEDURE [dbo].[usp_BitSettingSelect]
(
	@BitSettingId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM BitSetting";
			// The stub already declares @BitSettingId but ignores it; the real filter on that key
			// arrives with the ALTER further down.
			ExecuteCommand(SQL);
			
			// Create Ex. BitSettingSelectAll Store Procedure
			SQL = "CREATE PROCEDURE [dbo].[usp_BitSettingSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT * FROM BitSetting";
			// Stub for the select-all procedure, whose real body is set by a later ALTER.
			ExecuteCommand(SQL);
			
			// Create Ex. BitSettingInsert Store Procedure
			SQL = "IF OBJECT_ID('dbo.usp_BitSettingInsert', 'P') IS NULL EXEC('CREATE PROCEDURE [dbo].[usp_BitSettingInsert] AS\r\nSET NOCOUNT ON\r\nSELECT * FROM BitSetting')";
			// This creates usp_BitSettingInsert only when the earlier stub is missing. Its body is
			// replaced by the ALTER that follows.
			ExecuteCommand(SQL);
			
			// Create Ex. BitSettingUpdate Store Procedure
			SQL = "CREATE PROCEDURE [dbo].[usp_BitSettingUpdate] AS\r\nSET NOCOUNT ON\r\nSELECT * FROM BitSetting";
			// Update stub with no parameters; its full parameter list and UPDATE body come from
			// the later ALTER.
			ExecuteCommand(SQL);
			
			// Alter Ex. BitSettingInsert Store Procedure
			SQL = @"ALTER PROCEDURE [dbo].[usp_BitSettingInsert]
(
	@CashGAccID uniqueidentifier,
	@CashGAccDarID uniqueidentifier,
	@CashGAccVakhId uniqueidentifier,
	@BankGAccID uniqueidentifier,
	@BankGBankID uniqueidentifier,
	@BankGDarjID uniqueidentifier,
	@InvGAccID uniqueidentifier,
	@InvGKasrAccID uniqueidentifier,
	@InvGroupID uniqueidentifier,
	@TankhahGAccID uniqueidentifier,
	@DaryaftGAccID uniqueidentifier,
	@PardakhtGAccID uniqueidentifier,
	@SubDetail4 int,
	@GSubDetailID4 uniqueidentifier,
	@SubDetail5 int,
	@GSubDetailID5 uniqueidentifier,
	@SaveFactorWithoutClub int,
	@SaveCustomerWithoutClub int,
	@SaveFactorOnly int,
	@IsOffline bit,
	@IsConnectWinCoin bit
)
AS
SET NOCOUNT ON
DECLARE @BitSettingId uniqueidentifier
SET @BitSettingId = NEWID()
INSERT INTO [BitSetting] (
	[BitSettingId],
	[CashGAccID],
	[CashGAccDarID],
	[CashGAccVakhId],
	[BankGAccID],
	[BankGBankID],
	[BankGDarjID],
	[InvGAccID],
	[InvGKasrAccID],
	[InvGroupID],
	[TankhahGAccID],
	[DaryaftGAccID],
	[PardakhtGAccID],
	[SubDetail4],
	[GSubDetailID4],
	[SubDetail5],
	[GSubDetailID5],
	[SaveFactorWithoutClub],
	[SaveCustomerWithoutClub],
	[SaveFactorOnly],
	[IsOffline],
	[IsConnectWinCoin]
) VALUES (
	@BitSettingId,
	@CashGAccID,
	@CashGAccDarID,
	@CashGAccVakhId,
	@BankGAccID,
	@BankGBankID,
	@BankGDarjID,
	@InvGAccID,
	@InvGKasrAccID,
	@InvGroupID,
	@TankhahGAccID,
	@DaryaftGAccID,
	@PardakhtGAccID,
	@SubDetail4,
	@GSubDetailID4,
	@SubDetail5,
	@GSubDetailID5,
	@SaveFactorWithoutClub,
	@SaveCustomerWithoutClub,
	@SaveFactorOnly,
	@IsOffline,
	@IsConnectWinCoin
)
SELECT @BitSettingId AS BitSettingId";
			// The new key comes from NEWID() inside the procedure, not from the column default,
			// and is returned as a one-row result set named BitSettingId, so a caller must read
			// that result to learn the key. No parameter has a default value, so every one must be
			// supplied, with DBNull for an unset link; the int and bit flags are NOT NULL, so
			// passing NULL for any of them makes the insert fail.
			ExecuteCommand(SQL);
			
			// Alter Ex. BitSettingSelect Store Procedure
			SQL = @"ALTER PROCEDURE [dbo].[usp_BitSettingSelect]
(
	@BitSettingId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT     BS.BitSettingId, BS.CashGAccID, BS.CashGAccDarID, BS.CashGAccVakhId, BS.BankGAccID, BS.BankGBankID, BS.BankGDarjID, BS.InvGAccID, BS.InvGKasrAccID,
                      BS.InvGroupID, BS.TankhahGAccID, IG.InvGroupName, CashAccDar.AccCode AS CashAccDarCode, CashAccDar.AccName AS CashAccDarName,
                      InvAcc.AccCode AS InvAccCode, InvAcc.AccName AS InvAccName, CashAcc.AccCode AS CashAccCode, CashAcc.AccName AS CashAccName,
                      TankhahAcc.AccCode AS TankhahAccCode, TankhahAcc.AccName AS TankhahAccName, BankAcc.AccCode AS BankAccCode, BankAcc.AccName AS BankAccName,
                      CashAccVakh.AccCode AS CashAccVakhCode, CashAccVakh.AccName AS CashAccVakhName, BankBank.AccCode AS BankBankCode,
                      BankBank.AccName AS BankBankName, BankDarj.AccCode AS BankDarjCode, BankDarj.AccName AS BankDarjName, InvKasrAcc.AccCode AS InvKasrAccCode,
                      InvKasrAcc.AccName AS InvKasrAccName, BS.DaryaftGAccID, BS.PardakhtGAccID, PardakhtAcc.AccCode AS PardakhtAccCode,
                      PardakhtAcc.AccName AS PardakhtAccName, DaryaftAcc.AccCode AS DaryaftAccCode, DaryaftAcc.AccName AS DaryaftAccName, BS.SubDetail4, BS.SubDetail5,
                      BS.GSubDetailID4, dbo.tblSubDetailGroup.SubDetailCode AS SubDetailCode4, dbo.tblSubDetailGroup.SubDetailName AS SubDetailName4, BS.GSubDetailID5,
                      tblSubDetailGroup_1.SubDetailCode AS SubDetailCode5, tblSubDetailGroup_1.SubDetailName AS SubDetailName5, SaveFactorWithoutClub, SaveCustomerWithoutClub,
                      SaveFactorOnly, BS.IsOffline, BS.IsConnectWinCoin
FROM         dbo.tblCoding AS PardakhtAcc RIGHT OUTER JOIN
                      dbo.BitSetting AS BS LEFT OUTER JOIN
                      dbo.tblSubDetailGroup AS tblSubDetailGroup_1 ON BS.GSubDetailID5 = tblSubDetailGroup_1.GSubDetailID LEFT OUTER JOIN
                      dbo.tblSubDetailGroup ON BS.GSubDetailID4 = dbo.tblSubDetailGroup.GSubDetailID LEFT OUTER JOIN
                      dbo.tblCoding AS CashAcc ON BS.CashGAccID = CashAcc.GAccID LEFT OUTER JOIN
                      dbo.InvGroup AS IG ON BS.InvGroupID = IG.GInvGroupID LEFT OUTER JOIN
                      dbo.tblCoding AS CashAccDar ON BS.CashGAccDarID = CashAccDar.GAccID LEFT OUTER JOIN
                      dbo.tblCoding AS CashAccVakh ON BS.CashGAccVakhId = CashAccVakh.GAccID LEFT OUTER JOIN
                      dbo.tblCoding AS TankhahAcc ON BS.TankhahGAccID = TankhahAcc.GAccID LEFT OUTER JOIN
                      dbo.tblCoding AS BankBank ON BS.BankGBankID = BankBank.GAccID LEFT OUTER JOIN
                      dbo.tblCoding AS InvAcc ON BS.InvGAccID = InvAcc.GAccID LEFT OUTER JOIN
                      dbo.tblCoding AS BankAcc ON BS.BankGAccID = BankAcc.GAccID LEFT OUTER JOIN
                      dbo.tblCoding AS BankDarj ON BS.BankGDarjID = BankDarj.GAccID LEFT OUTER JOIN
                      dbo.tblCoding AS InvKasrAcc ON BS.InvGKasrAccID = InvKasrAcc.GAccID LEFT OUTER JOIN
                      dbo.tblCoding AS DaryaftAcc ON BS.DaryaftGAccID = DaryaftAcc.GAccID ON PardakhtAcc.GAccID = BS.PardakhtGAccID
WHERE     (BS.BitSettingId = @BitSettingId)";
			// Every lookup is an outer join, so the settings row is returned even when a link is
			// NULL or points to no row; for example, with CashGAccID NULL the row comes back with
			// CashAccCode and CashAccName as NULL. The leading RIGHT OUTER JOIN of PardakhtAcc
			// wraps the whole nested join, with its ON clause at the very end, so it too keeps
			// every BitSetting row. tblCoding is joined once per account column under its own
			// alias, and tblSubDetailGroup twice, for slots 4 and 5. A lookup key matching several
			// rows would repeat the settings row.
			ExecuteCommand(SQL);
			
			// Alter Ex. BitSettingSelectAll Store Procedure
			SQL = @"ALTER PROCEDURE [dbo].[usp_BitSettingSelectAll] AS
SET NOCOUNT ON
SELECT     BS.BitSettingId, BS.CashGAccID, BS.CashGAccDarID, BS.CashGAccVakhId, BS.BankGAccID, BS.BankGBankID, BS.BankGDarjID, BS.InvGAccID, BS.InvGKasrAccID,
                      BS.InvGroupID, BS.TankhahGAccID, IG.InvGroupName, CashAccDar.AccCode AS CashAccDarCode, CashAccDar.AccName AS CashAccDarName,
                      InvAcc.AccCode AS InvAccCode, InvAcc.AccName AS InvAccName, CashAcc.AccCode AS CashAccCode, CashAcc.AccName AS CashAccName,
                      TankhahAcc.AccCode AS TankhahAccCode, TankhahAcc.AccName AS TankhahAccName, BankAcc.AccCode AS BankAccCode, BankAcc.AccName AS BankAccName,
                      CashAccVakh.AccCode AS CashAccVakhCode, CashAccVakh.AccName AS CashAccVakhName, BankBank.AccCode AS BankBankCode,
                      BankBank.AccName AS BankBankName, BankDarj.AccCode AS BankDarjCode, BankDarj.AccName AS BankDarjName, InvKasrAcc.AccCode AS InvKasrAccCode,
                      InvKasrAcc.AccName AS InvKasrAccName, BS.DaryaftGAccID, BS.PardakhtGAccID, PardakhtAcc.AccCode AS PardakhtAccCode,
                      PardakhtAcc.AccName AS PardakhtAccName, DaryaftAcc.AccCode AS DaryaftAccCode, DaryaftAcc.AccName AS DaryaftAccName, BS.SubDetail4, BS.SubDetail5,
                      BS.GSubDetailID4, dbo.tblSubDetailGroup.SubDetailCode AS SubDetailCode4, dbo.tblSubDetailGroup.SubDetailName AS SubDetailName4, BS.GSubDetailID5,
                      tblSubDetailGroup_1.SubDetailCode AS SubDetailCode5, tblSubDetailGroup_1.SubDetailName AS SubDetailName5, SaveFactorWithoutClub, SaveCustomerWithoutClub,
                      SaveFactorOnly, BS.IsOffline, BS.IsConnectWinCoin
FROM         dbo.tblCoding AS PardakhtAcc RIGHT OUTER JOIN
                      dbo.BitSetting AS BS LEFT OUTER JOIN
                      dbo.tblSubDetailGroup AS tblSubDetailGroup_1 ON BS.GSubDetailID5 = tblSubDetailGroup_1.GSubDetailID LEFT OUTER JOIN
                      dbo.tblSubDetailGroup ON BS.GSubDetailID4 = dbo.tblSubDetailGroup.GSubDetailID LEFT OUTER JOIN
                      dbo.tblCoding AS CashAcc ON BS.CashGAccID = CashAcc.GAccID LEFT OUTER JOIN
                      dbo.InvGroup AS IG ON BS.InvGroupID = IG.GInvGroupID LEFT OUTER JOIN
                      dbo.tblCoding AS CashAccDar ON BS.CashGAccDarID = CashAccDar.GAccID LEFT OUTER JOIN
                      dbo.tblCoding AS CashAccVakh ON BS.CashGAccVakhId = CashAccVakh.GAccID LEFT OUTER JOIN
                      dbo.tblCoding AS TankhahAcc ON BS.TankhahGAccID = TankhahAcc.GAccID LEFT OUTER JOIN
                      dbo.tblCoding AS BankBank ON BS.BankGBankID = BankBank.GAccID LEFT OUTER JOIN
                      dbo.tblCoding AS InvAcc ON BS.InvGAccID = InvAcc.GAccID LEFT OUTER JOIN
                      dbo.tblCoding AS BankAcc ON BS.BankGAccID = BankAcc.GAccID LEFT OUTER JOIN
                      dbo.tblCoding AS BankDarj ON BS.BankGDarjID = BankDarj.GAccID LEFT OUTER JOIN
                      dbo.tblCoding AS InvKasrAcc ON BS.InvGKasrAccID = InvKasrAcc.GAccID LEFT OUTER JOIN
                      dbo.tblCoding AS DaryaftAcc ON BS.DaryaftGAccID = DaryaftAcc.GAccID ON PardakhtAcc.GAccID = BS.PardakhtGAccID";
			// Same column list and joins as usp_BitSettingSelect but with no WHERE clause, so it
			// returns every BitSetting row; to keep the two result shapes the same, a change to
			// one body must be copied to the other.
			ExecuteCommand(SQL);
			
			// Alter Ex. BitSettingUpdate Store Procedure
			SQL = @"ALTER PROCEDURE [dbo].[usp_BitSettingUpdate]
(
	@BitSettingId uniqueidentifier,
	@CashGAccID uniqueidentifier,
	@CashGAccDarID uniqueidentifier,
	@CashGAccVakhId uniqueidentifier,
	@BankGAccID uniqueidentifier,
	@BankGBankID uniqueidentifier,
	@BankGDarjID uniqueidentifier,
	@InvGAccID uniqueidentifier,
	@InvGKasrAccID uniqueidentifier,
	@InvGroupID uniqueidentifier,
	@TankhahGAccID uniqueidentifier,
	@DaryaftGAccID uniqueidentifier,
	@PardakhtGAccID uniqueidentifier,
	@SubDetail4 int,
	@GSubDetailID4 uniqueidentifier,
	@SubDetail5 int,
	@GSubDetailID5 uniqueidentifier,
	@SaveFactorWithoutClub int,
	@SaveCustomerWithoutClub int,
	@SaveFactorOnly int,
	@IsOffline bit,
	@IsConnectWinCoin bit
)
AS
SET NOCOUNT ON
UPDATE
	[BitSetting]
SET
	[CashGAccID] = @CashGAccID,
	[CashGAccDarID] = @CashGAccDarID,
	[CashGAccVakhId] = @CashGAccVakhId,
	[BankGAccID] = @BankGAccID,
	[BankGBankID] = @BankGBankID,
	[BankGDarjID] = @BankGDarjID,
	[InvGAccID] = @InvGAccID,
	[InvGKasrAccID] = @InvGKasrAccID,
	[InvGroupID] = @InvGroupID,
	[TankhahGAccID] = @TankhahGAccID,
	[DaryaftGAccID] = @DaryaftGAccID,
	[PardakhtGAccID] = @PardakhtGAccID,
	[SubDetail4] = @SubDetail4,
	[GSubDetailID4] = @GSubDetailID4,
	[SubDetail5] = @SubDetail5,
	[GSubDetailID5] = @GSubDetailID5,
	[SaveFactorWithoutClub] = @SaveFactorWithoutClub,
	[SaveCustomerWithoutClub] = @SaveCustomerWithoutClub,
	[SaveFactorOnly] = @SaveFactorOnly,
	[IsOffline] = @IsOffline,
	[IsConnectWinCoin] = @IsConnectWinCoin
WHERE
	[BitSettingId] = @BitSettingId";
			// Every column is overwritten, so a caller changing one setting must still pass the
			// current values of all the others; a NULL clears a link, while a NULL flag violates
			// NOT NULL and fails the update. If no row has the given BitSettingId, nothing changes
			// and no error is raised, and SET NOCOUNT ON keeps the affected-row count from being
			// reported to the client.
			ExecuteCommand(SQL);

		}
	}
}
