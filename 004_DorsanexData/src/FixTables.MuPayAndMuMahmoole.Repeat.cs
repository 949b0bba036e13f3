/*
 * Builds part of the SQL Server schema by sending fixed DDL strings, one at a time, to
 * ExecuteCommand, a member of FixTables defined outside this file. MuPay creates a payment table,
 * its procedures and a reporting view. Its save procedure also writes a two-line accounting
 * voucher into tblSanad and tblSanadrad. MuMahmoole and MuKalaMahmoole each create a table keyed
 * by a generated GUID and grouped by GPreFactorMasterID, with plain insert, update, select and
 * delete procedures. Within each method the table must exist before its default constraint, and
 * every CREATE must run before the ALTER that reshapes the same object.
 */
using System.Data.SqlClient;
using System.Data.OleDb;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates the MuPay table, its GUID default, a delete procedure, the save procedure
        /// usp_MuPayInsertUpdate and View_MuPay, in that order. The save procedure and the view
        /// read tblSanad, tblSanadrad, FOCostInfo, MuPayMahmoole, MuOrder, tblAccountNo, TanKhah
        /// and Cash, so those tables must exist before either is used. Each CREATE here expects the
        /// object not to exist yet.
        /// </summary>
        private void MuPay()
        {
            string cmdTxt;
            // PayPrice is decimal(18,0), so amounts are whole numbers. PayDate and the audit dates
            // are stored as 10-character text, not as date types. PardakhtTypeCode decides which
            // of GBankID, GTankhahID, GCashID or GMoeinID with the GSubDetailID columns is read
            // when the voucher is built. GSanadID holds the voucher header written by the save
            // procedure.
            cmdTxt = "" +
                     "CREATE TABLE [dbo].[MuPay](\r\n" +
                     "	[GMuPayID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                     "	[MuPayMahmooleID] [uniqueidentifier] NOT NULL,\r\n" +
                     "	[GMuPayKalaID] [uniqueidentifier] NOT NULL,\r\n" +
                     "	[GFOCostInfoID] [uniqueidentifier] NOT NULL,\r\n" +
                     "	[PayDate] [nchar](10) NOT NULL,\r\n" +
                     "	[PayPrice] [decimal](18, 0) NOT NULL,\r\n" +
                     "	[TotalPrice] [money] NULL,\r\n" +
                     "	[PardakhtTypeCode] [tinyint] NOT NULL,\r\n" +
                     "	[GBankID] [uniqueidentifier] NULL,\r\n" +
                     "	[GTankhahID] [uniqueidentifier] NULL,\r\n" +
                     "	[GCashID] [uniqueidentifier] NULL,\r\n" +
                     "	[GMoeinID] [uniqueidentifier] NULL,\r\n" +
                     "	[GSubDetailID] [uniqueidentifier] NULL,\r\n" +
                     "	[GSubDetailID5] [uniqueidentifier] NULL,\r\n" +
                     "	[GSubDetailID6] [uniqueidentifier] NULL,\r\n" +
                     "	[GSanadID] [uniqueidentifier] NULL,\r\n" +
                     "	[Descript] [nvarchar](1500) NULL,\r\n" +
                     "	[CreatedBy] [nvarchar](50) NULL,\r\n" +
                     "	[CreatedDate] [nchar](10) NULL,\r\n" +
                     "	[LastUpdatedBy] [nvarchar](50) NULL,\r\n" +
                     "	[LastUpdatedDate] [nchar](10) NULL,\r\n" +
                     " CONSTRAINT [PK_MuPay] PRIMARY KEY CLUSTERED\r\n" +
                     "(\r\n" +
                     "	[GMuPayID] ASC\r\n" +
                     ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                     ") ON [PRIMARY]";
            // The table has to exist before the next command can attach a default constraint to
            // it.
            ExecuteCommand(cmdTxt);

            // Fills GMuPayID with newid() when an INSERT leaves it out. The save procedure always
            // supplies its own ID, so this default only serves inserts made some other way.
            cmdTxt = "" +
                     "ALTER TABLE [dbo].[MuPay] ADD  CONSTRAINT [DF_MuPay_GMuPayID]  DEFAULT (newid()) FOR [GMuPayID]";
            ExecuteCommand(cmdTxt);

            // Removes only the MuPay row. The voucher header and lines that the save procedure
            // wrote under GSanadID are not touched by this procedure.
            cmdTxt = "" +
                     "CREATE PROCEDURE [dbo].[usp_MuPayDelete] (\r\n" +
                     "	@GMuPayID uniqueidentifier\r\n" +
                     ")\r\n" +
                     "AS\r\n" +
                     "SET NOCOUNT ON\r\n" +
                     "DELETE FROM [MuPay] WHERE [GMuPayID] = @GMuPayID";
            ExecuteCommand(cmdTxt);

            // Creates the procedure with a minimal body so that the ALTER PROCEDURE in the next
            // command can give it its real parameter list and logic. If the ALTER runs without
            // this CREATE first, it fails because the procedure does not exist.
            cmdTxt = "" +
                     "CREATE PROCEDURE [dbo].[usp_MuPayInsertUpdate]\r\n" +
                     "AS\r\n" +
                     "SET NOCOUNT ON\r\n" +
                     "SELECT * FROM [MuPay]";
            ExecuteCommand(cmdTxt);

            // The save works as replace: any MuPay row with the same ID is deleted and inserted
            // again, and every tblSanadrad line of the voucher is deleted before two new lines are
            // written. If no usable payment ID or voucher ID is passed, NEWID() supplies one, so a
            // first save and a later edit take the same path. FinancialYear is the first four
            // characters of PayDate cast to int, so PayDate must begin with four digits or the
            // CAST fails. GMuOrderID is read from MuPayMahmoole and stays null when no row
            // matches.
            cmdTxt = "" +
                     "ALTER PROCEDURE [dbo].[usp_MuPayInsertUpdate] (\r\n" +
                     "	@GMuPayID uniqueidentifier,\r\n" +
                     "	@GFOCostInfoID uniqueidentifier,\r\n" +
                     "	@MuPayMahmooleID uniqueidentifier,\r\n" +
                     "    @GMuPayKalaID uniqueidentifier,\r\n" +
                     "	@PayDate nchar(10),\r\n" +
                     "	@PayPrice decimal(18, 0),\r\n" +
                     "	@PardakhtTypeCode tinyint,\r\n" +
                     "    @GBankID uniqueidentifier,\r\n" +
                     "    @GTankhahID uniqueidentifier,\r\n" +
                     "    @GCashID uniqueidentifier,\r\n" +
                     "    @GMoeinID uniqueidentifier,\r\n" +
                     "    @GSubDetailID uniqueidentifier,\r\n" +
                     "    @GSubDetailID5 uniqueidentifier,\r\n" +
                     "    @GSubDetailID6 uniqueidentifier,\r\n" +
                     "    @GSanadID uniqueidentifier,\r\n" +
                     "    @Descript nvarchar(1500),\r\n" +
                     "    @CreatedBy nvarchar(50),\r\n" +
                     "    @CreatedDate nchar(10),\r\n" +
                     "    @LastUpdatedBy nvarchar(50),\r\n" +
                     "    @LastUpdatedDate nchar(10),\r\n" +
                     "    @GCreatedBy uniqueidentifier,\r\n" +
                     "    @GLastUpdatedBy uniqueidentifier\r\n" +
                     ")\r\n" +
                     "AS\r\n" +
                     "SET NOCOUNT ON\r\n" +
                     "Declare @GMuOrderID uniqueidentifier\r\n" +
                     "Declare @EmptyGuid uniqueidentifier = '00000000-0000-0000-0000-000000000000'\r\n" +
                     "if (@GMuPayID = '00000000-0000-0000-0000-000000000000' Or @GMuPayID is null)\r\n" +
                     "	SET @GMuPayID = NEWID()\r\n" +
                     "DELETE FROM [dbo].[MuPay] Where GMuPayID = @GMuPayID\r\n" +
                     "IF (@GSanadID = '00000000-0000-0000-0000-000000000000' Or @GSanadID is null)\r\n" +
                     "    Set @GSanadID = NEWID()\r\n" +
                     "DELETE FROM tblSanadrad WHERE GSanadID = @GSanadID\r\n" +
                     "Set @GMuOrderID = (Select Top 1 GMuOrderID From MuPayMahmoole Where MuPayMahmooleID = @MuPayMahmooleID)\r\n" +
                     "DECLARE @FinancialYear int = Cast(Substring(@PayDate,1,4) AS int);\r\n" +
                     "INSERT INTO [dbo].[MuPay]\r\n" +
                     "    ([GMuPayID]\r\n" +
                     "    ,[MuPayMahmooleID]\r\n" +
                     "    ,[GMuPayKalaID]\r\n" +
                     "    ,[GFOCostInfoID]\r\n" +
                     "    ,[PayDate]\r\n" +
                     "    ,[PayPrice]\r\n" +
                     "    ,[PardakhtTypeCode]\r\n" +
                     "    ,[GBankID]\r\n" +
                     "    ,[GTankhahID]\r\n" +
                     "    ,[GCashID]\r\n" +
                     "    ,[GMoeinID]\r\n" +
                     "    ,[GSubDetailID]\r\n" +
                     "    ,[GSubDetailID5]\r\n" +
                     "    ,[GSubDetailID6]\r\n" +
                     "    ,[GSanadID]\r\n" +
                     "    ,[Descript]\r\n" +
                     "    ,[CreatedBy]\r\n" +
                     "    ,[CreatedDate]\r\n" +
                     "    ,[LastUpdatedBy]\r\n" +
                     "    ,[LastUpdatedDate])\r\n" +
                     "VALUES (\r\n" +
                     "    @GMuPayID\r\n" +
                     "    ,@MuPayMahmooleID\r\n" +
                     "    ,@GMuPayKalaID\r\n" +
                     "    ,@GFOCostInfoID\r\n" +
                     "    ,@PayDate\r\n" +
                     "    ,@PayPrice\r\n" +
                     "    ,@PardakhtTypeCode\r\n" +
                     "    ,@GBankID\r\n" +
                     "    ,@GTankhahID\r\n" +
                     "    ,@GCashID\r\n" +
                     "    ,@GMoeinID\r\n" +
                     "    ,@GSubDetailID\r\n" +
                     "    ,@GSubDetailID5\r\n" +
                     "    ,@GSubDetailID6\r\n" +
                     "    ,@GSanadID\r\n" +
                     "    ,@Descript\r\n" +
                     "    ,@CreatedBy\r\n" +
                     "    ,@CreatedDate\r\n" +
                     "    ,@LastUpdatedBy\r\n" +
                     "    ,@LastUpdatedDate\r\n" +
                     ")\r\n" +
                     "IF EXISTS(SELECT TOP 1 1 FROM tblSanad Where GSanadID = @GSanadID)\r\n" +
                     "	UPDATE tblSanad SET SanadDate = @PayDate, SanadDesc = @Descript, LastUpdatedBy = @GLastUpdatedBy, LastUpdatedDate = @LastUpdatedDate\r\n" +
                     "	WHERE GSanadID = @GSanadID\r\n" +
                     "ELSE\r\n" +
                     "BEGIN\r\n" +
                     "	DECLARE @SanadNo_i int, @SanadMosalsal int, @SanadNo nvarchar(10)\r\n" +
                     "	SELECT @SanadNo_i = ISNULL(MAX(CAST(SanadNo AS INT)), 0) FROM tblSanad  WHERE FinancialYear = @FinancialYear\r\n" +
                     "	SELECT @SanadMosalsal = ISNULL(MAX(SanadMosalsal), 0) + 1 FROM tblSanad  WHERE FinancialYear = @FinancialYear\r\n" +
                     "	SET @SanadNo = CAST(@SanadNo_i + 1 AS CHAR(6))\r\n" +
                     "	SET @SanadNo = SUBSTRING('000000' + LTRIM(RTRIM(@SanadNo)),LEN(LTRIM(RTRIM(@SanadNo))) + 1,6)\r\n" +
                     "	INSERT INTO tblSanad (GSanadID, SanadMosalsal, SanadNo, SanadDate, SanadDesc, OperKind, GOperID, OperID, [Status], CreatedBy, CreatedDate, FinancialYear)\r\n" +
                     "		VALUES (@GSanadID, @SanadMosalsal, @SanadNo, @PayDate, @Descript, 113, @GMuPayID, 0, 0, @GCreatedBy, @CreatedDate, @FinancialYear)\r\n" +
                     "	SELECT @GSanadID AS ID\r\n" +
                     "End\r\n" +
                     "Declare @GDebitAccID uniqueidentifier, @GDebitSubDetailID uniqueidentifier,\r\n" +
                     "		@GDebitSubDetailID5 uniqueidentifier, @GDebitSubDetailID6 uniqueidentifier,\r\n" +
                     "		@SubDetailKindCode int, @SubDetailKindCode5 int, @SubDetailKindCode6 int\r\n" +
                     "Declare @GCreditAccID uniqueidentifier, @GCreditSubDetailID uniqueidentifier,\r\n" +
                     "		@GCreditSubDetailID5 uniqueidentifier, @GCreditSubDetailID6 uniqueidentifier\r\n" +
                     "Select @GDebitAccID = GAccID, @SubDetailKindCode = SubDetailKindCode, @SubDetailKindCode5 = SubDetailKindCode5, @SubDetailKindCode6 = SubDetailKindCode6\r\n" +
                     "	From FOCostInfo Where GFOCostInfoID = @GFOCostInfoID\r\n" +
                     "if (@SubDetailKindCode = 1)\r\n" +
                     "	    Select @GDebitSubDetailID = GSubDetailID From FOCostInfo Where GFOCostInfoID = @GFOCostInfoID\r\n" +
                     "else if (@SubDetailKindCode = 2)\r\n" +
                     "	Select @GDebitSubDetailID = GSubDetailID From MuOrder Where GMuOrderID = @GMuOrderID\r\n" +
                     "if (@SubDetailKindCode5 = 1)\r\n" +
                     "	    Select @GDebitSubDetailID5 = GSubDetailID5 From FOCostInfo Where GFOCostInfoID = @GFOCostInfoID\r\n" +
                     "else if (@SubDetailKindCode5 = 2)\r\n" +
                     "	Select @GDebitSubDetailID5 = GSubDetailID From MuOrder Where GMuOrderID = @GMuOrderID\r\n" +
                     "if (@SubDetailKindCode6 = 1)\r\n" +
                     "	    Select @GDebitSubDetailID6 = GSubDetailID6 From FOCostInfo Where GFOCostInfoID = @GFOCostInfoID\r\n" +
                     "else if (@SubDetailKindCode6 = 2)\r\n" +
                     "	Select @GDebitSubDetailID6 = GSubDetailID From MuOrder Where GMuOrderID = @GMuOrderID\r\n" +
                     "if (@PardakhtTypeCode = 1) --Bank\r\n" +
                     "	Select @GCreditAccID = GBankID , @GCreditSubDetailID = GBankSubDetailID4 ,\r\n" +
                     "			@GCreditSubDetailID5 = GBankSubDetailID5 , @GCreditSubDetailID6 = GBankSubDetailID6\r\n" +
                     "	From tblAccountNo Where GAccountId = @GBankID\r\n" +
                     "if (@PardakhtTypeCode = 2) --Tankhah\r\n" +
                     "	Select @GCreditAccID = GAccID , @GCreditSubDetailID = GTafzilID ,\r\n" +
                     "			@GCreditSubDetailID5 = GTafzilID5 , @GCreditSubDetailID6 = GTafzilID6\r\n" +
                     "	From TanKhah Where GTankhahID = @GTankhahID\r\n" +
                     "if (@PardakhtTypeCode = 3) --Cash\r\n" +
                     "	Select @GCreditAccID = GAccID , @GCreditSubDetailID = GTafzilID ,\r\n" +
                     "			@GCreditSubDetailID5 = GTafzilID5 , @GCreditSubDetailID6 = GTafzilID6\r\n" +
                     "	From Cash Where GCashID = @GCashID\r\n" +
                     "if (@PardakhtTypeCode = 4) --حساب خاص\r\n" +
                     "	Select @GCreditAccID = @GMoeinID , @GCreditSubDetailID = @GSubDetailID ,\r\n" +
                     "			@GCreditSubDetailID5 = @GSubDetailID5 , @GCreditSubDetailID6 = @GSubDetailID6\r\n" +
                     "INSERT INTO tblSanadrad ([GSanadID], [GAccID], [Debit], [Credit], [AccKind], [SerialId],\r\n" +
                     "                        [Description], [GSubDetailID], [GSubDetailID5], [GSubDetailID6],\r\n" +
                     "                        [GCurrencyTypeID], [CurrencyPrice], [CurrencyRate])\r\n" +
                     "VALUES (@GSanadID, @GDebitAccID, @PayPrice, 0, '', 0, @Descript,\r\n" +
                     "            @GDebitSubDetailID, @GDebitSubDetailID5, @GDebitSubDetailID6, @EmptyGuid, 0, 0);\r\n" +
                     "INSERT INTO tblSanadrad ([GSanadID], [GAccID], [Debit], [Credit], [AccKind], [SerialId],\r\n" +
                     "                        [Description], [GSubDetailID], [GSubDetailID5], [GSubDetailID6],\r\n" +
                     "                        [GCurrencyTypeID], [CurrencyPrice], [CurrencyRate])\r\n" +
                     "VALUES (@GSanadID, @GCreditAccID, 0, @PayPrice, '', 0, @Descript,\r\n" +
                     "            @GCreditSubDetailID, @GCreditSubDetailID5, @GCreditSubDetailID6, @EmptyGuid, 0, 0)\r\n" +
                     "SELECT @GMuPayID AS GMuPayID";
            // A new voucher number is one more than the year's highest SanadNo, left-padded to six
            // digits. For example, a year maximum of 41 gives 42; '000000' + '42' is '00000042',
            // and SUBSTRING from position 3 for 6 characters gives '000042'. SanadMosalsal is
            // likewise the year's maximum plus one. When a new header is created it is returned as
            // a result set named ID, ahead of the final GMuPayID result. The debit line uses the
            // cost account from FOCostInfo, and the credit line uses the source picked by
            // PardakhtTypeCode. Both carry @PayPrice, so the voucher balances.
            ExecuteCommand(cmdTxt);

            // View_MuPay is created with a simple body here and then redefined by the ALTER VIEW
            // that follows, so the two commands must keep this order.
            cmdTxt = "" +
                     "CREATE VIEW [dbo].[View_MuPay]\r\n" +
                     "AS\r\n" +
                     "SELECT * FROM dbo.MuPay";
            ExecuteCommand(cmdTxt);

            // The INNER JOINs to FOCostInfo and tblSanad drop any MuPay row whose cost entry or
            // voucher header is missing. All other joins are LEFT OUTER, so unmatched bank, cash,
            // account or sub-detail references show as NULL names. tblSubDetailGroup is joined
            // three times, as sdtl4, sdtl5 and sdtl6, to name GSubDetailID, GSubDetailID5 and
            // GSubDetailID6 separately. GCreatedBy and GLastUpdatedBy come from the voucher
            // header, not from the MuPay text columns.
            cmdTxt = "" +
                     "ALTER VIEW [dbo].[View_MuPay]\r\n" +
                     "AS\r\n" +
                     "SELECT dbo.MuPay.GMuPayID, dbo.MuPay.MuPayMahmooleID, dbo.MuPay.GMuPayKalaID, dbo.MuPay.GFOCostInfoID, dbo.MuPay.PayDate, dbo.MuPay.PayPrice,\r\n" +
                     "    dbo.MuPay.PardakhtTypeCode, dbo.MuPay.GBankID, dbo.MuPay.GTankhahID, dbo.MuPay.GCashID, dbo.MuPay.GMoeinID, dbo.MuPay.GSubDetailID, dbo.MuPay.GSubDetailID5,\r\n" +
                     "    dbo.MuPay.GSubDetailID6, dbo.MuPay.GSanadID, dbo.MuPay.Descript, dbo.MuPay.CreatedBy, dbo.MuPay.CreatedDate, dbo.MuPay.LastUpdatedBy, dbo.MuPay.LastUpdatedDate,\r\n" +
                     "    dbo.FOCostInfo.FOCostCode, dbo.FOCostInfo.FOCostName, dbo.tblCoding.AccCode AS MoeinCode, dbo.tblCoding.AccName AS MoeinName, sdtl4.SubDetailName,\r\n" +
                     "    sdtl5.SubDetailName AS SubDetailName5, sdtl6.SubDetailName AS SubDetailName6, dbo.tblSanad.SanadNo, dbo.tblAccountNo.AccountName AS BankName, dbo.Cash.CashName,\r\n" +
                     "    dbo.TanKhah.TankhahName, dbo.MuPayMahmoole.GMuOrderID, dbo.FOCostInfo.FOCostKindCode, dbo.MuPayKala.GKalaID, dbo.FOCostInfo.OnKala, dbo.FOCostInfo.OnMahmoleh,\r\n" +
                     "	QuantityV1 AS KalaQuantity, tblSanad.CreatedBy AS GCreatedBy, tblSanad.LastUpdatedBy AS GLastUpdatedBy\r\n" +
                     "FROM  dbo.MuPay INNER JOIN\r\n" +
                     "    dbo.FOCostInfo ON dbo.MuPay.GFOCostInfoID = dbo.FOCostInfo.GFOCostInfoID INNER JOIN\r\n" +
                     "    dbo.tblSanad ON dbo.MuPay.GSanadID = dbo.tblSanad.GSanadID LEFT OUTER JOIN\r\n" +
                     "    dbo.MuPayMahmoole ON dbo.MuPay.MuPayMahmooleID = dbo.MuPayMahmoole.MuPayMahmooleID LEFT OUTER JOIN\r\n" +
                     "    dbo.MuPayKala ON dbo.MuPay.GMuPayKalaID = dbo.MuPayKala.GMuPayKalaID LEFT OUTER JOIN\r\n" +
                     "    dbo.TanKhah ON dbo.MuPay.GTankhahID = dbo.TanKhah.GTankhahID LEFT OUTER JOIN\r\n" +
                     "    dbo.Cash ON dbo.MuPay.GCashID = dbo.Cash.GCashID LEFT OUTER JOIN\r\n" +
                     "    dbo.tblAccountNo ON dbo.MuPay.GBankID = dbo.tblAccountNo.GAccountId LEFT OUTER JOIN\r\n" +
                     "    dbo.tblSubDetailGroup AS sdtl6 ON dbo.MuPay.GSubDetailID6 = sdtl6.GSubDetailID LEFT OUTER JOIN\r\n" +
                     "    dbo.tblSubDetailGroup AS sdtl5 ON dbo.MuPay.GSubDetailID5 = sdtl5.GSubDetailID LEFT OUTER JOIN\r\n" +
                     "    dbo.tblSubDetailGroup AS sdtl4 ON dbo.MuPay.GSubDetailID = sdtl4.GSubDetailID LEFT OUTER JOIN\r\n" +
                     "    dbo.tblCoding ON dbo.MuPay.GMoeinID = dbo.tblCoding.GAccID";
            ExecuteCommand(cmdTxt);
        }

        /// <summary>
        /// Creates the MuMahmoole table, its GUID default and a set of CRUD procedures keyed either
        /// by GMuMahmooleID or by the grouping column GPreFactorMasterID. The procedures keep no
        /// links to other tables, so they can run in any order once the table exists.
        /// </summary>
        private void MuMahmoole()
        {
            string cmdTxt;
            // MuMahmooleID is an IDENTITY counter, but the clustered primary key is the GUID
            // GMuMahmooleID, and every procedure looks rows up by the GUID. GCompanyID is never
            // set by the insert or update procedures, so it stays NULL unless it is written some
            // other way.
            cmdTxt = "" +
                     "CREATE TABLE [dbo].[MuMahmoole](\r\n" +
                     "	[MuMahmooleID] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                     "	[GMuMahmooleID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                     "	[MahmooleNo] [nvarchar](50) NOT NULL,\r\n" +
                     "	[RegisterDate] [datetime] NOT NULL,\r\n" +
                     "	[GPreFactorMasterID] [uniqueidentifier] NULL,\r\n" +
                     "	[GCompanyID] [uniqueidentifier] NULL,\r\n" +
                     " CONSTRAINT [PK_MuMahmoole] PRIMARY KEY CLUSTERED\r\n" +
                     "(\r\n" +
                     "	[GMuMahmooleID] ASC\r\n" +
                     ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                     ") ON [PRIMARY]";
            ExecuteCommand(cmdTxt);

            // Supplies newid() for GMuMahmooleID when an insert omits it. usp_MuMahmooleInsert
            // sets the value itself.
            cmdTxt = "" +
                     "ALTER TABLE [dbo].[MuMahmoole] ADD  CONSTRAINT [DF_MuMahmoole_GMuMahmooleID]  DEFAULT (newid()) FOR [GMuMahmooleID]";
            ExecuteCommand(cmdTxt);

            // Deletes at most one row, since GMuMahmooleID is the primary key. An unknown ID
            // deletes nothing and raises no error.
            cmdTxt = "" +
                     "CREATE PROCEDURE [dbo].[usp_MuMahmooleDelete] (\r\n" +
                     "	@GMuMahmooleID uniqueidentifier\r\n" +
                     ")\r\n" +
                     "AS\r\n" +
                     "SET NOCOUNT ON\r\n" +
                     "DELETE FROM\r\n" +
                     "	[MuMahmoole]\r\n" +
                     "WHERE\r\n" +
                     "	[GMuMahmooleID] = @GMuMahmooleID";
            ExecuteCommand(cmdTxt);

            // Removes every MuMahmoole row that shares the given GPreFactorMasterID, which lets a
            // whole group be cleared in one call. A NULL argument matches no rows, because NULL =
            // NULL is not true in SQL.
            cmdTxt = "" +
                     "CREATE PROCEDURE [dbo].[usp_MuMahmooleDeleteByPreFactorMasterID] (\r\n" +
                     "	@GPreFactorMasterID uniqueidentifier\r\n" +
                     ")\r\n" +
                     "AS\r\n" +
                     "SET NOCOUNT ON\r\n" +
                     "DELETE FROM\r\n" +
                     "	[MuMahmoole]\r\n" +
                     "WHERE\r\n" +
                     "	[GPreFactorMasterID] = @GPreFactorMasterID";
            ExecuteCommand(cmdTxt);

            // Generates the GUID inside the procedure and returns it in a one-row result column
            // named id, so the caller gets the new key from the result set rather than from an
            // output parameter.
            cmdTxt = "" +
                    "CREATE PROCEDURE [dbo].[usp_MuMahmooleInsert] (\r\n" +
                    "	@GPreFactorMasterID uniqueidentifier,\r\n" +
                    "	@MahmooleNo nvarchar(50),\r\n" +
                    "	@RegisterDate datetime\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "Declare @GMuMahmooleID uniqueidentifier\r\n" +
                    "Set @GMuMahmooleID = newid()\r\n" +
                    "INSERT INTO [MuMahmoole] (\r\n" +
                    "	GMuMahmooleID,\r\n" +
                    "	[GPreFactorMasterID],\r\n" +
                    "	[MahmooleNo],\r\n" +
                    "	[RegisterDate]\r\n" +
                    ") VALUES (\r\n" +
                    "	@GMuMahmooleID,\r\n" +
                    "	@GPreFactorMasterID,\r\n" +
                    "	@MahmooleNo,\r\n" +
                    "	@RegisterDate\r\n" +
                    ")\r\n" +
                    "SELECT @GMuMahmooleID AS id";
            ExecuteCommand(cmdTxt);

            // Returns the single row with the given GUID key, or an empty result set if none
            // matches.
            cmdTxt = "" +
                    "CREATE PROCEDURE [dbo].[usp_MuMahmooleSelect] (\r\n" +
                    "	@GMuMahmooleID uniqueidentifier\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "SELECT *\r\n" +
                    "FROM\r\n" +
                    "	[MuMahmoole]\r\n" +
                    "WHERE\r\n" +
                    "	[GMuMahmooleID] = @GMuMahmooleID";
            ExecuteCommand(cmdTxt);

            // Returns every MuMahmoole row with no filter or ordering, so the row order is not
            // guaranteed.
            cmdTxt = "" +
                    "CREATE PROCEDURE [dbo].[usp_MuMahmooleSelectAll] AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "SELECT *\r\n" +
                    "FROM [MuMahmoole]";
            ExecuteCommand(cmdTxt);

            // Returns all rows of one GPreFactorMasterID group. Like the matching delete, it finds
            // nothing for a NULL argument.
            cmdTxt = "" +
                     "CREATE PROCEDURE [dbo].[usp_MuMahmooleSelectAllByPreFactorMasterID] (\r\n" +
                     "	    @GPreFactorMasterID uniqueidentifier\r\n" +
                     ")\r\n" +
                     "AS\r\n" +
                     "SET NOCOUNT ON\r\n" +
                     "SELECT *\r\n" +
                     "FROM\r\n" +
                     "	[MuMahmoole]\r\n" +
                     "WHERE\r\n" +
                     "	[GPreFactorMasterID] = @GPreFactorMasterID";
            ExecuteCommand(cmdTxt);

            // Overwrites GPreFactorMasterID, MahmooleNo and RegisterDate for the row with the
            // given key. MuMahmooleID and GCompanyID are left unchanged, and an unknown key
            // changes nothing without raising an error.
            cmdTxt = "" + 
                    "CREATE PROCEDURE [dbo].[usp_MuMahmooleUpdate] (\r\n" +
                    "	@GMuMahmooleID uniqueidentifier,\r\n" +
                    "	@GPreFactorMasterID uniqueidentifier,\r\n" +
                    "	@MahmooleNo nvarchar(50),\r\n" +
                    "	@RegisterDate datetime\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "UPDATE\r\n" +
                    "	[MuMahmoole]\r\n" +
                    "SET\r\n" +
                    "	[GPreFactorMasterID] = @GPreFactorMasterID,\r\n" +
                    "	[MahmooleNo] = @MahmooleNo,\r\n" +
                    "	[RegisterDate] = @RegisterDate\r\n" +
                    "WHERE\r\n" +
                    "	[GMuMahmooleID] = @GMuMahmooleID";
            ExecuteCommand(cmdTxt);
        }

        /// <summary>
        /// Creates the MuKalaMahmoole table, its GUID default and CRUD procedures. The select
        /// procedures join tblKala, so that table must exist before they are executed.
        /// </summary>
        private void MuKalaMahmoole()
        {
            string cmdTxt;
            // Each row ties a GKalaID to an Amount with four decimal places under a
            // GPreFactorMasterID group. As in MuMahmoole, the IDENTITY column is not the key; the
            // GUID GMuKalaMahmooleID is.
            cmdTxt = "" +
                     "CREATE TABLE [dbo].[MuKalaMahmoole](\r\n" +
                     "	[MuKalaMahmooleID] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                     "	[Amount] [decimal](18, 4) NOT NULL,\r\n" +
                     "	[GMuKalaMahmooleID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                     "	[GCompanyID] [uniqueidentifier] NULL,\r\n" +
                     "	[GKalaID] [uniqueidentifier] NULL,\r\n" +
                     "	[GPreFactorMasterID] [uniqueidentifier] NULL,\r\n" +
                     " CONSTRAINT [PK_MuKalaMahmoole] PRIMARY KEY CLUSTERED\r\n" +
                     "(\r\n" +
                     "	[GMuKalaMahmooleID] ASC\r\n" +
                     ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                     ") ON [PRIMARY]";
            ExecuteCommand(cmdTxt);

            // Supplies newid() for GMuKalaMahmooleID when an insert omits it. The insert procedure
            // sets the value itself.
            cmdTxt = "" +
                     "ALTER TABLE [dbo].[MuKalaMahmoole] ADD  CONSTRAINT [DF_MuKalaMahmoole_GMuKalaMahmooleID] DEFAULT (newid()) FOR [GMuKalaMahmooleID]";
            ExecuteCommand(cmdTxt);

            // Deletes at most one row by its primary key. An unknown key deletes nothing and
            // raises no error.
            cmdTxt = "" +
                     "CREATE PROCEDURE [dbo].[usp_MuKalaMahmooleDelete] (\r\n" +
                     "	@GMuKalaMahmooleID uniqueidentifier\r\n" +
                     ")\r\n" +
                     "AS\r\n" +
                     "SET NOCOUNT ON\r\n" +
                     "DELETE FROM\r\n" +
                     "	[MuKalaMahmoole]\r\n" +
                     "WHERE\r\n" +
                     "	[GMuKalaMahmooleID] = @GMuKalaMahmooleID";
            ExecuteCommand(cmdTxt);

            // Clears every row of a GPreFactorMasterID group at once. This is the counterpart of
            // usp_MuMahmooleDeleteByPreFactorMasterID for the same grouping key.
            cmdTxt = "" +
                    "CREATE PROCEDURE [dbo].[usp_MuKalaMahmooleDeleteByPreFactorMasterID] (\r\n" +
                    "	@GPreFactorMasterID uniqueidentifier\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "DELETE FROM\r\n" +
                    "	[MuKalaMahmoole]\r\n" +
                    "WHERE\r\n" +
                    "	[GPreFactorMasterID] = @GPreFactorMasterID";
            ExecuteCommand(cmdTxt);

            // Generates the row GUID with NEWID() and returns it as the single column
            // GMuKalaMahmooleID in the result set.
            cmdTxt = "" +
                     "CREATE PROCEDURE [dbo].[usp_MuKalaMahmooleInsert] (\r\n" +
                     "	@GPreFactorMasterID uniqueidentifier,\r\n" +
                     "	@GKalaID uniqueidentifier,\r\n" +
                     "	@Amount decimal(18, 2)\r\n" +
                     ")\r\n" +
                     "AS\r\n" +
                     "SET NOCOUNT ON\r\n" +
                     "DECLARE @GMuKalaMahmooleID uniqueidentifier\r\n" +
                     "SET @GMuKalaMahmooleID = NEWID()\r\n" +
                     "INSERT INTO [MuKalaMahmoole] (\r\n" +
                     "	[GMuKalaMahmooleID],\r\n" +
                     "	[GPreFactorMasterID],\r\n" +
                     "	[GKalaID],\r\n" +
                     "	[Amount]\r\n" +
                     ") VALUES (\r\n" +
                     "	@GMuKalaMahmooleID,\r\n" +
                     "	@GPreFactorMasterID,\r\n" +
                     "	@GKalaID,\r\n" +
                     "	@Amount\r\n" +
                     ")\r\n" +
                     "SELECT @GMuKalaMahmooleID AS GMuKalaMahmooleID";
            ExecuteCommand(cmdTxt);

            // The INNER JOIN to tblKala means a row whose GKalaID is NULL or has no matching
            // tblKala entry is not returned, even if it exists. The result adds KalaNo, KalaName
            // and vahed1 from tblKala to the stored columns.
            cmdTxt = "" +
                     "CREATE PROCEDURE [dbo].[usp_MuKalaMahmooleSelect] (\r\n" +
                     "	@GMuKalaMahmooleID uniqueidentifier\r\n" +
                     ")\r\n" +
                     "AS\r\n" +
                     "SET NOCOUNT ON\r\n" +
                     "SELECT dbo.MuKalaMahmoole.GMuKalaMahmooleID,dbo.MuKalaMahmoole.MuKalaMahmooleID, dbo.MuKalaMahmoole.GPreFactorMasterID, dbo.MuKalaMahmoole.GKalaID,\r\n" +
                     "       dbo.MuKalaMahmoole.Amount, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1\r\n" +
                     "FROM   dbo.MuKalaMahmoole INNER JOIN dbo.tblKala ON dbo.MuKalaMahmoole.GKalaID = dbo.tblKala.GKalaID\r\n" +
                     "WHERE [GMuKalaMahmooleID] = @GMuKalaMahmooleID";
            ExecuteCommand(cmdTxt);

            // Uses the same INNER JOIN to tblKala as the single-row select, so rows without a
            // matching tblKala entry are left out of the full list.
            cmdTxt = "" +
                     "CREATE PROCEDURE [dbo].[usp_MuKalaMahmooleSelectAll] AS\r\n" +
                     "SET NOCOUNT ON\r\n" +
                     "SELECT dbo.MuKalaMahmoole.GMuKalaMahmooleID,dbo.MuKalaMahmoole.MuKalaMahmooleID, dbo.MuKalaMahmoole.GPreFactorMasterID, dbo.MuKalaMahmoole.GKalaID,\r\n" +
                     "       dbo.MuKalaMahmoole.Amount, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1\r\n" +
                     "FROM   dbo.MuKalaMahmoole INNER JOIN dbo.tblKala ON dbo.MuKalaMahmoole.GKalaID = dbo.tblKala.GKalaID";
            ExecuteCommand(cmdTxt);

            // Filters the joined list to one GPreFactorMasterID group. Rows with no match in
            // tblKala are omitted here too, so this can return fewer rows than
            // usp_MuKalaMahmooleDeleteByPreFactorMasterID would remove.
            cmdTxt = "" +
                     "CREATE PROCEDURE [dbo].[usp_MuKalaMahmooleSelectAllByPreFactorMasterID] (\r\n" +
                     "	@GPreFactorMasterID uniqueidentifier\r\n" +
                     ")\r\n" +
                     "AS\r\n" +
                     "SET NOCOUNT ON\r\n" +
                     "SELECT dbo.MuKalaMahmoole.GMuKalaMahmooleID,dbo.MuKalaMahmoole.MuKalaMahmooleID, dbo.MuKalaMahmoole.GPreFactorMasterID, dbo.MuKalaMahmoole.GKalaID,\r\n" +
                     "       dbo.MuKalaMahmoole.Amount, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1\r\n" +
                     "FROM   dbo.MuKalaMahmoole INNER JOIN dbo.tblKala ON dbo.MuKalaMahmoole.GKalaID = dbo.tblKala.GKalaID\r\n" +
                     "WHERE [GPreFactorMasterID] = @GPreFactorMasterID";
            ExecuteCommand(cmdTxt);

            // Overwrites the group, GKalaID and Amount of the row with the given key. An unknown
            // key updates nothing and raises no error.
            cmdTxt = "" +
                     "CREATE PROCEDURE [dbo].[usp_MuKalaMahmooleUpdate] (\r\n" +
                     "	@GMuKalaMahmooleID uniqueidentifier,\r\n" +
                     "	@GPreFactorMasterID uniqueidentifier,\r\n" +
                     "	@GKalaID uniqueidentifier,\r\n" +
                     "	@Amount decimal(18, 2)\r\n" +
                     ")\r\n" +
                     "AS\r\n" +
                     "SET NOCOUNT ON\r\n" +
                     "UPDATE\r\n" +
                     "	[MuKalaMahmoole]\r\n" +
                     "SET\r\n" +
                     "	[GPreFactorMasterID] = @GPreFactorMasterID,\r\n" +
                     "	[GKalaID] = @GKalaID,\r\n" +
                     "	[Amount] = @Amount\r\n" +
                     "WHERE\r\n" +
                     "	[GMuKalaMahmooleID] = @GMuKalaMahmooleID";
            ExecuteCommand(cmdTxt);
        }
    }
}
