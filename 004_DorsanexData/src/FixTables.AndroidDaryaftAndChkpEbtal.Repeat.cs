/*
 * Brings a SQL Server schema up to a newer shape by building T-SQL text and passing each statement
 * to ExecuteCommand, one call per step. Create_AndroidDaryaft builds a master table and a cheque
 * detail table, then widens the master one column group at a time. Alter_TblOrganDesc only adds
 * columns to tblOrganDesc. Alter_ChkpEbtal adds columns to tblChkpEbtal, then redefines the view
 * and procedure that read and write them. Within each method the order matters, because later
 * statements name tables or columns that earlier ones create.
 */
using Dorsanex.Core;
using Dorsanex.CommonLibrary;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates AndroidDaryaftMaster with its base columns and adds more columns in later ALTER
        /// statements. It then creates AndroidDaryaftChequeDetail and sets key defaults on both
        /// tables. The detail table must exist before the last batch, because that batch alters it.
        /// </summary>
        private void Create_AndroidDaryaft()
        {
            string strCode;

            #region Create Table

            // Money columns are decimal(18, 0), so they hold whole amounts only; SQL Server rounds
            // a value such as 1250.75 to 1251 on insert. Dates are kept as 10-character text, not
            // as a date type.
            strCode = @"CREATE TABLE [dbo].[AndroidDaryaftMaster]
(
    [GDaryaftID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
    [GCustomerId] [uniqueidentifier] NOT NULL,
    [DaryaftDate] [nvarchar](10) NOT NULL,
    [CashPrice] [decimal](18, 0) NOT NULL,
    [FishPrice] [decimal](18, 0) NOT NULL,
    [FishNo] [nvarchar](100) NOT NULL,
    [GCreatedBy] [uniqueidentifier] NOT NULL,
    CONSTRAINT [PK_AndroidDaryaftMaster] PRIMARY KEY CLUSTERED
(
    [GDaryaftID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(strCode);

            // Nullable columns added without a default leave every existing row with NULL in them.
            strCode = "ALTER TABLE dbo.AndroidDaryaftMaster ADD\r\n        \tGSubDetailID5 uniqueidentifier NULL,\r\n        \tGSubDetailID6 uniqueidentifier NULL";
            ExecuteCommand(strCode);

            strCode = @"ALTER TABLE [dbo].[AndroidDaryaftMaster] ALTER COLUMN FishNo nvarchar(100)";
            ExecuteCommand(strCode);

            // A NOT NULL column can only be added to a table with rows if it has a default. Here
            // every existing row gets FinancialYear 1395, and so does any later insert that leaves
            // the column out.
            strCode = "ALTER TABLE dbo.AndroidDaryaftMaster ADD\tFinancialYear int NOT NULL CONSTRAINT DF_AndroidDaryaftMaster_FinancialYear DEFAULT 1395";
            ExecuteCommand(strCode);

            // Existing rows, and inserts that omit Discount, get 0.
            strCode = "ALTER TABLE dbo.AndroidDaryaftMaster ADD Discount decimal(18, 0) NOT NULL CONSTRAINT DF_AndroidDaryaftMaster_Discount DEFAULT 0";
            ExecuteCommand(strCode);

            // StatusCode starts at 0 for existing rows and for inserts that leave it out, while
            // DaryaftDesc stays NULL.
            strCode = "ALTER TABLE dbo.AndroidDaryaftMaster ADD DaryaftDesc nvarchar(250) NULL,\r\n        \tStatusCode int NOT NULL CONSTRAINT DF_AndroidDaryaftMaster_DaryaftStatusCode DEFAULT 0";
            ExecuteCommand(strCode);

            // Nullable with no constraint, so rows may leave it empty and the database checks no
            // link.
            strCode = "ALTER TABLE dbo.AndroidDaryaftMaster ADD GSaleFactorID uniqueidentifier NULL";
            ExecuteCommand(strCode);

            strCode = "ALTER TABLE dbo.AndroidDaryaftMaster ADD\r\n        \tGLastUpdatedBy uniqueidentifier NULL,\r\n        \tLastUpdatedDate nvarchar(10) NULL";
            ExecuteCommand(strCode);

            // Remain is nullable with no default, so rows written before this step read NULL, not
            // 0.
            strCode = "ALTER TABLE dbo.AndroidDaryaftMaster ADD Remain decimal(18, 0) NULL";
            ExecuteCommand(strCode);

            // The primary key is GChequeID, not GDaryaftID, so one GDaryaftID value can appear on
            // many rows, one per cheque. No foreign key ties GDaryaftID to the master table, so
            // the database does not check that a master row exists.
            strCode = "CREATE TABLE [dbo].[AndroidDaryaftChequeDetail](\r\n" +
                "        \t[GDaryaftID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "        \t[GChequeID] [uniqueidentifier] NOT NULL,\r\n" +
                "        \t[ChequeNo] [nvarchar](20) NOT NULL,\r\n" +
                "        \t[ChequeDate] [nvarchar](10) NOT NULL,\r\n" +
                "        \t[ChequePrice] [decimal](18, 0) NOT NULL,\r\n" +
                "        \t[CheckFor] [nvarchar](50) NOT NULL,\r\n" +
                "        \t[CheckSubject] [nvarchar](50) NOT NULL,\r\n" +
                "        \t[HesabNo] [nvarchar](50) NOT NULL,\r\n" +
                "        \t[BranchName] [nvarchar](50) NOT NULL,\r\n" +
                "         CONSTRAINT [PK_AndroidDaryaftChequeDetail] PRIMARY KEY CLUSTERED\r\n" +
                "        (\r\n" +
                "        \t[GChequeID] ASC\r\n" +
                "        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                "        ) ON [PRIMARY]";
            ExecuteCommand(strCode);

            // Runs four statements as one batch. SQL Server allows only one ROWGUIDCOL per table,
            // so GDaryaftID must drop it before GChequeID can take it; swapping those two lines
            // makes the batch fail. The newid() defaults let inserts omit the key columns and
            // still get a unique value.
            strCode = @"ALTER TABLE dbo.AndroidDaryaftMaster ADD CONSTRAINT DF_AndroidDaryaftMaster_GDaryaftID DEFAULT (newid()) FOR GDaryaftID
        ALTER TABLE dbo.AndroidDaryaftChequeDetail ALTER COLUMN GDaryaftID DROP ROWGUIDCOL
        ALTER TABLE dbo.AndroidDaryaftChequeDetail ALTER COLUMN GChequeID ADD ROWGUIDCOL
        ALTER TABLE dbo.AndroidDaryaftChequeDetail ADD CONSTRAINT DF_AndroidDaryaftChequeDetail_GChequeID DEFAULT (newid()) FOR GChequeID";
            ExecuteCommand(strCode);

            #endregion
        }
        /// <summary>
        /// Every NOT NULL column here carries a named default constraint, which is what lets it be
        /// added to a table that already has rows. Nullable columns are added bare and read NULL on
        /// old rows.
        /// </summary>
        private void Alter_TblOrganDesc()
        {
            string strCode;
            strCode = "ALTER TABLE dbo.tblOrganDesc ADD CompStaf nvarchar(50) NULL";
            ExecuteCommand(strCode);

            strCode = "ALTER TABLE dbo.tblOrganDesc ADD GEntezamAccID uniqueidentifier NULL";
            ExecuteCommand(strCode);

            strCode = "ALTER TABLE dbo.tblOrganDesc ADD GBenefitAccID uniqueidentifier NULL";
            ExecuteCommand(strCode);

            strCode = "ALTER TABLE dbo.tblOrganDesc ADD GResponseAccID uniqueidentifier NULL";
            ExecuteCommand(strCode);

            strCode = "ALTER TABLE dbo.tblOrganDesc ADD GTaxID uniqueidentifier NULL";
            ExecuteCommand(strCode);

            strCode = "ALTER TABLE dbo.tblOrganDesc ADD GAvarezID uniqueidentifier NULL";
            ExecuteCommand(strCode);


            // Adds two bit flags in one statement; existing rows get 0 for both.
            strCode = "ALTER TABLE dbo.tblOrganDesc ADD\r\n        \tPrintWaterMark bit NOT NULL CONSTRAINT DF_tblOrganDesc_PrintWaterMark DEFAULT 0,\r\n        \tDesignOnlyAdmin bit NOT NULL CONSTRAINT DF_tblOrganDesc_DesignOnlyAdmin DEFAULT 0";
            ExecuteCommand(strCode);


            // All six columns are nullable text added together, so existing rows gain NULL in
            // each.
            strCode = "ALTER TABLE dbo.tblOrganDesc ADD\r\n" +
                "        \tEconomNo nvarchar(50) NULL,\r\n" +
                "        \tMeliNo nvarchar(50) NULL,\r\n" +
                "        \tRegisterNo nvarchar(50) NULL,\r\n" +
                "        \tProvinceName nvarchar(50) NULL,\r\n" +
                "        \tCityName nvarchar(50) NULL,\r\n" +
                "        \tPostCode nvarchar(50) NULL";
            ExecuteCommand(strCode);

            strCode = "ALTER TABLE dbo.tblOrganDesc ADD SanadInject bit NOT NULL CONSTRAINT DF_tblOrganDesc_SanadInject DEFAULT 0";
            ExecuteCommand(strCode);


            strCode = "ALTER TABLE dbo.tblOrganDesc ADD InternalControlSaleId uniqueidentifier NULL";
            ExecuteCommand(strCode);

            strCode = "ALTER TABLE dbo.tblOrganDesc ADD InternalControlBuyId uniqueidentifier NULL";
            ExecuteCommand(strCode);


            // Unlike most flags here, ErpSolution, CustomerMobile and ReportYear default to 1, so
            // existing rows start with these set rather than cleared.
            strCode = "ALTER TABLE dbo.tblOrganDesc ADD ErpSolution int NOT NULL CONSTRAINT DF_tblOrganDesc_ErpSolution DEFAULT 1";
            ExecuteCommand(strCode);

            strCode = "ALTER TABLE dbo.tblOrganDesc ADD UserMenuStatus int NOT NULL CONSTRAINT DF_tblOrganDesc_UserMenuStatus DEFAULT 0";
            ExecuteCommand(strCode);

            strCode = "ALTER TABLE dbo.tblOrganDesc ADD CustomerMobile bit NOT NULL CONSTRAINT DF_tblOrganDesc_CustomerMobile DEFAULT 1";
            ExecuteCommand(strCode);

            strCode = "ALTER TABLE dbo.tblOrganDesc ADD ForceDaryaftPrice bit NOT NULL CONSTRAINT DF_tblOrganDesc_ForceDaryaftPrice DEFAULT 0";
            ExecuteCommand(strCode);

            strCode = "ALTER TABLE dbo.tblOrganDesc ADD GCustomerId uniqueidentifier NULL";
            ExecuteCommand(strCode);

            strCode = "ALTER TABLE dbo.tblOrganDesc ADD ReportYear bit NOT NULL CONSTRAINT DF_tblOrganDesc_ReportYear DEFAULT 1";
            ExecuteCommand(strCode);
        }
        /// <summary>
        /// Adds columns to tblChkpEbtal before redefining View_ChkpEbtal and usp_tblChkpEbtal. Both
        /// of those name GSubDetailID5, GSubDetailID6 and the GPar columns, so running the ALTER
        /// VIEW or ALTER PROCEDURE first would fail on unknown column names.
        /// </summary>
        private void Alter_ChkpEbtal()
        {
            string strCode;

            // The view joins these two ids to tblSubDetailGroup to get their codes and names.
            strCode = "ALTER TABLE dbo.tblChkpEbtal ADD\r\n        \tGSubDetailID5 uniqueidentifier NULL,\r\n        \tGSubDetailID6 uniqueidentifier NULL";
            ExecuteCommand(strCode);

            strCode = "ALTER TABLE dbo.tblChkpEbtal ADD GAccId uniqueidentifier NULL";
            ExecuteCommand(strCode);


            // The view reads these through its joins to tblCoding and tblSubDetailGroup, and the
            // procedure below writes them.
            strCode = "ALTER TABLE dbo.tblChkpEbtal ADD\r\n\tGParAccId uniqueidentifier NULL,\r\n\tGParSubdetailId4 uniqueidentifier NULL,\r\n\tGParSubdetailId5 uniqueidentifier NULL,\r\n\tGParSubdetailId6 uniqueidentifier NULL";
            ExecuteCommand(strCode);


            // This is an ALTER VIEW, so the view must already exist. A row appears only when a
            // cheque's GSerialId matches a cancellation, the cancellation has a tblSanad row whose
            // GOperID equals GEbtalID, and the cheque's GAccountId is found in tblAccountNo. If
            // any of these inner joins misses, the row drops out. The left joins add codes and
            // names, giving NULL where an id is NULL or unmatched.
            strCode = "ALTER VIEW [dbo].[View_ChkpEbtal]\r\n" +
                "AS\r\n" +
                "SELECT Ebt.EbtalID, Ebt.GEbtalID, Ebt.EbtalDate, Ebt.GSerialID, Snd.OperKind, Chkp.CheckSerial, Snd.GSanadID, Chkp.CheckDate, Chkp.CheckPrice,\r\n" +
                "\tChkp.CheckFor, Chkp.CheckStatus, Chkp.CheckSubject, Snd.SanadNo, Ebt.[Description], AccNo.GAccID, 101 AS ParKind, Ebt.GCompanyID, Chkp.PardakhtTypeCode,\r\n" +
                "\tEbt.GSubDetailID5, Ebt.GSubDetailID6, Sdtl5.SubDetailCode AS SubDetailCode5, Sdtl5.SubDetailName AS SubDetailName5, Sdtl6.SubDetailCode AS SubDetailCode6,\r\n" +
                "\tSdtl6.SubDetailName AS SubDetailName6, Ebt.GParAccId, Ebt.GParSubdetailId4, Ebt.GParSubdetailId5, Ebt.GParSubdetailId6, PCd.AccCode AS ParAccCode,\r\n" +
                "\tPCd.AccName AS ParAccName, PSdtl4.SubDetailCode AS ParSubDetailCode4, PSdtl4.SubDetailName AS ParSubDetailName4, PSdtl5.SubDetailCode AS ParSubDetailCode5,\r\n" +
                "\tPSdtl5.SubDetailName AS ParSubDetailName5, PSdtl6.SubDetailCode AS ParSubDetailCode6, PSdtl6.SubDetailName AS ParSubDetailName6,\r\n" +
                "\tAccNo.GAccSubDetailID4, Sdtl4.SubDetailCode AS SubDetailCode4, Sdtl4.SubDetailName AS SubDetailName4\r\n" +
                "FROM  dbo.tblCheckDetail AS Chkp INNER JOIN\r\n" +
                "    dbo.tblChkpEbtal AS Ebt ON Chkp.GSerialId = Ebt.GSerialID INNER JOIN\r\n" +
                "    dbo.tblSanad AS Snd ON Ebt.GEbtalID = Snd.GOperID INNER JOIN\r\n" +
                "    dbo.tblAccountNo AS AccNo ON Chkp.GAccountId = AccNo.GAccountId LEFT OUTER JOIN\r\n" +
                "    dbo.tblSubDetailGroup AS Sdtl4 ON AccNo.GAccSubDetailID4 = Sdtl4.GSubDetailID LEFT OUTER JOIN\r\n" +
                "    dbo.tblSubDetailGroup AS Sdtl5 ON Ebt.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN\r\n" +
                "    dbo.tblSubDetailGroup AS Sdtl6 ON Ebt.GSubDetailID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN\r\n" +
                "    dbo.tblPardakht AS Prd ON Chkp.GOperID = Prd.GPardakhtID LEFT OUTER JOIN\r\n" +
                "    dbo.tblCoding AS PCd ON Ebt.GParAccId = PCd.GAccID LEFT OUTER JOIN\r\n" +
                "    dbo.tblSubDetailGroup AS PSdtl4 ON Ebt.GParSubdetailId4 = PSdtl4.GSubDetailID LEFT OUTER JOIN\r\n" +
                "    dbo.tblSubDetailGroup AS PSdtl5 ON Ebt.GParSubdetailId5 = PSdtl5.GSubDetailID LEFT OUTER JOIN\r\n" +
                "    dbo.tblSubDetailGroup AS PSdtl6 ON Ebt.GParSubdetailId6 = PSdtl6.GSubDetailID";
            ExecuteCommand(strCode);

            // Saves a cancellation row. If GEbtalID already exists, the row is updated, but
            // GCompanyID is left as it was. Otherwise a fresh NEWID() replaces whatever id the
            // caller passed, and a new row is inserted. The final SELECT returns the id actually
            // used, so callers must read it after an insert.
            strCode = "ALTER PROCEDURE [dbo].[usp_tblChkpEbtal]\r\n" +
                "(\r\n" +
                "    @GEbtalID uniqueidentifier ,\r\n" +
                "    @EbtalDate char(10),\r\n" +
                "    @GSerialID uniqueidentifier ,\r\n" +
                "    @Description nvarchar(200),\r\n" +
                "    @GCompanyID uniqueidentifier,\r\n" +
                "    @GSubDetailID5 uniqueidentifier,\r\n" +
                "    @GSubDetailID6 uniqueidentifier,\r\n" +
                "    @GParAccId uniqueidentifier,\r\n" +
                "\t@GParSubdetailId4 uniqueidentifier,\r\n" +
                "\t@GParSubdetailId5 uniqueidentifier,\r\n" +
                "\t@GParSubdetailId6 uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT OFF\r\n" +
                "BEGIN\r\n" +
                "\tIF EXISTS(SELECT 1 FROM tblChkpEbtal WHERE GEbtalID = @GEbtalID)\r\n" +
                "\t\tBEGIN\r\n" +
                "\t\t\tUpdate tblChkpEbtal\r\n" +
                "\t\t\tSET EbtalDate = @EbtalDate, GSerialID = @GSerialID, [Description] = @Description, GSubDetailID5 = @GSubDetailID5, GSubDetailID6 = @GSubDetailID6,\r\n" +
                "\t\t\t\tGParAccId = @GParAccId, GParSubdetailId4 = @GParSubdetailId4, GParSubdetailId5 = @GParSubdetailId5, GParSubdetailId6 = @GParSubdetailId6\r\n" +
                "\t\t\tWHERE GEbtalID = @GEbtalID\r\n" +
                "\t\tEND\r\n" +
                "\tELSE\r\n" +
                "\t\tBEGIN\r\n" +
                "\t\t\tSET @GEbtalID = NEWID()\r\n" +
                "\t\t\tINSERT INTO tblChkpEbtal(GEbtalID, EbtalDate, GSerialID, [Description], GCompanyID, GSubDetailID5, GSubDetailID6, GParAccId, GParSubdetailId4, GParSubdetailId5, GParSubdetailId6)\r\n" +
                "\t\t\tVALUES (@GEbtalID, @EbtalDate, @GSerialID, @Description, @GCompanyID, @GSubDetailID5, @GSubDetailID6, @GParAccId, @GParSubdetailId4, @GParSubdetailId5, @GParSubdetailId6)\r\n" +
                "\t\tEND\r\n" +
                "\tIF EXISTS(SELECT 1 FROM tblCheckDetail WHERE GEbtalID = @GEbtalID And CheckStatus = '3')\r\n" +
                "\tBEGIN\r\n" +
                "\t\tUPDATE tblCheckDetail SET GEbtalID = null, CheckStatus = 1 WHERE GEbtalID = @GEbtalID AND CheckStatus = '3'\r\n" +
                "\tEND\r\n" +
                "\tUPDATE tblCheckDetail SET GEbtalID = @GEbtalID, CheckStatus = '3' WHERE GSerialID = @GSerialID\r\n" +
                "\tSELECT @GEbtalID AS GEbtalID\r\n" +
                "END";
            // When the procedure runs, it first resets cheques tied to this id with status '3' to
            // status 1 and unlinks them. It then links every cheque with the given GSerialID and
            // sets it to '3'. For example, editing a cancellation from serial A to serial B
            // returns A's cheques to 1 and marks B's as 3. Saving with the same serial resets and
            // re-marks the same cheques, so they end where they began.
            ExecuteCommand(strCode);
        }

    }
}
