/*
 * Upgrades the database by sending a set series of T-SQL definitions, one per ExecuteCommand call.
 * Two nullable nchar(10) columns are added to Session first, and the session view and insert
 * procedure are then redefined to expose and fill them. The weekly grid procedure usp_Schedule
 * reads those columns and, when it runs, calls the two conversion functions defined last in the
 * series. The procedure and the functions share string layouts: DateMDToSHD yields 'DD/MM/YYYY',
 * usp_Schedule reorders that into 'YYYY/MM/DD' to compare against SessionPDate, and DateSHDTOMD
 * parses that same 'YYYY/MM/DD' layout.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {

        /// <summary>
        /// Runs every step unconditionally and in sequence, with no checks for objects that already
        /// exist. It expects a database where Session, View_Session and usp_SessionInsert exist and
        /// usp_Schedule, DateMDToSHD and DateSHDTOMD do not. Each of the last three is first made
        /// with CREATE, which SQL Server rejects for a name already in use, and then redefined with
        /// ALTER, which needs the name to exist. The steps share no C# state beyond commandText,
        /// which each assignment replaces whole.
        /// </summary>
        private void Alter_Session()
        {
            // Both columns accept NULL, so rows already in Session stay valid without a value.
            // nchar(10) is fixed width, so a shorter value is padded with trailing spaces.
            // usp_Schedule compares SessionPDate as text between two 'YYYY/MM/DD' strings. That
            // range test matches calendar order only when stored values use that zero-padded
            // ten-character layout.
            string commandText = @"ALTER TABLE [dbo].[Session] ADD
	                    [SessionPDate] [nchar](10) NULL,
	                    [SessionPRegister] [nchar](10) NULL";
            // The column change must run before the view and procedure statements, because both of
            // them name SessionPDate and SessionPRegister.
            ExecuteCommand(commandText);
            // The view lists the two new columns last. Because it uses an INNER JOIN on
            // GSessionTypeID, a session whose type id is NULL or has no SessionType row is not
            // returned by the view.
            commandText = @"ALTER VIEW [dbo].[View_Session]
AS
SELECT        dbo.Session.SessionID, dbo.Session.SessionNo, dbo.Session.SessionDescription, dbo.Session.StartTime, dbo.Session.EndTime, dbo.Session.GSessionID, dbo.Session.GCompanyID,
                         dbo.Session.GSessionTypeID, dbo.SessionType.SessionName, dbo.Session.SessionPDate, dbo.Session.SessionPRegister
FROM            dbo.Session INNER JOIN
                         dbo.SessionType ON dbo.Session.GSessionTypeID = dbo.SessionType.GSessionTypeID";
            // Each view, procedure and function definition is sent as its own command. SQL Server
            // requires CREATE or ALTER of these objects to be the first statement in a batch.
            ExecuteCommand(commandText);

            // The procedure makes the session key itself with NEWID and returns it as a one-row,
            // one-column result named GSessionID. A caller therefore reads the key from that
            // result set rather than from an output parameter. SET NOCOUNT ON drops the row-count
            // message from the INSERT. Columns not in the insert list, such as GCompanyID and
            // SessionID, get whatever default, NULL or identity value the table defines.
            commandText = @"ALTER PROCEDURE [dbo].[usp_SessionInsert] (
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
            // Callers should pass @SessionPDate as 'YYYY/MM/DD' and @StartTime and @EndTime as
            // whole hour numbers. usp_Schedule filters on the date text and casts both times to
            // int. A stored time that does not convert to int makes that cast raise an error when
            // the schedule is read.
            ExecuteCommand(commandText);
            // This body finds the week by counting week boundaries between day 0 and today with
            // DATEDIFF(wk, ...). It adds that many weeks back to day 0 and then offsets by -2
            // through 4 days. Day 0 falls on a Monday, so those offsets land on Saturday through
            // Friday, and 7*@Week moves by whole weeks. Unlike the ALTER below, it still turns row
            // 0 into the header. That ALTER replaces this body as soon as it runs, so only the
            // later week computation and header row take effect.
            commandText = @"CREATE PROCEDURE [dbo].[usp_Schedule]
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
            // Both bodies build the hour rows the same way. A loop inserts 17 rows, ID 0 to 16, each
            // labelled with the hours 6+@i and 7+@i, so row 0 covers hour 6 and row 16 covers hour
            // 22. The CREATE body then overwrites row 0 as a header, while the ALTER body adds a
            // header row with ID -1 and returns rows ordered by ID. Each day column of the header
            // gets a constant day label
            // plus SUBSTRING(..., 4, 3) and SUBSTRING(..., 1, 2) of the converted date. From a
            // 'DD/MM/YYYY' string those pieces are 'MM/' and 'DD', so the header shows month then
            // day.
            ExecuteCommand(commandText);

            // @dayOfWeek comes from DATEPART(dw), which depends on SET DATEFIRST. The arithmetic
            // and the day columns assume Sunday = 1 and Saturday = 7, the us_english default.
            // @daytoMin is the offset back to Saturday and @daytoAdd the offset forward to Friday:
            // on a Monday (2) they are -2 and 4, and on a Friday (6) they are -6 and 0. On a
            // Saturday the plain formula would give -7 and -1, the previous week, so the override
            // resets them to 0 and 6. @Week then shifts both by whole weeks, so 0 is this week and
            // 1 is the next.
            commandText = @"ALTER PROCEDURE [dbo].[usp_Schedule]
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
	                insert into #tmp values('','','','','','','',-1,'')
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
	                WHERE ID = -1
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
	                where ID >= 0 and ID+6 between cast(#tmpDate.StartTime AS int) and cast(#tmpDate.EndTime AS int) - 1
		                and #tmpDate.SessionDayWeek = 7
	                Update #tmp set Sunday = #tmpDate.SessionDescription
	                from #tmpDate
	                where ID >= 0 and ID+6 between cast(#tmpDate.StartTime AS int) and cast(#tmpDate.EndTime AS int) - 1
		                and #tmpDate.SessionDayWeek = 1
	                Update #tmp set Monday = #tmpDate.SessionDescription
	                from #tmpDate
	                where ID >= 0 and ID+6 between cast(#tmpDate.StartTime AS int) and cast(#tmpDate.EndTime AS int) - 1
		                and #tmpDate.SessionDayWeek = 2
	                Update #tmp set Tuesday = #tmpDate.SessionDescription
	                from #tmpDate
	                where ID >= 0 and ID+6 between cast(#tmpDate.StartTime AS int) and cast(#tmpDate.EndTime AS int) - 1
		                and #tmpDate.SessionDayWeek = 3
	                Update #tmp set Wednesday = #tmpDate.SessionDescription
	                from #tmpDate
	                where ID >= 0 and ID+6 between cast(#tmpDate.StartTime AS int) and cast(#tmpDate.EndTime AS int) - 1
		                and #tmpDate.SessionDayWeek = 4
	                Update #tmp set Thursday = #tmpDate.SessionDescription
	                from #tmpDate
	                where ID >= 0 and ID+6 between cast(#tmpDate.StartTime AS int) and cast(#tmpDate.EndTime AS int) - 1
		                and #tmpDate.SessionDayWeek = 5
	                Update #tmp set Friday = #tmpDate.SessionDescription
	                from #tmpDate
	                where ID >= 0 and ID+6 between cast(#tmpDate.StartTime AS int) and cast(#tmpDate.EndTime AS int) - 1
		                and #tmpDate.SessionDayWeek = 6
	                Select * From #tmp Order By ID
	                Drop Table #tmp
	                Drop Table #tmpDate
                END ";
            // GETDATE carries the time of day, but DateMDToSHD reads only year, month and day, so
            // the time drops out. @StartWeek and @EndWeek are rebuilt from 'DD/MM/YYYY' into
            // 'YYYY/MM/DD' so a text BETWEEN on SessionPDate orders correctly. Each matched
            // session fills the hour rows (ID >= 0, never the header) whose hour ID+6 runs from
            // StartTime up to EndTime - 1. For example, '8' to '10' fills IDs 2 and 3, and an
            // EndTime not above StartTime fills none. SessionDayWeek 7 maps to Saturday, and 1 through 6 map to Sunday through
            // Friday. When two sessions share a cell, UPDATE ... FROM keeps one of them with no
            // defined choice.
            ExecuteCommand(commandText);

            // Converts a datetime into a solar-calendar date. It first writes the date as unpadded
            // 'Y/M/D' text and parses year, month and day back out, with each assignment in the
            // SELECT using the ones before it. It then counts days from the start of Gregorian
            // year 1. Leap years before @Year number (Y-1)/4 - (Y-1)/100 + (Y-1)/400, so for Y = 5
            // that is 1 leap year and 3 common years, 1461 days. @MonDayCount adds the days of
            // earlier months: 59 before month 3, plus one in a leap year after February. @Div4 is
            // reused later for the solar split.
            commandText = @"Create Function [dbo].[DateMDToSHD](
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
		                              Else																	0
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
		                              Else																	@MonDayCount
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
            // After the constant shift, @Value - 1 is a 0-based solar day count. It is split into
            // 12053-day cycles of 33 years, 8 of 366 days and 25 of 365. Within a cycle, the first
            // 7670 days are five 1461-day groups plus one 365-day year, which is why the second
            // branch starts @Div1 at 1. The remaining 4383 days form three more groups. The first
            // year of each group has 366 days, hence the test against 366. For @Mod33 = 400, group
            // 0 gives @Mod4 400, so @Div1 = 1 and @Mod1 = 34.
            ExecuteCommand(commandText);

            // The ALTER repeats the CREATE body unchanged. Months 1 to 6 have 31 days and months 7
            // to 12 have 30. So a 0-based @Mod1 below 186 is divided by 31, and anything else is
            // divided by 30 after removing 186. @Mod1 = 34 gives month 2 day 4, and @Mod1 = 330
            // gives month 11 day 25. In a 366-day year, @Mod1 = 365 gives month 12 day 30. The
            // year is rebuilt as cycles * 33 + groups * 4 + years into the group + 1.
            commandText = @"Alter Function [dbo].[DateMDToSHD](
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
		                              Else																	0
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
		                              Else																	@MonDayCount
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
            // Month and day are left-padded to two digits, so 7 becomes '07', but the year is not
            // padded. @WordMon maps each of '01' to '12' to itself. Any other value gives NULL,
            // and that NULL makes the whole returned string NULL. The result is 'DD/MM/YYYY',
            // exactly ten characters for a four-digit year. That is the length usp_Schedule's
            // nchar(10) variables and SUBSTRING positions rely on.
            ExecuteCommand(commandText);

            // Converts a solar 'YYYY/MM/DD' string, with '/' or '-' separators, into a Gregorian
            // date string. The day count uses the same 33-year cycle: @Mod33 is the number of
            // finished years in the current cycle, and @KabCount is how many of them have 366
            // days. Up to 20 finished years, every fourth year starting from the first is long, so
            // the count is (@Mod33 + 3) / 4; for example, 5 years give 2. After the common year at
            // position 20 the groups restart with five leap years already counted, so 25 years
            // give (7 / 4) + 5 = 6.
            commandText = @"CREATE   Function [dbo].[DateSHDTOMD](@SHD varchar(10))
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
		                              Else																	28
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
            // Adding the constant shift gives a Gregorian day number, used 0-based as @Value - 1.
            // It is split into 146097-day 400-year cycles, 36524-day centuries and 1461-day
            // four-year groups. Within a group, the three 365-day years come first and the 366-day
            // year comes last. So @Mod4 below 1095 is divided by 365, and anything from 1095 up
            // belongs to the fourth year. @Mod1 is 1-based: @Mod4 = 400 gives year offset 1 and
            // day 36, and @Mod4 = 1200 gives offset 3 and day 106. February's length is then taken
            // from the rebuilt @Year.
            ExecuteCommand(commandText);

            // The ALTER repeats the CREATE body unchanged. @Mon_Day packs month * 100 + day, taken
            // from the first threshold that @Mod1 does not exceed, and the last two assignments
            // split it with / 100 and % 100. With a 28-day February, @Mod1 = 60 passes 31 and 59,
            // stops at 90, and yields 300 + 60 - 31 - 28 = 301, which is month 3 day 1. With a
            // 29-day February it stops at 60 and yields 229, which is month 2 day 29.
            commandText = @"ALTER   Function [dbo].[DateSHDTOMD](@SHD varchar(10))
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
		                              Else																	28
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
            // The return value is 'YYYY/MM/DD' with month and day padded to two digits and the
            // year unpadded. usp_Schedule passes it straight to DATEPART(dw, ...), which converts
            // the text to a date implicitly. The weekday number that comes back follows SET
            // DATEFIRST, just as @dayOfWeek does.
            ExecuteCommand(commandText);
        }
    }
}
