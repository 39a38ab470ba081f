/*
 * Converts between .NET ticks, seconds since 1970 UTC and local DateTime values, compares calendar
 * days, and formats a second count as a clock.
 */
using System;

namespace sd.util.time
{
    public static class TimeHelper
    {
        private static readonly DateTime JavaEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static long Ticks2Second(long ticks)
        {
            // Integer division drops the fraction, so 15,000,000 ticks (1.5 s) give 1.
            return ticks / TimeSpan.TicksPerSecond;
        }

        // java 的 utc 秒：1970 年起
        public static long DateTimeNow2JavaUtcSecond()
        {
            return (long)(DateTime.UtcNow - JavaEpoch).TotalSeconds;
        }

        public static DateTime JavaUtcSecondToLocalDateTime(long utcSec)
        {
            return JavaEpoch.AddSeconds(utcSec).ToLocalTime();
        }

        public static bool IsTheSameDay(this DateTime a, DateTime b)
        {
            // Only the dates are compared, in whatever kind each DateTime has; the time of day is
            // ignored.
            return a.Year == b.Year && a.Month == b.Month && a.Day == b.Day;
        }

        public static bool IsTheSameLocalDay(long utcSec1, long utcSec2)
        {
            return JavaUtcSecondToLocalDateTime(utcSec1).IsTheSameDay(JavaUtcSecondToLocalDateTime(utcSec2));
        }

        // 两个时刻之间隔了几个本地日
        public static int GapDay(long fromUtcSec, long toUtcSec)
        {
            // Both ends are cut to local midnight first, so 23:59 and 00:01 the next day are one
            // day apart; the result is negative when to is earlier.
            return (int)(JavaUtcSecondToLocalDateTime(toUtcSec).Date - JavaUtcSecondToLocalDateTime(fromUtcSec).Date).TotalDays;
        }

        // 秒数显示为 00:00:00
        public static string FormatTime000000(int sec)
        {
            // Hours are not wrapped, so 90061 seconds give 25:01:01.
            return string.Format("{0:D2}:{1:D2}:{2:D2}", sec / 3600, sec / 60 % 60, sec % 60);
        }
    }
}
