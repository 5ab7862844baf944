/*
 * Reads network reachability from a UtilityHelper component, created on a new GameObject when the
 * class is first initialized, and formats durations.
 */
using System;
using UnityEngine;
using Localization;

internal static class Utility {
    public static bool IsNetworkReachable { get { return utilityHelper.IsNetworkReachable; } }

    private static UtilityHelper utilityHelper = new GameObject("UtilityHelper").AddComponent<UtilityHelper>();

    public static string SecondsToString(double seconds) {
        TimeSpan ts = TimeSpan.FromSeconds(seconds);

        string timeString = string.Empty;

        bool isRussian = LocalizationManager.Instance.CurrentLocalization == SystemLanguage.Russian;

        // Hours are floored from TotalHours, so days fold into hours: 90061 s gives "25h:1m:1s".
        double h = Math.Floor(ts.TotalHours);
        double m = Math.Floor((double)ts.Minutes);
        double s = Math.Floor((double)ts.Seconds);

        if (h > 0d) {
            timeString = h.ToString() + (isRussian ? "ч:" : "h:");
        }

        // Zero minutes are dropped even after hours, so 3605 s gives "1h:5s"; seconds always
        // appear, so 0 gives "0s".
        if (m > 0d) {
            timeString = timeString + m.ToString() + (isRussian ? "м:" : "m:");
        }

        timeString = timeString + s.ToString() + (isRussian ? "с" : "s");

        return timeString;
    }
}
