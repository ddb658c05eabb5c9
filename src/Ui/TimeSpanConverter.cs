/*
 * Formats a TimeSpan as a number plus unit text and parses such text back. Convert tests rising
 * thresholds and formats the span in the unit of the first one that passes, falling through to
 * weeks. ConvertBack tests the lowered text against unit suffixes in a fixed order, drops the last
 * character and builds a TimeSpan from the whole and fractional parts. Both sides handle numbers
 * with the invariant culture, whose decimal separator is the '.' that ConvertBack splits on. Parse
 * failures go to AppUtilities.SendCrashReport and yield a zero span.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using TorrentRover.Services;

namespace Ui
{
    [ValueConversion(typeof(TimeSpan), typeof(string))]
    public class TimeSpanConverter : IValueConverter
    {
        /// <summary>
        /// Runs MainWindow4.Initialize once, before the first instance or static member of this
        /// type is used; every string lookup below goes through MainWindow4.
        /// </summary>
        static TimeSpanConverter()
        {
            MainWindow4.Initialize();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            TimeSpan span = (TimeSpan)value;

            // Thresholds run one minute, one hour, one day, then seven days, and the first branch
            // that returns picks the unit, so reordering these blocks changes which unit a span
            // gets.
            if (IntTextConverter.CompareTimeSpans(span, new TimeSpan(0, 1, 0), 807, 846))
            {
                Double seconds = span.TotalSeconds;

                return seconds.ToString(MainWindow4.LookupString(2046536108), CultureInfo.InvariantCulture) + MainWindow4.LoadCachedString(881668231);
            }

            if (IntTextConverter.CompareTimeSpans(span, new TimeSpan(1, 0, 0), 218, 179))
            {
                Double minutes = NullableBoolToVisibilityConverter.ToTotalUnits(ref span, 139, 184);

                return minutes.ToString(MainWindow4.DecodeString(1267225886), CultureInfo.InvariantCulture) + MainWindow4.LookupString(2046536111);
            }

            if (IntTextConverter.CompareTimeSpans(span, new TimeSpan(1, 0, 0, 0), 318, 343))
            {
                Double hours = NullableBoolToVisibilityConverter.ToTotalUnits(ref span, 907, 959);

                return hours.ToString(MainWindow4.DecodeString(1267225886), CultureInfo.InvariantCulture) + MainWindow4.LookupString(2046536110);
            }

            // Unlike the tests above, this one uses the < operator directly; a span of 36 hours
            // that reaches it gives TotalDays 1.5.
            if (span < new TimeSpan(7, 0, 0, 0))
            {
                Double days = span.TotalDays;

                return days.ToString(MainWindow4.LookupString(2046536108), CultureInfo.InvariantCulture) + MainWindow4.LoadCachedString(881668228);
            }

            // Anything left is shown in weeks: a 10-day span gives 10 / 7, about 1.43, before
            // formatting.
            Double weeks = span.TotalDays / 7;

            return weeks.ToString(MainWindow4.LookupString(2046536108), CultureInfo.InvariantCulture) + MainWindow4.LoadCachedString(881668229);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or empty text yields default(TimeSpan), a zero span; these casts run outside
            // the try block, so a non-string value throws to the caller.
            if (string.IsNullOrEmpty((string)value))
            {
                return default(TimeSpan);
            }

            // Text that fails this check returns a zero span without any crash report.
            if (!Email2CompletedEventArgs.CompareText((string)value, MainWindow4.DecodeString(1267225634), 90, 9))
            {
                return default(TimeSpan);
            }

            try
            {
                string text = (string)value;

                // Suffix tests run on the lowered text, so case is ignored, and the first match
                // decides the unit; this branch builds the span from seconds and milliseconds.
                if (IntTextConverter.MatchText(TitleTextExtensions.ToLowerSafe(text), MainWindow4.LoadCachedString(881668231), 312, 279))
                {
                    // Only the final character is dropped, taken from the original text, leaving
                    // the number to parse.
                    text = text.Substring(0, text.Length - 1);

                    if (text.IndexOf('.') != -1)
                    {
                        string wholePart = text.Substring(0, text.IndexOf('.'));
                        string fractionPart = text.Substring(text.IndexOf('.'));

                        int seconds = string.IsNullOrEmpty(wholePart) ? 0 : TitleTextExtensions.ParseInt(wholePart);

                        int milliseconds = 0;

                        if (!string.IsNullOrEmpty(fractionPart))
                        {
                            double rounded = Math.Round(System.Convert.ToDouble(fractionPart, CultureInfo.InvariantCulture) * 1000);

                            milliseconds = TitleTextExtensions.ParseInt(rounded.ToString());
                        }

                        return new TimeSpan(0, 0, 0, seconds, milliseconds);
                    }

                    return new TimeSpan(0, 0, 0, TitleTextExtensions.ParseInt(text), 0);
                }

                if (IntTextConverter.MatchText(TitleTextExtensions.ToLowerSafe(text), MainWindow4.LoadCachedString(881668250), 457, 486))
                {
                    text = text.Substring(0, text.Length - 1);

                    if (text.IndexOf('.') != -1)
                    {
                        string wholePart = text.Substring(0, text.IndexOf('.'));
                        string fractionPart = text.Substring(text.IndexOf('.'));

                        int minutes = string.IsNullOrEmpty(wholePart) ? 0 : TitleTextExtensions.ParseInt(wholePart);

                        int seconds = 0;

                        if (!string.IsNullOrEmpty(fractionPart))
                        {
                            // Minutes branch: the fraction is scaled by 60 into seconds, so 2.25
                            // gives 2 minutes 15 seconds.
                            double rounded = Math.Round(System.Convert.ToDouble(fractionPart, CultureInfo.InvariantCulture) * 60);

                            seconds = TitleTextExtensions.ParseInt(rounded.ToString());
                        }

                        return new TimeSpan(0, 0, minutes, seconds);
                    }

                    return new TimeSpan(0, 0, TitleTextExtensions.ParseInt(text), 0, 0);
                }

                if (IntTextConverter.MatchText(TitleTextExtensions.ToLowerSafe(text), MainWindow4.DecodeString(1267225885), 338, 381))
                {
                    text = text.Substring(0, text.Length - 1);

                    if (text.IndexOf('.') != -1)
                    {
                        string wholePart = text.Substring(0, text.IndexOf('.'));
                        string fractionPart = text.Substring(text.IndexOf('.'));

                        int hours = string.IsNullOrEmpty(wholePart) ? 0 : TitleTextExtensions.ParseInt(wholePart);

                        int minutes = 0;

                        if (!string.IsNullOrEmpty(fractionPart))
                        {
                            // Hours branch: the fraction becomes minutes, so 1.5 gives 1 hour 30
                            // minutes.
                            double rounded = Math.Round(System.Convert.ToDouble(fractionPart, CultureInfo.InvariantCulture) * 60);

                            minutes = TitleTextExtensions.ParseInt(rounded.ToString());
                        }

                        return new TimeSpan(0, hours, minutes, 0);
                    }

                    return new TimeSpan(0, TitleTextExtensions.ParseInt(text), 0, 0, 0);
                }

                if (IntTextConverter.MatchText(TitleTextExtensions.ToLowerSafe(text), MainWindow4.DecodeString(1267225884), 107, 68))
                {
                    text = text.Substring(0, text.Length - 1);

                    if (text.IndexOf('.') != -1)
                    {
                        string wholePart = text.Substring(0, text.IndexOf('.'));
                        string fractionPart = text.Substring(text.IndexOf('.'));

                        int days = string.IsNullOrEmpty(wholePart) ? 0 : TitleTextExtensions.ParseInt(wholePart);

                        int minutes = 0;

                        if (!string.IsNullOrEmpty(fractionPart))
                        {
                            // Days branch: the fraction becomes minutes of a 1440-minute day, so
                            // 0.25 gives 360 minutes, which the TimeSpan constructor folds into 6
                            // hours.
                            double rounded = Math.Round(System.Convert.ToDouble(fractionPart, CultureInfo.InvariantCulture) * 60 * 24);

                            minutes = TitleTextExtensions.ParseInt(rounded.ToString());
                        }

                        return new TimeSpan(days, 0, minutes, 0);
                    }

                    return new TimeSpan(TitleTextExtensions.ParseInt(text), 0, 0, 0, 0);
                }

                // This last test uses string.EndsWith directly rather than MatchText, with its
                // default culture-sensitive comparison.
                if (TitleTextExtensions.ToLowerSafe(text).EndsWith(MainWindow4.LookupString(2046536081)))
                {
                    text = text.Substring(0, text.Length - 1);

                    if (text.IndexOf('.') != -1)
                    {
                        string wholePart = text.Substring(0, text.IndexOf('.'));
                        string fractionPart = text.Substring(text.IndexOf('.'));

                        int weeks = string.IsNullOrEmpty(wholePart) ? 0 : TitleTextExtensions.ParseInt(wholePart);

                        int minutes = 0;

                        if (!string.IsNullOrEmpty(fractionPart))
                        {
                            // Weeks branch: the fraction becomes minutes of a 10080-minute week,
                            // so 2.5 gives 14 days plus 5040 minutes, 17.5 days in all.
                            double rounded = Math.Round(System.Convert.ToDouble(fractionPart, CultureInfo.InvariantCulture) * 60 * 24 * 7);

                            minutes = TitleTextExtensions.ParseInt(rounded.ToString());
                        }

                        return new TimeSpan(weeks * 7, 0, minutes, 0);
                    }

                    // Whole weeks become days by multiplying by 7, so 3 gives 21 days.
                    return new TimeSpan(TitleTextExtensions.ParseInt(text) * 7, 0, 0, 0, 0);
                }

                // No suffix matched: the raw text is reported with no exception object, and a zero
                // span is returned.
                AppUtilities.SendCrashReport(null, MainWindow4.LoadCachedString(881668251), false, MainWindow4.LoadCachedString(881668248) + (string)value);

                return default(TimeSpan);
            }
            catch (Exception ex)
            {
                // This report carries the caught exception along with the raw text.
                AppUtilities.SendCrashReport(ex, MainWindow4.LookupString(2046536080), false, MainWindow4.LookupString(2046536083) + (string)value);

                return default(TimeSpan);
            }
        }

        /// <summary>
        /// Stores the value under the name in the given AppDomain, where AppDomain.GetData can read
        /// it back.
        /// </summary>
        internal static void SetAppDomainData(AppDomain domain, string name, object data, int key1, int key2)
        {
            domain.SetData(name, data);
        }

        /// <summary>
        /// MemoryStream.ToArray copies the whole contents, whatever the stream's current position.
        /// </summary>
        internal static byte[] StreamToBytes(MemoryStream stream, int key1, int key2)
        {
            return stream.ToArray();
        }

        internal static void SetImageSource(Image image, ImageSource source, int key1, int key2)
        {
            image.Source = source;
        }

        internal static void SetTextWrapping(TextBlock textBlock, TextWrapping wrapping, int key1, int key2)
        {
            textBlock.TextWrapping = wrapping;
        }

        internal static void AddLostFocusHandler(UIElement element, RoutedEventHandler handler, int key1, int key2)
        {
            element.LostFocus += handler;
        }

        /// <summary>
        /// string.Concat treats null arguments as empty strings.
        /// </summary>
        internal static string ConcatValues(object first, object second, int key1, int key2)
        {
            return string.Concat(first, second);
        }

        /// <summary>
        /// Encoding.GetBytes throws ArgumentNullException for a null string.
        /// </summary>
        internal static byte[] EncodeString(Encoding encoding, string text, int key1, int key2)
        {
            return encoding.GetBytes(text);
        }

        internal static void ShutdownApp(Application application, int key1, int key2)
        {
            application.Shutdown();
        }
    }
}
