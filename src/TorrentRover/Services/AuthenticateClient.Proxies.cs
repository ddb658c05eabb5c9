namespace TorrentRover.Services {
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Net;

    public partial class AuthenticateClient {

        /// <summary>
        /// Only when b XOR a is 124. True only when first is strictly longer, so equal spans give
        /// false.
        /// </summary>
        internal static bool CompareTimeSpans(TimeSpan first, TimeSpan second, int a, int b) {
            while (true) {
                switch (b ^ a) {
                    case 124:
                        return first > second;
                }
            }
        }

        /// <summary>
        /// Only when b XOR a is 66. A null operand joins as empty.
        /// </summary>
        internal static string ConcatStrings(string first, string second, int a, int b) {
            while (true) {
                switch (b ^ a) {
                    case 66:
                        return first + second;
                }
            }
        }

        /// <summary>
        /// Only when b XOR a is 93. WebRequest.Create throws for a null or malformed URL and for a
        /// scheme with no registered handler.
        /// </summary>
        internal static WebRequest CreateWebRequest(string url, int a, int b) {
            while (true) {
                switch (b ^ a) {
                    case 93:
                        return WebRequest.Create(url);
                }
            }
        }

        /// <summary>
        /// Returns the caller's token only when b XOR a is 40.
        /// </summary>
        internal static object GetUserState(AsyncCompletedEventArgs e, int a, int b) {
            while (true) {
                switch (b ^ a) {
                    case 40:
                        return e.UserState;
                }
            }
        }

        /// <summary>
        /// Only when b XOR a is 57. Parsing uses the current culture and throws FormatException on
        /// text it cannot read.
        /// </summary>
        internal static DateTime ParseDateTime(string text, int a, int b) {
            while (true) {
                switch (b ^ a) {
                    case 57:
                        return DateTime.Parse(text);
                }
            }
        }

        /// <summary>
        /// The XOR result picks the test: 57 is string.IsNullOrEmpty, 58 is File.Exists and 59 is
        /// Directory.Exists.
        /// </summary>
        internal static bool PathExistsOrEmpty(string path, int a, int b) {
            // Any other XOR result loops without returning.
            while (true) {
                switch (b ^ a) {
                    case 57:
                        return string.IsNullOrEmpty(path);
                    case 58:
                        return File.Exists(path);
                    case 59:
                        return Directory.Exists(path);
                }
            }
        }
    }
}
