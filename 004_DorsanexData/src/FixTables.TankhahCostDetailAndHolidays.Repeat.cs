/*
 * Brings a SQL Server database's schema up to date by sending fixed T-SQL batches through
 * ExecuteCommand, which comes from the rest of the partial class. The batches cover several areas:
 * new columns, an insert procedure and a view for TankhahCostDetail; the Moghayerat master, detail
 * and resolve tables with a master view; the Holidays, HoliStatus and Notes tables with the
 * Holidays procedures; and two procedures that merge the tblSanadrad lines of one GSanadID. Each
 * method sends its statements one after another. It checks ExecuteCommand's boolean result only to
 * decide whether a one-off backfill UPDATE runs. Within a method, order matters: columns are added
 * before the procedures and views that name them. The only other class state used is m_GCompanyID.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Adds columns to TankhahCostDetail in several separate ALTER batches, backfills two of
        /// them, then redefines usp_TankhahCostDetailInsert and View_TankhahCostDetail so they read
        /// and write the new columns. The ALTER PROCEDURE and ALTER VIEW statements must come last,
        /// because they reference columns that the earlier batches create. They also require the
        /// procedure and view to exist already.
        /// </summary>
        private void TankhahCostDetail()
        {
            string SQLString = "ALTER TABLE dbo.TankhahCostDetail ADD" +
	        	                "\r\n        \tTankhahCostTypeCode tinyint NULL," +
	        	                "\r\n        \tGReceiptStockID uniqueidentifier NULL";
                // The UPDATE that follows has no WHERE clause, so it sets TankhahCostTypeCode to 1
                // on every row. It runs only when ExecuteCommand returns true for this ALTER. SQL
                // Server rejects adding a column that already exists, so on a later run the ALTER
                // fails and codes saved since the column was added are not reset to 1.
                if (ExecuteCommand(SQLString))
                {
                    SQLString = "UPDATE TankhahCostDetail SET TankhahCostTypeCode = 1";
                    ExecuteCommand(SQLString);
                }

            // VatKind, MashmolKind and GSubDetailIDVAT are added as nullable columns with no
            // default, so existing rows hold NULL. The insert procedure below writes 0 or its
            // parameter value for new rows.
            SQLString = "ALTER TABLE dbo.TankhahCostDetail ADD [VatKind] int";
            ExecuteCommand(SQLString);

            SQLString = "ALTER TABLE dbo.TankhahCostDetail ADD [MashmolKind] int";
            ExecuteCommand(SQLString);

            SQLString = "ALTER TABLE dbo.TankhahCostDetail ADD [GSubDetailIDVAT] uniqueidentifier";
            ExecuteCommand(SQLString);

            // The four customer-side columns are added one per batch. A column that already exists
            // makes only its own ALTER fail, and the other columns can still be added.
            SQLString = "ALTER TABLE dbo.TankhahCostDetail ADD GCustomerId uniqueidentifier NULL";
            ExecuteCommand(SQLString);

            SQLString = "ALTER TABLE dbo.TankhahCostDetail ADD GCustAccId uniqueidentifier NULL";
            ExecuteCommand(SQLString);

            SQLString = "ALTER TABLE dbo.TankhahCostDetail ADD GCustSubDetailId4 uniqueidentifier NULL";
            ExecuteCommand(SQLString);

            SQLString = "ALTER TABLE dbo.TankhahCostDetail ADD GCustSubDetailId5 uniqueidentifier NULL";
            ExecuteCommand(SQLString);

            SQLString = "ALTER TABLE dbo.TankhahCostDetail ADD GCustSubDetailId6 uniqueidentifier NULL";
            ExecuteCommand(SQLString);

            SQLString = "ALTER TABLE dbo.TankhahCostDetail ADD CreatedBy uniqueidentifier NULL, CreatedDate datetime NULL";
            ExecuteCommand(SQLString);
            // Copies the creator and creation time from the parent TankhahCost row. The WHERE
            // CreatedBy IS NULL filter limits the update to rows not filled yet, so running it
            // again leaves earlier values alone. Because of the INNER JOIN, detail rows with no
            // matching TankhahCost stay NULL.
            SQLString = "UPDATE dbo.TankhahCostDetail SET" +
	        	        "\r\n\tCreatedBy = dbo.TankhahCost.CreatedBy," +
	        	        "\r\n\tCreatedDate = CASE LEN(dbo.TankhahCost.CreatedDate) WHEN 10 THEN dbo.DateSHDTOMD(dbo.TankhahCost.CreatedDate) ELSE GETDATE() END" +
                        "\r\nFROM  dbo.TankhahCostDetail INNER JOIN dbo.TankhahCost ON dbo.TankhahCostDetail.GTankhahCostID = TankhahCost.GTankhahCostID" +
                        "\r\nWHERE dbo.TankhahCostDetail.CreatedBy IS NULL";
            ExecuteCommand(SQLString);

            // ModirOk is NOT NULL, so it needs the named DEFAULT 0. SQL Server fills existing rows
            // with that default while adding the column. Without it, the ALTER would fail on a
            // non-empty table.
            SQLString = "ALTER TABLE dbo.TankhahCostDetail ADD" +
	        	        "\r\n\tOperDate nvarchar(10) NULL," +
	        	        "\r\n\tTarafHesabName nvarchar(250) NULL," +
	        	        "\r\n\tManbaKharj nvarchar(500) NULL," +
	        	        "\r\n\tModirOk bit NOT NULL CONSTRAINT DF_TankhahCostDetail_ModirOk DEFAULT 0," +
	        	        "\r\n\tModirDesc nvarchar(500) NULL";
            ExecuteCommand(SQLString);

            // The first fourteen parameters, through @tankhahCostTypeCode, have no defaults, so
            // every caller must pass them. All later parameters are optional, so a call that
            // passes only the first fourteen still succeeds. Omitted values get 0, NULL, or the
            // literal default shown for each parameter.
            SQLString = "ALTER PROCEDURE [dbo].[usp_TankhahCostDetailInsert]" +
	        	        "\r\n(" +
                        "\r\n    @GTankhahCostID uniqueidentifier," +
                        "\r\n    @GAccID uniqueidentifier," +
                        "\r\n    @Description nvarchar(100)," +
                        "\r\n    @GSubDetailID uniqueidentifier," +
                        "\r\n    @GSubDetailID5 uniqueidentifier," +
                        "\r\n    @GSubDetailID6 uniqueidentifier," +
                        "\r\n    @GCurrencyTypeID uniqueidentifier," +
                        "\r\n    @CurrencyPrice money," +
                        "\r\n    @CurrencyRate money," +
                        "\r\n    @FactorNo nvarchar(50)," +
                        "\r\n    @Price decimal(18, 0)," +
                        "\r\n    @GCompanyID uniqueidentifier," +
                        "\r\n    @GReceiptStockID uniqueidentifier," +
                        "\r\n    @tankhahCostTypeCode tinyint," +
	        	        "\r\n    @VatKind int = 0," +
	        	        "\r\n    @MashmolKind int = 0," +
	        	        "\r\n    @GSubDetailIDVAT uniqueidentifier = '00000000-0000-0000-0000-000000000000'," +
	        	        "\r\n    @GCustomerId uniqueidentifier = '00000000-0000-0000-0000-000000000000'," +
	        	        "\r\n    @GCustAccId uniqueidentifier = '00000000-0000-0000-0000-000000000000'," +
	        	        "\r\n    @GCustSubDetailId4 uniqueidentifier = '00000000-0000-0000-0000-000000000000'," +
	        	        "\r\n    @GCustSubDetailId5 uniqueidentifier = '00000000-0000-0000-0000-000000000000'," +
	        	        "\r\n    @GCustSubDetailId6 uniqueidentifier = '00000000-0000-0000-0000-000000000000'," +
	        	        "\r\n    @CreatedBy uniqueidentifier = '00000000-0000-0000-0000-000000000000'," +
	        	        "\r\n    @CreatedDate datetime = NULL," +
	        	        "\r\n    @OperDate nvarchar(10) = NULL," +
	        	        "\r\n\t@TarafHesabName nvarchar(250) = NULL," +
	        	        "\r\n\t@ManbaKharj nvarchar(500) = NULL," +
	        	        "\r\n\t@ModirOk bit = 0," +
	        	        "\r\n\t@ModirDesc nvarchar(500) = NULL" +
                        "\r\n)" +
                        "\r\nAS" +
                        "\r\nSET NOCOUNT ON" +
                        "\r\nDeclare @Gid uniqueidentifier" +
                        "\r\nSet @Gid = NEWID()" +
                        "\r\nINSERT INTO [TankhahCostDetail] (" +
                        "\r\n    [GTankhahCostDetailID]," +
                        "\r\n    [GTankhahCostID]," +
                        "\r\n    [GAccID]," +
                        "\r\n    [Description]," +
                        "\r\n    [GSubDetailID]," +
                        "\r\n    [GSubDetailID5]," +
                        "\r\n    [GSubDetailID6]," +
                        "\r\n    [GCurrencyTypeID]," +
                        "\r\n    [CurrencyPrice]," +
                        "\r\n    [CurrencyRate]," +
                        "\r\n    [FactorNo]," +
                        "\r\n    [Price]," +
                        "\r\n    [GCompanyID]," +
                        "\r\n    [GReceiptStockID]," +
                        "\r\n    [tankhahCostTypeCode]," +
                        "\r\n    [VATKind]," +
                        "\r\n    [MashmolKind]," +
                        "\r\n    [GSubDetailIDVAT]," +
                        "\r\n    [GCustomerId]," +
                        "\r\n    [GCustAccId]," +
                        "\r\n    [GCustSubDetailId4]," +
                        "\r\n    [GCustSubDetailId5]," +
                        "\r\n    [GCustSubDetailId6]," +
                        "\r\n    [CreatedBy]," +
                        "\r\n    [CreatedDate]," +
                        "\r\n    [OperDate]," +
                        "\r\n\t[TarafHesabName]," +
                        "\r\n\t[ManbaKharj]," +
                        "\r\n\t[ModirOk]," +
                        "\r\n\t[ModirDesc]" +
                        "\r\n) VALUES (" +
                        "\r\n    @Gid," +
                        "\r\n    @GTankhahCostID," +
                        "\r\n    @GAccID," +
                        "\r\n    @Description," +
                        "\r\n    @GSubDetailID," +
                        "\r\n    @GSubDetailID5," +
                        "\r\n    @GSubDetailID6," +
                        "\r\n    @GCurrencyTypeID," +
                        "\r\n    @CurrencyPrice," +
                        "\r\n    @CurrencyRate," +
                        "\r\n    @FactorNo," +
                        "\r\n    @Price," +
                        "\r\n    @GCompanyID," +
                        "\r\n    @GReceiptStockID," +
                        "\r\n    @tankhahCostTypeCode," +
                        "\r\n    @VATKind," +
                        "\r\n    @MashmolKind," +
                        "\r\n    @GSubDetailIDVAT," +
                        "\r\n    @GCustomerId," +
                        "\r\n    @GCustAccId," +
                        "\r\n    @GCustSubDetailId4," +
                        "\r\n    @GCustSubDetailId5," +
                        "\r\n    @GCustSubDetailId6," +
                        "\r\n    @CreatedBy," +
                        "\r\n    @CreatedDate," +
                        "\r\n    @OperDate," +
                        "\r\n\t@TarafHesabName," +
                        "\r\n\t@ManbaKharj," +
                        "\r\n\t@ModirOk," +
                        "\r\n\t@ModirDesc" +
                        "\r\n)" +
                        "\r\nSELECT @Gid AS GTankhahCostDetailID";
            ExecuteCommand(SQLString);

            // Every join is a LEFT OUTER JOIN, so each TankhahCostDetail row appears exactly once
            // even when a lookup row is missing; the missing lookup columns come back NULL.
            // tblSubDetailGroup is joined six times under different aliases, three for the cost
            // side and three for the customer side. tblCoding is joined twice, once for GAccID and
            // once for GCustAccId.
            SQLString = "ALTER VIEW [dbo].[View_TankhahCostDetail]"+
	        	        "\r\nAS"+
	        	        "\r\nSELECT TKD.GTankhahCostDetailID, TKD.GTankhahCostID, TKD.GAccID, TKD.[Description], TKD.GSubDetailID, TKD.GSubDetailID5, TKD.GSubDetailID6,"+
                        "\r\n    TKD.GCurrencyTypeID, TKD.CurrencyPrice, TKD.CurrencyRate, TKD.FactorNo, TKD.Price, CT.CurrencyTypeName, Cdi.AccCode, Cdi.AccName,"+
	        	        "\r\n    SDtl4.SubDetailName, SDtl4.SubDetailCode, SDtl5.SubDetailName AS SubDetailName5, SDtl5.SubDetailCode AS SubDetailCode5,"+
	        	        "\r\n    SDtl6.SubDetailName AS SubDetailName6, SDtl6.SubDetailCode AS SubDetailCode6, TKD.TankhahCostDetailID, TKD.GCompanyID,"+
	        	        "\r\n    TKD.TankhahCostTypeCode, TKD.GReceiptStockID, TS.ReceiptStockNo, TKD.VATKind, TKD.MashmolKind, TKD.GSubDetailIDVAT, TKD.GCustomerId,"+
	        	        "\r\n    Cst.CustNo, cst.CustName, GCustAccId, GCustSubDetailId4, GCustSubDetailId5, GCustSubDetailId6, Ccod.AccCode AS CustAccCode,"+
	        	        "\r\n\tCcod.AccName AS CustAccName, CSDtl4.SubDetailName AS CustSubDetailName4, CSDtl4.SubDetailCode AS CustSubDetailCode4,"+
	        	        "\r\n\tCSDtl5.SubDetailName AS CustSubDetailName5, CSDtl5.SubDetailCode AS CustSubDetailCode5, CSDtl6.SubDetailName AS CustSubDetailName6,"+
	        	        "\r\n\tCSDtl6.SubDetailCode AS CustSubDetailCode6, TKD.CreatedBy, TKD.CreatedDate, TKD.OperDate, TKD.TarafHesabName, TKD.ManbaKharj, TKD.ModirOk, TKD.ModirDesc"+
	        	        "\r\nFROM  dbo.TankhahCostDetail AS TKD LEFT OUTER JOIN"+
                        "\r\n    dbo.tblReceiptStock AS TS ON TKD.GReceiptStockID = TS.GReceiptStockID LEFT OUTER JOIN"+
                        "\r\n    dbo.CurrencyType AS CT ON TKD.GCurrencyTypeID = CT.GCurrencyTypeID LEFT OUTER JOIN"+
                        "\r\n    dbo.tblCoding AS Cdi ON TKD.GAccID = Cdi.GAccID LEFT OUTER JOIN"+
                        "\r\n    dbo.tblSubDetailGroup AS SDtl4 ON TKD.GSubDetailID = SDtl4.GSubDetailID LEFT OUTER JOIN"+
                        "\r\n    dbo.tblSubDetailGroup AS SDtl5 ON TKD.GSubDetailID5 = SDtl5.GSubDetailID LEFT OUTER JOIN"+
                        "\r\n    dbo.tblSubDetailGroup AS SDtl6 ON TKD.GSubDetailID6 = SDtl6.GSubDetailID LEFT OUTER JOIN"+
                        "\r\n    dbo.tblCustomer AS Cst ON Cst.GCustomerID = TKD.GCustomerId LEFT OUTER JOIN" +
	        	        "\r\n    dbo.tblCoding AS Ccod ON TKD.GCustAccId = Ccod.GAccID LEFT OUTER JOIN"+
	        	        "\r\n    dbo.tblSubDetailGroup AS CSdtl4 ON TKD.GCustSubDetailId4 = CSdtl4.GSubDetailID LEFT OUTER JOIN"+
	        	        "\r\n    dbo.tblSubDetailGroup AS CSdtl5 ON TKD.GCustSubDetailId5 = CSdtl5.GSubDetailID LEFT OUTER JOIN"+
	        	        "\r\n    dbo.tblSubDetailGroup AS CSdtl6 ON TKD.GCustSubDetailId6 = CSdtl6.GSubDetailID";
            ExecuteCommand(SQLString);
        }

        /// <summary>
        /// Creates the Moghayerat tables and the master view. No foreign keys are declared:
        /// MoghayeratBankiDetail.GMoghayeratID and MoghayeratResolve.GMoghayeratDetailID are plain
        /// nullable columns, so the database does not enforce their links to a parent row.
        /// </summary>
        private void MoghayeratBanki()
        {
            // GMoghayeratID is the primary key and defaults to newid(). GAccountID is NOT NULL
            // with no default, so every insert must supply an account. MoghayeratTime defaults to
            // N'00:00' and MoghayeratMosalsal defaults to 0.
            string SQLString = "CREATE TABLE [dbo].[MoghayeratBankiMaster](" +
	        	                "\r\n                            \t[MoghayeratDate] [char](10) NOT NULL," +
	        	                "\r\n                            \t[MoghayeratDesc] [nvarchar](150) NULL," +
	        	                "\r\n                            \t[Status] [char](1) NULL," +
	        	                "\r\n                            \t[CreatedDate] [char](10) NULL," +
	        	                "\r\n                            \t[LastUpdatedDate] [char](10) NULL," +
	        	                "\r\n                            \t[OkDate] [char](10) NULL," +
	        	                "\r\n                            \t[FinancialYear] [int] NULL," +
	        	                "\r\n                            \t[FinancialMonth] [int] NULL," +
	        	                "\r\n                            \t[GMoghayeratID] [uniqueidentifier] PRIMARY KEY ROWGUIDCOL DEFAULT (newid()) NOT NULL," +
	        	                "\r\n                            \t[CreatedBy] [uniqueidentifier] NULL," +
	        	                "\r\n                            \t[LastUpdatedBy] [uniqueidentifier] NULL," +
	        	                "\r\n                            \t[OkBy] [uniqueidentifier] NULL," +
	        	                "\r\n                            \t[MoghayeratMosalsal] [int] NOT NULL DEFAULT ((0))," +
	        	                "\r\n                            \t[DeletedBy] [uniqueidentifier] NULL," +
	        	                "\r\n                            \t[DeletedDate] [nvarchar](10) NULL," +
	        	                "\r\n                            \t[MoghayeratNote1] [nvarchar](500) NULL," +
	        	                "\r\n                            \t[MoghayeratNote2] [nvarchar](500) NULL," +
	        	                "\r\n                            \t[MoghayeratNote3] [nvarchar](500) NULL," +
	        	                "\r\n                            \t[MoghayeratTime] [nvarchar](5) NOT NULL DEFAULT (N'00:00')," +
	        	                "\r\n                            \t[GAccountID] [uniqueidentifier] NOT NULL)";
            ExecuteCommand(SQLString);

            // The view is sent first as CREATE and then again as ALTER with the same text. CREATE
            // fails when the view already exists, and ALTER fails when it does not. Sending both
            // leaves the view with this definition in either case.
            SQLString = "CREATE VIEW [dbo].[View_MoghayeratMaster]" +
	        	        "\r\n                        AS" +
	        	        "\r\n                        SELECT        dbo.MoghayeratBankiMaster.* ,dbo.tblAccountNo.AccountName, dbo.tblAccountNo.AccountNo, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, TUA_User_2.uName AS OkName" +
	        	        "\r\n                        FROM            dbo.MoghayeratBankiMaster INNER JOIN" +
                        "\r\n                         dbo.tblAccountNo ON dbo.MoghayeratBankiMaster.GAccountID = dbo.tblAccountNo.GAccountId INNER JOIN" +
                        "\r\n                         dbo.TUA_User ON dbo.MoghayeratBankiMaster.CreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN" +
                        "\r\n                         dbo.TUA_User AS TUA_User_1 ON dbo.MoghayeratBankiMaster.LastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN" +
                        "\r\n                         dbo.TUA_User AS TUA_User_2 ON dbo.MoghayeratBankiMaster.OkBy = TUA_User_2.GuCode";
            ExecuteCommand(SQLString);

            SQLString = "ALTER VIEW [dbo].[View_MoghayeratMaster]" +
                        "\r\n                        AS" +
                        "\r\n                        SELECT        dbo.MoghayeratBankiMaster.* ,dbo.tblAccountNo.AccountName, dbo.tblAccountNo.AccountNo, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, TUA_User_2.uName AS OkName" +
                        "\r\n                        FROM            dbo.MoghayeratBankiMaster INNER JOIN" +
                        "\r\n                         dbo.tblAccountNo ON dbo.MoghayeratBankiMaster.GAccountID = dbo.tblAccountNo.GAccountId INNER JOIN" +
                        "\r\n                         dbo.TUA_User ON dbo.MoghayeratBankiMaster.CreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN" +
                        "\r\n                         dbo.TUA_User AS TUA_User_1 ON dbo.MoghayeratBankiMaster.LastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN" +
                        "\r\n                         dbo.TUA_User AS TUA_User_2 ON dbo.MoghayeratBankiMaster.OkBy = TUA_User_2.GuCode";
            ExecuteCommand(SQLString);

            // Debit and Credit are NOT NULL with no default, so every insert must supply both
            // values. CurrencyPrice, CurrencyRate and IsMogheyarat default to 0, and the row key
            // defaults to newid().
            SQLString = "CREATE TABLE [dbo].[MoghayeratBankiDetail](" +
                        "\r\n                        \t[RegDate] nchar(10) NOT NULL," +
                        "\r\n                        \t[Debit] [numeric](18, 0) NOT NULL," +
                        "\r\n                        \t[Credit] [numeric](18, 0) NOT NULL," +
                        "\r\n                        \t[PegiryNo] nvarchar(50) NULL," +
                        "\r\n                        \t[Description] [nvarchar](500) NULL," +
                        "\r\n                        \t[CurrencyPrice] [money] DEFAULT ((0)) NOT NULL," +
                        "\r\n                        \t[CurrencyRate] [money] DEFAULT ((0)) NOT NULL," +
                        "\r\n                        \t[GMoghayeratDetailID] [uniqueidentifier] ROWGUIDCOL  PRIMARY KEY DEFAULT (newid()) NOT NULL," +
                        "\r\n                        \t[GMoghayeratID] [uniqueidentifier] NULL," +
                        "\r\n                        \t[GCurrencyTypeID] [uniqueidentifier] NULL," +
                        "\r\n                        \t[IsMogheyarat] [bit] not null default(0)" +
                        "\r\n                        \t) ";
            ExecuteCommand(SQLString);

            // GResolveID is NOT NULL with no default, so every insert must supply it. isSystem
            // defaults to 1 and RegDate defaults to the insert time via getdate().
            SQLString = "CREATE TABLE [dbo].[MoghayeratResolve](" +
                    "\r\n                    \t[GID] [uniqueidentifier] PRIMARY KEY DEFAULT (newid()) NOT NULL," +
                    "\r\n                    \t[GMoghayeratDetailID] [uniqueidentifier] NULL," +
                    "\r\n                    \t[GSanadRadID] [uniqueidentifier] NULL," +
                    "\r\n                    \t[Description] [nvarchar](500) NULL," +
                    "\r\n                    \t[isSystem] [bit] NOT NULL DEFAULT ((1))," +
                    "\r\n                    \t[GuCode] [uniqueidentifier] NULL," +
                    "\r\n                    \t[RegDate] [datetime] NOT NULL DEFAULT (getdate())," +
                    "\r\n                    \t[GResolveID] [uniqueidentifier] NOT NULL)" +
                    "\r\n                      ";
            ExecuteCommand(SQLString);
        }

        /// <summary>
        /// Creates and extends the Holidays table and its procedures, seeds the HoliStatus lookup,
        /// and creates the Notes table. A few steps are split so a later ALTER can succeed where
        /// its CREATE already ran: the defaults are added in their own batch, and two procedures
        /// are created as placeholders and then altered.
        /// </summary>
        private void HoliDay()
        {
            string SQLString = "CREATE TABLE [dbo].[Holidays](" +
	        	                "\r\n\t[HolidaysID] [uniqueidentifier] ROWGUIDCOL  NOT NULL," +
	        	                "\r\n\t[FinancialYear] [int] NOT NULL," +
	        	                "\r\n\t[HoliDate] [nvarchar](10) NOT NULL," +
	        	                "\r\n\t[IsHoliday] [bit] NOT NULL," +
	        	                "\r\n\t[HoliDesc] [nvarchar](500) NOT NULL," +
	        	                "\r\n CONSTRAINT [PK_Holidays_HolidaysID] PRIMARY KEY CLUSTERED" +
	        	                "\r\n(" +
	        	                "\r\n\t[HolidaysID] ASC" +
	        	                "\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]" +
	        	                "\r\n) ON [PRIMARY]";
            ExecuteCommand(SQLString);

            // Two constraints are added in one batch. If the first fails, for example because
            // DF_Holidays_HolidaysID already exists, the batch stops there. The IsHoliday default
            // then is not added by this step either.
            SQLString = "ALTER TABLE [dbo].[Holidays] ADD  CONSTRAINT [DF_Holidays_HolidaysID]  DEFAULT (newid()) FOR [HolidaysID]" +
                        "\r\nALTER TABLE [dbo].[Holidays] ADD  CONSTRAINT [DF_Holidays_IsHoliday]  DEFAULT (CONVERT([bit],(0),0)) FOR [IsHoliday]";
            ExecuteCommand(SQLString);

            SQLString = "ALTER TABLE dbo.Holidays ADD" +
	        	        "\r\n\tGCreatedBy uniqueidentifier NULL," +
	        	        "\r\n\tCreatedDate nvarchar(10) NULL," +
	        	        "\r\n\tGCompanyID uniqueidentifier NULL";
            // The backfill UPDATE has no WHERE clause and overwrites all three columns on every
            // row. It runs only when this ALTER returns true, which ties it to the run that
            // actually adds the columns.
            if (ExecuteCommand(SQLString))
            {
                // The scalar subquery yields NULL when no TUA_User row has uID 'admin'. SQL Server
                // raises an error if more than one row matches. CreatedDate is copied from
                // HoliDate, and GCompanyID is the class's m_GCompanyID written into the statement
                // as a quoted string literal.
                SQLString = "UPDATE dbo.Holidays SET" +
	        	            "\r\n\tGCreatedBy = (SELECT GuCode FROM TUA_User WHERE [uID] = 'admin')," +
	        	            "\r\n\tCreatedDate = [HoliDate]," +
	        	            "\r\n\tGCompanyID = '" + m_GCompanyID.ToString() + "'";
                ExecuteCommand(SQLString);
            }

            SQLString = "ALTER TABLE dbo.Holidays ADD HoliCode nvarchar(10)";
            ExecuteCommand(SQLString);

            // HoliStatusCode is NOT NULL with the named default 1, so existing rows receive status
            // 1 when the column is added. Status 1 is also the value that usp_HolidaysInsert
            // writes, and it is seeded into HoliStatus below.
            SQLString = "ALTER TABLE dbo.Holidays ADD" +
	        	        "\r\n\tFromTime nvarchar(5) NULL," +
	        	        "\r\n\tToTime nvarchar(5) NULL," +
	        	        "\r\n\tGuCode uniqueidentifier NULL," +
	        	        "\r\n\tHoliStatusCode int NOT NULL CONSTRAINT DF_Holidays_HoliStatusCode DEFAULT 1," +
	        	        "\r\n\tHoliRespond nvarchar(500) NULL";
            ExecuteCommand(SQLString);

            SQLString = "CREATE PROCEDURE [dbo].[usp_HolidaysDelete] (" +
	        	        "\r\n\t@HolidaysID uniqueidentifier" +
	        	        "\r\n)" +
	        	        "\r\nAS" +
	        	        "\r\nSET NOCOUNT ON" +
	        	        "\r\nDELETE FROM" +
	        	        "\r\n\t[Holidays]" +
	        	        "\r\nWHERE" +
	        	        "\r\n\t[HolidaysID] = @HolidaysID";
            ExecuteCommand(SQLString);

            // usp_HolidaysInsert and usp_HolidaysUpdate are first created with a placeholder
            // SELECT body and later replaced by ALTER PROCEDURE. If either already exists, its
            // CREATE fails but the ALTER still installs the real body.
            SQLString = "CREATE PROCEDURE [dbo].[usp_HolidaysInsert]" +
	        	        "\r\nAS" +
	        	        "\r\nSELECT * FROM [Holidays]";
            ExecuteCommand(SQLString);

            SQLString = "CREATE PROCEDURE [dbo].[usp_HolidaysSelect] (" +
	        	        "\r\n\t@HolidaysID uniqueidentifier" +
	        	        "\r\n)" +
	        	        "\r\nAS" +
	        	        "\r\nSET NOCOUNT ON" +
	        	        "\r\nSELECT" +
	        	        "\r\n\t*" +
	        	        "\r\nFROM" +
	        	        "\r\n\t[Holidays]" +
	        	        "\r\nWHERE" +
	        	        "\r\n\t[HolidaysID] = @HolidaysID";
            ExecuteCommand(SQLString);

            // HoliDate is nvarchar(10), so ORDER BY sorts it as text. That order matches date
            // order only when every stored date has the same zero-padded format.
            SQLString = "CREATE PROCEDURE [dbo].[usp_HolidaysSelectAll]" +
	        	        "\r\n(" +
	        	        "\r\n\t@FinancialYear int" +
	        	        "\r\n)" +
	        	        "\r\nAS" +
	        	        "\r\nSET NOCOUNT ON" +
	        	        "\r\nSELECT *" +
	        	        "\r\nFROM [Holidays]" +
	        	        "\r\nWHERE FinancialYear = @FinancialYear" +
	        	        "\r\nORDER BY [HoliDate]";
            ExecuteCommand(SQLString);

            SQLString = "CREATE PROCEDURE [dbo].[usp_HolidaysUpdate]" +
	        	        "\r\nAS" +
	        	        "\r\nSET NOCOUNT ON" +
	        	        "\r\nSELECT * FROM [Holidays]";
            ExecuteCommand(SQLString);

            // The new row's HolidaysID comes from NEWID() and is returned as a one-row result set.
            // HoliStatusCode is always written as the literal 1 rather than taken from a
            // parameter, so status changes must go through some other statement.
            SQLString = "ALTER PROCEDURE [dbo].[usp_HolidaysInsert] (" +
                        "\r\n\t@FinancialYear int," +
                        "\r\n\t@HoliDate nvarchar(10)," +
                        "\r\n\t@HoliCode nvarchar(10)," +
                        "\r\n\t@HoliDesc nvarchar(500)," +
                        "\r\n\t@IsHoliday bit," +
                        "\r\n    @GCreatedBy uniqueidentifier," +
                        "\r\n    @CreatedDate nvarchar(10)," +
                        "\r\n    @GCompanyID uniqueidentifier," +
	        	        "\r\n\t@FromTime nvarchar(5)," +
	        	        "\r\n\t@ToTime nvarchar(5)," +
	        	        "\r\n\t@GuCode uniqueidentifier" +
                        "\r\n)" +
                        "\r\nAS" +
                        "\r\nSET NOCOUNT ON" +
                        "\r\nDECLARE @HolidaysID uniqueidentifier" +
                        "\r\nSET @HolidaysID = NEWID()" +
                        "\r\nINSERT INTO [Holidays] (" +
                        "\r\n\t[HolidaysID]," +
                        "\r\n\t[FinancialYear]," +
                        "\r\n\t[HoliDate]," +
                        "\r\n    [HoliCode]," +
                        "\r\n\t[HoliDesc]," +
                        "\r\n\t[IsHoliday]," +
                        "\r\n    [GCreatedBy]," +
                        "\r\n    [CreatedDate]," +
                        "\r\n    [GCompanyID]," +
	        	        "\r\n\t[FromTime]," +
	        	        "\r\n\t[ToTime]," +
	        	        "\r\n\t[GuCode]," +
	        	        "\r\n\t[HoliStatusCode]" +
                        "\r\n) VALUES (" +
                        "\r\n\t@HolidaysID," +
                        "\r\n\t@FinancialYear," +
                        "\r\n\t@HoliDate," +
                        "\r\n    @HoliCode," +
                        "\r\n\t@HoliDesc," +
                        "\r\n\t@IsHoliday," +
                        "\r\n    @GCreatedBy," +
                        "\r\n    @CreatedDate," +
                        "\r\n    @GCompanyID," +
	        	        "\r\n\t@FromTime," +
	        	        "\r\n\t@ToTime," +
	        	        "\r\n\t@GuCode," +
	        	        "\r\n\t1" +
                        "\r\n)" +
                        "\r\nSELECT @HolidaysID AS HolidaysID";
            ExecuteCommand(SQLString);

            // The update changes only the date, code, description, holiday flag, time range and
            // GuCode. FinancialYear, GCompanyID, GCreatedBy, CreatedDate, HoliStatusCode and
            // HoliRespond keep their stored values.
            SQLString = "ALTER PROCEDURE [dbo].[usp_HolidaysUpdate]" +
	        	        "\r\n(" +
	        	        "\r\n\t@HolidaysID uniqueidentifier," +
	        	        "\r\n\t@HoliDate nvarchar(10)," +
	        	        "\r\n\t@HoliCode nvarchar(10)," +
	        	        "\r\n\t@HoliDesc nvarchar(500)," +
	        	        "\r\n\t@IsHoliday bit," +
	        	        "\r\n\t@FromTime nvarchar(5)," +
	        	        "\r\n\t@ToTime nvarchar(5)," +
	        	        "\r\n\t@GuCode uniqueidentifier" +
	        	        "\r\n)" +
	        	        "\r\nAS" +
	        	        "\r\nSET NOCOUNT ON" +
	        	        "\r\nUPDATE" +
	        	        "\r\n\t[Holidays]" +
	        	        "\r\nSET" +
	        	        "\r\n\t[HoliDate] = @HoliDate," +
	        	        "\r\n\t[HoliCode] = @HoliCode," +
	        	        "\r\n\t[HoliDesc] = @HoliDesc," +
	        	        "\r\n\t[IsHoliday] = @IsHoliday," +
	        	        "\r\n\t[FromTime] = @FromTime," +
	        	        "\r\n\t[ToTime] = @ToTime," +
	        	        "\r\n\t[GuCode] = @GuCode" +
	        	        "\r\nWHERE" +
	        	        "\r\n\t[HolidaysID] = @HolidaysID";
            ExecuteCommand(SQLString);

            SQLString = "CREATE TABLE [dbo].[HoliStatus](" +
	        	        "\r\n\t[HoliStatusCode] [int] NOT NULL," +
	        	        "\r\n\t[HoliStatusTitle] [nvarchar](50) NOT NULL," +
	        	        "\r\n CONSTRAINT [PK_HoliStatus] PRIMARY KEY CLUSTERED" +
	        	        "\r\n(" +
	        	        "\r\n\t[HoliStatusCode] ASC" +
	        	        "\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]" +
	        	        "\r\n) ON [PRIMARY]";
            ExecuteCommand(SQLString);

            // Seeds status codes 1, 2 and 3 with their titles. HoliStatusCode is the primary key,
            // so on a database that already has these rows the inserts fail with a key violation
            // instead of adding duplicates.
            SQLString = "INSERT INTO HoliStatus (HoliStatusCode, HoliStatusTitle) VALUES (1, N'ثبت')" +
	        	        "\r\nINSERT INTO HoliStatus (HoliStatusCode, HoliStatusTitle) VALUES (2, N'اطلاع')" +
	        	        "\r\nINSERT INTO HoliStatus (HoliStatusCode, HoliStatusTitle) VALUES (3, N'مشاهده')";
            ExecuteCommand(SQLString);

            // NoteId is an IDENTITY column starting at 1 with step 1, so callers do not supply it.
            // CreatedBy and CreatedDate are NOT NULL with no defaults, so inserts must pass them.
            // The approval columns OKBy and OKDate are added afterwards by a separate ALTER.
            SQLString = "CREATE TABLE [dbo].[Notes](" +
	        	        "\r\n\t[NoteId] [int] IDENTITY(1,1) NOT NULL," +
	        	        "\r\n\t[NoteDate] [nvarchar](50) NOT NULL," +
	        	        "\r\n\t[NoteTitle] [nvarchar](50) NOT NULL," +
	        	        "\r\n\t[NoteDesc] [nvarchar](500) NOT NULL," +
	        	        "\r\n\t[CreatedBy] [uniqueidentifier] NOT NULL," +
	        	        "\r\n\t[CreatedDate] [nvarchar](10) NOT NULL," +
	        	        "\r\n\t[LastUpdatedBy] [uniqueidentifier] NULL," +
	        	        "\r\n\t[LastUpdatedDate] [nvarchar](10) NULL," +
	        	        "\r\n CONSTRAINT [PK_Notes] PRIMARY KEY CLUSTERED" +
	        	        "\r\n(" +
	        	        "\r\n\t[NoteId] ASC" +
	        	        "\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]" +
	        	        "\r\n) ON [PRIMARY]";
            ExecuteCommand(SQLString);

            SQLString = "ALTER TABLE dbo.Notes ADD" +
	        	        "\r\n\tOKBy uniqueidentifier NULL," +
	        	        "\r\n\tOKDate nvarchar(10) NULL";
            ExecuteCommand(SQLString);            
        }

        /// <summary>
        /// Installs two procedures that rewrite the tblSanadrad lines of one GSanadID as merged
        /// lines inside a transaction. Both re-insert only the twelve columns they list. Any other
        /// tblSanadrad column on the rewritten rows takes its default, and NULL currency fields
        /// come back as their ISNULL replacement values.
        /// </summary>
        private void usp_ConvertTajmieSanadByGuid()
        {
            // Only lines with Debit + Credit > 0 are kept. Kind is 1 for a debit line and 2 when
            // Debit is 0, and it is part of the GROUP BY, so debit and credit lines are summed
            // separately and never net against each other. For example, debits of 100 and 50 plus
            // a credit of 30 on the same account, description and sub-details become one line with
            // Debit 150 and one with Credit 30.
            string SQLString = "ALTER PROCEDURE [dbo].[usp_ConvertTajmieSanadByGuid]"+
	        	                "\r\n("+
	        	                "\r\n\t@GSanadID uniqueidentifier"+
	        	                "\r\n)"+
	        	                "\r\nAS"+
	        	                "\r\nBEGIN TRANSACTION"+
	        	                "\r\n\tSELECT GSanadID, GAccID, SUM(Debit) AS Debit, SUM(Credit) AS Credit, AccKind, [Description], GSubDetailID, GSubDetailID5, GSubDetailID6, GCurrencyTypeID, SUM(CurrencyPrice) AS CurrencyPrice, CurrencyRate"+
	        	                "\r\n\tINTO #Temp"+
	        	                "\r\n\tFROM"+
	        	                "\r\n\t("+
	        	                "\r\n\t\tSELECT GSanadID, GAccID, Debit, Credit, AccKind, [Description], GSubDetailID, GSubDetailID5, GSubDetailID6, CASE Debit WHEN 0 THEN 2 ELSE 1 END AS Kind,"+
	        	                "\r\n\t\t\t\tISNULL(GCurrencyTypeID, '00000000-0000-0000-0000-000000000000') AS GCurrencyTypeID, ISNULL(CurrencyPrice, 0) AS CurrencyPrice, ISNULL(CurrencyRate, 0) AS CurrencyRate"+
	        	                "\r\n\t\tFROM   dbo.tblSanadrad"+
	        	                "\r\n\t\tWHERE GSanadID = @GSanadID"+
	        	                "\r\n\t\t\tAND Debit + Credit > 0"+
	        	                "\r\n\t) AS SanadRad"+
	        	                "\r\n\tGROUP BY GSanadID, GAccID, AccKind, [Description], GSubDetailID, GSubDetailID5, GSubDetailID6, Kind, GCurrencyTypeID, CurrencyRate"+
	        	                "\r\n\tDELETE FROM dbo.tblSanadrad WHERE GSanadID = @GSanadID"+
	        	                "\r\n\tIF EXISTS (SELECT TOP 1 1 FROM #Temp)"+
	        	                "\r\n\tBEGIN"+
	        	                "\r\n\t\tINSERT INTO dbo.tblSanadrad"+
	        	                "\r\n\t\t  (GSanadID, GAccID, Debit, Credit, AccKind, [Description], GSubDetailID, GSubDetailID5, GSubDetailID6, GCurrencyTypeID, CurrencyPrice, CurrencyRate)"+
	        	                "\r\n\t\tSELECT GSanadID, GAccID, Debit, Credit, AccKind, [Description], GSubDetailID, GSubDetailID5, GSubDetailID6, GCurrencyTypeID, CurrencyPrice, CurrencyRate"+
	        	                "\r\n\t\tFROM #Temp"+
	        	                "\r\n\tEND"+
	        	                "\r\n\tELSE"+
	        	                "\r\n\tBEGIN"+
	        	                "\r\n\t\tDELETE FROM tblSanad WHERE GSanadID = @GSanadID"+
	        	                "\r\n\tEND"+
	        	                "\r\n\tDROP TABLE #Temp"+
	        	                "\r\nCOMMIT";
            ExecuteCommand(SQLString);

            // Nets Debit minus Credit per group and writes the sign back as one side. A positive
            // sum becomes Debit, and a negative sum becomes Credit with its sign flipped. For
            // example, a debit of 100 and a credit of 30 in one group become Debit 70. A debit of
            // 50 and a credit of 50 sum to 0, and HAVING drops that group. This procedure does not
            // touch tblSanad, so a GSanadID whose lines all net to zero keeps its tblSanad row
            // with no lines.
            SQLString = "CREATE PROCEDURE [dbo].[usp_ConvertTajmieSanad]"+
	        	        "\r\n("+
	        	        "\r\n\t@GSanadID uniqueidentifier"+
	        	        "\r\n)"+
	        	        "\r\nAS"+
	        	        "\r\nBEGIN TRANSACTION"+
	        	        "\r\n\tDECLARE @NewGuid uniqueidentifier"+
	        	        "\r\n\tSET @NewGuid = '00000000-0000-0000-0000-000000000000'"+
	        	        "\r\n\tSELECT GSanadID, GAccID, CASE WHEN SumPrice > 0 THEN SumPrice ELSE 0 END AS Debit, CASE WHEN SumPrice < 0 THEN SumPrice * (-1) ELSE 0 END AS Credit,"+
	        	        "\r\n\t\t\tAccKind, [Description], GSubDetailID, GSubDetailID5, GSubDetailID6, CASE WHEN SumPrice < 0 THEN 2 ELSE 1 END AS Kind,"+
	        	        "\r\n\t\t\tGCurrencyTypeID, CurrencyPrice, CurrencyRate"+
	        	        "\r\n\tINTO #Temp"+
	        	        "\r\n\tFROM ("+
	        	        "\r\n\t\tSELECT GSanadID, GAccID, SUM(Debit - Credit) AS SumPrice, AccKind, [Description], GSubDetailID, GSubDetailID5, GSubDetailID6,"+
	        	        "\r\n\t\t\t\tISNULL(GCurrencyTypeID, @NewGuid) AS GCurrencyTypeID, SUM(ISNULL(CurrencyPrice, 0)) AS CurrencyPrice, ISNULL(CurrencyRate, 0) AS CurrencyRate"+
	        	        "\r\n\t\tFROM  dbo.tblSanadrad"+
	        	        "\r\n\t\tWHERE GSanadID = @GSanadID"+
	        	        "\r\n\t\tGROUP BY GSanadID, GAccID, AccKind, [Description], GSubDetailID, GSubDetailID5, GSubDetailID6,"+
	        	        "\r\n\t\t\t\tISNULL(GCurrencyTypeID, @NewGuid), ISNULL(CurrencyRate, 0)"+
	        	        "\r\n\t\tHAVING SUM(Debit - Credit) <> 0) AS Tajmi"+
	        	        "\r\n\tDELETE FROM dbo.tblSanadrad WHERE GSanadID = @GSanadID"+
	        	        "\r\n\tINSERT INTO dbo.tblSanadrad"+
                        "\r\n      (GSanadID, GAccID, Debit, Credit, AccKind, [Description], GSubDetailID, GSubDetailID5, GSubDetailID6, GCurrencyTypeID, CurrencyPrice, CurrencyRate)"+
	        	        "\r\nSELECT GSanadID, GAccID, Debit, Credit, AccKind, [Description], GSubDetailID, GSubDetailID5, GSubDetailID6, GCurrencyTypeID, CurrencyPrice, CurrencyRate"+
	        	        "\r\n\tFROM #Temp"+
	        	        "\r\n\tDROP TABLE #Temp"+
	        	        "\r\nCOMMIT";
            ExecuteCommand(SQLString);
        }
    }
}
