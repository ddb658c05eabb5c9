/*
 * Event handlers for the main window. One stores the current TRF path in the application settings,
 * and the link handlers pass strings from MainWindow4 lookups to the shell. Another hides the
 * getting-started panel and can persist that choice, and the last re-runs a rover's latest search
 * after certain grid columns are edited.
 */
using System;
using System.Windows;
using System.Windows.Input;
using TorrentRover;

namespace Ui
{
    public partial class MainWindow5 : System.Windows.Window
    {
        private void SaveActivationState(object sender, EventArgs e)
        {
            TorrentRover.Properties.Settings.Default.LastTrfActivated = MainApplication.GetCurrentTrfPath();
        }
        private void OpenHelpLink(object sender, MouseButtonEventArgs e)
        {
            AppUtilities.OpenWithShell(MainWindow4.LoadCachedString(881668543));
        }
        private void OpenSupportLink(object sender, MouseButtonEventArgs e)
        {
            AppUtilities.OpenWithShell(MainWindow4.DecodeString(1267225855));
        }
        private void OpenForumLink(object sender, MouseButtonEventArgs e)
        {
            AppUtilities.OpenWithShell(MainWindow4.LookupString(2046535759));
        }
        private void OpenDocsLink(object sender, MouseButtonEventArgs e)
        {
            AppUtilities.OpenWithShell(MainWindow4.LoadCachedString(881668540));
        }
        private void OpenReleaseLink(object sender, MouseButtonEventArgs e)
        {
            AppUtilities.OpenWithShell(MainWindow4.DecodeString(1267225854));
        }
        private void OpenContactLink(object sender, MouseButtonEventArgs e)
        {
            AppUtilities.OpenWithShell(MainWindow4.LookupString(2046535758));
        }
        private void OpenHomeLink(object sender, MouseButtonEventArgs e)
        {
            AppUtilities.OpenWithShell(MainWindow4.LoadCachedString(881668541));
        }
        private void ApplyStartupOptions(object sender, System.Windows.RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so comparing with true treats an indeterminate (null)
            // state as unchecked.
            if (this.GettingStartedCheckBox.IsChecked == true)
            {
                TorrentRover.Properties.Settings.Default.ShowGettingStarted = false;
                // Save writes the setting to disk; the assignment alone would last only for the
                // running session.
                TorrentRover.Properties.Settings.Default.Save();
            }

            GettingStartedGrid.Visibility = Visibility.Collapsed;
            // Focus moves to the search box once the panel is hidden.
            this.searchBox.Focus();
        }

        private void OnRoverCellEditEnding(object sender, System.Windows.Controls.DataGridCellEditEndingEventArgs e)
        {
            RoverData rover;
            string columnHeader;
            bool rerunColumnEdited = false;

            // The cast expects the edited row's DataContext to be a RoverData; any other type
            // throws InvalidCastException.
            rover = (RoverData)e.Row.DataContext;

            columnHeader = e.Column.Header.ToString();

            // The header text is compared with five looked-up strings; a match with any of them
            // marks the edit as one that should rerun the search.
            if (columnHeader == MainWindow4.LookupString(2046535789)
            || columnHeader == MainWindow4.LoadCachedString(881668499)
            || columnHeader == MainWindow4.DecodeString(1267225696)
            || columnHeader == MainWindow4.LookupString(2046535857)
            || columnHeader == MainWindow4.LoadCachedString(881668530)
            )
                rerunColumnEdited = true;

            // Queued rovers are skipped even when a rerun column changed.
            if (rerunColumnEdited && rover.Status != Statuses.Queued)
            {
                if (rover.RoverSearches != null)
                    if (rover.RoverSearches.Count > 0)
                        if (System.DateTime.Now - rover.LastRoverSearch.DateLastRan > new TimeSpan(0, 0, 5))
                        {
                            rover.LastRoverSearch.UpdateTorrents();
                        }
            }
        }
    }
}
