/*
 * Sets up SQL Server objects for three tables by sending fixed T-SQL strings, one at a time, to
 * ExecuteCommand. Each method creates a table, adds a NEWID default to its GUID key, then creates
 * the procedures and, for MuPay, a view. Within a method the order matters: the ALTER TABLE
 * defaults and the view need their table to exist first, and each placeholder procedure or view
 * must exist before its ALTER. The MuPay save procedure does more than store a row, since it also
 * writes a two-line voucher into tblSanad and tblSanadrad. MuMahmoole and MuKalaMahmoole rows are
 * grouped by GPreFactorMasterID, and both tables have procedures to list or delete by that key.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates the payment table, its delete and save procedures, and its lookup view. Each
        /// statement runs in turn with no existence checks, so running this a second time against
        /// the same database fails at the first CREATE.
        /// </summary>
        private void MuPay()
        {
            // PayDate and the audit dates are stored as ten-character text, not as a date type.
            // The save procedure reads the year from their first four characters. PayPrice has no
            // decimal places, so fractional amounts are rounded when stored. TotalPrice is never
            // written by the save procedure.
            string sql = "CREATE TABLE [dbo].[MuPay](\r\n\t[GMuPayID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[MuPayMahmooleID] [uniqueidentifier] NOT NULL,\r\n\t[GMuPayKalaID] [uniqueidentifier] NOT NULL,\r\n\t[GFOCostInfoID] [uniqueidentifier] NOT NULL,\r\n\t[PayDate] [nchar](10) NOT NULL,\r\n\t[PayPrice] [decimal](18, 0) NOT NULL,\r\n\t[TotalPrice] [money] NULL,\r\n\t[PardakhtTypeCode] [tinyint] NOT NULL,\r\n\t[GBankID] [uniqueidentifier] NULL,\r\n\t[GTankhahID] [uniqueidentifier] NULL,\r\n\t[GCashID] [uniqueidentifier] NULL,\r\n\t[GMoeinID] [uniqueidentifier] NULL,\r\n\t[GSubDetailID] [uniqueidentifier] NULL,\r\n\t[GSubDetailID5] [uniqueidentifier] NULL,\r\n\t[GSubDetailID6] [uniqueidentifier] NULL,\r\n\t[GSanadID] [uniqueidentifier] NULL,\r\n\t[Descript] [nvarchar](1500) NULL,\r\n\t[CreatedBy] [nvarchar](50) NULL,\r\n\t[CreatedDate] [nchar](10) NULL,\r\n\t[LastUpdatedBy] [nvarchar](50) NULL,\r\n\t[LastUpdatedDate] [nchar](10) NULL,\r\n CONSTRAINT [PK_MuPay] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GMuPayID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            // The ALTER TABLE and the view created below both need MuPay to exist, so the table is
            // created before them.
            this.ExecuteCommand(sql);

            // Rows inserted without an id get a new GUID. The save procedure always supplies its
            // own id anyway.
            sql = "ALTER TABLE [dbo].[MuPay] ADD  CONSTRAINT [DF_MuPay_GMuPayID]  DEFAULT (newid()) FOR [GMuPayID]";
            // GMuPayID is the clustered primary key, so two rows can never share an id; the save
            // procedure deletes the old row before inserting, which is how a resave avoids a
            // duplicate-key error.
            this.ExecuteCommand(sql);

            //usp_MuPayDelete Procedure
            sql = "CREATE PROCEDURE [dbo].[usp_MuPayDelete] (\r\n\t@GMuPayID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM [MuPay] WHERE [GMuPayID] = @GMuPayID";
            // usp_MuPayDelete removes only the MuPay row. The tblSanad header and the tblSanadrad
            // lines that the save procedure wrote for the payment stay in place. An unknown id
            // deletes nothing and raises no error.
            this.ExecuteCommand(sql);

            //usp_MuPayInsertUpdate Procedure
            sql = "CREATE PROCEDURE [dbo].[usp_MuPayInsertUpdate]\r\nAS\r\nSET NOCOUNT ON\r\nSELECT * FROM [MuPay]";
            // The procedure is first created as a placeholder and then replaced by the ALTER
            // below. This keeps the full body in one ALTER statement.
            this.ExecuteCommand(sql);

            // usp_MuPayInsertUpdate saves by delete-then-insert. It takes a new GUID when
            // @GMuPayID is null or matches the constant held in @EmptyGuid, and removes any MuPay
            // row with that id. It does the same for @GSanadID and deletes every tblSanadrad line
            // of that voucher, so the lines are rebuilt rather than added to. The debit line uses
            // FOCostInfo.GAccID. Each of its three sub-details comes from FOCostInfo when its kind
            // code is 1, from the MuOrder found through MuPayMahmoole when it is 2, and stays null
            // otherwise. @PardakhtTypeCode 1 to 4 picks the credit account; any other code leaves
            // it null.
            sql = "ALTER PROCEDURE [dbo].[usp_MuPayInsertUpdate] (\r\n\t@GMuPayID uniqueidentifier,\r\n\t@GFOCostInfoID uniqueidentifier,\r\n\t@MuPayMahmooleID uniqueidentifier,\r\n    @GMuPayKalaID uniqueidentifier,\r\n\t@PayDate nchar(10),\r\n\t@PayPrice decimal(18, 0),\r\n\t@PardakhtTypeCode tinyint,\r\n    @GBankID uniqueidentifier,\r\n    @GTankhahID uniqueidentifier,\r\n    @GCashID uniqueidentifier,\r\n    @GMoeinID uniqueidentifier,\r\n    @GSubDetailID uniqueidentifier,\r\n    @GSubDetailID5 uniqueidentifier,\r\n    @GSubDetailID6 uniqueidentifier,\r\n    @GSanadID uniqueidentifier,\r\n    @Descript nvarchar(1500),\r\n    @CreatedBy nvarchar(50),\r\n    @CreatedDate nchar(10),\r\n    @LastUpdatedBy nvarchar(50),\r\n    @LastUpdatedDate nchar(10),\r\n    @GCreatedBy uniqueidentifier,\r\n    @GLastUpdatedBy uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDeclare @GMuOrderID uniqueidentifier\r\nDeclare @EmptyGuid uniqueidentifier = '00000000-0000-0000-0000-000000000000'\r\nif (@GMuPayID = '00000000-0000-0000-0000-000000000000' Or @GMuPayID is null)\r\n\tSET @GMuPayID = NEWID()\r\nDELETE FROM [dbo].[MuPay] Where GMuPayID = @GMuPayID\r\nIF (@GSanadID = '00000000-0000-0000-0000-000000000000' Or @GSanadID is null)\r\n    Set @GSanadID = NEWID()\r\nDELETE FROM tblSanadrad WHERE GSanadID = @GSanadID\r\nSet @GMuOrderID = (Select Top 1 GMuOrderID From MuPayMahmoole Where MuPayMahmooleID = @MuPayMahmooleID)\r\nDECLARE @FinancialYear int = Cast(Substring(@PayDate,1,4) AS int);\r\nINSERT INTO [dbo].[MuPay]\r\n    ([GMuPayID]\r\n    ,[MuPayMahmooleID]\r\n    ,[GMuPayKalaID]\r\n    ,[GFOCostInfoID]\r\n    ,[PayDate]\r\n    ,[PayPrice]\r\n    ,[PardakhtTypeCode]\r\n    ,[GBankID]\r\n    ,[GTankhahID]\r\n    ,[GCashID]\r\n    ,[GMoeinID]\r\n    ,[GSubDetailID]\r\n    ,[GSubDetailID5]\r\n    ,[GSubDetailID6]\r\n    ,[GSanadID]\r\n    ,[Descript]\r\n    ,[CreatedBy]\r\n    ,[CreatedDate]\r\n    ,[LastUpdatedBy]\r\n    ,[LastUpdatedDate])\r\nVALUES (\r\n    @GMuPayID\r\n    ,@MuPayMahmooleID\r\n    ,@GMuPayKalaID\r\n    ,@GFOCostInfoID\r\n    ,@PayDate\r\n    ,@PayPrice\r\n    ,@PardakhtTypeCode\r\n    ,@GBankID\r\n    ,@GTankhahID\r\n    ,@GCashID\r\n    ,@GMoeinID\r\n    ,@GSubDetailID\r\n    ,@GSubDetailID5\r\n    ,@GSubDetailID6\r\n    ,@GSanadID\r\n    ,@Descript\r\n    ,@CreatedBy\r\n    ,@CreatedDate\r\n    ,@LastUpdatedBy\r\n    ,@LastUpdatedDate\r\n)\r\nIF EXISTS(SELECT TOP 1 1 FROM tblSanad Where GSanadID = @GSanadID)\r\n\tUPDATE tblSanad SET SanadDate = @PayDate, SanadDesc = @Descript, LastUpdatedBy = @GLastUpdatedBy, LastUpdatedDate = @LastUpdatedDate\r\n\tWHERE GSanadID = @GSanadID\r\nELSE\r\nBEGIN\r\n\tDECLARE @SanadNo_i int, @SanadMosalsal int, @SanadNo nvarchar(10)\r\n\tSELECT @SanadNo_i = ISNULL(MAX(CAST(SanadNo AS INT)), 0) FROM tblSanad  WHERE FinancialYear = @FinancialYear\r\n\tSELECT @SanadMosalsal = ISNULL(MAX(SanadMosalsal), 0) + 1 FROM tblSanad  WHERE FinancialYear = @FinancialYear\r\n\tSET @SanadNo = CAST(@SanadNo_i + 1 AS CHAR(6))\r\n\tSET @SanadNo = SUBSTRING('000000' + LTRIM(RTRIM(@SanadNo)),LEN(LTRIM(RTRIM(@SanadNo))) + 1,6)\r\n\tINSERT INTO tblSanad (GSanadID, SanadMosalsal, SanadNo, SanadDate, SanadDesc, OperKind, GOperID, OperID, [Status], CreatedBy, CreatedDate, FinancialYear)\r\n\t\tVALUES (@GSanadID, @SanadMosalsal, @SanadNo, @PayDate, @Descript, 113, @GMuPayID, 0, 0, @GCreatedBy, @CreatedDate, @FinancialYear)\r\n\tSELECT @GSanadID AS ID\r\nEnd\r\nDeclare @GDebitAccID uniqueidentifier, @GDebitSubDetailID uniqueidentifier,\r\n\t\t@GDebitSubDetailID5 uniqueidentifier, @GDebitSubDetailID6 uniqueidentifier,\r\n\t\t@SubDetailKindCode int, @SubDetailKindCode5 int, @SubDetailKindCode6 int\r\nDeclare @GCreditAccID uniqueidentifier, @GCreditSubDetailID uniqueidentifier,\r\n\t\t@GCreditSubDetailID5 uniqueidentifier, @GCreditSubDetailID6 uniqueidentifier\r\nSelect @GDebitAccID = GAccID, @SubDetailKindCode = SubDetailKindCode, @SubDetailKindCode5 = SubDetailKindCode5, @SubDetailKindCode6 = SubDetailKindCode6\r\n\tFrom FOCostInfo Where GFOCostInfoID = @GFOCostInfoID\r\nif (@SubDetailKindCode = 1)\r\n\t    Select @GDebitSubDetailID = GSubDetailID From FOCostInfo Where GFOCostInfoID = @GFOCostInfoID\r\nelse if (@SubDetailKindCode = 2)\r\n\tSelect @GDebitSubDetailID = GSubDetailID From MuOrder Where GMuOrderID = @GMuOrderID\r\nif (@SubDetailKindCode5 = 1)\r\n\t    Select @GDebitSubDetailID5 = GSubDetailID5 From FOCostInfo Where GFOCostInfoID = @GFOCostInfoID\r\nelse if (@SubDetailKindCode5 = 2)\r\n\tSelect @GDebitSubDetailID5 = GSubDetailID From MuOrder Where GMuOrderID = @GMuOrderID\r\nif (@SubDetailKindCode6 = 1)\r\n\t    Select @GDebitSubDetailID6 = GSubDetailID6 From FOCostInfo Where GFOCostInfoID = @GFOCostInfoID\r\nelse if (@SubDetailKindCode6 = 2)\r\n\tSelect @GDebitSubDetailID6 = GSubDetailID From MuOrder Where GMuOrderID = @GMuOrderID\r\nif (@PardakhtTypeCode = 1) --Bank\r\n\tSelect @GCreditAccID = GBankID , @GCreditSubDetailID = GBankSubDetailID4 ,\r\n\t\t\t@GCreditSubDetailID5 = GBankSubDetailID5 , @GCreditSubDetailID6 = GBankSubDetailID6\r\n\tFrom tblAccountNo Where GAccountId = @GBankID\r\nif (@PardakhtTypeCode = 2) --Tankhah\r\n\tSelect @GCreditAccID = GAccID , @GCreditSubDetailID = GTafzilID ,\r\n\t\t\t@GCreditSubDetailID5 = GTafzilID5 , @GCreditSubDetailID6 = GTafzilID6\r\n\tFrom TanKhah Where GTankhahID = @GTankhahID\r\nif (@PardakhtTypeCode = 3) --Cash\r\n\tSelect @GCreditAccID = GAccID , @GCreditSubDetailID = GTafzilID ,\r\n\t\t\t@GCreditSubDetailID5 = GTafzilID5 , @GCreditSubDetailID6 = GTafzilID6\r\n\tFrom Cash Where GCashID = @GCashID\r\nif (@PardakhtTypeCode = 4) --حساب خاص\r\n\tSelect @GCreditAccID = @GMoeinID , @GCreditSubDetailID = @GSubDetailID ,\r\n\t\t\t@GCreditSubDetailID5 = @GSubDetailID5 , @GCreditSubDetailID6 = @GSubDetailID6\r\nINSERT INTO tblSanadrad ([GSanadID], [GAccID], [Debit], [Credit], [AccKind], [SerialId],\r\n                        [Description], [GSubDetailID], [GSubDetailID5], [GSubDetailID6],\r\n                        [GCurrencyTypeID], [CurrencyPrice], [CurrencyRate])\r\nVALUES (@GSanadID, @GDebitAccID, @PayPrice, 0, '', 0, @Descript,\r\n            @GDebitSubDetailID, @GDebitSubDetailID5, @GDebitSubDetailID6, @EmptyGuid, 0, 0);\r\nINSERT INTO tblSanadrad ([GSanadID], [GAccID], [Debit], [Credit], [AccKind], [SerialId],\r\n                        [Description], [GSubDetailID], [GSubDetailID5], [GSubDetailID6],\r\n                        [GCurrencyTypeID], [CurrencyPrice], [CurrencyRate])\r\nVALUES (@GSanadID, @GCreditAccID, 0, @PayPrice, '', 0, @Descript,\r\n            @GCreditSubDetailID, @GCreditSubDetailID5, @GCreditSubDetailID6, @EmptyGuid, 0, 0)\r\nSELECT @GMuPayID AS GMuPayID";
            // If tblSanad already has the voucher, only its date, description and last-update
            // fields change. Otherwise a new header gets the next SanadMosalsal and SanadNo within
            // the year cut from @PayDate, and both start at 1 when that year has none. For a
            // maximum SanadNo of 41, 41 + 1 gives '42', '000000' + '42' is '00000042', and
            // SUBSTRING from position 3 for 6 gives '000042'. A new header adds a result set
            // holding its id before the final GMuPayID one, so a caller sees one or two result
            // sets. Both ledger lines carry @PayPrice, one as debit and one as credit, so the
            // voucher balances.
            this.ExecuteCommand(sql);

            // Placeholder view, replaced at once by the ALTER below.
            sql = "CREATE VIEW [dbo].[View_MuPay]\r\nAS\r\nSELECT * FROM dbo.MuPay";
            // A view, unlike a procedure, needs the objects it selects from to exist when it is
            // created, so even this placeholder must follow the table creation.
            this.ExecuteCommand(sql);

            // Payments with no matching FOCostInfo row or no voucher header drop out of this view,
            // because those two joins are inner. Every other lookup is a left join and yields
            // nulls when there is no match.
            sql = "ALTER VIEW [dbo].[View_MuPay]\r\nAS\r\nSELECT dbo.MuPay.GMuPayID, dbo.MuPay.MuPayMahmooleID, dbo.MuPay.GMuPayKalaID, dbo.MuPay.GFOCostInfoID, dbo.MuPay.PayDate, dbo.MuPay.PayPrice,\r\n    dbo.MuPay.PardakhtTypeCode, dbo.MuPay.GBankID, dbo.MuPay.GTankhahID, dbo.MuPay.GCashID, dbo.MuPay.GMoeinID, dbo.MuPay.GSubDetailID, dbo.MuPay.GSubDetailID5,\r\n    dbo.MuPay.GSubDetailID6, dbo.MuPay.GSanadID, dbo.MuPay.Descript, dbo.MuPay.CreatedBy, dbo.MuPay.CreatedDate, dbo.MuPay.LastUpdatedBy, dbo.MuPay.LastUpdatedDate,\r\n    dbo.FOCostInfo.FOCostCode, dbo.FOCostInfo.FOCostName, dbo.tblCoding.AccCode AS MoeinCode, dbo.tblCoding.AccName AS MoeinName, sdtl4.SubDetailName,\r\n    sdtl5.SubDetailName AS SubDetailName5, sdtl6.SubDetailName AS SubDetailName6, dbo.tblSanad.SanadNo, dbo.tblAccountNo.AccountName AS BankName, dbo.Cash.CashName,\r\n    dbo.TanKhah.TankhahName, dbo.MuPayMahmoole.GMuOrderID, dbo.FOCostInfo.FOCostKindCode, dbo.MuPayKala.GKalaID, dbo.FOCostInfo.OnKala, dbo.FOCostInfo.OnMahmoleh,\r\n\tQuantityV1 AS KalaQuantity, tblSanad.CreatedBy AS GCreatedBy, tblSanad.LastUpdatedBy AS GLastUpdatedBy\r\nFROM  dbo.MuPay INNER JOIN\r\n    dbo.FOCostInfo ON dbo.MuPay.GFOCostInfoID = dbo.FOCostInfo.GFOCostInfoID INNER JOIN\r\n    dbo.tblSanad ON dbo.MuPay.GSanadID = dbo.tblSanad.GSanadID LEFT OUTER JOIN\r\n    dbo.MuPayMahmoole ON dbo.MuPay.MuPayMahmooleID = dbo.MuPayMahmoole.MuPayMahmooleID LEFT OUTER JOIN\r\n    dbo.MuPayKala ON dbo.MuPay.GMuPayKalaID = dbo.MuPayKala.GMuPayKalaID LEFT OUTER JOIN\r\n    dbo.TanKhah ON dbo.MuPay.GTankhahID = dbo.TanKhah.GTankhahID LEFT OUTER JOIN\r\n    dbo.Cash ON dbo.MuPay.GCashID = dbo.Cash.GCashID LEFT OUTER JOIN\r\n    dbo.tblAccountNo ON dbo.MuPay.GBankID = dbo.tblAccountNo.GAccountId LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS sdtl6 ON dbo.MuPay.GSubDetailID6 = sdtl6.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS sdtl5 ON dbo.MuPay.GSubDetailID5 = sdtl5.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblSubDetailGroup AS sdtl4 ON dbo.MuPay.GSubDetailID = sdtl4.GSubDetailID LEFT OUTER JOIN\r\n    dbo.tblCoding ON dbo.MuPay.GMoeinID = dbo.tblCoding.GAccID";
            // The ALTER needs FOCostInfo, tblSanad, tblCoding, MuPayMahmoole, MuPayKala, TanKhah,
            // Cash, tblAccountNo and tblSubDetailGroup to exist when it runs. tblSubDetailGroup is
            // joined three times, as sdtl4, sdtl5 and sdtl6, once for each sub-detail column.
            // GCreatedBy and GLastUpdatedBy come from the voucher header, not from the text
            // CreatedBy and LastUpdatedBy columns of MuPay. A payment saved through the procedure
            // has a header when it is saved, so the inner join on tblSanad keeps it.
            this.ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates the lot table and its CRUD procedures. These can also delete or list every lot
        /// that belongs to one pre-factor master.
        /// </summary>
        private void MuMahmoole()
        {
            // The table has both an identity number and a GUID, but the primary key is the GUID
            // only.
            string sql = "CREATE TABLE [dbo].[MuMahmoole](\r\n\t[MuMahmooleID] [int] IDENTITY(1,1) NOT NULL,\r\n\t[GMuMahmooleID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[MahmooleNo] [nvarchar](50) NOT NULL,\r\n\t[RegisterDate] [datetime] NOT NULL,\r\n\t[GPreFactorMasterID] [uniqueidentifier] NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n CONSTRAINT [PK_MuMahmoole] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GMuMahmooleID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            // RegisterDate is a real datetime here, unlike the text dates of MuPay. IDENTITY fills
            // MuMahmooleID, starting at 1 and stepping by 1. None of the procedures below writes
            // GCompanyID, so it stays null for rows added through them.
            this.ExecuteCommand(sql);

            // Only rows inserted without a GMuMahmooleID use this default, because
            // usp_MuMahmooleInsert always passes its own NEWID value.
            sql = "ALTER TABLE [dbo].[MuMahmoole] ADD  CONSTRAINT [DF_MuMahmoole_GMuMahmooleID]  DEFAULT (newid()) FOR [GMuMahmooleID]";
            this.ExecuteCommand(sql);

            //usp_MuMahmooleDelete Procedure
            sql = "CREATE PROCEDURE [dbo].[usp_MuMahmooleDelete] (\r\n\t@GMuMahmooleID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[MuMahmoole]\r\nWHERE\r\n\t[GMuMahmooleID] = @GMuMahmooleID";
            // Deletes by the GUID key, so at most one row goes. An unknown id removes nothing and
            // gives no error, and MuKalaMahmoole rows are not touched.
            this.ExecuteCommand(sql);

            //usp_MuMahmooleDeleteByPreFactorMasterID Procedure
            sql = "CREATE PROCEDURE [dbo].[usp_MuMahmooleDeleteByPreFactorMasterID] (\r\n\t@GPreFactorMasterID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[MuMahmoole]\r\nWHERE\r\n\t[GPreFactorMasterID] = @GPreFactorMasterID";
            // Removes every lot of one pre-factor master in a single statement. No foreign key
            // ties MuMahmoole to MuKalaMahmoole, so clearing a master also needs
            // usp_MuKalaMahmooleDeleteByPreFactorMasterID.
            this.ExecuteCommand(sql);

            //usp_MuMahmooleInsert Procedure
            sql = "CREATE PROCEDURE [dbo].[usp_MuMahmooleInsert] (\r\n\t@GPreFactorMasterID uniqueidentifier,\r\n\t@MahmooleNo nvarchar(50),\r\n\t@RegisterDate datetime\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDeclare @GMuMahmooleID uniqueidentifier\r\nSet @GMuMahmooleID = newid()\r\nINSERT INTO [MuMahmoole] (\r\n\tGMuMahmooleID,\r\n\t[GPreFactorMasterID],\r\n\t[MahmooleNo],\r\n\t[RegisterDate]\r\n) VALUES (\r\n\t@GMuMahmooleID,\r\n\t@GPreFactorMasterID,\r\n\t@MahmooleNo,\r\n\t@RegisterDate\r\n)\r\nSELECT @GMuMahmooleID AS id";
            // usp_MuMahmooleInsert creates the GUID itself and returns it in a column named id.
            // The table assigns the identity number, but the procedure does not return it.
            // MahmooleNo is not checked for duplicates, so two lots may share a number.
            this.ExecuteCommand(sql);

            //usp_MuMahmooleSelect Procedure
            sql = "CREATE PROCEDURE [dbo].[usp_MuMahmooleSelect] (\r\n\t@GMuMahmooleID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT *\r\nFROM\r\n\t[MuMahmoole]\r\nWHERE\r\n\t[GMuMahmooleID] = @GMuMahmooleID";
            // Returns zero or one row, since GMuMahmooleID is the primary key.
            this.ExecuteCommand(sql);

            //usp_MuMahmooleSelectAll Procedure
            sql = "CREATE PROCEDURE [dbo].[usp_MuMahmooleSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT *\r\nFROM [MuMahmoole]";
            // Lists the whole table with no filter on GCompanyID or on the master.
            this.ExecuteCommand(sql);

            //usp_MuMahmooleSelectAllByPreFactorMasterID Procedure
            sql = "CREATE PROCEDURE [dbo].[usp_MuMahmooleSelectAllByPreFactorMasterID] (\r\n\t    @GPreFactorMasterID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT *\r\nFROM\r\n\t[MuMahmoole]\r\nWHERE\r\n\t[GPreFactorMasterID] = @GPreFactorMasterID";
            // Returns the same columns as usp_MuMahmooleSelect, filtered on the master. A master
            // with no lots gives an empty result set.
            this.ExecuteCommand(sql);

            //usp_MuMahmooleUpdate Procedure
            sql = "CREATE PROCEDURE [dbo].[usp_MuMahmooleUpdate] (\r\n\t@GMuMahmooleID uniqueidentifier,\r\n\t@GPreFactorMasterID uniqueidentifier,\r\n\t@MahmooleNo nvarchar(50),\r\n\t@RegisterDate datetime\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[MuMahmoole]\r\nSET\r\n\t[GPreFactorMasterID] = @GPreFactorMasterID,\r\n\t[MahmooleNo] = @MahmooleNo,\r\n\t[RegisterDate] = @RegisterDate\r\nWHERE\r\n\t[GMuMahmooleID] = @GMuMahmooleID";
            // All three columns are overwritten, so a caller must send the current values of any
            // fields it does not mean to change. A null @GPreFactorMasterID detaches the lot from
            // its master. An unknown id updates no row and raises no error.
            this.ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates the goods-per-lot table and its CRUD procedures. The select procedures
        /// inner-join tblKala, so a row whose goods are missing there is never returned.
        /// </summary>
        private void MuKalaMahmoole()
        {
            // Amount keeps four decimal places, but the insert and update procedures take only
            // two. A third or fourth decimal is rounded before it is stored.
            string sql = "CREATE TABLE [dbo].[MuKalaMahmoole](\r\n\t[MuKalaMahmooleID] [int] IDENTITY(1,1) NOT NULL,\r\n\t[Amount] [decimal](18, 4) NOT NULL,\r\n\t[GMuKalaMahmooleID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[GKalaID] [uniqueidentifier] NULL,\r\n\t[GPreFactorMasterID] [uniqueidentifier] NULL,\r\n CONSTRAINT [PK_MuKalaMahmoole] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GMuKalaMahmooleID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            // The insert procedure can save a row whose GKalaID is null, but that row never
            // appears in the three select procedures below. As a worked case of the rounding, an
            // @Amount of 2.345 becomes 2.35 as decimal(18, 2) and is stored as 2.3500.
            this.ExecuteCommand(sql);

            // As with MuMahmoole, the insert procedure supplies its own GUID, so this default only
            // serves other inserts.
            sql = "ALTER TABLE [dbo].[MuKalaMahmoole] ADD  CONSTRAINT [DF_MuKalaMahmoole_GMuKalaMahmooleID] DEFAULT (newid()) FOR [GMuKalaMahmooleID]";
            this.ExecuteCommand(sql);

            //usp_MuKalaMahmooleDelete Procedure
            sql = "CREATE PROCEDURE [dbo].[usp_MuKalaMahmooleDelete] (\r\n\t@GMuKalaMahmooleID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[MuKalaMahmoole]\r\nWHERE\r\n\t[GMuKalaMahmooleID] = @GMuKalaMahmooleID";
            // Deletes one row by its GUID, and a missing id is not an error.
            this.ExecuteCommand(sql);

            //usp_MuKalaMahmooleDeleteByPreFactorMasterID Procedure
            sql = "CREATE PROCEDURE [dbo].[usp_MuKalaMahmooleDeleteByPreFactorMasterID] (\r\n\t@GPreFactorMasterID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[MuKalaMahmoole]\r\nWHERE\r\n\t[GPreFactorMasterID] = @GPreFactorMasterID";
            // Clears every goods row of one master. The lot rows of that master need
            // usp_MuMahmooleDeleteByPreFactorMasterID as well.
            this.ExecuteCommand(sql);

            //usp_MuKalaMahmooleInsert Procedure
            sql = "CREATE PROCEDURE [dbo].[usp_MuKalaMahmooleInsert] (\r\n\t@GPreFactorMasterID uniqueidentifier,\r\n\t@GKalaID uniqueidentifier,\r\n\t@Amount decimal(18, 2)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GMuKalaMahmooleID uniqueidentifier\r\nSET @GMuKalaMahmooleID = NEWID()\r\nINSERT INTO [MuKalaMahmoole] (\r\n\t[GMuKalaMahmooleID],\r\n\t[GPreFactorMasterID],\r\n\t[GKalaID],\r\n\t[Amount]\r\n) VALUES (\r\n\t@GMuKalaMahmooleID,\r\n\t@GPreFactorMasterID,\r\n\t@GKalaID,\r\n\t@Amount\r\n)\r\nSELECT @GMuKalaMahmooleID AS GMuKalaMahmooleID";
            // The new id comes back in a column named GMuKalaMahmooleID, whereas
            // usp_MuMahmooleInsert names its column id, so a caller that reads the result by name
            // must use each procedure's own column. Nothing stops the same GKalaID from being
            // added twice under one master.
            this.ExecuteCommand(sql);

            //usp_MuKalaMahmooleSelect Procedure
            sql = "CREATE PROCEDURE [dbo].[usp_MuKalaMahmooleSelect] (\r\n\t@GMuKalaMahmooleID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT dbo.MuKalaMahmoole.GMuKalaMahmooleID,dbo.MuKalaMahmoole.MuKalaMahmooleID, dbo.MuKalaMahmoole.GPreFactorMasterID, dbo.MuKalaMahmoole.GKalaID,\r\n       dbo.MuKalaMahmoole.Amount, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1\r\nFROM   dbo.MuKalaMahmoole INNER JOIN dbo.tblKala ON dbo.MuKalaMahmoole.GKalaID = dbo.tblKala.GKalaID\r\nWHERE [GMuKalaMahmooleID] = @GMuKalaMahmooleID";
            // Adds KalaNo, KalaName and vahed1 from tblKala to the row. An existing row whose
            // goods are gone from tblKala returns an empty result, the same as an unknown id.
            this.ExecuteCommand(sql);

            //usp_MuKalaMahmooleSelectAll Procedure
            sql = "CREATE PROCEDURE [dbo].[usp_MuKalaMahmooleSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT dbo.MuKalaMahmoole.GMuKalaMahmooleID,dbo.MuKalaMahmoole.MuKalaMahmooleID, dbo.MuKalaMahmoole.GPreFactorMasterID, dbo.MuKalaMahmoole.GKalaID,\r\n       dbo.MuKalaMahmoole.Amount, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1\r\nFROM   dbo.MuKalaMahmoole INNER JOIN dbo.tblKala ON dbo.MuKalaMahmoole.GKalaID = dbo.tblKala.GKalaID";
            // Returns every row in the table that has a match in tblKala, across all masters.
            this.ExecuteCommand(sql);

            //usp_MuKalaMahmooleSelectAllByPreFactorMasterID Procedure
            sql = "CREATE PROCEDURE [dbo].[usp_MuKalaMahmooleSelectAllByPreFactorMasterID] (\r\n\t@GPreFactorMasterID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT dbo.MuKalaMahmoole.GMuKalaMahmooleID,dbo.MuKalaMahmoole.MuKalaMahmooleID, dbo.MuKalaMahmoole.GPreFactorMasterID, dbo.MuKalaMahmoole.GKalaID,\r\n       dbo.MuKalaMahmoole.Amount, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1\r\nFROM   dbo.MuKalaMahmoole INNER JOIN dbo.tblKala ON dbo.MuKalaMahmoole.GKalaID = dbo.tblKala.GKalaID\r\nWHERE [GPreFactorMasterID] = @GPreFactorMasterID";
            // Gives a caller the rows for one master. With no ORDER BY, the rows come back in no
            // fixed order.
            this.ExecuteCommand(sql);

            //usp_MuKalaMahmooleUpdate Procedure
            sql = "CREATE PROCEDURE [dbo].[usp_MuKalaMahmooleUpdate] (\r\n\t@GMuKalaMahmooleID uniqueidentifier,\r\n\t@GPreFactorMasterID uniqueidentifier,\r\n\t@GKalaID uniqueidentifier,\r\n\t@Amount decimal(18, 2)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[MuKalaMahmoole]\r\nSET\r\n\t[GPreFactorMasterID] = @GPreFactorMasterID,\r\n\t[GKalaID] = @GKalaID,\r\n\t[Amount] = @Amount\r\nWHERE\r\n\t[GMuKalaMahmooleID] = @GMuKalaMahmooleID";
            // Overwrites the master, goods and amount together, with the same two-decimal rounding
            // as the insert. An unknown id changes nothing.
            this.ExecuteCommand(sql);
        }
    }
}
