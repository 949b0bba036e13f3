/*
 * Installs five scalar SQL Server functions, each of which walks its parameter tables with a
 * cursor and returns a text fragment naming salary columns on alias s, ready to be joined into a
 * larger query. The T-SQL for each is held in a string and sent through ExecuteCommand one after
 * another. The second command for GetSalaryFieldName_Kosor is an ALTER, so it must run after its
 * CREATE.
 */
using Dorsanex.Core;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Sends six function definitions in a fixed order. Each one reuses the same string
        /// variable, overwritten before the next call.
        /// </summary>
        private void Alter_SalaryFunction()
        {
            // Each cursor row appends ", s.Code AS [Name]". For example, codes A and B with names
            // X and Y give ", s.A AS [X], s.B AS [Y]". The leading comma lets the text follow an
            // earlier column. UNION ALL keeps duplicate codes. Text past 2000 characters is cut
            // off by the variable's size.
            string str = @"CREATE FUNCTION [dbo].[GetSalaryFieldName_Mazaya]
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
            this.ExecuteCommand(str);
            // Lists every TblKasrParam row. The ALTER below then narrows this function.
            str = @"CREATE FUNCTION [dbo].[GetSalaryFieldName_Kosor]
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
            this.ExecuteCommand(str);
            // Replaces the body just created and adds the filter kpFlgPaye = 0. ALTER needs the
            // function to exist already, which is why the CREATE runs first.
            str = @"ALTER FUNCTION [dbo].[GetSalaryFieldName_Kosor]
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
            this.ExecuteCommand(str);
            // Candidates are TblHokmParam rows, SalaryOption rows with flag 1, and TblChangeParam
            // rows with CpFlgPaye = 0. If PayrolItemTemp has rows, only codes listed there pass.
            // If it is empty, the COUNT test lets every candidate through. The column list is
            // followed by a line break and a summed column.
            str = @"CREATE FUNCTION [dbo].[GetSalaryFieldName_Mazaya_Selected]()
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
            // The sum list starts with " + " (3 characters), so SUBSTRING from position 4 drops
            // it. For example, " + s.A + s.B" becomes "s.A + s.B". A length past the end just
            // stops at the end of the string. When no item is listed the sum is 0.
            this.ExecuteCommand(str);
            // Uses the same pattern for deductions: SalaryOption rows with flag 2 plus all
            // TblKasrParam rows, filtered by PayrolItemTemp as above.
            str = @"CREATE FUNCTION [dbo].[GetSalaryFieldName_Kosor_Selected]()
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
            this.ExecuteCommand(str);
            // The sign is built into fCode itself, so the IN test compares signed strings. Each
            // PayrolItemTemp code is offered with both "- s." and "+ s.", so it matches whichever
            // sign its source gives it. The result is one arithmetic expression rather than a
            // column list, with no leading comma. With no matching rows the SUBSTRING is empty,
            // and only the AS alias is returned.
            str = @"CREATE FUNCTION [dbo].[GetSalaryFieldName_SUM_Selected]()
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
	RETURN SUBSTRING(@FieldsName, 2, LEN(@FieldsName)) + N' AS [خالص پرداختی]'
END
--PRINT [dbo].[GetSalaryFieldName_SUM_Selected]()";
            // For items A (allowance) and B (deduction) the loop builds " + s.A - s.B". SUBSTRING
            // from position 2 drops the leading space, giving "+ s.A - s.B AS [...]".
            this.ExecuteCommand(str);
        }
    }
}
