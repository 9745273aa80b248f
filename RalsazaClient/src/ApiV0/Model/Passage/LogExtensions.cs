/*
 * Formats a log time relative to the local date. Today shows only HH:mm, and the previous day
 * shows the yesterday label before HH:mm. Anything else shows a yyyyMMdd date before the time.
 */
using System;

namespace Ralsaza.Client.ApiV0.Model.Passage {

    public static class LogExtensions {

        public static string GetTime(this DoormanLog log) {
            return log.Time.Date.Equals(DateTime.Today) ? log.Time.ToString("HH:mm") :
                log.Time.Date.AddDays(1).Equals(DateTime.Today) ? $"{PassageStrings.Yesterday}, {log.Time.ToString("HH:mm")}" :
                $"{log.Time.ToString("yyyyMMdd")}, {log.Time.ToString("HH:mm")}";
        }
    }
}
