/*
 * Gets the current time as milliseconds since the Unix epoch (UTC), and counts the calendar days
 * between two such timestamps in local time.
 */
using System;

public class Timestamp {

    public static long GetTimeStamp() {
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        return Convert.ToInt64(ts.TotalMilliseconds);
    }

    /**
	 * 获取两个时间戳之间相差的天数
	 * @param timestamp1
	 * @param timestamp2
	 * @return
	 */
    public static int GetDayDiff(long timestamp1, long timestamp2) {
        DateTime date1 = createDateTime(timestamp1);
        DateTime date2 = createDateTime(timestamp2);
        // Formatting to yyyyMMdd and parsing back drops the time of day, so 23:59 and 00:01 on the
        // next local day give 1, and an earlier timestamp2 gives a negative count.
        String d1 = date1.ToString("yyyyMMdd");
        String d2 = date2.ToString("yyyyMMdd");
        date1 = DateTime.ParseExact(d1, "yyyyMMdd", null);
        date2 = DateTime.ParseExact(d2, "yyyyMMdd", null);
        TimeSpan diff = date2.Subtract(date1);
        return diff.Days;
    }

    private static System.DateTime createDateTime(long timeStamp) {
        // The epoch is shifted to local time, then the milliseconds are added to it.
        System.DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        TimeSpan toNow = TimeSpan.FromMilliseconds(timeStamp);
        return dtStart.Add(toNow);
    }
}
