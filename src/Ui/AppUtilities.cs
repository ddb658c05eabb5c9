/*
 * Appends formatted entries to the shared MainApplication.ActivityLog and converts between size
 * text and byte counts. The three Log methods build each entry the same way: fixed strings, the
 * logged object, the current local time, the log type and the message, joined together and written
 * back to the shared log so it only grows. ParseByteSize and FormatByteSize both scale by decimal
 * powers of 1000 rather than 1024. LogTimestamp records the current time in
 * MainApplication.NextCheckTime.
 */
using System;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows;
using System.Collections.ObjectModel;

namespace Ui
{
    public static partial class AppUtilities
    {

        // The twelve categories, read through the same keys RefreshCounters counts them by.
        public static ObservableCollection<string> CategoryNames = new ObservableCollection<string>
        {
            MainWindow4.LoadCachedString(881668371), MainWindow4.DecodeString(1267225967), MainWindow4.LookupString(2046535873),
            MainWindow4.LoadCachedString(881668368), MainWindow4.DecodeString(1267225966), MainWindow4.LookupString(2046535872),
            MainWindow4.LoadCachedString(881668493), MainWindow4.DecodeString(1267225965), MainWindow4.LookupString(2046535875),
            MainWindow4.LoadCachedString(881668369), MainWindow4.DecodeString(1267225964), MainWindow4.LookupString(2046535874)
        };
        
        static Action SetOnlineAfterFetchAction, SetOfflineAfterFirstErrorGroupAction, SetOfflineAfterSecondErrorGroupAction, SetOfflineAfterOtherErrorAction;

        public delegate void PostGetSource(string message);

        public delegate void GetTorrentDataCallBack(ObservableCollection<TorrentRover.TorrentData> results, int pages, bool keepLastRunDate, TorrentRover.TorrentData.Sites site);

        /// <summary>
        /// Appends one entry for a RoverData. When PathExistsOrEmpty(message, ...) returns true, a
        /// fixed string takes the place of message in the entry. The timestamp comes from
        /// DateTime.Now.ToString(), so its format follows the current culture.
        /// </summary>
        public static void LogRoverData(TorrentRover.RoverData data, TorrentRover.logType type, string message)
        {
            MainApplication.ActivityLog = MainApplication.ActivityLog + MainWindow4.DecodeString(1267225756) + data + MainWindow4.LoadCachedString(881668355) + DateTime.Now.ToString() + MainWindow4.LoadCachedString(881668352) + type + MainWindow4.DecodeString(1267225755) + (TorrentRover.Services.AuthenticateClient.PathExistsOrEmpty(message, 154, 163) ? MainWindow4.LookupString(2046535888) : message);
        }

        /// <summary>
        /// Uses the same entry layout as LogRoverData, for a RoverSearch, with its own separator
        /// strings.
        /// </summary>
        public static void LogRoverSearch(TorrentRover.RoverSearch search, TorrentRover.logType type, string message)
        {
            MainApplication.ActivityLog = MainApplication.ActivityLog + MainWindow4.LookupString(2046535891) + search + MainWindow4.DecodeString(1267225754) + DateTime.Now.ToString() + MainWindow4.DecodeString(1267225753) + type + MainWindow4.LookupString(2046535890) + (TorrentRover.Services.AuthenticateClient.PathExistsOrEmpty(message, 362, 339) ? MainWindow4.LoadCachedString(881668353) : message);
        }

        /// <summary>
        /// Uses the same entry layout again, for a TorrentData.
        /// </summary>
        public static void LogTorrentData(TorrentRover.TorrentData torrent, TorrentRover.logType type, string message)
        {
            MainApplication.ActivityLog = MainApplication.ActivityLog + MainWindow4.LoadCachedString(881668358) + torrent + MainWindow4.LookupString(2046535893) + DateTime.Now.ToString() + MainWindow4.LookupString(2046535892) + type + MainWindow4.LoadCachedString(881668359) + (TorrentRover.Services.AuthenticateClient.PathExistsOrEmpty(message, 779, 818) ? MainWindow4.DecodeString(1267225752) : message);
        }

        /// <summary>
        /// Lowercases the input, then tries the unit checks in a fixed order and returns on the
        /// first match, so an earlier check wins when several would match. Each scaled branch
        /// removes the unit text, parses the rest as a double and multiplies by a power of 1000.
        /// For example, "1.5" left after stripping in the third branch gives 1.5 × 1e9 =
        /// 1500000000.
        /// </summary>
        public static long ParseByteSize(string value)
        {
            value = TitleTextExtensions.ToLowerSafe(value);
            if (IntTextConverter.MatchText(TitleTextExtensions.ToLowerSafe(value), MainWindow4.DecodeString(1267225751), 352, 335))
            {
                return TorrentRover.Services.DownloadCheckCompletedEventArgs.ToLong(LongToStringConverter.ParseDouble(TorrentRover.PaymentOption.ReplaceOrConcat(value, MainWindow4.LookupString(2046535895), MainWindow4.DecodeString(1267225651), 457, 503), 556, 599) * 1000d, 96, 94);
            }

            if (IntTextConverter.MatchText(TitleTextExtensions.ToLowerSafe(value), MainWindow4.LookupString(2046535894), 132, 171))
            {
                return TorrentRover.Services.DownloadCheckCompletedEventArgs.ToLong(LongToStringConverter.ParseDouble(TorrentRover.PaymentOption.ReplaceOrConcat(value, MainWindow4.LoadCachedString(881668356), MainWindow4.LookupString(2046535784), 880, 846), 357, 286) * 1e+06, 405, 427);
            }

            if (IntTextConverter.MatchText(TitleTextExtensions.ToLowerSafe(value), MainWindow4.LoadCachedString(881668357), 676, 651))
            {
                return TorrentRover.Services.DownloadCheckCompletedEventArgs.ToLong(LongToStringConverter.ParseDouble(TorrentRover.PaymentOption.ReplaceOrConcat(value, MainWindow4.DecodeString(1267225750), MainWindow4.LoadCachedString(881668461), 394, 436), 551, 604) * 1e+09, 73, 119);
            }

            // Unlike the three branches above, this one tests only the end of the text and strips
            // it with Regex.Replace. Convert.ToInt64 rounds the scaled double to the nearest whole
            // number and throws OverflowException past the long range.
            if (TitleTextExtensions.ToLowerSafe(value).EndsWith(MainWindow4.DecodeString(1267225749)))
            {
                return Convert.ToInt64(Convert.ToDouble(Regex.Replace(value, MainWindow4.LookupString(2046535897), MainWindow4.DecodeString(1267225651))) * 1e+12);
            }

            // This branch applies no multiplier, so the remaining text must already be a whole
            // number or Convert.ToInt64 throws a FormatException.
            if (TitleTextExtensions.ToLowerSafe(value).EndsWith(MainWindow4.LookupString(2046535896)))
            {
                return Convert.ToInt64(Regex.Replace(value, MainWindow4.LoadCachedString(881668378), MainWindow4.LookupString(2046535784)));
            }

            // Reached when no unit check matches, so callers must expect an Exception for
            // unrecognised text.
            throw new Exception(MainWindow4.LoadCachedString(881668379));
        }

        /// <summary>
        /// Picks the largest unit whose threshold the size strictly exceeds and divides by it. So
        /// 2500000 becomes "2.5" plus the third suffix, while exactly 1000 falls through and is
        /// returned unscaled with the last suffix. The division is done in double, so the number
        /// text is culture formatted and may carry many decimals: 1234567 gives 1.234567.
        /// </summary>
        public static string FormatByteSize(long size)
        {
            if (size > 1000000000000L)
            {
                return (Convert.ToDouble(size) / 1e+12).ToString() + MainWindow4.LoadCachedString(881668376);
            }
            if (size > 1000000000L)
            {
                return (Convert.ToDouble(size) / 1e+09).ToString() + MainWindow4.LookupString(2046535899);
            }
            if (size > 1000000L)
            {
                return (Convert.ToDouble(size) / 1e+06).ToString() + MainWindow4.DecodeString(1267225748);
            }
            if (size > 1000L)
            {
                return (Convert.ToDouble(size) / 1000d).ToString() + MainWindow4.LoadCachedString(881668377);
            }
            return size + MainWindow4.LoadCachedString(881668382);
        }

        /// <summary>
        /// The message argument is not used; only NextCheckTime is set to the current local time.
        /// </summary>
        public static void LogTimestamp(string message)
        {
            MainApplication.NextCheckTime = DateTime.Now;
        }

        public static void CheckElapsed(string message)
        {
        }
    }
}
