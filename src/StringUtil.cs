using System;

public class StringUtil
{
    public static string[] Split(string str, string separator)
    {
        return str.Split(new[] { separator }, StringSplitOptions.None);
    }

    /// <summary>
    /// Seconds as "HH:mm:ss".
    /// </summary>
    public static string timeFormat(float seconds)
    {
        int total = (int)seconds;
        return string.Format("{0:D2}:{1:D2}:{2:D2}", total / 3600, total / 60 % 60, total % 60);
    }

    public static long GetTimeStamp()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>
    /// A unix time in seconds as local time.
    /// </summary>
    public static DateTime ConvertIntDateTime(long time)
    {
        return DateTimeOffset.FromUnixTimeSeconds(time).LocalDateTime;
    }

    /// <summary>
    /// Counts of a hundred thousand and more in units of ten thousand, as "12万".
    /// </summary>
    public static string formatCount(int count)
    {
        return count >= 100000 ? count / 10000 + "万" : count.ToString();
    }

    /// <summary>
    /// Seconds left as "h:mm:ss" (hours when showHour, else minutes count on), after "d天" when
    /// showDay and a day or more is left; none left gives zeros.
    /// </summary>
    public static string timeFormat(int seconds, bool showHour, bool showDay)
    {
        int total = Math.Max(seconds, 0);
        int days = showDay ? total / 86400 : 0;
        total -= days * 86400;
        string time = showHour ? string.Format("{0}:{1:D2}:{2:D2}", total / 3600, total / 60 % 60, total % 60) : string.Format("{0:D2}:{1:D2}", total / 60, total % 60);
        return days > 0 ? days + "天" + time : time;
    }

    /// <summary>
    /// A count with thousands separators, as "12,000".
    /// </summary>
    public static string format(int count)
    {
        return count.ToString("N0", System.Globalization.CultureInfo.InvariantCulture);
    }
}
