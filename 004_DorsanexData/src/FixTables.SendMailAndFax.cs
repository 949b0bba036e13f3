/*
 * Builds part of a SQL Server schema by sending fixed T-SQL batches through ExecuteCommand, one
 * method per feature: outgoing mail and fax tables with their status lookups and views, a VAT
 * report procedure, a product-group-by-level procedure, warranty tables, cost-calculation staging
 * and log tables, a purchase-invoice list procedure and a serial-site table. The methods share no
 * state of their own: each builds a Sql string, runs it, then reuses the same variable for the
 * next batch. Order matters, because a view can only be created once every table it reads exists,
 * and each ALTER PROCEDURE relies on the stub CREATE just before it.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region Mail

       /// <summary>
       /// Creates the mail status lookup, keyed by a tinyint code, and seeds codes 1 to 4 with one
       /// INSERT per command. View_SendMail joins on this table, so this method has to run before
       /// SendMail creates that view.
       /// </summary>
       public void MailStatus()
       {
            // The clustered primary key on MailStatusCode rejects a second row with the same code,
            // so repeating the seed inserts against an existing table makes them fail instead of
            // adding duplicates.
            string Sql = @"CREATE TABLE [dbo].[MailStatus](
	[MailStatusCode] [tinyint] NOT NULL,
	[MailStatusName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_MailStatus] PRIMARY KEY CLUSTERED
(
	[MailStatusCode] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(Sql);


            // The N prefix makes the status name a Unicode literal, so the non-Latin text reaches
            // the nvarchar column as written instead of being converted through the database code
            // page.
            Sql = "INSERT INTO MailStatus (MailStatusCode, MailStatusName) VALUES (1, N'ذخیره موقت')";
            ExecuteCommand(Sql);


            Sql = "INSERT INTO MailStatus (MailStatusCode, MailStatusName) VALUES (2, N'در صف ارسال')";
            ExecuteCommand(Sql);

            Sql = "INSERT INTO MailStatus (MailStatusCode, MailStatusName) VALUES (3, N'ارسال شده')";
            ExecuteCommand(Sql);

            Sql = "INSERT INTO MailStatus (MailStatusCode, MailStatusName) VALUES (4, N'خطا در ارسال')";
            ExecuteCommand(Sql);
        }

        /// <summary>
        /// Creates the outgoing-mail table, gives its GUID key a default, then creates
        /// View_SendMail over it. The view reads TUA_User, MailStatus and OperKind, so all three
        /// must already exist when the last batch runs.
        /// </summary>
        public void SendMail()
       {
            // Each row carries two identifiers: GSendMailID, a GUID that is the clustered primary
            // key, and SendMailID, an IDENTITY(1,1) integer that the server numbers 1, 2, 3 and so
            // on. The attachment is stored inline as varbinary(max) next to its file name.
            string Sql = @"CREATE TABLE [dbo].[SendMail](
	[GSendMailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[SendMailID] [int] IDENTITY(1,1) NOT NULL,
	[GCustomerID] [uniqueidentifier] NULL,
	[OwnMailAddress] [nvarchar](150) NOT NULL,
	[MailAddress] [nvarchar](150) NOT NULL,
	[MailSubject] [nvarchar](100) NULL,
	[RecieverName] [nvarchar](100) NULL,
	[FDescription] [nvarchar](500) NULL,
	[MailFileName] [nvarchar](50) NULL,
	[MailFileDoc] [varbinary](max) NULL,
	[SendDateTime] [datetime] NULL,
	[FinancialYear] [int] NULL,
	[RegisterDateTime] [datetime] NULL,
	[OperKind] [tinyint] NULL,
	[GOperID] [uniqueidentifier] NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
	[MailStatusCode] [tinyint] NULL,
 CONSTRAINT [PK_SendMail] PRIMARY KEY CLUSTERED
(
	[GSendMailID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(Sql);

            // Without this default, an insert that leaves out GSendMailID would fail on the NOT
            // NULL key. With it, the server fills in newid() for such an insert.
            Sql = @"ALTER TABLE [dbo].[SendMail] ADD  CONSTRAINT [DF_SendMail_GSendMailID]  DEFAULT (newid()) FOR [GSendMailID]";
            ExecuteCommand(Sql);


            // INNER JOIN on TUA_User means a mail row appears only if its GuCode matches a user.
            // The LEFT joins keep rows whose status or operation kind is null or has no match, and
            // those rows show a null MailStatusName or OperKindName.
            Sql = @"CREATE VIEW [dbo].[View_SendMail]
AS
SELECT     dbo.SendMail.GSendMailID, dbo.SendMail.SendMailID, dbo.SendMail.GCustomerID, dbo.SendMail.MailAddress, dbo.SendMail.OwnMailAddress,
        dbo.SendMail.MailSubject, dbo.SendMail.RecieverName, dbo.SendMail.FDescription, dbo.SendMail.MailFileName, dbo.SendMail.MailFileDoc,
        dbo.SendMail.SendDateTime, dbo.SendMail.FinancialYear, dbo.SendMail.RegisterDateTime, dbo.SendMail.OperKind, dbo.SendMail.GOperID,
        dbo.SendMail.MailStatusCode, dbo.MailStatus.MailStatusName, dbo.OperKind.Title AS OperKindName, dbo.SendMail.GuCode, dbo.TUA_User.uName AS UserName
FROM         dbo.SendMail INNER JOIN
                      dbo.TUA_User ON dbo.SendMail.GuCode = dbo.TUA_User.GuCode LEFT OUTER JOIN
                      dbo.MailStatus ON dbo.SendMail.MailStatusCode = dbo.MailStatus.MailStatusCode LEFT OUTER JOIN
                      dbo.OperKind ON dbo.SendMail.OperKind = dbo.OperKind.Code";

             ExecuteCommand(Sql);

       }
        #endregion
        
        #region Fax
       /// <summary>
       /// Creates the fax status lookup with the same four codes and the same names as MailStatus.
       /// View_SendFax joins on it, so it must run before SendFax.
       /// </summary>
       public void FaxStatus()
       {
            string Sql = @"CREATE TABLE [dbo].[FaxStatus](
	[FaxStatusCode] [tinyint] NOT NULL,
	[FaxStatusName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_FaxStatus] PRIMARY KEY CLUSTERED
(
	[FaxStatusCode] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(Sql);


            Sql = "INSERT INTO FaxStatus (FaxStatusCode, FaxStatusName) VALUES (1, N'ذخیره موقت')";
            ExecuteCommand(Sql);


            Sql = "INSERT INTO FaxStatus (FaxStatusCode, FaxStatusName) VALUES (2, N'در صف ارسال')";
            ExecuteCommand(Sql);

            Sql = "INSERT INTO FaxStatus (FaxStatusCode, FaxStatusName) VALUES (3, N'ارسال شده')";
            ExecuteCommand(Sql);

            Sql = "INSERT INTO FaxStatus (FaxStatusCode, FaxStatusName) VALUES (4, N'خطا در ارسال')";
            ExecuteCommand(Sql);
        }
        /// <summary>
        /// Builds the outgoing-fax table, its GUID default and View_SendFax in the same order as
        /// SendMail. The fax number is split into country code, city code and FaxNumber, and only
        /// FaxNumber is required.
        /// </summary>
        public void SendFax()
       {
            // Unlike SendMail, GuCode is nullable here, so a fax row can be stored without a user.
            string Sql = @"CREATE TABLE [dbo].[SendFax](
	[GSendFaxID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[SendFaxID] [int] IDENTITY(1,1) NOT NULL,
	[GCustomerID] [uniqueidentifier] NULL,
	[CountryCode] [nvarchar](5) NULL,
	[CityCode] [nvarchar](7) NULL,
	[FaxNumber] [nvarchar](15) NOT NULL,
	[FaxSubject] [nvarchar](100) NULL,
	[RecieverName] [nvarchar](100) NULL,
	[FDescription] [nvarchar](500) NULL,
	[FaxFileName] [nvarchar](50) NULL,
	[FaxFileDoc] [varbinary](max) NULL,
	[SendDateTime] [datetime] NULL,
	[FinancialYear] [int] NULL,
	[RegisterDateTime] [datetime] NULL,
	[OperKind] [tinyint] NULL,
	[GOperID] [uniqueidentifier] NULL,
	[GuCode] [uniqueidentifier] NULL,
	[FaxStatusCode] [tinyint] NULL,
 CONSTRAINT [PK_SendFax] PRIMARY KEY CLUSTERED
(
	[GSendFaxID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(Sql);

            // Inserts that omit GSendFaxID get a newid() value from this default instead of
            // failing the NOT NULL primary key.
            Sql = @"ALTER TABLE [dbo].[SendFax] ADD  CONSTRAINT [DF_SendFax_GSendFaxID]  DEFAULT (newid()) FOR [GSendFaxID]";
            ExecuteCommand(Sql);


           // A fax row whose GuCode is null or matches no user drops out of this view because of
           // the INNER JOIN. The user name column keeps the name uName here, while View_SendMail
           // exposes it as UserName, so readers of the two views use different column names.
           Sql = @"CREATE VIEW [dbo].[View_SendFax]
AS
SELECT     dbo.SendFax.GSendFaxID, dbo.SendFax.SendFaxID, dbo.SendFax.GCustomerID, dbo.SendFax.CountryCode, dbo.SendFax.CityCode, dbo.SendFax.FaxNumber,
                      dbo.SendFax.FaxSubject, dbo.SendFax.RecieverName, dbo.SendFax.FDescription, dbo.SendFax.FaxFileName, dbo.SendFax.FaxFileDoc,
                      dbo.SendFax.SendDateTime, dbo.SendFax.FinancialYear, dbo.SendFax.RegisterDateTime, dbo.SendFax.OperKind, dbo.SendFax.GOperID,
                      dbo.SendFax.FaxStatusCode, dbo.FaxStatus.FaxStatusName, dbo.OperKind.Title AS OperKindName, dbo.SendFax.GuCode, dbo.TUA_User.uName
FROM         dbo.SendFax INNER JOIN
                      dbo.TUA_User ON dbo.SendFax.GuCode = dbo.TUA_User.GuCode LEFT OUTER JOIN
                      dbo.FaxStatus ON dbo.SendFax.FaxStatusCode = dbo.FaxStatus.FaxStatusCode LEFT OUTER JOIN
                      dbo.OperKind ON dbo.SendFax.OperKind = dbo.OperKind.Code";
            ExecuteCommand(Sql);
        }

        #endregion

        #region VATEtebar
        

        /// <summary>
        /// Defines usp_VATEtebarSelectReport, which lists VAT lines for one financial year and date
        /// range, from receipts, from other receipt costs and from accounting documents.
        /// </summary>
        private void VATEtebar()
        {
            // ALTER PROCEDURE needs the procedure to exist already, so a one-line stub is created
            // first and its real body comes from the next batch.
            string Sql = @"CREATE PROCEDURE [dbo].[usp_VATEtebarSelectReport]
AS
SELECT TOP 1 * FROM tblSanad";
            ExecuteCommand(Sql);

            // Three branches are joined with UNION ALL, tagged SanadType 1, 2 and 3, then grouped
            // so that KalaPrice and VATPrice are summed per document, customer and sub-detail.
            // Branch 1 prices a receipt line as UnitPrice*Quantityv1 + RowCostPrice -
            // DiscountPrice, so 1000*3 + 200 - 100 = 3100. Branch 2 takes only other costs with a
            // positive VATPrice. Branch 3 takes the document total from the sum of all its debits
            // (OUTER APPLY) minus the VAT row amount: debits of 1090 with a VAT row of 90 give
            // KalaPrice 1000 and VATPrice 90. VATOption is 0 only when VATPrice is 0. The date
            // parameters are nvarchar(10) strings, so BETWEEN is inclusive and lexical.
            Sql = @"ALTER PROCEDURE [dbo].[usp_VATEtebarSelectReport]
(
	@FinancialYear int,
	@FromDate nvarchar(10),
	@ToDate nvarchar(10)
)
AS
BEGIN
	SELECT SanadType, ReceiptStockNo, ReceiptStockDate, InvCode, InvName, CustNo, CustName, SubDetailCode, SubDetailName, SUM(KalaPrice) AS KalaPrice, SUM(VATPrice) AS VATPrice, VATOption, CustNationalID, TaxId
	FROM (SELECT 1 AS SanadType, RS.ReceiptStockNo, RS.ReceiptStockDate, RS.InvCode, RS.InvName, RS.CustomerNo AS CustNo, RS.CustName, RS.CustomerNo AS SubDetailCode, RS.CustName AS SubDetailName,
			RSI.UnitPrice * RSI.Quantityv1 + RSI.RowCostPrice - RSI.DiscountPrice AS KalaPrice,
			RSI.VATPrice, CAST(CASE RSI.VATPrice WHEN 0 THEN 0 ELSE 1 END AS BIT) AS VATOption, NationalID AS CustNationalID, TaxId
		FROM  dbo.View_ReceiptStock AS RS INNER JOIN
		dbo.View_ReceiptStockItem AS RSI ON RS.GReceiptStockID = RSI.GReceiptStockID LEFT OUTER JOIN
		dbo.tblCustomer AS Cs ON RS.GCustID = Cs.GSubDetailID
		WHERE FinancialYear = @FinancialYear AND ReceiptStockDate BETWEEN @FromDate AND @ToDate
		UNION ALL
		SELECT 2 AS SanadType, RS.ReceiptStockNo, RS.ReceiptStockDate, RS.InvCode, RS.InvName, RS.CustomerNo, RS.CustName, Sdtl.SubDetailCode, Sdtl.SubDetailName, RSI.Price AS KalaPrice,
			RSI.VATPrice, CAST(CASE RSI.VATPrice WHEN 0 THEN 0 ELSE 1 END AS BIT) AS VATOption, NationalID AS CustNationalID, TaxId
		FROM  dbo.View_ReceiptStock AS RS INNER JOIN
			dbo.OtherCostStock AS RSI ON RS.GReceiptStockID = RSI.GRecieptStockId INNER JOIN
			dbo.tblCoding AS CD ON RSI.GMoinId = CD.GAccID LEFT OUTER JOIN
			dbo.tblSubDetailGroup AS Sdtl ON RSI.GTafzilId = Sdtl.GSubDetailID LEFT OUTER JOIN
			dbo.tblCustomer AS Cs ON RS.GCustID = Cs.GSubDetailID
		WHERE RSI.VATPrice > 0 AND FinancialYear = @FinancialYear AND ReceiptStockDate BETWEEN @FromDate AND @ToDate
		UNION ALL
		SELECT 3 AS SanadType, RS.SanadNo, RS.SanadDate, N'' AS InvCode, N'' AS InvName, Cs.CustNo AS CustomerNo, Cs.CustName, Sdtl.SubDetailCode, Sdtl.SubDetailName, SanadPrice - (RSI.Debit + RSI.Credit) AS KalaPrice,
			(RSI.Debit + RSI.Credit), CAST(1 AS BIT) AS VATOption, NationalID AS CustNationalID, RS.TaxId
		FROM  dbo.tblSanad AS RS INNER JOIN
			dbo.tblSanadrad AS RSI ON RS.GSanadID = RSI.GSanadID INNER JOIN
			dbo.tblCoding AS CD ON RSI.GAccID = CD.GAccID LEFT OUTER JOIN
			dbo.tblSubDetailGroup AS Sdtl ON RSI.GSubDetailIDVAT = Sdtl.GSubDetailID LEFT OUTER JOIN
			dbo.tblCustomer AS Cs ON RSI.GSubDetailIDVAT = Cs.GSubDetailID OUTER APPLY
			(SELECT SUM(Debit) AS SanadPrice FROM dbo.tblSanadrad WHERE GSanadID = RS.GSanadID) AS Sndd
		WHERE ISNULL(RSI.GSubDetailIDVAT, '00000000-0000-0000-0000-000000000000') <> '00000000-0000-0000-0000-000000000000' AND ISNULL(RS.TaxId, '') <> '' AND FinancialYear = @FinancialYear AND SanadDate BETWEEN @FromDate AND @ToDate) AS RecBuy
	GROUP BY SanadType, ReceiptStockNo, ReceiptStockDate, InvCode, InvName, CustNo, CustName, SubDetailCode, SubDetailName, VATOption, CustNationalID, TaxId
END";
            ExecuteCommand(Sql);



        }

        #endregion



        /// <summary>
        /// Defines usp_SelectGroupByLevel, which returns the product groups that sit at one depth
        /// of the parent–child tree in View_KalaGroupWithAcc.
        /// </summary>
        private void ProcKalaGroup()
        {
            // The stub exists only so the following ALTER has a procedure to change.
            string Sql = @"CREATE Proc [dbo].[usp_SelectGroupByLevel] As Select 1 as ID ";
            ExecuteCommand(Sql);

            // Each temp table holds the GGroupID values of one depth. Roots are the groups whose
            // parent is null, and every next table holds the children of the previous one. @Level
            // 1 returns the roots, and level n returns the groups whose parent is in the depth n-1
            // table. For example, level 3 returns the children of #tmpSarGroup. All five temp
            // tables are filled whatever the level is, and a level outside 1 to 6 returns no
            // result set.
            Sql = @"Alter Proc usp_SelectGroupByLevel
                            (
                                @GuCode uniqueidentifier,
                                @Level int
                            )
                            As
                            Select GGroupID Into #tmpClass From View_KalaGroupWithAcc Where GParentGroupID is null
                            Select GGroupID Into #tmpSarGroup From View_KalaGroupWithAcc Where GParentGroupID In (Select GGroupID From #tmpClass)
                            Select GGroupID Into #tmpGroup From View_KalaGroupWithAcc Where GParentGroupID In (Select GGroupID From #tmpSarGroup)
                            Select GGroupID Into #tmpZirGroup From View_KalaGroupWithAcc Where GParentGroupID In (Select GGroupID From #tmpGroup)
                            Select GGroupID Into #tmpDasteh From View_KalaGroupWithAcc Where GParentGroupID In (Select GGroupID From #tmpZirGroup)
                            if (@level = 1) --کلاس
	                            Select * From View_KalaGroupWithAcc Where GParentGroupID is null
                            else if (@level = 2) -- سرگروه
	                            Select * From View_KalaGroupWithAcc Where GParentGroupID In (Select GGroupID From #tmpClass)
                            else if (@level = 3) -- گروه
	                            Select * From View_KalaGroupWithAcc Where GParentGroupID In (Select GGroupID From #tmpSarGroup)
                            else if (@level = 4) -- زیر گروه
	                            Select * From View_KalaGroupWithAcc Where GParentGroupID In (Select GGroupID From #tmpGroup)
                            else if (@level = 5) -- دسته
	                            Select * From View_KalaGroupWithAcc Where GParentGroupID In (Select GGroupID From #tmpZirGroup)
                            else if (@level = 6) -- زیر دسته
	                            Select * From View_KalaGroupWithAcc Where GParentGroupID In (Select GGroupID From #tmpDasteh)
                             ";
            ExecuteCommand(Sql);

        }

        /// <summary>
        /// Creates the warranty kind table and a link table that pairs a product GUID with a
        /// warranty kind GUID. Both tables get their GUID primary key from a newid() default
        /// declared inline.
        /// </summary>
        private void CreateWarrantyTables()
        {

            string Sql = @"
CREATE TABLE [dbo].[WarrantyKind](
	[GWarrantyKindID] [uniqueidentifier] PRIMARY KEY ROWGUIDCOL DEFAULT (newid()) NOT NULL,
	[WarrantyKindName] [nvarchar](50) NULL,
	[WarrantyKindCode] [nvarchar](10) NULL,
	[WarrantyKindDesc] [nvarchar](max) NULL,
	[WarrantyKindDays] [int] NULL)";
            ExecuteCommand(Sql);



            // GKalaId and GWarrantyKindId are nullable, and no foreign key or unique constraint is
            // declared, so the same product and kind pair can be stored more than once.
            Sql = @"CREATE TABLE [dbo].[WarrantyKindToKala](
	[Id] [uniqueidentifier] PRIMARY KEY ROWGUIDCOL DEFAULT (newid()) NOT NULL,
	[GKalaId] [uniqueidentifier] NULL,
	[GWarrantyKindId] [uniqueidentifier] NULL)";

            ExecuteCommand(Sql);


        }

        /// <summary>
        /// Defines usp_PrepareCalcCost_New, which fills a cost-calculation staging table, then
        /// creates LogCalcCost and LogCalcCost_QueryTime and seeds one row in LogCalcCost.
        /// </summary>
        private void PrepareCalcCostNew()
        {
            // This placeholder body gives the next ALTER an existing procedure to replace.
            string Sql = @"CREATE PROC [usp_PrepareCalcCost_New]
                                AS SELECT 1 AS Id ";
            ExecuteCommand(Sql);

            // Each call drops View_SanadKala_New_CalcCost, a real user table despite its name
            // (type 'U'), and rebuilds it, so every caller shares and overwrites the same table.
            // The first UNION branch writes one opening row per (GInvID, GKalaID) that sums every
            // movement dated before @FromDate. For example, 10 in and 4 out before that date
            // become one row with Varede 10 and Sadere 4. The second branch copies each movement
            // from @FromDate to @ToDate, both days included. Its descriptive columns are blank and
            // @FinancialYear is written into those rows.
            Sql = @"Alter PROCEDURE [dbo].usp_PrepareCalcCost_New
                        (
	                        @FinancialYear int,
	                        @FromDate nvarchar(10),
	                        @ToDate nvarchar(10)
                        )
                        AS
                        if Exists(Select * From sys.objects where name = 'View_SanadKala_New_CalcCost' and type = 'U')
	                        Drop Table View_SanadKala_New_CalcCost
                        Create Table View_SanadKala_New_CalcCost
                                (OperName nvarchar(150), OperDate nvarchar(10), Varede decimal(18, 8) , Sadere decimal(18, 8) ,
                                VaredeScale decimal(18, 8), SadereScale decimal(18, 8), UnitPrice decimal(18, 6),
                                VaredePrice decimal(18, 0), SaderePrice decimal(18, 0), OperNo nvarchar(20),
                                RadyabiNo nvarchar(50), SefareshNo nvarchar(50), FinancialYear int ,
                                GInvID uniqueidentifier, GKalaID uniqueidentifier, OperKind int, GOperID uniqueidentifier,
                                SanadKalaID bigint, GSanadKalaID uniqueidentifier, OtherCost decimal(18), AtfNo nvarchar(50),
                                TafzilName nvarchar(200), OperKindCode int, FILO int, GKalaSecUnitID uniqueidentifier,
                                SecUnitName nvarchar(150), SecUnitVarede decimal(18, 8), SecUnitSadere decimal(18, 8),
                                OperKindName nvarchar(150), StockOperKindCode nvarchar(10), OperDesc nvarchar(250),
                                OperNo2 nvarchar(20), IsAward bit, GGroupID uniqueidentifier, Descript nvarchar(250),
                                TotalPrice decimal(18, 0), DirectPaymentPrice decimal(18, 0), OverHeadPrice decimal(18, 0),
                                SumKalaPrice decimal(18, 0), SumOtherPrice decimal(18, 0))
                        INSERT INTO [dbo].[View_SanadKala_New_CalcCost]
	                        ([OperName],[OperDate],[Varede],
	                        [Sadere],[VaredeScale],[SadereScale]
	                        ,[UnitPrice],[VaredePrice],[SaderePrice]
	                        ,[OperNo], [RadyabiNo], [SefareshNo], [FinancialYear]
	                        ,[GInvID], [GKalaID], [OperKind], [GOperID],
	                        [SanadKalaID], [GSanadKalaID]
	                        ,[OtherCost], [AtfNo],[TafzilName],[OperKindCode],[FILO],
	                        [GKalaSecUnitID]
	                        ,[SecUnitName],[SecUnitVarede],[SecUnitSadere],
	                        [OperKindName],[StockOperKindCode]
	                        ,[OperDesc],[OperNo2],[IsAward],[GGroupID],
	                        [Descript],[TotalPrice]
	                        ,[DirectPaymentPrice],[OverHeadPrice],
	                        [SumKalaPrice],[SumOtherPrice])
                        SELECT N'' AS [OperName] ,N'' AS [OperDate] ,Sum([Varede]) AS [Varede]
	                        ,Sum([Sadere]) AS [Sadere] ,Sum([VaredeScale]) AS [VaredeScale] ,Sum([SadereScale]) AS [SadereScale]
	                        ,0 AS UnitPrice, Sum([VaredePrice]) AS [VaredePrice] ,Sum([SaderePrice]) AS [SaderePrice]
	                        ,N'' AS [OperNo] ,N'' AS [RadyabiNo] ,N'' AS [SefareshNo] ,@FinancialYear AS [FinancialYear]
	                        ,[GInvID], [GKalaID], 132 , '00000000-0000-0000-0000-000000000000',
	                        0 , '00000000-0000-0000-0000-000000000000' AS [GSanadKalaID]
	                        ,Sum([OtherCost]) AS [OtherCost] ,'', '', 0 AS [OperKindCode],0 AS [FILO]
	                        ,'00000000-0000-0000-0000-000000000000' AS [GKalaSecUnitID]
	                        ,N'' AS [SecUnitName],sum([SecUnitVarede]) AS [SecUnitVarede], Sum([SecUnitSadere]) AS [SecUnitSadere]
	                        ,N'' AS [OperKindName],N'' AS [StockOperKindCode]
	                        ,N'' AS [OperDesc],N'' AS [OperNo2],0 AS [IsAward],'00000000-0000-0000-0000-000000000000' AS [GGroupID]
	                        ,N'' AS [Descript],sum([TotalPrice]) AS [TotalPrice],
	                        sum([DirectPaymentPrice]) AS [DirectPaymentPrice],sum([OverHeadPrice]) AS [OverHeadPrice]
	                        ,sum([SumKalaPrice]) AS [SumKalaPrice],sum([SumOtherPrice]) AS [SumOtherPrice]
                        FROM[dbo].[View_SanadKala]
                        Where OperDate<@FromDate Group By [GInvID], [GKalaID]
                        Union All
                        SELECT[OperName], [OperDate], [Varede], [Sadere], [VaredeScale], [SadereScale]
                        , [UnitPrice], [VaredePrice], [SaderePrice], [OperNo], [RadyabiNo], [SefareshNo]
                        , [FinancialYear], [GInvID], [GKalaID], [OperKind], [GOperID], [SanadKalaID]
                        , [GSanadKalaID], [OtherCost], [AtfNo], [TafzilName], [OperKindCode], [FILO]
                        , [GKalaSecUnitID], [SecUnitName], [SecUnitVarede], [SecUnitSadere], [OperKindName]
                        , [StockOperKindCode], [OperDesc], [OperNo2], [IsAward], [GGroupID], [Descript]
                        , [TotalPrice], [DirectPaymentPrice], [OverHeadPrice], [SumKalaPrice], [SumOtherPrice]
                        FROM [dbo].[View_SanadKala]
                        Where OperDate Between @FromDate And @ToDate";
            ExecuteCommand(Sql);

            // The log table starts with two columns, and the following ALTERs add the product,
            // inventory, operation and operation-kind columns as nullable. Each ALTER needs the
            // table to exist, so this CREATE must run first.
            Sql = @"CREATE Table [LogCalcCost] (CalcDate nvarchar(10), StDate datetime) ";
            ExecuteCommand(Sql);

            Sql = @"ALTER Table [LogCalcCost] Add GKalaID uniqueidentifier NULL ";
            ExecuteCommand(Sql);

            Sql = @"ALTER Table [LogCalcCost] Add GInvID uniqueidentifier NULL ";
            ExecuteCommand(Sql);

            Sql = @"ALTER Table [LogCalcCost] Add GOperID uniqueidentifier NULL ";
            ExecuteCommand(Sql);

            Sql = @"ALTER Table [LogCalcCost] Add OperKindCode int NULL ";
            ExecuteCommand(Sql);

            // Seeds one row with an empty CalcDate and the server's current time from GetDate().
            Sql = @"Insert Into [LogCalcCost] (CalcDate, StDate) Values ('', GetDate()) ";
            ExecuteCommand(Sql);


            // The timing log is created with all its columns at once, including QueryText as
            // nvarchar(max) and an integer ExecuteTime.
            Sql = @"CREATE Table [LogCalcCost_QueryTime]
                              (CalcDate nvarchar(10), StDate datetime, GKalaID uniqueidentifier,
                                GInvID uniqueidentifier, GOperID uniqueidentifier, OperKindCode int ,QueryText nvarchar(Max), ExecuteTime int) ";
            ExecuteCommand(Sql);

        }

        /// <summary>
        /// Defines usp_BuyFactorListReport, which lists the purchase receipts of one financial
        /// year, with one row of totals per receipt.
        /// </summary>
        private void ReciveStockFullReport()
        {


            // The stub lets the following ALTER PROCEDURE succeed.
            string Sql = @"CREATE PROC [usp_BuyFactorListReport]
                                AS SELECT 1 AS Id ";
            ExecuteCommand(Sql);

            // Joining InvUser on GInvID and filtering on @GuCode limits the list to receipts whose
            // inventory is linked to that user. The INNER JOIN on tblSubDetailGroup drops receipts
            // whose GCustID has no sub-detail row. The customer contact and account columns come
            // through LEFT joins and may be null. QFPrice sums Quantityv1*UnitPrice over the
            // receipt lines, so lines of 2*500 and 1*300 give 1300. OtherCost, VATPrice and
            // Discount are summed the same way. Every non-aggregated column is also listed in
            // GROUP BY, which keeps one row per receipt.
            Sql = @"ALTER PROCEDURE [dbo].[usp_BuyFactorListReport]
(
	@FinancialYear int,
	@GuCode uniqueidentifier
)
AS
SELECT rec.GReceiptStockID, rec.ReceiptStockNo , rec.ReceiptStockDate, rec.ReceiptStockTime, rec.ReceiptStockDesc, rec.TahvilDahande,
	rec.TahvilGirande, rec.RegDate, rec.FinancialYear, rec.CreatedDate, rec.LastUpdatedDate, rec.OkDate , rec.OkByName, rec.AtfNo,
	SUM(Rsi.Quantityv1 * Rsi.UnitPrice) AS QFPrice, SUM(Rsi.OtherCost) AS OtherCost, SUM(Rsi.VATPrice) AS VATPrice,
	SUM(Rsi.DiscountPrice) AS Discount, rec.TaxId, rec.TaxIdDateTime, TaxIdUserName, rec.RequestNumber,	rec.FinalStatusCode,
	rec.ReciveKindCode, rec.ReciveKindName , rec.InvCode, rec.InvName, Sdtl.SubDetailCode AS CustomerNo, Sdtl.SubDetailName AS CustName,
	Cst.NationalID, dbo.tblCoding.AccCode AS MoinCode, dbo.tblCoding.AccName AS MoinName, rec.ReceiptStockDesc1, rec.ReceiptStockDesc2,
	rec.ReceiptStockDesc3, rec.ReceiptStockDesc4, rec.ReceiptStockDesc5, rec.SanadNo, rec.FinalStatusName, rec.Tafzil5Code, rec.Tafzil5Name,
	rec.Tafzil6Code, rec.Tafzil6Name, rec.IsLegal, rec.LastUpdatedByName, rec.MashmolKindCode, rec.BranchCode, rec.BranchName,
	rec.CurrencyTypeName, rec.uName, rec.PishPardakhtPrice, SUM(Rsi.VATPrice) AS VATPrice, Cst.Phone, Mobile, [Address]
FROM View_ReceiptStock rec INNER JOIN
    dbo.tblReceiptStockItem AS Rsi ON rec.GReceiptStockID = Rsi.GReceiptStockID INNER JOIN
    InvUser ON rec.GInvID = InvUser.GInvID INNER JOIN
    dbo.tblSubDetailGroup AS Sdtl ON rec.GCustID = Sdtl.GSubDetailID LEFT OUTER JOIN
    dbo.tblCoding ON rec.GMoinId = dbo.tblCoding.GAccID LEFT OUTER JOIN
    dbo.tblCustomer AS Cst ON rec.GCustID = Cst.GSubDetailID
WHERE rec.FinancialYear = @FinancialYear AND InvUser.GuCode = @GuCode
GROUP BY rec.ReceiptStockNo, rec.ReceiptStockDate, rec.ReceiptStockDesc, rec.RegDate, rec.FinancialYear, rec.CreatedDate, rec.LastUpdatedDate, rec.OkDate,
	rec.FinalStatusCode, rec.AtfNo, rec.OtherCost, rec.ReciveKindCode, rec.GReceiptStockID, rec.InvCode, rec.InvName, Sdtl.SubDetailCode, Sdtl.SubDetailName,
	dbo.tblCoding.AccCode, dbo.tblCoding.AccName, rec.ReceiptStockTime, rec.OkByName, rec.TahvilDahande, rec.TahvilGirande, rec.ReciveKindName,
	rec.ReceiptStockDesc1, rec.ReceiptStockDesc2, rec.ReceiptStockDesc3, rec.ReceiptStockDesc4, rec.ReceiptStockDesc5, rec.SanadNo, rec.FinalStatusName,
	rec.Tafzil5Code, rec.Tafzil5Name, rec.Tafzil6Code, rec.Tafzil6Name, rec.IsLegal, rec.LastUpdatedByName, rec.MashmolKindCode, rec.BranchCode,
	rec.BranchName, rec.CurrencyTypeName, rec.uName, rec.PishPardakhtPrice, rec.TaxId, rec.TaxIdDateTime, TaxIdUserName, rec.RequestNumber,
	Cst.NationalID, Cst.Phone, Mobile, [Address]";
            ExecuteCommand(Sql);

        }

        /// <summary>
        /// Creates the SerialSite table, in which the server numbers each row from 1 through
        /// IDENTITY(1,1) and a non-null name of up to 200 characters is stored.
        /// </summary>
        private void SerialSite()
        {
            string Sql = @"CREATE TABLE [dbo].[SerialSite](
	[SerialSiteId] [int] IDENTITY(1,1) NOT NULL,
	[SerialSiteName] [nvarchar](200) NOT NULL,
 CONSTRAINT [PK_SerialSite] PRIMARY KEY CLUSTERED
(
	[SerialSiteId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(Sql);

        }
    }
}
