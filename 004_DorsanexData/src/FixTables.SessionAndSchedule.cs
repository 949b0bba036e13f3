/*
 * Upgrades the Session schema and installs the SQL Server objects that build one person's weekly
 * timetable. Alter_Session sends a fixed sequence of T-SQL batches through ExecuteCommand. It adds
 * SessionPDate and SessionPRegister to Session, republishes View_Session and usp_SessionInsert
 * with those columns, then creates and redefines usp_Schedule and two scalar functions converting
 * between Gregorian and Shamsi (solar Hijri) dates. usp_Schedule relies on both functions when it
 * runs: DateMDToSHD labels the day columns and bounds the week, and DateSHDTOMD turns each stored
 * SessionPDate into a Gregorian date for its weekday. Batch order matters, since each ALTER needs
 * an object an earlier batch created.
 */
using Dorsanex.Core;
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs every batch once, in order, with no branching or existence checks. SQL Server
        /// rejects each CREATE or ADD against a database that already has that object or column,
        /// and each ALTER against one that lacks it. The method therefore expects a database in the
        /// exact state just before this upgrade.
        /// </summary>
        private void Alter_Session()
        {
            // Both new columns are nullable nchar(10), so existing Session rows receive NULL and
            // inserts that omit them still succeed. This must run before the view and procedure
            // below, because both name these columns and SQL Server checks a view's columns when
            // the view is altered. usp_Schedule later compares SessionPDate as text against
            // year-first, zero-padded Shamsi dates, so stored values need that same layout for
            // week range checks to match.
            string tmpString =
                @"ALTER TABLE [dbo].[Session] ADD
	                    [SessionPDate] [nchar](10) NULL,
	                    [SessionPRegister] [nchar](10) NULL";
            // Each statement goes in its own call because CREATE or ALTER of a VIEW, PROCEDURE or
            // FUNCTION must be the only statement in its T-SQL batch. Joining these strings into
            // one command would be rejected.
            ExecuteCommand(tmpString);

            // The INNER JOIN drops any Session whose GSessionTypeID has no SessionType row, so
            // such sessions never appear in the view even though they remain in the table. The two
            // new columns are appended after SessionName, so readers that take the view's columns
            // by position still see the earlier ones in place.
            tmpString = @"ALTER VIEW [dbo].[View_Session]
AS
SELECT        dbo.Session.SessionID, dbo.Session.SessionNo, dbo.Session.SessionDescription, dbo.Session.StartTime, dbo.Session.EndTime, dbo.Session.GSessionID, dbo.Session.GCompanyID,
                         dbo.Session.GSessionTypeID, dbo.SessionType.SessionName, dbo.Session.SessionPDate, dbo.Session.SessionPRegister
FROM            dbo.Session INNER JOIN
                         dbo.SessionType ON dbo.Session.GSessionTypeID = dbo.SessionType.GSessionTypeID";
            // ALTER VIEW keeps the view's existing permissions and object identity, which dropping
            // and recreating it would not.
            ExecuteCommand(tmpString);


            // Generates the GSessionID key itself with NEWID() instead of taking it as a
            // parameter. It inserts the row and returns the new key as a one-row, one-column
            // result named GSessionID. SET NOCOUNT ON suppresses the INSERT's row-count message,
            // so the final SELECT is the only result sent back. StartTime and EndTime are
            // nchar(10) text here, but usp_Schedule casts them to int. Callers must therefore
            // store whole hour numbers such as 8 or 14 for a session to appear on the timetable.
            tmpString = @"ALTER PROCEDURE [dbo].[usp_SessionInsert] (
	                @GSessionTypeID uniqueidentifier,
	                @SessionNo int,
	                @SessionPDate nchar(10),
	                @SessionPRegister nchar(10),
	                @SessionDescription nvarchar(50),
	                @StartTime nchar(10),
	                @EndTime nchar(10)
                )
                AS
                SET NOCOUNT ON
                Declare @GSessionID uniqueidentifier
                Set @GSessionID = NEWID()
                INSERT INTO [Session] (
	                [GSessionID],
	                [GSessionTypeID],
	                [SessionNo],
	                [SessionPDate],
	                [SessionPRegister],
	                [SessionDescription],
	                [StartTime],
	                [EndTime]
                ) VALUES (
	                @GSessionID,
	                @GSessionTypeID,
	                @SessionNo,
	                @SessionPDate,
	                @SessionPRegister,
	                @SessionDescription,
	                @StartTime,
	                @EndTime
                )
                SELECT @GSessionID AS GSessionID ";
            // ALTER PROCEDURE fails unless usp_SessionInsert already exists, so the database must
            // have it before this step runs.
            ExecuteCommand(tmpString);


            // Builds a timetable grid for one person and one week. #tmp gets 17 rows, ID 0 to 16,
            // and row ID holds the hour band ID+6 to ID+7; ID 3 gives 9 and 10 joined by a fixed
            // word. Row 0 is then rewritten as the header. Each day column gets a day label plus
            // 'MM/DD', cut from DateMDToSHD's 'DD/MM/YYYY' as characters 4-6 then 1-2. Dates come
            // from DATEADD(wk, DATEDIFF(wk,0,GETDATE()), n) with n from -2 to 4. Datetime day 0 is
            // a Monday, so offset -2 is a Saturday and the seven offsets are consecutive days.
            // @Week shifts them seven days per unit.
            tmpString = @"CREATE PROCEDURE [dbo].[usp_Schedule]
                (
	                @GPersonID uniqueidentifier,
	                @Week int
                )
                AS
                BEGIN
	                CREATE TABLE #tmp ( Saturday NVARCHAR(200),
		                Sunday NVARCHAR(200),
		                Monday NVARCHAR(200),
		                Tuesday NVARCHAR(200),
		                Wednesday NVARCHAR(200),
		                Thursday NVARCHAR(200),
		                Friday NVARCHAR(200),
		                ID INT,
		                TimeOfDay NVARCHAR(50)
                  )
	                declare @i int = 0
	                while (@i < 17)
		                Begin
			                insert into #tmp values('','','','','','','',@i, Cast(6 + @i AS nvarchar(20)) + N'تا ' + Cast(7 + @i AS nvarchar(20)))
		                Set @i = @i + 1
	                End
	                declare @Saturday nvarchar(100) = dbo.DateMDToSHD(DATEADD(wk, DATEDIFF(wk,0,GETDATE()), -2+ (7*@Week))),
	                @Sunday nvarchar(100) =  dbo.DateMDToSHD(DATEADD(wk, DATEDIFF(wk,0,GETDATE()), -1+ (7*@Week))),
	                @Monday nvarchar(100) = dbo.DateMDToSHD(DATEADD(wk, DATEDIFF(wk,0,GETDATE()), 0+ (7*@Week))),
	                @Tuesday nvarchar(100)= dbo.DateMDToSHD(DATEADD(wk, DATEDIFF(wk,0,GETDATE()), 1+ (7*@Week))),
	                @Wednesday nvarchar(100)= dbo.DateMDToSHD(DATEADD(wk, DATEDIFF(wk,0,GETDATE()), 2+ (7*@Week))),
	                @Thursday nvarchar(100)= dbo.DateMDToSHD(DATEADD(wk, DATEDIFF(wk,0,GETDATE()), 3+ (7*@Week))),
	                @Friday nvarchar(100) = dbo.DateMDToSHD(DATEADD(wk, DATEDIFF(wk,0,GETDATE()), 4+ (7*@Week)))
	                Update #tmp set
	                Saturday =N'شنبه - '  + SUBSTRING(@Saturday , 4 ,3 ) + SUBSTRING(@Saturday , 1 ,2 ) ,
	                Sunday = N'یک شنبه - '  + SUBSTRING(@Sunday , 4 ,3 ) + SUBSTRING(@Sunday , 1 ,2 ) ,
	                Monday =N'دو شنبه - '  + SUBSTRING(@Monday , 4 ,3) + SUBSTRING(@Monday , 1 ,2 ) ,
	                Tuesday =N'سه شنبه - ' + SUBSTRING(@Tuesday , 4 ,3 ) + SUBSTRING(@Tuesday , 1 ,2 ) ,
	                Wednesday =N'چهار شنبه - ' + SUBSTRING(@Wednesday , 4 ,3 ) + SUBSTRING(@Wednesday , 1 ,2 ) ,
	                Thursday =N'پنج شنبه - ' + SUBSTRING(@Thursday , 4 ,3 ) + SUBSTRING(@Thursday , 1 ,2 ) ,
	                Friday =N'جمعه - ' + SUBSTRING(@Friday , 4 ,3 ) + SUBSTRING(@Friday , 1 ,2 ) ,
	                TimeOfDay = N' ساعت '
	                WHERE ID = 0
	                declare @StartWeek nchar(10) = dbo.DateMDToSHD(DATEADD(wk, DATEDIFF(wk,0,GETDATE()), -2+ (7*@Week)))
	                declare @EndWeek nchar(10) =  dbo.DateMDToSHD(DATEADD(wk, DATEDIFF(wk,0,GETDATE()), 4+(7*@Week)))
	                set @StartWeek = SUBSTRING(@StartWeek , 7 ,4 ) + SUBSTRING(@StartWeek , 3 ,4 ) + SUBSTRING(@StartWeek , 1 ,2 )
	                set @EndWeek = SUBSTRING(@EndWeek , 7 ,4 ) + SUBSTRING(@EndWeek , 3 ,4 ) + SUBSTRING(@EndWeek , 1 ,2 )
	                select  SessionPDate ,DATEPART(dw,dbo.DateSHDTOMD(SessionPDate)) AS SessionDayWeek, SessionDescription , StartTime , EndTime
	                INTO #tmpDate
	                from [Session] inner join
		                [SessionToPersons] on [SessionToPersons].[GSessionID] = [Session].GSessionID inner join [Persons]
	                on [Persons].GPersonID = [SessionToPersons].GPersonID
	                WHERE SessionPDate between @StartWeek and @EndWeek and [Persons].GPersonID = @GPersonID
	                Update #tmp set Saturday = #tmpDate.SessionDescription
	                from #tmpDate
	                where ID+6 between cast(#tmpDate.StartTime AS int) and cast(#tmpDate.EndTime AS int) - 1
		                and #tmpDate.SessionDayWeek = 7
	                Update #tmp set Sunday = #tmpDate.SessionDescription
	                from #tmpDate
	                where ID+6 between cast(#tmpDate.StartTime AS int) and cast(#tmpDate.EndTime AS int) - 1
		                and #tmpDate.SessionDayWeek = 1
	                Update #tmp set Monday = #tmpDate.SessionDescription
	                from #tmpDate
	                where ID+6 between cast(#tmpDate.StartTime AS int) and cast(#tmpDate.EndTime AS int) - 1
		                and #tmpDate.SessionDayWeek = 2
	                Update #tmp set Tuesday = #tmpDate.SessionDescription
	                from #tmpDate
	                where ID+6 between cast(#tmpDate.StartTime AS int) and cast(#tmpDate.EndTime AS int) - 1
		                and #tmpDate.SessionDayWeek = 3
	                Update #tmp set Wednesday = #tmpDate.SessionDescription
	                from #tmpDate
	                where ID+6 between cast(#tmpDate.StartTime AS int) and cast(#tmpDate.EndTime AS int) - 1
		                and #tmpDate.SessionDayWeek = 4
	                Update #tmp set Thursday = #tmpDate.SessionDescription
	                from #tmpDate
	                where ID+6 between cast(#tmpDate.StartTime AS int) and cast(#tmpDate.EndTime AS int) - 1
		                and #tmpDate.SessionDayWeek = 5
	                Update #tmp set Friday = #tmpDate.SessionDescription
	                from #tmpDate
	                where ID+6 between cast(#tmpDate.StartTime AS int) and cast(#tmpDate.EndTime AS int) - 1
		                and #tmpDate.SessionDayWeek = 6
	                Select * From #tmp
	                Drop Table #tmp
	                Drop Table #tmpDate
                END ";
            // In this definition a session fills every row whose hour ID+6 lies from StartTime
            // through EndTime-1, so StartTime 8 and EndTime 10 fill rows 2 and 3. Both times must
            // be whole numbers, because CAST to int raises an error on other text and fails the
            // whole call. Creating the procedure here lets the ALTER PROCEDURE below succeed, and
            // that later body is the one left in place.
            ExecuteCommand(tmpString);


            // Replaces usp_Schedule with 18 rows, ID 0 to 17, where row ID now means hour ID+5.
            // Rows 1 to 17 cover bands 6-7 through 22-23, and row 0 stays the header. The week
            // comes from today's weekday: DATEPART(dw) gives 1 for Sunday through 7 for Saturday
            // under the default DATEFIRST 7. @daytoMin = -dw steps back to the previous Saturday
            // and @daytoAdd = 6 - dw steps forward to Friday. On a Wednesday, dw is 4, giving -4
            // and +2, and @Week = 1 makes them 3 and 9. Saturday is special-cased to 0 and 6 so
            // today opens the week.
            tmpString = @"ALTER PROCEDURE [dbo].[usp_Schedule]
                (
	                @GPersonID uniqueidentifier,
	                @Week int
                )
                AS
                BEGIN
	                CREATE TABLE #tmp ( Saturday NVARCHAR(200),
		                Sunday NVARCHAR(200),
		                Monday NVARCHAR(200),
		                Tuesday NVARCHAR(200),
		                Wednesday NVARCHAR(200),
		                Thursday NVARCHAR(200),
		                Friday NVARCHAR(200),
		                ID INT,
		                TimeOfDay NVARCHAR(50)
                  )
	                declare @i int = 0
	                while (@i < 18)
		                Begin
			                insert into #tmp values('','','','','','','',@i, Cast(5 + @i AS nvarchar(20)) + N'تا ' + Cast(6 + @i AS nvarchar(20)))
		                Set @i = @i + 1
	                End
					Declare @dayOfWeek int = DatePart(dw, GetDate())
					Declare @daytoAdd int = 0
					Declare @daytoMin int = 0
					Set @daytoAdd = 6 - @dayOfWeek
					Set @daytoMin = -1 * @dayOfWeek
					if (@dayOfWeek = 7)
					Begin
						Set @daytoAdd = 6
						Set @daytoMin = 0
					End
					Set @daytoAdd = @daytoAdd + (@week * 7)
					Set @daytoMin = @daytoMin + (@week * 7)
	                declare @Saturday nvarchar(100) = dbo.DateMDToSHD(DateAdd(d, @daytoMin ,GetDate())),
	                @Sunday nvarchar(100) =  dbo.DateMDToSHD(DateAdd(d, @daytoMin + 1,GetDate())),
	                @Monday nvarchar(100) = dbo.DateMDToSHD(DateAdd(d, @daytoMin + 2,GetDate())),
	                @Tuesday nvarchar(100)= dbo.DateMDToSHD(DateAdd(d, @daytoMin + 3,GetDate())),
	                @Wednesday nvarchar(100)= dbo.DateMDToSHD(DateAdd(d, @daytoMin + 4,GetDate())),
	                @Thursday nvarchar(100)= dbo.DateMDToSHD(DateAdd(d, @daytoMin + 5,GetDate())),
	                @Friday nvarchar(100) = dbo.DateMDToSHD(DateAdd(d, @daytoMin + 6,GetDate()))
	                Update #tmp set
	                Saturday =N'شنبه - '  + SUBSTRING(@Saturday , 4 ,3 ) + SUBSTRING(@Saturday , 1 ,2 ) ,
	                Sunday = N'یک شنبه - '  + SUBSTRING(@Sunday , 4 ,3 ) + SUBSTRING(@Sunday , 1 ,2 ) ,
	                Monday =N'دو شنبه - '  + SUBSTRING(@Monday , 4 ,3) + SUBSTRING(@Monday , 1 ,2 ) ,
	                Tuesday =N'سه شنبه - ' + SUBSTRING(@Tuesday , 4 ,3 ) + SUBSTRING(@Tuesday , 1 ,2 ) ,
	                Wednesday =N'چهار شنبه - ' + SUBSTRING(@Wednesday , 4 ,3 ) + SUBSTRING(@Wednesday , 1 ,2 ) ,
	                Thursday =N'پنج شنبه - ' + SUBSTRING(@Thursday , 4 ,3 ) + SUBSTRING(@Thursday , 1 ,2 ) ,
	                Friday =N'جمعه - ' + SUBSTRING(@Friday , 4 ,3 ) + SUBSTRING(@Friday , 1 ,2 ) ,
	                TimeOfDay = N' ساعت '
	                WHERE ID = 0
	                --declare @StartWeek nchar(10) = dbo.DateMDToSHD(DATEADD(wk, DATEDIFF(wk,0,GETDATE()), -2+ (7*@Week)))
	                --declare @EndWeek nchar(10) =  dbo.DateMDToSHD(DATEADD(wk, DATEDIFF(wk,0,GETDATE()), 4+(7*@Week)))
					declare @StartWeek nchar(10) = dbo.DateMDToSHD(DateAdd(d, @daytoMin ,GetDate()))
					declare @EndWeek nchar(10) =  dbo.DateMDToSHD(DATEADD(d, @daytoAdd, GetDate()))
	                set @StartWeek = SUBSTRING(@StartWeek , 7 ,4 ) + SUBSTRING(@StartWeek , 3 ,4 ) + SUBSTRING(@StartWeek , 1 ,2 )
	                set @EndWeek = SUBSTRING(@EndWeek , 7 ,4 ) + SUBSTRING(@EndWeek , 3 ,4 ) + SUBSTRING(@EndWeek , 1 ,2 )
	                select  SessionPDate ,DATEPART(dw,dbo.DateSHDTOMD(SessionPDate)) AS SessionDayWeek, SessionDescription , StartTime , EndTime
	                INTO #tmpDate
	                from [Session] inner join
		                [SessionToPersons] on [SessionToPersons].[GSessionID] = [Session].GSessionID inner join [Persons]
	                on [Persons].GPersonID = [SessionToPersons].GPersonID
	                WHERE SessionPDate between @StartWeek and @EndWeek and [Persons].GPersonID = @GPersonID
	                Update #tmp set Saturday = #tmpDate.SessionDescription
	                from #tmpDate
	                where ID > 0 and ID+5 between cast(#tmpDate.StartTime AS int) and cast(#tmpDate.EndTime AS int) - 1
		                and #tmpDate.SessionDayWeek = 7
	                Update #tmp set Sunday = #tmpDate.SessionDescription
	                from #tmpDate
	                where ID > 0 and ID+5 between cast(#tmpDate.StartTime AS int) and cast(#tmpDate.EndTime AS int) - 1
		                and #tmpDate.SessionDayWeek = 1
	                Update #tmp set Monday = #tmpDate.SessionDescription
	                from #tmpDate
	                where ID > 0 and ID+5 between cast(#tmpDate.StartTime AS int) and cast(#tmpDate.EndTime AS int) - 1
		                and #tmpDate.SessionDayWeek = 2
	                Update #tmp set Tuesday = #tmpDate.SessionDescription
	                from #tmpDate
	                where ID > 0 and ID+5 between cast(#tmpDate.StartTime AS int) and cast(#tmpDate.EndTime AS int) - 1
		                and #tmpDate.SessionDayWeek = 3
	                Update #tmp set Wednesday = #tmpDate.SessionDescription
	                from #tmpDate
	                where ID > 0 and ID+5 between cast(#tmpDate.StartTime AS int) and cast(#tmpDate.EndTime AS int) - 1
		                and #tmpDate.SessionDayWeek = 4
	                Update #tmp set Thursday = #tmpDate.SessionDescription
	                from #tmpDate
	                where ID > 0 and ID+5 between cast(#tmpDate.StartTime AS int) and cast(#tmpDate.EndTime AS int) - 1
		                and #tmpDate.SessionDayWeek = 5
	                Update #tmp set Friday = #tmpDate.SessionDescription
	                from #tmpDate
	                where ID > 0 and ID+5 between cast(#tmpDate.StartTime AS int) and cast(#tmpDate.EndTime AS int) - 1
		                and #tmpDate.SessionDayWeek = 6
	                Select * From #tmp
	                Drop Table #tmp
	                Drop Table #tmpDate
                END ";
            // @StartWeek and @EndWeek are rebuilt from 'DD/MM/YYYY' into 'YYYY/MM/DD': characters
            // 7-10, then 3-6 ('/MM/'), then 1-2. The BETWEEN on SessionPDate is therefore a text
            // comparison and orders correctly only for the same zero-padded, slash-separated,
            // year-first form. The per-day UPDATEs map SessionDayWeek 7 to Saturday and 1 to 6 to
            // Sunday through Friday, which holds only under DATEFIRST 7. The ID > 0 test keeps
            // session text out of the header row. When two sessions cover one slot on the same
            // day, UPDATE...FROM writes one of them in no defined order.
            ExecuteCommand(tmpString);


            // Creates DateMDToSHD, which turns a datetime into a Shamsi 'DD/MM/YYYY' string. It
            // formats the input as 'Y/M/D', splits that back into numbers, and counts days from
            // the start of Gregorian year 1. The count adds whole prior years, with leap years by
            // the 4/100/400 rule. For year 2000 that is 484 leap and 1515 common years, 730119
            // days. It then adds days before the month, counting February as 28 plus one after
            // February in a leap year, and finally the day itself. Subtracting the offset gives a
            // Shamsi day number.
            tmpString = @"Create Function [dbo].[DateMDToSHD](
                        @Date	datetime
                        )
                        Returns nVarChar(20)
                        AS Begin
                        Declare @SHD	nChar(10)
                        Select	@SHD	= (cast(year(@Date) AS varchar) + '/' +  cast(month(@Date) AS varchar) + '/' +   cast(day(@Date) AS varchar))
                        Declare	@Year 		int,
	                        @Mon 		int,
	                        @Day 		int,
	                        @MiladiDay 	int,
	                        @M_SH_DayDiff 	int,
	                        @Div400 	int,
	                        @Div100 	int,
	                        @Div4 		int,
	                        @KabCount 	int,
	                        @NormalCount 	int,
	                        @YearDayCount 	int,
	                        @MonDayCount 	int,
	                        @IsLeap 	int,
	                        @Value 		int,
	                        @Div33 		int,
	                        @Mod33 		int,
	                        @Mod4 		int,
	                        @Div1 		int,
	                        @Mod1 		int,
	                        @FinallYear	varchar(4),
	                        @FinallMon	varchar(2),
	                        @FinallDay	varchar(2)
                        Select	@M_SH_DayDiff 	= 226894, -- Days difference between SHamsi and Milladi Calender
	                        @SHD		= Replace(@SHD , '-' , '/'),
	                        @Year		= Cast( SubString(@SHD , 1 , CharIndex ('/' ,@SHD)-1) AS Int),
	                        @SHD		= SubString(@SHD , CharIndex ('/' , @SHD) + 1, Len(@SHD) ),
	                        @Mon		= Cast(SubString(@SHD , 1 , CharIndex ('/' , @SHD) - 1) AS Int),
	                        @SHD		= SubString(@SHD, CharIndex ( '/' , @SHD) + 1, Len(@SHD)),
	                        @Day 		= Cast(@SHD AS Int),
	                        @Div400		= (@Year - 1) /400,
	                        @Div100		= (@Year - 1) /100,
	                        @Div4		= (@Year - 1) / 4,
	                        @KabCount	= @Div4 - @Div100 + @Div400,
	                        @NormalCount	= @Year - @KabCount - 1,
	                        @YearDayCount	= @KabCount * 366 + @NormalCount * 365,
	                        @IsLeap		= Case
				                        When (@Year % 4 = 0) And ((@Year % 100 <> 0) Or (@Year % 400 = 0))	Then	1
				                        Else									0
			                          End,
	                        @MonDayCount 	= Case
				                        When @Mon = 1 	Then 0
				                        When @Mon = 2 	Then 31
				                        When @Mon = 3 	Then 28 + 31
				                        When @Mon = 4 	Then 28 + 2 * 31
				                        When @Mon = 5 	Then 28 + 2 * 31 + 30
				                        When @Mon = 6 	Then 28 + 3 * 31 + 30
				                        When @Mon = 7 	Then 28 + 3 * 31 + 2 * 30
				                        When @Mon = 8 	Then 28 + 4 * 31 + 2 * 30
				                        When @Mon = 9 	Then 28 + 5 * 31 + 2 * 30
				                        When @Mon = 10 	Then 28 + 5 * 31 + 3 * 30
				                        When @Mon = 11 	Then 28 + 6 * 31 + 3 * 30
				                        When @Mon = 12 	Then 28 + 6 * 31 + 4 * 30
			                          End,
	                        @MonDayCount	= Case
				                        When @IsLeap = 1 And @Mon > 2	Then 	@MonDayCount + 1
				                        Else					@MonDayCount
			                          End,
	                        @MiladiDay	= @YearDayCount + @MonDayCount + @Day,
	                        @Value 		= @MiladiDay - @M_SH_DayDiff,
	                        @Div33		= (@Value - 1) / (8 * 366 + 25 * 365),
	                        @Mod33		= (@Value - 1) % (8 * 366 + 25 * 365)
                        If @Mod33 < 5 * 1461 + 365
	                        Select	@Div4	= @Mod33 / 1461,
		                        @Mod4	= @Mod33 % 1461,
		                        @Div1	= 0
                        Else
	                        Select 	@Div4	= (@Mod33 - 5 * 1461 - 365) / 1461  + 5,
		                        @Mod4	= (@Mod33 - 5 * 1461 - 365) % 1461,
		                        @Div1	= 1
                        If @Mod4 >= 366
	                        Select 	@Div1	= @Div1 +(@Mod4 - 366)/365 + 1,
		                        @Mod1	= (@Mod4 - 366) % 365
                        Else
	                        Select 	@Mod1	= @Mod4
                        If @Mod1<(6*31)
	                        Select	@Mon	= @Mod1 / 31 + 1,
		                        @Day	= (@Mod1 % 31) + 1
                        Else
	                        Select 	@Mon	= (@Mod1 -6 * 31) / 30 + 6 + 1,
		                        @Day	= (@Mod1 -6 * 31) % 30 + 1
                        Select	@Year		= @Div33 * 33 + @Div4 * 4 + @Div1 + 1,
	                        @FinallYear	= Cast(@Year AS varchar(4)),
	                        @FinallMon 	= Replicate('0' , 2 - Len(@Mon)) + Cast(@Mon AS varchar),
	                        @FinallDay 	= Replicate('0' , 2 - Len(@Day)) + Cast(@Day AS varchar)
                        Declare @WordMon	  nVarChar(50)
                        Select @WordMon = Case
	                              When    @FinallMon = '01'	    then    N'01'
	                              When    @FinallMon = '02'	    then    N'02'
	                              When    @FinallMon = '03'	    then    N'03'
	                              When    @FinallMon = '04'	    then    N'04'
	                              When    @FinallMon = '05'	    then    N'05'
	                              When    @FinallMon = '06'	    then    N'06'
	                              When    @FinallMon = '07'	    then    N'07'
	                              When    @FinallMon = '08'	    then    N'08'
	                              When    @FinallMon = '09'	    then    N'09'
	                              When    @FinallMon = '10'	    then    N'10'
	                              When    @FinallMon = '11'	    then    N'11'
	                              When    @FinallMon = '12'	    then    N'12'
	                          End
                        --Return  (@FinallYear +'/'+ @FinallMon +'/'+ @FinallDay)
                        Return  (@FinallDay +'/'+ @WordMon +'/'+ @FinallYear)
                        End";
            // That day number is split by the Shamsi 33-year cycle of 12053 days (8 leap, 25
            // common years). A cycle's first 7670 days, five 1461-day groups plus 365, are cut
            // into four-year groups. Later days count one extra year and regroup from there.
            // Inside a group the first year has 366 days and the rest have 365. The leftover
            // zero-based day-of-year picks the month. Below 186 it falls in six 31-day months, so
            // 40 gives month 2 day 10. Otherwise it falls in 30-day months from month 7, so 200
            // gives month 7 day 15.
            ExecuteCommand(tmpString);

            // Redefines DateMDToSHD, which needs the CREATE above to have made the function first.
            // Month and day are padded to two digits with Replicate('0', 2 - Len(...)), so month 7
            // day 5 in year YYYY yields '05/07/YYYY'. That is the layout usp_Schedule slices at
            // fixed SUBSTRING positions. Those positions assume a four-digit year, which keeps the
            // result at ten characters.
            tmpString = @"Alter Function [dbo].[DateMDToSHD](
                        @Date	datetime
                        )
                        Returns nVarChar(20)
                        AS Begin
                        Declare @SHD	nChar(10)
                        Select	@SHD	= (cast(year(@Date) AS varchar) + '/' +  cast(month(@Date) AS varchar) + '/' +   cast(day(@Date) AS varchar))
                        Declare	@Year 		int,
	                        @Mon 		int,
	                        @Day 		int,
	                        @MiladiDay 	int,
	                        @M_SH_DayDiff 	int,
	                        @Div400 	int,
	                        @Div100 	int,
	                        @Div4 		int,
	                        @KabCount 	int,
	                        @NormalCount 	int,
	                        @YearDayCount 	int,
	                        @MonDayCount 	int,
	                        @IsLeap 	int,
	                        @Value 		int,
	                        @Div33 		int,
	                        @Mod33 		int,
	                        @Mod4 		int,
	                        @Div1 		int,
	                        @Mod1 		int,
	                        @FinallYear	varchar(4),
	                        @FinallMon	varchar(2),
	                        @FinallDay	varchar(2)
                        Select	@M_SH_DayDiff 	= 226894, -- Days difference between SHamsi and Milladi Calender
	                        @SHD		= Replace(@SHD , '-' , '/'),
	                        @Year		= Cast( SubString(@SHD , 1 , CharIndex ('/' ,@SHD)-1) AS Int),
	                        @SHD		= SubString(@SHD , CharIndex ('/' , @SHD) + 1, Len(@SHD) ),
	                        @Mon		= Cast(SubString(@SHD , 1 , CharIndex ('/' , @SHD) - 1) AS Int),
	                        @SHD		= SubString(@SHD, CharIndex ( '/' , @SHD) + 1, Len(@SHD)),
	                        @Day 		= Cast(@SHD AS Int),
	                        @Div400		= (@Year - 1) /400,
	                        @Div100		= (@Year - 1) /100,
	                        @Div4		= (@Year - 1) / 4,
	                        @KabCount	= @Div4 - @Div100 + @Div400,
	                        @NormalCount	= @Year - @KabCount - 1,
	                        @YearDayCount	= @KabCount * 366 + @NormalCount * 365,
	                        @IsLeap		= Case
				                        When (@Year % 4 = 0) And ((@Year % 100 <> 0) Or (@Year % 400 = 0))	Then	1
				                        Else									0
			                          End,
	                        @MonDayCount 	= Case
				                        When @Mon = 1 	Then 0
				                        When @Mon = 2 	Then 31
				                        When @Mon = 3 	Then 28 + 31
				                        When @Mon = 4 	Then 28 + 2 * 31
				                        When @Mon = 5 	Then 28 + 2 * 31 + 30
				                        When @Mon = 6 	Then 28 + 3 * 31 + 30
				                        When @Mon = 7 	Then 28 + 3 * 31 + 2 * 30
				                        When @Mon = 8 	Then 28 + 4 * 31 + 2 * 30
				                        When @Mon = 9 	Then 28 + 5 * 31 + 2 * 30
				                        When @Mon = 10 	Then 28 + 5 * 31 + 3 * 30
				                        When @Mon = 11 	Then 28 + 6 * 31 + 3 * 30
				                        When @Mon = 12 	Then 28 + 6 * 31 + 4 * 30
			                          End,
	                        @MonDayCount	= Case
				                        When @IsLeap = 1 And @Mon > 2	Then 	@MonDayCount + 1
				                        Else					@MonDayCount
			                          End,
	                        @MiladiDay	= @YearDayCount + @MonDayCount + @Day,
	                        @Value 		= @MiladiDay - @M_SH_DayDiff,
	                        @Div33		= (@Value - 1) / (8 * 366 + 25 * 365),
	                        @Mod33		= (@Value - 1) % (8 * 366 + 25 * 365)
                        If @Mod33 < 5 * 1461 + 365
	                        Select	@Div4	= @Mod33 / 1461,
		                        @Mod4	= @Mod33 % 1461,
		                        @Div1	= 0
                        Else
	                        Select 	@Div4	= (@Mod33 - 5 * 1461 - 365) / 1461  + 5,
		                        @Mod4	= (@Mod33 - 5 * 1461 - 365) % 1461,
		                        @Div1	= 1
                        If @Mod4 >= 366
	                        Select 	@Div1	= @Div1 +(@Mod4 - 366)/365 + 1,
		                        @Mod1	= (@Mod4 - 366) % 365
                        Else
	                        Select 	@Mod1	= @Mod4
                        If @Mod1<(6*31)
	                        Select	@Mon	= @Mod1 / 31 + 1,
		                        @Day	= (@Mod1 % 31) + 1
                        Else
	                        Select 	@Mon	= (@Mod1 -6 * 31) / 30 + 6 + 1,
		                        @Day	= (@Mod1 -6 * 31) % 30 + 1
                        Select	@Year		= @Div33 * 33 + @Div4 * 4 + @Div1 + 1,
	                        @FinallYear	= Cast(@Year AS varchar(4)),
	                        @FinallMon 	= Replicate('0' , 2 - Len(@Mon)) + Cast(@Mon AS varchar),
	                        @FinallDay 	= Replicate('0' , 2 - Len(@Day)) + Cast(@Day AS varchar)
                        Declare @WordMon	  nVarChar(50)
                        Select @WordMon = Case
	                              When    @FinallMon = '01'	    then    N'01'
	                              When    @FinallMon = '02'	    then    N'02'
	                              When    @FinallMon = '03'	    then    N'03'
	                              When    @FinallMon = '04'	    then    N'04'
	                              When    @FinallMon = '05'	    then    N'05'
	                              When    @FinallMon = '06'	    then    N'06'
	                              When    @FinallMon = '07'	    then    N'07'
	                              When    @FinallMon = '08'	    then    N'08'
	                              When    @FinallMon = '09'	    then    N'09'
	                              When    @FinallMon = '10'	    then    N'10'
	                              When    @FinallMon = '11'	    then    N'11'
	                              When    @FinallMon = '12'	    then    N'12'
	                          End
                        --Return  (@FinallYear +'/'+ @FinallMon +'/'+ @FinallDay)
                        Return  (@FinallDay +'/'+ @WordMon +'/'+ @FinallYear)
                        End";
            // The computed month always stays between 1 and 12. The zero-based day-of-year is at
            // most 365, and (365 - 186) / 30 + 7 is 12, so the @WordMon CASE always finds a
            // matching branch.
            ExecuteCommand(tmpString);

            // Creates DateSHDTOMD, the reverse conversion. It takes a Shamsi 'Y/M/D' string,
            // turning dashes into slashes first, and returns a Gregorian 'YYYY/MM/DD'. The year's
            // position in its 33-year cycle fixes how many leap years come before it. Below 21
            // that is (Mod33+3)/4, so 5 gives 2. From 21 on it is (Mod33-18)/4 + 5, so 21 gives 5
            // and 25 gives 6. Prior days are then full 12053-day cycles, those leap and common
            // years, and the months before this one. Months 1-6 have 31 days and the rest 30, so
            // month 8 adds 216.
            tmpString = @"CREATE   Function [dbo].[DateSHDTOMD](@SHD varchar(10))
                        Returns varchar(10)
                        AS Begin
                        Declare	@Year 		Int,
	                        @Mon 		Int,
	                        @Day 		Int,
	                        @ShamsiDay 	Int,
	                        @M_SH_DayDiff	Int,
	                        @Div33 		Int,
	                        @Mod33 		Int,
	                        @KabCount 	Int,
	                        @NormalCount 	Int,
	                        @YearDayCount 	Int,
	                        @MonDayCount 	Int,
	                        @Div400 	Int,
	                        @Mod400 	Int,
	                        @Div100 	Int,
	                        @Mod100 	Int,
	                        @Div4 		Int,
	                        @Mod4 		Int,
	                        @Div1 		Int,
	                        @Mod1 		Int,
	                        @Value		Int,
	                        @Mon_Day 	Int,
	                        @FebDayCount 	Int
                        Select	@M_SH_DayDiff	= 226894, -- Days difference between SHamsi and Milladi Calender
	                        @SHD		= Replace(@SHD , '-' , '/'),
	                        @Year		= Cast( SubString( @SHD,1,CharIndex ('/' , @SHD) - 1) AS Int),
	                        @SHD		= SubString( @SHD , CharIndex ('/' , @SHD) + 1 , Len(@SHD)),
	                        @Mon		= Cast( SubString( @SHD,1,CharIndex ('/' ,@SHD) - 1) AS Int),
	                        @SHD		= SubString( @SHD , CharIndex ('/' ,@SHD) + 1,Len(@SHD)),
	                        @Day		= Cast(@SHD AS Int),
	                        @Div33		= (@Year - 1) / 33,
	                        @Mod33		= (@Year - 1) % 33,
	                        @KabCount	= Case
				                        When @Mod33<21	Then	(@Mod33 + 3) / 4
				                        Else			((@Mod33 + 3 - 21) / 4) + 5
			                          End,
	                        @NormalCount	= @Mod33 - @KabCount,
	                        @YearDayCount	= @Div33 * (33 * 365 + 8) + @KabCount * 366 + @NormalCount * 365,
	                        @MonDayCount	= Case
				                        When @Mon<7 Then	(@Mon-1)*31
				                        Else 			6 * 31 + (@Mon - 7) * 30
			                          End,
	                        @ShamsiDay	= @YearDayCount + @MonDayCount + @Day,
	                        @Value 		= @ShamsiDay + @M_SH_DayDiff,
	                        @Div400		= (@Value - 1) / (4 * (25 * 1461 - 1) + 1),
	                        @Mod400		= (@Value - 1) % (4 * (25 * 1461 - 1) + 1),
	                        @Div100		= @Mod400 / (25 * 1461 - 1),
	                        @Mod100		= @Mod400 % (25 * 1461 - 1),
	                        @Div4		= @Mod100 / 1461,
	                        @Mod4		= @Mod100 % 1461,
	                        @Div1		= Case
				                        When @Mod4 < 1095 Then	@Mod4/365
				                        Else 			3
			                          End,
	                        @Mod1		= Case
				                        When @Mod4 < 1095 Then 	@Mod4 % 365 + 1
				                        Else 			@Mod4-1095+1
			                          End,
	                        @Year		= @Div400 * 400 + @Div100 * 100 + @Div4 * 4 + @Div1 + 1,
	                        @FebDayCount	= Case
				                        When (@Year%4=0)and((@Year%100<>0)or(@Year%400=0))	Then	29
				                        Else								28
			                          End,
	                        @Mon_Day	= Case
		                                          When @Mod1 <= 31 				Then 1 * 100 + @Mod1
		                                          When @Mod1 <= 31 + @FebDayCount 		Then 2 * 100 + @Mod1 - 31
		                                          When @Mod1 <= 2 * 31 + @FebDayCount 		Then 3 * 100 + @Mod1 - 31 - @FebDayCount
		                                          When @Mod1 <= 2 * 31 + @FebDayCount + 30 	Then 4 * 100 + @Mod1 - 2 * 31 - @FebDayCount
		                                          When @Mod1 <= 3 * 31 + @FebDayCount + 30 	Then 5 * 100 + @Mod1 - 2 * 31 - @FebDayCount - 30
		                                          When @Mod1 <= 3 * 31 + @FebDayCount + 2 * 30 	Then 6 * 100 + @Mod1 - 3 * 31 - @FebDayCount - 30
		                                          When @Mod1 <= 4 * 31 + @FebDayCount + 2 * 30 	Then 7 * 100 + @Mod1 - 3 * 31 - @FebDayCount - 2 * 30
		                                          When @Mod1 <= 5 * 31 + @FebDayCount + 2 * 30 	Then 8 * 100 + @Mod1 - 4 * 31 - @FebDayCount - 2 * 30
		                                          When @Mod1 <= 5 * 31 + @FebDayCount + 3 * 30 	Then 9 * 100 + @Mod1 - 5 * 31 - @FebDayCount - 2 * 30
		                                          When @Mod1 <= 6 * 31 + @FebDayCount + 3 * 30 	Then 10 * 100 + @Mod1 - 5 * 31 - @FebDayCount - 3 * 30
		                                          When @Mod1 <= 6 * 31 + @FebDayCount + 4 * 30 	Then 11 * 100 + @Mod1 - 6 * 31 - @FebDayCount - 3 * 30
		                                          When @Mod1 <= 7 * 31 + @FebDayCount + 4 * 30 	Then 12 * 100 + @Mod1 - 6 * 31 - @FebDayCount - 4 * 30
	                                            End,
	                        @Mon		= @Mon_Day / 100,
	                        @Day		= @Mon_Day % 100
                        Return 	(
	                        Cast(@Year AS Varchar(4)) + '/' +
	                        Replicate('0' , 2 - Len(@Mon)) + Cast(@Mon AS  Varchar(2)) + '/' +
	                        Replicate('0' , 2 - Len(@Day)) + Cast(@Day AS  Varchar(2))
	                        )
                        End ";
            // Adding the offset back gives a day count from the start of Gregorian year 1. That
            // count is broken down by the 146097-day 400-year cycle, then 36524-day centuries,
            // then 1461-day four-year groups. Within a group the first three years take 365 days
            // each. @Mod4 can reach 1460, where dividing by 365 would give 4, so values from 1095
            // on are held in the fourth year (Div1 = 3). @Mod1 ends as a 1-based day of the year.
            ExecuteCommand(tmpString);

            // Redefines DateSHDTOMD. usp_Schedule calls it for each matching session to get a
            // Gregorian date for DATEPART(dw). Month and day are packed as month*100 + day, then
            // split with / 100 and % 100. In a year with a 28-day February, day-of-year 45 passes
            // the 31 test and falls under 59. That gives 200 + 14 = 214, so month 2, day 14. Input
            // without two separators leaves CharIndex at 0 and gives SubString a negative length,
            // which SQL Server rejects with an error.
            tmpString = @"ALTER   Function [dbo].[DateSHDTOMD](@SHD varchar(10))
                        Returns varchar(10)
                        AS Begin
                        Declare	@Year 		Int,
	                        @Mon 		Int,
	                        @Day 		Int,
	                        @ShamsiDay 	Int,
	                        @M_SH_DayDiff	Int,
	                        @Div33 		Int,
	                        @Mod33 		Int,
	                        @KabCount 	Int,
	                        @NormalCount 	Int,
	                        @YearDayCount 	Int,
	                        @MonDayCount 	Int,
	                        @Div400 	Int,
	                        @Mod400 	Int,
	                        @Div100 	Int,
	                        @Mod100 	Int,
	                        @Div4 		Int,
	                        @Mod4 		Int,
	                        @Div1 		Int,
	                        @Mod1 		Int,
	                        @Value		Int,
	                        @Mon_Day 	Int,
	                        @FebDayCount 	Int
                        Select	@M_SH_DayDiff	= 226894, -- Days difference between SHamsi and Milladi Calender
	                        @SHD		= Replace(@SHD , '-' , '/'),
	                        @Year		= Cast( SubString( @SHD,1,CharIndex ('/' , @SHD) - 1) AS Int),
	                        @SHD		= SubString( @SHD , CharIndex ('/' , @SHD) + 1 , Len(@SHD)),
	                        @Mon		= Cast( SubString( @SHD,1,CharIndex ('/' ,@SHD) - 1) AS Int),
	                        @SHD		= SubString( @SHD , CharIndex ('/' ,@SHD) + 1,Len(@SHD)),
	                        @Day		= Cast(@SHD AS Int),
	                        @Div33		= (@Year - 1) / 33,
	                        @Mod33		= (@Year - 1) % 33,
	                        @KabCount	= Case
				                        When @Mod33<21	Then	(@Mod33 + 3) / 4
				                        Else			((@Mod33 + 3 - 21) / 4) + 5
			                          End,
	                        @NormalCount	= @Mod33 - @KabCount,
	                        @YearDayCount	= @Div33 * (33 * 365 + 8) + @KabCount * 366 + @NormalCount * 365,
	                        @MonDayCount	= Case
				                        When @Mon<7 Then	(@Mon-1)*31
				                        Else 			6 * 31 + (@Mon - 7) * 30
			                          End,
	                        @ShamsiDay	= @YearDayCount + @MonDayCount + @Day,
	                        @Value 		= @ShamsiDay + @M_SH_DayDiff,
	                        @Div400		= (@Value - 1) / (4 * (25 * 1461 - 1) + 1),
	                        @Mod400		= (@Value - 1) % (4 * (25 * 1461 - 1) + 1),
	                        @Div100		= @Mod400 / (25 * 1461 - 1),
	                        @Mod100		= @Mod400 % (25 * 1461 - 1),
	                        @Div4		= @Mod100 / 1461,
	                        @Mod4		= @Mod100 % 1461,
	                        @Div1		= Case
				                        When @Mod4 < 1095 Then	@Mod4/365
				                        Else 			3
			                          End,
	                        @Mod1		= Case
				                        When @Mod4 < 1095 Then 	@Mod4 % 365 + 1
				                        Else 			@Mod4-1095+1
			                          End,
	                        @Year		= @Div400 * 400 + @Div100 * 100 + @Div4 * 4 + @Div1 + 1,
	                        @FebDayCount	= Case
				                        When (@Year%4=0)and((@Year%100<>0)or(@Year%400=0))	Then	29
				                        Else								28
			                          End,
	                        @Mon_Day	= Case
		                                          When @Mod1 <= 31 				Then 1 * 100 + @Mod1
		                                          When @Mod1 <= 31 + @FebDayCount 		Then 2 * 100 + @Mod1 - 31
		                                          When @Mod1 <= 2 * 31 + @FebDayCount 		Then 3 * 100 + @Mod1 - 31 - @FebDayCount
		                                          When @Mod1 <= 2 * 31 + @FebDayCount + 30 	Then 4 * 100 + @Mod1 - 2 * 31 - @FebDayCount
		                                          When @Mod1 <= 3 * 31 + @FebDayCount + 30 	Then 5 * 100 + @Mod1 - 2 * 31 - @FebDayCount - 30
		                                          When @Mod1 <= 3 * 31 + @FebDayCount + 2 * 30 	Then 6 * 100 + @Mod1 - 3 * 31 - @FebDayCount - 30
		                                          When @Mod1 <= 4 * 31 + @FebDayCount + 2 * 30 	Then 7 * 100 + @Mod1 - 3 * 31 - @FebDayCount - 2 * 30
		                                          When @Mod1 <= 5 * 31 + @FebDayCount + 2 * 30 	Then 8 * 100 + @Mod1 - 4 * 31 - @FebDayCount - 2 * 30
		                                          When @Mod1 <= 5 * 31 + @FebDayCount + 3 * 30 	Then 9 * 100 + @Mod1 - 5 * 31 - @FebDayCount - 2 * 30
		                                          When @Mod1 <= 6 * 31 + @FebDayCount + 3 * 30 	Then 10 * 100 + @Mod1 - 5 * 31 - @FebDayCount - 3 * 30
		                                          When @Mod1 <= 6 * 31 + @FebDayCount + 4 * 30 	Then 11 * 100 + @Mod1 - 6 * 31 - @FebDayCount - 3 * 30
		                                          When @Mod1 <= 7 * 31 + @FebDayCount + 4 * 30 	Then 12 * 100 + @Mod1 - 6 * 31 - @FebDayCount - 4 * 30
	                                            End,
	                        @Mon		= @Mon_Day / 100,
	                        @Day		= @Mon_Day % 100
                        Return 	(
	                        Cast(@Year AS Varchar(4)) + '/' +
	                        Replicate('0' , 2 - Len(@Mon)) + Cast(@Mon AS  Varchar(2)) + '/' +
	                        Replicate('0' , 2 - Len(@Day)) + Cast(@Day AS  Varchar(2))
	                        )
                        End ";
            // This is the final batch. usp_Schedule calls both date functions every time it runs,
            // so it can build a schedule only once every batch up to here has been applied.
            ExecuteCommand(tmpString);
        }
    }
}
