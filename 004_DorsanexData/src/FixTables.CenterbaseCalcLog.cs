/*
 * Each method sends its SQL statements to ExecuteCommand one at a time, in the order written, and
 * every statement depends on the objects made by the ones before it. Table definitions come first,
 * then the defaults attached to them. Functions and procedures are created and then replaced by an
 * ALTER that sets their working body. The matrix procedure reads the account table created just
 * before it and rebuilds its own result table on every call.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region CenterbaseCalcLog
        private void CenterbaseCalcLog()
        {
            string strSql = @"CREATE TABLE [dbo].[CenterbaseCalcLog](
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

            ExecuteCommand(strSql);

            // The default can only be added once the CREATE above has made the table, so rows
            // inserted without LogDate get the server's current time.
            strSql = @"ALTER TABLE [dbo].[CenterbaseCalcLog] ADD  CONSTRAINT [DF_CenterbaseCalcLog_LogDate]  DEFAULT (getdate()) FOR [LogDate]";

            ExecuteCommand(strSql);

            // The function has to exist before the ALTER below, because ALTER FUNCTION raises an
            // error on a missing object.
            strSql = @"CREATE FUNCTION [dbo].[TimeToDec]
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

            ExecuteCommand(strSql);

            // The replacement body widens the parameter from nvarchar(12) to nvarchar(50), but
            // @Time2 and the SUBSTRING calls still keep at most 12 characters after the first
            // colon. Example: '02:30:36' gives hour 2 and @Time2 '30:36', so minutes 30 and
            // seconds 36 return 2 + 0.5 + 0.01 = 2.51. With '02:30' there is no second colon, so
            // the rest is read as minutes and the result is 2.5. A text with no colon at all gives
            // SUBSTRING a length of -1 and raises an error.
            strSql = @"ALTER FUNCTION [dbo].[TimeToDec]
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

            ExecuteCommand(strSql);
        }
        #endregion

        #region CenterBaseDastmozd
        private void CenterBaseDastmozd()
        {
            string strSql = @"CREATE TABLE [dbo].[CenterBaseDastmozd](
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

            ExecuteCommand(strSql);

            // NEWID fills the GUID primary key when an insert leaves it out, while
            // CenterBaseDastmozdId separately numbers rows through IDENTITY.
            strSql = @"ALTER TABLE [dbo].[CenterBaseDastmozd] ADD  CONSTRAINT [DF_CenterBaseDastmozd_DirectPeymentId]  DEFAULT (newid()) FOR [GCenterBaseDastmozdId]";

            ExecuteCommand(strSql);
        }
        #endregion

        #region CalculatecostCenterByMatrix
        private void CalculatecostCenterByMatrix()
        {
            // The procedure counts only postings whose GAccId is listed here, so an empty table
            // makes every TotalPrice 0.
            string strSql = @"CREATE TABLE [dbo].[tmp_AccMatrix](
	                            [tmp_AccId] [bigint] IDENTITY(1,1) NOT NULL,
	                            [GAccId] [uniqueidentifier] NULL,
                             CONSTRAINT [PK_AccMatrix] PRIMARY KEY CLUSTERED
                            (
	                            [tmp_AccId] ASC
                            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                            ) ON [PRIMARY]";

            ExecuteCommand(strSql);

            // This stub only makes the procedure exist, so that the ALTER that follows can set the
            // real body.
            strSql = @"CREATE PROCEDURE [dbo].[usp_CalculateCostCenterByMatrix]
                        (
	                        @FinancialYear int,
	                        @FromDate nvarchar(10),
	                        @ToDate nvarchar(10)
                        )
                        AS
                        BEGIN
                            SELECT TOP 1 * FROM tblSanad
                        END";

            ExecuteCommand(strSql);

            // The result has one row and one column per center of CenterBaseTypeCode 2. A row
            // holds the source center's summed cost, and each cell holds the percent it shares to
            // the center named by that column. Cells with no sharing detail stay 0 through the
            // column default.
            strSql = @"ALTER PROCEDURE [dbo].[usp_CalculateCostCenterByMatrix]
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
		                        SET @tmpText = 'ALTER TABLE tmpMatrix ADD ' + QUOTENAME('c' + @cbCode) + ' decimal(18, 8) NOT NULL CONSTRAINT ' + QUOTENAME('DF_tmpMatrix_C' + @cbCode) + ' DEFAULT 0'
		                        EXEC(@tmpText)
		                        FETCH NEXT FROM tmpCenter INTO @cbCode
	                        END
	                        CLOSE tmpCenter
	                        DEALLOCATE tmpCenter
	                        SELECT cb.cbCode, ISNULL(Sanad.SumCost, 0) AS SumCost INTO #Sanad
	                                        FROM   tblCenterBase cb OUTER APPLY
				                                        (SELECT SUM(Debit - Credit) AS SumCost
				                                         FROM dbo.tblSanadrad AS Srad INNER JOIN
					                                        dbo.tblSanad AS Snd ON Srad.GSanadID = Snd.GSanadID
				                                         WHERE SanadDate BETWEEN @FromDate AND @ToDate AND FinancialYear = @FinancialYear AND
					                                        (Srad.GSubDetailID = cb.GSubDetailID OR cb.GSubDetailID = Srad.GSubDetailID5 OR cb.GSubDetailID = Srad.GSubDetailID6)
					                                        AND Srad.GAccID IN (SELECT GAccID FROM tmp_AccMatrix)) AS Sanad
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
			                        SET @tmpUpText = 'UPDATE TMPMATRIX SET ' + QUOTENAME('c' + @dtlCode) + ' = @pPrcnt WHERE cbCode = @pCbCode'
			                        EXEC sp_executesql @tmpUpText, N'@pPrcnt decimal(18, 8), @pCbCode nvarchar(10)', @prcnt, @cbCode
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

            ExecuteCommand(strSql);
        }
        #endregion
    }
}
