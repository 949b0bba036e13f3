/*
 * Brings a payroll database up to this schema level by sending fixed SQL batches, one at a time,
 * through ExecuteCommand. Each private method groups the batches for one area. Procedures, views
 * and functions are mostly built in two steps: a CREATE with a throwaway body, then an ALTER
 * carrying the real definition. Within each method the CREATE must therefore run before its ALTER.
 * Nothing is read back or kept in fields, so statement order is the only thing the steps share,
 * and later statements such as primary keys depend on columns added by earlier ones.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Builds the employee record history: a table keyed by an identity column, an insert
        /// procedure that returns the new key, and a lookup view over it.
        /// </summary>
        private void Employ()
        {
            // Dates are stored as nvarchar(10) text rather than date types, so sorting and
            // comparing them works only if every writer uses one fixed-width format. Beyond the
            // key, only RegDate, GEmpId, EmpCode and Raste are NOT NULL, so every insert must
            // supply those four.
            var CMDTXT = "CREATE TABLE [dbo].[EmployKardex](\r\n\t[EmployKardexId] [int] IDENTITY(1,1) NOT NULL,\r\n\t[RegDate] [nvarchar](10) NOT NULL,\r\n\t[GEmpId] [uniqueidentifier] NOT NULL,\r\n\t[EmpCode] [nvarchar](10) NOT NULL,\r\n\t[EmpFamily] [nvarchar](50) NULL,\r\n\t[EmpName] [nvarchar](50) NULL,\r\n\t[EmpFather] [nvarchar](50) NULL,\r\n\t[EmpIdNo] [nvarchar](50) NULL,\r\n\t[EmpBirthCity] [nvarchar](50) NULL,\r\n\t[EmpBirthDate] [nvarchar](10) NULL,\r\n\t[EmpSex] [tinyint] NULL,\r\n\t[EmpMariage] [tinyint] NULL,\r\n\t[EmpChildNo] [tinyint] NULL,\r\n\t[EmpParentNo] [tinyint] NULL,\r\n\t[EmpEduDeg] [tinyint] NULL,\r\n\t[EmpReshte] [nvarchar](50) NULL,\r\n\t[EmpEduPlace] [nvarchar](50) NULL,\r\n\t[EmpEnterDate] [nvarchar](10) NULL,\r\n\t[EmpAccount] [nvarchar](50) NULL,\r\n\t[EmpMilitStatus] [tinyint] NULL,\r\n\t[EmpMilitMah] [int] NULL,\r\n\t[EmpBimeMah] [int] NULL,\r\n\t[EmpBimeNo] [nvarchar](12) NULL,\r\n\t[EmpSemat] [nvarchar](20) NULL,\r\n\t[EmpAddress] [nvarchar](300) NULL,\r\n\t[EmpExitDate] [nvarchar](10) NULL,\r\n\t[EmpTel] [nvarchar](15) NULL,\r\n\t[EmpMeli] [nvarchar](50) NULL,\r\n\t[GEmpWorkPlaceID] [uniqueidentifier] NULL,\r\n\t[GEmpParamID] [uniqueidentifier] NULL,\r\n\t[GCbID] [uniqueidentifier] NULL,\r\n\t[JobCode] [nvarchar](10) NULL,\r\n\t[Raste] [int] NOT NULL,\r\n\t[AccountCardNo] [nvarchar](50) NULL,\r\n\t[ClockCardNumber] [nvarchar](50) NULL,\r\n\t[GCreatedBy] [uniqueidentifier] NULL,\r\n\t[CreatedDate] [nvarchar](10) NULL,\r\n CONSTRAINT [PK_EmployKardex] PRIMARY KEY CLUSTERED\r\n(\r\n\t[EmployKardexId] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            
            ExecuteCommand(CMDTXT);
            // Placeholder body whose only job is to give the following ALTER an existing procedure
            // to change.
            CMDTXT = "CREATE PROCEDURE [dbo].[usp_EmployKardexInsert]\r\nAS\r\nSELECT TOP 1 * FROM EmployKardex";
            ExecuteCommand(CMDTXT);
            // Each call appends one history row. The closing SELECT SCOPE_IDENTITY() returns the
            // identity generated in this procedure's own scope, so with seed 1 and step 1 the
            // first insert returns 1 and the next returns 2. Without SET NOCOUNT ON, the insert's
            // row-count message arrives before that result set.
            CMDTXT = "ALTER PROCEDURE [dbo].[usp_EmployKardexInsert]\r\n(\r\n\t @RegDate nvarchar(10)\r\n\t,@GEmpId uniqueidentifier\r\n\t,@EmpCode nvarchar(10)\r\n\t,@EmpFamily nvarchar(50)\r\n\t,@EmpName nvarchar(50)\r\n\t,@EmpFather nvarchar(50)\r\n\t,@EmpIdNo nvarchar(50)\r\n\t,@EmpBirthCity nvarchar(50)\r\n\t,@EmpBirthDate nvarchar(10)\r\n\t,@EmpSex tinyint\r\n\t,@EmpMariage tinyint\r\n\t,@EmpChildNo tinyint\r\n\t,@EmpParentNo tinyint\r\n\t,@EmpEduDeg tinyint\r\n\t,@EmpReshte nvarchar(50)\r\n\t,@EmpEduPlace nvarchar(50)\r\n\t,@EmpEnterDate nvarchar(10)\r\n\t,@EmpAccount nvarchar(50)\r\n\t,@EmpMilitStatus tinyint\r\n\t,@EmpMilitMah int\r\n\t,@EmpBimeMah int\r\n\t,@EmpBimeNo nvarchar(12)\r\n\t,@EmpSemat nvarchar(20)\r\n\t,@EmpAddress nvarchar(300)\r\n\t,@EmpExitDate nvarchar(10)\r\n\t,@EmpTel nvarchar(15)\r\n\t,@EmpMeli nvarchar(50)\r\n\t,@GEmpWorkPlaceID uniqueidentifier\r\n\t,@GEmpParamID uniqueidentifier\r\n\t,@GCbID uniqueidentifier\r\n\t,@JobCode nvarchar(10)\r\n\t,@Raste int\r\n\t,@AccountCardNo nvarchar(50)\r\n\t,@ClockCardNumber nvarchar(50)\r\n\t,@GCreatedBy uniqueidentifier\r\n\t,@CreatedDate nvarchar(10)\r\n)\r\nAS\r\nINSERT INTO [dbo].[EmployKardex](\r\n\t [RegDate]\r\n\t,[GEmpId]\r\n\t,[EmpCode]\r\n\t,[EmpFamily]\r\n\t,[EmpName]\r\n\t,[EmpFather]\r\n\t,[EmpIdNo]\r\n\t,[EmpBirthCity]\r\n\t,[EmpBirthDate]\r\n\t,[EmpSex]\r\n\t,[EmpMariage]\r\n\t,[EmpChildNo]\r\n\t,[EmpParentNo]\r\n\t,[EmpEduDeg]\r\n\t,[EmpReshte]\r\n\t,[EmpEduPlace]\r\n\t,[EmpEnterDate]\r\n\t,[EmpAccount]\r\n\t,[EmpMilitStatus]\r\n\t,[EmpMilitMah]\r\n\t,[EmpBimeMah]\r\n\t,[EmpBimeNo]\r\n\t,[EmpSemat]\r\n\t,[EmpAddress]\r\n\t,[EmpExitDate]\r\n\t,[EmpTel]\r\n\t,[EmpMeli]\r\n\t,[GEmpWorkPlaceID]\r\n\t,[GEmpParamID]\r\n\t,[GCbID]\r\n\t,[JobCode]\r\n\t,[Raste]\r\n\t,[AccountCardNo]\r\n\t,[ClockCardNumber]\r\n\t,[GCreatedBy]\r\n\t,[CreatedDate]\r\n) VALUES (\r\n\t @RegDate\r\n\t,@GEmpId\r\n\t,@EmpCode\r\n\t,@EmpFamily\r\n\t,@EmpName\r\n\t,@EmpFather\r\n\t,@EmpIdNo\r\n\t,@EmpBirthCity\r\n\t,@EmpBirthDate\r\n\t,@EmpSex\r\n\t,@EmpMariage\r\n\t,@EmpChildNo\r\n\t,@EmpParentNo\r\n\t,@EmpEduDeg\r\n\t,@EmpReshte\r\n\t,@EmpEduPlace\r\n\t,@EmpEnterDate\r\n\t,@EmpAccount\r\n\t,@EmpMilitStatus\r\n\t,@EmpMilitMah\r\n\t,@EmpBimeMah\r\n\t,@EmpBimeNo\r\n\t,@EmpSemat\r\n\t,@EmpAddress\r\n\t,@EmpExitDate\r\n\t,@EmpTel\r\n\t,@EmpMeli\r\n\t,@GEmpWorkPlaceID\r\n\t,@GEmpParamID\r\n\t,@GCbID\r\n\t,@JobCode\r\n\t,@Raste\r\n\t,@AccountCardNo\r\n\t,@ClockCardNumber\r\n\t,@GCreatedBy\r\n\t,@CreatedDate\r\n)\r\nSELECT SCOPE_IDENTITY() AS ID";
            ExecuteCommand(CMDTXT);

            // All joins are LEFT OUTER, so every history row appears even when its workplace,
            // project, parameter or job has no match; the looked-up names then come back null. A
            // key matching several rows would repeat the history row. The COLLATE on the job-code
            // join forces a single case-insensitive collation, so the two columns can be compared
            // even if their own collations differ.
            CMDTXT = "CREATE VIEW [dbo].[View_EmployKardex]\r\nAS\r\nSELECT EmployKardexId, EmpK.RegDate, EmpK.GEmpID, EmpCode, EmpK.EmpFamily, EmpK.EmpName, EmpK.EmpFather, EmpK.EmpIdNo,\r\n    EmpK.EmpBirthCity, EmpK.EmpBirthDate, EmpK.EmpSex, EmpK.EmpMariage, EmpK.EmpChildNo, EmpK.EmpParentNo,\r\n    EmpK.Raste, EmpK.EmpEduDeg, EmpK.EmpReshte, EmpK.EmpEduPlace, EmpK.EmpEnterDate,\r\n    EmpK.EmpAccount, EmpK.EmpMilitStatus, EmpK.EmpMilitMah, EmpK.EmpBimeMah, EmpK.EmpBimeNo, EmpK.EmpSemat,\r\n    EmpK.EmpAddress, EmpK.EmpExitDate, EmpK.GcbID, EmpK.EmpTel, EmpK.EmpMeli, EmpK.GEmpWorkPlaceID,\r\n    EmpK.GEmpParamID, dbo.tblEmpParam.code AS EmpParamCode, dbo.tblEmpParam.[Name] AS EmpParamName,\r\n    EmpK.JobCode, Vpj.PersonalBasicInfoName AS JobName, Vcp.SubDetailName AS CbName, Workname, EmpK.AccountCardNo,\r\n    EmpK.ClockCardNumber, EmpK.GCreatedBy, EmpK.CreatedDate\r\nFROM dbo.EmployKardex AS EmpK LEFT OUTER JOIN\r\n    dbo.tblConstant ON EmpK.GEmpWorkPlaceID = dbo.tblConstant.GcID LEFT OUTER JOIN\r\n    dbo.View_CenterProjects AS Vcp ON EmpK.GcbID = Vcp.gID LEFT OUTER JOIN\r\n    dbo.tblEmpParam ON EmpK.GEmpParamID = dbo.tblEmpParam.GEmpParamID LEFT OUTER JOIN\r\n    dbo.View_PersonalJob AS Vpj ON EmpK.JobCode = Vpj.PersonalBasicInfoCode COLLATE Arabic_CI_AS";
            ExecuteCommand(CMDTXT);
        }

        /// <summary>
        /// Sets up the table linking a salary year and month, and optionally a company and
        /// workplace, to an accounting voucher. It then adds a key, audit columns and a kind code
        /// to that table.
        /// </summary>
        private void AlterSanadSalary()
        {
            var CMDTXT = "CREATE TABLE [dbo].[SalarySanadNo]\r\n(\r\n    [SanadID] [int] NULL,\r\n    [AccYear] [int] NOT NULL,\r\n    [AccMonth] [int] NOT NULL,\r\n    [GCompanyID] [uniqueidentifier] NULL,\r\n    [GSanadID] [uniqueidentifier] NULL\r\n) ON [PRIMARY]";
            ExecuteCommand(CMDTXT);
            CMDTXT = "ALTER TABLE dbo.SalarySanadNo ADD GSanadID uniqueidentifier NULL";
            ExecuteCommand(CMDTXT);
            // Makes SanadID nullable on tables where it was created NOT NULL, so a row can be
            // stored with only GSanadID filled.
            CMDTXT = "ALTER TABLE dbo.SalarySanadNo ALTER COLUMN SanadID int NULL";
            ExecuteCommand(CMDTXT);
            // Adding a NOT NULL column with a newid() default fills every existing row with a
            // fresh GUID. That is what allows the next batch to build the primary key on this
            // column; in the reverse order the key would have no column to use.
            CMDTXT = "ALTER TABLE dbo.SalarySanadNo ADD\r\n\tGSalarySanadNoId uniqueidentifier NOT NULL ROWGUIDCOL CONSTRAINT DF_SalarySanadNo_GSalarySanadNoId DEFAULT (newid()),\r\n\tGEmpWorkPlaceID uniqueidentifier NULL";
            ExecuteCommand(CMDTXT);
            // Must follow the column addition above. The key is clustered on a random GUID, so new
            // rows land at arbitrary positions in the index.
            CMDTXT = "ALTER TABLE dbo.SalarySanadNo ADD CONSTRAINT\r\n\tPK_SalarySanadNo PRIMARY KEY CLUSTERED\r\n\t(\r\n\tGSalarySanadNoId\r\n\t) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(CMDTXT);
            // CreatedDate defaults to the server time, and existing rows receive the time at which
            // this batch runs. DeletedBy and DeletedDate start null, so no existing row is marked
            // deleted.
            CMDTXT = "ALTER TABLE dbo.SalarySanadNo ADD\r\n\tCreatedBy uniqueidentifier NULL,\r\n\tCreatedDate datetime NOT NULL CONSTRAINT DF_SalarySanadNo_CreatedDate DEFAULT GETDATE(),\r\n\tDeletedBy uniqueidentifier NULL,\r\n\tDeletedDate datetime NULL";
            ExecuteCommand(CMDTXT);
            // Existing rows, and new rows that give no code, get kind 1.
            CMDTXT = "ALTER TABLE dbo.SalarySanadNo ADD SalarySanadKindCode int NOT NULL CONSTRAINT DF_SalarySanadNo_SalarySanadKindCode DEFAULT 1";
            ExecuteCommand(CMDTXT);
            // Placeholder view that gives the following ALTER an object to replace.
            CMDTXT = "CREATE VIEW [dbo].[View_SalarySanadNo]\r\nAS\r\nSELECT * FROM SalarySanadNo";
            ExecuteCommand(CMDTXT);
            // The INNER JOIN on tblSanad drops any row whose GSanadID is null or matches no
            // voucher. The other joins are LEFT, so a missing user, workplace or month only yields
            // null names. The WHERE clause keeps rows whose DeletedBy is null, so recording a
            // deleting user's GuCode hides the link from this view while it stays in the table.
            CMDTXT = "ALTER VIEW [dbo].[View_SalarySanadNo]\r\nAS\r\nSELECT Ssn.GSalarySanadNoId, Ssn.AccYear, Ssn.AccMonth, Ssn.GSanadID, Snd.SanadNo, Snd.SanadDate, Snd.SanadDesc, Mnt.MonthName, Ssn.GCompanyID,\r\n\tSsn.GEmpWorkPlaceID, Cns.workname, Ssn.CreatedBy, Cr.uName AS CreatedByName, Ssn.CreatedDate, Ssn.DeletedBy, Ssn.DeletedDate, SalarySanadKindCode\r\nFROM dbo.SalarySanadNo AS Ssn INNER JOIN\r\n    dbo.tblSanad AS Snd ON Ssn.GSanadID = Snd.GSanadID LEFT OUTER JOIN\r\n    dbo.TUA_User AS Cr ON Ssn.CreatedBy = Cr.GuCode LEFT OUTER JOIN\r\n    dbo.tblConstant AS Cns ON Ssn.GEmpWorkPlaceID = Cns.GcID LEFT OUTER JOIN\r\n    dbo.Month AS Mnt ON Ssn.AccMonth = Mnt.MonthCode\r\nWHERE ISNULL(Ssn.DeletedBy, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'";
            ExecuteCommand(CMDTXT);

        }

        /// <summary>
        /// Extends the loans table with first and last instalment amounts and a loan number, then
        /// redefines the insert procedure, the update procedure and the list view to carry them.
        /// </summary>
        private void AlterLoans()
        {
            // The NOT NULL columns with DEFAULT 0 give every existing loan 0 for both instalment
            // amounts. LoanNumber stays null for old rows.
            var CMDTXT = "ALTER TABLE dbo.tblLoans ADD\r\n        \tFirstGhestPrice numeric(12, 0) NOT NULL CONSTRAINT DF_tblLoans_FirstGhestPrice DEFAULT 0,\r\n        \tEndGhestPrice numeric(12, 0) NOT NULL CONSTRAINT DF_tblLoans_EndGhestPrice DEFAULT 0,\r\n            LoanNumber nvarchar(10) null";
            ExecuteCommand(CMDTXT);
            // Gives existing loans an explicit 0 instead of null, matching the non-null bit value
            // that the procedures below always write.
            CMDTXT = "Update dbo.tblLoans Set lKasrFlg = 0 Where lKasrFlg IS Null";
            ExecuteCommand(CMDTXT);
            // The procedure generates the loan GUID itself with NEWID() and returns it as the only
            // result set; SET NOCOUNT ON keeps the insert's row count out of the output.
            // GCompanyID, lNo, lPriodPayed and lRemender are absent from the column list, so they
            // take the table's defaults. EndGhestPrice and FirstGhestPrice appear in the same
            // order in both lists, so each value still lands in its own column.
            CMDTXT = "ALTER PROCEDURE [dbo].[usp_tblLoansInsert] (\r\n\t                    @GEmpID uniqueidentifier,\r\n\t                    @lDate varchar(10),\r\n\t                    @lSharh nvarchar(50),\r\n\t                    @lAmount numeric(12, 0),\r\n\t                    @lAmtPayed numeric(12, 0),\r\n\t                    @lPriod numeric(3, 0),\r\n\t                    @lMabGhest numeric(10, 0),\r\n\t                    @PaidYear int,\r\n\t                    @PaidMonth tinyint,\r\n\t                    @GLoansTypeID uniqueidentifier,\r\n\t                    @FirstGhestPrice numeric(12, 0),\r\n\t                    @EndGhestPrice numeric(12, 0),\r\n                        @LoanNumber nvarchar(10),\r\n\t\t\t\t\t\t@lKasrFlg bit\r\n                    )\r\n                    AS\r\n                    SET NOCOUNT ON\r\n                    DECLARE @GLoansID uniqueidentifier\r\n                    SET @GLoansID = NEWID()\r\n                    INSERT INTO [tblLoans] (\r\n\t                    [GLoansID],\r\n\t                    [GEmpID],\r\n\t                    [lDate],\r\n\t                    [lSharh],\r\n\t                    [lAmount],\r\n\t                    [lAmtPayed],\r\n\t                    [lPriod],\r\n\t                    [lMabGhest],\r\n\t                    [PaidYear],\r\n\t                    [PaidMonth],\r\n\t                    [GLoansTypeID],\r\n\t                    [EndGhestPrice],\r\n\t                    [FirstGhestPrice],\r\n                        [LoanNumber],\r\n\t\t\t\t\t\tlKasrFlg\r\n                    ) VALUES (\r\n\t                    @GLoansID,\r\n\t                    @GEmpID,\r\n\t                    @lDate,\r\n\t                    @lSharh,\r\n\t                    @lAmount,\r\n\t                    @lAmtPayed,\r\n\t                    @lPriod,\r\n\t                    @lMabGhest,\r\n\t                    @PaidYear,\r\n\t                    @PaidMonth,\r\n\t                    @GLoansTypeID,\r\n\t                    @EndGhestPrice,\r\n\t                    @FirstGhestPrice,\r\n                        @LoanNumber,\r\n\t\t\t\t\t\t@lKasrFlg\r\n                    )\r\n                    SELECT @GLoansID AS GLoansID";
            ExecuteCommand(CMDTXT);
            // Overwrites every listed column of the loan matched by GLoansID, including the
            // employee. Callers must therefore pass all current values, not only the changed ones.
            // An unknown GLoansID updates nothing and raises no error.
            CMDTXT = "ALTER PROCEDURE [dbo].[usp_tblLoansUpdate] (\r\n\t                        @GLoansID uniqueidentifier,\r\n\t                        @GEmpID uniqueidentifier,\r\n\t                        @lDate varchar(10),\r\n\t                        @lSharh nvarchar(50),\r\n\t                        @lAmount numeric(12, 0),\r\n\t                        @lAmtPayed numeric(12, 0),\r\n\t                        @lPriod numeric(3, 0),\r\n\t                        @lMabGhest numeric(10, 0),\r\n\t                        @PaidYear int,\r\n\t                        @PaidMonth tinyint,\r\n\t                        @GLoansTypeID uniqueidentifier,\r\n\t                        @FirstGhestPrice numeric(12, 0),\r\n\t                        @EndGhestPrice numeric(12, 0),\r\n                            @LoanNumber nvarchar(10),\r\n\t\t\t\t\t\t\t@lKasrFlg bit\r\n                        )\r\n                        AS\r\n                        SET NOCOUNT ON\r\n                        UPDATE\r\n\t                        [tblLoans]\r\n                        SET\r\n\t                        [lDate] = @lDate,\r\n\t                        [lSharh] = @lSharh,\r\n\t                        [lAmount] = @lAmount,\r\n\t                        [lAmtPayed] = @lAmtPayed,\r\n\t                        [lPriod] = @lPriod,\r\n\t                        [lMabGhest] = @lMabGhest,\r\n\t                        [PaidYear] = @PaidYear,\r\n\t                        [PaidMonth] = @PaidMonth,\r\n                            [GempID] = @GEmpID,\r\n\t                        [GLoansTypeID] = @GLoansTypeID,\r\n\t                        [FirstGhestPrice] = @FirstGhestPrice,\r\n\t                        [EndGhestPrice] = @EndGhestPrice,\r\n\t                        [lKasrFlg] = @lKasrFlg,\r\n                            [LoanNumber] = @LoanNumber\r\n                        WHERE\r\n\t                        [GLoansID] = @GLoansID";
            ExecuteCommand(CMDTXT);
            // Placeholder view that gives the following ALTER an object to replace.
            CMDTXT = "CREATE VIEW [dbo].[View_Loans]\r\n                        AS\r\n                        SELECT  1 AS ID ";
            ExecuteCommand(CMDTXT);
            // The LEFT join keeps loans with no matching type, leaving LoansTypeTitle null. The
            // INNER join on tblEmploy drops any loan whose GEmpID has no employee row. FullName
            // joins name and family with one space; under default null-concatenation rules, a null
            // in either part makes the whole name null.
            CMDTXT = "ALTER VIEW [dbo].[View_Loans]\r\n                        AS\r\n                        SELECT        dbo.tblLoans.lNo, dbo.tblEmploy.empCode, dbo.tblEmploy.empName + ' ' + dbo.tblEmploy.empFamily AS FullName, dbo.tblEmploy.empFather, dbo.tblLoans.lDate, dbo.tblLoans.lSharh, dbo.tblLoans.lAmount,\r\n                                                 dbo.tblLoans.lPriod, dbo.tblLoans.lMabGhest, dbo.tblLoans.lPriodPayed, dbo.tblLoans.lAmtPayed, dbo.tblLoans.LoanNumber, dbo.tblLoans.lRemender, dbo.tblLoans.lKasrFlg, dbo.tblLoans.PaidYear, dbo.tblLoans.PaidMonth,\r\n                                                 dbo.tblLoans.GLoansID, dbo.tblLoans.GCompanyID, dbo.tblLoans.GEmpID, dbo.tblLoans.GLoansTypeID, dbo.LoansType.Title AS LoansTypeTitle, dbo.tblLoans.FirstGhestPrice, dbo.tblLoans.EndGhestPrice\r\n                        FROM            dbo.tblLoans LEFT OUTER JOIN\r\n                                                 dbo.LoansType ON dbo.tblLoans.GLoansTypeID = dbo.LoansType.GLoansTypeID INNER JOIN\r\n                                                 dbo.tblEmploy ON dbo.tblLoans.GEmpID = dbo.tblEmploy.GempID";
            ExecuteCommand(CMDTXT);
        }

        /// <summary>
        /// Creates scalar functions that read the parameter tables each time they are called. They
        /// return text fragments for dynamic salary SELECT lists, so those lists follow whatever
        /// parameter rows exist when a query is built.
        /// </summary>
        private void CreateFunctions()
        {
            // Walks every hokm parameter with a cursor and appends ", code AS [name]" for each.
            // With rows H1/Base and H2/Extra, the result is ", H1 AS [Base], H2 AS [Extra]". The
            // leading comma means a caller appends it after at least one fixed column. No rows
            // yields an empty string, and a null code or name makes the whole result null.
            var CMDTXT = "CREATE FUNCTION [dbo].[GetHokmFieldName] ()\r\nRETURNS NVARCHAR(MAX)\r\nAS\r\n    BEGIN\r\n    DECLARE @FieldsName NVARCHAR(MAX)\r\n    DECLARE @Code NVARCHAR(500), @Name NVARCHAR(500)\r\n    SET @FieldsName = ''\r\n    DECLARE tmp CURSOR FOR\r\n        SELECT hpCode AS fCode, hpName AS fName FROM TblHokmParam\r\n    OPEN tmp\r\n    FETCH NEXT FROM tmp INTO @Code, @Name\r\n    WHILE @@FETCH_STATUS = 0\r\n    BEGIN\r\n        SET @FieldsName = @FieldsName + ', ' + @Code + ' AS [' + @Name + ']'\r\n    FETCH NEXT FROM tmp INTO @Code, @Name\r\n    END\r\n        RETURN @FieldsName\r\nEND";
            ExecuteCommand(CMDTXT);
            // First definition, which aliases each summed hokm column by its display name; the
            // ALTER below replaces it immediately.
            CMDTXT =
@"CREATE FUNCTION [dbo].[GetSumHokmFieldName]()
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
            ExecuteCommand(CMDTXT);

            // The final version sums, in this order, every hokm parameter, the change parameters
            // with CpFlgPaye = 0 and the deduction parameters with kpFlgPaye = 0. Each sum is
            // aliased by its own code, for example ", SUM(s.H1) AS H1, SUM(s.C3) AS C3". The s.
            // prefix requires the caller's source to be aliased s. UNION ALL keeps a code twice if
            // it appears in two tables.
            CMDTXT = @"ALTER FUNCTION [dbo].[GetSumHokmFieldName]()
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
            ExecuteCommand(CMDTXT);

            // Issued as ALTER only, so the function must already exist. It lists hokm parameters,
            // change parameters with CpFlgPaye = 0 and every deduction parameter without a flag
            // filter, each as ", s.code AS [name]".
            CMDTXT = "ALTER FUNCTION [dbo].[GetSalaryFieldName] ()\r\nRETURNS NVARCHAR(2000)\r\nAS\r\nBEGIN\r\nDECLARE @FieldsName NVARCHAR(2000)\r\nDECLARE @Code NVARCHAR(500), @Name NVARCHAR(500)\r\nSET @FieldsName = ''\r\nDECLARE tmp CURSOR FOR\r\n    SELECT hpCode AS fCode, hpName AS fName FROM TblHokmParam\r\n    UNION ALL\r\n    SELECT CpCode AS fCode, CpName AS fName FROM TblChangeParam WHERE CpFlgPaye = 0\r\n    UNION ALL\r\n    SELECT KpCode AS fCode, KpName AS fName FROM TblKasrParam\r\nOPEN tmp\r\nFETCH NEXT FROM tmp INTO @Code, @Name\r\nWHILE @@FETCH_STATUS = 0\r\nBEGIN\r\n    SET @FieldsName = @FieldsName + ', s.' + @Code + ' AS [' + @Name + ']'\r\nFETCH NEXT FROM tmp INTO @Code, @Name\r\nEND\r\n    RETURN @FieldsName\r\nEND";
            ExecuteCommand(CMDTXT);

            // Hokm columns come out plain while change and deduction columns are summed, for
            // example ", s.H1 AS [Base], SUM(s.C3) AS [Bonus]". A query using this list must
            // therefore GROUP BY the hokm columns. The two loops use separately named cursors,
            // tmp1 and tmp, within one function body.
            CMDTXT = @"CREATE FUNCTION [dbo].[GetSalaryFieldNameYear]()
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
            ExecuteCommand(CMDTXT);
            // Produces the same summed change and deduction list as the second half of
            // GetSalaryFieldNameYear, with no hokm columns.
            CMDTXT = @"CREATE FUNCTION [dbo].[GetSumSalaryFieldName]()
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
            ExecuteCommand(CMDTXT);
            // Produces only ", s.H1, s.H2" for the hokm parameters, without aliases. This matches
            // the unaggregated hokm columns of GetSalaryFieldNameYear in the form a GROUP BY list
            // takes.
            CMDTXT = @"CREATE FUNCTION [dbo].[GetSalaryFieldNameGroup]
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
            ExecuteCommand(CMDTXT);
            // Unlike the other lists, this one has no s. prefix. It keeps only change and
            // deduction parameters whose FlgPaye flag is 0, giving entries such as ", C3 AS
            // [Bonus]".
            CMDTXT = @"CREATE FUNCTION [dbo].[GetChangeFieldName]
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
            ExecuteCommand(CMDTXT);
        }
        /// <summary>
        /// Creates the table holding per-user mail and fax sending settings.
        /// </summary>
        private void SendSetting()
        {
            // The table has two keys: a GUID primary key and a separate identity number. Nothing
            // here makes GuCode unique, so one user can have several settings rows. Both send
            // flags are NOT NULL with no default, so every insert must set them.
            var CMDTXT = "CREATE TABLE [dbo].[SendSetting](\r\n\t[GSendSettingID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[SendSettingID] [int] IDENTITY(1,1) NOT NULL,\r\n\t[GuCode] [uniqueidentifier] NOT NULL,\r\n\t[SendMailFromServer] [bit] NOT NULL,\r\n\t[SendFaxFromServer] [bit] NOT NULL,\r\n\t[MailServerAddress] [nvarchar](250) NULL,\r\n\t[MailServerSecurity] [bit] NULL,\r\n\t[MailDisplayName] [nvarchar](100) NULL,\r\n\t[OwnCityCode] [nvarchar](5) NULL,\r\n\t[OwnFaxNumber] [nvarchar](15) NULL,\r\n CONSTRAINT [PK_SendSetting] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GSendSettingID] ASC\r\n)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(CMDTXT);
            // Must run after the table exists. It gives GSendSettingID a newid() default, so
            // inserts may leave that column out.
            CMDTXT = "ALTER TABLE [dbo].[SendSetting] ADD  CONSTRAINT [DF_SendSetting_GMailSettingID]  DEFAULT (newid()) FOR [GSendSettingID]";
            ExecuteCommand(CMDTXT);
        }
    }
}
