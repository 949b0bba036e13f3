/*
 * Installs SQL Server scalar functions by passing their definition scripts, one at a time and in a
 * fixed order, to ExecuteCommand. Each function walks a cursor over pay-item tables and returns
 * text: column expressions over alias s, beginning with a comma so they can follow other columns
 * in a SELECT list. The plain functions list every item. The _Selected ones keep only codes listed
 * in PayrolItemTemp, or all codes when that table is empty, and add a total column.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// The Kosor function is created and then altered, so its CREATE script must run before the
        /// ALTER script.
        /// </summary>
        private void Alter_SalaryFunction()
        {
            #region GetSalaryFieldName_Mazaya

            // For codes A and B named X and Y, the result is ", s.A AS [X], s.B AS [Y]". With no
            // rows it is an empty string. Text past 2000 characters is cut off when assigned to
            // the NVARCHAR(2000) variable.
            string strFunc0 = @"CREATE FUNCTION [dbo].[GetSalaryFieldName_Mazaya]
()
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
OPEN tmp
FETCH NEXT FROM tmp INTO @Code, @Name
WHILE @@FETCH_STATUS = 0
BEGIN
	SET @FieldsName = @FieldsName + ', s.' + @Code + ' AS [' + @Name + ']'
FETCH NEXT FROM tmp INTO @Code, @Name
END
	RETURN @FieldsName
END";
            ExecuteCommand(strFunc0);
            #endregion

            #region GetSalaryFieldName_Kosor

            // This first body lists every TblKasrParam row; the ALTER below replaces it.
            string strFunc1 = @"CREATE FUNCTION [dbo].[GetSalaryFieldName_Kosor]
()
RETURNS NVARCHAR(2000)
AS
BEGIN
DECLARE @FieldsName NVARCHAR(2000)
DECLARE @Code NVARCHAR(500), @Name NVARCHAR(500)
SET @FieldsName = ''
DECLARE tmp CURSOR FOR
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
            ExecuteCommand(strFunc1);
            #endregion

            #region GetSalaryFieldName_Kosor

            // Replaces the body created above with one that keeps only rows whose kpFlgPaye is 0.
            string strFunc1_1 = @"ALTER FUNCTION [dbo].[GetSalaryFieldName_Kosor]
()
RETURNS NVARCHAR(2000)
AS
BEGIN
DECLARE @FieldsName NVARCHAR(2000)
DECLARE @Code NVARCHAR(500), @Name NVARCHAR(500)
SET @FieldsName = ''
DECLARE tmp CURSOR FOR
    SELECT KpCode AS fCode, KpName AS fName FROM TblKasrParam WHERE kpFlgPaye = 0
OPEN tmp
FETCH NEXT FROM tmp INTO @Code, @Name
WHILE @@FETCH_STATUS = 0
BEGIN
	SET @FieldsName = @FieldsName + ', s.' + @Code + ' AS [' + @Name + ']'
FETCH NEXT FROM tmp INTO @Code, @Name
END
	RETURN @FieldsName
END";
            ExecuteCommand(strFunc1_1);
            #endregion

            #region GetSalaryFieldName_Mazaya_Selected

            // Adds SalaryOption rows with flag 1 to the two param tables. A code passes the single
            // WHERE test if it appears in PayrolItemTemp; when that table has no rows, every code
            // passes. @SUMFieldsName grows as " + s.A + s.B". SUBSTRING from position 4 drops the
            // leading " + ", which gives "s.A + s.B", or 0 when no code passes. That sum is returned
            // on a new line after the column list, under the fixed total alias.
            string strFunc2 = @"CREATE FUNCTION [dbo].[GetSalaryFieldName_Mazaya_Selected]()
RETURNS NVARCHAR(2000)
AS
BEGIN
DECLARE @FieldsName NVARCHAR(2000)
DECLARE @SUMFieldsName NVARCHAR(2000)
DECLARE @Code NVARCHAR(500), @Name NVARCHAR(500)
SET @FieldsName = ''
SET @SUMFieldsName = ''
DECLARE tmp CURSOR FOR
	SELECT fCode, fName FROM (
	SELECT hpCode AS fCode, hpName AS fName FROM TblHokmParam
    UNION ALL
	SELECT SalaryOptionCode AS fCode, SalaryOptionName AS fName FROM SalaryOption WHERE SalaryOptionFlag = 1
    UNION ALL
    SELECT CpCode AS fCode, CpName AS fName FROM TblChangeParam WHERE CpFlgPaye = 0) AS PPay
	WHERE fCode IN (SELECT [SalaryOptionCode] FROM [PayrolItemTemp]) OR
	(SELECT COUNT(*) FROM [PayrolItemTemp]) = 0
OPEN tmp
FETCH NEXT FROM tmp INTO @Code, @Name
WHILE @@FETCH_STATUS = 0
BEGIN
	SET @FieldsName = @FieldsName + ', s.' + @Code + ' AS [' + @Name + ']'
	SET @SUMFieldsName = @SUMFieldsName + ' + s.' + @Code
FETCH NEXT FROM tmp INTO @Code, @Name
END
	RETURN @FieldsName + ',
' + CASE WHEN @SUMFieldsName = '' THEN '0' ELSE SUBSTRING(@SUMFieldsName, 4, LEN(@SUMFieldsName) - 1) END + N' AS [جمع مزایا]'
END
--PRINT [dbo].[GetSalaryFieldName_Mazaya_Selected]()";
            ExecuteCommand(strFunc2);
            #endregion

            #region GetSalaryFieldName_Kosor_Selected

            // Follows the same pattern, but draws on SalaryOption flag 2 and all TblKasrParam
            // rows, with no kpFlgPaye filter here.
            string strFunc3 = @"CREATE FUNCTION [dbo].[GetSalaryFieldName_Kosor_Selected]()
RETURNS NVARCHAR(2000)
AS
BEGIN
DECLARE @FieldsName NVARCHAR(2000)
DECLARE @SUMFieldsName NVARCHAR(2000)
DECLARE @Code NVARCHAR(500), @Name NVARCHAR(500)
SET @FieldsName = ''
SET @SUMFieldsName = ''
DECLARE tmp CURSOR FOR
	SELECT fCode, fName FROM (
		SELECT SalaryOptionCode AS fCode, SalaryOptionName AS fName FROM SalaryOption WHERE SalaryOptionFlag = 2
		UNION ALL
		SELECT KpCode AS fCode, KpName AS fName FROM TblKasrParam) AS KKasrr
	WHERE fCode IN (SELECT [SalaryOptionCode] FROM [PayrolItemTemp]) OR
	(SELECT COUNT(*) FROM [PayrolItemTemp]) = 0
OPEN tmp
FETCH NEXT FROM tmp INTO @Code, @Name
WHILE @@FETCH_STATUS = 0
BEGIN
	SET @FieldsName = @FieldsName + ', s.' + @Code + ' AS [' + @Name + ']'
	SET @SUMFieldsName = @SUMFieldsName + ' + s.' + @Code
FETCH NEXT FROM tmp INTO @Code, @Name
END
	RETURN @FieldsName + ',
' + CASE WHEN @SUMFieldsName = '' THEN '0' ELSE SUBSTRING(@SUMFieldsName, 4, LEN(@SUMFieldsName) - 1) END + N' AS [جمع کسورات]'
END
--PRINT [dbo].[GetSalaryFieldName_Kosor_Selected]()";
            ExecuteCommand(strFunc3);
            #endregion

            #region GetSalaryFieldName_SUM_Selected

            // Each code carries its sign in its text: '+ s.' for the benefit sources and '- s.'
            // for the deduction sources. The PayrolItemTemp filter therefore checks both prefixed
            // forms of every selected code. Concatenation yields, for example, " + s.A + s.B -
            // s.K". SUBSTRING from position 2 drops the leading space and keeps the first sign, which
            // leaves "+ s.A + s.B - s.K". It is returned as a single expression under the net pay
            // alias, with no columns for individual items.
            string strFunc4 = @"CREATE FUNCTION [dbo].[GetSalaryFieldName_SUM_Selected]()
RETURNS NVARCHAR(2000)
AS
BEGIN
DECLARE @FieldsName NVARCHAR(2000)
DECLARE @Code NVARCHAR(500), @Name NVARCHAR(500)
SET @FieldsName = ''
DECLARE tmp CURSOR FOR
	SELECT fCode, fName FROM (
			SELECT '+ s.' + hpCode AS fCode, hpName AS fName FROM TblHokmParam
			UNION ALL
			SELECT '+ s.' + SalaryOptionCode AS fCode, SalaryOptionName AS fName FROM SalaryOption WHERE SalaryOptionFlag = 1
			UNION ALL
			SELECT '+ s.' + CpCode AS fCode, CpName AS fName FROM TblChangeParam WHERE CpFlgPaye = 0
			UNION ALL
			SELECT '- s.' + KpCode AS fCode, KpName AS fName FROM TblKasrParam
			UNION ALL
			SELECT '- s.' + SalaryOptionCode AS fCode, SalaryOptionName AS fName FROM SalaryOption WHERE SalaryOptionFlag = 2) AS PPay
	WHERE fCode IN (SELECT '- s.' + [SalaryOptionCode] FROM [PayrolItemTemp] UNION SELECT '+ s.' + [SalaryOptionCode] FROM [PayrolItemTemp]) OR
	(SELECT COUNT(*) FROM [PayrolItemTemp]) = 0
OPEN tmp
FETCH NEXT FROM tmp INTO @Code, @Name
WHILE @@FETCH_STATUS = 0
BEGIN
	SET @FieldsName = @FieldsName + ' ' + @Code
FETCH NEXT FROM tmp INTO @Code, @Name
END
	RETURN SUBSTRING(@FieldsName, 2, LEN(@FieldsName) - 1) + N' AS [خالص پرداختی]'
END
--PRINT [dbo].[GetSalaryFieldName_SUM_Selected]()";
            ExecuteCommand(strFunc4);
            #endregion
        }
    }
}
