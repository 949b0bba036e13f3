/*
 * Creates the BitSetting table and its four stored procedures by sending a fixed sequence of T-SQL
 * statements, one per ExecuteCommand call, from the private BitSetting method of the partial
 * FixTables class. The sequence runs in three phases. First it creates the table with its primary
 * key. Then it adds the remaining columns with ALTER TABLE. Finally it creates placeholder
 * procedures and replaces their bodies with ALTER PROCEDURE. Each step depends on the earlier
 * ones, because the constraints and procedure bodies name the table and the columns added before
 * them. The only state shared between steps is strCommandText, which is reused for every
 * statement.
 */
#region using

using System.Data.SqlClient;
using Dorsanex.Core;

#endregion

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region BitSetting

        /// <summary>
        /// The first statement is a plain CREATE TABLE with no existence check, so this expects a
        /// database where BitSetting does not exist yet. Nothing here catches errors, so the effect
        /// of a failing statement on the steps after it rests with ExecuteCommand.
        /// </summary>
        private void BitSetting()
        {
            // The key is a ROWGUIDCOL uniqueidentifier with a clustered primary key. The twelve
            // nullable uniqueidentifier columns hold ids that the select procedures resolve:
            // InvGroupID against InvGroup and the others against tblCoding. A null id means the
            // link is unset.
            var strCommandText = "CREATE TABLE [dbo].[BitSetting]\r\n" +
                                 "(\r\n    [BitSettingId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n    [CashGAccID] [uniqueidentifier] NULL,\r\n    [CashGAccDarID] [uniqueidentifier] NULL,\r\n    [CashGAccVakhId] [uniqueidentifier] NULL,\r\n    [BankGAccID] [uniqueidentifier] NULL,\r\n    [BankGBankID] [uniqueidentifier] NULL,\r\n    [BankGDarjID] [uniqueidentifier] NULL,\r\n    [InvGAccID] [uniqueidentifier] NULL,\r\n    [InvGKasrAccID] [uniqueidentifier] NULL,\r\n    [InvGroupID] [uniqueidentifier] NULL,\r\n    [TankhahGAccID] [uniqueidentifier] NULL,\r\n    [DaryaftGAccID] [uniqueidentifier] NULL,\r\n    [PardakhtGAccID] [uniqueidentifier] NULL,\r\n    CONSTRAINT [PK_BitSetting] PRIMARY KEY CLUSTERED\r\n" +
                                 "(\r\n    [BitSettingId] ASC\r\n)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(strCommandText);
            // The NEWID default is added as its own statement after the table exists. It gives a
            // key to any row inserted without an explicit BitSettingId. usp_BitSettingInsert
            // always supplies its own id, so the default only matters for other inserts.
            strCommandText =
                "ALTER TABLE [dbo].[BitSetting] ADD  CONSTRAINT [DF_BitSetting_BitSettingId]  DEFAULT (newid()) FOR [BitSettingId]";
            ExecuteCommand(strCommandText);
            // Adding a NOT NULL column requires a DEFAULT on a table that already has rows,
            // because SQL Server fills existing rows with that default. The table was just
            // created, but every flag column below follows the same NOT NULL plus DEFAULT pattern.
            strCommandText =
                "ALTER TABLE dbo.BitSetting ADD SaveFactorWithoutClub int NOT NULL CONSTRAINT DF_BitSetting_SaveFactorWithoutClub DEFAULT 0";
            ExecuteCommand(strCommandText);
            strCommandText =
                "ALTER TABLE dbo.BitSetting ADD SaveCustomerWithoutClub int NOT NULL CONSTRAINT DF_BitSetting_SaveCustomerWithoutClub DEFAULT 0";
            ExecuteCommand(strCommandText);
            // SaveFactorOnly defaults to 1, while the two flags before it default to 0. A row
            // created without these values therefore starts with only this flag set.
            strCommandText =
                "ALTER TABLE dbo.BitSetting ADD SaveFactorOnly int NOT NULL CONSTRAINT DF_BitSetting_SaveFactorOnly DEFAULT 1";
            ExecuteCommand(strCommandText);
            // This adds four columns in one statement, an int plus a nullable group id for slot 4
            // and for slot 5. The select procedures resolve GSubDetailID4 and GSubDetailID5
            // against tblSubDetailGroup.
            strCommandText =
                "ALTER TABLE dbo.BitSetting ADD\r\n\tSubDetail4 int NOT NULL CONSTRAINT DF_BitSetting_SubDetail4_1 DEFAULT 0,\r\n\tGSubDetailID4 uniqueidentifier NULL,\r\n\tSubDetail5 int NOT NULL CONSTRAINT DF_BitSetting_SubDetail5 DEFAULT 0,\r\n\tGSubDetailID5 uniqueidentifier NULL";
            ExecuteCommand(strCommandText);
            // Both bit flags start at 0 for rows created without explicit values.
            strCommandText =
                "ALTER TABLE dbo.BitSetting ADD IsOffline bit NOT NULL CONSTRAINT DF_BitSetting_IsOffline DEFAULT 0";
            ExecuteCommand(strCommandText);
            strCommandText =
                "ALTER TABLE dbo.BitSetting ADD IsConnectWinCoin bit NOT NULL CONSTRAINT DF_BitSetting_IsConnectWinCoin DEFAULT 0";
            ExecuteCommand(strCommandText);
            // The procedures declare matching nvarchar(200) parameters for APIAddress and APIKey.
            // Widening either column therefore means changing the insert and update parameter
            // lists as well.
            strCommandText = "ALTER TABLE dbo.BitSetting ADD APIAddress nvarchar(200) NULL";
            ExecuteCommand(strCommandText);
            strCommandText = "ALTER TABLE dbo.BitSetting ADD APIKey nvarchar(200) NULL";
            ExecuteCommand(strCommandText);
            // CREATE PROCEDURE must be the only statement in its batch, which is one reason each
            // statement goes through its own ExecuteCommand call. These bodies are placeholders.
            // The ALTER PROCEDURE statements further down replace each whole definition, including
            // the parameter list.
            strCommandText = "CREATE PROCEDURE [dbo].[usp_BitSettingInsert]\r\nAS\r\nSELECT * FROM BitSetting";
            ExecuteCommand(strCommandText);
            // The parameter on this placeholder has no lasting effect, because the later ALTER
            // redefines the parameters along with the body.
            strCommandText = "CREATE PROCEDURE [dbo].[usp_BitSettingSelect]\r\n" +
                             "(\r\n    @BitSettingId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT * FROM BitSetting";
            ExecuteCommand(strCommandText);
            strCommandText = "CREATE PROCEDURE [dbo].[usp_BitSettingSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT * FROM BitSetting";
            ExecuteCommand(strCommandText);
            strCommandText = "IF OBJECT_ID('dbo.usp_BitSettingInsert', 'P') IS NULL EXEC('CREATE PROCEDURE [dbo].[usp_BitSettingInsert] AS\r\nSET NOCOUNT ON\r\nSELECT * FROM BitSetting')";
            ExecuteCommand(strCommandText);
            strCommandText = "CREATE PROCEDURE [dbo].[usp_BitSettingUpdate] AS\r\nSET NOCOUNT ON\r\nSELECT * FROM BitSetting";
            ExecuteCommand(strCommandText);
            // The procedure generates the new key with NEWID and returns it as a one-row result
            // with a single column named BitSettingId. Every parameter is required because none
            // has a default. Every column is listed explicitly, so column defaults never apply:
            // passing NULL for SubDetail4, SubDetail5, the three Save flags, IsOffline or
            // IsConnectWinCoin breaks their NOT NULL rule and the insert fails. Nothing here stops
            // a second BitSetting row from being added.
            strCommandText = "ALTER PROCEDURE [dbo].[usp_BitSettingInsert]\r\n" +
                             "(\r\n    @CashGAccID uniqueidentifier,\r\n    @CashGAccDarID uniqueidentifier,\r\n    @CashGAccVakhId uniqueidentifier,\r\n    @BankGAccID uniqueidentifier,\r\n    @BankGBankID uniqueidentifier,\r\n    @BankGDarjID uniqueidentifier,\r\n    @InvGAccID uniqueidentifier,\r\n    @InvGKasrAccID uniqueidentifier,\r\n    @InvGroupID uniqueidentifier,\r\n    @TankhahGAccID uniqueidentifier,\r\n    @DaryaftGAccID uniqueidentifier,\r\n    @PardakhtGAccID uniqueidentifier,\r\n    @SubDetail4 int,\r\n    @GSubDetailID4 uniqueidentifier,\r\n    @SubDetail5 int,\r\n    @GSubDetailID5 uniqueidentifier,\r\n    @SaveFactorWithoutClub int,\r\n    @SaveCustomerWithoutClub int,\r\n    @SaveFactorOnly int,\r\n    @IsOffline bit,\r\n    @IsConnectWinCoin bit,\r\n    @APIAddress nvarchar(200),\r\n    @APIKey nvarchar(200)\r\n)\r\nAS\r\n" +
                             "SET NOCOUNT ON\r\nDECLARE @BitSettingId uniqueidentifier\r\nSET @BitSettingId = NEWID()\r\nINSERT INTO [BitSetting] (\r\n    [BitSettingId],\r\n    [CashGAccID],\r\n    [CashGAccDarID],\r\n    [CashGAccVakhId],\r\n    [BankGAccID],\r\n    [BankGBankID],\r\n    [BankGDarjID],\r\n    [InvGAccID],\r\n    [InvGKasrAccID],\r\n    [InvGroupID],\r\n    [TankhahGAccID],\r\n    [DaryaftGAccID],\r\n    [PardakhtGAccID],\r\n    [SubDetail4],\r\n    [GSubDetailID4],\r\n    [SubDetail5],\r\n    [GSubDetailID5],\r\n    [SaveFactorWithoutClub],\r\n    [SaveCustomerWithoutClub],\r\n    [SaveFactorOnly],\r\n    [IsOffline],\r\n    [IsConnectWinCoin],\r\n    [APIAddress],\r\n    [APIKey]\r\n) VALUES (\r\n    @BitSettingId,\r\n    @CashGAccID,\r\n    @CashGAccDarID,\r\n" +
                             "    @CashGAccVakhId,\r\n    @BankGAccID,\r\n    @BankGBankID,\r\n    @BankGDarjID,\r\n    @InvGAccID,\r\n    @InvGKasrAccID,\r\n    @InvGroupID,\r\n    @TankhahGAccID,\r\n    @DaryaftGAccID,\r\n    @PardakhtGAccID,\r\n    @SubDetail4,\r\n    @GSubDetailID4,\r\n    @SubDetail5,\r\n    @GSubDetailID5,\r\n    @SaveFactorWithoutClub,\r\n    @SaveCustomerWithoutClub,\r\n    @SaveFactorOnly,\r\n    @IsOffline,\r\n    @IsConnectWinCoin,\r\n    @APIAddress,\r\n    @APIKey\r\n)\r\nSELECT @BitSettingId AS BitSettingId";
            // This must follow all the ALTER TABLE column additions. BitSetting already exists, so
            // SQL Server checks the column names in the procedure body when the ALTER runs, and a
            // missing column such as APIKey would make it fail.
            ExecuteCommand(strCommandText);
            // Each tblCoding lookup has its own alias, so every stored account id becomes an
            // AccCode and AccName pair. The leading RIGHT OUTER JOIN closes with the final ON
            // PardakhtAcc.GAccID = BS.PardakhtGAccID, which keeps the BitSetting row even when
            // PardakhtGAccID is null. All the other lookups are LEFT OUTER joins. For example, a
            // row with only CashGAccID set returns CashAccCode and CashAccName plus nulls in every
            // other code and name column. An unknown @BitSettingId returns zero rows.
            strCommandText = "ALTER PROCEDURE [dbo].[usp_BitSettingSelect]\r\n" +
                             "(\r\n    @BitSettingId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\n" +
                             "SELECT BS.BitSettingId, BS.CashGAccID, BS.CashGAccDarID, BS.CashGAccVakhId, BS.BankGAccID, BS.BankGBankID, BS.BankGDarjID, BS.InvGAccID, BS.InvGKasrAccID,\r\n" +
                             "    BS.InvGroupID, BS.TankhahGAccID, IG.InvGroupName, CashAccDar.AccCode AS CashAccDarCode, CashAccDar.AccName AS CashAccDarName,\r\n" +
                             "    InvAcc.AccCode AS InvAccCode, InvAcc.AccName AS InvAccName, CashAcc.AccCode AS CashAccCode, CashAcc.AccName AS CashAccName,\r\n" +
                             "    TankhahAcc.AccCode AS TankhahAccCode, TankhahAcc.AccName AS TankhahAccName, BankAcc.AccCode AS BankAccCode, BankAcc.AccName AS BankAccName,\r\n" +
                             "    CashAccVakh.AccCode AS CashAccVakhCode, CashAccVakh.AccName AS CashAccVakhName, BankBank.AccCode AS BankBankCode,\r\n" +
                             "    BankBank.AccName AS BankBankName, BankDarj.AccCode AS BankDarjCode, BankDarj.AccName AS BankDarjName, InvKasrAcc.AccCode AS InvKasrAccCode,\r\n" +
                             "    InvKasrAcc.AccName AS InvKasrAccName, BS.DaryaftGAccID, BS.PardakhtGAccID, PardakhtAcc.AccCode AS PardakhtAccCode,\r\n" +
                             "    PardakhtAcc.AccName AS PardakhtAccName, DaryaftAcc.AccCode AS DaryaftAccCode, DaryaftAcc.AccName AS DaryaftAccName, BS.SubDetail4, BS.SubDetail5,\r\n" +
                             "    BS.GSubDetailID4, dbo.tblSubDetailGroup.SubDetailCode AS SubDetailCode4, dbo.tblSubDetailGroup.SubDetailName AS SubDetailName4, BS.GSubDetailID5,\r\n" +
                             "    tblSubDetailGroup_1.SubDetailCode AS SubDetailCode5, tblSubDetailGroup_1.SubDetailName AS SubDetailName5, SaveFactorWithoutClub, SaveCustomerWithoutClub,\r\n" +
                             "    SaveFactorOnly, BS.IsOffline, BS.IsConnectWinCoin, BS.APIAddress, BS.APIKey\r\n" +
                             "FROM   dbo.tblCoding AS PardakhtAcc RIGHT OUTER JOIN\r\n" +
                             "    dbo.BitSetting AS BS LEFT OUTER JOIN\r\n" +
                             "    dbo.tblSubDetailGroup AS tblSubDetailGroup_1 ON BS.GSubDetailID5 = tblSubDetailGroup_1.GSubDetailID LEFT OUTER JOIN\r\n" +
                             "    dbo.tblSubDetailGroup ON BS.GSubDetailID4 = dbo.tblSubDetailGroup.GSubDetailID LEFT OUTER JOIN\r\n" +
                             "    dbo.tblCoding AS CashAcc ON BS.CashGAccID = CashAcc.GAccID LEFT OUTER JOIN\r\n" +
                             "    dbo.InvGroup AS IG ON BS.InvGroupID = IG.GInvGroupID LEFT OUTER JOIN\r\n" +
                             "    dbo.tblCoding AS CashAccDar ON BS.CashGAccDarID = CashAccDar.GAccID LEFT OUTER JOIN\r\n" +
                             "    dbo.tblCoding AS CashAccVakh ON BS.CashGAccVakhId = CashAccVakh.GAccID LEFT OUTER JOIN\r\n" +
                             "    dbo.tblCoding AS TankhahAcc ON BS.TankhahGAccID = TankhahAcc.GAccID LEFT OUTER JOIN\r\n" +
                             "    dbo.tblCoding AS BankBank ON BS.BankGBankID = BankBank.GAccID LEFT OUTER JOIN\r\n" +
                             "    dbo.tblCoding AS InvAcc ON BS.InvGAccID = InvAcc.GAccID LEFT OUTER JOIN\r\n" +
                             "    dbo.tblCoding AS BankAcc ON BS.BankGAccID = BankAcc.GAccID LEFT OUTER JOIN\r\n" +
                             "    dbo.tblCoding AS BankDarj ON BS.BankGDarjID = BankDarj.GAccID LEFT OUTER JOIN\r\n" +
                             "    dbo.tblCoding AS InvKasrAcc ON BS.InvGKasrAccID = InvKasrAcc.GAccID LEFT OUTER JOIN\r\n" +
                             "    dbo.tblCoding AS DaryaftAcc ON BS.DaryaftGAccID = DaryaftAcc.GAccID ON PardakhtAcc.GAccID = BS.PardakhtGAccID\r\n" +
                             "WHERE (BS.BitSettingId = @BitSettingId)";
            ExecuteCommand(strCommandText);
            // Apart from the missing WHERE clause, this uses the same column list and joins as
            // usp_BitSettingSelect, so it returns every row in the same shape. A column added to
            // one procedure should be added to the other.
            strCommandText = "ALTER PROCEDURE [dbo].[usp_BitSettingSelectAll] AS\r\nSET NOCOUNT ON\r\n" +
                             "SELECT BS.BitSettingId, BS.CashGAccID, BS.CashGAccDarID, BS.CashGAccVakhId, BS.BankGAccID, BS.BankGBankID, BS.BankGDarjID, BS.InvGAccID, BS.InvGKasrAccID,\r\n" +
                             "    BS.InvGroupID, BS.TankhahGAccID, IG.InvGroupName, CashAccDar.AccCode AS CashAccDarCode, CashAccDar.AccName AS CashAccDarName,\r\n" +
                             "    InvAcc.AccCode AS InvAccCode, InvAcc.AccName AS InvAccName, CashAcc.AccCode AS CashAccCode, CashAcc.AccName AS CashAccName,\r\n" +
                             "    TankhahAcc.AccCode AS TankhahAccCode, TankhahAcc.AccName AS TankhahAccName, BankAcc.AccCode AS BankAccCode, BankAcc.AccName AS BankAccName,\r\n" +
                             "    CashAccVakh.AccCode AS CashAccVakhCode, CashAccVakh.AccName AS CashAccVakhName, BankBank.AccCode AS BankBankCode,\r\n" +
                             "    BankBank.AccName AS BankBankName, BankDarj.AccCode AS BankDarjCode, BankDarj.AccName AS BankDarjName, InvKasrAcc.AccCode AS InvKasrAccCode,\r\n" +
                             "    InvKasrAcc.AccName AS InvKasrAccName, BS.DaryaftGAccID, BS.PardakhtGAccID, PardakhtAcc.AccCode AS PardakhtAccCode,\r\n" +
                             "    PardakhtAcc.AccName AS PardakhtAccName, DaryaftAcc.AccCode AS DaryaftAccCode, DaryaftAcc.AccName AS DaryaftAccName, BS.SubDetail4, BS.SubDetail5,\r\n" +
                             "    BS.GSubDetailID4, dbo.tblSubDetailGroup.SubDetailCode AS SubDetailCode4, dbo.tblSubDetailGroup.SubDetailName AS SubDetailName4, BS.GSubDetailID5,\r\n" +
                             "    tblSubDetailGroup_1.SubDetailCode AS SubDetailCode5, tblSubDetailGroup_1.SubDetailName AS SubDetailName5, SaveFactorWithoutClub, SaveCustomerWithoutClub,\r\n" +
                             "    SaveFactorOnly, BS.IsOffline, BS.IsConnectWinCoin, BS.APIAddress, BS.APIKey\r\n" +
                             "FROM   dbo.tblCoding AS PardakhtAcc RIGHT OUTER JOIN\r\n" +
                             "    dbo.BitSetting AS BS LEFT OUTER JOIN\r\n" +
                             "    dbo.tblSubDetailGroup AS tblSubDetailGroup_1 ON BS.GSubDetailID5 = tblSubDetailGroup_1.GSubDetailID LEFT OUTER JOIN\r\n" +
                             "    dbo.tblSubDetailGroup ON BS.GSubDetailID4 = dbo.tblSubDetailGroup.GSubDetailID LEFT OUTER JOIN\r\n" +
                             "    dbo.tblCoding AS CashAcc ON BS.CashGAccID = CashAcc.GAccID LEFT OUTER JOIN\r\n" +
                             "    dbo.InvGroup AS IG ON BS.InvGroupID = IG.GInvGroupID LEFT OUTER JOIN\r\n" +
                             "    dbo.tblCoding AS CashAccDar ON BS.CashGAccDarID = CashAccDar.GAccID LEFT OUTER JOIN\r\n" +
                             "    dbo.tblCoding AS CashAccVakh ON BS.CashGAccVakhId = CashAccVakh.GAccID LEFT OUTER JOIN\r\n" +
                             "    dbo.tblCoding AS TankhahAcc ON BS.TankhahGAccID = TankhahAcc.GAccID LEFT OUTER JOIN\r\n" +
                             "    dbo.tblCoding AS BankBank ON BS.BankGBankID = BankBank.GAccID LEFT OUTER JOIN\r\n" +
                             "    dbo.tblCoding AS InvAcc ON BS.InvGAccID = InvAcc.GAccID LEFT OUTER JOIN\r\n" +
                             "    dbo.tblCoding AS BankAcc ON BS.BankGAccID = BankAcc.GAccID LEFT OUTER JOIN\r\n" +
                             "    dbo.tblCoding AS BankDarj ON BS.BankGDarjID = BankDarj.GAccID LEFT OUTER JOIN\r\n" +
                             "    dbo.tblCoding AS InvKasrAcc ON BS.InvGKasrAccID = InvKasrAcc.GAccID LEFT OUTER JOIN\r\n" +
                             "    dbo.tblCoding AS DaryaftAcc ON BS.DaryaftGAccID = DaryaftAcc.GAccID ON PardakhtAcc.GAccID = BS.PardakhtGAccID";
            ExecuteCommand(strCommandText);
            // Every column is overwritten, so there is no partial update. To change one setting, a
            // caller must pass the current values of all the others. Otherwise a null clears an
            // account link, or the update fails on a NOT NULL flag column. With SET NOCOUNT ON the
            // affected-row message is suppressed, so an unknown BitSettingId changes nothing and
            // does not report it.
            strCommandText = "ALTER PROCEDURE [dbo].[usp_BitSettingUpdate]\r\n(\r\n    @BitSettingId uniqueidentifier,\r\n" +
                             "    @CashGAccID uniqueidentifier,\r\n    @CashGAccDarID uniqueidentifier,\r\n    @CashGAccVakhId uniqueidentifier,\r\n    @BankGAccID uniqueidentifier,\r\n    @BankGBankID uniqueidentifier,\r\n    @BankGDarjID uniqueidentifier,\r\n    @InvGAccID uniqueidentifier,\r\n    @InvGKasrAccID uniqueidentifier,\r\n    @InvGroupID uniqueidentifier,\r\n    @TankhahGAccID uniqueidentifier,\r\n    @DaryaftGAccID uniqueidentifier,\r\n    @PardakhtGAccID uniqueidentifier,\r\n    @SubDetail4 int,\r\n    @GSubDetailID4 uniqueidentifier,\r\n    @SubDetail5 int,\r\n    @GSubDetailID5 uniqueidentifier,\r\n    @SaveFactorWithoutClub int,\r\n    @SaveCustomerWithoutClub int,\r\n    @SaveFactorOnly int,\r\n    @IsOffline bit,\r\n    @IsConnectWinCoin bit,\r\n    @APIAddress nvarchar(200),\r\n    @APIKey nvarchar(200)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\n" +
                             "UPDATE\r\n    [BitSetting]\r\nSET\r\n    [CashGAccID] = @CashGAccID,\r\n    [CashGAccDarID] = @CashGAccDarID,\r\n    [CashGAccVakhId] = @CashGAccVakhId,\r\n    [BankGAccID] = @BankGAccID,\r\n    [BankGBankID] = @BankGBankID,\r\n    [BankGDarjID] = @BankGDarjID,\r\n    [InvGAccID] = @InvGAccID,\r\n    [InvGKasrAccID] = @InvGKasrAccID,\r\n    [InvGroupID] = @InvGroupID,\r\n    [TankhahGAccID] = @TankhahGAccID,\r\n    [DaryaftGAccID] = @DaryaftGAccID,\r\n    [PardakhtGAccID] = @PardakhtGAccID,\r\n    [SubDetail4] = @SubDetail4,\r\n    [GSubDetailID4] = @GSubDetailID4,\r\n    [SubDetail5] = @SubDetail5,\r\n    [GSubDetailID5] = @GSubDetailID5,\r\n    [SaveFactorWithoutClub] = @SaveFactorWithoutClub,\r\n    [SaveCustomerWithoutClub] = @SaveCustomerWithoutClub,\r\n    [SaveFactorOnly] = @SaveFactorOnly,\r\n    [IsOffline] = @IsOffline,\r\n    [IsConnectWinCoin] = @IsConnectWinCoin,\r\n    [APIAddress] = @APIAddress,\r\n    [APIKey] = @APIKey\r\nWHERE\r\n    [BitSettingId] = @BitSettingId";
            ExecuteCommand(strCommandText);
        }

        #endregion
    }
}
