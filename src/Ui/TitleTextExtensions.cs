/*
 * String extension methods for matching release names against a title and cleaning title text,
 * followed by internal one-line wrappers around single WPF, settings and framework members. Most
 * text helpers first pass each input to AuthenticateClient.PathExistsOrEmpty. When it reports true
 * they return the input unchanged, or false, or int.MinValue. MatchesReleaseTitle trims both
 * strings and runs only the title through StripReleaseNoise. It then builds a regular expression
 * that embeds that title four times. NormalizeTitle chains RemoveBracketedText, ExtractEpisodeTag
 * and TrimText in that order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Text.RegularExpressions;
using Hardcodet.Wpf.TaskbarNotification;
using TorrentRover.Services;

namespace Ui
{
    public static class TitleTextExtensions
    {
        /// <summary>
        /// Determines if a release name matches the given title
        /// </summary>
        public static bool MatchesReleaseTitle(this string text, string title)
        {
            // Only the title goes through StripReleaseNoise; the release text is just trimmed, so
            // the replacements apply to one side of the match alone.
            text = TrimText(text);
            title = StripReleaseNoise(TrimText(title));

            // A rejected text or title gives false before any pattern is built.
            if (AuthenticateClient.PathExistsOrEmpty(text, 978, 1003))
                return false;

            if (AuthenticateClient.PathExistsOrEmpty(title, 62, 7))
                return false;

            // The array alternates five fixed fragments with four copies of the cleaned title and
            // is handed to JoinStrings to form the pattern. The title is passed without
            // Regex.Escape, so any characters in it that have regex meaning act as pattern syntax.
            string pattern = LongToStringConverter.JoinStrings(new string[]
            {
                MainWindow4.DecodeString(1267225782),
                title,
                MainWindow4.DecodeString(1267225781),
                title,
                MainWindow4.DecodeString(1267225780),
                title,
                MainWindow4.DecodeString(1267225779),
                title,
                MainWindow4.DecodeString(1267225778)
            }, 646, 739);

            // IgnorePatternWhitespace makes unescaped whitespace in the final pattern
            // insignificant and lets '#' start a comment. Matching is case-insensitive and
            // culture-invariant.
            if (Regex.IsMatch(text, pattern, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant))
                return true;

            return false;
        }

        /// <summary>
        /// ToLower with no culture argument uses the current culture, so the output can vary with
        /// the machine's culture settings.
        /// </summary>
        public static string ToLowerSafe(this string text)
        {
            if (AuthenticateClient.PathExistsOrEmpty(text, 3, 58))
                return text;

            return text.ToLower();
        }

        /// <summary>
        /// Returns int.MinValue when the guard rejects the text. When MatchText accepts the text,
        /// the first character is dropped and parsing recurses, peeling one leading character per
        /// call. Other text that is not a valid Int32 makes Convert.ToInt32 throw FormatException
        /// or OverflowException.
        /// </summary>
        public static int ParseInt(this string text)
        {
            if (AuthenticateClient.PathExistsOrEmpty(text, 666, 675))
                return int.MinValue;

            if (IntTextConverter.MatchText(text, MainWindow4.DecodeString(1267225815), 391, 426))
                return ParseInt(text.Substring(1));

            return Convert.ToInt32(text);
        }

        /// <summary>
        /// Applies eight fixed replacements in sequence, then three more that all map to one shared
        /// cached string. Each step sees the output of the previous one, so reordering them can
        /// change the result. Every step goes through ReplaceText, so a rejected or null piece
        /// leaves the text unchanged for that step.
        /// </summary>
        public static string StripReleaseNoise(this string text)
        {
            if (AuthenticateClient.PathExistsOrEmpty(text, 440, 385))
                return text;

            string result = text.ReplaceText(MainWindow4.LookupString(2046535826), MainWindow4.DecodeString(1267225777)).ReplaceText(MainWindow4.LookupString(2046535904), MainWindow4.DecodeString(1267225776)).ReplaceText(MainWindow4.LookupString(2046535806), MainWindow4.DecodeString(1267225743)).ReplaceText(MainWindow4.LookupString(2046535907), MainWindow4.DecodeString(1267225742)).ReplaceText(MainWindow4.LookupString(2046535906), MainWindow4.DecodeString(1267225741)).ReplaceText(MainWindow4.LookupString(2046535928), MainWindow4.DecodeString(1267225740)).ReplaceText(MainWindow4.LookupString(2046535909), MainWindow4.DecodeString(1267225739)).ReplaceText(MainWindow4.LookupString(2046535858), MainWindow4.DecodeString(1267225738));
            result = result.ReplaceText(MainWindow4.DecodeString(1267225737), MainWindow4.LoadCachedString(881668461)).ReplaceText(MainWindow4.DecodeString(1267225736), MainWindow4.LoadCachedString(881668461)).ReplaceText(MainWindow4.DecodeString(1267225768), MainWindow4.LoadCachedString(881668461));
            return result;
        }

        /// <summary>
        /// Runs once before any member is first used, so the resolver is registered before the
        /// string lookups in these methods.
        /// </summary>
        static TitleTextExtensions()
        {
            MainWindow4.RegisterResourceResolver();
        }

        /// <summary>
        /// A rejected text or prefix gives false. StartsWith(string) compares using the current
        /// culture.
        /// </summary>
        public static bool StartsWithText(this string text, string value)
        {
            if (AuthenticateClient.PathExistsOrEmpty(text, 309, 268))
                return false;

            if (AuthenticateClient.PathExistsOrEmpty(value, 295, 286))
                return false;

            return text.StartsWith(value);
        }

        /// <summary>
        /// Same guards as StartsWithText, and EndsWith(string) is also culture-sensitive.
        /// </summary>
        public static bool EndsWithText(this string text, string value)
        {
            if (AuthenticateClient.PathExistsOrEmpty(text, 348, 357))
                return false;

            if (AuthenticateClient.PathExistsOrEmpty(value, 270, 311))
                return false;

            return text.EndsWith(value);
        }

        public static string TrimText(this string text)
        {
            if (AuthenticateClient.PathExistsOrEmpty(text, 268, 309))
                return text;

            return text.Trim();
        }

        /// <summary>
        /// Returns the text untouched when the text or oldValue is rejected or newValue is null.
        /// string.Replace itself throws for a null or empty oldValue.
        /// </summary>
        public static string ReplaceText(this string text, string oldValue, string newValue)
        {
            if (AuthenticateClient.PathExistsOrEmpty(text, 95, 102))
                return text;

            if (AuthenticateClient.PathExistsOrEmpty(oldValue, 40, 17))
                return text;

            if (newValue == null)
                return text;

            return text.Replace(oldValue, newValue);
        }

        public static string NormalizeTitle(this string text)
        {
            if (AuthenticateClient.PathExistsOrEmpty(text, 149, 172))
                return text;

            // Brackets are handled first, then the episode step, then a trim, so only leading and
            // trailing whitespace left by the earlier steps is removed.
            return TrimText(ExtractEpisodeTag(RemoveBracketedText(text)));
        }

        public static string RemoveBracketedText(this string text)
        {
            if (AuthenticateClient.PathExistsOrEmpty(text, 243, 202))
                return text;

            // First swaps one fixed fragment for a cached string. It then replaces every match of
            // a multiline pattern with the same cached string StripReleaseNoise uses.
            return Regex.Replace(text.ReplaceText(MainWindow4.DecodeString(1267225660), MainWindow4.LoadCachedString(881668505)), MainWindow4.DecodeString(1267225735), MainWindow4.LoadCachedString(881668461), RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
        }

        public static string StripQualityTags(this string text)
        {
            if (AuthenticateClient.PathExistsOrEmpty(text, 124, 69))
                return text;

            // Seven replacements run in order. The second and the last share the same replacement
            // string.
            return text.ReplaceText(MainWindow4.LookupString(2046535908), MainWindow4.DecodeString(1267225734)).ReplaceText(MainWindow4.LookupString(2046535911), MainWindow4.DecodeString(1267225733)).ReplaceText(MainWindow4.LookupString(2046535910), MainWindow4.DecodeString(1267225732)).ReplaceText(MainWindow4.LookupString(2046535913), MainWindow4.DecodeString(1267225731)).ReplaceText(MainWindow4.LookupString(2046535912), MainWindow4.DecodeString(1267225730)).ReplaceText(MainWindow4.LookupString(2046535915), MainWindow4.DecodeString(1267225729)).ReplaceText(MainWindow4.LookupString(2046535804), MainWindow4.DecodeString(1267225733));
        }

        public static string ExtractEpisodeTag(this string text)
        {
            if (AuthenticateClient.PathExistsOrEmpty(text, 994, 987))
                return text;

            // ReplaceWithRegex applies a cached pattern with a looked-up replacement. Matches of a
            // second pattern in its result are then replaced with the shared cached string.
            string results = MainWindow2.ReplaceWithRegex(text, MainWindow4.LoadCachedString(881668364), MainWindow4.LookupString(2046535784), RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant, 15, 30);
            return Regex.Replace(results, MainWindow4.DecodeString(1267225728), MainWindow4.LoadCachedString(881668461), RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
        }

        /// <summary>
        /// This wrapper and the ones below each forward to a single framework member or operator.
        /// </summary>
        internal static void BindItemsSource(ItemsControl control, IEnumerable source, int keyA, int keyB)
        {
            control.ItemsSource = source;
        }

        internal static void AddGotFocusHandler(UIElement element, RoutedEventHandler handler, int keyA, int keyB)
        {
            element.GotFocus += handler;
        }

        /// <summary>
        /// IndexOf returns -1 when the character does not occur in the text.
        /// </summary>
        internal static int IndexOfChar(string text, char value, int keyA, int keyB)
        {
            return text.IndexOf(value);
        }

        internal static UIElement GetTrayToolTip(TaskbarIcon icon, int keyA, int keyB)
        {
            return icon.TrayToolTip;
        }

        internal static void SetTextValue(TextBox textBox, string value, int keyA, int keyB)
        {
            textBox.Text = value;
        }

        internal static void SetSelectedIndex(Selector selector, int index, int keyA, int keyB)
        {
            selector.SelectedIndex = index;
        }

        internal static int MinOf(int first, int second, int keyA, int keyB)
        {
            return Math.Min(first, second);
        }

        internal static void ResetSettings(ApplicationSettingsBase settings, int keyA, int keyB)
        {
            settings.Reset();
        }

        internal static bool AreColorsDifferent(Color first, Color second, int keyA, int keyB)
        {
            return first != second;
        }

        /// <summary>
        /// StackTrace is null for an exception object that was never thrown.
        /// </summary>
        internal static string GetStackTraceText(Exception exception, int keyA, int keyB)
        {
            return exception.StackTrace;
        }
    }
}
