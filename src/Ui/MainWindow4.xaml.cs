using System.Windows;

namespace Ui
{
    /// <summary>
    /// The window shown at start until the terms are accepted (Settings.IsLegalAccepted).
    /// </summary>
    public partial class MainWindow4
    {
        public MainWindow4()
        {
            InitializeComponent();
        }

        private void AcceptLegal(object sender, RoutedEventArgs e)
        {
            // Saved at once so the choice survives a restart.
            TorrentRover.Properties.Settings.Default.IsLegalAccepted = true;
            TorrentRover.Properties.Settings.Default.Save();
            MainWindow5 main = new MainWindow5();
            // The new window becomes the main window and is shown before this one closes, so
            // closing it never leaves the app without an open window.
            Application.Current.MainWindow = main;
            main.Show();
            this.Close();
        }

        private void DeclineLegal(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }
    }
}
