/*
 * Handles the main window's torrent commands and view toggles. Most commands pair a Can...
 * handler, which sets CanExecute, with a handler that does the work. The torrent commands work on
 * the list that DoubleToStringConverter.GetSelectedItems returns for torrentGrid, and they read
 * that list again on each use. Delete removes rows from the grid's items source and then, matching
 * by GUID, from each torrent's grandparent list. Unfinish resets IsFinished and syncs it, while
 * files and comments open one owned window per torrent. The view toggles flip a persisted
 * visibility setting and then call ApplyVisibilitySettings.
 */
namespace Ui
{
    public partial class MainWindow5 : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        /// <summary>
        /// Deletes in two passes: first from the grid's items source, then by GUID from the
        /// grandparent's torrent list. e is marked handled whether or not the user confirmed.
        /// </summary>
        private void DeleteSelectedTorrents(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            global::System.Collections.ObjectModel.ObservableCollection<global::TorrentRover.TorrentData> deletedTorrents;
            int selectedIndex;
            global::System.Collections.ObjectModel.ObservableCollection<global::TorrentRover.TorrentData> roverTorrents;
            int roverIndex;
            // titles holds the confirmation text. Titles are added to it only when
            // ConfirmOnDeleteTorrent is on, because that is the only case in which the dialog is
            // shown.
            string titles = global::Ui.MainWindow4.LoadCachedString(881668461);
            if (global::TorrentRover.Properties.Settings.Default.ConfirmOnDeleteTorrent)
            {
                int index = 0;
                // The loop adds at most 21 titles (indexes 0 through 20). After the 21st it
                // appends one more string and stops, so a large selection does not lengthen the
                // message further.
                for (index = 0; index < global::Ui.DoubleToStringConverter.GetSelectedItems(torrentGrid, 913, 903).Count; index++)
                {
                    titles = global::TorrentRover.PaymentOption.ReplaceOrConcat(titles, (global::Ui.DoubleToStringConverter.GetSelectedItems(torrentGrid, 556, 570)[index] as global::TorrentRover.TorrentData).Title, global::Ui.MainWindow4.LookupString(2046535921), 426, 405);
                    if (index == 20)
                    {
                        titles = global::TorrentRover.Services.AuthenticateClient.ConcatStrings(titles, global::Ui.MainWindow4.DecodeString(1267225775), 975, 909);
                        break;
                    }
                }
            }
            if (!global::TorrentRover.Services.AuthenticateClient.PathExistsOrEmpty(titles, 662, 687))
            {
                titles = global::TorrentRover.PaymentOption.ReplaceOrConcat(titles, global::Ui.MainWindow4.DecodeString(1267225774), global::Ui.MainWindow4.LoadCachedString(881668461), 526, 560);
            }
            // Because of the short-circuit, ShowMessage is called only when confirmation is on.
            // Deletion goes ahead when confirmation is off or the answer is Yes, and a No answer
            // leaves everything unchanged.
            if (!global::TorrentRover.Properties.Settings.Default.ConfirmOnDeleteTorrent || global::Ui.SearchWindow.ShowMessage(global::TorrentRover.Services.AuthenticateClient.ConcatStrings(global::Ui.MainWindow4.LookupString(2046535920), titles, 915, 977), global::Ui.MainWindow4.DecodeString(1267225773), global::System.Windows.MessageBoxButton.YesNo, global::System.Windows.MessageBoxImage.Question, global::System.Windows.MessageBoxResult.Yes, 89, 34) == global::System.Windows.MessageBoxResult.Yes)
            {
                // The rows are copied before any removal, because removing rows changes what
                // GetSelectedItems returns. The GUID pass below works from this copy.
                deletedTorrents = new global::System.Collections.ObjectModel.ObservableCollection<global::TorrentRover.TorrentData>();
                foreach (global::TorrentRover.TorrentData selectedTorrent in global::Ui.DoubleToStringConverter.GetSelectedItems(torrentGrid, 545, 567))
                {
                    deletedTorrents.Add(selectedTorrent);
                }
                // The count and the entries are read again on every iteration, since the list
                // shrinks as rows are removed.
                for (selectedIndex = 0; selectedIndex < global::Ui.DoubleToStringConverter.GetSelectedItems(torrentGrid, 669, 651).Count; selectedIndex++)
                {
                    // An entry that is not in the copy (for example, an as-cast that yields null)
                    // is skipped without stepping the index back.
                    if (!deletedTorrents.Contains(global::Ui.DoubleToStringConverter.GetSelectedItems(torrentGrid, 517, 531)[selectedIndex] as global::TorrentRover.TorrentData))
                    {
                        continue;
                    }
                    // The torrent is logged as deleted before it leaves the items source.
                    global::Ui.AppUtilities.LogTorrentData(global::Ui.DoubleToStringConverter.GetSelectedItems(torrentGrid, 527, 537)[selectedIndex] as global::TorrentRover.TorrentData, global::TorrentRover.logType.delete, null);
                    ((global::Ui.IntSignConverter.GetItemsSource(torrentGrid, 428, 414)) as global::System.Collections.ObjectModel.ObservableCollection<global::TorrentRover.TorrentData>).Remove(global::Ui.DoubleToStringConverter.GetSelectedItems(torrentGrid, 773, 787)[selectedIndex] as global::TorrentRover.TorrentData);
                    // Stepping back makes the loop test the same index again, which relies on the
                    // removed row leaving the re-read list. For example, with A and B selected, A
                    // is removed at index 0, the index goes to -1 and then back to 0, and B now
                    // sits at 0.
                    selectedIndex--;
                }
                foreach (global::TorrentRover.TorrentData deletedTorrent in deletedTorrents)
                {
                    // This is the grandparent's list, not the grid's source. A null or empty list
                    // has nothing to match and is skipped.
                    roverTorrents = deletedTorrent.Parent.Parent.Torrents;
                    if (roverTorrents == null)
                    {
                        continue;
                    }
                    if (roverTorrents.Count <= 0)
                    {
                        continue;
                    }
                    // Matches are found by GUID rather than by reference, so copies of the torrent
                    // that are different objects are removed too. Each match is removed from its
                    // own Parent.Torrents, which may be the very list this loop is walking, so the
                    // loop walks backwards and a removal never skips the next entry.
                    for (roverIndex = roverTorrents.Count - 1; roverIndex >= 0; roverIndex--)
                    {
                        if (roverTorrents[roverIndex].GUID == deletedTorrent.GUID)
                        {
                            roverTorrents[roverIndex].Parent.Torrents.Remove(roverTorrents[roverIndex]);
                        }
                    }
                }
            }
            // e may be null when the handler is called directly instead of through command
            // routing.
            if (e != null)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Starts disabled and turns on at the first torrent whose IsFinished is true or null, then
        /// stops looking. For example, [false, null] is enabled because of the null, while [false,
        /// false] stays disabled.
        /// </summary>
        private void CanUnfinishTorrents(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            bool? isFinished;
            if (torrentGrid != null && global::Ui.DoubleToStringConverter.GetSelectedItems(torrentGrid, 875, 893).Count >= 1)
            {
                global::TorrentRover.Services.AppStartupCompletedEventArgs.SetCanExecute(e, false, 654, 758);
                foreach (global::TorrentRover.TorrentData torrent in global::Ui.DoubleToStringConverter.GetSelectedItems(torrentGrid, 137, 159))
                {
                    isFinished = torrent.IsFinished;
                    if (isFinished.GetValueOrDefault() || !isFinished.HasValue)
                    {
                        global::TorrentRover.Services.AppStartupCompletedEventArgs.SetCanExecute(e, true, 144, 232);
                        break;
                    }
                }
            }
            else
            {
                global::TorrentRover.Services.AppStartupCompletedEventArgs.SetCanExecute(e, false, 50, 74);
            }
            e.Handled = true;
        }
        /// <summary>
        /// Sets IsFinished to false on each torrent that CanUnfinishTorrents would count,
        /// optionally after a confirmation.
        /// </summary>
        private void UnfinishTorrents(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            int index;
            global::TorrentRover.TorrentData torrent;
            bool? isFinished;
            // Both branches run the same loop. With confirmation on, the loop runs only after a
            // Yes answer, and No changes nothing.
            if (global::TorrentRover.Properties.Settings.Default.ConfirmOnUnfinishTorrent)
            {
                if (global::Ui.SearchWindow.ShowMessage(global::Ui.MainWindow4.LookupString(2046535923), global::Ui.MainWindow4.DecodeString(1267225773), global::System.Windows.MessageBoxButton.YesNo, global::System.Windows.MessageBoxImage.Question, global::System.Windows.MessageBoxResult.Yes, 393, 498) == global::System.Windows.MessageBoxResult.Yes)
                {
                    for (index = 0; index < global::Ui.DoubleToStringConverter.GetSelectedItems(torrentGrid, 853, 835).Count; index++)
                    {
                        // A hard cast is used, so an entry that is not a TorrentData throws
                        // instead of being skipped.
                        torrent = (global::TorrentRover.TorrentData)global::Ui.DoubleToStringConverter.GetSelectedItems(torrentGrid, 264, 286)[index];
                        isFinished = torrent.IsFinished;
                        // null counts as finished, the same test CanUnfinishTorrents uses. For
                        // [true, null, false], the first two become false and the third is left
                        // untouched.
                        if (isFinished.GetValueOrDefault() || !isFinished.HasValue)
                        {
                            torrent.IsFinished = new global::System.Nullable<bool>(false);
                            // Called only after IsFinished has been set to false, so
                            // SyncFinishedState receives the new value.
                            global::Ui.AppUtilities.SyncFinishedState(torrent);
                        }
                    }
                }
            }
            else
            {
                for (index = 0; index < global::Ui.DoubleToStringConverter.GetSelectedItems(torrentGrid, 853, 835).Count; index++)
                {
                    torrent = (global::TorrentRover.TorrentData)global::Ui.DoubleToStringConverter.GetSelectedItems(torrentGrid, 264, 286)[index];
                    isFinished = torrent.IsFinished;
                    if (isFinished.GetValueOrDefault() || !isFinished.HasValue)
                    {
                        // Same per-torrent step as the confirmed branch: set to false, then sync.
                        torrent.IsFinished = new global::System.Nullable<bool>(false);
                        global::Ui.AppUtilities.SyncFinishedState(torrent);
                    }
                }
            }
            // Handled is set even when the user answered No.
            e.Handled = true;
        }
        /// <summary>
        /// Enabled only when the grid exists and at least one row is selected, so
        /// ShowTorrentFiles always has something to open.
        /// </summary>
        private void CanShowFiles(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            if (torrentGrid != null && global::Ui.DoubleToStringConverter.GetSelectedItems(torrentGrid, 367, 377).Count >= 1)
            {
                e.CanExecute = true;
            }
            else
            {
                global::TorrentRover.Services.AppStartupCompletedEventArgs.SetCanExecute(e, false, 212, 172);
            }
            e.Handled = true;
        }
        /// <summary>
        /// Opens a separate window for each torrent in the list, so selecting three torrents opens
        /// three windows.
        /// </summary>
        private void ShowTorrentFiles(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            foreach (global::TorrentRover.TorrentData torrent in global::Ui.DoubleToStringConverter.GetSelectedItems(torrentGrid, 996, 1010))
            {
                global::Ui.SearchWindow filesWindow = new global::Ui.SearchWindow(torrent.Title);
                // The window is shown and owned by this window before any data is posted to it.
                global::Ui.AppUtilities.ShowOwnedWindow(filesWindow, this);
                global::Ui.AppUtilities.LogTorrentData(torrent, global::TorrentRover.logType.getFiles, null);
                // PostTorrentSummary receives both the torrent and its window, so the data goes to
                // the window opened for that torrent.
                global::Ui.AppUtilities.PostTorrentSummary(torrent, filesWindow);
            }
            e.Handled = true;
        }
        private void CanShowComments(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            if (torrentGrid != null && global::Ui.DoubleToStringConverter.GetSelectedItems(torrentGrid, 491, 509).Count >= 1)
            {
                e.CanExecute = true;
            }
            else
            {
                global::TorrentRover.Services.AppStartupCompletedEventArgs.SetCanExecute(e, false, 715, 691);
            }
            e.Handled = true;
        }
        /// <summary>
        /// Works like ShowTorrentFiles but opens a CommentsWindow and logs getComments.
        /// CanShowComments allows it only when at least one entry is present.
        /// </summary>
        private void ShowTorrentComments(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            global::Ui.CommentsWindow commentsWindow;
            foreach (global::TorrentRover.TorrentData torrent in global::Ui.DoubleToStringConverter.GetSelectedItems(torrentGrid, 680, 702))
            {
                commentsWindow = new CommentsWindow(torrent.Title);
                global::Ui.AppUtilities.ShowOwnedWindow(commentsWindow, this);
                global::Ui.AppUtilities.LogTorrentData(torrent, global::TorrentRover.logType.getComments, null);
                // The comments are posted to the window that was just shown for this torrent.
                global::Ui.AppUtilities.PostTorrentComments(torrent, commentsWindow);
            }
            e.Handled = true;
        }
        /// <summary>
        /// Always enabled, as are the other three view toggles.
        /// </summary>
        private void CanToggleMenu(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            global::TorrentRover.Services.AppStartupCompletedEventArgs.SetCanExecute(e, true, 96, 24);
            e.Handled = true;
        }
        private void ToggleMenu(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Negating the stored flag makes the command its own inverse: running it twice
            // restores the original visibility.
            global::TorrentRover.Properties.Settings.Default.IsVisibleMenu = !global::TorrentRover.Properties.Settings.Default.IsVisibleMenu;
            // Called after the flag changes, so the window is updated as part of the same command.
            ApplyVisibilitySettings();
            global::TorrentRover.Services.EmailCompletedEventArgs.SetHandled(e, true, 784, 777);
        }
        private void CanToggleToolbar(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            global::TorrentRover.Services.AppStartupCompletedEventArgs.SetCanExecute(e, true, 59, 67);
            e.Handled = true;
        }
        private void ToggleToolbar(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Same pattern as ToggleMenu, applied to the toolbar flag.
            global::TorrentRover.Properties.Settings.Default.IsVisibleToolbar = !global::TorrentRover.Properties.Settings.Default.IsVisibleToolbar;
            ApplyVisibilitySettings();
            global::TorrentRover.Services.EmailCompletedEventArgs.SetHandled(e, true, 917, 908);
        }
        private void CanToggleStatusBar(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            global::TorrentRover.Services.AppStartupCompletedEventArgs.SetCanExecute(e, true, 423, 479);
            e.Handled = true;
        }
        private void ToggleStatusBar(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Same pattern, applied to the status bar flag.
            global::TorrentRover.Properties.Settings.Default.IsVisibleStatusBar = !global::TorrentRover.Properties.Settings.Default.IsVisibleStatusBar;
            ApplyVisibilitySettings();
            global::TorrentRover.Services.EmailCompletedEventArgs.SetHandled(e, true, 167, 190);
        }
        private void CanToggleCategoryList(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            global::TorrentRover.Services.AppStartupCompletedEventArgs.SetCanExecute(e, true, 844, 820);
            e.Handled = true;
        }
        private void ToggleCategoryList(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Same pattern, applied to the category list flag.
            global::TorrentRover.Properties.Settings.Default.IsVisibleCategoryList = !global::TorrentRover.Properties.Settings.Default.IsVisibleCategoryList;
            ApplyVisibilitySettings();
            global::TorrentRover.Services.EmailCompletedEventArgs.SetHandled(e, true, 897, 920);
        }
        /// <summary>
        /// Enabled only while the first toolbar item, cast to Button, is narrower than 36. For
        /// example, a width of 32 enables the command, while 36 or 48 disables it.
        /// </summary>
        private void CanGrowButtons(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            if (global::Ui.ResourceStrings.GetWidth(global::TorrentRover.Services.AppStartupCompletedEventArgs.GetItemAt(global::TorrentRover.TorrentData.GetItems(MainToolBar, 810, 794), 0, 453, 510) as global::System.Windows.Controls.Button, 684, 641) < 36)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
            e.Handled = true;
        }
    }
}
