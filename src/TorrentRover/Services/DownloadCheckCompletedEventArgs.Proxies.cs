namespace TorrentRover.Services {
    using System;
    using System.IO;
    using System.Windows;
    using System.Xml.Serialization;

    public partial class DownloadCheckCompletedEventArgs {

        /// <summary>
        /// Each helper in these files returns only when b ^ a equals its case value; any other pair
        /// keeps the loop spinning forever, so every call site must keep its own pair. Here b ^ a
        /// must be 4.
        /// </summary>
        internal static object DeserializeStream(XmlSerializer serializer, Stream stream, int a, int b) {
            while (true) {
                switch (b ^ a) {
                    case 4:
                        return serializer.Deserialize(stream);
                }
            }
        }

        /// <summary>
        /// Rounds toward positive infinity, so 2.1 gives 3 and -2.1 gives -2.
        /// </summary>
        internal static double Ceiling(double value, int a, int b) {
            while (true) {
                switch (b ^ a) {
                    case 37:
                        return Math.Ceiling(value);
                }
            }
        }

        internal static bool ParseBool(string text, int a, int b) {
            while (true) {
                switch (b ^ a) {
                    case 67:
                        return bool.Parse(text);
                }
            }
        }

        internal static void SetFileFilter(System.Windows.Forms.FileDialog dialog, string filter, int a, int b) {
            while (true) {
                switch (b ^ a) {
                    case 0:
                        dialog.Filter = filter;
                        return;
                }
            }
        }

        internal static void SetIsEnabled(UIElement element, bool value, int a, int b) {
            while (true) {
                switch (b ^ a) {
                    case 75:
                        element.IsEnabled = value;
                        return;
                }
            }
        }

        /// <summary>
        /// Convert.ToInt64 rounds halves to the even neighbour, so 2.5 gives 2 and 3.5 gives 4.
        /// Values outside the long range throw OverflowException.
        /// </summary>
        internal static long ToLong(double value, int a, int b) {
            while (true) {
                switch (b ^ a) {
                    case 62:
                        return Convert.ToInt64(value);
                }
            }
        }
    }
}
