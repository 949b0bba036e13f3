/*
 * Builds and upgrades the payroll schema by sending SQL Server batches one at a time to
 * ExecuteCommand, whose boolean result decides whether the SalaryOption seed runs. PayrollItems
 * creates a group table, its detail table and a temporary code table, links the first two, and
 * seeds one group that holds every salary code it finds. That seed reads SalaryOption,
 * tblHokmParam, tblChangeParam and tblKasrParam, so those tables must already exist when it runs.
 * SalaryOption creates the option catalogue and seeds it only when the table was newly created.
 * Alter_Employ adds columns to tblEmploy, backfills MoafiatTypeCode, and then rewrites the view
 * and the two procedures that use the new columns.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates PayrollItemsDetail before its parent PayrollItems; this order works because the
        /// foreign key between them is added later, in its own batch, after both tables exist.
        /// </summary>
        private void PayrollItems()
        {

            string query;

            query = @"CREATE TABLE [dbo].[PayrollItemsDetail](
	[PayrollItemsDetailId] [uniqueidentifier] NOT NULL,
	[PayrollItemsId] [uniqueidentifier] NOT NULL,
	[SalaryOptionCode] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_PayrollItemsDetail] PRIMARY KEY CLUSTERED
(
	[PayrollItemsDetailId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(query);

            query = @"CREATE TABLE [dbo].[PayrollItems](
	[PayrollItemsId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[PayrollTitle] [nvarchar](100) NOT NULL,
	[PayrollDesc] [nvarchar](500) NOT NULL,
 CONSTRAINT [PK_PayrollItems] PRIMARY KEY CLUSTERED
(
	[PayrollItemsId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(query);

            // Both constraints need both tables, so this batch must follow the two CREATE
            // statements. The default makes SQL Server fill PayrollItemsId with newid() when an
            // insert leaves it out. WITH CHECK makes the new foreign key check any detail rows
            // already present. ON DELETE CASCADE means deleting a PayrollItems row also deletes
            // every detail row that points to it.
            query = @"ALTER TABLE [dbo].[PayrollItems] ADD  CONSTRAINT [DF_PayrollItems_PayrollItemsId]  DEFAULT (newid()) FOR [PayrollItemsId]
ALTER TABLE [dbo].[PayrollItemsDetail]  WITH CHECK ADD  CONSTRAINT [FK_PayrollItemsDetail_PayrollItems] FOREIGN KEY([PayrollItemsId])
REFERENCES [dbo].[PayrollItems] ([PayrollItemsId])
ON DELETE CASCADE
ALTER TABLE [dbo].[PayrollItemsDetail] CHECK CONSTRAINT [FK_PayrollItemsDetail_PayrollItems]";
            ExecuteCommand(query);

            // The seed runs only while PayrollItems is empty, so a repeated run never adds a
            // second default group. One GUID is stored in @PayrollItemsId and reused, so every
            // detail row joins to that single group. UNION ALL keeps duplicates, so a code found
            // in two sources becomes two detail rows. Example: 3 tblHokmParam rows, 2
            // tblChangeParam codes starting with 'M' with SaveEndYear 0, 8 flag-1 options, 1 'K'
            // code and 6 flag-2 options give 20 detail rows.
            query = @"IF NOT EXISTS (SELECT TOP 1 1 FROM PayrollItems)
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
            ExecuteCommand(query);


            // PayrolItemTemp holds bare codes keyed by an IDENTITY(1,1) integer, so ids start at 1
            // and grow with each insert; no constraint links it to PayrollItems.
            query = @"CREATE TABLE [dbo].[PayrolItemTemp](
	[PayrolItemTempId] [int] IDENTITY(1,1) NOT NULL,
	[SalaryOptionCode] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_PayrolItemTemp] PRIMARY KEY CLUSTERED
(
	[PayrolItemTempId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(query);


        }

        /// <summary>
        /// Creates the SalaryOption catalogue of codes, display names and a group flag; the seeded
        /// rows use flags 1 and 2, and PayrollItems selects them by exactly those two values.
        /// </summary>
        private void SalaryOption()
        {
            string query;

            // جدول
            query = @"CREATE TABLE [dbo].[SalaryOption](
	[SalaryOptionId] [int] IDENTITY(1,1) NOT NULL,
	[SalaryOptionCode] [nvarchar](50) NOT NULL,
	[SalaryOptionName] [nvarchar](100) NOT NULL,
	[SalaryOptionFlag] [tinyint] NOT NULL,
 CONSTRAINT [PK_SalaryOption] PRIMARY KEY CLUSTERED
(
	[SalaryOptionId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // The default and the thirteen seed rows are added only when ExecuteCommand reports
            // the CREATE TABLE as successful, which ties seeding to a new table. SalaryOptionCode
            // has no unique constraint, so this gate is what keeps the seed rows from being
            // inserted twice.
            if (ExecuteCommand(query))
            {
                // Default Values

                query =
                    "ALTER TABLE [dbo].[SalaryOption] ADD  CONSTRAINT [DF_SalaryOption_SalaryOptionFlag]  DEFAULT ((1)) FOR [SalaryOptionFlag]";
                // With this default, an insert that leaves out SalaryOptionFlag goes into group 1.
                ExecuteCommand(query);

                // Seven codes go in with flag 1 and six with flag 2; on a new table the identity
                // column numbers them 1 to 13 in the order listed.
                query = @"INSERT INTO [dbo].[SalaryOption] ([SalaryOptionCode],[SalaryOptionName],[SalaryOptionFlag]) VALUES (N'sExtraPubPrice', N'اضافه کار عادی', 1)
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
                ExecuteCommand(query);
            }

            // This insert sits outside the gate, so it also reaches databases whose SalaryOption
            // table already existed. IF NOT EXISTS adds the row only when no sEdiPrice code is
            // present, so repeated runs leave one such row. On a newly seeded table it becomes the
            // eighth row with flag 1.
            query = @"IF NOT EXISTS (SELECT TOP 1 1 FROM [dbo].[SalaryOption] WHERE [SalaryOptionCode] = N'sEdiPrice')
    INSERT INTO [dbo].[SalaryOption] ([SalaryOptionCode],[SalaryOptionName],[SalaryOptionFlag]) VALUES (N'sEdiPrice', N'عیدی و پاداش', 1)";
            ExecuteCommand(query);
        }

        /// <summary>
        /// Adds the new tblEmploy columns first, then backfills MoafiatTypeCode, and only then
        /// alters View_Employ and the insert and update procedures, because the view and both
        /// procedures name those columns.
        /// </summary>
        private void Alter_Employ()
        {
            string query = @"ALTER TABLE dbo.tblEmploy ADD
	AccountCardNo nvarchar(50) NULL,
	ClockCardNumber nvarchar(50) NULL";
            ExecuteCommand(query);

            // Makes EmpCode nvarchar(20) and nullable, which matches the @empCode Nvarchar(20)
            // parameter of both procedures; in the view a NULL empCode falls back to the
            // sub-detail code.
            query = @"ALTER TABLE dbo.tblEmploy ALTER COLUMN EmpCode nvarchar(20) NULL";
            ExecuteCommand(query);

            // Takmili1 and Takmili2 hold GSubDetailID values; the view joins each one to
            // tblSubDetailGroup to show its code and name.
            query = @"ALTER TABLE dbo.tblEmploy ADD
	Takmili1 uniqueidentifier NULL,
	Takmili2 uniqueidentifier NULL";
            ExecuteCommand(query);

            // All six columns allow NULL, so existing rows start as NULL. The view shows a NULL
            // TabeiiatCountry or LiveCountry as 103, the same value the procedures use when those
            // parameters are left out.
            query = @"ALTER TABLE dbo.tblEmploy ADD
	Tabeiiat int NULL,
	TabeiiatCountry int NULL,
	LiveCountry int NULL,
	BimeTypeCode int NULL,
	EstekhdamTypeCode int NULL,
	BazneshasteDate nvarchar(10) NULL";
            ExecuteCommand(query);

            // No NULL or NOT NULL is given, so nullability follows the session's ANSI null
            // default; existing rows get NULL either way, and the UPDATE below replaces it.
            query = @"ALTER TABLE dbo.tblEmploy ADD MoafiatTypeCode nvarchar(3)";
            ExecuteCommand(query);

            query = @"ALTER TABLE dbo.tblEmploy ADD empAccount2 nvarchar(50) NULL";
            ExecuteCommand(query);

            // ISNULL turns a missing code into 0, and comparing the nvarchar column with an
            // integer converts the text to int. As a result, NULL and '0' rows get '1', while a
            // '2' stays as it is. This must run after the ADD above, and it leaves those rows with
            // the same '1' that the procedures use as their default.
            query = @"UPDATE tblEmploy SET MoafiatTypeCode = 1 WHERE ISNULL(MoafiatTypeCode, 0) < 1";
            ExecuteCommand(query);

            // View_Employ
            query = @"ALTER VIEW [dbo].[View_Employ]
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
            // The INNER JOIN on GSubDetailID keeps only employees that have a matching
            // tblSubDetailGroup row, while the LEFT JOINs keep employees with no workplace,
            // project, parameter set, Takmili entries or job. empMariage 2 sets Moteahel, 1 sets
            // Mojarad, and any other value or NULL sets SheMale. empMilitStatus 1 sets Khedmat and
            // other values set Moaf, but a NULL status makes the <> 1 test unknown, so both come
            // out 0. The job join compares codes under Arabic_CI_AS, which is case-insensitive and
            // accent-sensitive.
            ExecuteCommand(query);

            // tblEmployInsert
            query = @"ALTER PROCEDURE [dbo].[usp_tblEmployInsert]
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
            // The procedure creates the new GempID itself with NEWID and returns it as a one-row
            // result named GEmpID; SET NOCOUNT ON keeps row-count messages out of the output.
            // Parameters from @Takmili1 onward have defaults. A caller that passes none of them
            // stores NULL Takmili ids, Tabeiiat 0, both countries 103, BimeTypeCode 2,
            // EstekhdamTypeCode 1, a NULL BazneshasteDate and MoafiatTypeCode '1'.
            ExecuteCommand(query);

            // tblEmployUpdate
            query = @"ALTER PROCEDURE [dbo].[usp_tblEmployUpdate]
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
            // Rows are matched on GempID only; an unknown id updates nothing and raises no error.
            // Every listed column is overwritten, including GCreatedBy and CreatedDate, so callers
            // must pass the stored values to keep them. Leaving out a defaulted parameter resets
            // its column. For example, omitting @BimeTypeCode sets BimeTypeCode back to 2 instead
            // of keeping the stored code. @empSemat is Nchar(20) here, so shorter values are
            // padded with spaces to 20 characters.
            ExecuteCommand(query);

        }
    }
}
