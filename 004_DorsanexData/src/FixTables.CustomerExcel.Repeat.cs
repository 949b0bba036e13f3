/*
 * Runs schema-change SQL through ExecuteCommand, one batch per call, for the customer import, the
 * operation-number view and two new tables. CustomerExcel drops and recreates the CustomerExcel
 * staging table, then creates usp_CustomerExcel and immediately alters it, so the stored body is
 * always the second text. That procedure merges staged rows into tblSubDetailGroup, Province,
 * Cities and tblCustomer, updating rows whose code already exists and inserting the rest.
 * View_OperNo redefines a view, while Tmp_Snd and InquiryTransactions each create a table. The
 * methods share no state beyond ExecuteCommand.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Rebuilds the staging table and then the merge procedure, in a fixed order: the ALTER
        /// step needs the procedure that the CREATE step made just before it.
        /// </summary>
        private void CustomerExcel()
        {
            // Dropping discards every staged row and the old column layout; the table is recreated
            // empty below.
            string sqlStr = "DROP TABLE [dbo].[CustomerExcel]";
            ExecuteCommand(sqlStr);

            // Every imported value is stored as nvarchar, so numeric and date cells keep their
            // imported text and are converted only inside usp_CustomerExcel. The four GUID columns
            // are nullable; the procedure fills GProvinceID and GCityID where they are unset, and
            // uses GCustomerID and GSubDetailID, when present, instead of generated ids.
            sqlStr =@"CREATE TABLE [dbo].[CustomerExcel](
	[CustomerExcelID] [int] IDENTITY(1,1) NOT NULL,
	[GCustomerID] [uniqueidentifier] NULL,
	[GSubDetailID] [uniqueidentifier] NULL,
	[کد مشتری] [nvarchar](50) NULL,
	[پیش نام] [nvarchar](50) NULL,
	[نام مشتری] [nvarchar](100) NULL,
	[آدرس] [nvarchar](250) NULL,
	[تلفن] [nvarchar](100) NULL,
	[موبایل] [nvarchar](100) NULL,
	[فکس] [nvarchar](50) NULL,
	[شماره اشتراک] [nvarchar](50) NULL,
	[نوع اشتراک] [nvarchar](50) NULL,
	[نام] [nvarchar](50) NULL,
	[شماره اقتصادی] [nvarchar](50) NULL,
	[شماره ثبت] [nvarchar](50) NULL,
	[اعتبار] [nvarchar](50) NULL,
	[کد پستی] [nvarchar](50) NULL,
	[GProvinceID] [uniqueidentifier] NULL,
	[کد استان] [nvarchar](50) NULL,
	[استان] [nvarchar](50) NULL,
	[GCityID] [uniqueidentifier] NULL,
	[کد شهر] [nvarchar](50) NULL,
	[شهرستان] [nvarchar](50) NULL,
	[Email] [nvarchar](50) NULL,
	[شرح] [nvarchar](500) NULL,
	[پیش شماره تلفن] [nvarchar](50) NULL,
	[اعتبار چک] [nvarchar](50) NULL,
	[سمت] [nvarchar](50) NULL,
	[تعداد کاربر] [nvarchar](50) NULL,
	[درجه مشتری] [nvarchar](50) NULL,
	[مسیر] [nvarchar](50) NULL,
	[منطقه] [nvarchar](50) NULL,
	[تاریخ تولد] [nvarchar](50) NULL,
	[شناسه ملی] [nvarchar](50) NULL,
	[تاریخ ثبت] [nvarchar](50) NULL,
	[وب سایت] [nvarchar](50) NULL,
 CONSTRAINT [PK_CustomerExcel] PRIMARY KEY CLUSTERED
(
	[CustomerExcelID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sqlStr);

            // First definition: it syncs subdetail and customer rows but has no province or city
            // handling. The ALTER below replaces this body, so only the later text stays in the
            // database.
            sqlStr = @"CREATE PROCEDURE [dbo].[usp_CustomerExcel]
        (
        	@GDetailID uniqueidentifier
        )
        AS
        UPDATE tblSubDetailGroup SET SubDetailName = ISNULL(dbo.CustomerExcel.[پیش نام] + N' ' + dbo.CustomerExcel.[نام مشتری], SubDetailName)
        FROM   dbo.CustomerExcel INNER JOIN dbo.tblSubDetailGroup ON dbo.CustomerExcel.[کد مشتری] = dbo.tblSubDetailGroup.SubDetailCode
        INSERT INTO [tblSubDetailGroup] ([GSubDetailID],[SubDetailName],[Description],[Status],[SubDetailCode],[GDetailID])
        SELECT ISNULL(GSubDetailID, NEWID()), [پیش نام] + N' ' + [نام مشتری], '-', 1, [کد مشتری], @GDetailID
        FROM CustomerExcel
        WHERE NOT EXISTS (SELECT TOP 1 1 FROM tblSubDetailGroup WHERE [کد مشتری] = [SubDetailCode])
        UPDATE tblCustomer SET
        	PreName = ISNULL(dbo.CustomerExcel.[پیش نام], PreName),
        	CustName = ISNULL(dbo.CustomerExcel.[نام مشتری], CustName),
        	[Address] =	ISNULL(dbo.CustomerExcel.آدرس, [Address]),
        	Phone = ISNULL(dbo.CustomerExcel.تلفن, Phone),
        	Mobile = ISNULL(dbo.CustomerExcel.موبایل, Mobile),
        	FaxNo = ISNULL(dbo.CustomerExcel.فکس, FaxNo),
        	EshterakNo = ISNULL(dbo.CustomerExcel.[شماره اشتراک], EshterakNo),
        	CompanyName = ISNULL(dbo.CustomerExcel.نام, CompanyName),
        	EconomNo = ISNULL(dbo.CustomerExcel.[شماره اقتصادی], EconomNo),
        	RegistNo = ISNULL(dbo.CustomerExcel.[شماره ثبت], RegistNo),
        	Credit = ISNULL(dbo.CustomerExcel.اعتبار, Credit),
        	PostCode = ISNULL(dbo.CustomerExcel.[کد پستی], PostCode),
        	Email = ISNULL(dbo.CustomerExcel.Email, tblCustomer.Email),
        	CustDesc = ISNULL(dbo.CustomerExcel.شرح, CustDesc),
        	CityTelCode = ISNULL(dbo.CustomerExcel.[کد شهر], CityTelCode),
        	CreditChkd = ISNULL(dbo.CustomerExcel.[اعتبار چک], CreditChkd),
        	Semat = ISNULL(dbo.CustomerExcel.سمت, Semat),
        	UserCount = ISNULL(dbo.CustomerExcel.[تعداد کاربر], UserCount),
        	Ranking = ISNULL(dbo.CustomerExcel.[درجه مشتری], Ranking),
            SentStatusCode = NULL
        FROM  dbo.CustomerExcel INNER JOIN dbo.tblCustomer ON dbo.CustomerExcel.[کد مشتری] = dbo.tblCustomer.CustNo
        INSERT INTO tblCustomer ([CustNo],[CustName],[Address],[Phone],[Mobile],[FaxNo],[Status],[EshterakNo],[Credit],[CompanyName],[EconomNo],[RegistNo],[PostCode],
        	[Email],[CustDesc],[CityTelCode],[CreditChkd],[Semat],[UserCount],[Ranking],[CustTypeCode],[GSubDetailID],[GCustomerID],[PreName],[SaleStatus])
        SELECT dbo.CustomerExcel.[کد مشتری], dbo.CustomerExcel.[نام مشتری], dbo.CustomerExcel.آدرس, dbo.CustomerExcel.تلفن, dbo.CustomerExcel.موبایل, dbo.CustomerExcel.فکس,
        		'1', dbo.CustomerExcel.[شماره اشتراک], CASE ISNULL(dbo.CustomerExcel.اعتبار, 0) WHEN '' THEN 0 ELSE CAST(dbo.CustomerExcel.اعتبار AS decimal(18, 0)) END AS [Credit],
        		dbo.CustomerExcel.نام, dbo.CustomerExcel.[شماره اقتصادی], dbo.CustomerExcel.[شماره ثبت], dbo.CustomerExcel.[کد پستی], dbo.CustomerExcel.Email, dbo.CustomerExcel.شرح,
        		dbo.CustomerExcel.[کد شهر], CASE ISNULL(dbo.CustomerExcel.[اعتبار چک], 0) WHEN '' THEN 0 ELSE ISNULL(dbo.CustomerExcel.[اعتبار چک], 0) END AS [CreditChkd],
                dbo.CustomerExcel.سمت, dbo.CustomerExcel.[تعداد کاربر], dbo.CustomerExcel.[درجه مشتری], 2, dbo.tblSubDetailGroup.GSubDetailID,
        		ISNULL(dbo.CustomerExcel.GCustomerID, dbo.tblSubDetailGroup.GSubDetailID), CustomerExcel.[پیش نام], 1
        FROM  dbo.CustomerExcel INNER JOIN dbo.tblSubDetailGroup ON dbo.CustomerExcel.[کد مشتری] = dbo.tblSubDetailGroup.SubDetailCode
        WHERE NOT EXISTS (SELECT TOP 1 1 FROM tblCustomer WHERE [کد مشتری] = CustNo)";
            ExecuteCommand(sqlStr);


            // Final procedure, in order: rename existing tblSubDetailGroup rows and insert missing
            // ones by code, add missing provinces and resolve GProvinceID, add missing cities
            // using that GProvinceID, resolve GCityID, update existing customers, then insert new
            // ones. Each step joins on what an earlier one wrote, so the order cannot change. A
            // staged row counts as unresolved when its GProvinceID or GCityID is null or the zero
            // GUID; only codes above 0 that are not yet in Province or Cities are inserted, with
            // '-' as the Latin name.
            sqlStr = @"ALTER PROCEDURE [dbo].[usp_CustomerExcel]
(
	@GDetailID uniqueidentifier
)
AS
UPDATE tblSubDetailGroup SET SubDetailName = ISNULL(dbo.CustomerExcel.[پیش نام] + N' ' + dbo.CustomerExcel.[نام مشتری], SubDetailName)
FROM   dbo.CustomerExcel INNER JOIN dbo.tblSubDetailGroup ON dbo.CustomerExcel.[کد مشتری] = dbo.tblSubDetailGroup.SubDetailCode
INSERT INTO [tblSubDetailGroup] ([GSubDetailID],[SubDetailName],[Description],[Status],[SubDetailCode],[GDetailID])
SELECT ISNULL(GSubDetailID, NEWID()), [پیش نام] + N' ' + [نام مشتری], '-', 1, [کد مشتری], @GDetailID
FROM CustomerExcel
WHERE NOT EXISTS (SELECT TOP 1 1 FROM tblSubDetailGroup WHERE [کد مشتری] = [SubDetailCode])
INSERT INTO [Province] ([ProvinceName],[ProvinceNameLatin],[ProvinceCode])
SELECT DISTINCT [استان], N'-', [کد استان] FROM [CustomerExcel]
WHERE ISNULL([GProvinceID], '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000' AND [کد استان] > 0
AND [کد استان] NOT IN (SELECT ProvinceCode FROM Province)
UPDATE [CustomerExcel] SET [GProvinceID] = [Province].GProvinceID
FROM [CustomerExcel] INNER JOIN [Province] ON [CustomerExcel].[کد استان] = [Province].ProvinceCode
WHERE ISNULL([CustomerExcel].[GProvinceID], '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'
INSERT INTO [Cities] ([CityNameFarsi],[CityNameLatin],[CityTelCode],[GProvinceID],[CitiesCode])
SELECT DISTINCT شهرستان, N'-', [پیش شماره تلفن], GProvinceID, [کد شهر] FROM [CustomerExcel]
WHERE ISNULL([GCityID], '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000' AND [کد شهر] > 0
AND [کد شهر] NOT IN (SELECT CitiesCode FROM Cities)
UPDATE [CustomerExcel] SET [GCityID] = Cities.GCitiesID
FROM [CustomerExcel] INNER JOIN Cities ON [CustomerExcel].[کد شهر] = Cities.CitiesCode
WHERE ISNULL([CustomerExcel].[GCityID], '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'
UPDATE tblCustomer SET
	PreName = ISNULL(dbo.CustomerExcel.[پیش نام], PreName),
	CustName = ISNULL(dbo.CustomerExcel.[نام مشتری], CustName),
	[Address] =	ISNULL(dbo.CustomerExcel.آدرس, [Address]),
	Phone = ISNULL(dbo.CustomerExcel.تلفن, Phone),
	Mobile = ISNULL(dbo.CustomerExcel.موبایل, Mobile),
	FaxNo = ISNULL(dbo.CustomerExcel.فکس, FaxNo),
	EshterakNo = ISNULL(dbo.CustomerExcel.[شماره اشتراک], EshterakNo),
	CompanyName = ISNULL(dbo.CustomerExcel.نام, CompanyName),
	EconomNo = ISNULL(dbo.CustomerExcel.[شماره اقتصادی], EconomNo),
	RegistNo = ISNULL(dbo.CustomerExcel.[شماره ثبت], RegistNo),
	Credit = ISNULL(dbo.CustomerExcel.اعتبار, Credit),
	PostCode = ISNULL(dbo.CustomerExcel.[کد پستی], PostCode),
	Email = ISNULL(dbo.CustomerExcel.Email, tblCustomer.Email),
	CustDesc = ISNULL(dbo.CustomerExcel.شرح, CustDesc),
	CityTelCode = ISNULL(dbo.CustomerExcel.[پیش شماره تلفن], tblCustomer.CityTelCode),
	GProvinceID = ISNULL(dbo.Province.GProvinceID, tblCustomer.GProvinceID),
	GCityID = ISNULL(dbo.Cities.GCitiesID, tblCustomer.GCityID),
	CreditChkd = ISNULL(dbo.CustomerExcel.[اعتبار چک], CreditChkd),
	Semat = ISNULL(dbo.CustomerExcel.سمت, Semat),
	UserCount = ISNULL(dbo.CustomerExcel.[تعداد کاربر], UserCount),
	Ranking = ISNULL(dbo.CustomerExcel.[درجه مشتری], Ranking),
	BirthDate = ISNULL(dbo.CustomerExcel.[تاریخ تولد], BirthDate),
	NationalID = ISNULL(dbo.CustomerExcel.[شناسه ملی], NationalID),
	WebSite = ISNULL(dbo.CustomerExcel.[وب سایت], WebSite)
FROM  dbo.CustomerExcel INNER JOIN
    dbo.tblCustomer ON dbo.CustomerExcel.[کد مشتری] = dbo.tblCustomer.CustNo LEFT OUTER JOIN
    dbo.Cities ON dbo.CustomerExcel.[کد شهر] = dbo.Cities.CitiesCode LEFT OUTER JOIN
    dbo.Province ON dbo.CustomerExcel.[کد استان] = dbo.Province.ProvinceCode
INSERT INTO tblCustomer ([CustNo],[CustName],[Address],[Phone],[Mobile],[FaxNo],[Status],[EshterakNo],[Credit],[CompanyName],[EconomNo],[RegistNo],[PostCode],
	[Email],[CustDesc],[CityTelCode],[CreditChkd],[Semat],[UserCount],[Ranking],[CustTypeCode],[GSubDetailID],[GCustomerID],[PreName],[SaleStatus],[GProvinceID],
	[GCityID], [BirthDate], [NationalID], [RegisterDate], [WebSite])
SELECT Cex.[کد مشتری], Cex.[نام مشتری], Cex.آدرس, Cex.تلفن, Cex.موبایل, Cex.فکس,
		'1', Cex.[شماره اشتراک], CASE ISNULL(Cex.اعتبار, 0) WHEN '' THEN 0 ELSE CAST(Cex.اعتبار AS decimal(18, 0)) END AS [Credit],
		Cex.نام, Cex.[شماره اقتصادی], Cex.[شماره ثبت], Cex.[کد پستی], Cex.Email, Cex.شرح,
		Cex.[پیش شماره تلفن], CASE ISNULL(Cex.[اعتبار چک], 0) WHEN '' THEN 0 ELSE ISNULL(Cex.[اعتبار چک], 0) END AS [CreditChkd],
        Cex.سمت, Cex.[تعداد کاربر], Cex.[درجه مشتری], 2, Subdtl.GSubDetailID, ISNULL(Cex.GCustomerID, Subdtl.GSubDetailID),
		Cex.[پیش نام], 1, Province.GProvinceID, Cities.GCitiesID, Cex.[تاریخ تولد], Cex.[شناسه ملی], GETDATE(), Cex.[وب سایت]
FROM   dbo.CustomerExcel AS Cex INNER JOIN
       dbo.tblSubDetailGroup AS Subdtl ON Cex.[کد مشتری] = Subdtl.SubDetailCode LEFT OUTER JOIN
       dbo.Cities ON Cex.[کد شهر] = dbo.Cities.CitiesCode LEFT OUTER JOIN
       dbo.Province ON Cex.[کد استان] = dbo.Province.ProvinceCode
WHERE NOT EXISTS (SELECT TOP 1 1 FROM tblCustomer WHERE [کد مشتری] = CustNo)";
            // In the stored procedure every customer field is wrapped in ISNULL, so a null staged
            // cell keeps the existing value; the subdetail name also stays unchanged when either
            // name part is null, since concatenating null yields null, while parts A and B give "A
            // B". New customers get Status '1', CustTypeCode 2, SaleStatus 1 and RegisterDate from
            // GETDATE(), and GCustomerID falls back to the matching GSubDetailID. Credit text ''
            // becomes 0 and '250' becomes 250; province and city ids come from left joins, so an
            // unmatched code leaves them null.
            ExecuteCommand(sqlStr);
        }
        /// <summary>
        /// Replaces View_OperNo with the number, id and year of operations from many tables
        /// combined with UNION ALL, plus an IsLegal bit that is 1 only when VatOperation has a row
        /// with the same GOperID.
        /// </summary>
        private void View_OperNo()
        {
            // Tables without a year column take the first four characters of their stored date
            // text, and StockInventoryBalancing passes DateRegister through dbo.DateMDToSHD2
            // first; the output column names come from the first branch. Because VatOperation is
            // left-joined, an operation with two VatOperation rows appears twice and one with none
            // appears once with IsLegal 0.
            string sqlStr =@"ALTER VIEW [dbo].[View_OperNo]
AS
SELECT OperNo, Mnm.GOperID, FinancialYear, CASE WHEN Vop.GOperID IS NULL THEN CAST(0 AS bit) ELSE CAST(1 AS bit) END AS IsLegal
FROM (
	SELECT DaryaftNo AS OperNo, GDaryaftID AS GOperID, FinancialYear FROM tblDaryaft
	UNION ALL
	SELECT PardakhtNo AS OperNo, GPardakhtID AS GOperID, FinancialYear FROM tblPardakht
	UNION ALL
	SELECT TankhahCostNo AS OperNo, GTankhahCostID AS GOperID, FinancialYear FROM TankhahCost
	UNION ALL
	SELECT TasvNo AS OperNo, GTasvID AS GOperID, FinancialYear FROM TasvKartkhan
	UNION ALL
	SELECT BankTransNo AS OperNo, GBankTransID AS GOperID, FinancialYear FROM BankTrans
	UNION ALL
	SELECT PassID AS OperNo, GPassID AS GOperID, SUBSTRING(PassDate, 1, 4) FROM tblChkpPass
	UNION ALL
	SELECT EbtalID AS OperNo, GEbtalID AS GOperID, SUBSTRING(EbtalDate, 1, 4) FROM tblChkpEbtal
	UNION ALL
	SELECT SanadNo AS OperNo, GSanadID AS GOperID, FinancialYear FROM tblSanad
	UNION ALL
	SELECT TransChkdNo AS OperNo, GTransChkdMasterId AS GOperID, FinancialYear FROM TransChkdMaster
	UNION ALL
	SELECT BankToCashID AS OperNo, GBankToCashID AS GOperID, SUBSTRING(BankToCashDate, 1, 4) FROM tblBankToCashChkp
	UNION ALL
	SELECT BuyFactureNo AS OperNo, GBuyFactureID AS GOperID, FinancialYear FROM BuyFacture
	UNION ALL
	SELECT SaleFactorNo AS OperNo, GSaleFactorMasterID AS GOperID, AccYear FROM SaleFactorMaster
	UNION ALL
	SELECT ReceiptStockNo AS OperNo, GReceiptStockID AS GOperID, FinancialYear FROM tblReceiptStock
	UNION ALL
	SELECT OrderStockNo AS OperNo, GOrderStockID AS GOperID, FinancialYear FROM tblOrderStock
	UNION ALL
	SELECT TransferNo AS OperNo, GTransferID AS GOperID, FinancialYear FROM tblTransfer
	UNION ALL
	SELECT StockInventoryBalancingNo AS OperNo, GStockInventoryBalancingID AS GOperID, SUBSTRING(dbo.DateMDToSHD2(DateRegister), 1, 4) FROM StockInventoryBalancing
	UNION ALL
	SELECT SaleReturnFactorNo AS OperNo, GSaleReturnFactorMasterID AS GOperID, AccYear FROM SaleReturnFactorMaster
	UNION ALL
	SELECT CRMFactorServiceNo AS OperNo, GCRMFactorServiceID AS GOperID, AccYear FROM CRMFactorService
	UNION ALL
	SELECT TreasuryAutoNumber AS OperNo, GTreasuryAutoID AS GOperID, FinancialYear FROM [TreasuryAuto]
	UNION ALL
	SELECT PayrollPardakhtNo AS OperNo, PayrollPardakhtId AS GOperID, PYear FROM [PayrollPardakht]
	UNION ALL
	SELECT KalaAssemblyNo AS OperNo, GKalaAssemblyID AS GOperID, FinancialYear FROM [KalaAssembly]
	UNION ALL
	SELECT ReceiptAssetsNo AS OperNo, GReceiptAssetsID AS GOperID, FinancialYear FROM [ReceiptAssets]) AS Mnm LEFT OUTER JOIN
	    VatOperation AS Vop ON Mnm.GOperID = Vop.GOperID";
            ExecuteCommand(sqlStr);
        }

        /// <summary>
        /// Creates Tmp_Snd, pairing GSanadId with GSanadradId under a bigint identity key. Unlike
        /// CustomerExcel, nothing is dropped first, so this step assumes the table does not yet
        /// exist.
        /// </summary>
        private void Tmp_Snd()
        {
            // Both GUID columns are NOT NULL with no default, so every insert must supply them,
            // while SanadradId is generated.
            string sqlStr = @"CREATE TABLE [dbo].[Tmp_Snd](
	[SanadradId] [bigint] IDENTITY(1,1) NOT NULL,
	[GSanadId] [uniqueidentifier] NOT NULL,
	[GSanadradId] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_Tmp_Snd] PRIMARY KEY CLUSTERED
(
	[SanadradId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sqlStr);
        }
        /// <summary>
        /// Creates InquiryTransactions, one row per inquiry keyed by TransactionId and tied to a
        /// CompanyId; like Tmp_Snd it does not drop an existing table first.
        /// </summary>
        private void InquiryTransactions()
        {
            // TransactionId has no default, so inserts must provide the GUID. Every column is NOT
            // NULL, Cost keeps two decimal places (12.345 is stored as 12.35), and ResponseData is
            // nvarchar(max), so a response body of any length fits.
            string query = @"CREATE TABLE [InquiryTransactions](
                            	[TransactionId] [uniqueidentifier] NOT NULL primary Key ,
                            	[CompanyId] [uniqueidentifier] NOT NULL,
                            	[InquiryType] [nvarchar](50) NOT NULL,
                            	[Cost] [decimal](18, 2) NOT NULL,
                            	[InquiryDate] [datetime] NOT NULL,
                            	[ResponseData] [nvarchar](max) NOT NULL
                    )";
            ExecuteCommand(query);
        }
    }
}
