using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Media;

namespace Ui
{
    public partial class IntTextConverter
    {
        internal static bool ActivateWindow(Window window, int a, int b)
        {
            while (true)
            {
                // Needs an XOR of 3. Activate returns false when the window could not be brought
                // forward.
                switch (b ^ a)
                {
                    case 3:
                        return window.Activate();
                }
            }
        }

        internal static bool CompareTimeSpans(TimeSpan first, TimeSpan second, int a, int b)
        {
            while (true)
            {
                // Needs an XOR of 105. The test is strict, so equal spans give false.
                switch (b ^ a)
                {
                    case 105:
                        return first < second;
                }
            }
        }

        internal static ProcessModule GetMainModule(Process process, int a, int b)
        {
            while (true)
            {
                // Needs an XOR of 20. MainModule can throw for a process whose modules cannot be
                // read.
                switch (b ^ a)
                {
                    case 20:
                        return process.MainModule;
                }
            }
        }

        internal static Stream GetResponseStream(WebResponse response, int a, int b)
        {
            while (true)
            {
                // Needs an XOR of 86; other pairs never return.
                switch (b ^ a)
                {
                    case 86:
                        return response.GetResponseStream();
                }
            }
        }

        /// <summary>
        /// The XOR result picks the test: 44 is equality, 45 StartsWith, 46 Contains and 47
        /// EndsWith.
        /// </summary>
        internal static bool MatchText(string text, string value, int a, int b)
        {
            while (true)
            {
                // Only 44 tolerates a null text, while the other three throw on it. StartsWith and
                // EndsWith here use the current culture; == and Contains compare ordinally.
                switch (b ^ a)
                {
                    case 44:
                        return text == value;
                    case 45:
                        return text.StartsWith(value);
                    case 46:
                        return text.Contains(value);
                    case 47:
                        return text.EndsWith(value);
                }
            }
        }

        /// <summary>
        /// An XOR of 90 gives Black and 92 gives Gray.
        /// </summary>
        internal static Color PickColor(int a, int b)
        {
            while (true)
            {
                // Any other XOR loops forever, so there is no default colour.
                switch (b ^ a)
                {
                    case 90:
                        return Colors.Black;
                    case 92:
                        return Colors.Gray;
                }
            }
        }
    }
}
