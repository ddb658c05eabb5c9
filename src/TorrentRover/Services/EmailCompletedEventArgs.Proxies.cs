namespace TorrentRover.Services {
    using System.Windows;

    public partial class EmailCompletedEventArgs {

        internal static void SetAutoUpgradeEnabled(System.Windows.Forms.FileDialog dialog, bool value, int a, int b) {
            while (true) {
                switch (b ^ a) {
                    case 48:
                        dialog.AutoUpgradeEnabled = value;
                        return;
                }
            }
        }

        /// <summary>
        /// Setting Handled to true keeps the routed event from reaching later handlers, except
        /// those registered to receive handled events.
        /// </summary>
        internal static void SetHandled(RoutedEventArgs e, bool value, int a, int b) {
            while (true) {
                switch (b ^ a) {
                    case 25:
                        e.Handled = value;
                        return;
                }
            }
        }
    }
}
