using System;
using System.Windows;

namespace Ui
{
    public partial class LongToStringConverter
    {
        internal static void CloseWindow(Window window, int a, int b)
        {
            while (true)
            {
                // Needs an XOR of 51. Close runs the window's Closing handlers, which may cancel
                // it.
                switch (b ^ a)
                {
                    case 51:
                        window.Close();
                        return;
                }
            }
        }

        /// <summary>
        /// The XOR result picks the part: 90 gives Days and 91 gives Seconds.
        /// </summary>
        internal static int GetTimeSpanPart(ref TimeSpan span, int a, int b)
        {
            while (true)
            {
                // Both are components, not totals: 90 seconds gives Seconds 30, and 36 hours gives
                // Days 1.
                switch (b ^ a)
                {
                    case 90:
                        return span.Days;
                    case 91:
                        return span.Seconds;
                }
            }
        }

        internal static string JoinStrings(string[] values, int a, int b)
        {
            while (true)
            {
                // Needs an XOR of 101. No separator is added, and null entries count as empty.
                switch (b ^ a)
                {
                    case 101:
                        return string.Concat(values);
                }
            }
        }

        internal static double ParseDouble(string text, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 123:
                        return Convert.ToDouble(text);
                }
            }
        }

        internal static string TrimText(string text, int a, int b)
        {
            while (true)
            {
                // Needs an XOR of 31; a null text throws.
                switch (b ^ a)
                {
                    case 31:
                        return text.Trim();
                }
            }
        }
    }
}
