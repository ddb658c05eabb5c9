namespace TorrentRover.Services {
    using System.Windows.Controls;

    public partial class GetPaymentOptionsCompletedEventArgs {

        /// <summary>
        /// Returns only when b ^ a is 71; any other pair never returns.
        /// </summary>
        internal static void SetText(TextBlock textBlock, string text, int a, int b) {
            while (true) {
                switch (b ^ a) {
                    case 71:
                        textBlock.Text = text;
                        return;
                }
            }
        }
    }
}
