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
    /// Seconds as "HH:mm:ss" (as "mm:ss" without hours), or with days as "1天02时03分".
    /// </summary>
    public static string timeFormat(long seconds, bool hour, bool day)
    {
        if (day)
            return string.Format("{0}天{1:D2}时{2:D2}分", seconds / 86400, seconds / 3600 % 24, seconds / 60 % 60);
        if (hour)
            return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        return string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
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
}
