/*
 * Sets up payroll database objects by passing T-SQL text to ExecuteCommand, one statement per
 * call. It creates the personnel kardex table with its insert procedure and lookup view, the
 * salary voucher number table and its view, new loan columns and procedures, functions that build
 * column lists, and the send-settings table. Each method keeps its statement in the local q, runs
 * it, then overwrites q with the next one, so the order inside a method is the order the server
 * receives. Procedures and views are first created with a throwaway body and then redefined with
 * ALTER, which only works once the object exists.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// جدول مربوط به کاردکس پرسنل
        /// </summary>
        private void Employ()
        {
            // The table has an int identity key. Dates such as RegDate, EmpBirthDate and
            // CreatedDate are stored as 10-character text, not as date types. Only RegDate,
            // GEmpId, EmpCode and Raste are NOT NULL, so an insert must supply those four.
            string q = @"CREATE TABLE [dbo].[EmployKardex](
	[EmployKardexId] [int] IDENTITY(1,1) NOT NULL,
	[RegDate] [nvarchar](10) NOT NULL,
	[GEmpId] [uniqueidentifier] NOT NULL,
	[EmpCode] [nvarchar](10) NOT NULL,
	[EmpFamily] [nvarchar](50) NULL,
	[EmpName] [nvarchar](50) NULL,
	[EmpFather] [nvarchar](50) NULL,
	[EmpIdNo] [nvarchar](50) NULL,
	[EmpBirthCity] [nvarchar](50) NULL,
	[EmpBirthDate] [nvarchar](10) NULL,
	[EmpSex] [tinyint] NULL,
	[EmpMariage] [tinyint] NULL,
	[EmpChildNo] [tinyint] NULL,
	[EmpParentNo] [tinyint] NULL,
	[EmpEduDeg] [tinyint] NULL,
	[EmpReshte] [nvarchar](50) NULL,
	[EmpEduPlace] [nvarchar](50) NULL,
	[EmpEnterDate] [nvarchar](10) NULL,
	[EmpAccount] [nvarchar](50) NULL,
	[EmpMilitStatus] [tinyint] NULL,
	[EmpMilitMah] [int] NULL,
	[EmpBimeMah] [int] NULL,
	[EmpBimeNo] [nvarchar](12) NULL,
	[EmpSemat] [nvarchar](20) NULL,
	[EmpAddress] [nvarchar](300) NULL,
	[EmpExitDate] [nvarchar](10) NULL,
	[EmpTel] [nvarchar](15) NULL,
	[EmpMeli] [nvarchar](50) NULL,
	[GEmpWorkPlaceID] [uniqueidentifier] NULL,
	[GEmpParamID] [uniqueidentifier] NULL,
	[GCbID] [uniqueidentifier] NULL,
	[JobCode] [nvarchar](10) NULL,
	[Raste] [int] NOT NULL,
	[AccountCardNo] [nvarchar](50) NULL,
	[ClockCardNumber] [nvarchar](50) NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_EmployKardex] PRIMARY KEY CLUSTERED
(
	[EmployKardexId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(q);

            // This placeholder body exists only so the procedure exists for the ALTER that
            // follows.
            q = @"CREATE PROCEDURE [dbo].[usp_EmployKardexInsert]
AS
SELECT TOP 1 * FROM EmployKardex";
            this.ExecuteCommand(q);

            // Redefines the procedure with one parameter per non-identity column, in table order.
            // The trailing SELECT SCOPE_IDENTITY() returns the EmployKardexId generated by this
            // insert as a one-row result named ID, so callers can read the new key without another
            // query.
            q = @"ALTER PROCEDURE [dbo].[usp_EmployKardexInsert]
(
	 @RegDate nvarchar(10)
	,@GEmpId uniqueidentifier
	,@EmpCode nvarchar(10)
	,@EmpFamily nvarchar(50)
	,@EmpName nvarchar(50)
	,@EmpFather nvarchar(50)
	,@EmpIdNo nvarchar(50)
	,@EmpBirthCity nvarchar(50)
	,@EmpBirthDate nvarchar(10)
	,@EmpSex tinyint
	,@EmpMariage tinyint
	,@EmpChildNo tinyint
	,@EmpParentNo tinyint
	,@EmpEduDeg tinyint
	,@EmpReshte nvarchar(50)
	,@EmpEduPlace nvarchar(50)
	,@EmpEnterDate nvarchar(10)
	,@EmpAccount nvarchar(50)
	,@EmpMilitStatus tinyint
	,@EmpMilitMah int
	,@EmpBimeMah int
	,@EmpBimeNo nvarchar(12)
	,@EmpSemat nvarchar(20)
	,@EmpAddress nvarchar(300)
	,@EmpExitDate nvarchar(10)
	,@EmpTel nvarchar(15)
	,@EmpMeli nvarchar(50)
	,@GEmpWorkPlaceID uniqueidentifier
	,@GEmpParamID uniqueidentifier
	,@GCbID uniqueidentifier
	,@JobCode nvarchar(10)
	,@Raste int
	,@AccountCardNo nvarchar(50)
	,@ClockCardNumber nvarchar(50)
	,@GCreatedBy uniqueidentifier
	,@CreatedDate nvarchar(10)
)
AS
INSERT INTO [dbo].[EmployKardex](
	 [RegDate]
	,[GEmpId]
	,[EmpCode]
	,[EmpFamily]
	,[EmpName]
	,[EmpFather]
	,[EmpIdNo]
	,[EmpBirthCity]
	,[EmpBirthDate]
	,[EmpSex]
	,[EmpMariage]
	,[EmpChildNo]
	,[EmpParentNo]
	,[EmpEduDeg]
	,[EmpReshte]
	,[EmpEduPlace]
	,[EmpEnterDate]
	,[EmpAccount]
	,[EmpMilitStatus]
	,[EmpMilitMah]
	,[EmpBimeMah]
	,[EmpBimeNo]
	,[EmpSemat]
	,[EmpAddress]
	,[EmpExitDate]
	,[EmpTel]
	,[EmpMeli]
	,[GEmpWorkPlaceID]
	,[GEmpParamID]
	,[GCbID]
	,[JobCode]
	,[Raste]
	,[AccountCardNo]
	,[ClockCardNumber]
	,[GCreatedBy]
	,[CreatedDate]
) VALUES (
	 @RegDate
	,@GEmpId
	,@EmpCode
	,@EmpFamily
	,@EmpName
	,@EmpFather
	,@EmpIdNo
	,@EmpBirthCity
	,@EmpBirthDate
	,@EmpSex
	,@EmpMariage
	,@EmpChildNo
	,@EmpParentNo
	,@EmpEduDeg
	,@EmpReshte
	,@EmpEduPlace
	,@EmpEnterDate
	,@EmpAccount
	,@EmpMilitStatus
	,@EmpMilitMah
	,@EmpBimeMah
	,@EmpBimeNo
	,@EmpSemat
	,@EmpAddress
	,@EmpExitDate
	,@EmpTel
	,@EmpMeli
	,@GEmpWorkPlaceID
	,@GEmpParamID
	,@GCbID
	,@JobCode
	,@Raste
	,@AccountCardNo
	,@ClockCardNumber
	,@GCreatedBy
	,@CreatedDate
)
SELECT SCOPE_IDENTITY() AS ID";
            this.ExecuteCommand(q);

            // Every join is a LEFT OUTER JOIN, so a kardex row still appears when its workplace,
            // project, parameter or job code has no match; those name columns are then NULL. The
            // COLLATE clause forces the job-code comparison under one collation, so columns with
            // different collations can still be compared.
            q = @"CREATE VIEW [dbo].[View_EmployKardex]
AS
SELECT EmployKardexId, EmpK.RegDate, EmpK.GEmpID, EmpCode, EmpK.EmpFamily, EmpK.EmpName, EmpK.EmpFather, EmpK.EmpIdNo,
    EmpK.EmpBirthCity, EmpK.EmpBirthDate, EmpK.EmpSex, EmpK.EmpMariage, EmpK.EmpChildNo, EmpK.EmpParentNo,
    EmpK.Raste, EmpK.EmpEduDeg, EmpK.EmpReshte, EmpK.EmpEduPlace, EmpK.EmpEnterDate,
    EmpK.EmpAccount, EmpK.EmpMilitStatus, EmpK.EmpMilitMah, EmpK.EmpBimeMah, EmpK.EmpBimeNo, EmpK.EmpSemat,
    EmpK.EmpAddress, EmpK.EmpExitDate, EmpK.GcbID, EmpK.EmpTel, EmpK.EmpMeli, EmpK.GEmpWorkPlaceID,
    EmpK.GEmpParamID, dbo.tblEmpParam.code AS EmpParamCode, dbo.tblEmpParam.[Name] AS EmpParamName,
    EmpK.JobCode, Vpj.PersonalBasicInfoName AS JobName, Vcp.SubDetailName AS CbName, Workname, EmpK.AccountCardNo,
    EmpK.ClockCardNumber, EmpK.GCreatedBy, EmpK.CreatedDate
FROM dbo.EmployKardex AS EmpK LEFT OUTER JOIN
    dbo.tblConstant ON EmpK.GEmpWorkPlaceID = dbo.tblConstant.GcID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp ON EmpK.GcbID = Vcp.gID LEFT OUTER JOIN
    dbo.tblEmpParam ON EmpK.GEmpParamID = dbo.tblEmpParam.GEmpParamID LEFT OUTER JOIN
    dbo.View_PersonalJob AS Vpj ON EmpK.JobCode = Vpj.PersonalBasicInfoCode COLLATE Arabic_CI_AS";
            this.ExecuteCommand(q);
        }

        /// <summary>
        /// تغییرات جدول رسید حقوق
        /// </summary>
        private void AlterSanadSalary()
        {
            // The table starts without a key, with only the year, month, company and voucher
            // references. The ALTER statements below add columns and the primary key.
            string q = @"CREATE TABLE [dbo].[SalarySanadNo]
(
    [SanadID] [int] NULL,
    [AccYear] [int] NOT NULL,
    [AccMonth] [int] NOT NULL,
    [GCompanyID] [uniqueidentifier] NULL,
    [GSanadID] [uniqueidentifier] NULL
) ON [PRIMARY]";
            this.ExecuteCommand(q);

            // Adds GSanadID as a nullable column; the same name is also declared in the CREATE
            // TABLE above.
            q = @"ALTER TABLE dbo.SalarySanadNo ADD GSanadID uniqueidentifier NULL";
            this.ExecuteCommand(q);

            // Makes SanadID nullable, so a row can point to its voucher only through GSanadID.
            q = @"ALTER TABLE dbo.SalarySanadNo ALTER COLUMN SanadID int NULL";
            this.ExecuteCommand(q);

            // Because the new column is NOT NULL with a newid() default, SQL Server gives every
            // existing row its own GUID when the column is added. That has to happen before the
            // primary key below can be built on this column.
            q = @"ALTER TABLE dbo.SalarySanadNo ADD
	GSalarySanadNoId uniqueidentifier NOT NULL ROWGUIDCOL CONSTRAINT DF_SalarySanadNo_GSalarySanadNoId DEFAULT (newid()),
	GEmpWorkPlaceID uniqueidentifier NULL";
            this.ExecuteCommand(q);

            // Must run after the previous statement: a primary key needs an existing NOT NULL
            // column with unique values, and the newid() default supplies them.
            q = @"ALTER TABLE dbo.SalarySanadNo ADD CONSTRAINT
	PK_SalarySanadNo PRIMARY KEY CLUSTERED
	(
	GSalarySanadNoId
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            this.ExecuteCommand(q);

            // CreatedDate defaults to the server time at insert. DeletedBy and DeletedDate start
            // as NULL, and the view below uses DeletedBy to hide rows.
            q = @"ALTER TABLE dbo.SalarySanadNo ADD
	CreatedBy uniqueidentifier NULL,
	CreatedDate datetime NOT NULL CONSTRAINT DF_SalarySanadNo_CreatedDate DEFAULT GETDATE(),
	DeletedBy uniqueidentifier NULL,
	DeletedDate datetime NULL";
            this.ExecuteCommand(q);

            // Existing rows and inserts that leave the column out get kind code 1.
            q = @"ALTER TABLE dbo.SalarySanadNo ADD SalarySanadKindCode int NOT NULL CONSTRAINT DF_SalarySanadNo_SalarySanadKindCode DEFAULT 1";
            this.ExecuteCommand(q);

            // This placeholder view exists only so the ALTER VIEW that follows has an object to
            // redefine.
            q = @"CREATE VIEW [dbo].[View_SalarySanadNo]
AS
SELECT * FROM SalarySanadNo";
            this.ExecuteCommand(q);

            // The INNER JOIN to tblSanad drops any row whose GSanadID is NULL or has no matching
            // voucher. ISNULL turns a NULL DeletedBy into the same GUID literal it is compared
            // with. As a result, rows never given a DeletedBy are kept, and a row with any other
            // DeletedBy value is hidden.
            q = @"ALTER VIEW [dbo].[View_SalarySanadNo]
AS
SELECT Ssn.GSalarySanadNoId, Ssn.AccYear, Ssn.AccMonth, Ssn.GSanadID, Snd.SanadNo, Snd.SanadDate, Snd.SanadDesc, Mnt.MonthName, Ssn.GCompanyID,
	Ssn.GEmpWorkPlaceID, Cns.workname, Ssn.CreatedBy, Cr.uName AS CreatedByName, Ssn.CreatedDate, Ssn.DeletedBy, Ssn.DeletedDate, SalarySanadKindCode
FROM dbo.SalarySanadNo AS Ssn INNER JOIN
    dbo.tblSanad AS Snd ON Ssn.GSanadID = Snd.GSanadID LEFT OUTER JOIN
    dbo.TUA_User AS Cr ON Ssn.CreatedBy = Cr.GuCode LEFT OUTER JOIN
    dbo.tblConstant AS Cns ON Ssn.GEmpWorkPlaceID = Cns.GcID LEFT OUTER JOIN
    dbo.Month AS Mnt ON Ssn.AccMonth = Mnt.MonthCode
WHERE ISNULL(Ssn.DeletedBy, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'";
            this.ExecuteCommand(q);
        }

        /// <summary>
        /// تغییرات جدول وام
        /// </summary>
        private void AlterLoans()
        {
            // Adding NOT NULL columns to a table that may already hold rows needs the DEFAULT 0
            // constraints; existing loans get 0 for both amounts. LoanNumber stays nullable and
            // receives no value.
            string q = @"ALTER TABLE dbo.tblLoans ADD
        	FirstGhestPrice numeric(12, 0) NOT NULL CONSTRAINT DF_tblLoans_FirstGhestPrice DEFAULT 0,
        	EndGhestPrice numeric(12, 0) NOT NULL CONSTRAINT DF_tblLoans_EndGhestPrice DEFAULT 0,
            LoanNumber nvarchar(10) null";
            this.ExecuteCommand(q);

            // Gives every existing loan a concrete lKasrFlg, so rows created before the procedures
            // below start passing @lKasrFlg do not carry NULL.
            q = @"Update dbo.tblLoans Set lKasrFlg = 0 Where lKasrFlg IS Null";
            this.ExecuteCommand(q);

            // The key is generated here with NEWID() rather than by an identity column. The final
            // SELECT returns it as GLoansID so the caller learns the new row's key. SET NOCOUNT ON
            // suppresses the rows-affected message, leaving that SELECT as the only output.
            q = @"ALTER PROCEDURE [dbo].[usp_tblLoansInsert] (
	                    @GEmpID uniqueidentifier,
	                    @lDate varchar(10),
	                    @lSharh nvarchar(50),
	                    @lAmount numeric(12, 0),
	                    @lAmtPayed numeric(12, 0),
	                    @lPriod numeric(3, 0),
	                    @lMabGhest numeric(10, 0),
	                    @PaidYear int,
	                    @PaidMonth tinyint,
	                    @GLoansTypeID uniqueidentifier,
	                    @FirstGhestPrice numeric(12, 0),
	                    @EndGhestPrice numeric(12, 0),
                        @LoanNumber nvarchar(10),
						@lKasrFlg bit
                    )
                    AS
                    SET NOCOUNT ON
                    DECLARE @GLoansID uniqueidentifier
                    SET @GLoansID = NEWID()
                    INSERT INTO [tblLoans] (
	                    [GLoansID],
	                    [GEmpID],
	                    [lDate],
	                    [lSharh],
	                    [lAmount],
	                    [lAmtPayed],
	                    [lPriod],
	                    [lMabGhest],
	                    [PaidYear],
	                    [PaidMonth],
	                    [GLoansTypeID],
	                    [EndGhestPrice],
	                    [FirstGhestPrice],
                        [LoanNumber],
						lKasrFlg
                    ) VALUES (
	                    @GLoansID,
	                    @GEmpID,
	                    @lDate,
	                    @lSharh,
	                    @lAmount,
	                    @lAmtPayed,
	                    @lPriod,
	                    @lMabGhest,
	                    @PaidYear,
	                    @PaidMonth,
	                    @GLoansTypeID,
	                    @EndGhestPrice,
	                    @FirstGhestPrice,
                        @LoanNumber,
						@lKasrFlg
                    )
                    SELECT @GLoansID AS GLoansID";
            this.ExecuteCommand(q);

            // Every editable column, including the employee, is overwritten from the parameters,
            // so callers must pass current values for fields they do not mean to change. The row
            // is found only by GLoansID, and GCompanyID is left untouched.
            q = @"ALTER PROCEDURE [dbo].[usp_tblLoansUpdate] (
	                        @GLoansID uniqueidentifier,
	                        @GEmpID uniqueidentifier,
	                        @lDate varchar(10),
	                        @lSharh nvarchar(50),
	                        @lAmount numeric(12, 0),
	                        @lAmtPayed numeric(12, 0),
	                        @lPriod numeric(3, 0),
	                        @lMabGhest numeric(10, 0),
	                        @PaidYear int,
	                        @PaidMonth tinyint,
	                        @GLoansTypeID uniqueidentifier,
	                        @FirstGhestPrice numeric(12, 0),
	                        @EndGhestPrice numeric(12, 0),
                            @LoanNumber nvarchar(10),
							@lKasrFlg bit
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [tblLoans]
                        SET
	                        [lDate] = @lDate,
	                        [lSharh] = @lSharh,
	                        [lAmount] = @lAmount,
	                        [lAmtPayed] = @lAmtPayed,
	                        [lPriod] = @lPriod,
	                        [lMabGhest] = @lMabGhest,
	                        [PaidYear] = @PaidYear,
	                        [PaidMonth] = @PaidMonth,
                            [GempID] = @GEmpID,
	                        [GLoansTypeID] = @GLoansTypeID,
	                        [FirstGhestPrice] = @FirstGhestPrice,
	                        [EndGhestPrice] = @EndGhestPrice,
	                        [lKasrFlg] = @lKasrFlg,
                            [LoanNumber] = @LoanNumber
                        WHERE
	                        [GLoansID] = @GLoansID";
            this.ExecuteCommand(q);

            // Placeholder body so the ALTER VIEW that follows has an existing view to redefine.
            q = @"CREATE VIEW [dbo].[View_Loans]
                        AS
                        SELECT  1 AS ID ";
            this.ExecuteCommand(q);

            // LoansType is LEFT joined, so a loan without a type still appears with a NULL
            // LoansTypeTitle. tblEmploy is INNER joined, so a loan whose GEmpID matches no
            // employee is left out. Under the default CONCAT_NULL_YIELDS_NULL setting, FullName is
            // NULL if either the name or the family is NULL.
            q = @"ALTER VIEW [dbo].[View_Loans]
                        AS
                        SELECT        dbo.tblLoans.lNo, dbo.tblEmploy.empCode, dbo.tblEmploy.empName + ' ' + dbo.tblEmploy.empFamily AS FullName, dbo.tblEmploy.empFather, dbo.tblLoans.lDate, dbo.tblLoans.lSharh, dbo.tblLoans.lAmount,
                                                 dbo.tblLoans.lPriod, dbo.tblLoans.lMabGhest, dbo.tblLoans.lPriodPayed, dbo.tblLoans.lAmtPayed, dbo.tblLoans.LoanNumber, dbo.tblLoans.lRemender, dbo.tblLoans.lKasrFlg, dbo.tblLoans.PaidYear, dbo.tblLoans.PaidMonth,
                                                 dbo.tblLoans.GLoansID, dbo.tblLoans.GCompanyID, dbo.tblLoans.GEmpID, dbo.tblLoans.GLoansTypeID, dbo.LoansType.Title AS LoansTypeTitle, dbo.tblLoans.FirstGhestPrice, dbo.tblLoans.EndGhestPrice
                        FROM            dbo.tblLoans LEFT OUTER JOIN
                                                 dbo.LoansType ON dbo.tblLoans.GLoansTypeID = dbo.LoansType.GLoansTypeID INNER JOIN
                                                 dbo.tblEmploy ON dbo.tblLoans.GEmpID = dbo.tblEmploy.GempID";
            this.ExecuteCommand(q);
        }

        /// <summary>
        /// ایجاد توابع حقوقی
        /// </summary>
        private void CreateFunctions()
        {
            // Builds text from TblHokmParam by walking it with a cursor, adding a leading comma,
            // the code and the name as a bracketed alias for each row. For example, rows (h1,
            // Base) and (h2, Extra) give ', h1 AS [Base], h2 AS [Extra]'. An empty table gives ''.
            // The leading comma means the text fits after an existing item in a SELECT list.
            string q = @"CREATE FUNCTION [dbo].[GetHokmFieldName] ()
RETURNS NVARCHAR(MAX)
AS
    BEGIN
    DECLARE @FieldsName NVARCHAR(MAX)
    DECLARE @Code NVARCHAR(500), @Name NVARCHAR(500)
    SET @FieldsName = ''
    DECLARE tmp CURSOR FOR
        SELECT hpCode AS fCode, hpName AS fName FROM TblHokmParam
    OPEN tmp
    FETCH NEXT FROM tmp INTO @Code, @Name
    WHILE @@FETCH_STATUS = 0
    BEGIN
        SET @FieldsName = @FieldsName + ', ' + @Code + ' AS [' + @Name + ']'
    FETCH NEXT FROM tmp INTO @Code, @Name
    END
        RETURN @FieldsName
END";
            this.ExecuteCommand(q);

            // Same loop, but each code is wrapped as SUM(s.code), so the query using it must alias
            // its source as s and aggregate. The result is held in NVARCHAR(2000), so anything
            // past 2000 characters is cut off.
            q = @"CREATE FUNCTION [dbo].[GetSumHokmFieldName]()
RETURNS NVARCHAR(2000)
AS
BEGIN
	DECLARE @FieldsName NVARCHAR(2000)
	DECLARE @Code NVARCHAR(500), @Name NVARCHAR(500)
	SET @FieldsName = ''
	DECLARE tmp CURSOR FOR
		SELECT hpCode AS fCode, hpName AS fName FROM tblHokmParam
	OPEN tmp
	FETCH NEXT FROM tmp INTO @Code, @Name
	WHILE @@FETCH_STATUS = 0
	BEGIN
		SET @FieldsName = @FieldsName + ', SUM(s.' + @Code + ') AS [' + @Name + ']'
	FETCH NEXT FROM tmp INTO @Code, @Name
	END
	RETURN @FieldsName
END";
            this.ExecuteCommand(q);

            // Replaces the body to also cover TblChangeParam rows with CpFlgPaye = 0 and
            // TblKasrParam rows with kpFlgPaye = 0, concatenated in UNION ALL order. Aliases are
            // now the bare code instead of the bracketed name. For example, code h1 gives ',
            // SUM(s.h1) AS h1'.
            q = @"ALTER FUNCTION [dbo].[GetSumHokmFieldName]()
RETURNS NVARCHAR(2000)
AS
BEGIN
    DECLARE @FieldsName NVARCHAR(2000)
    DECLARE @Code NVARCHAR(500)
    SET @FieldsName = ''
    DECLARE tmp CURSOR FOR
        SELECT hpCode AS fCode FROM tblHokmParam
	    UNION ALL
	    SELECT CpCode AS fCode FROM TblChangeParam WHERE CpFlgPaye = 0
        UNION ALL
        SELECT KpCode AS fCode FROM TblKasrParam WHERE kpFlgPaye = 0
    OPEN tmp
    FETCH NEXT FROM tmp INTO @Code
    WHILE @@FETCH_STATUS = 0
    BEGIN
	    SET @FieldsName = @FieldsName + ', SUM(s.' + @Code + ') AS ' + @Code + ''
    FETCH NEXT FROM tmp INTO @Code
    END
	RETURN @FieldsName
END";
            this.ExecuteCommand(q);

            // Produces unaggregated s.code AS [name] items for all hokm parameters, change
            // parameters with CpFlgPaye = 0, and every kasr parameter with no flag filter. For
            // example, one hokm row (h1, Base) gives ', s.h1 AS [Base]'.
            q = @"ALTER FUNCTION [dbo].[GetSalaryFieldName] ()
RETURNS NVARCHAR(2000)
AS
BEGIN
DECLARE @FieldsName NVARCHAR(2000)
DECLARE @Code NVARCHAR(500), @Name NVARCHAR(500)
SET @FieldsName = ''
DECLARE tmp CURSOR FOR
    SELECT hpCode AS fCode, hpName AS fName FROM TblHokmParam
    UNION ALL
    SELECT CpCode AS fCode, CpName AS fName FROM TblChangeParam WHERE CpFlgPaye = 0
    UNION ALL
    SELECT KpCode AS fCode, KpName AS fName FROM TblKasrParam
OPEN tmp
FETCH NEXT FROM tmp INTO @Code, @Name
WHILE @@FETCH_STATUS = 0
BEGIN
    SET @FieldsName = @FieldsName + ', s.' + @Code + ' AS [' + @Name + ']'
FETCH NEXT FROM tmp INTO @Code, @Name
END
    RETURN @FieldsName
END";
            this.ExecuteCommand(q);

            // Uses two cursors into one string: hokm columns are emitted plain, then change and
            // kasr columns are emitted as SUM(s.code). For example, (h1, Base) and (c1, Bonus)
            // give ', s.h1 AS [Base], SUM(s.c1) AS [Bonus]'. Because the hokm columns are not
            // aggregated, a query using this text must group by them.
            q = @"CREATE FUNCTION [dbo].[GetSalaryFieldNameYear]()
RETURNS NVARCHAR(2000)
AS
BEGIN
DECLARE @FieldsName NVARCHAR(2000)
DECLARE @Code NVARCHAR(500), @Name NVARCHAR(500)
SET @FieldsName = ''
DECLARE tmp1 CURSOR FOR
    SELECT hpCode AS fCode, hpName AS fName FROM TblHokmParam
OPEN tmp1
FETCH NEXT FROM tmp1 INTO @Code, @Name
WHILE @@FETCH_STATUS = 0
BEGIN
    SET @FieldsName = @FieldsName + ', s.' + @Code + ' AS [' + @Name + ']'
FETCH NEXT FROM tmp1 INTO @Code, @Name
END
DECLARE tmp CURSOR FOR
    SELECT CpCode AS fCode, CpName AS fName FROM TblChangeParam WHERE CpFlgPaye = 0
    UNION ALL
    SELECT KpCode AS fCode, KpName AS fName FROM TblKasrParam
OPEN tmp
FETCH NEXT FROM tmp INTO @Code, @Name
WHILE @@FETCH_STATUS = 0
BEGIN
    SET @FieldsName = @FieldsName + ', SUM(s.' + @Code + ') AS [' + @Name + ']'
FETCH NEXT FROM tmp INTO @Code, @Name
END
    RETURN @FieldsName
END";
            this.ExecuteCommand(q);

            // Like the second cursor of the function above, but without the hokm part. It sums
            // only change parameters with CpFlgPaye = 0 and all kasr parameters.
            q = @"CREATE FUNCTION [dbo].[GetSumSalaryFieldName]()
RETURNS NVARCHAR(2000)
AS
BEGIN
DECLARE @FieldsName NVARCHAR(2000)
DECLARE @Code NVARCHAR(500), @Name NVARCHAR(500)
SET @FieldsName = ''
DECLARE tmp CURSOR FOR
    SELECT CpCode AS fCode, CpName AS fName FROM TblChangeParam WHERE CpFlgPaye = 0
    UNION ALL
    SELECT KpCode AS fCode, KpName AS fName FROM TblKasrParam
OPEN tmp
FETCH NEXT FROM tmp INTO @Code, @Name
WHILE @@FETCH_STATUS = 0
BEGIN
    SET @FieldsName = @FieldsName + ', SUM(s.' + @Code + ') AS [' + @Name + ']'
FETCH NEXT FROM tmp INTO @Code, @Name
END
    RETURN @FieldsName
END";
            this.ExecuteCommand(q);

            // Returns just ', s.code' for each hokm parameter, with no alias. This is the same set
            // of unaggregated columns that the year function emits, so it can serve as the
            // matching grouping list. The @Name value is fetched but not used.
            q = @"CREATE FUNCTION [dbo].[GetSalaryFieldNameGroup]
()
RETURNS NVARCHAR(2000)
AS
BEGIN
DECLARE @FieldsName NVARCHAR(2000)
DECLARE @Code NVARCHAR(500), @Name NVARCHAR(500)
SET @FieldsName = ''
DECLARE tmp1 CURSOR FOR
    SELECT hpCode AS fCode, hpName AS fName FROM TblHokmParam
OPEN tmp1
FETCH NEXT FROM tmp1 INTO @Code, @Name
WHILE @@FETCH_STATUS = 0
BEGIN
    SET @FieldsName = @FieldsName + ', s.' + @Code
FETCH NEXT FROM tmp1 INTO @Code, @Name
END
    RETURN @FieldsName
END";
            this.ExecuteCommand(q);

            // Lists change and kasr parameters, both filtered to flag 0, as 'code AS [name]'
            // without the s. prefix. The columns must therefore be resolvable unqualified in the
            // consuming query.
            q = @"CREATE FUNCTION [dbo].[GetChangeFieldName]
()
RETURNS NVARCHAR(2000)
AS
BEGIN
DECLARE @FieldsName NVARCHAR(2000)
DECLARE @Code NVARCHAR(500), @Name NVARCHAR(500)
SET @FieldsName = ''
DECLARE tmp CURSOR FOR
    SELECT CpCode AS fCode, CpName AS fName FROM TblChangeParam WHERE CpFlgPaye = 0
    UNION ALL
    SELECT KpCode AS fCode, KpName AS fName FROM TblKasrParam WHERE kpFlgPaye = 0
OPEN tmp
FETCH NEXT FROM tmp INTO @Code, @Name
WHILE @@FETCH_STATUS = 0
BEGIN
    SET @FieldsName = @FieldsName + ', ' + @Code + ' AS [' + @Name + ']'
FETCH NEXT FROM tmp INTO @Code, @Name
END
    RETURN @FieldsName
END";
            this.ExecuteCommand(q);
        }

        /// <summary>
        /// اضافه کردن جدول تنظیمات ارسال
        /// </summary>
        private void SendSetting()
        {
            // The table has two keys: the GUID primary key and a separate int identity. GuCode and
            // both send flags are required, and the server and fax details are optional.
            string q = @"CREATE TABLE [dbo].[SendSetting](
	[GSendSettingID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[SendSettingID] [int] IDENTITY(1,1) NOT NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
	[SendMailFromServer] [bit] NOT NULL,
	[SendFaxFromServer] [bit] NOT NULL,
	[MailServerAddress] [nvarchar](250) NULL,
	[MailServerSecurity] [bit] NULL,
	[MailDisplayName] [nvarchar](100) NULL,
	[OwnCityCode] [nvarchar](5) NULL,
	[OwnFaxNumber] [nvarchar](15) NULL,
 CONSTRAINT [PK_SendSetting] PRIMARY KEY CLUSTERED
(
	[GSendSettingID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(q);

            // Adds a newid() default for the GUID key after the table exists, so inserts that
            // leave GSendSettingID out still get a unique key.
            q = @"ALTER TABLE [dbo].[SendSetting] ADD  CONSTRAINT [DF_SendSetting_GMailSettingID]  DEFAULT (newid()) FOR [GSendSettingID]";
            this.ExecuteCommand(q);
        }
    }
}
