/*
 * Builds the customer club schema in one pass by sending a series of SQL scripts to
 * ExecuteCommand, in an order where each object exists before anything that refers to it. Two
 * lookup tables come first, then the club detail table and its foreign keys, then the lookup rows.
 * After that come the stored procedures and a view. Each procedure or view is first created with a
 * placeholder body and then redefined by ALTER. The grade procedures share CustomerGradeResult,
 * CustomerGrade and CustomerToGrade: the per-invoice calculation appends type 1 rows, and the
 * credit reduction appends type 3 rows that later calculations read back.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs every script in one fixed sequence with no existence checks. Every statement is a
        /// plain CREATE or INSERT, so on a database where these objects or key values already exist
        /// the statements collide with them.
        /// </summary>
        void CustomerClubDetail()
        {
            string v;
            // The status and type tables are created before CustomerClubDetail because its foreign
            // keys name them as references.
            v = "CREATE TABLE [dbo].[ClubStatus](\r\n" +
                "	[ClubStatusCode] [int] NOT NULL,\r\n" +
                "	[ClubStatusName] [nvarchar](50) NOT NULL,\r\n" +
                " CONSTRAINT [PK_ClubStatus] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "	[ClubStatusCode] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            ExecuteCommand(v);

            v = "CREATE TABLE [dbo].[ClubType](\r\n" +
                "	[ClubTypeCode] [int] NOT NULL,\r\n" +
                "	[ClubTypeName] [nvarchar](50) NOT NULL,\r\n" +
                " CONSTRAINT [PK_ClubType] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "	[ClubTypeCode] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            ExecuteCommand(v);

            // The identity column CustomerClubDetailId is not the key; the clustered primary key
            // is the GUID column GCustomerClubDetailID. Apart from RegisterDate, the date columns
            // are nvarchar(10) strings, so any ordering or comparison on them is lexical.
            v = "CREATE TABLE [dbo].[CustomerClubDetail](\r\n" +
                "	[CustomerClubDetailId] [bigint] IDENTITY(1,1) NOT NULL,\r\n" +
                "	[GCustomerClubDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "	[GSaleFactorMasterId] [uniqueidentifier] NULL,\r\n" +
                "	[GCustomerId] [uniqueidentifier] NULL,\r\n" +
                "	[ClubPrice] [decimal](18, 0) NOT NULL,\r\n" +
                "	[ClubTypeCode] [int] NOT NULL,\r\n" +
                "	[GSaleElementID] [uniqueidentifier] NULL,\r\n" +
                "	[GOperId] [uniqueidentifier] NULL,\r\n" +
                "	[RegisterDate] [datetime] NOT NULL,\r\n" +
                "	[UseAllowDate] [nvarchar](10) NULL,\r\n" +
                "	[ExpireDate] [nvarchar](10) NULL,\r\n" +
                "	[ClubStatusCode] [int] NOT NULL,\r\n" +
                "	[GCreatedBy] [uniqueidentifier] NOT NULL,\r\n" +
                "	[CreatedDate] [nvarchar](10) NOT NULL,\r\n" +
                "	[GUpdateStatusBy] [uniqueidentifier] NULL,\r\n" +
                "	[UpdateStatusDate] [nvarchar](10) NULL,\r\n" +
                " CONSTRAINT [PK_CustomerClubDetail] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "	[GCustomerClubDetailID] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            ExecuteCommand(v);

            // Runs as a separate step after the table exists. The GUID and RegisterDate defaults
            // apply only when an insert leaves those columns out; the insert procedure below
            // supplies both itself. WITH CHECK validates existing rows against the foreign keys,
            // and CHECK CONSTRAINT leaves both keys enforced.
            v = "ALTER TABLE [dbo].[CustomerClubDetail] ADD  CONSTRAINT [DF_CustomerClubDetail_GCustomerClubDetailID]  DEFAULT (newid()) FOR [GCustomerClubDetailID]\r\n" +
                "ALTER TABLE [dbo].[CustomerClubDetail] ADD  CONSTRAINT [DF_CustomerClubDetail_RegisterDate]  DEFAULT (getdate()) FOR [RegisterDate]\r\n" +
                "ALTER TABLE [dbo].[CustomerClubDetail]  WITH CHECK ADD  CONSTRAINT [FK_CustomerClubDetail_ClubStatus] FOREIGN KEY([ClubStatusCode])\r\n" +
                "REFERENCES [dbo].[ClubStatus] ([ClubStatusCode])\r\n" +
                "ALTER TABLE [dbo].[CustomerClubDetail] CHECK CONSTRAINT [FK_CustomerClubDetail_ClubStatus]\r\n" +
                "ALTER TABLE [dbo].[CustomerClubDetail]  WITH CHECK ADD  CONSTRAINT [FK_CustomerClubDetail_ClubType] FOREIGN KEY([ClubTypeCode])\r\n" +
                "REFERENCES [dbo].[ClubType] ([ClubTypeCode])\r\n" +
                "ALTER TABLE [dbo].[CustomerClubDetail] CHECK CONSTRAINT [FK_CustomerClubDetail_ClubType]";
            ExecuteCommand(v);

            // Codes 1 to 3 are the only values ClubTypeCode can take, because the foreign key
            // refers to this table. An insert procedure call with any other type code fails.
            v = "INSERT INTO [dbo].[ClubType] ([ClubTypeCode], [ClubTypeName]) VALUES (1, N'تخفیف')\r\n" +
                "INSERT INTO [dbo].[ClubType] ([ClubTypeCode], [ClubTypeName]) VALUES (2, N'اعتبار')\r\n" +
                "INSERT INTO [dbo].[ClubType] ([ClubTypeCode], [ClubTypeName]) VALUES (3, N'امتیاز')";
            ExecuteCommand(v);

            // Status codes 1 to 5 fill the set that ClubStatusCode, and the status update
            // procedure's @ClubStatusCode, must match. Otherwise the foreign key rejects the row.
            v = "INSERT INTO [dbo].[ClubStatus] ([ClubStatusCode], [ClubStatusName]) VALUES (1, N'ثبت شده')\r\n" +
                "INSERT INTO [dbo].[ClubStatus] ([ClubStatusCode], [ClubStatusName]) VALUES (2, N'قابل استفاده')\r\n" +
                "INSERT INTO [dbo].[ClubStatus] ([ClubStatusCode], [ClubStatusName]) VALUES (3, N'منقضی شده')\r\n" +
                "INSERT INTO [dbo].[ClubStatus] ([ClubStatusCode], [ClubStatusName]) VALUES (4, N'استفاده شده')\r\n" +
                "INSERT INTO [dbo].[ClubStatus] ([ClubStatusCode], [ClubStatusName]) VALUES (5, N'ابطال شده')";
            ExecuteCommand(v);

            // In SQL Server a CREATE PROCEDURE or CREATE VIEW must be the only statement in its
            // batch. That is why each definition goes out in its own string. This placeholder body
            // is replaced by the ALTER that follows.
            v = "CREATE PROCEDURE [dbo].[usp_CustomerClubDetailInsert]\r\n" +
                "AS\r\n" +
                "SELECT * FROM [CustomerClubDetail]";
            ExecuteCommand(v);

            // Makes the new row's GUID inside the procedure and returns it as a one-row,
            // one-column result set, so callers read the key from the result rather than from an
            // output parameter. RegisterDate is always the server's GETDATE(), whatever the
            // caller's clock says, while CreatedDate is the caller's own string.
            v = "ALTER PROCEDURE [dbo].[usp_CustomerClubDetailInsert]\r\n" +
                "(\r\n" +
                    "	@GSaleFactorMasterId uniqueidentifier,\r\n" +
                    "    @GCustomerId uniqueidentifier,\r\n" +
                    "    @ClubPrice decimal(18, 0),\r\n" +
                    "    @ClubTypeCode int,\r\n" +
                    "    @GSaleElementID uniqueidentifier,\r\n" +
                    "    @GOperId uniqueidentifier,\r\n" +
                    "    @UseAllowDate nvarchar(10),\r\n" +
                    "    @ExpireDate nvarchar(10),\r\n" +
                    "    @ClubStatusCode int,\r\n" +
                    "    @GCreatedBy uniqueidentifier,\r\n" +
                    "    @CreatedDate nvarchar(10)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "DECLARE @GCustomerClubDetailID uniqueidentifier\r\n" +
                "SET @GCustomerClubDetailID = NEWID()\r\n" +
                "INSERT INTO [dbo].[CustomerClubDetail]\r\n" +
                "(\r\n" +
                    "	[GCustomerClubDetailID],\r\n" +
                    "	[GSaleFactorMasterId],\r\n" +
                    "    [GCustomerId],\r\n" +
                    "    [ClubPrice],\r\n" +
                    "    [ClubTypeCode],\r\n" +
                    "    [GSaleElementID],\r\n" +
                    "    [GOperId],\r\n" +
                    "    [RegisterDate],\r\n" +
                    "    [UseAllowDate],\r\n" +
                    "    [ExpireDate],\r\n" +
                    "    [ClubStatusCode],\r\n" +
                    "    [GCreatedBy],\r\n" +
                    "    [CreatedDate]\r\n" +
                ") VALUES (\r\n" +
                    "	@GCustomerClubDetailID,\r\n" +
                    "	@GSaleFactorMasterId,\r\n" +
                    "	@GCustomerId,\r\n" +
                    "	@ClubPrice,\r\n" +
                    "	@ClubTypeCode,\r\n" +
                    "	@GSaleElementID,\r\n" +
                    "	@GOperId,\r\n" +
                    "	GETDATE(),\r\n" +
                    "	@UseAllowDate,\r\n" +
                    "	@ExpireDate,\r\n" +
                    "	@ClubStatusCode,\r\n" +
                    "	@GCreatedBy,\r\n" +
                    "	@CreatedDate\r\n" +
                ")\r\n" +
                "SELECT @GCustomerClubDetailID AS GCustomerClubDetailID";
            ExecuteCommand(v);

            // Removes every club row tied to one invoice in one statement; an invoice with no club
            // rows deletes nothing. A NULL argument matches no rows, because equality with NULL is
            // never true.
            v = "CREATE PROCEDURE [dbo].[usp_CustomerClubDetailDeleteByGSaleFactorMasterId]\r\n" +
                "(\r\n" +
                "	@GSaleFactorMasterId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "DELETE FROM [dbo].[CustomerClubDetail] WHERE GSaleFactorMasterId = @GSaleFactorMasterId";
            ExecuteCommand(v);

            // Changes only the status and its audit columns of the single row with that GUID. An
            // unknown GUID updates nothing and raises no error; a status code missing from
            // ClubStatus fails on the foreign key.
            v = "CREATE PROCEDURE [dbo].[usp_CustomerClubDetailUpdateStatus]\r\n" +
                "(\r\n" +
                "	@GCustomerClubDetailID uniqueidentifier,\r\n" +
                "    @ClubStatusCode int,\r\n" +
                "    @GUpdateStatusBy uniqueidentifier,\r\n" +
                "    @UpdateStatusDate nvarchar(10)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "UPDATE [dbo].[CustomerClubDetail] SET\r\n" +
                "    ClubStatusCode = @ClubStatusCode,\r\n" +
                "    GUpdateStatusBy = @GUpdateStatusBy,\r\n" +
                "    UpdateStatusDate = @UpdateStatusDate\r\n" +
                "WHERE\r\n" +
                "    GCustomerClubDetailID = @GCustomerClubDetailID";
            ExecuteCommand(v);

            // Placeholder view, redefined by the ALTER VIEW that follows.
            v = "CREATE VIEW [dbo].[View_CustomerClubDetail]\r\n" +
                "AS\r\n" +
                "SELECT *\r\n" +
                "FROM dbo.CustomerClubDetail ";
            ExecuteCommand(v);

            // The inner joins to ClubType, tblCustomer and ClubStatus drop any club row whose
            // customer is NULL or missing from tblCustomer. The left joins keep rows that have no
            // invoice, sale element, operation or user, and show NULL for those names. GOperId is
            // resolved against StatementDiscountMain, and its StatementDiscountNo is shown as
            // OperNo. Both user names come from TUA_User joined twice, once for the creator and
            // once for the last status updater.
            v = "ALTER VIEW [dbo].[View_CustomerClubDetail]\r\n" +
                "AS\r\n" +
                "SELECT CCD.GCustomerClubDetailID, CCD.GSaleFactorMasterId, Sfm.SaleFactorNo, Sfm.SaleFactorDate, CCD.GCustomerId, CCD.ClubPrice, Cst.CustNo, Cst.CustName, Cst.Phone, Cst.Mobile, Cst.EshterakNo, CCD.ClubTypeCode,\r\n" +
                "	dbo.ClubType.ClubTypeName, CCD.GSaleElementID, dbo.SaleElement.ElementCode, dbo.SaleElement.ElementName, CCD.GOperId, Stm.StatementDiscountNo AS OperNo, CCD.RegisterDate, CCD.UseAllowDate,\r\n" +
                "	CCD.[ExpireDate], CCD.ClubStatusCode, dbo.ClubStatus.ClubStatusName, CCD.GCreatedBy, Cr.uName AS CreatedByName, CCD.CreatedDate, CCD.GUpdateStatusBy, Lu.uName AS UpdateStatusByName, CCD.UpdateStatusDate\r\n" +
                "FROM dbo.CustomerClubDetail AS CCD INNER JOIN\r\n" +
                "    dbo.ClubType ON dbo.ClubType.ClubTypeCode = CCD.ClubTypeCode INNER JOIN\r\n" +
                "    dbo.tblCustomer AS Cst ON CCD.GCustomerId = Cst.GCustomerID INNER JOIN\r\n" +
                "    dbo.ClubStatus ON CCD.ClubStatusCode = dbo.ClubStatus.ClubStatusCode LEFT OUTER JOIN\r\n" +
                "    dbo.TUA_User AS Cr ON Cr.GuCode = CCD.GCreatedBy LEFT OUTER JOIN\r\n" +
                "    dbo.SaleElement ON CCD.GSaleElementID = dbo.SaleElement.GSaleElementsID LEFT OUTER JOIN\r\n" +
                "    dbo.TUA_User AS Lu ON Lu.GuCode = CCD.GUpdateStatusBy LEFT OUTER JOIN\r\n" +
                "    dbo.SaleFactorMaster AS Sfm ON Sfm.GSaleFactorMasterID = CCD.GSaleFactorMasterId LEFT OUTER JOIN\r\n" +
                "    dbo.StatementDiscountMain AS Stm ON Stm.GStatementDiscountMainID = CCD.GOperId";
            ExecuteCommand(v);

            v = "CREATE PROCEDURE [dbo].[usp_CalculateCustomerClub]\r\n" +
                "AS\r\n" +
                "SELECT * FROM [CustomerClubDetail]";
            ExecuteCommand(v);

            v = "ALTER PROCEDURE [dbo].[usp_CalculateCustomerClub]\r\n" +
                "(\r\n" +
                    "	@GSaleFactorId uniqueidentifier,\r\n" +
                    "	@GBranchId uniqueidentifier,\r\n" +
                    "	@SaveToDB bit = 1,\r\n" +
                    "	@SaleReturn bit = 0,\r\n" +
                    "	@CalcDiscount bit = 0,\r\n" +
                    "	@SaleFactorNo nvarchar(10),\r\n" +
                    "	@GCustomerId uniqueidentifier,\r\n" +
                    "    @QFPrice decimal(18, 0),\r\n" +
                    "    @DiscountPrice decimal(18, 0),\r\n" +
                    "    @SaleFactorDate nvarchar(10)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                    "	-- اعمال تخفیف در محاسبات\r\n" +
                    "	DECLARE @ZaribDiscount int = 0\r\n" +
                    "	IF @CalcDiscount = 1\r\n" +
                    "		SET @ZaribDiscount = 1\r\n" +
                    "	-- بررسی گرید مشتری قبل از فاکتور\r\n" +
                    "	DECLARE @GradeBeforeId uniqueidentifier\r\n" +
                    "	SELECT TOP 1 @GradeBeforeId = GradeAfterId\r\n" +
                    "	FROM CustomerGradeResult\r\n" +
                    "	WHERE GCustomerId = @GCustomerId\r\n" +
                    "	  AND (GSaleFactorId <> @GSaleFactorId OR @GSaleFactorId IS NULL)\r\n" +
                    "	  AND (TransactionDate < @SaleFactorDate OR (TransactionDate = @SaleFactorDate AND ISNULL(SaleFactorNo, '') < @SaleFactorNo))\r\n" +
                    "	ORDER BY TransactionDate DESC, SaleFactorNo DESC\r\n" +
                    "	IF @GradeBeforeId IS NULL\r\n" +
                    "		SELECT TOP 1 @GradeBeforeId = GCustomerGradeID\r\n" +
                    "		FROM CustomerToGrade\r\n" +
                    "		WHERE GCustomerId = @GCustomerId\r\n" +
                    "	SELECT * INTO #CustomerGrade -- دریافت گرید\r\n" +
                    "	FROM CustomerGrade\r\n" +
                    "	WHERE GCustomerGradeID = @GradeBeforeId\r\n" +
                    "	-- محاسبه تخفیف و آفر این فاکتور\r\n" +
                    "	DECLARE @DiscountThisFactor decimal(18, 0) -- محاسبه تخفیف این فاکتور\r\n" +
                    "	DECLARE @ChangeGrade bit = 0\r\n" +
                    "	IF EXISTS (SELECT TOP 1 1 FROM #CustomerGrade)\r\n" +
                    "	BEGIN\r\n" +
                    "		SET @DiscountThisFactor = (@QFPrice - (@ZaribDiscount * @DiscountPrice)) * (SELECT ClubPercent FROM #CustomerGrade) / 100\r\n" +
                    "		SELECT @ChangeGrade = ISNULL(ChangeGrade, 0) FROM #CustomerGrade\r\n" +
                    "	END\r\n" +
                    "	ELSE\r\n" +
                    "	BEGIN\r\n" +
                    "		SET @DiscountThisFactor = 0\r\n" +
                    "		SELECT @ChangeGrade = CAST(0 AS BIT)\r\n" +
                    "	END\r\n" +
                    "	DECLARE @TransactionPrice decimal(18, 0)  -- جمع مبالغ برای گرید بعد از ثبت فاکتور\r\n" +
                    "	SELECT @TransactionPrice = SUM(TransactionPrice)\r\n" +
                    "	FROM CustomerGradeResult\r\n" +
                    "	WHERE GCustomerId = @GCustomerId\r\n" +
                    "	  AND (GSaleFactorId <> @GSaleFactorId OR @GSaleFactorId IS NULL)\r\n" +
                    "	  AND (TransactionDate < @SaleFactorDate OR (TransactionDate = @SaleFactorDate AND ISNULL(SaleFactorNo, '') < @SaleFactorNo))\r\n" +
                    "	SET @TransactionPrice = ISNULL(@TransactionPrice, 0) + (@QFPrice - (@ZaribDiscount * @DiscountPrice))\r\n" +
                    "	-- تعیین گرید مشتری بعد از فاکتور\r\n" +
                    "	DECLARE @OldGradeName nvarchar(50)\r\n" +
                    "    SELECT @OldGradeName = ISNULL(GradeName, '') FROM #CustomerGrade\r\n" +
                    "	DECLARE @GradeAfterId uniqueidentifier = @GradeBeforeId\r\n" +
                    "	DECLARE @GradeAfterName nvarchar(50) = @OldGradeName\r\n" +
                    "	IF @ChangeGrade = 1\r\n" +
                    "	BEGIN\r\n" +
                    "		SELECT @GradeAfterId = GCustomerGradeID, @GradeAfterName = GradeName\r\n" +
                    "		FROM CustomerGrade\r\n" +
                    "		WHERE @TransactionPrice BETWEEN FromPrice AND ToPrice AND GBranchId = @GBranchId\r\n" +
                    "	END\r\n" +
                    "	-- ذخیره اطلاعات فاکتور و تخفیف و گرید جدید\r\n" +
                    "	IF @SaveToDB = 1\r\n" +
                    "	BEGIN\r\n" +
                    "		DELETE FROM CustomerGradeResult WHERE GSaleFactorId IS NOT NULL and GSaleFactorId = @GSaleFactorId\r\n" +
                    "		INSERT INTO CustomerGradeResult (GCustomerGradeResultId, GCustomerId, GSaleFactorId, SaleFactorNo, TransactionTypeCode, RegisterDate, TransactionDate, TransactionPrice, ClubDiscount, GradeBeforeId, GradeAfterId)\r\n" +
                    "			VALUES (NEWID(), @GCustomerId, @GSaleFactorId, @SaleFactorNo, 1, GETDATE(), @SaleFactorDate, @QFPrice - (@ZaribDiscount * @DiscountPrice), ISNULL(@DiscountThisFactor, 0), @GradeBeforeId, @GradeAfterId)\r\n" +
                    "		IF EXISTS (SELECT TOP 1 1 FROM CustomerGrade WHERE GCustomerGradeID = @GradeAfterId)\r\n" +
                    "		BEGIN\r\n" +
                    "			DELETE FROM CustomerToGrade WHERE GCustomerID = @GCustomerId\r\n" +
                    "			INSERT INTO CustomerToGrade (GCustomerGradeID, GCustomerID) VALUES (@GradeAfterId, @GCustomerId)\r\n" +
                    "		END\r\n" +
                    "	END\r\n" +
                    "	DROP TABLE #CustomerGrade\r\n" +
                    "	-- ارسال خروجی تابع\r\n" +
                    "	SELECT @GradeAfterId AS GCustomerGradeId, @GradeAfterName AS GradeName, @DiscountThisFactor AS DiscountPrice, @OldGradeName AS OldGradeName, @ChangeGrade AS ChangeGrade\r\n" +
                "END";
            ExecuteCommand(v);

            // Placeholder body, replaced by the ALTER below.
            v = "CREATE PROCEDURE [dbo].[usp_CustomerClubKasrCredit]\r\n" +
                "AS\r\n" +
                "SELECT * FROM [CustomerClubDetail]";
            ExecuteCommand(v);

            v = "ALTER PROCEDURE [dbo].[usp_CustomerClubKasrCredit]\r\n" +
                "(\r\n" +
                    "	@SaveToDB bit,\r\n" +
                    "    @TransactionDate nvarchar(10)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                    "	--  آخرین تراکنش هایی که زیر مبلغ کمترین میزان خرید هستند را خارج میکنیم\r\n" +
                    "	SELECT DISTINCT GCustomerID, CGR.TransactionDate, CGR.SaleFactorNo\r\n" +
                    "	INTO #CustList\r\n" +
                    "	FROM dbo.CustomerGradeResult INNER JOIN dbo.CustomerGrade AS CG ON CustomerGradeResult.GradeAfterId = CG.GCustomerGradeID OUTER APPLY\r\n" +
                    "		(SELECT TOP 1 TransactionDate, SaleFactorNo\r\n" +
                    "		 FROM dbo.CustomerGradeResult AS CCGR\r\n" +
                    "		 WHERE GCustomerId = CustomerGradeResult.GCustomerId\r\n" +
                    "			AND TransactionTypeCode IN (1, 3)\r\n" +
                    "			AND (TransactionPrice >= CG.BuyPrice OR TransactionTypeCode = 3)\r\n" +
                    "			AND NOT (TransactionTypeCode = 3 AND TransactionDate = @TransactionDate)\r\n" +
                    "		 ORDER BY TransactionDate DESC, CAST(SaleFactorNo AS bigint) DESC) AS CGR\r\n" +
                    "	--  تاریخ را بررسی و آنهایی که درصد کسری و تعداد روز آنها صفر است را نیز حذف میکنیم\r\n" +
                    "	SELECT CGR.GCustomerGradeResultId, CGR.GCustomerId, CGR.GradeAfterId, CG.GCustomerGradeID AS GradeBeforeId, CG.GradeName, CG.GradeName AS NewGradeName,\r\n" +
                    "			ISNULL(CPR.TransactionDate, '') AS MinTransactionDate, CGR.TransactionDate AS LastTransactionDate, @TransactionDate AS TransactionDate,\r\n" +
                    "			CGR.TransactionPrice, KasrPercent, CGR.TransactionPrice AS RemainTransactionPrice, DaysForKasr\r\n" +
                    "	INTO #CustomerResult\r\n" +
                    "	FROM dbo.CustomerGradeResult AS CGR INNER JOIN dbo.CustomerGrade AS CG ON CGR.GradeAfterId = CG.GCustomerGradeID INNER JOIN\r\n" +
                    "		#CustList AS CL ON CGR.GCustomerId = CL.GCustomerId AND CGR.TransactionDate = CL.TransactionDate AND ISNULL(CGR.SaleFactorNo, '') = ISNULL(CL.SaleFactorNo, '') OUTER APPLY\r\n" +
                    "		(SELECT TOP 1 TransactionDate FROM CustomerGradeResult\r\n" +
                    "		 WHERE GCustomerId = CGR.GCustomerId AND TransactionTypeCode = 3 AND TransactionDate < CGR.TransactionDate\r\n" +
                    "		 ORDER BY TransactionDate DESC) AS CPR\r\n" +
                    "	WHERE dbo.DateMDToSHD2(DATEADD(DAY, DaysForKasr, dbo.DateSHDTOMD(CGR.TransactionDate))) = @TransactionDate\r\n" +
                    "	  AND KasrPercent > 0\r\n" +
                    "	  AND DaysForKasr > 0\r\n" +
                    "	--  درصد جمع مبالغ برای هر مشتری را استخراج و در درصد ضرب میکنیم\r\n" +
                    "	UPDATE #CustomerResult SET\r\n" +
                    "		RemainTransactionPrice = ISNULL(CCGR.TransactionPrice, 0) * (100 - KasrPercent) / 100,\r\n" +
                    "		TransactionPrice = ISNULL(CCGR.TransactionPrice, 0) * KasrPercent / 100\r\n" +
                    "	FROM #CustomerResult AS CCR OUTER APPLY\r\n" +
                    "		(SELECT SUM(TransactionPrice) AS TransactionPrice\r\n" +
                    "		 FROM dbo.CustomerGradeResult AS CGR\r\n" +
                    "		 WHERE CGR.GCustomerId = CCR.GCustomerID\r\n" +
                    "		   AND CGR.TransactionDate BETWEEN MinTransactionDate AND CCR.LastTransactionDate) AS CCGR\r\n" +
                    "	UPDATE #CustomerResult SET\r\n" +
                    "		GradeAfterId = CustomerGrade.GCustomerGradeID,\r\n" +
                    "		NewGradeName = CustomerGrade.GradeName\r\n" +
                    "	FROM #CustomerResult AS CCR INNER JOIN CustomerGrade ON CCR.RemainTransactionPrice BETWEEN FromPrice AND ToPrice\r\n" +
                    "	-- ذخیره فرم\r\n" +
                    "	IF @SaveToDB = 1\r\n" +
                    "	BEGIN\r\n" +
                    "		DELETE FROM CustomerGradeResult WHERE GSaleFactorId IS NULL AND TransactionDate = @TransactionDate AND TransactionTypeCode = 3\r\n" +
                    "		INSERT INTO CustomerGradeResult (GCustomerGradeResultId, GCustomerId, GSaleFactorId, SaleFactorNo, TransactionTypeCode, RegisterDate, TransactionDate, TransactionPrice, ClubDiscount, GradeBeforeId, GradeAfterId)\r\n" +
                    "			SELECT NEWID(), GCustomerId, NULL, NULL, 3, GETDATE(), TransactionDate, TransactionPrice * -1, 0, GradeBeforeId, GradeAfterId\r\n" +
                    "			FROM #CustomerResult\r\n" +
                    "		DELETE FROM CustomerToGrade WHERE GCustomerID IN (SELECT GCustomerId FROM #CustomerResult)\r\n" +
                    "		INSERT INTO CustomerToGrade (GCustomerGradeID, GCustomerID)\r\n" +
                    "		SELECT GradeAfterId, GCustomerId\r\n" +
                    "		FROM #CustomerResult\r\n" +
                    "		WHERE GradeAfterId IN (SELECT GCustomerGradeID FROM CustomerGrade)\r\n" +
                    "	END\r\n" +
                    "	-- ارسال خروجی تابع\r\n" +
                    "	SELECT #CustomerResult.GCustomerId, CustNo, CustName, Mobile, Phone, EshterakNo, TransactionDate, GradeName, NewGradeName,\r\n" +
                    "		LastTransactionDate, TransactionPrice AS KasrPrice, RemainTransactionPrice, KasrPercent, DaysForKasr\r\n" +
                    "	FROM #CustomerResult INNER JOIN tblCustomer ON #CustomerResult.GCustomerId = tblCustomer.GCustomerID\r\n" +
                    "	DROP TABLE #CustList\r\n" +
                    "	DROP TABLE #CustomerResult\r\n" +
                "END";
            ExecuteCommand(v);

            // Placeholder body, replaced by the ALTER below.
            v = "CREATE PROCEDURE [dbo].[usp_NewCustomerToClub]\r\n" +
                "AS\r\n" +
                "SELECT * FROM [CustomerClubDetail]";
            ExecuteCommand(v);

            // Gives one customer a starting grade in CustomerToGrade. If CustomerGrade is empty,
            // it is first seeded with one grade per CustomerGroup row. The group's GUID and code
            // become the grade's, with range 0 to 19999999, zero percents and zero days. The
            // creator is the TUA_User whose uID is admin. The preferred grade is the one whose ID
            // equals the customer's first Customer2Group group, which after seeding is that
            // group's grade. Otherwise the fallback is the FromPrice = 0 grade with the lowest
            // ClubPercent. The ISNULL comparisons treat an unassigned variable as not found, so
            // nothing is inserted when neither lookup finds a grade. The customer's existing
            // CustomerToGrade rows are not deleted, so calling this twice adds a second row.
            v = "ALTER PROCEDURE [dbo].[usp_NewCustomerToClub]\r\n" +
                "(\r\n" +
                "	@GCustomerId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "BEGIN\r\n" +
                    "	DECLARE @NEWID uniqueidentifier = '00000000-0000-0000-0000-000000000000'\r\n" +
                    "	DECLARE @GCustomerGradeID uniqueidentifier\r\n" +
                    "	IF NOT EXISTS (SELECT TOP 1 1 FROM [dbo].[CustomerGrade])\r\n" +
                    "	BEGIN\r\n" +
                    "		INSERT INTO [dbo].[CustomerGrade] ([GCustomerGradeID], [GradeCode], [GradeName], [FromPrice], [ToPrice], [ClubPercent], [DaysForKasr], [BuyPrice], [KasrPercent], [GCreatedBy], [CreatedDate], [GLastUpdatedBy], [LastUpdatedDate])\r\n" +
                    "		SELECT GCustomerGroupID, CustomerGroupID, [GroupName], 0, 19999999, 0, 0, 0, 0, (SELECT GuCode FROM TUA_User WHERE [uID] = 'admin'), '1402/12/29', NULL, NULL\r\n" +
                    "		FROM[CustomerGroup]\r\n" +
                    "	END\r\n" +
                    "	SELECT @GCustomerGradeID = GCustomerGradeID\r\n" +
                    "	FROM CustomerGrade\r\n" +
                    "	WHERE GCustomerGradeID = (SELECT TOP 1 GCustomerGroupID FROM Customer2Group WHERE GCustomerID = @GCustomerID)\r\n" +
                    "	IF ISNULL(@GCustomerGradeID, @NEWID) = @NEWID\r\n" +
                    "	BEGIN\r\n" +
                    "		SELECT TOP 1 @GCustomerGradeID = GCustomerGradeID\r\n" +
                    "		FROM CustomerGrade\r\n" +
                    "		WHERE FromPrice = 0\r\n" +
                    "		ORDER BY [ClubPercent]\r\n" +
                    "	END\r\n" +
                    "	IF ISNULL(@GCustomerGradeID, @NEWID) <> @NEWID\r\n" +
                    "	BEGIN\r\n" +
                    "		INSERT INTO CustomerToGrade (GCustomerGradeID, GCustomerID) VALUES (@GCustomerGradeID, @GCustomerID)\r\n" +
                    "	END\r\n" +
                "END";
            ExecuteCommand(v);
        }
	}
}
