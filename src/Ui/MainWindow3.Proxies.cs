using System;
using System.Text;
using System.Windows;

namespace Ui
{
    public partial class MainWindow3
    {
        /// <summary>
        /// The XOR result picks the part: 86 gives Hours and 87 gives Minutes.
        /// </summary>
        internal static int GetTimeComponent(ref TimeSpan span, int a, int b)
        {
            while (true)
            {
                // Components, not totals: 26 hours gives Hours 2, and 90 minutes gives Minutes 30.
                switch (b ^ a)
                {
                    case 86:
                        return span.Hours;
                    case 87:
                        return span.Minutes;
                }
            }
        }

        internal static Encoding GetUnicodeEncoding(int a, int b)
        {
            while (true)
            {
                // Needs an XOR of 75. Encoding.Unicode is UTF-16 little-endian.
                switch (b ^ a)
                {
                    case 75:
                        return Encoding.Unicode;
                }
            }
        }

        /// <summary>
        /// The XOR result picks the direction: 117 subtracts the span and 118 adds it.
        /// </summary>
        internal static DateTime OffsetDate(DateTime date, TimeSpan span, int a, int b)
        {
            while (true)
            {
                // The result keeps the date's Kind, and it throws if it falls outside the DateTime
                // range.
                switch (b ^ a)
                {
                    case 117:
                        return date - span;
                    case 118:
                        return date + span;
                }
            }
        }

        internal static MessageBoxResult ShowMessage(string text, int a, int b)
        {
            while (true)
            {
                // Needs an XOR of 72. The box blocks until it is closed, and its result is
                // returned.
                switch (b ^ a)
                {
                    case 72:
                        return MessageBox.Show(text);
                }
            }
        }
    }
}
