/*
 * Creates the database objects used for center-base cost calculation: a calculation log table, a
 * table mapping centers to accounts, a time-to-decimal function, an account list table and a
 * matrix-building stored procedure. Each method sends its SQL text to ExecuteCommand one statement
 * at a time, in order. A table is created before the ALTER that adds its default constraint. A
 * routine is created first and then altered, so the body in the final ALTER is the one that runs.
 */
using System.Data.SqlClient;

using DORSANEX.CommonLibrary;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Builds the log table and its LogDate default, then defines TimeToDec.
        /// </summary>
        private void CenterbaseCalcLog()
        {
            string query = @"CREATE TABLE [dbo].[CenterbaseCalcLog](
	[CenterbaseCalcLogId] [bigint] IDENTITY(1,1) NOT NULL,
	[Dastmozd] [bit] NOT NULL,
	[LogDate] [datetime] NOT NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
	[uName] [nvarchar](50) NOT NULL,
	[FromMonth] [nvarchar](50) NOT NULL,
	[ToMonth] [nvarchar](50) NOT NULL,
	[IsCalc] [bit] NOT NULL,
	[IsSave] [bit] NOT NULL,
	[IsDelete] [bit] NOT NULL,
 CONSTRAINT [PK_CenterbaseCalcLog] PRIMARY KEY CLUSTERED
(
	[CenterbaseCalcLogId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(query);

            // Inserts that leave out LogDate get the server's current time from getdate().
            query = @"ALTER TABLE [dbo].[CenterbaseCalcLog] ADD  CONSTRAINT [DF_CenterbaseCalcLog_LogDate]  DEFAULT (getdate()) FOR [LogDate]";
            ExecuteCommand(query);
            // TimeToDec turns "h:m:s" text into decimal hours. For example, '2:30:36' splits into
            // hour 2, with the remainder '30:36' giving minute 30 and second 36, so the result is
            // 2 + 30/60 + 36/3600 = 2.51. For '5:15' the remainder '15' has no colon, so it counts
            // as minutes and gives 5.25. The input must contain a colon, because the hour is cut
            // at the first colon.
            query = @"CREATE FUNCTION [dbo].[TimeToDec]
(
	@Time nvarchar(12)
)
Returns decimal(18, 10)
AS
BEGIN
	DECLARE @Time2 nvarchar(12)
	DECLARE @Hour decimal(18, 8) = CAST(SUBSTRING(@Time, 1, CHARINDEX(':', @Time) - 1) AS decimal(18, 8))
	SET @Time2 = SUBSTRING(@Time, CHARINDEX(':', @Time) + 1, 12)
	DECLARE @Minut decimal(18, 8) = 0
	IF CHARINDEX(':', @Time2) > 0
		SET @Minut = CAST(SUBSTRING(@Time2, 1, CHARINDEX(':', @Time2) - 1) AS decimal(18, 8))
	ELSE IF @Time2 <> ''
		SET @Minut = CAST(@Time2 AS decimal(18, 8))
	DECLARE @Second decimal(18, 8) = 0
	IF CHARINDEX(':', @Time2) > 0
		SET @Second = CAST(SUBSTRING(@Time2, CHARINDEX(':', @Time2) + 1, 12) AS decimal(18, 8))
	Return  (@Hour + @Minut / 60 + @Second / 3600)
END";
            ExecuteCommand(query);
            // Widens the parameter to nvarchar(50) and keeps the same body. @Time2 still holds at
            // most 12 characters after the first colon.
            query = @"ALTER FUNCTION [dbo].[TimeToDec]
(
	@Time nvarchar(50)
)
Returns decimal(18, 10)
AS
BEGIN
	DECLARE @Time2 nvarchar(12)
	DECLARE @Hour decimal(18, 8) = CAST(SUBSTRING(@Time, 1, CHARINDEX(':', @Time) - 1) AS decimal(18, 8))
	SET @Time2 = SUBSTRING(@Time, CHARINDEX(':', @Time) + 1, 12)
	DECLARE @Minut decimal(18, 8) = 0
	IF CHARINDEX(':', @Time2) > 0
		SET @Minut = CAST(SUBSTRING(@Time2, 1, CHARINDEX(':', @Time2) - 1) AS decimal(18, 8))
	ELSE IF @Time2 <> ''
		SET @Minut = CAST(@Time2 AS decimal(18, 8))
	DECLARE @Second decimal(18, 8) = 0
	IF CHARINDEX(':', @Time2) > 0
		SET @Second = CAST(SUBSTRING(@Time2, CHARINDEX(':', @Time2) + 1, 12) AS decimal(18, 8))
	RETURN  (@Hour + @Minut / 60 + @Second / 3600)
END";
            ExecuteCommand(query);
        }
        private void CenterBaseDastmozd()
        {
            // The uniqueidentifier column is the clustered key. The identity column is a separate
            // running number.
            string query = @"CREATE TABLE [dbo].[CenterBaseDastmozd](
	[GCenterBaseDastmozdId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[CenterBaseDastmozdId] [bigint] IDENTITY(1,1) NOT NULL,
	[GCbId] [uniqueidentifier] NOT NULL,
	[GAccId] [uniqueidentifier] NOT NULL,
	[GSubDetailId] [uniqueidentifier] NULL,
	[GSubDetailId5] [uniqueidentifier] NULL,
	[GSubDetailId6] [uniqueidentifier] NULL,
 CONSTRAINT [PK_CenterBaseDastmozd] PRIMARY KEY CLUSTERED
(
	[GCenterBaseDastmozdId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(query);

            // newid() fills the GUID key when an insert does not supply it.
            query = "ALTER TABLE [dbo].[CenterBaseDastmozd] ADD  CONSTRAINT [DF_CenterBaseDastmozd_DirectPeymentId]  DEFAULT (newid()) FOR [GCenterBaseDastmozdId]";
            ExecuteCommand(query);
        }
        private void CalculatecostCenterByMatrix()
        {
            // The procedure below sums only postings whose GAccID is listed in this table.
            string query = @"CREATE TABLE [dbo].[tmp_AccMatrix](
	[tmp_AccId] [bigint] IDENTITY(1,1) NOT NULL,
	[GAccId] [uniqueidentifier] NULL,
 CONSTRAINT [PK_AccMatrix] PRIMARY KEY CLUSTERED
(
	[tmp_AccId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(query);

            // This placeholder body only makes the procedure exist, so the ALTER that follows can
            // replace it.
            query = @"CREATE PROCEDURE [dbo].[usp_CalculateCostCenterByMatrix]
(
	@FinancialYear int,
	@FromDate nvarchar(10),
	@ToDate nvarchar(10)
)
AS
BEGIN
    SELECT TOP 1 * FROM tblSanad
END";
            ExecuteCommand(query);
            // The procedure drops and rebuilds tmpMatrix. It holds one row per center with
            // CenterBaseTypeCode 2 and one column "c" + code per such center, defaulting to 0;
            // centers 10 and 11 give columns c10 and c11. TotalPrice is set to Debit - Credit,
            // summed over the date range and financial year. A posting matches a center through
            // any of its three sub-detail columns. OUTER APPLY with ISNULL gives 0 to centers that
            // have no postings. Each row then gets the sharing percentages for its target centers,
            // for the month read from characters 6–7 of @FromDate ('1402/03/01' gives 3). The
            // procedure returns the filled matrix.
            query = @"ALTER PROCEDURE [dbo].[usp_CalculateCostCenterByMatrix]
(
	@FinancialYear int,
	@FromDate nvarchar(10),
	@ToDate nvarchar(10)
)
AS
BEGIN
	DECLARE @cbCode nvarchar(10), @prcnt decimal(18, 8), @dtlCode nvarchar(10)
	IF EXISTS (SELECT TOP 1 1  FROM  Sys.objects WHERE NAME = 'tmpMatrix' AND TYPE = 'u')
	BEGIN
		DROP TABLE tmpMatrix
	END
	CREATE TABLE tmpMatrix (cbCode nvarchar(10), TotalPrice decimal, TotalPriceMatrix decimal)
	DECLARE tmpCenter CURSOR FOR
	SELECT cbCode
	FROM tblCenterBase
	WHERE CenterBaseTypeCode = 2
	OPEN tmpCenter
	FETCH NEXT FROM tmpCenter INTO @cbCode
	WHILE @@FETCH_STATUS = 0
	BEGIN
		INSERT INTO tmpMatrix (cbCode) VALUES (@cbCode)
		DECLARE @tmpText nvarchar(500)
		SET @tmpText = 'ALTER TABLE tmpMatrix ADD c' + @cbCode + ' decimal(18, 8) NOT NULL CONSTRAINT DF_tmpMatrix_C' + @cbCode + ' DEFAULT 0'
		EXEC(@tmpText)
		FETCH NEXT FROM tmpCenter INTO @cbCode
	END
	CLOSE tmpCenter
	DEALLOCATE tmpCenter
	SELECT cb.cbCode, ISNULL(Sanad.SumCost, 0) AS SumCost INTO #Sanad
	FROM tblCenterBase cb OUTER APPLY
		(SELECT SUM(Debit - Credit) AS SumCost
		 FROM dbo.tblSanadrad AS Srad INNER JOIN
			dbo.tblSanad AS Snd ON Srad.GSanadID = Snd.GSanadID
		 WHERE SanadDate BETWEEN @FromDate AND @ToDate AND FinancialYear = @FinancialYear AND
			(Srad.GSubDetailID = cb.GSubDetailID OR cb.GSubDetailID = Srad.GSubDetailID5 OR cb.GSubDetailID = Srad.GSubDetailID6)
			AND Srad.GAccID IN (SELECT GAccID FROM tmp_AccMatrix)) Sanad
	UPDATE tmpMatrix SET TotalPrice = #Sanad.SumCost FROM tmpMatrix INNER JOIN #Sanad ON #Sanad.cbCode = tmpMatrix.cbCode
	DROP TABLE #Sanad
	DECLARE tmpCode CURSOR FOR
	SELECT cbCode FROM tmpMatrix
	OPEN tmpCode
	FETCH NEXT FROM tmpCode INTO @cbCode
	WHILE @@FETCH_STATUS = 0
	BEGIN
		DECLARE tmpPrcnt CURSOR FOR
		SELECT dtl.cPercent, cbd.cbCode
		FROM CenterBaseSharingDetail dtl INNER JOIN
			 CenterBaseSharingMaster mstr ON dtl.GCenterBaseSharingMasterID = mstr.GCenterBaseSharingMasterId INNER JOIN
			 tblCenterBase cb ON cb.GcbID = mstr.GCbID INNER JOIN
			 tblCenterBase cbd ON dtl.GCbID = cbd.GcbID
		WHERE cb.cbCode = @cbCode AND cbd.CenterBaseTypeCode = 2 AND mstr.yYear = @FinancialYear AND [Month] = CAST(SUBSTRING(@FromDate, 6, 2) AS tinyint)
		OPEN tmpPrcnt
		FETCH NEXT FROM tmpPrcnt INTO @prcnt, @dtlCode
		WHILE @@FETCH_STATUS = 0
		BEGIN
			DECLARE @tmpUpText nvarchar(500)
			SET @tmpUpText = 'UPDATE TMPMATRIX SET c' + @dtlCode + ' = ' + CAST(@prcnt AS nvarchar(30)) + ' WHERE cbCode = ''' + @cbCode + ''''
			EXEC(@tmpUpText)
			SELECT @prcnt = 0, @dtlCode = ''
		FETCH NEXT FROM tmpPrcnt INTO @prcnt, @dtlCode
		END
		CLOSE tmpPrcnt
		DEALLOCATE tmpPrcnt
	FETCH NEXT FROM tmpCode INTO @cbCode
	END
	CLOSE tmpCode
	DEALLOCATE tmpCode
	SELECT * FROM tmpMatrix
END";
            ExecuteCommand(query);
        }
    }
}
