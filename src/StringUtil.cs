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

    /// <summary>
    /// Seconds left (none below 0) as "HH:mm:ss", as "mm:ss" without hour (the minutes count on),
    /// and with the whole days first ("2天03:04:05") with day.
    /// </summary>
    public static string timeFormat(long seconds, bool hour, bool day = false)
    {
        seconds = Math.Max(seconds, 0);
        string days = day && seconds >= 86400 ? seconds / 86400 + "天" : string.Empty;
        long hours = day ? seconds % 86400 / 3600 : seconds / 3600;
        string minutes = string.Format("{0:D2}:{1:D2}", hour ? seconds / 60 % 60 : seconds / 60, seconds % 60);
        return hour ? days + string.Format("{0:D2}:", hours) + minutes : minutes;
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
    public static string formatCount(long count)
    {
        return count >= 100000 ? count / 10000 + "万" : count.ToString();
    }

    /// <summary>
    /// The time from b to a as "HH:mm:ss".
    /// </summary>
    public static string DateDiff(DateTime a, DateTime b)
    {
        return timeFormat((float)(a - b).TotalSeconds);
    }

    /// <summary>
    /// A count with thousands separators, as "12,000".
    /// </summary>
    public static string format(int count)
    {
        return count.ToString("N0", System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// An order's short name between stars, as "☆KT☆".
    /// </summary>
    public static string getStarName(string shortName)
    {
        return "☆" + shortName + "☆";
    }
}
