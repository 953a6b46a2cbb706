/*
 * Static helpers for time conversion. ConvertFileTime reads a timestamp out of a file name and
 * returns DateTime.MinValue when it can't. GetTimeZoneInfo uses that timestamp to find the system
 * time zone that explains a given UTC second count. ConvertIntDateTime and ConvertDateTimeInt
 * convert between seconds since the Unix epoch and DateTime values.
 */
using System;
using System.IO;

namespace EvneTra {
    class DateHelper {

        public static DateTime ConvertFileTime(string filefullname) {
            var name = new FileInfo(filefullname).Name;
            // The name is split on both '_' and '.', so the date and time fields come out as
            // separate pieces. Any underscores before them shift their indexes.
            var timeinfos = name.Split(new[] { '_', '.' });
            DateTime dt;
            // Fields 3 and 4 are joined and must form exactly 14 digits, such as an 8-digit date
            // part followed by a 6-digit time part. If there are fewer than five fields, or
            // parsing fails, the method returns the MinValue sentinel.
            if (timeinfos != null && timeinfos.Length >= 5 && DateTime.TryParseExact(String.Format("{0}{1}", timeinfos[3], timeinfos[4]), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal, out dt)) {
                return dt;
            } else {
                return DateTime.MinValue;
            }
        }

        public static TimeZoneInfo GetTimeZoneInfo(string filefullname, double utcSec) {
            DateTime filetime = ConvertFileTime(filefullname);
            if(filetime == DateTime.MinValue) {
                Console.WriteLine("get file time fail {0}", filefullname);
                return null;
            }
            // utcSec is turned into a UTC instant. A fractional part would keep it from ever
            // equalling the whole-second file time.
            DateTime dt = new DateTime(1970, 01, 01, 0, 0, 0, DateTimeKind.Utc).AddSeconds(utcSec);

            // Returns the first zone, in GetSystemTimeZones order, whose local time equals the
            // file time to the tick. For example, if utcSec gives 01:00 UTC, a UTC+8 zone yields
            // 09:00, which matches a file stamp ending in 090000 on that day. Zones that share an
            // offset can't be told apart, and null means no zone matched.
            foreach (var timeZone in TimeZoneInfo.GetSystemTimeZones()) {
                var timeinzone = TimeZoneInfo.ConvertTimeFromUtc(dt, timeZone);
                if (filetime == timeinzone) {
                    return timeZone;
                }                
            }
            return null;
            
        }

        //将sec转成time
        public static DateTime ConvertIntDateTime(double sec, TimeZoneInfo zoneInfo = null) {
            DateTime utc = new DateTime(1970, 01, 01, 0, 0, 0, DateTimeKind.Utc).AddSeconds(sec);
            if(zoneInfo != null) {
                return TimeZoneInfo.ConvertTimeFromUtc(utc, zoneInfo);
            }else {
                // With no zone given, the machine's current local zone is used.
                return TimeZone.CurrentTimeZone.ToLocalTime(utc);
            }            
        }
        //将time转成sec
        public static double ConvertDateTimeInt(DateTime time) {
            // The time is converted to UTC, so a local time gives seconds since the Unix
            // epoch, as ConvertIntDateTime reads them with no zone.
            DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // ToUniversalTime leaves a Utc-kind value unchanged and treats any other kind as local
            // time.
            double t = (TimeZone.CurrentTimeZone.ToUniversalTime(time) - startTime).TotalSeconds;
            return t;
        }

    }
}
