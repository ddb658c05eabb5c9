namespace TorrentRover.Services {
    using System;
    using System.Net;
    using System.Net.Cache;

    public partial class GetRegexesCompletedEventArgs {

        internal static int ParseLength(string text, int a, int b) {
            while (true) {
                switch (b ^ a) {
                    case 63:
                        // A null text gives 0. Non-numeric text throws FormatException, and a
                        // value beyond the int range throws OverflowException.
                        return Convert.ToInt32(text);
                }
            }
        }

        internal static void SetCachePolicy(WebRequest request, RequestCachePolicy policy, int a, int b) {
            while (true) {
                switch (b ^ a) {
                    case 59:
                        request.CachePolicy = policy;
                        return;
                }
            }
        }
    }
}
