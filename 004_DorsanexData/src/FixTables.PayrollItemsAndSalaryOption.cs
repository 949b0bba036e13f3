/*
 * Builds and extends SQL Server schema for payroll item groups, a salary option lookup and
 * employee records by sending T-SQL batches, one at a time, through ExecuteCommand. PayrollItems
 * reads SalaryOption rows when it seeds its default group, so SalaryOption must have created and
 * filled that table first, or the seed has nothing to select from it. Alter_Employ adds tblEmploy
 * columns before it rewrites View_Employ and the insert and update procedures, because those
 * statements name the new columns. SalaryOption is the only method here that acts on
 * ExecuteCommand's boolean result; every other call ignores it.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates the payroll item header and detail tables, links them, seeds one default group,
        /// and creates a scratch code table. Each batch is sent whatever the previous call
        /// reported.
        /// </summary>
        private void PayrollItems()
        {
            // The detail table is created before its parent. This is possible because the foreign
            // key is added only later, once both tables exist.
            string cmd = @"CREATE TABLE [dbo].[PayrollItemsDetail](
	[PayrollItemsDetailId] [uniqueidentifier] NOT NULL,
	[PayrollItemsId] [uniqueidentifier] NOT NULL,
	[SalaryOptionCode] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_PayrollItemsDetail] PRIMARY KEY CLUSTERED
(
	[PayrollItemsDetailId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmd);

            // ROWGUIDCOL only marks the column. The NEWID default is attached separately in the
            // next batch.
            cmd = @"CREATE TABLE [dbo].[PayrollItems](
	[PayrollItemsId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[PayrollTitle] [nvarchar](100) NOT NULL,
	[PayrollDesc] [nvarchar](500) NOT NULL,
 CONSTRAINT [PK_PayrollItems] PRIMARY KEY CLUSTERED
(
	[PayrollItemsId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmd);

            // WITH CHECK checks any rows already in the detail table against the new key. ON
            // DELETE CASCADE means deleting a PayrollItems row also removes every detail row that
            // carries its PayrollItemsId.
            cmd = @"ALTER TABLE [dbo].[PayrollItems] ADD  CONSTRAINT [DF_PayrollItems_PayrollItemsId]  DEFAULT (newid()) FOR [PayrollItemsId]
ALTER TABLE [dbo].[PayrollItemsDetail]  WITH CHECK ADD  CONSTRAINT [FK_PayrollItemsDetail_PayrollItems] FOREIGN KEY([PayrollItemsId])
REFERENCES [dbo].[PayrollItems] ([PayrollItemsId])
ON DELETE CASCADE
ALTER TABLE [dbo].[PayrollItemsDetail] CHECK CONSTRAINT [FK_PayrollItemsDetail_PayrollItems]";
            ExecuteCommand(cmd);

            // Runs only when PayrollItems is empty, so the default group is created once. It also
            // skips the seed if any other group already exists. Every detail row gets its own
            // NEWID but shares the single header id. UNION ALL keeps duplicate codes. The list
            // takes all tblHokmParam codes, then tblChangeParam codes beginning with 'M' whose
            // SaveEndYear is 0, then SalaryOption flag 1 rows, then tblKasrParam codes beginning
            // with 'K', then SalaryOption flag 2 rows.
            cmd = @"IF NOT EXISTS (SELECT TOP 1 1 FROM PayrollItems)
BEGIN
	DECLARE @PayrollItemsId uniqueidentifier
	SET @PayrollItemsId = NEWID()
	INSERT INTO PayrollItems (PayrollItemsId, PayrollTitle, PayrollDesc) VALUES (@PayrollItemsId, N'تمام آیتم ها', N'-')
	INSERT INTO PayrollItemsDetail (PayrollItemsDetailId, PayrollItemsId, SalaryOptionCode)
	SELECT NEWID(), @PayrollItemsId, hpCode AS SalaryOptionCode FROM tblHokmParam
	UNION ALL
	SELECT NEWID(), @PayrollItemsId, cpCode AS SalaryOptionCode FROM tblChangeParam WHERE SUBSTRING(cpCode,1,1) = 'M' AND SaveEndYear = 0
	UNION ALL
	SELECT NEWID(), @PayrollItemsId, SalaryOptionCode FROM SalaryOption WHERE SalaryOptionFlag = 1
	UNION ALL
	SELECT NEWID(), @PayrollItemsId, kpCode AS SalaryOptionCode FROM tblKasrParam WHERE SUBSTRING(kpCode,1,1) = 'K'
	UNION ALL
	SELECT NEWID(), @PayrollItemsId, SalaryOptionCode FROM SalaryOption WHERE SalaryOptionFlag = 2
END";
            ExecuteCommand(cmd);

            // An identity-keyed table holding only salary option codes. Nothing in these methods
            // writes to it.
            cmd = @"CREATE TABLE [dbo].[PayrolItemTemp](
	[PayrolItemTempId] [int] IDENTITY(1,1) NOT NULL,
	[SalaryOptionCode] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_PayrolItemTemp] PRIMARY KEY CLUSTERED
(
	[PayrolItemTempId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmd);
        }

        /// <summary>
        /// Creates the SalaryOption lookup and fills it with fixed codes. It then makes sure the
        /// sEdiPrice code is present on every run.
        /// </summary>
        private void SalaryOption()
        {
            string cmd = @"CREATE TABLE [dbo].[SalaryOption](
	[SalaryOptionId] [int] IDENTITY(1,1) NOT NULL,
	[SalaryOptionCode] [nvarchar](50) NOT NULL,
	[SalaryOptionName] [nvarchar](100) NOT NULL,
	[SalaryOptionFlag] [tinyint] NOT NULL,
 CONSTRAINT [PK_SalaryOption] PRIMARY KEY CLUSTERED
(
	[SalaryOptionId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // The default constraint and the bulk seed run only when ExecuteCommand returns true
            // for the CREATE TABLE. This keeps repeat runs, where the table already exists, from
            // inserting the thirteen rows a second time.
            if (ExecuteCommand(cmd))
            {
                // Rows inserted without a SalaryOptionFlag get 1.
                cmd = @"ALTER TABLE [dbo].[SalaryOption] ADD  CONSTRAINT [DF_SalaryOption_SalaryOptionFlag]  DEFAULT ((1)) FOR [SalaryOptionFlag]";
                ExecuteCommand(cmd);

                // Seeds seven codes with flag 1 and six with flag 2. The flag decides which of the
                // two SalaryOption blocks of the PayrollItems seed a code falls into.
                cmd = @"INSERT INTO [dbo].[SalaryOption] ([SalaryOptionCode],[SalaryOptionName],[SalaryOptionFlag]) VALUES (N'sExtraPubPrice', N'اضافه کار عادی', 1)
INSERT INTO [dbo].[SalaryOption] ([SalaryOptionCode],[SalaryOptionName],[SalaryOptionFlag]) VALUES (N'sExtraTatilPrice', N'اضافه کار تعطیلی', 1)
INSERT INTO [dbo].[SalaryOption] ([SalaryOptionCode],[SalaryOptionName],[SalaryOptionFlag]) VALUES (N'sNobatPrice', N'نوبت کاری', 1)
INSERT INTO [dbo].[SalaryOption] ([SalaryOptionCode],[SalaryOptionName],[SalaryOptionFlag]) VALUES (N'sNightPrice', N'شب کاری', 1)
INSERT INTO [dbo].[SalaryOption] ([SalaryOptionCode],[SalaryOptionName],[SalaryOptionFlag]) VALUES (N'sLM', N'حق ماموریت', 1)
INSERT INTO [dbo].[SalaryOption] ([SalaryOptionCode],[SalaryOptionName],[SalaryOptionFlag]) VALUES (N'sDefBackPay', N'معوقه ماه قبل', 1)
INSERT INTO [dbo].[SalaryOption] ([SalaryOptionCode],[SalaryOptionName],[SalaryOptionFlag]) VALUES (N's_lastrnd', N'رُند ماه قبل', 1)
INSERT INTO [dbo].[SalaryOption] ([SalaryOptionCode],[SalaryOptionName],[SalaryOptionFlag]) VALUES (N'sDelayPrice', N'کسر کار', 2)
INSERT INTO [dbo].[SalaryOption] ([SalaryOptionCode],[SalaryOptionName],[SalaryOptionFlag]) VALUES (N'sAbsent', N'غیبت', 2)
INSERT INTO [dbo].[SalaryOption] ([SalaryOptionCode],[SalaryOptionName],[SalaryOptionFlag]) VALUES (N'sKargarInsurance', N'حق بیمه', 2)
INSERT INTO [dbo].[SalaryOption] ([SalaryOptionCode],[SalaryOptionName],[SalaryOptionFlag]) VALUES (N'sTax', N'مالیات', 2)
INSERT INTO [dbo].[SalaryOption] ([SalaryOptionCode],[SalaryOptionName],[SalaryOptionFlag]) VALUES (N's_round', N'رُند حقوق', 2)
INSERT INTO [dbo].[SalaryOption] ([SalaryOptionCode],[SalaryOptionName],[SalaryOptionFlag]) VALUES (N'sSumLoan', N'وام پرسنل', 2)";
                ExecuteCommand(cmd);
            }

            // This sits outside the success check and is guarded by a code lookup. It adds
            // sEdiPrice (flag 1) exactly once, whether the table was just created or already
            // existed.
            cmd = @"IF NOT EXISTS (SELECT TOP 1 1 FROM [dbo].[SalaryOption] WHERE [SalaryOptionCode] = N'sEdiPrice')
    INSERT INTO [dbo].[SalaryOption] ([SalaryOptionCode],[SalaryOptionName],[SalaryOptionFlag]) VALUES (N'sEdiPrice', N'عیدی و پاداش', 1)";
            ExecuteCommand(cmd);
        }

        /// <summary>
        /// Adds employee columns, back-fills MoafiatTypeCode, then redefines View_Employ and both
        /// tblEmploy procedures. The ALTER VIEW and ALTER PROCEDURE batches assume those objects
        /// already exist, and they must run after the column additions they reference.
        /// </summary>
        private void Alter_Employ()
        {
            // Each schema change is its own batch with its result ignored. A batch that SQL Server
            // rejects, for example because the column already exists, does not stop the calls that
            // follow from being made.
            string cmd = @"ALTER TABLE dbo.tblEmploy ADD
	AccountCardNo nvarchar(50) NULL,
	ClockCardNumber nvarchar(50) NULL";
            ExecuteCommand(cmd);

            // Widens or relaxes EmpCode to nvarchar(20) NULL. This matches the @empCode
            // Nvarchar(20) parameter of both procedures below.
            cmd = @"ALTER TABLE dbo.tblEmploy ALTER COLUMN EmpCode nvarchar(20) NULL";
            ExecuteCommand(cmd);

            cmd = @"ALTER TABLE dbo.tblEmploy ADD
	Takmili1 uniqueidentifier NULL,
	Takmili2 uniqueidentifier NULL";
            ExecuteCommand(cmd);

            cmd = @"ALTER TABLE dbo.tblEmploy ADD
	Tabeiiat int NULL,
	TabeiiatCountry int NULL,
	LiveCountry int NULL,
	BimeTypeCode int NULL,
	EstekhdamTypeCode int NULL,
	BazneshasteDate nvarchar(10) NULL";
            ExecuteCommand(cmd);

            // No NULL or NOT NULL is given, so nullability follows the connection's ANSI defaults.
            // The UPDATE below fills values that are missing or too low.
            cmd = "ALTER TABLE dbo.tblEmploy ADD MoafiatTypeCode nvarchar(3)";
            ExecuteCommand(cmd);

            cmd = "ALTER TABLE dbo.tblEmploy ADD empAccount2 nvarchar(50) NULL";
            ExecuteCommand(cmd);

            // ISNULL turns a missing value into 0, and the comparison with 1 is numeric. A NULL or
            // '0' row becomes 1, while a row holding '2' is left alone.
            cmd = "UPDATE tblEmploy SET MoafiatTypeCode = 1 WHERE ISNULL(MoafiatTypeCode, 0) < 1";
            ExecuteCommand(cmd);

            // The inner join lists only employees whose GSubDetailID matches a tblSubDetailGroup
            // row. Code, name and sub-detail id fall back to that group row when the employee
            // field is NULL. Takmili1 and Takmili2 resolve through two more left joins to the same
            // table, so a NULL reference yields NULL code and name. TabeiiatCountry and
            // LiveCountry show 103 when NULL. For a NULL empMilitStatus, both Khedmat and Moaf
            // come out 0, because the <> test is unknown and falls to ELSE. COLLATE Arabic_CI_AS
            // makes the JobCode comparison use one collation.
            cmd = @"ALTER VIEW [dbo].[View_Employ]
AS
SELECT ISNULL(EMP.empID, 0) AS EmployID, ISNULL(EMP.empCode, SDTL.SubDetailCode) AS Code, Emp.empFamily, ISNULL(EMP.empName, SDTL.SubDetailName) AS Name,
	Emp.empFather, Emp.empIdNo, Emp.empBirthCity, Emp.empBirthDate, EMP.empSex, CASE Emp.empSex WHEN 2 THEN N'زن' WHEN 1 THEN N'مرد' ELSE N'نامشخص' END AS SexName,
	Emp.empMariage, CASE Emp.empMariage WHEN 2 THEN N'متأهل' WHEN 1 THEN N'مجرد' ELSE N'نامشخص' END AS EmpMariageName, Emp.empChildNo, Emp.empParentNo,
	EMP.Raste, Emp.empEduDeg , Emp.empReshte, Emp.empEduPlace, Emp.empStatus, Emp.empEnterDate, Emp.empAccount, Emp.empAccount2, Emp.empMilitStatus,
	CASE Emp.empMilitStatus WHEN 0 THEN N'نامشخص' WHEN 1 THEN N'کارت پایان خدمت' ELSE N'معاف' END AS EmpMilitStatusName, Emp.empMilitMah, EMP.empBimeMah,
	Emp.empBimeNo, Emp.empSemat, Emp.empAddress, Emp.empExitDate, Emp.GcbID, Emp.empTel, Emp.empMeli, Emp.Takmili1, Emp.Takmili2,
	ISNULL(EMP.SubDetailID, SDTL.SubDetailID) AS SDID, Emp.GSubDetailID, Emp.GempWorkPlaceID, Emp.GCompanyID, Emp.GempID, SDTL.GDetailID, EMP.GEmpParamID,
	Empp.code AS EmpParamCode, Empp.name AS EmpParamName, Empp.Maliat, Empp.md_dar AS MaliatPercent, Emp.JobCode, Jb.PersonalBasicInfoName AS JobName, CT.workname,
	Vcp.SubDetailName AS CbName, Emp.GCreatedBy, Emp.CreatedDate, Emp.GLastUpdatedBy, Emp.LastUpdatedDate, Emp.SendForTax, Emp.AccountCardNo, EMP.ClockCardNumber,
	TKM1.SubDetailCode AS Takmili1Code, TKM1.SubDetailName AS Takmili1Name, TKM2.SubDetailCode AS Takmili2Code, TKM2.SubDetailName AS Takmili2Name,
	CASE Emp.Raste WHEN 1 THEN N'آموزشي و فرهنگي' WHEN 2 THEN N'اداری و مالی' WHEN 3 THEN N'اعضای هیأت علمي دانشگاهها و موسسات آموزش عالي'
	WHEN 4 THEN N'امور اجتماعي' WHEN 5 THEN N'انبارداری' WHEN 6 THEN N'بازاریابی و فروش' WHEN 7 THEN N'بهداشت و درمان' WHEN 8 THEN N'تحقیقات'
	WHEN 9 THEN N'ترابری' WHEN 10 THEN N'تولیدی' WHEN 11 THEN N'حراست ونگهبانی' WHEN 12 THEN N'خدمات' WHEN 13 THEN N'سایر' WHEN 14 THEN N'فناوری اطلاعات'
	WHEN 15 THEN N'فنی و مهندسی' WHEN 16 THEN N'قضات' WHEN 17 THEN N'کارگری' WHEN 18 THEN N'کشاورزی و محیط زیست' WHEN 19 THEN N'کنترل کیفی' ELSE N'نامشخص' END AS RasteName,
	CASE Emp.empEduDeg WHEN 1 THEN N'زیر دیپلم' WHEN 2 THEN N'دیپلم' WHEN 3 THEN N'فوق دیپلم' WHEN 4 THEN N'لیسانس' WHEN 5 THEN N'فوق لیسانس'
	WHEN 6 THEN N'دکتری' WHEN 7 THEN N'فوق دکتری' ELSE N'نامشخص' END AS EduDegName, CASE Emp.empMariage WHEN 2 THEN CAST(1 AS bit) ELSE CAST(0 AS bit) END AS Moteahel,
	CASE Emp.empMariage WHEN 1 THEN CAST(1 AS bit) ELSE CAST(0 AS bit) END AS Mojarad, CASE WHEN Emp.empMariage IN (1, 2) THEN CAST(0 AS bit) ELSE CAST(1 AS bit) END AS SheMale,
	CASE Emp.empMilitStatus WHEN 1 THEN CAST(1 AS bit) ELSE CAST(0 AS bit) END AS Khedmat, CASE WHEN Emp.empMilitStatus <> 1 THEN CAST(1 AS bit) ELSE CAST(0 AS bit) END AS Moaf,
	Emp.Tabeiiat, CASE Emp.Tabeiiat WHEN 1 THEN N'ایرانی' WHEN 2 THEN N'خارجی' ELSE N'نامشخص' END AS TabeiiatName, ISNULL(Emp.TabeiiatCountry, 103) AS TabeiiatCountry, ISNULL(Emp.LiveCountry, 103) AS LiveCountry,
	Emp.BazneshasteDate, Emp.BimeTypeCode, CASE Emp.BimeTypeCode WHEN 1 THEN N'خدمات درمانی' WHEN 2 THEN N'تأمین اجتماعی' WHEN 3 THEN N'بیمه سلامت' WHEN 4 THEN N'سایر' WHEN 5 THEN N'ندارد' ELSE N'نامشخص' END AS BimeName,
	Emp.EstekhdamTypeCode, CASE Emp.EstekhdamTypeCode WHEN 1 THEN N'قراردادی' WHEN 2 THEN N'شرکتی' WHEN 3 THEN N'رسمی' WHEN 4 THEN N'پیمانی' WHEN 5 THEN N'مأمور' WHEN 6 THEN N'کارمزدی'
	WHEN 7 THEN N'خرید خدمت' WHEN 8 THEN N'ساعتی' WHEN 9 THEN N'روزمزد' WHEN 10 THEN N'رسمی-آزمایشی' WHEN 11 THEN N'رسمی فصلی' WHEN 12 THEN N'سایر' ELSE N'نامشخص' END AS EstekhdamTypeName, MoafiatTypeCode
FROM  dbo.tblSubDetailGroup AS SDTL INNER JOIN
    dbo.tblEmploy AS Emp ON SDTL.GSubDetailID = Emp.GSubDetailID LEFT OUTER JOIN
    dbo.tblConstant AS CT ON Emp.GempWorkPlaceID = CT.GcID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp ON Emp.GcbID = Vcp.gID LEFT OUTER JOIN
    dbo.tblEmpParam AS Empp ON Emp.GEmpParamID = Empp.GEmpParamID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS TKM1 ON Emp.Takmili1 = TKM1.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS TKM2 ON Emp.Takmili2 = TKM2.GSubDetailID LEFT OUTER JOIN
    dbo.View_PersonalJob AS Jb ON Emp.JobCode = Jb.PersonalBasicInfoCode COLLATE Arabic_CI_AS";
            ExecuteCommand(cmd);

            // Generates the employee's GempID with NEWID, inserts the row, and returns the id as a
            // one-row result set. SET NOCOUNT ON suppresses the row-count message before it. The
            // parameters from @Takmili1 onward have defaults, so a caller that omits them stores
            // NULL references, Tabeiiat 0, both countries 103, BimeTypeCode 2, EstekhdamTypeCode
            // 1, a NULL BazneshasteDate and MoafiatTypeCode '1'.
            cmd = @"ALTER PROCEDURE [dbo].[usp_tblEmployInsert]
(
    @empCode Nvarchar(20),
    @empFamily Nvarchar(50),
    @empName Nvarchar(50),
    @empFather Nvarchar(15),
    @empIdNo Nvarchar(12),
    @empBirthCity Nvarchar(15),
    @empBirthDate Nvarchar(10),
    @empSex tinyint,
    @empMariage tinyint,
    @empChildNo tinyint,
    @empParentNo tinyint,
    @empEduDeg tinyint,
    @empReshte Nchar(20),
    @empEduPlace Nchar(20),
    @empEnterDate char(10),
    @empAccount Nvarchar(50),
    @empAccount2 Nvarchar(50),
    @empMilitStatus tinyint,
    @empMilitMah int,
    @empBimeMah int,
    @Raste int,
    @empBimeNo char(12),
    @empSemat Nvarchar(20),
    @empAddress Nvarchar(140),
    @empExitDate char(10),
    @GempWorkPlaceID uniqueidentifier,
    @GcbID uniqueidentifier,
    @empTel char(15),
    @empMeli Nvarchar(20),
    @JobCode Nvarchar(10),
    @GSubDetailID uniqueidentifier,
    @GEmpParamID uniqueidentifier,
    @GCreatedBy uniqueidentifier,
    @CreatedDate Nvarchar(10),
    @GLastUpdatedBy uniqueidentifier,
    @LastUpdatedDate Nvarchar(10),
    @SendForTax bit,
    @AccountCardNo nvarchar(50),
	@ClockCardNumber nvarchar(50),
    @Takmili1 uniqueidentifier = NULL,
	@Takmili2 uniqueidentifier = NULL,
    @Tabeiiat int = 0,
	@TabeiiatCountry int = 103,
	@LiveCountry int = 103,
	@BimeTypeCode int = 2,
	@EstekhdamTypeCode int = 1,
	@BazneshasteDate nvarchar(10) = NULL,
    @MoafiatTypeCode nvarchar(3) = '1'
)
AS
SET NOCOUNT ON
declare @GempID uniqueidentifier
set @GempID = NEWID()
INSERT INTO [tblEmploy] (
    [GempID],
    [empCode],
    [empFamily],
    [empName],
    [empFather],
    [empIdNo],
    [empBirthCity],
    [empBirthDate],
    [empSex],
    [empMariage],
    [empChildNo],
    [empParentNo],
    [empEduDeg],
    [empReshte],
    [empEduPlace],
    [empEnterDate],
    [empAccount],
    [empAccount2],
    [empMilitStatus],
    [empMilitMah],
    [empBimeMah],
    [empBimeNo],
    [empSemat],
    [empAddress],
    [empExitDate],
    [GempWorkPlaceID],
    [GcbID],
    [empTel],
    [empMeli],
    [GSubDetailID],
    [GEmpParamID],
    [JobCode],
    [Raste],
    [GCreatedBy],
    [CreatedDate],
    [GLastUpdatedBy],
    [LastUpdatedDate],
    [SendForTax],
    [AccountCardNo],
	[ClockCardNumber],
    [Takmili1],
	[Takmili2],
    [Tabeiiat],
	[TabeiiatCountry],
	[LiveCountry],
	[BimeTypeCode],
	[EstekhdamTypeCode],
	[BazneshasteDate],
    [MoafiatTypeCode]
) VALUES (
    @GempID,
    @empCode,
    @empFamily,
    @empName,
    @empFather,
    @empIdNo,
    @empBirthCity,
    @empBirthDate,
    @empSex,
    @empMariage,
    @empChildNo,
    @empParentNo,
    @empEduDeg,
    @empReshte,
    @empEduPlace,
    @empEnterDate,
    @empAccount,
    @empAccount2,
    @empMilitStatus,
    @empMilitMah,
    @empBimeMah,
    @empBimeNo,
    @empSemat,
    @empAddress,
    @empExitDate,
    @GempWorkPlaceID,
    @GcbID,
    @empTel,
    @empMeli,
    @GSubDetailID,
    @GEmpParamID,
    @JobCode,
    @Raste,
    @GCreatedBy,
    @CreatedDate,
    @GLastUpdatedBy,
    @LastUpdatedDate,
    @SendForTax,
    @AccountCardNo,
	@ClockCardNumber,
    @Takmili1,
	@Takmili2,
    @Tabeiiat,
	@TabeiiatCountry,
	@LiveCountry,
	@BimeTypeCode,
	@EstekhdamTypeCode,
	@BazneshasteDate,
    @MoafiatTypeCode
)
SELECT @GEmpID AS GEmpID";
            ExecuteCommand(cmd);

            // Overwrites every column of the row matching @GempID, including the creation fields,
            // so callers must pass their current values back. The trailing parameters have
            // defaults, so omitting one resets that column. For example, an update call without
            // @Takmili1 sets Takmili1 to NULL even if it held a value. If no row has the given
            // GempID, nothing changes.
            cmd = @"ALTER PROCEDURE [dbo].[usp_tblEmployUpdate]
(
    @GempID uniqueidentifier,
    @empCode Nvarchar(20),
    @empFamily Nvarchar(50),
    @empName Nvarchar(50),
    @empFather Nvarchar(15),
    @empIdNo Nvarchar(12),
    @empBirthCity Nvarchar(15),
    @empBirthDate Nvarchar(10),
    @empSex tinyint,
    @empMariage tinyint,
    @empChildNo tinyint,
    @empParentNo tinyint,
    @empEduDeg tinyint,
    @empReshte Nchar(20),
    @empEduPlace Nchar(20),
    @GEmpParamID uniqueidentifier,
    @empEnterDate char(10),
    @empAccount Nvarchar(50),
    @empAccount2 Nvarchar(50),
    @empMilitStatus tinyint,
    @empMilitMah int,
    @empBimeMah int,
    @Raste int,
    @empBimeNo char(12),
    @empSemat Nchar(20),
    @empAddress Nvarchar(140),
    @empExitDate char(10),
    @GempWorkPlaceID uniqueidentifier,
    @GcbID uniqueidentifier,
    @empTel char(15),
    @empMeli Nvarchar(20),
    @GSubDetailID uniqueidentifier,
    @JobCode Nvarchar(10),
    @GCreatedBy uniqueidentifier,
    @CreatedDate Nvarchar(10),
    @GLastUpdatedBy uniqueidentifier,
    @LastUpdatedDate Nvarchar(10),
    @SendForTax bit,
    @AccountCardNo nvarchar(50),
	@ClockCardNumber nvarchar(50),
    @Takmili1 uniqueidentifier = NULL,
	@Takmili2 uniqueidentifier = NULL,
    @Tabeiiat int = 0,
	@TabeiiatCountry int = 103,
	@LiveCountry int = 103,
	@BimeTypeCode int = 2,
	@EstekhdamTypeCode int = 1,
	@BazneshasteDate nvarchar(10) = NULL,
    @MoafiatTypeCode nvarchar(3) = '1'
)
AS
SET NOCOUNT ON
UPDATE
    [tblEmploy]
SET
    [empCode] = @empCode,
    [empFamily] = @empFamily,
    [empName] = @empName,
    [empFather] = @empFather,
    [empIdNo] = @empIdNo,
    [empBirthCity] = @empBirthCity,
    [empBirthDate] = @empBirthDate,
    [empSex] = @empSex,
    [empMariage] = @empMariage,
    [empChildNo] = @empChildNo,
    [empParentNo] = @empParentNo,
    [empEduDeg] = @empEduDeg,
    [empReshte] = @empReshte,
    [empEduPlace] = @empEduPlace,
    [GEmpParamID] = @GEmpParamID,
    [empEnterDate] = @empEnterDate,
    [empAccount] = @empAccount,
    [empAccount2] = @empAccount2,
    [empMilitStatus] = @empMilitStatus,
    [empMilitMah] = @empMilitMah,
    [empBimeMah] = @empBimeMah,
    [empBimeNo] = @empBimeNo,
    [empSemat] = @empSemat,
    [empAddress] = @empAddress,
    [empExitDate] = @empExitDate,
    [GempWorkPlaceID] = @GempWorkPlaceID,
    [GcbID] = @GcbID,
    [empTel] = @empTel,
    [empMeli] = @empMeli,
    [GSubDetailID] = @GSubDetailID,
    [JobCode] = @JobCode,
    [Raste] = @Raste,
    [GCreatedBy] = @GCreatedBy,
    [CreatedDate] = @CreatedDate,
    [GLastUpdatedBy] = @GLastUpdatedBy,
    [LastUpdatedDate] = @LastUpdatedDate,
    [SendForTax] = @SendForTax,
    [AccountCardNo] = @AccountCardNo,
	[ClockCardNumber] = @ClockCardNumber,
	[Takmili1] = @Takmili1,
	[Takmili2] = @Takmili2,
    [Tabeiiat] = @Tabeiiat,
	[TabeiiatCountry] = @TabeiiatCountry,
	[LiveCountry] = @LiveCountry,
	[BimeTypeCode] = @BimeTypeCode,
	[EstekhdamTypeCode] = @EstekhdamTypeCode,
	[BazneshasteDate] = @BazneshasteDate,
    [MoafiatTypeCode] = @MoafiatTypeCode
WHERE
    [GempID] = @GempID";
            ExecuteCommand(cmd);
        }
    }
}
