/*
 * Shows the product name and version, then on load reveals up to three update links by comparing
 * the running version with the latest edition, beta and stable versions held on MainApplication.
 * Each link's click handler passes a string from MainWindow4 to AppUtilities.OpenWithShell. The
 * update notice is shown only when at least one link is visible.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using TorrentRover;

namespace Ui
{
    /// <summary>
    /// Interaction logic for StarterWindow.xaml
    /// </summary>
    public partial class MainWindow3 : Window
    {
        public MainWindow3()
        {
            // Must run before the subscriptions below, because it creates the named elements
            // EditionLink, BetaLink and StableLink.
            InitializeComponent();
            // Link visibility is decided on Loaded, so the MainApplication version values are read
            // when the window loads, not when it is constructed.
            this.Loaded += OnLoaded;
            EditionLink.PreviewMouseLeftButtonUp += OnEditionLinkClick;
            BetaLink.PreviewMouseLeftButtonUp += OnBetaLinkClick;
            StableLink.MouseLeftButtonUp += OnStableLinkClick;

        }

        /// <summary>
        /// Clicking a link only passes its stored value to OpenWithShell. No visibility changes
        /// here.
        /// </summary>
        void OnEditionLinkClick(object sender, MouseButtonEventArgs e) { AppUtilities.OpenWithShell(MainWindow4.LoadCachedString(881668468)); }

        /// <summary>
        /// Each handler fetches its string through a different MainWindow4 method with its own
        /// number.
        /// </summary>
        void OnStableLinkClick(object sender, MouseButtonEventArgs e) { AppUtilities.OpenWithShell(MainWindow4.DecodeString(1267225789)); }

        void OnBetaLinkClick(object sender, MouseButtonEventArgs e) { AppUtilities.OpenWithShell(MainWindow4.LookupString(2046535933)); }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            TitleText.Text = AppUtilities.GetProductName();
            VersionText.Text = AppUtilities.GetProductVersion();
            if (AppUtilities.GetProductName() == MainWindow4.DecodeString(1267225788))
            {
                // The edition link needs the title to match the stored value and all three
                // comparisons against LatestEditionVersion to hold. If any one fails, the link stays
                // collapsed.
                if (AppUtilities.IsVersionNewer(MainApplication.LatestEditionVersion, AppUtilities.GetProductVersion()) && AppUtilities.IsVersionNewer(MainApplication.LatestEditionVersion, MainApplication.LatestBetaVersion) && AppUtilities.IsVersionNewer(MainApplication.LatestEditionVersion, MainApplication.LatestStableVersion))
                {
                    EditionLink.Visibility = Visibility.Visible;
                }
            }
            // The beta link needs this setting on and both comparisons to hold, so a beta that
            // doesn't pass the check against LatestStableVersion stays hidden.
            if (TorrentRover.Properties.Settings.Default.CheckForBetaVersions)
                if (AppUtilities.IsVersionNewer(MainApplication.LatestBetaVersion, AppUtilities.GetProductVersion()) && AppUtilities.IsVersionNewer(MainApplication.LatestBetaVersion, MainApplication.LatestStableVersion))
                    BetaLink.Visibility = Visibility.Visible;
            // The stable link checks only the running version, so it can show alongside the beta
            // link.
            if (TorrentRover.Properties.Settings.Default.CheckForStableVersions)
                if (AppUtilities.IsVersionNewer(MainApplication.LatestStableVersion, AppUtilities.GetProductVersion()))
                    StableLink.Visibility = Visibility.Visible;
            // This must come after the three checks because it reads the visibility they set.
            if (EditionLink.Visibility == Visibility.Visible || BetaLink.Visibility == Visibility.Visible || StableLink.Visibility == Visibility.Visible)
                UpdateNotice.Visibility = Visibility.Visible;
        }
    }
}
