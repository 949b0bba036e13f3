/*
 * Rebuilds the SQL Server objects behind a spreadsheet import of monthly attendance figures. It
 * creates a staging table that holds every sheet cell as text, and three procedures over it: one
 * checks the staged rows, one lists them joined to employees with computed work hours, and one
 * merges them into tblChange. ChangeExcel runs the statements one at a time through
 * ExecuteCommand, in a fixed order: the table first, then each procedure is created and then
 * altered. Each procedure finds the employee by matching the sheet's code against either empCode
 * or ClockCardNumber, and the hour figures come from the latest C001 row of tblFormula that is not
 * after the sheet's month.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Rebuilds the attendance import staging table and its three procedures. Each procedure is
        /// first created as a stub and then replaced with ALTER, because ALTER needs the procedure
        /// to exist already.
        /// </summary>
        private void ChangeExcel()
        {
            // Dropping the table discards any rows staged by a previous import before the table is
            // created again.
            string strCommand = "DROP TABLE [dbo].[ChangeExcel] ";
            // Each statement is sent in its own ExecuteCommand call. SQL Server requires CREATE
            // PROCEDURE and ALTER PROCEDURE to be the only statement in their batch, so the table
            // and procedure scripts cannot be joined into one string.
            ExecuteCommand(strCommand);

            // The bracketed column names below are the sheet's header text, and all three
            // procedures refer to them by these exact names, so renaming a column means editing
            // every procedure string in this method. ChangeExcelId is an identity column, and its
            // order gives the row numbers that the check procedure reports. Values longer than the
            // declared nvarchar width (50 for the code, 10 or 20 for the others) cannot be stored
            // in these columns.
            strCommand =
            @"CREATE TABLE [dbo].[ChangeExcel](
	[ChangeExcelId] [int] IDENTITY(1,1) NOT NULL,
	[کد پرسنلی] [nvarchar](50) NULL,
	[سال] [nvarchar](10) NULL,
	[ماه] [nvarchar](10) NULL,
	[کارکرد] [nvarchar](10) NULL,
	[مرخصی بدون حقوق] [nvarchar](10) NULL,
	[اضافه کار] [nvarchar](10) NULL,
	[تعطیل کاری] [nvarchar](10) NULL,
	[شیفت 10] [nvarchar](10) NULL,
	[شیفت 15] [nvarchar](10) NULL,
	[شیفت 225] [nvarchar](10) NULL,
	[شب کاری] [nvarchar](10) NULL,
	[کسر کار] [nvarchar](10) NULL,
	[غیبت] [nvarchar](10) NULL,
	[مرخصی روز] [nvarchar](10) NULL,
	[مرخصی ساعتی] [nvarchar](10) NULL,
	[استعلاجی ساعت] [nvarchar](10) NULL,
	[استعلاجی روز] [nvarchar](10) NULL,
	[ماموریت] [nvarchar](20) NULL,
	[مساعده] [nvarchar](20) NULL,
	[پاداش] [nvarchar](20) NULL,
	[جریمه] [nvarchar](20) NULL,
	[کد نوع قرارداد] [nvarchar](20) NULL,
	[کد مرکز هزینه] [nvarchar](20) NULL,
	[مشخصه محل خدمت] [nvarchar](20) NULL,
	[کد تکمیلی 1] [nvarchar](20) NULL,
	[کد تکمیلی 2] [nvarchar](20) NULL,
 CONSTRAINT [PK_ChangeExcel] PRIMARY KEY CLUSTERED
(
	[ChangeExcelId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            // Every imported column is nvarchar, so the sheet loads as text. The procedures cast
            // values to int or decimal when they read them, and a non-numeric value makes that
            // cast fail when the procedure runs.
            ExecuteCommand(strCommand);

            // The first body joins by empCode only and reads the formula without a month filter.
            // The ALTER that follows replaces it.
            strCommand =
            @"CREATE PROCEDURE [dbo].[usp_ChangeExcelSelectAll]
                            AS
                            SELECT GempID, EmployCode, EmployName, EmployFather, EmployIdNo, cYear, cMonth, cOff, cExtraPub, cExtraTatil, cShf10,
	                            RIGHT('000' + CAST(CAST(cWrkHrs AS Int) AS Nvarchar(3)), 3) + ':' +
	                            RIGHT('00' + CAST(CAST(ROUND((cWrkHrs - CAST(cWrkHrs AS Int)) * 60, 0, 0) AS INT) AS Nvarchar(2)), 2) AS cWrkHrs,
	                            cShf15, cShf225, cNight, cDelay, cMorDay, cMorHrs, cAbsent, CMorEstH, CMorEstD
                            FROM
                            (
	                            SELECT Emp.empCode AS EmployCode, Emp.empName + ' ' + Emp.empFamily AS EmployName, Emp.empFather AS EmployFather, Emp.empIdNo AS EmployIdNo,
		                               Ce.سال AS cYear, Ce.ماه AS cMonth, CONVERT(decimal(18, 2), CAST(Fm.fFormulaEng AS Nvarchar(10))) * CAST(Ce.کارکرد AS decimal(18, 2)) / 30 AS cWrkHrs,
		                               Ce.[مرخصی بدون حقوق] AS cOff, Ce.[اضافه کار] AS cExtraPub, Ce.[تعطیل کاری] AS cExtraTatil, Ce.[شیفت 10] AS cShf10, Ce.[شیفت 15] AS cShf15,
		                               Ce.[شیفت 225] AS cShf225, Ce.[شب کاری] AS cNight, Ce.[کسر کار] AS cDelay, Ce.[مرخصی روز] AS cMorDay, Ce.[مرخصی ساعتی] AS cMorHrs,
		                               Ce.غیبت AS cAbsent, Ce.[استعلاجی ساعت] AS CMorEstH, Ce.[استعلاجی روز] AS CMorEstD, Emp.GempID
	                            FROM dbo.ChangeExcel AS Ce INNER JOIN
		                             dbo.tblEmploy AS Emp ON Emp.empCode = Ce.[کد پرسنلی] INNER JOIN
		                             dbo.tblFormula AS Fm ON Fm.GEmpParamID = Emp.GEmpParamID
	                            WHERE  Fm.fCode = N'C001') AS Karkard";
            // Only the procedure's existence matters here. The ALTER executed next replaces this
            // whole body, including its join and the formula lookup that ignores the month.
            ExecuteCommand(strCommand);

            // Replaces the listing with a version that resolves contract type, cost center and
            // workplace. A blank value in the sheet falls back to the employee's own value. A
            // non-blank value is looked up by its code.
            strCommand =
            @"ALTER PROCEDURE [dbo].[usp_ChangeExcelSelectAll]
AS
SELECT GempID, EmployCode, EmployName, EmployFather, EmployIdNo, cYear, cMonth, cOff, cExtraPub, cExtraTatil, cShf10,
	RIGHT('000' + CAST(CAST(cWrkHrs AS Int) AS Nvarchar(3)), 3) + ':' +
	RIGHT('00' + CAST(CAST(ROUND((cWrkHrs - CAST(cWrkHrs AS Int)) * 60, 0, 0) AS INT) AS Nvarchar(2)), 2) AS cWrkHrs,
	cShf15, cShf225, cNight, cDelay, cMorDay, cMorHrs, cAbsent, CMorEstH, CMorEstD, CLM, Mosaede, Padash, Jarime, EmpParamCode, EmpParamName, CbCode, CbName,
	EmpWorkPlaceID, EmpWorkName, SubDetailCode5, SubDetailName5, SubDetailCode6, SubDetailName6, GEmpParamID, GCenterBaseId, GEmpWorkPlaceID, GSubDetailID5, GSubDetailID6
FROM (SELECT GempID, EmployCode, EmployName, EmployFather, EmployIdNo, cYear, cMonth, ISNULL(Fm.Frmu, 0) * CAST(KarKard AS int) / 30 AS cWrkHrs, cOff, cExtraPub, cExtraTatil, cShf10, cShf15, cShf225,
		cNight, cDelay, cMorDay, cMorHrs, cAbsent, CMorEstH, CMorEstD, CLM, Mosaede, Padash, Jarime, MMP.EmpParamCode, tblEmpParam.name AS EmpParamName, CbCode, VCP.SubDetailName AS CbName,
		EmpWorkPlaceID, EmpWork.workname AS EmpWorkName, SubDetailCode5, SubDetailName5, SubDetailCode6, SubDetailName6, GEmpParamID, VCP.gID AS GCenterBaseId, GcID AS GEmpWorkPlaceID, GSubDetailID5, GSubDetailID6
	  FROM (SELECT Emp.empCode AS EmployCode, Emp.empName + N' ' + Emp.empFamily AS EmployName, Emp.empFather AS EmployFather, Emp.empIdNo AS EmployIdNo, Ce.سال AS cYear, Ce.ماه AS cMonth, Ce.کارکرد AS KarKard,
			Ce.[مرخصی بدون حقوق] AS cOff, Ce.[اضافه کار] AS cExtraPub, Ce.[تعطیل کاری] AS cExtraTatil, Ce.[شیفت 10] AS cShf10, Ce.[شیفت 15] AS cShf15, Ce.[شیفت 225] AS cShf225, Ce.[شب کاری] AS cNight,
			Ce.[کسر کار] AS cDelay, Ce.[مرخصی روز] AS cMorDay, Ce.[مرخصی ساعتی] AS cMorHrs, Ce.غیبت AS cAbsent, Ce.[استعلاجی ساعت] AS CMorEstH, Ce.[استعلاجی روز] AS CMorEstD, Emp.GempID, Ce.ماموریت AS CLM,
			Ce.مساعده AS Mosaede, Ce.پاداش AS Padash, Ce.جریمه AS Jarime, CASE ISNULL(Ce.[کد نوع قرارداد], '') WHEN '' THEN CAST(EPP.code AS nvarchar(10)) ELSE Ce.[کد نوع قرارداد] END AS EmpParamCode,
			CASE ISNULL(Ce.[کد مرکز هزینه], '') WHEN '' THEN VCP.SubDetailCode ELSE Ce.[کد مرکز هزینه] END AS CbCode, CASE ISNULL(Ce.[مشخصه محل خدمت], '') WHEN '' THEN CAST(EPW.cID AS nvarchar(10)) ELSE Ce.[مشخصه محل خدمت] END AS EmpWorkPlaceID,
			Ce.[کد تکمیلی 1] AS SubDetailCode5, Sdtl5.GSubDetailID AS GSubDetailID5, Sdtl5.SubDetailName AS SubDetailName5, Ce.[کد تکمیلی 2] AS SubDetailCode6, Sdtl6.SubDetailName AS SubDetailName6, Sdtl6.GSubDetailID AS GSubDetailID6
		FROM dbo.ChangeExcel AS Ce INNER JOIN dbo.tblEmploy AS Emp ON Emp.empCode = Ce.[کد پرسنلی] INNER JOIN
			dbo.tblEmpParam AS EPP ON Emp.GEmpParamID = EPP.GEmpParamID LEFT OUTER JOIN
			dbo.View_CenterProjects AS VCP ON Emp.GcbID = VCP.gID LEFT OUTER JOIN
			dbo.tblConstant AS EPW ON Emp.GempWorkPlaceID = EPW.GcID LEFT OUTER JOIN
			dbo.tblSubDetailGroup AS Sdtl6 ON Ce.[کد تکمیلی 2] = Sdtl6.SubDetailCode LEFT OUTER JOIN
			dbo.tblSubDetailGroup AS Sdtl5 ON Ce.[کد تکمیلی 1] = Sdtl5.SubDetailCode) AS MMP  OUTER APPLY
		(SELECT TOP 1 Code AS EmpParamCode, CAST(CAST(ISNULL(fFormulaEng, '0') AS Nvarchar(10)) AS decimal(18, 2)) AS Frmu, fYear * 100 + FMonth AS YearMonth
		 FROM   dbo.tblFormula INNER JOIN dbo.tblEmpParam ON tblFormula.GEmpParamID = tblEmpParam.GEmpParamID
		 WHERE  fCode = N'C001' AND CAST(Code AS nvarchar(10)) = MMP.EmpParamCode AND fYear * 100 + FMonth <= cYear * 100 + cMonth
		 ORDER BY YearMonth DESC) AS Fm LEFT OUTER JOIN
			dbo.tblConstant AS EmpWork ON MMP.EmpWorkPlaceID = CAST(EmpWork.cID AS nvarchar(10)) LEFT OUTER JOIN
			dbo.View_CenterProjects AS VCP ON MMP.CbCode = VCP.SubDetailCode LEFT OUTER JOIN
			dbo.tblEmpParam ON MMP.EmpParamCode = CAST(dbo.tblEmpParam.code AS nvarchar(10))
	 UNION
	 SELECT GempID, EmployCode, EmployName, EmployFather, EmployIdNo, cYear, cMonth, ISNULL(Fm.Frmu, 0) * CAST(KarKard AS int) / 30 AS cWrkHrs, cOff, cExtraPub, cExtraTatil, cShf10, cShf15, cShf225,
		cNight, cDelay, cMorDay, cMorHrs, cAbsent, CMorEstH, CMorEstD, CLM, Mosaede, Padash, Jarime, MMP.EmpParamCode, tblEmpParam.name AS EmpParamName, CbCode, VCP.SubDetailName AS CbName,
		EmpWorkPlaceID, EmpWork.workname AS EmpWorkName, SubDetailCode5, SubDetailName5, SubDetailCode6, SubDetailName6, GEmpParamID, VCP.gID AS GCenterBaseId, GcID AS GEmpWorkPlaceID, GSubDetailID5, GSubDetailID6
	  FROM (SELECT Emp.empCode AS EmployCode, Emp.empName + N' ' + Emp.empFamily AS EmployName, Emp.empFather AS EmployFather, Emp.empIdNo AS EmployIdNo, Ce.سال AS cYear, Ce.ماه AS cMonth, Ce.کارکرد AS KarKard,
			Ce.[مرخصی بدون حقوق] AS cOff, Ce.[اضافه کار] AS cExtraPub, Ce.[تعطیل کاری] AS cExtraTatil, Ce.[شیفت 10] AS cShf10, Ce.[شیفت 15] AS cShf15, Ce.[شیفت 225] AS cShf225, Ce.[شب کاری] AS cNight,
			Ce.[کسر کار] AS cDelay, Ce.[مرخصی روز] AS cMorDay, Ce.[مرخصی ساعتی] AS cMorHrs, Ce.غیبت AS cAbsent, Ce.[استعلاجی ساعت] AS CMorEstH, Ce.[استعلاجی روز] AS CMorEstD, Emp.GempID, Ce.ماموریت AS CLM,
			Ce.مساعده AS Mosaede, Ce.پاداش AS Padash, Ce.جریمه AS Jarime, CASE ISNULL(Ce.[کد نوع قرارداد], '') WHEN '' THEN CAST(EPP.code AS nvarchar(10)) ELSE Ce.[کد نوع قرارداد] END AS EmpParamCode,
			CASE ISNULL(Ce.[کد مرکز هزینه], '') WHEN '' THEN VCP.SubDetailCode ELSE Ce.[کد مرکز هزینه] END AS CbCode, CASE ISNULL(Ce.[مشخصه محل خدمت], '') WHEN '' THEN CAST(EPW.cID AS nvarchar(10)) ELSE Ce.[مشخصه محل خدمت] END AS EmpWorkPlaceID,
			Ce.[کد تکمیلی 1] AS SubDetailCode5, Sdtl5.GSubDetailID AS GSubDetailID5, Sdtl5.SubDetailName AS SubDetailName5, Ce.[کد تکمیلی 2] AS SubDetailCode6, Sdtl6.SubDetailName AS SubDetailName6, Sdtl6.GSubDetailID AS GSubDetailID6
		FROM dbo.ChangeExcel AS Ce INNER JOIN dbo.tblEmploy AS Emp ON Emp.ClockCardNumber = Ce.[کد پرسنلی] INNER JOIN
			dbo.tblEmpParam AS EPP ON Emp.GEmpParamID = EPP.GEmpParamID LEFT OUTER JOIN
			dbo.View_CenterProjects AS VCP ON Emp.GcbID = VCP.gID LEFT OUTER JOIN
			dbo.tblConstant AS EPW ON Emp.GempWorkPlaceID = EPW.GcID LEFT OUTER JOIN
			dbo.tblSubDetailGroup AS Sdtl6 ON Ce.[کد تکمیلی 2] = Sdtl6.SubDetailCode LEFT OUTER JOIN
			dbo.tblSubDetailGroup AS Sdtl5 ON Ce.[کد تکمیلی 1] = Sdtl5.SubDetailCode) AS MMP  OUTER APPLY
		(SELECT TOP 1 Code AS EmpParamCode, CAST(CAST(ISNULL(fFormulaEng, '0') AS Nvarchar(10)) AS decimal(18, 2)) AS Frmu, fYear * 100 + FMonth AS YearMonth
		 FROM   dbo.tblFormula INNER JOIN dbo.tblEmpParam ON tblFormula.GEmpParamID = tblEmpParam.GEmpParamID
		 WHERE  fCode = N'C001' AND CAST(Code AS nvarchar(10)) = MMP.EmpParamCode AND fYear * 100 + FMonth <= cYear * 100 + cMonth
		 ORDER BY YearMonth DESC) AS Fm LEFT OUTER JOIN
			dbo.tblConstant AS EmpWork ON MMP.EmpWorkPlaceID = CAST(EmpWork.cID AS nvarchar(10)) LEFT OUTER JOIN
			dbo.View_CenterProjects AS VCP ON MMP.CbCode = VCP.SubDetailCode LEFT OUTER JOIN
			dbo.tblEmpParam ON MMP.EmpParamCode = CAST(dbo.tblEmpParam.code AS nvarchar(10))) AS Karkard";
            // Each of the two UNION branches joins the sheet to tblEmploy a different way, one on
            // empCode and one on ClockCardNumber, and UNION collapses fully identical result rows.
            // The formula is chosen by OUTER APPLY using EmpParamCode, so a contract code typed in
            // the sheet changes which formula applies. Example: formula rows for year 10, months 3
            // and 9, give keys 1003 and 1009; a sheet month of 10/7 gives 1007, so only 1003
            // qualifies. A staged row with no formula still appears, with Frmu treated as 0 and
            // zero hours. Example hours: Frmu 8.00 and KarKard 25 give 200/30, about 6.67. That
            // becomes "006:40": RIGHT('000'+'6',3) gives "006", and ROUND(0.67*60) gives 40.
            ExecuteCommand(strCommand);

            // Stub body, only so that the ALTER below has a procedure to replace.
            strCommand =
            @"CREATE PROCEDURE [dbo].[usp_ChangeExcel]
AS
SELECT TOP 1 1 AS Id FROM tblChange";
            // As with the other stub, only its existence matters. The ALTER that follows replaces
            // this body, which just selects a constant from tblChange.
            ExecuteCommand(strCommand);

            // Merges staged rows into tblChange. Rows that match on GEmpID, cYear and cMonth are
            // updated first. Only rows still missing are inserted afterwards, so running it again
            // does not duplicate a month.
            strCommand =
            @"ALTER PROCEDURE [dbo].[usp_ChangeExcel]
AS
BEGIN
	UPDATE tblChange SET
		cOff = KK.cOff,
		cExtraPub = KK.cExtraPub,
		cExtraTatil = KK.cExtraTatil,
		cShf10 = KK.cShf10,
		cWrkHrs = RIGHT('000' + CAST(CAST(KK.cWrkHrs AS Int) AS Nvarchar(3)), 3) + ':' +
					RIGHT('00' + CAST(CAST(ROUND((KK.cWrkHrs - CAST(KK.cWrkHrs AS Int)) * 60, 0, 0) AS INT) AS Nvarchar(2)), 2),
		cShf15 = KK.cShf15,
		cShf225 = KK.cShf225,
		cNight = KK.cNight,
		cDelay = KK.cDelay,
		cMorDay = KK.cMorDay,
		cMorHrs = KK.cMorHrs,
		cAbsent = RIGHT('000' + CAST(CAST(KK.cAbsent AS Int) AS Nvarchar(3)), 3) + ':' +
					RIGHT('00' + CAST(CAST(ROUND((KK.cAbsent - CAST(KK.cAbsent AS Int)) * 60, 0, 0) AS INT) AS Nvarchar(2)), 2),
		CMorEstH = KK.CMorEstH,
		CMorEstD = KK.CMorEstD,
		GCenterBaseID = KK.GcbID,
		GEmpParamID = KK.GEmpParamID,
		GEmpWorkPlaceID = KK.GEmpWorkPlaceID
	FROM tblChange INNER JOIN
	(
		SELECT Emp.empCode AS EmployCode, Emp.empName + ' ' + Emp.empFamily AS EmployName, Emp.empFather AS EmployFather, Emp.empIdNo AS EmployIdNo,
			   Ce.سال AS cYear, Ce.ماه AS cMonth, CONVERT(decimal(18, 2), CAST(Fm.Frmu AS Nvarchar(10))) * CAST(Ce.کارکرد AS int) / 30 AS cWrkHrs,
			   Ce.[مرخصی بدون حقوق] AS cOff, Ce.[اضافه کار] AS cExtraPub, Ce.[تعطیل کاری] AS cExtraTatil, Ce.[شیفت 10] AS cShf10, Ce.[شیفت 15] AS cShf15,
			   Ce.[شیفت 225] AS cShf225, Ce.[شب کاری] AS cNight, Ce.[کسر کار] AS cDelay, Ce.[مرخصی روز] AS cMorDay, Ce.[مرخصی ساعتی] AS cMorHrs,
			   CONVERT(decimal(18, 2), CAST(Fm.Frmu AS Nvarchar(10))) * CAST(Ce.غیبت AS int) / 30 AS cAbsent, Ce.[استعلاجی ساعت] AS CMorEstH,
			   Ce.[استعلاجی روز] AS CMorEstD, Emp.GempID, Emp.GcbID, Emp.GEmpParamID, Emp.GEmpWorkPlaceID
		FROM dbo.ChangeExcel AS Ce INNER JOIN
			 dbo.tblEmploy AS Emp ON Emp.empCode = Ce.[کد پرسنلی] INNER JOIN
			 dbo.View_CenterProjects AS Vcp ON Emp.GcbID = Vcp.gID CROSS APPLY
			 (SELECT TOP 1 GEmpParamID, CAST(CAST(ISNULL(fFormulaEng, '0') AS Nvarchar(10)) AS decimal(18, 2)) AS Frmu
				FROM tblFormula WHERE fCode = N'C001' AND tblFormula.GEmpParamID = Emp.GEmpParamID AND fYear * 100 + FMonth <= Ce.سال * 100 + Ce.ماه
				ORDER BY fYear * 100 + FMonth DESC) AS Fm
		UNION
		SELECT Emp.empCode AS EmployCode, Emp.empName + ' ' + Emp.empFamily AS EmployName, Emp.empFather AS EmployFather, Emp.empIdNo AS EmployIdNo,
			   Ce.سال AS cYear, Ce.ماه AS cMonth, CONVERT(decimal(18, 2), CAST(Fm.Frmu AS Nvarchar(10))) * CAST(Ce.کارکرد AS int) / 30 AS cWrkHrs,
			   Ce.[مرخصی بدون حقوق] AS cOff, Ce.[اضافه کار] AS cExtraPub, Ce.[تعطیل کاری] AS cExtraTatil, Ce.[شیفت 10] AS cShf10, Ce.[شیفت 15] AS cShf15,
			   Ce.[شیفت 225] AS cShf225, Ce.[شب کاری] AS cNight, Ce.[کسر کار] AS cDelay, Ce.[مرخصی روز] AS cMorDay, Ce.[مرخصی ساعتی] AS cMorHrs,
			   CONVERT(decimal(18, 2), CAST(Fm.Frmu AS Nvarchar(10))) * CAST(Ce.غیبت AS int) / 30 AS cAbsent, Ce.[استعلاجی ساعت] AS CMorEstH,
			   Ce.[استعلاجی روز] AS CMorEstD, Emp.GempID, Emp.GcbID, Emp.GEmpParamID, Emp.GEmpWorkPlaceID
		FROM dbo.ChangeExcel AS Ce INNER JOIN
			 dbo.tblEmploy AS Emp ON Emp.ClockCardNumber = Ce.[کد پرسنلی] INNER JOIN
			 dbo.View_CenterProjects AS Vcp ON Emp.GcbID = Vcp.gID CROSS APPLY
			 (SELECT TOP 1 GEmpParamID, CAST(CAST(ISNULL(fFormulaEng, '0') AS Nvarchar(10)) AS decimal(18, 2)) AS Frmu
				FROM tblFormula WHERE fCode = N'C001' AND tblFormula.GEmpParamID = Emp.GEmpParamID AND fYear * 100 + FMonth <= Ce.سال * 100 + Ce.ماه
				ORDER BY fYear * 100 + FMonth DESC) AS Fm) AS KK
				ON tblChange.GEmpID = KK.GempID AND KK.cYear = tblChange.cYear AND KK.cMonth = tblChange.cMonth
	INSERT INTO tblChange (GEmpID, cYear, cMonth, cOff, cExtraPub, cExtraTatil, cShf10, cWrkHrs, cAbsent, cShf15, cShf225, cNight, cDelay,
							cMorDay, cMorHrs, CMorEstH, CMorEstD, cLM, cSave, cEdi, cFlg, GCenterBaseID, GEmpParamID, GEmpWorkPlaceID)
	SELECT GEmpID, cYear, cMonth, cOff, cExtraPub, cExtraTatil, cShf10,
		RIGHT('000' + CAST(CAST(cWrkHrs AS Int) AS Nvarchar(3)), 3) + ':' +
		RIGHT('00' + CAST(CAST(ROUND((cWrkHrs - CAST(cWrkHrs AS Int)) * 60, 0, 0) AS INT) AS Nvarchar(2)), 2) AS cWrkHrs,
		RIGHT('000' + CAST(CAST(cAbsent AS Int) AS Nvarchar(3)), 3) + ':' +
		RIGHT('00' + CAST(CAST(ROUND((cAbsent - CAST(cAbsent AS Int)) * 60, 0, 0) AS INT) AS Nvarchar(2)), 2) AS cAbsent,
		cShf15, cShf225, cNight, cDelay, cMorDay, cMorHrs, CMorEstH, CMorEstD, 0, 0, 0, '', GcbID, GEmpParamID, GEmpWorkPlaceID
	FROM
	(
		SELECT Emp.empCode AS EmployCode, Emp.empName + ' ' + Emp.empFamily AS EmployName, Emp.empFather AS EmployFather, Emp.empIdNo AS EmployIdNo,
			   Ce.سال AS cYear, Ce.ماه AS cMonth, CONVERT(decimal(18, 2), CAST(Fm.Frmu AS Nvarchar(10))) * CAST(Ce.کارکرد AS int) / 30 AS cWrkHrs,
			   Ce.[مرخصی بدون حقوق] AS cOff, Ce.[اضافه کار] AS cExtraPub, Ce.[تعطیل کاری] AS cExtraTatil, Ce.[شیفت 10] AS cShf10, Ce.[شیفت 15] AS cShf15,
			   Ce.[شیفت 225] AS cShf225, Ce.[شب کاری] AS cNight, Ce.[کسر کار] AS cDelay, Ce.[مرخصی روز] AS cMorDay, Ce.[مرخصی ساعتی] AS cMorHrs,
			   CONVERT(decimal(18, 2), CAST(Fm.Frmu AS Nvarchar(10))) * CAST(Ce.غیبت AS int) / 30 AS cAbsent,
			   Ce.[استعلاجی ساعت] AS CMorEstH, Ce.[استعلاجی روز] AS CMorEstD, Emp.GempID, Emp.GcbID, Emp.GEmpParamID, Emp.GEmpWorkPlaceID
		FROM dbo.ChangeExcel AS Ce INNER JOIN
			 dbo.tblEmploy AS Emp ON Emp.empCode = Ce.[کد پرسنلی] INNER JOIN
			 dbo.View_CenterProjects AS Vcp ON Emp.GcbID = Vcp.gID CROSS APPLY
			 (SELECT TOP 1 GEmpParamID, CAST(CAST(ISNULL(fFormulaEng, '0') AS Nvarchar(10)) AS decimal(18, 2)) AS Frmu
				FROM tblFormula WHERE fCode = N'C001' AND tblFormula.GEmpParamID = Emp.GEmpParamID AND fYear * 100 + FMonth <= Ce.سال * 100 + Ce.ماه
				ORDER BY fYear * 100 + FMonth DESC) AS Fm
		UNION
		SELECT Emp.empCode AS EmployCode, Emp.empName + ' ' + Emp.empFamily AS EmployName, Emp.empFather AS EmployFather, Emp.empIdNo AS EmployIdNo,
			   Ce.سال AS cYear, Ce.ماه AS cMonth, CONVERT(decimal(18, 2), CAST(Fm.Frmu AS Nvarchar(10))) * CAST(Ce.کارکرد AS int) / 30 AS cWrkHrs,
			   Ce.[مرخصی بدون حقوق] AS cOff, Ce.[اضافه کار] AS cExtraPub, Ce.[تعطیل کاری] AS cExtraTatil, Ce.[شیفت 10] AS cShf10, Ce.[شیفت 15] AS cShf15,
			   Ce.[شیفت 225] AS cShf225, Ce.[شب کاری] AS cNight, Ce.[کسر کار] AS cDelay, Ce.[مرخصی روز] AS cMorDay, Ce.[مرخصی ساعتی] AS cMorHrs,
			   CONVERT(decimal(18, 2), CAST(Fm.Frmu AS Nvarchar(10))) * CAST(Ce.غیبت AS int) / 30 AS cAbsent,
			   Ce.[استعلاجی ساعت] AS CMorEstH, Ce.[استعلاجی روز] AS CMorEstD, Emp.GempID, Emp.GcbID, Emp.GEmpParamID, Emp.GEmpWorkPlaceID
		FROM dbo.ChangeExcel AS Ce INNER JOIN
			 dbo.tblEmploy AS Emp ON Emp.ClockCardNumber = Ce.[کد پرسنلی] INNER JOIN
			 dbo.View_CenterProjects AS Vcp ON Emp.GcbID = Vcp.gID CROSS APPLY
			 (SELECT TOP 1 GEmpParamID, CAST(CAST(ISNULL(fFormulaEng, '0') AS Nvarchar(10)) AS decimal(18, 2)) AS Frmu
				FROM tblFormula WHERE fCode = N'C001' AND tblFormula.GEmpParamID = Emp.GEmpParamID AND fYear * 100 + FMonth <= Ce.سال * 100 + Ce.ماه
				ORDER BY fYear * 100 + FMonth DESC) AS Fm) AS Karkard
	WHERE NOT EXISTS (SELECT TOP 1 1 FROM tblChange WHERE tblChange.GEmpID = Karkard.GempID AND Karkard.cYear = tblChange.cYear AND Karkard.cMonth = tblChange.cMonth)
END";
            // Unlike the listing, this merge joins View_CenterProjects with INNER JOIN and reads
            // the formula with CROSS APPLY. A staged row whose employee has no matching cost
            // center, or no C001 formula up to that month, therefore produces neither an update
            // nor an insert. The formula, GcbID, GEmpParamID and GEmpWorkPlaceID all come from the
            // employee record. The sheet's contract, cost-center and workplace columns are not
            // read here. The column aliased cAbsent is scaled like the hours: Frmu 8.00 and an
            // absence value of 3 give 24/30 = 0.8, stored as "000:48". Inserted rows get 0 for
            // cLM, cSave and cEdi, and an empty string for cFlg.
            ExecuteCommand(strCommand);

            // Stub body, only so that the ALTER below has a procedure to replace.
            strCommand =
            @"CREATE PROCEDURE [dbo].[usp_CheckExcelChange]
AS
SELECT * FROM ChangeExcel";
            // After the ALTER below, the procedure numbers the staged rows into #ChEX and builds
            // #Emp from every empCode plus every non-blank ClockCardNumber, so a sheet code
            // matching either one counts as an existing employee. Values are trimmed before each
            // rule is tested. Year must be at least 4 characters and month at least 2, and neither
            // may contain ':' or '.'. Some columns must be exactly 6 characters (<> 6), others at
            // least 6 (< 6), and the rest at least 1 with no ':' or '.'. A NULL cell makes these
            // comparisons unknown, so the length rules return no row for it.
            ExecuteCommand(strCommand);

            // Validates the staged sheet and returns one row per failed rule, so one sheet row can
            // be listed several times. ECode is the row's 1-based position in ChangeExcelId order,
            // and EName is its personnel code as typed.
            strCommand =
            @"ALTER PROCEDURE [dbo].[usp_CheckExcelChange]
AS
BEGIN
	SELECT ROW_NUMBER() OVER (ORDER BY ChangeExcelId) AS RowNo, * INTO #ChEX FROM ChangeExcel
	SELECT * INTO #Emp FROM (
		SELECT DISTINCT GEmpID, GcbID, GEmpParamID, EmpCode FROM tblEmploy
		UNION ALL
		SELECT DISTINCT GEmpID, GcbID, GEmpParamID, ISNULL(ClockCardNumber, '') FROM tblEmploy WHERE ISNULL(ClockCardNumber, '') <> '') AS Empp
	SELECT RowNo AS ECode, [کد پرسنلی] AS EName, N'فاقد کد پرسنل' AS EDesc FROM #ChEX WHERE LTRIM(RTRIM([کد پرسنلی])) = ''
	UNION ALL
	SELECT RowNo AS ECode, [کد پرسنلی] AS EName, N'سال اشتباه است' AS EDesc FROM #ChEX WHERE LEN(LTRIM(RTRIM(سال))) < 4 OR LTRIM(RTRIM(سال)) LIKE '%:%' OR LTRIM(RTRIM(سال)) LIKE '%.%'
	UNION ALL
	SELECT RowNo AS ECode, [کد پرسنلی] AS EName, N'ماه اشتباه است' AS EDesc FROM #ChEX WHERE LEN(LTRIM(RTRIM(ماه))) < 2 OR LTRIM(RTRIM(ماه)) LIKE '%:%' OR LTRIM(RTRIM(ماه)) LIKE '%.%'
	UNION ALL
	SELECT RowNo AS ECode, [کد پرسنلی] AS EName, N'کارکرد اشتباه است' AS EDesc FROM #ChEX WHERE LEN(LTRIM(RTRIM(کارکرد))) < 1 OR LTRIM(RTRIM(کارکرد)) LIKE '%:%' OR LTRIM(RTRIM(کارکرد)) LIKE '%.%'
	UNION ALL
	SELECT RowNo AS ECode, [کد پرسنلی] AS EName, N'مرخصی بدون حقوق اشتباه است' AS EDesc FROM #ChEX WHERE LEN(LTRIM(RTRIM([مرخصی بدون حقوق]))) <> 6
	UNION ALL
	SELECT RowNo AS ECode, [کد پرسنلی] AS EName, N'اضافه کار اشتباه است' AS EDesc FROM #ChEX WHERE LEN(LTRIM(RTRIM([اضافه کار]))) < 6
	UNION ALL
	SELECT RowNo AS ECode, [کد پرسنلی] AS EName, N'تعطیل کاری اشتباه است' AS EDesc FROM #ChEX WHERE LEN(LTRIM(RTRIM([تعطیل کاری]))) < 6
	UNION ALL
	SELECT RowNo AS ECode, [کد پرسنلی] AS EName, N'شیفت 10 اشتباه است' AS EDesc FROM #ChEX WHERE LEN(LTRIM(RTRIM([شیفت 10]))) < 1 OR LTRIM(RTRIM([شیفت 10])) LIKE '%:%' OR LTRIM(RTRIM([شیفت 10])) LIKE '%.%'
	UNION ALL
	SELECT RowNo AS ECode, [کد پرسنلی] AS EName, N'شیفت 15 اشتباه است' AS EDesc FROM #ChEX WHERE LEN(LTRIM(RTRIM([شیفت 15]))) < 1 OR LTRIM(RTRIM([شیفت 15])) LIKE '%:%' OR LTRIM(RTRIM([شیفت 15])) LIKE '%.%'
	UNION ALL
	SELECT RowNo AS ECode, [کد پرسنلی] AS EName, N'شیفت 22/5 اشتباه است' AS EDesc FROM #ChEX WHERE LEN(LTRIM(RTRIM([شیفت 225]))) < 1 OR LTRIM(RTRIM([شیفت 225])) LIKE '%:%' OR LTRIM(RTRIM([شیفت 225])) LIKE '%.%'
	UNION ALL
	SELECT RowNo AS ECode, [کد پرسنلی] AS EName, N'شب کاری اشتباه است' AS EDesc FROM #ChEX WHERE LEN(LTRIM(RTRIM([شب کاری]))) < 1 OR LTRIM(RTRIM([شب کاری])) LIKE '%:%' OR LTRIM(RTRIM([شب کاری])) LIKE '%.%'
	UNION ALL
	SELECT RowNo AS ECode, [کد پرسنلی] AS EName, N'کسر کار اشتباه است' AS EDesc FROM #ChEX WHERE LEN(LTRIM(RTRIM([کسر کار]))) <> 6
	UNION ALL
	SELECT RowNo AS ECode, [کد پرسنلی] AS EName, N'مرخصی روز اشتباه است' AS EDesc FROM #ChEX WHERE LEN(LTRIM(RTRIM([مرخصی روز]))) < 1 OR LTRIM(RTRIM([مرخصی روز])) LIKE '%:%' OR LTRIM(RTRIM([مرخصی روز])) LIKE '%.%'
	UNION ALL
	SELECT RowNo AS ECode, [کد پرسنلی] AS EName, N'مرخصی ساعتی اشتباه است' AS EDesc FROM #ChEX WHERE LEN(LTRIM(RTRIM([مرخصی ساعتی]))) <> 6
	UNION ALL
	SELECT RowNo AS ECode, [کد پرسنلی] AS EName, N'غیبت اشتباه است' AS EDesc FROM #ChEX WHERE LEN(LTRIM(RTRIM(غیبت))) < 1 OR LTRIM(RTRIM(غیبت)) LIKE '%:%' OR LTRIM(RTRIM(غیبت)) LIKE '%.%'
	UNION ALL
	SELECT RowNo AS ECode, [کد پرسنلی] AS EName, N'استعلاجی ساعت اشتباه است' AS EDesc FROM #ChEX WHERE LEN(LTRIM(RTRIM([استعلاجی ساعت]))) <> 6
	UNION ALL
	SELECT RowNo AS ECode, [کد پرسنلی] AS EName, N'استعلاجی روز اشتباه است' AS EDesc FROM #ChEX WHERE LEN(LTRIM(RTRIM([استعلاجی روز]))) < 1 OR LTRIM(RTRIM([استعلاجی روز])) LIKE '%:%' OR LTRIM(RTRIM([استعلاجی روز])) LIKE '%.%'
	UNION ALL
	SELECT RowNo AS ECode, [کد پرسنلی] AS EName, N'پرسنل وجود ندارد' AS EDesc FROM #ChEX
		WHERE LTRIM(RTRIM([کد پرسنلی])) NOT IN (SELECT EmpCode FROM #Emp)
	UNION ALL
	SELECT RowNo AS ECode, [کد پرسنلی] AS EName, N'اطلاعات پرسنل فاقد وضعیت استخدام یا مرکز هزینه است.' AS EDesc FROM #ChEX
	WHERE LTRIM(RTRIM([کد پرسنلی])) NOT IN (SELECT EmpCode FROM #Emp INNER JOIN tblEmpParam ON #Emp.GEmpParamID = tblEmpParam.GEmpParamID
																	  INNER JOIN View_CenterProjects ON #Emp.GcbID = View_CenterProjects.gID)
	DROP TABLE #ChEX
	DROP TABLE #Emp
END";
            // The temp tables are dropped at the end of the procedure body.
            ExecuteCommand(strCommand);
        }
    }
}
