/*
 * Updates the database schema by sending fixed T-SQL text through ExecuteCommand, one statement or
 * batch per call, in the order written. Create_AndroidDaryaft creates a master table and a
 * cheque-detail table, then adds later columns to the master. Alter_TblOrganDesc adds settings
 * columns to tblOrganDesc. Alter_ChkpEbtal adds columns to tblChkpEbtal, then redefines the view
 * and the insert-or-update procedure that use them. Each statement assumes the table or columns
 * from the statements before it, so the order inside each method has to stay as it is.
 */
using System.Data.SqlClient;
using System.Data.Common;
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates AndroidDaryaftMaster, then adds its later columns one ALTER at a time, then
        /// creates AndroidDaryaftChequeDetail and moves that table's ROWGUIDCOL and default keys
        /// into place.
        /// </summary>
        private void Create_AndroidDaryaft()
        {
            string myStr = @"CREATE TABLE [dbo].[AndroidDaryaftMaster]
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
            // Every ALTER below names AndroidDaryaftMaster, so this CREATE has to run first.
            ExecuteCommand(myStr);

            myStr = @"ALTER TABLE dbo.AndroidDaryaftMaster ADD
        	GSubDetailID5 uniqueidentifier NULL,
        	GSubDetailID6 uniqueidentifier NULL";
            ExecuteCommand(myStr);


            // Sets FishNo to nvarchar(100), the same width the CREATE above gives it.
            myStr = @"ALTER TABLE [dbo].[AndroidDaryaftMaster] ALTER COLUMN FishNo nvarchar(100)";
            ExecuteCommand(myStr);

            // Because the column is NOT NULL with a default, SQL Server writes 1395 into every
            // existing row, and new inserts that leave FinancialYear out also get 1395.
            myStr = @"ALTER TABLE dbo.AndroidDaryaftMaster ADD	FinancialYear int NOT NULL CONSTRAINT DF_AndroidDaryaftMaster_FinancialYear DEFAULT 1395";
            ExecuteCommand(myStr);


            // Existing rows get Discount 0. StatusCode gets 0 the same way in the next statement.
            myStr = @"ALTER TABLE dbo.AndroidDaryaftMaster ADD Discount decimal(18, 0) NOT NULL CONSTRAINT DF_AndroidDaryaftMaster_Discount DEFAULT 0";
            ExecuteCommand(myStr);

            myStr = @"ALTER TABLE dbo.AndroidDaryaftMaster ADD DaryaftDesc nvarchar(250) NULL,
        	StatusCode int NOT NULL CONSTRAINT DF_AndroidDaryaftMaster_DaryaftStatusCode DEFAULT 0";
            ExecuteCommand(myStr);

            myStr = @"ALTER TABLE dbo.AndroidDaryaftMaster ADD GSaleFactorID uniqueidentifier NULL";
            ExecuteCommand(myStr);

            myStr = @"ALTER TABLE dbo.AndroidDaryaftMaster ADD
        	GLastUpdatedBy uniqueidentifier NULL,
        	LastUpdatedDate nvarchar(10) NULL";
            ExecuteCommand(myStr);


            myStr = @"ALTER TABLE dbo.AndroidDaryaftMaster ADD Remain decimal(18, 0) NULL";
            ExecuteCommand(myStr);


            myStr = @"CREATE TABLE [dbo].[AndroidDaryaftChequeDetail](
        	[GDaryaftID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
        	[GChequeID] [uniqueidentifier] NOT NULL,
        	[ChequeNo] [nvarchar](20) NOT NULL,
        	[ChequeDate] [nvarchar](10) NOT NULL,
        	[ChequePrice] [decimal](18, 0) NOT NULL,
        	[CheckFor] [nvarchar](50) NOT NULL,
        	[CheckSubject] [nvarchar](50) NOT NULL,
        	[HesabNo] [nvarchar](50) NOT NULL,
        	[BranchName] [nvarchar](50) NOT NULL,
         CONSTRAINT [PK_AndroidDaryaftChequeDetail] PRIMARY KEY CLUSTERED
        (
        	[GChequeID] ASC
        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ) ON [PRIMARY]";
            ExecuteCommand(myStr);

            // One batch of four statements. SQL Server allows only one ROWGUIDCOL per table, so
            // GDaryaftID has to drop it before GChequeID can take it. The two newid() defaults let
            // inserts leave out GDaryaftID on the master and GChequeID on the detail.
            myStr = @"ALTER TABLE dbo.AndroidDaryaftMaster ADD CONSTRAINT DF_AndroidDaryaftMaster_GDaryaftID DEFAULT (newid()) FOR GDaryaftID
        ALTER TABLE dbo.AndroidDaryaftChequeDetail ALTER COLUMN GDaryaftID DROP ROWGUIDCOL
        ALTER TABLE dbo.AndroidDaryaftChequeDetail ALTER COLUMN GChequeID ADD ROWGUIDCOL
        ALTER TABLE dbo.AndroidDaryaftChequeDetail ADD CONSTRAINT DF_AndroidDaryaftChequeDetail_GChequeID DEFAULT (newid()) FOR GChequeID";
            ExecuteCommand(myStr);

        }

        /// <summary>
        /// Adds configuration columns to tblOrganDesc. Nullable columns start empty on existing
        /// rows, and the NOT NULL ones are filled from their defaults. For example, existing rows
        /// get CustomerMobile = 1, ErpSolution = 1, ReportYear = 1 and all other bit flags = 0.
        /// </summary>
        private void Alter_TblOrganDesc()
        {
            string myStr = @"ALTER TABLE dbo.tblOrganDesc ADD CompStaf nvarchar(50) NULL";
            ExecuteCommand(myStr);

            myStr = @"ALTER TABLE dbo.tblOrganDesc ADD GEntezamAccID uniqueidentifier NULL";
            ExecuteCommand(myStr);

            myStr = @"ALTER TABLE dbo.tblOrganDesc ADD GBenefitAccID uniqueidentifier NULL";
            ExecuteCommand(myStr);

            myStr = @"ALTER TABLE dbo.tblOrganDesc ADD GResponseAccID uniqueidentifier NULL";
            ExecuteCommand(myStr);

            myStr = @"ALTER TABLE dbo.tblOrganDesc ADD GTaxID uniqueidentifier NULL";
            ExecuteCommand(myStr);

            myStr = @"ALTER TABLE dbo.tblOrganDesc ADD GAvarezID uniqueidentifier NULL";
            ExecuteCommand(myStr);
            // Adds both bit flags in one statement, so SQL Server adds either both or neither.
            myStr = @"ALTER TABLE dbo.tblOrganDesc ADD
        	PrintWaterMark bit NOT NULL CONSTRAINT DF_tblOrganDesc_PrintWaterMark DEFAULT 0,
        	DesignOnlyAdmin bit NOT NULL CONSTRAINT DF_tblOrganDesc_DesignOnlyAdmin DEFAULT 0";
            ExecuteCommand(myStr);

            // Adds six optional text fields in one statement. Existing rows get NULL in all of
            // them.
            myStr = @"ALTER TABLE dbo.tblOrganDesc ADD
        	EconomNo nvarchar(50) NULL,
        	MeliNo nvarchar(50) NULL,
        	RegisterNo nvarchar(50) NULL,
        	ProvinceName nvarchar(50) NULL,
        	CityName nvarchar(50) NULL,
        	PostCode nvarchar(50) NULL";
            ExecuteCommand(myStr);

            myStr = @"ALTER TABLE dbo.tblOrganDesc ADD SanadInject bit NOT NULL CONSTRAINT DF_tblOrganDesc_SanadInject DEFAULT 0";
            ExecuteCommand(myStr);

            myStr = @"ALTER TABLE dbo.tblOrganDesc ADD InternalControlSaleId uniqueidentifier NULL";
            ExecuteCommand(myStr);

            myStr = @"ALTER TABLE dbo.tblOrganDesc ADD InternalControlBuyId uniqueidentifier NULL";
            ExecuteCommand(myStr);

            myStr = @"ALTER TABLE dbo.tblOrganDesc ADD ErpSolution int NOT NULL CONSTRAINT DF_tblOrganDesc_ErpSolution DEFAULT 1";
            ExecuteCommand(myStr);

            myStr = @"ALTER TABLE dbo.tblOrganDesc ADD UserMenuStatus int NOT NULL CONSTRAINT DF_tblOrganDesc_UserMenuStatus DEFAULT 0";
            ExecuteCommand(myStr);


            myStr = @"ALTER TABLE dbo.tblOrganDesc ADD CustomerMobile bit NOT NULL CONSTRAINT DF_tblOrganDesc_CustomerMobile DEFAULT 1";
            ExecuteCommand(myStr);

            myStr = @"ALTER TABLE dbo.tblOrganDesc ADD ForceDaryaftPrice bit NOT NULL CONSTRAINT DF_tblOrganDesc_ForceDaryaftPrice DEFAULT 0";
            ExecuteCommand(myStr);

            myStr = @"ALTER TABLE dbo.tblOrganDesc ADD GCustomerId uniqueidentifier NULL";
            ExecuteCommand(myStr);

            myStr = @"ALTER TABLE dbo.tblOrganDesc ADD ReportYear bit NOT NULL CONSTRAINT DF_tblOrganDesc_ReportYear DEFAULT 1";
            ExecuteCommand(myStr);
        }

        /// <summary>
        /// Adds the new columns first. The view and the procedure below reference those columns, so
        /// they have to exist before the view and procedure are redefined.
        /// </summary>
        private void Alter_ChkpEbtal()
        {
            string myStr = @"ALTER TABLE dbo.tblChkpEbtal ADD
        	GSubDetailID5 uniqueidentifier NULL,
        	GSubDetailID6 uniqueidentifier NULL";
            ExecuteCommand(myStr);

            myStr = @"ALTER TABLE dbo.tblChkpEbtal ADD GAccId uniqueidentifier NULL";
            ExecuteCommand(myStr);


            // These four Par* ids are the extra references that the procedure below saves and the
            // view resolves into codes and names.
            myStr = @"ALTER TABLE dbo.tblChkpEbtal ADD
	GParAccId uniqueidentifier NULL,
	GParSubdetailId4 uniqueidentifier NULL,
	GParSubdetailId5 uniqueidentifier NULL,
	GParSubdetailId6 uniqueidentifier NULL";
            ExecuteCommand(myStr);


            //...........................View..........................
            myStr = @"ALTER VIEW [dbo].[View_ChkpEbtal]
AS
SELECT Ebt.EbtalID, Ebt.GEbtalID, Ebt.EbtalDate, Ebt.GSerialID, Snd.OperKind, Chkp.CheckSerial, Snd.GSanadID, Chkp.CheckDate, Chkp.CheckPrice,
	Chkp.CheckFor, Chkp.CheckStatus, Chkp.CheckSubject, Snd.SanadNo, Ebt.[Description], AccNo.GAccID, 101 AS ParKind, Ebt.GCompanyID, Chkp.PardakhtTypeCode,
	Ebt.GSubDetailID5, Ebt.GSubDetailID6, Sdtl5.SubDetailCode AS SubDetailCode5, Sdtl5.SubDetailName AS SubDetailName5, Sdtl6.SubDetailCode AS SubDetailCode6,
	Sdtl6.SubDetailName AS SubDetailName6, Ebt.GParAccId, Ebt.GParSubdetailId4, Ebt.GParSubdetailId5, Ebt.GParSubdetailId6, PCd.AccCode AS ParAccCode,
	PCd.AccName AS ParAccName, PSdtl4.SubDetailCode AS ParSubDetailCode4, PSdtl4.SubDetailName AS ParSubDetailName4, PSdtl5.SubDetailCode AS ParSubDetailCode5,
	PSdtl5.SubDetailName AS ParSubDetailName5, PSdtl6.SubDetailCode AS ParSubDetailCode6, PSdtl6.SubDetailName AS ParSubDetailName6,
	AccNo.GAccSubDetailID4, Sdtl4.SubDetailCode AS SubDetailCode4, Sdtl4.SubDetailName AS SubDetailName4
FROM  dbo.tblCheckDetail AS Chkp INNER JOIN
    dbo.tblChkpEbtal AS Ebt ON Chkp.GSerialId = Ebt.GSerialID INNER JOIN
    dbo.tblSanad AS Snd ON Ebt.GEbtalID = Snd.GOperID INNER JOIN
    dbo.tblAccountNo AS AccNo ON Chkp.GAccountId = AccNo.GAccountId LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl4 ON AccNo.GAccSubDetailID4 = Sdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON Ebt.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON Ebt.GSubDetailID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblPardakht AS Prd ON Chkp.GOperID = Prd.GPardakhtID LEFT OUTER JOIN
    dbo.tblCoding AS PCd ON Ebt.GParAccId = PCd.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS PSdtl4 ON Ebt.GParSubdetailId4 = PSdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS PSdtl5 ON Ebt.GParSubdetailId5 = PSdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS PSdtl6 ON Ebt.GParSubdetailId6 = PSdtl6.GSubDetailID";
            ExecuteCommand(myStr);

            //.................................(Proc).........................
            myStr = @"ALTER PROCEDURE [dbo].[usp_tblChkpEbtal]
(
    @GEbtalID uniqueidentifier ,
    @EbtalDate char(10),
    @GSerialID uniqueidentifier ,
    @Description nvarchar(200),
    @GCompanyID uniqueidentifier,
    @GSubDetailID5 uniqueidentifier,
    @GSubDetailID6 uniqueidentifier,
    @GParAccId uniqueidentifier,
	@GParSubdetailId4 uniqueidentifier,
	@GParSubdetailId5 uniqueidentifier,
	@GParSubdetailId6 uniqueidentifier
)
AS
SET NOCOUNT OFF
BEGIN
	IF EXISTS(SELECT 1 FROM tblChkpEbtal WHERE GEbtalID = @GEbtalID)
		BEGIN
			Update tblChkpEbtal
			SET EbtalDate = @EbtalDate, GSerialID = @GSerialID, [Description] = @Description, GSubDetailID5 = @GSubDetailID5, GSubDetailID6 = @GSubDetailID6,
				GParAccId = @GParAccId, GParSubdetailId4 = @GParSubdetailId4, GParSubdetailId5 = @GParSubdetailId5, GParSubdetailId6 = @GParSubdetailId6
			WHERE GEbtalID = @GEbtalID
		END
	ELSE
		BEGIN
			SET @GEbtalID = NEWID()
			INSERT INTO tblChkpEbtal(GEbtalID, EbtalDate, GSerialID, [Description], GCompanyID, GSubDetailID5, GSubDetailID6, GParAccId, GParSubdetailId4, GParSubdetailId5, GParSubdetailId6)
			VALUES (@GEbtalID, @EbtalDate, @GSerialID, @Description, @GCompanyID, @GSubDetailID5, @GSubDetailID6, @GParAccId, @GParSubdetailId4, @GParSubdetailId5, @GParSubdetailId6)
		END
	IF EXISTS(SELECT 1 FROM tblCheckDetail WHERE GEbtalID = @GEbtalID And CheckStatus = '3')
	BEGIN
		UPDATE tblCheckDetail SET GEbtalID = null, CheckStatus = 1 WHERE GEbtalID = @GEbtalID AND CheckStatus = '3'
	END
	UPDATE tblCheckDetail SET GEbtalID = @GEbtalID, CheckStatus = '3' WHERE GSerialID = @GSerialID
	SELECT @GEbtalID AS GEbtalID
END";
            // Must run after the ALTER TABLE statements above, because the procedure body reads
            // and writes the newly added columns.
            ExecuteCommand(myStr);
        }
    }
}
