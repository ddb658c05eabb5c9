/*
 * Refreshes the main window's status bar, runs deferred collection actions and keeps the episode
 * combo box in step with the selected rover. RefreshStatusDisplay ties most of it together. It
 * reloads settings, may bring the window forward, rebuilds the countdown text through
 * ShowTimeRemaining and flips control colours between pairs. It then runs at most one pending
 * load, close, exit or save, but only while no load or save is in progress. AddOrSelectEpisode and
 * OnShowSelectionChanged both end in UpdateEpisodeComboState, which enables the search combo only
 * when the selected rover has two or more searches.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using TorrentRover;
using TorrentRover.Services;

namespace Ui
{
    public partial class MainWindow5 : Window
    {
        /// <summary>
        /// Chooses one of three texts for StatusText2. If syncTime passes IsRecentDate, the span is
        /// computed from syncTime. Otherwise, if activityTime passes IsWithinWindow with interval,
        /// the span is computed from activityTime offset by interval. Otherwise a fixed looked-up
        /// string is shown.
        /// </summary>
        public void ShowTimeRemaining(DateTime syncTime, DateTime activityTime, TimeSpan interval)
        {
            if (IsRecentDate(syncTime))
            {
                TimeSpan duration = GetIHRegexesCompletedEventArgs.GetElapsed(syncTime, ResourceStrings.GetNow(787, 768), 209, 239);

                // Every part is read from duration by ref, so a helper may change duration between
                // reads; the element order of this array therefore matters, not only the display
                // order.
                StatusText2.Text = string.Concat(new string[]
                {
                    LongToStringConverter.GetTimeSpanPart(ref duration, 683, 753).ToString(),
                    MainWindow4.LoadCachedString(881668417),
                    MainWindow3.GetTimeComponent(ref duration, 158, 200).ToString(MainWindow4.DecodeString(1267225805)),
                    MainWindow4.LookupString(2046535843),
                    MainWindow3.GetTimeComponent(ref duration, 567, 608).ToString(MainWindow4.LoadCachedString(881668422)),
                    MainWindow4.DecodeString(1267225804),
                    LongToStringConverter.GetTimeSpanPart(ref duration, 477, 390).ToString(MainWindow4.LookupString(2046535842))
                });
            }
            else if (IsWithinWindow(activityTime, interval))
            {
                // Unlike the first branch, the last two parts here come straight from
                // duration.Minutes and duration.Seconds rather than through ref helpers.
                TimeSpan duration = GetIHRegexesCompletedEventArgs.GetElapsed(MainWindow3.OffsetDate(activityTime, interval, 615, 529), ResourceStrings.GetNow(762, 745), 138, 180);

                StatusText2.Text = string.Concat(new string[]
                {
                    LongToStringConverter.GetTimeSpanPart(ref duration, 847, 789).ToString(),
                    MainWindow4.LookupString(2046535845),
                    MainWindow3.GetTimeComponent(ref duration, 390, 464).ToString(MainWindow4.DecodeString(1267225805)),
                    MainWindow4.LoadCachedString(881668423),
                    duration.Minutes.ToString(MainWindow4.LookupString(2046535842)),
                    MainWindow4.DecodeString(1267225804),
                    duration.Seconds.ToString(MainWindow4.LoadCachedString(881668422))
                });
            }
            else
            {
                StatusText2.Text = MainWindow4.LoadCachedString(881668416);
            }
        }

        /// <summary>
        /// Shows a fixed string when nextTime is recent, the remaining count when total exceeds
        /// processed, and another fixed string otherwise; for example total 10 and processed 7
        /// display "3".
        /// </summary>
        public void ShowProgress(DateTime nextTime, int total, int processed)
        {
            if (IsRecentDate(nextTime))
                TimeText.Text = MainWindow4.DecodeString(1267225803);
            else if (IsGreaterThan(total, processed))
                TimeText.Text = (total - processed).ToString();
            else
                TimeText.Text = MainWindow4.LookupString(2046535844);
        }

        /// <summary>
        /// Colour and IsChecked are always set together, so the checkbox's appearance matches its
        /// state.
        /// </summary>
        public void UpdateActiveCheckBox(bool isActive)
        {
            if (isActive)
            {
                ActiveCheckBox.Foreground = new SolidColorBrush(SearchWindow.GetStatusColor(789, 849));
                ActiveCheckBox.IsChecked = true;
            }
            else
            {
                ActiveCheckBox.Foreground = new SolidColorBrush(SearchWindow.GetStatusColor(743, 676));
                ActiveCheckBox.IsChecked = false;
            }
        }

        /// <summary>
        /// Runs as a periodic event handler; Reload makes each tick read settings written elsewhere
        /// rather than stale cached values.
        /// </summary>
        private void RefreshStatusDisplay(object sender, EventArgs e)
        {
            TorrentRover.Properties.Settings.Default.Reload();

            // Activation happens only when TrfToActivate passes the path check and equals the
            // current path after both are lowercased, so differences in case alone do not block
            // it.
            if (!AuthenticateClient.PathExistsOrEmpty(TorrentRover.Properties.Settings.Default.TrfToActivate, 895, 838)
                && IntTextConverter.MatchText(TitleTextExtensions.ToLowerSafe(MainApplication.GetCurrentTrfPath()), TitleTextExtensions.ToLowerSafe(TorrentRover.Properties.Settings.Default.TrfToActivate), 362, 326))
            {
                IntTextConverter.ActivateWindow(this, 901, 902);
                this.Focus();
                // Clearing and saving the request makes activation happen once; without this every
                // later tick would refocus the window.
                TorrentRover.Properties.Settings.Default.TrfToActivate = string.Empty;
                TorrentRover.Properties.Settings.Default.Save();
            }

            // The status text is rebuilt only when it currently equals a particular looked-up
            // string or fails the foreground check; otherwise the existing text stays.
            if (Email2CompletedEventArgs.CompareText(StatusText2.Text, MainWindow4.LookupString(2046535847), 259, 343) || !AppUtilities.HasVisibleTextBlockForeground(StatusText2))
            {
                ShowTimeRemaining(MainApplication.LastSyncTime, MainApplication.LastActivityTime, MainApplication.RetryInterval);
                UpdateStatusColors();
            }

            UpdateButtonVisibility();

            // Each block swaps a control's brush between two colours on successive ticks, giving a
            // blink; a brush matching neither colour is left unchanged. Each foreground must be a
            // SolidColorBrush for the Color read to work.
            if ((EnabledCheckBox.Foreground as SolidColorBrush).Color == SearchWindow.GetStatusColor(354, 289))
                EnabledCheckBox.Foreground = new SolidColorBrush(PaymentWindow.PickColor(370, 369));
            else if ((EnabledCheckBox.Foreground as SolidColorBrush).Color == PaymentWindow.PickColor(247, 244))
                EnabledCheckBox.Foreground = new SolidColorBrush(SearchWindow.GetStatusColor(611, 544));

            if ((ActiveCheckBox.Foreground as SolidColorBrush).Color == SearchWindow.GetStatusColor(533, 598))
                ActiveCheckBox.Foreground = new SolidColorBrush(PaymentWindow.PickColor(344, 347));
            else if ((ActiveCheckBox.Foreground as SolidColorBrush).Color == PaymentWindow.PickColor(841, 842))
                ActiveCheckBox.Foreground = new SolidColorBrush(SearchWindow.GetStatusColor(806, 869));

            // TimeText moves from one colour to another, and from transparent to red; it is not a
            // simple two-way swap like the others.
            if ((TimeText.Foreground as SolidColorBrush).Color == SearchWindow.GetStatusColor(543, 604))
                TimeText.Foreground = new SolidColorBrush(PaymentWindow.PickColor(180, 183));
            else if ((TimeText.Foreground as SolidColorBrush).Color == Colors.Transparent)
                TimeText.Foreground = new SolidColorBrush(Colors.Red);

            // StatusText2 alternates between red and transparent on every tick.
            if ((StatusText2.Foreground as SolidColorBrush).Color == Colors.Red)
                StatusText2.Foreground = new SolidColorBrush(Colors.Transparent);
            else if ((StatusText2.Foreground as SolidColorBrush).Color == Colors.Transparent)
                StatusText2.Foreground = new SolidColorBrush(Colors.Red);

            // Pending work waits while rovers are being saved or loaded. Only the first matching
            // action runs per tick, in the order load, close, exit, save. hasPendingAction is
            // cleared afterwards even when no branch ran.
            if (hasPendingAction && !MainApplication.IsSavingRovers && !MainApplication.IsLoadingRovers)
            {
                if (loadPending && !string.IsNullOrEmpty(pendingLoadPath))
                {
                    LoadRovers(pendingLoadPath, true);
                    // Load flags are cleared after the call so the same file is not loaded again
                    // on the next tick.
                    loadPending = false;
                    pendingLoadPath = null;
                }
                else if (closeCollectionPending)
                {
                    CloseRovers(null, null);
                    closeCollectionPending = false;
                }
                else if (MainApplication.IsExiting)
                {
                    Close();
                    // IsExiting is reset after Close so the exit branch does not repeat.
                    MainApplication.IsExiting = false;
                }
                else if (MainApplication.IsStartupComplete)
                {
                    SaveRovers(false);
                }

                hasPendingAction = false;
            }

            if (MainApplication.IsStartupComplete && !MainApplication.IsSyncing)
            {
                // Setting IsSyncing around the call keeps a later tick from starting a second sync
                // while this one runs.
                MainApplication.IsSyncing = true;
                AppUtilities.SyncRoverSearches();
                MainApplication.IsSyncing = false;
            }
        }

        /// <summary>
        /// Acts on the application's main window, not necessarily this instance, and does nothing
        /// unless that window is a MainWindow5 and this grid has a selection. With a null or
        /// one-item search list the combo is disabled; with two or more searches it is enabled.
        /// </summary>
        public void UpdateEpisodeComboState()
        {
            if (!(Application.Current.MainWindow is MainWindow5))
                return;

            if (roversGrid.SelectedItem == null)
                return;

            if ((roversGrid.SelectedItem as RoverData).RoverSearches != null && (roversGrid.SelectedItem as RoverData).RoverSearches.Count >= 2)
                (Application.Current.MainWindow as MainWindow5).searchComboBox.IsEnabled = true;
            else
                (Application.Current.MainWindow as MainWindow5).searchComboBox.IsEnabled = false;
        }

        /// <summary>
        /// Advances to the episode after search in one of three ways. If search is the parent's
        /// last entry, a new entry for Episode + 1 is appended and searched. If the next entry is
        /// already Episode + 1, only the selection moves. Otherwise a new entry is inserted right
        /// after search and searched. For example, with episodes 3 and 5, calling on 3 inserts 4
        /// between them. The combo moves only when it currently shows search.
        /// </summary>
        public void AddOrSelectEpisode(RoverSearch search)
        {
            if (search.Parent == null || search.Parent.RoverSearches == null)
                return;

            if (search.Parent.LastRoverSearch == search)
            {
                search.Parent.RoverSearches.Add(new RoverSearch
                {
                    ignoreTorrents_CollectionChanged = false,
                    Season = search.Season,
                    Episode = search.Episode + 1
                });

                if (searchComboBox.SelectedItem is RoverSearch && searchComboBox.SelectedItem as RoverSearch == search)
                    searchComboBox.SelectedIndex = searchComboBox.SelectedIndex + 1;

                AppUtilities.RunRoverSearch(search.Parent.LastRoverSearch);
            }
            else if (search.Episode + 1 == search.Parent.RoverSearches[search.Parent.GetRoverSearchIndex(search) + 1].Episode)
            {
                if (searchComboBox.SelectedItem is RoverSearch && searchComboBox.SelectedItem as RoverSearch == search)
                    searchComboBox.SelectedIndex += 1;
            }
            else
            {
                search.Parent.RoverSearches.Insert(search.Parent.GetRoverSearchIndex(search) + 1, new RoverSearch
                {
                    ignoreTorrents_CollectionChanged = false,
                    Season = search.Season,
                    Episode = search.Episode + 1
                });

                // The new entry is located again by index after the insert, because the insert
                // shifted every later item.
                if (searchComboBox.SelectedItem is RoverSearch && searchComboBox.SelectedItem as RoverSearch == search)
                    searchComboBox.SelectedItem = search.Parent.RoverSearches[search.Parent.GetRoverSearchIndex(search) + 1];

                AppUtilities.RunRoverSearch(search.Parent.RoverSearches[search.Parent.GetRoverSearchIndex(search) + 1]);
            }

            UpdateEpisodeComboState();
        }

        /// <summary>
        /// Acts only when RoverData rows were added or removed. With no selection the rover is
        /// cleared; otherwise the combo jumps to the rover's last search. The combo state and cell
        /// focus are updated for every selection change.
        /// </summary>
        private void OnShowSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if ((e.AddedItems != null && e.AddedItems.Count > 0 && e.AddedItems[0] is RoverData)
                || (e.RemovedItems != null && e.RemovedItems.Count > 0 && e.RemovedItems[0] is RoverData))
            {
                if (roversGrid.SelectedItem == null)
                    AppUtilities.SelectRover(null);

                if (roversGrid.SelectedItem != null && (roversGrid.SelectedItem as RoverData).RoverSearches != null)
                    searchComboBox.SelectedItem = (roversGrid.SelectedItem as RoverData).LastRoverSearch;
            }

            UpdateEpisodeComboState();
            ScheduleRoverCellFocus();
        }

        private void ApplyVisibilitySettings()
        {
            // Settings are saved before the visibility flags are applied, so the saved values
            // match the layout shown.
            TorrentRover.Properties.Settings.Default.Save();

            mainMenu.Visibility = TorrentRover.Properties.Settings.Default.IsVisibleMenu ? Visibility.Visible : Visibility.Collapsed;
            toolBarGrid.Visibility = TorrentRover.Properties.Settings.Default.IsVisibleToolbar ? Visibility.Visible : Visibility.Collapsed;
            StatusBarGrid.Visibility = TorrentRover.Properties.Settings.Default.IsVisibleStatusBar ? Visibility.Visible : Visibility.Collapsed;
            categoryListGrid.Visibility = TorrentRover.Properties.Settings.Default.IsVisibleCategoryList ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
