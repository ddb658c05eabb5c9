using System;

namespace Ui
{
    public static class NullableBoolToVisibilityConverter
    {
        /// <summary>
        /// Returns the substring only when b XOR a is 50; any other pair spins in the loop forever.
        /// </summary>
        internal static string ExtractSubstring(string text, int startIndex, int length, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 50:
                        return text.Substring(startIndex, length);
                }
            }
        }

        /// <summary>
        /// The XOR result picks the unit: 50 gives TotalDays, 51 TotalMinutes and 52 TotalHours.
        /// </summary>
        internal static double ToTotalUnits(ref TimeSpan span, int a, int b)
        {
            while (true)
            {
                // Any result other than 50, 51 or 52 never leaves the loop.
                switch (b ^ a)
                {
                    case 50:
                        return span.TotalDays;
                    case 51:
                        return span.TotalMinutes;
                    case 52:
                        return span.TotalHours;
                }
            }
        }
    }
}
