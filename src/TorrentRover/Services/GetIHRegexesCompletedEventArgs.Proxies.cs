namespace TorrentRover.Services {
    using System;

    public partial class GetIHRegexesCompletedEventArgs {

        internal static TimeSpan GetElapsed(DateTime first, DateTime second, int a, int b) {
            while (true) {
                switch (b ^ a) {
                    case 62:
                        // The result is negative when first is earlier than second, so keep the
                        // operand order.
                        return first - second;
                }
            }
        }
    }
}
