/*
 * Date and time helpers: week numbering within a year, month lengths, conversion between
 * Unix-second timestamps and local DateTime, and a network-backed clock. GetStandardTime asks a
 * daytime-protocol server once and stores the answer together with the local time of the request.
 * Later calls compute the current standard time as that answer plus the local seconds elapsed
 * since. SetPauseStandardTime and ResetStandardTime share a pause marker, in which the epoch value
 * means no pause is recorded.
 */
using System;
using System.Net.Sockets;
using System.Text;
/// <summary>
/// 日期工作类
/// </summary>
public class DateUtil
{

    /// <summary>
    /// 计算日期是本年的第几周
    /// </summary>
    /// <param name="dTime"></param>
    /// <returns></returns>
    public static int GetWeekIndex(DateTime dTime)
    {
        try
        {
            int num = dTime.DayOfYear;
            DateTime t = new DateTime(dTime.Year, 1, 1);
            // Weekday of the year's first day with Monday as 1 and Sunday turned from 0 into 7; j
            // does the same for dTime.
            int i = (int)t.DayOfWeek;
            i = i == 0 ? 7 : i;
            int j = (int)dTime.DayOfWeek;
            j = j == 0 ? 7 : j;
            // weekStart is the Monday and weekEnd the Sunday of dTime's week.
            DateTime weekStart = dTime.AddDays(-(j - 1));
            DateTime weekEnd = dTime.AddDays(7 - j);
            // Adding i-1 shifts the day count as if the year had started on a Monday. Example:
            // with the first day a Wednesday (i=3), day 6 gives ceil(8/7)=2, the Monday that opens
            // week 2.
            int index = (int)(Math.Ceiling((num + i - 1) / 7.0));
            // A week that spans the new year counts as week 1, so late-December days in such a
            // week get 1, not 53.
            if (weekStart.Year < weekEnd.Year)
            {
                index = 1;
            }
            return index;
        }
        catch (Exception ex)
        {
            // Any failure reaches the caller as a plain Exception carrying only the original
            // message.
            throw new Exception(ex.Message);
        }
    }

    public static int GetWeekIndex(String strDate)
    {
        try
        {
            // Convert.ToDateTime parses by the current culture, so the accepted formats depend on
            // it.
            DateTime dTime = System.Convert.ToDateTime(strDate);
            return GetWeekIndex(dTime);
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
    }

    /// <summary>
    /// Returns the Monday-to-Sunday week that contains the day 7*weekNum days after the year's
    /// first day. (DayOfWeek+6)%7 is the count of days back to Monday: Sunday (0) gives 6 and
    /// Monday (1) gives 0. weekNum 0 is the week holding the first day, which GetWeekIndex numbers
    /// 1, and its start may fall in the previous year.
    /// </summary>
    public static void GetWeek(int year, int weekNum, out DateTime weekStart, out DateTime weekeEnd)
    {
        DateTime dt = new DateTime(year, 1, 1);
        dt = dt.AddDays(7 * weekNum);
        weekStart = dt.AddDays(-(((int)dt.DayOfWeek + 6) % 7));
        weekeEnd = dt.AddDays(6 - ((int)dt.DayOfWeek + 6) % 7);
    }

    //获取一年中周数的最大值(53，首日为周六的闰年为54）
    public static int GetYearWeekCount(int year)
    {
        DateTime yearFirstDate;//年的第一天
        DateTime yearLastDate;//年的最后一天
        ///取得年的第一天是星期几(外国人的第一天从日天开始)
        yearFirstDate = DateTime.Parse(year + "-01-01");
        // DayOfWeek counts Sunday as 0 here, unlike GetWeekIndex.
        int yearFirstdayOfWeek = Convert.ToInt32(yearFirstDate.DayOfWeek);//取得该年的第一天是星期几号
        //如果第一天是周一，则最后一周为52+1
        if (yearFirstdayOfWeek == 1)
        {
            yearLastDate = yearFirstDate.AddYears(1).AddDays(-1);//取得该年的最后一天
            int yearLastDayOfYear = yearLastDate.DayOfYear;//取得年的最后一天是第几天
            // Example: 365/7=52, plus 1 gives 53; a leap year gives 366/7=52 and also 53.
            int weeks = yearLastDayOfYear / 7 + 1;
            return weeks;
        }
        else
        {
            yearLastDate = yearFirstDate.AddYears(1).AddDays(-1);//取得该年的最后一天
            int yearLastDayOfYear = yearLastDate.DayOfYear;//取得年的最后一天是第几天
            // Rounds (days+weekday)/7 up, counting weeks that start on Sunday. Example: a non-leap
            // year starting on a Tuesday gives (365+2+6)/7=53.
            int weeks = (yearLastDayOfYear + yearFirstdayOfWeek + 6) / 7;
            return weeks;
        }
    }

    /// <summary> 
    /// 获取一年中的第几周 
    /// </summary> 
    /// <param name="todayTime"></param> 
    /// <returns></returns> 
    public static int WeekOfYear(DateTime todayTime)
    {
        // Weekday of the first day with Sunday as 0, found by parsing a built date string, so the
        // current culture must accept that form. Weeks here start on Sunday, unlike in
        // GetWeekIndex.
        int i = Convert.ToInt32(Convert.ToDateTime(todayTime.Year.ToString() + "- 1-1 ").DayOfWeek);
        int j = todayTime.DayOfYear;
        // k counts the days after the first partial week, which holds 7-i days and ends on
        // Saturday. Example: with the first day a Wednesday (i=3), day 5 gives k=1; DivRem yields
        // 0 remainder 1, num becomes 1, and the result is 2.
        int k = j - (7 - i);
        if (k <= 0)
        {
            return 1;
        }
        int result;
        int num = Math.DivRem(k, 7, out result);
        if (result != 0)
        {
            num++;
        }
        return num + 1;
    }

    /// <summary> 
    /// 获取当前日期月份的总天数 
    /// </summary> 
    /// <param name="year"></param> 
    /// <param name="month"></param> 
    /// <returns></returns> 
    public static int HowMonthDay(int year, int month)
    {
        int nextmonth;
        int nextyear;
        // December wraps to January of the next year, so the subtraction below spans exactly one
        // month.
        if (month < 12)
        {
            nextmonth = month + 1;
            nextyear = year;
        }
        else
        {
            nextmonth = 1;
            nextyear = year + 1;
        }

        // Both dates are parsed from year-month-day strings by the current culture. The day
        // difference is the month length, for example 29 for February in a leap year.
        DateTime currentMonth = Convert.ToDateTime(year + "-" + month + "-1");
        DateTime nextMonth = Convert.ToDateTime(nextyear + "-" + nextmonth + "-1");
        TimeSpan sp = nextMonth - currentMonth;
        return sp.Days;
    }

    /// <summary>
    /// Enum.GetValues returns the DayOfWeek values sorted by value, Sunday first, so an index
    /// equals the enum's number.
    /// </summary>
    private static Array dayOfWeekArr = Enum.GetValues(typeof(DayOfWeek));
    /// <summary>
    /// 通过一个整数返回一个枚举类型星期
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    public static DayOfWeek GetDayOfWeekByHashCode(int code)
    {
        // Code 0 gives Sunday and 6 gives Saturday; anything outside 0..6 makes GetValue throw
        // IndexOutOfRangeException.
        return (DayOfWeek)dayOfWeekArr.GetValue(code);
    }
    #region
    /// <summary>
    /// unix时间戳转换成c#时间
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <returns></returns>
    public static DateTime GetTime(string timeStamp)
    {
        // The epoch converted to local time, so timestamps map to local wall-clock times.
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Appending seven zeros multiplies the seconds by 10^7, turning them into 100-nanosecond
        // ticks: "60" becomes 600000000 ticks, one minute. Non-numeric input throws
        // FormatException.
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        return dtStart.Add(toNow);
    }
    /// <summary>
    /// 将c# DateTime时间格式转换为Unix时间戳格式
    /// </summary>
    /// <param name="time">时间</param>
    /// <returns>int</returns>
    public static int ConvertDateTimeInt(DateTime time)
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Inverse of GetTime: whole seconds since the local epoch, with any fraction dropped by
        // the cast.
        int intResult = (int)(time - dtStart).TotalSeconds;
        return intResult;
    }
    /// <summary>
    /// The time server's host; when set, it is asked in place of the NIST hosts.
    /// </summary>
    public static string TimeHost;

    /// <summary>
    /// 获取系统的标准时间
    /// </summary>
    public static DateTime GetStandardTime(int timeZone = 8)
    {
        DateTime standardTime;

        try
        {
            // NIST主机名和IP地址
            String[,] NISThosts ={
	            {"time-a.nist.gov", "129.6.15.28"},
	            {"time-b.nist.gov", "129.6.15.29"},
	            {"time-a.timefreq.bldrdoc.gov", "132.163.4.101"},
	            {"time-b.timefreq.bldrdoc.gov", "132.163.4.102"},
	            {"time-c.timefreq.bldrdoc.gov", "132.163.4.103"},
	            {"utcnist.colorado.edu", "128.138.140.44"},
	            {"time.nist.gov", "192.43.244.18"},
	            {"time-nw.nist.gov", "131.107.1.10"},
	            {"nist1.symmetricom.com", "69.25.96.13"},
	            {"nist1-dc.glassey.com", "216.200.93.8"},
	            {"nist1-ny.glassey.com", "208.184.49.9"},
	            {"nist1-sj.glassey.com", "207.126.98.204"},
	            {"nist1.aol-ca.truetime.com", "207.200.81.113"},
	            {"nist1.aol-va.truetime.com", "64.236.96.53"}
            };

            // 每次连接都随机选不同的NIST主机
            int[] randList ={ 3, 2, 4, 8, 9, 6, 11, 5, 10, 0, 1, 7, 12, 13 };
            String NISThost = null;
            // Port 13 is the daytime protocol, whose reply is a line of text.
            const int daytimePort = 13;


            Int32 bytes = 0;
            Byte[] buffer = new Byte[1024];

            // Tries hosts in the fixed order of randList, at most 14 connections, and stops at the
            // first one that connects and returns a read. When TimeHost is set, every attempt goes
            // to that host instead.
            for (int i = 0; i < randList.Length; i++)
            {
                NISThost = NISThosts[randList[i], 1];
                if (TimeHost != null) NISThost = TimeHost;
                TcpClient client = new TcpClient();
                try
                {
                    client.Connect(NISThost, daytimePort);
                    NetworkStream networkStream = client.GetStream();
                    // Only one read is made, and the reply is taken from the bytes it returns.
                    bytes = networkStream.Read(buffer, 0, buffer.Length);
                    client.Close();
                    break;
                }
                catch (Exception)//如果该主机连接不上，则换下一个
                {
                    client.Close();
                    continue;
                }
            }

            // If every attempt failed, bytes is 0 and the string is empty, so indexing temp below
            // throws and the catch supplies the epoch marker.
            String dateString = Encoding.ASCII.GetString(buffer, 0, bytes);

            // 从NIST返回的一段字符串中提取出日期和时间
            char[] split = new Char[] { ' ' };

            String[] temp = dateString.Split(split);
            // Tokens 1 and 2 of the reply are parsed as a two-digit-year date and a time.
            standardTime = DateTime.ParseExact(temp[1] + " " + temp[2], "yy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);

            // Shifts the parsed time by timeZone hours, 8 by default.
            standardTime = standardTime.AddHours(timeZone);
        }
        catch (System.Exception)
        {
            // Failure marker, checked just below.
            standardTime = DateTime.Parse("1970-1-1");
        }

        // On failure the clock anchors to local time instead, but the method still returns the
        // epoch marker.
        if (standardTime != new DateTime(1970, 1, 1))
        {
            startStandardTime = standardTime;
        }
        else
        {
            Debuger.LogError("Can not get server time, use local instead!");
            startStandardTime = DateTime.Now;
        }
        // Records the local moment paired with startStandardTime; elapsed local seconds are
        // counted from here.
        localStandardTime = DateTime.Now;
        return standardTime;
    }

    /// <summary>
    /// startStandardTime and localStandardTime define the running clock: standard now =
    /// startStandardTime + (DateTime.Now - localStandardTime), in whole seconds. pauseStandardTime
    /// holds the epoch while no pause is set.
    /// </summary>
    private static DateTime startStandardTime;
    private static DateTime localStandardTime;
    private static DateTime pauseStandardTime = new DateTime(1970, 1, 1);

    public static void ResetStandardTime(int interval)
    {
        // Acts only when a pause is recorded and more than interval seconds of standard time have
        // passed since it. It then moves startStandardTime to the current standard time and clears
        // the pause.
        if (GetCurrentTimeByStandardTime() - ConvertDateTimeInt(pauseStandardTime) > interval && pauseStandardTime != new DateTime(1970, 1, 1))
        {
            startStandardTime = GetCurrenTimeByStandardTimeUseDateTime();
            pauseStandardTime = new DateTime(1970, 1, 1);
        }
    }

    public static void SetPauseStandardTime()
    {
        // Stamps the pause with the current standard time, which ResetStandardTime measures
        // against.
        pauseStandardTime = GetCurrenTimeByStandardTimeUseDateTime();
    }

    public static int GetRealTimeSinceStart()
    {
        // Seconds on the local clock since the last anchor, so changing the device clock moves
        // this value too.
        return ConvertDateTimeInt(DateTime.Now) - ConvertDateTimeInt(localStandardTime);
    }

    public static int GetCurrentTimeByStandardTime()
    {
        // Example: an anchor at timestamp 1000 with 30 local seconds elapsed gives 1030.
        return GetRealTimeSinceStart() + ConvertDateTimeInt(startStandardTime);
    }

    public static DateTime GetCurrenTimeByStandardTimeUseDateTime()
    {
        // Passes through a string into GetTime, so the result has whole seconds.
        return DateUtil.GetTime(GetCurrentTimeByStandardTime().ToString());
    }

    public static void SetStandardTime(DateTime dateTime)
    {
        // Re-anchors the clock to dateTime as of now, as GetStandardTime does on success.
        startStandardTime = dateTime;
        localStandardTime = DateTime.Now;
    }

    public static DateTime GetStandardTimeExist()
    {
        // Returns the anchor itself, not advanced by elapsed time.
        return startStandardTime;
    }

    public static int GetStandardTimeExistByTimeStamp()
    {
        return ConvertDateTimeInt(GetStandardTimeExist());
    }
    #endregion
}
