/*
 * Runs the main window's tray icon, its window, tooltip and taskbar texts, and the adding of new
 * rovers typed into the search box. InitializeTray builds the shared MainApplication.TrayIcon once
 * and wires its mouse and balloon events. Those events lead to RestoreWindows or the context menu.
 * On every call it matches the taskbar and tray visibility to the window state and the settings.
 * UpdateTitleAndTooltip reads MainApplication.TrayIcon, so it must run after InitializeTray has
 * created it. AddRover appends to the rovers collection, whose changes OnRoversChanged uses to
 * keep ranks contiguous.
 */
using System;
using System.Windows;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Input;
using Hardcodet.Wpf.TaskbarNotification;
using TorrentRover;
using TorrentRover.Properties;

namespace Ui
{
    public partial class MainWindow5 : System.Windows.Window
    {
        #region Private Event Handlers

        /// <summary>
        /// Keeps each rover's Rank contiguous after a removal and records the new count as
        /// RoverCount. With ranks 1..5, removing rank 2 turns 3, 4 and 5 into 2, 3 and 4.
        /// </summary>
        void OnRoversChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The count is stored on every kind of change, not only on removals.
            MainApplication.RoverCount = rovers.Count;

            // FocusRoverGrid is queued on the dispatcher to run later, rather than inside this
            // change notification.
            Application.Current.Dispatcher.BeginInvoke(new Action(FocusRoverGrid), new object[0]);

            if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null && e.OldItems.Count >= 1)
            {
                // Each removed item lowers by one every remaining rank above its own Rank.
                foreach (RoverData removed in e.OldItems)
                    foreach (var item in rovers)
                    {
                        if (item.Rank > removed.Rank)
                            item.Rank -= 1;
                    }
            }
        }

        /// <summary>
        /// The null sender and args are harmless because InitializeTray never reads them.
        /// </summary>
        public void RefreshView()
        {
            InitializeTray(null, null);
        }

        /// <summary>
        /// The icon is created and its events hooked only on the first call, so repeated calls
        /// never stack handlers.
        /// </summary>
        void InitializeTray(object sender, EventArgs e)
        {
            if (MainApplication.TrayIcon == null)
            {
                MainApplication.TrayIcon = new TaskbarIcon();
                // The tray uses the icon associated with the entry assembly's executable.
                MainApplication.TrayIcon.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Assembly.GetEntryAssembly().Location);

                MainApplication.TrayIcon.TrayLeftMouseUp += OnTrayMouseClick;
                MainApplication.TrayIcon.TrayRightMouseUp += OnTrayContextMenuOpen;
                // A double click always restores the windows; a right-button release only opens
                // the context menu.
                MainApplication.TrayIcon.TrayMouseDoubleClick += OnTrayOpenClicked;
                // This has to follow the TrayIcon assignment, because UpdateTitleAndTooltip reads
                // TrayIcon.TrayToolTip.
                UpdateTitleAndTooltip();
                MainApplication.TrayIcon.TrayBalloonTipClicked += OnTrayBalloonTipClicked;
            }

            bool IsMinimized = WindowState == WindowState.Minimized;

            // Minimizing this window minimizes every window of the application with it.
            if (IsMinimized)
                foreach (Window item in Application.Current.Windows)
                    item.WindowState = WindowState.Minimized;

            // Hidden from the taskbar while closed to the tray, or while minimized with MinimizeToTray on.
            ShowInTaskbar = !MainApplication.IsClosedToTray && (!Settings.Default.MinimizeToTray || !IsMinimized);
            // AlwaysShowTray takes precedence. Otherwise the icon shows only when MinimizeToTray
            // is on and the window is minimized. For example, with AlwaysShowTray false,
            // MinimizeToTray true and a normal window, the icon is Collapsed.
            MainApplication.TrayIcon.Visibility = Settings.Default.AlwaysShowTray ? Visibility.Visible : Settings.Default.MinimizeToTray ? IsMinimized ? Visibility.Visible : Visibility.Collapsed : Visibility.Collapsed;

            if (IsMinimized)
            {
                // IsTrayNoticeShown is set after the first balloon, so the notice appears only once and
                // not on every minimize.
                if (!MainApplication.IsTrayNoticeShown)
                    if (Settings.Default.MinimizeToTray)
                    {
                        MainApplication.TrayIcon.ShowBalloonTip("Torrent Rover", "Torrent Rover has been minimized to the tray!", BalloonIcon.Info);
                        MainApplication.IsTrayNoticeShown = true;
                    }
            }
        }

        public void UpdateTitleAndTooltip()
        {
            // The title is reset to the product name on each call, so the appends below never pile
            // up across calls.
            Title = AppUtilities.GetProductName();

            if (Settings.Default.ShowSearchInTitle && searchComboBox.SelectedItem != null)
                Title = Title + MainWindow4.DecodeString(1267225652) + (searchComboBox.SelectedItem as RoverSearch).Search;

            if (Settings.Default.ShowRoversFileInTitle && !string.IsNullOrWhiteSpace(MainApplication.GetCurrentTrfPath()))
                Title = Title + MainWindow4.LookupString(2046535783) + MainApplication.GetCurrentTrfPath();

            // The existing tooltip is reused. A new StatusView is built only when none is attached
            // yet, and it is attached further down.
            StatusView toolTip = null;

            if (MainApplication.TrayIcon.TrayToolTip == null)
                toolTip = new StatusView();
            else
                toolTip = (StatusView)MainApplication.TrayIcon.TrayToolTip;

            toolTip.StatusLabel.Text = AppUtilities.GetProductName();
            // The label is reset to a fixed string on each call before the optional parts are
            // appended.
            toolTip.TitleLabel.Text = MainWindow4.DecodeString(1267225651);

            if (Settings.Default.ShowRoversFileInTooltip && !string.IsNullOrWhiteSpace(MainApplication.GetCurrentTrfPath()))
                toolTip.TitleLabel.Text = toolTip.TitleLabel.Text + MainApplication.GetCurrentTrfPath();

            // A newline is inserted only when the label already holds text, so an empty label gets
            // no leading blank line.
            if (Settings.Default.ShowSearchInTooltip && searchComboBox.SelectedItem != null)
                toolTip.TitleLabel.Text = toolTip.TitleLabel.Text + (string.IsNullOrWhiteSpace(toolTip.TitleLabel.Text) ? (searchComboBox.SelectedItem as RoverSearch).Search : "\n" + (searchComboBox.SelectedItem as RoverSearch).Search);

            // An empty label is collapsed so the tooltip shows no blank row.
            if (!string.IsNullOrEmpty(toolTip.TitleLabel.Text))
                  toolTip.TitleLabel.Visibility = Visibility.Visible;

            else toolTip.TitleLabel.Visibility = Visibility.Collapsed;

            if (MainApplication.TrayIcon.TrayToolTip == null)
                MainApplication.TrayIcon.TrayToolTip = toolTip;

            // The taskbar description follows the tooltip settings, not the title settings, and
            // puts each extra part on its own line.
            taskbarInfo.Description = AppUtilities.GetProductName();

            if (Settings.Default.ShowRoversFileInTooltip)
                if (!string.IsNullOrEmpty(MainApplication.GetCurrentTrfPath()))
                    taskbarInfo.Description = taskbarInfo.Description + "\n" + MainApplication.GetCurrentTrfPath();

            if (Settings.Default.ShowSearchInTooltip)
                if (searchComboBox.SelectedItem != null)
                    taskbarInfo.Description = taskbarInfo.Description + "\n" + (searchComboBox.SelectedItem as RoverSearch).Search;
        }

        void OnTrayBalloonTipClicked(object sender, RoutedEventArgs e)
        {
            RestoreWindows();
        }

        void OnTrayOpenClicked(object sender, RoutedEventArgs e)
        {
            RestoreWindows();
        }

        void OnTrayContextMenuOpen(object sender, RoutedEventArgs e)
        {
            // The menu is looked up from the window's resources on each open. FindResource throws
            // if the key is not found.
            MainApplication.TrayIcon.ContextMenu = (ContextMenu)this.FindResource(MainWindow4.LoadCachedString(881668510));
            MainApplication.TrayIcon.ContextMenu.IsOpen = true;
        }

        void OnTrayMouseClick(object sender, RoutedEventArgs e)
        {
            // A single left click restores the windows only when SingleClickTrayToOpen is on.
            // Otherwise double click is needed.
            if (Settings.Default.SingleClickTrayToOpen)
            {
                RestoreWindows();
            }
        }

        void RestoreWindows()
        {
            // Restoring clears the closed-to-tray state before the windows are brought back.
            MainApplication.IsClosedToTray = false;

            // Every window is activated. Only the minimized ones have their state changed, back to
            // Normal.
            foreach (Window window in Application.Current.Windows)
            {
                if (window.WindowState == WindowState.Minimized)
                    window.WindowState = WindowState.Normal;

                window.Activate();
            }
        }

        private void OnExitClick(object sender, RoutedEventArgs e)
        {
            // The flag is set before Close so it is already true when the closing handlers run.
            MainApplication.IsExiting = true;
            Close();
        }

        private void OnSearchKeyDown(object sender, KeyEventArgs e)
        {
            // Enter with blank text is not marked handled, so it continues to other handlers.
            if (e.Key == Key.Return && !string.IsNullOrWhiteSpace(searchBox.Text))
            {
                AddRover(searchBox.Text);

                e.Handled = true;
            }
        }

        private void OnCategoryBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return && !string.IsNullOrWhiteSpace(searchBox.Text))
            {
                AddRover(searchBox.Text);
                // Unlike the search box handler, this one also moves focus back to the search box
                // for the next entry.
                searchBox.Focus();

                e.Handled = true;
            }
        }

        private void OnAddButtonClick(object sender, RoutedEventArgs e)
        {
            // No blank check is needed here, because AddRover returns early on blank input.
            AddRover(searchBox.Text);
            searchBox.Focus();

            e.Handled = true;
        }

        public void AddRover(string search)
        {
            // Null, empty or whitespace-only input adds nothing and leaves the search box
            // untouched.
            if (string.IsNullOrWhiteSpace(search))
                return;

            // The box is cleared first. The text is already held in the search parameter.
            searchBox.Text = string.Empty;

            // New rovers start queued, run once, take no action and use the selected category.
            // Rank puts them last: with 3 rovers the new one gets Rank 4.
            RoverData result = new RoverData()
            {
                Action = Actions.None,
                HowOften = HowOftens.Once,
                Category = (string)categoryBox.SelectedItem,
                Search = search,
                Status = Statuses.Queued,
                UseAutoActionLimit = false,
                Rank = (rovers == null ? 0 : rovers.Count) + 1
            };

            AppUtilities.LogRoverData(result, logType.add, null);

            if (result.RoverSearches == null)
                result.RoverSearches = new System.Collections.ObjectModel.ObservableCollection<RoverSearch>();

            // Each new rover is seeded with one empty RoverSearch.
            result.RoverSearches.Add(new RoverSearch() { ignoreTorrents_CollectionChanged = false });

            // The collection is created lazily if it does not exist yet. Rank was computed above
            // from the count, or is 1 when it did not exist.
            if (rovers == null)
                rovers = new System.Collections.ObjectModel.ObservableCollection<RoverData>();

            rovers.Add(result);

            // The new row is selected in the grid before the counters are refreshed and the rover
            // is processed and selected.
            roversGrid.SelectedItem = result;

            AppUtilities.RefreshCounters();
            AppUtilities.ProcessRoverData(result);
            AppUtilities.SelectRover(result);
        }

        private void OnRoverSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ApplyRoverFilter();
        }

        public void ApplyRoverFilter()
        {
            if (roversGrid != null)
                roversGrid.Items.Filter = new Predicate<object>(MatchesRoverFilter);
        }
        #endregion
    }
}
