/*
 * Schema upgrade steps for the FixTables class: each private method builds T-SQL text in one local
 * string and passes every statement separately to ExecuteCommand, in the order written. They add
 * mail and fax outbox tables with their status lookups and views, a VAT credit report, a
 * product-group-by-level query, warranty tables, cost-calculation preparation with its log tables,
 * a purchase-receipt list report and a serial-site table. The methods share no state beyond the
 * database. Their order matters only where a later statement names objects an earlier one made,
 * such as the status tables read by the outbox views. Every step issues plain CREATE statements,
 * so running a step on a database that already holds its objects makes that CREATE fail.
 */
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Text.RegularExpressions;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates the MailStatus lookup keyed by a tinyint code and fills it with four rows, codes
        /// 1 to 4. SendMail.MailStatusCode and View_SendMail refer to these codes.
        /// </summary>
        private void MailStatus()
        {
            string txt = @"CREATE TABLE [dbo].[MailStatus](
	[MailStatusCode] [tinyint] NOT NULL,
	[MailStatusName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_MailStatus] PRIMARY KEY CLUSTERED
(
	[MailStatusCode] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(txt);
            // The code is the primary key, so each value can be inserted only once. A second run
            // of this method already stops at the CREATE TABLE above.
            txt = "INSERT INTO MailStatus (MailStatusCode, MailStatusName) VALUES (1, N'ذخیره موقت')";
            ExecuteCommand(txt);
            txt = "INSERT INTO MailStatus (MailStatusCode, MailStatusName) VALUES (2, N'در صف ارسال')";
            ExecuteCommand(txt);
            txt = "INSERT INTO MailStatus (MailStatusCode, MailStatusName) VALUES (3, N'ارسال شده')";
            ExecuteCommand(txt);
            txt = "INSERT INTO MailStatus (MailStatusCode, MailStatusName) VALUES (4, N'خطا در ارسال')";
            ExecuteCommand(txt);
        }

        /// <summary>
        /// Creates the mail outbox table SendMail and its view. The clustered key is a GUID, while
        /// SendMailID is a separate identity counter starting at 1. MailStatusCode is nullable and
        /// has no foreign key to MailStatus.
        /// </summary>
        private void SendMail()
        {
            string txt = @"CREATE TABLE [dbo].[SendMail](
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
            ExecuteCommand(txt);
            // Adding the default as a named constraint after the table lets inserts omit
            // GSendMailID and still receive a fresh GUID from newid().
            txt = "ALTER TABLE [dbo].[SendMail] ADD  CONSTRAINT [DF_SendMail_GSendMailID]  DEFAULT (newid()) FOR [GSendMailID]";
            ExecuteCommand(txt);
            // SQL Server resolves a view's tables when the view is created, so MailStatus,
            // TUA_User and OperKind must already exist; MailStatus must therefore run before this
            // method. The inner join on GuCode drops any mail whose GuCode has no TUA_User row.
            // The left joins keep mails with a null or unknown status or operation kind and show a
            // null name for them.
            txt = @"CREATE VIEW [dbo].[View_SendMail]
AS
SELECT     dbo.SendMail.GSendMailID, dbo.SendMail.SendMailID, dbo.SendMail.GCustomerID, dbo.SendMail.MailAddress, dbo.SendMail.OwnMailAddress,
        dbo.SendMail.MailSubject, dbo.SendMail.RecieverName, dbo.SendMail.FDescription, dbo.SendMail.MailFileName, dbo.SendMail.MailFileDoc,
        dbo.SendMail.SendDateTime, dbo.SendMail.FinancialYear, dbo.SendMail.RegisterDateTime, dbo.SendMail.OperKind, dbo.SendMail.GOperID,
        dbo.SendMail.MailStatusCode, dbo.MailStatus.MailStatusName, dbo.OperKind.Title AS OperKindName, dbo.SendMail.GuCode, dbo.TUA_User.uName AS UserName
FROM         dbo.SendMail INNER JOIN
                      dbo.TUA_User ON dbo.SendMail.GuCode = dbo.TUA_User.GuCode LEFT OUTER JOIN
                      dbo.MailStatus ON dbo.SendMail.MailStatusCode = dbo.MailStatus.MailStatusCode LEFT OUTER JOIN
                      dbo.OperKind ON dbo.SendMail.OperKind = dbo.OperKind.Code";
            ExecuteCommand(txt);
        }
        
        /// <summary>
        /// Fax counterpart of MailStatus. It holds the same four codes and names in a separate
        /// FaxStatus table, which SendFax and View_SendFax use.
        /// </summary>
        private void FaxStatus()
        {
            string txt = @"CREATE TABLE [dbo].[FaxStatus](
	[FaxStatusCode] [tinyint] NOT NULL,
	[FaxStatusName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_FaxStatus] PRIMARY KEY CLUSTERED
(
	[FaxStatusCode] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(txt);
            txt = "INSERT INTO FaxStatus (FaxStatusCode, FaxStatusName) VALUES (1, N'ذخیره موقت')";
            ExecuteCommand(txt);
            txt = "INSERT INTO FaxStatus (FaxStatusCode, FaxStatusName) VALUES (2, N'در صف ارسال')";
            ExecuteCommand(txt);
            txt = "INSERT INTO FaxStatus (FaxStatusCode, FaxStatusName) VALUES (3, N'ارسال شده')";
            ExecuteCommand(txt);
            txt = "INSERT INTO FaxStatus (FaxStatusCode, FaxStatusName) VALUES (4, N'خطا در ارسال')";
            ExecuteCommand(txt);
        }

        /// <summary>
        /// Creates the fax outbox SendFax, shaped like SendMail but with country code, city code
        /// and fax number in place of the two mail addresses.
        /// </summary>
        private void SendFax()
        {
            string txt = @"CREATE TABLE [dbo].[SendFax](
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
            ExecuteCommand(txt);
            // Same named newid() default as for SendMail, so inserts may leave out the GUID key.
            txt = "ALTER TABLE [dbo].[SendFax] ADD  CONSTRAINT [DF_SendFax_GSendFaxID]  DEFAULT (newid()) FOR [GSendFaxID]";
            ExecuteCommand(txt);
            // Unlike SendMail, GuCode is nullable here. Because the join to TUA_User is an inner
            // join, a fax row whose GuCode is NULL or unmatched never appears in View_SendFax. The
            // user name column keeps its source name uName, not UserName as in View_SendMail.
            txt = @"CREATE VIEW [dbo].[View_SendFax]
AS
SELECT     dbo.SendFax.GSendFaxID, dbo.SendFax.SendFaxID, dbo.SendFax.GCustomerID, dbo.SendFax.CountryCode, dbo.SendFax.CityCode, dbo.SendFax.FaxNumber,
                      dbo.SendFax.FaxSubject, dbo.SendFax.RecieverName, dbo.SendFax.FDescription, dbo.SendFax.FaxFileName, dbo.SendFax.FaxFileDoc,
                      dbo.SendFax.SendDateTime, dbo.SendFax.FinancialYear, dbo.SendFax.RegisterDateTime, dbo.SendFax.OperKind, dbo.SendFax.GOperID,
                      dbo.SendFax.FaxStatusCode, dbo.FaxStatus.FaxStatusName, dbo.OperKind.Title AS OperKindName, dbo.SendFax.GuCode, dbo.TUA_User.uName
FROM         dbo.SendFax INNER JOIN
                      dbo.TUA_User ON dbo.SendFax.GuCode = dbo.TUA_User.GuCode LEFT OUTER JOIN
                      dbo.FaxStatus ON dbo.SendFax.FaxStatusCode = dbo.FaxStatus.FaxStatusCode LEFT OUTER JOIN
                      dbo.OperKind ON dbo.SendFax.OperKind = dbo.OperKind.Code";
            ExecuteCommand(txt);
        }

        /// <summary>
        /// Type 1 price is UnitPrice*Quantityv1 + RowCostPrice - DiscountPrice, so 1000*3 + 200 -
        /// 100 = 3100. Type 3 takes each VAT row's Debit+Credit as the VAT and the whole document's
        /// total debit minus that amount as the price: a document debiting 1090 with a 90 VAT row
        /// gives KalaPrice 1000 and VATPrice 90. VATOption is 0 only when VATPrice is exactly 0. A
        /// NULL VATPrice does not match WHEN 0 and yields 1, and type 3 rows always get 1.
        /// </summary>
        private void VATEtebar()
        {
            // The stub makes the procedure exist, so the ALTER below, which would fail on a
            // missing procedure, can set the real body and parameters.
            string txt = @"CREATE PROCEDURE [dbo].[usp_VATEtebarSelectReport]
AS
SELECT TOP 1 * FROM tblSanad";
            ExecuteCommand(txt);
            // Combines purchase VAT lines from three sources with UNION ALL. SanadType 1 comes
            // from receipt items, 2 from other costs on receipts with VATPrice above zero, and 3
            // from ledger documents with a non-empty TaxId. Result column names come from the
            // first branch, so a type 3 document number and date appear as ReceiptStockNo and
            // ReceiptStockDate. Dates are nvarchar(10) and BETWEEN compares them as text, so
            // parameters and stored dates must share one fixed-width, zero-padded format. The
            // outer GROUP BY sums KalaPrice and VATPrice over lines that agree on every other
            // column.
            txt = @"ALTER PROCEDURE [dbo].[usp_VATEtebarSelectReport]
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
            ExecuteCommand(txt);
        }
        /// <summary>
        /// Installs usp_SelectGroupByLevel, which returns the product groups found at one depth of
        /// the group tree in View_KalaGroupWithAcc.
        /// </summary>
        private void ProcKalaGroup()
        {
            // Stub CREATE, as in the other procedures, so the ALTER below has an existing
            // procedure to replace.
            string txt = "CREATE Proc [dbo].[usp_SelectGroupByLevel] As Select 1 as ID ";
            ExecuteCommand(txt);
            // Five temp tables hold the IDs at each depth in turn: first the roots with no parent,
            // then their children, and so on down to depth 5. @Level n returns every group whose
            // parent is at depth n-1. With root A, B a child of A and C a child of B, @Level 3
            // returns C because B is in #tmpSarGroup. An @Level outside 1 to 6 matches no branch
            // and returns no result set, and groups deeper than six levels are never returned. The
            // temp tables are dropped when the procedure ends.
            txt = @"Alter Proc usp_SelectGroupByLevel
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
            ExecuteCommand(txt);
        }
        /// <summary>
        /// Creates a warranty kind table and a link table that pairs a product (GKalaId) with a
        /// warranty kind. Both keys are GUIDs defaulting to newid() and are declared inline, so the
        /// server picks their constraint names. The link columns are nullable and carry no foreign
        /// keys, so the same pair can be stored more than once.
        /// </summary>
        private void CreateWarrantyTables()
        {
            string txt = @"
CREATE TABLE [dbo].[WarrantyKind](
	[GWarrantyKindID] [uniqueidentifier] PRIMARY KEY ROWGUIDCOL DEFAULT (newid()) NOT NULL,
	[WarrantyKindName] [nvarchar](50) NULL,
	[WarrantyKindCode] [nvarchar](10) NULL,
	[WarrantyKindDesc] [nvarchar](max) NULL,
	[WarrantyKindDays] [int] NULL)";
            ExecuteCommand(txt);
            txt = @"CREATE TABLE [dbo].[WarrantyKindToKala](
	[Id] [uniqueidentifier] PRIMARY KEY ROWGUIDCOL DEFAULT (newid()) NOT NULL,
	[GKalaId] [uniqueidentifier] NULL,
	[GWarrantyKindId] [uniqueidentifier] NULL)";
            ExecuteCommand(txt);
        }
        private void PrepareCalcCostNew()
        {
            // Stub procedure, so the ALTER below can replace it with the real body.
            string txt = @"CREATE PROC [usp_PrepareCalcCost_New]
                                AS SELECT 1 AS Id ";
            ExecuteCommand(txt);
            // Each call drops and recreates the user table View_SanadKala_New_CalcCost, which is a
            // table despite its name, hence type 'U'. All callers share this one table, and each
            // run replaces what the previous run left. The procedure first inserts one summary row
            // per GInvID and GKalaID for operations dated before @FromDate, with quantities and
            // prices summed, text fields blank and FinancialYear set to @FinancialYear. It then
            // copies every View_SanadKala row dated from @FromDate to @ToDate inclusive, unchanged
            // and with its own FinancialYear. Dates are compared as text, as in the VAT report.
            txt = @"Alter PROCEDURE [dbo].usp_PrepareCalcCost_New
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
            ExecuteCommand(txt);
            // LogCalcCost starts with only CalcDate and StDate. The four ALTERs then add the item,
            // store, operation and operation-kind columns as nullable, so the seed row below
            // leaves them NULL.
            txt = @"CREATE Table [LogCalcCost] (CalcDate nvarchar(10), StDate datetime) ";
            ExecuteCommand(txt);
            txt = @"ALTER Table [LogCalcCost] Add GKalaID uniqueidentifier NULL ";
            ExecuteCommand(txt);
            txt = @"ALTER Table [LogCalcCost] Add GInvID uniqueidentifier NULL ";
            ExecuteCommand(txt);
            txt = @"ALTER Table [LogCalcCost] Add GOperID uniqueidentifier NULL ";
            ExecuteCommand(txt);
            txt = @"ALTER Table [LogCalcCost] Add OperKindCode int NULL ";
            ExecuteCommand(txt);
            // Seeds one row stamped with the server's current time from GETDATE().
            txt = @"Insert Into [LogCalcCost] (CalcDate, StDate) Values ('', GetDate()) ";
            ExecuteCommand(txt);
            // Per-query timing log holding the same keys as LogCalcCost, plus the query text and
            // an integer ExecuteTime.
            txt = @"CREATE Table [LogCalcCost_QueryTime]
                              (CalcDate nvarchar(10), StDate datetime, GKalaID uniqueidentifier,
                                GInvID uniqueidentifier, GOperID uniqueidentifier, OperKindCode int ,QueryText nvarchar(Max), ExecuteTime int) ";
            ExecuteCommand(txt);
        }
        /// <summary>
        /// Installs usp_BuyFactorListReport, which returns one row per purchase receipt in a
        /// financial year.
        /// </summary>
        private void ReciveStockFullReport()
        {
            string txt = @"CREATE PROC [usp_BuyFactorListReport]
                                AS SELECT 1 AS Id ";
            ExecuteCommand(txt);
            // Only receipts whose inventory is linked to @GuCode through InvUser are returned. The
            // inner join to tblSubDetailGroup drops receipts whose GCustID has no sub-detail row.
            // Item values are summed per receipt, and QFPrice adds Quantityv1*UnitPrice, so items
            // of 2 at 500 and 1 at 300 give 1300. Each matching InvUser row repeats every item
            // row, so the sums hold for a single link per user and inventory. The GROUP BY must
            // list every selected column that is not aggregated, or SQL Server rejects the query.
            txt = @"ALTER PROCEDURE [dbo].[usp_BuyFactorListReport]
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
            ExecuteCommand(txt);
        }

        /// <summary>
        /// Creates SerialSite, a list of names keyed by an identity counter that starts at 1.
        /// </summary>
        private void SerialSite()
        {
            string txt = @"CREATE TABLE [dbo].[SerialSite](
	[SerialSiteId] [int] IDENTITY(1,1) NOT NULL,
	[SerialSiteName] [nvarchar](200) NOT NULL,
 CONSTRAINT [PK_SerialSite] PRIMARY KEY CLUSTERED
(
	[SerialSiteId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(txt);
        }
    }
}
